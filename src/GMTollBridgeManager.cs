/*
 * Runs a coin-counting toll puzzle made of m_maxTest rounds. Start loads the prefabs and draws,
 * for each round, three different coin kinds and a toll multiplier. BuildSectionUI then lays out
 * six clickable copies of each chosen coin and computes the target amount with ChangeCoin111.
 * Clicking a coin sends it through chained iTween callbacks to a robot, where its fen value is
 * added to a running-total text that is parsed back from the display each time. Clicking a robot
 * compares that text with the target and picks a success or a failure ending, which reaches
 * Finish. Levels 0 and 1 use one robot, levels 2 and 3 fill three robot slots in order through
 * m_click, m_duringAnimation blocks input during animations, and NewTest destroys and rebuilds the
 * scene from the stored draws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Amounts are whole fen. Each coin's name is a two-character label followed by a three-digit fen
/// value, so "5角050" gives label "5角" and value 50. Every amount shown is rebuilt from such an
/// integer as yuan, jiao and fen digits. Objects that are not in use are created at (100,100) and
/// moved into view later, or left there.
/// </summary>
public class GMTollBridgeManager : SectionManager
{
    #region Member variables
    /// <summary>
    /// Template coin instances made by BuildSectionUI. The six fields without a digit suffix go
    /// into m_listCoin, and the six suffixed ones from m_1FenCoin1 on go into m_listCoin1. Both
    /// lists are in the order 5角, 1角, 1元, 5分, 1分, 2分. The templates stay at (100,100), and the
    /// clickable rows are cloned from them.
    /// </summary>
    private GameObject m_1FenCoin;
    private GameObject m_2FenCoin;
    private GameObject m_5FenCoin;
    private GameObject m_1JiaoCoin;
    private GameObject m_5JiaoCoin;
    private GameObject m_1YuanCoin;
    private GameObject m_1FenCoin1;
    private GameObject m_2FenCoin2;
    private GameObject m_5FenCoin5;
    private GameObject m_1JiaoCoin1;
    private GameObject m_5JiaoCoin5;
    private GameObject m_1YuanCoin1;
    /// <summary>
    /// In levels 0 and 1, m_robot0 is the visible robot that receives coins, and m_robot1 or
    /// m_robot2 is moved onto its spot to show the result. In levels 2 and 3 all three stay at
    /// (100,100) and serve only as sources for the slot clones.
    /// </summary>
    private GameObject m_robot0;
    private GameObject m_robot1;
    private GameObject m_robot2;
    private GameObject m_gameobj;
    /// <summary>
    /// m_text1, m_text3 and m_text5 show the target toll under robot0, robot1 and robot2. m_text2,
    /// m_text4 and m_text6 show a running total above the same robots. m_text7 is created but given
    /// no text.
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
    /// <summary>
    /// The object that received the current press. On tablets only an "up" on this same object
    /// commits the action.
    /// </summary>
    private GameObject m_obj;
    private GameObject m_0;
    /// <summary>
    /// m_strText holds the target toll string written by ChangeCoin111. m_strText1 holds the new
    /// running total built by ChangeCoin1 or CChangeCoin1 just before it is displayed.
    /// </summary>
    private string m_strText;
    private string m_strText1;
    /// <summary>
    /// The index fields hold only the latest draw from InitGameVariables, because each test's
    /// values are stored in the lists below. NewTest writes 100 back into them.
    /// </summary>
    private int m_coinIndex0 = 100;
    private int m_coinIndex1 = 100;
    private int m_multiplier = 100;
    private int m_lastMultiplier = 100;
    private int m_coinIndex2 = 100;
    private int m_f = 100;
    /// <summary>
    /// The fen sum after the latest coin. It is recomputed from the displayed text each time, so
    /// that text, not this field, carries the total between coins.
    /// </summary>
    private int m_runningTotal = 100;
    /// <summary>
    /// Level 2 and 3 slot counter. Coins fly to m_listRobot0[m_click], and a robot click increments
    /// it before CCoinMove3 judges slot m_click - 1. NewTest resets it to 0.
    /// </summary>
    private int m_click = 0;
    private bool m_moving = false;
    private bool m_enter = false;
    private bool m_enter1 = false;
    /// <summary>
    /// Test i stores i, so m_listCurrent[m_currentTest] &lt; 3 selects the m_listCoin templates for
    /// tests 0 to 2 and m_listCoin1 for test 3.
    /// </summary>
    private List<int> m_listCurrent = new List<int>();
    /// <summary>
    /// Per-test indexes 0 to 5 into the template lists for the top, middle and bottom coin rows.
    /// The three values of one test are always different.
    /// </summary>
    private List<int> m_listCoinNumber = new List<int>();
    private List<int> m_listCoinNumber1 = new List<int>();
    private List<int> m_listCoinNumber2 = new List<int>();
    /// <summary>
    /// Per-test multiplier from 1 to 6, read by ChangeCoin111.
    /// </summary>
    private List<int> m_listNumber = new List<int>();
    /// <summary>
    /// Three clones each in levels 2 and 3. Index i of the three lists shares one position and
    /// forms one slot, shown in its working, success or failure look by switching sprite renderers.
    /// </summary>
    private List<GameObject> m_listRobot0 = new List<GameObject>();
    private List<GameObject> m_listRobot1 = new List<GameObject>();
    private List<GameObject> m_listRobot2 = new List<GameObject>();
    private List<GameObject> m_listCoin = new List<GameObject>();
    private List<GameObject> m_listCoin1 = new List<GameObject>();
    /// <summary>
    /// Denomination labels created with the templates. They are given sortingOrder 4 and stay at
    /// (100,100).
    /// </summary>
    private List<GameObject> m_listCoinCount = new List<GameObject>();
    /// <summary>
    /// The six clickable coin copies of the top, middle and bottom rows, in left-to-right order.
    /// </summary>
    private List<GameObject> m_listCoinComment = new List<GameObject>();
    private List<GameObject> m_listCoinComment1 = new List<GameObject>();
    private List<GameObject> m_listCoinComment2 = new List<GameObject>();
    private List<string> m_listCoinName = new List<string>();
    private List<string> m_listCoinName1 = new List<string>();
    private List<GameObject> m_listMoneyCount = new List<GameObject>();
    private int m_currentTest;
    private int m_maxTest = 4;
    /// <summary>
    /// Set by the pass and fail handlers right before Finish chooses the success or failure path.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions returns before base.MouseActions, so every event is ignored, the
    /// redo button included.
    /// </summary>
    private bool m_duringAnimation;
    
    /// <summary>
    /// The code branches only on values 0 to 3: 0 and 1 take the single-robot path, 2 and 3 the
    /// three-slot path.
    /// </summary>
    private int m_currentLevel;
    
    /// <summary>
    /// Prefabs loaded by LoadAssetBundle and cloned by BuildSectionUI.
    /// </summary>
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
    #endregion
    
    #region GMTollBridgeManager functions
    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start ()
    {
        // The order matters. InitGameVariables fills the per-test lists and InitAllfont sets the
        // font on the text prefab, and both must finish before BuildSectionUI clones that prefab
        // and indexes those lists at m_currentTest 0.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        InitAllfont();
        BuildSectionUI();
    }
		
    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// Each coin field without a digit suffix receives the asset whose name ends in "1", and each
    /// suffixed field the asset ending in "0".
    /// </summary>
    protected override void LoadAssetBundle()
    {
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
        m_robot0Prefabs = p_assetBundle.LoadAsset<GameObject>("robot0");
        m_robot1Prefabs = p_assetBundle.LoadAsset<GameObject>("robot1");
        m_robot2Prefabs = p_assetBundle.LoadAsset<GameObject>("robot2");
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("text");
    }
    
    protected override void InitGameVariables()
    {

        m_currentLevel = GameController.Instance.currentLevel;

        // Fixes the player marker's start position for this section.
        p_player.transform.position = new Vector2(-3.72f, 7.99f);

        // Every test's draws are made once, here. Redo and NewTest rebuild from the stored values,
        // so a retried test shows the same coins and toll.
        for(int i = 0; i < m_maxTest;i++)
        {
            m_listCurrent.Add(i);
            do
            {
                // Random.Range with int arguments excludes the upper bound, so each index is 0 to
                // 5. The loop redraws all three until they are pairwise different.
                m_coinIndex0 = UnityEngine.Random.Range(0,6);
                m_coinIndex2 = UnityEngine.Random.Range(0,6);
                m_coinIndex1 = UnityEngine.Random.Range(0,6);
         
            }while(m_coinIndex0 == m_coinIndex1||m_coinIndex0 == m_coinIndex2 || m_coinIndex1 == m_coinIndex2);

            m_listCoinNumber.Add(m_coinIndex0);
            m_listCoinNumber1.Add(m_coinIndex1);
            m_listCoinNumber2.Add(m_coinIndex2);

            // m_lastMultiplier still holds the previous test's multiplier. Redrawing while the values are equal
            // keeps neighbouring tests from repeating a toll factor. For the first test m_lastMultiplier is
            // 100, so any value passes.
            do
            {
                m_multiplier = UnityEngine.Random.Range(1,7);
            }while(m_multiplier == m_lastMultiplier);
            m_lastMultiplier = m_multiplier;
            m_listNumber.Add(m_lastMultiplier);

        }

      
       
    }

    
  


    /// <summary>
    /// Builds the whole scene for m_currentTest, the first time from Start and again from NewTest.
    /// It indexes the per-test lists, so m_currentTest must be below m_maxTest.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // Places the left beacon at a fixed point for this section.
        p_beaconLeft.transform.position = new Vector2(-12.0f, 0.0f);
        m_back = Instantiate(m_backPrefabs, new Vector2(0.0f,0.0f), Quaternion.Euler(0,0,0));
        m_coinBorder = Instantiate(m_coinBorderPrefabs, new Vector2(0.0f,2.5f), Quaternion.Euler(0,0,0));
        m_0 = Instantiate(m_0Prefabs, new Vector2(0.0f,0.0f), Quaternion.Euler(0,0,0));
        

        // The order of the templates fixes the meaning of the drawn indexes: 0 = 5角 (50), 1 = 1角
        // (10), 2 = 1元 (100), 3 = 5分 (5), 4 = 1分 (1), 5 = 2分 (2).
        m_5JiaoCoin = Instantiate(m_5JiaoCoinPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        // Substring(0, 2) gives "5角", which the mouse handlers use to recognise a coin, and
        // Substring(2, 3) gives "050", which is parsed as 50 fen. Instantiate appends "(Clone)" to
        // copies, and both substrings stay the same.
        m_5JiaoCoin.name = "5角050";
        m_text5jiao = Instantiate(m_textPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_text5jiao.GetComponent<TextMesh>().text ="5角";
        m_listCoinCount.Add(m_text5jiao);
        
        m_listCoinName.Add(m_5JiaoCoin.name);
        m_listCoin.Add(m_5JiaoCoin);
        // The second set uses the same names, so both sets give the same label and value.
        m_5JiaoCoin5 = Instantiate(m_5JiaoCoin5Prefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_5JiaoCoin5.name = "5角050";

        m_listCoinName1.Add(m_5JiaoCoin5.name);
        m_listCoin1.Add(m_5JiaoCoin5);

        m_1JiaoCoin = Instantiate(m_1JiaoCoinPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_1JiaoCoin.name = "1角010";
        m_text1jiao = Instantiate(m_textPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_text1jiao.GetComponent<TextMesh>().text ="1角";
        m_listCoinCount.Add(m_text1jiao);
        m_listCoinName.Add(m_1JiaoCoin.name);
        m_listCoin.Add(m_1JiaoCoin);
        m_1JiaoCoin1 = Instantiate(m_1JiaoCoin1Prefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_1JiaoCoin1.name = "1角010";
        m_listCoinName1.Add(m_1JiaoCoin1.name);
        m_listCoin1.Add(m_1JiaoCoin1);

        m_1YuanCoin = Instantiate(m_1YuanCoinPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_1YuanCoin.name = "1元100";
        m_text1yuan = Instantiate(m_textPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_text1yuan.GetComponent<TextMesh>().text ="1元";
        m_listCoinCount.Add(m_text1yuan);
        m_listCoinName.Add(m_1YuanCoin.name);
        m_listCoin.Add(m_1YuanCoin);
        m_1YuanCoin1 = Instantiate(m_1YuanCoin1Prefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_1YuanCoin1.name = "1元100";

        m_listCoinName1.Add(m_1YuanCoin1.name);
        m_listCoin1.Add(m_1YuanCoin1);

        m_5FenCoin = Instantiate(m_5FenCoinPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_5FenCoin.name = "5分005";

        m_text5fen = Instantiate(m_textPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_text5fen.GetComponent<TextMesh>().text ="5分";
        m_listCoinCount.Add(m_text5fen);
        m_listCoinName.Add(m_5FenCoin.name);
        m_listCoin.Add(m_5FenCoin);
        m_5FenCoin5 = Instantiate(m_5FenCoin5Prefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_5FenCoin5.name = "5分005";

        m_listCoinName1.Add(m_5FenCoin5.name);
        m_listCoin1.Add(m_5FenCoin5);

        m_1FenCoin = Instantiate(m_1FenCoinPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_1FenCoin.name = "1分001";

        m_text1fen = Instantiate(m_textPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_text1fen.GetComponent<TextMesh>().text ="1分";
        m_listCoinCount.Add(m_text1fen);

        m_listCoinName.Add(m_1FenCoin.name);
        m_listCoin.Add(m_1FenCoin);
        m_1FenCoin1 = Instantiate(m_1FenCoin1Prefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_1FenCoin1.name = "1分001";

        m_listCoinName1.Add(m_1FenCoin1.name);
        m_listCoin1.Add(m_1FenCoin1);


        m_2FenCoin = Instantiate(m_2FenCoinPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_2FenCoin.name = "2分002";

        m_text2fen = Instantiate(m_textPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_text2fen.GetComponent<TextMesh>().text ="2分";
        m_listCoinCount.Add(m_text2fen);

        m_listCoinName.Add(m_2FenCoin.name);
        m_listCoin.Add(m_2FenCoin);
        m_2FenCoin2 = Instantiate(m_2FenCoin2Prefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_2FenCoin2.name = "2分002";

        m_listCoinName1.Add(m_2FenCoin2.name);
        m_listCoin1.Add(m_2FenCoin2);


        // The running-total parsers read this initial "0元0角0分" when the first coin arrives, so the
        // running texts must start in this format.
        m_text1 = Instantiate(m_textPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_text2 = Instantiate(m_textPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_text3 = Instantiate(m_textPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_text4 = Instantiate(m_textPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_text5 = Instantiate(m_textPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_text6 = Instantiate(m_textPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_text7 = Instantiate(m_textPrefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        m_text1.GetComponent<TextMesh>().text ="0元0角0分";
        m_text3.GetComponent<TextMesh>().text ="0元0角0分";
        m_text5.GetComponent<TextMesh>().text ="0元0角0分";
        m_text2.GetComponent<TextMesh>().text ="0元0角0分";
        m_text4.GetComponent<TextMesh>().text ="0元0角0分";
        m_text6.GetComponent<TextMesh>().text ="0元0角0分";


        // Levels 0 and 1 show robot0 at the bottom centre. Levels 2 and 3 leave it at (100,100)
        // and show clones instead.
        if(m_currentLevel == 0 ||m_currentLevel == 1)
        {
            m_robot0 = Instantiate(m_robot0Prefabs, new Vector2(0.0f,-2.5f), Quaternion.Euler(0,0,0));
        }
        else if(m_currentLevel == 2 ||m_currentLevel == 3)
        {
            m_robot0 = Instantiate(m_robot0Prefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        }

        m_robot1 = Instantiate(m_robot1Prefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
        
        m_robot2 = Instantiate(m_robot2Prefabs, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));

        //加标签
        for(int i = 0; i < m_listCoinCount.Count;i++)
        {
            m_listCoinCount[i].gameObject.GetComponent<SetSortingOrder>().sortingOrder = 4;
        }


        // Stretches the coin frame vertically to hold three rows.
        m_coinBorder.transform.localScale = new Vector3(1.0f,1.4f,1.0f);
        if(m_listCurrent[m_currentTest] < 3)
        {
           
            // Six copies of each of the three drawn coins. Each clone keeps the template name, and
            // the handlers read its value from that name.
            for(int i = 0; i < 6 ;i++)
            {
                GameObject cc = Instantiate(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
                m_listCoinComment.Add(cc);
                GameObject cc1 = Instantiate(m_listCoin[m_listCoinNumber1[m_currentTest]].gameObject, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
                m_listCoinComment1.Add(cc1);
                GameObject cc2 = Instantiate(m_listCoin[m_listCoinNumber2[m_currentTest]].gameObject, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
                m_listCoinComment2.Add(cc2);

            }
            for(int j = 0; j < m_listCoinComment.Count; j++)
            {
                // x runs from -2.4 to 2.6 in steps of 1, and z grows by 0.5 per copy, so each coin
                // in a row sits at its own depth.
                m_listCoinComment[j].transform.position = new Vector3(-2.4f + j,4.3f,j*0.5f);
                m_listCoinComment1[j].transform.position = new Vector3(-2.4f + j,2.64f,j*0.5f);
                m_listCoinComment2[j].transform.position = new Vector3(-2.4f + j,0.9f,j*0.5f);
            }
           
        }
        else if(m_listCurrent[m_currentTest] >= 3)
        {        
            for(int i = 0; i < 6 ;i++)
            {
                GameObject cc = Instantiate(m_listCoin1[m_listCoinNumber[m_currentTest]].gameObject, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
                m_listCoinComment.Add(cc);
                GameObject cc1 = Instantiate(m_listCoin1[m_listCoinNumber1[m_currentTest]].gameObject, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
                m_listCoinComment1.Add(cc1);
                GameObject cc2 = Instantiate(m_listCoin1[m_listCoinNumber2[m_currentTest]].gameObject, new Vector2(100.0f,100.0f), Quaternion.Euler(0,0,0));
                m_listCoinComment2.Add(cc2);

            }
            for(int j = 0; j < m_listCoinComment.Count; j++)
            {
                // The second template set uses slightly different heights for the top and bottom
                // rows.
                m_listCoinComment[j].transform.position = new Vector3(-2.4f + j,4.22f,j*0.5f);
                m_listCoinComment1[j].transform.position = new Vector3(-2.4f + j,2.64f,j*0.5f);
                m_listCoinComment2[j].transform.position = new Vector3(-2.4f + j,1.04f,j*0.5f);  
            }
            
        }

        
        // Always passes m_listCoin templates, even for test 3. Only the names are read, and both
        // sets share names, so the toll comes out the same.
        ChangeCoin111(m_listCoin[m_listCoinNumber[m_currentTest]].gameObject,m_listCoin[m_listCoinNumber1[m_currentTest]].gameObject,m_listCoin[m_listCoinNumber2[m_currentTest]].gameObject);
        m_text1.GetComponent<TextMesh>().text = m_strText;
        m_text3.GetComponent<TextMesh>().text = m_strText;
        m_text5.GetComponent<TextMesh>().text = m_strText;      

        // The target texts sit 0.4 below each robot's position. In levels 2 and 3 that is
        // (100,100) until the texts are parented and cloned.
        m_text1.transform.position = new Vector2(m_robot0.transform.position.x, m_robot0.transform.position.y - 0.4f);
        m_text1.GetComponent<TextMesh>().fontSize = 30;

        m_text3.transform.position = new Vector2(m_robot1.transform.position.x, m_robot1.transform.position.y - 0.4f);     
        m_text3.GetComponent<TextMesh>().fontSize = 30;

        m_text5.transform.position = new Vector2(m_robot2.transform.position.x, m_robot2.transform.position.y - 0.4f);  
        m_text5.GetComponent<TextMesh>().fontSize = 30;

        // Parenting the texts to the robots makes every clone below carry its own copies. In
        // robot0 clones the code later reads child 1 as the target (m_text1) and child 2 as the
        // running total (m_text2), following the order they are parented here.
        if(m_currentLevel == 2 ||m_currentLevel == 3)
        {

            m_text2.GetComponent<TextMesh>().fontSize = 20;
            m_text4.GetComponent<TextMesh>().fontSize = 20;
            m_text6.GetComponent<TextMesh>().fontSize = 20;

            m_text1.transform.parent = m_robot0.transform;
            m_text2.transform.position = new Vector2(m_robot0.transform.position.x, m_robot0.transform.position.y + 1.8f);
            m_text2.transform.parent = m_robot0.transform;

            m_text3.transform.parent = m_robot1.transform;
            m_text4.transform.position = new Vector2(m_robot1.transform.position.x, m_robot1.transform.position.y + 2.0f);
            m_text4.transform.parent = m_robot1.transform;

            m_text5.transform.parent = m_robot2.transform;
            m_text6.transform.position = new Vector2(m_robot2.transform.position.x, m_robot2.transform.position.y + 1.8f);
            m_text6.transform.parent = m_robot2.transform;

            // Slot i of each list is placed at x = -3, 0 and 3 for i = 0, 1, 2, at y = -2.5.
            // Instantiate copies the children, including the texts parented above.
            for (int i = 0; i < 3; i++)
            {
                GameObject a = Instantiate(m_robot0);
                // The "RR" prefix is what the mouse handlers look for to treat a clone as a robot.
                a.name = "RR0" + i;
                m_listRobot0.Add(a);
                m_listRobot0[i].transform.position = new Vector2(-3f + i * 3, -2.5f);
                GameObject b = Instantiate(m_robot1);
                b.name = "RR1" + i;
                m_listRobot1.Add(b);
                m_listRobot1[i].transform.position = new Vector2(-3f + i * 3, -2.5f);
                GameObject c = Instantiate(m_robot2);
                c.name = "RR2" + i;
                m_listRobot2.Add(c);
                m_listRobot2[i].transform.position = new Vector2(-3f + i * 3, -2.5f);
             
            }
            // Only the robot0 clones are visible, with their running-total text (child 2) hidden
            // until a coin arrives. The robot1 and robot2 clones and their texts stay hidden until
            // CCoinMove3 reveals one.
            for (int j = 0; j < m_listRobot0.Count; j++)
            {
                m_listRobot0[j].GetComponent<SpriteRenderer>().enabled = true;
                m_listRobot2[j].GetComponent<SpriteRenderer>().enabled = false;
                m_listRobot1[j].GetComponent<SpriteRenderer>().enabled = false;

                m_listRobot0[j].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
                m_listRobot2[j].transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                m_listRobot2[j].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;
                m_listRobot1[j].transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                m_listRobot1[j].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;
            }

        }


            
    }

    /// <summary>
    /// Sets m_strText to the target toll for the current test from the three coin templates'
    /// values.
    /// </summary>
    private void ChangeCoin111(GameObject obj, GameObject obj1, GameObject obj2)
    {
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            // Levels 0 and 1 use coin sum × multiplier. Example: coins 50 + 10 + 5 = 65 and
            // multiplier 3 give 195, shown as "1元9角5分".
            int coinSum = int.Parse(obj.name.Substring(2, 3)) + int.Parse(obj1.name.Substring(2, 3)) + int.Parse(obj2.name.Substring(2, 3));
            int toll = coinSum * m_listNumber[m_currentTest];
            // Splits a fen amount into yuan, jiao and fen digits. For example, 183 becomes yuan = 1,
            // jiao = 8 and fen = 3.
            int yuan = toll / 100;
            int jiao = (toll - 100 * yuan) / 10;
            int fen = (toll - 100 * yuan - 10 * jiao);
            m_strText = yuan.ToString() + "元" + jiao.ToString() + "角" + fen.ToString() + "分";
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            // Integer division maps the multiplier to a factor. Multipliers 1 and 2 give 0, which
            // is replaced by 2; 3, 4 and 5 give 1; 6 gives 2. Example: multiplier 4 gives factor
            // 1, and coins 100 + 2 + 1 give 103, shown as "1元0角3分".
            int factor = m_listNumber[m_currentTest] / 3;
            if (factor == 0)
            {
                factor = 2;
            }
            int toll = int.Parse(obj.name.Substring(2, 3)) * factor + int.Parse(obj1.name.Substring(2, 3)) * factor + int.Parse(obj2.name.Substring(2, 3)) * factor;
            int yuan = toll / 100;
            int jiao = (toll - 100 * yuan) / 10;
            int fen = (toll - 100 * yuan - 10 * jiao);
            m_strText = yuan.ToString() + "元" + jiao.ToString() + "角" + fen.ToString() + "分";
              
        }


    }
    /// <summary>
    /// Rebuilds the same test. m_currentTest is unchanged, so the stored coins and toll come back.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();

    }
    /// <summary>
    /// Tablet input works in two phases. "down" selects and highlights an object, "up" on that same
    /// object commits the action, and "exit" cancels. A press that is released over a different
    /// object does nothing.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Coins are recognised by their label characters, robots by the "ro" of "robot…(Clone)" or
        // by the "RR" clone names.
        string k = sender.name.Substring(0,2);
        if(k == "5角" || k == "1角"|| k == "1元" || k == "5分" || k == "1分" || k == "2分")
        {
            if (eventString == "down")
            {    
                m_obj = sender;
                m_enter = true;
                m_obj.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = true;
            }
            if(eventString == "up" && sender == m_obj)
            {
                m_gameobj = m_obj;
                // Sorting order 9 draws the flying coin above the rows. Disabling the collider
                // keeps it from being picked again. Child 0's sprite is the hover highlight, and
                // it is hidden and sent behind.
                m_obj.GetComponent<SpriteRenderer>().sortingOrder = 9;
                m_obj.GetComponent<CircleCollider2D>().enabled = false;
                m_obj.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = false;
                m_obj.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().sortingOrder = -10;
                
                if (m_currentLevel == 0 || m_currentLevel == 1)
                {
                    CoinMove(m_obj);
                }
                else if (m_currentLevel == 2 || m_currentLevel == 3)
                {
                    CCoinMove(m_obj);
                }
                
            }
            if(eventString == "exit" && sender == m_obj)
            {
                
                m_enter = false;
                m_obj.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = false;
                // Clearing m_obj makes a later "up" fail the sender == m_obj check.
                m_obj = null;
                
            }
            StartAnimation();
        }

        else if(k == "ro" || k == "RR" )
        {
            if (eventString == "down")
            {
                
                m_obj = sender;
                m_enter1 = true;
                m_obj.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = true;
            
            }    
            if(eventString == "up" && sender == m_obj)
            {
                m_gameobj = m_obj;
                m_obj.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = false;
                // The lock is set before the robot is judged, so no coin or robot can be clicked
                // while the result plays.
                m_duringAnimation = true;

                if (m_currentLevel == 0 || m_currentLevel == 1)
                {
                    
                    CoinMove3();
                }
                else if (m_currentLevel == 2 || m_currentLevel == 3)
                {
                    // The slot counter advances before judging. Slots are therefore filled and
                    // judged in order 0, 1, 2, whichever robot clone was clicked.
                    m_click = m_click + 1;
                    CCoinMove3();
                }
            }
            if(eventString == "exit" && sender == m_obj)
            {
                
                m_enter1 = false;
                m_obj.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = false;
                m_obj = null;
                
            }
        }
        
    }
    /// <summary>
    /// Filters events in this order: animation lock, base handling, blocked state, m_moving, the
    /// redo button, then status-bar children. The rest goes to the tablet or desktop handler.
    /// </summary>
    protected override void MouseActions (GameObject sender, string eventString)
    {
        
        // Returning before base.MouseActions means nothing, the redo button included, reacts
        // during an animation.
        if(m_duringAnimation)
        {
            return;
        }
    base.MouseActions(sender, eventString);

        if (p_blocked)
            return;
        
        if (m_moving)
            return;
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }

        // Children of the status bar are not coins or robots, so they are dropped before the
        // name-prefix checks.
        if(sender.transform.parent == p_statusBar.transform)
            return;
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString); 
        }
        else
        {
            // Desktop input acts at once: "enter" and "exit" toggle the highlight, and a single
            // "down" commits.
            string k = sender.name.Substring(0,2);
            if(k == "5角" || k == "1角"|| k == "1元" || k == "5分" || k == "1分" || k == "2分")
            {
                // m_obj is overwritten by every event on a coin, not only by a press.
                m_obj = sender;
                if (eventString == "enter")
                {    
                    m_obj.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = true;
                }
                if(eventString == "down")
                {
                    
                    m_obj.GetComponent<SpriteRenderer>().sortingOrder = 9;
                    m_obj.GetComponent<CircleCollider2D>().enabled = false;
                    m_obj.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = false;
                    m_obj.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().sortingOrder = -10;
                    
                    if (m_currentLevel == 0 || m_currentLevel == 1)
                    {
                        CoinMove(m_obj);
                    }
                    else if (m_currentLevel == 2 || m_currentLevel == 3)
                    {
                        CCoinMove(m_obj);
                    }
                }
                if(eventString == "exit")
                {
                    m_obj.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = false;
                }
                StartAnimation();
            }
    
            else if(k == "ro" || k == "RR")
            {
                m_obj = sender;
                if (eventString == "enter")
                {
                    m_obj.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = true;
                }
          
                if(eventString == "down")
                {
                    m_obj.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = false;
                    // As on tablets, the lock is set before judging, and m_click advances before
                    // CCoinMove3 reads slot m_click - 1.
                    m_duringAnimation = true;

                    if (m_currentLevel == 0 || m_currentLevel == 1)
                    {
                        CoinMove3();
                    }
                    else if (m_currentLevel == 2 || m_currentLevel == 3)
                    {
                        m_click = m_click + 1;
                        CCoinMove3();
                    }

                }
                if(eventString == "exit")
                {
                    m_obj.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }
    }


    /// <summary>
    /// Changes the text prefab itself, so every text instantiated afterwards uses the Chinese font.
    /// This must run before BuildSectionUI.
    /// </summary>
    private void InitAllfont()
    {
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    
    /// <summary>
    /// Tears down every object BuildSectionUI made, resets the per-test flags and counters, then
    /// rebuilds at the current m_currentTest. Destroy takes effect at the end of the frame, so old
    /// and new objects exist together until then. The lists are cleared first, so only new objects
    /// are referenced.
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
        DesstroyList(m_listCoin);
        DesstroyList(m_listCoin1);
        DesstroyList(m_listCoinCount);
        DesstroyList(m_listCoinComment);
        DesstroyList(m_listCoinComment1);
        DesstroyList(m_listCoinComment2);
        DesstroyList(m_listRobot0);
        DesstroyList(m_listRobot1);
        DesstroyList(m_listRobot2);
        m_listCoinName.Clear();
        m_listCoinName1.Clear();
        m_moving = false;
        m_duringAnimation = false;
        // Must return to 0, or coins in the rebuilt test would fly to a later slot or past the end
        // of m_listRobot0.
        m_click = 0;
        m_coinIndex0 = 100;
        m_coinIndex1 = 100;
        // Only the scratch fields are reset. The per-test draw lists are not cleared, so the
        // rebuilt test reuses them.
        m_multiplier = 100;
        m_lastMultiplier = 100;
        m_coinIndex2 = 100;
        m_f = 100;
        m_runningTotal = 100;
        m_enter = false;
        m_enter1 = false;
        
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
        
        
    }

    /// <summary>
    /// Destroys each element and then clears the list, so it can be filled again without holding
    /// destroyed objects.
    /// </summary>
    private void DesstroyList(List<GameObject> list)
    {
        for(int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }
 

    /// <summary>
    /// Forwards to the base implementation.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    
    private void StartAnimation ()
    {
    }

    
    /// <summary>
    /// Only a correct result advances m_currentTest. Progress is the share of tests done: after the
    /// second correct test it is 2 / 4 = 0.5. A failure leaves m_currentTest as it is.
    /// </summary>
    private void Finish ()
    {
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            float percent = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percent);

        } else {
            UpdatePlayerOnFailure ();
            UpdateStatusBarOnFailure();
        }
        
    }
    
    /// <summary>
    /// Coroutine that calls OnTestFinished one second after it starts. It has to be started with
    /// StartCoroutine.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }



    /// <summary>
    /// First step of the level 2 and 3 coin flight. The coin moves at speed 5 to 3.7 above the
    /// current slot, then CCoinMove1 and CCoinMove2 follow. iTween finds the callbacks by name on
    /// this.gameObject, so renaming them breaks the chain. m_click cannot change during the flight
    /// because input is locked.
    /// </summary>
    private void CCoinMove(GameObject obj)
    {
        m_duringAnimation = true;

        iTween.MoveTo(obj, iTween.Hash("x",m_listRobot0[m_click].transform.position.x,"y", m_listRobot0[m_click].transform.position.y+3.7f, "speed", 5, "easetype", iTween.EaseType.linear, "oncomplete","CCoinMove1","oncompletetarget", this.gameObject, "oncompleteparams", obj));


                     
    }

    /// <summary>
    /// ScaleTo and MoveTo both take 0.5 s, so the coin shrinks to nothing as it drops to 1.9 above
    /// the slot. Only the move calls back.
    /// </summary>
    private void CCoinMove1(GameObject obj2)
    {
        iTween.ScaleTo(obj2, iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
        iTween.MoveTo(obj2, iTween.Hash("x",m_listRobot0[m_click].transform.position.x,"y", m_listRobot0[m_click].transform.position.y+1.9f,"time",0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "CCoinMove2", "oncompletetarget", this.gameObject, "oncompleteparams", obj2));           

    }

    /// <summary>
    /// Hides the spent coin, which stays in its row list until NewTest destroys it. It then adds
    /// the coin's value, shows the slot's running total, and releases the input lock.
    /// </summary>
    private void CCoinMove2(GameObject obj3)
    {
        obj3.GetComponent<SpriteRenderer>().sortingOrder = 10;
        obj3.GetComponent<SpriteRenderer>().enabled = false;
        CChangeCoin1(obj3);
        m_listRobot0[m_click].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
        m_listRobot0[m_click].transform.GetChild(2).GetComponent<TextMesh>().text = m_strText1;

        m_duringAnimation = false;
    }

    /// <summary>
    /// Reads the slot's displayed total, adds the coin's fen value, and rebuilds the text. A
    /// 6-character text has a one-digit yuan: "0元6角5分" gives 0, 6 and 5 from offsets 0, 2 and 4,
    /// which is 65; adding a 100 coin gives 165, shown as "1元6角5分". A 7-character text such as
    /// "12元3角4分" takes two yuan digits from offset 0, then 3 and 4 from offsets 3 and 5.
    /// </summary>
    private void CChangeCoin1(GameObject obj)
    {
        int k = int.Parse(obj.name.Substring(2,3));
        if(m_listRobot0[m_click].transform.GetChild(2).GetComponent<TextMesh>().text.Length > 6)
        {
            int k1 = int.Parse(m_listRobot0[m_click].transform.GetChild(2).GetComponent<TextMesh>().text.Substring(5,1));
            int k2 = int.Parse(m_listRobot0[m_click].transform.GetChild(2).GetComponent<TextMesh>().text.Substring(3,1));
            int k3 = int.Parse(m_listRobot0[m_click].transform.GetChild(2).GetComponent<TextMesh>().text.Substring(0,2));
            m_runningTotal = k3*100 + k2*10 + k1 + k;
            
        }
        else
        {
            int k4 = int.Parse(m_listRobot0[m_click].transform.GetChild(2).GetComponent<TextMesh>().text.Substring(4,1));
            int k5 = int.Parse(m_listRobot0[m_click].transform.GetChild(2).GetComponent<TextMesh>().text.Substring(2,1));
            int k6= int.Parse(m_listRobot0[m_click].transform.GetChild(2).GetComponent<TextMesh>().text.Substring(0,1));
            m_runningTotal = k6*100 + k5*10 + k4 + k;
        }
        
        int f = m_runningTotal;

        // Splits fen into digits. Jiao and fen are each 0 to 9, so the rebuilt text keeps the
        // layout that the parser expects.
        int i = f/100;
        int b1 = (f - 100*i)/10;
        int b2 = (f - 100*i - 10*b1);
        m_strText1 = i.ToString()+"元" + b1.ToString() +"角" + b2.ToString() +"分";


    }

    /// <summary>
    /// Judges slot m_click - 1 by comparing the text of its running total with the text of its
    /// target. Both are built the same way, so the strings are equal exactly when the fen amounts
    /// are.
    /// </summary>
    private void CCoinMove3()
    {
            // On a match the slot switches to its robot1 clone, which shows the total, and loses
            // its collider so it cannot be judged again.
            if(m_listRobot0[m_click-1].transform.GetChild(2).GetComponent<TextMesh>().text == m_listRobot0[m_click-1].transform.GetChild(1).GetComponent<TextMesh>().text)
            {
                m_listRobot0[m_click-1].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;
                m_listRobot0[m_click-1].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
                m_listRobot2[m_click-1].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;
                m_listRobot2[m_click-1].transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                m_listRobot1[m_click-1].transform.GetChild(1).GetComponent<TextMesh>().text = m_listRobot0[m_click-1].transform.GetChild(2).GetComponent<TextMesh>().text;
                m_listRobot0[m_click-1].GetComponent<SpriteRenderer>().enabled = false;
                m_listRobot0[m_click-1].GetComponent<BoxCollider2D>().enabled = false;
                m_listRobot1[m_click-1].GetComponent<SpriteRenderer>().enabled = true;
                m_listRobot1[m_click-1].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = true;
                m_listRobot1[m_click-1].transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;

                // After a correct slot other than the last, the lock is released so coins can go
                // to the next slot.
                m_duringAnimation = false;
                // After the third correct slot the lock stays set, and the success animation
                // starts one second later.
                if(m_click == 3)
                {
                    m_duringAnimation = true;
                    Invoke("CRobotMove1",1.0f);
                }
            }
            else 
            {
                // A wrong slot shows its robot2 clone with the total, and the test fails one
                // second later. The lock stays set.
                m_listRobot2[m_click-1].transform.GetChild(1).GetComponent<TextMesh>().text = m_listRobot0[m_click-1].transform.GetChild(2).GetComponent<TextMesh>().text;
                m_listRobot0[m_click-1].GetComponent<SpriteRenderer>().enabled = false;
                m_listRobot2[m_click-1].GetComponent<SpriteRenderer>().enabled = true;
                
                
                Invoke("CPassN",1.0f);
            }
                    
    }

    /// <summary>
    /// Disables every slot's collider and sends all robot1 clones to x = 10 at speed 4. Success is
    /// reported after a fixed second, not when they arrive.
    /// </summary>
    private void CRobotMove1()
    {
        for (int i = 0; i < m_listRobot1.Count; i++)
        {
            m_listRobot0[i].GetComponent<BoxCollider2D>().enabled = false;
            iTween.MoveTo(m_listRobot1[i].gameObject, iTween.Hash("x", 10, "speed", 4));
        }
        

        Invoke("CPassY", 1.0f);
    }

    private void CPassY()
    {
        // Moves the player marker to the same end position used by all four pass and fail
        // handlers.
        p_player.transform.position = new Vector2(-8.62f,-2.88f);
        m_currentTestIsCorrect = true;
        Finish();
    }

    private void CPassN()
    {
        p_player.transform.position = new Vector2(-8.62f,-2.88f);
        
        // Puts the middle beacon one unit left of the first slot.
        p_beaconMiddle.transform.position = new Vector2((m_listRobot0[0].transform.position.x -1.0f),m_listRobot0[0].transform.position.y);
        m_currentTestIsCorrect = false;
        Finish();
    }


    /// <summary>
    /// Level 0 and 1 version of the coin flight. It follows the same chain and timing as CCoinMove,
    /// but targets the single m_robot0.
    /// </summary>
    private void CoinMove(GameObject obj)
    {
        m_duringAnimation = true;

        iTween.MoveTo(obj, iTween.Hash("x",m_robot0.transform.position.x,"y", m_robot0.transform.position.y+3.7f, "speed", 5, "easetype", iTween.EaseType.linear, "oncomplete","CoinMove1","oncompletetarget", this.gameObject, "oncompleteparams", obj));


    }
    
    

    private void CoinMove1(GameObject obj2)
    {
        iTween.ScaleTo(obj2, iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
        iTween.MoveTo(obj2, iTween.Hash("x",m_robot0.transform.position.x,"y", m_robot0.transform.position.y+1.9f,"time",0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "CoinMove2", "oncompletetarget", this.gameObject, "oncompleteparams", obj2));         
    }

    /// <summary>
    /// Sorting order 5 takes the hidden coin back below the value of 9 it had in flight. m_text2 is
    /// moved above the robot, and ChangeCoin1 reads m_text2 before it is overwritten, so the order
    /// of these steps matters.
    /// </summary>
    private void CoinMove2(GameObject obj3)
    {
        obj3.GetComponent<SpriteRenderer>().sortingOrder = 5;
        obj3.GetComponent<SpriteRenderer>().enabled = false;
        m_text2.transform.position = new Vector2(m_robot0.transform.position.x, m_robot0.transform.position.y + 1.86f);
        m_text2.GetComponent<TextMesh>().fontSize = 20;
        ChangeCoin1(obj3);

        m_text2.GetComponent<TextMesh>().text = m_strText1;
        m_duringAnimation = false;



    }

    /// <summary>
    /// The same parse-and-add as CChangeCoin1, applied to m_text2. With six copies each of three
    /// kinds, the highest total is 6 × (100 + 50 + 10) = 960 fen, so the one-digit yuan layout is
    /// the one reached in play.
    /// </summary>
    private void ChangeCoin1(GameObject obj)
    {
        int k = int.Parse(obj.name.Substring(2,3));
        if(m_text2.GetComponent<TextMesh>().text.Length > 6)
        {
            int k1 = int.Parse(m_text2.GetComponent<TextMesh>().text.Substring(5,1));
            int k2 = int.Parse(m_text2.GetComponent<TextMesh>().text.Substring(3,1));
            int k3 = int.Parse(m_text2.GetComponent<TextMesh>().text.Substring(0,2));
            m_runningTotal = k3*100 + k2*10 + k1 + k;
            
        }
        else
        {
            int k4 = int.Parse(m_text2.GetComponent<TextMesh>().text.Substring(4,1));
            int k5 = int.Parse(m_text2.GetComponent<TextMesh>().text.Substring(2,1));
            int k6= int.Parse(m_text2.GetComponent<TextMesh>().text.Substring(0,1));
            m_runningTotal = k6*100 + k5*10 + k4 + k;
        }
        
        int f = m_runningTotal;

        int i = f/100;
        int b1 = (f - 100*i)/10;
        int b2 = (f - 100*i - 10*b1);
        m_strText1 = i.ToString()+"元" + b1.ToString() +"角" + b2.ToString() +"分";


    }

    /// <summary>
    /// Judges the single robot once: its collider is disabled first. On a match, robot1 takes
    /// robot0's spot with the total shown, and its texts are reparented so they move with it. On a
    /// mismatch, robot2 takes the spot showing the wrong total. In both cases the lock from the
    /// click stays set until NewTest.
    /// </summary>
    private void CoinMove3()
    {

        m_robot0.GetComponent<BoxCollider2D>().enabled = false;
        if(m_text2.GetComponent<TextMesh>().text == m_text1.GetComponent<TextMesh>().text)
        {
            m_text1.GetComponent<MeshRenderer>().enabled = false;
            m_text2.GetComponent<MeshRenderer>().enabled = false;
            m_text5.GetComponent<MeshRenderer>().enabled = false;
            m_text6.GetComponent<MeshRenderer>().enabled = false;
            m_robot1.transform.position = m_robot0.transform.position;
            m_text4.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y+1.95f);
            m_text3.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y-0.4f);
            m_text4.GetComponent<TextMesh>().text = m_text2.GetComponent<TextMesh>().text;
            m_text4.GetComponent<TextMesh>().fontSize = 20;
            m_robot0.GetComponent<SpriteRenderer>().enabled = false;
            m_text4.transform.parent = m_robot1.transform ;
            m_text3.transform.parent = m_robot1.transform;
            Invoke("RobotMove1",1.0f);
        }
        else
        {
            m_robot2.transform.position = m_robot0.transform.position;
            m_text6.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y+1.86f);
            m_text6.GetComponent<TextMesh>().text = m_text2.GetComponent<TextMesh>().text;
            m_text6.GetComponent<TextMesh>().fontSize = 20;
            m_robot0.GetComponent<SpriteRenderer>().enabled = false;
            Invoke("PassN",1.0f);
        }

    }

    /// <summary>
    /// Unlike CRobotMove1, success here is reported when the move finishes.
    /// </summary>
    private void RobotMove1()
    {
        iTween.MoveTo(m_robot1, iTween.Hash("x",10,"speed",5,"oncomplete", "PassY", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear));

    }

    private void PassY()
    {
        p_player.transform.position = new Vector2(-8.62f,-2.88f);
        m_currentTestIsCorrect = true;
        Finish();

    }
    
    private void PassN()
    {
        p_player.transform.position = new Vector2(-8.62f,-2.88f);
        // Puts the middle beacon one unit left of the failure robot.
        p_beaconMiddle.transform.position = new Vector2((m_robot2.transform.position.x -1.0f),m_robot2.transform.position.y);
        m_currentTestIsCorrect = false;
        Finish();
    }
    
    /// <summary>
    /// A failure ending that resets the player marker without moving the middle beacon.
    /// </summary>
    private void PassN3()
    {
        p_player.transform.position = new Vector2(-8.62f,-2.88f);
        m_currentTestIsCorrect = false;
        Finish();
    }

    #endregion
}
