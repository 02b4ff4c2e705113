/*
 * Runs one money place-value exercise: it shows a price in 元 and 角, built from two randomly chosen
 * coin kinds and counts, and the player picks how many coins of each kind make up that price.
 * Start loads the prefabs, draws random picks for every test, then builds the scene;
 * BuildSectionUI clones nine coins per column and MoneyPos stacks them beside a panel. Mouse hover
 * and click, or tap and confirm on tablets, preview a count by highlighting and then commit it for
 * each column. After both columns are committed, SubmitAnswer1 and SubmitAnswer2 fly the required
 * coins out of the robot, Failing1 and Failing2 drop any mismatched coins, and PassY or PassN
 * reports the result through Finish. NewTest destroys and rebuilds the scene, and the fields
 * m_click, m_objNumber1, m_objNumber2 and m_duringAnimation carry state between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// p_assetBundle, p_player, the beacons, p_redo, p_statusBar and p_iOSConfirmButton are used here
/// but declared in SectionManager, from which they are inherited.
/// </summary>
public class GMMoneyPlaceValueManager : SectionManager
{
	
	/// <summary>
	/// Labels instantiated from one text prefab: m_text1, m_text3 and m_text5 sit just under a
	/// robot and show the price; m_text2, m_text4 and m_text6 sit two units above a robot with
	/// their renderer off; m_text7 is only created and destroyed.
	/// </summary>
	private GameObject m_text1;
	private GameObject m_text2;
	private GameObject m_text3;
	private GameObject m_text4;
	private GameObject m_text5;
	private GameObject m_text6;
	private GameObject m_text7;
	private Vector2 m_vec2;
	private GameObject m_back;
	private GameObject m_bd;

	
	/// <summary>
	/// Template groups instantiated off-screen at (100,100). Estract copies their children into
	/// lists, and those children are cloned to build the coin stacks.
	/// </summary>
	private GameObject m_10;
	private GameObject m_010;
	private GameObject m_100;
	private GameObject m_0100;
	private GameObject m_1;
	private GameObject m_01;
	private GameObject m_number;
	private GameObject m_0000;
	/// <summary>
	/// Zero-choice buttons named T111 and T112, placed below the left and right coin columns;
	/// choosing one records a count of 0 for that column.
	/// </summary>
	private GameObject m_0001;
	private GameObject m_0002;
	
	/// <summary>
	/// m_robot0 is the visible robot that the answer coins fly out of; m_robot1 and m_robot2 are
	/// created with their sprites off.
	/// </summary>
	private GameObject m_robot0;
	private GameObject m_robot1;
	private GameObject m_robot2;
	private GameObject m_bj;
	private GameObject m_gameobj;
	private GameObject m_obj;
	private GameObject m_obj2;
	private GameObject m_0;

	/// <summary>
	/// Each holds the last random draw while the per-test lists are filled; 100 is only the value
	/// they start with and the value NewTest resets them to.
	/// </summary>
	private int m_coinIndex0 = 100;
	private int m_coinIndex1 = 100;
	private int m_coinIndex2 = 100;
	private int m_coinCount0 = 100;
	private int m_coinCount1 = 100;
	private int m_coinCount2 = 100;

	private int m_ddd = 100;
	private int m_aa = 100;
	private int m_bb = 100;
	/// <summary>
	/// m_objNumber1 and m_objNumber2 hold the count the player committed for the left and right
	/// column, 0 to 9. SubmitAnswer2, Failing1, Failing2 and PassN compare them with the required
	/// counts.
	/// </summary>
	private int m_objNumber = 0;
	private int m_objNumber1 = 0;
	private int m_objNumber2 = 0;

	private int m_rbNumber = 0;
	private int m_rbNumber1 = 0;
	private int m_rbNumber2 = 0;

	/// <summary>
	/// m_c2 and m_c3 shorten the highlight-clearing loops in the mouse handlers by that many
	/// entries at the end of each column; NewTest resets them to 0.
	/// </summary>
	private int m_c1 = 0;
	private int m_c2 = 0;
	private int m_c3 = 0;

	/// <summary>
	/// One entry per test, filled once in InitGameVariables and indexed by m_currentTest.
	/// m_listCoinNumber picks the right-column coin kind (0 or 1), m_listCoinNumber1 the
	/// left-column kind (0 to 3), and m_listNumber1 and m_listNumber2 the required left and right
	/// counts (0 to 8). Because they are never refilled, a redo shows the same coins and price.
	/// </summary>
	private List<int> m_listCurrent = new List<int>();
	private List<int> m_listCoinNumber = new List<int>();
	private List<int> m_listCoinNumber1 = new List<int>();
	private List<int> m_listCoinNumber2 = new List<int>();
	private List<int> m_listNumber = new List<int>();
	private List<int> m_listNumber1 = new List<int>();
	private List<int> m_listNumber2 = new List<int>();
	
	private List<GameObject> m_listM1 = new List<GameObject>();
	private List<GameObject> m_listM2 = new List<GameObject>();
	private List<GameObject> m_listM3 = new List<GameObject>();
	private List<GameObject> m_list1 = new List<GameObject>();
	private List<GameObject> m_list10 = new List<GameObject>();
	private List<GameObject> m_list100 = new List<GameObject>();
	private List<GameObject> m_list01 = new List<GameObject>();
	private List<GameObject> m_list010 = new List<GameObject>();
	private List<GameObject> m_list0100 = new List<GameObject>();
	/// <summary>
	/// The left column uses m_listCoinComment1 for the selectable coins and m_listCoinComment01 for
	/// labeled copies at the same spots; the right column uses m_listCoinComment2 and
	/// m_listCoinComment02. Each holds nine clones, and index i sits i steps up the stack.
	/// </summary>
	private List<GameObject> m_listCoinComment = new List<GameObject>();
	private List<GameObject> m_listCoinComment1 = new List<GameObject>();
	private List<GameObject> m_listCoinComment2 = new List<GameObject>();
	private List<GameObject> m_listCoinComment00 = new List<GameObject>();
	private List<GameObject> m_listCoinComment01 = new List<GameObject>();
	private List<GameObject> m_listCoinComment02 = new List<GameObject>();
	
	private int m_listLength = 0;
	private int m_listLength1 = 0;
	private int m_listLength2 = 0;
	/// <summary>
	/// Number of tests in the section. Finish divides by it for progress, and the per-test lists
	/// hold this many entries.
	/// </summary>
	private int m_maxTest = 6;
	/// <summary>
	/// Price text built by ChangeCoin111 and shown on m_text1, m_text3 and m_text5.
	/// </summary>
	private string m_strText = null;
	private string m_strText1 = null;
	private string m_strText2 = null;
	private string m_strText3 = null;
	private string m_strText4 = null;
	/// <summary>
	/// Counts the columns committed in the current test; reaching 2 starts the answer check.
	/// </summary>
	private int m_click = 0;

	private bool m_moving;
	
	/// <summary>
	/// Index of the test being shown; only a correct Finish advances it.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set once both columns are committed, so MouseActions ignores all input until NewTest clears
	/// it.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;

	private GameObject m_robot0Prefabs;
	private GameObject m_robot1Prefabs;
	private GameObject m_robot2Prefabs;
	private GameObject m_textPrefabs;
	private GameObject m_0Prefabs;
	private GameObject m_0000Prefabs;
	private GameObject m_backPrefabs;
	private GameObject m_bdPrefabs;

	private GameObject m_10Prefabs;
	private GameObject m_010Prefabs;
	private GameObject m_100Prefabs;
	private GameObject m_0100Prefabs;
	
	private GameObject m_1Prefabs;
	private GameObject m_01Prefabs;
	private GameObject m_bjPrefabs;
	private GameObject m_numberPrefabs;
	private GameObject m_coin3;
	private GameObject m_coin31;


	
	/// <summary>
	/// The order matters. Prefabs must be loaded before InitAllfont changes the text prefab's font.
	/// The font must be set and the per-test lists filled before BuildSectionUI instantiates the
	/// labels and reads entry m_currentTest.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();

		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		InitAllfont();
		BuildSectionUI();

	}
	
	private void Update()
	{
		
	}
	
	/// <summary>
	/// Loads each prefab by asset name from the inherited asset bundle; every later Instantiate
	/// call uses these fields.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_backPrefabs = p_assetBundle.LoadAsset<GameObject>("back");
		
		m_10Prefabs = p_assetBundle.LoadAsset<GameObject>("10");
		m_010Prefabs = p_assetBundle.LoadAsset<GameObject>("010");
		m_100Prefabs = p_assetBundle.LoadAsset<GameObject>("100");
		m_0100Prefabs = p_assetBundle.LoadAsset<GameObject>("0100");
		m_1Prefabs = p_assetBundle.LoadAsset<GameObject>("1");
		m_01Prefabs = p_assetBundle.LoadAsset<GameObject>("01");
		m_bdPrefabs = p_assetBundle.LoadAsset<GameObject>("bd");
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("bj111");
		m_0000Prefabs = p_assetBundle.LoadAsset<GameObject>("0000");
		m_numberPrefabs = p_assetBundle.LoadAsset<GameObject>("number");
		m_0Prefabs = p_assetBundle.LoadAsset<GameObject>("0");
		m_robot0Prefabs = p_assetBundle.LoadAsset<GameObject>("robot0");
		m_robot1Prefabs = p_assetBundle.LoadAsset<GameObject>("robot1");
		m_robot2Prefabs = p_assetBundle.LoadAsset<GameObject>("robot2");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("text");
	}
	
	/// <summary>
	/// Copies the children of four template groups into lists, so a random index from the per-test
	/// lists selects one coin kind. This must run after those groups are instantiated.
	/// </summary>
	private void Estract()
	{
		for(int m = 0;m < m_10.transform.childCount; m++)
		{
			m_list10.Add(m_10.transform.GetChild(m).gameObject);
		}
		for(int m = 0;m < m_1.transform.childCount; m++)
		{
			m_list1.Add(m_1.transform.GetChild(m).gameObject);
		}
		for(int m = 0;m < m_010.transform.childCount; m++)
		{
			m_list010.Add(m_010.transform.GetChild(m).gameObject);
		}
		for(int m = 0;m < m_01.transform.childCount; m++)
		{
			m_list01.Add(m_01.transform.GetChild(m).gameObject);
		}
	}
	/// <summary>
	/// Lays out the two nine-coin columns. Left coins go at the panel x plus 0.3 minus 1.36 and
	/// right coins at plus 2.7 minus 1.36, with coin i at y = -2.7 + 0.7i, so coin 8 ends at 2.9.
	/// Child 0 is turned off on every coin. For the labeled copies all three children are turned
	/// off, so only the selectable stacks show until a count is committed.
	/// </summary>
	private void MoneyPos()
	{
		
		for (int i = 0; i < m_listCoinComment2.Count; i++) 
		{
			m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			// Child z values step by 3 per coin, and child 1 sits one above child 0, so each
			// coin's children get their own depth values.
			m_listCoinComment2[i].transform.GetChild(0).transform.position = new Vector3( m_listCoinComment2[i].transform.GetChild(0).transform.position.x, m_listCoinComment2[i].transform.GetChild(0).transform.position.y,3 * i);
			m_listCoinComment2[i].transform.GetChild(1).transform.position = new Vector3( m_listCoinComment2[i].transform.GetChild(1).transform.position.x, m_listCoinComment2[i].transform.GetChild(1).transform.position.y,3 * i + 1);
			
			m_listCoinComment2[i].transform.position = new Vector3(m_bd.transform.position.x + 2.7f - 1.36f ,-2.7f + i * 0.7f, 0.5f * i);
			
		}
		
		for (int i = 0; i < m_listCoinComment1.Count; i++) 
		{
			m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_listCoinComment1[i].transform.GetChild(0).transform.position = new Vector3( m_listCoinComment1[i].transform.GetChild(0).transform.position.x, m_listCoinComment1[i].transform.GetChild(0).transform.position.y, 3 * i);
			m_listCoinComment1[i].transform.GetChild(1).transform.position = new Vector3( m_listCoinComment1[i].transform.GetChild(1).transform.position.x, m_listCoinComment1[i].transform.GetChild(1).transform.position.y, 3 * i + 1);
			m_listCoinComment1[i].transform.position = new Vector3(m_bd.transform.position.x + 0.3f- 1.36f ,-2.7f + i * 0.7f, 0.5f * i);
		}
		
		for (int i = 0; i < m_listCoinComment02.Count; i++) 
		{
			// For the labeled copies, the text child 2 gets the lowest z of the three children on
			// each coin.
			m_listCoinComment02[i].transform.GetChild(0).transform.position = new Vector3( m_listCoinComment02[i].transform.GetChild(0).transform.position.x, m_listCoinComment02[i].transform.GetChild(0).transform.position.y, 3 * i + 1);
			m_listCoinComment02[i].transform.GetChild(1).transform.position = new Vector3( m_listCoinComment02[i].transform.GetChild(1).transform.position.x, m_listCoinComment02[i].transform.GetChild(1).transform.position.y, 3 * i + 2);
			m_listCoinComment02[i].transform.GetChild(2).transform.position = new Vector3( m_listCoinComment02[i].transform.GetChild(2).transform.position.x, m_listCoinComment02[i].transform.GetChild(2).transform.position.y , 3 * i);
			m_listCoinComment02[i].transform.position = new Vector2(m_bd.transform.position.x + 2.7f - 1.36f ,-2.7f + i * 0.7f);
			m_listCoinComment02[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_listCoinComment02[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			m_listCoinComment02[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
		}
		
		for (int i = 0; i < m_listCoinComment01.Count; i++) 
		{
			m_listCoinComment01[i].transform.GetChild(0).transform.position = new Vector3( m_listCoinComment01[i].transform.GetChild(0).transform.position.x, m_listCoinComment01[i].transform.GetChild(0).transform.position.y, 3 * i + 1);
			m_listCoinComment01[i].transform.GetChild(1).transform.position = new Vector3( m_listCoinComment01[i].transform.GetChild(1).transform.position.x, m_listCoinComment01[i].transform.GetChild(1).transform.position.y, 3 * i + 2);
			m_listCoinComment01[i].transform.GetChild(2).transform.position = new Vector3( m_listCoinComment01[i].transform.GetChild(2).transform.position.x, m_listCoinComment01[i].transform.GetChild(2).transform.position.y, 3 * i);
			m_listCoinComment01[i].transform.position = new Vector2(m_bd.transform.position.x + 0.3f - 1.36f ,-2.7f + i * 0.7f);
			m_listCoinComment01[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_listCoinComment01[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			m_listCoinComment01[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
		}
		
	}
	/// <summary>
	/// Reads the current level, places the player, then draws one random set of picks per test.
	/// Unity's integer Random.Range excludes its upper bound, so Range(0,2) gives 0 or 1 and
	/// Range(0,9) gives 0 to 8.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		p_player.transform.position = new Vector2(-3.72f, 7.99f);
		
		for (int i = 0; i < m_maxTest; i++) 
		{
			m_listCurrent.Add(i);
			
			m_coinIndex0 = Random.Range(0,2);
			m_listCoinNumber.Add(m_coinIndex0);
			
			m_coinIndex1 = Random.Range(0,4);
			m_listCoinNumber1.Add(m_coinIndex1);
			
			m_coinIndex2 = Random.Range(0,2);
			m_listCoinNumber2.Add(m_coinIndex2);
			
			m_coinCount0 = Random.Range(0,9);
			m_listNumber.Add(m_coinCount0);
			
			m_coinCount1 = Random.Range(0,9);
			m_listNumber1.Add(m_coinCount1);
			
			m_coinCount2 = Random.Range(0,9);
			m_listNumber2.Add(m_coinCount2);

		}
	}
	
	/// <summary>
	/// Builds the whole scene for test m_currentTest. It relies on that index being below
	/// m_maxTest, because it indexes the per-test lists. NewTest calls it again after destroying
	/// everything it created.
	/// </summary>
	protected override void BuildSectionUI()
	{
		
		p_beaconLeft.transform.position = new Vector2 (-12, 0);
		//背景
		m_back = Instantiate(m_backPrefabs,new Vector2(0,0),Quaternion.Euler(0,0,0));
		//题目

		m_bj = Instantiate(m_bjPrefabs,new Vector2(0,6),Quaternion.Euler(0,0,0));
		// Sorting order 50 draws the question board above the coins, which later use orders 11 and
		// 12.
		m_bj.GetComponent<SpriteRenderer>().sortingOrder = 50;		

		//设置隐藏面板
		m_number = Instantiate(m_numberPrefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		// Templates and the count label start far off-screen at (100,100) and move into view only
		// when used.
		m_10 = Instantiate(m_10Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_010 = Instantiate(m_010Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_100 = Instantiate(m_100Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_0100 = Instantiate(m_0100Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_1 = Instantiate(m_1Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_01 = Instantiate(m_01Prefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		
		// The panel's x is the base for every column position in MoneyPos and for the zero
		// buttons.
		m_bd = Instantiate(m_bdPrefabs,new Vector2(5.36f,0),Quaternion.Euler(0,0,0));
		m_bd.transform.localScale = new Vector2(0.65f, 1);
		
		m_0 = Instantiate(m_0Prefabs,new Vector2(0,0),Quaternion.Euler(0,0,0));
		
		// A y of -3.85 puts the zero button just below coin 0 at -2.7. The mouse handlers match
		// the names T111 and T112 exactly, and their first three characters give the T11 prefix.
		m_0001 = Instantiate(m_0000Prefabs,new Vector2(m_bd.transform.position.x + 0.3f- 1.36f ,-3.85f),Quaternion.Euler(0,0,0));
		m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		m_0001.name = "T111";
		m_0002 = Instantiate(m_0000Prefabs,new Vector2(m_bd.transform.position.x + 2.7f- 1.36f ,-3.85f),Quaternion.Euler(0,0,0));
		m_0002.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		m_0002.name = "T112";
		
		
		//提取元素
		Estract();
		
		
		//创建机器人
		m_robot0 = Instantiate(m_robot0Prefabs,new Vector2(-6f,-2.6f),Quaternion.Euler(0,0,0));
		// All three robots start at the same point; m_robot0's position is also where
		// SubmitAnswer1 and SubmitAnswer2 launch coins from.
		m_robot1 = Instantiate(m_robot1Prefabs,new Vector2(-6f,-2.6f),Quaternion.Euler(0,0,0));
		m_robot2 = Instantiate(m_robot2Prefabs,new Vector2(-6f,-2.6f),Quaternion.Euler(0,0,0));
		
		//创建文本框
		m_text1 = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_text2 = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_text3 = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_text4 = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_text5 = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_text6 = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		m_text7 = Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.Euler(0,0,0));
		
		// Parenting the labels to the robots makes them follow the robots when they move.
		m_text1.transform.parent = m_robot0.transform;
		
		m_text2.transform.position = new Vector2(m_robot0.transform.position.x, m_robot0.transform.position.y + 2);
		m_text2.transform.parent = m_robot0.transform;
		m_text2.GetComponent<MeshRenderer>().enabled = false;
		
		m_text3.transform.parent = m_robot1.transform;
		
		m_text4.transform.position = new Vector2(m_robot1.transform.position.x, m_robot1.transform.position.y + 2);
		m_text4.transform.parent = m_robot1.transform;
		m_text4.GetComponent<MeshRenderer>().enabled = false;
		
		m_text5.transform.parent = m_robot2.transform;
		
		m_text6.transform.position = new Vector2(m_robot2.transform.position.x, m_robot2.transform.position.y + 2);
		m_text6.transform.parent = m_robot2.transform;
		m_text6.GetComponent<MeshRenderer>().enabled = false;
		
		// Only m_robot0 stays visible, and its collider is turned off.
		m_robot0.GetComponent<BoxCollider2D>().enabled = false;
		m_robot1.GetComponent<SpriteRenderer>().enabled = false;
		m_robot2.GetComponent<SpriteRenderer>().enabled = false;
		m_text3.GetComponent<MeshRenderer>().enabled = false;
		m_text5.GetComponent<MeshRenderer>().enabled = false;
		
		
		
		m_text1.transform.position = new Vector2(m_robot0.transform.position.x, m_robot0.transform.position.y - 0.4f);
		m_text1.GetComponent<TextMesh>().fontSize = 40;
		m_text2.GetComponent<TextMesh>().fontSize = 30;
		
		m_text3.transform.position = new Vector2(m_robot1.transform.position.x, m_robot1.transform.position.y - 0.4f);
		m_text3.GetComponent<TextMesh>().fontSize = 40;
		m_text4.GetComponent<TextMesh>().fontSize = 30;
		
		
		m_text5.transform.position = new Vector2(m_robot2.transform.position.x, m_robot2.transform.position.y - 0.4f);
		m_text5.GetComponent<TextMesh>().fontSize = 40;
		m_text5.GetComponent<TextMesh>().fontSize = 30;
		
		
		// Creates nine clones per list. Clone i is named its template name plus i, so with a
		// three-character template name the fourth character is the single digit 0 to 8 that the
		// mouse handlers read as the stack position.
		for (int i = 0; i < 9; i++) 
		{
			
			
			GameObject m_coin3 = Instantiate(m_list10[m_listCoinNumber1[m_currentTest]].gameObject);
			m_coin3.name = m_list10[m_listCoinNumber1[m_currentTest]].name.ToString() + i;
			m_listCoinComment1.Add(m_coin3);
			
			GameObject m_coin31 = Instantiate(m_list1[m_listCoinNumber[m_currentTest]].gameObject);
			m_coin31.name = m_list1[m_listCoinNumber[m_currentTest]].name.ToString() + i;
			m_listCoinComment2.Add(m_coin31);
			
			GameObject m_coin32 = Instantiate(m_list010[m_listCoinNumber1[m_currentTest]].gameObject);
			// The first three characters of the template name are read as a value in 角 and shown
			// as 元 and 角; for example 15 becomes 1元5角. int.Parse throws if those characters are
			// not digits.
			int valueInJiao1 = int.Parse(m_list010[m_listCoinNumber1[m_currentTest]].name.Substring(0,3));
			int yuan1 = valueInJiao1/10;
			int jiao1 = valueInJiao1 - 10 * yuan1;
			m_coin32.transform.GetChild(2).GetComponent<TextMesh>().text = yuan1.ToString() + "元" + jiao1.ToString() + "角";
			m_listCoinComment01.Add(m_coin32);
			
			GameObject m_coin33 = Instantiate(m_list01[m_listCoinNumber[m_currentTest]].gameObject);
			int valueInJiao2 = int.Parse(m_list01[m_listCoinNumber[m_currentTest]].name.Substring(0,3));
			int yuan2 = valueInJiao2/10;
			int jiao2 = valueInJiao2 - 10 * yuan2;
			m_coin33.transform.GetChild(2).GetComponent<TextMesh>().text = yuan2.ToString() + "元" + jiao2.ToString() + "角";
			m_listCoinComment02.Add(m_coin33);
			
			
		}
		// MoneyPos must run after the loop has filled all four lists. The price uses coin 0 of
		// each column, which shares its name prefix with the rest, and the result goes to all
		// three price labels.
		MoneyPos();
		ChangeCoin111(m_listCoinComment1[0], m_listCoinComment2[0]);
		m_text1.GetComponent<TextMesh>().text = m_strText;
		m_text3.GetComponent<TextMesh>().text = m_strText;
		m_text5.GetComponent<TextMesh>().text = m_strText;
		
	}
	
	
	/// <summary>
	/// Computes the target price in 角 from the two coin kinds and the required counts. For example,
	/// values 10 and 1 with counts 3 and 4 give 34, shown as 3元4角.
	/// </summary>
	private void ChangeCoin111(GameObject obj1,GameObject obj2)
	{
		int priceInJiao = int.Parse (obj1.name.Substring(0,3)) * m_listNumber1[m_currentTest] + 
			int.Parse (obj2.name.Substring(0,3)) * m_listNumber2[m_currentTest] ;
		// yuan is the whole 元 and jiao the leftover 角. Integer division keeps jiao within 0 to 9.
		int yuan = priceInJiao/10;
		int jiao = priceInJiao - 10 * yuan;
		m_strText = yuan.ToString() + "元" + jiao.ToString() + "角";
	}
	
	/// <summary>
	/// Converts one coin's three-character name prefix to 元 and 角 the same way BuildSectionUI
	/// builds the labels.
	/// </summary>
	private void ChangeCoin(GameObject obj , string str)
	{
		int valueInJiao = int.Parse (obj.name.Substring(0,3));
		int yuan = valueInJiao/10;
		int jiao = valueInJiao - 10 * yuan;
		str = yuan.ToString() + "元" + jiao.ToString() + "角";
	}
	
	/// <summary>
	/// Clears the result flag and rebuilds the current test. m_currentTest is unchanged, so the
	/// same picks come back.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	
	/// <summary>
	/// 重写iOS
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	private void iOSMouseActions(GameObject sender,string eventString)
	{
		// Tablet version: enter or down only previews a choice and shows the confirm button. The
		// choice held in m_obj2 is committed when p_iOSConfirmButton gets a down event.
		string target;
		target = sender.name.Substring (0,3);
		// Names starting with 100, 010 or 001 are coin clones. The column is found by comparing
		// this prefix with coin 0 of each column, and the left column is checked first.
		if (target == "100"|| target == "010" || target == "001") 
		{
			if (eventString == "enter"||eventString == "down") 
			{
				m_obj = sender ;
				ChangeiOSConfirmButton(true);
				target = m_obj.name.Substring(3,1);
				// Clears earlier highlights in both columns before drawing the new preview.
				for(int i = 0; i < m_listCoinComment1.Count - m_c2 ; i++)
				{
					m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
				for(int i = 0; i < m_listCoinComment2.Count - m_c3 ; i++)
				{
					m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}				
				m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				m_0002.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				
				// The count label sits 1.2 left of the coin and shows the position plus one.
				// Touching the coin at position 4 previews 5 coins and highlights positions 0 to
				// 4.
				m_number.transform.position = new Vector2(m_obj.transform.position.x - 1.2f,m_obj.transform.position.y + 0.2f);
				int number = int.Parse(target) + 1;
				m_number.transform.GetChild(1).GetComponent<TextMesh>().text = number.ToString ();
				if(m_obj.name.Substring (0,3) == m_listCoinComment1[0].name.Substring (0,3))
				{
					
					m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					for(int i = 0 ; i <= int.Parse(target) ; i++)
					{
						m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					}
				}
				else if(m_obj.name.Substring (0,3) == m_listCoinComment2[0].name.Substring (0,3))
				{
					m_0002.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					for(int i = 0 ; i <= int.Parse(target) ; i++)
					{
						m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					}
				}
				// Remembers the previewed coin so the confirm button knows what to commit.
				m_obj2 = m_obj;
			}
		}
		else if(target == "T11")
		{
			if (eventString == "enter"||eventString == "down") 
			{
				m_obj = sender ;
				ChangeiOSConfirmButton(true);
				for(int i = 0; i < m_listCoinComment1.Count - m_c2 ; i++)
				{
					m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
				for(int i = 0; i < m_listCoinComment2.Count - m_c3 ; i++)
				{
					m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
				
				m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				m_0002.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				
				// Previewing a zero button clears the highlights on all nine coins of its column.
				if (m_obj.name == "T111") 
				{
					for(int i = 0; i < m_listCoinComment1.Count; i++)
					{
						m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					}
					
				}
				else if (m_obj.name == "T112") 
				{
					for(int i = 0; i < m_listCoinComment2.Count; i++)
					{
						m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					}	
				}
				
				m_number.transform.position = new Vector2(m_obj.transform.position.x - 1.2f,m_obj.transform.position.y + 0.2f);
				m_number.transform.GetChild(1).GetComponent<TextMesh>().text = "0";
				
				// Highlights the zero button itself while the count label shows 0.
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				
				m_obj2 = m_obj;
			}
		}
		// Commits the last previewed choice; m_obj2 must already be set by an earlier tap.
		if (sender == p_iOSConfirmButton) 
		{
			target  = m_obj2.name.Substring (0,3);
			if (eventString == "down") 
			{
				
				ChangeiOSConfirmButton(false);
				
				if (target == "100"|| target == "010" || target == "001") 
				{
					// A coin commit records the count and removes the column's zero button. It
					// shows the labeled copies for positions 0 up to the chosen one, then moves
					// the selectable coins off-screen with their colliders off, so the column
					// cannot be picked again.
					m_click++;
					target = m_obj2.name.Substring(3,1);
					m_number.transform.position = new Vector2(-100f,-100f);
					if(m_obj2.name.Substring (0,3) == m_listCoinComment1[0].name.Substring (0,3))
					{
						m_objNumber1 = int.Parse(target) + 1;
						
						m_0001.transform.position = new Vector2(-100f,-100f);
						
						for(int i = 0 ; i <= int.Parse(target) ; i++)
						{
							m_listCoinComment01[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
							m_listCoinComment01[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
							m_listCoinComment01[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
						}
						for(int i = 0; i < m_listCoinComment1.Count ; i++)
						{
							m_listCoinComment1[i].GetComponent<BoxCollider2D>().enabled = false;
							m_listCoinComment1[i].transform.position = new Vector2(-100f,-100f);
						}
					}
					else if(m_obj2.name.Substring (0,3) == m_listCoinComment2[0].name.Substring (0,3))
					{
						m_objNumber2 = int.Parse(target) + 1;
						m_0002.transform.position = new Vector2(-100f,-100f);
						for(int i = 0 ; i <= int.Parse(target) ; i++)
						{
							m_listCoinComment02[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
							m_listCoinComment02[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
							m_listCoinComment02[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
						}
						for(int i = 0; i < m_listCoinComment2.Count ; i++)
						{
							m_listCoinComment2[i].GetComponent<BoxCollider2D>().enabled = false;
							m_listCoinComment2[i].transform.position = new Vector2(-100f,-100f);
						}
					}
					// With both columns committed, input is blocked and the check starts after 0.2
					// s.
					if (m_click == 2) 
					{
						m_duringAnimation = true;
						Invoke("SubmitAnswer1",0.2f);
					}
					
				}
				else if(target == "T11")
				{
					// A zero commit records 0 for that column and shows no labeled copies.
					m_click++;
					m_number.transform.position = new Vector2(100f,100f);
					
					if (m_obj2.name == "T111") 
					{
						m_objNumber1 = 0;
						m_0001.transform.position = new Vector2(-100f,-100f);
						for(int i = 0; i < m_listCoinComment1.Count ; i++)
						{
							m_listCoinComment1[i].GetComponent<BoxCollider2D>().enabled = false;
							m_listCoinComment1[i].transform.position = new Vector2(-100f,-100f);
						}
					}
					else if (m_obj2.name == "T112") 
					{
						m_objNumber2 = 0;
						m_0002.transform.position = new Vector2(-100f,-100f);
						for(int i = 0; i < m_listCoinComment2.Count ; i++)
						{
							m_listCoinComment2[i].GetComponent<BoxCollider2D>().enabled = false;
							m_listCoinComment2[i].transform.position = new Vector2(-100f,-100f);
						}
					}
					
					if (m_click == 2) 
					{
						m_duringAnimation = true;
						// Unlike a coin commit, this starts the check at once, with no 0.2 s
						// delay.
						SubmitAnswer1();
					}
					
				}
				
				
			}
		}
		
		
		
		
	}
	/// <summary>
	/// Shared input entry point. It ignores events during the answer animation, while blocked, or
	/// while m_moving is set, and handles redo. It skips status-bar items, then sends tablets to
	/// iOSMouseActions and handles hover and click directly otherwise.
	/// </summary>
	protected override void MouseActions(GameObject sender,string eventString)
	{
		if (m_duringAnimation) 
		{
			return;
		}
		base.MouseActions(sender,eventString);
		
		if(p_blocked)
		{//return如果没有block住，继续跑下面的动作，如果block在block()和unblock()之间。return；然后停在这里
			return;
		}
		
		if(m_moving)
		{
			return;
		}

		// Redo rebuilds the test and hides the confirm button.
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}

		// Events on status-bar children stop here, after the base class has already seen them.
		if(sender.transform.parent == p_statusBar.transform)
			return;

		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
			
		}
		else
		{
		string target;
		target = sender.name.Substring (0,3);
		if (target == "100"|| target == "010" || target == "001") 
		{
			// Hover previews a count the same way as the tablet path.
			if (eventString == "enter") 
			{
				m_obj = sender ;
				
				target = m_obj.name.Substring(3,1);
				for(int i = 0; i < m_listCoinComment1.Count - m_c2; i++)
				{
					m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
				for(int i = 0; i < m_listCoinComment2.Count- m_c3 ; i++)
				{
					m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
				m_number.transform.position = new Vector2(m_obj.transform.position.x - 1.2f,m_obj.transform.position.y + 0.2f);
				int number = int.Parse(target) + 1;
				m_number.transform.GetChild(1).GetComponent<TextMesh>().text = number.ToString ();
				if(m_obj.name.Substring (0,3) == m_listCoinComment1[0].name.Substring (0,3))
				{
					
					m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					for(int i = 0 ; i <= int.Parse(target) ; i++)
					{
						m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					}
				}
				else if(m_obj.name.Substring (0,3) == m_listCoinComment2[0].name.Substring (0,3))
				{
					
					m_0002.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					for(int i = 0 ; i <= int.Parse(target) ; i++)
					{
						m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					}
				}
				m_obj2 = m_obj;
			}
			// A click commits the clicked coin's position directly, with no confirm step.
			if (eventString == "down") 
			{
				m_obj2 = sender;
				m_click++;
				target = m_obj2.name.Substring(3,1);
				m_number.transform.position = new Vector2(-100f,-100f);
				if(m_obj2.name.Substring (0,3) == m_listCoinComment1[0].name.Substring (0,3))
				{
					m_objNumber1 = int.Parse(target) + 1;
					
					m_0001.transform.position = new Vector2(-100f,-100f);
					
					for(int i = 0 ; i <= int.Parse(target) ; i++)
					{
						m_listCoinComment01[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listCoinComment01[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						m_listCoinComment01[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
					}
					for(int i = 0; i < m_listCoinComment1.Count ; i++)
					{
						m_listCoinComment1[i].GetComponent<BoxCollider2D>().enabled = false;
						m_listCoinComment1[i].transform.position = new Vector2(-100f,-100f);
					}
				}
				else if(m_obj2.name.Substring (0,3) == m_listCoinComment2[0].name.Substring (0,3))
				{
					m_objNumber2 = int.Parse(target) + 1;
					
					m_0002.transform.position = new Vector2(-100f,-100f);
					for(int i = 0 ; i <= int.Parse(target) ; i++)
					{
						m_listCoinComment02[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listCoinComment02[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						m_listCoinComment02[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
					}
					for(int i = 0; i < m_listCoinComment2.Count ; i++)
					{
						m_listCoinComment2[i].GetComponent<BoxCollider2D>().enabled = false;
						m_listCoinComment2[i].transform.position = new Vector2(-100f,-100f);
					}
				}
				if (m_click == 2) 
				{
					m_duringAnimation = true;
					Invoke("SubmitAnswer1",0.2f);
				}
			}
			// Leaving a coin clears every highlight in both columns and sends the count label
			// away.
			if (eventString == "exit") 
			{
				for(int i = 0; i < m_listCoinComment1.Count ; i++)
				{
					m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
				for(int i = 0; i < m_listCoinComment2.Count ; i++)
				{
					m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
				m_number.transform.position = new Vector2(-100f,-100f);
			}
			StartAnimation();
		}
		else if(target == "T11")
		{
			// Any event over a zero button first clears both zero-button highlights.
			m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_0002.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			
			if (eventString == "enter") 
			{
				m_obj = sender ;
				
				m_number.transform.position = new Vector2(m_obj.transform.position.x - 1.2f,m_obj.transform.position.y + 0.2f);
				m_number.transform.GetChild(1).GetComponent<TextMesh>().text = "0";
				
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				
				m_obj2 = m_obj;
			}
			// Uses m_obj2 from the earlier hover rather than the sender to decide which column
			// gets 0.
			if (eventString == "down") 
			{
				m_click++;
				m_number.transform.position = new Vector2(100f,100f);
				
				if (m_obj2.name == "T111") 
				{
					m_objNumber1 = 0;
					m_0001.transform.position = new Vector2(-100f,-100f);
					for(int i = 0; i < m_listCoinComment1.Count ; i++)
					{
						m_listCoinComment1[i].GetComponent<BoxCollider2D>().enabled = false;
						m_listCoinComment1[i].transform.position = new Vector2(-100f,-100f);
					}
				}
				else if (m_obj2.name == "T112") 
				{
					m_objNumber2 = 0;
					m_0002.transform.position = new Vector2(-100f,-100f);
					for(int i = 0; i < m_listCoinComment2.Count ; i++)
					{
						m_listCoinComment2[i].GetComponent<BoxCollider2D>().enabled = false;
						m_listCoinComment2[i].transform.position = new Vector2(-100f,-100f);
					}
				}
				
				if (m_click == 2) 
				{
					m_duringAnimation = true;
					SubmitAnswer1();
				}
				
			}
			// Leaving a zero button turns off its highlight and moves the count label off-screen.
			if (eventString == "exit") 
			{
				
				m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				
				m_number.transform.position = new Vector2(100f,100f);
			}
		}
		
		}
	}
	
	/// <summary>
	/// Shows the left column's mismatch by moving surplus coins to 2 units below coin 0 of the
	/// labeled column. If the player chose 5 but 3 were required, labeled copies 3 and 4 drop. If 5
	/// were required and 3 chosen, the flown-in coins 3 and 4 drop. Equal counts move nothing.
	/// </summary>
	private void Failing1()
	{
		m_ddd = 2;
		if(m_listNumber1[m_currentTest] < m_objNumber1)
		{
			for(int i = m_listNumber1[m_currentTest] ; i < m_objNumber1 ;i++)
			{
				iTween.MoveTo(m_listCoinComment01[i].gameObject,iTween.Hash("x", m_listCoinComment01[0].transform.position.x,"y", m_listCoinComment01[0].transform.position.y-2, "speed", 4));
			}
		}
		else if(m_listNumber1[m_currentTest] > m_objNumber1)
		{
			for(int i = m_objNumber1  ; i < m_listNumber1[m_currentTest] ;i++)
			{
				iTween.MoveTo(m_listCoinComment1[i].gameObject,iTween.Hash("x", m_listCoinComment01[0].transform.position.x,"y", m_listCoinComment01[0].transform.position.y-2, "speed", 4));
			}
		}
	}
	
	/// <summary>
	/// Same as Failing1 for the right column, using m_listNumber2 and m_objNumber2.
	/// </summary>
	private void Failing2()
	{
		m_ddd = 3;
		if(m_listNumber2[m_currentTest] < m_objNumber2)
		{
			for(int i = m_listNumber2[m_currentTest] ; i < m_objNumber2 ;i++)
			{
				iTween.MoveTo(m_listCoinComment02[i].gameObject,iTween.Hash("x", m_listCoinComment02[0].transform.position.x,"y", m_listCoinComment02[0].transform.position.y-2, "speed", 4));
			}
		}
		else if(m_listNumber2[m_currentTest] > m_objNumber2)
		{
			for(int i = m_objNumber2  ; i < m_listNumber2[m_currentTest] ;i++)
			{
				iTween.MoveTo(m_listCoinComment2[i].gameObject,iTween.Hash("x", m_listCoinComment02[0].transform.position.x,"y", m_listCoinComment02[0].transform.position.y-2, "speed", 4));
			}
		}
	}
	
	
	/// <summary>
	/// Flies the required number of left coins from above m_robot0 into the labeled spots. Coin i
	/// starts at robot y + 2.76 + 0.7i and moves at speed 4 to copy i's position. Their child 0 is
	/// turned on and both children get sorting order 11.
	/// </summary>
	private void SubmitAnswer1()
	{
		for (int i = 0; i < m_listNumber1[m_currentTest]; i++) 
		{
			m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 11;
			m_listCoinComment1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 11;
			m_listCoinComment1[i].transform.position = new Vector3(m_robot0.transform.position.x,m_robot0.transform.position.y + 2.76f + i * 0.7f,0.5f * i);
			iTween.MoveTo(m_listCoinComment1[i].gameObject,iTween.Hash("x", m_listCoinComment01[i].transform.position.x,"y", m_listCoinComment01[i].transform.position.y, "speed", 4));
		}
		// With nothing to fly, the right column starts at once; otherwise it waits 1.5 s for these
		// moves.
		if (m_listNumber1[m_currentTest] == 0) 
		{
			SubmitAnswer2();
			
		}
		else
		{
			Invoke("SubmitAnswer2",1.5f);
		}
		
	}
	
	/// <summary>
	/// Runs the left-column mismatch step, then flies the right coins in at sorting order 12, drawn
	/// above the left ones.
	/// </summary>
	private void SubmitAnswer2()
	{
		Failing1();
		for (int i = 0; i < m_listNumber2[m_currentTest]; i++) 
		{
			m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 12;
			m_listCoinComment2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 12;
			m_listCoinComment2[i].transform.position = new Vector3(m_robot0.transform.position.x,m_robot0.transform.position.y + 2.76f + i * 0.7f,0.5f * i);
			iTween.MoveTo(m_listCoinComment2[i].gameObject,iTween.Hash("x", m_listCoinComment02[i].transform.position.x,"y", m_listCoinComment02[i].transform.position.y, "speed", 4));
		}
		// A pass needs both counts to match exactly. Otherwise Failing2 runs at 2 s and PassN at 3
		// s, after its drops have begun.
		if (m_listNumber2[m_currentTest] == m_objNumber2 && m_listNumber1[m_currentTest] == m_objNumber1) 
		{
			Invoke("PassY",2f);
		}
		else
		{
			Invoke("Failing2",2f);
			Invoke("PassN",3f);
		}
	}
	
	/// <summary>
	/// Hides the robot by moving it to (100,100), brings the player to the front at sorting order
	/// 50, and reports success.
	/// </summary>
	private void PassY()
	{
		m_robot0.transform.position = new Vector2(100,100);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 50;
		p_player.transform.position = new Vector2(-8.62f,-3.87f);
		m_currentTestIsCorrect = true;
		Finish();
	}
	/// <summary>
	/// Points p_beaconMiddle 1 left of and 2 below coin 0 of the wrong labeled column. The right
	/// column is chosen only when the left count is correct, so if both are wrong the left one is
	/// marked.
	/// </summary>
	private void PassN()
	{
		if (m_listNumber2[m_currentTest] != m_objNumber2 && m_listNumber1[m_currentTest] == m_objNumber1) 
		{
			p_beaconMiddle.transform.position = new Vector2(m_listCoinComment02[0].transform.position.x-1, m_listCoinComment02[0].transform.position.y- 2 );
		}
		else if(m_listNumber1[m_currentTest] != m_objNumber1 )
		{
			p_beaconMiddle.transform.position = new Vector2(m_listCoinComment01[0].transform.position.x-1, m_listCoinComment01[0].transform.position.y- 2 );
		}
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 50;
		p_player.transform.position = new Vector2(-8.62f,-3.87f);
		m_currentTestIsCorrect = false;
		Finish();
	}
	/// <summary>
	/// Sets the default Chinese font and its material on the text prefab, so every label
	/// instantiated afterwards uses them.
	/// </summary>
	private void InitAllfont()
	{
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		
	}

	/// <summary>
	/// Tears down every object BuildSectionUI created and resets the per-test counters and flags.
	/// It then builds the scene again for m_currentTest and hides the confirm button. Unity's
	/// Destroy takes effect at the end of the frame, while the new objects are created at once.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_robot0);
		Destroy(m_robot1);
		Destroy(m_robot2);
		Destroy(m_text1);
		Destroy(m_text2);
		Destroy(m_text3);
		Destroy(m_text4);
		Destroy(m_text5);
		Destroy(m_text6);
		Destroy(m_text7);
		Destroy(m_0001);
		Destroy(m_0002);
		Destroy(m_bj);
		
		Destroy(m_0);
		Destroy(m_back);
		Destroy(m_bd);
		Destroy(m_number);
		Destroy(m_1);
		Destroy(m_10);
		Destroy(m_100);
		Destroy(m_01);
		Destroy(m_010);
		Destroy(m_0100);


		
		// Each list is emptied after its objects are destroyed, so BuildSectionUI and Estract
		// refill it from empty.
		DesstroyList(m_listCoinComment);
		DesstroyList(m_listCoinComment1);
		DesstroyList(m_listCoinComment2);
		DesstroyList(m_listCoinComment00);
		DesstroyList(m_listCoinComment01);
		DesstroyList(m_listCoinComment02);
		DesstroyList(m_list1);
		DesstroyList(m_list10);
		DesstroyList(m_list100);
		DesstroyList(m_list01);
		DesstroyList(m_list010);
		DesstroyList(m_list0100);
		DesstroyList(m_listM1);
		DesstroyList(m_listM2);
		DesstroyList(m_listM3);
		
		m_moving = false;
		m_duringAnimation = false;
		m_click = 0;
		m_coinIndex0 = 100;
		m_coinIndex1 = 100;
		m_coinIndex2 = 100;
		m_coinCount0 = 100;
		m_coinCount1 = 100;
		m_coinCount2 = 100;

		m_ddd = 100;
		m_aa = 100;
		m_bb = 100;
		
		m_rbNumber = 0;
		m_rbNumber1 = 0;
		m_rbNumber2 = 0;

		m_c1 = 0;
		m_c2 = 0;
		m_c3 = 0;

		m_listLength = 0;
		m_listLength1 = 0;
		m_listLength2 = 0;
		m_strText = null;
		m_strText1 = null;
		m_strText2 = null;
		m_strText3 = null;
		m_click = 0;
		
		
		
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}
	
	/// <summary>
	/// Destroys every object in the list, then clears the list; an empty list is left as it is.
	/// </summary>
	private void DesstroyList(List <GameObject> list)
	{
		for(int i = 0; i < list.Count ; i++ )
		{
			Destroy(list[i]);
		}
		list.Clear();
	}
	
	
	
	
	/// <summary>
	/// Forwards to the base class; Finish calls this on a wrong answer.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	private void StartAnimation()
	{
		
	}
	
	/// <summary>
	/// On success, advances the test and reports progress as a fraction; after the third correct
	/// test that is 3 / 6 = 0.5. On failure the test index is left as it is.
	/// </summary>
	private void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			float percentComplete = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentComplete);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}
	
	/// <summary>
	/// Reports success through PassY after 1 s.
	/// </summary>
	private void RobotMove1()
	{
		Invoke("PassY",1f);
	}
	/// <summary>
	/// Reports failure like PassN, but places the player at y -2.88 and moves no beacon.
	/// </summary>
	private void PassN3()
	{
		p_player.transform.position = new Vector2(-8.62f,-2.88f);
		m_currentTestIsCorrect = false;
		Finish();
	}
}
