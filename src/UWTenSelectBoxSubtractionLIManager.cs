/*
 * Runs a counting exercise on a conveyor machine. Each of seven tests shows cubes and a number
 * equation. The player picks a count from a row of numbered buttons, and an animation removes
 * cubes (subtraction) or adds them (addition) before the pick is compared with the cubes that are
 * left. Start loads prefabs, draws the numbers for all seven tests and builds the first scene;
 * NewTest tears a scene down and rebuilds it. A mouse pick starts a chain of iTween completion
 * callbacks and Invoke calls that ends in ClickAndStartAI, JudgeResult and Finish, while Update
 * redraws link lines according to shared flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Levels 0 to 2 stack the starting cubes in two-row columns and tween dots from the numbers onto
/// cubes. Levels 3 and 4 lay the cubes in one row under the buttons and slide the equation text
/// over them. Levels 2 and 4 can mix addition tests in among subtraction tests.
/// </summary>
public class UWTenSelectBoxSubtractionLIManager : SectionManager 
{
	/// <summary>
	/// The arrange methods handle only some of these values: the six-parameter ArrangeTarget takes
	/// the MoreRowFixedNum values, the four-parameter one takes the OneRowRandomNum values, and
	/// CentreArrangeTarget takes the CentreArrange values. Any other value falls through its switch
	/// and leaves the list where it is.
	/// </summary>
	enum ArrangeType{OneRowRandomNumHorizontal,OneRowRandomNumVertical,CentreArrangeHorizontal,CentreArrangeVertical,MoreRowFixedNumHorizontal,MoreRowFixedNumVertical};
	/// <summary>
	/// Last sender that was not the confirm button. Its parent's name shows whether it is a number
	/// button, and its own name is parsed as the chosen count.
	/// </summary>
	GameObject m_buttonName;
	/// <summary>
	/// Chosen count, 0 to 10. It doubles as an index into m_SelectTargetIst, because the cancel
	/// button named "0" is added first and buttons "1" to "10" follow.
	/// </summary>
	int m_buttonNumber = 0;
	/// <summary>
	/// Horizontal spacing between buttons and cubes, fixed at 1.2 in InitBackGround.
	/// m_targetBorderY is the height of the button prefab's Idle sprite and serves as the vertical
	/// spacing and as a half-height offset.
	/// </summary>
	float m_targetBorderX = 0;
	float m_targetBorderY = 0;
	/// <summary>
	/// Per-test operands indexed by m_currentTest, all filled once by InitGameVariables for
	/// m_maxTest tests.
	/// </summary>
	int[] m_InitialNumbers;
	int[] m_MinuendNumbers;
	int[] m_AugendNumbers;
	/// <summary>
	/// 0 marks a subtraction test and 1 an addition test; only levels 2 and 4 ever draw 1.
	/// </summary>
	int[] m_CurrentArithmeticsType;
	int m_TempInitialNumber,m_TempMinuendNumber;
	/// <summary>
	/// Running delay for the level 0 to 2 cut animation. MoveCutTargetList adds one second per cut
	/// cube, so the cubes start after 1, 2, 3 seconds and so on. NewTest resets it to 0.
	/// </summary>
	float m_delayCutMoveTime = 0;
	/// <summary>
	/// Added to the y of the operator text when it is placed beside the minuend or augend number.
	/// </summary>
	float m_TextOffset = 0.065f;
	
	/// <summary>
	/// Buttons beyond the cancel button. It places SelectTargetGoalDot at x = -1.2 * 11 / 2 = -6.6,
	/// where the row of buttons starts.
	/// </summary>
	int m_maxResult = 10;
	/// <summary>
	/// Tests per session; Finish divides the count of passed tests by it to get status-bar
	/// progress.
	/// </summary>
	int m_maxTest = 7;

	int m_currentLevel;
	int m_currentTest;
	/// <summary>
	/// Set to whether m_SumTargetIst.Count equals m_buttonNumber once the animation reaches the
	/// result, and read by Finish.
	/// </summary>
	bool m_currentTestIsCorrect = false;
	/// <summary>
	/// m_duringAnimation makes MouseActions ignore input, m_IsRefurbish makes Update keep the panel
	/// over the hovered button, and m_IsError makes InvokeFinish and FailedEffect use the leftover
	/// cubes at ErrorGoalDot.
	/// </summary>
	bool m_duringAnimation = false,m_IsRefurbish = false,m_IsError = false;

	GameObject m_GreenGroundPrefab;
	GameObject m_SelectBoxSubtractionCubeTargetPrefab;
	GameObject m_SelectBoxSubtractionCutTargetPrefab;
	GameObject m_SelectBoxSubtractionNumberPanelPrefab;
	GameObject m_SelectBoxSubtractionSelectTargetPrefab;
	GameObject m_SelectBoxSubtractionFunctionGotPrefab;
	GameObject m_SelectBoxSubtractionCancelButtonPrefab;
	GameObject m_SelectBoxSubtractionMachinePrefab;
	GameObject m_SelectBoxSubtractionIlluminationPrefab;
	GameObject m_SelectBoxSubtractionShelfPrefab;
	GameObject m_SelectBoxSubtractionLITextMeshPrefab;

	//游戏Object
	GameObject m_SelectBoxSubtractionShelf; 
	GameObject m_SelectBoxSubtractionIllumination;		//需要的全局光照
	GameObject m_SelectBoxSubtractionMachine;			//机器
	GameObject m_SelectBoxSubtractionMachine_Wheel;
	GameObject m_SelectBoxSubtractionMachine_Conveyor;
	
	GameObject m_GreenGround;
	GameObject m_SelectBoxSubtractionCubeTarget;		//方块
	GameObject m_SelectBoxSubtractionCutTarget;			//切割后的方块
	GameObject m_SelectBoxSubtractionNumberPanel;		//选择后显示的所选数量面板
	GameObject m_SelectBoxSubtractionNumberPanelText;
	GameObject m_SelectBoxSubtractionSelectTarget;		//选择提示
	GameObject m_SelectBoxSubtractionFunctionGot;		//GoalDot;
	GameObject m_SelectBoxSubtractionCancelButton;		//取消按钮
	
	GameObject m_SelectBoxSubtractionInitialTextMesh;		//被减数文字
	GameObject m_SelectBoxSubtractionOperatorTextMesh;		//运算符号文字
	GameObject m_SelectBoxSubtractionMinuendTextMesh;		//减数文字
	GameObject m_SelectBoxSubtractionAugendTextMesh;		//被加数文字

	GameObject m_EquationGroup;
	GameObject m_SelectBoxSubtractionCubeTargetGroup;
	GameObject m_SelectBoxSubtractionCutTargetGroup;
	GameObject m_SelectBoxSubtractionSelectTargetGroup;
	GameObject m_SelectBoxSubtractionShelfGroup;

	/// <summary>
	/// m_SelectTargetIst holds the buttons indexed by value. m_SumTargetIst holds the cubes
	/// expected to remain, so its Count is the right answer. m_SelectRightIst and
	/// m_ErrorSelectRightIst split m_SumTargetIst at the chosen count.
	/// </summary>
	List<GameObject> m_SelectTargetIst = new List<GameObject>(), m_InitialTargetIst = new List<GameObject>(), m_MinuendTargetIst = new List<GameObject>(), m_AugendTargetIst = new List<GameObject>(), m_SumTargetIst = new List<GameObject>(), m_SelectRightIst = new List<GameObject>(), m_ErrorSelectRightIst = new List<GameObject>();
	/// <summary>
	/// The three dot lists hold dot children of the number text meshes, one per cube, which are
	/// tweened onto cubes. m_ShelfIst holds each cube's shelf so the shelves can be detached before
	/// cubes rise.
	/// </summary>
	List<GameObject> m_InitialDotIst = new List<GameObject>(), m_MinuendDotIst = new List<GameObject>(), m_AugendDotIst = new List<GameObject>(),m_ShelfIst = new List<GameObject>();

	/// <summary>
	/// Positions found in the FunctionGot object and placed again for every scene by
	/// InitPritAndAllDot.
	/// </summary>
	GameObject m_SelectTargetGoalDot;		//筛子数量选择目的地
	GameObject m_InitialGoalDot;			//初始数量目的地
	GameObject m_MinuendGoalDot;
	GameObject m_AugendGoalDot;
	GameObject m_ErrorGoalDot;
	GameObject m_RightGoalDot;

	GameObject m_InitialTextGoalDot;		//初始数量文字目的地
	GameObject m_MinuendTextGoalDot;
	GameObject m_AugendTextGoalDot;

	VectorLine m_line;
	List<VectorLine> m_listLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer that SetLine rewrites for every line it creates.
	/// </summary>
	List<Vector2> m_linePos = new List<Vector2>(){Vector2.zero, Vector2.zero};
	/// <summary>
	/// While a flag is set, Update redraws lines each frame from the matching number text to its
	/// dots, so the lines follow dots that are still tweening.
	/// </summary>
	bool m_IsInitialProduceLine = false,m_IsAugProduceLine = false,m_IsMinuProduceLine = false;

	GameObject m_BackGroundPrefab;
	GameObject m_BackGround;
	GameObject m_BackGroundTop;
	

	public UWTenSelectBoxSubtractionLIManager () : base ()
	{
	}
	// Use this for initialization
	void Start () 
	{
		// The order matters: prefabs must be loaded before InitAllfont edits them and
		// InitBackGround instantiates them, and InitGameVariables must read the level and draw the
		// numbers before BuildSectionUI uses them.
		base.BuildCommonUI();
		
		m_currentTest = 0;
		
		LoadAssetBundle();

		InitAllfont ();

		InitBackGround();
		
		InitGameVariables();

		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Nothing is refreshed while the section is blocked. Otherwise the number panel tracks
		// m_buttonNumber, and every flag that is set rebuilds its group of lines for this frame.
		if(!p_blocked) 
		{
			if (m_IsRefurbish) 
			{
				RefurbishNumPanel(m_buttonNumber);
			}
			if (m_IsInitialProduceLine) 
			{
				SetLine(m_SelectBoxSubtractionInitialTextMesh,m_InitialDotIst,-0.3f,0);
			}
			if (m_IsMinuProduceLine)
			{
				SetLine(m_SelectBoxSubtractionMinuendTextMesh,m_MinuendDotIst,-0.3f,0);
			}
			if (m_IsAugProduceLine) 
			{
				SetLine(m_SelectBoxSubtractionAugendTextMesh,m_AugendDotIst,-0.3f,0);
			}
		}
	}

	/// <summary>
	/// Moves the panel to the x of the button whose index is Int, keeping the panel's height, and
	/// writes Int on it. Int must be 0 to 10 or the list index fails.
	/// </summary>
	void RefurbishNumPanel(int Int)
	{
		m_SelectBoxSubtractionNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int].transform.position.x, m_SelectBoxSubtractionNumberPanel.transform.position.y, 0);
		m_SelectBoxSubtractionNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
	}

	/// <summary>
	/// Fetches every prefab this section instantiates from p_assetBundle by name. Anything that
	/// instantiates or edits a prefab depends on this running first.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_GreenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionCubeTargetGround");
		m_SelectBoxSubtractionCubeTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionCubeTarget");
		m_SelectBoxSubtractionNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionNumberPanel");
		m_SelectBoxSubtractionSelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionSelectTarget");
		m_SelectBoxSubtractionFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionFunctionGot");
		m_SelectBoxSubtractionCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionCancelButton");
		m_SelectBoxSubtractionCutTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionCutTarget");
		m_SelectBoxSubtractionIlluminationPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionIllumination");
		m_SelectBoxSubtractionMachinePrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionMachine");
		m_SelectBoxSubtractionShelfPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionShelf");
		m_SelectBoxSubtractionLITextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionLITextMesh");

		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_0009");
	}
	/// <summary>
	/// 初始化游戏所有的文字
	/// </summary>
	void InitAllfont ()
	{
		// Sets the font on the prefab assets themselves, so every panel and text mesh instantiated
		// afterwards already carries the font and its material. Each TextMesh gets the font's own
		// material on its MeshRenderer to go with it.
		m_SelectBoxSubtractionNumberPanelPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_SelectBoxSubtractionNumberPanelPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;

		m_SelectBoxSubtractionLITextMeshPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_SelectBoxSubtractionLITextMeshPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;

		m_SelectBoxSubtractionLITextMeshPrefab.transform.Find ("MoveText").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_SelectBoxSubtractionLITextMeshPrefab.transform.Find ("MoveText").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	/// <summary>
	/// Draws all seven tests up front. Each starting number lies between 2 and 9 and differs from
	/// the previous test's, and each minuend is no larger than its starting number. Addition tests
	/// get an augend that keeps the sum at 10 or below.
	/// </summary>
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_InitialNumbers = new int[m_maxTest];
		m_MinuendNumbers = new int[m_maxTest];
		m_AugendNumbers = new int[m_maxTest];
		m_CurrentArithmeticsType = new int[m_maxTest];

		bool IsInitialRight = false;
		bool IsMinuRight = false;
		for(int i = 0;i<m_maxTest;i++)
		{
			IsInitialRight = true;
			while(IsInitialRight)
			{
				// Random.Range with ints excludes its upper bound, so this draws 2 to 9. The draw
				// repeats until the value differs from the previous test's; for example 5 after 5
				// is redrawn.
				m_TempInitialNumber = Random.Range(2, 10);
				if(i == 0)
				{
					m_InitialNumbers[i] = m_TempInitialNumber;
					IsInitialRight = false;
				}
				else
					if(m_InitialNumbers[i - 1] != m_TempInitialNumber)
					{
						m_InitialNumbers[i] = m_TempInitialNumber;
						IsInitialRight = false;
					}
			}
			IsMinuRight = true;
			while(IsMinuRight)
			{
				// Draws 1 to 9 and retries until it does not exceed the starting number. With a
				// starting number of 3, only 1, 2 or 3 are kept, so the result can be 0.
				m_TempMinuendNumber = Random.Range(1, 10);
				if(m_InitialNumbers[i] - m_TempMinuendNumber >= 0)
				{
					m_MinuendNumbers[i] = m_TempMinuendNumber;
					IsMinuRight = false;
				}
			}
			// Levels 2 and 4 choose 0 or 1 at random; every other level uses only subtraction.
			if(m_currentLevel == 2 || m_currentLevel == 4)
				m_CurrentArithmeticsType[i] = Random.Range(0, 2);
			else
				m_CurrentArithmeticsType[i] = 0;
			// The augend range is 1 to 10 - starting number, so a starting number of 7 allows an
			// augend of 1 to 3 and the sum never exceeds 10.
			if(m_currentLevel == 2 || m_currentLevel == 4 )
				if(m_CurrentArithmeticsType[i] == 1)
					m_AugendNumbers[i] = (Random.Range(1, 10 - m_InitialNumbers[i] + 1));
		}

	}
	/// <summary>
	/// Swaps the sprite of the scene object named "Background" for the given prefab's sprite. If
	/// the prefab has a "Top" child, it adds that sprite as a child drawn at sorting order 90,
	/// above the play objects.
	/// </summary>
	void ChangeBackGround(GameObject BG)
	{
		float height = 6f;
	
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
			// y = 6 minus half the sprite's height puts the top edge of this sprite at y = 6 in
			// the background's local space.
			m_BackGroundTop.transform.localPosition = new Vector3(0, height - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
			
		}
		else
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
	}
	/// <summary>
	/// Sets the background, then aligns the status bar and the illumination sprite so their top
	/// edges meet y = 6. It also creates the FunctionGot object, which holds the goal dots and
	/// lives for the whole section.
	/// </summary>
	void InitBackGround()
	{
		ChangeBackGround (m_BackGroundPrefab);
		float height = 6f;
		p_statusBar.transform.position = new Vector3 (0,height - p_statusBar.GetComponent <Renderer>().bounds.extents.y,0);
		m_SelectBoxSubtractionIllumination = Instantiate (m_SelectBoxSubtractionIlluminationPrefab);
		m_SelectBoxSubtractionIllumination.name = "Illumination";
		m_SelectBoxSubtractionIllumination.transform.localScale = new Vector3(1,1,1);
		m_SelectBoxSubtractionIllumination.transform.position = new Vector3 (0,height - m_SelectBoxSubtractionIllumination.GetComponent <SpriteRenderer>().bounds.extents.y,0);
		m_SelectBoxSubtractionFunctionGot = Instantiate (m_SelectBoxSubtractionFunctionGotPrefab);
		m_SelectBoxSubtractionFunctionGot.name = "FunctionGot";
		m_SelectBoxSubtractionFunctionGot.transform.position = Vector3.zero;

		m_targetBorderX = 1.2f;
		// Read from the prefab's Idle sprite, so the vertical spacing follows the art rather than
		// a constant.
		m_targetBorderY = m_SelectBoxSubtractionSelectTargetPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.y;

	}
	/// <summary>
	/// Finds the goal dots and places them for the current level. It needs the conveyor from
	/// InitMachine, because the button row sits on it.
	/// </summary>
	void InitPritAndAllDot()
	{
		// The lookups run only on the first test. FunctionGot is never destroyed by
		// ClearALLTarget, so the references stay valid for later tests.
		if(m_currentTest == 0)
		{
			m_SelectTargetGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
			m_RightGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("RightGoalDot").gameObject;

			m_ErrorGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("ErrorGoalDot").gameObject;

			m_InitialGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("InitialGoalDot").gameObject;
			m_AugendGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("AugendGoalDot").gameObject;
			m_MinuendGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("MinuendGoalDot").gameObject;
			m_InitialTextGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("InitialTextGoalDot").gameObject;
			m_AugendTextGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("AugendTextGoalDot").gameObject;
			m_MinuendTextGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("MinuendTextGoalDot").gameObject;

		}

		//设置提示点坐标
		m_SelectTargetGoalDot.transform.position = new Vector3(- m_targetBorderX * (m_maxResult + 1) / 2 , m_SelectBoxSubtractionMachine_Conveyor.transform.position.y + m_targetBorderY / 2 ,0);

		// SelectTargetGoalDot is at x = -1.2 * (10 + 1) / 2 = -6.6, which is where the cancel
		// button goes. RightGoalDot one step right at -5.4 matches button 1, so cubes moved there
		// line up under buttons 1, 2 and so on.
		m_RightGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, m_SelectTargetGoalDot.transform.position.y ,m_SelectTargetGoalDot.transform.position.z);

		// Levels 0 to 2: the numbers go high on the screen. The starting cubes begin at (-5, 3),
		// and the minuend and augend cubes are centred under the right-hand number at (3.5, 1).
		if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2) 
		{
			m_InitialTextGoalDot.transform.position = new Vector3(- 3.5f,3,0);
			
			m_AugendTextGoalDot.transform.position = new Vector3(3.5f,3,0);
			m_MinuendTextGoalDot.transform.position = new Vector3(3.5f,3,0);
			
			m_InitialGoalDot.transform.position = new Vector3(-5,3,0);
			m_AugendGoalDot.transform.position = new Vector3(m_AugendTextGoalDot.transform.position.x,1,0);
			m_MinuendGoalDot.transform.position = new Vector3(m_AugendTextGoalDot.transform.position.x,1,0);
		}else
		if (m_currentLevel == 3 || m_currentLevel == 4)
		{
			m_InitialTextGoalDot.transform.position = new Vector3(-2f,1f,0);
			m_AugendTextGoalDot.transform.position = new Vector3(2,1,0);
			m_MinuendTextGoalDot.transform.position = new Vector3(2,1,0);

			// Levels 3 and 4: the first starting cube goes to x = -6.6 + 1.2 = -5.4, under button
			// 1, so cube k sits under button k at y -1.5. Minuend and augend cubes are centred at
			// (2, -0.5).
			m_InitialGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX,-1.5f,0);
			m_AugendGoalDot.transform.position = new Vector3(m_AugendTextGoalDot.transform.position.x,-0.5f,0);
			m_MinuendGoalDot.transform.position = new Vector3(m_AugendTextGoalDot.transform.position.x,-0.5f,0);
		}
	}
	/// <summary>
	/// Builds one test's scene. The machine comes first, because the goal dots and the player are
	/// placed relative to its conveyor. Then come the goal dots, the parent groups, the cubes and
	/// the equation for the level, and last the answer buttons and the number panel.
	/// </summary>
	protected override void BuildSectionUI()
	{
		InitMachine ();

		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1,2);
		p_player.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		// The player stays hidden until Finish. It waits at x -7.5, standing on the conveyor's top
		// edge.
		p_player.SetActive(false);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		p_player.transform.position = new Vector3(-7.5f,m_SelectBoxSubtractionMachine_Conveyor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.1f,0);

		InitPritAndAllDot ();

		// Must come before InitTarget and InitSelectTarget, which parent new objects under these
		// groups.
		InitGroup ();
		
		if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2 )//减法运算
		{
			InitTarget(m_SelectBoxSubtractionCubeTargetPrefab,m_InitialNumbers[m_currentTest],m_InitialGoalDot,m_InitialTargetIst);
			// A single cube is moved to y 1.5, midway between the two rows at y 3 and 0. More
			// cubes are laid out by ArrangeTarget as columns of two, 1.5 apart horizontally and 3
			// apart vertically.
			if (m_InitialTargetIst.Count == 1)
			{
				m_InitialTargetIst[0].transform.position = new Vector3(m_InitialTargetIst[0].transform.position.x,1.5f,0);
			}
			else
				ArrangeTarget(m_InitialTargetIst,1.5f,-3f,ArrangeType.MoreRowFixedNumVertical,m_InitialNumbers[m_currentTest],2);

			// Level 2 runs MinuInvoke or AugInvoke according to the test's drawn type; levels 0
			// and 1 always subtract.
			if(m_currentLevel == 2)
			{
				if(m_CurrentArithmeticsType[m_currentTest] == 0)
					MinuInvoke();
				else
					if(m_CurrentArithmeticsType[m_currentTest] == 1)
						AugInvoke();
			}
			else
				MinuInvoke ();

			InitSelectTarget();
			InitPanel();
			// The panel appears only once a button is hovered or tapped.
			m_SelectBoxSubtractionNumberPanel.SetActive(false);
		}
		else
			if(m_currentLevel == 3 || m_currentLevel == 4)//直线减法
		{
			InitTarget(m_SelectBoxSubtractionCubeTargetPrefab,m_InitialNumbers[m_currentTest],m_InitialGoalDot,m_InitialTargetIst);
			// The starting cubes are laid in one row at button spacing and hidden. The dots that
			// ProduceAddendTarget or ProduceSubtrahendTarget tween onto them make them appear.
			ArrangeTarget(m_InitialTargetIst,m_targetBorderX,m_targetBorderY,ArrangeType.OneRowRandomNumHorizontal);
			for(int i = 0;i<m_InitialTargetIst.Count;i++)
				m_InitialTargetIst[i].SetActive(false);
			
			// The starting number's text also provides the dot objects, one per starting cube.
			InitTargetText(ref m_SelectBoxSubtractionInitialTextMesh,m_InitialTextGoalDot.transform.position,m_InitialNumbers[m_currentTest],ref m_InitialDotIst);
			
			if(m_currentLevel == 4)
			{
				if(m_CurrentArithmeticsType[m_currentTest] == 0)
					MinuInvoke();
				else
					if(m_CurrentArithmeticsType[m_currentTest] == 1)
						AugInvoke();
			}
			else
				MinuInvoke ();

			InitSelectTarget();
			InitPanel();
			m_SelectBoxSubtractionNumberPanel.SetActive(false);
		}
	}

	/// <summary>
	/// base加法运算
	/// </summary>
	void AugInvoke()
	{
		// Creates the augend cubes at AugendGoalDot and adds them to m_SumTargetIst through
		// InitTarget, so the expected answer becomes starting number + augend. The cubes are
		// centred and hidden until their dots arrive. It then adds the "+" sign and the augend
		// number with its dots.
		InitTarget(m_SelectBoxSubtractionCubeTargetPrefab,m_AugendNumbers[m_currentTest],m_AugendGoalDot,m_AugendTargetIst);
		
		// Every cube starts at the goal dot's x, so centring spreads them evenly around that
		// point.
		CentreArrangeTarget(m_AugendTargetIst,m_targetBorderX,false,ArrangeType.CentreArrangeHorizontal);
		for(int i = 0;i<m_AugendTargetIst.Count;i++)
			m_AugendTargetIst[i].SetActive(false);
		
		// Levels 0 to 2 put the sign half a unit left of the number. Levels 3 and 4 put it at x 0,
		// between the starting number at -2 and the other number at 2.
		if(m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
			InitTargetText(ref m_SelectBoxSubtractionOperatorTextMesh,new Vector3(m_AugendTextGoalDot.transform.position.x - 0.5f,m_AugendTextGoalDot.transform.position.y + m_TextOffset,0),"+");
		else
			if(m_currentLevel == 3 || m_currentLevel == 4)
				InitTargetText(ref m_SelectBoxSubtractionOperatorTextMesh,new Vector3(0,m_AugendTextGoalDot.transform.position.y + m_TextOffset,0),"+");
		
		InitTargetText(ref m_SelectBoxSubtractionAugendTextMesh,m_AugendTextGoalDot.transform.position,m_AugendNumbers[m_currentTest],ref m_AugendDotIst);
		
	}

	/// <summary>
	/// base减法运算
	/// </summary>
	void  MinuInvoke()
	{
		// Cut cubes are created first, and then the last m_MinuendNumbers cubes are dropped from
		// m_SumTargetIst, so that list ends up holding exactly the cubes that should remain.
		InitCutTarget();
		
		// For example, 7 starting cubes and a minuend of 3 leave indices 0 to 3 in the list, so
		// the expected answer is 4.
		SubTargetList(m_SumTargetIst,m_MinuendNumbers[m_currentTest]);
		
		for(int i = 0;i<m_MinuendTargetIst.Count;i++)
			m_MinuendTargetIst[i].SetActive(false);
		
		if(m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
			InitTargetText(ref m_SelectBoxSubtractionOperatorTextMesh,new Vector3(m_MinuendTextGoalDot.transform.position.x - 0.5f,m_MinuendTextGoalDot.transform.position.y + m_TextOffset,0),"-");
		else
			if(m_currentLevel == 3 || m_currentLevel == 4)
				InitTargetText(ref m_SelectBoxSubtractionOperatorTextMesh,new Vector3(0,m_MinuendTextGoalDot.transform.position.y + m_TextOffset,0),"-");
		InitTargetText(ref m_SelectBoxSubtractionMinuendTextMesh,m_MinuendTextGoalDot.transform.position,m_MinuendNumbers[m_currentTest],ref m_MinuendDotIst);
	}
	/// <summary>
	/// Creates fresh empty parents at the origin. ClearALLTarget destroys them with all their
	/// children when the test is torn down.
	/// </summary>
	void InitGroup()
	{
		m_EquationGroup = new GameObject ("EquationGroup");
		m_EquationGroup.transform.position = Vector3.zero;
		
		m_SelectBoxSubtractionCubeTargetGroup = new GameObject("CubeTargetGroup");
		m_SelectBoxSubtractionCubeTargetGroup.transform.position = Vector3.zero;
		m_SelectBoxSubtractionCutTargetGroup = new GameObject ("CutTargetGroup");
		m_SelectBoxSubtractionCutTargetGroup.transform.position = Vector3.zero;
		m_SelectBoxSubtractionSelectTargetGroup = new GameObject ("PritGroup");
		m_SelectBoxSubtractionSelectTargetGroup.transform.position = Vector3.zero;
		m_SelectBoxSubtractionShelfGroup = new GameObject ("ShelfGroup");
		m_SelectBoxSubtractionShelfGroup.transform.position = Vector3.zero;
	}
	/// <summary>
	/// Creates the machine and places it so its y is -6 plus half the wheel sprite's height. The
	/// conveyor's y then drives the button row and the player placement.
	/// </summary>
	void InitMachine()
	{
		m_SelectBoxSubtractionMachine = Instantiate (m_SelectBoxSubtractionMachinePrefab);
		m_SelectBoxSubtractionMachine.name = "Machine";
		
		m_SelectBoxSubtractionMachine_Wheel = m_SelectBoxSubtractionMachine.transform.Find("Wheel").gameObject;
		m_SelectBoxSubtractionMachine_Conveyor = m_SelectBoxSubtractionMachine.transform.Find("Conveyor").gameObject;
		
		m_SelectBoxSubtractionMachine.transform.position = new Vector3(0,- 6f + m_SelectBoxSubtractionMachine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y,0);
	}
	
	/// <summary>
	/// Instantiates ProduceNum cubes at the goal dot, each with a shelf child half a unit below it.
	/// Every new cube is appended to both Ist and m_SumTargetIst, and every shelf to m_ShelfIst.
	/// </summary>
	void InitTarget(GameObject ProduceTarget,int ProduceNum,GameObject ProducePosition,List<GameObject> Ist)
	{
		for (int i = 0; i < ProduceNum; i++) 
		{
			m_SelectBoxSubtractionCubeTarget = Instantiate (ProduceTarget);
			m_SelectBoxSubtractionCubeTarget.name = "CubeTarget";
			m_SelectBoxSubtractionCubeTarget.transform.parent = m_SelectBoxSubtractionCubeTargetGroup.transform;
			m_SelectBoxSubtractionCubeTarget.transform.position = ProducePosition.transform.position;
			Ist.Add (m_SelectBoxSubtractionCubeTarget);

			m_SelectBoxSubtractionShelf = Instantiate (m_SelectBoxSubtractionShelfPrefab);
			m_SelectBoxSubtractionShelf.transform.parent = m_SelectBoxSubtractionCubeTarget.transform;
			// The shelf starts as a child so it follows the cube while the scene is arranged.
			// Later steps reparent it to ShelfGroup so that it stays behind when the cube rises.
			m_SelectBoxSubtractionShelf.transform.localPosition = new Vector3 (0,-0.5f,0);
			m_ShelfIst.Add (m_SelectBoxSubtractionShelf);
		}
		
		// Ist holds only new cubes at this point, so this appends exactly this call's cubes to the
		// running total.
		SumTargetList(m_SumTargetIst,Ist);
	}
	/// <summary>
	/// Creates one cut cube per minuend unit at MinuendGoalDot, showing its CutTarget child and
	/// hiding its Balloon child. The cut cubes are then centred around that dot.
	/// </summary>
	void InitCutTarget()
	{
		for(int i = 0; i < m_MinuendNumbers[m_currentTest]; i++)
		{
			m_SelectBoxSubtractionCutTarget = Instantiate (m_SelectBoxSubtractionCutTargetPrefab);
			m_SelectBoxSubtractionCutTarget.name = "CutTarget";
			m_SelectBoxSubtractionCutTarget.transform.parent = m_SelectBoxSubtractionCutTargetGroup.transform;
			m_SelectBoxSubtractionCutTarget.transform.position = m_MinuendGoalDot.transform.position;
			// The Balloon child stays off until ShowCutTarget or ShowCutTargetAndMerge turns it on
			// for the rising animation.
			m_SelectBoxSubtractionCutTarget.transform.Find("CutTarget").gameObject.SetActive(true);
			m_SelectBoxSubtractionCutTarget.transform.Find("Balloon").gameObject.SetActive(false);
			m_MinuendTargetIst.Add(m_SelectBoxSubtractionCutTarget);
		}
		
		CentreArrangeTarget(m_MinuendTargetIst,m_targetBorderX,false,ArrangeType.CentreArrangeHorizontal);
	}

	/// <summary>
	/// Adds the cancel button named "0" and then ten buttons named "1" to "10" under the PritGroup
	/// parent. The mouse handlers recognise buttons by that parent's name and parse the button's
	/// name as its value.
	/// </summary>
	void InitSelectTarget()
	{
		m_SelectBoxSubtractionCancelButton = Instantiate (m_SelectBoxSubtractionCancelButtonPrefab);
		m_SelectBoxSubtractionCancelButton.transform.parent = m_SelectBoxSubtractionSelectTargetGroup.transform;
		m_SelectBoxSubtractionCancelButton.transform.localPosition = m_SelectTargetGoalDot.transform.position;
		// The name is what int.Parse reads in the mouse handlers, so it must stay a plain number.
		m_SelectBoxSubtractionCancelButton.name = "0";
		m_SelectBoxSubtractionCancelButton.AddComponent<OnMouseAction>();
		m_SelectTargetIst.Add (m_SelectBoxSubtractionCancelButton);

		for (int i = 0; i < 10; i++) 
		{
			m_SelectBoxSubtractionSelectTarget = Instantiate (m_SelectBoxSubtractionSelectTargetPrefab);
			m_SelectBoxSubtractionSelectTarget.transform.parent = m_SelectBoxSubtractionSelectTargetGroup.transform;
			m_SelectBoxSubtractionSelectTarget.transform.localPosition = m_SelectTargetGoalDot.transform.position;
			m_SelectBoxSubtractionSelectTarget.name = (i + 1).ToString();
			m_SelectBoxSubtractionSelectTarget.AddComponent<OnMouseAction>();
			m_SelectTargetIst.Add (m_SelectBoxSubtractionSelectTarget);
		}

		// Starting from SelectTargetGoalDot, each button is placed 1.2 right of the one before it.
		// The buttons run from x -6.6 up to -6.6 + 10 * 1.2 = 5.4.
		ArrangeTarget(m_SelectTargetIst,m_targetBorderX,m_targetBorderY,ArrangeType.OneRowRandomNumHorizontal);
	}
	
	/// <summary>
	/// The panel sits over the button row, half a button height plus 0.2 above the row's centre,
	/// and starts showing "0".
	/// </summary>
	void InitPanel()
	{
		m_SelectBoxSubtractionNumberPanel = Instantiate (m_SelectBoxSubtractionNumberPanelPrefab);
		m_SelectBoxSubtractionNumberPanel.name = "NumberPanel";
		m_SelectBoxSubtractionNumberPanel.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x,m_SelectTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.2f,0);
		m_SelectBoxSubtractionNumberPanelText = m_SelectBoxSubtractionNumberPanel.transform.Find ("Text").gameObject;
		m_SelectBoxSubtractionNumberPanelText.GetComponent <TextMesh>().text = "0";
	}
	
	/// <summary>
	/// Text mesh for an operator sign. Both the "Text" child and the "MoveText" child get the same
	/// string, because the later steps move one and leave the other.
	/// </summary>
	void InitTargetText(ref GameObject TextTarget,
	                    Vector3 TextPos,
	                    string TextNum)
	{
		
		TextTarget = Instantiate (m_SelectBoxSubtractionLITextMeshPrefab);
		TextTarget.name = "TextTarget";
		TextTarget.transform.position = TextPos;
		TextTarget.transform.Find ("Text").GetComponent <TextMesh>().text = TextNum.ToString ();
		TextTarget.transform.Find ("MoveText").GetComponent <TextMesh>().text = TextNum.ToString ();
	}
	/// <summary>
	/// Text mesh for a number, which also collects the "MoveDot/0" to "MoveDot/(TextNum-1)"
	/// children into TextMoveDotIst. Dot i later travels to cube i, so the dot list and the cube
	/// list must have the same length.
	/// </summary>
	void InitTargetText(ref GameObject TextTarget, 					    
	                    Vector3 TextPos, 					    
	                    int TextNum, 					    
	                    ref  List<GameObject> TextMoveDotIst)
	{
		TextTarget = Instantiate (m_SelectBoxSubtractionLITextMeshPrefab);
		TextTarget.name = "TextTarget";
		TextTarget.transform.position = TextPos;
		TextTarget.transform.Find ("Text").GetComponent <TextMesh>().text = TextNum.ToString ();
		TextTarget.transform.Find ("MoveText").GetComponent <TextMesh>().text = TextNum.ToString ();
		
		for(int i = 0;i < TextNum;i++)
			TextMoveDotIst.Add (TextTarget.transform.Find ("MoveDot/" + i.ToString()).gameObject);
	}
	/// <summary>
	/// Grid layout: Ist[0] stays put, and the other items are placed relative to earlier ones, in
	/// columns of Num down the vertical offset and columns ObjdistanceX apart. For 5 items with Num
	/// 2, X 1.5 and Y -3, the final offsets are (0,0), (0,-3), (1.5,0), (1.5,-3) and (3,0). An
	/// empty list only logs an error.
	/// </summary>
	void ArrangeTarget(List<GameObject> Ist,
	                           float ObjdistanceX,
	                           float ObjdistanceY,
	                           ArrangeType arrangeType,
	                           int Sum,
	                           int Num)
	{
		if(Ist.Count > 0)
		{
			switch(arrangeType)
			{
			case ArrangeType.MoreRowFixedNumVertical:
				// The pass count is Num divided into Count, rounded up. Each pass places the head
				// of its column and then chains all later items down from it. Later passes
				// overwrite the items past their column, so only the last pass's placement sticks.
				for(int i = 0;i<(Ist.Count%Num == 0 ? Ist.Count/Num:Ist.Count/Num + 1); i++)
				{
					if(i*Num != 0)
					{
						Ist[i*Num].transform.position = Ist[i*Num - Num].transform.position + ObjdistanceX * new Vector3(1,0,0);
					}
					for(int temp = 1 + i*Num;temp<Ist.Count;temp++)
					{
						Ist[temp].transform.position = Ist[temp-1].transform.position + ObjdistanceY * new Vector3(0,1,0);
					}
					
				}
				break;	
				
				
			// The mirror image: rows of Num items advance by ObjdistanceX, and each new row starts
			// ObjdistanceY from the head of the row before it.
			case ArrangeType.MoreRowFixedNumHorizontal:
				for(int i = 0;i<(Ist.Count%Num == 0 ? Ist.Count/Num:Ist.Count/Num + 1); i++)
				{
					if(i*Num != 0)
					{
						Ist[i*Num].transform.position = Ist[i*Num - Num].transform.position + ObjdistanceY * new Vector3(0,1,0);
					}
					for(int temp = 1 + i*Num;temp<Ist.Count;temp++)
					{
						Ist[temp].transform.position = Ist[temp-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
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
	/// Chains every item from the previous one by one fixed step, so Ist[0]'s position fixes the
	/// whole row or column. For example, spacing 1.2 from -6.6 gives -6.6, -5.4, -4.2 and so on.
	/// </summary>
	void ArrangeTarget(List<GameObject> Ist,
	                           float ObjdistanceX,
	                           float ObjdistanceY,
	                           ArrangeType arrangeType)
	{
		if(Ist.Count > 0)
		{
			switch(arrangeType)
			{
			case ArrangeType.OneRowRandomNumHorizontal:
				for(int i = 1;i<Ist.Count;i++)
				{
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:
				for(int i = 1;i<Ist.Count;i++)
				{
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceY * new Vector3(0,1,0);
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
	/// Spreads items that share one position symmetrically around it, along x or y, either at once
	/// or by a one-second iTween. A single item is left where it is, and an empty list logs an
	/// error.
	/// </summary>
	void CentreArrangeTarget(List<GameObject> Ist,
	                                 float Objdistance,
	                                 bool IsTween,
	                                 ArrangeType arrangeType)
	{
		if(Ist.Count > 0)
		{
			switch (arrangeType)
			{
			case ArrangeType.CentreArrangeHorizontal:
				if(Ist.Count == 1)
				{
					return;
				}
				
				// Even count: the two middle items go half a step out, and each further item a
				// full step beyond. Four items with spacing 1.2 end at -1.8, -0.6, +0.6 and +1.8
				// from the start.
				if(Ist.Count %2 == 0)
				{
					float tempx = Objdistance / 2;
					
					for(int i = Ist.Count / 2 - 1;i>=0;i--)
					{
						if(i == Ist.Count / 2 - 1)
						{
							if(IsTween)
							{
								iTween.MoveTo(Ist[Ist.Count / 2 - 1],iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - tempx,"time",1f,"easeType",iTween.EaseType.easeOutElastic));
							}
							else
							{
								Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - tempx,
								                                                             Ist[Ist.Count / 2 - 1].transform.position.y,
								                                                             Ist[Ist.Count / 2 - 1].transform.position.z);
							}
							tempx = tempx + Objdistance;
						}
						else
						{
							
							if(IsTween)
							{
								iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x - tempx,"easeType",iTween.EaseType.easeOutElastic,"time",1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - tempx,
								                                             Ist[i].transform.position.y,
								                                             Ist[i].transform.position.z);
							}
							tempx = tempx + Objdistance;
						}
					}
					
					float count = Objdistance / 2;
					
					for(int i = Ist.Count / 2;i < Ist.Count;i++)
					{
						if(i == Ist.Count / 2)
						{
							
							if(IsTween)
							{
								iTween.MoveTo(Ist[Ist.Count / 2],iTween.Hash("x",Ist[Ist.Count / 2].transform.position.x + count , "easeType",iTween.EaseType.easeOutElastic,"time",1f));
							}
							else
							{
								Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + count,
								                                             Ist[Ist.Count / 2].transform.position.y,
								                                             Ist[Ist.Count / 2].transform.position.z);
							}
							count = count + Objdistance;
						}
						else
						{
							
							
							if(IsTween)
							{
								iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x + count,"easeType",iTween.EaseType.easeOutElastic,"time",1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + count,
								                                             Ist[i].transform.position.y,
								                                             Ist[i].transform.position.z);
							}
							
							count = count + Objdistance;
						}
					}
				}
				else
				{
					// Odd count: the middle item Ist[Count/2] keeps its place, and the neighbours
					// go one full step out on either side. Three items with spacing 1.2 end at
					// -1.2, 0 and +1.2.
					float TempX = Objdistance;
					
					for(int i = Ist.Count / 2 - 1; i>=0; i--)
					{
						if(IsTween)
						{
							iTween.MoveTo(Ist[i],iTween.Hash("x",this.transform.position.x - TempX,"easeType",iTween.EaseType.easeOutElastic,"time",1f));
						}
						else
						{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - TempX,
							                                             Ist[i].transform.position.y,
							                                             Ist[i].transform.position.z);
						}
						TempX = TempX + Objdistance;
					}
					float count = Objdistance;
					for(int i = Ist.Count / 2 + 1;i < Ist.Count;i++)
					{
						if(IsTween)
						{
							iTween.MoveTo(Ist[i],iTween.Hash("x",this.transform.position.x + count,"easeType",iTween.EaseType.easeOutElastic,"time",1f));
						}
						else
						{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + count,
							                                             Ist[i].transform.position.y,
							                                             Ist[i].transform.position.z);
						}
						count = count + Objdistance;
					}
				}
				break;
				
			// Same scheme along y, with earlier items placed below the start and later items above
			// it.
			case ArrangeType.CentreArrangeVertical:
				
				if(Ist.Count == 1)
				{
					return;
				}
				
				if(Ist.Count %2 == 0)
				{
					float TempY = Objdistance / 2;
					
					for(int i = Ist.Count / 2 - 1;i>=0;i--)
					{
						if(i == Ist.Count / 2 - 1)
						{
							if(IsTween)
							{
								iTween.MoveTo(Ist[Ist.Count / 2 - 1],iTween.Hash("y",Ist[Ist.Count / 2 - 1].transform.position.y - TempY,"time",1f,"easeType",iTween.EaseType.easeOutElastic));
							}
							else
							{
								Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x,
								                                                             Ist[Ist.Count / 2 - 1].transform.position.y - TempY,
								                                                             Ist[Ist.Count / 2 - 1].transform.position.z);
							}
							TempY = TempY + Objdistance;
						}
						else
						{
							
							if(IsTween)
							{
								iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y - TempY,"easeType",iTween.EaseType.easeOutElastic,"time",1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
								                                             Ist[i].transform.position.y - TempY,
								                                             Ist[i].transform.position.z);
							}
							TempY = TempY + Objdistance;
						}
					}
					
					float count = Objdistance / 2;
					
					for(int i = Ist.Count / 2;i < Ist.Count;i++)
					{
						if(i == Ist.Count / 2)
						{
							
							if(IsTween)
							{
								iTween.MoveTo(Ist[Ist.Count / 2],iTween.Hash("y",Ist[Ist.Count / 2].transform.position.y + count , "easeType",iTween.EaseType.easeOutElastic,"time",1f));
							}
							else
							{
								Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x,
								                                             Ist[Ist.Count / 2].transform.position.y + count,
								                                             Ist[Ist.Count / 2].transform.position.z);
							}
							count = count + Objdistance;
						}
						else
						{
							
							
							if(IsTween)
							{
								iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y + count,"easeType",iTween.EaseType.easeOutElastic,"time",1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
								                                             Ist[i].transform.position.y + count,
								                                             Ist[i].transform.position.z);
							}
							
							count = count + Objdistance;
						}
					}
				}
				else
				{
					float TempY = Objdistance;
					
					for(int i = Ist.Count / 2 - 1; i>=0; i--)
					{
						if(IsTween)
						{
							iTween.MoveTo(Ist[i],iTween.Hash("y",this.transform.position.y - TempY,"easeType",iTween.EaseType.easeOutElastic,"time",1f));
						}
						else
						{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
							                                             Ist[i].transform.position.y - TempY,
							                                             Ist[i].transform.position.z);
						}
						TempY = TempY + Objdistance;
					}
					float count = Objdistance;
					for(int i = Ist.Count / 2 + 1;i < Ist.Count;i++)
					{
						if(IsTween)
						{
							iTween.MoveTo(Ist[i],iTween.Hash("y",this.transform.position.y + count,"easeType",iTween.EaseType.easeOutElastic,"time",1f));
						}
						else
						{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
							                                             Ist[i].transform.position.y + count,
							                                             Ist[i].transform.position.z);
						}
						count = count + Objdistance;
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
	/// Appends the items in order, so the items added first end up at the lowest indices.
	/// </summary>
	void SumTargetList(List<GameObject> MainIst,
	                       List<GameObject> TargetIst)
	{
		for(int i = 0;i < TargetIst.Count;i++)
		{
			MainIst.Add(TargetIst[i]);
		}
	}
	/// <summary>
	/// Removes the last SubtractNum items, walking j down from the end. With 7 items and
	/// SubtractNum 3, j takes 6, 5 and 4, and the loop stops at 3 because 3 &lt; 7 - 3.
	/// </summary>
	void SubTargetList(List<GameObject> TargetIst,
	                       int SubtractNum)
	{
		for (int i = TargetIst.Count,j = TargetIst.Count - 1; j >= i - SubtractNum; j--)
		{
			TargetIst.RemoveAt(j);
		}
	}

	/// <summary>
	/// Clears all lines, then draws one line from a point 0.3 below the text object to each dot in
	/// objList, in the fixed blue also used for the moving text. Update calls it every frame while
	/// a produce flag is set.
	/// </summary>
	void SetLine (GameObject obj, List<GameObject> objList, float excursionObj, float excursionList)
	{
		ClearLine ();
		for (int i = 0; i < objList.Count; i++) 
		{	
			m_linePos[0] = new Vector2(obj.transform.position.x, obj.transform.position.y + excursionObj);
			m_linePos[1] = new Vector2 (objList[i].transform.position.x,objList[i].transform.position.y + excursionList);
			m_line = new VectorLine("line", m_linePos , p_defaultMaterial, 0.05f, LineType.Continuous, Joins.Fill);
			m_line.drawTransform = this.transform;
			m_line.color = new Color32 (60,120,210,255);
			m_line.Draw();
			m_listLines.Add(m_line);
		}
		
		// Vectrosity draws into a canvas named "VectorCanvas". It is switched to world space at
		// sorting order 10 so the lines sort among the sprites.
		if(GameObject.Find("VectorCanvas"))
		{
			GameObject Canvas = GameObject.Find ("VectorCanvas");
			Canvas.GetComponent<UnityEngine.Canvas>().renderMode = RenderMode.WorldSpace;
			Canvas.GetComponent<UnityEngine.Canvas>().sortingLayerName = "Default";
			Canvas.GetComponent<UnityEngine.Canvas>().sortingOrder = 10;
		}
	}

	/// <summary>
	/// Pairwise variant that joins targetList[i] to objList[i]. It takes its length from objList,
	/// so targetList needs at least as many items.
	/// </summary>
	void SetLine (List<GameObject> targetList, List<GameObject> objList,float excursionObj,float excursionList)
	{
		ClearLine ();
		for (int i = 0; i < objList.Count; i++) 
		{					
			m_linePos[0] = new Vector2(targetList[i].transform.position.x,targetList[i].transform.position.y + excursionObj);
			m_linePos[1] = new Vector2 (objList[i].transform.position.x,objList[i].transform.position.y + excursionList);
			m_line = new VectorLine("line", m_linePos , p_defaultMaterial, 0.05f, LineType.Continuous, Joins.Fill);
			m_line.drawTransform = this.transform;
			m_line.color = new Color32 (60,120,210,255);
			m_line.Draw();
			m_listLines.Add(m_line);
		}
		
		if(GameObject.Find("VectorCanvas"))
		{
			GameObject Canvas = GameObject.Find ("VectorCanvas");
			Canvas.GetComponent<UnityEngine.Canvas>().renderMode = RenderMode.WorldSpace;
			Canvas.GetComponent<UnityEngine.Canvas>().sortingLayerName = "Default";
			Canvas.GetComponent<UnityEngine.Canvas>().sortingOrder = 10;
		}
	}

	/// <summary>
	/// Destroys the recorded lines and empties the list, so the next SetLine starts from none.
	/// </summary>
	void ClearLine ()
	{
		for (int i = 0; i < m_listLines.Count; i ++) 
		{
			VectorLine.Destroy (m_listLines);
		}	
		m_listLines.Clear ();
	}

	/// <summary>
	/// Rebuilds the current test from scratch, unless an animation is running. The confirm button
	/// is hidden first so a stale choice cannot be confirmed.
	/// </summary>
	void RedoCurrentTest()
	{
		if(!m_duringAnimation)
		{
			ChangeiOSConfirmButton(false);
			
			m_currentTestIsCorrect = false;
			
			NewTest();
		}
	}

	/// <summary>
	/// Tablet input. A tap on a number button ("enter") resets every button to Idle, highlights
	/// buttons 1 to n, shows the panel and offers the confirm button. Pressing confirm ("down")
	/// plays the same sequence as a desktop click on the chosen button.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{ 

		switch(eventString)
		{
		case "enter":
			// A tap replaces any earlier choice, which is why every button is returned to Idle
			// before the new range is lit.
			if(m_buttonName.transform.parent.name == "PritGroup")
			{
				m_IsRefurbish = false;
				m_SelectBoxSubtractionNumberPanel.SetActive(false);

				m_buttonName.transform.Find("Enter").gameObject.SetActive (false);
				m_buttonName.transform.Find("Idle").gameObject.SetActive (true);
					
				for(int i = 0;i < m_SelectTargetIst.Count;i++)
				{
					m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
					m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
				}
				
				m_buttonNumber = int.Parse (m_buttonName.name);
				
				m_IsRefurbish = true;
				m_SelectBoxSubtractionNumberPanel.SetActive(true);
				
				m_buttonName.transform.Find("Enter").gameObject.SetActive (true);
				m_buttonName.transform.Find("Idle").gameObject.SetActive (false);
				
				for(int i = 1;i <= m_buttonNumber;i++)
				{
					m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
				}
				ChangeiOSConfirmButton(true);
			}
			break;
		case "down":
			// m_buttonName still holds the last number button tapped, because MouseActions never
			// stores the confirm button there.
			if(sender == p_iOSConfirmButton)
			{
				m_duringAnimation = true;
				
				m_IsRefurbish = true;

				m_SelectBoxSubtractionNumberPanel.SetActive(true);
				iTween.ColorTo(m_SelectBoxSubtractionNumberPanel, iTween.Hash("a", 0, "time", 0.5f));

				m_buttonName.transform.Find("Enter").gameObject.SetActive (true);
				m_buttonName.transform.Find("Idle").gameObject.SetActive (false);
				
				for(int i = 1;i <= m_buttonNumber;i++)
				{
					m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				
				HideUnnecessaryTarget();
				
				// The drawn type decides which animation chain runs. Each chain ends in
				// ClickAndStartAI.
				if(m_CurrentArithmeticsType[m_currentTest] == 1)
				{
					ClickAddtionEventInvoke();
				}
				else
					if(m_CurrentArithmeticsType[m_currentTest] == 0)
				{
					ClickSubtractionEventInvoke();
				}
				ChangeiOSConfirmButton(false);
			}
			break;
		}
	}

	/// <summary>
	/// Desktop and shared entry point. Input is dropped during an animation, and it also stops when
	/// the inherited handler leaves the section blocked. The redo button restarts the test, and
	/// status bar clicks go no further. The rest is sent to the tablet or desktop handler.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if(m_duringAnimation)//动画执行中执行不响应鼠标事件
			return;
		
		base.MouseActions(sender, eventString);

		if (p_blocked)
			return;

		//重做当前测试
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		
		// This stops status bar buttons, the redo button among them, from being stored as the
		// chosen button.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		if(sender != p_iOSConfirmButton)
		{
			m_buttonName = sender;
		}

		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			switch(eventString)
			{
			// Hover shows a preview: buttons 1 to n light up and the panel follows n through
			// Update.
			case "enter":
				if(m_buttonName.transform.parent.name == "PritGroup")
				{
					m_buttonNumber = int.Parse (m_buttonName.name);
					
					m_IsRefurbish = true;
					m_SelectBoxSubtractionNumberPanel.SetActive(true);
					
					m_buttonName.transform.Find("Enter").gameObject.SetActive (true);
					m_buttonName.transform.Find("Idle").gameObject.SetActive (false);
					
					for(int i = 1;i <= m_buttonNumber;i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
					}
				}
				break;
			// Leaving a button sets the panel back to 0, hides it and returns every button to
			// Idle.
			case "exit":
				if(m_buttonName.transform.parent.name == "PritGroup")
				{
					RefurbishNumPanel(0);
					m_IsRefurbish = false;
					
					m_SelectBoxSubtractionNumberPanel.SetActive(false);
					
					for(int i = 0;i < m_SelectTargetIst.Count;i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
					}
				}
				break;
			// A click commits the choice. The panel fades out over 0.5 s, the chosen range stays
			// lit, and the animation for the test's type begins.
			case "down":
				if(m_buttonName.transform.parent.name == "PritGroup")
				{
					m_buttonNumber = int.Parse (m_buttonName.name);
					
					m_IsRefurbish = true;
					
					m_SelectBoxSubtractionNumberPanel.SetActive(true);
					iTween.ColorTo(m_SelectBoxSubtractionNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
					
					m_buttonName.transform.Find("Enter").gameObject.SetActive (true);
					m_buttonName.transform.Find("Idle").gameObject.SetActive (false);
					
					for(int i = 1;i <= m_buttonNumber;i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
					}
					
					HideUnnecessaryTarget();
					
					if(m_CurrentArithmeticsType[m_currentTest] == 1)
					{
						ClickAddtionEventInvoke();
					}
					else if(m_CurrentArithmeticsType[m_currentTest] == 0)
					{
						ClickSubtractionEventInvoke();
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Level 2 addition tweens dots onto cubes that are already placed. Level 4 addition first
	/// slides the equation text over the cube row. Other levels never draw type 1.
	/// </summary>
	void ClickAddtionEventInvoke()
	{
		if(m_currentLevel == 2)
			AugSetLineDotMove ();
		else if (m_currentLevel == 4)
			AddTextMove ();
	}
	/// <summary>
	/// Levels 0 to 2 drop cut cubes from above by dots and lines; levels 3 and 4 slide the equation
	/// text first.
	/// </summary>
	void ClickSubtractionEventInvoke()
	{
		if(m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
		{
			MinuSetLineDotMove();
		}
		else if(m_currentLevel == 3 || m_currentLevel == 4)
		{
			SubTextMove();
		}
	}
	/// <summary>
	/// Hides the cancel button and every button above the choice, then splits the expected cubes.
	/// The first n go into m_SelectRightIst and the rest into m_ErrorSelectRightIst. With 5
	/// expected and 3 chosen, 3 are right and 2 are leftover, and ErrorGoalDot goes to x = -6.6 + 4
	/// * 1.2 = -1.8, half a button height below the row.
	/// </summary>
	void HideUnnecessaryTarget()
	{
		m_duringAnimation = true;		
		
		m_SelectTargetIst[0].gameObject.SetActive(false);
		for(int i = m_buttonNumber + 1 ;i < m_SelectTargetIst.Count;i++)
		{
			m_SelectTargetIst[i].SetActive(false);
		}
		// When the choice is at least the answer, every expected cube counts as right, and
		// ErrorGoalDot follows the last of them.
		if(m_buttonNumber < m_SumTargetIst.Count)
		{
			for(int i = 0;i<m_buttonNumber;i++)
			{
				m_SelectRightIst.Add(m_SumTargetIst[i]);
			}
			for(int i = m_buttonNumber;i < m_SumTargetIst.Count;i++)
			{
				m_ErrorSelectRightIst.Add(m_SumTargetIst[i]);
			}
			m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SelectRightIst.Count + 1) * m_targetBorderX,(m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2),0);
		}
		else
		{
			for(int i = 0;i<m_SumTargetIst.Count;i++)
			{
				m_SelectRightIst.Add(m_SumTargetIst[i]);
			}
			m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SumTargetIst.Count + 1) * m_targetBorderX,(m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2),0);
		}
		
	}
	
	
	/// <summary>
	/// Level 2 addition. The sign and the augend text turn blue, lines start to follow the dots,
	/// and each augend dot tweens onto its hidden cube. Only the last dot's tween calls
	/// ShowAugendTarget.
	/// </summary>
	void AugSetLineDotMove ()
	{
		m_SelectBoxSubtractionOperatorTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32 (60,120,210,255);
		m_SelectBoxSubtractionAugendTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32 (60,120,210,255);
		m_IsAugProduceLine = true;
		for(int i = 0;i < m_AugendTargetIst.Count;i++)
		{
			if(i == m_AugendTargetIst.Count - 1)
			{
				iTween.MoveTo(m_AugendDotIst[i], iTween.Hash ("Position", new Vector3(m_AugendTargetIst [i].transform.position.x , m_AugendTargetIst [i].transform.position.y + m_targetBorderY / 2, 0),
				                                              "time",1f,
				                                              "delay",0.5f,
				                                              "easetype",iTween.EaseType.easeOutElastic,
				                                              "oncomplete","ShowAugendTarget",
				                                              "oncompletetarget",
				                                              this.gameObject));
			}
			else
			{
				iTween.MoveTo(m_AugendDotIst[i], iTween.Hash ("Position", new Vector3(m_AugendTargetIst [i].transform.position.x , m_AugendTargetIst [i].transform.position.y + m_targetBorderY / 2, 0),
				                                              "time",1f,
				                                              "delay",0.5f,
				                                              "easetype",iTween.EaseType.easeOutElastic));
			}
		}
	}
	
	/// <summary>
	/// Shows the augend cubes once their dots have landed, then waits 0.5 s before the result step.
	/// </summary>
	void ShowAugendTarget ()
	{
		for(int i = 0;i < m_AugendTargetIst.Count;i++)
		{
			m_AugendTargetIst[i].SetActive(true);
		}
		
		Invoke("InvokeAI", 0.5f);
	}
	/// <summary>
	/// Stops and removes the lines, fades the sign and the augend text to 20% alpha, and records
	/// whether the choice equals starting number + augend before the result animation.
	/// </summary>
	void InvokeAI ()
	{
		m_IsAugProduceLine = false;
		ClearLine ();
		iTween.ColorTo(m_SelectBoxSubtractionOperatorTextMesh, iTween.Hash("a", 0.2f, "time", 1f));
		iTween.ColorTo(m_SelectBoxSubtractionAugendTextMesh, iTween.Hash("a", 0.2f, "time", 1f));
		
		m_currentTestIsCorrect = (m_SumTargetIst.Count == m_buttonNumber);
		
		ClickAndStartAI();
	}

	/// <summary>
	/// Level 4 addition. The "Text" parts move into EquationGroup so the printed equation stays
	/// where it is, while the parent objects, with their blue "MoveText", are tweened. The starting
	/// number slides over its cube row first.
	/// </summary>
	void AddTextMove ()
	{
		m_SelectBoxSubtractionInitialTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
		m_SelectBoxSubtractionOperatorTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
		m_SelectBoxSubtractionAugendTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
		
		m_SelectBoxSubtractionInitialTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32 (60,120,210,255);
		m_SelectBoxSubtractionOperatorTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32 (60,120,210,255);
		m_SelectBoxSubtractionAugendTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32 (60,120,210,255);
		
		// The x centres the number over its cubes: with 4 cubes from -5.4 it is -5.4 + (4/2 - 0.5)
		// * 1.2 = -3.6, the midpoint of -5.4 and -1.8.
		iTween.MoveTo(m_SelectBoxSubtractionInitialTextMesh, iTween.Hash ("position", new Vector3(m_InitialGoalDot.transform.position.x + (m_InitialNumbers[m_currentTest] / 2f - 0.5f) * m_targetBorderX, 1, 0),
		                                                                  "time", 0.5f,
		                                                                  "delay", 0.5f,
		                                                                  "easetype", iTween.EaseType.easeOutElastic,
		                                                                  "oncomplete","ProduceAddendTarget",
		                                                                  "oncompletetarget", this.gameObject));
	}
	
	/// <summary>
	/// Tweens each starting dot onto the top of its hidden cube while Update draws lines to them.
	/// The last dot's tween continues the chain.
	/// </summary>
	void ProduceAddendTarget()
	{
		m_IsInitialProduceLine = true;
		for(int i = 0;i < m_InitialTargetIst.Count;i++)
		{
			if(i == m_InitialTargetIst.Count - 1)
			{
				iTween.MoveTo(m_InitialDotIst[i], iTween.Hash ("Position", new Vector3(m_InitialTargetIst[i].transform.position.x , m_InitialTargetIst[i].transform.position.y + m_targetBorderY / 2, 0),
				                                               "time",1f,
				                                               "delay",0.5f,
				                                               "easetype",iTween.EaseType.easeOutElastic,
				                                               "oncomplete","ShowProduceAddendTarget",
				                                               "oncompletetarget",
				                                               this.gameObject));
			}
			else
			{
				iTween.MoveTo(m_InitialDotIst[i], iTween.Hash ("Position", new Vector3(m_InitialTargetIst[i].transform.position.x , m_InitialTargetIst[i].transform.position.y + m_targetBorderY / 2, 0),
				                                               "time",1f,
				                                               "delay",0.5f,
				                                               "easetype",iTween.EaseType.easeOutElastic));
			}
		}
	}
	
	/// <summary>
	/// Shows the starting cubes, then continues after 0.5 s.
	/// </summary>
	void ShowProduceAddendTarget ()
	{
		for(int i = 0;i < m_InitialTargetIst.Count;i++)
		{
			m_InitialTargetIst[i].SetActive(true);
		}
		
		Invoke("InvokeAugTextMove", 0.5f);
	}
	/// <summary>
	/// Removes the starting lines, fades the starting text out, and slides the augend text to above
	/// the augend cubes.
	/// </summary>
	void InvokeAugTextMove()
	{
		m_IsInitialProduceLine = false;
		ClearLine ();
		iTween.ColorTo(m_SelectBoxSubtractionInitialTextMesh, iTween.Hash("a", 0, "time", 1f));
		
		iTween.MoveTo(m_SelectBoxSubtractionAugendTextMesh, iTween.Hash ("position", new Vector3(m_AugendGoalDot.transform.position.x, 1, 0),
		                                                                 "time", 0.5f,
		                                                                 "delay", 0.5f,
		                                                                 "easetype", iTween.EaseType.easeOutElastic,
		                                                                 "oncomplete","ProduceAugendTarget",
		                                                                 "oncompletetarget", this.gameObject));
	}
	
	/// <summary>
	/// Same dot step for the augend, with shorter 0.5 s tweens. The last dot continues to
	/// ShowProduceAugendTarget.
	/// </summary>
	void ProduceAugendTarget()
	{
		m_IsAugProduceLine = true;
		for(int i = 0;i < m_AugendTargetIst.Count;i++)
		{
			if(i == m_AugendTargetIst.Count - 1)
			{
				iTween.MoveTo(m_AugendDotIst[i], iTween.Hash ("Position", new Vector3(m_AugendTargetIst [i].transform.position.x , m_AugendTargetIst [i].transform.position.y + m_targetBorderY / 2, 0),
				                                              "time",0.5f,
				                                              "delay",0.5f,
				                                              "easetype",iTween.EaseType.easeOutElastic,
				                                              "oncomplete","ShowProduceAugendTarget",
				                                              "oncompletetarget",
				                                              this.gameObject));
			}
			else
			{
				iTween.MoveTo(m_AugendDotIst[i], iTween.Hash ("Position", new Vector3(m_AugendTargetIst [i].transform.position.x , m_AugendTargetIst [i].transform.position.y + m_targetBorderY / 2, 0),
				                                              "time",0.5f,
				                                              "delay",0.5f,
				                                              "easetype",iTween.EaseType.easeOutElastic));
			}
		}
		
	}
	
	/// <summary>
	/// Shows the augend cubes, then continues after 0.5 s.
	/// </summary>
	void ShowProduceAugendTarget ()
	{
		for(int i = 0;i < m_AugendTargetIst.Count;i++)
		{
			m_AugendTargetIst[i].SetActive(true);
		}

		Invoke("InvokeAddOperatorTextMove", 0.5f);
	}
	
	/// <summary>
	/// Fades the augend text out and moves the "+" to half a step left of the first augend cube, at
	/// the cubes' top edge.
	/// </summary>
	void InvokeAddOperatorTextMove ()
	{
		m_IsAugProduceLine = false;
		ClearLine ();
		iTween.ColorTo(m_SelectBoxSubtractionAugendTextMesh, iTween.Hash("a", 0, "time", 1f));
		
		iTween.MoveTo(m_SelectBoxSubtractionOperatorTextMesh, iTween.Hash ("position", new Vector3(m_AugendTargetIst[0].transform.position.x - m_targetBorderX / 2, m_AugendTargetIst[0].transform.position.y + m_targetBorderY / 2, 0),
		                                                                   "time", 0.5f,
		                                                                   "delay", 0.5f,
		                                                                   "easetype", iTween.EaseType.easeOutElastic,
		                                                                   "oncomplete","Merge",
		                                                                   "oncompletetarget",
		                                                                   this.gameObject));
	}
	
	/// <summary>
	/// Closes the gap. The "+" goes half a step right of the last starting cube, and augend cube i
	/// goes to the row position starting number + i. With 4 starting cubes from -5.4, the sign goes
	/// to -1.2 and two augend cubes go to -0.6 and 0.6, under buttons 5 and 6.
	/// </summary>
	void Merge()
	{
		iTween.MoveTo(m_SelectBoxSubtractionOperatorTextMesh, iTween.Hash ("x", m_InitialGoalDot.transform.position.x + (m_InitialNumbers[m_currentTest] - 0.5f) * m_targetBorderX, 
		                                                                   "time", 0.5f,
		                                                                   "delay", 0.5f,
		                                                                   "easetype", iTween.EaseType.easeOutElastic,
		                                                                   "oncomplete","EndInvoke",
		                                                                   "oncompletetarget", this.gameObject));
		
		
		for(int i = 0;i < m_AugendTargetIst.Count;i++)
		{
			iTween.MoveTo(m_AugendTargetIst[i], iTween.Hash ("x", m_InitialGoalDot.transform.position.x + (m_InitialNumbers[m_currentTest] + i) * m_targetBorderX, 
			                                                 "time", 0.5f,
			                                                 "delay", 0.5f,
			                                                 "easetype", iTween.EaseType.easeOutElastic));
		}
		
	}
	
	/// <summary>
	/// Fades the "+" out, records whether the choice equals the sum, and starts the result step.
	/// </summary>
	void EndInvoke()
	{
		iTween.ColorTo(m_SelectBoxSubtractionOperatorTextMesh, iTween.Hash("a", 0, "time", 1f));
		m_currentTestIsCorrect = (m_SumTargetIst.Count == m_buttonNumber);
		ClickAndStartAI();
	}
	
	/// <summary>
	/// Levels 0 to 2 subtraction. Shelves are detached so they stay when cubes rise, the sign and
	/// minuend text turn blue, and the minuend dots tween onto the hidden cut cubes.
	/// </summary>
	void MinuSetLineDotMove()
	{
		for(int i = 0;i<m_ShelfIst.Count;i++)
		{
			m_ShelfIst[i].transform.parent = m_SelectBoxSubtractionShelfGroup.transform;
			m_ShelfIst[i].GetComponent <SpriteRenderer>().sortingOrder = 2;
		}
		m_SelectBoxSubtractionOperatorTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32 (60,120,210,255);
		m_SelectBoxSubtractionMinuendTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32 (60,120,210,255);
		
		m_IsMinuProduceLine = true;
		
		for (int i = 0; i < m_MinuendTargetIst.Count; i++) 
		{
			iTween.MoveTo(m_MinuendDotIst[i],iTween.Hash ("Position", new Vector3(m_MinuendTargetIst[i].transform.position.x , m_MinuendTargetIst[i].transform.position.y + m_targetBorderY / 2, 0),
			                                              "time",1f,
			                                              "delay",0.5f,
			                                              "easetype",iTween.EaseType.easeOutElastic,
			                                              "oncomplete","ShowMinuendTarget",
			                                              "oncompletetarget",
			                                              this.gameObject));
		}
	}
	
	/// <summary>
	/// Shows the cut cubes, then moves the sign after 0.5 s.
	/// </summary>
	void ShowMinuendTarget()
	{
		for(int i = 0;i < m_MinuendTargetIst.Count;i++)
		{
			m_MinuendTargetIst[i].SetActive(true);
		}
		Invoke("MoveOperatorTextMesh", 0.5f);
	}
	
	/// <summary>
	/// Removes the lines and moves the "-" onto the centre of the cut cube row.
	/// </summary>
	void MoveOperatorTextMesh()
	{
		m_IsMinuProduceLine = false;
		ClearLine ();
		// The centre x is first + (count - 1) * 1.2 / 2. For 3 cut cubes centred on 3.5 (at 2.3,
		// 3.5 and 4.7) this gives 3.5.
		iTween.MoveTo(m_SelectBoxSubtractionOperatorTextMesh, iTween.Hash("Position", new Vector3(m_MinuendTargetIst[0].transform.position.x + (m_MinuendTargetIst.Count - 1) * m_targetBorderX / 2, m_MinuendTargetIst[0].transform.position.y, 0),
		                                                                  "time", 1f,
		                                                                  "delay", 0.5f,
		                                                                  "easetype", iTween.EaseType.easeOutCirc,
		                                                                  "oncomplete","ShowCutTarget",
		                                                                  "oncompletetarget",
		                                                                  this.gameObject));
	}
	
	/// <summary>
	/// Hides the sign and dims the minuend text. Each cut cube shows its CutTarget and Balloon, the
	/// result is recorded, and the cut cubes fly to the starting cubes one at a time.
	/// </summary>
	void ShowCutTarget ()
	{
		m_SelectBoxSubtractionOperatorTextMesh.SetActive(false);
		iTween.ColorTo(m_SelectBoxSubtractionMinuendTextMesh, iTween.Hash("a", 0.2f, "time", 1f));
		
		for(int i = 0;i < m_MinuendTargetIst.Count;i++)
		{
			m_MinuendTargetIst[i].transform.Find("CutTarget").gameObject.SetActive (true);
			m_MinuendTargetIst[i].transform.Find("Balloon").gameObject.SetActive (true);
		}
		m_currentTestIsCorrect = (m_SumTargetIst.Count == m_buttonNumber);
		
		MoveCutTargetList(m_MinuendTargetIst, m_InitialTargetIst, true);
	}
	
	
	/// <summary>
	/// Levels 3 and 4 subtraction, in the same order as the level 4 addition. The equation's "Text"
	/// parts stay in EquationGroup while the blue "MoveText" copies move, starting with the
	/// starting number sliding over its hidden cube row.
	/// </summary>
	void SubTextMove ()
	{
		//分离移动
		m_SelectBoxSubtractionInitialTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
		m_SelectBoxSubtractionOperatorTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
		m_SelectBoxSubtractionMinuendTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
		
		m_SelectBoxSubtractionInitialTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32 (60,120,210,255);
		m_SelectBoxSubtractionOperatorTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32 (60,120,210,255);
		m_SelectBoxSubtractionMinuendTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32 (60,120,210,255);
		
		iTween.MoveTo(m_SelectBoxSubtractionInitialTextMesh, iTween.Hash ("position", new Vector3(m_InitialGoalDot.transform.position.x + (m_InitialNumbers[m_currentTest] / 2f - 0.5f) * m_targetBorderX, 1, 0),
		                                                                  "time", 0.5f,
		                                                                  "delay", 0.5f,
		                                                                  "easetype", iTween.EaseType.easeOutElastic,
		                                                                  "oncomplete","ProduceSubtrahendTarget",
		                                                                  "oncompletetarget", this.gameObject));
		
	}
	
	/// <summary>
	/// Tweens each starting dot onto its hidden cube. Only the last one continues the chain.
	/// </summary>
	void ProduceSubtrahendTarget()
	{
		m_IsInitialProduceLine = true;
		for(int i = 0;i < m_InitialTargetIst.Count;i++)
		{
			if(i == m_InitialTargetIst.Count - 1)
			{
				iTween.MoveTo(m_InitialDotIst[i], iTween.Hash ("Position", new Vector3(m_InitialTargetIst[i].transform.position.x , m_InitialTargetIst[i].transform.position.y + m_targetBorderY / 2, 0),
				                                               "time",1f,
				                                               "delay",0.5f,
				                                               "easetype",iTween.EaseType.easeOutElastic,
				                                               "oncomplete","ShowProduceSubtrahendTarget",
				                                               "oncompletetarget",
				                                               this.gameObject));
			}
			else
			{
				
				iTween.MoveTo(m_InitialDotIst[i], iTween.Hash ("Position", new Vector3(m_InitialTargetIst[i].transform.position.x , m_InitialTargetIst[i].transform.position.y + m_targetBorderY / 2, 0),
				                                               "time",1f,
				                                               "delay",0.5f,
				                                               "easetype",iTween.EaseType.easeOutElastic));
			}
		}
		
	}
	
	/// <summary>
	/// Detaches the shelves before any cube can rise, then shows the starting cubes and continues
	/// after 0.5 s.
	/// </summary>
	void ShowProduceSubtrahendTarget ()
	{
		for(int i = 0;i<m_ShelfIst.Count;i++)
		{
			m_ShelfIst[i].transform.parent = m_SelectBoxSubtractionShelfGroup.transform;
			m_ShelfIst[i].GetComponent <SpriteRenderer>().sortingOrder = 2;
		}
		for(int i = 0;i < m_InitialTargetIst.Count;i++)
		{
			m_InitialTargetIst[i].SetActive(true);
		}
		Invoke("InvokeSubtrahendTextMove", 0.5f);
	}
	
	/// <summary>
	/// Fades the starting text and moves the minuend text above the cut cubes. AugendGoalDot is
	/// used because InitPritAndAllDot gives it the same position as MinuendGoalDot.
	/// </summary>
	void InvokeSubtrahendTextMove()
	{
		m_IsInitialProduceLine = false;
		ClearLine ();
		iTween.ColorTo(m_SelectBoxSubtractionInitialTextMesh, iTween.Hash("a", 0, "time", 1f));
		iTween.MoveTo(m_SelectBoxSubtractionMinuendTextMesh, iTween.Hash ("position", new Vector3(m_AugendGoalDot.transform.position.x, 1, 0),
		                                                                  "time", 0.5f,
		                                                                  "delay", 0.5f,
		                                                                  "easetype", iTween.EaseType.easeOutElastic,
		                                                                  "oncomplete","ProduceMinuendTarget",
		                                                                  "oncompletetarget", this.gameObject));
		
	}
	
	/// <summary>
	/// Tweens each minuend dot onto its hidden cut cube. Only the last one continues to
	/// ShowProduceMinuendTarget.
	/// </summary>
	void ProduceMinuendTarget()
	{
		m_IsMinuProduceLine = true;
		for(int i = 0;i < m_MinuendTargetIst.Count;i++)
		{
			if(i == m_MinuendTargetIst.Count - 1)
			{
				iTween.MoveTo(m_MinuendDotIst[i], iTween.Hash ("Position", new Vector3(m_MinuendTargetIst [i].transform.position.x , m_MinuendTargetIst [i].transform.position.y + m_targetBorderY / 2, 0),
				                                               "time",0.5f,
				                                               "delay",0.5f,
				                                               "easetype",iTween.EaseType.easeOutElastic,
				                                               "oncomplete","ShowProduceMinuendTarget",
				                                               "oncompletetarget",
				                                               this.gameObject));
			}
			else
			{
				iTween.MoveTo(m_MinuendDotIst[i], iTween.Hash ("Position", new Vector3(m_MinuendTargetIst [i].transform.position.x , m_MinuendTargetIst [i].transform.position.y + m_targetBorderY / 2, 0),
				                                               "time",0.5f,
				                                               "delay",0.5f,
				                                               "easetype",iTween.EaseType.easeOutElastic));
			}
		}
		
	}
	
	/// <summary>
	/// Shows the cut cubes, then moves the sign after 0.5 s.
	/// </summary>
	void ShowProduceMinuendTarget()
	{
		for(int i = 0;i < m_MinuendTargetIst.Count;i++)
		{
			m_MinuendTargetIst[i].SetActive(true);
		}
		Invoke("InvokeSubOperatorTextMove", 0.5f);
	}
	
	/// <summary>
	/// Removes the lines, fades the minuend text, and moves the "-" onto the centre of the cut cube
	/// row.
	/// </summary>
	void InvokeSubOperatorTextMove ()
	{
		m_IsMinuProduceLine = false;
		ClearLine ();
		iTween.ColorTo(m_SelectBoxSubtractionMinuendTextMesh, iTween.Hash("a", 0, "time", 1f));
		
		iTween.MoveTo(m_SelectBoxSubtractionOperatorTextMesh, iTween.Hash ("Position", new Vector3(m_MinuendTargetIst[0].transform.position.x + (m_MinuendTargetIst.Count - 1) * m_targetBorderX / 2, m_MinuendTargetIst[0].transform.position.y, 0),
		                                                                   "time", 1f,
		                                                                   "delay", 0.5f,
		                                                                   "easetype", iTween.EaseType.easeOutCirc,
		                                                                   "oncomplete","ShowCutTargetAndMerge",
		                                                                   "oncompletetarget",
		                                                                   this.gameObject));
	}
	
	/// <summary>
	/// Hides the sign, shows each cut cube's CutTarget and Balloon, records the result, and sends
	/// all cut cubes together onto the last starting cubes.
	/// </summary>
	void ShowCutTargetAndMerge()
	{
		m_SelectBoxSubtractionOperatorTextMesh.SetActive(false);
		for(int i = 0;i < m_MinuendTargetIst.Count;i++)
		{
			m_MinuendTargetIst[i].transform.Find("CutTarget").gameObject.SetActive (true);
			m_MinuendTargetIst[i].transform.Find("Balloon").gameObject.SetActive (true);
		}
		m_currentTestIsCorrect = (m_SumTargetIst.Count == m_buttonNumber);
		
		MoveCutTargetList(m_MinuendTargetIst,m_InitialTargetIst,false);
	}
	
	/// <summary>
	/// Waits 0.5 s, then moves each chosen cube over 1 s into a row from RightGoalDot, 1.2 apart
	/// and 0.67 above the dot. Cube i lands under button i + 1.
	/// </summary>
	IEnumerator MoveTargetRightList (List<GameObject> Ist,GameObject to,bool Vertical)
	{
		yield return new WaitForSeconds(0.5f);
		
		for(int i = 0;i < Ist.Count;i++)
		{
			if(Vertical)
			{
				iTween.MoveTo(Ist[i],iTween.Hash("x",to.transform.position.x,
				                                 "y",to.transform.position.y +  i * m_targetBorderY,
				                                 "time",1));
			}
			else
			{
				iTween.MoveTo(Ist[i],iTween.Hash("x",to.transform.position.x +  i * m_targetBorderX,
				                                 "y",to.transform.position.y + 0.67f,
				                                 "time",1));
			}
		}
	}
	
	/// <summary>
	/// Waits 1 s, then moves each cube over 1 s into a row from the target dot with no vertical
	/// offset. InvokeFinish uses it to park leftover cubes at ErrorGoalDot.
	/// </summary>
	IEnumerator MoveTargetList (List<GameObject> Ist, GameObject to,bool Vertical)
	{
		yield return new WaitForSeconds(1);
		for(int i = 0;i < Ist.Count;i++)
		{
			if(Vertical)
			{
				iTween.MoveTo(Ist[i],iTween.Hash("x",to.transform.position.x,
				                                 "y",to.transform.position.y +  i * m_targetBorderY,
				                                 "time",1));
			}
			else
			{
				iTween.MoveTo(Ist[i],iTween.Hash("x",to.transform.position.x +  i * m_targetBorderX,
				                                 "y",to.transform.position.y,
				                                 "time",1));
			}
		}
	}
	/// <summary>
	/// Flies each cut cube onto a starting cube; the loop runs over m_MinuendTargetIst. With
	/// IsDelay set, cut cube i goes to the i-th cube from the end, after i + 1 seconds plus any
	/// delay left from earlier. Without it, all go after 1 s, in row order, onto the last M cubes.
	/// Each landing calls a rise callback with i.
	/// </summary>
	void MoveCutTargetList (List<GameObject> Ist , List<GameObject> targetIst,bool IsDelay)
	{
		for(int i = 0;i<m_MinuendTargetIst.Count;i++)
		{
			if(IsDelay)
			{
				m_delayCutMoveTime++;
				// For example, 7 starting cubes and 3 cut cubes map cut 0, 1 and 2 to starting
				// cubes 6, 5 and 4, which take off at 1, 2 and 3 s.
				iTween.MoveTo(Ist[i],iTween.Hash("position", targetIst[targetIst.Count - 1 - i].transform.position,
				                                 "time",0.5f,
				                                 "delay",m_delayCutMoveTime,
				                                 "easetype",iTween.EaseType.easeOutElastic,
				                                 "oncomplete","DelayCutTargetRise",
				                                 "oncompleteparams",i,
				                                 "oncompletetarget",
				                                 this.gameObject));
			}
			else
			{
				m_delayCutMoveTime = 1;
				// With 7 starting cubes and 3 cut cubes, cut i lands on starting cube 7 - 3 + i,
				// so cut 0, 1 and 2 land on cubes 4, 5 and 6, keeping left-to-right order.
				iTween.MoveTo(Ist[i],iTween.Hash("position",targetIst[m_InitialTargetIst.Count - m_MinuendTargetIst.Count + i].transform.position,
				                                 "time",0.5f,
				                                 "delay",m_delayCutMoveTime,
				                                 "easetype",iTween.EaseType.easeOutElastic,
				                                 "oncomplete","CutTargetRise",
				                                 "oncompleteparams",i,
				                                 "oncompletetarget",
				                                 this.gameObject));
			}
		}
	}
	/// <summary>
	/// Shows the balloon and lifts the cut cube together with the starting cube under it to y 6.5.
	/// Only the last cut cube's rise calls ClickAndStartAI, so the result step waits for every
	/// cube.
	/// </summary>
	void CutTargetRise(int ObjNumber)
	{
		
		m_MinuendTargetIst[ObjNumber].transform.Find("Balloon").gameObject.SetActive (true);
		if(ObjNumber == m_MinuendTargetIst.Count - 1)
		{
			iTween.MoveTo(m_InitialTargetIst[m_InitialTargetIst.Count - m_MinuendTargetIst.Count + ObjNumber],iTween.Hash("y",6.5f,
			                                                                                                              "time",0.8f,
			                                                                                                              "delay",0.2f,
			                                                                                                              "easetype",iTween.EaseType.easeOutElastic));
			iTween.MoveTo(m_MinuendTargetIst[ObjNumber],iTween.Hash("y",6.5f,
			                                                        "time",0.8f,
			                                                        "delay",0.2f,
			                                                        "easetype",iTween.EaseType.easeOutElastic,
			                                                        "oncomplete","ClickAndStartAI",
			                                                        "oncompletetarget",
			                                                        this.gameObject));
		}
		else
		{
			iTween.MoveTo(m_InitialTargetIst[m_InitialTargetIst.Count - m_MinuendTargetIst.Count + ObjNumber],iTween.Hash("y",6.5f,
			                                                                                                              "time",0.8f,
			                                                                                                              "delay",0.2f,
			                                                                                                              "easetype",iTween.EaseType.easeOutElastic));
			iTween.MoveTo(m_MinuendTargetIst[ObjNumber],iTween.Hash("y",6.5f,
			                                                        "time",0.8f,
			                                                        "delay",0.2f,
			                                                        "easetype",iTween.EaseType.easeOutElastic));
		}
	}
	
	/// <summary>
	/// Same rise for the staggered mapping. The starting cube's "Target" sprite is raised to
	/// sorting order 10 first, and the last rise starts the result step.
	/// </summary>
	void DelayCutTargetRise(int ObjNumber)
	{
		m_MinuendTargetIst[ObjNumber].transform.Find("Balloon").gameObject.SetActive (true);
		
		m_InitialTargetIst[m_InitialTargetIst.Count - 1 - ObjNumber].transform.Find ("Target").GetComponent<SpriteRenderer>().sortingOrder = 10;
		
		if(ObjNumber == m_MinuendTargetIst.Count - 1)
		{
			iTween.MoveTo(m_InitialTargetIst[m_InitialTargetIst.Count - 1 - ObjNumber],iTween.Hash("y",6.5f,
			                                                                                       "time",0.8f,
			                                                                                       "delay",0.2f,
			                                                                                       "easetype",iTween.EaseType.easeOutElastic));
			iTween.MoveTo(m_MinuendTargetIst[ObjNumber],iTween.Hash("y",6.5f,
			                                                        "time",0.8f,
			                                                        "delay",0.2f,
			                                                        "easetype",iTween.EaseType.easeOutElastic,
			                                                        "oncomplete","ClickAndStartAI",
			                                                        "oncompletetarget",
			                                                        this.gameObject));
		}
		else
		{
			iTween.MoveTo(m_InitialTargetIst[m_InitialTargetIst.Count - 1 - ObjNumber],iTween.Hash("y",6.5f,
			                                                                                       "time",0.8f,
			                                                                                       "delay",0.2f,
			                                                                                       "easetype",iTween.EaseType.easeOutElastic));
			iTween.MoveTo(m_MinuendTargetIst[ObjNumber],iTween.Hash("y",6.5f,
			                                                        "time",0.8f,
			                                                        "delay",0.2f,
			                                                        "easetype",iTween.EaseType.easeOutElastic));
		}
	}
	
	/// <summary>
	/// Result step. Shelves are reparented again, so they stay behind whichever path got here. A
	/// choice of 0 is treated as an error, and an empty answer skips straight to Finish. Otherwise
	/// the chosen cubes move onto the conveyor and JudgeResult runs after 2 s.
	/// </summary>
	void ClickAndStartAI()
	{
		for(int i = 0;i < m_ShelfIst.Count;i++)
		{
			m_ShelfIst[i].transform.parent = m_SelectBoxSubtractionShelfGroup.transform;
			m_ShelfIst[i].GetComponent <SpriteRenderer>().sortingOrder = 2;
		}
		if(m_buttonNumber == 0)
		{
			m_IsError = true;
			Invoke("InvokeFinish", 0.5f);
		}
		else
		if(m_SumTargetIst.Count == 0)
		{
			Invoke("Finish",0.5f);
		}
		else
		{
			StartCoroutine (MoveTargetRightList(m_SelectRightIst,m_RightGoalDot,false));
			Invoke ("JudgeResult", 2f);
		}
	}
	/// <summary>
	/// Compares the choice with the answer. Too few marks an error and still runs the machine. An
	/// exact match runs the machine. Too many skips the machine and goes straight to the end.
	/// </summary>
	void JudgeResult()
	{
		if(m_buttonNumber < m_SumTargetIst.Count)
		{
			m_IsError = true;
			Invoke ("MoveMachine",0.5f);
		}
		else
		if(m_buttonNumber == m_SumTargetIst.Count)
		{
			Invoke ("MoveMachine",0.5f);
		}
		else
		if(m_buttonNumber > m_SumTargetIst.Count)
		{
			InvokeFinish();
		}
	}
	/// <summary>
	/// Moves the conveyor, the chosen cubes and the whole button group 15 units right at speed 4.
	/// The button group's tween calls InvokeFinish.
	/// </summary>
	void MoveMachine()
	{
		
		iTween.MoveBy(m_SelectBoxSubtractionMachine_Conveyor,iTween.Hash("x",15,"speed",4,"easetype",iTween.EaseType.easeOutElastic));
		for(int i = 0;i<m_SelectRightIst.Count;i++)
		{
			iTween.MoveBy(m_SelectRightIst[i],iTween.Hash("x",15,"speed",4,"easetype",iTween.EaseType.easeOutElastic));
		}
		iTween.MoveBy(m_SelectBoxSubtractionSelectTargetGroup,iTween.Hash("x",15,
		                                                                  "speed",4,
		                                                                  "easetype",iTween.EaseType.easeOutElastic,
		                                                                  "oncomplete","InvokeFinish",
		                                                                  "oncompletetarget",
		                                                                  this.gameObject));
	}
	
	/// <summary>
	/// With an error, the leftover cubes are parked at ErrorGoalDot and Finish waits 2 s; otherwise
	/// it waits 0.5 s.
	/// </summary>
	void InvokeFinish()
	{
		if (m_IsError) 
		{
			StartCoroutine(MoveTargetList(m_ErrorSelectRightIst,m_ErrorGoalDot,false));
			Invoke("Finish",2f);
		}else
			Invoke("Finish",0.5f);
	}
	/// <summary>
	/// Shows the player and scores the test from m_currentTestIsCorrect. A failure also shows the
	/// middle beacon where FailedEffect places it.
	/// </summary>
	void Finish()
	{
		p_player.SetActive(true);
		
		if(m_currentTestIsCorrect)
		{
			m_currentTest ++;
			
			// Progress is passed tests over seven; after the third pass it is 3 / 7, about 0.43.
			float percentComplete = (float)m_currentTest / (float) m_maxTest;
			
			UpdatePlayerOnSuccess();
			
			UpdateStatusBarOnSuccess(percentComplete);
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
	/// With an error, the beacon marks the leftover cubes at ErrorGoalDot; otherwise it sits one
	/// unit right of the cancel button's position.
	/// </summary>
	void FailedEffect()
	{
		if (m_IsError) 
		{
			p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
		} 
		else 
		{
			p_beaconMiddle.transform.position = m_SelectTargetGoalDot.transform.position + new Vector3 (1, 0, 0);
		}
	}
	
	/// <summary>
	/// Destroys every per-test parent, text mesh, the panel and the machine, together with their
	/// children. It then empties all tracking lists and removes any lines, so the next
	/// BuildSectionUI starts from nothing. FunctionGot and the illumination are kept.
	/// </summary>
	void ClearALLTarget()
	{
		
		if(m_EquationGroup != null)
		{
			Destroy (m_EquationGroup);
		}
		if(m_SelectBoxSubtractionCubeTargetGroup != null)
		{
			Destroy (m_SelectBoxSubtractionCubeTargetGroup);
		}
		if(m_SelectBoxSubtractionCutTargetGroup != null)
		{
			Destroy (m_SelectBoxSubtractionCutTargetGroup);
		}
		if(m_SelectBoxSubtractionSelectTargetGroup != null)
		{
			Destroy (m_SelectBoxSubtractionSelectTargetGroup);
		}
		if(m_SelectBoxSubtractionNumberPanel != null)
		{
			Destroy (m_SelectBoxSubtractionNumberPanel);
		}
		if(m_SelectBoxSubtractionInitialTextMesh != null)
		{
			Destroy (m_SelectBoxSubtractionInitialTextMesh);
		}
		if(m_SelectBoxSubtractionOperatorTextMesh != null)
		{
			Destroy (m_SelectBoxSubtractionOperatorTextMesh);
		}
		if(m_SelectBoxSubtractionMinuendTextMesh != null)
		{
			Destroy (m_SelectBoxSubtractionMinuendTextMesh);
		}
		if(m_SelectBoxSubtractionAugendTextMesh != null)
		{
			Destroy (m_SelectBoxSubtractionAugendTextMesh);
		}
		if(m_SelectBoxSubtractionMachine != null)
		{
			Destroy (m_SelectBoxSubtractionMachine);
		}
		if(m_SelectBoxSubtractionShelfGroup != null)
		{
			Destroy (m_SelectBoxSubtractionShelfGroup);
		}
		
		m_SelectTargetIst.Clear ();
		m_InitialTargetIst.Clear();
		m_MinuendTargetIst.Clear();
		m_AugendTargetIst.Clear();
		m_SumTargetIst.Clear();
		m_SelectRightIst.Clear();
		m_ErrorSelectRightIst.Clear();
		m_InitialDotIst.Clear();
		m_MinuendDotIst.Clear();
		m_AugendDotIst.Clear();
		m_ShelfIst.Clear();
		ClearLine ();
	}
	
	/// <summary>
	/// Resets every per-test flag and the cut delay before rebuilding. Stale flags would otherwise
	/// keep Update drawing lines, or block input, in the new scene.
	/// </summary>
	protected override void NewTest()
	{
		ClearALLTarget ();
		m_delayCutMoveTime = 0;
		m_IsRefurbish = false;
		m_duringAnimation = false;
		m_IsInitialProduceLine = false;
		m_IsMinuProduceLine = false;
		m_IsAugProduceLine = false;
		m_IsError = false;
		
		//创建新的Section
		BuildSectionUI();
	}
}
