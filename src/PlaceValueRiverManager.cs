/*
 * Runs a place-value puzzle. Six rounds are made up front, each pairing a random number from 100
 * to 899,999 with that number plus a random power of ten from 1 to 1,000,000. Each round shows two
 * right-aligned digit rows with a decimal dot, plus two rows of seven clickable place cells.
 * Hovering a cell previews a 1 in that place (upper row "+", lower row "-"), and a committed press
 * starts MouseDown1 (add) or MouseDown2 (subtract), which rebuilds the yellow top row as the
 * result and passes only if it equals the row below. Level 0, or level 2 on even round indexes,
 * starts from the smaller number and needs an addition; every other case starts from the sum and
 * needs a subtraction. Results go through Finish to the SectionManager base, and NewTest destroys
 * everything BuildSectionUI made before building the current round again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Fills the SectionManager hooks (asset loading, variable setup, UI building, mouse handling, new
/// test) and relies on the base's p_ fields such as p_player, the beacons, p_redo and
/// p_assetBundle.
/// </summary>
public class PlaceValueRiverManager : SectionManager
{
	#region Private Game Objects
	GameObject m_bj;
	GameObject m_pipeline;
	GameObject m_symboladd;
	GameObject m_symbolmul;
	GameObject m_dot;
	GameObject m_commma;
	/// <summary>
	/// Off-screen text instance that serves as the template for every digit, dot, comma and sign
	/// made in a round; NewTest destroys it and BuildSectionUI recreates it.
	/// </summary>
	GameObject m_text;
	GameObject m_cloud;
	/// <summary>
	/// Template for the fourteen place cells; InitClick clones it seven times per row.
	/// </summary>
	GameObject m_click;
	/// <summary>
	/// The cell last hovered or pressed; MouseEnter and both MouseDown coroutines parse the third
	/// character of its name as the cell number 1 to 7.
	/// </summary>
	GameObject m_obj;
	/// <summary>
	/// m_shownNumber holds the last generated shown number. m_lastShownNumber holds the previous one, so two consecutive
	/// rounds never repeat the same number.
	/// </summary>
	int m_shownNumber;
	int m_lastShownNumber;
	/// <summary>
	/// Scratch index into m_listrank for the round being generated, 0 to 6.
	/// </summary>
	int m_rankIndex;
	/// <summary>
	/// Scratch value, 0 or 1, for the round being generated; copied into m_listdotnumber.
	/// </summary>
	int m_dotPlace;
	/// <summary>
	/// Position of the most recent dot made by InitDot. Every row is right-aligned on the same x
	/// grid, so its x is the decimal column for the whole round, which InitClick and InitSymbol
	/// read.
	/// </summary>
	Vector2 m_vecdot;
	/// <summary>
	/// One-based index of the cell just left of the decimal dot, set by InitSymbol; every hover
	/// reset puts the preview 1 in this cell. It stays 0 until InitSymbol finds a cell, and the
	/// handlers index with m_objnumber - 1.
	/// </summary>
	int m_objnumber;
	/// <summary>
	/// Dots of the two click rows; both coroutines shrink them to zero scale once a result is
	/// shown.
	/// </summary>
	List<GameObject> m_listdot = new List<GameObject>();
	/// <summary>
	/// One parked comma per InitDot call; only element 0 is used, as the movable comma of the hover
	/// preview.
	/// </summary>
	List<GameObject> m_listcomma = new List<GameObject>();
	/// <summary>
	/// Dots and commas attached to the digit rows, kept only so NewTest can destroy them.
	/// </summary>
	List<GameObject> m_listdot1 = new List<GameObject>();
	List<GameObject> m_listcomma1 = new List<GameObject>();
	/// <summary>
	/// Digit objects of the sum row; the "1" list holds the result row that InitTextMul builds from
	/// the sum in subtract rounds.
	/// </summary>
	List<GameObject> m_listaddtext = new List<GameObject>();
	List<GameObject> m_listaddtext1 = new List<GameObject>();
	/// <summary>
	/// Digit objects of the shown-number row; the "1" list holds the result row that InitTextAdd
	/// builds in add rounds.
	/// </summary>
	List<GameObject> m_listmultext = new List<GameObject>();
	List<GameObject> m_listmultext1 = new List<GameObject>();
	/// <summary>
	/// The seven upper cells, named C11 to C17 from left to right; m_listclick2 holds the lower
	/// cells C21 to C27. Only the first two name characters pick the row and the third the column.
	/// </summary>
	List<GameObject> m_listclick1 = new List<GameObject>();
	List<GameObject> m_listclick2 = new List<GameObject>();
	/// <summary>
	/// Per round, the shown number plus its power of ten; m_listmul holds the shown numbers. Both
	/// are indexed by m_currentTest.
	/// </summary>
	List<int> m_listadd = new List<int>();
	List<int> m_listmul = new List<int>();
	/// <summary>
	/// Powers of ten from 1 to 1,000,000 in ascending order, built by AddRank.
	/// </summary>
	List<int> m_listrank = new List<int>();
	List<int> m_listranknumber = new List<int>();
	/// <summary>
	/// Per round 0 or 1, read by InitDot to put the dot left of the last digit or the
	/// second-to-last digit.
	/// </summary>
	List<int> m_listdotnumber = new List<int>();
	/// <summary>
	/// Outcome of the latest comparison in MouseDown1 or MouseDown2; it picks the pass or fail
	/// animation.
	/// </summary>
	private bool m_pass;
	/// <summary>
	/// Becomes true once a press is committed; while it is true, exit events leave the preview as
	/// it is.
	/// </summary>
	private bool m_enter;
	/// <summary>
	/// Tablet only: set on down and cleared on exit, and an up commits only while it is still set,
	/// so sliding off a cell cancels the press.
	/// </summary>
	private bool m_enter1;
	#endregion
	
	#region Private Variables
	private int m_currentTest;
	/// <summary>
	/// Number of rounds generated, and the denominator of the progress shown by Finish.
	/// </summary>
	private int m_maxTest = 6;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions drops every event; it is set when a press commits and cleared by
	/// NewTest.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// 0 gives add rounds, 2 alternates add and subtract by round parity, and any other value gives
	/// subtract rounds.
	/// </summary>
	private int m_currentLevel;
	#endregion
	
	#region Prefabs
	private GameObject m_bjPrefabs;
	private GameObject m_textPrefabs;
	private GameObject m_clickPrefabs;

	private GameObject m_cloudPrefabs;
	private GameObject m_pipelinePrefabs;
	#endregion
	
	List<Vector2> m_listvecStart = new List<Vector2>();
	List<Vector2> m_listvecStop = new List<Vector2>();
	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2[] linePoints = new[] { Vector2.zero, Vector2.zero };
	VectorLine line;
	/// <summary>
	/// The VectorCanvas setup in drawBundleLines and SParat runs only while this is false; NewTest
	/// sets it to true.
	/// </summary>
	bool draw;
	
	/// <summary>
	/// Spline resolution; PointAdd sizes lin to m_segment + 1 points, 101 with the value here.
	/// </summary>
	int m_segment = 100;
	Material lineMaterial;
	List<VectorLine> ListParatline = new List<VectorLine>();
	Vector2 m_vecfirst;
	Vector2 m_vecsecond;
	Vector2 m_vecthird;
	Vector2[] lin;
	Vector2[] lineParatPoints = new[] { Vector2.zero, Vector2.zero, Vector2.zero };
	List<Vector2[]> m_listarray = new List<Vector2[]>();
	List<Vector2> m_listvecfirst = new List<Vector2>();
	List<Vector2> m_listvecsecond = new List<Vector2>();
	List<Vector2> m_listvecthird = new List<Vector2>();
	
	#region MonoBehaviour Methods
	
	/// <summary>
	/// Order matters: InitAllfont edits the prefab that LoadAssetBundle loaded, and BuildSectionUI
	/// indexes the round lists from InitGameVariables with m_currentTest, so the counter has to be
	/// 0 by then.
	/// </summary>
	void Start()
	{
		base.BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		
		m_currentTest = 0;
		
		InitAllfont();
		BuildSectionUI();
	}

	void Update()
	{
		
	}
	#endregion
	/// <summary>
	/// Each prefab is looked up by name; the as cast leaves the field null if the asset is missing
	/// or is not a GameObject.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		//Loading assets from AssetBundle
		m_bjPrefabs = p_assetBundle.LoadAsset("BG_section3_bj") as GameObject;
		m_textPrefabs = p_assetBundle.LoadAsset("section3_text") as GameObject;
		m_pipelinePrefabs = p_assetBundle.LoadAsset("section3_pipeline") as GameObject;
		m_clickPrefabs = p_assetBundle.LoadAsset("section3_click") as GameObject;
		
		m_cloudPrefabs = p_assetBundle.LoadAsset("section3_cloud") as GameObject;
	}
	#region Private Methods
	
	/// <summary>
	/// Appends 1, 10, 100 … 1,000,000, seven entries, each ten times the previous; every call
	/// appends another seven.
	/// </summary>
	private void AddRank()
	{
		m_listrank.Add(1);
		for (int i=1; i<7; i++) {
			m_listrank.Add(m_listrank[i - 1] * 10);
		}
	}

	#endregion
	
	/// <summary>
	/// All rounds are generated here at once, so a retry or redo of a round shows the same numbers.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		AddRank();
		for (int i=0; i<m_maxTest; i++) {
			do {
				// Unity's integer Random.Range excludes the maximum, so values run from 100 to
				// 899,999; the loop redraws until the value differs from the previous round's.
				m_shownNumber = Random.Range(100, 900000);
			} while (m_lastShownNumber == m_shownNumber);
			m_lastShownNumber = m_shownNumber;
			
			m_listmul.Add(m_shownNumber);
			// Any of the seven powers; e.g. index 2 picks 100.
			m_rankIndex = Random.Range(0, m_listrank.Count);
			
			m_listranknumber.Add(m_rankIndex);
			
			// e.g. 123,456 with index 2 stores 123,556; the largest possible sum is 1,899,999,
			// seven digits, matching the seven cells.
			m_listadd.Add(m_shownNumber + m_listrank[m_rankIndex]);
			
			m_dotPlace = Random.Range(0, 2);
			m_listdotnumber.Add(m_dotPlace);
		}
	}

	private void Extract(GameObject obj, List<GameObject> list)
	{
		for (int i=0; i<obj.transform.childCount; i++) {
			list.Add(obj.transform.GetChild(i).gameObject);
		}
	}

	private void SOS()
	{
		
	}

	private void CanClick()
	{
		m_duringAnimation = false;
	}
	
	#region Override Methods
	
	/// <summary>
	/// Builds one round for m_currentTest. It is called from Start and again from NewTest after
	/// every object from the previous build has been destroyed.
	/// </summary>
	protected override void BuildSectionUI()
	{
		p_beaconLeft.transform.position = new Vector2(-12, 0);
		p_player.transform.position = new Vector2(-6.7f, -8.5f);
		
		p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12);
		m_bj = Instantiate(m_bjPrefabs, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
		// The scene object named "Background" takes the sprite and the instance's own renderer is
		// switched off, so the sprite draws only once.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
		m_bj.GetComponent<SpriteRenderer>().enabled = false;
		
		m_pipeline = Instantiate(m_pipelinePrefabs, new Vector2(2, 0), Quaternion.identity);
		// (100, 100) is the parking spot this class also uses to move rows and the comma aside.
		m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.identity);
		// The dot, comma and both signs are clones of the text instance; InitDot then clones m_dot
		// for every dot and comma.
		m_dot = Instantiate(m_text, new Vector2(100, 100), Quaternion.identity);
		
		m_commma = Instantiate(m_text, new Vector2(100, 100), Quaternion.identity);
		
		m_symboladd = Instantiate(m_text, new Vector2(100, 100), Quaternion.identity);
		m_symboladd.GetComponent<TextMesh>().text = "+";
		m_symboladd.name = "add";
		
		m_symbolmul = Instantiate(m_text, new Vector2(100, 100), Quaternion.identity);
		m_symbolmul.GetComponent<TextMesh>().text = "-";
		
		m_click = Instantiate(m_clickPrefabs, new Vector2(100, 100), Quaternion.identity);
		
		m_cloud = Instantiate(m_cloudPrefabs, new Vector2(-2.38f, 4.3f), Quaternion.identity);
		//typetest==0||有時候為0||之後全部為0
		if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
			// Passes the sum first and the shown number second; the flag says whether the sum row
			// goes on top.
			InitInterface(m_listadd[m_currentTest], m_listmul[m_currentTest], false);
		}
		//typetest==1||有時候為1||之後全部為1
		else {
			InitInterface(m_listadd[m_currentTest], m_listmul[m_currentTest], true);
		}
		// Must follow InitInterface, which creates the cells and sets m_vecdot.
		InitSymbol();
	}

	/// <summary>
	/// Finds the cell just left of the dot and seeds the preview there. With dot choice 0 the dot
	/// is at x -0.97, and cell index 5 at -1.32 falls in (-1.47, -0.97), so m_objnumber becomes 6;
	/// with choice 1 the dot is at -1.67 and m_objnumber becomes 5.
	/// </summary>
	private void InitSymbol()
	{
		for (int j=0; j<m_listclick1.Count; j++) {
			if (m_listclick1[j].transform.position.x < m_vecdot.x) {
				if (m_listclick1[j].transform.position.x > m_vecdot.x - 0.5f) {
					m_listclick1[j].GetComponent<TextMesh>().text = "1";
					m_listclick2[j].GetComponent<TextMesh>().text = "1";
					m_symboladd.transform.position = new Vector2(m_listclick1[j].transform.position.x - 0.6f, -3.04f);
					m_symbolmul.transform.position = new Vector2(m_listclick1[j].transform.position.x - 0.6f, -3.86f);
					m_objnumber = j + 1;
				}
			}
		}
	}

	/// <summary>
	/// a is the sum and b the shown number; bl true puts the sum on top. The top row (y -0.62) is
	/// always the yellow starting number, and the row at -1.83 is the target.
	/// </summary>
	private void InitInterface(int a, int b, bool bl)
	{
		InitTopic(a, m_listaddtext);
		InitTopic(b, m_listmultext);
		
		if (bl) {
			for (int m=0; m<m_listaddtext.Count; m++) {
				// Right-aligns the digits: the last digit sits at x -0.62 and each earlier one 0.7
				// further left, so a 6-digit number starts at -4.12.
				m_listaddtext[m].transform.position = new Vector2(-0.62f - 0.7f * (m_listaddtext.Count - 1 - m), -0.62f);
			}
			
			for (int m=0; m<m_listmultext.Count; m++) {
				m_listmultext[m].transform.position = new Vector2(-0.62f - 0.7f * (m_listmultext.Count - 1 - m), -1.83f);
			}
			
			InitDot(m_listaddtext);
			InitDot(m_listmultext);
			
			// Colours the top row yellow, together with its dot (child 0) and that dot's comma
			// (its child 0), which InitDot always creates together.
			for (int j=0; j<m_listaddtext.Count; j++) {
				m_listaddtext[j].GetComponent<TextMesh>().color = Color.yellow;
				if (m_listaddtext[j].transform.childCount != 0) {
					m_listaddtext[j].transform.GetChild(0).GetComponent<TextMesh>().color = Color.yellow;
					m_listaddtext[j].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.yellow;
				}
			}
		} else {
			// Add round: the shown number goes on top and is coloured yellow, and the sum becomes
			// the target row.
			for (int m=0; m<m_listaddtext.Count; m++) {
				m_listaddtext[m].transform.position = new Vector2(-0.62f - 0.7f * (m_listaddtext.Count - 1 - m), -1.83f);
			}
			
			for (int m=0; m<m_listmultext.Count; m++) {
				m_listmultext[m].transform.position = new Vector2(-0.62f - 0.7f * (m_listmultext.Count - 1 - m), -0.62f);
			}
			
			InitDot(m_listaddtext);
			InitDot(m_listmultext);
			
			for (int j=0; j<m_listmultext.Count; j++) {
				m_listmultext[j].GetComponent<TextMesh>().color = Color.yellow;
				if (m_listmultext[j].transform.childCount != 0) {
					m_listmultext[j].transform.GetChild(0).GetComponent<TextMesh>().color = Color.yellow;
					m_listmultext[j].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.yellow;
				}
			}
		}
		
		// Runs last because the click-row dots are placed at m_vecdot, which the InitDot calls
		// above set.
		InitClick();
	}

	private void InitClick()
	{
		// Cell names carry the row (C1 or C2) and the column 1 to 7, which the mouse handlers
		// parse back out.
		for (int i=0; i<7; i++) {
			GameObject obj1 = Instantiate(m_click);
			obj1.name = "C1" + (i + 1);
			m_listclick1.Add(obj1);
			
			GameObject obj2 = Instantiate(m_click);
			obj2.name = "C2" + (i + 1);
			m_listclick2.Add(obj2);
		}
		for (int i=0; i<m_listclick1.Count; i++) {
			// Uses the same x grid as the digit rows, so cell 7 lines up with the last digit and
			// cell a covers place 10^(7-a) of the integer; e.g. cell 4 is at x -2.72.
			m_listclick1[i].transform.position = new Vector2(-0.62f - 0.7f * (m_listclick1.Count - 1 - i), -3.04f);
		}
		//InitDot
		GameObject dot = Instantiate(m_dot);
		dot.GetComponent<TextMesh>().text = ".";
		dot.transform.position = new Vector2(m_vecdot.x, -3.04f);
		m_listdot.Add(dot);
		// Parented to cell index 3 so that it follows the row when MouseDown1/2 slides and
		// squashes it.
		dot.transform.parent = m_listclick1[3].transform;
		for (int i=0; i<m_listclick2.Count; i++) {
			m_listclick2[i].transform.position = new Vector2(-0.62f - 0.7f * (m_listclick2.Count - 1 - i), -3.86f);
		}
		//InitDot
		GameObject dot1 = Instantiate(m_dot);
		dot1.GetComponent<TextMesh>().text = ".";
		dot1.transform.position = new Vector2(m_vecdot.x, -3.86f);
		m_listdot.Add(dot1);
		dot1.transform.parent = m_listclick2[3].transform;
	}

	/// <summary>
	/// Adds the decimal dot and a thousands comma to one digit row, taking the dot position from
	/// this round's m_listdotnumber entry.
	/// </summary>
	private void InitDot(List<GameObject> list)
	{
		GameObject dot = Instantiate(m_dot);
		dot.GetComponent<TextMesh>().text = ".";
		// Puts the dot 0.35 left of the last digit (choice 0) or the second-to-last digit (choice
		// 1), halfway to the previous column, and parents it there so it moves with that digit.
		dot.transform.position = new Vector2(list[list.Count - 1 - m_listdotnumber[m_currentTest]].transform.position.x - 0.35f, list[list.Count - 1 - m_listdotnumber[m_currentTest]].transform.position.y);
		dot.transform.parent = list[list.Count - 1 - m_listdotnumber[m_currentTest]].transform;
		m_listdot1.Add(dot);
		
		//InitComma
		GameObject comma1 = Instantiate(m_dot);
		comma1.GetComponent<TextMesh>().text = ",";
		// 2.1 equals three columns of 0.7, so the comma falls three integer digits left of the
		// dot; it is parented to the dot and so to the digit.
		comma1.transform.position = new Vector2(dot.transform.position.x - 2.1f, dot.transform.position.y);
		comma1.transform.parent = dot.transform;
		m_listcomma1.Add(comma1);
		// Extra comma parked out of view; element 0 of this list is the one MouseEnter moves
		// during the preview.
		GameObject comma = Instantiate(m_dot);
		comma.GetComponent<TextMesh>().text = ",";
		comma.transform.position = new Vector2(100, 100);
		m_listcomma.Add(comma);
		
		// Hides the comma when no digit lies to its left. e.g. 4 digits with choice 0: dot at
		// -0.97, comma at -3.07, first digit at -2.72, so the comma is scaled to zero.
		if (list[0].transform.position.x > comma1.transform.position.x) {
			comma1.transform.localScale = new Vector2(0, 0);
		}
		
		// Overwritten on every call; all rows share the round's dot choice and right edge, so the
		// x is the same whichever row came last.
		m_vecdot = dot.transform.position;
	}

	/// <summary>
	/// Appends one text clone per decimal digit of a, with no separators, so callers pass a list
	/// that is empty; NewTest and DesstroyList clear the lists between rounds.
	/// </summary>
	private void InitTopic(int a, List<GameObject> list)
	{
		string b = a + "";
		for (int i=0; i<b.Length; i++) {
			GameObject text = Instantiate(m_text);
			
			list.Add(text);
		}
		for (int i=0; i<b.Length; i++) {
			
			list[i].GetComponent<TextMesh>().text = b.Substring(i, 1);
		}
	}
			
	#endregion
	
	#region Actions
	
	/// <summary>
	/// m_currentTest is unchanged, so the rebuilt round shows the same two numbers.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	#endregion
	
	#region IOS Mouse Acttion
	
	/// <summary>
	/// Mouseies the OS mouse actions.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	private void iOSMouseActions(GameObject sender, string eventString)//IOS
	{
		// The confirm button is left out, so a later confirm press does not replace the remembered
		// cell.
		if (sender != p_iOSConfirmButton) { 
			m_obj = sender; 
		}
		// The first two name characters select the upper (C1) or lower (C2) row; other senders
		// match neither branch.
		string sub = sender.name.Substring(0, 2);
		//Mouse Down Actions
		if (eventString == "down") {
			m_enter = false;
			m_enter1 = true;
			m_listcomma[0].transform.position = new Vector2(100, 100);
			for (int i=0; i<m_listclick1.Count; i++) {
				m_listclick1[i].GetComponent<TextMesh>().text = "";
				m_listclick2[i].GetComponent<TextMesh>().text = "";
			}
			m_symboladd.transform.position = new Vector2(m_listclick1[m_objnumber - 1].transform.position.x - 0.6f, -3.04f);
			m_symbolmul.transform.position = new Vector2(m_listclick2[m_objnumber - 1].transform.position.x - 0.6f, -3.86f);
			m_listclick1[m_objnumber - 1].GetComponent<TextMesh>().text = 1 + "";
			m_listclick2[m_objnumber - 1].GetComponent<TextMesh>().text = 1 + "";
			if (sub == "C1") {
				m_obj = sender;
				MouseEnter(m_listclick1, m_symboladd);
			} else if (sub == "C2") {
				m_obj = sender;
				MouseEnter(m_listclick2, m_symbolmul);
			}
		}
		//Mouse Up Actions
		if (eventString == "up" && m_enter1 && (sub == "C1" || sub == "C2")) {
			m_duringAnimation = true;
			m_enter = true;
			//避免迭代器執行時間外發生 (點擊)
			for (int i=0; i<m_listclick1.Count; i++) {
				m_listclick1[i].GetComponent<BoxCollider2D>().enabled = false;
				m_listclick2[i].GetComponent<BoxCollider2D>().enabled = false;
			}
			if (sub == "C1") {
				m_obj = sender;
				m_listcomma[0].transform.parent = m_listclick1[3].transform;
				for (int i=0; i<m_listclick2.Count; i++) {
					m_listclick2[i].transform.position = new Vector2(100, 100);
				}
				StartCoroutine(MouseDown1(m_listclick1));
			} else if (sub == "C2") {
				m_obj = sender;
				m_listcomma[0].transform.parent = m_listclick2[3].transform;
				for (int i=0; i<m_listclick1.Count; i++) {
					m_listclick1[i].transform.position = new Vector2(100, 100);
				}
				StartCoroutine(MouseDown2(m_listclick2));
			}
		}
		//變回回復狀態敘述
		if (eventString == "exit") {
			m_enter1 = false;
			if (!m_enter) {
				m_listcomma[0].transform.position = new Vector2(100, 100);
				for (int i=0; i<m_listclick1.Count; i++) {
					m_listclick1[i].GetComponent<TextMesh>().text = "";
					m_listclick2[i].GetComponent<TextMesh>().text = "";
				}
				m_symboladd.transform.position = new Vector2(m_listclick1[m_objnumber - 1].transform.position.x - 0.6f, -3.04f);
				m_symbolmul.transform.position = new Vector2(m_listclick2[m_objnumber - 1].transform.position.x - 0.6f, -3.86f);
				m_listclick1[m_objnumber - 1].GetComponent<TextMesh>().text = 1 + "";
				m_listclick2[m_objnumber - 1].GetComponent<TextMesh>().text = 1 + "";
			}
		}
		
	}

	#endregion
	
	#region Mouse Actions
	
	/// <summary>
	/// Mouses the actions.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Checked before anything else, so nothing, redo included, is handled while an answer
		// animation plays.
		if (m_duringAnimation)
			return;
		
		base.MouseActions(sender, eventString);
		
		if (p_blocked) {
			return;
		}
		
		// Redo rebuilds the same round through NewTest and resets the tablet confirm button.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
			base.ChangeiOSConfirmButton(false);
		}
		
		// Status-bar children are handled by the base class alone.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		// Tablets get their own mapping of touch events; the rest of this method is desktop only.
		if (ResourceManager.Instance.isTablet) {//IOS
			iOSMouseActions(sender, eventString);
			return;
		}
		string sub = sender.name.Substring(0, 2);
		//Mouse Enter
		if (eventString == "enter") {
			m_enter = false;
			m_listcomma[0].transform.position = new Vector2(100, 100);
			for (int i=0; i<m_listclick1.Count; i++) {
				m_listclick1[i].GetComponent<TextMesh>().text = "";
				m_listclick2[i].GetComponent<TextMesh>().text = "";
			}
			m_symboladd.transform.position = new Vector2(m_listclick1[m_objnumber - 1].transform.position.x - 0.6f, -3.04f);
			m_symbolmul.transform.position = new Vector2(m_listclick2[m_objnumber - 1].transform.position.x - 0.6f, -3.86f);
			m_listclick1[m_objnumber - 1].GetComponent<TextMesh>().text = 1 + "";
			m_listclick2[m_objnumber - 1].GetComponent<TextMesh>().text = 1 + "";
			if (sub == "C1") {
				m_obj = sender;
				MouseEnter(m_listclick1, m_symboladd);
			} else if (sub == "C2") {
				m_obj = sender;
				MouseEnter(m_listclick2, m_symbolmul);
			}
		}
		//Mouse Down Actions
		if (eventString == "down") {	
			// The lock and the collider shutdown come before the row check, so they apply to any
			// sender that reaches this point.
			m_duringAnimation = true;
			m_enter = true;
			//避免迭代器執行時間外發生 (點擊)
			for (int i=0; i<m_listclick1.Count; i++) {
				m_listclick1[i].GetComponent<BoxCollider2D>().enabled = false;
				m_listclick2[i].GetComponent<BoxCollider2D>().enabled = false;
			}
			if (sub == "C1") {
				m_obj = sender;
				// The preview comma is parented to the pressed row so it follows that row's
				// animation, and the other row is parked away.
				m_listcomma[0].transform.parent = m_listclick1[3].transform;
				for (int i=0; i<m_listclick2.Count; i++) {
					m_listclick2[i].transform.position = new Vector2(100, 100);
				}
				StartCoroutine(MouseDown1(m_listclick1));
			} else if (sub == "C2") {
				m_obj = sender;
				m_listcomma[0].transform.parent = m_listclick2[3].transform;
				for (int i=0; i<m_listclick1.Count; i++) {
					m_listclick1[i].transform.position = new Vector2(100, 100);
				}
				StartCoroutine(MouseDown2(m_listclick2));
			}
		}
		//Mouse Exit
		if (eventString == "exit" && !m_enter) {//已點擊時 mouse exit無效
			m_listcomma[0].transform.position = new Vector2(100, 100);
			for (int i=0; i<m_listclick1.Count; i++) {
				m_listclick1[i].GetComponent<TextMesh>().text = "";
				m_listclick2[i].GetComponent<TextMesh>().text = "";
			}
			m_symboladd.transform.position = new Vector2(m_listclick1[m_objnumber - 1].transform.position.x - 0.6f, -3.04f);
			m_symbolmul.transform.position = new Vector2(m_listclick2[m_objnumber - 1].transform.position.x - 0.6f, -3.86f);
			m_listclick1[m_objnumber - 1].GetComponent<TextMesh>().text = 1 + "";
			m_listclick2[m_objnumber - 1].GetComponent<TextMesh>().text = 1 + "";
		}
	}
	
	#endregion
	
	/// <summary>
	/// Redraws the preview for the hovered column by comparing its cell number with m_objnumber.
	/// e.g. m_objnumber 6 and cell 3: n = 3, cells at indexes 5, 4 and 3 show 0, index 2 shows 1,
	/// and the sign sits left of index 2. Columns more than two right or six left of the ones cell
	/// keep the default preview.
	/// </summary>
	private void MouseEnter(List<GameObject> list, GameObject gameobj)
	{
		// Reads the third name character, so it relies on the C<row><column> naming from
		// InitClick.
		int count = int.Parse(m_obj.name.Substring(2, 1));
		// Columns right of the ones cell show a fraction: n = 1 gives 0 then 1, n = 2 gives 0, 0,
		// 1. The sign stays left of the ones cell.
		if (count > m_objnumber) {
			int n = count - m_objnumber;	
			switch (n) {
			case 1:
				list[m_objnumber - 1].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber].GetComponent<TextMesh>().text = 1 + "";
				break;
			case 2:
				list[m_objnumber - 1].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber + 1].GetComponent<TextMesh>().text = 1 + "";
				break;
			default:
				break;
			}
		} else if (count < m_objnumber) {
			// Columns to the left turn the ones cell and every cell between into 0 and the hovered
			// cell into 1, and the sign moves 0.6 left of that 1.
			int n = m_objnumber - count;
			switch (n) {
			case 1:
				list[m_objnumber - 1].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 2].GetComponent<TextMesh>().text = 1 + "";
				gameobj.transform.position = new Vector2(list[m_objnumber - 2].transform.position.x - 0.6f, gameobj.transform.position.y);
				break;
			case 2:
				list[m_objnumber - 1].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 2].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 3].GetComponent<TextMesh>().text = 1 + "";
				gameobj.transform.position = new Vector2(list[m_objnumber - 3].transform.position.x - 0.6f, gameobj.transform.position.y);
				break;
			case 3:
				list[m_objnumber - 1].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 2].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 3].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 4].GetComponent<TextMesh>().text = 1 + "";
				gameobj.transform.position = new Vector2(list[m_objnumber - 4].transform.position.x - 0.6f, gameobj.transform.position.y);
				// From n = 3 on, the preview number has a thousands digit, so the parked comma is
				// shown. Symbol x + 0.95 is 0.35 right of the leading 1, between it and the next
				// cell; larger n add the extra offsets seen below.
				m_listcomma[0].transform.position = new Vector2(gameobj.transform.position.x + 0.95f, gameobj.transform.position.y);
				break;
			case 4:
				list[m_objnumber - 1].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 2].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 3].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 4].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 5].GetComponent<TextMesh>().text = 1 + "";
				gameobj.transform.position = new Vector2(list[m_objnumber - 5].transform.position.x - 0.6f, gameobj.transform.position.y);
				m_listcomma[0].transform.position = new Vector2(gameobj.transform.position.x + 0.95f + 0.7f, gameobj.transform.position.y);
				break;
			case 5:
				list[m_objnumber - 1].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 2].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 3].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 4].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 5].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 6].GetComponent<TextMesh>().text = 1 + "";
				gameobj.transform.position = new Vector2(list[m_objnumber - 6].transform.position.x - 0.6f, gameobj.transform.position.y);
				m_listcomma[0].transform.position = new Vector2(gameobj.transform.position.x + 0.95f + 1.4f, gameobj.transform.position.y);
				break;
			case 6:
				list[m_objnumber - 1].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 2].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 3].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 4].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 5].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 6].GetComponent<TextMesh>().text = 0 + "";
				list[m_objnumber - 7].GetComponent<TextMesh>().text = 1 + "";
				gameobj.transform.position = new Vector2(list[m_objnumber - 7].transform.position.x - 0.6f, gameobj.transform.position.y);
				m_listcomma[0].transform.position = new Vector2(gameobj.transform.position.x + 0.95f + 1.8f, gameobj.transform.position.y);
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Builds the add-round result row at height f from b, with dot and comma, and colours it
	/// yellow before destroying the old top row it replaces.
	/// </summary>
	private void InitTextAdd(int b, float f)
	{
		InitTopic(b, m_listmultext1);
		for (int i=0; i<m_listmultext1.Count; i++) {
			m_listmultext1[i].transform.position = new Vector2(-0.62f - 0.7f * (m_listmultext1.Count - 1 - i), f);
		}
		InitDot(m_listmultext1); 
		for (int j=0; j<m_listmultext1.Count; j++) {
			m_listmultext1[j].GetComponent<TextMesh>().color = Color.yellow;
		}
		//刪除已存在的GameObject 必須透過Destroy 而非Destroy Immediate
		DesstroyList(m_listmultext);
	}
	
	/// <summary>
	/// Builds the subtract-round result row from b at the top height -0.62, then destroys the sum
	/// row it replaces.
	/// </summary>
	private void InitTextMul(int b, float f)
	{
		InitTopic(b, m_listaddtext1);
		for (int i=0; i<m_listaddtext1.Count; i++) {
			m_listaddtext1[i].transform.position = new Vector2(-0.62f - 0.7f * (m_listaddtext1.Count - 1 - i), -0.62f);
		}
		InitDot(m_listaddtext1);
		for (int j=0; j<m_listaddtext1.Count; j++) {
			m_listaddtext1[j].GetComponent<TextMesh>().color = Color.yellow;
		}
		DesstroyList(m_listaddtext);
	}
	
	/// <summary>
	/// Upper-row (add) commit: squashes the row into the top line, computes the result, then plays
	/// the pass or fail sequence.
	/// </summary>
	private IEnumerator MouseDown1(List<GameObject> list)
	{
		// Cell number 1 to 7; cell a adds 10^(7-a), so cell 1 adds 1,000,000 and cell 7 adds 1.
		int a = int.Parse(m_obj.name.Substring(2, 1));
		
		for (int i=0; i<list.Count; i++) {
			// Over 0.8 s the pressed row slides up to the top line while its height shrinks to
			// zero, and the 0.85 s wait below lets this finish before the result appears.
			iTween.MoveTo(list[i].gameObject, iTween.Hash("y", -0.62f, "time", 0.8f, "easetype", iTween.EaseType.linear));
			iTween.ScaleTo(list[i].gameObject, iTween.Hash("y", 0, "time", 0.8f, "easetype", iTween.EaseType.linear));
		}
		m_symboladd.transform.localScale = new Vector2(0, 0);
		m_symbolmul.transform.localScale = new Vector2(0, 0);
		
		//延遲執行
		yield return new WaitForSeconds(0.85f);
		
		// Add round: the result is the shown number plus the chosen power, and it passes only if
		// it equals the sum. e.g. 123,456 with cell 5 gives 123,556; if the sum was 123,556 that
		// passes.
		if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
			switch (a) {
			case 1:
				int num1 = m_listmul[m_currentTest] + 1000000;
				InitTextAdd(num1, -0.62f);
				if (num1 == m_listadd[m_currentTest]) {
					m_pass = true;
				} else {
					m_pass = false;
				}
				break;
			case 2:
				int num2 = m_listmul[m_currentTest] + 100000;
				InitTextAdd(num2, -0.62f);
				if (num2 == m_listadd[m_currentTest]) {
					m_pass = true;
				} else {
					m_pass = false;
				}
				break;
			case 3:
				int num3 = m_listmul[m_currentTest] + 10000;
				InitTextAdd(num3, -0.62f);
				if (num3 == m_listadd[m_currentTest]) {
					m_pass = true;
				} else {
					m_pass = false;
				}
				break;
			case 4:
				int num4 = m_listmul[m_currentTest] + 1000;
				InitTextAdd(num4, -0.62f);
				if (num4 == m_listadd[m_currentTest]) {
					m_pass = true;
				} else {
					m_pass = false;
				}
				break;
			case 5:
				int num5 = m_listmul[m_currentTest] + 100;
				InitTextAdd(num5, -0.62f);
				if (num5 == m_listadd[m_currentTest]) {
					m_pass = true;
				} else {
					m_pass = false;
				}
				break;
			case 6:
				int num6 = m_listmul[m_currentTest] + 10;
				InitTextAdd(num6, -0.62f);
				if (num6 == m_listadd[m_currentTest]) {
					m_pass = true;
				} else {
					m_pass = false;
				}
				break;
			case 7:
				int num7 = m_listmul[m_currentTest] + 1;
				InitTextAdd(num7, -0.62f);
				if (num7 == m_listadd[m_currentTest]) {
					m_pass = true;
				} else {
					m_pass = false;
				}
				break;
			}
		} else {
			// Subtract round: adding can never reach the smaller target, so every case fails after
			// showing the sum plus the chosen power.
			switch (a) {
			case 1:
				int num1 = m_listadd[m_currentTest] + 1000000;
				InitTextMul(num1, -0.62f);
				m_pass = false;
				break;
			case 2:
				int num2 = m_listadd[m_currentTest] + 100000;
				InitTextMul(num2, -0.62f);
				m_pass = false;
				break;
			case 3:
				int num3 = m_listadd[m_currentTest] + 10000;
				InitTextMul(num3, -0.62f);
				m_pass = false;
				break;
			case 4:
				int num4 = m_listadd[m_currentTest] + 1000;
				InitTextMul(num4, -0.62f);
				m_pass = false;
				break;
			case 5:
				int num5 = m_listadd[m_currentTest] + 100;
				InitTextMul(num5, -0.62f);
				m_pass = false;
				break;
			case 6:
				int num6 = m_listadd[m_currentTest] + 10;
				InitTextMul(num6, -0.62f);
				m_pass = false;
				break;
			case 7:
				int num7 = m_listadd[m_currentTest] + 1;
				InitTextMul(num7, -0.62f);
				m_pass = false;
				break;
			}
		}
		yield return new WaitForSeconds(0.2f);
		// Hides the click-row dots; the comma and cells were already squashed to zero height.
		for (int i=0; i<m_listdot.Count; i++) {
			m_listdot[i].transform.localScale = new Vector2(0, 0);
		}
		// Pass sequence: the digits fly into the pipeline's third child while shrinking (0.8 s),
		// then reappear small in a line on the cloud, 0.3 apart from x -3.23, turn dark grey, and
		// ride away with the cloud over 3 s before PassTrouble.
		if (m_pass) {
			for (int i=0; i<m_listmultext1.Count; i++) {
				iTween.MoveTo(m_listmultext1[i].gameObject, iTween.Hash("x", m_pipeline.transform.GetChild(2).transform.position.x, "y", 0.6f, "time", 0.8f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo(m_listmultext1[i].gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.8f, "easetype", iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(0.9f);
			for (int i=0; i<m_listmultext1.Count; i++) {
				iTween.MoveTo(m_listmultext1[i].gameObject, iTween.Hash("x", -3.23f + 0.3 * i, "y", 4.4f, "time", 0.8f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo(m_listmultext1[i].gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
				// Parented to the cloud so that they travel with it when it moves to x 10.
				m_listmultext1[i].transform.parent = m_cloud.transform;
			}
			yield return new WaitForSeconds(0.9f);
			for (int i=0; i<m_listmultext1.Count; i++) {
				m_listmultext1[i].GetComponent<TextMesh>().color = new Color32(57, 57, 57, 255);
				if (m_listmultext1[i].transform.childCount != 0) {
					m_listmultext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(57, 57, 57, 255);
				}
			}
			iTween.MoveTo(m_cloud, iTween.Hash("x", 10, "time", 3, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(3.1f);
			PassTrouble();
		} else {
			// Fail sequence: the result row, whichever list holds it in this mode, turns red and
			// drops 4 units over 1.2 s, then blinks between the alternate colour and red every 0.3
			// s before Failing.
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
				for (int i=0; i<m_listmultext1.Count; i++) {	
					m_listmultext1[i].GetComponent<TextMesh>().color = Color.red;
					if (m_listmultext1[i].transform.childCount != 0) {
						m_listmultext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
						m_listmultext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
					}
					iTween.MoveTo(m_listmultext1[i].gameObject, iTween.Hash("y", m_listmultext1[i].transform.position.y - 4f, "time", 1.2f, "easetype", iTween.EaseType.linear));
				}
			} else {
				for (int i=0; i<m_listaddtext1.Count; i++) {	
					m_listaddtext1[i].GetComponent<TextMesh>().color = Color.red;
					if (m_listaddtext1[i].transform.childCount != 0) {
						m_listaddtext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
						m_listaddtext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
					}
					iTween.MoveTo(m_listaddtext1[i].gameObject, iTween.Hash("y", m_listaddtext1[i].transform.position.y - 4f, "time", 1.2f, "easetype", iTween.EaseType.linear));
				}
			}
			yield return new WaitForSeconds(1.5f);
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
				for (int i=0; i<m_listmultext1.Count; i++) {	
					m_listmultext1[i].GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					if (m_listmultext1[i].transform.childCount != 0) {
						m_listmultext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
						m_listmultext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					}
				}
			} else {
				for (int i=0; i<m_listaddtext1.Count; i++) {	
					m_listaddtext1[i].GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					if (m_listaddtext1[i].transform.childCount != 0) {
						m_listaddtext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
						m_listaddtext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					}
				}
			}
			yield return new WaitForSeconds(0.3f);
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
				for (int i=0; i<m_listmultext1.Count; i++) {	
					m_listmultext1[i].GetComponent<TextMesh>().color = Color.red;
					if (m_listmultext1[i].transform.childCount != 0) {
						m_listmultext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
						m_listmultext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
					}
				}
			} else {
				for (int i=0; i<m_listaddtext1.Count; i++) {	
					m_listaddtext1[i].GetComponent<TextMesh>().color = Color.red;
					if (m_listaddtext1[i].transform.childCount != 0) {
						m_listaddtext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
						m_listaddtext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
					}
				}
			}
			yield return new WaitForSeconds(0.3f);
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
				for (int i=0; i<m_listmultext1.Count; i++) {	
					m_listmultext1[i].GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					if (m_listmultext1[i].transform.childCount != 0) {
						m_listmultext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
						m_listmultext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					}
				}
			} else {
				for (int i=0; i<m_listaddtext1.Count; i++) {	
					m_listaddtext1[i].GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					if (m_listaddtext1[i].transform.childCount != 0) {
						m_listaddtext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
						m_listaddtext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					}
				}
			}
			yield return new WaitForSeconds(0.3f);
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
				for (int i=0; i<m_listmultext1.Count; i++) {	
					m_listmultext1[i].GetComponent<TextMesh>().color = Color.red;
					if (m_listmultext1[i].transform.childCount != 0) {
						m_listmultext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
						m_listmultext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
					}
				}
			} else {
				for (int i=0; i<m_listaddtext1.Count; i++) {	
					m_listaddtext1[i].GetComponent<TextMesh>().color = Color.red;
					if (m_listaddtext1[i].transform.childCount != 0) {
						m_listaddtext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
						m_listaddtext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
					}
				}
			}
			yield return new WaitForSeconds(1.0f);
			Failing();
		}
	}
	
	/// <summary>
	/// Lower-row (subtract) commit: the same animation and timeline as MouseDown1, but the chosen
	/// power is subtracted.
	/// </summary>
	private IEnumerator MouseDown2(List<GameObject> list)
	{
		int a = int.Parse(m_obj.name.Substring(2, 1));
		for (int i=0; i<list.Count; i++) {
			iTween.MoveTo(list[i].gameObject, iTween.Hash("y", -0.62f, "time", 0.8f, "easetype", iTween.EaseType.linear));
			iTween.ScaleTo(list[i].gameObject, iTween.Hash("y", 0, "time", 0.8f, "easetype", iTween.EaseType.linear));
		}
		m_symboladd.transform.localScale = new Vector2(0, 0);
		m_symbolmul.transform.localScale = new Vector2(0, 0);
		
		//延遲執行
		yield return new WaitForSeconds(0.85f);
		
		if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
			switch (a) {
			case 1:
				// Add round: subtracting can never reach the larger target, so every case fails. A
				// negative result shows the shown number unchanged; e.g. 123,456 with cell 1 gives
				// -876,544.
				int num1 = m_listmul[m_currentTest] - 1000000;
				if (num1 < 0) {
					InitTextAdd(m_listmul[m_currentTest], -0.62f);
					m_pass = false;
				} else {
					InitTextAdd(num1, -0.62f);
					m_pass = false;
				}
				break;
			case 2:
				int num2 = m_listmul[m_currentTest] - 100000;
				if (num2 < 0) {
					InitTextAdd(m_listmul[m_currentTest], -0.62f);
					m_pass = false;
				} else {
					InitTextAdd(num2, -0.62f);
					m_pass = false;
				}
				break;
			case 3:
				int num3 = m_listmul[m_currentTest] - 10000;
				if (num3 < 0) {
					InitTextAdd(m_listmul[m_currentTest], -0.62f);
					m_pass = false;
				} else {
					InitTextAdd(num3, -0.62f);
					m_pass = false;
				}
				break;
			case 4:
				int num4 = m_listmul[m_currentTest] - 1000;
				if (num4 < 0) {
					InitTextAdd(m_listmul[m_currentTest], -0.62f);
					m_pass = false;
				} else {
					InitTextAdd(num4, -0.62f);
					m_pass = false;
				}
				break;
			case 5:
				int num5 = m_listmul[m_currentTest] - 100;
				if (num5 < 0) {
					InitTextAdd(m_listmul[m_currentTest], -0.62f);
					m_pass = false;
				} else {
					InitTextAdd(num5, -0.62f);
					m_pass = false;
				}
				break;
			case 6:
				int num6 = m_listmul[m_currentTest] - 10;
				if (num6 < 0) {
					InitTextAdd(m_listmul[m_currentTest], -0.62f);
					m_pass = false;
				} else {
					InitTextAdd(num6, -0.62f);
					m_pass = false;
				}
				break;
			case 7:
				int num7 = m_listmul[m_currentTest] - 1;
				if (num7 < 0) {
					InitTextAdd(m_listmul[m_currentTest], -0.62f);
					m_pass = false;
				} else {
					InitTextAdd(num7, -0.62f);
					m_pass = false;
				}
				break;
			}
		} else {
			switch (a) {
			case 1:
				// Subtract round: the sum minus the power must equal the shown number. e.g. sum
				// 123,556 with cell 5 gives 123,456 and passes; a negative result redisplays the
				// sum and fails.
				int num1 = m_listadd[m_currentTest] - 1000000;
				if (num1 < 0) {
					InitTextMul(m_listadd[m_currentTest], -0.62f);
					m_pass = false;
				} else {
					InitTextMul(num1, -0.62f);
					if (num1 == m_listmul[m_currentTest]) {
						m_pass = true;
					} else {
						m_pass = false;
					}
				}
				break;
			case 2:
				int num2 = m_listadd[m_currentTest] - 100000;
				if (num2 < 0) {
					InitTextMul(m_listadd[m_currentTest], -0.62f);
					m_pass = false;
				} else {
					InitTextMul(num2, -0.62f);
					if (num2 == m_listmul[m_currentTest]) {
						m_pass = true;
					} else {
						m_pass = false;
					}
				}
				break;
			case 3:
				int num3 = m_listadd[m_currentTest] - 10000;
				if (num3 < 0) {
					InitTextMul(m_listadd[m_currentTest], -0.62f);
					m_pass = false;
				} else {
					InitTextMul(num3, -0.62f);
					if (num3 == m_listmul[m_currentTest]) {
						m_pass = true;
					} else {
						m_pass = false;
					}
				}
				break;
			case 4:
				int num4 = m_listadd[m_currentTest] - 1000;
				if (num4 < 0) {
					InitTextMul(m_listadd[m_currentTest], -0.62f);
					m_pass = false;
				} else {
					InitTextMul(num4, -0.62f);
					if (num4 == m_listmul[m_currentTest]) {
						m_pass = true;
					} else {
						m_pass = false;
					}
				}
				break;
			case 5:
				int num5 = m_listadd[m_currentTest] - 100;
				if (num5 < 0) {
					InitTextMul(m_listadd[m_currentTest], -0.62f);
					m_pass = false;
				} else {
					InitTextMul(num5, -0.62f);
					if (num5 == m_listmul[m_currentTest]) {
						m_pass = true;
					} else {
						m_pass = false;
					}
				}
				break;
			case 6:
				int num6 = m_listadd[m_currentTest] - 10;
				if (num6 < 0) {
					InitTextMul(m_listadd[m_currentTest], -0.62f);
					m_pass = false;
				} else {
					InitTextMul(num6, -0.62f);
					if (num6 == m_listmul[m_currentTest]) {
						m_pass = true;
					} else {
						m_pass = false;
					}
				}
				break;
			case 7:
				int num7 = m_listadd[m_currentTest] - 1;
				if (num7 < 0) {
					InitTextMul(m_listadd[m_currentTest], -0.62f);
					m_pass = false;
				} else {
					InitTextMul(num7, -0.62f);
					if (num7 == m_listmul[m_currentTest]) {
						m_pass = true;
					} else {
						m_pass = false;
					}
				}
				break;
			}
		}
		yield return new WaitForSeconds(0.2f);
		for (int i=0; i<m_listdot.Count; i++) {
			m_listdot[i].transform.localScale = new Vector2(0, 0);
		}
		// Only a subtract round can pass here, so the fly-away uses the subtract result list.
		if (m_pass) {
			for (int i=0; i<m_listaddtext1.Count; i++) {
				iTween.MoveTo(m_listaddtext1[i].gameObject, iTween.Hash("x", m_pipeline.transform.GetChild(2).transform.position.x, "y", 0.6f, "time", 0.8f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo(m_listaddtext1[i].gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.8f, "easetype", iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(0.9f);
			for (int i=0; i<m_listaddtext1.Count; i++) {
				iTween.MoveTo(m_listaddtext1[i].gameObject, iTween.Hash("x", -3.23f + 0.3 * i, "y", 4.4f, "time", 0.8f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo(m_listaddtext1[i].gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
				m_listaddtext1[i].transform.parent = m_cloud.transform;
			}
			yield return new WaitForSeconds(0.9f);
			for (int i=0; i<m_listaddtext1.Count; i++) {
				m_listaddtext1[i].GetComponent<TextMesh>().color = new Color32(57, 57, 57, 255);
				if (m_listaddtext1[i].transform.childCount != 0) {
					m_listaddtext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(57, 57, 57, 255);
				}
			}
			iTween.MoveTo(m_cloud, iTween.Hash("x", 10, "time", 3, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(3.1f);
			PassTrouble();
		} else {
			// The failing row is chosen by mode, since both modes can reach this branch.
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
				for (int i=0; i<m_listmultext1.Count; i++) {	
					m_listmultext1[i].GetComponent<TextMesh>().color = Color.red;//red
					if (m_listmultext1[i].transform.childCount != 0) {
						m_listmultext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
						m_listmultext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
					}
					iTween.MoveTo(m_listmultext1[i].gameObject, iTween.Hash("y", m_listmultext1[i].transform.position.y - 4f, "time", 1.2f, "easetype", iTween.EaseType.linear));
				}
			} else {
				for (int i=0; i<m_listaddtext1.Count; i++) {	
					m_listaddtext1[i].GetComponent<TextMesh>().color = Color.red;//red
					if (m_listaddtext1[i].transform.childCount != 0) {
						m_listaddtext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
						m_listaddtext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
					}
					iTween.MoveTo(m_listaddtext1[i].gameObject, iTween.Hash("y", m_listaddtext1[i].transform.position.y - 4f, "time", 1.2f, "easetype", iTween.EaseType.linear));
				}
			}
			yield return new WaitForSeconds(1.5f);
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
				for (int i=0; i<m_listmultext1.Count; i++) {	
					m_listmultext1[i].GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					if (m_listmultext1[i].transform.childCount != 0) {
						m_listmultext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
						m_listmultext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					}
				}
			} else {
				for (int i=0; i<m_listaddtext1.Count; i++) {	
					m_listaddtext1[i].GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					if (m_listaddtext1[i].transform.childCount != 0) {
						m_listaddtext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
						m_listaddtext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					}
				}	
			}
			yield return new WaitForSeconds(0.3f);
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
				for (int i=0; i<m_listmultext1.Count; i++) {	
					m_listmultext1[i].GetComponent<TextMesh>().color = Color.red;
					if (m_listmultext1[i].transform.childCount != 0) {
						m_listmultext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
						m_listmultext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
					}
				}
			} else {
				for (int i=0; i<m_listaddtext1.Count; i++) {	
					m_listaddtext1[i].GetComponent<TextMesh>().color = Color.red;
					if (m_listaddtext1[i].transform.childCount != 0) {
						m_listaddtext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
						m_listaddtext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
					}
				}	
			}
			yield return new WaitForSeconds(0.3f);
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
				for (int i=0; i<m_listmultext1.Count; i++) {	
					m_listmultext1[i].GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					if (m_listmultext1[i].transform.childCount != 0) {
						m_listmultext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
						m_listmultext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					}
				}
			} else {
				for (int i=0; i<m_listaddtext1.Count; i++) {	
					m_listaddtext1[i].GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					if (m_listaddtext1[i].transform.childCount != 0) {
						m_listaddtext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
						m_listaddtext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = new Color32(193, 208, 138, 255);
					}
				}		
			}
			yield return new WaitForSeconds(0.3f);
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0)) {
				for (int i=0; i<m_listmultext1.Count; i++) {	
					m_listmultext1[i].GetComponent<TextMesh>().color = Color.red;//red
					if (m_listmultext1[i].transform.childCount != 0) {
						m_listmultext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
						m_listmultext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
					}
				}
			} else {
				for (int i=0; i<m_listaddtext1.Count; i++) {	
					m_listaddtext1[i].GetComponent<TextMesh>().color = Color.red;
					if (m_listaddtext1[i].transform.childCount != 0) {
						m_listaddtext1[i].transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
						m_listaddtext1[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().color = Color.red;
					}
				}
			}
			yield return new WaitForSeconds(1.0f);
			Failing();
		}
	}
	
	/// <summary>
	/// Edits the loaded prefab itself, so every later Instantiate of the text template, and every
	/// clone of those clones, inherits the default Chinese font and its material.
	/// </summary>
	private void InitAllfont()
	{
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
	/// <summary>
	/// Marks the round solved and moves the player to the right beacon before reporting through
	/// Finish.
	/// </summary>
	private void PassTrouble()
	{
		m_currentTestIsCorrect = true;
		
		p_player.transform.position = p_beaconRight.transform.position;
		
		Finish();
	}

	/// <summary>
	/// Marks the round failed and sends the player back to the left beacon before reporting through
	/// Finish.
	/// </summary>
	private void Failing()
	{
		m_currentTestIsCorrect = false;
		
		p_player.transform.position = p_beaconLeft.transform.position;
		
		Finish();
	}
	
	/// <summary>
	/// Destroys every object and list entry from the previous build, resets the per-round state,
	/// and rebuilds with the current m_currentTest: advanced after a pass, the same after a failure
	/// or redo.
	/// </summary>
	protected override void NewTest()
	{
		DesstroyList(m_listdot);
		DesstroyList(m_listcomma);
		DesstroyList(m_listdot1);
		DesstroyList(m_listcomma1);
		DesstroyList(m_listaddtext);
		DesstroyList(m_listaddtext1);
		DesstroyList(m_listmultext);
		DesstroyList(m_listmultext1);
		DesstroyList(m_listclick1);
		DesstroyList(m_listclick2);
		Destroy(m_bj);
		Destroy(m_pipeline);
		Destroy(m_symboladd);
		Destroy(m_symbolmul);
		
		Destroy(m_dot);
		Destroy(m_commma);
		Destroy(m_text);
		Destroy(m_cloud);
		Destroy(m_click);
		// m_objnumber is reset to 0 here and set again by InitSymbol inside BuildSectionUI.
		m_vecdot = Vector2.zero;
		m_objnumber = 0;
		m_pass = false;
		// Both enter flags start true, so an exit before any hover does not redraw the preview.
		m_enter = true;
		m_enter1 = true;
		m_duringAnimation = false;
		BuildSectionUI();
		base.ChangeiOSConfirmButton(false);//IOS
		
		draw = true;//Vector
	}

	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, while Clear empties the list at once,
	/// so the list can be refilled in the same frame.
	/// </summary>
	private void DesstroyList(List<GameObject> list)
	{
		for (int i=0; i<list.Count; i++) {
			Destroy(list[i]);
		}
		list.Clear();
	}
	
	#region Update Player Animation

	/// <summary>
	/// Forwards to the base class's failure animation.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	private void StartAnimation()
	{
	}
	
	#endregion
	
	/// <summary>
	/// On success the progress is the solved count over m_maxTest, e.g. 3 / 6 = 0.5; on failure the
	/// counter stays, so NewTest repeats the round.
	/// </summary>
	private void Finish()
	{
		// When test is finished, depending on result, update player and status bar
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float percentage = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(percentage);
		} else {
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		
		base.OnTestFinished();
	}

	private void drawBundleLines(List<Vector2> list1, List<Vector2> list2)
	{
		for (int i=0; i<ListLines.Count; i++) {
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		// Draws one grey segment 0.05 wide per entry of m_listvecStart, paired with the same index
		// of m_listvecStop, so the stop list must be at least as long.
		for (int i=0; i<m_listvecStart.Count; i++) {
			linePoints[0] = m_listvecStart[i];
			linePoints[1] = m_listvecStop[i];
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(new Color32(66, 66, 66, 255));
			line.Draw();
			ListLines.Add(line);
		}
		// Switches the vector canvas to world space with sorting order 10 once, while draw is
		// false.
		if (GameObject.Find("VectorCanvas") && !draw) {
			draw = true;
			GameObject _obj = GameObject.Find("VectorCanvas");// The object you wish to display it on in front
			_obj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			_obj.GetComponent<Canvas>().sortingOrder = 10;// A numnber higher than the object you wish to be in front of
		}
	}

	/// <summary>
	/// Takes the first entry of each of the three point lists as spline control points, stores
	/// them, and allocates a 101-point buffer before drawing.
	/// </summary>
	private void PointAdd()
	{
		lineParatPoints[0] = m_listvecfirst[0];
		lineParatPoints[1] = m_listvecsecond[0];
		lineParatPoints[2] = m_listvecthird[0];
		m_listarray.Add(lineParatPoints);
		lin = new Vector2[m_segment + 1];
		lineMaterial = p_defaultMaterial;
		SParat();
	}
	
	/// <summary>
	/// Each call draws a white spline, 0.04 wide, through every stored control triple and appends
	/// each new line to ListParatline.
	/// </summary>
	private void SParat()
	{
		for (int i=0; i<m_listarray.Count; i++) {
			line = new VectorLine("line", lin, lineMaterial, 0.04f, LineType.Continuous, Joins.Weld);
			line.SetColor(Color.white);//设定白色
			line.MakeSpline(m_listarray[i]);
			line.Draw();
			ListParatline.Add(line);
			
		}
		if (GameObject.Find("VectorCanvas") && !draw) {
			draw = true;
			GameObject _obj = GameObject.Find("VectorCanvas");// The object you wish to display it on in front
			_obj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			_obj.GetComponent<Canvas>().sortingOrder = 10;// A numnber higher than the object you wish to be in front of
		}
	}
}
