/*
 * Runs an arithmetic exercise. The child picks a run of sugar pieces as the first operand, then
 * extends it, trims it, repeats it as blocks or splits it into shares to make the second operand,
 * and the resulting pieces are packed into a box that shows the result. InitGameVariables
 * generates all m_maxTest problems up front. BuildSectionUI lays out the sugars, multiplication
 * blocks, division strips and hidden outline numbers for the current problem, and NewTest destroys
 * them and builds them again. Input comes in through MouseActions, either handled directly on
 * desktop or passed to iOSMouseActions, which uses a confirm button; shared flags such as
 * m_StartClickState, m_IsSelectButton and m_duringAnimation decide which clicks count. After each
 * commit, a chain of iTween oncomplete callbacks and Invoke calls animates numbers into the
 * expression slots, judges each one against the generated problem, and ends in Finish, which
 * updates the player and status bar.
 */
using UnityEngine;  
using System.Collections;  
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Keeps every per-test scene object in a field so any step of the callback chain can reach it;
/// ClearALLTarget and NewTest are what reset these between tests.
/// </summary>
public class BuildExpressionsManager : SectionManager {

	/// <summary>
	/// Operator codes. The problem arrays and m_OperatorTypeIst use the same numbers (0 add, 1 sub,
	/// 2 mul, 3 div) and compare against them as plain ints. None means no second action has been
	/// previewed yet, and the tablet confirm path treats it as committing the first operand.
	/// </summary>
	private enum OperatorType{
		Add = 0,
		Sub = 1,
		Mul = 2,
		Div = 3,
		None = -1
		
	};

	/// <summary>
	/// Layout modes for the arrange helpers; those helpers only handle the two OneRow values, and
	/// the MoreRow values leave every position unchanged.
	/// </summary>
	private enum ArrangeType{
		OneRowRandomNumHorizontal = 0,
		OneRowRandomNumVertical = 1,
		MoreRowFixedNumHorizontal = 2,
		MoreRowFixedNumVertical = 3
	}

	/// <summary>
	/// Last object that raised an event other than the confirm button; most handlers read this
	/// rather than the sender, so a tablet confirm acts on whatever was last previewed.
	/// </summary>
	private GameObject m_buttonName;
	/// <summary>
	/// Zero-based index of the sugar chosen as the end of the first operand; the chosen count is
	/// this plus one, because sugars are named by their list index.
	/// </summary>
	private int m_buttonFristNum = 0;
	/// <summary>
	/// Its meaning depends on the operation: for addition it is the index of the last added sugar,
	/// for subtraction the index of the last kept sugar, for multiplication the index of the last
	/// chosen block (block count is this plus one), and for division the divisor itself, parsed
	/// from a division collider's name.
	/// </summary>
	private int m_buttonSecondNum = 0;
	/// <summary>
	/// Number of pieces the committed operation yields; it is written on the box and, in
	/// typed-answer tests, compared with m_buttonNumber.
	/// </summary>
	private int m_ResultbuttonNum = 0;
	/// <summary>
	/// Answer typed on the keypad, tens times ten plus ones for two-digit results.
	/// </summary>
	private int m_buttonNumber = 0;
	private int m_buttonOneNumber = 0;
	private int m_buttonTenNumber = 0;
	/// <summary>
	/// Tests per round; it sizes the per-test arrays and is the divisor of the progress fraction in
	/// Finish.
	/// </summary>
	private int m_maxTest = 7;            // 总共进行 个测试

	private int m_currentLevel;
	/// <summary>
	/// Index into the per-test arrays; only a correct answer in Finish advances it, so a failed or
	/// redone test rebuilds the same problem.
	/// </summary>
	private int m_currentTest;             // 当前测试次数
	/// <summary>
	/// Keypad key or backspace that received a down and has not been left yet; the tablet up
	/// handling acts only while this is set.
	/// </summary>
	private GameObject m_IsClickButton; 
	/// <summary>
	/// Written by each Judge step and read by Finish to choose between success and failure
	/// reporting.
	/// </summary>
	private bool m_currentTestIsCorrect;   // 测试结果是否正确
	/// <summary>
	/// Set while an animation chain runs; MouseActions drops every event while it is true, and the
	/// chain's interactive pause points clear it.
	/// </summary>
	private bool m_duringAnimation;        // 是否在动画执行过程中
	//状态检测
	private bool m_StartClickState = false;
	/// <summary>
	/// True while the keypad is the active input; sugar, block and division handlers require it
	/// false and keypad handlers require it true.
	/// </summary>
	private bool m_IsSelectButton = false;
	/// <summary>
	/// Operator marks, kept mutually exclusive by IpadSelectButtonType, which sets exactly one of
	/// the four.
	/// </summary>
	private bool m_IsMarkADD = false;
	private bool m_IsMarkSub = false;
	private bool m_IsMarkMUL = false;
	private bool m_IsMarkDiv = false;
	/// <summary>
	/// For two-digit answers, false while the tens digit is being picked and true once it is
	/// entered, so the next key is read as the ones digit.
	/// </summary>
	private bool m_IsStartOneNum = false;
	private bool m_IsStartTenNum = false;
	private bool m_IsAddClick = false;
	// 每次测试中会用到的数据
	private int[] m_FristNumbers;
	/// <summary>
	/// Per-test problem data indexed by m_currentTest, filled once by InitGameVariables.
	/// </summary>
	private int[] m_SecondNumbers;
	/// <summary>
	/// Holds an index into m_OperatorTypeIst, not an operator code; every read goes through
	/// m_OperatorTypeIst[m_Operators[i]].
	/// </summary>
	private int[] m_Operators;         // 操作符
	/// <summary>
	/// 0 shows the result automatically and ends with an equals sign; 1 shows a not-equal sign and
	/// asks for the result on the keypad. InitGameVariables sets every entry to 0.
	/// </summary>
	private int[] m_LevelType;
	/// <summary>
	/// Expected result of each problem. Values of 10 or more switch the keypad and fill to their
	/// tens-and-ones variants.
	/// </summary>
	private int[] m_InitialResult;

	/// <summary>
	/// Candidates for the rejection loops in InitGameVariables; a value is copied into the arrays
	/// only once it passes its check.
	/// </summary>
	private int m_FristNumberTemp;
	private int m_secondNumberTemp;

	//每次游戏的物体种类
	private float m_TargetDistance;
	/// <summary>
	/// Sugar scale; a sugar's world size is the unit border times this value.
	/// </summary>
	private float m_TargetSclae;
	/// <summary>
	/// Number of sugars laid out, and the upper bound on generated operands, sums and products.
	/// </summary>
	private int m_TargetNumber;
	//糖果的界限变化
	private float m_TargetBorderX;
	/// <summary>
	/// Unit size of one sugar before scaling, in x and y; both are 1, so a sugar spans
	/// m_TargetSclae world units.
	/// </summary>
	private float m_TargetBorderY;
	//选择按钮（字体）的间距
	private float m_TextSpacing = 0.55f;
	/// <summary>
	/// Together with m_TextSpacing this gives half the gap between the tens and ones digits: 0.55 ×
	/// 0.95 / 2 = 0.26125 units either side of the fill centre. It is also the size the result text
	/// grows to.
	/// </summary>
	private float m_TextFontSize = 95f;
	/// <summary>
	/// Font size the result text starts at on the box; MoveResultText scales it by 95 / 50 = 1.9 to
	/// match the expression digits.
	/// </summary>
	private int m_TextResultFontSize = 50;
	/// <summary>
	/// World width of one multiplication block, equal to the first operand's worth of sugars side
	/// by side; for example 3 × 1 × 1.5 = 4.5 at level 0.
	/// </summary>
	private float m_MulAndDivSizeX;   //乘除法的大小
	/// <summary>
	/// Running width already used by division colliders, so each new strip is placed further left
	/// than the one before.
	/// </summary>
	private float m_DivColliderOffsetSum;
	
	/// <summary>
	/// Operation set by the last preview or commit; the tablet confirm button dispatches on it.
	/// </summary>
	private OperatorType m_CurrentOperatorType = OperatorType.None;
	
	//预制
	private GameObject m_GroundPrefab;
	private GameObject m_FunctionGotPrefab;
	private GameObject m_MulAndDivPrefab;
	private GameObject m_MulAndDivEnterPrefab;
	private GameObject m_NumbersPrefab;
	private GameObject m_OperatorPrefab;
	private GameObject m_OutLineNumbersPrefab;
	private GameObject m_OutLineOperatorPrefab;
	private GameObject m_NumPanelPrefab;
	private GameObject m_OneFillPrefab;
	private GameObject m_TenFillPrefab;
	private GameObject m_OneSelectButtonPrefab;
	private GameObject m_TenSelectButtonPrefab;
	private GameObject m_BoxPrefab;
	private GameObject m_SugarPrefab;
	private GameObject m_SetLineDotPrefab;
	private GameObject m_TextMeshPrefab;
	private GameObject m_SidePrefab;
	private GameObject m_UnEqualPrefab;
	
	//临时物体
	private GameObject m_TextMesh;
	//物品
	private GameObject m_Ground;
	//功能界面的Prefab
	private GameObject m_FunctionGot;
	private GameObject m_MulAndDiv;
	private GameObject m_MulAndDivEnter;
	private GameObject m_NumPanel;
	private GameObject m_NumPanelText;
	private GameObject m_Box;
	private GameObject m_BoxText;
	private GameObject m_Sugar;
	private GameObject m_SetLineDot;
	private GameObject m_DivisionCollider;
	private GameObject m_Side;
	private GameObject m_UnEqual;
	/// <summary>
	/// Outline copies of the target operands; they act as the blanks that the child's numbers
	/// replace.
	/// </summary>
	private GameObject m_FristNumber;
	private GameObject m_SecondNumber;
	private GameObject m_EqualSign;
	private GameObject m_Operator;
	/// <summary>
	/// Numbers and operator built from the child's choices; they slide into the expression slots
	/// over the outline blanks.
	/// </summary>
	private GameObject m_clickFristNumber;
	private GameObject m_clickSecondNumber;
	private GameObject m_clickOperator;
	private GameObject m_clickResult;
	/// <summary>
	/// Digit texts shown in the fill; ClickBackspace destroys the tens one.
	/// </summary>
	private GameObject m_SelectOneText;
	private GameObject m_SelectTenText;
	private GameObject m_Fill;
	private GameObject m_SelectButton;
	private GameObject m_SelectButtonManager;
	/// <summary>
	/// Keypad keys in child order; the first four are the only keys enabled while the tens digit is
	/// picked.
	/// </summary>
	private List<Transform> m_SelectButtonChildIst = new List<Transform>();
	private GameObject m_ButtonText;
	private GameObject m_ButtonArrows;
	private GameObject m_ButtonBackspace;
	private GameObject m_TenFillLift;
	private GameObject m_TenFillRight;
	//管理组的对象
	private GameObject m_OperatorGroup;//运算符组
	private GameObject m_SugarGroup;//糖果组
	private GameObject m_MulAndDivGroup;//乘除糖果组
	
	//目标点Prefab
	private GameObject m_FristNumGoalDot;
	/// <summary>
	/// Layout anchors found as children of m_FunctionGot; InitPritAndAllDot moves them for each
	/// problem and the build methods copy their positions.
	/// </summary>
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
	
	//背景
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;
	//临时选择的目标链表
	private List<GameObject> m_SelectTargetIst = new List<GameObject>();
	/// <summary>
	/// Multiplication blocks in left-to-right order; index 0 also carries the division pole, sides
	/// and colliders.
	/// </summary>
	private List<GameObject> m_MulSelectTargetIst = new List<GameObject>();
	/// <summary>
	/// Divider strips on block 0's pole, one per unit of the first operand; ArrangeSelectSmallMark
	/// spreads the first n of them.
	/// </summary>
	private List<GameObject> m_DivisionSideIst = new List<GameObject>();
	/// <summary>
	/// Line anchors at the centre of each division share, created on commit by ProduceSetDot_Div.
	/// </summary>
	private List<GameObject> m_DivisionSetDotIst = new List<GameObject>();
	/// <summary>
	/// Sugars that end up in the box; AgainClickSetDot fills it, and MoveTargetList,
	/// AgeinMoveTarget and HideTarget all index into it.
	/// </summary>
	private List<GameObject> m_SelectRightIst = new List<GameObject>();
	//记录每轮运算的初始和结束点
	private List<GameObject> m_TargetInitialStartDotIst = new List<GameObject>();
	/// <summary>
	/// Paired by index with the start list. Update draws one line per pair each frame while
	/// m_IsStartSetLine is set, and the end dots are tweened to a common tip so the lines converge.
	/// </summary>
	private List<GameObject> m_TargetInitialEndDotIst = new List<GameObject>();
	/// <summary>
	/// Dot pairs of the pieces in the result; SecondMoveAfter puts each finish end dot back at its
	/// parent's origin.
	/// </summary>
	private List<GameObject> m_TargetFinishStartDotIst = new List<GameObject>();
	private List<GameObject> m_TargetFinishEndDotIst = new List<GameObject>();
	
	//可选择的数字框和数字
	private List<GameObject> m_OutLineNumbersIst = new List<GameObject>();
	/// <summary>
	/// Number sprites taken from the prefab's children in order and indexed by the value to show,
	/// so a count of 3 uses the element at index 3; the outline list above is indexed the same way.
	/// </summary>
	private List<GameObject> m_NumbersIst = new List<GameObject>();
	/// <summary>
	/// Operator codes a problem may use; m_Operators picks an index into this list.
	/// </summary>
	private List<int> m_OperatorTypeIst = new List<int>();
	//用来划线的准备
	private VectorLine m_line;
	/// <summary>
	/// Lines drawn by the last SetLine call; ClearLine destroys them before each redraw.
	/// </summary>
	private List<VectorLine> m_listLines = new List<VectorLine>();
	/// <summary>
	/// The two endpoints written just before each VectorLine is built.
	/// </summary>
	private List<Vector2> m_linePos = new List<Vector2>() {Vector2.zero,Vector2.zero};
	/// <summary>
	/// Tip point that every initial end dot is tweened to.
	/// </summary>
	private Vector3 m_tempPosition;
	private Color32 m_SetLineColor = new Color32(60, 120, 210, 255);
	/// <summary>
	/// While true and the section is not blocked, Update redraws the initial dot lines each frame
	/// so they follow the moving end dots.
	/// </summary>
	private bool m_IsStartSetLine;
	private bool m_IsEndSetLine;

