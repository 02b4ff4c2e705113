/*
 * Runs a coin-recognition section over six rounds, where the player feeds coins into a robot. At
 * level 0 the player clicks the one coin whose label matches the label under the robot. At levels
 * 1–3 the player feeds coins from one, two or three rows until the robot's running amount equals a
 * target, then clicks the robot to submit. Start loads prefabs, draws every round's coins and
 * count up front, then builds the scene; MouseActions routes clicks into iTween chains whose
 * oncomplete callbacks step through the animation and end in Finish; NewTest tears everything down
 * and rebuilds it for the current round. Amounts are held in fen, parsed from coin object names,
 * and compared as formatted "元角分" strings, while m_duringAnimation blocks input during animations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Hooks into SectionManager through the overridden LoadAssetBundle, InitGameVariables,
/// BuildSectionUI, MouseActions and NewTest, and uses its p_ fields (asset bundle, player, beacons,
/// status bar, redo button).
/// </summary>
public class IdentifyCoinManager : SectionManager {

	// local variables
	
	private GameObject m_1FenCoin;
	private GameObject m_2FenCoin;
	private GameObject m_5FenCoin;
	private GameObject m_1JiaoCoin;
	private GameObject m_5JiaoCoin;
	private GameObject m_1YuanCoin;

	/// <summary>
	/// A second set of the same six coins, built from the "…0" prefabs and given the same names as
	/// the first set, so either set parses to identical values.
	/// </summary>
	private GameObject m_1FenCoin1;
	private GameObject m_2FenCoin2;
	private GameObject m_5FenCoin5;
	private GameObject m_1JiaoCoin1;
	private GameObject m_5JiaoCoin5;
	private GameObject m_1YuanCoin1;
	
	/// <summary>
	/// robot0 receives coins; on a match robot1 takes its place and drives off, and on a mismatch
	/// robot2 takes its place.
	/// </summary>
	private GameObject m_robot0;
	private GameObject m_robot1;
	private GameObject m_robot2;
	private GameObject m_rbb;
	private GameObject m_gameobj;
	/// <summary>
	/// Text roles as the code uses them: text1, text3 and text5 show the target under robot0,
	/// robot1 and robot2; text2 shows what robot0 has taken in; text4 and text6 show the result on
	/// the success or failure robot; text7 holds the level 1 prompt.
	/// </summary>
	private GameObject m_text1;
	private GameObject m_text2;
	private GameObject m_text3;
	private GameObject m_text4;
	private GameObject m_text5;
	private GameObject m_text6;
	private GameObject m_text7;
    private GameObject m_text1fen;
    private GameObject m_text2fen;
    private GameObject m_text5fen;
    private GameObject m_text1jiao;
    private GameObject m_text5jiao;
    private GameObject m_text1yuan;
    private Vector2 m_vec2;
    private GameObject m_back;
	private GameObject m_coinBorder;
	private GameObject m_border13;
	private GameObject m_obj;
	private GameObject m_0;
	/// <summary>
	/// Holds 0..m_maxTest-1, so m_listCurrent[m_currentTest] equals m_currentTest; values below 3
	/// choose the first coin set and 3 or more choose the second.
	/// </summary>
	private List<int>  m_listCurrent = new List<int>();
	/// <summary>
	/// Per-round coin indexes (0–5) into m_listCoin / m_listCoin1; the three lists give the first,
	/// second and third row, and within one round they are always distinct.
	/// </summary>
	private List<int> m_listCoinNumber = new List<int>();
	private List<int> m_listCoinNumber1 = new List<int>();
	private List<int> m_listCoinNumber2 = new List<int>();
	/// <summary>
	/// Per-round count (1–10) by which the coin values are multiplied to form the target amount.
	/// </summary>
	private List<int> m_listNumber = new List<int>();
	/// <summary>
	/// Both lists keep the order 5角, 1角, 1元, 5分, 1分, 2分, so an index picks the same denomination in
	/// either set.
	/// </summary>
	private List<GameObject> m_listCoin = new List<GameObject>();
	private List<GameObject> m_listCoin1 = new List<GameObject>(); 
	/// <summary>
	/// Denomination labels, parallel by index to m_listCoin; they are also placed under m_listCoin1
	/// in the second-set rounds.
	/// </summary>
	private List<GameObject> m_listCoinCount = new List<GameObject>();
	/// <summary>
	/// Rows of ten clones of a round's chosen coin: the first, second and third row at levels 1–3.
	/// </summary>
	private List<GameObject> m_listCoinComment = new List<GameObject>();
	private List<GameObject> m_listCoinComment1 = new List<GameObject>();
	private List<GameObject> m_listCoinComment2 = new List<GameObject>();
	/// <summary>
	/// Target amount as "X元Y角Z分", written by ChangeCoin, ChangeCoin11 or ChangeCoin111.
	/// </summary>
	private string m_strText;
	/// <summary>
	/// Running amount after the latest coin, written by ChangeCoin1.
	/// </summary>
	private string m_strText1;
	/// <summary>
	/// Coin names parallel to m_listCoin and m_listCoin1; the first two characters are the label
	/// and the next three the value in fen.
	/// </summary>
	private List<string> m_listCoinName = new List<string>(); 
	private List<string> m_listCoinName1 = new List<string>(); 
	private List<GameObject> m_listMoneyCount = new List<GameObject>();
	private int m_click;
	private bool m_moving;
	private bool m_enter;
	private bool m_enter1;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set while a coin flight or robot check runs; MouseActions ignores all input while it is
	/// true.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;


    /// <summary>
    /// 100 lies outside both the coin range 0–5 and the count range 1–10, so the first draw of each
    /// loop is never rejected for matching a leftover value.
    /// </summary>
    private int m_coinIndex0 = 100;
    private int m_coinIndex1 = 100;
    private int m_multiplier = 100;
    private int m_lastMultiplier = 100;
    private int m_coinIndex2 = 100;
    private int m_f= 100;
    /// <summary>
    /// Amount fed into robot0 so far, in fen, rebuilt from m_text2's text on every coin.
    /// </summary>
    private int m_runningTotal = 100;

	/// <summary>
	/// Number of rounds; it sizes the per-round lists and is the denominator of the status-bar
	/// fraction.
	/// </summary>
	private int m_maxTest = 6;



	private GameObject m_1FenCoinPrefabs;
	private GameObject m_2FenCoinPrefabs;
	private GameObject m_5FenCoinPrefabs;
	private GameObject m_1JiaoCoinPrefabs;
	private GameObject m_5JiaoCoinPrefabs;
	private GameObject m_1YuanCoinPrefabs;

	private GameObject m_1FenCoin1Prefabs;
	private GameObject m_2FenCoin2Prefabs;
	private GameObject m_5FenCoin5Prefabs;
	private GameObject m_1JiaoCoin1Prefabs;
	private GameObject m_5JiaoCoin5Prefabs;
	private GameObject m_1YuanCoin1Prefabs;
	
	private GameObject m_robot0Prefabs;
	private GameObject m_robot1Prefabs;
	private GameObject m_robot2Prefabs;
	private GameObject m_textPrefabs;
	private GameObject m_0Prefabs;
	private GameObject m_backPrefabs;
	private GameObject m_coinBorderPrefabs;
	private GameObject m_border13Prefabs;
	private GameObject m_coin3;
	private GameObject m_coin31;
	private GameObject m_rbbPrefabs;

	/// <summary>
	/// The order matters: prefabs must be loaded and the per-round lists filled before
	/// BuildSectionUI indexes them with m_currentTest.
	/// </summary>
	void Start () 
	{
        BuildCommonUI();

        LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		// Sets the font on the text prefab itself, so it must run before BuildSectionUI
		// instantiates the text objects.
		InitAllfont();
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	// build levels, prepare assets to use
	protected override void LoadAssetBundle()
	{
		// Each denomination has a "…1" and a "…0" prefab, which feed the first and second coin
		// sets.
		m_backPrefabs = p_assetBundle.LoadAsset<GameObject>("back");
		m_coinBorderPrefabs = p_assetBundle.LoadAsset<GameObject>("coinBorder");
		m_border13Prefabs = p_assetBundle.LoadAsset<GameObject>("border13");
		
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
		m_rbbPrefabs = p_assetBundle.LoadAsset<GameObject>("rbb");
		m_robot0Prefabs = p_assetBundle.LoadAsset<GameObject>("robot0");
		m_robot1Prefabs = p_assetBundle.LoadAsset<GameObject>("robot1");
		m_robot2Prefabs = p_assetBundle.LoadAsset<GameObject>("robot2");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("text");
		
	}
	
	//init Variable of game
	protected override void InitGameVariables()
	{
		// Level 0–3 decides which layout BuildSectionUI builds and which click chain a coin
		// starts.
		m_currentLevel = GameController.Instance.currentLevel; 

		p_player.transform.position = new Vector2 (-3.72f, 7.99f); 

		// Fills one entry per round; BuildSectionUI later reads it to pick the coin set.
		for(int i =0;i<m_maxTest;i++)
		{			
			m_listCurrent.Add(i);
		}
		
		// Each of the six rounds gets three different coin indexes (0–5) and a count of 1–10. The
		// count never equals the one before it, because m_lastMultiplier carries over from the last round.
		for(int i =0;i<m_maxTest;i++)
		{
			do
			{
				m_coinIndex0 = UnityEngine.Random.Range(0,6); 
                m_coinIndex2 = UnityEngine.Random.Range(0,6); 
				m_coinIndex1 = UnityEngine.Random.Range(0,6);
			}while(m_coinIndex0 == m_coinIndex1  ||  m_coinIndex0 == m_coinIndex2 ||m_coinIndex1 == m_coinIndex2   );
			m_listCoinNumber.Add(m_coinIndex0);
			m_listCoinNumber1.Add(m_coinIndex1); 
			m_listCoinNumber2.Add (m_coinIndex2); 
			do{
            m_multiplier = UnityEngine.Random.Range(1,11); 
			}while(m_multiplier == m_lastMultiplier);
			// Keeps the count for the next round's rejection check; in the first round it is
			// compared against 100 and always accepted.
			m_lastMultiplier = m_multiplier;
			m_listNumber.Add (m_lastMultiplier);
		}
		
	}

	// start to build level in current section
	protected override void BuildSectionUI()
	{

		// Runs on every rebuild, because NewTest calls BuildSectionUI again, so every object here
		// is created afresh for each round.
		p_beaconLeft.transform.position = new Vector2 (-12f, 0f);
		
		// Objects are created at (100,100), the spot used throughout for anything not in play, and
		// moved into place only when the level needs them.
		m_rbb = Instantiate(m_rbbPrefabs,new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_back = Instantiate(m_backPrefabs,new Vector2(0f,0f),Quaternion.Euler(0f,0f,0f));
		m_coinBorder = Instantiate(m_coinBorderPrefabs,new Vector2(0f,2.5f),Quaternion.Euler(0f,0f,0f));
		m_0 = Instantiate(m_0Prefabs,new Vector2(0f,0f),Quaternion.Euler(0f,0f,0f));
		
		m_5JiaoCoin = Instantiate(m_5JiaoCoinPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		// ChangeCoin and ChangeCoin1 parse the value from characters 2–4 of this name, so for
		// example "5角050" reads as 50 fen; the label test in MouseActions reads the first two
		// characters.
		m_5JiaoCoin.name = "5角050";
		m_text5jiao = Instantiate(m_textPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_text5jiao.GetComponent<TextMesh>().text = "5角";
		m_listCoinCount.Add(m_text5jiao);
		m_listCoinName.Add(m_5JiaoCoin.name);
		m_listCoin.Add(m_5JiaoCoin);
		
		// The twin gets the identical name so that clones from either set parse to the same value.
		m_5JiaoCoin5 = Instantiate(m_5JiaoCoin5Prefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_5JiaoCoin5.name = "5角050";
		m_listCoinName1.Add(m_5JiaoCoin5.name);
		m_listCoin1.Add(m_5JiaoCoin5);

		m_1JiaoCoin = Instantiate(m_1JiaoCoinPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_1JiaoCoin.name = "1角010";
		m_text1jiao = Instantiate(m_textPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_text1jiao.GetComponent<TextMesh>().text = "1角";
		m_listCoinCount.Add(m_text1jiao);
		m_listCoinName.Add(m_1JiaoCoin.name);
		m_listCoin.Add(m_1JiaoCoin);

		m_1JiaoCoin1 = Instantiate(m_1JiaoCoin1Prefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_1JiaoCoin1.name = "1角010";
		m_listCoinName1.Add(m_1JiaoCoin1.name);
		m_listCoin1.Add(m_1JiaoCoin1);
		
		m_1YuanCoin = Instantiate(m_1YuanCoinPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_1YuanCoin.name = "1元100";
		m_text1yuan = Instantiate(m_textPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_text1yuan.GetComponent<TextMesh>().text = "1元";
		m_listCoinCount.Add(m_text1yuan);
		m_listCoinName.Add(m_1YuanCoin.name);
		m_listCoin.Add(m_1YuanCoin);

		m_1YuanCoin1 = Instantiate(m_1YuanCoin1Prefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_1YuanCoin1.name = "1元100";
        m_listCoinName1.Add(m_1YuanCoin1.name);
		m_listCoin1.Add(m_1YuanCoin1);
		
		m_5FenCoin = Instantiate(m_5FenCoinPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_5FenCoin.name = "5分005";
        m_text5fen = Instantiate(m_textPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
        m_text5fen.GetComponent<TextMesh>().text = "5分";
        m_listCoinCount.Add(m_text5fen);
        m_listCoinName.Add(m_5FenCoin.name);
		m_listCoin.Add(m_5FenCoin);

		m_5FenCoin5 = Instantiate(m_5FenCoin5Prefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_5FenCoin5.name = "5分005";
		m_listCoinName1.Add(m_5FenCoin5.name);
		m_listCoin1.Add(m_5FenCoin5);

		m_1FenCoin = Instantiate(m_1FenCoinPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_1FenCoin.name = "1分001";
        m_text1fen = Instantiate(m_textPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
        m_text1fen.GetComponent<TextMesh>().text = "1分";
        m_listCoinCount.Add(m_text1fen);
        m_listCoinName.Add(m_1FenCoin.name);
		m_listCoin.Add(m_1FenCoin);

		m_1FenCoin1 = Instantiate(m_1FenCoin1Prefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_1FenCoin1.name = "1分001";
		m_listCoinName1.Add(m_1FenCoin1.name);
		m_listCoin1.Add(m_1FenCoin1);

		m_2FenCoin = Instantiate(m_2FenCoinPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_2FenCoin.name = "2分002";
        m_text2fen = Instantiate(m_textPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0f, 0f, 0f));
        m_text2fen.GetComponent<TextMesh>().text = "2分";
        m_listCoinCount.Add(m_text2fen);
        m_listCoinName.Add(m_2FenCoin.name);
		m_listCoin.Add(m_2FenCoin);

		m_2FenCoin2 = Instantiate(m_2FenCoin2Prefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_2FenCoin2.name = "2分002";
		m_listCoinName1.Add(m_2FenCoin2.name);
		m_listCoin1.Add(m_2FenCoin2);

		// text1–text7 all come from the same prefab after InitAllfont has set its font.
		m_text1 = Instantiate(m_textPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_text2 = Instantiate(m_textPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_text3 = Instantiate(m_textPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_text4 = Instantiate(m_textPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_text5 = Instantiate(m_textPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_text6 = Instantiate(m_textPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		m_text7 = Instantiate(m_textPrefabs, new Vector2(100f,100f),Quaternion.Euler(0f, 0f, 0f));
		
		// m_text2 starts at "0元0角0分", which is the starting point ChangeCoin1 parses when the
		// first coin arrives.
		m_text1.GetComponent<TextMesh>().text = "0元0角0分";
		m_text3.GetComponent<TextMesh>().text = "0元0角0分";
		m_text5.GetComponent<TextMesh>().text = "0元0角0分";
		m_text2.GetComponent<TextMesh>().text = "0元0角0分";
		m_text4.GetComponent<TextMesh>().text = "0元0角0分";
		m_text5.GetComponent<TextMesh>().text = "0元0角0分";
		
		// Only robot0 is in view at the start; robot1 and robot2 wait at (100,100) until
		// CCoinMove2 or CoinMove3 places one of them.
		m_robot0 = Instantiate(m_robot0Prefabs,new Vector2(0f,-2.5f),Quaternion.Euler(0f,0f,0f));
		m_robot1 = Instantiate(m_robot1Prefabs,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
		m_robot2 = Instantiate(m_robot2Prefabs,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
		
		for(int i =0;i<m_listCoinCount.Count;i++)
		{
			m_listCoinCount[i].gameObject.GetComponent<SetSortingOrder>().sortingOrder = 4;
		}
		
		// At level 0 the target is a single coin label rather than an amount.
		if(m_currentLevel == 0)
		{
		    // Substring(0,2) keeps only the label, for example "1元" from "1元100", which CCoinMove2
		    // later compares against the label of the clicked coin.
		    m_text1.GetComponent<TextMesh>().text = m_listCoinName[m_listCoinNumber[m_currentTest]].Substring(0,2)+"";
			m_text1.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y - 0.3f);
			m_text1.GetComponent<TextMesh>().fontSize = 60;
			
			m_text3.GetComponent<TextMesh>().text = m_listCoinName[m_listCoinNumber[m_currentTest]].Substring(0,2)+"";			
			m_text3.transform.position = new Vector2(m_robot1.transform.position.x,m_robot1.transform.position.y -0.3f );
			m_text3.GetComponent<TextMesh>().fontSize = 60;
			
			m_text5.GetComponent<TextMesh>().text = m_listCoinName[m_listCoinNumber[m_currentTest]].Substring(0,2)+"";
			m_text5.transform.position = new Vector2(m_robot2.transform.position.x,m_robot2.transform.position.y - 0.3f);
			m_text5.GetComponent<TextMesh>().fontSize = 60;


			for(int i =0;i<m_listCoinCount.Count;i++)
			{
				m_listCoinCount[i].gameObject.GetComponent<SetSortingOrder>().sortingOrder = 4;
			}
			// Tests 0–2 show the first coin set and tests 3–5 the second; both rows sit at x = -5,
			// -3, -1, 1, 3, 5.
			if(m_listCurrent[m_currentTest] < 3)
			{
				for(int i =0;i<m_listCoin.Count;i++)
				{
					m_listCoin[i].transform.position = new Vector2(-5f + 2f*i,2.8f);
					m_listCoinCount[i].GetComponent<TextMesh>().color = new Color32(0, 0, 0 ,255);
					// Each label sits 1.1 units under its coin, at the same x.
					m_listCoinCount[i].transform.position = new Vector2(m_listCoin[i].transform.position.x,m_listCoin[i].transform.position.y - 1.1f);
				}
			}
			else if(m_listCurrent[m_currentTest] >= 3)
			{
				for(int i =0;i<m_listCoin1.Count;i++)
				{
					m_listCoin1[i].transform.position = new Vector2(-5f + 2f*i,2.8f);
					m_listCoinCount[i].GetComponent<TextMesh>().color = new Color32(0, 0, 0 ,255);
					m_listCoinCount[i].transform.position = new Vector2(m_listCoin1[i].transform.position.x,m_listCoin1[i].transform.position.y - 1.1f);
				}
			}
		}
		else if(m_currentLevel == 1)
		{
			// Level 1 adds a prompt under robot0 telling the player to click the robot to submit.
			m_text7.GetComponent<TextMesh>().text = "点击机器人确认提交";
			m_text7.GetComponent<TextMesh>().fontSize = 60;
			m_text7.GetComponent<SetSortingOrder>().sortingOrder = 2;
			m_text7.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y - 2.5f);
			if(m_listCurrent[m_currentTest] < 3)
			{
				// Ten clones are made because the count is at most 10, so the target can always be
				// reached from one row.
				for(int i =0;i<10;i++)
				{
					GameObject gameobj = Instantiate(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
					m_listCoinComment.Add(gameobj);
				}
				
				for(int i =0;i<m_listCoinComment.Count;i++)
				{
					// The clones run from x = -5 to x = 4 in one-unit steps, with z growing by 0.5
					// for each clone.
					m_listCoinComment[i].transform.position = new Vector3(-5f + i  ,2.4f,i*0.5f);
				}
			}
			else if(m_listCurrent[m_currentTest] >= 3)
			{
				for(int i =0;i<10;i++)
				{
					GameObject gameobj = Instantiate(m_listCoin1[m_listCoinNumber[m_currentTest]].gameObject,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
					m_listCoinComment.Add(gameobj);
				}
				
				for(int i =0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.position = new Vector3(-5f + i ,2.4f,i*0.5f);
				}
			} 
			// The value is read from m_listCoin even in second-set rounds, which gives the same
			// result because both sets share names. Example: 1角 (10 fen) with count 4 gives the
			// target "0元4角0分".
			ChangeCoin(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject);
			m_text1.GetComponent<TextMesh>().text = m_strText;
			
			m_text3.GetComponent<TextMesh>().text = m_strText;

			m_text5.GetComponent<TextMesh>().text = m_strText;
		}
		else if(m_currentLevel == 2)
		{
			// Level 2 has two rows of ten, one for each of the round's first two coin picks, with
			// the target being their summed value times the count.
			if(m_listCurrent[m_currentTest] < 3)
			{
				for(int i =0;i<10;i++)
				{
					GameObject gameobj = Instantiate(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
					m_listCoinComment.Add(gameobj);

					GameObject gameobj1 = Instantiate(m_listCoin[m_listCoinNumber1[m_currentTest]].gameObject,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
					m_listCoinComment1.Add(gameobj1);
				}
				
				for(int i =0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.position = new Vector3(-5f + i  ,3.42f,i*0.5f);
					m_listCoinComment1[i].transform.position = new Vector3(-5f + i  ,1.58f,i*0.5f);
				}
			}
			else if(m_listCurrent[m_currentTest] >= 3)
			{
				for(int i =0;i<10;i++)
				{
					GameObject gameobj = Instantiate(m_listCoin1[m_listCoinNumber[m_currentTest]].gameObject,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
					m_listCoinComment.Add(gameobj);

					GameObject gameobj1 = Instantiate(m_listCoin1[m_listCoinNumber1[m_currentTest]].gameObject,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
					m_listCoinComment1.Add(gameobj1);
				}
				
				for(int i =0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.position = new Vector3(-5f + i  ,3.42f,i*0.5f);
					m_listCoinComment1[i].transform.position = new Vector3(-5f + i  ,1.58f,i*0.5f);
				}
			} 
			// Example: 5角 + 2分 = 52 fen, times count 3, is 156, shown as "1元5角6分".
			ChangeCoin11(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,m_listCoin[m_listCoinNumber1[m_currentTest]].gameObject);
			m_text1.GetComponent<TextMesh>().text = m_strText;
			
			m_text3.GetComponent<TextMesh>().text = m_strText;
			
			m_text5.GetComponent<TextMesh>().text = m_strText;
		}
		else if(m_currentLevel == 3)
		{
			// The border is stretched vertically to fit the three rows used at level 3.
			m_coinBorder.transform.localScale = new Vector3(1,1.4f,1);
			
			if(m_listCurrent[m_currentTest] < 3)
			{
				for(int i =0;i<10;i++)
				{
					GameObject gameobj = Instantiate(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
					m_listCoinComment.Add(gameobj);
					
					GameObject gameobj1 = Instantiate(m_listCoin[m_listCoinNumber1[m_currentTest]].gameObject,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
					m_listCoinComment1.Add(gameobj1);
					
					GameObject gameobj2 = Instantiate(m_listCoin[m_listCoinNumber2[m_currentTest]].gameObject,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
					m_listCoinComment2.Add(gameobj2);
				}
				
				for(int i =0;i<m_listCoinComment.Count;i++)
				{
					m_listCoinComment[i].transform.position = new Vector3(-5f + i  ,4.30f,i*0.5f);
					m_listCoinComment1[i].transform.position = new Vector3(-5f + i  ,2.64f,i*0.5f);
					m_listCoinComment2[i].transform.position = new Vector3(-5f + i  ,0.9f,i*0.5f);
				}
			}
			else if(m_listCurrent[m_currentTest] >= 3)
			{
				for(int i =0;i<10;i++)
				{
					GameObject gameobj = Instantiate(m_listCoin1[m_listCoinNumber[m_currentTest]].gameObject,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
					m_listCoinComment.Add(gameobj);
					
					GameObject gameobj1 = Instantiate(m_listCoin1[m_listCoinNumber1[m_currentTest]].gameObject,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
					m_listCoinComment1.Add(gameobj1);
					
					GameObject gameobj2 = Instantiate(m_listCoin1[m_listCoinNumber2[m_currentTest]].gameObject,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
					m_listCoinComment2.Add(gameobj2);
				}
				
				for(int i =0;i<m_listCoinComment.Count;i++)
				{
					// Second-set rows use slightly different y values (4.22 and 1.04) from the
					// first set's 4.30 and 0.9.
					m_listCoinComment[i].transform.position = new Vector3(-5f + i  ,4.22f,i*0.5f);
					m_listCoinComment1[i].transform.position = new Vector3(-5f + i  ,2.64f,i*0.5f);
					m_listCoinComment2[i].transform.position = new Vector3(-5f + i  ,1.04f,i*0.5f);
				}
			} 
			// Example: 1元 + 5分 + 1分 = 106 fen, times count 10, is 1060, shown as "10元6角0分".
			ChangeCoin111(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,m_listCoin[m_listCoinNumber1[m_currentTest]].gameObject,m_listCoin[m_listCoinNumber2[m_currentTest]].gameObject);
			m_text1.GetComponent<TextMesh>().text = m_strText;
			
			m_text3.GetComponent<TextMesh>().text = m_strText;
			
			m_text5.GetComponent<TextMesh>().text = m_strText;

		}
		
		// Amount targets are longer strings than level 0 labels, so levels 1–3 use the smaller
		// font 30, placed 0.4 units under each robot.
		if(m_currentLevel != 0)
		{
			m_text1.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y - 0.4f);
			m_text1.GetComponent<TextMesh>().fontSize = 30;
			
			m_text3.transform.position = new Vector2(m_robot1.transform.position.x,m_robot1.transform.position.y -0.4f );
			m_text3.GetComponent<TextMesh>().fontSize = 30;
			
			m_text5.transform.position = new Vector2(m_robot2.transform.position.x,m_robot2.transform.position.y - 0.4f);
			m_text5.GetComponent<TextMesh>().fontSize = 30;
		}

	}
	

    //单面
	private void ChangeCoin(GameObject obj)
	{
		// Reads the value in fen from characters 2–4 of the name and multiplies it by this round's
		// count, leaving the result in m_strText.
		int coinValue = int.Parse(obj.name.Substring(2,3));
		int target = coinValue * m_listNumber[m_currentTest];
		// Splits fen into yuan, jiao and fen digits: 350 → yuan = 3, jiao = 5, fen = 0.
		int yuan = target/100;
		int jiao = (target - 100*yuan)/10;
		int fen = target - 100*yuan -10*jiao;
		m_strText = yuan + "元" + jiao + "角" + fen + "分" ;

	}
	
	/// <summary>
	/// Same split as ChangeCoin, but the value is the sum of two coins before the multiplication.
	/// </summary>
	private void ChangeCoin11(GameObject obj,GameObject obj1)
	{
		int coinSum = int.Parse(obj.name.Substring(2,3)) + int.Parse(obj1.name.Substring(2,3));
		int target = coinSum * m_listNumber[m_currentTest];
		int yuan = target/100;
		int jiao = (target - 100*yuan)/10;
		int fen = target - 100*yuan -10*jiao;
		m_strText = yuan + "元" + jiao + "角" + fen + "分" ;
	}
	
	/// <summary>
	/// Same as ChangeCoin11 with three coins summed; a total of 1000 fen or more gives a two-digit
	/// yuan.
	/// </summary>
	private void ChangeCoin111(GameObject obj,GameObject obj1,GameObject obj2)
	{
		int coinSum = int.Parse(obj.name.Substring(2,3)) + int.Parse(obj1.name.Substring(2,3)) + int.Parse(obj2.name.Substring(2,3));
		int target = coinSum * m_listNumber[m_currentTest];
		int yuan = target/100;
		int jiao = (target - 100*yuan)/10;
		int fen = target - 100*yuan -10*jiao;
		m_strText = yuan + "元" + jiao + "角" + fen + "分" ;
	}
	
	/// <summary>
	/// Rebuilds the same round, because NewTest reads m_currentTest, which only Finish advances.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false; 
		NewTest ();
	}

	#region Touch Event Handler
	/// <summary>
	/// Tablet input: a press records the sender and lights it, and the action fires only when the
	/// release comes on that same object, so sliding off with "exit" cancels.
	/// </summary>
	private void iOSMouseActions(GameObject sender,string eventString)
	{
		// Coins are recognised by the label prefix of their name and robots by names starting with
		// "ro".
		string temp = sender.name.Substring(0,2);
		if (temp == "5角" || temp == "1角" || temp == "1元"|| temp == "5分" || temp == "1分" || temp == "2分")
		{
			if(eventString == "down")
	        {
	            m_obj = sender; 		
		        m_enter = true;
	            // Child 0 of a coin is the sprite switched on while pressed or hovered and off
	            // when the press ends.
	            m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
		        m_rbb.transform.position = new Vector2(100f, 100f);
			}
			
		    if (eventString == "up"  && sender == m_obj)
	        {	
				m_gameobj = m_obj;
				if(m_currentLevel == 0)
				{
					// The collider is disabled so a coin already in flight cannot be clicked
					// again; level 0 uses the CCoinMove chain, which judges the pick itself.
					m_obj.GetComponent<CircleCollider2D>().enabled = false;
					m_obj.transform.GetComponent<SpriteRenderer>().sortingOrder = 10;
					CCoinMove(m_obj);
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
				else
				{
					m_obj.transform.GetComponent<SpriteRenderer>().sortingOrder = 9; 
					m_obj.GetComponent<CircleCollider2D>().enabled = false;
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			    	CoinMove(m_obj); 
				}
		    }
			
		    if(eventString == "exit"  && sender == m_obj)
		    {
		        m_enter = false;
		        m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		        m_obj = null;
		    }
			// StartAnimation has an empty body, so this call does nothing.
			StartAnimation();
		}

		else if(temp == "ro")
		{
			// At level 0 the robot takes no input, because each coin is judged on arrival.
			if(m_currentLevel == 0)
			{
				return;
			}
			
			if(eventString == "down")
		    {
		        m_obj = sender;		
		        m_enter1 = true;
		        // m_rbb sits over robot0 while the robot is pressed or hovered and goes back to
		        // (100,100) otherwise.
		        m_rbb.transform.position = m_robot0.transform.position;
		    }
		    // Sets m_duringAnimation before CoinMove3 so that no click lands while the comparison
		    // and robot animation run.
		    if (eventString == "up"  && sender == m_obj)
		    {	
		    	m_gameobj = m_obj;
				m_duringAnimation = true;
		    	CoinMove3();
		        m_rbb.transform.position =new Vector2(100f,100f);
		    }
		    if(eventString == "exit"  && sender == m_obj)
		    {
		    	m_enter1 = false;
		        m_rbb.transform.position = new Vector2(100f,100f);
		        m_obj = null;
		    }
		}
	}	

	/// <summary>
	/// Entry point for all pointer events, passed through a chain of early returns before dispatch.
	/// </summary>
	protected override void MouseActions(GameObject sender,string eventString)
	{
		// Returns before base.MouseActions, so the base class sees no events during an animation
		// either.
		if(m_duringAnimation)
		{
			return;
	    }
		base.MouseActions(sender,eventString);
		if(p_blocked)
		{
			return;
		}
		
		if(m_moving)
		{
			return;
		}

		// The redo button rebuilds the round and turns the base confirm button off.
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
			base.ChangeiOSConfirmButton (false);
		}
		// Clicks on children of the status bar are left to the base class.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		// Tablets use press and release pairs; other devices act on hover ("enter") and press
		// ("down").
		if( ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
		}
		else{
		// Every sender name must be at least two characters long, or Substring throws.
		string temp = sender.name.Substring(0,2);
		if (temp == "5角" || temp == "1角" || temp == "1元"|| temp == "5分" || temp == "1分" || temp == "2分")
		{
			m_obj = sender;
			if(eventString == "enter")
	        {
		        m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
		        m_rbb.transform.position = new Vector2(100f, 100f);
			}
			// On non-tablets the coin starts moving on the press itself, with no release check.
			if(eventString == "down")
			{ 
				if(m_currentLevel == 0)
				{
					m_obj.GetComponent<CircleCollider2D>().enabled = false;
					m_obj.transform.GetComponent<SpriteRenderer>().sortingOrder = 10;
					CCoinMove(m_obj);
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
				else
				{
					m_obj.transform.GetComponent<SpriteRenderer>().sortingOrder = 9;
					m_obj.GetComponent<CircleCollider2D>().enabled = false;
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					CoinMove(m_obj); 
				}
			}
		    // Hovering off only removes the highlight; m_obj keeps the last coin touched.
		    if(eventString == "exit")
		    {
		        m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		    }
			StartAnimation();
		}
		else if (temp == "ro")
		{
			// Set before the level check, so a hover on the robot at level 0 still replaces m_obj.
			m_obj = sender;		
			if(m_currentLevel == 0)
			{
				return;
			}
			if(eventString == "enter")
		    {
		        m_rbb.transform.position = m_robot0.transform.position;
		    }
		    // At levels 1–3 a press on the robot submits the current amount for comparison.
		    if (eventString == "down")
		    {	
				m_duringAnimation = true;
				CoinMove3();
		        m_rbb.transform.position = new Vector2(100f,100f);
		    }
		    if(eventString == "exit")
		    {
		         m_rbb.transform.position = new Vector2(100f,100f);
		    }
		}
		
		}
	}
	#endregion
	
	// init all text's fonts when scene is build
	private void InitAllfont ()
	{
		// Changes the loaded prefab asset, so every later instance made from it gets the Chinese
		// font and its material.
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;		
	}
	
	// refresh UI of current section
	protected override void NewTest()
	{
		// Every object BuildSectionUI creates is destroyed here, including m_text2, so the running
		// amount restarts from "0元0角0分" on the rebuild.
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
		
		Destroy(m_border13);
		Destroy(m_0);

		Destroy(m_back);
		Destroy(m_coinBorder);

		// DesstroyList also empties the lists, which matters because BuildSectionUI only appends,
		// so index 0–5 must refer to the newly built coins.
		DesstroyList(m_listCoin);
		DesstroyList(m_listCoin1);
		DesstroyList(m_listCoinCount);
		DesstroyList(m_listCoinComment);
		DesstroyList(m_listCoinComment1);
		DesstroyList(m_listCoinComment2);

		// The name lists are rebuilt by appending in BuildSectionUI, so they are cleared for the
		// same reason.
		m_listCoinName.Clear();
		m_listCoinName1.Clear();
		
		// The per-round picks in m_listCoinNumber and m_listNumber are not cleared, so a redone
		// round shows the same coins and count.
		m_moving = false;
		m_duringAnimation = false;
		m_click = 0;
		m_coinIndex0 = 100;
		m_coinIndex1 = 100;
		m_multiplier = 100;
		m_lastMultiplier = 100;
		m_coinIndex2 = 100;
		m_f= 100;
		m_runningTotal = 100;
		m_enter = false;
		m_enter1 = false;

		// Rebuilds the scene for whatever m_currentTest now holds.
		BuildSectionUI ();
		base.ChangeiOSConfirmButton(false);
	}
	
	// destory list variable of game
	private void DesstroyList(List<GameObject> list)
	{
		// Destroys every object in the list and then empties it, leaving the list reusable.
		for(int i =0;i < list.Count;i++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}
	
	// action 
	private void UpdatePlayerOnFailure()
	{
		// Delegates straight to the base-class version.
		base.UpdatePlayerOnFailure();
	}
	
	// action to start animation in this section
	void StartAnimation()
	{
	}
	
	// do things when each test of this section is finished
	void Finish()
	{
		// Success advances m_currentTest and the status bar; failure leaves m_currentTest as it
		// is, so the same round index is used on the next rebuild.
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Example: after the second correct round the fraction is 2/6 ≈ 0.333, and after the
			// sixth it is 1.0.
			float statusBarPercentage = ((float)m_currentTest / (float)m_maxTest);
			
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(statusBarPercentage);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	
	IEnumerator WaitOnFailure()
	{
		// Waits one second before telling the base class that the test is over.
		yield return new WaitForSeconds(1.0f);
		base.OnTestFinished();
	}
	
	/// <summary>
	/// Level 0 coin flight: it rises to 3.7 above robot0 at speed 5, then CCoinMove1 and CCoinMove2
	/// follow through iTween's oncomplete callbacks on this object.
	/// </summary>
	private void CCoinMove(GameObject obj)
	{
		m_duringAnimation = true;
		iTween.MoveTo(obj,iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+3.7f,"speed",5f,"easetype",iTween.EaseType.linear,"oncomplete","CCoinMove1","oncompletetarget",this.gameObject,"oncompleteparams",obj));
	}
	
	/// <summary>
	/// Shrinks the coin to zero while dropping it to 1.9 above robot0, both over 0.5 seconds, so it
	/// appears to enter the robot.
	/// </summary>
	private void CCoinMove1(GameObject obj2)
	{
		iTween.ScaleTo(obj2,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
	    iTween.MoveTo(obj2,iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+1.9f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","CCoinMove2","oncompletetarget",this.gameObject,"oncompleteparams",obj2));
	}
	
	/// <summary>
	/// Compares the label of the coin that was fed with the target label shown in m_text1.
	/// </summary>
	private void CCoinMove2(GameObject obj3)
	{
		obj3.GetComponent<SpriteRenderer>().enabled = false;
		m_text2.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y+1.95f);
		m_text2.GetComponent<TextMesh>().text = obj3.name.Substring(0,2)+"";
		// On a match the target texts are hidden, robot1 takes robot0's place, and text3 and text4
		// are parented to robot1 so they travel with it when it drives off.
		if(m_text2.GetComponent<TextMesh>().text == m_text1.GetComponent<TextMesh>().text)
		{
			m_text1.GetComponent<MeshRenderer>().enabled = false;
			m_text2.GetComponent<MeshRenderer>().enabled = false;
			m_text5.GetComponent<MeshRenderer>().enabled = false;
			m_text6.GetComponent<MeshRenderer>().enabled = false;
			m_robot1.transform.position = m_robot0.transform.position;
			m_text4.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y+2f);
			m_text3.transform.position = new Vector2(m_robot1.transform.position.x,m_robot1.transform.position.y - 0.18f);
			
			m_text4.GetComponent<TextMesh>().text = obj3.name.Substring(0,2)+"";
			m_robot0.GetComponent<SpriteRenderer>().enabled = false;
			// robot0's collider is turned off so the hidden robot takes no more clicks.
			m_robot0.GetComponent<BoxCollider2D>().enabled = false;

			
			m_text4.transform.parent = m_robot1.transform;
			m_text3.transform.parent = m_robot1.transform;
			// After one second robot1 drives to x = 10, and CPassY then scores the round.
			Invoke("CRobotMove1",1f);
		}
		else
		{
			// On a mismatch robot2 takes robot0's place, and after one second CPassN scores the
			// round as failed.
			m_robot2.transform.position = m_robot0.transform.position;
			m_text6.transform.position = new Vector2(m_robot1.transform.position.x,m_robot1.transform.position.y + 1.95f);
			m_text6.GetComponent<TextMesh>().text = obj3.name.Substring(0,2)+"";
			m_robot0.GetComponent<SpriteRenderer>().enabled = false;

			Invoke("CPassN",1f);

		}
	}
	
	private void CRobotMove1()
	{
		iTween.MoveTo(m_robot1,iTween.Hash("x",10,"speed",5,"oncomplete","CPassY","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.linear)); 
		
	}
	
	private void CPassY()
	{
		// Moves the player to a fixed spot before scoring.
		p_player.transform.position = new Vector2(-8.62f,-2.88f);
		m_currentTestIsCorrect = true;
		Finish();
	}
	
	private void CPassN()
	{
		p_player.transform.position = new Vector2(-8.62f,-2.88f);
		// Places the middle beacon one unit left of robot2 and marks the round as failed.
		p_beaconMiddle.transform.position = new Vector2(m_robot2.transform.position.x - 1f,m_robot2.transform.position.y);
		m_currentTestIsCorrect = false; 
		Finish();
	}




	/// <summary>
	/// Coin flight for levels 1–3; unlike the level 0 chain, it ends by adding the coin to the
	/// running amount rather than judging it.
	/// </summary>
	private void CoinMove(GameObject obj)
	{
		m_duringAnimation = true;
		iTween.MoveTo(obj,iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+3.7f,"speed",5f,"easetype",iTween.EaseType.linear,"oncomplete","CoinMove1","oncompletetarget",this.gameObject,"oncompleteparams",obj));
	}
	
	private void CoinMove1(GameObject obj2)
	{
		iTween.ScaleTo(obj2,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
		// Drops the coin to 1.8 above robot0 while shrinking it, then hands it to CoinMove2.
		iTween.MoveTo(obj2,iTween.Hash("x",m_robot0.transform.position.x,"y",m_robot0.transform.position.y+1.8f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","CoinMove2","oncompletetarget",this.gameObject,"oncompleteparams",obj2));
	}
	
	/// <summary>
	/// Hides the arrived coin, updates the amount above robot0, and clears m_duringAnimation so
	/// more coins or a robot click can follow.
	/// </summary>
	private void CoinMove2(GameObject obj3)
	{
		
		obj3.GetComponent<SpriteRenderer>().sortingOrder = 5;
		obj3.GetComponent<SpriteRenderer>().enabled = false;
		m_text2.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y+1.86f);
		m_text2.GetComponent<TextMesh>().fontSize = 20;
		// ChangeCoin1 reads m_text2's old text, so it must run before the new text is written.
		ChangeCoin1(obj3);
		m_text2.GetComponent<TextMesh>().text = m_strText1;
		
		m_duringAnimation = false;
	}
	
	private void ChangeCoin1(GameObject obj)
	{		
		// The value of the coin just fed, in fen, read from characters 2–4 of its name.
		int moneyComment = int.Parse(obj.name.Substring(2,3));
		// Rebuilds the previous amount from m_text2's digit positions. A six-character text such
		// as "0元5角0分" has one yuan digit: yuan at 0, jiao at 2, fen at 4.
		if(m_text2.GetComponent<TextMesh>().text.Length > 6)
		{
			// A longer text such as "10元6角0分" has two yuan digits, which moves jiao to position 3
			// and fen to position 5.
			int moneyJia1 = int.Parse(m_text2.GetComponent<TextMesh>().text.Substring(5,1));
			int moneyJia2 = int.Parse(m_text2.GetComponent<TextMesh>().text.Substring(3,1));
			int moneyJia3 = int.Parse(m_text2.GetComponent<TextMesh>().text.Substring(0,2));
			m_runningTotal = moneyJia3 * 100  + moneyJia2 * 10 + moneyJia1 + moneyComment;
		}
		else
		{
			int moneyJia1 = int.Parse(m_text2.GetComponent<TextMesh>().text.Substring(4,1));
			int moneyJia2 = int.Parse(m_text2.GetComponent<TextMesh>().text.Substring(2,1));
			int moneyJia3 = int.Parse(m_text2.GetComponent<TextMesh>().text.Substring(0,1));
			m_runningTotal = moneyJia3 * 100  + moneyJia2 * 10 + moneyJia1 + moneyComment;
		}
		
		// Example: "0元5角0分" plus a 1元 coin gives 0 + 50 + 0 + 100 = 150, which splits into
		// "1元5角0分".
		int total = m_runningTotal;
		int yuan = total/100;
		int jiao = (total - 100*yuan)/10;
		int fen = total - 100*yuan - 10*jiao;
		
		m_strText1 = yuan + "元" + jiao + "角"+ fen + "分" ;
	}
	
	/// <summary>
	/// Judges a level 1–3 submission by exact string match between the running amount in m_text2
	/// and the target in m_text1, which works because both are built in the same "元角分" format.
	/// </summary>
	private void CoinMove3()
	{
		// robot0's collider is disabled first so it cannot be submitted twice.
		m_robot0.GetComponent<BoxCollider2D>().enabled = false;
        if (m_text2.GetComponent<TextMesh>().text == m_text1.GetComponent<TextMesh>().text)
        {
            m_text1.GetComponent<MeshRenderer>().enabled = false;
            m_text2.GetComponent<MeshRenderer>().enabled = false;
            m_text5.GetComponent<MeshRenderer>().enabled = false;
            m_text6.GetComponent<MeshRenderer>().enabled = false;

            // Same success staging as CCoinMove2: robot1 replaces robot0, shows the amount, and
            // carries text3 and text4 as children.
            m_robot1.transform.position = m_robot0.transform.position;
            m_text4.transform.position = new Vector2(m_robot0.transform.position.x, m_robot0.transform.position.y + 1.95f);
			m_text3.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y - 0.4f);
			
			m_text4.GetComponent<TextMesh>().text = m_text2.GetComponent<TextMesh>().text ;
			m_text4.GetComponent<TextMesh>().fontSize = 20;
			m_robot0.GetComponent<SpriteRenderer>().enabled = false;

            m_text4.transform.parent = m_robot1.transform;
			m_text3.transform.parent = m_robot1.transform;
            Invoke("RobotMove1", 1f);
        }
        else
        {
        	// On a mismatch robot2 shows the amount that was submitted, and PassN follows one
        	// second later.
        	m_robot2.transform.position = m_robot0.transform.position;
            m_text6.transform.position = new Vector2(m_robot0.transform.position.x, m_robot0.transform.position.y + 1.86f);
            m_text6.GetComponent<TextMesh>().text = m_text2.GetComponent<TextMesh>().text;
			m_text6.GetComponent<TextMesh>().fontSize = 20;
			
			m_robot0.GetComponent<SpriteRenderer>().enabled = false;

            Invoke("PassN", 1f);

        }

	}
	 
	/// <summary>
	/// Drives robot1 to x = 10 at speed 5, then calls PassY.
	/// </summary>
	private void RobotMove1()
	{
		iTween.MoveTo(m_robot1,iTween.Hash("x",10,"speed",5,"oncomplete","PassY","oncompletetarget",this.gameObject,"easetype",iTween.EaseType.linear)); 
		
	}
	
	/// <summary>
	/// Marks the round correct and moves the player before Finish advances the round.
	/// </summary>
	private void PassY()
	{
		p_player.transform.position = new Vector2(-8.62f,-2.88f);
		m_currentTestIsCorrect = true;
		Finish();
	}
	
	/// <summary>
	/// Places the middle beacon one unit left of robot2 and marks the round as failed.
	/// </summary>
	private void PassN()
	{
		p_player.transform.position = new Vector2(-8.62f,-2.88f);
		p_beaconMiddle.transform.position = new Vector2(m_robot2.transform.position.x - 1f,m_robot2.transform.position.y);
		m_currentTestIsCorrect = false; 
		Finish();
	}
    
    /// <summary>
    /// Same as PassN except that the middle beacon is not moved.
    /// </summary>
    private void PassN3()
	{
		p_player.transform.position = new Vector2(-8.62f,-2.88f);
		m_currentTestIsCorrect = false; 
		Finish();
	}

}
