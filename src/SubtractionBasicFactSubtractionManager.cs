/*
 * Runs one counting exercise section in which the learner works out a subtraction result (or, at
 * level 3, sometimes an addition result) by picking how many slots to fill on a conveyor.
 * InitGameVariables draws every problem up front into arrays indexed by m_currentTest.
 * BuildSectionUI then builds the scene for the current problem: machine, shelved targets, operator
 * sign, 20 numbered slots, number panel and error dots. A slot click (or a tablet confirm) starts
 * a chain of iTween callbacks, Invoke calls and coroutines that animates the answer, judges it and
 * ends in Finish. NewTest clears the per-problem objects and lists and rebuilds from the same
 * arrays, while m_duringAnimation blocks input until then.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class SubtractionBasicFactSubtractionManager: SectionManager
{
    /// <summary>
    /// Layout modes for the arrangement helpers; each helper switches on this value and ignores
    /// modes it has no branch for.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal = 0,          ////水平排列但是不限制数量
        OneRowRandomNumVertical,                ////垂直排列但是不限制数量
        CentreArrangeHorizontal,                ////水平居中对齐奇偶
        CentreArrangeVertical,                  ////垂直居中对齐奇偶
        MoreRowFixedNumHorizontal,              ////水平多行但是每行固定数量
        MoreRowFixedNumVertical,                ////垂直多行但是每行固定数量
    };

    #region class member
    /// <summary>
    /// 输入框
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// 获取的Button的Name,但是为了节省一个tag我取的Name,默认为1,当鼠标移动到选择按钮时候Name为所对应的action的指
    /// </summary>
    private int m_buttonNumber;

    /// <summary>
    /// Target的边距
    /// </summary>
    [SerializeField]
    private float m_TextOffset = 0.065f;

    /// <summary>
    /// 最大的物品数量
    /// </summary>
    [SerializeField]
    private int m_MaxPritNumber = 20;

    /// <summary>
    /// 每行数量
    /// </summary>
    [SerializeField]
    private int m_ARowNumber = 5;

    /// <summary>
    /// 最大结果
    /// </summary>
    private int m_maxResult = 10;

    /// <summary>
    /// Spacing between selection slots; InitBackGround overwrites both values, so the X is always
    /// 0.6 and the Y becomes the height of the slot prefab's Idle sprite.
    /// </summary>
    [SerializeField]
    private float m_targetBorderX;
    [SerializeField]
    private float m_targetBorderY;


    /// <summary>
    /// Starting count for each problem, drawn in InitGameVariables and read at index m_currentTest.
    /// </summary>
    int[] m_InitialNumbers;
    /// <summary>
    /// Count taken away for each subtraction problem; it stays 0 for addition problems.
    /// </summary>
    int[] m_MinuendNumbers;

    /// <summary>
    /// 存储初始数字的数组
    /// </summary>
    int[] m_AugendNumbers;
    /// <summary>
    /// 存储运算类型的数组
    /// </summary>
    int[] m_CurrentArithmeticsType;

    /// <summary>
    /// 替代数字是什么？
    /// </summary>
    int[] m_AdditionReplaceType;

    /// <summary>
    /// 临时存取生成的测试题的数据,用以更新InitialNumbers的数据
    /// </summary>
    int m_TempInitialNumber;
    /// <summary>
    /// 临时存取生成的测试题的数据,用以更新InitialNumbers的数据
    /// </summary>
    int m_TempMinuendNumber;

    /// <summary>
    /// Target的延迟时间
    /// </summary>
    float m_delayMoveTime;

    /// <summary>
    /// currentLevel为当前的等级
    /// </summary>
    int m_currentLevel;
    /// <summary>
    /// 当前测试题目的进度
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// 当前测试是否为正确
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// 在动画时期，不允许用户进行操作
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// 当激活时，使Num实时更新
    /// </summary>
    bool m_IsRefurbish;
    /// <summary>
    /// 当出现错误的时候激活
    /// </summary>
    bool m_IsError;

    /// <summary>
    /// 题目数量
    /// </summary>
    [SerializeField]
    private int m_maxTest = 7;

    /// <summary>
    /// The serialized prefab slots are replaced by LoadAssetBundle at start, so inspector values
    /// here do not reach the scene.
    /// </summary>
    [SerializeField]
    private GameObject m_FunctionGotPrefab;
    [SerializeField]
    private GameObject m_CutTargetPrefab;
    [SerializeField]
    private GameObject m_InitialTargetPrefab;
    [SerializeField]
    private GameObject m_SecondTargetPrefab;
    [SerializeField]
    private GameObject m_PanelPrefab;
    [SerializeField]
    private GameObject m_TextMeshPrefab;
    [SerializeField]
    private GameObject m_ErrorDotPrefab;
    [SerializeField]
    private GameObject m_SelectTargetPrefab;
    [SerializeField]
    private GameObject m_MachinePrefab;
    [SerializeField]
    private GameObject m_IlluminationPrefab;
    [SerializeField]
    private GameObject m_ShelfPrefab;

    /// <summary>
    /// Holds only the most recently created shelf; every shelf is also collected in m_ShelfIst so
    /// all of them can be moved together.
    /// </summary>
    GameObject m_Shelf;
    GameObject m_Illumination;
    /// <summary>
    /// 表示Machine的物体
    /// </summary>
    GameObject m_Machine, m_Machine_Wheel, m_Machine_Conveyor;
    /// <summary>
    /// 表示SelectTarget的物体
    /// </summary>
    GameObject m_SelectTarget;
    /// <summary>
    /// 表示FunctionGot的物体
    /// </summary>
    GameObject m_FunctionGot;
    /// <summary>
    /// 表示InitialTarget的物体
    /// </summary>
    GameObject m_InitialTarget;
    /// <summary>
    /// 表示SecondTarget的物体
    /// </summary>
    GameObject m_SecondTarget;
    /// <summary>
    /// 表示减法的CutTarget的物体
    /// </summary>
    GameObject m_CutTarget;
    /// <summary>
    /// 表示Panel的物体
    /// </summary>
    GameObject m_Panel, m_PanelText;
    /// <summary>
    /// 表示初始数量的实体
    /// </summary>
    GameObject m_InitialTextMesh;
    /// <summary>
    /// 表示加法和减法标志的实体
    /// </summary>
    GameObject m_OperatorTextMesh;
    /// <summary>
    /// 表示减法减少量的实体
    /// </summary>
    GameObject m_MinuendTextMesh;
    /// <summary>
    /// 表示加法增加量的实体
    /// </summary>
    GameObject m_AugendTextMesh;
    /// <summary>
    /// ErrorDot
    /// </summary>
    GameObject m_ErrorDot;

    /// <summary>
    /// 方程式列表
    /// </summary>
    GameObject m_EquationGroup;

    /// <summary>
    /// Target物体列表
    /// </summary>
    GameObject m_TargetGroup;
    /// <summary>
    /// Target物体列表
    /// </summary>
    GameObject m_CutTargetGroup;
    /// <summary>
    /// SelectTarget物体列表
    /// </summary>
    GameObject m_SelectTargetGroup;
    /// <summary>
    /// 货架物体列表
    /// </summary>
    GameObject m_ShelfGroup;

    /// <summary>
    /// 正确物体的目标点
    /// </summary>
    GameObject m_RightGoalDot;
    /// <summary>
    /// 初始物体目标点
    /// </summary>
    GameObject m_InitialGoalDot;
    /// <summary>
    /// 减法减去物体目标点
    /// </summary>
    GameObject m_MinuendGoalDot;
    /// <summary>
    /// 加法增加量物体目标点
    /// </summary>
    GameObject m_AugendGoalDot;
    /// <summary>
    /// 初始物体标注位置
    /// </summary>
    GameObject m_InitialTextGoalDot;
    /// <summary>
    /// 减法减去量标注位置
    /// </summary>
    GameObject m_MinuendTextGoalDot;
    /// <summary>
    /// 加法增加量标注位置
    /// </summary>
    GameObject m_AugendTextGoalDot;
    /// <summary>
    /// 错误的目标点
    /// </summary>
    GameObject m_ErrorGoalDot;
    /// <summary>
    /// 选择栏位置
    /// </summary>
    GameObject m_SelectTargetGoalDot;

    /// <summary>
    /// Filled from the asset bundle and only used as a source of sprites for the scene's existing
    /// Background object.
    /// </summary>
    [SerializeField]
    private GameObject m_BackGroundPrefab;
    GameObject m_BackGround;
    GameObject m_BackGroundTop;
    #endregion
    #region class member list
    /// <summary>
    /// 选择栏列表
    /// </summary>
    List<GameObject> m_SelectTargetIst = new List<GameObject>(); 
    
    /// <summary>
    /// 初始Target列表
    /// </summary>
    List<GameObject> m_InitialTargetIst = new List<GameObject>();
    /// <summary>
    /// 减法Target列表
    /// </summary>
    List<GameObject> m_MinuendTargetIst = new List<GameObject>();
    /// <summary>
    /// 加法增加量Target列表
    /// </summary>
    List<GameObject> m_AugendTargetIst = new List<GameObject>();

    /// <summary>
    /// 刷新后的数量
    /// </summary>
    List<GameObject> m_SumTargetIst = new List<GameObject>();

    /// <summary>
    /// 测试正确的物体列表
    /// </summary>    
    List<GameObject> m_SelectRightIst = new List<GameObject>();

    /// <summary>
    /// 测试错误的物体列表
    /// </summary>
    List<GameObject> m_ErrorSelectRightIst = new List<GameObject>();

    /// <summary>
    /// 移动后的位置
    /// </summary>
    List<GameObject> m_MoveAfterPosIst = new List<GameObject>();

    /// <summary>
    /// 错误点
    /// </summary>
    List<GameObject> m_ErrorDotIst = new List<GameObject>();

    /// <summary>
    /// 货架列表
    /// </summary>
    List<GameObject> m_ShelfIst = new List<GameObject>();


    /// <summary>
    /// Maps eleven shape names to the indices 0 to 10.
    /// </summary>
    static private Dictionary<string, int> cis = new Dictionary<string, int>
    {
        { "Circle", 0 },
        { "Square", 1 },
        { "Rectangle", 2 },
        { "Triangle", 3 },
        { "Pentagon", 4 },
        { "Hexagon", 5 },
        { "Octagon", 6 },
        { "Decagon", 7 },
        { "Multi_Rectangle", 8 },
        { "NoRectangle", 9 },
        { "Parallelogram",10}
    };
    /// <summary>
    /// Same order as the shape map, keyed by the shape name with a Shelf suffix.
    /// </summary>
    static private Dictionary<string, int> cit = new Dictionary<string, int>
    { 
        { "CircleShelf", 0 },
        { "SquareShelf", 1 },
        { "RectangleShelf", 2 },
        { "TriangleShelf", 3 },
        { "PentagonShelf", 4 },
        { "HexagonShelf", 5 },
        { "OctagonShelf", 6 },
        { "DecagonShelf", 7 },
        { "Multi_RectangleShelf", 8 },
        { "NoRectangleShelf", 9 },
        { "ParallelogramShelf",10 }
    };
    #endregion

    #region Void Start
    /// <summary>
    /// Start.
    /// <para>1---模块知识点展示初始化</para>
    /// <para>2---初始化当前测试的坐标</para>
    /// <para>8---加载资源AssetBundle的当前关卡所对应的游戏素材</para>
    /// <para>9---初始化文本的字体</para>
    /// <para>10---初始化BG</para>
    /// <para>11---初始化游戏中的变量</para>
    /// <para>12---创建当前的Section的UI</para>
    /// </summary>
    void Start()
    {
        //## [Common]
        //1---模块知识点展示初始化
        BuildCommonUI();
        // Must be 0 before BuildSectionUI, because InitPritAndAllDot only looks up its dot objects
        // when m_currentTest is 0.
        m_currentTest = 0;

        //8---加载资源AssetBundle的当前关卡所对应的游戏素材
        LoadAssetBundle();

        //9---初始化文本的字体
        InitAllfont();
        //10---初始化BG
        InitBackGround();

        //11---初始化游戏中的变量
        InitGameVariables();
        //12---创建当前的Section的UI
        BuildSectionUI();
    }

    #endregion


    /// <summary>
    /// Each frame, while the section is not blocked and a slot is hovered or chosen, the panel is
    /// moved to follow that slot.
    /// </summary>
    void Update()
    {
        if (!p_blocked)
        {
            if (m_IsRefurbish)
            {
                RefurbishNumPanel(m_buttonNumber);
            }
        }
    }



    /// <summary>
    /// Refurbish the number panel(while every times you change the selection ,you have to refurbish the number in the panel).
    /// </summary>
    /// <param name="Int">Int.</param>
    void RefurbishNumPanel(int Int)
    {
        // Int is the 1-based slot number taken from the slot's name, so slot "7" reads list index
        // 6; the panel keeps its own height and takes only the slot's x.
        m_Panel.transform.position = new Vector3(m_SelectTargetIst[Int - 1].transform.position.x, m_Panel.transform.position.y, 0);
        m_PanelText.GetComponent<TextMesh>().text = Int.ToString();
    }

    #region override methods
    /// <summary>
    /// Loads the asset bundle.
    /// <para>加载当前关卡所用的预制体和背景</para>
    /// </summary>
    override protected void LoadAssetBundle()
    {

        // These loads have to happen before InitAllfont and InitBackGround, which read the Panel,
        // TextMesh, Illumination, FunctionGot and SelectTarget prefabs.
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerFunctionGot");

        m_CutTargetPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerCutTarget");

        m_InitialTargetPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerInitialTarget");

        m_SecondTargetPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerSecondTarget");

        m_PanelPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerPanel");

        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerTextMesh");

        m_ErrorDotPrefab = p_assetBundle.LoadAsset<GameObject>("ErrorDot");

        m_IlluminationPrefab = p_assetBundle.LoadAsset<GameObject>("Illumination");

        m_MachinePrefab = p_assetBundle.LoadAsset<GameObject>("Machine");

        m_ShelfPrefab = p_assetBundle.LoadAsset<GameObject>("Shelf");

        m_SelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectTarget");

        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_0009");
    }
    #endregion

    #region 初始化方法

    private void InitAllfont()
    {
        // The font is set on the prefabs rather than on instances, so every Panel and TextMesh
        // created later inherits it.
        m_PanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        // A TextMesh renders its glyphs only through its font's material, so the renderer's
        // material is swapped together with the font.
        m_PanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    /// <summary>
    /// Draws all m_maxTest problems at once: the operation type per test, then a starting count
    /// that differs from the previous test's, then the second operand.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        // Arrays are sized by m_maxTest, so m_currentTest must stay below it when indexing them.
        m_InitialNumbers = new int[m_maxTest];
        m_MinuendNumbers = new int[m_maxTest];
        m_AugendNumbers = new int[m_maxTest];
        m_CurrentArithmeticsType = new int[m_maxTest];
        m_AdditionReplaceType = new int[m_maxTest];

        bool LoopFlag = false;
        bool JudgeMentFlag = false;


        for (int CuteMinPrit = 0; CuteMinPrit < m_maxTest; CuteMinPrit++)
        {

            #region 如果是0,1,2则条进去执行减法，如果是3,则有可能会是加法和减法
            // Levels 0 to 2 give subtraction only. Level 3 picks 0 or 1 per test, because
            // Random.Range with ints excludes the upper bound. Any other level only logs and keeps
            // the default 0, so it also gets subtraction.
            if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
            {
                m_CurrentArithmeticsType[CuteMinPrit] = 0;
            }
            else if (m_currentLevel == 3)
            {
                m_CurrentArithmeticsType[CuteMinPrit] = UnityEngine.Random.Range(0, 2);
            }
            else
            {
                Debug.Log("关卡选择超范围");
            }
            #endregion

            #region 如果选择的是加法，那么在它起始的时候，加法分成两个种类，
            if (m_CurrentArithmeticsType[CuteMinPrit] == 1)
            {
                // The replace type is drawn only for addition problems and stays 0 otherwise.
                m_AdditionReplaceType[CuteMinPrit] = UnityEngine.Random.Range(0, 2);
            }
            #endregion

            JudgeMentFlag = true;
            // Redraws until the count differs from the previous test's count, so two problems in a
            // row never start with the same number; the first test is accepted at once.
            while (JudgeMentFlag)
            {
                if (m_CurrentArithmeticsType[CuteMinPrit] == 1)
                {
                    // Addition starts with 1 to 5 items; subtraction starts with 2 to 5 at level 0
                    // and 2 to 10 otherwise, so there is always at least one item to take away.
                    m_TempInitialNumber = UnityEngine.Random.Range(1, 6);
                }
                else if (m_CurrentArithmeticsType[CuteMinPrit] == 0)
                {
                    if (m_currentLevel == 0)
                    {
                        m_TempInitialNumber = UnityEngine.Random.Range(2, 6);
                    }
                    else
                    {
                        m_TempInitialNumber = UnityEngine.Random.Range(2, 11);
                    }
                }

                if (CuteMinPrit == 0)
                {
                    m_InitialNumbers[CuteMinPrit] = m_TempInitialNumber;
                    JudgeMentFlag = false;
                }
                else if (m_InitialNumbers[CuteMinPrit - 1] != m_TempInitialNumber)
                {
                    m_InitialNumbers[CuteMinPrit] = m_TempInitialNumber;
                    JudgeMentFlag = false;
                }

            }

            if (m_CurrentArithmeticsType[CuteMinPrit] == 1)
            {
                // Addition adds 1 to 5 items, so a sum is at most 10.
                m_AugendNumbers[CuteMinPrit] = UnityEngine.Random.Range(1, 6);
            }
            else if (m_CurrentArithmeticsType[CuteMinPrit] == 0)
            {
                // Range(1, start) yields 1 to start − 1, so at least one item always remains. For
                // example, a start of 6 takes away 1 to 5. This keeps SubTargetList and the later
                // move onto the initial targets within bounds.
                m_MinuendNumbers[CuteMinPrit] = UnityEngine.Random.Range(1, m_InitialNumbers[CuteMinPrit]);
            }
        }
    }

    /// <summary>
    /// Copies the prefab's sprite onto the scene object named "Background" and, if the prefab has a
    /// "Top" child, adds an overlay drawn at sorting order 90 above most scene objects.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        float FloatY = 6f;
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
            // The overlay is lowered by half its rendered height from y = 6 relative to the
            // background, which hangs it from that line.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }


    }
    /// <summary>
    /// 初始化BackGround。
    /// </summary>
    private void InitBackGround()
    {
        // The background has to be in place before the status bar and illumination are lined up
        // against y = 6.
        ChangeBackGround(m_BackGroundPrefab);

        float FloatY = 6f;
        // Puts the status bar's top edge at y = 6 by subtracting half its rendered height; the
        // illumination below uses the same rule.
        p_statusBar.transform.position = new Vector3(0, FloatY - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);

        #region Illumination实例化
        m_Illumination = Instantiate(m_IlluminationPrefab);
        m_Illumination.name = "Illumination";
        m_Illumination.transform.localScale = new Vector3(1, 1, 1);
        m_Illumination.transform.position = new Vector3(0, FloatY - (m_Illumination.GetComponent<SpriteRenderer>().bounds.extents).y, 0);
        #endregion

        #region FunctionGot实例化
        // FunctionGot is created once here and is not destroyed by ClearALLTarget. Its child dots
        // therefore persist across tests and are only repositioned for each problem.
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;
        #endregion

        m_targetBorderX = 0.6f;
        // Row height of the slots, taken from the Idle sprite's rendered height; it is also used
        // to offset the slots and the panel above the conveyor.
        m_targetBorderY = m_SelectTargetPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.y;

    }
    /// <summary>
    /// Positions every goal dot for the current problem. It needs m_Machine_Conveyor, so
    /// InitMachine must run first.
    /// </summary>
    private void InitPritAndAllDot()
    {
        // The dots are looked up only on the first test; later tests reuse the cached references
        // because FunctionGot outlives each problem.
        if (m_currentTest == 0)
        {
            m_SelectTargetGoalDot = m_FunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
            m_ErrorGoalDot = m_FunctionGot.transform.Find("ErrorGoalDot").gameObject;
            m_RightGoalDot = m_FunctionGot.transform.Find("RightGoalDot").gameObject;
            m_InitialGoalDot = m_FunctionGot.transform.Find("InitialGoalDot").gameObject;
            m_AugendGoalDot = m_FunctionGot.transform.Find("AugendGoalDot").gameObject;
            m_MinuendGoalDot = m_FunctionGot.transform.Find("MinuendGoalDot").gameObject;
            m_InitialTextGoalDot = m_FunctionGot.transform.Find("InitialTextGoalDot").gameObject;
            m_AugendTextGoalDot = m_FunctionGot.transform.Find("AugendTextGoalDot").gameObject;
            m_MinuendTextGoalDot = m_FunctionGot.transform.Find("MinuendTextGoalDot").gameObject;
        }
        // Horizontal spacing of the target rows: 0.6 / 0.7 ≈ 0.857 with the default border.
        float m_TargetDis = m_targetBorderX / 0.7f;


        // With 20 slots and an extra gap after slots 5, 10 and 15, the row covers 23 widths of
        // 0.6. The first slot is therefore placed at −23 × 0.6 / 2 = −6.9, resting half a slot
        // height above the conveyor.
        m_SelectTargetGoalDot.transform.position = new Vector3(-m_targetBorderX * 23 / 2, m_Machine_Conveyor.transform.position.y + m_targetBorderY / 2, 0f);


        m_RightGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, m_SelectTargetGoalDot.transform.position.y, m_SelectTargetGoalDot.transform.position.z);

        // With m_ARowNumber 5, the first block starts at −(0.857 × 4) − (0.857 + 1.3) ≈ −5.59, so
        // its fifth item ends at −2.16. The second block starts at +2.16, which mirrors the two
        // blocks around x = 0, where the operator sign sits.
        m_InitialGoalDot.transform.position = new Vector3(-m_TargetDis * (m_ARowNumber - 1) - (m_TargetDis + 1.3f),0, 0);
        m_AugendGoalDot.transform.position = new Vector3((m_TargetDis + 1.3f), 0, 0);
        m_MinuendGoalDot.transform.position = new Vector3((m_TargetDis + 1.3f), 0, 0);


        // Label positions fall midway along each block: ±(0.857 + 0.3 + 3.43 / 2) ≈ ±2.87.
        m_InitialTextGoalDot.transform.position = new Vector3(-(m_TargetDis + 0.3f + (m_TargetDis * (m_ARowNumber - 1)) / 2), 0, 0);
        m_AugendTextGoalDot.transform.position = new Vector3((m_TargetDis + 0.3f + (m_TargetDis * (m_ARowNumber - 1)) / 2), 0, 0);
        m_MinuendTextGoalDot.transform.position = new Vector3((m_TargetDis + 0.3f + (m_TargetDis * (m_ARowNumber - 1)) / 2), 0, 0);

    }
    /// <summary>
    /// Builds the section UI.
    /// </summary>
    override protected void BuildSectionUI()
    {
        #region Machine实例化
        InitMachine();
        #endregion

        #region player皮肤更改

        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // The player stays hidden, standing on the conveyor at x = −7.5, until Finish shows it.
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        p_player.transform.position = new Vector3(-7.5f, m_Machine_Conveyor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
        #endregion



        #region dotAndPrit初始化

        InitPritAndAllDot();
        #endregion

        #region 游戏物体组初始化
        InitGroup();
        #endregion

        #region InitInitialTarget和MinuendTarget实例化

        // Only types 0 and 1 are produced by InitGameVariables, so exactly one of these branches
        // runs.
        if (m_CurrentArithmeticsType[m_currentTest] == 0)
        {
            MinuInvoke();
        }
        else if (m_CurrentArithmeticsType[m_currentTest] == 1)
        {
            AugInvoke();
        }

        #endregion

        #region InitSelectTarget实例化
        InitSelectTarget();
        #endregion


        #region InitPanel
        InitPanel();
        // InitPanel already hides the panel; it stays hidden until a slot is hovered or chosen.
        m_Panel.SetActive(false);
        #endregion

        #region ErrorDot初始化
        InitErrorDot();
        #endregion

    }

    /// <summary>
    /// 加法调用
    /// </summary>
    void AugInvoke()
    {
        // Spawns both addends as shelved blocks, puts "+" at x = 0, and merges both lists into
        // m_SumTargetIst, the set of items whose count is the right answer.
        InitTarget(m_InitialTargetPrefab, m_InitialNumbers[m_currentTest], m_InitialGoalDot, m_InitialTargetIst);
        InitTarget(m_SecondTargetPrefab, m_AugendNumbers[m_currentTest], m_AugendGoalDot, m_AugendTargetIst);
        InitTargetText(ref m_OperatorTextMesh, new Vector3(0, m_AugendTextGoalDot.transform.position.y + m_TextOffset, 0), "+");

        SumTargetList(m_SumTargetIst, m_InitialTargetIst, m_AugendTargetIst);
    }
    /// <summary>
    /// 减法调用
    /// </summary>
    void MinuInvoke()
    {

        // Spawns the starting items and the items to take away, then copies the starting list and
        // drops its first m_MinuendNumbers entries. For example, 7 − 3 leaves initial items 3 to 6
        // (4 items), which is the count checked against the chosen slot. The removed items 0 to 2
        // are the ones the cut targets later fly onto.
        InitTarget(m_InitialTargetPrefab, m_InitialNumbers[m_currentTest], m_InitialGoalDot, m_InitialTargetIst);
        InitCutTarget();
        InitTargetText(ref m_OperatorTextMesh, new Vector3(0, m_AugendTextGoalDot.transform.position.y + m_TextOffset, 0), "-");

        SumTargetList(m_SumTargetIst, m_InitialTargetIst);
        SubTargetList(m_SumTargetIst, m_MinuendNumbers[m_currentTest]);
    }

    /// <summary>
    /// 初始化游戏场景中用到的物体列表
    /// </summary>
    void InitGroup()
    {

        // Containers for each problem's objects, all at the origin so a child's local and world
        // positions coincide. ClearALLTarget destroys them, which removes their children with
        // them.
        m_EquationGroup = new GameObject("EquationGroup");
        m_EquationGroup.transform.position = Vector3.zero;

        m_TargetGroup = new GameObject("TargetGroup");
        m_TargetGroup.transform.position = Vector3.zero;

        m_CutTargetGroup = new GameObject("CutTargetGroup");
        m_CutTargetGroup.transform.position = Vector3.zero;

        // The name "PritGroup" is how MouseActions recognises a selection slot, so it must stay in
        // step with those string checks.
        m_SelectTargetGroup = new GameObject("PritGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;

        m_ShelfGroup = new GameObject("ShelfGroup");
        m_ShelfGroup.transform.position = Vector3.zero;
    }

    /// <summary>
    /// machine初始化
    /// </summary>
    void InitMachine()
    {
        m_Machine = Instantiate(m_MachinePrefab);
        m_Machine.name = "Machine";
        m_Machine_Wheel = m_Machine.transform.Find("Wheel").gameObject;
        m_Machine_Conveyor = m_Machine.transform.Find("Conveyor").gameObject;

        // Lifts the machine so its origin sits half a wheel height above y = −6.
        m_Machine.transform.position = new Vector3(0, -6 + m_Machine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
    }

    /// <summary>
    /// Inits the error dot.
    /// </summary>
    void InitErrorDot()
    {
        m_ErrorDot = Instantiate(m_ErrorDotPrefab);
        m_ErrorDot.transform.position = Vector3.zero;
        // Every error dot is stacked at the prefab origin and then spread into one row 0.6 apart.
        foreach (Transform trans in m_ErrorDot.transform)
        {
            trans.localPosition = Vector3.zero;
            m_ErrorDotIst.Add(trans.gameObject);
        }
        ArrangeTarget(m_ErrorDotIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
    }



    /// <summary>
    /// 初始Target
    /// </summary>
    void InitTarget(GameObject ProduceTarget, int ProduceNum, GameObject ProducePosition, List<GameObject> Ist)
    {
        // Creates ProduceNum items at the goal dot, each with its own shelf 0.35 below it, then
        // lays them out in rows of m_ARowNumber. A count of 0 leaves the list empty, and
        // ArrangeTarget then logs an error.
        for (int i = 0; i < ProduceNum; i++)
        {
            m_InitialTarget = Instantiate(ProduceTarget);
            m_InitialTarget.name = "CubeTarget";
            m_InitialTarget.transform.parent = m_TargetGroup.transform;
            m_InitialTarget.transform.position = ProducePosition.transform.position;

            Ist.Add(m_InitialTarget);


            #region 货架生成
            m_Shelf = Instantiate(m_ShelfPrefab);
            // The shelf starts as a child so it is placed with its item; ClickInvoke later
            // reparents it to ShelfGroup so it stays put when the item flies off.
            m_Shelf.transform.parent = m_InitialTarget.transform;
            m_Shelf.transform.localPosition = new Vector3(0f, -0.35f, 0f);
            m_ShelfIst.Add(m_Shelf);
            #endregion
        }
        // Uses a column spacing of about 0.857 and a row spacing of 1, with rows stacking upward:
        // 7 items give a row of 5 and a second row of 2 above the first item.
        ArrangeTarget(Ist, m_targetBorderX / 0.7f, 1f, ArrangeType.MoreRowFixedNumHorizontal,Ist.Count, m_ARowNumber);
    }

    /// <summary>
    /// CutTarget初始化。
    /// </summary>
    void InitCutTarget()
    {
        #region MinuendTarget初始化        
        // Spawns one shelved cut target per item to take away, all at the subtraction goal dot, in
        // the same row layout as the starting items.
        for (int i = 0; i < m_MinuendNumbers[m_currentTest]; i++)
        {
            m_CutTarget = Instantiate(m_CutTargetPrefab);
            m_CutTarget.name = "CutTarget";
            m_CutTarget.transform.parent = m_CutTargetGroup.transform;
            m_CutTarget.transform.position = m_MinuendGoalDot.transform.position;

            #region 货架生成
            m_Shelf = Instantiate(m_ShelfPrefab);
            m_Shelf.transform.parent = m_CutTarget.transform;
            m_Shelf.transform.localPosition = new Vector3(0f, -0.35f, 0f);
            m_ShelfIst.Add(m_Shelf);
            #endregion

            m_MinuendTargetIst.Add(m_CutTarget);
        }

        ArrangeTarget(m_MinuendTargetIst, m_targetBorderX / 0.7f, 1f, ArrangeType.MoreRowFixedNumHorizontal, m_MinuendTargetIst.Count, m_ARowNumber);

        #endregion
    }

    /// <summary>
    /// 初始化Pritchards
    /// </summary>
    void InitSelectTarget()
    {
        // Creates m_MaxPritNumber slots named "1" upward; MouseActions parses these names as the
        // chosen answer, so they must stay plain integers.
        for (int j = 0; j < m_MaxPritNumber; j++)
        {
            m_SelectTarget = Instantiate(m_SelectTargetPrefab);
            m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
            m_SelectTarget.transform.localPosition = m_SelectTargetGoalDot.transform.position;
            m_SelectTarget.name = (j + 1).ToString();
            // True for j = 5, 10 and 15. The previous slot (slots "5", "10" and "15") gets a
            // collider twice as wide, shifted right by 0.32, so it also covers the group gap that
            // GroupArrangeTarget adds after it.
            if (j == (j / 5) * 5 && j > 1)
            {
                m_SelectTargetIst[j - 1].GetComponent<BoxCollider2D>().size = new Vector2(m_targetBorderX * 2, m_targetBorderY);
                m_SelectTargetIst[j - 1].GetComponent<BoxCollider2D>().offset = new Vector2(m_targetBorderX / 2 + 0.02f, 0);
            }

            m_SelectTarget.AddComponent<OnMouseAction>();
            m_SelectTargetIst.Add(m_SelectTarget);
        }
        // Spaces the slots 0.6 apart with an extra 0.6 gap after every fifth slot.
        GroupArrangeTarget(m_SelectTargetIst, m_targetBorderX, m_ARowNumber, m_targetBorderX);
    }

    /// <summary>
    /// 初始化Panel
    /// </summary>
    void InitPanel()
    {
        m_Panel = Instantiate(m_PanelPrefab);
        m_Panel.transform.name = "NumberPanel";
        // Starts above the first slot, 0.2 clear of the slot's top edge; RefurbishNumPanel then
        // changes only its x.
        m_Panel.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.2f, 0);
        m_Panel.SetActive(false);


        m_PanelText = m_Panel.transform.Find("Text").gameObject;
        m_PanelText.GetComponent<TextMesh>().text = "0";
    }

    /// <summary>
    /// 初始化Target文本
    /// </summary>
    void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string Content)
    {
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_EquationGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = Content;

    }

    #endregion


    #region Target Arrange循环模式

    #region 组排布
    /// <summary>
    /// 将Target分组然后分布
    /// </summary>
    /// <param name="Ist">Ist是列表</param>
    /// <param name="ObjdistanceX">ObjdistanceX是单个坐标之间的距离</param>
    /// <param name="SeveralGroup">SeveralGroup是每组的数</param>
    /// <param name="GroupObjdistanceX">GroupObjdistanceX是每两两组之间的间距</param>
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Chains each item one spacing to the right of the previous one and adds GroupObjdistanceX
        // before every SeveralGroup-th index. With spacing 0.6 and a group size of 5, index 5 ends
        // up 3.6 right of index 0 instead of 3.0. Index 0 keeps its position and anchors the row.
        if (Ist.Count > 0)
        {
            for (int j = 1; j < Ist.Count; j++)
            {
                // The j > 1 test never excludes a multiple of SeveralGroup unless SeveralGroup is
                // 1, in which case index 1 gets no extra gap.
                if (j == (j / SeveralGroup) * SeveralGroup && j > 1)
                {
                    Ist[j].transform.position = Ist[j - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1, 0, 0);
                }
                else
                {
                    Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                }
            }

        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    #endregion 组排布

    #region ArrangeTarget排布

    /// <summary>
    /// 将Target按照MoreRowFixedNumVertical、MoreRowFixedNumHorizontal、两种模式排布
    /// </summary>
    /// <param name="Ist">Ist是列表</param>
    /// <param name="ObjdistanceX">ObjdistanceX是单个坐标之间的距离</param>
    /// <param name="ObjdistanceY">ObjdistanceY是单个坐标之间的距离</param>
    /// <param name="arrangeType">排列模式</param>
    /// <param name="Sum">排列物体个数</param>
    /// <param name="Num">单行排列个数</param>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType,int Sum,int Num)
    {
        // Each pass starts a new row (or column) Num items after the previous start, offset from
        // that start, then re-chains every later item along the row. Later passes overwrite the
        // tail written by earlier ones. For 7 items and Num 5: pass 0 lines up all 7, then pass 1
        // lifts item 5 above item 0 and chains item 6 after it. Num must be non-zero, because it
        // is used as a divisor.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    // Number of rows is the count divided by Num, rounded up: 7 items with Num 5
                    // gives 2.
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : (Ist.Count / Num + 1)); i++)
                    {
                        if (i * Num!=0)
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        for (int j = 1 + i*Num ; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0,1,0);
                        }


                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : (Ist.Count / Num + 1)); i++)
                    {
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        for (int j = 1 + i*Num; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }


    /// <summary>
    /// Single-line layout chained from the first item's current position, with each item one
    /// spacing to the right (or up) of the previous one.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    #endregion ArrangeTarget排布

    #region CentreArrangeTarget居中排布
    /// <summary>
    /// Spreads items symmetrically around their current positions by shifting each one outward,
    /// either at once or by a 1 s linear iTween. A single item is left where it is.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        #region 居中排布模式
        #region 逻辑说明
        /*
         * 先区分奇偶性，然后进行排布。
         * 因为据中点原因，需要先排前半部分，然后在排后半部分
         * 如果集合的个数为奇数，那么就像1,3,5分别移动Objdistance距离
         * 如果集合的个数为偶数，那么就要按照2,4分为两组分别向左移动Objdistance/2,然后按照1,3分为两组分别向右移动Objdistance/2；
         *                                                          然后按照0,2两两分为两组，分别向左移动，增加Objdistance
         */
        #endregion
        #endregion
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                #region 水平居中排布
                case ArrangeType.CentreArrangeHorizontal:
                    if (Ist.Count==1)
                    {
                        return;
                    }

                    // Even count: the two middle items move outward by d/2 and each further item
                    // moves by one more d. With 4 items and d = 1, index 1 moves −0.5, index 0
                    // −1.5, index 2 +0.5 and index 3 +1.5. Shifts are relative to where each item
                    // already is, so evenly spaced output needs the items to start at one point.
                    if (Ist.Count % 2 == 0)
                    {
                        float m_Constant = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - m_Constant, "time", 1f, "easeType", iTween.EaseType.linear));                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - m_Constant, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                m_Constant = m_Constant + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - m_Constant, "easeType", iTween.EaseType.linear, "time", 1f));                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - m_Constant, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                m_Constant = m_Constant + Objdistance;
                            }
                        }

                        float m_Constant2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + m_Constant2, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + m_Constant2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                m_Constant2 = m_Constant2 + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + m_Constant2, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + m_Constant2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                m_Constant2 = m_Constant2 + Objdistance;
                            }
                        }
                    }
                    else
                    {
                        // Odd count: the middle item stays and the others move out by d, 2d and so
                        // on. In the tween branch the new x is measured from this manager's own x,
                        // not from the item's.
                        float m_Constant = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x - m_Constant, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - m_Constant, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            m_Constant = m_Constant + Objdistance;
                        }

                        float m_Constant2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x + m_Constant2, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + m_Constant2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            m_Constant2 = m_Constant2 + Objdistance;
                        }
                    }
                    break;
                #endregion
                #region 垂直居中排布

                case ArrangeType.CentreArrangeVertical:

                    if (Ist.Count == 1)
                    {
                        return;
                    }

                    // Same scheme as the horizontal case, applied to y instead of x.
                    if (Ist.Count % 2 == 0)
                    {
                        float m_Constant = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - m_Constant, "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - m_Constant, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                m_Constant = m_Constant + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - m_Constant, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - m_Constant, Ist[i].transform.position.z);
                                }
                                m_Constant = m_Constant + Objdistance;
                            }
                        }

                        float m_Constant2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + m_Constant2, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + m_Constant2, Ist[Ist.Count / 2].transform.position.z);
                                }
                                m_Constant2 = m_Constant2 + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + m_Constant2, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + m_Constant2, Ist[i].transform.position.z);
                                }
                                m_Constant2 = m_Constant2 + Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float m_Constant = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y - m_Constant, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - m_Constant, Ist[i].transform.position.z);
                            }
                            m_Constant = m_Constant + Objdistance;
                        }

                        float m_Constant2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y + m_Constant2, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + m_Constant2, Ist[i].transform.position.z);
                            }
                            m_Constant2 = m_Constant2 + Objdistance;
                        }
                    }

                    break;
                default:
                    break;
                #endregion
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    #endregion CentreArrangeTarget居中排布
    #endregion 列表排布模式

    #region 处理逻辑
    #region 方法
    /// <summary>
    /// 适用于都是Target的集合
    /// </summary>
    /// <param name="MainIst"></param>
    /// <param name="FristTargetIst"></param>
    /// <param name="SecondTargetIst"></param>
    void SumTargetList(List<GameObject> MainIst, List<GameObject> FristTargetIst, List<GameObject> SecondTargetIst)
    {

        // Builds the answer order as full rows of the first list, then full rows of the second,
        // then the leftover items of the first, then those of the second. For 5 + 3 this gives f0
        // to f4 then s0 to s2. For 7 and 3 it gives f0 to f4, f5, f6, s0 to s2. Only lists of 5 or
        // more are split, while the split point uses m_ARowNumber.
        if (FristTargetIst.Count >= 5)
        {
            for (int i = 0; i < FristTargetIst.Count - FristTargetIst.Count % m_ARowNumber; i++)
            {
                MainIst.Add(FristTargetIst[i]);
            }
        }
        if (SecondTargetIst.Count >= 5)
        {
            for (int i = 0; i < SecondTargetIst.Count - SecondTargetIst.Count % m_ARowNumber; i++)
            {
                MainIst.Add(SecondTargetIst[i]);
            }
        }

        if (FristTargetIst.Count >= 5)
        {
            for (int i = FristTargetIst.Count - FristTargetIst.Count % m_ARowNumber; i < FristTargetIst.Count; i++)
            {
                MainIst.Add(FristTargetIst[i]);
            }
        }
        else
        {
            for (int i = 0; i < FristTargetIst.Count; i++)
            {
                MainIst.Add(FristTargetIst[i]);
            }
        }
        if (SecondTargetIst.Count >= 5)
        {
            for (int i = SecondTargetIst.Count - SecondTargetIst.Count % m_ARowNumber; i < SecondTargetIst.Count; i++)
            {
                MainIst.Add(SecondTargetIst[i]);
            }
        }
        else
        {
            for (int i = 0; i < SecondTargetIst.Count; i++)
            {
                MainIst.Add(SecondTargetIst[i]);
            }
        }
    }
    /// <summary>
    /// 适用于条件集合,有且仅有一个集合
    /// </summary>
    /// <param name="MainIst"></param>
    /// <param name="TargetIst"></param>
    void SumTargetList(List<GameObject> MainIst, List<GameObject> TargetIst)
    {
        // Appends the items in order without clearing MainIst, so the list must be cleared between
        // problems, as ClearALLTarget does.
        for (int i = 0; i < TargetIst.Count; i++)
        {
            MainIst.Add(TargetIst[i]);
        }
    }

    /// <summary>
    /// 从列表中减去指定的几个Target
    /// </summary>
    /// <param name="TargetIst">Target list.</param>
    /// <param name="SubtractNum">Number of subtract.</param>
    void SubTargetList(List<GameObject> TargetIst, int SubtractNum)
    {
        // Removes from the front, so the first SubtractNum items leave the answer. SubtractNum
        // must not exceed the list's count, which InitGameVariables guarantees by drawing it below
        // the starting count.
        for (int i = 0; i < SubtractNum; i++)
        {
            TargetIst.RemoveAt(0);
        }
    }
    #endregion 方法
    #endregion 处理逻辑

    #region Editor Completed

    /// <summary>
    /// Rebuilds the same problem, because m_currentTest is not changed; ignored while an answer is
    /// animating.
    /// </summary>
    void RedoCurrentTest()
    {
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    /// <summary>
    /// Input pipeline. Animation and blocked guards come first, then redo, then status-bar children
    /// are dropped. Any other sender is remembered as m_buttonName, and the event then goes either
    /// to the tablet handler or to the hover/click handling below.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }

        // The base handler runs before the p_blocked check, so it still sees events that this
        // class then ignores.
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // The confirm button is not stored, so on tablets m_buttonName still names the last slot
        // touched when confirm is pressed.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }


        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
            return;
        }

        switch (eventString)
        {
            case "enter":
                // Hover highlights slots 1 to n, where n is parsed from the slot's name, and shows
                // the panel, which Update then keeps over that slot.
                if (m_buttonName.transform.parent.name == "PritGroup")
                {
                    m_buttonNumber = int.Parse(m_buttonName.name);
                    m_IsRefurbish = true;
                    m_Panel.SetActive(true);

                    for (int i = 0; i < m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                    }

                }

                break;
            case "exit":
                if (m_buttonName.transform.parent.name == "PritGroup")
                {
                    m_IsRefurbish = false;
                    m_Panel.SetActive(false);
                    // Exit clears the highlight using the exited slot's own number.
                    for (int i = 0; i < int.Parse(m_buttonName.name); i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
                    }
                }

                break;
            // A click commits the answer. The panel fades to transparent, slots past the choice
            // are hidden, and the animation starts. Correctness is fixed now: for 7 − 3,
            // m_SumTargetIst holds 4 items, so only slot "4" counts as correct.
            case "down":
                if (m_buttonName.transform.parent.name == "PritGroup")
                {
                    m_buttonNumber = int.Parse(m_buttonName.name);
                    m_IsRefurbish = true;
                    m_Panel.SetActive(true);
                    iTween.ColorTo(m_Panel, iTween.Hash("a", 0, "time", 0.5f));
                    for (int i = 0; i < m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                    }
                    HideUnnecessaryTarget();
                    ClickInvoke();
                    m_currentTestIsCorrect = m_SumTargetIst.Count == m_buttonNumber;
                }

                break;
        }
    }

    /// <summary>
    /// Tablet flow. Touching a slot first resets every highlight and then marks slots 1 to n and
    /// enables confirm, so touching a smaller slot after a larger one clears the extra highlights.
    /// Confirm then commits m_buttonNumber just as a desktop click does.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                if (m_buttonName.transform.parent.name == "PritGroup")
                {
                    m_IsRefurbish = false;
                    m_Panel.SetActive(false);
                    for (int i = 0; i < m_SelectTargetIst.Count; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
                    }
                    m_buttonNumber = int.Parse(m_buttonName.name);
                    m_IsRefurbish = true;
                    m_Panel.SetActive(true);

                    for (int i = 0; i < m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                    }
                    ChangeiOSConfirmButton(true);
                }
                break;
            case "down":
                if (sender == p_iOSConfirmButton)
                {
                    // Input is locked before the animation starts; HideUnnecessaryTarget also sets
                    // this flag.
                    m_duringAnimation = true;
                    m_IsRefurbish = true;
                    m_Panel.SetActive(true);
                    iTween.ColorTo(m_Panel, iTween.Hash("a", 0, "time", 0.5f));
                    for (int i = 0; i < m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                    }
                    HideUnnecessaryTarget();
                    ClickInvoke();
                    m_currentTestIsCorrect = m_SumTargetIst.Count == m_buttonNumber;
                    ChangeiOSConfirmButton(false);
                }
                break;
        }
    }

    /// <summary>
    /// Reparents every shelf to ShelfGroup so the shelves stay where they are while their items
    /// move, then starts the branch for the problem's operation.
    /// </summary>
    void ClickInvoke()
    {
        for (int i = 0; i < m_ShelfIst.Count; i++)
        {

            m_ShelfIst[i].transform.parent = m_ShelfGroup.transform;
        }
        if (m_CurrentArithmeticsType[m_currentTest] == 1)
        {
            ClickAddtionEventInvoke();
        }
        else if (m_CurrentArithmeticsType[m_currentTest] == 0)
        {
            ClickSubtractionEventInvoke();
        }
    }
    /// <summary>
    /// Splits the answer items into those that fit the chosen count and the leftovers. The fitting
    /// items are paired index by index with each slot's "Dot" child as their destination. The error
    /// dot is placed one slot width past the filled slots and half a slot height lower. Example: 4
    /// items and a choice of 2 give items 0 and 1 to slots 1 and 2, leave items 2 and 3 as
    /// leftovers, and put the error dot at −6.9 + 3 × 0.6 = −5.1.
    /// </summary>
    void HideUnnecessaryTarget()
    {
        m_duringAnimation = true;
        // Slots past the choice are deactivated, so a choice larger than the answer leaves some
        // visible slots empty.
        for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++)
        {
            m_SelectTargetIst[i].SetActive(false);
        }
        if (m_buttonNumber < m_SumTargetIst.Count)
        {
            for (int i = 0; i < m_buttonNumber; i++)
            {
                m_SelectRightIst.Add(m_SumTargetIst[i]);
                m_MoveAfterPosIst.Add(m_SelectTargetIst[i].transform.Find("Dot").gameObject);
            }
            for (int i = m_buttonNumber; i < m_SumTargetIst.Count; i++)
            {
                m_ErrorSelectRightIst.Add(m_SumTargetIst[i]);
            }
            m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SelectRightIst.Count + 1) * m_targetBorderX, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2f, 0);
        }
        else
        {
            for (int i = 0; i < m_SumTargetIst.Count; i++)
            {
                m_SelectRightIst.Add(m_SumTargetIst[i]);
                m_MoveAfterPosIst.Add(m_SelectTargetIst[i].transform.Find("Dot").gameObject);
            }
            m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SumTargetIst.Count + 1) * m_targetBorderX, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2f, 0);
        }
    }

    /// <summary>
    /// Addition has no take-away step: the equation fades and the answer items start moving 1.5 s
    /// later.
    /// </summary>
    void ClickAddtionEventInvoke()
    {
        iTween.ColorTo(m_EquationGroup, iTween.Hash("a", 0, "time", 0.5f));
        Invoke("InvokeClickAndStartAI", 1.5f);
    }

    void ClickSubtractionEventInvoke()
    {
        iTween.ColorTo(m_EquationGroup, iTween.Hash("a", 0, "time", 0.5f));
        // Subtraction waits 1.5 s for the equation to fade, then lets the cut targets meet the
        // items they remove.
        StartCoroutine(MoveCutTargetList(m_MinuendTargetIst, m_InitialTargetIst, 1.5f));

    }

    /// <summary>
    /// Sends cut target i onto the position of starting item i, five at a time. m_delayMoveTime
    /// accumulates: the first batch waits 0.5 s and each later batch waits 2 s more, so 7 items
    /// give delays of 0.5 for items 0 to 4 and 2.5 for items 5 and 6. Each arrival calls
    /// DelayCutTargetRise on this manager with its index.
    /// </summary>
    IEnumerator MoveCutTargetList(List<GameObject> Ist, List<GameObject> targetIst, float DelayTime)
    {
        yield return new WaitForSeconds(DelayTime);

        // Count / 5 + 1 batches; when the count is a multiple of 5, the last batch moves nothing.
        for (int IstNum = 0; IstNum < Ist.Count / 5 + 1; IstNum++)
        {
            if (IstNum == 0)
            {
                m_delayMoveTime += 0.5f;
            }
            else
            {
                m_delayMoveTime += 2f;
            }

            for (int i = 0; i < 5; i++)
            {
                if (IstNum * 5 + i < Ist.Count)
                {
                    iTween.MoveTo(Ist[IstNum * 5 + i], iTween.Hash("position", targetIst[IstNum * 5 + i].transform.position, "time", 0.5f, "delay", m_delayMoveTime, "easetype", iTween.EaseType.linear, "oncomplete", "DelayCutTargetRise", "oncompleteparams", IstNum * 5 + i,"oncompletetarget",gameObject));
                }
            }
        }
    }
    /// <summary>
    /// Pops the balloon in by scaling it up from 1 to its set scale. The starting item's sprite is
    /// raised to sorting order 10, and both items float to y = 6.5 after 1.2 s. The last index
    /// belongs to the last batch, so its rise is the one that triggers InvokeClickAndStartAI.
    /// </summary>
    void DelayCutTargetRise(int ObjNumber)
    {
        m_MinuendTargetIst[ObjNumber].transform.Find("Balloon").gameObject.SetActive(true);
        iTween.ScaleFrom(m_MinuendTargetIst[ObjNumber].transform.Find("Balloon").gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 1, "easetype", iTween.EaseType.easeInOutBack));

        m_InitialTargetIst[ObjNumber].transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder = 10;
        if (ObjNumber == m_MinuendTargetIst.Count - 1)
        {
            iTween.MoveTo(m_InitialTargetIst[ObjNumber], iTween.Hash("y", 6.5f, "time", 0.8f, "delay", 1.2f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_MinuendTargetIst[ObjNumber], iTween.Hash("y", 6.5f, "time", 0.8f, "delay", 1.2f, "easetype", iTween.EaseType.linear,"oncomplete", "InvokeClickAndStartAI", "oncompletetarget", gameObject));
        }
        else
        {
            iTween.MoveTo(m_InitialTargetIst[ObjNumber], iTween.Hash("y", 6.5f, "time", 0.8f, "delay", 1.2f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_MinuendTargetIst[ObjNumber], iTween.Hash("y", 6.5f, "time", 0.8f, "delay", 1.2f, "easetype", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// After 0.5 s, moves each item to the goal's height. Horizontally, each item shifts right by i
    /// × 0.6 from its own current x rather than going to the goal's x.
    /// </summary>
    IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to, bool Vertical)
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Ist.Count; i++)
        {
            if (Vertical)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x, "y", to.transform.position.y + i * m_targetBorderY, "time", 1));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + i * m_targetBorderX, "y", to.transform.position.y, "time", 1));
            }
        }
    }

    /// <summary>
    /// Flies the fitting answer items onto their slot dots in batches of five, with the delay
    /// growing 0.5 s per batch, shrinking each item's "Target" sprite to half size on the way. Only
    /// the last item's arrival calls JudgeResult, so the judgment waits until all items have
    /// landed.
    /// </summary>
    IEnumerator ClickAndStartAI(List<GameObject> Ist, List<GameObject> targetIst, float DelayTime)
    {
        yield return new WaitForSeconds(DelayTime);
        for (int IstNum = 0; IstNum < Ist.Count / 5 + 1; IstNum++)
        {
            if (IstNum == 0)
            {
                m_delayMoveTime += 0.5f;
            }
            else
            {
                m_delayMoveTime += 0.5f;
            }
            for (int i = 0; i < 5; i++)
            {
                if (IstNum * 5 + i < Ist.Count)
                {
                    if (IstNum * 5 + i == Ist.Count - 1)
                    {
                        iTween.MoveTo(Ist[IstNum * 5 + i], iTween.Hash("position", targetIst[IstNum * 5 + i].transform.position, "time", 1, "delay", m_delayMoveTime, "easetype", iTween.EaseType.linear,"oncomplete", "JudgeResult", "oncompletetarget", gameObject));
                        iTween.ScaleTo(Ist[IstNum * 5 + i].transform.Find("Target").gameObject, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 0.5f), "time", 1, "delay", m_delayMoveTime, "easetype", iTween.EaseType.easeInBack));
                    }
                    else
                    {
                        iTween.MoveTo(Ist[IstNum * 5 + i], iTween.Hash("position", targetIst[IstNum * 5 + i].transform.position, "time", 1, "delay", m_delayMoveTime, "easetype", iTween.EaseType.linear));
                        iTween.ScaleTo(Ist[IstNum * 5 + i].transform.Find("Target").gameObject, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 0.5f), "time", 1, "delay", m_delayMoveTime, "easetype", iTween.EaseType.easeInBack));
                    }
                }
            }
        }
    }
    /// <summary>
    /// Resets the shared delay left over from the cut animation and drops the shelves to sorting
    /// order 2. A choice of 0 skips the flight and goes straight to the finish marked as an error.
    /// </summary>
    void InvokeClickAndStartAI()
    {
        m_delayMoveTime = 0;
        for (int i = 0; i < m_ShelfIst.Count; i++)
        {
            m_ShelfIst[i].transform.parent = m_ShelfGroup.transform;
            m_ShelfIst[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
        }
        if (m_buttonNumber == 0)
        {
            m_IsError = true;
            Invoke("InvokeFinish", 0.5f);
        }
        else
        {
            StartCoroutine(ClickAndStartAI(m_SelectRightIst, m_MoveAfterPosIst, 0));
        }

    }

    /// <summary>
    /// Too few slots leaves leftovers, so the error flag is set before the conveyor runs. An exact
    /// count runs the conveyor cleanly. Too many skips the conveyor, and the result is shown with
    /// the empty slots still visible.
    /// </summary>
    void JudgeResult()
    {
        if (m_buttonNumber < m_SumTargetIst.Count)
        {
            m_IsError = true;
            Invoke("MoveMachine", 0.5f);
        }
        else if (m_buttonNumber == m_SumTargetIst.Count)
        {
            Invoke("MoveMachine", 0.5f);
        }
        else if (m_buttonNumber > m_SumTargetIst.Count)
        {
            InvokeFinish();
        }
    }

    void MoveMachine()
    {
        // The conveyor, the placed items and the whole slot group slide 16 units right at speed 4,
        // about 4 s. Leftover items are not moved and stay behind. Only the slot group's tween
        // calls InvokeFinish.
        iTween.MoveBy(m_Machine_Conveyor, iTween.Hash("x", 16, "speed", 4, "easetype", iTween.EaseType.linear));
        for (int i = 0; i < m_SelectRightIst.Count; i++)
        {
            iTween.MoveBy(m_SelectRightIst[i], iTween.Hash("x", 16, "speed", 4,"easetype",iTween.EaseType.linear));
        }


        iTween.MoveBy(m_SelectTargetGroup, iTween.Hash("x", 16, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));

    }
    void InvokeFinish()
    {
        // With leftovers, they drop to the error dot's height and Finish waits 2 s for that;
        // otherwise it follows after 0.5 s.
        if (m_IsError)
        {
            StartCoroutine(MoveTargetList(m_ErrorSelectRightIst, m_ErrorGoalDot, false));
            Invoke("Finish", 2);
        }
        else
        {
            Invoke("Finish", 0.5f);
        }
    }
    /// <summary>
    /// Shows the player and reports the result. A correct answer advances m_currentTest and passes
    /// the fraction done, for example 3 / 7 ≈ 0.43. A wrong answer keeps m_currentTest, so the next
    /// build repeats the same problem.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float successPercentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(successPercentage);
        }
        else
        {
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Points the beacon at the leftovers when too few were chosen; otherwise it goes just right of
    /// the first slot.
    /// </summary>
    void FailedEffect()
    {
        if (m_IsError)
        {
            p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
        }
        else
        {
            p_beaconMiddle.transform.position = m_SelectTargetGoalDot.transform.position + new Vector3(0.5f, 0, 0);
        }
    }

    /// <summary>
    /// Destroys the containers, and with them all targets, shelves and slots, plus the machine, the
    /// panel and the equation text. It then empties every list so the next BuildSectionUI does not
    /// append to stale entries.
    /// </summary>
    void ClearALLTarget()
    {
        if (m_EquationGroup != null)
        {
            Destroy(m_EquationGroup);
        }
        if (m_TargetGroup != null)
        {
            Destroy(m_TargetGroup);
        }
        if (m_CutTargetGroup != null)
        {
            Destroy(m_CutTargetGroup);
        }
        if (m_OperatorTextMesh != null)
        {
            Destroy(m_OperatorTextMesh);
        }
        if (m_InitialTextMesh != null)
        {
            Destroy(m_InitialTextMesh);
        }
        if (m_MinuendTextMesh != null)
        {
            Destroy(m_MinuendTextMesh);
        }
        if (m_AugendTextMesh != null)
        {
            Destroy(m_AugendTextMesh);
        }
        if (m_Panel != null)
        {
            Destroy(m_Panel);
        }
        if (m_SelectTargetGroup != null)
        {
            Destroy(m_SelectTargetGroup);
        }
        if (m_Machine != null)
        {
            Destroy(m_Machine);
        }
        if (m_ShelfGroup != null)
        {
            Destroy(m_ShelfGroup);
        }

        m_SelectTargetIst.Clear();
        m_InitialTargetIst.Clear();
        m_MinuendTargetIst.Clear();
        m_AugendTargetIst.Clear();
        m_SumTargetIst.Clear();
        m_SelectRightIst.Clear();
        m_ErrorSelectRightIst.Clear();
        m_MoveAfterPosIst.Clear();
        m_ErrorDotIst.Clear();
        m_ShelfIst.Clear();

    }

    /// <summary>
    /// Flags and the shared delay are reset before rebuilding so the new problem accepts input and
    /// its animation timings start from zero.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        m_IsRefurbish = false;
        m_duringAnimation = false;
        m_IsError = false;
        m_delayMoveTime = 0;
        BuildSectionUI();
    }



    #endregion Editor Completed
}
