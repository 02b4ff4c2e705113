/*
 * Runs a seven-question bird-counting exercise. For each question an outlined equation is shown,
 * and the player builds it from a row of ten birds. The first click picks how many birds form the
 * first number. A second click adds birds to the right or removes birds from the end. In levels 2
 * and 3 the player then picks the result from a row of number buttons. MouseActions handles
 * desktop enter, exit and down events itself, or forwards them to iOSMouseActions, where a preview
 * is committed with a confirm button. Each step starts a chain of iTween moves and Invoke delays
 * whose callbacks name the next method, while Update reads shared flags every frame to move the
 * number panel and redraw Vectrosity lines.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;
public class UWTenBirdExpressionsAdditionManager : SectionManager
{
    /// <summary>
    /// Last object that sent a mouse event, other than the confirm button. Its parent's name
    /// decides whether it is a bird or a select button, and a bird's name is parsed as its index.
    /// </summary>
    GameObject m_buttonName; //当前鼠标
    /// <summary>
    /// Zero-based index of the bird chosen as the first number, so the number it stands for is this
    /// value plus one; for example, bird "4" stands for 5.
    /// </summary>
    int m_buttonFristNum; //原数
    /// <summary>
    /// Zero-based index of the last bird kept after the second click: the clicked index when
    /// adding, and one less than the clicked index when removing.
    /// </summary>
    int m_buttonSecondNum; //选择数
    /// <summary>
    /// Bird count after the second step. Every assignment outside NewTest sets it to
    /// m_buttonSecondNum + 1.
    /// </summary>
    int m_buttonNum; //总鸟数
    /// <summary>
    /// Number parsed from the text of the pressed select button; JudgeResultText compares it with
    /// m_buttonSecondNum + 1.
    /// </summary>
    int m_buttonNameNumberText;
    /// <summary>
    /// Scratch point shared by MoveAddSetLineDot and MoveBirdSetLineDot as the place where line end
    /// dots gather.
    /// </summary>
    Vector3 m_tempPosition;
    /// <summary>
    /// Select button pressed in a tablet "down" event, so that "up" only confirms and "exit" only
    /// resets for that same button; null when none is pressed.
    /// </summary>
    GameObject m_IsSelectButtonClick;//第5关中是否点击了按键
    /// <summary>
    /// Set by the tablet preview to record whether the pending second choice adds birds (true) or
    /// removes them (false); read when the confirm button is pressed.
    /// </summary>
    bool m_IsAddClick;

    #region 题库
    /// <summary>
    /// Indexed by m_currentTest; InitGameVariables keeps each value in [2,9] and different from the
    /// previous question's value.
    /// </summary>
    int[] m_fristNumbers; //第一个题数数组 （加减法）
    /// <summary>
    /// Paired by index with m_fristNumbers so that first plus second never exceeds 10.
    /// </summary>
    int[] m_secondNumbers; //第二个题数数组 （加减法）
    /// <summary>
    /// Value 1 makes InitOperator show and name the Add sign, value 2 the Sub sign.
    /// </summary>
    int[] m_Operators; //运算符数组
    int m_fristNumberTemp; //中转被运算数变量
    int m_secondNumberTemp;//中转运算数变量
    #endregion

    #region 游戏过程参数
    /// <summary>
    /// Sets the length of the three question arrays and serves as the denominator of the progress
    /// fraction in Finishr.
    /// </summary>
    int m_maxTest = 7; //最大题数
    int m_currentLevel; //游戏中的某个关卡
    /// <summary>
    /// Index into the question arrays; only Finishr advances it, and only after a correct answer.
    /// </summary>
    int m_currentTest; //当前第几题
    /// <summary>
    /// Written by each judge step and read by Finishr to choose the success or failure path.
    /// </summary>
    bool m_currentTestIsCorrect; //当前题结果是否正确
    /// <summary>
    /// While true, MouseActions returns at once. Only FristMoveAfter,
    /// MoveOperatorAndShowSelectButton and NewTest clear it, at the resting points of the animation
    /// chains.
    /// </summary>
    bool m_duringAnimation;//是否有动画效果正在进行
    /// <summary>
    /// False while the first number is being chosen; FristMoveAfter sets it true, after which a
    /// bird click adds or removes birds instead of choosing the first number.
    /// </summary>
    bool m_clickState; //是否已经点击 (第2,4关 中 change)
    /// <summary>
    /// While true, Update moves the number panel over bird m_buttonFristNum every frame, so the
    /// panel follows the hovered or tapped bird.
    /// </summary>
    bool m_IsRefurbish; //是否要刷新 (第3，4，5,6,7关 中 change)
    /// <summary>
    /// True only during the result-choice phase of levels 2 and 3. Bird events are ignored and
    /// select-button events are handled only while it is set.
    /// </summary>
    bool m_IsSelectButton; //玩家是否选择选项 （第5关中）
    #endregion

    #region 画线参数
    /// <summary>
    /// Last line created; every line is also added to m_listLines so ClearLine can destroy it.
    /// </summary>
    VectorLine m_line;//画出的线
    List<VectorLine> m_listLines = new List<VectorLine>();//画出线的集合
    /// <summary>
    /// Two-point buffer rewritten with each line's start and end before a new VectorLine is built
    /// from it.
    /// </summary>
    List<Vector2> m_linePos = new List<Vector2>(new Vector2[] { Vector2.zero,Vector2.zero});//VectorLine构造的参数 坐标
    bool m_IsSubEndSetLine;
    /// <summary>
    /// While true, Update rebuilds the lines from the added birds' start dots to their moving end
    /// dots every frame, so the lines follow the iTween motion.
    /// </summary>
    bool m_IsAddEndSetLine;
    /// <summary>
    /// Same per-frame line rebuild for all kept birds, used while their end dots gather above the
    /// row for the result number.
    /// </summary>
    bool m_IsEndSetLine;
    /// <summary>
    /// Read by FailedEffect to choose where the failure beacon is placed.
    /// </summary>
    bool m_IsEndNumber;//是否结束结果数画线
    #endregion

    #region  Prefabs
    //地面
    GameObject m_GreenGroundPrefab;
    //功能块记录 包含路径点
    GameObject m_BirdExpressionsFunctionGotPrefab;
    //鸟预制体
    GameObject m_BirdExpressionsBirdTargetPrefab;
    //选择按键预制体(第5关)
    GameObject m_BirdExpressionsSelectButtonPrefab;
    //手指（第3,4,5,6,7关）
    GameObject m_BirdExpressionsNumPanelPrefab;
    //出题预制体(棋盘数)
    GameObject m_BirdExpressionsTargetTextPrefab;
    //出题预制体(运算/等：已知或者一半已知)
    GameObject m_BirdExpressionsTargetOperatorPrefab;
    //出题预制体(算式)
    GameObject m_BirdExpressionsOutLineTextPrefab;
    //出题预制体(调用操作类OutLine)
    GameObject m_BirdExpressionsOutLineOperatorPrefab;
    //中间填充区预制体(第5关)
    GameObject m_BirdExpressionsFillPrefab;
    #endregion

    #region  Game Objects
    //地面
    private GameObject m_GreenGround; // Instantiated from greenGroundPrefab
    //功能块记录 包含路径点
    private GameObject m_FunctionGot;
    //鸟
    private GameObject m_BirdTarget;
    //选择按键(第5关)
    private GameObject m_SelectButton;
    /// <summary>
    /// The "ButtonManager" child of the select button; each of its children is one number button
    /// with Text, Rim and Button parts.
    /// </summary>
    private GameObject m_SelectButtonManager;
    //手指
    private GameObject m_NumPanel;//手指预制体
    private GameObject m_NumPanelText;//手指预制体TextMesh
    //出题组
    private GameObject m_FristNumber;//出的左边数
    private GameObject m_SecondNumber;//出的右边数
    private GameObject m_EqualSign;//等号
    private GameObject m_OutLineOperator;//加减号
    private GameObject m_Result;//结果数(左边)
    //填充块(答题区)
    private GameObject m_Fill;
    //点击中的Clone
    private GameObject m_clickFristNumber;
    private GameObject m_clickSecondNumber;
    private GameObject m_clickOperator;
    private GameObject m_clickResult;
    //
    private GameObject m_BirdTargetGroup; //出题动态组
    private GameObject m_OperatorGroup;//出题动态组（算式）
    //参数列表 
    private List<Transform> m_selectButtonChildIst = new List<Transform>();//选择按钮组中按钮集合 （第5关）
    /// <summary>
    /// The ten birds in index order. Each bird's name is its index, which the input handlers parse
    /// with int.Parse.
    /// </summary>
    private List<GameObject> m_BirdTargetIst = new List<GameObject>();
    /// <summary>
    /// Dot/1 children of birds 0..m_buttonSecondNum; these are the fixed starts of the result
    /// lines.
    /// </summary>
    private List<GameObject> m_BirdStartDotIst = new List<GameObject>();
    /// <summary>
    /// Matching Dot/2 children; MoveBirdSetLineDot moves them to one point so the lines converge.
    /// </summary>
    private List<GameObject> m_BirdEndDotIst = new List<GameObject>();
    /// <summary>
    /// Dot/1 children of birds added in the second step, indices
    /// m_buttonFristNum+1..m_buttonSecondNum.
    /// </summary>
    private List<GameObject> m_AddStartDotIst = new List<GameObject>();
    /// <summary>
    /// Matching Dot/2 children; MoveAddSetLineDot gathers them above the added birds.
    /// </summary>
    private List<GameObject> m_AddEndDotIst = new List<GameObject>();
    /// <summary>
    /// Children of the outline digit prefab, looked up directly by number value, for example by
    /// InitOperator and ClickButton.
    /// </summary>
    private List<GameObject> m_OutLineNumbersIst = new List<GameObject>(); //（第6，7关）算式中间的数 ist
    /// <summary>
    /// Children of the target-text prefab, looked up by value for the solid numbers the player
    /// produces.
    /// </summary>
    private List<GameObject> m_NumbersIst = new List<GameObject>(); //出题界面的数字 ist
    private List<GameObject> m_BridTweenIst = new List<GameObject>();//用（BirdPlayer）移动，传到OperatorType中
    //路径点块
    private GameObject m_FristNumGoalDot;
    private GameObject m_SecondNumGoalDot;
    private GameObject m_OperatorGoalDot;
    private GameObject m_EqualSignGoalDot;
    private GameObject m_ResultGoalDot;
    private GameObject m_TargetGoalDot;
    private GameObject m_NumPanelGoalDot;
    //BackGround
    GameObject m_BackGroundPrefab; //Loaded from the Asset Bundle
    GameObject m_BackGround;
    GameObject m_BackGroundTop;
    #endregion

    //例子
    enum ArrangeType { OneRowRandomNumHorizontal, OneRowRandomNumVertical, MoreRowFixedNumHorizontal, MoreRowFixedNumVertical }
    #region  基本方法
    /// <summary>
    /// The order matters. Prefabs must be loaded before fonts are set and anything is instantiated.
    /// InitBackGround creates the ground and fills the number lists that BuildSectionUI needs.
    /// InitGameVariables fills the question arrays that InitOperator reads.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        m_currentTest = 0;//为第一题做准备（无意义）
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {
        // All per-frame work stops while the section is blocked.
        if (!p_blocked)//判断版面是否激活
        {
            if (m_IsRefurbish)
            {
                // Passes a one-based count, so the panel sits over bird m_buttonFristNum and shows
                // that bird's count.
                RefurbishNumPanel(m_buttonFristNum + 1);
            }
            if (m_IsEndSetLine)
            {
                // Rebuilding every frame is what makes the result lines track their end dots while
                // iTween moves them.
                SetLine(m_BirdStartDotIst, m_BirdEndDotIst, 0, 0);
            }
            if (m_IsSubEndSetLine)
            {
            }
            if (m_IsAddEndSetLine)
            {
                SetLine(m_AddStartDotIst, m_AddEndDotIst, 0, 0);
            }
        }
        
    }

    #region  NumPanel 的刷新
    /// <summary>
    /// Int is a one-based bird count. The panel moves to the x of bird Int-1, keeps its height and
    /// shows Int; for example, Int 5 goes over bird "4" and shows 5. A value of zero or less
    /// changes nothing.
    /// </summary>
    private void RefurbishNumPanel(int Int)
    {
        if (Int > 0)
        {
            m_NumPanel.transform.position = new Vector3(m_BirdTargetIst[Int - 1].transform.position.x, m_NumPanel.transform.position.y, 0);
            m_NumPanel.transform.Find("Text").GetComponent<TextMesh>().text = Int.ToString();
        }
    }
    #endregion

    #region  加载所有预制体
    /// <summary>
    /// Fetches every prefab from the section's asset bundle by name; it must run before InitAllfont
    /// and before any Instantiate below.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_GreenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsGround");
        m_BirdExpressionsFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsFunctionGot");
        m_BirdExpressionsBirdTargetPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsBirdTarget");
        m_BirdExpressionsSelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsSelectButton");
        m_BirdExpressionsNumPanelPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsNumberPanel");
        m_BirdExpressionsTargetTextPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsTargetText");
        m_BirdExpressionsTargetOperatorPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsTargetOperator");
        m_BirdExpressionsOutLineTextPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsOutLineText");
        m_BirdExpressionsOutLineOperatorPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsOutLineOperator");
        m_BirdExpressionsFillPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsFill");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_0");
    }

    /// <summary>
    /// Sets the font on the prefab assets themselves, so instances created later by InitPanel and
    /// InitSelectButton carry it.
    /// </summary>
    private void InitAllfont()//加载所有字体
    {
        m_BirdExpressionsNumPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_BirdExpressionsNumPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        foreach (Transform selectPrefab in m_BirdExpressionsSelectButtonPrefab.transform.Find("ButtonManager"))
        {
            selectPrefab.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            selectPrefab.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
    }
    #endregion 

    #region  游戏参数初始化
    /// <summary>
    /// Draws all seven questions at once. For each index it picks a first number, then a second
    /// number that keeps the sum at most 10.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_fristNumbers = new int[m_maxTest];
        m_secondNumbers = new int[m_maxTest];
        m_Operators = new int[m_maxTest];
        bool tempies = false;
        bool tempie = false;
        for (int count = 0; count < m_maxTest; count++)
        {
            tempies = true;
            while (tempies)
            {
                // Redrawn until it differs from the previous question's first number; if the
                // previous one was 4 and 4 is drawn again, the loop repeats.
                m_fristNumberTemp = Random.Range(2, 10);/*被运算数范围[2,9]*/
                if (count == 0)
                {
                    m_fristNumbers[count] = m_fristNumberTemp;
                    tempies = false;
                }
                else
                {
                    if (m_fristNumbers[count - 1] != m_fristNumberTemp)
                    {
                        m_fristNumbers[count] = m_fristNumberTemp;
                        tempies = false;
                    }
                }
            }
            #region 防止【10】分解出超界范围，不影响前者
            // Every question gets operator 1, which InitOperator shows as the Add sign.
            m_Operators[count] = 1;
            if (m_Operators[count] == 1)
            {
                tempie = true;
                while (tempie)
                {
                    // The second number is drawn from [1,8] and redrawn until the sum is at most
                    // 10. A first number of 9 accepts only 1, and since 1 always fits, the loop
                    // ends.
                    m_secondNumberTemp = Random.Range(1, 9);
                    if (m_fristNumbers[count] + m_secondNumberTemp <= 10)
                    {
                        m_secondNumbers[count] = m_secondNumberTemp;
                        tempie = false;
                    }
                }
            }
            else if (m_Operators[count] == 2)
            {
                tempie = true;
                while (tempie)
                {
                    m_secondNumberTemp = Random.Range(1, m_fristNumbers[count]);/*运算数会小于被运算数,积极强调运算数为正整数*/
                    if (m_fristNumbers[count] - m_secondNumberTemp >= 0)
                    {
                        m_secondNumbers[count] = m_secondNumberTemp;
                        tempie = false;
                    }
                }
            }
            #endregion
        }
    }
    #endregion 

    #region 背景切换
    /// <summary>
    /// Copies the prefab's sprite onto the scene object named "Background" at sort order 0. If the
    /// prefab has a "Top" child, it also builds a "BackgroundTop" overlay at sort order 90 under
    /// it.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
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
            // Sets the overlay's local y to 6 minus its half height, so its top edge sits 6 units
            // above the background's origin.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6f - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            #region 添加UI的，TTGlassSimpleStatus背景后覆盖加载在单帧的TTMagicTower背景盖住了工具栏bug
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
            #endregion
        }
    }
    /// <summary>
    /// Sets the background, places the status bar and ground, and fills the two digit lists once
    /// per section; ClearALLTarget does not clear these lists.
    /// </summary>
    void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);
        float tempYUp = 6f;
        // Sets the status bar's y to 6 minus its half height, so its top edge is at y 6.
        p_statusBar.transform.position = new Vector3(0, tempYUp - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);
        foreach (Transform textPrefab in m_BirdExpressionsOutLineTextPrefab.transform)//获取所有算式中的Prefab
        {
            m_OutLineNumbersIst.Add(textPrefab.gameObject);
        }
        foreach (Transform textPrefab in m_BirdExpressionsTargetTextPrefab.transform)//获取算式中数
        {
            m_NumbersIst.Add(textPrefab.gameObject);
        }
        #region  背景的位置
        m_GreenGround = Instantiate(m_GreenGroundPrefab);
        m_GreenGround.name = "GreenGround";
        // The ground is stretched 16 times in x and then raised by its half height, so its bottom
        // edge lies at y -6.
        m_GreenGround.transform.localScale = new Vector3(16f, 1, 1);
        m_GreenGround.transform.position = new Vector3(0, -tempYUp + m_GreenGround.GetComponent<Renderer>().bounds.extents.y, 0);
        #endregion
        // This object holds the named goal dots that InitPritAndAllDot fetches and places.
        m_FunctionGot = Instantiate(m_BirdExpressionsFunctionGotPrefab);//路径点
        m_FunctionGot.name = "FunctionGotPrefab";
        m_FunctionGot.transform.position = Vector3.zero;
    }
    #endregion 

    #region 构建游戏界面
    /// <summary>
    /// Fetches the goal dots only when m_currentTest is 0 and reuses them for later questions. The
    /// positions are reset on every build: the equation row at y 3.2 runs first -1, operator 0,
    /// second 1, equal 2, result 3, and the bird row starts at (-4.5,-2).
    /// </summary>
    private void InitPritAndAllDot()//获取并摆放路径点
    {
        if (m_currentTest == 0)
        {
            m_FristNumGoalDot = m_FunctionGot.transform.Find("FristNumGoalDot").gameObject;
            m_SecondNumGoalDot = m_FunctionGot.transform.Find("SecondNumGoalDot").gameObject;
            m_OperatorGoalDot = m_FunctionGot.transform.Find("OperatorGoalDot").gameObject;
            m_EqualSignGoalDot = m_FunctionGot.transform.Find("EqualSignGoalDot").gameObject;
            m_ResultGoalDot = m_FunctionGot.transform.Find("ResultGoalDot").gameObject;
            m_TargetGoalDot = m_FunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_NumPanelGoalDot = m_FunctionGot.transform.Find("NumPanelGoalDot").gameObject;
        }
        m_FristNumGoalDot.transform.localPosition = new Vector3(-1f, 3.2f, 0);
        m_SecondNumGoalDot.transform.localPosition = new Vector3(1f, 3.2f, 0);
        m_OperatorGoalDot.transform.localPosition = new Vector3(0, 3.2f, 0);
        m_EqualSignGoalDot.transform.localPosition = new Vector3(2f, 3.2f, 0);
        m_ResultGoalDot.transform.localPosition = new Vector3(3f, 3.2f, 0);
        m_TargetGoalDot.transform.localPosition = new Vector3(-4.5f, -2f, 0);
        // Uses the target dot's world x, so the panel starts above the first bird, one unit high.
        m_NumPanelGoalDot.transform.localPosition = new Vector3(m_TargetGoalDot.transform.position.x, 1f, 0);
    }

    /// <summary>
    /// The goal dots are placed first because the groups, birds and equation objects built next
    /// take their positions from them. The number panel is built last.
    /// </summary>
    protected override void BuildSectionUI()
    {
        #region Player与公路
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;//刚体冻结转动
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        // The player stays hidden until Finishr shows it at the end of the question.
        p_player.gameObject.SetActive(false);//游戏开始还没有小鸟
        p_player.transform.localScale = new Vector3(1, 1, 1);//问题人物问题
        // Stands the player on the ground at x -7.5 by adding its half height to the ground's y.
        p_player.transform.position = new Vector3(-7.5f, m_GreenGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        #endregion
        InitPritAndAllDot();
        InitGroup();
        InitBirdTarget();
        InitOperator();
        #region  第5关 (SelectButton)
        // Only levels 2 and 3 get the fill area and the number buttons; both stay hidden until
        // MoveOperatorAndShowSelectButton.
        if (m_currentLevel == 2 || m_currentLevel == 3)//如果关卡==2、3
        {
            InitFill();//需要填充透明,打印加减法绿色
            InitSelectButton();
            m_SelectButton.SetActive(false);
        }
        #endregion
        InitPanel();
    }

    #region 生成预制体
    /// <summary>
    /// Two empty parents, for the birds and the equation, so that ClearALLTarget can remove each
    /// set with one Destroy.
    /// </summary>
    private void InitGroup()//出题预制体分组
    {
        m_BirdTargetGroup = new GameObject("BirdTargetGroup");
        m_BirdTargetGroup.transform.position = Vector3.zero;
        m_OperatorGroup = new GameObject("OperatorGroup");
        m_OperatorGroup.transform.position = Vector3.zero;
    }
    /// <summary>
    /// Creates ten birds named "0" to "9", each with an OnMouseAction so it sends mouse events.
    /// ArrangeTarget then spaces them one unit apart, from x -4.5 to 4.5.
    /// </summary>
    private void InitBirdTarget()//生成10个数量的行
    {
        for (int count = 0; count < 10; count++)
        {
            m_BirdTarget = Instantiate(m_BirdExpressionsBirdTargetPrefab);
            m_BirdTarget.name = count.ToString();
            m_BirdTarget.transform.parent = m_BirdTargetGroup.transform;
            m_BirdTarget.transform.localPosition = m_TargetGoalDot.transform.position;
            m_BirdTarget.AddComponent<OnMouseAction>();//添加点击行为
            m_BirdTargetIst.Add(m_BirdTarget);
        }
        ArrangeTarget(m_BirdTargetIst, 1f, 0, ArrangeType.OneRowRandomNumHorizontal);
    }
    /// <summary>
    /// Creates the number buttons for levels 2 and 3 at (2.5, 3.8), registers each child button,
    /// and gives it a 0.8 by 0.75 collider and an OnMouseAction when it lacks them.
    /// </summary>
    private void InitSelectButton()//生成按键 5 大关控制
    {
        m_SelectButton = Instantiate(m_BirdExpressionsSelectButtonPrefab);
        m_SelectButton.transform.position = new Vector3(2.5f, 3.8f, 0);
        m_SelectButton.name = "SelectButton";
        m_SelectButtonManager = m_SelectButton.transform.Find("ButtonManager").gameObject;
        foreach (Transform childButton in m_SelectButtonManager.transform)//子控件隐藏
        {
            iTween.ColorTo(childButton.gameObject, iTween.Hash("a", 0.5f, "time", 0));
            // Puts each button's text at sort order 10 so it draws above the button sprite.
            childButton.Find("Text").GetComponent<SetSortingOrder>().sortingOrder = 10;
            m_selectButtonChildIst.Add(childButton);
        }
        for (int count = 0; count < m_selectButtonChildIst.Count; count++)//子控件显示
        {
            iTween.ColorTo(m_selectButtonChildIst[count].gameObject, iTween.Hash("a", 1, "time", 0));
            if (m_selectButtonChildIst[count].GetComponent<BoxCollider2D>() == null)
            {
                m_selectButtonChildIst[count].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
            }
            if (m_selectButtonChildIst[count].GetComponent<OnMouseAction>() == null)//添加点击行为
            {
                m_selectButtonChildIst[count].gameObject.AddComponent<OnMouseAction>();
            }
        }
    }
    /// <summary>
    /// Builds the outlined equation for the current question: the first number at the operator dot,
    /// then the second number, the sign and the equals object, all under m_OperatorGroup.
    /// </summary>
    private void InitOperator()//出题：算式
    {
        // The outline of the first number sits at the operator dot until MoveFristText hides it
        // once the player's first number arrives.
        m_FristNumber = Instantiate(m_OutLineNumbersIst[m_fristNumbers[m_currentTest]]);
        m_FristNumber.name = "FristNumber";
        m_FristNumber.transform.parent = m_OperatorGroup.transform;
        m_FristNumber.transform.localPosition = m_OperatorGoalDot.transform.position;
        m_SecondNumber = Instantiate(m_OutLineNumbersIst[m_secondNumbers[m_currentTest]]);
        m_SecondNumber.name = "SecondNumber";
        m_SecondNumber.transform.parent = m_OperatorGroup.transform;
        // Hidden until FristMoveAfter shows it, when the second-click phase begins.
        m_SecondNumber.SetActive(false);
        m_OutLineOperator = Instantiate(m_BirdExpressionsOutLineOperatorPrefab);//调用操作类
        m_OutLineOperator.transform.parent = m_OperatorGroup.transform;
        if (m_Operators[m_currentTest] == 1)
        {
            m_OutLineOperator.transform.Find("Add").gameObject.SetActive(true);
            // The object's name is what JudgeAddSecondText and JudgeSubSecondText compare with the
            // name of the player's sign.
            m_OutLineOperator.name = "Add";
            m_OutLineOperator.transform.localPosition = m_OperatorGoalDot.transform.position;
            m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
        }
        else if (m_Operators[m_currentTest] == 2)
        {
            m_OutLineOperator.transform.Find("Sub").gameObject.SetActive(true);
            m_OutLineOperator.name = "Sub";
            m_OutLineOperator.transform.localPosition = m_OperatorGoalDot.transform.position;
            m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
        }
        // The sign stays hidden until FristMoveAfter, along with the second number.
        m_OutLineOperator.SetActive(false);//算式中运算符先隐藏
        // The equals object holds "Equal" and "UnknownEqual" children, which SecondMoveAfter,
        // SubSecondMoveAfter and ResultMoveAfter switch on.
        m_EqualSign = Instantiate(m_BirdExpressionsTargetOperatorPrefab);//调用+-，等号预制体
        m_EqualSign.name = "Equal";
        m_EqualSign.transform.parent = m_OperatorGroup.transform;
        m_EqualSign.transform.localPosition = m_EqualSignGoalDot.transform.position;
    }
    private void InitFill()
    {
        //用于填充的图片，显示加或者减的绿色
        m_Fill = Instantiate(m_BirdExpressionsFillPrefab);
        // Parented to the equation group, so it moves with the group and is destroyed with it.
        m_Fill.name = "Fill";
        m_Fill.transform.parent = m_OperatorGroup.transform;
        m_Fill.transform.localPosition = m_ResultGoalDot.transform.position;
        m_Fill.SetActive(false);
    }
    /// <summary>
    /// Creates the number panel hidden at its goal dot and keeps a reference to its Text child.
    /// </summary>
    private void InitPanel() //手指
    {
        m_NumPanel = Instantiate(m_BirdExpressionsNumPanelPrefab);
        m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
        m_NumPanel.SetActive(false);
        m_NumPanelText = m_NumPanel.transform.Find("Text").gameObject;
    }
    #endregion 

    #region  排列target
    /// <summary>
    /// Keeps the first element where it is and places each next one a fixed step from the previous
    /// one. With a step of 1 from x -4.5, the next elements go to -3.5, -2.5 and so on. The two
    /// multi-row types fall through without change, and an empty list only logs an error.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int count = 1; count < Ist.Count; count++)
                    {
                        Ist[count].transform.position = Ist[count - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    for (int count = 1; count < Ist.Count; count++)
                    {
                        Ist[count].transform.position = Ist[count - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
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
    #endregion

    #region  画线
    
    //画线单个作用于多位  

    private void SetLine(GameObject obj, List<GameObject> objList, float excursionObj, float excursionList)
    {
        // Draws one black line from obj, shifted in x by excursionObj, to each list element,
        // shifted in x by excursionList. Earlier lines are cleared first, so only this fan
        // remains.
        ClearLine();
        for (int count = 0; count < objList.Count; count++)
        {
            m_linePos[0] = new Vector2(obj.transform.position.x + excursionObj, obj.transform.position.y);
            m_linePos[1] = new Vector2(objList[count].transform.position.x + excursionList, objList[count].transform.position.y);
            #region 用Vectrosity插件画线
            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = transform;
            m_line.color = Color.black;
            m_line.Draw();
            m_listLines.Add(m_line);
            #endregion
        }
        #region 加载好的Vectrosity插件层级有点怪而且有图片相撑问题这里设置
        // Moves the Vectrosity canvas to world space at sort order 10, so the lines draw among the
        // scene sprites.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject VectorLine = GameObject.Find("VectorCanvas");
            VectorLine.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            VectorLine.GetComponent<Canvas>().sortingLayerName = "Default";
            VectorLine.GetComponent<Canvas>().sortingOrder = 10;
        }
        #endregion 
    }

    //画线

    private void SetLine(List<GameObject> targetList, List<GameObject> objList, float excursionObj, float excursionList)
    {
        // Joins element i of targetList to element i of objList, adding the offsets to y, for i
        // below objList.Count, so targetList must be at least as long. Update calls it every frame
        // while a line flag is set, and each call clears the previous lines and rebuilds them all.
        ClearLine();
        for (int count = 0; count < objList.Count; count++)
        {
            m_linePos[0] = new Vector2(targetList[count].transform.position.x, targetList[count].transform.position.y + excursionObj);
            m_linePos[1] = new Vector2(objList[count].transform.position.x, objList[count].transform.position.y + excursionList);
            #region 用Vectrosity插件画线
            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = transform;
            m_line.color = Color.black;
            m_line.Draw();
            m_listLines.Add(m_line);
            #endregion
        }
        #region 加载好的Vectrosity插件层级有点怪而且有图片相撑问题这里设置
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject VectorLine = GameObject.Find("VectorCanvas");
            VectorLine.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            VectorLine.GetComponent<Canvas>().sortingLayerName = "Default";
            VectorLine.GetComponent<Canvas>().sortingOrder = 10;
        }
        #endregion 
    }
    /// <summary>
    /// Destroys the lines listed in m_listLines and empties the list, so the next SetLine starts
    /// from none.
    /// </summary>
    private void ClearLine()//清除画线 
    {
        for (int count = 0; count < m_listLines.Count; count++)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();//清除画线内容
    }
    #endregion

    #endregion

    #region  操作

    #region IOS redo error
    /// <summary>
    /// Ignored while an animation runs; otherwise it rebuilds the same question, because
    /// m_currentTest is unchanged.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }
    #endregion

    #region 移动端
    /// <summary>
    /// Tablet input. An "enter" on a bird only previews a choice and calls
    /// ChangeiOSConfirmButton(true); a "down" on the confirm button commits that preview. A "down"
    /// on a number button marks it, and the matching "up" submits it.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (eventString == "enter")
        {
            // Bird events count only outside the result-choice phase.
            if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton)
            {
                if (m_clickState)
                {
                    // Clears every bird's markers first, so moving to another bird leaves no stale
                    // add or remove preview.
                    for (int count = 0; count < m_BirdTargetIst.Count; count++)
                    {
                        m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(false);
                        m_BirdTargetIst[count].transform.Find("AddTarget").gameObject.SetActive(false);
                        m_BirdTargetIst[count].transform.Find("SubTarget").gameObject.SetActive(false);
                    }
                    for (int count = 0; count <= m_buttonFristNum; count++)
                    {
                        m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(true);
                    }
                    // For example, first 3 and tapping bird 6 gives second 6 and total 7, with
                    // AddTarget on birds 4 to 6. Tapping bird 2 instead gives second 1 and total
                    // 2, with birds 2 and 3 marked for removal.
                    if (int.Parse(m_buttonName.name) > m_buttonFristNum)
                    {
                        m_IsAddClick = true;
                        m_buttonSecondNum = int.Parse(m_buttonName.name);
                        m_buttonNum = m_buttonSecondNum + 1;
                        for (int count = m_buttonFristNum + 1; count <= m_buttonSecondNum; count++)
                        {
                            m_BirdTargetIst[count].transform.Find("AddTarget").gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        m_IsAddClick = false;
                        m_buttonSecondNum = int.Parse(m_buttonName.name) - 1;
                        m_buttonNum = m_buttonSecondNum + 1;
                        for (int count = m_buttonSecondNum + 1; count <= m_buttonFristNum; count++)
                        {
                            m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(false);
                            m_BirdTargetIst[count].transform.Find("SubTarget").gameObject.SetActive(true);
                        }
                    }
                    ChangeiOSConfirmButton(true);
                }
                else //！m_clickState
                {
                    // Choosing the first number: the panel is paused and hidden, then the tapped
                    // bird becomes the first number and the panel follows it again.
                    m_IsRefurbish = false;//当前时候暂停NUMPanel的移动处理
                    m_NumPanel.SetActive(false);//清除手指
                    for (int count = 0; count < m_BirdTargetIst.Count; count++)
                    {
                        m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(false);
                    }

                    m_buttonFristNum = int.Parse(m_buttonName.name);
                    m_IsRefurbish = true;//修改l为ture的时候
                    m_NumPanel.SetActive(true);//出现手指
                    for (int count = 0; count <= m_buttonFristNum; count++)
                    {
                        m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(true);
                    }
                    ChangeiOSConfirmButton(true);
                }
            }
        }

        if (eventString == "exit")
        {

            // Only leaving the pressed button resets every button's rim and tint and forgets the
            // press.
            if (m_buttonName.transform.parent.name == "ButtonManager" && sender == m_IsSelectButtonClick)
            {
                for (int count = 0; count < m_selectButtonChildIst.Count; count++)
                {
                    m_selectButtonChildIst[count].transform.Find("Rim").gameObject.SetActive(false);
                    m_selectButtonChildIst[count].transform.Find("Button").GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1);
                }
                m_IsSelectButtonClick = null;
            }

        }

        if (eventString == "down")
        {
            // The confirm button commits whichever preview is pending: the add or remove choice
            // after the first number, or the first number itself.
            if (sender == p_iOSConfirmButton)
            {
                if (!m_IsSelectButton)
                {
                    if (m_clickState)
                    {
                        m_duringAnimation = true;
                        if (!m_IsAddClick)
                        {
                            #region 对鸟进行预处理，设置起点点
                            // Collects the line dots for the kept birds before any bird is hidden.
                            AgainClickBird();
                            #endregion and

                            #region 隐藏多余的鸟
                            // The removed birds lose their arrows and Enter marker before
                            // MoveSubBirdTarget shrinks them.
                            for (int count = m_buttonSecondNum + 1; count <= m_buttonFristNum; count++)
                            {
                                m_BirdTargetIst[count].transform.Find("SubTarget/Arrows").gameObject.SetActive(false);
                                m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(false);
                            }
                            #endregion

                            #region  移动鸟，终点点至归位
                            MoveSubBirdTarget();
                            #endregion
                        }
                        else
                        {
                            #region  对鸟进行预处理，设置起点点
                            AgainClickBird();
                            #endregion

                            #region 隐藏多于鸟添加图标
                            for (int count = m_buttonFristNum + 1; count <= m_buttonSecondNum; count++)
                            {
                                m_BirdTargetIst[count].transform.Find("AddTarget").gameObject.SetActive(false);
                                m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(true);
                            }

                            #endregion
                            #region 绘线
                            // Line redraw is switched on before the end dots start moving, so the
                            // lines follow them from the first frame.
                            m_IsAddEndSetLine = true;
                            #endregion
                            #region 移动终点点至Text1
                            MoveAddSetLineDot();
                            #endregion
                        }
                    }
                    else
                    {
                        // Same commit of the first number as the desktop "down" branch, but it
                        // keeps the index already set by the tap preview.
                        m_duringAnimation = true;
                        #region 隐藏终点点、显示起点点
                        for (int count = 0; count <= m_buttonFristNum; count++)
                        {
                            m_BirdTargetIst[count].transform.Find("Idle").gameObject.SetActive(false);
                            m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(true);
                        }
                        #endregion
                        #region 显示手指
                        m_IsRefurbish = true;//修改l为ture的时候
                        m_NumPanel.SetActive(true);//出现手指
                        //手指显现效果
                        iTween.ColorTo(m_NumPanel, iTween.Hash("a", 0, "time", 0.5f));
                        #endregion

                        #region 隐藏不必要的大写字母
                        HideUnnecessaryBirdTarget();
                        #endregion
                        #region 判断被运算数
                        ProduceFristNum();
                        #endregion 
                    }
                }
                // Called after any confirm press, whichever branch ran.
                ChangeiOSConfirmButton(false);
            }
            else if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
            {
                // Records the pressed button and reads its number now; the submission waits for
                // "up" on the same button.
                m_IsSelectButtonClick = sender;
                m_buttonNameNumberText = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);
                m_buttonName.transform.Find("Rim").gameObject.SetActive(true);//显示边框
                m_buttonName.transform.Find("Button").GetComponent<SpriteRenderer>().color = new Color(0.6f, 0.6f, 0.6f, 1);
            }

        }
        if (eventString == "up")
        {
            // Submits only if a press was recorded and the result-choice phase is still on, then
            // clears the press.
            if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButtonClick != null && m_IsSelectButton)
            {
                m_duringAnimation = true;
                ClickButton();
                m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                m_IsSelectButtonClick = null;
            }
        }

    }
    #endregion

    #region 桌面端
    /// <summary>
    /// Shared entry point for mouse events. Events are dropped during animations or while blocked,
    /// and the redo button and status-bar children are handled before any game logic. On tablets
    /// the event goes to iOSMouseActions; on desktop, hovering previews and clicking commits at
    /// once.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        #region Unity中（重力重置）
        // The base handler runs before the blocked check, so it still sees events while the
        // section is blocked.
        base.MouseActions(sender, eventString);
        #endregion
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status-bar children are consumed here and never reach the bird or button logic.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // The confirm button is not stored, so m_buttonName keeps the bird or button last
        // previewed.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        #region 针对平板和pc两端输入
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            if (eventString == "enter")
            {
                if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
                {
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                }
                if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton)
                {
                    if (m_clickState)
                    {
                        // Hovering past the first number marks birds m_buttonFristNum+1 through
                        // the hovered index as additions; for example, first 3 and hovering bird 6
                        // marks birds 4 to 6.
                        if (int.Parse(m_buttonName.name) > m_buttonFristNum)//加
                        {
                            for (int count = m_buttonFristNum + 1; count <= int.Parse(m_buttonName.name); count++)
                            {
                                m_BirdTargetIst[count].transform.Find("AddTarget").gameObject.SetActive(true);
                            }
                        }
                        else//减
                        {
                            // Hovering at or before the first number marks the hovered bird
                            // through the last first-number bird for removal. This matches the
                            // removal range of the click, where the second index becomes the
                            // hovered index minus one.
                            for (int count = int.Parse(m_buttonName.name); count <= m_buttonFristNum; count++)
                            {
                                m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(false);
                                m_BirdTargetIst[count].transform.Find("SubTarget").gameObject.SetActive(true);
                            }
                        }
                    }
                    else//ICON 跟着走
                    {
                        // Hovering already sets the first number, so the panel follows the
                        // pointer; the click then sets it again.
                        m_buttonFristNum = int.Parse(m_buttonName.name);
                        m_IsRefurbish = true;//修改l为ture的时候
                        m_NumPanel.SetActive(true);//出现手指
                        for (int count = 0; count <= int.Parse(m_buttonName.name); count++)
                        {
                            m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(true);
                        }

                    }
                }
            }

            if (eventString == "exit")
            {
                if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
                {
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                }
                if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton)
                {
                    if (m_clickState)
                    {
                        for (int count = 0; count < m_BirdTargetIst.Count; count++)
                        {
                            m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(false);
                            m_BirdTargetIst[count].transform.Find("AddTarget").gameObject.SetActive(false);
                            m_BirdTargetIst[count].transform.Find("SubTarget").gameObject.SetActive(false);
                        }
                        for (int count = 0; count <= m_buttonFristNum; count++)
                        {
                            m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(true);
                        }
                    }
                    else//ICON 跟着走
                    {
                        m_IsRefurbish = false;//当前时候暂停NUMPanel的移动处理
                        m_NumPanel.SetActive(false);//清除手指

                        // Sends the panel back to its start and its text back to "0", so the next
                        // hover starts fresh.
                        m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;//手指归位
                        m_NumPanel.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();//还原成0

                        for (int count = 0; count < m_BirdTargetIst.Count; count++)
                        {
                            m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(false);
                        }

                    }

                }
            }

            if (eventString == "down")
            {
                // On desktop a click on a number button submits at once, with no press and release
                // pairing.
                if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
                {
                    m_duringAnimation = true;
                    m_buttonNameNumberText = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);
                    ClickButton();
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                }
                if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton)
                {
                    if (m_clickState)
                    {
                        m_duringAnimation = true;

                        // Clicking any bird up to the first number removes birds from the clicked
                        // one onward. For example, first 5 and clicking bird 3 keeps birds 0 to 2
                        // (second 2, total 3) and removes three birds.
                        if (m_buttonFristNum >= int.Parse(m_buttonName.name))
                        {
                            m_buttonSecondNum = int.Parse(m_buttonName.name) - 1;
                            m_buttonNum = m_buttonSecondNum + 1;

                            #region 对鸟进行预处理，设置起点点
                            AgainClickBird();
                            #endregion

                            #region 隐藏多于鸟添加图标
                            for (int count = m_buttonSecondNum + 1; count <= m_buttonFristNum; count++)
                            {
                                m_BirdTargetIst[count].transform.Find("SubTarget/Arrows").gameObject.SetActive(false);
                                m_BirdTargetIst[count].transform.Find("SubTarget").gameObject.SetActive(true);
                                m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(false);
                            }
                            #endregion
                            #region  移动鸟至归位
                            MoveSubBirdTarget();
                            #endregion
                        }
                        else
                        {
                            // Clicking beyond the first number adds birds up to the clicked one.
                            // For example, first 3 and clicking bird 6 gives second 6 and total 7.
                            m_buttonSecondNum = int.Parse(m_buttonName.name);
                            m_buttonNum = m_buttonSecondNum + 1;

                            #region 对鸟进行预处理，设置起点
                            AgainClickBird();
                            #endregion

                            #region 隐藏多于鸟添加图标
                            for (int count = m_buttonFristNum + 1; count <= m_buttonSecondNum; count++)
                            {
                                m_BirdTargetIst[count].transform.Find("AddTarget").gameObject.SetActive(false);
                                m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(true);
                            }
                            #endregion

                            #region 绘线
                            m_IsAddEndSetLine = true;
                            #endregion
                            #region 移动终点点
                            MoveAddSetLineDot();
                            #endregion
                        }
                    }
                    else  //第一次点击显示手指 ： ICON 跟着走
                    {
                        // The first click fixes the first number, hides the idle look of birds 0
                        // through it, and marks them with Enter.
                        m_buttonFristNum = int.Parse(m_buttonName.name);
                        for (int count = 0; count <= m_buttonFristNum; count++)
                        {
                            m_BirdTargetIst[count].transform.Find("Idle").gameObject.SetActive(false);
                            m_BirdTargetIst[count].transform.Find("Enter").gameObject.SetActive(true);
                        }
                        // Moves the panel over the clicked bird at once, so the number that
                        // ProduceFristNum spawns from the panel appears there.
                        RefurbishNumPanel(m_buttonFristNum + 1);//手指位置调至当前鸟前面
                        m_IsRefurbish = true;//修改l为ture的时候
                        m_NumPanel.SetActive(true);//出现手指
                        //手指显现效果
                        iTween.ColorTo(m_NumPanel, iTween.Hash("a", 0, "time", 0.5f));
                        // Input stays locked until FristMoveAfter, or until Finishr's rebuild
                        // after a wrong first number.
                        m_duringAnimation = true;
                        #region 隐藏不必要的大写字母
                        HideUnnecessaryBirdTarget();
                        #endregion
                        #region 判断被运算数
                        ProduceFristNum();
                        #endregion 
                    }
                }
            }

        }
        #endregion
    }

    #region  自定义Update

    #region 处理之前的升级与按键章法的辩证理论

    /// <summary>
    /// 隐藏不必要的Bird
    /// </summary>
    private void HideUnnecessaryBirdTarget()
    {
        // Turns off the idle look of every bird after the chosen first number.
        for (int count = m_buttonFristNum + 1; count < m_BirdTargetIst.Count; count++)
        {
            m_BirdTargetIst[count].transform.Find("Idle").gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// 对鸟进行预处理，设置起点点
    /// </summary>
    private void AgainClickBird()
    {
        // Appends the start and end dots of birds 0..m_buttonSecondNum, so it relies on
        // ClearALLTarget having emptied the lists. The second loop adds dots only for indices up
        // to m_buttonSecondNum, so it adds nothing when birds are removed, because then the second
        // index is below the first.
        for (int count = 0; count < m_buttonSecondNum + 1; count++)
        {
            m_BirdStartDotIst.Add(m_BirdTargetIst[count].transform.Find("Dot/1").gameObject);
            m_BirdEndDotIst.Add(m_BirdTargetIst[count].transform.Find("Dot/2").gameObject);
        }
        for (int count = m_buttonFristNum + 1; count < m_BirdTargetIst.Count; count++)
        {

            if (count <= m_buttonSecondNum)
            {
                //设置终点点，变色效果，判断用的
                m_AddStartDotIst.Add(m_BirdTargetIst[count].transform.Find("Dot/1").gameObject);
                m_AddEndDotIst.Add(m_BirdTargetIst[count].transform.Find("Dot/2").gameObject);
            }
        }
    }
    #endregion 

    #endregion
    #region  操作过程

    #region 出第一个题数
    private void ProduceFristNum()
    {
        // Freezes the panel, so the number spawns where the panel stands now.
        m_IsRefurbish = false;
        // The spawned number is the bird count, index plus one. It appears at the panel's text
        // position.
        m_clickFristNumber = Instantiate(m_NumbersIst[m_buttonFristNum + 1],
            new Vector3(m_NumPanel.transform.Find("Text").position.x, m_NumPanel.transform.Find("Text").position.y, m_NumPanel.transform.Find("Text").position.z),
            Quaternion.identity);//设置的平板上出来的左上角出来
        m_clickFristNumber.transform.parent = m_OperatorGroup.transform;
        iTween.ColorFrom(m_clickFristNumber, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));//实现一个移动，慢慢显现的过程
        // After a one-second delay the number moves to 0.7 units below the operator dot, where
        // JudgeFristText decides whether it fits the equation.
        iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", new Vector3(
            m_OperatorGoalDot.transform.position.x,
            m_OperatorGoalDot.transform.position.y - 0.7f,
            m_OperatorGoalDot.transform.position.z),
            "time", 1, "delay", 1f,
            "oncomplete", "JudgeFristText", "oncompletetarget", gameObject));//实现移动，至目标算式起点位置
    }
    private void JudgeFristText()
    {
        // For example, if the question's first number is 6, clicking bird "5" is correct.
        m_currentTestIsCorrect = (m_buttonFristNum + 1) == m_fristNumbers[m_currentTest];
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", new Vector3(
            m_OperatorGoalDot.transform.position.x,
            m_OperatorGoalDot.transform.position.y,
            m_OperatorGoalDot.transform.position.z),
            "time", 1, "delay", 0, "easetype", iTween.EaseType.easeInSine,
            "oncomplete", "MoveFristText", "oncompletetarget", gameObject));//正确跳入算式中
        }
        else
        {
            m_clickFristNumber.GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", new Vector3
            (m_clickFristNumber.transform.position.x, m_GreenGround.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0),
                "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInSine,
                "oncomplete", "Finishr", "oncompletetarget", gameObject));//错误摔出地面
        }
    }
    /// <summary>
    /// The outline of the first number is hidden and the green player number slides from the
    /// operator dot to the first-number slot.
    /// </summary>
    private void MoveFristText()
    {
        m_FristNumber.SetActive(false);
        m_clickFristNumber.GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
        iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", m_FristNumGoalDot.transform.position,
            "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutSine,
            "oncomplete", "FristMoveAfter", "oncompletetarget", gameObject));

    }
    /// <summary>
    /// Unlocks input and starts the second-click phase by showing the outlined second number and
    /// sign.
    /// </summary>
    private void FristMoveAfter()
    {
        m_duringAnimation = false;
        m_clickState = true;
        m_SecondNumber.SetActive(true);
        m_OutLineOperator.SetActive(true);
    }

    /// <summary>
    /// Gathers the added birds' end dots at the middle of the added run, half a unit above the row.
    /// For example, first 3 and second 6 give x = -4.5 + 4 + 1 = 0.5, midway between birds 4 (x
    /// -0.5) and 6 (x 1.5).
    /// </summary>
    private void MoveAddSetLineDot()
    {
        m_tempPosition = new Vector3(
                m_TargetGoalDot.transform.position.x + (m_buttonFristNum + 1) * 1f + (m_buttonSecondNum - m_buttonFristNum - 1) * 1f / 2f,
                m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 0.5f,
                0);
        for (int count = 0; count < m_AddEndDotIst.Count; count++)
        {

            // All tweens share the same timing, and only the last one carries the callback, so
            // ProduceSecondAddText runs once, when the dots arrive.
            if (count == m_AddEndDotIst.Count - 1)
            {
                iTween.MoveTo(m_AddEndDotIst[count], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f,
                        "easetype", iTween.EaseType.easeOutSine, "oncomplete", "ProduceSecondAddText", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_AddEndDotIst[count], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f,
                        "easetype", iTween.EaseType.easeOutSine));
            }

        }
    }
    /// <summary>
    /// 点击的第二行数出现
    /// 点击的操作符出现
    /// </summary>
    private void ProduceSecondAddText()
    {
        // The spawned number is the count of added birds, second minus first; for example, 6 - 3 =
        // 3. It goes 0.5 units right of the gathering point, and the Add sign goes 0.5 units left.
        m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonSecondNum - m_buttonFristNum]);
        m_clickSecondNumber.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + (m_buttonFristNum + 1) * 1f + (m_buttonSecondNum - m_buttonFristNum - 1) * 1f / 2f + 0.5f, m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 1f, 0);
        m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
        m_clickOperator = Instantiate(m_BirdExpressionsTargetOperatorPrefab);
        m_clickOperator.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + (m_buttonFristNum + 1) * 1f + (m_buttonSecondNum - m_buttonFristNum - 1) * 1f / 2f - 0.5f, m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 1f, 0);
        m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 255);
        m_clickOperator.transform.Find("Add").gameObject.SetActive(true);
        // The sign's name must be "Add" for the name comparison in JudgeAddSecondText to match.
        m_clickOperator.name = "Add";//解决加法判断操作符是错误
        m_clickOperator.transform.parent = m_OperatorGroup.transform;
        // Leaves the converged lines on screen for half a second.
        Invoke("MoveAddSecondText", 0.5f);
    }
    private void MoveAddSecondText()
    {

        // Line redraw is switched off before clearing; otherwise Update would rebuild the lines in
        // the next frame.
        m_IsAddEndSetLine = false;
        ClearLine();
        #region 算式计算
        iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y - 0.7f, "time", 0.5f, "delay", 0.5f,
            "easetype", iTween.EaseType.easeOutSine, "oncomplete", "JudgeAddSecondText", "oncompletetarget", gameObject));
        iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y - 0.7f, "time", 0.5f, "delay", 0.5f,
            "easetype", iTween.EaseType.easeOutSine));

        #endregion
    }
    private void JudgeAddSecondText()
    {

        // Correct only if the signs share a name and the count of added birds equals the
        // question's second number. For example, second 3 with first 3 and clicked 6 gives 6 - 3 =
        // 3.
        m_currentTestIsCorrect = m_OutLineOperator.name == m_clickOperator.name && m_secondNumbers[m_currentTest] == m_buttonSecondNum - m_buttonFristNum;
        
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f,
                "easetype", iTween.EaseType.easeInSine, "oncomplete", "SecondMoveAfter", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f,
                "easetype", iTween.EaseType.easeInSine));
        }
        else
        {
            m_clickSecondNumber.GetComponent<SpriteRenderer>().color = Color.red;
            m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("position", new Vector3
            (m_clickSecondNumber.transform.position.x, m_GreenGround.transform.position.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y, 0),
                "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInSine,
                "oncomplete", "Finishr", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("position", new Vector3
            (m_clickOperator.transform.position.x, m_GreenGround.transform.position.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y, 0),
                "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInSine));
        }
    }
    /// <summary>
    /// Hides the outlined second number and sign, turns the player's pieces green, and resets the
    /// kept birds' end dots. Levels 0 and 1 then go to the result lines; levels 2 and 3 first move
    /// the equation and show the number buttons.
    /// </summary>
    private void SecondMoveAfter()
    {
        m_SecondNumber.SetActive(false);
        m_OutLineOperator.SetActive(false);
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            m_EqualSign.transform.Find("UnknownEqual").gameObject.SetActive(true);
        }
        m_clickSecondNumber.GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
        m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
        // Sets each end dot back to local zero under its parent, so the result lines start again
        // from the birds.
        for (int count = 0; count < m_BirdEndDotIst.Count; count++)//终点回归原点
        {
            m_BirdEndDotIst[count].transform.localPosition = Vector3.zero;
        }
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            Invoke("MoveBirdSetLineDot", 0.5f);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            // Moves the whole equation group to (-0.5, -0.8) over 0.5 s after a 0.5 s delay; the 1
            // s Invoke fires once that tween has ended.
            iTween.MoveTo(m_OperatorGroup,
                iTween.Hash("position", new Vector3(-0.5f, -0.8f, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutSine));
            Invoke("MoveOperatorAndShowSelectButton", 1f);
        }
    }

    /// <summary>
    /// 减法：缩小多余的鸟，出第二个数与减号
    /// </summary>
    private void MoveSubBirdTarget()
    {
        // Shrinks birds m_buttonSecondNum+1 through m_buttonFristNum to zero scale and drops them
        // to y 0 over 0.5 s. For example, first 5 and second 2 remove birds 3, 4 and 5.
        for (int count = m_buttonSecondNum + 1; count < m_buttonFristNum + 1; count++)
        {
            iTween.ScaleTo(m_BirdTargetIst[count], iTween.Hash("scale", Vector3.zero, "time", 0.5f,
                "easeType", iTween.EaseType.easeInSine, "oncomplete", "Hide", "oncompleteparams", count, "oncompletetarget", gameObject));
            iTween.MoveTo(m_BirdTargetIst[count], iTween.Hash("y", 0, "time", 0.5f,
                "easeType", iTween.EaseType.easeInSine, "oncomplete", "Hide", "oncompletetarget", gameObject));
        }
        // The 0.4 s delay starts the label just before the 0.5 s shrink ends.
        Invoke("ProduceSecondSubText", 0.4f);
    }
    private void HideSubBirdTarget(int I)
    {
        m_BirdTargetIst[I].gameObject.SetActive(false);
    }
    private void ProduceSecondSubText()
    {
        // The spawned number is the count of removed birds, first minus second; for example, 5 - 2
        // = 3. It is placed above the last original bird, with the Sub sign one unit to its left.
        m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonFristNum - m_buttonSecondNum]);
        m_clickSecondNumber.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + m_buttonFristNum * 1f, m_TargetGoalDot.transform.position.y + 0.8f, 0);
        m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
        m_clickOperator = Instantiate(m_BirdExpressionsTargetOperatorPrefab);
        m_clickOperator.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + m_buttonFristNum * 1f - 1f, m_TargetGoalDot.transform.position.y + 0.8f, 0);
        m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 255);
        m_clickOperator.transform.Find("Sub").gameObject.SetActive(true);
        m_clickOperator.name = "Sub";//解决加法判断操作符是错误
        m_clickOperator.transform.parent = m_OperatorGroup.transform;
        Invoke("MoveSubSecondText", 0.5f);
    }
    private void MoveSubSecondText()
    {
        iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y - 0.7f, "time", 0.5f, "delay", 0.5f,
            "easetype", iTween.EaseType.easeOutSine, "oncomplete", "JudgeSubSecondText", "oncompletetarget", gameObject));
        iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y - 0.7f, "time", 0.5f, "delay", 0.5f,
        "easetype", iTween.EaseType.easeOutSine));
    }
    private void JudgeSubSecondText()
    {

        // (first+1) - (second+1) is the count of removed birds, which must equal the question's
        // second number, and the sign names must match.
        m_currentTestIsCorrect = m_OutLineOperator.name == m_clickOperator.name && m_secondNumbers[m_currentTest] == (m_buttonFristNum + 1 - (m_buttonSecondNum + 1));
        
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f,
                "easetype", iTween.EaseType.easeInSine, "oncomplete", "SubSecondMoveAfter", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f,
                "easetype", iTween.EaseType.easeInSine));
        }
        else
        {
            m_clickSecondNumber.GetComponent<SpriteRenderer>().color = Color.red;
            m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("position", new Vector3
           (m_clickSecondNumber.transform.position.x, m_GreenGround.transform.position.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y, 0),
               "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInSine,
               "oncomplete", "Finishr", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("position", new Vector3
            (m_clickOperator.transform.position.x, m_GreenGround.transform.position.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y, 0),
                "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInSine));
        }
    }
    /// <summary>
    /// Same as SecondMoveAfter, except that it colours the Sub sign and leaves the end dots where
    /// they are.
    /// </summary>
    private void SubSecondMoveAfter()
    {
        m_SecondNumber.SetActive(false);
        m_OutLineOperator.SetActive(false);
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            m_EqualSign.transform.Find("UnknownEqual").gameObject.SetActive(true);
        }
        m_clickSecondNumber.GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
        m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
       

        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            Invoke("MoveBirdSetLineDot", 0.5f);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            iTween.MoveTo(m_OperatorGroup, iTween.Hash("position", new Vector3(-0.5f, -0.8f, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutSine));
            Invoke("MoveOperatorAndShowSelectButton", 1f);
        }
    }
    /// <summary>
    /// sencond~fouth MoveEnd
    /// </summary>
    private void MoveOperatorAndShowSelectButton()
    {
        // The end of the second step in levels 2 and 3: input is unlocked and the fill area and
        // number buttons appear for choosing the result.
        m_duringAnimation = false;
        m_IsSelectButton = true;
        m_Fill.SetActive(true);
        m_SelectButton.SetActive(true);

    }
    #endregion
    #region 第5关：选择数
    private void ClickButton()//生成第一题数，判断，删除
    {
        // Hides the choice UI at once, so no second button can be submitted.
        m_Fill.SetActive(false);
        m_SelectButton.SetActive(false);
        // The chosen number appears in outline at the result slot; for example, button text 7
        // shows the outline 7 there.
        m_Result = Instantiate(m_OutLineNumbersIst[m_buttonNameNumberText]);
        m_Result.name = "Result";
        m_Result.transform.parent = m_OperatorGroup.transform;
        m_Result.transform.localPosition = m_ResultGoalDot.transform.position;
        Invoke("MoveBirdSetLineDot", 0.5f);
    }
    #endregion
    #region 画线操作 （sencond~fouth）
    private void MoveBirdSetLineDot()//改变BirdTarget的结束点
    {
        // Setting this flag first makes Update draw lines from every kept bird to its moving end
        // dot.
        m_IsEndSetLine = true;
        // Gathers the end dots at the middle of birds 0..m_buttonNum-1. For example, a total of 7
        // gives x = -4.5 + 3 = -1.5, midway between -4.5 and 1.5.
        m_tempPosition = new Vector3(
           m_TargetGoalDot.transform.position.x + (m_buttonNum - 1) * 1f / 2f,
           m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 0.5f,
           0);
        for (int count = 0; count < m_BirdEndDotIst.Count; count++)
        {
            if (count == m_BirdEndDotIst.Count - 1)
            {
                iTween.MoveTo(m_BirdEndDotIst[count], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f,
                        "easetype", iTween.EaseType.easeOutSine, "oncomplete", "ProduceResultText", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_BirdEndDotIst[count], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f,
                        "easetype", iTween.EaseType.easeOutSine));
            }
        }
    }
    private void ProduceResultText()
    {
        // Index m_buttonSecondNum + 1 equals m_buttonNum, the final bird count after adding or
        // removing.
        m_clickResult = Instantiate(m_NumbersIst[m_buttonSecondNum + 1]);
        // Placed half a unit above the gathering point of the lines.
        m_clickResult.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + (m_buttonNum - 1) * 1f / 2f, m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 1f, 0);
        m_clickResult.GetComponent<SpriteRenderer>().color = Color.black;
        m_clickResult.transform.parent = m_OperatorGroup.transform;
        Invoke("MoveResultText", 0.5f);
    }
    private void MoveResultText()
    {
        // Redraw is switched off before clearing, so the lines are not rebuilt in the next frame.
        m_IsEndSetLine = false;
        ClearLine();
        // Levels 0 and 1 have no result to check, so the number goes straight to the result slot.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            iTween.MoveTo(m_clickResult, iTween.Hash("position",
            new Vector3(m_ResultGoalDot.transform.position.x, m_ResultGoalDot.transform.position.y, 0),
                "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutSine,
                "oncomplete", "ResultMoveAfter", "oncompletetarget", gameObject));
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            // Levels 2 and 3 stop the number 0.7 below the chosen outline before JudgeResultText
            // compares the two.
            iTween.MoveTo(m_clickResult, iTween.Hash("position",
           new Vector3(m_Result.transform.position.x, m_Result.transform.position.y - 0.7f, 0),
               "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutSine,
               "oncomplete", "JudgeResultText", "oncompletetarget", gameObject));
        }
    }
    private void JudgeResultText()
    {
        // For example, choosing button 7 when 7 birds remain is correct.
        m_currentTestIsCorrect = m_buttonNameNumberText == m_buttonSecondNum + 1;
       
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickResult, iTween.Hash("position", m_Result.transform.position,
                    "time", 1, "delay", 0, "easetype", iTween.EaseType.easeInSine,
                    "oncomplete", "ResultMoveAfter", "oncompletetarget", gameObject));
        }
        else
        {
            m_clickResult.GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_clickResult, iTween.Hash("position", new Vector3
            (m_clickResult.transform.position.x, m_GreenGround.GetComponent<Renderer>().bounds.max.y + m_clickResult.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0),
                "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInSine,
                "oncomplete", "Finishr", "oncompletetarget", gameObject));
        }
    }
    /// <summary>
    /// Hides the chosen outline if one exists (levels 2 and 3 only), turns the equals sign and
    /// result green, then ends the question after half a second.
    /// </summary>
    private void ResultMoveAfter()
    {
        if (m_Result != null)
        {
            m_Result.SetActive(false);
        }

        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            m_EqualSign.transform.Find("Equal").GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            // In levels 2 and 3 the unknown equals sign is swapped for the normal one before it
            // turns green.
            m_EqualSign.transform.Find("Equal").GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
            m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
            m_EqualSign.transform.Find("UnknownEqual").gameObject.SetActive(false);
        }

        
        m_clickResult.GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
       

        Invoke("Finishr", 0.5f);
    }
    #endregion
    #region 小鸟过渡和信号柱
    /// <summary>
    /// Common end of both the success and failure chains; the player is shown in both cases.
    /// </summary>
    private void Finishr()//小鸟启程|成功动作
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress is the fraction of questions solved; for example, 3 of 7 gives about 0.43,
            // and the seventh success gives 1.
            float playerPercent = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(playerPercent);
        }
        else
        {
            UpdatePlayerOnSuccess();
            // The beacon is shown before FailedEffect positions it.
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// Places the beacon 0.3 units left of the result slot's x when m_IsEndNumber is set, otherwise
    /// at x -0.3, always at y 0.
    /// </summary>
    private void FailedEffect()
    {
        if (m_IsEndNumber)
        {
            p_beaconMiddle.transform.position = new Vector3(m_ResultGoalDot.transform.position.x - 0.3f, 0, 0);
        }
        else
        {
            p_beaconMiddle.transform.position = new Vector3(-0.3f, 0, 0);
        }
        
    }
    #endregion

    #region 重做
    /// <summary>
    /// Destroying the two groups also removes every bird, number, sign, equals object and fill
    /// under them. The lists are cleared so that they hold no destroyed objects and AgainClickBird
    /// starts from empty dot lists.
    /// </summary>
    private void ClearALLTarget()
    {
        if (m_BirdTargetGroup != null)
        {
            Destroy(m_BirdTargetGroup);
        }

        if (m_OperatorGroup != null)
        {
            Destroy(m_OperatorGroup);
        }

        if (m_SelectButton != null)
        {
            Destroy(m_SelectButton);
        }

        if (m_NumPanel != null)
        {
            Destroy(m_NumPanel);
        }

        m_selectButtonChildIst.Clear();
        m_AddStartDotIst.Clear();
        m_AddEndDotIst.Clear();
        m_BirdTargetIst.Clear();
        m_BirdStartDotIst.Clear();
        m_BirdEndDotIst.Clear();
    }
    #endregion
    #endregion

    protected override void NewTest()
    {
        // Old objects are removed before the flags are reset and BuildSectionUI creates new ones.
        ClearALLTarget();
        
        m_duringAnimation = false;
        m_IsSelectButton = false;
        #region  Parameter
        m_buttonFristNum = 0; //原数
        m_buttonSecondNum = 0; //选择数
        m_buttonNum = 0; //总鸟数
        m_clickState = false;
        m_IsRefurbish = false;

        m_IsSubEndSetLine = false;//画线到添加数处
        m_IsAddEndSetLine = false;
        m_IsEndSetLine = false;//回线
        m_IsEndNumber = false;

        m_IsSelectButtonClick = null;//选择按键情况
        m_IsAddClick = false;
        #endregion

        // Rebuilds for the current m_currentTest, so a question that was not solved is shown again
        // with the same numbers.
        BuildSectionUI(); 
    }

    #endregion

    #endregion
    #endregion
}
