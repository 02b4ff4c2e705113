using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UPNExpandedFormManager : SectionManager
{
	/// <summary>
	/// Object the pointer last pressed or entered; the handlers act on it by its name, and the
	/// tablet confirm button submits only while it is the arrow.
	/// </summary>
	GameObject m_obj;
	/// <summary>
	/// Container at the origin: the count texts, the placed symbols and the result text are
	/// parented to it so ShowAnswer can move and scale them together.
	/// </summary>
	GameObject m_empty;
	/// <summary>
	/// Set on a tablet press of a plus or minus button and cleared when the pointer leaves that
	/// button.
	/// </summary>
	bool m_enter;
	/// <summary>
	/// Set on a tablet press of a clear button; its release clears that place only while this is
	/// still set, and leaving the button resets it.
	/// </summary>
	bool m_enter2;
	/// <summary>
	/// Scene instances made in BuildSectionUI. Those created at (100, 100) sit off screen and serve
	/// as templates that are cloned per place; NewTest destroys all of them.
	/// </summary>
	GameObject m_bj2p;
	GameObject m_bj_green;
	GameObject m_bj_blue;
	GameObject m_bj_pink1;
	GameObject m_bj_pink2;
	GameObject m_brace;
	GameObject m_bj_tree;
	/// <summary>
	/// Holds one child per place, in place order from the ones upward; InitBreads copies these
	/// children into m_listBreads.
	/// </summary>
	GameObject m_breads;
	GameObject m_zero;
	GameObject m_text;
	GameObject m_number;
	GameObject m_symbol;
	GameObject m_dir;
	GameObject m_bowl;
	GameObject m_buttonadd;
	GameObject m_buttonred;
	/// <summary>
	/// Prefabs filled by LoadAssetBundle; every scene object above is instantiated from one of
	/// these.
	/// </summary>
	GameObject m_emptyPrefabs;
	GameObject m_bj2pPrefabs;
	GameObject m_bj_greenPrefabs;
	GameObject m_bj_bluePrefabs;
	GameObject m_bj_pink1Prefabs;
	GameObject m_bj_pink2Prefabs;
	GameObject m_bracePrefabs;
	GameObject m_bj_treePrefabs;
	GameObject m_breadsPrefabs;
	GameObject m_zeroPrefabs;
	GameObject m_textPrefabs;
	GameObject m_numberPrefabs;
	GameObject m_symbolPrefabs;
	GameObject m_dirPrefabs;
	GameObject m_bowlPrefabs;
	GameObject m_buttonaddPrefabs;
	GameObject m_buttonredPrefabs;
	/// <summary>
	/// Number of tests drawn per level, and the divisor of the progress value in Finish.
	/// </summary>
	int m_maxTest = 6;
	/// <summary>
	/// One brace per place, index 0 the ones; its x is the column where that place's tokens stack
	/// and where its buttons sit.
	/// </summary>
	List < GameObject> m_listBraces = new List < GameObject > ();
	/// <summary>
	/// Token templates indexed by place; InitBreads, BracePos, MoveAddBread and Examize read the
	/// sprite of child 1 of index 0 as the height of one token.
	/// </summary>
	List < GameObject>	m_listBreads = new List <GameObject>();
	/// <summary>
	/// Per-place token sets: nine hidden clones each, shrunk onto the bowl. AddBread clones index 0
	/// of the matching set, and MoveRedBread appends the token it takes off the tree.
	/// </summary>
	List < GameObject>m_listIndividual = new List <GameObject>();
	List < GameObject>m_listTen = new List <GameObject>();
	List < GameObject>m_listHundred = new List <GameObject>();
	List < GameObject>m_listThousand = new List <GameObject>();
	List < GameObject>m_listTenThousand = new List <GameObject>();
	List < GameObject>m_listLakh = new List <GameObject>();
	/// <summary>
	/// Tokens currently on each place's tree, in stacking order, so the last element is the top
	/// one; AddBread appends, MoveRedBread removes the last, CleaeBread destroys them all.
	/// </summary>
	List < GameObject>m_listMoveIndividual = new List <GameObject>();
	List < GameObject>m_listMoveTen = new List <GameObject>();
	List < GameObject>m_listMoveHundred = new List <GameObject>();
	List < GameObject>m_listMoveThousand = new List <GameObject>();
	List < GameObject>m_listMoveTenThousand = new List <GameObject>();
	List < GameObject>m_listMoveLakh = new List <GameObject>();
	/// <summary>
	/// Target digits, one text per place with index 0 the ones; GoUpRise and the per-place
	/// coroutines compare against these strings.
	/// </summary>
	List < GameObject>m_listText1 = new List <GameObject>();
	/// <summary>
	/// Place labels shown under each column.
	/// </summary>
	List < GameObject>m_listText2 = new List <GameObject>();
	/// <summary>
	/// Per-place token counts shown to the child; they sit at zero scale until SubmitAnswer grows
	/// them, then move onto the terms while checking.
	/// </summary>
	List < GameObject>m_listText3 = new List <GameObject>();
	/// <summary>
	/// Clear buttons, named "zero" plus the place index.
	/// </summary>
	List < GameObject>m_listzero = new List <GameObject>();
	/// <summary>
	/// Digit objects taken from m_number's children; PutEquaton indexes this list by digit value,
	/// so child i must show digit i.
	/// </summary>
	List < GameObject>m_listnumber = new List <GameObject>();
	/// <summary>
	/// One term per nonzero digit, in increasing place order with zero places left out; GoUpRise
	/// finds a place's term here through the m_count0 offset.
	/// </summary>
	List < GameObject>m_listResNumber = new List <GameObject>();
	/// <summary>
	/// Level 3 display order of the same term objects, filled by Disorganize.
	/// </summary>
	List < GameObject> m_listResNumber1 = new List <GameObject> ();
	/// <summary>
	/// One symbol per place. Index i from 1 is placed between term i - 1 and term i; index 0 goes
	/// after the rightmost term with its sprites hidden until ShowAnswer1.
	/// </summary>
	List < GameObject>m_listEqutionSymbol = new List <GameObject>();
	/// <summary>
	/// Plus and minus buttons, named "add" or "red" plus the place index; the input handlers read
	/// that digit back from the name.
	/// </summary>
	List < GameObject>m_listadd = new List <GameObject>();
	List < GameObject>m_listred = new List <GameObject>();
	List <int > m_listindividual = new List <int >();
	List <int > m_listten = new List <int >();
	List <int > m_listhundred = new List <int >();
	List <int > m_listthousand = new List <int >();
	List <int > m_listtenthousand = new List <int >();
	List <int > m_listlakh = new List <int >();
	/// <summary>
	/// Numbers drawn for level 0, level 1, and levels 2 and 3 respectively; only the current
	/// level's list is filled, and it is indexed by m_currentTest.
	/// </summary>
	List <int > m_listthousandnumber = new List <int >();
	List <int > m_listtenthousandnumber = new List <int >();
	List <int > m_listlakhnumber = new List <int >();
	/// <summary>
	/// Index of the number being shown; Finish advances it only on a pass, so a failed or redone
	/// test shows the same number again.
	/// </summary>
	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Per-place settle markers written each frame by Examize; the value 100 lasts only until the
	/// first check.
	/// </summary>
	int m_countcorrect = 100;
	int m_countcorrect1 = 100;
	int m_countcorrect2 = 100;
	int m_countcorrect3 = 100;
	int m_countcorrect4 = 100;
	int m_countcorrect5 = 100;
	int m_countcorrect6 = 100;
	/// <summary>
	/// Level 0 to 3 from GameController; it sets the digit count, the layout offsets and which
	/// place coroutine starts the check.
	/// </summary>
	int m_currentLevel;
	/// <summary>
	/// Current and previous draw for level 0; the previous one starts at 0, which the range never
	/// yields, so the first draw is never rejected.
	/// </summary>
	int m_thousandNumber;
	int m_lastThousandNumber;
	int m_tenThousandNumber;
	int m_lastTenThousandNumber;
	int m_lakhNumber;
	int m_lastLakhNumber;
	/// <summary>
	/// Token count per place, the ones first; Locking keeps each between 0 and 9, and both
	/// AddBread's slot and Examize's target height are derived from it.
	/// </summary>
	int m_click0;
	int m_click1;
	int m_click2;
	int m_click3;
	int m_click4;
	int m_click5;
	/// <summary>
	/// Number of places for the level, 4, 5 or 6; it sizes every per-place list built in
	/// BuildSectionUI.
	/// </summary>
	int m_init;
	/// <summary>
	/// Zero digits found by ResolutionNumber. The place coroutines lower it as they skip zero
	/// places, so when a place is checked it equals the number of zero digits below that place.
	/// </summary>
	int m_count0;
	bool m_enteronce;
	bool m_enteronce1;
	/// <summary>
	/// Result of the most recent GoUpRise comparison; the calling coroutine reads it two seconds
	/// later to decide whether to go on.
	/// </summary>
	bool m_YesOrNo;
	/// <summary>
	/// Set when the answer is submitted; from then on Update no longer runs Locking1 or Examize, so
	/// the buttons SubmitAnswer disables stay disabled.
	/// </summary>
	bool m_submit;
	/// <summary>
	/// Gates the clear buttons and the submit arrow; cleared when a token starts moving and set
	/// again when MoveRedBread ends or Examize finds every place settled.
	/// </summary>
	bool m_allowSubmit = true;
	/// <summary>
	/// While true MouseActions ignores all input; set by plus, minus and submit, and cleared
	/// partway through MoveAddBread, at the end of MoveRedBread and in NewTest.
	/// </summary>
	bool m_duringAnimation;
	// Initialization
	void Start ()
	{
		// The order matters: prefabs must be loaded and the numbers drawn before BuildSectionUI
		// instantiates the scene and shows test m_currentTest, and InitAllfont sets the font on
		// the text prefab before any copy of it is made.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		InitAllfont();
		BuildSectionUI ();
	}
	
	// Find events, submit button and buttons
	void Update ()
	{
		// The per-frame button locking and settle checks run only while input is not blocked and
		// nothing has been submitted; after submit the coroutines drive everything.
		if (!p_blocked &&!m_submit) {
			Locking1 ();
			Examize ();

		}

	}

	// Load prefabs from asset bundle
	protected override void LoadAssetBundle ()
	{
		
		// Each prefab is found by its asset name in p_assetBundle, so these strings must match the
		// bundle's contents; BuildSectionUI instantiates every one of them.
		m_bj2pPrefabs = p_assetBundle.LoadAsset <GameObject> ("BG_section2_bj2p");
		      
		m_bj_greenPrefabs = p_assetBundle.LoadAsset <GameObject> ("sectino2_bj_green");
		
		m_bj_bluePrefabs = p_assetBundle.LoadAsset <GameObject> ("sectino2_bj_blue");
		
		m_bj_pink1Prefabs = p_assetBundle.LoadAsset <GameObject> ("sectino2_bj_pink1");
		
		m_bj_pink2Prefabs = p_assetBundle.LoadAsset <GameObject> ("sectino2_bj_pink2");
		
		m_bracePrefabs = p_assetBundle.LoadAsset <GameObject> ("sectino2_brace");
		
		m_bj_treePrefabs = p_assetBundle.LoadAsset <GameObject> ("sectino2_bj_tree");
		
		m_breadsPrefabs = p_assetBundle.LoadAsset <GameObject> ("sectino2_breads");
		
		m_zeroPrefabs = p_assetBundle.LoadAsset <GameObject> ("sectino2_zero");
		
		m_textPrefabs = p_assetBundle.LoadAsset <GameObject> ("sectino2_text");
		
		m_numberPrefabs = p_assetBundle.LoadAsset <GameObject> ("section3_number");
		
		m_symbolPrefabs = p_assetBundle.LoadAsset <GameObject> ("section3_symbol");
		
		m_dirPrefabs = p_assetBundle.LoadAsset <GameObject> ("section3_dir");
		
		m_bowlPrefabs = p_assetBundle.LoadAsset <GameObject> ("section3_bowl");
		
		m_buttonaddPrefabs = p_assetBundle.LoadAsset <GameObject> ("section3_buttonadd");
		
		m_buttonredPrefabs = p_assetBundle.LoadAsset <GameObject> ("section3_buttonred");
		
		m_emptyPrefabs = p_assetBundle.LoadAsset <GameObject> ("section3_empty");
	}
	
	// Init game variables for this section
	protected override void InitGameVariables ()
	{
		
		// The level read here decides which of the three number lists gets filled below, and
		// BuildSectionUI and ShowAnswer1 read from that same list.
		m_currentLevel = GameController.Instance.currentLevel;
		p_beaconMiddle.transform.localScale = new Vector2 (0.1f, 12f);

		// This fills m_maxTest numbers for the current level only. Each number must differ from
		// the one before it, though numbers further apart may repeat. Level 3 uses the same
		// six-digit range as level 2.
		for (int i=0; i<m_maxTest; i++) {
			if (m_currentLevel == 0) {
				do {
					// The upper bound of Random.Range for int is exclusive, so this always gives
					// exactly four digits.
					m_thousandNumber = Random.Range (1000, 10000);
					
				} while(m_thousandNumber == m_lastThousandNumber);

				// The accepted value becomes the one the next draw must differ from. Example: 5301
				// followed by 5301 is redrawn, but 5301, 2210, 5301 is allowed.
				m_lastThousandNumber = m_thousandNumber;
				m_listthousandnumber.Add (m_lastThousandNumber);
			} else if (m_currentLevel == 1) {
				do {
					m_tenThousandNumber = Random.Range (10000, 100000);
				} while(m_tenThousandNumber == m_lastTenThousandNumber);
				m_lastTenThousandNumber = m_tenThousandNumber;
				m_listtenthousandnumber.Add (m_lastTenThousandNumber);
			} else if (m_currentLevel ==2||m_currentLevel ==3) {
				do {
					m_lakhNumber = Random.Range (100000, 1000000);
				} while(m_lakhNumber == m_lastLakhNumber);
				m_lastLakhNumber = m_lakhNumber;
				m_listlakhnumber.Add (m_lastLakhNumber);

			}
		}	
	}
	// Build breads
	void InitBreads ()
	{
		//Build prefabs of bread which need display
		for (int i=0; i<m_breads.transform.childCount; i++) {
			// Each template has its collider turned off and shows only its second sprite, so the
			// tokens cloned from it cannot be clicked and all look alike; the template must have
			// at least six children, one per place.
			m_breads.transform.GetChild (i).gameObject.GetComponent <BoxCollider2D> ().enabled = false;
			m_breads.transform.GetChild (i).GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
			
			m_breads.transform.GetChild (i).GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
			
			m_breads.transform.GetChild (i).GetChild (2).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
			m_listBreads.Add (m_breads.transform.GetChild (i).gameObject);
		}
		//To instantiate the object(nine bread in order to move)
		for (int i=0; i<9; i++) {
			// Clones are named by a place letter and an index, A for the ones through F for the
			// sixth place, so "C4" is the fifth hundreds token.
			GameObject go0 = Instantiate (m_listBreads [0].gameObject);
			go0.name = "A" + i + "";
			m_listIndividual.Add (go0);
			
			GameObject go1 = Instantiate (m_listBreads [1].gameObject);
			go1.name = "B" + i + "";
			m_listTen.Add (go1);
			
			GameObject go2 = Instantiate (m_listBreads [2].gameObject);
			go2.name = "C" + i + "";
			m_listHundred.Add (go2);
			
			GameObject go3 = Instantiate (m_listBreads [3].gameObject);
			go3.name = "D" + i + "";
			m_listThousand.Add (go3);
			
			GameObject go4 = Instantiate (m_listBreads [4].gameObject);
			go4.name = "E" + i + "";
			m_listTenThousand.Add (go4);
			
			GameObject go5 = Instantiate (m_listBreads [5].gameObject);
			go5.name = "F" + i + "";
			m_listLakh.Add (go5);
			
		}
		// All pools start shrunk to nothing on the bowl, so a clone made later by AddBread starts
		// there too and grows as it flies to the tree; m_bowl must already be placed.
		changesmall (m_listIndividual);
		changesmall (m_listTen);
		changesmall (m_listHundred);
		changesmall (m_listThousand);
		changesmall (m_listTenThousand);
		changesmall (m_listLakh);
		
	}
	
	/// <summary>
	/// Writes the digits of x into m_listText1, resets the labels and counts, then builds one term
	/// per nonzero digit and lays them out. The last branch serves levels 2 and 3, and
	/// BuildSectionUI must already have made m_init texts in each list.
	/// </summary>
	void ResolutionNumber (int x)
	{
		if (m_currentLevel == 0) {
			// This splits x into digits, with index 0 the ones. Example: 4072 gives 4, 0, 7, 2 at
			// indices 3, 2, 1, 0.
			int a = x / 1000;
			m_listText1 [3].GetComponent <TextMesh> ().text = a + "";
			int b = (x - 1000 * a) / 100;
			m_listText1 [2].GetComponent <TextMesh> ().text = b + "";
			int c = (x - 1000 * a - 100 * b) / 10;
			m_listText1 [1].GetComponent <TextMesh> ().text = c + "";
			int d = x - 1000 * a - 100 * b - 10 * c;
			m_listText1 [0].GetComponent <TextMesh> ().text = d + "";
		} else if (m_currentLevel == 1) {
			// Five-digit case. Example: 30517 gives 3, 0, 5, 1, 7 at indices 4 down to 0.
			int e = x / 10000;
			m_listText1 [4].GetComponent <TextMesh> ().text = e + "";
			int f = (x - 10000 * e) / 1000;
			m_listText1 [3].GetComponent <TextMesh> ().text = f + "";
			int g = (x - 10000 * e - 1000 * f) / 100;
			m_listText1 [2].GetComponent <TextMesh> ().text = g + "";
			int h = (x - 10000 * e - 1000 * f - 100 * g) / 10;
			m_listText1 [1].GetComponent <TextMesh> ().text = h + "";
			int i = x - 10000 * e - 1000 * f - 100 * g - 10 * h;
			m_listText1 [0].GetComponent <TextMesh> ().text = i + "";
		} else {
			// Six-digit case. Example: 120450 gives k = 1, m = 2, n = 0, p = 4, q = 5, r = 0.
			int k = x / 100000;
			m_listText1 [5].GetComponent <TextMesh> ().text = k + "";
			int m = (x - 100000 * k) / 10000;
			m_listText1 [4].GetComponent <TextMesh> ().text = m + "";
			int n = (x - 100000 * k - 10000 * m) / 1000;
			m_listText1 [3].GetComponent <TextMesh> ().text = n + "";
			int p = (x - 100000 * k - 10000 * m - 1000 * n) / 100;
			m_listText1 [2].GetComponent <TextMesh> ().text = p + "";
			int q = (x - 100000 * k - 10000 * m - 1000 * n - 100 * p) / 10;
			m_listText1 [1].GetComponent <TextMesh> ().text = q + "";
			int r = x - 100000 * k - 10000 * m - 1000 * n - 100 * p - 10 * q;
			m_listText1 [0].GetComponent <TextMesh> ().text = r + "";
		}
		//rest of list1,2,3
		for (int i=0; i<m_listText2.Count; i++) {
			m_listText2 [i].GetComponent <TextMesh> ().fontSize = 40;
			m_listText2 [i].GetComponent <TextMesh> ().color = new Color (255, 255, 255, 255);
			// Counts are hidden at zero scale and start at "0"; SubmitAnswer scales them back up
			// for the check.
			m_listText3 [i].transform.localScale = new Vector2 (0f, 0f);
			m_listText3 [i].GetComponent <TextMesh> ().fontSize = 100;			
			m_listText3 [i].GetComponent <TextMesh> ().text = 0 + "";
	}
		// These are place-name labels for the ones through thousands; levels 1 to 3 add more
		// below.
		m_listText2 [0].GetComponent <TextMesh> ().text = "个";
		m_listText2 [1].GetComponent <TextMesh> ().text = "十";
		m_listText2 [2].GetComponent <TextMesh> ().text = "百";
		m_listText2 [3].GetComponent <TextMesh> ().text = "千";

		// Place 4 gets its label at levels 1 and 2 here and at levels 2 and 3 below, so every
		// level with a fifth place is covered.
		if (m_currentLevel == 1||m_currentLevel == 2) {
			m_listText2 [4].GetComponent <TextMesh> ().text = "万";
		}
		if (m_currentLevel == 2||m_currentLevel == 3) {
			m_listText2 [4].GetComponent <TextMesh> ().text = "万";
			// The sixth label is two characters stacked on two lines, so it gets a smaller font.
			m_listText2 [5].GetComponent <TextMesh> ().fontSize = 25;
			m_listText2 [5].GetComponent <TextMesh> ().text = "十\n万";
		}
		//PutEquaton in the number tree
		if (m_listText1 [0].GetComponent <TextMesh> ().text != "0") {
			PutEquaton (m_listText1 [0].GetComponent <TextMesh> ().text, 0);
		} else {
			m_count0++;
		}
		
		if (m_listText1 [1].GetComponent <TextMesh> ().text != "0") {
			PutEquaton (m_listText1 [1].GetComponent <TextMesh> ().text, 1);
		} else {
			m_count0++;
		}
		
		if (m_listText1 [2].GetComponent <TextMesh> ().text != "0") {
			PutEquaton (m_listText1 [2].GetComponent <TextMesh> ().text, 2);
		} else {
			m_count0++;
			
		}
		if (m_listText1 [3].GetComponent <TextMesh> ().text != "0") {
			PutEquaton (m_listText1 [3].GetComponent <TextMesh> ().text, 3);
		} else {
			m_count0++;
			
		}
		if (m_currentLevel == 1||m_currentLevel == 2||m_currentLevel == 3) {
			if (m_listText1 [4].GetComponent <TextMesh> ().text != "0") {
				PutEquaton (m_listText1 [4].GetComponent <TextMesh> ().text, 4);
			} else {
				m_count0++;
				
			}
		}
		if (m_currentLevel == 2||m_currentLevel ==3) {
			if (m_listText1 [5].GetComponent <TextMesh> ().text != "0") {
				PutEquaton (m_listText1 [5].GetComponent <TextMesh> ().text, 5);
			} else {
				m_count0++;
				
			}
		}
		
		
		// Levels 0 to 2 show the terms in place order.
		if(m_currentLevel == 0 ||m_currentLevel == 1||m_currentLevel == 2)
		{
			CombinationNumberPostion (m_listResNumber);
			
		}
		else if(m_currentLevel == 3)
		{
			// Level 3 shows the terms in a shuffled order. m_listResNumber keeps the place order
			// that the checks rely on.
			Disorganize(m_listResNumber,m_listResNumber1);
			CombinationNumberPostion(m_listResNumber1);
		}

	
	}
	// Make the hierarchy of external prefabs displayed in the tree in order for animation
	void CombinationNumberPostion (List <GameObject>  list1)
	{
		//Reset  place
		for (int i=0; i<m_listText3.Count; i++) {
			// Lays the terms of list1 out right to left on y 4.5; the first term gets a
			// level-specific x, and each later one sits left of its neighbour. Reparenting the
			// count texts here, before the symbols and the result text, fixes the child order of
			// m_empty that ShowAnswer1 relies on.
			m_listText3 [i].transform.parent = m_empty.transform;
		}
		//Put the external prefabs in the tree from right to left
		if(m_currentLevel == 0)
		{
			// Levels 0 and 1 start the first term at a fixed x with no adjustment for its trailing
			// zeros.
			list1 [0].transform.position = new Vector2 (4f, 4.5f); 		
		}
		else if(m_currentLevel == 1)
		{
			list1 [0].transform.position = new Vector2 (6f, 4.5f);
		}
		if(m_currentLevel == 0 ||m_currentLevel == 1)
		{
			// Term i moves left of term i - 1 by its own width, digit width times its trailing
			// zeros plus one, and by two symbol widths; symbol i goes just left of term i - 1.
			for (int i=1; i<list1.Count; i++) {
				
				// The tenth character of a term's name identifies the "1" digit prefab, which is
				// placed by a fixed digit width because its own sprite is narrower.
				if (list1 [i].name.Substring (9, 1) == "1") {
					// Example: a "1" term with two trailing zeros, a digit width of 0.5 and a
					// symbol width of 0.4 lands 0.5 × 3 + 0.4 × 2 = 2.3 left of the previous term.
					list1 [i].transform.position = new Vector2 (list1 [i - 1].transform.position.x - m_number.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x * (list1 [i].transform.childCount+1)-m_listEqutionSymbol[0].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x *2, 4.5f);
					m_listEqutionSymbol [i].transform.position = new Vector2 (list1 [i - 1].transform.position.x - m_listEqutionSymbol [0].transform.GetChild(0).GetComponent<SpriteRenderer> ().bounds.size.x-0.2f, list1 [i].transform.position.y);
					
				} else {
					
					list1 [i].transform.position = new Vector2 (list1 [i - 1].transform.position.x - list1 [i].GetComponent<SpriteRenderer> ().bounds.size.x * (list1 [i].transform.childCount+1)-m_listEqutionSymbol[0].transform.GetChild(0).GetComponent<SpriteRenderer> ().bounds.size.x *2, 4.5f);
					m_listEqutionSymbol [i].transform.position = new Vector2 (list1 [i - 1].transform.position.x - m_listEqutionSymbol [0].transform.GetChild(0).GetComponent<SpriteRenderer> ().bounds.size.x-0.2f, list1 [i].transform.position.y);
					
				}
				// Each placed symbol joins m_empty so it moves with the answer display; symbols
				// past the term count are never placed and stay where they were cloned.
				m_listEqutionSymbol [i].transform.parent = m_empty.transform;
				
			}
		}
		
		//the different Level have different place
		if (m_currentLevel == 2) {
			// Level 2 uses a larger base x and small per-branch tweaks of 0.1 and 0.15 in the
			// spacing.
			list1 [0].transform.position = new Vector2 (7.73f, 4.5f);
			
			// When the ones digit is zero, the lowest term is a higher place with trailing zeros
			// as children, so it moves left by their width.
			if (m_listText1 [0].GetComponent <TextMesh> ().text == "0") {
				list1[0].transform.position = new Vector2(7.6f-list1[0].transform.childCount*m_number.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x,4.5f);
			}
			for (int i=1; i<list1.Count; i++) {
				
				if (list1 [i].name.Substring (9, 1) == "1") {
					list1 [i].transform.position = new Vector2 (list1 [i - 1].transform.position.x - m_number.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x * (list1 [i].transform.childCount+1)+0.1f-m_listEqutionSymbol[0].transform.GetChild(0).GetComponent<SpriteRenderer> ().bounds.size.x *2, 4.5f);
					m_listEqutionSymbol [i].transform.position = new Vector2 (list1 [i - 1].transform.position.x - m_listEqutionSymbol [0].transform.GetChild(0).GetComponent<SpriteRenderer> ().bounds.size.x-0.1f, list1 [i].transform.position.y);
					
				} else {
					
					list1 [i].transform.position = new Vector2 (list1 [i - 1].transform.position.x - list1 [i].GetComponent<SpriteRenderer> ().bounds.size.x * (list1 [i].transform.childCount+1)+0.15f-m_listEqutionSymbol[0].transform.GetChild(0).GetComponent<SpriteRenderer> ().bounds.size.x *2, 4.5f);
					m_listEqutionSymbol [i].transform.position = new Vector2 (list1 [i - 1].transform.position.x - m_listEqutionSymbol [0].transform.GetChild(0).GetComponent<SpriteRenderer> ().bounds.size.x-0.15f, list1 [i].transform.position.y);
					
				}
				m_listEqutionSymbol [i].transform.parent = m_empty.transform;
				
			}
		}
		
		if (m_currentLevel == 3) {
			// After the shuffle the first term may belong to any place, so its x is pulled left by
			// the width of its trailing zeros.
			if (list1 [0].transform.childCount == 0) {
				list1 [0].transform.position = new Vector2 (7.73f, 4.5f);
				
			}
			else{
				list1 [0].transform.position = new Vector2 (7.65f-m_number.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x*list1 [0].transform.childCount, 4.5f);
				
			}
			
			if (m_listText1 [0].GetComponent <TextMesh> ().text == "0") {
				list1[0].transform.position = new Vector2(7.6f-m_number.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x*list1[0].transform.childCount,4.5f);
			}
			
			for (int i=1; i<list1.Count; i++) {
				
				if (list1 [i].name.Substring (9, 1) == "1") {
					list1 [i].transform.position = new Vector2 (list1 [i - 1].transform.position.x - m_number.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x * (list1 [i].transform.childCount+1)+0.2f-m_listEqutionSymbol[0].transform.GetChild(0).GetComponent<SpriteRenderer> ().bounds.size.x *2, 4.5f);
					m_listEqutionSymbol [i].transform.position = new Vector2 (list1 [i - 1].transform.position.x - m_listEqutionSymbol [0].transform.GetChild(0).GetComponent<SpriteRenderer> ().bounds.size.x-0.1f, list1 [i].transform.position.y);
					
				} else {
					
					list1 [i].transform.position = new Vector2 (list1 [i - 1].transform.position.x - list1 [i].GetComponent<SpriteRenderer> ().bounds.size.x * (list1 [i].transform.childCount+1)+0.15f-m_listEqutionSymbol[0].transform.GetChild(0).GetComponent<SpriteRenderer> ().bounds.size.x *2, 4.5f);
					m_listEqutionSymbol [i].transform.position = new Vector2 (list1 [i - 1].transform.position.x - m_listEqutionSymbol [0].transform.GetChild(0).GetComponent<SpriteRenderer> ().bounds.size.x-0.15f, list1 [i].transform.position.y);
					
				}
				m_listEqutionSymbol [i].transform.parent = m_empty.transform;
			}
		}
		//The symbol prefab to place it on the final twitch
		m_listEqutionSymbol [0].transform.position = new Vector2 (list1 [0].transform.position.x + list1 [0].GetComponent<SpriteRenderer> ().bounds.size.x * (list1 [0].transform.childCount+1) + 0.8f, 4.5f);
		m_listEqutionSymbol [0].transform.parent = m_empty.transform;
		m_listEqutionSymbol [0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		m_listEqutionSymbol [0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
		m_listEqutionSymbol [0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
		//Symbol half as the end
		GameObject lefthalf = Instantiate (m_textPrefabs, new Vector2 (m_listEqutionSymbol [0].transform.position.x + 1, 5), Quaternion.Euler (0, 0, 0));
		lefthalf.GetComponent<TextMesh>().fontSize = 100;
		lefthalf.transform.parent = m_empty.transform;
	}
	//PutEquaton in the tree
	void PutEquaton (string a ,int  b)
	{
		//Number gameobject consists of several number
		GameObject go = Instantiate (m_listnumber [int.Parse (a)].gameObject);
		//The 'when in the Gameobject ' will move to the right place
		for(int i=0;i<b;i++)
		{
			// Each place index b gives b trailing zeros, built as child digit objects spaced 0.55
			// apart. A "1" gets a small extra shift.
			GameObject go1 = Instantiate (m_listnumber [0].gameObject);
			// a is a single nonzero digit as text and b the place index; the term is a clone of
			// that digit with b zero digits as children. Each zero is placed in world space first
			// and then parented, so it keeps its offset. Example: a = "7", b = 2 gives "700" with
			// zeros at +0.55 and +1.10, or at +0.60 and +1.15 when a is "1".
			go1.transform.position = new Vector2(go.transform.position.x+(1+i)*0.55f,go.transform.position.y);
			if(a=="1")
			{
				go1.transform.position = new Vector2(go.transform.position.x+(1+i)*0.55f+0.05f,go.transform.position.y);
			}
			go1.transform.parent = go.transform;}
		
		// Terms are not positioned here; CombinationNumberPostion moves them after all have been
		// added.
		m_listResNumber.Add (go);
		 

		
	}
	//Disorganize the hierarchy of Gameobject
	void Disorganize(List<GameObject> list,List<GameObject> list1)
	{
		// Even tests put even-index terms first, then odd ones. Odd tests rotate the last three
		// terms to the front, or all terms when there are fewer than three.
		if(m_currentTest %2 == 0)
		{
			// Example with four terms t0 to t3: an even test gives t0, t2, t1, t3, and an odd test
			// gives t1, t2, t3, t0. list1 receives the same objects, not copies, and must be empty
			// before the call.
			for(int i =0;i<list.Count;i = i+2)
			{
				list1.Add(list[i].gameObject);
			}
			for(int i =1;i<list.Count;i = i+2)
			{
				list1.Add(list[i].gameObject);
			}
			
		}
		else
		{
			// With fewer than three terms Max keeps the start at 0 and the second loop's bound is
			// negative, so the order stays unchanged.
			for(int i =Mathf.Max(0,list.Count-3);i<list.Count;i = i+1)
			{
				list1.Add(list[i].gameObject);
			}
			for(int i =0;i<list.Count-3;i = i+1)
			{
				list1.Add(list[i].gameObject);
			}
		}
	}
	// bread prefabs with the bowl
	void changesmall (List <GameObject> list)
	{
		// Zero scale hides each token without deactivating it, and its x and y are copied from the
		// bowl so it sits on it.
		for (int i=0; i<list.Count; i++) {
			
			list [i].transform.localScale = new Vector2 (0f, 0f);
			list [i].transform.position = new Vector2 (m_bowl.transform.position.x, m_bowl.transform.position.y);
		}
	}



// Build section UI (every part needed)
	protected override void BuildSectionUI ()
	{
		// Each call rebuilds the whole scene for the current test, so NewTest can destroy
		// everything and call this again; it reads m_currentLevel, m_currentTest and the number
		// list drawn by InitGameVariables.
		p_beaconMiddle.transform.position = new Vector2 (-12, 0);
		p_player.transform.position = new Vector2 (-9f, -4.26f);
		m_bj2p = Instantiate (m_bj2pPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		// The background sprite is copied onto the scene's "Background" object, while the instance
		// itself stays off screen at (100, 100).
		GameObject.Find ("Background").GetComponent <SpriteRenderer> ().sprite = m_bj2p.GetComponent <SpriteRenderer> ().sprite;
		
		m_bj_green = Instantiate (m_bj_greenPrefabs, new Vector2 (0, -3.76f), Quaternion.Euler (0, 0, 0));
		
		m_bj_blue = Instantiate (m_bj_bluePrefabs, new Vector3 (0, -3.68f, -1), Quaternion.Euler (0, 0, 0));
		
		m_bj_pink1 = Instantiate (m_bj_pink1Prefabs, new Vector2 (0, -6.05f), Quaternion.Euler (0, 0, 0));
		
		m_bj_pink2 = Instantiate (m_bj_pink2Prefabs, new Vector3 (0, -6.2f, -1), Quaternion.Euler (0, 0, 0));
		
		m_brace = Instantiate (m_bracePrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		
		m_bj_tree = Instantiate (m_bj_treePrefabs, new Vector2 (-2, -2.9f), Quaternion.Euler (0, 0, 0));
		
		m_breads = Instantiate (m_breadsPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		
		m_zero = Instantiate (m_zeroPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		
		m_text = Instantiate (m_textPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		
		m_empty = Instantiate (m_emptyPrefabs, new Vector2 (0, 0), Quaternion.Euler (0, 0, 0));
		
		m_number = Instantiate (m_numberPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		
		m_symbol = Instantiate (m_symbolPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		
		m_dir = Instantiate (m_dirPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		
		m_bowl = Instantiate (m_bowlPrefabs, new Vector2 (4, -2.6f), Quaternion.Euler (0, 0, 0));
		
		m_buttonadd = Instantiate (m_buttonaddPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		
		m_buttonred = Instantiate (m_buttonredPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		
		// The bowl is moved before InitBreads so the tokens are shrunk onto its final position.
		if(m_currentLevel ==2||m_currentLevel ==3)
		{
			m_bowl.transform.position = new Vector2 (5, -2.6f);
			
		}
		InitBreads ();
		//Instantiate the number
		for (int i=0; i<m_number.transform.childCount; i++) {
			m_listnumber.Add (m_number.transform.GetChild (i).gameObject);
		}
		if(m_currentLevel == 0)
		{
			m_init = 4;
		}
		else if(m_currentLevel == 1)
		{
			m_init = 5;
		}else if(m_currentLevel == 2||m_currentLevel == 3)
		{
			m_init = 6;
		}
		// Each place gets one brace, three texts, a clear button, a plus, a minus and a symbol.
		// The names carry the place index at a fixed character: "add3" and "red3" at index 3,
		// "zero3" at index 4.
		for (int i=0; i<m_init; i++) {
			GameObject a = Instantiate (m_brace);
			m_listBraces.Add (a);			
			GameObject b = Instantiate (m_text);
			m_listText1.Add (b);
			
			GameObject c = Instantiate (m_text);
			
			m_listText2.Add (c);
			
			GameObject d = Instantiate (m_text);
			
			m_listText3.Add (d);			
			GameObject e = Instantiate (m_zero);
			e.name="zero"+i+"";
			m_listzero.Add (e);			
			GameObject i1 = Instantiate (m_buttonadd);
			i1.name="add"+i+"";
			m_listadd.Add (i1);			
			GameObject j = Instantiate (m_buttonred);
			j.name="red"+i+"";
			m_listred.Add (j);			
			GameObject k = Instantiate (m_symbol);
			m_listEqutionSymbol.Add(k);
		}
		if (m_currentLevel == 0) {
			// The digits are split only after the per-place lists above exist, since
			// ResolutionNumber writes into them.
			ResolutionNumber (m_listthousandnumber [m_currentTest]);
			m_dir.transform.position = new Vector2 (m_bj_tree.transform.position.x + 2.91f, m_bj_tree.transform.position.y);
			m_dir.name="dir";
			// Place i sits 1.5 units left of place i - 1, so the ones are rightmost; level 0 puts
			// the ones brace at x 0 and its clear button under it at y -2.6.
			for (int i=m_listBraces.Count-1; i>-1; i--) {
			//Place the position
				m_listBraces [i].transform.position = new Vector2 (0 -1.5f * i, -0.49f);
				m_listzero [i].transform.position = new Vector2 (0 -1.5f * i, -2.6f);
				           
			}
			
			for (int i=m_listText2.Count-1; i>-1; i--) {
			//Place the position to button to calculate the conclusion
				m_listText2 [i].transform.position = new Vector2 (-0.2f - 1.5f * i, -2.9f);
				m_listText3 [i].transform.position = new Vector2 (-0.2f - 1.5f * i - 0.05f, 2.9f);
				
				m_listadd [i].transform.position = new Vector2 (m_listText2 [i].transform.position.x - 0.2f, m_listText2 [i].transform.position.y - 0.2f);
				m_listred [i].transform.position = new Vector2 (m_listText2 [i].transform.position.x + 0.6f, m_listText2 [i].transform.position.y - 0.2f);
			}
		} else if (m_currentLevel == 1) {
			ResolutionNumber (m_listtenthousandnumber [m_currentTest]);
			
			// For five places the tree is widened, the arrow moves further right, and the columns
			// shift right by 0.7 so they stay on the tree.
			m_bj_tree.transform.localScale = new Vector2 (1.2f, 1);
			m_dir.transform.position = new Vector2 (m_bj_tree.transform.position.x + 3.64f, m_bj_tree.transform.position.y);
			m_dir.name="dir";
			for (int i=m_listBraces.Count-1; i>-1; i--) {
				m_listBraces [i].transform.position 
					= new Vector2 (0.7f - 1.5f * i, -0.49f);
				m_listzero [i].transform.position =new Vector2 (0.7f - 1.5f * i, -2.6f);
				
			}
			
			for (int i=m_listText2.Count-1; i>-1; i--) {
				m_listText2 [i].transform.position = new Vector2 (0.5f - 1.5f * i, -2.9f);
				m_listText3 [i].transform.position = new Vector2 (0.5f - 1.5f * i - 0.05f, 2.9f);
				m_listadd [i].transform.position = new Vector2 (m_listText2 [i].transform.position.x - 0.2f, m_listText2 [i].transform.position.y - 0.2f);
				m_listred [i].transform.position = new Vector2 (m_listText2 [i].transform.position.x + 0.6f, m_listText2 [i].transform.position.y - 0.2f);
			}
			
		} else if (m_currentLevel == 2||m_currentLevel == 3) {
			// For six places the tree is scaled by 1.5 and the columns shift right by 1.3.
			m_bj_blue.transform.localScale = new Vector2 (1.1f, 1);
			ResolutionNumber (m_listlakhnumber [m_currentTest]);
			m_bj_tree.transform.localScale = new Vector2 (1.5f, 1);
			m_dir.transform.position = new Vector2 (m_bj_tree.transform.position.x + 4.5f, m_bj_tree.transform.position.y);
			m_dir.name="dir";
			for (int i=m_listBraces.Count-1; i>-1; i--) {
				m_listBraces [i].transform.position = new Vector2 (1.3f - 1.5f * i, -0.49f);
				
				m_listzero [i].transform.position = new Vector2 (1.3f - 1.5f * i, -2.6f);
				
			}
			for (int i=m_listText2.Count-1; i>-1; i--) {
				m_listText2 [i].transform.position = new Vector2 (1.1f - 1.5f * i, -2.9f);
				m_listText3 [i].transform.position = new Vector2 (1.1f - 1.5f * i - 0.05f, 2.9f);
				
				m_listadd [i].transform.position = new Vector2 (m_listText2 [i].transform.position.x - 0.2f, m_listText2 [i].transform.position.y - 0.2f);
				m_listred [i].transform.position = new Vector2 (m_listText2 [i].transform.position.x + 0.6f, m_listText2 [i].transform.position.y - 0.2f);
			}
			// The two-line sixth label is nudged right and up by 0.08.
			m_listText2 [5].transform.position = new Vector2 (m_listText2 [5].transform.position.x+0.08f, m_listText2 [5].transform.position.y+0.08f);
		}
	}
	
	//Adjust the position of breads to place it on the highest of each increase
	void BracePos ()
	{
		// Stacks all nine pool tokens of the first four places in their columns, token i at the
		// height MoveAddBread gives token number i + 1: tree top plus (i + 0.5) token heights.
		for (int i=0; i<m_listIndividual.Count; i++) {
			
			m_listIndividual [i].transform.position = new Vector2 (m_listBraces [0].transform.position.x, 
			                                                       m_bj_tree.transform.position.y + m_bj_tree.GetComponent <SpriteRenderer> ().bounds.size.y / 2 +
			                                                       m_listBreads [0].transform.GetChild (1).GetComponent <SpriteRenderer> ().bounds.size.y * (i + 0.5f));
		}
		for (int i=0; i<m_listTen.Count; i++) {
			m_listTen [i].transform.position = new Vector2 (m_listBraces [1].transform.position.x,
			                                                m_bj_tree.transform.position.y + m_bj_tree.GetComponent <SpriteRenderer> ().bounds.size.y / 2 +
			                                                m_listBreads [0].transform.GetChild (1).GetComponent <SpriteRenderer> ().bounds.size.y * (i + 0.5f));
		}
		for (int i=0; i<m_listHundred.Count; i++) {
			m_listHundred [i].transform.position = new Vector2 (m_listBraces [2].transform.position.x,
			                                                    m_bj_tree.transform.position.y + m_bj_tree.GetComponent <SpriteRenderer> ().bounds.size.y / 2 +
			                                                    m_listBreads [0].transform.GetChild (1).GetComponent <SpriteRenderer> ().bounds.size.y * (i + 0.5f));
		}
		for (int i=0; i<m_listThousand.Count; i++) {
			m_listThousand [i].transform.position = new Vector2 (m_listBraces [3].transform.position.x,
			                                                     m_bj_tree.transform.position.y + m_bj_tree.GetComponent <SpriteRenderer> ().bounds.size.y / 2 +
			                                                     m_listBreads [0].transform.GetChild (1).GetComponent <SpriteRenderer> ().bounds.size.y * (i + 0.5f));
		}
	}
	//redo test
	void RedoCurrentTest ()
	{
		// The test is rebuilt without touching m_currentTest, so the same number is shown again
		// with every count back at zero.
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	// iOS buttons
	void iOSMouseActions (GameObject sender, string eventString)
	{
		// Tablet input works in two steps: a press highlights a button and its release acts on it,
		// while the arrow is only selected by a touch and submits through the separate confirm
		// button.
		if (sender != p_iOSConfirmButton) {
			// Every button is told apart by the first three letters of its name. Objects with
			// names shorter than three characters would throw here.
			if (sender.name.Substring (0, 3) == "add" || sender.name.Substring (0, 3) == "red") {
				if (eventString == "down") {
					m_obj = sender;
					m_enter = true;
					ChangeiOSConfirmButton (false);
					//Chose the button that play animation
					m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (2).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
					m_dir.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
					m_dir.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
				}
				if (eventString == "up") {
					
					// Only the button pressed on "down" acts on "up", so dragging from one button
					// onto another does nothing.
					if (sender == m_obj) {
						// Submit and all input stay blocked from here until the midpoint of
						// MoveAddBread or the end of MoveRedBread.
						m_allowSubmit = false;
						m_duringAnimation = true;
						m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
						m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (2).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
						
						// Redirect to the correspondence positions to obtain the increment / decrease in the notation animation
						int a = int.Parse (m_obj.name.Substring (3, 1));
						if (a == 0) {
							
							if (m_obj.name == "add0") {
								
								m_click0++;
								
								AddBread (m_listIndividual, m_listMoveIndividual, m_click0, 0);
								// AddBread has already put the new token on the move list, so
								// Count already includes it.
								m_listText3 [0].GetComponent <TextMesh> ().text = m_listMoveIndividual.Count + "";
							} else if (m_obj.name == "red0") {
								// The count drops at once, so the next frame's Locking already
								// disables this minus when the place reaches 0.
								m_click0--;
								
								StartCoroutine (MoveRedBread (m_listMoveIndividual, m_listIndividual));
								// The text shows Count - 1 because MoveRedBread takes the token
								// off the list only after its animation.
								m_listText3 [0].GetComponent <TextMesh> ().text = m_listMoveIndividual.Count - 1 + "";
							}
						}
						
						if (a == 1) {
							if (m_obj.name == "add1") {
								
								m_click1++;
								AddBread (m_listTen, m_listMoveTen, m_click1, 1);
								m_listText3 [1].GetComponent <TextMesh> ().text = m_listMoveTen.Count + "";
							} else if (m_obj.name == "red1") {
								m_click1--;
								StartCoroutine (MoveRedBread (m_listMoveTen, m_listTen));
								m_listText3 [1].GetComponent <TextMesh> ().text = m_listMoveTen.Count - 1 + "";
							}
						}
						if (a == 2) {
							
							if (m_obj.name == "add2") {
								
								m_click2++;
								AddBread (m_listHundred, m_listMoveHundred, m_click2, 2);
								m_listText3 [2].GetComponent <TextMesh> ().text = m_listMoveHundred.Count + "";
							} else if (m_obj.name == "red2") {
								m_click2--;
								StartCoroutine (MoveRedBread (m_listMoveHundred, m_listHundred));
								m_listText3 [2].GetComponent <TextMesh> ().text = m_listMoveHundred.Count - 1 + "";
							}
						}
						if (a == 3) {
							
							if (m_obj.name == "add3") {
								
								m_click3++;
								AddBread (m_listThousand, m_listMoveThousand, m_click3, 3);
								m_listText3 [3].GetComponent <TextMesh> ().text = m_listMoveThousand.Count + "";
							} else if (m_obj.name == "red3") {
								m_click3--;
								StartCoroutine (MoveRedBread (m_listMoveThousand, m_listThousand));
								m_listText3 [3].GetComponent <TextMesh> ().text = m_listMoveThousand.Count - 1 + "";
							}
						}
						if (m_currentLevel == 1||m_currentLevel == 2||m_currentLevel == 3) {
							if (a == 4) {
								if (m_obj.name == "add4") {
									
									m_click4++;
									AddBread (m_listTenThousand, m_listMoveTenThousand, m_click4, 4);
									m_listText3 [4].GetComponent <TextMesh> ().text = m_listMoveTenThousand.Count + "";
								} else if (m_obj.name == "red4") {
									m_click4--;
									StartCoroutine (MoveRedBread (m_listMoveTenThousand, m_listTenThousand));
									m_listText3 [4].GetComponent <TextMesh> ().text = m_listMoveTenThousand.Count - 1 + "";
								}
							}
						}
						if (m_currentLevel == 2 ||m_currentLevel == 3) {
							if (a == 5) {
								if (m_obj.name == "add5") {
									
									m_click5++;
									AddBread (m_listLakh, m_listMoveLakh, m_click5, 5);
									m_listText3 [5].GetComponent <TextMesh> ().text = m_listMoveLakh.Count + "";
								} else if (m_obj.name == "red5") {
									m_click5--;
									StartCoroutine (MoveRedBread (m_listMoveLakh, m_listLakh));
									m_listText3 [5].GetComponent <TextMesh> ().text = m_listMoveLakh.Count - 1 + "";
								}
							}
						}
					}
				}
				if (eventString == "exit") {
					if (sender == m_obj) {
						m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
						m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (2).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
						// Leaving the pressed button resets every plus and minus to its normal
						// sprite and forgets the selection.
						for (int i=0; i<m_listred.Count; i++) {
							m_listred [i].transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
							m_listred [i].transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
							m_listred [i].transform.GetChild (2).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
						}
						for (int i=0; i<m_listadd.Count; i++) {
							m_listadd [i].transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
							m_listadd [i].transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
							m_listadd [i].transform.GetChild (2).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
						}
						m_enter = false;
						m_obj = null;
					}
				}
				
			} else if (sender.name.Substring (0, 3) == "zer") {
				// Clear buttons ignore input while a token is moving.
				if (m_allowSubmit) {
					if (eventString == "down") {
						ChangeiOSConfirmButton (false);
						m_obj = sender;
						m_enter2 = true;
						
						m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (2).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
						m_dir.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
						m_dir.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
						
					}
					if (eventString == "up") {
						
						if (m_enter2) {
							
							m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
							m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
							m_obj.transform.GetChild (2).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
							
							//The different zero but the same operate function
							m_listadd [int.Parse (m_obj.name.Substring (4, 1))].gameObject.GetComponent <BoxCollider2D> ().enabled = false;
							m_listred [int.Parse (m_obj.name.Substring (4, 1))].gameObject.GetComponent <BoxCollider2D> ().enabled = false;
							if (m_obj.name == "zero0") {
								// Tokens on this place's tree are destroyed outright, without an
								// animation, and the pools are not refilled.
								CleaeBread (m_listMoveIndividual);
								m_click0 = 0;
								m_listText3 [0].GetComponent <TextMesh> ().text = 0 + "";
							} else if (m_obj.name == "zero1") {
								m_click1 = 0;
								m_listText3 [1].GetComponent <TextMesh> ().text = 0 + "";
								CleaeBread (m_listMoveTen);
							} else if (m_obj.name == "zero2") {
								m_click2 = 0;
								m_listText3 [2].GetComponent <TextMesh> ().text = 0 + "";
								CleaeBread (m_listMoveHundred);
							} else if (m_obj.name == "zero3") {
								m_click3 = 0;
								CleaeBread (m_listMoveThousand);
								m_listText3 [3].GetComponent <TextMesh> ().text = 0 + "";
							} else if (m_obj.name == "zero4") {
								m_click4 = 0;
								CleaeBread (m_listMoveTenThousand);
								m_listText3 [4].GetComponent <TextMesh> ().text = 0 + "";
							} else if (m_obj.name == "zero5") {
								m_click5 = 0;
								CleaeBread (m_listMoveLakh);
								m_listText3 [5].GetComponent <TextMesh> ().text = 0 + "";
							}
						}
					}
					if (eventString == "exit") {
						if (sender == m_obj) {
							m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
							m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
							m_obj.transform.GetChild (2).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
							m_enter2 = false;
							m_obj = null;
						}
					}
				}
			} else if (sender.name.Substring (0, 3) == "dir") {
				if (m_allowSubmit) {
					// Selecting the arrow shows its highlight and enables the confirm button.
					if (eventString == "enter" || eventString == "down") {
						
						ChangeiOSConfirmButton (true);
						m_obj = sender;
						m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
					}
					
				}
			}
		}
		if (sender == p_iOSConfirmButton) {
			// m_obj is set by whatever object was touched last. Confirm submits only if the last
			// touch was the submit arrow.
			if (m_obj.name.Substring (0, 3) == "dir") {
				if (eventString == "down") {
					ChangeiOSConfirmButton (false);
					// Setting m_submit stops Update's per-frame checks, and the arrow's collider
					// is turned off so it cannot be submitted twice.
					m_submit = true;
					m_duringAnimation = true;
					m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
					m_dir.GetComponent < BoxCollider2D> ().enabled = false;
					StartCoroutine (SubmitAnswer ());
				}
			}
		}
	}
	//PC compatible
	protected override void MouseActions (GameObject sender, string eventString) 
	{
		// All input is ignored while a token or submit animation runs. Coroutines and Examize
		// clear this flag.
		if (m_duringAnimation) {
			return;
		}
		// Base handling runs before this section's own buttons; if it leaves p_blocked set,
		// nothing below runs.
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		
		
		// Redo is accepted only while the minus buttons have OnMouseAction, which means no token
		// is still moving.
		if (sender == p_redo && eventString == "down" && m_listred [1].GetComponent <OnMouseAction> () != null) {		
			RedoCurrentTest ();
			ChangeiOSConfirmButton (false);
		}
		
		// Clicks on status bar children stop here so they never reach the name-based dispatch
		// below.
		if (sender.transform.parent == p_statusBar.transform) {
			
			return;
		}
		//iOS
		if (ResourceManager.Instance.isTablet) {
			// Tablets use the press-then-release handling instead of the desktop rules below.
			iOSMouseActions (sender, eventString);
		} else {
			//The same as ios
			if (sender.name.Substring (0, 3) == "add" || sender.name.Substring (0, 3) == "red") {
				// On desktop, hovering highlights a button and pressing acts at once, with no
				// release step.
				if (eventString == "enter") {
					m_obj = sender;
					m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (2).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
					
				}
				// A press blocks all further input through m_duringAnimation until the midpoint of
				// MoveAddBread or the end of MoveRedBread. Example: two quick plus clicks are at
				// least 0.5 seconds apart.
				if (eventString == "down") {
					m_obj = sender;
					m_allowSubmit = false;
					m_duringAnimation = true;
					m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (2).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
					int a = int.Parse (m_obj.name.Substring (3, 1));
					if (a == 0) {
						
						if (m_obj.name == "add0") {
							
							m_click0++;
							
							AddBread (m_listIndividual, m_listMoveIndividual, m_click0, 0);
							m_listText3 [0].GetComponent <TextMesh> ().text = m_listMoveIndividual.Count + "";
						} else if (m_obj.name == "red0") {
							m_click0--;
							
							StartCoroutine (MoveRedBread (m_listMoveIndividual, m_listIndividual));
							m_listText3 [0].GetComponent <TextMesh> ().text = m_listMoveIndividual.Count - 1 + "";
						}
					}
					
					if (a == 1) {
						if (m_obj.name == "add1") {
							
							m_click1++;
							AddBread (m_listTen, m_listMoveTen, m_click1, 1);
							m_listText3 [1].GetComponent <TextMesh> ().text = m_listMoveTen.Count + "";
						} else if (m_obj.name == "red1") {
							m_click1--;
							StartCoroutine (MoveRedBread (m_listMoveTen, m_listTen));
							m_listText3 [1].GetComponent <TextMesh> ().text = m_listMoveTen.Count - 1 + "";
						}
					}
					if (a == 2) {
						
						if (m_obj.name == "add2") {
							
							m_click2++;
							AddBread (m_listHundred, m_listMoveHundred, m_click2, 2);
							m_listText3 [2].GetComponent <TextMesh> ().text = m_listMoveHundred.Count + "";
						} else if (m_obj.name == "red2") {
							m_click2--;
							StartCoroutine (MoveRedBread (m_listMoveHundred, m_listHundred));
							m_listText3 [2].GetComponent <TextMesh> ().text = m_listMoveHundred.Count - 1 + "";
						}
					}
					if (a == 3) {
						
						if (m_obj.name == "add3") {
							
							m_click3++;
							AddBread (m_listThousand, m_listMoveThousand, m_click3, 3);
							m_listText3 [3].GetComponent <TextMesh> ().text = m_listMoveThousand.Count + "";
						} else if (m_obj.name == "red3") {
							m_click3--;
							StartCoroutine (MoveRedBread (m_listMoveThousand, m_listThousand));
							m_listText3 [3].GetComponent <TextMesh> ().text = m_listMoveThousand.Count - 1 + "";
						}
					}
					if (m_currentLevel == 1||m_currentLevel == 2||m_currentLevel == 3) {
						if (a == 4) {
							if (m_obj.name == "add4") {
								
								m_click4++;
								AddBread (m_listTenThousand, m_listMoveTenThousand, m_click4, 4);
								m_listText3 [4].GetComponent <TextMesh> ().text = m_listMoveTenThousand.Count + "";
							} else if (m_obj.name == "red4") {
								m_click4--;
								StartCoroutine (MoveRedBread (m_listMoveTenThousand, m_listTenThousand));
								m_listText3 [4].GetComponent <TextMesh> ().text = m_listMoveTenThousand.Count - 1 + "";
							}
						}
					}
					if (m_currentLevel == 2 || m_currentLevel == 3) {
						if (a == 5) {
							if (m_obj.name == "add5") {
								
								m_click5++;
								AddBread (m_listLakh, m_listMoveLakh, m_click5, 5);
								m_listText3 [5].GetComponent <TextMesh> ().text = m_listMoveLakh.Count + "";
							} else if (m_obj.name == "red5") {
								m_click5--;
								StartCoroutine (MoveRedBread (m_listMoveLakh, m_listLakh));
								m_listText3 [5].GetComponent <TextMesh> ().text = m_listMoveLakh.Count - 1 + "";
							}
						}
					}
				}
				// Leaving restores the normal sprite of whatever m_obj holds, which is the button
				// last hovered or pressed.
				if (eventString == "exit") {
					
					m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
					m_obj.transform.GetChild (2).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
				}
				
			} else if (sender.name.Substring (0, 3) == "zer") {
				if (m_allowSubmit) {
					if (eventString == "enter") {
						m_obj = sender;
						m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (2).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
						
					}
					if (eventString == "down") {
						m_obj = sender;
						// As on tablet, the fifth character of the name picks the place whose
						// buttons Locking re-enables on the next frame.
						m_listadd [int.Parse (m_obj.name.Substring (4, 1))].gameObject.GetComponent <BoxCollider2D> ().enabled = false;
						m_listred [int.Parse (m_obj.name.Substring (4, 1))].gameObject.GetComponent <BoxCollider2D> ().enabled = false;
						if (m_obj.name == "zero0") {
							CleaeBread (m_listMoveIndividual);
							m_click0 = 0;
							m_listText3 [0].GetComponent <TextMesh> ().text = 0 + "";
						} else if (m_obj.name == "zero1") {
							m_click1 = 0;
							m_listText3 [1].GetComponent <TextMesh> ().text = 0 + "";
							CleaeBread (m_listMoveTen);
						} else if (m_obj.name == "zero2") {
							m_click2 = 0;
							m_listText3 [2].GetComponent <TextMesh> ().text = 0 + "";
							CleaeBread (m_listMoveHundred);
						} else if (m_obj.name == "zero3") {
							m_click3 = 0;
							CleaeBread (m_listMoveThousand);
							m_listText3 [3].GetComponent <TextMesh> ().text = 0 + "";
						} else if (m_obj.name == "zero4") {
							m_click4 = 0;
							CleaeBread (m_listMoveTenThousand);
							m_listText3 [4].GetComponent <TextMesh> ().text = 0 + "";
						} else if (m_obj.name == "zero5") {
							m_click5 = 0;
							CleaeBread (m_listMoveLakh);
							m_listText3 [5].GetComponent <TextMesh> ().text = 0 + "";
						}
					}
					if (eventString == "exit") {
						m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
						m_obj.transform.GetChild (2).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
					}
				}
			} else if (sender.name.Substring (0, 3) == "dir") {
				if (m_allowSubmit) {
					if (eventString == "enter") {
						
						m_obj = sender;
						m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
						m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
					}
					// On desktop a press on the arrow submits straight away, with no confirm step.
					if (eventString == "down") {
						
						m_submit = true;
						m_obj = sender;
						m_duringAnimation = true;
						
						m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
						m_dir.GetComponent < BoxCollider2D> ().enabled = false;
						StartCoroutine (SubmitAnswer ());
						
					}
					if (eventString == "exit") {
						
						m_obj.transform.GetChild (0).gameObject.GetComponent <SpriteRenderer> ().enabled = true;
						m_obj.transform.GetChild (1).gameObject.GetComponent <SpriteRenderer> ().enabled = false;
					}
				}
			}
		}
	}
	//opreate in each number
	void Locking1 ()
	{
		// Places 0 to 3 exist at every level, so their buttons are updated unconditionally.
		Locking (m_click0, 0);
		Locking (m_click1, 1);
		Locking (m_click2, 2);
		Locking (m_click3, 3);
		// Levels 1 to 3 have extra places. Locking indexes m_listred and m_listadd by place, and
		// those lists only exist up to m_init.
		if (m_currentLevel == 1) {
			Locking (m_click4, 4);
		}
		if (m_currentLevel == 2||m_currentLevel == 3) {
			Locking (m_click4, 4);
			Locking (m_click5, 5);
		}
		
	}
	/// <summary>
	/// a is a place's count and b its index into the button lists; both colliders are set from it
	/// every frame until submit.
	/// </summary>
	void Locking (int a, int b)
	{
		// A minus button is live only while its place has at least one click, and a plus button
		// only while it has at most 8. This keeps each place between 0 and 9, which is as many
		// tokens as InitBreads prepared.
		if (a < 1) {
			m_listred [b].GetComponent <BoxCollider2D> ().enabled = false;
		} else {
			m_listred [b].GetComponent <BoxCollider2D> ().enabled = true;
		}
		if (a > 8) {
			m_listadd [b].GetComponent <BoxCollider2D> ().enabled = false;
		} else {
			m_listadd [b].GetComponent <BoxCollider2D> ().enabled = true;
		}
	}
	// Add bread and put it in the correct position
	void AddBread (List <GameObject>list, List	<GameObject >list1, int a, int b)
	{
		
		// list is the place's pool and list1 its tree list; a is the new count, which becomes the
		// token's slot number, and b is the place index that picks the brace column. The clone
		// starts as a zero-scale token on the bowl, tilted by -50 degrees so MoveAddBread can
		// swing it upright.
		GameObject go = Instantiate (list [0].gameObject);
		go.transform.rotation = Quaternion.Euler (0, 0, -50);

		// Adding before the animation lets the caller show list1.Count right away, and lets
		// Examize track this token as the top of the stack.
		list1.Add (go);
		StartCoroutine (MoveAddBread (list1, go, a, b));
		m_allowSubmit = false;
		for (int i=0; i<m_listred.Count; i++) {
			// Removing OnMouseAction from every minus button blocks removals until Examize sees
			// all tokens settled. The redo check in MouseActions also looks at this component.
			GameObject.Destroy(m_listred[i].GetComponent <OnMouseAction> ());
		}
		
	}
	/// <summary>
	/// Timeline: during the first second the token turns upright, grows within 0.5 seconds and
	/// rises to (0.5, 3); at 1.1 seconds it moves to its brace at y 2, and at 1.7 seconds it drops
	/// to its slot, arriving near 2.2 seconds. a is fixed at the click, so tokens in flight at the
	/// same time keep their own slots.
	/// </summary>
	IEnumerator MoveAddBread (List <GameObject >list1, GameObject obj, int a, int b)
	{
		iTween.RotateTo (obj, iTween.Hash ("z", 0, "time", 1f, "easetype", iTween.EaseType.easeInElastic)); 
		iTween.ScaleTo (obj, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear)); 
		iTween.MoveTo (obj, iTween.Hash ("x", 0.5f, "y", 3f, "time", 1f, "easetype", iTween.EaseType.linear)); 
		// Input unlocks halfway through the rise, before the token reaches its slot. Examize still
		// holds submit until the token arrives.
		yield return new WaitForSeconds (0.5f);
		m_duringAnimation = false;
		yield return new WaitForSeconds (0.6f);
		iTween.MoveTo (obj, iTween.Hash ("x", m_listBraces [b].transform.position.x, "y", 2f, "time", 0.5f, "easetype", iTween.EaseType.linear)); 
		yield return new WaitForSeconds (0.6f);
		// Token number a rests half a token height above the top of the tree plus (a - 1) heights.
		// Example: with a token height of 0.4, the 3rd token sits at tree top + 1.0. Examize tests
		// for this same formula.
		iTween.MoveTo (obj, iTween.Hash ("y", m_bj_tree.transform.position.y + m_bj_tree.GetComponent <SpriteRenderer> ().bounds.size.y / 2 +
		                                 m_listBreads [0].transform.GetChild (1).GetComponent <SpriteRenderer> ().bounds.size.y * (a - 0.5f), 
		                                 "time", 0.5f, "easetype", iTween.EaseType.linear)); 
	}
	//When the number of breads match the expected number, submit button
	void Examize ()
	{
		
		
		// Runs every frame before submit. For each place with tokens it compares the top token's y
		// with the slot height for the current count, using the same formula as MoveAddBread.
		if (m_click0 != 0) {
			// A place counts as settled only when its top token has reached the exact y that
			// MoveAddBread gives token number m_click. This exact float equality holds only once
			// the iTween move has finished.
			if (m_listMoveIndividual [m_listMoveIndividual.Count - 1].transform.position.y 
			    == m_bj_tree.transform.position.y + m_bj_tree.GetComponent <SpriteRenderer> ().bounds.size.y / 2 +
			    m_listBreads [0].transform.GetChild (1).GetComponent <SpriteRenderer> ().bounds.size.y * (m_click0 - 0.5f)) {
				// Each place has its own pass marker (1 to 6), and 60 marks "still moving". Submit
				// is allowed again only when all six markers hold their pass values.
				m_countcorrect = 1;
			} else {
				m_countcorrect = 60;
			}
		} else {
			// A place with no tokens is treated as settled.
			m_countcorrect = 1;
		}
		
		if (m_click1 != 0) {
			if (m_listMoveTen [m_listMoveTen.Count - 1].transform.position.y 
			    == m_bj_tree.transform.position.y + m_bj_tree.GetComponent <SpriteRenderer> ().bounds.size.y / 2 +
			    m_listBreads [0].transform.GetChild (1).GetComponent <SpriteRenderer> ().bounds.size.y * (m_click1 - 0.5f)) {
				m_countcorrect1 = 2;
			} else {
				m_countcorrect1 = 60;
			}
		} else {
			m_countcorrect1 = 2;
		}
		
		if (m_click2 != 0) {
			if (m_listMoveHundred [m_listMoveHundred.Count - 1].transform.position.y 
			    == m_bj_tree.transform.position.y + m_bj_tree.GetComponent <SpriteRenderer> ().bounds.size.y / 2 +
			    m_listBreads [0].transform.GetChild (1).GetComponent <SpriteRenderer> ().bounds.size.y * (m_click2 - 0.5f)) {
				m_countcorrect2 = 3;
			} else {
				m_countcorrect2 = 60;
			}
		} else {
			m_countcorrect2 = 3;
		}
		if (m_click3 != 0) {
			if (m_listMoveThousand [m_listMoveThousand.Count - 1].transform.position.y 
			    == m_bj_tree.transform.position.y + m_bj_tree.GetComponent <SpriteRenderer> ().bounds.size.y / 2 +
			    m_listBreads [0].transform.GetChild (1).GetComponent <SpriteRenderer> ().bounds.size.y * (m_click3 - 0.5f)) {
				m_countcorrect3 = 4;
			} else {
				m_countcorrect3 = 60;
			}
		} else {
			m_countcorrect3 = 4;
		}
		// Places 4 and 5 are checked at every level; at level 0 their counts stay 0 because no
		// buttons exist for them, so they always count as settled.
		if (m_click4 != 0) {
			if (m_listMoveTenThousand [m_listMoveTenThousand.Count - 1].transform.position.y 
			    == m_bj_tree.transform.position.y + m_bj_tree.GetComponent <SpriteRenderer> ().bounds.size.y / 2 +
			    m_listBreads [0].transform.GetChild (1).GetComponent <SpriteRenderer> ().bounds.size.y * (m_click4 - 0.5f)) {
				m_countcorrect4 = 5;
			} else {
				m_countcorrect4 = 60;
			}
		} else {
			m_countcorrect4 = 5;
		}
		if (m_click5 != 0) {
			if (m_listMoveLakh [m_listMoveLakh.Count - 1].transform.position.y 
			    == m_bj_tree.transform.position.y + m_bj_tree.GetComponent <SpriteRenderer> ().bounds.size.y / 2 +
			    m_listBreads [0].transform.GetChild (1).GetComponent <SpriteRenderer> ().bounds.size.y * (m_click5 - 0.5f)) {
				m_countcorrect5 = 6;
			} else {
				m_countcorrect5 = 60;
			}
		} else {
			m_countcorrect5 = 6;
		}
		// Once everything is settled, the OnMouseAction components that AddBread removed from the
		// minus buttons are restored. Clicks on those buttons wait for this.
		if (m_countcorrect5 == 6 && m_countcorrect == 1 && m_countcorrect1 == 2 &&
		    m_countcorrect2 == 3 && m_countcorrect3 == 4 && m_countcorrect4 == 5) {
			m_allowSubmit = true;
			for (int i=0; i<m_listred.Count; i++) {
				// Adding the component only when it is missing keeps this per-frame check from
				// stacking duplicates.
				if (m_listred [i].GetComponent <OnMouseAction> () == null) {
					m_listred [i].AddComponent <OnMouseAction> ();
				}
			}
			
		}
	}
	// Distribution: (1)remove breads from the tree (2) empty the tree
	IEnumerator MoveRedBread (List <GameObject >list, List	<GameObject >list1)
	{
		//remove breads from the tree
		iTween.MoveTo (list [list.Count - 1].gameObject, iTween.Hash ("y", 2, "time", 0.5f, "easetype", iTween.EaseType.linear)); 
		// The token is read as the last element at every step. Input stays blocked by
		// m_duringAnimation until the end, so no other action changes the list meanwhile.
		// Timeline: it rises to y 2, moves to (0.5, 3) at 0.55 seconds, and at 1.1 seconds spins,
		// shrinks and flies into the bowl; the list changes at about 2.15 seconds.
		yield return new WaitForSeconds (0.55f);
		iTween.MoveTo (list [list.Count - 1].gameObject, iTween.Hash ("x", 0.5f, "y", 3, "time", 0.5f, "easetype", iTween.EaseType.linear)); 
		yield return new WaitForSeconds (0.55f);
		iTween.RotateTo (list [list.Count - 1].gameObject, iTween.Hash ("z", -60, "time", 1f, "easetype", iTween.EaseType.easeInOutElastic)); 
		iTween.MoveTo (list [list.Count - 1].gameObject, iTween.Hash ("x", m_bowl.transform.position.x, "y", m_bowl.transform.position.y, "time", 1f, "easetype", iTween.EaseType.linear)); 
		iTween.ScaleTo (list [list.Count - 1].gameObject, iTween.Hash ("x", 0, "y", 0, "time", 1f, "easetype", iTween.EaseType.linear)); 
		yield return new WaitForSeconds (1.05f);
		// Empty the tree
		list1.Add (list [list.Count - 1].gameObject);
		// The token moves back to its pool only after the animation, so counts shown mid-animation
		// still include it.
		list.RemoveAt (list.Count - 1);
		// Clearing both flags here ends the removal: input is accepted again, and submit is
		// allowed without waiting for Examize.
		m_duringAnimation = false;
		m_allowSubmit = true;
		
		
	}
	/// <summary>
	/// Destroys every token on one place's tree and empties its list; the caller resets the click
	/// count and the count text.
	/// </summary>
	void CleaeBread (List<GameObject> list)
	{
		DesstroyList (list);
		
	}
	// After clicking submit button
	IEnumerator SubmitAnswer ()
	{
		// The caller has already set this flag; it stays true for the whole check so no input
		// reaches the section.
		m_duringAnimation = true;
		
		// Locking buttons
		for (int i=0; i<m_listzero.Count; i++) {
			m_listzero [i].gameObject.GetComponent <BoxCollider2D> ().enabled = false;
		}
		
		for (int i=0; i<m_listadd.Count; i++) {
			m_listadd [i].gameObject.GetComponent <BoxCollider2D> ().enabled = false;
		}
		
		for (int i=0; i<m_listred.Count; i++) {
			m_listred [i].gameObject.GetComponent <BoxCollider2D> ().enabled = false;
		}
		
		// Every count text grows from zero scale to full size while rising to y 2.5; CompareResult
		// starts once this 0.5-second tween is done.
		for (int i=0; i<m_listText3.Count; i++) {
			iTween.ScaleTo (m_listText3 [i].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear)); 
			iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("y", 2.5f, "time", 0.5f, "easetype", iTween.EaseType.linear)); 
		}
		
		yield return new WaitForSeconds (0.55f);
		StartCoroutine (CompareResult ());
	}
	//Compare the data
	IEnumerator GoUpRise (int a, List <GameObject>list, int b)
	{
		// a is the place index and b the index of its term in list; the count text rises, gains
		// the place's zeros, flies onto that term and is compared. m_YesOrNo is written at about
		// 1.7 seconds on a pass and 1.15 seconds on a mismatch, both before the caller reads it at
		// 2 seconds.
		iTween.MoveTo (m_listText3 [a].gameObject, iTween.Hash ("y", 3f, "time", 0.5f, "easetype", iTween.EaseType.linear)); 
		yield return new WaitForSeconds (0.55f);
		// This appends the place's trailing zeros to the count, so the text reads as the term's
		// value. Example: 4 on the ten-thousands becomes "40000".
		if (a == 5) {
			m_listText3 [a].GetComponent <TextMesh> ().text = m_listText3 [a].GetComponent <TextMesh> ().text + "00000";
		} else if (a == 4) {
			m_listText3 [a].GetComponent <TextMesh> ().text = m_listText3 [a].GetComponent <TextMesh> ().text + "0000";
		} else if (a == 3) {
			m_listText3 [a].GetComponent <TextMesh> ().text = m_listText3 [a].GetComponent <TextMesh> ().text + "000";
		} else if (a == 2) {
			m_listText3 [a].GetComponent <TextMesh> ().text = m_listText3 [a].GetComponent <TextMesh> ().text + "00";
		} else if (a == 1) {
			m_listText3 [a].GetComponent <TextMesh> ().text = m_listText3 [a].GetComponent <TextMesh> ().text + "0";
		} else if (a == 0) {
			m_listText3 [a].GetComponent <TextMesh> ().text = m_listText3 [a].GetComponent <TextMesh> ().text + "";
		}
		// The count lands 0.26 left of the term's x, just above it at y 3.65.
		iTween.MoveTo (m_listText3 [a].gameObject, iTween.Hash ("x", list [b].transform.position.x - 0.26f, "y", 3.65f, "time", 0.5f, "easetype", iTween.EaseType.linear)); 
		yield return new WaitForSeconds (0.6f);
		// A place passes when the typed digit equals the first character of the count text, which
		// by now carries its place's trailing zeros. Example: a count of 3 on the hundreds becomes
		// "300", and "3" is compared with the digit "3".
		if (m_listText1 [a].GetComponent <TextMesh> ().text == 
		    m_listText3 [a].GetComponent <TextMesh> ().text.Substring (0, 1)) {
			iTween.MoveTo (m_listText3 [a].gameObject, iTween.Hash ("y", 5f, "time", 0.5f, "easetype", iTween.EaseType.linear)); 
			yield return new WaitForSeconds (0.55f);
			// A matched term is hidden, leaving the green count in its place.
			list [b].gameObject.SetActive (false);
			m_listText3 [a].GetComponent <TextMesh> ().color = new Color32 (104, 206, 142, 255);
			m_YesOrNo = true;
			
		} else {
			m_YesOrNo = false;
			yield return new WaitForSeconds (0.5f);
			// On a mismatch the zeros are stripped again, and the count returns over its label
			// before falling.
			m_listText3 [a].GetComponent <TextMesh> ().text = m_listText3 [a].GetComponent <TextMesh> ().text.Substring (0, 1);
			iTween.MoveTo (m_listText3 [a].gameObject, iTween.Hash ("x", m_listText2 [a].transform.position.x, "y", 2.5f, "time", 0.5f, "easetype", iTween.EaseType.linear)); 
			yield return new WaitForSeconds (0.55f);
			// On a mismatch, every place from the ones up to this one turns red and drops down,
			// including places that already passed.
			for (int i=0; i<a+1; i++) {
				m_listText3 [i].GetComponent <TextMesh> ().color = Color.red;
				iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.linear)); 
				
			}

	
			yield return new WaitForSeconds (1.55f);
			// The beacon is moved to the failing place's x before Failing runs, so the failure
			// feedback appears at that column.
			p_beaconMiddle.transform.position = new Vector2 (m_listText3 [a].transform.position.x, 0);
			Failing ();
		}
	}
	IEnumerator CompareResult ()
	{
		// This is a brief pause after SubmitAnswer's wait; then every place whose digit and count
		// are both 0 has its count shrunk away, since it has no term and is already right.
		yield return new WaitForSeconds (0.1f);
		for (int j =0; j<m_listText3.Count; j++) {
			
			if (m_listText3 [j].GetComponent <TextMesh> ().text == "0" &&m_listText1 [j].GetComponent <TextMesh> ().text == m_listText3 [j].GetComponent <TextMesh> ().text) {
				iTween.ScaleTo (m_listText3 [j].gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear)); 
				
			}
		}
		// Checking starts at the level's highest place; each place coroutine then starts the next
		// lower place that needs checking, so only one runs at a time.
		if (m_currentLevel == 0)
			StartCoroutine (Thousand ());
		
		if (m_currentLevel == 1) {
			StartCoroutine (TenThousand ());
		}
		if (m_currentLevel == 2||m_currentLevel ==3) {
			StartCoroutine (Lakh ());
		}
	}
	/// <summary>
	/// Checks the ones; when reached with a nonzero digit, its term is always at index 0, since no
	/// place lies below it.
	/// </summary>
	IEnumerator Individual ()
	{
		// When the ones digit is zero, no term exists for it. The test fails only if the child put
		// tokens there; otherwise this coroutine ends quietly.
		if (m_listText1 [0].GetComponent <TextMesh> ().text == "0") {
			if (m_listText3 [0].GetComponent <TextMesh> ().text != "0") {
				m_YesOrNo = false;
				
				// Only the ones count turns red and falls back over its label.
				for (int i=0; i<1; i++) {
					m_listText3 [i].GetComponent <TextMesh> ().color = Color.red;
					iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("x", m_listText2 [i].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.linear)); 
					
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
	/// Checks the tens with term index 1 - m_count0. It is reached with a zero digit only when the
	/// tens had tokens, which fails the test and drops the ones and tens counts.
	/// </summary>
	IEnumerator Ten ()
	{
		if (m_listText1 [1].GetComponent <TextMesh> ().text == "0") {
			if (m_listText3 [1].GetComponent <TextMesh> ().text != "0") {
				for (int i=0; i<2; i++) {
					m_listText3 [i].GetComponent <TextMesh> ().color = Color.red;
					iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("x", m_listText2 [i].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.linear)); 
					
				}
				yield return new WaitForSeconds (1.55f);
				m_YesOrNo = false;
				p_beaconMiddle.transform.position = new Vector2 (m_listText3 [1].transform.position.x, 0);
				Failing ();
				
			}
		} else {
			StartCoroutine (GoUpRise (1, m_listResNumber, 1 - m_count0));
			yield return new WaitForSeconds (2);
			if (m_YesOrNo) {
				// After a pass the ones come next: they are checked through Individual when their
				// digit is nonzero; otherwise the test passes only if the ones count is also 0.
				if (m_listText1 [0].GetComponent <TextMesh> ().text != "0") {
					StartCoroutine (Individual ());
				}
				else if (m_listText3 [0].GetComponent <TextMesh> ().text == "0") {
					ShowAnswer ();
				} else {
					m_listText3 [0].GetComponent <TextMesh> ().color = Color.red;
					p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
					// A ones count on a zero digit turns red and falls, and Failing ends the test
					// after the fall.
					iTween.MoveTo (m_listText3 [0].gameObject, iTween.Hash ("x", m_listText2 [0].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "failing", "oncompletetarget", gameObject)); 
					yield return new WaitForSeconds (1.55f);
					p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
					Failing ();
				}
				
			}
		}
	}
	/// <summary>
	/// Checks the hundreds with term index 2 - m_count0; a zero digit that got tokens fails and
	/// drops the three lowest counts.
	/// </summary>
	IEnumerator Hundred ()
	{
		if (m_listText1 [2].GetComponent <TextMesh> ().text == "0") {
			if (m_listText3 [2].GetComponent <TextMesh> ().text != "0") {
				for (int i=0; i<3; i++) {
					
					m_listText3 [i].GetComponent <TextMesh> ().color = Color.red;
					iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("x", m_listText2 [i].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.linear)); 
					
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
				if (m_listText1 [1].GetComponent <TextMesh> ().text != "0" || m_listText3 [1].GetComponent <TextMesh> ().text != "0") {
					// A zero digit is still checked when the child put tokens on it. In that case
					// the zero branch of Ten runs and fails the test.
					StartCoroutine (Ten ());
				} else {
					// The tens place is skipped here, so lower m_count0 to keep the term index
					// right for the ones.
					m_count0--;
					if (m_listText1 [0].GetComponent <TextMesh> ().text != "0") {
						StartCoroutine (Individual ());
					}
					else if (m_listText3 [0].GetComponent <TextMesh> ().text == "0") {
						ShowAnswer ();
					} else {
						m_listText3 [0].GetComponent <TextMesh> ().color = Color.red;
						p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
						iTween.MoveTo (m_listText3 [0].gameObject, iTween.Hash ("x", m_listText2 [0].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "failing", "oncompletetarget", gameObject)); 
						yield return new WaitForSeconds (1.55f);
						p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
						Failing ();
					}
				}
			}
			
		}
	}
	/// <summary>
	/// Top place for level 0, and reached from TenThousand at higher levels. Level 0 numbers are at
	/// least 1000, so the zero branch runs only when a zero thousands digit had tokens at a higher
	/// level.
	/// </summary>
	IEnumerator Thousand ()
	{
		if (m_listText1 [3].GetComponent <TextMesh> ().text == "0") {
			if (m_listText3 [3].GetComponent <TextMesh> ().text != "0") {
				for (int i=0; i<4; i++) {
					m_listText3 [i].GetComponent <TextMesh> ().color = Color.red;
					iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("x", m_listText2 [i].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.linear)); 
					
				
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
				// The next lower place is checked when its digit or its count is nonzero;
				// otherwise it is skipped with m_count0 lowered, and so on down to the ones.
				if (m_listText1 [2].GetComponent <TextMesh> ().text != "0" || m_listText3 [2].GetComponent <TextMesh> ().text != "0") {
					StartCoroutine (Hundred ());
				} else {
					m_count0--;
					if (m_listText1 [1].GetComponent <TextMesh> ().text != "0" || m_listText3 [1].GetComponent <TextMesh> ().text != "0") {
						StartCoroutine (Ten ());
					} else {
						m_count0--;
						if (m_listText1 [0].GetComponent <TextMesh> ().text != "0") {
							StartCoroutine (Individual ());
						}
						else if (m_listText3 [0].GetComponent <TextMesh> ().text == "0") {
							ShowAnswer ();
						} else {
							m_listText3 [0].GetComponent <TextMesh> ().color = Color.red;
							p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
							iTween.MoveTo (m_listText3 [0].gameObject, iTween.Hash ("x", m_listText2 [0].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "failing", "oncompletetarget", gameObject)); 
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
	/// Top place for level 1, and reached from Lakh at levels 2 and 3; its term index is 4 -
	/// m_count0.
	/// </summary>
	IEnumerator TenThousand ()
	{
		if (m_listText1 [4].GetComponent <TextMesh> ().text == "0") {
			if (m_listText3 [4].GetComponent <TextMesh> ().text != "0") {
				for (int i=0; i<5; i++) {
					m_listText3 [i].GetComponent <TextMesh> ().color = Color.red;
					iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("x", m_listText2 [i].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.linear)); 
					
				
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
				if (m_listText1 [3].GetComponent <TextMesh> ().text != "0" || m_listText3 [3].GetComponent <TextMesh> ().text != "0") {
					StartCoroutine (Thousand ());
				} else {
					m_count0--;
					if (m_listText1 [2].GetComponent <TextMesh> ().text != "0" || m_listText3 [2].GetComponent <TextMesh> ().text != "0") {
						StartCoroutine (Hundred ());
					} else {
						m_count0--;
						if (m_listText1 [1].GetComponent <TextMesh> ().text != "0" || m_listText3 [1].GetComponent <TextMesh> ().text != "0") {
							StartCoroutine (Ten ());
						} else {
							m_count0--;
							if (m_listText1 [0].GetComponent <TextMesh> ().text != "0") {
								StartCoroutine (Individual ());
							}
							else if (m_listText3 [0].GetComponent <TextMesh> ().text == "0") {
								ShowAnswer ();
							} else {
								m_listText3 [0].GetComponent <TextMesh> ().color = Color.red;
								p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
								iTween.MoveTo (m_listText3 [0].gameObject, iTween.Hash ("x", m_listText2 [0].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "failing", "oncompletetarget", gameObject)); 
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
	/// Top place for levels 2 and 3. Their numbers start at 100000, so the digit here is at least 1
	/// and the zero branch is not taken when CompareResult starts this coroutine.
	/// </summary>
	IEnumerator Lakh ()
	{
		if (m_listText1 [5].GetComponent <TextMesh> ().text == "0") {
			if (m_listText3 [5].GetComponent <TextMesh> ().text != "0") {
				for (int i=0; i<6; i++) {
					m_listText3 [i].GetComponent <TextMesh> ().color = Color.red;
					iTween.MoveTo (m_listText3 [i].gameObject, iTween.Hash ("x", m_listText2 [i].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.linear)); 
					
				
				}
				yield return new WaitForSeconds (1.55f);
				m_YesOrNo = false;
				p_beaconMiddle.transform.position = new Vector2 (m_listText3 [5].transform.position.x, 0);
				Failing ();
			}
		} else {
			// The index into m_listResNumber is the place minus m_count0, because PutEquaton adds
			// no term for a zero digit. Example: 120450 has zeros at the ones and thousands, so
			// m_count0 is 2 and the lakh term sits at index 3.
			StartCoroutine (GoUpRise (5, m_listResNumber, 5 - m_count0));
			yield return new WaitForSeconds (2);
			
			if (m_YesOrNo) {
				if (m_listText1 [4].GetComponent <TextMesh> ().text != "0" || m_listText3 [4].GetComponent <TextMesh> ().text != "0") {
					StartCoroutine (TenThousand ());
				} else {
					// Each zero place skipped on the way down lowers m_count0, so that the lower
					// places still map onto the right term. This has to mirror the order in which
					// ResolutionNumber counted the zeros.
					m_count0--;
					if (m_listText1 [3].GetComponent <TextMesh> ().text != "0" || m_listText3 [3].GetComponent <TextMesh> ().text != "0") {
						StartCoroutine (Thousand ());
					} else {
						m_count0--;
						if (m_listText1 [2].GetComponent <TextMesh> ().text != "0" || m_listText3 [2].GetComponent <TextMesh> ().text != "0") {
							StartCoroutine (Hundred ());
						} else {
							m_count0--;
							if (m_listText1 [1].GetComponent <TextMesh> ().text != "0" || m_listText3 [1].GetComponent <TextMesh> ().text != "0") {
								StartCoroutine (Ten ());
							} else {
								m_count0--;
								if (m_listText1 [0].GetComponent <TextMesh> ().text != "0") {
									StartCoroutine (Individual ());
								}
								else if (m_listText3 [0].GetComponent <TextMesh> ().text == "0") {
									ShowAnswer ();
								} else {
									m_listText3 [0].GetComponent <TextMesh> ().color = Color.red;
									p_beaconMiddle.transform.position = new Vector2 (m_listText3 [0].transform.position.x, 0);
									iTween.MoveTo (m_listText3 [0].gameObject, iTween.Hash ("x", m_listText2 [0].transform.position.x, "y", -4.7f, "time", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "failing", "oncompletetarget", gameObject)); 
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

	// When you submit the button, an answer display animation
	void ShowAnswer ()
	{
		// Runs once every place has passed. m_empty, holding the counts, the placed symbols and
		// the result text, shrinks and slides left over 0.5 seconds, and ShowAnswer1 runs when the
		// move ends; levels 1 to 3 start a second scale and move with their own targets.
		iTween.ScaleTo (m_empty, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear)); 
		iTween.MoveTo (m_empty, iTween.Hash ("x", -3.27f, "y", -0.13f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "SOS", "onupdatetarget", gameObject, "oncomplete", "ShowAnswer1", "oncompletetarget", gameObject)); 
		if (m_currentLevel == 1) {
			iTween.ScaleTo (m_empty, iTween.Hash ("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear)); 
			iTween.MoveTo (m_empty, iTween.Hash ("x", -1.27f, "y", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "SOS", "onupdatetarget", gameObject, "oncomplete", "ShowAnswer1", "oncompletetarget", gameObject)); 
		}
		if (m_currentLevel == 2||m_currentLevel ==3) {
			iTween.ScaleTo (m_empty, iTween.Hash ("x", 0.5f, "y", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear)); 
			iTween.MoveTo (m_empty, iTween.Hash ("x", -1.27f, "y", 0.1f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "SOS", "onupdatetarget", gameObject, "oncomplete", "ShowAnswer1", "oncompletetarget", gameObject)); 
		}
	}
	/// <summary>
	/// Onupdate target for ShowAnswer's moves; its body is empty.
	/// </summary>
	void SOS ()
	{

		
	}
	/// <summary>
	/// Shows the third sprite of symbol 0 and writes the whole number into the result text after
	/// it, relying on the child order that CombinationNumberPostion set up, then records the pass.
	/// Example: at level 0 with 4072 the text reads "4072".
	/// </summary>
	void ShowAnswer1 ()
	{
		//ShowAnwer sign
		m_empty.transform.GetChild (m_empty.transform.childCount - 2).GetChild (2).GetComponent <SpriteRenderer> ().enabled = true;
		if (m_currentLevel == 0) {
			m_empty.transform.GetChild (m_empty.transform.childCount - 1).GetComponent <TextMesh> ().text = m_listthousandnumber [m_currentTest] + "";
		} else if (m_currentLevel == 1) {
			m_empty.transform.GetChild (m_empty.transform.childCount - 1).GetComponent <TextMesh> ().text = m_listtenthousandnumber [m_currentTest] + "";
		} else if (m_currentLevel == 2||m_currentLevel== 3) {
			m_empty.transform.GetChild (m_empty.transform.childCount - 1).GetComponent <TextMesh> ().text = m_listlakhnumber [m_currentTest] + "";
		}
		PassTrouble ();
		// The result text takes the same green as the passed counts.
		m_empty.transform.GetChild (m_empty.transform.childCount - 1).GetComponent <TextMesh> ().color = new Color32 (104, 206, 142, 255);


	}
	/// <summary>
	/// Records a pass and moves on; ShowAnswer1 is its only caller.
	/// </summary>
	void PassTrouble ()
	{
		m_currentTestIsCorrect = true;
		Finish ();
	}
	/// <summary>
	/// Each failure path ends here, after its counts have fallen and the beacon has been moved to
	/// the failing column.
	/// </summary>
	void Failing ()
	{
		m_currentTestIsCorrect = false;
		Finish ();
	}
	// Show the next count in the result text of a place
	void RecordNumber (int m, int n)
	{
		// n is the place index, and the text shows one more than m. Example: m = 3 writes "4".
		int a =m+ 1;
		m_listText3 [n].GetComponent <TextMesh> ().text = a + "";
	}
	void InitAllfont ()
	{
		// The font and its material are set on the prefab itself, so m_text and every text cloned
		// from it later inherit them.
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	//Prepare the section again for a new test
	protected override void NewTest ()
	{
		// Everything built for a test is destroyed before BuildSectionUI rebuilds it.
		// m_currentTest is left alone, so the next number is picked from the generated list.
		DesstroyList (m_listBraces);
		// Destroying the children of m_number through m_listnumber, before m_number itself, leaves
		// the list empty for the rebuild.
		DesstroyList (m_listBreads);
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
		m_listindividual.Clear ();
		m_listten.Clear ();
		m_listhundred.Clear ();
		m_listthousand.Clear ();
		m_listtenthousand.Clear ();
		m_listlakh.Clear ();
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
		// Counts, the zero offset and the settle markers go back to their start values and the
		// input gates are opened, so the rebuilt test starts with every column empty.
		m_click0 = 0;
		m_click1=0;
		m_click2=0;
		m_click3=0;
		m_click4=0;
		m_click5=0;
		m_init=0;
		m_count0=0;
		m_countcorrect=100;
		m_countcorrect1 = 100;
		m_countcorrect2 = 100;
		m_countcorrect3 =100;
		m_countcorrect4=100;
		m_countcorrect5=100;
		m_countcorrect6 = 100;
		m_enteronce = false;
		m_enteronce1 = false;
		m_YesOrNo = false;
		m_submit = false;
		m_allowSubmit = true;
		m_duringAnimation = false;
		// Rebuilding shows m_currentTest again, which is the next number after a pass and the same
		// one after a fail or a redo.
		BuildSectionUI ();
		ChangeiOSConfirmButton (false);
	}
	//Destroy list
	void DesstroyList ( List <GameObject> list)
	{
		// Unity's Destroy takes effect at the end of the frame while the list is cleared at once,
		// so BuildSectionUI can refill the same list within the same frame.
		for (int i=0; i<list.Count; i++) {


			Destroy (list [i]);
		}
		list.Clear ();
	}
	// When test fails
	new void UpdatePlayerOnFailure ()
	{
		// Hides the inherited method with new; Finish calls it from this class, and this call
		// reaches the base version.
		base.UpdatePlayerOnFailure ();
	}
	void StartAnimation ()
	{
	}

	// Update status bar then go to next test
	void Finish ()
	{
	
		// Runs once per checked answer. A pass advances the test index before progress is
		// computed, so the value includes this pass; a fail leaves the index unchanged.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress is the number of tests passed over m_maxTest. Example: after the 3rd pass
			// of 6, the value is 0.5.
			float status = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess ();
			
			UpdateStatusBarOnSuccess (status);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure ()
	{
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}
}
