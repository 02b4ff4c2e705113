/*
 * Runs a six-test counting section where the player matches cells to a row of light slots for a
 * target count of 1 to 20. Start loads eight prefabs and pre-rolls every test's target, then
 * BuildSectionUI clones the templates and lays out the strips and cells. Levels 0 and 1 count or
 * pick cells directly, level 2 offers three colored groups and level 3 three numbered boxes.
 * MouseActions routes tablet input to iOSMouseActions, and each commit starts a coroutine ending
 * in PassTrouble or Failing, then Finish. NewTest rebuilds from m_currentTest, which advances only
 * on a pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;


public class ObjectToTwentyBatteryCountingManager : SectionManager {

	/// <summary>
	/// Template instances that BuildSectionUI places off-screen at (100,100). Per-test pieces are
	/// cloned from them, and NewTest destroys and rebuilds them for every test.
	/// </summary>
	GameObject m_bj;
	GameObject m_ground;
	GameObject m_light;
	GameObject m_border;
	GameObject m_cell;
	GameObject m_gan;
	GameObject m_writeborder;
	GameObject m_text;
	/// <summary>
	/// m_obj2 is the object currently highlighted or pressed. On tablets an "up" commits only when
	/// it equals the sender, and "exit" clears it.
	/// </summary>
	GameObject m_obj;
	GameObject m_obj2;
	
	bool m_enter;
	
	/// <summary>
	/// One root object per light strip: one entry for targets up to 10, two above 10, with index 0
	/// the top strip. The sprite at child path 1/1/0 is the end indicator lit on a pass.
	/// </summary>
	List<GameObject> m_listempty = new List<GameObject>();
	/// <summary>
	/// Slot sprites of all strips in order, so index i is the slot for the (i+1)th cell; a second
	/// strip's slots follow the first ten.
	/// </summary>
	List<GameObject> m_listcelllight = new List<GameObject>();
	/// <summary>
	/// Cells shown for the test: the level 0 and 1 choices, the level 2 yellow group, or the cells
	/// spawned from the chosen level 3 box.
	/// </summary>
	List<GameObject> m_listcellY = new List<GameObject>();
	/// <summary>
	/// Level 0 reuses this list for cells in the order they were clicked; level 2 keeps the pink
	/// group here.
	/// </summary>
	List<GameObject> m_listcellP = new List<GameObject>();
	List<GameObject> m_listcellB = new List<GameObject>();
	List<GameObject> m_listwirteborder = new List<GameObject>();
	List<GameObject> m_listgan = new List<GameObject>();
	List<GameObject> m_listtext = new List<GameObject>();
	/// <summary>
	/// Target count per test, indexed by m_currentTest; levels 0 to 3 each add one entry per test.
	/// </summary>
	List<int> m_listcellcount = new List<int>();
	/// <summary>
	/// Three candidate counts per test at indices 3t to 3t+2; the first of them is the target.
	/// </summary>
	List<int> m_listcellanswer = new List<int>();
	List<int> m_listcellYcount = new List<int>();
	List<int> m_listcellPcount = new List<int>();
	List<int> m_listcellBcount = new List<int>();
	/// <summary>
	/// A permutation of 0, 1 and 2 per test at indices 3t to 3t+2, mapping each color group or box
	/// position to an entry of m_listcellanswer.
	/// </summary>
	List<int> m_listanswernumber = new List<int>();
	
	/// <summary>
	/// Width of one cell sprite. It is the spacing unit for slots, ticks and rows, and
	/// BuildSectionUI measures it.
	/// </summary>
	float m_cellW = 0;
	int m_cellCount = 0;
	int m_lastCellCount = 0;
	/// <summary>
	/// Previous target drawn by InitAnswer, so that consecutive level 2 or 3 tests never share a
	/// target.
	/// </summary>
	int m_comNumber = 0;
	/// <summary>
	/// Level 0 count of cells clicked so far; when it reaches the target, MoveCell1 starts.
	/// </summary>
	int m_click = 0;
	
	int m_currentTest;
	bool m_currentTestIsCorrect;
	
	/// <summary>
	/// While true, MouseActions drops every event. A commit sets it, and only NewTest clears it.
	/// </summary>
	bool m_duringAnimation;
	
	int m_maxTest = 6;
	int m_currentLevel;
	
	GameObject m_bjPrefabs;
	GameObject m_groundPrefabs;
	GameObject m_lightPrefabs;
	GameObject m_borderPrefabs;
	GameObject m_cellPrefabs;
	GameObject m_ganPrefabs;
	GameObject m_writeborderPrefabs;
	GameObject m_textPrefabs;
	
	// Use this for initialization
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		// start with first test
		m_currentTest = 0;
		// Sets the font on the prefab itself so that every text clone made by BuildSectionUI
		// inherits it. BuildSectionUI also indexes m_listcellcount, so InitGameVariables must run
		// before it.
		InitAllfont();
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Fetches the eight prefabs by name from the section's asset bundle. The `as` cast leaves a
	/// field null if the asset is missing or is not a GameObject.
	/// </summary>
	protected override void LoadAssetBundle(){
		m_bjPrefabs = p_assetBundle.LoadAsset("BG_section1_bj") as GameObject;
		m_groundPrefabs = p_assetBundle.LoadAsset("section1_ground") as GameObject;
		m_lightPrefabs = p_assetBundle.LoadAsset("section1_light") as GameObject;
		m_borderPrefabs = p_assetBundle.LoadAsset("section1_border") as GameObject;
		m_cellPrefabs = p_assetBundle.LoadAsset("section1_cell") as GameObject;
		m_ganPrefabs = p_assetBundle.LoadAsset("section1_gan") as GameObject;
		m_writeborderPrefabs = p_assetBundle.LoadAsset("section1_writeborder") as GameObject;
		m_textPrefabs = p_assetBundle.LoadAsset("section1_text") as GameObject;
	}
		
	/// <summary>
	/// Pre-rolls all six tests. Levels 0 and 1 draw each target from 1 to 20, since Random.Range's
	/// int upper bound is exclusive, and redraw while it equals the previous target: 7 then 7 is
	/// redrawn, while 7 then 12 is kept. Levels 2 and 3 draw three candidates and a permutation per
	/// test. Any other level value adds nothing.
	/// </summary>
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		for (int i = 0; i < m_maxTest; i++) {
		 	if(m_currentLevel == 0 || m_currentLevel == 1){
				do {
					m_cellCount =  UnityEngine.Random.Range(1, 21);
				} while(m_lastCellCount == m_cellCount);
				m_lastCellCount = m_cellCount;
				m_listcellcount.Add(m_cellCount);	
			}
			if(m_currentLevel == 2 || m_currentLevel == 3){
				InitAnswer();
				InitNumber();
			}
		}	
    }
	
	/// <summary>
	/// Draws three counts in 1 to 20, retrying until all three differ and the first differs from
	/// the previous test's target. The first becomes the target, and all three are appended in
	/// order, so test t's candidates sit at 3t, 3t+1 and 3t+2.
	/// </summary>
	void InitAnswer(){
		int a =  0;
		int b =  0;
		int c =  0;
		do {
			a =  UnityEngine.Random.Range(1, 21);
			b =  UnityEngine.Random.Range(1, 21);
			c =  UnityEngine.Random.Range(1, 21);
		} while(a == b || b == c || a == c || m_comNumber == a);
		m_comNumber = a;
		m_listcellcount.Add(a);
		m_listcellanswer.Add(a);
		m_listcellanswer.Add(b);
		m_listcellanswer.Add(c);
	}
	
	/// <summary>
	/// Retries until a, b and c are distinct values from 0 to 2, which gives one of the six orders,
	/// for example 2, 0, 1.
	/// </summary>
	void InitNumber(){
		int a =  0;
		int b =  0;
		int c =  0;
		do {
			a =  UnityEngine.Random.Range(0, 3);
			b =  UnityEngine.Random.Range(0, 3);
			c =  UnityEngine.Random.Range(0, 3);
		} while(a == b || b == c || a == c);
		m_listanswernumber.Add(a);
		m_listanswernumber.Add(b);
		m_listanswernumber.Add(c);
	}

	/// <summary>
	/// Builds one light strip of a slots under a new root at (100,100). It appends to the shared
	/// lists rather than replacing them, so a second call extends the slot, tick and label indices
	/// past the first strip's. The caller moves the root into place afterward.
	/// </summary>
	void InitLightBorder(int a){
		// Stretches the template's two long edge pieces before cloning, so the clone inherits a
		// width proportional to a; ten slots give a scale of 2.5.
		m_border.transform.GetChild(1).transform.localScale = new Vector2(0.25f*a, 1);
		m_border.transform.GetChild(2).transform.localScale = new Vector2(0.25f*a, 1);
		float borderMLeft = m_border.transform.GetChild(3).GetComponent<SpriteRenderer>().bounds.size.x;
		float borderM = m_border.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y;
		
		GameObject Bor = new GameObject();
		Bor.transform.position = new Vector2(100, 100);
		Bor.name = "LL1";
		
		// Aligns the clone's pieces to piece 0. The long pieces start one end-piece width to its
		// right, and pieces 2 and 4 sit one border height lower.
		GameObject borderC = Instantiate(m_border);
		borderC.transform.GetChild(1).transform.position = new Vector2(borderC.transform.GetChild(0).transform.position.x + borderMLeft, borderC.transform.GetChild(0).transform.position.y);
		borderC.transform.GetChild(2).transform.position = new Vector2(borderC.transform.GetChild(0).transform.position.x + borderMLeft, borderC.transform.GetChild(0).transform.position.y - borderM);
		borderC.transform.GetChild(3).transform.position = new Vector2(borderC.transform.GetChild(0).transform.position.x, borderC.transform.GetChild(0).transform.position.y);
		borderC.transform.GetChild(4).transform.position = new Vector2(borderC.transform.GetChild(0).transform.position.x, borderC.transform.GetChild(0).transform.position.y - borderM);
		borderC.transform.parent = Bor.transform;
		
		GameObject lightC = Instantiate(m_light);		
		// Light piece 0 sits at the strip's left end, halfway down; piece 1 goes just past the
		// right end of the stretched top edge.
		lightC.transform.GetChild(0).transform.position = new Vector2(borderC.transform.GetChild(0).transform.position.x, borderC.transform.GetChild(0).transform.position.y - borderM/2);
		lightC.transform.GetChild(1).transform.position = new Vector2(borderC.transform.GetChild(1).transform.position.x + borderC.transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.x, lightC.transform.GetChild(0).transform.position.y);
		lightC.transform.parent = Bor.transform;

		m_listempty.Add(Bor);
		
		// Slots start right after light piece 0 and step by m_cellW. In strips of more than eight
		// slots every slot shifts a further 0.02 to the right.
		GameObject cell = new GameObject();
		for (int i = 0; i < a; i++) {
			GameObject clone = Instantiate(m_cell.transform.GetChild(0).GetChild(1).gameObject);
			if(a > 8){
				clone.transform.position = new Vector2(lightC.transform.GetChild(0).transform.position.x + lightC.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x + i * m_cellW + 0.02f, lightC.transform.GetChild(0).transform.position.y);
			}else{
				clone.transform.position = new Vector2(lightC.transform.GetChild(0).transform.position.x + lightC.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x + i * m_cellW, lightC.transform.GetChild(0).transform.position.y);
			}
			clone.transform.parent = cell.transform;
			m_listcelllight.Add(clone);
		}
		cell.transform.parent = Bor.transform;
		
		// Adds a+1 ticks labeled 0 to a, each label 0.2 below its tick; a three-slot strip gets
		// ticks 0, 1, 2 and 3.
		GameObject gan = new GameObject();
		for (int i = 0; i < a + 1; i++) {
			GameObject ganC = Instantiate(m_gan);
			ganC.transform.parent = gan.transform;
			GameObject textC = Instantiate(m_text);
			textC.transform.parent = ganC.transform;
			textC.transform.position = new Vector2(ganC.transform.position.x, ganC.transform.position.y - 0.2f);
			textC.GetComponent<TextMesh>().fontSize = 50;
			textC.GetComponent<TextMesh>().text = i + "";
			m_listtext.Add(textC);
			m_listgan.Add(ganC);
		}
		gan.transform.parent = Bor.transform;
		
		// Re-places every tick in the list, including those of an earlier strip, from slot 0 of
		// the first strip. Tick i goes to that slot's x plus i cell widths, half a border height
		// lower. BuildSectionUI then corrects the second row's x.
		for (int i = 0; i < m_listgan.Count; i++) {
			m_listgan[i].transform.position = new Vector2(m_listcelllight[0].transform.position.x + m_cellW * i,m_listcelllight[0].transform.position.y - borderM/2); 
		}
	}

	/// <summary>
	/// Spreads a cells evenly from x -6 to 6 at y -2.6 with gap 12/(a-1). An a of 5 gives x -6, -3,
	/// 0, 3 and 6; an a of 1 keeps the gap at 0, so the one cell sits at -6. The color cycles with
	/// the test number through template children 0, 1 and 2, and the CC1 prefix routes clicks to
	/// level 0 handling.
	/// </summary>
	void InitCell0(int a){
		float w = 0;
		if(a > 1){
			w = 12f/(a-1);
		}
		switch(m_currentTest%3){
			case 0:
				for (int i = 0; i < a; i++) {
					GameObject cc1 = Instantiate(m_cell.transform.GetChild(0).gameObject);
					cc1.transform.position = new Vector2(-6 + w * i, -2.6f);
					cc1.name = "CC1" + (i + 1);
					m_listcellY.Add(cc1);
				}
				break;
			case 1:
				for (int i = 0; i < a; i++) {
					GameObject cc1 = Instantiate(m_cell.transform.GetChild(1).gameObject);
					cc1.transform.position = new Vector2(-6 + w * i, -2.6f);
					cc1.name = "CC1" + (i + 1);
					m_listcellY.Add(cc1);
				}
				break;
			case 2:
				for (int i = 0; i < a; i++) {
					GameObject cc1 = Instantiate(m_cell.transform.GetChild(2).gameObject);
					cc1.transform.position = new Vector2(-6 + w * i, -2.6f);
					cc1.name = "CC1" + (i + 1);
					m_listcellY.Add(cc1);
				}
				break;
		}
	}
	
	/// <summary>
	/// Always lays out ten cells 4/3 apart from x -6 to 6, named CC21 to CC210. The number after
	/// the three-letter prefix is the cell's 1-based position and the count that cell stands for.
	/// </summary>
	void InitCell1(){
		float w = 0;
		w = 1.33333333333f;
		switch(m_currentTest%3){
			case 0:
				for (int i = 0; i < 10; i++) {
					GameObject cc2 = Instantiate(m_cell.transform.GetChild(0).gameObject);
					cc2.transform.position = new Vector2(-6 + w * i, -2.6f);
					cc2.name = "CC2" + (i + 1);
					m_listcellY.Add(cc2);
				}
				break;
			case 1:			
				for (int i = 0; i < 10; i++) {
					GameObject cc2 = Instantiate(m_cell.transform.GetChild(1).gameObject);
					cc2.transform.position = new Vector2(-6 + w * i, -2.6f);
					cc2.name = "CC2" + (i + 1);
					m_listcellY.Add(cc2);
				}
				break;
			case 2:			
				for (int i = 0; i < 10; i++) {
					GameObject cc2 = Instantiate(m_cell.transform.GetChild(2).gameObject);
					cc2.transform.position = new Vector2(-6 + w * i, -2.6f);
					cc2.name = "CC2" + (i + 1);
					m_listcellY.Add(cc2);
				}
				break;
		}	
	}
	
	/// <summary>
	/// Creates the three level 2 groups: yellow, pink and blue take the candidate chosen by
	/// m_listanswernumber[3t], [3t+1] and [3t+2]. With candidates 7, 12, 3 and permutation 2, 0, 1,
	/// yellow gets 3 cells, pink 7 and blue 12, so pink holds the target. The cells stay at the
	/// template position until InitCellPosition places them.
	/// </summary>
	void InitCell2(){
		for (int i = 0; i < m_listcellanswer[m_currentTest*3 + m_listanswernumber[m_currentTest*3]]; i++) {
			GameObject cc3 = Instantiate(m_cell.transform.GetChild(0).gameObject);
			cc3.name = "YY3" + (i + 1);
			m_listcellY.Add(cc3);
		}
		for (int i = 0; i < m_listcellanswer[m_currentTest*3 + m_listanswernumber[m_currentTest*3 + 1]]; i++) {
			GameObject cc3 = Instantiate(m_cell.transform.GetChild(1).gameObject);
			cc3.name = "PP3" + (i + 1);
			m_listcellP.Add(cc3);
		}
		for (int i = 0; i < m_listcellanswer[m_currentTest*3 + m_listanswernumber[m_currentTest*3 + 2]]; i++) {
			GameObject cc3 = Instantiate(m_cell.transform.GetChild(2).gameObject);
			cc3.name = "BB3" + (i + 1);
			m_listcellB.Add(cc3);
		}
	}
	
	/// <summary>
	/// Level 2 gives each group its own band. Groups of ten or fewer form one row from x -5.5.
	/// Larger groups shrink to 0.8 and split into a row of ten and a row of the rest, one unit
	/// lower. The bands are yellow at y -1 or -0.5/-1.5, pink at -3 or -2.5/-3.5, and blue at -4.5
	/// or -4.5/-5.5.
	/// </summary>
	void InitCellPosition(){
		if(m_currentLevel == 2){
			if (m_listcellY.Count > 10) {
				for (int i = 0; i < m_listcellY.Count; i++) {
					m_listcellY[i].transform.localScale = new Vector2(0.8f, 0.8f);
				}
				for (int i = 0; i < 10; i++) {
					m_listcellY[i].transform.position = new Vector2(-5.5f + m_cellW * i, -0.5f);
				}
				for (int i = 10; i < m_listcellY.Count; i++) {
					m_listcellY[i].transform.position = new Vector2(-5.5f + m_cellW * (i - 10), -1.5f);
				}
			} else {
				for (int i = 0; i < m_listcellY.Count; i++) {
					m_listcellY[i].transform.position = new Vector2(-5.5f + m_cellW * i, -1f);
				}
			}

			if (m_listcellP.Count > 10) {
				for (int i = 0; i < m_listcellP.Count; i++) {
					m_listcellP[i].transform.localScale = new Vector2(0.8f, 0.8f);
				}
				for (int i = 0; i < 10; i++) {
					m_listcellP[i].transform.position = new Vector2(-5.5f + m_cellW * i, -2.5f);
				}
				for (int i = 10; i < m_listcellP.Count; i++) {
					m_listcellP[i].transform.position = new Vector2(-5.5f + m_cellW * (i - 10), -3.5f);
				}
			} else {
				for (int i = 0; i < m_listcellP.Count; i++) {
					m_listcellP[i].transform.position = new Vector2(-5.5f + m_cellW * i, -3f);
				}
			}

			if (m_listcellB.Count > 10) {
				for (int i = 0; i < m_listcellB.Count; i++) {
					m_listcellB[i].transform.localScale = new Vector2(0.8f, 0.8f);
				}
				for (int i = 0; i < 10; i++) {
					m_listcellB[i].transform.position = new Vector2(-5.5f + m_cellW * i, -4.5f);
				}
				for (int i = 10; i < m_listcellB.Count; i++) {
					m_listcellB[i].transform.position = new Vector2(-5.5f + m_cellW * (i - 10), -5.5f);
				}
			} else {
				for (int i = 0; i < m_listcellB.Count; i++) {
					m_listcellB[i].transform.position = new Vector2(-5.5f + m_cellW * i, -4.5f);
				}
			}
		}
		// Level 3 builds three boxes, WW41 to WW43, that show the candidates in permutation order.
		// Each box gets a child cell icon in the test's color whose collider is off, and the boxes
		// are spaced 4 apart from x -5.5 at y -2. The icon is placed before its box moves, so it
		// moves with the box.
		if(m_currentLevel == 3){
			for (int i = 0; i < 3; i++) {
				GameObject wb = Instantiate(m_writeborder);
				wb.name = "WW4" + (i + 1);
				wb.transform.GetChild(0).GetComponent<TextMesh>().text = m_listcellanswer[m_currentTest*3 + m_listanswernumber[m_currentTest*3 + i]] + "";

				GameObject cel = Instantiate(m_cell.transform.GetChild(m_currentTest%3).gameObject);
				cel.GetComponent<BoxCollider2D>().enabled = false;
				cel.transform.parent = wb.transform;
				cel.transform.position = new Vector2(wb.transform.position.x, wb.transform.position.y);

				wb.transform.position = new Vector2(-5.5f + 4 * i,-2f);
				m_listwirteborder.Add(wb);
			}
		}
	}
	/// <summary>
	/// Places the player and background, clones every template off-screen and measures m_cellW. It
	/// then builds one strip for targets up to 10, or two strips (10 slots and the rest) above 10,
	/// and finally the level's cells. NewTest calls it for each test, so it reads m_currentTest
	/// afresh.
	/// </summary>
	protected override void BuildSectionUI(){
		p_player.transform.position = new Vector2(-9f,-3.8f);
		m_bj = Instantiate(m_bjPrefabs, new Vector2(100,100), Quaternion.identity);
		// Copies the background clone's sprite onto the scene object named Background. If no
		// active object has that name, GameObject.Find returns null and this line throws.
		GameObject.Find("Background").GetComponent<SpriteRenderer> ().sprite = m_bj.GetComponent<SpriteRenderer> ().sprite;
		
		m_ground = Instantiate(m_groundPrefabs, new Vector2(0,-7.06f), Quaternion.identity);
		m_light = Instantiate(m_lightPrefabs, new Vector2(100,100), Quaternion.identity);
		m_border = Instantiate(m_borderPrefabs, new Vector2(100,100), Quaternion.identity);
		m_cell = Instantiate(m_cellPrefabs, new Vector2(100,100), Quaternion.identity);
		m_gan = Instantiate(m_ganPrefabs, new Vector2(100,100), Quaternion.identity);
		m_writeborder = Instantiate(m_writeborderPrefabs, new Vector2(100,100), Quaternion.identity);
		m_text = Instantiate(m_textPrefabs, new Vector2(100,100), Quaternion.identity);
		
		// Must be measured before InitLightBorder runs, because it spaces slots and ticks by
		// m_cellW.
		m_cellW = m_cell.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
		// A target of 14, for example, gives a 10-slot strip at y 4.48 and a 4-slot strip at y 2.
		if(m_listcellcount[m_currentTest] > 10){
			InitLightBorder(10);
			InitLightBorder(m_listcellcount[m_currentTest] - 10);
			m_listempty[0].transform.position = new Vector2(-5.4f, 4.48f);
			m_listempty[1].transform.position = new Vector2(-5.4f,2);
			// Index 11 onward are the second row's ticks. Each takes the x of the tick eleven
			// places back so the rows line up column by column, and its label becomes its list
			// index less one, 10 to the cell count.
			for (int i = 11; i < m_listgan.Count; i++) {
				m_listtext[i].GetComponent<TextMesh>().text = ""+ (i - 1);
				m_listgan[i].transform.position = new Vector2(m_listgan[i - 11].transform.position.x, m_listgan[i].transform.position.y); 
			}
		}else{
			InitLightBorder(m_listcellcount[m_currentTest]);
			m_listempty[0].transform.position = new Vector2(-5.4f, 2.88f);
		}
		switch(m_currentLevel){
		case 0:
			// Above ten, both level 0 rows are built at the same y. The first ten cells then move
			// up 0.8 and the rest down 0.8, to y -1.8 and -3.4.
			if(m_listcellcount[m_currentTest] >10){
				InitCell0(10);
				InitCell0(m_listcellcount[m_currentTest] - 10);
				for (int i = 0; i < 10; i++) {
					m_listcellY[i].transform.position = new Vector2(m_listcellY[i].transform.position.x, m_listcellY[i].transform.position.y + 0.8f);
				}
				for (int i = 10; i < m_listcellY.Count; i++) {
					m_listcellY[i].transform.position = new Vector2(m_listcellY[i].transform.position.x, m_listcellY[i].transform.position.y - 0.8f);
				}
			}else{
				InitCell0(m_listcellcount[m_currentTest]);
			}
			break;
		case 1:
			// Above ten, level 1 shows two full rows of ten so that any count up to 20 can be
			// picked. The second batch is renamed CC211 to CC220 so its numbers read 11 to 20.
			if(m_listcellcount[m_currentTest] > 10){
				InitCell1();
				InitCell1();
				for (int i = 0; i < 10; i++) {
					m_listcellY[i].transform.position = new Vector2(m_listcellY[i].transform.position.x, m_listcellY[i].transform.position.y + 0.8f);
				}
				for (int i = 10; i < m_listcellY.Count ; i++) {
					m_listcellY[i].name = "CC2" + (i + 1);
					m_listcellY[i].transform.position = new Vector2(m_listcellY[i].transform.position.x, m_listcellY[i].transform.position.y - 0.8f);
				}
			}else{
				InitCell1();
			}
			break;
		case 2:
			InitCell2();
			InitCellPosition();
			break;
		case 3:
			InitCellPosition();
			// Level 3 hides the tick labels by moving them off-screen; the ticks themselves stay.
			for (int i = 0; i < m_listtext.Count; i++) {
				m_listtext[i].transform.position = new Vector2(100,100); 
			}
			break;
		}
		
	}
	
	
	// method is called when player selects the redo button
	void RedoCurrentTest(){
		// Marks the test as failed and rebuilds it. m_currentTest does not change, so the same
		// target comes back.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Tablet version of the choices handled in MouseActions. A press highlights, a release on the
	/// same object commits, and "exit" restores the look and clears m_obj2. Every sender needs a
	/// name of at least three characters, or Substring throws.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString){
		if(sender != p_iOSConfirmButton){
			m_obj = sender;
		}
		string sendername = sender.name.Substring(0,3);
		if(sendername == "CC1"){
			if(eventString == "down"){
				m_enter = true;
				m_obj = sender;
				m_obj.transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				m_obj2 = m_obj;
			}
			// Level 0: each release on a cell counts it once. Turning its collider off stops a
			// second count, and its label shows its click order. When the clicks reach the target,
			// input locks and MoveCell1 runs.
			if(eventString == "up" && sender == m_obj2){
				m_obj2 = sender;
				m_listcellP.Add(m_obj2);
				m_click++;
				m_obj2.GetComponent<BoxCollider2D>().enabled = false;
				m_obj2.transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				m_obj2.transform.GetChild(2).GetChild(2).GetComponent<TextMesh>().text = m_click + "";
				if(m_click == m_listcellcount[m_currentTest]){
					m_duringAnimation = true;
					StartCoroutine(MoveCell1());
				}
			}
			// Clears the highlight only on cells not yet counted; counted cells have their
			// collider off and stay lit.
			if(eventString == "exit" && sender == m_obj2){
				m_enter = false;
				for (int i = 0; i < m_listcellY.Count; i++) {
					if(m_listcellY[i].GetComponent<BoxCollider2D>().enabled){
						m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
				}
				m_obj2 = null;
			}
		}
		if(sendername == "CC2"){
			if(eventString == "down"){	
				m_enter = true;
				m_obj = sender;
				// The text after CC2 is the count; CC214 parses to 14 and highlights cells 0 to
				// 13.
				int a = int.Parse(m_obj.name.Substring(3,m_obj.name.Length - 3));
				for (int i = 0; i < a; i++) {
					m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				}
				m_obj2 = m_obj;
			}
			// Commits count a. It resets all highlights, locks the first a cells, deactivates the
			// rest and hands off to MoveCell2.
			if(eventString == "up" && sender == m_obj2){
				m_obj2 = sender;
				m_duringAnimation = true;
				int a = int.Parse(m_obj2.name.Substring(3,m_obj2.name.Length - 3));
				for (int i = 0; i < m_listcellY.Count; i++) {
					m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}
				for (int i = 0; i < a; i++) {
					m_listcellY[i].GetComponent<BoxCollider2D>().enabled = false;
				}
				for (int i = a; i < m_listcellY.Count; i++) {
					m_listcellY[i].gameObject.SetActive(false);
				}
				StartCoroutine(MoveCell2(m_obj2));
			}
			if(eventString == "exit" && sender == m_obj2){
				m_enter = false;
				for (int i = 0; i < m_listcellY.Count; i++) {
					m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}
				m_obj2 = null;
			}
		}

		// Level 2: pressing any cell of a color group highlights the whole group.
		if(sendername == "YY3" || sendername == "PP3" || sendername == "BB3"){
			if(eventString == "down"){
				m_enter = true;
				if(sendername == "YY3"){
					m_obj = sender;
					for (int i = 0; i < m_listcellY.Count; i++) {
						m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					}
					m_obj2 = m_obj;
				}
				if(sendername == "PP3"){
					m_obj = sender;
					for (int i = 0; i < m_listcellP.Count; i++) {
						m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					}
					m_obj2 = m_obj;
				}
				if(sendername == "BB3"){
					m_obj = sender;
					for (int i = 0; i < m_listcellB.Count; i++) {
						m_listcellB[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listcellB[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					}
					m_obj2 = m_obj;
				}
			}
			// Commits a group. All three groups are locked and reset, the other two move
			// off-screen to (100,100), and MoveCell3 moves the chosen group into the slots.
			if(eventString == "up" && sender == m_obj2){
				m_duringAnimation = true;
				m_obj2 = sender;
				for (int i = 0; i < m_listcellY.Count; i++) {
					m_listcellY[i].GetComponent<BoxCollider2D>().enabled = false;
					m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}
				for (int i = 0; i < m_listcellB.Count; i++) {
					m_listcellB[i].GetComponent<BoxCollider2D>().enabled = false;
					m_listcellB[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listcellB[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}
				for (int i = 0; i < m_listcellP.Count; i++) {
					m_listcellP[i].GetComponent<BoxCollider2D>().enabled = false;
					m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}

				if(sendername == "YY3"){
					for (int i = 0; i < m_listcellP.Count; i++) {
						m_listcellP[i].transform.position = new Vector2(100,100);
					}
					for (int i = 0; i < m_listcellB.Count; i++) {
						m_listcellB[i].transform.position = new Vector2(100,100);	
					}
		
				}
				if(sendername == "PP3"){
					for (int i = 0; i < m_listcellY.Count; i++) {
						m_listcellY[i].transform.position = new Vector2(100,100);
					}
					for (int i = 0; i < m_listcellB.Count; i++) {
						m_listcellB[i].transform.position = new Vector2(100,100);	
					}
				}
				if(sendername == "BB3"){
					for (int i = 0; i < m_listcellP.Count; i++) {
						m_listcellP[i].transform.position = new Vector2(100,100);
					}
					for (int i = 0; i < m_listcellY.Count; i++) {
						m_listcellY[i].transform.position = new Vector2(100,100);	
					}
				}
				StartCoroutine(MoveCell3(m_obj2));
			}
			if(eventString == "exit" && sender == m_obj2){
				m_enter = false;
				for (int i = 0; i < m_listcellY.Count; i++) {
					m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}
				for (int i = 0; i < m_listcellB.Count; i++) {
					m_listcellB[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listcellB[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}
				for (int i = 0; i < m_listcellP.Count; i++) {
					m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}
				m_obj2 = null;
			}
		}
		
		// Level 3: pressing a box tints its child 1. Releasing locks that box and moves off-screen
		// every box whose collider is still enabled, so only the chosen box stays in view.
		if(sendername == "WW4"){
			if(eventString == "down"){	
				m_enter = true;
				m_obj = sender;
				m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(154,219,246,255);
				m_obj2 = m_obj;
			}
			if(eventString == "up" && sender == m_obj2){
				m_obj2 = sender;
				m_duringAnimation = true;
				m_obj2.GetComponent<BoxCollider2D>().enabled = false;
				for (int i = 0; i < m_listwirteborder.Count; i++) {
					if(m_listwirteborder[i].GetComponent<BoxCollider2D>().enabled){
						m_listwirteborder[i].transform.position = new Vector2(100,100);
					}
				}
				StartCoroutine(MoveCell4(m_obj2));
			}
			if(eventString == "exit" && sender == m_obj2){
				m_enter = false;
				for (int i = 0; i < m_listwirteborder.Count; i++) {
					m_listwirteborder[i].transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
				}
				m_obj2 = null;
			}
		}
	}
	
	/// <summary>
	/// Entry point for pointer events from the base class. It drops every event while an animation
	/// runs, handles redo, skips status-bar children, then dispatches on the sender's three-letter
	/// name prefix. On desktop, "enter" highlights, "down" commits and "exit" restores, with the
	/// same effects as the tablet path.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		if(m_duringAnimation){
			return;
		}
	  	base.MouseActions(sender, eventString); // should call this first since p_blocked variable is checked and updated in super class (SectionManager)
		if(p_blocked){
			return;
		}	
		
		// Redo is handled before the status-bar check below, so it runs whatever the redo button's
		// parent is.
		if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}
		
		// Events from status-bar children stop here, before the name prefix is taken.
		if(sender.transform.parent == p_statusBar.transform){
			return;
		}
		if(ResourceManager.Instance.isTablet){
			iOSMouseActions(sender, eventString);
		}else{
			string sendername = sender.name.Substring(0,3);
		
			if(sendername == "CC1"){
				if(eventString == "enter"){
					m_obj = sender;
					m_obj.transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					m_obj2 = m_obj;
				}
				// Desktop level 0: a click counts the cell. Its collider then turns off, so the
				// same cell cannot be counted twice.
				if(eventString == "down"){
					m_obj2 = sender;
					m_listcellP.Add(m_obj2);
					m_click++;
					m_obj2.GetComponent<BoxCollider2D>().enabled = false;
					m_obj2.transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					m_obj2.transform.GetChild(2).GetChild(2).GetComponent<TextMesh>().text = m_click + "";
					if(m_click == m_listcellcount[m_currentTest]){
						m_duringAnimation = true;
						StartCoroutine(MoveCell1());
					}
				}
				if(eventString == "exit"){
					for (int i = 0; i < m_listcellY.Count; i++) {
						if(m_listcellY[i].GetComponent<BoxCollider2D>().enabled){
							m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						}
					}
				}
			}
			if(sendername == "CC2"){
				if(eventString == "enter"){	
					m_obj = sender;
					int a = int.Parse(m_obj.name.Substring(3,m_obj.name.Length - 3));
					for (int i = 0; i < a; i++) {
						m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					}
					m_obj2 = m_obj;
				}
				// Desktop counterpart of the tablet release: it commits the hovered count.
				if(eventString == "down"){
					m_obj2 = sender;
					m_duringAnimation = true;
					int a = int.Parse(m_obj2.name.Substring(3,m_obj2.name.Length - 3));
					for (int i = 0; i < m_listcellY.Count; i++) {
						m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
					for (int i = 0; i < a; i++) {
						m_listcellY[i].GetComponent<BoxCollider2D>().enabled = false;
					}
					for (int i = a; i < m_listcellY.Count; i++) {
						m_listcellY[i].gameObject.SetActive(false);
					}
					StartCoroutine(MoveCell2(m_obj2));
				}
				if(eventString == "exit"){
					for (int i = 0; i < m_listcellY.Count; i++) {
						m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
				}
			}
			if(sendername == "YY3" || sendername == "PP3" || sendername == "BB3"){
				if(eventString == "enter"){
					if(sendername == "YY3"){
						m_obj = sender;
						for (int i = 0; i < m_listcellY.Count; i++) {
							m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
							m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						}
						m_obj2 = m_obj;
					}
					if(sendername == "PP3"){
						m_obj = sender;
						for (int i = 0; i < m_listcellP.Count; i++) {
							m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						}
						m_obj2 = m_obj;
					}
					if(sendername == "BB3"){
						m_obj = sender;
						for (int i = 0; i < m_listcellB.Count; i++) {
							m_listcellB[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							m_listcellB[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						}
						m_obj2 = m_obj;
					}
				}
				// Desktop counterpart of the tablet release for level 2 groups.
				if(eventString == "down"){
					m_duringAnimation = true;
					m_obj2 = sender;
					for (int i = 0; i < m_listcellY.Count; i++) {
						m_listcellY[i].GetComponent<BoxCollider2D>().enabled = false;
						m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
					for (int i = 0; i < m_listcellB.Count; i++) {
						m_listcellB[i].GetComponent<BoxCollider2D>().enabled = false;
						m_listcellB[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listcellB[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
					for (int i = 0; i < m_listcellP.Count; i++) {
						m_listcellP[i].GetComponent<BoxCollider2D>().enabled = false;
						m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}

					if(sendername == "YY3"){
						for (int i = 0; i < m_listcellP.Count; i++) {
							m_listcellP[i].transform.position = new Vector2(100,100);
						}
						for (int i = 0; i < m_listcellB.Count; i++) {
							m_listcellB[i].transform.position = new Vector2(100,100);	
						}
			
					}
					if(sendername == "PP3"){
						for (int i = 0; i < m_listcellY.Count; i++) {
							m_listcellY[i].transform.position = new Vector2(100,100);
						}
						for (int i = 0; i < m_listcellB.Count; i++) {
							m_listcellB[i].transform.position = new Vector2(100,100);	
						}
					}
					if(sendername == "BB3"){
						for (int i = 0; i < m_listcellP.Count; i++) {
							m_listcellP[i].transform.position = new Vector2(100,100);
						}
						for (int i = 0; i < m_listcellY.Count; i++) {
							m_listcellY[i].transform.position = new Vector2(100,100);	
						}
					}
					
					StartCoroutine(MoveCell3(m_obj2));
				}
				if(eventString == "exit"){
					for (int i = 0; i < m_listcellY.Count; i++) {
						m_listcellY[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listcellY[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
					for (int i = 0; i < m_listcellB.Count; i++) {
						m_listcellB[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listcellB[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
					for (int i = 0; i < m_listcellP.Count; i++) {
						m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
				}
			}
			
			if(sendername == "WW4"){
				if(eventString == "enter"){	
					m_obj = sender;
					m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(154,219,246,255);
					m_obj2 = m_obj;
				}
				// Desktop counterpart of the tablet release for level 3 boxes.
				if(eventString == "down"){
					m_obj2 = sender;
					m_duringAnimation = true;
					m_obj2.GetComponent<BoxCollider2D>().enabled = false;
					for (int i = 0; i < m_listwirteborder.Count; i++) {
						if(m_listwirteborder[i].GetComponent<BoxCollider2D>().enabled){
							m_listwirteborder[i].transform.position = new Vector2(100,100);
						}
					}
					StartCoroutine(MoveCell4(m_obj2));
				}
				if(eventString == "exit"){
					for (int i = 0; i < m_listwirteborder.Count; i++) {
						m_listwirteborder[i].transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Level 0 finish, which always passes. After 0.1 s every clicked cell shows its highlight and
	/// label, grows to full scale and flies, 0.1 s apart, to the slot with the same index. Because
	/// the list is in click order, slot i gets the (i+1)th clicked cell. Each cell then blinks
	/// once, the strip ends light up, the ground rises to y -5 and PassTrouble runs.
	/// </summary>
	IEnumerator MoveCell1(){
		yield return new WaitForSeconds(0.1f); 
		for (int i = 0; i < m_listcellP.Count; i++) {
			m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			m_listcellP[i].transform.GetChild(2).GetChild(2).GetComponent<MeshRenderer>().enabled = true;
		}
		for (int i = 0; i < m_listcellP.Count; i++) {
			iTween.ScaleTo(m_listcellP[i].gameObject, iTween.Hash("x",1, "y",1,"time",0.5f, "easetype", iTween.EaseType.easeInOutQuint));
			iTween.MoveTo(m_listcellP[i].gameObject, iTween.Hash("x",m_listcelllight[i].transform.position.x,"y",m_listcelllight[i].transform.position.y,"time",0.6f, "easetype", iTween.EaseType.easeInOutQuint));
			yield return new WaitForSeconds(0.1f); 
		}
		// For 8 cells this waits 7 × 0.1 + 0.6 = 1.3 s after the last launch, which covers the
		// last 0.6 s move.
		yield return new WaitForSeconds((m_listcellP.Count - 1) * 0.1f + 0.6f);
		for (int i = 0; i < m_listcellP.Count; i++) {
			m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			m_listcellP[i].transform.GetChild(2).GetChild(2).GetComponent<MeshRenderer>().enabled = false;
			yield return new WaitForSeconds(0.15f);
			m_listcellP[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_listcellP[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			m_listcellP[i].transform.GetChild(2).GetChild(2).GetComponent<MeshRenderer>().enabled = true;
			yield return new WaitForSeconds(0.15f);
		}
		yield return new WaitForSeconds(m_listcellP.Count * 0.15f + 0.01f);
		m_listempty[0].transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
		// A second strip exists only for targets above 10.
		if(m_listempty.Count == 2){
			m_listempty[1].transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
		}
		yield return new WaitForSeconds(0.2f);
		iTween.MoveTo(m_ground,iTween.Hash("y", -5f,"time",0.5f, "easetype", iTween.EaseType.easeInOutQuint));
		yield return new WaitForSeconds(0.55f);
		
		PassTrouble();
 	}
	
	/// <summary>
	/// Level 1 handoff. It parses the chosen cell's number again as the count and runs Cell over
	/// m_listcellY, whose first a entries are the cells still active.
	/// </summary>
	IEnumerator MoveCell2(GameObject gameobj){
		yield return new WaitForSeconds(0.1f); 
		int a = int.Parse(gameobj.name.Substring(3,gameobj.name.Length - 3));
		StartCoroutine(Cell(a, m_listcellY));
	}
	
	/// <summary>
	/// Level 2 handoff. It reads the pressed object from m_obj2 and passes the chosen color's whole
	/// list, with that list's size as the count, to Cell.
	/// </summary>
	IEnumerator MoveCell3(GameObject gameobj){
		yield return new WaitForSeconds(0.1f); 
		int a = 0;
		if(m_obj2.name.Substring(0,3) == "YY3"){
			a = m_listcellY.Count;
			StartCoroutine(Cell(a, m_listcellY));
		}else if(m_obj2.name.Substring(0,3) == "PP3"){
			a = m_listcellP.Count;
			StartCoroutine(Cell(a, m_listcellP));
		}else if(m_obj2.name.Substring(0,3) == "BB3"){
			a = m_listcellB.Count;
			StartCoroutine(Cell(a, m_listcellB));
		}
	}
	
	/// <summary>
	/// Level 3: reads the count from the chosen box's label and spawns that many cells at the box
	/// at zero scale. After 0.2 s the cells grow and fan out from x -5, ten to a row at y -4.3,
	/// with the rest at y -5.3. Once they settle, all boxes are hidden and the cells go to Cell.
	/// </summary>
	IEnumerator MoveCell4(GameObject gameobj){
		yield return new WaitForSeconds(0.1f);	
		int a = 0;
		a = int.Parse(gameobj.transform.GetChild(0).GetComponent<TextMesh>().text);
	
		InitCell4(a);	
		for (int i = 0; i < m_listcellY.Count; i++) {
			m_listcellY[i].transform.position = gameobj.transform.position;
			m_listcellY[i].transform.localScale = new Vector2(0, 0);
		}
		yield return new WaitForSeconds(0.2f); 
		for (int i = 0; i < m_listcellY.Count; i++) {
			if(m_listcellY.Count > 10){
				if(i > 9){
					iTween.MoveTo(m_listcellY[i].gameObject, iTween.Hash("x",-5 + m_cellW * (i - 10),"y", -5.3f,"time",0.5f, "easetype", iTween.EaseType.easeInOutQuint));
				}else{
					iTween.MoveTo(m_listcellY[i].gameObject, iTween.Hash("x",-5 + m_cellW * i,"y", -4.3f,"time",0.5f, "easetype", iTween.EaseType.easeInOutQuint));
				}
			}else{
				iTween.MoveTo(m_listcellY[i].gameObject, iTween.Hash("x",-5 + m_cellW * i,"y", -4.3f,"time",0.5f, "easetype", iTween.EaseType.easeInOutQuint));
			}
			iTween.ScaleTo(m_listcellY[i].gameObject, iTween.Hash("x",1, "y",1, "time",0.5f, "easetype", iTween.EaseType.easeInOutQuint));
			yield return new WaitForSeconds(0.1f);
		}
		// For a count of 6 this waits 0.6 + 0.6 = 1.2 s after the last launch.
		yield return new WaitForSeconds(a*0.1f + 0.6f);
		for (int i = 0; i < m_listwirteborder.Count; i++) {
			m_listwirteborder[i].transform.position = new Vector2(100,100);
		}
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(Cell(a, m_listcellY));

	}
	
	/// <summary>
	/// Creates a cells in the test's color with their colliders off, at the template position;
	/// MoveCell4 moves them.
	/// </summary>
	void InitCell4(int a){		
		for (int i = 0; i < a; i++) {
			GameObject clone = Instantiate(m_cell.transform.GetChild(m_currentTest%3).gameObject);
			clone.GetComponent<BoxCollider2D>().enabled = false;
			m_listcellY.Add(clone);
		}		
	}
	
	/// <summary>
	/// Judges a choice of a cells from list against the target n = m_listcellcount[m_currentTest]
	/// and animates the result. The first min(a, n) cells fly into slots 0.1 s apart. If a equals
	/// n, each cell is numbered and blinked, the strip ends light up, the ground rises and the test
	/// passes. Otherwise, before Failing, a thin tall marker (scale 0.1 by 12) is placed at the
	/// first mismatch.
	/// </summary>
	IEnumerator Cell(int a, List<GameObject> list){
		if(a <= m_listcellcount[m_currentTest]){
			for (int i = 0; i < a; i++) {
				iTween.ScaleTo(list[i].gameObject, iTween.Hash("x",1, "y",1, "time",0.5f, "easetype", iTween.EaseType.easeInOutQuint));
				iTween.MoveTo(list[i].gameObject, iTween.Hash("x",m_listcelllight[i].transform.position.x,"y", m_listcelllight[i].transform.position.y,"time",0.8f, "easetype", iTween.EaseType.easeInOutQuint));
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(0.85f + a * 0.1f);
			// An exact match numbers the cells 1 to n in slot order, blinking each for 0.15 s.
			if(a == m_listcellcount[m_currentTest]){
				for (int i = 0; i < a; i++) {	
					list[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					list[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					list[i].transform.GetChild(2).GetChild(2).GetComponent<TextMesh>().text = (i + 1) + ""; 
					yield return new WaitForSeconds(0.15f);	
					list[i].transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					list[i].transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					yield return new WaitForSeconds(0.15f);
				}
				yield return new WaitForSeconds(a * 0.15f + 0.1f);
				m_listempty[0].transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				if(m_listempty.Count == 2){
					m_listempty[1].transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				}
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo(m_ground,iTween.Hash("y", -5f,"time",0.5f, "easetype", iTween.EaseType.easeInOutQuint));
				yield return new WaitForSeconds(0.55f);
				PassTrouble();
			}else{
				// With too few cells, for example n 12 and a 8, slots 8 to 11 light one by one,
				// then drop to y -4.7 as the ground rises. The marker goes to slot 10 because n is
				// above 10 and a is below 10; otherwise it goes to slot a.
				for (int i = a; i < m_listcellcount[m_currentTest]; i++) {
					m_listcelllight[i].GetComponent<SpriteRenderer>().enabled = true;
					yield return new WaitForSeconds(0.1f);
				}
				yield return new WaitForSeconds((m_listcellcount[m_currentTest]-a) * 0.1f + 0.1f);
				iTween.MoveTo(m_ground,iTween.Hash("y", -5f,"time",0.5f, "easetype", iTween.EaseType.easeInOutQuint));
				for (int i = a; i < m_listcellcount[m_currentTest]; i++) {
					iTween.MoveTo(m_listcelllight[i].gameObject, iTween.Hash("y",- 4.7f,"time", 0.9f, "easetype", iTween.EaseType.easeInOutQuint));
				}
				yield return new WaitForSeconds(0.95f);
				if(m_listcellcount[m_currentTest] <= 10){
					p_beaconMiddle.transform.position = new Vector2(m_listcelllight[a].transform.position.x,0);
				}else if(a < 10){
					p_beaconMiddle.transform.position = new Vector2(m_listcelllight[10].transform.position.x,0);
				}else{
					p_beaconMiddle.transform.position = new Vector2(m_listcelllight[a].transform.position.x,0);
				}
				p_beaconMiddle.transform.localScale = new Vector2(0.1f,12);
				Failing();
			}
		}else{
			// With too many cells, for example n 7 and a 9, cells 0 to 6 fill the slots and cells
			// 7 and 8 drop to y -4.7. The marker then sits at cell 7, the first surplus cell. When
			// a is above 10, the surplus drops to -5.3 with the marker at cell n if n is also
			// above 10; otherwise it drops to -4.7 with the marker at cell 10.
			for (int i = 0; i < m_listcellcount[m_currentTest]; i++) {
				iTween.ScaleTo(list[i].gameObject, iTween.Hash("x",1, "y",1, "time",0.5f, "easetype", iTween.EaseType.easeInOutQuint));
				iTween.MoveTo(list[i].gameObject, iTween.Hash("x",m_listcelllight[i].transform.position.x,"y", m_listcelllight[i].transform.position.y,"time",0.8f, "easetype", iTween.EaseType.easeInOutQuint));
				yield return new WaitForSeconds(0.1f);
			}	
			yield return new WaitForSeconds(0.1f * m_listcellcount[m_currentTest] + 0.9f);
			iTween.MoveTo(m_ground,iTween.Hash("y", -5f,"time",0.5f, "easetype", iTween.EaseType.easeInOutQuint));
			if(a > 10){
				if(m_listcellcount[m_currentTest] > 10){
					for(int i = m_listcellcount[m_currentTest];i < a;i++){
						iTween.MoveTo(list[i].gameObject, iTween.Hash("y",-5.3f,"time",0.5f,"easetype", iTween.EaseType.easeInOutQuint));
					}
					yield return new WaitForSeconds(0.35f);
					p_beaconMiddle.transform.position = new Vector2(list[m_listcellcount[m_currentTest]].transform.position.x,0);
					p_beaconMiddle.transform.localScale = new Vector2(0.1f,12);
					Failing();
				}else{
					for(int i = m_listcellcount[m_currentTest];i < a;i++){
						iTween.MoveTo(list[i].gameObject, iTween.Hash("y",-4.7f,"time",0.5f,"easetype", iTween.EaseType.easeInOutQuint));
					}
					yield return new WaitForSeconds((list.Count - 10) * 0.1f + 0.55f);
					for(int i = m_listcellcount[m_currentTest];i < a;i++){
						iTween.MoveTo(list[i].gameObject, iTween.Hash("y",-4.7f,"time",0.5f,"easetype", iTween.EaseType.easeInOutQuint));
					}
					yield return new WaitForSeconds(0.35f);
					p_beaconMiddle.transform.position = new Vector2(list[10].transform.position.x,0);
					p_beaconMiddle.transform.localScale = new Vector2(0.1f,12);
					Failing();
				}
			}else{
				yield return new WaitForSeconds(0.35f);
				for(int i = m_listcellcount[m_currentTest];i < a;i++){
					iTween.MoveTo(list[i].gameObject, iTween.Hash("y",-4.7f,"time",0.5f,"easetype", iTween.EaseType.easeInOutQuint));
				}
				yield return new WaitForSeconds(0.55f);
				p_beaconMiddle.transform.position = new Vector2(list[m_listcellcount[m_currentTest]].transform.position.x,0);
				p_beaconMiddle.transform.localScale = new Vector2(0.1f,12);
				Failing();
			}
		}	

 	}
	
	/// <summary>
	/// Records a pass and keeps input locked until NewTest; Finish advances the test.
	/// </summary>
	void PassTrouble(){
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish();
	}
	
	/// <summary>
	/// Records a failure without advancing m_currentTest, so the rebuilt test repeats the same
	/// target.
	/// </summary>
	void Failing(){
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish();
	}

	/// <summary>
	/// Applies ResourceManager's default font and its material to the text prefab, so tick labels
	/// cloned later carry them.
	/// </summary>
	void InitAllfont(){
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

	/// <summary>
	/// Destroys every object made for the previous test, including the template clones. It resets
	/// the per-test counters and the animation lock, then rebuilds from the current m_currentTest.
	/// The pre-rolled target and candidate lists are kept.
	/// </summary>
	protected override void NewTest(){
		DesstroyList(m_listempty);
		DesstroyList(m_listcelllight);
		DesstroyList(m_listcellY);
		DesstroyList(m_listcellP);
		DesstroyList(m_listcellB);
		DesstroyList(m_listwirteborder);
		DesstroyList(m_listgan);
		DesstroyList(m_listtext);
		Destroy(m_bj);
		Destroy(m_ground);
		Destroy(m_light);
		Destroy(m_border);
		Destroy(m_cell);
		Destroy(m_gan);
		Destroy(m_writeborder);
		Destroy(m_text);
		m_enter = false;
		m_cellW = 0;
		m_cellCount = 0;
		m_lastCellCount = 0;
		m_click = 0;
		m_duringAnimation = false;
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}
	
	/// <summary>
	/// Clearing after destroying leaves the list empty for the next build; Unity applies Destroy at
	/// the end of the frame.
	/// </summary>
	void DesstroyList(List<GameObject> list){
		for (int i = 0; i < list.Count; i++) {
			Destroy(list[i]);
		}
		list.Clear();
	}

	void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}

	void StartAnimation(){
		
	}

	/// <summary>
	/// On a pass, advances the test and reports progress as tests done over six, so 2/6 ≈ 0.33
	/// after the second pass. On a failure, it updates the player and status bar for failure
	/// instead.
	/// </summary>
	void Finish(){
		if(m_currentTestIsCorrect){
			m_currentTest++;
			float progress = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}else{		
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}


}
