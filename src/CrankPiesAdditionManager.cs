/*
 * Runs one fraction-addition round after another, m_maxTest rounds in all. InitGameVariables first
 * draws every round's two numbers, stored as counts of pieces over a denominator. BuildSectionUI
 * stacks the two numbers as columns of pieces and builds the buttons the player answers with. On
 * levels 0 to 2 the player picks a denominator and then a count; on level 3 the player picks only
 * a count. The chosen pieces fly into a right-hand column and the second column drops onto the
 * first. JudgeResult then compares the two sums, and ShowFloor and Finish raise the floors, run
 * the player and report the result. The steps are chained by Invoke and iTween "oncomplete" calls
 * that name methods by string, and m_duringAnimation blocks input while they run.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrankPiesAdditionManager : SectionManager
{

	// change these to change difficulty
	private int 									m_maxResult = 10;// 最大挂轨的个数,挂轨的结果不能大于这个数
	/// <summary>
	/// Sets the length of every per-round array built in InitGameVariables and is the divisor for
	/// progress in Finish, so with 7 each correct round adds 1/7 to the bar.
	/// </summary>
	private int 									m_maxTest 	= 7;// 挂轨加法游戏的轮数
	/// <summary>
	/// Passed as the iTween "speed" for both legs of the second column's move in Augend and
	/// TwoMove, so the time each leg takes grows with its distance instead of being fixed.
	/// </summary>
	private float 									m_MinuendMoveSpeed = 4.0f; // 上下两排Target互相移动速度
	/// <summary>
	/// InitAllfont writes this into the text prefabs, and it is also reused as a length: 80 / 100 /
	/// 2 = 0.4 is how far the numerator and denominator sit above and below the fraction line.
	/// </summary>
	private int 									m_TextFontSize = 80; // 游戏中Text相关的字体大小根据设备变化，
																	  //Z中数字在基础设备上为显示准确，使用字体大小80
	private float 									m_TextInterval = 0.55f; // 数字之间的标准间隔


	/// <summary>
	/// Each arrange method handles only some of these values in its switch; any other value makes
	/// that method do nothing and raise no error.
	/// </summary>
	private enum ArrangeType {
		OneRowRandomNumHorizontal, // 水平方向上获取一组Obj，在Ist中进行各个Obj的排列
		OneRowRandomNumVertical,   // 垂直方向上获取一组Obj，在Ist中进行各个Obj的排列
		CentreArrangeHorizontal,   // 以物片1为中心点，进行正负方向上物体的水平排列
		CentreArrangeVertical,     // 以物片1为中心点，进行正负方向上物体的垂直排列
		MoreRowFixedNumHorizontal, // 多行固定个数的水平排序，从左至右
		MoreRowFixedNumVertical,   // 多行固定个数的垂直排序，从上至下
	}

	// Ist装饰物体的列表
	private List<GameObject> m_TargetTypeIst 			= new List<GameObject>(); 			// 储存当前Target的物片

	/// <summary>
	/// Scratch list that InitSelectButton clears and refills on every call, so it only ever holds
	/// the marks of the most recently built button.
	/// </summary>
	private List<GameObject> m_SelectButtonSideIst 		= new List<GameObject> ();  		// 储存挂卡按钮侧边可能的卡片数量
	/// <summary>
	/// Denominator buttons, built only on levels 0 to 2; each is named after its denominator, and
	/// the input handlers parse that name back into m_CurrentDenominator.
	/// </summary>
	private List<GameObject> m_SelectButtonIst			= new List<GameObject> ();  		// 储存中的挂卡按钮的列表
	/// <summary>
	/// Grid of count buttons built by InitSelectTarget; the button at index i is named i+1, so
	/// choosing the button named k selects the pieces at indices 0 to k-1.
	/// </summary>
	private List<GameObject> m_InitSelectButtonTargetIst= new List<GameObject> ();  		// 储存整个初始挂卡按钮组的列表
	/// <summary>
	/// Pieces that HideUnnecessarySelectTarget takes out of the first m_CurrentNumber grid buttons;
	/// these fly to the right-hand column and ShowFloor measures them.
	/// </summary>
	private List<GameObject> m_InitSelectTargetIst  	= new List<GameObject>();  			// 储存初始创建的选择卡片的列表

	/// <summary>
	/// Fraction pieces of the first number; there are always FristRandom of them for the round.
	/// </summary>
	private List<GameObject> m_TargetIst 				= new List<GameObject>();  			// 储存整个上卡片的列表
	/// <summary>
	/// Fraction pieces of the second number, one per unit of SecondRandom; Augend reparents them
	/// under m_AugendMoveGroup before moving them.
	/// </summary>
	private List<GameObject> m_SecondTargetIst 			= new List<GameObject>();  			// 储存整个下卡片的列表

	/// <summary>
	/// Invisible landing slots; MoveTargetList sends the piece at index i to the slot at index i,
	/// so this list and m_InitSelectTargetIst must have the same length.
	/// </summary>
	private List<GameObject> m_TargetPosIst				= new List<GameObject> ();			// 储存移动的位置序列

	/// <summary>
	/// Whole-unit pieces (index 1 of m_TargetTypeIst), one per whole unit of the first number,
	/// drawn over the same column as its fraction pieces.
	/// </summary>
	private List<GameObject> m_FristIntegerTargetIst 	= new List<GameObject>();  			// 储存第一个卡片整数部分卡片列表
	private List<GameObject> m_SecondIntegerTargetIst  	= new List<GameObject>();  			// 储存第二个卡片整数部分卡片列表

	private GameObject 								m_buttonName;

	private GameObject 								m_SelectClickButton;
	/// <summary>
	/// Tablet only: the denominator button on which the current press started, so that "exit" and
	/// "up" act only after a "down" on such a button.
	/// </summary>
	private GameObject 								m_IsSelectButtonClick;

	/// <summary>
	/// Count the player picked, parsed from a grid button's name; HideUnnecessarySelectTarget,
	/// MoveSelectTarget and JudgeResult all read it.
	/// </summary>
	private int										m_CurrentNumber;
	/// <summary>
	/// Denominator picked on levels 0 to 2. Level 3 never sets it, and JudgeResult reads it only
	/// when m_IsMultiple is 1.
	/// </summary>
	private int 									m_CurrentDenominator;

	private int										m_currentLevel;
	/// <summary>
	/// Index of the current round into every per-round array; only a correct answer in Finish
	/// advances it, so a failed or redone round is rebuilt with the same numbers.
	/// </summary>
	private int										m_currentTest;

	private bool									m_currentTestIsCorrect;

	private bool									m_duringAnimation;		//播放动画期间判断

	/// <summary>
	/// Width and height of the ButtonTarget sprite, measured once on the prefab; they offset the
	/// mark strip and place the partial-unit outline above whole pieces.
	/// </summary>
	private float 									m_targetBorderX ,m_targetBorderY;

	// 调用Invoke方法的次数
	private int 									EndIvoke; 

	// 当前展示的数字和运算之间的间距
	private float									m_CurrentTextInterval;

	//Target上升到的位置,使两个物体进行减法的运算
	private float 									m_SecondTargetMoveHigh;

	// 2个随机数的数据集，存储当前关卡当前游戏中的随机函数
	private int[] 									FristRandom;
	/// <summary>
	/// Per round, FristRandom and SecondRandom hold each number as a count of pieces: the first
	/// over m_DenominatorNumbers, the second over m_SecondDenominatorNumbers.
	/// </summary>
	private int[] 									SecondRandom;
	/// <summary>
	/// 1 on levels 0 to 2, where both numbers share a denominator; 2 on level 3, where the second
	/// denominator is half the first, so one second piece equals two first pieces.
	/// </summary>
	private int[] 									m_IsMultiple;

	//挂卡按钮产生的个数
	private int[] 									m_SelectButtonNum;
	//挂卡按钮的起始产生的下标数字
	private int[]									m_SelectButtonStartIndex;

	// 当前游戏初始分母 分子的列表
	private int[]									m_DenominatorNumbers;
	/// <summary>
	/// With m_DenominatorNumbers these give the mixed form of FristRandom: integer = FristRandom /
	/// denominator and numerator = FristRandom % denominator.
	/// </summary>
	private int[]									m_NumeratorNumbers;
	private int[]									m_IntegerTextNumbers;

	// 当前游戏各个第二个数字分母分子的列表
	private int[]									m_SecondDenominatorNumbers;
	/// <summary>
	/// Mixed form of SecondRandom over m_SecondDenominatorNumbers, computed in the same way.
	/// </summary>
	private int[]									m_SecondNumeratorNumbers;
	private int[]									m_SecondIntegerTextNumbers;

	/// <summary>
	/// Candidate value drawn inside the retry loop of InitGameVariables, kept only once it differs
	/// from the previous round's denominator.
	/// </summary>
	private int										m_TempDenominatorNumbers;

	private Color32 								m_BlackInitialColor = new Color32(51,51,51,255);// 黑色的初始颜色
	private Color32 								m_LineColor = new Color32(60,120,210,255); // 蓝色的线条颜色
	private Color32 								m_SelectButtonColor = new Color32(255,220,107,255); // 黄色的选择按钮
	private Color32 								m_TargetColor = new Color32(91,233,97,255); // 绿色的按钮
	private Color32									m_MinuTargetColor = new Color32 (255,107,107,255); // 红色的按钮

	// 当前游戏中涉及到的所有预制物体的变量
	// 用于基础设置预制物体的变量控制，显示了游戏中用到的全部预制物体

	private GameObject                              m_GroundPrefab;			// 外部预制物体 背景物件
	private GameObject 								m_FunctionGotPrefab;    // 场景功能点显示预制物

	// 游戏装饰物体
	private GameObject                              m_TargetPackagePrefab;  // 装载第一个卡片预制物体, 装载的是整数 *[1 ~ 9],得到整数按钮的个数

	// 其他物体集合预制物
	private GameObject								m_FloorPrefab;			// 给结果Result赋值的平面预制物体
	private GameObject								m_FractionNumberPrefab;	// 分数预制物
	private GameObject 								m_TargetFramePrefab;	// 不需要使用的选择框
	private GameObject 								m_SelectButtonPrefab;   // 选择按钮
	private GameObject 								m_NumberPanelPrefab;    // 选择不同的4个数字的预设操作

	// 挂卡的功能性物组合
	private GameObject								m_MovePosPrefab;		// 模拟存储 Target需要移动的位置的预制体

	// NumberText 文本排版
	private GameObject								m_TextMeshPrefab;		// 用于在卡片上显示的文字

	// 实例化操作
	private GameObject                              m_Ground;				// 实例化操作之后真实的背景Obj

	private GameObject 								m_FunctionGot;			// 作为场景功能点显示预制物

	private GameObject                              m_Target;				// 实例化操作之后真实的基础Target
	private GameObject								m_Floor;				// 实例化操作之后真实的平面
	private GameObject 								m_FloorLeft;			// 实例化操作之后真实的平面左侧
	private GameObject 								m_FloorRight;			// 实例化操作之后真实的平面右侧
	private GameObject                              m_FractionNumber;		// 实例化操作之后真实的分数 
	private GameObject								m_SecondFractionNumber; // 实例化操作之后真实的最后一个分数


	private GameObject								m_SignText; 			// Text部分文字

	private GameObject                              m_FractionNumber_IntegerText;  //分数int部分
	private GameObject                              m_FractionNumber_Fraction;     //分数fraction部分
	private GameObject                              m_FractionNumber_Line;         //中间的分数线
	private GameObject                              m_FractionNumber_NumeratorText; //分数中分子部分
	private GameObject                              m_FractionNumber_DenominatorText; // 分数分母部分

	private GameObject								m_TargetFrame;			// 选择卡片的框(如果用布尔值判断，就用不到)
	private GameObject 								m_SelectButton;			// 实例化操作之后真实的选择按钮
	private GameObject 								m_SelectButtonSide;		// 选择按钮侧边提示
	private GameObject								m_MovePos;				// 不可见的Target的位子提示

	private GameObject 								m_FristSelectTarget;	// 第一个卡片无论怎样都需要创建的那一个分数
	private GameObject 						    	m_SecondSelectTarget;	// 第二个卡片无论怎样都需要创建的那一个分数

	private GameObject 								m_SelectButtonGroup;	// 用于装载创建的挂卡按钮的集合
	private GameObject								m_SelectTargetGroup;	// 用于装载创建的选中的 4 个数字集合
	private GameObject 								m_TargetGroup;			// 用于装载创建的卡片整体集合
	private GameObject								m_MovePosGroup;			// 用于装载创建的卡片移动的位置集合
	private GameObject								m_NumberGroup;			// 用于装载创建的Text文本消息集合

	private GameObject								m_TargetPos;			// 用来放置在矩阵位置上单个按钮

	// 放置移动的第二个位置的集合，最终在最开始也有一个位置和Group也可以，但是不太确定
	private GameObject								m_AugendMoveGroup;

	// 各个预设点位
	private GameObject								m_SelectButtonGoalDot;				// 控制挂卡按钮位置的预设点位
	private GameObject								m_InitSelectTargetGoalDot;			// 控制挂卡按钮生成位置的预设点位
	private GameObject 								m_SelectTargetMoveGoalDot;			// Target移动的目标位置
	private GameObject 								m_FristTargetGoalDot;				// 第一个目标位置
	private GameObject								m_FristTargetTextGoalDot;			// 第一个分数的文本位置
	private GameObject								m_SecondTargetGoalDot;				// 第二个目标位置
	private GameObject								m_SecondTargetTextGoalDot;			// 第二个分数的文本位置
	private GameObject								m_SignTextGoalDot;					// 运算符号提示
	private GameObject								m_AugTargetGoalDot;					// 上面的Target的绑定位置 
	private GameObject								m_MinuTargetGoalDot;				// 下面的Target的绑定位置

	private GameObject								m_BackGroundPrefab;					// Z中预制物
	private GameObject								m_BackGround;						// 背景
	private GameObject								m_BackGroundTop;					// 背景顶侧工具栏

	private static Dictionary<string, int> cpm;
	private static Dictionary<string, int> cpn;
	
	
	// UNITY FUNCTIONS

	void Start() {
		
		// call base class's common code first.
		BuildCommonUI();
		
		// add unique stuff here:
		
		m_currentTest = 0;
		
		// Order matters here. The prefabs must be loaded before their fonts are set.
		// BuildSectionUI reads the ground and the sizes that InitBackGround measures. It also
		// indexes the round arrays that InitGameVariables fills.
		LoadAssetBundle();
		InitAllfont();
		InitBackGround();
		InitGameVariables();
		BuildSectionUI();
		
	}

	// Update is called once per frame
	void Update() {
	
	}
	// LOADING
	
	protected override void LoadAssetBundle() {
		
		//加载公共预制物，除了背景
		m_GroundPrefab 		= p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerGround");
		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerFunctionGot"); // 功能点
		
		// 加载游戏物件预制物体
		m_TargetPackagePrefab 	= p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerTargetPackage"); // 加载装载第一个卡片预制物体
		
		// 加载其他物体的预制物
		m_FloorPrefab 				= p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerFloor"); // 加载给结果Result赋值的平面预制物体
		m_FractionNumberPrefab		= p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerFractionNumber");  // 加载分数预制物
		m_TargetFramePrefab 		= p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerTargetFrame"); // 不需要使用的选择框
		m_SelectButtonPrefab 		= p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerSelectButton"); // 加载选择按钮
		m_NumberPanelPrefab 		= p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerNumberPanel");  // 加载选择不同的4个数字的预设操作
	
		// 挂卡的功能性物组合
		m_MovePosPrefab				= p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerMovePos"); // 模拟存储 Target需要移动的位置的预制体
		
		// NumberText 文本排版
		m_TextMeshPrefab 			= p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerTextMesh"); // 用于在卡片上显示的文字

		// 其他
		m_BackGroundPrefab 			= p_assetBundle.LoadAsset<GameObject>("BG_041002"); // 加载背景图片
		
	}

	// 初始化字体
	private void InitAllfont(){
		
		// TextMesh 字体设置
		m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		// These assignments change the loaded prefab assets themselves, so every TextMesh
		// instantiated later already has this font, its material and size; they must run before
		// any instance is made.
		m_TextMeshPrefab.GetComponent<MeshRenderer>().material  = ResourceManager.Instance.defaultChineseFont.material;
		m_TextMeshPrefab.GetComponent<TextMesh>().fontSize = m_TextFontSize;
		
		// 分数大整数部分
		m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		// The same three settings are repeated for each text child of the fraction prefab; a child
		// path that does not exist makes Find return null and the next call throw.
		m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<MeshRenderer>().material  = ResourceManager.Instance.defaultChineseFont.material;
		m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
		
		// 多个分数中的分子部分字体
		m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<MeshRenderer>().material  = ResourceManager.Instance.defaultChineseFont.material;
		m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
		
		// 多个分数中的分母部分字体
		m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<MeshRenderer>().material  = ResourceManager.Instance.defaultChineseFont.material;
		m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
	}

	// 更换当前地图背景
	private void ChangeBackGround(GameObject BG) {
		
		// TopGridY is the world y that the top bar's upper edge is aligned to.
		float TopGridY = 6f;
		
		// Needs a scene object named "Background" that has a SpriteRenderer; only its sprite and
		// sorting order change, and the object itself stays.
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
		if (BG.transform.Find("Top")!= null) 
		{
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer> ();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			// Order 90 draws the bar above sprites with lower orders, such as the player at 20.
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Subtracting half the bar's height puts its top edge at local y 6; for example, a bar
			// 2 tall gets its centre at 5.
			m_BackGroundTop.transform.localPosition = new Vector3(0f,TopGridY - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y,0);
		} 
		
		else {
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	// 初始化背景
	private void InitBackGround(){
		
		float TopGridY = 6f;
		
		// 换背景
		ChangeBackGround(m_BackGroundPrefab);
		
		// 0.55 * 80 / 100 = 0.44 world units; InitFractionTextComposing uses a quarter of this as
		// its step.
		m_CurrentTextInterval = (m_TextInterval * m_TextFontSize)/100f;
		
		// 初始化 Ist 的大小
		foreach (Transform Child in m_TargetPackagePrefab.transform) {

			// The list index follows the child order of the package prefab. InitTarget uses the
			// denominator as this index, so child n must be the piece for denominator n and child
			// 1 the whole piece.
			m_TargetTypeIst.Add (Child.gameObject);
		}
		
		
		// 实例化背景板物体
		m_Ground = Instantiate (m_GroundPrefab);
		m_Ground.name = "GreenGround";
		m_Ground.transform.localScale = new Vector3 (1f,1f,1f);
		// Puts the ground's bottom edge at y = -6, with its centre at -6 plus half its height;
		// InitPritAndAllDot later puts the column bases on its top edge.
		m_Ground.transform.position = new Vector3 (0f, -TopGridY + m_Ground.GetComponent<Renderer> ().bounds.extents.y, 0f);
		
		// 实例化功能活动点
		m_FunctionGot = Instantiate (m_FunctionGotPrefab);
		m_FunctionGot.name = "FunctionGot";
		m_FunctionGot.transform.position = Vector3.zero;

		// 初始化挂卡的大小
		m_targetBorderX = m_SelectButtonPrefab.transform.Find ("ButtonTarget").GetComponent<SpriteRenderer> ().bounds.size.x;
		// Measured on the prefab once; every selection button instance is assumed to have the same
		// size.
		m_targetBorderY = m_SelectButtonPrefab.transform.Find ("ButtonTarget").GetComponent<SpriteRenderer> ().bounds.size.y;
	}

	// 初始化游戏变量
	protected override void InitGameVariables(){
		
		// 初始化传递的关卡
		m_currentLevel = GameController.Instance.currentLevel;
 
		// 初始化值的区域
		FristRandom  	 		= new int[m_maxTest];
		SecondRandom 	 		= new int[m_maxTest];
		m_IsMultiple 	 		= new int[m_maxTest];
		m_SelectButtonNum 		= new int[m_maxTest];
		m_SelectButtonStartIndex = new int[m_maxTest];
		
		// 通过对难度选择标准确定的数据存储
		m_DenominatorNumbers 	= new int[m_maxTest];
		m_NumeratorNumbers   	= new int[m_maxTest];
		m_IntegerTextNumbers 	= new int[m_maxTest];
		
		m_SecondDenominatorNumbers = new int[m_maxTest];
		m_SecondNumeratorNumbers   = new int[m_maxTest];
		m_SecondIntegerTextNumbers = new int[m_maxTest];

		// Working and Second drive two retry loops that keep drawing random values until a rule
		// holds.
		bool Working = false;
		bool Second  = false;

		int Temp = 0;

		for (int i = 0; i < m_maxTest; i++) 
		{
			// Level 3 makes the second number use half the first denominator; levels 0 to 2 keep
			// one shared denominator.
			if (m_currentLevel == 3) 
			{
				// 难度选择的挂卡组数 整数挂了卡片 挂卡个数一般都是偶数（6，8）

				// 分子和分母通过难度选择计算确认的
				m_IsMultiple [i] = 2;
			} 

			else if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2) 
			{
				// 难度选择的挂卡组数 没有整数挂卡
				m_IsMultiple [i] = 1;
			}



			// Integer Random.Range excludes its upper bound. Level 0 therefore offers denominators
			// 2 to 4 and levels 1 and 2 offer 5 to 7. Level 3 stores its values here, but
			// BuildSectionUI never builds these buttons on that level.
			if (m_currentLevel == 0) 
			{
				//m_SelectButtonNum 挂卡个数;
				// m_SelectButtonStartIndex 挂卡起始个数
				m_SelectButtonNum[i] = 3;
				m_SelectButtonStartIndex [i] = 2;
			} 

			else if (m_currentLevel == 1 || m_currentLevel == 2) 
			{
				m_SelectButtonNum[i] = 3;
				m_SelectButtonStartIndex [i] = 5;
			} 

			else if (m_currentLevel == 3) 
			{
				m_SelectButtonNum [i] = 5;
				m_SelectButtonStartIndex [i] = 4;
			} 

			else 
			{
				Debug.LogError ("超出当前游戏设定挂卡");
			}

			Working = true;

			while (Working) 
			{
				// 双倍的分母，
				if (m_IsMultiple [i] == 1) 
				{ // 当不是整数卡片（9-1*9+1）
					// For example, level 0 calls Range(2, 5), which gives 2, 3 or 4, the same
					// values as its three buttons.
					m_TempDenominatorNumbers = UnityEngine.Random.Range (m_SelectButtonStartIndex[i], m_SelectButtonStartIndex[i] + m_SelectButtonNum[i]);
				} 
				
				else if (m_IsMultiple [i] == 2) 
				{
					// 为了保证生成偶数，奇数减去1
					int MultipleNumber = UnityEngine.Random.Range (4,10); 

					// Range(4, 10) gives 4 to 9 and odd values drop by one, so level 3
					// denominators are 4, 6 or 8 and always halve exactly.
					m_TempDenominatorNumbers = (MultipleNumber % 2 == 0) ? MultipleNumber : (MultipleNumber - 1);
				}

				// Round 0 takes the first draw; later rounds redraw until the value differs from
				// the previous round's, so two rounds in a row never share a denominator.
				if (i == 0) 
				{
					m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
					Working = false;
				} 

				else if (m_TempDenominatorNumbers != m_DenominatorNumbers [i - 1]) 
				{
					m_DenominatorNumbers [i] = m_TempDenominatorNumbers;
					Working = false;
				}
			}


			//  FristRandom 当前随机生成的第一个卡片的数字
			if (m_IsMultiple [i] == 1) 
			{
				// Draws 2 to 3*den - 1 pieces, so the first number is always below 3. With den 4
				// the range is 2..11, and 9 gives integer 2 and numerator 1, that is 2 1/4.
				FristRandom [i] = UnityEngine.Random.Range(2,m_DenominatorNumbers[i]*3);
			} 

			else if (m_IsMultiple [i] == 2) 
			{
				// Level 3 starts at 3 so that a second number of at least one half-denominator
				// piece (worth 2) can stay below the first.
				FristRandom [i] = UnityEngine.Random.Range(3,m_DenominatorNumbers[i]*3 );
			}

			// 整数部分
			m_IntegerTextNumbers [i] = FristRandom [i] / m_DenominatorNumbers [i];

			// 分子
			m_NumeratorNumbers [i] = FristRandom [i] % m_DenominatorNumbers [i];
			
			Second = true;

			while (Second) 
			{
				if (m_IsMultiple [i] == 1) 
				{
					// The bound 4*den - First keeps First + Second below 4 wholes, which is the
					// 4*den count buttons that InitSelectTarget creates. For example, den 4 and
					// First 9 give Temp 1..6.
					Temp = UnityEngine.Random.Range (1, m_DenominatorNumbers [i] * 4 - FristRandom [i]);
				} 

				else if (m_IsMultiple [i] == 2) 
				{
					// On level 3 each second piece counts as two first pieces, so the bound is
					// halved. For example, den 6 and First 10 give (24 - 10) / 2 = 7, so Temp is
					// 1..6.
					Temp = UnityEngine.Random.Range (1, (m_DenominatorNumbers [i] * 4 - FristRandom [i]) / 2);		
				}


				// A draw is accepted only if the second number, measured in first pieces, is below
				// the first. With den 6 and First 10, Temp 1 to 4 passes (2*4 = 8 < 10) and 5 or 6
				// is redrawn.
				if (Temp * m_IsMultiple [i] < FristRandom [i]) 
				{
					SecondRandom [i] = Temp;
					Second = false;
				} 

				else if (FristRandom [i] == 1) 
				{
					Debug.Log ("hahaha");
					Second = false;
				}
			}

			if (m_IsMultiple [i] == 1) 
			{
				m_SecondDenominatorNumbers [i] = m_DenominatorNumbers [i];
			} 

			else if (m_IsMultiple [i] == 2) 
			{
				// For example, den 6 gives a second denominator of 3; level 3 only draws even
				// values, so this division never truncates.
				m_SecondDenominatorNumbers [i] = m_DenominatorNumbers [i] / 2;
			}
			
			// For example, SecondRandom 3 over denominator 3 gives integer 1 and numerator 0, so
			// the second number has no partial unit.
			m_SecondIntegerTextNumbers [i] = SecondRandom [i] / m_SecondDenominatorNumbers [i]; 
			m_SecondNumeratorNumbers [i] = SecondRandom [i] % m_SecondDenominatorNumbers [i];
		}
	}

	
	// 编辑方法，初始化所有的预设点位
	private void InitPritAndAllDot() {
	
		// The dots are looked up only in round 0. m_FunctionGot is never destroyed, so later
		// rounds reuse these references and only set their positions again.
		if (m_currentTest == 0) {
			m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
			m_InitSelectTargetGoalDot = m_FunctionGot.transform.Find("InitSelectTargetGoalDot").gameObject;
			m_SelectTargetMoveGoalDot = m_FunctionGot.transform.Find("SelectTargetMoveGoalDot").gameObject;
			m_FristTargetGoalDot = m_FunctionGot.transform.Find("FristTargetGoalDot").gameObject;
			m_SecondTargetGoalDot = m_FunctionGot.transform.Find("SecondTargetGoalDot").gameObject;
			m_FristTargetTextGoalDot = m_FunctionGot.transform.Find ("FristTargetTextGoalDot").gameObject;
			m_SignTextGoalDot = m_FunctionGot.transform.Find ("SignTextGoalDot").gameObject;
			m_SecondTargetTextGoalDot = m_FunctionGot.transform.Find ("SecondTargetTextGoalDot").gameObject;

		}


		m_SelectButtonGoalDot.transform.position = new Vector3(0f,1f,0f);
		m_InitSelectTargetGoalDot.transform.position = new Vector3(0f,-0.2f,0f);
		// The chosen-pieces target and both column bases sit on the ground's top edge, at x = 4,
		// -4 and -1.
		m_SelectTargetMoveGoalDot.transform.position = new Vector3(4f,m_Ground.GetComponent<Renderer>().bounds.max.y,0f);
		m_FristTargetGoalDot.transform.position = new Vector3(-4f,m_Ground.GetComponent<Renderer>().bounds.max.y,0);
		m_SecondTargetGoalDot.transform.position = new Vector3(-1f,m_Ground.GetComponent<Renderer>().bounds.max.y,0);
		m_SignTextGoalDot.transform.position = new Vector3(-2.5f,-4f,0);
		
	}
	
	/// <summary>
	/// Runs from Start and again from NewTest after ClearALLTarget. InitGroup must come after
	/// InitPritAndAllDot because it reads m_SecondTargetGoalDot.
	/// </summary>
	protected override void BuildSectionUI() {
		
		// 初始化玩家
		InitPlayer ();
		
		// 初始化预设点
		InitPritAndAllDot ();
		
		// 初始化存储Obj组
		InitGroup();
		
		//1、 对线段选择的数字进行初始化，动态组合，判断是否能够放下8为整数  
		//1.1  随机产生的两个数
		//1.1.1 初始化两个随机数列表，根据难度初始点
		// 当前游戏的难度总结 
		
		// 运动结果不会超越10
		// 第二个数不会超越第一个数

		// 加法
		if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2) {
			
			// 1.2 定义一组初始选择挂卡主要控制它的各个相应的分母数
			//  m_currentLevel 为 0 1 2 级
			InitAllSelectButton(); // 初始中创建的操作按钮组，太多了，以至于一次性没办法囊括全部所以Test0特殊 
		} 
		
		else if (m_currentLevel == 3) {
			// 减法
			InitSelectTarget(m_DenominatorNumbers[m_currentTest]);

			// Level 3 skips the denominator choice and builds the count grid for the round's own
			// denominator at once. Every grid button fades in from transparent, and only the last
			// fade calls AllowClick.
			for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++) 
			{   
				// 当到了最后一个的时候的，从当前往前所有的都需要重新设置动画
				if (i != m_InitSelectButtonTargetIst.Count - 1) 
				{
					iTween.ColorFrom (m_InitSelectButtonTargetIst[i], iTween.Hash ("a", 0, "time", 0.5f));
				} 

				else 
				{
					iTween.ColorFrom (m_InitSelectButtonTargetIst[i], iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "AllowClick", "oncompletetarget", this.gameObject));
				}

				// 设置挂
				iTween.ColorTo (m_InitSelectButtonTargetIst [i].transform.Find ("ButtonTarget").gameObject, iTween.Hash ("a", 0.3f, "time", 0));
				// ButtonTarget and MarkSide are set to 0.3 alpha at once, so each button's frame
				// stays faint while its piece fades in to full.
				iTween.ColorTo (m_InitSelectButtonTargetIst [i].transform.Find ("MarkSide").gameObject, iTween.Hash ("a", 0.3f, "time", 0));
			}
		}

		//2 、 对 上下两排结果数进行计算 
		// 2.1 进行真实上下两排卡片以及分母分子的实例化处理
		InitFristTarget(); 
		
		// The sign is always "+", on level 3 as well, because JudgeResult adds the two numbers on
		// every level.
		InitSignText(ref m_SignText, m_SignTextGoalDot.transform.position,"+"); //+ - 的符号 	// 个位数的序列
		
		InitSecondTarget(); 		// 个位数的序列
		
		InitTargetFrame ();
		
		// 如果有其他合适的话可以增加化学反应之后的产品的物体啊。
		InitFloor ();
		
	}
	
	// Init Build
	private void InitPlayer(){
		
		// The player is set up and hidden here and is shown again only in Finish, after the floors
		// have risen.
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
		p_player.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		p_player.gameObject.SetActive (false);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
	}


	
	private void InitGroup(){
		
		// Each group is a root object that ClearALLTarget destroys, which takes everything
		// parented under it.
		m_SelectButtonGroup = new GameObject ("SelectButtonGroup");
		m_SelectButtonGroup.transform.position = Vector3.zero;
		
		m_SelectTargetGroup = new GameObject ("SelectTargetGroup");
		m_SelectTargetGroup.transform.position = Vector3.zero;
		
		m_TargetGroup		= new GameObject ("TargetGroup");
		m_TargetGroup.transform.position = Vector3.zero;
		
		m_MovePosGroup		= new GameObject("MovePosGroup");
		m_MovePosGroup.transform.position = Vector3.zero;
		
		m_NumberGroup		= new GameObject("NumberGroup");
		m_NumberGroup.transform.position = Vector3.zero;             // 添加+ - 字符
		
		// 用来放算式，后续的可以扩展一下就不用再创建一个点位是临时用法，改变这个点位位置即可
		m_AugendMoveGroup	= new GameObject("AugendMove");
		// Starts at the second column's base so that pieces reparented into it keep their places
		// until Augend moves the group.
		m_AugendMoveGroup.transform.position = m_SecondTargetGoalDot.transform.position;
	}

	// 创建挂卡按钮
	private void InitAllSelectButton() {
		// Builds one button per candidate denominator and names it after that denominator, for
		// example "2", "3" and "4" on level 0. All start at the goal dot under a group at the
		// origin, so CentreArrangeTarget with spacing 2 spreads three buttons to x = -2, 0, 2.
		for (int i = 0; i < m_SelectButtonNum[m_currentTest]; i++) {
			InitSelectButton(ref m_SelectButton,m_SelectButtonStartIndex[m_currentTest] + i , m_SelectButtonGoalDot.transform.position ); 
			m_SelectButton.name = (m_SelectButtonStartIndex[m_currentTest] + i).ToString();
			m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
            m_SelectButton.AddComponent<OnMouseAction>();
			m_SelectButtonIst.Add(m_SelectButton);
    	}
		// 按钮列表的按钮的排版显示
		CentreArrangeTarget(m_SelectButtonIst, 2f ,false, ArrangeType.CentreArrangeHorizontal);
	}
	
	/// <summary>
	/// Obj is passed by ref so the caller's field receives the new button. Only the first
	/// Denominator marks are turned on, which makes the strip show the denominator as divisions.
	/// </summary>
	private void InitSelectButton(ref GameObject Obj,int Denominator , Vector3 Pos ) {
		
		m_SelectButtonSideIst.Clear ();
		
		Obj = Instantiate (m_SelectButtonPrefab);
		Obj.transform.position = Pos;
		
		m_SelectButtonSide = Obj.transform.Find ("MarkSide").gameObject;
		// Moves the mark strip down by half the button width.
		m_SelectButtonSide.transform.localPosition = new Vector3 (0, -m_targetBorderX / 2 , 0);
			
		for (int i = 0; i < Denominator; i++) {
		
			// MarkSide must have at least Denominator children; GetChild throws when the index is
			// out of range.
			m_SelectButtonSide.transform.GetChild (i).gameObject.SetActive (true);
			m_SelectButtonSideIst.Add (m_SelectButtonSide.transform.GetChild (i).gameObject);
		}

		// Marks are spaced button height / Denominator apart, for example 0.25 for height 1 and
		// denominator 4, counted up from the first mark's position.
		ArrangeFixedNumberTarget (m_SelectButtonSideIst,m_targetBorderX , m_targetBorderY / Denominator, ArrangeType.OneRowRandomNumVertical, Denominator); 
	}

	// 初始化选择的卡片
	private void InitSelectTarget( int Denominator ) {

		// This start x centres a row of Denominator buttons spaced 1.5 on the dot. For example,
		// denominator 4 starts at dot.x - 2.25, so the row sits at -2.25, -0.75, 0.75 and 2.25
		// from it.
		Vector3 Pos = new Vector3 (
			(m_InitSelectTargetGoalDot.transform.position.x - (Denominator - 1)/2f * 1.5f ),
			(m_InitSelectTargetGoalDot.transform.position.y),
			0);
		// 1、创建基础的挂卡按钮
		for (int i = 0; i < Denominator * 4; i++) 
		{
			InitSelectButton(ref m_SelectButton ,Denominator , Pos);
			// The name i+1 is the count this button stands for; the input handlers parse it into
			// m_CurrentNumber.
			m_SelectButton.name = (i + 1).ToString();
			m_SelectButton.transform.parent = m_SelectTargetGroup.transform;
			m_SelectButton.GetComponent<BoxCollider2D> ().size = new Vector2 (1.5f, 1.5f);
			m_SelectButton.GetComponent<BoxCollider2D> ().offset = new Vector2 (0.12f, 0.12f);
            m_SelectButton.AddComponent<OnMouseAction>();

			// 2、创建相应的上方的卡
			InitTarget(ref m_Target , m_SelectButton.transform.Find ("CurrentTarget").gameObject, Denominator);
			// The piece sits inside CurrentTarget, and the handlers find it by the path
			// "CurrentTarget/Target", so the name set below must stay "Target".
			m_Target.transform.localPosition = new Vector3(0,(-m_targetBorderX / 2),0);
			m_Target.name = "Target";


			// After the loop, the 4*Denominator buttons are laid out in four rows of Denominator,
			// with rows and columns 1.5 apart.
			m_InitSelectButtonTargetIst.Add (m_SelectButton);

		}
		
		// 排成四行，每行Denominator个
		ArrangeTarget (m_InitSelectButtonTargetIst, 1.5f, 1.5f, ArrangeType.MoreRowFixedNumHorizontal, m_InitSelectButtonTargetIst.Count, Denominator);
	}

	// 需要被调用的Target这个物体预制的 
	private void InitTarget(ref GameObject Obj , GameObject Panent , int Denominator) { // 这个插入的东西其实就已经是，本身可以反映本身的大小了已经，可以直接获取大小了
		
		// The denominator is the index into m_TargetTypeIst, so it must be less than the number of
		// children in the package prefab; index 1 gives a whole piece.
		Obj = Instantiate (m_TargetTypeIst [Denominator ]);
		InitTargetSide (Obj);
		Obj.transform.parent = Panent.transform;
	}

	// 初始化Target上下的物体的定位
	private void InitTargetSide(GameObject Obj){
		// The "Top" and "Buttom" children are optional here; when present, Top goes 1 unit above
		// the piece origin and Buttom onto it.
		if (Obj.transform.Find ("Top")) {
			Obj.transform.Find ("Top").transform.localPosition = new Vector3 (0, 1, 0);
		}
		
		if (Obj.transform.Find ("Buttom")) {
			Obj.transform.Find ("Buttom").transform.localPosition = new Vector3 (0, 0, 0);
		}

	}
	
	// 结果最后的分数Text的值
	private void InitFraction(ref GameObject Obj , GameObject Panent , Vector3 Pos , int Denominator , int Numerator , int Integer ) {
		
		// Builds a fraction label under Panent. The part objects are stored in the shared
		// m_FractionNumber_* fields, and InitFractionTextComposing reads those fields, so it has
		// to run before another fraction is built.
		Obj = Instantiate (m_FractionNumberPrefab);
		Obj.name = "FractionText";
		Obj.transform.parent = Panent.transform;
		Obj.transform.localPosition = Pos;
		
		m_FractionNumber_IntegerText = Obj.transform.Find ("IntegerText").gameObject;

		m_FractionNumber_Fraction = Obj.transform.Find("Fraction").gameObject;
		m_FractionNumber_Line = m_FractionNumber_Fraction.transform.Find("Line").gameObject;
		m_FractionNumber_NumeratorText = m_FractionNumber_Fraction.transform.Find("NumeratorText").gameObject;
		m_FractionNumber_DenominatorText = m_FractionNumber_Fraction.transform.Find("DenominatorText").gameObject;


		if (Integer > 0) {
			m_FractionNumber_IntegerText.GetComponent<TextMesh> ().text = Integer.ToString ();
		} else {
			m_FractionNumber_IntegerText.GetComponent<TextMesh> ().text = null;
		}

		if (Numerator > 0) {
			m_FractionNumber_NumeratorText.GetComponent<TextMesh> ().text = Numerator.ToString ();
		} else {
			m_FractionNumber_NumeratorText.GetComponent<TextMesh> ().text = null;
		}

		m_FractionNumber_DenominatorText.GetComponent<TextMesh> ().text = Denominator.ToString ();
		
		InitFractionTextComposing (Denominator, Numerator, Integer);
	}

	// 初始化Fraction位置 线段大小 文字大小
	private void InitFractionTextComposing(int Denominator , int Numerator , int Integer){
		// Lays out the integer text, fraction line, numerator and denominator of the label last
		// built by InitFraction, hiding the parts a zero value leaves empty.
		float Intervel = 0;
		int IntervelCounts = 0;
		
		// The step is a quarter of m_CurrentTextInterval, 0.44 / 4 = 0.11. Each part gets one step
		// for one digit and two for two digits. For example, 12 3/4 gives 2 + 1 = 3 steps, so the
		// integer sits at x -0.33 and the fraction at +0.33.
		Intervel = m_CurrentTextInterval  / 2f / 2f;
		// 是整数 && 是整数但是带分数
		if (Integer > 0) {
			if (Numerator > 0) {

				// 第一组有整数的情况
				if(Integer > 9){
					IntervelCounts = 2;
				}
				else{
					IntervelCounts = 1;
				}
				
				// 第二组常规的分数情况
				if (Denominator > 9 || Numerator > 9) {

					IntervelCounts += 2;
					// The line's scale is 0.44 * 10 = 4.4 for one-digit parts and doubles to 8.8
					// when the numerator or denominator has two digits.
					m_FractionNumber_Line.transform.localScale = new Vector3 (m_CurrentTextInterval * 2 * 10.0f, 1, 1);
				
				} else {
					IntervelCounts += 1;
					m_FractionNumber_Line.transform.localScale = new Vector3 (m_CurrentTextInterval * 10.0f, 1, 1);
				
				}
				
				// The numerator goes 0.4 above the line and the denominator 0.4 below it.
				m_FractionNumber_NumeratorText.transform.localPosition = new Vector3 (0, (m_TextFontSize / 100f) / 2, 0);
				m_FractionNumber_DenominatorText.transform.localPosition = new Vector3 (0, -(m_TextFontSize / 100f) / 2, 0);

				// 第一组加第二组按照原有的设置定位出该分数组的偏位居中位置
				m_FractionNumber_IntegerText.transform.localPosition = new Vector3 (-(Intervel * IntervelCounts), 0f, 0);
				m_FractionNumber_Fraction.transform.localPosition = new Vector3 ((Intervel * IntervelCounts), 0f, 0);
				
			} else {

				// 整数但不带分数的情况
				m_FractionNumber_Fraction.SetActive (false);
				// An integer with no partial unit: the fraction part is hidden and the integer is
				// centred.
				m_FractionNumber_IntegerText.transform.localPosition = Vector3.zero;
			}

		} else {

			// 不是整数但是带分数的情况
			m_FractionNumber_IntegerText.SetActive (false);
				
			// No integer: the integer text is hidden and the fraction alone is centred, with the
			// same line widths as above.
			if (Denominator > 9 || Numerator > 9) {
				m_FractionNumber_Line.transform.localScale = new Vector3 (m_CurrentTextInterval * 2 * 10.0f, 1, 1);
			
			} else {
				m_FractionNumber_Line.transform.localScale = new Vector3 (m_CurrentTextInterval * 10.0f, 1, 1);
			}
			
			m_FractionNumber_NumeratorText.transform.localPosition = new Vector3 (0, (m_TextFontSize / 100f)/ 2, 0);
			m_FractionNumber_DenominatorText.transform.localPosition = new Vector3 (0, -(m_TextFontSize / 100f) / 2, 0);
			// 只有分数

			m_FractionNumber_Fraction.transform.localPosition = Vector3.zero;
        }    
    }
	
	// 初始化被选择确认的目标物体
	private void InitTargetFrame() {
        // The frame marks where the chosen pieces land. HideUnnecessarySelectTarget tints it and
        // Augend hides it.
        m_TargetFrame = Instantiate (m_TargetFramePrefab);
		m_TargetFrame.name = "TargetFrame";
		m_TargetFrame.transform.position = m_SelectTargetMoveGoalDot.transform.position;
	}
	
	// 初始化平面问题
	private void InitFloor() {
		// The floor is created hidden. ShowFloor later places its Left and Right halves, raises
		// them and shows it.
		m_Floor = Instantiate (m_FloorPrefab);
		m_Floor.name = "Floor";
		m_Floor.transform.position = Vector3.zero; 
		m_FloorLeft = m_Floor.transform.Find ("Left").gameObject;
		m_FloorRight = m_Floor.transform.Find ("Right").gameObject;
		m_Floor.SetActive (false);
	}
	
	// 初始化创建动态的文字提示（初始值，以后替换的话可以考虑对象池的做法
	private void InitSignText(ref GameObject TextTarget , Vector3 TextPos , string TextNum){
		// TextTarget is a ref so the caller's field receives the instance. It sits under
		// m_NumberGroup, so destroying that group removes it.
		TextTarget = Instantiate (m_TextMeshPrefab);
		TextTarget.name = "TextTarget";
		TextTarget.transform.parent = m_NumberGroup.transform;
		TextTarget.transform.position = TextPos;
		TextTarget.GetComponent<TextMesh> ().text = TextNum.ToString ();
	}

	// 初始化这个位置的目标位置，目前主要不可见，后面也可以显示（如上下算式是否对齐的提示）
	private void InitTargetPos(List<GameObject>Ist , int Numbers , float SizeY , Vector3 Pos){
		// Creates Numbers slots at Pos, then stacks them upward SizeY apart from the first. For
		// example, 3 slots with piece height 0.5 starting at y -4 end at -4, -3.5 and -3.
		for (int i = 0;i < Numbers; i++) {
			m_TargetPos = Instantiate (m_MovePosPrefab);
			m_TargetPos.name = "TargetPos";
			m_TargetPos.transform.parent = m_MovePosGroup.transform;
			m_TargetPos.transform.position = Pos;
			Ist.Add(m_TargetPos);
		}
		ArrangeTarget (Ist , 0 , SizeY, ArrangeType.OneRowRandomNumVertical);
	}
	
	// 创建中间移动的目标 ***(未使用)
	private void InitMoveDot(List<GameObject>Ist , int Number , Vector3 Pos){
		// Creates Number markers, all at Pos, with no arranging.
		for (int i = 0; i < Number; i++) {
			
			m_MovePos = Instantiate(m_MovePosPrefab);
			m_MovePos.name = "MoveDot";
			m_MovePos.transform.parent = m_MovePosGroup.transform;
			m_MovePos.transform.position = Pos;
			Ist.Add(m_MovePos);
		}
	}
	
	// 初始化目标模型 进行第一个Target的组合
	private void InitFristTarget() {
		
		Vector3 FatherTarget;
		// 整数形式的第一个Target 整数是几就需要几个整数的Target
		// 数目 : m_IntegerTextNumbers[m_currentTest] 
		// 卡片数目 : m_DenominatorNumbers[m_currentTest]
		if (m_IntegerTextNumbers[m_currentTest] > 0) {	// 带分数的常规形式

			for (int i = 0; i < m_IntegerTextNumbers[m_currentTest]; i++) {
				InitTarget (ref m_Target, m_TargetGroup, 1);

				Set_Start_MoveTarget (m_Target, 2);

				m_Target.GetComponent<SpriteRenderer> ().color = m_TargetColor;
				m_Target.transform.position = m_FristTargetGoalDot.transform.position;
				m_Target.SetActive (true);
				m_FristIntegerTargetIst.Add (m_Target);
			}
			
			// m_Target is the last piece created, used here only for its height.
			ArrangeTarget (m_FristIntegerTargetIst, 0, m_Target.GetComponent<SpriteRenderer> ().bounds.size.y, ArrangeType.OneRowRandomNumVertical);
		
		}
		
		// 则是展示的分子部分的卡片，若没有整数，或者 1/3这种直接生成分母分子的子卡片
		// 需要的是DenominatorNumbers的大小
		for (int i = 0; i < m_IntegerTextNumbers[m_currentTest]*m_DenominatorNumbers[m_currentTest]+m_NumeratorNumbers[m_currentTest]; i++) {
			
			
			// The loop runs integer*den + numerator times, which equals FristRandom, so the
			// fraction pieces alone make up the whole number. For example, 2 1/4 gives 9 quarter
			// pieces.
			InitTarget (ref m_Target, m_TargetGroup, m_DenominatorNumbers [m_currentTest]);
			
			m_Target.GetComponent<SpriteRenderer> ().color = m_TargetColor;
			
			m_Target.transform.position = m_FristTargetGoalDot.transform.position;
			m_Target.SetActive (true);
			
			m_TargetIst.Add (m_Target);
		}
		
		// Stacks the fraction pieces upward from the base, one piece height apart.
		ArrangeTarget (m_TargetIst, 0, m_Target.GetComponent<SpriteRenderer> ().bounds.size.y , ArrangeType.OneRowRandomNumVertical);
		
		// Only a partial unit gets an outline. With whole pieces it goes 1.5 button heights above
		// the top whole piece; otherwise it goes half a button height above the base. It is faded
		// to 0.3 alpha.
		if (m_NumeratorNumbers [m_currentTest] > 0) {
			
			if (m_IntegerTextNumbers [m_currentTest] > 0) {

				FatherTarget = new Vector3 (m_FristIntegerTargetIst [m_IntegerTextNumbers [m_currentTest] - 1].transform.position.x, m_FristIntegerTargetIst [m_IntegerTextNumbers [m_currentTest] - 1].transform.position.y + m_targetBorderY * 1.5f, 0);
			} 

			else {

				FatherTarget = new Vector3 (m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2 , 0);
			}
			
			// 生成 1/3这种直接生成分母分子的子选择卡片按钮
			InitSelectButton (ref m_FristSelectTarget, m_DenominatorNumbers [m_currentTest], FatherTarget);
			m_FristSelectTarget.transform.parent = m_TargetGroup.transform;
			
			iTween.ColorTo (m_FristSelectTarget, iTween.Hash ("a", 0.3f, "time", 0.5f));
			
			m_FristSelectTarget.SetActive (true);

		}
	}
	
	// 初始化目标模型
	// 和上方的大同小异就不解释了
	private void InitSecondTarget() {
		
		Vector3 FatherTarget;
		// Built the same way as the first column, but at m_SecondTargetGoalDot and with
		// m_SecondDenominatorNumbers as the piece size.
		if (m_SecondIntegerTextNumbers [m_currentTest] > 0) {

			for (int i = 0; i < m_SecondIntegerTextNumbers [m_currentTest]; i++) {
				InitTarget (ref m_Target, m_TargetGroup, 1);

				Set_Start_MoveTarget (m_Target, 2);

				m_Target.GetComponent<SpriteRenderer> ().color = m_TargetColor;
				m_Target.transform.position = m_SecondTargetGoalDot.transform.position;
				m_Target.SetActive (true);

				m_SecondIntegerTargetIst.Add (m_Target);
			}
			
			ArrangeTarget (m_SecondIntegerTargetIst, 0, m_Target.GetComponent<SpriteRenderer> ().bounds.size.y, ArrangeType.OneRowRandomNumVertical);
		
		}

		// The count equals SecondRandom; on level 3 these pieces come from the half-denominator
		// entry of m_TargetTypeIst.
		for (int i = 0; i < m_SecondIntegerTextNumbers[m_currentTest]*m_SecondDenominatorNumbers[m_currentTest]+m_SecondNumeratorNumbers[m_currentTest]; i++) {
			
			
			InitTarget(ref m_Target, m_TargetGroup, m_SecondDenominatorNumbers[m_currentTest]);

			m_Target.GetComponent<SpriteRenderer>().color = m_TargetColor;
			
			m_Target.transform.position = m_SecondTargetGoalDot.transform.position;
			m_Target.SetActive (true);

			m_SecondTargetIst.Add(m_Target);
		}

		ArrangeTarget (m_SecondTargetIst, 0, m_Target.GetComponent<SpriteRenderer> ().bounds.size.y , ArrangeType.OneRowRandomNumVertical);

		// The outline's x follows the second column and its y is placed as in InitFristTarget;
		// m_SecondSelectTarget, like the first outline, is destroyed with m_TargetGroup.
		if (m_SecondNumeratorNumbers [m_currentTest] > 0) {

			// 第二列上方的按钮，先调整一下他们中心对齐的问题，然后B目前需要对齐的是X坐标，不用对齐Y坐标
			if (m_SecondIntegerTextNumbers [m_currentTest] > 0) {

				FatherTarget = new Vector3 (m_SecondIntegerTargetIst [m_SecondIntegerTextNumbers [m_currentTest] - 1].transform.position.x, m_SecondIntegerTargetIst [m_SecondIntegerTextNumbers [m_currentTest] - 1].transform.position.y + m_targetBorderY * 1.5f, 0);
			} 

			else {

				FatherTarget = new Vector3 (m_SecondTargetGoalDot.transform.position.x, m_SecondTargetGoalDot.transform.position.y + m_targetBorderY / 2, 0);
			}
			
			// 生成 1/3这种直接生成分母分子的子选择卡片按钮
			InitSelectButton (ref m_SecondSelectTarget, m_SecondDenominatorNumbers [m_currentTest], FatherTarget);
			m_SecondSelectTarget.transform.parent = m_TargetGroup.transform;
			
			iTween.ColorTo (m_SecondSelectTarget, iTween.Hash ("a", 0.3f, "time", 0.5f));
			
			m_SecondSelectTarget.SetActive (true);
		}
	}

	
	// *** 排序方法 ***
	// 排列Target
	// 固定数量一行排列的挂卡排序
	private void ArrangeFixedNumberTarget(List<GameObject> Ist ,float ObjdistanceX , float ObjdistanceY, ArrangeType arrangeType , int FixedNum) {
		
		// Places items 1 to FixedNum-1, each relative to the one before it, and leaves item 0
		// where it is. Ist must hold at least FixedNum items, and an empty list does nothing.
		if (Ist.Count > 0) {
			switch (arrangeType) {
				// 水平 || 垂直 
				
				case ArrangeType.OneRowRandomNumHorizontal:
					
					for (int i = 1; i < FixedNum; i++) {
						
						Ist [i].transform.position = Ist [(i - 1)].transform.position + ObjdistanceX * (new Vector3 (1, 0, 0));
						
					}
					break;
					
					
				case ArrangeType.OneRowRandomNumVertical:
				
					for (int i = 1; i < FixedNum; i++) {
						
						Ist [i].transform.position = Ist [(i - 1)].transform.position + ObjdistanceY * (new Vector3 (0, 1, 0));
					}
					break;
			}
		}

	}
	
	// 组合相邻分组排列
	private void GroupArrangeTarget(List<GameObject> Ist , float ObjdistanceX , int SeveralGroup , float GroupObjdistanceX) {

		// Steps each item right by ObjdistanceX from the previous one and adds GroupObjdistanceX
		// before every index that is a multiple of SeveralGroup. For example, SeveralGroup 3 puts
		// the wider gap before indices 3 and 6. An empty list only logs an error.
		if (Ist.Count > 0) {

			for (int i = 1; i < Ist.Count; i++) {
				
				// 同一组距离小 不同组距离大
				if ( i == (i / SeveralGroup) * SeveralGroup  &&  i > 1) {
					// The extra gap is added on top of the normal spacing, not instead of it.
					Ist [i].transform.position = Ist [(i - 1)].transform.position + (GroupObjdistanceX + ObjdistanceX) * (new Vector3 (1, 0, 0));
					
				} 
				
				else {
					Ist [i].transform.position = Ist [(i - 1)].transform.position + ObjdistanceX * (new Vector3 (1, 0, 0));
				}
			}
			
		} else {
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
		
	}
	
	// 多种可选重载方法
	// 多行固定个数数量排列
	private void ArrangeTarget(List<GameObject> Ist , float ObjdistanceX , float ObjdistanceY, ArrangeType arrangeType , int Sum , int Num) {
		
	
		// The number of rows or columns is Count / Num rounded up, so 12 items with Num 4 give 3;
		// Sum is not read.
		if (Ist.Count > 0) {
			
			switch (arrangeType) {
				// Vertical: each column's first item goes ObjdistanceX right of the previous
				// column's first, and the following items step up by ObjdistanceY.
				case ArrangeType.MoreRowFixedNumVertical:
					
					for (int i = 0; i < ( ((Ist.Count % Num) == 0) ? Ist.Count / Num : Ist.Count / Num + 1 ); i ++ ) {
						
						if (i * Num != 0) {
							Ist [ i * Num ].transform.position = Ist [ i * Num - Num ].transform.position + ObjdistanceX * (new Vector3 (1, 0, 0));
						}
						
						for (int j = 1 + i * Num ; j < Ist.Count; j++) {
							
							Ist [ j ].transform.position = Ist [(j - 1)].transform.position + ObjdistanceY * (new Vector3 (0, 1, 0));
						}
					}
					break;
					
				// Horizontal: each row's first item goes ObjdistanceY above the previous row's
				// first. The inner loop steps every later item to the right, and later rows
				// overwrite the items beyond their own row, so the final layout is rows of Num.
				case ArrangeType.MoreRowFixedNumHorizontal:
					
					
					for (int i = 0; i < ( ((Ist.Count % Num) == 0) ? Ist.Count / Num : Ist.Count / Num + 1 ); i ++ ) {
						
						if (i * Num != 0) {
							Ist [ i * Num ].transform.position = Ist [ i * Num - Num ].transform.position + ObjdistanceY * (new Vector3 (0, 1, 0));
						}
						
						for (int j = 1 + i * Num ; j < Ist.Count; j++) {
							Ist [j].transform.position = Ist [(j - 1)].transform.position + ObjdistanceX * (new Vector3 (1, 0, 0));
						}
					}
					break;
			}
			
		} else {
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
		
	}

	// 固定个数的数量重载
	private void ArrangeTarget(List<GameObject> Ist , float ObjdistanceX , float ObjdistanceY, ArrangeType arrangeType ) {
		
		// One row only. Each item from index 1 is placed at the previous one plus the spacing on
		// one axis; callers here pass 0 for the axis they don't use.
		if (Ist.Count > 0) {
			
			switch (arrangeType) {
				// 水平 || 垂直 
				case ArrangeType.OneRowRandomNumHorizontal:
					
					for (int i = 1; i < Ist.Count; i++) {
						
						Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * (new Vector3 (1, 0, 0));
					}
					break;
					
					
				case ArrangeType.OneRowRandomNumVertical:
				
					for (int i = 1; i < Ist.Count; i++) {
							Ist [i].transform.position = Ist [(i - 1)].transform.position + ObjdistanceY * (new Vector3 (0, 1, 0));
					}
					break;
			}
		
		} else {
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	
	// 居中排序的方法
	private void CentreArrangeTarget(List<GameObject> Ist , float Objdistance ,bool IsTween , ArrangeType arrangeType ) {
		
		// Spreads items on one axis around their current positions. With an even count, the two
		// middle items move by half the spacing and each further item by one more spacing, so 4
		// items at x 0 with spacing 2 end at -3, -1, 1 and 3. With an odd count the middle item
		// stays, so 3 items end at -2, 0 and 2.
		if (Ist.Count > 0) {

			switch (arrangeType) {
				case ArrangeType.CentreArrangeHorizontal:
					
					// 当选择元素为单个的时候直接返回 不进行操作
					if (Ist.Count == 1) {
						// A single item is left where it is.
						return;
					}

					// 按钮数量为偶数，分别进行左右两侧的排列操作
					if ((Ist.Count % 2) == 0) {
						
						// 目标值，偏移部分
						float XpositionOff = Objdistance / 2.0f;
						// 左侧的选择按钮的排序，是以这个范围设置
						for (int i = (Ist.Count / 2 - 1); i >= 0; i--) {
							if (i == (Ist.Count / 2 - 1)) {
								if (IsTween) {
									iTween.MoveTo (Ist [((Ist.Count / 2) - 1)], iTween.Hash ("x", (Ist [((Ist.Count / 2) - 1)].transform.position.x - XpositionOff), "time", 1f, "easeType", iTween.EaseType.easeInOutBack));
								} 
								
								else {
									// This writes localPosition from world coordinates, which
									// places items correctly when their parent sits at the origin,
									// as m_SelectButtonGroup does.
									Ist [((Ist.Count / 2) - 1)].transform.localPosition = new Vector3 (Ist [((Ist.Count / 2) - 1)].transform.position.x - XpositionOff, Ist [((Ist.Count / 2) - 1)].transform.position.y, Ist [((Ist.Count / 2) - 1)].transform.position.z);
								}
								
								// XpositionOff是目录值减去一半的结果，所以一半值需要再去计算一次
								XpositionOff += Objdistance;
								
							} 

							else {
								if (IsTween) {
									iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x - XpositionOff, "easeType", iTween.EaseType.easeInOutBack, "time", 1f));
								} 

								else {
									
									Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - XpositionOff, Ist [i].transform.position.y, Ist [i].transform.position.z);
								}
								XpositionOff += Objdistance;
							}
						}
						
						// 右侧的选择按钮排序
						float XpositionOff2 = Objdistance / 2.0f;
						for (int i = Ist.Count / 2; i < Ist.Count; i++) {
							
							if (i == Ist.Count / 2) {
								if (IsTween) {
									iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("x", Ist [Ist.Count / 2].transform.position.x + XpositionOff2, "easeType", iTween.EaseType.easeInOutBack, "time", 1f));
								} 
								
								else {
									Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x + XpositionOff2, Ist [Ist.Count / 2].transform.position.y, Ist [Ist.Count / 2].transform.position.z);
								}
								
								XpositionOff2 += Objdistance;
							} 

							else {
								if (IsTween) {
									iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x + XpositionOff2, "easeType", iTween.EaseType.easeInOutBack, "time", 1f)); 
								} 

								else {
									Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + XpositionOff2, Ist [i].transform.position.y, Ist [i].transform.position.z);
								}
								
								XpositionOff2 += Objdistance;
							}
						}
					  	
						// Sting.Count按钮个数是奇数的时候，存在一个中心点的位置，所以需要相应的计算
					} 
					
					else {
						
						float XpositionOff = Objdistance;
						for (int i = (Ist.Count / 2 - 1); i >= 0; i--) {
							
							if (IsTween) {
								// With IsTween set and an odd count, offsets are taken from this
								// manager's own position rather than from each item's position.
								iTween.MoveTo (Ist [i], iTween.Hash ("x", this.transform.position.x - XpositionOff, "easeType", iTween.EaseType.easeInOutBack, "time", 1f));
							} 

							else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - XpositionOff, Ist [i].transform.position.y, Ist [i].transform.position.z);
							}
							XpositionOff += Objdistance;
						}
						
						float XpositionOff2 = Objdistance;
						for (int i = (Ist.Count / 2 + 1); i < Ist.Count; i++) {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("x", this.transform.position.x + XpositionOff2, "easeType", iTween.EaseType.easeInOutBack, "time", 1f));
							} 

							else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + XpositionOff2, Ist [i].transform.position.y, Ist [i].transform.position.z);
							}
							XpositionOff2 += Objdistance;
						}
					}
					
					break;
					
					// 垂直排序
				case ArrangeType.CentreArrangeVertical:
					
					// Vertical centring mirrors the horizontal case on y.
					if (Ist.Count == 1) {
						return;
					}

					if ((Ist.Count % 2) == 0) {
						
						float YpositionOff = Objdistance / 2.0f;
						for (int i = (Ist.Count / 2 - 1); i >= 0; i--) {
							if (i == (Ist.Count / 2 - 1)) {
								if (IsTween) {
									iTween.MoveTo (Ist [((Ist.Count / 2) - 1)], iTween.Hash ("y", (Ist [((Ist.Count / 2) - 1)].transform.position.y - YpositionOff), "time", 1f, "easeType", iTween.EaseType.easeInOutBack));
								} 

								else {
									Ist [((Ist.Count / 2) - 1)].transform.localPosition = new Vector3 (Ist [((Ist.Count / 2) - 1)].transform.position.x, Ist [((Ist.Count / 2) - 1)].transform.position.y - YpositionOff, Ist [((Ist.Count / 2) - 1)].transform.position.z);
								}
								YpositionOff += Objdistance;
							} 

							else {
								if (IsTween) {
									iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y - YpositionOff, "easeType", iTween.EaseType.easeInOutBack, "time", 1f));
								} 

								else {
									Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - YpositionOff, Ist [i].transform.position.z);
								}
								YpositionOff += Objdistance;
							}
						}
						
						float YpositionOff2 = Objdistance / 2.0f;
						for (int i = Ist.Count / 2; i < Ist.Count; i++) {
							if (i == Ist.Count / 2) {
								if (IsTween) {
									iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("y", Ist [Ist.Count / 2].transform.position.y + YpositionOff2, "easeType", iTween.EaseType.easeInOutBack, "time", 1f));
								} 

								else {
									Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x, Ist [Ist.Count / 2].transform.position.y + YpositionOff2, Ist [Ist.Count / 2].transform.position.z);
								}
								YpositionOff2 += Objdistance;
							} 

							else {
								if (IsTween) {
									iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y + YpositionOff2, "easeType", iTween.EaseType.easeInOutBack, "time", 1f));
								} 

								else {
									Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + YpositionOff2, Ist [i].transform.position.z);
								}
								YpositionOff2 += Objdistance;
							}
						}
						
					} 
					
					else {
						
						float YpositionOff = Objdistance;
						for (int i = (Ist.Count / 2 - 1); i >= 0; i--) {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("y", this.transform.position.y - YpositionOff, "easeType", iTween.EaseType.easeInOutBack, "time", 1f));
							} 

							else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - YpositionOff, Ist [i].transform.position.z);
							}
							YpositionOff += Objdistance;
						}
						
						float YpositionOff2 = Objdistance;
						for (int i = (Ist.Count / 2 + 1); i < Ist.Count; i++) {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("y", this.transform.position.y + YpositionOff2, "easeType", iTween.EaseType.easeInOutBack, "time", 1f));
							} 

							else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + YpositionOff2, Ist [i].transform.position.z);
							}
							YpositionOff2 += Objdistance;
						}
					}
					break;
			}
		} else {
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	// 重新尝试当前游戏
	private void RedoCurrentTest() {
		
		// Ignored while an animation runs. It hides the confirm button, clears the result and
		// rebuilds; m_currentTest is unchanged, so the same round comes back.
		if (!m_duringAnimation) {
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}
	// MOUSE ACTIONS
	private void iOSMouseActions(GameObject sender, string eventString){
		
		// Tablet flow. Touching a grid button only previews the count and turns on the confirm
		// button, and the confirm press commits it. A denominator button commits on "up" after a
		// "down" on it.
		switch (eventString) {

			case "enter":
			{
				// 挂卡按钮
				if (m_buttonName.transform.parent.name == "SelectTargetGroup") {
					
					// 保持所有的挂卡按钮原样，当前进来的对象进行高亮设置
					for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++) {
						// All grid pieces are reset to white before the first m_CurrentNumber are
						// coloured, so a smaller later choice leaves no old highlight.
						m_InitSelectButtonTargetIst [i].transform.Find ("CurrentTarget/Target").GetComponent<SpriteRenderer> ().color = Color.white;
					}

					// 赋值
					m_CurrentNumber = int.Parse (m_buttonName.name);
					for (int i = 0; i < m_CurrentNumber; i++) {
						m_InitSelectButtonTargetIst [i].transform.Find ("CurrentTarget/Target").GetComponent<SpriteRenderer> ().color = m_SelectButtonColor;
					}
					
					// 开启确认按钮
					ChangeiOSConfirmButton(true);
				}
				break;
			}

			case "exit":
			{
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
					// 当前离开的对象就是按下的对象的时候
					if (m_IsSelectButtonClick == m_buttonName) {
						m_IsSelectButtonClick = null;

						// 边框保持原样
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);

						// 对象保持原样
						m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = Color.white;


						// 线段保持原样
						for(int i = 0 ; i < m_buttonName.transform.Find("MarkSide").childCount;i ++){

							if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){

								m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;

							}
						}
					}
				}

				break;
			}

			case "down":
				{
					// The confirm press uses m_CurrentNumber from the last grid touch, because
					// MouseActions never stores the confirm button in m_buttonName.
					if (sender == p_iOSConfirmButton) {

						// 对选中的对象进行颜色区分，当前选中的对象不一定是已经在鼠标移动后选中的对象，比较特殊
						for (int i = 0; i < m_CurrentNumber; i++) {
			
							m_InitSelectButtonTargetIst [i].transform.Find ("CurrentTarget/Target").GetComponent<SpriteRenderer> ().color = m_SelectButtonColor; 
						}
						
						// 持有隐藏功能，动画完成以后再次解除布尔值
						m_duringAnimation = true;
						
						// HideUnnecessarySelectTarget at 0.2 s moves the chosen pieces out of
						// their buttons before MoveSelectTarget at 1.0 s measures and moves them.
						Invoke ("HideUnnecessarySelectTarget", 0.2f);
						Invoke ("MoveSelectTarget", 1.0f);
						
						// 隐藏当前的确认按钮
						ChangeiOSConfirmButton(false);

					} 

					else {
						if (m_buttonName.transform.parent.name == "SelectButtonGroup") {

							// Remembers the pressed button so that "exit" can restore it and "up"
							// can commit it.
							m_IsSelectButtonClick = m_buttonName;

							m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
							m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;

							for(int i = 0 ; i < m_buttonName.transform.Find("MarkSide").childCount;i ++){

								if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
									m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = m_LineColor;
								}
							}
							m_CurrentDenominator = int.Parse (m_buttonName.name);
						}
					}
				break;
				}
					
			   case "up":
				{
	
				// The commit uses the button that receives "up", and it happens only if a press
				// was recorded.
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
						
					// 当前有按下的对象的时候
					if (m_IsSelectButtonClick != null) {
						m_IsSelectButtonClick = null;
	
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
						m_CurrentDenominator = int.Parse (m_buttonName.name);
						
						// 线段变回
						for(int i = 0 ; i < m_buttonName.transform.Find("MarkSide").childCount; i ++){
							
							if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
								
								m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
							}
						}
		             
						// 选中对象颜色的改变					
						m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = new Color32(210,210,210,255);
						
						// 持有隐藏功能，动画完成以后再次解除布尔值
						m_duringAnimation = true;
						
						// The denominator buttons fade out over 0.5 s starting at 0.5 s, so the
						// grid built at 1.0 s appears only after they are gone.
						Invoke ("HideSelectButton", 0.5f);
						
						Invoke ("ClickInitSelectNumerator", 1.0f);
					}
				}
				break;
				}
			}

		}
	
	/// <summary>
	/// Checks run in order: a running animation blocks all input, then the base class handles the
	/// event, then the block flag, the redo button and status-bar children are checked, and only
	/// then the game buttons.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		
		if (m_duringAnimation)
			return;
		
		base.MouseActions(sender,eventString);

		if (p_blocked)	return;
		
		if (sender == p_redo && eventString == "down")	{
			RedoCurrentTest();
		}
		
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// 去除对确认按钮的处理，单独对确认按钮进行处理，而不需要进行其他的操作
		if (sender != p_iOSConfirmButton) {
			// Keeping the confirm button out of m_buttonName keeps the last touched game button
			// known when confirm is pressed.
			m_buttonName = sender;
		}

		// Tablets use the preview-and-confirm flow; other devices preview on hover and commit on
		// click with no confirm button.
		if (ResourceManager.Instance.isTablet) {
			
			iOSMouseActions(sender, eventString);
		} 
		
		else {
			
			// Desktop: "enter" highlights a denominator button or previews a count, and "down"
			// commits it directly.
			switch (eventString) {


				// MouseEnter 事件
				case "enter": 
				{
					// 挂卡按钮
					if (m_buttonName.transform.parent.name == "SelectButtonGroup")	
					{
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
						m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
						for(int i = 0 ; i < m_buttonName.transform.Find("MarkSide").childCount; i ++){
							if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
								m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = m_LineColor;
							}
						}
						m_CurrentDenominator = int.Parse (m_buttonName.name);
					}
					  	
					// 挂卡按钮
					if (m_buttonName.transform.parent.name == "SelectTargetGroup") {
						m_CurrentNumber = int.Parse (m_buttonName.name);
						for (int i = 0; i < m_CurrentNumber; i++) {
							
							m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
						}
					}
					break;
				}

				// MouseExit 事件
				case "exit": 
				{

					if (m_buttonName.transform.parent.name == "SelectButtonGroup") {


						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
						m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = Color.white;
						for(int i = 0 ; i < m_buttonName.transform.Find("MarkSide").childCount;i ++){
							if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
								m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
							}
						}
				}
					
					// Leaving any grid button clears the whole preview.
					if (m_buttonName.transform.parent.name == "SelectTargetGroup") {
						for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++) {
							
							m_InitSelectButtonTargetIst [i].transform.Find ("CurrentTarget/Target").GetComponent<SpriteRenderer> ().color = Color.white;
						}
					}
					break;
				}
				
				
				// MouseDown 事件
				case "down": 
				{
					
					// A click on a denominator button reads the denominator from its name and
					// greys the button. The buttons hide at 0.5 s and the matching grid is built
					// at 1.0 s; AllowClick, called at the end of the grid fade, turns input back
					// on.
					if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
						
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
						m_CurrentDenominator = int.Parse (m_buttonName.name);
						
						// 线段变回
						for(int i = 0 ; i < m_buttonName.transform.Find("MarkSide").childCount; i ++){
							
							if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
								
								m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
							}
						}
						
						// 选中对象颜色的改变					
						m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = new Color32(210,210,210,255);
						
						// 持有隐藏功能，动画完成以后再次解除布尔值
						m_duringAnimation = true;
						
						Invoke ("HideSelectButton", 0.5f);
						
						Invoke ("ClickInitSelectNumerator", 1.0f);
					}
					
					
					// A click on a grid button commits that count; the pieces are detached at 0.5
					// s and moved at 1.0 s.
					if (m_buttonName.transform.parent.name == "SelectTargetGroup") {
						m_CurrentNumber = int.Parse (m_buttonName.name);
						for (int i = 0; i < m_CurrentNumber; i++) {
							
							m_InitSelectButtonTargetIst [i].transform.Find ("CurrentTarget/Target").GetComponent<SpriteRenderer> ().color = m_SelectButtonColor;
						}
						
						// 持有隐藏功能，动画完成以后再次解除布尔值
						m_duringAnimation = true;
						
						Invoke ("HideUnnecessarySelectTarget", 0.5f);
						Invoke ("MoveSelectTarget", 1.0f);
					}
					break;
				}	
			}
		
		}

	}
	
	// 上卡片模式添加
	private void Set_Start_MoveTarget(GameObject Obj , int AscendNum) {

		// Raises the sorting order of the piece and of its Top and Buttom children by AscendNum.
		// Both children must exist, because Find's result is used with no null check.
		// Set_End_MoveTarget takes off the same amount.
		if (Obj.GetComponent<SpriteRenderer> ()) {
			Obj.GetComponent<SpriteRenderer> ().sortingOrder += AscendNum;
		}

		if(Obj.transform.Find("Top").GetComponent<SpriteRenderer>()){
			Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder += AscendNum;
		}

		if (Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>()) {
			Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder += AscendNum;
		}
		
	}
	/// <summary>
	/// Must receive the same AscendNum that Set_Start_MoveTarget added, or the piece's layering
	/// stays shifted.
	/// </summary>
	private void Set_End_MoveTarget(GameObject Obj , int AscendNum){
		if (Obj.GetComponent<SpriteRenderer> ()) {
			Obj.GetComponent<SpriteRenderer> ().sortingOrder -= AscendNum;
		}

		
		if(Obj.transform.Find("Top").GetComponent<SpriteRenderer>()){
			Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder -= AscendNum;
		}

		
		if (Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>()) {
			Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder -= AscendNum;
		}
	}

	// 参数一 ：当前移动的物体列表 参数二 ： 参考比对的列表
	private void MoveLineDotList(List<GameObject> Ist ,List<GameObject> targetIst , float OffsetX ,float OffsetY , string MethodName) {
		// InitMoveDot 中生成的点位列表根据InitSelectTargetIst中的点位列表进行横坐标对齐，上移侧移
		
		float DelayTime = 0;
		
		// Each item moves to the matching targetIst item plus the offset after a 0.5 s delay. Only
		// the last item's tween names MethodName, which iTween calls on this object when that
		// tween ends.
		for (int i = 0; i < Ist.Count; i++) {
			DelayTime = 0.5f;
			
			if (i == (Ist.Count - 1)) {
				iTween.MoveTo (Ist [i], iTween.Hash (
					"position", new Vector3 (targetIst [i].transform.position.x + OffsetX, targetIst [i].transform.position.y + OffsetY, 0),
					"time", 0.5f,
					"delay", DelayTime,
					"easetype", iTween.EaseType.easeInOutBack,
					"oncomplete", MethodName,
					"oncompletetarget", this.gameObject)
				);
			} else {
				
				iTween.MoveTo (Ist [i], iTween.Hash (
					"position", new Vector3 (targetIst [i].transform.position.x + OffsetX, targetIst [i].transform.position.y + OffsetY, 0),
					"time", 0.5f,
					"delay", DelayTime,
					"easetype", iTween.EaseType.easeInOutBack)
				);
			}
		}
	}

	// 列表物体移动的方法
	private void MoveTargetList(List<GameObject> Ist , List<GameObject> targetIst){
		
		float DelayTime = 0;

		for (int i = 0 ; i < Ist.Count;i++)
		{
			// The delay grows by 0.1 s per piece so the pieces leave one after another; every
			// tween lasts 1 s, so the last piece lands last.
			DelayTime += 0.1f ;

			// Earlier pieces are raised more: with 3 pieces the amounts are 15, 10 and 5.
			// SetSelectTargetMoveAfter receives the index through "oncompleteparams" and takes off
			// the same amount.
			Set_Start_MoveTarget(Ist[i], Ist.Count * 5 - i * 5);

			iTween.MoveTo (Ist [i], iTween.Hash (
				"position", new Vector3 (targetIst [i].transform.position.x, targetIst [i].transform.position.y, 0),
				"time", 1,
				"delay", DelayTime,
				"easetype",iTween.EaseType.easeInOutBack,
				"oncomplete","SetSelectTargetMoveAfter",
				"oncompleteparams", i,
				"oncompletetarget", this.gameObject));
		}
	}
	

	// 隐藏挂卡卡片
	private void HideSelectButton() {
		// Fades each denominator button to transparent, then Hide deactivates it when its fade
		// ends.
		for (int i = 0; i < m_SelectButtonIst.Count; i++) {
			iTween.ColorTo (m_SelectButtonIst [i], iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_SelectButtonIst [i], "oncompletetarget", this.gameObject));
		}
	}
	// 失活
	private void Hide(GameObject Obj) {
		Obj.SetActive (false);
	}
	
	
	// 按钮对不同的选择的挂卡
	private void ClickInitSelectNumerator() {
		
		// Builds the count grid for the chosen denominator and fades it in exactly as
		// BuildSectionUI does on level 3, with AllowClick on the last button's fade.
		InitSelectTarget (m_CurrentDenominator);
		for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++) {
			if (i != m_InitSelectButtonTargetIst.Count - 1) {
				iTween.ColorFrom (m_InitSelectButtonTargetIst [i], iTween.Hash ("a", 0, "time", 0.5f));
			} 

			else {
				iTween.ColorFrom (m_InitSelectButtonTargetIst [i], iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "AllowClick", "oncompletetarget", this.gameObject));
			}

			iTween.ColorTo (m_InitSelectButtonTargetIst [i].transform.Find ("ButtonTarget").gameObject, iTween.Hash ("a", 0.3f, "time", 0));
			iTween.ColorTo (m_InitSelectButtonTargetIst [i].transform.Find ("MarkSide").gameObject, iTween.Hash ("a", 0.3f, "time", 0));
		}
	}

	// 解禁点击
	private void AllowClick() {
		m_duringAnimation = false;
	}
	

	
	// 挂卡卡片隐藏
	private void HideUnnecessarySelectTarget() {
		
		// The chosen pieces are moved into m_TargetGroup before every grid button fades and is
		// deactivated; while still inside their buttons, Hide would deactivate them too. Setting
		// Transform.parent keeps their world positions.
		for (int i = 0; i < m_CurrentNumber; i++) {
			m_InitSelectTargetIst.Add (m_InitSelectButtonTargetIst [i].transform.Find ("CurrentTarget/Target").gameObject);
			m_InitSelectButtonTargetIst [i].transform.Find ("CurrentTarget/Target").parent = m_TargetGroup.transform;
		}

		for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++) {
			
			iTween.ColorTo (m_InitSelectButtonTargetIst [i], iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_InitSelectButtonTargetIst [i], "oncompletetarget", this.gameObject));
		}

		// 点击确认以后改变当前挂卡边框的颜色
		m_TargetFrame.GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
	}
	
	// 移动方法
	private void MoveSelectTarget() {
		
		// Uses the height of the first chosen piece to space one slot per chosen piece above
		// m_SelectTargetMoveGoalDot, then flies piece i to slot i. Grid names start at 1, so at
		// least one piece is always chosen.
		float PosY = m_InitSelectTargetIst [0].GetComponent<SpriteRenderer> ().bounds.size.y;
		InitTargetPos (m_TargetPosIst, m_CurrentNumber, PosY, m_SelectTargetMoveGoalDot.transform.position);
		MoveTargetList (m_InitSelectTargetIst, m_TargetPosIst);
	}
	
	// 卡片设置
	private void SetSelectTargetMoveAfter(int I) {
		
		// 移动完成以后对当前部分进行动画判定
		Set_End_MoveTarget (m_InitSelectTargetIst [I], m_InitSelectTargetIst.Count * 5 - I * 5 );
		
		// When the last piece has landed, the sign fades out and its completion starts Augend.
		if (I == (m_InitSelectTargetIst.Count - 1)) {

			iTween.ColorTo (m_SignText, iTween.Hash ("a", 0, "time", 1f, "oncomplete", "Augend", "oncompletetarget", this.gameObject));
		}

	}

	// 相应的第一个上卡片的展示
	private void Augend() {

		// Hides both partial-unit outlines and the frame so that only the pieces remain for the
		// stacking move.
		if (m_FristSelectTarget) {
			m_FristSelectTarget.SetActive (false);
		}

		if (m_SecondSelectTarget) {
			m_SecondSelectTarget.SetActive (false);
		}
		
		if (m_TargetFrame) {
			m_TargetFrame.SetActive (false);
		}
		
		for (int i = 0; i < m_TargetIst.Count; i++) {
			
			m_TargetIst [i].SetActive (true);
		}
		
		for (int i = 0; i < m_SecondTargetIst.Count; i++) {
			
			m_SecondTargetIst [i].SetActive (true);
		}

		// 可以移动的高度
		m_SecondTargetMoveHigh = m_TargetIst [0].GetComponent<SpriteRenderer> ().bounds.size.y * (m_TargetIst.Count);  
		
		// The line above stores the first column's height as piece height times piece count, for
		// example 9 pieces of 0.5 give 4.5. Both kinds of second-column piece then go under one
		// group, so a single tween moves them together.
		for (int i = 0; i < m_SecondTargetIst.Count; i++) {
			m_SecondTargetIst [i].transform.parent = m_AugendMoveGroup.transform;
		}
		
		for (int i = 0; i < m_SecondIntegerTargetIst.Count; i++) {
			m_SecondIntegerTargetIst [i].transform.parent = m_AugendMoveGroup.transform;
		}
		
		// The first leg goes to the sign's x and 1 unit above the top of the first column, so the
		// second column clears it before dropping down in TwoMove.
		iTween.MoveTo (m_AugendMoveGroup, iTween.Hash (
			"x", m_SignTextGoalDot.transform.position.x,
			"y", m_FristTargetGoalDot.transform.position.y + m_SecondTargetMoveHigh + 1,
			"speed" , m_MinuendMoveSpeed,
			"delay", 0.5f, 
			"easetype", iTween.EaseType.easeInOutBack,
			"oncomplete", "TwoMove",
			"oncompletetarget", this.gameObject)
		); 
	}
	
	/// <summary>
	/// The second leg moves over the first column's x and down onto its top, so the second column
	/// stacks on the first.
	/// </summary>
	private void TwoMove() {
		
		// 设置下上卡片上移满的距离
		iTween.MoveTo(m_AugendMoveGroup,iTween.Hash(
			"x", m_FristTargetGoalDot.transform.position.x,
			"y", m_FristTargetGoalDot.transform.position.y + m_SecondTargetMoveHigh ,
			"speed" , m_MinuendMoveSpeed,
			"easetype", iTween.EaseType.easeInOutBack,
			"oncomplete", "MoveEnd",
			"oncompletetarget", this.gameObject)
		);
	}
	private void MoveEnd() {
		
		// A short pause after the stack settles, before the answer is judged.
		Invoke ("JudgeResult", 0.5f);
	}	

	

	private void JudgeResult() {
		int Dennumber = 0;

		// The sums are compared by cross-multiplying. On levels 0 to 2 the rule is (First +
		// Second) * chosen denominator == count * round denominator; for example, den 4 and 9 + 5
		// = 14 pieces with denominator 2 and count 7 give 28 == 28.
		if (m_IsMultiple [m_currentTest] == 1) { // 不是整数倍的情况 下面数字 * 挂卡个数 == 上面数字 * 挂卡个数
			Dennumber = m_CurrentDenominator;
		} 
		
		else if(m_IsMultiple [m_currentTest] == 2) // 是整数倍的情况 下面数字 * 挂卡个数 == 上面数字 * 卡片个数
		{
			Dennumber = m_DenominatorNumbers [m_currentTest];
		}

		// On level 3, Second counts double and Dennumber is the round denominator, so the test
		// reduces to First + 2*Second == count; for example, 10 + 2*3 = 16.
		bool Judge = (((FristRandom [m_currentTest] + SecondRandom [m_currentTest]*m_IsMultiple[m_currentTest])) * Dennumber == (m_CurrentNumber * m_DenominatorNumbers [m_currentTest]));

		if (Judge) {
			// Success 判定成功
			m_currentTestIsCorrect = true;
		} 
		
		else {
			// 判定失败
			m_currentTestIsCorrect = false;
		}
		
		ShowFloor ();
	}
	
	// 平面显示
	private void ShowFloor() {
		
		// The left height counts first pieces plus second pieces times m_IsMultiple, all at
		// first-piece height; the right height is chosen-piece height times the chosen count.
		float LeftFloorLengh = (m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y) * (m_TargetIst.Count + m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]); 
		float RightFloorLengh = ( m_InitSelectTargetIst [0].GetComponent<SpriteRenderer> ().bounds.size.y) * m_InitSelectTargetIst.Count;


		m_FloorLeft.transform.position = new Vector3 (m_FristTargetGoalDot.transform.position.x , m_FristTargetGoalDot.transform.position.y , 0);
		m_FloorRight.transform.position = new Vector3 (m_SelectTargetMoveGoalDot.transform.position.x , m_SelectTargetMoveGoalDot.transform.position.y , 0);
		
		// Both halves rise at speed 2 after 1 s, so the taller one finishes last. Only its tween
		// calls InvokeFinish, so the run starts after both have stopped; equal heights give the
		// callback to the right half.
		if (LeftFloorLengh > RightFloorLengh) {
			iTween.MoveBy (m_FloorLeft, iTween.Hash (
				"y", LeftFloorLengh, 
				"speed", 2, 
				"delay", 1.0f, 
				"easetype", iTween.EaseType.easeInOutBack,
				"oncomplete", "InvokeFinish",
				"oncompletetarget", this.gameObject)
			);
			
			iTween.MoveBy (m_FloorRight, iTween.Hash (
				"y", RightFloorLengh,
				"speed", 2,
				"delay", 1.0f,
				"easetype", iTween.EaseType.easeInOutBack)
			);
		
		} else {
			iTween.MoveBy (m_FloorLeft, iTween.Hash (
				"y", LeftFloorLengh,
				"speed", 2,
				"delay", 1.0f,
				"easetype", iTween.EaseType.easeInOutBack)
			);
			
			iTween.MoveBy (m_FloorRight, iTween.Hash (
				"y", RightFloorLengh,
				"speed", 2,
				"delay", 1.0f,
				"easetype", iTween.EaseType.easeInOutBack,
				"oncomplete", "InvokeFinish",
				"oncompletetarget", this.gameObject)
			);
		}
		
		// The floor is shown as the rises are queued and fades in from transparent over 0.5 s.
		m_Floor.SetActive (true);
		iTween.ColorFrom (m_Floor, iTween.Hash ("a", 0, "time", 0.5));
	}
	
	// 开始跑
	private void InvokeFinish() {
		// Puts the player at x -8, standing on the left half's top edge and sunk 0.05 into it.
		p_player.transform.position = new Vector3 (-8f,m_FloorLeft.GetComponent<SpriteRenderer>().bounds.max.y+p_player.GetComponent<Renderer>().bounds.extents.y-0.05f, 0);
		
		Invoke ("Finish", 0.5f);
	}
	// 跑步成功
	private void Finish() {
		// On a correct answer the round index advances and progress is reported, so after the
		// third correct of 7 it is 3/7, about 0.43. On a wrong answer the index stays and the
		// failure beacon is shown.
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float per = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(per);	
	
		} 
		
		else {
			UpdatePlayerOnSuccess();
			
			// The beacon is turned on here and FailedEffect then moves it to (0.5, 0, 0).
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			
			UpdateStatusBarOnFailure();
		}
	}
	
	// 错误飘动的灯组效果
	private void FailedEffect() {
		p_beaconMiddle.transform.position = new Vector3(0.5f,0,0);
	}



	// 清理当前轮存储的所有数据
	private void ClearALLTarget(){
		
		// Destroys every per-round root, and with them everything parented under them, including
		// the pieces moved into m_TargetGroup. The ground, m_FunctionGot and the backdrop stay for
		// the next round.
		if (m_AugendMoveGroup != null) {
			Destroy (m_AugendMoveGroup);
		}
		
		if (m_SelectButtonGroup != null) {
			Destroy (m_SelectButtonGroup);
		}

		if (m_SelectTargetGroup != null) {
			Destroy (m_SelectTargetGroup);
		}

		if (m_TargetGroup != null) {
			Destroy (m_TargetGroup);
		}
		
		if (m_MovePosGroup != null) {
			Destroy (m_MovePosGroup);
		}
		
		if (m_NumberGroup != null) {
			Destroy (m_NumberGroup);
		}

		if (m_Floor != null) {
			Destroy (m_Floor);
		}
		
		if (m_FractionNumber != null) {
			Destroy (m_FractionNumber);
		}

		if (m_TargetFrame != null) {
			Destroy (m_TargetFrame);
		}

		if (m_SignText != null) {
			
			Destroy (m_SignText);
		}

		// Lists are emptied so the rebuild starts at index 0. m_SelectButtonSideIst is left alone
		// because InitSelectButton clears it on every call.
		m_SelectButtonIst.Clear ();
		m_InitSelectButtonTargetIst.Clear ();
		m_InitSelectTargetIst.Clear ();
		m_TargetIst.Clear ();
		m_TargetPosIst.Clear ();
		m_FristIntegerTargetIst.Clear();
		m_SecondTargetIst.Clear ();
		m_SecondIntegerTargetIst.Clear();
    }
	
	protected override void NewTest() {
		
		// Clears the round, turns input back on, forgets any tablet press and rebuilds for
		// m_currentTest, which is the next round after a success and the same round otherwise.
		ClearALLTarget ();
		
		m_duringAnimation = false;
		m_IsSelectButtonClick = null;

		BuildSectionUI ();
		
	}
	

}
