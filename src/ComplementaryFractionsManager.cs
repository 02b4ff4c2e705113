/*
 * Runs a fraction-addition exercise over seven rounds. Each round shows ten columns split into d
 * equal cells, plus a target column with n of its d cells filled, and the player picks how many
 * one-cell columns (1/d each) add up to n/d. Random denominators and numerators are drawn once at
 * start. BuildSectionUI then clones off-screen templates into the columns, plus signs and, above
 * level 0, fraction labels. Hover and click (on tablets, hover then a confirm button) highlight
 * and submit a column, and MouseDown freezes the layout and starts Submit. Submit animates the
 * chosen cells into the target and reports through Finish, while NewTest destroys the round's
 * objects and rebuilds from m_currentTest, which only a success advances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComplementaryFractionsManager : SectionManager {
	
	/// <summary>
	/// Instances cloned from the prefabs below at (100,100), off-screen; m_longcube and
	/// m_smallcubel serve as templates that InitLongCube copies, and m_bj is used only for its
	/// sprite.
	/// </summary>
	private GameObject m_bj;
	private GameObject m_light;
	private GameObject m_symbol;
	private GameObject m_longcube;
	private GameObject m_smallcubel;
	private GameObject m_grade;
	private GameObject m_add;
	private GameObject m_text;
	/// <summary>
	/// m_obj is the column just hovered; m_obj2 is the last highlighted or submitted column, which
	/// the tablet confirm button submits.
	/// </summary>
	private GameObject m_obj;
	private GameObject m_obj2;
	/// <summary>
	/// Half the width and height of the small cube's first child, measured in changeborder and used
	/// as stacking and placement offsets.
	/// </summary>
	private float m_cubewidth;
	private float m_cubehight;
	/// <summary>
	/// Set once a column is submitted; while true, exit and re-hover events no longer clear the
	/// frozen highlight. NewTest resets it.
	/// </summary>
	private bool m_enter;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions drops all input; it is set on submit, kept true by PassTrouble and
	/// Failing, and cleared only by NewTest.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;

	/// <summary>
	/// Prefab assets loaded from the section's asset bundle; BuildSectionUI instantiates each one
	/// per round.
	/// </summary>
	private GameObject m_bjPrefabs;
	private GameObject m_lightPrefabs;
	private GameObject m_symbolPrefabs;
	private GameObject m_longcubePrefabs;
	private GameObject m_smallcubelPrefabs;
	private GameObject m_gradePrefabs;
	private GameObject m_addPrefabs;
	private GameObject m_textPrefabs;

	/// <summary>
	/// L0..L9 occupy indices 0..9 and the target column is appended last at index 10; labels follow
	/// the same order with the target label last.
	/// </summary>
	List<GameObject> m_listLongCube = new List<GameObject>();
	List<GameObject> m_listSmallCube = new List<GameObject>();
	List<GameObject> m_listGrade = new List<GameObject>();
	/// <summary>
	/// Nine plus signs; entry i sits between column i and column i+1.
	/// </summary>
	List<GameObject> m_listadd = new List<GameObject>();

	/// <summary>
	/// Denominator and numerator for each test, indexed by m_currentTest.
	/// </summary>
	List<int> m_listdenominator = new List<int>();
	List<int> m_listmolecular = new List<int>();
	int m_maxTest = 7;

	/// <summary>
	/// The order matters: templates must be loaded and the random values drawn before
	/// BuildSectionUI, which reads both.
	/// </summary>
	void Start(){
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
		InitAllfont ();
	}
	
	void Update () {

	}

	protected override void LoadAssetBundle(){
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section2_bj");
		m_lightPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_light");
		m_symbolPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_symbol");
		m_longcubePrefabs = p_assetBundle.LoadAsset<GameObject>("section2_longcube");
		m_smallcubelPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_smallcube");
		m_gradePrefabs = p_assetBundle.LoadAsset<GameObject>("section2_grade");
		m_addPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_add");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_text");
	}

	/// <summary>
	/// Fills both lists with m_maxTest entries up front, so a redo or rebuild of a test reuses the
	/// same fraction.
	/// </summary>
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		int olddenominator = 0;
		for (int i = 0; i < m_maxTest; i++) {
			int randomdenominator = 0;
			// The integer Random.Range excludes its upper bound, so denominators are 4..10; the
			// loop only stops the same denominator appearing twice in a row.
			do {
				randomdenominator = Random.Range (4, 11);
			} while(randomdenominator == olddenominator);
			olddenominator = randomdenominator;
			m_listdenominator.Add (randomdenominator);
			// The numerator is 1..d-1, so the target is always a proper, nonzero fraction; for
			// example d = 6 gives 1..5.
			int randommolecular = Random.Range (1, randomdenominator);
			m_listmolecular.Add (randommolecular);
		}

	}

	/// <summary>
	/// Stretches the small-cube template's pieces to 1/d of the column height: with d = 5, the
	/// stacked pieces under children 3 and 4 get scale 10/5 = 2 and children 0-2 get 1.95. It then
	/// snaps each assembly's child 1 onto the top edge of its child 2 by adding that sprite's
	/// rendered height.
	/// </summary>
	private void changeborder(int denominator,GameObject currentsmallcube){
		currentsmallcube.transform.GetChild (0).transform.localScale = new Vector2 (1,10f / (float)denominator - 0.05f);
		currentsmallcube.transform.GetChild (1).transform.localScale = new Vector2 (1,10f / (float)denominator - 0.05f);
		currentsmallcube.transform.GetChild (2).transform.localScale = new Vector2 (1,10f / (float)denominator - 0.05f);
		currentsmallcube.transform.GetChild (3).transform.GetChild (2).transform.localScale = new Vector2 (1,10f / (float)denominator);
		currentsmallcube.transform.GetChild (3).transform.GetChild (3).transform.localScale = new Vector2 (1,10f / (float)denominator);
		currentsmallcube.transform.GetChild (3).transform.GetChild (1).transform.position = new Vector2(currentsmallcube.transform.GetChild (3).transform.GetChild (2).transform.position.x,currentsmallcube.transform.GetChild (3).transform.GetChild (2).transform.position.y + currentsmallcube.transform.GetChild(3).transform.GetChild(2).GetComponent<SpriteRenderer>().bounds.size.y);
		currentsmallcube.transform.GetChild (4).transform.GetChild (2).transform.localScale = new Vector2 (1,10f / (float)denominator);
		currentsmallcube.transform.GetChild (4).transform.GetChild (3).transform.localScale = new Vector2 (1,10f / (float)denominator);
		currentsmallcube.transform.GetChild (4).transform.GetChild (1).transform.position = new Vector2(currentsmallcube.transform.GetChild (4).transform.GetChild (2).transform.position.x,currentsmallcube.transform.GetChild (4).transform.GetChild (2).transform.position.y + currentsmallcube.transform.GetChild(4).transform.GetChild(2).GetComponent<SpriteRenderer>().bounds.size.y);
		// Half-extents are read after scaling, so they match the current denominator.
		m_cubewidth = m_smallcubel.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x / 2f;
		m_cubehight = m_smallcubel.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y / 2f;
		// Moves children 0-2 up and right by half their size. The shift adds up on every call, so
		// it must run on a freshly instantiated template, as BuildSectionUI does after NewTest
		// destroys the old one.
		m_smallcubel.transform.GetChild (0).transform.position = new Vector2 (m_smallcubel.transform.GetChild (0).transform.position.x + m_cubewidth,m_smallcubel.transform.GetChild (0).transform.position.y + m_cubehight);
		m_smallcubel.transform.GetChild (1).transform.position = new Vector2 (m_smallcubel.transform.GetChild (1).transform.position.x + m_cubewidth,m_smallcubel.transform.GetChild (1).transform.position.y + m_cubehight);
		m_smallcubel.transform.GetChild (2).transform.position = new Vector2 (m_smallcubel.transform.GetChild (2).transform.position.x + m_cubewidth,m_smallcubel.transform.GetChild (2).transform.position.y + m_cubehight);

	}

	void InitLongCube(){
		// The gap makes d cells plus d-1 gaps span exactly 6.7 units. For example, a cell height
		// of 1.2 with d = 5 gives (6.7 - 6) / 4 = 0.175. Since d is at least 4, the divisor is at
		// least 3.
		float space = (6.7f - m_smallcubel.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.y * m_listdenominator[m_currentTest]) / ((float)m_listdenominator[m_currentTest] - 1f);//smallcube之间的空隙
		for (int i = 0; i < m_listdenominator[m_currentTest]; i++) {
			GameObject smallcube = Instantiate (m_smallcubel);
			smallcube.transform.parent = m_longcube.transform;
			// Cell i sits at column y - 3.65 + i * (cell height + gap), so cells stack upward from
			// the bottom.
			smallcube.transform.position = new Vector2 (m_longcube.transform.position.x - m_cubewidth + 0.014f , m_longcube.transform.position.y - 3.65f + (2 * m_cubehight + space) * i) ;
			m_listSmallCube.Add (smallcube);
		}

		// The clones are made after the template has its cells, so each carries d cells. Their
		// "L0".."L9" names are later parsed with Substring(1,1), which reads a single digit only.
		for (int i = 0; i < 10; i++) {
			GameObject longcube = Instantiate (m_longcube);
			longcube.name = "L" + i + "";
			m_listLongCube.Add (longcube); 
			longcube.transform.position = new Vector2 (-6.92f + i * 1.2f,0f);
		}
		// Every cell starts empty (child 2 shown) with no collider. Only the bottom cell then gets
		// child 3 active and a collider on child 1, making it the column's sole hit target and the
		// piece that later moves.
		for (int i = 0; i < m_listLongCube.Count; i++) {
			for (int j = 0; j < m_listLongCube [i].transform.childCount; j++) {
				m_listLongCube [i].transform.GetChild (j).GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (1).GetComponent<BoxCollider2D> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
				m_listLongCube [i].transform.GetChild (j).GetChild (3).gameObject.SetActive (false);
				m_listLongCube [i].transform.GetChild (j).GetChild (4).gameObject.SetActive (false);
			}
			m_listLongCube [i].transform.GetChild (0).GetChild (3).gameObject.SetActive (true);
			m_listLongCube [i].transform.GetChild (0).GetChild (1).GetComponent<BoxCollider2D> ().enabled = true;
			m_listLongCube [i].transform.GetChild (0).GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
		}
		// The target column goes at x 6.9 and gets no "L" name. All of its colliders are disabled,
		// so it can never be selected.
		GameObject lastlongcube = Instantiate (m_longcube);
		lastlongcube.transform.position = new Vector2 (6.9f,0f);
		m_listLongCube.Add (lastlongcube);
		// The first n cells show the filled sprite (child 0) and the rest show the empty one
		// (child 2); for 3/7, three bottom cells appear filled.
		for (int j = 0; j < m_listmolecular[m_currentTest]; j++) {
			lastlongcube.transform.GetChild (j).GetChild (1).GetComponent<BoxCollider2D> ().enabled = false;
			lastlongcube.transform.GetChild (j).GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
			lastlongcube.transform.GetChild (j).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			lastlongcube.transform.GetChild (j).GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
			lastlongcube.transform.GetChild (j).GetChild (3).gameObject.SetActive (false);
			lastlongcube.transform.GetChild (j).GetChild (4).gameObject.SetActive (false);
		}
		for (int j = m_listmolecular[m_currentTest]; j < lastlongcube.transform.childCount; j++) {
			lastlongcube.transform.GetChild (j).GetChild (1).GetComponent<BoxCollider2D> ().enabled = false;
			lastlongcube.transform.GetChild (j).GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			lastlongcube.transform.GetChild (j).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			lastlongcube.transform.GetChild (j).GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
			lastlongcube.transform.GetChild (j).GetChild (3).gameObject.SetActive (false);
			lastlongcube.transform.GetChild (j).GetChild (4).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Places each plus sign at the midpoint of neighbouring columns L0..L9, dimmed to alpha 110
	/// until hovered. m_symbol goes between L9 and the target. This must run after InitLongCube,
	/// since it reads the column positions.
	/// </summary>
	void Initsymbol(float positionY){
		for (int i = 0; i < 9 ; i++) {
			GameObject add = Instantiate (m_add);
			add.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 110);
			add.transform.position = new Vector2 ((m_listLongCube[i].transform.position.x + m_listLongCube[i+1].transform.position.x)/2,positionY);
			m_listadd.Add (add);
		}
		m_symbol.transform.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color32(255,255,255,110);
		m_symbol.transform.position = new Vector2 ((m_listLongCube[m_listLongCube.Count -2].transform.position.x + m_listLongCube[m_listLongCube.Count -1].transform.position.x)/2,positionY);
	}

	/// <summary>
	/// Puts a "1 / d" label at height 4.73 above all eleven columns and dims the first ten. The
	/// target label's numerator becomes n, so it reads n/d. BuildSectionUI dims the target label
	/// afterward.
	/// </summary>
	void InitText(){
		for (int i = 0; i < 11; i++) {
			GameObject grade = Instantiate (m_grade);
			grade.transform.GetChild (0).GetComponent<TextMesh> ().text = "1";
			grade.transform.GetChild (1).GetComponent<TextMesh> ().text = m_listdenominator[m_currentTest] + "";
			grade.transform.position = new Vector2 (m_listLongCube[i].transform.position.x,4.73f);
			m_listGrade.Add (grade);
		}
		for (int i = 0; i < 10; i++) {
			m_listGrade [i].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32(27,27,27,110);
			m_listGrade [i].transform.GetChild (1).GetComponent<TextMesh> ().color = new Color32(27,27,27,110);
			m_listGrade [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color32(255,255,255,110);
		}
		m_listGrade [m_listGrade.Count -1].transform.GetChild (0).GetComponent<TextMesh> ().text = m_listmolecular [m_currentTest] + "";
	}

	protected override void BuildSectionUI(){
		p_beaconMiddle.transform.localScale = new Vector2 (0.1f,12f);
		p_player.transform.position = new Vector2 (-9f,-4.35f);
		// The background instance only supplies its sprite, which is copied onto the scene object
		// named "Background".
		m_bj = Instantiate (m_bjPrefabs, new Vector2 (100,100), Quaternion.identity);
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bj.GetComponent<SpriteRenderer> ().sprite;
		m_light = Instantiate (m_lightPrefabs, new Vector2 (100,100), Quaternion.identity);
		m_symbol = Instantiate (m_symbolPrefabs, new Vector2 (100,100), Quaternion.identity);
		m_longcube = Instantiate (m_longcubePrefabs, new Vector2 (100,100), Quaternion.identity);
		m_smallcubel = Instantiate (m_smallcubelPrefabs, new Vector2 (100,100), Quaternion.identity);
		m_grade = Instantiate (m_gradePrefabs, new Vector2 (100,100), Quaternion.identity);
		m_add = Instantiate (m_addPrefabs, new Vector2 (100,100), Quaternion.identity);
		m_text = Instantiate (m_textPrefabs, new Vector2 (100,100), Quaternion.identity);
		// changeborder must precede InitLongCube, because the scaled cell size and half-extents
		// feed the gap and stacking maths.
		changeborder (m_listdenominator[m_currentTest],m_smallcubel);
		InitLongCube ();
		// Level 0 shows no labels and puts the signs at y 0; other levels add labels and put the
		// signs on the label row.
		if (m_currentLevel == 0) {
			Initsymbol (0);
		} else {
			InitText ();
			Initsymbol (4.73f);
			m_listGrade [m_listGrade.Count -1].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32(27,27,27,110);
			m_listGrade [m_listGrade.Count -1].transform.GetChild (1).GetComponent<TextMesh> ().color = new Color32(27,27,27,110);
			m_listGrade [m_listGrade.Count -1].transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color32(255,255,255,110);
		}
	}

	/// <summary>
	/// Rebuilds the same test, since m_currentTest is left unchanged.
	/// </summary>
	void RedoCurrentTest(){
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	/// <summary>
	/// Tablet flow: the sender is a collider two levels below its column. An "enter" clears the
	/// previous highlight unless a column was already submitted, highlights the new column and arms
	/// the confirm button. A "down" on the confirm button then submits m_obj2.
	/// </summary>
	void iOSMouseActions(GameObject sender,string eventString){
		if (sender != p_iOSConfirmButton) {
			if (sender.transform.parent.gameObject == null) {
				return;
			}
			if (sender.transform.parent.parent.gameObject == null) {
				return;
			}
			string str = sender.transform.parent.parent.name.Substring (0, 1);
			if (str == "L" && eventString == "enter") {
				ChangeiOSConfirmButton (true);
				if (!m_enter) {
					MouseExit (m_obj2);
				}
				m_obj = sender.transform.parent.parent.gameObject;
				MouseEnter (m_obj);
				m_obj2 = m_obj;
			}
		}

		if (sender == p_iOSConfirmButton) {
			// This relies on an earlier "enter" having stored a column in m_obj2.
			string str = m_obj2.name.Substring (0, 1);
			if (str == "L" && eventString == "down") {
				ChangeiOSConfirmButton (false);
				m_duringAnimation = true;
				m_enter = true;
				MouseDown (m_obj2);
			}
		}
	}
	/// <summary>
	/// Input is dropped during animation even before base handling runs, and again if base handling
	/// leaves p_blocked set. Redo responds only to "down".
	/// </summary>
	protected override void MouseActions(GameObject sender,string eventString){
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender,eventString);
		if (p_blocked) {
			return;
		}
		if (sender == p_redo && eventString == "down" && !m_duringAnimation) {
			RedoCurrentTest ();
			ChangeiOSConfirmButton (false);
		}
		// Status-bar elements are parented to p_statusBar, so they stop here and never reach the
		// column logic.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender,eventString);
		} else {
			if (sender.transform.parent.gameObject == null) {
				return;
			}
			if (sender.transform.parent.parent.gameObject == null) {
				return;
			}
			// The first letter of the grandparent's name identifies an L column; other objects
			// fail this check.
			string str = sender.transform.parent.parent.name.Substring (0, 1);
			if (str == "L") {
				// Desktop flow: enter highlights, down submits at once, and exit clears the
				// highlight unless a column was submitted.
				if (eventString == "enter") {
					m_obj = sender.transform.parent.parent.gameObject;
					MouseEnter (m_obj);
					m_obj2 = m_obj;
				}
				if (eventString == "down") {
					m_duringAnimation = true;
					m_enter = true;
					m_obj2 = sender.transform.parent.parent.gameObject;
					MouseDown (m_obj2);
				}
				if(eventString == "exit" && !m_enter){
					MouseExit (m_obj2);
				}
			}
		}
	}
	

	/// <summary>
	/// Highlights a prefix of the row: hovering L2 fills the bottom cells of columns 0..2,
	/// brightens labels 0..2 and signs 0 and 1. It does not clear higher columns, relying on
	/// MouseExit to have reset an earlier highlight.
	/// </summary>
	private void MouseEnter(GameObject obj){
		int index = int.Parse(obj.name.Substring (1,1));
		for (int i = 0; i < index + 1; i++) {
			m_listLongCube [i].transform.GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
			m_listLongCube [i].transform.GetChild (0).GetChild (3).gameObject.SetActive (false);
		}

		if (m_currentLevel != 0) {
			for (int i = 0; i < index + 1; i++) {
				m_listGrade [i].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32 (27,27,27,255);
				m_listGrade [i].transform.GetChild (1).GetComponent<TextMesh> ().color = new Color32 (27,27,27,255);
				m_listGrade [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color32 (255,255,255,255);
			}
		}
		for (int i = 1; i < index + 1; i++) {
			m_listadd [i -1].transform.GetComponent<SpriteRenderer> ().color = new Color32 (255,255,255,255);
		}
	}

	/// <summary>
	/// Freezes the choice. Chosen columns keep only their filled bottom cell, unchosen L columns
	/// are hidden entirely, and every collider is disabled so no further hits arrive. Submit then
	/// runs.
	/// </summary>
	private void MouseDown(GameObject obj){
		int index = int.Parse(obj.name.Substring (1,1));
		for (int i = 0; i < index + 1; i++) {
			m_listLongCube [i].GetComponent<SpriteRenderer> ().enabled = false;
			for (int j = 1; j < m_listLongCube [i].transform.childCount; j++) {
				m_listLongCube [i].transform.GetChild (j).GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (3).gameObject.SetActive (false);
				m_listLongCube [i].transform.GetChild (j).GetChild (4).gameObject.SetActive (false);
			}
			m_listLongCube [i].transform.GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
		}
		// Count - 1 stops before the target column, which stays visible.
		for (int i = index +1; i < m_listLongCube.Count - 1; i++) {
			m_listLongCube [i].GetComponent<SpriteRenderer> ().enabled = false;
			for (int j = 0; j < m_listLongCube [i].transform.childCount; j++) {
				m_listLongCube [i].transform.GetChild (j).GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (j).GetChild (3).gameObject.SetActive (false);
				m_listLongCube [i].transform.GetChild (j).GetChild (4).gameObject.SetActive (false);
			}
		}
		for (int i = 0; i < m_listLongCube.Count; i++) {
			for (int j = 0; j < m_listLongCube [i].transform.childCount; j++) {
				m_listLongCube [i].transform.GetChild (j).GetChild (1).GetComponent<BoxCollider2D> ().enabled = false;
			}
		}
		// Level 0 moves all signs and m_symbol off-screen. Other levels keep the signs between
		// chosen columns and move the rest off-screen, so index 2 keeps signs 0 and 1 and moves
		// 2..8. Labels of unchosen columns also leave, but the target label, at Count - 1, stays.
		if (m_currentLevel == 0) {
			m_symbol.transform.position = new Vector2 (100,100);
			for (int i = 0; i < m_listadd.Count; i++) {
				m_listadd [i].transform.position = new Vector2 (100,100);
			}
		} else {
			for (int i = 0; i < index + 1; i++) {
				m_listGrade [i].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32 (27,27,27,255);
				m_listGrade [i].transform.GetChild (1).GetComponent<TextMesh> ().color = new Color32 (27,27,27,255);
				m_listGrade [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color32 (255,255,255,255);
			}
			for (int i = 1; i < index + 1; i++) {
				m_listadd [i -1].transform.GetComponent<SpriteRenderer> ().color = new Color32 (255,255,255,255);
			}
			for (int i = index; i < m_listadd.Count; i++) {
				m_listadd [i].transform.position = new Vector2 (100,100);
			}
			for (int i = index + 1; i < m_listGrade.Count - 1; i++) {
				m_listGrade [i].transform.position = new Vector2 (100,100);
			}
		}
		StartCoroutine (Submit (obj));

	}
	/// <summary>
	/// Resets every L column's bottom cell to its unhighlighted look and dims all labels and signs,
	/// whichever column is passed in.
	/// </summary>
	private void MouseExit(GameObject obj){
		for (int i = 0; i < m_listLongCube.Count - 1; i++) {
			m_listLongCube [i].transform.GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			m_listLongCube [i].transform.GetChild (0).GetChild (3).gameObject.SetActive (true);
		}

		if (m_currentLevel != 0) {
			for (int i = 0; i < m_listGrade.Count; i++) {
				m_listGrade [i].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32 (27,27,27,110);
				m_listGrade [i].transform.GetChild (1).GetComponent<TextMesh> ().color = new Color32 (27,27,27,110);
				m_listGrade [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color32 (255,255,255,110);
			}
		}
		for (int i = 0; i < m_listadd.Count; i++) {
			m_listadd [i].transform.GetComponent<SpriteRenderer> ().color = new Color32 (255,255,255,110);
		}


	}
	/// <summary>
	/// The index here is the number of chosen columns, so L3 gives 4.
	/// </summary>
	IEnumerator Submit(GameObject obj){
		int index = int.Parse(obj.name.Substring (1,1)) + 1;
		yield return new WaitForSeconds (0.1f);
		// This is the same gap formula as InitLongCube, so drop targets line up with the cell
		// pitch.
		float space = (6.7f - m_smallcubel.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.y * m_listdenominator[m_currentTest])/((float)m_listdenominator[m_currentTest] - 1f);
		// There are three outcomes: index == n succeeds, index < n is too few and index > n is too
		// many.
		if (index <= m_listmolecular [m_currentTest]) {
			for (int i = 0; i < (index); i++) {
				// Piece i flies to target cell index-1-i, so the first column lands highest and
				// cells 0..index-1 fill. Each move starts 0.15 s after the previous one and lasts
				// 1.2 s.
				iTween.MoveTo (m_listLongCube [i].transform.GetChild (0).GetChild (0).gameObject, iTween.Hash ("x", m_listLongCube [m_listLongCube.Count - 1].transform.GetChild (index - 1 - i).GetChild (0).transform.position.x, "y", m_listLongCube [m_listLongCube.Count - 1].transform.GetChild (index - 1 - i).GetChild (0).transform.position.y, "time", 1.2f , "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.15f);
			}
			yield return new WaitForSeconds (1.2f + (float)index * 0.15f);
			// On success the light is placed over the target column and the target label brightens
			// before PassTrouble.
			if (index == m_listmolecular [m_currentTest]) {
				m_symbol.transform.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
				m_symbol.transform.GetChild (1).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 0);
				m_light.transform.position = new Vector2 (m_listLongCube [m_listLongCube.Count - 1].transform.position.x, 3.98f);

				if (m_currentLevel != 0) {
					m_listGrade [m_listGrade.Count - 1].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32 (27, 27, 27, 255);
					m_listGrade [m_listGrade.Count - 1].transform.GetChild (1).GetComponent<TextMesh> ().color = new Color32 (27, 27, 27, 255);
					m_listGrade [m_listGrade.Count - 1].transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
				}
				PassTrouble ();
			} else {
				// With too few pieces, target cells index..n-1 swap to child 4, which slides to y
				// -5.2 + pitch * (i - index). For n = 5 and index = 3, cells 3 and 4 go to -5.2
				// and -5.2 + pitch.
				for (int i = index; i < m_listmolecular[m_currentTest]; i++) {
					m_listLongCube [m_listLongCube.Count - 1].transform.GetChild (i).GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
					m_listLongCube [m_listLongCube.Count - 1].transform.GetChild (i).GetChild (4).gameObject.SetActive (true);
					iTween.MoveTo (m_listLongCube [m_listLongCube.Count - 1].transform.GetChild (i).GetChild (4).gameObject, iTween.Hash ("y", -5.2f + (2 * m_cubehight + space) * (i - index), "time", 0.7f , "easetype", iTween.EaseType.linear));
				}
				yield return new WaitForSeconds (0.7f + (float)(m_listmolecular[m_currentTest] - index) * 0.1f);
				m_symbol.transform.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 110);
				m_symbol.transform.GetChild (1).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
				// On this failure the beacon goes just left of the target column.
				p_beaconMiddle.transform.position = new Vector2(m_listLongCube[m_listLongCube.Count - 1].transform.position.x - 0.3f,0);
				Failing ();
			}
		}else {
			// With too many, the first n pieces fill target cells 0..n-1 bottom-up. The extra
			// columns n..index-1 swap to child 1 and drop to y -5.2, so n = 3 with L4 places three
			// pieces and drops columns 3 and 4.
			for (int i = 0; i < m_listmolecular[m_currentTest]; i++) {
				iTween.MoveTo (m_listLongCube [i].transform.GetChild (0).GetChild (0).gameObject, iTween.Hash ("x", m_listLongCube [m_listLongCube.Count - 1].transform.GetChild (i).GetChild (0).transform.position.x, "y", m_listLongCube [m_listLongCube.Count - 1].transform.GetChild (i).GetChild (0).transform.position.y, "time", 1.2f , "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.15f);
			}
			yield return new WaitForSeconds (1.2f + (float)index * 0.15f);
			for (int i = m_listmolecular[m_currentTest]; i < index; i++) {
				m_listLongCube [i].transform.GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				m_listLongCube [i].transform.GetChild (0).GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
				iTween.MoveTo (m_listLongCube [i].transform.GetChild (0).GetChild (1).gameObject, iTween.Hash ("y", -5.2f, "time", 0.7f , "easetype", iTween.EaseType.linear));
			}
			yield return new WaitForSeconds (0.75f);
			m_symbol.transform.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 110);
			m_symbol.transform.GetChild (1).GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
			// The beacon goes 0.3 left of column n's piece, the first extra column.
			p_beaconMiddle.transform.position = new Vector2(m_listLongCube[m_listmolecular[m_currentTest]].transform.GetChild(0).GetChild(0).transform.position.x - 0.3f,0);
			Failing ();
		}
	}

	/// <summary>
	/// PassTrouble and Failing leave m_duringAnimation true so input stays blocked until NewTest
	/// runs.
	/// </summary>
	private void PassTrouble(){
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish ();
	}
	private void Failing(){
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish ();
	}

	/// <summary>
	/// Sets the resource manager's default Chinese font and that font's material on the text prefab
	/// asset.
	/// </summary>
	private void InitAllfont(){
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Destroys everything built for the round, templates included, then rebuilds for
	/// m_currentTest. A reused template would accumulate changeborder's offsets, and the lists
	/// would keep stale entries.
	/// </summary>
	protected override void NewTest() {
		DesstroyList (m_listSmallCube);
		DesstroyList (m_listLongCube);
		DesstroyList (m_listGrade);
		DesstroyList (m_listadd);
		Destroy (m_bj);
		Destroy (m_light);
		Destroy (m_symbol);
		Destroy (m_longcube);
		Destroy (m_smallcubel);
		Destroy (m_grade);
		Destroy (m_add);
		Destroy (m_text);
		m_duringAnimation = false;
		m_cubewidth = 0;
		m_cubehight = 0;
		m_enter = false;
		BuildSectionUI ();
		ChangeiOSConfirmButton (false);
	}

	/// <summary>
	/// The list is cleared after destroying so the next build's indices start at 0 again; Unity
	/// defers Destroy until the end of the frame.
	/// </summary>
	private void DesstroyList(List<GameObject> list){
		for (int i = 0; i < list.Count; i++) {
			Destroy (list [i]);
		}
		list.Clear ();
	}

	/// <summary>
	/// Forwards to the base method; Finish calls this one.
	/// </summary>
	void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure ();
	}

	void StartAnimation(){

	}

	/// <summary>
	/// On success m_currentTest advances before progress is computed, so a third success reports
	/// 3/7 ≈ 0.43. On failure the index stays put, so the next rebuild repeats the same fraction.
	/// </summary>
	void Finish(){

		if (m_currentTestIsCorrect) {
			m_currentTest ++;
			float percentageDone = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (percentageDone);

		} else {
			UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure ();

		}

	}

	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds (1.0f);
		OnTestFinished ();
	}
}
