/*
 * Runs a seven-question shape quiz. At level 0 the player picks, from ten numbered buttons, how
 * many side or angle pieces a shown shape needs. At level 1 a row of pieces is shown and the
 * player picks the matching shape from three. Start loads the prefabs, builds the lasting ground
 * and reference-dot rig, and pre-rolls every question; BuildSectionUI then builds the question at
 * m_currentTest. MouseActions turns hover and click events into a committed choice, after which
 * iTween completion callbacks and Invoke calls, found by method name, fly the pieces onto the
 * shape, judge them and end in Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 单一选择题 ( 几何平面图形 ) 管理类
/// 策划案： （2D-04）选择几何平面图形选择题、（2D-05）选项为几何图形的单选题
/// </summary>
public class ELASPickGeometricShapes2DManager : SectionManager
{

    #region GameObject 物体

    /// <summary>
    /// 存放被点击的按钮
    /// </summary>
    private GameObject m_buttonName;

    /// <summary>
    /// 实际被选中的目标按钮
    /// </summary>
    private GameObject m_CurrentClickTarget;

    /// <summary>
    /// 按钮编号
    /// </summary>
    private int m_buttonNumber;

    /// <summary>
    /// 的真实编号
    /// </summary>
    private int m_CurrentClickTargetNumber;

    /// <summary>
    /// 是否有按钮被选中 ( iOS )
    /// </summary>
    private GameObject m_IsSelectButtonClick;

    /// <summary>
    /// 当前关卡
    /// </summary>
    private int m_currentLevel;

    /// <summary>
    /// 当前测试 ( 题数 )
    /// </summary>
    private int m_currentTest;

    /// <summary>
    /// 当前测试( 对错 )
    /// </summary>
    private bool m_currentTestIsCorrect;

    /// <summary>
    /// 动画运行标记
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// 刷新数字面板 开始-结束符
    /// </summary>
    private bool m_IsRefurbish;

    /// <summary>
    /// 题干图形索引列表
    /// </summary>
    private List<int>[] m_TargetIndex;

    /// <summary>
    /// 几何目标操作 - 当前ID索引
    /// </summary>
    private int[] m_CurrentIndex;

    /// <summary>
    /// 几何目标 - 当前角度图形或边图形类型
    /// </summary>
    private int[] m_CurrentType;

    /// <summary>
    /// 临时存放总目标图形直
    /// </summary>
    private int m_TempTargetIndex;

    /// <summary>
    /// 临时存放当前可操作目标直 - 随机索引值
    /// </summary>
    private int m_TempCurrentIndex;

    /// <summary>
    /// 临时存放目标数
    /// </summary>
    private int TempTargetNum;

    /// <summary>
    /// 存放最终目标值
    /// </summary>
    private int m_FinalTarget;

    /// <summary>
    /// ELAS 角度包 - Prefab
    /// </summary>
    private GameObject m_ELASAnglePackagePrefab;

    /// <summary>
    /// ELAS 目标物体包 - Prefab
    /// </summary>
    private GameObject m_ELASTargetObjectPackagePrefab;

    /// <summary>
    /// ELAS 数字面板 - Prefab
    /// </summary>
    private GameObject m_ELASNumberPanelPrefab;

    /// <summary>
    /// ELAS 取消按钮 Prefab
    /// </summary>
    private GameObject m_ELASCancelButtonPrefab;

    /// <summary>
    /// ELAS 角度按钮 Prefab
    /// </summary>
    private GameObject m_ELASAngleButtonPrefab;

    /// <summary>
    /// ELAS 边按钮 Prefab
    /// </summary>
    private GameObject m_ELASSideButtonPrefab;

    /// <summary>
    /// ELAS 目标按钮 Prefab
    /// </summary>
    private GameObject m_ELASTargetButtonPrefab;

    /// <summary>
    /// ELAS 选择面板
    /// </summary>
    private GameObject m_ELASelectTargetPanelPrefab;

    /// <summary>
    /// ELAS 地面 Prefab
    /// </summary>
    private GameObject m_ELASGroundPrefab;

    /// <summary>
    /// ELAS 功能-点集合
    /// </summary>
    private GameObject m_ELASFunctionGotPrefab;

    /// <summary>
    /// 实例化 ELAS 目标物体包 - Prefab
    /// </summary>
    private GameObject m_ELASTargetObject;

    /// <summary>
    /// 实例化 ELAS 目标按钮 - Prefab
    /// </summary>
    private GameObject m_ELASTargetButton;

    /// <summary>
    /// 实例化 选择按钮
    /// </summary>
    private GameObject m_SelectTarget;

    /// <summary>
    /// 实例化 角度图形
    /// </summary>
    private GameObject m_AngleTarget;

    /// <summary>
    /// 实例化 取消按钮
    /// </summary>
    private GameObject m_ELASCancelButton;

    /// <summary>
    /// 实例化 ELASGround
    /// </summary>
    private GameObject m_ELASGround;

    /// <summary>
    /// 实例化 ELAS - 数字面板
    /// </summary>
    private GameObject m_ELASNumberPanel;

    /// <summary>
    /// 实例化 ELAS - 数字面板 - 数字
    /// </summary>
    private GameObject m_ELASNumberPanelText;

    /// <summary>
    /// 实例化 ELAS选择面板
    /// </summary>
    private GameObject m_ELASelectTargetPanel;

    /// <summary>
    /// ELASFunctionGot - 拷贝体
    /// </summary>
    private GameObject m_ELASFunctionGot;

    /// <summary>
    /// 备份 - 选择目标组
    /// </summary>
    private GameObject m_SelectTargetGroup;

    /// <summary>
    ///  备份 - 目标按钮组
    /// </summary>
    private GameObject m_TargetButtonGroup;

    /// <summary>
    /// 参考点 - 主目标图形中心点
    /// </summary>
    private GameObject m_TargetGoalDot;

    /// <summary>
    /// 参考点 - 选择目标组父级
    /// </summary>
    private GameObject m_SelectTargetGoalDot;

    /// <summary>
    /// 参考点 - 编号目标按钮基点
    /// </summary>
    private GameObject m_NumberButtonGoalDot;

    /// <summary>
    /// 参考点 - 目标按钮组父级
    /// </summary>
    private GameObject m_TargetButtonGoalDot;

    /// <summary>
    /// 参考点 - 实际面板位置
    /// </summary>
    private GameObject m_PanelGoalDot;

    /// <summary>
    /// 参考点 - 实际数字面板位置
    /// </summary>
    private GameObject m_NumberPanelGoalDot;

    /// <summary>
    /// 参考点 - 错误坠落基点
    /// </summary>
    private GameObject m_ErrorGoalDot;

    /// <summary>
    /// 背景 - Prefab
    /// </summary>
    private GameObject m_BackGroundPrefab;

    /// <summary>
    /// 实例化场景 - 背景
    /// </summary>
    private GameObject m_BackGround;

    /// <summary>
    /// 实例化场景 - 有顶工具栏的顶部
    /// </summary>
    private GameObject m_BackGroundTop;

    #endregion

    #region Data Structure 数据结构

    /// <summary>
    /// 类型
    /// </summary>
    private enum ArrangeType
    {
        /// <summary>
        /// ArrangeTarget handles the first two values and CentreArrangeTarget the next two. Neither
        /// switch has a case for the MoreRow values, so passing one of those leaves every position
        /// unchanged without logging anything.
        /// </summary>
        OneRowRandomNumHorizontal,      //  水平一排并不固定编号
        OneRowRandomNumVertical,        //  垂直一排并不固定编号
        /// <summary>
        /// In this class CentreArrangeTarget is only called with CentreArrangeHorizontal and three
        /// shape buttons, an odd count, so its middle button stays put.
        /// </summary>
        CentreArrangeHorizontal,        //  中心位置水平排列    -- 单数且大于1的个数
        CentreArrangeVertical,          //  中心位置垂直排列    -- 单数且大于1的个数
        MoreRowFixedNumHorizontal,      //  多排并且固定编号排序
        MoreRowFixedNumVertical
    }

    #endregion

    #region 变量空间

    /// <summary>
    /// 边长
    /// </summary>
    private float[] m_SideLong = new float[8] {3.83f, 3.31f ,2.34f ,2.1f, 1.79f ,1.66f, 1.5f, 1.42f };

    /// <summary>
    /// 题目索引插值
    /// </summary>
    private int m_IndexOffset = 3;

    /// <summary>
    /// 操作同一目标物体次数
    /// </summary>
    private int m_maxResult = 10;

    /// <summary>
    /// GoalNumber
    /// </summary>
    private int m_maxTest = 7;

    /// <summary>
    /// 目标图形着色色彩
    /// </summary>
    private Color32 m_TargetChangeColor = new Color32(137, 62, 27 ,255);

    /// <summary>
    /// 目标图形错误色彩
    /// </summary>
    private Color32 m_TargetErrorColor = new Color32(255, 90, 90, 255);

    /// <summary>
    /// 选择目标操作列表
    /// </summary>
    private List<GameObject> m_SelectTargetIst = new List<GameObject>();

    /// <summary>
    /// 选择目标 - 操作用按钮列表
    /// </summary>
    private List<GameObject> m_TargetButtonIst = new List<GameObject>();

    /// <summary>
    /// iTween 归位 - 所有 - 目标图形点列表
    /// </summary>
    private List<GameObject> m_AllTargetDotIst = new List<GameObject>();

    /// <summary>
    /// iTween 归位 - 所有 - 目标图形聚焦标点
    /// </summary>
    private List<GameObject> m_AllCloseDotIst = new List<GameObject>();

    /// <summary>
    /// 操作正确目标列表
    /// </summary>
    private List<GameObject> m_RightTargetIst = new List<GameObject>();

    /// <summary>
    /// 操作错误目标列表
    /// </summary>
    private List<GameObject> m_ErrorTargetIst = new List<GameObject>();

    /// <summary>
    /// 动态角度图形列表
    /// </summary>
    private List<GameObject> m_ELASAngleIst = new List<GameObject>();

    /// <summary>
    /// 静态目标物体
    /// </summary>
    private List<GameObject> m_ELASTargetObjectIst = new List<GameObject>();

    #endregion

    #region 框架函数 - Initialization

    /// <summary>
    /// Order matters here. LoadAssetBundle fills the prefab fields that InitAllfont and
    /// InitBackGround read. InitBackGround fills m_ELASTargetObjectIst, whose count bounds the
    /// random picks in InitGameVariables. BuildSectionUI needs the ground, the reference-dot rig
    /// and the pre-rolled questions, so it must come last.
    /// </summary>
    void Start()
    {
        BuildCommonUI();

        // Zero selects the first pre-rolled question and also makes InitPritAndAllDot look up the
        // reference dots, which it does only for question 0.
        m_currentTest = 0;

        LoadAssetBundle();

        InitAllfont();

        InitBackGround();
        
        InitGameVariables();

        BuildSectionUI();
    }

    /// <summary>
    /// 实时更新函数
    /// </summary>
    void Update()
    {
        // While a numbered button is hovered, or previewed on a tablet, m_IsRefurbish keeps the
        // number panel glued above it every frame. p_blocked pauses the tracking without clearing
        // the flag.
        if (m_IsRefurbish && !p_blocked)
        {
            RefurbishNumPanel(m_buttonNumber);
        }
    }

    /// <summary>
    /// 刷新数字面板方法
    /// </summary>
    /// <param name="Int">当前操作按钮编号</param>
    private void RefurbishNumPanel(int Int)
    {
        // Buttons are named "1".."N" and stored in that order, so number Int lives at list index
        // Int-1. Int 0 is the cancel button, which is not in the list. Example: Int 4 puts the
        // panel 0.5 above m_SelectTargetIst[3] and shows "4".
        if (Int > 0)
        {
            m_ELASNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int - 1].transform.position.x, m_SelectTargetIst[Int - 1].transform.position.y + 0.5f, 0);

            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
        else
        {
            m_ELASNumberPanel.transform.position = new Vector3(m_ELASCancelButton.transform.position.x, m_ELASCancelButton.transform.position.y + 0.5f, 0);

            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
    }

    #endregion

    #region  Set To Do Function - 设置每个关卡的变量

    /// <summary>
    /// 加载Asset资源
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Each name must match an asset in p_assetBundle. InitAllfont, InitBackGround and the Init
        // methods called from BuildSectionUI read these prefab fields, so this has to run before
        // them.
        m_ELASGroundPrefab = p_assetBundle.LoadAsset<GameObject>("ELASGround");
        m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASAnglePackage");
        m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetObjectPackage");
        m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberPanel");
        m_ELASSideButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASSideButton");
        m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetButton");
        m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASCancelButton");
        m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASAngleButton");
        m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ELASFunctionGot");
        m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASelectTargetPanel");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Huang");
    }

    /// <summary>
    /// 初始化所有文本字体
    /// </summary>
    private void InitAllfont()
    {
        // Font and material are set on the prefab itself, so every number panel instantiated from
        // it later inherits them. A TextMesh draws with its MeshRenderer material, which has to
        // carry the font's texture.
        m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// 动态改变 场景背景 方法
    /// </summary>
    /// <param name="BG">背景</param>
    private void ChangeBackGround(GameObject BG)
    {
        // Half the scene height in world units. The top strip is placed so that its upper edge
        // sits this far above the Background object's origin.
        float _SceneHalfSize = 6f;

        // The scene must already contain an active object named Background. Only its sprite is
        // swapped, and the prefab is never instantiated; GameObject.Find returns null when no such
        // object exists, and the next line would then throw.
        m_BackGround = GameObject.Find("Background");

        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;

        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        // The optional Top child becomes a separate sprite at sorting order 90, so it draws over
        // the background at 0 and the player at 20. Without it only a log line is written.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0, _SceneHalfSize - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    /// <summary>
    /// 初始化背景场景
    /// </summary>
    private void InitBackGround()
    {
        // 缓存实例
        float _SceneHalfSize = 6f;

        // The two package prefabs are read, not instantiated. Their children become template
        // lists, addressed by child position, from which InitAngle and InitTarget make copies.
        ChangeBackGround(m_BackGroundPrefab);

        for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++)
        {
            m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++)
        {
            m_ELASTargetObjectIst.Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).gameObject);
        }

        #region 地面 - 功能点

        m_ELASGround = Instantiate(m_ELASGroundPrefab);

        m_ELASGround.name = "Ground";

        // The ground's centre is raised by its half height so that its bottom edge rests at -6.
        // BuildSectionUI and ErrorDropOut then use the ground's y as the floor for the player and
        // for falling pieces.
        m_ELASGround.transform.position = new Vector3(0, -_SceneHalfSize + m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        #endregion

        #region 功能点实现

        // This rig lives for the whole section. InitPritAndAllDot finds the named reference dots
        // under it, and ClearALLTarget never destroys it, so the cached dot references stay valid
        // across rebuilds.
        m_ELASFunctionGot = Instantiate(m_ELASFunctionGotPrefab);

        m_ELASFunctionGot.name = "ELASFunctionGot";

        m_ELASFunctionGot.transform.position = Vector3.zero;

        #endregion
    }

    /// <summary>
    /// 变量控制场景
    /// </summary>
    protected override void InitGameVariables()
    {
        #region 当前关卡

        // The level picks the quiz mode: 0 is counting pieces for one shape, 1 is choosing a shape
        // for a shown row of pieces.
        m_currentLevel = GameController.Instance.currentLevel;

        #endregion

        #region 生成题目

        #region 生成【题目和和作答】所需图形索引

        // One entry per question, m_maxTest (7) in all. Each is read later through m_currentTest,
        // so the arrays are rolled once here and reused by every rebuild.
        m_TargetIndex = new List<int>[m_maxTest];

        m_CurrentIndex = new int[m_maxTest];

        m_CurrentType = new int[m_maxTest];

        bool T = false;

        bool N = false;

        for (int i = 0; i < m_maxTest; i++)
        {
            // Level 0 needs one shape per question and level 1 three different ones. For any other
            // level TempTargetNum stays at its default of 0 and every list stays empty.
            if (m_currentLevel == 0)
            {
                TempTargetNum = 1;              
            }
            else if (m_currentLevel == 1)
            {
                TempTargetNum = 3;
            }

            m_TargetIndex[i] = new List<int>();

            // Draws until enough distinct template indices are collected, throwing away repeats.
            // The template list must hold at least TempTargetNum shapes, or this loop never ends.
            while (m_TargetIndex[i].Count < TempTargetNum)
            {
                m_TempTargetIndex = Random.Range(0, m_ELASTargetObjectIst.Count);

                if (m_TargetIndex[i].Count == 0)
                {
                    m_TargetIndex[i].Add(m_TempTargetIndex);
                }
                else
                {
                    // The flag is reset before each comparison pass, so a repeat found on an
                    // earlier draw does not block this one.
                    T = false;

                    for (int j = 0; j < m_TargetIndex[i].Count; j++)
                    {
                        if (m_TempTargetIndex == m_TargetIndex[i][j])
                        {
                            T = true;
                            break;
                        }
                    }

                    if (!T)
                    {
                        m_TargetIndex[i].Add(m_TempTargetIndex);
                    }
                }
            }

            // Level 1 only: pick which of the three shapes the row of pieces will show, re-rolling
            // until the choice differs from the previous question's. Example: a previous choice of
            // 2 leaves 0 or 1. Single-shape lists keep m_CurrentIndex at its default 0.
            if (m_TargetIndex[i].Count > 1)
            {
                N = true;

                while (N)
                {
                    m_TempCurrentIndex = Random.Range(0, m_TargetIndex[i].Count);

                    if (i == 0)
                    {
                        m_CurrentIndex[i] = m_TempCurrentIndex;
                        N = false;
                    }
                    else if (m_CurrentIndex[i - 1] != m_TempCurrentIndex)
                    {
                        m_CurrentIndex[i] = m_TempCurrentIndex;
                        N = false;
                    }
                }
            }

            // Random.Range with int arguments excludes the upper bound, so this is 0 (sides:
            // SideDot paths and side buttons) or 1 (angles: AngleDot paths and angle buttons).
            m_CurrentType[i] = Random.Range(0, 2);
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// 初始化参考目标点 与 所有关联目标点
    /// 每问只需要初始化一次
    /// </summary>
    private void InitPritAndAllDot()
    {
        // The dot objects are looked up only for the first question. The rig outlives every
        // rebuild, so later questions reuse the cached references, while the positions below are
        // reapplied on every build.
        if (m_currentTest == 0)
        {
            m_TargetGoalDot = m_ELASFunctionGot.transform.Find("TargetGoalDot").gameObject;

            m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;

            m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find("TargetButtonGoalDot").gameObject;

            m_PanelGoalDot = m_ELASFunctionGot.transform.Find("PanelGoalDot").gameObject;

            m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find("NumberPanelGoalDot").gameObject;

            m_ErrorGoalDot = m_ELASFunctionGot.transform.Find("ErrorGoalDot").gameObject;
        }

        m_TargetGoalDot.transform.localPosition = new Vector3(0, 2, 0);

        m_PanelGoalDot.transform.localPosition = new Vector3(0, -3, 0);

        // This line and the number-panel line read the world positions of dots set just above
        // them. PanelGoalDot must therefore be placed before SelectTargetGoalDot, and
        // SelectTargetGoalDot before NumberPanelGoalDot.
        m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5, m_PanelGoalDot.transform.position.y, 0);

        m_TargetButtonGoalDot.transform.localPosition = new Vector3(0, 2, 0);

        m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + 0.3f, 0);

        m_ErrorGoalDot.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 构建场景 2014-12-18 优化完毕
    /// </summary>
    protected override void BuildSectionUI()
    {
        // The player is hidden until Finish shows it. It is parked at x -8 with its centre raised
        // by half its rendered height above the ground's y, and drawn at order 20.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;

        p_player.gameObject.SetActive(false);

        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        p_player.transform.position = new Vector3(-8, m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);

        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        // Reference dots come first because everything below is placed from them. The empty parent
        // groups come next because the buttons are attached to them.
        InitPritAndAllDot();
        
        InitGroup();

        InitSelectTargetPanel();       

        // Level 0: show one shape at TargetGoalDot, collect its side or angle dots, and offer ten
        // clickable pieces plus cancel. The number panel stays hidden until a numbered button is
        // hovered.
        if (m_currentLevel == 0)
        {
            InitTarget(m_TargetIndex[m_currentTest][0]);

            ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);

            // IsSelect true gives every piece and the cancel button an OnMouseAction, so
            // MouseActions receives their events.
            InitSelectTarget(10, m_SelectTargetGoalDot, true);

            InitNumberPanel();

            m_ELASNumberPanel.SetActive(false);
        }
        else if (m_currentLevel == 1)
        {
            InitTargetButton();

            // Level 1: the row length is the displayed shape's template index plus m_IndexOffset,
            // the same number written into that shape's button name. Example: index 2 gives five
            // pieces and a shape button named "5". The row is shown but not clickable.
            InitSelectTarget(m_TargetIndex[m_currentTest][m_CurrentIndex[m_currentTest]] + m_IndexOffset, m_SelectTargetGoalDot, false);
        }
    }

    /// <summary>
    /// 初始化操作组 & 选择备份组
    /// </summary>
    private void InitGroup()
    {
        // Fresh parents are made on each build, and ClearALLTarget destroys the old ones.
        // MouseActions decides what a sender is by its parent's name, so these two names must not
        // change.
        m_SelectTargetGroup = new GameObject("SelectButtonGroup");

        m_SelectTargetGroup.transform.position = Vector3.zero;

        m_TargetButtonGroup = new GameObject("TargetButtonGroup");

        m_TargetButtonGroup.transform.position = Vector3.zero;
    }

    /// <summary>
    /// 初始化题干目标
    /// </summary>
    private void InitTarget(int Index)
    {
        // The copy is named CurrentTarget because HideSelectTargetPanelAndMoveTarget finds it by
        // the path Target/CurrentTarget inside a level-1 shape button. In level 1 this field ends
        // up holding the last of the three copies until a button is chosen.
        m_ELASTargetObject = Instantiate(m_ELASTargetObjectIst[Index]);

        m_ELASTargetObject.name = "CurrentTarget";

        m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
    }

    /// <summary>
    /// 3-29 遍历当前目标子图形层级点列表
    /// 遍历目标实体类型点
    /// 遍历目标聚焦类型点
    /// 从小到大
    /// </summary>
    private void ErgodicTargetDot(GameObject InitTarget, int StateType)
    {
        // Cleared first because level 1 calls this again for the chosen shape. TargetDot children
        // are where pieces land first and CloseDot children where they finally settle. Both lists
        // follow child order, so piece i pairs with dot i. A StateType other than 0 or 1 leaves
        // both empty.
        m_AllTargetDotIst.Clear();

        m_AllCloseDotIst.Clear();

        if (StateType == 0)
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

    /// <summary>
    /// 初始化选择面板
    /// </summary>
    private void InitSelectTargetPanel()
    {
        m_ELASelectTargetPanel = Instantiate(m_ELASelectTargetPanelPrefab);

        m_ELASelectTargetPanel.name = "ELASelectTargetPanel";

        // The panel sits at PanelGoalDot. It is faded out when a choice is committed and destroyed
        // by ClearALLTarget.
        m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
    }

    /// <summary>
    /// 初始化选择操作目标组 ( 组合键里的按钮初始化 )
    /// 3-29 优化： 目标 + 1 个取消按钮 + 角度图形
    /// s1： 实例化取消数字按钮 （Parent == m_SelectTargetGroup） AddOnMouseAction
    /// s2： 根据【取消数字按钮】实例化其它的【数字1~10按钮以上的单数】（Parent == m_SelectTargetGroup）
    /// s3： 根据Bool 变量添加OnMouseAction 脚本类
    /// </summary>
    private void InitSelectTarget(int TargetNum, GameObject Pos ,bool IsSelect)
    {
        // The cancel button is named "0" so that int.Parse in MouseActions gives a count of zero.
        // It gets Pos's world position as its local position, which is the same spot because the
        // group sits at the origin.
        m_ELASCancelButton = Instantiate(m_ELASCancelButtonPrefab);

        m_ELASCancelButton.name = "0";

        m_ELASCancelButton.transform.parent = m_SelectTargetGroup.transform;

        m_ELASCancelButton.transform.localPosition = Pos.transform.position;

        m_ELASCancelButton.AddComponent<OnMouseAction>();

        // Piece i is named i+1 and appended in order. RefurbishNumPanel, the highlight loops and
        // HideUnnecessaryTarget all rely on this name-to-index rule.
        for (int i = 0; i < TargetNum; i++)
        {
            if (m_CurrentType[m_currentTest] == 0)
            {
                m_SelectTarget = Instantiate(m_ELASSideButtonPrefab);
            }
            else if (m_CurrentType[m_currentTest] == 1)
            {
                m_SelectTarget = Instantiate(m_ELASAngleButtonPrefab);
            }

            m_SelectTarget.name = (i + 1).ToString();

            m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;

            // Every piece starts one unit right of the cancel button, and ArrangeTarget then
            // chains the rest from the first. Example with Pos at x -5: cancel at -5, piece 1 at
            // -4, piece 10 at 5.
            m_SelectTarget.transform.localPosition = new Vector3(Pos.transform.position.x + 1, Pos.transform.position.y, Pos.transform.position.z);

            if (IsSelect)
            {
                m_SelectTarget.AddComponent<OnMouseAction>();
            }
            else
            {
                // Non-clickable row for level 1: the cancel button is hidden and each piece
                // already shows its Enter art instead of Idle, as a committed selection would.
                m_ELASCancelButton.SetActive(false);
                m_SelectTarget.transform.Find("Enter").gameObject.SetActive(true);
                m_SelectTarget.transform.Find("Idle").gameObject.SetActive(false);
            }

            m_SelectTargetIst.Add(m_SelectTarget);
        }

        // Keeps the first piece in place and puts each next one 1 unit right of the one before it.
        ArrangeTarget(m_SelectTargetIst, 1, 0, ArrangeType.OneRowRandomNumHorizontal);

        if (m_CurrentType[m_currentTest] == 1)
        {
            // Angle pieces are lifted by half the Idle sprite height of the last piece created.
            // All pieces in a row come from one prefab, so any of them would give the same value.
            float changeY = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;

            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                m_SelectTargetIst[i].transform.position = new Vector3(m_SelectTargetIst[i].transform.position.x, m_SelectTargetIst[i].transform.position.y + changeY, 0);
            }
        }
    }

    /// <summary>
    /// 初始化动态角度图形 ( 组 )
    /// </summary>
    /// <param name="Index">索引</param>
    /// <param name="Num">个数</param>
    /// <param name="Parent">父级GameObject 数组引用体</param>
    private void InitAngle(int Index ,int Num ,List<GameObject> Parent)
    {
        // Num must not exceed Parent.Count. Each copy goes under a piece's Target child and is
        // named AngleTarget, the path ErrorFlicker uses for angle pieces.
        // ShowRelativelyTargetAngle later enables Target to reveal it.
        for (int i = 0; i < Num; i++)
        {
            m_AngleTarget = Instantiate(m_ELASAngleIst[Index]);

            m_AngleTarget.name = "AngleTarget";

            m_AngleTarget.transform.parent = Parent[i].transform.Find("Target").transform;

            m_AngleTarget.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// 初始化目标按钮组 ( 组合图形里的按钮初始化，每一个TargetButton 存放一个图形 )
    /// 三个，根据索引随机生成
    /// </summary>
    private void InitTargetButton()
    {
        // Exactly three buttons, matching the three indices rolled for level 1. Each name is its
        // shape's template index plus m_IndexOffset, which HideBtn later parses.
        for (int i = 0; i < 3; i++)
        {
            m_ELASTargetButton = Instantiate(m_ELASTargetButtonPrefab);

            InitTarget(m_TargetIndex[m_currentTest][i]);

            // The shape copy rides inside the button's Target child, so it moves and is destroyed
            // with the button.
            m_ELASTargetObject.transform.parent = m_ELASTargetButton.transform.Find("Target");

            m_ELASTargetObject.transform.localPosition = Vector3.zero;

            m_ELASTargetButton.name = ( m_TargetIndex[m_currentTest][i] + m_IndexOffset ).ToString();

            m_ELASTargetButton.transform.parent = m_TargetButtonGroup.transform;

            m_ELASTargetButton.transform.localPosition = m_TargetButtonGoalDot.transform.position;

            m_ELASTargetButton.AddComponent<OnMouseAction>();

            m_TargetButtonIst.Add(m_ELASTargetButton);
        }

        // All three start stacked at TargetButtonGoalDot. Centring with spacing 5 leaves the
        // middle one in place and moves the outer ones by -5 and +5. HideBtn later slides the
        // chosen one to x 0.
        CentreArrangeTarget(m_TargetButtonIst, 5, false, ArrangeType.CentreArrangeHorizontal);
    }

    /// <summary>
    /// 初始化选择数字面板
    /// </summary>
    private void InitNumberPanel()
    {
        // Only level 0 creates the panel. MouseActions shows, moves and fades it, and Update moves
        // it while m_IsRefurbish is set.
        m_ELASNumberPanel = Instantiate(m_ELASNumberPanelPrefab);

        m_ELASNumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;

        // The Text child is cached so that RefurbishNumPanel can set the shown count without
        // searching each frame.
        m_ELASNumberPanelText = m_ELASNumberPanel.transform.Find("Text").gameObject;
    }

    #endregion

    #region 排序函数

    /// <summary>
    /// 排序函数 - A
    /// OneRowRandomNumHorizontal, OneRowRandomNumVertical水平垂直排序方法
    /// </summary>
    /// <param name="Ist">操作对象列表</param>
    /// <param name="ObjdistanceX">水平间距</param>
    /// <param name="ObjdistanceY">垂直间距</param>
    /// <param name="arrangeType">操作类型</param>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // The first element stays where it is, and each next one is placed from the position the
        // previous one just got, so the row grows right (or up) from the first. Example: spacing 1
        // gives x, x+1, x+2.
        if (Ist.Count > 0)
        {
            //  根据类型做不同调整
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
            }
        }
        else
        {
            // An empty list only logs an error; nothing is moved.
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// 排序函数 - A
    /// CentreArrangeHorizontal, CentreArrangeVertical 中心排列函数
    /// </summary>
    /// <param name="Ist">操作对象列表</param>
    /// <param name="Objdistance">间距</param>
    /// <param name="IsTween">是否启用iTween 方式</param>
    /// <param name="arrangeType">操作类型</param>
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween,ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    {
                        // A single item is already centred, so nothing moves.
                        if (Ist.Count == 1)
                        {
                            return;
                        }

                        // Even count: the two middle items move half a spacing outward, and each
                        // further item one more spacing. Offsets are added to each item's current
                        // x, so all items are expected to start at one shared point. Example: four
                        // items at x 0 with spacing 2 end at -3, -1, 1, 3.
                        if (Ist.Count % 2 == 0)
                        {
                            float ObjTempPosition = Objdistance / 2;

                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (i == ((Ist.Count / 2) - 1))
                                {
                                    // With IsTween the move is animated over 1 second with an
                                    // overshoot ease. Otherwise it is applied at once.
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - ObjTempPosition, "time", 1f, "easeType", iTween.EaseType.easeOutBack));
                                    }
                                    else
                                    {
                                        // A value computed from the world x is written into
                                        // localPosition. This lands on the intended spot while the
                                        // parent sits at the origin with unit scale, as the groups
                                        // from InitGroup do.
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - ObjTempPosition, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    }

                                    ObjTempPosition += Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - ObjTempPosition, "easeType", iTween.EaseType.easeOutBack, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - ObjTempPosition, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }

                                    ObjTempPosition += Objdistance;
                                }
                            }

                            float ObjTempPositionPosition = Objdistance / 2;

                            for (int i = Ist.Count / 2; i < Ist.Count; i++)
                            {
                                if (i == ((Ist.Count / 2)))
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + ObjTempPositionPosition, "easeType", iTween.EaseType.easeOutBack, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + ObjTempPositionPosition, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                    }

                                    ObjTempPositionPosition += Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + ObjTempPositionPosition, "easeType", iTween.EaseType.easeOutBack, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + ObjTempPositionPosition, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }

                                    ObjTempPositionPosition += Objdistance;
                                }
                            }
                        }
                        else
                        {
                            // Odd count: the middle item at index Count/2 is left alone, and its
                            // neighbours move out by one spacing, then two, and so on. Example:
                            // three items with spacing 5 end at -5, 0 and +5 from their shared
                            // start.
                            float ObjTempPosition = Objdistance;

                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - ObjTempPosition, "easeType", iTween.EaseType.easeOutBack, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - ObjTempPosition, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }

                                ObjTempPosition += Objdistance;
                            }

                            float ObjTempPositionPosition = Objdistance;

                            for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + ObjTempPositionPosition, "easeType", iTween.EaseType.easeOutBack, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + ObjTempPositionPosition, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }

                                ObjTempPositionPosition += Objdistance;
                            }
                        }

                        break;
                    }
                case ArrangeType.CentreArrangeVertical:
                    {
                        // Same scheme along y. The even and odd blocks below are separate checks
                        // rather than an if/else.
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        
                        #region 偶数个图形的中心排列

                        if (Ist.Count % 2 == 0)
                        {
                            float ObjTempPosition = Objdistance / 2;

                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (i == ((Ist.Count / 2) - 1))
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - ObjTempPosition, "time", 1f, "easeType", iTween.EaseType.easeOutBack));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - ObjTempPosition, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    }

                                    ObjTempPosition += Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - ObjTempPosition, "easeType", iTween.EaseType.easeOutBack, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - ObjTempPosition, Ist[i].transform.position.z);
                                    }

                                    ObjTempPosition += Objdistance;
                                }
                            }

                            float ObjTempPositionPosition = Objdistance / 2;

                            for (int i = Ist.Count / 2; i < Ist.Count; i++)
                            {
                                if (i == ((Ist.Count / 2)))
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + ObjTempPositionPosition, "easeType", iTween.EaseType.easeOutBack, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + ObjTempPositionPosition, Ist[Ist.Count / 2].transform.position.z);
                                    }

                                    ObjTempPositionPosition += Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + ObjTempPositionPosition, "easeType", iTween.EaseType.easeOutBack, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + ObjTempPositionPosition, Ist[i].transform.position.z);
                                    }

                                    ObjTempPositionPosition += Objdistance;
                                }
                            }
                        }

                        #endregion

                        #region 奇数个图形中心排列

                        // Odd counts only, using the same outward stepping as the horizontal case
                        // but along y.
                        if (Ist.Count.ToString() != "2" && Ist.Count % 2 != 0)
                        {
                            float ObjTempPosition = Objdistance;

                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - ObjTempPosition, "easeType", iTween.EaseType.easeOutBack, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - ObjTempPosition, Ist[i].transform.position.z);
                                }

                                ObjTempPosition += Objdistance;
                            }

                            float ObjTempPositionPosition = Objdistance;

                            for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + ObjTempPositionPosition, "easeType", iTween.EaseType.easeOutBack, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + ObjTempPositionPosition, Ist[i].transform.position.z);
                                }

                                ObjTempPositionPosition += Objdistance;
                            }
                        }

                        #endregion

                        break;
                    }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    #endregion

    #region 重做函数 ( iOSRedoButton 触发)

    /// <summary>
    /// 重做函数
    /// </summary>
    private void RedoCurrentTest()
    {
        // Redo is ignored while an animation chain runs. Otherwise the confirm button is hidden
        // and the same question is rebuilt, since m_currentTest is left unchanged.
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);

            m_currentTestIsCorrect = false;

            NewTest();
        }
    }

    #endregion

    #region 鼠标 - UP DOWN DRAG 响应函数

    /// <summary>
    /// iOSConfirmButton - Enter 触发
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // The tablet flow has two steps. Touching a numbered button previews the count and shows
        // the confirm button, and pressing confirm commits. A shape button commits when released
        // after a press, unless an exit cancelled the press first.
        switch (eventString)
        {
            case "enter":
                {
                    #region Enter

                    // Enter on a numbered button first clears every highlight left by an earlier
                    // preview, then lights pieces 1..n and the touched button. For cancel ("0")
                    // only cancel's own Enter art is shown.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);

                        m_IsRefurbish = false;

                        m_ELASNumberPanel.SetActive(false);

                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);

                        for (int i = 0; i < m_SelectTargetIst.Count; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        }

                        m_IsRefurbish = true;

                        m_ELASNumberPanel.SetActive(true);

                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);

                        for (int i = 0; i < m_buttonNumber; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }

                        // The confirm button appears only after a numbered button has set a count.
                        ChangeiOSConfirmButton(true);
                    }

                    #endregion

                    break;
                }
            case "exit":
                {
                    #region Exit

                    // An exit from the pressed shape button cancels the press, so the following up
                    // does nothing.
                    if (sender != p_iOSConfirmButton)
                    {
                        if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                        {
                            if (m_IsSelectButtonClick == m_buttonName)
                            {
                                m_IsSelectButtonClick = null;

                                m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                            }
                        }
                    }

                    #endregion

                    break;
                }
            case "down":
                {
                    #region Down

                    // Same commit as a desktop click on a numbered button. It uses the
                    // m_buttonNumber stored by the last preview, since MouseActions never
                    // overwrites m_buttonName with the confirm button.
                    if (sender == p_iOSConfirmButton)
                    {
                        RefurbishNumPanel(m_buttonNumber);

                        m_ELASNumberPanel.SetActive(true);

                        // The panel is faded to transparent over 0.5 s rather than deactivated.
                        iTween.ColorTo(m_ELASNumberPanel, iTween.Hash("a", 0, "time", 0.5f));

                        m_ELASCancelButton.SetActive(false);

                        for (int i = 0; i < m_buttonNumber; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                        }

                        // Locks all input through MouseActions. Only NewTest clears this flag
                        // again.
                        m_duringAnimation = true;

                        HideUnnecessaryTarget();

                        // Zero pieces can never complete a shape, so the selection panel fades out
                        // and the shape drops at once, skipping the fly-in.
                        if (m_buttonNumber == 0)
                        {
                            iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", gameObject));

                            ErrorDropOut(m_CurrentType[m_currentTest]);
                        }
                        else
                        {
                            HideSelectTargetPanelAndMoveTarget();
                        }

                        ChangeiOSConfirmButton(false);
                    }
                    else
                    {
                        if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                        {
                            // Remembers which shape button was pressed so that a later up or exit
                            // can tell whether this press still counts.
                            m_IsSelectButtonClick = m_buttonName;

                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        }
                    }

                    #endregion

                    break;
                }
            case "up":
                {
                    #region Up

                    if (sender != p_iOSConfirmButton)
                    {
                        if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                        {
                            // Commits only if no exit cleared the press. The rim stays on and
                            // HideBtn runs 0.3 s later.
                            if (m_IsSelectButtonClick != null)
                            {
                                m_IsSelectButtonClick = null;

                                m_buttonName.transform.Find("Rim").gameObject.SetActive(true);

                                m_duringAnimation = true;

                                Invoke("HideBtn", 0.3f);
                            }
                        }
                    }

                    #endregion

                    break;
                }
        }
    }

    /// <summary>
    /// 鼠标响应
    /// </summary>
    /// <param name="sender">发送方</param>
    /// <param name="eventString">Enter Exit Down Up</param>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // While an animation chain runs, all input is dropped, including the base class handling.
        if (m_duringAnimation)
            return;

        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;

        // Redo reacts to the press itself, not to release.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status-bar children stop here, so they never reach the quiz handling below.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // The confirm button is left out so that, on tablets, m_buttonName still names the
        // previewed button when confirm is pressed.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }

        // Tablets take the two-step flow in iOSMouseActions; other devices commit on a single
        // click below.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    {
                        #region Enter

                        // Hovering a shape button shows its rim, and leaving hides it again.
                        if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        }

                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            // The count comes from the button's name: "0" for cancel, "1".."10"
                            // for pieces. Hovering piece 4 lights pieces 1 to 4 and makes Update
                            // keep the panel above it.
                            m_buttonNumber = int.Parse(m_buttonName.name);

                            m_IsRefurbish = true;

                            m_ELASNumberPanel.SetActive(true);

                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);

                            for (int i = 0; i < m_buttonNumber; i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                        }

                        #endregion

                        break;
                    }
                case "exit":
                    {
                        #region Exit
                        
                        if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        }

                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            // Leaving clears every highlight in the row, not only 1..n, and stops
                            // the panel tracking.
                            m_buttonNumber = int.Parse(m_buttonName.name);

                            m_IsRefurbish = false;

                            m_ELASNumberPanel.SetActive(false);

                            m_buttonName.transform.Find("Enter").gameObject.SetActive(false);

                            for (int i = 0; i < m_SelectTargetIst.Count; i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            }
                        }

                        #endregion

                        break;
                    }
                case "down":
                    {
                        #region Down
                        
                        // Clicking a shape button locks input and leaves 0.3 s for the rim to show
                        // before HideBtn removes the other buttons.
                        if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);

                            m_duringAnimation = true;

                            Invoke("HideBtn", 0.3f);
                        }

                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            // The commit starts here: panel placed and faded, cancel hidden,
                            // pieces 1..n switched to Enter art, input locked, the rest of the row
                            // removed. Zero drops the shape, and any other count starts the
                            // fly-in.
                            m_buttonNumber = int.Parse(m_buttonName.name);

                            RefurbishNumPanel(m_buttonNumber);

                            m_ELASNumberPanel.SetActive(true);

                            iTween.ColorTo(m_ELASNumberPanel, iTween.Hash("a", 0, "time", 0.5f));

                            m_ELASCancelButton.SetActive(false);

                            for (int i = 0; i < m_buttonNumber; i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                                m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                            }

                            m_duringAnimation = true;

                            HideUnnecessaryTarget();

                            if (m_buttonNumber == 0)
                            {
                                iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", gameObject));

                                ErrorDropOut(m_CurrentType[m_currentTest]);
                            }
                            else
                            {
                                HideSelectTargetPanelAndMoveTarget();
                            }
                        }

                        #endregion

                        break;
                    }
            }
        }
    }

    //--------------------------------------------------------------------

    /// <summary>
    /// 隐藏 点击数字键以上的所有目标 ( 或触发： 数字0的按钮 )
    /// </summary>
    private void HideUnnecessaryTarget()
    {
        // Shrinks and then deactivates every piece past the chosen count. Example: count 4 of 10
        // removes pieces 5 to 10 (indices 4 to 9), and count 0 removes all of them.
        for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++)
        {
            iTween.ScaleTo(m_SelectTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeOutExpo, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[i], "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// Invoke - 0.3f
    /// </summary>
    private void HideBtn()
    {
        // The chosen button is found by reference against m_buttonName, which MouseActions set.
        // Every other shape button shrinks away.
        for (int i = 0; i < m_TargetButtonIst.Count; i++)
        {
            if (m_TargetButtonIst[i] != m_buttonName)
            {
                iTween.ScaleTo(m_TargetButtonIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeOutExpo, "oncomplete", "Hide", "oncompleteparams", m_TargetButtonIst[i], "oncompletetarget", gameObject));
            }
            else
            {
                m_CurrentClickTarget = m_TargetButtonIst[i];

                // The parsed name is the shape's template index plus m_IndexOffset, as written by
                // InitTargetButton.
                m_CurrentClickTargetNumber = int.Parse(m_CurrentClickTarget.name);

                m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);

                // An off-centre choice glides to x 0 after a 1 s delay before the next step. The
                // middle button, already at 0, goes on at once.
                if (m_CurrentClickTarget.transform.position.x != 0)
                {
                    iTween.MoveTo(m_CurrentClickTarget, iTween.Hash("x", 0, "speed", 6, "delay", 1, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget, "oncompletetarget", gameObject));
                }
                else
                {
                    MoveCurrentNumberButton(m_CurrentClickTarget);
                }
            }
        }
    }

    /// <summary>
    /// 通用iTween.ColorTo/ScaleTo 回调函数
    /// </summary>
    /// <param name="I"></param>
    private void Hide(GameObject I)
    {
        // iTween calls this by the name "Hide" on the object given as oncompletetarget, and
        // deactivates the object passed in oncompleteparams. The other callbacks in this chain,
        // and the Invoke targets, are also found by name, so renaming any of them breaks the
        // chain.
        I.SetActive(false);
    }

    /// <summary>
    /// HideBtn 回调函数
    /// </summary>
    /// <param name="I"></param>
    private void MoveCurrentNumberButton(GameObject I)
    {
        // Fades the chosen button's Idle art after 0.5 s and then deactivates it. One second after
        // this call the panel is hidden and the fly-in starts.
        iTween.ColorTo(I.transform.Find("Idle").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", I.transform.Find("Idle").gameObject, "oncompletetarget", gameObject));

        Invoke("HideSelectTargetPanelAndMoveTarget", 1f);
    }

    /// <summary>
    /// 隐藏选择面板  && 移动目标组
    /// </summary>
    private void HideSelectTargetPanelAndMoveTarget()
    {
        //  隐藏选择面板回调函数
        iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", gameObject));

        // Level 1 takes the answer from the chosen shape: its own dots become the targets, and the
        // whole displayed row counts as the number of pieces.
        if (m_currentLevel == 1)
        {
            m_ELASTargetObject = m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject;

            ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);

            m_buttonNumber = m_SelectTargetIst.Count;
        }

        // Dot count minus m_IndexOffset indexes both the angle templates and m_SideLong, so the
        // dot count must be at least 3. With eight m_SideLong entries it may be at most 10 for
        // side questions. Example: 5 dots give index 2 and side length 2.34.
        m_FinalTarget = m_AllTargetDotIst.Count - m_IndexOffset;

        // Only the first m_buttonNumber pieces get an angle graphic; at level 0 the pieces beyond
        // that were already removed by HideUnnecessaryTarget.
        InitAngle(m_FinalTarget, m_buttonNumber, m_SelectTargetIst);

        Distinguish_Right_Error_Dot();

        StartCoroutine(MoveToTargetRelativelyTargetDot());
    }

    /// <summary>
    /// 区分 正确值 & 错误值
    /// </summary>
    private void Distinguish_Right_Error_Dot()
    {
        // Pieces up to the dot count are right, and any beyond it are errors. Example: 4 dots and
        // 6 pieces give pieces 1 to 4 right and 5 to 6 wrong. Three pieces give three right and
        // none wrong, which TargetJudge treats as too few. Only ClearALLTarget empties these
        // lists.
        if (m_buttonNumber <= m_AllTargetDotIst.Count)
        {
            for (int i = 0; i < m_buttonNumber; i++)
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

            for (int i = m_AllTargetDotIst.Count; i < m_buttonNumber; i++)
            {
                m_ErrorTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
    }

    /// <summary>
    /// 移动 地面上的两操作按钮 到位
    /// </summary>
    /// <returns></returns>
    private IEnumerator MoveToTargetRelativelyTargetDot()
    {
        // A one-second pause lets the panel fade and the removed pieces shrink before the correct
        // pieces fly.
        yield return new WaitForSeconds(1f);

        MoveRightTargetList(m_RightTargetIst, m_AllTargetDotIst, m_CurrentType[m_currentTest]);
    }

    /// <summary>
    /// 移动 目标列表 ( 存放两个直接操作目标按钮 ) 到指定位置
    /// </summary>
    /// <param name="Ist">目标列表</param>
    /// <param name="targetIst">目标列表的目标参考点</param>
    /// <param name="StateType">目标图形类型</param>
    private void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst, int StateType)
    {
        // Piece i flies to dot i and takes its rotation, each starting 0.1 s after the previous
        // one (delay 0.5 + 0.1·i) with the same duration. The last piece therefore finishes last,
        // and only it carries the callback. Example: four pieces start at 0.5, 0.6, 0.7 and 0.8 s,
        // and the chain goes on at 1.8 s.
        for (int i = 0; i < Ist.Count; i++)
        {
            if (i == Ist.Count - 1)
            {
                if (StateType == 0)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "ShowRelativelyTargetSide", "oncompletetarget", gameObject));
                }
                else if (StateType == 1)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "ShowRelativelyTargetAngle", "oncompletetarget", gameObject));
                }
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBack));
            }

            iTween.RotateTo(Ist[i], iTween.Hash("rotation", targetIst[i].transform.eulerAngles, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    /// <summary>
    /// 3-31 显示一个边类型变长的动态
    /// </summary>
    private void ShowRelativelyTargetSide()
    {
        // Each correct side piece's Enter sprite is stretched in y to the length stored for this
        // dot count. The last piece moves on to MoveToTargetRelativelyCloseDot when done.
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if (i == m_RightTargetIst.Count - 1)
            {
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1f, "delay", 0.5f,"easetype" , iTween.EaseType.easeOutBack, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
            }
        }
    }

    /// <summary>
    /// 3-31 显示一个角类型变大的动态
    /// </summary>
    private void ShowRelativelyTargetAngle()
    {
        // Enter art fades out while the Target child, holding the AngleTarget from InitAngle, is
        // enabled and faded in from alpha 0.
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));

            m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);

            if (i == m_RightTargetIst.Count - 1)
            {
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
            }
        }
    }

    /// <summary>
    /// 3-31 正确列表归位
    /// </summary>
    private void MoveToTargetRelativelyCloseDot()
    {
        // Moves correct piece i onto close dot i over 0.5 s, so the shape needs at least as many
        // CloseDot as TargetDot children. The last piece passes the question type on to
        // TargetJudge.
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if (i == m_RightTargetIst.Count - 1)
            {
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "TargetJudge", "oncompleteparams", m_CurrentType[m_currentTest], "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.easeOutBack));
            }

            iTween.RotateTo(m_RightTargetIst[i], iTween.Hash("rotation", m_AllCloseDotIst[i].transform.eulerAngles, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.easeOutBack));
        }
    }

    /// <summary>
    /// 目标图形判断
    /// 3-31 方案： 当前操作目标点数等于目标列表个数 == 动画执行， 否则不执行
    /// </summary>
    /// <param name="StateType">类型</param>
    private void TargetJudge(int StateType)
    {
        // The shape is complete only when every close dot holds a piece. Its Target art then fades
        // in, Fill follows after a 2 s delay, and Rim and pieces fade out. ErrorJudge runs 3.5 s
        // later to look for surplus pieces.
        if (m_RightTargetIst.Count == m_AllCloseDotIst.Count)
        {
            m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);

            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));

            m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);

            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject, iTween.Hash("a", 0, "time", 1f, "delay", 2, "easeType", iTween.EaseType.easeOutBack));

            iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_ELASTargetObject.transform.Find("Rim").gameObject, "oncompletetarget", gameObject));

            for (int i = 0; i < m_RightTargetIst.Count; i++)
            {
                iTween.ColorTo(m_RightTargetIst[i],iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_RightTargetIst[i], "oncompletetarget", gameObject));
            }

            Invoke("ErrorJudge", 3.5f);
        }
        else if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            // Too few pieces: flash the pieces that did land, through the sprite that each type
            // shows, then drop the shape.
            if (StateType == 0)
            {
                StartCoroutine(ErrorFlicker(m_RightTargetIst, "Enter", 0.25f));
            }
            else if (StateType == 1)
            {
                StartCoroutine(ErrorFlicker(m_RightTargetIst, "Target/AngleTarget", 0.25f));
            }
        }
    }

    /// <summary>
    /// ErrorJudge By On Invoke 3.5f
    /// </summary>
    private void ErrorJudge()
    {
        // Surplus pieces turn a complete shape into a wrong answer: they flash and then fall.
        if (m_ErrorTargetIst.Count > 0)
        {
            StartCoroutine(ErrorFlicker(m_ErrorTargetIst, "Enter", 0.25f));
        }
        else
        {
            // The only place the answer is marked correct; every drop clears the flag again.
            m_currentTestIsCorrect = true;
            InvokeFinish();
        }
    }

    /// <summary>
    /// 错误角类型闪烁 等待继续函数
    /// </summary>
    /// <returns></returns>
    private IEnumerator ErrorFlicker(List<GameObject> Ist, string Path, float FlickerTime)
    {
        // Timeline: a 1.5 s pause, then error colour, brown, error colour, with FlickerTime
        // between, ending on the error colour before the drop. With 0.25 s the drop starts 2.25 s
        // after the call.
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

    /// <summary>
    /// 3-29 错误做出响应的坠落函数
    /// s1：正确操作目标位置高于错误图元目标 -- 仅需要当前主目标图形
    /// s2：当前操作数等于0时的响应函数
    /// </summary>
    private void ErrorDropOut(int type)
    {
        // Every drop marks the answer wrong, including one that follows a flicker started by
        // TargetJudge.
        m_currentTestIsCorrect = false;

        // Too few pieces (zero included): the whole shape falls until its Target centre rests half
        // its height above the ground. The piece group moves by the same y offset as the shape,
        // since it starts at y 0. The feedback spot is the shape's left edge at y 0.
        if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            m_ErrorGoalDot.transform.position = new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x, 0, 0);

            float _DropPosition = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;

            iTween.MoveTo(m_ELASTargetObject, iTween.Hash("y", _DropPosition, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeOutExpo));

            iTween.MoveTo(m_SelectTargetGroup, iTween.Hash("y", _DropPosition - m_TargetGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeOutExpo, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
        }
        else if (type == 0)
        {
            m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;

            float _DropPosition = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y;

            for (int i = 0; i < m_ErrorTargetIst.Count; i++)
            {
                if (i == 0)
                {
                    if (i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", _DropPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutExpo, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", _DropPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutExpo));
                    }
                }
                else
                {
                    if (i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", _DropPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutExpo, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", _DropPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutExpo));
                    }
                }
            }
        }
        else if (type == 1)
        {
            m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;

            // Surplus angle pieces use the Enter sprite's full height rather than half of it for
            // the resting height.
            float _DropPosition = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;

            for (int i = 0; i < m_ErrorTargetIst.Count; i++)
            {
                if (i == 0)
                {
                    if (i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", _DropPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutExpo, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", _DropPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutExpo));
                    }
                }
                else
                {
                    if (i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", _DropPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutExpo, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", _DropPosition, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutExpo));
                    }
                }
            }
        }
    }

    /// <summary>
    /// InvokeFinish 
    /// </summary>
    private void InvokeFinish()
    {
        // Waits half a second after the last drop or check before the outcome is shown.
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// 正反馈系统
    /// </summary>
    private void Finish()
    {
        // The player is shown for feedback whichever way the answer went.
        p_player.SetActive(true);

        //  正确与错误运行 - 总系统
        if (m_currentTestIsCorrect)
        {
            // Only a correct answer advances the question. The score is the fraction done: the
            // third correct answer gives 3/7, about 0.43. After a wrong answer m_currentTest
            // stays, so the next NewTest rebuilds the same question.
            m_currentTest++;

            float _currentScore = (float)m_currentTest / (float)m_maxTest;
            
            UpdatePlayerOnSuccess();

            UpdateStatusBarOnSuccess(_currentScore);
        }
        else
        {
            UpdatePlayerOnSuccess();
            
            // The middle beacon marks where the mistake happened, at the spot ErrorDropOut chose.
            p_beaconMiddle.SetActive(true);

            FailedEffect();
            
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// 错误反馈函数
    /// </summary>
    private void FailedEffect()
    {
        // Uses the spot set by ErrorDropOut, which always runs before a wrong Finish.
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }

    #endregion

    #region 销毁 && 重建

    /// <summary>
    /// 销毁所有目标
    /// </summary>
    private void ClearALLTarget()
    {
        // Destroying the two groups also removes everything parented to them: the cancel button,
        // the pieces with their AngleTarget copies, and the shape buttons with their shape copies.
        // Ground, background and the reference rig are kept. Destroy takes effect at the end of
        // the frame.
        if (m_ELASTargetObject != null)
        {
            Destroy(m_ELASTargetObject);
        }

        if (m_SelectTargetGroup != null)
        {
            Destroy(m_SelectTargetGroup);
        }

        if (m_TargetButtonGroup != null)
        {
            Destroy(m_TargetButtonGroup);
        }

        if (m_ELASNumberPanel != null)
        {
            Destroy(m_ELASNumberPanel);
        }

        if (m_ELASelectTargetPanel != null)
        {
            Destroy(m_ELASelectTargetPanel);
        }

        // The lists are emptied so that the next build appends from zero;
        // Distinguish_Right_Error_Dot and the Init methods only ever add.
        m_SelectTargetIst.Clear();

        m_AllTargetDotIst.Clear();

        m_AllCloseDotIst.Clear();

        m_RightTargetIst.Clear();

        m_ErrorTargetIst.Clear();

        m_TargetButtonIst.Clear();
    }

    /// <summary>
    /// 重做函数
    /// </summary>
    protected override void NewTest()
    {
        // Rebuilds the question at m_currentTest. Clearing the animation flag here is the only way
        // input is unlocked after a commit.
        ClearALLTarget();

        m_duringAnimation = false;

        BuildSectionUI();
    }

    #endregion
}
