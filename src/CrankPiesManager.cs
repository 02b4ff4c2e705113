/*
 * Runs one section of a fraction addition and subtraction exercise: InitGameVariables generates
 * the problems for every test up front, and BuildSectionUI builds the scene for the test at
 * m_currentTest. Each problem has two terms that share a denominator d. Each term is held as a
 * count of 1/d slices and drawn as a stack of whole-unit pieces plus a stack of 1/d slices. The
 * player picks a denominator button, then a piece button that sets how many slices to take. Those
 * slices fly into a frame while the second term animates onto the first term (add) or removes
 * slices from it (subtract). JudgeResult cross-multiplies the choice against the true result,
 * ShowFloor raises two bars, and Finish reports success or failure. Each step is chained through
 * Invoke timers and iTween oncomplete callbacks that name methods on this object.
 * m_duringAnimation blocks input between steps, and ClearALLTarget in NewTest empties the shared
 * lists and per-test groups before the scene is rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Relies on members inherited from SectionManager, such as p_assetBundle, p_player,
/// p_iOSConfirmButton, p_redo, p_blocked, p_statusBar and the status-bar update methods; the
/// overrides below plug into that base flow.
/// </summary>
public class CrankPiesManager : SectionManager
{
    //Total Test Number
    private int m_maxResult = 10;
    /// <summary>
    /// Sets the length of every per-test array built in InitGameVariables and is the divisor of the
    /// progress fraction in Finish; for example, after the third correct answer the bar gets 3 / 7.
    /// </summary>
    private int m_maxTest = 7;

    //控制目标分式或整数方块移动速度（更改出始化倒入second方块时出始化方块的变量）
    private float m_MinuendMoveSpeed = 4;

    //分式整数文本大小
    private int m_TextFontSize = 80;

    //游戏切换方块
    private GameObject m_buttonName;

    //分式选择按钮
    private GameObject m_SelectClickButton;
    /// <summary>
    /// Set by a tablet "down" on a denominator button and checked by the tablet "up" case, so a
    /// release only commits a button that was pressed first; a tablet "exit" clears it.
    /// </summary>
    private bool m_IsSelectButtonClick = false;

    //被处理过的目标方块的长宽尺寸
    private float m_targetBorderX;
    /// <summary>
    /// Width and height of the ButtonTarget sprite in the select-button prefab, measured once in
    /// InitBackGround. They are used as the outline height split into slices, as the vertical
    /// offset of markers and pieces, and as the horizontal step in the subtraction animation.
    /// </summary>
    private float m_targetBorderY;

    //控制数值的高低两端
    private int m_CurrentNumber;
    /// <summary>
    /// m_CurrentNumber is parsed from a piece button's name ("1" to 4d) and is the number of slices
    /// the player takes; m_CurrentDenominator is parsed from a denominator button's name.
    /// JudgeResult compares both against the problem.
    /// </summary>
    private int m_CurrentDenominator;

    //当前难度
    private int m_currentLevel;

    //当前进行的测试回合和正确与否
    private int m_currentTest;
    /// <summary>
    /// Written only by JudgeResult (and reset by RedoCurrentTest), and read by Finish to choose the
    /// success or failure path.
    /// </summary>
    private bool m_currentTestIsCorrect;

    //动画进行中
    private bool m_duringAnimation;
    /// <summary>
    /// Counts MoveEnd callbacks during subtraction. ThreeMove resets it to 0, and each of its two
    /// finishing tweens adds 1, so JudgeResult is scheduled only when the count reaches 2.
    /// </summary>
    private int EndIvoke;

    //Two运动
    private float m_SecondTargetMoveHigh;

    //70号字体分式或文本间隔
    private float m_TextInterval = 0.55f;
    /// <summary>
    /// Computed in InitBackGround as m_TextInterval * m_TextFontSize / 100, which is 0.55 * 80 /
    /// 100 = 0.44; InitFractionTextComposing uses it to space text and scale the fraction line.
    /// </summary>
    private float m_CurrentTextInterval;

    //当前测试的所有随机变量数组
    //0为加法，1为减法
    int[] m_LevelTypes;

    //初始项
    int[] FristRandom;

    //分式部分的分子分母数
    int[] m_IsMultiple;
    /// <summary>
    /// Per test, the range of denominators offered: buttons m_SelectButtonStartIndex[i] to
    /// m_SelectButtonStartIndex[i] + m_SelectButtonNum[i] - 1. Levels 0 and 1 use a start of 2 and
    /// a count of 4, so the buttons are 2, 3, 4 and 5.
    /// </summary>
    int[] m_SelectButtonNum;
    int[] m_SelectButtonStartIndex;

    //分式
    int[] m_DenominatorNumbers;
    /// <summary>
    /// The first term split into a mixed number: FristRandom[i] = m_IntegerTextNumbers[i] *
    /// m_DenominatorNumbers[i] + m_NumeratorNumbers[i].
    /// </summary>
    int[] m_NumeratorNumbers;
    int[] m_IntegerTextNumbers;

    //第二项
    int[] SecondRandom;
    /// <summary>
    /// The second term in the same form: SecondRandom[i] is the slice count, split by the same
    /// denominator into an integer part and a numerator.
    /// </summary>
    int[] m_SecondDenominatorNumbers;
    int[] m_SecondNumeratorNumbers;
    int[] m_SecondIntegerTextNumbers;

    //temp
    int m_TempDenominatorNumbers;

    //方块堆属性列表
    List<GameObject> m_TargetTypeIst = new List<GameObject>();

    //分子分母选择方块列表
    List<GameObject> m_SelectButtonSideIst = new List<GameObject>();

    //分子分母选择方块列表
    List<GameObject> m_SelectButtonIst = new List<GameObject>();

    //初始化分式方块列表
    List<GameObject> m_InitSelectButtonTargetIst = new List<GameObject>();

    //初始化分式方块列表
    List<GameObject> m_InitSelectTargetIst = new List<GameObject>();

    //目标方块列表
    List<GameObject> m_TargetIst = new List<GameObject>();

    //第二方块列表
    List<GameObject> m_SecondTargetIst = new List<GameObject>();
    //分式
    private Color32 m_BlackInitialColor = new Color32(51, 51, 51, 255);

    //蓝色线条
    private Color32 m_LineColor = new Color32(60, 120, 210, 255);
    //绿黄选中按钮
    private Color32 m_SelectButtonColor = new Color32(255, 220, 107, 255);
    //绿色目标方块
    private Color32 m_TargetColor = new Color32(91, 233, 97, 255);
    //红色目标方块
    private Color32 m_MinuTargetColor = new Color32(255, 107, 107, 255);

    //移动点列表
    List<GameObject> m_TargetPosIst = new List<GameObject>();

    //初始headle方块列表
    List<GameObject> m_FristIntegerTargetIst = new List<GameObject>();
    //第二headle方块列表
    List<GameObject> m_SecondIntegerTargetIst = new List<GameObject>();

    //方块遮挡物预置体
    GameObject m_GroundPrefab;
    //方块遮挡物实例
    GameObject m_Ground;

    //功能实例对象预制存储器对象
    GameObject m_FunctionGotPrefab;
    //功能实例对象存储器对象
    GameObject m_FunctionGot;

    //目标预置体
    GameObject m_TargetPackagePrefab;
    //目标存储器对象
    GameObject m_Target;

    //Floor预置体
    GameObject m_FloorPrefab;
    //Floor
    GameObject m_Floor;
    //FloorLeft
    GameObject m_FloorLeft;
    //FloorRight
    GameObject m_FloorRight;

    //分式预制体
    GameObject m_FractionNumberPrefab;
    //分式队伍方块
    GameObject m_FractionNumber;
    GameObject m_SecondFractionNumber;
    //符号文本
    GameObject m_SignText;
    //整数分式
    GameObject m_FractionNumber_IntegerText;
    //分式
    GameObject m_FractionNumber_Fraction;
    //分数线
    GameObject m_FractionNumber_Line;
    //分子
    GameObject m_FractionNumber_NumeratorText;
    //分母
    GameObject m_FractionNumber_DenominatorText;

    //目标框预制体
    GameObject m_TargetFramePrefab;
    //目标方框
    GameObject m_TargetFrame;

    //分式选择方块预制体
    GameObject m_SelectButtonPrefab;
    //分式选择方块
    GameObject m_SelectButton;
    //分式选择方块边缘
    GameObject m_SelectButtonSide;

    //分式选择方块预制体
    GameObject m_NumberPanelPrefab;
    //分式选择方块
    GameObject m_FristSelectTarget;
    /// <summary>
    /// The translucent outline drawn above the second term's stack when it has a nonzero numerator;
    /// Augend and Minudnd deactivate it.
    /// </summary>
    GameObject m_SecondSelectTarget;

    //动画目标点
    GameObject m_MovePosPrefab;
    /// <summary>
    /// Scratch references that hold the most recently instantiated marker in InitMoveDot and
    /// InitTargetPos; the markers themselves live in the lists passed to those methods.
    /// </summary>
    GameObject m_MovePos;
    GameObject m_TargetPos;

    //智能TextMesh
    GameObject m_TextMeshPrefab;

    //选择按钮组
    GameObject m_SelectButtonGroup;
    //最终目标组
    GameObject m_SelectTargetGroup;
    //最终目标组
    GameObject m_TargetGroup;
    //移动点组
    GameObject m_MovePosGroup;
    //文字组
    GameObject m_NumberGroup;
    //减数组
    GameObject m_AugendMoveGroup;

    //选择按钮目标点
    GameObject m_SelectButtonGoalDot;
    //初始化选择目标目标点
    GameObject m_InitSelectTargetGoalDot;
    //中部选择目标目标点
    GameObject m_SelectTargetMoveGoalDot;
    //第一目标方块目标点
    GameObject m_FristTargetGoalDot;
    //第一目标方块文本目标点
    GameObject m_FristTargetTextGoalDot;
    //第二目标方块目标点
    GameObject m_SecondTargetGoalDot;
    //第二目标方块文本目标点
    GameObject m_SecondTargetTextGoalDot;
    //符号方块目标点
    GameObject m_SignTextGoalDot;
    //被减数目标点
    GameObject m_AugTargetGoalDot;
    //减数目标点
    GameObject m_MinuTargetGoalDot;


    //背景预制体
    GameObject m_BackGroundPrefab;
    //背景
    GameObject m_BackGround;
    //背景的工具栏遮挡部分
    GameObject m_BackGroundTop;

    //Arrange类型
    private enum ArrangeType
    {
        /// <summary>
        /// Chains each element one X step to the right of the previous one, starting from element
        /// 0's current position.
        /// </summary>
        OneRowRandomNumHorizontal,//一行任意个数且水平排列
        /// <summary>
        /// Chains each element one Y step above the previous one; this is how every piece stack is
        /// built.
        /// </summary>
        OneRowRandomNumVertical,//一行任意个数且垂直排列
        /// <summary>
        /// Spreads elements symmetrically left and right of where they currently sit.
        /// </summary>
        CentreArrangeHorizontal,//中间开始排列，水平
        CentreArrangeVertical,//中间开始排列，垂直
        /// <summary>
        /// Lays elements out in rows of a fixed size, stepping right within a row and up between
        /// rows.
        /// </summary>
        MoreRowFixedNumHorizontal,//多行每行固定个数，水平排列
        MoreRowFixedNumVertical,//多行每行固定个数，垂直排列
    }

    /// <summary>
    /// The call order matters: prefabs must be loaded before InitAllfont edits them, and
    /// InitBackGround creates m_Ground and m_FunctionGot, which BuildSectionUI reads through
    /// InitPritAndAllDot. InitGameVariables must fill the problem arrays before BuildSectionUI
    /// indexes them with m_currentTest.
    /// </summary>
    void Start()
    {
        //先构建通用ui
        BuildCommonUI();

        // Must be 0 before BuildSectionUI, because InitPritAndAllDot looks up the goal-dot
        // children only on the first test and reuses them afterwards.
        m_currentTest = 0;

        LoadAssetBundle();

        InitAllfont();

        InitBackGround();

        InitGameVariables();

        BuildSectionUI();
    }

    /// <summary>
    /// Left empty; progress is driven by mouse events, Invoke timers and iTween completion
    /// callbacks rather than per-frame polling.
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// 读入显示的预制体
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Every name must match an asset in the bundle, or the field stays null and the first
        // access to it in InitAllfont or InitBackGround fails.
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerGround");
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerFunctionGot");
        m_TargetPackagePrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerTargetPackage");
        m_FloorPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerFloor");
        m_FractionNumberPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerFractionNumber");
        m_TargetFramePrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerTargetFrame");
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerSelectButton");
        m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerNumberPanel");
        m_MovePosPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerMovePos");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerTextMesh");

        //读取背景预制体
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_031702");
    }

    //对所有的字体赋值
    private void InitAllfont()
    {
        //文本框
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        // Fonts are set on the prefabs themselves, so every later Instantiate inherits them. The
        // MeshRenderer material is switched to the font's own material so the glyph atlas matches
        // the font being drawn.
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TextMeshPrefab.GetComponent<TextMesh>().fontSize = m_TextFontSize;

        //整数分式数值文本
        m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        // The same font, material and size are applied to the three TextMesh children of the
        // fraction prefab, which InitFraction later fills with the integer, numerator and
        // denominator.
        m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
        m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
        m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
    }

    //改变背景，添加工具栏遮挡
    private void ChangeBackGround(GameObject BG)
    {
        //设置背景
        m_BackGround = GameObject.Find("Background");
        // Reuses the scene object named "Background" and only swaps its sprite for the prefab's;
        // sortingOrder 0 keeps it behind the pieces, which use higher orders.
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        //顶部工具栏遮挡
        if (BG.transform.Find("Top") != null)
        {
            // Built only when the background prefab has a "Top" child. Its sortingOrder of 90
            // draws it above pieces and text.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Places the overlay so its top edge sits at local y 6: the centre goes at 6 minus the
            // half-height, so a sprite with extents.y 0.5 is centred at 5.5.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6f - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    //感知字体所使用的背景初始化
    private void InitBackGround()
    {
        //最h前方的距离
        float forwardDistance = 6f;

        // Assigns the background, caches the piece prefabs, and creates the ground and goal-dot
        // container. These persist across tests, because ClearALLTarget does not destroy them.
        ChangeBackGround(m_BackGroundPrefab);

        //方块间隔
        m_CurrentTextInterval = m_TextInterval * m_TextFontSize / 100;

        //方块大小
        foreach (Transform child in m_TargetPackagePrefab.transform)
        {
            // The child order of the package prefab becomes an index by slice count: InitTarget
            // instantiates m_TargetTypeIst[Denominator], index 1 is the whole-unit piece, and
            // denominators up to 5 need at least six children.
            m_TargetTypeIst.Add(child.gameObject);
        }

        // 本轮绿色碰撞体初始化
        m_Ground = Instantiate(m_GroundPrefab);
        // The ground's top edge becomes the common baseline: InitPritAndAllDot puts the stack goal
        // dots at m_Ground's bounds.max.y.
        m_Ground.name = "GreenGround";
        m_Ground.transform.localScale = new Vector3(1, 1, 1);
        // Its centre is raised by its half-height, so its bottom edge sits exactly at y = -6.
        m_Ground.transform.position = new Vector3(0, -forwardDistance + m_Ground.GetComponent<Renderer>().bounds.extents.y, 0);

        //动画实例化
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        // Holds the goal-dot children found by name in InitPritAndAllDot; it stays at the origin
        // so those dots keep their authored layout until their positions are overwritten.
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = new Vector3(0, 0, 0);

        // Measured from the prefab's sprite before any instance exists, so the sizes reflect the
        // prefab's own scale.
        m_targetBorderX = m_SelectButtonPrefab.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_SelectButtonPrefab.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().bounds.size.y;
    }

    protected override void InitGameVariables()
    {
        // Only levels 0 and 1 set the denominator range and m_IsMultiple below. BuildSectionUI
        // also handles levels 2 and 3.
        m_currentLevel = GameController.Instance.currentLevel;

        //0为加法，1为减法
        m_LevelTypes = new int[m_maxTest];

        //初始项
        FristRandom = new int[m_maxTest];

        //是否为多次割，1为一次，2为多次
        m_IsMultiple = new int[m_maxTest];

        // Each per-test array gets one slot per test, and the loop fills every slot before the
        // first scene is built.
        m_SelectButtonNum = new int[m_maxTest];
        m_SelectButtonStartIndex = new int[m_maxTest];

        //分式
        m_DenominatorNumbers = new int[m_maxTest];
        m_NumeratorNumbers = new int[m_maxTest];
        m_IntegerTextNumbers = new int[m_maxTest];

        //第二项
        SecondRandom = new int[m_maxTest];
        m_SecondDenominatorNumbers = new int[m_maxTest];
        m_SecondNumeratorNumbers = new int[m_maxTest];
        m_SecondIntegerTextNumbers = new int[m_maxTest];

        // Loop flags and a scratch value shared by the two rejection loops;
        // m_TempDenominatorNumbers is a field but serves the same scratch role.
        bool m_IsInitTemp = false;
        bool m_IsInitOne = false;
        int m_TempSecondRandom = 0;
        // One pass per test: pick the operation, the denominator range, the denominator, the first
        // slice count, then the second slice count, and split both counts into integer and
        // numerator parts.
        for (int i = 0; i < m_maxTest; i++)
        {
            //将题型分为加法或减法
            m_LevelTypes[i] = Random.Range(0, 2);

            // 1 marks the single-cut mode used by every computation below; it multiplies the
            // second term's slice count in JudgeResult, ShowFloor and the subtraction animation.
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                m_IsMultiple[i] = 1;
            }

            //设置选择框大小
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                // Four consecutive denominators starting at 2, so the candidate denominators are 2
                // to 5.
                m_SelectButtonNum[i] = 4;
                m_SelectButtonStartIndex[i] = 2;
            }
            else
            {
                // Levels other than 0 and 1 only log here and leave these two slots at 0.
                Debug.LogError("超出当前游戏设定挂卡");
            }

            //初始化分式的分数
            m_IsInitTemp = true;
            // Rejection loop: it redraws until the denominator differs from the previous test's,
            // so two tests in a row never share a denominator; the first test accepts its first
            // draw.
            while (m_IsInitTemp)
            {

                if (m_IsMultiple[i] == 1)
                {
                    // Random.Range(2, 6) returns an int from 2 to 5.
                    m_TempDenominatorNumbers = Random.Range(m_SelectButtonStartIndex[i], m_SelectButtonStartIndex[i] + m_SelectButtonNum[i]);
                }

                if (i == 0)
                {
                    m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
                    m_IsInitTemp = false;
                }
                else
                {
                    // For example, if the previous test used 4 and this draw is 4, the loop
                    // repeats; a draw of 3 is stored and ends the loop.
                    if (m_TempDenominatorNumbers != m_DenominatorNumbers[i - 1])
                    {
                        m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
                        m_IsInitTemp = false;
                    }
                }
            }

            //先随机分母再随机分子且防止计算数太大更无法显示
            if (m_IsMultiple[i] == 1)
            {
                // Picks the first term's slice count from 2 to 3d - 1; with d = 4 that is 2 to 11,
                // so the first term stays under three wholes.
                FristRandom[i] = Random.Range(2, m_DenominatorNumbers[i] * 3);
            }
            // Integer division and remainder turn the slice count into a mixed number: with d = 4
            // and 9 slices this gives 2 and 1, that is 2 1/4.
            m_IntegerTextNumbers[i] = FristRandom[i] / m_DenominatorNumbers[i];
            m_NumeratorNumbers[i] = FristRandom[i] % m_DenominatorNumbers[i];

            //初始化分母应该减去算式的多少
            m_IsInitOne = true;
            // Rejection loop for the second term: it redraws until the second count is below the
            // first, so a subtraction always leaves at least one slice.
            while (m_IsInitOne)
            {

                if (m_IsMultiple[i] == 1)
                {
                    // The upper bound is 4d - FristRandom, which is at least d + 1 because
                    // FristRandom is at most 3d - 1, so the range is never empty. With d = 4 and a
                    // first count of 9, the draw is from 1 to 6.
                    m_TempSecondRandom = Random.Range(1, m_DenominatorNumbers[i] * 4 - FristRandom[i]);
                }

                // With the bounds above, the first term plus the second stays below 4d slices; in
                // the example, 6 < 9 is accepted and 9 + 6 = 15 quarters.
                if (m_TempSecondRandom * m_IsMultiple[i] < FristRandom[i])
                {
                    SecondRandom[i] = m_TempSecondRandom;
                    m_IsInitOne = false;
                }
                else
                {
                    if (FristRandom[i] == 1)
                    {
                        Debug.Log("hahaha");
                        m_IsInitOne = false;
                    }
                }
            }
            if (m_IsMultiple[i] == 1)
            {
                // Both terms share one denominator, so the second term's slices are the same size
                // as the first term's and the two stacks can be compared slice for slice.
                m_SecondDenominatorNumbers[i] = m_DenominatorNumbers[i];
            }
            // Splits the second count the same way: 6 quarters gives an integer part of 1 and a
            // numerator of 2.
            m_SecondIntegerTextNumbers[i] = SecondRandom[i] / m_SecondDenominatorNumbers[i];
            m_SecondNumeratorNumbers[i] = SecondRandom[i] % m_SecondDenominatorNumbers[i];
        }
    }

    //初始化图
    private void InitPritAndAllDot()
    {
        // The goal dots are children of the persistent m_FunctionGot, so they are found by name
        // once on the first test and the cached references are reused afterwards.
        if (m_currentTest == 0)
        {
            //检测点，此时默认前提为引用对象存在
            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_InitSelectTargetGoalDot = m_FunctionGot.transform.Find("InitSelectTargetGoalDot").gameObject;
            m_SelectTargetMoveGoalDot = m_FunctionGot.transform.Find("SelectTargetMoveGoalDot").gameObject;
            m_FristTargetGoalDot = m_FunctionGot.transform.Find("FristTargetGoalDot").gameObject;
            m_SecondTargetGoalDot = m_FunctionGot.transform.Find("SecondTargetGoalDot").gameObject;
            m_FristTargetTextGoalDot = m_FunctionGot.transform.Find("FristTargetTextGoalDot").gameObject;
            m_SignTextGoalDot = m_FunctionGot.transform.Find("SignTextGoalDot").gameObject;
            m_SecondTargetTextGoalDot = m_FunctionGot.transform.Find("SecondTargetTextGoalDot").gameObject;
        }

        // Positions are reset on every build. The denominator buttons are centred at (0, 1) and
        // the piece grid at (0, -0.2).
        m_SelectButtonGoalDot.transform.position = new Vector3(0, 1, 0);
        m_InitSelectTargetGoalDot.transform.position = new Vector3(0, -0.2f, 0);
        // The chosen-slice stack (x = 4), first term (x = -4) and second term (x = -1) all stand
        // on the ground's top edge.
        m_SelectTargetMoveGoalDot.transform.position = new Vector3(4f, m_Ground.GetComponent<Renderer>().bounds.max.y, 0);
        m_FristTargetGoalDot.transform.position = new Vector3(-4f, m_Ground.GetComponent<Renderer>().bounds.max.y, 0);
        m_SecondTargetGoalDot.transform.position = new Vector3(-1, m_Ground.GetComponent<Renderer>().bounds.max.y, 0);
        // The operator text sits between the two term stacks at x = -2.5; Augend also uses this x
        // as the first waypoint of the addition move.
        m_SignTextGoalDot.transform.position = new Vector3(-2.5f, -4f, 0);
    }

    /// <summary>
    /// Rebuilds the scene for m_currentTest: goal dots, then the per-test groups, then the
    /// selection controls for the level, then both term stacks, the operator, the frame and the
    /// hidden floor. InitPritAndAllDot must run before InitGroup, because the addition group is
    /// placed at the second term's dot.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // The player is configured and hidden here, and shown only by Finish after the bars have
        // risen.
        InitPlayer();

        InitPritAndAllDot();

        InitGroup();

        //将选择按钮随机初始化
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
        {
            // Shows the denominator buttons first; the piece grid appears only after one is
            // chosen, in ClickInitSelectNumerator.
            InitAllSelectButton();
        }
        else if (m_currentLevel == 3)
        {
            //初始化选择目标
            InitSelectTarget(m_DenominatorNumbers[m_currentTest]);
            // Level 3 skips the denominator choice and builds the piece grid directly from the
            // problem's denominator, fading it in the same way ClickInitSelectNumerator does.
            for (int I = 0; I < m_InitSelectButtonTargetIst.Count; I++)
            {
                if (I == (m_InitSelectButtonTargetIst.Count - 1))
                {
                    // Only the last fade-in carries the AllowClick callback; all fades share the
                    // same 0.5 s duration, so input is unblocked once the whole grid is visible.
                    iTween.ColorFrom(m_InitSelectButtonTargetIst[I], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "AllowClick", "oncompletetarget", gameObject));
                }
                else
                {
                    iTween.ColorFrom(m_InitSelectButtonTargetIst[I], iTween.Hash("a", 0, "time", 0.5f));
                }
                // A zero-time ColorTo dims each button's background and slice marks to alpha 0.3,
                // so the solid piece inside stands out.
                iTween.ColorTo(m_InitSelectButtonTargetIst[I].transform.Find("ButtonTarget").gameObject, iTween.Hash("a", 0.3f, "time", 0));
                iTween.ColorTo(m_InitSelectButtonTargetIst[I].transform.Find("MarkSide").gameObject, iTween.Hash("a", 0.3f, "time", 0));
            }
        }

        //将第一个目标式子挂上
        InitFristTarget();

        // Addition colours the second term with m_TargetColor and subtraction with
        // m_MinuTargetColor, and the operator text matches the operation.
        if (m_LevelTypes[m_currentTest] == 0)
        {
            InitSignText(ref m_SignText, m_SignTextGoalDot.transform.position, "+");
            InitSecondTarget(m_TargetColor);
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            InitSignText(ref m_SignText, m_SignTextGoalDot.transform.position, "-");
            InitSecondTarget(m_MinuTargetColor);
        }

        // The frame marks where the chosen slices will stack; HideUnnecessarySelectTarget
        // recolours it and Augend or Minudnd deactivates it.
        InitTargetFrame(); ;

        // The floor is created inactive and is shown only by ShowFloor after the answer is judged.
        InitFloor();
    }

    private void InitPlayer()
    {
        // Frozen rotation and a 1 by 2 box keep the player upright when InvokeFinish sets it on
        // the left bar; sortingOrder 20 draws it above the pieces.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // Kept inactive through building, selection and animation; Finish reactivates it.
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
    }

    /// <summary>
    /// Parents most per-test objects under fresh container objects, so ClearALLTarget can destroy a
    /// test's scene by destroying these few roots.
    /// </summary>
    private void InitGroup()
    {
        ///逻辑层级（挂组）

        m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        m_SelectButtonGroup.transform.position = new Vector3(0, 0, 0);
        m_SelectTargetGroup = new GameObject("SelectTargetGroup");
        m_SelectTargetGroup.transform.position = new Vector3(0, 0, 0);
        m_TargetGroup = new GameObject("TargetGroup");
        m_TargetGroup.transform.position = new Vector3(0, 0, 0);
        m_MovePosGroup = new GameObject("MovePosGroup");
        m_MovePosGroup.transform.position = new Vector3(0, 0, 0);
        m_NumberGroup = new GameObject("NumberGroup");
        m_NumberGroup.transform.position = new Vector3(0, 0, 0);


        // Holds the second term's stacks during addition, so they move as one unit.
        m_AugendMoveGroup = new GameObject("AugendMove");
        // The container starts at the second term's base point; children reparented into it keep
        // their world positions, so moving it to a point moves the stack base to that point.
        m_AugendMoveGroup.transform.position = m_SecondTargetGoalDot.transform.position;
    }

    //初始化所有选择按钮方块
    private void InitAllSelectButton()
    {
        // Creates one button per candidate denominator: with start 2 and count 4, the buttons show
        // 2, 3, 4 and 5 slice marks.
        for (int I = 0; I < m_SelectButtonNum[m_currentTest]; I++)
        {
            // Each button starts at the same centre point; CentreArrangeTarget spreads them out
            // once all exist.
            InitSelectButton(ref m_SelectButton, m_SelectButtonStartIndex[m_currentTest] + I, m_SelectButtonGoalDot.transform.position);
            // The name carries the denominator: the mouse handlers parse it into
            // m_CurrentDenominator, so it must stay a plain integer.
            m_SelectButton.name = (m_SelectButtonStartIndex[m_currentTest] + I).ToString();
            m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
            // OnMouseAction supplies the enter, exit, down and up events that reach MouseActions.
            m_SelectButton.AddComponent<OnMouseAction>();
            m_SelectButtonIst.Add(m_SelectButton);
        }

        // With four buttons 2 apart, the non-tween even case shifts them to x = -3, -1, 1 and 3
        // around the centre. The group sits at the origin, so the local positions written there
        // match world positions.
        CentreArrangeTarget(m_SelectButtonIst, 2f, false, ArrangeType.CentreArrangeHorizontal);
    }

    //初始化选择按钮，传入的父节点和显示size，返回数据为数值处类型的实例创造,初始目标是通过上推的单次size调用初始化分离二次size的传入
    private void InitSelectButton(ref GameObject Obj, int Denominator, Vector3 Pos)
    {
        // The side list is scratch space shared by every call, so it is emptied before this
        // button's marks are collected.
        m_SelectButtonSideIst.Clear();
        //先产生按钮属性列表，再按照列表创造方块，然后实例化列表按照下一个方框来赋值
        Obj = Instantiate(m_SelectButtonPrefab);
        // The new instance is returned through the ref argument; callers then name it, parent it
        // and store it themselves.
        Obj.transform.position = Pos;
        // MarkSide holds the slice marks. It is dropped by half of m_targetBorderX, which serves
        // as the vertical offset here.
        m_SelectButtonSide = Obj.transform.Find("MarkSide").gameObject;
        m_SelectButtonSide.transform.localPosition = new Vector3(0, -m_targetBorderX / 2, 0);
        // Shows the first Denominator marks and leaves the rest as the prefab has them, so
        // MarkSide must have at least Denominator children.
        for (int I = 0; I < Denominator; I++)
        {
            m_SelectButtonSide.transform.GetChild(I).gameObject.SetActive(true);
            m_SelectButtonSideIst.Add(m_SelectButtonSide.transform.GetChild(I).gameObject);
        }

        // Stacks the active marks upward at a pitch of the button height divided by the
        // denominator: with a height of 1 and d = 4, the marks sit 0.25 apart.
        ArrangeFixedNumberTarget(m_SelectButtonSideIst, m_targetBorderX, m_targetBorderY / Denominator, ArrangeType.OneRowRandomNumVertical, Denominator);
    }

    //初始化选择目标Button，根据行比来进行初始化对应的大小
    private void InitSelectTarget(int Denominator)
    {
        //根据行比来初始化选择按钮
        Vector3 BallPos = new Vector3(m_InitSelectTargetGoalDot.transform.position.x - (Denominator - 1) / 2f * 1.5f, m_InitSelectTargetGoalDot.transform.position.y, 0);
        // Builds 4d piece buttons, each holding one 1/d slice. For d = 4, a row of four is 1.5
        // apart, and the start x is centre - (4 - 1) / 2 * 1.5 = centre - 2.25, so the row is
        // centred.
        for (int I = 0; I < Denominator * 4; I++)
        {
            //每一次都产生一个，挂个后面的点为false
            InitSelectButton(ref m_SelectButton, Denominator, BallPos);
            // Named "1" to "4d" in creation order; hovering or pressing button k highlights the
            // first k buttons, so the name is the slice count the player takes.
            m_SelectButton.name = (I + 1).ToString();
            m_SelectButton.transform.parent = m_SelectTargetGroup.transform;
            // The collider is 1.5 square, matching the 1.5 grid pitch used by ArrangeTarget below.
            m_SelectButton.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
            m_SelectButton.GetComponent<BoxCollider2D>().offset = new Vector2(0.12f, 0.12f);
            m_SelectButton.AddComponent<OnMouseAction>();

            // The slice is parented under the button's CurrentTarget child and named "Target"; the
            // mouse handlers and HideUnnecessarySelectTarget look it up by the path
            // "CurrentTarget/Target".
            InitTarget(ref m_Target, m_SelectButton.transform.Find("CurrentTarget").gameObject, Denominator);
            m_Target.transform.localPosition = new Vector3(0, -m_targetBorderX / 2, 0);
            m_Target.name = "Target";

            m_InitSelectButtonTargetIst.Add(m_SelectButton);
        }

        // Rows of d, stepping 1.5 to the right and 1.5 upward between rows; 4d buttons always fill
        // exactly four full rows.
        ArrangeTarget(m_InitSelectButtonTargetIst, 1.5f, 1.5f, ArrangeType.MoreRowFixedNumHorizontal, m_InitSelectButtonTargetIst.Count, Denominator);
    }

    //初始化符号目标方块
    private void InitTarget(ref GameObject Obj, GameObject Panent, int Denominator)
    {
        // Uses the slice count as the index into the cached piece types, so 1 gives a whole unit
        // and 4 gives a quarter slice.
        Obj = Instantiate(m_TargetTypeIst[Denominator]);

        InitTargetSide(Obj);

        // The parent is set after instantiation without keeping a local offset; callers then set
        // the world or local position they need.
        Obj.transform.parent = Panent.transform;
    }

    //初始化分式的边缘方块
    private void InitTargetSide(GameObject Obj)
    {
        // Positions the optional edge children "Top" at local y 1 and "Buttom" at local y 0 when
        // they exist.
        if (Obj.transform.Find("Top"))
        {
            Obj.transform.Find("Top").transform.localPosition = new Vector3(0, 1, 0);
        }
        if (Obj.transform.Find("Buttom"))
        {
            Obj.transform.Find("Buttom").transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    //初始化分式文本，传入分式显示实例存储器对象，分母(最小1），分子,整数
    private void InitFraction(ref GameObject Obj, GameObject Panent, Vector3 Pos, int Denominator, int Numerator, int Integer)
    {
        // Creates a mixed-number label under the given parent and caches its parts in the
        // m_FractionNumber_* fields, which InitFractionTextComposing then lays out.
        Obj = Instantiate(m_FractionNumberPrefab);
        Obj.name = "FractionText";
        Obj.transform.parent = Panent.transform;
        Obj.transform.localPosition = Pos;

        //从预制体取对象
        m_FractionNumber_IntegerText = Obj.transform.Find("IntegerText").gameObject;
        m_FractionNumber_Fraction = Obj.transform.Find("Fraction").gameObject;
        m_FractionNumber_Line = m_FractionNumber_Fraction.transform.Find("Line").gameObject;
        m_FractionNumber_NumeratorText = m_FractionNumber_Fraction.transform.Find("NumeratorText").gameObject;
        m_FractionNumber_DenominatorText = m_FractionNumber_Fraction.transform.Find("DenominatorText").gameObject;

        //求文本
        if (Integer > 0)
        {
            // A zero integer part shows no integer text, so 3/4 is not written as "0 3/4".
            m_FractionNumber_IntegerText.GetComponent<TextMesh>().text = Integer.ToString();
        }
        else
        {
            // A zero numerator also leaves its text empty; the composer then hides the whole
            // fraction part when there is an integer to show.
            m_FractionNumber_IntegerText.GetComponent<TextMesh>().text = null;
        }
        //不要分数线不足1时候
        if (Numerator > 0)
        {
            m_FractionNumber_NumeratorText.GetComponent<TextMesh>().text = Numerator.ToString();
        }
        else
        {
            m_FractionNumber_NumeratorText.GetComponent<TextMesh>().text = null;
        }
        m_FractionNumber_DenominatorText.GetComponent<TextMesh>().text = Denominator.ToString();

        // Must run right after the parts are cached above, because the composer works on those
        // shared fields rather than on parameters.
        InitFractionTextComposing(Denominator, Numerator, Integer);
    }

    //初始化分式文体组合
    private void InitFractionTextComposing(int Denominator, int Numerator, int Integer)
    {
        // The digit count sets how far apart the integer and the fraction sit. m_TempX is a
        // quarter of the text interval: 0.44 / 4 = 0.11.
        int m_TextNumberBitsCount = 0;
        float m_TempX = m_CurrentTextInterval / 2 / 2;

        // Three layouts: integer with fraction, integer alone, or fraction alone.
        if (Integer > 0)
        {
            if (Numerator > 0)
            {
                // One or two integer digits; numbers of three or more digits are counted as two.
                if (Integer > 9)
                {
                    m_TextNumberBitsCount = 2;
                }
                else
                {
                    m_TextNumberBitsCount = 1;
                }
                // A two-digit numerator or denominator adds two units of spacing and doubles the
                // fraction line from 10 * 0.44 = 4.4 to 8.8.
                if (Denominator > 9 || Numerator > 9)
                {
                    m_TextNumberBitsCount = m_TextNumberBitsCount + 2;
                    m_FractionNumber_Line.transform.localScale = new Vector3(10 * m_CurrentTextInterval * 2, 1, 1);
                }
                else
                {
                    m_TextNumberBitsCount = m_TextNumberBitsCount + 1;
                    m_FractionNumber_Line.transform.localScale = new Vector3(10 * m_CurrentTextInterval, 1, 1);
                }
                // Numerator and denominator sit half a font unit above and below the line: 80 /
                // 100 / 2 = 0.4.
                m_FractionNumber_NumeratorText.transform.localPosition = new Vector3(0, m_TextFontSize / 100f / 2f, 0);
                m_FractionNumber_DenominatorText.transform.localPosition = new Vector3(0, -m_TextFontSize / 100f / 2f, 0);
                // For 2 1/4 the count is 1 + 1 = 2, so the integer moves to x = -0.22 and the
                // fraction to x = +0.22, centring the pair.
                m_FractionNumber_IntegerText.transform.localPosition = new Vector3(-m_TempX * m_TextNumberBitsCount, 0, 0);
                m_FractionNumber_Fraction.transform.localPosition = new Vector3(m_TempX * m_TextNumberBitsCount, 0, 0);
            }
            else
            {
                // An integer with no remainder shows only the integer, centred.
                m_FractionNumber_Fraction.SetActive(false);
                m_FractionNumber_IntegerText.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
        else
        {
            // A proper fraction hides the integer and centres the fraction, sizing the line by the
            // same digit rule.
            m_FractionNumber_IntegerText.SetActive(false);
            if (Denominator > 9 || Numerator > 9)
            {
                m_FractionNumber_Line.transform.localScale = new Vector3(10 * m_CurrentTextInterval * 2, 1, 1);
            }
            else
            {
                m_FractionNumber_Line.transform.localScale = new Vector3(10 * m_CurrentTextInterval, 1, 1);
            }
            m_FractionNumber_NumeratorText.transform.localPosition = new Vector3(0, m_TextFontSize / 100f / 2f, 0);
            m_FractionNumber_DenominatorText.transform.localPosition = new Vector3(0, -m_TextFontSize / 100f / 2f, 0);
            m_FractionNumber_Fraction.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
    //从空白区域产生一个方块框来统领所有的方块并为后续动画服务
    private void InitTargetFrame()
    {
        // Placed at the chosen-slice stack's base, where MoveSelectTarget stacks the markers the
        // slices fly to.
        m_TargetFrame = Instantiate(m_TargetFramePrefab);
        m_TargetFrame.name = "TargetFrame";
        m_TargetFrame.transform.position = m_SelectTargetMoveGoalDot.transform.position;
    }

    //从空白区域产生一个地板
    private void InitFloor()
    {
        m_Floor = Instantiate(m_FloorPrefab);
        m_Floor.name = "Floor";
        m_Floor.transform.position = new Vector3(0, 0, 0);
        // The Left and Right children are the two bars that ShowFloor raises under the result and
        // the player's choice.
        m_FloorLeft = m_Floor.transform.Find("Left").gameObject;
        m_FloorRight = m_Floor.transform.Find("Right").gameObject;
        // Hidden until ShowFloor fades it in.
        m_Floor.SetActive(false);
    }
    //初始化符号文本
    private void InitSignText(ref GameObject TextTarget, Vector3 TextPos, string TextNum)
    {
        // Returns the label through the ref argument; BuildSectionUI keeps it in m_SignText, which
        // SetSelectTargetMoveAfter fades out before the term animation.
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        // Parented under the number group so that destroying the group also removes the label.
        TextTarget.transform.parent = m_NumberGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
    }

    //初始化目标点初始位置
    private void InitTargetPos(List<GameObject> Ist, int Numbers, float SizeY, Vector3 Pos)
    {
        // Creates Numbers markers at Pos and appends them to Ist, so the list must be emptied per
        // test; ClearALLTarget does this for m_TargetPosIst.
        for (int I = 0; I < Numbers; I++)
        {
            // Markers go under the move-position group, so ClearALLTarget removes them with it.
            m_TargetPos = Instantiate(m_MovePosPrefab);
            m_TargetPos.name = "TargetPos";
            m_TargetPos.transform.parent = m_MovePosGroup.transform;
            m_TargetPos.transform.position = Pos;
            Ist.Add(m_TargetPos);
        }
        //挨着放目标点
        ArrangeTarget(Ist, 0, SizeY, ArrangeType.OneRowRandomNumVertical);
    }

    /// <summary>
    /// Creates Number markers at the same point without arranging them.
    /// </summary>
    private void InitMoveDot(List<GameObject> Ist, int Number, Vector3 Pos)
    {
        for (int I = 0; I < Number; I++)
        {
            m_MovePos = Instantiate(m_MovePosPrefab);
            m_MovePos.name = "MoveDot";
            m_MovePos.transform.parent = m_MovePosGroup.transform;
            m_MovePos.transform.position = Pos;
            Ist.Add(m_MovePos);
        }
    }

    //初始化第一个目标，m_FunctionGot.transform.Find("FristTargetGoalDot").gameObject
    private void InitFristTarget()
    {
        //======================整数分式测试区域======================

        if (m_IntegerTextNumbers[m_currentTest] > 0)
        {
            // Builds the first term in two overlapping stacks at the same base: one whole-unit
            // piece per integer, then every slice of the term. For 2 1/4 that is 2 whole pieces
            // and 2 * 4 + 1 = 9 quarter slices.
            for (int I = 0; I < m_IntegerTextNumbers[m_currentTest]; I++)
            {
                InitTarget(ref m_Target, m_TargetGroup, 1);
                // Raises the whole-unit pieces by 2 sorting orders so they draw over the slice
                // stack sharing their base. Set_Start_MoveTarget requires each piece to have both
                // "Top" and "Buttom" children.
                Set_Start_MoveTarget(m_Target, 2);
                m_Target.GetComponent<SpriteRenderer>().color = m_TargetColor;
                m_Target.transform.position = m_FristTargetGoalDot.transform.position;
                m_Target.SetActive(true);
                m_FristIntegerTargetIst.Add(m_Target);
            }

            // All whole pieces share one type, so the height of the last one created gives the
            // stacking pitch for all of them.
            ArrangeTarget(m_FristIntegerTargetIst, 0, m_Target.GetComponent<SpriteRenderer>().bounds.size.y, ArrangeType.OneRowRandomNumVertical);
        }

        // The slice count equals FristRandom, which is at least 2, so the stack always has pieces
        // and the height read below comes from a real slice.
        for (int I = 0; I < m_IntegerTextNumbers[m_currentTest] * m_DenominatorNumbers[m_currentTest] +
                                   m_NumeratorNumbers[m_currentTest]; I++)
        {
            InitTarget(ref m_Target, m_TargetGroup, m_DenominatorNumbers[m_currentTest]);
            m_Target.GetComponent<SpriteRenderer>().color = m_TargetColor;
            m_Target.transform.position = m_FristTargetGoalDot.transform.position;
            m_Target.SetActive(true);
            m_TargetIst.Add(m_Target);
        }

        // Stacks the slices upward, one slice height apart, from the first term's goal dot.
        ArrangeTarget(m_TargetIst, 0, m_Target.GetComponent<SpriteRenderer>().bounds.size.y, ArrangeType.OneRowRandomNumVertical);

        //初始化第一项的分式
        if (m_NumeratorNumbers[m_currentTest] > 0)
        {
            // A nonzero numerator gets an outline of d marks showing the partial unit above the
            // whole pieces.
            Vector3 m_TempPos;
            if (m_IntegerTextNumbers[m_currentTest] > 0)
            {
                // The outline sits 1.5 button heights above the top whole piece, at index integer
                // - 1, so it rests above the whole-unit stack.
                m_TempPos = new Vector3(m_FristIntegerTargetIst[m_IntegerTextNumbers[m_currentTest] - 1].transform.position.x,
                    m_FristIntegerTargetIst[m_IntegerTextNumbers[m_currentTest] - 1].transform.position.y + m_targetBorderY * 1.5f,
                    0);
            }
            else
            {
                // With no whole pieces, the outline is raised by half a button height from the
                // base point instead.
                m_TempPos = new Vector3(m_FristTargetGoalDot.transform.position.x,
                    m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2,
                    0);
            }

            InitSelectButton(ref m_FristSelectTarget, m_DenominatorNumbers[m_currentTest], m_TempPos);
            m_FristSelectTarget.transform.parent = m_TargetGroup.transform;

            // Fades the outline to alpha 0.3 over half a second, so it reads as a guide rather
            // than a solid piece.
            iTween.ColorTo(m_FristSelectTarget, iTween.Hash("a", 0.3f, "time", 0.5f));

            m_FristSelectTarget.SetActive(true);
        }
    }

    //初始化第二个目标
    private void InitSecondTarget(Color32 color)
    {
        // Mirrors InitFristTarget for the second term at its own goal dot, using the colour passed
        // in for the operation.
        if (m_SecondIntegerTextNumbers[m_currentTest] > 0)
        {
            for (int I = 0; I < m_SecondIntegerTextNumbers[m_currentTest]; I++)
            {
                InitTarget(ref m_Target, m_TargetGroup, 1);
                Set_Start_MoveTarget(m_Target, 2);
                m_Target.GetComponent<SpriteRenderer>().color = color;
                m_Target.transform.position = m_SecondTargetGoalDot.transform.position;
                m_Target.SetActive(true);
                m_SecondIntegerTargetIst.Add(m_Target);
            }
            ArrangeTarget(m_SecondIntegerTargetIst, 0, m_Target.GetComponent<SpriteRenderer>().bounds.size.y, ArrangeType.OneRowRandomNumVertical);
        }

        // SecondRandom is at least 1, so the slice stack always has at least one piece.
        for (int I = 0; I < m_SecondIntegerTextNumbers[m_currentTest] * m_SecondDenominatorNumbers[m_currentTest] +
                                   m_SecondNumeratorNumbers[m_currentTest]; I++)
        {
            InitTarget(ref m_Target, m_TargetGroup, m_SecondDenominatorNumbers[m_currentTest]);
            m_Target.GetComponent<SpriteRenderer>().color = color;
            m_Target.transform.position = m_SecondTargetGoalDot.transform.position;
            m_Target.SetActive(true);
            m_SecondTargetIst.Add(m_Target);
        }

        // Stacks the second term's slices upward with the same pitch as the first, since both
        // share one denominator.
        ArrangeTarget(m_SecondTargetIst, 0, m_Target.GetComponent<SpriteRenderer>().bounds.size.y, ArrangeType.OneRowRandomNumVertical);

        //初始化第二项的分式
        if (m_SecondNumeratorNumbers[m_currentTest] > 0)
        {
            Vector3 m_TempPos;
            if (m_SecondIntegerTextNumbers[m_currentTest] > 0)
            {
                // Places the outline above the top whole piece of the second term, as done for the
                // first term.
                m_TempPos = new Vector3(m_SecondIntegerTargetIst[m_SecondIntegerTextNumbers[m_currentTest] - 1].transform.position.x,
                    m_SecondIntegerTargetIst[m_SecondIntegerTextNumbers[m_currentTest] - 1].transform.position.y + m_targetBorderY * 1.5f,
                    0);
            }
            else
            {
                m_TempPos = new Vector3(m_SecondTargetGoalDot.transform.position.x,
                    m_SecondTargetGoalDot.transform.position.y + m_targetBorderY / 2,
                    0);
            }

            // The outline is parented under the target group, so ClearALLTarget destroys it with
            // that group.
            InitSelectButton(ref m_SecondSelectTarget, m_SecondDenominatorNumbers[m_currentTest], m_TempPos);
            m_SecondSelectTarget.transform.parent = m_TargetGroup.transform;

            iTween.ColorTo(m_SecondSelectTarget, iTween.Hash("a", 0.3f, "time", 0.5f));

            m_SecondSelectTarget.SetActive(true);
        }
    }

    //固定相对间隔数量排列数量的时候
    private void ArrangeFixedNumberTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int FixedNum)
    {
        // Arranges only the first FixedNum elements and leaves the rest untouched, so Ist must
        // contain at least FixedNum elements. An empty list is skipped without a log.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                // Other arrangement types fall through the switch and leave the elements as they
                // are.
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int I = 1; I < FixedNum; I++)
                    {
                        Ist[I].transform.position = Ist[I - 1].transform.position + ObjdistanceX * (new Vector3(1, 0, 0));
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    for (int I = 1; I < FixedNum; I++)
                    {
                        // Each element goes one Y step above the one before it, starting from
                        // element 0's current position.
                        Ist[I].transform.position = Ist[I - 1].transform.position + ObjdistanceY * (new Vector3(0, 1, 0));
                    }
                    break;
            }
        }
    }
    //间隔几个中间加空的
    private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Chains elements left to right; at each index that is a multiple of SeveralGroup (and
        // above 1) an extra GroupObjdistanceX gap is added. For example, with a group size of 3,
        // indices 3 and 6 start new groups.
        if (Ist.Count > 0)
        {
            for (int I = 0; I < Ist.Count; I++)
            {
                if (I == 0)
                {
                    continue;
                }
                else
                {
                    if (I == (I / SeveralGroup) * SeveralGroup && I > 1)
                    {
                        Ist[I].transform.position = Ist[I - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * (new Vector3(1, 0, 0));
                    }
                    else
                    {
                        Ist[I].transform.position = Ist[I - 1].transform.position + ObjdistanceX * (new Vector3(1, 0, 0));
                    }
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    //当我有传入总数或者在限定的行和列中的时候，多行验证
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // Grid layout in blocks of Num. The loop bound is the ceiling of Count / Num: 10 elements
        // in rows of 4 give 3 rows.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                // Vertical variant: each block becomes a column stepping up by Y, and each new
                // column starts X to the right of the previous column's first element.
                case ArrangeType.MoreRowFixedNumVertical:
                    for (int I = 0; I < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); I++)
                    {
                        if (I * Num != 0)
                        {
                            Ist[I * Num].transform.position = Ist[I * Num - Num].transform.position + ObjdistanceX * (new Vector3(1, 0, 0));
                        }
                        // This pass chains every later element too, including the later blocks,
                        // but each later block's first element is reset by the next pass, so the
                        // final result is blocks of Num.
                        for (int J = 1 + I * Num; J < Ist.Count; J++)
                        {
                            Ist[J].transform.position = Ist[J - 1].transform.position + ObjdistanceY * (new Vector3(0, 1, 0));
                        }
                    }
                    break;
                // Horizontal variant: rows of Num stepping right by X, with each row's first
                // element Y above the previous row's first element.
                case ArrangeType.MoreRowFixedNumHorizontal:
                    for (int I = 0; I < ((Ist.Count % Num) == 0 ? (Ist.Count / Num) : (Ist.Count / Num + 1)); I++)
                    {
                        if (I * Num != 0)
                        {
                            Ist[I * Num].transform.position = Ist[I * Num - Num].transform.position + ObjdistanceY * (new Vector3(0, 1, 0));
                        }
                        for (int J = 1 + I * Num; J < Ist.Count; J++)
                        {
                            Ist[J].transform.position = Ist[J - 1].transform.position + ObjdistanceX * (new Vector3(1, 0, 0));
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

    //多行不定额
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Chains the whole list from element 0 along one axis; every piece stack and marker column
        // uses the vertical form.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int I = 1; I < Ist.Count; I++)
                    {
                        Ist[I].transform.position = Ist[I - 1].transform.position + ObjdistanceX * (new Vector3(1, 0, 0));
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    for (int I = 1; I < Ist.Count; I++)
                    {
                        Ist[I].transform.position = Ist[I - 1].transform.position + ObjdistanceY * (new Vector3(0, 1, 0));
                    }
                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    //从中部匀速散开的方法
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        // Moves elements outward from their current positions so the set is centred where it
        // started: with an even count, the offsets are ±d/2, ±3d/2 and so on; with an odd count,
        // the middle element stays put and the others go to ±d, ±2d.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    // A single element already sits at the centre, so nothing moves.
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    // Even counts have no middle element, so the two central elements each move
                    // half a step.
                    if (Ist.Count % 2 == 0)
                    {
                        //当元素的个数为偶数的时候序列向中间点两边排列
                        float AscendDist = Objdistance / 2;
                        // Walks from the centre towards index 0, growing the shift by a full step
                        // each time: with d = 2, indices 1 and 0 move by -1 and -3.
                        for (int I = Ist.Count / 2 - 1; I >= 0; I--)
                        {
                            if (I == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - AscendDist, "time", 1.0f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    // Without tweening, the new world x is written into
                                    // localPosition; the two coincide when the parent sits at the
                                    // origin, as the select-button group does.
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - AscendDist, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                AscendDist = AscendDist + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[I], iTween.Hash("x", Ist[I].transform.position.x - AscendDist, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[I].transform.localPosition = new Vector3(Ist[I].transform.position.x - AscendDist, Ist[I].transform.position.y, Ist[I].transform.position.z);
                                }
                                AscendDist = AscendDist + Objdistance;
                            }

                        }
                        // The right half mirrors the left: with d = 2, indices 2 and 3 move by +1
                        // and +3.
                        float DecendDist = Objdistance / 2;
                        for (int I = Ist.Count / 2; I < Ist.Count; I++)
                        {
                            if (I == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + DecendDist, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + DecendDist, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                DecendDist = DecendDist + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[I], iTween.Hash("x", Ist[I].transform.position.x + DecendDist, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[I].transform.localPosition = new Vector3(Ist[I].transform.position.x + DecendDist, Ist[I].transform.position.y, Ist[I].transform.position.z);
                                }
                                DecendDist = DecendDist + Objdistance;
                            }
                        }
                    }
                    else
                    {
                        //当元素为奇数个的时候进行的操作
                        float ScendDist = Objdistance;
                        // With an odd count, index Count / 2 is the middle and is skipped; the
                        // others step away one full distance at a time.
                        for (int I = Ist.Count / 2 - 1; I >= 0; I--)
                        {
                            if (IsTween)
                            {
                                // In the tweened odd case the target x is measured from this
                                // component's own transform position, not from the element's.
                                iTween.MoveTo(Ist[I], iTween.Hash("x", transform.position.x - ScendDist, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[I].transform.localPosition = new Vector3(Ist[I].transform.position.x - ScendDist, Ist[I].transform.position.y, Ist[I].transform.position.z);
                            }
                            ScendDist = ScendDist + Objdistance;
                        }
                        float DecendDist = Objdistance;
                        for (int I = Ist.Count / 2 + 1; I < Ist.Count; I++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[I], iTween.Hash("x", transform.position.x + DecendDist, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[I].transform.localPosition = new Vector3(Ist[I].transform.position.x + DecendDist, Ist[I].transform.position.y, Ist[I].transform.position.z);
                            }
                            DecendDist = DecendDist + Objdistance;
                        }
                    }
                    break;

                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    // The vertical mode repeats the same offsets on the y axis.
                    if (Ist.Count % 2 == 0)
                    {
                        //当元素的个数为偶数的时候序列向中间点两边排列
                        float AscendDist = Objdistance / 2;
                        for (int I = Ist.Count / 2 - 1; I >= 0; I--)
                        {
                            if (I == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - AscendDist, "time", 1.0f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - AscendDist, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                AscendDist = AscendDist + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[I], iTween.Hash("y", Ist[I].transform.position.y - AscendDist, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[I].transform.localPosition = new Vector3(Ist[I].transform.position.x, Ist[I].transform.position.y - AscendDist, Ist[I].transform.position.z);
                                }
                                AscendDist = AscendDist + Objdistance;
                            }

                        }
                        float DecendDist = Objdistance / 2;
                        for (int I = Ist.Count / 2; I < Ist.Count; I++)
                        {
                            if (I == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + DecendDist, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + DecendDist, Ist[Ist.Count / 2].transform.position.z);
                                }
                                DecendDist = DecendDist + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[I], iTween.Hash("y", Ist[I].transform.position.y + DecendDist, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[I].transform.localPosition = new Vector3(Ist[I].transform.position.x, Ist[I].transform.position.y + DecendDist, Ist[I].transform.position.z);
                                }
                                DecendDist = DecendDist + Objdistance;
                            }
                        }
                    }
                    else
                    {
                        //当元素为奇数个的时候进行的操作
                        float ScendDist = Objdistance;
                        for (int I = Ist.Count / 2 - 1; I >= 0; I--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[I], iTween.Hash("y", transform.position.y - ScendDist, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[I].transform.localPosition = new Vector3(Ist[I].transform.position.x, Ist[I].transform.position.y - ScendDist, Ist[I].transform.position.z);
                            }
                            ScendDist = ScendDist + Objdistance;
                        }
                        float DecendDist = Objdistance;
                        for (int I = Ist.Count / 2 + 1; I < Ist.Count; I++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[I], iTween.Hash("y", transform.position.y + DecendDist, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[I].transform.localPosition = new Vector3(Ist[I].transform.position.x, Ist[I].transform.position.y + DecendDist, Ist[I].transform.position.z);
                            }
                            DecendDist = DecendDist + Objdistance;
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

    //重做当前测试
    private void RedoCurrentTest()
    {
        // Ignored while an animation chain runs. Otherwise it rebuilds the same problem, because
        // m_currentTest is not advanced.
        if (!m_duringAnimation)
        {
            // Hides the confirm button, since a rebuild starts again without a preview selection.
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    //增加iOS特性
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet flow: a piece button is previewed on "enter" and committed with the confirm
        // button, and a denominator button is armed on "down" and committed on "up". m_buttonName
        // still holds the last non-confirm sender, so a confirm press acts on the previewed
        // selection.
        switch (eventString)
        {
            case "enter":
                // Clears every highlight before applying the new one, so moving to a smaller count
                // shrinks the highlighted set.
                if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                {
                    for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++)
                    {
                        m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = Color.white;
                    }

                    // For example, touching button "5" highlights buttons 1 to 5 and records 5 as
                    // the slice count to take.
                    m_CurrentNumber = int.Parse(m_buttonName.name);
                    for (int i = 0; i < m_CurrentNumber; i++)
                    {
                        m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                    }

                    // The confirm button appears only after a preview, which guarantees
                    // m_CurrentNumber is set before it can be pressed.
                    ChangeiOSConfirmButton(true);
                }
                break;
            case "exit":
                // Leaving any denominator button resets all of them: rim off, white background,
                // and black marks on the active slice marks only.
                if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                {
                    m_IsSelectButtonClick = false;
                    for (int i = 0; i < m_SelectButtonIst.Count; i++)
                    {
                        m_SelectButtonIst[i].transform.Find("Rim").gameObject.SetActive(false);
                        m_SelectButtonIst[i].transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = Color.white;
                        for (int j = 0; j < m_SelectButtonIst[i].transform.Find("MarkSide").childCount; j++)
                        {
                            if (m_SelectButtonIst[i].transform.Find("MarkSide").GetChild(j).gameObject.activeSelf == true)
                            {
                                m_SelectButtonIst[i].transform.Find("MarkSide").GetChild(j).GetComponent<SpriteRenderer>().color = Color.black;
                            }
                        }
                    }
                }
                break;
            case "down":
                // Arms this denominator and records it; nothing is committed until the matching
                // "up".
                if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                {
                    // Only written here; the tablet path does not read it again.
                    m_SelectClickButton = sender;
                    m_IsSelectButtonClick = true;
                    m_CurrentDenominator = int.Parse(m_buttonName.name);
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                    for (int i = 0; i < m_buttonName.transform.Find("MarkSide").childCount; i++)
                    {
                        if (m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf == true)
                        {
                            m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = m_LineColor;
                        }
                    }
                }

                // The confirm press commits the previewed count: it blocks input, hides the
                // unchosen pieces after 0.2 s and starts moving the chosen slices at 1 s.
                if (sender == p_iOSConfirmButton)
                {
                    // Re-applies the highlight to the chosen pieces before they are detached.
                    for (int j = 0; j < m_CurrentNumber; j++)
                    {
                        m_InitSelectButtonTargetIst[j].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                    }

                    m_duringAnimation = true;
                    Invoke("HideUnnecessarySelectTarget", 0.2f);
                    Invoke("MoveSelectTarget", 1f);
                    ChangeiOSConfirmButton(false);
                }
                break;
            case "up":
                // Commits only if this button was armed by a preceding "down".
                if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick == true)
                {
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    for (int i = 0; i < m_buttonName.transform.Find("MarkSide").childCount; i++)
                    {
                        if (m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf == true)
                        {
                            m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
                        }
                    }
                    m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = new Color32(210, 210, 210, 255);
                    // Input stays blocked until the piece grid's fade-in ends in AllowClick.
                    m_duringAnimation = true;
                    // The buttons fade out over 0.5 s starting at 0.2 s, so the grid built at 1 s
                    // appears after they are gone.
                    Invoke("HideSelectButton", 0.2f);
                    Invoke("ClickInitSelectNumerator", 1f);
                }
                break;
            default:
                break;
        }
    }

    //鼠标相应
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Every event is dropped while a chain of timed steps runs; AllowClick and NewTest clear
        // the flag.
        if (m_duringAnimation)
        {
            return;
        }

        // The base handler runs first and may set p_blocked, which stops the handling below.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo is handled before the status-bar check below, because that check would otherwise
        // return early for it.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Any other status-bar control needs no section handling.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // The confirm button is not kept as the current target, so the tablet confirm path still
        // sees the previously previewed piece button.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }

        // Tablets take the preview-then-confirm path, because touch input has no hover step; other
        // devices commit directly on "down".
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // Desktop flow: hover previews and a click commits, for both denominator buttons and
            // piece buttons.
            switch (eventString)
            {
                case "enter":

                    // Hovering a denominator button shows its rim and colours its marks. It also
                    // records the denominator, although the "down" case records it again.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                        for (int i = 0; i < m_buttonName.transform.Find("MarkSide").childCount; i++)
                        {
                            if (m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf == true)
                            {
                                m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = m_LineColor;
                            }
                        }

                        // The button's name is its denominator, set in InitAllSelectButton.
                        m_CurrentDenominator = int.Parse(m_buttonName.name);
                    }

                    // Hovering piece k highlights pieces 1 to k without clearing first; the "exit"
                    // case resets them all to white.
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                        m_CurrentNumber = int.Parse(m_buttonName.name);
                        for (int i = 0; i < m_CurrentNumber; i++)
                        {
                            m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                        }
                    }
                    break;
                case "exit":
                    // Leaving a denominator button undoes the hover look on that button only.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = Color.white;
                        for (int i = 0; i < m_buttonName.transform.Find("MarkSide").childCount; i++)
                        {
                            if (m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf == true)
                            {
                                m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
                            }
                        }
                    }

                    // Leaving a piece button resets the whole grid, since the highlight covers
                    // several buttons.
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                        for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++)
                        {
                            m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = Color.white;
                        }
                    }
                    break;
                case "down":
                    // A click on a denominator button commits it: the buttons fade from 0.5 s, and
                    // the piece grid for that denominator is built at 1 s.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        m_CurrentDenominator = int.Parse(m_buttonName.name);
                        for (int i = 0; i < m_buttonName.transform.Find("MarkSide").childCount; i++)
                        {
                            if (m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf == true)
                            {
                                m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
                            }
                        }
                        m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = new Color32(210, 210, 210, 255);
                        // Blocks input until AllowClick runs at the end of the grid fade-in.
                        m_duringAnimation = true;
                        Invoke("HideSelectButton", 0.5f);
                        Invoke("ClickInitSelectNumerator", 1f);
                    }

                    // A click on a piece button commits the count: the unchosen pieces are hidden
                    // at 0.5 s and the chosen ones start moving at 1 s.
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                        m_CurrentNumber = int.Parse(m_buttonName.name);
                        for (int i = 0; i < m_CurrentNumber; i++)
                        {
                            m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                        }
                        m_duringAnimation = true;
                        Invoke("HideUnnecessarySelectTarget", 0.5f);
                        Invoke("MoveSelectTarget", 1f);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    //设置初始和最后获取目标的sortinglayer值
    private void Set_Start_MoveTarget(GameObject Obj, int AscendNum)
    {
        // Raises the sorting order of a piece and its "Top" and "Buttom" edges by the same amount,
        // so the three parts stay layered together. Both edge children must exist, because their
        // lookups are not null-checked.
        if (Obj.GetComponent<SpriteRenderer>())
        {
            Obj.GetComponent<SpriteRenderer>().sortingOrder = Obj.GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        }
        if (Obj.transform.Find("Top").GetComponent<SpriteRenderer>())
        {
            Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        }
        if (Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>())
        {
            Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        }
    }

    /// <summary>
    /// The exact inverse of Set_Start_MoveTarget; passing the same amount restores the original
    /// orders.
    /// </summary>
    private void Set_End_MoveTarget(GameObject Obj, int AscendNum)
    {
        if (Obj.GetComponent<SpriteRenderer>())
        {
            Obj.GetComponent<SpriteRenderer>().sortingOrder = Obj.GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        }
        if (Obj.transform.Find("Top").GetComponent<SpriteRenderer>())
        {
            Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        }
        if (Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>())
        {
            Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        }
    }

    //传递两个list，一个当作移动点列表与另一个始终不变的点合体计算
    private void MoveLineDotList(List<GameObject> Ist, List<GameObject> targetIst, float OffsetX, float OffsetY, string MethodName)
    {
        // Moves each element of Ist to the matching element of targetIst plus an offset, so
        // targetIst must be at least as long as Ist. All moves start after 0.5 s and last 0.5 s.
        float DelayTime = 0;
        for (int I = 0; I < Ist.Count; I++)
        {
            DelayTime = 0.5f;
            // Only the last move carries the callback; with equal delays and durations, it fires
            // once every move has finished.
            if (I == Ist.Count - 1)
            {
                iTween.MoveTo(Ist[I], iTween.Hash("position", new Vector3(targetIst[I].transform.position.x + OffsetX,
                                                                                   targetIst[I].transform.position.y + OffsetY,
                                                                                   0), "time", 0.5f, "delay", DelayTime, "easetype", iTween.EaseType.linear, "oncomplete", MethodName, "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[I], iTween.Hash("position", new Vector3(targetIst[I].transform.position.x + OffsetX,
                                                                                   targetIst[I].transform.position.y + OffsetY,
                                                                                   0), "time", 0.5f, "delay", DelayTime, "easetype", iTween.EaseType.linear));
            }
        }
    }

    //传递两个List,两个List都是移动状态的时候
    private void MoveTargetList(List<GameObject> Ist, List<GameObject> targetIst)
    {
        // Flies each piece to its marker of the same index, each starting 0.1 s after the previous
        // one and taking 1 s, so the pieces arrive one after another.
        float DelayTime = 0;
        for (int I = 0; I < (Ist.Count); I++)
        {
            DelayTime = DelayTime + 0.1f;
            // Earlier pieces are raised higher so they draw on top while overlapping in flight:
            // with 3 pieces, the boosts are 15, 10 and 5.
            Set_Start_MoveTarget(Ist[I], Ist.Count * 5 - I * 5);
            // Each arrival calls SetSelectTargetMoveAfter with its own index, which removes that
            // piece's boost.
            iTween.MoveTo(Ist[I], iTween.Hash("position", new Vector3(targetIst[I].transform.position.x,
                                                                               targetIst[I].transform.position.y,
                                                                                0), "time", 1, "delay", DelayTime, "easetype", iTween.EaseType.linear, "oncomplete", "SetSelectTargetMoveAfter", "oncompleteparams", I, "oncompletetarget", gameObject));
        }
    }

    //关闭所有的选择按钮
    private void HideSelectButton()
    {
        // Fades every denominator button to transparent; Hide then deactivates each one with
        // itself as the callback parameter.
        for (int I = 0; I < m_SelectButtonIst.Count; I++)
        {
            iTween.ColorTo(m_SelectButtonIst[I], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_SelectButtonIst[I], "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// The iTween callback target for ending a fade-out; deactivating the object also removes its
    /// collider from mouse events.
    /// </summary>
    private void Hide(GameObject Obj)
    {
        Obj.SetActive(false);
    }

    //点击之后让真正选择的分式出现,改变点击颜色
    private void ClickInitSelectNumerator()
    {
        // Builds the 4d piece grid for the denominator the player chose, then fades it in exactly
        // as the level-3 branch of BuildSectionUI does.
        InitSelectTarget(m_CurrentDenominator);
        for (int I = 0; I < m_InitSelectButtonTargetIst.Count; I++)
        {
            if (I == (m_InitSelectButtonTargetIst.Count - 1))
            {
                iTween.ColorFrom(m_InitSelectButtonTargetIst[I], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "AllowClick", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.ColorFrom(m_InitSelectButtonTargetIst[I], iTween.Hash("a", 0, "time", 0.5f));
            }
            iTween.ColorTo(m_InitSelectButtonTargetIst[I].transform.Find("ButtonTarget").gameObject, iTween.Hash("a", 0.3f, "time", 0));
            iTween.ColorTo(m_InitSelectButtonTargetIst[I].transform.Find("MarkSide").gameObject, iTween.Hash("a", 0.3f, "time", 0));
        }
    }

    /// <summary>
    /// The last callback of every grid fade-in; it reopens input after the build that set
    /// m_duringAnimation.
    /// </summary>
    private void AllowClick()
    {
        m_duringAnimation = false;
    }

    //点击之后去掉没选上的，并将剩下的移动到目标框当中
    private void HideUnnecessarySelectTarget()
    {
        // The chosen pieces are moved out of their buttons before the buttons fade and deactivate.
        // Otherwise they would vanish with them.
        for (int I = 0; I < m_CurrentNumber; I++)
        {
            m_InitSelectTargetIst.Add(m_InitSelectButtonTargetIst[I].transform.Find("CurrentTarget/Target").gameObject);
            // Moving a piece under the target group keeps its world position and ties its lifetime
            // to that group.
            m_InitSelectButtonTargetIst[I].transform.Find("CurrentTarget/Target").parent = m_TargetGroup.transform;
        }

        // Every button fades, including the chosen ones, whose pieces have already left.
        for (int I = 0; I < m_InitSelectButtonTargetIst.Count; I++)
        {
            iTween.ColorTo(m_InitSelectButtonTargetIst[I], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_InitSelectButtonTargetIst[I], "oncompletetarget", gameObject));
        }

        // Tints the frame with the selection colour while the chosen slices head into it.
        m_TargetFrame.GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
    }

    /// <summary>
    /// Reads the slice height from the first chosen piece, so at least one piece must be chosen;
    /// piece names start at "1", which guarantees this.
    /// </summary>
    private void MoveSelectTarget()
    {
        float SizeY = m_InitSelectTargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y;
        // Stacks one marker per chosen piece upward from the frame's base, one slice height apart.
        InitTargetPos(m_TargetPosIst, m_CurrentNumber, SizeY, m_SelectTargetMoveGoalDot.transform.position);
        MoveTargetList(m_InitSelectTargetIst, m_TargetPosIst);
    }

    /// <summary>
    /// Runs once per arriving piece: it undoes the boost from MoveTargetList with the same formula
    /// and index.
    /// </summary>
    private void SetSelectTargetMoveAfter(int I)
    {
        Set_End_MoveTarget(m_InitSelectTargetIst[I], m_InitSelectTargetIst.Count * 5 - I * 5);

        // The last index has the longest delay and the same duration, so its arrival means every
        // chosen piece has landed; only then does the term animation start.
        if (I == m_InitSelectTargetIst.Count - 1)
        {
            // The operator fades over 1 s, then the addition or subtraction animation runs on the
            // fade's callback.
            if (m_LevelTypes[m_currentTest] == 0)
            {
                iTween.ColorTo(m_SignText, iTween.Hash("a", 0, "time", 1.0f, "oncomplete", "Augend", "oncompletetarget", gameObject));
            }
            else if (m_LevelTypes[m_currentTest] == 1)
            {
                iTween.ColorTo(m_SignText, iTween.Hash("a", 0, "time", 1.0f, "oncomplete", "Minudnd", "oncompletetarget", gameObject));
            }
        }
    }


    //动画（包含比较判断）,加数移动到被加数上方
    private void Augend()
    {
        // Hides both partial-unit outlines and the frame so that only the piece stacks remain.
        if (m_FristSelectTarget)
        {
            m_FristSelectTarget.SetActive(false);
        }

        if (m_SecondSelectTarget)
        {
            m_SecondSelectTarget.SetActive(false);
        }

        if (m_TargetFrame)
        {
            m_TargetFrame.SetActive(false);
        }

        // Ensures both slice stacks are visible; the whole-unit pieces stay on top through their
        // raised sorting order.
        for (int I = 0; I < m_TargetIst.Count; I++)
        {
            m_TargetIst[I].SetActive(true);
        }

        for (int I = 0; I < m_SecondTargetIst.Count; I++)
        {
            m_SecondTargetIst[I].SetActive(true);
        }

        // The first term's slice-stack height: with 9 slices of height h, this gives 9h.
        m_SecondTargetMoveHigh = m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y * m_TargetIst.Count;

        // Both second-term stacks are moved under the addition group; they keep their world
        // positions, so the group carries them together.
        for (int I = 0; I < m_SecondTargetIst.Count; I++)
        {
            m_SecondTargetIst[I].transform.parent = m_AugendMoveGroup.transform;
        }
        //分两层移动
        for (int I = 0; I < m_SecondIntegerTargetIst.Count; I++)
        {
            m_SecondIntegerTargetIst[I].transform.parent = m_AugendMoveGroup.transform;
        }

        // First leg: over to the operator's x and up to 1 above the first stack's top, so the
        // second stack passes above the first.
        iTween.MoveTo(m_AugendMoveGroup, iTween.Hash("x", m_SignTextGoalDot.transform.position.x, "y", m_FristTargetGoalDot.transform.position.y + m_SecondTargetMoveHigh + 1f, "speed", m_MinuendMoveSpeed, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "AugendTwoMove", "oncompletetarget", gameObject));
    }
    /// <summary>
    /// Second leg: straight down onto the first stack, with the second stack's base at the first
    /// stack's top. Both legs use a fixed speed, so their duration grows with distance.
    /// </summary>
    private void AugendTwoMove()
    {
        iTween.MoveTo(m_AugendMoveGroup, iTween.Hash("x", m_FristTargetGoalDot.transform.position.x, "y", m_FristTargetGoalDot.transform.position.y + m_SecondTargetMoveHigh, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear, "oncomplete", "AugendMoveEnd", "oncompletetarget", gameObject));
    }
    /// <summary>
    /// Judging waits half a second after the stacks come together.
    /// </summary>
    private void AugendMoveEnd()
    {
        Invoke("JudgeResult", 0.5f);
    }


    //动画（包含比较判断）,减数随便左移动，被减数往上去
    private void Minudnd()
    {

        // Subtraction starts like addition: outlines and frame hidden, slice stacks shown.
        if (m_FristSelectTarget)
        {
            m_FristSelectTarget.SetActive(false);
        }

        if (m_SecondSelectTarget)
        {
            m_SecondSelectTarget.SetActive(false);
        }

        if (m_TargetFrame)
        {
            m_TargetFrame.SetActive(false);
        }

        for (int I = 0; I < m_TargetIst.Count; I++)
        {
            m_TargetIst[I].SetActive(true);
        }

        for (int I = 0; I < m_SecondTargetIst.Count; I++)
        {
            m_SecondTargetIst[I].SetActive(true);
        }

        // Fades out and deactivates the first term's whole-unit pieces, so the first term is shown
        // by its slices alone.
        for (int I = 0; I < m_FristIntegerTargetIst.Count; I++)
        {
            iTween.ColorTo(m_FristIntegerTargetIst[I], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_FristIntegerTargetIst[I], "oncompletetarget", gameObject));
        }

        // Slides the second term to just right of the first stack; only its last slice carries the
        // callback to TwoMove.
        for (int I = 0; I < m_SecondTargetIst.Count; I++)
        {
            if (I == m_SecondTargetIst.Count - 1)
            {
                iTween.MoveTo(m_SecondTargetIst[I], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x + m_targetBorderX, "speed", m_MinuendMoveSpeed, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "TwoMove", "oncompletetarget", gameObject));
            }
            else
            {

                iTween.MoveTo(m_SecondTargetIst[I], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x + m_targetBorderX, "speed", m_MinuendMoveSpeed, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
        // The second term's whole pieces follow the same path.
        for (int I = 0; I < m_SecondIntegerTargetIst.Count; I++)
        {
            iTween.MoveTo(m_SecondIntegerTargetIst[I], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x + m_targetBorderX, "speed", m_MinuendMoveSpeed, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }
    //动画二
    private void TwoMove()
    {
        //第二个数字(但多次计算的时候将多次解放再往前移动)
        for (int I = 0; I < m_SecondTargetIst.Count; I++)
        {
            // Moves the second term to the left of the first stack's x.
            iTween.MoveTo(m_SecondTargetIst[I], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x - m_targetBorderX, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
        }
        for (int I = 0; I < m_SecondIntegerTargetIst.Count; I++)
        {
            iTween.MoveTo(m_SecondIntegerTargetIst[I], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x - m_targetBorderX, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
        }
        //第一个数字向左移动对应的单位
        for (int i = 0; i < m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]; i++)
        {
            // Pulls out the bottom slices of the first term, one for each second-term slice, one
            // step further left than the second term; the last one triggers ThreeMove. The second
            // count is below the first, so these indices exist.
            if (i == m_SecondTargetIst.Count * m_IsMultiple[m_currentTest] - 1)
            {
                iTween.MoveTo(m_TargetIst[i],
                              iTween.Hash("x", m_FristTargetGoalDot.transform.position.x - m_targetBorderX * 2,
                              "speed", m_MinuendMoveSpeed,
                              "easetype", iTween.EaseType.linear,
                              "oncomplete", "ThreeMove",
                              "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetIst[i],
                              iTween.Hash("x", m_FristTargetGoalDot.transform.position.x - m_targetBorderX * 2,
                              "speed", m_MinuendMoveSpeed,
                              "easetype", iTween.EaseType.linear));
            }
        }
    }
    //动画三
    private void ThreeMove()
    {
        // Resets the completion counter read by MoveEnd before the two finishing tweens start.
        EndIvoke = 0;

        //将第二项所有的方块移出
        for (int i = 0; i < m_SecondTargetIst.Count; i++)
        {
            // Moves every second-term piece off to the left at a fixed speed.
            iTween.MoveTo(m_SecondTargetIst[i],
                          iTween.Hash("x", -8f - m_targetBorderX,
                          "speed", m_MinuendMoveSpeed,
                          "easetype", iTween.EaseType.linear));
        }
        for (int i = 0; i < m_SecondIntegerTargetIst.Count; i++)
        {
            iTween.MoveTo(m_SecondIntegerTargetIst[i],
                          iTween.Hash("x", -8f - m_targetBorderX,
                          "speed", m_MinuendMoveSpeed,
                          "easetype", iTween.EaseType.linear));
        }

        //将第一向又移动早就被拿走的方块作用
        for (int i = 0; i < m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]; i++)
        {
            // Moves the removed first-term slices off to the left as well; the last one reports
            // completion 1 of 2.
            if (i == m_SecondTargetIst.Count * m_IsMultiple[m_currentTest] - 1)
            {
                iTween.MoveTo(m_TargetIst[i],
                              iTween.Hash("x", -8f - m_targetBorderX * 2,
                              "speed", m_MinuendMoveSpeed,
                              "easetype", iTween.EaseType.linear,
                              "oncomplete", "MoveEnd",
                              "oncompleteparams", 1,
                              "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetIst[i],
                              iTween.Hash("x", -8f - m_targetBorderX * 2,
                              "speed", m_MinuendMoveSpeed,
                              "easetype", iTween.EaseType.linear));
            }
        }

        //往下移动对应数字剩余的距离
        for (int i = m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]; i < m_TargetIst.Count; i++)
        {
            // Drops each remaining slice down by the number removed: with 9 slices and 6 removed,
            // slices 6, 7 and 8 land at heights 0, h and 2h. At least one slice always remains, so
            // this loop reports completion 2 of 2.
            if (i == m_TargetIst.Count - 1)
            {
                iTween.MoveTo(m_TargetIst[i],
                              iTween.Hash("y", m_FristTargetGoalDot.transform.position.y + (i - m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]) * m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y,
                              "speed", m_MinuendMoveSpeed,
                              "easetype", iTween.EaseType.linear,
                              "oncomplete", "MoveEnd",
                              "oncompleteparams", 1,
                              "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetIst[i],
                              iTween.Hash("y", m_FristTargetGoalDot.transform.position.y + (i - m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]) * m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y,
                              "speed", m_MinuendMoveSpeed,
                              "easetype", iTween.EaseType.linear));
            }
        }
    }
    //动画结束测试
    private void MoveEnd(int I)
    {
        // Adds the parameter passed by each finishing tween. The sum reaches 2 only after both
        // tweens from ThreeMove have ended, so JudgeResult is scheduled once.
        EndIvoke = EndIvoke + I;
        //每次保证只执行一次
        if (EndIvoke == 2)
        {
            // The same half-second pause as the addition path before judging.
            Invoke("JudgeResult", 0.5f);
        }
    }

    //判断结果
    private void JudgeResult()
    {
        // Decides correctness by cross-multiplication instead of comparing reduced fractions, so
        // equivalent answers count as correct.
        bool result = false;

        //变量以兼容分数除以的分子一个
        int Temp_D = 0;
        // In single-cut mode, the player's chosen denominator is used.
        if (m_IsMultiple[m_currentTest] == 1)
        {
            Temp_D = m_CurrentDenominator;
        }
        else if (m_IsMultiple[m_currentTest] == 2)
        {
            Temp_D = m_DenominatorNumbers[m_currentTest];
        }

        if (m_LevelTypes[m_currentTest] == 0)
        {
            // Addition checks (F + S) / d = N / D as (F + S) * D == N * d. With d = 4, F = 5 and S
            // = 3, choosing D = 2 and N = 4 gives 8 * 2 == 4 * 4, which is correct; for 15
            // quarters no choice with D = 2 can match.
            result = (FristRandom[m_currentTest] + SecondRandom[m_currentTest] * m_IsMultiple[m_currentTest]) * Temp_D == m_CurrentNumber * m_DenominatorNumbers[m_currentTest];
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            // Subtraction uses F - S in the same test: with d = 4, F = 9 and S = 6, choosing D = 4
            // and N = 3 gives 3 * 4 == 3 * 4.
            result = (FristRandom[m_currentTest] - SecondRandom[m_currentTest] * m_IsMultiple[m_currentTest]) * Temp_D == m_CurrentNumber * m_DenominatorNumbers[m_currentTest];
        }

        if (result)
        {
            m_currentTestIsCorrect = true;
        }
        else
        {
            m_currentTestIsCorrect = false;
        }

        // The bars rise whatever the outcome, and Finish later reads the stored result.
        ShowFloor();
    }

    //地板目标
    private void ShowFloor()
    {
        //引入两者数值判定长短底板的高度
        float CompareTargetNumberLeft = 0;
        // The left bar height is the true result in first-term slices; the right bar height is the
        // chosen count times the chosen slice height.
        float CompareTargetNumberRight = 0;

        if (m_LevelTypes[m_currentTest] == 0)
        {
            // For addition the left height is (first + second) slices times the slice height, for
            // example (9 + 6) * h = 15h.
            CompareTargetNumberLeft = (m_TargetIst.Count + m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]) * m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y;
            CompareTargetNumberRight = m_InitSelectTargetIst.Count * m_InitSelectTargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y;
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            // For subtraction the left height uses first minus second: (9 - 6) * h = 3h.
            CompareTargetNumberLeft = (m_TargetIst.Count - m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]) * m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y;
            CompareTargetNumberRight = m_InitSelectTargetIst.Count * m_InitSelectTargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y;
        }

        //事先准备地板位置
        m_FloorLeft.transform.position = new Vector3(m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y, 0);
        // Both bars start at the base of their stacks: the first term's dot on the left and the
        // frame's dot on the right.
        m_FloorRight.transform.position = new Vector3(m_SelectTargetMoveGoalDot.transform.position.x, m_SelectTargetMoveGoalDot.transform.position.y, 0);

        //地板移动
        if (CompareTargetNumberLeft > CompareTargetNumberRight)
        {
            // At a fixed speed the taller bar rises longer, so it carries the callback and
            // InvokeFinish runs once both have stopped; with equal heights the right bar carries
            // it.
            iTween.MoveBy(m_FloorLeft, iTween.Hash("y", CompareTargetNumberLeft, "speed", 2, "delay", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
            iTween.MoveBy(m_FloorRight, iTween.Hash("y", CompareTargetNumberRight, "speed", 2, "delay", 1f, "easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.MoveBy(m_FloorLeft, iTween.Hash("y", CompareTargetNumberLeft, "speed", 2, "delay", 1f, "easetype", iTween.EaseType.linear));
            iTween.MoveBy(m_FloorRight, iTween.Hash("y", CompareTargetNumberRight, "speed", 2, "delay", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
        }
        // Activated in the same frame as the bar tweens, which wait 1 s before moving; the whole
        // floor fades in from transparent over 0.5 s.
        m_Floor.SetActive(true);
        iTween.ColorFrom(m_Floor, iTween.Hash("a", 0, "time", 0.5));
    }

    /// <summary>
    /// Places the hidden player at x = -8 on the left bar, with its centre set by the bar's top
    /// plus the player's half-height, 0.05 lower.
    /// </summary>
    private void InvokeFinish()
    {
        //判定控制游戏完成的任务不在主摄像机里面有改变的情况
        p_player.transform.position = new Vector3(-8f,
                                                   m_FloorLeft.GetComponent<SpriteRenderer>().bounds.max.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.05f,
                                                   0);
        // The player appears half a second after the bars settle.
        Invoke("Finish", 0.5f);
    }

    private void Finish()
    {
        // Shows the player on the bar for either outcome.
        p_player.SetActive(true);
        // Only a correct answer advances m_currentTest, so a wrong answer's next build reuses the
        // same problem.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress after this test: with m_maxTest 7 and three tests done, 3 / 7 ≈ 0.43.
            float newPercentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(newPercentage);
        }
        else
        {
            UpdatePlayerOnSuccess();

            //出现红灯
            p_beaconMiddle.SetActive(true);
            // Places the failure beacon at (0.5, 0, 0) after it is activated.
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    private void FailedEffect()
    {
        p_beaconMiddle.transform.position = new Vector3(0.5f, 0, 0);
    }

    //完成一局清空所有的方块
    private void ClearALLTarget()
    {
        // Destroying each group root also removes its children, so every object parented under a
        // group goes with it, including the chosen slices moved into the target group. Background,
        // ground and goal dots are not touched.
        if (m_AugendMoveGroup != null)
        {
            Destroy(m_AugendMoveGroup);
        }

        if (m_SelectButtonGroup != null)
        {
            Destroy(m_SelectButtonGroup);
        }
        if (m_SelectTargetGroup != null)
        {
            Destroy(m_SelectTargetGroup);
        }
        if (m_TargetGroup != null)
        {
            Destroy(m_TargetGroup);
        }
        if (m_MovePosGroup != null)
        {
            Destroy(m_MovePosGroup);
        }
        if (m_NumberGroup != null)
        {
            Destroy(m_NumberGroup);
        }
        if (m_Floor != null)
        {
            Destroy(m_Floor);
        }
        if (m_FractionNumber != null)
        {
            Destroy(m_FractionNumber);
        }
        if (m_TargetFrame != null)
        {
            Destroy(m_TargetFrame);
        }
        if (m_SignText != null)
        {
            Destroy(m_SignText);
        }

        // The lists are emptied so the next build's index-based lookups and appends start from
        // zero.
        m_SelectButtonIst.Clear();
        m_InitSelectButtonTargetIst.Clear();
        m_InitSelectTargetIst.Clear();
        m_TargetIst.Clear();
        m_TargetPosIst.Clear();
        m_FristIntegerTargetIst.Clear();
        m_SecondTargetIst.Clear();
        m_SecondIntegerTargetIst.Clear();
    }

    protected override void NewTest()
    {
        // Clears the old scene first; the new groups have the same names, and the mouse handlers
        // match on those names.
        ClearALLTarget();
        // Reopens input for the rebuilt test, even if the previous chain did not reach AllowClick.
        m_duringAnimation = false;
        // Rebuilds using the current m_currentTest, which Finish advances only after a correct
        // answer.
        BuildSectionUI();
    }
}
