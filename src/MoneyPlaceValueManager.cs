/*
 * Runs a money-counting exercise. Each question shows an amount under a robot, and the learner
 * builds it from three columns of coin images by choosing how many coins of each column to use.
 * Start loads prefabs from the section's asset bundle and draws the coin types and counts for all
 * six questions at once. BuildSectionUI then clones coin templates into nine-row columns, with
 * matching answer markers and three zero buttons. Desktop hover-and-press, or tablet
 * select-and-confirm, commits one count per column; the third commit locks input and starts timed
 * stages that fly the required coins onto the learner's markers, drop any mismatch and decide pass
 * or fail. Finish reports the result, and NewTest destroys everything and rebuilds from the
 * current question index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The p_ members used below, such as p_assetBundle, p_player, the beacons, p_statusBar, p_redo and
/// p_iOSConfirmButton, are not declared in this class and come through SectionManager, along with
/// the overridden hooks.
/// </summary>
public class MoneyPlaceValueManager : SectionManager
{
    /// <summary>
    /// Seven labels cloned from m_textPrefabs. m_text1, m_text3 and m_text5 sit 0.4 below robots 0,
    /// 1 and 2. m_text2, m_text4 and m_text6 sit two units above them and start hidden. m_text7
    /// stays where it is created, at (100,100).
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
    private GameObject m_10;
    private GameObject m_010;
    private GameObject m_100;
    private GameObject m_0100;
    private GameObject m_1;
    private GameObject m_01;
    private GameObject m_number;
    private GameObject m_0000;
    private GameObject m_0001;
    private GameObject m_0002;
    private GameObject m_robot0;
    private GameObject m_robot1;
    private GameObject m_robot2;
    private GameObject m_bj;
    private GameObject m_obj;
    private GameObject m_obj2;
    private GameObject m_0;
    /// <summary>
    /// Counts the learner committed for the left, middle and right columns, or 0 when that column's
    /// zero button was used. PassY, PassN and the Failing methods compare them with the required
    /// counts. NewTest does not reset them; each is overwritten when its column is committed.
    /// </summary>
    private int m_objNumber;
    private int m_objNumber1;
    private int m_objNumber2;
    private GameObject m_gameobj;
    private int m_rbNumber;
    private int m_rbNumber1;
    private int m_rbNumber2;
    private int m_c1;
    private int m_c2;
    private int m_c3;
    private int m_listLength;
    private int m_listLength1;
    private int m_listLength2;
    /// <summary>
    /// The asked amount as yuan/jiao text. ChangeCoin111 writes it and BuildSectionUI copies it
    /// onto the robot labels.
    /// </summary>
    private string m_strText;
    private string m_strText1;
    private string m_strText2;
    private string m_strText3;
    private string m_strText4;
    /// <summary>
    /// Number of columns committed in the current question. When it reaches 3, the answer sequence
    /// starts, and NewTest sets it back to 0.
    /// </summary>
    private int m_click;
    /// <summary>
    /// While true, MouseActions ignores all input after the base handler and the redo check have
    /// had their turn; NewTest sets it back to false.
    /// </summary>
    private bool m_moving;
    /// <summary>
    /// Index into every per-question list. Only Finish advances it, and only on a correct answer,
    /// so a wrong answer or a redo rebuilds the same coin types and counts.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when the third column is committed and cleared by NewTest; MouseActions returns at once
    /// while it is true.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;

    private List<int> m_listCurrent = new List<int>();
    /// <summary>
    /// Per-question template indexes. m_listCoinNumber picks from m_list1 and m_list01 (right
    /// column), m_listCoinNumber1 from m_list10 and m_list010 (middle) and m_listCoinNumber2 from
    /// m_list100 and m_list0100 (left). After InitGameVariables, each holds m_maxTest entries.
    /// </summary>
    private List<int> m_listCoinNumber = new List<int>();
    private List<int> m_listCoinNumber1 = new List<int>();
    private List<int> m_listCoinNumber2 = new List<int>();
    /// <summary>
    /// Required coin counts per question, each 0 to 8: m_listNumber for the left column,
    /// m_listNumber1 for the middle and m_listNumber2 for the right. ChangeCoin111 multiplies them
    /// by coin values to get the asked amount.
    /// </summary>
    private List<int> m_listNumber = new List<int>();
    private List<int> m_listNumber1 = new List<int>();
    private List<int> m_listNumber2 = new List<int>();
    /// <summary>
    /// Scratch values for the draw in InitGameVariables. They are read only right after being
    /// assigned there, so the starting 100 and the resets in NewTest never reach a list.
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

    private List<GameObject> m_listM1 = new List<GameObject>();
    private List<GameObject> m_listM2 = new List<GameObject>();
    private List<GameObject> m_listM3 = new List<GameObject>();
    /// <summary>
    /// Coin templates: the children of the holder objects m_1, m_10 and m_100, collected by Estract
    /// in hierarchy order, so a template index is a child position.
    /// </summary>
    private List<GameObject> m_list1 = new List<GameObject>();
    private List<GameObject> m_list10 = new List<GameObject>();
    private List<GameObject> m_list100 = new List<GameObject>();
    /// <summary>
    /// Answer-marker templates from m_01, m_010 and m_0100. They are indexed with the same
    /// per-question number as the coin templates of their column, so a marker and its coin share a
    /// value prefix.
    /// </summary>
    private List<GameObject> m_list01 = new List<GameObject>();
    private List<GameObject> m_list010 = new List<GameObject>();
    private List<GameObject> m_list0100 = new List<GameObject>();

    /// <summary>
    /// Clickable coin clones, nine per column: m_listCoinComment is the left column,
    /// m_listCoinComment1 the middle and m_listCoinComment2 the right. Row i is named after its
    /// template plus i and stands for a count of i + 1.
    /// </summary>
    private List<GameObject> m_listCoinComment = new List<GameObject>();
    private List<GameObject> m_listCoinComment1 = new List<GameObject>();
    private List<GameObject> m_listCoinComment2 = new List<GameObject>();
    /// <summary>
    /// Answer markers matching those columns row for row: 00 left, 01 middle, 02 right. A committed
    /// count k reveals markers 0 to k-1, and SubmitAnswer flies the required coins to the positions
    /// of the first markers.
    /// </summary>
    private List<GameObject> m_listCoinComment00 = new List<GameObject>();
    private List<GameObject> m_listCoinComment01 = new List<GameObject>();
    private List<GameObject> m_listCoinComment02 = new List<GameObject>();

    /// <summary>
    /// Number of questions drawn up front, and the divisor of the success ratio in Finish.
    /// </summary>
    private int m_maxTest = 6;

    /// <summary>
    /// Prefabs filled by LoadAssetBundle. InitAllfont changes m_textPrefabs itself, before any
    /// label is cloned from it.
    /// </summary>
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

    // Use this for initialization
    void Start ()
    {
        // 创建section-level用户界面 
        BuildCommonUI();
        // 加载asset-bundle资源
        LoadAssetBundle();
        // 初始化游戏变量
        InitGameVariables();
        //记录当前题目的数量，这句必须放在NewTest的前面，否则当前数量就不是0了
        m_currentTest = 0;
        // Runs after LoadAssetBundle has filled m_textPrefabs and before BuildSectionUI clones it
        // seven times, so every robot label is created with the Chinese font and material.
        InitAllfont();
        // Builds the first question from entry 0 of the lists InitGameVariables has just filled.
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// Looks each prefab up by name in p_assetBundle. LoadAsset returns null for a name the bundle
    /// lacks, and the later Instantiate of that field then throws. The assets are loaded once in
    /// Start and reused by every rebuild in NewTest.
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
    /// Appends the children of the six holder objects to the template lists, so the lists must be
    /// empty when it runs; NewTest empties them through DesstroyList before calling BuildSectionUI
    /// again. Object.Instantiate without a position places each clone where its template is, at the
    /// holders' (100,100), until MoneyPos moves it.
    /// </summary>
    private void Estract()
    {
        for(int i = 0; i < m_10.transform.childCount; i++)
        {
            m_list10.Add(m_10.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < m_1.transform.childCount; i++)
        {
            m_list1.Add(m_1.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < m_100.transform.childCount; i++)
        {
            m_list100.Add(m_100.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < m_010.transform.childCount; i++)
        {
            m_list010.Add(m_010.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < m_01.transform.childCount; i++)
        {
            m_list01.Add(m_01.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < m_0100.transform.childCount; i++)
        {
            m_list0100.Add(m_0100.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Lays out three columns at m_bd.x - 2.7, + 0.3 and + 2.7, rows 0.7 apart from y = -2.7. Each
    /// row gets its own z band (3*i, 3*i+1, 3*i+2), so later rows never interleave with earlier
    /// ones. Highlights and answer markers start hidden.
    /// </summary>
    private void MoneyPos()
    {
        // Right column coins. Child 0 is the sprite that hover and selection turn on for rows up
        // to the chosen one, so it starts off here.
        for (int i = 0; i < m_listCoinComment2.Count; i++)
        {
            m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_listCoinComment2[i].transform.GetChild(0).transform.position = new Vector3(m_listCoinComment2[i].transform.GetChild(0).transform.position.x, m_listCoinComment2[i].transform.GetChild(0).transform.position.y,3*i);
            m_listCoinComment2[i].transform.GetChild(1).transform.position = new Vector3(m_listCoinComment2[i].transform.GetChild(1).transform.position.x, m_listCoinComment2[i].transform.GetChild(1).transform.position.y, 3*i+1);
            // Row 0 sits at y = -2.7 and row 8 at -2.7 + 8 * 0.7 = 2.9. The zero buttons at y =
            // -3.85 sit 1.15 below row 0.
            m_listCoinComment2[i].transform.position = new Vector3((m_bd.transform.position.x + 2.7f), (-2.7f + i * 0.7f), 0.5f*i);
        }
        for (int i = 0; i < m_listCoinComment1.Count; i++)
        {
            m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_listCoinComment1[i].transform.GetChild(0).transform.position = new Vector3(m_listCoinComment1[i].transform.GetChild(0).transform.position.x, m_listCoinComment1[i].transform.GetChild(0).transform.position.y, 3*i);
            m_listCoinComment1[i].transform.GetChild(1).transform.position = new Vector3(m_listCoinComment1[i].transform.GetChild(1).transform.position.x, m_listCoinComment1[i].transform.GetChild(1).transform.position.y,3*i+1);
            m_listCoinComment1[i].transform.position = new Vector3((m_bd.transform.position.x + 0.3f), (-2.7f + i * 0.7f), 0.5f*i);
        }
        for (int i = 0; i < m_listCoinComment.Count; i++)
        {
            m_listCoinComment[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_listCoinComment[i].transform.GetChild(0).transform.position = new Vector3(m_listCoinComment[i].transform.GetChild(0).transform.position.x, m_listCoinComment[i].transform.GetChild(0).transform.position.y, 3*i);
            m_listCoinComment[i].transform.GetChild(1).transform.position = new Vector3(m_listCoinComment[i].transform.GetChild(1).transform.position.x, m_listCoinComment[i].transform.GetChild(1).transform.position.y, 3*i+1);
            m_listCoinComment[i].transform.position = new Vector3((m_bd.transform.position.x - 2.7f), (-2.7f + i * 0.7f), 0.5f*i);
        }
        
        // Markers have three children: two sprites and, at index 2, the TextMesh label written in
        // BuildSectionUI. All three stay off until the column is committed.
        for (int i = 0; i < m_listCoinComment02.Count; i++)
        {
            m_listCoinComment02[i].transform.GetChild(0).transform.position = new Vector3(m_listCoinComment02[i].transform.GetChild(0).transform.position.x, m_listCoinComment02[i].transform.GetChild(0).transform.position.y, 3 * i+1);
            m_listCoinComment02[i].transform.GetChild(1).transform.position = new Vector3(m_listCoinComment02[i].transform.GetChild(1).transform.position.x, m_listCoinComment02[i].transform.GetChild(1).transform.position.y, 3 * i + 2);
            m_listCoinComment02[i].transform.GetChild(2).transform.position = new Vector3(m_listCoinComment02[i].transform.GetChild(2).transform.position.x, m_listCoinComment02[i].transform.GetChild(2).transform.position.y, 3 * i);
            // A Vector2 assignment sets the marker's z to 0, while the coins' parents above take z
            // = 0.5 * i.
            m_listCoinComment02[i].transform.position = new Vector2((m_bd.transform.position.x + 2.7f), (-2.7f + i * 0.7f));
            m_listCoinComment02[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_listCoinComment02[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_listCoinComment02[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
        }
        for (int i = 0; i < m_listCoinComment01.Count; i++)
        {
            m_listCoinComment01[i].transform.GetChild(0).transform.position = new Vector3(m_listCoinComment01[i].transform.GetChild(0).transform.position.x, m_listCoinComment01[i].transform.GetChild(0).transform.position.y, 3 * i + 1);
            m_listCoinComment01[i].transform.GetChild(1).transform.position = new Vector3(m_listCoinComment01[i].transform.GetChild(1).transform.position.x, m_listCoinComment01[i].transform.GetChild(1).transform.position.y, 3 * i + 2);
            m_listCoinComment01[i].transform.GetChild(2).transform.position = new Vector3(m_listCoinComment01[i].transform.GetChild(2).transform.position.x, m_listCoinComment01[i].transform.GetChild(2).transform.position.y, 3 * i);
            m_listCoinComment01[i].transform.position = new Vector2((m_bd.transform.position.x + 0.3f), (-2.7f + i * 0.7f));
            m_listCoinComment01[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_listCoinComment01[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_listCoinComment01[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
        }
        for (int i = 0; i < m_listCoinComment00.Count; i++)
        {
            m_listCoinComment00[i].transform.GetChild(0).transform.position = new Vector3(m_listCoinComment00[i].transform.GetChild(0).transform.position.x, m_listCoinComment00[i].transform.GetChild(0).transform.position.y, 3 * i + 1);
            m_listCoinComment00[i].transform.GetChild(1).transform.position = new Vector3(m_listCoinComment00[i].transform.GetChild(1).transform.position.x, m_listCoinComment00[i].transform.GetChild(1).transform.position.y, 3 * i + 2);
            m_listCoinComment00[i].transform.GetChild(2).transform.position = new Vector3(m_listCoinComment00[i].transform.GetChild(2).transform.position.x, m_listCoinComment00[i].transform.GetChild(2).transform.position.y, 3 * i);
            m_listCoinComment00[i].transform.position = new Vector2((m_bd.transform.position.x - 2.7f), (-2.7f + i * 0.7f));
            m_listCoinComment00[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_listCoinComment00[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_listCoinComment00[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
        }
    }

    /// <summary>
    /// Fills every per-question list once per run. NewTest never calls this method, so all six
    /// questions are fixed when the section starts and rebuilds only re-read them.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        // The player is placed at (-3.72, 7.99) here; PassY, PassN and PassN3 later move it to
        // their own positions.
        p_player.transform.position = new Vector2(-3.72f, 7.99f);

        // Every question of the run is drawn up front; BuildSectionUI and the checks read entry
        // m_currentTest of these lists.
        for (int i = 0; i < m_maxTest; i++)
        {
            m_listCurrent.Add(i);

            // Picks which coin template the column uses for this test. It indexes the child lists
            // filled by Estract, so it must stay below their child counts (0–1 or 0–3 here).
            m_coinIndex0 = UnityEngine.Random.Range(0, 2);
            m_listCoinNumber.Add(m_coinIndex0);
            m_coinIndex1 = UnityEngine.Random.Range(0, 4);
            m_listCoinNumber1.Add(m_coinIndex1);
            m_coinIndex2 = UnityEngine.Random.Range(0, 2);
            m_listCoinNumber2.Add(m_coinIndex2);

            // Random.Range with int arguments excludes the upper bound, so each count is 0 to 8.
            // The nine coins per column built in BuildSectionUI cover the largest count.
            m_coinCount0 = UnityEngine.Random.Range(0, 9);
            m_listNumber.Add(m_coinCount0);
            m_coinCount1 = UnityEngine.Random.Range(0, 9);
            m_listNumber1.Add(m_coinCount1);
            m_coinCount2 = UnityEngine.Random.Range(0, 9);
            m_listNumber2.Add(m_coinCount2);
        }
    }

    /// <summary>
    /// Builds one question from entry m_currentTest of the per-question lists. Start calls it once
    /// and NewTest calls it after destroying and clearing everything it creates, because every list
    /// it appends to has to start empty.
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_beaconLeft.transform.position = new Vector2(-12.0f, 0.0f);

        //生成背景
        m_back = Instantiate(m_backPrefabs, new Vector2(0.0f, 0.0f), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        //生成背景
        m_bj = Instantiate(m_bjPrefabs, new Vector2(0.0f, 6.0f), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_bj.GetComponent<SpriteRenderer>().sortingOrder = 50;
        //生成蓝色框内显示数字
        m_number = Instantiate(m_numberPrefabs, new Vector2(100, 100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        //生成底部
        m_10 = Instantiate(m_10Prefabs, new Vector2(100, 100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_010 = Instantiate(m_010Prefabs, new Vector2(100, 100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_100 = Instantiate(m_100Prefabs, new Vector2(100, 100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_0100 = Instantiate(m_0100Prefabs, new Vector2(100, 100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_1 = Instantiate(m_1Prefabs, new Vector2(100, 100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_01 = Instantiate(m_01Prefabs, new Vector2(100, 100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        // m_bd's x of 4.0 anchors the three columns at 4.0 - 2.7 = 1.3, 4.0 + 0.3 = 4.3 and 4.0 +
        // 2.7 = 6.7. The zero buttons below and MoneyPos both read it, so it must exist before
        // either runs.
        m_bd = Instantiate(m_bdPrefabs, new Vector2(4.0f, 0.0f), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_0 = Instantiate(m_0Prefabs, new Vector2(0.0f, 0.0f), Quaternion.Euler(0.0f, 0.0f, 0.0f));

        //生成对勾对叉
        m_0000 = Instantiate(m_0000Prefabs, new Vector2(m_bd.transform.position.x - 2.7f, -3.85f), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_0000.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        // The "T11" prefix routes clicks to the zero-answer handler. The last digit picks the
        // column: 0 left, 1 middle, 2 right.
        m_0000.name = "T110";
        m_0001 = Instantiate(m_0000Prefabs, new Vector2(m_bd.transform.position.x + 0.3f, -3.85f), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        m_0001.name = "T111";
        m_0002 = Instantiate(m_0000Prefabs, new Vector2(m_bd.transform.position.x + 2.7f, -3.85f), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_0002.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        m_0002.name = "T112";

        // Fills the template lists from the children of the freshly built coin holders. It must
        // run after those holders exist and before the coins below are copied from them.
        Estract();

        //生成机器人
        m_robot0 = Instantiate(m_robot0Prefabs, new Vector2(-6.0f, -2.6f), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_robot1 = Instantiate(m_robot1Prefabs, new Vector2(-6.0f, -2.6f), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_robot2 = Instantiate(m_robot2Prefabs, new Vector2(-6.0f, -2.6f), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_text1 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_text2 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_text3 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_text4 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_text5 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_text6 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        m_text7 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0.0f, 0.0f, 0.0f));
        // Each label is parented to its robot, so it moves with the robot when PassY sends robot0
        // to (100,100). Positions set after parenting are world positions.
        m_text1.transform.parent = m_robot0.transform;
        m_text2.transform.position = new Vector2(m_robot0.transform.position.x, (m_robot0.transform.position.y + 2));
        m_text2.transform.parent = m_robot0.transform;
        m_text2.GetComponent<MeshRenderer>().enabled = false;
        m_text3.transform.parent = m_robot1.transform;
        m_text4.transform.position = new Vector2(m_robot1.transform.position.x, (m_robot1.transform.position.y + 2));
        m_text4.transform.parent = m_robot1.transform;
        m_text4.GetComponent<MeshRenderer>().enabled = false;
        m_text5.transform.parent = m_robot2.transform;
        m_text6.transform.position = new Vector2(m_robot2.transform.position.x, (m_robot2.transform.position.y + 2));
        m_text6.transform.parent = m_robot2.transform;
        m_text6.GetComponent<MeshRenderer>().enabled = false;
        // robot0 is the only visible robot, and its collider is switched off so it does not take
        // part in clicks.
        m_robot0.GetComponent<BoxCollider2D>().enabled = false;
        m_robot1.GetComponent<SpriteRenderer>().enabled = false;
        m_robot2.GetComponent<SpriteRenderer>().enabled = false;
        m_text3.GetComponent<MeshRenderer>().enabled = false;
        m_text5.GetComponent<MeshRenderer>().enabled = false;

        // The labels under each robot sit 0.4 below its pivot.
        m_text1.transform.position = new Vector2(m_robot0.transform.position.x, (m_robot0.transform.position.y - 0.4f));
        m_text1.GetComponent<TextMesh>().fontSize = 40;
        m_text2.GetComponent<TextMesh>().fontSize = 30;
        m_text3.transform.position = new Vector2(m_robot1.transform.position.x, (m_robot1.transform.position.y - 0.4f));
        m_text3.GetComponent<TextMesh>().fontSize = 40;
        m_text4.GetComponent<TextMesh>().fontSize = 30;
        m_text5.transform.position = new Vector2(m_robot2.transform.position.x, (m_robot2.transform.position.y - 0.4f));
        m_text5.GetComponent<TextMesh>().fontSize = 40;
        m_text5.GetComponent<TextMesh>().fontSize = 30;

        // Nine copies per column, one per possible count (0–8), so index count-1 is always in
        // range.
        for (int i = 0; i < 9; i++)
        {
            // Each clone is renamed to the template name plus the row number, which replaces the
            // "(Clone)" suffix Unity adds. The click handlers read the first three characters as
            // the value key and the fourth as the row.
            GameObject obj = Object.Instantiate(m_list100[m_listCoinNumber2[m_currentTest]].gameObject);
            obj.name = m_list100[m_listCoinNumber2[m_currentTest]].name.ToString()+i;
            m_listCoinComment.Add(obj);
            GameObject obj1 = Object.Instantiate(m_list10[m_listCoinNumber1[m_currentTest]].gameObject);
            obj1.name = m_list10[m_listCoinNumber1[m_currentTest]].name.ToString() + i;
            m_listCoinComment1.Add(obj1);
            GameObject obj2 = Object.Instantiate(m_list1[m_listCoinNumber[m_currentTest]].gameObject);
            obj2.name = m_list1[m_listCoinNumber[m_currentTest]].name.ToString() + i;
            m_listCoinComment2.Add(obj2);

            // The marker clones keep Unity's default clone names; nothing reads their names later,
            // and only their third child's text is set.
            GameObject Text = Object.Instantiate(m_list0100[m_listCoinNumber2[m_currentTest]].gameObject);
            // The first three characters of the template name are read as a value in jiao, split
            // into yuan and jiao; 25 gives 2元5角. A name shorter than three characters, or not
            // starting with digits, throws here.
            int valueInJiao = int.Parse(m_list0100[m_listCoinNumber2[m_currentTest]].name.Substring(0, 3));
            int yuan = valueInJiao / 10;
            int jiao = valueInJiao - 10 * yuan;
            Text.transform.GetChild(2).GetComponent<TextMesh>().text = yuan.ToString() + "元" + jiao.ToString() + "角";
            m_listCoinComment00.Add(Text);

            GameObject Text1 = Object.Instantiate(m_list010[m_listCoinNumber1[m_currentTest]].gameObject);
            int valueInJiao1 = int.Parse(m_list010[m_listCoinNumber1[m_currentTest]].name.Substring(0, 3));
            int yuan1 = valueInJiao1 / 10;
            int jiao1 = valueInJiao1 - 10 * yuan1;
            Text1.transform.GetChild(2).GetComponent<TextMesh>().text = yuan1.ToString() + "元" + jiao1.ToString() + "角";
            m_listCoinComment01.Add(Text1);

            GameObject Text2 = Object.Instantiate(m_list01[m_listCoinNumber[m_currentTest]].gameObject);
            int valueInJiao2 = int.Parse(m_list01[m_listCoinNumber[m_currentTest]].name.Substring(0, 3));
            int yuan2 = valueInJiao2 / 10;
            int jiao2 = valueInJiao2 - 10 * yuan2;
            Text2.transform.GetChild(2).GetComponent<TextMesh>().text = yuan2.ToString() + "元" + jiao2.ToString() + "角";
            m_listCoinComment02.Add(Text2);
        }

        // Positions depend on m_bd, so this runs after m_bd has been built.
        MoneyPos();

        // Builds the sum the robot shows from the first coin of each column. All nine copies share
        // the template, so any index gives the same value.
        ChangeCoin111(m_listCoinComment[0], m_listCoinComment1[0], m_listCoinComment2[0]);
        // Only robot0's label shows, because m_text3 and m_text5 were hidden above; all three
        // still receive the same text.
        m_text1.GetComponent<TextMesh>().text = m_strText;
        m_text3.GetComponent<TextMesh>().text = m_strText;
        m_text5.GetComponent<TextMesh>().text = m_strText;
    }

    /// <summary>
    /// Computes the asked amount from the value prefixes of three clones and the counts of entry
    /// m_currentTest. The clones passed in must belong to that same question, or the amount would
    /// not match the coins on screen.
    /// </summary>
    private void ChangeCoin111(GameObject obj, GameObject obj1,GameObject obj2)
    {
        // Total asked for, in jiao: each column's coin value times its random count. Coin values
        // 10, 5 and 1 with counts 3, 2 and 4 give 30 + 10 + 4 = 44, shown as 4元4角.
        int priceInJiao = int.Parse(obj.name.Substring(0, 3))* m_listNumber[m_currentTest] + int.Parse(obj1.name.Substring(0, 3)) * m_listNumber1[m_currentTest] + int.Parse(obj2.name.Substring(0, 3)) * m_listNumber2[m_currentTest];
        // Integer division splits the total: 44 / 10 = 4 yuan and 44 - 40 = 4 jiao.
        int yuan = priceInJiao / 10;
        int jiao = priceInJiao - 10 * yuan;
        m_strText = yuan.ToString() + "元" + jiao.ToString() + "角";
    }

    private void ChangeCoin(GameObject obj, string str)
    {
       
        int valueInJiao = int.Parse(obj.name.Substring(0,3));
        int yuan = valueInJiao / 10;
        int jiao = valueInJiao - 10 * yuan;
        str = yuan.ToString() + "元" + jiao.ToString() + "角";
    }

    /// <summary>
    /// Clears the correct flag and rebuilds through NewTest. m_currentTest is left unchanged, so
    /// the same coin types and required counts come back.
    /// </summary>
    private void RedoCurrentTest()
    {
        //重做本题，重做将会使整个场景还原到最初
        m_currentTestIsCorrect = false;
        // 生成新题目之前先将当前题目的所有物体销毁。
        // 如果不这样做，会发生破坏的情况。
        NewTest();
    }

    //ios platform
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Every clickable object needs a name at least three characters long, or Substring throws.
        string objectName = sender.name.Substring(0, 3);
        // Senders that match neither the coin prefixes nor "T11" skip both preview branches and
        // reach the confirm-button check at the end.
        if (objectName == "100" || objectName == "010" || objectName == "001")
        {
            if (eventString == "enter" || eventString == "down")
            {
                m_obj = sender;
                // Called with true on every selection and with false when the confirm press
                // commits or a new question is built.
                ChangeiOSConfirmButton(true);
                // The fourth character of a coin name is its row index; choosing row i means a
                // count of i + 1.
                objectName = m_obj.name.Substring(3, 1);
                // Clears the highlights in all three columns before drawing the new one, so only
                // one column shows a selection at a time. m_c1 to m_c3 are only ever set to 0 in
                // this class, so each loop covers all nine rows.
                for (int i = 0; i < m_listCoinComment.Count - m_c1; i++)
                {
                    m_listCoinComment[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                }
                for (int i = 0; i < m_listCoinComment1.Count - m_c2; i++)
                {
                    m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                }
                for (int i = 0; i < m_listCoinComment2.Count - m_c3; i++)
                {
                    m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                }

                m_0000.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_0002.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                // The count label sits 1.2 left of and 0.2 above the chosen coin. Selecting row 2
                // shows 3.
                m_number.transform.position = new Vector2(m_obj.transform.position.x - 1.2f, m_obj.transform.position.y + 0.2f);
                int num = int.Parse(objectName) + 1;
                m_number.transform.GetChild(1).GetComponent<TextMesh>().text = num.ToString();
                // The column is found by matching the three-character value prefix with the first
                // coin of each list, so two columns with the same coin value always resolve to the
                // first match.
                if (m_obj.name.Substring(0, 3) == m_listCoinComment[0].name.Substring(0, 3))
                {
                    m_0000.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    // Lights rows 0 through the chosen row, drawing the stack of coins that the
                    // count stands for.
                    for (int i = 0; i <= int.Parse(objectName); i++)
                    {
                        m_listCoinComment[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
                else if (m_obj.name.Substring(0, 3) == m_listCoinComment1[0].name.Substring(0, 3))
                {
                    m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    for (int i = 0; i <= int.Parse(objectName); i++)
                    {
                        m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
                else if (m_obj.name.Substring(0, 3) == m_listCoinComment2[0].name.Substring(0, 3))
                {
                    m_0002.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    for (int i = 0; i <= int.Parse(objectName); i++)
                    {
                        m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
                // m_obj2 holds the selection for the confirm press; a later selection replaces it
                // before confirmation.
                m_obj2 = m_obj;
            }
        }
        else if (objectName == "T11")
        {
            if (eventString == "enter" || eventString == "down")
            {
                m_obj = sender;
                ChangeiOSConfirmButton(true);
                for (int i = 0; i < m_listCoinComment.Count - m_c1; i++)
                {
                    m_listCoinComment[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                }
                for (int i = 0; i < m_listCoinComment1.Count - m_c2; i++)
                {
                    m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                }
                for (int i = 0; i < m_listCoinComment2.Count - m_c3; i++)
                {
                    m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                }
                m_0000.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_0002.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

                if (m_obj.name == "T110")
                {
                    for (int i = 0; i < (m_listCoinComment.Count); i++)
                    {
                        m_listCoinComment[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
                else if (m_obj.name == "T111")
                {
                    for (int i = 0; i < (m_listCoinComment1.Count); i++)
                    {
                        m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
                else if (m_obj.name == "T112")
                {
                    for (int i = 0; i < (m_listCoinComment2.Count); i++)
                    {
                        m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
                m_number.transform.position = new Vector2(m_obj.transform.position.x - 1.2f, m_obj.transform.position.y + 0.2f);
                m_number.transform.GetChild(1).GetComponent<TextMesh>().text = "0";
                // The zero button's own sprite marks the choice, and the count label beside it
                // reads 0.
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                m_obj2 = m_obj;
            }
        }
        if (sender == p_iOSConfirmButton)
        {
            // The confirm button acts on the last object chosen, so a press before any coin or
            // zero button has been chosen has no m_obj2 to read.
            objectName = m_obj2.name.Substring(0, 3);
            // Only a press on the confirm button commits; other events on it do nothing here.
            if (eventString == "down")
            {
                ChangeiOSConfirmButton(false);
                if (objectName == "100" || objectName == "010" || objectName == "001")
                {
                    // Each column is answered once: its coins move off screen and lose their
                    // colliders. The third answer therefore means all three columns are done.
                    m_click++;
                    // The committed row digit becomes the count. Row 0 commits 1 and row 8 commits
                    // 9.
                    objectName = m_obj2.name.Substring(3, 1);
                    m_number.transform.position = new Vector2(-100.0f, -100.0f);
                    if (m_obj2.name.Substring(0, 3) == m_listCoinComment[0].name.Substring(0, 3))
                    {
                        m_objNumber = int.Parse(objectName) + 1;
                        // Moving the zero button away stops it being chosen again for a column
                        // that is already answered.
                        m_0000.transform.position = new Vector2(-100, -100);
                        // Reveals markers 0 through the row, one per committed coin, each with its
                        // value label and sprites.
                        for (int i = 0; i <= int.Parse(objectName); i++)
                        {
                            m_listCoinComment00[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCoinComment00[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCoinComment00[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
                        }
                        for (int i = 0; i < m_listCoinComment.Count; i++)
                        {
                            m_listCoinComment[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_listCoinComment[i].transform.position = new Vector2(-100, -100);
                        }
                    }
                    else if (m_obj2.name.Substring(0, 3) == m_listCoinComment1[0].name.Substring(0, 3))
                    {
                        m_objNumber1 = int.Parse(objectName) + 1;
                        m_0001.transform.position = new Vector2(-100, -100);
                        for (int i = 0; i <= int.Parse(objectName); i++)
                        {
                            m_listCoinComment01[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCoinComment01[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCoinComment01[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
                        }
                        for (int i = 0; i < m_listCoinComment1.Count; i++)
                        {
                            m_listCoinComment1[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_listCoinComment1[i].transform.position = new Vector2(-100, -100);
                        }
                    }
                    else if (m_obj2.name.Substring(0, 3) == m_listCoinComment2[0].name.Substring(0, 3))
                    {
                        m_objNumber2 = int.Parse(objectName) + 1;
                        m_0002.transform.position = new Vector2(-100, -100);
                        for (int i = 0; i <= int.Parse(objectName); i++)
                        {
                            m_listCoinComment02[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCoinComment02[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCoinComment02[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
                        }
                        for (int i = 0; i < m_listCoinComment2.Count; i++)
                        {
                            m_listCoinComment2[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_listCoinComment2[i].transform.position = new Vector2(-100, -100);
                        }
                    }

                    // The short delay lets this frame's hiding finish before the answer animation
                    // starts. m_duringAnimation blocks MouseActions until NewTest clears it.
                    if (m_click == 3)
                    {
                        //当正在显示动画时，禁止用户输入
                        m_duringAnimation = true;
                        Invoke("SubmitAnswer", 0.2f);
                    }
                }
                else if (objectName == "T11")
                {
                    // A zero commit removes its column the same way but reveals no markers, and
                    // records 0 for that column.
                    m_click++;
                    m_number.transform.position = new Vector2(100, 100);
                    if (m_obj2.name == "T110")
                    {
                        m_objNumber = 0;
                        m_0000.transform.position = new Vector2(-100, -100);
                        for (int i = 0; i < (m_listCoinComment.Count); i++)
                        {
                            m_listCoinComment[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_listCoinComment[i].transform.position = new Vector2(-100, -100);
                        }
                    }
                    else if (m_obj2.name == "T111")
                    {
                        m_objNumber1 = 0;
                        m_0001.transform.position = new Vector2(-100, -100);
                        for (int i = 0; i < (m_listCoinComment1.Count); i++)
                        {
                            m_listCoinComment1[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_listCoinComment1[i].transform.position = new Vector2(-100, -100);
                        }
                    }
                    else if (m_obj2.name == "T112")
                    {
                        m_objNumber2 = 0;
                        m_0002.transform.position = new Vector2(-100, -100);
                        for (int i = 0; i < (m_listCoinComment.Count); i++)
                        {
                            m_listCoinComment2[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_listCoinComment2[i].transform.position = new Vector2(-100, -100);
                        }
                    }
                    if (m_click == 3)
                    {
                        //当正在显示动画时，禁止用户输入
                        m_duringAnimation = true;
                        // When a zero commit is the third answer, SubmitAnswer starts at once
                        // instead of after the 0.2 s delay used for a coin commit.
                        SubmitAnswer();
                    }
                }
            }
        }
    }

    //not ios platform
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is ignored while answers animate, so a click cannot move coins mid-tween or bump
        // m_click past 3.
        if (m_duringAnimation)
        {
            return;
        }

        // p_blocked is checked only after the base handler has seen the event.
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        if (m_moving)
        {
            return;
        }
        if (sender == p_redo
            && eventString == "down")
        {
            RedoCurrentTest();
            //每次开始一个新的测试，则确认按钮终止
            ChangeiOSConfirmButton(false);
        }
        //当用户点击状态栏时，不予响应
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // ResourceManager.Instance.isTablet chooses the select-then-confirm flow over
        // hover-and-click.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            string objectName = sender.name.Substring(0, 3);
            if (objectName == "100" || objectName == "010" || objectName == "001")
            {
                // Hover preview: the same highlighting and count label as a tablet selection, but
                // without showing the confirm button.
                if (eventString == "enter")
                {
                    m_obj = sender;
                    objectName = m_obj.name.Substring(3, 1);
                    for (int i = 0; i < m_listCoinComment.Count - m_c1; i++)
                    {
                        m_listCoinComment[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    for (int i = 0; i < m_listCoinComment1.Count - m_c2; i++)
                    {
                        m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    for (int i = 0; i < m_listCoinComment2.Count - m_c3; i++)
                    {
                        m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    }

                    m_number.transform.position = new Vector2(m_obj.transform.position.x - 1.2f, m_obj.transform.position.y + 0.2f);
                    int num = int.Parse(objectName) + 1;
                    m_number.transform.GetChild(1).GetComponent<TextMesh>().text = num.ToString();
                    if (m_obj.name.Substring(0, 3) == m_listCoinComment[0].name.Substring(0, 3))
                    {
                        m_0000.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                        for (int i = 0; i <= int.Parse(objectName); i++)
                        {
                            m_listCoinComment[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                    else if (m_obj.name.Substring(0, 3) == m_listCoinComment1[0].name.Substring(0, 3))
                    {
                        m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                        for (int i = 0; i <= int.Parse(objectName); i++)
                        {
                            m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }
                    else if (m_obj.name.Substring(0, 3) == m_listCoinComment2[0].name.Substring(0, 3))
                    {
                        m_0002.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                        for (int i = 0; i <= int.Parse(objectName); i++)
                        {
                            m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }

                    m_obj2 = m_obj;
                }
                // A press commits the count last hovered in m_obj, so an "enter" has to come
                // before the "down".
                if (eventString == "down")
                {
                    m_obj2 = m_obj;
                    // Each column can be committed once, because its coins leave the screen and
                    // lose their colliders; the third commit therefore closes the question.
                    m_click++;
                    objectName = m_obj2.name.Substring(3, 1);
                    m_number.transform.position = new Vector2(-100.0f, -100.0f);
                    if (m_obj2.name.Substring(0, 3) == m_listCoinComment[0].name.Substring(0, 3))
                    {
                        m_objNumber = int.Parse(objectName) + 1;
                        m_0000.transform.position = new Vector2(-100, -100);
                        for (int i = 0; i <= int.Parse(objectName); i++)
                        {
                            m_listCoinComment00[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCoinComment00[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCoinComment00[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
                        }
                        for (int i = 0; i < m_listCoinComment.Count; i++)
                        {
                            m_listCoinComment[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_listCoinComment[i].transform.position = new Vector2(-100, -100);
                        }
                    }
                    else if (m_obj2.name.Substring(0, 3) == m_listCoinComment1[0].name.Substring(0, 3))
                    {
                        m_objNumber1 = int.Parse(objectName) + 1;
                        m_0001.transform.position = new Vector2(-100, -100);
                        for (int i = 0; i <= int.Parse(objectName); i++)
                        {
                            m_listCoinComment01[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCoinComment01[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCoinComment01[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
                        }
                        for (int i = 0; i < m_listCoinComment1.Count; i++)
                        {
                            m_listCoinComment1[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_listCoinComment1[i].transform.position = new Vector2(-100, -100);
                        }
                    }
                    else if (m_obj2.name.Substring(0, 3) == m_listCoinComment2[0].name.Substring(0, 3))
                    {
                        m_objNumber2 = int.Parse(objectName) + 1;
                        m_0002.transform.position = new Vector2(-100, -100);
                        for (int i = 0; i <= int.Parse(objectName); i++)
                        {
                            m_listCoinComment02[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCoinComment02[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                            m_listCoinComment02[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
                        }
                        for (int i = 0; i < m_listCoinComment2.Count; i++)
                        {
                            m_listCoinComment2[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_listCoinComment2[i].transform.position = new Vector2(-100, -100);
                        }
                    }
                    if (m_click == 3)
                    {
                        //当正在显示动画时，禁止用户输入
                        m_duringAnimation = true;
                        Invoke("SubmitAnswer", 0.2f);
                    }
                }
                // Leaving a coin clears every highlight in all three columns and parks the count
                // label at (-100,-100).
                if (eventString == "exit")
                {
                    for (int i = 0; i < m_listCoinComment.Count; i++)
                    {
                        m_listCoinComment[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    for (int i = 0; i < m_listCoinComment1.Count; i++)
                    {
                        m_listCoinComment1[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    for (int i = 0; i < m_listCoinComment2.Count; i++)
                    {
                        m_listCoinComment2[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    m_number.transform.position = new Vector2(-100, -100);
                }
                StartAnimation();
            }
            else if (objectName == "T11")
            {
                // Any event on a zero button first turns off all three zero sprites, so at most
                // the one just entered shows afterwards.
                m_0000.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_0001.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_0002.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                // Shows 0 beside the entered button and turns its sprite on. m_obj2 is set here as
                // well, and the exit branch reads it.
                if (eventString == "enter")
                {

                    m_obj = sender;
                    m_number.transform.position = new Vector2(m_obj.transform.position.x - 1.2f, m_obj.transform.position.y + 0.2f);
                    m_number.transform.GetChild(1).GetComponent<TextMesh>().text = "0";
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj2 = m_obj;
                }
                // The press uses the sender itself, unlike the coin press, which commits the last
                // hovered object in m_obj.
                if (eventString == "down")
                {
                    m_obj2 = sender;

                    m_click++;
                    m_number.transform.position = new Vector2(100, 100);
                    if (m_obj2.name == "T110")
                    {
                        m_objNumber = 0;
                        m_0000.transform.position = new Vector2(-100, -100);
                        for (int i = 0; i < (m_listCoinComment.Count); i++)
                        {
                            m_listCoinComment[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_listCoinComment[i].transform.position = new Vector2(-100, -100);
                        }
                    }
                    else if (m_obj2.name == "T111")
                    {
                        m_objNumber1 = 0;
                        m_0001.transform.position = new Vector2(-100, -100);
                        for (int i = 0; i < (m_listCoinComment1.Count); i++)
                        {
                            m_listCoinComment1[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_listCoinComment1[i].transform.position = new Vector2(-100, -100);
                        }
                    }
                    else if (m_obj2.name == "T112")
                    {
                        m_objNumber2 = 0;
                        m_0002.transform.position = new Vector2(-100, -100);
                        for (int i = 0; i < (m_listCoinComment.Count); i++)
                        {
                            m_listCoinComment2[i].GetComponent<BoxCollider2D>().enabled = false;
                            m_listCoinComment2[i].transform.position = new Vector2(-100, -100);
                        }
                    }
                    if (m_click == 3)
                    {
                        //当正在显示动画时，禁止用户输入
                        m_duringAnimation = true;
                        SubmitAnswer();
                    }
                }
                // Turns off the sprite of m_obj2, the zero button last entered or pressed, and
                // parks the count label.
                if (eventString == "exit")
                {
                    m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_number.transform.position = new Vector2(100, 100);
                }
            }
        }
    }

    /// <summary>
    /// First stage of the answer animation: the left column's required coins rise from the robot
    /// and fly onto the learner's markers. With a count of zero there is nothing to wait for, so
    /// the next stage runs at once; otherwise it waits 1 s for the tweens.
    /// </summary>
    private void SubmitAnswer()
    {
        
            // Required coins are taken from the lowest rows of the left column. Rows at and above
            // the required count stay at (-100,-100), where the commit put them.
            for (int m = 0; m < m_listNumber[m_currentTest]; m++)
            {
                // Sorting order 10 here, 11 for the middle column and 12 for the right, so each
                // later column's flying coins draw above the earlier ones.
                m_listCoinComment[m].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 10;
                m_listCoinComment[m].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 10;
                m_listCoinComment[m].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                // Each coin starts stacked above the robot, with row m at robot y + 2.76 + 0.7m.
                // With the robot at y = -2.6, row 0 starts at y = 0.16.
                m_listCoinComment[m].transform.position = new Vector3(m_robot0.transform.position.x, m_robot0.transform.position.y + 2.76f + m * 0.7f, 0.5f * m);
                // iTween moves the coin at 4 units per second to the marker of the same row,
                // whether or not that marker was revealed.
                iTween.MoveTo(m_listCoinComment[m].gameObject, iTween.Hash("x", m_listCoinComment00[m].transform.position.x, "y", m_listCoinComment00[m].transform.position.y, "speed", 4));
            }
        if (m_listNumber[m_currentTest] == 0)
        {
            SubmitAnswer1();
        }
        else
        {
            Invoke("SubmitAnswer1", 1.0f);
        }
    }

    /// <summary>
    /// Drops the mismatched part of the left column 2 units below its first marker. A surplus drops
    /// the extra answer markers; a shortfall drops the required coins that had no marker. Equal
    /// counts move nothing.
    /// </summary>
    private void Failing()
    {
        if (m_listNumber[m_currentTest] < m_objNumber)//数量大于问题数
        {
            // Surplus example: required 2 and chosen 4. Markers 2 and 3 drop to marker 0's x and y
            // - 2, which for the left column is y = -2.7 - 2 = -4.7.
            for (int m = m_listNumber[m_currentTest]; m < m_objNumber; m++)
            {
                iTween.MoveTo(m_listCoinComment00[m].gameObject, iTween.Hash("x", m_listCoinComment00[0].transform.position.x, "y", m_listCoinComment00[0].transform.position.y - 2.0f, "speed", 4));
            }
        }
        else if (m_listNumber[m_currentTest] > m_objNumber)
        {
            // Shortfall example: required 5 and chosen 3. Coins 3 and 4, which have no revealed
            // marker, are sent to that same spot.
            for (int m = m_objNumber; m < m_listNumber[m_currentTest]; m++)
                iTween.MoveTo(m_listCoinComment[m].gameObject, iTween.Hash("x", m_listCoinComment00[0].transform.position.x, "y", m_listCoinComment00[0].transform.position.y - 2.0f, "speed", 4));
        }
    }

    /// <summary>
    /// Applies the same drop rule as Failing to the middle column, using its markers and required
    /// count. SubmitAnswer2 calls it once the middle coins have had up to 1.5 s to land.
    /// </summary>
    private void Failing1()
    {
        m_ddd = 2;
        if (m_listNumber1[m_currentTest] < m_objNumber1)
        {
            for (int m = m_listNumber1[m_currentTest]; m < m_objNumber1; m++)
            {
                iTween.MoveTo(m_listCoinComment01[m].gameObject, iTween.Hash("x", m_listCoinComment01[0].transform.position.x, "y", m_listCoinComment01[0].transform.position.y - 2.0f, "speed", 4));
            }
        }
        else if (m_listNumber1[m_currentTest] > m_objNumber1)
        {
            for (int m = m_objNumber1; m < m_listNumber1[m_currentTest]; m++)
                iTween.MoveTo(m_listCoinComment1[m].gameObject, iTween.Hash("x", m_listCoinComment01[0].transform.position.x, "y", m_listCoinComment01[0].transform.position.y - 2.0f, "speed", 4));
        }
    }

    /// <summary>
    /// Applies the same drop rule to the right column. It runs only through the 2 s Invoke in
    /// SubmitAnswer2, and PassY's later timer lets it finish first.
    /// </summary>
    private void Failing2()
    {
        m_ddd = 3;
        if (m_listNumber2[m_currentTest] < m_objNumber2)
        {
            for (int m = m_listNumber2[m_currentTest]; m < m_objNumber2; m++)
            {
                iTween.MoveTo(m_listCoinComment02[m].gameObject, iTween.Hash("x", m_listCoinComment02[0].transform.position.x, "y", m_listCoinComment02[0].transform.position.y - 2.0f, "speed", 4));
            }
        }
        else if (m_listNumber2[m_currentTest] > m_objNumber2)
        {
            for (int m = m_objNumber2; m < m_listNumber2[m_currentTest]; m++)
                iTween.MoveTo(m_listCoinComment2[m].gameObject, iTween.Hash("x", m_listCoinComment02[0].transform.position.x, "y", m_listCoinComment02[0].transform.position.y - 2.0f, "speed", 4));
        }
    }

    /// <summary>
    /// Second stage: the left column mismatch is shown first, then the middle column animates. A
    /// zero count again skips the 1.5 s wait.
    /// </summary>
    private void SubmitAnswer1()
    {
        // The left-column mismatch is shown now, after the left coins have had up to 1 s to land.
        Failing();

        for (int m = 0; m < m_listNumber1[m_currentTest]; m++)
        {
            m_listCoinComment1[m].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            m_listCoinComment1[m].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 11;
            m_listCoinComment1[m].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 11;
            // Middle coins start from the same point above the robot as the left ones and fly to
            // the middle markers.
            m_listCoinComment1[m].transform.position = new Vector3(m_robot0.transform.position.x, m_robot0.transform.position.y + 2.76f + m * 0.7f, 0.5f * m);
            iTween.MoveTo(m_listCoinComment1[m].gameObject, iTween.Hash("x", m_listCoinComment01[m].transform.position.x, "y", m_listCoinComment01[m].transform.position.y, "speed", 4));
        }
        if (m_listNumber1[m_currentTest] == 0)
        {
            SubmitAnswer2();
        }
        else
        {
            Invoke("SubmitAnswer2", 1.5f);
        }
    }

    /// <summary>
    /// Third stage: the right column animates. PassY waits 3 s, or 2 s when nothing moves, so that
    /// Failing2 (at 2 s) has already shown the right column mismatch.
    /// </summary>
    private void SubmitAnswer2()
    {
        // Shows the middle-column mismatch before the right column's coins take off.
        Failing1();
        for (int m = 0; m < m_listNumber2[m_currentTest]; m++)
        {
            m_listCoinComment2[m].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            m_listCoinComment2[m].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 12;
            m_listCoinComment2[m].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 12;
            m_listCoinComment2[m].transform.position = new Vector3(m_robot0.transform.position.x, m_robot0.transform.position.y + 2.76f + m * 0.7f, 0.5f * m);
            iTween.MoveTo(m_listCoinComment2[m].gameObject, iTween.Hash("x", m_listCoinComment02[m].transform.position.x, "y", m_listCoinComment02[m].transform.position.y, "speed", 4));
        }
        // Example timeline after a last coin commit, with counts 3, 0 and 2: SubmitAnswer at 0.2
        // s, SubmitAnswer1 at 1.2 s, SubmitAnswer2 at once at 1.2 s because the middle count is 0,
        // Failing2 at 3.2 s and PassY at 4.2 s.
        if (m_listNumber2[m_currentTest] == 0)
        {
            Invoke("PassY", 2.0f);
        }
        else
        {
            Invoke("PassY", 3.0f);
        }
        Invoke("Failing2", 2.0f);
    }

    /// <summary>
    /// Correct only when all three chosen counts equal the required counts.
    /// </summary>
    private void PassY()
    {
        // The robot leaves the screen once the result is known.
        m_robot0.transform.position = new Vector2(100, 100);
        // The player is raised to sorting order 50, the same order given to the background built
        // at (0, 6), before it is placed.
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 50;
        // All three counts must match exactly. A zero column matches only when its required count
        // is also 0.
        if (m_listNumber2[m_currentTest] == m_objNumber2 && m_listNumber1[m_currentTest] == m_objNumber1 && m_listNumber[m_currentTest] == m_objNumber)
        {
            p_player.transform.position = new Vector2(-8.62f, -3.87f);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            PassN();
        }
    }

    /// <summary>
    /// Points the beacon at the leftmost wrong column: the right column only when the other two
    /// match, the middle only when the left matches.
    /// </summary>
    private void PassN()
    {
            // PassN is called only from PassY, after at least one count has failed to match, so
            // exactly one of these branches moves the beacon.
            if (m_listNumber2[m_currentTest] != m_objNumber2 && m_listNumber1[m_currentTest] == m_objNumber1 && m_listNumber[m_currentTest] == m_objNumber)
            {
                // The beacon goes 1 left of and 2 below the column's first marker. For the right
                // column that is x = 6.7 - 1 = 5.7 and y = -2.7 - 2 = -4.7.
                p_beaconMiddle.transform.position = new Vector2(m_listCoinComment02[0].transform.position.x - 1.0f, m_listCoinComment02[0].transform.position.y - 2.0f);
            }
            else if (m_listNumber1[m_currentTest] != m_objNumber1 && m_listNumber[m_currentTest] == m_objNumber)
            {
                p_beaconMiddle.transform.position = new Vector2(m_listCoinComment01[0].transform.position.x - 1.0f, m_listCoinComment01[0].transform.position.y - 2.0f);
            }
            else if (m_listNumber[m_currentTest] != m_objNumber)
            {
                p_beaconMiddle.transform.position = new Vector2(m_listCoinComment00[0].transform.position.x - 1.0f, m_listCoinComment00[0].transform.position.y - 2.0f);
            }

            p_player.transform.position = new Vector2(-8.62f, -3.87f);
            m_currentTestIsCorrect = false;
            Finish();
    }

    /// <summary>
    /// Changes the shared prefab, so only text instantiated from it after this call takes the
    /// Chinese font.
    /// </summary>
    private void InitAllfont()
    {
        // The font and its material are set together so the TextMesh renders with that font's
        // glyph texture.
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Everything built for the question is destroyed and rebuilt. The template lists are cleared
    /// too, so Estract refills them from the new instances instead of keeping destroyed ones.
    /// </summary>
    protected override void NewTest()
    {
        //当生成一个新的测试时，先把之前测试中的动态生成的物体在这里集中销毁掉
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
        Destroy(m_0000);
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

        // Clone lists are emptied first, then the template lists, then m_listM1 to m_listM3. Each
        // is emptied so that the appends in BuildSectionUI and Estract start from zero.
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

        // Input gates and counters return to their starting values. m_objNumber, m_objNumber1,
        // m_objNumber2 and m_currentTest keep their values.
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
        //当生成一个新的测试时，再重新生成相应的物体。
        BuildSectionUI();

        // The confirm button is hidden after the rebuild, so no selection carries over into the
        // new question.
        ChangeiOSConfirmButton(false);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame. Clearing the list at once keeps the next build
    /// from indexing stale entries.
    /// </summary>
    private void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }

    /// <summary>
    /// Finish calls this private method, which only forwards to the SectionManager implementation.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    private void StartAnimation()
    {

    }

    /// <summary>
    /// The ratio counts correct answers so far; after 3 of 6 the status bar gets 0.5.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // The index is advanced before the ratio is computed, so the first correct answer
            // reports 1/6 rather than 0.
            m_currentTest++;

            UpdatePlayerOnSuccess();

            // Cast to float first, or integer division gives 0 until the last question.
            float successRatio = (float)m_currentTest / m_maxTest;
            UpdateStatusBarOnSuccess(successRatio);
        }
        else
        {
            // No ratio is passed on failure, and m_currentTest stays where it is, so the next
            // build repeats this question.
            UpdatePlayerOnFailure();

            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Coroutine that waits one second and then calls OnTestFinished. It runs only when passed to
    /// StartCoroutine; calling it directly just creates the iterator.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);

        OnTestFinished();
    }

    /// <summary>
    /// Schedules PassY one second later by name through Invoke. The string is not checked at
    /// compile time, so renaming PassY would silently stop the call.
    /// </summary>
    private void RobotMove1()
    {
        Invoke("PassY", 1.0f);
    }
    /// <summary>
    /// Marks the question wrong and finishes it like PassN, but without moving the beacon, and with
    /// the player placed at y = -2.88 instead of -3.87.
    /// </summary>
    private void PassN3()
    {
        p_player.transform.position = new Vector2(-8.62f, -2.88f);
        m_currentTestIsCorrect = false;
        Finish();
    }
}
