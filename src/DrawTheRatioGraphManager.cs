/*
 * Runs one section of a ratio-graph exercise: each test shows a two-row table of four proportional
 * number pairs beside an 11 by 11 grid whose x axis counts in steps of the pairs' ratio. At level
 * 0 the player plots the four pairs by clicking grid cells, and Judge compares the clicks with the
 * table. At higher levels the dots and lines are drawn, some table entries are hidden, and the
 * player types them on digit keypads; MoveText then checks the boxes one at a time.
 * InitGameVariables generates all seven tests up front, BuildSectionUI builds the current one
 * under a single "Parent" object, and NewTest destroys and rebuilds it. MouseActions routes
 * desktop and tablet input into MouseEnter, MouseExit and MouseDown, and m_duringAnimation blocks
 * input while a judging coroutine runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Uses state inherited from SectionManager (p_assetBundle, p_player, p_redo, p_statusBar,
/// p_iOSConfirmButton, p_beaconMiddle, p_defaultMaterial, p_blocked).
/// </summary>
public class DrawTheRatioGraphManager : SectionManager {

	private GameObject m_parent;
	private GameObject m_inputBK;
	private GameObject m_Li;
	private GameObject m_path;
	private GameObject m_rects;
	private GameObject m_inputDot;

	/// <summary>
	/// Object last touched on a tablet. It is held between the touch that previews it and the event
	/// that commits it: a release at level above 0, or a press on the confirm button at level 0.
	/// </summary>
	private GameObject m_iosClickObj;

	/// <summary>
	/// Index into the per-test arrays. Only Finish advances it, and only on a correct answer, so a
	/// redo or a failure rebuilds the same numbers.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// BuildSectionUI sets this to true, and the judging coroutines overwrite it before Finish
	/// reads it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores every event. It is cleared by NewTest, and at level 0 also
	/// after each of the first three placed points.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;

	/// <summary>
	/// Top row of each test. Entry [0] is in 1..9, entries [1..3] are in 2..9, and all four differ
	/// from each other.
	/// </summary>
	private int[][] m_Num;
	/// <summary>
	/// Bottom row: m_Num1[t][c] = m_Num[t][c] * k, where k in 2..9 is fixed per test. For example,
	/// m_Num {2,5,3,7} with k=4 gives {8,20,12,28}.
	/// </summary>
	private int[][] m_Num1;
	/// <summary>
	/// Each entry is a two-digit code. The tens digit is the row (1 top, 2 bottom) and the ones
	/// digit is a column 3..5, matching text objects "1_3" through "2_5". For example, 24 hides
	/// "2_4", which shows m_Num1[t][2]. The array has currentLevel+1 entries, sorted by column.
	/// </summary>
	private int[][] m_hide;

	/// <summary>
	/// One box per hidden cell, in m_hide order. MoveText removes boxes from the front as they are
	/// judged.
	/// </summary>
	private List<GameObject> m_inputBox = new List<GameObject>();
	/// <summary>
	/// Digits still expected in the active box: starts at 1 for an "X" box or 2 for a "D" box,
	/// drops by one per digit and rises by one on "break".
	/// </summary>
	private int m_clickNum;
	private int m_inputNum;

	/// <summary>
	/// All 121 grid cells; cell (column i, row j) is at index j*11+i.
	/// </summary>
	private List<GameObject> m_rectsArray = new List<GameObject>();
	/// <summary>
	/// Correct dots, one per table column, in table order.
	/// </summary>
	private List<GameObject> m_dots = new List<GameObject>();
	/// <summary>
	/// Level 0 points placed by the player. Judge removes those that match a correct dot, so only
	/// wrong ones remain.
	/// </summary>
	private List<GameObject> m_DowmDot = new List<GameObject>();

	private GameObject m_BK;
	private GameObject m_BK_1;
	private GameObject m_BoxDSprite;
	private GameObject m_BoxUSprite;

	/// <summary>
	/// Font assignment in LoadAssetBundle is done on these prefabs, so every instance created later
	/// carries it.
	/// </summary>
	private GameObject m_inputBKPrefab;
	private GameObject m_inputBoxDPrefab;
	private GameObject m_inputBoxXPrefab;
	private GameObject m_LiPrefab;
	private GameObject m_pathPrefab;
	private GameObject m_rectsPrefab;
	private GameObject m_dotPrefab;

	/// <summary>
	/// Most recently drawn line; every line is also kept in ListLines so NewTest can destroy them
	/// all.
	/// </summary>
	private VectorLine line;
	private List<VectorLine> ListLines = new List<VectorLine>();

	/// <summary>
	/// Scratch endpoint array refilled for each line in drawBundleLines.
	/// </summary>
	Vector2[] linePoints = new Vector2[2]{Vector2.zero, Vector2.zero};

	private int m_maxTest = 7; // 總共需要完成的測驗數

	/// <summary>
	/// LoadAssetBundle must run before InitGameVariables, which reads m_BK. m_currentTest must be 0
	/// before BuildSectionUI indexes the test arrays.
	/// </summary>
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Loads the background, box template and prefab objects, and gives each TextMesh child the
	/// default Chinese font, located by its child path.
	/// </summary>
	protected override void LoadAssetBundle() {
		Font MainFont = ResourceManager.Instance.defaultChineseFont;
		 m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BK_0");
		 m_BK_1 = p_assetBundle.LoadAsset<GameObject>("Section1_BK_1");
		m_BoxDSprite = p_assetBundle.LoadAsset<GameObject>("Section1_BoxD");
		m_BoxUSprite = p_assetBundle.LoadAsset<GameObject>("Section1_BoxU");

		m_inputBKPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_inputBK"); 
		// Table cells are named "row_column" with rows 1..2 and columns 1..5. The first cell of
		// each row has a nested child of the same name.
		for (int i = 1;i<=5;i++) {
			SetTextFont(m_inputBKPrefab.transform.Find("1_"+i).gameObject,MainFont);
			SetTextFont(m_inputBKPrefab.transform.Find("2_"+i).gameObject,MainFont);
			if (i==1) {
				SetTextFont(m_inputBKPrefab.transform.Find("1_"+i).Find("1_1").gameObject,MainFont);
				SetTextFont(m_inputBKPrefab.transform.Find("2_"+i).Find("2_1").gameObject,MainFont);
			}
		}
		m_inputBoxDPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_inputBoxD"); 
		m_inputBoxXPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_inputBoxX");
		SetTextFont(m_inputBoxXPrefab.transform.Find("text").gameObject,MainFont);
		SetTextFont(m_inputBoxDPrefab.transform.Find("text").gameObject,MainFont);
		SetTextFont(m_inputBoxDPrefab.transform.Find("text1").gameObject,MainFont);

		SetTextFont(m_inputBoxDPrefab.transform.Find("input").Find("text").gameObject,MainFont);
		// Both box prefabs hold a keypad "input" whose keys are children named "0" to "9". The key
		// name is later read as the typed digit.
		for (int i = 0;i<10;i++) {
			SetTextFont(m_inputBoxDPrefab.transform.Find("input").Find(i.ToString()).Find("text").gameObject,MainFont);
			SetTextFont(m_inputBoxXPrefab.transform.Find("input").Find(i.ToString()).Find("text").gameObject,MainFont);
		}

		m_LiPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Li"); 
		SetTextFont(m_LiPrefab.transform.Find("line").Find("=").gameObject,MainFont);
		SetTextFont(m_LiPrefab.transform.Find("line").Find("=").Find("=").gameObject,MainFont);
		SetTextFont(m_LiPrefab.transform.Find("line1").Find("=").gameObject,MainFont);
		for (int i=1;i<=3;i++) {
			SetTextFont(m_LiPrefab.transform.Find("line").Find(i.ToString()).gameObject,MainFont);
			SetTextFont(m_LiPrefab.transform.Find("line").Find(i.ToString()).Find(i.ToString()).gameObject,MainFont);
			SetTextFont(m_LiPrefab.transform.Find("line1").Find(i.ToString()).gameObject,MainFont);
		}

		m_pathPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_path"); 

		m_rectsPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_rects");
		SetTextFont(m_rectsPrefab.transform.Find("0").gameObject,MainFont);

		m_dotPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_dot");
		SetTextFont(m_dotPrefab.transform.Find("text").gameObject,MainFont);



	}
	/// <summary>
	/// A TextMesh draws through its MeshRenderer's material. Setting only the font would keep the
	/// old glyph texture, so the material is replaced with the font's as well.
	/// </summary>
	void SetTextFont(GameObject Obj ,Font font) {
		Obj.GetComponent<TextMesh> ().font = font;
		Obj.GetComponent<MeshRenderer> ().material = font.material;
	}

	protected override void InitGameVariables() {
		// The level sets both the mode (0 means plotting, above 0 means typing hidden entries) and
		// how many cells are hidden (level+1).
		m_currentLevel = GameController.Instance.currentLevel;

		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		m_hide = new int[m_maxTest][];
		for (int i=0;i<m_maxTest;i++) {
			m_Num[i] = new int[4];
			m_Num1[i] = new int[4];
			// The first pair fixes the ratio: m_Num1[i][0] is an exact multiple of m_Num[i][0], so
			// the integer division on the next lines recovers k without remainder.
			m_Num[i][0] = Random.Range(1,10);
			m_Num1[i][0] = Random.Range(2,10)*m_Num[i][0];
			for (int j = 1;j<=3;j++) {
				m_Num[i][j] = Random.Range(2,10);
				// Example: m_Num[i][0]=3 and m_Num1[i][0]=15 give k=5, so a drawn 7 pairs with 35.
				m_Num1[i][j] = m_Num[i][j] * (m_Num1[i][0]/m_Num[i][0]);
				// A duplicate value decrements j, so the outer loop redraws the same column.
				// Earlier values are already distinct, so at most one can match.
				for (int k = 0;k<j;k++) {
					if (m_Num[i][k] == m_Num[i][j]) 
						j--;
				}
			}
			m_hide[i] = new int[m_currentLevel+1];
			for (int j=0;j<m_currentLevel+1;j++) {
				// Random.Range with ints excludes the upper bound, so the tens digit is 1 or 2 and
				// the ones digit is 3, 4 or 5. Column 2 (the first pair) is therefore never
				// hidden.
				m_hide[i][j] = Random.Range(1,3)*10 + Random.Range(3,6);
				// A repeated column is rejected even if the row differs, so each hidden cell sits
				// in its own column.
				for (int k = 0; k<j; k++) {
					if (m_hide[i][j] % 10 == m_hide[i][k] % 10)
						j--;
				}
			}
			// Exchange sort by column, so boxes are created and judged left to right; for example
			// {24,13} becomes {13,24}.
			for (int a=0;a<m_hide[i].Length;a++) {
				for (int b=a+1;b<m_hide[i].Length;b++) {
					if (m_hide[i][a] % 10 > m_hide[i][b] % 10) {
						int temp = m_hide[i][a];
						m_hide[i][a] = m_hide[i][b];
						m_hide[i][b] = temp;
					}
				}
			}


		}
		// Swaps in this section's background sprite. Back_1 is created only here, so rebuilding a
		// test through NewTest does not duplicate it.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
		GameObject Back_1 = Instantiate (m_BK_1);
		Back_1.transform.position = new Vector3 (0,5.6f, 0);
	}
		
	/// <summary>
	/// Everything built here hangs under m_parent, so NewTest can remove the whole test with one
	/// Destroy.
	/// </summary>
	protected override void BuildSectionUI() {
		// 畫出題目板子
		m_parent = new GameObject("Parent");
		m_path = Instantiate (m_pathPrefab);
		m_path.transform.position = new Vector3 (-8, -7.6f);
		m_path.transform.SetParent (m_parent.transform);
		m_inputBK = Instantiate (m_inputBKPrefab);
		m_inputBK.transform.SetParent (m_parent.transform);
		// At level 0 the table sits left and the graph sits centre. At other levels the table sits
		// right and the graph sits left.
		if (m_currentLevel == 0)
			m_inputBK.transform.position = new Vector3 (-4, 0, 0);
		else
			m_inputBK.transform.position = new Vector3 (4, 0, 0);
		// Text objects 2..5 show array columns 0..3, so array column c is shown in object
		// "row_(c+2)".
		for (int i=1;i<5;i++) {
			m_inputBK.transform.Find("1_"+(i+1).ToString()).GetComponent<TextMesh>().text = m_Num[m_currentTest][i-1].ToString();
			m_inputBK.transform.Find("2_"+(i+1).ToString()).GetComponent<TextMesh>().text = m_Num1[m_currentTest][i-1].ToString();
		}
		int ij = 0;
		GameObject Temp;
		if(m_currentLevel > 0) {
			for (int j = 0;j<m_hide[m_currentTest].Length;j++) {
				// The code maps to a child name, so 13 becomes "1_3".
				Temp = m_inputBK.transform.Find ((m_hide[m_currentTest][j]/10).ToString()+"_"+(m_hide[m_currentTest][j]%10).ToString ()).gameObject;
				// The original number is hidden rather than removed. MoveText turns it back on
				// after a correct answer or a failure.
				Temp.GetComponent<MeshRenderer> ().enabled = false;
				ij = int.Parse (Temp.GetComponent<TextMesh> ().text); 
				// A one-digit answer gets an "X" box with one slot. A two-digit answer gets a "D"
				// box with tens ("text") and ones ("text1") slots.
				if (ij < 10) {
					m_inputBox.Add (Instantiate (m_inputBoxXPrefab));
					m_inputBox [m_inputBox.Count - 1].transform.localScale = new Vector3 (1,1);
					m_inputBox [m_inputBox.Count - 1].name = "X";
					m_inputBox [m_inputBox.Count - 1].transform.position = Temp.transform.position;
					m_inputBox [m_inputBox.Count - 1].transform.SetParent (Temp.transform);
					// Top-row boxes take their sprites and text colour from the BoxU template;
					// bottom-row boxes take them from BoxD.
					if (m_hide[m_currentTest][j]/10 == 1) {
						m_inputBox [m_inputBox.Count - 1].GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.GetComponent<SpriteRenderer> ().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("line").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.transform.Find("line").GetComponent<SpriteRenderer> ().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("BK").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.transform.Find("BK").GetComponent<SpriteRenderer> ().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("text").GetComponent<TextMesh> ().color = m_BoxUSprite.transform.Find("text").GetComponent<TextMesh> ().color;
					} else {
						m_inputBox [m_inputBox.Count - 1].GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.GetComponent<SpriteRenderer> ().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("line").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.transform.Find("line").GetComponent<SpriteRenderer> ().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("BK").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.transform.Find("BK").GetComponent<SpriteRenderer> ().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("text").GetComponent<TextMesh> ().color = m_BoxDSprite.transform.Find("text").GetComponent<TextMesh> ().color;
					}
					// The keys get colliders and OnMouseAction so that presses reach MouseActions
					// with the key as sender.
					for (int a = 0; a < 10; a++) {
						m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find (a.ToString ()).gameObject.AddComponent<BoxCollider2D> ();
						m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find (a.ToString ()).gameObject.AddComponent<OnMouseAction> ();
					}
				} else {
					m_inputBox.Add (Instantiate (m_inputBoxDPrefab));
					m_inputBox [m_inputBox.Count - 1].transform.localScale = new Vector3 (1,1);
					m_inputBox [m_inputBox.Count - 1].name = "D";
					m_inputBox [m_inputBox.Count - 1].transform.position = Temp.transform.position;
					m_inputBox [m_inputBox.Count - 1].transform.SetParent (Temp.transform);
					if (m_hide[m_currentTest][j]/10 == 1) {
						m_inputBox [m_inputBox.Count - 1].transform.Find("box").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.GetComponent<SpriteRenderer>().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("line").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.transform.Find("line").GetComponent<SpriteRenderer> ().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("BK").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.transform.Find("BK").GetComponent<SpriteRenderer> ().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("text").GetComponent<TextMesh> ().color = m_BoxUSprite.transform.Find("text").GetComponent<TextMesh> ().color;
						m_inputBox [m_inputBox.Count - 1].transform.Find("box1").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.GetComponent<SpriteRenderer>().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("BK1").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.transform.Find("BK").GetComponent<SpriteRenderer> ().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("text1").GetComponent<TextMesh> ().color = m_BoxUSprite.transform.Find("text").GetComponent<TextMesh> ().color;
					} else {
						m_inputBox [m_inputBox.Count - 1].transform.Find("box").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.GetComponent<SpriteRenderer>().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("line").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.transform.Find("line").GetComponent<SpriteRenderer> ().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("BK").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.transform.Find("BK").GetComponent<SpriteRenderer> ().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("text").GetComponent<TextMesh> ().color = m_BoxDSprite.transform.Find("text").GetComponent<TextMesh> ().color;
						m_inputBox [m_inputBox.Count - 1].transform.Find("box1").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.GetComponent<SpriteRenderer>().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("BK1").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.transform.Find("BK").GetComponent<SpriteRenderer> ().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find("text1").GetComponent<TextMesh> ().color = m_BoxDSprite.transform.Find("text").GetComponent<TextMesh> ().color;
					}
					// For "D" boxes the keypad is mirrored to the opposite vertical offset, and
					// its index marker is turned 180 degrees and mirrored the same way.
					m_inputBox[m_inputBox.Count-1].transform.Find("input").localPosition = new Vector3(m_inputBox[m_inputBox.Count-1].transform.Find("input").localPosition.x, - m_inputBox[m_inputBox.Count-1].transform.Find("input").localPosition.y );
					m_inputBox[m_inputBox.Count-1].transform.Find("input").Find("index").eulerAngles = new Vector3(0,0,180);
					m_inputBox[m_inputBox.Count-1].transform.Find("input").Find("index").localPosition = new Vector3(m_inputBox[m_inputBox.Count-1].transform.Find("input").Find("index").localPosition.x , -m_inputBox[m_inputBox.Count-1].transform.Find("input").Find("index").localPosition.y);
					for (int a = 0; a < 10; a++) {
						m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find (a.ToString ()).gameObject.AddComponent<BoxCollider2D> ();
						m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find (a.ToString ()).gameObject.AddComponent<OnMouseAction> ();
					}
					// "break" lets the player take back the tens digit; MouseDown shows it only
					// after a tens digit is entered.
					m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find("break").gameObject.AddComponent<BoxCollider2D>();
					m_inputBox [m_inputBox.Count - 1].transform.Find("input").Find("break").gameObject.AddComponent<OnMouseAction>();
				}
			}
			// Only the first box's keypad and line are switched on here; NextInputBox switches on
			// each later one.
			m_inputNum = 0;
			m_inputBox[m_inputNum].transform.Find("input").gameObject.SetActive(true);
			m_inputBox[m_inputNum].transform.Find("line").gameObject.SetActive(true);
			if (m_inputBox[m_inputNum].name == "D")
				m_clickNum = 2;
			else m_clickNum = 1;
		}
		//畫想要找的格子 使用已經畫好圖的預置物
		m_rects = Instantiate (m_rectsPrefab);
		// The grid is shifted so it sits next to the table in whichever layout the level uses.
		if (m_currentLevel == 0)
			m_rects.transform.position = new Vector3 (0,-2.5f);
		else
			m_rects.transform.position = new Vector3 (-6,-2.5f);
		m_rects.transform.SetParent (m_parent.transform);
		// j is the grid row (y) and i is the grid column (x). Cells are 0.44 units apart.
		for (int j=0;j<11;j++) {
			for (int i=0;i<11;i++) {
				if (j == 0 && i == 0) {
					// At level 0 OnMouseAction is added to the first cell before any cloning, so
					// all 120 clones carry it and every cell is clickable.
					m_rectsArray.Add(m_rects.transform.Find ("0_0").gameObject);
					if (m_currentLevel == 0) 
						m_rectsArray[m_rectsArray.Count-1].AddComponent<OnMouseAction>();
				} else {
					m_rectsArray.Add (Instantiate (m_rectsArray [0]));
					m_rectsArray [m_rectsArray.Count - 1].transform.SetParent (m_rects.transform);
					// The name is the x-axis value, then the y value: k*i "_" j. With k=4, i=3 and
					// j=3, the cell is named "12_3" and sits 0.44*(3,3) from the origin. SetDot
					// finds a pair (12,3) by this name, so a dot lies at grid position (m_Num,
					// m_Num).
					m_rectsArray[m_rectsArray.Count-1].name = (m_Num1[m_currentTest][0]/m_Num[m_currentTest][0]*i).ToString()+"_"+j.ToString();
					m_rectsArray [m_rectsArray.Count - 1].transform.position = new Vector3 (m_rects.transform.position.x + 0.44f * i, m_rects.transform.position.y + j * 0.44f);
					// On the first pass of each row, the row index j also serves as an x-axis
					// label: it is placed under column j and reads k*j.
					if (j > 0 && i == 0) {
						Temp = Instantiate (m_rects.transform.Find ("0").gameObject);
						Temp.name = "Rtext";
						Temp.GetComponent<TextMesh> ().text = (m_Num1 [m_currentTest] [0] / m_Num [m_currentTest] [0] * j).ToString ();
						Temp.transform.SetParent (m_rects.transform);
						Temp.transform.position = new Vector3 (m_rects.transform.position.x + 0.44f * j, m_rects.transform.position.y - 0.22f);
					}
					// In row 0, each column index i also serves as a y-axis label: it is placed
					// left of row i and reads i.
					if (j == 0 && i > 0) {
						Temp = Instantiate (m_rects.transform.Find ("0").gameObject);
						Temp.name = "Ltext";
						Temp.GetComponent<TextMesh> ().text = (i).ToString ();
						Temp.transform.SetParent (m_rects.transform);
						Temp.transform.position = new Vector3 (m_rects.transform.position.x - 0.22f, m_rects.transform.position.y + i * 0.44f);
					}
				}
			}
		}
		//畫出題目
		if (m_currentLevel > 0)
			SetDot ();

		// Correctness starts true for each build; the player sprite is shrunk and placed at the
		// lower left above other sprites.
		m_currentTestIsCorrect = true;
		p_player.transform.localScale = new Vector3(0.6f,0.6f,0);
		p_player.transform.position = new Vector3(-9, -4.3f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	/// <summary>
	/// Events are dropped during animations, after the base class handles them, and when the base
	/// class reports the section blocked.
	/// </summary>
	protected override void MouseActions(GameObject sender ,string eventString) {
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked)
			return;
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		// Other status-bar controls are not answers, so they stop here.
		if (sender.transform.parent == p_statusBar.transform)
			return;

		if(ResourceManager.Instance.isTablet) {
			// Tablets have no hover. At level above 0, a press highlights the key (clearing the
			// previous one), sliding off cancels, and the release commits the pressed key.
			if(m_currentLevel > 0) {
				if(eventString == "down") {
					if(m_iosClickObj != null) 
						MouseExit(m_iosClickObj);
					m_iosClickObj = sender;
					MouseEnter(sender);
				}
				if(eventString == "exit" && m_iosClickObj != null) {
					if(sender == m_iosClickObj) {
						MouseExit(m_iosClickObj);
						m_iosClickObj = null;
					}
				}
				if(eventString == "up" && m_iosClickObj != null) {
					MouseExit(m_iosClickObj);
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
				}
			}
			else {
				// At level 0, touching a cell moves the marker and shows the confirm button.
				// Pressing confirm places the stored cell.
				if(sender != p_iOSConfirmButton) {
					if(eventString == "enter" || eventString == "down") {
						m_iosClickObj = sender;
						MouseEnter(sender);
						ChangeiOSConfirmButton(true);
					}
				}
				if(eventString == "down" && sender == p_iOSConfirmButton) {
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
					ChangeiOSConfirmButton(false);
				}
			}
		}
		else {
			// With a mouse, hover, leave and press map straight onto the three handlers.
			if (eventString == "enter") {
				MouseEnter(sender);
			}
			if (eventString == "exit") { 
				MouseExit(sender);
			}
			if (eventString == "down") { 
				MouseDown(sender);
			}
		}
	}
	/// <summary>
	/// At level above 0 this lights the key's "enter" child. At level 0 it moves the single marker
	/// dot onto the hovered cell, creating a new one with its label hidden after the previous
	/// marker was placed.
	/// </summary>
	void MouseEnter(GameObject sender){
		if (m_currentLevel > 0){
			sender.transform.Find("enter").gameObject.SetActive(true);
		}
		else {
			if (m_inputDot) {
				m_inputDot.transform.position = sender.transform.position;
			}
			else {
				m_inputDot = Instantiate(m_dotPrefab);
				m_inputDot.transform.SetParent(m_parent.transform);
				m_inputDot.transform.position = sender.transform.position;
				m_inputDot.transform.Find("text").gameObject.SetActive(false);
			}
		}
	}
	void MouseExit (GameObject sender){
		if (m_currentLevel > 0) {
			sender.transform.Find ("enter").gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// At level above 0 a key press fills the active box. At level 0 the click turns the marker
	/// into a placed point.
	/// </summary>
	void MouseDown (GameObject sender){
		if (m_currentLevel > 0) {
			// For a one-digit box, the key's name is the answer digit and the box is done.
			if(m_inputBox[m_inputNum].name == "X") {
				m_inputBox[m_inputNum].transform.Find("text").GetComponent<TextMesh>().text = sender.name;
				NextInputBox();
			}else if (sender.name == "break"){
				m_clickNum +=1;
				m_inputBox[m_inputNum].transform.Find("text").GetComponent<TextMesh>().text = string.Empty;
				m_inputBox[m_inputNum].transform.Find("input").Find("index").position = new Vector3(m_inputBox[m_inputNum].transform.Find("BK").position.x,m_inputBox[m_inputNum].transform.Find("input").Find("index").position.y);
				m_inputBox[m_inputNum].transform.Find("input").Find("break").gameObject.SetActive(false);
				m_inputBox[m_inputNum].transform.Find("input").Find("text").GetComponent<TextMesh>().text = "十位";
			}else {
				m_clickNum -=1;
				if (m_clickNum == 1) {
					m_inputBox[m_inputNum].transform.Find("text").GetComponent<TextMesh>().text = sender.name;
					m_inputBox[m_inputNum].transform.Find("input").Find("index").position = new Vector3(m_inputBox[m_inputNum].transform.Find("BK1").position.x,m_inputBox[m_inputNum].transform.Find("input").Find("index").position.y);
					m_inputBox[m_inputNum].transform.Find("input").Find("break").gameObject.SetActive(true);
					m_inputBox[m_inputNum].transform.Find("input").Find("text").GetComponent<TextMesh>().text = "个位";
				}
				if (m_clickNum ==0) {
					m_inputBox[m_inputNum].transform.Find("text1").GetComponent<TextMesh>().text = sender.name;
					NextInputBox();
				}

			}
		} else {
			// The cell name "x_y" becomes the dot name "x,y", the same format SetDot uses, so
			// Judge can compare names. The cell's collider is disabled so it cannot be chosen
			// twice.
			m_duringAnimation = true;
			string[] nums = sender.name.Split('_');
			sender.GetComponent<BoxCollider2D>().enabled = false;
			m_inputDot.name = nums[0]+","+nums[1];
			m_inputDot.transform.Find("text").GetComponent<TextMesh>().text = "("+m_inputDot.name+")";
			m_DowmDot.Add(m_inputDot);
			m_inputDot = null;
			// Four points are needed, one per pair. The fourth keeps input locked and starts
			// judging.
			if (m_DowmDot.Count < 4) {
				m_duringAnimation = false;
			} else {
				StartCoroutine(Judge());
			}
		}
	}



	/// <summary>
	/// Closes the active keypad. If another box follows, it opens that one with its digit count;
	/// after the last box it locks input and runs Judge, which at this level hands off to MoveText.
	/// </summary>
	void NextInputBox() {
			m_inputBox[m_inputNum].transform.Find("input").gameObject.SetActive(false);
			m_inputBox[m_inputNum].transform.Find("line").gameObject.SetActive(false);
			if (m_inputNum < m_inputBox.Count-1) {
				m_inputNum +=1;
				m_inputBox[m_inputNum].transform.Find("input").gameObject.SetActive(true);
				m_inputBox[m_inputNum].transform.Find("line").gameObject.SetActive(true);
				if(m_inputBox[m_inputNum].name == "D")
					m_clickNum = 2;
				else m_clickNum = 1;
			}
			else {
			m_duringAnimation = true;
			StartCoroutine (Judge ());
			}
	}

	/// <summary>
	/// The line canvas may sit under m_parent after judging. It is detached and reset first so it
	/// survives Destroy(m_parent). The lists only reference objects destroyed with the parent, so
	/// they are emptied before rebuilding.
	/// </summary>
	protected override void NewTest() {
		if (m_parent.transform.Find ("VectorCanvas")) {
			GameObject Temp = m_parent.transform.Find ("VectorCanvas").gameObject;
			Temp.transform.SetParent(null);
			Temp.transform.position = new Vector3(0,0);
			Temp.GetComponent<RectTransform>().sizeDelta = new Vector2(0,0);
		}
		Destroy (m_parent);
		m_inputBox.Clear ();
		m_rectsArray.Clear ();
		m_dots.Clear ();
		m_DowmDot.Clear ();
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		BuildSectionUI();
		m_duringAnimation = false;
	}
    /// <summary>
    /// On tablets the confirm button is hidden, then the test at the same index is rebuilt with the
    /// same numbers.
    /// </summary>
    private void RedoCurrentTest() {
		if(ResourceManager.Instance.isTablet)
			ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }

	/// <summary>
	/// Progress is tests passed over seven; after the third pass it is 3/7, about 0.43.
	/// </summary>
	void Finish() {
		p_player.SetActive(true);
		if(m_currentTestIsCorrect) {
			m_currentTest++;
			float progress =  (float) m_currentTest / (float) m_maxTest; // 計算完成度
			UpdatePlayerOnSuccess(); // Player會很開心
			UpdateStatusBarOnSuccess(progress);
		}
		else {
			UpdatePlayerOnFailure(); // Player會很擔心
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Places one dot per pair at cell "m_Num1_m_Num" and chains lines from the grid's position
	/// through the dots in order. At level 0 the dots stay hidden and their cells are made
	/// unclickable. At other levels the dots show but their labels stay hidden until MoveText
	/// reveals them.
	/// </summary>
	void SetDot(){
		if(m_currentLevel == 0) {
			for(int i = 0;i<4;i++) {
				m_dots.Add(Instantiate(m_dotPrefab));
				m_dots[i].name = m_Num1[m_currentTest][i].ToString()+","+m_Num[m_currentTest][i].ToString();
				m_dots[i].transform.Find("text").GetComponent<TextMesh>().text = "("+m_dots[i].name+")";
				m_dots[i].transform.position = m_rects.transform.Find(m_Num1[m_currentTest][i].ToString() +"_"+ m_Num[m_currentTest][i].ToString()).position;
				m_dots[i].transform.SetParent(m_parent.transform);
				m_dots[i].SetActive(false);
				m_dots[i].transform.Find("text").gameObject.SetActive(false);
				m_rects.transform.Find(m_Num1[m_currentTest][i].ToString() +"_"+ m_Num[m_currentTest][i].ToString()).GetComponent<BoxCollider2D>().enabled =false;
				if(i == 0)
					drawBundleLines(m_dots[i],m_rects);
				else 
					drawBundleLines(m_dots[i],m_dots[i-1]);
				// Holds only when m_Num is 1 (for example 7/1 == 7), which only column 0 can have;
				// that label is raised.
				if(m_Num1[m_currentTest][i]/m_Num[m_currentTest][i] == m_Num1[m_currentTest][i]) {
					m_dots[i].transform.Find("text").localPosition = new Vector3(0,0.3f);
				}
			}
		}
		else {

			for(int i = 0;i<4;i++) {
				m_dots.Add(Instantiate(m_dotPrefab));
				m_dots[i].name = m_Num1[m_currentTest][i].ToString()+","+m_Num[m_currentTest][i].ToString();
				m_dots[i].transform.Find("text").GetComponent<TextMesh>().text = "("+m_dots[i].name+")";
				m_dots[i].transform.position = m_rects.transform.Find(m_Num1[m_currentTest][i].ToString() +"_"+ m_Num[m_currentTest][i].ToString()).position;
				m_dots[i].transform.SetParent(m_parent.transform);
				m_dots[i].transform.Find("text").gameObject.SetActive(false);
				if(i == 0)
					drawBundleLines(m_dots[i],m_rects);
				else 
					drawBundleLines(m_dots[i],m_dots[i-1]);
			}
		}
	}
	/// <summary>
	/// At level 0 this scores the placed points and animates the answer. Other levels delegate to
	/// MoveText.
	/// </summary>
	IEnumerator Judge() {
		if (m_currentLevel == 0) {
			SetDot ();
		GameObject MoveText1;
		GameObject MoveText2;
		// Removes every placed point whose "x,y" name matches a correct dot; j-=1 revisits the
		// slot that Remove shifted. For example, with k=3 and correct dots
		// (6,2),(9,3),(12,4),(15,5), clicking (6,2),(9,3),(12,4),(5,5) leaves only (5,5).
		for(int i =0 ;i < m_dots.Count;i++) {
				for(int j = 0 ;j < m_DowmDot.Count;j++) {
					if(m_DowmDot[j].name == m_dots[i].name) {
						m_DowmDot.Remove(m_DowmDot[j]);
						j-=1;
					}
				}
			}
			if(m_DowmDot.Count > 0) {
				m_currentTestIsCorrect = false;
			}
			else 
				m_currentTestIsCorrect=true;
			// i runs over text objects 2..5, which map to m_dots[i-2].
			for (int i = 2; i < 6; i++) {
				MoveText1 = Instantiate (m_inputBK.transform.Find ("1_" + i).gameObject);
				MoveText1.transform.position = m_inputBK.transform.Find ("1_" + i).position;
				MoveText1.transform.SetParent (m_parent.transform);
				MoveText1.GetComponent<TextMesh> ().color = m_dots[i-2].transform.Find ("text").GetComponent<TextMesh> ().color;
				MoveText2 = Instantiate (m_inputBK.transform.Find ("2_" + i).gameObject);
				MoveText2.transform.position = m_inputBK.transform.Find ("2_" + i).position;
				MoveText2.transform.SetParent (m_parent.transform);
				MoveText2.GetComponent<TextMesh> ().color = m_dots[i-2].transform.Find ("text").GetComponent<TextMesh> ().color;
				// The top value (the y coordinate) slides to the right of the dot's label and the
				// bottom value (x) to the left, filling in "(x,y)".
				iTween.MoveTo (MoveText1, iTween.Hash ("x", m_dots [i - 2].transform.Find ("text").position.x+0.3f,
												   "y", m_dots [i - 2].transform.Find ("text").position.y,
												   "easeType", "linear",
												   "time", 1));
				iTween.MoveTo (MoveText2, iTween.Hash ("x",  m_dots [i - 2].transform.Find ("text").position.x-0.3f,
												   "y", m_dots [i - 2].transform.Find ("text").position.y,
												   "easeType", "linear",
												   "time", 1));
				// The wait is slightly longer than the one-second tween, so the copies have
				// arrived before the dot appears.
				yield return new WaitForSeconds (1.1f);
				m_dots[i-2].SetActive (true);
				m_dots[i-2].transform.Find("text").gameObject.SetActive (true);
				if (i > 2) {
						drawBundleLines (m_dots [i - 2], m_dots [i - 3]);
				}
				Destroy (MoveText1);
				Destroy (MoveText2);
				yield return new WaitForSeconds (0.25f);
			
			}
		yield return new WaitForSeconds (0.5f);
		// Wrong points turn red and then drop, and the beacon marks the leftmost of them.
		if(!m_currentTestIsCorrect) {
			for(int i = 0 ;i<m_DowmDot.Count;i++)
				m_DowmDot[i].GetComponent<SpriteRenderer>().color = new Color(1,0,0);
			yield return new WaitForSeconds (1);
			float minX = m_DowmDot[0].transform.position.x;
			for(int i = 0 ;i<m_DowmDot.Count;i++) {
				if(minX > m_DowmDot[i].transform.position.x)
					minX = m_DowmDot[i].transform.position.x;
				iTween.MoveTo(m_DowmDot[i],iTween.Hash(	"y",-5.1f,
				                                    "easeType","linear",
				                                    "time",1));
			}
			p_beaconMiddle.transform.position = new Vector3(minX,0,0);
		}
		// The line canvas is world space, so reparenting it lets the lines slide up together with
		// the test.
		if (GameObject.Find ("VectorCanvas")){
				GameObject.Find ("VectorCanvas").transform.SetParent (m_parent.transform);
		}
		iTween.MoveTo (m_parent, iTween.Hash ("y", 2f,
		"easeType", "linear",
		"time", 1));
		yield return new WaitForSeconds(1);
		Finish();
		} else {
			StartCoroutine(MoveText());
		}
	}

	/// <summary>
	/// Judges the first remaining box against the value it hid.
	/// </summary>
	IEnumerator MoveText() {
		// Boxes are removed from the front, so with 3 hidden cells and 1 box left, dotIndex is 2.
		int dotIndex = m_hide[m_currentTest].Length - m_inputBox.Count;
		// Columns 3..5 minus 2 give m_dots 1..3, the dots of m_Num[t][1..3].
		GameObject dot = m_dots[m_hide[m_currentTest][dotIndex]%10-2];
		dot.transform.Find("text").gameObject.SetActive(true);
		GameObject inputText = m_inputBox[0];
		GameObject moveText = Instantiate(inputText.transform.Find("text").gameObject);
		moveText.AddComponent<SetSortingOrder>().sortingOrder = 7;
		moveText.transform.SetParent(m_parent.transform);
		// A top-row box hid m_Num, the second part of the dot name, which appears right of the
		// label; a bottom-row box hid m_Num1, the first part, which appears left of it.
		if (m_hide[m_currentTest][dotIndex]/10 == 1) {
			moveText.transform.position = new Vector3 (dot.transform.Find ("text").position.x + 0.2f, dot.transform.Find ("text").position.y);
			moveText.GetComponent<TextMesh> ().text = dot.name.Split(',')[1];
		} else {
			moveText.transform.position = new Vector3 (dot.transform.Find ("text").position.x - 0.2f, dot.transform.Find ("text").position.y);
			moveText.GetComponent<TextMesh> ().text = dot.name.Split(',')[0];
		}
		moveText.GetComponent<TextMesh>().color = new Color(0,0,0);
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(moveText,iTween.Hash("x",m_inputBox[0].transform.position.x - 0.5f ,
		                                   "y",m_inputBox[0].transform.position.y ,
		                                   "easeType","linear",
		                                   "time",1));
		yield return new WaitForSeconds(1.5f );
		// A two-digit answer is compared as tens string plus ones string, so "2"+"8" must equal
		// "28".
		if (m_inputBox[0].name == "D") {
			if(m_inputBox[0].transform.Find("text").GetComponent<TextMesh>().text + m_inputBox[0].transform.Find("text1").GetComponent<TextMesh>().text == moveText.GetComponent<TextMesh>().text) {
				m_currentTestIsCorrect = true;
			} else {
				m_currentTestIsCorrect = false;
				m_inputBox[0].transform.Find("text").GetComponent<TextMesh>().color = new Color(1,0,0);
				m_inputBox[0].transform.Find("text1").GetComponent<TextMesh>().color = new Color(1,0,0);
			}

		}else if(m_inputBox[0].transform.Find("text").GetComponent<TextMesh>().text == moveText.GetComponent<TextMesh>().text) {
			m_currentTestIsCorrect = true;
		} else {
			m_inputBox[0].transform.Find("text").GetComponent<TextMesh>().color = new Color(1,0,0);
			m_currentTestIsCorrect = false;
		}
		iTween.MoveTo(moveText,iTween.Hash("x",m_inputBox[0].transform.position.x ,
		                                   "y",m_inputBox[0].transform.position.y ,
		                                   "easeType","linear",
		                                   "time",0.25f));
		yield return new WaitForSeconds(0.25f);
		// On success the hidden number is shown again and the box is discarded. If boxes remain,
		// the next one is judged; after the last, the test slides up and finishes.
		if(m_currentTestIsCorrect) {
			m_inputBox[0].transform.parent.gameObject.GetComponent<MeshRenderer>().enabled = true;
			Destroy(moveText);
			Destroy(m_inputBox[0]);
			m_inputBox.Remove(m_inputBox[0]);
			if (m_inputBox.Count < 1) {
				if (GameObject.Find ("VectorCanvas")){
					GameObject.Find ("VectorCanvas").transform.SetParent (m_parent.transform);
				}
				iTween.MoveTo (m_parent, iTween.Hash ("y", 2f,
				"easeType", "linear",
				"time", 0.5f));
				yield return new WaitForSeconds(1);
				Finish();
			}
			else {
				continueDestroyBox();
			}
		}
		else {
			// On failure the box drops, the original number shows in black, the beacon marks it,
			// and the test ends without judging later boxes.
			iTween.MoveTo(m_inputBox[0],iTween.Hash("y",-4.95f,
			                                    "easeType","linear",
			                                    "time",1f));
			m_inputBox[0].transform.parent.gameObject.GetComponent<MeshRenderer>().enabled = true;
			m_inputBox[0].transform.parent.gameObject.GetComponent<TextMesh>().color = new Color(0,0,0);
			Destroy(moveText);
			p_beaconMiddle.transform.position = new Vector3(m_inputBox[0].transform.position.x,0,0);
			if (GameObject.Find ("VectorCanvas")){
				GameObject.Find ("VectorCanvas").transform.SetParent (m_parent.transform);
			}
			iTween.MoveTo (m_parent, iTween.Hash ("y", 2f,
			"easeType", "linear",
			"time", 1f));
			yield return new WaitForSeconds(1);
			Finish();
		}
	}
	/// <summary>
	/// Starts a fresh MoveText coroutine for the next box.
	/// </summary>
	void continueDestroyBox() {
		StartCoroutine(MoveText());
	}
	// 畫連線
	private void drawBundleLines(GameObject t1,GameObject t2) {
		// The line runs from t2 to t1; SetDot passes the previous dot (or the grid) as t2.
		linePoints [0] = new Vector2 (t2.transform.position.x, t2.transform.position.y);
		linePoints [1] = new Vector2 (t1.transform.position.x, t1.transform.position.y);
		line = new VectorLine ("Line", linePoints, p_defaultMaterial, 0.025f);
		// Every line takes the first dot's colour, so m_dots must already hold at least one dot.
		line.SetColor (m_dots[0].GetComponent<SpriteRenderer>().color);
		line.Draw ();
		ListLines.Add (line);

		// The canvas named "VectorCanvas" that the lines draw on is switched to world space with
		// sorting order 4 once. The sorting-order check skips later calls, and world space lets
		// the canvas move with m_parent.
		if (GameObject.Find ("VectorCanvas") && GameObject.Find ("VectorCanvas").GetComponent<Canvas>().sortingOrder != 4) {
			GameObject Temp = GameObject.Find ("VectorCanvas");
			Temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			Temp.GetComponent<Canvas>().sortingOrder = 4;
		}

	}
} // Class
