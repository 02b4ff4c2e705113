/*
 * Runs a round of a shape-measuring exercise. Each round has m_maxTest tests, and their random
 * data is rolled up front. For the current test the code shows a shape and a column of five
 * numbered buttons. The player picks a number, and that many measuring pieces (side bars or angle
 * markers) are created, animated onto the shape's dots and compared with the number the shape
 * needs; any extra pieces flicker and fall. Start loads prefabs, sets fonts, builds the background
 * and pre-rolls every test before BuildSectionUI lays out the test at m_currentTest. After a
 * button press, control moves through a chain of iTween oncomplete callbacks and Invoke calls that
 * name methods by string, ending in Finish; NewTest clears the per-test objects and lists and
 * rebuilds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class SAPPickGeometricShapesIIManager : SectionManager
{
    /// <summary>
    /// Layout modes for the two arrangement helpers. ArrangeTarget acts only on the two OneRow
    /// values and CentreArrangeTarget only on the two Centre values; a value a method has no case
    /// for leaves the list where it is.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal, OneRowRandomNumVertical, 
        CentreArrangeHorizontal, CentreArrangeVertical, 
        MoreRowFixedNumHorizontal, MoreRowFixedNumVertical
    }

    #region GameUIVariables

    /// <summary>
    /// Last sender from MouseActions that was not the confirm button. HideBtn keeps the number
    /// button equal to this one and shrinks every other one, so it must point at a number button
    /// when HideBtn runs.
    /// </summary>
    private GameObject m_buttonName;                            // 当前操作的按钮

    /// <summary>
    /// Number button chosen in HideBtn. Its name is parsed into m_CurrentClickTargetNumber, and its
    /// Text children are animated by the chain that follows.
    /// </summary>
    private GameObject m_CurrentClickTarget;
    /// <summary>
    /// How many measuring pieces ProduceMeasureTarget creates. It comes from the button name, which
    /// InitNumberButton sets to prefab index + m_IndexOffset, so prefab index 2 gives name "5" and
    /// five pieces.
    /// </summary>
    private int m_CurrentClickTargetNumber;

    // 需要测量被测目标物体实际数值和数量  需要建立属于该场景的 类 来控制实例化数据库的形式

    //  数据库对应实例化的目标物体形式变成 边长：
    //                    边选项： 0->{3.83f, 3.83f, 3.83f } 1->{ 3.2f,  3.2f, 4.2f } 2->{ 2.9f, 3.2f, 5.0f } 3->{ 2.9f, 3.6f,  3.6f } 4->{4.0f, 2.3f, 4.2f }
    //                    角选项： 0->{3.31f, 3.31f, 3.31f, 3.31f } 1->{3.2f,  2.3f, 1.6f, 2.3f}  2->{3.2f, 2.4f, 3.2f, 2.4f}  3->{3.2f, 2.2f, 3.2f, 2.2f} 4->{3.2f, 2.2f, 1.6f, 2.9f}, 5->{2.3f, 2.3f, 2.3f, 2.3f}
    private List<List<float>>[] m_SideLong = new List<List<float>>[2];
    /// <summary>
    /// Number of distinct button prefabs drawn per test in InitGameVariables and instantiated in
    /// InitNumberButton; the button package needs at least this many children, or the distinct-draw
    /// loop cannot finish.
    /// </summary>
    private int m_buttonMax = 5;                                          // 选项最大数量
    /// <summary>
    /// Added to a button's prefab index to form its name and number. With the value 3, the prefab
    /// at index 0 becomes button "3", which is also the button kept for target family 0.
    /// </summary>
    private int m_IndexOffset = 3;                                          // 选项最大数量 - 2
    private int m_maxResult = 10;                                         // 每一轮测试的总结果数
    /// <summary>
    /// Sizes every per-test array below and is the denominator of the progress value in Finish,
    /// e.g. 3 correct tests give 3/7 ≈ 0.43.
    /// </summary>
    private int m_maxTest = 7;                                            // 每一轮测试的测试数
    private int m_currentLevel;                                           // 当前难度等级
    private int m_currentTest;                                            // 当前测试数
    /// <summary>
    /// Set true only in ErrorJudge when no extra pieces exist; ErrorDropOut and RedoCurrentTest set
    /// it false, and Finish reads it to decide between success and failure.
    /// </summary>
    private bool m_currentTestIsCorrect;                                  // 如果当前数字输入正确之后的标记为真
    /// <summary>
    /// While true, MouseActions drops every event, including redo. It is set on the committing
    /// press or release and cleared only by NewTest.
    /// </summary>
    private bool m_duringAnimation;                                       // 播放动画时标记为真, 防止快速触发动画，可以在下一次的新测试之后标记为假
    /// <summary>
    /// ErrorFlicker alternates between this colour and m_TargetErrorColor on the flickering
    /// sprites, ending on the error colour.
    /// </summary>
    private Color32 m_TargetChangeColor = new Color32(137, 62, 27, 255);  // 选项偏离之后的色号
    private Color32 m_TargetErrorColor = new Color32(255, 90, 90, 255);   // 选项错误之后的色号

    /// <summary>
    /// Per-test data indexed by m_currentTest. m_TargetIndex[h] holds exactly one shape family
    /// index and m_TargetTypeIndex[h] the variant inside that family.
    /// </summary>
    private List<int>[] m_TargetIndex;                                    // 目标物体
    private int[] m_TargetTypeIndex;                                      // 目标族类型
    /// <summary>
    /// Five distinct button prefab indices per test; one of them always equals the test's family
    /// index.
    /// </summary>
    private List<int>[] m_NumberButtonIndex;                              // 选项索引
    /// <summary>
    /// 0 for a side test and 1 for an angle test. It picks the dot set, the piece prefab, the line
    /// offset and the error animation.
    /// </summary>
    private int[] m_CurrentType;                                          // 当前族类型
    /// <summary>
    /// Scratch fields that hold the latest random draw while InitGameVariables rejects duplicates.
    /// </summary>
    private int m_TempTargetIndex;
    private int m_TempNumberButtonIndex;
    #endregion

    #region Prefab

    /// <summary>
    /// Its children are copied into m_ELASAngleIst, and InitSelectTarget picks one by the test's
    /// family index to put inside each angle piece.
    /// </summary>
    private GameObject m_ELASAnglePackagePrefab;               // 角度选项
    private GameObject m_ELASNumberButtonPackagePrefab;        // 数字选项
    /// <summary>
    /// Its children are families and their children are variants; InitBackGround flattens this into
    /// m_ELASTargetObjectIst[family][variant].
    /// </summary>
    private GameObject m_ELASTargetObjectPackagePrefab;        // 目标物体
    private GameObject m_ELASNumberPanelPrefab;                // 数字输入框 角色头部头部要挤进去
    private GameObject m_ELASCancelButtonPrefab;               // 取消/退格按钮
    private GameObject m_ELASAngleButtonPrefab;                // 实例化角度形式
    private GameObject m_ELASSideButtonPrefab;                 // 实例化边角形式
    private GameObject m_ELASTargetButtonPrefab;               // 实例化背景目标
    /// <summary>
    /// Instantiated only by InitSelectTargetPanel at m_PanelGoalDot.
    /// </summary>
    private GameObject m_ELASelectTargetPanelPrefab;
    private GameObject m_ELASGroundPrefab;                     // 地平线
    private GameObject m_ELASFunctionGotPrefab;                // 功能获取


    /// <summary>
    /// Shape instance for the current test, created by InitTarget. It is moved left in MoveTarget
    /// and dropped in ErrorDropOut. Its children Target, Fill, Rim, SideDot and AngleDot are looked
    /// up by name.
    /// </summary>
    private GameObject m_ELASTargetObject;                     // 测量目标物体
    private GameObject m_ELASTargetObjectBG;                   // 目标物体背景色
    private GameObject m_ELASNumberButton;                     // 数字选项
    private GameObject m_ELASTargetButton;                     // 目标选项
    private GameObject m_SelectTarget;                         // 实例化 对应测量部分
    private GameObject m_AngleTarget;                          // 角度形式的选项
    private GameObject m_ELASCancelButton;                     // 取消按钮
    private GameObject m_ELASGround;                           // 地平线
    private GameObject m_ELASFunctionGot;                      // 功能标记获取

    private GameObject m_ELASNumberPanel;                      // 数字输入框 # 位在数字文本的下边
    private GameObject m_ELASNumberPanelText;                  // 数字输入框

    private GameObject m_ELASelectTargetPanel;

    // 用来包装并列排队的物体
    private GameObject m_SelectTargetGroup;                    // 包装测量指示标物体
    private GameObject m_TargetButtonGroup;                    // 包装没选中的物体
    private GameObject m_NumberButtonGroup;                    // 包装选中的物体

    #endregion

    #region Dots

    /// <summary>
    /// Goal dots are children of m_ELASFunctionGot, found once for the first test and repositioned
    /// every test by InitPritAndAllDot.
    /// </summary>
    private GameObject m_TargetGoalDot;                // 目标物体的目标点 Y轴在0
    private GameObject m_SelectTargetGoalDot;          // 实例化选择目标也就是选项放置的目标点
    private GameObject m_NumberButtonGoalDot;          // 放置按钮的原点
    private GameObject m_TargetButtonGoalDot;          // 实例化目标物体也就是未选中的目标物体的原点
    private GameObject m_PanelGoalDot;                 // 实例化选择目标也就是选项放置的目标点
    private GameObject m_NumberPanelGoalDot;           // 输入框选项放置的目标点
    /// <summary>
    /// Place where FailedEffect puts the failure beacon; ErrorDropOut moves it to the left edge of
    /// the shape or next to the fallen pieces.
    /// </summary>
    private GameObject m_ErrorGoalDot;                 // 错误选项落到的目标点


    #endregion

    // 实例化列表
    private List<GameObject> m_SelectTargetIst = new List<GameObject>();
    private List<GameObject> m_NumberButtonIst = new List<GameObject>();
    /// <summary>
    /// Filled by ErgodicTargetDot from the shape's TargetDot and CloseDot children. The TargetDot
    /// count is the number of pieces that count as right; the CloseDot count is what TargetJudge
    /// compares against.
    /// </summary>
    private List<GameObject> m_AllTargetDotIst = new List<GameObject>();   // 目标物体所有的目标点位置列表
    private List<GameObject> m_AllCloseDotIst = new List<GameObject>();    // 目标物体所有的选中之后目标点位置列表
    private List<GameObject> m_RightTargetIst = new List<GameObject>();    // 存放右边的目标点
    private List<GameObject> m_ErrorTargetIst = new List<GameObject>();    // 存放错误的目标点
    private List<GameObject> m_ELASAngleIst = new List<GameObject>();
    /// <summary>
    /// Eight family slots, one per child of the target package. At levels above 0,
    /// InitGameVariables draws any of the eight indices, so each slot is read as a filled list.
    /// </summary>
    private List<GameObject>[] m_ELASTargetObjectIst = new List<GameObject>[8];
    private List<GameObject> m_ELASNumberButtonIst = new List<GameObject>();

    #region LineVariables




    /// <summary>
    /// Tablet only: the number button pressed down and not yet released or left. A release commits
    /// only if it lands on this same button.
    /// </summary>
    private GameObject m_IsClickButton;    // 背景按钮中正被点击的按钮
    private VectorLine m_line;
    /// <summary>
    /// Every line drawn by the last SetLine, so ClearLine can remove them before the next frame's
    /// redraw.
    /// </summary>
    private List<VectorLine> m_listLines = new List<VectorLine>();    // line的列表 用来删除加入的线段
    /// <summary>
    /// Two-point buffer rewritten for each line: start at the chosen button's text, end at one
    /// piece.
    /// </summary>
    private List<Vector2> m_linePos = new List<Vector2>() { Vector2.zero, Vector2.zero }; // 线的坐标位置存储地址，用于线段实例化数值传递
    /// <summary>
    /// Turned on by ProduceMeasureTarget and off by MoveToTargetRelativelyTargetDot; while it is
    /// on, Update redraws the lines every frame.
    /// </summary>
    private bool m_IsSetLine;     // 是否设置线段

    #endregion

    #region BackGroundChanged

    private GameObject m_BackGroundPrefab;    // 地图实例化容器
    private GameObject m_BackGround;          // 地图实例化地址
    private GameObject m_BackGroundTop;       // 上感叹号地图

    #endregion


    #region Begin

    /// <summary>
    /// Order matters. Prefabs must be loaded before InitAllfont and InitBackGround read them. The
    /// per-test arrays must exist before BuildSectionUI indexes them. m_currentTest must be 0 so
    /// InitPritAndAllDot looks up the goal dots.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        m_currentTest = 0;
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    /// <summary>
    /// Lines are rebuilt each frame so they follow the pieces while the pieces tween into their
    /// centred column.
    /// </summary>
    void Update()
    {
        if (m_IsSetLine && p_blocked == false)
        {
            // Side pieces meet their line at their centre (y offset 0). Angle pieces meet it 0.2
            // lower; both ends are shifted 0.5 in x, toward the button on the right side and back
            // on the piece side.
            if (m_CurrentType[m_currentTest] == 0)
            {
                SetLine(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject, m_SelectTargetIst, 0.5f, 0, -0.5f, 0);
            }
            else
            {
                SetLine(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject, m_SelectTargetIst, 0.5f, 0, -0.5f, -0.2f);
            }
        }
    }

    protected override void LoadAssetBundle()
    {
        m_ELASGroundPrefab = p_assetBundle.LoadAsset<GameObject>("ELASGround");
        m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASAnglePackage");
        m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASMultilayerTargetObjectPackage");
        m_ELASNumberButtonPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberButtonPackage");
        m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberPanel");
        m_ELASSideButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASSideButton");
        m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetButton");
        m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASCancelButton");
        m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASAngleButton");
        m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ELASFunctionGot");
        m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASelectTargetPanel");

        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Huang");  // 把地图资源加载过来 
    }

    /// <summary>
    /// Sets the font and font material on the text meshes of the button package prefab itself, so
    /// every button instantiated later inherits them. Each child must have Text/NumberText,
    /// Text/TypeText and Text/BGText.
    /// </summary>
    private void InitAllfont()
    {
        for (int i = 0; i < m_ELASNumberButtonPackagePrefab.transform.childCount; i++)
        {
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.
Find("Text/NumberText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.
Find("Text/TypeText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.
Find("Text/BGText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;

            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.
Find("Text/NumberText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.
Find("Text/TypeText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.
Find("Text/BGText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
    }

    /// <summary>
    /// Row set 0 has five rows of three values and row set 1 has six rows of four.
    /// ShowRelativelyTargetSide reads entry i for piece i, so a row must be at least as long as the
    /// number of right pieces.
    /// </summary>
    private void InitTargetSizeLong()                         // 初始化目标边角大小
    {
        m_SideLong[0] = new List<List<float>>();
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][0].Add(3.83f);
        m_SideLong[0][0].Add(3.83f);
        m_SideLong[0][0].Add(3.83f);
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][1].Add(3.2f);
        m_SideLong[0][1].Add(3.2f);
        m_SideLong[0][1].Add(4.2f);
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][2].Add(2.9f);
        m_SideLong[0][2].Add(3.2f);
        m_SideLong[0][2].Add(5.0f);
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][3].Add(2.9f);
        m_SideLong[0][3].Add(3.6f);
        m_SideLong[0][3].Add(3.6f);
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][4].Add(4.0f);
        m_SideLong[0][4].Add(2.3f);
        m_SideLong[0][4].Add(4.2f);

        m_SideLong[1] = new List<List<float>>();
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][0].Add(3.31f);
        m_SideLong[1][0].Add(3.31f);
        m_SideLong[1][0].Add(3.31f);
        m_SideLong[1][0].Add(3.31f);
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][1].Add(3.2f);
        m_SideLong[1][1].Add(2.3f);
        m_SideLong[1][1].Add(1.6f);
        m_SideLong[1][1].Add(2.3f);
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][2].Add(3.2f);
        m_SideLong[1][2].Add(2.4f);
        m_SideLong[1][2].Add(3.2f);
        m_SideLong[1][2].Add(2.4f);
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][3].Add(3.2f);
        m_SideLong[1][3].Add(2.2f);
        m_SideLong[1][3].Add(3.2f);
        m_SideLong[1][3].Add(2.2f);
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][4].Add(3.2f);
        m_SideLong[1][4].Add(2.2f);
        m_SideLong[1][4].Add(1.6f);
        m_SideLong[1][4].Add(2.9f);
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][5].Add(2.3f);
        m_SideLong[1][5].Add(2.3f);
        m_SideLong[1][5].Add(2.3f);
        m_SideLong[1][5].Add(2.3f);
    }

    /// <summary>
    /// Reuses the scene object named Background and only swaps its sprite. If the prefab has a Top
    /// child, a separate overlay is drawn at sorting order 90 so it sits above the game objects.
    /// </summary>
    private void ChangeBackGround(GameObject BG)        // 切换背景
    {
        float HeightScreen = 6;                         // 获取屏幕高宽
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
            // Puts the overlay's top edge at local y 6: with a half-height of 1 it sits at y 5.
            m_BackGroundTop.transform.localPosition = new Vector3(0, HeightScreen - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    private void InitBackGround()
    {
        // Fixed half-height used to place the ground so its bottom edge is at y -6.
        float HeightScreen = 6;               // 获取屏幕高宽
        ChangeBackGround(m_BackGroundPrefab);      // 切换游戏背景      
        InitTargetSizeLong();                // 初始化边长


        for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++)
        {
            m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
        }
        // Flattens the package into m_ELASTargetObjectIst; a family index refers to the child
        // order in the package.
        for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++)
        {
            m_ELASTargetObjectIst[i] = new List<GameObject>();
            for (int j = 0; j < m_ELASTargetObjectPackagePrefab.transform.GetChild(i).childCount; j++)
            {
                m_ELASTargetObjectIst[i].Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).GetChild(j).gameObject);
            }
        }
        for (int i = 0; i < m_ELASNumberButtonPackagePrefab.transform.childCount; i++)
        {
            m_ELASNumberButtonIst.Add(m_ELASNumberButtonPackagePrefab.transform.GetChild(i).gameObject);
        }


        m_ELASGround = Instantiate(m_ELASGroundPrefab);       // 实例化地平线预设
        m_ELASGround.name = "Ground";
        // Ground centre at -6 + half-height, e.g. a half-height of 0.5 gives y -5.5. ErrorDropOut
        // and the player placement measure from this centre.
        m_ELASGround.transform.position = new Vector3(0, -HeightScreen + m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        // Holds the goal dots. It is never destroyed by ClearALLTarget, so the dots found for the
        // first test stay valid for later ones.
        m_ELASFunctionGot = Instantiate(m_ELASFunctionGotPrefab);    // 实例化功能获取
        m_ELASFunctionGot.name = "ELASFunctionGot";
        m_ELASFunctionGot.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Rolls the data for all m_maxTest tests at once. Redo and failure rebuild from the same
    /// entries, so a repeated test shows the same shape and buttons.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_TargetIndex = new List<int>[m_maxTest];
        m_TargetTypeIndex = new int[m_maxTest];
        m_NumberButtonIndex = new List<int>[m_maxTest];
        m_CurrentType = new int[m_maxTest];


        bool TemplistJudge = false, TemplistJudge1 = false;
        for (int h = 0; h < m_maxTest; h++)            // 测试的数量
        {
            // Only one family index is drawn per test, so the first draw is always accepted and
            // the duplicate check never runs.
            int TargetIndexCount = 1;
            int ButtonIndexCount = m_buttonMax;         // 初始化数据

            m_TargetIndex[h] = new List<int>();         // 初始化目标物体坐标数据
            while (m_TargetIndex[h].Count < TargetIndexCount)
            {
                // Level 0 limits families to indices 0 and 1; other levels draw from all eight
                // slots.
                if (m_currentLevel == 0)
                {
                    m_TempTargetIndex = UnityEngine.Random.Range(0, 2);
                }
                else
                {
                    m_TempTargetIndex = UnityEngine.Random.Range(0, m_ELASTargetObjectIst.Length);
                }
                if (m_TargetIndex[h].Count == 0)
                {
                    m_TargetIndex[h].Add(m_TempTargetIndex);
                }
                else
                {
                    TemplistJudge = false;
                    for (int k = 0; k < m_TargetIndex[h].Count; k++)
                    {
                        if (m_TempTargetIndex == m_TargetIndex[h][k])
                        { TemplistJudge = true; break; }
                    }
                    if (TemplistJudge == false)
                        m_TargetIndex[h].Add(m_TempTargetIndex);                    // 添加索引
                }

            }
            // 根据目标数量选择对应的级
            if (m_currentLevel == 0)
            {
                m_TargetTypeIndex[h] = UnityEngine.Random.Range(1, m_ELASTargetObjectIst[m_TargetIndex[h][0]].Count);
            }
            else if (m_currentLevel == 1)
            {
                m_TargetTypeIndex[h] = UnityEngine.Random.Range(0, 1);
            }
            else if (m_currentLevel == 2)
            {
                m_TargetTypeIndex[h] = UnityEngine.Random.Range(0, m_ELASTargetObjectIst[m_TargetIndex[h][0]].Count);
            }

            m_NumberButtonIndex[h] = new List<int>();   // 初始化数字列表
            // Rejection sampling: a drawn index already in the list is discarded and drawn again
            // until five distinct ones exist.
            while (m_NumberButtonIndex[h].Count < ButtonIndexCount)
            {
                m_TempNumberButtonIndex = UnityEngine.Random.Range(0, m_ELASNumberButtonIst.Count);
                if (m_NumberButtonIndex[h].Count == 0)
                {
                    m_NumberButtonIndex[h].Add(m_TempNumberButtonIndex);
                }
                else
                {
                    TemplistJudge1 = false;
                    for (int k = 0; k < m_NumberButtonIndex[h].Count; k++)
                    {
                        if (m_TempNumberButtonIndex == m_NumberButtonIndex[h][k])
                        { TemplistJudge1 = true; break; }
                    }
                    if (TemplistJudge1 == false)
                        m_NumberButtonIndex[h].Add(m_TempNumberButtonIndex);    // 添加索引
                }
            }
            // Makes sure the button whose prefab index equals the family index is among the five.
            // If it is missing, a random slot is overwritten with it; since the value was absent,
            // the list stays distinct. For example, family 3 with {0,1,2,4,5} gets 3 in one slot.
            bool ListJudge = false;                 // 运算 当前列表存在选项数据
            for (int i = 0; i < m_NumberButtonIndex[h].Count; i++)
            {
                if (m_TargetIndex[h].Count > 0)
                {
                    if (m_TargetIndex[h][0] == m_NumberButtonIndex[h][i])
                    {
                        ListJudge = true; break;
                    }
                }
                else
                {
                    Debug.LogError("实例目标物体的列表为空，查看目标物体数据初始化");
                }
            }
            if (ListJudge == false)
            {
                m_NumberButtonIndex[h][UnityEngine.Random.Range(0, m_buttonMax)] = m_TargetIndex[h][0];
            }
            // Variant 0 of a family is the angle form and any other variant is the side form.
            if (m_TargetTypeIndex[h] == 0)      // 区分族类型
            {
                m_CurrentType[h] = 1;   // 统一一下 边规定为0， 角规定为1
            }
            else
            {
                m_CurrentType[h] = 0;   // 边规定为0， 角规定为1
            }
        }
    }

    /// <summary>
    /// Goal dots are looked up only for the first test and reused after that. Their local positions
    /// are reset every test because ErrorDropOut moves m_ErrorGoalDot.
    /// </summary>
    private void InitPritAndAllDot()
    {
        if (m_currentTest == 0)
        {
            m_TargetGoalDot = m_ELASFunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
            m_NumberButtonGoalDot = m_ELASFunctionGot.transform.Find("NumberButtonGoalDot").gameObject;
            m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find("TargetButtonGoalDot").gameObject;
            m_PanelGoalDot = m_ELASFunctionGot.transform.Find("PanelGoalDot").gameObject;
            m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
            m_ErrorGoalDot = m_ELASFunctionGot.transform.Find("ErrorGoalDot").gameObject;
        }
        // 初始化目标物体的点
        m_TargetGoalDot.transform.localPosition = new Vector3(3.5f, 1, 0);
        // Set before the next line, which reads this dot's world y; that reads the same as its
        // local y because m_ELASFunctionGot sits at the origin.
        m_PanelGoalDot.transform.localPosition = new Vector3(0, -3, 0);

        // 生成目标点
        m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5, m_PanelGoalDot.transform.position.y, 0);
        m_NumberButtonGoalDot.transform.localPosition = new Vector3(-5, 4, 0);
        m_TargetButtonGoalDot.transform.localPosition = new Vector3(0, 2, 0);
        // The number panel dot sits 0.3 above the select dot, e.g. at (-5, -2.7) when the select
        // dot is at (-5, -3).
        m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x,
            m_SelectTargetGoalDot.transform.position.y + 0.3f, 0);
        m_ErrorGoalDot.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The player stays hidden until Finish shows it, and stands at x -8 with its feet on the
    /// ground centre line. The calls that follow depend on each other: the target needs
    /// m_TargetGoalDot, ErgodicTargetDot needs the new target, and the buttons need their group and
    /// dot.
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;  // 设置2D人物不旋转
        p_player.SetActive(false);        // 先设置不激活
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.transform.position = new Vector3(-8, m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;


        InitPritAndAllDot();      // 实例化系列点
        InitGroup();              // 初始化组件
        InitTarget();             // 初始化目标物体
        ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);        // 遍历目标点

        InitNumberButton();       // 初始化数字选项，根据量尺的要求

    }

    /// <summary>
    /// Empty roots at the origin; children placed with localPosition then land at the same world
    /// coordinates.
    /// </summary>
    private void InitGroup()
    {
        m_SelectTargetGroup = new GameObject("SelectButtonGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;
        m_TargetButtonGroup = new GameObject("TargetButtonGroup");
        m_TargetButtonGroup.transform.position = Vector3.zero;
        m_NumberButtonGroup = new GameObject("NumberButtonGroup");
        m_NumberButtonGroup.transform.position = Vector3.zero;
    }

    private void InitTarget()    // 初始化目标
    {
        // Picks variant m_TargetTypeIndex of family m_TargetIndex[0] for the current test.
        m_ELASTargetObject = Instantiate(m_ELASTargetObjectIst[m_TargetIndex[m_currentTest][0]][m_TargetTypeIndex[m_currentTest]]);
        m_ELASTargetObject.name = "Target";
        m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
        m_ELASTargetObjectBG = Instantiate(m_ELASTargetButtonPrefab);
        m_ELASTargetObjectBG.name = "TargetBG";
        m_ELASTargetObjectBG.transform.position = m_TargetGoalDot.transform.position;
        // The background copy is scaled 1.1 so it shows slightly around the shape; MoveTarget
        // moves both together.
        m_ELASTargetObjectBG.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
    }

    /// <summary>
    /// Rebuilds both dot lists from SideDot or AngleDot of the given shape. A state type other than
    /// 0 or 1 leaves both lists empty.
    /// </summary>
    private void ErgodicTargetDot(GameObject InitTarget, int StateType)    // 遍历目标点
    {
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        if (StateType == 0)        // 边
        {
            for (int i = 0; i < InitTarget.transform.Find("SideDot/TargetDot").childCount; i++)
            {
                m_AllTargetDotIst.Add(InitTarget.transform.Find("SideDot/TargetDot").GetChild(i).gameObject);
            }
            for (int i = 0; i < InitTarget.transform.Find("SideDot/CloseDot").childCount; i++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("SideDot/CloseDot").GetChild(i).gameObject);
            }
        }
        else if (StateType == 1)
        {
            for (int i = 0; i < InitTarget.transform.Find("AngleDot/TargetDot").childCount; i++)
            {
                m_AllTargetDotIst.Add(InitTarget.transform.Find("AngleDot/TargetDot").GetChild(i).gameObject);
            }
            for (int i = 0; i < InitTarget.transform.Find("AngleDot/CloseDot").childCount; i++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("AngleDot/CloseDot").GetChild(i).gameObject);
            }
        }
    }

    private void InitSelectTargetPanel()
    {
        m_ELASelectTargetPanel = Instantiate(m_ELASelectTargetPanelPrefab);
        m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
        m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
    }

    /// <summary>
    /// Creates TargetNum pieces named "1" to TargetNum, all starting at Pos under
    /// SelectButtonGroup, then spreads them. Side pieces are rotated 90° about z. Angle pieces get
    /// a copy of the family's angle prefab under their Target child.
    /// </summary>
    private void InitSelectTarget(int TargetNum, Vector3 Pos, int StateArrange)
    {
        float m_SelectTargetDistance = 0;
        for (int i = 0; i < TargetNum; i++)
        {
            if (m_CurrentType[m_currentTest] == 0)
            {
                m_SelectTarget = Instantiate(m_ELASSideButtonPrefab);
                m_SelectTarget.transform.localEulerAngles = new Vector3(0, 0, 90);  // 竖
            }
            else if (m_CurrentType[m_currentTest] == 1)
            {
                m_SelectTarget = Instantiate(m_ELASAngleButtonPrefab);
                m_AngleTarget = Instantiate(m_ELASAngleIst[m_TargetIndex[m_currentTest][0]]);
                m_AngleTarget.name = "AngleTarget";
                m_AngleTarget.transform.parent = m_SelectTarget.transform.Find("Target").transform;
                m_AngleTarget.transform.localPosition = Vector3.zero;
                m_SelectTargetDistance = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
            }
            m_SelectTarget.name = (i + 1).ToString();      // 实例化对应目标的数字状态
            m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
            m_SelectTarget.transform.localPosition = Pos;

            // State 1 shows each piece's Enter sprite instead of Idle before the pieces are
            // spread.
            if (StateArrange == 1)
            {
                m_SelectTarget.transform.Find("Enter").gameObject.SetActive(true);
                m_SelectTarget.transform.Find("Idle").gameObject.SetActive(false);
            }

            m_SelectTargetIst.Add(m_SelectTarget);
        }
        // State 0 chains the pieces 1 unit apart to the right. State 1 centres them vertically 0.8
        // apart with a tween: five pieces from y 1.2 move to 1.2 - 1.6 up to 1.2 + 1.6.
        if (StateArrange == 0)
        {
            ArrangeTarget(m_SelectTargetIst, 1f, 0, ArrangeType.OneRowRandomNumHorizontal);         // 实例化排序,将选择实例化物体放在位置上
        }
        else if (StateArrange == 1)
        {
            CentreArrangeTarget(m_SelectTargetIst, 0.8f, true, ArrangeType.CentreArrangeVertical); // 居中排序
        }
    }

    /// <summary>
    /// All five buttons start at the button dot, and ArrangeTarget stacks them downward 1.5 apart.
    /// With the dot at (-5, 4), they sit at y 4, 2.5, 1, -0.5 and -2.
    /// </summary>
    private void InitNumberButton()                        // 产生数字序列
    {
        for (int i = 0; i < m_buttonMax; i++)
        {
            m_ELASNumberButton = Instantiate(m_ELASNumberButtonIst[m_NumberButtonIndex[m_currentTest][i]]);
            // The name carries the button's number, and HideBtn later parses it back with
            // int.Parse.
            m_ELASNumberButton.name = (m_NumberButtonIndex[m_currentTest][i] + m_IndexOffset).ToString();         // 右侧按钮
            m_ELASNumberButton.transform.parent = m_NumberButtonGroup.transform;
            m_ELASNumberButton.transform.localPosition = m_NumberButtonGoalDot.transform.position;
            m_ELASNumberButton.AddComponent<OnMouseAction>();
            m_NumberButtonIst.Add(m_ELASNumberButton);
        }
        ArrangeTarget(m_NumberButtonIst, 0, -1.5f, ArrangeType.OneRowRandomNumVertical);   // 实例化排序,将选择实例化物体放在位置上

    }

    /// <summary>
    /// Chains positions from element 0, which stays where it is: each next element is the previous
    /// one plus the step, along x for horizontal and y for vertical. An empty list only logs an
    /// error.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)    // 坐标排序       // 一行元素数量固定，多行元素初始化排列
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal: // 一行数量不定，横排
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:   // 一行数量不定，竖排
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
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
    /// Spreads elements that start stacked at one point symmetrically around that point. One
    /// element is left in place. An even count moves the two middle elements by ±Objdistance/2 and
    /// each further pair by one more Objdistance; an odd count keeps element Count/2 still and
    /// moves its neighbours by ±Objdistance, ±2·Objdistance. Lower indices go left or down.
    /// </summary>
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)    // 居中排列
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:       // 居中横向排列
                    {
                        // For four elements and distance 0.8: indices 1 and 0 move by -0.4 and
                        // -1.2, indices 2 and 3 by +0.4 and +1.2. The separate branch for the
                        // first index applies the same offset as the general branch.
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        else if (Ist.Count % 2 == 0)
                        {
                            float Distance = Objdistance / 2;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (i == Ist.Count / 2 - 1)
                                {
                                    // The tweened path moves over 1 second linearly to a target
                                    // taken from the position at call time. The direct path writes
                                    // world values into localPosition, which matches only while
                                    // the parent sits at the origin.
                                    if (IsTween)
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - Distance, "time", 1, "easeType", iTween.EaseType.linear));
                                    else
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - Distance
                                 , Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    Distance += Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - Distance, "easeType", iTween.EaseType.linear, "time", 1));
                                    else
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Distance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    Distance += Objdistance;
                                }
                            }
                            float Distance1 = Objdistance / 2;
                            for (int i = Ist.Count / 2; i < Ist.Count; i++)
                            {
                                if (i == Ist.Count / 2)
                                {
                                    if (IsTween)
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + Distance1, "easeType", iTween.EaseType.linear, "time", 1));
                                    else
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + Distance1
                                     , Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                    Distance1 += Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + Distance1, "easeType", iTween.EaseType.linear, "time", 1));
                                    else
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Distance1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    Distance1 += Objdistance;
                                }
                            }
                        }
                        else
                        {
                            // Odd count, e.g. five with distance 1: index 2 stays, indices 1 and 0
                            // move by -1 and -2, indices 3 and 4 by +1 and +2.
                            float Distance = Objdistance;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - Distance, "easeType", iTween.EaseType.linear, "time", 1));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Distance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                Distance += Objdistance;
                            }
                            float Distance1 = Objdistance;
                            for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + Distance1, "easeType", iTween.EaseType.linear, "time", 1));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Distance1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                Distance1 += Objdistance;
                            }
                        }
                    }
                    break;
                case ArrangeType.CentreArrangeVertical:         // 居中竖向排列
                    {
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        else if (Ist.Count % 2 == 0)
                        {
                            float Distance = Objdistance / 2;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (i == Ist.Count / 2 - 1)
                                {
                                    if (IsTween)
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - Distance, "time", 1, "easeType", iTween.EaseType.linear));
                                    else
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x
                                        , Ist[Ist.Count / 2 - 1].transform.position.y - Distance, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    Distance += Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Distance, "easeType", iTween.EaseType.linear, "time", 1));
                                    else
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Distance, Ist[i].transform.position.z);
                                    Distance += Objdistance;
                                }
                            }
                            float Distance1 = Objdistance / 2;
                            for (int i = Ist.Count / 2; i < Ist.Count; i++)
                            {
                                if (i == Ist.Count / 2)
                                {
                                    if (IsTween)
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + Distance1, "easeType", iTween.EaseType.linear, "time", 1));
                                    else
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x
                                    , Ist[Ist.Count / 2].transform.position.y + Distance1, Ist[Ist.Count / 2].transform.position.z);
                                    Distance1 += Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + Distance1, "easeType", iTween.EaseType.linear, "time", 1));
                                    else
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Distance1, Ist[i].transform.position.z);
                                    Distance1 += Objdistance;

                                }
                            }
                        }
                        else
                        {
                            float Distance = Objdistance;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Distance, "easeType", iTween.EaseType.linear, "time", 1));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Distance, Ist[i].transform.position.z);
                                Distance += Objdistance;
                            }
                            float Distance1 = Objdistance;
                            for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + Distance1, "easeType", iTween.EaseType.linear, "time", 1));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Distance1, Ist[i].transform.position.z);
                                Distance1 += Objdistance;
                            }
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

    #endregion

    #region Line

    /// <summary>
    /// Removes the previous lines, then draws one world-space line from obj plus (OffsetX, OffsetY)
    /// to each object in the list plus the target offsets. Each line is kept in m_listLines. Update
    /// calls this every frame while m_IsSetLine is true.
    /// </summary>
    private void SetLine(GameObject obj, List<GameObject> objList, float OffsetX, float OffsetY, float OffsetTargetX, float OffsetTargetY)
    {
        ClearLine();
        for (int i = 0; i < objList.Count; i++)
        {
            m_linePos[0] = new Vector2(obj.transform.position.x + OffsetX, obj.transform.position.y + OffsetY);
            m_linePos[1] = new Vector2(objList[i].transform.position.x + OffsetTargetX, objList[i].transform.position.y + OffsetTargetY);
            // 0.05 wide, discrete segments, drawn relative to this object's transform.
            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);   // 坐标添加，线名称，线材质，线宽，矢量 
            m_line.drawTransform = transform;
            m_line.color = new Color32(60, 120, 210, 255);    // 修改颜色
            m_line.Draw();          // 将画的线段保存下来
            m_listLines.Add(m_line);
        }
        // 画好了线之后需要将Canvas矢量图中某些参数改变，将order层级调整
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject m_VectorCanvas = GameObject.Find("VectorCanvas");

            m_VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;   // 这一行非常重要，不能删去
            m_VectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
            m_VectorCanvas.GetComponent<Canvas>().sortingOrder = 6;
        }
    }

    /// <summary>
    /// Removes the lines in m_listLines and empties the list so the next SetLine starts with none.
    /// </summary>
    private void ClearLine()
    {
        for (int i = 0; i < m_listLines.Count; i++)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }

    #endregion

    #region Event
    /// <summary>
    /// Rebuilds the current test without advancing m_currentTest, so the same pre-rolled shape and
    /// buttons come back.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (m_duringAnimation == false)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;  // 说明当前这局是错误的
            NewTest();
        }
    }

    // 平板鼠标事件处理


    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // A tablet choice needs a down and an up on the same number button. Leaving the button in
        // between clears m_IsClickButton and the rim, which cancels the choice.
        switch (eventString)  // 数字输入对应的事件函数
        {
            case "enter":

                break;
            case "exit":

                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "NumberButtonGroup" && m_IsClickButton == m_buttonName)
                {
                    m_IsClickButton = null;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                }
                break;
            case "down":
                if (sender == p_iOSConfirmButton)
                {
                    ChangeiOSConfirmButton(false);
                }
                else if (m_buttonName.transform.parent.name == "NumberButtonGroup")
                {
                    m_IsClickButton = m_buttonName;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                }
                break;
            case "up":
                // The committing release shows the rim, locks input through m_duringAnimation and
                // starts HideBtn after 0.3 seconds.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "NumberButtonGroup" && m_IsClickButton == m_buttonName)
                {//松开动画
                    m_IsClickButton = null;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    m_duringAnimation = true;
                    Invoke("HideBtn", 0.3f);
                }
                break;
        }
    }

    /// <summary>
    /// Event filters run in this order: an active animation swallows everything; the base class
    /// handles the event; p_blocked stops it; the redo button rebuilds the test; status bar
    /// children stop it. Only then does the sender become m_buttonName and input is routed to the
    /// tablet or desktop handling.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        if (sender == p_redo && eventString == "down" && m_duringAnimation == false)   // 按下这个test的按钮 
        {
            RedoCurrentTest();
        }
        if (sender.transform.parent == p_statusBar.transform
) { return; }

        // The confirm button never replaces m_buttonName, so the last number button stays current
        // for HideBtn.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // On desktop, hovering toggles the rim and a single press commits the choice right
            // away, with the same 0.3-second delay as the tablet release.
            switch (eventString)  // 数字输入对应的事件函数
            {
                case "enter":

                    if (m_buttonName.transform.parent.name == "NumberButtonGroup")
                    {
                        //  选项经过现象
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "NumberButtonGroup")
                    {
                        //  选项经过取消现象
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    break;
                case "down":
                    if (m_buttonName.transform.parent.name == "NumberButtonGroup")
                    {//松开动画
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_duringAnimation = true;
                        Invoke("HideBtn", 0.3f);
                    }
                    break;
            }
        }
    }
    #endregion

    #region AnimateFunc

    /// <summary>
    /// Shrinks every button except the chosen one to zero in 0.5 seconds and deactivates it through
    /// Hide. The chosen one parses its number, drops its rim and, after 1 second, travels at speed
    /// 6 to the button dot, where MoveCurrentNumberButton continues the chain.
    /// </summary>
    private void HideBtn()
    {
        for (int i = 0; i < m_NumberButtonIst.Count; i++)
        {
            if (m_NumberButtonIst[i] != m_buttonName)
            {
                iTween.ScaleTo(m_NumberButtonIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_NumberButtonIst[i], "oncompletetarget", gameObject));
            }
            else
            {
                m_CurrentClickTarget = m_NumberButtonIst[i];
                m_CurrentClickTargetNumber = int.Parse(m_CurrentClickTarget.name);
                m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);
                iTween.MoveTo(m_CurrentClickTarget, iTween.Hash("position", m_NumberButtonGoalDot.transform.position, "speed", 6, "delay", 1, "easeType", iTween.EaseType.linear, "oncomplete", "MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget, "oncompletetarget", gameObject));
            }
        }
    }

    /// <summary>
    /// Target of oncomplete callbacks that pass the object to hide.
    /// </summary>
    private void Hide(GameObject I)
    {
        I.SetActive(false);
    }

    /// <summary>
    /// Fades the button's Idle sprite out and hides it. MoveTarget is scheduled 1 second later no
    /// matter when the fade ends.
    /// </summary>
    private void MoveCurrentNumberButton(GameObject I)
    {
        iTween.ColorTo(I.transform.Find("Idle").gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", I.transform.Find("Idle").gameObject, "oncompletetarget", gameObject));
        Invoke("MoveTarget", 1);
    }

    /// <summary>
    /// Colours both texts blue and slides the shape and its background 2 units left at speed 3.5.
    /// Only the shape's tween continues the chain, in MoveTargetAfter.
    /// </summary>
    private void MoveTarget()
    {
        m_CurrentClickTarget.transform.Find("Text/NumberText").GetComponent<TextMesh>().color = new Color32(80, 166, 255, 255);
        m_CurrentClickTarget.transform.Find("Text/TypeText").GetComponent<TextMesh>().color = new Color32(80, 166, 255, 255);
        iTween.MoveBy(m_ELASTargetObject, iTween.Hash("x", -2, "speed", 3.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "MoveTargetAfter", "oncompletetarget", gameObject));
        iTween.MoveBy(m_ELASTargetObjectBG, iTween.Hash("x", -2, "speed", 3.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// Fades the shape's background out and hides it, greys TypeText and lifts NumberText to world
    /// y 1; when that finishes, AgainMoveText runs.
    /// </summary>
    private void MoveTargetAfter()
    {
        iTween.ColorTo(m_ELASTargetObjectBG, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASTargetObjectBG, "oncompletetarget", gameObject));
        m_CurrentClickTarget.transform.Find("Text/TypeText").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
        iTween.MoveTo(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject, iTween.Hash("y", 1, "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "AgainMoveText", "oncompletetarget", gameObject));
    }

    private void AgainMoveText()
    {
        // NumberText now shows the button's name, the number of pieces about to be made.
        m_CurrentClickTarget.transform.Find("Text/NumberText").GetComponent<TextMesh>().text = m_CurrentClickTarget.name;
        m_CurrentClickTarget.transform.Find("Text/NumberText").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
        m_CurrentClickTarget.transform.Find("Text/TypeText").GetComponent<TextMesh>().color = new Color32(80, 166, 255, 255);
        // TypeText moves to (-3, 1, 0), near where ProduceMeasureTarget then spawns the pieces at
        // (-3, 1.2).
        iTween.MoveTo(m_CurrentClickTarget.transform.Find("Text/TypeText").gameObject, iTween.Hash("position", new Vector3(-3, 1, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeProduceMeasureTarget", "oncompletetarget", gameObject));

    }

    private void InvokeProduceMeasureTarget()
    {
        Invoke("ProduceMeasureTarget", 0.5f);
    }

    /// <summary>
    /// Order matters here. The pieces must exist in m_SelectTargetIst before the right/error split
    /// reads them, and line drawing starts at once so the lines follow the pieces while they
    /// spread.
    /// </summary>
    private void ProduceMeasureTarget()
    {
        m_CurrentClickTarget.transform.Find("Text/TypeText").gameObject.SetActive(false);
        InitSelectTarget(m_CurrentClickTargetNumber, new Vector3(-3, 1.2f, 0), 1);

        m_IsSetLine = true;
        Distinguish_Right_Error_Dot();   // 区别出对错的数据点
        StartCoroutine(MoveToTargetRelativelyTargetDot());
    }

    /// <summary>
    /// The first min(pieces, target dots) pieces are right and the rest are errors. Five pieces on
    /// three dots give pieces 0–2 right and 3–4 errors. Two pieces on three dots give two right and
    /// no errors, and TargetJudge later finds too few.
    /// </summary>
    private void Distinguish_Right_Error_Dot()      // 把选中之后的实际数据列表
    {
        if (m_SelectTargetIst.Count <= m_AllTargetDotIst.Count)
        {
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
        else
        {
            for (int i = 0; i < m_AllTargetDotIst.Count; i++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }
            for (int i = m_AllTargetDotIst.Count; i < m_SelectTargetIst.Count; i++)
            {
                m_ErrorTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
    }

    /// <summary>
    /// Waits 1 second while the pieces spread and the lines follow them, then removes the lines,
    /// dims NumberText to alpha 0.2 and sends the right pieces onto the target dots.
    /// </summary>
    private IEnumerator MoveToTargetRelativelyTargetDot()      // 先把数字输入按钮放在目标点上，然后延迟1秒之后消失
    {
        yield return new WaitForSeconds(1);

        m_IsSetLine = false;
        ClearLine();
        iTween.ColorTo(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject, iTween.Hash("a", 0.2f, "time", 1, "delay", 0.5f));

        MoveRightTargetList(m_RightTargetIst, m_AllTargetDotIst, m_CurrentType[m_currentTest]);
    }


    /// <summary>
    /// Moves and rotates piece i to dot i over 1 second, staggered by 0.1 second per piece (delays
    /// 0.5, 0.6, 0.7 for three pieces). Only the last piece's move calls the next step, chosen by
    /// StateType, so an empty list schedules nothing after it.
    /// </summary>
    private void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst, int StateType)
    {
        for (int i = 0; i < Ist.Count; i++)
        {
            if (i == Ist.Count - 1)
            {
                if (StateType == 0)     // 当前测量状态
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetSide", "oncompletetarget", gameObject));
                }
                else if (StateType == 1)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetAngle", "oncompletetarget", gameObject));
                }

            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
            }
            iTween.RotateTo(Ist[i], iTween.Hash("rotation", targetIst[i].transform.eulerAngles, "time", 1
                , "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Family 0 reads row set 0 and every other family reads row set 1. Each right piece's Enter
    /// sprite is stretched in y to its entry: family 0, variant 2 gives 2.9, 3.2 and 5.0 for pieces
    /// 0, 1 and 2. The last piece's tween moves on to the close dots.
    /// </summary>
    private void ShowRelativelyTargetSide()
    {

        int TargetIndex = 0;
        if (m_TargetIndex[m_currentTest][0] == 0)
        {
            TargetIndex = 0;
        }
        else
        {
            TargetIndex = 1;
        }
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {  //  focusAmoount为指示杆渲染的长度
            if (i == m_RightTargetIst.Count - 1)
            {
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[TargetIndex][m_TargetTypeIndex[m_currentTest]][i], "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[TargetIndex][m_TargetTypeIndex[m_currentTest]][i], "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }

        }
    }

    /// <summary>
    /// Angle pieces swap their Enter sprite for their Target child: Enter fades out while Target is
    /// shown and fades in from alpha 0. The last piece triggers the move to the close dots.
    /// </summary>
    private void ShowRelativelyTargetAngle()    // 角度测量指示
    {
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
            if (i == m_RightTargetIst.Count - 1)
            {
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// Moves and rotates right piece i onto close dot i in 0.5 seconds, so the close-dot list must
    /// have at least as many entries as there are right pieces. The last piece's move calls
    /// TargetJudge.
    /// </summary>
    private void MoveToTargetRelativelyCloseDot()
    {
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if (i == m_RightTargetIst.Count - 1)
            {
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "TargetJudge", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
            }
            iTween.RotateTo(m_RightTargetIst[i], iTween.Hash("rotation", m_AllCloseDotIst[i].transform.eulerAngles, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));            // 角度增大
        }
    }

    /// <summary>
    /// Equal counts mean the chosen number covered every dot. The shape's Target and Fill fade in,
    /// its Rim fades out, the pieces fade out, and ErrorJudge runs 3.5 seconds later to check for
    /// extra pieces. Fewer right pieces make them flicker in their side or angle sprite and fail
    /// the test.
    /// </summary>
    private void TargetJudge()      // 对错判断
    {
        if (m_RightTargetIst.Count == m_AllCloseDotIst.Count)
        {
            m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
            m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 2, "easeType", iTween.EaseType.linear));
            iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_ELASTargetObject.transform.Find("Rim").gameObject, "oncompletetarget", gameObject));
            for (int i = 0; i < m_RightTargetIst.Count; i++)
            {
                iTween.ColorTo(m_RightTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_RightTargetIst[i], "oncompletetarget", gameObject));
            }
            Invoke("ErrorJudge", 2 + 1.5f);  // 1.5s是为了等所有移动播放完再播放错误闪烁
        }
        else if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)    // 说明输入了多余的值，文本框缺了几个数值 输入正确值
        {
            if (m_CurrentType[m_currentTest] == 0)      //  边
            {
                StartCoroutine(ErrorFlicker(m_RightTargetIst, "Enter", 0.25f));
            }
            else if (m_CurrentType[m_currentTest] == 1)     // 角
            {
                StartCoroutine(ErrorFlicker(m_RightTargetIst, "Target/AngleTarget", 0.25f));
            }
        }
    }

    /// <summary>
    /// Runs only after the counts matched. Extra pieces flicker and fail the test; with none, the
    /// test is marked correct and finished.
    /// </summary>
    private void ErrorJudge()
    {
        if (m_ErrorTargetIst.Count > 0)
        {
            StartCoroutine(ErrorFlicker(m_ErrorTargetIst, "Enter", 0.25f));
        }
        else        // 没有错误说明当前测试时正确的
        {
            m_currentTestIsCorrect = true;      // 当前测试正确
            InvokeFinish();
        }
    }

    /// <summary>
    /// Waits 1.5 seconds, then shows the error colour, the change colour and the error colour
    /// again, each for FlickerTime, and ends in ErrorDropOut. With 0.25 that is 2.25 seconds in
    /// all. Each item needs a SpriteRenderer at Path.
    /// </summary>
    private IEnumerator ErrorFlicker(List<GameObject> Ist, string Path, float FlickerTime)
    {
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
        }
        yield return new WaitForSeconds(FlickerTime);
        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetChangeColor;
        }
        yield return new WaitForSeconds(FlickerTime);
        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
        }
        yield return new WaitForSeconds(FlickerTime);
        ErrorDropOut(m_CurrentType[m_currentTest]);
    }

    private void ErrorDropOut(int type)
    {
        m_currentTestIsCorrect = false;         // 当前测试错误
        // The too-few case is checked first because then the error list is empty. The type
        // branches below read m_ErrorTargetIst[0], which exists only when ErrorJudge found extra
        // pieces.
        if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            // The beacon goes to the left edge of the shape's Target sprite at y 0. The shape
            // drops until that sprite's half-height sits above the ground centre, and the piece
            // group drops to 1 below that. The group's tween ends in InvokeFinish.
            m_ErrorGoalDot.transform.position = new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x, 0, 0);
            float m_TargetObjectTargetY = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;
            iTween.MoveTo(m_ELASTargetObject, iTween.Hash("y", m_TargetObjectTargetY, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack));
            iTween.MoveTo(m_SelectTargetGroup, iTween.Hash("y", m_TargetObjectTargetY - 1, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
        }
        else if (type == 0)
        {
            // Extra side pieces fall toward the ground and stack 0.14 apart: with the ground at
            // -5.5 and a horizontal half-extent of 0.1, they land at -5.4, -5.26, -5.12. The
            // beacon goes 3.1 plus the piece's vertical half-extent to the left.
            m_ErrorGoalDot.transform.position = new Vector3(-3.1f - m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y, 0, 0);    // 错误量尺方向为-3 左边
            float m_Enter_Y = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.x;
            for (int i = 0; i < m_ErrorTargetIst.Count; i++)
            {
                if (i == 0)
                {
                    if (i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_Enter_Y, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_Enter_Y, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                    }
                }
                else
                {
                    if (i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_Enter_Y + i * 0.14f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_Enter_Y + i * 0.14f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                    }
                }
            }
        }
        else if (type == 1)
        {
            // Extra angle pieces use the full Enter height above the ground centre and stack 0.18
            // apart; the beacon is offset by the horizontal half-extent instead.
            m_ErrorGoalDot.transform.position = new Vector3(-3.1f - m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.x, 0, 0);    // 错误量尺方向为-3 左边
            float m_Enter_Y = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;
            for (int i = 0; i < m_ErrorTargetIst.Count; i++)
            {
                if (i == 0)
                {
                    if (i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_Enter_Y, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_Enter_Y, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                    }
                }
                else
                {
                    if (i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_Enter_Y + i * 0.18f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_Enter_Y + i * 0.18f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                    }
                }
            }
        }
    }


    /// <summary>
    /// Adds a 0.5-second pause before Finish; it serves as the oncomplete target for the drop
    /// tweens.
    /// </summary>
    private void InvokeFinish()
    {
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// m_currentTest advances only on success, so after a failure the same pre-rolled test is the
    /// current one again. UpdatePlayerOnSuccess is called on both paths; failure also shows the
    /// beacon at m_ErrorGoalDot.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;        // 过关进度
            float goalProgress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();        // 人物动画表现
            UpdateStatusBarOnSuccess(goalProgress);
        }
        else
        {
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();                         // 状态栏表现
        }
    }

    private void FailedEffect()
    {
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }
    #endregion

    /// <summary>
    /// Destroy takes effect at the end of the frame, but the lists are emptied now, so the rebuild
    /// that follows sees no old pieces. Number buttons and pieces go with their group roots. The
    /// ground, m_ELASFunctionGot and its goal dots are kept.
    /// </summary>
    private void ClearALLTarget()
    {
        if (m_ELASTargetObjectBG != null)
        {
            Destroy(m_ELASTargetObjectBG);
        }
        if (m_ELASTargetObject != null)
        {
            Destroy(m_ELASTargetObject);               // 先清除掉原来展示的目标物体，因为在hierarchy下是根物体，采用延迟对象销毁
        }
        if (m_SelectTargetGroup != null)
        {
            Destroy(m_SelectTargetGroup);
        }
        if (m_TargetButtonGroup != null)
        {
            Destroy(m_TargetButtonGroup);
        }
        if (m_NumberButtonGroup != null)
        {
            Destroy(m_NumberButtonGroup);
        }
        m_SelectTargetIst.Clear();
        m_NumberButtonIst.Clear();
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        m_RightTargetIst.Clear();
        m_ErrorTargetIst.Clear();
    }

    /// <summary>
    /// Clears first so BuildSectionUI refills empty lists, then releases the input lock and any
    /// pending tablet press before building the test at m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        m_duringAnimation = false;
        m_IsClickButton = null;
        BuildSectionUI();   // 切换时会进行销毁操作，就需要清楚列表上的数据,对于下面的list的销毁操作在BuildSection操作之后

    }
}
