/*
 * Sets up one arithmetic section: it draws six tests of random operands stored as whole numbers of
 * hundredths, builds a four-column bead counter beside a tree, and lays out a vertical equation
 * for the current test. Start runs a fixed sequence: shared UI, asset loading, operand generation,
 * then the scene build. The scene build clones off-screen templates into pillars, bead stacks,
 * column labels and three rows of digit text. The operand lists are read at index m_currentTest,
 * and m_currentLevel picks addition, subtraction, or an alternation of both. At build time only
 * the hundredths zero and the hundredths beads get their colliders enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class ArithmeticAlgorithmManager : SectionManager
{
	//各种拿到的物体
	private GameObject m_bj;
	private GameObject m_road;
	private GameObject m_zero;
	private GameObject m_text;
	private GameObject m_bead;
	private GameObject m_border;
	private GameObject m_ballon;
	private GameObject m_tree;
	private GameObject m_piller;
	private GameObject m_empty;
	private GameObject m_line;
	private GameObject m_equationsymbol;
	private GameObject m_beadborder;
	private GameObject m_delate;
	private GameObject m_hoveredObj;
	private GameObject m_pickedObj;
	//放所有的橡皮擦
	private List<GameObject> m_listdelate = new List<GameObject> (); 
	//放所有的0的墨迹
	private List<GameObject> m_listZero = new List<GameObject> (); 
	//放墨迹上的数字
	private List<GameObject> m_listRegroupText = new List<GameObject> (); 
	//放墨迹上的数字
	private List<GameObject> m_listText = new List<GameObject> (); 
	//放答案墨迹上的数字
	private List<GameObject> m_listAnswerText = new List<GameObject> (); 
	//放移动用的墨迹数字
	private List<GameObject> m_listMoveText = new List<GameObject> (); 

	//直式的墨迹数字上排
	private List<GameObject> m_listTextEquation1 = new List<GameObject> (); 
	//直式的墨迹数字中排
	private List<GameObject> m_listTextEquation2 = new List<GameObject> (); 
	//直式的墨迹数字下排
	private List<GameObject> m_listTextEquation3 = new List<GameObject> (); 
	//放马上能选到珠子
	private List<GameObject> m_listCurrBead = new List<GameObject> (); 
	//放转的柱子
	private List<GameObject> m_listPialler = new List<GameObject> (); 
	//放生成的气球
	private List<GameObject> m_listloan = new List<GameObject> (); 
	//放转之前的珠子
	private List<GameObject> m_listBeadTen = new List<GameObject> (); 
	private List<GameObject> m_listBeadTen1 = new List<GameObject> (); 
	private List<GameObject> m_listBeadTen2 = new List<GameObject> (); 
	//放转之前的珠子
	private List<GameObject> m_listBeadIndiviual = new List<GameObject> (); 
	private List<GameObject> m_listBeadIndiviual1 = new List<GameObject> (); 
	private List<GameObject> m_listBeadIndiviual2 = new List<GameObject> (); 
	//放转之前的珠子
	private List<GameObject> m_listBeadTenthDiec = new List<GameObject> (); 
	private List<GameObject> m_listBeadTenthDiec1 = new List<GameObject> (); 
	private List<GameObject> m_listBeadTenthDiec2 = new List<GameObject> (); 
	//放转之前的珠子
	private List<GameObject> m_listBeadHundredthCenti = new List<GameObject> (); 
	private List<GameObject> m_listBeadHundredthCenti1 = new List<GameObject> (); 
	private List<GameObject> m_listBeadHundredthCenti2 = new List<GameObject> (); 
	//生成用到的变量
	private float m_pillerlength;//每个柱子的长度
	/// <summary>
	/// Both lengths are world-space sprite heights, measured in BuildSectionUI before any pillar or
	/// bead is placed.
	/// </summary>
	private float m_beadlength;//每个珠子的长度
	//加法使用的生成变量
	private int m_firstAddend ;
	/// <summary>
	/// Each m_last* field holds the previous test's value so the do-while loops can reroll a
	/// repeat; it starts at 0, which Random.Range(1, ...) never returns.
	/// </summary>
	private int m_lastFirstAddend ;
	private float m_a2 ;
	private int m_secondAddend ;
	private int m_lastSecondAddend ;
	private float m_b2 ;
	//减法使用的生成变量，第二个必定小于第一个
	private int m_minuend ;
	private int m_lastMinuend ;
	private float m_c2 ;
	private int m_subtrahend ;
	private int m_lastSubtrahend ;
	private float m_d2 ;
	/// <summary>
	/// Parallel per-test lists, each filled with m_maxTest entries and read at m_currentTest;
	/// values are hundredths, so 1234 stands for 12.34.
	/// </summary>
	private List<int> m_listadd1 = new List<int>();
	private List<int> m_listadd2 = new List<int>();
	private List<int> m_listaddsum = new List<int>();
	/// <summary>
	/// Despite the names, m_listmul1 holds minuends, m_listmul2 subtrahends and m_listmulresult
	/// their differences.
	/// </summary>
	private List<int> m_listmul1 = new List<int>();
	private List<int> m_listmul2 = new List<int>();
	private List<int> m_listmulresult = new List<int>();
	private int m_click = 0;
	private bool m_enter;

	private int m_currentTest = 0;


	//---------------------------------------------------
	private int m_maxTest = 6 ;
	private bool m_currentTestIsCorrect = false;
	private bool m_duringAnimation = false;
	//记录当前的关卡，关卡有三种情况。
	private int m_currentLevel=0;

	//---------------------------------------------------




	// Assetbundle Variables
	private GameObject m_bjPrefabs;
	private GameObject m_roadPrefabs;
	private GameObject m_zeroPrefabs;
	private GameObject m_textPrefabs;
	private GameObject m_beadPrefabs;
	private GameObject m_borderPrefabs;
	private GameObject m_ballonPrefabs;
	private GameObject m_treePrefabs;
	private GameObject m_pillerPrefabs;
	private GameObject m_emptyPrefabs;
	private GameObject m_linePrefabs;
	private GameObject m_equationsymbolPrefabs;
	private GameObject m_beadborderPrefabs;
	private GameObject m_delatePrefabs;

	void Start()
	{
		BuildCommonUI();
		// Must run before BuildSectionUI, which instantiates the prefabs loaded here.
		LoadAssetBundle();
		// Must also precede BuildSectionUI, because InitInterface indexes the operand lists by
		// m_currentTest.
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();

		InitAllfont ();
			

	}

	void Update()
	{

	}
		

	protected override void LoadAssetBundle()
	{
		m_bjPrefabs= p_assetBundle.LoadAsset<GameObject>("BG_section4_bj");
		m_roadPrefabs= p_assetBundle.LoadAsset<GameObject>("section4_road");
		m_zeroPrefabs= p_assetBundle.LoadAsset<GameObject>("section4_zero");
		m_textPrefabs= p_assetBundle.LoadAsset<GameObject>("section4_text");
		m_beadPrefabs= p_assetBundle.LoadAsset<GameObject>("section4_bead");
		m_borderPrefabs= p_assetBundle.LoadAsset<GameObject>("section4_border");
		m_ballonPrefabs= p_assetBundle.LoadAsset<GameObject>("section4_balloon");
		m_treePrefabs= p_assetBundle.LoadAsset<GameObject>("section4_tree");
		m_pillerPrefabs= p_assetBundle.LoadAsset<GameObject>("section4_pillar");
		m_emptyPrefabs= p_assetBundle.LoadAsset<GameObject>("section4_empty");
		m_linePrefabs= p_assetBundle.LoadAsset<GameObject>("section4_line");
		m_equationsymbolPrefabs= p_assetBundle.LoadAsset<GameObject>("section4_equationsymbol");
		m_beadborderPrefabs= p_assetBundle.LoadAsset<GameObject>("section4_beadborder");  
		m_delatePrefabs = p_assetBundle.LoadAsset<GameObject> ("section4_delete");
	}

	/// <summary>
	/// Calling this again appends to the operand lists instead of replacing them, since none are
	/// cleared.
	/// </summary>
	protected override void InitGameVariables()
	{
	//记录当前的关卡
	m_currentLevel=GameController.Instance.currentLevel;
	for (int i = 0; i < m_maxTest; i++) {
		// Only back-to-back repeats are rerolled, so a value can still recur in non-adjacent
		// tests; the range gives 0.01 to 98.99.
		do {
			m_firstAddend = Random.Range (1, 9900);
				} while(m_lastFirstAddend==m_firstAddend);
				m_lastFirstAddend = m_firstAddend;
				m_listadd1.Add(m_lastFirstAddend);

				do {
					// The upper bound is exclusive, so the two addends sum to at most 9998. That keeps
					// the sum, 99.98 at most, within the two integer places the columns can show.
					m_secondAddend = Random.Range (1 , 9999-m_firstAddend);
				} while(m_lastSecondAddend==m_secondAddend);
				m_lastSecondAddend = m_secondAddend;
				m_listadd2.Add(m_lastSecondAddend);
				// Example: 1234 + 5678 = 6912, shown as 12.34 + 56.78 = 69.12.
				m_listaddsum.Add(m_lastFirstAddend+m_lastSecondAddend);


				do {
					// Minuends run from 99 to 9998, that is 0.99 to 99.98.
					m_minuend =Random.Range(99,9999);
				} while(m_lastMinuend==m_minuend);
				m_lastMinuend = m_minuend;
				m_listmul1.Add(m_lastMinuend);

				do {
					// The exclusive upper bound keeps the subtrahend below the minuend, so the
					// difference is at least 0.01 and never negative.
					m_subtrahend = Random.Range(1,m_minuend);
				} while(m_lastSubtrahend==m_subtrahend);
				m_lastSubtrahend=m_subtrahend;
				m_listmul2.Add(m_lastSubtrahend);
				// Example: 5000 - 1234 = 3766, shown as 50.00 - 12.34 = 37.66.
				m_listmulresult.Add(m_lastMinuend-m_lastSubtrahend);


			}
		}

		/// <summary>
		/// Appends only direct children, in child index order, and never clears the list, so
		/// repeated calls accumulate.
		/// </summary>
		void Extract(GameObject obj ,List<GameObject> list){
			for(int i=0;i<obj.transform.childCount ; i++){
				list.Add(obj.transform.GetChild(i).gameObject);
			}
		}

		private void InitPillar(){
			//初始化四根柱子、下面的0 以及接下来的文字
			for (int i = 0; i < 4; i++) {
				GameObject pill = GameObject.Instantiate (m_piller);
				pill.name = "pill" + i+"";
				m_listPialler.Add (pill);
				GameObject zero = GameObject.Instantiate (m_zero);
				// String concatenation yields names zero00 through zero03.
				zero.name = "zero" + 0+i +"";
				m_listZero.Add(zero);

				GameObject text = Instantiate(m_text);
				m_listText.Add (text);
			}

			//初始化左侧文字
			for (int i = 0; i < 10; i++) {
				// These ten texts are created at the template's position and are not placed here.
				GameObject text=Instantiate (m_text);
		
				m_listRegroupText.Add (text);
			}

			//调整4根柱子坐标
			for (int i = 0; i < m_listPialler.Count; i++) {
				// x = tree left edge + 1 + (3 - i) * 1.5, so pillar 0 is 4.5 units right of pillar
				// 3; index 0 is the rightmost, hundredths column and index 3 the leftmost, tens
				// column. Each pillar's bottom sits 0.1 above the tree's centre.
				m_listPialler [i].transform.position = new Vector2 (m_tree.transform.position.x - m_tree.GetComponent<SpriteRenderer> ().bounds.size.x / 2 + 1 + (3 - i) * 1.5f, m_tree.transform.position.y + 0.1f + m_pillerlength / 2);
			}
		}

		private void InitBead ()
		{
			//生成四根柱子珠子9颗后面的墨迹体
			for (int j = 1; j<10; j++){
				// Child order of the bead template maps 0 to hundredths, 1 to tenths, 2 to ones
				// and 3 to tens; nine clones per column cover the digits 1 to 9.
				GameObject cent = Instantiate(m_bead.transform.GetChild (0).gameObject);
				cent.name = "Cent"+j+"a";
				m_listBeadHundredthCenti.Add(cent);
				GameObject diec = Instantiate(m_bead.transform.GetChild (1).gameObject);
				diec.name = "Diec"+j+"a";
				m_listBeadTenthDiec.Add(diec);
				GameObject indi = Instantiate(m_bead.transform.GetChild (2).gameObject);
				indi .name = "Indi"+j+"a";
				m_listBeadIndiviual.Add(indi);
				GameObject ten = Instantiate(m_bead.transform.GetChild (3).gameObject);
				ten.name = "Tenn"+j+"a";
				m_listBeadTen.Add(ten);
			}

			// The y uses a different pillar index from the x, which gives the same result because
			// InitPillar gives every pillar the same y. Bead i sits at pillar y - 1.36 +
			// beadlength * (i - 0.5), stacking upward.
			for (int i = 0; i < m_listBeadHundredthCenti.Count; i++) {
				//位置调整,百分位
				m_listBeadHundredthCenti [i].transform.position = new Vector2 (m_listPialler [0].transform.position.x, m_listPialler [3].transform.position.y-1.36f + m_beadlength * (i-0.5f));
				m_listBeadTenthDiec [i].transform.position = new Vector2 (m_listPialler [1].transform.position.x, m_listPialler [2].transform.position.y-1.36f + m_beadlength * (i-0.5f));
				m_listBeadIndiviual [i].transform.position = new Vector2 (m_listPialler [2].transform.position.x, m_listPialler [1].transform.position.y-1.36f + m_beadlength * (i-0.5f));
				m_listBeadTen [i].transform.position = new Vector2 (m_listPialler [3].transform.position.x, m_listPialler [0].transform.position.y-1.36f+ m_beadlength * (i-0.5f));
			}
			//珠子底部0显示
			for (int i = 0; i < m_listZero.Count; i++) {
				//位置调整，0
				m_listZero [i].transform.position = new Vector2 (m_listPialler [i].transform.position.x, m_listPialler [i].transform.position.y - m_pillerlength / 2 + 0.2f);
			}

			//初始化四根柱子下面的墨迹体
			for (int i = 0; i < m_listText.Count; i++) {
				// Each column text sits 0.2 below its zero, which itself sits 0.2 above the
				// pillar's bottom.
				m_listText [i].transform.position = new Vector2 (m_listZero [i].transform.position.x, m_listZero [i].transform.position.y - 0.2f);
				m_listText[i].GetComponent<TextMesh>().text = "0";
			}
			// Label order matches pillar order: hundredths, tenths, ones, tens; the
			// three-character labels get the smaller font 16, the two-character ones 25.
			m_listText[0].GetComponent<TextMesh>().text = "百\n分\n位";
			m_listText[1].GetComponent<TextMesh>().text = "十\n分\n位";
			m_listText[0].GetComponent<TextMesh>().fontSize = 16;
			m_listText[1].GetComponent<TextMesh>().fontSize = 16;
			m_listText[2].GetComponent<TextMesh>().text = "个\n位";
			m_listText[2].GetComponent<TextMesh>().fontSize = 25;
			m_listText[3].GetComponent<TextMesh>().text = "十\n位";
			m_listText[3].GetComponent<TextMesh>().fontSize = 25;


			//初始化直式用到的墨迹体
			for (int i = 0; i < 5; i++) {
				//创建上方数字
				GameObject t1 = Instantiate(m_text);
				// Five texts per row match ExtractNumber's slots 0 to 4: hundredths, tenths,
				// point, ones, tens.
				t1.GetComponent<TextMesh>().fontSize=100;
				t1.GetComponent<TextMesh>().color=new Color32 (35, 35, 35, 255);
				m_listTextEquation1.Add (t1);
				//创建中间数字
				GameObject t2 = Instantiate(m_text);
				t2.GetComponent<TextMesh>().fontSize=100;
				t2.GetComponent<TextMesh>().color=new Color32 (35, 35, 35, 255);
				m_listTextEquation2.Add (t2);
				//创建下边的
				GameObject t3 = Instantiate(m_text);
				t3.GetComponent<TextMesh>().fontSize=100;
				t3.GetComponent<TextMesh>().color=new Color32 (35, 35, 35, 255);
				m_listTextEquation3.Add (t3);

				//初始化橡皮擦用到的位置
				GameObject delate = Instantiate (m_delate, new Vector2 (t1.transform.position.x, t1.transform.position.y - 0.5f), Quaternion.Euler(0,0,-30));
				delate.name = "D";
				// Parenting makes the eraser, 0.5 below its digit and tilted -30 degrees, move
				// with that digit when the equation layout repositions it.
				delate.transform.parent = t1.transform;
				m_listdelate.Add (delate);

			}
		}

		//分离数字
		private void ExtractNumber(int a,List<GameObject>list){
			// Digit split by place, e.g. 1234 gives 1, 2, 3, 4, written as tens 1, ones 2, point,
			// tenths 3, hundredths 4 to show 12.34.
			int numberThousand=a/1000;
			int numberHundred=(a-1000*numberThousand)/100;
			int numberTen=(a-1000*numberThousand-numberHundred*100)/10;
			int numberOne=a-1000*numberThousand-numberHundred*100-numberTen*10;
			// A zero tens digit is not written, so 534 shows as 5.34 with no leading zero.
			if (numberThousand != 0) {
				list [4].GetComponent<TextMesh> ().text = numberThousand + "";
			}
			list [3].GetComponent<TextMesh> ().text = numberHundred + "";
			// The point and tenths are written only when the value has a fractional part, and
			// hundredths only when nonzero: 1230 writes 1, 2, point, 3, while 1200 writes only 1
			// and 2.
			if (numberOne != 0 || numberTen != 0) {
				list [2].GetComponent<TextMesh> ().text = ".";
			}
			if (numberOne != 0 || numberTen != 0) {
				list [1].GetComponent<TextMesh> ().text = numberTen + "";
			}
			if (numberOne != 0) {
				list [0].GetComponent<TextMesh> ().text = numberOne + "";
			}
		}

		/// <summary>
		/// Slot i sits at x = 4 + 0.7 * (4 - i), so slot 4 is at 4.0 and slot 0 at 6.8; the rows
		/// sit at y 4.5, 3.3 and 1.8.
		/// </summary>
		private void EquationAdd(){
			ExtractNumber (m_listadd1 [m_currentTest], m_listTextEquation1);
			ExtractNumber (m_listadd2 [m_currentTest], m_listTextEquation2);
			ExtractNumber (m_listaddsum [m_currentTest], m_listTextEquation3);

			for (int i = 0; i < m_listTextEquation1.Count; i++) {
				m_listTextEquation1 [i].transform.position = new Vector2 (4+0.7f*(4-i),4.5f);
				m_listTextEquation2 [i].transform.position = new Vector2 (4+0.7f*(4-i),3.3f);
				m_listTextEquation3 [i].transform.position = new Vector2 (4+0.7f*(4-i),1.8f);
				// Alpha 0 hides the answer row while it stays in place.
				m_listTextEquation3 [i].GetComponent<TextMesh> ().color=new Color32 (35, 35, 35, 0);
			}
		}

		/// <summary>
		/// Same layout as EquationAdd, filled with minuend, subtrahend and difference.
		/// </summary>
		private void EquationMul(){
			ExtractNumber (m_listmul1 [m_currentTest], m_listTextEquation1);
			ExtractNumber (m_listmul2 [m_currentTest], m_listTextEquation2);
			ExtractNumber (m_listmulresult [m_currentTest], m_listTextEquation3);

			// Pads both operands' hundredths and tenths slots with 0 where ExtractNumber left them
			// blank, so both show two decimal places; the answer row is not padded.
			if(m_listTextEquation1 [0].GetComponent<TextMesh> ().text==string.Empty){
				m_listTextEquation1 [0].GetComponent<TextMesh> ().text = "0";
			}
			if(m_listTextEquation1 [1].GetComponent<TextMesh> ().text==string.Empty){
				m_listTextEquation1 [1].GetComponent<TextMesh> ().text = "0";
			}
			if(m_listTextEquation2 [0].GetComponent<TextMesh> ().text==string.Empty){
				m_listTextEquation2 [0].GetComponent<TextMesh> ().text = "0";
			}
			if(m_listTextEquation2 [1].GetComponent<TextMesh> ().text==string.Empty){
				m_listTextEquation2 [1].GetComponent<TextMesh> ().text = "0";
			}

			for (int i = 0; i < m_listTextEquation1.Count; i++) {
				m_listTextEquation1 [i].transform.position = new Vector2 (4+0.7f*(4-i),4.5f);
				m_listTextEquation2 [i].transform.position = new Vector2 (4+0.7f*(4-i),3.3f);
				m_listTextEquation3 [i].transform.position = new Vector2 (4+0.7f*(4-i),1.8f);
				m_listTextEquation3 [i].GetComponent<TextMesh> ().color=new Color32 (35, 35, 35, 0);
			}

			// Switches which child of the symbol object renders, showing child 1 instead of child
			// 0.
			m_equationsymbol.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = false;
			m_equationsymbol.transform.GetChild (1).GetComponent<MeshRenderer> ().enabled = true;

		}

		//界面初始化
	private void InitInterface(){
			//根据不同的玩法生成界面
			if (m_currentLevel == 0) {
				EquationAdd();
			} else if (m_currentLevel == 1) {
				EquationMul ();
			} else if (m_currentLevel==2){
				// Level 2 alternates by test index: tests 0, 2 and 4 subtract, and tests 1, 3 and
				// 5 add.
				if(m_currentTest%2==0){
					EquationMul ();
				}else{
					EquationAdd ();
					}
			}
			//根据右侧墨迹体初始化符号位置
			m_equationsymbol.transform.position = new Vector2 (m_listTextEquation2[4].transform.position.x-1 , m_listTextEquation2[4].transform.position.y);
			//直线位置调整
			m_line.transform.position = new Vector2 (m_listTextEquation2 [3].transform.position.x + 0.3f, m_listTextEquation2 [3].transform.position.y - 1.5f);
		}



		//加入UI对象
		protected override void BuildSectionUI()
		{
		p_player.transform.position = new Vector2 (-9.00f, -3.81f);
		p_beaconLeft.transform.position = new Vector2 (-11, 0);
		p_beaconRight.transform.position = new Vector2 (10, 0);
		p_beaconMiddle.transform.localScale = new Vector2 (0.1f,12);
			m_bj = Instantiate(m_bjPrefabs,new Vector2(0,0),Quaternion.identity);
			// The scene object named Background takes the clone's sprite.
			GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;

			m_road = Instantiate(m_roadPrefabs,new Vector2(0,-5.13f),Quaternion.identity);
			// These clones sit off-screen at (100, 100) and serve as templates that InitPillar and
			// InitBead copy.
			m_zero = Instantiate(m_zeroPrefabs,new Vector2(100,100),Quaternion.identity);
			m_text = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.identity);
			m_bead = Instantiate (m_beadPrefabs, new Vector2 (100, 100), Quaternion.identity);
			m_border = Instantiate(m_borderPrefabs,new Vector2(100,100),Quaternion.identity);
			m_ballon = Instantiate(m_ballonPrefabs,new Vector2(100,100),Quaternion.identity);
			m_tree = Instantiate(m_treePrefabs,new Vector2(-3.86f,-4.09f),Quaternion.identity);
			m_piller = Instantiate(m_pillerPrefabs,new Vector2(100,100),Quaternion.identity);
			m_empty = Instantiate(m_emptyPrefabs,new Vector2(100,100),Quaternion.identity);
			m_line = Instantiate(m_linePrefabs,new Vector2(100,100),Quaternion.identity);
			m_equationsymbol= Instantiate(m_equationsymbolPrefabs,new Vector2(100,100),Quaternion.identity);
			m_beadborder= Instantiate(m_beadborderPrefabs,new Vector2(100,100),Quaternion.identity);
			m_delate= Instantiate (m_delatePrefabs, new Vector2 (100, 100), Quaternion.identity);

			//计算本次使用的每个物体的长度
			m_beadlength= m_bead.transform.GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.y;
			// Measured before InitPillar and InitBead, which use both lengths; InitBead needs the
			// pillars placed first, and InitInterface needs the equation texts InitBead creates.
			m_pillerlength=m_piller.GetComponent<SpriteRenderer> ().bounds.size.y;

			//生成柱子
			InitPillar ();

			//生成珠子
			InitBead ();

			//初始化界面
			InitInterface();

			// The border goes 2.5 below the top row's hundredths slot (x 6.8, y 2.0), so
			// InitInterface must already have placed the rows.
			m_border.transform.position = new Vector2 (m_listTextEquation1 [0].transform.position.x, m_listTextEquation1 [0].transform.position.y-2.5f);
		// Only the hundredths column's zero and beads become clickable at the start.
		m_listZero [0].GetComponent<BoxCollider2D> ().enabled = true;
		for (int i = 0; i < m_listBeadHundredthCenti.Count; i++) {
			m_listBeadHundredthCenti [i].GetComponent<BoxCollider2D> ().enabled = true;

		}
		}




		/// <summary>
		/// Clears the correctness flag and hands off to NewTest; m_currentTest is not changed here.
		/// </summary>
		private void RedoCurrentTest()
		{
			m_currentTestIsCorrect = false;
			NewTest ();
		}





	}
