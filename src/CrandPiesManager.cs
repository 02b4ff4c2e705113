/*
 * Runs a fraction exercise of seven rounds. Each round shows a fraction or mixed number; the
 * player picks a denominator button, then how many slices of that size to take. The chosen slices
 * drop into a right-hand stack, and a left-hand stack is built from the shown value. Start loads
 * prefabs, sets fonts and background, and draws every round's numbers in advance; BuildSectionUI
 * then lays out one round. Clicks arrive through MouseActions, split by device, and set
 * m_CurrentDenominator and m_CurrentNumber. A chain of Invoke and iTween oncomplete callbacks then
 * runs through JudgeResult, which cross-multiplies, to Finish; m_duringAnimation blocks input
 * meanwhile, and NewTest tears the round down and rebuilds it.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Per-round objects are built by BuildSectionUI and either parented to the group roots or held in
/// fields that ClearALLTarget destroys. Prefabs, the goal dots under FunctionGot, the ground and
/// the background persist for the whole scene.
/// </summary>
public class CrandPiesManager : SectionManager
{
	/// <summary>
	/// Last object the pointer acted on other than the confirm button. The click handlers read its
	/// name as a number, and its parent's name to tell denominator buttons from slice pieces.
	/// </summary>
	GameObject m_buttonName;
	//选择的按钮（是在选择物）
	GameObject m_SelectClickButton;
	//用于判断是否可以恢复和按钮背景颜色是否改变的
	bool m_IsSelectButtonClick;

	/// <summary>
	/// Number of slices the player chose, parsed from the clicked piece's name, so it ranges from 1
	/// to 4 times the chosen denominator.
	/// </summary>
	int m_CurrentNumber;
	/// <summary>
	/// Denominator the player chose, parsed from the button's name. The pieces offered and the
	/// cross-multiplication in JudgeResult both use it.
	/// </summary>
	int m_CurrentDenominator;

	int m_maxResult = 10;//分数的最大值不能超过多少(整体的值)
	/// <summary>
	/// Sizes every per-round array and is the divisor of progress in Finish.
	/// </summary>
	int m_maxTest = 7;//最多生成的份数就是测试数
	int m_currentLevel;
	/// <summary>
	/// Index of the current round into the per-round arrays. Only a correct answer in Finish
	/// advances it, so redo and a wrong answer rebuild the same round.
	/// </summary>
	int m_currentTest;
	/// <summary>
	/// Result of JudgeResult, read by Finish once the floor animation ends.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// True from a decisive click until AllowClick or NewTest; MouseActions drops every event while
	/// it is set.
	/// </summary>
	bool m_duringAnimation;

	// Used in input
	bool m_IsMultiple;

	// Used in touch
	float m_targetBorderX;
	/// <summary>
	/// Width and height of a denominator button's ButtonTarget sprite, read once from the prefab in
	/// InitBackGround. Marker spacing and line-dot offsets are fractions of these.
	/// </summary>
	float m_targetBorderY;

	//通过背板大小控制字体大小，每次改动都要改动界面的大小（原型是100）
	int m_TextFontSize = 80;
	//数字间隔
	float m_TextInterval = 0.55f;
	/// <summary>
	/// Digit width scaled to the font size: 0.55 * 80 / 100 = 0.44. It is set in InitBackGround and
	/// sizes the fraction bar and the gap between integer and fraction.
	/// </summary>
	float m_CurrentTextInterval;

	//顺序存储创建的按钮数
	int[] m_SelectButtonNum;
	//遍历产生的开始个数
	int[] m_SelectButtonStartIndex;
	/// <summary>
	/// These per-round arrays are indexed by m_currentTest and are all filled by InitGameVariables
	/// before the first round.
	/// </summary>
	int[] m_DenominatorNumbers;
	int[] m_NumeratorNumbers;
	int[] m_IntegerTextNumbers;

	//目前只有关卡3需要
	int[] m_AugendNumeratorNumbers;
	int[] m_MinuendNumeratorNumbers;

	//防止分母相连
	int m_TempDenominatorNumbers;

	//本场景都用到的资源
	GameObject m_GroundPrefab;
	GameObject m_FunctionGotPrefab;
	GameObject m_TargetPackagePrefab;
	GameObject m_FloorPrefab;
	GameObject m_FractionNumberPrefab;
	GameObject m_TargetFramePrefab;
	GameObject m_SelectButtonPrefab;
	GameObject m_NumberPanelPrefab;
	GameObject m_MovePosPrefab;
	GameObject m_TextMeshPrefab;

	//创建出来的资源
	GameObject m_Ground;
	/// <summary>
	/// Holds the goal-dot children that InitPritAndAllDot repositions each round. It is under no
	/// group root, so it lives for the whole scene.
	/// </summary>
	GameObject m_FunctionGot;
	/// <summary>
	/// Scratch slot written through ref by InitTarget; it only points at the most recently built
	/// shape.
	/// </summary>
	GameObject m_Target;
	GameObject m_Floor;//最后生成的地板
	/// <summary>
	/// Left and right halves of m_Floor; ShowFloor raises each under its own stack.
	/// </summary>
	GameObject m_FloorLeft;
	GameObject m_FloorRight;
	//分数
	GameObject m_FractionNumber;

	//分数的构成
	GameObject m_FractionNumber_IntegerText;
	/// <summary>
	/// Parts of the current fraction text, looked up in InitFraction and positioned by
	/// InitFractionTextComposing.
	/// </summary>
	GameObject m_FractionNumber_Fraction;
	GameObject m_FractionNumber_Line;//Fraction中的
	GameObject m_FractionNumber_NumeratorText;
	GameObject m_FractionNumber_DenominatorText;

	GameObject m_TargetFrame;
	/// <summary>
	/// Scratch slot written through ref by InitSelectButton; the lists keep the real references.
	/// </summary>
	GameObject m_SelectButton;
	//选择按钮的侧边对象
	GameObject m_SelectButtonSide;
	GameObject m_NumberPanel;
	/// <summary>
	/// Scratch slot for the latest dot made by InitMoveDot.
	/// </summary>
	GameObject m_MovePos;

	//文本对象（加减号）
	GameObject m_SignText;

	//SelectTarget点击之前的按钮属于选择
	GameObject m_FristSelectTarget;

	//要破费的按钮
	GameObject m_SelectButtonGroup;
	//要选择的按钮
	GameObject m_SelectTargetGroup;
	//被选中的按钮(也就是打破的按钮)
	GameObject m_TargetGroup;
	//存储产生下降的点击位置，这将会在下降结束后销毁
	GameObject m_MovePosGroup;
	//分母会改变，所以也要创建一个
	GameObject m_NumberGroup;

	/// <summary>
	/// Scratch slot for the latest drop point made by InitTargetPos.
	/// </summary>
	GameObject m_TargetPos;

	//目标预置体
	List<GameObject> m_TargetTypeIst = new List<GameObject>();
	//要选择的地方
	List<GameObject> m_SelectButtonSideIst = new List<GameObject>();
	//选择按钮的容器(最大固定的)
	List<GameObject> m_SelectButtonIst = new List<GameObject>();
	//点击前的按钮关联Target
	List<GameObject> m_InitSelectButtonTargetIst = new List<GameObject>();
	//点击时创建的选择物
	List<GameObject> m_InitSelectTargetIst = new List<GameObject>();
	//创建出来的分子个数
	List<GameObject> m_TargetIst = new List<GameObject>();

	//Target下降地点
	List<GameObject> m_TargetPosIst = new List<GameObject>();

	//第一次点击时的MoveDot(整数是单独理出来)
	List<GameObject> m_FristIntegerMoveDotIst = new List<GameObject>();
	List<GameObject> m_FristDenominatorMoveDotIst = new List<GameObject>();
	List<GameObject> m_FristNumeratorMoveDotIst = new List<GameObject>();
	//第一次点击时的Target(整数是单独理出来)
	List<GameObject> m_FristIntegerTargetIst = new List<GameObject>();
	/// <summary>
	/// m_FristNumeratorTargetIst holds only the slices past integer * denominator, while
	/// m_TargetIst holds every left-stack slice. m_FristDenominatorTargetIst holds the active side
	/// markers of m_FristSelectTarget.
	/// </summary>
	List<GameObject> m_FristNumeratorTargetIst = new List<GameObject>();
	List<GameObject> m_FristDenominatorTargetIst = new List<GameObject>();

	//下落选择组件目标位置
	GameObject m_SelectButtonGoalDot;
	//选择分子的目标位置
	GameObject m_InitSelectTargetGoalDot;
	//我们选择分子的目标下降位置
	GameObject m_SelectTargetMoveGoalDot;
	//第一次产生的分母的目标放置位置(往上飞的位置)
	GameObject m_FristTargetGoalDot;
	//第一次产生的字整体的目标放置位置
	GameObject m_FristTargetTextGoalDot;
	//加法时使用的字的目标放置位置
	GameObject m_AugTargetGoalDot;
	//减法时的位置
	GameObject m_MinuTargetGoalDot;

	//线条用
	//黑色
	Color32 m_BlackInitialColor = new Color32(51, 51, 51, 255);
	//蓝色 当点击线条出现时使用
	Color32 m_LineColor = new Color32(60, 120, 210, 255);
	//黄色 当按钮选中，产生的线条颜色
	Color32 m_SelectButtonColor = new Color32(255, 220, 107, 255);
	//绿色 选择出来的线条颜色
	Color32 m_TargetColor = new Color32(91, 233, 97, 255);
	//红色 减法选择的线条颜色
	Color32 m_MinuTargetColor = new Color32(255, 107, 107, 255);
	/// <summary>
	/// Line most recently built. Every line also goes into m_listLines so ClearLine can destroy
	/// them together.
	/// </summary>
	VectorLine m_line;
	List<VectorLine> m_listLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer reused for every line: the start is at the text or target, the end at the
	/// dot.
	/// </summary>
	List<Vector2> m_linePos = new List<Vector2>()
	{
		Vector2.zero,
		Vector2.zero,
	};

	//线条是否渲染
	bool m_IsFristIntegerLine;
	bool m_IsFristDenominatorLine;
	bool m_IsFristNumeratorLine;

	//背景图片
	GameObject m_BackGroundPrefab;
	/// <summary>
	/// The scene object named Background, whose sprite ChangeBackGround replaces.
	/// </summary>
	GameObject m_BackGround;
	//背板大小
	GameObject m_BackGroundTop;

	/// <summary>
	/// Order matters: the asset bundle must be loaded before fonts and background are set, and the
	/// round data must exist before BuildSectionUI reads it for m_currentTest.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		// The round index is reset before InitGameVariables and BuildSectionUI index the per-round
		// arrays with it.
		m_currentTest = 0;
		LoadAssetBundle();
		//初始化所有字体设置
		InitAllfont();
		InitBackGround();
		InitGameVariables();

		BuildSectionUI();
	}

	void Update()
	{
		// While any of the three flags is set, the connector lines are rebuilt every frame so they
		// follow the dots that iTween is still moving; SetLine clears the previous frame's lines
		// first.
		if (!p_blocked)
		{
			// The Setline_ chain sets these flags one at a time. Because each SetLine clears every
			// line first, two flags set together would leave only the last one's lines on screen.
			if (m_IsFristIntegerLine)
			{
				// The 0.4 x offset starts each line just right of the text, where InitMoveDot
				// placed the dots.
				SetLine(m_FractionNumber.transform.Find("IntegerText").gameObject, m_FristIntegerMoveDotIst, 0.4f, 0);
			}
			if (m_IsFristDenominatorLine)
			{
				SetLine(m_FractionNumber.transform.Find("Fraction/DenominatorText").gameObject, m_FristDenominatorMoveDotIst, 0.4f, 0);
			}
			if (m_IsFristNumeratorLine)
			{
				SetLine(m_FractionNumber.transform.Find("Fraction/NumeratorText").gameObject, m_FristNumeratorMoveDotIst, 0.4f, 0);
			}
		}
	}

	void NumberPanel(int Int)
	{
	}

	//发现bug要打开对应的section文件夹
	//重载加载预制件方法
	protected override void LoadAssetBundle()
	{
		//所有Prefab和Asset的读取操作都应该写在这里，以统一管理
		//场景都用到的
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("CrandPiesManagerGround");
		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("CrandPiesManagerFunctionGot");
		m_TargetPackagePrefab = p_assetBundle.LoadAsset<GameObject>("CrandPiesManagerTargetPackage");
		m_FloorPrefab = p_assetBundle.LoadAsset<GameObject>("CrandPiesManagerFloor");
		m_FractionNumberPrefab = p_assetBundle.LoadAsset<GameObject>("CrandPiesManagerFractionNumber");
		m_TargetFramePrefab = p_assetBundle.LoadAsset<GameObject>("CrandPiesManagerTargetFrame");
		m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("CrandPiesManagerSelectButton");
		m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("CrandPiesManagerNumberPanel");
		m_MovePosPrefab = p_assetBundle.LoadAsset<GameObject>("CrandPiesManagerMovePos");
		m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("CrandPiesManagerTextMesh");
		//背景
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_021705");
	}

	//初始化所有字体的大小
	void InitAllfont()
	{
		//文字
		m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		// These writes go to the prefabs, so every TextMesh instantiated later, including each
		// round's fraction, inherits this font, material and size. This must run before those
		// prefabs are instantiated.
		m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_TextMeshPrefab.GetComponent<TextMesh>().fontSize = m_TextFontSize;

		//整数
		m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
		//分子
		m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
		//分母
		m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
	}


	//给地板背景图更换贴图
	void ChangeBackGround(GameObject BG)
	{
		// This method and InitBackGround both use 6 as the distance from the origin to the edges
		// where the top strip and the ground are pinned.
		float WInPix = 6;
		// Requires a scene object named Background with a SpriteRenderer; only its sprite and
		// sorting order change.
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

		// The Top child is optional. When it is present, a separate BackgroundTop object is built
		// under the background.
		if (BG.transform.Find("Top") != null)
		{
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Aligns the top strip so its upper edge sits WInPix above the background centre;
			// sorting order 90 keeps it above the game objects.
			m_BackGroundTop.transform.localPosition = new Vector3(0, WInPix - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	//初始化背景
	void InitBackGround()
	{
		float WInPix = 6;
		ChangeBackGround(m_BackGroundPrefab);
		//通过背板控制字体大小
		m_CurrentTextInterval = 0.55f * m_TextFontSize / 100f;
		//先初始化预制件数量承载容器
		foreach (Transform obj in m_TargetPackagePrefab.transform)
		{
			// Package children are added in hierarchy order, so the index InitTarget uses is the
			// denominator, and index 1 serves the whole parts. The list is never cleared, so this
			// method must run only once.
			m_TargetTypeIst.Add(obj.gameObject);
		}
		//绿色地板把控制高度，位置最左端，宽随便（做得目测比较舒服，略长于屏幕）
		m_Ground = Instantiate(m_GroundPrefab);
		m_Ground.name = "GreenGround";
		m_Ground.transform.localScale = new Vector3(1, 1, 1);
		// Places the ground so its bottom edge sits at y = -WInPix, whatever the sprite height.
		m_Ground.transform.position = new Vector3(0, -WInPix + m_Ground.GetComponent<Renderer>().bounds.extents.y, 0);
		//创建触屏方块
		m_FunctionGot = Instantiate(m_FunctionGotPrefab);
		m_FunctionGot.name = "FunctionGot";
		// FunctionGot sits at the origin, so the goal dots set by world position below are not
		// shifted by their parent.
		m_FunctionGot.transform.position = Vector3.zero;
		//获取目标小方块的偏移数据
		m_targetBorderX = m_SelectButtonPrefab.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().bounds.size.x;
		m_targetBorderY = m_SelectButtonPrefab.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().bounds.size.y;
	}

	/// <summary>
	/// Builds all seven rounds up front. Unity's integer Random.Range excludes its upper bound, so
	/// the ranges below are inclusive of the first argument only.
	/// </summary>
	protected override void InitGameVariables()
	{
		//每关的分母
		m_currentLevel = GameController.Instance.currentLevel;

		//每关几个选择按钮
		m_SelectButtonNum = new int[m_maxTest];
		//从哪个值遍历到几个数
		m_SelectButtonStartIndex = new int[m_maxTest];
		//从该遍历到当前值,每关的分母
		m_DenominatorNumbers = new int[m_maxTest];
		//每一关的选择数
		m_NumeratorNumbers = new int[m_maxTest];
		//每一关的整数文本
		m_IntegerTextNumbers = new int[m_maxTest];

		//判断是否要进while循环
		bool a = false;

		for (int i = 0; i < m_maxTest; i++)
		{
			// Level 0 offers four denominator buttons starting at 2, so the denominators shown are
			// 2, 3, 4 and 5.
			if (m_currentLevel == 0)
			{
				//2、3、4、5 (遍历 4位 从2开始)
				m_SelectButtonNum[i] = 4;
				m_SelectButtonStartIndex[i] = 2;
			}
			else
			{
				Debug.LogError("超出当前游戏设定挂卡");
			}

			//while让第一张和第二张牌不相同
			a = true;
			// Rerolls until this round's denominator differs from the previous round's; round 0 is
			// accepted as drawn. With four candidates the loop ends quickly.
			while (a)
			{
				//随机生成范围内的的分母
				m_TempDenominatorNumbers = Random.Range(m_SelectButtonStartIndex[i], m_SelectButtonStartIndex[i] + m_SelectButtonNum[i]);
				//因为Unity的随机数函数是左闭又开区间的
				//第一个自然数不在这条件下进while
				if (i == 0)
				{
					m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
					a = false;
				}
				//随机生成数不与上一个相等
				else if (m_TempDenominatorNumbers != m_DenominatorNumbers[i - 1])
				{
					m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
					a = false;
				}
			}

			// Levels 0 and 2 draw a proper numerator from 1 to d-1, e.g. d = 4 gives 1, 2 or 3, so
			// the fraction never shows 0 or a whole.
			if (m_currentLevel == 0 || m_currentLevel == 2)
			{
				//生成要选的分子个数
				//1为最小值，避免0生成
				//在分母范围内选几
				m_NumeratorNumbers[i] = Random.Range(1, m_DenominatorNumbers[i]);
			}
			//超过分母1~4倍
			else if (m_currentLevel == 1)
			{
				// Level 1 draws from d+1 to 4d-1, e.g. d = 3 gives 4..11, an improper fraction
				// greater than one.
				m_NumeratorNumbers[i] = Random.Range(m_DenominatorNumbers[i] + 1, m_DenominatorNumbers[i] * 4);
			}

			//产生整数是偏置文本
			if (m_currentLevel == 2)
			{
				//生成整数
				//1到3部分
				m_IntegerTextNumbers[i] = Random.Range(1, 4);
			}
			else
			{
				//其他关卡无整数
				m_IntegerTextNumbers[i] = 0;
			}
		}
	}

	/// <summary>
	/// FunctionGot survives ClearALLTarget, so its child dots are looked up once in round 0 and
	/// only repositioned in later rounds.
	/// </summary>
	void InitPritAndAllDot()
	{
		//选择点击的
		if (m_currentTest == 0)
		{
			m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
			m_InitSelectTargetGoalDot = m_FunctionGot.transform.Find("InitSelectTargetGoalDot").gameObject;
			m_SelectTargetMoveGoalDot = m_FunctionGot.transform.Find("SelectTargetMoveGoalDot").gameObject;
			m_FristTargetGoalDot = m_FunctionGot.transform.Find("FristTargetGoalDot").gameObject;
			m_AugTargetGoalDot = m_FunctionGot.transform.Find("AugTargetGoalDot").gameObject;
			m_MinuTargetGoalDot = m_FunctionGot.transform.Find("MinuTargetGoalDot").gameObject;
			m_FristTargetTextGoalDot = m_FunctionGot.transform.Find("FristTargetTextGoalDot").gameObject;
		}

		//选择按钮组位置
		m_SelectButtonGoalDot.transform.position = Vector3.zero;
		//分子时候的位置
		m_InitSelectTargetGoalDot.transform.position = new Vector3(0, -0.5f, 0);
		//选择分子时候的位置
		m_SelectTargetMoveGoalDot.transform.position = new Vector3(4, m_Ground.GetComponent<Renderer>().bounds.max.y, 0);
		//高度取地板高
		m_FristTargetGoalDot.transform.position = new Vector3(-4, m_Ground.GetComponent<Renderer>().bounds.max.y, 0);
		//第一次分数的位置
		m_FristTargetTextGoalDot.transform.position = new Vector3(-4, -3, 0);
	}

	//场景独有
	protected override void BuildSectionUI()
	{
		// Order matters here. The goal dots must be placed before anything positioned from them,
		// and the groups must exist before buttons and the fraction are parented to them.
		InitPlayer();
		InitPritAndAllDot();

		//组
		InitGroup();
		//创建选择的按钮
		InitAllSelectButton();
		//初始化整数，分数
		InitFraction(ref m_FractionNumber, m_NumberGroup, m_FristTargetTextGoalDot.transform.position, m_DenominatorNumbers[m_currentTest], m_NumeratorNumbers[m_currentTest], m_IntegerTextNumbers[m_currentTest]);

		//目标的范围限制框框
		InitTargetFrame();

		//初始化地板
		InitFloor();
	}

	//为了更自己的需求要修改具体的参数
	void InitPlayer()
	{
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1.0f, 2.0f);
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		// Hidden until Finish places it on the left floor and shows it.
		p_player.gameObject.SetActive(false);
		//常规的玩家层级
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
	}

	//初始化组对象
	void InitGroup()
	{
		// Each round's objects go under one of these five roots or into a field ClearALLTarget
		// destroys, so destroying the roots tears the round down.
		m_SelectButtonGroup = new GameObject("SelectButtonGroup");
		m_SelectButtonGroup.transform.position = Vector3.zero;

		m_SelectTargetGroup = new GameObject("SelectTargetGroup");
		m_SelectTargetGroup.transform.position = Vector3.zero;

		m_TargetGroup = new GameObject("TargetGroup");
		m_TargetGroup.transform.position = Vector3.zero;

		m_MovePosGroup = new GameObject("MovePosGroup");
		m_MovePosGroup.transform.position = Vector3.zero;

		m_NumberGroup = new GameObject("NumberGroup");
		m_NumberGroup.transform.position = Vector3.zero;
	}

	//创建整体按钮
	void InitAllSelectButton()
	{
		// Creates one button per candidate denominator, named with its value so the click handler
		// can read it back with int.Parse.
		for (int i = 0; i < m_SelectButtonNum[m_currentTest]; i++)
		{
			//给创建的选择按钮取名，固定的
			InitSelectButton(ref m_SelectButton, m_SelectButtonStartIndex[m_currentTest] + i, m_SelectButtonGoalDot.transform.position);
			//给每个物体起对应数名（分母或分子）
			m_SelectButton.name = (m_SelectButtonStartIndex[m_currentTest] + i).ToString();
			// All buttons start on the SelectButtonGoalDot. CentreArrangeTarget then spreads them
			// 2 units apart about that point.
			m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
			//给它添加脚本（用于点击）
			m_SelectButton.AddComponent<OnMouseAction>();

			//放入整体列表，用于之后arrange
			m_SelectButtonIst.Add(m_SelectButton);
		}
		//直接居中横排
		CentreArrangeTarget(m_SelectButtonIst, 2, false, ArrangeType.CentreArrangeHorizontal);
	}

	//给创建出的选择按钮取名
	//第一个是什么，第二个是几份，第三个是位置
	void InitSelectButton(ref GameObject Obj, int Denominator, Vector3 Pos)
	{
		// The side list is reused for every button, so it is cleared here; the MarkSide child must
		// have at least Denominator children.
		m_SelectButtonSideIst.Clear();
		Obj = Instantiate(m_SelectButtonPrefab);
		//按钮位置
		Obj.transform.position = Pos;
		// MarkSide's children are the side markers. Only the first Denominator are switched on;
		// the rest keep their prefab state.
		m_SelectButtonSide = Obj.transform.Find("MarkSide").gameObject;
		//偏移下MarkSide的y轴
		//m_targetBorderX在初始化时已经获取。
		m_SelectButtonSide.transform.localPosition = new Vector3(0, -m_targetBorderX / 2, 0);
		// Markers are spaced the button height divided by the denominator. For example, a height
		// of 1 with d = 4 puts them 0.25 apart, going up from the first.
		for (int i = 0; i < Denominator; i++)
		{
			//分母是选择的地方的侧边的个数
			m_SelectButtonSide.transform.GetChild(i).gameObject.SetActive(true);
			//存储侧边小方格对象，用于之后选择那些Target框的排列
			m_SelectButtonSideIst.Add(m_SelectButtonSide.transform.GetChild(i).gameObject);
		}
		//给每个对象设置排列竖排
		//它间隔是每份高度除以份数
		ArrangeFixedNumberTarget(m_SelectButtonSideIst, m_targetBorderX, m_targetBorderY / Denominator, ArrangeType.OneRowRandomNumVertical, Denominator);
	}

	//选择点击后的目标
	void InitSelectTarget(int Denominator)
	{
		// Shifts the first column left so each row of d buttons is centred at 1.5 spacing, e.g. d
		// = 4 starts at x - 2.25 and ends at x + 2.25.
		Vector3 vector3 = new Vector3(m_InitSelectTargetGoalDot.transform.position.x - (Denominator - 1) / 2.0f * 1.5f, m_InitSelectTargetGoalDot.transform.position.y, 0);

		// Offers 4d clickable pieces, named 1..4d, so the chosen name is the number of pieces the
		// child counts.
		for (int i = 0; i < Denominator * 4; i++)
		{
			// Each piece reuses the denominator button prefab, so it carries markers for
			// Denominator parts, plus one slice shape under CurrentTarget.
			InitSelectButton(ref m_SelectButton, Denominator, vector3);
			// Naming from 1 makes a piece's name equal the count of pieces up to and including it.
			// The click handlers use that count to highlight and take the first n.
			m_SelectButton.name = (i + 1).ToString();
			m_SelectButton.transform.parent = m_SelectTargetGroup.transform;

			//由于点击后的目标缩小了1.5倍，所以碰撞器我们也缩小1.5
			//以防具体选择误差
			m_SelectButton.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
			//有点不精准，偏移
			m_SelectButton.GetComponent<BoxCollider2D>().offset = new Vector2(0.12f, 0.12f);
			m_SelectButton.AddComponent<OnMouseAction>();

			//创建关联Target
			//侧边分隔器存储的父对象
			InitTarget(ref m_Target, m_SelectButton.transform.Find("CurrentTarget").gameObject, Denominator);
			// The slice gets the same offset as MarkSide, so it lines up with the markers on its
			// piece.
			m_Target.transform.localPosition = new Vector3(0, -m_targetBorderX / 2, 0);
			m_Target.name = "Target";

			//因为之后要倒立啥的，所以要重新记录下生成那些目标选择列
			m_InitSelectButtonTargetIst.Add(m_SelectButton);
		}

		//以分母的方式进行行排列
		ArrangeTarget(m_InitSelectButtonTargetIst, 1.5f, 1.5f, ArrangeType.MoreRowFixedNumHorizontal, m_InitSelectButtonTargetIst.Count, Denominator);
	}

	//第二个参数是父对象
	//分子，当前的分母是几
	void InitTarget(ref GameObject Obj, GameObject Panent, int Denominator)
	{
		// Picks the shape whose slice count equals Denominator; the index must exist in the
		// package.
		Obj = Instantiate(m_TargetTypeIst[Denominator]);
		// Every copy goes through InitTargetSide, so the Top or Buttom child sits at a known local
		// position before the slice is stacked.
		InitTargetSide(Obj);
		Obj.transform.parent = Panent.transform;
	}
	//设置侧边，圆的是1，其余是0
	void InitTargetSide(GameObject Obj)
	{
		//圆
		if (Obj.transform.Find("Top"))
		{
			Obj.transform.Find("Top").transform.localPosition = new Vector3(0, 1, 0);

		}
		//除了圆的其余形状
		if (Obj.transform.Find("Buttom"))
		{
			Obj.transform.Find("Buttom").transform.localPosition = new Vector3(0, 0, 0);
		}
	}


	//显示分数，并设置背景
	void InitFraction(ref GameObject Obj, GameObject Panent, Vector3 Pos, int Denominator, int Numerator, int Integer)
	{
		Obj = Instantiate(m_FractionNumberPrefab);
		Obj.name = "FractionText";
		Obj.transform.parent = Panent.transform;
		Obj.transform.localPosition = Pos;

		m_FractionNumber_IntegerText = Obj.transform.Find("IntegerText").gameObject;
		m_FractionNumber_Fraction = Obj.transform.Find("Fraction").gameObject;
		m_FractionNumber_Line = m_FractionNumber_Fraction.transform.Find("Line").gameObject;
		m_FractionNumber_NumeratorText = m_FractionNumber_Fraction.transform.Find("NumeratorText").gameObject;
		m_FractionNumber_DenominatorText = m_FractionNumber_Fraction.transform.Find("DenominatorText").gameObject;

		if (Integer > 0)
		{
			m_FractionNumber_IntegerText.GetComponent<TextMesh>().text = Integer.ToString();
		}
		//为零的时候
		else
		{
			// Without a whole part the text is emptied, and InitFractionTextComposing then takes
			// its branch that centres the fraction alone.
			m_FractionNumber_IntegerText.GetComponent<TextMesh>().text = null;
		}
		if (Numerator > 0)
		{
			// The numerator is blanked only when zero. The denominator below is always written.
			m_FractionNumber_NumeratorText.GetComponent<TextMesh>().text = Numerator.ToString();
		}
		else
		{
			m_FractionNumber_NumeratorText.GetComponent<TextMesh>().text = null;
		}
		m_FractionNumber_DenominatorText.GetComponent<TextMesh>().text = Denominator.ToString();


		InitFractionTextComposing(Denominator, Numerator, Integer);
	}
	//初始化文字组成
	void InitFractionTextComposing(int Denominator, int Numerator, int Integer)
	{
		//控制式子内容的方格
		int TextComposingOffsetNum = 0;
		// A quarter of the digit width, 0.11 at font size 80. A one-digit integer with a one-digit
		// fraction gives a count of 2, putting the integer at -0.22 and the fraction at +0.22.
		float BackGroundOffset = (m_CurrentTextInterval / 2) / 2;

		//有整数
		if (Integer > 0)
		{
			//十位数增加方格数
			if (Integer > 9)
			{
				// A two-digit whole part takes two slots and a one-digit one takes one. The
				// fraction adds one or two more, and the total spreads the two parts symmetrically
				// about the centre.
				TextComposingOffsetNum = 2;
			}
			//个位
			else
			{
				TextComposingOffsetNum = 1;
			}
			//有两位
			if (Denominator > 9 || Numerator > 9)
			{
				// Two-digit parts take two slots and a bar twice as long. The bar is one digit
				// width times 10: 4.4 at size 80, or 8.8 doubled.
				TextComposingOffsetNum += 2;
				//设置背景
				m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 2 * 10, 1, 1);
			}
			else
			{
				TextComposingOffsetNum++;
				//设置背景
				m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 10, 1, 1);
			}
			// Numerator and denominator sit half a font unit above and below the bar, 0.4 at size
			// 80.
			m_FractionNumber_NumeratorText.transform.localPosition = new Vector3(0, m_TextFontSize / 100f / 2, 0);
			m_FractionNumber_DenominatorText.transform.localPosition = new Vector3(0, -m_TextFontSize / 100f / 2, 0);
			//整数的横向分量
			m_FractionNumber_IntegerText.transform.localPosition = new Vector3(-BackGroundOffset * TextComposingOffsetNum, 0, 0);
			//分数内容的横向分量
			m_FractionNumber_Fraction.transform.localPosition = new Vector3(BackGroundOffset * TextComposingOffsetNum, 0, 0);
		}
		//没有整数
		else
		{
			//分子分母是否有两位
			if (Denominator > 9 || Numerator > 9)
			{
				m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 2 * 10, 1, 1);
			}
			else
			{
				m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 10, 1, 1);
			}
			m_FractionNumber_NumeratorText.transform.localPosition = new Vector3(0, m_TextFontSize / 100f / 2, 0);
			m_FractionNumber_DenominatorText.transform.localPosition = new Vector3(0, -m_TextFontSize / 100f / 2, 0);
			//达到居中效果
			m_FractionNumber_Fraction.transform.localPosition = Vector3.zero;
		}
	}

	//初始化目标框框
	void InitTargetFrame()
	{
		// Marks the right drop stack. HideUnnecessarySelectTarget tints it yellow and TextEndMove
		// hides it.
		m_TargetFrame = Instantiate(m_TargetFramePrefab);
		m_TargetFrame.name = "TargetFrame";
		m_TargetFrame.transform.position = m_SelectTargetMoveGoalDot.transform.position;
	}

	//初始化加减号面板
	void InitNumberPanel()
	{
		m_NumberPanel = Instantiate(m_NumberPanelPrefab);
		m_NumberPanel.name = "NumberPanel";
		// Placed one unit above the right drop point.
		m_NumberPanel.transform.position = new Vector3(m_SelectTargetMoveGoalDot.transform.position.x, m_SelectTargetMoveGoalDot.transform.position.y + 1, 0);
	}

	//初始化地板
	void InitFloor()
	{
		// Built hidden each round. ShowFloor moves its Left and Right halves to the two stacks'
		// bases and raises them.
		m_Floor = Instantiate(m_FloorPrefab);
		m_Floor.name = "Floor";
		m_Floor.transform.position = Vector3.zero;
		m_FloorLeft = m_Floor.transform.Find("Left").gameObject;
		m_FloorRight = m_Floor.transform.Find("Right").gameObject;
		//一开始隐藏
		m_Floor.SetActive(false);
	}

	//生成加减号，用于区分加减方式（附带位置，文字）
	void InitSignText(ref GameObject TextTarget, Vector3 TextPos, string TextNum)
	{
		// Parented to NumberGroup, so it is destroyed with the rest of the round's text.
		TextTarget = Instantiate(m_TextMeshPrefab);
		TextTarget.name = "TextTarget";
		TextTarget.transform.parent = m_NumberGroup.transform;
		TextTarget.transform.position = TextPos;
		TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
	}

	//产生TargetPos，防止设置搜集困难
	void InitTargetPos(List<GameObject> Ist, int Numbers, float SizeY, Vector3 Pos)
	{
		// Creates Numbers drop points at Pos and stacks them upward SizeY apart. For example, 3
		// points with a slice height of 0.5 sit at y, y + 0.5 and y + 1. MoveTargetList sends
		// slice i to point i.
		for (int i = 0; i < Numbers; i++)
		{
			m_TargetPos = Instantiate(m_MovePosPrefab);
			m_TargetPos.name = "TargetPos";
			m_TargetPos.transform.parent = m_MovePosGroup.transform;
			m_TargetPos.transform.position = Pos;
			Ist.Add(m_TargetPos);
		}

		//竖排摆放
		ArrangeTarget(Ist, 0, SizeY, ArrangeType.OneRowRandomNumVertical);
	}

	//创建出的对象Dot
	void InitMoveDot(List<GameObject> Ist, int Number, Vector3 Pos)
	{
		// All dots start on the same point next to the text. MoveLineDotList later spreads them to
		// their targets while Update draws lines to them.
		for (int i = 0; i < Number; i++)
		{
			m_MovePos = Instantiate(m_MovePosPrefab);
			m_MovePos.name = "MoveDot";
			//MovePosGroup不能给GameObject对象进行隐式转换,只能给Transform对象转换
			m_MovePos.transform.parent = m_MovePosGroup.transform;
			m_MovePos.transform.position = Pos;
			Ist.Add(m_MovePos);
		}
	}

	//通过FixedNum控制排列的个数
	void ArrangeFixedNumberTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int FixedNum)
	{
		//判断该列表中是否有数
		if (Ist.Count > 0) {
			// Chains each item from the previous one, so item 0 stays put and item i ends i steps
			// away. FixedNum must not exceed the list length, and an empty list is passed over
			// without a log here.
			switch (arrangeType) {
			case ArrangeType.OneRowRandomNumHorizontal:				
				for (int i = 1; i < FixedNum; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:				
				for (int i = 1; i < FixedNum; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
				}
				break;
			default:
				break;
			}
		}
	}

	//ObjdistanceX为间隔距离，GroupObjdistanceX为组间额外距离，用于区分整体位置
	//除去第一个后用取余数判断是否需要下一组，让不是第一个的对象索引为几组中的第一个对象（其余组设置为位置要大，这样能区分出不同的组）
	void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
	{
		if (Ist.Count > 0) {
			// Item 0 stays where it is; each later item is placed relative to the one before it.
			for (int i = 1; i < Ist.Count; i++) {				
				// Adds the extra gap before each index that is a multiple of SeveralGroup, except
				// index 1; with 2 per group the extra gap falls before 2, 4, 6.
				if (i == i / SeveralGroup * SeveralGroup && i > 1) {
					Ist [i].transform.position = Ist [i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3 (1, 0, 0);
				} else {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
				}
			}
		}
		else{
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	//多排排列，每组Num个
	void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
	{
		if (Ist.Count > 0) {
			switch (arrangeType) {
			case ArrangeType.MoreRowFixedNumVertical:
				// Columns of Num going up, each new column one step right of the previous one. The
				// pass count is Count / Num rounded up, e.g. 9 items with Num 4 give 3.
				for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++) {
					//防止第一行0处理
					if (i * Num != 0) {
						Ist [i * Num].transform.position = Ist [i * Num - Num].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
					}

					for (int p = 1 + i * Num; p < Ist.Count; p++) {
						Ist [p].transform.position = Ist [p - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
					}
				}
				break;
			case ArrangeType.MoreRowFixedNumHorizontal:
				{
					// Each pass re-chains every item after its row start, and later passes
					// overwrite the rows above. What remains is a grid of Num per row, with rows
					// stacked upward. For example, 8 pieces with Num 4 and 1.5 spacing put items 0
					// to 3 at x, x + 1.5, x + 3 and x + 4.5, and items 4 to 7 the same 1.5 higher.
					for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++) {
						//防止第一行0处理
						if (i * Num != 0) {
							Ist [i * Num].transform.position = Ist [i * Num - Num].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
						}

						for (int p = 1 + i * Num; p < Ist.Count; p++) {
							Ist [p].transform.position = Ist [p - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
						}
					}
				}
				break;
			}
		}
		else{
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	//单排排列
	void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
	{
		if (Ist.Count > 0) {
			switch (arrangeType) {
			case ArrangeType.OneRowRandomNumHorizontal:		
				// Item 0 keeps its position. A zero distance on the unused axis gives a plain row
				// or column, as InitTargetPos and InitFristTarget use.
				for (int i = 1; i < Ist.Count; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:				
				for (int i = 1; i < Ist.Count; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
				}
				break;
			default:
				break;
			}
		}
		else{
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}


	//中心点排列
	void CentreArrangeTarget(List <GameObject >Ist ,float Objdistance,bool IsTween ,ArrangeType arrangeType)
	{
		// Offsets are added to each item's current coordinate, so the items are expected to share
		// a start point at the centre. With 4 items, spacing 2 and x = 0, the even branch gives
		// -3, -1, 1 and 3. With 3 items the middle one stays and the others go to -2 and 2.
		if (Ist.Count > 0) {
			switch (arrangeType) {
			case ArrangeType.CentreArrangeHorizontal:
				//只有一个的话就直接默认，无需摆放
				if (Ist.Count == 1) {
					return;
				}
				// For an even count the two middle items sit half a step either side of the
				// centre, each further item one step out.
				if (Ist.Count % 2 == 0)//偶数
					{
					float Offset = Objdistance / 2f;//是把物体的宽度考虑进去
					
					//左边，从中心开始遍历
					for (int i = (Ist.Count / 2 - 1); i >= 0; i--) {//注意边界条件
						if (i == (Ist.Count / 2 - 1)) {
							if (IsTween) {//是否补间移动
								iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("x", Ist [Ist.Count / 2 - 1].transform.position.x - Offset, "time", 1.0f, "easeType",iTween.EaseType.linear));
							} else {
								// The non-tween path writes world coordinates into localPosition.
								// This matches only while the parent sits at the origin, as the
								// group roots here do.
								Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x - Offset, Ist [Ist.Count / 2 - 1].transform.position.y, Ist [Ist.Count / 2 - 1].transform.position.z);
							}

							Offset += Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x - Offset, "easeType", iTween.EaseType.linear, "time", 1.0f));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - Offset, Ist [i].transform.position.y, Ist [i].transform.position.z);
							}

							Offset += Objdistance;
						}

					}
					//右边，从中心开始遍历
					float Offset1 = Objdistance / 2f;
					for (int i = Ist.Count / 2; i < Ist.Count; i++) {//注意边界条件
						if (i == (Ist.Count / 2)) {
							if (IsTween) {
								iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("x", Ist [Ist.Count / 2].transform.position.x + Offset1, "easeType", iTween.EaseType.linear, "time", 1.0f));
							} else {
								Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x + Offset1, Ist [Ist.Count / 2].transform.position.y, Ist [Ist.Count / 2].transform.position.z);
							}

							Offset1 += Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x + Offset1, "easeType", iTween.EaseType.linear, "time", 1.0f));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + Offset1, Ist [i].transform.position.y, Ist [i].transform.position.z);
							}

							Offset1 += Objdistance;
						}
					}

					}
				//奇数
				else {
					//从中间开始左右偏移一个度量大小
					float Offset = Objdistance;
					for (int i = (Ist.Count / 2 - 1); i >= 0; i--) {
						if (IsTween) {
							iTween.MoveTo (Ist [i], iTween.Hash ("x", base.transform.position.x - Offset, "easeType", iTween.EaseType.linear, "time", 1.0f));
						} else {
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - Offset, Ist [i].transform.position.y, Ist [i].transform.position.z);
						}

						Offset += Objdistance;
					}
					float Offset1 = Objdistance;
					for (int i = (Ist.Count / 2 + 1); i < Ist.Count; i++) {
						if (IsTween) {
							iTween.MoveTo (Ist [i], iTween.Hash ("x", base.transform.position.x + Offset1, "easeType", iTween.EaseType.linear, "time", 1.0f));
						} else {
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + Offset1, Ist [i].transform.position.y, Ist [i].transform.position.z);
						}

						Offset1 += Objdistance;
					
						}

					}
				break;
			// Same scheme as the horizontal case, applied to y.
			case ArrangeType.CentreArrangeVertical :
				//只有一个的话就直接默认，无需摆放
				if (Ist.Count == 1) {
					return;
				}
				if (Ist.Count % 2 == 0)//偶数
				{
					float Offset = Objdistance / 2f;//是把物体的宽度考虑进去

					//下边，从中心开始遍历
					for (int i = (Ist.Count / 2 - 1); i >= 0; i--) {//注意边界条件
						if (i == (Ist.Count / 2 - 1)) {
							if (IsTween) {//是否补间移动
								iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("y", Ist [Ist.Count / 2 - 1].transform.position.y - Offset, "time", 1.0f, "easeType",iTween.EaseType.linear));
							} else {
								Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x, Ist [Ist.Count / 2 - 1].transform.position.y - Offset, Ist [Ist.Count / 2 - 1].transform.position.z);
							}

							Offset += Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ( "y", Ist [i].transform.position.y - Offset, "easeType", iTween.EaseType.linear, "time", 1.0f));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - Offset, Ist [i].transform.position.z);
							}

							Offset += Objdistance;
						}

					}
					//上边，从中心开始遍历
					float Offset1 = Objdistance / 2f;
					for (int i = Ist.Count / 2; i < Ist.Count; i++) {//注意边界条件
						if (i == (Ist.Count / 2)) {
							if (IsTween) {
								iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("y", Ist [Ist.Count / 2].transform.position.y + Offset1, "easeType", iTween.EaseType.linear, "time", 1.0f));
							} else {
								Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x, Ist [Ist.Count / 2].transform.position.y + Offset1, Ist [Ist.Count / 2].transform.position.z);
							}

							Offset1 += Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y + Offset1, "easeType", iTween.EaseType.linear, "time", 1.0f));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + Offset1, Ist [i].transform.position.z);
							}

							Offset1 += Objdistance;
						}
					}

				}
				//奇数
				else {
					//从中间开始上下偏移一个度量大小
					float Offset = Objdistance;
					for (int i = (Ist.Count / 2 - 1); i >= 0; i--) {
						if (IsTween) {
							iTween.MoveTo (Ist [i], iTween.Hash ("y", base.transform.position.y - Offset, "easeType", iTween.EaseType.linear, "time", 1.0f));
						} else {
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - Offset, Ist [i].transform.position.z);
						}

						Offset += Objdistance;
					}
					float Offset1 = Objdistance;
					for (int i = (Ist.Count / 2 + 1); i < Ist.Count; i++) {
						if (IsTween) {
							iTween.MoveTo (Ist [i], iTween.Hash ("y", base.transform.position.y + Offset1, "easeType", iTween.EaseType.linear, "time", 1.0f));
						} else {
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + Offset1, Ist [i].transform.position.z);
						}

						Offset1 += Objdistance;
					}
				}
				break;
			}
		}
		else{
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	//设置线条
	void SetLine(GameObject obj, List<GameObject> objList,float excursionObjX,float excursionObjY)
	{
		// Clears the previous lines first, so only one set is on screen; one line is drawn from
		// the text to each dot.
		ClearLine();
		//修改位置设置来改变，设置具体坐标就行了
		for (int i = 0; i < objList.Count; i++) {
			m_linePos [0] = new Vector2 (obj.transform.position.x + excursionObjX, obj.transform.position.y + excursionObjY);
			m_linePos [1] = new Vector2 (objList [i].transform.position.x, objList [i].transform.position.y);
			// Each VectorLine is a separate two-point discrete segment, 0.05 wide and drawn
			// through this manager's transform.
			m_line = new VectorLine ("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
			m_line.drawTransform = base.transform;
			m_line.color = m_LineColor;
			m_line.Draw();
			//需要清除的线条项
			m_listLines.Add (m_line);
		}
		//线条
		//必须显示
		if (GameObject.Find ("VectorCanvas")) {
			// VectorCanvas is switched to world space with sorting order 10, so the lines draw
			// over sprites below order 10 and under the player at 20.
			GameObject V = GameObject.Find ("VectorCanvas");
			V.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			V.GetComponent<Canvas> ().sortingLayerName = "Default";
			V.GetComponent<Canvas> ().sortingOrder = 10;
			//只需要Canvas在物体上面就可以了
		}
	}

	//设置线条
	//传入target列表
	void SetLine(List<GameObject> targetList, List<GameObject> objList, float excursionObjX, float excursionObjY, float excursionListX, float excursionListY)
	{
		ClearLine();
		//修改位置设置来改变，设置具体坐标就行了
		for (int i = 0; i < objList.Count; i++) {
			// Pairs targetList[i] with objList[i], so targetList must hold at least as many items
			// as objList. Each end takes its own offset.
			m_linePos [0] = new Vector2 (targetList[i].transform.position.x + excursionObjX, targetList[i].transform.position.y + excursionObjY);
			m_linePos [1] = new Vector2 (objList [i].transform.position.x+excursionListX , objList [i].transform.position.y+excursionListY);
			m_line = new VectorLine ("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
			m_line.drawTransform = base.transform;
			m_line.color = m_LineColor;
			m_line.Draw();
			//需要清除的线条项
			m_listLines.Add (m_line);
		}
		//线条
		//必须显示
		if (GameObject.Find ("VectorCanvas")) {
			GameObject V = GameObject.Find ("VectorCanvas");
			V.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			V.GetComponent<Canvas> ().sortingLayerName = "Default";
			V.GetComponent<Canvas> ().sortingOrder = 10;
			//只需要Canvas在物体上面就可以了
		}
	}

	//清除缓存线条
	void ClearLine()
	{
		for(int i =0;i<m_listLines.Count;i++)
		{
			VectorLine.Destroy(m_listLines);
		}
		m_listLines.Clear();
	}

	//撤回现在操作
	void RedoCurrentTest()
	{
		// Redo is ignored mid-animation, because pending Invoke and iTween callbacks would act on
		// objects NewTest destroys.
		if (!m_duringAnimation)
		{
			// Hides the confirm button and clears the result before NewTest rebuilds the same
			// round.
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}

	//平板上的点击处理，用于动画流程
	void iOSMouseActions(GameObject sender, string eventString)
	{
		switch (eventString)
		{
			//悬停 物体时，显示纯色
			case "enter":
				// On tablet, hovering a piece only previews the choice: all pieces turn white, the
				// first n turn yellow, and the confirm button appears. The pick takes effect on
				// confirm.
				if (m_buttonName.transform.parent.name == "SelectTargetGroup")
				{
					
					for (int j = 0; j < m_InitSelectButtonTargetIst.Count; j++)
					{
						//操作时用的目标，设置为白色
						m_InitSelectButtonTargetIst[j].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = Color.white;
					}
					//当悬停值等于几，那么相应时的列表就会操作且改变颜色
					m_CurrentNumber = int.Parse(m_buttonName.name);
					for (int i = 0; i < m_CurrentNumber; i++)
					{
						m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
					}
					ChangeiOSConfirmButton(true);

				}
				break;

			//当移出，不选情况下，返回原来颜色
			case "exit":
				// Leaving a denominator button clears the press flag, so a drag that slides off
				// does not select on release. It also resets every button's rim, backing and
				// markers.
				if (m_buttonName.transform.parent.name == "SelectButtonGroup")
				{
					m_IsSelectButtonClick = false;

					for (int j = 0; j < m_SelectButtonIst.Count; j++)
					{
						//除去黄色光圈
						m_SelectButtonIst[j].transform.Find("Rim").gameObject.SetActive(false);
						//移出渲染后面的背板颜色
						m_SelectButtonIst[j].transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = Color.white;
						//去除侧边变色
						for (int j1 = 0; j1 < m_SelectButtonIst[j].transform.Find("MarkSide").childCount; j1++)
						{
							if (m_SelectButtonIst[j].transform.Find("MarkSide").GetChild(j1).gameObject.activeSelf)
								m_SelectButtonIst[j].transform.Find("MarkSide").GetChild(j1).GetComponent<SpriteRenderer>().color = Color.black;
						}
					}
				}
				break;

			case "down":
				// On tablet a press only highlights the denominator button; the choice is made on
				// up.
				if (m_buttonName.transform.parent.name == "SelectButtonGroup")
				{
					m_IsSelectButtonClick = true;
					//显示黄色光圈
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					//渲染后面的背板颜色
					m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
					//侧边变色
					for (int j = 0; j < m_buttonName.transform.Find("MarkSide").childCount; j++)
					{
						if (m_buttonName.transform.Find("MarkSide").GetChild(j).gameObject.activeSelf)
							m_buttonName.transform.Find("MarkSide").GetChild(j).GetComponent<SpriteRenderer>().color = m_LineColor;
					}
				}

				//确认按钮
				if (sender == p_iOSConfirmButton)
				{
					//变色
					for (int i = 0; i < m_CurrentNumber; i++)
					{
						m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
					}

					//当点击之后不允许再点击
					m_duringAnimation = true;

					// The buttons fade for 0.5 s from 0.2 s, and the next step waits until 1 s,
					// after the fade has finished.
					Invoke("HideUnnecessarySelectTarget", 0.2f);
					Invoke("MoveSelectTarget", 1f);
					ChangeiOSConfirmButton(false);
				}
				break;

			case "up":
				//解决bug，当滑动时触发点击，这时只应该是悬停
				if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick)
				{
					//除去黄色光圈
					m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
					//除去侧边变色
					for (int j = 0; j < m_buttonName.transform.Find("MarkSide").childCount; j++)
					{
						if (m_buttonName.transform.Find("MarkSide").GetChild(j).gameObject.activeSelf)
							m_buttonName.transform.Find("MarkSide").GetChild(j).GetComponent<SpriteRenderer>().color = Color.black;
					}
					//渲染后面的灰色
					m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = new Color32(210, 210, 210, 255);
					//读取分母
					m_CurrentDenominator = int.Parse(m_buttonName.name);

					//动画期间不可点击
					m_duringAnimation = true;

					// Same timing as the PC down path: the buttons fade from 0.2 s, and the slice
					// pieces are built at 1 s.
					Invoke("HideSelectButton", 0.2f);
					Invoke("ClickInitSelectNumerator", 1f);
				}
				break;
			default:
				break;
		}
	}

	//执行点击动作函数
	//该动作是独有的
	protected override void MouseActions(GameObject sender, string eventString)
	{
		//【阻止点击回退】
		if (m_duringAnimation)
		{
			return;
		}

		// p_blocked is checked only after the base handler has run.
		base.MouseActions(sender, eventString);

		//退出方法，避免多部生成破坏结果
		if (p_blocked)
		{
			return;
		}

		//如果当前触发的是上方redo对象(回退)，我们就重启它
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		// Other status-bar objects are handled only by the base class and never become
		// m_buttonName.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}


		//非确认按钮时记录点击的对象
		if (sender != p_iOSConfirmButton)
		{
			m_buttonName = sender;
		}

		//平板
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		//PC
		else
		{
			switch (eventString)
			{

				//悬停 物体时，显示纯色
				case "enter":
					//设置侧边与自己的颜色变化
					if (m_buttonName.transform.parent.name == "SelectButtonGroup")
					{
						//显示光圈
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
						//渲染后面的背板颜色
						m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
						//侧边变色
						for (int i = 0; i < m_buttonName.transform.Find("MarkSide").childCount; i++)
						{
							if (m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf)
								m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = m_LineColor;
						}
					}

					//选择分子处理
					if (m_buttonName.transform.parent.name == "SelectTargetGroup")
					{
						// The count comes straight from the piece name, e.g. hovering piece 5
						// colours pieces 1 to 5.
						for (int j = 0; j < int.Parse(m_buttonName.name); j++)
						{
							m_InitSelectButtonTargetIst[j].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
						}
					}
					break;

				//当鼠标从按钮上移出，返回原来颜色
				case "exit":
					if (m_buttonName.transform.parent.name == "SelectButtonGroup")
					{
						//隐藏光圈
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
						//恢复背板颜色
						m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = Color.white;
						//侧边恢复黑色
						for (int i = 0; i < m_buttonName.transform.Find("MarkSide").childCount; i++)
						{
							if (m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf)
								m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
						}
					}



					if (m_buttonName.transform.parent.name == "SelectTargetGroup")
					{
						// Leaving a piece whitens all pieces, undoing the hover preview.
						for (int j = 0; j < m_InitSelectButtonTargetIst.Count; j++)
						{
							//操作时用的目标，设置为白色
							m_InitSelectButtonTargetIst[j].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = Color.white;
						}
					}
					break;

				case "down":
					// On PC a press on a denominator button selects it at once, with the same
					// state changes and Invoke timing as the tablet up path.
					if (m_buttonName.transform.parent.name == "SelectButtonGroup")
					{
						//除去黄色光圈
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
						//除去侧边变色
						for (int j = 0; j < m_buttonName.transform.Find("MarkSide").childCount; j++)
						{
							if (m_buttonName.transform.Find("MarkSide").GetChild(j).gameObject.activeSelf)
								m_buttonName.transform.Find("MarkSide").GetChild(j).GetComponent<SpriteRenderer>().color = Color.black;
						}
						//渲染后面的灰色
						m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = new Color32(210, 210, 210, 255);
						//读取分母
						m_CurrentDenominator = int.Parse(m_buttonName.name);

						//动画期间不可点击
						m_duringAnimation = true;

						Invoke("HideSelectButton", 0.2f);
						Invoke("ClickInitSelectNumerator", 1f);
					}
					// On PC a press on a piece commits n slices without a confirm step.
					// HideUnnecessarySelectTarget detaches them at 0.2 s, and MoveSelectTarget
					// drops them at 1 s.
					if (m_buttonName.transform.parent.name == "SelectTargetGroup")
					{
						//当点击值等于几，那么相应时的列表就会操作且改变颜色
						m_CurrentNumber = int.Parse(m_buttonName.name);
						for (int j = 0; j < m_CurrentNumber; j++)
						{
							m_InitSelectButtonTargetIst[j].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
						}

						//动画期间不可点击
						m_duringAnimation = true;

						Invoke("HideUnnecessarySelectTarget", 0.2f);
						Invoke("MoveSelectTarget", 1f);
					}
					break;
				default:
					break;
			}
		}
	}

	//设置移动目标在前面
	//添加数
	void Set_Start_MoveTarget(GameObject Obj, int AscendNum)
	{

		// Raises the order of the slice and of its Top and Buttom children by the same amount;
		// Set_End_MoveTarget must get the same number to restore it. Each object passed here needs
		// both children.
		if (Obj.GetComponent<SpriteRenderer>())
		{
			Obj.GetComponent<SpriteRenderer>().sortingOrder += AscendNum;
		}
		//圆的Top和Buttom都是SR，所以得遍历添加数值
		if (Obj.transform.Find("Top").GetComponent<SpriteRenderer>())
		{
			Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder += AscendNum;
		}
		if (Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>())
		{
			Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder += AscendNum;
		}
	}


	//恢复移动目标的层级
	//删除数
	void Set_End_MoveTarget(GameObject Obj, int AscendNum)
	{
		if (Obj.GetComponent<SpriteRenderer>())
		{
			Obj.GetComponent<SpriteRenderer>().sortingOrder -= AscendNum;
		}
		if (Obj.transform.Find("Top").GetComponent<SpriteRenderer>())
		{
			Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder -= AscendNum;
		}
		if (Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>())
		{
			Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder -= AscendNum;
		}
	}

	//产生线的下降
	//参数为目的地
	void MoveLineDotList(List<GameObject> Ist, List<GameObject> targetIst, float OffsetX, float OffsetY, string MethodName)
	{
		// Every dot moves with the same 0.5 s delay and duration, so only the last one carries the
		// callback and the next step fires once.
		float WTime = 0.0f;
		for (int i = 0; i < Ist.Count; i++)
		{
			WTime = .5f;
			//最后一个完成时回调，只用一次
			if (i == Ist.Count - 1)
			{
				// The offsets aim each dot inside its target, e.g. half a button height up for a
				// whole part.
				iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x + OffsetX, targetIst[i].transform.position.y + OffsetY, 0), "time", .5f, "delay", WTime, "easetype", iTween.EaseType.linear, "oncomplete", MethodName, "oncompletetarget", this.gameObject));
			}
			else
			{
				iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x + OffsetX, targetIst[i].transform.position.y + OffsetY, 0), "time", .5f, "delay", WTime, "easetype", iTween.EaseType.linear));
			}
		}
	}


	//产生右边最底下框框下落
	void MoveTargetList(List<GameObject> Ist, List<GameObject> targetIst)
	{
		float WTime = 0f;
		for (int i = 0; i < Ist.Count; i++)
		{
			// 延时递增
			WTime += .1f;
			// Earlier slices get a larger sorting boost (Count*5 - i*5) so they draw over the ones
			// that fall after them; the same amount is taken back in SetSelectTargetMoveAfter
			// using the index passed as the complete parameter.
			Set_Start_MoveTarget(Ist[i], Ist.Count * 5 - i * 5);
			// Each slice starts 0.1 s after the previous one and lands on its own stacked drop
			// point.
			iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y, 0), "time", 1, "delay", WTime, "easetype", iTween.EaseType.linear, "oncomplete", "SetSelectTargetMoveAfter", "oncompleteparams", i, "oncompletetarget", this.gameObject));
		}
	}

	//点击前的隐藏
	//一开始的按钮会进行淡出
	void HideSelectButton()
	{
		for (int i = 0; i < m_SelectButtonIst.Count; i++)
		{
			// Fades each button to transparent over 0.5 s. Hide then deactivates it, since the
			// button itself is passed as the oncomplete parameter.
			iTween.ColorTo(m_SelectButtonIst[i], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_SelectButtonIst[i], "oncompletetarget", this.gameObject));
		}
	}

	//隐藏按钮
	void Hide(GameObject Obj)
	{
		Obj.SetActive(false);
	}

	//点击出现
	//动画期间不可点击
	void ClickInitSelectNumerator()
	{
		//为了显示动画
		InitSelectTarget(m_CurrentDenominator);
		// The pieces fade in from transparent, and clicks are allowed again only when the last
		// fade ends.
		for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++)
		{
			//最后一个淡入完成后允许点击
			if (i == m_InitSelectButtonTargetIst.Count - 1)
			{
				//fromCOlor表示从某颜色到另外一种颜色，所以只要将a设为其他值，会自动以原来颜色作为变化标准
				iTween.ColorFrom(m_InitSelectButtonTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "AllowClick", "oncompletetarget", this.gameObject));
			}
			else
			{
				iTween.ColorFrom(m_InitSelectButtonTargetIst[i], iTween.Hash("a", 0, "time", 0.5f));
			}
			//降低背板和侧边的透明度
			iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("ButtonTarget").gameObject, iTween.Hash("a", 0.3f, "time", 0));
			// With time 0, the backing above and the markers here drop straight to 0.3 alpha,
			// leaving the slice shape the most visible part of each piece.
			iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("MarkSide").gameObject, iTween.Hash("a", 0.3f, "time", 0));
		}
	}

	//动画结束允许点击
	void AllowClick()
	{
		m_duringAnimation = false;
	}

	//点击后处理
	void HideUnnecessarySelectTarget()
	{
		//根据点击的名字取出要操作的对象
		for (int i = 0; i < m_CurrentNumber; i++)
		{
			//存储真正操作的对象，用于之后的下降
			m_InitSelectTargetIst.Add(m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").gameObject);
			// The chosen slices are moved into TargetGroup before their buttons fade and get
			// deactivated by Hide, so they stay visible and can fall.
			m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").parent = m_TargetGroup.transform;
		}
		//然后隐藏它
		for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++)
		{
			// Every piece fades, including those whose slices were just detached; those slices are
			// no longer their children, so they stay visible.
			iTween.ColorTo(m_InitSelectButtonTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_InitSelectButtonTargetIst[i], "oncompletetarget", this.gameObject));
		}

		// Tinting the frame yellow marks where the chosen slices will land.
		m_TargetFrame.GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
	}


	//下落
	void MoveSelectTarget()
	{
		// All slices of one denominator share a size, so the first one gives the stacking step.
		float WObjY = m_InitSelectTargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y;

		//设置下落点的位置
		//方块大小相同，只需要传递第一个获取大小
		InitTargetPos(m_TargetPosIst, m_CurrentNumber, WObjY, m_SelectTargetMoveGoalDot.transform.position);
		// Slice i goes to drop point i, so both lists have m_CurrentNumber entries.
		MoveTargetList(m_InitSelectTargetIst, m_TargetPosIst);
	}

	//移动结束后设置
	void SetSelectTargetMoveAfter(int I)
	{
		//回复其层级
		Set_End_MoveTarget(m_InitSelectTargetIst[I], m_InitSelectTargetIst.Count * 5 - I * 5);
		// The last slice to land starts the next step, since it has the longest delay.
		if (I == m_InitSelectTargetIst.Count - 1)
		{
			MoveFristText();
		}
	}

	//点移动后
	void MoveFristText()
	{
		// Moves the fraction to x = -7.3, beside the left stack, before its parts are linked to
		// shapes.
		iTween.MoveTo(m_FractionNumber, iTween.Hash("x", -8 + 0.7f, "speed", 3f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Setline_FristInteger", "oncompletetarget", this.gameObject));
	}

	//生成左边的框框
	void InitFristTarget()
	{
		if (m_IntegerTextNumbers[m_currentTest] > 0)
		{
			for (int i = 0; i < m_IntegerTextNumbers[m_currentTest]; i++)
			{
				// Whole parts use package index 1 and stay hidden until their line reaches them.
				InitTarget(ref m_Target, m_TargetGroup, 1);

				Set_Start_MoveTarget(m_Target, 2);
				m_Target.GetComponent<SpriteRenderer>().color = m_TargetColor;
				//生成方块把它固定在生成点上
				m_Target.transform.position = m_FristTargetGoalDot.transform.position;
				m_Target.SetActive(false);
				m_FristIntegerTargetIst.Add(m_Target);
			}
			//设置摆放
			ArrangeTarget(m_FristIntegerTargetIst, 0, m_Target.GetComponent<SpriteRenderer>().bounds.size.y, ArrangeType.OneRowRandomNumVertical);
		}

		// The left stack holds the mixed number as improper slices: integer * d + numerator, e.g.
		// 2 1/3 gives 7 slices.
		for (int i = 0; i < m_IntegerTextNumbers[m_currentTest] * m_DenominatorNumbers[m_currentTest] + m_NumeratorNumbers[m_currentTest]; i++)
		{
			// Each slice is a shape for the shown denominator, green and hidden until
			// ShowFristNumeratorTarget. The slices stack upward from the left goal dot.
			InitTarget(ref m_Target, m_TargetGroup, m_DenominatorNumbers[m_currentTest]);
			m_Target.GetComponent<SpriteRenderer>().color = m_TargetColor;
			//生成方块把它固定在生成点上
			m_Target.transform.position = m_FristTargetGoalDot.transform.position;
			m_Target.SetActive(false);
			//分子部分单独存储
			if (i >= m_IntegerTextNumbers[m_currentTest] * m_DenominatorNumbers[m_currentTest])
			{
				m_FristNumeratorTargetIst.Add(m_Target);
			}
			m_TargetIst.Add(m_Target);
		}
		//设置摆放
		ArrangeTarget(m_TargetIst, 0, m_Target.GetComponent<SpriteRenderer>().bounds.size.y, ArrangeType.OneRowRandomNumVertical);

		//分母选择框的位置
		Vector3 vec;
		// The denominator frame goes 1.5 button heights above the top whole when there are wholes,
		// and otherwise half a button height above the left goal dot.
		if (m_IntegerTextNumbers[m_currentTest] > 0)
		{
			//-1是最后一个对象
			vec = new Vector3(m_FristIntegerTargetIst[m_IntegerTextNumbers[m_currentTest] - 1].transform.position.x, m_FristIntegerTargetIst[m_IntegerTextNumbers[m_currentTest] - 1].transform.position.y + m_targetBorderY * 1.5f, 0);
		}
		else
		{
			vec = new Vector3(m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2, 0);
		}

		// Built like a denominator button, but parented to TargetGroup so it is destroyed with the
		// round.
		InitSelectButton(ref m_FristSelectTarget, m_DenominatorNumbers[m_currentTest], vec);
		m_FristSelectTarget.transform.parent = m_TargetGroup.transform;
		// Only the active markers become denominator line targets. There is one per part, so their
		// count matches the dots Setline_FristDenominator creates.
		for (int i = 0; i < m_FristSelectTarget.transform.Find("MarkSide").childCount; i++)
		{
			if (m_FristSelectTarget.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf)
			{
				//选择目标侧的边线，用于产生虚线
				m_FristDenominatorTargetIst.Add(m_FristSelectTarget.transform.Find("MarkSide").GetChild(i).gameObject);
			}
		}
		iTween.ColorTo(m_FristSelectTarget, iTween.Hash("a", 0.3f, "time", 0.5f));
		// Stays hidden until ShowFristDenominatorTarget, after its line has arrived.
		m_FristSelectTarget.SetActive(false);
	}
	//设置虚线
	void Setline_FristInteger()
	{
		// The left stack and frame are built hidden first, because the line dots need their
		// positions as targets.
		InitFristTarget();
		//连着整数的虚线
		if (m_IntegerTextNumbers[m_currentTest] > 0)
		{
			m_IsFristIntegerLine = true;
			m_FractionNumber.transform.Find("IntegerText").transform.GetComponent<TextMesh>().color = m_LineColor;
			InitMoveDot(m_FristIntegerMoveDotIst, m_IntegerTextNumbers[m_currentTest], new Vector3(m_FractionNumber.transform.Find("IntegerText").transform.position.x + 0.4f, m_FractionNumber.transform.Find("IntegerText").transform.position.y, 0));
			MoveLineDotList(m_FristIntegerMoveDotIst, m_FristIntegerTargetIst, 0, m_targetBorderY / 2, "ShowFristIntegerTarget");
		}
		else
		{
			// Without a whole part, the integer line step is skipped.
			Setline_FristDenominator();
		}
	}
	//展示
	void ShowFristIntegerTarget()
	{
		for (int i = 0; i < m_FristIntegerTargetIst.Count; i++)
		{
			m_FristIntegerTargetIst[i].SetActive(true);
			iTween.ColorFrom(m_FristIntegerTargetIst[i], iTween.Hash("a", 0, "time", 0.5f));
		}
		// The lines stay for 0.5 s after the shapes fade in, and the next line step starts at 1 s.
		Invoke("HideFristIntegerLine", .5f);
		//下面把分母当作连接线
		Invoke("Setline_FristDenominator", 1f);
	}
	//隐藏线条
	void HideFristIntegerLine()
	{
		m_FractionNumber.transform.Find("IntegerText").transform.GetComponent<TextMesh>().color = m_BlackInitialColor;
		// The flag is cleared before ClearLine; otherwise Update would redraw the lines on the
		// next frame.
		m_IsFristIntegerLine = false;
		ClearLine();
	}

	//拉动分母
	void Setline_FristDenominator()
	{
		m_IsFristDenominatorLine = true;
		m_FractionNumber.transform.Find("Fraction/DenominatorText").transform.GetComponent<TextMesh>().color = m_LineColor;
		// One dot per denominator part, started just right of the denominator text.
		InitMoveDot(m_FristDenominatorMoveDotIst, m_DenominatorNumbers[m_currentTest], new Vector3(m_FractionNumber.transform.Find("Fraction/DenominatorText").transform.position.x + 0.4f, m_FractionNumber.transform.Find("Fraction/DenominatorText").transform.position.y, 0));
		// The vertical offset of half a slice lands each dot at the middle of a side marker.
		MoveLineDotList(m_FristDenominatorMoveDotIst, m_FristDenominatorTargetIst, 0, m_targetBorderY / m_DenominatorNumbers[m_currentTest] / 2, "ShowFristDenominatorTarget");
	}
	//展示
	void ShowFristDenominatorTarget()
	{
		m_FristSelectTarget.SetActive(true);
		Invoke("HideFristDenominatorLine", .5f);
		Invoke("Setline_FristNumerator", 1f);
	}
	//隐藏线条
	void HideFristDenominatorLine()
	{
		m_FractionNumber.transform.Find("Fraction/DenominatorText").transform.GetComponent<TextMesh>().color = m_BlackInitialColor;
		m_IsFristDenominatorLine = false;
		ClearLine();
	}

	//拉动分子
	void Setline_FristNumerator()
	{
		m_IsFristNumeratorLine = true;
		m_FractionNumber.transform.Find("Fraction/NumeratorText").transform.GetComponent<TextMesh>().color = m_LineColor;
		// One dot per numerator slice. For a mixed number these go to the slices above the wholes,
		// e.g. 2 1/3 sends its one dot to slice index 6.
		InitMoveDot(m_FristNumeratorMoveDotIst, m_NumeratorNumbers[m_currentTest], new Vector3(m_FractionNumber.transform.Find("Fraction/NumeratorText").transform.position.x + 0.4f, m_FractionNumber.transform.Find("Fraction/NumeratorText").transform.position.y, 0));
		MoveLineDotList(m_FristNumeratorMoveDotIst, m_FristNumeratorTargetIst, 0, m_targetBorderY / m_DenominatorNumbers[m_currentTest] / 2, "ShowFristNumeratorTarget");
	}
	//展示
	void ShowFristNumeratorTarget()
	{
		// Reveals every slice in the left stack, including those behind the wholes, not only the
		// numerator slices.
		for (int i = 0; i < m_TargetIst.Count; i++)
		{
			m_TargetIst[i].SetActive(true);
			iTween.ColorFrom(m_TargetIst[i], iTween.Hash("a", 0, "time", 0.5f));
		}
		Invoke("HideFristNumeratorLine", .5f);
		Invoke("TextEndMove", 1f);
	}
	//隐藏线条
	void HideFristNumeratorLine()
	{
		m_FractionNumber.transform.Find("Fraction/NumeratorText").transform.GetComponent<TextMesh>().color = m_BlackInitialColor;

		m_IsFristNumeratorLine = false;
		ClearLine();
	}
	//分数飞走
	void TextEndMove()
	{
		//隐藏选择出来的框框列表对象，留下这个对象会出现重影
		m_FristSelectTarget.SetActive(false);
		// The left frame and the right frame are hidden before the fraction flies up to y = 4.
		m_TargetFrame.SetActive(false);
		//飞到合适的高度
		iTween.MoveTo(m_FractionNumber, iTween.Hash("y", 4f, "time", 1f, "delay", .5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeResult", "oncompletetarget", this.gameObject));
	}

	//对测试结果进行判断处理
	void JudgeResult()
	{
		iTween.ColorTo(m_FractionNumber, iTween.Hash("a", .3f, "time", 0.5f));

		//把整数变成分数后的分子
		int WNeedNum = m_IntegerTextNumbers[m_currentTest] * m_DenominatorNumbers[m_currentTest] + m_NumeratorNumbers[m_currentTest];
		//交叉相乘判断两个分数是否相等
		if (WNeedNum * m_CurrentDenominator == m_CurrentNumber * m_DenominatorNumbers[m_currentTest])
		{
			m_currentTestIsCorrect = true;
		}
		else
		{
			m_currentTestIsCorrect = false;
		}

		ShowFloor();
	}

	//生成地板出现动画
	void ShowFloor()
	{
		// Each stack's height is slice height times slice count. Both halves rise at the same
		// speed after the same delay, so the taller one finishes last and carries the InvokeFinish
		// callback; equal heights use the right side.
		float WHeight = m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y * m_TargetIst.Count;
		float WHeightBase = m_InitSelectTargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y * m_InitSelectTargetIst.Count;

		//地板对齐起始位置
		m_FloorLeft.transform.position = new Vector3(m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y, 0);
		m_FloorRight.transform.position = new Vector3(m_SelectTargetMoveGoalDot.transform.position.x, m_SelectTargetMoveGoalDot.transform.position.y, 0);

		//较高的一边完成后回调
		if (WHeight > WHeightBase)
		{
			iTween.MoveBy(m_FloorLeft, iTween.Hash("y", WHeight, "speed", 2, "delay", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
			iTween.MoveBy(m_FloorRight, iTween.Hash("y", WHeightBase, "speed", 2, "delay", 1f, "easetype", iTween.EaseType.linear));
		}
		else
		{
			iTween.MoveBy(m_FloorLeft, iTween.Hash("y", WHeight, "speed", 2, "delay", 1f, "easetype", iTween.EaseType.linear));
			iTween.MoveBy(m_FloorRight, iTween.Hash("y", WHeightBase, "speed", 2, "delay", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
		}

		//把地板显示出来
		m_Floor.SetActive(true);
		iTween.ColorFrom(m_Floor, iTween.Hash("a", 0, "time", 0.5));
	}

	//玩家放到左边地板上
	void InvokeFinish()
	{
		// Places the player on the left floor at x = -8, sunk 0.05 so it rests on the surface.
		p_player.transform.position = new Vector3(-8, m_FloorLeft.GetComponent<SpriteRenderer>().bounds.max.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.05f, 0);
		Invoke("Finish", 0.5f);
	}

	//成功和失败的处理
	void Finish()
	{
		p_player.SetActive(true);
		if (m_currentTestIsCorrect)
		{
			// Only a correct answer advances the round index.
			m_currentTest++;
			// Progress is the share of the seven rounds done, e.g. 3 correct gives 3/7.
			float u = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(u);
		}
		else
		{
			UpdatePlayerOnSuccess();
			//打开这个对象
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}

	//失败的反馈位置
	void FailedEffect()
	{
		p_beaconMiddle.transform.position = new Vector3(0.5f, 0, 0);
	}

	//清除所有目标
	void ClearALLTarget()
	{
		//清除之前创建的对象
		if (m_SelectButtonGroup != null)
		{
			// Destroying a group root removes everything under it, including the chosen slices
			// moved into TargetGroup and the left denominator frame.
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
		//地板
		if (m_Floor != null)
		{
			Destroy(m_Floor);
		}
		//分数
		if (m_FractionNumber != null)
		{
			Destroy(m_FractionNumber);
		}
		//框框
		if (m_TargetFrame != null)
		{
			Destroy(m_TargetFrame);
		}
		//加减
		if (m_SignText != null)
		{
			Destroy(m_SignText);
		}

		//清除内存列表
		m_SelectButtonIst.Clear();
		m_InitSelectButtonTargetIst.Clear();
		m_InitSelectTargetIst.Clear();
		m_TargetIst.Clear();
		m_TargetPosIst.Clear();
		m_FristIntegerMoveDotIst.Clear();
		m_FristDenominatorMoveDotIst.Clear();
		m_FristNumeratorMoveDotIst.Clear();
		m_FristIntegerTargetIst.Clear();
		m_FristNumeratorTargetIst.Clear();
		m_FristDenominatorTargetIst.Clear();
	}

	//创建新的题目
	protected override void NewTest()
	{
		//删除物体资源
		ClearALLTarget();
		//重置动画过程避免点回退造成错误
		m_duringAnimation = false;
		// Line flags are cleared so Update stops drawing lines to the destroyed fraction.
		m_IsFristIntegerLine = false;
		m_IsFristDenominatorLine = false;
		m_IsFristNumeratorLine = false;
		// m_currentTest is not changed here, so the rebuild shows whichever round Finish left
		// current.
		BuildSectionUI();
	}

	//预制件摆放
	enum ArrangeType
	{
		/// <summary>
		/// Single row or column, each item one step from the previous one.
		/// </summary>
		OneRowRandomNumHorizontal,
		OneRowRandomNumVertical,
		/// <summary>
		/// Spread about the items' shared start point.
		/// </summary>
		CentreArrangeHorizontal,//中心排列水平
		CentreArrangeVertical,
		/// <summary>
		/// Grid in rows of a fixed count; the Vertical form makes columns instead.
		/// </summary>
		MoreRowFixedNumHorizontal,//双排1
		MoreRowFixedNumVertical//双排2
	}
}
