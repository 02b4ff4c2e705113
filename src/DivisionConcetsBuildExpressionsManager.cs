/*
 * Runs one arithmetic-expression exercise with seven problems. The player builds each equation by
 * selecting items in a 30-item row and blocks beneath it, and sometimes types the result on a
 * digit pad. Start loads the prefabs, sets up the background and generates every problem in
 * advance. BuildSectionUI then builds the play area for m_currentTest, and NewTest clears it and
 * builds it again. All input goes through MouseActions. On tablets, touching an object only
 * previews a choice and the confirm button commits it; on other devices a mouse press commits at
 * once. Each commit starts a chain of iTween oncomplete callbacks and Invoke timers that moves
 * numbers into the equation slots, checks them against the generated problem, drops the chosen
 * items into a box, shows the result and ends in Finish. Shared flags such as m_duringAnimation,
 * m_StartClickState and m_IsSelectButton decide which objects respond at each stage.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Inherits the section lifecycle from SectionManager and overrides LoadAssetBundle,
/// InitGameVariables, BuildSectionUI, NewTest and MouseActions. Everything else runs from Start,
/// from Update, or as a callback of an iTween or Invoke chain, so a method's caller is often a
/// string name in an earlier method rather than a direct call.
/// </summary>
public class DivisionConcetsBuildExpressionsManager : SectionManager
{
    #region 参数定义
    /// <summary>
    /// The last object that sent a mouse event, except the confirm button. The handlers parse its
    /// name as an item, block or strip index, and use its parent's name to tell which kind of
    /// object was hit.
    /// </summary>
    GameObject m_buttonName;                          //按钮名字
    /// <summary>
    /// Zero-based index of the last item in the chosen first group, so the group holds
    /// m_buttonFristNum + 1 items. A value of 9 means ten items. Most counts in this class are
    /// therefore written as m_buttonFristNum + 1.
    /// </summary>
    int m_buttonFristNum;                             //按钮指定的第一个数据
    /// <summary>
    /// Its meaning depends on the operation. For adding it is the index of the last added item. For
    /// subtracting it is one less than the touched item's index. For multiplying it is the
    /// zero-based index of the chosen block, and for dividing it is the number of parts.
    /// </summary>
    int m_buttonSecondNum;                            //按钮指定的第二个数据                         
    /// <summary>
    /// The value the box shows as the result, worked out from the player's selection rather than
    /// taken from the generated answer. For example, ten items and block index 2 give (9 + 1) * (2
    /// + 1) = 30.
    /// </summary>
    int m_ResultbuttonNum;                            //按钮指定的结果数据
    /// <summary>
    /// The number typed on the digit pad: tens * 10 + ones for two-digit answers, or the single
    /// digit otherwise. JudgeResultText compares it with m_ResultbuttonNum.
    /// </summary>
    int m_buttonNumber;                               //按钮指定的数据
    int m_buttonOneNumber;                            //按钮指定的个位数据
    int m_buttonTenNumber;                            //按钮指定的十位数据
    /// <summary>
    /// Number of problems per round. It sets the length of every generated array and is the
    /// denominator of the progress ratio that Finish reports.
    /// </summary>
    int m_maxTest = 7;
    /// <summary>
    /// Copied from GameController in InitGameVariables. It chooses the allowed operators in
    /// InitBaseData and the level type of every problem.
    /// </summary>
    int m_currentLevel;
    /// <summary>
    /// Index of the problem being played. Only Finish advances it, and only after a correct answer;
    /// a redo or a failure builds the same problem again.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// The pad button or backspace pressed on a tablet. Exit clears it, so a release counts only if
    /// the finger is still on the object where the press started.
    /// </summary>
    GameObject m_IsClickButton;                       //按下的选择按钮
    /// <summary>
    /// Result of the latest check. Finish reads it. In level type 0 nothing checks again after the
    /// second operand, so the value set at that point decides the outcome.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set at the start of each animation chain. While it is true MouseActions drops every event,
    /// including redo.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// False while the first group is being chosen. MoveFristText sets it, after which item events
    /// mean add or subtract and the blocks and division strips begin to respond.
    /// </summary>
    bool m_StartClickState;                           //进入计算区
    /// <summary>
    /// True once the digit pad has finished sliding in. From then on item, block and strip events
    /// are ignored, and only pad buttons and backspace respond.
    /// </summary>
    bool m_IsSelectButton;                            //播放选择按钮动画
    bool m_IsMarkADD;
    bool m_IsMarkSub;
    bool m_IsMarkMUL;
    bool m_IsMarkDiv;
    /// <summary>
    /// For two-digit answers: false while the tens digit is being chosen, true once ButtonClick has
    /// recorded the tens digit and is waiting for the ones digit.
    /// </summary>
    bool m_IsStartOneNum;                             //计算个位数
    bool m_IsStartTenNum;                             //计算十位数
    bool m_IsAddClick;                                //区分加减操作
    /// <summary>
    /// Stored first operand for each problem. For a division problem this is the dividend, the
    /// product of the two random values, not the first value drawn.
    /// </summary>
    int[] m_FristNumbers;
    int[] m_SecondNumbers;
    /// <summary>
    /// An index into m_OperatorTypeIst, not an OperatorType value. Always look the type up through
    /// that list, as in m_OperatorTypeIst[m_Operators[i]].
    /// </summary>
    int[] m_Operators;
    /// <summary>
    /// 0 means the equal sign is shown and the result is revealed automatically. 1 means the
    /// unequal sign is shown and the player must type the result on the digit pad.
    /// </summary>
    int[] m_LevelType;
    /// <summary>
    /// The correct answer of each generated problem. A value of 10 or more makes InitSelectButton
    /// and InitFill build the two-digit pad and fill box.
    /// </summary>
    int[] m_InitialResult;
    /// <summary>
    /// Scratch values reused by the retry loops in InitGameVariables.
    /// </summary>
    int m_FristNumberTemp;
    int m_secondNumberTemp;

    /// <summary>
    /// Step between neighbouring items when the row is laid out; 0.5 on every level.
    /// </summary>
    float m_TargetDistance;                           //图形实物间距
    float m_TargetSclae;                              //图形实物缩放系数
    /// <summary>
    /// Number of items in the row; 30 on every level. It also caps every generated operand and
    /// result, so every chosen count fits the row.
    /// </summary>
    int m_TargetNumber;                               //图形中实物个数
    float m_TargetBorderX;                            //图形外框长
    float m_TargetBorderY;                            //图形外框宽
    /// <summary>
    /// Half of m_TextSpacing * m_TextFontSize / 100 is 0.55 * 95 / 100 / 2 ≈ 0.26. That is the
    /// offset of the tens and ones digits, and of the pad arrow, from the fill centre.
    /// </summary>
    float m_TextSpacing = 0.55f;                      //文本间距（以50号字体为基准）
    /// <summary>
    /// MoveResultText divides this by m_TextResultFontSize, giving 95 / 50 = 1.9, and scales the
    /// result text by that factor so it matches the equation size.
    /// </summary>
    float m_TextFontSize = 95f;                       //文本大小
    int m_TextResultFontSize = 50;                    //RESULT文本大小
    /// <summary>
    /// Width of one block: first operand * border * scale, for example 6 * 1 * 0.5 = 3. It is also
    /// the bar length per block when multiplying and the width that is split into parts when
    /// dividing.
    /// </summary>
    float m_MulAndDivSizeX;                           //乘除合并图形可以实际占用的空间大小
    /// <summary>
    /// Running total of the widths of the strips InitDivisionCollider has already placed, so each
    /// new strip starts where the previous one ended.
    /// </summary>
    float m_DivColliderOffsetSum;                     //除法碰撞器累加初始值

    /// <summary>
    /// The operation the current hover, touch or click stands for. The confirm button acts on it.
    /// None means the first group is still being chosen.
    /// </summary>
    OperatorType m_CurrentOperatorType = OperatorType.None;

    #region Prefabs预设体
    GameObject m_GroundPrefab;                        //草坪Prefab
    GameObject m_FunctionGotPrefab;                   //点组Prefab
    GameObject m_MulAndDivPrefab;                     //乘除合体
    GameObject m_MulAndDivEnterPrefab;                //乘除选择小窗口
    /// <summary>
    /// Its children are the solid number sprites. InitBackGround copies them into m_NumbersIst in
    /// child order.
    /// </summary>
    GameObject m_NumbersPrefab;                       //数组Prefab
    GameObject m_OperatorPrefab;                      //操作符Prefab
    /// <summary>
    /// Its children are the outline number sprites, copied into m_OutLineNumbersIst in child order.
    /// </summary>
    GameObject m_OutLineNumbersPrefab;                //轮廓数组Prefab
    GameObject m_OutLineOperatorPrefab;               //轮廓操作符Prefab
    GameObject m_NumPanelPrefab;                      //数字框
    GameObject m_OneFillPrefab;                       //个位数输入框
    GameObject m_TenFillPrefab;                       //十位数输入框
    GameObject m_OneSelectButtonPrefab;               //个位数选择按钮
    GameObject m_TenSelectButtonPrefab;               //十位数选择按钮
    GameObject m_BoxPrefab;                           //盒子Prefab
    GameObject m_SugarPrefab;                         //选择框
    GameObject m_SetLineDotPrefab;                    //连线点
    GameObject m_TextMeshPrefab;                      //文字
    GameObject m_SidePrefab;                          //小窗口竖线
    GameObject m_UnEqualPrefab;                       //万能不等于Prefab
    #endregion

    #region 定义GameObject
    GameObject m_TextMesh;                            //文字对象
    GameObject m_Ground;                              //草坪对象
    GameObject m_FunctionGot;                         //点集对象
    GameObject m_MulAndDiv;                           //乘除合体对象
    GameObject m_MulAndDivEnter;                      //乘除选择小窗口
    GameObject m_NumPanel;                            //数字框
    GameObject m_NumPanelText;                        //数字

    GameObject m_Box;                                 //盒子对象
    GameObject m_BoxText;                             //盒子文本
    GameObject m_Sugar;                               //选择框
    GameObject m_SetLineDot;                          //连线点对象
    GameObject m_DivisionCollider;                    //除法可点击碰撞器
    GameObject m_Side;                                //小窗口竖线
    GameObject m_UnEqual;                             //万能不等于


    GameObject m_FristNumber;                         //第一个数
    GameObject m_SecondNumber;                        //第二个数
    GameObject m_EqualSign;                           //等号
    GameObject m_Operator;                            //操作符

    GameObject m_clickFristNumber;                    //点击第一个数
    GameObject m_clickSecondNumber;                   //点击第二个数
    GameObject m_clickOperator;                       //点击操作符
    GameObject m_clickResult;                         //点击结果
    GameObject m_SelectOneText;                       //第一个输入框个位数
    GameObject m_SelectTenText;                       //第一个输入框十位数

    GameObject m_Fill;                                //填充框
    GameObject m_SelectButton;                        //选择按钮
    GameObject m_SelectButtonManager;                 //选择按钮Manager
    /// <summary>
    /// Buttons of the two-digit pad, in child order. While the tens digit is being chosen, only the
    /// first four are opaque and clickable.
    /// </summary>
    List<Transform> m_SelectButtonChildIst = new List<Transform>();      //选择按钮Manager子集
    GameObject m_ButtonText;                          //当前输入框文本
    GameObject m_ButtonArrows;                        //当前输入框箭头
    GameObject m_ButtonBackspace;                     //退格按钮
    GameObject m_TenFillLift;                         //两位数十位数输入框
    GameObject m_TenFillRight;                        //两位数个位数输入框

    GameObject m_OperatorGroup;                       //操作群组
    GameObject m_SugarGroup;                          //选择框群组
    GameObject m_MulAndDivGroup;                      //乘除合体群组

    GameObject m_FristNumGoalDot;                     //第一个数位置
    GameObject m_SecondNumGoalDot;                    //第二个数位置
    GameObject m_OperatorGoalDot;                     //操作符位置
    GameObject m_EqualSignGoalDot;                    //等号位置
    GameObject m_ResultGoalDot;                       //结果位置

    GameObject m_TargetGoalDot;                       //图形实物位置
    GameObject m_MulAndDivGoalDot;                    //乘除合体位置
    GameObject m_NumPanelGoalDot;                     //数字框位置

    GameObject m_BoxGoalDot;                          //盒子位置

    GameObject m_SelectButtonGoalDot;                 //选择按钮位置
    GameObject m_FillGoalDot;                         //输入框位置
    #endregion

    #region 定义List列表
    /// <summary>
    /// The 30 items, named "0" to "29" and ordered left to right. Handlers index this list with the
    /// parsed name.
    /// </summary>
    List<GameObject> m_SelectTargetIst = new List<GameObject>();              //图形实物列表
    /// <summary>
    /// The blocks below the items, named by index. Block 0 also carries the division strips, the
    /// side lines, the pole and the division dots.
    /// </summary>
    List<GameObject> m_MulSelectTargetIst = new List<GameObject>();           //乘除合体列表
    /// <summary>
    /// Side lines of block 0. When the block is split into k parts, entries 1 to k - 1 are shown as
    /// the boundaries.
    /// </summary>
    List<GameObject> m_DivisionSideIst = new List<GameObject>();              //除法中小窗口形式列表
    /// <summary>
    /// Line end points over the centres of the parts, created by ProduceSetDot_Div for the chosen
    /// part count.
    /// </summary>
    List<GameObject> m_DivisionSetDotIst = new List<GameObject>();            //除法中连线点列表
    /// <summary>
    /// Items that will be dropped into the box. AgeinMoveTarget and HideTarget look them up by
    /// their index in this list.
    /// </summary>
    List<GameObject> m_SelectRightIst = new List<GameObject>();               //正确选择列表
    /// <summary>
    /// Start and end dots paired by index. While m_IsStartSetLine is set, Update draws one line per
    /// pair, so moving an end dot stretches its line.
    /// </summary>
    List<GameObject> m_TargetInitialStartDotIst = new List<GameObject>();     //图形实物被选中的初始绘线点
    List<GameObject> m_TargetInitialEndDotIst = new List<GameObject>();       //图形实物点击的绘线点
    /// <summary>
    /// Filled with the dots of every item bound for the box. Only SecondMoveAfter uses the end
    /// dots, moving each back to its local origin.
    /// </summary>
    List<GameObject> m_TargetFinishStartDotIst = new List<GameObject>();      //图形实物（转移后）被选中的初始绘线点
    List<GameObject> m_TargetFinishEndDotIst = new List<GameObject>();        //图形实物（转移后）点击的绘线点
    /// <summary>
    /// Outline number sprites taken in child order from the outline prefab, so entry n is the
    /// outline drawn for the value n.
    /// </summary>
    List<GameObject> m_OutLineNumbersIst = new List<GameObject>();            //FristNumber和SecondNumber的集合
    /// <summary>
    /// Solid number sprites, also indexed by value. Used for the counts the player produces.
    /// </summary>
    List<GameObject> m_NumbersIst = new List<GameObject>();                   //点击数字的集合
    /// <summary>
    /// Operator types the level may generate, stored as ints. InitBaseData only appends to it and
    /// nothing here clears it.
    /// </summary>
    List<int> m_OperatorTypeIst = new List<int>();                            //操作符类型数组
    #endregion

    #region 定义Vectornot定义的变量_连线_交点
    VectorLine m_line;
    List<VectorLine> m_listLines = new List<VectorLine>();
    /// <summary>
    /// A two-point buffer reused for every line. SetLine overwrites both points and creates a new
    /// VectorLine from them.
    /// </summary>
    List<Vector2> m_linePos = new List<Vector2> { Vector2.zero, Vector2.zero };
    Vector3 m_tempPosition;
    Color32 m_SetLineColor = new Color32(60, 120, 210, 255);
    /// <summary>
    /// While true, Update redraws every pair in the initial dot lists each frame, so the lines
    /// follow the end dots as iTween moves them.
    /// </summary>
    bool m_IsStartSetLine;                                                   //开始绘制连线
    bool m_IsEndSetLine;                                                     //结束绘制连线
    #endregion

    #region 定义字体颜色
    /// <summary>
    /// Black for neutral text, green for accepted values, red for rejected ones.
    /// </summary>
    Color32 m_TextInitColor = new Color32(0, 0, 0, 255);
    Color32 m_TextRightColor = new Color32(0, 153, 0, 255);
    Color32 m_TextErrorColor = new Color32(255, 81, 81, 255);
    #endregion

    #region 定义背景变量
    GameObject m_BackGroundPrefab;
    GameObject m_BackGround;
    GameObject m_BackGroundTop;
    #endregion
    #endregion

    #region Start() Update() 核心方法执行函数
    /// <summary>
    /// Order matters here. Prefabs must be loaded before fonts are set on them and before the
    /// background and number lists are built. m_currentTest must be 0, and the problems generated,
    /// before BuildSectionUI reads them.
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
    /// Nothing is drawn while the section is blocked. Each SetLine call destroys all earlier lines,
    /// so if both flags were set, the second call would replace the lines drawn by the first.
    /// </summary>
    void Update()
    {
        if (p_blocked)
            return;
        if (m_IsStartSetLine)
        {
            SetLine(m_TargetInitialStartDotIst, m_TargetInitialEndDotIst, 0, 0);
        }
        if (m_IsEndSetLine)
        {
            SetLine(m_TargetFinishStartDotIst, m_TargetFinishEndDotIst, 0, 0);
        }
    }
    #endregion

    #region 初始化读取预设体功能
    /// <summary>
    /// Loads every prefab by name from p_assetBundle. All later Instantiate calls and the font
    /// setup depend on these fields.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_Ground");
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_FunctionGot");
        m_MulAndDivPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_MulAndDiv");
        m_MulAndDivEnterPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_MulAndDivEnter");
        m_NumbersPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_Numbers");
        m_OperatorPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_Operator");
        m_OutLineNumbersPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_OutLineNumbers");
        m_OutLineOperatorPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_OutLineOperator");
        m_NumPanelPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_NumPanel");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_TextMesh");
        m_OneFillPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_OneFill");
        m_TenFillPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_TenFill");
        m_OneSelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_OneSelectButton");
        m_TenSelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_TenSelectButton");
        m_BoxPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_Box");
        m_SetLineDotPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_SetLineDot");
        m_SugarPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_Sugar");
        m_SidePrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_Side");
        m_UnEqualPrefab = p_assetBundle.LoadAsset<GameObject>("DivisionConcetsBuildExpressionsManager_UnEqual");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_030905");
    }

    /// <summary>
    /// Sets the Chinese font and its material on the text prefabs themselves, so every instance
    /// created later inherits them.
    /// </summary>
    void InitAllfont()
    {
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_NumPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    #endregion

    #region  初始化背景和位置
    /// <summary>
    /// Reuses the scene object named Background and copies the prefab's sprite onto it at order 0.
    /// If the prefab has a Top child, that sprite becomes a separate overlay drawn at order 90,
    /// above the play area.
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
            // Places the overlay so its top edge sits at 6 in the background's local space; 6 is
            // the half-height this section uses for the camera.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
    }

    /// <summary>
    /// Also pins the status bar to the top edge and the ground to the bottom edge. It fills both
    /// number lists once; they are never cleared, so each value keeps its sprite for the whole
    /// section.
    /// </summary>
    void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);
        float cameraHalfHeight = 6;
        p_statusBar.transform.position = new Vector3(0.0f, cameraHalfHeight - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);
        // Child order of the outline prefab decides which value each entry stands for.
        foreach (Transform numbers in m_OutLineNumbersPrefab.transform)
        {
            m_OutLineNumbersIst.Add(numbers.gameObject);
        }
        foreach (Transform numbers in m_NumbersPrefab.transform)
        {
            m_NumbersIst.Add(numbers.gameObject);
        }
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "GreenGround";
        m_Ground.transform.localScale = Vector3.one;
        // The ground's bottom edge lands at y = -6.
        m_Ground.transform.position = new Vector3(0, -cameraHalfHeight + m_Ground.GetComponent<Renderer>().bounds.extents.y, 0);
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGotPrefab";
        // The anchor object sits at the origin, so its children's local positions set in
        // InitPritAndAllDot are also world positions.
        m_FunctionGot.transform.position = Vector3.zero;
    }
    #endregion

    #region 初始化游戏常规参数设置
    /// <summary>
    /// Sets item spacing, item scale and row length for the level, and appends the operators the
    /// level may generate. Every level uses 0.5, 0.5 and 30. A level outside 0 to 3 only logs a
    /// message and leaves the list as it was.
    /// </summary>
    void InitBaseData()
    {
        m_TargetBorderX = 1;
        m_TargetBorderY = 1;
        if (m_currentLevel == 0)
        {
            m_TargetDistance = 0.5f;
            m_TargetSclae = 0.5f;
            m_TargetNumber = 30;
            // The literal 3 equals OperatorType.Div, so level 0 generates only division.
            m_OperatorTypeIst.Add(3);
        }
        else if (m_currentLevel == 1)
        {
            m_TargetDistance = 0.5f;
            m_TargetSclae = 0.5f;
            m_TargetNumber = 30;
            m_OperatorTypeIst.Add((int)OperatorType.Sub);
            m_OperatorTypeIst.Add((int)OperatorType.Div);
        }
        else if (m_currentLevel == 2)
        {
            m_TargetDistance = 0.5f;
            m_TargetSclae = 0.5f;
            m_TargetNumber = 30;
            m_OperatorTypeIst.Add((int)OperatorType.Div);
        }
        else if (m_currentLevel == 3)
        {
            m_TargetDistance = 0.5f;
            m_TargetSclae = 0.5f;
            m_TargetNumber = 30;
            m_OperatorTypeIst.Add((int)OperatorType.Sub);
            m_OperatorTypeIst.Add((int)OperatorType.Div);
        }
        else
        {
            Debug.Log("超出关卡设定");
        }
    }

    /// <summary>
    /// Generates all m_maxTest problems up front. For each one it picks an operator, draws a first
    /// operand that differs from the previous problem's stored first operand, then redraws the
    /// second operand until the result fits the 30-item row. Levels 0 and 1 get level type 0;
    /// levels 2 and 3 get level type 1.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        InitBaseData();

        m_FristNumbers = new int[m_maxTest];
        m_SecondNumbers = new int[m_maxTest];
        m_Operators = new int[m_maxTest];
        m_LevelType = new int[m_maxTest];
        m_InitialResult = new int[m_maxTest];

        bool _IsStart = false;
        bool _IsStartTwo = false;

        for (int index = 0; index < m_maxTest; index++)
        {
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                m_LevelType[index] = 0;
            }
            else if (m_currentLevel == 2 || m_currentLevel == 3)
            {
                m_LevelType[index] = 1;
            }
            else
            {
                Debug.Log("超出关卡设定");
            }

            // Random.Range with int bounds excludes the upper bound, so this picks 0 to Count - 1.
            m_Operators[index] = Random.Range(0, m_OperatorTypeIst.Count);

            _IsStart = true;
            // Draws again until the value differs from the previous problem's stored first
            // operand. For a division problem that stored value is the dividend.
            while (_IsStart)
            {
                if (m_OperatorTypeIst[m_Operators[index]] == (int)OperatorType.Add)
                {
                    // Add draws 1 to 29.
                    m_FristNumberTemp = Random.Range(1, m_TargetNumber);
                }
                else if (m_OperatorTypeIst[m_Operators[index]] == (int)OperatorType.Sub)
                {
                    // Subtract draws 2 to 29, so a positive difference with a second operand of at
                    // least 1 is always possible.
                    m_FristNumberTemp = Random.Range(2, m_TargetNumber);
                }
                else if (m_OperatorTypeIst[m_Operators[index]] == (int)OperatorType.Mul)
                {
                    // Multiply draws 2 to 15, because 15 * 2 = 30 is the largest product that
                    // still fits the row.
                    m_FristNumberTemp = Random.Range(2, m_TargetNumber / 2 + 1);
                }
                else if (m_OperatorTypeIst[m_Operators[index]] == (int)OperatorType.Div)
                {
                    // Divide draws 2 to 14. This value becomes the quotient.
                    m_FristNumberTemp = Random.Range(2, m_TargetNumber / 2);
                }
                if (index == 0)
                {
                    m_FristNumbers[index] = m_FristNumberTemp;
                    _IsStart = false;
                }
                else
                {
                    if (m_FristNumbers[index - 1] != m_FristNumberTemp)
                    {
                        m_FristNumbers[index] = m_FristNumberTemp;
                        _IsStart = false;
                    }
                }
            }

            if (m_OperatorTypeIst[m_Operators[index]] == (int)OperatorType.Add)
            {
                _IsStartTwo = true;
                // Retries until the sum is at most 30. For example, 18 + 12 is accepted and 18 +
                // 13 is not.
                while (_IsStartTwo)
                {
                    m_secondNumberTemp = Random.Range(1, m_TargetNumber);
                    if (m_FristNumbers[index] + m_secondNumberTemp <= m_TargetNumber)
                    {
                        m_SecondNumbers[index] = m_secondNumberTemp;
                        m_InitialResult[index] = m_FristNumbers[index] + m_SecondNumbers[index];
                        _IsStartTwo = false;
                    }
                }
            }
            else if (m_OperatorTypeIst[m_Operators[index]] == (int)OperatorType.Sub)
            {
                _IsStartTwo = true;
                // Retries until the difference is positive, so the second operand is always
                // smaller than the first.
                while (_IsStartTwo)
                {
                    m_secondNumberTemp = Random.Range(1, m_TargetNumber);
                    if (m_FristNumbers[index] - m_secondNumberTemp > 0)
                    {
                        m_SecondNumbers[index] = m_secondNumberTemp;
                        m_InitialResult[index] = m_FristNumbers[index] - m_SecondNumbers[index];
                        _IsStartTwo = false;
                    }
                }
            }
            else if (m_OperatorTypeIst[m_Operators[index]] == (int)OperatorType.Mul)
            {
                _IsStartTwo = true;
                // Second factor 2 to 9, accepted when the product is at most 30.
                while (_IsStartTwo)
                {
                    m_secondNumberTemp = Random.Range(2, 10);
                    if (m_FristNumbers[index] * m_secondNumberTemp <= m_TargetNumber)
                    {
                        m_SecondNumbers[index] = m_secondNumberTemp;
                        m_InitialResult[index] = m_FristNumbers[index] * m_SecondNumbers[index];
                        _IsStartTwo = false;
                    }
                }
            }
            else if (m_OperatorTypeIst[m_Operators[index]] == (int)OperatorType.Div)
            {
                _IsStartTwo = true;
                // Divisor 2 to 9, accepted when the product is above 10 and below 30. For example,
                // 4 and 5 give dividend 20, divisor 5 and answer 4. Every first value from 2 to 14
                // has a divisor that passes, so the loop ends.
                while (_IsStartTwo)
                {
                    m_secondNumberTemp = Random.Range(2, 10);
                    if (m_FristNumbers[index] * m_secondNumberTemp < m_TargetNumber && m_FristNumbers[index] * m_secondNumberTemp > 10)
                    {
                        m_SecondNumbers[index] = m_secondNumberTemp;
                        // The first value is saved as the answer before it is replaced by the
                        // product, so these two lines must stay in this order.
                        m_InitialResult[index] = m_FristNumbers[index];
                        m_FristNumbers[index] = m_FristNumbers[index] * m_SecondNumbers[index];
                        _IsStartTwo = false;
                    }
                }
            }
        }
    }
    #endregion

    #region 初始化游戏操作区域参数
    /// <summary>
    /// Finds the layout anchors under the FunctionGot object on the first problem and caches them,
    /// then places them for the current problem. The equation slots sit 0.95 apart at y = 4, in the
    /// order first operand, operator, second operand, equal sign, result.
    /// </summary>
    void InitPritAndAllDot()
    {
        if (m_currentTest == 0)
        {
            m_FristNumGoalDot = m_FunctionGot.transform.Find("FristNumGoalDot").gameObject;
            m_SecondNumGoalDot = m_FunctionGot.transform.Find("SecondNumGoalDot").gameObject;
            m_OperatorGoalDot = m_FunctionGot.transform.Find("OperatorGoalDot").gameObject;
            m_EqualSignGoalDot = m_FunctionGot.transform.Find("EqualSignGoalDot").gameObject;
            m_ResultGoalDot = m_FunctionGot.transform.Find("ResultGoalDot").gameObject;

            m_TargetGoalDot = m_FunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_MulAndDivGoalDot = m_FunctionGot.transform.Find("MulAndDivGoalDot").gameObject;
            m_NumPanelGoalDot = m_FunctionGot.transform.Find("NumPanelGoalDot").gameObject;
            
            m_BoxGoalDot = m_FunctionGot.transform.Find("BoxGoalDot").gameObject;

            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_FillGoalDot = m_FunctionGot.transform.Find("FillGoalDot").gameObject;
        }
        m_FristNumGoalDot.transform.localPosition = new Vector3(-0.95f, 4, 0);
        m_OperatorGoalDot.transform.localPosition = new Vector3(0, 4, 0);
        m_SecondNumGoalDot.transform.localPosition = new Vector3(0.95f, 4, 0);
        m_EqualSignGoalDot.transform.localPosition = new Vector3(1.9f, 4, 0);
        m_ResultGoalDot.transform.localPosition = new Vector3(2.85f, 4, 0);

        // Centres the 30-item row: -(30 / 2 * 1 - 0.5) * 0.5 = -7.25, and 29 steps of 0.5 end at
        // 7.25.
        m_TargetGoalDot.transform.localPosition = new Vector3(-(m_TargetNumber / 2f * m_TargetBorderX - m_TargetBorderX / 2f) * m_TargetSclae, 0, 0);
        // Block row anchor: the row's left edge, -7.5, plus half a block. With first operand 6
        // this is -7.5 + 1.5 = -6. It sits 0.7 below the bottom edge of the items.
        m_MulAndDivGoalDot.transform.localPosition = new Vector3(-m_TargetNumber / 2f * m_TargetBorderX * m_TargetSclae + m_FristNumbers[m_currentTest] * m_TargetBorderX * m_TargetSclae / 2, m_TargetGoalDot.transform.position.y - m_TargetBorderY / 2 * m_TargetSclae - 0.7f, 0);
        // The count panel sits 0.1 above the top edge of the first item.
        m_NumPanelGoalDot.transform.localPosition = new Vector3(m_TargetGoalDot.transform.position.x, m_TargetGoalDot.transform.position.y + m_TargetBorderY / 2 * m_TargetSclae + 0.1f, 0);
 
        m_BoxGoalDot.transform.localPosition = new Vector3(0, -3.5f, 0);

        // The digit pad sits 1.5 below the result slot; the fill box sits on the result slot
        // itself.
        m_SelectButtonGoalDot.transform.localPosition = new Vector3(2.85f, 2.5f, 0);
        m_FillGoalDot.transform.localPosition = new Vector3(2.85f, 4, 0);
    }

    /// <summary>
    /// Builds the play area for m_currentTest. Start calls it, and NewTest calls it after
    /// ClearALLTarget. The anchors are placed first because every builder reads them, and InitGroup
    /// runs before the builders that parent objects to the groups.
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.gameObject.SetActive(false);
        p_player.transform.localScale = new Vector3(1, 1, 1);
        // Parks the hidden player on the ground at x = -8. Finish shows it.
        p_player.transform.position = new Vector3(-8, m_Ground.GetComponent<Renderer>().bounds.max.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.1f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        InitPritAndAllDot();
        InitGroup();
        InitBox();
        InitSugar();
        InitMulAndDiv();
        // Blocks start with their body, bottom bar and pole hidden. Hover and selection turn them
        // on.
        for (int index = 0; index < m_MulSelectTargetIst.Count; index++)
        {
            m_MulSelectTargetIst[index].transform.Find("Idle").gameObject.SetActive(false);
            m_MulSelectTargetIst[index].transform.Find("Buttom").gameObject.SetActive(false);
            m_MulSelectTargetIst[index].transform.Find("Pole").gameObject.SetActive(false);
        }
        InitPanel();
        InitOperator();
        // Only level type 1 needs the digit pad and the fill box.
        if (m_LevelType[m_currentTest] == 1)
        {
            InitSelectButton();
            InitFill();
        }
    }
    #endregion

    #region 初始化游戏挂件位置
    /// <summary>
    /// Creates fresh parents for the equation, the items and the blocks. ClearALLTarget destroys
    /// these parents, and Unity destroys their children with them.
    /// </summary>
    void InitGroup()
    {
        m_OperatorGroup = new GameObject("OperatorGroup");
        m_OperatorGroup.transform.position = Vector3.zero;

        m_SugarGroup = new GameObject("SugarGroup");
        m_SugarGroup.transform.position = Vector3.zero;

        m_MulAndDivGroup = new GameObject("MulAndDivGroup");
        m_MulAndDivGroup.transform.transform.position = Vector3.zero;
    }

    /// <summary>
    /// The box starts hidden and empty, with its lid hidden and raised to 1.75. CloseBox later
    /// shows the lid and lowers it by 1.
    /// </summary>
    void InitBox()
    {
        m_Box = Instantiate(m_BoxPrefab);
        m_Box.name = "Box";
        m_Box.transform.position = m_BoxGoalDot.transform.position;
        m_Box.SetActive(false);
        m_BoxText = m_Box.transform.Find("Text").gameObject;
        m_BoxText.GetComponent<TextMesh>().text = null;
        m_Box.transform.Find("Head").localPosition = new Vector3(0, 1.75f, 0);
        m_Box.transform.Find("Head").gameObject.SetActive(false);
        m_Box.transform.Find("Rim").gameObject.SetActive(false);
    }

    /// <summary>
    /// Creates m_TargetNumber items named by their index. Each gets a line dot 0.1 above its top
    /// edge and a mouse action component. The row is then laid out from the row anchor. The input
    /// handlers parse the name back into an index.
    /// </summary>
    void InitSugar()
    {
        for (int index = 0; index < m_TargetNumber; index++)
        {
            m_Sugar = Instantiate(m_SugarPrefab);
            m_Sugar.name = index.ToString();
            m_Sugar.transform.parent = m_SugarGroup.transform;
            m_Sugar.transform.localPosition = m_TargetGoalDot.transform.position;
            m_Sugar.transform.localScale = new Vector3(m_TargetSclae, m_TargetSclae, m_TargetSclae);
            InitSetLine(m_Sugar, new Vector3(0, m_TargetBorderY * m_TargetSclae / 2 + 0.1f, 0));
            m_Sugar.AddComponent<OnMouseAction>();
            m_SelectTargetIst.Add(m_Sugar);
        }
        // Item 0 stays at the anchor and each next item is placed 0.5 to the right of the previous
        // one.
        ArrangeTarget(m_SelectTargetIst, m_TargetDistance, 0, ArrangeType.OneRowRandomNumHorizontal);
    }

    /// <summary>
    /// Builds as many blocks as fit the row: 30 / first operand, using integer division. For
    /// example, 30 / 6 gives 5 blocks of width 3, and a dividend of 20 gives 1 block of width 10.
    /// The blocks are laid out edge to edge from the block anchor.
    /// </summary>
    void InitMulAndDiv()
    {
        for (int index = 0; index < m_TargetNumber / m_FristNumbers[m_currentTest]; index++)
        {
            m_MulAndDiv = Instantiate(m_MulAndDivPrefab);
            m_MulAndDiv.name = index.ToString();
            m_MulAndDiv.transform.parent = m_MulAndDivGroup.transform;
            m_MulAndDiv.transform.localPosition = m_MulAndDivGoalDot.transform.position;

            m_MulAndDivSizeX = m_FristNumbers[m_currentTest] * m_TargetBorderX * m_TargetSclae;

            m_MulAndDiv.transform.Find("Idle").localScale = new Vector3(m_MulAndDivSizeX, 1f, 1f);
            // The bottom bar is a quarter item narrower than the block, leaving 0.25 * 0.5 = 0.125
            // between neighbouring bars.
            m_MulAndDiv.transform.Find("Buttom").localScale = new Vector3((m_FristNumbers[m_currentTest] - 0.25f) * m_TargetBorderX * m_TargetSclae, 1f, 1f);

            // Block 0 is split in two. Its right half gets the normal multiplication collider, and
            // its left half holds the division strips, the side lines and the pole.
            if (index == 0 && m_FristNumbers[m_currentTest] != 1)
            {
                InitMultiplicationCollider(m_MulAndDiv, false);
                InitDivSide(m_MulAndDiv.transform.Find("Pole").gameObject, new Vector3(-m_MulAndDivSizeX / 2, 0, 0));
                InitDivisionCollider(m_MulAndDiv.transform.Find("DivisionCollider").gameObject);
            }
            else
            {
                InitMultiplicationCollider(m_MulAndDiv, true);
            }
            // The line dot sits 0.8 above the item height, so lines from blocks begin above the
            // block row.
            InitSetLine(m_MulAndDiv, new Vector3(0, m_TargetBorderY * m_TargetSclae + 0.8f, 0));
            m_MulAndDiv.AddComponent<OnMouseAction>();
            m_MulSelectTargetIst.Add(m_MulAndDiv);
        }
        InitMulAndDivEnter();
        ArrangeTarget(m_MulSelectTargetIst, m_FristNumbers[m_currentTest] * m_TargetBorderX * m_TargetSclae, 0, ArrangeType.OneRowRandomNumHorizontal);
    }

    /// <summary>
    /// Creates one hidden side line per unit of the first operand, all stacked at the block's left
    /// edge. ArrangeSelectSmallMark spreads them out, and the handlers show them once a part count
    /// is chosen.
    /// </summary>
    void InitDivSide(GameObject parent, Vector3 LPos)
    {
        for (int index = 0; index < m_FristNumbers[m_currentTest]; index++)
        {
            m_Side = Instantiate(m_SidePrefab);
            m_Side.name = "Side";
            m_Side.transform.parent = parent.transform;
            m_Side.transform.localPosition = LPos;
            // Each line is 0.2 taller than an item, so it overhangs the block.
            m_Side.transform.localScale = new Vector3(1, m_TargetBorderY * m_TargetSclae + 0.2f, 1);
            m_Side.GetComponent<SpriteRenderer>().enabled = false;
            m_DivisionSideIst.Add(m_Side);
        }
    }

    void ArrangeSelectSmallMark(List<GameObject> Ist, int CurrentNum)
    {
        if (CurrentNum > 0)
        {
            float temp = m_MulAndDivSizeX / CurrentNum;
            ArrangeFixedNumberTarget(Ist, temp, 0, ArrangeType.OneRowRandomNumHorizontal, CurrentNum);
        }
        else
        {
            ArrangeFixedNumberTarget(Ist, 0, 0, ArrangeType.OneRowRandomNumHorizontal, Ist.Count);
        }
    }

    /// <summary>
    /// A full collider spans the whole block. The half collider is half as wide and shifted a
    /// quarter width to the right, so it covers only the right half and leaves the left half to the
    /// division strips.
    /// </summary>
    void InitMultiplicationCollider(GameObject Obj, bool IsFull)
    {
        if (IsFull)
        {
            Obj.AddComponent<BoxCollider2D>();
            Obj.GetComponent<BoxCollider2D>().size = new Vector2(m_MulAndDivSizeX, 1);
            Obj.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0);
        }
        else
        {
            Obj.AddComponent<BoxCollider2D>();
            Obj.GetComponent<BoxCollider2D>().size = new Vector2(m_MulAndDivSizeX / 2, 1);
            Obj.GetComponent<BoxCollider2D>().offset = new Vector2(m_MulAndDivSizeX / 4, 0);
        }
    }

    /// <summary>
    /// Builds one strip for each part count k from 2 to the first operand, working leftwards from
    /// the parent's origin. Strip k spans from -(1/2 - 1/k)·S to -(1/2 - 1/(k+1))·S, which is
    /// between S/(k+1) and S/k counted from -S/2. The last strip takes the remainder. Example with
    /// S = 3 and first operand 6: strips 2 to 5 are 0.5, 0.25, 0.15 and 0.1 wide, and strip 6 takes
    /// the last 0.5, together filling 1.5.
    /// </summary>
    void InitDivisionCollider(GameObject parent)
    {
        m_DivColliderOffsetSum = 0;
        for (int index = 2; index <= m_FristNumbers[m_currentTest]; index++)
        {
            m_DivisionCollider = new GameObject();
            // The name is the part count that the handlers parse when this strip is hit.
            m_DivisionCollider.name = index.ToString();
            m_DivisionCollider.transform.parent = parent.transform;
            m_DivisionCollider.transform.localPosition = Vector3.zero;
            m_DivisionCollider.AddComponent<BoxCollider2D>();
            m_DivisionCollider.AddComponent<OnMouseAction>();

            // The last strip is sized from the remaining half width, so the strips together cover
            // exactly half the block.
            if (index == m_FristNumbers[m_currentTest])
            {
                float temp = m_MulAndDivSizeX / 2 - m_DivColliderOffsetSum;
                m_DivisionCollider.GetComponent<BoxCollider2D>().size = new Vector2(temp, 1);
                m_DivisionCollider.GetComponent<BoxCollider2D>().offset = new Vector2(-(temp / 2 + m_DivColliderOffsetSum), 0);
            }
            else
            {
                float temp = (1f / index - 1f / (index + 1)) * m_MulAndDivSizeX;
                m_DivisionCollider.GetComponent<BoxCollider2D>().size = new Vector2(temp, 1);
                m_DivisionCollider.GetComponent<BoxCollider2D>().offset = new Vector2(-(temp / 2 + m_DivColliderOffsetSum), 0);
                m_DivColliderOffsetSum += temp;
            }
        }
    }

    /// <summary>
    /// Adds a line dot under the parent at the given local offset. Its children "1" and "2" are the
    /// start and end points that AgainClickSetDot pairs into lines.
    /// </summary>
    void InitSetLine(GameObject parent, Vector3 LPos)
    {
        m_SetLineDot = Instantiate(m_SetLineDotPrefab);
        m_SetLineDot.name = "Dot";
        m_SetLineDot.transform.parent = parent.transform;
        m_SetLineDot.transform.localPosition = LPos;
    }

    /// <summary>
    /// The bar starts at the block row's left edge with an x scale of 0. RefurbishMulAndDivEnter
    /// stretches it.
    /// </summary>
    void InitMulAndDivEnter()
    {
        m_MulAndDivEnter = Instantiate(m_MulAndDivEnterPrefab);
        m_MulAndDivEnter.name = "MulAndDivEnter";
        m_MulAndDivEnter.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x - m_MulAndDivSizeX / 2, m_MulAndDivGoalDot.transform.position.y, 0);
        m_MulAndDivEnter.transform.localScale = new Vector3(0, 1, 1);
    }

    /// <summary>
    /// Builds the outline equation. The first operand's outline goes in the centre slot; the second
    /// operand and operator outlines are created hidden; and an equal or unequal sign is created
    /// hidden according to the level type. The operator outline is named Add, Sub, Mul or Div, and
    /// the checks compare that name with the name of the operator the player produced.
    /// </summary>
    void InitOperator()
    {
        // Outline sprite picked by value. For division this shows the dividend.
        m_FristNumber = Instantiate(m_OutLineNumbersIst[m_FristNumbers[m_currentTest]]);
        m_FristNumber.name = "FristNumber";
        m_FristNumber.transform.parent = m_OperatorGroup.transform;
        m_FristNumber.transform.localPosition = m_OperatorGoalDot.transform.position;

        m_SecondNumber = Instantiate(m_OutLineNumbersIst[m_SecondNumbers[m_currentTest]]);
        m_SecondNumber.name = "SecondNumber";
        m_SecondNumber.transform.parent = m_OperatorGroup.transform;
        m_SecondNumber.SetActive(false);

        m_Operator = Instantiate(m_OutLineOperatorPrefab);
        m_Operator.transform.parent = m_OperatorGroup.transform;
        if (m_OperatorTypeIst[m_Operators[m_currentTest]] == (int)OperatorType.Add)
        {
            m_Operator.transform.Find("Add").gameObject.SetActive(true);
            m_Operator.name = "Add";
            m_Operator.transform.localPosition = m_OperatorGoalDot.transform.position;
            m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
        }
        else if (m_OperatorTypeIst[m_Operators[m_currentTest]] == (int)OperatorType.Sub)
        {
            m_Operator.transform.Find("Sub").gameObject.SetActive(true);
            m_Operator.name = "Sub";
            m_Operator.transform.localPosition = m_OperatorGoalDot.transform.position;
            m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
        }
        else if (m_OperatorTypeIst[m_Operators[m_currentTest]] == (int)OperatorType.Mul)
        {
            m_Operator.transform.Find("Mul").gameObject.SetActive(true);
            m_Operator.name = "Mul";
            m_Operator.transform.localPosition = m_OperatorGoalDot.transform.position;
            // For multiplication the second operand goes in the first slot, because the block
            // count moves there while the group size moves to the second slot.
            m_SecondNumber.transform.localPosition = m_FristNumGoalDot.transform.position;
        }
        else if (m_OperatorTypeIst[m_Operators[m_currentTest]] == (int)OperatorType.Div)
        {
            m_Operator.transform.Find("Div").gameObject.SetActive(true);
            m_Operator.name = "Div";
            m_Operator.transform.localPosition = m_OperatorGoalDot.transform.position;
            m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
        }
        m_Operator.SetActive(false);

        if (m_LevelType[m_currentTest] == 0)
        {
            m_EqualSign = Instantiate(m_OperatorPrefab);
            m_EqualSign.name = "EqualSign";
            m_EqualSign.transform.parent = m_OperatorGroup.transform;
            m_EqualSign.transform.localPosition = m_EqualSignGoalDot.transform.position;
            m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
            m_EqualSign.SetActive(false);
        }
        else if (m_LevelType[m_currentTest] == 1)
        {
            m_EqualSign = Instantiate(m_OperatorPrefab);
            m_EqualSign.name = "EqualSign";
            m_EqualSign.transform.parent = m_OperatorGroup.transform;
            m_EqualSign.transform.localPosition = m_EqualSignGoalDot.transform.position;
            m_EqualSign.transform.Find("UnEqual").gameObject.SetActive(true);
            m_EqualSign.SetActive(false);
        }
    }

    /// <summary>
    /// Count panel, hidden until the first group is hovered or touched.
    /// </summary>
    void InitPanel()
    {
        m_NumPanel = Instantiate(m_NumPanelPrefab);
        m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
        m_NumPanelText = m_NumPanel.transform.Find("Text").gameObject;
        m_NumPanel.SetActive(false);
    }

    /// <summary>
    /// Builds the digit pad for the generated answer: the two-digit pad when the answer is 10 or
    /// more, the one-digit pad otherwise. The pad stays hidden until
    /// MoveOperatorAndShowSelectButton.
    /// </summary>
    void InitSelectButton()
    {
        if (m_InitialResult[m_currentTest] >= 10)
        {
            m_SelectButton = Instantiate(m_TenSelectButtonPrefab);
            m_SelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
            m_SelectButton.name = "SelectButton";
            m_SelectButtonManager = m_SelectButton.transform.Find("ButtonManager").gameObject;
            // Every button starts half transparent and is stored in child order.
            foreach (Transform Obj in m_SelectButtonManager.transform)
            {
                iTween.ColorTo(Obj.gameObject, iTween.Hash("a", 0.5f, "time", 0));
                Obj.transform.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
                m_SelectButtonChildIst.Add(Obj);
            }
            // Only the first four children become opaque and clickable for the tens digit. A
            // collider and a mouse component are added only where missing.
            for (int index = 0; index < 4; index++)
            {
                iTween.ColorTo(m_SelectButtonChildIst[index].gameObject, iTween.Hash("a", 1, "time", 0));
                if (m_SelectButtonChildIst[index].GetComponent<BoxCollider2D>() == null)
                {
                    m_SelectButtonChildIst[index].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
                }
                if (m_SelectButtonChildIst[index].GetComponent<OnMouseAction>() == null)
                {
                    m_SelectButtonChildIst[index].gameObject.AddComponent<OnMouseAction>();
                }
            }
            m_ButtonText = m_SelectButton.transform.Find("UnitText").gameObject;
            m_ButtonArrows = m_SelectButton.transform.Find("Arrows").gameObject;
            m_ButtonBackspace = m_SelectButton.transform.Find("Backspace").gameObject;
            m_ButtonBackspace.AddComponent<OnMouseAction>();
            m_ButtonText.GetComponent<TextMesh>().text = "十位";
            // Moves the arrow about 0.26 left of centre, over the tens box.
            m_ButtonArrows.transform.localPosition = new Vector3(-m_TextSpacing * m_TextFontSize / 100 / 2, 0.75f, 0);
            m_ButtonBackspace.SetActive(false);
        }
        else
        {
            m_SelectButton = Instantiate(m_OneSelectButtonPrefab);
            m_SelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
            m_SelectButton.name = "SelectButton";
            m_ButtonArrows = m_SelectButton.transform.Find("Arrows").gameObject;
            // On the one-digit pad every button is clickable from the start.
            foreach (Transform Obj in m_SelectButton.transform.Find("ButtonManager"))
            {
                Obj.gameObject.AddComponent<OnMouseAction>();
                Obj.transform.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
            }
        }
        m_SelectButton.SetActive(false);
    }

    /// <summary>
    /// The two-digit fill shows the left box; the right box's Show child stays hidden until a tens
    /// digit is entered.
    /// </summary>
    void InitFill()
    {
        if (m_InitialResult[m_currentTest] >= 10)
        {
            m_Fill = Instantiate(m_TenFillPrefab);
            m_Fill.transform.position = m_FillGoalDot.transform.position;
            m_Fill.name = "Fill";
            m_TenFillLift = m_Fill.transform.Find("LiftFill").gameObject;
            m_TenFillRight = m_Fill.transform.Find("RightFill").gameObject;
            m_TenFillLift.SetActive(true);
            m_TenFillRight.SetActive(true);
            m_TenFillRight.transform.Find("Show").gameObject.SetActive(false);
        }
        else
        {
            m_Fill = Instantiate(m_OneFillPrefab);
            m_Fill.transform.position = m_FillGoalDot.transform.position;
            m_Fill.name = "Fill";
        }
        m_Fill.SetActive(false);
    }
    #endregion

    #region 核心功能操作函数

    #region 游戏组装阵列函数
    /// <summary>
    /// Chains positions along one axis for the first FixedNum entries. Entry 0 stays where it is,
    /// and each next entry is placed one step from the previous one. FixedNum must not exceed the
    /// list length. The multi-row arrange types do nothing here.
    /// </summary>
    void ArrangeFixedNumberTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int FixedNum)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int index = 1; index < FixedNum; index++)
                    {
                        Ist[index].transform.position = Ist[index - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    for (int index = 1; index < FixedNum; index++)
                    {
                        Ist[index].transform.position = Ist[index - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Same as ArrangeFixedNumberTarget but for the whole list. An empty list is logged as an error
    /// and nothing moves.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int index = 1; index < Ist.Count; index++)
                    {
                        Ist[index].transform.position = Ist[index - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    for (int index = 1; index < Ist.Count; index++)
                    {
                        Ist[index].transform.position = Ist[index - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                    }
                    break;
            }
        }
        else Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
    }
    #endregion

    #region 游戏绘线操作函数
    /// <summary>
    /// Destroys earlier lines, then draws one line from obj to each object in objList. The offsets
    /// shift the x of each end.
    /// </summary>
    void SetLine(GameObject obj, List<GameObject> objList, float excursionObj, float excursionList)
    {
        ClearLine();
        for (int index = 0; index < objList.Count; index++)
        {
            m_linePos[0] = new Vector2(obj.transform.position.x + excursionObj, obj.transform.position.y);
            m_linePos[1] = new Vector2(objList[index].transform.position.x + excursionList, objList[index].transform.position.y);
            m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = transform;
            m_line.color = m_SetLineColor;
            m_line.Draw();
            m_listLines.Add(m_line);
        }
        // Switches the VectorLine canvas to world space at sorting order 10 on the Default layer,
        // so the lines are placed in the scene with the sprites.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject Obj1 = GameObject.Find("VectorCanvas");
            Obj1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            Obj1.GetComponent<Canvas>().sortingLayerName = "Default";
            Obj1.GetComponent<Canvas>().sortingOrder =10;
        }
    }

    /// <summary>
    /// Destroys earlier lines, then draws one line per index from targetList[i] to objList[i], with
    /// the offsets added to each end's y. targetList must be at least as long as objList. Update
    /// calls this every frame while line drawing is on.
    /// </summary>
    void SetLine(List<GameObject> targetList, List<GameObject> objList, float excursionObj, float excursionList)
    {
        ClearLine();
        for (int index = 0; index < objList.Count; index++)
        {
            m_linePos[0] = new Vector2(targetList[index].transform.position.x, targetList[index].transform.position.y + excursionObj);
            m_linePos[1] = new Vector2(objList[index].transform.position.x, objList[index].transform.position.y + excursionList);
            m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = transform;
            m_line.color = m_SetLineColor;
            m_line.Draw();
            m_listLines.Add(m_line);
        }
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject Obj1 = GameObject.Find("VectorCanvas");
            Obj1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            Obj1.GetComponent<Canvas>().sortingLayerName = "Default";
            Obj1.GetComponent<Canvas>().sortingOrder = 10;
        }
    }

    /// <summary>
    /// Destroys the recorded lines and empties the list, so the next SetLine starts from nothing.
    /// </summary>
    void ClearLine()
    {
        for (int index = 0; index < m_listLines.Count; index++)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }
    #endregion

    #region 游戏按钮功能函数

    #region 重做和确认按钮
    /// <summary>
    /// Ignored during an animation. Otherwise it hides the confirm button, marks the problem
    /// unsolved and rebuilds it through NewTest without advancing m_currentTest.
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
    #endregion

    #region 操作栏按钮
    /// <summary>
    /// Sets exactly one of the four mark flags for "add", "sub", "mul" or "div". Any other string
    /// leaves all four as they were.
    /// </summary>
    void IpadSelectButtonType(string Type)
    {
        if (Type == "add")
        {
            m_IsMarkADD = true;
            m_IsMarkSub = false;
            m_IsMarkMUL = false;
            m_IsMarkDiv = false;
        }
        else if (Type == "sub")
        {
            m_IsMarkADD = false;
            m_IsMarkSub = true;
            m_IsMarkMUL = false;
            m_IsMarkDiv = false;
        }
        else if (Type == "mul")
        {
            m_IsMarkADD = false;
            m_IsMarkSub = false;
            m_IsMarkMUL = true;
            m_IsMarkDiv = false;
        }
        else if (Type == "div")
        {
            m_IsMarkADD = false;
            m_IsMarkSub = false;
            m_IsMarkMUL = false;
            m_IsMarkDiv = true;
        }
    }

    /// <summary>
    /// Clears the previous tablet preview before a new one is shown. In the second phase it removes
    /// every add and subtract highlight and highlights only the chosen first group again. Before
    /// that, it hides the count panel and puts all items back to idle. In both cases the blocks,
    /// the bar, block 0's division visuals and the side lines are reset.
    /// </summary>
    void IpadEnterStateInitial()
    {
        if (m_StartClickState)
        {
            #region 操作区进入状态初始化
            for (int index = 0; index < m_SelectTargetIst.Count; index++)
            {
                m_SelectTargetIst[index].transform.Find("Rim").gameObject.SetActive(false);
                m_SelectTargetIst[index].transform.Find("Enter").gameObject.SetActive(false);
                m_SelectTargetIst[index].transform.Find("AddTarget").gameObject.SetActive(false);
                m_SelectTargetIst[index].transform.Find("SubTarget").gameObject.SetActive(false);
            }
            for (int i = 0; i <= m_buttonFristNum; i++)
            {
                m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
            }
            #endregion
        }
        else
        {
            #region 操作区未开始进入状态初始化
            RefurbishNumPanel(0);
            for (int index = 0; index < m_SelectTargetIst.Count; index++)
            {
                m_SelectTargetIst[index].transform.Find("Idle").gameObject.SetActive(true);
                m_SelectTargetIst[index].transform.Find("Enter").gameObject.SetActive(false);
            }
            #endregion
        }
        for (int index = 0; index < m_MulSelectTargetIst.Count; index++)
        {
            m_MulSelectTargetIst[index].transform.Find("Idle").gameObject.SetActive(false);
        }
        for (int index = 0; index < m_MulSelectTargetIst.Count; index++)
        {
            m_MulSelectTargetIst[index].transform.Find("Buttom").gameObject.SetActive(false);
        }
        // A count of 0 collapses the bar whatever the operation type.
        RefurbishMulAndDivEnter(0, OperatorType.Mul);
        m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(false);
        m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(false);
        m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(false);
        for (int index = 1; index < m_DivisionSideIst.Count; index++)
        {
            m_DivisionSideIst[index].GetComponent<SpriteRenderer>().enabled = false;
        }
        ArrangeSelectSmallMark(m_DivisionSideIst, 0);
        RefurbishMulAndDivEnter(0, OperatorType.Div);
    }

    /// <summary>
    /// Handles tablet input. Touching an item, block or strip only previews the choice and enables
    /// the confirm button; pressing confirm then starts the same animation chain that a mouse press
    /// starts directly. Pad buttons and backspace act on release, and only if the press began on
    /// the same object.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                if (sender != p_iOSConfirmButton)
                {
                    // An item was touched, in either phase, while the digit pad is not active.
                    if (m_buttonName.transform.parent.name == "SugarGroup" && !m_IsSelectButton)
                    {
                        IpadEnterStateInitial();
                        if (m_StartClickState)
                        {
                            // Second phase: an item right of the first group means adding, and an
                            // item inside it means subtracting.
                            if (int.Parse(m_buttonName.name) > m_buttonFristNum)
                            {
                                m_CurrentOperatorType = OperatorType.Add;
                                m_IsAddClick = true;
                                // Adding example: first group 0 to 9 and touched item 14 mark
                                // items 10 to 14 as added, giving a result of 15.
                                m_buttonSecondNum = int.Parse(m_buttonName.name);
                                m_ResultbuttonNum = m_buttonSecondNum + 1;
                                for (int i = m_buttonFristNum + 1; i <= m_buttonSecondNum; i++)
                                {
                                    m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
                                    m_SelectTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(true);
                                }
                            }
                            else
                            {
                                m_CurrentOperatorType = OperatorType.Sub;
                                m_IsAddClick = false;
                                // Subtracting example: first group 0 to 9 and touched item 6 give
                                // second 5 and result 6, and items 6 to 9 are marked for removal.
                                m_buttonSecondNum = int.Parse(m_buttonName.name) - 1;
                                m_ResultbuttonNum = m_buttonSecondNum + 1;
                                for (int i = m_buttonSecondNum + 1; i <= m_buttonFristNum; i++)
                                {
                                    m_SelectTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(true);
                                }
                            }
                        }
                        else
                        {
                            // First phase: the touched index defines the group 0 to index, and the
                            // panel shows its count.
                            m_CurrentOperatorType = OperatorType.None;
                            m_buttonFristNum = int.Parse(m_buttonName.name);
                            RefurbishNumPanel(m_buttonFristNum + 1);
                            for (int i = 0; i <= int.Parse(m_buttonName.name); i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
                                m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                        }
                        ChangeiOSConfirmButton(true);
                    }
                    if (m_buttonName.transform.parent.name == "MulAndDivGroup" && m_StartClickState && !m_IsSelectButton)
                    {
                        IpadEnterStateInitial();
                        m_CurrentOperatorType = OperatorType.Mul;
                        m_buttonSecondNum = int.Parse(m_buttonName.name);
                        // Touching block j with ten items chosen gives (9 + 1) * (j + 1) items.
                        m_ResultbuttonNum = (m_buttonFristNum + 1) * (m_buttonSecondNum + 1);
                        for (int i = 0; i < m_MulSelectTargetIst.Count; i++)
                        {
                            m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
                        }
                        for (int i = 0; i <= m_buttonSecondNum; i++)
                        {
                            m_MulSelectTargetIst[i].transform.Find("Buttom").gameObject.SetActive(true);
                        }
                        RefurbishMulAndDivEnter(m_buttonSecondNum + 1, OperatorType.Mul);
                        ChangeiOSConfirmButton(true);
                    }
                    if (m_buttonName.transform.parent.name == "DivisionCollider" && m_StartClickState && !m_IsSelectButton)
                    {
                        IpadEnterStateInitial();
                        m_CurrentOperatorType = OperatorType.Div;
                        m_buttonSecondNum = int.Parse(m_buttonName.name);
                        // Integer division: 20 items split into 3 parts gives 6.
                        m_ResultbuttonNum = (m_buttonFristNum + 1) / m_buttonSecondNum;
                        m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(true);
                        m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(true);
                        m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(true);
                        for (int index = 1; index < m_buttonSecondNum; index++)
                        {
                            m_DivisionSideIst[index].GetComponent<SpriteRenderer>().enabled = true;
                        }
                        ArrangeSelectSmallMark(m_DivisionSideIst, m_buttonSecondNum);
                        RefurbishMulAndDivEnter(m_buttonSecondNum, OperatorType.Div);
                        ChangeiOSConfirmButton(true);
                    }
                }
                break;

            case "exit":
                if (sender != p_iOSConfirmButton)
                {
                    // Sliding off the pressed pad button cancels the press.
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton && m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    if (m_buttonName.name == "Backspace" && m_IsSelectButton && m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
                    }
                }
                break;

            case "down":
                // Confirm commits the last preview. For division, ProduceSetDot_Div must run
                // before AgainClickSetDot, because AgainClickSetDot reads the dots it creates.
                if (sender == p_iOSConfirmButton)
                {
                    switch (m_CurrentOperatorType)
                    {
                        case OperatorType.Add:
                            m_duringAnimation = true;
                            AgainClickSetDot();
                            m_IsStartSetLine = true;
                            MoveAddSetLineDot();
                            break;
                        case OperatorType.Sub:
                            m_duringAnimation = true;
                            AgainClickSetDot();
                            MoveSubTarget();
                            break;
                        case OperatorType.Mul:
                            m_duringAnimation = true;
                            AgainClickSetDot();
                            HideUnnecessaryMulTarget();
                            ClickMultiplication();
                            break;
                        case OperatorType.Div:
                            m_duringAnimation = true;
                            ProduceSetDot_Div();
                            AgainClickSetDot();
                            ClickDivision();
                            break;
                        // None means only the first group was previewed: the panel fades out and
                        // its count is sent to the equation.
                        case OperatorType.None:
                            iTween.ColorTo(m_NumPanel, iTween.Hash("a", 0, "time", 0.5f));
                            m_duringAnimation = true;
                            HideUnnecessarySugarTarget();
                            ProduceFristNum();
                            break;
                    }
                    // The confirm button is hidden after every commit; the next preview shows it
                    // again.
                    ChangeiOSConfirmButton(false);
                }
                else
                {
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
                    {
                        // The pressed pad button is remembered; the release below counts only
                        // while this is still set.
                        m_IsClickButton = m_buttonName;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    if (m_buttonName.name == "Backspace" && m_IsSelectButton)
                    {
                        m_IsClickButton = m_buttonName;
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                    }
                }
                break;

            case "up":
                if (sender != p_iOSConfirmButton)
                {
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton && m_IsClickButton != null)
                    {
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("Click").gameObject.SetActive(true);
                        // For a two-digit answer, only the ones digit blocks input. The tens digit
                        // leaves the pad open for the second digit.
                        if (m_InitialResult[m_currentTest] >= 10)
                        {
                            if (m_IsStartOneNum)
                            {
                                m_duringAnimation = true;
                                m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                            }
                            else
                            {
                                m_buttonTenNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                            }
                        }
                        else
                        {
                            m_duringAnimation = true;
                            m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                        }
                        // ButtonClick runs 0.1 s later and hides the Click visual shown here.
                        Invoke("ButtonClick", 0.1f);
                    }
                    if (m_buttonName.name == "Backspace" && m_IsSelectButton && m_IsClickButton != null)
                    {
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                        ClickBackspace();
                    }
                }
                break;
        }
    }


    /// <summary>
    /// Entry point for every mouse or touch event. Input is dropped during animations. The base
    /// class handles the common UI first and may block. Redo is then handled, status bar children
    /// are ignored, and the sender is stored in m_buttonName. The confirm button is not stored, so
    /// a confirm press still refers to the last object touched.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        if (sender.transform.parent == p_statusBar.transform)
            return;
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
            #region MouseActions操作鼠标事件执行函数
            // Desktop input: enter and exit show and clear hover previews, and down commits
            // immediately.
            switch (eventString)
            {
                case "enter":
                    if (m_buttonName.transform.parent.name == "SugarGroup" && !m_IsSelectButton)
                    {
                        if (m_StartClickState)
                        {
                            // Hovering right of the first group previews adding; hovering inside
                            // it previews subtracting.
                            if (int.Parse(m_buttonName.name) > m_buttonFristNum)
                            {
                                m_CurrentOperatorType = OperatorType.Add;
                                m_IsAddClick = true;
                                for (int i = m_buttonFristNum + 1; i <= int.Parse(m_buttonName.name); i++)
                                {
                                    m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
                                    m_SelectTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(true);
                                }
                            }
                            else
                            {
                                m_CurrentOperatorType = OperatorType.Sub;
                                m_IsAddClick = false;
                                for (int i = int.Parse(m_buttonName.name); i <= m_buttonFristNum; i++)
                                {
                                    m_SelectTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(true);
                                }
                            }
                        }
                        else
                        {
                            // First-phase hover shows the group 0 to the hovered index and its
                            // count.
                            m_buttonFristNum = int.Parse(m_buttonName.name);
                            RefurbishNumPanel(m_buttonFristNum + 1);
                            for (int i = 0; i <= int.Parse(m_buttonName.name); i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
                                m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                        }
                    }
                    if (m_buttonName.transform.parent.name == "MulAndDivGroup" && m_StartClickState && !m_IsSelectButton)
                    {
                        m_CurrentOperatorType = OperatorType.Mul;
                        for (int i = 0; i < m_MulSelectTargetIst.Count; i++)
                        {
                            m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
                        }
                        // Hovering block j lights the bottom bars of blocks 0 to j and stretches
                        // the bar to j + 1 block widths.
                        for (int i = 0; i <= int.Parse(m_buttonName.name); i++)
                        {
                            m_MulSelectTargetIst[i].transform.Find("Buttom").gameObject.SetActive(true);
                        }
                        RefurbishMulAndDivEnter(int.Parse(m_buttonName.name) + 1, OperatorType.Mul);
                    }
                    if (m_buttonName.transform.parent.name == "DivisionCollider" && m_StartClickState && !m_IsSelectButton)
                    {
                        m_CurrentOperatorType = OperatorType.Div;
                        m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(true);
                        m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(true);
                        m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(true);
                        for (int index = 1; index < int.Parse(m_buttonName.name); index++)
                        {
                            m_DivisionSideIst[index].GetComponent<SpriteRenderer>().enabled = true;
                        }
                        ArrangeSelectSmallMark(m_DivisionSideIst, int.Parse(m_buttonName.name));
                        RefurbishMulAndDivEnter(int.Parse(m_buttonName.name), OperatorType.Div);
                    }

                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    if (m_buttonName.name == "Backspace" && m_IsSelectButton)
                    {
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                    }
                    break;

                case "exit":
                    // Leaving an item restores the state from before the hover: in the second
                    // phase the first group stays highlighted, and before it everything returns to
                    // idle.
                    if (m_buttonName.transform.parent.name == "SugarGroup" && !m_IsSelectButton)
                    {
                        if (m_StartClickState)
                        {
                            for (int index = 0; index < m_SelectTargetIst.Count; index++)
                            {
                                m_SelectTargetIst[index].transform.Find("Rim").gameObject.SetActive(false);
                                m_SelectTargetIst[index].transform.Find("Enter").gameObject.SetActive(false);
                                m_SelectTargetIst[index].transform.Find("AddTarget").gameObject.SetActive(false);
                                m_SelectTargetIst[index].transform.Find("SubTarget").gameObject.SetActive(false);
                            }
                            for (int i = 0; i <= m_buttonFristNum; i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            RefurbishNumPanel(0);
                            for (int index = 0; index < m_SelectTargetIst.Count; index++)
                            {
                                m_SelectTargetIst[index].transform.Find("Idle").gameObject.SetActive(true);
                                m_SelectTargetIst[index].transform.Find("Enter").gameObject.SetActive(false);
                            }
                        }
                    }
                    if (m_buttonName.transform.parent.name == "MulAndDivGroup" && m_StartClickState && !m_IsSelectButton)
                    {
                        for (int index = 0; index < m_MulSelectTargetIst.Count; index++)
                        {
                            m_MulSelectTargetIst[index].transform.Find("Idle").gameObject.SetActive(false);
                        }
                        for (int index = 0; index < m_MulSelectTargetIst.Count; index++)
                        {
                            m_MulSelectTargetIst[index].transform.Find("Buttom").gameObject.SetActive(false);
                        }
                        RefurbishMulAndDivEnter(0, OperatorType.Mul);
                    }
                    if (m_buttonName.transform.parent.name == "DivisionCollider" && m_StartClickState && !m_IsSelectButton)
                    {
                        m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(false);
                        m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(false);
                        m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(false);
                        for (int index = 1; index < m_DivisionSideIst.Count; index++)
                        {
                            m_DivisionSideIst[index].GetComponent<SpriteRenderer>().enabled = false;
                        }
                        ArrangeSelectSmallMark(m_DivisionSideIst, 0);
                        RefurbishMulAndDivEnter(0, OperatorType.Div);
                    }

                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    if (m_buttonName.name == "Backspace" && m_IsSelectButton)
                    {
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
                    }
                    break;

                case "down":
                    if (m_buttonName.transform.parent.name == "SugarGroup" && !m_IsSelectButton)
                    {
                        if (m_StartClickState)
                        {
                            m_duringAnimation = true;
                            // Clicking an item inside the first group subtracts and clicking one
                            // to its right adds, using the same index arithmetic as the tablet
                            // path.
                            if (m_buttonFristNum >= int.Parse(m_buttonName.name))
                            {
                                m_CurrentOperatorType = OperatorType.Sub;
                                m_buttonSecondNum = int.Parse(m_buttonName.name) - 1;
                                m_ResultbuttonNum = m_buttonSecondNum + 1;
                                for (int i = m_buttonSecondNum + 1; i <= m_buttonFristNum; i++)
                                {
                                    m_SelectTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(true);
                                }
                                AgainClickSetDot();
                                MoveSubTarget();
                            }
                            else
                            {
                                m_CurrentOperatorType = OperatorType.Add;
                                m_buttonSecondNum = int.Parse(m_buttonName.name);
                                m_ResultbuttonNum = m_buttonSecondNum + 1;
                                for (int i = m_buttonFristNum + 1; i <= m_buttonSecondNum; i++)
                                {
                                    m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
                                    m_SelectTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(true);
                                }
                                AgainClickSetDot();
                                m_IsStartSetLine = true;
                                MoveAddSetLineDot();
                            }
                        }
                        else
                        {
                            // A first-phase click fixes the group, shows its count, then fades the
                            // panel and sends the count to the equation.
                            m_buttonFristNum = int.Parse(m_buttonName.name);
                            for (int i = 0; i <= m_buttonFristNum; i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
                                m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                            RefurbishNumPanel(m_buttonFristNum + 1);
                            iTween.ColorTo(m_NumPanel, iTween.Hash("a", 0, "time", 0.5f));
                            m_duringAnimation = true;
                            HideUnnecessarySugarTarget();
                            ProduceFristNum();
                        }

                    }
                    if (m_buttonName.transform.parent.name == "MulAndDivGroup" && m_StartClickState && !m_IsSelectButton)
                    {
                        m_CurrentOperatorType = OperatorType.Mul;
                        m_duringAnimation = true;
                        m_buttonSecondNum = int.Parse(m_buttonName.name);
                        m_ResultbuttonNum = (m_buttonFristNum + 1) * (m_buttonSecondNum + 1);
                        // Shows the bodies of blocks 0 to the clicked one before the lines rise
                        // from them.
                        for (int i = 0; i < m_buttonSecondNum + 1; i++)
                        {
                            m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
                        }
                        RefurbishMulAndDivEnter(m_buttonSecondNum + 1, OperatorType.Mul);
                        AgainClickSetDot();
                        HideUnnecessaryMulTarget();
                        ClickMultiplication();


                    }
                    if (m_buttonName.transform.parent.name == "DivisionCollider" && m_StartClickState && !m_IsSelectButton)
                    {
                        m_CurrentOperatorType = OperatorType.Div;
                        m_duringAnimation = true;
                        m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(true);
                        m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(true);
                        m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(true);
                        m_buttonSecondNum = int.Parse(m_buttonName.name);
                        m_ResultbuttonNum = (m_buttonFristNum + 1) / m_buttonSecondNum;
                        for (int index = 1; index < m_buttonSecondNum; index++)
                        {
                            m_DivisionSideIst[index].GetComponent<SpriteRenderer>().enabled = true;
                        }
                        ArrangeSelectSmallMark(m_DivisionSideIst, m_buttonSecondNum);
                        RefurbishMulAndDivEnter(m_buttonSecondNum, OperatorType.Div);
                        ProduceSetDot_Div();
                        AgainClickSetDot();
                        ClickDivision();
                    }

                    // IsInvoking stops a second digit from being accepted before the pending
                    // ButtonClick has run.
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton && !IsInvoking("ButtonClick"))
                    {
                        m_buttonName.transform.Find("Click").gameObject.SetActive(true);
                        if (m_InitialResult[m_currentTest] >= 10)
                        {
                            if (m_IsStartOneNum)
                            {
                                m_duringAnimation = true;
                                m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                            }
                            else
                            {
                                m_buttonTenNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                            }
                        }
                        else
                        {
                            m_duringAnimation = true;
                            m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                        }
                        Invoke("ButtonClick", 0.1f);
                    }
                    if (m_buttonName.name=="Backspace" && m_IsSelectButton)
                    {
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                        ClickBackspace();
                    }
                    break;
            }
            #endregion
        }
    }
    #endregion

    #region 隐藏目标显示函数
    /// <summary>
    /// Hides every item after the first group, so only the chosen count stays visible.
    /// </summary>
    void HideUnnecessarySugarTarget()
    {
        for (int index = m_buttonFristNum + 1; index < m_SelectTargetIst.Count; index++)
        {
            m_SelectTargetIst[index].transform.Find("Idle").gameObject.SetActive(false);
            m_SelectTargetIst[index].transform.Find("Rim").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the bodies of the blocks after the chosen one.
    /// </summary>
    void HideUnnecessaryMulTarget()
    {
        for (int index = m_buttonSecondNum + 1; index < m_MulSelectTargetIst.Count; index++)
        {
            m_MulSelectTargetIst[index].transform.Find("Idle").gameObject.SetActive(false);
        }
    }
    #endregion

    #region 更新数字框和乘除合体框
    /// <summary>
    /// A positive count moves the panel above item count - 1, the last item of the group, and shows
    /// the count. Zero hides the panel and returns it to its anchor.
    /// </summary>
    void RefurbishNumPanel(int Int)
    {
        if (Int > 0)
        {
            m_NumPanel.SetActive(true);
            m_NumPanel.transform.position = new Vector3(m_SelectTargetIst[Int - 1].transform.position.x, m_NumPanel.transform.position.y, 0);
            m_NumPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
        else
        {
            m_NumPanel.SetActive(false);
            m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
            m_NumPanelText.GetComponent<TextMesh>().text = null;
        }
    }

    /// <summary>
    /// For multiplication the bar's x scale becomes n block widths; for division it becomes one
    /// n-th of a block; zero collapses it. With width 3, multiplying by 4 gives 12 and dividing by
    /// 3 gives 1.
    /// </summary>
    void RefurbishMulAndDivEnter(int Int, OperatorType Type)
    {
        if (Int > 0)
        {
            if (Type == OperatorType.Mul)
            {
                m_MulAndDivEnter.transform.localScale = new Vector3(m_MulAndDivSizeX * Int, 1, 1);
            }
            else if (Type == OperatorType.Div)
            {
                m_MulAndDivEnter.transform.localScale = new Vector3(m_MulAndDivSizeX / Int, 1, 1);
            }
        }
        else
        {
            m_MulAndDivEnter.transform.localScale = new Vector3(0, 1, 1);
        }
    }
    #endregion

    #region 绘线连线方法(已选择)
    /// <summary>
    /// For the committed operation, collects the dots whose lines Update draws and the items that
    /// will go into the box. These lists are only appended to here and are emptied only in
    /// ClearALLTarget, so this must run once per commit.
    /// </summary>
    void AgainClickSetDot()
    {
        if (m_CurrentOperatorType == OperatorType.Add)
        {
            // Adding: lines rise from the added items, first + 1 to second, and every item from 0
            // to second goes to the box.
            for (int index = m_buttonFristNum + 1; index < m_SelectTargetIst.Count; index++)
            {
                if (index <= m_buttonSecondNum)
                {
                    m_TargetInitialStartDotIst.Add(m_SelectTargetIst[index].transform.Find("Dot/1").gameObject);
                    m_TargetInitialEndDotIst.Add(m_SelectTargetIst[index].transform.Find("Dot/2").gameObject);
                }
            }
            for (int index = 0; index < m_SelectTargetIst.Count; index++)
            {
                if (index <= m_buttonSecondNum)
                {
                    m_TargetFinishStartDotIst.Add(m_SelectTargetIst[index].transform.Find("Dot/1").gameObject);
                    m_TargetFinishEndDotIst.Add(m_SelectTargetIst[index].transform.Find("Dot/2").gameObject);
                    m_SelectRightIst.Add(m_SelectTargetIst[index]);
                }
            }
        }
        else if (m_CurrentOperatorType == OperatorType.Sub)
        {
            // Subtracting: no lines are drawn, and the remaining items 0 to second go to the box.
            for (int index = 0; index < m_SelectTargetIst.Count; index++)
            {
                if (index <= m_buttonSecondNum)
                {
                    m_SelectRightIst.Add(m_SelectTargetIst[index]);
                }
            }
        }
        else if (m_CurrentOperatorType == OperatorType.Mul)
        {
            // Multiplying: lines rise from blocks 0 to second, and the first result items go to
            // the box.
            for (int index = 0; index < m_MulSelectTargetIst.Count; index++)
            {
                if (index <= m_buttonSecondNum)
                {
                    m_TargetInitialStartDotIst.Add(m_MulSelectTargetIst[index].transform.Find("Dot/1").gameObject);
                    m_TargetInitialEndDotIst.Add(m_MulSelectTargetIst[index].transform.Find("Dot/2").gameObject);
                }
            }
            for (int index = 0; index < m_SelectTargetIst.Count; index++)
            {
                if (index < m_ResultbuttonNum)
                {
                    m_TargetFinishStartDotIst.Add(m_SelectTargetIst[index].transform.Find("Dot/1").gameObject);
                    m_TargetFinishEndDotIst.Add(m_SelectTargetIst[index].transform.Find("Dot/2").gameObject);
                    m_SelectRightIst.Add(m_SelectTargetIst[index]);
                }
            }
        }
        else if (m_CurrentOperatorType == OperatorType.Div)
        {
            // Dividing: lines rise from every division dot whose index is at most the part count,
            // and the quotient's worth of items goes to the box.
            for (int index = 0; index < m_DivisionSetDotIst.Count; index++)
            {
                if (index <= m_buttonSecondNum)
                {
                    m_TargetInitialStartDotIst.Add(m_DivisionSetDotIst[index].transform.Find("1").gameObject);
                    m_TargetInitialEndDotIst.Add(m_DivisionSetDotIst[index].transform.Find("2").gameObject);
                }
            }
            for (int index = 0; index < m_SelectTargetIst.Count; index++)
            {
                if (index < m_ResultbuttonNum)
                {
                    m_TargetFinishStartDotIst.Add(m_SelectTargetIst[index].transform.Find("Dot/1").gameObject);
                    m_TargetFinishEndDotIst.Add(m_SelectTargetIst[index].transform.Find("Dot/2").gameObject);
                    m_SelectRightIst.Add(m_SelectTargetIst[index]);
                }
            }
        }
    }
    #endregion

    #region 操作按钮方法

    #region 第一个数值生成
    /// <summary>
    /// Creates the solid number for the group count at the panel text and fades it in after 0.5 s.
    /// After 1 s it moves to 0.75 below the centre slot, where JudgeFristText checks it.
    /// </summary>
    void ProduceFristNum()
    {
        m_clickFristNumber = Instantiate(m_NumbersIst[m_buttonFristNum + 1]);
        m_clickFristNumber.transform.position = new Vector3(m_NumPanel.transform.Find("Text").position.x, m_NumPanel.transform.Find("Text").position.y, m_NumPanel.transform.Find("Text").position.z);
        iTween.ColorFrom(m_clickFristNumber, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
        m_clickFristNumber.transform.parent = m_OperatorGroup.transform;
        iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", new Vector3(m_OperatorGoalDot.transform.position.x, m_OperatorGoalDot.transform.position.y - 0.75f, m_OperatorGoalDot.transform.position.z), "time", 1, "delay", 1f, "oncomplete", "JudgeFristText", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// The count is correct when it equals the stored first operand, which for division is the
    /// dividend. A correct number rises into the centre slot. A wrong one falls to the ground and
    /// the problem ends through InvokeFinsh.
    /// </summary>
    void JudgeFristText()
    {
        m_currentTestIsCorrect = (m_buttonFristNum + 1 == m_FristNumbers[m_currentTest] ? true : false);
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", new Vector3(m_OperatorGoalDot.transform.position.x, m_OperatorGoalDot.transform.position.y, m_OperatorGoalDot.transform.position.z), "time", 1, "delay", 0, "easetype", iTween.EaseType.easeInBack, "oncomplete", "MoveFristText", "oncompletetarget", gameObject));
        }
        else
        {
            iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", new Vector3(m_clickFristNumber.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// Opens the second phase and re-enables input, hides the outline first operand, and moves the
    /// now green number to the first slot, or to the second slot for multiplication.
    /// </summary>
    void MoveFristText()
    {
        m_duringAnimation = false;
        m_StartClickState = true;
        m_FristNumber.SetActive(false);
        m_clickFristNumber.GetComponent<SpriteRenderer>().color = m_TextRightColor;
        if (m_OperatorTypeIst[m_Operators[m_currentTest]] == (int)OperatorType.Mul)
        {
            iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", new Vector3(m_SecondNumGoalDot.transform.position.x, m_SecondNumGoalDot.transform.position.y, m_SecondNumGoalDot.transform.position.z), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "FristMoveAfter", "oncompletetarget", gameObject));
        }
        else
            iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", new Vector3(m_FristNumGoalDot.transform.position.x, m_FristNumGoalDot.transform.position.y, m_FristNumGoalDot.transform.position.z), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "FristMoveAfter", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Shows the outlines that tell the player what to build next.
    /// </summary>
    void FristMoveAfter()
    {
        m_SecondNumber.SetActive(true);
        m_Operator.SetActive(true);
    }
    #endregion

    #region 加减法运算
    /// <summary>
    /// Brings every line end of the added items together at one point 1.2 above the item dots,
    /// centred over the added run. The term second - (second - first - 1) / 2 equals (first +
    /// second + 1) / 2; first 9 and second 14 give 12, so x = -7.25 + 12 * 0.5 = -1.25. Only the
    /// last tween has a callback, so ProduceSecondAddText runs once.
    /// </summary>
    void MoveAddSetLineDot()
    {
        m_tempPosition = new Vector3(m_TargetGoalDot.transform.position.x + (m_buttonSecondNum - (m_buttonSecondNum - m_buttonFristNum - 1) / 2f) * m_TargetBorderX * m_TargetSclae, m_SelectTargetIst[0].transform.Find("Dot/1").position.y + 1.2f, 0);
        for (int index = 0; index < m_TargetInitialEndDotIst.Count; index++)
        {
            if (index == m_TargetInitialEndDotIst.Count - 1)
            {
                iTween.MoveTo(m_TargetInitialEndDotIst[index], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceSecondAddText", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetInitialEndDotIst[index], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// Places the count of added items 0.475 right of the meeting point and a black plus sign 0.475
    /// left of it, both 0.5 higher, and moves them 0.5 s later.
    /// </summary>
    void ProduceSecondAddText()
    {
        m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonSecondNum - m_buttonFristNum]);
        m_clickSecondNumber.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + (m_buttonSecondNum - (m_buttonSecondNum - m_buttonFristNum - 1) / 2f) * m_TargetBorderX * m_TargetSclae + 0.475f, m_SelectTargetIst[0].transform.Find("Dot/1").position.y + 1.7f, 0);
        m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
        m_clickOperator = Instantiate(m_OperatorPrefab);
        m_clickOperator.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + (m_buttonSecondNum - (m_buttonSecondNum - m_buttonFristNum - 1) / 2f) * m_TargetBorderX * m_TargetSclae - 0.475f, m_SelectTargetIst[0].transform.Find("Dot/1").position.y + 1.7f, 0);
        m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = m_TextInitColor;
        m_clickOperator.transform.Find("Add").gameObject.SetActive(true);
        m_clickOperator.name = "Add";
        m_clickOperator.transform.parent = m_OperatorGroup.transform;
        Invoke("MoveAddSecondText", 0.5f);
    }

    /// <summary>
    /// Stops and clears the lines before moving the pair to 0.75 below the operator and
    /// second-operand slots.
    /// </summary>
    void MoveAddSecondText()
    {
        m_IsStartSetLine = false;
        ClearLine();
        iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeAddSecondText", "oncompletetarget", gameObject));
        iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Correct when the generated operator is Add and the added count equals the second operand. A
    /// correct pair rises into its slots; otherwise both turn red, fall and end the problem.
    /// </summary>
    void JudgeAddSecondText()
    {
        m_currentTestIsCorrect = (m_Operator.name == m_clickOperator.name && m_SecondNumbers[m_currentTest] == m_buttonSecondNum - m_buttonFristNum ? true : false);
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "SecondMoveAfter", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
        }
        else
        {
            m_clickSecondNumber.GetComponent<SpriteRenderer>().color = m_TextErrorColor;
            m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = m_TextErrorColor;
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("position", new Vector3(m_clickSecondNumber.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("position", new Vector3(m_clickOperator.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
        }
    }
    #endregion

    #region 减法运算
    /// <summary>
    /// Shrinks the removed items, second + 1 to first, to zero scale, and produces the subtracted
    /// count 0.4 s later while they are still shrinking.
    /// </summary>
    void MoveSubTarget()
    {
        for (int index = m_buttonSecondNum + 1; index < m_buttonFristNum + 1; index++)
        {
            iTween.ScaleTo(m_SelectTargetIst[index], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[index], "oncompletetarget", gameObject));
        }
        Invoke("ProduceSecondSubText", 0.4f);
    }

    /// <summary>
    /// Deactivates the given object.
    /// </summary>
    void HideSubTarget(GameObject Obj)
    {
        Obj.SetActive(false);
    }

    /// <summary>
    /// The removed count is first - second, so 9 - 5 gives 4. The number appears 1 above the last
    /// item of the first group, with the minus sign 0.95 to its left.
    /// </summary>
    void ProduceSecondSubText()
    {
        m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonFristNum - m_buttonSecondNum]);
        m_clickSecondNumber.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + m_buttonFristNum * m_TargetBorderX * m_TargetSclae, m_TargetGoalDot.transform.position.y + 1, 0);
        m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
        m_clickOperator = Instantiate(m_OperatorPrefab);
        m_clickOperator.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + m_buttonFristNum * m_TargetBorderX * m_TargetSclae - 0.95f, m_TargetGoalDot.transform.position.y + 1, 0);
        m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = m_TextInitColor;
        m_clickOperator.transform.Find("Sub").gameObject.SetActive(true);
        m_clickOperator.name = "Sub";
        m_clickOperator.transform.parent = m_OperatorGroup.transform;
        Invoke("MoveSubSecondText", 0.5f);
    }

    void MoveSubSecondText()
    {
        iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeSubSecondText", "oncompletetarget", gameObject));
        iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Compares first + 1 - (second + 1), the number of removed items, with the second operand, and
    /// also requires the generated operator to be Sub.
    /// </summary>
    void JudgeSubSecondText()
    {
        m_currentTestIsCorrect = (m_Operator.name == m_clickOperator.name && m_SecondNumbers[m_currentTest] == m_buttonFristNum + 1 - (m_buttonSecondNum + 1) ? true : false);
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "SecondMoveAfter", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
        }
        else
        {
            m_clickSecondNumber.GetComponent<SpriteRenderer>().color = m_TextErrorColor;
            m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = m_TextErrorColor;
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("position", new Vector3(m_clickSecondNumber.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("position", new Vector3(m_clickOperator.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
        }
    }
    #endregion

    #region 乘法运算
    /// <summary>
    /// Highlights items first + 1 up to product - 1, so together with the first group exactly the
    /// product is lit. For example, 6 items and block 3 light items 6 to 23. The product stays
    /// within 30, because this phase is reached only when the group equals the generated first
    /// operand and there are 30 / that many blocks. Lines start 1 s later.
    /// </summary>
    void ClickMultiplication()
    {
        if (m_CurrentOperatorType == OperatorType.Mul)
        {
            for (int index = m_buttonFristNum + 1; index < (m_buttonFristNum + 1) * (m_buttonSecondNum + 1); index++)
            {
                m_SelectTargetIst[index].transform.Find("Idle").gameObject.SetActive(false);
                m_SelectTargetIst[index].transform.Find("Rim").gameObject.SetActive(true);
                m_SelectTargetIst[index].transform.Find("Enter").gameObject.SetActive(true);
                iTween.ColorFrom(m_SelectTargetIst[index].transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
                iTween.ColorFrom(m_SelectTargetIst[index].transform.Find("Enter").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
            }
        }
        Invoke("MoveMulSetLineDot", 1f);
    }

    /// <summary>
    /// Brings the block lines together at the midpoint between block 0 and the chosen block, anchor
    /// + second * width / 2, 1.2 above block 0's dot.
    /// </summary>
    void MoveMulSetLineDot()
    {
        m_IsStartSetLine = true;
        m_tempPosition = new Vector3(m_MulAndDivGoalDot.transform.position.x + m_buttonSecondNum * m_MulAndDivSizeX / 2, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y + 1.2f, 0);
        for (int index = 0; index < m_TargetInitialEndDotIst.Count; index++)
        {
            if (index == m_TargetInitialEndDotIst.Count - 1)
            {
                iTween.MoveTo(m_TargetInitialEndDotIst[index], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceSecondMulText", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetInitialEndDotIst[index], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// The block count, second + 1, goes on the left and the times sign on the right, matching the
    /// equation, where the block count sits in the first slot.
    /// </summary>
    void ProduceSecondMulText()
    {
        m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonSecondNum + 1]);
        m_clickSecondNumber.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x + m_buttonSecondNum * m_MulAndDivSizeX / 2 - 0.475f, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y + 1.7f, 0);
        m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
        m_clickOperator = Instantiate(m_OperatorPrefab);
        m_clickOperator.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x + m_buttonSecondNum * m_MulAndDivSizeX / 2 + 0.475f, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y + 1.7f, 0);
        m_clickOperator.transform.Find("Mul").GetComponent<SpriteRenderer>().color = m_TextInitColor;
        m_clickOperator.transform.Find("Mul").gameObject.SetActive(true);
        m_clickOperator.name = "Mul";
        m_clickOperator.transform.parent = m_OperatorGroup.transform;
        Invoke("MoveMulSecondText", 0.5f);
    }

    void MoveMulSecondText()
    {
        m_IsStartSetLine = false;
        ClearLine();
        iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_FristNumGoalDot.transform.position.x, "y", m_FristNumGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeMulSecondText", "oncompletetarget", gameObject));
        iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Correct when the generated operator is Mul and the block count equals the second operand. On
    /// success the blocks and the bar fade out.
    /// </summary>
    void JudgeMulSecondText()
    {
        m_currentTestIsCorrect = (m_Operator.name == m_clickOperator.name && m_SecondNumbers[m_currentTest] == m_buttonSecondNum + 1 ? true : false);
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_FristNumGoalDot.transform.position.x, "y", m_FristNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "SecondMoveAfter", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));

            for (int index = 0; index < m_MulSelectTargetIst.Count; index++)
            {
                iTween.ColorTo(m_MulSelectTargetIst[index], iTween.Hash("a", 0, "time", 0.5f));
            }
            iTween.ColorTo(m_MulAndDivEnter, iTween.Hash("a", 0, "time", 0.5f));
        }
        else
        {
            m_clickSecondNumber.GetComponent<SpriteRenderer>().color = m_TextErrorColor;
            m_clickOperator.transform.Find("Mul").GetComponent<SpriteRenderer>().color = m_TextErrorColor;
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("position", new Vector3(m_clickSecondNumber.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("position", new Vector3(m_clickOperator.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
        }
    }
    #endregion

    #region 除法运算
    /// <summary>
    /// Creates one dot per part under block 0's DivisionDot, each at the centre of the first part,
    /// then spreads them width / k apart so each sits over the centre of a part. With width 10 and
    /// 5 parts they end up at -4, -2, 0, 2 and 4 from the parent.
    /// </summary>
    void ProduceSetDot_Div()
    {
        for (int index = 0; index < m_buttonSecondNum; index++)
        {
            InitSetLine(m_MulSelectTargetIst[0].transform.Find("DivisionDot").gameObject, new Vector3(-m_MulAndDivSizeX / 2 + 1f / (2 * m_buttonSecondNum) * m_MulAndDivSizeX, m_TargetBorderY * m_TargetSclae + 0.8f, 0));
        }
        foreach (Transform Obj in m_MulSelectTargetIst[0].transform.Find("DivisionDot"))
        {
            m_DivisionSetDotIst.Add(Obj.gameObject);
        }
        ArrangeTarget(m_DivisionSetDotIst, 1f / m_buttonSecondNum * m_MulAndDivSizeX, 0, ArrangeType.OneRowRandomNumHorizontal);
    }

    /// <summary>
    /// Turns on per-frame line drawing before the dots start to move.
    /// </summary>
    void ClickDivision()
    {
        m_IsStartSetLine = true;
        MoveDivSetLineDot();
    }

    /// <summary>
    /// Brings the division lines together over the centre of the block row, 1.2 above block 0's
    /// dot.
    /// </summary>
    void MoveDivSetLineDot()
    {
        m_tempPosition = new Vector3(m_MulAndDivGoalDot.transform.position.x, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y + 1.2f, 0);
        for (int index = 0; index < m_TargetInitialEndDotIst.Count; index++)
        {
            if (index == m_TargetInitialEndDotIst.Count - 1)
            {
                iTween.MoveTo(m_TargetInitialEndDotIst[index], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceSecondDivText", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetInitialEndDotIst[index], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// The part count goes 0.475 right of the meeting point and the division sign 0.475 left of it.
    /// </summary>
    void ProduceSecondDivText()
    {
        m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonSecondNum]);
        m_clickSecondNumber.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x + 0.475f, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y + 1.7f, 0);
        m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
        m_clickOperator = Instantiate(m_OperatorPrefab);
        m_clickOperator.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x - 0.475f, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y + 1.7f, 0);
        m_clickOperator.transform.Find("Div").GetComponent<SpriteRenderer>().color = m_TextInitColor;
        m_clickOperator.transform.Find("Div").gameObject.SetActive(true);
        m_clickOperator.name = "Div";
        m_clickOperator.transform.parent = m_OperatorGroup.transform;
        Invoke("MoveDivSecondText", 0.5f);
    }

    void MoveDivSecondText()
    {
        m_IsStartSetLine = false;
        ClearLine();
        iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeDivSecondText", "oncompletetarget", gameObject));
        iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Correct when the generated operator is Div and the part count equals the divisor. Items from
    /// the quotient up to the end of the group shrink away, leaving one part's worth: 20 items in 5
    /// parts keep items 0 to 3.
    /// </summary>
    void JudgeDivSecondText()
    {
        m_currentTestIsCorrect = (m_Operator.name == m_clickOperator.name && m_SecondNumbers[m_currentTest] == m_buttonSecondNum ? true : false);
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "HideDiv", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));

            for (int index = (m_buttonFristNum + 1) / m_buttonSecondNum; index < m_buttonFristNum + 1; index++)
            {
                iTween.ScaleTo(m_SelectTargetIst[index], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[index], "oncompletetarget", gameObject));
            }
        }
        else
        {
            m_clickSecondNumber.GetComponent<SpriteRenderer>().color = m_TextErrorColor;
            m_clickOperator.transform.Find("Div").GetComponent<SpriteRenderer>().color = m_TextErrorColor;
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("position", new Vector3(m_clickSecondNumber.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("position", new Vector3(m_clickOperator.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
        }
    }

    /// <summary>
    /// Fades the bar and block 0, then continues the shared accepted path.
    /// </summary>
    void HideDiv()
    {
        iTween.ColorTo(m_MulAndDivEnter, iTween.Hash("a", 0, "time", 0.5f));
        iTween.ColorTo(m_MulSelectTargetIst[0], iTween.Hash("a", 0, "time", 0.5f));
        SecondMoveAfter();
    }
    #endregion

    #region 万能不等于按钮处理
    /// <summary>
    /// Shows the digit pad and slides it from (0, 2, 0) to its anchor. Input reopens only when the
    /// pad arrives.
    /// </summary>
    void MoveOperatorAndShowSelectButton()
    {
        m_SelectButton.SetActive(true);
        iTween.MoveFrom(m_SelectButton, iTween.Hash("position", new Vector3(0, 2f, 0), "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowSelectButtonAfter", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// From here the handlers route events to the pad, and the fill box appears.
    /// </summary>
    void ShowSelectButtonAfter()
    {
        m_duringAnimation = false;
        m_IsSelectButton = true;
        m_Fill.SetActive(true);
    }

    /// <summary>
    /// Undoes the tens digit. It removes the tens text, shows the left box again, resets the label
    /// and arrow, and returns the pad to the tens state with only the first four buttons active.
    /// </summary>
    void ClickBackspace()
    {
        Destroy(m_SelectTenText);
        if (ResourceManager.Instance.isTablet)
        {
            foreach (Transform Obj in m_SelectButton.transform.Find("ButtonManager"))
            {
                Obj.transform.Find("Rim").gameObject.SetActive(false);
            }
        }
        m_TenFillLift.SetActive(true);
        m_TenFillRight.transform.Find("Show").gameObject.SetActive(false);
        m_ButtonText.GetComponent<TextMesh>().text = "十位";
        m_ButtonArrows.transform.localPosition = new Vector3(-(m_TextSpacing * m_TextFontSize / 100) / 2, 0.75f, 0);
        m_ButtonBackspace.SetActive(false);

        // Dims and disables every button, so the loop below can re-enable just the first four.
        for (int i = 0; i < m_SelectButtonChildIst.Count; i++)
        {
            iTween.ColorTo(m_SelectButtonChildIst[i].gameObject, iTween.Hash("a", 0.5f, "time", 0));
            m_SelectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = false;
            m_SelectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        for (int index = 0; index < 4; index++)
        {
            iTween.ColorTo(m_SelectButtonChildIst[index].gameObject, iTween.Hash("a", 1, "time", 0));
            if (m_SelectButtonChildIst[index].GetComponent<BoxCollider2D>() == null)
            {
                m_SelectButtonChildIst[index].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
            }
            if (m_SelectButtonChildIst[index].GetComponent<OnMouseAction>() == null)
            {
                m_SelectButtonChildIst[index].gameObject.AddComponent<OnMouseAction>();
            }
            else
            {
                m_SelectButtonChildIst[index].gameObject.GetComponent<OnMouseAction>().enabled = true;
                m_SelectButtonChildIst[index].gameObject.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        // m_buttonName is the backspace here, since it was the sender; its pressed look is
        // cleared.
        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
        m_IsStartOneNum = false;
    }

    /// <summary>
    /// Records the digit picked on the pad. A two-digit answer takes two passes. The tens pass
    /// writes the digit left of the fill centre, switches the fill, label and arrow to the ones
    /// digit, and enables every button. The ones pass writes its digit right of centre, hides the
    /// pad and fill, and combines the two; tens 1 and ones 6 give 16.
    /// </summary>
    void ButtonClick()
    {
        if (m_InitialResult[m_currentTest] >= 10)
        {
            if (m_IsStartOneNum)
            {
                m_buttonName.transform.Find("Click").gameObject.SetActive(false);
                m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                m_SelectOneText = Instantiate(m_TextMeshPrefab);
                m_SelectOneText.transform.position = new Vector3(m_FillGoalDot.transform.position.x + m_TextSpacing * m_TextFontSize / 100 / 2, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
                m_SelectOneText.GetComponent<TextMesh>().text = m_buttonOneNumber.ToString();
                m_SelectOneText.transform.parent = m_OperatorGroup.transform;
                m_Fill.SetActive(false);
                m_SelectButton.SetActive(false);
                m_IsStartTenNum = true;
                // The tens digit stored in the earlier pass is combined with the ones digit here.
                m_buttonNumber = m_buttonOneNumber + m_buttonTenNumber * 10;
                Invoke("ClickButton", 0.5f);
            }
            else
            {
                m_buttonName.transform.Find("Click").gameObject.SetActive(false);
                m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                m_SelectTenText = Instantiate(m_TextMeshPrefab);
                m_SelectTenText.transform.position = new Vector3(m_FillGoalDot.transform.position.x - m_TextSpacing * m_TextFontSize / 100 / 2, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
                m_SelectTenText.GetComponent<TextMesh>().text = m_buttonTenNumber.ToString();
                m_SelectTenText.transform.parent = m_OperatorGroup.transform;
                m_TenFillLift.SetActive(false);
                m_TenFillRight.transform.Find("Show").gameObject.SetActive(true);

                m_ButtonText.GetComponent<TextMesh>().text = "个位";
                m_ButtonArrows.transform.localPosition = new Vector3((m_TextSpacing * m_TextFontSize / 100) / 2, 0.75f, 0);
                m_ButtonBackspace.SetActive(true);
                for (int i = 0; i < m_SelectButtonChildIst.Count; i++)
                {
                    iTween.ColorTo(m_SelectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
                    if (m_SelectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
                    {
                        m_SelectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
                    }
                    if (m_SelectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
                    {
                        m_SelectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
                    }
                    else
                    {
                        m_SelectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = true;
                        m_SelectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    }
                }
                m_IsStartOneNum = true;
            }
        }
        else
        {
            // One-digit answer: the digit is written on the fill centre and is the whole answer.
            m_SelectOneText = Instantiate(m_TextMeshPrefab, m_FillGoalDot.transform.position, Quaternion.identity);
            m_SelectOneText.GetComponent<TextMesh>().text = m_buttonOneNumber.ToString();
            m_SelectOneText.transform.parent = m_OperatorGroup.transform;
            m_Fill.SetActive(false);
            m_SelectButton.SetActive(false);
            m_buttonNumber = m_buttonOneNumber;
            Invoke("ClickButton", 0.5f);
        }
    }

    /// <summary>
    /// Hides the pad and fill, which are already hidden on every path that reaches here, then shows
    /// the box after 0.5 s.
    /// </summary>
    void ClickButton()
    {
        m_Fill.SetActive(false);
        m_SelectButton.SetActive(false);
        Invoke("ShowBoxTarget", 0.5f);
    }
    #endregion

    #region 计算公式动画处理和结果
    /// <summary>
    /// Runs once the second operand has been accepted, for every operation. It hides the outlines
    /// and colours the placed number and all four operator sprites green. Level type 0 then reveals
    /// the result through the box; level type 1 shows the unequal sign and opens the digit pad.
    /// </summary>
    void SecondMoveAfter()
    {
        m_SecondNumber.SetActive(false);
        m_Operator.SetActive(false);
        m_clickSecondNumber.GetComponent<SpriteRenderer>().color = m_TextRightColor;
        m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = m_TextRightColor;
        m_clickOperator.transform.Find("Mul").GetComponent<SpriteRenderer>().color = m_TextRightColor;
        m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = m_TextRightColor;
        m_clickOperator.transform.Find("Div").GetComponent<SpriteRenderer>().color = m_TextRightColor;
        // Moves every finish end dot back to the origin of its line dot.
        for (int index = 0; index < m_TargetFinishEndDotIst.Count; index++)
        {
            m_TargetFinishEndDotIst[index].transform.localPosition = Vector3.zero;
        }
        if (m_LevelType[m_currentTest] == 0)
        {
            m_EqualSign.SetActive(true);
            m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
            m_EqualSign.transform.Find("Equal").GetComponent<SpriteRenderer>().color = m_TextInitColor;
            Invoke("ShowBoxTarget", 0.5f);
        }
        else if (m_LevelType[m_currentTest] == 1)
        {
            m_EqualSign.SetActive(true);
            m_EqualSign.transform.Find("UnEqual").gameObject.SetActive(true);
            Invoke("MoveOperatorAndShowSelectButton", 0.5f);
        }
    }

    /// <summary>
    /// Fades the box in and starts moving the selected items into it.
    /// </summary>
    void ShowBoxTarget()
    {
        m_Box.SetActive(true);
        iTween.ColorFrom(m_Box, iTween.Hash("a", 0, "time", 0.5f));
        StartCoroutine(MoveTargetList(m_SelectRightIst, m_Box.transform.Find("Dot").gameObject, true));
    }

    /// <summary>
    /// Waits 1 s, then sends each item to the box's drop point. With IsRandom, each lands within
    /// ±0.8 horizontally, which is (2.1 - 0.5) / 2, and ±0.2 vertically. Each item also takes 0.05
    /// s longer than the one before, so the last item in the list arrives last.
    /// </summary>
    IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to, bool IsRandom)
    {
        yield return new WaitForSeconds(1);
        for (int index = 0; index < Ist.Count; index++)
        {
            if (IsRandom)
            {
                iTween.MoveTo(Ist[index], iTween.Hash("x", to.transform.position.x + Random.Range(-(2.1f - m_TargetBorderX * m_TargetSclae) / 2, (2.1f - m_TargetBorderX * m_TargetSclae) / 2), "y", to.transform.position.y + m_TargetBorderY * m_TargetSclae / 2 + Random.Range(-0.2f, 0.2f), "time", 0.5f + 0.05f * index, "easetype", iTween.EaseType.linear, "oncomplete", "AgeinMoveTarget", "oncompleteparams", index, "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[index], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y + m_TargetBorderY * m_TargetSclae / 2, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "AgeinMoveTarget", "oncompleteparams", index, "oncompletetarget", gameObject));
            }
        }
    }

    /// <summary>
    /// Drops the item by one item height into the box, then hides it.
    /// </summary>
    void AgeinMoveTarget(int Obj)
    {
        iTween.MoveBy(m_SelectRightIst[Obj], iTween.Hash("y", -m_TargetBorderY * m_TargetSclae, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "HideTarget", "oncompleteparams", Obj, "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Closing is scheduled only when the item at the last index of the list has been hidden.
    /// </summary>
    void HideTarget(int Obj)
    {
        m_SelectRightIst[Obj].SetActive(false);
        if (Obj == m_SelectRightIst.Count - 1)
        {
            Invoke("CloseBox", 0.5f);
        }
    }

    /// <summary>
    /// Shows the lid and lowers it by 1 after 0.5 s, then shows the result.
    /// </summary>
    void CloseBox()
    {
        m_Box.transform.Find("Head").gameObject.SetActive(true);
        iTween.MoveBy(m_Box.transform.Find("Head").gameObject, iTween.Hash("y", -1, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowResult", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// The box shows the value worked out from the player's selection, not the generated answer.
    /// </summary>
    void ShowResult()
    {
        m_Box.transform.Find("Rim").gameObject.SetActive(true);
        m_BoxText.GetComponent<TextMesh>().text = m_ResultbuttonNum.ToString();
        Invoke("ProduceResultText", 0.5f);
    }

    /// <summary>
    /// Fades the box label to 0.4 alpha and puts a copy of the value at the same spot, which is
    /// then moved into the equation.
    /// </summary>
    void ProduceResultText()
    {
        iTween.ColorTo(m_BoxText, iTween.Hash("a", 0.4f, "time", 0.2f));
        m_clickResult = Instantiate(m_TextMeshPrefab);
        m_clickResult.transform.position = m_BoxText.transform.position;
        m_clickResult.GetComponent<TextMesh>().color = m_TextInitColor;
        m_clickResult.GetComponent<TextMesh>().text = m_ResultbuttonNum.ToString();
        m_clickResult.GetComponent<TextMesh>().fontSize = m_TextResultFontSize;
        m_clickResult.transform.parent = m_OperatorGroup.transform;
        Invoke("MoveResultText", 0.5f);
    }

    /// <summary>
    /// Scaling by 95 / 50 = 1.9 brings the result up to the equation's text size. Level type 0
    /// places it straight in the result slot. Level type 1 stops it 0.75 below the slot so it can
    /// be compared with the typed number.
    /// </summary>
    void MoveResultText()
    {
        float scale = m_TextFontSize / m_TextResultFontSize;
        if (m_LevelType[m_currentTest] == 0)
        {
            iTween.ScaleTo(m_clickResult, iTween.Hash("scale", new Vector3(scale, scale, scale), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_clickResult, iTween.Hash("position", new Vector3(m_ResultGoalDot.transform.position.x, m_ResultGoalDot.transform.position.y, 0), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ResultMoveAfter", "oncompletetarget", gameObject));
        }
        else if (m_LevelType[m_currentTest] == 1)
        {
            iTween.ScaleTo(m_clickResult, iTween.Hash("scale", new Vector3(scale, scale, scale), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_clickResult, iTween.Hash("position", new Vector3(m_ResultGoalDot.transform.position.x, m_ResultGoalDot.transform.position.y - 0.75f, 0), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeResultText", "oncompletetarget", gameObject));
        }

    }

    /// <summary>
    /// Correct when the typed number equals the result the box shows. A correct result rises into
    /// its slot; otherwise it turns red, falls and ends the problem.
    /// </summary>
    void JudgeResultText()
    {
        m_currentTestIsCorrect = (m_buttonNumber == m_ResultbuttonNum ? true : false);
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickResult, iTween.Hash("position", new Vector3(m_ResultGoalDot.transform.position.x, m_ResultGoalDot.transform.position.y, m_ResultGoalDot.transform.position.z), "time", 1, "delay", 0, "easetype", iTween.EaseType.easeInBack, "oncomplete", "ResultMoveAfter", "oncompletetarget", gameObject));
        }
        else
        {
            m_clickResult.GetComponent<TextMesh>().color = m_TextErrorColor;
            iTween.MoveTo(m_clickResult, iTween.Hash("position", new Vector3(m_clickResult.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickResult.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// Hides the typed digits and replaces the unequal sign with a green equal sign, completing the
    /// equation.
    /// </summary>
    void ResultMoveAfter()
    {
        if (m_SelectOneText)
        {
            m_SelectOneText.SetActive(false);
        }
        if (m_SelectTenText)
        {
            m_SelectTenText.SetActive(false);
        }
        m_EqualSign.transform.Find("UnEqual").gameObject.SetActive(false);
        m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
        m_EqualSign.transform.Find("Equal").GetComponent<SpriteRenderer>().color = m_TextRightColor;
        m_clickResult.GetComponent<TextMesh>().color = m_TextRightColor;
        MoveBox();
    }

    /// <summary>
    /// Lifts the box by 3 and shrinks it to 0.8 over 1 s, then ends the problem.
    /// </summary>
    void MoveBox()
    {
        iTween.MoveBy(m_Box, iTween.Hash("y", 3f, "time", 1, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(m_Box, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 0.8f), "time", 1, "easetype", iTween.EaseType.linear));
        Invoke("InvokeFinsh", 1f);
    }

    /// <summary>
    /// Shared ending for every branch, success or failure. It fades the box and then calls Finish.
    /// </summary>
    void InvokeFinsh()
    {
        iTween.ColorTo(m_Box, iTween.Hash("a", 0.4f, "time", 1, "easetype", iTween.EaseType.linear));
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// On success it advances m_currentTest and reports progress as m_currentTest / m_maxTest, for
    /// example 3 / 7 ≈ 0.43. On failure m_currentTest stays the same, the middle beacon is shown
    /// and positioned, and the failure status is reported.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float _statusIndicatorRatio = (float)(m_currentTest) / (float)(m_maxTest);
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(_statusIndicatorRatio);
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
    /// Shifts the beacon to x = -0.8 when the generated operator is Mul; otherwise it sits at the
    /// origin.
    /// </summary>
    void FailedEffect()
    {
        if (m_OperatorTypeIst[m_Operators[m_currentTest]] == (int)OperatorType.Mul)
        {
            p_beaconMiddle.transform.position = new Vector3(-0.8f, 0, 0);
        }
        else
        {
            p_beaconMiddle.transform.position = new Vector3(0, 0, 0);
        }
    }
    #endregion

    #endregion
    #endregion
    #endregion

    #region 公用检查变量
    /// <summary>
    /// Destroys the per-problem parents and standalone objects, which also removes everything
    /// parented under them. It then empties every list that pointed at those objects, because the
    /// builders and AgainClickSetDot only append.
    /// </summary>
    void ClearALLTarget()
    {
        if (m_OperatorGroup != null)
        {
            Destroy(m_OperatorGroup);
        }
        if (m_SugarGroup != null)
        {
            Destroy(m_SugarGroup);
        }
        if (m_MulAndDivGroup != null)
        {
            Destroy(m_MulAndDivGroup);
        }
        if (m_NumPanel != null)
        {
            Destroy(m_NumPanel);
        }
        if (m_MulAndDivEnter != null)
        {
            Destroy(m_MulAndDivEnter);
        }
        if (m_Box != null)
        {
            Destroy(m_Box);
        }
        if (m_Fill != null)
        {
            Destroy(m_Fill);
        }
        if (m_SelectButton != null)
        {
            Destroy(m_SelectButton);
        }
        m_SelectRightIst.Clear();
        m_DivisionSetDotIst.Clear();
        m_DivisionSideIst.Clear();

        m_SelectTargetIst.Clear();
        m_MulSelectTargetIst.Clear();

        m_TargetFinishStartDotIst.Clear();
        m_TargetFinishEndDotIst.Clear();
        m_TargetInitialStartDotIst.Clear();
        m_TargetInitialEndDotIst.Clear();
        m_SelectButtonChildIst.Clear();
    }

    /// <summary>
    /// Resets all per-problem state to the first-phase values and rebuilds the play area for the
    /// current m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        m_duringAnimation = false;
        m_buttonFristNum = 0;
        m_buttonSecondNum = 0;
        m_ResultbuttonNum = 0;
        m_MulAndDivSizeX = 0;
        m_DivColliderOffsetSum = 0;
        m_buttonNumber = 0;
        m_buttonOneNumber = 0;
        m_buttonTenNumber = 0;
        m_StartClickState = false;
        m_IsStartSetLine = false;
        m_IsStartSetLine = false;
        m_IsStartSetLine = false;
        m_IsEndSetLine = false;
        m_CurrentOperatorType = OperatorType.None;
        m_IsSelectButton = false;
        m_IsStartOneNum = false;
        m_IsStartTenNum = false;
        m_IsAddClick = false;
        m_IsClickButton = null;
        BuildSectionUI();
    }
    #endregion

    /// <summary>
    /// The arrange methods handle only the two one-row values; the multi-row values fall through
    /// without moving anything.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal = 0,
        OneRowRandomNumVertical = 1,
        MoreRowFixedNumHorizontal = 2,
        MoreRowFixedNumVertical = 3,
    }

    /// <summary>
    /// Values are stored as ints in m_OperatorTypeIst, so Div equals the literal 3 that level 0
    /// adds. None marks the first phase, before an operation is chosen.
    /// </summary>
    enum OperatorType
    {
        Add = 0,
        Sub = 1,
        Mul = 2,
        Div = 3,
        None = -1,
    }
}