	//setLine点的颜色
	private Color32 m_TextInitColor = new Color32(0, 0, 0, 255);
	/// <summary>
	/// Green marks a correct number or sign and red a wrong one; black is the starting colour of
	/// freshly made operators.
	/// </summary>
	private Color32 m_TextRightColor = new Color32(0, 153, 0, 255);//45a6c7
	private Color32 m_TextErrorColor = new Color32(255, 81, 81, 255);

	/// <summary>
	/// Order matters here. Prefabs must be loaded before fonts are set on them and before the
	/// background clones them, and the problem data must exist before BuildSectionUI reads the
	/// current test's operands.
	/// </summary>
	void Start () {
		BuildCommonUI();
		m_currentTest = 0;
		LoadAssetBundle();
		InitAllfont();
		InitBackGround();
		InitGameVariables();
		BuildSectionUI();
	}
	
	/// <summary>
	/// Only line drawing happens per frame; everything else is driven by tween callbacks and
	/// Invoke.
	/// </summary>
	void Update() {
		if (!p_blocked) {
			if (m_IsStartSetLine) {
				SetLine(m_TargetInitialStartDotIst, m_TargetInitialEndDotIst, 0f, 0f);
			}
			if (m_IsEndSetLine) {
				SetLine(m_TargetFinishStartDotIst, m_TargetFinishEndDotIst, 0f, 0f);
			}
		}
	}
	/// <summary>
	/// Loads every prefab by name from the section's asset bundle; later Instantiate and Find calls
	/// depend on each name resolving.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_Ground");
		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_FunctionGot");
		m_MulAndDivPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_MulAndDiv");
		m_MulAndDivEnterPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_MulAndDivEnter");
		m_NumbersPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_Numbers");
		m_OperatorPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_Operator");
		m_OutLineNumbersPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_OutLineNumbers");
		m_OutLineOperatorPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_OutLineOperator");
		m_NumPanelPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_NumPanel");
		m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_TextMesh");
		
		m_OneFillPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_OneFill");
		m_TenFillPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_TenFill");
		m_OneSelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_OneSelectButton");
		m_TenSelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_TenSelectButton");
		m_BoxPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_Box");
		m_SetLineDotPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_SetLineDot");
		
