/*
 * Runs a two-table statistics exercise. For the current level it randomly fills a left and a right
 * source table, and the player fills the cells of a combined lower table one at a time with pop-up
 * digit keypads. Start loads prefabs, generates the data and builds the first test. BuildSectionUI
 * picks table prefabs, calls one of the SetSceneLv builders and slides the tables in; the tween's
 * completion starts a SetInputBox → MouseDown cycle that walks m_clickNum through the parallel
 * m_inputBox and m_inputNum lists. Once every cell is filled, MoveObj animates the source values
 * into the lower table, marks any mismatch red, and PlayerGo reports success or failure through
 * Finish. Every per-test object hangs under m_parent, so NewTest can tear a test down with a
 * single Destroy.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Section controller built on SectionManager; it relies on the base class for p_assetBundle,
/// p_player, p_redo, p_statusBar, p_blocked and the success and failure reporting calls.
/// </summary>
public class DuplexStaticsSortLIManager : SectionManager {

	/// <summary>
	/// Root object for everything built for one test (tables, input boxes, path, tips panel, flying
	/// numbers); NewTest destroys it, and PlayerGo lifts it off screen.
	/// </summary>
	GameObject m_parent;
	GameObject m_kuangDown;//下表框
	GameObject m_kuangUpL;//左上表框  
	GameObject m_kuangUpR;//右上表框  
	GameObject m_path;
	GameObject m_tipsText;//结算结果单

	/// <summary>
	/// On tablets, the object touched by the last "down" that has not yet been committed by an "up"
	/// or cancelled by an "exit"; null when nothing is pending.
	/// </summary>
	GameObject m_iosClickObj = null;
	
	int m_currentTest;
	/// <summary>
	/// Cleared when any checked cell mismatches; Finish reads it to choose the success path or the
	/// failure path.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores all input; it is set during the slide-in tweens and again
	/// from the moment checking starts.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;
	
	/// <summary>
	/// Per-test values for the left table (m_Num) and the right table (m_Num1). Levels 0 and 1
	/// store item counts here; level 2 stores a grade index from 0 to 2 for each person.
	/// </summary>
	int[][] m_Num;
	int[][] m_Num1;
	/// <summary>
	/// Per-test row labels for the left and right tables; in level 1 one entry on one side is an
	/// empty string, marking the column that was removed.
	/// </summary>
	string[][] m_string;
	string[][] m_string1;

	/// <summary>
	/// Which half of a two-digit box the next keypad press fills, "ten" or "one"; SetInputBox
	/// resets it at each new box.
	/// </summary>
	string m_inputNane;

	/// <summary>
	/// Index of the box now being filled, used to index both m_inputBox and m_inputNum; it only
	/// counts up to the list size within a test.
	/// </summary>
	int 	m_clickNum;//计算填数格子数目
	List<GameObject> m_inputBox = new List<GameObject>();
	List<GameObject> m_inputNum = new List<GameObject> ();
	/// <summary>
	/// Set when the player clicks the tens cell to re-enter it, so that the next MouseExit leaves
	/// the highlight on and clears this flag instead.
	/// </summary>
	bool	m_isDown;

	List<GameObject> m_loopObj = new List<GameObject> (); 
	/// <summary>
	/// Grade index (0, 1, 2) being checked in the level 2 counting pass; LoopMoveText advances it.
	/// </summary>
	int m_loopNum;

	GameObject m_BK;//图片资源背景
	GameObject m_BK1;//条形背景
	GameObject m_InputBox1Prefab;//输入框1
	GameObject m_InputBox2Prefab;//输入框2
	GameObject m_kuangUp1Prefab;//上表框1
	GameObject m_kuangUp2Prefab;//上表框2
	GameObject m_kuangDown1Prefab;//下表框1
	GameObject m_kuangDown2Prefab;//下表框2
	GameObject m_pathPrefab;
	GameObject m_textPrefab;
	
	/// <summary>
	/// InitGameVariables overwrites this with 1, so one test makes up the whole section.
	/// </summary>
	int m_maxTest = 7;

	List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Scratch endpoints that drawBundleLines refills for each VectorLine it creates.
	/// </summary>
	Vector2[] linePoints = new Vector2[] {
		new Vector2(0.0f,0.0f),
		new Vector2(0.0f,0.0f)
	};
	VectorLine line;

	/// <summary>
	/// The order matters: prefabs must be loaded before InitGameVariables uses m_BK and m_BK1, and
	/// the data arrays must exist before BuildSectionUI reads them for test 0.
	/// </summary>
	void Start () {
		BuildCommonUI ();
		LoadAssetBundle();
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// Sets the shared Chinese font on the text objects of the loaded prefab assets themselves, so
	/// every instance made later already carries the right font and material. Every child path
	/// named here must exist in the prefab, or Find returns null and the following call throws.
	/// </summary>
	protected override void LoadAssetBundle() {
		Font myFont = ResourceManager.Instance.defaultChineseFont;//需要用到的字体
		
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section3_bg_0");
		m_BK1 = p_assetBundle.LoadAsset<GameObject>("Section3_bg_1");
		
		m_InputBox1Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_InputBox1");
		m_InputBox2Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_InputBox2");
		SetFont(m_InputBox1Prefab.transform.Find("text"),myFont);
		SetFont(m_InputBox2Prefab.transform.Find("one").Find("text"),myFont);
		SetFont(m_InputBox2Prefab.transform.Find("ten").Find("text"),myFont);
		// Keypad keys are children named "0" to "9"; MouseDown later uses the pressed key's name
		// as the digit it enters.
		for(int i = 0; i < 10; i++) {
			SetFont(m_InputBox1Prefab.transform.Find("input").Find(i.ToString()).Find("text"),myFont);
			SetFont(m_InputBox2Prefab.transform.Find("input").Find(i.ToString()).Find("text"),myFont);
		}

		m_kuangUp1Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_kuangUp1");
		SetFont(m_kuangUp1Prefab.transform.Find("text"),myFont);
		SetFont(m_kuangUp1Prefab.transform.Find("text1"),myFont);
		SetFont(m_kuangUp1Prefab.transform.Find("text2"),myFont);
		SetFont(m_kuangUp1Prefab.transform.Find("text0_0"),myFont);
		SetFont(m_kuangUp1Prefab.transform.Find("text1_0"),myFont);
		SetFont(m_kuangUp1Prefab.transform.Find("text2").Find("text"),myFont);

		m_kuangUp2Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_kuangUp2");
		SetFont(m_kuangUp2Prefab.transform.Find("text"),myFont);
		SetFont(m_kuangUp2Prefab.transform.Find("text1"),myFont);
		SetFont(m_kuangUp2Prefab.transform.Find("text2"),myFont);
		SetFont(m_kuangUp2Prefab.transform.Find("text0_0"),myFont);
		SetFont(m_kuangUp2Prefab.transform.Find("text1_0"),myFont);

		m_kuangDown1Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_kuangDown1");
		m_kuangDown2Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_kuangDown2");
		// The lower-table prefabs carry header labels text0 to text4; SetSceneLv2 and SetSceneLv3
		// write into some of them.
		for (int i = 0; i < 5; i++) {
			SetFont(m_kuangDown1Prefab.transform.Find("text"+i.ToString()),myFont);
			SetFont(m_kuangDown2Prefab.transform.Find("text"+i.ToString()),myFont);
		}
		SetFont(m_kuangDown1Prefab.transform.Find("text1").Find("text"),myFont);
		
		m_pathPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_path");

		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Text");
		SetFont(m_textPrefab.transform,myFont);
		SetFont(m_textPrefab.transform.Find("text1"),myFont);
		SetFont(m_textPrefab.transform.Find("text2"),myFont);
		// The tips panel has four name slots under each of text1 and text2, named "1" to "4";
		// LoopMoveText fills them in order.
		for(int i = 1; i <= 4; i++) {
			SetFont(m_textPrefab.transform.Find("text1").Find(i.ToString()),myFont);
			SetFont(m_textPrefab.transform.Find("text2").Find(i.ToString()),myFont);
		}
	}

	/// <summary>
	/// Points the TextMesh at the font and gives the MeshRenderer the font's material so the glyph
	/// texture matches; the transform must have both components.
	/// </summary>
	private void SetFont(Transform T, Font font){
		T.GetComponent<TextMesh>().font = font;
		T.GetComponent<MeshRenderer>().material = font.material;
	}
	
	/// <summary>
	/// Builds the random data for every test from the current level. Level 0 has three categories
	/// with counts 10–49, level 1 has four categories with counts 10–20 and one column removed, and
	/// any other level has two lists of four people, each with a grade index.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_maxTest = 1;

		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		m_string = new string[m_maxTest][];
		m_string1 = new string[m_maxTest][];

		// The default category list, used by level 0; levels 1 and 2 replace it.
		string listString="连环画,科技书,故事书";
		string listString1=string.Empty;
		if(m_currentLevel == 1) {
			listString="苹果,香蕉,橘子,西瓜";
		}
		if(m_currentLevel == 2) {
			listString="张一,赵二,王三,李四";
			listString1="钱甲,孙乙,李丙,周丁";
		}

		string [] chineseNum = listString.Split(',');
		// Outside level 2 listString1 is empty, and splitting an empty string gives a single empty
		// element; only the level 2 branch reads this array.
		string [] chineseNum1 = listString1.Split(',');

		//随机数生成
		for (int i = 0; i < m_maxTest; i++) {
			if(m_currentLevel == 0) {//第一关
				m_string[i] =new string[3];
				m_string1[i] =new string[3];
				m_Num[i] = new int[3];
				m_Num1[i] = new int[3];
				for(int k=0;k<3;k++){
					m_string[i][k]=chineseNum[k];
					m_string1[i][k]=chineseNum[k];
					// The integer Random.Range excludes its upper bound, so counts fall between 10
					// and 49.
					m_Num1[i][k] = UnityEngine.Random.Range(10, 50);
					m_Num[i][k] = UnityEngine.Random.Range(10, 50);
				}
			} else if(m_currentLevel == 1) {
				m_string[i] =new string[4];
				m_string1[i] =new string[4];
				m_Num[i] = new int[4];
				m_Num1[i] = new int[4];
				for(int k=0;k<4;k++){
					m_string[i][k]=chineseNum[k];
					m_string1[i][k]=chineseNum[k];
					m_Num1[i][k] = UnityEngine.Random.Range(10, 21);
					m_Num[i][k] = UnityEngine.Random.Range(10, 21);
				}

				// W is 1, 2 or 3, never 0. SetSceneLv2 writes column 0 into the prefab's existing
				// cells without checking for a blank, so column 0 must always be filled.
				int W = UnityEngine.Random.Range(1,4);

				// Exactly one side loses column W, chosen with even odds: its label becomes empty
				// and its count 0. The other side keeps all four columns.
				if(UnityEngine.Random.Range(0, 10)<5) {
					m_string[i][W]=string.Empty;
					m_Num[i][W] = 0;
				} else {
					m_string1[i][W]=string.Empty;
					m_Num1[i][W] = 0;
				}
				
			} else {
				m_string[i] =new string[4];
				m_string1[i] =new string[4];
				m_Num[i] = new int[4];
				m_Num1[i] = new int[4];
				for(int k=0;k<4;k++){
					// Grade index 0–2, which GetChengJi turns into a word; the lower table later
					// asks how many people on each side got each grade.
					m_Num[i][k] = UnityEngine.Random.Range(0, 3);
					m_Num1[i][k] = UnityEngine.Random.Range(0, 3);
					
					m_string[i][k]=chineseNum[k];
					m_string1[i][k]=chineseNum1[k];
				}
			}
		}
		
		m_currentTestIsCorrect = true;
		// Swaps the scene background for this section's sprite and places the bar background once;
		// neither is under m_parent, so both survive NewTest.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;

		GameObject bgtable = Instantiate (m_BK1);  
		bgtable.transform.position = new Vector3 (0, 5.6f, 0);
	}	
	
	/// <summary>
	/// Builds one test: it chooses table prefabs from the data shape, fills them for the level,
	/// resets the input cursor and slides the tables in. The lists m_inputBox and m_inputNum must
	/// be empty on entry because the builders append to them.
	/// </summary>
	protected override void BuildSectionUI() {	// For new test
		m_parent = new GameObject ("Parent"); 		
		
		m_path = Instantiate(m_pathPrefab);  
		m_path.transform.position = new Vector3(0,-9.4f);
		m_path.transform.SetParent(m_parent.transform);
		
		m_clickNum = 0;
		m_loopNum = 0;

		//创建图片资源的图像
		int spriteLength = 3;
		bool l = false;
		bool r = false;
		// l and r record whether the left or the right data has a removed (empty) column, which
		// only happens in level 1.
		for (int k = 0; k < m_string [m_currentTest].Length; k++) {
			if(m_string [m_currentTest][k] == string.Empty) {
				l = true;
			}
			if(m_string1 [m_currentTest][k] == string.Empty) {
				r = true;
			}
		}
		// A side with three entries, or with a blank, uses the three-column header prefab; a full
		// four-entry side uses the four-column one and sets spriteLength to 4.
		if (m_string [m_currentTest].Length == 3 || l) {
			m_kuangUpL = Instantiate(m_kuangUp1Prefab);
			// Outside level 0 the value header is moved to the category header's x and its child
			// text is removed.
			if(m_currentLevel != 0) {
				m_kuangUpL.transform.Find("text2").transform.position = 
					new Vector3(m_kuangUpL.transform.Find("text1").transform.position.x, m_kuangUpL.transform.Find("text2").transform.position.y);
				Destroy(m_kuangUpL.transform.Find("text2").Find("text").gameObject);//first scene dont need this
			}
		}
		else {
			spriteLength = 4;
			m_kuangUpL = Instantiate(m_kuangUp2Prefab);
		}
		if (m_string1 [m_currentTest].Length == 3 || r) {
			m_kuangUpR = Instantiate(m_kuangUp1Prefab);
			if(m_currentLevel != 0) {
				m_kuangUpR.transform.Find("text2").transform.position = 
					new Vector3(m_kuangUpR.transform.Find("text1").transform.position.x, m_kuangUpR.transform.Find("text2").transform.position.y);
				Destroy(m_kuangUpR.transform.Find("text2").Find("text").gameObject);//first scene dont need this
			}
		} 
		else {
			spriteLength = 4;
			m_kuangUpR = Instantiate(m_kuangUp2Prefab);
		}
		// Level 0 (3 and 3) gets the three-column lower table, and level 1 (one side full) gets
		// the four-column one. Level 2 has four people per side but three grade columns, so it is
		// forced back to the three-column lower table.
		if(spriteLength == 3 || m_currentLevel >1) {
			m_kuangDown = Instantiate(m_kuangDown1Prefab);
		}
		else {
			m_kuangDown = Instantiate(m_kuangDown2Prefab);
		}
		// The tables start off screen (left, right and below) and the tweens below bring them to
		// their final spots.
		m_kuangUpL.transform.position = new Vector3(-11.5f,2.5f);
		m_kuangUpR.transform.position = new Vector3(11.5f,2.5f);
		m_kuangDown.transform.position = new Vector3(0f,-9.1f);
		m_kuangUpL.transform.SetParent(m_parent.transform);
		m_kuangUpR.transform.SetParent(m_parent.transform);
		m_kuangDown.transform.SetParent(m_parent.transform);

		if(m_currentLevel == 0) {
			SetSceneLv1();
		}
		else if(m_currentLevel == 1) {
			SetSceneLv2();
		}
		else {
			SetSceneLv3();
		}
		m_currentTestIsCorrect = true;

		p_player.SetActive(false);
		p_player.SetActive(false);
		p_player.transform.position = new Vector3(-9f, -3.6f, 0);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 100;
		
		// Input stays blocked until the lower table arrives; its tween's oncomplete sends
		// SetInputBox to this object, which clears the flag.
		m_duringAnimation = true;
		iTween.MoveTo(m_kuangUpL, iTween.Hash( "x" , -3.75f, "y", 2.5f,"easeType", "linear", "time", 1.0f));
		iTween.MoveTo(m_kuangUpR, iTween.Hash( "x" , 3.75f, "y", 2.5f,"easeType", "linear", "time", 1.0f));
		iTween.MoveTo(m_kuangDown, iTween.Hash( "x" , 0, "y", -2.25f,"easeType", "linear", "time", 1.0f,"oncomplete", "SetInputBox", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Opens the box at m_clickNum for entry, or starts checking once every box is filled.
	/// MouseDown calls it again after each completed value.
	/// </summary>
	void SetInputBox(){
		m_duringAnimation = false;

		if(m_clickNum < m_inputBox.Count) {
			m_inputNane = "ten";
			// Level 2 boxes take a single digit, so the cursor starts and stays on "one" and only
			// the whole box is highlighted.
			if(m_currentLevel>1) {
				m_inputNane = "one";
				m_inputBox[m_clickNum].transform.Find("enter").gameObject.SetActive(true);
			}
			else {
				m_inputBox[m_clickNum].transform.Find("ten").Find("enter").gameObject.SetActive(true);
				// The tens cell gets a mouse handler so it can be clicked later to re-enter the
				// tens digit. Its collider stays off until MouseDown has stored a tens digit.
				m_inputBox[m_clickNum].transform.Find("ten").gameObject.AddComponent<OnMouseAction>();
				m_inputBox[m_clickNum].transform.Find("ten").GetComponent<BoxCollider2D>().enabled = false;
			}
			m_inputBox[m_clickNum].transform.Find("input").gameObject.SetActive(true);

			// Clamps the keypad horizontally so it stays on screen: for example, x 4.0 becomes
			// 3.4, and in level 1 x 0.5 becomes 1.3 (2.3 in other levels).
			if(m_inputBox[m_clickNum].transform.Find("input").position.x>3.4f) {
				m_inputBox[m_clickNum].transform.Find("input").position = 
					new Vector3(3.4f,m_inputBox[m_clickNum].transform.Find("input").position.y);
			}
			if(m_inputBox[m_clickNum].transform.Find("input").position.x < (m_currentLevel==1?1.3f:2.3f)) {
				m_inputBox[m_clickNum].transform.Find("input").position = 
					new Vector3((m_currentLevel==1?1.3f:2.3f),m_inputBox[m_clickNum].transform.Find("input").position.y);
			}
			
			// The keypad's index marker points at the digit being entered: the tens cell for
			// two-digit boxes, or the box itself (the keypad's parent) in level 2.
			if(m_currentLevel<2) {
				m_inputBox[m_clickNum].transform.Find("input").Find("index").position = 
					new Vector3(m_inputBox[m_clickNum].transform.Find("ten").position.x,
					            m_inputBox[m_clickNum].transform.Find("input").Find("index").position.y);
			}
			else {
				m_inputBox[m_clickNum].transform.Find("input").Find("index").position = 
					new Vector3(m_inputBox[m_clickNum].transform.Find("input").parent.position.x,
					            m_inputBox[m_clickNum].transform.Find("input").Find("index").position.y);
			}
		}
		else {
			// Every box is filled: input is locked for good and checking begins.
			m_duringAnimation = true;
			MoveObj();
		}
	}

	/// <summary>
	/// Levels 0 and 1 compare copied values directly; level 2 runs the per-grade counting
	/// animation.
	/// </summary>
	void MoveObj() {
		if(m_currentLevel < 2) {
			StartCoroutine (MoveObjOne ());
		}
		else {
			StartCoroutine (MoveObjTwo ());
		}
	}

	/// <summary>
	/// For each lower-table column j, it copies the left and right source counts into flying clones
	/// and tweens them onto the lower cells text1_j and text2_j. The cell is recorded as an error
	/// when its entered text differs from the source text. All comparisons happen up front, and the
	/// tweens only show them.
	/// </summary>
	System.Collections.IEnumerator MoveObjOne() {
		List<GameObject> error = new List<GameObject> ();
		// m_inputNum holds one row of boxes followed by the second row, so half its count is the
		// number of columns: 3 in level 0, 4 in level 1.
		for(int j = 0;j < m_inputNum.Count / 2 ; j++) {
			GameObject Temp;
			// Source cells are named by data index. In level 1 the removed column has no text1_j
			// cell, so Find returns null and the else branch runs.
			if(m_kuangUpL.transform.Find ("text1_" + j.ToString ())) {
				Temp = Instantiate (m_kuangUpL.transform.Find ("text1_" + j.ToString ()).gameObject);
				Temp.AddComponent<SetSortingOrder> ().sortingOrder = 10;
				Temp.transform.SetParent (m_parent.transform);
				Temp.transform.position = m_kuangUpL.transform.Find ("text1_" + j.ToString ()).position;
				if (Temp.GetComponent<TextMesh> ().text != m_kuangDown.transform.Find ("text1_" + j.ToString ()).GetComponent<TextMesh> ().text) {
					error.Add (m_kuangDown.transform.Find ("text1_" + j.ToString ()).gameObject);
				}
				iTween.MoveTo (Temp, iTween.Hash ("position", m_kuangDown.transform.Find ("text1_" + j.ToString ()).position, "easeType", "linear", "time", 1.0f));
			} else {
				// A removed column counts as 0: a "0" clone is placed straight on the lower cell
				// without a tween, and anything other than "0" entered there is an error.
				Temp = Instantiate (m_kuangUpL.transform.Find ("text1_0").gameObject);
				Temp.AddComponent<SetSortingOrder> ().sortingOrder = 10;
				Temp.transform.SetParent (m_parent.transform);
				Temp.transform.position = m_kuangDown.transform.Find ("text1_" + j.ToString ()).position;
				Temp.GetComponent<TextMesh> ().text = "0";
				if (Temp.GetComponent<TextMesh> ().text != m_kuangDown.transform.Find ("text1_" + j.ToString ()).GetComponent<TextMesh> ().text) {
					error.Add (m_kuangDown.transform.Find ("text1_" + j.ToString ()).gameObject);
				}
			}
			if(m_kuangUpR.transform.Find ("text1_" + j.ToString ())) {
				Temp = Instantiate (m_kuangUpR.transform.Find ("text1_" + j.ToString ()).gameObject);
				Temp.AddComponent<SetSortingOrder> ().sortingOrder = 10;
				Temp.transform.SetParent (m_parent.transform);
				Temp.transform.position = m_kuangUpR.transform.Find ("text1_" + j.ToString ()).position;
				if (Temp.GetComponent<TextMesh> ().text != m_kuangDown.transform.Find ("text2_" + j.ToString ()).GetComponent<TextMesh> ().text) {
					error.Add (m_kuangDown.transform.Find ("text2_" + j.ToString ()).gameObject);
				}
				iTween.MoveTo (Temp, iTween.Hash ("position", m_kuangDown.transform.Find ("text2_" + j.ToString ()).position, "easeType", "linear", "time", 1.0f));
			} else {
				Temp = Instantiate (m_kuangUpR.transform.Find ("text1_0").gameObject);
				Temp.AddComponent<SetSortingOrder> ().sortingOrder = 10;
				Temp.transform.SetParent (m_parent.transform);
				Temp.transform.position = m_kuangDown.transform.Find ("text2_" + j.ToString ()).position;
				Temp.GetComponent<TextMesh> ().text = "0";
				if (Temp.GetComponent<TextMesh> ().text != m_kuangDown.transform.Find ("text2_" + j.ToString ()).GetComponent<TextMesh> ().text) {
					error.Add (m_kuangDown.transform.Find ("text2_" + j.ToString ()).gameObject);
				}
			}
		}
		// Waits slightly longer than the 1 s tweens so the clones have landed before the result is
		// shown.
		yield return new WaitForSeconds(1.1f);
		StartCoroutine (PlayerGo (error));
	}

	/// <summary>
	/// Slides the lower table left to make room for the tips panel on the right, then starts the
	/// grade pass at index 0.
	/// </summary>
	System.Collections.IEnumerator MoveObjTwo() {
		iTween.MoveTo(m_kuangDown, iTween.Hash( "x" , -2.5f, "easeType", "linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		m_loopNum = 0;
		StartLoop ();
	}

	void StartLoop() {
		StartCoroutine (LoopMoveText (m_loopNum));
	}

	/// <summary>
	/// One counting pass for grade T. It lists the people on each side whose grade is T in a tips
	/// panel, draws lines from their names to a count, flies both counts into the lower cells
	/// text1_T and text2_T, and compares them with what the player entered. It chains itself for T
	/// = 0, 1, 2 and stops at the first mismatch.
	/// </summary>
	System.Collections.IEnumerator LoopMoveText(int T) {
		m_tipsText = Instantiate (m_textPrefab);  
		m_tipsText.transform.SetParent(m_parent.transform);
		m_tipsText.transform.position = new Vector3(3.0f,-0.5f);
		// For T == 0 the panel keeps its prefab text; only grades 1 and 2 overwrite the heading.
		if(T == 1) {
			m_tipsText.GetComponent<TextMesh> ().text = "良好";
		}
		if(T == 2) {
			m_tipsText.GetComponent<TextMesh> ().text = "中等";
		}

		List<GameObject> strNane = new List<GameObject> ();
		List<GameObject> strNane1 = new List<GameObject> ();
		// Each match fills the next free slot. Add looks up slot Count+1, after which Count equals
		// that number, so the two Find calls below hit the same slot.
		for(int j = 0;j < 4; j++) {
			if(m_Num [m_currentTest] [j] == T) {
				strNane.Add (m_tipsText.transform.Find ("text1").Find((strNane.Count+1).ToString()).gameObject);
				m_tipsText.transform.Find ("text1").Find (strNane.Count.ToString ()).gameObject.SetActive(true);
				m_tipsText.transform.Find ("text1").Find (strNane.Count.ToString ()).GetComponent<TextMesh> ().text = m_string [m_currentTest] [j];
			}

			if(m_Num1 [m_currentTest] [j] == T) {
				strNane1.Add (m_tipsText.transform.Find ("text2").Find((strNane1.Count+1).ToString()).gameObject);
				m_tipsText.transform.Find ("text2").Find (strNane1.Count.ToString ()).gameObject.SetActive(true);
				m_tipsText.transform.Find ("text2").Find (strNane1.Count.ToString ()).GetComponent<TextMesh> ().text = m_string1 [m_currentTest] [j];
			}
		}

		// The counts are clones of a lower-table cell, tinted with the panel's colour, so they can
		// fly into the lower table.
		GameObject MoveText1 = Instantiate (m_kuangDown.transform.Find ("text1_0").gameObject);  
		MoveText1.GetComponent<TextMesh> ().color = m_tipsText.GetComponent<TextMesh> ().color;
		MoveText1.GetComponent<TextMesh> ().text = strNane.Count.ToString();
		MoveText1.AddComponent<SetSortingOrder>().sortingOrder = 10;
		MoveText1.transform.SetParent(m_parent.transform);
		// The count is centred beside its names, 0.25 below the first name for each extra name:
		// with 3 names, y = text1's y − 2·0.5/2 = −0.5 from the first line; with 0 or 1 name it
		// stays on the first line.
		MoveText1.transform.position = new Vector3(6,m_tipsText.transform.Find("text1").position.y-(strNane.Count<1?0:strNane.Count-1)*0.5f/2.0f);
		GameObject MoveText2 = Instantiate (m_kuangDown.transform.Find ("text1_0").gameObject);
		MoveText2.GetComponent<TextMesh> ().color = m_tipsText.GetComponent<TextMesh> ().color;
		MoveText2.GetComponent<TextMesh> ().text = strNane1.Count.ToString();
		MoveText2.AddComponent<SetSortingOrder>().sortingOrder = 10;
		MoveText2.transform.SetParent(m_parent.transform);
		MoveText2.transform.position = new Vector3(6,m_tipsText.transform.Find("text2").position.y-(strNane1.Count<1?0:strNane1.Count-1)*0.5f/2.0f);

		drawBundleLines (strNane, MoveText1);
		drawBundleLines (strNane1, MoveText2);
		// The lines are shown for 1 s and removed before the counts move; the 1.1 s wait lets the
		// 1 s move finish before comparing.
		yield return new WaitForSeconds(1.0f);
		DestroyLines ();
		iTween.MoveTo(MoveText1, iTween.Hash("position", m_kuangDown.transform.Find("text1_"+T.ToString()).position,"easeType", "linear", "time", 1.0f));
		iTween.MoveTo(MoveText2, iTween.Hash("position", m_kuangDown.transform.Find("text2_"+T.ToString()).position,"easeType", "linear", "time", 1.0f));
		yield return new WaitForSeconds(1.1f);

		List<GameObject> error = new List<GameObject> ();
		// The lower cells hold int-parsed single digits, so the count's ToString form compares
		// directly as text.
		if(MoveText1.GetComponent<TextMesh> ().text != m_kuangDown.transform.Find ("text1_" + T.ToString ()).GetComponent<TextMesh> ().text) {
			error.Add(m_kuangDown.transform.Find ("text1_" + T.ToString ()).gameObject);
			m_kuangDown.transform.Find ("text1_" + T.ToString ()).GetComponent<TextMesh>().color = Color.red;
		}
		if(MoveText2.GetComponent<TextMesh> ().text != m_kuangDown.transform.Find ("text2_" + T.ToString ()).GetComponent<TextMesh> ().text) {
			error.Add(m_kuangDown.transform.Find ("text2_" + T.ToString ()).gameObject);
			m_kuangDown.transform.Find ("text2_" + T.ToString ()).GetComponent<TextMesh>().color = Color.red;
		}
		
		// A mismatch ends the pass here. The tips panel is left in place under m_parent and leaves
		// with it in PlayerGo.
		if(error.Count > 0) {
			m_currentTestIsCorrect = false;
			StartCoroutine (PlayerGo (error));
		}
		else {
			Destroy(m_tipsText);
			m_loopNum++;
			// Three grades in all (0, 1, 2); after the last one passes, PlayerGo gets an empty
			// list and takes the success path.
			if(m_loopNum < 3) {
				StartLoop ();
			}
			else {
				StartCoroutine (PlayerGo (error));
			}
		}

	}

	/// <summary>
	/// Maps a grade index to its word; any value other than 0 or 1 gives the third word, so values
	/// outside 0–2 still produce text.
	/// </summary>
	string GetChengJi (int T) {
		string returnString = string.Empty;
		if(T == 0) {
			returnString = "优秀";
		}
		else if(T == 1) {
			returnString = "良好";
		}
		else {
			returnString = "中等";
		}
		return returnString;
	}

	/// <summary>
	/// Ends a test. With errors, it turns each bad cell red, waits 1 s, drops those cells and lifts
	/// the whole table group, then aims the middle beacon at the leftmost bad cell before calling
	/// Finish. With no errors, it only lifts the group and finishes.
	/// </summary>
	System.Collections.IEnumerator PlayerGo (List<GameObject> T){
		//检查完毕 开始动画 然后进入下一道题
		if(T.Count>0) {
			m_currentTestIsCorrect = false;
			
			for (int i = 0; i < T.Count; i++) {
				T[i].GetComponent<TextMesh>().color = Color.red;
				T[i].AddComponent<SetSortingOrder>().sortingOrder = 11;
			}
			yield return new WaitForSeconds(1.0f);
			
			// Tracks the smallest x among the bad cells; for example, cells at x 1.2, −0.8 and 2.0
			// give tx = −0.8.
			float  tx = T[0].transform.position.x;
			for (int i = 0; i < T.Count; i++) {
				if(tx > T[i].transform.position.x) {
					tx =  T[i].transform.position.x;
				}
				iTween.MoveTo(T[i], iTween.Hash( "y" , -5.0f, "easeType", "linear", "time", 1.0f));
			}
			iTween.MoveTo(m_parent, iTween.Hash( "y" , 4.0f, "easeType", "linear", "time", 1.0f));
			yield return new WaitForSeconds(1.0f);
			
			// The beacon is placed after the 1 s lift, at the leftmost error's x recorded before
			// the lift.
			p_beaconMiddle.transform.position = new Vector3(tx, 0, 0);
			Finish ();
		}
		else {
			m_currentTestIsCorrect = true;
			iTween.MoveTo(m_parent, iTween.Hash( "y" , 4.0f, "easeType", "linear", "time", 1.0f));
			yield return new WaitForSeconds(1.0f);
			Finish ();
		}
	}

	/// <summary>
	/// Filters base-class mouse events. All input is dropped while animating or while blocked. Redo
	/// is handled before the status-bar filter, so a redo press still reaches RedoCurrentTest.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if(m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked) {
			return;
		}
		
		if ((sender == p_redo) && eventString == "down") {
			RedoCurrentTest();
		}

		if(sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// On tablets a touch only previews: "down" highlights the object (clearing any earlier
		// pending one), "exit" cancels it, and "up" commits it through MouseDown, so a press
		// counts only on release.
		if (ResourceManager.Instance.isTablet) {
			if (eventString == "down") {
				if(m_iosClickObj) {
					MouseExit(m_iosClickObj);
				}
				m_iosClickObj = sender;
				MouseEnter(sender);
			}
			if (eventString == "exit") {
				if(m_iosClickObj && sender == m_iosClickObj) {
					MouseExit(sender);
					m_iosClickObj = null;
				}
			}
			if (eventString == "up") {
				if(m_iosClickObj) {
					MouseExit(m_iosClickObj);
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
				}
			}
		}
		else {
			// With a mouse, hover highlights and a click commits immediately on "down".
			if (eventString == "enter") {
				MouseEnter(sender);
			}
			if (eventString == "down") {
				MouseDown(sender);
			}
			if (eventString == "exit") {
				MouseExit(sender);
			}
		}
	}

	/// <summary>
	/// Every object that can reach here must have a child named "enter" to act as its highlight, or
	/// Find returns null and this line throws.
	/// </summary>
	void MouseEnter(GameObject sender) {
		sender.transform.Find("enter").gameObject.SetActive(true);
	}

	/// <summary>
	/// A pending m_isDown swallows one exit so that a highlight just set by a click survives the
	/// pointer leaving.
	/// </summary>
	void MouseExit(GameObject sender) {
		if(!m_isDown) {
			sender.transform.Find("enter").gameObject.SetActive(false);
		}
		else {
			m_isDown = false;
		}
	}

	/// <summary>
	/// Applies one press to the box at m_clickNum. In level 2 the key's name is the whole value. In
	/// levels 0 and 1, two presses build a two-digit number, and clicking the box's own tens cell
	/// goes back to re-enter the tens digit.
	/// </summary>
	void MouseDown(GameObject sender) {
		// Any sender in level 2 is taken as a keypad key: its name is written as the cell value
		// and the cursor moves to the next box.
		if(m_currentLevel>1) {
			m_inputNum[m_clickNum].GetComponent<TextMesh>().text = sender.name;
			m_inputBox[m_clickNum].SetActive(false);
			m_clickNum++;
			SetInputBox();
		}
		else if(sender.transform.parent == m_inputBox[m_clickNum].transform) {
			m_isDown = true;
			m_inputBox[m_clickNum].transform.Find("one").Find("enter").gameObject.SetActive(false);
			m_inputBox[m_clickNum].transform.Find("ten").GetComponent<BoxCollider2D>().enabled = false;
			m_inputBox[m_clickNum].transform.Find("input").Find("index").position = 
				new Vector3(m_inputBox[m_clickNum].transform.Find("ten").position.x,
				            m_inputBox[m_clickNum].transform.Find("input").Find("index").position.y);
			m_inputNane = "ten";
			m_inputBox[m_clickNum].transform.Find("ten").Find("enter").gameObject.SetActive(true);
			
			MouseEnter(sender);
		}
		else {
			// The sender is a keypad key: the first press fills the tens cell and moves the marker
			// to the ones cell; the second fills the ones cell and completes the box.
			m_isDown = false;
			if(m_inputNane == "ten") {
				m_inputBox[m_clickNum].transform.Find("ten").Find("text").GetComponent<TextMesh>().text = sender.name;
				m_inputBox[m_clickNum].transform.Find("ten").Find("enter").gameObject.SetActive(false);

				// Enabling the tens collider only now means the tens cell becomes clickable for
				// re-entry only after it holds a digit.
				m_inputBox[m_clickNum].transform.Find("ten").GetComponent<BoxCollider2D>().enabled = true;
				m_inputBox[m_clickNum].transform.Find("one").Find("enter").gameObject.SetActive(true);;
				m_inputBox[m_clickNum].transform.Find("input").Find("index").position = 
					new Vector3(m_inputBox[m_clickNum].transform.Find("one").position.x,
					            m_inputBox[m_clickNum].transform.Find("input").Find("index").position.y);
				m_inputNane = "one";
			}
			else if(m_inputNane == "one") {
				m_inputBox[m_clickNum].transform.Find("one").Find("text").GetComponent<TextMesh>().text = sender.name;
				
				// The two texts are joined and parsed, so tens "1" and ones "5" give "15", and "0"
				// and "7" give "7"; the parsed form is what MoveObjOne compares against the source
				// text.
				string temp = m_inputBox[m_clickNum].transform.Find("ten").Find("text").GetComponent<TextMesh>().text + 
					m_inputBox[m_clickNum].transform.Find("one").Find("text").GetComponent<TextMesh>().text;
				
				m_inputNum[m_clickNum].GetComponent<TextMesh>().text = int.Parse(temp).ToString();
				m_inputBox[m_clickNum].SetActive(false);
				m_clickNum++;
				SetInputBox();
			}
		}
	}
	
	/// <summary>
	/// Everything built for the test lives under m_parent, so destroying it and clearing the lists
	/// resets the state that BuildSectionUI appends to. The data arrays and m_currentTest are left
	/// alone, so the same test is rebuilt.
	/// </summary>
	protected override void NewTest() {
		GameObject.Destroy(m_parent);
		m_inputBox.Clear();
		m_inputNum.Clear ();
		m_loopObj.Clear ();
		m_duringAnimation = false;
		BuildSectionUI();
	}

	/// <summary>
	/// Rebuilds the current test from the same stored numbers, since the data arrays are not
	/// regenerated.
	/// </summary>
	void RedoCurrentTest() {
		if(ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}

		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Shows the player again (BuildSectionUI hid it) and reports the result. On success, progress
	/// is the share of tests done: with m_maxTest at 1, finishing test 0 gives 1/1 = 1.0.
	/// </summary>
	void Finish() {
		p_player.SetActive (true);
		
		if(m_currentTestIsCorrect) {
			m_currentTest++ ;
			// m_currentTest is incremented before the division, so the progress value counts the
			// test just finished.
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Level 0 layout: three book categories with counts in each upper table, category labels
	/// across the lower table, and two rows of three empty cells (left class and right class), each
	/// covered by a two-digit input box.
	/// </summary>
	void SetSceneLv1 () {
		m_kuangUpL.transform.Find("text").GetComponent<TextMesh>().text = "二(1)班读书角统计情况";
		m_kuangUpR.transform.Find("text").GetComponent<TextMesh>().text = "二(2)班读书角统计情况";
		m_kuangUpL.transform.Find("text1").GetComponent<TextMesh>().text = "种类";
		m_kuangUpR.transform.Find("text1").GetComponent<TextMesh>().text = "种类";
		m_kuangUpL.transform.Find("text2").GetComponent<TextMesh>().text = "数量";
		m_kuangUpR.transform.Find("text2").GetComponent<TextMesh>().text = "数量";
		
		GameObject Back;
		// Column width is the gap between the line0_1 and line0_2 markers; each text is centred at
		// its column's line marker plus half this width.
		float lineLength = m_kuangUpL.transform.Find("line0_2").position.x - m_kuangUpL.transform.Find("line0_1").position.x;
		for (int j = 0; j < 3; j++) {
			// Column 0 reuses the cells already in the prefab; columns 1 and 2 are clones of them,
			// renamed text0_j or text1_j so MoveObjOne can find them by index.
			if(j == 0){
				m_kuangUpL.transform.Find("text0_0").GetComponent<TextMesh>().text = m_string [m_currentTest] [j];
				m_kuangUpL.transform.Find("text1_0").GetComponent<TextMesh>().text = m_Num [m_currentTest] [j].ToString();
				m_kuangUpR.transform.Find("text0_0").GetComponent<TextMesh>().text = m_string1 [m_currentTest] [j];
				m_kuangUpR.transform.Find("text1_0").GetComponent<TextMesh>().text = m_Num1 [m_currentTest] [j].ToString();
			}
			else {
				lineLength = m_kuangUpL.transform.Find("line0_2").position.x - m_kuangUpL.transform.Find("line0_1").position.x;
				Back = Instantiate (m_kuangUpL.transform.Find ("text0_0").gameObject);  
				Back.GetComponent<TextMesh> ().text = m_string [m_currentTest] [j];
				Back.name = "text0_"+j.ToString();
				Back.transform.SetParent (m_kuangUpL.transform);
				Back.transform.position = new Vector3 (m_kuangUpL.transform.Find ("line0_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangUpL.transform.Find ("line0_" + j.ToString ()).position.y);

				Back = Instantiate (m_kuangUpL.transform.Find ("text1_0").gameObject);
				Back.GetComponent<TextMesh> ().text = m_Num [m_currentTest] [j].ToString();
				Back.name = "text1_"+j.ToString();
				Back.transform.SetParent (m_kuangUpL.transform);
				Back.transform.position = new Vector3 (m_kuangUpL.transform.Find ("line1_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangUpL.transform.Find ("line1_" + j.ToString ()).position.y);

				lineLength = m_kuangUpR.transform.Find("line0_2").position.x - m_kuangUpR.transform.Find("line0_1").position.x;
				Back = Instantiate (m_kuangUpR.transform.Find ("text0_0").gameObject);  
				Back.GetComponent<TextMesh> ().text = m_string1 [m_currentTest] [j];
				Back.name = "text0_"+j.ToString();
				Back.transform.SetParent (m_kuangUpR.transform);
				Back.transform.position = new Vector3 (m_kuangUpR.transform.Find ("line0_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangUpR.transform.Find ("line0_" + j.ToString ()).position.y);
				
				Back = Instantiate (m_kuangUpR.transform.Find ("text1_0").gameObject);
				Back.GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [j].ToString();
				Back.name = "text1_"+j.ToString();
				Back.transform.SetParent (m_kuangUpR.transform);
				Back.transform.position = new Vector3 (m_kuangUpR.transform.Find ("line1_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangUpR.transform.Find ("line1_" + j.ToString ()).position.y);
			}

			// The lower-table label for column j sits on line0_1's row, with x from line0_j.
			Back = Instantiate (m_kuangUpL.transform.Find ("text0_0").gameObject);
			Back.GetComponent<TextMesh> ().text = m_string [m_currentTest] [j];
			Back.name = "text0_"+j.ToString();
			Back.transform.SetParent (m_kuangDown.transform);
			lineLength = m_kuangDown.transform.Find ("line0_2").position.x - m_kuangDown.transform.Find ("line0_1").position.x;
			Back.transform.position = new Vector3 (m_kuangDown.transform.Find ("line0_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangDown.transform.Find ("line0_1").position.y);
		}
		
		// The answer cells are blank, black clones of a count cell. They are added to m_inputNum
		// in the same order as their boxes go into m_inputBox, so index m_clickNum refers to the
		// same cell in both lists.
		lineLength = m_kuangDown.transform.Find ("line1_2").position.x - m_kuangDown.transform.Find ("line1_1").position.x;
		for (int j = 0; j < 3; j++) {
			Back = Instantiate (m_kuangUpL.transform.Find ("text1_0").gameObject);
			Back.name = "text1_"+j.ToString();
			Back.GetComponent<TextMesh> ().text = string.Empty;
			Back.GetComponent<TextMesh> ().color = Color.black;
			Back.transform.position = new Vector3 (m_kuangDown.transform.Find ("line1_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangDown.transform.Find ("line1_" + j.ToString ()).position.y);
			Back.transform.SetParent (m_kuangDown.transform);
			m_inputNum.Add(Back);

			m_inputBox.Add(Instantiate (m_InputBox2Prefab));
			m_inputBox[m_inputBox.Count-1].transform.SetParent(m_kuangDown.transform);
			m_inputBox[m_inputBox.Count-1].transform.position = Back.transform.position;
		}
		
		for (int j = 0; j < 3; j++) {
			Back = Instantiate (m_kuangUpL.transform.Find ("text1_0").gameObject);
			Back.name = "text2_"+j.ToString();
			Back.GetComponent<TextMesh> ().text = string.Empty;
			Back.GetComponent<TextMesh> ().color = Color.black;
			Back.transform.position = new Vector3 (m_kuangDown.transform.Find ("line2_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangDown.transform.Find ("line2_" + j.ToString ()).position.y);
			Back.transform.SetParent (m_kuangDown.transform);
			m_inputNum.Add(Back);

			m_inputBox.Add(Instantiate (m_InputBox2Prefab));
			m_inputBox[m_inputBox.Count-1].transform.SetParent(m_kuangDown.transform);
			m_inputBox[m_inputBox.Count-1].transform.position = Back.transform.position;
			// For the second row the keypad and its index marker are mirrored to the other side of
			// the box and the marker is turned 180°, so the keypad opens away from the first row.
			m_inputBox[m_inputBox.Count-1].transform.Find("input").localPosition = 
				new Vector3(0,-m_inputBox[m_inputBox.Count-1].transform.Find("input").localPosition.y);
			m_inputBox[m_inputBox.Count-1].transform.Find("input").Find("index").localPosition = 
				new Vector3(0,-m_inputBox[m_inputBox.Count-1].transform.Find("input").Find("index").localPosition.y);
			m_inputBox[m_inputBox.Count-1].transform.Find("input").Find("index").localEulerAngles = 
				new Vector3(0,0,180.0f);
		}
	}

	/// <summary>
	/// Level 1 layout: like level 0 but with four fruit columns. One side is missing one column,
	/// and its remaining columns are shown shuffled, so the player must match by name rather than
	/// by position.
	/// </summary>
	void SetSceneLv2 () {
		m_kuangUpL.transform.Find("text").GetComponent<TextMesh>().text = "二(1)班最喜欢的水果计情况";
		m_kuangUpR.transform.Find("text").GetComponent<TextMesh>().text = "二(2)班最喜欢的水果计情况";
		m_kuangUpL.transform.Find("text1").GetComponent<TextMesh>().text = "种类";
		m_kuangUpR.transform.Find("text1").GetComponent<TextMesh>().text = "种类";
		m_kuangUpL.transform.Find("text2").GetComponent<TextMesh>().text = "人数";
		m_kuangUpR.transform.Find("text2").GetComponent<TextMesh>().text = "人数";
		m_kuangDown.transform.Find("text1").GetComponent<TextMesh>().text = "人数";
		
		GameObject Back;
		float lineLength = m_kuangUpL.transform.Find("line0_2").position.x - m_kuangUpL.transform.Find("line0_1").position.x;
		int strNumL = 0;
		int strNumR = 0;
		int strNumX = 0;
		for (int j = 0; j < 4; j++) {
			if(j == 0){
				m_kuangUpL.transform.Find("text0_0").GetComponent<TextMesh>().text = m_string [m_currentTest] [j];
				m_kuangUpL.transform.Find("text1_0").GetComponent<TextMesh>().text = m_Num [m_currentTest] [j].ToString();
				m_kuangUpR.transform.Find("text0_0").GetComponent<TextMesh>().text = m_string1 [m_currentTest] [j];
				m_kuangUpR.transform.Find("text1_0").GetComponent<TextMesh>().text = m_Num1 [m_currentTest] [j].ToString();
			}
			else {
				// A filled column after the blank moves left one slot (j − strNumL). For example,
				// with the blank at 2, column 3 is drawn at slot 2; the cell keeps its data-index
				// name text1_3.
				if(m_string [m_currentTest] [j] != string.Empty){
					lineLength = m_kuangUpL.transform.Find("line0_2").position.x - m_kuangUpL.transform.Find("line0_1").position.x;
					Back = Instantiate (m_kuangUpL.transform.Find ("text0_0").gameObject);  
					Back.GetComponent<TextMesh> ().text = m_string [m_currentTest] [j];
					Back.name = "text0_"+j.ToString();
					Back.transform.SetParent (m_kuangUpL.transform);
					Back.transform.position = new Vector3 (m_kuangUpL.transform.Find ("line0_" + (j-strNumL).ToString ()).position.x+lineLength/2.0f, m_kuangUpL.transform.Find ("line0_" + (j-strNumL).ToString ()).position.y);
					
					Back = Instantiate (m_kuangUpL.transform.Find ("text1_0").gameObject);
					Back.GetComponent<TextMesh> ().text = m_Num [m_currentTest] [j].ToString();
					Back.name = "text1_"+j.ToString();
					Back.transform.SetParent (m_kuangUpL.transform);
					Back.transform.position = new Vector3 (m_kuangUpL.transform.Find ("line1_" + (j-strNumL).ToString ()).position.x+lineLength/2.0f, m_kuangUpL.transform.Find ("line1_" + (j-strNumL).ToString ()).position.y);
				}
				else {
					// strNumX is shared by both sides; this works because InitGameVariables blanks
					// only one side.
					strNumL = 1;
					strNumX = j;
				}
				
				if(m_string1 [m_currentTest] [j] != string.Empty){
					lineLength = m_kuangUpR.transform.Find("line0_2").position.x - m_kuangUpR.transform.Find("line0_1").position.x;
					Back = Instantiate (m_kuangUpR.transform.Find ("text0_0").gameObject);  
					Back.GetComponent<TextMesh> ().text = m_string1 [m_currentTest] [j];
					Back.name = "text0_"+j.ToString();
					Back.transform.SetParent (m_kuangUpR.transform);
					Back.transform.position = new Vector3 (m_kuangUpR.transform.Find ("line0_" + (j-strNumR).ToString ()).position.x+lineLength/2.0f, m_kuangUpR.transform.Find ("line0_" + (j-strNumR).ToString ()).position.y);
					
					Back = Instantiate (m_kuangUpR.transform.Find ("text1_0").gameObject);
					Back.GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [j].ToString();
					Back.name = "text1_"+j.ToString();
					Back.transform.SetParent (m_kuangUpR.transform);
					Back.transform.position = new Vector3 (m_kuangUpR.transform.Find ("line1_" + (j-strNumR).ToString ()).position.x+lineLength/2.0f, m_kuangUpR.transform.Find ("line1_" + (j-strNumR).ToString ()).position.y);
				}
				else {
					strNumR = 1;
					strNumX = j;
				}
			}
			
			// The lower table always shows all four categories; when the left label is the blank,
			// the right one (from the same list) is used.
			Back = Instantiate (m_kuangUpL.transform.Find ("text0_0").gameObject);
			Back.GetComponent<TextMesh> ().text = m_string [m_currentTest] [j];
			if(m_string [m_currentTest] [j] == string.Empty){
				Back.GetComponent<TextMesh> ().text = m_string1 [m_currentTest] [j];
			}
			Back.name = "text0_"+j.ToString();
			Back.transform.SetParent (m_kuangDown.transform);
			lineLength = m_kuangDown.transform.Find ("line0_2").position.x - m_kuangDown.transform.Find ("line0_1").position.x;
			Back.transform.position = new Vector3 (m_kuangDown.transform.Find ("line0_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangDown.transform.Find ("line0_1").position.y);
		}
		
		Vector3 TempPos;
		GameObject TempObj1;GameObject TempObj2;GameObject TempObj3;GameObject TempObj4;
		// On the side with the blank, two of its three remaining columns swap places. Blank at 1
		// swaps 2 and 3, blank at 2 swaps 1 and 3, blank at 3 swaps 1 and 2, so the order no
		// longer follows the lower table.
		if(strNumL == 1) {
			if(strNumX == 1) {
				TempObj1 = m_kuangUpL.transform.Find ("text0_2").gameObject;
				TempObj2 = m_kuangUpL.transform.Find ("text0_3").gameObject;
				TempObj3 = m_kuangUpL.transform.Find ("text1_2").gameObject;
				TempObj4 = m_kuangUpL.transform.Find ("text1_3").gameObject;
			}
			else if(strNumX == 2) {
				TempObj1 = m_kuangUpL.transform.Find ("text0_1").gameObject;
				TempObj2 = m_kuangUpL.transform.Find ("text0_3").gameObject;
				TempObj3 = m_kuangUpL.transform.Find ("text1_1").gameObject;
				TempObj4 = m_kuangUpL.transform.Find ("text1_3").gameObject;
			}
			else {
				TempObj1 = m_kuangUpL.transform.Find ("text0_1").gameObject;
				TempObj2 = m_kuangUpL.transform.Find ("text0_2").gameObject;
				TempObj3 = m_kuangUpL.transform.Find ("text1_1").gameObject;
				TempObj4 = m_kuangUpL.transform.Find ("text1_2").gameObject;
			}
			
			TempPos = TempObj1.transform.position;
			TempObj1.transform.position = TempObj2.transform.position;
			TempObj2.transform.position = TempPos;
			
			TempPos = TempObj3.transform.position;
			TempObj3.transform.position = TempObj4.transform.position;
			TempObj4.transform.position = TempPos;
		}
		else if(strNumR == 1) {
			if(strNumX == 1) {
				TempObj1 = m_kuangUpR.transform.Find ("text0_2").gameObject;
				TempObj2 = m_kuangUpR.transform.Find ("text0_3").gameObject;
				TempObj3 = m_kuangUpR.transform.Find ("text1_2").gameObject;
				TempObj4 = m_kuangUpR.transform.Find ("text1_3").gameObject;
			}
			else if(strNumX == 2) {
				TempObj1 = m_kuangUpR.transform.Find ("text0_1").gameObject;
				TempObj2 = m_kuangUpR.transform.Find ("text0_3").gameObject;
				TempObj3 = m_kuangUpR.transform.Find ("text1_1").gameObject;
				TempObj4 = m_kuangUpR.transform.Find ("text1_3").gameObject;
			}
			else {
				TempObj1 = m_kuangUpR.transform.Find ("text0_1").gameObject;
				TempObj2 = m_kuangUpR.transform.Find ("text0_2").gameObject;
				TempObj3 = m_kuangUpR.transform.Find ("text1_1").gameObject;
				TempObj4 = m_kuangUpR.transform.Find ("text1_2").gameObject;
			}
			
			TempPos = TempObj1.transform.position;
			TempObj1.transform.position = TempObj2.transform.position;
			TempObj2.transform.position = TempPos;
			
			TempPos = TempObj3.transform.position;
			TempObj3.transform.position = TempObj4.transform.position;
			TempObj4.transform.position = TempPos;
		}
					
		// Four columns per row here, matching the four-column lower prefab chosen in
		// BuildSectionUI.
		lineLength = m_kuangDown.transform.Find ("line1_2").position.x - m_kuangDown.transform.Find ("line1_1").position.x;
		for (int j = 0; j < 4; j++) {
			Back = Instantiate (m_kuangUpL.transform.Find ("text1_0").gameObject);
			Back.name = "text1_"+j.ToString();
			Back.GetComponent<TextMesh> ().text = string.Empty;
			Back.GetComponent<TextMesh> ().color = Color.black;
			Back.transform.position = new Vector3 (m_kuangDown.transform.Find ("line1_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangDown.transform.Find ("line1_" + j.ToString ()).position.y);
			Back.transform.SetParent (m_kuangDown.transform);
			m_inputNum.Add (Back);

			m_inputBox.Add(Instantiate (m_InputBox2Prefab));
			m_inputBox[m_inputBox.Count-1].transform.SetParent(m_kuangDown.transform);
			m_inputBox[m_inputBox.Count-1].transform.position = Back.transform.position;
		}
		
		for (int j = 0; j < 4; j++) {
			Back = Instantiate (m_kuangUpL.transform.Find ("text1_0").gameObject);
			Back.name = "text2_"+j.ToString();
			Back.GetComponent<TextMesh> ().text = string.Empty;
			Back.GetComponent<TextMesh> ().color = Color.black;
			Back.transform.position = new Vector3 (m_kuangDown.transform.Find ("line2_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangDown.transform.Find ("line2_" + j.ToString ()).position.y);
			Back.transform.SetParent (m_kuangDown.transform);
			m_inputNum.Add (Back);

			m_inputBox.Add(Instantiate (m_InputBox2Prefab));
			m_inputBox[m_inputBox.Count-1].transform.SetParent(m_kuangDown.transform);
			m_inputBox[m_inputBox.Count-1].transform.position = Back.transform.position;
			m_inputBox[m_inputBox.Count-1].transform.Find("input").localPosition = 
				new Vector3(0,-m_inputBox[m_inputBox.Count-1].transform.Find("input").localPosition.y);
			m_inputBox[m_inputBox.Count-1].transform.Find("input").Find("index").localPosition = 
				new Vector3(0,-m_inputBox[m_inputBox.Count-1].transform.Find("input").Find("index").localPosition.y);
			m_inputBox[m_inputBox.Count-1].transform.Find("input").Find("index").localEulerAngles = 
				new Vector3(0,0,180.0f);
		}
	}

	/// <summary>
	/// Level 2 layout: each upper table lists four people with a grade, and the lower table asks
	/// how many people on each side got each of the three grades, filled with single-digit boxes.
	/// </summary>
	void SetSceneLv3 () {
		m_kuangUpL.transform.Find("text").GetComponent<TextMesh>().text = "某部门考勤统计情况(男士)";
		m_kuangUpR.transform.Find("text").GetComponent<TextMesh>().text = "某部门考勤统计情况(女士)";
		m_kuangUpL.transform.Find("text1").GetComponent<TextMesh>().text = "成绩";
		m_kuangUpR.transform.Find("text1").GetComponent<TextMesh>().text = "成绩";
		m_kuangUpL.transform.Find("text2").GetComponent<TextMesh>().text = "姓名";
		m_kuangUpR.transform.Find("text2").GetComponent<TextMesh>().text = "姓名";
		
		m_kuangDown.transform.Find("text0").GetComponent<TextMesh>().text = "成绩";
		m_kuangDown.transform.Find("text1").GetComponent<TextMesh>().text = "人数";
		m_kuangDown.transform.Find("text2").GetComponent<TextMesh>().text = "性别";
		m_kuangDown.transform.Find("text3").GetComponent<TextMesh>().text = "男士";
		m_kuangDown.transform.Find("text4").GetComponent<TextMesh>().text = "女士";
		// This lower table uses a single header for the count row, so the sub-label under text1 is
		// removed.
		Destroy(m_kuangDown.transform.Find("text1").Find("text").gameObject);

		GameObject Back;
		float lineLength = m_kuangUpL.transform.Find("line0_2").position.x - m_kuangUpL.transform.Find("line0_1").position.x;
		for (int j = 0; j < 4; j++) {
			if(j == 0){
				// In this level text0_j holds the grade word and text1_j the name, the reverse of
				// the count layout in the other levels.
				m_kuangUpL.transform.Find("text0_0").GetComponent<TextMesh>().text = GetChengJi(m_Num [m_currentTest] [j]);
				m_kuangUpL.transform.Find("text1_0").GetComponent<TextMesh>().text = m_string [m_currentTest] [j];
				m_kuangUpR.transform.Find("text0_0").GetComponent<TextMesh>().text = GetChengJi(m_Num1 [m_currentTest] [j]);
				m_kuangUpR.transform.Find("text1_0").GetComponent<TextMesh>().text = m_string1 [m_currentTest] [j];
			}
			else {
				lineLength = m_kuangUpL.transform.Find("line0_2").position.x - m_kuangUpL.transform.Find("line0_1").position.x;
				Back = Instantiate (m_kuangUpL.transform.Find ("text0_0").gameObject);  
				Back.GetComponent<TextMesh> ().text = GetChengJi(m_Num [m_currentTest] [j]);
				Back.name = "text0_"+j.ToString();
				Back.transform.SetParent (m_kuangUpL.transform);
				Back.transform.position = new Vector3 (m_kuangUpL.transform.Find ("line0_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangUpL.transform.Find ("line0_" + j.ToString ()).position.y);
				
				Back = Instantiate (m_kuangUpL.transform.Find ("text1_0").gameObject);
				Back.GetComponent<TextMesh> ().text = m_string [m_currentTest] [j];
				Back.name = "text1_"+j.ToString();
				Back.transform.SetParent (m_kuangUpL.transform);
				Back.transform.position = new Vector3 (m_kuangUpL.transform.Find ("line1_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangUpL.transform.Find ("line1_" + j.ToString ()).position.y);
				
				lineLength = m_kuangUpR.transform.Find("line0_2").position.x - m_kuangUpR.transform.Find("line0_1").position.x;
				Back = Instantiate (m_kuangUpR.transform.Find ("text0_0").gameObject);  
				Back.GetComponent<TextMesh> ().text = GetChengJi(m_Num1 [m_currentTest] [j]);
				Back.name = "text0_"+j.ToString();
				Back.transform.SetParent (m_kuangUpR.transform);
				Back.transform.position = new Vector3 (m_kuangUpR.transform.Find ("line0_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangUpR.transform.Find ("line0_" + j.ToString ()).position.y);
				
				Back = Instantiate (m_kuangUpR.transform.Find ("text1_0").gameObject);
				Back.GetComponent<TextMesh> ().text = m_string1 [m_currentTest] [j];
				Back.name = "text1_"+j.ToString();
				Back.transform.SetParent (m_kuangUpR.transform);
				Back.transform.position = new Vector3 (m_kuangUpR.transform.Find ("line1_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangUpR.transform.Find ("line1_" + j.ToString ()).position.y);
			}
			
			// The lower table has three grade columns, so its label row stops at j = 2 while the
			// upper tables go on to four rows.
			if(j<3) {
				Back = Instantiate (m_kuangUpL.transform.Find ("text0_0").gameObject);
				Back.GetComponent<TextMesh> ().text = GetChengJi(j);
				Back.name = "text0_"+j.ToString();
				Back.transform.SetParent (m_kuangDown.transform);
				lineLength = m_kuangDown.transform.Find ("line0_2").position.x - m_kuangDown.transform.Find ("line0_1").position.x;
				Back.transform.position = new Vector3 (m_kuangDown.transform.Find ("line0_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangDown.transform.Find ("line0_1").position.y);
			}
		}
		
		lineLength = m_kuangDown.transform.Find ("line1_2").position.x - m_kuangDown.transform.Find ("line1_1").position.x;
		for (int j = 0; j < 3; j++) {
			Back = Instantiate (m_kuangUpL.transform.Find ("text1_0").gameObject);
			Back.name = "text1_"+j.ToString();
			Back.GetComponent<TextMesh> ().text = string.Empty;
			Back.GetComponent<TextMesh> ().color = Color.black;
			Back.transform.position = new Vector3 (m_kuangDown.transform.Find ("line1_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangDown.transform.Find ("line1_" + j.ToString ()).position.y);
			Back.transform.SetParent (m_kuangDown.transform);
			m_inputNum.Add (Back);

			// Single-digit boxes are enough: each side has four people, so any grade count is
			// between 0 and 4.
			m_inputBox.Add(Instantiate (m_InputBox1Prefab));
			m_inputBox[m_inputBox.Count-1].transform.SetParent(m_kuangDown.transform);
			m_inputBox[m_inputBox.Count-1].transform.position = Back.transform.position;
		}
		
		for (int j = 0; j < 3; j++) {
			Back = Instantiate (m_kuangUpL.transform.Find ("text1_0").gameObject);
			Back.name = "text2_"+j.ToString();
			Back.GetComponent<TextMesh> ().text = string.Empty;
			Back.GetComponent<TextMesh> ().color = Color.black;
			Back.transform.position = new Vector3 (m_kuangDown.transform.Find ("line2_" + j.ToString ()).position.x+lineLength/2.0f, m_kuangDown.transform.Find ("line2_" + j.ToString ()).position.y);
			Back.transform.SetParent (m_kuangDown.transform);
			m_inputNum.Add (Back);

			m_inputBox.Add(Instantiate (m_InputBox1Prefab));
			m_inputBox[m_inputBox.Count-1].transform.SetParent(m_kuangDown.transform);
			m_inputBox[m_inputBox.Count-1].transform.position = Back.transform.position;
			m_inputBox[m_inputBox.Count-1].transform.Find("input").localPosition = 
				new Vector3(0,-m_inputBox[m_inputBox.Count-1].transform.Find("input").localPosition.y);
			m_inputBox[m_inputBox.Count-1].transform.Find("input").Find("index").localPosition = 
				new Vector3(0,-m_inputBox[m_inputBox.Count-1].transform.Find("input").Find("index").localPosition.y);
			m_inputBox[m_inputBox.Count-1].transform.Find("input").Find("index").localEulerAngles = 
				new Vector3(0,0,180.0f);
		}
	}

	/// <summary>
	/// Draws one line per name, from just left of the count (t2) to just right of each name in t1,
	/// in the count's colour, and keeps each line in ListLines so DestroyLines can remove them.
	/// </summary>
	void drawBundleLines(List<GameObject> t1, GameObject t2){
		for (int i = 0; i < t1.Count; i++) {
			linePoints[0] = new Vector2(t2.transform.position.x-0.2f,t2.transform.position.y);
			linePoints[1] = new Vector2(t1[i].transform.position.x+0.4f,t1[i].transform.position.y);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
			line.SetColor (t2.GetComponent<TextMesh>().color);
			line.Draw();
			ListLines.Add(line);
		}
		// If an object named "VectorCanvas" exists, it is switched once to world space with
		// sorting order 4, so the lines render in scene coordinates among the sprites; the check
		// skips this when the order is already 4.
		if(GameObject.Find ("VectorCanvas")&&GameObject.Find ("VectorCanvas").GetComponent<Canvas>().sortingOrder!=4){
			GameObject TempObj = GameObject.Find ("VectorCanvas");
			TempObj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			TempObj.GetComponent<Canvas>().sortingOrder = 4;
		}
	}

	/// <summary>
	/// Removes every line drawn since the last call and empties the list, so the next pass starts
	/// clean.
	/// </summary>
	void DestroyLines() {
		VectorLine.Destroy(ListLines);
		ListLines.Clear();   
	}
}
