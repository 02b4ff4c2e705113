/*
 * Runs a series of place-value tests in which the player adds yellow pieces to a row of brown
 * pieces so that exactly ten fill a balloon frame. Depending on the level, the pieces are unit
 * squares, bars worth ten, or thousand-mode squares worth a hundred; level 3 picks one of these
 * per test from m_randomNum. Start loads the prefabs and fonts, draws the values for all tests,
 * and builds the scene. MouseActions previews a choice on hover, or on the first touch on a
 * tablet, where the confirm button then commits it. A commit fades the separator, plays
 * RotateBrownSquare in thousand mode, and hands off to MoveBrownSquare, which judges the total,
 * animates the outcome and calls Finish. m_duringAnimation is set on commit and cleared only by
 * NewTest, which destroys the scene and rebuilds it from the values at m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlaceValueIntroToBuildingManager : SectionManager {
	
	//Variables for each section
	//Should define variables required in the game
	//Create prefab variable
	private Sprite m_bgPrefab;
	private GameObject m_brownSquare,m_plus,m_choiceSquare,m_sepLine,m_yellowSquare,m_rightBalloon;
	/// <summary>
	/// m_iosClick holds the outline or zero button touched first on a tablet until the confirm
	/// button commits it. m_parent groups the choice, yellow and brown pieces and the error
	/// outlines, so one Destroy in NewTest removes them all. m_errorSquare only holds the outline
	/// currently being set up.
	/// </summary>
	private GameObject m_parent,m_zeroButton,m_iosClick,m_errorSquare;
	private GameObject m_brownBar,m_yellowBar,m_choiceBar;
	private GameObject m_bgForMenu;
	private GameObject m_thousandBrownSquare,m_thousandYellowSquare,m_choiceThousandSquare;

	/// <summary>
	/// Prefabs are loaded once from the asset bundle. LoadFont edits several of them in place, so
	/// every later Instantiate inherits the font.
	/// </summary>
	private GameObject m_brownSquarePrefab,m_plusPrefab,m_choiceSquarePrefab,m_sepLinePrefab,m_yellowSquarePrefab,m_rightBalloonPrefab;
	private GameObject m_zeroButtonPrefab;
	private GameObject m_brownBarPrefab,m_yellowBarPrefab,m_choiceBarPrefab;
	private GameObject m_bgForMenuPrefab;
	private GameObject m_thousandBrownSquarePrefab,m_thousandYellowSquarePrefab,m_choiceThousandSquarePrefab;

	//Create game stats variables
	private int m_currentTest, m_maxTest = 7;
	/// <summary>
	/// Set when the player commits an answer and cleared only at the end of NewTest; while it is
	/// set, MouseActions ignores every event.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Holds the result of the last judged attempt for Finish. MoveBrownSquare sets it true only
	/// when the total is exactly ten.
	/// </summary>
	private bool m_currentTestIsCorrect = true;
	/// <summary>
	/// For level 3, m_randomNum[m_currentTest] % 3 picks the layout: 0 gives squares, 1 gives bars
	/// and 2 gives thousand squares. Values 0 to 9 give four, three and three chances respectively.
	/// </summary>
	private int m_currentLevel;		//0: ten square, 1: hundred square, 2: thousand square, 3: mixed
	/// <summary>
	/// These are the step between neighbouring pieces. Both come from the choice square prefab's
	/// bounds: the width for squares and the height for bars.
	/// </summary>
	private float m_squareWidth,m_barHeight;
	/// <summary>
	/// Per-test values: m_brownNum is the count of brown pieces (1 to 10), and m_randomNum (0 to 9)
	/// chooses the layout in level 3.
	/// </summary>
	private int[] m_brownNum, m_randomNum;

	/// <summary>
	/// Holds the ten outline targets in build order; outline i stands for i + 1 yellow pieces.
	/// </summary>
	private List<GameObject> m_choiceList = new List<GameObject>();
	/// <summary>
	/// Yellow pieces parallel to m_choiceList by index, hidden until previewed or selected.
	/// </summary>
	private List<GameObject> m_yellowList = new List<GameObject>();
	private List<GameObject> m_brownList = new List<GameObject>();
	/// <summary>
	/// Holds the pieces that go into the balloon, with the selected yellows first and the browns
	/// after them, so Count is the player's total.
	/// </summary>
	private List<GameObject> m_sumList = new List<GameObject>();
	/// <summary>
	/// Holds red outline copies added for each empty place when the total is under ten. They are
	/// parented to m_parent.
	/// </summary>
	private List<GameObject> m_errorList = new List<GameObject>();

	/// <summary>
	/// Order matters here: LoadFont edits prefabs that LoadAssetBundle fetched, and
	/// InitGameVariables measures a prefab and fills the arrays that BuildSectionUI reads at
	/// m_currentTest.
	/// </summary>
	void Start () {
		BuildCommonUI ();
		LoadAssetBundle ();
		LoadFont ();
		InitGameVariables ();

		//Set current test to 0 for the first test
		m_currentTest = 0;
		//Build section UI
		BuildSectionUI ();
	}

	void Update () {}

	/// <summary>
	/// Fetches the background sprite and every prefab by name from p_assetBundle. LoadFont,
	/// InitGameVariables and BuildSectionUI all dereference these, so a name missing from the
	/// bundle fails at its first use.
	/// </summary>
	protected override void LoadAssetBundle () {
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite> ("Bg_section1");
		m_brownSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BrownSquare");
		m_plusPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Plus");
		m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceSquare");
		m_sepLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_SepLine");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_YellowSquare");
		m_rightBalloonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_RightBalloon");
		m_zeroButtonPrefab = p_assetBundle.LoadAsset<GameObject>("zeroButton");
		m_brownBarPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_BrownBar");
		m_yellowBarPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_YellowBAR");
		m_choiceBarPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_ChoiceBar");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
		m_thousandBrownSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_ThousandBrownSquare");
		m_thousandYellowSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_ThousandYellowSquare");
		m_choiceThousandSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_ChoiceThousandSquare");
	}

	/// <summary>
	/// Points each TextMesh label on the prefabs at the shared Chinese font and gives its
	/// MeshRenderer that font's material, since a TextMesh draws its glyphs through that material.
	/// Because the prefab assets themselves change, this only has to run once, before any instance
	/// is made.
	/// </summary>
	protected void LoadFont(){
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
		m_yellowSquarePrefab.transform.Find ("ShowNumBg/Num").GetComponent<TextMesh> ().font = chineseFont;
		m_yellowSquarePrefab.transform.Find ("ShowNumBg/Num").GetComponent<MeshRenderer> ().material = chineseFont.material;

		m_brownBarPrefab.transform.Find ("ShowNumBg/Num").GetComponent<TextMesh> ().font = chineseFont;
		m_brownBarPrefab.transform.Find ("ShowNumBg/Num").GetComponent<MeshRenderer> ().material = chineseFont.material;

		m_brownSquarePrefab.transform.Find ("ShowNumBg/Num").GetComponent<TextMesh> ().font = chineseFont;
		m_brownSquarePrefab.transform.Find ("ShowNumBg/Num").GetComponent<MeshRenderer> ().material = chineseFont.material;

		m_yellowBarPrefab.transform.Find ("ShowNumBg/Num").GetComponent<TextMesh> ().font = chineseFont;
		m_yellowBarPrefab.transform.Find ("ShowNumBg/Num").GetComponent<MeshRenderer> ().material = chineseFont.material;

		m_thousandYellowSquarePrefab.transform.Find ("ShowNumBg/Num").GetComponent<TextMesh> ().font = chineseFont;
		m_thousandYellowSquarePrefab.transform.Find ("ShowNumBg/Num").GetComponent<MeshRenderer> ().material = chineseFont.material;

		m_thousandBrownSquarePrefab.transform.Find ("ShowNumBg/Num").GetComponent<TextMesh> ().font = chineseFont;
		m_thousandBrownSquarePrefab.transform.Find ("ShowNumBg/Num").GetComponent<MeshRenderer> ().material = chineseFont.material;

		m_rightBalloonPrefab.transform.Find ("Num").GetComponent<TextMesh> ().font = chineseFont;
		m_rightBalloonPrefab.transform.Find ("Num").GetComponent<MeshRenderer> ().material = chineseFont.material;

		m_rightBalloonPrefab.transform.Find ("TenNum").GetComponent<TextMesh> ().font = chineseFont;
		m_rightBalloonPrefab.transform.Find ("TenNum").GetComponent<MeshRenderer> ().material = chineseFont.material;

		m_rightBalloonPrefab.transform.Find ("ThousandNum").GetComponent<TextMesh> ().font = chineseFont;
		m_rightBalloonPrefab.transform.Find ("ThousandNum").GetComponent<MeshRenderer> ().material = chineseFont.material;

		m_zeroButtonPrefab.transform.Find ("ShowNum/Num").GetComponent<TextMesh> ().font = chineseFont;
		m_zeroButtonPrefab.transform.Find ("ShowNum/Num").GetComponent<MeshRenderer> ().material = chineseFont.material;

		m_plusPrefab.GetComponent<TextMesh> ().font = chineseFont;
		m_plusPrefab.GetComponent<MeshRenderer> ().material = chineseFont.material;
	}

	/// <summary>
	/// Reads the level, derives the layout steps, and draws the values for every test up front.
	/// NewTest does not call this again, so a rebuilt test reuses its values.
	/// </summary>
	protected override void InitGameVariables () {

		m_currentLevel = GameController.Instance.currentLevel;

		// Subtracting 0.13 from the size makes neighbouring pieces overlap slightly; a prefab 1.0
		// wide gives a step of 0.87.
		m_squareWidth = m_choiceSquarePrefab.GetComponent<Renderer> ().bounds.size.x-0.13f;
		m_barHeight = m_choiceSquarePrefab.GetComponent<Renderer> ().bounds.size.y-0.13f;

		//Random Number
		m_brownNum = new int[m_maxTest];
		m_randomNum = new int[m_maxTest];
		// Random.Range with int arguments excludes its upper bound, so brown counts run from 1 to
		// 10 and m_randomNum runs from 0 to 9.
		for (int i = 0; i < m_maxTest; i++) {
			m_brownNum [i] = Random.Range (1, 11);
			m_randomNum [i] = Random.Range(0,10);
			//避免重复
			if (i != 0 && m_brownNum [i] == m_brownNum [i - 1]) {
				// When a brown count equals the previous test's count, i-- makes the loop redraw
				// both values for this slot. Only back-to-back repeats are avoided, so 4, 7, 4 can
				// still occur.
				i--;
			}
		}
	}

	/// <summary>
	/// Builds one test's scene from the values at m_currentTest. Start calls it, and NewTest calls
	/// it after destroying the previous scene, so every object it creates must be reachable from
	/// the roots that NewTest destroys.
	/// </summary>
	protected override void BuildSectionUI () {

		ChangeiOSConfirmButton (false);
		GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;

		m_bgForMenu = Instantiate (m_bgForMenuPrefab);
		m_bgForMenu.name = "BgForMenu";
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.4f, 0f);

		//Build plus buttom
		m_plus = Instantiate(m_plusPrefab);
		m_plus.name = "Plus";
		m_plus.transform.position = new Vector3(-4f,0f,0f);
		// Acts as the container for all pieces, so NewTest can remove them with a single Destroy.
		m_parent = new GameObject ("Parent");

		//Build yellowSquare
		for (int i = 0; i < 10; i++) {
			// Builds ten choice and yellow pairs in one of three layouts. Sorting orders
			// interleave, with choice at 2i+1 and yellow at 2i+2 (i = 3 gives 7 and 8), so each
			// yellow covers its own outline and later pairs cover earlier ones.
			if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 0)) {
				m_choiceSquare = Instantiate (m_choiceSquarePrefab);
				m_choiceSquare.name = i.ToString ();
				// Squares run left to right from x -5.5 at y -2.
				m_choiceSquare.transform.position = new Vector3 (i * m_squareWidth - 5.5f, -2f, 0f);
				m_choiceSquare.GetComponent<SpriteRenderer> ().sortingOrder = i*2+1;
				m_choiceList.Add (m_choiceSquare);
				m_choiceSquare.transform.SetParent (m_parent.transform);

				m_yellowSquare = Instantiate (m_yellowSquarePrefab);
				m_yellowSquare.name = "YellowSquare"+ i.ToString ();
				m_yellowSquare.transform.position = new Vector3 (i * m_squareWidth - 5.5f, -2f, 0f);
				m_yellowSquare.GetComponent<SpriteRenderer> ().sortingOrder = i*2+1+1;
				m_yellowSquare.SetActive (false);
				m_yellowList.Add (m_yellowSquare);
				m_yellowSquare.transform.SetParent (m_parent.transform);
			} 

			else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 1)) {
				m_choiceBar = Instantiate (m_choiceBarPrefab);
				m_choiceBar.name = i.ToString ();
				// Bars stack upward from y -4 at x -2, one m_barHeight apart.
				m_choiceBar.transform.position = new Vector3 (-2f, i * m_barHeight - 4f, 0f);
				m_choiceBar.GetComponent<SpriteRenderer> ().sortingOrder = i*2+1;
				m_choiceList.Add (m_choiceBar);
				m_choiceBar.transform.SetParent (m_parent.transform);

				m_yellowBar = Instantiate (m_yellowBarPrefab);
				m_yellowBar.name = "YellowSquare"+ i.ToString ();
				m_yellowBar.transform.position = new Vector3 (-2f, i * m_barHeight - 4f, 0f);
				m_yellowBar.GetComponent<SpriteRenderer> ().sortingOrder = i*2+1+1;
				m_yellowBar.SetActive (false);
				m_yellowList.Add (m_yellowBar);
				m_yellowBar.transform.SetParent (m_parent.transform);
			}

			else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 2)) {
				m_choiceThousandSquare = Instantiate (m_choiceThousandSquarePrefab);
				m_choiceThousandSquare.name = i.ToString ();
				m_choiceThousandSquare.transform.position = new Vector3 (i * m_squareWidth - 4.5f, -2.75f, 0f);
				m_choiceThousandSquare.GetComponent<SpriteRenderer> ().sortingOrder = i*2+1;
				m_choiceList.Add (m_choiceThousandSquare);
				m_choiceThousandSquare.transform.SetParent (m_parent.transform);
				// Only the last thousand outline, index 9, keeps its PolygonCollider2D. Destroy
				// takes effect at the end of the frame.
				if (i < 9) {
					Destroy (m_choiceThousandSquare.GetComponent<PolygonCollider2D>());
				}

				m_thousandYellowSquare = Instantiate (m_thousandYellowSquarePrefab);
				m_thousandYellowSquare.name = "ThousandYellowSquare"+ i.ToString ();
				m_thousandYellowSquare.transform.position = new Vector3 (i * m_squareWidth - 4.5f, -2.75f, 0f);
				m_thousandYellowSquare.GetComponent<SpriteRenderer> ().sortingOrder = i*2+1+1;
				m_thousandYellowSquare.SetActive (false);
				m_yellowList.Add (m_thousandYellowSquare);
				m_thousandYellowSquare.transform.SetParent (m_parent.transform);
			}
		}

		//Build brownSquare
		if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 0)) {
			// Builds m_brownNum[m_currentTest] brown squares in the upper row, each ordered above
			// the one before (i + 1). Only the last shows a label with the count, so 4 squares
			// show 4.
			for (int i = 0; i < m_brownNum [m_currentTest]; i++) {
				m_brownSquare = Instantiate (m_brownSquarePrefab);
				m_brownSquare.name = "BrowSquare" + i.ToString ();
				m_brownSquare.transform.position = new Vector3 (i * m_squareWidth - 5.5f, 2f, 0f);
				m_brownSquare.GetComponent<SpriteRenderer> ().sortingOrder = i + 1;
				m_brownList.Add (m_brownSquare);
				m_brownSquare.transform.SetParent (m_parent.transform);

				if (i == m_brownNum [m_currentTest] - 1) {
					m_brownSquare.transform.Find ("ShowNumBg").gameObject.SetActive (true);
					m_brownSquare.transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = (i+1).ToString();
				}
			}
		} 
		else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 1)) {
			for (int i = 0; i < m_brownNum [m_currentTest]; i++) {
				m_brownBar = Instantiate (m_brownBarPrefab);
				m_brownBar.name = "BrowSquare" + i.ToString ();
				m_brownBar.transform.position = new Vector3 (-6f, i * m_barHeight + 1f, 0f);
				m_brownBar.GetComponent<SpriteRenderer> ().sortingOrder = i + 1;
				m_brownList.Add (m_brownBar);
				m_brownBar.transform.SetParent (m_parent.transform);

				if (i == m_brownNum [m_currentTest] - 1) {
					m_brownBar.transform.Find ("ShowNumBg").gameObject.SetActive (true);
					m_brownBar.transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().fontSize = 60;
					// Each bar is worth ten, so 4 bars show 40.
					m_brownBar.transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = ((i+1)*10).ToString();
				}
			}
		}
		else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 2)) {
			for (int i = 0; i < m_brownNum [m_currentTest]; i++) {
				m_thousandBrownSquare = Instantiate (m_thousandBrownSquarePrefab);
				m_thousandBrownSquare.name = "ThousandBrownSquare" + i.ToString ();
				m_thousandBrownSquare.transform.position = new Vector3 (-6f + i * m_squareWidth, 2.75f, 0f);
				// Thousand pieces order their Rotate child in reverse: with 3 pieces the orders
				// are 4, 3 and 2, so the leftmost draws on top until RotateBrownSquare reorders
				// them.
				m_thousandBrownSquare.transform.Find ("Rotate").GetComponent<SpriteRenderer> ().sortingOrder = m_brownNum [m_currentTest] - i+1;
				m_brownList.Add (m_thousandBrownSquare);
				m_thousandBrownSquare.transform.SetParent (m_parent.transform);

				if (i == m_brownNum [m_currentTest] - 1) {
					m_thousandBrownSquare.transform.Find ("ShowNumBg").gameObject.SetActive (true);
					m_thousandBrownSquare.transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().fontSize = 50;
					// Each thousand piece is worth a hundred, so 4 pieces show 400.
					m_thousandBrownSquare.transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = ((i+1)*100).ToString();
				}
			}
		}
		//Build sepLine
		m_sepLine = Instantiate (m_sepLinePrefab);
		m_sepLine.name = "SepLine";

		//Build rightBalloon
		m_rightBalloon = Instantiate (m_rightBalloonPrefab);
		m_rightBalloon.name = "RightBalloon";
		// Swaps the balloon's frame and label to match the layout; for squares the prefab's own
		// setup is used as it stands.
		if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 1)) {
			m_rightBalloon.transform.Find ("HundredSquare").gameObject.SetActive (true);
			m_rightBalloon.transform.Find ("TenNum").gameObject.SetActive (true);
			m_rightBalloon.transform.Find ("TenSquare").gameObject.SetActive (false);
			m_rightBalloon.transform.Find ("Num").gameObject.SetActive (false);
		}
		else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 2)) {
			m_rightBalloon.transform.Find ("ThousandSquare").gameObject.SetActive (true);
			m_rightBalloon.transform.Find ("ThousandNum").gameObject.SetActive (true);
			m_rightBalloon.transform.Find ("ThousandLine").gameObject.SetActive (true);
			m_rightBalloon.transform.Find ("Line").gameObject.SetActive (false);
			m_rightBalloon.transform.Find ("TenSquare").gameObject.SetActive (false);
			m_rightBalloon.transform.Find ("Num").gameObject.SetActive (false);
			// The thousand frame also sits 0.5 higher.
			m_rightBalloon.transform.position = new Vector3 (m_rightBalloon.transform.position.x, m_rightBalloon.transform.position.y+0.5f, 0f);
		}

		//Build zeroButton
		m_zeroButton = Instantiate (m_zeroButtonPrefab);
		m_zeroButton.name = "ZeroButton";
		// The zero button sits just before the first outline: left of it for squares, below it for
		// bars, and left and down for thousand squares.
		if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 0)) {
			m_zeroButton.transform.position = new Vector3 (m_choiceList [0].transform.position.x-0.6f, m_choiceList [0].transform.position.y, 0f);
		} else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 1)) {
			m_zeroButton.transform.position = new Vector3 (m_choiceList [0].transform.position.x, m_choiceList [0].transform.position.y-0.6f, 0f);
		} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 2)) {
			m_zeroButton.transform.position = new Vector3 (m_choiceList [0].transform.position.x-1.5f, m_choiceList [0].transform.position.y-0.5f, 0f);
		}
	}

	/// <summary>
	/// Handles pointer events from the scene. On desktop, hovering previews a choice, leaving hides
	/// it and clicking commits it. On a tablet, the first touch (an "enter") previews and stores
	/// the target in m_iosClick, and the confirm button commits it. A commit hides the choices,
	/// records the selected yellows in m_sumList, and starts the animation chain that ends in
	/// MoveBrownSquare.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString) {
		
		//Always add the following line at the start
		if (m_duringAnimation)
			return;

		//Only the first part handles player blocking (so the player still gets blocked if something happened earlier than this part)
		base.MouseActions (sender, eventString);
		if (p_blocked)
			return;

		// Redo rebuilds the test at once; the code below still runs but matches nothing, because
		// p_redo is neither an outline nor the zero button.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}


		// Index i serves both lists: outline i and yellows 0 to i mean i + 1 yellow pieces.
		for(int i=0; i<m_choiceList.Count; i++){
			//滑鼠移到這個Square上
			if (sender == m_choiceList [i] && eventString == "enter") {

				// A tablet selection that is still pending is cleared first, so the new preview
				// does not stack on the old one.
				if (m_iosClick) {
					for (int j = 0; j < m_yellowList.Count; j++) {
						m_yellowList [j].SetActive (false);
						m_yellowList [j].transform.Find ("ShowNumBg").gameObject.SetActive (false);
					}
					m_zeroButton.transform.Find ("Button").gameObject.SetActive (false);
					m_zeroButton.transform.Find ("ShowNum").gameObject.SetActive (false);
				}

				// The preview shows yellows 0 to i and a label on the i-th yellow, valued i + 1,
				// (i + 1) × 10 or (i + 1) × 100 depending on the layout; outline 4 in bar mode
				// shows 50.
				for (int j = 0; j <= i; j++) {
					m_yellowList [j].SetActive (true);
				}
				m_yellowList [i].transform.Find ("ShowNumBg").gameObject.SetActive (true);
				if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 0)) {
					m_yellowList [i].transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = (i + 1).ToString();
				}
				else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 1)) {
					m_yellowList [i].transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = ((i + 1)*10).ToString();
					m_yellowList [i].transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().fontSize = 60;
				}
				else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[m_currentTest] % 3 == 2)) {
					m_yellowList [i].transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = ((i + 1)*100).ToString();
					m_yellowList [i].transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().fontSize = 50;
				}

				// Raises the label above its yellow piece: the background goes to order + 1, and
				// the text goes to order + 2 through a fresh SetSortingOrder component.
				m_yellowList [i].transform.Find ("ShowNumBg").GetComponent<SpriteRenderer> ().sortingOrder = m_yellowList [i].GetComponent<SpriteRenderer> ().sortingOrder+1;
				Destroy (m_yellowList [i].transform.Find ("ShowNumBg").Find ("Num").GetComponent<SetSortingOrder> ());
				m_yellowList [i].transform.Find ("ShowNumBg").Find ("Num").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = m_yellowList [i].GetComponent<SpriteRenderer> ().sortingOrder + 2;

				// On a tablet, this touch only previews; the confirm button appears and m_iosClick
				// remembers which outline it will commit.
				if (ResourceManager.Instance.isTablet) {
					ChangeiOSConfirmButton (true);
					m_iosClick = sender;
				}
			}

			//滑鼠移出這個Square
			if (sender == m_choiceList [i] && eventString == "exit" && !ResourceManager.Instance.isTablet) {
				for (int j = 0; j <= i; j++) {
					m_yellowList [j].SetActive (false);
				}
				m_yellowList [i].transform.Find ("ShowNumBg").gameObject.SetActive (false);
			}

			//滑鼠按下這個Square
			if ((sender == m_choiceList [i] && eventString == "down" && !ResourceManager.Instance.isTablet) || 
				(sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_choiceList[i] && ResourceManager.Instance.isTablet)) {

				// Handles a commit, which is either a desktop click on this outline or the tablet
				// confirm button while this outline is pending. On a tablet, the pending outline
				// becomes the sender and m_iosClick is cleared, which also keeps the zero-button
				// branch below from acting on the same press.
				if (ResourceManager.Instance.isTablet) {
					ChangeiOSConfirmButton (false);
					sender = m_iosClick;
					m_iosClick = null;
				}

				// Locks input, hides the zero button, both labels and every outline, then records
				// the i + 1 selected yellows as the start of m_sumList.
				m_duringAnimation = true;
				m_zeroButton.SetActive (false);
				m_yellowList [i].transform.Find ("ShowNumBg").gameObject.SetActive (false);
				// The last brown piece carries the total label, so its index is the brown count
				// minus one.
				m_brownList [m_brownNum [m_currentTest] - 1].transform.Find ("ShowNumBg").gameObject.SetActive (false);

				for (int j = 0; j < m_choiceList.Count; j++) {
					m_choiceList [j].SetActive (false);
				}
				for (int j = 0; j <= i; j++) {
					m_sumList.Add (m_yellowList [j]);
				}

				// For squares and bars, this fades the separator and plus sign over 0.5 s, and
				// iTween then calls MoveBrownSquare on this object with i + 1, the yellow count.
				// Thousand squares first play RotateBrownSquare, which passes i + 1 on the same
				// way.
				if (m_currentLevel < 2 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 0 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 1))) {
					iTween.ColorTo (m_sepLine, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "MoveBrownSquare", "oncompletetarget", gameObject, "oncompleteparams", i+1));
					iTween.ColorTo (m_plus, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));
				}
				else {			//千階
					StartCoroutine (RotateBrownSquare (i));
				}
			}
		}

		// The zero button answers that no yellow is needed. It follows the same preview and commit
		// rules as the outlines, but adds nothing to m_sumList.
		if (sender == m_zeroButton || sender == p_iOSConfirmButton) {
			// A tablet touch on the zero button first clears any pending preview, then highlights
			// the button and makes it the pending target.
			if (eventString == "enter" && sender != p_iOSConfirmButton) {
				if (m_iosClick) {
					sender.transform.Find ("Button").gameObject.SetActive (false);
					sender.transform.Find ("ShowNum").gameObject.SetActive (false);
					for (int j = 0; j < m_yellowList.Count; j++) {
						m_yellowList [j].SetActive (false);
						m_yellowList [j].transform.Find ("ShowNumBg").gameObject.SetActive (false);
					}
				}
				sender.transform.Find ("Button").gameObject.SetActive (true);
				sender.transform.Find ("ShowNum").gameObject.SetActive (true);

				if (ResourceManager.Instance.isTablet) {
					ChangeiOSConfirmButton (true);
					m_iosClick = sender;
				}
			}

			// Desktop only: moving off the zero button removes its highlight.
			if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
				sender.transform.Find ("Button").gameObject.SetActive (false);
				sender.transform.Find ("ShowNum").gameObject.SetActive (false);
			}

			// On a tablet this needs m_iosClick to still be set; after the outline loop above,
			// that means the zero button was the pending target.
			if (eventString == "down" && !ResourceManager.Instance.isTablet || 
				(ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_iosClick != null)) {
				m_duringAnimation = true;
				if (ResourceManager.Instance.isTablet) {
					ChangeiOSConfirmButton (false);
					sender = m_iosClick;
					m_iosClick = null;
				}
				m_zeroButton.SetActive (false);
				m_brownList [m_brownNum [m_currentTest] - 1].transform.Find ("ShowNumBg").gameObject.SetActive (false);
				for (int i = 0; i < m_choiceList.Count; i++) {
					m_choiceList [i].SetActive (false);
				}
				// Passes a yellow count of 0 to MoveBrownSquare. RotateBrownSquare gets -1 because
				// it adds one before passing the value on.
				if (m_currentLevel < 2 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 0 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 1))) {
					iTween.ColorTo (m_sepLine, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "MoveBrownSquare", "oncompletetarget", gameObject, "oncompleteparams", 0));
					iTween.ColorTo (m_plus, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));
				}
				else {
					StartCoroutine (RotateBrownSquare (-1));
				}
			}
		}
	}

	/// <summary>
	/// Destroys the scene roots along with everything parented under them, including pieces already
	/// moved into the balloon. It then empties the lists and rebuilds from the values at
	/// m_currentTest. Clearing m_duringAnimation after the rebuild reopens input only once the new
	/// scene exists.
	/// </summary>
	protected override void NewTest () {

		Destroy (m_parent);
		Destroy (m_plus);
		Destroy (m_sepLine);
		Destroy (m_zeroButton);
		Destroy (m_rightBalloon);
		Destroy (m_bgForMenu);

		m_brownList.Clear ();
		m_choiceList.Clear ();
		m_errorList.Clear ();
		m_sumList.Clear ();
		m_yellowList.Clear ();

		BuildSectionUI ();
		m_duringAnimation = false;
	}

	/// <summary>
	/// Forwards to the base implementation; Finish calls this one on a wrong attempt.
	/// </summary>
	private void UpdatePlayerOnFailure () {
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// Marks the attempt wrong and rebuilds the same test at once.
	/// </summary>
	private void RedoCurrentTest(){
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	//Notify GameController that this section is finished
	private void Finish () {
		//In Finish(), set the lowestScore (float) to display to players
		if (m_currentTestIsCorrect == true) {
			// Only a correct attempt advances m_currentTest, and the progress shown is tests
			// passed over m_maxTest, so the third success gives 3 / 7, about 0.43.
			m_currentTest = m_currentTest + 1;
			float finishPercentage = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (finishPercentage);
		} else {
			// A wrong attempt leaves m_currentTest unchanged, so the next build repeats the same
			// brown count and layout.
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure () {
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}

	//千階
	IEnumerator RotateBrownSquare(int m_para){
		// Plays a three-frame turn on every thousand piece: the Rotate sprite is hidden, then
		// frames 0, 1 and 2 are shown 0.095 s apart. Each frame is ordered i + 1, so the rightmost
		// piece now draws on top, reversing the order set at build time.
		for (int i = 0; i < m_brownList.Count; i++) {
			m_brownList [i].transform.Find ("Rotate").GetComponent<SpriteRenderer> ().enabled = false;
			m_brownList [i].transform.Find ("Rotate/0").gameObject.SetActive (true);
			m_brownList [i].transform.Find ("Rotate/0").GetComponent<SpriteRenderer>().sortingOrder = i+1;
		}
		yield return new WaitForSeconds (0.095f);
		for (int i = 0; i < m_brownList.Count; i++) {
			m_brownList [i].transform.Find ("Rotate/0").gameObject.SetActive(false);
			m_brownList [i].transform.Find ("Rotate/1").gameObject.SetActive(true);
			m_brownList [i].transform.Find ("Rotate/1").GetComponent<SpriteRenderer>().sortingOrder = i+1;
		}
		yield return new WaitForSeconds (0.095f);
		for (int i = 0; i < m_brownList.Count; i++) {
			m_brownList [i].transform.Find ("Rotate/1").gameObject.SetActive(false);
			m_brownList [i].transform.Find ("Rotate/2").gameObject.SetActive(true);
			m_brownList [i].transform.Find ("Rotate/2").GetComponent<SpriteRenderer>().sortingOrder = i+1;
		}
		// Copies the last frame onto a SpriteRenderer added to each piece's root, because
		// MoveBrownSquare and the balloon steps read the root SpriteRenderer of every summed piece
		// for sorting orders.
		for (int i = 0; i < m_brownList.Count; i++) {
			m_brownList [i].AddComponent<SpriteRenderer> ().sprite = m_brownList [i].transform.Find ("Rotate/2").GetComponent<SpriteRenderer> ().sprite;
			m_brownList [i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownList [i].transform.Find ("Rotate/2").GetComponent<SpriteRenderer> ().sortingOrder;
		}

		// m_para is the last selected outline index, or -1 for the zero button, so MoveBrownSquare
		// receives the yellow count.
		iTween.ColorTo (m_sepLine, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "MoveBrownSquare", "oncompletetarget", gameObject, "oncompleteparams", m_para+1));
		iTween.ColorTo (m_plus, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));
	}

	/// <summary>
	/// Finishes an attempt, where m_yellowNum is the number of yellows chosen (0 for the zero
	/// button), already at the front of m_sumList. It slides the browns into the row after the
	/// yellows, then compares m_sumList.Count with ten. Exactly ten fly away in the balloon and
	/// count as correct. More than ten load only the last ten and leave the rest behind. Fewer than
	/// ten flash red outlines at the empty places. Every path ends in Finish.
	/// </summary>
	IEnumerator MoveBrownSquare(int m_yellowNum){
		// Browns are appended after the yellows. When yellows exist, each brown is ordered above
		// the last yellow, so 3 yellows (last order 6) give browns the orders 7, 8 and 9.
		if (m_brownList.Count > 0 && m_brownList [0].activeSelf) {
			for (int i = 0; i < m_brownList.Count; i++) {
				m_sumList.Add (m_brownList [i]);

				if (m_yellowNum > 0) {
					m_brownList [i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowList [m_yellowNum - 1].GetComponent<SpriteRenderer> ().sortingOrder + 1 + i;
				}

				// Brown i moves to slot m_yellowNum + i of the outline row, rightward or upward
				// for bars, so 3 yellows and 4 browns fill slots 3 to 6. The 0.7 s wait covers the
				// 0.6 s move.
				if (m_currentLevel == 0 || m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 0 || m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 2)) {
					iTween.MoveTo (m_brownList [i], iTween.Hash ("x", m_choiceList [0].transform.position.x + (m_yellowNum + i) * m_squareWidth, "y", m_choiceList [0].transform.position.y, "time", 0.6f, "EaseType", "linear"));
				} else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 1)) {
					iTween.MoveTo (m_brownList [i], iTween.Hash ("x", m_choiceList [0].transform.position.x, "y", m_choiceList [0].transform.position.y + (m_yellowNum + i) * m_barHeight, "time", 0.6f, "EaseType", "linear"));
				}
			}
			yield return new WaitForSeconds (0.7f);
		}

		//Hide the balloon's number labels
		m_rightBalloon.transform.Find ("Num").gameObject.SetActive(false);
		m_rightBalloon.transform.Find ("TenNum").gameObject.SetActive(false);

		//如果總共有十個
		if (m_sumList.Count == 10) {
			for (int i = 0; i < m_sumList.Count; i++) {
				if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 0)) {
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("TenSquare").Find ("Pos").position.x + i * m_squareWidth, 
						"y", m_rightBalloon.transform.Find ("TenSquare").Find ("Pos").position.y, "time", 1f, "EaseType", "linear"));
				} else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 1)) {
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.x, 
						"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + i * m_barHeight, "time", 1f, "EaseType", "linear"));
				} 
				else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 2)) {
					// Thousand pieces are packed 0.01 tighter than their row spacing inside the
					// frame.
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("ThousandSquare").Find ("Pos0").position.x + i * (m_squareWidth-0.01f), 
						"y", m_rightBalloon.transform.Find ("ThousandSquare").Find ("Pos0").position.y, "time", 1f, "EaseType", "linear"));
				}
			}
			// Frame parts are drawn above the last summed piece, with the squares one order up and
			// the lines two, so the pieces appear inside the frame.
			m_rightBalloon.transform.Find ("Line/2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 2;
			m_rightBalloon.transform.Find ("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1;
			m_rightBalloon.transform.Find ("HundredSquare").GetComponent<SpriteRenderer> ().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1;
			m_rightBalloon.transform.Find ("ThousandSquare").GetComponent<SpriteRenderer> ().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1;
			m_rightBalloon.transform.Find ("ThousandLine/1").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 2;
			m_rightBalloon.transform.Find ("ThousandLine/2").GetComponent<SpriteRenderer> ().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 2;
			// The 1.05 s wait covers the 1 s move. Reparenting afterwards makes the pieces travel
			// with the balloon, and NewTest destroys them with it.
			yield return new WaitForSeconds (1.05f);
			for (int i = 0; i < m_sumList.Count; i++) {
				m_sumList [i].transform.SetParent (m_rightBalloon.transform);
			}
			//Balloon moves out of the screen
			iTween.MoveTo (m_rightBalloon, iTween.Hash ("y", 15, "time", 2f, "EaseType", "linear"));
			// Finish runs 0.5 s into the balloon's 2 s flight.
			yield return new WaitForSeconds (0.5f);

			m_currentTestIsCorrect = true;
			Finish ();
		}
		//如果總共超過十個
		else if (m_sumList.Count > 10) {
			// For more than ten, only the last ten go in: 7 yellows and 5 browns make 12, which
			// sends items 2 to 11 into slots 0 to 9 and leaves yellows 0 and 1 behind.
			for (int i = m_sumList.Count-10; i < m_sumList.Count; i++) {
				if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 0)) {
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("TenSquare").Find ("Pos").position.x + (i-(m_sumList.Count-10)) * m_squareWidth, 
						"y", m_rightBalloon.transform.Find ("TenSquare").Find ("Pos").position.y, "time", 1f, "EaseType", "linear"));
				} else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 1)) {
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.x, 
						"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (i-(m_sumList.Count-10)) * m_barHeight, "time", 1f, "EaseType", "linear"));
				} 
				else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 2)) {
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("ThousandSquare").Find ("Pos0").position.x + (i-(m_sumList.Count-10)) * (m_squareWidth-0.01f), 
						"y", m_rightBalloon.transform.Find ("ThousandSquare").Find ("Pos0").position.y, "time", 1f, "EaseType", "linear"));
				}
			}
			m_rightBalloon.transform.Find ("Line/2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 2;
			m_rightBalloon.transform.Find ("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1;
			m_rightBalloon.transform.Find ("HundredSquare").GetComponent<SpriteRenderer> ().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1;
			m_rightBalloon.transform.Find ("ThousandSquare").GetComponent<SpriteRenderer> ().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1;
			m_rightBalloon.transform.Find ("ThousandLine/1").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 2;
			m_rightBalloon.transform.Find ("ThousandLine/2").GetComponent<SpriteRenderer> ().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 2;
			yield return new WaitForSeconds (1.05f);
			for (int i = m_sumList.Count-10; i < m_sumList.Count; i++) {
				m_sumList [i].transform.SetParent (m_rightBalloon.transform);
			}
			//Balloon moves out of the screen
			iTween.MoveTo (m_rightBalloon, iTween.Hash ("y", 15, "time", 2f, "EaseType", "linear"));
			// Left-over squares drop to y -4.75, and left-over bars stack upward from there;
			// left-over thousand pieces stay where they are.
			if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 0)) {
				for (int i = 0; i < m_sumList.Count-10; i++) {
					iTween.MoveTo (m_sumList [i], iTween.Hash ("y", -4.75f, "time", 0.8f, "EaseType", "linear"));
				}
			} else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 1)) {
				for (int i = 0; i < m_sumList.Count-10; i++) {
					iTween.MoveTo (m_sumList [i], iTween.Hash ("y", -4.75f+i*m_barHeight, "time", 0.8f, "EaseType", "linear"));
				}
			}
			yield return new WaitForSeconds (0.8f);

			m_currentTestIsCorrect = false;
			// The player is drawn just behind the first left-over piece, and the beacon is placed
			// at that piece, shifted to its left edge by half a yellow bar's width in bar mode.
			p_player.GetComponent<SpriteRenderer> ().sortingOrder = m_sumList [0].GetComponent<SpriteRenderer> ().sortingOrder - 1;
			if (m_currentLevel == 0 || m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 0 || m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 2)) {
				p_beaconMiddle.transform.position = new Vector3 (m_sumList [0].transform.position.x+0.25f, 0f, 0f);
			} else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 1)) {
				p_beaconMiddle.transform.position = new Vector3 (m_sumList [0].transform.position.x - 0.5f * m_yellowBarPrefab.GetComponent<Renderer> ().bounds.size.x + 0.25f, 0f, 0f);
			}
			Finish ();
		} 
		//如果總共有不到十個
		else {
			// For fewer than ten, all pieces go in. After the move, one outline per empty place is
			// added beyond the last piece, so 6 pieces give 4 outlines at steps 1 to 4 past it.
			for (int i = 0; i < m_sumList.Count; i++) {
				if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 0)) {
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("TenSquare").Find ("Pos").position.x + i * m_squareWidth, 
						"y", m_rightBalloon.transform.Find ("TenSquare").Find ("Pos").position.y, "time", 1f, "EaseType", "linear"));
				} else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 1)) {
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.x, 
						"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + i * m_barHeight, "time", 1f, "EaseType", "linear"));
				} 
				else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 2)) {
					iTween.MoveTo (m_sumList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("ThousandSquare").Find ("Pos0").position.x + i * m_squareWidth, 
						"y", m_rightBalloon.transform.Find ("ThousandSquare").Find ("Pos0").position.y, "time", 1f, "EaseType", "linear"));
				}
			}
			m_rightBalloon.transform.Find ("Line/2").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 2;
			m_rightBalloon.transform.Find ("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1;
			m_rightBalloon.transform.Find ("HundredSquare").GetComponent<SpriteRenderer> ().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1;
			m_rightBalloon.transform.Find ("ThousandSquare").GetComponent<SpriteRenderer> ().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1;
			m_rightBalloon.transform.Find ("ThousandLine/1").GetComponent<SpriteRenderer>().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 2;
			m_rightBalloon.transform.Find ("ThousandLine/2").GetComponent<SpriteRenderer> ().sortingOrder = m_sumList[m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 2;
			yield return new WaitForSeconds (1.05f);
			for (int i = 0; i < 10-m_sumList.Count; i++) {
				//放大框
				if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 0)) {
					m_errorSquare = Instantiate (m_choiceSquarePrefab);
					m_errorSquare.name = i.ToString ();
					m_errorSquare.transform.position = new Vector3 (m_sumList [m_sumList.Count-1].transform.position.x + (i+1) * m_squareWidth, m_sumList [m_sumList.Count-1].transform.position.y, 0f);
					// These outlines are for display only, so their collider and OnMouseAction are
					// switched off or removed.
					m_errorSquare.GetComponent<BoxCollider2D> ().enabled = false;
					m_errorSquare.GetComponent<OnMouseAction> ().enabled = false;
				}
				else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 1)) {
					m_errorSquare = Instantiate (m_choiceBarPrefab);
					m_errorSquare.name = i.ToString ();
					m_errorSquare.transform.position = new Vector3 (m_sumList [m_sumList.Count-1].transform.position.x, m_sumList [m_sumList.Count-1].transform.position.y + (i+1) * m_barHeight, 0f);
					m_errorSquare.GetComponent<PolygonCollider2D> ().enabled = false;
					m_errorSquare.GetComponent<OnMouseAction> ().enabled = false;
				}
				else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 2)) {
					m_errorSquare = Instantiate (m_choiceThousandSquarePrefab);
					m_errorSquare.name = i.ToString ();
					m_errorSquare.transform.position = new Vector3 (m_sumList [m_sumList.Count-1].transform.position.x + (i+1) * (m_squareWidth-0.015f), m_sumList [m_sumList.Count-1].transform.position.y, 0f);
					Destroy (m_errorSquare.GetComponent<PolygonCollider2D> ());
					m_errorSquare.GetComponent<OnMouseAction> ().enabled = false;
				}
				// Each outline is ordered above the one before it and parented to m_parent, so it
				// stays behind when the balloon leaves and NewTest destroys it.
				m_errorSquare.GetComponent<SpriteRenderer> ().sortingOrder = m_sumList [m_sumList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + (i+1);
				m_errorSquare.transform.SetParent (m_parent.transform);
				m_errorList.Add (m_errorSquare);
			}
			// m_errorList has at least one entry here because the count is under ten, so the frame
			// is raised above the last outline.
			m_rightBalloon.transform.Find ("Line/2").GetComponent<SpriteRenderer>().sortingOrder = m_errorList[m_errorList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 2;
			m_rightBalloon.transform.Find ("TenSquare").GetComponent<SpriteRenderer>().sortingOrder = m_errorList[m_errorList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1;
			m_rightBalloon.transform.Find ("HundredSquare").GetComponent<SpriteRenderer> ().sortingOrder = m_errorList[m_errorList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1;
			m_rightBalloon.transform.Find ("ThousandSquare").GetComponent<SpriteRenderer> ().sortingOrder = m_errorList[m_errorList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1;
			m_rightBalloon.transform.Find ("ThousandLine/1").GetComponent<SpriteRenderer>().sortingOrder = m_errorList[m_errorList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 2;
			m_rightBalloon.transform.Find ("ThousandLine/2").GetComponent<SpriteRenderer> ().sortingOrder = m_errorList[m_errorList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 2;
			yield return new WaitForSeconds (0.3f);
			//閃紅
			for (int i = 0; i < m_errorList.Count; i++) {
				m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.red;
			}
			// Any PolygonCollider2D still found on a thousand outline is disabled; the null check
			// covers colliders already destroyed earlier in this method.
			if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 2)) {
				for (int i = 0; i < m_errorList.Count; i++) {
					PolygonCollider2D errorCollider = m_errorList [i].GetComponent<PolygonCollider2D> ();
					if (errorCollider != null) {
						errorCollider.enabled = false;
					}
				}
			}
			yield return new WaitForSeconds (0.3f);
			// The flash ends on red: red, white and red again at 0.3 s steps.
			for (int i = 0; i < m_errorList.Count; i++) {
				m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.white;
			}
			yield return new WaitForSeconds (0.3f);
			for (int i = 0; i < m_errorList.Count; i++) {
				m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.red;
			}
			yield return new WaitForSeconds (0.3f);
			for (int i = 0; i < m_sumList.Count; i++) {
				m_sumList [i].transform.SetParent (m_rightBalloon.transform);
			}

			// For squares and thousand pieces, the balloon leaves and the outlines drop to -4.75
			// or -2.75. In bar mode, both the balloon and the outlines stay where they are.
			if (m_currentLevel == 0 || m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 0 || m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 2)) {
				//Balloon moves out of the screen
				iTween.MoveTo (m_rightBalloon, iTween.Hash ("y", 15, "time", 2f, "EaseType", "linear"));
				for (int i = 0; i < m_errorList.Count; i++) {
					if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 0)) {
						iTween.MoveTo (m_errorList [i], iTween.Hash ("y", -4.75f, "time", 0.8f, "EaseType", "linear"));
					} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 2)) {
						iTween.MoveTo (m_errorList [i], iTween.Hash ("y", -2.75f, "time", 0.8f, "EaseType", "linear"));
					}
				}
				yield return new WaitForSeconds (0.85f);
			}
			m_currentTestIsCorrect = false;
			// The player is drawn at the fixed order 25 for squares and bars.
			if (m_currentLevel == 0 || m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 0 || m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 1)) {
				p_player.GetComponent<SpriteRenderer> ().sortingOrder = 25;
			}
			if (m_currentLevel == 0 || m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 0 || m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 2)) {
				// The beacon goes to the first empty place. For bars it is shifted by half the
				// width of m_brownBar, the last brown bar built.
				p_beaconMiddle.transform.position = new Vector3 (m_errorList [0].transform.position.x+0.25f, 0f, 0f);
			} else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum [m_currentTest] % 3 == 1)) {
				p_beaconMiddle.transform.position = new Vector3 (m_errorList [0].transform.position.x - 0.5f * m_brownBar.GetComponent<Renderer> ().bounds.size.x + 0.35f, 0f, 0f);
			}
			Finish ();
		}
	}
}
