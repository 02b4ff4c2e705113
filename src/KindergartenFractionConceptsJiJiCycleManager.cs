/*
 * Runs a number-line fraction exercise in which the learner chooses how many fraction pieces, each
 * one unit divided by the question's denominator, to lay end to end so that they reach a ladder.
 * Start loads the assets and builds seven questions, and BuildSectionUI creates the line, the
 * starting platform, six choice boxes each with one yellow piece, and the ladder at numerator over
 * denominator along the line. MouseActions highlights the pieces up to the hovered or tapped
 * choice, then commits on a click, or on a tap followed by the confirm button. MyAnimation then
 * slides the kept pieces onto the line and either walks the player down the ladder or places the
 * middle beacon, and hands the result to Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable 0219

public class KindergartenFractionConceptsJiJiCycleManager : SectionManager {
	
	private GameObject m_line;//直线
	private GameObject m_yellowSquare;
	private GameObject m_yellowSquare0;//黄色方块
	private GameObject m_choiceBorder;//选项框
	private GameObject m_parent;
	private GameObject m_squareParent;
	private GameObject m_ladder;
	
	private GameObject m_clickObj;//iPad界面下选择的选项
	
	private Sprite m_BGPrefab;//背景
	private GameObject m_linePrefab;
	private GameObject m_yellowSquarePrefab;
	private GameObject m_choiceBorderPrefab;//选项框
	private GameObject m_ladderPrefab;
	
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	private int[] m_denoNum;//分母
	private int[] m_numerNum;//分子
	private float m_yPos;
	
	private List<GameObject> m_choiceborderList = new List<GameObject> ();
	private List<GameObject> m_squareList = new List<GameObject> ();
	private List<GameObject> m_lineStartPos = new List<GameObject> ();
	private List<GameObject> m_lineEndPos = new List<GameObject> ();

	private int m_maxTest = 7;

	// Use this for initialization
	private void Start() {
		// The order matters: LoadFont edits the prefabs that LoadAssetBundle fetches, and
		// BuildSectionUI reads the question arrays that InitGameVariables fills.
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	private void Update() {
	
	}
	
	protected override void LoadAssetBundle() {
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("BG_section1_2");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_Line");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_YellowSquare");
		m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_ChoiceBorder");
		m_ladderPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_Ladder");
	}

	/// <summary>
	/// Sets the font on the prefabs themselves, so every copy instantiated later already uses it.
	/// </summary>
	protected void LoadFont() {
		Font font = ResourceManager.Instance.defaultChineseFont;
		//line
		for(int k = 0; k < 4; k++) {
			m_linePrefab.transform.Find ("Point" + k).Find ("Num").GetComponent<TextMesh> ().font = font;
			m_linePrefab.transform.Find ("Point" + k).Find ("Num").GetComponent<MeshRenderer> ().material = font.material;
		}
		//choiceborder
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Numer").GetComponent<TextMesh> ().font = font;
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Numer").GetComponent<MeshRenderer> ().material = font.material;
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Sep").GetComponent<TextMesh> ().font = font;
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Sep").GetComponent<MeshRenderer> ().material = font.material;
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Deno").GetComponent<TextMesh> ().font = font;
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Deno").GetComponent<MeshRenderer> ().material = font.material;
	}

	/// <summary>
	/// Fills one denominator and numerator per question: level 0 uses whole units with numerators 1
	/// to 4, level 1 uses halves and level 2 quarters, both with numerators 1 to 5, since the
	/// integer Random.Range excludes its upper bound.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_denoNum = new int[m_maxTest];
		m_numerNum = new int[m_maxTest];
		for(int i = 0; i < m_maxTest; i++) {
			if(m_currentLevel == 0) {
				//第一组题
				m_denoNum[i] = 1;
				m_numerNum[i] = Random.Range(1, 5);
				// Decrementing i redraws this slot, so two consecutive questions never share a
				// numerator.
				if(i != 0 && m_numerNum[i] == m_numerNum[i - 1]) {
					i--;
				}
			} else if(m_currentLevel == 1) {
				//第二组题
				m_denoNum[i] = 2;
				m_numerNum[i] = Random.Range(1, 6);
				if(i != 0 && m_numerNum[i] == m_numerNum[i - 1]) {
					i--;
				}
			} else if(m_currentLevel == 2) {
				//第三组题
				m_denoNum[i] = 4;
				m_numerNum[i] = Random.Range(1, 6);
				if(i != 0 && m_numerNum[i] == m_numerNum[i - 1]) {
					i--;
				}
			}
		}
	}
	
	protected override void BuildSectionUI() {
		ChangeiOSConfirmButton (false);
		//背景
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
		//直线
		m_line = Instantiate (m_linePrefab);
		m_line.name = "Line";
		m_line.transform.position = new Vector3(0, -1, 0);
		// The line is only scenery, so the components that would make it respond to clicks are
		// removed.
		Destroy (m_line.GetComponent<BoxCollider2D> ());
		Destroy (m_line.GetComponent<OnMouseAction> ());
		//对难度为easy下点数的修改
		if(m_currentLevel != 0) {
			m_line.transform.Find ("Point4").gameObject.SetActive (false);
			for(int k = 0; k < 4; k++) {
				m_line.transform.Find ("Point" + k).position = new Vector3 (-4.8f + k * 3.2f, m_line.transform.Find ("Point" + k).position.y, 0);
			}
		}
		//黄色方块
		m_yellowSquare0 = Instantiate (m_yellowSquarePrefab);
		m_yellowSquare0.name = "YellowSquare";
		// Only the Bg child of this copy stays visible, and it serves as the platform the player
		// starts on, at x = -8 on top of the line.
		m_yellowSquare0.GetComponent<SpriteRenderer> ().enabled = false;
		m_yellowSquare0.transform.Find ("Bg").gameObject.SetActive (true);
		//位置
		m_yellowSquare0.transform.position = new Vector3(-8, m_line.transform.position.y + m_yellowSquare0.GetComponent<Renderer> ().bounds.size.y * 0.5f, 0);
		//缩放
		if(m_currentLevel == 0) {
			// Divides the target width (2 here, 3.2 otherwise) by the current rendered width to
			// get the x scale.
			m_yellowSquare0.transform.localScale = new Vector3 (2 / m_yellowSquare0.GetComponent<Renderer> ().bounds.size.x, 1, 1);
		}
		else {
			m_yellowSquare0.transform.localScale = new Vector3 (3.2f / m_yellowSquare0.GetComponent<Renderer> ().bounds.size.x, 1, 1);
		}
		//player位置
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		// Puts the player near the platform's right edge, 0.3 in from it, with its bottom resting
		// on the platform's top.
		p_player.transform.position = new Vector3 (-8 + m_yellowSquare0.GetComponent<Renderer> ().bounds.size.x - 0.3f, m_yellowSquare0.transform.position.y + m_yellowSquare0.GetComponent<Renderer> ().bounds.size.y * 0.5f + p_player.GetComponent<Renderer> ().bounds.size.y * 0.5f - 0.05f, 0);
		//选项框
		m_parent = new GameObject("Parent");
		//简单、中等、困难难度下的选项数量一样
		for(int i = 0; i < 6; i++) {
			//prefabs
			m_choiceBorder = Instantiate (m_choiceBorderPrefab);
			m_choiceBorder.name = i.ToString ();
			//缩放
			if(m_currentLevel == 0) {
				m_choiceBorder.transform.localScale = new Vector3 (3 / m_choiceBorder.GetComponent<Renderer> ().bounds.size.x, 1, 1);
			} else {
				m_choiceBorder.transform.localScale = new Vector3 (3.2f / m_choiceBorder.GetComponent<Renderer> ().bounds.size.x, 1, 1);
			}
			//位置
			if(m_currentLevel == 0) {
				m_choiceBorder.transform.position = new Vector3 (m_line.transform.Find ("Point" + i % 3).position.x + 1 + (i % 3) * 0.5f, 4 - (i / 3) * 1, 0);
			} else {
				m_choiceBorder.transform.position = new Vector3 (m_line.transform.Find ("Point" + i % 3).position.x - 0.5f + (i % 3) * 0.5f, 4 - (i / 3) * 1, 0);
			}
			//父对象
			m_choiceBorder.transform.SetParent (m_parent.transform);
			//添加2DBoxcollider碰撞器
			m_choiceBorder.AddComponent < BoxCollider2D >();
			//添加鼠标点击事件
			m_choiceBorder.AddComponent < OnMouseAction >();
			//bounds
			if(i == 0) {
				// The collider sizes and offsets are set by hand for each column, with the y
				// offset mirrored between the top and bottom rows.
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (3.7f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.86f, -0.08f);
			} else if(i == 1) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (4.06f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.69f, -0.08f);
			} else if(i == 2) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (3.8f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.58f, -0.08f);
			} else if(i == 3) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (3.7f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.86f, 0.08f);
			} else if(i == 4) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (4.06f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.69f, 0.08f);
			} else if(i == 5) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (3.8f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.58f, 0.08f);
			}
			//添加序列
			m_choiceborderList.Add (m_choiceBorder);
		}
		//squareParent
		m_squareParent = new GameObject ("SquareParent");
		//添加黄色方块
		for(int i = 0; i < m_choiceborderList.Count; i++) {
			//prefabs
			m_yellowSquare = Instantiate (m_yellowSquarePrefab);
			m_yellowSquare.name = i.ToString ();
			//位置
			m_yellowSquare.transform.position = m_choiceborderList [i].transform.position;
			//缩放
			if(m_currentLevel == 0) {
				// Each piece is one unit divided by the current denominator, for example 3.2 / 4 =
				// 0.8 wide on level 2. The 0.01 taken from the measured width makes each piece
				// slightly wider, so pieces overlap a little once they are laid down.
				m_yellowSquare.transform.localScale = new Vector3 (3 / (m_yellowSquare.GetComponent<Renderer> ().bounds.size.x - 0.01f) / m_denoNum[m_currentTest], 1, 1);
			} else {
				m_yellowSquare.transform.localScale = new Vector3 (3.2f / (m_yellowSquare.GetComponent<Renderer> ().bounds.size.x - 0.01f) / m_denoNum[m_currentTest], 1, 1);
			}
			//父对象
			m_yellowSquare.transform.SetParent (m_squareParent.transform);
			//添加序列
			m_squareList.Add (m_yellowSquare);
		}
		//梯子
		m_ladder = Instantiate (m_ladderPrefab);
		m_ladder.name = "Ladder";
		// The ladder stands at Point0 plus numerator times piece width, for example 3 × 0.8 = 2.4
		// to the right for 3/4, and is half transparent until a correct answer is given.
		m_ladder.transform.position = new Vector3 (m_line.transform.Find ("Point0").position.x + m_squareList [0].GetComponent<Renderer> ().bounds.size.x * m_numerNum [m_currentTest], -0.35f, 0);
		m_ladder.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.5f);
	}

	protected override void MouseActions(GameObject sender, string eventString) {
		//动画播放时，屏蔽其他操作
		if(m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);

		if(p_blocked) {
			return;
		}

		if(sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		if(sender != p_iOSConfirmButton) {
			// Only children of m_parent, the six choice boxes, get past this point, and clickNum
			// is the index from their name.
			if(sender.transform.parent == m_parent.transform) {
				int clickNum = int.Parse(sender.name.ToString ());
				if(eventString == "enter") {
					if((!ResourceManager.Instance.isTablet) || (sender != p_iOSConfirmButton)) {
						if(m_clickObj != null) {
							//一次只有一个选项高亮显示
							for(int i = 0; i < m_squareList.Count; i++) {
								m_squareList [i].transform.Find ("Bg").gameObject.SetActive (false);
							}
						}
						//选项框与相应的分数方块都高亮
						for(int j = 0; j <= clickNum; j++) {
							m_squareList [j].transform.Find ("Bg").gameObject.SetActive (true);
						}
						// On a tablet, hovering also selects the choice and shows the confirm
						// button instead of committing it.
						if(ResourceManager.Instance.isTablet) {
							m_clickObj = sender;
							ChangeiOSConfirmButton(true);
						}
					}
				}
				// With a mouse, leaving a choice clears every highlight; on a tablet the highlight
				// stays until another choice or the confirm button is pressed.
				if(eventString == "exit" && (!ResourceManager.Instance.isTablet)) {
					for(int k = 0; k < m_squareList.Count; k++) {
						m_squareList [k].transform.Find ("Bg").gameObject.SetActive (false);
					}
				}
				if(eventString == "down" && ResourceManager.Instance.isTablet) {
					if(m_clickObj != null) {
						//一次只有一个选项高亮显示
						for(int i = 0; i < m_squareList.Count; i++) {
							m_squareList [i].transform.Find ("Bg").gameObject.SetActive (false);
						}
					}
					//选项框与相应的分数方块都高亮
					for(int j = 0; j <= clickNum; j++) {
						m_squareList [j].transform.Find ("Bg").gameObject.SetActive (true);
					}
					if(ResourceManager.Instance.isTablet) {
						m_clickObj = sender;
						ChangeiOSConfirmButton(true);
					}
				}
				// With a mouse, a click commits the answer at once.
				if(eventString == "down" && !ResourceManager.Instance.isTablet) {
					//动画开始前将鼠标设为false
					m_duringAnimation = true;
					//与鼠标点中的物体的相应黄色方块删除
					//m_parent为链条，m_squareParent为黄色方块（分数形式）
					for(int i = 0; i < m_choiceborderList.Count; i++) {
						// Destroying m_parent removes all six choice boxes, so none can be pressed
						// during the animation.
						Destroy (m_parent);
					}
					for(int i = clickNum + 1; i < m_squareList.Count; i++) {
						Destroy (m_squareList [i]);
					}
					// This runs 6 − (clickNum + 1) times, each time dropping the last entry, so
					// clickNum + 1 pieces are left; for clickNum 2, three are removed and three
					// remain.
					for(int i = clickNum + 1; i < m_choiceborderList.Count; i++) {
						m_squareList.Remove (m_squareList [m_squareList.Count - 1]);
					}
					StartCoroutine (MyAnimation ());
				}
 			}
		} else {
			//点击确认按钮
			if(eventString == "down" && sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && m_clickObj) {
				m_duringAnimation = true;
				for(int i = 0; i < m_choiceborderList.Count; i++) {
					Destroy (m_parent);
				}
				for(int i = int.Parse(m_clickObj.name.ToString ()) + 1; i < m_squareList.Count; i++) {
					Destroy (m_squareList [i]);
				}
				for(int i = int.Parse(m_clickObj.name.ToString ()) + 1; i < m_choiceborderList.Count; i++) {
					m_squareList.Remove (m_squareList [m_squareList.Count - 1]);
				}
				StartCoroutine (MyAnimation ());
				// Clears the selection and hides the confirm button once the answer is committed.
				if(ResourceManager.Instance.isTablet) {
					sender = m_clickObj;
					m_clickObj = null;
					ChangeiOSConfirmButton(false);
				}
				
			}
		}
	}
	
	private void RedoCurrentTest() {
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Destroys every object BuildSectionUI created and empties both lists before rebuilding, so
	/// the new UI for m_currentTest starts from a clean scene and input is opened again.
	/// </summary>
	protected override void NewTest() {
		//每次重复删除父对象，及相应的选项框
		Destroy (m_squareParent);
		Destroy (m_ladder);
		Destroy (m_line);
		Destroy (m_parent);
		Destroy (m_yellowSquare0);
		//清空链表
		m_squareList.Clear();
		m_choiceborderList.Clear();

		BuildSectionUI();
		m_duringAnimation = false;
	}

	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure ();
	}
	
	/// <summary>
	/// Only a correct answer moves m_currentTest on; after the third correct question, for example,
	/// completion is 3 / 7 ≈ 0.43.
	/// </summary>
	private void Finish() {
		if(m_currentTestIsCorrect) {
			m_currentTest++;
			float percentCompleted = (float)m_currentTest / (float) m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentCompleted);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second before reporting the question as finished.
	/// </summary>
	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}

	/// <summary>
	/// The piece count equals the numerator exactly when the pieces reach the ladder, since both
	/// are measured in the same piece width from Point0.
	/// </summary>
	private IEnumerator MyAnimation() {
		if(m_squareList.Count != m_numerNum [m_currentTest]) {
			// On a wrong answer the ladder's sorting order is raised to 5 before the pieces are
			// moved.
			m_ladder.GetComponent<SpriteRenderer> ().sortingOrder = 5;
		}
		if(m_squareList.Count == m_numerNum [m_currentTest]) {
			for(int i = 0; i < m_squareList.Count; i++) {
				// Each tween lasts 0.8 s and the wait is 0.85 s, so pieces slide into place one
				// after another; piece i lands at Point0 + i × width − (i + 1) × 0.01.
				iTween.MoveTo (m_squareList [i], iTween.Hash("x", m_line.transform.Find ("Point0").position.x + i * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.85f);
			}
			// A correct count makes the ladder fully opaque.
			m_ladder.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 1);
		} else {
			for(int i = 0; i < m_squareList.Count; i++) {
				iTween.MoveTo (m_squareList [i], iTween.Hash("x", m_line.transform.Find ("Point0").position.x + i * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.85f);
			}
		}
		if(m_squareList.Count == m_numerNum [m_currentTest]) {
			//pplayer动画
			p_playerAnimator.SetInteger ("walkstatus", 1);
			//走到梯子处
			float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
			iTween.MoveBy (p_player, iTween.Hash ("x", m_distance, "speed", 3.5f, "EaseType", "linear"));
			// The wait is distance / speed, so the climb starts only when the walk tween has had
			// time to finish.
			yield return new WaitForSeconds (m_distance / 3.5f);
			//爬楼梯
			p_playerAnimator.SetInteger ("walkstatus", 3);
			// Moving down by this distance leaves the player's center a quarter of its height
			// below the ladder's bottom edge.
			m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer> ().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer> ().bounds.size.y * 0.5f);
			iTween.MoveBy (p_player, iTween.Hash ("y", -m_distance, "speed", 3.5f, "EaseType", "linear"));//这个距离要算准
			yield return new WaitForSeconds (m_distance / 3.5f + 0.08f);
			//到达目标位置
			p_playerAnimator.SetInteger ("walkstatus", 4);
			yield return new WaitForSeconds (0.15f);
			m_currentTestIsCorrect = true;
			Finish ();
		} else {
			m_currentTestIsCorrect = false;
			//不足、溢出都放在游戏的中部开始的地方
			p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find ("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
			Finish ();
		}
	}
}
