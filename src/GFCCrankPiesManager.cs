/*
 * Runs one fraction game section in Unity. Each test shows a fraction or mixed number; the player
 * picks a denominator from a row of buttons, then picks how many pieces of that size to take, and
 * the two stacks of pieces are compared. Start loads prefabs and builds the lasting scenery once.
 * InitGameVariables fills per-test arrays that m_currentTest indexes, and BuildSectionUI creates
 * per-test objects under group objects that NewTest destroys and rebuilds. After a pick, control
 * runs through a chain of Invoke delays and iTween oncomplete callbacks while m_duringAnimation
 * blocks input.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Section controller whose lifecycle hooks (LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// NewTest, MouseActions) are overrides of SectionManager. Most per-test GameObjects are parented
/// to the five group objects, so destroying the groups clears a test.
/// </summary>
public class GFCCrankPiesManager : SectionManager {
	//存储场景物体，方便检测
	private GameObject m_buttonName;							//鼠标交互名字，用于鼠标判定
	private GameObject m_SelectClickButton;						//分母点击选择按钮
	/// <summary>
	/// Denominator button currently held down on a tablet. It is set on "down" and cleared on "up"
	/// or "exit", so a release only commits when the press started on a button.
	/// </summary>
	private GameObject m_IsSelectButtonClick;					//移动端按下的选择按钮
	/// <summary>
	/// Count of pieces the player picked. It is parsed from the clicked candidate's name, which
	/// runs from 1 to 4×denominator.
	/// </summary>
	private int m_CurrentNumber=0;								//选择按钮数量
	/// <summary>
	/// Denominator the player picked, parsed from the clicked button's name (2 to 5 at the
	/// supported levels).
	/// </summary>
	private int m_CurrentDenominator=0;							//分母数
	private int m_maxResult = 10;								//整个游戏的题目数目
	/// <summary>
	/// Length of every per-test array, and the divisor for status bar progress in Finish.
	/// </summary>
	private int m_maxTest = 7;									//每局游戏的题目数目
	private int m_currentLevel;									//当前设置等级
	/// <summary>
	/// Index into the per-test arrays. Finish increments it only on a correct answer, so a retry
	/// after a failure reuses the same numbers.
	/// </summary>
	private int m_currentTest;									//当前题目
	private bool m_currentTestIsCorrect = false; 				//是否当前题目正确
	/// <summary>
	/// True from the moment a pick starts an animation until AllowClick or NewTest clears it. While
	/// it is true, MouseActions and RedoCurrentTest return immediately.
	/// </summary>
	private bool m_duringAnimation = false;						//动画进行当中
	private bool m_IsMultiple = false;							//是否是倍数挂卡，如果是则只有目标俩个数字
	/// <summary>
	/// Width and height of the prefab's ButtonTarget sprite, read in InitBackGround. They are used
	/// for piece spacing and line offsets.
	/// </summary>
	private float m_targetBorderX = 0;							//目标大小
	private float m_targetBorderY = 0;							//目标大小
	/// <summary>
	/// Base TextMesh font size, applied to the text prefabs in InitAllfont. It also scales fraction
	/// spacing: 80/100 gives numerator and denominator offsets of ±0.4.
	/// </summary>
	private int m_TextFontSize = 80;							//字体大小
	private float m_TextInterval = 0.55f;						//字体偏移距离
	/// <summary>
	/// Spacing unit for the fraction layout: 0.55 × 80 / 100 = 0.44, set in InitBackGround.
	/// </summary>
	private float m_CurrentTextInterval=0;						//当前字体偏移距离
	/// <summary>
	/// Per-test arrays of length m_maxTest. For levels 0 to 2, each test gets 4 buttons starting at
	/// denominator 2, i.e. buttons 2, 3, 4, 5.
	/// </summary>
	private int[] m_SelectButtonNum;							//金牌选择按钮总数
	private int[] m_SelectButtonStartIndex;						//选择按钮分母开始计算数字
	/// <summary>
	/// Denominator, numerator and whole part of each test's fraction, generated in
	/// InitGameVariables.
	/// </summary>
	private int[] m_DenominatorNumbers;							//分母数
	private int[] m_NumeratorNumbers;							//分子数
	private int[] m_IntegerTextNumbers;							//整数个数
	private int[] m_AugendNumeratorNumbers;						//加数
	private int[] m_MinuendNumeratorNumbers;					//被减数
	/// <summary>
	/// Scratch value for re-rolling a denominator until it differs from the previous test's.
	/// </summary>
	private int m_TempDenominatorNumbers = 0; 					//临时值存储
	
	//预设
	private GameObject m_GroundPrefab;							//游戏地面
	private GameObject m_FunctionGotPrefab;						//功能点
	private GameObject m_TargetPackagePrefab;					//目标预设类包			
	private GameObject m_FloorPrefab;							//地板
	private GameObject m_FractionNumberPrefab;					//分数数字
	private GameObject m_TargetFramePrefab;						//目标框
	private GameObject m_SelectButtonPrefab;					//选择通用按钮
	private GameObject m_NumberPanelPrefab;						//选择完后的得到的分数面板
	private GameObject m_MovePosPrefab;
	private GameObject m_TextMeshPrefab;						//显示文障
	
	//复制
	private GameObject m_Ground;								//游戏基础地面
	private GameObject m_FunctionGot;							//功能点
	private GameObject m_Target;								//目标
	private GameObject m_Floor;									//地板
	private GameObject m_FloorLeft;								//左边
	private GameObject m_FloorRight;							//右边
	private GameObject m_FractionNumber;						//分数
	private GameObject m_FractionNumber_IntegerText;			//整数
	private GameObject m_FractionNumber_Fraction;
	private GameObject m_FractionNumber_Line;					//线
	private GameObject m_FractionNumber_NumeratorText;			//分子
	private GameObject m_FractionNumber_DenominatorText;		//分母
	private GameObject m_TargetFrame;							//目标框
	private GameObject m_SelectButton;							//选择按钮
	private GameObject m_SelectButtonSide;						//选择按钮侧面
	private GameObject m_NumberPanel;							//分数得到面板
	private GameObject m_MovePos;								//移动目标
	private GameObject m_SignText;								//符号
	private GameObject m_FristSelectTarget;						//第一个挂目标卡选择目标
	
	//群组
	private GameObject m_SelectButtonGroup;
	private GameObject m_SelectTargetGroup;
	private GameObject m_TargetGroup;
	private GameObject m_MovePosGroup;
	private GameObject m_NumberGroup;
	private GameObject m_TargetPos;
	
	//列表
	private List<GameObject> m_TargetTypeIst = new List<GameObject>();
	/// <summary>
	/// Scratch list reused by InitSelectButton for the MarkSide ticks of the button being built; it
	/// is cleared on each call.
	/// </summary>
	private List<GameObject> m_SelectButtonSideIst = new List<GameObject>();
	private List<GameObject> m_SelectButtonIst = new List<GameObject>();
	/// <summary>
	/// Candidate pieces laid out in rows after a denominator is picked. Their list index plus one
	/// equals their name, so the first k entries are the k pieces picked.
	/// </summary>
	private List<GameObject> m_InitSelectButtonTargetIst = new List<GameObject>();
	/// <summary>
	/// The picked pieces' Target sprites, reparented to TargetGroup so they survive when the
	/// candidate buttons are hidden.
	/// </summary>
	private List<GameObject> m_InitSelectTargetIst = new List<GameObject>();
	private List<GameObject> m_TargetIst = new List<GameObject>();
	/// <summary>
	/// Empty slot objects stacked above the right goal dot; MoveTargetList flies each picked piece
	/// to the slot with the same index.
	/// </summary>
	private List<GameObject> m_TargetPosIst = new List<GameObject>();
	
	/// <summary>
	/// Dots that travel from each fraction digit to its targets. Update draws lines from the digit
	/// to these dots while the matching flag is set.
	/// </summary>
	private List<GameObject> m_FristIntegerMoveDotIst = new List<GameObject>();
	private List<GameObject> m_FristDenominatorMoveDotIst = new List<GameObject>();
	private List<GameObject> m_FristNumeratorMoveDotIst = new List<GameObject>();
	
	/// <summary>
	/// Targets of the three line phases: the whole units, the last N denominator pieces (the
	/// numerator part), and the visible ticks of the denominator guide.
	/// </summary>
	private List<GameObject> m_FristIntegerTargetIst = new List<GameObject>();
	private List<GameObject> m_FristNumeratorTargetIst = new List<GameObject>();
	private List<GameObject> m_FristDenominatorTargetIst = new List<GameObject>();	
	
	//点位
	private GameObject m_SelectButtonGoalDot;					//按钮排列的地方
	private GameObject m_InitSelectTargetGoalDot;				//生成当作选择目标的初始目标的位置
	private GameObject m_SelectTargetMoveGoalDot;				//选择出的目标移动目的点
	private GameObject m_FristTargetGoalDot;					//初始化移动的到的圆点
	private GameObject m_FristTargetTextGoalDot;				//初始化数字圆点
	private GameObject m_AugTargetGoalDot;						//加数移动的圆点
	private GameObject m_MinuTargetGoalDot;						//被减数移动到的圆点
	
	//颜色
	private Color32 m_BlackInitialColor = new Color32(51,51,51,255);
	private Color32 m_LineColor = new Color32(60,120,210,255);		//线条颜色
	private Color32 m_SelectButtonColor = new Color32(255,220,107,255);
	private Color32 m_TargetColor = new Color32(91,233,97,255);		//目标颜色
	private Color32 m_MinuTargetColor = new Color32(255,107,107,255);		//目标颜色
	
	//线
	private VectorLine m_line;
	private List<VectorLine> m_listLines = new List<VectorLine>();
	/// <summary>
	/// Reused two-point buffer for the start and end of each line segment.
	/// </summary>
	private List<Vector2> m_linePos = new List<Vector2>(){Vector2.zero,Vector2.zero};
	/// <summary>
	/// Flags for the three guide-line phases. While a flag is set, Update redraws that phase's
	/// lines every frame so they follow the moving dots.
	/// </summary>
	private bool m_IsFristIntegerLine = false;
	private bool m_IsFristDenominatorLine = false;
	private bool m_IsFristNumeratorLine =false;
	
	//背景
	private GameObject m_BackGroundPrefab;						//背景预设
	private GameObject m_BackGround;							//背景
	private GameObject m_BackGroundTop;							//背景顶部
	
	//排列方式
	private enum ArrangeType{
		/// <summary>
		/// Layout modes used by the ArrangeTarget family. Each method handles only the cases in its
		/// own switch and leaves the list untouched for the others.
		/// </summary>
		OneRowRandomNumHorizontal =0,	//水平排序列表
		OneRowRandomNumVertical =1,		//垂直排序列表
		CentreArrangeHorizontal = 2,	//居中排序水平list
		CentreArrangeVertical = 3,		//居中排序垂直list
		MoreRowFixedNumHorizontal = 4,	//水平多行排序
		MoreRowFixedNumVertical = 5,	//垂直多行排序
	}
	
	static Dictionary<string,int> crr;
	static Dictionary<string,int> crs;
	
	/// <summary>
	/// Order matters here. Prefabs must be loaded before fonts are set on them, and InitBackGround
	/// must create m_Ground and m_FunctionGot and read the border sizes before BuildSectionUI uses
	/// them.
	/// </summary>
	private void Start () {
		BuildCommonUI();
		m_currentTest = 0;
		LoadAssetBundle();
		InitAllfont();
		InitBackGround();
		
		InitGameVariables();
		BuildSectionUI();
	}
	
	private void Update () {
		// Nothing is redrawn while the section is blocked. Otherwise each active phase rebuilds
		// its lines from the digit (shifted 0.4 right) to every travelling dot, once per frame.
		if(!p_blocked){
			//分子线追逐目标
			if(m_IsFristIntegerLine){
				SetLine(m_FractionNumber.transform.Find("IntegerText").gameObject,m_FristIntegerMoveDotIst,0.4f,0);
			}
			if(m_IsFristDenominatorLine){
				SetLine(m_FractionNumber.transform.Find("Fraction/DenominatorText").gameObject,m_FristDenominatorMoveDotIst,0.4f,0);
			}
			if(m_IsFristNumeratorLine){
				SetLine(m_FractionNumber.transform.Find("Fraction/NumeratorText").gameObject,m_FristNumeratorMoveDotIst,0.4f,0);
			}
		}
	}
	
	//分数面板
	private void NumberPanel(int Int){

	}

	//加载预设
	override protected void LoadAssetBundle() {
		// Every later Instantiate depends on these assets, so each name must exist in
		// p_assetBundle.
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("GFCCrankPiesManagerGround");
		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("GFCCrankPiesManagerFunctionGot");
		m_TargetPackagePrefab = p_assetBundle.LoadAsset<GameObject>("GFCCrankPiesManagerTargetPackage");
		m_FloorPrefab = p_assetBundle.LoadAsset<GameObject>("GFCCrankPiesManagerFloor");
		m_FractionNumberPrefab = p_assetBundle.LoadAsset<GameObject>("GFCCrankPiesManagerFractionNumber");
		m_TargetFramePrefab = p_assetBundle.LoadAsset<GameObject>("GFCCrankPiesManagerTargetFrame");
		m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("GFCCrankPiesManagerSelectButton");
		m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("GFCCrankPiesManagerNumberPanel");
		m_MovePosPrefab = p_assetBundle.LoadAsset<GameObject>("GFCCrankPiesManagerMovePos");
		m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("GFCCrankPiesManagerTextMesh");
		
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_050802");
	}
	
	//初始化所有字体
	private void InitAllfont(){
		// The font, its material and the size are set on the prefabs themselves, so every instance
		// created later inherits them without per-instance setup.
		m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_TextMeshPrefab.GetComponent<TextMesh>().fontSize = m_TextFontSize;
		
		m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
		m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
		m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
	}

	//改变背景
	private void ChangeBackGround(GameObject BG){
		// Reuses the scene's existing "Background" object and only swaps its sprite. Sorting order
		// 0 keeps it behind every other sprite.
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder= 0; //设置背景需要的时候才加进来
		
		// An optional "Top" child gets its own overlay sprite at sorting order 90, placed so its
		// top edge sits at local y 6 (the half screen height used elsewhere).
		if(BG.transform.Find("Top")!= null){
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder= 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			m_BackGroundTop.transform.localPosition = new Vector3(0,6-m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y,0);
		}
		else{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	
	//初始化背景
	private void InitBackGround(){
		// The visible area is treated as 6 units above and below the origin; the ground's bottom
		// edge is placed at -6.
		float halfScreenHeight = 6f;
		ChangeBackGround(m_BackGroundPrefab);
		
		// 0.55 × 80 / 100 = 0.44 world units, the width unit used by InitFractionTextComposing.
		m_CurrentTextInterval = m_TextInterval * m_TextFontSize/100; //初始化字体距离
		
		// Collects the package's children in hierarchy order. Piece lookup by denominator index
		// depends on this order.
		foreach(Transform child in m_TargetPackagePrefab.transform){
			m_TargetTypeIst.Add(child.gameObject);
		}
		
		m_Ground = Instantiate(m_GroundPrefab);
		m_Ground.name = "GreenGround";
		m_Ground.transform.localScale = new Vector3(1f,1f,1f);
		m_Ground.transform.position = new Vector3(0,-halfScreenHeight + m_Ground.GetComponent<Renderer>().bounds.extents.y,0);

		// m_FunctionGot lasts across tests, because ClearALLTarget does not destroy it. That is
		// why its dot children are only looked up once.
		m_FunctionGot = Instantiate(m_FunctionGotPrefab);
		m_FunctionGot.name = "FunctionGot";
		m_FunctionGot.transform.position = Vector3.zero;
		
		// The candidate-piece size comes from the button prefab, not from an instance, so it is
		// known before any button exists.
		m_targetBorderX = m_SelectButtonPrefab.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().bounds.size.x;
		m_targetBorderY = m_SelectButtonPrefab.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().bounds.size.y;
	}
	
	//初始化游戏变量
	override protected void InitGameVariables() {
		// For levels 0 to 2, each test gets a denominator from Random.Range(2, 6). Unity's integer
		// overload excludes the upper bound, so the result is 2 to 5, and it is re-rolled until it
		// differs from the previous test's.
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_SelectButtonNum = new int[m_maxTest];
		m_SelectButtonStartIndex = new int[m_maxTest];
		m_DenominatorNumbers = new int[m_maxTest];
		m_NumeratorNumbers = new int[m_maxTest];
		m_IntegerTextNumbers = new int[m_maxTest];
		bool b_RandomDenominatorNumbers = false;
		for(int i = 0; i< m_maxTest; i++){
			if(m_currentLevel == 0||m_currentLevel == 1 || m_currentLevel == 2){
				m_SelectButtonNum[i] = 4;
				m_SelectButtonStartIndex[i] = 2;
			}
			else{
				Debug.LogError("超出当前游戏设定挂卡");
			}
			
			// Loops until a draw differs from the previous denominator. The first test accepts any
			// draw.
			b_RandomDenominatorNumbers = true;
			
			while(b_RandomDenominatorNumbers){
				m_TempDenominatorNumbers = Random.Range(m_SelectButtonStartIndex[i],m_SelectButtonStartIndex[i]+m_SelectButtonNum[i]);
				if(i ==0){
					m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
					b_RandomDenominatorNumbers = false;
				}
				else if(m_TempDenominatorNumbers != m_DenominatorNumbers[i-1]){
					m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
					b_RandomDenominatorNumbers = false;
				}
			}

			// Level 2 makes proper fractions with a whole part: numerator 1 to D-1, whole 1 to 3.
			// Levels 0 and 1 make improper fractions with no whole part: for D=3 the numerator is
			// 4 to 11.
			if(m_currentLevel == 2){
				m_NumeratorNumbers[i] = Random.Range(1,m_DenominatorNumbers[i]);
			}
			else if(m_currentLevel == 0 || m_currentLevel == 1){
				m_NumeratorNumbers[i] = Random.Range(m_DenominatorNumbers[i]+1,m_DenominatorNumbers[i]*4);
			}
			if(m_currentLevel == 2){
				m_IntegerTextNumbers[i] = Random.Range(1,4);
			}
			else{
				m_IntegerTextNumbers[i] = 0;
			}
		}
	}
	
	//初始那和所有点
	private void InitPritAndAllDot(){
		// Dot references are looked up only for the first test, because m_FunctionGot is never
		// destroyed. Their positions are still reset for every test.
		if(m_currentTest == 0){
			m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
			m_InitSelectTargetGoalDot = m_FunctionGot.transform.Find("InitSelectTargetGoalDot").gameObject;
			m_SelectTargetMoveGoalDot = m_FunctionGot.transform.Find("SelectTargetMoveGoalDot").gameObject;
			
			m_FristTargetGoalDot = m_FunctionGot.transform.Find("FristTargetGoalDot").gameObject;
			m_AugTargetGoalDot = m_FunctionGot.transform.Find("AugTargetGoalDot").gameObject;
			m_MinuTargetGoalDot = m_FunctionGot.transform.Find("MinuTargetGoalDot").gameObject;
			m_FristTargetTextGoalDot = m_FunctionGot.transform.Find("FristTargetTextGoalDot").gameObject;
		}
		m_SelectButtonGoalDot.transform.position = Vector3.zero;
		m_InitSelectTargetGoalDot.transform.position = new Vector3(0,-0.5f,0);
		// Right goal dot at x=4 and left goal dot at x=-4, both on the ground's top edge, so both
		// stacks rise from the ground.
		m_SelectTargetMoveGoalDot.transform.position = new Vector3(4,m_Ground.GetComponent<Renderer>().bounds.max.y,0);
		m_FristTargetGoalDot.transform.position = new Vector3(-4,m_Ground.GetComponent<Renderer>().bounds.max.y,0);
		m_FristTargetTextGoalDot.transform.position = new Vector3(-4,-3,0);
	}
	
	//建立所有预设
	override protected void BuildSectionUI() {
		// Builds one test. InitPritAndAllDot must run before InitAllSelectButton and InitFraction,
		// because both read dot positions, and InitGroup must run before anything is parented to
		// the groups.
		InitPlayer();
		
		InitPritAndAllDot();
		
		InitGroup();
				
		InitAllSelectButton();
		
		// Reads the current test's numbers, so m_currentTest must be below m_maxTest whenever this
		// runs.
		InitFraction(ref m_FractionNumber,m_NumberGroup,m_FristTargetTextGoalDot.transform.position,
		             m_DenominatorNumbers[m_currentTest],m_NumeratorNumbers[m_currentTest],m_IntegerTextNumbers[m_currentTest]);
		
		InitTargetFrame();
		
		InitFloor();
	}
	/// <summary>
	/// The player stays hidden and upright until Finish shows it on top of the left floor.
	/// </summary>
	private void InitPlayer(){
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f,2f);
		p_player.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		p_player.gameObject.SetActive(false);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
	}
	/// <summary>
	/// A fresh set of groups per test. ClearALLTarget destroys them with all of their children.
	/// </summary>
	private void InitGroup(){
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
	private void InitAllSelectButton(){
		// Each button is named after its denominator (2 to 5), and MouseActions parses that name
		// back into m_CurrentDenominator.
		for(int i =0 ;i<m_SelectButtonNum[m_currentTest];i++){
			InitSelectButton(ref m_SelectButton,m_SelectButtonStartIndex[m_currentTest]+i,m_SelectButtonGoalDot.transform.position);
			m_SelectButton.name = (m_SelectButtonStartIndex[m_currentTest]+i).ToString();
			m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
			m_SelectButton.AddComponent<OnMouseAction>();
			m_SelectButtonIst.Add(m_SelectButton);	
		}
		// All buttons start at the same goal dot; centring then spreads them 2 units apart. With 4
		// buttons, indexes 0 to 3 end at x -3, -1, 1, 3.
		CentreArrangeTarget(m_SelectButtonIst,2f,false,ArrangeType.CentreArrangeHorizontal);	//整体移动
	}
	
	//创建选择按钮
	private void InitSelectButton(ref GameObject Obj,int Denominator,Vector3 Pos){
		// Builds one denominator button at Pos. The first D children of MarkSide are activated and
		// stacked upward at a spacing of borderY/D, so D ticks split the button's height into D
		// parts. MarkSide needs at least D children.
		m_SelectButtonSideIst.Clear();		//清空当前目标列表
		Obj = Instantiate(m_SelectButtonPrefab);
		Obj.transform.position = Pos;
		
		m_SelectButtonSide = Obj.transform.Find("MarkSide").gameObject;
		m_SelectButtonSide.transform.localPosition = new Vector3(0,-m_targetBorderX/2,0);
		for(int i = 0;i<Denominator;i++){
			m_SelectButtonSide.transform.GetChild(i).gameObject.SetActive(true);
			m_SelectButtonSideIst.Add(m_SelectButtonSide.transform.GetChild(i).gameObject);	
		}
		
		ArrangeFixedNumberTarget(m_SelectButtonSideIst,m_targetBorderX,m_targetBorderY/Denominator,ArrangeType.OneRowRandomNumVertical,Denominator);
	}
	
	//创建当前的选择目标
	private void InitSelectTarget(int Denominator){
		// Offsets the start by half a row width so each row of D pieces is centred on the goal
		// dot. For D=3 the row starts 1.5 units left and spans 3 units.
		Vector3 vector = new Vector3(m_InitSelectTargetGoalDot.transform.position.x-(Denominator-1)/2f*1.5f,m_InitSelectTargetGoalDot.transform.position.y,0); 
		// Builds 4×D candidates (12 for D=3). Each is named by its count, 1 to 12, so clicking one
		// selects that many pieces.
		for(int i = 0 ; i<Denominator*4;i++){
			InitSelectButton(ref m_SelectButton, Denominator,vector);
			m_SelectButton.name = (i+1).ToString();
			m_SelectButton.transform.parent = m_SelectTargetGroup.transform;
			m_SelectButton.GetComponent<BoxCollider2D>().size = new Vector2(1.5f,1.5f);
			m_SelectButton.GetComponent<BoxCollider2D>().offset = new Vector2(0.12f,0.12f);
			m_SelectButton.AddComponent<OnMouseAction>();
			// Each candidate holds one 1/D piece under its CurrentTarget child. The mouse code
			// finds it through the path "CurrentTarget/Target".
			InitTarget(ref m_Target,m_SelectButton.transform.Find("CurrentTarget").gameObject,Denominator);
			m_Target.transform.localPosition = new Vector3(0,-m_targetBorderX/2,0);
			m_Target.name = "Target";
			m_InitSelectButtonTargetIst.Add(m_SelectButton);	
		}
		// Lays the candidates out as rows of D pieces, 1.5 apart, with each row 1.5 above the one
		// before it.
		ArrangeTarget(m_InitSelectButtonTargetIst,1.5f,1.5f,ArrangeType.MoreRowFixedNumHorizontal,m_InitSelectButtonTargetIst.Count,Denominator);	//在一行排序
	}
	
	//创建目标
	private void InitTarget(ref GameObject Obj,GameObject Panent,int Denominator){
		// Picks the piece prefab by index, so Denominator must be below m_TargetTypeIst.Count.
		// Index 1 is the whole unit.
		Obj = Instantiate(m_TargetTypeIst[Denominator]);
		InitTargetSide(Obj);
		Obj.transform.parent = Panent.transform;	//加入父级
	}
	
	//初始化目标大小
	private void InitTargetSide(GameObject Obj){
		// Resets the optional Top and Buttom parts so Top sits 1 unit above the piece origin.
		if(Obj.transform.Find("Top")){
			Obj.transform.Find("Top").transform.localPosition = new Vector3(0,1,0);
		}
		if(Obj.transform.Find("Buttom")){
			Obj.transform.Find("Buttom").transform.localPosition = new Vector3(0,0,0);
		}
	}
	
	//生成分数
	private void InitFraction(ref GameObject Obj,GameObject Panent,Vector3 Pos,int Denominator,int Numerator,int Integer){
		// The instance is also recorded in the caller's field through ref, and its parts are
		// cached in fields that InitFractionTextComposing lays out.
		Obj = Instantiate(m_FractionNumberPrefab);
		Obj.name = "FractionText";
		Obj.transform.parent = Panent.transform;
		Obj.transform.localPosition = Pos;
		
		m_FractionNumber_IntegerText =Obj.transform.Find("IntegerText").gameObject;
		m_FractionNumber_Fraction = Obj.transform.Find("Fraction").gameObject;
		m_FractionNumber_Line = m_FractionNumber_Fraction.transform.Find("Line").gameObject;
		m_FractionNumber_NumeratorText = m_FractionNumber_Fraction.transform.Find("NumeratorText").gameObject;
		m_FractionNumber_DenominatorText = m_FractionNumber_Fraction.transform.Find("DenominatorText").gameObject;
		
		// A zero whole part or numerator gets null text, so that part shows nothing rather than a
		// 0.
		if(Integer>0){
			m_FractionNumber_IntegerText.GetComponent<TextMesh>().text = Integer.ToString();
		}else{
			m_FractionNumber_IntegerText.GetComponent<TextMesh>().text = null;
		}
		
		if(Numerator>0){
			m_FractionNumber_NumeratorText.GetComponent<TextMesh>().text = Numerator.ToString();
		}else{
			m_FractionNumber_NumeratorText.GetComponent<TextMesh>().text = null;
		}
		
		m_FractionNumber_DenominatorText.GetComponent<TextMesh>().text = Denominator.ToString();
		
		InitFractionTextComposing(Denominator,Numerator,Integer);
	}
	
	//安排分数数字
	private void InitFractionTextComposing(int Denominator,int Numerator,int Integer){
		// Lays out the fraction around its origin. In the mixed-number case the whole part goes
		// left and the fraction right, each by MoveX × num, where num counts digit widths: one or
		// two for the whole part, plus one, or two if either fraction term has two digits.
		int num = 0;
		// A quarter of the spacing unit: 0.44 / 4 = 0.11.
		float MoveX = m_CurrentTextInterval/2/2;
		if(Integer>0){
			if(Integer>9){
				num = 2;
			}else{
				num = 1;
			}
			if(Denominator>9 || Numerator>9){
				num +=2;
				// The line is widened to twice the unit when a term has two digits. For 2 1/3:
				// num=2, whole part at x=-0.22, fraction at x=0.22, line scale 0.44×10=4.4.
				m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 2f * 10,1,1);
			}else{
				num++;
				m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 10,1,1);
			}
			m_FractionNumber_NumeratorText.transform.localPosition = new Vector3(0,m_TextFontSize/100f/2,0);
			m_FractionNumber_DenominatorText.transform.localPosition = new Vector3(0,-m_TextFontSize/100f/2,0);
			m_FractionNumber_IntegerText.transform.localPosition = new Vector3(-MoveX * num,0,0);
			m_FractionNumber_Fraction.transform.localPosition = new Vector3(MoveX * num,0,0);
		}else{
			if(Denominator>9 || Numerator>9){
				m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 2f * 10,1,1);
			}else{
				m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 10,1,1);
			}
			// Without a whole part the fraction stays centred on its origin, and any text in the
			// whole-part field is already null.
			m_FractionNumber_NumeratorText.transform.localPosition = new Vector3(0,m_TextFontSize/100f/2,0);
			m_FractionNumber_DenominatorText.transform.localPosition = new Vector3(0,-m_TextFontSize/100f/2,0);
			m_FractionNumber_Fraction.transform.localPosition = Vector3.zero;
		}
	}
	
	//创建目标框
	private void InitTargetFrame(){
		// The frame marks where picked pieces land; HideUnnecessarySelectTarget tints it and
		// TextEndMove hides it.
		m_TargetFrame = Instantiate(m_TargetFramePrefab);
		m_TargetFrame.name = "TargetFrame";
		m_TargetFrame.transform.position = m_SelectTargetMoveGoalDot.transform.position;
	}
	
	//创建分数面板
	private void InitNumberPanel(){
		m_NumberPanel = Instantiate(m_NumberPanelPrefab);
		m_NumberPanel.name = "NumberPanel";
		m_NumberPanel.transform.position = new Vector3(m_SelectTargetMoveGoalDot.transform.position.x,m_SelectTargetMoveGoalDot.transform.position.y+1,0);
	}
		
	//地板
	private void InitFloor(){
		// The floor is created inactive with Left and Right parts. ShowFloor positions them under
		// the two stacks and raises them later.
		m_Floor  = Instantiate(m_FloorPrefab);
		m_Floor.name = "Floor";
		m_Floor.transform.position = Vector3.zero;
		m_FloorLeft = m_Floor.transform.Find("Left").gameObject;
		m_FloorRight = m_Floor.transform.Find("Right").gameObject;
		m_Floor.SetActive(false);
	}
	
	//创建符号文字
	private void InitSignText( ref GameObject TextTarget ,Vector3 TextPos,string TextNum){
		// The text is parented to NumberGroup, so it is removed with the group when the test is
		// cleared.
		TextTarget = Instantiate(m_TextMeshPrefab);
		TextTarget.name = "TextTarget";
		TextTarget.transform.parent = m_NumberGroup.transform;
		TextTarget.transform.position = TextPos;
		TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
	}
	
	//初始化目标对象
	private void InitTargetPos(List<GameObject> Ist,int Numbers,float SizeY,Vector3 Pos){
		// Creates Numbers slot objects at Pos and stacks them upward at spacing SizeY, so slot i
		// is i piece-heights above the goal dot.
		for(int i = 0 ; i<Numbers;i++){
			m_TargetPos = Instantiate(m_MovePosPrefab);
			m_TargetPos.name = "TargetPos";
			m_TargetPos.transform.parent = m_MovePosGroup.transform;
			m_TargetPos.transform.position = Pos;
			Ist.Add(m_TargetPos);
		}
		ArrangeTarget(Ist,0,SizeY,ArrangeType.OneRowRandomNumVertical);
	}
	
	//初始化移动点
	private void InitMoveDot(List<GameObject> Ist,int Number,Vector3 Pos){
		// All dots start at the same point, the fraction digit. MoveLineDotList then spreads them
		// to their targets.
		for(int i=0;i<Number;i++){
			m_MovePos = Instantiate(m_MovePosPrefab);
			m_MovePos.name = "MoveDot";
			m_MovePos.transform.parent = m_MovePosGroup.transform;
			m_MovePos.transform.position = Pos;
			Ist.Add(m_MovePos);
		}
	}
	
	//排列固定的选择按钮目标（x为先）
	private void ArrangeFixedNumberTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType,int FixedNum){
		// Chains the first FixedNum entries from entry 0, each one step further along the axis.
		// Entry 0 keeps its position, and the list must hold at least FixedNum entries.
		if(Ist.Count>0){
			switch(arrangeType){
				case ArrangeType.OneRowRandomNumHorizontal:
				for(int i = 1;i<FixedNum;i++){
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
				}
				break;
				case ArrangeType.OneRowRandomNumVertical:
				for(int i = 1;i<FixedNum;i++){
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceY * new Vector3(0,1,0);
				}
				break;
			}
		}
	}
	
	//群组排列的方式 ObjdistanceX :物体间隔 SeveralGroup:隔几个 GroupObjdistnaceX: 组间隔
	private void GroupArrangeTarget(List<GameObject> Ist,float ObjdistanceX,int SeveralGroup,float GroupObjdistanceX){
		// Chains entries along x. Every entry whose index is a multiple of SeveralGroup (above 1)
		// gets an extra GroupObjdistanceX gap. With SeveralGroup=3, the gaps come before indexes
		// 3, 6, ….
		if(Ist.Count>0){
			for(int i=1;i<Ist.Count;i++){
				if(i == i/SeveralGroup*SeveralGroup && i>1){
					Ist[i].transform.position = Ist[i-1].transform.position + (GroupObjdistanceX+ObjdistanceX) * new Vector3(1,0,0);
				}else{
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
				}
			}
		}else{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	
	//排列目标列表,ObjdistanceX：X轴之间距离 ObjdistanceY：Y轴之间距离，Num：偶数为一行基数重整排列，Sum：目标总和
	private void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType,int Sum,int Num){
		if(Ist.Count>0){
			switch(arrangeType){
				case ArrangeType.MoreRowFixedNumVertical:
				// Row count is the ceiling of Count/Num. Each pass puts its row's first entry one
				// ObjdistanceY above the previous row's first entry, then chains the entries after
				// it along x. Later passes overwrite the rows after them, so in the end entry
				// r×Num+j sits at start + j×X + r×Y.
				for(int count = 0;count<(Ist.Count% Num ==0 ? Ist.Count/Num : Ist.Count/Num+1);count++){
					if(count*Num != 0){
						Ist[count*Num].transform.position = Ist[count*Num-Num].transform.position + ObjdistanceX * new Vector3(1,0,0);
					}
					for(int i =1+count*Num;i<Ist.Count;i++){
						Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceY * new Vector3(0,1,0);
					}
				}
				break;
				case ArrangeType.MoreRowFixedNumHorizontal:
				// Same grid with the axes swapped: rows run along x and columns stack along y.
				for(int count = 0;count<(Ist.Count% Num ==0 ? Ist.Count/Num : Ist.Count/Num+1);count++){
					if(count*Num != 0){
						Ist[count*Num].transform.position = Ist[count*Num-Num].transform.position + ObjdistanceY * new Vector3(0,1,0);
					}
					for(int i =1+count*Num;i<Ist.Count;i++){
						Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
					}
				}
				break;
			}			
		}else{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	
	//排列目标
	private void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType){
		// Chains every entry from entry 0 at a fixed step. Entry 0 stays where it was, so callers
		// place it first.
		if(Ist.Count>0){
			switch(arrangeType){
				case ArrangeType.OneRowRandomNumHorizontal:
				for(int i = 1;i<Ist.Count;i++){
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
				}
				break;
				
				case ArrangeType.OneRowRandomNumVertical:
				for(int i = 1;i<Ist.Count;i++){
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceY * new Vector3(0,1,0);
				}
				break;
			}
		}else{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	
	//居中排列
	private void CentreArrangeTarget(List<GameObject> Ist,float Objdistance,bool IsTween,ArrangeType arrangeType){
		// Spreads entries around their current positions rather than placing them absolutely. A
		// single entry is left alone.
		if(Ist.Count>0){
			switch(arrangeType){
				case ArrangeType.CentreArrangeHorizontal:
				if(Ist.Count == 1){
					return;
				}
				float Temp = 0;
				// Even count: the two middle entries move half a step outward and each further
				// entry one more step. For 4 entries and step 2, the offsets are -3, -1, +1, +3.
				if(Ist.Count%2 == 0){
					Temp = Objdistance/2;
					for(int i = Ist.Count/2-1;i>=0;i--){
						if(i == Ist.Count/2-1){
							if(IsTween){
								iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("x",Ist[Ist.Count/2-1].transform.position.x - Temp,
								                                                    "time",1f,"easeType",iTween.EaseType.linear));
							}
							else{
								Ist[Ist.Count/2-1].transform.localPosition = new Vector3(Ist[Ist.Count/2-1].transform.position.x - Temp,Ist[Ist.Count/2-1].transform.position.y,Ist[Ist.Count/2-1].transform.position.z);
							}
							Temp += Objdistance;
						}
						else{
							if(IsTween){
								iTween.MoveTo(Ist[i] ,iTween.Hash("x",Ist[i].transform.position.x - Temp,
								                                                    "easeType",iTween.EaseType.linear,"time",1f));
							}
							else{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Temp,Ist[i].transform.position.y,Ist[i].transform.position.z);
							}
							Temp += Objdistance;
						}
					}
					Temp = Objdistance/2;
					for(int i = Ist.Count/2;i<Ist.Count;i++){
						if(i == Ist.Count/2){
							if(IsTween){
								iTween.MoveTo(Ist[Ist.Count/2] ,iTween.Hash("x",Ist[Ist.Count/2].transform.position.x + Temp,
								                                                    "easeType",iTween.EaseType.linear,"time",1f));
							}else{
								Ist[Ist.Count/2].transform.localPosition = new Vector3(Ist[Ist.Count/2].transform.position.x + Temp,Ist[Ist.Count/2].transform.position.y,Ist[Ist.Count/2].transform.position.z);
							}
							
							Temp += Objdistance;
						}
						else{
							if(IsTween){
								iTween.MoveTo(Ist[i] ,iTween.Hash("x",Ist[i].transform.position.x + Temp,
								                                                    "easeType",iTween.EaseType.linear,"time",1f));
							}else{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Temp,Ist[i].transform.position.y,Ist[i].transform.position.z);
							}
							
							Temp += Objdistance;
						}
					}
				}else{
					// Odd count: the middle entry (Count/2) stays, and the others move out by 1,
					// 2, … steps on each side.
					Temp = Objdistance;
					for(int i = Ist.Count/2-1;i>=0;i--){
						if(IsTween){
							iTween.MoveTo(Ist[i] ,iTween.Hash("x",base.transform.position.x - Temp,
							                                                    "easeType",iTween.EaseType.linear,"time",1f));
						}
						else{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Temp,Ist[i].transform.position.y,Ist[i].transform.position.z);
						}
						
						Temp += Objdistance;
					}
					Temp = Objdistance;
					for(int i = Ist.Count/2+1;i<Ist.Count;i++){
						if(IsTween){
							iTween.MoveTo(Ist[i] ,iTween.Hash("x",base.transform.position.x + Temp,
						                                                    "easeType",iTween.EaseType.linear,"time",1f));
						}
						else{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Temp,Ist[i].transform.position.y,Ist[i].transform.position.z);
						}
						Temp += Objdistance;
					}
				}
				break;
				case ArrangeType.CentreArrangeVertical:
				if(Ist.Count == 1){
					return;
				}
				// Vertical version of the same centring, with offsets applied to y.
				float Temp1 = 0;
				if(Ist.Count%2 == 0){
					Temp1 = Objdistance/2;
					for(int i = Ist.Count/2-1;i>=0;i--){
						if(i == Ist.Count/2-1){
							if(IsTween){
								iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("y",Ist[Ist.Count/2-1].transform.position.y - Temp1,
								                                                    "time",1f,"easeType",iTween.EaseType.linear));
							}
							else{
								Ist[Ist.Count/2-1].transform.localPosition = new Vector3(Ist[Ist.Count/2-1].transform.position.x ,Ist[Ist.Count/2-1].transform.position.y - Temp1,Ist[Ist.Count/2-1].transform.position.z);
							}
							Temp1 += Objdistance;
						}
						else{
							if(IsTween){
								iTween.MoveTo(Ist[i] ,iTween.Hash("y",Ist[i].transform.position.y - Temp1,
								                                                    "easeType",iTween.EaseType.linear,"time",1f));
							}
							else{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x ,Ist[i].transform.position.y - Temp1,Ist[i].transform.position.z);
							}
							Temp1 += Objdistance;
						}
					}
					Temp1 = Objdistance/2;
					for(int i = Ist.Count/2;i<Ist.Count;i++){
						if(i == Ist.Count/2){
							if(IsTween){
								iTween.MoveTo(Ist[Ist.Count/2] ,iTween.Hash("y",Ist[Ist.Count/2].transform.position.y + Temp1,
								                                                    "easeType",iTween.EaseType.linear,"time",1f));
							}else{
								Ist[Ist.Count/2].transform.localPosition = new Vector3(Ist[Ist.Count/2].transform.position.x ,Ist[Ist.Count/2].transform.position.y + Temp1,Ist[Ist.Count/2].transform.position.z);
							}
							
							Temp1 += Objdistance;
						}
						else{
							if(IsTween){
								iTween.MoveTo(Ist[i] ,iTween.Hash("y",Ist[i].transform.position.y + Temp1,
								                                                    "easeType",iTween.EaseType.linear,"time",1f));
							}else{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x ,Ist[i].transform.position.y + Temp1,Ist[i].transform.position.z);
							}
							
							Temp1 += Objdistance;
						}
					}
				}else{
					Temp1 = Objdistance;
					for(int i = Ist.Count/2-1;i>=0;i--){
						if(IsTween){
							iTween.MoveTo(Ist[i] ,iTween.Hash("y",base.transform.position.y - Temp1,
							                                                    "easeType",iTween.EaseType.linear,"time",1f));
						}
						else{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x ,Ist[i].transform.position.y - Temp1,Ist[i].transform.position.z);
						}
						
						Temp1 += Objdistance;
					}
					Temp1 = Objdistance;
					for(int i = Ist.Count/2+1;i<Ist.Count;i++){
						if(IsTween){
							iTween.MoveTo(Ist[i] ,iTween.Hash("y",base.transform.position.y + Temp1,
						                                                    "easeType",iTween.EaseType.linear,"time",1f));
						}
						else{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x ,Ist[i].transform.position.y + Temp1,Ist[i].transform.position.z);
						}
						Temp1 += Objdistance;
					}
				}
				break;
			}
		}else{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	
	//设置线条
	void SetLine(GameObject obj,List<GameObject> objList,float excursionObjX,float excursionObjY){
		// Clears the previous lines first, so each call, including each call Update makes every
		// frame, draws exactly one segment per dot: from obj shifted by the offsets to that dot.
		ClearLine();
		for (int i = 0; i < objList.Count; i++){
			m_linePos[0] = new Vector2(obj.transform.position.x+excursionObjX,obj.transform.position.y+excursionObjY);
			m_linePos[1] = new Vector2(objList[i].transform.position.x,objList[i].transform.position.y);
			m_line = new VectorLine("line", m_linePos, null,0.05f,LineType.Discrete,Joins.Weld);
			m_line.drawTransform = base.transform;
			m_line.color = m_LineColor;
			m_line.Draw();
			m_listLines.Add(m_line);
		}
		// The Vectrosity canvas is switched to world space and sorting order 10 so the lines draw
		// among the sprites rather than over the whole screen.
		if(GameObject.Find("VectorCanvas")){
			GameObject vectorCanvas = GameObject.Find("VectorCanvas");
			vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			vectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
			vectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
		}
	}
	
	//设置线条
	void SetLine(List<GameObject> targetList,List<GameObject> objList,float excursionObjX,float excursionObjY,float excursionListX,float excursionListY){
		// Pairs the lists by index, so targetList must be at least as long as objList.
		ClearLine();
		for (int i = 0; i < objList.Count; i++){
			m_linePos[0] = new Vector2(targetList[i].transform.position.x+excursionObjX,targetList[i].transform.position.y+excursionObjY);
			m_linePos[1] = new Vector2(objList[i].transform.position.x+excursionListX,objList[i].transform.position.y+excursionListY);
			m_line = new VectorLine("line", m_linePos, null,0.05f,LineType.Discrete,Joins.Weld);
			m_line.drawTransform = base.transform;
			m_line.color = m_LineColor;
			m_line.Draw();
			m_listLines.Add(m_line);
		}
		if(GameObject.Find("VectorCanvas")){
			GameObject vectorCanvas = GameObject.Find("VectorCanvas");
			vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			vectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
			vectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
		}
	}
	
	//清除线条
	void ClearLine(){
		// Destroys the tracked lines and empties the list so the next SetLine starts from none.
		for(int i =0;i<m_listLines.Count;i++){
			VectorLine.Destroy(m_listLines);
		}
		m_listLines.Clear();
	}
	
	//执行Invoke的方法
	private void RedoCurrentTest() {
		// Ignored during animations. Otherwise it rebuilds the current test with the same numbers,
		// because m_currentTest is not advanced here.
		if (m_duringAnimation) {
			return;
		}
		ChangeiOSConfirmButton(false);
		
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	//iOS鼠标操作
	private void iOSMouseActions(GameObject sender,string eventString){
		// Tablet flow: "enter" on a candidate only previews the count and enables the confirm
		// button, and the confirm "down" commits it. A denominator button commits on "up" after a
		// "down" on it.
		switch(eventString) {
		case "enter":
			// Clears every candidate's highlight first, then tints the first k pieces, where k is
			// the hovered candidate's name.
			if(m_buttonName.transform.parent.name == "SelectTargetGroup"){
				for(int i =0 ;i<m_InitSelectButtonTargetIst.Count;i++){	
					m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = Color.white;
				}
				m_CurrentNumber = int.Parse(m_buttonName.name);
				for(int i =0 ;i<m_CurrentNumber;i++){
					m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
				}
				ChangeiOSConfirmButton(true);
			}
		break;
		case "exit":
			// Leaving the pressed button cancels the press and resets the rim, colour and tick
			// colours of every button.
			if(m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick == m_buttonName){
				m_IsSelectButtonClick = null;
				for(int i =0 ;i<m_SelectButtonIst.Count;i++){	
					m_SelectButtonIst[i].transform.Find("Rim").gameObject.SetActive(false);
					m_SelectButtonIst[i].transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = Color.white;
					for(int j = 0 ;j<m_SelectButtonIst[i].transform.Find("MarkSide").childCount;j++){
						if(m_SelectButtonIst[i].transform.Find("MarkSide").GetChild(j).gameObject.activeSelf){	
							m_SelectButtonIst[i].transform.Find("MarkSide").GetChild(j).GetComponent<SpriteRenderer>().color = Color.black;
						}
					}
				}
			}
		break;
		case "down":
			// Confirm starts the same sequence as a desktop click on a candidate: reparent the
			// picked pieces after 0.2 s, fly them after 1 s.
			if(sender == p_iOSConfirmButton){
				for(int i =0 ;i<m_CurrentNumber;i++){
					m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
				}
				m_duringAnimation = true;
				Invoke("HideUnnecessarySelectTarget",0.2f);
				Invoke("MoveSelectTarget",1f);
				ChangeiOSConfirmButton(false);
			}else if(m_buttonName.transform.parent.name == "SelectButtonGroup"){
				m_IsSelectButtonClick = m_buttonName;
				m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
				m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
				for(int i = 0 ;i<m_buttonName.transform.Find("MarkSide").childCount;i++){
					if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
						m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = m_LineColor;
					}
				}
			}
		break;
		case "up":
			// Release commits only if a press was recorded. The button is greyed, its name becomes
			// the denominator, buttons fade after 0.2 s, and candidates appear after 1 s.
			if(m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick != null){
				m_IsSelectButtonClick = null;
				m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
				for(int i = 0 ;i<m_buttonName.transform.Find("MarkSide").childCount;i++){
					if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
						m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
					}
				}
				m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = new Color32(210,210,210,255);
				m_CurrentDenominator =int.Parse(m_buttonName.name);
				m_duringAnimation = true;
				Invoke("HideSelectButton",0.2f);
				Invoke("ClickInitSelectNumerator",1);
			}
		break;
		}
	}
	
	//鼠标操作
	override protected void MouseActions(GameObject sender, string eventString) {
		//判断当前游戏进行状态，不进行点击
		if(m_duringAnimation){
			return;
		}
		// Reached only when no animation is running; the base call runs before the block check.
		base.MouseActions(sender,eventString);//播放声音
		
		if (p_blocked) {
			return;
		}
		
		// Redo is handled on "down". Execution then continues through the rest of this method with
		// the redo button as sender.
		if (sender == p_redo) {	//重复做题
			if (eventString == "down") {
				RedoCurrentTest();
			}
		}
		
		// Events from objects parented to the status bar stop here, so they never reach the game
		// objects' hover handling.
		if(sender.transform.parent == p_statusBar.transform){	//审查遮挡
			return;
		}
		
		// The confirm button is not stored, so on a tablet m_buttonName keeps the last touched
		// piece when confirm is pressed.
		if(sender != p_iOSConfirmButton){	//确认答案按钮
			m_buttonName = sender;
		}
		
		// Tablets use the two-step preview-and-confirm flow; other devices commit on the first
		// "down".
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender,eventString);
		} else {
		switch(eventString) {
		case "enter":
			// Hover on a denominator button shows its rim, tints it and colours its active ticks;
			// hover on a candidate tints that many pieces.
			if(m_buttonName.transform.parent.name == "SelectButtonGroup"){
				m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
				m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
				for(int i = 0 ;i<m_buttonName.transform.Find("MarkSide").childCount;i++){
					if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
						m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = m_LineColor;
					}
				}
			}
			if(m_buttonName.transform.parent.name == "SelectTargetGroup"){
				for(int i =0 ;i<int.Parse(m_buttonName.name);i++){
					m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
				}
			}
		break;
		case "exit":
			// Leaving undoes the hover state. For candidates, every piece is reset to white.
			if(m_buttonName.transform.parent.name == "SelectButtonGroup"){
				m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
				m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = Color.white;
				for(int i = 0 ;i<m_buttonName.transform.Find("MarkSide").childCount;i++){
					if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
						m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
					}
				}
			}
			if(m_buttonName.transform.parent.name == "SelectTargetGroup"){
				for(int i = 0 ;i<m_InitSelectButtonTargetIst.Count;i++){
					m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = Color.white;
				}
			}
		break;
		case "down":
				// A click on a denominator button greys it, records the denominator from its name
				// and starts the timed hand-off to ClickInitSelectNumerator.
				if(m_buttonName.transform.parent.name == "SelectButtonGroup"){
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
						for(int i = 0 ;i<m_buttonName.transform.Find("MarkSide").childCount;i++){
							if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
								m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
							}
						}
						m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = new Color32(210,210,210,255);
						m_CurrentDenominator =int.Parse(m_buttonName.name);
						m_duringAnimation = true;
						Invoke("HideSelectButton",0.2f);
						Invoke("ClickInitSelectNumerator",1);
				}
				// A click on a candidate records the count and starts the move sequence.
				// m_duringAnimation blocks input from here until the test is rebuilt.
				if(m_buttonName.transform.parent.name == "SelectTargetGroup"){
						m_CurrentNumber = int.Parse(m_buttonName.name);
						for(int i =0 ;i<m_CurrentNumber;i++){
							m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
						}
						m_duringAnimation = true;
						Invoke("HideUnnecessarySelectTarget",0.2f);
						Invoke("MoveSelectTarget",1f);
				}
		break;
		}
		}
	}
	
	//移动前置目标
	private void Set_Start_MoveTarget(GameObject Obj,int AscendNum){
		// Raises the sorting order of the piece and of its Top and Buttom parts by AscendNum. The
		// piece must have both child parts, because their lookups are not null-checked.
		if(Obj.GetComponent<SpriteRenderer>()){
			Obj.GetComponent<SpriteRenderer>().sortingOrder += AscendNum;
		}
		if(Obj.transform.Find("Top").GetComponent<SpriteRenderer>()){
			Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder += AscendNum;
		}
		if(Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>()){
			Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder += AscendNum;
		}
	}
	
	//移动后置目标
	private void Set_End_MoveTarget(GameObject Obj,int AscendNum){
		// Exact reverse of Set_Start_MoveTarget; callers pass the same AscendNum so the orders
		// return to their start values.
		if(Obj.GetComponent<SpriteRenderer>()){
			Obj.GetComponent<SpriteRenderer>().sortingOrder -= AscendNum;
		}
		if(Obj.transform.Find("Top").GetComponent<SpriteRenderer>()){
			Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder -= AscendNum;
		}
		if(Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>()){
			Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder -= AscendNum;
		}
	}
	
	//移动线物体列表
	private void MoveLineDotList(List<GameObject> Ist,List<GameObject> targetIst,float OffsetX,float OffsetY,string MethodName){
		// Moves each dot to its target plus the offsets over 0.5 s after a 0.5 s delay. Since all
		// dots share the timing, the callback is put on the last dot only. An empty list starts no
		// tween, so the callback never fires.
		float Temp = 0;
		for(int i =0; i<Ist.Count;i++){
			Temp = 0.5f;

			if(i == Ist.Count-1){
				iTween.MoveTo(Ist[i],iTween.Hash(
					"position",new Vector3(targetIst[i].transform.position.x+OffsetX,targetIst[i].transform.position.y+OffsetY,0),
				    "time",0.5f,"delay",Temp,"easetype",iTween.EaseType.linear,"oncomplete",MethodName,"oncompletetarget",base.gameObject)
				    );
			}else{
				iTween.MoveTo(Ist[i],iTween.Hash("position",new Vector3(targetIst[i].transform.position.x+OffsetX,targetIst[i].transform.position.y+OffsetY,0),
				                                                  "time",0.5f,"delay",Temp,"easetype",iTween.EaseType.linear));
			}
		}
	}
	
	//移动目标对象
	private void MoveTargetList(List<GameObject> Ist,List<GameObject> targetIst){
		// Moves piece i to slot i with a delay of 0.1 × (i+1) s. While it flies, its sorting order
		// is raised by (Count−i)×5: with 3 pieces, by 15, 10 and 5, so earlier pieces draw over
		// later ones.
		float Delay = 0;
		for(int i =0; i<Ist.Count;i++){
			Delay +=0.1f;
			Set_Start_MoveTarget(Ist[i],Ist.Count*5-i*5);
			// Each move reports its own index to SetSelectTargetMoveAfter, which undoes that
			// piece's sorting raise.
			iTween.MoveTo(Ist[i],iTween.Hash("position",new Vector3(targetIst[i].transform.position.x,targetIst[i].transform.position.y,0),
			                       "time",1,"delay",Delay,"easetype",iTween.EaseType.linear,
				                   "oncomplete","SetSelectTargetMoveAfter","oncompleteparams",i,"oncompletetarget",base.gameObject));
		}
	}
	
	//隐藏选择物体
	private void HideSelectButton(){
		// Each button fades to transparent and is then passed to Hide, which deactivates it.
		for(int i=0;i<m_SelectButtonIst.Count;i++){
			iTween.ColorTo(m_SelectButtonIst[i],iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_SelectButtonIst[i],"oncompletetarget",base.gameObject));
		}
	}
	
	//隐藏 
	private void Hide(GameObject Obj){
		// iTween oncomplete target; deactivates the object passed through oncompleteparams.
		Obj.SetActive(false);
	}
	
	//生成初始化目标，当作当前点击的分母
	private void ClickInitSelectNumerator(){
		// Builds the 4×D candidates for the picked denominator and fades them in from transparent.
		// Only the last fade calls AllowClick, which re-enables input for the count pick.
		InitSelectTarget(m_CurrentDenominator);
		for(int i =0;i<m_InitSelectButtonTargetIst.Count;i++){
			if(i == m_InitSelectButtonTargetIst.Count-1){
				iTween.ColorFrom(m_InitSelectButtonTargetIst[i],iTween.Hash("a",0,"time",0.5f,"oncomplete","AllowClick","oncompletetarget",base.gameObject));
			}else{
				iTween.ColorFrom(m_InitSelectButtonTargetIst[i],iTween.Hash("a",0,"time",0.5f));
			}
			// Button frames and ticks are set instantly to 0.3 alpha, so the piece inside each
			// candidate stands out.
			iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("ButtonTarget").gameObject,iTween.Hash("a",0.3f,"time",0));
			iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("MarkSide").gameObject,iTween.Hash("a",0.3f,"time",0));
		}
	}
	
	//允许操作
	private void AllowClick(){
		// Called when the candidate fade-in ends; it reopens input for the count pick.
		m_duringAnimation = false;
	}
	
	//已选择不同的目标框
	private void HideUnnecessarySelectTarget(){
		// The first k candidates' pieces are moved under TargetGroup before their buttons are
		// faded and deactivated, so the picked pieces stay visible.
		for(int i =0;i<m_CurrentNumber;i++){
			m_InitSelectTargetIst.Add(m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").gameObject);
			m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").parent = m_TargetGroup.transform;
		}
		for(int i =0;i<m_InitSelectButtonTargetIst.Count;i++){
			iTween.ColorTo(m_InitSelectButtonTargetIst[i],iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_InitSelectButtonTargetIst[i],"oncompletetarget",base.gameObject));
		}
		m_TargetFrame.GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
	}
	
	//移动选择目标
	private void MoveSelectTarget(){
		// Slot spacing is the height of the first picked piece, so the slots stack exactly one
		// piece apart.
		float temp = m_InitSelectTargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y;
		
		InitTargetPos(m_TargetPosIst,m_CurrentNumber,temp,m_SelectTargetMoveGoalDot.transform.position);
		
		MoveTargetList(m_InitSelectTargetIst,m_TargetPosIst);
	}
	
	//移动选择目标后执行
	private void SetSelectTargetMoveAfter(int I){
		// Restores the sorting order raised for piece I. Reaching the last index starts the next
		// step, showing the fraction's own pieces.
		Set_End_MoveTarget(m_InitSelectTargetIst[I],m_InitSelectTargetIst.Count*5 - I*5);
		if(I == m_InitSelectTargetIst.Count-1){
			MoveFristText();
		}
	}
	
	//移动第一个分数文字
	private void MoveFristText(){
		// Slides the fraction text to x=-7.3, beside the left stack, then starts the guide-line
		// phases.
		iTween.MoveTo(m_FractionNumber,iTween.Hash("x",-7.3f,"speed",3f,"delay",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","Setline_FristInteger","oncompletetarget",base.gameObject));
	}
	
	//创建初始化目标对象
	private void InitFristTarget(){
		// Builds the left stack hidden. It has W whole units plus W×D+N pieces of size 1/D: for 1
		// 2/3 that is one whole and 5 thirds, and only the last N pieces feed the numerator phase.
		Vector3 vector;
		if(m_IntegerTextNumbers[m_currentTest]>0){
			for(int i =0;i<m_IntegerTextNumbers[m_currentTest];i++){
				//创建整数的目标对象
				InitTarget(ref m_Target,m_TargetGroup,1);
				// Whole units are raised by 2 in sorting order.
				Set_Start_MoveTarget(m_Target,2);
				m_Target.GetComponent<SpriteRenderer>().color = m_TargetColor;
				m_Target.transform.position = m_FristTargetGoalDot.transform.position ;
				m_Target.SetActive(false);
				m_FristIntegerTargetIst.Add(m_Target);
			}
			// The whole units and the 1/D pieces both stack upward from the same left goal dot.
			ArrangeTarget(m_FristIntegerTargetIst,0,m_Target.GetComponent<SpriteRenderer>().bounds.size.y,ArrangeType.OneRowRandomNumVertical);
		}
		
		for(int i = 0 ;i<m_IntegerTextNumbers[m_currentTest]*m_DenominatorNumbers[m_currentTest]+m_NumeratorNumbers[m_currentTest];i++){
			//创建分母的目标对象
			InitTarget(ref m_Target,m_TargetGroup,m_DenominatorNumbers[m_currentTest]);
			m_Target.GetComponent<SpriteRenderer>().color = m_TargetColor;
			m_Target.transform.position = m_FristTargetGoalDot.transform.position ;
			m_Target.SetActive(false);
			if(i >= m_IntegerTextNumbers[m_currentTest]*m_DenominatorNumbers[m_currentTest]){
				m_FristNumeratorTargetIst.Add(m_Target);
			}
			m_TargetIst.Add(m_Target);
		}
		ArrangeTarget(m_TargetIst,0,m_Target.GetComponent<SpriteRenderer>().bounds.size.y,ArrangeType.OneRowRandomNumVertical);
		
		//创建分母与分子的线条目标对象
		if(m_IntegerTextNumbers[m_currentTest]>0){
			// The denominator guide is placed 1.5 border heights above the top whole unit when
			// there is one, otherwise half a border height above the goal dot.
			vector = new Vector3(m_FristIntegerTargetIst[m_IntegerTextNumbers[m_currentTest]-1].transform.position.x,m_FristIntegerTargetIst[m_IntegerTextNumbers[m_currentTest]-1].transform.position.y+m_targetBorderY*1.5f,0);
		}else{
			vector = new Vector3(m_FristTargetGoalDot.transform.position.x,m_FristTargetGoalDot.transform.position.y+m_targetBorderY/2,0);
		}
		
		// Reuses the button builder as a guide whose D active ticks become the targets of the
		// denominator lines.
		InitSelectButton(ref m_FristSelectTarget,m_DenominatorNumbers[m_currentTest],vector);
		m_FristSelectTarget.transform.parent = m_TargetGroup.transform;
		for(int i = 0 ;i<m_FristSelectTarget.transform.Find("MarkSide").childCount;i++){
			if(m_FristSelectTarget.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
				m_FristDenominatorTargetIst.Add(m_FristSelectTarget.transform.Find("MarkSide").GetChild(i).gameObject);
			}
		}
		iTween.ColorTo(m_FristSelectTarget,iTween.Hash("a",0.3f,"time",0.5f));
		m_FristSelectTarget.SetActive(false);
			
	}

		/// <summary>
		/// First guide-line phase. Builds the left stack, then either sends one dot per whole unit
		/// from the whole-part text to the middle of each whole, or skips straight to the
		/// denominator phase when there is no whole part.
		/// </summary>
		private void Setline_FristInteger(){
		
		InitFristTarget();
		if(m_IntegerTextNumbers[m_currentTest]>0){
			m_IsFristIntegerLine = true;
			m_FractionNumber.transform.Find("IntegerText").transform.GetComponent<TextMesh>().color = m_LineColor;	//文字颜色通过线条颜色来表现
			InitMoveDot(m_FristIntegerMoveDotIst,m_IntegerTextNumbers[m_currentTest],
			            new Vector3(m_FractionNumber.transform.Find("IntegerText").transform.position.x+0.4f,m_FractionNumber.transform.Find("IntegerText").transform.position.y,0));	//创建整数移动圆圈
			MoveLineDotList(m_FristIntegerMoveDotIst,m_FristIntegerTargetIst,0,m_targetBorderY/2,"ShowFristIntegerTarget");
		}else{
			Setline_FristDenominator();
		}
	}
	
	/// <summary>
	/// Reveals the whole units with a fade-in, removes the lines after 0.5 s and starts the
	/// denominator phase after 1 s.
	/// </summary>
	private void ShowFristIntegerTarget(){
		for(int i = 0;i<m_FristIntegerTargetIst.Count;i++){
			m_FristIntegerTargetIst[i].SetActive(true);
			iTween.ColorFrom(m_FristIntegerTargetIst[i],iTween.Hash("a",0,"time",0.5f));
		}
		Invoke("HideFristIntegerLine",0.5f);
		Invoke("Setline_FristDenominator",1f);
	}
	
	/// <summary>
	/// Ends the whole-part phase: the text colour is restored, and the flag is cleared before
	/// ClearLine so Update does not draw the lines again.
	/// </summary>
	private void HideFristIntegerLine(){
		m_FractionNumber.transform.Find("IntegerText").transform.GetComponent<TextMesh>().color = m_BlackInitialColor;	//文字颜色通过线条颜色来表现
		m_IsFristIntegerLine = false;
		ClearLine();
	}

	/// <summary>
	/// Sends D dots from the denominator text to the ticks of the guide. The y offset of
	/// borderY/D/2 aims at the middle of each 1/D section.
	/// </summary>
	private void Setline_FristDenominator(){
		m_IsFristDenominatorLine = true;
		m_FractionNumber.transform.Find("Fraction/DenominatorText").transform.GetComponent<TextMesh>().color = m_LineColor;	//文字颜色通过线条颜色来表现
		InitMoveDot(m_FristDenominatorMoveDotIst,m_DenominatorNumbers[m_currentTest],
		            new Vector3(m_FractionNumber.transform.Find("Fraction/DenominatorText").transform.position.x+0.4f,m_FractionNumber.transform.Find("Fraction/DenominatorText").transform.position.y,0));	//创建分母移动圆圈
		MoveLineDotList(m_FristDenominatorMoveDotIst,m_FristDenominatorTargetIst,0,m_targetBorderY/m_DenominatorNumbers[m_currentTest]/2,"ShowFristDenominatorTarget");
		
	}
	
	/// <summary>
	/// Shows the guide once its dots arrive, then hides the lines after 0.5 s and starts the
	/// numerator phase after 1 s.
	/// </summary>
	private void ShowFristDenominatorTarget(){
		m_FristSelectTarget.SetActive(true);
		Invoke("HideFristDenominatorLine",0.5f);
		Invoke("Setline_FristNumerator",1f);
	}
	
	private void HideFristDenominatorLine(){
		m_FractionNumber.transform.Find("Fraction/DenominatorText").transform.GetComponent<TextMesh>().color = m_BlackInitialColor;	//文字颜色通过线条颜色来表现
		m_IsFristDenominatorLine = false;
		ClearLine();
	}
	
	/// <summary>
	/// Sends N dots from the numerator text to the last N pieces of the left stack, aiming at each
	/// piece's middle.
	/// </summary>
	private void Setline_FristNumerator(){
		m_IsFristNumeratorLine = true;
		m_FractionNumber.transform.Find("Fraction/NumeratorText").transform.GetComponent<TextMesh>().color = m_LineColor;	//文字颜色通过线条颜色来表现
		InitMoveDot(m_FristNumeratorMoveDotIst,m_NumeratorNumbers[m_currentTest],
		            new Vector3(m_FractionNumber.transform.Find("Fraction/NumeratorText").transform.position.x+0.4f,m_FractionNumber.transform.Find("Fraction/NumeratorText").transform.position.y,0));	//创建分子移动圆圈
		MoveLineDotList(m_FristNumeratorMoveDotIst,m_FristNumeratorTargetIst,0,m_targetBorderY/m_DenominatorNumbers[m_currentTest]/2,"ShowFristNumeratorTarget");
	}
	
	/// <summary>
	/// Reveals every left-stack piece, including the W×D that stand for the whole part, then hides
	/// the lines after 0.5 s and moves the text after 1 s.
	/// </summary>
	private void ShowFristNumeratorTarget(){
		for(int i = 0;i<m_TargetIst.Count;i++){
			m_TargetIst[i].SetActive(true);
			iTween.ColorFrom(m_TargetIst[i],iTween.Hash("a",0,"time",0.5f));
		}
		Invoke("HideFristNumeratorLine",0.5f);
		Invoke("TextEndMove",1f);
	}
	
	private void HideFristNumeratorLine(){
		m_FractionNumber.transform.Find("Fraction/NumeratorText").transform.GetComponent<TextMesh>().color = m_BlackInitialColor;	//文字颜色通过线条颜色来表现
		m_IsFristNumeratorLine = false;
		ClearLine();
	}

	//移动文本
	private void TextEndMove(){
		// Hides the guide and the target frame, then lifts the fraction text to y=4 before
		// judging.
		m_FristSelectTarget.SetActive(false);
		m_TargetFrame.SetActive(false);
		iTween.MoveTo(m_FractionNumber,iTween.Hash("y",4f,"time",1f,"delay",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","JudgeResult","oncompletetarget",base.gameObject));
	}
	
	//判断结果
	private void JudgeResult(){
		// Correct when (W×D+N)/D equals k/c, checked by cross-multiplying so no division is
		// needed. For 1 2/3 with c=6 and k=10: 5×6 = 30 = 10×3, so the answer is correct.
		iTween.ColorTo(m_FractionNumber,iTween.Hash("a",0.3f,"time",0.5f));
		if((m_IntegerTextNumbers[m_currentTest]*m_DenominatorNumbers[m_currentTest]+m_NumeratorNumbers[m_currentTest])* m_CurrentDenominator == m_CurrentNumber*m_DenominatorNumbers[m_currentTest]){
			m_currentTestIsCorrect = true;
		}else{ 
			m_currentTestIsCorrect = false;
		}
		ShowFloor();
	}
	
	//入水的感觉
	private void ShowFloor(){
		// Each floor rises by the height of its stack: piece height × piece count. Left uses the
		// fraction's pieces, right the picked ones.
		float distance = m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y * m_TargetIst.Count;
		float distance1 = m_InitSelectTargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y *  m_InitSelectTargetIst.Count;
		m_FloorLeft.transform.position = new Vector3(m_FristTargetGoalDot.transform.position.x,m_FristTargetGoalDot.transform.position.y,0);
		m_FloorRight.transform.position = new Vector3(m_SelectTargetMoveGoalDot.transform.position.x,m_SelectTargetMoveGoalDot.transform.position.y,0);
		// Both floors move at speed 2, so the longer rise ends last, and the callback is put on
		// that tween. On a tie the right floor carries it.
		if(distance > distance1){
			iTween.MoveBy(m_FloorLeft,iTween.Hash("y",distance,"speed",2,"delay",1f,"easetype",iTween.EaseType.linear,"oncomplete","InvokeFinish","oncompletetarget",base.gameObject));
			iTween.MoveBy(m_FloorRight,iTween.Hash("y",distance1,"speed",2,"delay",1f,"easetype",iTween.EaseType.linear));

		}else{
			iTween.MoveBy(m_FloorLeft,iTween.Hash("y",distance,"speed",2,"delay",1f,"easetype",iTween.EaseType.linear));
			iTween.MoveBy(m_FloorRight,iTween.Hash("y",distance1,"speed",2,"delay",1f,"easetype",iTween.EaseType.linear,"oncomplete","InvokeFinish","oncompletetarget",base.gameObject));
		}
		m_Floor.SetActive(true);
		iTween.ColorFrom(m_Floor,iTween.Hash("a",0,"time",0.5));
	}
	
	/// <summary>
	/// Places the player at x=-8, standing on the top edge of the left floor (overlapping by 0.05),
	/// then calls Finish 0.5 s later.
	/// </summary>
	private void InvokeFinish(){
		p_player.transform.position = new Vector3(-8,m_FloorLeft.GetComponent<SpriteRenderer>().bounds.max.y+p_player.GetComponent<Renderer>().bounds.extents.y-0.05f,0);
		Invoke("Finish",0.5f);
	}
	//结果
	private void Finish(){	
		// On success the test index advances and progress is its fraction of m_maxTest: after the
		// third correct test, 3/7 ≈ 0.43. On failure the index stays and the middle beacon is
		// shown.
		p_player.SetActive(true);	//小怪兽跳起来
		
		if(m_currentTestIsCorrect){
			m_currentTest ++;
			float progress = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();	//更新怪兽表情，跳跃声音

			UpdateStatusBarOnSuccess(progress);
		}else{						//失败
			UpdatePlayerOnSuccess();	//更新怪兽表情，跳跃声音
			
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			
			UpdateStatusBarOnFailure();
		}
	}
	//失败后效果
	private void FailedEffect(){
		// Places the failure beacon just right of the centre.
		p_beaconMiddle.transform.position = new Vector3(0.5f,0,0);
	}
	//清除所有目标
	private void ClearALLTarget(){
		// Destroying the five groups also removes their children: buttons, candidates, pieces,
		// dots and the fraction text. The remaining loose objects are destroyed one by one.
		if(m_SelectButtonGroup != null){
			Destroy(m_SelectButtonGroup);
		}
		if(m_SelectTargetGroup != null){
			Destroy(m_SelectTargetGroup);
		}
		if(m_TargetGroup != null){
			Destroy(m_TargetGroup);
		}
		if(m_MovePosGroup != null){
			Destroy(m_MovePosGroup);
		}
		if(m_NumberGroup != null){
			Destroy(m_NumberGroup);
		}
		if(m_Floor != null){
			Destroy(m_Floor);
		}
		if(m_FractionNumber != null){
			Destroy(m_FractionNumber);
		}
		if(m_TargetFrame != null){
			Destroy(m_TargetFrame);
		}
		if(m_SignText != null){
			Destroy(m_SignText);
		}
		
		// Lists are emptied so the next test's indexes start at 0. Otherwise they would still hold
		// references to destroyed objects.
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
	
	//进入下一个题目
	override protected void NewTest(){
		// Clears the old test, reopens input and stops the line phases, then rebuilds using
		// whatever m_currentTest now holds.
		ClearALLTarget();
		
		m_duringAnimation = false;
		
		m_IsFristIntegerLine = false;
		m_IsFristDenominatorLine = false;
		m_IsFristNumeratorLine = false;
		
		m_IsSelectButtonClick = null;
		
		BuildSectionUI();
	}
}
