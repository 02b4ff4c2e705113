/*
 * Runs a seven-test counting exercise. In each test the player picks, from a row of buttons
 * numbered 0 to 10, how many cubes are left after cut targets take some away, or at level 2
 * sometimes how many there are after more cubes are added. Start loads prefabs and the background,
 * draws every test's numbers in InitGameVariables, then BuildSectionUI spawns the scene for
 * m_currentTest, with m_SumTargetIst holding the cubes that make up the right answer. Mouse events
 * (PC hover and click, or tablet tap plus confirm) set m_buttonName and m_buttonNumber. Committing
 * starts a chain of iTween callbacks and Invoke calls that ends in Finish. NewTest destroys the
 * per-test objects, empties every list and rebuilds, while the goal dots under FunctionGot
 * persist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//这是一个减法操作组件的类，需要用到丢色子组件的类
//点选的实际值
//有多少个目标，我就需要操纵多少个目标的重力开关，我现在需要目标的总数
public class SelectBoxSubtractionManager : SectionManager
{
	//鼠标点击了哪一个按钮
	private GameObject m_buttonName;
	//实际显示的数字（点击的那一个）
	private int m_buttonNumber;
	//目标的边界
	private float m_targetBorderX;
	/// <summary>
	/// Row step, set in InitBackGround to the height of the select button's Idle sprite;
	/// m_targetBorderX, fixed there at 1.2, is the column step for the button row and for cubes
	/// lined up over it.
	/// </summary>
	private float m_targetBorderY;
	//每一个目标的生成数量
	private int[] m_InitialNumbers;
	/// <summary>
	/// Per-test count of cut targets, which is also how many cubes SubTargetList drops from the end
	/// of m_SumTargetIst; InitGameVariables keeps it no larger than the matching m_InitialNumbers
	/// entry.
	/// </summary>
	private int[] m_MinuendNumbers;
	/// <summary>
	/// Per-test count of extra cubes, drawn only for level 2 tests whose m_CurrentArithmeticsType
	/// entry is 1; other entries stay 0.
	/// </summary>
	private int[] m_AugendNumbers;
	//运算类型
	private int[] m_CurrentArithmeticsType;
	//运算结果
	private int m_maxResult = 10;
	//总测验次数
	private int m_maxTest = 7;
	//临时生成的数
	private int m_TempInitialNumber;
	private int m_TempMinuendNumber;
	//攀爬切块的延迟时间
	private float m_delayCutMoveTime;
	//等级
	private int m_currentLevel;
	//当前测验次数
	private int m_currentTest;
	//当前测验是否成功
	private bool m_currentTestIsCorrect;
	//是否处于动画演示中
	private bool m_duringAnimation;
	//刷新数值
	private bool m_IsRefurbish;
	//是否错误
	private bool m_IsError;

	//预制物资源
	private GameObject m_GreenGroundPrefab;
	private GameObject m_SelectBoxSubtractionCubeTargetPrefab;
	private GameObject m_SelectBoxSubtractionCutTargetPrefab;
	private GameObject m_SelectBoxSubtractionNumberPanelPrefab;
	private GameObject m_SelectBoxSubtractionSelectTargetPrefab;
	private GameObject m_SelectBoxSubtractionFunctionGotPrefab;
	private GameObject m_SelectBoxSubtractionCancelButtonPrefab;
	private GameObject m_SelectBoxSubtractionMachinePrefab;
	private GameObject m_SelectBoxSubtractionIlluminationPrefab;
	private GameObject m_SelectBoxSubtractionShelfPrefab;
	/// <summary>
	/// Last shelf instanced by InitTarget; every shelf is also kept in m_ShelfIst.
	/// </summary>
	private GameObject m_SelectBoxSubtractionShelf;
	//辅助
	private GameObject m_SelectBoxSubtractionIllumination;
	private GameObject m_SelectBoxSubtractionMachine;
	private GameObject m_SelectBoxSubtractionMachine_Wheel;
	private GameObject m_SelectBoxSubtractionMachine_Conveyor;
	private GameObject m_GreenGround;


	//目标
	private GameObject m_SelectBoxSubtractionCubeTarget;
	private GameObject m_SelectBoxSubtractionCutTarget;
	private GameObject m_SelectBoxSubtractionNumberPanel;
	/// <summary>
	/// The panel's "Text" child, whose TextMesh shows the chosen number.
	/// </summary>
	private GameObject m_SelectBoxSubtractionNumberPanelText;
	//用于选择数字的面板
	private GameObject m_SelectBoxSubtractionSelectTarget;
	//点选临时组
	private GameObject m_SelectBoxSubtractionFunctionGot;
	//取消按钮
	private GameObject m_SelectBoxSubtractionCancelButton;
	//目标组
	private GameObject m_SelectBoxSubtractionCubeTargetGroup;
	private GameObject m_SelectBoxSubtractionCutTargetGroup;
	private GameObject m_SelectBoxSubtractionSelectTargetGroup;
	//目标组子集
	private GameObject m_SelectBoxSubtractionShelfGroup;
	/// <summary>
	/// Goal dots are children of the FunctionGot instance, looked up in InitPritAndAllDot on the
	/// first test and repositioned on every test; they mark where things spawn or are sent.
	/// </summary>
	private GameObject m_SelectTargetGoalDot;
	private GameObject m_InitialGoalDot;
	private GameObject m_MinuendGoalDot;
	private GameObject m_AugendGoalDot;
	/// <summary>
	/// Moved by HideUnnecessaryTarget to one step past the counted cubes; leftover cubes gather
	/// here and the failure beacon can be placed on it.
	/// </summary>
	private GameObject m_ErrorGoalDot;
	private GameObject m_RightGoalDot;
	//背景预制物
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;
	//目标选择列表
	private List<GameObject> m_SelectTargetIst = new List<GameObject>();
	//目标列表
	private List<GameObject> m_InitialTargetIst = new List<GameObject>();
	/// <summary>
	/// Cut target i is paired with initial cube Count-1-i, counting from the end of
	/// m_InitialTargetIst.
	/// </summary>
	private List<GameObject> m_MinuendTargetIst = new List<GameObject>();
	private List<GameObject> m_AugendTargetIst = new List<GameObject>();
	//数学意义上的目标总和列表
	private List<GameObject> m_SumTargetIst = new List<GameObject>();
	//选择目标列表
	private List<GameObject> m_SelectRightIst = new List<GameObject>();
	/// <summary>
	/// HideUnnecessaryTarget splits m_SumTargetIst between these two: counted cubes go to
	/// m_SelectRightIst, leftover ones to m_ErrorSelectRightIst.
	/// </summary>
	private List<GameObject> m_ErrorSelectRightIst = new List<GameObject>();
	/// <summary>
	/// Shelves created under each cube, reparented to the shelf group before any cube moves.
	/// </summary>
	private List<GameObject> m_ShelfIst = new List<GameObject>();
	//排列方式的类型
	private enum ArrangeType
	{
		OneRowRandomNumHorizontal,//目标个数自定义，Nx1的水平排列
		OneRowRandomNumVertical,//目标个数自定义 1xN的竖直排列
		MoreRowFixedNumHorizontal,// 每行固定数目，MxN的水平排列
		MoreRowFixedNumVertical// 每行固定数目， MxN 的竖直排列
	}
	/// <summary>
	/// The call order below matters: InitAllfont edits a prefab that LoadAssetBundle loaded, and
	/// BuildSectionUI reads the numbers from InitGameVariables and the FunctionGot instance and row
	/// height from InitBackGround.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();     // 创建通用的场景 UI 元素（如状态条、重做按钮等）
		m_currentTest = 0;   // 重置当前测验次数为 0
		LoadAssetBundle();   // 加载当前场景所需的资源包（预制体）
		InitAllfont();       // 初始化字体设置
		InitBackGround();    // 初始化背景图景和位置
		InitGameVariables(); // 初始化本环节相关的游戏变量和计算数值
		BuildSectionUI();    // 构建本环节的具体游戏 UI 元素
	}
	private void Update()
	{
		// While m_IsRefurbish is set, the panel is re-placed every frame over the button at index
		// m_buttonNumber, so it tracks that button even while the button group moves.
		if (!p_blocked && m_IsRefurbish)
		{
			RefurbishNumPanel(m_buttonNumber); // 若允许操作（p_blocked 为 false）且正在刷新（m_IsRefurbish 为 true），则根据当前所选数字（m_buttonNumber）刷新面板上的数字
		}
	}
	/// <summary>
	/// Int is both the index into m_SelectTargetIst and the value shown. This holds because index 0
	/// is the button named "0" and indexes 1 to 10 are the buttons named "1" to "10". For example,
	/// Int 4 puts the panel at x -6.6 + 4 × 1.2 = -1.2; only x changes, and y stays where InitPanel
	/// put it.
	/// </summary>
	private void RefurbishNumPanel(int Int)
	{
		m_SelectBoxSubtractionNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int].transform.position.x, m_SelectBoxSubtractionNumberPanel.transform.position.y, 0);
		m_SelectBoxSubtractionNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
	}
	protected override void LoadAssetBundle()
	{
		//目标类
		m_GreenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionCubeTargetGround");
		m_SelectBoxSubtractionCubeTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionCubeTarget");
		m_SelectBoxSubtractionNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionNumberPanel");
		m_SelectBoxSubtractionSelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionSelectTarget");
		m_SelectBoxSubtractionFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionFunctionGot");
		m_SelectBoxSubtractionCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionCancelButton");
		m_SelectBoxSubtractionCutTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionCutTarget");
		//辅助物
		m_SelectBoxSubtractionIlluminationPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionIllumination");
		m_SelectBoxSubtractionMachinePrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionMachine");
		//一个托盘
		m_SelectBoxSubtractionShelfPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionShelf");
		//背景  BG_0009
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_0009");
	}
	/// <summary>
	/// Changes the prefab itself rather than an instance, so every panel InitPanel later instances
	/// carries this font and material; LoadAssetBundle must run first.
	/// </summary>
	private void InitAllfont()
	{
		m_SelectBoxSubtractionNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_SelectBoxSubtractionNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	/// <summary>
	/// Draws all seven tests up front. Initial counts redraw until they differ from the previous
	/// test's count. Minuends redraw until the difference is at least 0 on even tests or at least 1
	/// on odd tests, so odd tests never have answer 0.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_InitialNumbers = new int[m_maxTest];
		m_MinuendNumbers = new int[m_maxTest];
		m_AugendNumbers = new int[m_maxTest];
		m_CurrentArithmeticsType = new int[m_maxTest];
		bool first = false; bool next = false;
		for (int i = 0; i < m_maxTest; i++)
		{
			first = true;
			while (first)
			{
				// Random.Range with int arguments excludes the upper bound, so (1, 6) yields 1 to
				// 5.
				if (i % 2 == 0) m_TempInitialNumber = Random.Range(1, 6);//[1,5]
				else m_TempInitialNumber = Random.Range(2, 6);//[2,5]
				if (i == 0)
				{
					m_InitialNumbers[i] = m_TempInitialNumber;
					first = false;
				}
				else if (m_InitialNumbers[i - 1] != m_TempInitialNumber)
				{
					m_InitialNumbers[i] = m_TempInitialNumber;
					first = false;
				}
			}
			/*以下思考的是如何避免两两摄氏的加法，因为都是小于等于的操作*/
			next = true;
			while (next)
			{
				m_TempMinuendNumber = Random.Range(1, 6);//[1,5]
				// Example: an odd test with initial 3 accepts only minuend 1 or 2 (answer 2 or 1),
				// while an even test with initial 3 also accepts 3 (answer 0).
				if (i % 2 == 0)//奇偶互换
				{
					if (m_InitialNumbers[i] - m_TempMinuendNumber >= 0)
					{
						m_MinuendNumbers[i] = m_TempMinuendNumber;
						next = false;
					}
				}
				else
				{
					if (m_InitialNumbers[i] - m_TempMinuendNumber > 0)
					{
						m_MinuendNumbers[i] = m_TempMinuendNumber;
						next = false;
					}
				}
			}
			// Only level 2 mixes in type 1, which adds m_AugendNumbers cubes; every other level
			// gets type 0, which takes minuend cubes away.
			if (m_currentLevel == 2) 
				m_CurrentArithmeticsType[i] = Random.Range(0, 2);//随机，下面就是实现方法
			else 
				m_CurrentArithmeticsType[i] = 0;
			//m_AugendNumber暂时是减法的重点
			if (m_currentLevel == 2 && m_CurrentArithmeticsType[i] == 1) 
				m_AugendNumbers[i] = Random.Range(1, 5);//[1,4]
		}
	}
	//传入一个背景的Sprite初始化背景（避免大背景添加光照而已）
	private void ChangeBackGround(GameObject BG)
	{
		float topEdge = 6f;
		// Reuses the scene object named "Background" instead of instancing BG; only BG's sprite is
		// copied onto it, with sorting order 0.
		m_BackGround = GameObject.Find("Background");//获取到主camera的背景
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;//把这个背景换成预制物现在背景图片
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder=0;
		// A Top child on BG becomes a separate sprite at sorting order 90, parented to the
		// background. It is placed with its top at topEdge by subtracting its half-height.
		if (BG.transform.Find("Top") != null)//找到BG上是否有子集Top,把其附加到当前BG上
		{
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();//先添加这个组件
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			//根据图片来设置位置
			m_BackGroundTop.transform.localPosition = new Vector3(0, topEdge - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	//初始化背景图景和其位置
	private void InitBackGround()
	{
		ChangeBackGround(m_BackGroundPrefab);
		float topEdge = 6f;
		// The status bar and the illumination are both placed with their top edge at y 6, by
		// subtracting each one's half-height from topEdge.
		p_statusBar.transform.position = new Vector3(0, topEdge - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);
		m_SelectBoxSubtractionIllumination = Instantiate(m_SelectBoxSubtractionIlluminationPrefab);
		m_SelectBoxSubtractionIllumination.name = "Illumination";
		m_SelectBoxSubtractionIllumination.transform.localScale = new Vector3(1f, 1f, 1);
		m_SelectBoxSubtractionIllumination.transform.position = new Vector3(0f, topEdge - m_SelectBoxSubtractionIllumination.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

		// FunctionGot is created once here and ClearALLTarget does not destroy it, so the goal
		// dots under it carry over from test to test.
		m_SelectBoxSubtractionFunctionGot = Instantiate(m_SelectBoxSubtractionFunctionGotPrefab);
		m_SelectBoxSubtractionFunctionGot.name = "FunctionGot";
		m_SelectBoxSubtractionFunctionGot.transform.position = Vector3.zero;

		m_targetBorderX = 1.2f;
		// Measured on the prefab's Idle sprite, so the row step equals one button height.
		m_targetBorderY = m_SelectBoxSubtractionSelectTargetPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.y;
	}

	//初始化辅助小物和其位置
	private void InitPritAndAllDot()//我自己要添的方法
	{
		// The lookups run only on the first test; later tests reuse the cached references, which
		// stay valid because FunctionGot is kept.
		if (m_currentTest == 0)
		{
			m_SelectTargetGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
			m_RightGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("RightGoalDot").gameObject;
			m_ErrorGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("ErrorGoalDot").gameObject;
			m_InitialGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("InitialGoalDot").gameObject;
			m_AugendGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("AugendGoalDot").gameObject;
			m_MinuendGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("MinuendGoalDot").gameObject;
		}
		//我希望headDot是目标列表的第一个
		m_SelectTargetGoalDot.transform.position = new Vector3(-m_targetBorderX * (11 / 2f), m_SelectBoxSubtractionMachine_Conveyor.transform.position.y + m_targetBorderY / 2, 0);//选择目标中心
		// One step right of the cancel button, over button 1; cubes lined up from here land over
		// buttons 1, 2, 3 and so on.
		m_RightGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, m_SelectTargetGoalDot.transform.position.y, m_SelectTargetGoalDot.transform.position.z);
		//统一设置
		m_InitialGoalDot.transform.position = new Vector3(-5, 3, 0);
		m_AugendGoalDot.transform.position = new Vector3(2, 3, 0);
		m_MinuendGoalDot.transform.position = new Vector3(2, 3, 0);
	}
	//构建游戏元素
	protected override void BuildSectionUI()
	{
		// Called by Start and by NewTest. The machine comes first because the player and the dots
		// are placed from the conveyor's y, and the groups must exist before anything is parented
		// to them.
		InitMachine();
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2);
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		// Kept hidden until Finish activates it at the end of the test.
		p_player.gameObject.SetActive(false);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		p_player.transform.position = new Vector3(-7.5f, m_SelectBoxSubtractionMachine_Conveyor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.1f, 0);
		InitPritAndAllDot();//我自己要添的方法
		InitGroup();
		// Initial cubes spawn at the initial dot (-5, 3) and are appended to m_SumTargetIst. A
		// single cube is moved to y 1.5; more cubes are laid out in columns of two, 2 apart, each
		// column going down by 3 from y 3.
		InitTarget(m_SelectBoxSubtractionCubeTargetPrefab, m_InitialNumbers[m_currentTest], m_InitialGoalDot, m_InitialTargetIst);//被加数
		//我希望有多行的情况，如果只有一个就传送到指定位置，超过场地范围有点儿可以
		if (m_InitialTargetIst.Count == 1) m_InitialTargetIst[0].transform.position = new Vector3(m_InitialTargetIst[0].transform.position.x, 1.5f, 0);
		else ArrangeTarget(m_InitialTargetIst, 2f, -3f, ArrangeType.MoreRowFixedNumVertical, m_InitialNumbers[m_currentTest], 2);
		//过程初探
		if (m_currentLevel == 2)//二年级的实现方法
		{
			if (m_CurrentArithmeticsType[m_currentTest] == 0)
			{
				// Subtraction: cut targets are created and the same number of cubes is dropped
				// from the end of m_SumTargetIst, so the right answer becomes initial minus
				// minuend. The dropped cubes are the ones MoveCutTargetList later pairs with the
				// cut targets.
				InitCutTarget(); SubTargetList(m_SumTargetIst, m_MinuendNumbers[m_currentTest]);
			}
			else if (m_CurrentArithmeticsType[m_currentTest] == 1)
			{
				// Addition: extra cubes spawn at (2, 3) and are appended after the initial ones,
				// so the right answer is initial plus augend.
				InitTarget(m_SelectBoxSubtractionCubeTargetPrefab, m_AugendNumbers[m_currentTest], m_AugendGoalDot, m_AugendTargetIst);//加数
				//我希望有多行的情况，如果只有一个就传送到指定位置，超过场地范围有点儿可以
				if (m_AugendTargetIst.Count == 1) m_AugendTargetIst[0].transform.position = new Vector3(m_AugendTargetIst[0].transform.position.x + 2, 1.5f, 0);
				else ArrangeTarget(m_AugendTargetIst, 2f, -3f, ArrangeType.MoreRowFixedNumVertical, m_AugendNumbers[m_currentTest], 2);
			}
		}
		else
		{
			// Levels other than 2 always subtract.
			InitCutTarget(); SubTargetList(m_SumTargetIst, m_MinuendNumbers[m_currentTest]);
		}
		InitSelectTarget();
		InitPanel();
		// The panel is built showing 0 and stays hidden until the first hover or tap.
		m_SelectBoxSubtractionNumberPanel.SetActive(false);

	}

	/// <summary>
	/// Fresh empty parents for each test; ClearALLTarget destroys them together with their
	/// children. The mouse handlers test for the name "PritGroup" to tell number buttons apart from
	/// other senders.
	/// </summary>
	private void InitGroup()
	{
		m_SelectBoxSubtractionCubeTargetGroup = new GameObject("CubeTargetGroup");
		m_SelectBoxSubtractionCubeTargetGroup.transform.position = Vector3.zero;//CubeTargetGroup;
		m_SelectBoxSubtractionCutTargetGroup = new GameObject("CutTargetGroup");
		m_SelectBoxSubtractionCutTargetGroup.transform.position = Vector3.zero;//CubeTargetGroup;
		m_SelectBoxSubtractionSelectTargetGroup = new GameObject("PritGroup");
		m_SelectBoxSubtractionSelectTargetGroup.transform.position = Vector3.zero;
		m_SelectBoxSubtractionShelfGroup = new GameObject("ShelfGroup");
		m_SelectBoxSubtractionShelfGroup.transform.position = Vector3.zero;
	}
	private void InitMachine()
	{
		m_SelectBoxSubtractionMachine = Instantiate(m_SelectBoxSubtractionMachinePrefab);
		m_SelectBoxSubtractionMachine.name = "Machine";
		m_SelectBoxSubtractionMachine_Wheel = m_SelectBoxSubtractionMachine.transform.Find("Wheel").gameObject;
		m_SelectBoxSubtractionMachine_Conveyor = m_SelectBoxSubtractionMachine.transform.Find("Conveyor").gameObject;
		// Rests the machine on the bottom edge y -6 by adding the wheel's half-height.
		m_SelectBoxSubtractionMachine.transform.position = new Vector3(0, -6 + m_SelectBoxSubtractionMachine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
	}
	//传入一个预制文件，实例化到一个指定位置，存入Ist(目标列表)里面统一由这个列表管理
	private void InitTarget(GameObject ProduceTarget, int ProduceNum, GameObject ProducePosition, List<GameObject> Ist)
	{
		// Each cube gets its own shelf child 0.5 below it. m_SelectBoxSubtractionCubeTarget is
		// reused on every pass, so after the call it holds the last cube.
		for (int i = 0; i < ProduceNum; i++)
		{
			m_SelectBoxSubtractionCubeTarget = Instantiate(ProduceTarget);
			m_SelectBoxSubtractionCubeTarget.name = "CubeTarget";
			m_SelectBoxSubtractionCubeTarget.transform.parent = m_SelectBoxSubtractionCubeTargetGroup.transform;
			m_SelectBoxSubtractionCubeTarget.transform.position = ProducePosition.transform.position;//指定位置出生
			Ist.Add(m_SelectBoxSubtractionCubeTarget);
			m_SelectBoxSubtractionShelf = Instantiate(m_SelectBoxSubtractionShelfPrefab);
			m_SelectBoxSubtractionShelf.transform.parent = m_SelectBoxSubtractionCubeTarget.transform;
			m_SelectBoxSubtractionShelf.transform.localPosition = new Vector3(0, -0.5f, 0);
			m_ShelfIst.Add(m_SelectBoxSubtractionShelf);
		}
		// Appends after whatever m_SumTargetIst already holds, keeping initial cubes ahead of
		// augend cubes.
		SumTargetList(m_SumTargetIst, Ist);
	}
	//生成被减数
	private void InitCutTarget()
	{
		// One cut target per minuend unit, all spawned at the minuend dot and then laid out the
		// same way as the cubes; their count matches the cubes that SubTargetList removes.
		for (int i = 0; i < m_MinuendNumbers[m_currentTest]; i++)
		{
			m_SelectBoxSubtractionCutTarget = Instantiate(m_SelectBoxSubtractionCutTargetPrefab);
			m_SelectBoxSubtractionCutTarget.name = "CutTarget";
			m_SelectBoxSubtractionCutTarget.transform.parent = m_SelectBoxSubtractionCutTargetGroup.transform;
			m_SelectBoxSubtractionCutTarget.transform.position = m_MinuendGoalDot.transform.position;//指定位置出生
			m_MinuendTargetIst.Add(m_SelectBoxSubtractionCutTarget);
		}
		//我希望有多行的情况，如果只有一个就传送到指定位置，超过场地范围有点儿可以
		if (m_MinuendTargetIst.Count == 1) m_MinuendTargetIst[0].transform.position = new Vector3(m_MinuendTargetIst[0].transform.position.x + 2, 1.5f, 0);
		else ArrangeTarget(m_MinuendTargetIst, 2f, -3f, ArrangeType.MoreRowFixedNumVertical, m_MinuendNumbers[m_currentTest], 2);
	}
	private void InitSelectTarget()
	{
		//Param1和Param2，其中Param2是头文件节点，返回值是Param1的克隆；
		m_SelectBoxSubtractionCancelButton = Instantiate(m_SelectBoxSubtractionCancelButtonPrefab);
		m_SelectBoxSubtractionCancelButton.transform.parent = m_SelectBoxSubtractionSelectTargetGroup.transform;
		m_SelectBoxSubtractionCancelButton.transform.localPosition = m_SelectTargetGoalDot.transform.position;
		// Index 0 of m_SelectTargetIst is this cancel button named "0", followed by ten buttons
		// named "1" to "10". The mouse handlers int.Parse these names, so each button's name
		// equals its list index.
		m_SelectBoxSubtractionCancelButton.name = "0";
		m_SelectBoxSubtractionCancelButton.AddComponent<OnMouseAction>();//添加组件
		m_SelectTargetIst.Add(m_SelectBoxSubtractionCancelButton);
		for (int i = 0; i < 10; i++)
		{
			m_SelectBoxSubtractionSelectTarget = Instantiate(m_SelectBoxSubtractionSelectTargetPrefab);
			m_SelectBoxSubtractionSelectTarget.transform.parent = m_SelectBoxSubtractionSelectTargetGroup.transform;
			// localPosition takes the dot's world position; this lines up only because InitGroup
			// places the group at the origin.
			m_SelectBoxSubtractionSelectTarget.transform.localPosition = m_SelectTargetGoalDot.transform.position;//指定位置出生
			m_SelectBoxSubtractionSelectTarget.name = (i + 1).ToString();
			m_SelectBoxSubtractionSelectTarget.AddComponent<OnMouseAction>();
			m_SelectTargetIst.Add(m_SelectBoxSubtractionSelectTarget);
		}
		//目标选择的排列
		ArrangeTarget(m_SelectTargetIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
	}
	//创建记录面板
	private void InitPanel()
	{
		m_SelectBoxSubtractionNumberPanel = Instantiate(m_SelectBoxSubtractionNumberPanelPrefab);
		m_SelectBoxSubtractionNumberPanel.name = "NumberPanel";
		// Starts over the cancel button, 0.2 above the top of the row; afterwards
		// RefurbishNumPanel changes only its x.
		m_SelectBoxSubtractionNumberPanel.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x,
			m_SelectTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.2f, 0);
		m_SelectBoxSubtractionNumberPanelText = m_SelectBoxSubtractionNumberPanel.transform.Find("Text").gameObject;
		m_SelectBoxSubtractionNumberPanelText.GetComponent<TextMesh>().text = "0";
	}
	//ObjdistanceX物体间的水平距离，ObjdistanceY物体间的竖直距离,targetType物体间的排列类型,Num一行多少个，Sum操作结果表示的实际意义
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
	{
		if (Ist.Count > 0)
		{
			//三个控制器，switch自定义
			switch (arrangeType)
			{
				//case1：每行Num个元素的竖直排列方式（如果列表初始状态的元素列表指示一行或者列），M（总数）<=N（单行数量）（少于1行的情况） 
				case ArrangeType.MoreRowFixedNumVertical:
					// Loops once per column, ceil(Count / Num) times, so Num must be nonzero;
					// callers here pass 2. Each column's first item is set ObjdistanceX right of
					// the previous column's first item, then every later item is chained
					// ObjdistanceY from its predecessor, and items beyond the column are
					// overwritten when their own column runs. Trace: Count 5, Num 2, X 2, Y -3
					// from (-5, 3) gives items 0 and 1 at x -5 (y 3 and 0), items 2 and 3 at x -3,
					// and item 4 at (-1, 3).
					for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
					{
						//指定行的和下一行的竖直对齐，所以这里用Ist.Count-Num限制循环范围
						//让若列表总数%Num==0，说明所有行都是Num个，否则就是最后一行不是满的，指定索引中的和下一行mxn的m*n一致
						if (i * Num != 0) Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);//每行的N个开头是这一行中n=0的索引
						//当前行往样排序
						for (int j = 1 + i * Num; j < Ist.Count; j++)//j=1是跳过m=1的行
						{
							Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);//纵向排列
						}
					}
					break;
				case ArrangeType.MoreRowFixedNumHorizontal:

					// Same scheme with the axes swapped: rows of Num items, each row's first item
					// ObjdistanceY from the previous row's first item, and items within a row
					// ObjdistanceX apart.
					for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
					{
						//m=0的行不用制定同基准
						if (i * Num != 0) Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
						//当前行往样排序
						for (int j = 1 + i * Num; j < Ist.Count; j++)//开头都是unm=0,但是多行其他列不动
						{
							Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
						}
					}
					break;
			}
		}
		else
		{
			// An empty list is only logged, and nothing moves.
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	//ObjdistanceX物体间的水平距离，ObjdistanceY物体间的竖直距离,Sum操作结果表示的实际意义
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
	{
		if (Ist.Count > 0)
		{
			//三个控制器，switch自定义
			switch (arrangeType)
			{
				//case0：1xN的水平排列方式
				case ArrangeType.OneRowRandomNumHorizontal:
					// Chains each item from the one before it, so item 0 stays put and item k ends
					// k steps away. For the button row this gives x = -6.6 + 1.2k.
					for (int i = 1; i < Ist.Count; i++)
					{
						//制定前一个，改变自己的位置  Ist[i-1].transform.position是头
						Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
					}
					break;
				case ArrangeType.OneRowRandomNumVertical:
					for (int i = 1; i < Ist.Count; i++)
					{
						//制定前一个，改变自己的位置  Ist[i-1].transform.position是头
						Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
					}
					break;
				// The MoreRow types need a per-row count and belong to the other overload; here
				// they move nothing.
				default:
					break;
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	private void SumTargetList(List<GameObject> MainIst, List<GameObject> TargetIst)
	{
		// Appends TargetIst's items to MainIst in order, keeping earlier entries first.
		for (int i = 0; i < TargetIst.Count; i++)
		{
			MainIst.Add(TargetIst[i]);
		}
	}
	//(减法)移除指定数目(倒序的方法)
	private void SubTargetList(List<GameObject> TargetIst, int SubtractNum)
	{
		// Removes the last SubtractNum items, walking j down from Count-1 to Count-SubtractNum.
		// For example, Count 5 and SubtractNum 2 removes indexes 4 and 3, leaving 3. Removing from
		// the end keeps the remaining target indexes valid, and SubtractNum 0 removes nothing.
		for (int i = TargetIst.Count, j = TargetIst.Count - 1; j >= i - SubtractNum; j--)
		{
			TargetIst.RemoveAt(j);
		}
	}
	//重新测试
	private void RedoCurrentTest()
	{
		// Ignored while the answer animation runs. Otherwise it rebuilds the same test, since
		// m_currentTest does not change, so the same numbers come back.
		if (!m_duringAnimation)
		{
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}
	//平板端事件
	void iOSMouseActions(GameObject sender, string eventString)
	{
		switch (eventString)
		{
			case "enter":
				//水滴上点击面板
				if (m_buttonName.transform.parent.name == "PritGroup")
				{
					m_IsRefurbish = false;
					m_SelectBoxSubtractionNumberPanel.SetActive(false);//先熄灭面板
					m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
					m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
					// Every button is reset to Idle first, so choosing a smaller number after a
					// larger one leaves no stale highlights; on PC the "exit" event does this
					// reset.
					for (int i = 0; i < m_SelectTargetIst.Count; i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
					}
					m_buttonNumber = int.Parse(m_buttonName.name);
					m_IsRefurbish = true;
					m_SelectBoxSubtractionNumberPanel.SetActive(true);//打开面板
					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);//然后高光识别点击的数字
					m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
					// Lights buttons 1 to m_buttonNumber; choosing 3 lights indexes 1, 2 and 3.
					// Index 0 is lit only when it is itself the chosen button.
					for (int i = 1; i <= m_buttonNumber; i++)//最后再记录个数
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
					}
					ChangeiOSConfirmButton(true);
				}
				break;
			case "down":
				// Confirm reuses m_buttonName and m_buttonNumber from the last tap, because
				// MouseActions never stores the confirm button in m_buttonName.
				if (sender == p_iOSConfirmButton)
				{
					//确认键，动画和处理结果
					m_IsRefurbish = true;
					m_SelectBoxSubtractionNumberPanel.SetActive(true);//打开面板
					// Fades the panel's alpha to 0 over half a second.
					iTween.ColorTo(m_SelectBoxSubtractionNumberPanel, iTween.Hash("a", 0, "time", 0.5f));//然后高光识别点击的数字
					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
					m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
					for (int i = 1; i <= m_buttonNumber; i++)//最后再记录个数
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					}
					HideUnnecessaryTarget();//算法的原理
					// The answer is right when the chosen number equals the count left in
					// m_SumTargetIst. Addition goes straight to ClickAndStartAI, while subtraction
					// first animates the cut targets and reaches ClickAndStartAI through
					// CutTargetRise.
					m_currentTestIsCorrect = (m_SumTargetIst.Count == m_buttonNumber);
					if (m_CurrentArithmeticsType[m_currentTest] == 1) ClickAndStartAI();
					else if (m_CurrentArithmeticsType[m_currentTest] == 0) MoveCutTargetList(m_MinuendTargetIst, m_InitialTargetIst);
					ChangeiOSConfirmButton(false);
				}
				break;
		}

	}
	//PC端事件
	protected override void MouseActions(GameObject sender, string eventString)
	{
		//===do not change those
		//if not blocked
		//sender play sfx
		if (m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
		if (p_blocked)
		{
			return;
		}
		if (sender == p_redo && eventString == "down")//按下“重头开始”按钮
		{
			RedoCurrentTest();
		}
		// Status bar senders stop here, so they never become m_buttonName.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		//每一次点击之前只不变个谁被点击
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
			switch (eventString)
			{
				// PC flow: hovering previews, leaving resets, and clicking commits directly
				// without a confirm button.
				case "enter":
					//水滴上点击面板
					if (m_buttonName.transform.parent.name == "PritGroup")
					{
						m_buttonNumber = int.Parse(m_buttonName.name);
						m_IsRefurbish = true;
						m_SelectBoxSubtractionNumberPanel.SetActive(true);//打开面板
						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);//然后高光识别点击的数字
						m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
						for (int i = 1; i <= m_buttonNumber; i++)//最后再记录个数
						{
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
							m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
						}
					}
					break;
				case "exit":
					//加上label，所以需要对这个筛选
					if (m_buttonName.transform.parent.name == "PritGroup")
					{
						// Moves the panel back over the cancel button and shows 0 before hiding
						// it.
						RefurbishNumPanel(0);
						m_IsRefurbish = false;
						m_SelectBoxSubtractionNumberPanel.SetActive(false);
						for (int i = 0; i < m_SelectTargetIst.Count; i++)
						{
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
							m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
						}
					}
					break;
				case "down":
					// Same commit steps as the tablet confirm, with m_buttonNumber parsed from the
					// clicked button's name.
					if (m_buttonName.transform.parent.name == "PritGroup")
					{
						m_buttonNumber = int.Parse(m_buttonName.name);
						m_IsRefurbish = true;
						m_SelectBoxSubtractionNumberPanel.SetActive(true);//打开面板
						iTween.ColorTo(m_SelectBoxSubtractionNumberPanel, iTween.Hash("a", 0, "time", 0.5f));//然后高光识别点击的数字
						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
						m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
						for (int i = 1; i <= m_buttonNumber; i++)//最后再记录个数
						{
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
							m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
						}
						HideUnnecessaryTarget();
						m_currentTestIsCorrect = (m_SumTargetIst.Count == m_buttonNumber);
						if (m_CurrentArithmeticsType[m_currentTest] == 1) ClickAndStartAI();
						else if (m_CurrentArithmeticsType[m_currentTest] == 0) MoveCutTargetList(m_MinuendTargetIst, m_InitialTargetIst);
					}
					break;
			}
		}
	}

	private void HideUnnecessaryTarget()
	{
		// Blocks all further input until NewTest runs.
		m_duringAnimation = true;
		for (int i = 0; i < m_ShelfIst.Count; i++)
		{
			// Shelves are children of their cubes; moving them under the shelf group lets the
			// cubes leave while the shelves stay in place.
			m_ShelfIst[i].transform.parent = m_SelectBoxSubtractionShelfGroup.transform;
			m_ShelfIst[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
		}
		m_SelectTargetIst[0].gameObject.SetActive(false);
		//从完成的后一个到最后一个本身不需要则消失
		for (int j = m_buttonNumber + 1; j < m_SelectTargetIst.Count; j++)
		{
			m_SelectTargetIst[j].SetActive(false);
		}
		//如果点击的是我按对了,就放入RightIst,按少了就把按的部分放入RightIst,剩余就在ErrorIst
		if (m_buttonNumber < m_SumTargetIst.Count)
		{
			for (int i = 0; i < m_buttonNumber; i++)
			{
				m_SelectRightIst.Add(m_SumTargetIst[i]);
			}
			for (int i = m_buttonNumber; i < m_SumTargetIst.Count; i++)
			{
				m_ErrorSelectRightIst.Add(m_SumTargetIst[i]);
			}
			m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SelectRightIst.Count + 1) * m_targetBorderX
				, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2, 0);
		}
		else
		{
			//移动到右边，否则就不移动了
			for (int i = 0; i < m_SumTargetIst.Count; i++)
			{
				m_SelectRightIst.Add(m_SumTargetIst[i]);
			}
			m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SumTargetIst.Count + 1) * m_targetBorderX
				, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2, 0);
		}
	}
	//点击之后回到远处
	IEnumerator MoveTargetRightList(List<GameObject> Ist, GameObject to, bool Vertical)
	{
		// Waits 0.5 s, then slides item i over 1 s to the dot plus i steps right and 0.67 up. With
		// the right dot over button 1, item i ends over button i+1.
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < Ist.Count; i++)
		{
			if (Vertical) iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y + i * m_targetBorderY, "time", 1));
			else iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i * m_targetBorderX, "y", to.transform.position.y + 0.67f, "time", 1));
		}
	}
	//错误的时候集体回到右边
	IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to, bool Vertical)
	{
		// Same as MoveTargetRightList but without the 0.67 lift; used to send leftover cubes to
		// the error dot.
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < Ist.Count; i++)
		{
			if (Vertical) iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y + i * m_targetBorderY, "time", 1));
			else iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i * m_targetBorderX, "y", to.transform.position.y, "time", 1));
		}
	}//被减数到上方
	private void MoveCutTargetList(List<GameObject> Ist, List<GameObject> targetIst)
	{
		// Cut target i flies onto initial cube Count-1-i, working back from the last cube; these
		// are exactly the cubes SubTargetList dropped. m_delayCutMoveTime grows by 1 on each pass,
		// so the moves start 1, 2, 3 and so on seconds after this call. Each arrival calls
		// CutTargetRise(i) on this object.
		for (int i = 0; i < m_MinuendTargetIst.Count; i++)
		{
			m_delayCutMoveTime++;
			iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[(targetIst.Count - 1) - i].transform.position, "time", 0.5f,
				"delay", m_delayCutMoveTime, "easetype", iTween.EaseType.linear, "oncomplete", "CutTargetRise", "oncompleteparams", i,"oncompletetarget", this.gameObject));
		}
	}
	private void CutTargetRise(int ObjNumber)
	{
		//修改前面的层见，但是本身不变了
		m_InitialTargetIst[(m_InitialTargetIst.Count - 1) - ObjNumber].transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder = 10;
		if (ObjNumber == m_MinuendTargetIst.Count - 1)
		{
			iTween.MoveTo(m_InitialTargetIst[(m_InitialTargetIst.Count - 1) - ObjNumber], iTween.Hash("y", 6.5f, "time", 0.8f,
				"delay", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(m_MinuendTargetIst[ObjNumber], iTween.Hash("y", 6.5f, "time", 0.8f,
				"delay", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "ClickAndStartAI", "oncompletetarget", this.gameObject));
		}
		else
		{
			iTween.MoveTo(m_InitialTargetIst[(m_InitialTargetIst.Count - 1) - ObjNumber], iTween.Hash("y", 6.5f, "time", 0.8f,
				"delay", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(m_MinuendTargetIst[ObjNumber], iTween.Hash("y", 6.5f, "time", 0.8f,
				"delay", 0.2f, "easetype", iTween.EaseType.linear));
		}
	}



	private void ClickAndStartAI()
	{
		// Choice 0 sets m_IsError and goes to InvokeFinish; it still counts as right when no cubes
		// are left, because m_currentTestIsCorrect compares 0 with the count. A nonzero choice
		// with nothing left goes to Finish as wrong. Otherwise the counted cubes line up over the
		// buttons and JudgeResult runs after 2 s, which covers the 0.5 s wait plus the 1 s move.
		if (m_buttonNumber == 0) { m_IsError = true; Invoke("InvokeFinish", 0.5f); }
		else if (m_SumTargetIst.Count == 0) Invoke("Finish", 0.5f);
		else
		{
			//我还需要进行答案对错的判断
			StartCoroutine(MoveTargetRightList(m_SelectRightIst, m_RightGoalDot, false));
			Invoke("JudgeResult", 2f);
		}
	}
	private void JudgeResult()
	{
		// Too few: sets m_IsError so the leftover cubes later move to the error dot, and the
		// conveyor still runs. Exact: the conveyor runs. Too many: skips the conveyor and finishes
		// without the error move.
		if (m_buttonNumber < m_SumTargetIst.Count) { m_IsError = true; Invoke("MoveMachine", 0.5f); }
		else if (m_buttonNumber == m_SumTargetIst.Count) Invoke("MoveMachine", 0.5f);
		else if (m_buttonNumber > m_SumTargetIst.Count) InvokeFinish();
	}
	private void MoveMachine()
	{
		// The conveyor, the counted cubes and the button group all move 15 right at speed 4, about
		// 3.75 s. Only the button group's tween calls InvokeFinish, so it fires once.
		iTween.MoveBy(m_SelectBoxSubtractionMachine_Conveyor, iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.linear));
		for (int i = 0; i < m_SelectRightIst.Count; i++)
		{
			iTween.MoveBy(m_SelectRightIst[i], iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.linear));
		}
		//传送带移动，目标也移动
		iTween.MoveBy(m_SelectBoxSubtractionSelectTargetGroup, iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.linear,
			"oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
	}
	private void InvokeFinish()
	{
		// With m_IsError set, the leftover cubes move to the error dot (0.5 s wait plus 1 s)
		// before Finish at 2 s; otherwise Finish follows after 0.5 s.
		if (m_IsError)
		{
			StartCoroutine(MoveTargetList(m_ErrorSelectRightIst, m_ErrorGoalDot, false));
			Invoke("Finish", 2f);
		}
		else Invoke("Finish", 0.5f);
	}
	private void Finish()
	{
		p_player.SetActive(true);
		// Only a right answer advances m_currentTest. Progress is tests passed over 7, so the
		// third right answer gives 3/7 ≈ 0.43. A wrong answer leaves m_currentTest unchanged and
		// shows p_beaconMiddle where FailedEffect puts it.
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			float percentage = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		}
		else
		{
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}
	private void FailedEffect()
	{
		// Uses the error dot when m_IsError is set; otherwise the beacon goes one unit right of
		// the cancel button, at x -5.6, near button 1.
		if (m_IsError) p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
		else p_beaconMiddle.transform.position = m_SelectTargetGoalDot.transform.position + new Vector3(1, 0, 0);
	}
	//只清除掉当前测试出来的目标
	void ClearALLTarget()
	{
		// Destroying a group also destroys its children, which covers every cube, cut target,
		// button and shelf; the lists are then emptied so no reference to a destroyed object
		// remains. FunctionGot, its dots, the illumination and the background are kept.
		if(m_SelectBoxSubtractionCubeTargetGroup!=null) Destroy(m_SelectBoxSubtractionCubeTargetGroup);
		if (m_SelectBoxSubtractionCutTargetGroup != null) Destroy(m_SelectBoxSubtractionCutTargetGroup);
		if (m_SelectBoxSubtractionSelectTargetGroup != null) Destroy(m_SelectBoxSubtractionSelectTargetGroup);
		if (m_SelectBoxSubtractionNumberPanel != null) Destroy(m_SelectBoxSubtractionNumberPanel);
		if (m_SelectBoxSubtractionMachine != null) Destroy(m_SelectBoxSubtractionMachine);
		if (m_SelectBoxSubtractionShelfGroup != null) Destroy(m_SelectBoxSubtractionShelfGroup);
		m_SelectTargetIst.Clear();
		m_InitialTargetIst.Clear();
		m_MinuendTargetIst.Clear();
		m_AugendTargetIst.Clear();
		m_SumTargetIst.Clear();
		m_SelectRightIst.Clear();
		m_ErrorSelectRightIst.Clear();
		m_ShelfIst.Clear();
	}

	protected override void NewTest()
	{
		// Resets the per-test flags and the cut delay before rebuilding, so the next test starts
		// unblocked, with no error flag, and its cut moves begin at 1 s again.
		ClearALLTarget(); m_delayCutMoveTime = 0; m_IsRefurbish = false; m_duringAnimation = false; m_IsError = false;//开始的设置
		BuildSectionUI();
	}
}
