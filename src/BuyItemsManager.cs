/*
 * Runs a paying exercise in which the child pays a robot a shown price in yuan and jiao by taking
 * coins (and, at levels 3-5, notes) from one to three rows. InitGameVariables draws the coin
 * kinds, multipliers and shop items for all six tests once. BuildSectionUI builds the current test
 * from those lists, and NewTest destroys everything and builds again. Mouse events choose how many
 * copies to take from each row, or none through the row's holder. Once every row is committed, the
 * taken pieces are animated into the robot, and the paid text is compared with the price text to
 * choose between the leaving robot and the wrong-amount robot before Finish records the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// All state lives in fields shared by the builder, the two input paths and the Invoke-driven
/// animation chain. These have to run in order: build, select and commit each row, animate, judge.
/// The per-test lists written once in InitGameVariables are read again on every rebuild, so they
/// must never be cleared between tests.
/// </summary>
public class BuyItemsManager : SectionManager
{
	/// <summary>
	/// Scene instances of the coin templates. The plain fields are loaded from assets ending in "1"
	/// and go into m_listCoin. The fields with a trailing digit are loaded from assets ending in
	/// "0" and go into m_listCoin1. NewTest destroys all of them before each rebuild.
	/// </summary>
	GameObject m_1FenCoin;
	GameObject m_2FenCoin;
	GameObject m_5FenCoin;
	GameObject m_1JiaoCoin;
	GameObject m_5JiaoCoin;
	GameObject m_1YuanCoin;
	GameObject m_1FenCoin1;
	GameObject m_2FenCoin2;
	GameObject m_5FenCoin5;
	GameObject m_1JiaoCoin1;
	GameObject m_5JiaoCoin5;
	GameObject m_1YuanCoin1;
	/// <summary>
	/// robot0 is the waiting robot at (0, -2.5). robot1 is the leaving robot used after a correct
	/// payment, and robot2 is the wrong-amount robot. Both start at (100, 100), off-screen, until
	/// CoinMove3 moves one of them onto robot0's position.
	/// </summary>
	GameObject m_robot0;
	GameObject m_robot1;
	GameObject m_robot2;
	
	GameObject m_gameobj;
	/// <summary>
	/// Labels 1, 3 and 5 carry the price under robot0, robot1 and robot2. Labels 2, 4 and 6 carry
	/// the paid amount, with 4 and 6 being the copies shown on robot1 and robot2. CoinMove3
	/// compares the text of label 2 with the text of label 1.
	/// </summary>
	GameObject m_text1;
	GameObject m_text2;
	GameObject m_text3;
	GameObject m_text4;
	GameObject m_text5;
	GameObject m_text6;
	GameObject m_text7;
	Vector2 m_vec2;
	/// <summary>
	/// Template objects the rows are copied from. m_listCoin and m_listCoin1 each hold three coins,
	/// in the order 5 jiao, 1 jiao, 1 yuan, one list per image set. m_listPaper holds the note
	/// templates in the note prefab's child order.
	/// </summary>
	List<GameObject> m_listCoin = new List<GameObject>();
	List<GameObject> m_listCoin1 = new List<GameObject>();
	List<GameObject> m_listPaper = new List<GameObject>();
	/// <summary>
	/// Pieces committed from rows 1, 2 and 3 for the payment. They are the same objects that sit in
	/// the row lists below. The animation moves and hides only these, and the paid amount is
	/// computed from their count and the value of their first entry.
	/// </summary>
	List<GameObject> m_listM1 = new List<GameObject>();
	List<GameObject> m_listM2 = new List<GameObject>();
	List<GameObject> m_listM3 = new List<GameObject>();
	
	/// <summary>
	/// The three visible rows, with ten copies each in index order 0..9. Row 1 is always coins.
	/// Rows 2 and 3 are coins at levels 1 and 2 and notes at levels 3-5. Unused rows stay empty, so
	/// loops over them do nothing.
	/// </summary>
	List<GameObject> m_listCoinComment = new List<GameObject>();
	List<GameObject> m_listCoinComment1 = new List<GameObject>();
	List<GameObject> m_listCoinComment2 = new List<GameObject>();
	/// <summary>
	/// Children of the shop prefab. m_listShopNumber[m_currentTest] picks the one shown under
	/// robot0.
	/// </summary>
	List<GameObject> m_listShop = new List<GameObject>();
	/// <summary>
	/// Per-test data, all indexed by m_currentTest and filled once for six tests. m_listNumber
	/// holds the multiplier, m_listShopNumber the shop child, and m_listCoinNumber,
	/// m_listCoinNumber1 and m_listCoinNumber2 the template index for rows 1, 2 and 3.
	/// </summary>
	List<int> m_listShopNumber = new List<int>();
	List<int> m_listCurrent = new List<int>();
	List<int> m_listCoinNumber = new List<int>();
	List<int> m_listCoinNumber1 = new List<int>();
	List<int> m_listCoinNumber2 = new List<int>();
	List<int> m_listNumber = new List<int>();
	/// <summary>
	/// Names of the template coins, appended in the same order as m_listCoin and m_listCoin1 and
	/// cleared by NewTest before the next build appends them again.
	/// </summary>
	List<string> m_listCoinName = new List<string>();
	List<string> m_listCoinName1 = new List<string>();
	List<GameObject> m_listMoneyCount = new List<GameObject>();
	
	/// <summary>
	/// Per-test scene objects: background, coin frame, shop parent, note parent and others. All are
	/// destroyed in NewTest and created again in BuildSectionUI.
	/// </summary>
	GameObject m_back;
	GameObject m_coinBorder;
	GameObject m_border13;
	GameObject m_shop;
	GameObject m_paper;
	/// <summary>
	/// The three row holders, named "T110", "T111" and "T112" in BuildSectionUI. Choosing a holder
	/// commits "take nothing" for its row. All three are created every test, even at levels that
	/// place fewer on screen, because the input code always clears the highlight on all of them.
	/// </summary>
	GameObject m_0000;
	GameObject m_0001;
	GameObject m_0002;
	/// <summary>
	/// m_obj is the object under the current enter or down event. m_obj2 is the last selection,
	/// which the tablet confirm button and the desktop commit code act on.
	/// </summary>
	GameObject m_obj;
	GameObject m_0;
	GameObject m_obj2;
	GameObject m_coin3;
	GameObject m_coin31;
	
	/// <summary>
	/// Working values for the random draws. They start at 100, which lies outside every drawn
	/// range, so the first comparison in each do-while always differs. NewTest sets them back to
	/// 100.
	/// </summary>
	int m_coinIndex0 = 100;
	int m_coinIndex1 = 100;
	int m_multiplier = 100;
	int m_lastMultiplier = 100;
	int m_coinIndex2 = 100;
	int m_f = 100;
	
	/// <summary>
	/// m_lastShopItemIndex also starts at 100, so the first shop draw in InitGameVariables is
	/// accepted whatever value comes up.
	/// </summary>
	int m_ddd = 100;	
	int m_shopItemIndex = 100;
	int m_lastShopItemIndex = 100;
	/// <summary>
	/// Per-row paid amounts in jiao, used by CChangeCoin1 and CCChangeCoin1. A row with nothing
	/// committed contributes 0.
	/// </summary>
	int m_ss = 0;
	int m_ss1 = 0;
	int m_ss2 = 0;
	/// <summary>
	/// m_strText is the price built by the ChangeCoin methods. m_strText1 is the paid amount built
	/// by ChangeCoin1, CChangeCoin1 and CCChangeCoin1. Both use the same
	/// "&lt;yuan&gt;元&lt;jiao&gt;角" layout.
	/// </summary>
	string m_strText;
	string m_strText1;
	/// <summary>
	/// Number of rows committed in the current test, through coins or through a holder. Payment
	/// starts when it equals the row count for the level: 1 at level 0, 2 at level 1, 3 from level
	/// 2 up.
	/// </summary>
	int m_click = 0;
	/// <summary>
	/// While true, MouseActions returns before any coin logic. NewTest resets it to false.
	/// </summary>
	bool m_moving = false;
     
	/// <summary>
	/// Index of the test being shown, 0..m_maxTest-1. Finish increments it only after a correct
	/// payment.
	/// </summary>
	int m_currentTest;
	bool m_currentTestIsCorrect;
	
	/// <summary>
	/// Set when the payment animation starts. It makes MouseActions ignore every event, including
	/// redo, until NewTest clears it.
	/// </summary>
	bool m_duringAnimation = false;
	/// <summary>
	/// Number of tests in the section. InitGameVariables fills every per-test list with this many
	/// entries, and Finish divides by it for progress.
	/// </summary>
	int m_maxTest = 6;
	int m_currentLevel;

	/// <summary>
	/// Prefab references loaded from the asset bundle. NewTest never destroys these, so they remain
	/// valid across tests.
	/// </summary>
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
	GameObject m_0Prefabs;
	GameObject m_shopPrefabs;
	GameObject m_paperPrefabs;
	GameObject m_0000Prefabs;
	
	GameObject m_backPrefabs;
	GameObject m_coinBorderPrefabs;
	GameObject m_border13Prefabs;
	
	// Use this for initialization
	void Start ()
	{
		BuildCommonUI();
		// Loads every prefab that InitAllfont and BuildSectionUI later use. It must come before
		// both of them.
		LoadAssetBundle();
		// Fills all per-test lists before any UI exists, because BuildSectionUI indexes those
		// lists by m_currentTest right away.
		InitGameVariables();
		m_currentTest = 0;
		
		// Runs before BuildSectionUI so the text prefab already carries the font when the seven
		// labels are copied from it.
		InitAllfont();
		BuildSectionUI();
	
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	#region Overrides    
    protected override void LoadAssetBundle()
    {
 	 	// Each name must match an asset in p_assetBundle. LoadAsset returns null for a missing
 	 	// name, and the Instantiate calls in BuildSectionUI would then fail.
 	 	m_backPrefabs = p_assetBundle.LoadAsset<GameObject>("back");
		m_coinBorderPrefabs = p_assetBundle.LoadAsset<GameObject>("coinBorder");
		m_border13Prefabs = p_assetBundle.LoadAsset<GameObject>("border13");
		m_shopPrefabs = p_assetBundle.LoadAsset<GameObject>("shop");
		m_paperPrefabs = p_assetBundle.LoadAsset<GameObject>("maoyeye");
		m_0000Prefabs = p_assetBundle.LoadAsset<GameObject>("0000");
	
		// For each coin kind, the unsuffixed field takes the asset ending in "1" and the suffixed
		// field the one ending in "0". BuildSectionUI puts the former into m_listCoin for tests
		// 0-2 and the latter into m_listCoin1 for tests 3-5.
		m_5JiaoCoinPrefabs = p_assetBundle.LoadAsset<GameObject>("5jiaoCoin1");
		m_5JiaoCoin5Prefabs = p_assetBundle.LoadAsset<GameObject>("5jiaoCoin0");
		m_1JiaoCoinPrefabs = p_assetBundle.LoadAsset<GameObject>("1jiaoCoin1");
		m_1JiaoCoin1Prefabs = p_assetBundle.LoadAsset<GameObject>("1jiaoCoin0");
		m_1YuanCoinPrefabs = p_assetBundle.LoadAsset<GameObject>("1yuanCoin1");
		m_1YuanCoin1Prefabs = p_assetBundle.LoadAsset<GameObject>("1yuanCoin0");
		m_5FenCoinPrefabs = p_assetBundle.LoadAsset<GameObject>("5fenCoin1");
		m_5FenCoin5Prefabs = p_assetBundle.LoadAsset<GameObject>("5fenCoin0");
		m_1FenCoinPrefabs = p_assetBundle.LoadAsset<GameObject>("1fenCoin1");
		m_1FenCoin1Prefabs = p_assetBundle.LoadAsset<GameObject>("1fenCoin0");
		m_2FenCoinPrefabs = p_assetBundle.LoadAsset<GameObject>("2fenCoin1");
		m_2FenCoin2Prefabs = p_assetBundle.LoadAsset<GameObject>("2fenCoin0");
		m_0Prefabs = p_assetBundle.LoadAsset<GameObject>("0");
		m_robot0Prefabs = p_assetBundle.LoadAsset<GameObject>("robot0");
		m_robot1Prefabs = p_assetBundle.LoadAsset<GameObject>("robot1");
		m_robot2Prefabs = p_assetBundle.LoadAsset<GameObject>("robot2");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("text");
		
    }

	/// <summary>
	/// Reads the level and prepares all per-test random data at once, before any UI is built.
	/// </summary>
	protected override void InitGameVariables()
	{
		 // The level chooses the row count and whether rows 2 and 3 hold coins or notes, both here
		 // and in BuildSectionUI and the input code.
		 m_currentLevel = GameController.Instance.currentLevel;
		 
		 // Sets the player's starting position for the section. PassY, PassN and PassN3 later move
		 // the player to (-8.62, -2.88).
		 p_player.transform.position = new Vector2(-3.72f,7.99f);
		 
         // Builds m_maxTest test descriptions up front. Each list is indexed by m_currentTest, so
         // all of them must hold exactly m_maxTest entries.
         for(int i=0;i<m_maxTest;i++)
		 {
           // m_listCurrent[i] == i. BuildSectionUI uses values below 3 to pick the m_listCoin
           // prefabs and values of 3 or more to pick the m_listCoin1 prefabs, so the first three
           // tests use one set of coin images and the last three use the other.
           m_listCurrent.Add(i);
		   
		   // Level 0 uses only m_listCoinNumber and level 1 only the first two lists, but all
		   // three lists are still filled so every level has six entries in each.
		   if(m_currentLevel<=2)
		   {
		   	// Levels 0-2 draw three different row indices from 0..2, so no two rows show the same
		   	// coin kind. Both coin lists hold exactly three entries.
		   	do
		 	{
		   	 // The three values are redrawn together until all differ. Example: the draw (1, 1, 0)
		   	 // is rejected, and (2, 0, 1) for index0, index2, index1 is kept, giving row 1 the
		   	 // 1-yuan coin, row 2 the 1-jiao coin and row 3 the 5-jiao coin.
		   	 m_coinIndex0 = Random.Range(0,3);
			 m_coinIndex2 = Random.Range(0,3);
			 m_coinIndex1 = Random.Range(0,3);
		 	}while(m_coinIndex0==m_coinIndex1||m_coinIndex0==m_coinIndex2||m_coinIndex1==m_coinIndex2);
		 	 m_listCoinNumber.Add(m_coinIndex0);
		 	 m_listCoinNumber1.Add(m_coinIndex1);
			 m_listCoinNumber2.Add(m_coinIndex2);
		   }else
		   {
		 	// Levels 3-5 keep one coin row (0..2) and draw two different note indices from 0..7.
		 	// These index m_listPaper, which therefore needs at least 8 children.
		 	m_coinIndex0 = Random.Range(0,3);
		 	 // Row 1 can use any of the three coins here, because it never needs to differ from
		 	 // the note rows.
		 	 m_listCoinNumber.Add(m_coinIndex0);	
		 	do{
			 m_coinIndex1 = Random.Range(0,8);
			 m_coinIndex2 = Random.Range(0,8);
			}while(m_coinIndex1==m_coinIndex2);
		 	 m_listCoinNumber1.Add(m_coinIndex1);
			 m_listCoinNumber2.Add(m_coinIndex2);
		   }
		   
		   // The multiplier is drawn from 1..10 (the upper bound of Random.Range is exclusive) and
		   // never repeats the previous test's value. m_lastMultiplier starts at 100, so the first draw is
		   // always accepted.
		   do{
			   // Example: with the previous multiplier 4, a draw of 4 is rejected and drawn again,
			   // while 7 is kept and becomes the new previous value.
			   m_multiplier = Random.Range(1,11);		
		 	} while(m_multiplier==m_lastMultiplier);
		   
		    // The accepted value is both remembered for the next test's comparison and stored as
		    // this test's multiplier.
		    m_lastMultiplier = m_multiplier;
			m_listNumber.Add(m_lastMultiplier);
			
			
			// Shop item index 0..30. Like the multiplier, it only differs from the previous test's
			// item, so two tests can still share an item as long as they are not next to each
			// other. m_listShop needs at least 31 children.
			do{
			   // Example: if test 2 drew item 12, test 3 cannot draw 12, but test 4 can.
			   m_shopItemIndex = Random.Range(0,31);		
		 	} while(m_lastShopItemIndex == m_shopItemIndex);
		   
		    m_lastShopItemIndex = m_shopItemIndex;
			m_listShopNumber.Add(m_lastShopItemIndex);
			
			
		   
		   
         }
	}
	
	/// <summary>
	/// Instantiates the shop off-screen at (100, 100) and collects its children as the item list.
	/// </summary>
	void SShop()
	{
		// Placed at (100, 100) so that only the selected child, moved in BuildSectionUI, shows on
		// screen. Because NewTest cleared m_listShop, each call fills it with this new shop's
		// children.
		m_shop = Instantiate(m_shopPrefabs,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		for(int i=0;i<m_shop.transform.childCount;i++)
		{
			// The list order is the child order, so m_listShopNumber value k always picks child k
			// of the shop prefab.
			m_listShop.Add(m_shop.transform.GetChild(i).gameObject);
		}
	}
	
	/// <summary>
	/// Builds one test: the row holders, the coin or note rows for the current level, the price
	/// label and the shop item. NewTest calls it again for every test.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// Builds the whole scene for m_currentTest. It depends on InitGameVariables having filled
		// the per-test lists and on NewTest having emptied the object lists, because every list
		// here is appended to, not replaced.
		p_beaconLeft.transform.position = new Vector2(-12.0f, 0.0f);
		SShop();
		// Background at the origin and coin frame at y = 2.5. Levels 2-5 stretch the frame
		// vertically further down.
		m_back = Instantiate(m_backPrefabs,new Vector2(0f, 0f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_coinBorder = Instantiate(m_coinBorderPrefabs,new Vector2(0f, 2.5f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_0 = Instantiate(m_0Prefabs,new Vector2(0f, 0f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		// Holders are created off-screen. Each level branch moves only the holders it uses next to
		// their rows, so the rest stay at (100, 100).
		m_0000 = Instantiate(m_0000Prefabs,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		// Row holders are named so that characters 1..3 read "110", "111" or "112". The mouse
		// handlers use those characters to tell a holder from a coin.
		m_0000.name = "T110";
		
		m_0001 = Instantiate(m_0000Prefabs,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_0001.name = "T111";
		
		m_0002 = Instantiate(m_0000Prefabs,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_0002.name = "T112";
		
		// The note parent is kept off-screen. Its children only serve as templates for the note
		// rows.
		m_paper = Instantiate(m_paperPrefabs,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		
		// Template coins stay at (100, 100). Their names are set right after creation so the row
		// copies inherit them, because Instantiate copies the name and adds "(Clone)".
		m_5JiaoCoin = Instantiate(m_5JiaoCoinPrefabs,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		// The coin name format is fixed: characters 1..3 are checked as a coin code in the mouse
		// handlers, and characters 5..8 are parsed as the value in jiao. Paired objects from both
		// lists share the same name so that they parse to the same value.
		m_5JiaoCoin.name = "C005角0005";
	    m_listCoinName.Add(m_5JiaoCoin.name);
		// The order of these adds fixes the meaning of a drawn index: 0 is the 5-jiao coin, 1 the
		// 1-jiao coin, 2 the 1-yuan coin. m_listCoin1 receives the same order below.
		m_listCoin.Add(m_5JiaoCoin);
		
		m_5JiaoCoin5 = Instantiate(m_5JiaoCoin5Prefabs,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_5JiaoCoin5.name = "C005角0005";
        m_listCoinName1.Add(m_5JiaoCoin5.name);
		m_listCoin1.Add(m_5JiaoCoin5);
		
		m_1JiaoCoin = Instantiate(m_1JiaoCoinPrefabs,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_1JiaoCoin.name = "C001角0001";
	    m_listCoinName.Add(m_1JiaoCoin.name);
		m_listCoin.Add(m_1JiaoCoin);
		
		m_1JiaoCoin1 = Instantiate(m_1JiaoCoin1Prefabs,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_1JiaoCoin1.name = "C001角0001";
    	m_listCoinName1.Add(m_1JiaoCoin1.name);
		m_listCoin1.Add(m_1JiaoCoin1);
		
		m_1YuanCoin = Instantiate(m_1YuanCoinPrefabs,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_1YuanCoin.name = "C001元0010";
	    m_listCoinName.Add(m_1YuanCoin.name);
		m_listCoin.Add(m_1YuanCoin);
		
		m_1YuanCoin1 = Instantiate(m_1YuanCoin1Prefabs,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_1YuanCoin1.name = "C001元0010";
        m_listCoinName1.Add(m_1YuanCoin1.name);
		m_listCoin1.Add(m_1YuanCoin1);
		
		for(int i=0;i<m_paper.transform.childCount;i++)
		{
			// Children 1 and 2 of each note start hidden. The per-test copies turn child 0 or
			// child 1 back on depending on which coin set the test uses.
			m_paper.transform.GetChild(i).GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
			m_paper.transform.GetChild(i).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = false;
			// Each note template needs at least three children, since GetChild(2) is read here. A
			// drawn index k from 0..7 selects child k of the note prefab.
			m_listPaper.Add(m_paper.transform.GetChild(i).gameObject);
		}
				
		
		// Seven labels from the text prefab, all off-screen until positioned below or in
		// CoinMove3. Since InitAllfont changed the prefab, they all use the Chinese font.
		m_text1 = Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_text2 = Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_text3 = Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_text4 = Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_text5 = Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_text6 = Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_text7 = Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		// Price labels 1, 3 and 5 start at zero and are overwritten with m_strText in each level
		// branch. Paid labels 2, 4 and 6 keep zero until a payment is computed.
		m_text1.GetComponent<TextMesh>().text = "0元0角";
		m_text3.GetComponent<TextMesh>().text = "0元0角";
		m_text5.GetComponent<TextMesh>().text = "0元0角";
		
		m_text2.GetComponent<TextMesh>().text = "0元0角";
		m_text4.GetComponent<TextMesh>().text = "0元0角";
		m_text6.GetComponent<TextMesh>().text = "0元0角";
		
		// robot0 sits below the rows at (0, -2.5). The shop item and the price label are
		// positioned relative to it at the end of this method.
		m_robot0 = Instantiate(m_robot0Prefabs,new Vector2(0f,-2.5f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_robot1 = Instantiate(m_robot1Prefabs,new Vector2(100.0f,100.0f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		m_robot2 = Instantiate(m_robot2Prefabs,new Vector2(100.0f,100.0f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
		
		m_robot0.GetComponent<BoxCollider2D>().enabled = false;
		
		// A row holds 10 copies of its coin. The copies' names get the index 0..9 appended, and
		// the mouse handlers later read that digit back as the "take coins up to here" count.
		if(m_currentLevel==0)
		{
			if(m_listCurrent[m_currentTest]<3)
			{
				for(int i=0;i<10;i++)
				{
					GameObject obj = Instantiate(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					// Instantiate names the copy "C005角0005(Clone)", nine characters plus seven,
					// so the appended digit lands at index 16. That is the index the input code
					// reads. Copy 3 of the 5-jiao row becomes "C005角0005(Clone)3".
					obj.name = obj.name + i.ToString();
					m_listCoinComment.Add(obj);			
				}
				
				// Row copies sit at x = -4, -3, ..., 5. The holder at x = -5.6 lies just left of
				// the first copy.
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					// Copies are laid out one unit apart starting at x = -4. z rises with the
					// index, which sets how they overlap.
					m_listCoinComment[i].transform.position = new Vector3(-4f+i,2.4f,(float)i);
				}
			}else if(m_listCurrent[m_currentTest]>=3)
			{
				for(int i=0;i<10;i++)
				{
					GameObject obj = Instantiate(m_listCoin1[m_listCoinNumber[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj.name = obj.name + i.ToString();
					m_listCoinComment.Add(obj);	
				}
				
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.position = new Vector3(-4f+i,2.4f,(float)i);
				}
			}
			
			
			// At level 0 the price is built from m_listCoin, whatever the test's image set. Both
			// sets carry identical names, so the parsed value is the same.
			ChangeCoin(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject);
			
			// The holder shares the row's y so it reads as the row's first slot. Hiding child 0
			// leaves only its other sprites visible, and child "2" stays as the highlight turned
			// on when the holder is chosen.
			m_0000.transform.position = new Vector2(-5.6f,2.4f);
			m_0000.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

			// The price label is only set after the ChangeCoin call above it, because that call
			// fills m_strText.
			m_text1.GetComponent<TextMesh>().text = m_strText;
			m_text3.GetComponent<TextMesh>().text = m_strText;
			m_text5.GetComponent<TextMesh>().text = m_strText;
		}else if(m_currentLevel==1)
		{
			if(m_listCurrent[m_currentTest]<3)
			{
				for(int i=0;i<10;i++)
				{
					GameObject obj = Instantiate(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj.name = obj.name + i.ToString();
					m_listCoinComment.Add(obj);	
					
					// The second row's copies come from m_listCoinNumber1. Since that index
					// differs from row 1's, the two rows have different name prefixes, which the
					// input code needs to tell them apart.
					GameObject obj1 = Instantiate(m_listCoin[m_listCoinNumber1[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj1.name = obj1.name + i.ToString();
					m_listCoinComment1.Add(obj1);	
				}
				
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					// Two rows at y = 3.42 and 1.58, with z stepping by 0.5 per copy instead of 1
					// as at level 0.
					m_listCoinComment[i].transform.position = new Vector3(-4f+i,3.42f,(float)i*0.5f);
					m_listCoinComment1[i].transform.position = new Vector3(-4f+i,1.58f,(float)i*0.5f);
				}
			}else if(m_listCurrent[m_currentTest]>=3)
			{
				for(int i=0;i<10;i++)
				{
					GameObject obj = Instantiate(m_listCoin1[m_listCoinNumber[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj.name = obj.name + i.ToString();
					m_listCoinComment.Add(obj);			


					GameObject obj1 = Instantiate(m_listCoin1[m_listCoinNumber1[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj1.name = obj1.name + i.ToString();
					m_listCoinComment1.Add(obj1);	
				}
				
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.position = new Vector3(-4f+i,3.42f,(float)i*0.5f);
					m_listCoinComment1[i].transform.position = new Vector3(-4f+i,1.58f,(float)i*0.5f);
				}
				
			}

			
			// Example: rows of 5 jiao and 1 yuan with multiplier 10 give (5 + 10) × 10 = 150,
			// shown as "15元0角", the largest price level 1 can produce.
			ChangeCoin11(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,m_listCoin[m_listCoinNumber1[m_currentTest]].gameObject);
			
			// The holders are placed at the same heights as the two rows. m_0002 stays off-screen
			// at this level.
			m_0000.transform.position = new Vector2(-5.6f,3.42f);
			m_0000.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			
			m_0001.transform.position = new Vector2(-5.6f,1.58f);
			m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

			m_text1.GetComponent<TextMesh>().text = m_strText;
			m_text3.GetComponent<TextMesh>().text = m_strText;
			m_text5.GetComponent<TextMesh>().text = m_strText;
		}else if(m_currentLevel==2)
		{
			// From level 2 up the coin border is stretched to fit three rows instead of one or
			// two.
			m_coinBorder.transform.localScale = new Vector3(1.0f,1.4f,1.0f);
			if(m_listCurrent[m_currentTest]<3)
			{
				for(int i=0;i<10;i++)
				{
					// Three coin rows from three distinct indices, so together they always show
					// all three coin kinds in some order.
					GameObject obj = Instantiate(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj.name = obj.name + i.ToString();
					m_listCoinComment.Add(obj);	
					
					GameObject obj1 = Instantiate(m_listCoin[m_listCoinNumber1[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj1.name = obj1.name + i.ToString();
					m_listCoinComment1.Add(obj1);
					
					GameObject obj2 = Instantiate(m_listCoin[m_listCoinNumber2[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj2.name = obj2.name + i.ToString();
					m_listCoinComment2.Add(obj2);	
					
				}
				
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					// For the m_listCoin set, rows 1 and 3 sit at 4.3 and 0.9, slightly away from
					// the holder heights 4.22 and 1.04 used below. The m_listCoin1 set uses the
					// holder heights exactly.
					m_listCoinComment[i].transform.position = new Vector3(-4f+i,4.3f,(float)i*0.5f);
					m_listCoinComment1[i].transform.position = new Vector3(-4f+i,2.64f,(float)i*0.5f);
					m_listCoinComment2[i].transform.position = new Vector3(-4f+i,0.9f,(float)i*0.5f);
				}

			}else if(m_listCurrent[m_currentTest]>=3)
			{
				for(int i=0;i<10;i++)
				{
					GameObject obj = Instantiate(m_listCoin1[m_listCoinNumber[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj.name = obj.name + i.ToString();
					m_listCoinComment.Add(obj);			


					GameObject obj1 = Instantiate(m_listCoin1[m_listCoinNumber1[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj1.name = obj1.name + i.ToString();
					m_listCoinComment1.Add(obj1);	
					
					GameObject obj2 = Instantiate(m_listCoin1[m_listCoinNumber2[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj2.name = obj2.name + i.ToString();
					m_listCoinComment2.Add(obj2);	
				}
				
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.position = new Vector3(-4f+i,4.22f,(float)i*0.5f);
					m_listCoinComment1[i].transform.position = new Vector3(-4f+i,2.64f,(float)i*0.5f);
					m_listCoinComment2[i].transform.position = new Vector3(-4f+i,1.04f,(float)i*0.5f);
				}
				
			}

			
			// All three coin kinds appear, so the sum is always 5 + 1 + 10 = 16 jiao. The price is
			// 16 times the multiplier: for example, 3 gives 48, shown as "4元8角".
			ChangeCoin111(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,m_listCoin[m_listCoinNumber1[m_currentTest]].gameObject,m_listCoin[m_listCoinNumber2[m_currentTest]].gameObject);
			
			m_0000.transform.position = new Vector2(-5.6f,4.22f);
			m_0000.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			
			m_0001.transform.position = new Vector2(-5.6f,2.64f);
			m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			
			m_0002.transform.position = new Vector2(-5.6f,1.04f);
			m_0002.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

			m_text1.GetComponent<TextMesh>().text = m_strText;
			m_text3.GetComponent<TextMesh>().text = m_strText;
			m_text5.GetComponent<TextMesh>().text = m_strText;
		}else if(m_currentLevel==3 || m_currentLevel==4 || m_currentLevel==5)
		{
			m_coinBorder.transform.localScale = new Vector3(1.0f,1.4f,1.0f);
			if(m_listCurrent[m_currentTest]<3)
			{
				for(int i=0;i<10;i++)
				{
					// Row 1 is still a coin row. Rows 2 and 3 are copies of the drawn note
					// templates.
					GameObject obj = Instantiate(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj.name = obj.name + i.ToString();
					m_listCoinComment.Add(obj);	
					GameObject obj1 = Instantiate(m_listPaper[m_listCoinNumber1[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					// For tests 0-2 the note shows child 0 and hides child 1. The branch for tests
					// 3-5 does the opposite, matching the coin image set used in row 1.
					obj1.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = false;
					obj1.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
					// The input code reads the copy digit at index 16 of this name as well. This
					// only works when the note template's name is nine characters long, since
					// Instantiate appends "(Clone)".
					obj1.name = obj1.name + i.ToString();
					m_listCoinComment1.Add(obj1);	
					
					GameObject obj2 = Instantiate(m_listPaper[m_listCoinNumber2[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj2.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = false;
					obj2.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
					obj2.name = obj2.name + i.ToString();
					m_listCoinComment2.Add(obj2);	
				}
				
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.position = new Vector3(-4f+i,4.3f,(float)i*0.5f);
					m_listCoinComment1[i].transform.position = new Vector3(-4f+i,2.64f,(float)i*0.5f);
					m_listCoinComment2[i].transform.position = new Vector3(-4f+i,0.9f,(float)i*0.5f);

				}

			}else if(m_listCurrent[m_currentTest]>=3)
			{
				for(int i=0;i<10;i++)
				{
					GameObject obj = Instantiate(m_listCoin1[m_listCoinNumber[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj.name = obj.name + i.ToString();
					m_listCoinComment.Add(obj);			
 
					GameObject obj1 = Instantiate(m_listPaper[m_listCoinNumber1[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj1.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
					obj1.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;
					obj1.name = obj1.name + i.ToString();
					m_listCoinComment1.Add(obj1);
					
					GameObject obj2 = Instantiate(m_listPaper[m_listCoinNumber2[m_currentTest]].gameObject,new Vector2(100f, 100f),Quaternion.Euler(0.0f, 0.0f, 0.0f));
					obj2.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
					obj2.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;
					obj2.name = obj2.name + i.ToString();
					m_listCoinComment2.Add(obj2);	
				}
				
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.position = new Vector3(-4f+i,4.22f,(float)i*0.5f);
					m_listCoinComment1[i].transform.position = new Vector3(-4f+i,2.64f,(float)i*0.5f);
					m_listCoinComment2[i].transform.position = new Vector3(-4f+i,1.04f,(float)i*0.5f);
				}
				
			}

			
			// The price uses the note templates, whose names are not clones, so characters 5..8
			// are read from the child names exactly as they stand in the note prefab.
			ChangeCoin111(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,m_listPaper[m_listCoinNumber1[m_currentTest]].gameObject,m_listPaper[m_listCoinNumber2[m_currentTest]].gameObject);
			
			m_0000.transform.position = new Vector2(-5.6f,4.22f);
			m_0000.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			
			m_0001.transform.position = new Vector2(-5.6f,2.64f);
			m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			
			m_0002.transform.position = new Vector2(-5.6f,1.04f);
			m_0002.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

			m_text1.GetComponent<TextMesh>().text = m_strText;
			m_text3.GetComponent<TextMesh>().text = m_strText;
			m_text5.GetComponent<TextMesh>().text = m_strText;
		}
		
		// The shop item for this test is enlarged and placed just under robot0. Child 0 stays
		// hidden until the payment is accepted.
		m_listShop[m_listShopNumber[m_currentTest]].transform.GetChild(2).transform.localScale = new Vector3(1.15f,1.15f,1.15f);
		m_listShop[m_listShopNumber[m_currentTest]].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
        // The item sits 0.6 below robot0. CoinMove3 re-parents it to robot1 on success so it
        // leaves with that robot.
        m_listShop[m_listShopNumber[m_currentTest]].transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y-0.6f);
		
		// Price labels go 1.17 below their robots. Labels 3 and 5 follow robot1 and robot2, which
		// are still off-screen here, so those labels stay hidden until CoinMove3 moves them.
		m_text1.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y-1.17f);
		m_text1.GetComponent<TextMesh>().fontSize = 30;
		m_text3.transform.position = new Vector2(m_robot1.transform.position.x,m_robot1.transform.position.y-1.17f);
		m_text3.GetComponent<TextMesh>().fontSize = 30;
		m_text5.transform.position = new Vector2(m_robot2.transform.position.x,m_robot2.transform.position.y-1.17f);
		m_text5.GetComponent<TextMesh>().fontSize = 30;
	}
	
	/// <summary>
	/// Single-row price used at level 0. With coin values 1, 5 or 10 and multipliers 1..10, the
	/// result ranges from "0元1角" to "10元0角".
	/// </summary>
	void ChangeCoin(GameObject obj)
	{
	  // Reads the coin's value from characters 5..8 of its name: for "C005角0005" that is "0005",
	  // so a 5-jiao coin counts as 5 and a 1-yuan coin ("C001元0010") as 10. Every amount in this
	  // class is therefore measured in jiao.
	  int a = int.Parse(obj.name.Substring(5,4));
	  // The single-denomination price is coin value times the per-test multiplier from
	  // m_listNumber (1..10). Example: a 5-jiao coin with multiplier 7 gives b = 35.
	  int b = a*m_listNumber[m_currentTest];
	  // Splits the jiao total into yuan and jiao: 35 / 10 gives c = 3 and d = 5, which formats as
	  // "3元5角".
	  int c = b/10;
	  int d = b-10*c;
	  // This string becomes the price label. CoinMove3 later compares it character for character
	  // with the paid label, so both must be formatted the same way.
	  m_strText = c.ToString()+"元"+d.ToString()+"角";
	}
	
	/// <summary>
	/// Sum of the two template values times the test's multiplier, split into yuan and jiao the
	/// same way as ChangeCoin.
	/// </summary>
	void ChangeCoin11(GameObject obj,GameObject obj1)
	{
	  // Two-row price: the two coin values are added first and then multiplied. Example: 1 jiao +
	  // 1 yuan = 11, and with multiplier 4 that is 44, shown as "4元4角".
	  int a = int.Parse(obj.name.Substring(5,4))+int.Parse(obj1.name.Substring(5,4));
	  int b = a*m_listNumber[m_currentTest];
	  int c = b/10;
	  int d = b-10*c;
	  m_strText = c.ToString()+"元"+d.ToString()+"角";
	}
	
	/// <summary>
	/// At level 2 the three values always add up to 16. At levels 3-5 the range depends on the note
	/// values read from their names.
	/// </summary>
	void ChangeCoin111(GameObject obj,GameObject obj1,GameObject obj2)
	{
	  // Three-row price, used from level 2 up. At levels 3-5 the second and third objects are
	  // notes from m_listPaper, so their names must follow the same value layout at characters
	  // 5..8 or int.Parse throws.
	  int a = int.Parse(obj.name.Substring(5,4))+int.Parse(obj1.name.Substring(5,4))+int.Parse(obj2.name.Substring(5,4));
	  int b = a*m_listNumber[m_currentTest];
	  int c = b/10;
	  int d = b-10*c;
	  m_strText = c.ToString()+"元"+d.ToString()+"角"; 
	}
	
	
	/// <summary>
	/// The per-test lists are kept and m_currentTest is unchanged, so NewTest rebuilds exactly the
	/// same price, rows and shop item.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
        NewTest();
	}
	
	/// <summary>
	/// Tablet input. A touch ("enter" or "down") on a coin or holder only selects it, highlights it
	/// and turns on the confirm button. A "down" on the confirm button then commits the remembered
	/// selection m_obj2, with the same row handling as the desktop "down" path in MouseActions.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		// Characters 1..3 of the name sort what was touched into a coin ("005", "001", "100",
		// "010", "020", "050") or a row holder ("110", "111", "112"). Any other name falls through
		// to the confirm-button check.
		string temp = sender.name.Substring(1,3);
		// Every object that raises events here must have a name of at least four characters, since
		// Substring(1,3) is read before any check.
		if(temp=="005"||temp=="001"||temp=="100"||temp=="010"||temp=="020"||temp=="050")
		{
			if(eventString == "enter"||eventString == "down")
			{
				m_obj = sender;
				ChangeiOSConfirmButton(true);
				// Character 16 is the copy index appended at creation. It only works as a single
				// digit because each row has at most 10 copies, 0..9.
				temp = m_obj.name.Substring(16,1);
				// All highlights on all three rows and all three holders are cleared first, so
				// only the new selection is shown.
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
				}
				for(int i=0;i<m_listCoinComment1.Count;i++)
				{
					m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
				}
				for(int i=0;i<m_listCoinComment2.Count;i++)
				{
					m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
				}
				m_0000.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
				m_0001.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
				m_0002.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
				// Level 0 has a single row, so the touched coin needs no row check.
				if(m_currentLevel ==0)
				{
					m_0000.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					// Highlights every coin up to and including the touched one: touching index 3
					// marks 4 coins.
					for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
					{
						m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
					}	
				}else if(m_currentLevel ==1)
				{
					// The row is identified by comparing the first five name characters with the
					// first copy of each row. Rows therefore need different prefixes, which the
					// distinct-index draws in InitGameVariables ensure.
					if(m_obj.name.Substring(0,5)==m_listCoinComment[0].name.Substring(0,5))
					{
						for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
						{
							m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
						}	
						m_0000.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					}else if(m_obj.name.Substring(0,5)==m_listCoinComment1[0].name.Substring(0,5))
					{
						for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
						{
							m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
						}	
						m_0001.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					}
					
				}else if(m_currentLevel ==2)
				{
					if(m_obj.name.Substring(0,5)==m_listCoinComment[0].name.Substring(0,5))
					{
						for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
						{
							m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
						}	
						m_0000.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					}else if(m_obj.name.Substring(0,5)==m_listCoinComment1[0].name.Substring(0,5))
					{
						for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
						{
							m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
						}	
						m_0001.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					}else if(m_obj.name.Substring(0,5)==m_listCoinComment2[0].name.Substring(0,5))
					{
						for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
						{
							m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
						}	
						m_0002.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					}
					
				}else if(m_currentLevel ==3 || m_currentLevel ==4 || m_currentLevel ==5)
				{
					if(m_obj.name.Substring(0,5)==m_listCoinComment[0].name.Substring(0,5))
					{
						for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
						{
							m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
						}	
						m_0000.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					}else if(m_obj.name.Substring(0,5)==m_listCoinComment1[0].name.Substring(0,5))
					{
						for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
						{
							m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
						}	
						m_0001.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					}else if(m_obj.name.Substring(0,5)==m_listCoinComment2[0].name.Substring(0,5))
					{
						for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
						{
							m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
						}	
						m_0002.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					}
					
				}
				
				// m_obj2 remembers the last selection so the confirm button can act on it later.
				// Touching the confirm button before any coin or holder leaves m_obj2 null.
				m_obj2 = m_obj;
				
			}
			
		}else if(temp=="110"||temp=="111"||temp=="112")
		{
			if(eventString == "enter"||eventString == "down")
			{
				m_obj = sender;
				ChangeiOSConfirmButton(true);
				m_0000.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
				m_0001.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
				m_0002.transform.Find("2").GetComponent<SpriteRenderer>().enabled =false;
				// Clearing the coin highlights here drops any coin selection made earlier in
				// another row, so only the holder shows as selected.
				for(int i=0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
				}
				for(int i=0;i<m_listCoinComment1.Count;i++)
				{
					m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
				}
				for(int i=0;i<m_listCoinComment2.Count;i++)
				{
					m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
				}
				
				if(temp == "110")
				{
					for(int i=0;i<m_listCoinComment.Count;i++)
					{
						m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled =false;
						// Selecting a holder means "take none from this row". Only its own
						// highlight is shown.
						m_0000.transform.Find("2").GetComponent<SpriteRenderer>().enabled =true;
					}

				}else if(temp == "111")
				{
					for(int i=0;i<m_listCoinComment1.Count;i++)
					{
						m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled =false;
						m_0001.transform.Find("2").GetComponent<SpriteRenderer>().enabled =true;
					}
				}else if(temp == "112")
				{
					for(int i=0;i<m_listCoinComment2.Count;i++)
					{
						m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled =false;
						m_0002.transform.Find("2").GetComponent<SpriteRenderer>().enabled =true;
					}
				}
				
				m_obj2 = m_obj;
				
			}
			
		}
		
		// On tablets a touch only selects; the separate confirm button commits the choice.
		if(sender == p_iOSConfirmButton)
		{
			// The selection's code decides between the coin commit and the holder commit below.
			// The confirm button itself is not a coin, so its own name is not tested.
			temp = m_obj2.name.Substring(1,3);
			if(eventString == "down")
			{
				// The button is turned off on commit, so a further confirm needs a new selection
				// first, which turns the button back on.
				ChangeiOSConfirmButton(false);
				if(temp=="005"||temp=="001"||temp=="100"||temp=="010"||temp=="020"||temp=="050"||temp=="000")
				{
					// m_click counts committed rows. Payment is animated once it reaches the
					// number of rows for the level: 1, 2 or 3.
					m_click++;
					if(m_currentLevel ==0)
					{
						m_0000.SetActive(false);
						// Example: committing copy 3 moves copies 0..3 into m_listM1, which is
						// four coins, and hides copies 4..9.
						int a = int.Parse(m_obj2.name.Substring(16,1));
						for(int i=0;i<m_listCoinComment.Count;i++)
						{
							// Colliders for the whole row are switched off so that a row can only
							// be committed once.
							m_listCoinComment[i].transform.GetComponent<CircleCollider2D>().enabled = false;
						}		
						for(int i=0;i<=a;i++)
						{
							m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							m_listM1.Add(m_listCoinComment[i].gameObject);
						}	
						// Coins after the chosen one are hidden rather than destroyed. They stay
						// in m_listCoinComment so NewTest can still destroy them.
						for(int i=a+1;i<m_listCoinComment.Count;i++)
						{
							m_listCoinComment[i].transform.GetComponent<SpriteRenderer>().enabled = false;
							m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
						}	
						// Level 0 has one row, so a single commit starts the payment animation at
						// once without checking m_click.
						CoinMove();
					}else if(m_currentLevel ==1)
					{
						// The chosen row is found by its five-character prefix. Only that row's
						// holder is hidden and only that row's colliders are turned off, so the
						// other row stays selectable.
						if(m_obj2.name.Substring(0,5)==m_listCoinComment[0].name.Substring(0,5))
						{
							m_0000.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							for(int i=0;i<m_listCoinComment.Count;i++)
							{
								m_listCoinComment[i].transform.GetComponent<CircleCollider2D>().enabled = false;
							}		
							
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM1.Add(m_listCoinComment[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment.Count;i++)
							{
								m_listCoinComment[i].transform.GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
						}else if(m_obj2.name.Substring(0,5)==m_listCoinComment1[0].name.Substring(0,5))
						{
							m_0001.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							for(int i=0;i<m_listCoinComment1.Count;i++)
							{
								m_listCoinComment1[i].transform.GetComponent<CircleCollider2D>().enabled = false;
							}		
							
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM2.Add(m_listCoinComment1[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment1.Count;i++)
							{
								m_listCoinComment1[i].transform.GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
					    }
						
						// The animation starts only after the second row is committed. The first
						// commit only stores its coins in m_listM1 or m_listM2.
						if(m_click==2)
						{
							CCoinMove();
						}
						
					}else if(m_currentLevel ==2)
					{
						if(m_obj2.name.Substring(0,5)==m_listCoinComment[0].name.Substring(0,5))
						{
							m_0000.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							for(int i=0;i<m_listCoinComment.Count;i++)
							{
							    m_listCoinComment[i].transform.GetComponent<CircleCollider2D>().enabled = false;
							}		
							
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM1.Add(m_listCoinComment[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment.Count;i++)
							{
								m_listCoinComment[i].transform.GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
						}else if(m_obj2.name.Substring(0,5)==m_listCoinComment1[0].name.Substring(0,5))
						{
							m_0001.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							for(int i=0;i<m_listCoinComment1.Count;i++)
							{
								m_listCoinComment1[i].transform.GetComponent<CircleCollider2D>().enabled = false;
							}		
							
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM2.Add(m_listCoinComment1[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment1.Count;i++)
							{
								m_listCoinComment1[i].transform.GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
					    }else if(m_obj2.name.Substring(0,5)==m_listCoinComment2[0].name.Substring(0,5))
						{
							m_0002.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							
							for(int i=0;i<m_listCoinComment2.Count;i++)
							{
								m_listCoinComment2[i].transform.GetComponent<CircleCollider2D>().enabled = false;
							}		
							
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM3.Add(m_listCoinComment2[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment2.Count;i++)
							{
								m_listCoinComment2[i].transform.GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
					    }
						// Three commits, one per row, are needed before the coins and notes move.
						// Rows committed through a holder also count toward m_click.
						if(m_click==3)
						{
							CCCoinMove();
						}
					}else if(m_currentLevel ==3 || m_currentLevel ==4 || m_currentLevel ==5)
					{
						if(m_obj2.name.Substring(0,5)==m_listCoinComment[0].name.Substring(0,5))
						{
							m_0000.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							for(int i=0;i<m_listCoinComment.Count;i++)
							{
								m_listCoinComment[i].transform.GetComponent<CircleCollider2D>().enabled = false;
							}		
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM1.Add(m_listCoinComment[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment.Count;i++)
							{
								m_listCoinComment[i].transform.GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
						}else if(m_obj2.name.Substring(0,5)==m_listCoinComment1[0].name.Substring(0,5))
						{
							m_0001.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							
							for(int i=0;i<m_listCoinComment1.Count;i++)
							{
								// Note rows use BoxCollider2D instead of CircleCollider2D, so only
								// levels 3-5 disable that type for rows 1 and 2.
								m_listCoinComment1[i].transform.GetComponent<BoxCollider2D>().enabled = false;
							}		
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM2.Add(m_listCoinComment1[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment1.Count;i++)
							{
								// Notes have no SpriteRenderer on the root, so each child sprite
								// is hidden separately.
								m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment1[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
					    }else if(m_obj2.name.Substring(0,5)==m_listCoinComment2[0].name.Substring(0,5))
						{
							m_0002.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							for(int i=0;i<m_listCoinComment2.Count;i++)
							{
								m_listCoinComment2[i].transform.GetComponent<BoxCollider2D>().enabled = false;
							}		
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM3.Add(m_listCoinComment2[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment2.Count;i++)
							{
								m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment2[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
					    }
						if(m_click==3)
						{
							CCCoinMove();
						}
					}

				}else if(temp=="110"||temp=="111"||temp=="112")
				{
					// A holder commit takes no pieces. The whole row and its holder are
					// deactivated, which also stops their colliders from raising further events.
					m_click++;
					if(m_currentLevel==0)
					{
						for(int i=0;i<m_listCoinComment.Count;i++)
						{
							m_listCoinComment[i].gameObject.SetActive(false);
						}
					    m_0000.SetActive(false);
						// At level 0 nothing is paid, so judging starts without animation and with
						// m_text2 still at "0元0角". Any price is at least "0元1角", so this always
						// leads to the wrong-amount robot.
						CoinMove3();
					}else if(m_currentLevel==1)
					{
						if(temp == "110")
					{
						for(int i=0;i<m_listCoinComment.Count;i++)
						{
							m_listCoinComment[i].gameObject.SetActive(false);
						}
						m_0000.SetActive(false);
					}else if(temp == "111")
					{
						for(int i=0;i<m_listCoinComment1.Count;i++)
						{
							m_listCoinComment1[i].gameObject.SetActive(false);
						}
						m_0001.SetActive(false);
					}
					
					if(m_click==2)
						{
							CCoinMove();
						}
					}else if(m_currentLevel>=2)
					{
						if(temp=="110")
						{
							for(int i=0;i<m_listCoinComment.Count;i++)
							{
								m_listCoinComment[i].gameObject.SetActive(false);
							}
							m_0000.SetActive(false);
						}else if(temp=="111")
						{
							for(int i=0;i<m_listCoinComment1.Count;i++)
							{
								m_listCoinComment1[i].gameObject.SetActive(false);
							}
							m_0001.SetActive(false);
						}else if(temp=="112")
						{
							for(int i=0;i<m_listCoinComment2.Count;i++)
							{
								m_listCoinComment2[i].gameObject.SetActive(false);
							}
							m_0002.SetActive(false);
						}
						
					if(m_click==3)
						{
							CCCoinMove();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Entry point for every mouse event in the section. The checks run in order: animation lock,
	/// base handling, p_blocked, m_moving, redo, status bar, then either the tablet or the desktop
	/// coin logic.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is ignored for the whole time the payment animation is running.
		if(m_duringAnimation)
			return;
		
		// The base handler runs before p_blocked is checked, so it still receives events that this
		// class then ignores.
		base.MouseActions(sender, eventString);
		if (p_blocked)
			return;
		if(m_moving)
			return;
		
		// A redo rebuilds the current test and turns off the confirm button, but the event still
		// goes on to the checks below.
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}
		
		// Status-bar items are handled by the base class alone and never reach the coin logic.
		if(sender.transform.parent == p_statusBar.transform)
			return;
		
		// Tablets take the select-then-confirm path. The desktop path below highlights on hover
		// and commits on click.
		if(ResourceManager.Instance.isTablet)
			iOSMouseActions(sender, eventString);
		else
		{
			// Same name-code split as the tablet path. The same name-length rule applies to every
			// sender that reaches here.
			string temp = sender.name.Substring(1,3);
			if(temp=="005"||temp=="001"||temp=="100"||temp=="010"||temp=="020"||temp=="050")
			{
				// Hovering highlights from copy 0 up to the hovered copy, so the child can see how
				// many pieces a click would take. Example: hovering copy 5 lights six copies.
				if(eventString == "enter")
				{
					m_obj = sender;
					
					// Character 16 is the copy digit added in BuildSectionUI. Coin templates have
					// nine-character names and Instantiate adds "(Clone)".
					temp = m_obj.name.Substring(16,1);
					for(int i=0;i<m_listCoinComment.Count;i++)
					{
						m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					}
					for(int i=0;i<m_listCoinComment1.Count;i++)
					{
						m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					}
					for(int i=0;i<m_listCoinComment2.Count;i++)
					{
						m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					}
					if(m_currentLevel ==0)
					{
						m_0000.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
						for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
						{
							m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
						}	
					}else if(m_currentLevel ==1)
					{
						if(m_obj.name.Substring(0,5)==m_listCoinComment[0].name.Substring(0,5))
						{
							for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
							{
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
							}	
							m_0000.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
						}else if(m_obj.name.Substring(0,5)==m_listCoinComment1[0].name.Substring(0,5))
						{
							for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
							{
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
							}	
							m_0001.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
						}
						
					}else if(m_currentLevel ==2)
					{
						if(m_obj.name.Substring(0,5)==m_listCoinComment[0].name.Substring(0,5))
						{
							for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
							{
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
							}	
							m_0000.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
						}else if(m_obj.name.Substring(0,5)==m_listCoinComment1[0].name.Substring(0,5))
						{
							for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
							{
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
							}	
							m_0001.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
						}else if(m_obj.name.Substring(0,5)==m_listCoinComment2[0].name.Substring(0,5))
						{
							for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
							{
								m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
							}	
							m_0002.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
						}
						
					}else if(m_currentLevel ==3 || m_currentLevel ==4 || m_currentLevel ==5)
					{
						if(m_obj.name.Substring(0,5)==m_listCoinComment[0].name.Substring(0,5))
						{
							for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
							{
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
							}	
							m_0000.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
						}else if(m_obj.name.Substring(0,5)==m_listCoinComment1[0].name.Substring(0,5))
						{
							for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
							{
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
							}	
							m_0001.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
						}else if(m_obj.name.Substring(0,5)==m_listCoinComment2[0].name.Substring(0,5))
						{
							for(int i=0;i<=int.Parse(m_obj.name.Substring(16,1));i++)
							{
								m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = true;
							}	
							m_0002.transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
						}
						
					}
					
					m_obj2 = m_obj;
					
				}
				
				if(eventString == "down")
				{
					// On desktop a click commits straight away. The sender is taken directly,
					// because "down" may arrive without a matching "enter".
					m_obj2 = sender;
					// The commit work repeats the tablet confirm path: the row's colliders are
					// turned off, the taken copies go to an m_listM list, the rest are hidden, and
					// the animation starts once m_click reaches the level's row count.
					m_click++;
					if(m_currentLevel ==0)
					{
						m_0000.SetActive(false);
						int a = int.Parse(m_obj2.name.Substring(16,1));
						for(int i=0;i<m_listCoinComment.Count;i++)
						{
							m_listCoinComment[i].transform.GetComponent<CircleCollider2D>().enabled = false;
						}		
						for(int i=0;i<=a;i++)
						{
							m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							m_listM1.Add(m_listCoinComment[i].gameObject);
						}	
						for(int i=a+1;i<m_listCoinComment.Count;i++)
						{
							m_listCoinComment[i].transform.GetComponent<SpriteRenderer>().enabled = false;
							m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
						}	
						CoinMove();
					}else if(m_currentLevel ==1)
					{
						if(m_obj2.name.Substring(0,5)==m_listCoinComment[0].name.Substring(0,5))
						{
							m_0000.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							for(int i=0;i<m_listCoinComment.Count;i++)
							{
								m_listCoinComment[i].transform.GetComponent<CircleCollider2D>().enabled = false;
							}		
							
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM1.Add(m_listCoinComment[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment.Count;i++)
							{
								m_listCoinComment[i].transform.GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
						}else if(m_obj2.name.Substring(0,5)==m_listCoinComment1[0].name.Substring(0,5))
						{
							m_0001.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							for(int i=0;i<m_listCoinComment1.Count;i++)
							{
								m_listCoinComment1[i].transform.GetComponent<CircleCollider2D>().enabled = false;
							}		
							
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM2.Add(m_listCoinComment1[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment1.Count;i++)
							{
								m_listCoinComment1[i].transform.GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
					    }
						
						if(m_click==2)
						{
							CCoinMove();
						}
						
					}else if(m_currentLevel ==2)
					{
						if(m_obj2.name.Substring(0,5)==m_listCoinComment[0].name.Substring(0,5))
						{
							m_0000.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							for(int i=0;i<m_listCoinComment.Count;i++)
							{
							    m_listCoinComment[i].transform.GetComponent<CircleCollider2D>().enabled = false;
							}		
							
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM1.Add(m_listCoinComment[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment.Count;i++)
							{
								m_listCoinComment[i].transform.GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
						}else if(m_obj2.name.Substring(0,5)==m_listCoinComment1[0].name.Substring(0,5))
						{
							m_0001.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							for(int i=0;i<m_listCoinComment1.Count;i++)
							{
								m_listCoinComment1[i].transform.GetComponent<CircleCollider2D>().enabled = false;
							}		
							
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM2.Add(m_listCoinComment1[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment1.Count;i++)
							{
								m_listCoinComment1[i].transform.GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
					    }else if(m_obj2.name.Substring(0,5)==m_listCoinComment2[0].name.Substring(0,5))
						{
							m_0002.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							
							for(int i=0;i<m_listCoinComment2.Count;i++)
							{
								m_listCoinComment2[i].transform.GetComponent<CircleCollider2D>().enabled = false;
							}		
							
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM3.Add(m_listCoinComment2[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment2.Count;i++)
							{
								m_listCoinComment2[i].transform.GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
					    }
						if(m_click==3)
						{
							CCCoinMove();
						}
					}else if(m_currentLevel ==3 || m_currentLevel ==4 || m_currentLevel ==5)
					{
						if(m_obj2.name.Substring(0,5)==m_listCoinComment[0].name.Substring(0,5))
						{
							m_0000.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							for(int i=0;i<m_listCoinComment.Count;i++)
							{
								m_listCoinComment[i].transform.GetComponent<CircleCollider2D>().enabled = false;
							}		
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM1.Add(m_listCoinComment[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment.Count;i++)
							{
								m_listCoinComment[i].transform.GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
						}else if(m_obj2.name.Substring(0,5)==m_listCoinComment1[0].name.Substring(0,5))
						{
							m_0001.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							
							for(int i=0;i<m_listCoinComment1.Count;i++)
							{
								m_listCoinComment1[i].transform.GetComponent<BoxCollider2D>().enabled = false;
							}		
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM2.Add(m_listCoinComment1[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment1.Count;i++)
							{
								m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment1[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment1[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
					    }else if(m_obj2.name.Substring(0,5)==m_listCoinComment2[0].name.Substring(0,5))
						{
							m_0002.SetActive(false);
				            int a = int.Parse(m_obj2.name.Substring(16,1));
							for(int i=0;i<m_listCoinComment2.Count;i++)
							{
								m_listCoinComment2[i].transform.GetComponent<BoxCollider2D>().enabled = false;
							}		
							for(int i=0;i<=a;i++)
							{
								m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
								m_listM3.Add(m_listCoinComment2[i].gameObject);
							}	
							for(int i=a+1;i<m_listCoinComment2.Count;i++)
							{
								m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment2[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment2[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
								m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
							}	
					    }
						if(m_click==3)
						{
							CCCoinMove();
						}
					}

				}
				
				// Moving the pointer away clears every row's highlight, not only the one under the
				// pointer.
				if(eventString == "exit")
				{
					for(int i=0;i<m_listCoinComment.Count;i++)
					{
						m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					}
					for(int i=0;i<m_listCoinComment1.Count;i++)
					{
						m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					}
					for(int i=0;i<m_listCoinComment2.Count;i++)
					{
						m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled = false;
					}
				}
				
				// Runs after every coin event on desktop, whatever its event string.
				StartAnimation();
				
			}else if(temp=="110"||temp=="111"||temp=="112")
			{
				if(eventString == "enter")
				{
					// Unlike coin hover, holder hover leaves the other rows' highlights unchanged
					// and lights only the hovered holder.
					m_obj = sender;

					if(temp == "110")
					{
						for(int i=0;i<m_listCoinComment.Count;i++)
						{
						m_listCoinComment[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled =false;
							m_0000.transform.Find("2").GetComponent<SpriteRenderer>().enabled =true;
						}

					}else if(temp == "111")
					{
						for(int i=0;i<m_listCoinComment1.Count;i++)
						{
						m_listCoinComment1[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled =false;
							m_0001.transform.Find("2").GetComponent<SpriteRenderer>().enabled =true;
						}
					}else if(temp == "112")
					{
						for(int i=0;i<m_listCoinComment2.Count;i++)
						{
						m_listCoinComment2[i].transform.Find("2").GetComponent<SpriteRenderer>().enabled =false;
							m_0002.transform.Find("2").GetComponent<SpriteRenderer>().enabled =true;
						}
					}
							
					

					// A holder hover is remembered as the last selection, just like a coin hover.
					m_obj2 = m_obj;
				}
				if(eventString == "down")
				{
					// The holder commit matches the tablet path: the whole row and its holder are
					// deactivated, and the animation starts once m_click reaches the row count.
					m_click++;
					if(m_currentLevel==0)
					{
						for(int i=0;i<m_listCoinComment.Count;i++)
						{
							m_listCoinComment[i].gameObject.SetActive(false);
						}
					    m_0000.SetActive(false);
						CoinMove3();
					}else if(m_currentLevel==1)
					{
						if(temp == "110")
					{
						for(int i=0;i<m_listCoinComment.Count;i++)
						{
							m_listCoinComment[i].gameObject.SetActive(false);
						}
						m_0000.SetActive(false);
					}else if(temp == "111")
					{
						for(int i=0;i<m_listCoinComment1.Count;i++)
						{
							m_listCoinComment1[i].gameObject.SetActive(false);
						}
						m_0001.SetActive(false);
					}
					
					if(m_click==2)
						{
							CCoinMove();
						}
					}else if(m_currentLevel>=2)
					{
						if(temp=="110")
						{
							for(int i=0;i<m_listCoinComment.Count;i++)
							{
								m_listCoinComment[i].gameObject.SetActive(false);
							}
							m_0000.SetActive(false);
						}else if(temp=="111")
						{
							for(int i=0;i<m_listCoinComment1.Count;i++)
							{
								m_listCoinComment1[i].gameObject.SetActive(false);
							}
							m_0001.SetActive(false);
						}else if(temp=="112")
						{
							for(int i=0;i<m_listCoinComment2.Count;i++)
							{
								m_listCoinComment2[i].gameObject.SetActive(false);
							}
							m_0002.SetActive(false);
						}
						
					if(m_click==3)
						{
							CCCoinMove();
						}
					}
				}
				// Leaving a holder clears only that holder's highlight. Leaving a coin clears
				// every row.
				if(eventString == "exit")
				{
					if(temp=="110")
					{
						m_0000.transform.Find("2").GetComponent<SpriteRenderer>().enabled =false;
					}else if(temp=="111")
					{
						m_0001.transform.Find("2").GetComponent<SpriteRenderer>().enabled =false;
					}else if(temp=="112")
					{
						m_0002.transform.Find("2").GetComponent<SpriteRenderer>().enabled =false;
					}
				}
				
			}
				
		}
	}
	
	/// <summary>
	/// Changes the text prefab loaded from the bundle, not any scene label, so only labels
	/// instantiated afterwards get the Chinese font.
	/// </summary>
	void InitAllfont()
	{
		// The renderer's material is set to the font's material as well, which TextMesh needs for
		// the glyphs of the new font to show.
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
	/// <summary>
	/// Tears down the current test's objects and builds the next one from the shared per-test
	/// lists.
	/// </summary>
	protected override void NewTest()
	{
		// Everything the test created is destroyed before BuildSectionUI rebuilds it. The prefab
		// references stay, because only instances are destroyed.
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
		
		// Clearing these lists matters as much as destroying their objects. BuildSectionUI and
		// SShop only append, so stale entries would shift every index for the next test.
		DesstroyList(m_listCoin);
		DesstroyList(m_listCoin1);
		DesstroyList(m_listCoinComment);
		DesstroyList(m_listCoinComment1);
		DesstroyList(m_listCoinComment2);
		DesstroyList(m_listShop);
		DesstroyList(m_listPaper);
		
		// The m_listM entries are objects already held in the row lists. Emptying them here means
		// the next test's payment starts with no committed pieces.
		DesstroyList(m_listM1);
		DesstroyList(m_listM2);
		DesstroyList(m_listM3);
		
		
		// The name lists are cleared here because BuildSectionUI appends to them again for each
		// test.
		m_listCoinName.Clear();
		m_listCoinName1.Clear();
		
		m_moving = false;
		m_duringAnimation = false;
		
		// The click count must be reset, otherwise the row-count checks would never match again in
		// the next test.
		m_click = 0;
		// Only the working values are reset. The per-test lists stay unchanged, so BuildSectionUI
		// reads the data drawn for the current m_currentTest.
		m_coinIndex0=100;
		m_coinIndex1=100;
		m_multiplier=100;
		m_lastMultiplier=100;
		m_coinIndex2=100;
		m_f=100;
		m_ddd=100;
		// Rebuilds with the current m_currentTest: the next test after a success, or the same one
		// after a redo or failure.
		BuildSectionUI();

		// The tablet confirm button starts off until the first selection in the new test.
		ChangeiOSConfirmButton(false);
	}
	
	/// <summary>
	/// Destroys every object in the list and then empties it, so the list can be filled again for
	/// the next test.
	/// </summary>
	void DesstroyList(List<GameObject> list)
	{
		// Destroy is deferred to the end of the frame, so the list can be cleared right after
		// without losing the pending destructions.
		for(int i=0;i<list.Count;i++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}
	
	
	void UpdatePlayerOnFailure()
	{
		// Only forwards to the base implementation.
		base.UpdatePlayerOnFailure();
	}

    void StartAnimation()
	{
		
	}

	void Finish()
	{
		// m_currentTestIsCorrect is set by PassY, PassN or PassN3 just before this call, and
		// RedoCurrentTest sets it to false.
		if (m_currentTestIsCorrect)
		{
			m_currentTest++; 
			// Progress is the number of passed tests over m_maxTest: after the third success it is
			// 3/6 = 0.5.
			float progressPercentage = (float)m_currentTest/(float)m_maxTest;
		

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progressPercentage);
		}
		else
		{
			// On failure m_currentTest stays the same, so any later NewTest rebuilds the same
			// test.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Must be started with StartCoroutine. It waits one second before calling OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		
		OnTestFinished();
	}
	
	/// <summary>
	/// First stage of the one-row payment animation. Each taken coin moves to 3.7 above robot0 over
	/// one second.
	/// </summary>
	void CoinMove()
	{
		// Blocks input from now on. NewTest clears this flag again.
		m_duringAnimation = true;
		for(int i=0;i<m_listM1.Count;i++)
		{
			// All coins share the same target point, so they stack at one spot above robot0 before
			// shrinking.
			iTween.MoveTo(m_listM1[i].gameObject, iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+3.7f,"time",1));
		}
		// The second stage starts when the one-second move has finished. It shrinks the coins into
		// the robot over 0.5 s.
		Invoke("CoinMove1",1.0f);
	}
	
	void CoinMove1()
	{
		// Scaling to zero while moving down to 1.76 above robot0 makes the coins look as if they
		// drop into it. Both tweens last 0.5 s, matching the next Invoke delay.
		for(int i=0;i<m_listM1.Count;i++)
		{
			iTween.ScaleTo(m_listM1[i].gameObject, iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.easeOutExpo));
			iTween.MoveTo(m_listM1[i].gameObject, iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.easeOutExpo));
		}
	
	 Invoke("CoinMove2",0.5f);
	}
	
	void CoinMove2()
	{

		for(int i=0;i<m_listM1.Count;i++)
		{
			// The coins are only deactivated, not destroyed; NewTest destroys them through
			// m_listM1.
			m_listM1[i].transform.gameObject.SetActive(false);
		}
		
		    // The paid label goes 1.74 above robot0, shifted 0.29 left, near where the coins
		    // vanished.
		    m_text2.transform.position = new Vector2(m_robot0.transform.position.x-0.29f,m_robot0.transform.position.y+1.74f);
			m_text2.GetComponent<TextMesh>().fontSize = 20;
			// The paid text has to be written into m_text2 before CoinMove3 runs, because
			// CoinMove3 reads it from the label, not from m_strText1.
			ChangeCoin1();
			m_text2.GetComponent<TextMesh>().text = m_strText1;
			
	     // From the first click, the full sequence is 1 s of rising, 0.5 s of shrinking, then this
	     // judgement.
	     CoinMove3();
	}
	
	
	void ChangeCoin1()
	{
	  
	  // Paid amount for level 0 is one coin's value times the number of coins taken. Example: 6
	  // coins of 5 jiao gives 30, shown as "3元0角". An empty m_listM1 would throw here, but
	  // CoinMove3 runs without this path when the "110" holder is chosen.
	  int a = int.Parse(m_listM1[0].name.Substring(5,4))*int.Parse(m_listM1.Count.ToString());
	  
	  int b = a;
	  int c = b/10;
	  int d = b-10*c;
	  m_strText1 = c.ToString()+"元"+d.ToString()+"角";
	}
	
	/// <summary>
	/// Compares the paid amount with the price and sends off either the leaving robot or the
	/// wrong-amount robot.
	/// </summary>
	void CoinMove3()
	{
		// robot0's collider is turned off again before the robots are swapped.
		m_robot0.GetComponent<BoxCollider2D>().enabled = false;
		// Correctness is judged by comparing the paid text with the price text, not by comparing
		// numbers. Any change to the "元"/"角" formatting has to be made in both the price and the
		// paid-amount builders. If the child never paid, m_text2 still holds "0元0角" from
		// BuildSectionUI.
		if(m_text2.GetComponent<TextMesh>().text == m_text1.GetComponent<TextMesh>().text)
		{
			
			// The price and paid labels on robot0 and robot2 are hidden, so only robot1's copies
			// (labels 3 and 4) stay visible.
			m_text1.GetComponent<MeshRenderer>().enabled = false;
			m_text2.GetComponent<MeshRenderer>().enabled = false;
			m_text5.GetComponent<MeshRenderer>().enabled = false;
			m_text6.GetComponent<MeshRenderer>().enabled = false;
			

			// On success the leaving robot takes robot0's place, and the labels and the shop item
			// are re-parented to it so they move off-screen together in RobotMove1.
			m_robot1.transform.position = m_robot0.transform.position;
			
			// Label 4 shows the paid amount 1.89 above and label 3 the price 1.17 below the
			// robot's position. Both move with robot1 once re-parented.
			m_text4.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y+1.89f);
			m_text3.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y-1.17f);
			
			m_text4.GetComponent<TextMesh>().text = m_text2.GetComponent<TextMesh>().text;
			m_text4.GetComponent<TextMesh>().fontSize = 20;
			m_robot0.GetComponent<SpriteRenderer>().enabled = false;
			m_text4.transform.parent = m_robot1.transform;
			m_text3.transform.parent = m_robot1.transform;
			m_listShop[m_listShopNumber[m_currentTest]].transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y-0.5f);
			m_listShop[m_listShopNumber[m_currentTest]].transform.parent = m_robot1.transform;
			// Child 0 of the shop item, hidden since BuildSectionUI, appears once the payment is
			// accepted.
			m_listShop[m_listShopNumber[m_currentTest]].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
			// The one-second delay lets the child see the matched amount before the robot starts
			// moving.
			Invoke("RobotMove1",1f);
		}else
		{
		    // On failure the wrong-amount robot replaces robot0 and shows the paid amount above
		    // itself. PassN then ends the test as failed.
		    m_robot2.transform.position = m_robot0.transform.position;
		    // Only the paid label moves to the failure robot. Price label 1 stays visible under
		    // robot0's position for comparison.
		    m_text2.GetComponent<MeshRenderer>().enabled = false;
			m_text6.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y+1.89f);
			m_text6.GetComponent<TextMesh>().text = m_text2.GetComponent<TextMesh>().text;
			m_text6.GetComponent<TextMesh>().fontSize = 20;
			m_robot0.GetComponent<SpriteRenderer>().enabled = false;
			Invoke("PassN",1f);
		}
		
	}
	
	
	void RobotMove1()
	{
		// PassY is called through iTween's oncomplete, so success is only recorded after the robot
		// has finished moving to x = 10.
		iTween.MoveTo(m_robot1, iTween.Hash("x", 10,"speed",5,"oncomplete","PassY","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.easeOutExpo));
	}
	
	/// <summary>
	/// Two-row version of CoinMove for level 1. Either list may be empty when that row was
	/// committed through its holder, in which case its loop does nothing.
	/// </summary>
	void CCoinMove()
	{
		m_duringAnimation = true;
		for(int i=0;i<m_listM1.Count;i++)
		{
			iTween.MoveTo(m_listM1[i].gameObject, iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+3.7f,"time",1));
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			iTween.MoveTo(m_listM2[i].gameObject, iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+3.7f,"time",1));
		}
		// Same timing as CoinMove: one second to rise, then the shrinking stage.
		Invoke("CCoinMove1",1f);
	}
	
	/// <summary>
	/// Both rows shrink into robot0 together over 0.5 s, with the same targets as the one-row
	/// animation.
	/// </summary>
	void CCoinMove1()
	{
		for(int i=0;i<m_listM1.Count;i++)
		{
			iTween.ScaleTo(m_listM1[i].gameObject, iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.easeOutExpo));
			iTween.MoveTo(m_listM1[i].gameObject, iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.easeOutExpo));
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			iTween.ScaleTo(m_listM2[i].gameObject, iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.easeOutExpo));
			iTween.MoveTo(m_listM2[i].gameObject, iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.easeOutExpo));
		}
	 Invoke("CCoinMove2",0.5f);
	}
	
	/// <summary>
	/// Hides the taken pieces of both rows, writes the two-row paid amount into m_text2 and judges
	/// it.
	/// </summary>
	void CCoinMove2()
	{

		for(int i=0;i<m_listM1.Count;i++)
		{
			m_listM1[i].transform.gameObject.SetActive(false);
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			m_listM2[i].transform.gameObject.SetActive(false);
		}
		 
		   m_text2.transform.position = new Vector2(m_robot0.transform.position.x-0.29f,m_robot0.transform.position.y+1.74f);
			m_text2.GetComponent<TextMesh>().fontSize = 20;
		     // CChangeCoin1 runs before the label is set, because it fills m_strText1.
		     CChangeCoin1();
			m_text2.GetComponent<TextMesh>().text = m_strText1;
			
	     CoinMove3();
	}
	
	
	/// <summary>
	/// Paid amount for two rows, in jiao. Each list comes from a single row, so its first entry's
	/// value times its count is that row's share.
	/// </summary>
	void CChangeCoin1()
	{
	  if(m_listM1.Count>0)
	  {
		 // Each row contributes its coin value times the count taken from that row. A row that was
		 // skipped through its holder contributes 0 instead of throwing on an empty list.
		 m_ss = int.Parse(m_listM1[0].name.Substring(5,4))*int.Parse(m_listM1.Count.ToString());
	  }else
	  {
		  m_ss = 0;
	  }	

	  if(m_listM2.Count>0)
	  {
		m_ss1 = int.Parse(m_listM2[0].name.Substring(5,4))*int.Parse(m_listM2.Count.ToString());
	  }else
	  {
		  m_ss1 = 0;
	  }
	  
	   
	  // Example: 3 one-jiao coins (3) plus 2 one-yuan coins (20) gives 23, shown as "2元3角".
	  int e = m_ss+m_ss1;
	  
	  int c = e/10;
	  int d = e-10*c;
	  m_strText1 = c.ToString()+"元"+d.ToString()+"角";
	  
	}
	
	/// <summary>
	/// Three-row version of CoinMove for levels 2-5. At levels 3-5, m_listM2 and m_listM3 hold note
	/// copies, which move and shrink the same way as coins.
	/// </summary>
	void CCCoinMove()
	{
		m_duringAnimation = true;
		for(int i=0;i<m_listM1.Count;i++)
		{
			iTween.MoveTo(m_listM1[i].gameObject, iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+3.7f,"time",1));
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			iTween.MoveTo(m_listM2[i].gameObject, iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+3.7f,"time",1));
		}

		for(int i=0;i<m_listM3.Count;i++)
		{
			iTween.MoveTo(m_listM3[i].gameObject, iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+3.7f,"time",1));
		}
		// Same one-second rise before the shrink stage as in the one- and two-row versions.
		Invoke("CCCoinMove1",1f);
	}
	
	/// <summary>
	/// The three rows shrink together over 0.5 s toward 1.76 above robot0.
	/// </summary>
	void CCCoinMove1()
	{
		for(int i=0;i<m_listM1.Count;i++)
		{
			iTween.ScaleTo(m_listM1[i].gameObject, iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.easeOutExpo));
			iTween.MoveTo(m_listM1[i].gameObject, iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.easeOutExpo));
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			iTween.ScaleTo(m_listM2[i].gameObject, iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.easeOutExpo));
			iTween.MoveTo(m_listM2[i].gameObject, iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.easeOutExpo));
		}
		for(int i=0;i<m_listM3.Count;i++)
		{
			iTween.ScaleTo(m_listM3[i].gameObject, iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.easeOutExpo));
			iTween.MoveTo(m_listM3[i].gameObject, iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+1.76f,"time",0.5f,"easetype",iTween.EaseType.easeOutExpo));
		}
		
	 Invoke("CCCoinMove2",0.5f);
	}
	
	/// <summary>
	/// Hides all taken pieces, writes the three-row paid amount and judges it.
	/// </summary>
	void CCCoinMove2()
	{

		for(int i=0;i<m_listM1.Count;i++)
		{
			m_listM1[i].transform.gameObject.SetActive(false);
		}
		for(int i=0;i<m_listM2.Count;i++)
		{
			m_listM2[i].transform.gameObject.SetActive(false);
		}
		for(int i=0;i<m_listM3.Count;i++)
		{
			m_listM3[i].transform.gameObject.SetActive(false);
		}
		    m_text2.transform.position = new Vector2(m_robot0.transform.position.x-0.29f,m_robot0.transform.position.y+1.74f);
			m_text2.GetComponent<TextMesh>().fontSize = 20;
			// CCChangeCoin1 fills m_strText1 first, then the label is copied from it.
			CCChangeCoin1();
			m_text2.GetComponent<TextMesh>().text = m_strText1;
			
	     CoinMove3();
	}
	
	
	void CCChangeCoin1()
	{
	  if(m_listM1.Count>0)
	  {
		 m_ss = int.Parse(m_listM1[0].name.Substring(5,4))*int.Parse(m_listM1.Count.ToString());
	  }else
	  {
		  m_ss = 0;
	  }	

	  if(m_listM2.Count>0)
	  {
		m_ss1 = int.Parse(m_listM2[0].name.Substring(5,4))*int.Parse(m_listM2.Count.ToString());
	  }else
	  {
		  m_ss1 = 0;
	  }
	  
	  if(m_listM3.Count>0)
	  {
		// At levels 3-5 this value comes from characters 5..8 of a note copy's name, the same
		// layout ChangeCoin111 reads from the note template.
		m_ss2 = int.Parse(m_listM3[0].name.Substring(5,4))*int.Parse(m_listM3.Count.ToString());
	  }else
	  {
		  m_ss2 = 0;
	  }
	  
	  // Same rule as CChangeCoin1 extended to three rows. Example: rows worth 5, 10 and 50 with
	  // counts 1, 2 and 0 give 5 + 20 + 0 = 25, shown as "2元5角".
	  int e = m_ss+m_ss1+m_ss2;
	  
	  int c = e/10;
	  int d = e-10*c;
	  m_strText1 = c.ToString()+"元"+d.ToString()+"角";
	  
	}
	
	/// <summary>
	/// Puts the player back in place and records the test as passed.
	/// </summary>
	void PassY()
	{
		// Called by iTween when robot1 has left. The player moves to the same spot as in PassN and
		// PassN3.
		p_player.transform.position = new Vector2(-8.62f,-2.88f);
		m_currentTestIsCorrect = true;
		Finish();
		
	}
	
	/// <summary>
	/// Invoked one second after CoinMove3 shows the wrong-amount robot. It records the test as
	/// failed.
	/// </summary>
	void PassN()
	{	
		p_player.transform.position = new Vector2(-8.62f,-2.88f);
		// The middle beacon is placed just to the left of the wrong-amount robot.
		p_beaconMiddle.transform.position = new Vector2(m_robot2.transform.position.x-1,m_robot2.transform.position.y);
		m_currentTestIsCorrect = false;
		Finish();
	}
	
	/// <summary>
	/// Same as PassN but does not move the middle beacon.
	/// </summary>
	void PassN3()
	{
		p_player.transform.position = new Vector2(-8.62f,-2.88f);
		
		m_currentTestIsCorrect = false;
		Finish();
	}
	#endregion //EndOverrides
}