		m_SugarPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_Sugar");
		m_SidePrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_Side");
		m_UnEqualPrefab = p_assetBundle.LoadAsset<GameObject>("BuildExpressionsManager_UnEqual");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_030905");
	}

	/// <summary>
	/// Sets the shared Chinese font and its material on the prefabs themselves, so every later
	/// clone of the text mesh and number panel inherits them.
	/// </summary>
	private void InitAllfont(){
		m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		
		m_NumPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_NumPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

	}

	/// <summary>
	/// Reuses the scene's existing Background object and swaps in the prefab's sprite. A Top child
	/// in the prefab adds an overlay at sorting order 90, above the section's sprites.
	/// </summary>
	private void ChangeBackGround(GameObject BG)
	{
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
		if(BG.transform.Find("Top") != null)
		{
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Lowers the overlay from y 6 by half its world height, the same 6-unit limit
			// InitBackGround uses for the status bar.
			m_BackGroundTop.transform.localPosition = new Vector3(0, (6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y), 0);
			
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	/// <summary>
	/// Builds the pieces that persist across tests: background, status bar placement, the number
	/// lookup lists, the ground and the FunctionGot anchor holder. ClearALLTarget never destroys
	/// these.
	/// </summary>
	private void InitBackGround()
	{
		ChangeBackGround(m_BackGroundPrefab);
		// Treats 6 as the half-height of the view: the status bar's top edge goes to +6 and the
		// ground's bottom edge to -6.
		float currentHeight = 6f;
		//解决工具栏被盖住的方法
		p_statusBar.transform.position = new Vector3(0, (currentHeight - p_statusBar.GetComponent<Renderer>().bounds.extents.y), 0);
		//遍历添加家里数字框
		//遍历添加数字
		foreach(Transform item in m_OutLineNumbersPrefab.transform)
		{
			// Child order sets the index that later code uses as the displayed value.
			m_OutLineNumbersIst.Add(item.gameObject);
		}
		foreach(Transform item in m_NumbersPrefab.transform)
		{
			m_NumbersIst.Add(item.gameObject);
		}
		//地面位置
		//复制地面块
		m_Ground = Instantiate(m_GroundPrefab);
		m_Ground.name = "GreenGround";
		m_Ground.transform.localScale = Vector3.one;
		// Lifts the ground by half its height so its bottom edge rests at -6.
		m_Ground.transform.position = new Vector3(0, -currentHeight  + m_Ground.GetComponent<Renderer>().bounds.extents.y, 0);
		m_FunctionGot = Instantiate(m_FunctionGotPrefab);
		m_FunctionGot.name = "FunctionGotPrefab";
		// Parent of the layout anchors; m_FunctionGot outlives each test, which is why
		// InitPritAndAllDot looks up the anchors only on the first test.
		m_FunctionGot.transform.position = Vector3.zero;
	}
	//物品的一些数据会因为不同关卡发生变化
	private void InitBaseData() {
		// The level sets sugar count and size. Spacing equals scale because a sugar is one unit
		// wide, so neighbours touch: 10 sugars at 1.5 for level 0, 25 at 0.6 for level 1. Other
		// levels only print a message and leave these fields unchanged.
		m_TargetBorderX = 1f;
		m_TargetBorderY = 1f;
		if(m_currentLevel == 0){
			m_TargetDistance = 1.5f;
			m_TargetSclae = 1.5f;
			m_TargetNumber = 10;
		}else if(m_currentLevel == 1){
			m_TargetDistance = 0.6f;
			m_TargetSclae = 0.6f;
			m_TargetNumber = 25;
		}else if(m_currentLevel == 2){
			print("超出关卡设定");
		}else if(m_currentLevel == 3){
			print("超出关卡设定");
		}else{
			print("超出关卡设定");
		}
		// Only addition (0) and multiplication (2) are offered to the generator; each call appends
		// both codes again.
		m_OperatorTypeIst.Add(0);
		m_OperatorTypeIst.Add(2);
	}

	/// <summary>
	/// Generates every problem of the round up front, so later tests read their operands from the
	/// arrays instead of drawing new ones.
	/// </summary>
	protected override void InitGameVariables()
	{
		// 初始化关卡参数
		m_currentLevel = GameController.Instance.currentLevel;
		// 初始化物品的数值

		// Step 1 Init Data
		
		InitBaseData();
		// Each array holds one entry per test, m_maxTest long.
		m_FristNumbers = new int[m_maxTest];
		m_SecondNumbers = new int[m_maxTest];
		m_Operators = new int[m_maxTest];
		m_LevelType = new int[m_maxTest];
		m_InitialResult = new int[m_maxTest];
		// Init Target
		bool CycleState = false;
		bool SubState = false;
		for(int i = 0; i < m_maxTest; i++) {
			m_LevelType[i] = 0;
			
			// Random.Range with int arguments excludes the upper bound, so this picks index 0 or 1
			// of the two-entry list.
			m_Operators[i] = UnityEngine.Random.Range(0, m_OperatorTypeIst.Count);
			CycleState = true;
			// Rejection loop: it draws again until the first operand differs from the previous
			// test's, so two tests in a row never start with the same number.
			while(CycleState){
				if(m_OperatorTypeIst[m_Operators[i]] == 0){
					// Addition's first operand is 1..m_TargetNumber-1, for example 1..9 at level
					// 0.
					m_FristNumberTemp = UnityEngine.Random.Range(1, m_TargetNumber);
				}else if(m_OperatorTypeIst[m_Operators[i]] == 1){
					m_FristNumberTemp = UnityEngine.Random.Range(2, m_TargetNumber);
				}else if(m_OperatorTypeIst[m_Operators[i]] == 2){
					// Multiplication's first operand is 2..m_TargetNumber/2 (2..5 for 10 sugars,
					// 2..12 for 25), so a second factor of 2 always fits within the sugar count.
					m_FristNumberTemp = UnityEngine.Random.Range(2, (m_TargetNumber/2)+1);
				}else if(m_OperatorTypeIst[m_Operators[i]] == 3){
					m_FristNumberTemp = UnityEngine.Random.Range(2, (m_TargetNumber/2)+1);
				}
				
				if(i == 0){
					m_FristNumbers[i] = m_FristNumberTemp;
					CycleState = false;
				}else{
					if(m_FristNumbers[i-1] != m_FristNumberTemp){
						m_FristNumbers[i] = m_FristNumberTemp;
						CycleState = false;
					}
				}
			}
			// Redraws until the sum fits in the row. A second operand of 1 always fits because the
			// first is at most m_TargetNumber-1, so the loop ends; with a first operand of 7 at
			// level 0, only 1..3 pass.
			if(m_OperatorTypeIst[m_Operators[i]] == 0){
				SubState = true;
				while(SubState){
					m_secondNumberTemp = UnityEngine.Random.Range(1, m_TargetNumber);
						
					if(m_FristNumbers[i]+m_secondNumberTemp <= m_TargetNumber) {
						m_SecondNumbers[i] = m_secondNumberTemp;
						m_InitialResult[i] = m_FristNumbers[i]+m_SecondNumbers[i];
						SubState = false;
					}
				}
			}else if(m_OperatorTypeIst[m_Operators[i]] == 1){
				// Subtraction keeps the difference above zero; a second operand of 1 passes for
				// any first operand of 2 or more.
				SubState = true;
				while(SubState){
					m_secondNumberTemp = UnityEngine.Random.Range(1, m_TargetNumber);
					
					if(m_FristNumbers[i]-m_secondNumberTemp > 0) {
						m_SecondNumbers[i] = m_secondNumberTemp;
						m_InitialResult[i] = m_FristNumbers[i]-m_SecondNumbers[i];
						SubState = false;
					}
				}
			}else if(m_OperatorTypeIst[m_Operators[i]] == 2){
				// The second factor is drawn from 2..9 and redrawn until the product fits; a first
				// operand of 4 allows only 2 at level 0, but 2..6 at level 1 (4 × 6 = 24 ≤ 25).
				SubState = true;
				while(SubState){

					m_secondNumberTemp = UnityEngine.Random.Range(2, 10);
					if(m_FristNumbers[i]*m_secondNumberTemp <= m_TargetNumber) {
						m_SecondNumbers[i] = m_secondNumberTemp;
						m_InitialResult[i] = m_FristNumbers[i]*m_SecondNumbers[i];
						SubState = false;
					}
				}
			}else if(m_OperatorTypeIst[m_Operators[i]] == 3){
				// Division is stored as product ÷ factor: the drawn first operand becomes the
				// quotient in m_InitialResult, and the first slot is overwritten with the product,
				// which must lie strictly between 10 and m_TargetNumber.
				SubState = true;
				while(SubState){
					
					m_secondNumberTemp = UnityEngine.Random.Range(2, 10);
					if(m_FristNumbers[i]*m_secondNumberTemp < m_TargetNumber && m_FristNumbers[i]*m_secondNumberTemp > 10) {
						m_SecondNumbers[i] = m_secondNumberTemp;
						m_InitialResult[i] = m_FristNumbers[i];
						m_FristNumbers[i] = m_FristNumbers[i]*m_SecondNumbers[i];
						SubState = false;
					}
				}
			}
		}

	}
	
	
	/// <summary>
	/// Anchors are looked up only on the first test, since m_FunctionGot persists, but they are
	/// repositioned on every build because some depend on the current problem.
	/// </summary>
	private void InitPritAndAllDot()
	{
		if(m_currentTest == 0){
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

		// Expression slots sit 0.95 apart at y 4, in the order first, operator, second, equals,
		// result.
		m_FristNumGoalDot.transform.localPosition = new Vector3(-0.95f, 4f, 0f);
		m_OperatorGoalDot.transform.localPosition = new Vector3(0f, 4f, 0f);
		m_SecondNumGoalDot.transform.localPosition = new Vector3(0.95f, 4f, 0f);
		m_EqualSignGoalDot.transform.localPosition = new Vector3(1.9f, 4f, 0f);
		m_ResultGoalDot.transform.localPosition = new Vector3(2.85f, 4f, 0f);
		// Centre of sugar 0, chosen so the row is centred on x 0. At level 0 this gives -(5 - 0.5)
		// × 1.5 = -6.75, and the last of 10 sugars lands at -6.75 + 9 × 1.5 = 6.75.
		m_TargetGoalDot.transform.localPosition = new Vector3(-(m_TargetNumber/2f*m_TargetBorderX-m_TargetBorderX/2f)*m_TargetSclae, 0f, 0f);
		// Centre of block 0: the left end of the sugar row plus half a block. With 10 sugars at
		// 1.5 and a first operand of 3 this is -7.5 + 2.25 = -5.25; y is half a sugar plus 0.7
		// below the row.
		m_MulAndDivGoalDot.transform.localPosition = new Vector3(-m_TargetNumber/2f*m_TargetBorderX*m_TargetSclae+m_FristNumbers[m_currentTest]*m_TargetBorderX*m_TargetSclae/2f, m_TargetGoalDot.transform.position.y-(m_TargetBorderY/2)*m_TargetSclae-0.7f, 0f);
		// The number panel starts just above the row; RefurbishNumPanel later slides it along x.
		m_NumPanelGoalDot.transform.localPosition = new Vector3(m_TargetGoalDot.transform.position.x, m_TargetGoalDot.transform.position.y + (m_TargetBorderY/2)*m_TargetSclae+0.1f, 0f);
		m_BoxGoalDot.transform.localPosition = new Vector3(0f,-3.5f, 0f);
		m_SelectButtonGoalDot.transform.localPosition = new Vector3(2.85f, 2.5f, 0f);
		m_FillGoalDot.transform.localPosition = new Vector3(2.85f, 4f, 0f);
	}

	/// <summary>
	/// Builds the scene for m_currentTest. It runs from Start and again from NewTest, after the
	/// previous test's objects have been destroyed.
	/// </summary>
	protected override void BuildSectionUI() { 
		//----物品UI初始化设置-----
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
 
		//other stuffs
		p_player.gameObject.SetActive(false);
		p_player.transform.localScale = new Vector3(1, 1, 1);
		// The player is parked at x -8, standing on the ground and sunk by 0.1, and stays hidden
		// until Finish.
		p_player.transform.position = new Vector3(-8, m_Ground.GetComponent<Renderer>().bounds.max.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.1f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		// Anchors must be placed before the groups and objects that copy their positions are
		// created.
		InitPritAndAllDot();
		//初始化父物体
		InitGroup();
		InitBox();
		InitSugar();
		InitMulAndDiv();
		// Blocks start with their visible parts hidden; hovering and clicking reveal them later.
		for(int i = 0; i < m_MulSelectTargetIst.Count; i++) {
			m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
			m_MulSelectTargetIst[i].transform.Find("Buttom").gameObject.SetActive(false);
			m_MulSelectTargetIst[i].transform.Find("Pole").gameObject.SetActive(false);
		}
		InitPanel();
		InitOperator();
		// The keypad and fill are only built for typed-answer tests.
		if(m_LevelType[m_currentTest] == 1){
			InitSelectButton();
			InitFill();
		}
	}
	//初始化父物体
	private void InitGroup(){
		// New parents are made on each build; ClearALLTarget destroys them together with their
		// children.
		m_OperatorGroup = new GameObject("OperatorGroup");
		m_OperatorGroup.transform.position = Vector3.zero;
		m_SugarGroup = new GameObject("SugarGroup");
		m_SugarGroup.transform.position = Vector3.zero;
		m_MulAndDivGroup = new GameObject("MulAndDivGroup");
		m_MulAndDivGroup.transform.transform.position = Vector3.zero;
	}
	//初始化盒子
	private void InitBox(){
		// The box starts hidden with empty text. Its lid (Head) is parked 1.75 above the box and
		// hidden until CloseBox drops it by one unit.
		m_Box = Instantiate(m_BoxPrefab);
		m_Box.name = "Box";
		m_Box.transform.position = m_BoxGoalDot.transform.position;
		m_Box.SetActive(false);
		m_BoxText = m_Box.transform.Find("Text").gameObject;
		m_BoxText.GetComponent<TextMesh>().text = null;
		m_Box.transform.Find("Head").localPosition = new Vector3(0,1.75f,0);
		m_Box.transform.Find("Head").gameObject.SetActive(false);
		m_Box.transform.Find("Rim").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Creates one sugar per unit of m_TargetNumber, named by its index so click handlers can
	/// recover the index with int.Parse. All sugars start on sugar 0's spot, and ArrangeTarget then
	/// chains them rightwards at m_TargetDistance.
	/// </summary>
	private void InitSugar(){
		for(int i = 0; i < m_TargetNumber; i++){
			m_Sugar = Instantiate(m_SugarPrefab);
			m_Sugar.name = i.ToString();
			m_Sugar.transform.parent = m_SugarGroup.transform;
			// The group sits at the origin, so the anchor's world position works as a local
			// position here.
			m_Sugar.transform.localPosition = m_TargetGoalDot.transform.position;
			m_Sugar.transform.localScale = new Vector3(m_TargetSclae, m_TargetSclae, m_TargetSclae);
			// Line anchor half a sugar plus 0.1 above the sugar's centre.
			InitSetLine(m_Sugar, new Vector3(0f, m_TargetBorderY*m_TargetSclae/2f+0.1f, 0f));

			m_Sugar.AddComponent<OnMouseAction>();
			m_SelectTargetIst.Add(m_Sugar);
		}
		ArrangeTarget(m_SelectTargetIst, m_TargetDistance, 0f, ArrangeType.OneRowRandomNumHorizontal);
	}
	
	/// <summary>
	/// Makes one block per whole multiple of the first operand that fits in the row: 10 sugars with
	/// a first operand of 3 give 10 / 3 = 3 blocks, each as wide as 3 sugars and laid edge to edge.
	/// Block names are their indexes.
	/// </summary>
	private void InitMulAndDiv(){
		for(int i = 0; i < m_TargetNumber/m_FristNumbers[m_currentTest]; i++){
			m_MulAndDiv = Instantiate(m_MulAndDivPrefab);
			m_MulAndDiv.name = i.ToString();
			m_MulAndDiv.transform.parent = m_MulAndDivGroup.transform;
			m_MulAndDiv.transform.localPosition = m_MulAndDivGoalDot.transform.position;
			m_MulAndDivSizeX = m_FristNumbers[m_currentTest]*m_TargetBorderX*m_TargetSclae;
			//一个乘数的大小
			m_MulAndDiv.transform.Find("Idle").localScale = new Vector3(m_MulAndDivSizeX, 1f, 1f);
			//一个乘数的射线检测位置
			m_MulAndDiv.transform.Find("Buttom").localScale = new Vector3((m_FristNumbers[m_currentTest]-0.25f)*m_TargetBorderX*m_TargetSclae, 1f, 1f);
			// Block 0 is split: its right half gets a multiplication collider, and its left half
			// carries the division pole, sides and colliders. A first operand of 1 gets a full
			// collider and no division parts.
			if(i == 0 && m_FristNumbers[m_currentTest] != 1){
				InitMultiplicationCollider(m_MulAndDiv, false);
				InitDivSide(m_MulAndDiv.transform.Find("Pole").gameObject, new Vector3(-m_MulAndDivSizeX/2f, 0f, 0f));
				InitDivisionCollider(m_MulAndDiv.transform.Find("DivisionCollider").gameObject);
			}else{
				InitMultiplicationCollider(m_MulAndDiv, true);
			}
			InitSetLine(m_MulAndDiv, new Vector3(0f, m_TargetBorderY*m_TargetSclae+0.8f, 0f));
			
			m_MulAndDiv.AddComponent<OnMouseAction>();
			m_MulSelectTargetIst.Add(m_MulAndDiv);
		}
		InitMulAndDivEnter();
		// The spacing equals the block width, so blocks sit edge to edge.
		ArrangeTarget(m_MulSelectTargetIst, m_FristNumbers[m_currentTest]*m_TargetBorderX*m_TargetSclae, 0f, ArrangeType.OneRowRandomNumHorizontal);
	}
	/// <summary>
	/// Creates one hidden divider per unit of the first operand at the block's left edge, tall
	/// enough to span a sugar plus 0.2; dividers are shown and spread when a divisor is previewed.
	/// </summary>
	private void InitDivSide(GameObject parent, Vector3 LPos){
		for(int i = 0; i < m_FristNumbers[m_currentTest]; i++) {
			m_Side = Instantiate(m_SidePrefab);
			m_Side.name = "Side";
			m_Side.transform.parent = parent.transform;
			m_Side.transform.localPosition = LPos;
			m_Side.transform.localScale = new Vector3(1, m_TargetBorderY*m_TargetSclae+0.2f, 1);          
			m_Side.GetComponent<SpriteRenderer>().enabled = false;
			m_DivisionSideIst.Add(m_Side);
		}
	}
	//选择数字关卡-确定距离0，那么所有的距离就都是0
	private void ArrangeSelectSmallMark(List<GameObject> Ist, int CurrentNum){
		// With n > 0 it spaces the first n dividers block-width / n apart, starting from divider
		// 0, marking n equal shares; a width of 4.5 with n = 3 puts them at the left edge, +1.5
		// and +3. With 0, they all collapse onto divider 0.
		if(CurrentNum > 0){
			float m_Distance = (m_MulAndDivSizeX)/CurrentNum;
			ArrangeFixedNumberTarget(Ist, m_Distance, 0f, ArrangeType.OneRowRandomNumHorizontal, CurrentNum);
		}else{
			ArrangeFixedNumberTarget(Ist, 0f, 0f, ArrangeType.OneRowRandomNumHorizontal, Ist.Count);
		}
	}
	
	/// <summary>
	/// The full collider covers the whole block. The half collider is shifted a quarter block to
	/// the right so it covers only the right half, leaving the left half to the division colliders.
	/// </summary>
	private void InitMultiplicationCollider(GameObject Obj, bool IsFull) {
		if(IsFull){
			Obj.AddComponent<BoxCollider2D>();
			Obj.GetComponent<BoxCollider2D>().size = new Vector2(m_MulAndDivSizeX, 1f);
			Obj.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
		}else{
			Obj.AddComponent<BoxCollider2D>();
			Obj.GetComponent<BoxCollider2D>().size = new Vector2(m_MulAndDivSizeX/2f, 1f);
			Obj.GetComponent<BoxCollider2D>().offset = new Vector2(m_MulAndDivSizeX/4f, 0f);
		}
	}
	/// <summary>
	/// Adds one collider per divisor 2..first under the DivisionCollider object, named by its
	/// divisor. Each is a strip on block 0's left half, measured back from the centre. Divisor i
	/// covers points whose distance d from the block's left edge satisfies W/(i+1) &lt; d ≤ W/i, so
	/// pointing near 1/i of the block picks i; the last divisor takes the rest, out to the left
	/// edge.
	/// </summary>
	private void InitDivisionCollider(GameObject parent) {
		m_DivColliderOffsetSum = 0f;
		for(int i = 2; i <= m_FristNumbers[m_currentTest]; i++) {
			m_DivisionCollider = new GameObject();
			m_DivisionCollider.name = i.ToString();
			m_DivisionCollider.transform.parent = parent.transform;
			m_DivisionCollider.transform.localPosition = Vector3.zero;
			m_DivisionCollider.AddComponent<BoxCollider2D>();
			m_DivisionCollider.AddComponent<OnMouseAction>();
			// Worked example for a first operand of 4 and width 4: divisor 2 spans -0.667..0 from
			// the centre, divisor 3 spans -1..-0.667, and divisor 4 fills -2..-1.
			if(i == m_FristNumbers[m_currentTest]){
				float Size = m_MulAndDivSizeX/2f-m_DivColliderOffsetSum;
				m_DivisionCollider.GetComponent<BoxCollider2D>().size = new Vector2(Size, 1f);
				m_DivisionCollider.GetComponent<BoxCollider2D>().offset = new Vector2(-(Size/2f+m_DivColliderOffsetSum), 0f);
			}else{
				float Size = (1f/i-1f/(i+1))*m_MulAndDivSizeX;
				m_DivisionCollider.GetComponent<BoxCollider2D>().size = new Vector2(Size, 1f);
				m_DivisionCollider.GetComponent<BoxCollider2D>().offset = new Vector2(-(Size/2f+m_DivColliderOffsetSum), 0f);
				// Only the non-final strips add to the running offset; the final strip sizes
				// itself from what is left.
				m_DivColliderOffsetSum += Size;
			}
		}
	}

	/// <summary>
	/// Adds a Dot child at the given local offset; its children 1 and 2 are the start and end of a
	/// connector line, looked up later as Dot/1 and Dot/2.
	/// </summary>
	private void InitSetLine(GameObject parent, Vector3 LPos){
		m_SetLineDot = Instantiate(m_SetLineDotPrefab);
		m_SetLineDot.name = "Dot";
		m_SetLineDot.transform.parent = parent.transform;
		m_SetLineDot.transform.localPosition = LPos;
	}

	/// <summary>
	/// Highlight bar placed at block 0's left edge with zero width; RefurbishMulAndDivEnter widens
	/// it to cover the previewed blocks or share.
	/// </summary>
	private void InitMulAndDivEnter(){
		m_MulAndDivEnter = Instantiate(m_MulAndDivEnterPrefab);
		m_MulAndDivEnter.name = "MulAndDivEnter";
		m_MulAndDivEnter.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x - m_MulAndDivSizeX/2f, m_MulAndDivGoalDot.transform.position.y, 0f);
		m_MulAndDivEnter.transform.localScale = new Vector3(0f, 1f, 1f);
	}

	//初始化运算符
	private void InitOperator(){
		// Outline operands are picked by value from the outline list. The first outline starts in
		// the operator slot, the spot where the child's first number will arrive.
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
		
		// Only the matching operator child is activated, and the object is renamed after it; the
		// Judge steps compare this name with the clicked operator's name.
		if(m_OperatorTypeIst[m_Operators[m_currentTest]] == 0){
			m_Operator.transform.Find("Add").gameObject.SetActive(true);
			m_Operator.name = "Add";
			m_Operator.transform.localPosition = m_OperatorGoalDot.transform.position;
			m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
		}else if(m_OperatorTypeIst[m_Operators[m_currentTest]] == 1){
			m_Operator.transform.Find("Sub").gameObject.SetActive(true);
			m_Operator.name = "Sub";
			m_Operator.transform.localPosition = m_OperatorGoalDot.transform.position;
			m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
		}else if(m_OperatorTypeIst[m_Operators[m_currentTest]] == 2){
			m_Operator.transform.Find("Mul").gameObject.SetActive(true);
			m_Operator.name = "Mul";
			m_Operator.transform.localPosition = m_OperatorGoalDot.transform.position;
			// Multiplication writes the block count first, so the target's second factor is shown
			// in the first slot and the first factor later moves to the second slot.
			m_SecondNumber.transform.localPosition = m_FristNumGoalDot.transform.position;
		}else if(m_OperatorTypeIst[m_Operators[m_currentTest]] == 3){
			m_Operator.transform.Find("Div").gameObject.SetActive(true);
			m_Operator.name = "Div";
			m_Operator.transform.localPosition = m_OperatorGoalDot.transform.position;
			m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
		}
		m_Operator.SetActive(false);
		// Equals for auto-result tests and not-equal for typed-answer tests; both stay hidden
		// until SecondMoveAfter.
		if(m_LevelType[m_currentTest] == 0){
			m_EqualSign = Instantiate(m_OperatorPrefab);
			m_EqualSign.name = "EqualSign";
			m_EqualSign.transform.parent = m_OperatorGroup.transform;
			m_EqualSign.transform.localPosition = m_EqualSignGoalDot.transform.position;
			m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
			m_EqualSign.SetActive(false);
		}else if(m_LevelType[m_currentTest] == 1){
			m_EqualSign = Instantiate(m_OperatorPrefab);
			m_EqualSign.name = "EqualSign";
			m_EqualSign.transform.parent = m_OperatorGroup.transform;
			m_EqualSign.transform.localPosition = m_EqualSignGoalDot.transform.position;
			m_EqualSign.transform.Find("UnEqual").gameObject.SetActive(true);
			m_EqualSign.SetActive(false);
		}
	}
	
	//初始化框架数字
	private void InitPanel(){
		// The panel shows a running count over the sugars while the first operand is chosen; it
		// starts hidden.
		m_NumPanel = Instantiate(m_NumPanelPrefab);
		m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
		m_NumPanelText = m_NumPanel.transform.Find("Text").gameObject;
		m_NumPanel.SetActive(false);
	}
	//初始化选择按钮
	private void InitSelectButton (){
		// Results of 10 or more use the two-digit keypad: every key starts dimmed to half alpha,
		// and only the first four get colliders and click handlers, for the tens digit.
		if(m_InitialResult[m_currentTest] >= 10){
			m_SelectButton = Instantiate(m_TenSelectButtonPrefab);
			m_SelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
			m_SelectButton.name = "SelectButton";
			m_SelectButtonManager = m_SelectButton.transform.Find("ButtonManager").gameObject;
			foreach(Transform item in m_SelectButtonManager.transform) {
				// A time of 0 applies the alpha at once.
				iTween.ColorTo(item.gameObject, iTween.Hash("a", 0.5f, "time", 0));
				item.transform.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
				m_SelectButtonChildIst.Add(item);
			}
			for(int i = 0; i < 4; i++) {
				iTween.ColorTo(m_SelectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
				if(m_SelectButtonChildIst[i].GetComponent<BoxCollider2D>() == null){
					m_SelectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
				}
				if(m_SelectButtonChildIst[i].GetComponent<OnMouseAction>() == null){
					m_SelectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
				}
			}
			m_ButtonText = m_SelectButton.transform.Find("UnitText").gameObject;
			m_ButtonArrows = m_SelectButton.transform.Find("Arrows").gameObject;
			m_ButtonBackspace = m_SelectButton.transform.Find("Backspace").gameObject;
			m_ButtonBackspace.AddComponent<OnMouseAction>();
			m_ButtonText.GetComponent<TextMesh>().text = "十位";
			// Points the arrow at the tens slot, half the digit gap left of the fill centre.
			m_ButtonArrows.transform.localPosition = new Vector3(-m_TextSpacing*(m_TextFontSize/100)/2, 0.75f, 0f);
			m_ButtonBackspace.SetActive(false);
		}else{
			m_SelectButton = Instantiate(m_OneSelectButtonPrefab);
			m_SelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
			m_SelectButton.name = "SelectButton";
			// The one-digit keypad makes every key clickable straight away.
			foreach(Transform item in m_SelectButton.transform.Find("ButtonManager")){
				item.gameObject.AddComponent<OnMouseAction>();
				item.transform.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
			}
		}
	}
	
	private void InitFill(){
		// The two-digit fill shows its left slot and hides the right slot's Show child until the
		// tens digit is entered.
		if(m_InitialResult[m_currentTest] >= 10){
			m_Fill = Instantiate(m_TenFillPrefab);
			m_Fill.transform.position = m_FillGoalDot.transform.position;
			m_Fill.name = "Fill";
			m_TenFillLift = m_Fill.transform.Find("LiftFill").gameObject;
			m_TenFillRight = m_Fill.transform.Find("RightFill").gameObject;
			m_TenFillLift.SetActive(true);
			m_TenFillRight.SetActive(true);
			m_TenFillRight.transform.Find("Show").gameObject.SetActive(false);
		}else{
			m_Fill = Instantiate(m_OneFillPrefab);
			m_Fill.transform.position = m_FillGoalDot.transform.position;
			m_Fill.name = "Fill";
		}
	}
	//循环直排并指定数目，ObjdistanceX是距离间隔，ObjdistanceY是距离间隔，arrangeType是类型
	private void ArrangeFixedNumberTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int FixedNum) {
		// Chains positions from element 0: each of elements 1..FixedNum-1 is placed one step from
		// the one before, so FixedNum must not exceed the list's count. An empty list is left as
		// it is.
		if(Ist.Count > 0) {
			switch(arrangeType) {
			case ArrangeType.OneRowRandomNumHorizontal:
				for(int i = 1; i < FixedNum; i++) {
					Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX*new Vector3(1, 0, 0); 
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:
				for(int i = 1; i < FixedNum; i++) {
					Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY*new Vector3(0, 1, 0); 
				}
				break;
			}
		}
	}
	//循环直排,ObjdistanceX是距离间隔，ObjdistanceY是距离间隔，arrangeType是类型
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType) {
		// Same chaining over the whole list; an empty list only logs an error.
		if(Ist.Count > 0) {
			switch(arrangeType) {
			case ArrangeType.OneRowRandomNumHorizontal:
				for(int i = 1; i < Ist.Count; i++) {
					Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX*new Vector3(1, 0, 0); 
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:
				for(int i = 1; i < Ist.Count; i++) {
					Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY*new Vector3(0, 1, 0); 
				}
				break;
			}
		} else {
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	
	/// <summary>
	/// Draws a line from one object to each object in the list, with x offsets on each end; each
	/// call first destroys the previous lines.
	/// </summary>
	private void SetLine(GameObject obj, List<GameObject> objList, float excursionObj, float excursionList) {
		ClearLine();
		for(int i = 0; i < objList.Count; i++) {
			m_linePos[0] = new Vector2(obj.transform.position.x+excursionObj, obj.transform.position.y);
			m_linePos[1] = new Vector2(objList[i].transform.position.x+excursionList, objList[i].transform.position.y);
			m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
			m_line.drawTransform = this.transform;
			m_line.color = m_SetLineColor;
			m_line.Draw();
			m_listLines.Add(m_line);
		}
		// The canvas that Vectrosity draws into, when found, is switched to world space at sorting
		// order 10 so the lines sort among the sprites.
		if(GameObject.Find("VectorCanvas")) {
			var canvasObject = GameObject.Find("VectorCanvas");
			canvasObject.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			canvasObject.GetComponent<Canvas>().sortingLayerName = "Default";
			canvasObject.GetComponent<Canvas>().sortingOrder = 10;
		}
	}
	
	/// <summary>
	/// Draws line i between targetList[i] and objList[i], with y offsets applied. The loop runs
	/// over objList, so targetList must be at least as long. Update calls this every frame, and
	/// clearing first keeps exactly one line per pair.
	/// </summary>
	private void SetLine(List<GameObject> targetList, List<GameObject> objList, float excursionObj, float excursionList) {
		ClearLine();
		for(int i = 0; i < objList.Count; i++) {
			m_linePos[0] = new Vector2(targetList[i].transform.position.x, targetList[i].transform.position.y+excursionObj);
			m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y+excursionList);
			m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
			m_line.drawTransform = this.transform;
			m_line.color = m_SetLineColor;
			m_line.Draw();
			m_listLines.Add(m_line);
		}
		if(GameObject.Find("VectorCanvas")) {
			var canvasObject = GameObject.Find("VectorCanvas");
			canvasObject.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			canvasObject.GetComponent<Canvas>().sortingLayerName = "Default";
			canvasObject.GetComponent<Canvas>().sortingOrder = 10;
		}
	}
	
	/// <summary>
	/// Destroys the drawn lines through Vectrosity and empties the list, so the next SetLine starts
	/// from nothing.
	/// </summary>
	private void ClearLine() {
		for(int i = 0; i < m_listLines.Count; i++) {
			VectorLine.Destroy(m_listLines);
		}
		m_listLines.Clear();
	}
	
	/// <summary>
	/// Ignored mid-animation. Otherwise it hides the confirm button, marks the test wrong and
	/// rebuilds the same problem, since m_currentTest is not advanced.
	/// </summary>
	private void RedoCurrentTest() {
		if(!m_duringAnimation) {
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}
	
	private void IpadSelectButtonType(string Type){
		switch(Type) {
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
	
	/// <summary>
	/// Undoes any earlier tablet preview before a new one is drawn, leaving the same state the
	/// desktop exit handler leaves. Sugars go back to the first-operand highlight (or to idle
	/// before one is chosen), blocks and dividers are hidden, and the highlight bar is collapsed.
	/// </summary>
	private void IpadEnterStateInitial(){
		if(m_StartClickState){
			for(int i = 0; i < m_SelectTargetIst.Count; i++){
				m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(false);
				m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
				m_SelectTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(false);
				m_SelectTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(false);
			}
			// Inclusive bound, because m_buttonFristNum is an index and the run covers sugars
			// 0..index.
			for(int i = 0; i <= m_buttonFristNum; i++){
				m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
				m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
			}
		}else{
			RefurbishNumPanel(0);
			for(int i = 0; i < m_SelectTargetIst.Count; i++){
				m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
				m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
			}
		}
		for(int i = 0; i < m_MulSelectTargetIst.Count; i++) {
			m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
		}
		for(int i = 0; i < m_MulSelectTargetIst.Count; i++) {
			m_MulSelectTargetIst[i].transform.Find("Buttom").gameObject.SetActive(false);
		}
		RefurbishMulAndDivEnter(0, OperatorType.Mul);
		// Block 0 is touched directly; the generated first operands never exceed m_TargetNumber,
		// so InitMulAndDiv makes at least one block.
		m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(false);
		m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(false);
		m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(false);
		for(int i = 1; i < m_DivisionSideIst.Count; i++) {
			m_DivisionSideIst[i].GetComponent<SpriteRenderer>().enabled = false;
		}
		ArrangeSelectSmallMark(m_DivisionSideIst, 0);
		RefurbishMulAndDivEnter(0, OperatorType.Div);
	}
	//进行按钮的管理

	//平板上的点击处理
	private void iOSMouseActions(GameObject sender, string eventString){
		// Tablet flow: enter previews a choice and shows the confirm button, and a down on the
		// confirm button commits whatever m_CurrentOperatorType holds. Keypad keys are pressed on
		// down and acted on when an up arrives from the confirm button.
		switch(eventString){
		case "enter":
			if(sender != p_iOSConfirmButton) {
				if(m_buttonName.transform.parent.name == "SugarGroup") {
					IpadEnterStateInitial();
					if(m_StartClickState){
						//加法
						if(int.Parse(m_buttonName.name) > m_buttonFristNum){
							m_CurrentOperatorType = OperatorType.Add;
							m_IsAddClick = true;
							m_buttonSecondNum = int.Parse(m_buttonName.name);
							m_ResultbuttonNum = m_buttonSecondNum+1;
							for(int i = m_buttonFristNum+1; i <= m_buttonSecondNum; i++){ 
								m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
								m_SelectTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(true);
							}
						//减法
						}else{
							m_CurrentOperatorType = OperatorType.Sub;
							m_IsAddClick = false;
							// Tapping at or before the end of the first run previews subtraction;
							// with first index 6, a tap on 4 gives second index 3, marks sugars
							// 4..6 for removal, and sets the result to 4.
							m_buttonSecondNum = int.Parse(m_buttonName.name)-1;
							m_ResultbuttonNum = m_buttonSecondNum+1;
							for(int i = m_buttonSecondNum+1; i <= m_buttonFristNum; i++) {
								m_SelectTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(true);
							}
						}
					}else{
						m_CurrentOperatorType = OperatorType.None;
						// Before the first operand is fixed, a tap previews the run 0..index;
						// committing it on confirm goes through the None case.
						m_buttonFristNum = int.Parse(m_buttonName.name);
						RefurbishNumPanel(m_buttonFristNum+1);
						for(int i = 0; i <= int.Parse(m_buttonName.name); i++) {
							m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
							m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						}					
					}
					ChangeiOSConfirmButton(true);
				}
				if(m_buttonName.transform.parent.name == "MulAndDivGroup" && m_StartClickState) {
					IpadEnterStateInitial();
					m_CurrentOperatorType = OperatorType.Mul;
					m_buttonSecondNum = int.Parse(m_buttonName.name);
					// Result is first count × block count; for example 3 × 4 = 12 for first index
					// 2 and block index 3.
					m_ResultbuttonNum = (m_buttonFristNum+1)*(m_buttonSecondNum+1);
					for(int i = 0; i < m_MulSelectTargetIst.Count; i++) {
						m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
					}
					for(int i = 0; i <= m_buttonSecondNum; i++) {
						m_MulSelectTargetIst[i].transform.Find("Buttom").gameObject.SetActive(true);
					}
					RefurbishMulAndDivEnter(m_buttonSecondNum+1, OperatorType.Mul);
					ChangeiOSConfirmButton(true);
				}
				if(m_buttonName.transform.parent.name == "DivisionCollider" && m_StartClickState && !m_IsSelectButton) {
					IpadEnterStateInitial();
					m_CurrentOperatorType = OperatorType.Div;
					m_buttonSecondNum = int.Parse(m_buttonName.name);
					// Integer quotient; 12 sugars split by a divisor of 3 gives 4.
					m_ResultbuttonNum = (m_buttonFristNum+1)/m_buttonSecondNum;
					m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(true);
					m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(true);
					m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(true);
					for(int i = 1; i < m_buttonSecondNum; i++) {
						m_DivisionSideIst[i].GetComponent<SpriteRenderer>().enabled = true;
					}
					ArrangeSelectSmallMark(m_DivisionSideIst, m_buttonSecondNum);
					RefurbishMulAndDivEnter(m_buttonSecondNum, OperatorType.Div);
					ChangeiOSConfirmButton(true);
				}
			}
			break;
		case "exit":
			if(sender != p_iOSConfirmButton) {
				// Releases the pressed look only if the key being left is the one that was
				// pressed.
				if(m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton) {//敲别人
					if(m_IsClickButton == m_buttonName)
					{
						m_IsClickButton = null;
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
					}
				}
				if(m_buttonName.name == "Backspace" && m_IsSelectButton) {
					if(m_IsClickButton == m_buttonName)
					{
						m_IsClickButton = null;
						m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
					}
				}
			}
			break;
		case "down":
			// Each case runs the same calls as the desktop down handler. AgainClickSetDot needs
			// the operands and result that the preview already set, and for division
			// ProduceSetDot_Div must run first so its dots exist when the line lists are filled.
			if(sender == p_iOSConfirmButton){
				switch(m_CurrentOperatorType) {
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
				case OperatorType.None:
					// Fades the panel out and drops the counted number into the expression, where
					// JudgeFristText checks it.
					iTween.ColorTo(m_NumPanel, iTween.Hash("a", 0, "time", 0.5f));
					m_duringAnimation = true;
					HideUnnecessarySugarTarget();
					ProduceFristNum();
					break;
				}
				ChangeiOSConfirmButton(false);
			}else{
				if(m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton) {
					m_IsClickButton = m_buttonName;
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
				}
				if(m_buttonName.name == "Backspace" && m_IsSelectButton) {//敲别人
					m_IsClickButton = m_buttonName;
					m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
				}
			}
			break;
		case "up":
			// An up counts only when its sender is the confirm button; the key acted on is the
			// last non-confirm sender in m_buttonName, and only if a down on it left
			// m_IsClickButton set.
			if(sender == p_iOSConfirmButton){
				if(m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton) {
					if(m_IsClickButton != null)
					{
						m_IsClickButton = null;
						m_buttonName.transform.Find("Click").gameObject.SetActive(true);
						// The tens digit leaves input open because the keypad stays up for the
						// ones digit; the ones digit, or a single digit, locks input.
						if(m_InitialResult[m_currentTest] >= 10){
							if(m_IsStartOneNum == true){
								m_duringAnimation = true;
								m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
							}else{
								m_buttonTenNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
							}
						}else{
							m_duringAnimation = true;
							m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
						}
						// The short delay lets the pressed look show before ButtonClick hides the
						// key.
						Invoke("ButtonClick", 0.1f);
					}
				}
				if(m_buttonName.name == "Backspace" && m_IsSelectButton) {//敲别人
					if(m_IsClickButton != null)
					{
						m_IsClickButton = null;
						m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
						ClickBackspace();
					}
				}
			}
			break;
		}
	}
	//整体的点击事件
	protected override void MouseActions(GameObject sender, string eventString) {
		// Every event is dropped while an animation chain runs; this gate is what keeps repeated
		// clicks from restarting a step.
		if(m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked) {
			return;
		}
		// Redo is handled before the status bar filter below, so it still works even if the redo
		// button is a status bar child.
		if(sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
		// Status bar children are handled only by the base class.
		if(sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// The confirm button never replaces m_buttonName, so confirm events act on the last object
		// previewed.
		if(sender != p_iOSConfirmButton){
			m_buttonName = sender;
		}
		//双方的做法
		if(ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else {
			// Desktop flow: enter and exit preview and undo, and down commits directly, with no
			// confirm button.
			switch(eventString)
			{
			case "enter":
				//加法、乘法、减法都是要的，所以如果是点击的时候敲别人
				if(m_buttonName.transform.parent.name == "SugarGroup" && !m_IsSelectButton) {
					// Sugar names are their indexes. After the first operand is fixed, hovering
					// previews addition or subtraction against it; before that, hovering
					// highlights sugars 0..index and the panel shows index + 1.
					if(m_StartClickState){//点击以后再进行。1.加法
						
						//加法
						if(int.Parse(m_buttonName.name) > m_buttonFristNum){//2.1加法
							// Addition preview marks the sugars from the end of the first run up
							// to the hovered one.
							m_CurrentOperatorType = OperatorType.Add;
							m_IsAddClick = true;
							for(int i = m_buttonFristNum+1; i <= int.Parse(m_buttonName.name); i++){
								m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
								m_SelectTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(true);
							}
							//减法
						}else{
							m_CurrentOperatorType = OperatorType.Sub;
							m_IsAddClick = false;
							// Subtraction preview marks from the hovered index to the end of the
							// first run, the same range the down handler removes.
							for(int i = int.Parse(m_buttonName.name); i <= m_buttonFristNum; i++){//2.2减法
								m_SelectTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(true);
							}
						}
						
					}else{
						m_buttonFristNum = int.Parse(m_buttonName.name);
						RefurbishNumPanel(m_buttonFristNum+1);
						for(int i = 0; i <= int.Parse(m_buttonName.name); i++){
							m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
							m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						}
					}
				}
				// Hovering block k shows every block's idle look, the bottoms of blocks 0..k, and
				// a highlight bar k + 1 blocks wide.
				if(m_buttonName.transform.parent.name == "MulAndDivGroup" && m_StartClickState && !m_IsSelectButton) {
					m_CurrentOperatorType = OperatorType.Mul;
					for(int i = 0; i < m_MulSelectTargetIst.Count; i++) {
						m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
					}
					for(int i = 0; i <= int.Parse(m_buttonName.name); i++) {
						m_MulSelectTargetIst[i].transform.Find("Buttom").gameObject.SetActive(true);
					}
					RefurbishMulAndDivEnter(int.Parse(m_buttonName.name)+1, OperatorType.Mul);
				}
				// Dividers 1..n-1 become visible (divider 0 stays hidden at the left edge) and are
				// spread into n shares; the highlight bar covers one share.
				if(m_buttonName.transform.parent.name == "DivisionCollider" && m_StartClickState && !m_IsSelectButton) {
					m_CurrentOperatorType = OperatorType.Div;
					m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(true);
					m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(true);
					m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(true);
					for(int i = 1; i < int.Parse(m_buttonName.name); i++) {
						m_DivisionSideIst[i].GetComponent<SpriteRenderer>().enabled = true;
					}
					ArrangeSelectSmallMark(m_DivisionSideIst, int.Parse(m_buttonName.name));
					RefurbishMulAndDivEnter(int.Parse(m_buttonName.name), OperatorType.Div);
				}
				if(m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton) {//敲别人
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
				}
				if(m_buttonName.name == "Backspace" && m_IsSelectButton) {//敲别人
					m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
				}
				break;
			case "exit":
				// Exit mirrors enter: each branch restores the look that its enter branch changed.
				if(m_buttonName.transform.parent.name == "SugarGroup" && !m_IsSelectButton) {
					if(m_StartClickState){
						for(int i = 0; i < m_SelectTargetIst.Count; i++){
							m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(false);
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
							m_SelectTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(false);
							m_SelectTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(false);
						}
						for(int i = 0; i <= m_buttonFristNum; i++){
							m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						}						
					}else{
						RefurbishNumPanel(0);
						for(int i = 0; i < m_SelectTargetIst.Count; i++){
							m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
						}
					}
				}
				if(m_buttonName.transform.parent.name == "MulAndDivGroup" && m_StartClickState && !m_IsSelectButton) {
					for(int i = 0; i < m_MulSelectTargetIst.Count; i++) {
						m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
					}
					for(int i = 0; i < m_MulSelectTargetIst.Count; i++) {
						m_MulSelectTargetIst[i].transform.Find("Buttom").gameObject.SetActive(false);
					}
					RefurbishMulAndDivEnter(0, OperatorType.Mul);
				}
				if(m_buttonName.transform.parent.name == "DivisionCollider" && m_StartClickState && !m_IsSelectButton) {
					m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(false);
					m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(false);
					m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(false);
					for(int i = 1; i < m_DivisionSideIst.Count; i++) {
						m_DivisionSideIst[i].GetComponent<SpriteRenderer>().enabled = false;
					}
					ArrangeSelectSmallMark(m_DivisionSideIst, 0);
					RefurbishMulAndDivEnter(0, OperatorType.Div);
				}
				if(m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton) {//敲别人
					m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
				}
				if(m_buttonName.name == "Backspace" && m_IsSelectButton) {//敲别人
					m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
				}
				break;
			case "down":
				if(m_buttonName.transform.parent.name == "SugarGroup" && !m_IsSelectButton) {
					if(m_StartClickState){
						m_duringAnimation = true;
						// Clicking on or inside the first run means subtraction, beyond it
						// addition; with first index 6, a click on 6 gives second index 5 and
						// removes one sugar.
						if(m_buttonFristNum >= int.Parse(m_buttonName.name))
						{
							//减法
							m_CurrentOperatorType = OperatorType.Sub;
							m_buttonSecondNum = int.Parse(m_buttonName.name)-1;
							m_ResultbuttonNum = m_buttonSecondNum+1;
							for(int i = m_buttonSecondNum+1; i <= m_buttonFristNum; i++) {
								m_SelectTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(true);
							}
							// No lines are drawn for subtraction; the removed sugars shrink and
							// the removed count appears directly.
							AgainClickSetDot();
							MoveSubTarget();					
						}else{
							//加法
							m_CurrentOperatorType = OperatorType.Add;
							m_buttonSecondNum = int.Parse(m_buttonName.name);
							m_ResultbuttonNum = m_buttonSecondNum+1;
							for(int i = m_buttonFristNum+1; i <= m_buttonSecondNum; i++){ 
								m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
								m_SelectTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(true);
							}
							AgainClickSetDot();
							// Line drawing is switched on before the end dots start moving, so
							// Update draws them from the first frame of the move.
							m_IsStartSetLine = true;
							MoveAddSetLineDot();
						}
					}else{
						//第一次进入确定加减法的第一个数字
						m_buttonFristNum = int.Parse(m_buttonName.name);
						for(int i = 0; i <= m_buttonFristNum; i++){
							m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
							m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						}
						// First commit: the panel fades, and the count drops into the expression,
						// where JudgeFristText compares it.
						RefurbishNumPanel(m_buttonFristNum+1);
						iTween.ColorTo(m_NumPanel, iTween.Hash("a", 0, "time", 0.5f));
						m_duringAnimation = true;
						HideUnnecessarySugarTarget();
						ProduceFristNum();
					}
				}
				
				if(m_buttonName.transform.parent.name == "MulAndDivGroup" && m_StartClickState && !m_IsSelectButton) {
					m_CurrentOperatorType = OperatorType.Mul;
					m_duringAnimation = true;
					m_buttonSecondNum = int.Parse(m_buttonName.name);
					// The product counts pieces: the first run's size times the number of blocks
					// chosen.
					m_ResultbuttonNum = (m_buttonFristNum+1)*(m_buttonSecondNum+1);
					for(int i = 0; i < m_buttonSecondNum+1; i++) {
						m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
					}
					//乘法图块按钮 长度
					RefurbishMulAndDivEnter(m_buttonSecondNum+1, OperatorType.Mul);
					AgainClickSetDot();
					HideUnnecessaryMulTarget();
					ClickMultiplication();
				}
				if(m_buttonName.transform.parent.name == "DivisionCollider" && m_StartClickState && !m_IsSelectButton) {
					m_CurrentOperatorType = OperatorType.Div;
					m_duringAnimation = true;
					m_MulSelectTargetIst[0].transform.Find("Idle").gameObject.SetActive(true);
					m_MulSelectTargetIst[0].transform.Find("Buttom").gameObject.SetActive(true);
					m_MulSelectTargetIst[0].transform.Find("Pole").gameObject.SetActive(true);
					m_buttonSecondNum = int.Parse(m_buttonName.name);
					// The divisor comes from the collider name; the quotient is integer, so the
					// first run split into that many shares keeps one share.
					m_ResultbuttonNum = (m_buttonFristNum+1)/m_buttonSecondNum;
					for(int i = 1; i < m_buttonSecondNum; i++) {
						m_DivisionSideIst[i].GetComponent<SpriteRenderer>().enabled = true;
					}
					ArrangeSelectSmallMark(m_DivisionSideIst, m_buttonSecondNum);
					RefurbishMulAndDivEnter(m_buttonSecondNum, OperatorType.Div);
					ProduceSetDot_Div();
					AgainClickSetDot();
					ClickDivision();
				}
				
				// The IsInvoking guard stops a second key press from queuing another ButtonClick
				// during its 0.1 s delay.
				if(m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton && !IsInvoking("ButtonClick")) {//敲别人
					m_buttonName.transform.Find("Click").gameObject.SetActive(true);
					//显示选择按钮
					if(m_InitialResult[m_currentTest] >= 10){
						if(m_IsStartOneNum == true){
							m_duringAnimation = true;
							m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
						}else{
							m_buttonTenNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
						}
					}else{
						m_duringAnimation = true;
						m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
					}
					Invoke("ButtonClick", 0.1f);
				}
				if(m_buttonName.name == "Backspace" && m_IsSelectButton) {//敲别人
					m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
					ClickBackspace();
				}
				break;
			}
		}
	}
	//隐藏连个操作数(运算前操作)
	private void HideUnnecessarySugarTarget(){
		// Hides the idle look and rim of every sugar after the first run, so only the chosen run
		// stays highlighted.
		for(int i = m_buttonFristNum+1; i < m_SelectTargetIst.Count; i++) {
			m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
			m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(false);
		}
	}
	//隐藏多余的乘法集合
	private void HideUnnecessaryMulTarget(){
		// Blocks after the chosen one lose their idle look, leaving only the blocks counted in the
		// product.
		for(int i = m_buttonSecondNum+1; i < m_MulSelectTargetIst.Count; i++) {
			m_MulSelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
		}
	}
	//整体的管理区
	//再点击前更改panel和panelText
	private void RefurbishNumPanel(int Int){
		// A count n > 0 moves the panel over sugar n-1, the last one counted, and shows n; 0 hides
		// the panel and puts it back at its anchor.
		if(Int > 0){
			m_NumPanel.SetActive(true);
			m_NumPanel.transform.position = new Vector3(m_SelectTargetIst[Int-1].transform.position.x, m_NumPanel.transform.position.y, 0);
			m_NumPanelText.GetComponent<TextMesh>().text = Int.ToString();
		}else{
			m_NumPanel.SetActive(false);
			m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
			m_NumPanelText.GetComponent<TextMesh>().text = null;
		}
	}
	//刷新乘除气体数量
	private void RefurbishMulAndDivEnter(int Int, OperatorType Type){
		// Multiplication widens the bar to n blocks and division narrows it to one nth of a block;
		// with a width of 4.5 this gives 13.5 for 3 blocks and 1.5 for a divisor of 3.
		if(Int > 0){
			if(Type == OperatorType.Mul){
				m_MulAndDivEnter.transform.localScale = new Vector3(m_MulAndDivSizeX*Int, 1f, 1f);
			}else if(Type == OperatorType.Div){
				m_MulAndDivEnter.transform.localScale = new Vector3(m_MulAndDivSizeX/Int, 1f, 1f);
			}
		}else{
			m_MulAndDivEnter.transform.localScale = new Vector3(0f, 1f, 1f);
		}
	}
	
	//再点击前做一整套
	#region AgainClickSetDot
	private void AgainClickSetDot(){
		// Fills the line-pair lists and m_SelectRightIst for the committed operation. It reads
		// m_buttonSecondNum and m_ResultbuttonNum, so those must be set first, and it only
		// appends, relying on ClearALLTarget to empty the lists. For addition there is one line
		// per newly added sugar, and the box gets sugars 0..second.
		if(m_CurrentOperatorType == OperatorType.Add) {
			for(int i = m_buttonFristNum+1; i < m_SelectTargetIst.Count; i++){
				if(i <= m_buttonSecondNum) {
					m_TargetInitialStartDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/1").gameObject);
					m_TargetInitialEndDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/2").gameObject);
				}
			}
			for(int i = 0; i < m_SelectTargetIst.Count; i++){
				if(i <= m_buttonSecondNum) {
					m_TargetFinishStartDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/1").gameObject);
					m_TargetFinishEndDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/2").gameObject);
					m_SelectRightIst.Add(m_SelectTargetIst[i]);
				}
			}
			//减法
			//减法的连线隐藏掉了。
		}else if(m_CurrentOperatorType == OperatorType.Sub) {
			// Subtraction draws no lines; the box gets the sugars that remain, 0..second.
			for(int i = 0; i < m_SelectTargetIst.Count; i++){
				if(i <= m_buttonSecondNum) {
					m_SelectRightIst.Add(m_SelectTargetIst[i]);
				}
			}
		}else if(m_CurrentOperatorType == OperatorType.Mul) {
			// Multiplication draws one line per chosen block; the box gets the first
			// m_ResultbuttonNum sugars.
			for(int i = 0; i < m_MulSelectTargetIst.Count; i++){
				if(i <= m_buttonSecondNum) {
					m_TargetInitialStartDotIst.Add(m_MulSelectTargetIst[i].transform.Find("Dot/1").gameObject);
					m_TargetInitialEndDotIst.Add(m_MulSelectTargetIst[i].transform.Find("Dot/2").gameObject);
				}
			}
			for(int i = 0; i < m_SelectTargetIst.Count; i++){
				if(i < m_ResultbuttonNum) {
					m_TargetFinishStartDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/1").gameObject);
					m_TargetFinishEndDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/2").gameObject);
					m_SelectRightIst.Add(m_SelectTargetIst[i]);
				}
			}
		}else if(m_CurrentOperatorType == OperatorType.Div) {
			// Division draws one line per share dot made by ProduceSetDot_Div; the box gets the
			// quotient's worth of sugars.
			for(int i = 0; i < m_DivisionSetDotIst.Count; i++){
				if(i <= m_buttonSecondNum) {
					m_TargetInitialStartDotIst.Add(m_DivisionSetDotIst[i].transform.Find("1").gameObject);
					m_TargetInitialEndDotIst.Add(m_DivisionSetDotIst[i].transform.Find("2").gameObject);
				}
			}
			for(int i = 0; i < m_SelectTargetIst.Count; i++){
				if(i < m_ResultbuttonNum) {
					m_TargetFinishStartDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/1").gameObject);
					m_TargetFinishEndDotIst.Add(m_SelectTargetIst[i].transform.Find("Dot/2").gameObject);
					m_SelectRightIst.Add(m_SelectTargetIst[i]);
				}
			}
		}
	}
	#endregion
	
	//控制数字先下落一个，然后再判别等于或者不等于，在进行加减
	private void ProduceFristNum(){
		// The count shown is index + 1. The number fades in at the panel after 0.5 s, then after 1
		// s drops to 0.75 below the operator slot, where JudgeFristText takes over.
		m_clickFristNumber = Instantiate(m_NumbersIst[m_buttonFristNum+1]);
		m_clickFristNumber.transform.position = new Vector3(m_NumPanel.transform.Find("Text").position.x, m_NumPanel.transform.Find("Text").position.y, m_NumPanel.transform.Find("Text").position.z);
		//先产生出file数字来	
		iTween.ColorFrom(m_clickFristNumber, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
		m_clickFristNumber.transform.parent = m_OperatorGroup.transform;
		iTween.MoveTo (m_clickFristNumber, iTween.Hash ("position", new Vector3(m_OperatorGoalDot.transform.position.x, m_OperatorGoalDot.transform.position.y-0.75f, m_OperatorGoalDot.transform.position.z), "time", 1, "delay", 1f, "oncomplete", "JudgeFristText", "oncompletetarget", gameObject));		
	}
	
	//这里来判断是是等于额还是不等于，结合操作数来进行
	private void JudgeFristText(){
			// Correct if the counted run equals the problem's first operand: the number snaps up
			// into the slot and MoveFristText carries on. Otherwise it falls to the ground and the
			// chain jumps to InvokeFinsh, ending the test as a failure.
			m_currentTestIsCorrect = (m_buttonFristNum+1 == m_FristNumbers[m_currentTest]);
		if(m_currentTestIsCorrect){
			iTween.MoveTo (m_clickFristNumber, iTween.Hash ("position", m_OperatorGoalDot.transform.position, "time", 1, "delay", 0, "easetype", iTween.EaseType.easeInBack, "oncomplete", "MoveFristText", "oncompletetarget", gameObject));
		}else{
			// Lands on the ground's top edge, sunk by 0.2.
			iTween.MoveTo (m_clickFristNumber, iTween.Hash ("position", new Vector3(m_clickFristNumber.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
		}
	}
	
	
	/// <summary>
	/// Input is released here, and m_StartClickState switches sugar clicks over to choosing the
	/// second action. The outline blank is hidden, and the green number moves to its slot (the
	/// second slot for multiplication).
	/// </summary>
	private void MoveFristText(){
		m_duringAnimation = false;
		m_StartClickState = true;
		m_FristNumber.SetActive(false);
		m_clickFristNumber.GetComponent<SpriteRenderer>().color = m_TextRightColor;
		if(m_OperatorTypeIst[m_Operators[m_currentTest]] == 2){
			iTween.MoveTo (m_clickFristNumber, iTween.Hash ("position", m_SecondNumGoalDot.transform.position, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "FristMoveAfter", "oncompletetarget", gameObject));
		}else{
			iTween.MoveTo (m_clickFristNumber, iTween.Hash ("position", m_FristNumGoalDot.transform.position, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "FristMoveAfter", "oncompletetarget", gameObject));
		}
	}
	
	/// <summary>
	/// Reveals the outline second operand and operator as blanks for the second step.
	/// </summary>
	private void FristMoveAfter()
	{
		m_SecondNumber.SetActive(true);
		m_Operator.SetActive(true);
	}
	private void MoveAddSetLineDot() {
		// Tip above the middle of the added sugars: the midpoint of indices first+1..second is
		// second - (second - first - 1) / 2, so first 2 and second 5 give 4. Only the last end
		// dot's tween carries the callback, and all the tweens share their timing.
		m_tempPosition = new Vector3(m_TargetGoalDot.transform.position.x+(m_buttonSecondNum-(m_buttonSecondNum-m_buttonFristNum-1)/2f)*m_TargetBorderX*m_TargetSclae, m_SelectTargetIst[0].transform.Find("Dot/1").position.y+1.2f, 0f);
		for(int i = 0; i < m_TargetInitialEndDotIst.Count; i++) {
			if(i == m_TargetInitialEndDotIst.Count-1) {
				iTween.MoveTo(m_TargetInitialEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear	, "oncomplete", "ProduceSecondAddText", "oncompletetarget", gameObject));
			} else {
				iTween.MoveTo(m_TargetInitialEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}
	
	//生成第二个加法数字
	private void ProduceSecondAddText(){
		// Shows the added count, second - first, with a black plus to its left, 0.5 above the line
		// tip.
		m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonSecondNum-m_buttonFristNum]);
		m_clickSecondNumber.transform.position = new Vector3(m_TargetGoalDot.transform.position.x+(m_buttonSecondNum-(m_buttonSecondNum-m_buttonFristNum-1)/2f)*m_TargetBorderX*m_TargetSclae+0.475F, m_SelectTargetIst[0].transform.Find("Dot/1").position.y+1.7f, 0f);
		m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
		m_clickOperator = Instantiate(m_OperatorPrefab);
		m_clickOperator.transform.position = new Vector3(m_TargetGoalDot.transform.position.x+(m_buttonSecondNum-(m_buttonSecondNum-m_buttonFristNum-1)/2f)*m_TargetBorderX*m_TargetSclae-0.475F, m_SelectTargetIst[0].transform.Find("Dot/1").position.y+1.7f, 0f);
		m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = m_TextInitColor;
		m_clickOperator.transform.Find("Add").gameObject.SetActive(true);
		m_clickOperator.name = "Add";
		m_clickOperator.transform.parent = m_OperatorGroup.transform;
		Invoke("MoveAddSecondText", 0.5f);
	}
	
	private void MoveAddSecondText(){
		// Stops the per-frame redraw before clearing, otherwise Update would draw the lines again
		// on the next frame.
		m_IsStartSetLine = false;
		ClearLine();
		iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y-0.75f, "time", 0.5f, "delay", 0.5f,"easetype", iTween.EaseType.linear, "oncomplete", "JudgeAddSecondText", "oncompletetarget", gameObject));
		iTween.MoveTo (m_clickOperator, iTween.Hash ("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y-0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
	}
	
	private void JudgeAddSecondText(){
			// Both the operator name and the added count must match. A wrong answer turns both red
			// and drops them, then fails through InvokeFinsh; the drop height uses the first
			// clicked number's half height.
			m_currentTestIsCorrect = ((m_Operator.name == m_clickOperator.name) && (m_SecondNumbers[m_currentTest] == m_buttonSecondNum-m_buttonFristNum));
		if(m_currentTestIsCorrect){
			iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f,"easetype", iTween.EaseType.easeInBack, "oncomplete", "SecondMoveAfter", "oncompletetarget", gameObject));
			iTween.MoveTo (m_clickOperator, iTween.Hash ("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
		}else{
			m_clickSecondNumber.GetComponent<SpriteRenderer>().color = m_TextErrorColor;
			m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = m_TextErrorColor;
			iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("position", new Vector3(m_clickSecondNumber.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
			iTween.MoveTo (m_clickOperator, iTween.Hash ("position", new Vector3(m_clickOperator.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
		}
	}
	
	private void MoveSubTarget(){
		// Shrinks sugars second+1..first to nothing. The count text starts at 0.4 s, just before
		// the 0.5 s shrink ends.
		for(int i = m_buttonSecondNum+1; i < m_buttonFristNum+1; i++) {
			iTween.ScaleTo(m_SelectTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[i], "oncompletetarget", gameObject));
		}
		Invoke("ProduceSecondSubText", 0.4f);
	}
	
	/// <summary>
	/// Turns off the given object; it takes the object as its parameter, so it can serve as a
	/// per-object tween callback.
	/// </summary>
	private void HideSubTarget(GameObject Obj){
		Obj.SetActive(false);
	}

	//生成第二个减法数字
	private void ProduceSecondSubText(){
		// Removed count is first - second; first index 6 and second index 3 give 3. It appears
		// above the last sugar of the first run, with the minus sign 0.95 to its left.
		m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonFristNum-m_buttonSecondNum]);
		m_clickSecondNumber.transform.position = new Vector3(m_TargetGoalDot.transform.position.x+(m_buttonFristNum*m_TargetBorderX*m_TargetSclae), m_TargetGoalDot.transform.position.y+1f, 0f);
		m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
		m_clickOperator = Instantiate(m_OperatorPrefab);
		m_clickOperator.transform.position = new Vector3(m_TargetGoalDot.transform.position.x+(m_buttonFristNum*m_TargetBorderX*m_TargetSclae)-0.95F, m_TargetGoalDot.transform.position.y+1f, 0f);
		m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = m_TextInitColor;
		m_clickOperator.transform.Find("Sub").gameObject.SetActive(true);
		m_clickOperator.name = "Sub";
		m_clickOperator.transform.parent = m_OperatorGroup.transform;
		Invoke("MoveSubSecondText", 0.5f);		
	}
	private void MoveSubSecondText(){
		iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y-0.75f, "time", 0.5f, "delay", 0.5f,"easetype", iTween.EaseType.linear, "oncomplete", "JudgeSubSecondText", "oncompletetarget", gameObject));
		iTween.MoveTo (m_clickOperator, iTween.Hash ("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y-0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
	}
	private void JudgeSubSecondText(){
			// Written as the first count minus the kept count, which equals first - second.
			m_currentTestIsCorrect = ((m_Operator.name == m_clickOperator.name) && (m_SecondNumbers[m_currentTest] == m_buttonFristNum+1-(m_buttonSecondNum+1)));
		if(m_currentTestIsCorrect){
			iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f,"easetype", iTween.EaseType.easeInBack, "oncomplete", "SecondMoveAfter", "oncompletetarget", gameObject));
			iTween.MoveTo (m_clickOperator, iTween.Hash ("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
		}else{
			m_clickSecondNumber.GetComponent<SpriteRenderer>().color = m_TextErrorColor;
			m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = m_TextErrorColor;
			iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("position", new Vector3(m_clickSecondNumber.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
			iTween.MoveTo (m_clickOperator, iTween.Hash ("position", new Vector3(m_clickOperator.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
		}
	}
	#region ClickMultiplication

	/// <summary>
	/// Lights up the sugars that complete the product beyond the first run, fading their rim and
	/// enter looks in after 0.5 s; 3 × 4 lights sugars 3..11. The lines start 1 s later.
	/// </summary>
	private void ClickMultiplication() {
		if(m_CurrentOperatorType == OperatorType.Mul) {
			for(int i = m_buttonFristNum+1; i < ((m_buttonFristNum+1)*(m_buttonSecondNum+1)); i++) {
				m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
				m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
				m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
				iTween.ColorFrom(m_SelectTargetIst[i].transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
				iTween.ColorFrom(m_SelectTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
			}
		}
		Invoke("MoveMulSetLineDot", 1f);
	}
	
	private void MoveMulSetLineDot() {
		m_IsStartSetLine = true;
		// Block k is centred k × width from block 0, so the midpoint of blocks 0..second is second
		// × width / 2; second 3 with a width of 4.5 gives +6.75.
		m_tempPosition = new Vector3(m_MulAndDivGoalDot.transform.position.x+m_buttonSecondNum*m_MulAndDivSizeX/2f, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y+1.2f, 0f);
		for(int i = 0; i < m_TargetInitialEndDotIst.Count; i++) {
			if(i == m_TargetInitialEndDotIst.Count-1) {
				iTween.MoveTo(m_TargetInitialEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear	, "oncomplete", "ProduceSecondMulText", "oncompletetarget", gameObject));
			} else {
				iTween.MoveTo(m_TargetInitialEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}
	
	//生成第二个乘法数字
	private void ProduceSecondMulText(){
		// The block count, second + 1, goes left of the tip and the times sign goes right, the
		// mirror of addition, because the block count lands in the first slot.
		m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonSecondNum+1]);
		m_clickSecondNumber.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x+(m_buttonSecondNum*m_MulAndDivSizeX/2f)-0.475F, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y+1.7f, 0f);
		m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
		m_clickOperator = Instantiate(m_OperatorPrefab);
		m_clickOperator.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x+(m_buttonSecondNum*m_MulAndDivSizeX/2f)+0.475F, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y+1.7f, 0f);
		m_clickOperator.transform.Find("Mul").GetComponent<SpriteRenderer>().color = m_TextInitColor;
		m_clickOperator.transform.Find("Mul").gameObject.SetActive(true);
		m_clickOperator.name = "Mul";
		m_clickOperator.transform.parent = m_OperatorGroup.transform;
		Invoke("MoveMulSecondText", 0.5f);
	}
	
	private void MoveMulSecondText() {
		m_IsStartSetLine = false;
		ClearLine();
		iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("x", m_FristNumGoalDot.transform.position.x, "y", m_FristNumGoalDot.transform.position.y-0.75f, "time", 0.5f, "delay", 0.5f,"easetype", iTween.EaseType.linear, "oncomplete", "JudgeMulSecondText", "oncompletetarget", gameObject));
		iTween.MoveTo (m_clickOperator, iTween.Hash ("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y-0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
	}
	
	private void JudgeMulSecondText() {
			// On success the blocks and highlight bar fade out as the numbers settle.
			m_currentTestIsCorrect = ((m_Operator.name == m_clickOperator.name) && (m_SecondNumbers[m_currentTest] == m_buttonSecondNum+1));
		if(m_currentTestIsCorrect) {
			iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("x", m_FristNumGoalDot.transform.position.x, "y", m_FristNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f,"easetype", iTween.EaseType.easeInBack, "oncomplete", "SecondMoveAfter", "oncompletetarget", gameObject));
			iTween.MoveTo (m_clickOperator, iTween.Hash ("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
			for(int i = 0; i < m_MulSelectTargetIst.Count; i++) {
				iTween.ColorTo(m_MulSelectTargetIst[i], iTween.Hash("a", 0, "time", 0.5f));
			}
			iTween.ColorTo(m_MulAndDivEnter, iTween.Hash("a", 0, "time", 0.5f));
		} else {
			m_clickSecondNumber.GetComponent<SpriteRenderer>().color = m_TextErrorColor;
			m_clickOperator.transform.Find("Mul").GetComponent<SpriteRenderer>().color = m_TextErrorColor;
			iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("position", new Vector3(m_clickSecondNumber.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
			iTween.MoveTo (m_clickOperator, iTween.Hash ("position", new Vector3(m_clickOperator.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
		}
	}
	#endregion

	#region ClickDivision
	
	/// <summary>
	/// Adds n dots under block 0's DivisionDot at the centre of the first share (-W/2 + W/2n),
	/// gathers every child there, and chains them W/n apart, giving one dot per share centre; W 6
	/// with n 3 gives -2, 0 and 2.
	/// </summary>
	private void ProduceSetDot_Div() {
		for(int i = 0; i < m_buttonSecondNum; i++) {
			InitSetLine(m_MulSelectTargetIst[0].transform.Find("DivisionDot").gameObject, new Vector3(-m_MulAndDivSizeX/2f+(1f/(2*m_buttonSecondNum))*m_MulAndDivSizeX, m_TargetBorderY*m_TargetSclae+0.8f, 0f));
		}
		foreach(Transform item in m_MulSelectTargetIst[0].transform.Find("DivisionDot")) {
			m_DivisionSetDotIst.Add(item.gameObject);
		}
		ArrangeTarget(m_DivisionSetDotIst, (1f/m_buttonSecondNum)*m_MulAndDivSizeX, 0f, ArrangeType.OneRowRandomNumHorizontal);
	}
	
	/// <summary>
	/// Turns line drawing on before the end dots start moving, as in the other operations.
	/// </summary>
	private void ClickDivision() {
		m_IsStartSetLine = true;
		MoveDivSetLineDot();
	}
	
	private void MoveDivSetLineDot() {
		// All share lines meet above block 0's centre.
		m_tempPosition = new Vector3(m_MulAndDivGoalDot.transform.position.x, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y+1.2f, 0f);
		for(int i = 0; i < m_TargetInitialEndDotIst.Count; i++) {
			if(i == m_TargetInitialEndDotIst.Count-1) {
				iTween.MoveTo(m_TargetInitialEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceSecondDivText", "oncompletetarget", gameObject));
			} else {
				iTween.MoveTo(m_TargetInitialEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}
	
	//生成第二个除法数字
	private void ProduceSecondDivText(){
		// The divisor is shown on the right of the tip, with the division sign on the left.
		m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonSecondNum]);
		m_clickSecondNumber.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x+0.475F, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y+1.7f, 0f);
		m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
		m_clickOperator = Instantiate(m_OperatorPrefab);
		m_clickOperator.transform.position = new Vector3(m_MulAndDivGoalDot.transform.position.x-0.475F, m_MulSelectTargetIst[0].transform.Find("Dot/1").position.y+1.7f, 0f);
		m_clickOperator.transform.Find("Div").GetComponent<SpriteRenderer>().color = m_TextInitColor;
		m_clickOperator.transform.Find("Div").gameObject.SetActive(true);
		m_clickOperator.name = "Div";
		m_clickOperator.transform.parent = m_OperatorGroup.transform;
		Invoke("MoveDivSecondText", 0.5f);
	}
	
	private void MoveDivSecondText() {
		m_IsStartSetLine = false;
		ClearLine();
		iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y-0.75f, "time", 0.5f, "delay", 0.5f,"easetype", iTween.EaseType.linear, "oncomplete", "JudgeDivSecondText", "oncompletetarget", gameObject));
		iTween.MoveTo (m_clickOperator, iTween.Hash ("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y-0.75f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
	}
	
	private void JudgeDivSecondText() {
			// On success the sugars from the quotient index to the end of the first run shrink
			// away, leaving one share; 12 sugars with a divisor of 3 keep 0..3 and shrink 4..11.
			m_currentTestIsCorrect = ((m_Operator.name == m_clickOperator.name) && (m_SecondNumbers[m_currentTest] == m_buttonSecondNum));
		if(m_currentTestIsCorrect) {
			iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f,"easetype", iTween.EaseType.easeInBack, "oncomplete", "HideDiv", "oncompletetarget", gameObject));
			iTween.MoveTo (m_clickOperator, iTween.Hash ("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
			for(int i = (m_buttonFristNum+1)/m_buttonSecondNum; i < m_buttonFristNum+1; i++) {
				iTween.ScaleTo(m_SelectTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[i], "oncompletetarget", gameObject));
			}
		} else {
			m_clickSecondNumber.GetComponent<SpriteRenderer>().color = m_TextErrorColor;
			m_clickOperator.transform.Find("Div").GetComponent<SpriteRenderer>().color = m_TextErrorColor;
			iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("position", new Vector3(m_clickSecondNumber.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
			iTween.MoveTo (m_clickOperator, iTween.Hash ("position", new Vector3(m_clickOperator.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
		}
	}
	
	/// <summary>
	/// Fades block 0 and the highlight bar, then continues on the path shared with the other
	/// operations.
	/// </summary>
	private void HideDiv() {
		iTween.ColorTo(m_MulAndDivEnter, iTween.Hash("a", 0, "time", 0.5f));
		iTween.ColorTo(m_MulSelectTargetIst[0], iTween.Hash("a", 0, "time", 0.5f));
		SecondMoveAfter();
	}
	#endregion

	//生成选择界面
	private void MoveOperatorAndShowSelectButton() {
		// MoveFrom starts the keypad at (0, 2, 0) and slides it back to its anchor; input opens
		// again only when it arrives.
		m_SelectButton.SetActive(true);
		iTween.MoveFrom(m_SelectButton, iTween.Hash("position", new Vector3(0f, 2f, 0f), "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowSelectButtonAfter", "oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// Ends the pause: input is accepted again and clicks are routed to the keypad.
	/// </summary>
	private void ShowSelectButtonAfter() {
		m_duringAnimation = false;
		m_IsSelectButton = true;
		m_Fill.SetActive(true);
	}
	
	/// <summary>
	/// Returns a two-digit entry to the tens stage: removes the tens text, dims and disables every
	/// key, then enables the first four again, and clears m_IsStartOneNum so the next key is read
	/// as tens.
	/// </summary>
	private void ClickBackspace() {
		Destroy(m_SelectTenText);
		if(ResourceManager.Instance.isTablet) {
			foreach(Transform item in m_SelectButton.transform.Find("ButtonManager")) {
				item.transform.Find("Rim").gameObject.SetActive(false);
			}
		}
		m_TenFillLift.SetActive(true);
		m_TenFillRight.transform.Find("Show").gameObject.SetActive(false);
		m_ButtonText.GetComponent<TextMesh>().text = "十位";
		m_ButtonArrows.transform.localPosition = new Vector3(-m_TextSpacing*(m_TextFontSize/100)/2, 0.75f, 0f);
		m_ButtonBackspace.SetActive(false);
		for(int i = 0; i < m_SelectButtonChildIst.Count; i++){
			iTween.ColorTo(m_SelectButtonChildIst[i].gameObject, iTween.Hash("a", 0.5f, "time", 0));
			// Disabling every key before enabling the first four leaves only the tens range
			// clickable.
			m_SelectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = false;
			m_SelectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = false;
		}
		for(int i = 0; i < 4; i++) {
			iTween.ColorTo(m_SelectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
			if(m_SelectButtonChildIst[i].GetComponent<BoxCollider2D>() == null){
				m_SelectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
			}
			if(m_SelectButtonChildIst[i].GetComponent<OnMouseAction>() == null){
				m_SelectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
			}else{
				m_SelectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = true;
				m_SelectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = true;
			}
		}
		m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
		m_IsStartOneNum = false;		
	}
	
	/// <summary>
	/// Runs 0.1 s after a key press, so the pressed look shows briefly.
	/// </summary>
	private void ButtonClick(){
		if(m_InitialResult[m_currentTest] >= 10){
			if(m_IsStartOneNum == true){
				m_buttonName.transform.Find("Click").gameObject.SetActive(false);
				m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
				m_SelectOneText = Instantiate(m_TextMeshPrefab);
				// The ones text goes right of the fill centre by half the digit gap.
				m_SelectOneText.transform.position = new Vector3(m_FillGoalDot.transform.position.x+m_TextSpacing*(m_TextFontSize/100)/2, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
				m_SelectOneText.GetComponent<TextMesh>().text = m_buttonOneNumber.ToString();
				m_SelectOneText.transform.parent = m_OperatorGroup.transform;
				m_Fill.SetActive(false);
				m_SelectButton.SetActive(false);
				m_IsStartTenNum = true;
				// Typed value is ones + 10 × tens; tens 1 and ones 2 give 12.
				m_buttonNumber = m_buttonOneNumber+m_buttonTenNumber*10;
				Invoke("ClickButton", 0.5f);
			}else{
				m_buttonName.transform.Find("Click").gameObject.SetActive(false);
				m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
				m_SelectTenText = Instantiate(m_TextMeshPrefab);
				m_SelectTenText.transform.position = new Vector3(m_FillGoalDot.transform.position.x-m_TextSpacing*(m_TextFontSize/100)/2, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
				m_SelectTenText.GetComponent<TextMesh>().text = m_buttonTenNumber.ToString();
				m_SelectTenText.transform.parent = m_OperatorGroup.transform;
				m_TenFillLift.SetActive(false);
				m_TenFillRight.transform.Find("Show").gameObject.SetActive(true);
				m_ButtonText.GetComponent<TextMesh>().text = "个位";
				m_ButtonArrows.transform.localPosition = new Vector3(m_TextSpacing*(m_TextFontSize/100)/2, 0.75f, 0f);
				m_ButtonBackspace.SetActive(true);
				// After the tens digit, every key becomes clickable for the ones digit.
				for(int i = 0; i < m_SelectButtonChildIst.Count; i++){
					iTween.ColorTo(m_SelectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
					if(m_SelectButtonChildIst[i].GetComponent<BoxCollider2D>() == null){
						m_SelectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
					}
					if(m_SelectButtonChildIst[i].GetComponent<OnMouseAction>() == null){
						m_SelectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
					}else{
						m_SelectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = true;
						m_SelectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = true;
					}
				}
				m_IsStartOneNum = true;
			}
		}else{
			// A single digit sits at the fill centre and is the whole answer.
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
	/// Hides the keypad and fill, then opens the box 0.5 s later.
	/// </summary>
	private void ClickButton(){
		m_Fill.SetActive(false);
		m_SelectButton.SetActive(false);
		Invoke("ShowBoxTarget", 0.5f);
	}
	
	/// <summary>
	/// Common end of every correct second step. All four operator children are recoloured green,
	/// although only one is active.
	/// </summary>
	private void SecondMoveAfter() {
		m_SecondNumber.SetActive(false);
		m_Operator.SetActive(false);
		m_clickSecondNumber.GetComponent<SpriteRenderer>().color = m_TextRightColor;
		m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = m_TextRightColor;
		m_clickOperator.transform.Find("Mul").GetComponent<SpriteRenderer>().color = m_TextRightColor;
		m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = m_TextRightColor;
		m_clickOperator.transform.Find("Div").GetComponent<SpriteRenderer>().color = m_TextRightColor;
		// Puts each finish end dot back at its parent's origin.
		for(int i = 0; i < m_TargetFinishEndDotIst.Count; i++) {
			m_TargetFinishEndDotIst[i].transform.localPosition = Vector3.zero;
		}
		// Auto-result tests go straight to the box; typed-answer tests first bring up the keypad,
		// and the box follows after the answer.
		if(m_LevelType[m_currentTest] == 0) {
			m_EqualSign.SetActive(true);
			m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
			m_EqualSign.transform.Find("Equal").GetComponent<SpriteRenderer>().color = m_TextInitColor;
			Invoke("ShowBoxTarget", 0.5f);
		} else if(m_LevelType[m_currentTest] == 1) {
			m_EqualSign.SetActive(true);
			m_EqualSign.transform.Find("UnEqual").gameObject.SetActive(true);
			Invoke("MoveOperatorAndShowSelectButton", 0.5f);
		}
	}
	
//运算完形成结果重新进入的区域开始
	
	//显示盒子
	private void ShowBoxTarget() {
		// Fades the box in and sends the result pieces into it.
		m_Box.SetActive(true);
		iTween.ColorFrom(m_Box, iTween.Hash("a", 0, "time", 0.5f));
		StartCoroutine(MoveTargetList(m_SelectRightIst, m_Box.transform.Find("Dot").gameObject, true)); 
	}
	
	//设计特殊动画，Sugar对目标的控制，包括开关箱
	private IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to, bool IsRandom) {
		// After 1 s, sends each piece to the box's Dot with a random x offset of up to ±(2.1 minus
		// a sugar's width) / 2 (±0.3 at level 0, ±0.75 at level 1) and ±0.2 in y. Durations grow
		// by 0.05 s per index, so pieces land one after another and the last index lands last.
		yield return new WaitForSeconds(1);
		for(int i = 0; i < Ist.Count; i++) {
			if(IsRandom) {
				// The index passed to the callback points into m_SelectRightIst, the only list
				// this coroutine is given.
				iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x+UnityEngine.Random.Range(-(2.1f-m_TargetBorderX*m_TargetSclae)/2, (2.1f-m_TargetBorderX*m_TargetSclae)/2f), "y", to.transform.position.y+(m_TargetBorderY*m_TargetSclae)/2f+UnityEngine.Random.Range(-0.2f, 0.2f), "time", 0.5f+0.05f*i, "easetype", iTween.EaseType.linear, "oncomplete", "AgeinMoveTarget", "oncompleteparams", i, "oncompletetarget", gameObject));
			}else{
				iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y+(m_TargetBorderY*m_TargetSclae)/2f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "AgeinMoveTarget", "oncompleteparams", i, "oncompletetarget", gameObject));
			}
		}		
	}
	
	/// <summary>
	/// Drops the landed piece by one sugar height into the box, then hides it.
	/// </summary>
	private void AgeinMoveTarget(int Obj) {
		iTween.MoveBy(m_SelectRightIst[Obj], iTween.Hash("y", -(m_TargetBorderY*m_TargetSclae), "time", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "HideTarget", "oncompleteparams", Obj, "oncompletetarget", gameObject));
	}
	//关闭盒子
	private void HideTarget(int Obj) {
		// Closes the box when the last index hides; this relies on the last index finishing last,
		// which the growing durations give.
		m_SelectRightIst[Obj].SetActive(false);
		if(Obj == m_SelectRightIst.Count - 1) {
			Invoke("CloseBox", 0.5f);
		}
	}
	
	/// <summary>
	/// Shows the lid and, after 0.5 s, drops it one unit onto the box before showing the result.
	/// </summary>
	private void CloseBox() {
		m_Box.transform.Find("Head").gameObject.SetActive(true);
		iTween.MoveBy(m_Box.transform.Find("Head").gameObject, iTween.Hash("y", -1, "time", 0.5f, "delay",0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowResult", "oncompletetarget", gameObject));
	}
//结果关卡精选区开始
	
	//展示在盒子上的结果
	private void ShowResult() {
		// Writes m_ResultbuttonNum on the box; it is the operation's piece count, not the typed
		// answer.
		m_Box.transform.Find("Rim").gameObject.SetActive(true);
		m_BoxText.GetComponent<TextMesh>().text = m_ResultbuttonNum.ToString();
		Invoke("ProduceResultText", 0.5f);
	}
	
	/// <summary>
	/// Dims the box label and lays a full-colour copy at small font size on top of it, to fly into
	/// the result slot.
	/// </summary>
	private void ProduceResultText() {
		iTween.ColorTo(m_BoxText, iTween.Hash("a", 0.4f, "time", 0.2f));
		m_clickResult = Instantiate(m_TextMeshPrefab);
		m_clickResult.transform.position = m_BoxText.transform.position;
		m_clickResult.GetComponent<TextMesh>().color = m_TextInitColor;
		m_clickResult.GetComponent<TextMesh>().text = m_ResultbuttonNum.ToString();
		m_clickResult.GetComponent<TextMesh>().fontSize = m_TextResultFontSize;
		m_clickResult.transform.parent = m_OperatorGroup.transform;
		Invoke("MoveResultText", 0.5f);
	}
	
	private void MoveResultText() {
		// 95 / 50 = 1.9, enlarging the small box text to the size of the expression digits.
		float changeScale = m_TextFontSize/m_TextResultFontSize;		
		// Auto-result tests move straight into the slot; typed-answer tests stop 0.75 below it to
		// be judged.
		if(m_LevelType[m_currentTest] == 0) {
			iTween.ScaleTo(m_clickResult, iTween.Hash("scale", new Vector3(changeScale, changeScale, changeScale), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (m_clickResult, iTween.Hash ("position", new Vector3(m_ResultGoalDot.transform.position.x, m_ResultGoalDot.transform.position.y, 0), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ResultMoveAfter", "oncompletetarget", gameObject));
		} else if(m_LevelType[m_currentTest] == 1) {
			iTween.ScaleTo(m_clickResult, iTween.Hash("scale", new Vector3(changeScale, changeScale, changeScale), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (m_clickResult, iTween.Hash ("position", new Vector3(m_ResultGoalDot.transform.position.x, m_ResultGoalDot.transform.position.y-0.75f, 0), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeResultText", "oncompletetarget", gameObject));
		}
	}
	
	private void JudgeResultText() {
			// Correct when the typed answer equals the box's piece count; the not-equal sign is
			// then swapped for equals and the text settles into the slot. Otherwise it turns red
			// and drops to the ground.
			m_currentTestIsCorrect = (m_buttonNumber == m_ResultbuttonNum);
		if(m_currentTestIsCorrect) {
			m_EqualSign.transform.Find("UnEqual").gameObject.SetActive(false);
			m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
			m_EqualSign.transform.Find("Equal").GetComponent<SpriteRenderer>().color = m_TextInitColor;
			iTween.MoveTo (m_clickResult, iTween.Hash ("position", m_ResultGoalDot.transform.position, "time", 1, "delay", 0, "easetype", iTween.EaseType.easeInBack, "oncomplete", "ResultMoveAfter", "oncompletetarget", gameObject));
		} else {
			m_clickResult.GetComponent<TextMesh>().color = m_TextErrorColor;
			iTween.MoveTo (m_clickResult, iTween.Hash ("position", new Vector3(m_clickResult.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + m_clickResult.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinsh", "oncompletetarget", gameObject));
		}
	}
	
	/// <summary>
	/// Colours the equals sign and result green, then sends the box away.
	/// </summary>
	private void ResultMoveAfter() {
		m_EqualSign.transform.Find("Equal").GetComponent<SpriteRenderer>().color = m_TextRightColor;
		m_clickResult.GetComponent<TextMesh>().color = m_TextRightColor;
		MoveBox();
	}
	
	/// <summary>
	/// Lifts the box by 3 units while shrinking it to 0.8, and winds the test down 1 s later.
	/// </summary>
	private void MoveBox() {
		iTween.MoveBy(m_Box, iTween.Hash("y", 3f, "time", 1, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(m_Box, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 0.8f), "time", 1, "easetype", iTween.EaseType.linear));
		Invoke("InvokeFinsh", 1f);
	}
	
	
	/// <summary>
	/// Shared end of the success and failure chains: dims the box to 0.4 alpha and calls Finish 0.5
	/// s later.
	/// </summary>
	private void InvokeFinsh() {
		iTween.ColorTo(m_Box, iTween.Hash("a", 0.4f, "time", 1, "easetype", iTween.EaseType.linear));
		Invoke("Finish", 0.5f);
	}
	
	/// <summary>
	/// Success advances m_currentTest and reports progress as a fraction (3 of 7 gives about 0.43).
	/// Failure keeps the index, so a later NewTest rebuilds the same problem, and shows the beacon.
	/// </summary>
	private void Finish() {
		p_player.SetActive(true);
		if(m_currentTestIsCorrect) {
			m_currentTest += 1;
			float progressValue = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progressValue);
		} else {
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// The beacon sits at x -0.8 for multiplication problems and at the origin otherwise.
	/// </summary>
	private void FailedEffect(){
		if(m_OperatorTypeIst[m_Operators[m_currentTest]] == 2){
			p_beaconMiddle.transform.position = new Vector3(-0.8f, 0f, 0f);
		}else{
			p_beaconMiddle.transform.position = new Vector3(0f, 0f, 0f);
		}
	}
	
	//重置整体的流程
	private void ClearALLTarget(){
		//运算符
		if(m_OperatorGroup != null){
			// Destroys the per-test objects; destroying each group also takes its children.
			Destroy(m_OperatorGroup);
		}
		//糖果
		if(m_SugarGroup != null){
			Destroy(m_SugarGroup);
		}
		//乘除糖果
		if(m_MulAndDivGroup != null){
			Destroy(m_MulAndDivGroup);
		}
		//数字输入
		if(m_NumPanel != null){
			Destroy(m_NumPanel);
		}
		//乘除气体
		if(m_MulAndDivEnter != null){
			Destroy(m_MulAndDivEnter);
		}
		//盒子
		if(m_Box != null){
			Destroy(m_Box);
		}
		//填充计算
		if(m_Fill != null){
			Destroy(m_Fill);
		}
		//菜单
		if(m_SelectButton != null){
			Destroy(m_SelectButton);
		}
		//清楚了的部分链表
		m_SelectRightIst.Clear();
		// The lists are emptied because their GameObjects are destroyed above, and the Init and
		// AgainClickSetDot methods only append to them.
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
	/// Rebuilds the current test from scratch: destroys its objects, resets every selection and
	/// state flag, then calls BuildSectionUI for m_currentTest.
	/// </summary>
	protected override void NewTest()
	{
		ClearALLTarget();
		// Input is reopened, since a failed chain can end without clearing this flag.
		m_duringAnimation = false;
		m_buttonFristNum = 0;
		m_buttonSecondNum = 0;
		m_ResultbuttonNum = 0;
		m_MulAndDivSizeX = 0f;
		m_DivColliderOffsetSum = 0f;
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

}
