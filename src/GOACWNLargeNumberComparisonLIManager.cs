/*
 * Runs a seven-question exercise in which two numbers are shown digit by digit and the player
 * picks "greater", "less" or "equal" from three shuffled buttons. Picking a button starts a chain
 * of iTween callbacks: MouseDown, StartJudge, MoveNum, SetRect, SetSign, Judge, then ToFinish and
 * Finish. While the current places tie, the chain loops through ResetData back to MoveNum. Working
 * from the highest digit place down, each step stacks one block per unit of the digit on each side
 * and compares the stacks. m_state carries the current place value between these steps, and
 * m_duringAnimation blocks input until NewTest rebuilds the UI.
 */
using UnityEngine;
using System.Collections.Generic;

/** 
 *\file		GOACWNLargeNumberComparisonLIManager.cs
 *\version	0.1
 *\date		2015.11.04
 *\brief	"大于", "小于"和"等于"号的Manager，职责继承自SectionManager。
 *\details	
 * - 初始化游戏变量以及构建Section UI界面。
 * - 并对不同的操作进行对应处理。
 */
public class GOACWNLargeNumberComparisonLIManager : SectionManager {
	//显示的第几天的题目
	private int m_currentTest;
	//玩家是否进行了重练
	private bool m_currentTestIsCorrect;
	//总共题目数目，传入Status Bar
	private int m_maxTest = 7;

	/// <summary>
	/// Root of every object made for the current question, so NewTest can remove them all with a
	/// single Destroy.
	/// </summary>
	private GameObject m_parent;
	/// <summary>
	/// Text prefab instances whose children are named by place value ("1", "10", "100", ...), one
	/// digit per child.
	/// </summary>
	private GameObject m_LText;
	private GameObject m_RText;
	//圆圈
	private GameObject m_quan;
	//移动的左右文字
	private GameObject m_moveLtext;
	/// <summary>
	/// Clones of the current place's digits, moved below the numbers and replaced by block stacks.
	/// </summary>
	private GameObject m_moveRtext;
	//移动的文字符号
	private GameObject m_moveSign;
	//判断的符号
	private GameObject m_sign;

    //手写时候，点击的对象
    private GameObject m_iosClickObj;

	//是否正在执行动画
	private bool m_duringAnimation = false;

	/// <summary>
	/// Chooses the number-generation scheme in InitGameVariables: 0, 1, 2, or anything else.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// Left and right number for each question, indexed by m_currentTest.
	/// </summary>
	private int[] m_LNum;
	private int[] m_RNum;
	/// <summary>
	/// Place value being compared, starting at the highest place (100000 for six digits) and
	/// divided by 10 in Judge each time the digits tie.
	/// </summary>
	private int m_state;

	//方块大小
	private float m_rectSizeY;

	//"大于"，"小于"和"等于"号数组
	private GameObject[] m_characters;

	//载入的AssetBundle
	private GameObject m_textPrefab;
	/// <summary>
	/// Prefabs loaded from p_assetBundle in LoadAssetBundle; the button and sign prefabs are cloned
	/// for every question.
	/// </summary>
	private GameObject m_quanPrefab;
	private GameObject m_buttonPrefab;
	private GameObject m_daYuPrefab;
	private GameObject m_xuYuPrefab;
	private GameObject m_dengYuPrefab;
	private GameObject m_rectPrefab;
	private GameObject m_BK;

	//方块
	private List<GameObject> m_LRecet = new List<GameObject>();
	/// <summary>
	/// Blocks stacked for the current place; their counts equal the two digits and are compared in
	/// SetSign.
	/// </summary>
	private List<GameObject> m_RRecet = new List<GameObject>();

	//三个符号按钮的随机顺序
	private List<int> IntTemp = new List<int>();
	
	/// <summary>
	/// LoadAssetBundle must run before InitGameVariables, which reads m_BK for the background
	/// sprite.
	/// </summary>
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update(){
	}

