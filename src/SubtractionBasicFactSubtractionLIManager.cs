/*
 * Runs a counting exercise in which a subtraction or addition is shown as rows of objects on
 * shelves, the player picks an answer from a row of numbered buttons on a conveyor, and the chosen
 * number of answer objects is then animated onto those buttons. Start loads the prefabs, lays out
 * the fixed scene and generates the numbers for every test up front; BuildSectionUI builds the
 * current test from those arrays, and NewTest tears it down and rebuilds it. Input arrives through
 * MouseActions: hover and click on PC, or select then confirm on tablet. Committing an answer sets
 * m_duringAnimation and starts a chain of iTween oncomplete callbacks and Invoke calls:
 * ClickInvoke, the add or subtract reveal, InvokeClickAndStartAI, JudgeResult, then MoveMachine
 * and/or InvokeFinish, and finally Finish. The per-test object lists and m_delayMoveTime are
 * shared along that chain and are reset only by ClearALLTarget and NewTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SubtractionBasicFactSubtractionLIManager : SectionManager
{
    [SerializeField]
    float m_TextOffset = 0.065f;//文字偏移
    [SerializeField]
    int m_MaxPritNumber = 20;//按钮列表最大数
    [SerializeField]
    int m_ARowNumber = 5;//显示一行数字
    /// <summary>
    /// The last hovered or clicked sender other than the confirm button. Its name and its parent's
    /// name decide whether an event concerns an answer button.
    /// </summary>
    GameObject m_buttonName;//获取按钮物体
    /// <summary>
    /// How many buttons the player selected, taken from the button's name (1 or more). It is
    /// compared with m_SumTargetIst.Count to judge the answer.
    /// </summary>
    int m_buttonNumber;//按钮数值
    /// <summary>
    /// Horizontal step between buttons. It is set to 0.6 in InitBackGround and also drives object
    /// spacing (divided by 0.7) and the error-dot layout.
    /// </summary>
    float m_targetBorderX;//目标边界大小
    /// <summary>
    /// Height of the select button's Idle sprite. It is used to sit buttons on the conveyor and to
    /// place the panel and error dot relative to them.
    /// </summary>
    float m_targetBorderY;//目标边界大小

    int m_maxResult = 10; //最大加结果
    /// <summary>
    /// Tests per round. It sizes every per-test array and is the denominator of the progress value
    /// in Finish.
    /// </summary>
    int m_maxTest = 7;//设置一轮测试最大数
    /// <summary>
    /// First operand of each test. InitGameVariables makes sure two consecutive tests never share
    /// this value.
    /// </summary>
    int[] m_InitialNumbers; //初始化数字数组
    /// <summary>
    /// Amount taken away in a subtraction test, always from 1 to the first operand minus 1. In
    /// addition tests it stays 0.
    /// </summary>
    int[] m_MinuendNumbers; //减法被处理数字
    /// <summary>
    /// Second operand of an addition test, from 1 to 5. In subtraction tests it stays 0.
    /// </summary>
    int[] m_AugendNumbers;//加法被处理数字


    /// <summary>
    /// Per-test operation stored as an int that matches ArithmeticsType: 0 for subtraction, 1 for
    /// addition.
    /// </summary>
    int[] m_CurrentArithmeticsType;

    /// <summary>
    /// At levels 0 and 1, chooses which operand is shown as a numeral instead of objects: 0 is the
    /// first group, 1 is the second group.
    /// </summary>
    int[] m_AdditionReplaceType;
    int m_TempInitialNumber;//临时数字存储

    int m_TempMinuendNumber;//减法替换

    /// <summary>
    /// Running delay shared by the batch animations in MoveCutTargetList and ClickAndStartAI. Each
    /// batch adds to it, so it must be zeroed before a new sequence; InvokeClickAndStartAI and
    /// NewTest do that.
    /// </summary>
    float m_delayMoveTime;//批量移动延迟

    //减法迁移
    List<GameObject> m_InitialTargetIst = new List<GameObject>();//初始物体群
    List<GameObject> m_MinuendTargetIst = new List<GameObject>();//被减数物体群
    List<GameObject> m_AugendTargetIst = new List<GameObject>();//被加数物体群
    /// <summary>
    /// Objects that make up the correct answer: their count is the answer. For subtraction it holds
    /// the initial objects left after the first ones are removed; for addition it holds both
    /// groups.
    /// </summary>
    List<GameObject> m_SumTargetIst = new List<GameObject>();//最终和物体群
    /// <summary>
    /// Answer objects that will travel onto the chosen buttons, paired index by index with
    /// m_MoveAfterPosIst.
    /// </summary>
    List<GameObject> m_SelectRightIst = new List<GameObject>();//选择正确的物体群 
    /// <summary>
    /// Answer objects left over when too few buttons were chosen. They are lined up at the error
    /// dot.
    /// </summary>
    List<GameObject> m_ErrorSelectRightIst = new List<GameObject>();//选择错误的物体群 
    /// <summary>
    /// The Dot children of the chosen buttons, which are the destinations for m_SelectRightIst.
    /// </summary>
    List<GameObject> m_MoveAfterPosIst = new List<GameObject>();//移动后的位置群
    List<GameObject> m_ErrorDotIst = new List<GameObject>();//错误物体点啊
    /// <summary>
    /// Every shelf in creation order: first the initial group's shelves, then the second group's.
    /// The reveal methods rely on this order by offsetting indices with m_InitialTargetIst.Count.
    /// </summary>
    List<GameObject> m_ShelfIst = new List<GameObject>();//架子物体群
    /// <summary>
    /// Answer buttons in order, so index k is the button named k+1.
    /// </summary>
    List<GameObject> m_SelectTargetIst = new List<GameObject>();//选择物体群

    int m_currentLevel;//当前难度
    int m_currentTest;//当前测试
    bool m_currentTestIsCorrect = false;//当前测试
    /// <summary>
    /// Set when an answer is committed. While it is true, MouseActions and RedoCurrentTest ignore
    /// input; NewTest clears it.
    /// </summary>
    bool m_duringAnimation = false;//动画期间是否允许操作
    /// <summary>
    /// When true, Update keeps moving the count panel to follow the selection.
    /// </summary>
    bool m_IsRefurbish = false;//是否开启刷新
    /// <summary>
    /// Marks that fewer buttons than the answer were chosen. It sends leftovers to the error dot
    /// and decides where FailedEffect puts the beacon.
    /// </summary>
    bool m_IsError = false;//是否出错
    /// <summary>
    /// Values match the ints that Random.Range(0, 2) produces in InitGameVariables.
    /// </summary>
    enum ArithmeticsType { Subtraction, Addition }//0-减法，1-加法
    /// <summary>
    /// Layout modes understood by the two ArrangeTarget overloads and CentreArrangeTarget.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal,//一行 不定 x
        OneRowRandomNumVertical,//一行 不定 y
        CentreArrangeHorizontal,//中心排列 x
        CentreArrangeVertical,//中心排列 y
        MoreRowFixedNumHorizontal,//多行 固定 h
        MoreRowFixedNumVertical,//多行 固定 v
    }

    GameObject m_FunctionGotPrefab;//获取物体动作动画
    GameObject m_CutTargetPrefab;//减数
    GameObject m_InitialTargetPrefab;//被减数和加数 通式
    GameObject m_SecondTargetPrefab;//被加数
    GameObject m_PanelPrefab;//计数面板
    GameObject m_TextMeshPrefab;//文字
    GameObject m_ErrorDotPrefab;//错误提示目标点
    GameObject m_SelectTargetPrefab;//选择物体
    GameObject m_MachinePrefab;
    GameObject m_IlluminationPrefab;
    GameObject m_ShelfPrefab;

    GameObject m_Shelf;//架子
    GameObject m_Illumination;//照明背景
    GameObject m_Machine;//工具
    GameObject m_Machine_Wheel;//工具轮子
    GameObject m_Machine_Conveyor;//传送带
    GameObject m_SelectTarget;//选择物体
    GameObject m_FunctionGot;//获取物体动作动画物体
    GameObject m_InitialTarget;//被减数和加数 通式
    GameObject m_SecondTarget;//被加数
    GameObject m_CutTarget;//被减数
    GameObject m_Panel;//计数面板
    GameObject m_PanelText;//文字
    GameObject m_InitialTextMesh;//被减数和加数 通式文字
    GameObject m_OperatorTextMesh;//操作计算符文字
    GameObject m_MinuendTextMesh;//被减数2文字
    GameObject m_AugendTextMesh;//被减数2文字
    GameObject m_ErrorDot;//错误提示目标点
    GameObject m_EquationGroup;//操作数组
    GameObject m_TargetGroup;//物体组
    GameObject m_CutTargetGroup;//被减数被操作组
    GameObject m_SelectTargetGroup;//点数群
    GameObject m_ShelfGroup;//架子点数群



    /// <summary>
    /// These goal dots are children of m_FunctionGot, found on the first test and repositioned by
    /// InitPritAndAllDot for every test.
    /// </summary>
    GameObject m_RightGoalDot;//正确判定区域点
    GameObject m_InitialGoalDot;//初始化点
    GameObject m_MinuendGoalDot;//被减数存放点
    GameObject m_AugendGoalDot;//被减数存放点
    GameObject m_InitialTextGoalDot;//被减数和加数 通式文字点
    GameObject m_MinuendTextGoalDot;//被减数文字点
    GameObject m_AugendTextGoalDot;//被减数文字点
    GameObject m_ErrorGoalDot;//结果点
    GameObject m_SelectTargetGoalDot;//选择物体点

    GameObject m_BackGroundPrefab;//背景图
    GameObject m_BackGround;//背景图
    GameObject m_BackGroundTop;//背景遮挡层

    /// <summary>
    /// The order matters: prefabs must be loaded before fonts are patched and the background is
    /// laid out, and the per-test arrays must exist before BuildSectionUI indexes them with
    /// m_currentTest.
    /// </summary>
    void Start()
    {
        BuildCommonUI();//面板生成
        m_currentTest = 0;//测试数为0
        // Fills the prefab fields that InitAllfont and InitBackGround read right after.
        LoadAssetBundle();//加载资源包
        InitAllfont();//检查物体字体
        InitBackGround();//背景设置
        // Must come before BuildSectionUI, which reads m_CurrentArithmeticsType[m_currentTest] and
        // the operand arrays.
        InitGameVariables();//初始参数
        BuildSectionUI();//系统生成
    }
    /// <summary>
    /// Every frame while not blocked and m_IsRefurbish is set, keeps the count panel above the
    /// highest selected button. m_buttonNumber must then be at least 1, because RefurbishNumPanel
    /// indexes Int - 1.
    /// </summary>
    void Update()
    {
        if (!p_blocked)
        {
            if (m_IsRefurbish)//拖动刷表显示
            {
                RefurbishNumPanel(m_buttonNumber);//显示器参数
            }
        }
    }
    /// <summary>
    /// 刷新面板数字内部显示
    /// </summary>
    /// <param name="Int">目前按钮数字输入</param>
    void RefurbishNumPanel(int Int)
    {
        // Button number Int sits at index Int - 1, so Int 6 moves the panel to the x of the sixth
        // button; only x changes.
        m_Panel.transform.position = new Vector3(m_SelectTargetIst[Int - 1].transform.position.x, m_Panel.transform.position.y, 0);//对应数字加载显示
        m_PanelText.GetComponent<TextMesh>().text = Int.ToString();//数字加载
    }
    /// <summary>
    /// 调用资源包
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Each prefab is looked up by name in p_assetBundle. If a name is missing, LoadAsset
        // returns null and that field stays null.
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerFunctionGot");//加载获取反馈物体
        m_CutTargetPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerCutTarget");//加载减号后的目标物体
        m_InitialTargetPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerInitialTarget");//加载减号前的目标物体
        m_SecondTargetPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerSecondTarget");//加载减号前的目标物体
        m_PanelPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerPanel");//加载计数面板物体
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerTextMesh");//加载字体面板物体
        m_ErrorDotPrefab = p_assetBundle.LoadAsset<GameObject>("ErrorDot");//加载错误判定目标物体
        m_IlluminationPrefab = p_assetBundle.LoadAsset<GameObject>("Illumination");//加载背景灯光物体
        m_MachinePrefab = p_assetBundle.LoadAsset<GameObject>("Machine");//加载减号工具物体
        m_ShelfPrefab = p_assetBundle.LoadAsset<GameObject>("Shelf");//加载架子物体
        m_SelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectTarget");//加载选择物体
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_0009");
    }
    /// <summary>
    /// 初始化物体的字体
    /// </summary>
    void InitAllfont()
    {
        // The font is set on the prefabs themselves, so every panel and text mesh instantiated
        // later already uses the default Chinese font and its material.
        m_PanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;//字体更改
        m_PanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;//材质更改

        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;//字体更改
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;//材质更改
    }
    /// <summary>
    /// 初始化所有显示的物体
    /// </summary>
    protected override void InitGameVariables()
    {
        // The level chosen in GameController decides the operations and the number ranges below.
        m_currentLevel = GameController.Instance.currentLevel;//获取被减数的最大数量

        m_InitialNumbers = new int[m_maxTest];//初始化 当前for循环创造出数字
        m_MinuendNumbers = new int[m_maxTest];//初始化 当前出现的被减法数
        m_AugendNumbers = new int[m_maxTest];//初始化 当前出现的被加法数

        m_CurrentArithmeticsType = new int[m_maxTest];//初始化 当前加减法类型
        m_AdditionReplaceType = new int[m_maxTest];//初始化 又或者 加减法辐值

        bool m_TempJudge = false;//结束判断
        bool m_EndJudge = false;//结束判断

        // Builds the numbers for all m_maxTest tests in one pass, before any test is shown.
        for (int i = 0; i < m_maxTest; i++)
        {
            // Levels 0 and 1 are subtraction only. Each test also randomly decides which operand
            // is replaced by a numeral; Random.Range with int bounds excludes the upper bound, so
            // this yields 0 or 1.
            if (m_currentLevel == 0 || m_currentLevel == 1)//入门试题和初半难度（替换）
            {
                m_CurrentArithmeticsType[i] = (int)ArithmeticsType.Subtraction;//加减法类型赋值
                m_AdditionReplaceType[i] = Random.Range(0, 1 + 1);//0-被减数替换，1-减数替换
            }
            else if (m_currentLevel == 2 || m_currentLevel == 3)//中半难度和高级
            {
                m_CurrentArithmeticsType[i] = (int)ArithmeticsType.Subtraction;//加减法类型赋值
            }
            else//四级（加减自由）
            {
                m_CurrentArithmeticsType[i] = Random.Range(0, 1 + 1);//加减法类型赋值
            }

            m_TempJudge = true;//初始化是否重复为正常

            // Redraws the first operand until it differs from the previous test's value.
            while (m_TempJudge)
            {
                if (m_CurrentArithmeticsType[i] == (int)ArithmeticsType.Addition)//如果是加法
                {
                    // Addition starts from 1 to 5 objects.
                    m_TempInitialNumber = Random.Range(1, 5 + 1);//给被加数赋值
                }
                else if (m_CurrentArithmeticsType[i] == (int)ArithmeticsType.Subtraction)//如果是减法
                {
                    if (m_currentLevel == 0)
                    {
                        // Level 0 subtraction starts from 2 to 5; other levels use 2 to 10. The
                        // minimum of 2 leaves room to take away at least 1.
                        m_TempInitialNumber = Random.Range(2, 5 + 1);//给被减数赋值
                    }
                    else
                    {
                        m_TempInitialNumber = Random.Range(2, 10 + 1);//给被减数赋值
                    }
                }

                // The first test has no predecessor to compare with, so its first draw is
                // accepted.
                if (i == 0)//字义第一个结果数值并进行退出
                {
                    m_InitialNumbers[i] = m_TempInitialNumber;
                    m_TempJudge = false;//退出
                    continue;
                }

                // For example, if the previous test started from 6 and this draw is 6, the loop
                // draws again; a 4 is accepted.
                if (m_InitialNumbers[i - 1] != m_TempInitialNumber)//保证现在的数字不等于上一个数字
                {
                    m_InitialNumbers[i] = m_TempInitialNumber;//赋值本局游戏的最初数字（总和数字）
                    m_TempJudge = false;//退出
                }
            }

            if (m_CurrentArithmeticsType[i] == (int)ArithmeticsType.Addition)//加法
            {
                // Addition second operand: 1 to 5 objects.
                m_AugendNumbers[i] = Random.Range(1, 5 + 1);//赋值被加数
            }
            else if (m_CurrentArithmeticsType[i] == (int)ArithmeticsType.Subtraction)//减法
            {
                // The upper bound is exclusive, so a first operand of 5 gives 1 to 4. At least one
                // object always remains, and the answer is never 0.
                m_MinuendNumbers[i] = Random.Range(1, m_InitialNumbers[i]);//设置减法被减数

            }
        }
    }

    /// <summary>
    /// 改变背景
    /// </summary>
    /// <param name="BG">需要进去参数</param>
    void ChangeBackGround(GameObject BG)
    {
        // y = 6 is treated as the top edge of the view, and overlays are hung from it.
        float yBegin = 6f;

        // Reuses the scene object named "Background" and only swaps its sprite, putting it at
        // sorting order 0 behind everything else.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        // If the background prefab has a "Top" child, that child's sprite becomes a separate
        // overlay drawn above the play objects at sorting order 90.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Aligns the overlay's top edge to y 6 in the background's local space. For example, a
            // half-height of 0.4 puts its centre at 5.6.
            m_BackGroundTop.transform.localPosition = new Vector3(0, (yBegin - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y) - 0f, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);//换背景

        float yBegin = 6f;//Statusbar顶部

        // Same rule for the status bar: its centre goes half its height below y 6, so its top edge
        // touches 6.
        p_statusBar.transform.position = new Vector3(0, yBegin - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);//将狀態條的Y座標移至在上方

        m_Illumination = Instantiate(m_IlluminationPrefab);//照明
        m_Illumination.name = "Illumination";
        m_Illumination.transform.localScale = new Vector3(1, 1, 1);
        // The illumination sprite is hung from the same top edge.
        m_Illumination.transform.position = new Vector3(0, yBegin - m_Illumination.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        // Placed at the origin so that its child goal dots, positioned later in world space, keep
        // the values computed in InitPritAndAllDot.
        m_FunctionGot.transform.position = Vector3.zero;

        // The 0.6 button step. Object groups use 0.6 / 0.7 ≈ 0.857 as their spacing.
        m_targetBorderX = 0.6f;//物体边距X
        m_targetBorderY = m_SelectTargetPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.y;//物体边距Y
    }
    /// <summary>
    /// 初始化按钮列表和目标点位置
    /// </summary>
    void InitPritAndAllDot()
    {
        // The dots are looked up only on the first test. m_FunctionGot is not destroyed by
        // ClearALLTarget, so the same dots are reused afterwards.
        if (m_currentTest == 0)//开始调用 加载点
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

        // About 0.857. It is the centre-to-centre spacing of objects inside a group, matching the
        // spacing ArrangeTarget receives in InitTarget and InitCutTarget.
        float TargetScale = m_targetBorderX / 0.7f;

        // x = -0.6 × 23 / 2 = -6.9, which places the first button so that the button row fits
        // across the view. y sits half a button above the conveyor's y.
        m_SelectTargetGoalDot.transform.position = new Vector3(-m_targetBorderX * 23f / 2, m_Machine_Conveyor.transform.position.y + m_targetBorderY / 2, 0);//选择按钮的初始点

        // One button step to the right of the first button, at x -6.3.
        m_RightGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, m_SelectTargetGoalDot.transform.position.y, m_SelectTargetGoalDot.transform.position.z);//判定目标

        // x = -0.857 × 4 - (0.857 + 1.3) ≈ -5.586. A row of five then ends at -2.157, mirroring
        // the right group, which starts at +2.157 and ends at +5.586.
        m_InitialGoalDot.transform.position = new Vector3(-TargetScale * (m_ARowNumber - 1) - (TargetScale + 1.3f), 0, 0);//目标中心点均匀1.3f
        m_AugendGoalDot.transform.position = new Vector3(TargetScale + 1.3f, 0, 0);
        m_MinuendGoalDot.transform.position = new Vector3(TargetScale + 1.3f, 0, 0);

        // At levels 2 to 4 both operands become numerals, so the text dots sit near the centre at
        // ±1.3. Otherwise one numeral replaces a group, and its dot sits at ±(0.857 + 0.3 + 0.857
        // × 4 / 2) ≈ ±2.871.
        if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)//区分是否需要文本显示
        {
            m_InitialTextGoalDot.transform.position = new Vector3(-1.3f, 0, 0);
            m_AugendTextGoalDot.transform.position = new Vector3(1.3f, 0, 0);
            m_MinuendTextGoalDot.transform.position = new Vector3(1.3f, 0, 0);
        }
        else
        {
            m_InitialTextGoalDot.transform.position = new Vector3(-(TargetScale + 0.3f + TargetScale * (m_ARowNumber - 1) / 2), 0, 0);//文字中心点
            m_AugendTextGoalDot.transform.position = new Vector3((TargetScale + 0.3f + TargetScale * (m_ARowNumber - 1) / 2), 0, 0);
            m_MinuendTextGoalDot.transform.position = new Vector3((TargetScale + 0.3f + TargetScale * (m_ARowNumber - 1) / 2), 0, 0);
        }
    }
    /// <summary>
    /// 构建系统场景
    /// </summary>
    protected override void BuildSectionUI()
    {
        // Must come first: InitPritAndAllDot and the player placement below both read the
        // conveyor's y.
        InitMachine();//加载工具
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;//冻结x轴和Z轴
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        p_player.transform.localScale = new Vector3(.8f, .8f, .8f);
        // The player stays hidden during the test and is only shown in Finish.
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        // Places the player at the far left, standing on the conveyor: its centre is half its
        // height above the conveyor's y.
        p_player.transform.position = new Vector3(-7.5f, m_Machine_Conveyor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);

        InitPritAndAllDot();//初始化物体目标
        // InitTarget, InitCutTarget and InitTargetText parent their objects to these groups, so
        // the groups must exist before MinuInvoke or AugInvoke runs.
        InitGroup();//添加物体组
        // The stored operation for this test decides which equation is built.
        if (m_CurrentArithmeticsType[m_currentTest] == 0)//减法
        {
            MinuInvoke();
        }
        else if (m_CurrentArithmeticsType[m_currentTest] == 1)//加法
        {
            AugInvoke();
        }
        // The buttons are placed from m_SelectTargetGoalDot, which InitPritAndAllDot has just
        // positioned.
        InitSelectTarget();
        InitPanel();
        m_Panel.SetActive(false);//设置面板为关闭状态
        InitErrorDot();//错误结果物体设置

    }
    /// <summary>
    /// 初始化加法点1准备工作
    /// </summary>
    void AugInvoke()
    {
        // Builds the first operand's objects at the left dot and the second operand's objects at
        // the right dot.
        InitTarget(m_InitialTargetPrefab, m_InitialNumbers[m_currentTest], m_InitialGoalDot, m_InitialTargetIst);
        InitTarget(m_SecondTargetPrefab, m_AugendNumbers[m_currentTest], m_AugendGoalDot, m_AugendTargetIst);
        // The "+" sign sits at x 0, at the height of the text dots plus m_TextOffset.
        InitTargetText(ref m_OperatorTextMesh, new Vector3(0, m_AugendTextGoalDot.transform.position.y + m_TextOffset, 0), "+");//初始化加号运算符


        // Interleaves the two groups by full rows first, so the answer objects are ordered the way
        // they are later sent to the buttons.
        SumTargetList(m_SumTargetIst, m_InitialTargetIst, m_AugendTargetIst);//开始组装好的被减物体群

        // At levels 2 to 4 both groups start hidden and are shown only as numerals.
        // ClickAddtionEventInvoke reveals them after the answer is committed.
        if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)//减法的高级初级和中级
        {
            for (int i = 0; i < m_InitialTargetIst.Count; i++)
            {
                m_InitialTargetIst[i].SetActive(false);
            }

            for (int i = 0; i < m_AugendTargetIst.Count; i++)
            {
                m_AugendTargetIst[i].SetActive(false);
            }
            InitTargetText(ref m_InitialTextMesh, m_InitialTextGoalDot.transform.position, m_InitialNumbers[m_currentTest].ToString());//初始化被加数文本
            InitTargetText(ref m_AugendTextMesh, m_AugendTextGoalDot.transform.position, m_AugendNumbers[m_currentTest].ToString());//初始化被加数文本
        }
        else
        {
            // Under InitGameVariables, addition never comes up at levels 0 to 3, so this branch
            // only sees m_AdditionReplaceType left at 0 unless the level is outside 0 to 4.
            if (m_AdditionReplaceType[m_currentTest] == 0)
            {
                for (int i = 0; i < m_InitialTargetIst.Count; i++)
                {
                    m_InitialTargetIst[i].SetActive(false);
                }

                InitTargetText(ref m_InitialTextMesh, m_InitialTextGoalDot.transform.position, m_InitialNumbers[m_currentTest].ToString());//初始化被加数文本
            }
            else
            {
                for (int i = 0; i < m_AugendTargetIst.Count; i++)
                {
                    m_AugendTargetIst[i].SetActive(false);
                }
                InitTargetText(ref m_AugendTextMesh, m_AugendTextGoalDot.transform.position, m_AugendNumbers[m_currentTest].ToString());//初始化被加数文本
            }
        }
    }
    /// <summary>
    /// 初始化减法点1准备工作
    /// </summary>
    void MinuInvoke()
    {
        // Builds the starting objects on the left, then the taken-away objects on the right, then
        // the "-" sign.
        InitTarget(m_InitialTargetPrefab, m_InitialNumbers[m_currentTest], m_InitialGoalDot, m_InitialTargetIst);
        InitCutTarget();
        InitTargetText(ref m_OperatorTextMesh, new Vector3(0, m_AugendTextGoalDot.transform.position.y + m_TextOffset, 0), "-");//初始化去号运算符
        // The answer list starts as every initial object. SubTargetList then drops the first
        // m_MinuendNumbers entries, which are the same objects the cut targets later land on and
        // float away with. For example, 8 - 3 leaves 5 answer objects.
        SumTargetList(m_SumTargetIst, m_InitialTargetIst);//开始组装好的被减物体群
        SubTargetList(m_SumTargetIst, m_MinuendNumbers[m_currentTest]);
        // Levels 2 to 4 hide both groups behind numerals. At levels 0 and 1, m_AdditionReplaceType
        // picks which single group becomes a numeral.
        if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)//减法的高级初级和中级
        {
            for (int i = 0; i < m_InitialTargetIst.Count; i++)
            {
                m_InitialTargetIst[i].SetActive(false);
            }

            for (int i = 0; i < m_MinuendTargetIst.Count; i++)
            {
                m_MinuendTargetIst[i].SetActive(false);
            }
            InitTargetText(ref m_InitialTextMesh, m_InitialTextGoalDot.transform.position, m_InitialNumbers[m_currentTest].ToString());//初始化步骤一被减数文本
            InitTargetText(ref m_MinuendTextMesh, m_MinuendTextGoalDot.transform.position, m_MinuendNumbers[m_currentTest].ToString());//初始化步骤一被减数文本
        }
        else
        {
            if (m_AdditionReplaceType[m_currentTest] == 0)
            {
                for (int i = 0; i < m_InitialTargetIst.Count; i++)
                {
                    m_InitialTargetIst[i].SetActive(false);
                }

                InitTargetText(ref m_InitialTextMesh, m_InitialTextGoalDot.transform.position, m_InitialNumbers[m_currentTest].ToString());//初始化步骤一被减数文本
            }
            else
            {
                for (int i = 0; i < m_MinuendTargetIst.Count; i++)
                {
                    m_MinuendTargetIst[i].SetActive(false);
                }

                InitTargetText(ref m_MinuendTextMesh, m_MinuendTextGoalDot.transform.position, m_MinuendNumbers[m_currentTest].ToString());//初始化步骤一被减数文本
            }
        }
    }
    /// <summary>
    /// 初始化物体组
    /// </summary>
    void InitGroup()
    {
        // Fresh parents for each test. ClearALLTarget destroys them, taking their children with
        // them. "PritGroup" is the parent name that MouseActions checks to recognise an answer
        // button.
        m_EquationGroup = new GameObject("EquationGroup");//物体组
        m_EquationGroup.transform.position = Vector3.zero;//物体组

        m_TargetGroup = new GameObject("TargetGroup");//物体组
        m_TargetGroup.transform.position = Vector3.zero;//物体组

        m_CutTargetGroup = new GameObject("CutTargetGroup");//物体组
        m_CutTargetGroup.transform.position = Vector3.zero;//物体组

        m_SelectTargetGroup = new GameObject("PritGroup");//点群组
        m_SelectTargetGroup.transform.position = Vector3.zero;//点群组

        m_ShelfGroup = new GameObject("ShelfGroup");
        m_ShelfGroup.transform.position = Vector3.zero;
    }
    /// <summary>
    /// 初始化操作减号机
    /// </summary>
    void InitMachine()
    {
        // A new machine is created for each test because ClearALLTarget destroys the previous one.
        // Its Wheel and Conveyor children are cached for positioning and for MoveMachine.
        m_Machine = Instantiate(m_MachinePrefab);
        m_Machine.name = "Machine";
        m_Machine_Wheel = m_Machine.transform.Find("Wheel").gameObject;
        m_Machine_Conveyor = m_Machine.transform.Find("Conveyor").gameObject;

        // Lifts the machine so that the wheel's lower edge rests on y -6, the bottom of the view.
        m_Machine.transform.position = new Vector3(0, -6 + m_Machine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
    }
    /// <summary>
    /// 错误的提示目标点的初始化
    /// </summary>
    void InitErrorDot()
    {
        // Every child is stacked at the prefab origin, then spread in one row 0.6 apart, starting
        // from the first child.
        m_ErrorDot = Instantiate(m_ErrorDotPrefab);
        m_ErrorDot.transform.position = Vector3.zero;
        foreach (Transform Child in m_ErrorDot.transform)
        {
            Child.transform.localPosition = Vector3.zero;
            m_ErrorDotIst.Add(Child.gameObject);
        }
        ArrangeTarget(m_ErrorDotIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);//物体排列
    }
    /// <summary>
    /// 生成物体组
    /// </summary>
    /// <param name="ProduceTarget">物体数量</param>
    /// <param name="ProduceNum"></param>
    /// <param name="ProducePosition"></param>
    /// <param name="Ist"></param>
    void InitTarget(GameObject ProduceTarget, int ProduceNum, GameObject ProducePosition, List<GameObject> Ist)
    {
        // Creates ProduceNum objects, all at the goal dot at first, each with a shelf child 0.35
        // below it. Shelves also go into m_ShelfIst, so creation order fixes the shelf indices
        // used in the reveal methods.
        for (int i = 0; i < ProduceNum; i++)
        {
            m_InitialTarget = Instantiate(ProduceTarget);
            m_InitialTarget.name = "CubeTarget";
            // m_InitialTarget only holds the latest instance. Callers work through the list passed
            // in as Ist.
            m_InitialTarget.transform.parent = m_TargetGroup.transform;
            m_InitialTarget.transform.position = ProducePosition.transform.position;
            Ist.Add(m_InitialTarget);

            m_Shelf = Instantiate(m_ShelfPrefab);
            m_Shelf.transform.parent = m_InitialTarget.transform;
            m_Shelf.transform.localPosition = new Vector3(0, -0.35f, 0);
            m_ShelfIst.Add(m_Shelf);
        }
        // Spreads the stack into rows of m_ARowNumber, about 0.857 apart horizontally, with each
        // new row 1 unit higher. Seven objects become a row of five and a row of two above it.
        ArrangeTarget(Ist, m_targetBorderX / 0.7f, 1, ArrangeType.MoreRowFixedNumHorizontal, Ist.Count, m_ARowNumber);//物体排列
    }
    /// <summary>
    /// 创造被处理物体
    /// </summary>
    void InitCutTarget()
    {
        // Creates one cut object per unit taken away, at the right-hand dot. Their shelves follow
        // the initial group's shelves in m_ShelfIst.
        for (int i = 0; i < m_MinuendNumbers[m_currentTest]; i++)
        {
            m_CutTarget = Instantiate(m_CutTargetPrefab);
            m_CutTarget.name = "CutTarget";
            m_CutTarget.transform.parent = m_CutTargetGroup.transform;
            m_CutTarget.transform.position = m_MinuendGoalDot.transform.position;
            m_Shelf = Instantiate(m_ShelfPrefab);
            m_Shelf.transform.parent = m_CutTarget.transform;
            m_Shelf.transform.localPosition = new Vector3(0, -0.35f, 0);
            m_ShelfIst.Add(m_Shelf);
            m_MinuendTargetIst.Add(m_CutTarget);
        }
        // Uses the same row layout as InitTarget, so cut object k lines up with row position k,
        // matching initial object k.
        ArrangeTarget(m_MinuendTargetIst, m_targetBorderX / 0.7f, 1, ArrangeType.MoreRowFixedNumHorizontal, m_MinuendTargetIst.Count, m_ARowNumber);//物体排列
    }
    /// <summary>
    /// 创造选择物体
    /// </summary>
    void InitSelectTarget()
    {
        // The answer buttons are stacked at the first button's position and spread afterwards.
        for (int i = 0; i < m_MaxPritNumber; i++)
        {
            m_SelectTarget = Instantiate(m_SelectTargetPrefab);
            m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
            // The group sits at the origin, so this local position equals the dot's world
            // position.
            m_SelectTarget.transform.localPosition = m_SelectTargetGoalDot.transform.position;
            // The name is the button's value; MouseActions parses it back with int.Parse.
            m_SelectTarget.name = (i + 1).ToString();

            // True for i = 5, 10 and 15, so the fifth, tenth and fifteenth buttons get a 1.2-wide
            // collider shifted 0.32 to the right. This stretches them into the extra gap
            // GroupArrangeTarget leaves after each group of five.
            if (i == (i / 5) * 5 && i > 1)
            {
                m_SelectTargetIst[i - 1].GetComponent<BoxCollider2D>().size = new Vector2(m_targetBorderX * 2, m_targetBorderY);
                m_SelectTargetIst[i - 1].GetComponent<BoxCollider2D>().offset = new Vector2(m_targetBorderX / 2 + 0.02f, 0);
            }

            m_SelectTarget.AddComponent<OnMouseAction>();

            m_SelectTargetIst.Add(m_SelectTarget);
        }
        // Buttons go 0.6 apart, with an extra 0.6 after every fifth. From -6.9, button 6 lands at
        // -3.3 and button 20 at 6.3.
        GroupArrangeTarget(m_SelectTargetIst, m_targetBorderX, m_ARowNumber, m_targetBorderX);//物体排列
    }
    /// <summary>
    /// 设置计数面板
    /// </summary>
    void InitPanel()
    {
        m_Panel = Instantiate(m_PanelPrefab);
        m_Panel.name = "NumberPanel";
        // The panel starts above the first button, half a button plus 0.2 above the button's
        // centre. Update moves it sideways as the selection changes.
        m_Panel.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.2f, 0);
        m_Panel.SetActive(false);
        m_PanelText = m_Panel.transform.Find("Text").gameObject;
        m_PanelText.GetComponent<TextMesh>().text = "0";
    }
    /// <summary>
    /// 初始化文本设置
    /// </summary>
    /// <param name="TextTarget">文本目标</param>
    /// <param name="TextPos">显示位置</param>
    /// <param name="Content">显示内容</param>
    void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string Content)
    {
        // TextTarget is passed by ref so the caller's field holds the new object. ClearALLTarget
        // and the text slide in MouseActions use that field later.
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_EquationGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = Content;
    }
    /// <summary>
    ///  按钮排列 自动分组
    /// </summary>
    /// <param name="Ist">提取当前列表</param>
    /// <param name="ObjdistanceX">物体的间距</param>
    /// <param name="SeveralGroup">几个数字分一组</param>
    /// <param name="GroupObjdistanceX">分组后的距离</param>
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Each item is placed relative to the previous one, so only the first item's position is
        // kept. An empty list only logs an error.
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                // At every multiple of SeveralGroup (past index 1), the step becomes
                // GroupObjdistanceX + ObjdistanceX, opening a gap between groups.
                if (i == (i / SeveralGroup) * SeveralGroup && i > 1)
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
    /// <summary>
    /// 操作物体位置生成
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // Builds a grid from the first item's position. Rows hold Num items, with ObjdistanceX
        // between items and ObjdistanceY between rows. An empty list only logs an error.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical://多行 固定 v
                    // Row count is the count divided by Num, rounded up: 7 items with Num 5 give 2
                    // rows.
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)//行循环
                    {
                        // Every row after the first starts at the previous row's first item moved
                        // by one row step.
                        if (i * Num != 0)//判定是否是最后一行
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        // The inner loop runs to the end of the list, not just the end of the row.
                        // Later rows then overwrite positions from that row's first item onward,
                        // which is what finally wraps the items into rows.
                        for (int j = 1 + i * Num; j < Ist.Count; j++)// 获取对应一行数量
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);

                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal://多行 固定 h
                    // Trace for 7 items, Num 5: row 0 first chains items 1 to 6 to the right of
                    // item 0. Row 1 then moves item 5 to one row above item 0 and re-chains item 6
                    // beside it, leaving rows of 5 and 2.
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)//行循环
                    {
                        if (i * Num != 0)//判定是否是最后一行
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        for (int j = 1 + i * Num; j < Ist.Count; j++)// 获取对应一行数量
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
    /// 物体排列
    /// </summary>
    /// <param name="Ist">传入制表</param>
    /// <param name="ObjdistanceX">物体X间距</param>
    /// <param name="ObjdistanceY">物体Y间距</param>
    /// <param name="arrangeType">物体排列模式</param>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Chains the items in one line from the first item's position, each one step after the
        // previous: rightwards for horizontal, upwards for vertical. Other layout types are
        // ignored.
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
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }

    }
    /// <summary>
    /// 物体排列 中心间距
    /// </summary>
    /// <param name="Ist">传入制表</param>
    /// <param name="Objdistance">物体间距</param>
    /// <param name="IsTween">是否需要动画</param>
    /// <param name="arrangeType">物体排列模式</param>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        // Spreads items symmetrically by offsetting each one from its current position. It
        // therefore expects the items to start stacked at a common centre; a single item is left
        // unchanged.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal://横向设置
                    if (Ist.Count == 1)//1个不需要进行任何操作
                    {
                        return;
                    }
                    // Even count: the two middle items move half a step apart, and each item
                    // further out moves one more step. For 4 items at x 0 with step 1, the results
                    // are -1.5, -0.5, 0.5 and 1.5.
                    if (Ist.Count % 2 == 0)//如果传入位偶数操作
                    {
                        float ObjdistanceX = Objdistance / 2;//物体间距设置初始值为0

                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)//从本表的中间开始
                        {
                            if (i == Ist.Count / 2 - 1)//重叠物体
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - ObjdistanceX, "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    // Without tweening, the world-derived value is written into
                                    // localPosition. The two only coincide when the item has no
                                    // parent, or its parent sits at the origin with no rotation or
                                    // scale.
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - ObjdistanceX, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                ObjdistanceX += Objdistance;
                            }
                            else//排列物体
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - ObjdistanceX, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - ObjdistanceX, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                ObjdistanceX += Objdistance;
                            }
                        }
                        float ObjdistanceX2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)//重叠物体
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + ObjdistanceX2, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + ObjdistanceX2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                ObjdistanceX2 += Objdistance;
                            }
                            else//排列物体
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + ObjdistanceX2, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + ObjdistanceX2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                ObjdistanceX2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        // Odd count: the middle item Ist[Count / 2] stays put. Items to its left
                        // and right are offset by one, two and more steps, away from it.
                        float ObjdistanceX = Objdistance;//物体间距设置初始值为0

                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - ObjdistanceX, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - ObjdistanceX, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }

                            ObjdistanceX += Objdistance;
                        }
                        float ObjdistanceX2 = Objdistance;//物体间距设置初始值为0

                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + ObjdistanceX2, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + ObjdistanceX2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            ObjdistanceX2 += Objdistance;
                        }
                    }
                    break;
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)//1个不需要进行任何操作
                    {
                        return;
                    }
                    // Same even/odd rules as the horizontal case, applied along y.
                    if (Ist.Count % 2 == 0)//如果传入位偶数操作
                    {
                        float ObjdistanceV = Objdistance / 2;//物体间距设置初始值为0

                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)//重叠物体
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - ObjdistanceV, "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - ObjdistanceV, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                ObjdistanceV += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - ObjdistanceV, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - ObjdistanceV, Ist[i].transform.position.z);
                                }
                                ObjdistanceV += Objdistance;
                            }
                        }
                        float ObjdistanceV2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)//重叠物体
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + ObjdistanceV2, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + ObjdistanceV2, Ist[Ist.Count / 2].transform.position.z);
                                }
                                ObjdistanceV2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + ObjdistanceV2, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + ObjdistanceV2, Ist[i].transform.position.z);
                                }
                                ObjdistanceV2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float ObjdistanceV = Objdistance;//物体间距设置初始值为0

                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - ObjdistanceV, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - ObjdistanceV, Ist[i].transform.position.z);
                            }

                            ObjdistanceV += Objdistance;
                        }
                        float ObjdistanceV2 = Objdistance;//物体间距设置初始值为0

                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + ObjdistanceV2, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + ObjdistanceV2, Ist[i].transform.position.z);
                            }
                            ObjdistanceV2 += Objdistance;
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
    /// 累加总列表
    /// </summary>
    /// <param name="MainIst">主列表</param>
    /// <param name="FristTargetIst">第一个增加的列表</param>
    /// <param name="SecondTargetIst">第二个增加的列表最终要保持在第一个数字后面</param>
    void SumTargetList(List<GameObject> MainIst, List<GameObject> FristTargetIst, List<GameObject> SecondTargetIst)
    {

        // Adds full rows of the first group, then full rows of the second, then the first group's
        // remainder, then the second's. For 7 + 3 the order is F0–F4, F5, F6, S0–S2; for 3 + 6 it
        // is S0–S4, F0–F2, S5.
        if (FristTargetIst.Count >= 5)//初始化数字是否大于5
        {
            for (int i = 0; i < FristTargetIst.Count - FristTargetIst.Count % m_ARowNumber; i++)//循环添加数据
            {
                MainIst.Add(FristTargetIst[i]);
            }
        }
        // The threshold is a literal 5, while the row split uses m_ARowNumber. The two only agree
        // while m_ARowNumber is 5.
        if (SecondTargetIst.Count >= 5)//被初始数字是否大于5
        {
            for (int i = 0; i < SecondTargetIst.Count - SecondTargetIst.Count % m_ARowNumber; i++)//循环添加数据
            {
                MainIst.Add(SecondTargetIst[i]);
            }
        }

        //余数加法
        if (FristTargetIst.Count >= 5)//初始化数字是否大于5，小于则不走如下循环
        {
            for (int i = FristTargetIst.Count - FristTargetIst.Count % m_ARowNumber; i < FristTargetIst.Count; i++)//循环添加数据
            {
                MainIst.Add(FristTargetIst[i]);
            }
        }
        else
        {
            for (int i = 0; i < FristTargetIst.Count; i++)//循环添加数据
            {
                MainIst.Add(FristTargetIst[i]);
            }
        }

        if (SecondTargetIst.Count >= 5)//被初始数字是否大于5，小于则不走如下循环
        {
            for (int i = SecondTargetIst.Count - SecondTargetIst.Count % m_ARowNumber; i < SecondTargetIst.Count; i++)//循环添加数据
            {
                MainIst.Add(SecondTargetIst[i]);
            }
        }
        else
        {
            for (int i = 0; i < SecondTargetIst.Count; i++)//循环添加数据
            {
                MainIst.Add(SecondTargetIst[i]);
            }
        }
    }
    /// <summary>
    /// 重载
    /// </summary>
    /// <param name="MainIst"></param>
    /// <param name="TargetIst"></param>
    void SumTargetList(List<GameObject> MainIst, List<GameObject> TargetIst)
    {
        // Appends every entry of TargetIst in its existing order.
        for (int i = 0; i < TargetIst.Count; i++)
        {
            MainIst.Add(TargetIst[i]);
        }
    }
    /// <summary>
    /// 处理总列表
    /// </summary>
    /// <param name="TargetIst">主列表</param>
    /// <param name="SubtractNum">清除列表上的数量</param>
    void SubTargetList(List<GameObject> TargetIst, int SubtractNum)
    {
        // Removes entries from the front, so the first SubtractNum objects are dropped.
        // InitGameVariables keeps the amount below the initial count, so at least one entry
        // remains.
        for (int i = 0; i < SubtractNum; i++)
        {
            TargetIst.RemoveAt(0);
        }
    }
    /// <summary>
    /// 重置当前测试
    /// </summary>
    void RedoCurrentTest()
    {
        // Ignored while an answer is animating. Otherwise it clears the confirm state, marks the
        // test as not correct and rebuilds the same test, because m_currentTest is unchanged.
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);//改变确认按钮状态
            m_currentTestIsCorrect = false;//判定数组错误
            NewTest();
        }
    }
    /// <summary>
    /// 按钮上点击事件添加
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet flow: touching a button only selects it and enables the confirm button; pressing
        // confirm commits the answer.
        switch (eventString)
        {
            case "enter":
                // "PritGroup" is the name InitGroup gives the button parent, so this only reacts
                // to answer buttons.
                if (m_buttonName.transform.parent.name == "PritGroup")
                {
                    // Every button is first reset to Idle so that a smaller new choice does not
                    // leave earlier highlights showing.
                    m_IsRefurbish = false;
                    m_Panel.SetActive(false);//设置面板为关闭状态
                    for (int i = 0; i < m_SelectTargetIst.Count; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);//隐藏选中的物体
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);//显示常态的物体
                    }
                    m_buttonNumber = int.Parse(m_buttonName.name);
                    m_IsRefurbish = true;
                    m_Panel.SetActive(true);//设置面板为开启状态

                    // Highlights buttons 1 to n, turning them to their Enter sprite.
                    for (int i = 0; i < m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);//显示选中的物体
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);//隐藏常态的物体
                    }
                    ChangeiOSConfirmButton(true);//改变确认按钮状态
                }
                break;

            case "down":
                // Confirm commits whichever button was last selected; m_buttonNumber still holds
                // its value.
                if (sender == p_iOSConfirmButton)
                {
                    // Blocks further input at once, before any animation starts.
                    m_duringAnimation = true;
                    m_IsRefurbish = true;
                    m_Panel.SetActive(true);//设置面板为开启状态
                    // Fades the panel out over 0.5 s while the answer animation plays.
                    iTween.ColorTo(m_Panel, iTween.Hash("a", 0, "time", 0.5f));
                    for (int i = 0; i < m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);//显示选中的物体
                    }
                    HideUnnecessaryTarget();//清除无用的数组


                    // Numeral levels first slide the two numbers 1 unit apart over 0.8 s.
                    // ClickInvoke then runs from the oncomplete of the left number's tween. Other
                    // levels go straight to ClickInvoke.
                    if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)//减法的高级初级和中级  
                    {
                        iTween.MoveTo(m_InitialTextMesh, iTween.Hash("x", m_InitialTextMesh.transform.position.x - 1.0f, "time", 0.8f, "easetype", iTween.EaseType.linear, "oncomplete", "ClickInvoke", "oncompletetarget", gameObject));
                        if (m_CurrentArithmeticsType[m_currentTest] == (int)ArithmeticsType.Subtraction)//减法
                        {
                            iTween.MoveTo(m_MinuendTextMesh, iTween.Hash("x", m_MinuendTextMesh.transform.position.x + 1.0f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                        }
                        else if (m_CurrentArithmeticsType[m_currentTest] == (int)ArithmeticsType.Addition)//加法
                        {
                            iTween.MoveTo(m_AugendTextMesh, iTween.Hash("x", m_AugendTextMesh.transform.position.x + 1f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                        }
                    }
                    else//减法的高级初级和中级 
                    {
                        ClickInvoke();
                    }

                    // The answer is correct only when the chosen count equals the number of answer
                    // objects. For 8 - 3, that means choosing 5.
                    m_currentTestIsCorrect = m_SumTargetIst.Count == m_buttonNumber;//判定数组正误

                    ChangeiOSConfirmButton(false);//改变确认按钮状态
                }
                break;
        }
    }
    /// <summary>
    /// 按钮上点击事件添加
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Once an answer is committed, every event is dropped until NewTest clears the flag.
        if (m_duringAnimation)
        {
            return;
        }
        // The base class handles shared input first and may set p_blocked, which stops all
        // handling here.
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        if (sender == p_redo && eventString == "down")//清除
        {
            RedoCurrentTest();//清除当前测试
        }

        // Status bar buttons must not become m_buttonName; otherwise a later event would treat
        // them as answer buttons.
        if (sender.transform.parent == p_statusBar.transform)//是否父层捕获状态栏
        {
            return;
        }
        // Keeps the previous answer button when the confirm button is the sender, so confirm still
        // knows what was chosen.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }

        if (ResourceManager.Instance.isTablet)//IoS
        {
            iOSMouseActions(sender, eventString);
        }
        else//PC
        {
            switch (eventString)
            {
                // PC hover previews the choice: it shows the panel and highlights buttons 1 to n
                // without committing.
                case "enter"://鼠标掠过
                    if (m_buttonName.transform.parent.name == "PritGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        m_IsRefurbish = true;
                        m_Panel.SetActive(true);//设置面板为开启状态

                        for (int i = 0; i < m_buttonNumber; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);//显示选中的物体
                            m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);//隐藏常态的物体
                        }
                    }
                    break;

                // Resets as many buttons as the exited button's own value, undoing the hover on
                // that button.
                case "exit":
                    if (m_buttonName.transform.parent.name == "PritGroup")
                    {
                        m_IsRefurbish = false;
                        m_Panel.SetActive(false);//设置面板为关闭状态

                        for (int i = 0; i < int.Parse(m_buttonName.name); i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);//隐藏选中的物体
                            m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);//显示常态的物体
                        }
                    }
                    break;

                // A PC click commits directly. The steps are the same as the tablet confirm
                // branch, except that there is no confirm button to disable here.
                case "down"://点击
                    if (m_buttonName.transform.parent.name == "PritGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        m_IsRefurbish = true;
                        m_Panel.SetActive(true);//设置面板为开启状态
                        iTween.ColorTo(m_Panel, iTween.Hash("a", 0, "time", 0.5f));
                        for (int i = 0; i < m_buttonNumber; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);//显示选中的物体
                        }
                        HideUnnecessaryTarget();//清除无用的数组


                        if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)//减法的高级初级和中级  
                        {
                            iTween.MoveTo(m_InitialTextMesh, iTween.Hash("x", m_InitialTextMesh.transform.position.x - 1.0f, "time", 0.8f, "easetype", iTween.EaseType.linear, "oncomplete", "ClickInvoke", "oncompletetarget", gameObject));
                            if (m_CurrentArithmeticsType[m_currentTest] == (int)ArithmeticsType.Subtraction)//减法
                            {
                                iTween.MoveTo(m_MinuendTextMesh, iTween.Hash("x", m_MinuendTextMesh.transform.position.x + 1.0f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                            }
                            else if (m_CurrentArithmeticsType[m_currentTest] == (int)ArithmeticsType.Addition)//加法
                            {
                                iTween.MoveTo(m_AugendTextMesh, iTween.Hash("x", m_AugendTextMesh.transform.position.x + 1f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                            }
                        }
                        else//减法的高级初级和中级
                        {
                            ClickInvoke();
                        }


                        // Same check as on tablet: the chosen count must equal the number of
                        // answer objects.
                        m_currentTestIsCorrect = m_SumTargetIst.Count == m_buttonNumber;//判定数组正误
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// 主机制路径加工
    /// </summary>
    void ClickInvoke()
    {
        // Moves every shelf out from under its object, so the shelves stay in place while objects
        // rise or travel to the buttons.
        for (int i = 0; i < m_ShelfIst.Count; i++)
        {
            m_ShelfIst[i].transform.parent = m_ShelfGroup.transform;
        }
        // The test's stored operation picks the reveal animation.
        if (m_CurrentArithmeticsType[m_currentTest] == (int)ArithmeticsType.Addition)//加法
        {
            ClickAddtionEventInvoke();
        }
        else if (m_CurrentArithmeticsType[m_currentTest] == (int)ArithmeticsType.Subtraction)//减法
        {
            ClickSubtractionEventInvoke();
        }
    }
    /// <summary>
    /// 清除不需要操作物体
    /// </summary>
    void HideUnnecessaryTarget()
    {
        // Also blocks input. On the tablet path this repeats what the confirm branch already set.
        m_duringAnimation = true;
        // Hides every button beyond the chosen count.
        for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++)
        {
            m_SelectTargetIst[i].SetActive(false);
        }
        // Too few buttons: the first n answer objects are paired with buttons 1 to n, and the rest
        // become leftovers. For an answer of 5 with 3 chosen, 2 objects are left over.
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
            // The error dot goes one button past the last filled slot, half a button lower. For 3
            // chosen: x = -6.9 + 4 × 0.6 = -4.5.
            m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + ((m_SelectRightIst.Count + 1)) * m_targetBorderX, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2, 0);
        }
        else
        {
            // Enough or too many buttons: every answer object gets a button. For an answer of 4
            // with 6 chosen, the error dot goes to -6.9 + 5 × 0.6 = -3.9.
            for (int i = 0; i < m_SumTargetIst.Count; i++)
            {
                m_SelectRightIst.Add(m_SumTargetIst[i]);
                m_MoveAfterPosIst.Add(m_SelectTargetIst[i].transform.Find("Dot").gameObject);
            }
            m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + ((m_SumTargetIst.Count + 1)) * m_targetBorderX, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2, 0);
        }
    }
    /// <summary>
    ///  加法正确事件调用
    /// </summary>
    void ClickAddtionEventInvoke()
    {
        // Fades the numerals and the operator out over 0.5 s. Any hidden object groups are then
        // re-enabled and faded in from transparent, starting after that 0.5 s.
        iTween.ColorTo(m_EquationGroup, iTween.Hash("a", 0, "time", 0.5f));
        if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            for (int i = 0; i < m_InitialTargetIst.Count; i++)
            {
                m_InitialTargetIst[i].SetActive(true);
                iTween.ColorFrom(m_InitialTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
                // Shelf i belongs to initial object i because of creation order in InitTarget.
                iTween.ColorFrom(m_ShelfIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
            }
            for (int i = 0; i < m_AugendTargetIst.Count; i++)
            {
                m_AugendTargetIst[i].SetActive(true);
                iTween.ColorFrom(m_AugendTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
                // The second group's shelves follow the initial ones, so object i of the second
                // group uses shelf i + m_InitialTargetIst.Count.
                iTween.ColorFrom(m_ShelfIst[i + m_InitialTargetIst.Count], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
            }
        }
        else
        {
            if (m_AdditionReplaceType[m_currentTest] == 0)
            {
                for (int i = 0; i < m_InitialTargetIst.Count; i++)
                {
                    m_InitialTargetIst[i].SetActive(true);
                    iTween.ColorFrom(m_InitialTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
                    iTween.ColorFrom(m_ShelfIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
                }
            }
            else if (m_AdditionReplaceType[m_currentTest] == 1)
            {
                for (int i = 0; i < m_AugendTargetIst.Count; i++)
                {
                    m_AugendTargetIst[i].SetActive(true);
                    iTween.ColorFrom(m_AugendTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
                    iTween.ColorFrom(m_ShelfIst[i + m_InitialTargetIst.Count], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
                }
            }
        }

        // Starts moving answer objects to the buttons after 1.5 s, once the 0.5 s delay and the
        // 0.5 s fade-in have finished.
        Invoke("InvokeClickAndStartAI", 1.5f);//延迟
    }
    /// <summary>
    /// 减法正确事件调用
    /// </summary>
    void ClickSubtractionEventInvoke()
    {
        // Same reveal as for addition, with the cut objects as the second group.
        iTween.ColorTo(m_EquationGroup, iTween.Hash("a", 0, "time", 0.5f));
        if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            for (int i = 0; i < m_InitialTargetIst.Count; i++)
            {
                m_InitialTargetIst[i].SetActive(true);
                iTween.ColorFrom(m_InitialTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
                iTween.ColorFrom(m_ShelfIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));

            }
            for (int i = 0; i < m_MinuendTargetIst.Count; i++)
            {
                m_MinuendTargetIst[i].SetActive(true);
                iTween.ColorFrom(m_MinuendTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
                iTween.ColorFrom(m_ShelfIst[i + m_InitialTargetIst.Count], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
            }
        }
        else
        {
            if (m_AdditionReplaceType[m_currentTest] == 0)
            {
                for (int i = 0; i < m_InitialTargetIst.Count; i++)
                {
                    m_InitialTargetIst[i].SetActive(true);
                    iTween.ColorFrom(m_InitialTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
                    iTween.ColorFrom(m_ShelfIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));

                }
            }
            else if (m_AdditionReplaceType[m_currentTest] == 1)
            {
                for (int i = 0; i < m_MinuendTargetIst.Count; i++)
                {
                    m_MinuendTargetIst[i].SetActive(true);
                    iTween.ColorFrom(m_MinuendTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
                    iTween.ColorFrom(m_ShelfIst[i + m_InitialTargetIst.Count], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
                }
            }
        }
        // After 1.5 s, each cut object flies onto its matching initial object, and the pairs float
        // away.
        StartCoroutine(MoveCutTargetList(m_MinuendTargetIst, m_InitialTargetIst, 1.5f));//开始动画调用
    }
    /// <summary>
    /// 减法过程中 组合物体移动
    /// </summary>
    /// <param name="Ist">物体移动物体</param>
    /// <param name="targetIst">终结物体</param>
    /// <param name="DelayTime"></param>
    /// <returns></returns>
    IEnumerator MoveCutTargetList(List<GameObject> Ist, List<GameObject> targetIst, float DelayTime)
    {
        // Waits first so that the fade-in from ClickSubtractionEventInvoke has finished before
        // anything moves.
        yield return new WaitForSeconds(DelayTime);//调用缩放函数及附属函数


        // Sends objects in batches of five. The first batch waits 0.5 s and each later batch 2 s
        // more: 7 cut objects start at 0.5 s and 2.5 s. When the count is an exact multiple of
        // five, a final empty pass only adds delay.
        for (int i = 0; i < Ist.Count / 5 + 1; i++)//循环添加数据 大约5个左右运动
        {
            if (i == 0)
            {
                m_delayMoveTime += 0.5f;
            }
            else
            {
                m_delayMoveTime += 2f;
            }
            for (int j = 0; j < 5; j++)
            {
                if (i * 5 + j < Ist.Count)
                {
                    // Cut object k lands on initial object k, which is among the objects
                    // SubTargetList removed from the answer. DelayCutTargetRise receives k when
                    // the tween completes.
                    iTween.MoveTo(Ist[i * 5 + j], iTween.Hash("position", targetIst[i * 5 + j].transform.position, "time", 0.5f, "delay", m_delayMoveTime, "easetype", iTween.EaseType.linear, "oncomplete", "DelayCutTargetRise", "oncompleteparams", i * 5 + j, "oncompletetarget", gameObject));
                }
            }
        }
    }
    /// <summary>
    /// 处理减法进行上升
    /// </summary>
    /// <param name="ObjNumber">处理物体个数</param>
    void DelayCutTargetRise(int ObjNumber)
    {


        // Shows the balloon and grows it from scale 1 to the prefab's own scale over 1 s.
        m_MinuendTargetIst[ObjNumber].transform.Find("Balloon").gameObject.SetActive(true);
        iTween.ScaleFrom(m_MinuendTargetIst[ObjNumber].transform.Find("Balloon").gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1, "easetype", iTween.EaseType.easeInOutBack));
        // Raises the initial object's sprite so that it draws above neighbours and shelves while
        // rising.
        m_InitialTargetIst[ObjNumber].transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder = 10;
        // The last pair has the latest start, so its completion continues the sequence into
        // InvokeClickAndStartAI.
        if (ObjNumber == m_MinuendTargetIst.Count - 1)//调用还原函数
        {
            // After 1.2 s, both objects of the pair rise to y 6.5, above the top edge at 6, over
            // 0.8 s.
            iTween.MoveTo(m_InitialTargetIst[ObjNumber], iTween.Hash("y", 6.5f, "time", 0.8f, "delay", 1.2f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_MinuendTargetIst[ObjNumber], iTween.Hash("y", 6.5f, "time", 0.8f, "delay", 1.2f, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeClickAndStartAI", "oncompletetarget", gameObject));
        }
        else
        {
            iTween.MoveTo(m_InitialTargetIst[ObjNumber], iTween.Hash("y", 6.5f, "time", 0.8f, "delay", 1.2f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_MinuendTargetIst[ObjNumber], iTween.Hash("y", 6.5f, "time", 0.8f, "delay", 1.2f, "easetype", iTween.EaseType.linear));
        }
    }
    /// <summary>
    /// 移动一个数组到另一个数组上
    /// </summary>
    /// <param name="Ist">转移Ist</param>
    /// <param name="to">转移到目标</param>
    /// <returns></returns>
    IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to, bool Vertical)
    {
        // Waits 0.5 s, then moves every item to the target. Vertically, items stack
        // m_targetBorderY apart; horizontally, they line up 0.6 apart, each starting 0.2 s after
        // the previous one.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Ist.Count; i++)
        {
            if (Vertical)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y + i * m_targetBorderY, "time", 1));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i * m_targetBorderX, "y", to.transform.position.y, "time", 1f, "delay", 0.2 * i, "easetype", iTween.EaseType.easeInBack));
            }
        }
    }
    /// <summary>
    ///  组合物体移动
    /// </summary>
    /// <param name="Ist">移动物体列表</param>
    /// <param name="targetIst">最终物体列表</param>
    /// <param name="DelayTime">延迟触发时间</param>
    /// <returns></returns>
    IEnumerator ClickAndStartAI(List<GameObject> Ist, List<GameObject> targetIst, float DelayTime)
    {
        // Moves each answer object onto its button's Dot, shrinking its Target child to half size
        // as it goes.
        yield return new WaitForSeconds(DelayTime);


        // Batches of five, each starting 0.5 s after the previous one: 0.5 s, 1 s, 1.5 s and so
        // on, added on top of the shared m_delayMoveTime.
        for (int i = 0; i < Ist.Count / 5 + 1; i++)//循环添加数据 分数量
        {
            if (i == 0)
            {
                m_delayMoveTime += 0.5f;
            }
            else
            {
                m_delayMoveTime += 0.5f;
            }
            for (int j = 0; j < 5; j++)
            {
                if (i * 5 + j < Ist.Count)//是否出范围
                {
                    // Only the last object's arrival calls JudgeResult, and it starts in the
                    // latest batch. If Ist is empty, nothing moves and JudgeResult is never
                    // reached.
                    if (i * 5 + j == Ist.Count - 1)//判定进入下个
                    {
                        iTween.MoveTo(Ist[i * 5 + j], iTween.Hash("position", targetIst[i * 5 + j].transform.position, "time", 0.5f, "delay", m_delayMoveTime, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeResult", "oncompletetarget", gameObject));//初始物体运动
                        iTween.ScaleTo(Ist[i * 5 + j].transform.Find("Target").gameObject, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 0.5f), "time", 0.5f, "delay", m_delayMoveTime, "easetype", iTween.EaseType.easeInBack));//缩小
                    }
                    else
                    {
                        iTween.MoveTo(Ist[i * 5 + j], iTween.Hash("position", targetIst[i * 5 + j].transform.position, "time", 0.5f, "delay", m_delayMoveTime, "easetype", iTween.EaseType.linear));//初始物体运动
                        iTween.ScaleTo(Ist[i * 5 + j].transform.Find("Target").gameObject, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 0.5f), "time", 0.5f, "delay", m_delayMoveTime, "easetype", iTween.EaseType.easeInBack));//缩小
                    }
                }
            }
        }
    }
    /// <summary>
    /// 调用组合物体移动
    /// </summary>
    void InvokeClickAndStartAI()
    {
        // Resets the shared delay so that the batches here start from 0.5 s, regardless of the
        // subtraction animation that came before.
        m_delayMoveTime = 0;
        for (int i = 0; i < m_ShelfIst.Count; i++)
        {
            m_ShelfIst[i].transform.parent = m_ShelfGroup.transform;
            // Puts the shelves at sorting order 2, behind the raised objects.
            m_ShelfIst[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
        }


        // A count of 0 skips the travel and goes straight to the error ending. Answer buttons are
        // named from 1, so a button press never produces 0.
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
    /// 判定结果
    /// </summary>
    void JudgeResult()
    {
        // Too few chosen: flags an error and runs the conveyor, after which the leftovers go to
        // the error dot.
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
    /// <summary>
    /// 移动机械
    /// </summary>
    void MoveMachine()
    {
        // The conveyor, the filled objects and the button group all move 16 units right at speed
        // 4, which takes about 4 s. Finishing the button group's tween calls InvokeFinish.
        iTween.MoveBy(m_Machine_Conveyor, iTween.Hash("x", 16, "speed", 4, "easetype", iTween.EaseType.linear));
        for (int i = 0; i < m_SelectRightIst.Count; i++)
        {
            iTween.MoveBy(m_SelectRightIst[i], iTween.Hash("x", 16, "speed", 4, "easetype", iTween.EaseType.linear));
        }
        iTween.MoveBy(m_SelectTargetGroup, iTween.Hash("x", 16, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
    }
    /// <summary>
    /// 调用完成
    /// </summary>
    void InvokeFinish()
    {
        // With the error flag set, the leftover answer objects are lined up at the error dot, and
        // Finish waits 2 s so the player can see them; otherwise Finish follows after 0.5 s.
        if (m_IsError)
        {
            StartCoroutine(MoveTargetList(m_ErrorSelectRightIst, m_ErrorGoalDot, false));//错误动画
            Invoke("Finish", 2f);
        }
        else
        {
            Invoke("Finish", 0.5f);
        }
    }
    /// <summary>
    /// 当前测试完成
    /// </summary>
    void Finish()
    {
        // The player, hidden since BuildSectionUI, appears for the result animation.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect) // Correct
        {
            // Only a correct answer advances the test. A wrong answer keeps m_currentTest, so the
            // next build reuses the same numbers.
            m_currentTest++;// Update the test index and use it to move the progress bar

            // Fraction of tests done. After the third correct test of seven, progress is 3 / 7 ≈
            // 0.43.
            float progress = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();//更新Player动画.
            UpdateStatusBarOnSuccess(progress);//更新玩家Progress条.添加星级到防御塔上.
        }
        else // Wrong
        {
            UpdatePlayerOnSuccess();//添加失败动画.
            // Shows the beacon before FailedEffect moves it to the right spot.
            p_beaconMiddle.SetActive(true);//显示正确按钮
            FailedEffect();//故障动画
            UpdateStatusBarOnFailure();//更新玩家Progress条.去掉一个星级(如果可以的话)
        }
    }
    /// <summary>
    /// 错误
    /// </summary>
    void FailedEffect()
    {
        // Too few chosen: the beacon marks the error dot past the filled buttons. Too many chosen:
        // it sits 0.5 right of the first button's position.
        if (m_IsError)
        {
            p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
        }
        else
        {
            p_beaconMiddle.transform.position = m_SelectTargetGoalDot.transform.position + new Vector3(0.5f, 0, 0);
        }
    }
    void ClearALLTarget()
    {
        // Destroying a group also destroys everything parented to it: objects, texts, buttons and
        // shelves. Each null check covers the case where that part was never built.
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
        // The lists must be emptied because every Init method only appends. Otherwise the next
        // build would keep references to destroyed objects and miscount the answer.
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
    /// 新测试
    /// </summary>
    protected override void NewTest()//动画完成创新
    {
        // Rebuilds the test at m_currentTest from scratch. The flags and the shared delay are
        // cleared so that input is accepted again and the animation timing restarts at 0.
        ClearALLTarget();//清除当前物体
        //重启变量
        m_IsRefurbish = false;
        m_duringAnimation = false;
        m_IsError = false;
        m_delayMoveTime = 0;
        BuildSectionUI();//系统生成
    }
}
