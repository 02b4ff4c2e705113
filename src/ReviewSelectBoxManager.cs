/*
 * Runs a seven-question review section whose questions are multiplications, divisions or a mix of
 * both, depending on the level. Start loads assets, sets fonts on the choice prefab, fills
 * per-test arrays with every question's numbers and builds the first question; NewTest tears that
 * question down and rebuilds it for m_currentTest. MouseActions takes the player's pick and starts
 * MultAnimation or DivAimation. Each coroutine builds squares, links them to the expression with
 * lines that Update redraws every frame while m_isDrawLine is set, and ends in Finish, which
 * advances m_currentTest only on a correct pick. m_duringAnimation and m_controlRodo lock input
 * from the moment a pick is committed until NewTest clears them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Overrides the SectionManager hooks LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest; the remaining methods are private to this section.
/// </summary>
public class ReviewSelectBoxManager : SectionManager {

	private GameObject m_bgForMenu;
	private GameObject m_bg;
	private GameObject m_choiceBorder;
	/// <summary>
	/// Last square instantiated, used as a scratch reference by both coroutines; every square is
	/// also kept in the lists below.
	/// </summary>
	private GameObject m_square;
	/// <summary>
	/// Root holding a question's squares; each animation coroutine creates it and NewTest destroys
	/// it.
	/// </summary>
	private GameObject m_parent;
	/// <summary>
	/// Holds the squares past the twentieth in MultAnimation, which have no Left slot of their own.
	/// </summary>
	private GameObject m_parent1;

	/// <summary>
	/// Every square of the current question in creation order, so index i belongs to group i /
	/// groupSize at position i % groupSize.
	/// </summary>
	private List<GameObject> m_squareList = new List<GameObject>();
	/// <summary>
	/// Working copy drained from the front during layout: a group is positioned through its first
	/// entries, then those entries are removed so the next group starts at index 0.
	/// </summary>
	private List<GameObject> m_squareList1 = new List<GameObject>();
	/// <summary>
	/// Division only: one hidden square per quotient slot, used purely as target positions where
	/// matching squares of every group stack up.
	/// </summary>
	private List<GameObject> m_squareList2 = new List<GameObject>();
	/// <summary>
	/// Division markers Right/Pos i/i in index order, so entry i stands for a count of i + 1;
	/// NewTest clears it before BuildSectionUI refills it, which keeps indices starting at 0.
	/// </summary>
	private List<GameObject> m_borderList = new List<GameObject>();
	/// <summary>
	/// Tablet division pick waiting for the confirm button: a marker or the Button object, and null
	/// when nothing is pending.
	/// </summary>
	private GameObject m_clickObj;

	private Sprite m_BGPrefab;
	private GameObject m_bgForMenuPrefab;
	private GameObject m_bgPrefab;
	private GameObject m_choiceBorderPrefab;
	private GameObject m_squarePrefab;

	/// <summary>
	/// Number of questions; every per-test array is sized from it. With seven, the mixed levels end
	/// on a multiplication at index 6.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentTest;
	/// <summary>
	/// Set by the animation coroutines, cleared by redo, and read by Finish to choose between
	/// success and failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True from the moment a pick is committed until NewTest runs; MouseActions ignores every
	/// event while it is set.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;      //当前关卡
	private int[] m_multDNum;       //乘数乘式的被乘数
	private int[] m_answerNum;      //答案的值
	private int m_multerNum;        //乘数
	private bool m_isDrawLine;		//是否绘制导线
	/// <summary>
	/// Parallel to m_lineEndPos: line i runs from m_lineStartPos[i] to m_lineEndPos[i], so both
	/// lists must grow and clear together.
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject> ();		//动态导线起始点
	private List<GameObject> m_lineEndPos = new List<GameObject> ();			//动态导线终点
	/// <summary>
	/// Lines drawn by the latest drawBundleLines call; each call destroys and rebuilds them.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer that drawBundleLines refills for each line.
	/// </summary>
	private Vector2[] linePoints = { Vector2.zero, Vector2.zero};
	private int[] m_divisorNum;     //除式的除数
	private int[] m_diviendNum;     //除式的被除数
	private GameObject m_iosObj;        //ios端交互对象
	private bool m_controlRodo;     //控制ios端是否可以撤销当前测试

	private VectorLine line;

	// Use this for initialization
	void Start () {
		// Order matters: LoadFont edits the prefab that LoadAssetBundle loads, and BuildSectionUI
		// reads the arrays that InitGameVariables fills, at index m_currentTest.
		BuildCommonUI ();
		LoadAssetBundle ();
		LoadFont ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	/// <summary>
	/// Hides the base Update. While a coroutine has m_isDrawLine set, the lines are rebuilt every
	/// frame so they follow anchors that iTween is moving. Otherwise, the canvas named VectorCanvas
	/// is destroyed in any frame where it exists, which clears leftover lines.
	/// </summary>
	new void Update () {
		if (p_blocked) {
			
		} else {
			if (m_isDrawLine) {
				drawBundleLines (m_lineStartPos, m_lineEndPos);
			} else {
				if (GameObject.Find ("VectorCanvas")) {
					Destroy (GameObject.Find ("VectorCanvas"));
				} 
			}	
		}
	}

	/// <summary>
	/// The asset names must match the bundle. A missing asset leaves its field null, and the first
	/// use of that prefab fails.
	/// </summary>
	override protected void LoadAssetBundle(){
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_5");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BG_section1_5_BgForMenu");
		m_bgPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_Bg");
		m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_ChoiceBorder");
		m_squarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_Square");
	}

	/// <summary>
	/// Fonts are set on the prefab, not on an instance, so every copy BuildSectionUI makes carries
	/// them. The paths assume twenty Right/Pos slots and ten digit buttons; if a child is missing,
	/// Find returns null and the GetComponent call throws.
	/// </summary>
	protected void LoadFont(){
		Font _font = ResourceManager.Instance.defaultChineseFont;

		m_choiceBorderPrefab.transform.Find ("Expression/MultD").GetComponent<TextMesh> ().font = _font;
		m_choiceBorderPrefab.transform.Find ("Expression/MultD").GetComponent<MeshRenderer> ().material = _font.material;
		m_choiceBorderPrefab.transform.Find ("Expression/Multer").GetComponent<TextMesh> ().font = _font;
		m_choiceBorderPrefab.transform.Find ("Expression/Multer").GetComponent<MeshRenderer> ().material = _font.material;
		m_choiceBorderPrefab.transform.Find ("Expression/Answer").GetComponent<TextMesh> ().font = _font;
		m_choiceBorderPrefab.transform.Find ("Expression/Answer").GetComponent<MeshRenderer> ().material = _font.material;
		for (int i = 0; i < 20; i++) {
			m_choiceBorderPrefab.transform.Find ("Right/Pos" + i + "/ShowNum/Num").GetComponent<TextMesh> ().font = _font;
			m_choiceBorderPrefab.transform.Find ("Right/Pos" + i + "/ShowNum/Num").GetComponent<MeshRenderer> ().material = _font.material;
		}
		for (int i = 0; i < 10; i++) {
			m_choiceBorderPrefab.transform.Find ("ChoiceBorder/Num/" + i + "/Num").GetComponent<TextMesh> ().font = _font;
			m_choiceBorderPrefab.transform.Find ("ChoiceBorder/Num/" + i + "/Num").GetComponent<MeshRenderer> ().material = _font.material;
		}
		m_choiceBorderPrefab.transform.Find ("DivExpression/Divisor").GetComponent<TextMesh> ().font = _font;
		m_choiceBorderPrefab.transform.Find ("DivExpression/Divisor").GetComponent<MeshRenderer> ().material = _font.material;
		m_choiceBorderPrefab.transform.Find ("DivExpression/Dividend").GetComponent<TextMesh> ().font = _font;
		m_choiceBorderPrefab.transform.Find ("DivExpression/Dividend").GetComponent<MeshRenderer> ().material = _font.material;

		m_choiceBorderPrefab.transform.Find ("Button/ShowNum/Num").GetComponent<TextMesh> ().font = _font;
		m_choiceBorderPrefab.transform.Find ("Button/ShowNum/Num").GetComponent<MeshRenderer> ().material = _font.material;
	}

	/// <summary>
	/// Draws all seven questions up front, so redo and failure bring back the same numbers.
	/// Random.Range with ints excludes its upper bound, so the multiplier is 1 to 9 and the other
	/// factors are 1 to 10 or 1 to 20.
	/// </summary>
	override protected void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		// Made once per section, not per question, so NewTest never destroys it.
		m_bgForMenu = Instantiate (m_bgForMenuPrefab);

		// Background is found by name in the scene; BuildSectionUI assigns the same sprite again
		// for each question.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;

		m_multDNum = new int[m_maxTest];
		m_answerNum = new int[m_maxTest];
		m_divisorNum = new int[m_maxTest];
		m_diviendNum = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0) {		//level0 乘法
				// Only m_multDNum and m_answerNum are kept per test. The multiplier is what the
				// player must pick, so m_multerNum is only a scratch value that each draw
				// overwrites.
				m_multerNum = Random.Range (1, 10);
				m_multDNum [i] = Random.Range (1, 11);
				m_answerNum [i] = m_multerNum * m_multDNum [i];
				// Redraws until the product is at most 20, which fits the twenty Right slots, and
				// the factor is not 1. Example: 4 × 6 = 24 is rejected, while 4 × 5 = 20 is kept.
				while (m_answerNum [i] > 20 || m_multDNum [i] == 1 ) {
					m_multerNum = Random.Range (1, 10);
					m_multDNum [i] = Random.Range (1, 11);
					m_answerNum [i] = m_multerNum * m_multDNum [i];
				}
			} else if (m_currentLevel == 1) {	//level1 除法
				m_divisorNum[i] = Random.Range (1, 21);
				m_diviendNum [i] = Random.Range (1, 11);
				// Keeps only exact divisions with a quotient of 1 to 5 and a first number other
				// than 1. Example: 12 and 3 pass with quotient 4; 20 and 2 fail because 10 > 5; 14
				// and 4 fail because the remainder is 2. Both numbers are at least 1, so the
				// division never hits zero.
				while (m_divisorNum [i] / m_diviendNum [i] > 5 || m_divisorNum [i] == 1 || m_divisorNum [i] % m_diviendNum [i] != 0) {
					m_divisorNum[i] = Random.Range (1, 21);
					m_diviendNum [i] = Random.Range (1, 11);
				}
			} else if(m_currentLevel == 2 || m_currentLevel == 3){
				// Even indices 0, 2, 4 and 6 are multiplications, and odd indices are divisions
				// built from the question before, so index i - 1 is always filled first.
				if (i % 2 == 0) {
					//奇数是乘法
					m_multerNum = Random.Range (1, 10);
					m_multDNum [i] = Random.Range (1, 11);
					m_answerNum [i] = m_multerNum * m_multDNum [i];
					while (m_answerNum [i] > 20 || m_multDNum [i] == 1 ) {
						m_multerNum = Random.Range (1, 10);
						m_multDNum [i] = Random.Range (1, 11);
						m_answerNum [i] = m_multerNum * m_multDNum [i];
					}
				} else {
					//偶数是除法
					m_divisorNum[i] = m_answerNum[i - 1];
					// Divides the previous product by one of its two factors. An even roll picks
					// answer / m_multDNum, which is the multiplier drawn for that test; an odd
					// roll picks m_multDNum. Example: 3 × 4 = 12 gives either 12 and 3 or 12 and
					// 4, and both divide exactly.
					m_diviendNum [i] = (Random.Range (0, 10) % 2 - 0) == 0 ? m_answerNum [i - 1] / m_multDNum [i - 1] : m_multDNum [i - 1];
				}
			}
		}
	} 

	/// <summary>
	/// Builds one question from m_currentTest. A multiplication shows MultD and Answer and leaves
	/// Multer for the player to choose with the digit buttons. A division hides those, shows
	/// DivExpression and Button, and turns on the twenty Right markers.
	/// </summary>
	override protected void BuildSectionUI(){
		ChangeiOSConfirmButton (false);
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
		// Puts the player at y = -4.3 for each question, keeping its x.
		p_player.transform.position = new Vector3(p_player.transform.position.x, -4.3f, 0f);
		m_bg = Instantiate (m_bgPrefab);
		m_bg.name = "Bg";

		m_choiceBorder = Instantiate (m_choiceBorderPrefab);
		m_choiceBorder.name = "ChoiceBorder";
		// Same test that MouseActions uses: level 0 and the even tests of levels 2 and 3 are
		// multiplications.
		if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 0)) {
			m_choiceBorder.transform.Find ("Expression").Find ("MultD").GetComponent<TextMesh> ().text = m_multDNum [m_currentTest].ToString ();
			m_choiceBorder.transform.Find ("Expression").Find ("Answer").GetComponent<TextMesh> ().text = m_answerNum [m_currentTest].ToString ();
		} else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 != 0) || (m_currentLevel == 3 && m_currentTest % 2 != 0)) {
			// A division reuses the same clone, with the multiplication expression and the digit
			// buttons hidden.
			m_choiceBorder.transform.Find ("Expression").gameObject.SetActive (false);
			m_choiceBorder.transform.Find ("ChoiceBorder").gameObject.SetActive (false);
			m_choiceBorder.transform.Find ("DivExpression").gameObject.SetActive (true);
			m_choiceBorder.transform.Find ("DivExpression").Find ("Divisor").GetComponent<TextMesh> ().text = m_divisorNum [m_currentTest].ToString ();
			m_choiceBorder.transform.Find ("DivExpression").Find ("Dividend").GetComponent<TextMesh> ().text = m_diviendNum [m_currentTest].ToString ();
			m_choiceBorder.transform.Find ("Button").gameObject.SetActive (true);
			// Marker i is named i and added in order, so m_borderList[i] matches a pick of i + 1
			// items.
			for (int i = 0; i < 20; i++) {
				m_choiceBorder.transform.Find ("Right").Find ("Pos"+i).Find (i.ToString()).gameObject.SetActive(true);
				m_borderList.Add (m_choiceBorder.transform.Find ("Right").Find ("Pos" + i).Find (i.ToString ()).gameObject);
			}
		}
	} 

	/// <summary>
	/// Handles both question types. The checks run in this order: animation lock, menu lock after a
	/// committed pick, base handler, p_blocked, redo. Events from status bar children stop at that
	/// point.
	/// </summary>
	override protected void MouseActions(GameObject sender, string eventString){
		if (m_duringAnimation) {
			return;
		}
		// After a pick is committed, presses on return, info and gold are dropped before the base
		// handler sees them.
		if (m_controlRodo) {
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
				return;
			}
		}
		base.MouseActions (sender, eventString);

		if (p_blocked) {
			return;
		}
		// Redo is refused after a pick is committed, because m_controlRodo stays true until
		// NewTest.
		if (sender == p_redo && eventString == "down" && !m_controlRodo){
			RedoCurrentTest ();
		} 

		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
			
		if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 0)) {
			// Accepts only objects exactly three levels under the clone's root, such as
			// ChoiceBorder/Num/<digit>. Their names must parse as integers.
			if (sender.transform.parent.parent.parent == m_choiceBorder.transform) {
				if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
					sender.transform.Find ("Bg").gameObject.SetActive (true);
				}
				if (eventString == "exit") {
					sender.transform.Find ("Bg").gameObject.SetActive (false);
					// Leaving a button on a tablet drops the recorded press, so a later release
					// does not commit.
					if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
						m_iosObj = null;
					}
				} 
				if (eventString == "down" && ResourceManager.Instance.isTablet) {
					sender.transform.Find ("Bg").gameObject.SetActive (true);
					m_iosObj = sender;
				}
				// A desktop commits on press; a tablet commits on release, but only while the
				// pressed button is still recorded. The chosen digit is written into the Multer
				// text, and MultAnimation reads it back as the multiplier.
				if ((eventString == "down" && !ResourceManager.Instance.isTablet) || (eventString == "up" && ResourceManager.Instance.isTablet && m_iosObj != null)) {
					m_duringAnimation = true;
					m_controlRodo = true;
					int n = int.Parse (sender.name);
					m_choiceBorder.transform.Find ("ChoiceBorder").gameObject.SetActive (false);
					m_choiceBorder.transform.Find ("Expression").Find ("Multer").GetComponent<TextMesh> ().text = n.ToString ();
					StartCoroutine (MultAnimation ());	
				}
			}
		}

		if (m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 != 0) || (m_currentLevel == 3 && m_currentTest % 2 != 0)) {
			// Division markers Right/Pos i/i pass the three-level test. Here n is the marker
			// index, meaning a pick of n + 1.
			if (sender != p_iOSConfirmButton && sender != m_choiceBorder.transform.Find ("Button").gameObject && sender.transform.parent.parent.parent == m_choiceBorder.transform) {
				int n = int.Parse (sender.name);
				// Highlight: first clears any previous pending pick, then lights Pos0 to Pos n and
				// shows n + 1 at Pos n. Example: entering marker 4 lights five slots and shows 5.
				// The digit is turned 180 degrees on z.
				if (eventString == "enter") {
					if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton ) {
						if (m_clickObj != null) {
							if (m_clickObj != m_choiceBorder.transform.Find ("Button").gameObject) {
								for (int j = 0; j <= int.Parse (m_clickObj.name); j++) {
									m_borderList[j].transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
									if (j == int.Parse (m_clickObj.name)) {
										m_borderList[j].transform.parent.Find ("ShowNum").gameObject.SetActive (false);
									}
								}
							}
							m_choiceBorder.transform.Find ("Button").Find ("Bg").gameObject.SetActive (false);
							m_choiceBorder.transform.Find ("Button").Find ("ShowNum").gameObject.SetActive (false);
						}
						for (int i = 0; i <= n; i++) {
							m_borderList[i].transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
							if (i == n) {
								m_borderList[i].transform.parent.Find ("ShowNum").gameObject.SetActive (true);
								m_borderList[i].transform.parent.Find ("ShowNum").Find ("Num").GetComponent<TextMesh> ().text = (n + 1).ToString ();
								m_borderList[i].transform.parent.Find ("ShowNum").Find ("Num").localEulerAngles = new Vector3 (0, 0, 180);
							}
						}
						// On a tablet, the hovered marker becomes the pending pick and the confirm
						// button appears.
						if (ResourceManager.Instance.isTablet) {
							m_clickObj = sender;
							ChangeiOSConfirmButton (true);
						}
					}
				} 
				// Desktop only: removes the same highlight when the pointer leaves.
				if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
					for (int i = 0; i <= n; i++) {
						m_borderList[i].transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
						if (i == n) {
							m_borderList[i].transform.parent.Find ("ShowNum").gameObject.SetActive (false);
						}
					}
					if (ResourceManager.Instance.isTablet) {
						m_clickObj = sender;
						ChangeiOSConfirmButton (false);
					}
				} 
				// A tablet press mirrors the desktop hover: it moves the highlight to this marker
				// and then waits for the confirm button.
				if (eventString == "down" && ResourceManager.Instance.isTablet) {
					if (m_clickObj != null) {
						for (int j = 0; j <= int.Parse (m_clickObj.name); j++) {
							m_borderList[j].transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
							if (j == int.Parse (m_clickObj.name)) {
								m_borderList[j].transform.parent.Find ("ShowNum").gameObject.SetActive (false);
							}
						}
					}
					for (int i = 0; i <= n; i++) {
						m_borderList[i].transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
						if (i == n) {
							m_borderList[i].transform.parent.Find ("ShowNum").gameObject.SetActive (true);
							m_borderList[i].transform.parent.Find ("ShowNum").Find ("Num").GetComponent<TextMesh> ().text = (n + 1).ToString ();
							m_borderList[i].transform.parent.Find ("ShowNum").Find ("Num").localEulerAngles = new Vector3 (0, 0, 180);
						}
					}
					if (ResourceManager.Instance.isTablet) {
						m_clickObj = sender;
						ChangeiOSConfirmButton (true);
					}
				}
				// Desktop commit: locks input and redo, keeps Pos0 to Pos n lit without the
				// number, and deactivates all twenty markers before DivAimation runs with n.
				if (eventString == "down" && !ResourceManager.Instance.isTablet) {
					m_controlRodo = true;
					m_duringAnimation = true;
					m_choiceBorder.transform.Find ("Button").gameObject.SetActive (false);
					for (int i = 0; i < 20; i++) {
						if (i <= n) {
							m_borderList[i].transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
							if (i == n) {
								m_borderList[i].transform.parent.Find ("ShowNum").gameObject.SetActive (false);
							}
						}
						m_borderList[i].SetActive (false);
					}
					StartCoroutine (DivAimation (n));
				}
			} else if (sender == p_iOSConfirmButton && m_clickObj != m_choiceBorder.transform.Find ("Button").gameObject) {
				if (eventString == "down" && ResourceManager.Instance.isTablet) {
					if (sender == p_iOSConfirmButton && m_clickObj) {
						m_controlRodo = true;
						m_duringAnimation = true;
						m_choiceBorder.transform.Find ("Button").gameObject.SetActive (false);
						for (int i = 0; i < 20; i++) {
							if (i <= int.Parse (m_clickObj.name)) {
								m_borderList[i].transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
								if (i == int.Parse (m_clickObj.name)) {
									m_borderList[i].transform.parent.Find ("ShowNum").gameObject.SetActive (false);
								}
							}
							m_borderList[i].SetActive (false);
						}
						StartCoroutine (DivAimation (int.Parse (m_clickObj.name)));
						if (ResourceManager.Instance.isTablet) {
							sender = m_clickObj;
							m_clickObj = null;
							ChangeiOSConfirmButton (false);
						}
					}
				}
			}

			// The Button object stands for a pick of zero: it commits -1, which DivAimation
			// compares as -1 + 1 = 0.
			if (sender == m_choiceBorder.transform.Find ("Button").gameObject || (sender == p_iOSConfirmButton && m_clickObj == m_choiceBorder.transform.Find ("Button").gameObject)) {
				if (eventString == "enter") {
					if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) {
						sender.transform.Find ("Bg").gameObject.SetActive (true);
						sender.transform.Find ("ShowNum").gameObject.SetActive (true);
						if (m_clickObj != null && m_clickObj != m_choiceBorder.transform.Find ("Button").gameObject) {
							for (int i = 0; i <= int.Parse (m_clickObj.name); i++) {
								m_borderList[i].transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
								if (i == int.Parse (m_clickObj.name)) {
									m_borderList[i].transform.parent.Find ("ShowNum").gameObject.SetActive (false);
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
				} 
				// Covers a desktop press on Button, or a tablet confirm while Button is pending.
				// On a tablet, sender becomes the pending Button before the pending state is
				// cleared.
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
						m_borderList[i].SetActive (false);
					}
					StartCoroutine (DivAimation (-1));

				}
			}
		}
	} 

	/// <summary>
	/// Tears down the current question's clone and square roots and empties the square and marker
	/// lists so indices restart at 0. It then rebuilds for m_currentTest and only after that
	/// unlocks input.
	/// </summary>
	override protected void NewTest()
	{	
		Destroy (m_choiceBorder);
		Destroy (m_parent);
		Destroy (m_parent1);
		Destroy (m_bg);
		m_squareList.Clear ();
		m_squareList1.Clear ();
		m_squareList2.Clear ();
		m_borderList.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
		m_controlRodo = false;
	}

	/// <summary>
	/// Marks the question as failed without calling Finish, then rebuilds the same index, because
	/// m_currentTest is unchanged.
	/// </summary>
	private void RedoCurrentTest(){
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	private void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// Advances m_currentTest only on success, so the progress value counts finished questions.
	/// Example: the third correct answer gives 3 / 7, about 0.43. On failure the index stays the
	/// same, and the next BuildSectionUI shows the same numbers.
	/// </summary>
	private void Finish(){
		if (m_currentTestIsCorrect){
			m_currentTest++;
			float _localProgress = (float)m_currentTest / (float)m_maxTest;

			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess(_localProgress);
		} else {
			UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator WaitOnFailure(){

		yield return new WaitForSeconds (1.0f);

		base.OnTestFinished ();
	}

	/// <summary>
	/// Shows the multiplication as m_multDNum groups of the chosen multiplier. It moves Answer into
	/// the Right column and lights that many slots, builds the squares and links them to Multer,
	/// splits them into groups linked to MultD, spreads the groups, moves them into Left slots, and
	/// finally compares the product with the answer.
	/// </summary>
	private IEnumerator MultAnimation(){
		
		// The slot index is answer - 1, so an answer of 12 lands on Pos11. Each 0.51 s wait just
		// outlasts its 0.5 s tween.
		iTween.MoveTo (m_choiceBorder.transform.Find ("Expression").Find ("Answer").gameObject, iTween.Hash ("position", m_choiceBorder.transform.Find ("Right").Find ("Pos" + (m_answerNum [m_currentTest] - 1)).Find ("ShowNum").position, "time", 0.5f, "EaseType", "linear"));
		iTween.ColorTo (m_choiceBorder.transform.Find ("Expression").Find ("Equal").gameObject, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.51f);
		m_choiceBorder.transform.Find ("Expression").Find ("Answer").gameObject.SetActive (false);
		for (int i = 0; i < m_answerNum [m_currentTest]; i++) {
			m_choiceBorder.transform.Find ("Right").Find ("Pos" + i).GetComponent<SpriteRenderer> ().enabled = true;
			if (i == m_answerNum [m_currentTest] - 1) {
				m_choiceBorder.transform.Find ("Right").Find ("Pos" + i).Find ("ShowNum").gameObject.SetActive (true);
				m_choiceBorder.transform.Find ("Right").Find ("Pos" + i).Find ("ShowNum").Find ("Num").GetComponent<TextMesh> ().text = m_answerNum [m_currentTest].ToString ();
				m_choiceBorder.transform.Find ("Right").Find ("Pos" + i).Find ("ShowNum").Find ("Num").localEulerAngles = new Vector3 (0, 0, 180);
			}
		}
		yield return new WaitForSeconds (0.3f);
		iTween.MoveTo (m_choiceBorder.transform.Find ("Expression").Find ("Multer").gameObject, iTween.Hash ("x", 0, "y", -2f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.51f);


		// Square width comes from the prefab's renderer bounds; every layout step below is this
		// width plus 0.05.
		float m_squareWidth = m_squarePrefab.GetComponent<Renderer> ().bounds.size.x;
		// The multiplier is read back from the Multer text set in MouseActions, so it is the
		// player's digit, 0 to 9.
		int m_tempNum = int.Parse(m_choiceBorder.transform.Find ("Expression").Find ("Multer").GetComponent<TextMesh>().text);
		m_parent = new GameObject ("Parent");
		for (int j = 0; j < m_multDNum [m_currentTest]; j++) {
			for (int i = 0; i < m_tempNum; i++) {
				m_square = Instantiate (m_squarePrefab);
				m_square.name = i.ToString ();
				if (m_tempNum % 2 == 0) {
					// Lays out one row centered on x = 0 with step = width + 0.05. Odd counts put
					// index t / 2 at 0: with t = 3, squares 0, 1 and 2 sit at -step, 0 and step.
					// Even counts start at -(t / 2) × step + 0.375. All rows share y = -4, so they
					// overlap until they are spread later.
					m_square.transform.position = new Vector3 (-m_tempNum / 2 * (m_squareWidth + 0.05f) + 0.375f + i * (m_squareWidth + 0.05f), -4f, 0f);
				} else if (i > m_tempNum / 2) {
					m_square.transform.position = new Vector3 ((i - m_tempNum / 2) * (m_squareWidth + 0.05f), -4f, 0f);
				} else if (i < m_tempNum / 2) {
					m_square.transform.position = new Vector3 ((i - m_tempNum / 2) * (m_squareWidth + 0.05f), -4f, 0f);
				} else {
					m_square.transform.position = new Vector3 (0, -4f, 0f);
				}
				m_square.transform.SetParent (m_parent.transform);
				// The root stays hidden until the lines reach the squares.
				m_parent.SetActive (false);
				m_squareList.Add (m_square);
				m_squareList1.Add (m_square);
			}
		}	
		// Creates one line anchor per square of the first row. Each starts at (0, -2.5) and is
		// tweened to just above its square while lines run to Multer.
		for (int i = 0; i < int.Parse(m_choiceBorder.transform.Find ("Expression").Find ("Multer").GetComponent<TextMesh>().text); i++) {
			GameObject m_temp = new GameObject (i.ToString());
			m_temp.transform.position = new Vector3 (0, -2.5f, 0);	
			m_lineStartPos.Add (m_temp);
		}
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			m_lineEndPos.Add (m_choiceBorder.transform.Find ("Expression").Find ("Multer").gameObject);
		}
		m_isDrawLine = true;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_squareList [i].transform.position.x, "y", m_squareList [i].transform.position.y + 0.5f * m_squareWidth, "time", 0.5f, "EaseType", "linear"));
		}

		yield return new WaitForSeconds(0.51f);
		// Stops line drawing; Update then removes the line canvas.
		m_isDrawLine = false;
		m_parent.SetActive (true);
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		iTween.ColorTo (m_choiceBorder.transform.Find ("Expression").Find ("Multer").gameObject, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (m_choiceBorder.transform.Find ("Expression").Find ("MultD").gameObject, iTween.Hash ("x", 0, "y", -2f, "time", 0.5f, "EaseType", "linear"));
		iTween.MoveTo (m_choiceBorder.transform.Find ("Expression").Find ("MultSign").gameObject, iTween.Hash ("x", 0.75f, "y", -2f, "time", 0.5f, "EaseType", "linear"));

		yield return new WaitForSeconds(0.51f);
		// A pick of 0 builds no squares and goes straight to hiding the expression.
		if (m_tempNum > 0) {
			for (int i = 0; i < m_squareList.Count; i++) {
				// Marks each group's first, last and middle squares by turning on children named
				// 0, 1 and 2. With a multiplier of 1, one square is both ends and gets all three.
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
			for (int i = 0; i < m_squareList.Count; i++) {
				// Creates one anchor per group on the group's first square. SetParent keeps the
				// anchor's world position, and afterwards it travels with that square, so its line
				// to MultD follows the spread.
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

			yield return new WaitForSeconds(0.5f);

			// Spreading: group k starts k × t × step + 0.5 × k from the first square's x. Example
			// with t = 3: group 0 sits at 0, step and 2·step; group 1 starts at 3·step + 0.5.
			// m_squareList1 is drained t entries per group, so the current group always starts at
			// index 0.
			m_squareList [0].transform.position = new Vector3 (0f, m_squareList [0].transform.position.y, 0f);
			for (int j = 0; j < m_tempNum; j++) {
				m_squareList1 [j].transform.position = new Vector3 (m_squareList [0].transform.position.x + j * (m_squareWidth + 0.05f), m_squareList1 [j].transform.position.y, 0f); 
			}
			for (int j = 0; j < m_tempNum; j++) {
				m_squareList1.Remove (m_squareList1 [0]);
			}

			for (int i = 0; i < m_multDNum [m_currentTest] - 1; i++) {
				for (int j = 0; j < m_tempNum; j++) {
					if (m_tempNum % 2 != 0) {
						m_squareList1 [j].transform.position = new Vector3 (m_squareList [j].transform.position.x + (i + 1) * (m_squareWidth + 0.05f) * m_tempNum + 0.5f * (i + 1), m_squareList1 [j].transform.position.y, 0f);
					} else {
						if(m_tempNum == 2){
							m_squareList1 [j].transform.position = new Vector3 (m_squareList [j].transform.position.x + (i + 1) * (m_squareWidth + 0.05f) * m_tempNum + 0.5f * (i + 1), m_squareList1 [j].transform.position.y, 0f);
						} else {
							m_squareList1 [j].transform.position = new Vector3 (m_squareList [j].transform.position.x + (i + 1) * (m_squareWidth + 0.05f) * m_tempNum + 0.5f * (i + 1), m_squareList1 [j].transform.position.y, 0f);
						} 
					}
				}
				for (int j = 0; j < m_tempNum; j++) {
					m_squareList1.Remove (m_squareList1 [0]);
				}
			}

			// Shifts the root left by half of the last square's x, which centers the whole spread.
			float m_length = m_squareList [m_squareList.Count - 1].transform.position.x;
			m_parent.transform.position = new Vector3 (-m_length / 2, 0f, 0f);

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
			// Left has twenty slots; squares from index 20 onward go under m_parent1 in a row
			// starting at x = -5.
			for (int i = 0; i < m_squareList.Count; i++) {
				if (i < 20) {
					iTween.MoveTo (m_squareList [i], iTween.Hash ("position", m_choiceBorder.transform.Find ("Left").Find ("Pos" + i).position, "time", 0.5f, "EaseType", "linear"));
				} else {
					m_squareList [i].transform.SetParent (m_parent1.transform);
					iTween.MoveTo (m_squareList [i], iTween.Hash ("x", -5 + (i - 20) * (m_squareWidth + 0.05f), "time", 0.5f, "EaseType", "linear"));
				}
			}
			m_choiceBorder.transform.Find ("Right").Find ("Pos" + (m_answerNum [m_currentTest] - 1)).Find ("ShowNum").gameObject.SetActive (false);
			m_parent.transform.SetParent (m_choiceBorder.transform.Find ("Left"));
			yield return new WaitForSeconds (0.55f);
		} else {
			yield return new WaitForSeconds (0.3f);
			m_choiceBorder.transform.Find ("Expression").Find ("MultD").gameObject.SetActive (false);
			m_choiceBorder.transform.Find ("Expression").Find ("MultSign").gameObject.SetActive (false);
			m_choiceBorder.transform.Find ("Right").Find ("Pos"+ (m_answerNum[m_currentTest] - 1)).Find ("ShowNum").gameObject.SetActive (false);
		} 

		// Left holds the product and Right holds the answer. The side with more items drops to y =
		// -4, the other rises to 1, and p_beaconMiddle moves to -4.89 or 1.1 to match. Only an
		// equal count counts as success.
		if (m_multDNum[m_currentTest] * m_tempNum == m_answerNum[m_currentTest]) {
			m_currentTestIsCorrect = true;
			Finish ();
		} else if(m_multDNum[m_currentTest] * m_tempNum > m_answerNum[m_currentTest]){
			yield return new WaitForSeconds(0.3f);
			if (m_squareList.Count < 20) {
				iTween.MoveTo (m_choiceBorder.transform.Find ("Left").gameObject, iTween.Hash ("y", -4f, "time", 0.8f, "EaseType", "linear"));
				iTween.MoveTo (m_choiceBorder.transform.Find ("Right").gameObject, iTween.Hash ("y", 1f, "time", 0.8f, "EaseType", "linear"));
			} else {
				// With more than twenty squares, the overflow row also moves down, and Left stops
				// at -3.33 instead.
				iTween.MoveTo (m_parent1, iTween.Hash ("y", -1.5f, "time", 0.8f, "EaseType", "linear"));
				iTween.MoveTo (m_choiceBorder.transform.Find ("Left").gameObject, iTween.Hash ("y", -3.33f, "time", 0.8f, "EaseType", "linear"));
				iTween.MoveTo (m_choiceBorder.transform.Find ("Right").gameObject, iTween.Hash ("y", 1f, "time", 0.8f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(0.81f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (-4.89f, 0f, 0f);
			Finish ();
		} else {
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo (m_choiceBorder.transform.Find ("Right").gameObject, iTween.Hash ("y", -4f, "time", 0.8f, "EaseType", "linear"));
			iTween.MoveTo (m_choiceBorder.transform.Find ("Left").gameObject, iTween.Hash ("y", 1f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.81f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (1.1f, 0f, 0f);
			Finish ();
		} 
	}

	/// <summary>
	/// Shows the division as m_diviendNum groups of q = m_divisorNum / m_diviendNum squares, then
	/// compares q with the pick. m_choiceNum is the marker index, or -1 from Button. Example: 12
	/// and 3 give q = 4, so marker 3, a pick of 4, is correct.
	/// </summary>
	private IEnumerator DivAimation(int m_choiceNum){
		// Waits one frame before starting.
		yield return 0;

		iTween.MoveTo (m_choiceBorder.transform.Find ("DivExpression").Find ("Divisor").gameObject, iTween.Hash ("x", 0, "y", -2f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.51f);

		float m_squareWidth = m_squarePrefab.GetComponent<Renderer> ().bounds.size.x;
		m_parent = new GameObject ("Parent");
		// Builds m_divisorNum squares with the same centered row layout as MultAnimation, plus one
		// line anchor per square linked to Divisor.
		for (int i = 0; i < m_divisorNum [m_currentTest]; i++) {
			m_square = Instantiate (m_squarePrefab);
			m_square.name = i.ToString ();
			if (m_divisorNum [m_currentTest] % 2 == 0) {
				m_square.transform.position = new Vector3 (-m_divisorNum [m_currentTest] / 2 * (m_squareWidth + 0.05f) + 0.375f + i * (m_squareWidth + 0.05f), -4f, 0f);
			} else if (i > m_divisorNum [m_currentTest] / 2) {
				m_square.transform.position = new Vector3 ((i - m_divisorNum [m_currentTest] / 2) * (m_squareWidth + 0.05f), -4f, 0f);
			} else if (i < m_divisorNum [m_currentTest] / 2) {
				m_square.transform.position = new Vector3 ((i - m_divisorNum [m_currentTest] / 2) * (m_squareWidth + 0.05f), -4f, 0f);
			} else {
				m_square.transform.position = new Vector3 (0, -4f, 0f);
			}
			m_square.transform.SetParent (m_parent.transform);
			m_parent.SetActive (false);
			m_squareList.Add (m_square);
			m_squareList1.Add (m_square);
		}
		for (int i = 0; i < m_divisorNum [m_currentTest]; i++) {
			GameObject m_temp = new GameObject (i.ToString());
			m_temp.transform.position = new Vector3 (0, -2.5f, 0);	
			m_lineStartPos.Add (m_temp);
		}
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			m_lineEndPos.Add (m_choiceBorder.transform.Find ("DivExpression").Find ("Divisor").gameObject);
		}
		m_isDrawLine = true;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_squareList [i].transform.position.x, "y", m_squareList [i].transform.position.y + 0.5f * m_squareWidth, "time", 0.5f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds(0.51f);
		m_isDrawLine = false;
		m_parent.SetActive (true);
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		iTween.ColorTo (m_choiceBorder.transform.Find ("DivExpression").Find ("Divisor").gameObject, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (m_choiceBorder.transform.Find ("DivExpression").Find ("Dividend").gameObject, iTween.Hash ("x", 0, "y", -2f, "time", 0.5f, "EaseType", "linear"));
		iTween.MoveTo (m_choiceBorder.transform.Find ("DivExpression").Find ("DividSign").gameObject, iTween.Hash ("x", -0.75f, "y", -2f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.51f);
		m_squareList [0].transform.position = new Vector3 (0, m_squareList [0].transform.position.y, 0);
		// Uses the same spreading as MultAnimation, with q in place of the multiplier:
		// m_diviendNum groups of q, drained from m_squareList1 one group at a time. The integer
		// division is exact, because InitGameVariables only creates exact divisions.
		for (int j = 0; j < m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]; j++) {
			m_squareList1 [j].transform.position = new Vector3 (m_squareList [0].transform.position.x + j * (m_squareWidth + 0.05f), m_squareList1 [j].transform.position.y, 0f); 
		}
		for (int j = 0; j < m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]; j++) {
			m_squareList1.Remove (m_squareList1 [0]);
		}
		for (int i = 0; i < m_diviendNum [m_currentTest] - 1; i++) {
			for (int j = 0; j < m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]; j++) {

				if (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] % 2 != 0) {
					m_squareList1 [j].transform.position = new Vector3 (m_squareList [j].transform.position.x + (i + 1) * (m_squareWidth + 0.05f) * (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) + 0.5f * (i + 1), m_squareList1 [j].transform.position.y, 0f);
				} else {
					if (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] == 2) {
						m_squareList1 [j].transform.position = new Vector3 (m_squareList [j].transform.position.x + (i + 1) * (m_squareWidth + 0.05f) * (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) + 0.5f * (i + 1), m_squareList1 [j].transform.position.y, 0f);
					} else {
						m_squareList1 [j].transform.position = new Vector3 (m_squareList [j].transform.position.x + (i + 1) * (m_squareWidth + 0.05f) * (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) + 0.5f * (i + 1), m_squareList1 [j].transform.position.y, 0f);
					} 
				}
			}
			for (int j = 0; j < m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]; j++) {
				m_squareList1.Remove (m_squareList1 [0]);
			}
		}
		float m_length = m_squareList [m_squareList.Count - 1].transform.position.x;
		m_parent.transform.position = new Vector3 (-m_length / 2, 0f, 0f);
		for (int i = 0; i < m_squareList.Count; i++) {
			if (i % (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) == 0) {
				m_squareList [i].transform.Find ("0").gameObject.SetActive (true);
				m_squareList [i].transform.Find ("1").gameObject.SetActive (true);
				if (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] == 1) {
					m_squareList [i].transform.Find ("2").gameObject.SetActive (true);
					m_squareList [i].transform.Find ("1").gameObject.SetActive (true);
				}
			} else if (i % (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) == (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] - 1)) {
				m_squareList [i].transform.Find ("2").gameObject.SetActive (true);
				m_squareList [i].transform.Find ("1").gameObject.SetActive (true);
			} else {
				m_squareList [i].transform.Find ("1").gameObject.SetActive (true);
			}
		}
		m_isDrawLine = true;
		for (int i = 0; i < m_squareList.Count; i++) {
			if (i % (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) == 0) {
				GameObject m_temp = new GameObject (i.ToString());
				m_temp.transform.position = new Vector3 (0, -3.52f, 0);	
				m_lineStartPos.Add (m_temp);
				m_temp.transform.SetParent (m_squareList [i].transform);
			}
		}
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			m_lineEndPos.Add (m_choiceBorder.transform.Find ("DivExpression").Find ("Dividend").gameObject);
		}

		// Moves each group's anchor, in local x, to half the distance between the group's first
		// and q-th squares, so its line to Dividend starts near the middle of the group.
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			m_lineStartPos[i].transform.localPosition = new Vector3 (0 + (m_squareList[m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] - 1].transform.position.x - m_squareList[0].transform.position.x) * 0.5f, m_lineStartPos[i].transform.localPosition.y, 0);
		}

		// Creates q hidden squares laid out as one centered row. They are never shown and serve
		// only as target positions.
		for (int i = 0; i < m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]; i++) {
			m_square = Instantiate (m_squarePrefab);
			m_square.name = i.ToString();
			if (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] % 2 == 0) {
				m_square.transform.position = new Vector3(-(m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) / 2 * (m_squareWidth + 0.05f) + 0.375f + i * (m_squareWidth + 0.05f), -4f, 0f);
			} else if (i > (m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest]) / 2) {
				m_square.transform.position = new Vector3((i - m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] / 2) * (m_squareWidth + 0.05f), -4f, 0f);
			} else if (i < m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] / 2) {
				m_square.transform.position = new Vector3((i - m_divisorNum[m_currentTest] / m_diviendNum[m_currentTest] / 2) * (m_squareWidth + 0.05f), -4f, 0f);
			} else {
				m_square.transform.position = new Vector3(0, -4f, 0f);
			}
			m_squareList2.Add(m_square);
			m_square.SetActive(false);
		}

		yield return new WaitForSeconds (0.5f);

		// Every square whose index j satisfies j % q == i goes to target i, so the groups collapse
		// into q stacks, one per item of a share.
		for (int i = 0; i < m_squareList2.Count; i++) {
			for (int j = 0; j < m_squareList.Count; j++) {
				if (j % (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) == i) {
					iTween.MoveTo (m_squareList [j], iTween.Hash ("position", m_squareList2 [i].transform.position, "time", 0.5f, "EaseType", "linear"));
				}
			}
		}

		yield return new WaitForSeconds(0.51f);
		for (int i = 0; i < m_squareList.Count; i++) {
			if (i % (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) == 0) {
				m_squareList [i].transform.Find ("0").gameObject.SetActive (false);
				m_squareList [i].transform.Find ("1").gameObject.SetActive (false);
				if (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] == 1) {
					m_squareList [i].transform.Find ("2").gameObject.SetActive (false);
					m_squareList [i].transform.Find ("1").gameObject.SetActive (false);
				}
			} else if (i % (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) == (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] - 1)) {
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

		// Stack i moves to Left/Pos i, and every square is reparented under Left, so the Left
		// motion below carries them along.
		for (int i = 0; i < m_squareList2.Count; i++) {
			for (int j = 0; j < m_squareList.Count; j++) {
				if (j % (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest]) == i) {
					iTween.MoveTo (m_squareList [j], iTween.Hash ("position", m_choiceBorder.transform.Find ("Left").Find("Pos"+i).position , "time", 0.5f, "EaseType", "linear"));
				}
				m_squareList [j].transform.SetParent (m_choiceBorder.transform.Find ("Left"));
			}
		}
		yield return new WaitForSeconds (0.55f);

		// Compares q with m_choiceNum + 1. Left, holding q items, and Right, holding the pick,
		// move as in MultAnimation.
		if (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] == m_choiceNum + 1) {
			m_currentTestIsCorrect = true;
			Finish ();
		} else if (m_divisorNum [m_currentTest] / m_diviendNum [m_currentTest] > m_choiceNum + 1){
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo (m_choiceBorder.transform.Find ("Left").gameObject, iTween.Hash ("y", -4f, "time", 0.8f, "EaseType", "linear"));
			iTween.MoveTo (m_choiceBorder.transform.Find ("Right").gameObject, iTween.Hash ("y", 1f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.81f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (-4.89f, 0f, 0f);
			Finish ();
		} else {
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo (m_choiceBorder.transform.Find ("Right").gameObject, iTween.Hash ("y", -4f, "time", 0.8f, "EaseType", "linear"));
			iTween.MoveTo (m_choiceBorder.transform.Find ("Left").gameObject, iTween.Hash ("y", 1f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.81f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (1.1f, 0f, 0f);
			Finish ();
		}
	}

	private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd){
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for (int i = 0; i < tempStart.Count; i++) {
			linePoints[0] = new Vector2 (tempStart[i].transform.position.x, tempStart[i].transform.position.y);
			linePoints[1] = new Vector2 (tempEnd[i].transform.position.x, tempEnd[i].transform.position.y - 0.5f);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(Color.white);
			line.Draw();
			ListLines.Add(line); 
		}
		// Once the canvas named VectorCanvas exists, the first pass switches it to world space
		// with sorting order 15; after that, the order check skips this block.
		if(GameObject.Find ("VectorCanvas") && GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder < 15){
			GameObject m_line = GameObject.Find ("VectorCanvas");
			m_line.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			m_line.GetComponent<Canvas> ().sortingOrder = 15;
		}
	}

}
