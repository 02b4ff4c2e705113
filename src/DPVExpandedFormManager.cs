/*
 * Runs a place-value exercise: a random four- or five-digit number is shown as digits and as a row
 * of expanded-form terms, and the player stacks items on each place column with add and remove
 * buttons until each stack height matches its digit. Start loads prefabs and picks six numbers for
 * the level, then BuildSectionUI builds the scene, and ResolutionNumber splits the current number
 * into per-column digit texts and term objects. Every frame until submission, Update gates the
 * buttons by stack count and only allows submitting once all stacking animations have settled.
 * Submitting reveals the counts and runs a chain of per-place coroutines from the highest place
 * down, ending in ShowAnswer or Failing, both of which reach Finish. NewTest destroys every object
 * and rebuilds the scene for the current test index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Levels 0 and 2 use four columns and levels 1 and 3 use five. Levels 2 and 3 show the same digits
/// as a number with two decimal places, and level 3 also reorders the expanded-form terms before
/// laying them out.
/// </summary>
public class DPVExpandedFormManager : SectionManager {

	/// <summary>
	/// Button currently highlighted or pressed. The tablet path matches "up" and "exit" events
	/// against it, and the confirm button only submits when its name starts with "dir".
	/// </summary>
	private GameObject m_obj;
	/// <summary>
	/// Container that the count texts, the plus symbols and the final answer text are parented
	/// into, so ShowAnswer can move and scale them together. ShowAnswer1 finds its last two
	/// children by position, so the parenting order in CombinationNumberPostion matters.
	/// </summary>
	private GameObject m_empty;
	private GameObject m_bj2p;
	private GameObject m_bj_green;
	private GameObject m_bj_blue;
	private GameObject m_bj_pink1;
	private GameObject m_bj_pink2;
	private GameObject m_brace;
	private GameObject m_bj_tree;
	private GameObject m_breads;
	private GameObject m_zero;
	private GameObject m_text;
	private GameObject m_number;
	private GameObject m_symbol;
	private GameObject m_dir;
	private GameObject m_bowl;
	private GameObject m_buttonadd;
	private GameObject m_buttonred;

    /// <summary>
    /// Prefabs loaded from the asset bundle. BuildSectionUI instantiates one scene copy of each,
    /// and the per-column objects are cloned from those copies rather than from the prefabs.
    /// </summary>
    private GameObject m_emptyPrefabs;
    private GameObject m_bj2pPrefabs;
    private GameObject m_bj_greenPrefabs;
    private GameObject m_bj_bluePrefabs;
    private GameObject m_bj_pink1Prefabs;
	private GameObject m_bj_pink2Prefabs;
	private GameObject m_bracePrefabs;
	private GameObject m_bj_treePrefabs;
	private GameObject m_breadsPrefabs;
	private GameObject m_zeroPrefabs;
	private GameObject m_textPrefabs;
	private GameObject m_numberPrefabs;
	private GameObject m_symbolPrefabs;
	private GameObject m_dirPrefabs;
	private GameObject m_bowlPrefabs;
	private GameObject m_buttonaddPrefabs;
	private GameObject m_buttonredPrefabs;

	/// <summary>
	/// One brace per column. Their x positions are the columns the stacked items move to.
	/// </summary>
	private List<GameObject> m_listBraces = new List<GameObject> ();
	/// <summary>
	/// Children of the instantiated breads prefab, one template per place value from the lowest
	/// place up. InitBreads reads indexes 0 to 5, so the prefab needs at least six children.
	/// </summary>
	private List<GameObject> m_listBreads = new List<GameObject> ();
	/// <summary>
	/// Per-place pools of nine hidden copies shrunk into the bowl. AddBread clones element 0 of a
	/// pool, and MoveRedBread appends removed items back onto the pool.
	/// </summary>
	private List<GameObject> m_listIndividual = new List<GameObject> ();
	private List<GameObject> m_listTen = new List<GameObject> ();
	private List<GameObject> m_listHundred = new List<GameObject> ();
	private List<GameObject> m_listThousand = new List<GameObject> ();
	private List<GameObject> m_listTenThousand = new List<GameObject> ();
	private List<GameObject> m_listLakh = new List<GameObject> ();
	/// <summary>
	/// Items currently stacked in each column, in the order they were added. The last element is
	/// the top of the stack: Examize checks its position and MoveRedBread removes it.
	/// </summary>
	private List<GameObject> m_listMoveIndividual = new List<GameObject> ();
	private List<GameObject> m_listMoveTen = new List<GameObject> ();
	private List<GameObject> m_listMoveHundred = new List<GameObject> ();
	private List<GameObject> m_listMoveThousand = new List<GameObject> ();
	private List<GameObject> m_listMoveTenThousand = new List<GameObject> ();
	private List<GameObject> m_listMoveLakh = new List<GameObject> ();
	/// <summary>
	/// Decimal point texts created by PutEquatonpoint, destroyed by NewTest.
	/// </summary>
	private List<GameObject> m_listpoint = new List<GameObject> ();
	/// <summary>
	/// m_listText1 holds the target digit of each column, index 0 being the lowest place;
	/// m_listText2 holds the place labels; m_listText3 holds the player's counts, hidden until
	/// submission.
	/// </summary>
	private List<GameObject> m_listText1 = new List<GameObject> ();
	private List<GameObject> m_listText2 = new List<GameObject> ();
	private List<GameObject> m_listText3 = new List<GameObject> ();
	/// <summary>
	/// Clear buttons named "zero" plus the column index; the index digit is read back from
	/// character 4 of the name.
	/// </summary>
	private List<GameObject> m_listzero = new List<GameObject> ();
	/// <summary>
	/// Children of the number prefab instance. PutEquaton indexes this list by the parsed digit, so
	/// child i must be the glyph for digit i.
	/// </summary>
	private List<GameObject> m_listnumber = new List<GameObject> ();
	/// <summary>
	/// Expanded-form terms for the nonzero digits only, lowest place first. m_listResNumber1 is the
	/// reordered copy used for layout on level 3.
	/// </summary>
	private List<GameObject> m_listResNumber = new List<GameObject> ();
	private List<GameObject> m_listResNumber1 = new List<GameObject> ();
	/// <summary>
	/// One symbol per column. Symbol i sits between terms i-1 and i; symbol 0 sits right of the
	/// first term with its sprites hidden until ShowAnswer1 shows one.
	/// </summary>
	private List<GameObject> m_listEqutionSymbol = new List<GameObject> ();
	/// <summary>
	/// Add and remove buttons named "add" or "red" plus the column index. The input handlers read
	/// the index from character 3 of the name.
	/// </summary>
	private List<GameObject> m_listadd = new List<GameObject> ();
	private List<GameObject> m_listred = new List<GameObject> ();
	/// <summary>
	/// Per column, the count text padded with zeros for its place, set by GoUpRise. Only its first
	/// character is compared with the target digit.
	/// </summary>
	private List<string> m_liststr = new List<string>();
	private List<string> m_liststr1 = new List<string>();
	private List<int> m_listindividual = new List<int>();
	private List<int> m_listten = new List<int>();
	private List<int> m_listhundred = new List<int>();
	private List<int> m_listthousand = new List<int>();
	private List<int> m_listtenthousand = new List<int>();
	private List<int> m_listlakh = new List<int>();
	/// <summary>
	/// The six numbers picked once by InitGameVariables. NewTest does not clear them, so a rebuild
	/// shows the number at the current test index again.
	/// </summary>
	private List<int> m_listthousandnumber = new List<int>();
	private List<int> m_listtenthousandnumber = new List<int>();
	private List<int> m_listlakhnumber = new List<int>();

	/// <summary>
	/// Both the number of questions generated and the divisor for the progress fraction passed to
	/// the status bar.
	/// </summary>
	private int m_maxTest = 6;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation = false;
	private int m_currentLevel;



    // * Private
	private int m_a0;
	private int m_a1;
	private int m_a2;
	private int m_a3;
	private int m_a4;
	private int m_a5;
	/// <summary>
	/// Number of items the player has placed in each column. It picks the slot height for a new
	/// item, drives Locking, and tells Examize which slot the top item should reach.
	/// </summary>
	private int m_click0;
	private int m_click1;
	private int m_click2;
	private int m_click3;
	private int m_click4;
	private int m_click5;
	/// <summary>
	/// Number of columns built: 4 for levels 0 and 2, 5 for levels 1 and 3.
	/// </summary>
	private int m_init;
	/// <summary>
	/// Number of zero digits in the current number. The per-place coroutines lower it as they skip
	/// zero places, so that place minus m_count0 indexes the matching term in m_listResNumber.
	/// </summary>
	private int m_count0;
	/// <summary>
	/// Per-column settle markers written by Examize: the column's own value (1 to 6) when settled
	/// or empty, 60 while its top item is still moving.
	/// </summary>
	private int m_countcorrect = 100;
	private int m_countcorrect1 = 100;
	private int m_countcorrect2 = 100;
	private int m_countcorrect3 = 100;
	private int m_countcorrect4 = 100;
	private int m_countcorrect5 = 100;
	private int m_countcorrect6 = 100;
	private bool m_enter;
	private bool m_enter2;
	private bool m_enteronce;
	private bool m_enteronce1;
	/// <summary>
	/// Result of the latest GoUpRise comparison. The calling coroutine reads it two seconds after
	/// starting GoUpRise.
	/// </summary>
	private bool m_YesOrNo;
	/// <summary>
	/// Set when the answer is submitted; stops Update from polling Locking1 and Examize.
	/// </summary>
	private bool m_submit;
	/// <summary>
	/// Gates the clear buttons and the submit arrow. It is cleared while items are moving and set
	/// again once Examize finds every stack settled.
	/// </summary>
	private bool m_allowSubmit = true;

	/// <summary>
	/// The order matters: InitAllfont changes the text prefab loaded by LoadAssetBundle, and
	/// BuildSectionUI reads the level and the numbers chosen by InitGameVariables, indexed by
	/// m_currentTest.
	/// </summary>
	void Start () {

		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();

		m_currentTest = 0;
		InitAllfont();
		BuildSectionUI ();
	}

	/// <summary>
	/// Polls while the question is open. Locking1 recomputes every button's collider from the
	/// counts each frame, so any collider change made elsewhere lasts only until the next frame.
	/// </summary>
	void Update () {
		if (m_submit == false && p_blocked == false) {
			Locking1 ();
			Examize ();
		}
	}

	protected override void LoadAssetBundle () {
		
		m_bj2pPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section4_bj2p");
		m_bj_greenPrefabs = p_assetBundle.LoadAsset<GameObject>("sectino4_bj_green");
		m_bj_bluePrefabs = p_assetBundle.LoadAsset<GameObject>("sectino4_bj_blue");
		m_bj_pink1Prefabs = p_assetBundle.LoadAsset<GameObject>("sectino4_bj_pink1");
		m_bj_pink2Prefabs = p_assetBundle.LoadAsset<GameObject>("sectino4_bj_pink2");
		m_bracePrefabs = p_assetBundle.LoadAsset<GameObject>("sectino4_brace");
		m_bj_treePrefabs = p_assetBundle.LoadAsset<GameObject>("sectino4_bj_tree");
		m_breadsPrefabs = p_assetBundle.LoadAsset<GameObject>("sectino4_breads");
		m_zeroPrefabs = p_assetBundle.LoadAsset<GameObject>("sectino4_zero");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("sectino4_text");
		m_numberPrefabs = p_assetBundle.LoadAsset<GameObject>("section6_number");
		m_symbolPrefabs = p_assetBundle.LoadAsset<GameObject>("section6_symbol");
		m_dirPrefabs = p_assetBundle.LoadAsset<GameObject>("section6_dir");
		m_bowlPrefabs = p_assetBundle.LoadAsset<GameObject>("section6_bowl");
		m_buttonaddPrefabs = p_assetBundle.LoadAsset<GameObject>("section6_buttonadd");
		m_buttonredPrefabs = p_assetBundle.LoadAsset<GameObject>("section6_buttonred");
		m_emptyPrefabs = p_assetBundle.LoadAsset<GameObject>("section6_empty");

	}
		
	/// <summary>
	/// Reads the level from the game controller and fills the question list. The list matching the
	/// level must get m_maxTest entries, because BuildSectionUI indexes it with m_currentTest.
	/// </summary>
	protected override void InitGameVariables () {
		m_currentLevel = GameController.Instance.currentLevel;
		p_beaconMiddle.transform.localScale = new Vector2 (0.1f, 12f);

		if (m_currentLevel == 0 || m_currentLevel == 2) {
			for (int i = 0; i < m_maxTest; i++) {
				// Redraws until the value differs from the previous question. The int overload of
				// Random.Range excludes its upper bound, so the draws span 1000 to 9999 here and
				// 10000 to 99999 below. The first comparison is against the field's default 0,
				// which is outside the range.
				do {
					m_a0 = Random.Range (1000, 10000);
				} while (m_a0 == m_a1);
				m_a1 = m_a0;
				m_listthousandnumber.Add (m_a1);
			}
		} else if (m_currentLevel == 1 || m_currentLevel == 3) {
			for (int i = 0; i < m_maxTest; i++) {
				do {
					m_a2 = Random.Range (10000, 100000);
				} while (m_a2 == m_a3);
				m_a3 = m_a2;
				m_listtenthousandnumber.Add (m_a3);
			}
		}
	}

	/// <summary>
	/// Builds the per-place pools. Each pool holds nine clones of one template from the breads
	/// prefab, shrunk to zero scale inside the bowl.
	/// </summary>
	void InitBreads(){

		for (int i = 0; i < m_breads.transform.transform.childCount; i++) {
			// Each template gets its collider disabled and only its second sprite child shown, so
			// clones are not clickable and show a single sprite.
			m_breads.transform.GetChild(i).gameObject.GetComponent<BoxCollider2D>().enabled = false;
			m_breads.transform.GetChild (i).GetChild (0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
			m_breads.transform.GetChild (i).GetChild (1).gameObject.GetComponent<SpriteRenderer>().enabled = true;
			m_breads.transform.GetChild (i).GetChild (2).gameObject.GetComponent<SpriteRenderer> ().enabled = false;
			m_listBreads.Add (m_breads.transform.GetChild (i).gameObject);
		}
			

		// Pool names start with a letter per place (A for the lowest place through F for the
		// sixth). The input handlers only react to names beginning with "add", "red", "zer" or
		// "dir".
		for (int i = 0; i < 9; i++) {			
			GameObject obj = Instantiate (m_listBreads[0].gameObject);
			obj.name = "A" + i + "";
			m_listIndividual.Add (obj);
		}
			
		for (int i = 0; i < 9; i++) {			
			GameObject obj = Instantiate (m_listBreads[1].gameObject);
			obj.name = "B" + i + "";
			m_listTen.Add (obj);
		}
			
		for (int i = 0; i < 9; i++) {			
			GameObject obj = Instantiate (m_listBreads[2].gameObject);
			obj.name = "C" + i + "";
			m_listHundred.Add (obj);
		}
			
		for (int i = 0; i < 9; i++) {			
			GameObject obj = Instantiate (m_listBreads[3].gameObject);
			obj.name = "D" + i + "";
			m_listThousand.Add (obj);
		}
	
		for (int i = 0; i < 9; i++) {			
			GameObject obj = Instantiate (m_listBreads[4].gameObject);
			obj.name = "E" + i + "";
			m_listTenThousand.Add (obj);
		}
			
		for (int i = 0; i < 9; i++) {			
			GameObject obj = Instantiate (m_listBreads[5].gameObject);
			obj.name = "F" + i + "";
			m_listLakh.Add (obj);
		}

		// Hides every pool item by scaling it to zero at the bowl, where removed items also end
		// up.
		changesmall (m_listIndividual);
		changesmall (m_listTen);
		changesmall (m_listHundred);
		changesmall (m_listThousand);
		changesmall (m_listTenThousand);
		changesmall (m_listLakh);
	}

	/// <summary>
	/// Splits x into digits with integer division, lowest place at index 0. For 4073 on level 0: a
	/// = 4, b = (4073 - 4000) / 100 = 0, c = (73 - 0) / 10 = 7, d = 3, giving texts "3","7","0","4"
	/// at indexes 0 to 3. It then builds one expanded-form term per nonzero digit.
	/// </summary>
	void ResolutionNumber(int x){

		if(m_currentLevel == 0 || m_currentLevel == 2){

			int a = x / 1000;
			m_listText1 [3].GetComponent<TextMesh> ().text = a + "";

			int b = (x - 1000 * a) / 100;
			m_listText1 [2].GetComponent<TextMesh> ().text = b + "";

			int c = (x - 1000 * a - 100 * b) / 10;
			m_listText1 [1].GetComponent<TextMesh> ().text = c + "";

			int d = x - 1000 * a - 100 * b - 10 * c;
			m_listText1 [0].GetComponent<TextMesh> ().text = d + "";

		}else if(m_currentLevel == 1 || m_currentLevel == 3){

			int a = x / 10000;
			m_listText1 [4].GetComponent<TextMesh> ().text = a + "";

			int b = (x - 10000 * a) / 1000;
			m_listText1 [3].GetComponent<TextMesh> ().text = b  + "";

			int c = (x - 10000 * a - 1000 * b) / 100;
			m_listText1 [2].GetComponent<TextMesh> ().text = c + "";

			int d = (x - 10000 * a - 1000 * b -100 * c) / 10;
			m_listText1 [1].GetComponent<TextMesh> ().text = d + "";

			int e = x - 10000 * a - 1000 * b - 100 * c - 10 * d;
			m_listText1 [0].GetComponent<TextMesh> ().text = e + "";
		}

		// Resets every count text to "0" at zero scale, so counts stay hidden until SubmitAnswer
		// scales them back up.
		for(int i = 0; i < m_listText2.Count; i++){
			m_listText2 [i].GetComponent<TextMesh> ().fontSize = 40;
			m_listText2 [i].GetComponent<TextMesh> ().color = new Color (255, 255, 255, 255);
			m_listText3 [i].transform.localScale = new Vector2 (0,0);
			m_listText3 [i].GetComponent<TextMesh> ().fontSize = 100;
			m_listText3 [i].GetComponent<TextMesh>().text = 0 + "";
		}
			
		// Levels 0 and 1 label the columns with whole-number place names from the lowest place up.
		// Levels 2 and 3 give the two lowest columns two-line fractional place names at font size
		// 25, and the remaining columns whole-number names.
		switch (m_currentLevel) {
		case 0:
			m_listText2 [0].GetComponent<TextMesh> ().text = "个";
			m_listText2 [1].GetComponent<TextMesh> ().text = "十";
			m_listText2 [2].GetComponent<TextMesh> ().text = "百";
			m_listText2 [3].GetComponent<TextMesh> ().text = "千";
			break;
		case 1:
			m_listText2 [0].GetComponent<TextMesh> ().text = "个";
			m_listText2 [1].GetComponent<TextMesh> ().text = "十";
			m_listText2 [2].GetComponent<TextMesh> ().text = "百";
			m_listText2 [3].GetComponent<TextMesh> ().text = "千";
			m_listText2 [4].GetComponent<TextMesh> ().text = "万";
			break;
		case 2:
			m_listText2 [0].GetComponent<TextMesh> ().text = "百\n分";
			m_listText2 [0].GetComponent<TextMesh> ().fontSize = 25;
			m_listText2 [1].GetComponent<TextMesh> ().text = "十\n分";
			m_listText2 [1].GetComponent<TextMesh> ().fontSize = 25;
			m_listText2 [2].GetComponent<TextMesh> ().text = "个";
			m_listText2 [3].GetComponent<TextMesh> ().text = "十";
			break;
		case 3:
			m_listText2 [0].GetComponent<TextMesh> ().text = "百\n分";
			m_listText2 [0].GetComponent<TextMesh> ().fontSize = 25;
			m_listText2 [1].GetComponent<TextMesh> ().text = "十\n分";
			m_listText2 [1].GetComponent<TextMesh> ().fontSize = 25;
			m_listText2 [2].GetComponent<TextMesh> ().text = "个";
			m_listText2 [3].GetComponent<TextMesh> ().text = "十";
			m_listText2 [4].GetComponent<TextMesh> ().text = "百";
			break;
		default:
			break;
		}
			
		// Each nonzero digit adds one term to m_listResNumber, lowest place first; each zero digit
		// only raises m_count0. Whole levels pass the place index as the number of trailing zeros.
		// Decimal levels pass 2 leading zeros for index 0 and 1 for index 1, and shift the higher
		// places down by two, so 4073 on level 2 gives "0.03", "0.7", "40".
		if (m_listText1 [0].GetComponent<TextMesh> ().text != "0") {
			if(m_currentLevel == 0 || m_currentLevel == 1){
				PutEquaton (m_listText1 [0].GetComponent<TextMesh> ().text, 0);
			} else {
				PutEquatonpoint (m_listText1 [0].GetComponent<TextMesh> ().text, 2);
			}
		} else {
			m_count0++;
		}

		if (m_listText1 [1].GetComponent<TextMesh> ().text != "0") {
			if(m_currentLevel == 0 || m_currentLevel == 1){
				PutEquaton (m_listText1 [1].GetComponent<TextMesh> ().text, 1);
			} else {
				PutEquatonpoint (m_listText1 [1].GetComponent<TextMesh> ().text,1);
			}
		} else {
			m_count0++;
		}

		if (m_listText1 [2].GetComponent<TextMesh> ().text != "0") {
			if(m_currentLevel == 0 || m_currentLevel == 1){
				PutEquaton (m_listText1 [2].GetComponent<TextMesh> ().text,2);
			} else {
				PutEquaton (m_listText1 [2].GetComponent<TextMesh> ().text,0);
			}
		} else {
			m_count0++;
		}

		if (m_listText1 [3].GetComponent<TextMesh> ().text != "0") {
			if(m_currentLevel == 0 || m_currentLevel == 1){
				PutEquaton (m_listText1 [3].GetComponent<TextMesh> ().text,3);
			} else {
				PutEquaton (m_listText1 [3].GetComponent<TextMesh> ().text,1);
			}
		} else {
			m_count0++;
		}

		// The fifth column exists only on five-digit levels. On level 3 it is the hundreds place,
		// so it gets two trailing zeros instead of four.
		if (m_currentLevel == 1 || m_currentLevel == 3) {
			if (m_listText1 [4].GetComponent<TextMesh> ().text != "0") {
				if(m_currentLevel == 1){
				PutEquaton (m_listText1 [4].GetComponent<TextMesh> ().text,4);
				}else if(m_currentLevel == 3){
					PutEquaton (m_listText1 [4].GetComponent<TextMesh> ().text,2);
				}
			} else {
				m_count0++;
			}
		}

        // Level 3 lays out a reordered copy of the terms, so its sum is not shown in place order.
        // GoUpRise still indexes m_listResNumber in place order.
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2) {
            CombinationNumberPostion(m_listResNumber);
        }else if(m_currentLevel == 3){
            Disorganize(m_listResNumber, m_listResNumber1);
            CombinationNumberPostion(m_listResNumber1);
        }
	}

	/// <summary>
	/// Lays the terms out right to left at y 4.5, with a symbol between each pair. It also parents
	/// the count texts, symbols and a final text into m_empty, in the order ShowAnswer1 relies on.
	/// </summary>
	void CombinationNumberPostion(List<GameObject> list1){

		// Count texts are parented first, so symbol 0 and the answer text become the last two
		// children of m_empty.
		for(int i = 0; i < m_listText3.Count; i++){
			m_listText3 [i].transform.parent = m_empty.transform;
		}

		// Anchors the first term. Five-digit levels start further right to fit one more term.
		if (m_currentLevel == 0 || m_currentLevel == 2) {
			if (m_currentLevel == 0) {
				list1 [0].transform.position = new Vector2 (3, 4.5f);
			} else {
				list1 [0].transform.position = new Vector2 (4.1f, 4.5f);
			}
		}
		if (m_currentLevel == 1 || m_currentLevel == 3) {
			if (m_currentLevel == 1) {
				list1 [0].transform.position = new Vector2 (5, 4.5f);
			} else {
				list1 [0].transform.position = new Vector2 (5.55f, 4.5f);
			}
		}

		// Each term goes left of the previous one by its own width times (trailing-zero children +
		// 1) plus two symbol widths. Placing "70" after "3" moves two glyph widths and two symbol
		// widths left. The symbol between them goes one symbol width plus 0.2 left of the previous
		// term.
		for (int i = 1; i < list1.Count; i++) {
            // When the tenth character of the term's name is "1", the width comes from the first
            // glyph of the number prefab instead of the term's own sprite.
            if (list1[i].name.Substring(9, 1) == "1")
            {
                list1[i].transform.position = new Vector2(list1[i - 1].transform.position.x - m_number.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x * (list1[i].transform.childCount + 1) - m_listEqutionSymbol[0].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x * 2, 4.5f);
				m_listEqutionSymbol [i].transform.position = new Vector2 (list1 [i - 1].transform.position.x - m_listEqutionSymbol [0].transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x - 0.2f, list1 [i].transform.position.y);
			} else {
                list1[i].transform.position = new Vector2(list1[i - 1].transform.position.x - list1[i].GetComponent<SpriteRenderer>().bounds.size.x * (list1[i].transform.childCount + 1) - m_listEqutionSymbol[0].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x * 2, 4.5f);
                m_listEqutionSymbol [i].transform.position = new Vector2 (list1 [i-1].transform.position.x - m_listEqutionSymbol[0].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x - 0.2f, list1[i].transform.position.y);
			}
			m_listEqutionSymbol [i].transform.parent = m_empty.transform;
		}

		// Level 3 redoes the layout of the reordered terms. The first term's x is pulled left by
		// one glyph width per child, so terms with leading zeros stay inside the view, and the
		// offsets between terms are slightly tighter.
		if (m_currentLevel == 3) {
			if (list1 [0].transform.childCount == 0) {
				list1 [0].transform.position = new Vector2 (5, 4.5f);
			} else {
				list1 [0].transform.position = new Vector2 (5 - m_number.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x * list1 [0].transform.childCount, 4.5f);
			}

			if (m_listText1 [0].GetComponent<TextMesh> ().text == "0") {
				list1 [0].transform.position = new Vector2 (5 - m_number.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x * list1 [0].transform.childCount, 4.5f);
			}

			for (int i = 1; i < list1.Count; i++) {
                if (list1[i].name.Substring(9, 1) == "1")
                {
                    list1[i].transform.position = new Vector2(list1[i - 1].transform.position.x - m_number.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x * (list1[i].transform.childCount + 1) + 0.2f - m_listEqutionSymbol[0].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x * 2, 4.5f);
					m_listEqutionSymbol [i].transform.position = new Vector2 (list1 [i - 1].transform.position.x - m_listEqutionSymbol [0].transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x - 0.1f, list1 [i].transform.position.y);
				} else {
                    list1[i].transform.position = new Vector2(list1[i - 1].transform.position.x - list1[i].GetComponent<SpriteRenderer>().bounds.size.x * (list1[i].transform.childCount + 1) + 0.15f - m_listEqutionSymbol[0].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x * 2, 4.5f);
                    m_listEqutionSymbol [i].transform.position = new Vector2 (list1 [i-1].transform.position.x - m_listEqutionSymbol[0].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x - 0.15f, list1[i].transform.position.y);
				}
				m_listEqutionSymbol [i].transform.parent = m_empty.transform;
			}
		}

        // Symbol 0 goes right of the first term, with all three of its sprites hidden. ShowAnswer1
        // re-enables its third sprite.
        m_listEqutionSymbol[0].transform.position = new Vector2(list1[0].transform.position.x + list1[0].GetComponent<SpriteRenderer>().bounds.size.x * (list1[0].transform.childCount + 1) + 0.8f, 4.5f);
		m_listEqutionSymbol [0].transform.parent = m_empty.transform;
		m_listEqutionSymbol [0].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
		m_listEqutionSymbol [0].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
		m_listEqutionSymbol [0].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;

		// Empty answer text one unit right of symbol 0. As the last child of m_empty, ShowAnswer1
		// fills it with the full number.
		GameObject obj = Instantiate(m_textPrefabs , new Vector2(m_listEqutionSymbol[0].transform.position.x + 1, 5), Quaternion.Euler(0, 0, 0));
		obj.GetComponent<TextMesh>().fontSize = 100;
		obj.transform.parent = m_empty.transform;
	}

	/// <summary>
	/// Clones the glyph for digit a and adds b zero glyphs as children, each 0.55 further right.
	/// The digit "1" shifts them 0.05 more. For a = "7" and b = 1 the term reads "70".
	/// </summary>
	void PutEquaton(string a, int b){
		GameObject obj = Instantiate(m_listnumber [int.Parse(a)].gameObject);
        for (int i = 0; i < b; i++)
        {
            GameObject obj1 = Instantiate(m_listnumber[0].gameObject);
            obj1.transform.position = new Vector2(obj.transform.position.x + (1 + i) * 0.55f, obj.transform.position.y);
            if (a == "1")
            {
                obj1.transform.position = new Vector2(obj.transform.position.x + (1 + i) * 0.55f + 0.05f, obj.transform.position.y);
            }
            obj1.transform.parent = obj.transform;
        }

		m_listResNumber.Add(obj);
	}

	/// <summary>
	/// Builds a decimal term by placing zero glyphs to the left of the digit glyph. Case 1 gives
	/// "0.d" and case 2 gives "0.0d". The first zero becomes the term's root and takes the digit's
	/// name, so the layout name check still sees the digit's name.
	/// </summary>
	void PutEquatonpoint(string a, int b){
		GameObject obj = Instantiate(m_listnumber [int.Parse(a)].gameObject); 


		switch (b) {
		case 1:
			GameObject obj1 = Instantiate(m_listnumber[0].gameObject);
            obj1.transform.position = new Vector2(obj.transform.position.x - 0.8f, obj.transform.position.y);
            if (a == "1")
            {
                obj1.transform.position = new Vector2(obj.transform.position.x - 0.8f - 0.06f, obj.transform.position.y);
            }
            obj.transform.parent = obj1.transform;
			obj1.name = obj.name;
			m_listResNumber.Add(obj1);
			break;

		case 2:
			GameObject obj2 = Instantiate(m_listnumber[0].gameObject);
            obj2.transform.position = new Vector2(obj.transform.position.x - 0.55f - 0.8f, obj.transform.position.y);
            if (a == "1")
            {
                obj2.transform.position = new Vector2(obj.transform.position.x - 0.55f - 0.8f - 0.06f, obj.transform.position.y);
            }
            GameObject obj3 = Instantiate(m_listnumber[0].gameObject);
            obj3.transform.position = new Vector2(obj.transform.position.x - 0.55f, obj.transform.position.y);
            if (a == "1")
            {
                obj3.transform.position = new Vector2(obj.transform.position.x - 0.55f - 0.06f, obj.transform.position.y);
            }
            obj.transform.parent = obj2.transform;
			obj3.transform.parent = obj2.transform;
			obj2.name = obj.name;
			m_listResNumber.Add(obj2);
			break;
		}

		// The decimal point is a clone of the scene text object, raised 0.3, sitting between the
		// leading zero and the next glyph, and parented to the digit glyph so it moves with the
		// term.
		GameObject obj4 = Instantiate (m_text);
		obj4.GetComponent<TextMesh> ().text = ".";
		m_listpoint.Add (obj4);
		if (b == 1) {
			obj4.transform.position = new Vector2 (obj.transform.position.x - 0.5f, obj.transform.position.y + 0.3f);
		} else if (b == 2) {
			obj4.transform.position = new Vector2 (obj.transform.position.x - 0.5f - 0.55f, obj.transform.position.y + 0.3f);
		}
		obj4.transform.parent = obj.transform;
	}

	/// <summary>
	/// Reorders terms into list1 for level 3. Even test indexes take even positions then odd ones.
	/// Odd test indexes take the last three then the rest. For terms [t0,t1,t2,t3], the even case
	/// gives t0,t2,t1,t3 and the odd case gives t1,t2,t3,t0. The same objects are shared between
	/// both lists.
	/// </summary>
	void Disorganize(List<GameObject> list, List<GameObject> list1){
		if (m_currentTest % 2 == 0) {
			for (int i = 0; i < list.Count; i += 2) {
				list1.Add (list [i].gameObject);
			}
			for (int i = 1; i < list.Count; i += 2) {
				list1.Add (list [i].gameObject);
			}
		} else {
			for (int i = Mathf.Max (0, list.Count - 3); i < list.Count; i++) {
				list1.Add (list [i].gameObject);
			}
			for (int i = 0; i < list.Count - 3; i++) {
				list1.Add (list [i].gameObject);
			}
		}
	}

	/// <summary>
	/// Collapses each item to zero scale inside the bowl. The pools start here, and removed items
	/// finish here.
	/// </summary>
	void changesmall(List<GameObject> list){
		for (int i = 0; i < list.Count; i++) {
			list [i].transform.localScale = new Vector2 (0, 0);
			list [i].transform.position = new Vector2 (m_bowl.transform.position.x, m_bowl.transform.position.y);
		}
	}
		
	/// <summary>
	/// Builds one question's scene. Template objects are created at (100,100), and the per-column
	/// buttons, texts and symbols are cloned from them. The level picks four or five columns. The
	/// digits and terms come from the number at m_currentTest. NewTest calls this again after
	/// destroying everything.
	/// </summary>
	protected override void BuildSectionUI () {
		p_beaconMiddle.transform.position = new Vector2 (-12, 0);
		p_player.transform.position = new Vector2 (-9, -4.26f);

		m_bj2p = Instantiate (m_bj2pPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		// Only the sprite of the background prefab is used; it replaces the sprite of the scene
		// object named "Background".
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bj2p.GetComponent<SpriteRenderer> ().sprite;
		m_bj_green = Instantiate (m_bj_greenPrefabs, new Vector2(0, -3.76f), Quaternion.Euler(0, 0, 0));
		m_bj_blue = Instantiate (m_bj_bluePrefabs, new Vector3(0, -3.68f, -1), Quaternion.Euler(0, 0, 0));
		m_bj_pink1 = Instantiate (m_bj_pink1Prefabs, new Vector2(0, -6.05f), Quaternion.Euler(0, 0, 0));
		m_bj_pink2 = Instantiate (m_bj_pink2Prefabs, new Vector3(0, -6.2f, -1), Quaternion.Euler(0, 0, 0));
		m_brace = Instantiate (m_bracePrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_bj_tree = Instantiate (m_bj_treePrefabs, new Vector2 (-2, -2.9f), Quaternion.Euler(0, 0, 0));
		m_breads = Instantiate (m_breadsPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_zero = Instantiate (m_zeroPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_text = Instantiate (m_textPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_empty = Instantiate (m_emptyPrefabs, new Vector2 (0, 0), Quaternion.Euler(0, 0, 0));
		m_number = Instantiate (m_numberPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_symbol = Instantiate (m_symbolPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_dir = Instantiate (m_dirPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_bowl = Instantiate (m_bowlPrefabs, new Vector2 (4, -2.6f), Quaternion.Euler(0, 0, 0));
		m_buttonadd = Instantiate (m_buttonaddPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_buttonred = Instantiate (m_buttonredPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));

		// The pools must exist before the loop below and before any add press, because AddBread
		// clones pool element 0.
		InitBreads();

		// The digit glyph list must be filled before ResolutionNumber, which indexes it to build
		// terms.
		for (int i = 0; i < m_number.transform.childCount; i++) {
			m_listnumber.Add(m_number.transform.GetChild(i).gameObject);
		}

		if (m_currentLevel == 0 || m_currentLevel == 2) {
			m_init = 4;
		} else if (m_currentLevel == 1 || m_currentLevel == 3) {
			m_init = 5;
		}

		// Every per-column list gets exactly m_init entries, so indexes 0 to m_init-1 are valid
		// for all of them. Names carry the column index that the input handlers parse.
		for (int i = 0; i < m_init; i++) {			
			GameObject obj1 = Instantiate (m_brace);
			m_listBraces.Add (obj1);

			GameObject obj4 = Instantiate (m_text);
			m_listText1.Add (obj4);

			GameObject obj6 = Instantiate (m_text);
			m_listText2.Add (obj6);

			GameObject obj8 = Instantiate (m_text);
			m_listText3.Add (obj8);

			string str = "a";
			m_liststr.Add(str);
			m_liststr1.Add(str);

			GameObject obj10 = Instantiate (m_zero);
			obj10.name = "zero" + i + "";
			m_listzero.Add (obj10);

			GameObject obj11 = Instantiate (m_buttonadd);
			obj11.name = "add" + i + "";
			m_listadd.Add (obj11);

			GameObject obj12 = Instantiate (m_buttonred);
			obj12.name = "red" + i + "";
			m_listred.Add (obj12);

			GameObject obj13 = Instantiate (m_symbol);
			m_listEqutionSymbol.Add (obj13);
		}

		// Four-digit layout: columns sit 1.5 apart, starting at x 0 for the lowest place and
		// moving left. The arrow sits 2.91 right of the tree.
		if (m_currentLevel == 0 || m_currentLevel == 2) {
			ResolutionNumber (m_listthousandnumber[m_currentTest]);

			m_dir.transform.position = new Vector2 (m_bj_tree.transform.position.x + 2.91f, m_bj_tree.transform.position.y);
			m_dir.name = "dir";


			for (int i = m_listBraces.Count - 1; i > -1; i--) {
				m_listBraces [i].transform.position = new Vector2 ( 0 - 1.5f * i, -0.49f);
				m_listzero [i].transform.position = new Vector2 ( 0 - 1.5f * i, -2.6f);
				
			}

			// Count texts sit above their labels at y 2.9. The add button goes 0.2 left of each
			// label and the remove button 0.6 right of it.
			for (int i = m_listText2.Count - 1; i > -1; i--) {
				m_listText2 [i].transform.position = new Vector2 ( - 0.2f - 1.5f * i, -2.9f);
				m_listText3 [i].transform.position = new Vector2 ( - 0.2f - 1.5f * i - 0.05f, 2.9f);
				m_listadd [i].transform.position = new Vector2 (m_listText2 [i].transform.position.x - 0.2f, m_listText2 [i].transform.position.y - 0.2f);
				m_listred [i].transform.position = new Vector2 (m_listText2 [i].transform.position.x + 0.6f, m_listText2 [i].transform.position.y - 0.2f);
			}

			// The two-line fractional labels are nudged 0.08 right and up.
			if (m_currentLevel == 2) {
				m_listText2 [0].transform.position = new Vector2 (m_listText2 [0].transform.position.x + 0.08f, m_listText2 [0].transform.position.y + 0.08f);
				m_listText2 [1].transform.position = new Vector2 (m_listText2 [1].transform.position.x + 0.08f, m_listText2 [1].transform.position.y + 0.08f);
			}
		} else if (m_currentLevel == 1 || m_currentLevel == 3) {
			ResolutionNumber (m_listtenthousandnumber[m_currentTest]);

			m_bj_tree.transform.localScale = new Vector2 (1.2f, 1);
			m_dir.transform.position = new Vector2 (m_bj_tree.transform.position.x + 3.64f, m_bj_tree.transform.position.y);
			m_dir.name = "dir";


			for (int i = m_listBraces.Count - 1; i > -1; i--) {
				m_listBraces [i].transform.position = new Vector2 (0.7f - 1.5f * i, -0.49f);
				m_listzero [i].transform.position = new Vector2 (0.7f - 1.5f * i, -2.6f);
			}

			for (int i = m_listText2.Count - 1; i > -1; i--) {
				m_listText2 [i].transform.position = new Vector2 (0.5f - 1.5f * i, -2.9f);
				m_listText3 [i].transform.position = new Vector2 (0.5f - 1.5f * i - 0.05f, 2.9f);
				m_listadd [i].transform.position = new Vector2 (m_listText2 [i].transform.position.x - 0.2f, m_listText2 [i].transform.position.y - 0.2f);
				m_listred [i].transform.position = new Vector2 (m_listText2 [i].transform.position.x + 0.6f, m_listText2 [i].transform.position.y - 0.2f);
			}

			if (m_currentLevel == 3) {
				m_listText2 [0].transform.position = new Vector2 (m_listText2 [0].transform.position.x + 0.08f, m_listText2 [0].transform.position.y + 0.08f);
				m_listText2 [1].transform.position = new Vector2 (m_listText2 [1].transform.position.x + 0.08f, m_listText2 [1].transform.position.y + 0.08f);
			}
		}
	}

	/// <summary>
	/// Stacks each pool in its brace column, slot i centred at treeTop + itemHeight * (i + 0.5).
	/// Slot 0 sits half an item above the top of the tree. It only places the first four pools.
	/// </summary>
	void BracePos(){
		
		for (int i = 0; i < m_listIndividual.Count; i++) {
			m_listIndividual [i].transform.position = new Vector2 (m_listBraces [0].transform.position.x, m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i + 0.5f));
		}

		for (int i = 0; i < m_listTen.Count; i++) {
			m_listTen [i].transform.position = new Vector2 (m_listBraces [1].transform.position.x, m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i + 0.5f));
		}

		for (int i = 0; i < m_listHundred.Count; i++) {
			m_listHundred [i].transform.position = new Vector2 (m_listBraces [2].transform.position.x, m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i + 0.5f));
		}

		for (int i = 0; i < m_listThousand.Count; i++) {
			m_listThousand [i].transform.position = new Vector2 (m_listBraces [3].transform.position.x, m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i + 0.5f));
		}
	}

    /// <summary>
    /// Rebuilds the same question, because m_currentTest is not advanced on this path.
    /// </summary>
    void RedoCurrentTest(){
		m_currentTestIsCorrect = false;
        NewTest();
    }

	/// <summary>
	/// Tablet input: a button acts on "up" only when the same button got the "down", so dragging
	/// off cancels the press. The submit arrow only arms the on-screen confirm button, and the
	/// answer is submitted when that button is pressed.
	/// </summary>
	void iOSMouseActions (GameObject sender, string eventString)
	{
		if (sender != p_iOSConfirmButton) {
			string str = sender.name.Substring(0, 3);
			if (str == "add" || str == "red") {
				if (eventString == "down") {
					m_obj = sender;
					m_enter = true;
					ChangeiOSConfirmButton (false);
					m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
					m_dir.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
					m_dir.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
				}
				// Locks input until the item animation clears m_duringAnimation, and blocks
				// submitting until Examize finds every stack settled again.
				if (eventString == "up" && sender == m_obj) {
					m_allowSubmit = false;
					m_duringAnimation = true;
					m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
					string str1 = m_obj.name.Substring (3, 1);
					if (str1 == "0") {
						if (m_obj.name == "add0") {					
							m_click0++;
							AddBread (m_listIndividual, m_listMoveIndividual, m_click0, 0);
							m_listText3 [0].GetComponent<TextMesh> ().text = m_listMoveIndividual.Count + "";
						} else if (m_obj.name == "red0") {						
							m_click0--;
							StartCoroutine (MoveRedBread (m_listMoveIndividual, m_listIndividual));						
							// The remove coroutine takes the item off the stack only at its end,
							// so the count shown here is one less than the list's current size.
							m_listText3 [0].GetComponent<TextMesh> ().text = (m_listMoveIndividual.Count - 1) + "";
						}
					}
					if (str1 == "1") {
						if (m_obj.name == "add1") {					
							m_click1++;					
							AddBread (m_listTen, m_listMoveTen, m_click1, 1);				
							m_listText3 [1].GetComponent<TextMesh> ().text = m_listMoveTen.Count + "";
						} else if (m_obj.name == "red1") {					
							m_click1--;					
							StartCoroutine (MoveRedBread (m_listMoveTen, m_listTen));					
							m_listText3 [1].GetComponent<TextMesh> ().text = (m_listMoveTen.Count - 1) + "";
						}
					}
					if (str1 == "2") {
						if (m_obj.name == "add2") {					
							m_click2++;					
							AddBread (m_listHundred, m_listMoveHundred, m_click2, 2);				
							m_listText3 [2].GetComponent<TextMesh> ().text = m_listMoveHundred.Count + "";
						} else if (m_obj.name == "red2") {					
							m_click2--;					
							StartCoroutine (MoveRedBread (m_listMoveHundred, m_listHundred));					
							m_listText3 [2].GetComponent<TextMesh> ().text = (m_listMoveHundred.Count - 1) + "";
						}
					}
					if (str1 == "3") {
						if (m_obj.name == "add3") {					
							m_click3++;					
							AddBread (m_listThousand, m_listMoveThousand, m_click3, 3);				
							m_listText3 [3].GetComponent<TextMesh> ().text = m_listMoveThousand.Count + "";
						} else if (m_obj.name == "red3") {					
							m_click3--;					
							StartCoroutine (MoveRedBread (m_listMoveThousand, m_listThousand));					
							m_listText3 [3].GetComponent<TextMesh> ().text = (m_listMoveThousand.Count - 1) + "";
						}
					}
					if (m_currentLevel == 1 || m_currentLevel == 3) {
						if (str1 == "4") {
							if (m_obj.name == "add4") {					
								m_click4++;					
								AddBread (m_listTenThousand, m_listMoveTenThousand, m_click4, 4);				
								m_listText3 [4].GetComponent<TextMesh> ().text = m_listMoveTenThousand.Count + "";
							} else if (m_obj.name == "red4") {					
								m_click4--;					
								StartCoroutine (MoveRedBread (m_listMoveTenThousand, m_listTenThousand));					
								m_listText3 [4].GetComponent<TextMesh> ().text = (m_listMoveTenThousand.Count - 1) + "";
							}
						}
					}
				}
				if (eventString == "exit" && sender == m_obj) {
					m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
					m_enter = false;
					m_obj = null;
				}
			} else if (str == "zer") {
				if (m_allowSubmit) {
					if (eventString == "down") {
						m_enter2 = true;
						ChangeiOSConfirmButton(false);
						m_obj = sender;
						m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
						m_dir.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
						m_dir.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
					}
					if (eventString == "up" && sender == m_obj) {
						m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
						m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
						// Turns off this column's add and remove colliders; Locking1 sets them
						// again from the count on the next frame.
						m_listadd [int.Parse (m_obj.name.Substring (4, 1))].gameObject.GetComponent<BoxCollider2D> ().enabled = false;
						m_listred [int.Parse (m_obj.name.Substring (4, 1))].gameObject.GetComponent<BoxCollider2D> ().enabled = false;
						if (m_obj.name == "zero0") {					
							CleaeBread (m_listMoveIndividual);	
							m_click0 = 0;
							m_listText3 [0].GetComponent<TextMesh> ().text = 0 + "";
						} else if (m_obj.name == "zero1") {					
							m_click1 = 0;
							m_listText3 [1].GetComponent<TextMesh> ().text = 0 + "";
							CleaeBread (m_listMoveTen);					
						} else if (m_obj.name == "zero2") {					
							m_click2 = 0;
							m_listText3 [2].GetComponent<TextMesh> ().text = 0 + "";
							CleaeBread (m_listMoveHundred);					
						} else if (m_obj.name == "zero3") {					
							m_click3 = 0;
							CleaeBread (m_listMoveThousand);			
							m_listText3 [3].GetComponent<TextMesh> ().text = 0 + "";
						} else if (m_obj.name == "zero4") {					
							m_click4 = 0;
							CleaeBread (m_listMoveTenThousand);					
							m_listText3 [4].GetComponent<TextMesh> ().text = 0 + "";
						} else if (m_obj.name == "zero5") {					
							m_click5 = 0;			
							CleaeBread (m_listMoveLakh);					
							m_listText3 [5].GetComponent<TextMesh> ().text = 0 + "";
						}

					}
					if (eventString == "exit" && sender == m_obj) {
						m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
						m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
						m_enter2 = false;
						m_obj = null;
					}
				}

			} else if (str == "dir" && m_allowSubmit) {
				if (eventString == "enter" || eventString == "down") {
					ChangeiOSConfirmButton(true);
					m_obj = sender;
					m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
				}
			} 
		}
		// Submitting disables the arrow's collider and sets m_submit, so Update stops polling and
		// the question cannot be submitted twice.
		if (sender == p_iOSConfirmButton && m_obj.name.Substring(0, 3) == "dir") {
			if (eventString == "down") {
				ChangeiOSConfirmButton (false);
				m_submit = true;
				m_duringAnimation = true;
				m_dir.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
				m_dir.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
				m_dir.GetComponent<BoxCollider2D> ().enabled = false;
				StartCoroutine (SubmitAnswer ());
			}
		}
	}

	/// <summary>
	/// Shared input entry point. Every event is dropped while an animation runs, and the base class
	/// gets the event before the p_blocked check.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		if (m_duringAnimation) {
			return;
		}

		base.MouseActions (sender, eventString);

		if (p_blocked) {
			return;
		}

        // Redo only works while the remove buttons carry OnMouseAction. AddBread strips that
        // component and Examize restores it once all stacks settle, so redo waits for moving
        // items.
        if (sender == p_redo && eventString == "down")
        {
            if(m_listred[1].GetComponent<OnMouseAction>() != null){

                RedoCurrentTest();
                ChangeiOSConfirmButton(false);
            }
        }

		// Events from status bar children go only to the base class.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {

			// Desktop input acts on "down" directly. "enter" shows the hover sprite and "exit"
			// restores the normal one.
			string str = sender.name.Substring (0, 3);
			if (str == "add" || str == "red") {

				if (eventString == "enter") {					
					m_obj = sender;
					m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
				}
				if (eventString == "down") {					
					m_obj = sender;
					m_allowSubmit = false;
					m_duringAnimation = true;
					m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;


					string str1 = m_obj.name.Substring (3, 1);
					if (str1 == "0") {
						if (m_obj.name == "add0") {					
							m_click0++;
							AddBread (m_listIndividual, m_listMoveIndividual, m_click0, 0);
							m_listText3 [0].GetComponent<TextMesh> ().text = m_listMoveIndividual.Count + "";
						} else if (m_obj.name == "red0") {						
							m_click0--;
							StartCoroutine (MoveRedBread (m_listMoveIndividual, m_listIndividual));						
							// The count drops one below the current stack size because
							// MoveRedBread removes the item after its 2.15 s animation.
							m_listText3 [0].GetComponent<TextMesh> ().text = (m_listMoveIndividual.Count - 1) + "";
						}
					}
					if (str1 == "1") {
						if (m_obj.name == "add1") {					
							m_click1++;					
							AddBread (m_listTen, m_listMoveTen, m_click1, 1);				
							m_listText3 [1].GetComponent<TextMesh> ().text = m_listMoveTen.Count + "";
						} else if (m_obj.name == "red1") {					
							m_click1--;					
							StartCoroutine (MoveRedBread (m_listMoveTen, m_listTen));					
							m_listText3 [1].GetComponent<TextMesh> ().text = (m_listMoveTen.Count - 1) + "";
						}
					}
					if (str1 == "2") {
						if (m_obj.name == "add2") {					
							m_click2++;					
							AddBread (m_listHundred, m_listMoveHundred, m_click2, 2);				
							m_listText3 [2].GetComponent<TextMesh> ().text = m_listMoveHundred.Count + "";
						} else if (m_obj.name == "red2") {					
							m_click2--;					
							StartCoroutine (MoveRedBread (m_listMoveHundred, m_listHundred));					
							m_listText3 [2].GetComponent<TextMesh> ().text = (m_listMoveHundred.Count - 1) + "";
						}
					}
					if (str1 == "3") {
						if (m_obj.name == "add3") {					
							m_click3++;					
							AddBread (m_listThousand, m_listMoveThousand, m_click3, 3);				
							m_listText3 [3].GetComponent<TextMesh> ().text = m_listMoveThousand.Count + "";
						} else if (m_obj.name == "red3") {					
							m_click3--;					
							StartCoroutine (MoveRedBread (m_listMoveThousand, m_listThousand));					
							m_listText3 [3].GetComponent<TextMesh> ().text = (m_listMoveThousand.Count - 1) + "";
						}
					}
					if (m_currentLevel == 1 || m_currentLevel == 3) {
						if (str1 == "4") {
							if (m_obj.name == "add4") {					
								m_click4++;					
								AddBread (m_listTenThousand, m_listMoveTenThousand, m_click4, 4);				
								m_listText3 [4].GetComponent<TextMesh> ().text = m_listMoveTenThousand.Count + "";
							} else if (m_obj.name == "red4") {					
								m_click4--;					
								StartCoroutine (MoveRedBread (m_listMoveTenThousand, m_listTenThousand));					
								m_listText3 [4].GetComponent<TextMesh> ().text = (m_listMoveTenThousand.Count - 1) + "";
							}
						}
					}
				}
				if (eventString == "exit") {				
					m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
				}
			} else if (str == "zer") {				
				if (m_allowSubmit) {
					if (eventString == "enter") {						
						m_obj = sender;
						m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
					}
					if (eventString == "down") {						
						m_obj = sender;
						// Turns off this column's add and remove colliders; Locking1 re-enables
						// them from the count on the next frame.
						m_listadd [int.Parse (m_obj.name.Substring (4, 1))].gameObject.GetComponent<BoxCollider2D> ().enabled = false;
						m_listred [int.Parse (m_obj.name.Substring (4, 1))].gameObject.GetComponent<BoxCollider2D> ().enabled = false;
						if (m_obj.name == "zero0") {						
							CleaeBread (m_listMoveIndividual);	
							m_click0 = 0;
							m_listText3 [0].GetComponent<TextMesh> ().text = 0 + "";
						} else if (m_obj.name == "zero1") {						
							m_click1 = 0;
							m_listText3 [1].GetComponent<TextMesh> ().text = 0 + "";
							CleaeBread (m_listMoveTen);						
						} else if (m_obj.name == "zero2") {					
							m_click2 = 0;
							m_listText3 [2].GetComponent<TextMesh> ().text = 0 + "";
							CleaeBread (m_listMoveHundred);						
						} else if (m_obj.name == "zero3") {						
							m_click3 = 0;
							CleaeBread (m_listMoveThousand);				
							m_listText3 [3].GetComponent<TextMesh> ().text = 0 + "";
						} else if (m_obj.name == "zero4") {						
							m_click4 = 0;
							CleaeBread (m_listMoveTenThousand);					
							m_listText3 [4].GetComponent<TextMesh> ().text = 0 + "";
						} else if (m_obj.name == "zero5") {						
							m_click5 = 0;			
							CleaeBread (m_listMoveLakh);					
							m_listText3 [5].GetComponent<TextMesh> ().text = 0 + "";
						}

					}
					if (eventString == "exit") {
						m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
						m_obj.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
					}
				}

			} else if (str == "dir" && m_allowSubmit) {
				if (eventString == "enter") {
					m_obj = sender;
					m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
				}
				// Sets m_submit and m_duringAnimation before the coroutine, so both Update polling
				// and all further input stop at once.
				if (eventString == "down") {
					m_submit = true;
					m_obj = sender;
					m_duringAnimation = true;
					m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
					m_dir.GetComponent<BoxCollider2D> ().enabled = false;
					StartCoroutine (SubmitAnswer ());
				}
				if (eventString == "exit") {
					m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
				}
			} 
		}
	}

	/// <summary>
	/// Applies the button limits to each column in use; the fifth column only exists on five-digit
	/// levels.
	/// </summary>
	void Locking1(){
		Locking (m_click0, 0);
		Locking (m_click1, 1);
		Locking (m_click2, 2);
		Locking (m_click3, 3);
		if (m_currentLevel == 1 || m_currentLevel == 3) {
			Locking (m_click4, 4);
		}
	}

	/// <summary>
	/// The remove button is clickable only when the count is 1 or more, and the add button only
	/// while the count is 8 or less. So a column holds 0 to 9 items, one for each possible digit.
	/// </summary>
	void Locking(int a, int b){
		if (a < 1) {
			m_listred [b].GetComponent<BoxCollider2D> ().enabled = false;
		} else {
			m_listred [b].GetComponent<BoxCollider2D> ().enabled = true;
		}
		if (a > 8) {
			m_listadd [b].GetComponent<BoxCollider2D> ().enabled = false;
		} else {
			m_listadd [b].GetComponent<BoxCollider2D> ().enabled = true;
		}
	}

	/// <summary>
	/// Clones the column's template, tilted -50 degrees, and pushes it onto the stack before it
	/// arrives, so the count text can read the list size at once. It removes OnMouseAction from
	/// every remove button; Examize adds it back after the stacks settle.
	/// </summary>
	void AddBread(List<GameObject> list, List<GameObject> list1, int a, int b){
		GameObject obj = Instantiate (list [0].gameObject);
		obj.transform.rotation = Quaternion.Euler (0, 0, -50);
		list1.Add (obj);
		StartCoroutine (MoveAddBread(list1, obj, a, b));

		m_allowSubmit = false;
		for (int i = 0; i < m_listred.Count; i++) {
			Destroy (m_listred [i].GetComponent<OnMouseAction> ());
		}
	}

	/// <summary>
	/// Flight of a new item: it straightens, grows and rises to (0.5, 3), then moves over its brace
	/// at y 2, then drops into its slot. Steps start at 0, 1.1 and 1.7 s, and the last tween ends
	/// at 2.2 s.
	/// </summary>
	IEnumerator MoveAddBread(List<GameObject> list1, GameObject obj, int a, int b){
		iTween.RotateTo (obj, iTween.Hash ("z", 0, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (obj, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
		iTween.MoveTo (obj, iTween.Hash ("x", 0.5f, "y", 3, "time", 1, "easetype", iTween.EaseType.easeOutCubic));

		// Input unlocks after only 0.5 s, so several items can be in flight. Each one drops to the
		// slot for the count it was added with, so they do not overlap.
		yield return new WaitForSeconds (0.5f);
		m_duringAnimation = false;

		yield return new WaitForSeconds (0.6f);
		iTween.MoveTo (obj, iTween.Hash ("x", m_listBraces [b].transform.position.x, "y", 2, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));

		yield return new WaitForSeconds (0.6f);
		// Slot for count a is treeTop + itemHeight * (a - 0.5). With a = 3 the item centre lands
		// 2.5 item heights above the top of the tree. Examize compares against the same formula.
		iTween.MoveTo (obj, iTween.Hash ("y", m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (a - 0.5f), "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
	}

	/// <summary>
	/// Each column counts as settled when it is empty or when its top item's y exactly equals the
	/// slot for the current count. While a removal is in progress the count is already lowered, so
	/// the old top item is off by one slot. Submission stays blocked until that item leaves the
	/// list.
	/// </summary>
	void Examize(){
		if (m_click0 != 0) {
			if (m_listMoveIndividual [m_listMoveIndividual.Count - 1].transform.position.y == m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (m_click0 - 0.5f)) {
				m_countcorrect = 1;
			} else {
				m_countcorrect = 60;
			}
		} else {
			m_countcorrect = 1;
		}

		if (m_click1 != 0) {
			if (m_listMoveTen [m_listMoveTen.Count - 1].transform.position.y == m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (m_click1 - 0.5f)) {
				m_countcorrect1 = 2;
			} else {
				m_countcorrect1 = 60;
			}
		} else {
			m_countcorrect1 = 2;
		}

		if (m_click2 != 0) {
			if (m_listMoveHundred [m_listMoveHundred.Count - 1].transform.position.y == m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (m_click2 - 0.5f)) {
				m_countcorrect2 = 3;
			} else {
				m_countcorrect2 = 60;
			}
		} else {
			m_countcorrect2 = 3;
		}

		if (m_click3 != 0) {
			if (m_listMoveThousand [m_listMoveThousand.Count - 1].transform.position.y == m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (m_click3 - 0.5f)) {
				m_countcorrect3 = 4;
			} else {
				m_countcorrect3 = 60;
			}
		} else {
			m_countcorrect3 = 4;
		}

		if (m_click4 != 0) {
			if (m_listMoveTenThousand [m_listMoveTenThousand.Count - 1].transform.position.y == m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (m_click4 - 0.5f)) {
				m_countcorrect4 = 5;
			} else {
				m_countcorrect4 = 60;
			}
		} else {
			m_countcorrect4 = 5;
		}

		if (m_click5 != 0) {
			if (m_listMoveLakh [m_listMoveLakh.Count - 1].transform.position.y == m_bj_tree.transform.position.y + m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (m_click5 - 0.5f)) {
				m_countcorrect5 = 6;
			} else {
				m_countcorrect5 = 60;
			}
		} else {
			m_countcorrect5 = 6;
		}

		// Once all six columns report settled, submission is allowed again and the remove buttons
		// regain OnMouseAction, which also allows redo.
		if (m_countcorrect5 == 6 && m_countcorrect == 1 && m_countcorrect1 == 2 && m_countcorrect2 == 3 && m_countcorrect3 == 4 && m_countcorrect4 == 5) {			
			m_allowSubmit = true;
			for (int i = 0; i < m_listred.Count; i++) {
				if (m_listred [i].GetComponent<OnMouseAction> () == null) {
					m_listred [i].AddComponent<OnMouseAction> ();
				}
			}
		}
	}

	/// <summary>
	/// Sends the top item up to y 2, across to (0.5, 3), then spins, shrinks and moves it into the
	/// bowl, about 2.15 s in all. Only then does it leave the stack list and return to the pool,
	/// and input and submission unlock.
	/// </summary>
	IEnumerator MoveRedBread(List<GameObject> list, List<GameObject> list1){
		iTween.MoveTo (list [list.Count - 1].gameObject, iTween.Hash ("y", 2, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds (0.55f);
		iTween.MoveTo (list [list.Count - 1].gameObject, iTween.Hash ("x", 0.5f, "y", 3, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds (0.55f);
		iTween.RotateTo (list [list.Count - 1].gameObject, iTween.Hash ("z", -60, "time", 1f, "easetype", iTween.EaseType.spring));
		iTween.MoveTo (list [list.Count - 1].gameObject, iTween.Hash ("x", m_bowl.transform.position.x, "y", m_bowl.transform.position.y, "time", 1f, "easetype", iTween.EaseType.easeOutCubic));
		iTween.ScaleTo (list [list.Count - 1].gameObject, iTween.Hash ("x", 0, "y", 0, "time", 1f, "easetype", iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds (1.05f);

		list1.Add (list[list.Count - 1].gameObject);
		list.RemoveAt (list.Count - 1);
		m_duringAnimation = false;
		m_allowSubmit = true;
	}

	/// <summary>
	/// Destroys every item stacked in the column; the caller resets the count to 0.
	/// </summary>
	void CleaeBread(List<GameObject> list){
		DesstroyList (list);
	}

	/// <summary>
	/// Freezes every column button, then grows the count texts and raises them to y 2.5. After 0.55
	/// s, when those tweens have ended, the comparison starts.
	/// </summary>
	IEnumerator SubmitAnswer()
	{
		m_duringAnimation = true;

		for (int i = 0; i < m_listzero.Count; i++) {
			m_listzero [i].GetComponent<BoxCollider2D> ().enabled = false;
		}

		for (int i = 0; i < m_listadd.Count; i++) {
			m_listadd [i].GetComponent<BoxCollider2D> ().enabled = false;
		}

		for (int i = 0; i < m_listred.Count; i++) {
			m_listred [i].GetComponent<BoxCollider2D> ().enabled = false;
		}

		for(int i = 0; i < m_listText3.Count; i++){
			iTween.ScaleTo (m_listText3[i].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
			iTween.MoveTo (m_listText3[i].gameObject, iTween.Hash ("y", 2.5f, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
		}

		yield return new WaitForSeconds (0.55f);

		StartCoroutine (CompareResult ());
	}

	/// <summary>
	/// Checks one place. a is the column, and b is the index of that column's term in list. The
	/// count text rises and, on whole levels, gets a zeros ("7" in column 1 shows "70"), then flies
	/// onto its term. A match hides the term and turns the text green; a mismatch drops the checked
	/// columns in red and fails.
	/// </summary>
	IEnumerator GoUpRise(int a, List<GameObject> list, int b){


		iTween.MoveTo (m_listText3 [a].gameObject, iTween.Hash ("y", 3, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds (0.55f);

		if (m_currentLevel == 1 || m_currentLevel == 0) {
			if (a == 5) {
				m_listText3 [a].GetComponent<TextMesh> ().text = m_listText3 [a].GetComponent<TextMesh> ().text + "00000";
			} else if (a == 4) {
				m_listText3 [a].GetComponent<TextMesh> ().text = m_listText3 [a].GetComponent<TextMesh> ().text + "0000";
			} else if (a == 3) {
				m_listText3 [a].GetComponent<TextMesh> ().text = m_listText3 [a].GetComponent<TextMesh> ().text + "000";
			} else if (a == 2) {
				m_listText3 [a].GetComponent<TextMesh> ().text = m_listText3 [a].GetComponent<TextMesh> ().text + "00";
			} else if (a == 1) {
				m_listText3 [a].GetComponent<TextMesh> ().text = m_listText3 [a].GetComponent<TextMesh> ().text + "0";
			} else if (a == 0) {
				m_listText3 [a].GetComponent<TextMesh> ().text = m_listText3 [a].GetComponent<TextMesh> ().text;
			}
			
		}

		// The padded string is built before the decimal formatting below, so its first character
		// is still the count digit and not the "0" of a "0." prefix.
		if (a == 5) {
			m_liststr[a] = m_listText3 [a].GetComponent<TextMesh> ().text + "00000";
		} else if (a == 4) {
			m_liststr[a] = m_listText3 [a].GetComponent<TextMesh> ().text + "0000";
		} else if (a == 3) {
			m_liststr[a] = m_listText3 [a].GetComponent<TextMesh> ().text + "000";
		} else if (a == 2) {
			m_liststr[a] = m_listText3 [a].GetComponent<TextMesh> ().text + "00";
		} else if (a == 1) {
			m_liststr[a] = m_listText3 [a].GetComponent<TextMesh> ().text + "0";
		} else if (a == 0) {
			m_liststr[a] = m_listText3 [a].GetComponent<TextMesh> ().text;
		}

		// Decimal levels show the count in place: column 0 gets "0.0", column 1 "0.", column 3 one
		// trailing zero and column 4 two.
		if (m_currentLevel == 2 || m_currentLevel == 3) {
			if (a == 5) {
				m_listText3 [a].GetComponent<TextMesh> ().text = m_listText3 [a].GetComponent<TextMesh> ().text + "000";
			} else if (a == 4) {
				m_listText3 [a].GetComponent<TextMesh> ().text = m_listText3 [a].GetComponent<TextMesh> ().text + "00";
			} else if (a == 3) {
				m_listText3 [a].GetComponent<TextMesh> ().text = m_listText3 [a].GetComponent<TextMesh> ().text + "0";
			} else if (a == 2) {
				m_listText3 [a].GetComponent<TextMesh> ().text = m_listText3 [a].GetComponent<TextMesh> ().text;
			} else if (a == 1) {
				m_listText3 [a].GetComponent<TextMesh> ().text = "0." + m_listText3 [a].GetComponent<TextMesh> ().text;
			} else if (a == 0) {
				m_listText3 [a].GetComponent<TextMesh> ().text = "0.0" + m_listText3 [a].GetComponent<TextMesh> ().text;
			}
		}

		// Lands the text 0.26 left of the term's x at y 3.65, over the term it is checked against.
		iTween.MoveTo (m_listText3 [a].gameObject, iTween.Hash ("x", list [b].transform.position.x - 0.26f, "y", 3.65f, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));

		yield return new WaitForSeconds (0.6f);

		// Compares the target digit with the count's first character. Counts never exceed 9, so
		// that character is the whole count.
		if (m_listText1 [a].GetComponent<TextMesh> ().text == m_liststr [a].Substring (0, 1)) {
			iTween.MoveTo (m_listText3 [a].gameObject, iTween.Hash ("y", 5, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
			yield return new WaitForSeconds (0.55f);
			list [b].gameObject.SetActive (false);
			m_listText3 [a].GetComponent<TextMesh> ().color = new Color32 (104, 206, 142, 255);
			m_YesOrNo = true;
		} else {
			m_YesOrNo = false;
			yield return new WaitForSeconds (0.5f);
			m_listText3 [a].GetComponent<TextMesh> ().text = m_listText3 [a].GetComponent<TextMesh> ().text.Substring (0, 1);
			iTween.MoveTo (m_listText3 [a].gameObject, iTween.Hash ("x", m_listText2 [a].transform.position.x, "y", 2.5f, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
			yield return new WaitForSeconds (0.55f);
			for(int i = 0 ; i < (a + 1) ; i++){
				m_listText3 [i].GetComponent<TextMesh> ().color = Color.red;
				iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.easeOutCubic));
			}
			yield return new WaitForSeconds (1.55f);
			p_beaconMiddle.transform.position = new Vector2 (m_listText3 [a].transform.position.x, 0);
			Failing ();
		}
	}

	/// <summary>
	/// After 0.1 s, counts of "0" that match a target "0" shrink away. The check then starts at the
	/// highest place, whose digit is never 0 given the ranges drawn in InitGameVariables.
	/// </summary>
	IEnumerator CompareResult(){
		
		yield return new WaitForSeconds (0.1f);
		for (int i = 0; i < m_listText3.Count; i++) {
			if (m_listText3 [i].GetComponent<TextMesh> ().text == "0" && m_listText1 [i].GetComponent<TextMesh> ().text == m_listText3 [i].GetComponent<TextMesh> ().text) {
				iTween.ScaleTo (m_listText3 [i].gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
			}
		}

		if (m_currentLevel == 0 || m_currentLevel == 2) {
			StartCoroutine (Thousand ());
		}
		if (m_currentLevel == 1 || m_currentLevel == 3) {
			StartCoroutine (TenThousand ());
		}
	}
		
	/// <summary>
	/// Ones place, the end of the chain. A zero target with a nonzero count fails. Otherwise the
	/// count is checked against term 0, and a match shows the answer.
	/// </summary>
	IEnumerator Individual(){

		if (m_listText1 [0].GetComponent<TextMesh> ().text == "0") {
			if (m_listText3 [0].GetComponent<TextMesh> ().text != "0") {
				m_YesOrNo = false;
				for (int i = 0; i < (1); i++) {
					m_listText3 [i].GetComponent<TextMesh> ().color = Color.red;
					iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("x", m_listText2 [i].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.easeOutCubic));
				}
				yield return new WaitForSeconds (1.55f);

				p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
				Failing ();
			}
		} else {
			StartCoroutine (GoUpRise (0, m_listResNumber, 0));

			yield return new WaitForSeconds (2);
			if (m_YesOrNo) {
				ShowAnswer ();
			}
		}
	}

	/// <summary>
	/// Tens place. A zero target with a nonzero count colours columns 0 and 1 red and fails.
	/// Otherwise, after a match, it moves to the ones place, or finishes the check when both the
	/// ones target and count are 0.
	/// </summary>
	IEnumerator Ten(){
		
		if (m_listText1 [1].GetComponent<TextMesh> ().text == "0") {
			if (m_listText3 [1].GetComponent<TextMesh> ().text != "0") {
				for (int i = 0; i < (2); i++) {
					m_listText3 [i].GetComponent<TextMesh> ().color = Color.red;
					iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("x", m_listText2 [i].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.easeOutCubic));
				}
				yield return new WaitForSeconds (1.55f);
				m_YesOrNo = false;
				p_beaconMiddle.transform.position = new Vector2 (m_listText3 [1].transform.position.x, 0);
				Failing ();
			}
		} else {
			// For 4073, m_count0 starts at 1; Thousand lowers it to 0 when skipping the zero
			// hundreds, so this checks term 1 - 0 = 1, which is "70".
			StartCoroutine (GoUpRise (1, m_listResNumber, 1 - m_count0));
			yield return new WaitForSeconds (2);
			if (m_YesOrNo) {
				if (m_listText1 [0].GetComponent<TextMesh> ().text != "0") {
					StartCoroutine (Individual ());
				} else if (m_listText3 [0].GetComponent<TextMesh> ().text == "0") {
					ShowAnswer ();
				} else {
					m_listText3 [0].GetComponent<TextMesh> ().color = Color.red;
					p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
					iTween.MoveTo (m_listText3 [0].gameObject, iTween.Hash ("x", m_listText2 [0].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "failing", "oncompletetarget", this.gameObject));
					yield return new WaitForSeconds (1.55f);
					p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
					Failing ();
				}

			}

		}
	}

	/// <summary>
	/// Hundreds place: same pattern as Ten. A zero tens place with a zero count is skipped, and
	/// m_count0 drops so the ones place still indexes term 0.
	/// </summary>
	IEnumerator Hundred(){
		
		if (m_listText1 [2].GetComponent<TextMesh> ().text == "0") {
			if (m_listText3 [2].GetComponent<TextMesh> ().text != "0") {
				for (int i = 0; i < (3); i++) {
					m_listText3 [i].GetComponent<TextMesh> ().color = Color.red;
					iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("x", m_listText2 [i].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.easeOutCubic));
				}
				yield return new WaitForSeconds (1.55f);
				m_YesOrNo = false;
				p_beaconMiddle.transform.position = new Vector2 (m_listText3 [2].transform.position.x, 0);
				Failing ();
			}
		} else {
			StartCoroutine (GoUpRise (2, m_listResNumber, 2 - m_count0));
			yield return new WaitForSeconds (2);
			if (m_YesOrNo) {
				if (m_listText1 [1].GetComponent<TextMesh> ().text != "0" || m_listText3 [1].GetComponent<TextMesh> ().text != "0") {
					StartCoroutine (Ten ());
				} else {
					m_count0--;
					if (m_listText1 [0].GetComponent<TextMesh> ().text != "0") {
						StartCoroutine (Individual ());
					} else if (m_listText3 [0].GetComponent<TextMesh> ().text == "0") {
						ShowAnswer ();
					} else {
						m_listText3 [0].GetComponent<TextMesh> ().color = Color.red;
						p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
						iTween.MoveTo (m_listText3 [0].gameObject, iTween.Hash ("x", m_listText2 [0].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "failing", "oncompletetarget", this.gameObject));
						yield return new WaitForSeconds (1.55f);
						p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
						Failing ();
					}
				}
			}
		}
	}

	/// <summary>
	/// Thousands place, the entry point for four-digit levels. For 4073, it checks term 3 - 1 = 2
	/// ("4000"). Then the hundreds target and count are both 0, so it lowers m_count0 to 0 and goes
	/// straight to Ten.
	/// </summary>
	IEnumerator Thousand(){
		if (m_listText1 [3].GetComponent<TextMesh> ().text == "0") {
			if (m_listText3 [3].GetComponent<TextMesh> ().text != "0") {
				for (int i = 0; i < (4); i++) {
					m_listText3 [i].GetComponent<TextMesh> ().color = Color.red;
					iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("x", m_listText2 [i].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.easeOutCubic));
				}
				yield return new WaitForSeconds (1.55f);
				m_YesOrNo = false;
				p_beaconMiddle.transform.position = new Vector2 (m_listText3 [3].transform.position.x, 0);
				Failing ();
			}
		} else {
			StartCoroutine (GoUpRise (3, m_listResNumber, 3 - m_count0));
			yield return new WaitForSeconds (2);
			if (m_YesOrNo) {
				if (m_listText1 [2].GetComponent<TextMesh> ().text != "0" || m_listText3 [2].GetComponent<TextMesh> ().text != "0") {
					StartCoroutine (Hundred ());
				} else {
					// Every skipped zero place lowers m_count0 by one, so it keeps counting only
					// the zero places below the next place checked.
					m_count0--;
					if (m_listText1 [1].GetComponent<TextMesh> ().text != "0" || m_listText3 [1].GetComponent<TextMesh> ().text != "0") {
						StartCoroutine (Ten ());
					} else {
						m_count0--;
						if (m_listText1 [0].GetComponent<TextMesh> ().text != "0") {
							StartCoroutine (Individual ());
						} else if (m_listText3 [0].GetComponent<TextMesh> ().text == "0") {
							ShowAnswer ();
						} else {
							m_listText3 [0].GetComponent<TextMesh> ().color = Color.red;
							p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
							iTween.MoveTo (m_listText3 [0].gameObject, iTween.Hash ("x", m_listText2 [0].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "failing", "oncompletetarget", this.gameObject));
							yield return new WaitForSeconds (1.55f);
							p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
							Failing ();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Ten-thousands place, the entry point for five-digit levels. It descends the same way,
	/// skipping places whose target and count are both 0.
	/// </summary>
	IEnumerator TenThousand(){
		if (m_listText1 [4].GetComponent<TextMesh> ().text == "0") {
			if (m_listText3 [4].GetComponent<TextMesh> ().text != "0") {
				for (int i = 0; i < (5); i++) {
					m_listText3 [i].GetComponent<TextMesh> ().color = Color.red;
					iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("x", m_listText2 [i].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.easeOutCubic));
				}
				yield return new WaitForSeconds (1.55f);
				m_YesOrNo = false;
				p_beaconMiddle.transform.position = new Vector2 (m_listText3 [4].transform.position.x, 0);
				Failing ();
			}
		} else {
			StartCoroutine (GoUpRise (4, m_listResNumber, 4 - m_count0));
			yield return new WaitForSeconds (2);
			if (m_YesOrNo) {
				if (m_listText1 [3].GetComponent<TextMesh> ().text != "0" || m_listText3 [3].GetComponent<TextMesh> ().text != "0") {
					StartCoroutine (Thousand ());
				} else {
					m_count0--;
					if (m_listText1 [2].GetComponent<TextMesh> ().text != "0" || m_listText3 [2].GetComponent<TextMesh> ().text != "0") {
						StartCoroutine (Hundred ());
					} else {
						m_count0--;
						if (m_listText1 [1].GetComponent<TextMesh> ().text != "0" || m_listText3 [1].GetComponent<TextMesh> ().text != "0") {
							StartCoroutine (Ten ());
						} else {
							m_count0--;
							if (m_listText1 [0].GetComponent<TextMesh> ().text != "0") {
								StartCoroutine (Individual ());
							} else if (m_listText3 [0].GetComponent<TextMesh> ().text == "0") {
								ShowAnswer ();
							} else {
								m_listText3 [0].GetComponent<TextMesh> ().color = Color.red;
								p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
								iTween.MoveTo (m_listText3 [0].gameObject, iTween.Hash ("x", m_listText2 [0].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "failing", "oncompletetarget", this.gameObject));
								yield return new WaitForSeconds (1.55f);
								p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
								Failing ();
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sixth-place check with the same pattern, descending into TenThousand and skipping zero
	/// places.
	/// </summary>
	IEnumerator Lakh(){
		if (m_listText1 [5].GetComponent<TextMesh> ().text == "0") {
			if (m_listText3 [5].GetComponent<TextMesh> ().text != "0") {
				for (int i = 0; i < (6); i++) {
					m_listText3 [i].GetComponent<TextMesh> ().color = Color.red;
					iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("x", m_listText2 [i].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.easeOutCubic));
				}
				yield return new WaitForSeconds (1.55f);
				m_YesOrNo = false;
				p_beaconMiddle.transform.position = new Vector2 (m_listText3 [5].transform.position.x, 0);
				Failing ();
			}
		} else {
			StartCoroutine (GoUpRise (5, m_listResNumber, 5 - m_count0));
			yield return new WaitForSeconds (2);
			if (m_YesOrNo) {
				if (m_listText1 [4].GetComponent<TextMesh> ().text != "0" || m_listText3 [4].GetComponent<TextMesh> ().text != "0") {
					StartCoroutine (TenThousand ());
				} else {
					m_count0--;
					if (m_listText1 [3].GetComponent<TextMesh> ().text != "0" || m_listText3 [3].GetComponent<TextMesh> ().text != "0") {
						StartCoroutine (Thousand ());
					} else {
						m_count0--;
						if (m_listText1 [2].GetComponent<TextMesh> ().text != "0" || m_listText3 [2].GetComponent<TextMesh> ().text != "0") {
							StartCoroutine (Hundred ());
						} else {
							m_count0--;
							if (m_listText1 [1].GetComponent<TextMesh> ().text != "0" || m_listText3 [1].GetComponent<TextMesh> ().text != "0") {
								StartCoroutine (Ten ());
							} else {
								m_count0--;
								if (m_listText1 [0].GetComponent<TextMesh> ().text != "0") {
									StartCoroutine (Individual ());
								} else if (m_listText3 [0].GetComponent<TextMesh> ().text == "0") {
									ShowAnswer ();
								} else {
									m_listText3 [0].GetComponent<TextMesh> ().color = Color.red;
									p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
									iTween.MoveTo (m_listText3 [0].gameObject, iTween.Hash ("x", m_listText2 [0].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "failing", "oncompletetarget", this.gameObject));
									yield return new WaitForSeconds (1.55f);
									p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
									Failing ();
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Slides and shrinks m_empty, which holds the counts, symbols and answer text, to the summary
	/// spot; on completion ShowAnswer1 runs. Five-digit levels start a second pair of tweens with a
	/// smaller scale and a different target.
	/// </summary>
	void ShowAnswer(){
		iTween.ScaleTo (m_empty, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
		iTween.MoveTo (m_empty, iTween.Hash ("x", -3.27f, "y", -0.13f, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic, "onupdate", "SOS", "onupdatetarget", this.gameObject, "oncomplete", "ShowAnswer1", "oncompletetarget", this.gameObject));
		if (m_currentLevel == 1 || m_currentLevel == 3) {
			iTween.ScaleTo (m_empty, iTween.Hash ("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
			iTween.MoveTo (m_empty, iTween.Hash ("x", -1.27f, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic, "onupdate", "SOS", "onupdatetarget", this.gameObject, "oncomplete", "ShowAnswer1", "oncompletetarget", this.gameObject));
		}
	}
	/// <summary>
	/// Empty target for the onupdate callback named in ShowAnswer's tweens.
	/// </summary>
	void SOS(){

	}
	void ShowAnswer1(){
		// The second-to-last child of m_empty is symbol 0; enabling its third sprite puts a sign
		// before the answer text.
		m_empty.transform.GetChild (m_empty.transform.childCount - 2).GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
		if (m_currentLevel == 0 || m_currentLevel == 2) {
			m_empty.transform.GetChild (m_empty.transform.childCount - 1).GetComponent<TextMesh> ().text = m_listthousandnumber [m_currentTest] + "";
			if (m_currentLevel == 2) {
				string str = m_listthousandnumber [m_currentTest] + "";
				// Level 2 shows the four-digit number with two decimals: 4073 becomes "40.73".
				// Level 3 splits five digits 3 + 2, so 52019 becomes "520.19".
				m_empty.transform.GetChild (m_empty.transform.childCount - 1).GetComponent<TextMesh> ().text = str.Substring (0, 2) + "." + str.Substring (2, 2);
			}
		} else if (m_currentLevel == 1 || m_currentLevel == 3) {
			m_empty.transform.GetChild (m_empty.transform.childCount - 1).GetComponent<TextMesh> ().text = m_listtenthousandnumber [m_currentTest] + "";
			if (m_currentLevel == 3) {
				string str = m_listtenthousandnumber [m_currentTest] + "";
				m_empty.transform.GetChild (m_empty.transform.childCount - 1).GetComponent<TextMesh> ().text = str.Substring (0, 3) + "." + str.Substring (3, 2);
			}
		}
		PassTrouble ();
		m_empty.transform.GetChild (m_empty.transform.childCount - 1).GetComponent<TextMesh> ().color = new Color32 (104, 206, 142, 255);
	}

	/// <summary>
	/// Marks the question correct and runs Finish.
	/// </summary>
	void PassTrouble(){
		m_currentTestIsCorrect = true;
		Finish ();
	}

	/// <summary>
	/// Marks the question wrong and runs Finish.
	/// </summary>
	void Failing(){
		
		m_currentTestIsCorrect = false;
		Finish ();
	}

	/// <summary>
	/// Writes m + 1 into the count text of column n.
	/// </summary>
	void RecordNumber(int m, int n){
		int a = m + 1;
		m_listText3 [n].GetComponent<TextMesh> ().text = a + "";
	}
		
	/// <summary>
	/// Changes the text prefab, so every text instantiated from it afterwards gets the default font
	/// and material. That is why Start calls it before BuildSectionUI.
	/// </summary>
	void InitAllfont(){
		m_textPrefabs.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Destroys every object of the question and resets all per-question state, then rebuilds the
	/// scene for m_currentTest. The six chosen numbers are kept.
	/// </summary>
	protected override void NewTest () {

		DesstroyList (m_listBraces);
		DesstroyList (m_listBreads);
		DesstroyList (m_listpoint);
		DesstroyList (m_listIndividual);
		DesstroyList (m_listTen);
		DesstroyList (m_listHundred);
		DesstroyList (m_listThousand);
		DesstroyList (m_listTenThousand);
		DesstroyList (m_listLakh);
		DesstroyList (m_listzero);
		DesstroyList (m_listMoveIndividual);
		DesstroyList (m_listMoveTen);
		DesstroyList (m_listMoveHundred);
		DesstroyList (m_listMoveThousand);
		DesstroyList (m_listMoveLakh);
		DesstroyList (m_listMoveTenThousand);
		DesstroyList (m_listText1);
		DesstroyList (m_listText2);
		DesstroyList (m_listText3);
		DesstroyList (m_listnumber);
		DesstroyList (m_listResNumber);
		DesstroyList (m_listResNumber1);
		DesstroyList (m_listEqutionSymbol);
		DesstroyList (m_listadd);
		DesstroyList (m_listred);

		// These integer lists are only cleared here.
		m_listindividual.Clear ();
		m_listten.Clear ();
		m_listhundred.Clear ();
		m_listthousand.Clear ();
		m_listtenthousand.Clear ();
		m_listlakh.Clear ();
		m_liststr.Clear();
		m_liststr1.Clear();

		Destroy (m_empty);
		Destroy (m_bj2p);
		Destroy (m_bj_green);
		Destroy (m_bj_blue);
		Destroy (m_bj_pink1);
		Destroy (m_bj_pink2);
		Destroy (m_brace);
		Destroy (m_bj_tree);
		Destroy (m_breads);
		Destroy (m_zero);
		Destroy (m_text);
		Destroy (m_number);
		Destroy (m_symbol);
		Destroy (m_dir);
		Destroy (m_bowl);
		Destroy (m_buttonadd);
		Destroy (m_buttonred);

		m_click0 = 0;
		m_click1 = 0;
		m_click2 = 0;
		m_click3 = 0;
		m_click4 = 0;
		m_click5 = 0;
		m_enter = false;
		m_enter2 = false;
		m_init = 0;
		m_count0 = 0;
		m_countcorrect = 100;
		m_countcorrect1 = 100;
		m_countcorrect2 = 100;
		m_countcorrect3 = 100;
		m_countcorrect4 = 100;
		m_countcorrect5 = 100;
		m_countcorrect6 = 100;
		m_enteronce = false;
		m_enteronce1 = false;
		m_YesOrNo = false;
		m_submit = false;
		m_allowSubmit = true;
		m_duringAnimation = false;

		// The counters must be reset before rebuilding, because ResolutionNumber adds to m_count0
		// and Examize reads the click counts on the next frame.
		BuildSectionUI ();

		ChangeiOSConfirmButton (false);
	}

	/// <summary>
	/// Destroys each object, then empties the list, so no destroyed object stays referenced.
	/// </summary>
	void DesstroyList(List<GameObject> list){
		for (int i = 0; i < list.Count; i++) {
			Destroy (list[i]);
		}
		list.Clear ();
	}

	/// <summary>
	/// Forwards to the base class; Finish calls this on a wrong answer.
	/// </summary>
	void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure ();
	}

	void StartAnimation() {
		
	}

	/// <summary>
	/// A correct answer advances the question index and reports progress as a fraction: after the
	/// third correct answer it is 3 / 6 = 0.5. A wrong answer keeps the index, so the same number
	/// is shown again when the scene is rebuilt.
	/// </summary>
	void Finish () {
		
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float newDelta = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (newDelta);
		} else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

	/// <summary>
	/// Waits one second, then reports the question as finished.
	/// </summary>
	IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds (1.0f);

		OnTestFinished ();
	}
}
