/*
 * Runs six rounds of a coin-recognition exercise. Each round has a target coin drawn from six
 * denominations and a multiplier, and the coin the user picks is flown into a robot and its label
 * compared with the target. Start loads the prefabs, draws every round in advance, sets the text
 * prefab's font and then builds the scene. NewTest tears the scene down and calls BuildSectionUI
 * again for the same m_currentTest. A click or tap on a coin starts a chain of iTween and Invoke
 * callbacks (CCoinMove, CCoinMove1, CCoinMove2, then CRobotMove1 and CPassY, or CPassN) that ends
 * in Finish. Coin objects carry their label and fen value in their names, which several methods
 * parse.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Only level 0 is laid out and playable: BuildSectionUI and both input paths check m_currentLevel
/// == 0 before they place coins or send one to the robot.
/// </summary>
public class GMIdentifyCoinManager : SectionManager
{
    //硬币的制作
    private GameObject m_1FenCoin;
    /// <summary>
    /// First sprite set for the six denominations, shown in rounds 0 to 2.
    /// </summary>
    private GameObject m_2FenCoin;
    private GameObject m_5FenCoin;
    private GameObject m_1JiaoCoin;
    private GameObject m_5JiaoCoin;
    private GameObject m_1YuanCoin;
    /// <summary>
    /// Second sprite set for the same denominations, from the prefabs whose names end in "0", shown
    /// in rounds 3 to 5; each copy has the same name as its first-set twin.
    /// </summary>
    private GameObject m_1FenCoin1;
    private GameObject m_2FenCoin2;
    private GameObject m_5FenCoin5;
    private GameObject m_1JiaoCoin1;
    private GameObject m_5JiaoCoin5;
    private GameObject m_1YuanCoin1;

    //小机器人
    private GameObject m_robot0;
    /// <summary>
    /// m_robot1 and m_robot2 wait at (100,100); CCoinMove2 moves m_robot1 onto m_robot0 on a match
    /// and m_robot2 onto it on a mismatch.
    /// </summary>
    private GameObject m_robot1;
    private GameObject m_robot2;
    private GameObject m_gameobj;
    /// <summary>
    /// m_text1 shows the round's target label under m_robot0, m_text2 the label of the coin just
    /// fed, m_text3 and m_text4 ride with m_robot1 after a match, and m_text6 gets the label on a
    /// mismatch.
    /// </summary>
    private GameObject m_text1;
    private GameObject m_text2;
    private GameObject m_text3;
    private GameObject m_text4;
    private GameObject m_text5;
    private GameObject m_text6;
    private GameObject m_text7;

    //文字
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
    /// Coin currently hovered or pressed; on tablets the same coin must receive both "down" and
    /// "up" before it is sent.
    /// </summary>
    private GameObject m_obj;
    private GameObject m_0;

    private string m_strText;
    private string m_strText1;
    private int m_click;
    private bool m_moving;
    private bool m_enter;
    /// <summary>
    /// Round index into every per-round list, from 0 up to m_maxTest; only Finish advances it, and
    /// only on success.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set by CCoinMove when a coin starts flying and cleared only in NewTest, so MouseActions
    /// ignores all input, the redo button included, for the rest of the round.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;


    /// <summary>
    /// Holds 0 to m_maxTest - 1 in order, so m_listCurrent[m_currentTest] equals m_currentTest;
    /// BuildSectionUI uses it to choose the sprite set.
    /// </summary>
    private List<int> m_listCurrent = new List<int>();
    /// <summary>
    /// Per-round index of the target coin into m_listCoinName, whose order BuildSectionUI fixes as
    /// 0 5角, 1 1角, 2 1元, 3 5分, 4 1分, 5 2分.
    /// </summary>
    private List<int> m_listCoinNumber = new List<int>();

    /// <summary>
    /// 第二第三个随机硬币
    /// </summary>
    private List<int> m_listCoinNumber1 = new List<int>();
    /// <summary>
    /// Third coin index per round; each round's entries in m_listCoinNumber, m_listCoinNumber1 and
    /// this list are pairwise distinct.
    /// </summary>
    private List<int> m_listCoinNumber2 = new List<int>();
    /// <summary>
    /// Per-round multiplier in 1..10, used by the ChangeCoin methods to scale a fen value.
    /// </summary>
    private List<int> m_listNumber = new List<int>();
    /// <summary>
    /// m_listCoin, m_listCoin1, m_listCoinName, m_listCoinName1 and m_listCoinCount are all filled
    /// in the same denomination order, so one index addresses matching entries in each.
    /// </summary>
    private List<GameObject> m_listCoin = new List<GameObject>();
    private List<GameObject> m_listCoin1 = new List<GameObject>();
    private List<GameObject> m_listCoinCount = new List<GameObject>();
    private List<GameObject> m_listCoinComment = new List<GameObject>();
    private List<GameObject> m_listCoinComment1 = new List<GameObject>();
    private List<GameObject> m_listCoinComment2 = new List<GameObject>();
    private List<string> m_listCoinName = new List<string>();
    private List<string> m_listCoinName1 = new List<string>();
    private List<GameObject> m_listMoneyCount = new List<GameObject>();
    /// <summary>
    /// 100 lies outside every drawn range (0..5 and 1..10), so these start as values no draw can
    /// produce; NewTest restores them.
    /// </summary>
    private int m_coinIndex0 = 100;
    private int m_coinIndex1 = 100;
    private int m_multiplier = 100;
    private int m_lastMultiplier = 100;
    private int m_coinIndex2 = 100;
    private int m_f = 100;
    private int m_runningTotal = 100;
    /// <summary>
    /// Number of rounds, and the denominator of the status bar percentage in Finish.
    /// </summary>
    private int m_maxTest = 6;
    //预制体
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



    /// <summary>
    /// LoadAssetBundle must run first because it fills the prefab fields that InitAllfont and
    /// BuildSectionUI read. InitGameVariables must fill the per-round lists before BuildSectionUI
    /// indexes them with m_currentTest.
    /// </summary>
    private void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;

        // This changes the text prefab itself, so only text objects instantiated after this call,
        // such as those built by BuildSectionUI, pick up the Chinese font.
        InitAllfont();

        BuildSectionUI();

    }


    private void Update()
    {

    }


    /// <summary>
    /// Each prefab is fetched from p_assetBundle by name. Coin prefabs ending in "1" feed the first
    /// sprite set and those ending in "0" the second.
    /// </summary>
    protected override void LoadAssetBundle()
    {

        //3.1.0背景
        m_backPrefabs = p_assetBundle.LoadAsset<GameObject>("back");
        //3.1.0底盘
        m_coinBorderPrefabs = p_assetBundle.LoadAsset<GameObject>("coinBorder");

        // 3.1.0边框
        m_border13Prefabs = p_assetBundle.LoadAsset<GameObject>("border13");



        //3.1.0硬币素材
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

        //3.1.0素材0
        m_0Prefabs = p_assetBundle.LoadAsset<GameObject>("0");

        //3.1.0机器人素材0
        m_robot0Prefabs = p_assetBundle.LoadAsset<GameObject>("robot0");
        //3.1.0机器人素材1
        m_robot1Prefabs = p_assetBundle.LoadAsset<GameObject>("robot1");
        //3.1.0机器人素材2
        m_robot2Prefabs = p_assetBundle.LoadAsset<GameObject>("robot2");
        //3.1.0硬币文本
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("text");

    }

    /// <summary>
    /// Draws all rounds up front into lists this class never clears, so NewTest and redo replay the
    /// same target and multiplier for a given m_currentTest.
    /// </summary>
    protected override void InitGameVariables()
    {

        m_currentLevel = GameController.Instance.currentLevel;
        p_player.transform.position = new Vector2(-3.72f, 7.99f);


        for (int i = 0; i < m_maxTest; i++)
        {
            m_listCurrent.Add(i);
            //做出随机函数
            do
            {

                // All three indices are redrawn until they are pairwise distinct; for example
                // 2,4,2 is rejected and 2,4,0 kept.
                m_coinIndex0 = UnityEngine.Random.Range(0, 6);//将会包含 0 到 5 ，但不包含 6
                m_coinIndex2 = UnityEngine.Random.Range(0, 6);
              m_coinIndex1 = UnityEngine.Random.Range(0, 6);
            } while (m_coinIndex0 == m_coinIndex1 || m_coinIndex0 == m_coinIndex2 || m_coinIndex1 == m_coinIndex2);

            //正式开始进行存储随机数
            m_listCoinNumber.Add(m_coinIndex0);
            m_listCoinNumber1.Add(m_coinIndex1);
            m_listCoinNumber2.Add(m_coinIndex2);

            do
            {
                // Redraws until the multiplier differs from the previous round's, so two rounds in
                // a row never share it. m_lastMultiplier starts at 100, outside 1..10, so the first draw is
                // always accepted.
                m_multiplier = UnityEngine.Random.Range(1, 11);//将会包含 1 到 10 ，但不包含 11
            } while (m_multiplier == m_lastMultiplier);
            // Remembered so the next round's draw can reject it; with multipliers 3 then 3, the
            // second 3 is redrawn.
            m_lastMultiplier = m_multiplier;
            m_listNumber.Add(m_lastMultiplier);
        }

    }

    /// <summary>
    /// Appends to the name, coin and label lists, so it relies on them being empty, as on Start or
    /// after NewTest. Otherwise an index from m_listCoinNumber would land on entries from an
    /// earlier build.
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_beaconLeft.transform.position = new Vector2(-12, 0);

        //3.1.0创建背景
        m_back = Instantiate(m_backPrefabs, new Vector2(0, 0), Quaternion.Euler(0f, 0f, 0f));
        //3.1.0创建底盘
        m_coinBorder = Instantiate(m_coinBorderPrefabs, new Vector2(0, 2.5f), Quaternion.Euler(0f, 0f, 0f));
       
          m_0 = Instantiate(m_0Prefabs, new Vector2(0, 0), Quaternion.Euler(0f, 0f, 0f));

        // Coins start at (100,100), off the view, and only level 0 moves them into the row below.
        m_5JiaoCoin = Instantiate(m_5JiaoCoinPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        // Name format read elsewhere: the first two characters are the label compared with the
        // target and checked in MouseActions, and the next three are the value in fen (050 = 50
        // fen = 5角), parsed by the ChangeCoin methods.
        m_5JiaoCoin.name = "5角050";
        
        m_text5jiao = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_text5jiao.GetComponent<TextMesh>().text = "5角";
        // One label per denomination, in the same order as m_listCoin.
        m_listCoinCount.Add(m_text5jiao);
        m_listCoinName.Add(m_5JiaoCoin.name);
        m_listCoin.Add(m_5JiaoCoin);

        m_5JiaoCoin5 = Instantiate(m_5JiaoCoin5Prefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_5JiaoCoin5.name = "5角050";
        m_listCoinName1.Add(m_5JiaoCoin5.name);
        m_listCoin1.Add(m_5JiaoCoin5);


        m_1JiaoCoin = Instantiate(m_1JiaoCoinPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_1JiaoCoin.name = "1角010";
        
        m_text1jiao = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_text1jiao.GetComponent<TextMesh>().text = "1角";
        m_listCoinCount.Add(m_text1jiao);

        m_listCoinName.Add(m_1JiaoCoin.name);
        m_listCoin.Add(m_1JiaoCoin);

        m_1JiaoCoin1 = Instantiate(m_1JiaoCoin1Prefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_1JiaoCoin1.name = "1角010";

        m_listCoinName1.Add(m_1JiaoCoin1.name);
        m_listCoin1.Add(m_1JiaoCoin1);


        m_1YuanCoin = Instantiate(m_1YuanCoinPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_1YuanCoin.name = "1元100";
       
        m_text1yuan = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_text1yuan.GetComponent<TextMesh>().text = "1元";
        m_listCoinCount.Add(m_text1yuan);

        m_listCoinName.Add(m_1YuanCoin.name);
        m_listCoin.Add(m_1YuanCoin);

        m_1YuanCoin1 = Instantiate(m_1YuanCoin1Prefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_1YuanCoin1.name = "1元100";
      
        m_listCoinName1.Add(m_1YuanCoin1.name);
        m_listCoin1.Add(m_1YuanCoin1);

        m_5FenCoin = Instantiate(m_5FenCoinPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_5FenCoin.name = "5分005";
      
        m_text5fen = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_text5fen.GetComponent<TextMesh>().text = "5分";
        m_listCoinCount.Add(m_text5fen);
        m_listCoinName.Add(m_5FenCoin.name);
        m_listCoin.Add(m_5FenCoin);

        m_5FenCoin5 = Instantiate(m_5FenCoin5Prefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_5FenCoin5.name = "5分005";
        m_listCoinName1.Add(m_5FenCoin5.name);
        m_listCoin1.Add(m_5FenCoin5);

        m_1FenCoin = Instantiate(m_1FenCoinPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_1FenCoin.name = "1分001";
        
        m_text1fen = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_text1fen.GetComponent<TextMesh>().text = "1分";
        m_listCoinCount.Add(m_text1fen);
        m_listCoinName.Add(m_1FenCoin.name);
        m_listCoin.Add(m_1FenCoin);

        m_1FenCoin1 = Instantiate(m_1FenCoin1Prefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_1FenCoin1.name = "1分001";
       
        m_listCoinName1.Add(m_1FenCoin1.name);
        m_listCoin1.Add(m_1FenCoin1);

        m_2FenCoin = Instantiate(m_2FenCoinPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_2FenCoin.name = "2分002";
       
        m_text2fen = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_text2fen.GetComponent<TextMesh>().text = "2分";
        m_listCoinCount.Add(m_text2fen);
        m_listCoinName.Add(m_2FenCoin.name);
        m_listCoin.Add(m_2FenCoin);

        m_2FenCoin2 = Instantiate(m_2FenCoin2Prefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_2FenCoin2.name = "2分002";
      
        m_listCoinName1.Add(m_2FenCoin2.name);
        m_listCoin1.Add(m_2FenCoin2);


      //3.1.0机器人底部文字
        m_text1 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_text2 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_text3 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
       m_text4 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
m_text5 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_text6 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
      m_text7 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        // Placeholders; on level 0, m_text1, m_text3 and m_text5 are overwritten with the target
        // label below.
        m_text1.GetComponent<TextMesh>().text = "0元0角0分";
        m_text3.GetComponent<TextMesh>().text = "0元0角0分";
        m_text5.GetComponent<TextMesh>().text = "0元0角0分";
        m_text2.GetComponent<TextMesh>().text = "0元0角0分";
        m_text4.GetComponent<TextMesh>().text = "0元0角0分";
        m_text5.GetComponent<TextMesh>().text = "0元0角0分";
       

        //3.1.0机器人初始化
        m_robot0 = Instantiate(m_robot0Prefabs, new Vector2(0, -2.5f), Quaternion.Euler(0f, 0f, 0f));
        // Only m_robot0 starts in view, at (0,-2.5); coins fly to points above it.
        m_robot1 = Instantiate(m_robot1Prefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_robot2 = Instantiate(m_robot2Prefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));

        if (m_currentLevel == 0)
        {
            // The target label is the first two characters of the chosen coin's name; for example,
            // index 2 gives "1元100" and so "1元". The same label goes 0.3 below each of the three
            // robots.
            m_text1.GetComponent<TextMesh>().text = m_listCoinName[m_listCoinNumber[m_currentTest]].Substring(0, 2) + string.Empty;
            m_text1.transform.position = new Vector2(m_robot0.transform.position.x, m_robot0.transform.position.y - 0.3f);
            m_text1.GetComponent<TextMesh>().fontSize = 60;
            m_text3.GetComponent<TextMesh>().text = m_listCoinName[m_listCoinNumber[m_currentTest]].Substring(0, 2) + string.Empty;
            m_text3.transform.position = new Vector2(m_robot1.transform.position.x, m_robot1.transform.position.y - 0.3f);
            m_text3.GetComponent<TextMesh>().fontSize = 60;
            m_text5.GetComponent<TextMesh>().text = m_listCoinName[m_listCoinNumber[m_currentTest]].Substring(0, 2) + string.Empty;
            m_text5.transform.position = new Vector2(m_robot2.transform.position.x, m_robot2.transform.position.y - 0.3f);
            m_text5.GetComponent<TextMesh>().fontSize = 60;


            // Rounds 0 to 2 show the first sprite set and rounds 3 to 5 the second, laid in a row
            // at x = -5 + 2i, that is -5, -3, -1, 1, 3, 5 at y 2.5.
            if (m_listCurrent[m_currentTest] < 3)
            {
                for (int i = 0; i < m_listCoin.Count; i++)
                {
                    m_listCoin[i].transform.position = new Vector2(-5 + 2 * i, 2.5f);
                    m_listCoinCount[i].GetComponent<TextMesh>().color = new Color32(0, 0, 0, 255);
                }
            }
            else if (m_listCurrent[m_currentTest] >= 3)
            {
                for (int i = 0; i < m_listCoin1.Count; i++)
                {
                    m_listCoin1[i].transform.position = new Vector2(-5 + 2 * i, 2.5f);
                    m_listCoinCount[i].GetComponent<TextMesh>().color = new Color32(0, 0, 0, 255);
                }
            }
          
        }
    }
    /// <summary>
    /// Builds an amount string from one coin: its fen value from name characters 2 to 4, times this
    /// round's multiplier, split into yuan, jiao and fen. For example, "5角050" with multiplier 3
    /// gives 150 fen: yuan 1, jiao (150 - 100) / 10 = 5, fen 0, so "1元5角0分". The result goes only
    /// to m_strText.
    /// </summary>
    private void ChangeCoin(GameObject obj)
    {
       
        int coinValue = int.Parse(obj.name.Substring(2, 3));
        int target = coinValue * m_listNumber[m_currentTest];
        int yuan = target / 100;
        int jiao = (target - (100 * yuan)) / 10;
        int fen = target - (100 * yuan) - (10 * jiao);
        m_strText = yuan.ToString() + "元" + jiao.ToString() + "角" + fen.ToString() + "分";

    }

    /// <summary>
    /// Same split as ChangeCoin, applied to the sum of two coins; "1角010" and "2分002" with
    /// multiplier 10 give (10 + 2) * 10 = 120 fen, so "1元2角0分".
    /// </summary>
    private void ChangeCoin11(GameObject obj, GameObject obj1)
    {

        int coinSum = int.Parse(obj.name.Substring(2, 3)) + int.Parse(obj1.name.Substring(2, 3));
        int target = coinSum * m_listNumber[m_currentTest];
        int yuan = target / 100;
        int jiao = (target - (100 * yuan)) / 10;
        int fen = target - (100 * yuan) - (10 * jiao);
        m_strText = yuan.ToString() + "元" + jiao.ToString() + "角" + fen.ToString() + "分";

    }
    /// <summary>
    /// Three-coin version; 1元, 5角 and 5分 with multiplier 2 give (100 + 50 + 5) * 2 = 310 fen, so
    /// 310 / 100 = 3, (310 - 300) / 10 = 1 and 0, which is "3元1角0分".
    /// </summary>
    private void ChangeCoin111(GameObject obj, GameObject obj1, GameObject obj2)
    {

        int coinSum = int.Parse(obj.name.Substring(2, 3)) + int.Parse(obj1.name.Substring(2, 3)) + int.Parse(obj2.name.Substring(2, 3));
        int target = coinSum * m_listNumber[m_currentTest];
        int yuan = target / 100;
        int jiao = (target - (100 * yuan)) / 10;
        int fen = target - (100 * yuan) - (10 * jiao);
        m_strText = yuan.ToString() + "元" + jiao.ToString() + "角" + fen.ToString() + "分";

    }

    /// <summary>
    /// Clears the result flag and rebuilds the scene for the unchanged m_currentTest, so the retry
    /// shows the same target.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();

    }
    /// <summary>
    /// Tablet input: a coin is sent only when "up" arrives on the object that got "down". An "exit"
    /// on that object first nulls m_obj, which cancels the tap. Child 0's sprite serves as the
    /// highlight.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
     {

        // Only senders whose first two name characters are one of the six coin labels are handled
        // here.
        string number = sender.name.Substring(0, 2);
        if (number == "5角" || number == "1角" || number == "1元" || number == "5分" || number == "1分" || number == "2分" )
        {

            if (eventString == "down")
            {
                m_obj = sender;
                m_enter = true;
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
            if (eventString == "up")
            {
                if (sender == m_obj)
                {
                    m_gameobj = m_obj;
                    if (m_currentLevel == 0)
                    {
                        // Turning off the collider stops further events on this coin while it
                        // flies, and sorting order 10 draws it above the other coins.
                        m_obj.GetComponent<CircleCollider2D>().enabled = false;
                        m_obj.transform.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        CCoinMove(m_obj);
                        m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    }

                }
            }
            if (eventString == "exit")
            {
                if (sender == m_obj)
                {
                    m_enter = false;
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_obj = null;
                }

            }
            StartAnimation();
        }
    }
    /// <summary>
    /// The guards run in order: an animation in progress drops every event before the base handler
    /// runs. After the base handler, p_blocked or m_moving stops this section's handling.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation) { return; }

        base.MouseActions(sender, eventString);

        if (p_blocked) { return; }
        if (m_moving) { return; }


        if (sender == p_redo && eventString == "down" )
        {
            RedoCurrentTest();
            base.ChangeiOSConfirmButton(false);
        }

        // Events on status bar children stop here, after the base handler has seen them.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // Desktop path: hovering shows the highlight and a press sends the coin at once, with
            // no down/up pairing.
            string number = sender.name.Substring(0, 2);
            if (number == "5角" || number == "1角" || number == "1元" || number == "5分" || number == "1分" || number == "2分")
            {
                m_obj = sender;
                if (eventString == "enter")
                {
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                }
                if (eventString == "down")
                {
                    if (m_currentLevel == 0)
                    {
                        m_obj.GetComponent<CircleCollider2D>().enabled = false;
                        m_obj.transform.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        CCoinMove(m_obj);
                        m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    }

                }
                if (eventString == "exit")
                {
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                }
                StartAnimation();
            }

        }



    }
    private void InitAllfont()
    {

        //是用来3.1.0添加文本型资源变量
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        // The MeshRenderer takes the font's own material so the TextMesh draws from that font's
        // glyph texture.
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

    }
    /// <summary>
    /// Tears the scene down and rebuilds it for the current m_currentTest, which this method leaves
    /// unchanged, so the round keeps its target and multiplier.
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
      
        // The name lists are cleared here because BuildSectionUI appends to them and looks entries
        // up by index.
        DesstroyList(m_listCoin);
        DesstroyList(m_listCoin1);
        DesstroyList(m_listCoinCount);
        DesstroyList(m_listCoinComment);
        DesstroyList(m_listCoinComment1);
        DesstroyList(m_listCoinComment2);
        m_listCoinName.Clear();
        m_listCoinName1.Clear();
        // Clearing m_duringAnimation lets MouseActions accept input again for the rebuilt round.
        m_moving = false;
        m_duringAnimation = false;
        m_click = 0;
        m_coinIndex0 = 100;
        m_coinIndex1 = 100;
        m_multiplier = 100;
        m_lastMultiplier = 100;
        m_coinIndex2 = 100;
        m_f = 100;
        m_runningTotal = 100;
        m_enter = false;
        BuildSectionUI();
        base.ChangeiOSConfirmButton(false);
    }

    /// <summary>
    /// Destroys each object and then empties the list. Unity performs Destroy after the current
    /// frame's update, and the list drops its references at once.
    /// </summary>
    private void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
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
    /// On success m_currentTest advances before the percentage is computed, so the first correct
    /// round reports 1/6 ≈ 0.167 and the sixth 6/6 = 1. On failure m_currentTest stays put.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect == true)
        {
            m_currentTest += 1;
            float percentage = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Coroutine that waits one second and then calls base.OnTestFinished.
    /// </summary>
    private System.Collections.IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        base.OnTestFinished();
    }

    /// <summary>
    /// First step of the feed animation: sets m_duringAnimation, then moves the coin to 3.7 above
    /// m_robot0 in 0.5 s. iTween calls CCoinMove1 on this object by name with the coin as
    /// parameter, so renaming the callback breaks the chain.
    /// </summary>
    private void CCoinMove(GameObject obj)
    {
        m_duringAnimation = true;
        iTween.MoveTo(obj, iTween.Hash("x", m_robot0.transform.position.x, "y", m_robot0.transform.position.y + 3.7f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "CCoinMove1", "oncompletetarget", this.gameObject, "oncompleteparams", obj));
    }



    /// <summary>
    /// Shrinks the coin to zero while moving it down to 1.9 above the robot, both over 0.5 s, so it
    /// seems to drop inside; then iTween calls CCoinMove2.
    /// </summary>
    private void CCoinMove1(GameObject obj2)
    {
        iTween.ScaleTo(obj2, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(obj2, iTween.Hash("x", m_robot0.transform.position.x, "y", m_robot0.transform.position.y + 1.9f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "CCoinMove2", "oncompletetarget", this.gameObject, "oncompleteparams", obj2));
    }



    /// <summary>
    /// Decides the round by comparing the fed coin's label, written into m_text2, with the target
    /// text in m_text1. Both sprite copies of a denomination share a name, so either copy matches.
    /// </summary>
    private void CCoinMove2(GameObject obj3)
    {
        obj3.GetComponent<SpriteRenderer>().enabled = false;
        m_text2.transform.position = new Vector2(m_robot0.transform.position.x, m_robot0.transform.position.y + 1.92f);
        m_text2.GetComponent<TextMesh>().text = obj3.name.Substring(0, 2) + string.Empty;
        if (m_text2.GetComponent<TextMesh>().text == m_text1.GetComponent<TextMesh>().text)
        {
            m_text1.GetComponent<MeshRenderer>().enabled = false;
            m_text2.GetComponent<MeshRenderer>().enabled = false;
            m_text5.GetComponent<MeshRenderer>().enabled = false;
            m_text6.GetComponent<MeshRenderer>().enabled = false;
            // Match: m_robot1 takes m_robot0's place and m_robot0 is hidden with its collider off.
            // m_text3 and m_text4 are parented to m_robot1 so they travel with it when CRobotMove1
            // drives it away.
            m_robot1.transform.position = m_robot0.transform.position;
            m_text4.transform.position = new Vector2(m_robot0.transform.position.x, m_robot0.transform.position.y + 2f);
            m_text3.transform.position = new Vector2(m_robot1.transform.position.x, m_robot1.transform.position.y - 0.18f);
            m_text4.GetComponent<TextMesh>().text = obj3.name.Substring(0, 2) + string.Empty;
            m_robot0.GetComponent<SpriteRenderer>().enabled = false;
            m_robot0.GetComponent<BoxCollider2D>().enabled = false;
            m_text4.transform.parent = m_robot1.transform;
            m_text3.transform.parent = m_robot1.transform;
            // Invoke finds the method by its name, so CRobotMove1 and CPassN must keep theirs.
            Invoke("CRobotMove1", 1f);

        }
        else
        {
            // Mismatch: m_robot2 takes m_robot0's place, and CPassN fails the round one second
            // later.
            m_robot2.transform.position = m_robot0.transform.position;
            m_text6.transform.position = new Vector2(m_robot1.transform.position.x, m_robot1.transform.position.y + 1.92f);
            m_text6.GetComponent<TextMesh>().text = obj3.name.Substring(0, 2) + string.Empty;
            m_robot0.GetComponent<SpriteRenderer>().enabled = false;

            Invoke("CPassN", 1f);

        }

    }

    /// <summary>
    /// With "speed" given, iTween moves m_robot1 at 5 units per second, so the trip from x = 0 to x
    /// = 10 takes 2 s before CPassY runs.
    /// </summary>
    private void CRobotMove1()
    {

        iTween.MoveTo(m_robot1, iTween.Hash("x", 10, "speed", 5, "oncomplete", "CPassY", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Marks the round correct; Finish then advances m_currentTest and reports progress.
    /// </summary>
    private void CPassY()
    {
        p_player.transform.position = new Vector2(-8.62f, -2.88f);
        m_currentTestIsCorrect = true;
        Finish();
    }
    private void CPassN()
    {

        p_player.transform.position = new Vector2(-8.62f, -2.88f);
        // Places the middle beacon one unit left of m_robot2, which now stands where m_robot0
        // stood.
        p_beaconMiddle.transform.position = new Vector2(m_robot2.transform.position.x - 1, m_robot2.transform.position.y);
        m_currentTestIsCorrect = false;
        Finish();
    }

}
