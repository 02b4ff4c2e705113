/*
 * Runs a common-multiple and common-factor exercise. At start it generates seven tests. Each test
 * has two random numbers, their multiples below 100 or their divisors, the values common to both,
 * a random subset of right answers and enough distractors to fill ten shuffled number buttons.
 * BuildSectionUI lays out the platform, buttons and panels for the test at m_currentTest, and each
 * tap flows from MouseActions through ProduceSelectText into JudgeResult, which flies the number
 * onto the active panel. m_CurrentSelectType steps through the first-number panel, the
 * second-number panel and a common panel built mid-test, driven by iTween oncomplete callbacks and
 * Invoke calls while m_duringAnimation blocks input. Finish reports the outcome and NewTest clears
 * and rebuilds the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// Per-test arrays are indexed by test number 0 to m_maxTest - 1 and are filled once in
/// InitGameVariables. The GameObject lists hold only the current test's scene objects and are
/// emptied by ClearALLTarget.
/// </summary>
public class MinPublicFactorsAndMaxPublicMultiplesManager : SectionManager
{
    #region 各种ArrangeType
    /// <summary>
    /// Layout modes shared by the arrange methods. Each method switches only on its own subset of
    /// these values, and any other value passed to it leaves the objects where they are.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal, //物体排列成一行(不规则) 横向
        OneRowRandomNumVertical, //物体排列成一行(不规则) 纵向
        CentreArrangeHorizontal, //物体中线排列 横向
        CentreArrangeVertical, //物体中线排列 纵向
        MoreRowFixedNumHorizontal,//多行每行固定数量 横向
        MoreRowFixedNumVertical,//多行每行固定数量 纵向
    }
    #endregion
    //选中按钮,操作数1,操作数2,公有数面板
    GameObject m_buttonName;
    //当前选择按钮text信息
    string m_CurrentButtonNum;
    //当前产生当前文本
    GameObject m_CurrentText;
    //上一个点击按钮对象
    GameObject m_IsClickButton;

    //最大牌组数
    int m_maxResult = 10;
    //最大试题数
    int m_maxTest = 7;
    //熔断
    bool m_IsFusion = true;
    //当前选择类型，0为第一操作数，1为第二操作数，2为公有数
    int m_CurrentSelectType;
    //选择文本大小
    int m_CurrentTextSize = 50;

    /// <summary>
    /// Level from GameController. InitGameVariables maps 0 and 2 to a random mix of multiple and
    /// factor tests, 1 to multiples only and 3 to factors only. Levels 1 and 3 also make the common
    /// panel ask for a single least or greatest value.
    /// </summary>
    int m_currentLevel;
    /// <summary>
    /// Index of the test on screen, 0 to m_maxTest - 1. Finish increments it only after a success,
    /// so a redo rebuilds the same generated numbers.
    /// </summary>
    int m_currentTest;

    /// <summary>
    /// Written by JudgeResult on every pick, true for a right one and false for a wrong one. Finish
    /// reads it to choose between the success and failure paths.
    /// </summary>
    bool m_currentTestIsCorrect;
    //动画播放中
    bool m_duringAnimation;

    #region 每题关数选项

    int[] m_LevelTypes;//关数类型 0为倍数，1为因数

    /// <summary>
    /// Set to 10 for two-number tests and 8 for one-number tests. It is both the number of buttons
    /// InitSelectButton builds and the total that right answers and distractors must add up to.
    /// </summary>
    int[] m_SelectButtonMAX;//选择数量 最大值

    /// <summary>
    /// InitGameVariables sets every entry to 1, so every generated test uses two numbers and three
    /// panels.
    /// </summary>
    int[] m_OperationTypes;//题干类型 0为求一个数的倍数(或因数),1为求两个数 同类

    /// <summary>
    /// A value of 1 makes InitRightNumbers seed each right list with its smallest or largest
    /// candidate. It also makes JudgeResult accept only the least common multiple or greatest
    /// common factor on the common panel.
    /// </summary>
    int[] m_ResultTypes;//结果选项 操作数为1个不使用该变量 0为求范围操作结果，1为求最值结果

    /// <summary>
    /// Multiple tests draw these from 2 to 9 and factor tests from 4 to 99. Each one differs from
    /// the same slot of the previous test, and the second also differs from the first.
    /// </summary>
    int[] m_FristNumbers;//第一操作数
    int[] m_SecondNumbers;//第二操作数

    #endregion

    #region 每题正确数量以及结果列表

    /// <summary>
    /// How many right answers each panel shows per test, from CalculateRightCount. Together with
    /// m_ErrorTimes they add up to m_SelectButtonMAX.
    /// </summary>
    int[] m_FristRightTimes;
    int[] m_SecondRightTimes;
    int[] m_PublicRightTimes;


    /// <summary>
    /// Full candidate lists per test: every multiple below 100 or every divisor of each number,
    /// plus their intersection in m_AllPublicNumberIsts.
    /// </summary>
    List<int>[] m_AllFristNumberIsts;
    List<int>[] m_AllSecondNumberIsts;
    List<int>[] m_AllPublicNumberIsts;

    /// <summary>
    /// The right answers actually placed on buttons, a random distinct subset of the candidates.
    /// When m_IsFusion is set, DataFusion also appends the common answers to the first and second
    /// lists.
    /// </summary>
    List<int>[] m_FristRightNumbersIsts;
    List<int>[] m_SecondRightNumbersIsts;
    List<int>[] m_PublicRightNumbersIsts;
    /// <summary>
    /// Distractor count and values per test. No distractor is a multiple (or a divisor, in factor
    /// tests) of either number.
    /// </summary>
    int[] m_ErrorTimes;
    List<int>[] m_ErrorNumbers;

    /// <summary>
    /// m_TempValueIsts holds the right answers and distractors grouped by kind. m_ButtonTextIsts
    /// holds the same values reshuffled, one per button in index order.
    /// </summary>
    List<int>[] m_TempValueIsts;
    List<int>[] m_ButtonTextIsts; //创建选项按钮的结果数组

    /// <summary>
    /// Candidates of each number with the common values removed, so the first and second panels'
    /// own answers never overlap the common panel's answers.
    /// </summary>
    List<int>[] m_FristNoRepeatNumberIsts;//去重操作数结果数组1
    List<int>[] m_SecondNoRepeatNumberIsts;//去重操作数结果数组2

    #endregion

    #region 随机数中间变量

    /// <summary>
    /// Scratch draws, kept while a search redraws until a number passes the distinctness and
    /// divisor-count rules.
    /// </summary>
    int m_TempFristNumbers;
    int m_TempSecondNumbers;

    #endregion

    //已选正确次数
    int m_CurrentTimes;
    /// <summary>
    /// Right picks the active panel needs, set by InitAssistDate from the size of that panel's
    /// right list. m_CurrentTimes counts the right picks made toward it.
    /// </summary>
    int m_CurrentRightTimes;

    /// <summary>
    /// Delay handed to each tween in MoveSelectTargetList; it is reset at the start of every call.
    /// </summary>
    float m_MoveDelayTime;

    float m_targetBorderX;
    float m_targetBorderY;
    #region 列表

    //选择按钮IST
    List<GameObject> m_SelectButtonIst = new List<GameObject>();
    //按下操作数 1 的数列表
    List<GameObject> m_FristNumberArrangeIst = new List<GameObject>();
    //按下操作数 2 的数列表
    List<GameObject> m_SecondNumberArrangeIst = new List<GameObject>();
    //按下公有数的数列表
    List<GameObject> m_PublicNumberArrangeIst = new List<GameObject>();

    //操作数1目标列表
    List<GameObject> m_FristPanelDotArrangeIst = new List<GameObject>();
    //操作数2目标列表
    List<GameObject> m_SecondPanelDotArrangeIst = new List<GameObject>();
    //公有数的目标列表
    List<GameObject> m_PublicPanelDotArrangeIst = new List<GameObject>();

    #endregion

    #region 辅助对象
    /// <summary>
    /// Prefabs loaded by LoadAssetBundle. The fields after them hold the instances placed in the
    /// scene.
    /// </summary>
    GameObject m_FunctionGotPrefab;
    GameObject m_GroundPrefab;
    GameObject m_TextMeshPrefab;
    GameObject m_PlatformPrefab;
    GameObject m_SelectButtonPrefab;
    GameObject m_TargetPanelPrefab;
    GameObject m_BlackCanvasPrefab;

    /// <summary>
    /// ClearALLTarget destroys the per-test instances, while m_Ground, m_FunctionGot and the
    /// background stay across tests.
    /// </summary>
    GameObject m_FunctionGot;
    GameObject m_Ground;
    GameObject m_Platform;
    GameObject m_SelectButton;
    GameObject m_BlackCanvas;
    GameObject m_FristNumberTargetPanel;
    GameObject m_SecondNumberTargetPanel;
    GameObject m_PublicNumberTargetPanel;
    GameObject m_SelectText;

    /// <summary>
    /// Empty parents, so a whole set can be animated or destroyed at once. InitState drops
    /// m_TargetPanelGroup in, and destroying a group removes its children.
    /// </summary>
    GameObject m_SelectButtonGroup;
    GameObject m_TargetPanelGroup;
    GameObject m_TextGroup;

    /// <summary>
    /// Children of m_FunctionGot, looked up on the first test. InitPritAndAllDot repositions them
    /// on every build, and the platform, buttons and panels are placed from them.
    /// </summary>
    GameObject m_PlatformGoalDot;
    GameObject m_SelectButtonGoalDot;
    GameObject m_TargetPanelGoalDot;
    GameObject m_ResultTargetPanelGoalDot;
    GameObject m_BackGroundPrefab;
    GameObject m_BackGround;
    GameObject m_BackGroundTop;

    #endregion


    #region 内部变量

    /// <summary>
    /// Fill for the panel currently taking answers; every other panel uses m_TargetPanelIdleColor.
    /// </summary>
    Color32 m_TargetPanelCurrentColor = new Color32(255, 244, 79, 255);

    Color32 m_TargetPanelIdleColor = new Color32(247, 179, 126, 255);

    /// <summary>
    /// Text colours: the initial colour is for a freshly tapped number, which switches to the right
    /// or error colour once its flight onto the panel ends.
    /// </summary>
    Color32 m_TextInitialColor = new Color32(51, 51, 51, 255);

    Color32 m_TextRightColor = new Color32(253, 255, 128, 255);

    Color32 m_TextErrorColor = new Color32(255, 81, 81, 255);

    #endregion


    /// <summary>
    /// 初始化函数
    /// </summary>
    void Start()
    {
        BuildCommonUI();

        // BuildSectionUI and every layout method index the per-test arrays with this value.
        m_currentTest = 0;
        // Order matters here. Prefabs must be loaded before fonts are patched and the background
        // is built. m_Ground and m_FunctionGot must exist before BuildSectionUI positions objects
        // from them. All tests must be generated before the buttons read their texts.
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update ()
    {

    }
    #region 初始化公用对象

    /// <summary>
    /// 加载资源包体
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Loads every prefab this section instantiates. InitAllfont and InitBackGround read these
        // fields, so this must run first.
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("PublicFactorsAndPublicMultiplesFunctionGot");
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("PublicFactorsAndPublicMultiplesGround");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("PublicFactorsAndPublicMultiplesText");
        m_PlatformPrefab = p_assetBundle.LoadAsset<GameObject>("PublicFactorsAndPublicMultiplesPlatform");
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("PublicFactorsAndPublicMultiplesSelectButton");
        m_TargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("PublicFactorsAndPublicMultiplesTargetPanel");
        m_BlackCanvasPrefab = p_assetBundle.LoadAsset<GameObject>("PublicFactorsAndPublicMultiplesBlackCanvas");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_060504");
    }

    /// <summary>
    /// 遍历资源包资源且加载字体
    /// </summary>
    void InitAllfont()
    {
        //加载中文字体到所有显示text
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        // Patches the prefabs rather than the instances, so every text built later inherits the
        // font. The renderer material is switched to the font's own material so the glyph texture
        // matches the font.
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_SelectButtonPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectButtonPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_TargetPanelPrefab.transform.Find("Panel/Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TargetPanelPrefab.transform.Find("Panel/Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Copies the given prefab's sprite onto the scene object named Background at sorting order 0.
    /// If the prefab has a Top child, it adds an overlay under Background at order 90, aligned so
    /// its top edge sits at y 6.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        float borderY = 6;

        // Only the sprite is taken from the prefab; the existing scene object is reused rather
        // than instantiating the prefab.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Local y is 6 minus half the overlay's height. For a sprite 2 units tall the centre
            // lands at 5, so its top edge is at 6.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        } 
    }
    /// <summary>
    /// Sets the background, then pins the status bar's top edge to y 6 and the ground's bottom edge
    /// to y -6. InitPritAndAllDot later positions the layout from the ground's bounds.
    /// </summary>
    void InitBackGround()
    {
        float borderY = 6;
        
        ChangeBackGround(m_BackGroundPrefab);
        
        // Top edge of the status bar at y 6, the top border the background overlay also uses.
        p_statusBar.transform.position = new Vector3(0, borderY - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);

        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Gound";
        m_Ground.transform.localScale = Vector3.one;

        // Centre at -6 plus half the ground's height, so its bottom edge rests at -6.
        m_Ground.transform.position = new Vector3(0, -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        // m_FunctionGot carries the goal-dot children that InitPritAndAllDot looks up by name.
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);

        m_FunctionGot.name = "FunctionGot";

        m_FunctionGot.transform.position = Vector3.zero;


    }

    #endregion


    #region 初始化游戏信息

    /// <summary>
    /// Allocates every per-test array at length m_maxTest. The lists inside stay null until
    /// InitAllIst creates them for each test.
    /// </summary>
    void InitAllVariables()
    {

        m_LevelTypes = new int[m_maxTest];

        m_OperationTypes = new int[m_maxTest];

        m_ResultTypes = new int[m_maxTest];

        m_SelectButtonMAX = new int[m_maxTest];

        m_FristNumbers = new int[m_maxTest];

        m_SecondNumbers = new int[m_maxTest];

        m_FristRightTimes = new int[m_maxTest];

        m_SecondRightTimes = new int[m_maxTest];

        m_PublicRightTimes = new int[m_maxTest];

        m_ErrorTimes = new int[m_maxTest];

        m_ButtonTextIsts = new List<int>[m_maxTest];
        m_AllFristNumberIsts = new List<int>[m_maxTest];
        m_AllSecondNumberIsts = new List<int>[m_maxTest];
        m_AllPublicNumberIsts = new List<int>[m_maxTest];

        m_FristRightNumbersIsts = new List<int>[m_maxTest];
        m_SecondRightNumbersIsts = new List<int>[m_maxTest];
        m_PublicRightNumbersIsts = new List<int>[m_maxTest];

        m_ErrorNumbers = new List<int>[m_maxTest];

        m_TempValueIsts = new List<int>[m_maxTest];

        m_FristNoRepeatNumberIsts = new List<int>[m_maxTest];
        m_SecondNoRepeatNumberIsts = new List<int>[m_maxTest];
    }

    /// <summary>
    /// Generates every test before anything is shown. For each index it picks the test kind and
    /// draws the two numbers under the distinctness rules. It then derives the candidate, common
    /// and unique lists and decides how many right answers each panel gets. Finally it fills the
    /// rest of the buttons with distractors and shuffles all values into m_ButtonTextIsts.
    /// </summary>
    protected override void InitGameVariables()
    {
        //当前选择关卡
        m_currentLevel = GameController.Instance.currentLevel;

        InitAllVariables();

        // Loop flags for the rejection searches: each search redraws until its number passes every
        // rule.
        bool m_whileBoolFrist = false;
        bool m_whileBoolSecond = false;

        for (int i = 0; i < m_maxTest; i++)
        {
            //对关数的处理
            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                // Random.Range with int bounds excludes the maximum, so this yields 0 (multiples)
                // or 1 (factors).
                m_LevelTypes[i] = Random.Range(0, 2);
            }
            else if (m_currentLevel == 1)
            {
                m_LevelTypes[i] = 0;
            }
            else if (m_currentLevel == 3)
            {
                m_LevelTypes[i] = 1;
            }
            else
            {
                Debug.Log("关卡选择超出范围");
            }

            // Fixed at two operands, so the m_OperationTypes == 1 branches below are the ones that
            // run.
            m_OperationTypes[i] = 1;//先只设计两个操作数的情况

            // The lists for this index must exist before the draws below write into them.
            InitAllIst(i);

            //选择按钮个数的依次确定
            if (m_OperationTypes[i] == 0)
            {
                m_SelectButtonMAX[i] = 8;
            }
            else if (m_OperationTypes[i] == 1)
            {
                m_SelectButtonMAX[i] = 10;
            }

            //对结果选项的处理
            if (m_OperationTypes[i] == 1)
            {
                // Levels 1 and 3 ask for the least common multiple or greatest common factor.
                // Levels 0 and 2 accept any common value.
                if (m_currentLevel == 1 || m_currentLevel == 3)
                {
                    m_ResultTypes[i] = 1;
                }
                else
                {
                    m_ResultTypes[i] = 0;
                }
            }

            //将操作数的值传入相应的无重复数列表
            if (m_OperationTypes[i] == 0)
            {
                // One-number path: the same draw rules as the first number of the two-number path
                // below, followed by a right count and a distractor count for a single panel.
                if (m_LevelTypes[i] == 0)
                {
                    m_whileBoolFrist = true;
                    while (m_whileBoolFrist)
                    {
                        m_TempFristNumbers = Random.Range(2, 10);
                        //先确定第一个数不重复的倍数
                        if (i == 0)
                        {
                            SetRightMultiple(m_AllFristNumberIsts[i], m_TempFristNumbers);

                            m_FristNumbers[i] = m_TempFristNumbers;

                            m_whileBoolFrist = false;
                        }
                        else if (m_TempFristNumbers != m_FristNumbers[i - 1])
                        {
                            SetRightMultiple(m_AllFristNumberIsts[i], m_TempFristNumbers);
                            m_FristNumbers[i] = m_TempFristNumbers;

                            m_whileBoolFrist = false;
                        }
                    }


                }
                else if (m_LevelTypes[i] == 1)
                {
                    m_whileBoolFrist = true;
                    while (m_whileBoolFrist)
                    {
                        m_TempFristNumbers = Random.Range(4, 100);

                        SetRightFactor(m_AllFristNumberIsts[i], m_TempFristNumbers);

                        if (i == 0)
                        {
                            if (m_AllFristNumberIsts[i].Count > 2)
                            {
                                m_FristNumbers[i] = m_TempFristNumbers;

                                m_whileBoolFrist = false;
                            }
                        }
                        else if (m_TempFristNumbers != m_FristNumbers[i - 1] && m_AllFristNumberIsts[i].Count > 2)
                        {
                            m_FristNumbers[i] = m_TempFristNumbers;

                            m_whileBoolFrist = false;
                        }
                    }
                }

                //确认正确数的具体值
                if (m_AllFristNumberIsts[i].Count > 5)
                {
                    // Int range excludes 6, so 4 or 5 right answers when there are more than five
                    // candidates.
                    m_FristRightTimes[i] = Random.Range(4, 6);
                }
                else
                {
                    // Gives 2 up to Count - 1 right answers. Factor numbers here have at least
                    // three divisors, so the range is never empty.
                    m_FristRightTimes[i] = Random.Range(2, m_AllFristNumberIsts[i].Count);
                }

                //确认错误个数
                m_ErrorTimes[i] = m_SelectButtonMAX[i] - m_FristRightTimes[i];

                //保存正确的答案存入正确结果列表
                InitRightNumbers(m_FristRightNumbersIsts[i], m_AllFristNumberIsts[i], m_FristRightTimes[i],i);
            }
            else if (m_OperationTypes[i] == 1)
            {
                // First number of a multiple test: a draw from 2 to 9, rejected if it repeats the
                // previous test's first number. SetRightMultiple then lists its multiples below
                // 100, for example 7 gives 7, 14, ..., 98.
                if (m_LevelTypes[i] == 0)
                {
                    m_whileBoolFrist = true;
                    while (m_whileBoolFrist)
                    {
                        m_TempFristNumbers = Random.Range(2, 10);

                        //先确定第一个数不重复的倍数
                        if (i == 0)
                        {
                            SetRightMultiple(m_AllFristNumberIsts[i], m_TempFristNumbers);

                            m_FristNumbers[i] = m_TempFristNumbers;

                            m_whileBoolFrist = false;
                        }
                        else if (m_TempFristNumbers != m_FristNumbers[i - 1])
                        {
                            SetRightMultiple(m_AllFristNumberIsts[i], m_TempFristNumbers);

                            m_FristNumbers[i] = m_TempFristNumbers;

                            m_whileBoolFrist = false;
                        }
                    }
                }
                else if (m_LevelTypes[i] == 1)
                {
                    // Factor test: a draw from 4 to 99 that also rejects primes, because a prime's
                    // divisor list [1, p] has only two entries. For example, 12 gives 1, 2, 3, 4,
                    // 6, 12 and is accepted.
                    m_whileBoolFrist = true;
                    while (m_whileBoolFrist)
                    {
                        m_TempFristNumbers = Random.Range(4, 100);

                        SetRightFactor(m_AllFristNumberIsts[i],m_TempFristNumbers);
                        
                        if (i == 0)
                        {
                            if (m_AllFristNumberIsts[i].Count > 2)
                            {
                                m_FristNumbers[i] = m_TempFristNumbers;

                                m_whileBoolFrist = false;
                            }
                        }
                        else if (m_TempFristNumbers != m_FristNumbers[i - 1] && m_AllFristNumberIsts[i].Count > 2)
                        {
                            m_FristNumbers[i] = m_TempFristNumbers;

                            m_whileBoolFrist = false;
                        }
                    }

                }

                // Second number: the same ranges, but it must also differ from this test's first
                // number and from the previous test's second number.
                if (m_LevelTypes[i] == 0)
                {



                    m_whileBoolSecond = true;
                    while (m_whileBoolSecond)
                    {
                        m_TempSecondNumbers = Random.Range(2, 10);
                        //先确定第一个数不重复的倍数
                        if (m_TempSecondNumbers != m_FristNumbers[i])
                        {
                            if (i == 0)
                            {
                                SetRightMultiple(m_AllSecondNumberIsts[i], m_TempSecondNumbers);

                                m_SecondNumbers[i] = m_TempSecondNumbers;

                                m_whileBoolSecond = false;
                            }
                            else if (m_TempSecondNumbers != m_SecondNumbers[i - 1])
                            {
                                SetRightMultiple(m_AllSecondNumberIsts[i],m_TempSecondNumbers);

                                m_SecondNumbers[i] = m_TempSecondNumbers;

                                m_whileBoolSecond = false;
                            }
                        }
                    }
                }
                else if (m_LevelTypes[i] == 1)
                {
                    m_whileBoolSecond = true;
                    while (m_whileBoolSecond)
                    {
                        m_TempSecondNumbers = Random.Range(4, 100);

                        // The divisor list is rebuilt only for a draw that differs from the first
                        // number. SetRightFactor clears the list before each rebuild, so stale
                        // divisors from a rejected draw do not survive.
                        if (m_TempSecondNumbers != m_FristNumbers[i])
                        {

                            SetRightFactor(m_AllSecondNumberIsts[i], m_TempSecondNumbers);
                            if (i == 0)
                            {
                                if (m_AllSecondNumberIsts[i].Count > 2)
                                {
                                    m_SecondNumbers[i] = m_TempSecondNumbers;

                                    m_whileBoolSecond = false;
                                }
                            }
                            else if (m_TempSecondNumbers != m_SecondNumbers[i - 1] && m_AllSecondNumberIsts[i].Count > 2)
                            {
                                m_SecondNumbers[i] = m_TempSecondNumbers;

                                m_whileBoolSecond = false;
                            }
                        }
                    }
                }

                //总步骤：目标列表 - 公有列表 = 去除公有数后的无重复数列表
                GetPublicNumbers(m_AllPublicNumberIsts[i], m_AllFristNumberIsts[i], m_AllSecondNumberIsts[i]);

                // Example with 4 and 6. The common list is 12, 24, ..., 96. The first unique list
                // is 4, 8, 16, 20, 28, and so on. The second unique list is 6, 18, 30, 42, 54, 66,
                // 78, 90.
                GetNoRepeatNumber(m_FristNoRepeatNumberIsts[i], m_AllPublicNumberIsts[i], m_AllFristNumberIsts[i]);

                GetNoRepeatNumber(m_SecondNoRepeatNumberIsts[i], m_AllPublicNumberIsts[i], m_AllSecondNumberIsts[i]);
                
                //确定正确个数n1
                m_FristRightTimes[i] = CalculateRightCount(m_FristNoRepeatNumberIsts[i], m_AllPublicNumberIsts[i], true);
                // With true, the unique-list rules apply: at most 2 answers when more than three
                // common values exist, otherwise 2 or 3 when the list is long enough.
                m_SecondRightTimes[i] = CalculateRightCount(m_SecondNoRepeatNumberIsts[i], m_AllPublicNumberIsts[i], true);
                // The common panel gets 3 values when more than three exist, else all of them. The
                // common list is never empty: 1 divides both numbers in factor tests. In multiple
                // tests, two distinct numbers from 2 to 9 have a least common multiple of at most
                // 72 (8 and 9), which is below 100.
                m_PublicRightTimes[i] = CalculateRightCount(m_AllPublicNumberIsts[i], m_AllPublicNumberIsts[i], false);


                //确认错误个数n2
                m_ErrorTimes[i] = m_SelectButtonMAX[i] - m_FristRightTimes[i] - m_SecondRightTimes[i] - m_PublicRightTimes[i];
                
                //确认正确结果的具体值 部分 处理的是去重之后的正确结果1与正确结果2
                InitRightNumbers(m_FristRightNumbersIsts[i], m_FristNoRepeatNumberIsts[i], m_FristRightTimes[i],i);
                // With counts 2, 2 and 3 the error count above is 10 - 7 = 3. When m_ResultTypes
                // is 1, each call sorts its source list in place, and that list is the stored
                // candidate list itself.
                InitRightNumbers(m_SecondRightNumbersIsts[i], m_SecondNoRepeatNumberIsts[i], m_SecondRightTimes[i],i);
                InitRightNumbers(m_PublicRightNumbersIsts[i], m_AllPublicNumberIsts[i], m_PublicRightTimes[i],i);

            }
            
            //确定错误面板数值,传入每题操作数1操作数2以及第几次循环
            InitErrorNumbers(m_ErrorNumbers[i], m_ErrorTimes[i],i);

            //将确认的结果送入结果文本
            AddButtonText(m_TempValueIsts[i],i);

            //确认结果顺序获得 让按钮文字不重复
            while (m_ButtonTextIsts[i].Count < m_TempValueIsts[i].Count)
            {
                // Shuffle by rejection: draw an index and keep the value only if it is not taken
                // yet. The loop ends because all values are distinct. The unique lists exclude the
                // common values, a value in both unique lists would be common, and distractors
                // match neither number. A duplicate would keep the count short forever.
                int m_ArrangeNum = Random.Range(0, m_TempValueIsts[i].Count);

                if (m_ButtonTextIsts[i].Count == 0)
                {
                    m_ButtonTextIsts[i].Add(m_TempValueIsts[i][m_ArrangeNum]);
                }
                else
                {
                    // Compares values, not indices, so each number appears on exactly one button.
                    bool m_ContrastBoolOne = false;
                    for (int j = 0; j < m_ButtonTextIsts[i].Count; j++)
                    {
                        if (m_TempValueIsts[i][m_ArrangeNum] == m_ButtonTextIsts[i][j])
                        {
                            m_ContrastBoolOne = true;
                        }
                    }
                    
                    if (!m_ContrastBoolOne)
                    {
                        m_ButtonTextIsts[i].Add(m_TempValueIsts[i][m_ArrangeNum]);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Debug output of the current test's right answers; BuildSectionUI calls it on every build.
    /// </summary>
    void TestLogs()
    {
        for (int j = 0; j < m_PublicRightNumbersIsts[m_currentTest].Count; j++)
        {
            Debug.Log(m_PublicRightNumbersIsts[m_currentTest][j] + "————————————公有目标数——————————————" + j);
        }
        for (int j = 0; j < m_FristRightNumbersIsts[m_currentTest].Count; j++)
        {
            Debug.Log(m_FristRightNumbersIsts[m_currentTest][j] + "————————————第一目标数——————————————" + j);
        }
        for (int j = 0; j < m_SecondRightNumbersIsts[m_currentTest].Count; j++)
        {
            Debug.Log(m_SecondRightNumbersIsts[m_currentTest][j] + "————————————第二目标数——————————————" + j);
        }
        Debug.Log("----------------------------------------------------------------------");
    }

    /// <summary>
    /// Creates fresh lists for one test index. Which lists are created depends on the operation
    /// type, so m_OperationTypes[Int] must already be set.
    /// </summary>
    void InitAllIst(int Int)
    {
        //每次初始化列表
        if (m_OperationTypes[Int] == 0)
        {
            m_AllFristNumberIsts[Int] = new List<int>();

            m_FristRightNumbersIsts[Int] = new List<int>();

            m_ErrorNumbers[Int] = new List<int>();

            m_TempValueIsts[Int] = new List<int>();
            m_ButtonTextIsts[Int] = new List<int>();
        }
        else if(m_OperationTypes[Int]==1)
        {
            m_AllFristNumberIsts[Int] = new List<int>();
            m_AllSecondNumberIsts[Int] = new List<int>();
            m_AllPublicNumberIsts[Int] = new List<int>();

            m_FristRightNumbersIsts[Int] = new List<int>();
            m_SecondRightNumbersIsts[Int] = new List<int>();
            m_PublicRightNumbersIsts[Int] = new List<int>();

            m_ErrorNumbers[Int] = new List<int>();

            m_TempValueIsts[Int] = new List<int>();
            m_ButtonTextIsts[Int] = new List<int>();

            m_FristNoRepeatNumberIsts[Int]= new List<int>();
            m_SecondNoRepeatNumberIsts[Int] = new List<int>();
        }
    }


    /// <summary>
    /// Fills Ist with TargetNum, 2×TargetNum and so on while the product stays below 100, in
    /// ascending order. For example, 9 gives 11 values ending at 99. The k &lt; 50 bound only
    /// shortens the list when TargetNum is 1.
    /// </summary>
    void SetRightMultiple(List<int> Ist,int TargetNum)
    {
        Ist.Clear();


        for (int k = 1; k < 50; k++)
        {

            if (TargetNum * k < 100)
            {
                Ist.Add(TargetNum * k);
            }
            else
            {
                break;
            }
        }

    }

    /// <summary>
    /// Trial division from 1 to TargetNum gives every divisor in ascending order, starting with 1
    /// and ending with TargetNum. For example, 18 gives 1, 2, 3, 6, 9, 18.
    /// </summary>
    void SetRightFactor(List<int> Ist, int TargetNum)
    {
        Ist.Clear();

        for (int m = 1; m <= TargetNum; m++)
        {

            if (TargetNum % m == 0)
            {
                Ist.Add(m);
            }
        }

    }

    /// <summary>
    /// Appends every value present in both lists, scanning the shorter list in the outer loop so
    /// the result follows its order. With ascending, duplicate-free inputs the result is ascending
    /// and duplicate-free. GetIst is appended to, not cleared.
    /// </summary>
    void GetPublicNumbers(List<int> GetIst,List<int> Ist1,List<int> Ist2)
    {
        if (Ist1.Count > Ist2.Count)
        {
            for (int i = 0; i < Ist2.Count; i++)
            {
                for (int j = 0; j < Ist1.Count; j++)
                {
                    if (Ist2[i] == Ist1[j])
                    {
                        GetIst.Add(Ist2[i]);
                    }
                }

            }

        }
        else
        {
            for (int i = 0; i < Ist1.Count; i++)
            {
                for (int j = 0; j < Ist2.Count; j++)
                {
                    if (Ist1[i] == Ist2[j])
                    {
                        GetIst.Add(Ist1[i]);
                    }
                }

            }

        }


    }

    /// <summary>
    /// Appends each value of ContrastIst that does not occur in TargetIst, keeping ContrastIst's
    /// order. Here it strips the common values out of one number's candidates.
    /// </summary>
    void GetNoRepeatNumber(List<int> GetIst,List<int> TargetIst,List<int> ContrastIst)
    {
        for (int i = 0; i < ContrastIst.Count; i++)
        {
            bool m_ContrastBool = false;
            for (int j = 0; j < TargetIst.Count; j++)
            {
                if (ContrastIst[i] == TargetIst[j])
                {
                    m_ContrastBool = true;
                }

            }
            if (!m_ContrastBool)
            {
                GetIst.Add(ContrastIst[i]);
            }
        }
    }


    /// <summary>
    /// Chooses how many right answers a panel shows; an empty list gives 0. With IsContrast (first
    /// or second panel), more than three common values cap the count at 2; otherwise it is 2 or 3
    /// for long lists, or the whole list. Without IsContrast (the common panel), the count is at
    /// most 3.
    /// </summary>
    int CalculateRightCount(List<int> Ist,List<int> PublicIst,bool IsContrast)
    {
        int m_RightCount = 0;
        if (Ist.Count == 0)
        {
            m_RightCount = 0;
        }
        else if(IsContrast)
        {
            if (PublicIst.Count > 3)
            {
                
                if (Ist.Count > 2)
                {
                    m_RightCount = 2;
                }
                else
                {
                    // The int Random.Range excludes its maximum, so a list of two entries gives 1.
                    m_RightCount = Random.Range(1, Ist.Count);
                }
            }
            else    
            {
                if (Ist.Count > 3)
                {
                    // Gives 2 or 3.
                    m_RightCount = Random.Range(2, 4);
                }
                else
                {
                    m_RightCount = Ist.Count;
                }
            }
        }
        else
        {
            if (Ist.Count > 3)
            {
                m_RightCount = 3;
            }
            else
            {
                m_RightCount = Ist.Count;
            }
        }
        
        return m_RightCount;
    }

    /// <summary>
    /// Fills RightNumIst with Times distinct values drawn at random from TargetNumIst; a source
    /// that is too short only logs. In extreme-value tests, the first pick is forced after sorting
    /// the source in place: its smallest entry for multiples, its largest for factors. That puts
    /// the least common multiple or greatest common factor into the common panel's answers.
    /// </summary>
    void InitRightNumbers(List<int> RightNumIst,List<int> TargetNumIst,int Times,int Index)
    {
        if (TargetNumIst.Count < Times)
        {
            Debug.Log(TargetNumIst.Count + "提取列表内容不足！！！！！！！！！！");
        }
        else
        {
            int RightNum = 0;
            while (RightNumIst.Count < Times)
            {
                // Later draws are rejected when they repeat a value already chosen, so the result
                // has no duplicates.
                RightNum = Random.Range(0, TargetNumIst.Count);
                if (RightNumIst.Count == 0)
                {
                    if (m_ResultTypes[Index] == 1)
                    {
                        BubblingArrange(TargetNumIst);
                        if (m_LevelTypes[Index] == 0)
                        {
                            RightNumIst.Add(TargetNumIst[0]);
                        }else if(m_LevelTypes[Index] == 1)
                        {
                            RightNumIst.Add(TargetNumIst[TargetNumIst.Count-1]);
                        }
                    }
                    else
                    {
                        RightNumIst.Add(TargetNumIst[RightNum]);
                    }
                }
                else
                {
                    bool m_ContrastBool = false;
                    for (int j = 0; j < RightNumIst.Count; j++)
                    {
                        if (TargetNumIst[RightNum] == RightNumIst[j])
                        {
                            m_ContrastBool = true;
                            break;
                        }
                    }

                    if (!m_ContrastBool)
                    {
                        RightNumIst.Add(TargetNumIst[RightNum]);
                    }
                }

            }
        }
    }

    /// <summary>
    /// Builds the distractors for one test. Passing 0 as the second number selects the one-number
    /// checks in the helpers.
    /// </summary>
    void InitErrorNumbers(List<int> ErrorIst, int Times,int Index)
    {
        if (m_OperationTypes[Index] == 0)
        {

            if (m_LevelTypes[Index] == 0)
            {
                InitMultipleErrorNumIstbers(ErrorIst, m_FristNumbers[Index], 0, Times);

            }
            else if (m_LevelTypes[Index] == 1)
            {
                InitFactorErrorNumIstbers(ErrorIst, m_FristNumbers[Index], 0, Times);

            }
        }
        else if (m_OperationTypes[Index] == 1)
        {

            if (m_LevelTypes[Index] == 0)
            {
                
                InitMultipleErrorNumIstbers(ErrorIst, m_FristNumbers[Index], m_SecondNumbers[Index], Times);
            }
            else if (m_LevelTypes[Index] == 1)
            {
                
                InitFactorErrorNumIstbers(ErrorIst, m_FristNumbers[Index], m_SecondNumbers[Index], Times);
            }
        }
    }
    /// <summary>
    /// Draws from 1 to 99 until Times distinct values are found that are multiples of neither
    /// target. For example, with 4 and 6, 9 and 35 pass while 8 and 12 fail. With TargetNum2 of 0,
    /// only the first number is checked.
    /// </summary>
    void InitMultipleErrorNumIstbers(List<int> ErrorIst, int TargetNum1, int TargetNum2, int Times)
    {
        int m_ErrorNum = 0;
        int m_MaxErrorNum = 100;

        if (TargetNum2 == 0)
        {


            while (ErrorIst.Count < Times)
            {
                m_ErrorNum = Random.Range(1, m_MaxErrorNum);

                if (m_ErrorNum % TargetNum1 != 0)
                {

                    if (ErrorIst.Count == 0)
                    {
                        ErrorIst.Add(m_ErrorNum);
                    }
                    else
                    {
                        bool m_ContrastBool = false;
                        for (int i = 0; i < ErrorIst.Count; i++)
                        {
                            if (m_ErrorNum == ErrorIst[i])
                            {
                                m_ContrastBool = true;
                            }
                        }

                        if (!m_ContrastBool)
                        {
                            ErrorIst.Add(m_ErrorNum);
                        }
                    }
                }
            }
        }
        else
        {

            while (ErrorIst.Count < Times)
            {
                m_ErrorNum = Random.Range(1, m_MaxErrorNum);

                if (m_ErrorNum % TargetNum1 != 0 && m_ErrorNum % TargetNum2 != 0)
                {

                    if (ErrorIst.Count == 0)
                    {
                        ErrorIst.Add(m_ErrorNum);
                    }
                    else
                    {
                        bool m_ContrastBool = false;
                        for (int i = 0; i < ErrorIst.Count; i++)
                        {
                            if (m_ErrorNum == ErrorIst[i])
                            {
                                m_ContrastBool = true;
                            }
                        }

                        if (!m_ContrastBool)
                        {

                            ErrorIst.Add(m_ErrorNum);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Draws until Times distinct values are found that divide neither target, so 1 is never
    /// accepted. For example, with 12 and 18, 5 and 8 pass while 6 fails. The two-number path draws
    /// from 1 to 100, the one-number path from 1 to 99.
    /// </summary>
    void InitFactorErrorNumIstbers(List<int> ErrorIst, int TargetNum1, int TargetNum2, int Times)
    {
        int m_ErrorNum = 0;
        int m_MinErrorNum = 1;
        int m_MaxErrorNum = 100;

        if (TargetNum2 == 0)
        {

            while (ErrorIst.Count < Times)
            {
                m_ErrorNum = Random.Range(m_MinErrorNum, m_MaxErrorNum);
                if (TargetNum1 % m_ErrorNum != 0)
                {

                    if (ErrorIst.Count == 0)
                    {
                        ErrorIst.Add(m_ErrorNum);
                    }
                    else
                    {
                        bool m_ContrastBool = false;
                        for (int i = 0; i < ErrorIst.Count; i++)
                        {
                            if (m_ErrorNum == ErrorIst[i])
                            {
                                m_ContrastBool = true;
                            }
                        }

                        if (!m_ContrastBool)
                        {
                            ErrorIst.Add(m_ErrorNum);
                        }
                    }
                }
            }
        }
        else
        {

            while (ErrorIst.Count < Times)
            {
                m_ErrorNum = Random.Range(m_MinErrorNum, m_MaxErrorNum + 1);
                if (TargetNum1 % m_ErrorNum != 0 && TargetNum2 % m_ErrorNum != 0)
                {

                    if (ErrorIst.Count == 0)
                    {
                        ErrorIst.Add(m_ErrorNum);
                    }
                    else
                    {
                        bool m_ContrastBool = false;
                        for (int i = 0; i < ErrorIst.Count; i++)
                        {
                            if (m_ErrorNum == ErrorIst[i])
                            {
                                m_ContrastBool = true;
                            }
                        }

                        if (!m_ContrastBool)
                        {
                          
                            ErrorIst.Add(m_ErrorNum);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Concatenates the first panel's answers, the distractors and, for two-number tests, the
    /// second and common answers into Ist, grouped by kind. It runs before DataFusion, so each
    /// common value enters only once.
    /// </summary>
    void AddButtonText(List<int> Ist,int I)
    {
        if (m_FristRightNumbersIsts[I].Count > 0)
        {
            for (int i = 0; i < m_FristRightNumbersIsts[I].Count; i++)
            {
                Ist.Add(m_FristRightNumbersIsts[I][i]);
            }
        }

        if (m_ErrorNumbers[I].Count > 0)
        {
            for (int i = 0; i < m_ErrorNumbers[I].Count; i++)
            {
                Ist.Add(m_ErrorNumbers[I][i]);
            }
        }
        if (m_OperationTypes[I] == 1)
        {
            if (m_SecondRightNumbersIsts[I].Count > 0)
            {
                for (int i = 0; i < m_SecondRightNumbersIsts[I].Count; i++)
                {
                    Ist.Add(m_SecondRightNumbersIsts[I][i]);
                }
            }

            if (m_PublicRightNumbersIsts[I].Count > 0)
            {
                for (int i = 0; i < m_PublicRightNumbersIsts[I].Count; i++)
                {
                    Ist.Add(m_PublicRightNumbersIsts[I][i]);
                }
            }
        }


    }

    #endregion

    #region 初始化UI

    /// <summary>
    /// Positions the goal dots for this build. The Find calls run only while m_currentTest is 0,
    /// and later tests reuse the references. These stay valid because ClearALLTarget does not
    /// destroy m_FunctionGot.
    /// </summary>
    void InitPritAndAllDot()
    {
        //初始化目标点位
        if (m_currentTest == 0)
        {
            m_PlatformGoalDot = m_FunctionGot.transform.Find("PlatformGoalDot").gameObject;
            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_TargetPanelGoalDot = m_FunctionGot.transform.Find("TargetPanelGoalDot").gameObject;
            m_ResultTargetPanelGoalDot = m_FunctionGot.transform.Find("ResultTargetPanelGoalDot").gameObject;
        }
        // 0.9 above the top edge of the ground sprite.
        m_PlatformGoalDot.transform.position
            = new Vector3(0, (m_Ground.GetComponent<SpriteRenderer>().bounds.max.y) + 0.9f, 0);

        // Raised by half the height of the button prefab's Idle sprite above the platform dot.
        m_SelectButtonGoalDot.transform.position 
            = new Vector3(0, m_PlatformGoalDot.transform.position.y+m_SelectButtonPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y,0);

        m_TargetPanelGoalDot.transform.position
            = new Vector3(0, 1.5f,0);

        m_ResultTargetPanelGoalDot.transform.position = new Vector3(0, 2.5f, 0);
    }
    /// <summary>
    /// Builds one test's scene from the data generated for m_currentTest. Goal dots come before the
    /// platform and buttons, and groups before anything is parented to them. InitPanel, which
    /// applies DataFusion, runs before InitAssistDate reads the first panel's answer count.
    /// </summary>
    protected override void BuildSectionUI()
    {
        TestLogs();
        InitPlayer();

        InitPritAndAllDot();

        InitGroup();

        InitPlatform();

        InitSelectButton();

        InitPanel(); //创建目标面板

        InitBlackCanvas(); //初始化黑屏效果

        InitState(); //目标面板从上往下移动 

        // 0 is the first number's panel; JudgeSelectType advances through 1 and 2.
        m_CurrentSelectType = 0;

        InitAssistDate(m_CurrentSelectType);
    }

    /// <summary>
    /// Starts the intro with input blocked. The black canvas fades out, and the panel group drops
    /// from y 6 into place. When the drop completes it calls Open, which waits 0.5 s more before
    /// InitPanelState releases input.
    /// </summary>
    void InitState()
    {
        m_duringAnimation = true;

        // Alpha goes to 0 over 0.5 s after a 1 s delay, while the panel drop runs from 0.5 s to
        // 1.5 s.
        iTween.ColorTo(m_BlackCanvas, iTween.Hash("a", 0, "time", 0.5f, "delay", 1f, "easetype", iTween.EaseType.linear));

        // MoveFrom starts the group at y 6 and animates it back to its current position.
        iTween.MoveFrom(m_TargetPanelGroup, iTween.Hash("y",6,"time",1,"delay",0.5f,"easetype",iTween.EaseType.easeInOutBack, "oncomplete", "Open","oncompletetarget",gameObject));
    }

    void Open()
    {
        Invoke("InitPanelState",0.5f);
    }

    void InitPanelState()
    {
        SetTargetPanel(m_FristNumberTargetPanel,m_TargetPanelCurrentColor);
        // The Enter marker flags the active panel; RightMoveAfter and ErrorMoveAfter hide it
        // again.
        m_FristNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(true);
        m_BlackCanvas.SetActive(false);

        m_duringAnimation = false;
    }

    void InitBlackCanvas()
    {
        m_BlackCanvas = Instantiate(m_BlackCanvasPrefab);

        m_BlackCanvas.name = "BlackCanvas";

        m_BlackCanvas.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Hides the player for the test and parks it at x -8, standing on the ground; Finish shows it
    /// again.
    /// </summary>
    void InitPlayer()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true; //玩家无法翻转
        p_player.GetComponent<BoxCollider2D>().size = new
         Vector2(1, 2);
         p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f); //减少玩家大小
        p_player.gameObject.SetActive(false);

        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        //控制玩家位置
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);

    }

    /// <summary>
    /// Three empty roots at the origin. The layout code writes localPosition values computed from
    /// world positions, and these agree only while a parent stays at the origin.
    /// </summary>
    void InitGroup()
    {
        m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        m_SelectButtonGroup.transform.position = Vector3.zero;

        m_TargetPanelGroup = new GameObject("TargetPanelGroup");
        m_SelectButtonGroup.transform.position = Vector3.zero;

        m_TextGroup = new GameObject("TextGroup");
        m_TextGroup.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Resets the pick counter and loads how many right picks the given panel needs: the current
    /// size of its right list. For the first and second panels this includes any common values
    /// DataFusion appended.
    /// </summary>
    void InitAssistDate(int Int)
    {
        Debug.Log("进入辅助信息");
        switch (Int)
        {
            case 0:
                Debug.Log("进入辅助信息1");
                m_CurrentTimes = 0;
                m_CurrentRightTimes = m_FristRightNumbersIsts[m_currentTest].Count;
                break;
            case 1:
                Debug.Log("进入辅助信息2");
                m_CurrentTimes = 0;
                m_CurrentRightTimes = m_SecondRightNumbersIsts[m_currentTest].Count;
                break;
            case 2:
                Debug.Log("进入辅助信息3");
                m_CurrentTimes = 0;
                m_CurrentRightTimes = m_PublicRightNumbersIsts[m_currentTest].Count;
                break;
        }

    }

    /// <summary>
    /// When IsFusion is true, appends every common answer to both the first and second right lists,
    /// so those panels also accept common values and need them to finish. For example, first
    /// answers [8, 20] with common [12, 36, 60] become [8, 20, 12, 36, 60], which needs 5 picks.
    /// </summary>
    void DataFusion(bool IsFusion)
    {
        if (IsFusion)
        {
            for (int i = 0; i < m_PublicRightNumbersIsts[m_currentTest].Count; i++)
            {
                m_FristRightNumbersIsts[m_currentTest].Add(m_PublicRightNumbersIsts[m_currentTest][i]);
                m_SecondRightNumbersIsts[m_currentTest].Add(m_PublicRightNumbersIsts[m_currentTest][i]);
            }
        }
    }


    /// <summary>
    /// The platform goes to its goal dot at sorting order 2. The button dip sequence raises it to
    /// 20 and then lowers it back.
    /// </summary>
    void InitPlatform()
    {
        m_Platform = Instantiate(m_PlatformPrefab);

        m_Platform.name = "Platform";

        m_Platform.transform.position = m_PlatformGoalDot.transform.position;

        SetPlatformLayer(2);
    }

    void SetPlatformLayer(int Int)
    {
        m_Platform.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder = Int;
        m_Platform.transform.Find("BG").GetComponent<SpriteRenderer>().sortingOrder = Int;
    }
    /// <summary>
    /// Creates one button per value, named by its index so input handlers can parse the name back
    /// into an index into m_SelectButtonIst. All buttons start on the button goal dot before being
    /// spread out.
    /// </summary>
    void InitSelectButton()
    {
        for (int i = 0; i < m_SelectButtonMAX[m_currentTest]; i++)
        {
            m_SelectButton = Instantiate(m_SelectButtonPrefab);
            m_SelectButton.name = i.ToString();
            m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
            // The group sits at the origin, so this local position equals the goal dot's world
            // position.
            m_SelectButton.transform.localPosition = m_SelectButtonGoalDot.transform.position;
            m_SelectButton.transform.Find("Text").GetComponent<TextMesh>().text = m_ButtonTextIsts[m_currentTest][i].ToString();

            m_SelectButton.AddComponent<OnMouseAction>();

            m_SelectButtonIst.Add(m_SelectButton);
        }

        // Spreads the buttons 1.3 apart, centred on the goal dot, without tweening.
        CentreArrangeTarget(m_SelectButtonIst, 1.3f, false, ArrangeType.CentreArrangeHorizontal);
    }
    /// <summary>
    /// Builds the first and second number panels, labelled with the number plus the multiple or
    /// factor suffix, then applies DataFusion. The common panel is built later by
    /// ProducePublicPanel.
    /// </summary>
    void InitPanel()
    {
        string m_PanelString = string.Empty;

        if (m_LevelTypes[m_currentTest] == 0)
        {
            m_PanelString = "的倍数";
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            m_PanelString = "的因数";
        }
        if (m_OperationTypes[m_currentTest] == 0)
        {
            InitTargetPanel(ref m_FristNumberTargetPanel, m_TargetPanelGoalDot.transform.position, m_TargetPanelIdleColor, m_FristNumbers[m_currentTest].ToString() + m_PanelString, m_FristPanelDotArrangeIst);

        }
        else if (m_OperationTypes[m_currentTest] == 1)
        {
            // The two panels sit 3.5 either side of the panel dot, 7 units apart.
            InitTargetPanel(ref  m_FristNumberTargetPanel, new Vector3(m_TargetPanelGoalDot.transform.position.x - 3.5f, m_TargetPanelGoalDot.transform.position.y, 0), m_TargetPanelIdleColor, m_FristNumbers[m_currentTest].ToString() + m_PanelString, m_FristPanelDotArrangeIst);

            InitTargetPanel(ref m_SecondNumberTargetPanel, new Vector3(m_TargetPanelGoalDot.transform.position.x + 3.5f, m_TargetPanelGoalDot.transform.position.y, 0), m_TargetPanelIdleColor, m_SecondNumbers[m_currentTest].ToString() + m_PanelString, m_SecondPanelDotArrangeIst);
            DataFusion(m_IsFusion);
        }
    }

    /// <summary>
    /// Instantiates a panel under m_TargetPanelGroup, colours and labels it, and collects the
    /// children of its Dot node as landing slots. MoveSelectTargetList sends the i-th placed number
    /// to the i-th slot.
    /// </summary>
    void InitTargetPanel(ref GameObject obj, Vector3 Pos, Color32 Panelcolor, string Str, List<GameObject> ArrangeDotIst)
    {
        obj = Instantiate(m_TargetPanelPrefab);

        obj.name = "TargetPanel";

        obj.transform.parent = m_TargetPanelGroup.transform;

        obj.transform.localPosition = Pos;

        SetTargetPanel(obj, Panelcolor);

        obj.transform.Find("Panel").transform.Find("Text").GetComponent<TextMesh>().text = Str;

        // Cleared because the slot lists are fields reused by every build.
        ArrangeDotIst.Clear();

        for (int i = 0; i < obj.transform.Find("Dot").childCount; i++)
        {
            obj.transform.Find("Dot").transform.GetChild(i).localPosition = new Vector3(-1.2f, 0.5f, 0);

            ArrangeDotIst.Add(obj.transform.Find("Dot").transform.GetChild(i).gameObject);

        }
        // Every slot first goes to local (-1.2, 0.5), then ArrangeTarget chains the slots into
        // rows of 4, 0.8 apart, each row 0.5 below the previous one.
        ArrangeTarget(ArrangeDotIst, 0.8f,-0.5f, ArrangeType.MoreRowFixedNumHorizontal,ArrangeDotIst.Count,4);
    }

    void SetTargetPanel(GameObject Obj, Color32 color)
    {
        Obj.transform.Find("Panel").GetComponent<SpriteRenderer>().color = color;
    }
    /// <summary>
    /// Creates a number text under m_TextGroup at a world position, in the given colour.
    /// </summary>
    void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, Color32 color)
    {
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.GetComponent<TextMesh>().color = color;
    }

    #endregion

    #region 排列方案

    /// <summary>
    /// int整数列表排序
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    List<int> BubblingArrange(List<int> list)
    {
        // Sorts ascending in place, swapping whenever an earlier slot holds a larger value than a
        // later one, and returns the same list. For example, 5, 2, 9, 1 becomes 1, 5, 9, 2 after
        // the first pass, then 1, 2, 9, 5, then 1, 2, 5, 9.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i; j < list.Count; j++)
            {
                if (list[i] > list[j])
                {
                    int tem = list[i];
                    list[i] = list[j];
                    list[j] = tem;
                }
            }
        }
        return list;
    }

    /// <summary>
    /// GameObject型数列排序
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    List<GameObject> BubblingArrange(List<GameObject> list)
    {
        // The same sort, keyed on each object's TextMesh text parsed as an int, so every item
        // needs a TextMesh with numeric text. JudgeResult uses it so the placed numbers fill the
        // panel slots in ascending order.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i; j < list.Count; j++)
            {
                if (int.Parse(list[i].GetComponent<TextMesh>().text) > int.Parse(list[j].GetComponent<TextMesh>().text))
                {
                    GameObject tem = list[i];
                    list[i] = list[j];
                    list[j] = tem;
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Ist size count>0
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="ObjdistanceX"></param>
    /// <param name="SeveralGroup"></param>
    /// <param name="GroupObjdistanceX"></param>
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    //将传入操作列表内的物体X方向每SeveralGroup个间距为GroupObjdistanceX
    {
        //排列传入操作列表内的物体准备值为int类型

        if (Ist.Count > 0)
        {
            // Chains each item ObjdistanceX to the right of the previous one, with item 0 as the
            // anchor. The gap widens by GroupObjdistanceX before every index above 1 that is a
            // multiple of SeveralGroup; with SeveralGroup 3, the wider gaps come before items 3
            // and 6.
            for (int i = 1; i < Ist.Count; i++)
            {

                //分组类似四位数字列表分化每三个左右位数拉开间距
                if (i == i / SeveralGroup * SeveralGroup && i > 1)
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1, 0, 0);
                }
                else
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    // Ist size count>0
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType,int Sum,int Num)
    {
        // Grid layout anchored at item 0. Each pass places a row's first item ObjdistanceY from
        // the previous row's first item, then chains every later item ObjdistanceX after its
        // predecessor, moving later rows too until the next pass overrides them. For example, with
        // 8 items and Num 4, pass 0 lines up all 8, then pass 1 moves item 4 under item 0 and
        // re-chains items 5 to 7 after it.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                // Column variant: items chain along Y within a column, and columns are spaced by
                // ObjdistanceX.
                case ArrangeType.MoreRowFixedNumVertical:
                    for (int i = 0;i< ((Ist.Count % Num == 0) ? Ist.Count / Num : (Ist.Count / Num+1)); i++)
                    {
                        // Each new column or row starts from the previous one's first item, not
                        // from the last item placed.
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        for (int j = 1 + i * Num; j < Ist.Count;j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    // The pass count is Count / Num rounded up; for example, 10 items with Num 4
                    // give 3 rows.
                    for (int i = 0; i < ((Ist.Count % Num == 0) ? Ist.Count / Num : (Ist.Count / Num + 1)); i++)
                    {
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        for (int j = 1 + i * Num; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                    }
                    break;
            }

        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }


    }

    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="ObjdistanceX"></param>
    /// <param name="ObjdistanceY"></param>
    /// <param name="arrangeType"></param>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Single line anchored at item 0: each later item is placed one step after its
        // predecessor, along X for the horizontal type and along Y for the vertical type.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:

                    //排列参数接收的物体单行 例 x-3+i*distanceX,+y
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;

                case ArrangeType.OneRowRandomNumVertical:

                    //排列参数接收的物体单行 例 x-3+i*distanceX,+y
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                    }
                    break;
            }



        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }


    }

    /// <summary>
    /// 调整物品中线排列，依照Ist.count来确定Ist长度是否为偶数（确认基准线）
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="Objdistance"></param>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        // Spreads the items symmetrically around their own current positions, so they end up
        // centred only if all start at the same point, as the buttons do. With an even count of 10
        // and a spacing of 1.3, items 4 and 5 move by -0.65 and +0.65, items 3 and 6 by -1.95 and
        // +1.95, out to items 0 and 9 at -5.85 and +5.85.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:

                    //排列长度偶数使用的中线排列
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    else if (Ist.Count % 2 == 0)
                    {
                        //左侧物体中线排列 例X1-* X2*-X1* X3*-X1*-X2* 正负对应
                        //left half
                        float distancex1 = Objdistance / 2; //默认操作列表左侧起始间距

                        // Walks outward from the middle, so distancex1 grows by one step for each
                        // item.
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            //定义左侧起始物体
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1],
                                        iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - distancex1,
                                        "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    // Writes localPosition from world coordinates, which gives the
                                    // intended world offset only while the parent sits at the
                                    // origin.
                                    Ist[Ist.Count / 2 - 1].transform.localPosition =
                                        new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - distancex1,
                                        Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }


                                distancex1 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - distancex1,
                                         "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition =
                                        new Vector3(Ist[i].transform.position.x - distancex1,
                                        Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }

                                distancex1 += Objdistance;
                            }

                        }


                        //right half
                        float distancex2 = Objdistance / 2;//默认操作列表右侧起始间距

                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {

                            //定义右侧起始物体
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2],
                                    iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + distancex2,
                                    "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition =
                                        new Vector3(Ist[Ist.Count / 2].transform.position.x + distancex2,
                                        Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }


                                distancex2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + distancex2,
                                    "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition =
                                        new Vector3(Ist[i].transform.position.x + distancex2,
                                        Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }

                                distancex2 += Objdistance;
                            }

                        }
                    }//even
                    else
                    {
                        //left half
                        float distancex1 = Objdistance;
                        // Odd count: index Count / 2 is skipped and stays as the centre. For
                        // example, 5 items move by -2, -1, 0, +1 and +2 steps.
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - distancex1,
                                    "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition =
                                    new Vector3(Ist[i].transform.position.x - distancex1,
                                    Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }

                            distancex1 += Objdistance;
                        }

                        //right half
                        float distancex2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {

                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + distancex2,
                                    "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition =
                                    new Vector3(Ist[i].transform.position.x + distancex2,
                                    Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            distancex2 += Objdistance;

                        }
                    }//odd
                    break;
                // The same scheme along Y: lower indices move down and higher indices move up.
                case ArrangeType.CentreArrangeVertical:
                    //排列长度偶数使用的中线排列
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    else if (Ist.Count % 2 == 0)
                    {
                        //左侧物体中线排列 例X1-* X2-X1* X3*-X1-X2* 正负对应
                        //lower half
                        float distancey1 = Objdistance / 2; //默认操作列表左侧起始间距

                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            //定义左侧起始物体
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1],
                                        iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - distancey1,
                                        "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition =
                                    new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x,
                                    Ist[Ist.Count / 2 - 1].transform.position.y - distancey1, Ist[Ist.Count / 2 - 1].transform.position.z);

                                }

                                distancey1 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - distancey1,
                                        "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition =
                                    new Vector3(Ist[i].transform.position.x,
                                    Ist[i].transform.position.y - distancey1, Ist[i].transform.position.z);
                                }
                                distancey1 += Objdistance;
                            }

                        }

                        //upper half
                        float distancey2 = Objdistance / 2;//默认操作列表右侧起始间距

                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                //定义右侧起始物体
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2],
                                    iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + distancey2,
                                    "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition =
                                        new Vector3(Ist[Ist.Count / 2].transform.position.x,
                                                    Ist[Ist.Count / 2].transform.position.y + distancey2, Ist[Ist.Count / 2].transform.position.z);
                                }

                                distancey2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + distancey2,
                                    "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition =
                                    new Vector3(Ist[i].transform.position.x,
                                    Ist[i].transform.position.y + distancey2, Ist[i].transform.position.z);
                                }

                                distancey2 += Objdistance;
                            }

                        }

                    }//even
                    else
                    {
                        //lower half
                        float distancey1 = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - distancey1,
                                    "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition =
                                new Vector3(Ist[i].transform.position.x,
                                Ist[i].transform.position.y - distancey1, Ist[i].transform.position.z);
                            }

                            distancey1 += Objdistance;
                        }

                        //upper half
                        float distancey2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + distancey2,
                                    "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition =
                                new Vector3(Ist[i].transform.position.x,
                                Ist[i].transform.position.y + distancey2, Ist[i].transform.position.z);
                            }

                            distancey2 += Objdistance;
                        }
                    }//odd
                    break;
            }

        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    #endregion

    #region 鼠标事件
    
    /// <summary>
    /// Ignored during animations. Otherwise it rebuilds the current test with the same generated
    /// numbers. m_IsFusion is cleared first, so DataFusion does not append the common answers a
    /// second time.
    /// </summary>
    void RedoCurrentTest()
    {
        if (!m_duringAnimation)
        {
            m_IsFusion = false;

            ChangeiOSConfirmButton(false);

            m_currentTestIsCorrect = false;

            NewTest();
        }
    }
    /// <summary>
    /// Tablet input confirms a selection on release. A down event marks and highlights the pressed
    /// button, exit from that button cancels the mark, and an up event while a mark is set selects
    /// m_buttonName. Events from the confirm button do nothing here.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                break;
            case "exit":
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "SelectButtonGroup")
                {
                    // Moving off the pressed button cancels the press, so lifting the finger
                    // elsewhere selects nothing.
                    if (m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
                    }

                }
                break;
            case "down":
                if (sender == p_iOSConfirmButton)
                {
                }
                else if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                {
                    // Records the press; only an up event while this mark is set makes a
                    // selection.
                    m_IsClickButton = m_buttonName;

                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(80, 150, 255, 255);
                }
                break;
            case "up":
                if (sender == p_iOSConfirmButton)
                {
                }
                else if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsClickButton == true)
                {
                    // Selection: input stays blocked while the picked number animates. Both
                    // delayed calls fire 0.2 s later: ClickEvent greys the button, and
                    // ProduceSelectText creates and judges the number.
                    m_IsClickButton = null;
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(80, 150, 255, 255);

                    m_duringAnimation = true;

                    // Button names are their indices from InitSelectButton, so the parsed name
                    // indexes m_SelectButtonIst.
                    m_CurrentButtonNum= m_SelectButtonIst[int.Parse(m_buttonName.name)].transform.Find("Text").GetComponent<TextMesh>().text;

                    Invoke("ClickEvent", 0.2f);

                    //Invoke产生点击文字
                    Invoke("ProduceSelectText", 0.2f);


                }
                break;
        }
    }



    /// <summary>
    /// Entry point for pointer events. Events are dropped while m_duringAnimation is set or the
    /// base reports p_blocked. Any other sender except the confirm button becomes m_buttonName,
    /// which the handlers and the delayed ClickEvent and ProduceSelectText read. Desktop input
    /// highlights on hover and selects on down.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;

        // Redo reacts on down and does not return, so the event still passes through the checks
        // below.
        if (sender == p_redo && eventString == "down")
            RedoCurrentTest();

        // Status-bar controls stop here, so they never become m_buttonName.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        if (sender != p_iOSConfirmButton)
        {

            // Kept in a field because methods called by name through Invoke take no arguments.
            m_buttonName = sender;
        }

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);

        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(80, 150, 255, 255);
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
                    }
                    break;
                case "down":

                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                       
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                            m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(80, 150, 255, 255);

                            // Blocks input until RightMoveAfter or AmendState_End releases it, or
                            // until NewTest resets it.
                            m_duringAnimation = true;

                            m_CurrentButtonNum = m_SelectButtonIst[int.Parse(m_buttonName.name)].transform.Find("Text").GetComponent<TextMesh>().text;
                        
                        Invoke("ClickEvent", 0.2f);

                        //Invoke产生点击文字
                        Invoke("ProduceSelectText", 0.2f);

                    }
                    break;
            }
        }

    }
    
    /// <summary>
    /// Unhighlights the chosen button and disables its collider so it cannot be picked again on
    /// this panel. It then fades the button's text and background to 40% alpha after 0.5 s;
    /// ResetAllSelectState undoes this between panels.
    /// </summary>
    void ClickEvent()
    {
        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
        m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
        iTween.ColorTo(m_buttonName.transform.Find("Text").gameObject, iTween.Hash("a", 0.4f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.ColorTo(m_buttonName.transform.Find("Idle").gameObject, iTween.Hash("a", 0.4f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
    }


    /// <summary>
    /// Restores every button: idle sprite shown, hover sprite hidden, collider enabled and full
    /// alpha. AmendState_Three calls it mid-dip, so buttons used on one panel can be picked again
    /// for the next.
    /// </summary>
    void ResetAllSelectState()
    {
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            m_SelectButtonIst[i].transform.Find("Idle").gameObject.SetActive(true);
            m_SelectButtonIst[i].transform.Find("Enter").gameObject.SetActive(false);
            m_SelectButtonIst[i].GetComponent<BoxCollider2D>().enabled = true;
            // A tween time of 0 applies full alpha at once, reversing ClickEvent's fade.
            iTween.ColorTo(m_SelectButtonIst[i].transform.Find("Text").gameObject, iTween.Hash("a", 1, "time", 0, "easetype", iTween.EaseType.linear));
            iTween.ColorTo(m_SelectButtonIst[i].transform.Find("Idle").gameObject, iTween.Hash("a", 1, "time", 0, "easetype", iTween.EaseType.linear));
        }
    }



    /// <summary>
    /// Flies each item to the slot with the same index in targetIst, so targetIst needs at least as
    /// many slots as Ist has items. With Istogether, every tween starts after 0.2 s; otherwise the
    /// delays step 0.2, 0.4, 0.6 and so on. Only the last item's tween carries the completion
    /// callback named by function.
    /// </summary>
    IEnumerator MoveSelectTargetList(List<GameObject> Ist, List<GameObject> targetIst, bool Istogether, string function)
    {
        yield return new WaitForSeconds(0);
        m_MoveDelayTime = 0;
        for (int i = 0; i < Ist.Count; i++)
        {
            if (Istogether)
            {
                m_MoveDelayTime = 0.2f;
            }
            else
            {
                m_MoveDelayTime += 0.2f;
            }

            if (i == Ist.Count - 1)
            {
                // With Istogether, all tweens share one delay and duration, so the items have
                // landed by the time this callback fires.
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 0.8f,
                    "delay", m_MoveDelayTime, "easetype", iTween.EaseType.linear, "oncomplete", function,
                    "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 0.8f,
                     "delay", m_MoveDelayTime, "easetype", iTween.EaseType.linear));
            }

        }

    }
    /// <summary>
    /// Creates the text for the tapped number at the button's text position, adds it to the active
    /// panel's list, and judges it against that panel's right answers.
    /// </summary>
    void ProduceSelectText()
    {
        Vector3 m_CurrentGamePosition = m_buttonName.transform.Find("Text").position;
        
        InitTargetText(ref m_SelectText, m_CurrentGamePosition, m_CurrentButtonNum, m_TextInitialColor);
        m_SelectText.GetComponent<TextMesh>().fontSize = m_CurrentTextSize;
        m_SelectText.GetComponent<SetSortingOrder>().sortingOrder = 25;

        if (m_CurrentSelectType == 0)
        {
            m_FristNumberArrangeIst.Add(m_SelectText);
            JudgeResult(m_FristNumberArrangeIst, m_FristRightNumbersIsts[m_currentTest],m_FristPanelDotArrangeIst);
        }
        else if (m_CurrentSelectType == 1)
        {
            m_SecondNumberArrangeIst.Add(m_SelectText);

            JudgeResult(m_SecondNumberArrangeIst, m_SecondRightNumbersIsts[m_currentTest],m_SecondPanelDotArrangeIst);
        }
        else if (m_CurrentSelectType == 2)
        {
            m_PublicNumberArrangeIst.Add(m_SelectText);

            JudgeResult(m_PublicNumberArrangeIst,m_PublicRightNumbersIsts[m_currentTest],m_PublicPanelDotArrangeIst);
        }

    }

    /// <summary>
    /// Judges the newest item in Ist. A right pick sorts the panel's items, flies them to the slots
    /// in ascending order and then runs RightMoveAfter. A wrong pick also flies them, then drops
    /// the wrong number to the ground at double size and ends the test through InvokeFinish.
    /// </summary>
    void JudgeResult(List<GameObject> Ist,List<int> ContrastIst,List<GameObject> MoveTargetIst)
    //朝向物体移动无错误动画
    {
        bool m_JudgeBool = false;

        //0为Min,1为Max

        if (m_ResultTypes[m_currentTest] == 1 && m_CurrentSelectType == 2)
        {
            // The sort puts the least common multiple first and the greatest common factor last,
            // because InitRightNumbers forced that extreme into the list. For example, 4 and 6
            // accept only 12, and 12 and 18 accept only 6.
            BubblingArrange(ContrastIst);
            
            if (m_LevelTypes[m_currentTest] == 0)
            {
                // Compares the newest placed number with the smallest right value, the least
                // common multiple.
                if (int.Parse(Ist[Ist.Count - 1].GetComponent<TextMesh>().text) == ContrastIst[0])
                {
                    m_JudgeBool = true;
                }
            }else if(m_LevelTypes[m_currentTest] == 1)
            {
                if (int.Parse(Ist[Ist.Count - 1].GetComponent<TextMesh>().text) == ContrastIst[ContrastIst.Count-1])
                {
                    m_JudgeBool = true;
                }
            }

           


        }
        else
        {
            for (int i = 0; i < ContrastIst.Count; i++)
            {
                if (int.Parse(Ist[Ist.Count - 1].GetComponent<TextMesh>().text) == ContrastIst[i])
                { 
                    m_JudgeBool = true;
                    break;
                }
            }

        }
        

        if (m_JudgeBool)
        {
            m_currentTestIsCorrect = true;
            m_CurrentTimes++;
            m_IsFusion = true;

            //执行输入文本以及点击按键的动画
            BubblingArrange(Ist);
            // Ascending order makes slot i hold the i-th smallest number placed so far.
            StartCoroutine(MoveSelectTargetList(Ist, MoveTargetIst, true, "RightMoveAfter"));
        }
        else
        {
            m_currentTestIsCorrect = false;
            m_IsFusion = false;

            //执行输入文本以及点击按键的动画
            StartCoroutine(MoveSelectTargetList(Ist, MoveTargetIst, true, "ErrorMoveAfter"));
            // Remembered so FailedEffect can place the beacon where this number lands.
            m_CurrentText = Ist[Ist.Count - 1];
            // Starts after 2.2 s, once the 1 s flight onto the panel has ended, and drops the
            // number to 0.275 above the ground's centre.
            iTween.MoveTo(m_CurrentText, iTween.Hash("y", m_Ground.transform.position.y + 0.275f, "time", 1, "delay", 2.2f,
                "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
            iTween.ScaleTo(m_CurrentText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 2.2f,
                "easetype", iTween.EaseType.linear));
        }


    }
    /// <summary>
    /// 无错继续确定是否进行结果寻址或者已经全部找到
    /// </summary>
    void RightMoveAfter()
    {
        // Colours the new number as right. It then closes the active panel if its required count
        // is reached, or closes the common panel of an extreme-value test after one right pick.
        // Otherwise it only releases input for the next pick.
        Debug.Log(m_CurrentRightTimes + "进入正确");
        m_SelectText.GetComponent<TextMesh>().color = m_TextRightColor;

        // For example, a first list of 2 unique and 3 common answers needs 5 right picks before
        // the test moves on.
        if (m_CurrentTimes >= m_CurrentRightTimes)
        {
            Debug.Log("次数相等 判断正确结束");
            if (m_CurrentSelectType == 0)
            {
                SetTargetPanel(m_FristNumberTargetPanel, m_TargetPanelIdleColor);
                m_FristNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
            }
            else if (m_CurrentSelectType == 1)
            {
                SetTargetPanel(m_SecondNumberTargetPanel, m_TargetPanelIdleColor);
                m_SecondNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
            }
            else if (m_CurrentSelectType == 2)
            {
                SetTargetPanel(m_PublicNumberTargetPanel, m_TargetPanelIdleColor);
                m_PublicNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
            }
            JudgeSelectType();
        }
        else if (m_ResultTypes[m_currentTest] == 1 && m_CurrentSelectType == 2 && m_CurrentTimes == 1)
        {

            // On an extreme-value common panel, one right pick is enough, even though
            // m_CurrentRightTimes counts every value in the common right list.
            SetTargetPanel(m_PublicNumberTargetPanel, m_TargetPanelIdleColor);
            m_PublicNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
            JudgeSelectType();
        }
        else
        {
            m_duringAnimation = false;
        }

    }

    /// <summary>
    /// 判断选择类型
    /// </summary>
    void JudgeSelectType()
    {
        // Advances to the next panel. After the first panel the buttons dip and reset. After the
        // second, both number panels and their numbers slide apart and fade, and the common panel
        // is built. After the common panel the test ends. One-number tests end straight away.
        if (m_OperationTypes[m_currentTest] == 0)
        {

            InvokeFinish();
        }
        else if (m_OperationTypes[m_currentTest] == 1)
        {
            m_CurrentSelectType++;
            if (m_CurrentSelectType == 1)
            {

                AmendSelectButtonState();
            }

            else if (m_CurrentSelectType == 2)
            {
                // The first panel and its numbers move 1.5 left, and the second panel and its
                // numbers 1.5 right, each over 0.5 s after a 0.5 s delay while fading to 60%
                // alpha.
                iTween.MoveBy(m_FristNumberTargetPanel, iTween.Hash("x", -1.5, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.ColorTo(m_FristNumberTargetPanel, iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.5f));
                for (int i = 0; i < m_FristNumberArrangeIst.Count; i++)
                {
                    iTween.MoveBy(m_FristNumberArrangeIst[i], iTween.Hash("x", -1.5, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.ColorTo(m_FristNumberArrangeIst[i], iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.5f));
                }
                iTween.MoveBy(m_SecondNumberTargetPanel, iTween.Hash("x", 1.5, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.ColorTo(m_SecondNumberTargetPanel, iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.5f));
                for (int i = 0; i < m_SecondNumberArrangeIst.Count; i++)
                {
                    iTween.MoveBy(m_SecondNumberArrangeIst[i], iTween.Hash("x", 1.5, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.ColorTo(m_SecondNumberArrangeIst[i], iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.5f));
                }

                // Waits out the 0.5 s delay and 0.5 s slide before the common panel appears.
                Invoke("ProducePublicPanel", 1f);
            }
            else if (m_CurrentSelectType == 3)
            {
                // A value of 3 means all three panels are complete.
                Invoke("InvokeFinish", 0.5f);
            }
        }
    }
    void ProducePublicPanel()
    {
        
        //初始化公有目标面板
        string m_PanelString = string.Empty;
        
        // Label: common values for levels 0 and 2, least common multiple or greatest common factor
        // for levels 1 and 3.
        if (m_ResultTypes[m_currentTest] == 0)
        {
            m_PanelString = "共有数";
        }else if(m_ResultTypes[m_currentTest] == 1)
        {
            if (m_LevelTypes[m_currentTest] == 0)
            {
                m_PanelString = "最小公倍数";
            }else if (m_LevelTypes[m_currentTest] == 1)
            {
                m_PanelString = "最大公因数";
            }
        }
        
        // Built in the active colour and dropped in from y 7.5. When it lands the button dip runs,
        // and AmendState_End then makes it the active panel.
        InitTargetPanel(ref m_PublicNumberTargetPanel, m_ResultTargetPanelGoalDot.transform.position, m_TargetPanelCurrentColor, m_PanelString, m_PublicPanelDotArrangeIst);
       
        if (m_PublicNumberTargetPanel)
        {
            iTween.MoveFrom(m_PublicNumberTargetPanel, iTween.Hash("y", 7.5f, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInOutBack,"oncomplete","AmendSelectButtonState", "oncompletetarget", gameObject));
        }
        else
        {
            Debug.Log("初始化失败不存在 公有面板");
        }
    }


    /// <summary>
    /// A four-stage button animation chained through the last button's oncomplete: up 0.3, down
    /// 1.2, up 1.2 after a reset, then down 0.3, for a net move of zero. Every button shares the
    /// same distance, speed and delay, so when the last one finishes, all of them have.
    /// </summary>
    void AmendSelectButtonState()
    {
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            if (i == m_SelectButtonIst.Count - 1)
            {
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", 0.3f, "speed", 3, "delay", 0.5f, "easetype", iTween.EaseType.linear,
                  "oncomplete", "AmendState_Two", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", 0.3f, "speed", 3, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }

        }
    }

    void AmendState_Two()
    {
        // Sorting order 20 for the ground and platform during the dip; AmendState_Four returns
        // both to 2.
        SetPlatformLayer(20);
        m_Ground.GetComponent<SpriteRenderer>().sortingOrder = 20;

        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            if (i == m_SelectButtonIst.Count - 1)
            {
                // Delay 0 here, so this stage starts as soon as the previous one ends.
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", -1.2f, "speed", 3, "delay", 0, "easetype", iTween.EaseType.linear,
                    "oncomplete", "AmendState_Three", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", -1.2f, "speed", 3, "delay", 0, "easetype", iTween.EaseType.linear));
            }

        }

    }
    void AmendState_Three()
    {
        ResetAllSelectState();

        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            if (i == m_SelectButtonIst.Count - 1)
            {
                // Runs after ResetAllSelectState, so the buttons come back up re-enabled and at
                // full alpha.
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", 1.2f, "speed", 3, "delay", 0.5f, "easetype", iTween.EaseType.linear,
                    "oncomplete", "AmendState_Four", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", 1.2f, "speed", 3, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }

        }
    }

    void AmendState_Four()
    {
        SetPlatformLayer(2);
        m_Ground.GetComponent<SpriteRenderer>().sortingOrder = 2;

        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            if (i == m_SelectButtonIst.Count - 1)
            {
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", -0.3f, "speed", 3, "delay", 0, "easetype", iTween.EaseType.linear,
                    "oncomplete", "AmendState_End", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", -0.3f, "speed", 3, "delay", 0, "easetype", iTween.EaseType.linear));
            }

        }
    }

    /// <summary>
    /// Releases input and activates the panel for the new m_CurrentSelectType, loading the number
    /// of right picks it needs.
    /// </summary>
    void AmendState_End()
    {
        m_duringAnimation = false;
        if (m_CurrentSelectType == 1)
        {
            InitAssistDate(m_CurrentSelectType);
            SetTargetPanel(m_SecondNumberTargetPanel, m_TargetPanelCurrentColor);
            m_SecondNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(true);
        }
        else if (m_CurrentSelectType == 2)
        {
            InitAssistDate(m_CurrentSelectType);
            SetTargetPanel(m_PublicNumberTargetPanel, m_TargetPanelCurrentColor);
            m_PublicNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 错误移动后的动画
    /// </summary>
    void ErrorMoveAfter()
    {
        // Shows the new number in the error colour and switches the active panel to idle with its
        // Error marker on. Input stays blocked; the drop tween started in JudgeResult calls
        // InvokeFinish.
        m_SelectText.GetComponent<TextMesh>().color = m_TextErrorColor;

        if (m_CurrentSelectType == 0)
        {
            SetTargetPanel(m_FristNumberTargetPanel, m_TargetPanelIdleColor);
            m_FristNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
            m_FristNumberTargetPanel.transform.Find("Error").gameObject.SetActive(true);
        }
        else if (m_CurrentSelectType == 1)
        {
            SetTargetPanel(m_SecondNumberTargetPanel, m_TargetPanelIdleColor);
            m_SecondNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
            m_SecondNumberTargetPanel.transform.Find("Error").gameObject.SetActive(true);
        }
        else if (m_CurrentSelectType == 2)
        {
            SetTargetPanel(m_PublicNumberTargetPanel, m_TargetPanelIdleColor);
            m_PublicNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
            m_PublicNumberTargetPanel.transform.Find("Error").gameObject.SetActive(true);
        }


    }

    void InvokeFinish()
    {
        // Fades the common panel (if it exists) and every button to 60% alpha, then calls Finish
        // 0.5 s later. It is reached after a wrong pick or after the last panel.
        if (m_PublicNumberTargetPanel)
        {
            iTween.ColorTo(m_PublicNumberTargetPanel, iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.5f));
        }

        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            iTween.ColorTo(m_SelectButtonIst[i], iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.5f));
        }
        Invoke("Finish", 0.5f);
    }
    void Finish()
    {

        // Shows the player again and reports the outcome. A success advances m_currentTest and
        // passes progress as a fraction. A failure keeps the index, places the middle beacon at
        // the wrong number and reports failure.
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest++;

            // Casting before the division keeps the fraction; after the third test this gives 3 /
            // 7 ≈ 0.43 rather than 0.
            float m_targetDistance = (float)m_currentTest / m_maxTest;

            // show next item
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(m_targetDistance);



        }
        else
        {

            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();

            UpdateStatusBarOnFailure();
        }

    }

    void FailedEffect()
    {

        // m_CurrentText is set on the wrong-pick path in JudgeResult, the path that leads to the
        // failure branch of Finish.
        p_beaconMiddle.transform.position = m_CurrentText.transform.position;

    }

    /// <summary>
    /// Destroys this test's scene objects; destroying the three groups also removes the buttons,
    /// panels and number texts parented to them. Ground, m_FunctionGot, background and player
    /// remain, and the lists are emptied so the next build starts fresh.
    /// </summary>
    void ClearALLTarget()
    {
        if (m_Platform != null)
        {
            Destroy(m_Platform);
        }

        if(m_BlackCanvas!=null)
        {
            Destroy(m_BlackCanvas);
        }
       
        if (m_FristNumberTargetPanel != null)
        {
            Destroy(m_FristNumberTargetPanel);
        }
        if (m_SecondNumberTargetPanel != null)
        {
            Destroy(m_SecondNumberTargetPanel);
        }
        if (m_PublicNumberTargetPanel != null)
        {
            Destroy(m_PublicNumberTargetPanel);
        }
        if (m_SelectText != null)
        {
            Destroy(m_SelectText);
        }
        if (m_SelectButtonGroup != null)
        {
            Destroy(m_SelectButtonGroup);
        }
        if (m_TargetPanelGroup != null)
        {
            Destroy(m_TargetPanelGroup);
        }
        if (m_TextGroup != null)
        {
            Destroy(m_TextGroup);
        }
        m_SelectButtonIst.Clear();
        m_FristNumberArrangeIst.Clear();
        m_SecondNumberArrangeIst.Clear();
        m_PublicNumberArrangeIst.Clear();

        m_FristPanelDotArrangeIst.Clear();
        m_SecondPanelDotArrangeIst.Clear();
        m_PublicPanelDotArrangeIst.Clear();
    }
    /// <summary>
    /// Clears the scene, resets the per-test input state and rebuilds from the already generated
    /// data for m_currentTest. m_IsFusion is left as it is, so DataFusion on the rebuild follows
    /// its last value.
    /// </summary>
    protected override void NewTest()
    {

        //从列表中移除不需要的物体
        ClearALLTarget();

        m_duringAnimation = false;

        m_CurrentButtonNum = string.Empty;

        m_IsClickButton = null;

        m_CurrentSelectType = 0;

        m_CurrentTimes = 0;

        m_CurrentRightTimes = 0;

        m_MoveDelayTime = 0;

        BuildSectionUI();
        
    }

    #endregion
   
}
