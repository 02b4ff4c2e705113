/*
 * Runs a seven-question multiplication and division exercise. The player picks a multiplier from a
 * row of digits or marks a count of Right cells, then watches squares being built, grouped and
 * moved into a Left row that is compared against the lit Right cells. Start loads the prefabs,
 * patches the prefab's fonts, generates every question up front into parallel arrays, and builds
 * the first question's UI; m_currentTest indexes those arrays throughout. MouseActions turns a
 * committed choice into MultAnimation or DivAimation, which drive the squares with iTween, toggle
 * m_isDrawLine so Update redraws connector lines each frame, and end in Finish. NewTest tears down
 * and rebuilds the per-question objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Vectrosity;

/// <summary>
/// Extends SectionManager, which supplies p_assetBundle, p_player, p_blocked, the status-bar
/// buttons and the success and failure updates used here.
/// </summary>
public class SelectBoxManager : SectionManager {

	private GameObject m_bgForMenu;
	private GameObject m_bg;

	private GameObject m_choiceBorder;
	private GameObject m_square;
	/// <summary>
	/// Every square created for the current animation, in creation order. Index j belongs to group
	/// j / groupSize, and the first group (indices 0 to groupSize - 1) anchors the layout of all
	/// later groups.
	/// </summary>
	private List<GameObject> m_squareList = new List<GameObject>();
	/// <summary>
	/// Working copy of the same squares, consumed by the layout loops. After each group is placed,
	/// its first groupSize entries are removed, so index 0 always points at the next unplaced
	/// group; the list ends empty.
	/// </summary>
	private List<GameObject> m_squareList1 = new List<GameObject>();
	/// <summary>
	/// Hidden placeholder squares used only by division, as target positions: one per member of a
	/// group, laid out as a centered row.
	/// </summary>
	private List<GameObject> m_squareList2 = new List<GameObject>();
	/// <summary>
	/// Root of the current question's squares. In multiplication it is reparented under Left at the
	/// end, so the squares follow Left's movement.
	/// </summary>
	private GameObject m_parent;
	//保存背包中的格子
	private GameObject m_parent1;
	/// <summary>
	/// Tablet-only pending selection: the last cell or Button touched, waiting for
	/// p_iOSConfirmButton. A cell's name holds its index.
	/// </summary>
	private GameObject m_clickObj;

	/// <summary>
	/// The 20 hover targets under Right/Pos0..Pos19, in index order; entry j's parent is the cell
	/// Pos j, whose sprite is lit to show a chosen count. This list is filled only for division
	/// questions.
	/// </summary>
	private List<GameObject> m_borderList = new List<GameObject>();
	/// <summary>
	/// Line start anchors, paired by index with m_lineEndPos. drawBundleLines reads both lists, so
	/// the end list needs at least as many entries as the start list whenever m_isDrawLine is set.
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject>();
	private List<GameObject> m_lineEndPos = new List<GameObject>();

	private Sprite m_BGPrefab;
	private GameObject m_bgForMenuPrefab;
	private GameObject m_bgPrefab;
	private GameObject m_choiceBorderPrefab;
	private GameObject m_squarePrefab;

	/// <summary>
	/// Questions per run. It sizes every question array and is the denominator of the progress
	/// fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While set, MouseActions ignores every event. It is set when a division choice is committed
	/// and cleared only in NewTest.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel; // 表示当前关卡选择的乘数和被乘数数据是规定的小于等于20的数据，还是随机的小于等于20的数据

	private int[] m_multDNum;//被乘数数组；
	private int[] m_answerNum;//结果数组；
	/// <summary>
	/// Scratch multiplier used only while generating questions. It is overwritten on every draw;
	/// only the product stored in m_answerNum keeps it.
	/// </summary>
	private int m_multerNum;

	/// <summary>
	/// Lines drawn in the previous frame; drawBundleLines destroys them and rebuilds the list on
	/// every call.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	private VectorLine line;
	/// <summary>
	/// Two-point buffer that is refilled before each line is constructed.
	/// </summary>
	private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
	/// <summary>
	/// Set by the animations while the connector lines must follow moving anchors. Update redraws
	/// the lines every frame while it is true and removes the VectorCanvas object while it is
	/// false.
	/// </summary>
	private bool m_isDrawLine;

	/// <summary>
	/// m_divisorNum[i] / m_diviendNum[i] is the exact quotient the player must find; both arrays
	/// are filled only at division indices.
	/// </summary>
	private int[] m_divisorNum;//被除数数组
	private int[] m_diviendNum;//除数数组

	/// <summary>
	/// Tablet-only: the digit pressed in a multiplication question. It is cleared if the finger
	/// leaves that digit, so the release only commits while it is still set.
	/// </summary>
	private GameObject m_iosObj;
	/// <summary>
	/// Set once a choice is committed. Until NewTest clears it, Redo, return-to-levels, info and
	/// gold presses are ignored.
	/// </summary>
	private bool m_controlRodo;

	// Use this for initialization
	void Start () {
		// Order matters here. LoadFont edits m_choiceBorderPrefab, which LoadAssetBundle loads,
		// and InitGameVariables instantiates a loaded prefab and generates all seven questions.
		// BuildSectionUI reads m_currentTest, so the index is zeroed before the first build.
		BuildCommonUI();

		LoadAssetBundle();
		LoadFont();

		InitGameVariables();

		m_currentTest = 0;

		BuildSectionUI();
	}

	// Update is called once per frame
	void Update(){
		// Lines only change while input is not blocked. While m_isDrawLine is set they are rebuilt
		// each frame to track anchors that iTween is moving; otherwise the VectorCanvas object
		// that drawBundleLines configures is destroyed.
		if (!p_blocked) {
			if (m_isDrawLine) {
				drawBundleLines(m_lineStartPos, m_lineEndPos);
			} else {
				if (GameObject.Find ("VectorCanvas")) {
					Destroy (GameObject.Find ("VectorCanvas"));
				}
			}
		}
	}

	protected override void LoadAssetBundle () {
		// Asset names must match the bundle exactly. A missing name leaves the field null, and
		// later Instantiate or Find calls on it fail.
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section5_5");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BG_section5_5_BgForMenu");
		m_bgPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_5_Bg");
		m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_5_ChoiceBorder");
		m_squarePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_5_Square");
	}

	protected void LoadFont(){
		// The font is applied to the prefab asset itself, so every m_choiceBorder that
		// BuildSectionUI instantiates later already carries it. A TextMesh draws its glyphs
		// through its renderer's material, so the material is swapped together with the font.
		Font tempFont = ResourceManager.Instance.defaultChineseFont;
		
		//遮罩里界面的信息
		m_choiceBorderPrefab.transform.Find("Expression/MultD").GetComponent<TextMesh> ().font = tempFont;
		m_choiceBorderPrefab.transform.Find("Expression/MultD").GetComponent<MeshRenderer> ().material = tempFont.material;

		m_choiceBorderPrefab.transform.Find("Expression/Multer").GetComponent<TextMesh> ().font = tempFont;
		m_choiceBorderPrefab.transform.Find("Expression/Multer").GetComponent<MeshRenderer> ().material = tempFont.material;

		m_choiceBorderPrefab.transform.Find("Expression/Answer").GetComponent<TextMesh> ().font = tempFont;
		m_choiceBorderPrefab.transform.Find("Expression/Answer").GetComponent<MeshRenderer> ().material = tempFont.material;

		// The 20 counting cells Right/Pos0..Pos19 each carry a number label; 20 matches the
		// largest answer the generator allows.
		for (int i = 0; i < 20; i++) {
			m_choiceBorderPrefab.transform.Find("Right/Pos" + i + "/ShowNum/Num").GetComponent<TextMesh> ().font = tempFont;
			m_choiceBorderPrefab.transform.Find("Right/Pos" + i + "/ShowNum/Num").GetComponent<MeshRenderer> ().material = tempFont.material;
		}

		// The ten digit buttons under ChoiceBorder/Num are named 0 to 9, and MouseActions parses
		// those names as the chosen multiplier.
		for (int i = 0; i < 10; i++) {
			m_choiceBorderPrefab.transform.Find("ChoiceBorder/Num/"+i+"/Num").GetComponent<TextMesh> ().font = tempFont;
			m_choiceBorderPrefab.transform.Find("ChoiceBorder/Num/"+i+"/Num").GetComponent<MeshRenderer> ().material = tempFont.material;
		}

		m_choiceBorderPrefab.transform.Find("DivExpression/Divisor").GetComponent<TextMesh> ().font = tempFont;
		m_choiceBorderPrefab.transform.Find("DivExpression/Divisor").GetComponent<MeshRenderer> ().material = tempFont.material;

		m_choiceBorderPrefab.transform.Find("DivExpression/Dividend").GetComponent<TextMesh> ().font = tempFont;
		m_choiceBorderPrefab.transform.Find("DivExpression/Dividend").GetComponent<MeshRenderer> ().material = tempFont.material;


		m_choiceBorderPrefab.transform.Find("Button/ShowNum/Num").GetComponent<TextMesh> ().font = tempFont;
		m_choiceBorderPrefab.transform.Find("Button/ShowNum/Num").GetComponent<MeshRenderer> ().material = tempFont.material;
	}


	protected override void InitGameVariables () {
		
		// The level selects the question kind. Level 0 is multiplication only and level 1 is
		// division only. Levels 2 and 3 alternate: even indices are multiplication, and odd
		// indices are division built from the preceding product.
		m_currentLevel = GameController.Instance.currentLevel;
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;

		// All four arrays are sized for every question even though each index uses only one pair;
		// BuildSectionUI picks the pair by level and index parity.
		m_multDNum = new int[m_maxTest];//被乘数数组；
		m_answerNum = new int[m_maxTest];

		m_divisorNum = new int[m_maxTest];
		m_diviendNum = new int[m_maxTest];

		// level0 乘法得到小于20的数据
		// level1 除法得到小于20的数据
		// level2 乘除法随机小于20的数据
		// level3 乘除法小于20的数据

		for (int i = 0; i < m_maxTest; i++) {
			
			// Random.Range with int arguments excludes the upper bound, so the multiplier is 1 to
			// 9 and the multiplicand 1 to 10. Draws repeat until the product is at most 20 and the
			// multiplicand is not 1. For example, 3 and 7 give 21 and are redrawn, while 3 and 6
			// give 18 and are kept.
			if (m_currentLevel == 0) {
				m_multerNum = UnityEngine.Random.Range (1, 10);
				m_multDNum [i] = UnityEngine.Random.Range (1, 11);
				m_answerNum [i] = m_multerNum * m_multDNum [i];
				while (m_answerNum [i] > 20 || m_multDNum [i] == 1) {
					m_multerNum = UnityEngine.Random.Range (1, 10);
					m_multDNum [i] = UnityEngine.Random.Range (1, 11);
					m_answerNum [i] = m_multerNum * m_multDNum [i];
				}
			} else if (m_currentLevel == 1) {
				m_divisorNum [i] = UnityEngine.Random.Range (1, 21);//得到小于等于20的随机数；
				m_diviendNum [i] = UnityEngine.Random.Range (1, 11);//得到小于等于10随机数
				// Redraw until the pair divides exactly, the quotient is at most 5 and the number
				// divided is not 1. For example, 12 and 3 (quotient 4) are kept, while 12 and 2
				// (quotient 6) and 13 and 3 (remainder 1) are redrawn.
				while (m_divisorNum [i] / m_diviendNum [i] > 5 || m_divisorNum [i] == 1 || m_divisorNum [i] % m_diviendNum [i] != 0) {
					m_divisorNum [i] = UnityEngine.Random.Range (1, 21);
					m_diviendNum [i] = UnityEngine.Random.Range (1, 11);
				}
			} else if (m_currentLevel == 2 || m_currentLevel == 3) {
				// Even indices, including the first, are multiplication, so every odd index has a
				// product at i - 1 to build on; seven questions give four multiplications and
				// three divisions.
				if (i % 2 == 0) {
					m_multerNum = UnityEngine.Random.Range (1, 10);
					m_multDNum [i] = UnityEngine.Random.Range (1, 11);
					m_answerNum [i] = m_multerNum * m_multDNum [i];
					while (m_answerNum [i] > 20 || m_multDNum [i] == 1) {
						m_multerNum = UnityEngine.Random.Range (1, 10);
						m_multDNum [i] = UnityEngine.Random.Range (1, 11);
						m_answerNum [i] = m_multerNum * m_multDNum [i];
					}
				} else {
					//被除数数据为前一个数据
					m_divisorNum [i] = m_answerNum [i - 1];
					// The odd-index division reuses the previous product and divides it by one of
					// its two factors, chosen by a coin flip, so it always divides exactly. For
					// example, after multiplicand 4 and multiplier 3 give 12, the divisor is
					// either 12 / 4 = 3 (quotient 4) or 4 (quotient 3).
					m_diviendNum [i] = UnityEngine.Random.Range (0, 10) % 2 == 0 ?m_answerNum [i - 1] / m_multDNum [i - 1]:m_multDNum [i - 1];
				}
			}
		}
	}

	protected override void BuildSectionUI () {
		// The tablet confirm button starts hidden and is shown only after a tentative selection.
		ChangeiOSConfirmButton (false);

		GameObject.Find("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -4.3f, 0);

		m_bg = Instantiate (m_bgPrefab);
		m_bg.name = "Bg";
		m_choiceBorder = Instantiate (m_choiceBorderPrefab);
		m_choiceBorder.name = "ChoiceBorder";

		// For a multiplication question only the multiplicand and product are filled in. The
		// Multer label stays empty until the player picks a digit, and the Right cells stay dark
		// until MultAnimation lights them.
		if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 0)) {
			m_choiceBorder.transform.Find ("Expression").Find ("MultD").GetComponent<TextMesh> ().text = m_multDNum [m_currentTest].ToString ();
			m_choiceBorder.transform.Find ("Expression").Find ("Answer").GetComponent<TextMesh> ().text = m_answerNum [m_currentTest].ToString ();
		} else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 != 0) || (m_currentLevel == 3 && m_currentTest % 2 != 0)) {
			// For a division question the multiplication expression and digit row are hidden and
			// replaced by the division expression, the separate Button option and the 20 Right
			// cells as hover targets.
			m_choiceBorder.transform.Find ("Expression").gameObject.SetActive (false);
			m_choiceBorder.transform.Find ("ChoiceBorder").gameObject.SetActive (false);

			m_choiceBorder.transform.Find ("DivExpression").gameObject.SetActive (true);
			m_choiceBorder.transform.Find ("DivExpression").Find ("Divisor").GetComponent<TextMesh> ().text = m_divisorNum [m_currentTest].ToString ();
			m_choiceBorder.transform.Find ("DivExpression").Find ("Dividend").GetComponent<TextMesh> ().text = m_diviendNum [m_currentTest].ToString ();

			m_choiceBorder.transform.Find ("Button").gameObject.SetActive (true);

			// NewTest clears m_borderList before this refill, so index j always matches cell Pos
			// j.
			for (int i = 0; i < 20; i++) {
				m_choiceBorder.transform.Find ("Right").Find ("Pos" + i).Find (i.ToString ()).gameObject.SetActive (true);
				m_borderList.Add (m_choiceBorder.transform.Find ("Right").Find ("Pos" + i).Find (i.ToString ()).gameObject);
			}
		}
	}
		
	protected override void MouseActions (GameObject sender, string eventString) {

		// Events are dropped during a division animation.
		if (m_duringAnimation) {
			return;
		}

		// After a choice is committed the player cannot leave or open other panels mid-animation;
		// Redo is blocked separately below.
		if (m_controlRodo == true) {
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
				return;
			}
		}

		// Shared buttons are handled by the base class first, and p_blocked is checked only after
		// that.
		base.MouseActions (sender, eventString);

		if (p_blocked) {
			return;
		}

		// Redo only responds before a choice is committed, so NewTest never tears down a running
		// animation.
		if (sender == p_redo && eventString == "down" && m_controlRodo == false) {
			RedoCurrentTest ();
		}

		// Status-bar buttons are already handled above; returning here also keeps the parent-chain
		// checks below away from them.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 0)) {
			// Digit buttons sit three levels below m_choiceBorder (ChoiceBorder/Num/digit), which
			// is how this test tells them apart from other sprites.
			if (sender.transform.parent.parent.parent == m_choiceBorder.transform) {
				// On desktop, hovering highlights a digit and pressing commits it. On tablet, a
				// press highlights the digit and stores it in m_iosObj, sliding off clears it, and
				// the release commits only if it is still set.
				if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
					sender.transform.Find ("Bg").gameObject.SetActive (true);
				}
				if (eventString == "exit") {
					sender.transform.Find ("Bg").gameObject.SetActive (false);
					if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
						m_iosObj = null;
					}
				}
				if (eventString == "down" && ResourceManager.Instance.isTablet) {
					sender.transform.Find ("Bg").gameObject.SetActive (true);	
					m_iosObj = sender;
				}

				if (eventString == "down" && !ResourceManager.Instance.isTablet
					||
					eventString == "up" && ResourceManager.Instance.isTablet && m_iosObj != null) {
					// The digit's GameObject name is the multiplier. The digit row is hidden, the
					// name is written into the Multer label, and MultAnimation later parses that
					// label back. Setting m_controlRodo blocks Redo and navigation for the rest of
					// the animation.
					m_controlRodo = true;
					int num = int.Parse (sender.name);
					m_choiceBorder.transform.Find ("ChoiceBorder").gameObject.SetActive (false);
					m_choiceBorder.transform.Find ("Expression").Find ("Multer").GetComponent<TextMesh> ().text = num.ToString ();
					StartCoroutine (MultAnimation ());
				}
			}
		}

		// Division questions are answered either by marking a count on the Right cells or by the
		// separate Button. A cell's name is its index i, so marking it represents a count of i +
		// 1.
		if (m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 != 0) || (m_currentLevel == 3 && m_currentTest % 2 != 0)) {
//选择的分割线格子在显示，
			if (sender != p_iOSConfirmButton  && sender != m_choiceBorder.transform.Find ("Button").gameObject && sender.transform.parent.parent.parent == m_choiceBorder.transform) {
				int i = int.Parse (sender.name);
				if (eventString == "enter") {
					if (!ResourceManager.Instance.isTablet || (ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton)) {
						// Before a new range is lit, the previous tentative range (0 up to its
						// index) is turned off and the Button's highlight cleared, so only one
						// choice shows at a time.
						if (m_clickObj != null) {
							if (m_clickObj != m_choiceBorder.transform.Find ("Button").gameObject) {
								for (int j = 0; j <= int.Parse (m_clickObj.name); j++) {
									m_borderList [j].transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
									if (j == int.Parse (m_clickObj.name)) {
										m_borderList [j].transform.parent.Find ("ShowNum").gameObject.SetActive (false);
									}
								}
							}
							m_choiceBorder.transform.Find ("Button").Find ("Bg").gameObject.SetActive (false);
							m_choiceBorder.transform.Find ("Button").Find ("ShowNum").gameObject.SetActive (false);
						}

						// Cells 0 to i are lit, and the last one shows the count i + 1, rotated
						// 180 degrees about z like the answer label in MultAnimation. For example,
						// hovering the cell named 4 lights Pos0..Pos4 and shows 5.
						for (int k = 0; k <= i; k++) {
							m_borderList [k].transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
							if (k == i) {
								m_borderList [k].transform.parent.Find ("ShowNum").gameObject.SetActive (true);
								m_borderList [k].transform.parent.Find ("ShowNum").Find ("Num").GetComponent<TextMesh> ().text = (i + 1).ToString ();
								m_borderList [k].transform.parent.Find ("ShowNum").Find ("Num").localEulerAngles = new Vector3 (0, 0, 180);
							}
						}
						// On tablet a hover becomes a tentative choice that p_iOSConfirmButton
						// commits.
						if (ResourceManager.Instance.isTablet) {
							m_clickObj = sender;
							ChangeiOSConfirmButton (true);
						}
					}
				}

				// On desktop, leaving a cell turns its range off again, so the lit range follows
				// the pointer.
				if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
					for (int j = 0; j <= i; j++) {
						m_borderList [j].transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
						if (j == i) {
							m_borderList [j].transform.parent.Find ("ShowNum").gameObject.SetActive (false);
						}
					}

					if (ResourceManager.Instance.isTablet) {
						m_clickObj = sender;
						ChangeiOSConfirmButton (false);
					}
				}
				//因为ios平台down为当前指向的点的index，up为最后离开的点的indx

				if (eventString == "down" && ResourceManager.Instance.isTablet) {
					// On tablet a touch behaves like a desktop hover: the previous tentative range
					// is cleared, the new one lit, and the cell kept in m_clickObj for the confirm
					// button.
					if (m_clickObj != null) {
						for (int j = 0; j <= int.Parse (m_clickObj.name); j++) {
							m_borderList [j].transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
							if (j == int.Parse (m_clickObj.name)) {
								m_borderList [j].transform.parent.Find ("ShowNum").gameObject.SetActive (false);
							}
						}
					}
					for (int k = 0; k <= i; k++) {
						m_borderList [k].transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
						if (k == i) {
							m_borderList [k].transform.parent.Find ("ShowNum").gameObject.SetActive (true);
							m_borderList [k].transform.parent.Find ("ShowNum").Find ("Num").GetComponent<TextMesh> ().text = (i + 1).ToString ();
							m_borderList [k].transform.parent.Find ("ShowNum").Find ("Num").localEulerAngles = new Vector3 (0, 0, 180);
						}
					}
					if (ResourceManager.Instance.isTablet) {
						m_clickObj = sender;
						ChangeiOSConfirmButton (true);
					}
				}

				// Desktop commit. Cells 0 to i stay lit as the player's count and the number label
				// hides. Every hover target is deactivated, so no further enter or exit events
				// reach the cells. DivAimation receives the index, not the count.
				if (eventString == "down" && !ResourceManager.Instance.isTablet) {
					m_controlRodo = true;
					m_duringAnimation = true;
					m_choiceBorder.transform.Find ("Button").gameObject.SetActive (false);
					for (int j = 0; j < 20; j++) {
						if (j <= i) {
							m_borderList [j].transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
							if (j == i) {
								m_borderList [j].transform.parent.Find ("ShowNum").gameObject.SetActive (false);
							}
						}
						m_borderList [j].SetActive (false);;
					}
					StartCoroutine (DivAimation (i));
				}
			} 
			else if(sender == p_iOSConfirmButton && m_clickObj != m_choiceBorder.transform.Find ("Button").gameObject ){
				// Tablet commit of a cell through the confirm button, using the index stored in
				// m_clickObj. The outer condition leaves the case where m_clickObj is the Button
				// to the block below.
				if (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj ) {
					m_controlRodo = true;
					m_duringAnimation = true;
					m_choiceBorder.transform.Find ("Button").gameObject.SetActive (false);
					for (int j = 0; j < 20; j++) {
						if (j <= int.Parse (m_clickObj.name)) {
							m_borderList [j].transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
							if (j == int.Parse (m_clickObj.name)) {
								m_borderList [j].transform.parent.Find ("ShowNum").gameObject.SetActive (false);
							}
						}
						m_borderList [j].SetActive (false);
					}
					StartCoroutine (DivAimation (int.Parse (m_clickObj.name)));
					if (ResourceManager.Instance.isTablet) {
						// The press is reassigned to the chosen cell and m_clickObj is cleared, so
						// the Button check below cannot also treat this confirm press as its own.
						sender = m_clickObj;
						m_clickObj = null;
						ChangeiOSConfirmButton (false);
					}
				}
			}

			// The Button option is hovered directly on desktop, or confirmed on tablet after it
			// was touched and stored in m_clickObj.
			if (sender == m_choiceBorder.transform.Find ("Button").gameObject || (sender == p_iOSConfirmButton && m_clickObj == m_choiceBorder.transform.Find ("Button").gameObject)) {
				if (eventString == "enter") {
					if (!ResourceManager.Instance.isTablet || (ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton)) {
						sender.transform.Find ("Bg").gameObject.SetActive (true);
						sender.transform.Find ("ShowNum").gameObject.SetActive (true);
						// Touching the Button replaces any tentative cell range, which is turned
						// off here.
						if (m_clickObj != null && m_clickObj != m_choiceBorder.transform.Find ("Button").gameObject) {
							for (int i = 0; i <= int.Parse (m_clickObj.name); i++) {
								m_borderList [i].transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
								if (i == int.Parse (m_clickObj.name)) {
									m_borderList [i].transform.parent.Find ("ShowNum").gameObject.SetActive (false);
								}
							}
						}
						if (ResourceManager.Instance.isTablet) {
							m_clickObj = sender;
							ChangeiOSConfirmButton (true);
						}
					}
				}
				if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
					sender.transform.Find ("Bg").gameObject.SetActive (false);
					sender.transform.Find ("ShowNum").gameObject.SetActive (false);
					if (ResourceManager.Instance.isTablet) {
						m_clickObj = sender;
						ChangeiOSConfirmButton (false);
					}
				}

				// Committing the Button hides all cell targets and runs DivAimation with index 0.
				// That is the same value as choosing the first cell, so the Button is judged as a
				// count of one.
				if (eventString == "down" && !ResourceManager.Instance.isTablet || (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj)) {

					if (ResourceManager.Instance.isTablet) {
						sender = m_clickObj;
						m_clickObj = null;
						ChangeiOSConfirmButton (false);
					}
					m_controlRodo = true;
					m_duringAnimation = true;
					m_choiceBorder.transform.Find ("Button").gameObject.SetActive (false);

					for (int i = 0; i < 20; i++) {
						m_borderList [i].SetActive (false);
					}
					StartCoroutine (DivAimation (0));
				}
			}
		}

	}

	protected override void NewTest () {
		// Destroying m_choiceBorder also removes squares that the animations parented under its
		// Left child. m_parent and m_parent1 are destroyed separately because they can still sit
		// at the scene root. The lists are cleared so the rebuild and the next animation start
		// from index 0.
		Destroy (m_choiceBorder);
		Destroy (m_parent);
		Destroy (m_parent1);
		Destroy (m_bg);
		m_squareList.Clear ();
		m_squareList1.Clear ();
		m_squareList2.Clear ();
		m_borderList.Clear ();
		BuildSectionUI ();
		// The flags are reset only after the rebuild, which reopens input for the new question.
		m_duringAnimation = false;
		m_controlRodo = false;
	}

	private void RedoCurrentTest () {
		// The question index is not advanced, so the same stored question is rebuilt.
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	private void UpdatePlayerOnFailure () {
		base.UpdatePlayerOnFailure ();
	}

	private void Finish () {
		// A correct answer advances m_currentTest before the progress fraction is computed; for
		// example, the third correct answer gives 3 / 7, about 0.43. A wrong answer leaves the
		// index unchanged.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float percentage = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (percentage);
		} else {
			UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure ();
		}
	}

	IEnumerator WaitOnFailure () {
		// Waits one second, then hands over to the base class's end-of-question handling.
		yield return new WaitForSeconds (1f);
		base.OnTestFinished();
	}

	//乘法动画，每个选择的数据都会出发这个动画，同时根据每次选择数据的不同来执行动画；
	IEnumerator MultAnimation () {
		// The product label slides onto the number label of the last cell it will light (index
		// product - 1) while the equals sign fades. Each 0.51 s wait is just longer than the 0.5 s
		// tween before it, so the next step starts after that tween ends.
		iTween.MoveTo (m_choiceBorder.transform.Find ("Expression").Find ("Answer").gameObject,
			iTween.Hash (
				"position", m_choiceBorder.transform.Find ("Right").Find ("Pos" + (m_answerNum [m_currentTest] - 1)).Find ("ShowNum").position,
				"time", 0.5f,
				"EaseType", "linear")
		);
		iTween.ColorTo (m_choiceBorder.transform.Find ("Expression").Find ("Equal").gameObject,
			iTween.Hash (
				"a", 0,
				"time", 0.5f,
				"EaseType", "linear")
		);

		yield return new WaitForSeconds (0.51f);
		m_choiceBorder.transform.Find ("Expression").Find ("Answer").gameObject.SetActive (false);

		// Lights Right cells 0 to product - 1; for a product of 12, Pos0 to Pos11 light up and
		// Pos11 shows 12.
		for (int i = 0; i < m_answerNum [m_currentTest]; i++) {
			m_choiceBorder.transform.Find ("Right").Find ("Pos" + i).GetComponent<SpriteRenderer> ().enabled = true;
			if (i == m_answerNum [m_currentTest] - 1) {
				m_choiceBorder.transform.Find ("Right").Find ("Pos" + i).Find ("ShowNum").gameObject.SetActive (true);
				m_choiceBorder.transform.Find ("Right").Find ("Pos" + i).Find ("ShowNum").Find ("Num").GetComponent<TextMesh> ().text = m_answerNum [m_currentTest].ToString ();
				m_choiceBorder.transform.Find ("Right").Find ("Pos" + i).Find ("ShowNum").Find ("Num").localEulerAngles = new Vector3 (0, 0, 180);
			}
		}

		yield return new WaitForSeconds (0.3f);
		iTween.MoveTo (m_choiceBorder.transform.Find ("Expression").Find ("Multer").gameObject, 
			iTween.Hash (
				"x", 0,
				"y", -2f,
				"time", 0.5f,
				"EaseType", "linear")
		);

		yield return new WaitForSeconds (0.51f);

		// The square width comes from the prefab's renderer bounds and, with a 0.05 gap, sets
		// every spacing below.
		float m_squareWidth = m_squarePrefab.GetComponent<Renderer> ().bounds.size.x;
		// The chosen multiplier is read back from the label that MouseActions wrote; it is the
		// group size for everything below.
		int m_tempNum = int.Parse (m_choiceBorder.transform.Find ("Expression").Find ("Multer").GetComponent<TextMesh> ().text);

		// Multiplicand-many groups of multiplier-many squares are created, all stacked on the same
		// row positions under an inactive parent until the lines reach them.
		m_parent = new GameObject ("Parent");
		for (int j = 0; j < m_multDNum [m_currentTest]; j++) {
			for (int i = 0; i < m_tempNum; i++) {
				//为小球动画数据；
				m_square = Instantiate (m_squarePrefab);
				m_square.name = i.ToString ();
				// Each group is centered on x = 0 at y = -4. With an odd size n, the middle square
				// sits at 0 and its neighbours step by width + 0.05; for n = 3 the squares land at
				// -(w + 0.05), 0 and w + 0.05. With an even size the row starts (-n) / 2 steps to
				// the left, offset by 0.375.
				if (m_tempNum % 2 == 0) {
					m_square.transform.position = new Vector3 (-m_tempNum / 2 * (m_squareWidth + 0.05f) + 0.375f + i * (m_squareWidth + 0.05f), -4f, 0);
				} else if (i > m_tempNum / 2) {
					m_square.transform.position = new Vector3 ((i - m_tempNum / 2) * (m_squareWidth + 0.05f), -4f, 0);
				} else if (i < m_tempNum / 2) {
					m_square.transform.position = new Vector3 ((i - m_tempNum / 2) * (m_squareWidth + 0.05f), -4f, 0);
				} else {
					m_square.transform.position = new Vector3 (0, -4f, 0);
				}
				m_square.transform.SetParent (m_parent.transform);
				m_parent.SetActive (false);
				m_squareList.Add (m_square);
				m_squareList1.Add (m_square);
			}
		}

		// One line per square of the first group, starting at (0, -2.5) and ending at the Multer
		// label.
		for (int i = 0; i < int.Parse (m_choiceBorder.transform.Find ("Expression").Find ("Multer").GetComponent<TextMesh> ().text); i++) {
			GameObject m_temp = new GameObject (i.ToString ());
			m_temp.transform.position = new Vector3 (0, -2.5f, 0);
			m_lineStartPos.Add (m_temp);
		}

		for (int i = 0; i < m_lineStartPos.Count; i++) {
			m_lineEndPos.Add (m_choiceBorder.transform.Find ("Expression").Find ("Multer").gameObject);
		}

		m_isDrawLine = true;
		// The start anchors travel to the top edge of the first group's squares, so the lines fan
		// out from the multiplier to each slot while Update redraws them.
		for (int i = 0; i< m_lineStartPos.Count; i++) {
			iTween.MoveTo (m_lineStartPos [i],
				iTween.Hash (
					"x", m_squareList [i].transform.position.x,
					"y", m_squareList [i].transform.position.y + 0.5f * m_squareWidth,
					"time", 0.5f,
					"EaseType", "linear")
			);
		}

		yield return new WaitForSeconds (0.51f);
		m_isDrawLine = false;
		// Once the lines arrive, the squares become visible and the temporary anchors are
		// destroyed. Both anchor lists are emptied before they are reused for the grouping lines.
		m_parent.SetActive (true);

		for (int i = 0; i < m_lineStartPos.Count; i++) {
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		//multD为被乘数，multer为乘数；
		iTween.ColorTo (m_choiceBorder.transform.Find ("Expression").Find ("Multer").gameObject,
			iTween.Hash (
				"a", 0,
				"time", 0.5f,
				"EaseType", "linear")
		);

		yield return new WaitForSeconds (0.5f);

		iTween.MoveTo (m_choiceBorder.transform.Find ("Expression").Find ("MultD").gameObject, 
			iTween.Hash (
				"x", 0,
				"y", -2f,
				"time", 0.5f,
				"EaseType", "linear")
		);

		iTween.MoveTo (m_choiceBorder.transform.Find ("Expression").Find ("MultSign").gameObject, 
			iTween.Hash (
				"x", 0.75f,
				"y", -2f,
				"time", 0.5f,
				"EaseType", "linear")
		);

		yield return new WaitForSeconds (0.51f);

		// A multiplier of 0 creates no squares and would make i % m_tempNum divide by zero, so
		// that case takes the else branch and only hides the labels. Its product, 0, is below the
		// answer, so it ends in the too-few outcome.
		if (m_tempNum > 0) {
			// Children 0, 1 and 2 of each square form a bracket under its group. The first square
			// shows 0 and 1, the last shows 1 and 2, inner squares show 1, and a one-square group
			// shows all three.
			for (int i = 0; i < m_squareList.Count; i++) {
				if (i % m_tempNum == 0) {
					m_squareList [i].transform.Find ("0").gameObject.SetActive (true);
					m_squareList [i].transform.Find ("1").gameObject.SetActive (true);
					if (m_tempNum == 1) {
						m_squareList [i].transform.Find ("2").gameObject.SetActive (true);
						m_squareList [i].transform.Find ("1").gameObject.SetActive (true);
					}
				} else if (i % m_tempNum == m_tempNum - 1) {
					m_squareList [i].transform.Find ("2").gameObject.SetActive (true);
					m_squareList [i].transform.Find ("1").gameObject.SetActive (true);
				} else {
					m_squareList [i].transform.Find ("1").gameObject.SetActive (true);
				}
			}
			m_isDrawLine = true;
			// One line anchor per group is created at world (0, -3.52) and then parented to the
			// group's first square, so it travels with that square; each line ends at the MultD
			// label.
			for (int i = 0; i < m_squareList.Count; i++) {
				if (i % m_tempNum == 0) {
					GameObject m_temp = new GameObject (i.ToString ());
					m_temp.transform.position = new Vector3 (0, -3.52f, 0);
					m_lineStartPos.Add (m_temp);
					m_temp.transform.SetParent (m_squareList [i].transform);
				}
			}
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				m_lineEndPos.Add (m_choiceBorder.transform.Find ("Expression").Find ("MultD").gameObject);
			}
			yield return new WaitForSeconds (0.5f);

			// Groups are spread left to right. The first group is laid out from x = 0 and then
			// removed from m_squareList1, so index 0 of that list is the next group.
			m_squareList [0].transform.position = new Vector3 (0, m_squareList [0].transform.position.y, 0);
			for (int i = 0; i < m_tempNum; i++) {
				m_squareList1 [i].transform.position = new Vector3 (m_squareList [0].transform.position.x + i * (m_squareWidth + 0.05f), m_squareList1 [i].transform.position.y, 0);
			}
			for (int i = 0; i < m_tempNum; i++) {
				m_squareList1.Remove (m_squareList1 [0]);
			}
			// Group k + 1 copies the first group's x positions, shifted by (k + 1) group widths
			// plus 0.5 per gap. With n = 3 and width + gap = 0.75, the first group sits at 0, 0.75
			// and 1.5, and the second at 2.75, 3.5 and 4.25.
			for (int k = 0; k < m_multDNum [m_currentTest] - 1; k++) {
				for (int i = 0; i < m_tempNum; i++) {
					if (m_tempNum % 2 != 0) {
						m_squareList1 [i].transform.position = new Vector3 (m_squareList [i].transform.position.x + (k + 1) * (m_squareWidth + 0.05f) * m_tempNum + 0.5f * (k + 1), m_squareList1 [i].transform.position.y, 0);
					} else if (m_tempNum == 2) {
						m_squareList1 [i].transform.position = new Vector3 (m_squareList [i].transform.position.x + (k + 1) * (m_squareWidth + 0.05f) * m_tempNum + 0.5f * (k + 1), m_squareList1 [i].transform.position.y, 0);	
					} else {
						m_squareList1 [i].transform.position = new Vector3 (m_squareList [i].transform.position.x + (k + 1) * (m_squareWidth + 0.05f) * m_tempNum + 0.5f * (k + 1), m_squareList1 [i].transform.position.y, 0);
					}
				}
				for (int i = 0; i < m_tempNum; i++) {
					m_squareList1.Remove (m_squareList1 [0]);
				}
			}
			// The parent is shifted left by half the x of the last square to center the
			// arrangement; in the example above, 4.25 gives an offset of -2.125.
			float m_length = m_squareList [m_squareList.Count - 1].transform.position.x;
			m_parent.transform.position = new Vector3 (-m_length / 2, 0, 0);

			yield return new WaitForSeconds (0.5f);

			m_isDrawLine = false;
			for (int i = 0; i < m_lineStartPos.Count; i++) {
				Destroy (m_lineStartPos [i]);
			}
			m_lineStartPos.Clear ();
			m_lineEndPos.Clear ();

			for (int i = 0; i < m_squareList.Count; i++) {
				if (i % m_tempNum == 0) {
					m_squareList [i].transform.Find ("0").gameObject.SetActive (false);
					m_squareList [i].transform.Find ("1").gameObject.SetActive (false);
					if (m_tempNum == 1) {
						m_squareList [i].transform.Find ("2").gameObject.SetActive (false);
						m_squareList [i].transform.Find ("1").gameObject.SetActive (false);
					}
				} else if (i % m_tempNum == m_tempNum - 1) {
					m_squareList [i].transform.Find ("2").gameObject.SetActive (false);
					m_squareList [i].transform.Find ("1").gameObject.SetActive (false);
				} else {
					m_squareList [i].transform.Find ("1").gameObject.SetActive (false);
				}
			}

			m_choiceBorder.transform.Find ("Expression").Find ("MultD").gameObject.SetActive (false);
			m_choiceBorder.transform.Find ("Expression").Find ("MultSign").gameObject.SetActive (false);

			yield return new WaitForSeconds (0.3f);
			m_parent1 = new GameObject ("Parent1");
			// Up to 20 squares land on Left/Pos0..Pos19. Squares beyond that exist only when the
			// built product exceeds the answer (at most 20); they are lined up from x = -5 under
			// m_parent1.
			for (int i = 0; i < m_squareList.Count; i++) {
				if (i < 20) {
					iTween.MoveTo (m_squareList [i],
						iTween.Hash (
							"position", m_choiceBorder.transform.Find ("Left").Find ("Pos" + i).position,
							"time", 0.5f,
							"EaseType", "linear")
					);
				} else {
					m_squareList [i].transform.SetParent (m_parent1.transform);
					//超过20的数据在背包的左边显示；
					iTween.MoveTo (m_squareList [i],
						iTween.Hash (
							"x", (-5 + (i - 20) * (m_squareWidth + 0.05f)),
							"time", 0.5f,
							"EaseType", "linear")
					);
				}
			}
			m_choiceBorder.transform.Find ("Right").Find ("Pos" + (m_answerNum [m_currentTest] - 1)).Find ("ShowNum").gameObject.SetActive (false);
			// Parenting the squares under Left makes them follow Left when it moves in the outcome
			// step.
			m_parent.transform.SetParent (m_choiceBorder.transform.Find ("Left"));

			yield return new WaitForSeconds (0.55f);

		} else {
			yield return new WaitForSeconds (0.3f);

			m_choiceBorder.transform.Find ("Expression").Find ("MultD").gameObject.SetActive (false);
			m_choiceBorder.transform.Find ("Expression").Find ("MultSign").gameObject.SetActive (false);

			m_choiceBorder.transform.Find ("Right").Find ("Pos" + (m_answerNum [m_currentTest] - 1)).Find ("ShowNum").gameObject.SetActive (false);
		}


		// The built product is compared with the stored answer, and equal means correct. With more
		// squares than lit cells, Left drops and Right rises; with fewer, the reverse happens.
		// p_beaconMiddle takes a different x for each wrong case before Finish reports the
		// failure.
		if (m_multDNum [m_currentTest] * m_tempNum == m_answerNum [m_currentTest]) {
			m_currentTestIsCorrect = true;
			Finish ();
		} else if (m_multDNum [m_currentTest] * m_tempNum > m_answerNum [m_currentTest]) {
			yield return new WaitForSeconds (0.3f);

			// With 20 or more squares, the overflow row in m_parent1 moves as well, and Left stops
			// at -3.33 instead of -4.
			if (m_squareList.Count < 20) {
				iTween.MoveTo (m_choiceBorder.transform.Find ("Left").gameObject,
					iTween.Hash ("y", -4f,
						"time", 0.8f,
						"EaseType", "linear")
				);
				iTween.MoveTo (m_choiceBorder.transform.Find ("Right").gameObject,
					iTween.Hash ("y", 1f,
						"time", 0.8f,
						"EaseType", "linear")
				);
			} else {
				iTween.MoveTo (m_parent1,
					iTween.Hash ("y", -1.5f,
						"time", 0.8f,
						"EaseType", "linear")
				);
				iTween.MoveTo (m_choiceBorder.transform.Find ("Left").gameObject,
					iTween.Hash ("y", -3.33f,
						"time", 0.8f,
						"EaseType", "linear")
				);
				iTween.MoveTo (m_choiceBorder.transform.Find ("Right").gameObject,
					iTween.Hash ("y", 1f,
						"time", 0.8f,
						"EaseType", "linear")
				);
			}

			yield return new WaitForSeconds (0.81f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (-4.89f, 0, 0);
			Finish ();
		} else {
			yield return new WaitForSeconds (0.3f);

			iTween.MoveTo (m_choiceBorder.transform.Find ("Right").gameObject,
				iTween.Hash ("y", -4f,
					"time", .8f,
					"EaseType", "linear")
			);
			iTween.MoveTo (m_choiceBorder.transform.Find ("Left").gameObject,
				iTween.Hash ("y", 1f,
					"time", .8f,
					"EaseType", "linear")
			);
			yield return new WaitForSeconds (0.81f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (1.1f, 0, 0);
			Finish ();
		}
	}

	#region DivAimation

	//除法动画
	IEnumerator DivAimation (int m_choiceNum) {
		// Waits one frame first, so the MouseActions call that started this coroutine finishes
		// before any tween begins.
		yield return 0;

		iTween.MoveTo (m_choiceBorder.transform.Find ("DivExpression").Find ("Divisor").gameObject,
			iTween.Hash (
				"x", 0,
				"y", -2f,
				"time", 0.5f,
				"EaseType", "linear")
		);

		yield return new WaitForSeconds (0.51f);

		float m_squareWidth = m_squarePrefab.GetComponent<Renderer> ().bounds.size.x;

		// The number being divided is built as one centered row of squares, using the same layout
		// rule as MultAnimation. One line per square is then drawn from the Divisor label to it.
		m_parent = new GameObject ("Parent");
		for (int i = 0; i < m_divisorNum [m_currentTest]; i++) {
			//为小球动画数据；
			m_square = Instantiate (m_squarePrefab);
			m_square.name = i.ToString ();
			if (m_divisorNum [m_currentTest] % 2 == 0) {
				m_square.transform.position = new Vector3 (-m_divisorNum [m_currentTest] / 2 * (m_squareWidth + 0.05f) + 0.375f + i * (m_squareWidth + 0.05f), -4f, 0);
			} else if (i > m_divisorNum [m_currentTest] / 2) {
				m_square.transform.position = new Vector3 ((i - m_divisorNum [m_currentTest] / 2) * (m_squareWidth + 0.05f), -4f, 0);
			} else if (i < m_divisorNum [m_currentTest] / 2) {
				m_square.transform.position = new Vector3 ((i - m_divisorNum [m_currentTest] / 2) * (m_squareWidth + 0.05f), -4f, 0);
			} else {
				m_square.transform.position = new Vector3 (0, -4f, 0);
			}
			m_square.transform.SetParent (m_parent.transform);
			m_parent.SetActive (false);
			m_squareList.Add (m_square);
			m_squareList1.Add (m_square);
		}

		//划线
		for (int i = 0; i < m_divisorNum [m_currentTest]; i++) {
			GameObject m_temp = new GameObject (i.ToString ());
			m_temp.transform.position = new Vector3 (0, -2.5f, 0);
			m_lineStartPos.Add (m_temp);
		}

		for (int i = 0; i < m_lineStartPos.Count; i++) {
			m_lineEndPos.Add (m_choiceBorder.transform.Find ("DivExpression").Find ("Divisor").gameObject);
		}

		m_isDrawLine = true;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			iTween.MoveTo (m_lineStartPos [i],
				iTween.Hash (
					"x", m_squareList [i].transform.position.x,
					"y", m_squareList [i].transform.position.y + 0.5f * m_squareWidth,
					"time", 0.5f,
					"EaseType", "linear")
			);
		}

		yield return new WaitForSeconds (0.51f);
		m_isDrawLine = false;
		m_parent.SetActive (true);

		for (int i = 0; i < m_lineStartPos.Count; i++) {
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		iTween.ColorTo (m_choiceBorder.transform.Find ("DivExpression").Find ("Divisor").gameObject,
			iTween.Hash (
				"a", 0,
				"time", 0.5f,
				"EaseType", "linear")
		);

		yield return new WaitForSeconds (0.5f);

		iTween.MoveTo (m_choiceBorder.transform.Find ("DivExpression").Find ("Dividend").gameObject, 
			iTween.Hash (
				"x", 0,
				"y", -2f,
				"time", 0.5f,
				"EaseType", "linear")
		);

		iTween.MoveTo (m_choiceBorder.transform.Find ("DivExpression").Find ("DividSign").gameObject, 
			iTween.Hash (
				"x", -0.75f,
				"y", -2f,
				"time", 0.5f,
				"EaseType", "linear")
		);

		yield return new WaitForSeconds (0.51f);

		// The quotient q = m_divisorNum / m_diviendNum is the group size. The row is split into
		// m_diviendNum groups of q, spread out like the multiplication groups; for 12 and 3, q is
		// 4 and three groups of four are formed.
		m_squareList [0].transform.position = new Vector3 (0, m_squareList [0].transform.position.y, 0);
		for (int i = 0; i < m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]; i++) {
			m_squareList1 [i].transform.position = new Vector3 (m_squareList [0].transform.position.x + i * (m_squareWidth + 0.05f), m_squareList1 [i].transform.position.y, 0);
		}

		for (int i = 0; i < m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]; i++) {
			m_squareList1.Remove (m_squareList1 [0]);
		}

		for (int k = 0; k < m_diviendNum [m_currentTest] - 1; k++) {
			for (int i = 0; i < m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]; i++) {
				if (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] % 2 != 0) {
					m_squareList1 [i].transform.position = new Vector3 (m_squareList [i].transform.position.x + (k + 1) * (m_squareWidth + 0.05f) * (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) + 0.5f * (k + 1), m_squareList1 [i].transform.position.y, 0);
				} else if (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] == 2) {
					m_squareList1 [i].transform.position = new Vector3 (m_squareList [i].transform.position.x + (k + 1) * (m_squareWidth + 0.05f) * (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) + 0.5f * (k + 1), m_squareList1 [i].transform.position.y, 0);	
				} else {
					m_squareList1 [i].transform.position = new Vector3 (m_squareList [i].transform.position.x + (k + 1) * (m_squareWidth + 0.05f) * (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) + 0.5f * (k + 1), m_squareList1 [i].transform.position.y, 0);
				}
			}
			for (int i = 0; i < m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]; i++) {
				m_squareList1.Remove (m_squareList1 [0]);
			}
		}

		float m_length = m_squareList [m_squareList.Count - 1].transform.position.x;
		m_parent.transform.position = new Vector3 (-m_length / 2, 0, 0);

		for (int i = 0; i < m_squareList.Count; i++) {
			if (i % (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) == 0) {
				m_squareList [i].transform.Find ("0").gameObject.SetActive (true);
				m_squareList [i].transform.Find ("1").gameObject.SetActive (true);
				if (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] == 1) {
					m_squareList [i].transform.Find ("2").gameObject.SetActive (true);
					m_squareList [i].transform.Find ("1").gameObject.SetActive (true);
				}
			} else if (i % (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) == m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] - 1) {
				m_squareList [i].transform.Find ("2").gameObject.SetActive (true);
				m_squareList [i].transform.Find ("1").gameObject.SetActive (true);
			} else {
				m_squareList [i].transform.Find ("1").gameObject.SetActive (true);
			}
		}

		m_isDrawLine = true;
		for (int i = 0; i < m_squareList.Count; i++) {
			if (i % (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) == 0) {
				GameObject m_temp = new GameObject (i.ToString ());
				m_temp.transform.position = new Vector3 (0, -3.52f, 0);
				m_lineStartPos.Add (m_temp);
				m_temp.transform.SetParent (m_squareList [i].transform);
			}
		}

		for (int i = 0; i < m_lineStartPos.Count; i++) {
			m_lineEndPos.Add (m_choiceBorder.transform.Find ("DivExpression").Find ("Dividend").gameObject);
		}

		// Each group's line anchor is moved by half the distance from the first to the last square
		// of a group, so the line from the Dividend label ends toward the group's middle rather
		// than at its first square.
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			m_lineStartPos [i].transform.localPosition = new Vector3 (0 + (m_squareList [m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] - 1].transform.position.x - m_squareList [0].transform.position.x) * 0.5f, m_lineStartPos [i].transform.localPosition.y, 0);
		}

		// q hidden placeholders form one centered row at y = -4; they serve only as targets for
		// the next move.
		for (int i = 0; i < m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]; i++) {
			//为小球动画数据；
			m_square = Instantiate (m_squarePrefab);
			m_square.name = i.ToString ();
			if (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] % 2 == 0) {
				m_square.transform.position = new Vector3 (-(m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) / 2 * (m_squareWidth + 0.05f) + 0.375f + i * (m_squareWidth + 0.05f), -4f, 0);
			} else if (i > m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] / 2) {
				m_square.transform.position = new Vector3 ((i - m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] / 2) * (m_squareWidth + 0.05f), -4f, 0);
			} else if (i < m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] / 2) {
				m_square.transform.position = new Vector3 ((i - m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] / 2) * (m_squareWidth + 0.05f), -4f, 0);
			} else {
				m_square.transform.position = new Vector3 (0, -4f, 0);
			}
			m_squareList2.Add (m_square);
			m_square.SetActive (false);
		}

		yield return new WaitForSeconds (0.5f);


		// Square j moves to placeholder j % q, so the matching member of every group stacks in one
		// slot; for q = 4, squares 0, 4 and 8 share slot 0.
		for (int i = 0; i < m_squareList2.Count; i++) {
			for (int j = 0; j < m_squareList.Count; j++) {
				if (j % (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) == i) {
					iTween.MoveTo (m_squareList [j],
						iTween.Hash (
							"position", m_squareList2 [i].transform.position,
							"time", 0.5f,
							"EaseType", "linear")
					);
				}
			}
		}

		yield return new WaitForSeconds (0.51f);

		for (int i = 0; i < m_squareList.Count; i++) {
			if (i % (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) == 0) {
				m_squareList [i].transform.Find ("0").gameObject.SetActive (false);
				m_squareList [i].transform.Find ("1").gameObject.SetActive (false);
				if (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] == 1) {
					m_squareList [i].transform.Find ("2").gameObject.SetActive (false);
					m_squareList [i].transform.Find ("1").gameObject.SetActive (false);
				}
			} else if (i % (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) == m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] - 1) {
				m_squareList [i].transform.Find ("2").gameObject.SetActive (false);
				m_squareList [i].transform.Find ("1").gameObject.SetActive (false);
			} else {
				m_squareList [i].transform.Find ("1").gameObject.SetActive (false);
			}
		}

		m_isDrawLine = false;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		m_choiceBorder.transform.Find ("DivExpression").Find ("Dividend").gameObject.SetActive (false);
		m_choiceBorder.transform.Find ("DivExpression").Find ("DividSign").gameObject.SetActive (false);
		yield return new WaitForSeconds (0.5f);

		// The stacked slots then move to Left/Pos0..Pos(q - 1), and every square is reparented
		// under Left so it follows Left's movement.
		for (int i = 0; i < m_squareList2.Count; i++) {
			for (int j = 0; j < m_squareList.Count; j++) {
				if (j % (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) == i) {
					iTween.MoveTo (m_squareList [j],
						iTween.Hash (
							"position", m_choiceBorder.transform.Find ("Left").Find ("Pos" + i).position,
							"time", 0.5f,
							"EaseType", "linear")
					);
				}
				m_squareList [j].transform.SetParent (m_choiceBorder.transform.Find ("Left"));
			}
		}

		yield return new WaitForSeconds (0.55f);

		// The player's count is the chosen index plus one, and it is compared with q. For q = 4,
		// choosing index 3 is correct, while index 2 means too few cells, so Left, holding more,
		// drops.
		if (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] == m_choiceNum + 1) {
			m_currentTestIsCorrect = true;
			Finish ();
		} else if (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] > m_choiceNum + 1) {

			yield return new WaitForSeconds (0.3f);

			iTween.MoveTo (m_choiceBorder.transform.Find ("Left").gameObject,
				iTween.Hash (
					"y", -4f, 
					"time", 0.8f,
					"EaseType", "linear")
			);
			iTween.MoveTo (m_choiceBorder.transform.Find ("Right").gameObject,
				iTween.Hash (
					"y", 1f,
					"time", 0.8f,
					"EaseType", "linear")
			);

			yield return new WaitForSeconds (0.81f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (-4.89f, 0, 0);
			Finish ();
		} else {
			yield return new WaitForSeconds (0.3f);

			iTween.MoveTo (m_choiceBorder.transform.Find ("Right").gameObject,
				iTween.Hash (
					"y", -4f,
					"time", .8f,
					"EaseType", "linear")
			);
			iTween.MoveTo (m_choiceBorder.transform.Find ("Left").gameObject,
				iTween.Hash (
					"y", 1f,
					"time", .8f,
					"EaseType", "linear")
			);
			yield return new WaitForSeconds (0.81f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (1.1f, 0, 0);
			Finish ();
		}
	}
	#endregion

	#region draw lines
	/// <summary>
	/// Rebuilds every line from scratch. The previous frame's lines are destroyed, then one white
	/// line of width 0.05 is created per start anchor, ending half a unit below the matching end
	/// object.
	/// </summary>
	private void drawBundleLines (List<GameObject> tempStart, List<GameObject> tempEnd) {
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		for (int i = 0; i < tempStart.Count; i++) {
			linePoints [0] = new Vector2 (tempStart [i].transform.position.x, tempStart [i].transform.position.y);
			linePoints [1] = new Vector2 (tempEnd [i].transform.position.x, tempEnd [i].transform.position.y - 0.5f);
			line = new VectorLine ("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor (Color.white);
			line.Draw ();
			ListLines.Add (line);
		}
		// The VectorCanvas object is switched to world space and given sorting order 15 the first
		// time a lower order is found; later calls see 15 and skip the change.
		if (GameObject.Find ("VectorCanvas")) {
			if (GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder < 15) {
				GameObject tempObj = GameObject.Find ("VectorCanvas");
				tempObj.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
				tempObj.GetComponent<Canvas> ().sortingOrder = 15;
			}
		}
	}
	#endregion
}
