/*
 * Runs a seven-round counting exercise in which a learner adds two numbers using ten-frames and
 * bees. Start loads the prefabs, draws the addend pairs for the current difficulty and builds the
 * round: the first frame starts filled with the first addend, the second frame's cells are the
 * choices, and one bee is laid out per unit of the sum. Picking a count in the second frame goes
 * through MouseActions to MouseDown, which locks input and starts the MoveRect coroutine. MoveRect
 * shifts the chosen cells into the first frame, moves bees onto the filled cells, flags any
 * surplus as errors and ends by calling Finish, which reports to the base SectionManager. NewTest
 * tears the round down through m_parent and rebuilds it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Relies on SectionManager for p_assetBundle, p_player, p_blocked, the redo and tablet confirm
/// buttons, the status bar and the beacon, and overrides its setup and input hooks.
/// </summary>
public class TenFrameCountingManager : SectionManager {
	//parent
	private GameObject m_parent;
	//tips
	private GameObject m_tips;
	//点击对象(presentation)
	private GameObject m_iosClickObj;
	//test
	private int m_currentTest;
	/// <summary>
	/// Set true each time a round is built; MoveRect sets it false when bees and filled cells don't
	/// match, and Finish reads it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Number of rounds; also the divisor for the progress passed to the status bar.
	/// </summary>
	private const int m_maxTest = 7;
	//对象动画中标记
	private bool m_duringAnimation;
	//当前难度
	private int m_currentLevel;
	//蜜蜂数量
	private int[][] m_Num;
	//是否播放
	private bool m_paly = false;
	//蜜蜂动画是否结束
	private bool m_isEnd = true;
	//蜜蜂动画时间
	private float m_time = 2f;
	//背景
	private GameObject m_BK;
	//蜜蜂预设体
	private GameObject m_beePrefab;
	//格子预设体
	private GameObject m_rectPrefab;
	//加号预设体
	private GameObject m_addPrefab;
	//蜜蜂数量
	private GameObject m_tipsPrefab;
	//蜜蜂
	private List<GameObject> m_bee = new List<GameObject>();
	//需要填入的格子
	private List<GameObject> m_rect = new List<GameObject>();
	//已经填入的格子
	private List<GameObject> m_clickRect = new List<GameObject>();
	//右侧需要隐藏的框
	private List<GameObject> m_button = new List<GameObject>();
	//右侧需要隐藏移动的框
	private List<GameObject> m_clickRect1 = new List<GameObject>();
	//数量
	private List<GameObject> m_textTip = new List<GameObject>();
	//需要隐藏的框
	private List<GameObject> m_hidRect = new List<GameObject>();
	//加号列表
	private List<GameObject> m_signList = new List<GameObject>();
	//格子的整体列表
	private List<GameObject> m_rectList = new List<GameObject>();

	// Use this for initialization
	void Start () {
		BuildCommonUI();
		// Order matters: InitGameVariables reads m_BK, so assets load first, and m_Num must exist
		// before BuildSectionUI indexes it with m_currentTest.
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
		// Wing frames advance only after MoveRect sets m_paly, and pause while the base class
		// blocks the section.
		if(m_paly && !p_blocked){
			PalyBee();
		}
	}

	protected override void LoadAssetBundle(){
		Font tempFont = ResourceManager.Instance.defaultChineseFont;
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section4_BG");
		m_beePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_bee");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_rect");
		m_addPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_add");
		// Font and material are set as a pair so the TextMesh draws with that font's own atlas.
		m_addPrefab.GetComponent<TextMesh>().font = tempFont;
		m_addPrefab.GetComponent<MeshRenderer>().material = tempFont.material;
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Tips");
		m_tipsPrefab.transform.Find("text").GetComponent<TextMesh>().font = tempFont;
		m_tipsPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = tempFont.material;

		// Edits the prefab asset itself, so every frame instantiated later inherits these orders:
		// each of cells 1 to 10 draws its filled marker at 3 and its error marker above it at 4.
		for(int i = 1;i <= 10;i ++){
			m_rectPrefab.transform.Find(i.ToString()).Find("enter1").GetComponent<SpriteRenderer>().sortingOrder = 3;
			m_rectPrefab.transform.Find(i.ToString()).Find("error").GetComponent<SpriteRenderer>().sortingOrder = 4;
		}
	}

	protected override void InitGameVariables(){
		//判断难度初始化数据
		m_currentLevel = GameController.Instance.currentLevel;
		// Each round holds two addends; the integer Random.Range excludes its upper bound.
		m_Num = new int[m_maxTest][];
		for(int i = 0;i < m_maxTest;i ++){
			m_Num[i] = new int[2];
			if(m_currentLevel == 0){
				// Level 0: both addends in 1..4, so sums run from 2 to 8.
				m_Num[i][0] = Random.Range(1,5);
				m_Num[i][1] = Random.Range(1,5);
			} else if(m_currentLevel == 1){
				// Level 1: the addends make ten, e.g. 6 and 4.
				m_Num[i][0] = Random.Range(1,10);
				m_Num[i][1] = 10 - m_Num[i][0];
			} else if(m_currentLevel == 2){
				// Level 2: ten plus 1..9, so sums run from 11 to 19.
				m_Num[i][0] = 10;
				m_Num[i][1] = Random.Range(1,10);
			} else {
				// Other levels: first addend 9 or 10, second 1..9.
				m_Num[i][0] = Random.Range(9,11);
				m_Num[i][1] = Random.Range(1,10);
			}
			if(i > 0){
				if(m_Num[i][0] == m_Num[i-1][0] && m_Num[i][1] == m_Num[i-1][1]){
					// A pair equal to the previous round's is redrawn by stepping i back, so no
					// two consecutive rounds match.
					i --;
				}
			}
		}
		// Replaces the scene Background's sprite with the one from the loaded background prefab.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}

	protected override void BuildSectionUI(){
		//父集
		m_parent = new GameObject("Parent");
		// Resets the wing animation so each round starts on the same frame: m_time 2 falling shows
		// child 3.
		m_paly = false;
		m_isEnd = true;
		m_time = 2f;

		//格子
		float scale = m_Num[m_currentTest].Length > 2 ? 0.5f : 1f;
		GameObject _rect = null;
		GameObject _sign = null;
		// One frame and one plus sign per addend; with two addends the frames sit at x -4 and 4
		// and the signs at 0 and 8.
		for(int i = 0;i < m_Num[m_currentTest].Length;i ++){
			_rect = GameObject.Instantiate(m_rectPrefab);
			_rect.transform.SetParent(m_parent.transform);
			_rect.transform.localScale = new Vector3(scale,scale);

			_sign = GameObject.Instantiate(m_addPrefab);
			_sign.transform.localScale = new Vector3(scale,scale);
			_sign.transform.SetParent(m_parent.transform);

			if(m_Num[m_currentTest].Length == 2){
				_rect.transform.position = new Vector3(-4 + i * 8, 1.75f);
				_sign.transform.position = new Vector3(-4 + i * 8 + 4, 1.75f);
			} else if(m_Num[m_currentTest].Length == 3){
				_rect.transform.position = new Vector3(-5 + i * 5, 1.75f);
				_sign.transform.position = new Vector3(-5 + i * 5 + 5 / 2f, 1.75f);
			} else {
				_rect.transform.position = new Vector3(-6 + i * 4, 1.75f);
				_sign.transform.position = new Vector3(-6 + i * 4 + 2, 1.75f);
			}

			for(int j = 1;j <= 10;j ++){
				// The first frame supplies the target slots: all ten cells go into m_rect, and the
				// first m_Num[..][0] show their filled marker and count as placed in m_clickRect,
				// e.g. an addend of 7 fills cells 1 to 7.
				if(i == 0){
					m_rect.Add(_rect.transform.Find(j.ToString()).gameObject);
					if(j <= m_Num[m_currentTest][i]){
						m_rect[m_rect.Count - 1].transform.Find("enter1").gameObject.SetActive(true);
						m_clickRect.Add(m_rect[m_rect.Count - 1].transform.Find("enter1").gameObject);
					}
				} else {
					// Cells of later frames are the choices, in order 1..10: each shows its empty
					// marker and gets a PolygonCollider2D and OnMouseAction, which MouseDown
					// destroys to stop further picks.
					m_button.Add(_rect.transform.Find(j.ToString()).gameObject);
					m_button[m_button.Count - 1].transform.Find("enter").gameObject.SetActive(true);
					m_button[m_button.Count - 1].AddComponent<PolygonCollider2D>();
					m_button[m_button.Count - 1].AddComponent<OnMouseAction>();
				}
			}

			m_rectList.Add(_rect);
			m_signList.Add(_sign);
		}
		// Hides the sign after the last frame, leaving only the one between frames.
		_sign.SetActive(false);

		//蜜蜂
		for(int i = 0;i < m_Num[m_currentTest][0] + m_Num[m_currentTest][1];i ++){
			m_bee.Add(GameObject.Instantiate(m_beePrefab));
			m_bee[i].name = (i + 1).ToString();
			m_bee[i].transform.localScale = new Vector3(0.6f, 0.6f);
			// Bees are 0.7 apart and centred on x 0; e.g. 5 bees land at -1.4, -0.7, 0, 0.7 and
			// 1.4.
			m_bee[i].transform.position = new Vector3(-((m_Num[m_currentTest][0] + m_Num[m_currentTest][1] - 1) * 0.7f) / 2 + i * 0.7f, -3.5f);
			m_bee[i].transform.SetParent(m_parent.transform);
		}

		//tips
		m_tips =  GameObject.Instantiate(m_tipsPrefab);
		m_tips.transform.SetParent(m_parent.transform);
		// The tip shows the sum and sits 0.2 above the top of the last bee.
		m_tips.transform.Find("text").GetComponent<TextMesh>().text = (m_Num[m_currentTest][0] + m_Num[m_currentTest][1]).ToString();
		m_tips.transform.position = new Vector3(m_bee[m_bee.Count - 1].transform.position.x, m_bee[m_bee.Count - 1].transform.position.y + m_bee[m_bee.Count - 1].GetComponent<Renderer>().bounds.size.y/2 + 0.2f);

		if(ResourceManager.Instance.isTablet){
			// MouseActions turns the confirm button back on once a cell is tapped.
			ChangeiOSConfirmButton(false);
		}

		m_currentTestIsCorrect = true;
		p_player.transform.position = new Vector3(-9, -3.55f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	protected override void MouseActions(GameObject sender, string eventString){
		// Input is dropped while a pick is animating; MouseDown sets this flag and NewTest clears
		// it.
		if(m_duringAnimation){
			return;
		}

		base.MouseActions(sender,eventString);

		if(p_blocked == true){
			return;
		}

		if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}

		// Events from status bar children end here, after the base class has seen them.
		if(sender.transform.parent == p_statusBar.transform){
			return;
		}

		// Tablets use two steps: a tap previews a count and remembers the cell, and the confirm
		// button commits it; elsewhere hover previews and a click commits.
		if(ResourceManager.Instance.isTablet){
			if(sender != p_iOSConfirmButton){
				if(eventString == "enter" || eventString == "down"){
					if(m_iosClickObj){
						MouseExit(m_iosClickObj);
					}
					MouseEnter(sender);
					m_iosClickObj = sender;
					ChangeiOSConfirmButton(true);
				}
			}
			if(sender == p_iOSConfirmButton && eventString == "down"){
				MouseDown(m_iosClickObj);
				m_iosClickObj = null;
				ChangeiOSConfirmButton(false);
			}
		} else {
			if(eventString == "enter"){
				MouseEnter(sender);
			}
			if(eventString == "exit"){
				MouseExit(sender);
			}
			if(eventString == "down"){
				MouseDown(sender);
			}
		}
	}

	private void MouseEnter(GameObject sender){
		// Cells are named 1..10, so the name is the chosen count; e.g. hovering cell 4 lights
		// m_button[0..3].
		int currentTest = int.Parse(sender.name);
		for(int i = 0;i < currentTest;i ++){
			m_button[i].transform.Find("enter1").gameObject.SetActive(true);
		}
	}

	private void MouseExit(GameObject sender){
		// Clears every highlight so the next preview starts empty.
		for(int i = 0;i < m_button.Count;i ++){
			m_button[i].transform.Find("enter1").gameObject.SetActive(false);
		}
	}

	private void MouseDown(GameObject sender){
		m_duringAnimation = true;
		int currentTest = int.Parse(sender.name);
		// Strips input from every choice cell so no second pick can start, hides the empty markers
		// and collects the first currentTest highlight markers into m_clickRect1 in cell order.
		for(int i = 0;i < m_button.Count;i ++){
			Destroy(m_button[i].GetComponent<PolygonCollider2D>());
			Destroy(m_button[i].GetComponent<OnMouseAction>());
			m_button[i].transform.Find("enter").gameObject.SetActive(false);
			if(i < currentTest){
				m_clickRect1.Add(m_button[i].transform.Find("enter1").gameObject);
				// Index i matches the Add above because NewTest empties this list and it fills in
				// order.
				m_clickRect1[i].SetActive(true);
			}
		}
		//移动开始
		StartCoroutine(MoveRect());
	}

	protected override void NewTest(){
		// Everything BuildSectionUI creates hangs under m_parent, so one Destroy removes the
		// round; the lists are cleared so destroyed objects aren't indexed.
		Destroy(m_parent);
		m_bee.Clear();
		m_rect.Clear();
		m_clickRect.Clear();
		m_textTip.Clear();
		m_hidRect.Clear();
		m_button.Clear();
		m_clickRect1.Clear();
		m_rectList.Clear();
		m_signList.Clear();
		BuildSectionUI();
		// Input reopens only after the new round exists.
		m_duringAnimation = false;
	}

	private void RedoCurrentTest(){
		if(ResourceManager.Instance.isTablet){
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}

	private void Finish(){
		// Progress is rounds passed over seven, e.g. after the third correct round 3/7 ≈ 0.43; a
		// failed round keeps m_currentTest, so the same index is played again.
		p_player.SetActive(true);
		if(m_currentTestIsCorrect == true){
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progress);
		} else {
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	/******************************************动画********************************/

	//播放蜜蜂动画
	private void PalyBee(){
		// m_time swings between about 0 and 3 at ten units per second; m_isEnd true means it is
		// falling.
		if(m_paly){
			if(m_isEnd){
				m_time -= Time.deltaTime * 10;
			} else {
				m_time += Time.deltaTime * 10;
			}

			for(int i = 0;i < m_bee.Count;i ++){
				// The integer part picks one wing frame for all bees: 2 shows child 3, 1 shows
				// child 2, and anything else (0, 3 or a small negative truncated to 0) shows child
				// 1.
				if((int)m_time % 3 == 2){
					m_bee[i].transform.Find("3").gameObject.SetActive(true);
					m_bee[i].transform.Find("2").gameObject.SetActive(false);
					m_bee[i].transform.Find("1").gameObject.SetActive(false);
				} else if((int)m_time % 3 == 1){
					m_bee[i].transform.Find("3").gameObject.SetActive(false);
					m_bee[i].transform.Find("2").gameObject.SetActive(true);
					m_bee[i].transform.Find("1").gameObject.SetActive(false);
				} else {
					m_bee[i].transform.Find("3").gameObject.SetActive(false);
					m_bee[i].transform.Find("2").gameObject.SetActive(false);
					m_bee[i].transform.Find("1").gameObject.SetActive(true);
				}
			}

			// Reverses direction at either bound, giving the back-and-forth wing beat.
			if(m_time > 3){
				m_isEnd = true;
			}
			if(m_time < 0f){
				m_isEnd = false;
			}
		}
	}

	/*移动单格*/
	IEnumerator MoveRect(){
		//移动单格
		while(m_clickRect.Count < 10 && m_clickRect1.Count > 0){
			// Moves chosen cells into the first frame from the highest-numbered one down, each to
			// the next empty slot, until it holds ten; e.g. addend 7 and a pick of 5 sends cells
			// 5, 4, 3 to slots 8, 9, 10 and leaves cells 1 and 2.
			m_clickRect.Add(m_clickRect1[m_clickRect1.Count - 1]);
			m_clickRect1.Remove(m_clickRect1[m_clickRect1.Count - 1]);
			// Reparenting to the slot makes the cell follow the first frame when frames slide
			// later.
			m_clickRect[m_clickRect.Count - 1].transform.SetParent(m_rect[m_clickRect.Count - 1].transform);
			m_clickRect[m_clickRect.Count - 1].transform.localScale = new Vector3(1, 1, 1);
			iTween.MoveTo(m_clickRect[m_clickRect.Count - 1], iTween.Hash(
				"x", m_rect[m_clickRect.Count - 1].transform.position.x,
				"y", m_rect[m_clickRect.Count - 1].transform.position.y,
				"easeType","linear","time",1));
		}
		
		// Waits just past the 1 s tweens.
		yield return new WaitForSeconds(1.1f);
		
		//将多余格子加入已填入列表
		for(int i = 0;i < m_clickRect1.Count;i ++){
			// Cells that didn't fit still count as filled; in the example above m_clickRect
			// reaches 12.
			m_clickRect.Add(m_clickRect1[i]);
		}

		//是tips消失
		m_tips.SetActive(false);

		//开始蜜蜂动画
		m_paly = true;

		//加号消失
		for(int i = 0;i < m_signList.Count;i ++){
			// Hides every plus sign before the frames close up.
			m_signList[i].SetActive(false);
		}

		//格子整体移动
		if(m_clickRect.Count <= 10){
			// Up to ten filled cells fit in one frame, so the first slides to x 0 and the rest are
			// hidden.
			for(int i = 0;i < m_rectList.Count;i ++){
				if(i == 0){
					iTween.MoveTo(m_rectList[i], iTween.Hash("x",0,"easeType","linear","time",0.5f));
				} else {
					m_rectList[i].SetActive(false);
				}
			}
			yield return new WaitForSeconds(0.55f);
		} else if(m_clickRect.Count <= 20){
			// 11 to 20 cells use two frames at minus and plus three times the frame scale, e.g. -3
			// and 3 at scale 1.
			for(int i = 0;i < m_rectList.Count;i ++){
				if(i < 2){
					iTween.MoveTo(m_rectList[i], iTween.Hash("x",-3 * m_rectList[i].transform.localScale.x + i * 6 * m_rectList[i].transform.localScale.x,"easeType","linear","time",0.5f));
				} else {
					m_rectList[i].SetActive(false);
				}
			}
			yield return new WaitForSeconds(0.55f);
		} else {
			for(int i = 0;i < m_rectList.Count;i ++){
				if(i < 3){
					iTween.MoveTo(m_rectList[i], iTween.Hash("x",-3 * m_rectList[i].transform.localScale.x + i * 3,"easeType","linear","time",0.5f));
				} else {
					m_rectList[i].SetActive(false);
				}
			}
			yield return new WaitForSeconds(0.55f);
		}

		
		//将超出10个格子的蜜蜂移动填入
		if(m_clickRect.Count > 10 && m_bee.Count > 10){
			// With more than ten of each, the first ten bees start toward the first ten slots,
			// shrunk to 0.6 of the frame's scale; parent.parent of a filled marker is its frame.
			for(int i = 0;i < 10;i ++){
				iTween.ScaleTo(m_bee[i], iTween.Hash(
					"x", m_clickRect[i].transform.parent.parent.localScale.x * 0.6f,
					"y", m_clickRect[i].transform.parent.parent.localScale.y * 0.6f,
					"easeType","linear","time",1));
				iTween.MoveTo(m_bee[i], iTween.Hash(
					"x", m_clickRect[i].transform.position.x,
					"y", m_clickRect[i].transform.position.y,
					"easeType","linear","time",1));
			}
		}

		yield return new WaitForSeconds(1.1f);
		//将蜜蜂移动填入
		List<GameObject> error = new List<GameObject>();
		// Bee i goes to filled cell i; surplus bees mean too few cells were chosen and become
		// errors, while equal counts pass.
		if(m_bee.Count >= m_clickRect.Count){
			for(int i = 0;i < m_bee.Count;i ++){
				if(i < m_clickRect.Count){
					iTween.ScaleTo(m_bee[i], iTween.Hash(
						"x", m_clickRect[i].transform.parent.parent.localScale.x * 0.6f,
						"y", m_clickRect[i].transform.parent.parent.localScale.y * 0.6f,
						"easeType","linear","time",1));
					iTween.MoveTo(m_bee[i], iTween.Hash(
						"x", m_clickRect[i].transform.position.x,
						"y", m_clickRect[i].transform.position.y,
						"easeType","linear","time",1));
				} else {
					error.Add(m_bee[i]);
				}
			}
			yield return new WaitForSeconds(1.1f);
			//判断并标记错误
			if(error.Count > 0){
				m_currentTestIsCorrect = false;
				// Flashes each error marker three times, 0.1 s on and 0.1 s off.
				for(int i = 0;i < 3;i ++){
					for(int j = 0;j < error.Count;j ++){
						error[j].transform.Find("error").gameObject.SetActive(true);
					}
					yield return new WaitForSeconds(0.1f);
					for(int j = 0;j < error.Count;j ++){
						error[j].transform.Find("error").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.1f);
				}
				//错误信息移动
				float _tempX = error[0].transform.position.x;
				for(int i = 0;i < error.Count;i ++){
					if(_tempX > error[i].transform.position.x){
						_tempX = error[i].transform.position.x;
					}
				}
				//移动信标
				p_beaconMiddle.transform.position = new Vector3(_tempX, 0f, 0f);
			} else {
				m_currentTestIsCorrect = true;
			}
		} else {
			// More cells than bees means too many were chosen; the surplus filled markers are
			// errors and their cell's error marker flashes.
			for(int i = 0;i < m_clickRect.Count;i ++){
				if(i < m_bee.Count){
					iTween.ScaleTo(m_bee[i], iTween.Hash(
						"x", m_clickRect[i].transform.parent.parent.localScale.x * 0.6f,
						"y", m_clickRect[i].transform.parent.parent.localScale.y * 0.6f,
						"easeType","linear","time",1));
					iTween.MoveTo(m_bee[i], iTween.Hash(
						"x", m_clickRect[i].transform.position.x,
						"y", m_clickRect[i].transform.position.y,
						"easeType","linear","time",1));
				} else {
					error.Add(m_clickRect[i]);
				}
			}
			yield return new WaitForSeconds(1.1f);
			//判断并标记错误
			if(error.Count > 0){
				m_currentTestIsCorrect = false;
				for(int i = 0;i < 3;i ++){
					for(int j = 0;j < error.Count;j ++){
						error[j].transform.parent.Find("error").gameObject.SetActive(true);
					}
					yield return new WaitForSeconds(0.1f);
					for(int j = 0;j < error.Count;j ++){
						error[j].transform.parent.Find("error").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.1f);
				}
				//错误信息移动
				float _tempX = error[0].transform.position.x;
				List<float> tempY = new List<float>();
				List<GameObject> errorList = new List<GameObject>();
				// Error markers within 1 unit in x of the previous one are parented under the
				// first of their group, keeping the lowest y per group, so each column moves as
				// one.
				for(int i = 0;i < error.Count;i ++){
					if(_tempX > error[i].transform.position.x){
						_tempX = error[i].transform.position.x;
					}
					if(i > 0){
						if(Mathf.Abs(error[i].transform.position.x - error[i - 1].transform.position.x) < 1){
							error[i].transform.SetParent(errorList[errorList.Count - 1].transform);
							if(tempY[tempY.Count - 1] > error[i].transform.position.y){
								tempY[tempY.Count - 1] = error[i].transform.position.y;
							}
						} else {
							errorList.Add(error[i]);
							tempY.Add(error[i].transform.position.y);
						}
					} else {
						errorList.Add(error[i]);
						tempY.Add(error[i].transform.position.y);
					}

				}
				//错误格子移动
				for(int i = 0;i < errorList.Count;i ++){
					// Each group drops until its lowest member is at y -5.1 plus half a cell
					// height, that height read from m_clickRect[i]'s renderer.
					iTween.MoveBy(errorList[i], iTween.Hash("y",-5.1f + m_clickRect[i].GetComponent<Renderer>().bounds.size.y/2 - tempY[i],"easeType","linear","time",1));
				}
				yield return new WaitForSeconds(1.1f);
				//移动信标
				p_beaconMiddle.transform.position = new Vector3(_tempX, 0f, 0f);
			} else {
				m_currentTestIsCorrect = true;
			}
		}

		// Stops the wing animation before the round is scored.
		m_paly = false;
		//结算
		Finish();
	}
}
