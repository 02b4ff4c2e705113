/*
 * Runs one section of an arithmetic exercise in which the player builds an expression by picking
 * sugars, group bars or division strips in a row, then watches the picked items collected into a
 * box that shows the result. InitGameVariables generates all m_maxTest problems at the start, and
 * BuildSectionUI builds the scene objects for the round indexed by m_currentTest. Each pick starts
 * a chain of iTween moves and Invoke calls, and each step calls the next by its method name.
 * m_duringAnimation blocks input until a step hands control back. The pick indexes
 * m_buttonFristNum, m_buttonSecondNum and m_ResultbuttonNum are written by the input handlers and
 * read by every later step in the chain. Finish reports success or failure to the base class, and
 * NewTest destroys the round's objects and rebuilds them for the current m_currentTest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Uses the SectionManager members p_assetBundle, p_player, p_statusBar, p_blocked, p_redo,
/// p_iOSConfirmButton and p_beaconMiddle, and the status-bar update calls made in Finish.
/// </summary>
public class MultiplicationAndDivisionRelationshipsBuildExpressionsManager : SectionManager
{
    //变量定义
    //控件
    //其他
    private GameObject m_buttonName;
    /// <summary>
    /// 0-based index of the last sugar in the first pick, so the count it stands for is this value
    /// + 1. It stays 0 until a sugar is hovered or clicked.
    /// </summary>
    private int m_buttonFristNum;
    /// <summary>
    /// Its meaning depends on the operation. For addition it is the index of the last added sugar,
    /// for subtraction the index of the last kept sugar, for multiplication the 0-based index of
    /// the last chosen group, and for division the divisor itself, read from a strip name.
    /// </summary>
    private int m_buttonSecondNum;
    /// <summary>
    /// The count of sugars that the box receives and displays. It is derived from the player's
    /// picks, not from the generated answer.
    /// </summary>
    private int m_ResultbuttonNum;

    /// <summary>
    /// The typed answer on digit-entry rounds, built in ButtonClick and compared in
    /// JudgeResultText.
    /// </summary>
    private int m_buttonNumber;
    private int m_buttonOneNumber;
    private int m_buttonTenNumber;

    /// <summary>
    /// Number of rounds in the section. It sizes every per-round array and is the denominator of
    /// the progress value in Finish.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Read from GameController once in InitGameVariables. It chooses the sizes in InitBaseData and
    /// the level type of every round.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// Index of the current round into all per-round arrays. Only Finish increments it, and only on
    /// a correct round.
    /// </summary>
    private int m_currentTest = 0;
    /// <summary>
    /// The digit or backspace button that received the latest tablet "down". It is cleared on
    /// "exit" from that button and on "up".
    /// </summary>
    private GameObject m_IsClickButton;

    /// <summary>
    /// Set by each judging step and read by Finish to decide between success and failure.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Gate checked first in MouseActions. Every input branch that starts an animation sets it, and
    /// the step that gives control back clears it.
    /// </summary>
    private bool m_duringAnimation = false;
    /// <summary>
    /// False while the first number is being picked. MoveFristText sets it, after which sugar,
    /// group and strip input picks the second operand.
    /// </summary>
    private bool m_StartClickState;
    /// <summary>
    /// True once the digit buttons are shown. From then on sugar, group and strip handlers are
    /// skipped and only the buttons and backspace respond.
    /// </summary>
    private bool m_IsSelectButton;
    private bool m_IsMarkADD;
    private bool m_IsMarkSub;
    private bool m_IsMarkMUL;
    private bool m_IsMarkDiv;
        
    /// <summary>
    /// False while the tens digit of a two-digit answer is expected, and true while the ones digit
    /// is expected. Backspace returns it to false.
    /// </summary>
    private bool m_IsStartOneNum;
    private bool m_IsStartTenNum;

    private bool m_IsAddClick;

    /// <summary>
    /// Per-round first operand. For division rounds it holds the dividend, not the number
    /// originally drawn.
    /// </summary>
    private int[] m_FristNumbers;
    /// <summary>
    /// Per-round second operand: the multiplier (group count) for multiplication and the divisor
    /// for division.
    /// </summary>
    private int[] m_SecondNumbers;
    /// <summary>
    /// Stores an index into m_OperatorTypeIst, not an operator code. Read it as
    /// m_OperatorTypeIst[m_Operators[i]].
    /// </summary>
    private int[] m_Operators;
    /// <summary>
    /// 0 means the result is shown directly. 1 means the player must type the result with the digit
    /// buttons.
    /// </summary>
    private int[] m_LevelType;
    /// <summary>
    /// Per-round expected answer. For division it is the quotient, and its value decides between
    /// the one-digit and two-digit button sets.
    /// </summary>
    private int[] m_InitialResult;    

    /// <summary>
    /// Scratch values for the retry loops in InitGameVariables.
    /// </summary>
    private int m_FristNumberTemp;
    private int m_secondNumberTemp;

    /// <summary>
    /// Horizontal step between neighbouring sugars, passed to ArrangeTarget.
    /// </summary>
    private float m_TargetDistance;
    /// <summary>
    /// Uniform scale of every sugar. It multiplies the borders in all size and position
    /// calculations.
    /// </summary>
    private float m_TargetSclae;
    /// <summary>
    /// How many sugars are in the row. It is also the upper limit for every generated operand and
    /// product.
    /// </summary>
    private int m_TargetNumber;
    private float m_TargetBorderX;
    private float m_TargetBorderY;

    /// <summary>
    /// Character spacing times font size / 100 gives one character width. Half of it, 0.26125,
    /// offsets the tens and ones slots from the fill center.
    /// </summary>
    private float m_TextSpacing = 0.55f;
    private float m_TextFontSize = 95;

    /// <summary>
    /// Font size of the result text created in the box. MoveResultText scales it up to the
    /// expression size.
    /// </summary>
    private int m_TextResultFontSize = 50;

    /// <summary>
    /// World width of one group bar: first number × border × scale. Level 0 with first number 4
    /// gives 3.
    /// </summary>
    private float m_MulAndDivSizeX;
    /// <summary>
    /// Running sum of the strip widths already placed, used as the leftward offset of the next
    /// strip.
    /// </summary>
    private float m_DivColliderOffsetSum;

    /// <summary>
    /// The operation chosen by the latest preview or click. The tablet confirm button and
    /// AgainClickSetDot branch on it.
    /// </summary>
    private OperatorType m_CurrentOperatorType = OperatorType.None;//当前操作类型标记

    /// <summary>
    /// The numeric values match the codes stored in m_OperatorTypeIst, so 2 is multiplication and 3
    /// is division.
    /// </summary>
    private enum OperatorType
    {
        Add = 0,
        Sub = 1,
        Mul = 2,
        Div = 3,
        None = -1,
    }

    /// <summary>
    /// The arrange methods handle only the two OneRow cases. A MoreRow value matches no switch case
    /// and leaves the objects where they are.
    /// </summary>
    private enum ArrangeType
    {
        OneRowRandomNumHorizontal,
        OneRowRandomNumVertical,
        MoreRowFixedNumHorizontal,
        MoreRowFixedNumVertical
    }

    //预制物
    private GameObject m_GroundPrefab;
    /// <summary>
    /// Holds the named goal dots that InitPritAndAllDot finds and positions.
    /// </summary>
    private GameObject m_FunctionGotPrefab;
    private GameObject m_MulAndDivPrefab;//乘法分数的物体
    private GameObject m_MulAndDivEnterPrefab;//乘法分数的物体，用来显示选择乘法个数
    private GameObject m_NumbersPrefab;//数字集合
    private GameObject m_OperatorPrefab;//运算符集合
    private GameObject m_OutLineNumbersPrefab;//带框数字集合
    private GameObject m_OutLineOperatorPrefab;//带框运算符集合
    private GameObject m_NumPanelPrefab;//数字屏幕
    private GameObject m_OneFillPrefab;//1填空
    private GameObject m_TenFillPrefab;//2填空
    private GameObject m_OneSelectButtonPrefab;//1选择按钮
    private GameObject m_TenSelectButtonPrefab;//2选择按钮
    private GameObject m_BoxPrefab;//最终结果容器
    private GameObject m_SugarPrefab;//糖果容器
    private GameObject m_SetLineDotPrefab;//画线路径点
    private GameObject m_TextMeshPrefab;//生成文本物体
    private GameObject m_SidePrefab;//除法盒子两边的条
    private GameObject m_UnEqualPrefab;

    //物体
    private GameObject m_TextMesh;
    //实例化物体
    private GameObject m_Ground;
    /// <summary>
    /// Created once in InitBackGround and not destroyed by ClearALLTarget, so its goal dots persist
    /// across rounds.
    /// </summary>
    private GameObject m_FunctionGot;
    private GameObject m_MulAndDiv;
    private GameObject m_MulAndDivEnter;
    private GameObject m_NumPanel;
    private GameObject m_NumPanelText;
    private GameObject m_Box;
    private GameObject m_BoxText;
    private GameObject m_Sugar;
    private GameObject m_SetLineDot;
    /// <summary>
    /// The most recently created division strip. Each strip is parented under the first group's
    /// "DivisionCollider" child.
    /// </summary>
    private GameObject m_DivisionCollider;
    private GameObject m_Side;
    private GameObject m_UnEqual;
    //实例化合成物体
    private GameObject m_FristNumber;
    private GameObject m_SecondNumber;
    private GameObject m_EqualSign;
    private GameObject m_Operator;
    //生成物体
    private GameObject m_clickFristNumber;
    private GameObject m_clickSecondNumber;
    private GameObject m_clickOperator;
    private GameObject m_clickResult;
    //操作选择物体
    private GameObject m_SelectOneText;
    private GameObject m_SelectTenText;
    private GameObject m_Fill;
    private GameObject m_SelectButton;
    private GameObject m_SelectButtonManager;
    /// <summary>
    /// The two-digit button set's buttons in child order. The first four are the ones enabled for
    /// the tens digit.
    /// </summary>
    private List<Transform> m_SelectButtonChildIst = new List<Transform>();
    private GameObject m_ButtonText;
    private GameObject m_ButtonArrows;
    private GameObject m_ButtonBackspace;
    /// <summary>
    /// The left and right halves of the two-digit fill. The left half shows while the tens digit is
    /// expected, and the right half's "Show" appears for the ones digit.
    /// </summary>
    private GameObject m_TenFillLift;
    private GameObject m_TenFillRight;
    //容器，方便管理destroy 
    private GameObject m_OperatorGroup;
    private GameObject m_SugarGroup;
    private GameObject m_MulAndDivGroup;
    //目标点
    private GameObject m_FristNumGoalDot;
    private GameObject m_SecondNumGoalDot;
    private GameObject m_OperatorGoalDot;
    private GameObject m_EqualSignGoalDot;
    private GameObject m_ResultGoalDot;
    private GameObject m_TargetGoalDot;
    private GameObject m_MulAndDivGoalDot;
    private GameObject m_NumPanelGoalDot;
    private GameObject m_BoxGoalDot;
    private GameObject m_SelectButtonGoalDot;
    private GameObject m_FillGoalDot;

    //List
    private List<GameObject> m_SelectTargetIst = new List<GameObject>();
    /// <summary>
    /// One bar per whole group of the first number that fits in the row. Index 0 is the first
    /// group, which alone carries the division strips.
    /// </summary>
    private List<GameObject> m_MulSelectTargetIst = new List<GameObject>();
    /// <summary>
    /// Side bars of the first group. Bar 0 stays hidden at the left edge, and bars 1..n-1 become
    /// visible as the dividers between n slices.
    /// </summary>
    private List<GameObject> m_DivisionSideIst = new List<GameObject>();
    /// <summary>
    /// Line dots created for a division pick. Their "1" and "2" children become line ends in
    /// AgainClickSetDot.
    /// </summary>
    private List<GameObject> m_DivisionSetDotIst = new List<GameObject>();
    private List<GameObject> m_SelectRightIst = new List<GameObject>();//选择正确的List
    /// <summary>
    /// Start and end points of the lines that Update draws while m_IsStartSetLine is set. The line
    /// i joins element i of each list, so paired lists must stay the same length.
    /// </summary>
    private List<GameObject> m_TargetInitialStartDotIst = new List<GameObject>();
    private List<GameObject> m_TargetInitialEndDotIst = new List<GameObject>();
    /// <summary>
    /// Line end pairs for the sugars that make up the result, filled alongside m_SelectRightIst.
    /// </summary>
    private List<GameObject> m_TargetFinishStartDotIst = new List<GameObject>();
    private List<GameObject> m_TargetFinishEndDotIst = new List<GameObject>();
    /// <summary>
    /// Number sprites taken from the prefab children in order, so the element at index n is used to
    /// show the value n.
    /// </summary>
    private List<GameObject> m_OutLineNumbersIst = new List<GameObject>();
    private List<GameObject> m_NumbersIst = new List<GameObject>();
    /// <summary>
    /// Operator codes offered at this level, filled once by InitBaseData. Levels 0 to 2 add 2 and
    /// 3.
    /// </summary>
    private List<int> m_OperatorTypeIst = new List<int>();
    //连线转换
    private VectorLine m_line;
    private List<VectorLine> m_listLines = new List<VectorLine>();      // List holding all lines we create
    private List<Vector2> m_linePos = new List<Vector2> { Vector2.zero, Vector2.zero };  // Used for creating each line
    /// <summary>
    /// The meeting point above the picked items, where the moving line ends converge and the picked
    /// number appears.
    /// </summary>
    private Vector3 m_tempPosition;
    /// <summary>
    /// Line color for the Vectrosity lines.
    /// </summary>
    private Color32 m_SetLineColor = new Color32(60, 120, 210, 255);
    private bool m_IsStartSetLine;
    private bool m_IsEndSetLine;

    /// <summary>
    /// Colors for a neutral, a correct and a wrong number or operator.
    /// </summary>
    private Color32 m_TextInitColor = new Color32(0, 0, 0, 255);
    private Color32 m_TextRightColor = new Color32(0, 153, 0, 255);
    private Color32 m_TextErrorColor = new Color32(255, 81, 81, 255);
    //背景
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;

    //方法定义

    private void Start()
    {

        // Start runs the setup in a fixed order. Prefabs are loaded before fonts and backgrounds
        // use them, the number lists and m_FunctionGot exist before the first build, and the round
        // data exists before BuildSectionUI reads it.
        BuildCommonUI();

        // It must be 0 before BuildSectionUI, because InitPritAndAllDot looks the goal dots up
        // only when m_currentTest is 0.
        m_currentTest = 0;

        LoadAssetBundle();
		
		InitAllfont();

		InitBackGround();

		InitGameVariables();

		BuildSectionUI();
    }

    private void Update()
    {
        // While blocked, the lines are not redrawn. Each SetLine call rebuilds every line from the
        // current dot positions, so the lines follow dots that iTween is moving.
        if (!p_blocked)
        {
            if (m_IsStartSetLine == true)
            {
                SetLine(m_TargetInitialStartDotIst, m_TargetInitialEndDotIst, 0f, 0f);
            }
            if (m_IsEndSetLine == true)
            {
                SetLine(m_TargetFinishStartDotIst, m_TargetFinishEndDotIst, 0f, 0f);
            }
        }
    }

    protected override void LoadAssetBundle()
    {
        // Every prefab field is filled here from the section's asset bundle by name. All later
        // Init methods instantiate from these fields.
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_Ground");
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_FunctionGot");
        m_MulAndDivPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_MulAndDiv");
        m_MulAndDivEnterPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_MulAndDivEnter");
        m_NumbersPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_Numbers");
        m_OperatorPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_Operator");
        m_OutLineNumbersPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_OutLineNumbers");
        m_OutLineOperatorPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_OutLineOperator");
        m_NumPanelPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_NumPanel");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_TextMesh");
        m_OneFillPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_OneFill");
        m_TenFillPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_TenFill");
        m_OneSelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_OneSelectButton");
        m_TenSelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_TenSelectButton");
        m_BoxPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_Box");
        m_SetLineDotPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_SetLineDot");
        m_SugarPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_Sugar");
        m_SidePrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_Side");
        m_UnEqualPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplicationAndDivisionRelationshipsBuildExpressionsManager_UnEqual");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_030905");
    }

	void InitAllfont()
	{
		// Sets the font on the prefab assets themselves, so every TextMesh instantiated from them
		// later already uses it.
		m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_NumPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_NumPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	//区别Ordering in layer
	void ChangeBackGround(GameObject BG)
	{
		// Reuses the scene object named "Background" and swaps its sprite for the one on the given
		// template.
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;//原先-2放到后面图标和背景后面，因为之前不是当前类

		//如果有Top,生成一个小背景盖住我设计出的空白
		if (BG.transform.Find("Top") != null)
		{
			// The extra top strip is created only when the template has a "Top" child. It is
			// parented to the background so it moves with it.
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			// Sorting order 90 draws the strip above the section's sprites, which use orders
			// around 10 to 20.
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Places the strip so its top edge sits at y = 6, the top of the play area.
			m_BackGroundTop.transform.localPosition = new Vector3(0.0f, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0.0f);
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}

	}

	//背景的配置
	void InitBackGround()
	{
		// The background must be set up before the status bar and ground, which are placed against
		// the same y = ±6 edges.
		ChangeBackGround(m_BackGroundPrefab);

		//状态栏
		float StatusBarPositionY = 6;
		// The status bar's top edge is aligned to y = 6, and the ground's bottom edge to y = -6
		// below.
		p_statusBar.transform.position = new Vector3(0, StatusBarPositionY - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0.0f);

		//将Numbers分割成数组
		foreach (Transform i in m_OutLineNumbersPrefab.transform)
		{
			// The child order of the outlined-number prefab maps each child's index to the number
			// shown.
			m_OutLineNumbersIst.Add(i.gameObject);
		}
		foreach (Transform i in m_NumbersPrefab.transform)
		{
			m_NumbersIst.Add(i.gameObject);
		}

		//生成地面
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "GreenGround";
        m_Ground.transform.localScale = Vector3.one;
        m_Ground.transform.position = new Vector3(0, -StatusBarPositionY + m_Ground.GetComponent<Renderer>().bounds.extents.y, 0.0f);

        //生成屏幕
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGotPrefab";
        m_FunctionGot.transform.position = Vector3.zero;
	}

    //初始化关卡数据
    void InitBaseData()
    {
		// A sugar's size is treated as 1 × 1 before scaling. All spacing, collider and line math
		// multiplies by these borders and by m_TargetSclae.
		m_TargetBorderX = 1;
		m_TargetBorderY = 1;
        // Each level sets the sugar count, spacing and scale. The spacing equals the scale so that
        // neighbouring sugars touch (border 1 × scale).
        if (m_currentLevel == 0)
        {
            m_TargetDistance = 0.75f;
            m_TargetSclae = 0.75f;
            m_TargetNumber = 20;
            // Levels 0-2 offer only multiplication (2) and division (3), so the add and sub
            // branches never get picked here.
            m_OperatorTypeIst.Add(2);
			m_OperatorTypeIst.Add(3);
        }
        else if (m_currentLevel == 1)
        {
            m_TargetDistance = 0.5f;
            m_TargetSclae = 0.5f;
            m_TargetNumber = 30;
            m_OperatorTypeIst.Add(2);
            m_OperatorTypeIst.Add(3);
        }
        else if (m_currentLevel == 2)
        {
            m_TargetDistance = 0.5f;
            m_TargetSclae = 0.5f;
            m_TargetNumber = 30;
            m_OperatorTypeIst.Add(2);
            m_OperatorTypeIst.Add(3);
        }
        else if (m_currentLevel == 3)
        {
            Debug.Log("超出关卡设定");
        }
        else
        {
            Debug.Log("超出关卡设定");
        }
    }

    //初始化数据
    protected override void InitGameVariables()
    {
        // The level is read once per section. Every round then uses the same sizes and operator
        // list.
        m_currentLevel = GameController.Instance.currentLevel;

        // It must run before the arrays are filled, because the loops below read m_TargetNumber
        // and m_OperatorTypeIst.
        InitBaseData();

        // Every per-round array has m_maxTest entries and is indexed by m_currentTest.
        m_FristNumbers = new int[m_maxTest];
        m_SecondNumbers = new int[m_maxTest];
        m_Operators = new int[m_maxTest];
        m_LevelType = new int[m_maxTest];
        m_InitialResult = new int[m_maxTest];

        // Retry flags for the loops below. Each loop redraws until its condition accepts the draw.
        bool isStillExtra = false;
        bool IsGoodResult = false;

        for (int i = 0; i < m_maxTest; i++)
        {
            //确定关卡类型
            if (m_currentLevel == 0)
            {
                m_LevelType[i] = 0;
            }
            else if (m_currentLevel == 1 || m_currentLevel == 2)
            {
                m_LevelType[i] = 1;
            }
            else
            {
                Debug.Log("超出关卡设定");
            }

            //确定Operator
            m_Operators[i] = Random.Range(0, m_OperatorTypeIst.Count);
			isStillExtra = true;

			// Redraws the first operand until it differs from the stored first number of the
			// previous round. After a division round that stored number is the dividend, so after
			// 12 ÷ 3 only 12 is avoided next.
			while(isStillExtra)
			{
	            //确定FristNumber
	            if (m_OperatorTypeIst[m_Operators[i]] == 0)
	            {
	                // Addition draws 1..m_TargetNumber - 1, which leaves room for a second operand
	                // of at least 1 within the sum limit.
	                m_FristNumberTemp = Random.Range(1, m_TargetNumber);
	            }
	            else if (m_OperatorTypeIst[m_Operators[i]] == 1)
	            {
	                // Subtraction draws at least 2, so a second operand of 1 always gives a
	                // positive difference.
	                m_FristNumberTemp = Random.Range(2, m_TargetNumber);
	            }
	            else if (m_OperatorTypeIst[m_Operators[i]] == 2)
	            {
	                // The upper bound of Random.Range for ints is exclusive. At level 0 this gives
	                // 2..10, so at least one multiplier from 2 to 9 keeps the product within 20.
	                m_FristNumberTemp = Random.Range(2, m_TargetNumber / 2 + 1);
	            }
	            else if (m_OperatorTypeIst[m_Operators[i]] == 3)
	            {
	                // At level 0 this gives 2..9. Combined with the 10 < product < 20 test below,
	                // a valid divisor always exists, so the retry loop ends.
	                m_FristNumberTemp = Random.Range(2, m_TargetNumber / 2);
	            }

	            // The first round has no earlier number to compare against, so its first draw is
	            // accepted.
	            if (i == 0)
	            {
	            	m_FristNumbers[i] = m_FristNumberTemp;
	            	isStillExtra = false;
	            }
	            else if(m_FristNumbers[i-1] != m_FristNumberTemp)
	            {
	            	m_FristNumbers[i] = m_FristNumberTemp;
	            	isStillExtra = false;
	            }
			}

            //确定SecondNumber
            if (m_OperatorTypeIst[m_Operators[i]] == 0)
            {
            	IsGoodResult = true;
                while (IsGoodResult)
                {
	                // Any second operand from 1 up to m_TargetNumber minus the first number keeps
	                // the sum within the row.
	                m_secondNumberTemp = Random.Range(1, m_TargetNumber);
	                if (m_FristNumbers[i] + m_secondNumberTemp <= m_TargetNumber)
	                {
	                    m_SecondNumbers[i] = m_secondNumberTemp;
	                    m_InitialResult[i] = m_FristNumbers[i] + m_SecondNumbers[i];
	                    IsGoodResult = false;
	                }
                }
            }

            else if (m_OperatorTypeIst[m_Operators[i]] == 1)
            {
                IsGoodResult = true;
                while (IsGoodResult)
                {
                    // The first number is at least 2, so a second operand of 1 always passes the
                    // check below and the loop ends.
                    m_secondNumberTemp = Random.Range(1, m_TargetNumber);
                    // The difference must stay above zero, so subtraction never asks for an empty
                    // result.
                    if (m_FristNumbers[i] - m_secondNumberTemp > 0)
                    {
                        m_SecondNumbers[i] = m_secondNumberTemp;
                        m_InitialResult[i] = m_FristNumbers[i] - m_SecondNumbers[i];
                        IsGoodResult = false;
                    }
                }
            }

            else if (m_OperatorTypeIst[m_Operators[i]] == 2)
            {
                IsGoodResult = true;
                while (IsGoodResult)
                {
                    // The multiplier is drawn from 2..9 and retried until the product fits within
                    // m_TargetNumber.
                    m_secondNumberTemp = Random.Range(2, 10);
                    // At level 1 the first number is 2..15, so even 15 × 2 = 30 fits within the 30
                    // sugars.
                    if (m_FristNumbers[i] * m_secondNumberTemp <= m_TargetNumber)
                    {
                        m_SecondNumbers[i] = m_secondNumberTemp;
                        // The stored second number is the multiplier. JudgeMulSecondText compares
                        // it with the number of groups picked.
                        m_InitialResult[i] = m_FristNumbers[i] * m_SecondNumbers[i];
                        IsGoodResult = false;
                    }
                }
            }
            else if (m_OperatorTypeIst[m_Operators[i]] == 3)
            {
                IsGoodResult = true;
                while (IsGoodResult)
                {
                    // The divisor comes from 2..9, the same range as the multiplier, so the
                    // dividend is always a table product.
                    m_secondNumberTemp = Random.Range(2, 10);
                    // Division is generated backwards from a product that must fall strictly
                    // between 10 and m_TargetNumber.
                    if (m_FristNumbers[i] * m_secondNumberTemp < m_TargetNumber && m_FristNumbers[i] * m_secondNumberTemp > 10)
                    {
                        m_SecondNumbers[i] = m_secondNumberTemp;
                        m_InitialResult[i] = m_FristNumbers[i];
                        // The dividend replaces the first number and the original first number
                        // becomes the expected quotient. Drawing 4 and 3 stores 12 here, 3 as the
                        // divisor and 4 as the result, shown as 12 ÷ 3.
                        m_FristNumbers[i] = m_FristNumbers[i] * m_SecondNumbers[i];
                        IsGoodResult = false;
                    }
                }
            }
        }
    }

    //给终点赋值
    void InitPritAndAllDot()
    {
        // The goal dots live under m_FunctionGot, which survives NewTest, so they are looked up
        // once and only repositioned on later rounds.
        if (m_currentTest == 0)
        {
            //初始化方法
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

        //公式Dot
        m_FristNumGoalDot.transform.localPosition = new Vector3(-0.95f, 4, 0);
        m_OperatorGoalDot.transform.localPosition = new Vector3(0, 4, 0);
        m_SecondNumGoalDot.transform.localPosition = new Vector3(0.95f, 4, 0);
        m_EqualSignGoalDot.transform.localPosition = new Vector3(1.9f, 4, 0);
        m_ResultGoalDot.transform.localPosition = new Vector3(2.85f, 4, 0);
        //具体操作Dot
        m_TargetGoalDot.transform.localPosition = new Vector3(-(m_TargetNumber / 2.0f * m_TargetBorderX - m_TargetBorderX / 2.0f) * m_TargetSclae, 0, 0);
        // The first group is centered over the first m_FristNumbers sugars. Level 0 with first
        // number 4: -10 * 0.75 + 4 * 0.75 / 2 = -6.
        m_MulAndDivGoalDot.transform.localPosition = new Vector3((-m_TargetNumber / 2.0f * m_TargetBorderX) * m_TargetSclae + m_FristNumbers[m_currentTest] * m_TargetBorderX * m_TargetSclae / 2.0f, m_TargetGoalDot.transform.position.y - (m_TargetBorderY / 2.0f) * m_TargetSclae - 0.7f, 0);
        // The number panel sits just above the sugar row: the target dot's height + 0.375 + 0.1 at
        // level 0.
        m_NumPanelGoalDot.transform.localPosition = new Vector3(m_TargetGoalDot.transform.position.x, m_TargetGoalDot.transform.position.y + (m_TargetBorderY / 2.0f) * m_TargetSclae + 0.1f, 0);
        //容器
        m_BoxGoalDot.transform.localPosition = new Vector3(0, -3.5f, 0);
        //操作按钮
        m_SelectButtonGoalDot.transform.localPosition = new Vector3(2.85f, 2.5f, 0);
        //填空
        m_FillGoalDot.transform.localPosition = new Vector3(2.85f, 4, 0);
    }

    //生成该关卡所需物体
    protected override void BuildSectionUI()
    {
        // The player is hidden for the whole round and reappears in Finish. It is set on the
        // ground's top edge at x = -8.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.gameObject.SetActive(false);
        p_player.transform.localScale = new Vector3(1, 1, 1);
        // Stands the player on top of the ground, sunk 0.1 into it.
        p_player.transform.position = new Vector3(-8, m_Ground.GetComponent<Renderer>().bounds.max.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.1f, 0);
        // Sorting order 20 draws the player above the sugars and the operation bars.
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        //输出初始位置
        InitPritAndAllDot();
        //初始化容器-必须在所需物体生成前定义
        InitGroup();
        //糖果容器
        InitBox();
        //生成实际操作目标
        InitSugar();
        // Builds the group bars from m_FristNumbers for this round. For division that value is the
        // dividend, so 12 of 20 sugars gives a single group carrying the strips.
        InitMulAndDiv();
        //隐藏选择除数出界时所剩的多余目标
        for (int i = 0; i < m_MulSelectTargetIst.Count; i++)
        {
            // Group bars start without their idle, bottom and pole parts. Hover and click show
            // only the parts that are being previewed.
            m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
            m_MulSelectTargetIst[i].transform.Find("Buttom").gameObject.SetActive(false);
            m_MulSelectTargetIst[i].transform.Find("Pole").gameObject.SetActive(false);
        }
        //初始化选择数字面板
        InitPanel();
        //数字与运算符
        InitOperator();
        //选择按钮和填写填空位
        if (m_LevelType[m_currentTest] == 1)
        {
            // Digit buttons and the fill exist only on digit-entry rounds. SecondMoveAfter and
            // ButtonClick touch them only on those rounds.
            InitSelectButton();
            InitFill();
        }
    }

    //初始化容器
    void InitGroup()
    {
        //运算操作
        m_OperatorGroup = new GameObject("OperatorGroup");
        m_OperatorGroup.transform.position = Vector3.zero;

        //糖果容器
        m_SugarGroup = new GameObject("SugarGroup");
        m_SugarGroup.transform.position = Vector3.zero;

        //乘除分数容器
        m_MulAndDivGroup = new GameObject("MulAndDivGroup");
        m_MulAndDivGroup.transform.transform.position = Vector3.zero;
    }

    //容器
    void InitBox()
    {
        // The box stays hidden until ShowBoxTarget. Its "Dot" child is the target the collected
        // sugars move to.
        m_Box = Instantiate(m_BoxPrefab);
        m_Box.name = "Box";
        m_Box.transform.position = m_BoxGoalDot.transform.position;
        m_Box.SetActive(false);
        // The text starts empty. ShowResult writes the collected count into it.
        m_BoxText = m_Box.transform.Find("Text").gameObject;
        m_BoxText.GetComponent<TextMesh>().text = null;
        // The lid starts 1.75 above the box and hidden. CloseBox shows it and moves it down by 1
        // to close the box.
        m_Box.transform.Find("Head").localPosition = new Vector3(0, 1.75f, 0);
        m_Box.transform.Find("Head").gameObject.SetActive(false);
        m_Box.transform.Find("Rim").gameObject.SetActive(false);
    }

    //糖果
    void InitSugar()
    {
        // One sugar per slot in the row. Level 0 creates 20 and levels 1 and 2 create 30.
        for (int i = 0; i < m_TargetNumber; i++)
        {
            m_Sugar = Instantiate(m_SugarPrefab);
            // The name is the sugar's 0-based index. The input code parses it as the number
            // picked, so renaming breaks the arithmetic.
            m_Sugar.name = i.ToString();
            m_Sugar.transform.parent = m_SugarGroup.transform;
            // Every sugar starts on the row's first position. ArrangeTarget below then spreads
            // them.
            m_Sugar.transform.localPosition = m_TargetGoalDot.transform.position;
            m_Sugar.transform.localScale = new Vector3(m_TargetSclae, m_TargetSclae, m_TargetSclae);
            // Every sugar gets a "Dot" child just above its top edge. Its "1" and "2" children are
            // the two ends that the connecting lines are drawn between.
            InitSetLine(m_Sugar, new Vector3(0, m_TargetBorderY * m_TargetSclae / 2.0f + 0.1f, 0));
            m_Sugar.AddComponent<OnMouseAction>();
            m_SelectTargetIst.Add(m_Sugar);
        }
        // Chains the sugars m_TargetDistance apart from the first one, so 20 sugars at 0.75 span
        // from -7.125 to 7.125 at level 0.
        ArrangeTarget(m_SelectTargetIst, m_TargetDistance, 0, ArrangeType.OneRowRandomNumHorizontal);
    }

    //初始化乘除选择物体
    void InitMulAndDiv()
    {
        // One group for each whole multiple of the first number that fits in the row. 20 sugars
        // with first number 6 give 3 groups, and integer division drops the remainder.
        for (int i = 0; i < m_TargetNumber / m_FristNumbers[m_currentTest]; i++)
        {
            m_MulAndDiv = Instantiate(m_MulAndDivPrefab);
            // The name is the group's 0-based index, parsed on hover and click.
            m_MulAndDiv.name = i.ToString();
            m_MulAndDiv.transform.parent = m_MulAndDivGroup.transform;
            // All groups start on the group anchor, and the ArrangeTarget call after the loop
            // spaces them.
            m_MulAndDiv.transform.localPosition = m_MulAndDivGoalDot.transform.position;

            //数据
			m_MulAndDivSizeX = m_FristNumbers[m_currentTest] * m_TargetBorderX * m_TargetSclae;
            // The idle bar is stretched to the group width. With first number 4 at level 0 that is
            // 3 world units.
            m_MulAndDiv.transform.Find("Idle").localScale = new Vector3(m_MulAndDivSizeX, 1, 1);
            // The bottom bar is a quarter sugar shorter than the group, which leaves a gap between
            // neighbouring groups.
            m_MulAndDiv.transform.Find("Buttom").localScale = new Vector3((m_FristNumbers[m_currentTest] - 0.25f) * m_TargetBorderX * m_TargetSclae, 1, 1);

            //第一个需要限定碰撞方式
            if (i == 0 && m_FristNumbers[m_currentTest] != 1)
            {
				InitMultiplicationCollider(m_MulAndDiv,false);
				// One side bar is made per possible slice, and all of them start hidden at the
				// group's left edge. ArrangeSelectSmallMark spreads them when a divisor is
				// hovered.
				InitDivSide(m_MulAndDiv.transform.Find("Pole").gameObject, new Vector3(-m_MulAndDivSizeX / 2.0f, 0,0));
                InitDivisionCollider(m_MulAndDiv.transform.Find("DivisionCollider").gameObject);
            }
            else
            {
                InitMultiplicationCollider(m_MulAndDiv,true);
            }

            //初始化自己的Hook
            InitSetLine(m_MulAndDiv, new Vector3(0, m_TargetBorderY * m_TargetSclae + 0.8f, 0));

            m_MulAndDiv.AddComponent<OnMouseAction>();
            m_MulSelectTargetIst.Add(m_MulAndDiv);
        }
        // Created after the loop, because it reads the final m_MulAndDivSizeX and the group anchor
        // position.
        InitMulAndDivEnter();
        // Groups are spaced one group width apart, so they sit end to end and each covers its run
        // of sugars.
        ArrangeTarget(m_MulSelectTargetIst, m_FristNumbers[m_currentTest] * m_TargetBorderX * m_TargetSclae, 0, ArrangeType.OneRowRandomNumHorizontal);
    }

    //除法两侧的条
    void InitDivSide(GameObject parent, Vector3 LPos)
    {
        for (int i = 0; i < m_FristNumbers[m_currentTest]; i++)
        {
            // One bar per unit of the first number gives enough dividers for any divisor up to
            // that number.
            m_Side = Instantiate(m_SidePrefab);
            m_Side.name = "Side";
            m_Side.transform.parent = parent.transform;
            m_Side.transform.localPosition = LPos;
            // The bar is 0.2 taller than a scaled sugar, so it reaches past the sugar's top and
            // bottom edges.
            m_Side.transform.localScale = new Vector3(1, m_TargetBorderY * m_TargetSclae + 0.2f, 1);//差一点1%
            // Hidden until a divisor is previewed. The hover handlers enable bars 1..n-1 only.
            m_Side.GetComponent<SpriteRenderer>().enabled = false;
            m_DivisionSideIst.Add(m_Side);
        }
    }

    //选择除法按钮出现时，触发管理小方块遮盖动作。第一个除数不可选出多个，其他可以选择多个
    void ArrangeSelectSmallMark(List<GameObject> Ist, int CurrentNum)
    {
        // With a divisor of n the side bars are spaced W / n apart, marking n equal slices. With 0
        // they are all stacked again at the first bar's position.
        if (CurrentNum > 0)
        {
            // The first bar stays at the left edge -W/2. With W = 3 and divisor 3 the bars go to
            // -1.5, -0.5 and 0.5, and the two visible ones split the group into three 1-wide
            // slices.
            float TargetdistanceX = m_MulAndDivSizeX / (float)CurrentNum;
            ArrangeFixedNumberTarget(Ist, TargetdistanceX, 0, ArrangeType.OneRowRandomNumHorizontal, CurrentNum);
        }
        else
        {
            ArrangeFixedNumberTarget(Ist, 0, 0, ArrangeType.OneRowRandomNumHorizontal, Ist.Count);
        }
    }

    //生成乘除选择限制碰撞器
    void InitMultiplicationCollider(GameObject Obj, bool IsFull)
    {
		// A full collider covers the whole group. The half collider covers only the right half,
		// offset by a quarter width, so it does not overlap the division strips on the left half.
		if (IsFull)
		{
	        // The full collider is used for every group but the first one, or for the first group
	        // when the first number is 1 and there are no strips.
	        Obj.AddComponent<BoxCollider2D>();
			Obj.GetComponent<BoxCollider2D>().size = new Vector2(m_MulAndDivSizeX, 1);
            Obj.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0);
		}
		else
		{
	        Obj.AddComponent<BoxCollider2D>();
			Obj.GetComponent<BoxCollider2D>().size = new Vector2(m_MulAndDivSizeX / 2.0f, 1);
	        Obj.GetComponent<BoxCollider2D>().offset = new Vector2(m_MulAndDivSizeX / 4.0f, 0);
		}
    }

    //生成除号空心线
    void InitDivisionCollider(GameObject parent)
    {
		// Reset per call, because each strip's offset is the sum of the strip widths placed before
		// it.
		m_DivColliderOffsetSum = 0;
		// Strips run from the center of the first group leftwards, one per divisor from 2 to the
		// first number. Strip i spans the width from 1/(i+1) to 1/i of the group, so the strips
		// grow narrower outwards.
		for (int i = 2; i <= m_FristNumbers[m_currentTest]; i++)
        {
        	// The strip's name is its divisor, and the input handlers parse it with int.Parse. Its
        	// parent must stay named "DivisionCollider" for the click to be routed here.
        	m_DivisionCollider = new GameObject();
            m_DivisionCollider.name = i.ToString();
            m_DivisionCollider.transform.parent = parent.transform;
            m_DivisionCollider.transform.localPosition = Vector3.zero;
            m_DivisionCollider.AddComponent<BoxCollider2D>();
			m_DivisionCollider.AddComponent<OnMouseAction>();

			// The last strip takes whatever is left of the left half, so the strips always fill it
			// exactly.
			if (i == m_FristNumbers[m_currentTest])
			{
				// With W = 3 and first number 4, strips 2 and 3 take 0.5 and 0.25. Strip 4 takes
				// 1.5 - 0.75 = 0.75 with offset -1.125, covering -0.75 to -1.5.
				float ColliderSizeX = m_MulAndDivSizeX / 2 - m_DivColliderOffsetSum;

				m_DivisionCollider.GetComponent<BoxCollider2D>().size = new Vector2(ColliderSizeX, 1);
            	m_DivisionCollider.GetComponent<BoxCollider2D>().offset = new Vector2(-(ColliderSizeX / 2 + m_DivColliderOffsetSum), 0);
			}
			else
			{
	            // With W = 3, strip 2 is (1/2 - 1/3) * 3 = 0.5 wide, and its offset -0.25 starts
	            // it at the center. Strip 3 is 0.25 wide, from -0.5 to -0.75.
	            float ColliderSizeX = (1.0f / i - 1.0f / (i + 1)) * m_MulAndDivSizeX;
	            m_DivisionCollider.GetComponent<BoxCollider2D>().size = new Vector2(ColliderSizeX, 1);
	            m_DivisionCollider.GetComponent<BoxCollider2D>().offset = new Vector2(-(ColliderSizeX / 2.0f + m_DivColliderOffsetSum), 0);
				m_DivColliderOffsetSum = m_DivColliderOffsetSum + ColliderSizeX;
			}
        }
    }

    //生成数值测量Dot
    void InitSetLine(GameObject parent, Vector3 LPos)
    {
        // The dot is parented, so it moves with its sugar or group. Code elsewhere finds its ends
        // as "Dot/1" and "Dot/2".
        m_SetLineDot = Instantiate(m_SetLineDotPrefab);
        m_SetLineDot.name = "Dot";
        m_SetLineDot.transform.parent = parent.transform;
        m_SetLineDot.transform.localPosition = LPos;
    }

    //生成乘除横线物体MulAndDivEnter
    void InitMulAndDivEnter()
    {
        // The bar that shows how much of the row the previewed operation covers.
        m_MulAndDivEnter = Instantiate(m_MulAndDivEnterPrefab);
        m_MulAndDivEnter.name = "MulAndDivEnter";
        // Starts at the left edge of the first group, where both the multiplication and the
        // division previews begin.
        m_MulAndDivEnter.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x - m_MulAndDivSizeX / 2, m_MulAndDivGoalDot.transform.position.y, 0);
        // Zero width keeps it invisible until RefurbishMulAndDivEnter sets a width.
        m_MulAndDivEnter.transform.localScale = new Vector3(0, 1, 1);
    }

    //生成数字与运算符
    void InitOperator()
    {
        // Number sprites are picked by indexing the prefab's children with the value, so the child
        // order must match the digits up to m_TargetNumber.
        m_FristNumber = Instantiate(m_OutLineNumbersIst[m_FristNumbers[m_currentTest]]);
        m_FristNumber.name = "FristNumber";
        m_FristNumber.transform.parent = m_OperatorGroup.transform;
        // The outlined first number waits in the operator slot as the prompt, and MoveFristText
        // hides it once the player's number arrives.
        m_FristNumber.transform.localPosition = m_OperatorGoalDot.transform.position;


        // The outlined second number stays hidden until the first number is confirmed, and
        // FristMoveAfter shows it.
        m_SecondNumber = Instantiate(m_OutLineNumbersIst[m_SecondNumbers[m_currentTest]]);
        m_SecondNumber.name = "SecondNumber";
        m_SecondNumber.transform.parent = m_OperatorGroup.transform;
        m_SecondNumber.SetActive(false);

        // The operator object is named after its operator. Each judging step compares this name
        // with the picked operator's name, so both must use "Add", "Sub", "Mul" and "Div".
        m_Operator = Instantiate(m_OutLineOperatorPrefab);
        m_Operator.transform.parent = m_OperatorGroup.transform;
        // At levels 0 to 2 only the Mul and Div branches can run, so picking addition or
        // subtraction in those rounds fails the name comparison.
        if (m_OperatorTypeIst[m_Operators[m_currentTest]] == 0)
        {
            m_Operator.transform.Find("Add").gameObject.SetActive(true);
            m_Operator.name = "Add";
            m_Operator.transform.localPosition = m_OperatorGoalDot.transform.position;
            m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
        }
        else if (m_OperatorTypeIst[m_Operators[m_currentTest]] == 1)
        {
            m_Operator.transform.Find("Sub").gameObject.SetActive(true);
            m_Operator.name = "Sub";
            m_Operator.transform.localPosition = m_OperatorGoalDot.transform.position;
            m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
        }
        else if (m_OperatorTypeIst[m_Operators[m_currentTest]] == 2)
        {
            m_Operator.transform.Find("Mul").gameObject.SetActive(true);
            m_Operator.name = "Mul";
            m_Operator.transform.localPosition = m_OperatorGoalDot.transform.position;
            // For multiplication the second number goes in the first slot and the chosen first
            // number moves to the second slot in MoveFristText, so the expression reads group
            // count × group size.
            m_SecondNumber.transform.localPosition = m_FristNumGoalDot.transform.position;
        }
        else if (m_OperatorTypeIst[m_Operators[m_currentTest]] == 3)
        {
            m_Operator.transform.Find("Div").gameObject.SetActive(true);
            m_Operator.name = "Div";
            m_Operator.transform.localPosition = m_OperatorGoalDot.transform.position;
            m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
        }
        // The operator stays hidden until FristMoveAfter, and the picked operator later replaces
        // it in SecondMoveAfter.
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
            // Levels with digit entry start with the "not equal" sign and swap it for "equal" in
            // ResultMoveAfter once the typed answer matches.
            m_EqualSign.transform.Find("UnEqual").gameObject.SetActive(true);
            m_EqualSign.SetActive(false);
        }
    }

    //初始化选择数字面板
    void InitPanel()
    {
        // The panel shows the running count while the first number is previewed and is hidden
        // otherwise.
        m_NumPanel = Instantiate(m_NumPanelPrefab);
        m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
        m_NumPanelText = m_NumPanel.transform.Find("Text").gameObject;
        m_NumPanel.SetActive(false);
    }

    //初始化操作按钮
    void InitSelectButton()
    {
        //m_InitialResult[m_currentTest]>=10时生成两个选择按钮
        if (m_InitialResult[m_currentTest] >= 10)
        {
            // Two-digit answers use the button set with tens and ones entry. One-digit answers use
            // the simpler set below.
            m_SelectButton = Instantiate(m_TenSelectButtonPrefab);
            m_SelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
            m_SelectButton.name = "SelectButton";
            m_SelectButtonManager = m_SelectButton.transform.Find("ButtonManager").gameObject;
            foreach (Transform i in m_SelectButtonManager.transform)
            {
                //全部初始都改成灰色
                iTween.ColorTo(i.gameObject, iTween.Hash("a", 0.5f, "time", 0));
                // Sorting order 10 keeps each button's digit above the button sprite.
                i.transform.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
                m_SelectButtonChildIst.Add(i);
            }
            // Only the first four buttons are enabled for the tens digit. The others stay dim
            // until the ones digit is being entered.
            for (int i = 0; i < 4; i++)
            {
                //选择需要变为白色
                iTween.ColorTo(m_SelectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
                // A collider is added only when the button has none, so reused buttons keep their
                // existing size.
                if (m_SelectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
                {
                    m_SelectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
                }
                if (m_SelectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
                {
                    m_SelectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
                }
            }
            m_ButtonText = m_SelectButton.transform.Find("UnitText").gameObject;
            m_ButtonArrows = m_SelectButton.transform.Find("Arrows").gameObject;
            m_ButtonBackspace = m_SelectButton.transform.Find("Backspace").gameObject;
            // Backspace needs its own handler, because it sits outside "ButtonManager" and is
            // matched by name.
            m_ButtonBackspace.AddComponent<OnMouseAction>();
            m_ButtonText.GetComponent<TextMesh>().text = "十位";
            // The arrow points at the tens slot, which is half a character left of the fill
            // center: 0.55 * 95 / 100 / 2 = 0.26125.
            m_ButtonArrows.transform.localPosition = new Vector3(-m_TextSpacing * m_TextFontSize / 100 / 2, 0.75f, 0);
            // Backspace appears only after the tens digit has been entered.
            m_ButtonBackspace.SetActive(false);
        }
        else
        {
            // In the one-digit set every button responds from the start, and none is dimmed.
            m_SelectButton = Instantiate(m_OneSelectButtonPrefab);
            m_SelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
            m_SelectButton.name = "SelectButton";
            m_ButtonArrows = m_SelectButton.transform.Find("Arrows").gameObject;
            foreach(Transform i in m_SelectButton.transform.Find("ButtonManager"))
            {
                i.gameObject.AddComponent<OnMouseAction>();
                i.transform.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
            }
        }
        // Hidden until MoveOperatorAndShowSelectButton slides the buttons in.
        m_SelectButton.SetActive(false);
    }

    //初始化文字填空
    void InitFill()
    {
        //m_InitialResult[m_currentTest]>=10时生成两个填空位
        if (m_InitialResult[m_currentTest] >= 10)
        {
            // The fill layout matches the button set: two slots when the answer has two digits,
            // one slot otherwise.
            m_Fill = Instantiate(m_TenFillPrefab);
            m_Fill.transform.position = m_FillGoalDot.transform.position;
            m_Fill.name = "Fill";
            m_TenFillLift = m_Fill.transform.Find("LiftFill").gameObject;
            m_TenFillRight = m_Fill.transform.Find("RightFill").gameObject;
            // The left slot is shown as the active one. The right slot's "Show" appears once the
            // tens digit is entered.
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

    //横向一行排列物体，List容器/物体横向距离/物体纵向距离/排列类型/物体列表长度
    void ArrangeFixedNumberTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int FixedNum)
    {
        // Unlike ArrangeTarget, an empty list is skipped silently. FixedNum must not exceed the
        // list length, because the loop indexes up to FixedNum - 1.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    {
                        // Each object is placed relative to the one before it, so the first one
                        // keeps its own position and sets where the row starts. Only the first
                        // FixedNum objects are moved.
                        for (int i = 1; i < FixedNum; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    {
                        for (int i = 1; i < FixedNum; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                    }
                    break;
            }
        }
    }

    //横向一行排列物体，List容器/物体横向距离/物体纵向距离/排列类型
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // The first element is the fixed anchor, so the caller must place it before calling.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    {
                        // Chains positions from element 0 in the same way, so every element after
                        // the first ends up ObjdistanceX further right than the previous one.
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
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
            // Logs an error and moves nothing when the list is empty.
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    //连线/列表
    void SetLine(GameObject obj, List<GameObject> objList, float excursionObj, float excursionList)
    {
        // The old lines are destroyed first, so repeated calls replace the lines instead of
        // stacking them.
        ClearLine();

        for (int i = 0; i < objList.Count; i++)
        {
            // Draws from one fixed point to each element of the list, shifting the x of each end
            // by its offset.
            m_linePos[0] = new Vector2(obj.transform.position.x + excursionObj, obj.transform.position.y);
            m_linePos[1] = new Vector2(objList[i].transform.position.x + excursionList, objList[i].transform.position.y);

            // A Discrete line with two points is a single segment, 0.05 wide.
            m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = transform;
            m_line.color = m_SetLineColor;
            m_line.Draw();
            m_listLines.Add(m_line);
        }

        // If the canvas named VectorCanvas is present, it is switched to world space at sorting
        // order 10, so the lines draw among the sprites instead of over the screen.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject Canvas = GameObject.Find("VectorCanvas");
            Canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            Canvas.GetComponent<Canvas>().sortingLayerName = "Default";
            Canvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }

    //连线/列表TargetDot
    void SetLine(List<GameObject> targetList, List<GameObject> objList, float excursionObj, float excursionList)
    {
        // Update calls this every frame while a line flag is set, so the lines are rebuilt from
        // the dots' current positions each frame.
        ClearLine();

        // Pairs by index and loops over objList, so targetList needs at least as many elements.
        for (int i = 0; i < objList.Count; i++)
        {
            // The y offsets move both ends vertically. The caller in Update passes 0 for both.
            m_linePos[0] = new Vector2(targetList[i].transform.position.x, targetList[i].transform.position.y + excursionObj);
            m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y + excursionList);

            m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = transform;
            m_line.color = m_SetLineColor;
            m_line.Draw();
            m_listLines.Add(m_line);
        }

        if (GameObject.Find("VectorCanvas"))
        {
            GameObject Canvas = GameObject.Find("VectorCanvas");
            Canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            Canvas.GetComponent<Canvas>().sortingLayerName = "Default";
            Canvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }

    //清除连线缓冲区
    void ClearLine()
    {
        for (int i = 0; i < m_listLines.Count; i++)
        {
            // Destroy takes the whole list, so the lines are released together and the list is
            // then emptied for the next draw.
            VectorLine.Destroy(m_listLines);
        }
        // After clearing, m_listLines holds only the lines of the next draw.
        m_listLines.Clear();
    }

    //重做当前Test
    void RedoCurrentTest()
    {
        // Redo is ignored while an animation chain runs, so it cannot cut a chain halfway.
        if (!m_duringAnimation)
        {
			ChangeiOSConfirmButton(false);
            // Marking the round incorrect here keeps a later Finish from counting the abandoned
            // attempt.
            m_currentTestIsCorrect = false;
            // m_currentTest is unchanged and the problems were generated in advance, so the redo
            // rebuilds the same numbers.
            NewTest();
        }
    }

	void IpadSelectButtonType(string Type)
	{
		// Sets exactly one of the four mark flags per known string. Any other string leaves all
		// four as they were.
		switch (Type)
		{
			case "add":
				m_IsMarkADD = true;
				m_IsMarkSub = false;
				m_IsMarkMUL = false;
				m_IsMarkDiv = false;
			break;
			case "sub":
				m_IsMarkADD = false;
				m_IsMarkSub = true;
				m_IsMarkMUL = false;
				m_IsMarkDiv = false;
			break;
			case "mul":
				m_IsMarkADD = false;
				m_IsMarkSub = false;
				m_IsMarkMUL = true;
				m_IsMarkDiv = false;
			break;
			case "div":
				m_IsMarkADD = false;
				m_IsMarkSub = false;
				m_IsMarkMUL = false;
				m_IsMarkDiv = true;
			break;
		}
	}

	void IpadEnterStateInitial () 
	{
		// Restores the committed look before each tablet preview. Once a first number is
		// committed, that is its run of rimmed sugars. Before that, it is all sugars idle.
		if (m_StartClickState)
		{
			for (int i = 0; i < m_SelectTargetIst.Count; i++)
			{
				m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(false);
				m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
				m_SelectTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(false);
				m_SelectTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(false);
			}
			// Re-highlights sugars 0..m_buttonFristNum, the first number's run.
			for (int i = 0; i <= m_buttonFristNum; i++)
			{
				m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
				m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
			}
		}
		else
		{
			// Before any first number is committed, the panel is hidden and every sugar returns to
			// idle.
			RefurbishNumPanel(0);
			for (int i = 0; i < m_SelectTargetIst.Count; i++)
			{
				m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
				m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
			}
		}

		// Hides the idle and bottom parts of every group, clearing any multiplication preview.
		for (int i = 0; i < m_MulSelectTargetIst.Count; i++)
		{
			m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
		}
		for (int i = 0; i < m_MulSelectTargetIst.Count; i++)
		{
			m_MulSelectTargetIst[i].transform.Find("Buttom").gameObject.SetActive(false);
		}
		// Collapses the preview bar for both operations, and restacks the division side bars at
		// the left edge.
		RefurbishMulAndDivEnter(0, OperatorType.Mul);
		m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(false);
		m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(false);
		m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(false);
		for (int i = 1; i < m_DivisionSideIst.Count; i++)
		{
			m_DivisionSideIst[i].GetComponent<SpriteRenderer>().enabled = false;
		}
		ArrangeSelectSmallMark(m_DivisionSideIst, 0);
		RefurbishMulAndDivEnter(0, OperatorType.Div);
	}

    //iOSMouseActions
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // On a tablet, "enter" is a touch that previews a pick. Nothing is committed until the
        // confirm button is pressed.
        if (eventString == "enter")
        {
				// The confirm button is excluded here, because m_buttonName still refers to the
				// previewed object.
				if (sender != p_iOSConfirmButton)
				{
            // 有选择位置时不能修改已选择的
	            if (m_buttonName.transform.parent.name == "SugarGroup" && m_IsSelectButton == false)
	            {
					// Each new preview first resets every highlight to the committed state, so
					// only one preview is visible at a time.
					IpadEnterStateInitial();

	                if (m_StartClickState)
	                {
	                    // Once the first number is set, touching a sugar beyond it previews
	                    // addition and touching one at or before it previews subtraction.
	                    if (int.Parse(m_buttonName.name) > m_buttonFristNum)
	                    {
	                        m_CurrentOperatorType = OperatorType.Add;
	                        m_IsAddClick = true;
	                        m_buttonSecondNum = int.Parse(m_buttonName.name);
	                        // The result covers sugars 0..m_buttonSecondNum, which is index + 1
	                        // sugars.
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
	                        // In subtraction the touched sugar is the first one removed, so the
	                        // kept run ends one index earlier. Touching "5" after first index 8
	                        // keeps 0..4, so the result is 5.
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
	                    m_CurrentOperatorType = OperatorType.None;
	                    // Before the first number is committed, a touch only previews it. The
	                    // confirm button's None case commits it.
	                    m_buttonFristNum = int.Parse(m_buttonName.name);
	                    // The panel shows the count, one more than the touched index.
	                    RefurbishNumPanel(m_buttonFristNum + 1);
	                    for (int i = 0; i <= int.Parse(m_buttonName.name); i++)
	                    {
	                        m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
	                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
	                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
	                    }
	                }
					// Confirm becomes available only after a preview has set
					// m_CurrentOperatorType.
					ChangeiOSConfirmButton(true);
	            }

	            if (m_buttonName.transform.parent.name == "MulAndDivGroup" && m_StartClickState && m_IsSelectButton == false)
	            {
					IpadEnterStateInitial();

	                m_CurrentOperatorType = OperatorType.Mul;
	                // Group names are 0-based, so touching group "2" means three groups.
	                m_buttonSecondNum = int.Parse(m_buttonName.name);
	                //ResultCount=GoalCount*(GoalCountMag+1)=(FristNum+1)*(SecondNum+1)
	                m_ResultbuttonNum = (m_buttonFristNum + 1) * (m_buttonSecondNum + 1);

	                // Every group's idle bar is shown and the bottom bar is lit for the chosen
	                // groups only, so the player sees the chosen groups against all of them.
	                for (int i = 0; i < m_MulSelectTargetIst.Count; i++)
	                {
	                    m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
	                }
	                for (int i = 0; i <= m_buttonSecondNum; i++)
	                {
	                    m_MulSelectTargetIst[i].transform.Find("Buttom").gameObject.SetActive(true);
	                }
	                // The bar spans the chosen groups: index + 1 group widths.
	                RefurbishMulAndDivEnter(m_buttonSecondNum + 1, OperatorType.Mul);
					ChangeiOSConfirmButton(true);
	            }

	            if (m_buttonName.transform.parent.name == "DivisionCollider" && m_StartClickState && m_IsSelectButton == false)
	            {
					IpadEnterStateInitial();

	                m_CurrentOperatorType = OperatorType.Div;
	                m_buttonSecondNum = int.Parse(m_buttonName.name);
	                // Here m_buttonSecondNum comes from the collider name, which is already the
	                // divisor (2..first number), so it gets no +1. Sugars 0..11 with collider "3"
	                // give 12 / 3 = 4.
	                m_ResultbuttonNum = (m_buttonFristNum + 1) / m_buttonSecondNum;
	                m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(true);
	                m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(true);
	                m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(true);
	                // Enables side bars 1..n-1, the n-1 dividers for n slices. Bar 0 stays hidden
	                // at the left edge.
	                for (int i = 1; i < m_buttonSecondNum; i++)
	                {
	                    m_DivisionSideIst[i].GetComponent<SpriteRenderer>().enabled = true;
	                }
	                ArrangeSelectSmallMark(m_DivisionSideIst, m_buttonSecondNum);
	                RefurbishMulAndDivEnter(m_buttonSecondNum, OperatorType.Div);
					ChangeiOSConfirmButton(true);
	            }
				}
        }

        // On a tablet, "exit" only cancels a pending button press. The previews are cleared by
        // IpadEnterStateInitial at the next touch.
        if (eventString == "exit")
        {
				if (sender != p_iOSConfirmButton)
				{
	            // A button counts as pressed only if "up" arrives on the same button that received
	            // "down". Moving off it cancels the press.
	            if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton == true && m_IsClickButton == m_buttonName)
	            {
	                m_IsClickButton = null;
	                m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
	            }

	            if (m_buttonName.name == "Backspace" && m_IsSelectButton == true && m_IsClickButton == m_buttonName)
	            {
	                m_IsClickButton = null;
	                m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
	            }
				}
        }


        // On a tablet, "down" on the confirm button commits the previewed operation. "down"
        // elsewhere only starts a button press.
        if (eventString == "down")
        {
				// The confirm button acts on the values the preview already stored. The Add, Sub,
				// Mul and Div branches start the same chains as the desktop click path, and the
				// None branch commits the first number.
				if (sender == p_iOSConfirmButton)
				{
					 /////选择SugarTarget
					// 加法，要把减法情况推导过来,减法要删除多余的，加法把之前的删除
					 switch (m_CurrentOperatorType)
					 {
						 //点击加法
						 case OperatorType.Add:
							 {
								 m_duringAnimation = true;
								 AgainClickSetDot();
								 m_IsStartSetLine = true;
								 MoveAddSetLineDot();
							 }
							 break;
						 //点击减法
						 case OperatorType.Sub:
							 {
								 // The kept and removed sugars were already set by the preview, so
								 // confirming only starts the removal.
								 m_duringAnimation = true;
								 AgainClickSetDot();
								 MoveSubTarget();
							 }
							 break;
						 //点击乘法
						 case OperatorType.Mul:
							 {
								 // HideUnnecessaryMulTarget runs before ClickMultiplication, so
								 // only the chosen groups stay visible while the product sugars
								 // light up.
								 m_duringAnimation = true;
								 AgainClickSetDot();
								 HideUnnecessaryMulTarget();
								 ClickMultiplication();
							 }
							 break;
						 //点击除法
						 case OperatorType.Div:
							 {
								 m_duringAnimation = true;
								 // The division dots must exist before AgainClickSetDot collects
								 // them into the line lists.
								 ProduceSetDot_Div();
								 AgainClickSetDot();
								 ClickDivision();
							 }
							 break;
						 //未选择
						 case OperatorType.None:
							 {
								 // The panel fades as its number leaves. ProduceFristNum creates
								 // that number at the panel's text position.
								 iTween.ColorTo(m_NumPanel, iTween.Hash("a", 0, "time", 0.5f));
								 m_duringAnimation = true;
								 HideUnnecessarySugarTarget();
								 ProduceFristNum();
							 }
							 break;
					 }
					// Disabled after every commit, so a second confirm needs a fresh preview.
					ChangeiOSConfirmButton (false);
				}
				else
				{
            		// Only records the pressed button and lights its rim. The digit is read on
            		// "up".
            		if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton == true)
            		{
		                m_IsClickButton = m_buttonName;

		                m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
            		}

	            	if (m_buttonName.name == "Backspace" && m_IsSelectButton == true)
	            	{
		                m_IsClickButton = m_buttonName;

		                m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
	            	}
				}
        }

        // On a tablet, a digit is taken on "up", after a "down" that was not cancelled by "exit".
        if (eventString == "up")
        {
				if (sender != p_iOSConfirmButton)
				{

	            // Checks only that a press is pending, and m_buttonName is the object from the
	            // latest event.
	            if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton == true && m_IsClickButton != null)
	            {
	                m_IsClickButton = null;
	                m_buttonName.transform.Find("Click").gameObject.SetActive(true);
	                ///处理按下//////////////////
	                if (m_InitialResult[m_currentTest] >= 10)
	                {
	                    // The tens digit leaves input open for the ones digit, so only the ones
	                    // digit, which ends entry, sets m_duringAnimation.
	                    if (m_IsStartOneNum == true)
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
	                // ButtonClick runs after 0.1 s, long enough for the "Click" highlight to show.
	                Invoke("ButtonClick", 0.1f);
	            }
	            //点击退格
	            if (m_buttonName.name == "Backspace" && m_IsSelectButton == true && m_IsClickButton != null)
	            {
	                // The backspace highlight is shown before ClickBackspace, which hides it
	                // again.
	                m_IsClickButton = null;
	                m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
	                ClickBackspace();
	            }
				}
        }
    }

    //鼠标动作事件处理
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is ignored while any step animation is running. Each animation chain clears
        // m_duringAnimation at its end.
        if (m_duringAnimation)
        {
            return;
        }

        // The base class sees the event before this class's own handling.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo is handled before the status-bar check because the redo button sits on the status
        // bar, and that check returns early.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Any other status-bar object ends handling here, so status-bar clicks never reach the
        // exercise.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

		// On tablets the confirm button must not overwrite m_buttonName, because confirming acts
		// on the object that was last previewed.
		if (sender != p_iOSConfirmButton)
		{
        	// Every handler below reads m_buttonName rather than sender.
        	m_buttonName = sender;
		}

		// Tablets preview on touch and commit with the confirm button. Other platforms preview on
		// hover and commit on click.
		if (ResourceManager.Instance.isTablet) 
		{
			iOSMouseActions (sender, eventString);
		} 
		else 
		{
        // Desktop flow: "enter" previews, "exit" restores and "down" commits. No confirm step is
        // needed.
        switch (eventString)
        {
            case "enter":
                {
                    ////选择糖果
                    if (m_buttonName.transform.parent.name == "SugarGroup" && m_IsSelectButton == false)
                    {
                        //状态为设置第一个数
                        if (m_StartClickState)
                        {
                            //加法
                            if (int.Parse(m_buttonName.name) > m_buttonFristNum)
                            {
                                // Hovering past the first number's run previews addition, with the
                                // sugars from first index + 1 through the hovered one rimmed and
                                // marked.
                                m_CurrentOperatorType = OperatorType.Add;
                                m_IsAddClick = true;
                                //选择操作,循环范围点亮符合预期的目标和对应+,判断错误逻辑已处理
                                for (int i = m_buttonFristNum + 1; i <= int.Parse(m_buttonName.name); i++)
                                {
                                    m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
                                    m_SelectTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(true);
                                }
                            }
                            else
                            {
                                // Hovering at or before the first number's last sugar previews
                                // subtraction, with the sugars from the hovered one to the end of
                                // the run marked for removal.
                                m_CurrentOperatorType = OperatorType.Sub;
                                m_IsAddClick = false;
                                //选择操作,循环范围消除不符合预期的目标和对应-,判断错误逻辑已处理
                                for (int i = int.Parse(m_buttonName.name); i <= m_buttonFristNum; i++)
                                {
                                    m_SelectTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(true);
                                }
                            }
                        }
                        else
                        {
                            // While the first number is being picked, hover stores the index, so
                            // the click commits the hovered count.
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

                    ////选择积分组乘法
                    if (m_buttonName.transform.parent.name == "MulAndDivGroup" && m_StartClickState && m_IsSelectButton == false)
                    {
                        // The multiplication preview works like the tablet one, minus the confirm
                        // button.
                        m_CurrentOperatorType = OperatorType.Mul;
                        for (int i = 0; i < m_MulSelectTargetIst.Count; i++)
                        {
                            m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
                        }
                        for (int i = 0; i <= int.Parse(m_buttonName.name); i++)
                        {
                            m_MulSelectTargetIst[i].transform.Find("Buttom").gameObject.SetActive(true);
                        }
                        RefurbishMulAndDivEnter(int.Parse(m_buttonName.name) + 1, OperatorType.Mul);
                    }

                    ////积分组除法,范围canClick==false
                    if (m_buttonName.transform.parent.name == "DivisionCollider" && m_StartClickState && m_IsSelectButton == false)
                    {
                        // Only the first group has strips, so the division preview shows the first
                        // group's parts.
                        m_CurrentOperatorType = OperatorType.Div;
                        m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(true);
                        m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(true);
                        m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(true);

                        // A strip named "3" enables bars 1 and 2, drawing three slices.
                        for (int i = 1; i < int.Parse(m_buttonName.name); i++)
                        {
                            m_DivisionSideIst[i].GetComponent<SpriteRenderer>().enabled = true;
                        }
                        ArrangeSelectSmallMark(m_DivisionSideIst, int.Parse(m_buttonName.name));
                        RefurbishMulAndDivEnter(int.Parse(m_buttonName.name), OperatorType.Div);
                    }

                    //滑过选择按钮显示范围
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton == true)
                    {
                        // Hover lights a button's rim, and "exit" turns it off.
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }

                    //滑过退格按钮
                    if (m_buttonName.name == "Backspace" && m_IsSelectButton == true)
                    {
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                    }

                }
                break;
            case "exit":
                {
                    //离开选择糖果
                    if (m_buttonName.transform.parent.name == "SugarGroup" && m_IsSelectButton == false)
                    {
                        // Leaving a sugar redraws the committed run, which clears the addition or
                        // subtraction marks of the preview.
                        if (m_StartClickState)
                        {
                            //消除之前选择
                            for (int i = 0; i < m_SelectTargetIst.Count; i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(false);
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                                m_SelectTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(false);
                                m_SelectTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(false);
                            }
                            //从第一个目标到当前点击目标（颜色关卡）
                            for (int i = 0; i <= m_buttonFristNum; i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            // Leaving a sugar before the first number is committed hides the panel
                            // and returns every sugar to idle.
                            RefurbishNumPanel(0);
                            for (int i = 0; i < m_SelectTargetIst.Count; i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            }
                        }
                    }

                    ////离开选择积分组乘法
                    if (m_buttonName.transform.parent.name == "MulAndDivGroup" && m_StartClickState && m_IsSelectButton == false)
                    {
                        // Leaving a group hides all group parts and collapses the bar.
                        for (int i = 0; i < m_MulSelectTargetIst.Count; i++)
                        {
                            m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                        }
                        for (int i = 0; i < m_MulSelectTargetIst.Count; i++)
                        {
                            m_MulSelectTargetIst[i].transform.Find("Buttom").gameObject.SetActive(false);
                        }
                        RefurbishMulAndDivEnter(0, OperatorType.Mul);

                    }

                    ////离开积分组除法
                    if (m_buttonName.transform.parent.name == "DivisionCollider" && m_StartClickState && m_IsSelectButton == false)
                    {
                        // Leaving a strip hides the first group's parts, hides bars 1 and up,
                        // restacks them at the left edge and collapses the bar.
                        m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(false);
                        m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(false);
                        m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(false);

                        for (int i = 1; i < m_DivisionSideIst.Count; i++)
                        {
                            m_DivisionSideIst[i].GetComponent<SpriteRenderer>().enabled = false;
                        }
                        ArrangeSelectSmallMark(m_DivisionSideIst, 0);

                        RefurbishMulAndDivEnter(0, OperatorType.Div);
                    }

                    //离开选择按钮显示范围
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton == true)
                    {
                        // Turns off the rim that "enter" lit.
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }

                    //离开退格按钮
                    if (m_buttonName.name == "Backspace" && m_IsSelectButton == true)
                    {
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
                    }
                }
                break;
            case "down":
                {
                    //选择糖果//范围在预判情况类初始判定
                    if (m_buttonName.transform.parent.name == "SugarGroup" && m_IsSelectButton == false)
                    {
                        // A click on a sugar commits the operation at once, with the same meaning
                        // as the hover that came before it.
                        if (m_StartClickState)
                        {
                            // Input is locked before the branch, because both branches start
                            // animation chains.
                            m_duringAnimation = true;
                            //减号情况
                            if (m_buttonFristNum >= int.Parse(m_buttonName.name))
                            {
                                // Clicking the last sugar of the run itself removes just that one.
                                // First index 8 gives m_buttonSecondNum 7, so 8 are kept and 1
                                // removed.
                                m_CurrentOperatorType = OperatorType.Sub;
                                // The clicked sugar is the first one removed, so the kept indexes
                                // are 0..clicked - 1.
                                m_buttonSecondNum = int.Parse(m_buttonName.name) - 1;
                                m_ResultbuttonNum = m_buttonSecondNum + 1;
                                //循环范围消除不符合预期的目标和对应-,判断错误逻辑已处理
                                for (int i = m_buttonSecondNum + 1; i <= m_buttonFristNum; i++)
                                {
                                    m_SelectTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(true);
                                }
                                AgainClickSetDot();
                                MoveSubTarget();
                            }
                            else
                            {
                                // With first index 3 and a click on "7", sugars 4..7 are added and
                                // the result is 8.
                                m_CurrentOperatorType = OperatorType.Add;
                                m_buttonSecondNum = int.Parse(m_buttonName.name);
                                m_ResultbuttonNum = m_buttonSecondNum + 1;
                                //选择操作,循环范围点亮符合预期的目标和对应+,判断错误逻辑已处理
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
                            // The first click marks sugars 0..clicked and then starts the
                            // first-number chain.
                            m_buttonFristNum = int.Parse(m_buttonName.name);
                            //从第一个目标到当前点击目标（颜色关卡）
                            for (int i = 0; i <= m_buttonFristNum; i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
                                m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                            // The panel is placed and filled before it fades, so ProduceFristNum
                            // finds its text at the final spot.
                            RefurbishNumPanel(m_buttonFristNum + 1);
                            iTween.ColorTo(m_NumPanel, iTween.Hash("a", 0, "time", 0.5f));
                            m_duringAnimation = true;
                            HideUnnecessarySugarTarget();
                            ProduceFristNum();
                        }
                    }

                    //选择积分组乘法//范围在预判情况类初始判定
                    if (m_buttonName.transform.parent.name == "MulAndDivGroup" && m_StartClickState && m_IsSelectButton == false)
                    {
                        // The Mul and Div branches record their operation and values before
                        // AgainClickSetDot, which reads them to collect the line dots.
                        m_CurrentOperatorType = OperatorType.Mul;
                        m_duringAnimation = true;
                        m_buttonSecondNum = int.Parse(m_buttonName.name);
                        // This must match the tablet path. Sugars 0..3 with group "2" give (3 + 1)
                        // * (2 + 1) = 12.
                        m_ResultbuttonNum = (m_buttonFristNum + 1) * (int.Parse(m_buttonName.name) + 1);
                        // Shows the idle bar of only the chosen groups. HideUnnecessaryMulTarget
                        // then hides the rest.
                        for (int i = 0; i < m_buttonSecondNum + 1; i++)
                        {
                            m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
                        }
                        RefurbishMulAndDivEnter(m_buttonSecondNum + 1, OperatorType.Mul);
                        AgainClickSetDot();
                        HideUnnecessaryMulTarget();
                        ClickMultiplication();
                    }

                    ////积分组除法//范围在预判情况类初始判定
                    if (m_buttonName.transform.parent.name == "DivisionCollider" && m_StartClickState && m_IsSelectButton == false)
                    {
                        // The preview steps are repeated here, because a click can arrive without
                        // a matching "enter".
                        m_CurrentOperatorType = OperatorType.Div;
                        m_duringAnimation = true;
                        m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(true);
                        m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(true);
                        m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(true);

                        // The strip's name is the divisor, and it is stored as is.
                        m_buttonSecondNum = int.Parse(m_buttonName.name);
                        // Integer division of the selected count by the divisor named on the
                        // collider. Sugars 0..11 with collider "3" give 12 / 3 = 4.
                        m_ResultbuttonNum = (m_buttonFristNum + 1) / m_buttonSecondNum;

                        // Enables the n-1 dividers, as the hover did.
                        for (int i = 1; i < m_buttonSecondNum; i++)
                        {
                            m_DivisionSideIst[i].GetComponent<SpriteRenderer>().enabled = true;
                        }

                        ArrangeSelectSmallMark(m_DivisionSideIst, m_buttonSecondNum);
                        RefurbishMulAndDivEnter(m_buttonSecondNum, OperatorType.Div);
                        ProduceSetDot_Div();
                        AgainClickSetDot();
                        ClickDivision();
                    }

                    //选择按钮数值
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton == true && !IsInvoking("ButtonClick"))
                    {
                        // Digit clicks are refused while a previous ButtonClick is still pending.
                        m_buttonName.transform.Find("Click").gameObject.SetActive(true);
                        if (m_InitialResult[m_currentTest] >= 10)
                        {
                            if (m_IsStartOneNum == true)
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
                        // ButtonClick reads the digit stored above, so that digit must be set
                        // before this delayed call.
                        Invoke("ButtonClick", 0.1f);
                    }
                    //选择退格
                    if (m_buttonName.name == "Backspace" && m_IsSelectButton == true)
                    {
                        // Backspace acts at once on click. There is no delayed step.
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                        ClickBackspace();
                    }

                }
                break;
        }
		}
    }

    //隐藏多余的Sugar模块,当选择出现承接类判定
    void HideUnnecessarySugarTarget()
    {
        // After the first pick, every sugar past the chosen run loses its idle and rim, so only
        // the chosen run stays visible.
        for (int i = m_buttonFristNum + 1; i < m_SelectTargetIst.Count; i++)
        {
            m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
            m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(false);
        }
    }

    //隐藏多余的Mul模块，当选择出现承接类判定
    void HideUnnecessaryMulTarget()
    {
        // Only the chosen groups 0..m_buttonSecondNum keep their idle bar.
        for (int i = m_buttonSecondNum + 1; i < m_MulSelectTargetIst.Count; i++)
        {
            m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
        }
    }

    //刷新数字面板
    void RefurbishNumPanel(int Int)
    {
        // Shows the count above sugar Int - 1. A count of 5 puts the panel over sugar 4.
        if (Int > 0)
        {
            m_NumPanel.SetActive(true);
            // Int is a count, so the panel sits above sugar Int - 1, the last one selected. A
            // count of 0 hides the panel and resets it.
            m_NumPanel.transform.position = new Vector3(m_SelectTargetIst[Int - 1].transform.position.x, m_NumPanel.transform.position.y, 0);
            m_NumPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
        else
        {
            m_NumPanel.SetActive(false);
            m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
            m_NumPanelText.GetComponent<TextMesh>().text = (null);
        }
    }

    //刷新乘除操作的那横线
    void RefurbishMulAndDivEnter(int Int, OperatorType Type)
    {
        // With W = 3 and Int = 3, multiplication gives a width of 9 and division a width of 1.
        if (Int > 0)
        {
            if (Type == OperatorType.Mul)
            {
                // For multiplication the bar spans Int whole groups. For division it spans one
                // Int-th of the first group.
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

    //二次点击滑过情况重新连线
    void AgainClickSetDot()
    {
        //加号
        if (m_CurrentOperatorType == OperatorType.Add)
        {
            // These lists are only appended to. ClearALLTarget empties them each round, and Update
            // draws a line for every pair while a line flag is set.
            for (int i = m_buttonFristNum + 1; i < m_SelectTargetIst.Count; i++)
            {
                // Only the added sugars, first index + 1 through second index, get converging
                // lines. The result list then takes all sugars 0..second.
                if (i <= m_buttonSecondNum)
                {
                    m_TargetInitialStartDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/1").gameObject);
                    m_TargetInitialEndDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/2").gameObject);
                }
            }
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                if (i <= m_buttonSecondNum)
                {
                    m_TargetFinishStartDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/1").gameObject);
                    m_TargetFinishEndDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/2").gameObject);
                    m_SelectRightIst.Add(m_SelectTargetIst[i]);
                }
            }
        }
        //减号
        else if (m_CurrentOperatorType == OperatorType.Sub)
        {
            // Subtraction draws no lines. It only collects the kept sugars 0..m_buttonSecondNum
            // for the box.
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                if (i <= m_buttonSecondNum)
                {
                    m_SelectRightIst.Add(m_SelectTargetIst[i]);
                }
            }
        }
        else if (m_CurrentOperatorType == OperatorType.Mul)
        {
            // Multiplication draws lines from each chosen group. The result sugars are the first
            // (first index + 1) × (groups) sugars of the row.
            for (int i = 0; i < m_MulSelectTargetIst.Count; i++)
            {
                if (i <= m_buttonSecondNum)
                {
                    m_TargetInitialStartDotIst.Add(m_MulSelectTargetIst[i].transform.Find("Dot/1").gameObject);
                    m_TargetInitialEndDotIst.Add(m_MulSelectTargetIst[i].transform.Find("Dot/2").gameObject);
                }
            }
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                // The result sugars are the first m_ResultbuttonNum of the row. They are the ones
                // collected into the box.
                if (i < m_ResultbuttonNum)
                {
                    m_TargetFinishStartDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/1").gameObject);
                    m_TargetFinishEndDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/2").gameObject);
                    m_SelectRightIst.Add(m_SelectTargetIst[i]);
                }
            }
        }
        else if (m_CurrentOperatorType == OperatorType.Div)
        {
            // ProduceSetDot_Div creates exactly m_buttonSecondNum dots, so this test keeps all of
            // them.
            for (int i = 0; i < m_DivisionSetDotIst.Count; i++)
            {
                if (i <= m_buttonSecondNum)
                {
                    m_TargetInitialStartDotIst.Add(m_DivisionSetDotIst[i].transform.Find("1").gameObject);
                    m_TargetInitialEndDotIst.Add(m_DivisionSetDotIst[i].transform.Find("2").gameObject);
                }
            }
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                if (i < m_ResultbuttonNum)
                {
                    m_TargetFinishStartDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/1").gameObject);
                    m_TargetFinishEndDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/2").gameObject);
                    m_SelectRightIst.Add(m_SelectTargetIst[i]);
                }
            }
        }
    }

    //生成第一个数
    void ProduceFristNum()
    {
        // The number sprite list is indexed by value, so index + 1 shows the count of sugars
        // chosen.
        m_clickFristNumber = Instantiate(m_NumbersIst[m_buttonFristNum + 1]);
        // The number appears where the panel's text was, so it reads as the panel's value flying
        // up to the expression.
        m_clickFristNumber.transform.position = new Vector3(m_NumPanel.transform.Find("Text").position.x, m_NumPanel.transform.Find("Text").position.y, m_NumPanel.transform.Find("Text").position.z);
        // Fades in over 0.5 s after a 0.5 s delay, while the panel fades out.
        iTween.ColorFrom(m_clickFristNumber, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
        m_clickFristNumber.transform.parent = m_OperatorGroup.transform;
        // This string names the method iTween calls when the move finishes. Renaming a step in
        // this chain means updating every such string and every Invoke name.
        iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", new Vector3(m_OperatorGoalDot.transform.position.x, m_OperatorGoalDot.transform.position.y - 0.75f, m_OperatorGoalDot.transform.position.z), "time", 1, "delay", 1f, "oncomplete", "JudgeFristText", "oncompletetarget", gameObject));
    }

    //判断第一个字
    void JudgeFristText()
    {
        // The first choice is a 0-based sugar index, so the count it stands for is index + 1.
        // Choosing sugar "3" means 4, which must equal m_FristNumbers for this round.
        m_currentTestIsCorrect = (m_buttonFristNum + 1 == m_FristNumbers[m_currentTest]);
        // The number is first moved to a staging point 0.75 below the slot. The correct case then
        // moves it up into the slot.
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", m_OperatorGoalDot.transform.position, "time", 1, "delay", 0, "easetype", iTween.EaseType.easeInBack, "oncomplete", "MoveFristText", "oncompletetarget", gameObject));

        }
        else
        {
            // A wrong first number drops to the ground and goes straight to InvokeFinsh, which
            // ends the round as failed.
            iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", new Vector3(m_clickFristNumber.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
        }
    }

    //移动第一个字
    void MoveFristText()
    {
        // Input opens again here. A wrong first number never gets here, so input stays locked
        // until the round ends.
        m_duringAnimation = false;
        // From now on, sugar, group and strip input picks the second operand.
        m_StartClickState = true;
        // The outlined prompt is hidden because the player's own number now takes its slot.
        m_FristNumber.SetActive(false);
        m_clickFristNumber.GetComponent<SpriteRenderer>().color = m_TextRightColor;
        // For multiplication the chosen group size goes to the second slot, as noted in
        // InitOperator.
        if (m_OperatorTypeIst[m_Operators[m_currentTest]] == 2)
        {
            iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", m_SecondNumGoalDot.transform.position, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "FristMoveAfter", "oncompletetarget", gameObject));
        }
        else
        {
            iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", m_FristNumGoalDot.transform.position, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "FristMoveAfter", "oncompletetarget", gameObject));
        }
    }

    //移动第一个字后动作
    void FristMoveAfter()
    {
        // The second number and operator templates become visible, showing the expression that
        // remains to be built.
        m_SecondNumber.SetActive(true);
        m_Operator.SetActive(true);
    }

    //加法路径Dot移动
    void MoveAddSetLineDot()
    {
        //接压缩,这里不需要这样定，
        m_tempPosition = new Vector3(m_TargetGoalDot.transform.position.x + (m_buttonSecondNum - (m_buttonSecondNum - m_buttonFristNum - 1) / 2f) * m_TargetBorderX * m_TargetSclae, m_SelectTargetIst[0].transform.Find("Dot/1").position.y + 1.2f, 0);

        // Every initial end dot moves to the same point with the same timing. Only the last one
        // carries the oncomplete, so the next step runs once, when all have arrived.
        for (int i = 0; i < m_TargetInitialEndDotIst.Count; i++)
        {
            // The meeting point lies above the middle of the added sugars. First index 3 and
            // second index 7 give 7 - 3 / 2 = 5.5 sugar widths from the row start.
            if (i == m_TargetInitialEndDotIst.Count - 1)
            {
                iTween.MoveTo(m_TargetInitialEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceSecondAddText", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetInitialEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }

    //生成加法第二个数
    void ProduceSecondAddText()
    {
        // The count added is the clicked index minus the first index. 7 - 4 gives 3 added sugars.
        m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonSecondNum - m_buttonFristNum]);
        // The number goes 0.475 right of the meeting point and the operator 0.475 left of it. That
        // is half the 0.95 slot spacing, so the pair reads "+ n".
        m_clickSecondNumber.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + (m_buttonSecondNum - (m_buttonSecondNum - m_buttonFristNum - 1) / 2f) * m_TargetBorderX * m_TargetSclae + 0.475f, m_SelectTargetIst[0].transform.Find("Dot/1").position.y + 1.7f, 0);
        m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
        m_clickOperator = Instantiate(m_OperatorPrefab);
        m_clickOperator.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + (m_buttonSecondNum - (m_buttonSecondNum - m_buttonFristNum - 1) / 2f) * m_TargetBorderX * m_TargetSclae - 0.475f, m_SelectTargetIst[0].transform.Find("Dot/1").position.y + 1.7f, 0);
        m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = m_TextInitColor;
        m_clickOperator.transform.Find("Add").gameObject.SetActive(true);
        m_clickOperator.name = "Add";
        m_clickOperator.transform.parent = m_OperatorGroup.transform;
        // After half a second the pair moves to the expression.
        Invoke("MoveAddSecondText", 0.5f);
    }

    //移动动作
    void MoveAddSecondText()
    {
        // The flag is cleared in the same call as ClearLine, so Update does not redraw the lines
        // on the next frame.
        m_IsStartSetLine = false;
        ClearLine();
        // Both move to staging points 0.75 below their slots. The number's oncomplete starts the
        // judging step.
        iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeAddSecondText", "oncompletetarget", gameObject));
        iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
    }

    //判断正确错误
    void JudgeAddSecondText()
    {
        // Both the operator and the added count must match. The added count is second index -
        // first index, so first 3 and second 7 give 4.
        m_currentTestIsCorrect = (m_Operator.name == m_clickOperator.name && m_SecondNumbers[m_currentTest] == m_buttonSecondNum - m_buttonFristNum);
        //正确移动，错误消失
        if (m_currentTestIsCorrect)
        {
            // A correct pair rises into its slots, and SecondMoveAfter continues the chain.
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "SecondMoveAfter", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));

        }
        else
        {
            // A wrong pair turns red and drops to the ground. InvokeFinsh then ends the round as
            // failed.
            m_clickSecondNumber.GetComponent<SpriteRenderer>().color = m_TextErrorColor;
            m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = m_TextErrorColor;
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("position", new Vector3(m_clickSecondNumber.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("position", new Vector3(m_clickOperator.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));

        }
    }

    //生成减法目标Dot移动动作
    void MoveSubTarget()
    {
        // Removes sugars from the clicked one up to the old end. Kept count = m_buttonSecondNum +
        // 1.
        for (int i = m_buttonSecondNum + 1; i < m_buttonFristNum + 1; i++)
        {
            // Each removed sugar shrinks to zero. The oncomplete passes the sugar itself as its
            // parameter.
            iTween.ScaleTo(m_SelectTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[i], "oncompletetarget", gameObject));
        }
        // The removed-count number is created 0.4 s later, while the sugars are still shrinking.
        Invoke("ProduceSecondSubText", 0.4f);
    }

    //隐藏选择出界的多余Sub模块
    void HideSubTarget(GameObject Obj)
    {
        // Deactivates the given object. It takes the object as its parameter, as an
        // oncompleteparams value.
        Obj.SetActive(false);
    }

    //生成减法第二个数
    void ProduceSecondSubText()
    {
        // The removed count is first index - kept index. First 8 with kept index 4 gives 4.
        m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonFristNum - m_buttonSecondNum]);
        // The number appears above the last sugar of the original run, and the operator 0.95 to
        // its left.
        m_clickSecondNumber.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + m_buttonFristNum * m_TargetBorderX * m_TargetSclae, m_TargetGoalDot.transform.position.y + 1, 0);
        m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
        m_clickOperator = Instantiate(m_OperatorPrefab);
        m_clickOperator.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + m_buttonFristNum * m_TargetBorderX * m_TargetSclae - 0.95f, m_TargetGoalDot.transform.position.y + 1, 0);
        m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = m_TextInitColor;
        m_clickOperator.transform.Find("Sub").gameObject.SetActive(true);
        m_clickOperator.name = "Sub";
        m_clickOperator.transform.parent = m_OperatorGroup.transform;
        // After half a second the pair moves down to the expression.
        Invoke("MoveSubSecondText", 0.5f);
    }

    //移动减法第二个数动作
    void MoveSubSecondText()
    {
        // Unlike the add chain, no lines were drawn, so there is nothing to clear before moving.
        iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeSubSecondText", "oncompletetarget", gameObject));
        iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
    }

    //判断输入正确与否
    void JudgeSubSecondText()
    {
        // The removed count is (first index + 1) - (kept count). First index 8 with 5 kept means 4
        // were removed.
        m_currentTestIsCorrect = (m_Operator.name == m_clickOperator.name && m_SecondNumbers[m_currentTest] == m_buttonFristNum + 1 - (m_buttonSecondNum + 1));
        //正确移动，错误消失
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

    //乘法选择动画
    void ClickMultiplication()
    {
        // The sugars from first index + 1 up to the product light up. First index 3 with group
        // index 2 lights sugars 4..11, so 12 are lit in all.
        if (m_CurrentOperatorType == OperatorType.Mul)
        {
            // Lights the sugars added by the extra groups, from the end of the first group up to
            // the product count.
            for (int i = m_buttonFristNum + 1; i < ((m_buttonFristNum + 1) * (m_buttonSecondNum + 1)); i++)
            {
                m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                // The rim and face fade in together after a 0.5 s delay.
                iTween.ColorFrom(m_SelectTargetIst[i].transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
                iTween.ColorFrom(m_SelectTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
            }
        }
        // Waits 1 s, the delay plus the fade, before the lines start.
        Invoke("MoveMulSetLineDot", 1);
    }

    //乘法路径Dot移动
    void MoveMulSetLineDot()
    {
        // Update starts drawing lines from the chosen groups' dots to the moving end dots.
        m_IsStartSetLine = true;

        // The lines meet above the middle of the chosen groups. With m_buttonSecondNum + 1 groups
        // of width W, the middle lies m_buttonSecondNum * W / 2 right of the first group's center.
        m_tempPosition = new Vector3(m_MulAndDivGoalDot.transform.position.x + m_buttonSecondNum * (m_MulAndDivSizeX / 2.0f), m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y + 1.2f, 0);

        for (int i = 0; i < m_TargetInitialEndDotIst.Count; i++)
        {
            if (i == m_TargetInitialEndDotIst.Count - 1)
            {
                iTween.MoveTo(m_TargetInitialEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceSecondMulText", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetInitialEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }

    //生成乘法第二个数
    void ProduceSecondMulText()
    {
        // Index + 1 is the number of groups chosen.
        m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonSecondNum + 1]);
        // The group count goes left of the meeting point and "×" right of it, because the count
        // takes the first slot and reads "n ×".
        m_clickSecondNumber.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x + m_buttonSecondNum * (m_MulAndDivSizeX / 2.0f) - 0.475f, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y + 1.7f, 0);
        m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
        m_clickOperator = Instantiate(m_OperatorPrefab);
        // The operator sits 0.475 to the right, so the gap between the two is one 0.95 slot step.
        m_clickOperator.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x + m_buttonSecondNum * (m_MulAndDivSizeX / 2.0f) + 0.475f, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y + 1.7f, 0);
        m_clickOperator.transform.Find("Mul").GetComponent<SpriteRenderer>().color = m_TextInitColor;
        m_clickOperator.transform.Find("Mul").gameObject.SetActive(true);
        m_clickOperator.name = "Mul";
        m_clickOperator.transform.parent = m_OperatorGroup.transform;
        // After half a second the pair moves to the expression.
        Invoke("MoveMulSecondText", 0.5f);
    }

    //移动动作
    void MoveMulSecondText()
    {
        // The lines stop before the number moves, as in the add chain.
        m_IsStartSetLine = false;
        ClearLine();
        // The group count goes to the first slot. MoveFristText already put the group size in the
        // second slot.
        iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_FristNumGoalDot.transform.position.x, "y", m_FristNumGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeMulSecondText", "oncompletetarget", gameObject));
        iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
    }

    //判断正确错误
    void JudgeMulSecondText()
    {
        // The stored second number of a multiplication is the group count, so it is compared with
        // the chosen index + 1.
        m_currentTestIsCorrect = (m_Operator.name == m_clickOperator.name && m_SecondNumbers[m_currentTest] == m_buttonSecondNum + 1);
        //正确移动，错误消失
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_FristNumGoalDot.transform.position.x, "y", m_FristNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "SecondMoveAfter", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
            // On success every group bar and the preview bar fade out, leaving only the lit
            // product sugars for the box.
            for (int i = 0; i < m_MulSelectTargetIst.Count; i++)
            {
                iTween.ColorTo(m_MulSelectTargetIst[i], iTween.Hash("a", 0, "time", 0.5f));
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

    //生成除法Dot
    void ProduceSetDot_Div()
    {
        for (int i = 0; i < m_buttonSecondNum; i++)
        {
            // The first dot sits at the center of the leftmost of n slices: -W/2 + W/(2n). With W
            // = 3 and n = 3 that is -1. ArrangeTarget then spaces the others W/n apart, giving 0
            // and 1.
            InitSetLine(m_MulSelectTargetIst[0].transform.Find("DivisionDot").gameObject, new Vector3(-(m_MulAndDivSizeX / 2.0f) + (1.0f / (2 * m_buttonSecondNum)) * m_MulAndDivSizeX, m_TargetBorderY * m_TargetSclae + 0.8f, 0));
        }
        // Collects every child of the first group's "DivisionDot", which now holds the dots just
        // created.
        foreach (Transform i in m_MulSelectTargetIst[0].transform.Find("DivisionDot"))
        {
            m_DivisionSetDotIst.Add(i.gameObject);
        }
        // Spaces the dots one slice apart, so each sits over the center of its slice.
        ArrangeTarget(m_DivisionSetDotIst, 1.0f / m_buttonSecondNum * m_MulAndDivSizeX, 0, ArrangeType.OneRowRandomNumHorizontal);
    }

    //除法选择动画
    void ClickDivision()
    {
        // The lines must be enabled before the dots move, so Update draws them while they
        // converge.
        m_IsStartSetLine = true;
        MoveDivSetLineDot();
    }

    //除法路径Dot移动
    void MoveDivSetLineDot()
    {
        //接压缩,这里不需要这样定，
        m_tempPosition = new Vector3(m_MulAndDivGoalDot.transform.position.x, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y + 1.2f, 0);

        // The ends converge above the center of the first group, the only group with strips.
        for (int i = 0; i < m_TargetInitialEndDotIst.Count; i++)
        {
            if (i == m_TargetInitialEndDotIst.Count - 1)
            {
                iTween.MoveTo(m_TargetInitialEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceSecondDivText", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetInitialEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }

    //生成除法第二个数
    void ProduceSecondDivText()
    {
        // The divisor is shown as chosen. Collider names are already divisors, so no +1 is added.
        m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonSecondNum]);
        // "÷" goes 0.475 left of the meeting point and the divisor 0.475 right of it, reading "÷
        // n".
        m_clickSecondNumber.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x + 0.475f, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y + 1.7f, 0);
        m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
        m_clickOperator = Instantiate(m_OperatorPrefab);
        m_clickOperator.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x - 0.475f, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y + 1.7f, 0);
        m_clickOperator.transform.Find("Div").GetComponent<SpriteRenderer>().color = m_TextInitColor;
        m_clickOperator.transform.Find("Div").gameObject.SetActive(true);
        m_clickOperator.name = "Div";
        m_clickOperator.transform.parent = m_OperatorGroup.transform;
        // After half a second the pair moves to the expression.
        Invoke("MoveDivSecondText", 0.5f);
    }

    //移动动作
    void MoveDivSecondText()
    {
        // The lines stop before the number moves.
        m_IsStartSetLine = false;
        ClearLine();
        iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeDivSecondText", "oncompletetarget", gameObject));
        iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y - 0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
    }

    //判断正确错误
    void JudgeDivSecondText()
    {
        // The stored second number of a division round is the divisor, so it is compared with the
        // strip's divisor directly.
        m_currentTestIsCorrect = (m_Operator.name == m_clickOperator.name && m_SecondNumbers[m_currentTest] == m_buttonSecondNum);
        //正确移动，错误消失
        if (m_currentTestIsCorrect)
        {
            // Success runs HideDiv instead of SecondMoveAfter, which fades the bars first.
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "HideDiv", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
            // Shrinks away every sugar past the quotient, leaving exactly the result count in the
            // row.
            for (int i = (m_buttonFristNum + 1) / m_buttonSecondNum; i < m_buttonFristNum + 1; i++)
            {
                iTween.ScaleTo(m_SelectTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[i], "oncompletetarget", gameObject));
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

    //消失乘除横线部分
    void HideDiv()
    {
        // Fades the preview bar and the first group, then continues at once without waiting for
        // the fade.
        iTween.ColorTo(m_MulAndDivEnter, iTween.Hash("a", 0, "time", 0.5f));
        iTween.ColorTo(m_MulSelectTargetIst[0], iTween.Hash("a", 0, "time", 0.5f));
        SecondMoveAfter();
    }

    //移动滑块，显示填空位和选择按钮位置
    void MoveOperatorAndShowSelectButton()
    {
        // The buttons must be active before MoveFrom slides them in.
        m_SelectButton.SetActive(true);
        // Slides the buttons from (0, 2, 0) to their placed position. Input stays locked until the
        // slide ends.
        iTween.MoveFrom(m_SelectButton, iTween.Hash("position", new Vector3(0, 2, 0), "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowSelectButtonAfter", "oncompletetarget", gameObject));
    }

    //移动滑块，显示填空位和选择按钮位置的完成动作
    void ShowSelectButtonAfter()
    {
        // Unlocking input together with m_IsSelectButton hands input over to the buttons.
        m_duringAnimation = false;
        m_IsSelectButton = true;
        m_Fill.SetActive(true);
    }

    //点击退格
    void ClickBackspace()
    {
        // Removes the entered tens digit. If none exists yet, nothing is destroyed.
        Destroy(m_SelectTenText);
		// On a tablet no "exit" clears the rims, so every rim is turned off here.
		if (ResourceManager.Instance.isTablet) {
			foreach (Transform i in m_SelectButton.transform.Find ("ButtonManager")) {
				i.transform.Find ("Rim").gameObject.SetActive (false);
			}
		}
        // The left slot becomes active again and the ones slot's "Show" is hidden.
        m_TenFillLift.SetActive(true);
        m_TenFillRight.transform.Find("Show").gameObject.SetActive(false);
        m_ButtonText.GetComponent<TextMesh>().text = "十位";
        // Backspace returns entry to the tens digit, dims all buttons and then enables only the
        // first four again.
        m_ButtonArrows.transform.localPosition = new Vector3(-m_TextSpacing * m_TextFontSize / 100 / 2, 0.75f, 0);
        m_ButtonBackspace.SetActive(false);
        // First every button is dimmed and its handler and collider disabled. Then the first four
        // are re-enabled, matching the tens state in InitSelectButton.
        for (int i = 0; i < m_SelectButtonChildIst.Count; i++)
        {
            iTween.ColorTo(m_SelectButtonChildIst[i].gameObject, iTween.Hash("a", 0.5f, "time", 0));
            m_SelectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = false;
            m_SelectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        for (int i = 0; i < 4; i++)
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
        // Hides the backspace highlight that the click turned on.
        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
        // Entry goes back to the tens digit, so the next digit press counts as tens.
        m_IsStartOneNum = false;
    }

    //点击按钮动作
    void ButtonClick()
    {
        // Two-digit answers take two presses and one-digit answers take one. Only the last press
        // moves on to ClickButton.
        if (m_InitialResult[m_currentTest] >= 10)
        {
            if (m_IsStartOneNum == true)
            {
                // The ones digit finishes entry. Both digits are combined and the answer is
                // checked after the box animation.
                m_buttonName.transform.Find("Click").gameObject.SetActive(false);
                m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                m_SelectOneText = Instantiate(m_TextMeshPrefab);
                // The ones digit sits half a character, 0.26125, right of the fill center.
                m_SelectOneText.transform.position = new Vector3(m_FillGoalDot.transform.position.x + m_TextSpacing * m_TextFontSize / 100 / 2, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
                m_SelectOneText.GetComponent<TextMesh>().text = m_buttonOneNumber.ToString();
                m_SelectOneText.transform.parent = m_OperatorGroup.transform;
                m_Fill.SetActive(false);
                m_SelectButton.SetActive(false);
                m_IsStartTenNum = true;
                // The two-digit answer is built from both entries. Tens 1 and ones 6 give 6 + 1 *
                // 10 = 16.
                m_buttonNumber = m_buttonOneNumber + m_buttonTenNumber * 10;
                // ClickButton comes 0.5 s after the last digit appears.
                Invoke("ClickButton", 0.5f);
            }
            else
            {
                // First press of a two-digit answer: the tens digit is shown and the buttons
                // switch to ones entry.
                m_buttonName.transform.Find("Click").gameObject.SetActive(false);
                m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                m_SelectTenText = Instantiate(m_TextMeshPrefab);
                m_SelectTenText.transform.position = new Vector3(m_FillGoalDot.transform.position.x - m_TextSpacing * m_TextFontSize / 100 / 2, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
                m_SelectTenText.GetComponent<TextMesh>().text = m_buttonTenNumber.ToString();
                m_SelectTenText.transform.parent = m_OperatorGroup.transform;
                m_TenFillLift.SetActive(false);
                m_TenFillRight.transform.Find("Show").gameObject.SetActive(true);
                // The label over the buttons switches to the ones place, and the arrow moves half
                // a character right.
                m_ButtonText.GetComponent<TextMesh>().text = "个位";
                m_ButtonArrows.transform.localPosition = new Vector3(m_TextSpacing * m_TextFontSize / 100 / 2, 0.75f, 0);
                m_ButtonBackspace.SetActive(true);
                // After the tens digit is entered, all buttons are re-enabled for the ones digit.
                // Colliders and handlers disabled by Backspace are turned back on.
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
                // The next press counts as the ones digit.
                m_IsStartOneNum = true;
            }
        }
        else
        {
            // A single digit sits at the fill center with no offset.
            m_SelectOneText = Instantiate(m_TextMeshPrefab, m_FillGoalDot.transform.position, Quaternion.identity);
            m_SelectOneText.GetComponent<TextMesh>().text = m_buttonOneNumber.ToString();
            m_SelectOneText.transform.parent = m_OperatorGroup.transform;
            m_Fill.SetActive(false);
            m_SelectButton.SetActive(false);
            // One-digit answers need no combination.
            m_buttonNumber = m_buttonOneNumber;
            Invoke("ClickButton", 0.5f);
        }
    }

    //点击按钮动作
    void ClickButton()
    {
        // Hides the fill and the buttons a second time, then collects the result sugars 0.5 s
        // later.
        m_Fill.SetActive(false);
        m_SelectButton.SetActive(false);
        Invoke("ShowBoxTarget", 0.5f);
    }

    //移动动作完成后消失
    void SecondMoveAfter()
    {
        // The templates are hidden, because the picked number and operator now sit in their slots.
        m_SecondNumber.SetActive(false);
        m_Operator.SetActive(false);
        // All four operator children are colored green, so the operator prefab must contain "Add",
        // "Mul", "Sub" and "Div".
        m_clickSecondNumber.GetComponent<SpriteRenderer>().color = m_TextRightColor;
        m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = m_TextRightColor;
        m_clickOperator.transform.Find("Mul").GetComponent<SpriteRenderer>().color = m_TextRightColor;
        m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = m_TextRightColor;
        m_clickOperator.transform.Find("Div").GetComponent<SpriteRenderer>().color = m_TextRightColor;
        //生成nameId修改过的Target到等号
        for (int i = 0; i < m_TargetFinishEndDotIst.Count; i++)
        {
            // Moves each result end dot back onto its "Dot" parent's origin.
            m_TargetFinishEndDotIst[i].transform.localPosition = Vector3.zero;
        }
        // Levels without entry show "=" and go straight to collecting the result. Digit-entry
        // levels first show the buttons and the fill.
        if (m_LevelType[m_currentTest] == 0)
        {
            m_EqualSign.SetActive(true);
            m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
            m_EqualSign.transform.Find("Equal").GetComponent<SpriteRenderer>().color = m_TextInitColor;
            // Level type 0 shows "=" at once and goes to the box.
            Invoke("ShowBoxTarget", 0.5f);
        }
        else if (m_LevelType[m_currentTest] == 1)
        {
            m_EqualSign.SetActive(true);
            m_EqualSign.transform.Find("UnEqual").gameObject.SetActive(true);
            // Level type 1 shows the not-equal sign and brings up the digit buttons first.
            Invoke("MoveOperatorAndShowSelectButton", 0.5f);
        }
    }

    //显示Box并隐藏对应Sugar,并将终结果Sugar移动到外面
    void ShowBoxTarget()
    {
        // The box fades in before the sugars arrive.
        m_Box.SetActive(true);
        iTween.ColorFrom(m_Box, iTween.Hash("a", 0, "time", 0.5f));
        // m_SelectRightIst must be passed, because the oncomplete index callbacks look up that
        // same list.
        StartCoroutine(MoveTargetList(m_SelectRightIst, m_Box.transform.Find("Dot").gameObject, true));
    }

    //移动目标动作
    IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to, bool IsRandom)
    {
        // Each sugar's move time grows by 0.05 s per index, so the last one lands last. HideTarget
        // waits for that last index before closing the box.
        yield return new WaitForSeconds(1f);
        // Every result sugar starts its move in the same frame, staggered only by its move time.
        for (int i = 0; i < Ist.Count; i++)
        {
            //集合和setLineDot点都隐藏
            Ist[i].transform.Find("Rim").gameObject.SetActive(false);
            if (IsRandom)
            {
                // Sugars land at random points within the box width, each kept a sugar's width
                // inside its edges: ±(2.1 - 1 * 0.75) / 2 = ±0.675 at level 0.
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + Random.Range(-(2.1f - m_TargetBorderX * m_TargetSclae) / 2, (2.1f - m_TargetBorderX * m_TargetSclae) / 2), "y", to.transform.position.y + m_TargetBorderY * m_TargetSclae / 2 + Random.Range(-0.2f, 0.2f), "time", 0.5f + 0.05f * i, "easetype", iTween.EaseType.linear, "oncomplete", "AgeinMoveTarget", "oncompleteparams", i, "oncompletetarget", gameObject));
            }
            else
            {
                // Without randomness, every sugar goes to the box center over the same 0.5 s.
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y + m_TargetBorderY * m_TargetSclae / 2, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "AgeinMoveTarget", "oncompleteparams", i, "oncompletetarget", gameObject));
            }
        }
    }

    //再次移动物体
    void AgeinMoveTarget(int Obj)
    {
        // The index passed through iTween refers to m_SelectRightIst, so MoveTargetList must be
        // given that same list.
        iTween.MoveBy(m_SelectRightIst[Obj], iTween.Hash("y", -m_TargetBorderY * m_TargetSclae, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "HideTarget", "oncompleteparams", Obj, "oncompletetarget", gameObject));
    }

    //隐藏目标
    void HideTarget(int Obj)
    {
        // Each sugar is hidden once it has dropped into the box.
        m_SelectRightIst[Obj].SetActive(false);
        if (Obj == m_SelectRightIst.Count - 1)
        {
            // The last index finishes last, because its move time is the longest.
            Invoke("CloseBox", 0.5f);
        }
    }

    //关闭Box
    void CloseBox()
    {
        // The lid appears at its raised spot and then drops by 1, from 1.75 to 0.75.
        m_Box.transform.Find("Head").gameObject.SetActive(true);
        // The result appears once the lid is down.
        iTween.MoveBy(m_Box.transform.Find("Head").gameObject, iTween.Hash("y", -1, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowResult", "oncompletetarget", gameObject));
    }

    //显示最终结果
    void ShowResult()
    {
        // The box text shows the collected count, so wrong picks that reached this point show
        // their own result.
        m_Box.transform.Find("Rim").gameObject.SetActive(true);
        m_BoxText.GetComponent<TextMesh>().text = m_ResultbuttonNum.ToString();
        Invoke("ProduceResultText", 0.5f);
    }

    //生成结果Text
    void ProduceResultText()
    {
        // The box text dims as its copy lifts off.
        iTween.ColorTo(m_BoxText, iTween.Hash("a", 0.4f, "time", 0.2f));
        // The copy starts at the box text's position, in the small result font.
        m_clickResult = Instantiate(m_TextMeshPrefab);
        m_clickResult.transform.position = m_BoxText.transform.position;
        m_clickResult.GetComponent<TextMesh>().color = m_TextInitColor;
        m_clickResult.GetComponent<TextMesh>().text = m_ResultbuttonNum.ToString();
        m_clickResult.GetComponent<TextMesh>().fontSize = m_TextResultFontSize;
        m_clickResult.transform.parent = m_OperatorGroup.transform;
        // After half a second the copy moves to the result slot.
        Invoke("MoveResultText", 0.5f);
    }

    //移动Text到合适位置
    void MoveResultText()
    {
        // m_TextFontSize is a float, so this is float division. 95 / 50 = 1.9 scales the small box
        // text up to the size of the expression.
        float ResultScale = m_TextFontSize / m_TextResultFontSize;
        // On level type 0 the result goes straight into its slot. The round's correctness was
        // already decided by the operand judgments.
        if (m_LevelType[m_currentTest] == 0)
        {
            iTween.ScaleTo(m_clickResult, iTween.Hash("scale", new Vector3(ResultScale, ResultScale, ResultScale), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            // The copy reaches the result slot full size, and ResultMoveAfter then turns it green.
            iTween.MoveTo(m_clickResult, iTween.Hash("position", new Vector3(m_ResultGoalDot.transform.position.x, m_ResultGoalDot.transform.position.y, 0.0f), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ResultMoveAfter", "oncompletetarget", gameObject));
        }
        else if (m_LevelType[m_currentTest] == 1)
        {
            iTween.ScaleTo(m_clickResult, iTween.Hash("scale", new Vector3(ResultScale, ResultScale, ResultScale), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            // On level type 1 the copy first stops 0.75 below the slot, and JudgeResultText
            // decides whether it rises.
            iTween.MoveTo(m_clickResult, iTween.Hash("position", new Vector3(m_ResultGoalDot.transform.position.x, m_ResultGoalDot.transform.position.y - 0.75f, 0.0f), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeResultText", "oncompletetarget", gameObject));
        }
    }

    //判断结果文本InvokeFinsh
    void JudgeResultText()
    {
        // m_buttonNumber is the typed answer and m_ResultbuttonNum the count actually collected in
        // the box. The typed answer is compared with the collected count, not with the generated
        // result.
        m_currentTestIsCorrect = (m_buttonNumber == m_ResultbuttonNum);
        //正确移动，错误消失
        if (m_currentTestIsCorrect)
        {
            // A correct result rises into the slot.
            iTween.MoveTo(m_clickResult, iTween.Hash("position", m_ResultGoalDot.transform.position, "time", 1, "delay", 0, "easetype", iTween.EaseType.easeInBack, "oncomplete", "ResultMoveAfter", "oncompletetarget", gameObject));
        }
        else
        {
            m_clickResult.GetComponent<TextMesh>().color = m_TextErrorColor;
            // A wrong result turns red and drops to the ground, ending the round as failed.
            iTween.MoveTo(m_clickResult, iTween.Hash("position", new Vector3(m_clickResult.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickResult.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
        }
    }

    //结果改变后的动作
    void ResultMoveAfter()
    {
        // Typed digits are hidden once the result replaces them. A round without entry has none.
        if (m_SelectOneText)
        {
            m_SelectOneText.SetActive(false);
        }
        if (m_SelectTenText)
        {
            m_SelectTenText.SetActive(false);
        }
        // The "not equal" sign turns into a green "=" only after the answer is confirmed.
        m_EqualSign.transform.Find("UnEqual").gameObject.SetActive(false);
        m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
        m_EqualSign.transform.Find("Equal").GetComponent<SpriteRenderer>().color = m_TextRightColor;
        m_clickResult.GetComponent<TextMesh>().color = m_TextRightColor;
        // The box is moved last, and its chain ends the round.
        MoveBox();
    }

    //移动容器
    void MoveBox()
    {
        // The box rises 3 and shrinks to 0.8 over 1 s.
        iTween.MoveBy(m_Box, iTween.Hash("y", 3f, "time", 1, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(m_Box, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 0.8f), "time", 1, "easetype", iTween.EaseType.linear));
        // InvokeFinsh follows 1 s later, when the box has finished moving.
        Invoke("InvokeFinsh", 1);
    }

    void InvokeFinsh()
    {
        // Both the success and the failure chains end here. The box fades, then Finish runs.
        iTween.ColorTo(m_Box, iTween.Hash("a", 0.4f, "time", 1, "easetype", iTween.EaseType.linear));
        // Finish runs 0.5 s later, halfway through the fade.
        Invoke("Finish", 0.5f);
    }

    //Finish
    void Finish()
    {
        // The player was hidden since BuildSectionUI and reappears for the result.
        p_player.SetActive(true);
        // Only a correct round advances. Progress after the third correct round is 3 / 7 ≈ 0.43.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // The round just completed counts toward progress because m_currentTest was already
            // incremented: 3 correct of 7 gives 3 / 7.
            float progress = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    //failed Effect 显示的位置
    void FailedEffect()
    {
        // This reads m_currentTest, which stays unchanged on failure, so the position follows the
        // round that was just failed.
        if (m_OperatorTypeIst[m_Operators[m_currentTest]] == 2)
        {
            // Multiplication rounds put the failure beacon at x = -0.8 and other rounds at the
            // origin.
            p_beaconMiddle.transform.position = new Vector3(-0.8f, 0, 0);
        }
        else
        {
            p_beaconMiddle.transform.position = new Vector3(0, 0, 0);
        }
    }

    //删除物体
    void ClearALLTarget()
    {
        // Each object is destroyed only if it still exists. Groups take their children with them,
        // including the sugars, group bars, strips and expression numbers.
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
        //list集合

        m_SelectRightIst.Clear();
        // All round lists are emptied, so AgainClickSetDot and Update start the next round with
        // nothing left over.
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

    //开始下一轮测试
    protected override void NewTest()
    {
        // Objects and lists from the last round are removed before the flags reset and
        // BuildSectionUI rebuilds. m_FunctionGot and its goal dots are kept.
        ClearALLTarget();
        // Flags and pick values return to their start state, so the first pick of the new round is
        // read as the first number again.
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
        // Rebuilds for m_currentTest. InitPritAndAllDot skips the lookups because m_currentTest is
        // no longer 0, or already holds found dots on a redo.
        BuildSectionUI();
    }
}
