/*
 * Runs a money-counting exercise in which three robots must each be paid a target amount in yuan
 * and jiao from three rows of ten coins or notes. InitGameVariables draws the denominations, a
 * multiplier and a shop item for all six questions at once. BuildSectionUI then builds the scene
 * for the question at m_currentTest and derives the shared target text in ChangeCoin111. A pick
 * runs FbCP and then one of three timed tween chains that add money to robot RR100, RR101 or
 * RR102; m_click decides which robot receives the pick and which one is checked next. Any mismatch
 * ends in PassN, the third match in PassY, and both call Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Overrides the SectionManager hooks for loading assets, drawing questions, building the scene,
/// rebuilding on retry and routing input. Fields starting with p_, such as p_assetBundle, p_player
/// and the beacons, come from the base class.
/// </summary>
public class TollBridgeManager : SectionManager
{
	private GameObject m_1FenCoin;
	private GameObject m_2FenCoin;
	private GameObject m_5FenCoin;
	
	/// <summary>
	/// Template instances of the jiao and yuan coin prefabs, renamed so that their names encode
	/// value. Row pieces are cloned from them through m_listCoin and m_listCoin1, while the
	/// templates themselves stay parked off screen at (100,100).
	/// </summary>
	private GameObject m_1JiaoCoin;
	private GameObject m_5JiaoCoin;
	
	private GameObject m_1YuanCoin;
	private GameObject m_1FenCoin1;
	private GameObject m_2FenCoin2;
	private GameObject m_5FenCoin5;
	private GameObject m_1JiaoCoin1;
	private GameObject m_5JiaoCoin5;
	private GameObject m_1YuanCoin1;

	//计算时所需的一个中间值记录机器人的位置
	private GameObject m_robot0;
	/// <summary>
	/// m_robot0 to m_robot2 stay at (100,100) as templates. The robots the player sees are the
	/// clones held in m_listRobot, m_listRobot1 and m_listRobot2.
	/// </summary>
	private GameObject m_robot1;
	private GameObject m_robot2;

	/// <summary>
	/// Holds 0 to m_maxTest-1 in order, so m_listCurrent[m_currentTest] always equals
	/// m_currentTest. BuildSectionUI uses it to split the early questions from the late ones.
	/// </summary>
	List<int> m_listCurrent=new List<int>();

	//记录每个题目中生成钞票的随机数
	List<int> m_listCoinNumber=new List<int>();
	/// <summary>
	/// Indices for the second and third rows of each question. Like m_listCoinNumber, these lists
	/// are filled once in InitGameVariables, are read only at m_currentTest, and are never cleared
	/// in this class.
	/// </summary>
	List<int> m_listCoinNumber1=new List<int>();
	List<int> m_listCoinNumber2=new List<int>();

	//列表用于记录生成钞票的GameObject
	List<GameObject> m_listCoin=new List<GameObject>();
	/// <summary>
	/// m_listCoin holds the three coin templates built from assets ending in 1, and m_listCoin1 the
	/// same three built from assets ending in 0. Both are ordered 5 jiao, 1 jiao, 1 yuan by their
	/// names, so index 2 means a 10-jiao coin.
	/// </summary>
	List<GameObject> m_listCoin1=new List<GameObject>();
	/// <summary>
	/// Note templates, one per child of the paper prefab. Level 1 and the mixed levels index this
	/// list with values 0 to 7, so that prefab needs at least eight children.
	/// </summary>
	List<GameObject> m_listPaper=new List<GameObject>();

	/// <summary>
	/// Hover marker. It is moved onto a robot on enter or down and parked at (100,100) to hide it.
	/// </summary>
	GameObject m_rbb;

	#region text
	GameObject m_text1;
	GameObject m_text2;
	GameObject m_text3;
	GameObject m_text4;
	GameObject m_text5;
	GameObject m_text6;
	GameObject m_text7;
	#endregion

	#region button ui可能用的到

	/// <summary>
	/// Scratch draws for the three row indices. Each one is overwritten in InitGameVariables before
	/// it is stored.
	/// </summary>
	private int m_coinIndex0=100;
	private int m_coinIndex1=100;
	private int m_multiplier=100;
	/// <summary>
	/// m_lastMultiplier starts at 100, outside the 3 to 10 range, so the first question's
	/// multiplier is accepted at once. Later multipliers must differ from the previous question's.
	/// </summary>
	private int m_lastMultiplier=100;
	private int m_coinIndex2=100;
	private int m_f=100;
	private int m_ddd=100;

	#endregion


	//用于进行比较的一个随机数
	private int m_shopIndex=100;
	/// <summary>
	/// Also starts at 100, so the first shop draw from 0 to 30 is never rejected.
	/// </summary>
	private int m_lastShopIndex=100;
	/// <summary>
	/// Amount in jiao that each row adds to robot RR100 in one handover. m_sss and m_ssss hold the
	/// same amounts for RR101 and RR102.
	/// </summary>
	private int m_ss=0,m_ss1=0,m_ss2=0;
	//用于记录每次移动的每个机器人所增加的金额
	private int m_sss=0,m_sss1=0,m_sss2=0;
	//用于记录每次移动之后每个机器人的金额的总和。
	private int m_ssss=0,m_ssss1=0,m_ssss2=0;
	/// <summary>
	/// Running totals in jiao for RR100, RR101 and RR102. Each ChangeCoin variant adds its handover
	/// to its own counter, and NewTest resets all three.
	/// </summary>
	private int m_rbNumber=0,m_rbNumber1=0,m_rbNumber2=0;
	//记录列表长度的int值
	private int m_firstRemainingPiece1=0,m_firstRemainingPiece2=0,m_firstRemainingPiece3=0;
	/// <summary>
	/// For each row, how many pieces from index 0 have already been counted. The ChangeCoin
	/// variants subtract it, so a later pick from the same row adds only its new pieces.
	/// </summary>
	private int m_listLength=0,m_listLength1=0,m_listLength2=0;
	//记录字符串用于输出金额
	private string m_strText,m_strText1,m_strText2,m_strText3;
	/// <summary>
	/// Values 0, 1 and 2 route the next pick to RR100, RR101 and RR102. Each robot check raises it
	/// by one.
	/// </summary>
	private int m_click=0;//记录点击数量

	private bool m_moving = false;	
	private bool m_enter = false;
	
	/// <summary>
	/// Number of questions drawn up front, and the denominator of the progress fraction in Finish.
	/// </summary>
	private int m_maxTest = 6; // 5T + 1I
	
	/// <summary>
	/// Index of the question shown. It is set to 0 in Start and advanced only in Finish on success.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;

	/// <summary>
	/// Set when a pick or a check starts; while it is true, MouseActions returns before doing
	/// anything. Success paths for the first two robots clear it at the end of their chain, and
	/// failure paths leave it set for NewTest.
	/// </summary>
	private bool m_duringAnimation;
	
	/// <summary>
	/// Copied from GameController in InitGameVariables. Level 0 uses coins in all rows, level 1
	/// notes in all rows, and levels 2 and 3 a coin row above two note rows.
	/// </summary>
	private int m_currentLevel;


	GameObject m_1FenCoinPrefabs;
	GameObject m_2FenCoinPrefabs;
	GameObject m_5FenCoinPrefabs;

	GameObject m_1JiaoCoinPrefabs;
	GameObject m_5JiaoCoinPrefabs;

	GameObject m_1YuanCoinPrefabs;
	GameObject m_1FenCoin1Prefabs;
	GameObject m_2FenCoin2Prefabs;
	GameObject m_5FenCoin5Prefabs;
	GameObject m_1JiaoCoin1Prefabs;
	GameObject m_5JiaoCoin5Prefabs;
	GameObject m_1YuanCoin1Prefabs;
	
	GameObject m_robot0Prefabs;
	GameObject m_robot1Prefabs;
	GameObject m_robot2Prefabs;

	GameObject m_textPrefabs;
	GameObject m_0;
	GameObject m_0Prefabs;

	GameObject m_shop;
	GameObject m_shopPrefabs;
	/// <summary>
	/// Children of the shop prefab, indexed by the drawn shop number 0 to 30, so that prefab needs
	/// at least 31 children.
	/// </summary>
	List<GameObject> m_listShop=new List<GameObject>();
	List<int> m_listShopNumber= new List<int>();

	GameObject m_paper;
	GameObject m_paperPrefabs;
	GameObject m_0000;
	GameObject m_0001;
	GameObject m_0002;
	GameObject m_0000Prefabs;
	GameObject m_back;
	GameObject m_backPrefabs;
	GameObject m_coinBorder;
	GameObject m_coinBorderPrefabs;
	GameObject m_border13;
	GameObject m_border13Prefabs;
	
	GameObject m_coin3;
	GameObject m_coin31;


	

	//随机数
	List<int> m_listNumber=new List<int>();
	/// <summary>
	/// The three visible robot slots. m_listRobot holds the RR10x clones shown at first,
	/// m_listRobot1 the RR11x success variants and m_listRobot2 the RR12x failure variants, and all
	/// three variants of a slot share one position.
	/// </summary>
	List<GameObject> m_listRobot=new List<GameObject>();
	List<GameObject> m_listRobot1=new List<GameObject>();
	List<GameObject> m_listRobot2=new List<GameObject>();
	List<string> m_listCoinName=new List<string>();
	List<string> m_listCoinName1=new List<string>();
	/// <summary>
	/// The three rows of ten pieces for the current question, from top to bottom. A piece's list
	/// index equals the digit appended to its name.
	/// </summary>
	List<GameObject> m_listCoinComment=new List<GameObject>();
	List<GameObject> m_listCoinComment1=new List<GameObject>();
	List<GameObject> m_listCoinComment2=new List<GameObject>();
	/// <summary>
	/// Pieces queued by FbCP for the handover in progress, one list per row. The ChangeCoin
	/// variants empty these lists once the pieces are counted.
	/// </summary>
	List<GameObject> m_listM1=new List<GameObject>();
	List<GameObject> m_listM2=new List<GameObject>();
	List<GameObject> m_listM3=new List<GameObject>();
	GameObject m_gameobj;
	/// <summary>
	/// m_obj is set from the sender on enter or down. m_obj2 is the selected piece or robot that
	/// FbCP, the confirm button and the release check act on.
	/// </summary>
	GameObject m_obj;
	GameObject m_obj2;
	GameObject m_rbbPrefabs;

	Vector2 m_vec2;

	/// <summary>
	/// Order matters here. The prefabs must be loaded and every question drawn before
	/// BuildSectionUI reads them, and InitAllfont must set the font on the text prefab before any
	/// text is instantiated from it.
	/// </summary>
	void Start() 
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		InitAllfont();
		BuildSectionUI();
	}	
	
	void Update() 
	{
	}
	
	/// <summary>
	/// Each jiao and yuan denomination is loaded in two versions, with asset names ending in 1 and
	/// in 0. BuildSectionUI turns the first kind into m_listCoin and the second into m_listCoin1.
	/// </summary>
	protected override void LoadAssetBundle()
	{

		m_backPrefabs=p_assetBundle.LoadAsset<GameObject>("back");
		m_coinBorderPrefabs=p_assetBundle.LoadAsset<GameObject>("coinBorder");
		m_border13Prefabs=p_assetBundle.LoadAsset<GameObject>("border13");
		m_shopPrefabs=p_assetBundle.LoadAsset<GameObject>("shop");
		m_paperPrefabs=p_assetBundle.LoadAsset<GameObject>("maoyeye");
		m_0000Prefabs=p_assetBundle.LoadAsset<GameObject>("0000");
		//有交有角的
		m_5JiaoCoinPrefabs=p_assetBundle.LoadAsset<GameObject>("5jiaoCoin1");
		m_5JiaoCoin5Prefabs=p_assetBundle.LoadAsset<GameObject>("5jiaoCoin0");
		m_1JiaoCoinPrefabs=p_assetBundle.LoadAsset<GameObject>("1jiaoCoin1");
		m_1JiaoCoin1Prefabs=p_assetBundle.LoadAsset<GameObject>("1jiaoCoin0");
		m_1YuanCoinPrefabs=p_assetBundle.LoadAsset<GameObject>("1yuanCoin1");
		m_1YuanCoin1Prefabs=p_assetBundle.LoadAsset<GameObject>("1yuanCoin0");
		//只有分的
		m_5FenCoinPrefabs=p_assetBundle.LoadAsset<GameObject>("5fenCoin1");
		m_5FenCoin5Prefabs=p_assetBundle.LoadAsset<GameObject>("5fenCoin0");
		m_1FenCoinPrefabs=p_assetBundle.LoadAsset<GameObject>("1fenCoin1");
		m_1FenCoin1Prefabs=p_assetBundle.LoadAsset<GameObject>("1fenCoin0");
		m_2FenCoinPrefabs=p_assetBundle.LoadAsset<GameObject>("2fenCoin1");
		m_2FenCoin2Prefabs=p_assetBundle.LoadAsset<GameObject>("2fenCoin0");

		m_0Prefabs=p_assetBundle.LoadAsset<GameObject>("0");
		m_rbbPrefabs=p_assetBundle.LoadAsset<GameObject>("rbb");
		m_robot0Prefabs=p_assetBundle.LoadAsset<GameObject>("robot0");
		m_robot1Prefabs=p_assetBundle.LoadAsset<GameObject>("robot1");
		m_robot2Prefabs=p_assetBundle.LoadAsset<GameObject>("robot2");
		m_textPrefabs=p_assetBundle.LoadAsset<GameObject>("text");

	}
	
	/// <summary>
	/// Adds one entry per question to each per-question list. Only Start calls this, and NewTest
	/// does not, so a retried question reuses the same draws.
	/// </summary>
	protected override void InitGameVariables()
	{

		m_currentLevel = GameController.Instance.currentLevel;
		// Puts the player marker at its starting point. PassY and PassN later move it to
		// (-8.62,-2.88).
		p_player.transform.position=new Vector2(-3.72f,7.99f);

		// Draws everything for all m_maxTest questions up front. Later questions only read these
		// lists by m_currentTest.
		for(int i=0;i<m_maxTest;i++)
		{
			m_listCurrent.Add(i);
	
			if(m_currentLevel==0)
			{
				// Picks three distinct indices. Level 0 draws from the 3 coin types in m_listCoin,
				// level 1 from 8 notes in m_listPaper.
				do{
					// Random.Range with int bounds excludes the upper bound, so each index is 0, 1
					// or 2. The loop ends only on a permutation of all three coins, which takes
					// about 4.5 rounds on average (27 possible triples, 6 of them permutations).
					m_coinIndex0 = Random.Range(0, 3);
					m_coinIndex2 = Random.Range(0, 3);
					m_coinIndex1 = Random.Range(0, 3);
				}while(m_coinIndex0==m_coinIndex1||m_coinIndex0==m_coinIndex2||m_coinIndex1==m_coinIndex2);
				
				m_listCoinNumber.Add(m_coinIndex0);
				m_listCoinNumber1.Add(m_coinIndex1);
				m_listCoinNumber2.Add(m_coinIndex2);
			}
			else if(m_currentLevel==1)
			{
				do{
					//共计8个商品的价格，分别为8个不同的商品记录其商品价格的list号码
					m_coinIndex0 = Random.Range(0, 8);
					// With eight notes, 336 of the 512 possible triples are distinct, so this loop
					// ends after about 1.5 rounds on average.
					m_coinIndex2 = Random.Range(0, 8);
					m_coinIndex1 = Random.Range(0, 8);
				}while(m_coinIndex0==m_coinIndex1||m_coinIndex0==m_coinIndex2||m_coinIndex1==m_coinIndex2);
				m_listCoinNumber.Add(m_coinIndex0);
				m_listCoinNumber1.Add(m_coinIndex1);
				m_listCoinNumber2.Add(m_coinIndex2);
			}
			else
			{
				// Mixed levels take one coin (0 to 2) and two distinct notes (0 to 7). The coin
				// index is not compared with the note indices because they point into different
				// lists.
				m_coinIndex0 = Random.Range(0, 3);
				m_listCoinNumber.Add(m_coinIndex0);
				do{
					m_coinIndex1 = Random.Range(0, 8);
					m_coinIndex2 = Random.Range(0, 8);
				}while(m_coinIndex1==m_coinIndex2);
				m_listCoinNumber1.Add(m_coinIndex1);
				m_listCoinNumber2.Add(m_coinIndex2);
			}

			//为每个题目计算倍数，并记录下来
			do
			{
				// The integer Range(3, 11) yields 3 to 10. Only the previous question's value is
				// excluded, so a value can come back two questions later.
				m_multiplier = Random.Range(3, 11);
			}while(m_multiplier == m_lastMultiplier);
			
			
			m_lastMultiplier = m_multiplier;
			m_listNumber.Add(m_lastMultiplier);

			//为每个题目的商店商品记录他的随机数
			do
			{
				// The shop index runs from 0 to 30 and must differ from the previous question's
				// draw.
				m_shopIndex = Random.Range(0, 31);
			}while(m_lastShopIndex == m_shopIndex);
			m_lastShopIndex = m_shopIndex;
			m_listShopNumber.Add(m_lastShopIndex);

		}
	}
	private void SShop()//背景横幅广告及色块
	{
		// The shop is spawned at (100,100), off screen. Only the drawn child is later moved onto a
		// robot.
		m_shop=Instantiate(m_shopPrefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		for(int i=0;i<m_shop.transform.childCount;i++)
		{
			m_listShop.Add(m_shop.transform.GetChild(i).gameObject);
		}
		
	}

	/// <summary>
	/// Runs from Start and again from NewTest, so everything here must rebuild from the freshly
	/// cleared lists while reading the stored draws at m_currentTest.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// Moves the left beacon off to the left, to x -12.
		p_beaconLeft.transform.position=new Vector2(-12,0);
		SShop();
		//横幅广告
		m_back=Instantiate(m_backPrefabs, new Vector2(0,0), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_rbb=Instantiate(m_rbbPrefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		
		// The border behind the rows sits at (0,2.5). Each level branch below gives it the same
		// 1.4 vertical scale.
		m_coinBorder=Instantiate(m_coinBorderPrefabs, new Vector2(0,2.5f), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_0=Instantiate(m_0Prefabs, new Vector2(0,0), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_0000=Instantiate(m_0000Prefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_0000.name="T110";
		m_0001=Instantiate(m_0000Prefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_0001.name="T111";
		m_0002=Instantiate(m_0000Prefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_0002.name="T112";

		//生成背景，及所有自定义价格的商品并加入列表。
		m_paper=Instantiate(m_paperPrefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));

		// Renamed so that ChangeCoin111 and the ChangeCoin variants can read the face value from
		// characters 5 to 8, and the input handlers the kind from characters 1 to 3. Both versions
		// of a denomination share the same name.
		m_5JiaoCoin=Instantiate(m_5JiaoCoinPrefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_5JiaoCoin.name="C005角0005";
		m_listCoinName.Add(m_5JiaoCoin.name);
		m_listCoin.Add(m_5JiaoCoin);

		m_5JiaoCoin5=Instantiate(m_5JiaoCoin5Prefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_5JiaoCoin5.name="C005角0005";
		m_listCoinName1.Add(m_5JiaoCoin5.name);
		m_listCoin1.Add(m_5JiaoCoin5);

		m_1JiaoCoin=Instantiate(m_1JiaoCoinPrefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_1JiaoCoin.name="C001角0001";
		m_listCoinName.Add(m_1JiaoCoin.name);
		m_listCoin.Add(m_1JiaoCoin);

		m_1JiaoCoin1=Instantiate(m_1JiaoCoin1Prefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_1JiaoCoin1.name="C001角0001";
		m_listCoinName1.Add(m_1JiaoCoin1.name);
		m_listCoin1.Add(m_1JiaoCoin1);

		m_1YuanCoin=Instantiate(m_1YuanCoinPrefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_1YuanCoin.name="C001元0010";
		m_listCoinName.Add(m_1YuanCoin.name);
		m_listCoin.Add(m_1YuanCoin);

		m_1YuanCoin1=Instantiate(m_1YuanCoin1Prefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_1YuanCoin1.name="C001元0010";
		m_listCoinName1.Add(m_1YuanCoin1.name);
		m_listCoin1.Add(m_1YuanCoin1);

		// Each note child has its children 1 and 2 hidden before it is stored. The row loops then
		// choose which face to show on each clone.
		for(int i=0;i<m_paper.transform.childCount;i++)
		{
			m_paper.transform.GetChild(i).GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
			m_paper.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
			m_listPaper.Add(m_paper.transform.GetChild(i).gameObject);
		}

		//生成三个机器人并且为它们添加上文字
		m_robot0=Instantiate(m_robot0Prefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_robot1=Instantiate(m_robot1Prefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_robot2=Instantiate(m_robot2Prefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_text1=Instantiate(m_textPrefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_text2=Instantiate(m_textPrefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_text3=Instantiate(m_textPrefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_text4=Instantiate(m_textPrefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_text5=Instantiate(m_textPrefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_text6=Instantiate(m_textPrefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_text7=Instantiate(m_textPrefabs, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
		// The parenting order below makes the odd-numbered texts the earlier child of each robot
		// and the even-numbered ones the later child. This matches the child 0 target and child 1
		// running total read by the checks.
		m_text1.GetComponent<TextMesh>().text="0元0角";
		m_text3.GetComponent<TextMesh>().text="0元0角";
		m_text5.GetComponent<TextMesh>().text="0元0角";
		m_text2.GetComponent<TextMesh>().text="0元0角";
		m_text4.GetComponent<TextMesh>().text="0元0角";
		m_text6.GetComponent<TextMesh>().text="0元0角";

		m_text1.transform.parent=m_robot0.transform;
		// The running-total text sits 1.8 above the robot and stays hidden until the first
		// handover's final step enables it.
		m_text2.transform.position=new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y+1.8f);
		m_text2.transform.parent=m_robot0.transform;
		m_text2.GetComponent<MeshRenderer>().enabled=false;
		m_text3.transform.parent=m_robot1.transform;
		m_text4.transform.position=new Vector2(m_robot1.transform.position.x,m_robot1.transform.position.y+1.8f);
		m_text4.transform.parent=m_robot1.transform;
		m_text4.GetComponent<MeshRenderer>().enabled=false;
		m_text5.transform.parent=m_robot2.transform;
		m_text6.transform.position=new Vector2(m_robot2.transform.position.x,m_robot2.transform.position.y+1.8f);
		m_text6.transform.parent=m_robot2.transform;
		m_text6.GetComponent<MeshRenderer>().enabled=false;
	
		// The drawn shop item is moved onto the robots for the current question.
		m_listShop[m_listShopNumber[m_currentTest]].transform.GetChild(2).transform.localScale=new Vector3(1.15f,1.15f,1.15f);
		m_listShop[m_listShopNumber[m_currentTest]].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
		m_listShop[m_listShopNumber[m_currentTest]].transform.position=new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y-0.6f);
		// Parented only to m_robot1, so the shop item is copied into the RR11x success clones
		// alone. There it is the child 2 that the checks reveal.
		m_listShop[m_listShopNumber[m_currentTest]].transform.parent=m_robot1.transform;
		
		// Target texts go 1.17 below each robot at font size 30. Running totals are drawn at size
		// 20 once they are set.
		m_text1.transform.position=new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y-1.17f);
		m_text1.GetComponent<TextMesh>().fontSize=30;
		m_text2.GetComponent<TextMesh>().fontSize=30;
		m_text3.transform.position=new Vector2(m_robot1.transform.position.x,m_robot1.transform.position.y-1.17f);
		m_text3.GetComponent<TextMesh>().fontSize=30;
		m_text4.GetComponent<TextMesh>().fontSize=30;
		m_text5.transform.position=new Vector2(m_robot2.transform.position.x,m_robot2.transform.position.y-1.17f);
		m_text5.GetComponent<TextMesh>().fontSize=30;

		m_text5.GetComponent<TextMesh>().fontSize=30;
		//计算最开始时每个机器人所携带钞票的金额。
		if(m_currentLevel==0)
		ChangeCoin111(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,m_listCoin[m_listCoinNumber1[m_currentTest]].gameObject,m_listCoin[m_listCoinNumber2[m_currentTest]].gameObject);
		else if(m_currentLevel==1)
			ChangeCoin111(m_listPaper[m_listCoinNumber[m_currentTest]].gameObject,m_listPaper[m_listCoinNumber1[m_currentTest]].gameObject,m_listPaper[m_listCoinNumber2[m_currentTest]].gameObject);
		else if(m_currentLevel==2 || m_currentLevel==3)
			ChangeCoin111(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,m_listPaper[m_listCoinNumber1[m_currentTest]].gameObject,m_listPaper[m_listCoinNumber2[m_currentTest]].gameObject);
		// All three robots get the same target text, so every robot must be paid the same amount.
		m_text1.GetComponent<TextMesh>().text=m_strText;
		m_text3.GetComponent<TextMesh>().text=m_strText;
		m_text5.GetComponent<TextMesh>().text=m_strText;
		//生成机器人：
		for(int i=0;i<3;i++)
		{
			// Clones are named "RR10i", "RR11i" and "RR12i" with i from 0 to 2. GameObject.Find
			// looks them up by these names elsewhere, so names must stay unique. Only the RR10x
			// set starts visible.
			GameObject sss=Instantiate(m_robot0);
			sss.name="RR10"+i+string.Empty;
			m_listRobot.Add(sss);
			// The slots sit at x -3, 0 and 3 on y -2.5, one per robot index.
			m_listRobot[i].transform.position=new Vector2(-3+i*3,-2.5f);
			GameObject sss1=Instantiate(m_robot1);
			sss1.name="RR11"+i+string.Empty;
			m_listRobot1.Add(sss1);
			m_listRobot1[i].transform.position=new Vector2(-3+i*3,-2.5f);
			GameObject sss2=Instantiate(m_robot2);
			sss2.name="RR12"+i+string.Empty;
			m_listRobot2.Add(sss2);
			m_listRobot2[i].transform.position=new Vector2(-3+i*3,-2.5f);
		}
		// Only the neutral RR10x clone of each slot is drawn at first. The success and failure
		// variants stay hidden on the same spot until a check swaps them in.
		for(int i=0;i<m_listRobot.Count;i++)
		{

			m_listRobot[i].GetComponent<SpriteRenderer>().enabled=true;
			m_listRobot2[i].GetComponent<SpriteRenderer>().enabled=false;
			m_listRobot1[i].GetComponent<SpriteRenderer>().enabled=false;
		}
		//为三个机器人的生成和位置以及每个机器人的金额的生成和初始化
		//并生成每个机器人需要兑换的纸币，同时为每个纸币赋名称使之
		//能对应变化后的组成钞票的组合。

		if(m_currentLevel==0)
		{

			// The same border scale is used on every level.
			m_coinBorder.transform.localScale=new Vector3(1.0f,1.4f,1.0f);
			
			// m_listCurrent[i] equals i, so this splits the questions into the first three (index
			// under 3) and the rest. The rest use the alternate face or prefab.
			if(m_listCurrent[m_currentTest]<3)
			{
				for(int i=0;i<10;i++)
				{
					// Each row gets 10 copies of one denomination. The loop index is appended to
					// the name and read back as a single digit at position 16.
					GameObject ccc=Instantiate(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc.name=ccc.name+i.ToString();
					m_listCoinComment.Add(ccc);
					GameObject ccc1=Instantiate(m_listCoin[m_listCoinNumber1[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc1.name=ccc1.name+i.ToString();
					m_listCoinComment1.Add(ccc1);
					GameObject ccc2=Instantiate(m_listCoin[m_listCoinNumber2[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc2.name=ccc2.name+i.ToString();
					m_listCoinComment2.Add(ccc2);
				}
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					// Z grows with the index so later pieces in a row stack consistently.
					m_listCoinComment[i].transform.position=new Vector3(-4+i,4.3f,i*0.5f);
					m_listCoinComment1[i].transform.position=new Vector3(-4+i,2.64f,i*0.5f);
					m_listCoinComment2[i].transform.position=new Vector3(-4+i,0.9f,i*0.5f);
				}

			}
			else if(m_listCurrent[m_currentTest]>=3)
				
			{
				for(int i=0;i<10;i++)
				{
					// Later questions clone from m_listCoin1, the other version of each coin,
					// using the same stored indices.
					GameObject ccc=Instantiate(m_listCoin1[m_listCoinNumber[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc.name=ccc.name+i.ToString();
					m_listCoinComment.Add(ccc);
					GameObject ccc1=Instantiate(m_listCoin1[m_listCoinNumber1[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc1.name=ccc1.name+i.ToString();
					m_listCoinComment1.Add(ccc1);
					GameObject ccc2=Instantiate(m_listCoin1[m_listCoinNumber2[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc2.name=ccc2.name+i.ToString();
					m_listCoinComment2.Add(ccc2);
					
				}
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					// Rows in later questions use slightly different heights, 4.22 and 1.04
					// instead of 4.3 and 0.9. The middle row stays at 2.64.
					m_listCoinComment[i].transform.position=new Vector3(-4+i,4.22f,i*0.5f);
					m_listCoinComment1[i].transform.position=new Vector3(-4+i,2.64f,i*0.5f);
					m_listCoinComment2[i].transform.position=new Vector3(-4+i,1.04f,i*0.5f);
				}
			}
		}
		else if(m_currentLevel==1)
		{
			m_coinBorder.transform.localScale=new Vector3(1.0f,1.4f,1.0f);
			
			if(m_listCurrent[m_currentTest]<3)
			{
				for(int i=0;i<10;i++)
				{
					// Notes in early level-1 questions show face child 0. Rows two and three set
					// it explicitly, while row one keeps the template's state.
					GameObject ccc=Instantiate(m_listPaper[m_listCoinNumber[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc.name=ccc.name+i.ToString();
					m_listCoinComment.Add(ccc);
					GameObject ccc1=Instantiate(m_listPaper[m_listCoinNumber1[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc1.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
					ccc1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
					ccc1.name=ccc1.name+i.ToString();
					m_listCoinComment1.Add(ccc1);
					GameObject ccc2=Instantiate(m_listPaper[m_listCoinNumber2[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
					ccc2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
					ccc2.name=ccc2.name+i.ToString();
					m_listCoinComment2.Add(ccc2);
				}
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.position=new Vector3(-4+i,4.3f,i*0.5f);
					m_listCoinComment1[i].transform.position=new Vector3(-4+i,2.64f,i*0.5f);
					m_listCoinComment2[i].transform.position=new Vector3(-4+i,0.9f,i*0.5f);
				}
			}
			else if(m_listCurrent[m_currentTest]>=3)
				
			{
				for(int i=0;i<10;i++)
				{
					GameObject ccc=Instantiate(m_listPaper[m_listCoinNumber[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					// Later level-1 questions show child 1 and hide child 0. This is the face
					// CCCoinMove reorders when m_currentTest is 3 or more.
					ccc.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
					ccc.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
					ccc.name=ccc.name+i.ToString();
					m_listCoinComment.Add(ccc);
					GameObject ccc1=Instantiate(m_listPaper[m_listCoinNumber1[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
					ccc1.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
					ccc1.name=ccc1.name+i.ToString();
					m_listCoinComment1.Add(ccc1);
					GameObject ccc2=Instantiate(m_listPaper[m_listCoinNumber2[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
					ccc2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
					ccc2.name=ccc2.name+i.ToString();
					m_listCoinComment2.Add(ccc2);
					
				}
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.position=new Vector3(-4+i,4.22f,i*0.5f);
					m_listCoinComment1[i].transform.position=new Vector3(-4+i,2.64f,i*0.5f);
					m_listCoinComment2[i].transform.position=new Vector3(-4+i,1.04f,i*0.5f);
				}
			}
		}
		else if(m_currentLevel==2 || m_currentLevel==3)
		{
			m_coinBorder.transform.localScale=new Vector3(1.0f,1.4f,1.0f);
			
			if(m_listCurrent[m_currentTest]<3)
			{
				for(int i=0;i<10;i++)
				{
					// On mixed levels the top row is coins from m_listCoin and the two lower rows
					// are notes. This is why row one and rows two and three take different
					// branches in the move and hide code.
					GameObject ccc=Instantiate(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc.name=ccc.name+i.ToString();
					m_listCoinComment.Add(ccc);
					GameObject ccc1=Instantiate(m_listPaper[m_listCoinNumber1[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc1.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
					ccc1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
					ccc1.name=ccc1.name+i.ToString();
					m_listCoinComment1.Add(ccc1);
					GameObject ccc2=Instantiate(m_listPaper[m_listCoinNumber2[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
					ccc2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
					ccc2.name=ccc2.name+i.ToString();
					m_listCoinComment2.Add(ccc2);
				}
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.position=new Vector3(-4+i,4.3f,i*0.5f);
					m_listCoinComment1[i].transform.position=new Vector3(-4+i,2.64f,i*0.5f);
					m_listCoinComment2[i].transform.position=new Vector3(-4+i,0.9f,i*0.5f);
				}
			}
			else if(m_listCurrent[m_currentTest]>=3)
				
			{
				for(int i=0;i<10;i++)
				{
					GameObject ccc=Instantiate(m_listCoin1[m_listCoinNumber[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc.name=ccc.name+i.ToString();
					m_listCoinComment.Add(ccc);
					GameObject ccc1=Instantiate(m_listPaper[m_listCoinNumber1[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc1.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
					ccc1.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
					ccc1.name=ccc1.name+i.ToString();
					m_listCoinComment1.Add(ccc1);
					GameObject ccc2=Instantiate(m_listPaper[m_listCoinNumber2[m_currentTest]].gameObject, new Vector2(100,100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
					ccc2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
					ccc2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
					ccc2.name=ccc2.name+i.ToString();
					m_listCoinComment2.Add(ccc2);
					
				}
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.position=new Vector3(-4+i,4.22f,i*0.5f);
					m_listCoinComment1[i].transform.position=new Vector3(-4+i,2.64f,i*0.5f);
					m_listCoinComment2[i].transform.position=new Vector3(-4+i,1.04f,i*0.5f);
				}
			}
		}


				
	}
	//用于计算每个机器人最开始的价格
	private void ChangeCoin111(GameObject obj,GameObject obj1,GameObject obj2)
	{
		// Names are parsed by fixed position: characters 5 to 8 hold the face value in jiao. For
		// "C001元0010" that gives 10, and for "C005角0005" it gives 5. Renaming a coin prefab
		// instance shifts these positions and breaks every amount.
		int coinSumInJiao=int.Parse(obj.name.Substring(5,4))+int.Parse(obj1.name.Substring(5,4))+int.Parse(obj2.name.Substring(5,4));
		// Integer division: m_listNumber holds 3 to 10, so m_listNumber/3 is 1, 2 or 3. Example:
		// coins worth 5, 1 and 10 jiao sum to 16, and a multiplier of 7 gives 16*(7/3) = 16*2 = 32
		// jiao.
		int priceInJiao=coinSumInJiao*(m_listNumber[m_currentTest]/3);
		// Splits a total in jiao into yuan and jiao. For example, 32 gives 3 for yuan and 2 for
		// jiao, shown as "3元2角". Robots only ever compare these display strings, so the format
		// must match the one built in the ChangeCoin variants.
		int yuan=priceInJiao/10;
		// jiao is the remainder of the total divided by 10, the same as priceInJiao % 10.
		int jiao=priceInJiao-10*yuan;
		
		// BuildSectionUI reads m_strText right after this call and copies it to the three target
		// texts.
		m_strText=yuan.ToString()+"元"+jiao.ToString()+"角";
	}

	
	/// <summary>
	/// Marks the attempt wrong and rebuilds the same question from scratch through NewTest.
	/// m_currentTest is not advanced.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	#region 判断是否点击
/// <summary>
/// Tablet flow. Touching a piece highlights it and shows the confirm button, and pressing confirm
/// hands the highlighted pieces to the next robot. Pressing and then releasing on the same robot
/// checks the next robot in turn.
/// </summary>
void iOSMouseActions(GameObject sender, string eventString)
	{
		// Characters 1 to 3 of the sender's name decide its kind. Money pieces yield a face code,
		// and robot clones named "RR10i", "RR11i" or "RR12i" yield "R10", "R11" or "R12".
		string s = sender.name.Substring(1, 3);
		// 1 jiao and 1 yuan both give 001 here. The rows are told apart further down by the first
		// five characters.
		if (s == "005"||s =="001" || s == "100" || s == "010" || s == "020" || s == "050")
		{
			if (eventString == "enter"||eventString == "down")
			{
				m_obj = sender;
				// Shows the confirm button. A finger entering a robot hides it again.
				ChangeiOSConfirmButton (true);
				// Character 16 of a cloned piece is the digit i appended in BuildSectionUI, after
				// the 15 characters of "(Clone)"-suffixed names. This works only while each row
				// has at most 10 pieces, indices 0 to 9.
				s = m_obj.name.Substring(16, 1);
				// Hides the hover marker, then clears the highlight on every piece of every row
				// before the new range is drawn.
				m_rbb.transform.position=new Vector2(100,100);
				for (int ii = 0; ii<m_listCoinComment.Count; ii++)
				{
					m_listCoinComment[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=false;
				}
				for (int ii = 0; ii<m_listCoinComment1.Count; ii++)
				{
					m_listCoinComment1[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=false;
				}
				for (int ii = 0; ii<m_listCoinComment2.Count; ii++)
				{
					m_listCoinComment2[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=false;
				}
				// Rows are told apart by the first five characters of the name. If two rows use
				// the same denomination, the first matching branch wins.
				if (m_obj.name.Substring(0, 5) == m_listCoinComment[m_listCoinComment.Count-1].name.Substring(0, 5))
				{
					// Highlights from the first piece not yet handed over (m_firstRemainingPiece1) up to the hovered
					// one, so picking always takes a prefix of what remains.
					for (int ii = m_firstRemainingPiece1; ii <=int.Parse( m_obj.name.Substring(16, 1));ii++)
					{
						// For example, with m_firstRemainingPiece1 at 4, touching piece 6 lights
						// pieces 4, 5 and 6, while touching piece 2 lights none, because the loop
						// body never runs.
						m_listCoinComment[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=true;
					}
				}
				else if (m_obj.name.Substring(0, 5) == m_listCoinComment1[m_listCoinComment1.Count-1].name.Substring(0, 5))
				{
					for (int ii = m_firstRemainingPiece2; ii <=int.Parse( m_obj.name.Substring(16, 1));ii++)
					{
						m_listCoinComment1[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=true;
					}
				}
				else if (m_obj.name.Substring(0, 5) == m_listCoinComment2[m_listCoinComment2.Count-1].name.Substring(0, 5))
				{
					for (int ii = m_firstRemainingPiece3; ii <=int.Parse( m_obj.name.Substring(16, 1));ii++)
					{
						m_listCoinComment2[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=true;
					}
				}
				// Remembers the touched piece for the confirm button.
				m_obj2=m_obj;
			}
		}
		else if (s == "R10"||s=="R11"||s=="R12")
		{
			if(eventString == "enter")
					{
						// Hides the confirm button when a finger enters a robot.
						ChangeiOSConfirmButton (false);
					}
			if (eventString == "down")
			{

				// A down on a robot marks it as the candidate. The check runs only if the release
				// comes on that same robot.
				m_enter=true;
				m_obj=sender;
				m_rbb.transform.position=m_obj.transform.position;
				m_obj2=m_obj;
			}
			
			if (eventString == "up" && sender == m_obj2)
			{

				m_gameobj=m_obj2;
				// The marker is hidden and input is blocked before the check starts.
				m_rbb.transform.position=new Vector2(100,100);
				m_duringAnimation=true;

				// m_click counts finished handovers on tablets. Handover 1, 2 and 3 checks robots
				// 0, 1 and 2 in that order, whichever robot is tapped.
				m_click+=1;
				if (m_click == 1)
				{
					CCCoinMove3();
				}
				else if (m_click == 2)
				{
					CCoinMove3();
				}
				else if (m_click == 3)
				{
					// Before checking the last robot, all remaining pieces are hidden, since no
					// further handovers can follow.
					for (int ii = 0; ii<m_listCoinComment.Count; ii++)
					{
						m_listCoinComment[ii].gameObject.SetActive(false);					
					}
					for (int ii = 0; ii<m_listCoinComment1.Count; ii++)
					{
						m_listCoinComment1[ii].gameObject.SetActive(false);
					}
					for (int ii = 0; ii<m_listCoinComment2.Count; ii++)
					{
						m_listCoinComment2[ii].gameObject.SetActive(false);
					}
					CoinMove3();
				}
			}
			// Leaving the robot drops the candidate, so a release elsewhere does not check
			// anything.
			if (eventString == "exit"&&sender==m_obj2)
			{
				m_enter=false;
				m_rbb.transform.position=new Vector2(100,100);
				m_obj2=null;
			}
		}
		// Runs after the branches above, so the confirm button is handled even though its name
		// matched neither kind.
		if (sender == p_iOSConfirmButton)
		{
			// Assumes a piece or robot was selected first. m_obj2 is set by the enter/down
			// handlers above and cleared on exit.
			s = m_obj2.name.Substring(1, 3);
			// Hides the button as the move starts. It reappears only when a piece is touched
			// again.
			if (eventString == "down")
			{
				ChangeiOSConfirmButton(false);
				if (s == "005"||s =="001" || s == "100" || s == "010" || s == "020" || s == "050"||s=="000")
				{
					m_duringAnimation=true;
					FbCP();
					// The confirmed pick goes to the robot matching the next unfinished step: 0
					// goes to RR100, 1 to RR101, 2 to RR102.
					if (m_click == 0)
					{
						CCCoinMove();
					}
					else if (m_click == 1)
					{
						CCoinMove();
					}
					else if (m_click == 2)
					{
						CoinMove();
					}
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Entry point for every click event. After the shared guards, tablets go to iOSMouseActions
	/// and other devices use the single-press flow below.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is ignored while any handover animation is running. Each Invoke chain clears
		// m_duringAnimation at its end.
		if (m_duringAnimation)
			return;

		// p_blocked is read only after the base handler has run.
		base.MouseActions(sender, eventString);
		if(p_blocked)
			return;

		if(m_moving)
			return;	
		// Redo is handled before the status-bar filter below. RedoCurrentTest rebuilds the scene
		// and resets m_click to 0.
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
			ChangeiOSConfirmButton (false);
		}
		// Other status-bar children are left to the base handler.
		if(sender.transform.parent == p_statusBar.transform)
			return;
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			//点击进行加钱减钱并且进行移动动作的判断
			string ss = sender.name.Substring(1, 3);
			if (ss == "005"||ss =="001" || ss == "100" || ss == "010" || ss == "020" || ss == "050")
			{
				if (eventString == "enter")
				{
					m_obj = sender;
					
					ss = m_obj.name.Substring(16, 1);
					// Only the first Count minus m_firstRemainingPiece1 pieces are cleared here. This range differs
					// from the one the highlight loop below sets.
					for (int ii = 0; ii < m_listCoinComment.Count -m_firstRemainingPiece1 ; ii++)
					{
						m_listCoinComment[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=false;
					}
					for (int ii = 0; ii < m_listCoinComment1.Count-m_firstRemainingPiece2 ; ii++)
					{
						m_listCoinComment1[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=false;
					}
					for (int ii = 0; ii < m_listCoinComment2.Count-m_firstRemainingPiece3 ; ii++)
					{
						m_listCoinComment2[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=false;
					}
					if (m_obj.name.Substring(0, 5) == m_listCoinComment[m_listCoinComment.Count-1].name.Substring(0, 5))
					{
						for (int ii = m_firstRemainingPiece1; ii <=int.Parse( m_obj.name.Substring(16, 1));ii++)
						{
							m_listCoinComment[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=true;
						}
					}
					else if (m_obj.name.Substring(0, 5) == m_listCoinComment1[m_listCoinComment1.Count-1].name.Substring(0, 5))
					{
						for (int ii = m_firstRemainingPiece2; ii <=int.Parse( m_obj.name.Substring(16, 1));ii++)
						{
							m_listCoinComment1[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=true;
						}
					}
					else if (m_obj.name.Substring(0, 5) == m_listCoinComment2[m_listCoinComment2.Count-1].name.Substring(0, 5))
					{
						for (int ii = m_firstRemainingPiece3; ii <=int.Parse( m_obj.name.Substring(16, 1));ii++)
						{
							m_listCoinComment2[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=true;
						}
					}
					m_obj2=m_obj;
				}

				// On desktop a single down both selects and hands over the pieces. There is no
				// confirm step.
				if (eventString == "down")
				{
					m_obj2=sender;
					m_duringAnimation=true;
					FbCP();
					if (m_click == 0)
					{
						CCCoinMove();
					}
					else if (m_click == 1)
					{
						CCoinMove();
					}
					else if (m_click == 2)
					{
						CoinMove();
					}
				}
				// Leaving a piece clears every highlight in all three rows.
				if (eventString == "exit")
				{
					for (int ii = 0; ii<m_listCoinComment.Count; ii++)
					{
						m_listCoinComment[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=false;
					}
					for (int ii = 0; ii<m_listCoinComment1.Count; ii++)
					{
						m_listCoinComment1[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=false;
					}
					for (int ii = 0; ii<m_listCoinComment2.Count; ii++)
					{
						m_listCoinComment2[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=false;
					}
				}
				StartAnimation();
			}
			else if (ss == "R10"||ss=="R11"||ss=="R12")
			{
				if (eventString == "enter")
				{
					m_obj=sender;
					m_rbb.transform.position=m_obj.transform.position;
					m_obj2=m_obj;

				}
				if (eventString == "down")
				{
					m_obj2=sender;
					m_rbb.transform.position=new Vector2(100,100);
					m_duringAnimation=true;
					// On desktop a single down on a robot both advances m_click and runs the
					// check. Hover only moves the highlight marker m_rbb.
					m_click+=1;
					if (m_click == 1)
					{
						CCCoinMove3();
					}
					else if (m_click == 2)
					{
						CCoinMove3();
					}
					else if (m_click == 3)
					{
						for (int ii = 0; ii<m_listCoinComment.Count; ii++)
						{
							m_listCoinComment[ii].gameObject.SetActive(false);					
						}
						for (int ii = 0; ii<m_listCoinComment1.Count; ii++)
						{
							m_listCoinComment1[ii].gameObject.SetActive(false);
						}
						for (int ii = 0; ii<m_listCoinComment2.Count; ii++)
						{
							m_listCoinComment2[ii].gameObject.SetActive(false);
						}
						CoinMove3();
					}

				}
				if (eventString == "exit")
				{
					m_rbb.transform.position=new Vector2(100,100);

				}
			}
		}
	}
	#endregion l
	#region 点击后导买相应的商品
	//辅助判断的方法，在进行每次的点击操作之后更改选中纸币的状态。
	private void FbCP()
	{
		// Every piece from index 0 up to the chosen one is queued for the move, including pieces
		// already handed over earlier. The ChangeCoin variants discount those through
		// m_listLength.
		if(m_obj2.name.Substring(0, 5) == m_listCoinComment[m_listCoinComment.Count-1].name.Substring(0, 5))
		{
			
			// The digit at index 16 is the piece's list index, so pieces 0 to s2 are queued, s2 +
			// 1 pieces in all.
			int s2 = int.Parse(m_obj2.name.Substring(16, 1));
			for (int ii = 0; ii<= s2; ii++)
			{
				// Clears the highlight on each queued piece before it moves.
				m_listCoinComment[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=false;
				m_listM1.Add(m_listCoinComment[ii].gameObject);
			}
			// m_firstRemainingPiece1 marks the first piece still available in this row. Highlighting starts there on
			// later hovers.
			m_firstRemainingPiece1 = s2 + 1;
		}
		else if(m_obj2.name.Substring(0, 5) == m_listCoinComment1[m_listCoinComment1.Count-1].name.Substring(0, 5))
		{
			
			int s2 = int.Parse(m_obj2.name.Substring(16, 1));
			for (int ii = 0; ii<= s2; ii++)
			{
				m_listCoinComment1[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=false;
				m_listM2.Add(m_listCoinComment1[ii].gameObject);
			}
			// For example, picking piece 3 of the middle row queues four pieces and sets
			// m_firstRemainingPiece2 to 4.
			m_firstRemainingPiece2 = s2 + 1;
		}
		else if(m_obj2.name.Substring(0, 5) == m_listCoinComment2[m_listCoinComment2.Count-1].name.Substring(0, 5))
		{
			
			int s2 = int.Parse(m_obj2.name.Substring(16, 1));
			for (int ii = 0; ii<= s2; ii++)
			{
				m_listCoinComment2[ii].transform.Find("2").GetComponent<SpriteRenderer>().enabled=false;
				m_listM3.Add(m_listCoinComment2[ii].gameObject);
			}
			m_firstRemainingPiece3 = s2 + 1;
		}
	}
	#endregion m

	#region 字体初始化
	/// <summary>
	/// Sets the font and its material on the text prefab asset itself, so every TextMesh
	/// instantiated from m_textPrefabs afterwards inherits them.
	/// </summary>
	private void InitAllfont()
	{
		m_textPrefabs.GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material=ResourceManager.Instance.defaultChineseFont.material;
	}
	#endregion

	/// <summary>
	/// Tears down and rebuilds the whole scene for the current question. Counters and running
	/// totals are reset so a retry starts from zero.
	/// </summary>
	protected override void NewTest()
	{
		
		Destroy(m_1FenCoin);
		Destroy(m_2FenCoin);
		Destroy(m_5FenCoin);
		Destroy(m_1JiaoCoin);
		Destroy(m_5JiaoCoin);
		Destroy(m_1YuanCoin);
		Destroy(m_1FenCoin1);
		Destroy(m_2FenCoin2);
		Destroy(m_5FenCoin5);
		Destroy(m_1JiaoCoin1);
		Destroy(m_5JiaoCoin5);
		Destroy(m_1YuanCoin1);
		Destroy(m_robot0);
		Destroy(m_robot1);
		Destroy(m_robot2);
		Destroy(m_rbb);
		Destroy(m_text1);
		Destroy(m_text2);
		Destroy(m_text3);
		Destroy(m_text4);
		Destroy(m_text5);
		Destroy(m_text6);
		Destroy(m_text7);
		Destroy(m_shop);
		Destroy(m_paper);
		Destroy(m_0000);
		Destroy(m_0001);
		Destroy(m_0002);
		Destroy(m_border13);
		Destroy(m_0);
		Destroy(m_back);
		Destroy(m_coinBorder);

		// Pieces already handed over are still in the row lists, parked off screen, so they are
		// destroyed here too.
		DesstroyList(m_listCoin);
		DesstroyList(m_listCoin1);
		DesstroyList(m_listCoinComment);
		DesstroyList(m_listCoinComment1);
		DesstroyList(m_listCoinComment2);
		DesstroyList(m_listShop);
		DesstroyList(m_listPaper);
		DesstroyList(m_listM1);
		DesstroyList(m_listM2);
		DesstroyList(m_listM3);
		DesstroyList(m_listRobot);
		DesstroyList(m_listRobot1);
		DesstroyList(m_listRobot2);



		// The name lists are cleared because BuildSectionUI adds to them again.
		m_listCoinName.Clear();
		m_listCoinName1.Clear();
		
		
		
		m_moving = false;
		m_duringAnimation = false;
		
		m_click = 0;
		// The scratch draw values go back to 100, but the per-question lists from
		// InitGameVariables are kept. The rebuilt scene therefore reads the same stored question.
		m_coinIndex0=100;
		m_coinIndex1=100;
		m_multiplier=100;
		m_lastMultiplier=100;
		m_coinIndex2=100;
		m_f=100;
		m_ddd=100;
		m_shopIndex=100;
		m_lastShopIndex=100;
		
		
		
		
		// Per-handover amounts and running totals restart at zero, so every robot counts from
		// nothing on the rebuilt scene.
		m_ss=0;m_ss1=0;m_ss2=0;
		m_sss=0;m_sss1=0;m_sss2=0;
		m_ssss=0;m_ssss1=0;m_ssss2=0;
		m_rbNumber=0;m_rbNumber1=0;m_rbNumber2=0;
		
		// Start indices and counted lengths must reset together. A stale m_listLength would be
		// subtracted from the first new pick in that row.
		m_firstRemainingPiece1=0;m_firstRemainingPiece2=0;m_firstRemainingPiece3=0;
		m_listLength=0;m_listLength1=0;m_listLength2=0;
		
		m_strText=null;
		m_strText1=null;
		m_strText2=null;
		m_strText3=null;
		
		m_click=0;
		
		m_enter=false;
		
		BuildSectionUI();
		// Hides the confirm button on the rebuilt scene.
		ChangeiOSConfirmButton (false);
	}
	
	
	/// <summary>
	/// Destroys every object in the list and then empties it, so the next BuildSectionUI starts
	/// with empty lists whose indices match the freshly made objects.
	/// </summary>
	private void DesstroyList(List<GameObject> list)
	{
		for(int i = 0; i < list.Count; i++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	private void StartAnimation()
	{

	}

	/// <summary>
	/// Called from PassY and PassN after m_currentTestIsCorrect is set. It only reports the result
	/// to the base class and does not itself call NewTest.
	/// </summary>
	private void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			// The question index advances only on a correct answer, so a wrong one repeats the
			// same drawn question.
			m_currentTest++;
			
			// Progress fraction. For example, after 3 of 6 questions it is 0.5.
			float percent = (float)m_currentTest/(float)m_maxTest;
			
			// After the last question m_currentTest equals 6 and percent is 1.0.
			base.UpdatePlayerOnSuccess();
			
			base.UpdateStatusBarOnSuccess(percent);
		}
		else
		{			
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		base.OnTestFinished();
	}
	
	#region iOS用到的方法
	/// <summary>
	/// Sends the queued pieces of all three rows toward RR100, the first robot. Rows whose list is
	/// empty add no tweens.
	/// </summary>
	private void CCCoinMove()
	{
		for(int i=0;i<m_listM1.Count;i++)
		{
			// Row one holds notes only on level 1. On levels 0, 2 and 3 it holds coins, whose
			// SpriteRenderer sits on the piece itself.
			if(m_currentLevel==1)
			{
				if(m_currentTest<3)
				{
					// On level 1, notes have two faces. Child 0 is used for the first three
					// questions and child 1 for later ones, matching the split in BuildSectionUI.
					m_listM1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder=10;
				}
				else
				{
					m_listM1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder=10;
				}
			}
			else
			{
				m_listM1[i].GetComponent<SpriteRenderer>().sortingOrder=10;
			}

			// Step one of three: lift the pieces above the robot over 1 second. CCCoinMove1 then
			// shrinks them into the robot over 0.5 seconds, and CCCoinMove2 hides them. Each
			// Invoke delay equals the tween time it waits for.
			iTween.MoveTo(m_listM1[i].gameObject,iTween.Hash("x",GameObject.Find("RR100").transform.position.x,"y",GameObject.Find("RR100").transform.position.y+3.7f,"time",1));
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			// Rows two and three hold coins only on level 0. On levels 1 to 3 they are notes, with
			// the face on a child.
			if(m_currentLevel==0)
			{
				m_listM2[i].GetComponent<SpriteRenderer>().sortingOrder=10;
			}
			else
			{
				// Only the visible face gets the raised sorting order here, whereas CCoinMove and
				// CoinMove raise both faces.
				if(m_currentTest<3)
				{
					m_listM2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder=10;
				}
				else
				{
					m_listM2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder=10;
				}
			}
			iTween.MoveTo(m_listM2[i].gameObject,iTween.Hash("x",GameObject.Find("RR100").transform.position.x,"y",GameObject.Find("RR100").transform.position.y+3.7f,"time",1));
		}
		for(int i=0;i<m_listM3.Count;i++)
		{
			if(m_currentLevel==0)
			{
				m_listM3[i].GetComponent<SpriteRenderer>().sortingOrder=10;
			}
			else
			{
				if(m_currentTest<3)
				{
					m_listM3[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder=10;
				}
				else
				{
					m_listM3[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder=10;
				}
			}
			iTween.MoveTo(m_listM3[i].gameObject,iTween.Hash("x",GameObject.Find("RR100").transform.position.x,"y",GameObject.Find("RR100").transform.position.y+3.7f,"time",1));
		}
		Invoke("CCCoinMove1",1f);	
		
	}
	private void CCCoinMove1()
	{
		// Second step: each piece shrinks to zero in x and y while dropping from 3.7 to 1.76 above
		// RR100, over 0.5 seconds.
		for(int i=0;i<m_listM1.Count;i++)
		{
			iTween.ScaleTo(m_listM1[i].gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
			
			iTween.MoveTo(m_listM1[i].gameObject,iTween.Hash("x",GameObject.Find("RR100").transform.position.x,"y",GameObject.Find("RR100").transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			iTween.ScaleTo(m_listM2[i].gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
			
			iTween.MoveTo(m_listM2[i].gameObject,iTween.Hash("x",GameObject.Find("RR100").transform.position.x,"y",GameObject.Find("RR100").transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}
		for(int i=0;i<m_listM3.Count;i++)
		{
			iTween.ScaleTo(m_listM3[i].gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
			
			iTween.MoveTo(m_listM3[i].gameObject,iTween.Hash("x",GameObject.Find("RR100").transform.position.x,"y",GameObject.Find("RR100").transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}
		Invoke("CCCoinMove2",0.5f);	
	}
	private void CCCoinMove2()
	{
		// Notes carry a BoxCollider2D and coins a CircleCollider2D, so the collider switched off
		// follows the same level test as the renderers. With their colliders off, spent pieces no
		// longer get hover or click events.
		for(int i=0;i<m_listM1.Count;i++)
		{
			if(m_currentLevel==1)
			{
				m_listM1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_listM1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
				m_listM1[i].GetComponent<BoxCollider2D>().enabled=false;
			}
			else
			{
				m_listM1[i].GetComponent<SpriteRenderer>().sortingOrder=-10;
				m_listM1[i].GetComponent<SpriteRenderer>().enabled=false;
				m_listM1[i].GetComponent<CircleCollider2D>().enabled=false;
			}
			// Spent pieces are parked off screen at (100,100) with colliders off rather than
			// destroyed. This keeps list indices, and so the name digits, stable.
			m_listM1[i].transform.position=new Vector2(100,100);
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			if(m_currentLevel==0)
			{
				m_listM2[i].GetComponent<SpriteRenderer>().sortingOrder=-10;
				m_listM2[i].GetComponent<SpriteRenderer>().enabled=false;
				m_listM2[i].GetComponent<CircleCollider2D>().enabled=false;
			}
			else
			{
				m_listM2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_listM2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
				m_listM2[i].GetComponent<BoxCollider2D>().enabled=false;
			}
			
			m_listM2[i].transform.position=new Vector2(100,100);
		}
		for(int i=0;i<m_listM3.Count;i++)
		{
			if(m_currentLevel==0)
			{
				m_listM3[i].GetComponent<SpriteRenderer>().sortingOrder=-10;
				m_listM3[i].GetComponent<SpriteRenderer>().enabled=false;
				m_listM3[i].GetComponent<CircleCollider2D>().enabled=false;
			}
			else
			{
				m_listM3[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_listM3[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
				m_listM3[i].GetComponent<BoxCollider2D>().enabled=false;
			}
			m_listM3[i].transform.position=new Vector2(100,100);
		}
		
		// Child 1 of a robot holds its running total, placed 1.8 above it. Child 0 holds the
		// target amount.
		GameObject.Find("RR100").transform.GetChild(1).transform.position=new Vector2(GameObject.Find("RR100").transform.position.x,GameObject.Find("RR100").transform.position.y+1.8f);
		GameObject.Find("RR100").transform.GetChild(1).GetComponent<TextMesh>().fontSize=20;
		// Must run before the text is set, since it writes m_strText1 and empties the three
		// queues.
		CCChangeCoin1();
		GameObject.Find("RR100").transform.GetChild(1).GetComponent<TextMesh>().text=m_strText1;
		GameObject.Find("RR100").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=true;
		// Clearing the flag lets the next pick or the robot check through MouseActions.
		m_duringAnimation=false;
	}
	
	private void CCChangeCoin1()
	{
		if(m_listM1.Count>0)
		{
			// The count minus m_listLength is the number of newly taken pieces in this row.
			// m_listM1 holds every piece from index 0 up to the clicked one, so earlier handovers
			// are subtracted. Example: on the first pick, 4 pieces of 10 jiao add 40. If pieces 0
			// to 6 are picked next, with m_listLength at 4, they add 10*(7-4) = 30.
			m_ss=int.Parse(m_listM1[0].name.Substring(5,4))*(m_listM1.Count-m_listLength);
		}
		else
		{
			m_ss=0;
		}
		
		if(m_listM2.Count>0)
		{
			// m_listLength1 and m_listLength2 do the same job for the second and third rows.
			m_ss1=int.Parse(m_listM2[0].name.Substring(5,4))*(m_listM2.Count-m_listLength1);
		}
		else
		{
			m_ss1=0;
		}
		
		if(m_listM3.Count>0)
		{
			m_ss2=int.Parse(m_listM3[0].name.Substring(5,4))*(m_listM3.Count-m_listLength2);
		}
		else
		{
			m_ss2=0;
		}
		
		
		// m_rbNumber carries this robot's running total between handovers, so the displayed amount
		// accumulates rather than replacing the last one.
		int s=m_ss+m_ss1+m_ss2+m_rbNumber;
		m_rbNumber=s;
		int yuan=s/10;
		int jiao=s-10*yuan;
		m_strText1=(s/10).ToString() + "元" + jiao.ToString() + "角";

		// m_listLength records the end of what has been handed over. The same counters are shared
		// by all three ChangeCoin variants, so robot 2 only counts pieces beyond those already
		// given to robot 1.
		if(m_listM1.Count>0)
		{
			m_listLength=m_listM1.Count;
		}
		// m_listM1 is cleared after each handover. FbCP refills it from index 0, which is why the
		// subtraction above is needed.
		m_listM1.Clear();
		if(m_listM2.Count>0)
		{
			m_listLength1=m_listM2.Count;
		}
		m_listM2.Clear();
		if(m_listM3.Count>0)
		{
			m_listLength2=m_listM3.Count;
		}
		m_listM3.Clear();
	}
	private void CCCoinMove3()
	{
		// Turns off RR100's collider so that robot stops receiving clicks once it has been
		// checked.
		GameObject.Find("RR100").GetComponent<BoxCollider2D>().enabled=false;
		// A robot counts as correct only when its running total text (child 1) equals the target
		// text (child 0) exactly, character for character.
		if(GameObject.Find("RR100").transform.GetChild(1).GetComponent<TextMesh>().text==GameObject.Find("RR100").transform.GetChild(0).GetComponent<TextMesh>().text)
		{
			GameObject.Find("RR100").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=false;
			GameObject.Find("RR100").transform.GetChild(0).GetComponent<MeshRenderer>().enabled=false;
			
			// The failure clone's texts are hidden so that only the success clone shows an amount
			// in this slot.
			GameObject.Find("RR120").transform.GetChild(0).GetComponent<MeshRenderer>().enabled=false;
			GameObject.Find("RR120").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=false;
			
			// RR11x is the robot variant shown on success and RR12x the one shown on failure. Only
			// one of the three sprites for a slot stays enabled.
			GameObject.Find("RR110").transform.GetChild(1).GetComponent<TextMesh>().text=GameObject.Find("RR100").transform.GetChild(1).GetComponent<TextMesh>().text;
			GameObject.Find("RR110").transform.GetChild(1).GetComponent<TextMesh>().fontSize=20;
			// The success clone takes over the running total and reveals the shop item it carries
			// as child 2, nudged 0.05 upward.
			GameObject.Find("RR110").GetComponent<SpriteRenderer>().enabled=true;
			GameObject.Find("RR110").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=true;
			GameObject.Find("RR110").transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
			GameObject.Find("RR110").transform.GetChild(2).transform.position=new Vector2(GameObject.Find("RR110").transform.GetChild(2).transform.position.x,GameObject.Find("RR110").transform.GetChild(2).transform.position.y+0.05f);
			GameObject.Find("RR100").GetComponent<SpriteRenderer>().enabled=false;
			GameObject.Find("RR120").GetComponent<SpriteRenderer>().enabled=false;
			// Clearing the flag returns control to the player for the next robot. Nothing else
			// happens until the player acts again.
			m_duringAnimation=false;
		}
		else
		{
			// The failure clone shows the running total the player reached, so the wrong amount
			// stays visible.
			GameObject.Find("RR100").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=false;
			
			GameObject.Find("RR120").transform.GetChild(1).GetComponent<TextMesh>().text=GameObject.Find("RR100").transform.GetChild(1).GetComponent<TextMesh>().text;
			GameObject.Find("RR120").transform.GetChild(1).GetComponent<TextMesh>().fontSize=20;
			GameObject.Find("RR120").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=true;
			
			// m_duringAnimation stays set on this path, so this class ignores input until NewTest
			// clears it.
			GameObject.Find("RR100").GetComponent<SpriteRenderer>().enabled=false;
			GameObject.Find("RR120").GetComponent<SpriteRenderer>().enabled=true;
			
			// A mismatch on any robot ends the question as wrong after one second. The remaining
			// robots are not checked.
			Invoke ("PassN",1);
		}
	}
	#endregion o

	#region iOS用到动作的方法l

	#endregion l

	#region 通用动作方法
	/// <summary>
	/// Same three-step chain as CCCoinMove, but aimed at RR101 and ending in CChangeCoin1 and
	/// m_strText2.
	/// </summary>
	private void CCoinMove()
	{
		for(int i=0;i<m_listM1.Count;i++)
		{
			if(m_currentLevel==1)
			{
				// Both faces of a note get the raised order here, whatever the question index.
				m_listM1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder=10;
				m_listM1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder=10;
			}
			else
			{
				m_listM1[i].GetComponent<SpriteRenderer>().sortingOrder=10;
			}
			iTween.MoveTo(m_listM1[i].gameObject,iTween.Hash("x",GameObject.Find("RR101").transform.position.x,"y",GameObject.Find("RR101").transform.position.y+3.7f,"time",1));
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			if(m_currentLevel==0)
			{
				m_listM2[i].GetComponent<SpriteRenderer>().sortingOrder=10;
			}
			else
			{
				m_listM2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder=10;
				m_listM2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder=10;
			}
			iTween.MoveTo(m_listM2[i].gameObject,iTween.Hash("x",GameObject.Find("RR101").transform.position.x,"y",GameObject.Find("RR101").transform.position.y+3.7f,"time",1));
		}
		for(int i=0;i<m_listM3.Count;i++)
		{
			if(m_currentLevel==0)
			{
				m_listM3[i].GetComponent<SpriteRenderer>().sortingOrder=10;
			}
			else
			{
				m_listM3[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder=10;
				m_listM3[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder=10;
			}
			iTween.MoveTo(m_listM3[i].gameObject,iTween.Hash("x",GameObject.Find("RR101").transform.position.x,"y",GameObject.Find("RR101").transform.position.y+3.7f,"time",1));
		}
		Invoke("CCoinMove1",1f);	
		
	}
	private void CCoinMove1()
	{
		for(int i=0;i<m_listM1.Count;i++)
		{
			iTween.ScaleTo(m_listM1[i].gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
			
			iTween.MoveTo(m_listM1[i].gameObject,iTween.Hash("x",GameObject.Find("RR101").transform.position.x,"y",GameObject.Find("RR101").transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			iTween.ScaleTo(m_listM2[i].gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
			
			iTween.MoveTo(m_listM2[i].gameObject,iTween.Hash("x",GameObject.Find("RR101").transform.position.x,"y",GameObject.Find("RR101").transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}
		for(int i=0;i<m_listM3.Count;i++)
		{
			iTween.ScaleTo(m_listM3[i].gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
			
			iTween.MoveTo(m_listM3[i].gameObject,iTween.Hash("x",GameObject.Find("RR101").transform.position.x,"y",GameObject.Find("RR101").transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}
		Invoke("CCoinMove2",0.5f);
	}
	/// <summary>
	/// Hides and parks RR101's queued pieces the same way CCCoinMove2 does, then shows RR101's
	/// updated running total.
	/// </summary>
	private void CCoinMove2()
	{
		for(int i=0;i<m_listM1.Count;i++)
		{
			if(m_currentLevel==1)
			{
				m_listM1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_listM1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
				m_listM1[i].GetComponent<BoxCollider2D>().enabled=false;
			}
			else
			{
				m_listM1[i].GetComponent<SpriteRenderer>().sortingOrder=-10;
				m_listM1[i].GetComponent<SpriteRenderer>().enabled=false;
				m_listM1[i].GetComponent<CircleCollider2D>().enabled=false;
			}
			m_listM1[i].transform.position=new Vector2(100,100);
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			if(m_currentLevel==0)
			{
				m_listM2[i].GetComponent<SpriteRenderer>().sortingOrder=-10;
				m_listM2[i].GetComponent<SpriteRenderer>().enabled=false;
				m_listM2[i].GetComponent<CircleCollider2D>().enabled=false;
			}
			else
			{
				m_listM2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_listM2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
				m_listM2[i].GetComponent<BoxCollider2D>().enabled=false;
			}
			
			m_listM2[i].transform.position=new Vector2(100,100);
		}
		for(int i=0;i<m_listM3.Count;i++)
		{
			if(m_currentLevel==0)
			{
				m_listM3[i].GetComponent<SpriteRenderer>().sortingOrder=-10;
				m_listM3[i].GetComponent<SpriteRenderer>().enabled=false;
				m_listM3[i].GetComponent<CircleCollider2D>().enabled=false;
			}
			else
			{
				m_listM3[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_listM3[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
				m_listM3[i].GetComponent<BoxCollider2D>().enabled=false;
			}
			m_listM3[i].transform.position=new Vector2(100,100);
		}
		
		GameObject.Find("RR101").transform.GetChild(1).transform.position=new Vector2(GameObject.Find("RR101").transform.position.x,GameObject.Find("RR101").transform.position.y+1.8f);
		GameObject.Find("RR101").transform.GetChild(1).GetComponent<TextMesh>().fontSize=20;
		// CChangeCoin1 updates m_rbNumber1 but shares the m_listLength counters with the other
		// robots.
		CChangeCoin1();
		GameObject.Find("RR101").transform.GetChild(1).GetComponent<TextMesh>().text=m_strText2;
		GameObject.Find("RR101").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=true;
		m_duringAnimation=false;
	}
	
	/// <summary>
	/// Same count as CCChangeCoin1, but it accumulates into m_rbNumber1 and writes m_strText2. For
	/// example, a running total of 30 plus a pick of two new 5-jiao coins gives 40, shown as 4元0角.
	/// </summary>
	private void CChangeCoin1()
	{
		if(m_listM1.Count>0)
		{
			m_sss=int.Parse(m_listM1[0].name.Substring(5,4))*(m_listM1.Count-m_listLength);
		}
		else
		{
			m_sss=0;
		}
		if(m_listM2.Count>0)
		{
			m_sss1=int.Parse(m_listM2[0].name.Substring(5,4))*(m_listM2.Count-m_listLength1);
		}
		else
		{
			m_sss1=0;
		}
		if(m_listM3.Count>0)
		{
			m_sss2=int.Parse(m_listM3[0].name.Substring(5,4))*(m_listM3.Count-m_listLength2);
		}
		else
		{
			m_sss2=0;
		}
		
		
		
		int s=m_sss+m_sss1+m_sss2+m_rbNumber1;
		m_rbNumber1=s;
		int yuan=s/10;
		int jiao=s-10*yuan;
		m_strText2=(s/10).ToString() + "元" + jiao.ToString() + "角";
		if(m_listM1.Count>0)
		{
			m_listLength=m_listM1.Count;
		}
		m_listM1.Clear();
		if(m_listM2.Count>0)
		{
			m_listLength1=m_listM2.Count;
		}
		m_listM2.Clear();
		if(m_listM3.Count>0)
		{
			m_listLength2=m_listM3.Count;
		}
		m_listM3.Clear();
	}
	/// <summary>
	/// Checks RR101 the same way CCCoinMove3 checks RR100, swapping in RR111 on a match or RR121 on
	/// a mismatch.
	/// </summary>
	private void CCoinMove3()
	{
		GameObject.Find("RR101").GetComponent<BoxCollider2D>().enabled=false;
		if(GameObject.Find("RR101").transform.GetChild(1).GetComponent<TextMesh>().text==GameObject.Find("RR101").transform.GetChild(0).GetComponent<TextMesh>().text)
		{
			GameObject.Find("RR101").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=false;
			GameObject.Find("RR101").transform.GetChild(0).GetComponent<MeshRenderer>().enabled=false;
			
			GameObject.Find("RR121").transform.GetChild(0).GetComponent<MeshRenderer>().enabled=false;
			GameObject.Find("RR121").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=false;
			
			GameObject.Find("RR111").transform.GetChild(1).GetComponent<TextMesh>().text=GameObject.Find("RR101").transform.GetChild(1).GetComponent<TextMesh>().text;
			GameObject.Find("RR111").transform.GetChild(1).GetComponent<TextMesh>().fontSize=20;
			GameObject.Find("RR111").GetComponent<SpriteRenderer>().enabled=true;
			GameObject.Find("RR111").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=true;
			GameObject.Find("RR111").transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
			
			GameObject.Find("RR111").transform.GetChild(2).transform.position=new Vector2(GameObject.Find("RR111").transform.GetChild(2).transform.position.x,GameObject.Find("RR111").transform.GetChild(2).transform.position.y+0.05f);
			GameObject.Find("RR101").GetComponent<SpriteRenderer>().enabled=false;
			GameObject.Find("RR121").GetComponent<SpriteRenderer>().enabled=false;
			// A match here also only unblocks input. The question then continues with the third
			// robot.
			m_duringAnimation=false;
		}
		else
		{
			GameObject.Find("RR101").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=false;
			
			GameObject.Find("RR121").transform.GetChild(1).GetComponent<TextMesh>().text=GameObject.Find("RR101").transform.GetChild(1).GetComponent<TextMesh>().text;
			GameObject.Find("RR121").transform.GetChild(1).GetComponent<TextMesh>().fontSize=20;
			GameObject.Find("RR121").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=true;
			
			GameObject.Find("RR101").GetComponent<SpriteRenderer>().enabled=false;
			GameObject.Find("RR121").GetComponent<SpriteRenderer>().enabled=true;
			
			Invoke ("PassN",1);
		}
	}
	
	/// <summary>
	/// Chain for the third robot RR102. It ends in ChangeCoin1 and m_strText3.
	/// </summary>
	private void CoinMove()
	{
		for(int i=0;i<m_listM1.Count;i++)
		{
			if(m_currentLevel==1)
			{
				m_listM1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder=10;
				m_listM1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder=10;
			}
			else
			{
				m_listM1[i].GetComponent<SpriteRenderer>().sortingOrder=10;
			}
			iTween.MoveTo(m_listM1[i].gameObject,iTween.Hash("x",GameObject.Find("RR102").transform.position.x,"y",GameObject.Find("RR102").transform.position.y+3.7f,"time",1));
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			if(m_currentLevel==0)
			{
				m_listM2[i].GetComponent<SpriteRenderer>().sortingOrder=10;
			}
			else
			{
				m_listM2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder=10;
				m_listM2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder=10;
			}
			iTween.MoveTo(m_listM2[i].gameObject,iTween.Hash("x",GameObject.Find("RR102").transform.position.x,"y",GameObject.Find("RR102").transform.position.y+3.7f,"time",1));
		}
		for(int i=0;i<m_listM3.Count;i++)
		{
			if(m_currentLevel==0)
			{
				m_listM3[i].GetComponent<SpriteRenderer>().sortingOrder=10;
			}
			else
			{
				m_listM3[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder=10;
				m_listM3[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder=10;
			}
			iTween.MoveTo(m_listM3[i].gameObject,iTween.Hash("x",GameObject.Find("RR102").transform.position.x,"y",GameObject.Find("RR102").transform.position.y+3.7f,"time",1));
		}
		Invoke("CoinMove1",1f);	
		
	}
	
	private void CoinMove1()
	{
		for(int i=0;i<m_listM1.Count;i++)
		{
			iTween.ScaleTo(m_listM1[i].gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
			
			iTween.MoveTo(m_listM1[i].gameObject,iTween.Hash("x",GameObject.Find("RR102").transform.position.x,"y",GameObject.Find("RR102").transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			iTween.ScaleTo(m_listM2[i].gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
			
			iTween.MoveTo(m_listM2[i].gameObject,iTween.Hash("x",GameObject.Find("RR102").transform.position.x,"y",GameObject.Find("RR102").transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}
		for(int i=0;i<m_listM3.Count;i++)
		{
			iTween.ScaleTo(m_listM3[i].gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
			
			iTween.MoveTo(m_listM3[i].gameObject,iTween.Hash("x",GameObject.Find("RR102").transform.position.x,"y",GameObject.Find("RR102").transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}
		Invoke("CoinMove2",0.5f);
	}
	/// <summary>
	/// Hides and parks RR102's queued pieces, then shows RR102's updated running total.
	/// </summary>
	private void CoinMove2()
	{
		for(int i=0;i<m_listM1.Count;i++)
		{
			if(m_currentLevel==1)
			{
				m_listM1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_listM1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
				m_listM1[i].GetComponent<BoxCollider2D>().enabled=false;
			}
			else
			{
				m_listM1[i].GetComponent<SpriteRenderer>().sortingOrder=-10;
				m_listM1[i].GetComponent<SpriteRenderer>().enabled=false;
				m_listM1[i].GetComponent<CircleCollider2D>().enabled=false;
			}
			m_listM1[i].transform.position=new Vector2(100,100);
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			if(m_currentLevel==0)
			{
				m_listM2[i].GetComponent<SpriteRenderer>().sortingOrder=-10;
				m_listM2[i].GetComponent<SpriteRenderer>().enabled=false;
				m_listM2[i].GetComponent<CircleCollider2D>().enabled=false;
			}
			else
			{
				m_listM2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_listM2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
				m_listM2[i].GetComponent<BoxCollider2D>().enabled=false;
			}
			
			m_listM2[i].transform.position=new Vector2(100,100);
		}
		for(int i=0;i<m_listM3.Count;i++)
		{
			if(m_currentLevel==0)
			{
				m_listM3[i].GetComponent<SpriteRenderer>().sortingOrder=-10;
				m_listM3[i].GetComponent<SpriteRenderer>().enabled=false;
				m_listM3[i].GetComponent<CircleCollider2D>().enabled=false;
			}
			else
			{
				m_listM3[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_listM3[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
				m_listM3[i].GetComponent<BoxCollider2D>().enabled=false;
			}
			m_listM3[i].transform.position=new Vector2(100,100);
		}
		
		GameObject.Find("RR102").transform.GetChild(1).transform.position=new Vector2(GameObject.Find("RR102").transform.position.x,GameObject.Find("RR102").transform.position.y+1.8f);
		GameObject.Find("RR102").transform.GetChild(1).GetComponent<TextMesh>().fontSize=20;
		ChangeCoin1();
		GameObject.Find("RR102").transform.GetChild(1).GetComponent<TextMesh>().text=m_strText3;
		GameObject.Find("RR102").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=true;
		m_duringAnimation=false;
	}
	
	/// <summary>
	/// Counts the third robot's handovers into m_rbNumber2. For example, picking pieces 0 to 6 of a
	/// 1-jiao row when m_listLength is already 4 from earlier picks adds 1*(7-4) = 3.
	/// </summary>
	private void ChangeCoin1()
	{
		if(m_listM1.Count>0)
		{
			m_ssss=int.Parse(m_listM1[0].name.Substring(5,4))*(m_listM1.Count-m_listLength);
		}
		else
		{
			m_ssss=0;
		}
		if(m_listM2.Count>0)
		{
			m_ssss1=int.Parse(m_listM2[0].name.Substring(5,4))*(m_listM2.Count-m_listLength1);
		}
		else
		{
			m_ssss1=0;
		}
		if(m_listM3.Count>0)
		{
			m_ssss2=int.Parse(m_listM3[0].name.Substring(5,4))*(m_listM3.Count-m_listLength2);
		}
		else
		{
			m_ssss2=0;
		}
		
		
		
		int s=m_ssss+m_ssss1+m_ssss2+m_rbNumber2;
		m_rbNumber2=s;
		int yuan=s/10;
		int jiao=s-10*yuan;
		m_strText3=(s/10).ToString() + "元" + jiao.ToString() + "角";
		if(m_listM1.Count>0)
		{
			m_listLength=m_listM1.Count;
		}
		m_listM1.Clear();
		if(m_listM2.Count>0)
		{
			m_listLength1=m_listM2.Count;
		}
		m_listM2.Clear();
		if(m_listM3.Count>0)
		{
			m_listLength2=m_listM3.Count;
		}
		m_listM3.Clear();
	}
	/// <summary>
	/// Final check on RR102. On a match the scene moves on to RobotMove1 after one second instead
	/// of unblocking input.
	/// </summary>
	private void CoinMove3()
	{
		GameObject.Find("RR102").GetComponent<BoxCollider2D>().enabled=false;
		if(GameObject.Find("RR102").transform.GetChild(1).GetComponent<TextMesh>().text==GameObject.Find("RR102").transform.GetChild(0).GetComponent<TextMesh>().text)
		{
			GameObject.Find("RR102").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=false;
			GameObject.Find("RR102").transform.GetChild(0).GetComponent<MeshRenderer>().enabled=false;
			
			GameObject.Find("RR122").transform.GetChild(0).GetComponent<MeshRenderer>().enabled=false;
			GameObject.Find("RR122").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=false;
			
			GameObject.Find("RR112").transform.GetChild(1).GetComponent<TextMesh>().text=GameObject.Find("RR102").transform.GetChild(1).GetComponent<TextMesh>().text;
			GameObject.Find("RR112").transform.GetChild(1).GetComponent<TextMesh>().fontSize=20;
			GameObject.Find("RR112").GetComponent<SpriteRenderer>().enabled=true;
			GameObject.Find("RR112").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=true;
			GameObject.Find("RR112").transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
			
			GameObject.Find("RR112").transform.GetChild(2).transform.position=new Vector2(GameObject.Find("RR112").transform.GetChild(2).transform.position.x,GameObject.Find("RR112").transform.GetChild(2).transform.position.y+0.05f);
			GameObject.Find("RR102").GetComponent<SpriteRenderer>().enabled=false;
			// m_duringAnimation is not cleared on this path either, so no further clicks are taken
			// while the robots leave.
			GameObject.Find("RR122").GetComponent<SpriteRenderer>().enabled=false;
			// Only the third robot's success triggers the pass. The first two only unblock input,
			// by clearing m_duringAnimation.
			Invoke("RobotMove1",1);
		}
		else
		{
			GameObject.Find("RR102").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=false;
			
			GameObject.Find("RR122").transform.GetChild(1).GetComponent<TextMesh>().text=GameObject.Find("RR102").transform.GetChild(1).GetComponent<TextMesh>().text;
			GameObject.Find("RR122").transform.GetChild(1).GetComponent<TextMesh>().fontSize=20;
			GameObject.Find("RR122").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=true;
			
			GameObject.Find("RR102").GetComponent<SpriteRenderer>().enabled=false;
			GameObject.Find("RR122").GetComponent<SpriteRenderer>().enabled=true;
			Invoke("PassN",1);
		}
		
	}
	private void RobotMove1()
	{
		for(int i=0;i<m_listRobot1.Count;i++)
		{
			// Moves every success-state robot off to the right. PassY fires one second later,
			// whether or not the move has finished.
			iTween.MoveTo(m_listRobot1[i].gameObject,iTween.Hash("x",10,"speed",5,"easetype",iTween.EaseType.linear));
		}
		
		// At speed 5, the slots at x -3, 0 and 3 need 13, 10 and 7 units to reach x 10, which
		// takes 2.6, 2.0 and 1.4 seconds. All three robots are therefore still moving when PassY
		// runs.
		Invoke ("PassY",1);
	}
	#endregion 通用动作方法

	#region 对结果进行判断的方法
	/// <summary>
	/// Places the player at the finish spot, marks the question correct and hands off to Finish.
	/// </summary>
	private void PassY()
	{
		p_player.transform.position=new Vector2(-8.62f,-2.88f);
		m_currentTestIsCorrect = true;
		
		Finish();
		
	}
	/// <summary>
	/// Failure counterpart of PassY, reached one second after the first robot check that fails.
	/// </summary>
	private void PassN()
	{
		p_player.transform.position=new Vector2(-8.62f,-2.88f);
		// On failure the middle beacon is placed just left of robot 0.
		p_beaconMiddle.transform.position=new Vector2(GameObject.Find("RR100").transform.position.x-1.0f,GameObject.Find("RR100").transform.position.y);
		m_currentTestIsCorrect = false;
		
		Finish();
	}
	private void PassN3()
	{
		p_player.transform.position=new Vector2(-8.62f,-2.88f);
		m_currentTestIsCorrect = false;
		
		Finish();
		
	}
	#endregion o

}
