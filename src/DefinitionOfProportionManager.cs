/*
 * Runs a multiple-choice proportion quiz in a Unity scene. Start loads prefabs, fonts, background
 * and ground, generates all m_maxTest questions with four options each, then BuildSectionUI lays
 * out the question card, signs and option cards for m_currentTest. All question data sits in
 * parallel arrays indexed by question number, and each question uses one number family (integer,
 * decimal or fraction) chosen from GameController's current level. A committed click sets
 * m_duringAnimation and starts a chain of iTween oncomplete callbacks and Invoke calls, all looked
 * up by method name, that ends in Finish. NewTest destroys the per-question objects and rebuilds
 * the UI for whatever m_currentTest then holds.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Lesson scene for proportions. Each round builds m_maxTest questions up front. Each question
/// shows one ratio and four options. Picking an option plays a chain of iTween and Invoke steps
/// that ends in Finish, and NewTest rebuilds the scene for the next or repeated question.
/// </summary>
public class DefinitionOfProportionManager : SectionManager
{	//一些常量
	/// <summary>
	/// Slot index (0..3) of the committed option card, parsed from the card's name.
	/// JudgeSelectResult uses it to look up m_SelectButtonIndexs.
	/// </summary>
	private int m_ButtonClickNum;
	/// <summary>
	/// Used only on the tablet path: "down" records the pressed card, "exit" clears it, and "up"
	/// commits only while it is still set.
	/// </summary>
	private GameObject m_IsClickButton;
	/// <summary>
	/// Holds the last sender from MouseActions other than the confirm button, as a GameObject.
	/// After a commit, the whole animation chain reads it as the chosen option card.
	/// </summary>
	private GameObject m_buttonName;
	private int m_currentLevel;
	/// <summary>
	/// Index into every per-question array. Only Finish increments it, and only after a correct
	/// answer, so a wrong answer or a redo rebuilds the same question.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Written by JudgeSelectResult, then read by ProduceResultSign and Finish to choose between
	/// the right and wrong branches.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when a choice is committed, and makes MouseActions and RedoCurrentTest ignore input.
	/// Finish leaves it set; only NewTest clears it, so input stays locked until the scene is
	/// rebuilt.
	/// </summary>
	private bool m_duringAnimation;
	private int m_maxResult = 10;				//比大小的时候，题目范围为[0 ~ m_maxResult]
	/// <summary>
	/// Sizes every per-question array and is the progress denominator in Finish. With 7 questions,
	/// each correct answer adds 1/7 to the progress.
	/// </summary>
	private int m_maxTest = 7;	//一轮测试时含有的题目数量

	private int m_CurrentTextSize = 35; 		//初始常量
	private int m_EqualSignTextSize = 60;		//比例判断符号大小
	private int m_DoubtSignTextSize = 120;		//问号的大小

	/// <summary>
	/// InitSelectButton creates this many cards and indexes the option lists with it.
	/// InitGameVariables always generates exactly four options and four shuffled indexes, so a
	/// larger value would index past those lists.
	/// </summary>
	private int m_SelectCount = 4;				//表示要在4个选项中判断
	/// <summary>
	/// Rows used by the animation: row 0 at the resolve dot's y, row 1 at y - 0.8, row 2 at y - 1.6
	/// and row 3 at y - 2.4.
	/// </summary>
	private float m_ResultOffsetY = 0.8f;		//解题过程放在解题点处，第一行为(0,0)，每增加一行往下移动m_ResultOffsetY

	//一些List
	private List<GameObject> m_SelectButtonIst = new List<GameObject>();	//用来存储选项的Ist
	/// <summary>
	/// Scratch list filled by PromptText and the Resolve helpers, then reparented and laid out by
	/// ArrangeText. Each fill clears it first, so its contents are only meaningful between a fill
	/// and the layout that follows.
	/// </summary>
	private List<GameObject> m_ArrangeTextIst = new List<GameObject>();		//用来存储题目要排列的Text本身

	//color
	private Color32 m_TextInitialColor = new Color32(51, 51, 51, 255);	//初始化目标的颜色，灰色
	private Color32 m_TextErrorColor = new Color32(255, 81, 81, 255);	//错误文本的颜色，深红色
	private Color32 m_TextRightColor = new Color32(61, 176, 66, 255);	//正确文本的颜色，深绿色

	//编写数据
	private int[] m_LeveTypes;							//关卡类型
	/// <summary>
	/// InitGameVariables sets every entry to 0, so the branches for type 1 (inner and outer
	/// products) run only if that assignment changes.
	/// </summary>
	private int[] m_OperateTypes;						//做题类型
	/// <summary>
	/// Holds x:y with both terms drawn from 2..30.
	/// </summary>
	private Vector2[] m_IntegerNumbers; 				//整数真实结果 2个量，同级和小学未做分数的时候存在，直接使用整数Vector2
	/// <summary>
	/// Holds tenths in 0.2..3.0, for example 1.2 : 0.5, because InitDecimalNunbers divides its
	/// integer draws by 10.
	/// </summary>
	private Vector2[] m_DecimalsNumbers;				//小数真实结果  1个量，小学做了分数之后存在，则是乘以10存储，使用Vector2
	/// <summary>
	/// Holds two fractions x/y : z/w, with every term drawn from 2..20.
	/// </summary>
	private Vector4[] m_FractionNumbers;				//分数真实结果  1。2个量，小学做了分数之后存在，
	/// <summary>
	/// Each list is a shuffled order of 0..3. Button i shows the option stored at index
	/// m_SelectButtonIndexs[t][i], and stored index 0 is always the correct option, so the button
	/// whose entry is 0 is the right answer.
	/// </summary>
	private List<int>[] m_SelectButtonIndexs;			//随机索引存储，值为0的索引对应真实结果
	//选项准备
	private List<Vector2>[] m_IntegerSelectNumbers; 	//备选整数真实结果，索引为0时为真实结果；一次产生4个
	/// <summary>
	/// Uses the same convention as the integer lists: four entries per question, with the correct
	/// option at index 0.
	/// </summary>
	private List<Vector2>[] m_DecimalsSelectNumbers;	//备选小数真实结果
	private List<Vector4>[] m_FractionSelectNumbers;	//备选分数真实结果

	//生产器
	private int TempNumber;								//临时随机数
	/// <summary>
	/// Selects the branch taken inside ArrangeTarget and CentreArrangeTarget. A value with no
	/// matching case in the method it is passed to leaves the list untouched.
	/// </summary>
	private enum ArrangeType							//排序类型
	{
		OneRowRandomNumHorizontal = 0,
		OneRowRandomNumVertical,
		CentreArrangeHorizontal,
		CentreArrangeVertical,
		MoreRowFixedNumHorizontal,
		MoreRowFixedNumVertical
	}
	//Goal Dot，临时坐标计算
	private float m_targetBorderX;
	private float m_targetBorderY;

	//prefab存储
	private GameObject m_GroundPrefab;
	private GameObject m_FunctionGotPrefab;
	private GameObject m_PanelPrefab;
	private GameObject m_UnEqualPrefab;
	private GameObject m_IntegerTextPrefab;
	private GameObject m_FractionTextPrefab;
	private GameObject m_PromptPanelPrefab;
	private GameObject m_SelectButtonPrefab;
	private GameObject m_TextMeshPrefab;
	//生产物存储
	private GameObject m_Ground;
	/// <summary>
	/// Created once in InitBackGround and never destroyed by ClearALLTarget. InitPritAndAllDot
	/// finds its named child dots on the first question and reuses those references afterwards.
	/// </summary>
	private GameObject m_FunctionGot;
	private GameObject m_UnEqual;
	private GameObject m_IntegerText;
	private GameObject m_FractionText;
	/// <summary>
	/// Scratch references that each InitFraction call overwrites with the parts of the newest
	/// fraction.
	/// </summary>
	private GameObject m_FractionText_Denominator;
	private GameObject m_FractionText_Numerator;
	private GameObject m_FractionText_Line;
	private GameObject m_Panel;
	private GameObject m_PromptPanel;
	private GameObject m_SelectButtonTarget;//SelecteButtonIst中也有，可以考虑用SelecteButtonIst[last]来赋值
	private GameObject m_InitialTarget;		//初始化对比目标
	/// <summary>
	/// Shared out-slot that InitTargetText and InitFraction write by ref. Every call replaces it,
	/// so a caller must reparent or store the new object before making the next call.
	/// </summary>
	private GameObject m_InitialNumber;		//初始化多次使用的targetNumber
	private GameObject m_InitialEqualSignText;//初始化=符号的Text
	private GameObject m_InitialDoubtSignText;//初始化?符号的Text
	/// <summary>
	/// Each result-text step overwrites this reference. The earlier objects stay parented under
	/// m_TextGroup and are removed when that group is destroyed.
	/// </summary>
	private GameObject TempResultText;
	private GameObject m_ResultSign;		//结果符号

	private GameObject m_SelectButtonGroup;	//选项集合
	/// <summary>
	/// InitTargetText parents every text it creates here, so ClearALLTarget's destruction of this
	/// group removes loose texts, copies and signs together.
	/// </summary>
	private GameObject m_TextGroup;			//文本组
	//Copy目标
	private GameObject m_CopyTarget;				//复制残影
	private GameObject m_CopyPromptTarget;			//复制残影
	//Goal Dot
	private GameObject m_TargetGoalDot;				//目标
	/// <summary>
	/// These dots are children of m_FunctionGot. InitPritAndAllDot places them as layout anchors,
	/// and later steps read their world positions to place or move objects.
	/// </summary>
	private GameObject m_SignGoalDot;				//符号
	private GameObject m_PanelGoalDot;				//面板
	private GameObject m_SelectButtonGoalDot;		//选项结果
	private GameObject m_PromptGoalDot;				//解释目标
	private GameObject m_JudgeResultGoalDot;		//判断过程点
	private GameObject m_ResolveGoalDot;			//解题过程

	//背景板
	private GameObject m_BackGroundPrefab;
	/// <summary>
	/// Found by name in the open scene rather than instantiated, so the scene must contain an
	/// object called "Background".
	/// </summary>
	private GameObject m_BackGround;		//场景
	private GameObject m_BackGroundTop;		//带滑动条的遮挡条

	/// <summary>
	/// The order matters. Prefabs must be loaded before their fonts are set. The background creates
	/// m_Ground and m_FunctionGot, which InitPlayer and InitPritAndAllDot read. Question data must
	/// exist before BuildSectionUI reads it for m_currentTest.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();
		//设置测试次数
		m_currentTest = 0;
		//初始化所有字体
		LoadAssetBundle();
		InitAllfont();
		//InitBackGround
		InitBackGround();
		//开始游戏
		InitGameVariables();
		BuildSectionUI();
	}

	private static Dictionary<string, int> cty = null;
	private static Dictionary<string, int> ctz = null;

	void Update()
    {
    }
		
	/// <summary>
	/// The scene cannot build if any of these asset names is missing from the bundle, because every
	/// later step reads the prefabs without null checks.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerGround");
		m_FunctionGotPrefab= p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerFunctionGot");
		m_PanelPrefab = p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerPanel");
		m_UnEqualPrefab= p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerUnEqual");
		m_IntegerTextPrefab= p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerIntegerText");
		m_FractionTextPrefab= p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerFractionText");
		m_PromptPanelPrefab= p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerPromptPanel");
		m_SelectButtonPrefab= p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerSelectButton");
		m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerTextMesh");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_06xxxx");
	}

	/// <summary>
	/// 初始化所有字体
	/// </summary>
	#region Font
	private void InitAllfont()
	{
		//更改文本的Font
		m_IntegerTextPrefab.transform.Find("Target").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_IntegerTextPrefab.transform.Find("Target").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_IntegerTextPrefab.transform.Find("Target").GetComponent<TextMesh>().fontSize = m_CurrentTextSize;
		m_FractionTextPrefab.transform.Find ("Numerator").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionTextPrefab.transform.Find ("Numerator").GetComponent<MeshRenderer>().material= ResourceManager.Instance.defaultChineseFont.material;
		m_FractionTextPrefab.transform.Find ("Numerator").GetComponent<TextMesh> ().fontSize = m_CurrentTextSize;
		m_FractionTextPrefab.transform.Find ("Denominator").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionTextPrefab.transform.Find ("Denominator").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		m_FractionTextPrefab.transform.Find ("Denominator").GetComponent<TextMesh> ().fontSize = m_CurrentTextSize;
		m_TextMeshPrefab.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_TextMeshPrefab.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		m_TextMeshPrefab.GetComponent<TextMesh> ().fontSize = m_CurrentTextSize;
	}
	#endregion


	/// <summary>
	/// 切换为当前场景
	/// </summary>
	#region ChangeBackGround
	private void ChangeBackGround(GameObject BG)
	{
		float StatusBarYBorders = 6;
		// GameObject.Find returns null when no object with this name is active, and the next line
		// would then throw.
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		// Order 0 draws the backdrop behind the panel (2), the player (20) and the top strip (90).
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

		// The "Top" child is optional. Without it, no strip object is created and m_BackGroundTop
		// stays null.
		if(BG.transform.Find("Top") != null)
		{
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;

			// The parent is set first so the local position below is measured from Background.
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Places the strip's top edge at y = 6. Example: a strip 1 unit tall has extents.y
			// 0.5, so its centre sits at 5.5.
			m_BackGroundTop.transform.localPosition = new Vector3(0, StatusBarYBorders - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	#endregion 


	/// <summary>
	/// 生成背景
	/// </summary>
	#region InitBackGround
	//设置上下背景板
	private void InitBackGround()
	{
		float StatusBarYBorders = 6;

		// The background must exist before the ground is placed, and the ground must exist before
		// InitPlayer reads m_Ground's height.
		ChangeBackGround(m_BackGroundPrefab);

		m_Ground = GameObject.Instantiate(m_GroundPrefab);
		m_Ground.name = "Ground";
		// Puts the ground's bottom edge at y = -6, mirroring the top strip. Example: a ground 2
		// units tall gets its centre at -5.
		m_Ground.transform.position = new Vector3(0, - StatusBarYBorders +　m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
		m_Ground.transform.localScale = Vector3.one;

		// Placed at the origin, so the local positions InitPritAndAllDot gives the goal dots act
		// as offsets from the world origin.
		m_FunctionGot = GameObject.Instantiate(m_FunctionGotPrefab);
		m_FunctionGot.name = "FunctionGot";
		m_FunctionGot.transform.position = Vector3.zero;
	}
	#endregion 



	//常量定义
	#region A.ResolutionPrefab 
	//初始化整个测试中所有要用到的常量
	private void InitAllVariables()
	{
		// Only the arrays are allocated here. Each per-question list stays null until
		// InitAllIst(i) fills that slot.
		m_LeveTypes = new int[m_maxTest];
		m_OperateTypes = new int[m_maxTest];
		m_IntegerNumbers = new Vector2[m_maxTest];
		m_DecimalsNumbers = new Vector2[m_maxTest];
		m_FractionNumbers = new Vector4[m_maxTest];
		m_IntegerSelectNumbers = new List<Vector2>[m_maxTest];
		m_DecimalsSelectNumbers = new List<Vector2>[m_maxTest];
		m_FractionSelectNumbers = new List<Vector4>[m_maxTest];
		m_SelectButtonIndexs = new List<int>[m_maxTest];
	}
	//游戏初始化，根据关卡类型设置每一次测试的关卡类型
	protected override void InitGameVariables()
	{
		//首先获取本关卡类型
		m_currentLevel = GameController.Instance.currentLevel;

		// Any level outside 0..3 leaves m_LeveTypes[i] at its default of 0, so that question is
		// built as an integer ratio.
		InitAllVariables();
		//初始化每次测试的题型
		for(int i = 0;i < m_maxTest;i++)
		{
			//首先初始化每一个基础元素，这是初始化排序的ist
			InitAllIst(i);
			#region LevelInit
			//然后为它初始化关卡种类
			if (m_currentLevel == 0)
			{
				m_LeveTypes[i] = 0; //Integer类型
			}
			else if (m_currentLevel == 1)
			{
				m_LeveTypes[i] = 1; //小数类型
			}
			else if (m_currentLevel == 2)
			{
				m_LeveTypes[i] = 2; //分数类型
			}
			else if (m_currentLevel == 3)
			{
				// Random.Range with int arguments excludes the upper bound, so this yields 0, 1 or
				// 2.
				m_LeveTypes[i] = Random.Range (0,3);	//随机数类型
			}
			m_OperateTypes [i] = 0;	//目前操作类型为比大小
			#endregion
			#region InitCurrentNum
			if (m_LeveTypes [i] == 0)		//整数类型存储
			{
				InitIntegerNumbers (i);
				// The correct option is an equivalent ratio. Example: question 18:12 reduces to
				// 3:2; factor 6 would rebuild 18:12 and is rejected, while factor 4 gives 12:8.
				m_IntegerSelectNumbers[i].Add (RightSelectNumber (m_IntegerNumbers[i],1));
				m_IntegerSelectNumbers[i].Add (ErrorSelectNumber (m_IntegerNumbers[i],1));
				m_IntegerSelectNumbers[i].Add (ErrorSelectNumber (m_IntegerNumbers[i],1));
				m_IntegerSelectNumbers[i].Add (ErrorSelectNumber (m_IntegerNumbers[i],1));
			} 
			else if (m_LeveTypes [i] == 1)	//小数类型
			{
				InitDecimalNunbers (i);
				// Decimal ratios are stored as tenths (for example 1.2). They are scaled by 10 to
				// whole numbers here so the option generators work on integers, and Zoom 10 scales
				// the results back down.
				m_DecimalsSelectNumbers[i].Add (RightSelectNumber ((m_DecimalsNumbers[i])*10,10));
				// Wrong decimal options are integer draws from 2..60 divided by 10, so they span
				// 0.2..6.0. For example, an accepted draw of (7,9) becomes 0.7 : 0.9.
				m_DecimalsSelectNumbers[i].Add (ErrorSelectNumber ((m_DecimalsNumbers[i])*10,10));
				m_DecimalsSelectNumbers[i].Add (ErrorSelectNumber ((m_DecimalsNumbers[i])*10,10));
				m_DecimalsSelectNumbers[i].Add (ErrorSelectNumber ((m_DecimalsNumbers[i])*10,10));
			}
			else if (m_LeveTypes [i] == 2)	//分数类型
			{
				InitFractionNubers (i);	
				// Fraction options use no zoom, because fraction terms are already whole numbers.
				m_FractionSelectNumbers [i].Add (RightSelectNumber (m_FractionNumbers[i]));
				m_FractionSelectNumbers [i].Add (ErrorSelectNumber (m_FractionNumbers[i]));
				m_FractionSelectNumbers [i].Add (ErrorSelectNumber (m_FractionNumbers[i]));
				m_FractionSelectNumbers [i].Add (ErrorSelectNumber (m_FractionNumbers[i]));
			}
			//随机索引算法
			while (m_SelectButtonIndexs [i].Count < 4) {
				// The integer overload of Random.Range excludes 4, so draws are 0..3 and the loop
				// ends once all four values are present.
				int TempInt = Random.Range (0, 4);
				if (m_SelectButtonIndexs [i].Count == 0) {
					m_SelectButtonIndexs [i].Add (TempInt);
				} else {
					bool isBegin = false;
					for (int j = 0; j < m_SelectButtonIndexs [i].Count; j++) {
						if (TempInt == m_SelectButtonIndexs [i] [j]) {
							isBegin = true;
						}
					}
					if (!isBegin) {
						m_SelectButtonIndexs [i].Add (TempInt);
					}
				}
			}
			#endregion
		}
	}
	//生成当前i的列表集合
	private void InitAllIst(int Int)
	{
		// All three families get fresh lists, but only the family matching m_LeveTypes[Int] is
		// filled. Later code indexes only that family.
		m_IntegerSelectNumbers [Int] = new List<Vector2>();
		m_DecimalsSelectNumbers[Int] = new List<Vector2>();
		m_FractionSelectNumbers[Int] = new List<Vector4>();

		m_SelectButtonIndexs [Int] = new List<int>();
	}
	#endregion
	#region B.CreateNumber
	//第一次产生数字，后面都需要错误Ist产生一个新的List来存储下一个数字，确保数字不重复
	private Vector2 InitNumber(Vector2 Num, int Min, int Max)
	{
		// Each component is drawn on its own from [Min, Max) and only has to differ from the same
		// component of Num. The two components may equal each other. Passing the zero vector
		// excludes nothing, because every range used starts at 2.
		Vector2 TempVector2 = new Vector2();
		bool Restart = false;
		bool Restart2 = false;
		Restart = true;
		//要挑选的数字
		while (Restart)
		{
			TempNumber = Random.Range (Min, Max);
			// Retries forever if Min..Max-1 contains only Num.x, so the range must hold at least
			// two values.
			if (TempNumber != Num.x) {
				TempVector2.x = TempNumber;
				Restart = false;
			}
		}
		Restart2 = true;
		// The second term is drawn with the same rule against Num.y, independently of the first
		// term's outcome.
		while (Restart2) //第二次取分母
		{
			TempNumber = Random.Range (Min, Max);
			if (TempNumber != Num.y) {
				TempVector2.y = TempNumber;
				Restart2 = false;
			}
		}
		return TempVector2;
	}
	//第一次产生数字，后面都需要错误Ist产生一个新的List来存储下一个数字，确保数字不重复
	private Vector4 InitNumber(Vector4 Num, int Min, int Max)
	{
		// Same per-component rule as the Vector2 overload, applied to x, y, z and w in turn. Each
		// term only has to avoid the matching term of Num.
		Vector4 TempVector4 = new Vector4();
		bool Restart = false;
		bool Restart2 = false;
		bool Restart3 = false;
		bool Restart4 = false;
		Restart = true;
		//要挑选的数字
		while (Restart)
		{
			TempNumber = Random.Range (Min, Max);
			if (TempNumber != Num.x) {
				TempVector4.x = TempNumber;
				Restart = false;
			}
		}
		Restart2 = true;
		while (Restart2) //第二次取分母
		{
			TempNumber = Random.Range (Min, Max);
			if (TempNumber != Num.y) {
				TempVector4.y = TempNumber;
				Restart2 = false;
			}
		}
		Restart3 = true;
		while (Restart3) //第三次取分母
		{
			TempNumber = Random.Range (Min, Max);
			if (TempNumber != Num.z) {
				TempVector4.z = TempNumber;
				Restart3 = false;
			}
		}
		Restart4 = true;
		while (Restart4) //第四次取分母
		{
			TempNumber = Random.Range (Min, Max);
			if (TempNumber != Num.w) {
				TempVector4.w = TempNumber;
				Restart4 = false;
			}
		}
		return TempVector4;
	}
	//真实结果生成
	private void InitIntegerNumbers(int Index)	//传入的值为当前题目数量
	{
		Vector2 Temp;
		if (Index == 0) {//之后的生成避开上一次生成的数据
			// Question 0 has nothing to avoid. Each later question differs from the question just
			// before it in both terms, but is not compared with older questions.
			Temp = InitNumber (Vector2.zero, 2, 31);
		} else {
			Temp = InitNumber (m_IntegerNumbers [Index - 1], 2, 31);
		}
		m_IntegerNumbers [Index].x = Temp.x;
		m_IntegerNumbers [Index].y = Temp.y;
	}
	/// <summary>
	/// Draws whole numbers 2..30 and divides by 10, giving tenths in 0.2..3.0. The previous decimal
	/// is scaled by 10 first so the comparison with the new draw is on the same integer scale.
	/// </summary>
	private void InitDecimalNunbers(int Index)
	{
		Vector2 Temp;

		if (Index == 0) {
			Temp = InitNumber (Vector2.zero, 2, 31);
		} else {
			Temp = InitNumber (m_DecimalsNumbers [Index - 1] * 10, 2, 31);	//在Zoom等于10的情况下放大10倍
		}
		// For example, draws (12, 5) become 1.2 : 0.5.
		m_DecimalsNumbers [Index].x = (Temp.x)/10;
		m_DecimalsNumbers [Index].y = (Temp.y)/10;
	}
	/// <summary>
	/// Terms are 2..20 and hold two fractions, x/y : z/w.
	/// </summary>
	private void InitFractionNubers(int Index)
	{
		Vector4 Temp;
		if (Index == 0) {						//这里不用加减因为m_FractionNumbers[Index]是四个值，没有重复
			// Max is exclusive, so every term lies in 2..20.
			Temp = InitNumber (Vector4.zero, 2, 21);
		} else {
			Temp = InitNumber (m_FractionNumbers [Index - 1], 2, 21);
		}
		m_FractionNumbers[Index]= Temp;
	}
	#endregion
	#region D.SelectNumber
	//分数比值正确结果产生
	private Vector2 RightSelectNumber(Vector2 Num, int Zoom)
	{
		//将正确结果约分
		bool IsTrue = false;
		int Zoom2 = 0;
		Vector2 MultipleNum = new Vector2();
		// Works in lowest terms, then scales by a random factor from 1 to 24. Both scaled terms
		// must stay below 61 and both must differ from the question. Dividing by Zoom undoes the
		// caller's ×10 for decimals. Example: decimal 1.2 : 0.5 arrives as (12,5); factor 3 gives
		// (36,15), returned as 3.6 : 1.5.
		Vector2 TempNum = MostSimplify(Num);
		IsTrue = true;
		while(IsTrue)
		{
			Zoom2 = Random.Range(1,25);
			// A factor that breaks the bounds is redrawn; for reduced terms near 60 only small
			// factors pass.
			if (TempNum.x * Zoom2 < 61 && TempNum.x * Zoom2 != Num.x&& TempNum.y * Zoom2< 61 && TempNum.y * Zoom2 != Num.y) {
				MultipleNum =TempNum*Zoom2/Zoom;
				IsTrue = false;
				break;
			}
		}
		return MultipleNum;
	}
	//分子比值正确结果生成
	private Vector4 RightSelectNumber(Vector4 Num)
	{
		bool IsTrue = false;
		int Zoom2 = 0;
		Vector4 MultipleNum = new Vector4();
		// Each fraction is reduced by its own greatest common factor, then all four terms are
		// scaled by one factor. A fraction keeps its value when its top and bottom scale together,
		// so the option stays equivalent to the question.
		Vector4 TempNum = MostSimplify(Num);
		IsTrue = true;
		while(IsTrue)
		{
			Zoom2 = Random.Range(1, 25);
			// Because of the ||, the draw is accepted when either fraction's scaled terms pass the
			// bound and differ from the question. The other fraction may exceed 50.
			if (TempNum.x * Zoom2 < 50 && TempNum.x * Zoom2 != Num.x &&TempNum.y * Zoom2 < 50 && TempNum.y * Zoom2 != Num.y
				||TempNum.z * Zoom2 <50 && TempNum.z * Zoom2 != Num.z && TempNum.w * Zoom2 <50 && TempNum.w * Zoom2!= Num.w ) {
				MultipleNum = TempNum*Zoom2;
				IsTrue = false;
				break;
			}
		}
		return MultipleNum;
	}
	//分数比值错误结果产生
	private Vector2 ErrorSelectNumber(Vector2 Num, int Zoom)
	{
		Vector2 TempVector2 = new Vector2();
		bool Restart = false;
		// A wrong option is any draw whose lowest-terms form differs from the question's
		// lowest-terms form. Example: question 6:4 reduces to 3:2; a draw of 9:6 also reduces to
		// 3:2 and is redrawn, while 9:5 is accepted.
		Vector2 TempNum = MostSimplify(Num);
		Restart = true;
		while(Restart)
		{
			// Draws start from the zero vector, so nothing is excluded up front and both terms
			// range over 2..60.
			TempVector2 = InitNumber(Vector2.zero, 2, 61);
			Vector2 TempVecror2Index = MostSimplify(TempVector2);
			if (TempVector2.x / Zoom != Num.x / Zoom || TempVector2.y / Zoom != Num.y / Zoom) {
				if (TempVecror2Index != TempNum)
				{
					Restart = false;
				}
			}
		}
		return TempVector2/Zoom;
	}
	//分子错误结果生成
	private Vector4 ErrorSelectNumber(Vector4 Num)
	{
		Vector4 TempVector4 = new Vector4();
		bool Restart = false;
		// Assigning the Vector4 result to a Vector2 keeps only x and y, so the check below
		// compares just the reduced first fraction with the draw's reduced first fraction.
		Vector2 TempNum = MostSimplify(Num);
		Restart = true;
		while(Restart)
		{
			// Terms are drawn from 2..48, independently of the question's own terms.
			TempVector4 = InitNumber(Vector4.zero, 2, 49);
			Vector2 TempVecror2Index = MostSimplify(TempVector4);
			if (TempVector4.x != Num.x || TempVector4.y != Num.y || TempVector4.z != Num.z || TempVector4.w != Num.w) {
				if (TempVecror2Index != TempNum)
				{
					Restart = false;
				}
			}
		}
		return TempVector4;
	}
	//公约数计算，最大公约数，2参数
	private Vector2 MostSimplify(Vector2 Num)
	{
		// Finds the greatest common factor by intersecting the two factor lists. Example: 24 has
		// factors {1,2,3,4,6,8,12,24} and 16 has {1,2,4,8,16}; the common factors are {1,2,4,8},
		// so (24,16) reduces to (3,2).
		List<float> ResultIst = new List<float>(GetPublicNumbers (SetRightFactor(Num.x), SetRightFactor(Num.y)));
		if (ResultIst.Count > 0) {
			BubblingArrange (ResultIst);
		}
		else {
			Debug.Log ("没有因数！！！！！！！！！！！！！！！！！！");
		}
		// Reads the last element as the greatest. This relies on the list being sorted ascending,
		// and on it being non-empty, which holds for positive terms because 1 is always common.
		float MostNum = ResultIst[ResultIst.Count -1];
		return new Vector2(Num.x/MostNum,Num.y/MostNum);
	}
	//公约数计算，最大公约数，4参数
	private Vector4 MostSimplify(Vector4 Num)
	{
		// Unlike the Vector2 overload, this has no empty-list check. A non-positive term gives an
		// empty list, and indexing its last element then throws.
		List<float> ResultIst = new List<float>(GetPublicNumbers (SetRightFactor(Num.x), SetRightFactor(Num.y)));
		BubblingArrange (ResultIst);
		float MostNum = ResultIst[ResultIst.Count -1];
		List<float> ResultIst2 = new List<float>(GetPublicNumbers (SetRightFactor(Num.z), SetRightFactor(Num.w)));
		BubblingArrange (ResultIst2);
		float MostNum2 = ResultIst2[ResultIst2.Count -1];
		return new Vector4(Num.x/MostNum,Num.y/MostNum,Num.z/MostNum2,Num.w/MostNum2);
	}
	//设置当前数据的因数集合，小数时先放大zoom倍再计算，结果 = 因数 / zoom
	private List<float> SetRightFactor(float TargetNum)
	{
		// Zoom follows m_LeveTypes[m_currentTest], the question currently shown, not the family of
		// the value passed in. A type outside 0..2 leaves Zoom at 0 and the list empty.
		int Zoom = 0;
		if (m_LeveTypes [m_currentTest] == 0 || m_LeveTypes [m_currentTest] == 2) {
			Zoom = 1;
		} else if (m_LeveTypes [m_currentTest] == 1) {
			Zoom = 10;
		}
		List<float> finalList = new List<float>();
		// Trial division over 1..TempValue yields the factors in ascending order. Example: 12
		// gives 1, 2, 3, 4, 6, 12, and decimal 1.2 gives 0.1, 0.2, 0.3, 0.4, 0.6, 1.2.
		float TempValue = TargetNum * Zoom;
		// A value of zero or below gives an empty list.
		for(int i = 1;i <= TempValue;i++)
		{
			if (TempValue % i == 0) {
				finalList.Add ((float)i/Zoom); //平常为10/1，(1-10)，10/10（1）；小数为12/10,(1-120),120/12(10)
			}
		}
		return finalList ;
	}
	//获得公因数列表
	private List<float> GetPublicNumbers(List<float> Ist1, List<float> Ist2)
	{
		// Nested-loop intersection. Callers rely on the result being ascending, so the last
		// element is the greatest, and JudgeIsSimplify relies on its count.
		List<float> RightNumber = new List<float>();
		// The shorter list drives the outer loop, so the result keeps that list's ascending order.
		// Factor lists hold no repeated values, so each common factor appears once.
		if (Ist1.Count > Ist2.Count) {
			for (int i = 0; i < Ist2.Count; i++) {
				for (int j = 0; j < Ist1.Count; j++) {
					if (Ist2[i] == Ist1[j]) {
						RightNumber.Add (Ist2[i]);
					}
				}
			}
		} else {
			for(int i = 0; i < Ist1.Count; i++)
			{
				for(int j = 0;j < Ist2.Count ; j++)
				{
					if(Ist1[i] == Ist2[j])
					{
						RightNumber.Add (Ist1[i]);
					}
				}
			}
		}
		return RightNumber;
	}
	#endregion
	#region 清理在这里
	//比较大小SelectButton 形式
	//基础目标的位置初始化，在Init的时候生成的位置用来初始化
	private void InitPritAndAllDot()
	{
		//第一场景（第一次测试）未建立目标，需要在这个时候加上他们
		if(m_currentTest == 0)
		{
			// These lookups run only on the first question. m_FunctionGot is never destroyed, so
			// later builds reuse the same dot references.
			m_TargetGoalDot = m_FunctionGot.transform.Find("TargetGoalDot").gameObject;
			m_PanelGoalDot = m_FunctionGot.transform.Find("PanelGoalDot").gameObject;
			m_SignGoalDot = m_FunctionGot.transform.Find("SignGoalDot").gameObject;
			m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
			m_PromptGoalDot = m_FunctionGot.transform.Find("PromptGoalDot").gameObject;
			m_JudgeResultGoalDot = m_FunctionGot.transform.Find("JudgeResultGoalDot").gameObject;
			m_ResolveGoalDot = m_FunctionGot.transform.Find("ResolveGoalDot").gameObject;
		}
		// Fixed layout: the question card at x = -6, the sign at x = -4, the options centred at 0,
		// the panel at 3, the worked steps from x = 2, and the judge row at y = 2.8.
		m_TargetGoalDot.transform.localPosition = new Vector3(-6, 0, 0);
		m_PanelGoalDot.transform.localPosition = new Vector3(3, 0, 0);
		m_SignGoalDot.transform.localPosition = new Vector3(-4, 0, 0);
		m_SelectButtonGoalDot.transform.localPosition = new Vector3(0, 0, 0);
		m_JudgeResultGoalDot.transform.localPosition = new Vector3(0, 2.8f, 0);
		m_ResolveGoalDot.transform.localPosition = new Vector3(2, 0, 0);
	}
	//建立SectionUI
	protected override void BuildSectionUI()
	{    
		// Order matters. InitGroup must come before anything that calls InitTargetText, which
		// parents to m_TextGroup. InitPritAndAllDot must come before the steps that read dot
		// positions.
		InitPlayer();
		InitGroup();
		InitPritAndAllDot();
		InitPanel ();
		InitContrastTarget ();
		InitContrastSign ();
		InitSelectButton ();
	}
	#region BuildSectionUI
	//角色初始化
	private void InitPlayer()
	{
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		// The player stays hidden until Finish shows it. It stands on the ground: its bottom edge
		// is placed at the ground's centre height.
		p_player.gameObject.SetActive(false);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
	}
	//对比的Group
	private void InitGroup()
	{
		// Fresh groups are created on every build. ClearALLTarget destroys the old ones, and the
		// click code recognises option cards by this exact group name.
		m_SelectButtonGroup = new GameObject("SelectButtonGroup");
		m_SelectButtonGroup.transform.position = Vector3.zero;
		m_TextGroup = new GameObject ("TextGroup");
		m_TextGroup.transform.position = Vector3.zero;
	}
	//求解面板初始化
	private void InitPanel()
	{
		// Placed at the panel dot (x = 3) and sorted at 2, which is above the background and below
		// the player.
		m_Panel = GameObject.Instantiate(m_PanelPrefab);
		m_Panel.name = "Panel";
		m_Panel.transform.position = m_PanelGoalDot.transform.position;
		m_Panel.GetComponent<SpriteRenderer> ().sortingOrder = 2;
	}
	//准备目标
	private void InitTarget(ref GameObject Obj, Vector2 Num)
	{
		// Builds a ratio card from the option-button prefab. The ":" goes at the card's origin and
		// the two terms go at its FristDot and SecondDot children. All three texts end up under
		// the card's Text child, so copying or fading Text affects the whole ratio.
		Obj = GameObject.Instantiate (m_SelectButtonPrefab);
		InitTargetText (ref m_InitialNumber, Obj.transform.position, ":", m_TextInitialColor, m_CurrentTextSize);
		m_InitialNumber.transform.parent = Obj.transform.Find ("Text");
		// Reparenting keeps each text's world position, so the texts follow the card when it is
		// moved later.
		InitTargetText(ref m_InitialNumber, Obj.transform.Find("FristDot").position,Num[0].ToString(), m_TextInitialColor, m_CurrentTextSize);
		m_InitialNumber.transform.parent = Obj.transform.Find ("Text");
		InitTargetText(ref m_InitialNumber, Obj.transform.Find("SecondDot").position,Num[1].ToString(), m_TextInitialColor, m_CurrentTextSize);
		m_InitialNumber.transform.parent = Obj.transform.Find ("Text");

	}
	//准备目标
	private void InitTarget(ref GameObject Obj, Vector4 Num)
	{
		// Same card layout as the Vector2 overload, but each term is a stacked fraction.
		Obj = GameObject.Instantiate (m_SelectButtonPrefab);
		// The colon uses the larger sign size (60), while the fraction terms use 35.
		InitTargetText (ref m_InitialNumber, Obj.transform.position, ":", m_TextInitialColor, m_EqualSignTextSize);
		m_InitialNumber.transform.parent = Obj.transform.Find ("Text");
		InitFraction(ref m_InitialNumber, Obj.transform.Find("FristDot").position, Num[0], Num[1], m_TextInitialColor, m_CurrentTextSize);
		m_InitialNumber.transform.parent = Obj.transform.Find ("Text");
		InitFraction(ref m_InitialNumber, Obj.transform.Find("SecondDot").position, Num[2], Num[3], m_TextInitialColor, m_CurrentTextSize);
		m_InitialNumber.transform.parent = Obj.transform.Find ("Text");
	}
	//生成第一个选择目标
	private void InitContrastTarget()
	{
		if (m_LeveTypes [m_currentTest] == 0) {
			InitTarget (ref m_InitialTarget, m_IntegerNumbers [m_currentTest]);
		} else if (m_LeveTypes [m_currentTest] == 1) {
			InitTarget (ref m_InitialTarget, m_DecimalsNumbers [m_currentTest]);
		} else if (m_LeveTypes [m_currentTest] == 2) {
			InitTarget (ref m_InitialTarget, m_FractionNumbers [m_currentTest]);
		}
		m_InitialTarget.name = "ContrastTarget";
		m_InitialTarget.transform.position = m_TargetGoalDot.transform.position;
		// The question card's Enter child is switched on here and never switched off. On option
		// cards, the same child is toggled by hover and press.
		m_InitialTarget.transform.Find ("Enter").gameObject.SetActive (true);
	}
	//对比符号初始化
	private void InitContrastSign()
	{
		// The "=" here is later moved one unit right and rewritten as "?" by MoveInitialTarget and
		// MoveInitialTargetAfter.
		InitTargetText (ref m_InitialEqualSignText, m_SignGoalDot.transform.position, "=", m_TextInitialColor, m_EqualSignTextSize);
		// The large "?" sits one unit right of the sign dot. HideUnnecessaryTarget fades it out
		// and deactivates it once a choice is made.
		InitTargetText (ref m_InitialDoubtSignText, new Vector3(m_SignGoalDot.transform.position.x + 1,m_SignGoalDot.transform.position.y,m_SignGoalDot.transform.position.z), "?", m_TextInitialColor, m_DoubtSignTextSize);
	}
	//选项Group初始化
	private void InitSelectButton()
	{
		float arrangeObjdistanceX = 0;
		for (int i = 0; i < m_SelectCount; i++) {
			//先生成按键
			if(m_LeveTypes [m_currentTest] == 0)
			{
				// Slot i shows the option whose stored index is m_SelectButtonIndexs[t][i]. Only
				// the slot showing stored index 0 is correct.
				InitTarget(ref m_SelectButtonTarget,m_IntegerSelectNumbers [m_currentTest][m_SelectButtonIndexs [m_currentTest][i]]);
			}
			else if(m_LeveTypes [m_currentTest] == 1)
			{
				InitTarget(ref m_SelectButtonTarget,m_DecimalsSelectNumbers [m_currentTest][m_SelectButtonIndexs [m_currentTest][i]]);
			}
			else if(m_LeveTypes [m_currentTest] == 2)
			{
				InitTarget(ref m_SelectButtonTarget,m_FractionSelectNumbers [m_currentTest][m_SelectButtonIndexs [m_currentTest][i]]);
			}
			// The name is the slot number. MouseActions parses it back with int.Parse, so card
			// names must stay plain digits.
			m_SelectButtonTarget.name = i.ToString ();
			// Being under the group is how the click code tells option cards apart from other
			// senders, and it lets ClearALLTarget remove all cards at once.
			m_SelectButtonTarget.transform.parent = m_SelectButtonGroup.transform;
			// Assigns a world position to localPosition. The two match only while
			// SelectButtonGroup stays at the origin.
			m_SelectButtonTarget.transform.localPosition = m_SelectButtonGoalDot.transform.position;

			if (m_OperateTypes [m_currentTest] == 0) {
				Vector3 TempPos = new Vector3 (4.2f, 0, 0);
				InitPrompt (m_SelectButtonTarget.transform.Find ("Prompt").gameObject, TempPos, i, true);
				// For operate type 0 the prompt is one line, so cards are 1.5 apart. With four
				// cards the vertical offsets are -2.25, -0.75, 0.75 and 2.25.
				arrangeObjdistanceX = 1.5f;
			} else if (m_OperateTypes [m_currentTest] == 1) {
				Vector3 TempPos1 = new Vector3 (4.2f, 0.45f, 0);
				Vector3 TempPos2 = new Vector3 (4.2f, -0.45f, 0);
				InitPrompt (m_SelectButtonTarget.transform.Find ("Prompt").gameObject, TempPos1, i, true);
				InitPrompt (m_SelectButtonTarget.transform.Find ("Prompt").gameObject, TempPos2, i, false);
				arrangeObjdistanceX = 1.9f;
			}
			//设置按键点击效果
			m_SelectButtonTarget.AddComponent<OnMouseAction>();
			//初始化按键列表
			m_SelectButtonIst.Add(m_SelectButtonTarget);
		}
		CentreArrangeTarget (m_SelectButtonIst, arrangeObjdistanceX, false, ArrangeType.CentreArrangeVertical);
	}
	//Prompt初始化：位置（结果+移动了的y）/2
	private void InitPrompt(GameObject Parent, Vector3 Pos, int Index, bool IsInside)	//传入按键面板
	{
		// Each call adds one prompt panel under the card's Prompt child. Operate type 0 adds one
		// panel (child 0); type 1 adds the inside panel then the outside panel (children 0 and 1).
		// The animation relies on this order through GetChild(0) and GetChild(1).
		m_PromptPanel = GameObject.Instantiate (m_PromptPanelPrefab);
		m_PromptPanel.name = "PromptPanel";
		m_PromptPanel.transform.parent = Parent.transform;
		m_PromptPanel.transform.localPosition = Pos;
		if (m_OperateTypes [m_currentTest] == 0) {
			m_PromptPanel.transform.Find ("Text").GetComponent<TextMesh> ().text = "分解式：";
		} else if (m_OperateTypes [m_currentTest] == 1) {
			if (IsInside) {
				m_PromptPanel.transform.Find ("Text").GetComponent<TextMesh> ().text = "内项积：";
			} else {
				m_PromptPanel.transform.Find ("Text").GetComponent<TextMesh> ().text = "外项积：";
			}
		}

		//解释列表生成，这一步解释过后为Text赋值
		PromptText (Index, IsInside);
		// Every text starts at the panel's Dot, and ArrangeText then chains them left to right
		// from the first one.
		for (int i = 0; i < m_ArrangeTextIst.Count; i++) {
			m_ArrangeTextIst [i].transform.parent = m_PromptPanel.transform.Find ("Dot");
			m_ArrangeTextIst [i].transform.localPosition = Vector3.zero;
		}
		ArrangeText (m_ArrangeTextIst);
	}
	//生成prompt列表，存储到m_ArrangeTextIst
	private void PromptText(int SelectIndex, bool IsInside)
	{
		// Cleared first, so the list only ever holds this one card's step texts.
		m_ArrangeTextIst.Clear ();
		if (m_OperateTypes [m_currentTest] == 0) {
			//最简单的表达式，这意味着之前要将之前的数据全部换成最简整数
			if (m_LeveTypes [m_currentTest] == 0) {
				ResolvePrompt (m_IntegerSelectNumbers[m_currentTest][m_SelectButtonIndexs[m_currentTest][SelectIndex]]);
			} 
			else if (m_LeveTypes [m_currentTest] == 1) 
			{
				DecimalsChangeResolve (m_DecimalsSelectNumbers [m_currentTest] [m_SelectButtonIndexs [m_currentTest] [SelectIndex]]);
			} 
			else if (m_LeveTypes [m_currentTest] == 2) 
			{
				FractionChangeResolve (m_FractionSelectNumbers [m_currentTest][m_SelectButtonIndexs[m_currentTest][SelectIndex]]);
			}
		} else if (m_OperateTypes [m_currentTest] == 1) {
			//内项积 or 外项积
			if (m_LeveTypes [m_currentTest] == 0)
			{
				ResolveTermPrompt (m_IntegerNumbers [m_currentTest], m_IntegerSelectNumbers [m_currentTest] [m_SelectButtonIndexs [m_currentTest] [SelectIndex]], IsInside);
			}
			else if (m_LeveTypes [m_currentTest] == 1) 
			{
				ResolveTermPrompt (m_DecimalsNumbers [m_currentTest], m_DecimalsSelectNumbers [m_currentTest] [m_SelectButtonIndexs [m_currentTest] [SelectIndex]], IsInside);
			}
			else if (m_LeveTypes [m_currentTest] == 2) 
			{
				ResolveTermPrompt (m_FractionNumbers [m_currentTest], m_FractionSelectNumbers [m_currentTest] [m_SelectButtonIndexs [m_currentTest] [SelectIndex]], IsInside);
			}
		}
	}
	//小数约分计算
	private void DecimalsChangeResolve(Vector2 Number)
	{
		// Whole-number terms go straight to reduction. Otherwise the decimal ratio is shown as a
		// fraction, then scaled by 10. Example: 1.2 : 0.5 shows "= 1.2/0.5" and continues with 12
		// and 5.
		if (Number.x == (int)Number.x && Number.y == (int)Number.y) {
			ResolvePrompt (Number);
		} else {
			InitTargetText (ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			InitFraction (ref m_InitialNumber, Vector3.zero, Number[0], Number[1], m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			Vector2 TempVector2 = new Vector2 (Number.x * 10, Number.y * 10);
			ResolvePrompt (TempVector2);
		}


	}
	//分数约分计算
	private void FractionChangeResolve(Vector4 Number)
	{
		//分解式显示
		InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
		m_ArrangeTextIst.Add (m_InitialNumber);
		InitFraction(ref m_InitialNumber, Vector3.zero, Number[0], Number[1], m_TextInitialColor, m_CurrentTextSize);
		m_ArrangeTextIst.Add (m_InitialNumber);
		InitTargetText(ref m_InitialNumber, Vector3.zero, "×", m_TextInitialColor, m_CurrentTextSize);
		m_ArrangeTextIst.Add (m_InitialNumber);
		// The second fraction is shown flipped, as w/z, because dividing by z/w is the same as
		// multiplying by w/z.
		InitFraction(ref m_InitialNumber, Vector3.zero, Number[3], Number[2] , m_TextInitialColor, m_CurrentTextSize);
		m_ArrangeTextIst.Add (m_InitialNumber);

		// Example: 1/2 : 3/4 becomes 1/2 × 4/3, which is (4, 6). ResolvePrompt then shows "= 4/6 =
		// 2/3".
		Vector2 TempVector2 = new Vector2 (Number[0] * Number[3], Number[1] * Number[2]);
		ResolvePrompt (TempVector2);
	}
	//产生最简分数的Prompt
	private void ResolvePrompt(Vector2 Num)
	{
		// PublicNum stays 0 when the ratio is already in lowest terms. The whole-number check
		// below then divides by zero, gets infinity, and adds nothing.
		float PublicNum = 0;
		InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
		m_ArrangeTextIst.Add (m_InitialNumber);
		InitFraction(ref m_InitialNumber, Vector3.zero, Num[0], Num[1], m_TextInitialColor, m_CurrentTextSize);
		m_ArrangeTextIst.Add (m_InitialNumber);
		if (Num[1] == Num[0]) {//7/7 = 1
			InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			InitTargetText(ref m_InitialNumber, Vector3.zero, "1", m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
		} else {//24/16
			// Example: (24,16) gives "= 24/16 = 3/2", and (12,4) gives "= 12/4 = 3/1", followed by
			// "= 3" from the check below.
			if (!JudgeIsSimplify (Num[0], Num[1])) {//非最简模式下
				InitTargetText (ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
				m_ArrangeTextIst.Add (m_InitialNumber);
				// The last common factor is the greatest, because the factor lists are ascending.
				PublicNum = GetPublicNumbers (SetRightFactor (Num[0]), SetRightFactor (Num[1]))[GetPublicNumbers (SetRightFactor (Num[0]), SetRightFactor (Num[1])).Count - 1];
				InitFraction (ref m_InitialNumber, Vector3.zero, Num [0] / PublicNum, Num [1] / PublicNum, m_TextInitialColor, m_CurrentTextSize);	//计算公因数，用最大公因数除
				m_ArrangeTextIst.Add (m_InitialNumber);
			}
			//最简分数产生，防止第一次验证就能变成最简分数
			if (Num[1] / PublicNum == 1) {	
				InitTargetText (ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
				m_ArrangeTextIst.Add (m_InitialNumber);
				InitTargetText (ref m_InitialNumber, Vector3.zero, (Num[0] / PublicNum).ToString(), m_TextInitialColor, m_CurrentTextSize);
				m_ArrangeTextIst.Add (m_InitialNumber);
			}
		}
	}
	//判断是否为最简分数
	private bool JudgeIsSimplify(float Num1, float Num2)
	{
		bool IsSimplify = false;
		// Only the factor 1 in common means lowest terms. For example, (3,2) has 1 common factor
		// and (6,4) has 2.
		float PublicNumber = (GetPublicNumbers (SetRightFactor (Num1), SetRightFactor (Num2))).Count;//两个数的公因数个数
		if (PublicNumber > 1) {	//大于1表示两个有最大公因数，目的是输出最简分数
			IsSimplify = false;
		} else {
			IsSimplify = true;
		}
		return IsSimplify;
	}
	//比较大小中的内外项积(只允许一个内项或者外项积大于0)
	private void ResolveTermPrompt(Vector2 InitNumber, Vector2 Number, bool IsInside)
	{
		// The inside product is the question's second term times the option's first term; the
		// outside product is the question's first term times the option's second. Example: 6:4
		// against 15:10 gives 4 × 15 = 60 and 6 × 10 = 60, so they match.
		InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
		m_ArrangeTextIst.Add (m_InitialNumber);
		if (IsInside) {
			//整数
			InitTargetText(ref m_InitialNumber, Vector3.zero, InitNumber[1].ToString(), m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			InitTargetText(ref m_InitialNumber, Vector3.zero, "×", m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			InitTargetText(ref m_InitialNumber, Vector3.zero, Number[0].ToString(), m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			// Converting to decimal keeps tenths exact in the text. For example, 1.2 × 0.5 prints
			// as 0.60.
			decimal TempNum = (decimal)InitNumber[1] * ((decimal)Number[0]);
			InitTargetText(ref m_InitialNumber, Vector3.zero, TempNum.ToString(), m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
		} else {
			InitTargetText(ref m_InitialNumber, Vector3.zero, InitNumber[0].ToString(), m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			InitTargetText(ref m_InitialNumber, Vector3.zero, "×", m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			InitTargetText(ref m_InitialNumber, Vector3.zero, Number[1].ToString(), m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			decimal TempNum = (decimal)InitNumber [0] * (decimal)Number [1];
			InitTargetText(ref m_InitialNumber, Vector3.zero, TempNum.ToString(), m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
		}
	}
	//比较大小中的内外项积(只允许一个内项或者外项积大于0)
	private void ResolveTermPrompt(Vector4 InitNumber, Vector4 Number, bool IsInside)
	{
		// The fraction version multiplies fractions instead of terms and passes the product to
		// ResolvePrompt to be reduced.
		InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
		m_ArrangeTextIst.Add (m_InitialNumber);
		if (IsInside) {
			InitFraction(ref m_InitialNumber, Vector3.zero, InitNumber[2], InitNumber[3], m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			InitTargetText(ref m_InitialNumber, Vector3.zero, "×", m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			InitFraction(ref m_InitialNumber, Vector3.zero, Number[0], Number[1], m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			// Example: question 1/2 : 3/4 against option 2/4 : 6/8 gives the inside product 3/4 ×
			// 2/4 = (6,16), shown reduced to 3/8.
			Vector2 TempNumer = new Vector2 (InitNumber [2] * Number [0], InitNumber [3] * Number [1]);
			ResolvePrompt (TempNumer);
		} else {
			InitFraction(ref m_InitialNumber, Vector3.zero, InitNumber[0], InitNumber[1], m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			InitTargetText(ref m_InitialNumber, Vector3.zero, "×", m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			InitFraction(ref m_InitialNumber, Vector3.zero, Number[2], Number[3], m_TextInitialColor, m_CurrentTextSize);
			m_ArrangeTextIst.Add (m_InitialNumber);
			Vector2 TempNumer = new Vector2 (InitNumber [0] * Number [2], InitNumber [1] * Number [3]);
			ResolvePrompt (TempNumer);
		}
	}
	//准备结果符号
	private void InitResultSign(Vector3 Pos, Color32 color, bool UnEqual)
	{
		// Passing true draws a plain "=". Passing false also overlays the stroke sprite, tilted 65
		// degrees and tinted the same colour, so the sign reads as "≠".
		if (UnEqual) {	//等于判定结果
			InitTargetText (ref m_ResultSign, Pos, "=", color, m_EqualSignTextSize);
		} else {		//不等于判定结果
			InitTargetText (ref m_ResultSign, Pos, "=", color, m_EqualSignTextSize);
			m_UnEqual = GameObject.Instantiate (m_UnEqualPrefab);
			m_UnEqual.transform.parent = m_ResultSign.transform;
			m_UnEqual.transform.localPosition = new Vector3 (0, -0.05f, 0);
			m_UnEqual.transform.localEulerAngles = new Vector3 (0, 0, 65);
			m_UnEqual.GetComponent<SpriteRenderer> ().color = color;
		}
	}
	//分数的Text()
	private void InitFraction(ref GameObject Obj, Vector3 Pos, float Numerator, float Denominator, Color32 color, int FontSize)
	{
		// Unlike InitTargetText, this leaves the object at the root. Callers reparent it through
		// m_InitialNumber or m_ArrangeTextIst.
		Obj = GameObject.Instantiate (m_FractionTextPrefab);
		Obj.name = "FractionText";
		Obj.transform.localPosition = Pos;
		m_FractionText_Line = Obj.transform.Find ("Target").gameObject;
		m_FractionText_Numerator= Obj.transform.Find ("Numerator").gameObject;
		m_FractionText_Denominator= Obj.transform.Find ("Denominator").gameObject;
		m_FractionText_Line.GetComponent<SpriteRenderer> ().color = color;
		m_FractionText_Numerator.GetComponent<TextMesh> ().color = color;
		m_FractionText_Denominator.GetComponent<TextMesh> ().color = color;
		m_FractionText_Numerator.GetComponent<TextMesh> ().fontSize = FontSize;
		m_FractionText_Denominator.GetComponent<TextMesh> ().fontSize = FontSize;
		// A numerator of zero or below leaves the top line blank.
		if (Numerator > 0) {
			m_FractionText_Numerator.GetComponent<TextMesh> ().text = Numerator.ToString ();
		} else {
			m_FractionText_Numerator.GetComponent<TextMesh> ().text = null;
		}
		m_FractionText_Denominator.GetComponent<TextMesh> ().text = Denominator.ToString ();
		// The line spans the wider term plus 0.2, and its thickness comes from the font size. At
		// size 35 the y-scale is 0.35 + 0.05 = 0.4, the numerator sits at +0.175 and the
		// denominator at -0.175.
		int FinalFontSize = m_FractionText_Numerator.GetComponent<TextMesh> ().fontSize;
		if (m_FractionText_Denominator.GetComponent<Renderer> ().bounds.size.x > m_FractionText_Numerator.GetComponent<Renderer> ().bounds.size.x) {
			m_FractionText_Line.transform.localScale = new Vector3 (m_FractionText_Denominator.GetComponent<Renderer> ().bounds.size.x + 0.2f, FinalFontSize / 100f + 0.05f, 1);
		} else {
			m_FractionText_Line.transform.localScale = new Vector3 (m_FractionText_Numerator.GetComponent<Renderer> ().bounds.size.x + 0.2f, FinalFontSize  / 100f + 0.05f, 1);
		}
		m_FractionText_Numerator.transform.localPosition = new Vector3 (0, (FinalFontSize / 100f) / 2f, 0);
		m_FractionText_Denominator.transform.localPosition = new Vector3 (0, -(FinalFontSize / 100f) / 2f, 0);
	}
	//产生一个Target(选择，解析，相等符号)的Text
	private void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, Color32 color, int FontSize)
	{
		// Every text object gets a "Target" child holding the TextMesh, and ArrangeText measures
		// that child to space items.
		TextTarget = GameObject.Instantiate (m_IntegerTextPrefab);
		TextTarget.name = "TextTarget";
		TextTarget.transform.parent = m_TextGroup.transform;
		TextTarget.transform.position = TextPos;
		TextTarget.transform.Find ("Target").GetComponent<TextMesh> ().text = TextNum.ToString ();
		TextTarget.transform.Find ("Target").GetComponent<TextMesh> ().color =  color;
		TextTarget.transform.Find ("Target").GetComponent<TextMesh> ().fontSize = FontSize;
	}
	//手动排列text，用在Prompt
	private void ArrangeText(List<GameObject> Ist)
	{
		for (int i = 1; i < Ist.Count; i++) {
			// Neighbours are spaced by the sum of their half-widths, so their edges touch. For
			// fractions, "Target" is the line sprite, so a fraction is spaced by its line width.
			// Example: half-widths 0.2 and 0.3 put the centres 0.5 apart.
			float DistanceX = Ist [i - 1].transform.Find ("Target").GetComponent<Renderer>().bounds.extents.x + (Ist [i].transform.Find ("Target").GetComponent<Renderer> ().bounds.extents.x);
			Ist [i].transform.localPosition = Ist [i - 1].transform.localPosition + (DistanceX) * new Vector3 (1, 0, 0);
		}
	}
	#endregion
	#region ArrangeTarget
	//冒泡(由小到大)float
	private List<float> BubblingArrange(List<float> list)
	{
		// Exchange sort done in place; the same list is returned. Example: [4,1,3] becomes [1,4,3]
		// in pass 0 and [1,3,4] in pass 1.
		for (int i = 0; i < list.Count; i++)
		{
			for (int j = i; j < list.Count; j++)
			{
				if (list[i] > list[j])
				{
					float temp = list[i];
					list[i] = list[j];
					list[j] = temp;
				}
			}
		}
		return list;
	}
	//冒泡(由小到大)int
	private List<int> BubblingArrange(List<int> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			for (int j = i; j < list.Count; j++)
			{
				if (list[i] > list[j])
				{
					int temp = list[i];
					list[i] = list[j];
					list[j] = temp;
				}
			}
		}
		return list;
	}
	//冒泡(由小到大)GameObject
	private List<GameObject> BubblingArrange(List<GameObject> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			for (int j = i; j < list.Count; j++)
			{
				// Each item needs a TextMesh on itself whose text parses as an integer; otherwise
				// int.Parse throws.
				if (int.Parse(list[i].GetComponent<TextMesh>().text) > int.Parse(list[j].GetComponent<TextMesh>().text))
				{
					GameObject temp = list[i];
					list[i] = list[j];
					list[j] = temp;
				}
			}
		}
		return list;
	}
	//整体组排序 传入距离 组数量 组间距离
	private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
	{
		// Lays the items out in a row from the first item, adding an extra gap before every
		// SeveralGroup-th index above 1. Example: groups of 3, spacing 1 and gap 0.5 give x = 0,
		// 1, 2, 3.5, 4.5, 5.5, 7. A SeveralGroup of 0 throws on the integer division.
		if (Ist.Count > 0) {
			for (int i = 1; i < Ist.Count; i++) {
				if (i == (i / SeveralGroup) * SeveralGroup && i > 1) {
					Ist [i].transform.position = Ist [i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3 (1, 0, 0);
				} else {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
				}
			}
		}
		else 
		{
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	//目标排列，多行固定数量
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
	{
		if (Ist.Count > 0) {
			switch (arrangeType) {
			case ArrangeType.MoreRowFixedNumVertical:
				int CountY = 0;
				// Column count is the ceiling of Count / Num. Each pass sets the head of a column
				// ObjdistanceX right of the previous head, then restacks everything after it
				// upward. Example: 5 items with Num 2 end in columns {0,1}, {2,3} and {4}.
				while (CountY < ((Ist.Count % Num == 0) ? (Ist.Count / Num) : (Ist.Count / Num + 1)))	
				{
					if (CountY * Num != 0) {
						Ist [CountY*Num].transform.position = Ist [CountY*Num - Num].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
					}
					for (int j = 1 + CountY * Num; j < Ist.Count; j++) {
						Ist [j].transform.position = Ist [j - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
					}
					CountY++;
				}
				break;
			// Mirror of the vertical case: each row head goes ObjdistanceY above the previous
			// head, and the remaining items run rightward in ObjdistanceX steps.
			case ArrangeType.MoreRowFixedNumHorizontal:
				int CountX = 0;
				while (CountX < ((Ist.Count % Num == 0) ? (Ist.Count / Num) : (Ist.Count / Num + 1))) {
					if (CountX * Num != 0) {
						Ist [CountX * Num].transform.position = Ist [CountX * Num - Num].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
					}
					for (int j = 1 + CountX * Num; j < Ist.Count; j++) {
						Ist [j].transform.position = Ist [j - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
					}
					CountX++;
				}
				break;
			}
		}
		else 
		{
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	//目标排列，单行
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
	{
		// Chains every item from the first item's current position, so only item 0's position is
		// kept.
		if (Ist.Count > 0) {
			switch (arrangeType) {
			case ArrangeType.OneRowRandomNumHorizontal:
				for (int i = 1; i < Ist.Count; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:
				for (int i = 1; i < Ist.Count; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
				}
				break;
			}
		}
		else 
		{
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	//目标居中排列
	private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
	{
		// Spreads the items symmetrically about their current positions. A single item, or a
		// layout type with no case here, leaves the list unchanged. The non-tween paths write
		// world coordinates into localPosition.
		if(Ist.Count > 0)
		{
			switch (arrangeType) {
			case ArrangeType.CentreArrangeHorizontal:
				if (Ist.Count == 1) {
					return;
				}
				// With an even count, the inner pair moves half a spacing each way and outer items
				// move a further full spacing. Example with 4 items and spacing 2: offsets -3, -1,
				// 1, 3.
				if (Ist.Count % 2 == 0) {
					//Ojbdistance为间距，从中心点开始排
					float Temp = Objdistance / 2;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						if (i == Ist.Count / 2 - 1) {
							if (IsTween) {
								iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("x", Ist [Ist.Count / 2 - 1].transform.position.x - Temp, "time", 1, "easeType", iTween.EaseType.linear));
							} else {
								Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist [Ist.Count / 2 - 1].transform.position.x - Temp, Ist[Ist.Count / 2 - 1].transform.position.y , Ist[Ist.Count / 2 - 1].transform.position.z);
							}
							Temp = Temp + Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x - Temp, "easeType", iTween.EaseType.linear, "time", 1));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - Temp, Ist[i].transform.position.y , Ist[i].transform.position.z);
							}
							Temp = Temp + Objdistance;
						}
					}
					float Temp2 = Objdistance / 2;
					for (int i = Ist.Count / 2; i < Ist.Count; i++) {
						if (i == Ist.Count / 2) {
							if (IsTween) {
								iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("x", Ist [Ist.Count / 2].transform.position.x + Temp2, "easeType", iTween.EaseType.linear, "time", 1));
							} else {
								Ist [Ist.Count / 2].transform.localPosition = new Vector3(Ist [Ist.Count / 2].transform.position.x + Temp2, Ist[Ist.Count / 2].transform.position.y , Ist[Ist.Count / 2].transform.position.z);
							}
							Temp2 = Temp2 + Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x + Temp2, "easeType", iTween.EaseType.linear, "time", 1));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + Temp2, Ist[i].transform.position.y , Ist[i].transform.position.z);
							}
							Temp2 = Temp2 + Objdistance;
						}
					}
				} else {//单数坐标排
					// With an odd count, the middle item stays put and the others step out by
					// whole spacings. Example with 3 items and spacing 2: offsets -2, 0, 2.
					float Temp = Objdistance;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						if (IsTween) {
							// The tweened odd-count branch measures from this manager's position,
							// not from the item's own position.
							iTween.MoveTo (Ist [i], iTween.Hash ("x", this.transform.position.x - Temp, "easeType", iTween.EaseType.linear, "time", 1));
						} else {
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - Temp, Ist[i].transform.position.y , Ist[i].transform.position.z);
						}
						Temp = Temp + Objdistance;
					}
					float Temp2 = Objdistance;
					for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++) {
						if (IsTween) {
							iTween.MoveTo (Ist [i], iTween.Hash ("x", this.transform.position.x + Temp2, "easeType", iTween.EaseType.linear, "time", 1));
						} else {
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + Temp2, Ist[i].transform.position.y , Ist[i].transform.position.z);
						}
						Temp2 = Temp2 + Objdistance;
					}
				}	
				break;
			case ArrangeType.CentreArrangeVertical:
				if (Ist.Count == 1) {
					return;
				}
				// Same scheme as the horizontal even case, applied to y. InitSelectButton uses
				// this branch to stack its four cards.
				if (Ist.Count % 2 == 0) {
					//Objdistance为间距，从中心点开始排
					float Temp = Objdistance / 2;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						if (i == Ist.Count / 2 - 1) {
							if (IsTween) {
								iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("y", Ist [Ist.Count / 2 - 1].transform.position.y - Temp, "time", 1, "easeType", iTween.EaseType.linear));
							} else {
								Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist [Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - Temp, Ist[Ist.Count / 2 - 1].transform.position.z);
							}
							Temp = Temp + Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y - Temp, "easeType", iTween.EaseType.linear, "time", 1));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist[i].transform.position.y - Temp, Ist[i].transform.position.z);
							}
							Temp = Temp + Objdistance;
						}
					}
					float Temp2 = Objdistance / 2;
					for (int i = Ist.Count / 2; i < Ist.Count; i++) {
						if (i == Ist.Count / 2) {
							if (IsTween) {
								iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("y", Ist [Ist.Count / 2].transform.position.y + Temp2, "easeType", iTween.EaseType.linear, "time", 1));
							} else {
								Ist [Ist.Count / 2].transform.localPosition = new Vector3(Ist [Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + Temp2, Ist[Ist.Count / 2].transform.position.z);
							}
							Temp2 = Temp2 + Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y + Temp2, "easeType", iTween.EaseType.linear, "time", 1));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist[i].transform.position.y + Temp2, Ist[i].transform.position.z);
							}
							Temp2 = Temp2 + Objdistance;
						}
					}
				} else {//单数坐标排
					// Vertical version of the odd-count branch. As in the horizontal case, the
					// tweened path measures from this manager's y.
					float Temp = Objdistance;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						if (IsTween) {
							iTween.MoveTo (Ist [i], iTween.Hash ("y", this.transform.position.y - Temp, "easeType", iTween.EaseType.linear, "time", 1));
						} else {
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist[i].transform.position.y - Temp, Ist[i].transform.position.z);
						}
						Temp = Temp + Objdistance;
					}
					float Temp2 = Objdistance;
					for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++) {
						if (IsTween) {
							iTween.MoveTo (Ist [i], iTween.Hash ("y", this.transform.position.y + Temp2, "easeType", iTween.EaseType.linear, "time", 1));
						} else {
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist[i].transform.position.y + Temp2, Ist[i].transform.position.z);
						}
						Temp2 = Temp2 + Objdistance;
					}
				}				
				break;
			}
		}
		else 
		{
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	#endregion
	//重做和动画
	#region Animation
	//重做当前题目
	private void RedoCurrentTest()
	{
		// Ignored during an animation. Otherwise the same question is rebuilt, because
		// m_currentTest is not changed here.
		if(!m_duringAnimation)
		{
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}
	//选择逻辑部分iOS
	private void iOSMouseActions (GameObject sender, string eventString)
	{
		// On tablets a choice needs a press and a release. "down" records the card, "exit" on it
		// cancels, and "up" commits while a press is still recorded.
		switch (eventString) {
		case "enter":
			if (sender != p_iOSConfirmButton) {

			}
			break;
		case "exit":
			if (sender != p_iOSConfirmButton) {
				// The parent-name check keeps this path to option cards. The question card and
				// loose texts are not under SelectButtonGroup.
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
					if (m_IsClickButton == m_buttonName) {
						m_IsClickButton = null;
						m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
					}
				}
			}
			break;
		case "down":
			if (sender == p_iOSConfirmButton) {
			} else {
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
					m_IsClickButton = m_buttonName;
					m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
				}
			}
			break;
		case "up":
			if (sender != p_iOSConfirmButton) {
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
					if (m_IsClickButton) {
						m_IsClickButton = null;
						m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
						m_duringAnimation = true;
						m_ButtonClickNum = int.Parse (m_buttonName.name);
						HideUnnecessaryTarget ();
					}
				}
			}
			break;
		}
	}
	//选择逻辑部分Mouse
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// While the animation chain runs, every input is dropped, including redo.
		if (m_duringAnimation)
			return;
		base.MouseActions(sender, eventString);
		if (p_blocked)
			return;

		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		// Status-bar buttons must not become m_buttonName, since the code below expects an option
		// card.
		if (sender.transform.parent == p_statusBar.transform)
			return;
		// The confirm button is skipped so that m_buttonName keeps pointing at the last option
		// card.
		if (sender != p_iOSConfirmButton) {
			m_buttonName = sender;
		}
		// Tablets go through the press-and-release path. On other devices, hover toggles the
		// highlight and "down" commits at once.
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else {
			switch (eventString) {
			case "enter":
				//按键选择进入时的动画效果.
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
					m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
				}
				break;
			case "exit":
				//退出选择
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") {
					m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
				}
				break;
			case "down":
				//结果判定+动画
				if (m_buttonName.transform.parent.name == "SelectButtonGroup") {			
					m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
					m_duringAnimation = true;
					// m_ButtonClickNum must be set before HideUnnecessaryTarget starts the chain
					// that ends in JudgeSelectResult.
					m_ButtonClickNum = int.Parse (m_buttonName.name);
					HideUnnecessaryTarget ();
				}
				break;
			}
		}
	}
	//隐藏不需要的Target
	private void HideUnnecessaryTarget()
	{
		// iTween's oncomplete and Invoke look methods up by name on this component, so every name
		// string in the chain must match a method here exactly. The fade takes 0.5 s, after which
		// Hide deactivates the object passed as oncompleteparams.
		iTween.ColorTo (m_InitialDoubtSignText, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_InitialDoubtSignText, "oncompletetarget", gameObject));
		for (int i = 0; i < m_SelectButtonIst.Count; i++) {
			if (m_SelectButtonIst [i] != m_buttonName) {
				// Only the unchosen cards fade; the chosen card stays visible for the comparison.
				iTween.ColorTo (m_SelectButtonIst [i], iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_SelectButtonIst [i], "oncompletetarget", gameObject));
			}
		}
		// Waits out the 0.5 s fade before moving the cards.
		Invoke ("MoveInitialTarget", 0.5f);
	}
	//隐藏物体
	private void Hide(GameObject Obj)
	{
		// Called by iTween with the object given in oncompleteparams, so it must keep its single
		// GameObject parameter.
		Obj.SetActive (false);
	}
	//移动初始化目标，这个时候已经移动到第一个点
	private void MoveInitialTarget()
	{
		
		// After a 0.5 s delay, the chosen card and the question card move over 1 s to the judge
		// row at y = 2.8.
		iTween.MoveTo (m_buttonName, iTween.Hash ("y", m_JudgeResultGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (m_InitialTarget, iTween.Hash ("y", m_JudgeResultGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
		// The sign moves one unit right, from x = -4 to -3, ending between the question card at -6
		// and the chosen card at 0. Only this tween carries oncomplete; all three share the same
		// timing, so the callback fires once after all of them.
		iTween.MoveTo (m_InitialEqualSignText, iTween.Hash ("position", new Vector3 (m_InitialEqualSignText.transform.position.x + 1, m_JudgeResultGoalDot.transform.position.y, 0), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveInitialTargetAfter", "oncompletetarget", gameObject));//移动
	}
	//InitialSelectTarget 移动完之后的操作
	private void MoveInitialTargetAfter()
	{
		//移动初始化目标之后，最后的符号要变成问号
		m_InitialEqualSignText.transform.Find ("Target").GetComponent<TextMesh> ().text = "?";
		//为了显示，需要Copy上面的目标
		CopyInitialTargetAndMove();
	}
	//复制目标并且移动
	private void CopyEquationTarget(ref GameObject CopyTarget, GameObject Target, Vector3 TempPanetPos)
	{	//初始化目标拷贝
		// The clone copies the whole subtree, so copying a Text or Dot object brings along every
		// term and sign under it.
		CopyTarget = Instantiate(Target, TempPanetPos, Quaternion.identity);
		CopyTarget.transform.parent = m_TextGroup.transform;
	}
	//复制目标
	private void CopyInitialTargetAndMove()
	{
		//初始化目标复制生成
		CopyEquationTarget (ref m_CopyTarget, m_InitialTarget.transform.Find("Text").gameObject, m_InitialTarget.transform.position);
		// Row 0, one unit left of the resolve dot. Example: with the dot at (2,0) the copy lands
		// at (1,0), and CopySelectTargetAndMove later sends the chosen ratio to (1,-0.8).
		Vector3 TempPosInitialTargetDotpanet = new Vector3 (m_ResolveGoalDot.transform.position.x - 1, m_ResolveGoalDot.transform.position.y - 0*m_ResultOffsetY, 0);
		iTween.MoveTo (m_CopyTarget, iTween.Hash ("position", TempPosInitialTargetDotpanet, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "CopyInitialTargetMoveAfter", "oncompletetarget", gameObject));
		//判定优化分数,ResolveShowNum必须有内容
		if (m_OperateTypes [m_currentTest] == 0) {
			//分解算式步骤
			m_ArrangeTextIst.Clear ();
			// For operate type 0, the question's own reduction steps are built here, in place of a
			// copy of a card prompt.
			if (m_LeveTypes [m_currentTest] == 0) {
				ResolvePrompt (m_IntegerNumbers [m_currentTest]);
			} else if (m_LeveTypes [m_currentTest] == 1) {
				DecimalsChangeResolve (m_DecimalsNumbers [m_currentTest]);
			} else if (m_LeveTypes [m_currentTest] == 2) {
				FractionChangeResolve (m_FractionNumbers [m_currentTest]);
			}
			// This empty holder carries the reduction steps. It stays inactive until
			// CopyInitialTargetMoveAfter shows it, once the copied ratio arrives.
			m_CopyPromptTarget = new GameObject ();
			m_CopyPromptTarget.transform.parent = m_TextGroup.transform;
			m_CopyPromptTarget.transform.position = m_ResolveGoalDot.transform.position;
			m_CopyPromptTarget.SetActive (false);
			//生成分解列表
			for (int i = 0; i < m_ArrangeTextIst.Count; i++) {
				m_ArrangeTextIst [i].transform.parent = m_CopyPromptTarget.transform;
				m_ArrangeTextIst [i].transform.localPosition = Vector3.zero;
			}
			ArrangeText (m_ArrangeTextIst);

		} else if (m_OperateTypes [m_currentTest] == 1) {
			//内项外项积
			GameObject TempGameObject = m_buttonName.transform.Find ("Prompt").GetChild (0).Find ("Dot").gameObject;
			CopyEquationTarget(ref m_CopyPromptTarget,TempGameObject,TempGameObject.transform.position);
			//复制完之后移动
			Vector3 TempPosPromptGoalDot = m_ResolveGoalDot.transform.position;
			iTween.MoveTo (m_CopyPromptTarget, iTween.Hash ("position", TempPosPromptGoalDot, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
		}
	}
	//InitialSelectTarget复制并且移动之后
	private void CopyInitialTargetMoveAfter()
	{
		// Reveals the reduction steps built in CopyInitialTargetAndMove, at the same moment as the
		// question copy lands.
		if (m_OperateTypes [m_currentTest] == 0) {
			m_CopyPromptTarget.SetActive (true);
		}
		//m_InitialTarget隐藏
		iTween.ColorTo (m_InitialTarget.transform.Find("Text").gameObject, iTween.Hash ("a", 0.4f, "time", 0.5f));
		//TemplateSelectTarget隐藏(m_buttonName)
		if (m_OperateTypes [m_currentTest] == 0) {
			//比大小表达式
		} else {
			//内外项间隔表达式
			iTween.ColorTo (m_buttonName.transform.Find ("Prompt").GetChild (0).Find ("Dot").gameObject, iTween.Hash ("a", 0.4f, "time", 0.5f));
		}
		// Dims the chosen card's first prompt label to 0.4, marking that its steps have been used.
		iTween.ColorTo (m_buttonName.transform.Find ("Prompt").GetChild (0).Find ("Text").gameObject, iTween.Hash ("a", 0.4f, "time", 0.5f));
		//选择的结果复制,0.5秒
		Invoke ("CopySelectTargetAndMove", 0.5f);

	}
	//选择目标复制
	private void CopySelectTargetAndMove()
	{
		//各种类型之中存储的text, text为最上面数字，TemplateTarget为按钮（加上了panen），后面一个也是多个panen至下而上依次排
		CopyEquationTarget(ref m_CopyTarget,m_buttonName.transform.Find("Text").gameObject,m_buttonName.transform.position);
		// Row 1, one unit left of the resolve dot, directly below the question copy.
		Vector3 TempPosSelectPos = new Vector3 (m_ResolveGoalDot.transform.position.x - 1, m_ResolveGoalDot.transform.position.y - 1*m_ResultOffsetY, 0);
		iTween.MoveTo (m_CopyTarget, iTween.Hash ("position", TempPosSelectPos, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "CopySelectTargetMoveAfter", "oncompletetarget", gameObject));
		//判定选中的目标，并复制到预定的结果位置
		if (m_OperateTypes [m_currentTest] == 0) {
			//分解式
			GameObject TempGameObject = m_buttonName.transform.Find ("Prompt").GetChild (0).Find ("Dot").gameObject;
			// For operate type 0, the chosen card's reduction steps (prompt child 0) are copied.
			// This overwrites m_CopyPromptTarget, but the earlier holder remains under
			// m_TextGroup.
			CopyEquationTarget (ref m_CopyPromptTarget, TempGameObject,TempGameObject.transform.position);
		} else {
			//内外项积,目前只考虑内外项积为整数的情况
			GameObject TempGameObject = m_buttonName.transform.Find ("Prompt").GetChild (1).Find ("Dot").gameObject;
			// For operate type 1, the outside-product line (prompt child 1) is copied to follow
			// the inside product.
			CopyEquationTarget (ref m_CopyPromptTarget, TempGameObject,TempGameObject.transform.position);
		}
		// The copied steps go to row 1 at the resolve dot's x, to the right of the copied chosen
		// ratio.
		Vector3 TempPosSelectResultDot = m_ResolveGoalDot.transform.position - new Vector3(0, 1*m_ResultOffsetY, 0);
		iTween.MoveTo (m_CopyPromptTarget, iTween.Hash ("position", TempPosSelectResultDot, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
	}
	//InitialSelectTarget复制并且移动之后
	private void CopySelectTargetMoveAfter()
	{
		//选择目标变淡
		iTween.ColorTo (m_buttonName.transform.Find("Text").gameObject, iTween.Hash ("a", 0.4f, "time", 0.5f));
		//TemplateSelectTarget隐藏
		if (m_OperateTypes [m_currentTest] == 0) {
			//比大小表达式
			iTween.ColorTo (m_buttonName.transform.Find("Prompt").GetChild (0).Find("Dot").gameObject, iTween.Hash ("a", 0.4f, "time", 0.5f));
			// Once copied, the card's prompt and label dim to 0.4, the same level as the question
			// card. RightEndEffect and ErrorEndEffect later restore only the ratio texts.
			iTween.ColorTo (m_buttonName.transform.Find("Prompt").GetChild (0).Find("Text").gameObject, iTween.Hash ("a", 0.4f, "time", 0.5f));
		} else {
			//内外项间隔表达式
			iTween.ColorTo (m_buttonName.transform.Find("Prompt").GetChild (1).Find("Dot").gameObject, iTween.Hash ("a", 0.4f, "time", 0.5f));
			iTween.ColorTo (m_buttonName.transform.Find("Prompt").GetChild (1).Find("Text").gameObject, iTween.Hash ("a", 0.4f, "time", 0.5f));
		}
		//判定选项正确性,根据判定结果触发之后的特效
		Invoke("JudgeSelectResult", 0.5f);
	}
	#endregion
	/// <summary>
	/// The answer is correct exactly when the clicked slot maps to stored option 0.
	/// m_ButtonClickNum is the slot parsed from the card name.
	/// </summary>
	private void JudgeSelectResult()
	{
		// Example: with indexes [2,0,3,1], clicking slot 1 reads 0 and counts as correct, while
		// slot 0 reads 2 and counts as wrong.
		bool NumTrue = m_SelectButtonIndexs [m_currentTest] [m_ButtonClickNum] == 0;
		if (NumTrue) { 
			m_currentTestIsCorrect = true;
			RightSelectResult ();
		} else {
			m_currentTestIsCorrect = false;
			ErrorSelectResult ();
		}
	}

	#region EndActions
	//位置(结果+移动了的y)/2,结果判定文本
	private void RightSelectResult()
	{
		// The verdict line goes on row 2, below the two copied ratios.
		Vector3 TempPos = m_ResolveGoalDot.transform.position - new Vector3(0, 2*m_ResultOffsetY, 0);
		if (m_OperateTypes [m_currentTest] == 0) {
			InitTargetText (ref TempResultText, TempPos, "两个等式结果相等", m_TextInitialColor, 35);
		} else if (m_OperateTypes [m_currentTest] == 1) {
			InitTargetText (ref TempResultText, TempPos, "内项外项乘积相等", m_TextInitialColor, 35);
		}

		// Anchoring at the left makes the line start at the resolve dot's x instead of being
		// centred on it.
		TempResultText.transform.Find ("Target").GetComponent<TextMesh> ().anchor = TextAnchor.MiddleLeft;
		// ColorFrom fades the line in from alpha 0. Its completion continues the chain, while
		// MoveFrom slides the line in from one unit right over the same second.
		iTween.ColorFrom (TempResultText, iTween.Hash ("a", 0, "time", 1, "oncomplete", "RightSelectResultNext", "oncompletetarget", gameObject));
		iTween.MoveFrom (TempResultText, iTween.Hash ("x", TempResultText.transform.position.x + 1, "time", 1));
	}
	//结果判定文本
	private void RightSelectResultNext()
	{
		//三行移动及其透明度
		Vector3 TempPosItem = m_ResolveGoalDot.transform.position - new Vector3(1, 3*m_ResultOffsetY, 0);
		// Row 3 holds a large label one unit left of the resolve dot, followed by the verdict at
		// the dot's x.
		InitTargetText (ref TempResultText, TempPosItem , "所以:", m_TextInitialColor, 60);
		iTween.ColorFrom (TempResultText, iTween.Hash ("a", 0, "time", 1));
		iTween.MoveFrom (TempResultText, iTween.Hash ("x", TempResultText.transform.position.x - 1, "time", 1));
		Vector3 TempPos0 = m_ResolveGoalDot.transform.position - new Vector3(0, 3*m_ResultOffsetY, 0);
		InitTargetText (ref TempResultText, TempPos0 , "选择结果正确", m_TextRightColor, 35);
		TempResultText.transform.Find ("Target").GetComponent<TextMesh> ().anchor = TextAnchor.MiddleLeft;
		// The verdict appears after a 1.2 s delay, and only this tween calls ProduceResultSign, so
		// the sign comes after the verdict is shown.
		iTween.ColorFrom (TempResultText, iTween.Hash ("a", 0, "time", 1, "delay", 1.2f, "oncomplete", "ProduceResultSign", "oncompletetarget", gameObject));
		iTween.MoveFrom (TempResultText, iTween.Hash ("y", TempResultText.transform.position.y - 1, "time", 1, "delay", 1.2f));
	}
	//选择错误后的效果
	private void ErrorSelectResult()
	{
		// Same row layout as RightSelectResult, using the "not equal" wording for each operate
		// type.
		Vector3 TempPos = m_ResolveGoalDot.transform.position - new Vector3(0, 2*m_ResultOffsetY, 0);
		if (m_OperateTypes [m_currentTest] == 0) {
			InitTargetText (ref TempResultText, TempPos, "两个等式结果不相等", m_TextInitialColor, 35);
		} else if (m_OperateTypes [m_currentTest] == 1) {
			InitTargetText (ref TempResultText, TempPos, "内项外项乘积不相等", m_TextInitialColor, 35);
		}
	
		TempResultText.transform.Find ("Target").GetComponent<TextMesh> ().anchor = TextAnchor.MiddleLeft;
		// The only differences from the right branch are the slide direction and the next
		// callback.
		iTween.ColorFrom (TempResultText, iTween.Hash ("a", 0, "time", 1, "oncomplete", "ErrorSelectResultNext", "oncompletetarget", gameObject));
		iTween.MoveFrom (TempResultText, iTween.Hash ("y", TempResultText.transform.position.y - 1, "time", 1));
	}
	//选择错误后的效果的第二部分动画
	private void ErrorSelectResultNext()
	{
		//三行移动及其透明度
		Vector3 TempPosItem = m_ResolveGoalDot.transform.position - new Vector3(1, 3*m_ResultOffsetY, 0);
		// The label matches the right branch; only the verdict text and its colour differ.
		InitTargetText (ref TempResultText, TempPosItem , "所以：", m_TextInitialColor, 60);
		iTween.ColorFrom (TempResultText, iTween.Hash ("a", 0, "time", 1));
		iTween.MoveFrom (TempResultText, iTween.Hash ("x", TempResultText.transform.position.x - 1, "time", 1));

		Vector3 TempPos0 = m_ResolveGoalDot.transform.position - new Vector3(0, 3*m_ResultOffsetY, 0);
		InitTargetText (ref TempResultText, TempPos0 , "选择结果错误", m_TextErrorColor, 35);
		TempResultText.transform.Find ("Target").GetComponent<TextMesh> ().anchor = TextAnchor.MiddleLeft;
		// As in the right branch, the delayed verdict tween is the one that continues to
		// ProduceResultSign.
		iTween.ColorFrom (TempResultText, iTween.Hash ("a", 0, "time", 1, "delay", 1.2f, "oncomplete", "ProduceResultSign", "oncompletetarget", gameObject));
		iTween.MoveFrom (TempResultText, iTween.Hash ("x", TempResultText.transform.position.x + 1, "time", 1, "delay", 1.2f));
	}
	//生成符号等于或者不等于,m_InitialSelectTarget隐藏,错误则结果符号落地
	private void ProduceResultSign()
	{
		// The moved "=" (rewritten as "?") fades out and is deactivated. The result sign is
		// created at its position so it takes the same place between the cards.
		iTween.ColorTo (m_InitialEqualSignText, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_InitialEqualSignText, "oncompletetarget", gameObject));
		if (m_currentTestIsCorrect) {	//正确
			// Correct: a green "=" fades in over 0.5 s after a 0.5 s delay, then RightEndEffect
			// runs.
			InitResultSign (m_InitialEqualSignText.transform.position, m_TextRightColor, true);
			iTween.ColorFrom (m_ResultSign, iTween.Hash ("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "RightEndEffect", "oncompletetarget", gameObject));
		} else {						//错误
			// Wrong: a red "≠" fades in the same way, then ErrorEndEffect runs.
			InitResultSign (m_InitialEqualSignText.transform.position, m_TextErrorColor, false);
			iTween.ColorFrom (m_ResultSign, iTween.Hash ("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "ErrorEndEffect", "oncompletetarget", gameObject));
		}
	}
	//正确时的动画
	private void RightEndEffect()
	{
		iTween.ColorTo (m_buttonName.transform.Find("Text").gameObject, iTween.Hash ("a", 1, "time",1));
		iTween.ColorTo (m_InitialTarget.transform.Find("Text").gameObject, iTween.Hash ("a", 1, "time",1));
		// The sign doubles in size with an overshoot ease before the slide that follows.
		iTween.ScaleTo (m_ResultSign, iTween.Hash ("scale", new Vector3 (2, 2, 2), "time", 1, "easetype", iTween.EaseType.easeOutBack));
		// After 1 s, the sign moves one unit right and the question card two units right. Example:
		// card -6 → -4 and sign -3 → -2, with the chosen card still at 0. The sign's tween leads
		// to InvokeFinish.
		iTween.MoveBy (m_ResultSign, iTween.Hash ("x", 1, "time", 0.5f, "delay", 1, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
		//位置调换
		iTween.MoveBy (m_InitialTarget , iTween.Hash("x", 2, "time", 0.5f,"delay", 1, "easetype", iTween.EaseType.linear));
	}
	//动画
	private void ErrorEndEffect()
	{
		// Both ratio texts go back to full opacity before the sign falls.
		iTween.ColorTo (m_buttonName.transform.Find("Text").gameObject, iTween.Hash ("a", 1, "time",1));
		iTween.ColorTo (m_InitialTarget.transform.Find("Text").gameObject, iTween.Hash ("a", 1, "time",1));
		//位置调换
		iTween.MoveBy (m_ResultSign, iTween.Hash ("x", 1, "time", 0.5f,"delay", 1, "easetype", iTween.EaseType.linear, "oncomplete", "", "oncompletetarget", gameObject));
		iTween.MoveBy (m_InitialTarget , iTween.Hash("x", 2, "time", 0.5f,"delay", 1, "easetype", iTween.EaseType.linear));
		//结果符号要落到地上
		InitResultSign (m_InitialEqualSignText.transform.position, m_TextErrorColor, false);
		// The sign created just above drops to 0.3 above the ground's centre. Its completion, not
		// the slide, leads to InvokeFinish.
		iTween.MoveTo (m_ResultSign, iTween.Hash ("y", m_Ground.transform.position.y + 0.3f, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
	}
	//调用完成
	private void InvokeFinish()
	{
		// Adds a 0.5 s pause before Finish.
		Invoke ("Finish", 0.5f);
	}
	//比较大小完成,m_CurrentTest放在这里
	private void Finish()
	{
		// The player, hidden since InitPlayer, is shown only once a question ends.
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress uses the count already incremented. Example: after the first correct answer
			// 1/7 ≈ 0.143; after the seventh, 1.0.
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		} else {
			UpdatePlayerOnSuccess ();
			// The beacon is shown and then moved onto the fallen sign by FailedEffect.
			p_beaconMiddle.SetActive (true);
			FailedEffect ();
			UpdateStatusBarOnFailure ();
		}
	}
	//选择错误时需要的效果,一个亮的灯塔会出现替换ResultSign
	private void FailedEffect()
	{
		// Reads m_ResultSign, so it must run after ErrorEndEffect has placed the sign.
		p_beaconMiddle.transform.position = m_ResultSign.transform.position;
	}
	#endregion
	#region NewTest
	//清除所有生成的消除预备生成的内容
	private void ClearALLTarget()
	{
		// Only per-question objects are destroyed. The background, the ground, m_FunctionGot and
		// its goal dots persist across questions.
		if(m_InitialTarget != null)
		{
			Destroy (m_InitialTarget);
		}
		if(m_Panel != null)
		{
			Destroy (m_Panel);
		}
		if(m_ResultSign !=null)
		{
			Destroy (m_ResultSign);
		}
		if(m_SelectButtonGroup != null)
		{
			Destroy (m_SelectButtonGroup);
		}
		if(m_TextGroup != null)
		{
			Destroy (m_TextGroup);
		}
		if(m_CopyTarget != null)
		{
			Destroy (m_CopyTarget);
		}
		if(m_CopyPromptTarget != null)
		{
			Destroy (m_CopyPromptTarget);
		}
		// The lists are emptied so the next build does not append cards and texts to references of
		// destroyed objects.
		m_SelectButtonIst.Clear ();
		m_ArrangeTextIst.Clear ();
	}
	//NewTest
	protected override void NewTest()
	{
		// Destroy takes effect at the end of the frame, so the old objects still exist while
		// BuildSectionUI makes their replacements. The code tracks the new ones by reference, so
		// the two sets are not mixed.
		ClearALLTarget();
		m_IsClickButton = null;
		// Clearing the lock here is the only place input is re-enabled after a choice.
		m_duringAnimation = false;
		m_ButtonClickNum = 0;
		// Rebuilds the scene for the current m_currentTest, which is the next question after a
		// correct answer and the same question otherwise.
		BuildSectionUI();	
	}
	#endregion
	#endregion
}