	protected override void LoadAssetBundle () {
		Font temp = ResourceManager.Instance.defaultChineseFont;
		m_BK = p_assetBundle.LoadAsset<GameObject> ("Section1_BJ");
		m_textPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_text");
		// Walks children "1", "10", "100", ... until a name is missing, setting the Chinese font
		// on each digit and its "text" child. Because the loaded prefab itself is edited, every
		// later instance inherits these changes.
		for (int i = 1; m_textPrefab.transform.Find (i.ToString ()); i *= 10) {
			m_textPrefab.transform.Find (i.ToString ()).GetComponent<TextMesh> ().font = temp;
			m_textPrefab.transform.Find (i.ToString ()).GetComponent<MeshRenderer> ().material = temp.material;
			m_textPrefab.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().font = temp;
			m_textPrefab.transform.Find (i.ToString ()).Find ("text").GetComponent<MeshRenderer> ().material = temp.material;
			// Places below 1000 are shifted right by 0.12, and their y and z are reset to 0.
			if(i < 1000)
				m_textPrefab.transform.Find (i.ToString ()).localPosition = new Vector3 (m_textPrefab.transform.Find (i.ToString ()).localPosition.x + 0.12f, 0, 0);
		}
		m_quanPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_quan");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_button");
		m_buttonPrefab.transform.Find ("text").GetComponent<TextMesh> ().font = temp;
		m_buttonPrefab.transform.Find ("text").GetComponent<MeshRenderer> ().material = temp.material;
		m_daYuPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_dayu");
		m_xuYuPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_xiaoyu");
		m_dengYuPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_dengyu");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_rect");
		// Block height, used in SetRect to stack blocks vertically.
		m_rectSizeY = m_rectPrefab.GetComponent<Renderer> ().bounds.size.y;
	}

	protected override void InitGameVariables () {
		m_currentLevel = GameController.Instance.currentLevel;
		m_LNum = new int[m_maxTest];
		m_RNum = new int[m_maxTest];

		for (int i = 0; i < m_maxTest; i++) {
			// Level 0: the first questions (i/7 < 0.5, so i = 0..3) get two-digit numbers and the
			// rest get three-digit ones. The right number keeps every digit except the leading
			// one. For example, L = 347 gives R = k*100 + 47 with k in 1..9, so the leading digit
			// alone decides.
			if (m_currentLevel == 0) {
				if (((float)(i) / (float)m_maxTest) < 0.5f) {
					m_LNum [i] = Random.Range (10, 100);
				} else {
					m_LNum [i] = Random.Range (100, 1000);
				}
				if (m_LNum [i] < 100) {
					m_RNum [i] = Random.Range (1, 10) * 10 + m_LNum [i] % 10;
				} else if (m_LNum [i] < 1000) {
					m_RNum [i] = Random.Range (1, 10) * 100 + m_LNum [i] % 100;
				} else if (m_LNum [i] < 10000) {
					m_RNum [i] = Random.Range (1, 10) * 1000 + m_LNum [i] % 1000;
				} else if (m_LNum [i] < 100000) {
					m_RNum [i] = Random.Range (1, 10) * 10000 + m_LNum [i] % 10000;
				} else if (m_LNum [i] < 1000000) {
					m_RNum [i] = Random.Range (1, 10) * 100000 + m_LNum [i] % 100000;
				}
			} else if (m_currentLevel == 1) {
				// Level 1 keeps the leading digit and randomises the rest. For example, L = 4821
				// gives R = 4000 + 1..999, so a lower place decides, and R can equal L.
				m_LNum [i] = Random.Range (10, 1000000);
				if (m_LNum[i] < 100) {
					m_RNum [i] = Random.Range (1, 10) + m_LNum [i] / 10 * 10;
				} else if (m_LNum[i] < 1000) {
					m_RNum [i] = Random.Range (1, 100) + m_LNum [i] / 100 * 100;
				} else if (m_LNum[i] < 10000) {
					m_RNum [i] = Random.Range (1, 1000) + m_LNum [i] / 1000 * 1000;
				} else if (m_LNum[i] < 100000) {
					m_RNum [i] = Random.Range (1, 10000) + m_LNum [i] / 10000 * 10000;
				} else if (m_LNum[i] < 1000000) {
					m_RNum [i] = Random.Range (1, 100000) + m_LNum [i] / 100000 * 100000;
				}
			} else if (m_currentLevel == 2) {
				// Level 2 splits a roll of 0..19 into quarters: left 4–6 digits against right 4–5
				// digits, left 4–5 digits against right 6 digits, both 6 digits, or both equal.
				int temp = Random.Range(0, 20);
				if (temp < 5) {
					m_LNum [i] = Random.Range (1000, 1000000);
					m_RNum [i] = Random.Range (1000, 100000);
				} else if (temp < 10) {
					m_LNum [i] = Random.Range (1000, 100000);
					m_RNum [i] = Random.Range (100000, 1000000);
				} else if (temp < 15) {
					m_LNum [i] = Random.Range (100000, 1000000);
					m_RNum [i] = Random.Range (100000, 1000000);
				} else {
					m_LNum [i] = Random.Range (1000, 1000000);
					m_RNum [i] = m_LNum [i];
				}
			} else {
				// Other levels pick the same first two length cases, then half the time round one
				// side down to its leading digit. For example, 45678 becomes 40000.
				if (Random.Range (0, 10) < 5) {
					m_LNum [i] = Random.Range (1000, 1000000);
					m_RNum [i] = Random.Range (1000, 100000);
				} else {
					m_LNum [i] = Random.Range (1000, 100000);
					m_RNum [i] = Random.Range (100000, 1000000);
				}
				if (Random.Range(0, 10) < 5) {
					if (m_LNum [i] < 10000) {
						m_LNum [i] = m_LNum [i] / 1000 * 1000;
					} else if (m_LNum [i] < 100000) {
						m_LNum [i] = m_LNum [i] / 10000 * 10000;
					} else if (m_LNum [i] < 1000000) {
						m_LNum [i] = m_LNum [i] / 100000 * 100000;
					}
				} else {
					if (m_RNum[i] < 10000) {
						m_RNum [i] = m_RNum [i] / 1000 * 1000;
					} else if (m_RNum[i] < 100000) {
						m_RNum [i] = m_RNum [i] / 10000 * 10000;
					} else if (m_LNum[i] < 1000000) {
						m_RNum [i] = m_RNum [i] / 100000 * 100000;
					}
				}
			}
			// A left number equal to the previous one is regenerated by undoing the loop's i++.
			// Only adjacent duplicates are rejected.
			if ((i > 0) && (m_LNum [i] == m_LNum [i - 1])) {
				i--;
			}
		}

		m_currentTestIsCorrect = true;
		// Shows the background sprite from m_BK on the scene object named "Background".
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
	}

	protected override void BuildSectionUI () {
		m_parent = new GameObject ("Parent");

		// The buttons are reshuffled only after a correct answer or on the first build.
		// RedoCurrentTest clears the flag first, so a redo keeps the same button layout.
		if (m_currentTestIsCorrect) {
			IntTemp.Clear ();
			// Draws from 0..2 and rejects repeats until all three values appear.
			while(IntTemp.Count < 3){
				int signIndex = Random.Range(0,3);
				bool d = false;
				for (int i = 0; i < IntTemp.Count; i++) {
					if (signIndex == IntTemp [i]) {
						d = true;
					}
				}
				if(!d){
					IntTemp.Add(signIndex);
				}
			}
		}
		GameObject sign;
		for (int i = 0; i < 3; i++) {
			sign = Instantiate (m_buttonPrefab);
			// Buttons sit at x = -4.5, 0 and 4.5 along y = -2.
			sign.transform.position = new Vector3 ((-4.5f + i * 4.5f), -2, 0);
			if (IntTemp[i] == 0) {
				GameObject dayu = Instantiate (m_daYuPrefab);
				dayu.name = "dayu";
				dayu.transform.position = sign.transform.position;
				dayu.transform.SetParent (sign.transform);
				// The button takes the name of its hidden sign child. MouseDown finds the child by
				// this name, and Judge compares it with the computed sign.
				sign.name = dayu.name;
				sign.transform.Find ("text").GetComponent<TextMesh>().text = "大 于";
				dayu.SetActive(false);
			} else if (IntTemp[i] == 1) {
				GameObject xiaoyu = Instantiate (m_xuYuPrefab);
				xiaoyu.name = "xiaoyu";
				xiaoyu.transform.position = sign.transform.position;
				xiaoyu.transform.SetParent (sign.transform);
				sign.name = xiaoyu.name;
				sign.transform.Find ("text").GetComponent<TextMesh>().text = "小 于";
				xiaoyu.SetActive(false);
			} else {
				GameObject dengyu = Instantiate (m_dengYuPrefab);
				dengyu.name = "dengyu";
				dengyu.transform.position = sign.transform.position;
				dengyu.transform.SetParent (sign.transform);
				sign.name = dengyu.name;
				sign.transform.Find ("text").GetComponent<TextMesh>().text = "等 于";
				dengyu.SetActive(false);
			}
			sign.transform.SetParent (m_parent.transform);
			sign.AddComponent<BoxCollider2D> ();
			sign.AddComponent<OnMouseAction> ();
		}

		m_LText = Instantiate (m_textPrefab);
		m_LText.transform.position = new Vector3 (-3, 3.5f, 0);
		m_LText.transform.SetParent (m_parent.transform);
		// For the i-th digit from the right, count = 10^i and the child named count shows (n %
		// (count*10)) / count. For example, 52371 at count 1000 gives 2371 / 1000 = 2. Since
		// "1000" has four characters, a comma is appended and that child reads "2,".
		int count = 1;
		for (int i = 0; i < m_LNum[m_currentTest].ToString().Length; i++) {
			if(i == 0){
				count = 1;
			}else{
				count *= 10;
			}
			m_LText.transform.Find (count.ToString ()).gameObject.SetActive (true);
			m_LText.transform.Find (count.ToString ()).GetComponent<TextMesh> ().text = (m_LNum [m_currentTest] % (count * 10) / count).ToString () + (count.ToString ().Length % 4 == 0 ? "," : string.Empty);
		}

		m_RText = Instantiate (m_textPrefab);
		// The right number's x depends on the longer number's length (len*0.5 - 0.5, so 2.5 for
		// six digits), keeping it clear of the left number.
		string temp = (m_RNum [m_currentTest] > m_LNum [m_currentTest]) ? m_RNum [m_currentTest].ToString () : m_LNum [m_currentTest].ToString ();
		m_RText.transform.position = new Vector3 (temp.Length * 0.5f - 0.5f, 3.5f, 0);
		m_RText.transform.SetParent (m_parent.transform);
		// Only places the right number actually has are enabled here; StartJudge fills in the
		// rest.
		for (int i = 0; i < m_RNum [m_currentTest].ToString().Length; i++) {
			if(i == 0){
				count = 1;
			}else{
				count *= 10;
			}
			m_RText.transform.Find (count.ToString ()).gameObject.SetActive (true);
			m_RText.transform.Find (count.ToString ()).GetComponent<TextMesh> ().text = (m_RNum [m_currentTest] % (count * 10) / count).ToString () + (count.ToString ().Length % 4 == 0 ? "," : string.Empty);
		}

		m_quan = Instantiate (m_quanPrefab);
		m_quan.transform.position = new Vector3 (0, 3.5f, 0);
		m_quan.transform.parent = m_parent.transform;

		// The player figure stays hidden until Finish.
		p_player.transform.localScale = new Vector3 (0.7f, 0.7f, 1);
		p_player.transform.position = new Vector3 (-9f, -3.9f, 0);
		p_player.SetActive (false);
		//默认初始值	
		m_currentTestIsCorrect = true;

        //改变iOS按钮
        if (ResourceManager.Instance.isTablet)
        {
            // Runs only on tablets.
            ChangeiOSConfirmButton(false);
        }
	}
	//分离出来的方法，处理鼠标点击事件
	protected override void MouseActions (GameObject sender, string eventString) {
		// While a judgement animation runs, every input is ignored, including the redo button.
		if (m_duringAnimation) { return; }
		
		base.MouseActions (sender, eventString);
		// The base handler may set p_blocked, which also stops handling.
		if (p_blocked) { return; }

		if (sender == p_redo && eventString == "down" && !m_duringAnimation) { RedoCurrentTest (); }

        //返回statusBar的不需要处理
        if (sender.transform.parent == p_statusBar.transform) { return; }

        //如果是iPad
        if (ResourceManager.Instance.isTablet)
        {
            //如果不是iOS确认按钮，则处理，否则跳过
            if (sender != p_iOSConfirmButton)
            {
                //鼠标按下
                if (eventString == "down")
                {
                    //如果m_iosClickObj不为空
                    if (m_iosClickObj)
                    {
                        //执行鼠标移出结果
                        this.MouseExit(m_iosClickObj);
                    }

                    //设置m_iosClickObj为当前选择物体
                    m_iosClickObj = sender;
                    //执行鼠标选中动作
                    this.MouseEnter(sender);
                }

                //如果鼠标移出
                if (eventString == "exit")
                {
                    //如果m_iosClickObj不为空,并且sender是m_iosClickObj
                    if (m_iosClickObj && sender == m_iosClickObj)
                    {
                        // Dragging off the pressed object cancels the choice, so a later release
                        // does nothing.
                        this.MouseExit(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }

                // On tablets a choice is committed on release of the last pressed object, not on
                // press.
                if (eventString == "up")
                {
                    //如果m_iosClickObj不为为空
                    if (m_iosClickObj != null)
                    {
                        this.MouseDown(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }
            }

        }
        else
        {
            // On other devices a press commits the choice immediately.
            if (eventString == "enter") { this.MouseEnter(sender); }
            if (eventString == "exit") { this.MouseExit(sender); }
            if (eventString == "down") { this.MouseDown(sender); }
        }

	}
    //鼠标按下的对应时间
	private void MouseDown(GameObject sender){
		// Locks input until NewTest clears the flag.
		m_duringAnimation = true;
		// The hidden sign child has the same name as its button.
		m_sign = sender.transform.Find (sender.name).gameObject;
		// The sign is detached before all three buttons are destroyed so it survives. It is then
		// reparented to m_parent so NewTest still cleans it up.
		m_sign.transform.parent = null;
		m_sign.SetActive (true);
		Destroy (m_parent.transform.Find ("dayu").gameObject);
		Destroy (m_parent.transform.Find ("xiaoyu").gameObject);
		Destroy (m_parent.transform.Find ("dengyu").gameObject);
		m_sign.transform.SetParent (m_parent.transform);
		// Flies the chosen sign into the circle, then calls StartJudge with the sign as T.
		iTween.MoveTo (m_sign, iTween.Hash ("x", 0.0f, "y", 3.5f, "easeType", "linear", "time", 0.75f, "oncomplete", "StartJudge", "onCompleteTarget", gameObject, "oncompleteparams", m_sign));
	}

    //鼠标滑过事件执行的显示事件
	private void MouseEnter(GameObject sender){
		sender.transform.Find ("enter").gameObject.SetActive (true);
	}

    //鼠标移动出来的时候，回复
	private void MouseExit(GameObject sender){
		sender.transform.Find ("enter").gameObject.SetActive (false);
	}

	/// <summary>
	/// Rebuilds the UI from scratch. m_currentTest only advances in Finish on success, so after a
	/// wrong answer the same question is shown again.
	/// </summary>
	protected override void NewTest(){
		Destroy (m_parent);
		BuildSectionUI ();
		m_duringAnimation = false;
	}

	private void RedoCurrentTest(){
		// Clearing the flag keeps the current button order when BuildSectionUI runs.
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	private void UpdatePlayerOnFailure () {
		base.UpdatePlayerOnFailure();
	}

	private void Finish(){
		p_player.SetActive (true);
		// Progress is the fraction of questions solved. For example, the third correct answer
		// reports 3/7 ≈ 0.43.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float statusBarUpdate = (float)(m_currentTest)/(float)m_maxTest;
			
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(statusBarUpdate);
		} else {
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	private void StartJudge(GameObject T){
		// Enables every place up to the longer number's length on both sides, so the shorter
		// number shows leading zeros. For example, 123456 against 98765 shows R's "100000" place
		// as 0.
		string temp = (m_RNum [m_currentTest] > m_LNum [m_currentTest]) ? m_RNum [m_currentTest].ToString () : m_LNum [m_currentTest].ToString ();
		int count = 0;
		for (int i = 0; i < temp.Length; i++) {
			if(i == 0){
				count = 1;
			}else{
				count *= 10;
			}
			m_RText.transform.Find (count.ToString ()).gameObject.SetActive (true);
			m_RText.transform.Find (count.ToString ()).GetComponent<TextMesh> ().text = (m_RNum [m_currentTest] % (count * 10) / count).ToString () + (count.ToString ().Length % 4 == 0 ? "," : string.Empty);
			m_LText.transform.Find (count.ToString ()).gameObject.SetActive (true);
			m_LText.transform.Find (count.ToString ()).GetComponent<TextMesh> ().text = (m_LNum [m_currentTest] % (count * 10) / count).ToString () + (count.ToString ().Length % 4 == 0 ? "," : string.Empty);
		}
		// After the loop, count is the highest place, such as 100000 for six digits, and
		// comparison starts there.
		m_state = count;

		MoveNum (T);
	}

	private void MoveNum(GameObject T){
		m_LText.transform.Find ("index").gameObject.SetActive (true);
		// Moves the "index" marker under the current place, shifting 0.15 left when the digit
		// carries a comma.
		float posX = m_LText.transform.Find (m_state.ToString ()).position.x + ((m_LText.transform.Find (m_state.ToString ()).GetComponent<TextMesh> ().text.Length > 1) ? (-0.15f) : 0.0f);
		float posY = m_LText.transform.Find ("index").transform.position.y;
		m_LText.transform.Find ("index").transform.position = new Vector3 (posX, posY, 0);

		m_RText.transform.Find ("index").gameObject.SetActive (true);
		posX = m_RText.transform.Find (m_state.ToString ()).position.x + ((m_RText.transform.Find (m_state.ToString ()).GetComponent<TextMesh> ().text.Length > 1) ? (-0.15f) : 0.0f);
		posY = m_RText.transform.Find ("index").transform.position.y;
		m_RText.transform.Find ("index").transform.position = new Vector3 (posX, posY, 0);

		// Clones the current digit, recolours the previously compared place (m_state*10) back to
		// black and marks the current place blue.
		m_moveLtext = Instantiate (m_LText.transform.Find (m_state.ToString ()).gameObject);
		m_moveLtext.transform.position = m_LText.transform.Find (m_state.ToString ()).position;
		if (m_LText.transform.Find ((m_state*10).ToString ())) {
			m_LText.transform.Find ((m_state*10).ToString ()).GetComponent<TextMesh> ().color = Color.black;
			m_LText.transform.Find ((m_state*10).ToString ()).Find ("text").GetComponent<TextMesh> ().color = Color.black;
		}
		m_LText.transform.Find (m_state.ToString ()).GetComponent<TextMesh> ().color = Color.blue;
		m_LText.transform.Find (m_state.ToString ()).Find ("text").GetComponent<TextMesh> ().color = Color.blue;

		// The clone loses its "text" child and any comma, so SetRect can parse it as a single
		// digit.
		Destroy (m_moveLtext.transform.Find ("text").gameObject);
		if (m_moveLtext.GetComponent<TextMesh> ().text.Length > 1) {
			m_moveLtext.GetComponent<TextMesh> ().text = m_moveLtext.GetComponent<TextMesh> ().text.Split (',') [0];
		}
		m_moveRtext = Instantiate (m_RText.transform.Find (m_state.ToString ()).gameObject);
		m_moveRtext.transform.position = m_RText.transform.Find (m_state.ToString ()).position;
		if (m_RText.transform.Find ((m_state*10).ToString ())) {
			m_RText.transform.Find ((m_state*10).ToString ()).GetComponent<TextMesh> ().color = Color.black;
			m_RText.transform.Find ((m_state*10).ToString ()).Find ("text").GetComponent<TextMesh> ().color = Color.black;
		}
		m_RText.transform.Find (m_state.ToString ()).GetComponent<TextMesh> ().color = Color.blue;
		m_RText.transform.Find (m_state.ToString ()).Find ("text").GetComponent<TextMesh> ().color = Color.blue;
		Destroy (m_moveRtext.transform.Find ("text").gameObject);
		if (m_moveRtext.GetComponent<TextMesh> ().text.Length > 1) {
			m_moveRtext.GetComponent<TextMesh> ().text = m_moveRtext.GetComponent<TextMesh> ().text.Split (',') [0];
		}
		iTween.MoveTo (m_moveLtext, iTween.Hash ("x", -2, "y", -1.0f, "easeType", "linear", "time", 0.75f));
		iTween.MoveTo (m_moveRtext, iTween.Hash ("x", 2, "y", -1.0f, "easeType", "linear", "time", 0.75f));
		// A MoveTo on the manager with only a time acts as a one-second delay before SetRect.
		iTween.MoveTo (gameObject, iTween.Hash ("time", 1f, "oncomplete", "SetRect", "onCompleteTarget", gameObject, "oncompleteparams", T));
	}

	/// <summary>
	/// Stacks as many blocks as the digit's value, centred on y = -1: y_i = -1 + (i - n/2 + 0.5) *
	/// h. For n = 3 this gives -1 - h, -1 and -1 + h, and a 0 digit gives no blocks. Indexing from
	/// i = 0 requires the lists to be empty, which Judge and ResetData ensure.
	/// </summary>
	private void SetRect(GameObject T){
		for (int i = 0; i < int.Parse(m_moveLtext.GetComponent<TextMesh> ().text); i++) {
			m_LRecet.Add(Instantiate (m_rectPrefab));
			m_LRecet [i].transform.position = new Vector3(m_moveLtext.transform.position.x, -1 + i * m_rectSizeY - int.Parse(m_moveLtext.GetComponent<TextMesh> ().text)*m_rectSizeY/2 + m_rectSizeY / 2, 0);
			m_LRecet [i].transform.SetParent (m_parent.transform);
		}
		for (int i = 0; i < int.Parse(m_moveRtext.GetComponent<TextMesh> ().text); i++) {
			m_RRecet.Add (Instantiate (m_rectPrefab));
			m_RRecet[i].transform.position = new Vector3(m_moveRtext.transform.position.x, -1 + i * m_rectSizeY - int.Parse(m_moveRtext.GetComponent<TextMesh> ().text)*m_rectSizeY/2 + m_rectSizeY / 2, 0);
			m_RRecet[i].transform.SetParent (m_parent.transform);
		}

		// Fades the digit clones out while the blocks remain.
		iTween.ColorTo (m_moveLtext, iTween.Hash ("a", 0, "easeType", "linear", "time", 0.5f));
		iTween.ColorTo (m_moveRtext, iTween.Hash ("a", 0, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "SetSign", "onCompleteTarget", gameObject, "oncompleteparams", T));
	}

	private void SetSign(GameObject T){
		// The clones' y is read before they are destroyed, so the computed sign sits level with
		// the blocks.
		float _y = m_moveLtext.transform.position.y;
		Destroy (m_moveLtext);
		Destroy (m_moveRtext);
		// The sign comes from comparing the two block counts.
		if (m_LRecet.Count > m_RRecet.Count) {
			m_moveSign = Instantiate (m_daYuPrefab);
			m_moveSign.name = "dayu";
		} else if (m_LRecet.Count < m_RRecet.Count) {
			m_moveSign = Instantiate (m_xuYuPrefab);
			m_moveSign.name = "xiaoyu";
		} else if (m_LRecet.Count == m_RRecet.Count) {
			m_moveSign = Instantiate (m_dengYuPrefab);
			m_moveSign.name = "dengyu";
		}
		m_moveSign.transform.position = new Vector3 (0, _y, 0);
		m_moveSign.GetComponent<SpriteRenderer> ().color = Color.blue;
		m_moveSign.transform.SetParent (m_parent.transform);
		
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "Judge", "onCompleteTarget", gameObject, "oncompleteparams", T));
	}

	private void Judge(GameObject T){
		// Tied digits above the units place move to the next lower place: the sign and blocks
		// slide 11 units left, then ResetData restarts MoveNum. For example, 52371 against 52814
		// ties at 10000 and 1000, and at 100 3 < 8 gives "xiaoyu". Numbers that tie all the way
		// down end with "dengyu" at the units place.
		if (m_moveSign.name == "dengyu" && m_state != 1) {
			m_state /= 10;
			iTween.MoveBy (m_moveSign, iTween.Hash ("x", -11f, "easeType", "linear", "time", 1.1f));
			for (int i = 0; i < m_LRecet.Count; i++) {
				iTween.MoveBy (m_LRecet [i], iTween.Hash ("x", -11f, "easeType", "linear", "time", 1.1f));
			}
			for (int i = 0; i < m_RRecet.Count; i++) {
				iTween.MoveBy (m_RRecet [i], iTween.Hash ("x", -11f, "easeType", "linear", "time", 1.1f));
			}
			iTween.MoveTo (gameObject, iTween.Hash ("time", 1.2f, "oncomplete", "ResetData", "onCompleteTarget", gameObject, "oncompleteparams", T));
		} else {
			// The answer is correct when the computed sign's name matches the chosen sign's name.
			if (m_moveSign.name == T.name) {
				m_currentTestIsCorrect = true;
			} else {
				m_currentTestIsCorrect = false;
			}
			for (int i = 0; i < m_LRecet.Count; i++) {
				Destroy (m_LRecet [i]);
			}
			for (int i = 0; i < m_RRecet.Count; i++) {
				Destroy (m_RRecet [i]);
			}
			m_LRecet.Clear ();
			m_RRecet.Clear ();
			if (m_currentTestIsCorrect) {
				// On a correct answer the computed sign lands on the chosen one; otherwise it
				// stops one unit lower.
				iTween.MoveTo (m_moveSign, iTween.Hash ("x", m_sign.transform.position.x, "y", m_sign.transform.position.y, "easeType", "linear", "time", 0.5f));
			} else {
				iTween.MoveTo (m_moveSign, iTween.Hash ("x", m_sign.transform.position.x, "y", m_sign.transform.position.y-1, "easeType", "linear", "time", 0.5f));
			}
			iTween.MoveTo (gameObject, iTween.Hash ("time", 0.55f, "oncomplete", "ToFinish", "onCompleteTarget", gameObject, "oncompleteparams", T));
		}
	}

	private void ToFinish(){
		if (m_currentTestIsCorrect) {
			// Correct: the chosen sign turns green and the computed copy is removed.
			m_sign.GetComponent<SpriteRenderer> ().color = new Color(0, 0.5f, 0, 1);
			Destroy (m_moveSign);
			Finish ();
		} else {
			// Wrong: the chosen sign turns red and drops to y = -4.5 before Finish runs.
			m_sign.GetComponent<SpriteRenderer> ().color = Color.red;
			iTween.MoveTo(m_moveSign, iTween.Hash("x", m_sign.transform.position.x, "y", m_sign.transform.position.y, "easeType", "linear", "time", 0.25f));
			iTween.MoveTo (m_sign, iTween.Hash ("y", -4.5f, "easeType", "linear", "time", 1.25f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
		}
	}

	/// <summary>
	/// Clears the tied place's sign and blocks so MoveNum can start the next lower place with empty
	/// lists.
	/// </summary>
	void ResetData(GameObject T){
		Destroy (m_moveSign);
		for (int i = 0; i < m_LRecet.Count; i++) {
			Destroy (m_LRecet [i]);
		}
		for (int i = 0; i < m_RRecet.Count; i++) {
			Destroy (m_RRecet [i]);
		}
		m_LRecet.Clear ();
		m_RRecet.Clear ();
		MoveNum (T);
	}

	/// <summary>
	/// Inserts one thousands comma. For example, 52371 becomes "52" + "," + "3" + "7" + "1" =
	/// "52,371".
	/// </summary>
	string IntToString(int T){
		if (T >= 1000) {
			return (T / 1000).ToString () + "," + (T % 1000 / 100).ToString () + (T % 100 / 10).ToString () + (T % 10).ToString ();
		} else {
			return T.ToString ();
		}
	}

	/// <summary>
	/// Reverses IntToString: "52,371" gives 52*1000 + 371 = 52371.
	/// </summary>
	int StringToInt(string T){
		if (T.Length > 3) {
			string[] temp = T.Split (',');
			return int.Parse(temp [0])*1000 + int.Parse(temp [1]);
		} else {
			return int.Parse (T);
		}
	}
}
