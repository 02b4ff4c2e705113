/*
 * Runs a seven-question drag-and-drop exercise. Each question shows a three-slot equation with one
 * slot already filled and three labelled buttons standing on platforms; the player drags labels
 * into the two empty slots. Start loads the prefabs, builds the fixed scenery and generates every
 * question's layout type, pre-filled slot and button order up front; BuildSectionUI then
 * instantiates the current question. MouseActions, or iOSMouseActions on tablets, sets the drag
 * flags that Update reads to move the held button, and on release an iTween move ends in a
 * callback that either fills the slot or sends the button home. After two fills JudgeResult checks
 * the slots, and Finish reports success or failure; NewTest destroys the question objects and
 * rebuilds them from the same shared lists and flags.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Relies on the SectionManager base for the asset bundle, status bar, player, beacon, redo and
/// confirm buttons (the p_ members) and for the LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest hooks overridden here.
/// </summary>
public class ThePlottingScaleThreeRelationshipsManager : SectionManager
{
	//定义不同区的场景对象
	private GameObject m_FunctionGotPrefab;
	private GameObject m_GroundPrefab;
	private GameObject m_PlatformPrefab;
	private GameObject m_SelectButtonPrefab;
	private GameObject m_FillTargetPrefab;
	private GameObject m_PanelPrefab;
	private GameObject m_EquationTargetPrefab;
	
	/// <summary>
	/// For the looped kinds (platform, select button, enter copy, fill target) the single field
	/// keeps only the last instance created; the matching lists hold all of them.
	/// </summary>
	private GameObject m_FunctionGot;
	private GameObject m_Ground;
	private GameObject m_Platform;
	private GameObject m_SelectButton;
	private GameObject m_SelectButtonEnter;
	private GameObject m_FillTarget;
	private GameObject m_Panel;
	private GameObject m_EquationTarget;
	private GameObject m_EquationTargetSign;
	private GameObject m_EquationTargetEqual;
	private GameObject m_EquationTargetUnEqual;
	
	
	/// <summary>
	/// Parents created with an identity transform at the origin, so a child's localPosition equals
	/// its world position; the layout code relies on this when it reads position and writes
	/// localPosition.
	/// </summary>
	private GameObject m_SelectButtonGroup;
	private GameObject m_FillTargetGroup;
	private GameObject m_PlatformGroup;
	
	/// <summary>
	/// Anchor points found once under m_FunctionGot on the first question, then moved again on
	/// every build.
	/// </summary>
	private GameObject m_PanelGoalDot;
	private GameObject m_PlatformGoalDot;
	private GameObject m_SelectButtonGoalDot;
	
	private GameObject m_FristFillGoalDot;
    private GameObject m_SecondFillGoalDot;
    private GameObject m_ThirdlyFillGoalDot;
	private GameObject m_SignGoalDot;
	private GameObject m_EqualGoalDot;
	
	/// <summary>
	/// Children of the equation-target prefab, indexed by level type (0 or 1) to choose which
	/// equation layout is instantiated.
	/// </summary>
	private List<GameObject> m_EquationTargetIst = new List<GameObject>();
	
	/// <summary>
	/// The three term labels; index i is the label that belongs in fill slot i, and JudgeResult
	/// compares the slots against this order.
	/// </summary>
	private List<string> m_EquationTextIst = new List<string>();

    /// <summary>
    /// Parallel lists: entry i of each list is the button named i.ToString() and its highlight copy
    /// at the same spot, which is its return position.
    /// </summary>
    private List<GameObject> m_SelectButtonIst = new List<GameObject>();
    private List<GameObject> m_SelectButtonEnterIst = new List<GameObject>();

    private List<GameObject> m_FillTargetIst = new List<GameObject>();
    private List<GameObject> m_PlatformIst = new List<GameObject>();
	
	/// <summary>
	/// The most recent event sender other than the iOS confirm button; all branches of the event
	/// handlers act on it.
	/// </summary>
	private GameObject m_buttonName;
	/// <summary>
	/// Fill slot under the pointer while dragging, or null when the pointer is over no slot.
	/// </summary>
	private GameObject m_CurrentFillButton;
	private GameObject m_CurrentSelectButton;
	
	/// <summary>
	/// m_InitialTargetPos is where a dropped button returns; m_CurrentTargetPos is where it flies
	/// on release, switched by enter and exit on fill slots.
	/// </summary>
	private Vector3 m_InitialTargetPos;
	private Vector3 m_CurrentTargetPos;
	
	/// <summary>
	/// Set on press and cleared on release, only on the tablet path, so a release counts only after
	/// a press on a select button.
	/// </summary>
	private GameObject m_IsClickButton;
	
	private int m_currentLevel;
	
	private int m_currentTest;

	private int m_maxResult = 10;
	/// <summary>
	/// Number of questions; sizes the per-question arrays and is the denominator of the progress
	/// fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;
	
	private int m_CurrentTextSize = 50;
	
	/// <summary>
	/// Number of platforms and buttons per question; InitSelectButton reads
	/// m_ButtonIndexIsts[test][i] for each i, so it must not exceed the three entries of the term
	/// list.
	/// </summary>
	private int m_SelectTargetNumberMax = 3;
	
	/// <summary>
	/// Normal tint for the equation signs; the error tint is applied to the unequal sign when the
	/// answer is wrong.
	/// </summary>
	private Color32 m_InitialColor = new Color32(51,51,51,255);
	private Color32 m_ErrorColor = new Color32(255, 81, 81,255);
	
	/// <summary>
	/// Outcome of the last judged question, read by Finish to choose the success or failure path.
	/// </summary>
	private bool m_currentTestIsCorrect;

	//动画的时候禁止点击
	private bool m_duringAnimation;
	
	/// <summary>
	/// True from pressing a select button until release; gates hover effects on buttons and drop
	/// detection on fill slots.
	/// </summary>
	private bool m_CurrentDragState;
	
	/// <summary>
	/// True while the pointer is over an empty fill slot during a drag, which decides whether
	/// release fills the slot or returns the button.
	/// </summary>
	private bool m_IsEndDrag;
	
	/// <summary>
	/// Per-question data generated once in InitGameVariables and indexed by m_currentTest: layout
	/// type, the slot shown pre-filled, and a permutation of term indices for the three buttons.
	/// </summary>
	private int[] m_LevelTypes;
	
	private int[] m_RightIndexs;
	
	private List<int>[] m_ButtonIndexIsts;
	
	private int m_TempRightIndex;
	
	/// <summary>
	/// Count of labels dropped into slots in this question; two drops fill the two empty slots and
	/// trigger judging.
	/// </summary>
	private int m_CurrentRightTimes;
	
	//--------Drag - ----- variable ------
	private Vector3 m_DragTargetPos;
	private Vector3 m_DragMouseScreenSpace;
	private Vector3 m_DragTargetScreenSpace;

	//Control the variabl drag in the Y axis or follow the mouse
	private bool m_IsDragMoveY;
	private bool m_IsDragFollow;
	/// <summary>
	/// Read by Update each frame to keep DragTarget following the pointer; set on press, cleared on
	/// release.
	/// </summary>
	private bool m_IsDrag;
	private float m_DragMin;
	private float m_DragMax;

	private float m_DragOffsetPos;

	private float m_targetBorderX;
    private float m_targetBorderY;

	/// <summary>
	/// Layout modes for the ArrangeTarget and CentreArrangeTarget helpers; each helper handles only
	/// its own subset and ignores the rest.
	/// </summary>
	enum ArrangeType
	{
		OneRowRandomNumHorizontal,
		OneRowRandomNumVertical,
		CentreArrangeHorizontal,
		CentreArrangeVertical,
		MoreRowFixedNumHorizontal,
		MoreRowFixedNumVertical,
	}

	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;
	
	/// <summary>
	/// Order matters: InitBackGround fills the term list before InitGameVariables reads its Count,
	/// and it creates the ground that BuildSectionUI measures against.
	/// </summary>
	void Start() 
	{ 
		//Loads the states bar and Beacon and the end of the module
		BuildCommonUI();
		
		//Set the default state of the test to 0
		m_currentTest = 0;
		
		//Loads the Assetbundle asset bundles
		LoadAssetBundle();
		
		//Initialize the fonts of the prefabs
		InitAllfont();
		
		InitBackGround();
		
		//Initialize the Game variable
		InitGameVariables();
		
		BuildSectionUI();
	} 
	
	/// <summary>
	/// Prefabs are looked up by name in the base class's bundle; a missing name leaves the field
	/// null and fails later when it is instantiated or searched.
	/// </summary>
	protected override void LoadAssetBundle() 
	{ 
		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ProportionMoreOrLessManagerFunctionGot");
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("ProportionMoreOrLessManagerGround");
        m_PlatformPrefab = p_assetBundle.LoadAsset<GameObject>("ProportionMoreOrLessManagerPlatform");
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ProportionMoreOrLessManagerSelectButton");
        m_FillTargetPrefab = p_assetBundle.LoadAsset<GameObject>("ProportionMoreOrLessManagerFillButton");
        m_PanelPrefab = p_assetBundle.LoadAsset<GameObject>("ProportionMoreOrLessManagerPanel");
		m_EquationTargetPrefab = p_assetBundle.LoadAsset<GameObject>("ProportionMoreOrLessManagerEquationTarget");
		
		// Only the sprite and the optional Top child of this prefab are used, by ChangeBackGround;
		// the prefab itself is never instantiated.
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_060503");
	}
	
	//Initialize the font of the object
	private void InitAllfont()
	{
		// Changes the prefabs themselves, so every later instance inherits the font; a TextMesh's
		// renderer has to use the font's own material or the glyphs draw incorrectly.
		m_SelectButtonPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectButtonPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		
		m_FillTargetPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_FillTargetPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	//这是利用背景图的数据来计算外层游戏对象 Background 的位置，
	//实现背景的效果．
	private void ChangeBackGround(GameObject BG)
	{		
		// 6 is the y of the top edge used for the top overlay here and for the status bar in
		// InitBackGround; -6 is used as the bottom edge for the ground.
		float TargetBorderY = 6f;
		      
        // Reuses a scene object named Background instead of instantiating the prefab, copying only
        // its sprite onto it.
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
            // Places the overlay so its top edge lies at y 6 in the background's local space; with
            // a half-height of 1 the local y is 5. Sorting order 90 keeps it above most scene
            // sprites.
            m_BackGroundTop.transform.localPosition = new Vector3(0, TargetBorderY - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else 
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
	}
	
	
	private void InitBackGround()
	{		
		float TargetBorderY = 6f;
		
		// The status bar below is placed the same way as the top overlay, with its top edge at y
		// 6.
		ChangeBackGround(m_BackGroundPrefab);
		
		//Status column
		p_statusBar.transform.position = new Vector3(0f, TargetBorderY - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);
		
		//Loads all the Text picture 
		foreach(Transform child in m_EquationTargetPrefab.transform)
		{
			// Each child of the equation prefab becomes one selectable equation layout; the child
			// index is the level type.
			m_EquationTargetIst.Add(child.gameObject);
		}
		
		//Instantiate a ground
		m_Ground = Instantiate(m_GroundPrefab);
        // The ground's bottom edge is placed at y -6, the bottom border; everything standing on
        // the floor is measured from this object.
        m_Ground.name = "Gound";
        m_Ground.transform.localScale = Vector3.one;
		m_Ground.transform.position = new Vector3(0, -TargetBorderY + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
		
		//Instantiation reward
		m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
		// Placed at the origin because its child anchors are moved to absolute positions later in
		// InitPritAndAllDot.
		m_FunctionGot.transform.position = Vector3.zero;
		
		AddEquationText(); 
	}
	
	//Add the Text of the three terms of the formula
	private void AddEquationText()
	{
		// The slot order: index 0 is the first slot, 1 the second, 2 the third. JudgeResult
		// requires index 0 in slot 0.
		m_EquationTextIst.Add("图上距离");
		m_EquationTextIst.Add("实际距离");
		m_EquationTextIst.Add("比例尺");
	}
	
	//Initializes the property levels and link application levels etc
	private void InitAllVariables()
	{
		// One entry per question, so every question is decided before the first is shown and a
		// redo replays the same question.
		m_LevelTypes = new int[m_maxTest];
		m_RightIndexs = new int[m_maxTest];
		m_ButtonIndexIsts = new List<int>[m_maxTest];
	}
	
	//Initialize the variable
	protected override void InitGameVariables()
	{
		//Get the current game difficulty level 
		m_currentLevel = GameController.Instance.currentLevel;
		
		//Initialize the state of all types
		InitAllVariables();
		
		
		// Level 0 gives layout 0 for all questions and level 1 gives layout 1; any other level
		// leaves the default 0.
		for(int i = 0; i < m_maxTest; i++)
		{
			//The current game difficulty level of the Settings to generate the level 
			if(m_currentLevel == 0)
			{
				m_LevelTypes[i] = 0;
			}
			else if(m_currentLevel == 1)
			{
				m_LevelTypes[i] = 1;
			}
			
			//Gets the subscript of the correct answer
			m_RightIndexs[i] = Random.Range(0 , m_EquationTextIst.Count);
			
			//Get the index of the options
			m_ButtonIndexIsts[i] = new List<int>();
			
			// Builds a random permutation of 0..2 by drawing indices and keeping only unseen ones
			// until all three are present; for example draws 2, 2, 0, 1 give the list [2, 0, 1].
			while(m_ButtonIndexIsts[i].Count < m_EquationTextIst.Count)
			{
				int ButtonIndexValue = Random.Range(0 , m_EquationTextIst.Count);
				
				if(m_ButtonIndexIsts[i].Count == 0)
				{
					m_ButtonIndexIsts[i].Add(ButtonIndexValue);
				}
				else
				{
					bool IsSmae = false;
					for(int j = 0; j < m_ButtonIndexIsts[i].Count; j++)
					{
						if(ButtonIndexValue == m_ButtonIndexIsts[i][j])
						{
							IsSmae = true;
						}
					}
					
					if(IsSmae == false)
					{
						m_ButtonIndexIsts[i].Add(ButtonIndexValue);
					}
				}			
			}
		}
		
	}
	
	/// <summary>
	/// Anchors are found on the first question only and cached; later builds reuse the cached
	/// references and just move them.
	/// </summary>
	private void InitPritAndAllDot()
	{
		if(m_currentTest == 0)
		{
			m_PanelGoalDot = m_FunctionGot.transform.Find("PanelGoalDot").gameObject;
	        m_PlatformGoalDot = m_FunctionGot.transform.Find("PlatformGoalDot").gameObject;
	        m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
			
			m_FristFillGoalDot = m_FunctionGot.transform.Find("FristFillGoalDot").gameObject;
            m_SecondFillGoalDot = m_FunctionGot.transform.Find("SecondFillGoalDot").gameObject;
            m_ThirdlyFillGoalDot = m_FunctionGot.transform.Find("ThirdlyFillGoalDot").gameObject;
			m_SignGoalDot = m_FunctionGot.transform.Find("SignGoalDot").gameObject;
			m_EqualGoalDot = m_FunctionGot.transform.Find("EqualGoalDot").gameObject;
		}
		
		// Panel centre; the slot and sign anchors below are offsets from it.
		m_PanelGoalDot.transform.position = new Vector3(0, 1f, 0);
		
        // Puts the platform centre half a platform above the ground's top edge, less 0.1 so it
        // sinks slightly into the ground; with the ground top at -4 and a half-height of 0.5 the
        // centre is -3.6.
        m_PlatformGoalDot.transform.position = new Vector3(0, m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + m_PlatformPrefab.GetComponent<SpriteRenderer>().bounds.extents.y - 0.1f, 0f);
		
		// Stacks the button so the bottom of its Idle sprite meets the platform top; continuing
		// the example with an Idle half-height of 0.7, the button centre is -3.6 + 0.5 + 0.7 =
		// -2.4.
		m_SelectButtonGoalDot.transform.position = new Vector3(0, m_PlatformGoalDot.transform.position.y + m_PlatformPrefab.GetComponent<SpriteRenderer>().bounds.extents.y + m_SelectButtonPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y, 0f);

		//Initialize the coordinates in the formula, will vary during different types	
		if(m_LevelTypes[m_currentTest] == 0)
		{
			// Layout 0: slots one and two sit 0.6 above and below the sign anchor at x -1.5, and
			// slot three sits to the right of the equal anchor.
			m_FristFillGoalDot.transform.position = new Vector3(m_PanelGoalDot.transform.position.x - 1.5f, m_PanelGoalDot.transform.position.y + 0.6f, 0);
	        m_SecondFillGoalDot.transform.position = new Vector3(m_PanelGoalDot.transform.position.x - 1.5f, m_PanelGoalDot.transform.position.y - 0.6f, 0);
	        m_ThirdlyFillGoalDot.transform.position = new Vector3(m_PanelGoalDot.transform.position.x + 2f, m_PanelGoalDot.transform.position.y, 0);
	        m_SignGoalDot.transform.position = new Vector3(m_PanelGoalDot.transform.position.x - 1.5f, m_PanelGoalDot.transform.position.y, 0);
	        m_EqualGoalDot.transform.position = new Vector3(m_PanelGoalDot.transform.position.x + 0.5f, m_PanelGoalDot.transform.position.y, 0);
		}
		else if(m_LevelTypes[m_currentTest] == 1)
		{
			// Layout 1: all three slots in a row at x -3, 0 and +3, with the sign and equal
			// anchors halfway between them.
			m_FristFillGoalDot.transform.position = new Vector3(m_PanelGoalDot.transform.position.x - 3f, m_PanelGoalDot.transform.position.y, 0);
	        m_SecondFillGoalDot.transform.position = new Vector3(m_PanelGoalDot.transform.position.x, m_PanelGoalDot.transform.position.y, 0);
	        m_ThirdlyFillGoalDot.transform.position = new Vector3(m_PanelGoalDot.transform.position.x + 3f, m_PanelGoalDot.transform.position.y, 0);
	        m_SignGoalDot.transform.position = new Vector3(m_PanelGoalDot.transform.position.x - 1.5f, m_PanelGoalDot.transform.position.y, 0);
	        m_EqualGoalDot.transform.position = new Vector3(m_PanelGoalDot.transform.position.x + 1.5f, m_PanelGoalDot.transform.position.y, 0);
		}
		
		
	}
	
	//Initialize the UI  and instantiate the need to prefabricate ( including Loading Prefab properties are set (without the animation of the initial position) 
	protected override void BuildSectionUI()
	{
		// Order matters: the anchors must be placed before the panel, platforms, buttons, equation
		// and slots copy their positions, and the groups must exist before children are parented
		// to them.
		InitPlayer(); 

		//Initialize the target 
		InitPritAndAllDot();

		//Initialization of Group
		InitGroup();

		InitPanel();
		
		InitPlatform();
		
		InitSelectButton();

		InitSelectButtonEnter();
		
		InitEquationTarget();

		InitFillAllTarget();
	}
	
	/// <summary>
	/// Drag movement runs per frame rather than per event, so the held button keeps following the
	/// pointer between mouse events; it pauses while the base class reports blocked.
	/// </summary>
	void Update() 
	{ 
		if(!p_blocked)
    {
      if (m_IsDrag)
      {
        DragTarget(m_CurrentSelectButton);
      }
    }		
	}
	
	//Build game elements - person 
	private void InitPlayer()
	{
		// Physics and scale set up for the player, which stays hidden until Finish shows it.
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;

		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);

		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

		p_player.gameObject.SetActive(false);

        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        // Starts at x -8 with its bottom half-height above the ground's centre height.
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
	}
	
	//InitializationGroup
	private void InitGroup()
	{
		// New groups are created for every question because ClearALLTarget destroys them along
		// with their children.
		m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        m_SelectButtonGroup.transform.position = Vector3.zero;

        m_PlatformGroup = new GameObject("PlatformGroup");
        m_PlatformGroup.transform.position = Vector3.zero;

        m_FillTargetGroup = new GameObject("FillTargetGroup");
        m_FillTargetGroup.transform.position = Vector3.zero;
	}
	
	//Initialization of the Panel
	private void InitPanel()
	{
		m_Panel = Instantiate(m_PanelPrefab);
		m_Panel.name = "Panel";
		// The panel centre is the panel anchor, at (0, 1).
		m_Panel.transform.position = m_PanelGoalDot.transform.position;
	}
	
	//Initialization of different types of EquationTarget
	private void InitEquationTarget()
	{
		// Chooses the equation layout child by this question's level type; with the instance at
		// the origin the anchors' world positions are assigned directly as local positions below.
		m_EquationTarget = Instantiate(m_EquationTargetIst[m_LevelTypes[m_currentTest]]);
		m_EquationTarget.name = "EquationTarget";
		
		m_EquationTarget.transform.position = Vector3.zero;
		
		m_EquationTargetSign = m_EquationTarget.transform.Find("Sign").gameObject;
		m_EquationTargetEqual = m_EquationTarget.transform.Find("Equal").gameObject;
		m_EquationTargetUnEqual = m_EquationTarget.transform.Find("UnEqual").gameObject;
		
		m_EquationTargetSign.transform.localPosition = m_SignGoalDot.transform.position;
		m_EquationTargetEqual.transform.localPosition = m_EqualGoalDot.transform.position;
		// The unequal sign starts hidden at the same spot as the equal sign; ErrorResult swaps
		// them and drops it to the ground.
		m_EquationTargetUnEqual.transform.localPosition = m_EqualGoalDot.transform.position;
		
		m_EquationTargetSign.GetComponent<SpriteRenderer>().color = m_InitialColor;
		m_EquationTargetEqual.GetComponent<SpriteRenderer>().color = m_InitialColor;
		
		m_EquationTargetSign.SetActive(true);
		m_EquationTargetEqual.SetActive(true);
		
		m_EquationTargetUnEqual.SetActive(false);
	}
	
	//InitializationPlatform
	private void InitPlatform()
	{
		// All platforms start on the same anchor and are then spread out by the centring layout.
		for(int i = 0 ; i < m_SelectTargetNumberMax ; i++)
		{
			m_Platform = Instantiate(m_PlatformPrefab);
	      	m_Platform.name = "Platform";
			
			m_Platform.transform.parent = m_PlatformGroup.transform;
			m_Platform.transform.localPosition = m_PlatformGoalDot.transform.position;
			
			m_PlatformIst.Add(m_Platform);
		}
		
		// With three platforms and spacing 4 the x positions become -4, 0 and +4; the middle one
		// stays put.
		CentreArrangeTarget(m_PlatformIst , 4f , false , ArrangeType.CentreArrangeHorizontal);
	}
	
	//Initialize the Text above the select button
	private void InitSelectButton()
	{
		for(int i = 0 ; i < m_SelectTargetNumberMax ; i++)
		{
			m_SelectButton = Instantiate(m_SelectButtonPrefab);
	        // The index name is later parsed with int.Parse to find this button's highlight copy
	        // and home position.
	        m_SelectButton.name = i.ToString();
			
			m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
			m_SelectButton.transform.localPosition = m_SelectButtonGoalDot.transform.position;

      //Add events
      m_SelectButton.AddComponent<OnMouseAction>();
			
			//The initial bottom Text
			m_SelectButton.transform.Find("Text").GetComponent<TextMesh>().text = m_EquationTextIst[m_ButtonIndexIsts[m_currentTest][i]];
			
			// Label comes from this question's permutation, so button i shows the term whose index
			// is m_ButtonIndexIsts[test][i].
			m_SelectButtonIst.Add(m_SelectButton);
		}

		CentreArrangeTarget(m_SelectButtonIst, 4f , false , ArrangeType.CentreArrangeHorizontal);
	}

	//Initializes the Text above the select button , which you can click hit effect (no event) 
	private void InitSelectButtonEnter()
	{
		// A second copy of each button, showing only its Enter sprite with no collider, left
		// behind at the home position while the real button is dragged.
		for(int i = 0 ; i < m_SelectTargetNumberMax ; i++)
		{
			m_SelectButtonEnter = Instantiate(m_SelectButtonPrefab);
	        m_SelectButtonEnter.name = i.ToString();
			
			m_SelectButtonEnter.transform.parent = m_SelectButtonGroup.transform;
			m_SelectButtonEnter.transform.localPosition = m_SelectButtonGoalDot.transform.position;
			
			m_SelectButtonEnter.transform.Find("Enter").gameObject.SetActive(true);
			m_SelectButtonEnter.transform.Find("Idle").gameObject.SetActive(false);
			m_SelectButtonEnter.transform.Find("Text").gameObject.SetActive(false);
			m_SelectButtonEnter.GetComponent<BoxCollider2D>().enabled = false;
			
			m_SelectButtonEnterIst.Add(m_SelectButtonEnter);
		}
		
		// Same list size, spacing and start anchor as the select buttons, so copy i lands exactly
		// under button i.
		CentreArrangeTarget(m_SelectButtonEnterIst, 4f, false, ArrangeType.CentreArrangeHorizontal);
	}
	
	//Initialize all the related button
	private void InitFillAllTarget()
	{
		// Slot i is created with the correct term i; the loop below hides it except on the
		// pre-filled slot.
		InitFillTarget(m_FristFillGoalDot , m_EquationTextIst[0]);
		InitFillTarget(m_SecondFillGoalDot , m_EquationTextIst[1]);
		InitFillTarget(m_ThirdlyFillGoalDot , m_EquationTextIst[2]);
		
		for(int i = 0 ; i < m_FillTargetIst.Count ; i++)
		{
			//Determine if it is the right subscript is the right subscript in the initialization of the show the right sub display, check the other display
			if(m_RightIndexs[m_currentTest] != i)
			{
				// Empty slots lose their text and get a mouse action component so they report
				// enter and exit while a button is dragged over them.
				m_FillTargetIst[i].transform.Find("Text").gameObject.SetActive(false);
	            m_FillTargetIst[i].transform.Find("Text").GetComponent<TextMesh>().text = string.Empty;

                m_FillTargetIst[i].AddComponent<OnMouseAction>();
			}
			else 
			{
				// The pre-filled slot keeps its correct label visible and has its collider
				// disabled, so it cannot become a drop target.
				m_FillTargetIst[i].transform.Find("Text").gameObject.SetActive(true);
				m_FillTargetIst[i].GetComponent<BoxCollider2D>().enabled = false;
			}
		}
	}
	
	//Initializes the specified button the position of the Text corresponding to the subscript display 
	private void InitFillTarget( GameObject Pos , string Text )
	{
		m_FillTarget = Instantiate(m_FillTargetPrefab);
        m_FillTarget.name = "FillTarget";
		
		m_FillTarget.transform.parent = m_FillTargetGroup.transform;
		m_FillTarget.transform.localPosition = Pos.transform.position;
		
		m_FillTarget.transform.Find("Text").GetComponent<TextMesh>().text = Text;
		
		m_FillTargetIst.Add(m_FillTarget);
	}
	
	//The method of the data of the bubble sort - the Int List list uses
	private List<int> BubblingArrange(List<int> list)
	{
		// Sorts ascending in place and returns the same list: each position i is swapped with any
		// later smaller value. [3, 1, 2] becomes [1, 3, 2], then [1, 2, 3].
		for(int i = 0 ; i < list.Count ; i++)	
		{
			for(int j = i; j < list.Count ; j++)
			{
				if(list[i] > list[j])
				{
					int Value = list[i];
					list[i] = list[j];
					list[j] = Value;
				}
			}
		}
		return list;
	}
	
	//Method of arrangement - bubble sort GameObject List list used
	private List<GameObject> BubblingArrange(List<GameObject> list)
	{
		// Same ordering, keyed on each object's own TextMesh text parsed as an integer; int.Parse
		// throws if the text is not a whole number.
		for(int i = 0 ; i < list.Count ; i++)	
		{
			for(int j = i; j < list.Count ; j++)
			{
				if(int.Parse(list[i].GetComponent<TextMesh>().text) > int.Parse(list[j].GetComponent<TextMesh>().text))
				{
					GameObject Go = list[i];
					list[i] = list[j];
					list[j] = Go;
				}
			}
		}
		return list;
	}
	
	//Array object ( said that the x this direction can control different space ) - range the input the arrangement diagram object List
	private void GroupArrangeTarget(List<GameObject> Ist , float ObjdistanceX , int SeveralGroup , float GroupObjdistanceX )
	{
		// Lays items out to the right of Ist[0], spacing ObjdistanceX, with an extra
		// GroupObjdistanceX before each index that is a multiple of SeveralGroup; SeveralGroup is
		// a divisor here, so it must be nonzero.
		if(Ist.Count > 0)
		{
			for(int i = 1 ; i < Ist.Count ; i++ )
			{
				// Example with SeveralGroup 2, spacing 1 and gap 0.5 from x 0: items land at 0, 1,
				// 2.5, 3.5, 5.
				if(i == (i/SeveralGroup)*SeveralGroup && i > 1)
				{
					Ist[i].transform.position = Ist[i-1].transform.position + (GroupObjdistanceX + ObjdistanceX ) * new Vector3(1, 0, 0);
				}
				else 
				{
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
				}
			}
		}
		else 
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}		
	}
	
	//Array object - control the horizontal and vertical direction at the same time - range the input the arrangement diagram object List
	private void ArrangeTarget(List<GameObject> Ist , float ObjdistanceX , float ObjdistanceY , ArrangeType arrangeType , int Sum , int Num)
	{
		// Arranges items in blocks of Num, starting at Ist[0]; Num is a divisor, so it must be
		// positive. The block count is Count divided by Num, rounded up.
		if(Ist.Count > 0)
		{
			switch(arrangeType)
			{
				//Rows want to fix the number of columns unlimited 
				case ArrangeType.MoreRowFixedNumVertical :
				
					// Columns: each pass stacks every item from the block start to the end of the
					// list upward, and later passes overwrite the tail. With 4 items and Num 2 the
					// result is two columns of two, the second column ObjdistanceX right of the
					// first.
					for(int j = 0 ; j < (Ist.Count%Num == 0 ? Ist.Count/Num : Ist.Count/Num + 1)  ; j ++)
					{
						if(j*Num != 0)
						{
							// A block's first item is offset from the previous block's first item,
							// not from that block's last item.
							Ist[j*Num].transform.position = Ist[j*Num - Num ].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
						}
						for(int i = 1 + j*Num ; i < Ist.Count ; i++)
						{
							Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
						}
					}
				break;
				
				//The number of columns want to fix a number of lines 0 - open
				case ArrangeType.MoreRowFixedNumHorizontal :
					
					// Rows: the same scheme with the axes swapped, so each row of Num runs right
					// by ObjdistanceX and each new row starts ObjdistanceY above the previous
					// row's start.
					for(int j = 0 ; j < (Ist.Count%Num == 0 ? Ist.Count/Num : Ist.Count/Num + 1)  ; j ++)
					{
						if(j*Num != 0)
						{
							Ist[j*Num].transform.position = Ist[j*Num - Num ].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
						}
						for(int i = 1 + j*Num ; i < Ist.Count ; i++)
						{
							Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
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
	
	//Array object - control the horizontal or vertical direction - range the input the arrangement diagram object List
	private void ArrangeTarget(List<GameObject> Ist , float ObjdistanceX , float ObjdistanceY , ArrangeType arrangeType)
	{
		// Single row or column chained from Ist[0]; only the two OneRow modes are handled, any
		// other type leaves the list unchanged.
		if(Ist.Count > 0)
		{
			switch(arrangeType)
			{
				case ArrangeType.OneRowRandomNumHorizontal :
				
					for(int i = 1 ; i < Ist.Count ; i++ )
					{
						Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
					}
					
				break;
				
				case ArrangeType.OneRowRandomNumVertical :
					
					for(int i = 1 ; i < Ist.Count ; i++ )
					{
						Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
					}
					
				break;
			}
		}
		else 
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	
	//Horizontal or vertical neutralization - that you may not control the X axis or the Y - range the input the arrangement diagram object List
	private void CentreArrangeTarget(List<GameObject> Ist , float Objdistance , bool IsTween , ArrangeType arrangeType)
	{
		// Spreads items symmetrically about their shared current position, assuming all start at
		// the same spot. IsTween animates with iTween over one second; otherwise the position is
		// set at once. Only the two Centre modes are handled.
		if(Ist.Count > 0)
		{
			switch(arrangeType)
			{
				//X axis
				case ArrangeType.CentreArrangeHorizontal :
					
					// One item is already centred.
					if(Ist.Count == 1)
					{
						return ;
					}
					
					// Even count: the two middle items go half a spacing to each side and the rest
					// step out by a full spacing. With 4 items and spacing 4, x offsets are -6,
					// -2, +2, +6.
					if(Ist.Count%2 == 0)
					{
						float IstPosOffsetX = Objdistance / 2.0f;
						
						for(int i = (Ist.Count / 2) - 1 ; i >= 0 ; i--)
						{
              if (i == (Ist.Count / 2) - 1)
							{
								if(IsTween)
								{
                  iTween.MoveTo(Ist[(Ist.Count / 2) - 1], iTween.Hash("x", Ist[(Ist.Count / 2) - 1].transform.position.x - IstPosOffsetX, "time", 1f, "easeType", iTween.EaseType.easeOutCubic));
								}
								else 
								{
                  // Reads world position but writes localPosition, which matches only when the
                  // parent sits at the origin, as the groups here do.
                  Ist[(Ist.Count / 2) - 1].transform.localPosition = new Vector3(Ist[(Ist.Count / 2) - 1].transform.position.x - IstPosOffsetX, Ist[(Ist.Count / 2) - 1].transform.position.y, Ist[(Ist.Count / 2) - 1].transform.position.z);
								}
								
								IstPosOffsetX = IstPosOffsetX + Objdistance;
							}
							else 
							{
								if(IsTween)
								{
                  iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - IstPosOffsetX, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
								}
								else 
								{
                  Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - IstPosOffsetX, Ist[i].transform.position.y, Ist[i].transform.position.z);
								}
							
								IstPosOffsetX = IstPosOffsetX + Objdistance;
							}
							
						}
						
						float IstPosOffsetX1 = Objdistance / 2.0f;
						for(int i = Ist.Count / 2 ; i < Ist.Count ; i ++)
						{
              if (i == Ist.Count / 2)
							{
								if(IsTween)
								{
                  iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + IstPosOffsetX1, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
								}
								else 
								{
                  Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + IstPosOffsetX1, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
								}
								
								IstPosOffsetX1 = IstPosOffsetX1 + Objdistance;
							}
							else 
							{
								if(IsTween)
								{
                  iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + IstPosOffsetX1, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
                } 
								else 
								{
                  Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + IstPosOffsetX1, Ist[i].transform.position.y, Ist[i].transform.position.z);
								}
									
								IstPosOffsetX1 = IstPosOffsetX1 + Objdistance;
							}
						}
					}
					else 
					{
						// Odd count: the middle item (index Count/2) stays, and its neighbours
						// step out by full spacings; 3 items with spacing 4 give -4, 0, +4.
						float IstPosOffsetX = Objdistance;
						for(int i = (Ist.Count / 2) - 1 ; i >= 0 ; i--)
						{
							if(IsTween)
							{
                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - IstPosOffsetX, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
							}
							else 
							{
                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - IstPosOffsetX, Ist[i].transform.position.y, Ist[i].transform.position.z);
              }

							IstPosOffsetX = IstPosOffsetX + Objdistance;
						}
						
						float IstPosOffsetX1 = Objdistance;
						for(int i = (Ist.Count / 2) + 1 ; i < Ist.Count ; i++)
						{
							if(IsTween)
							{
                iTween.MoveTo(Ist[i], iTween.Hash("x",  Ist[i].transform.position.x + IstPosOffsetX1,  "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
							}
							else 
							{
                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + IstPosOffsetX1, Ist[i].transform.position.y, Ist[i].transform.position.z);
              }
								
							IstPosOffsetX1 = IstPosOffsetX1 + Objdistance;
						}
						
					}
					
					break;

				//Y axis
				case ArrangeType.CentreArrangeVertical : 
					
					// Same centring applied to y instead of x.
					if(Ist.Count == 1)
					{
						return ;
					}
					
					if(Ist.Count%2 == 0)
					{
						float IstPosOffsetX = Objdistance / 2.0f;
						for(int i = (Ist.Count / 2) - 1 ; i >= 0 ; i --)
						{
              if (i == (Ist.Count / 2) - 1)
							{
								if(IsTween)
								{
                  iTween.MoveTo(Ist[(Ist.Count / 2) - 1], iTween.Hash("y", Ist[(Ist.Count / 2) - 1].transform.position.y - IstPosOffsetX, "time", 1f, "easeType", iTween.EaseType.easeOutCubic));
								}
								else 
								{
                  Ist[(Ist.Count / 2) - 1].transform.localPosition = new Vector3(Ist[(Ist.Count / 2) - 1].transform.position.x, Ist[(Ist.Count / 2) - 1].transform.position.y - IstPosOffsetX, Ist[(Ist.Count / 2) - 1].transform.position.z);
								}
								
								IstPosOffsetX = IstPosOffsetX + Objdistance;
							}
							else 
							{
								if(IsTween)
								{
                  iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - IstPosOffsetX, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
								}
									else 
								{
                  Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - IstPosOffsetX, Ist[i].transform.position.z);
								}
								IstPosOffsetX = IstPosOffsetX + Objdistance;
							}
						}
						
						float IstPosOffsetX1 = Objdistance / 2.0f;
						for(int i = Ist.Count / 2 ; i < Ist.Count ; i ++)
						{
              if (i == Ist.Count / 2)
							{
								if(IsTween)
								{
                  iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + IstPosOffsetX1, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
								}
								else 
								{
                  Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + IstPosOffsetX1, Ist[Ist.Count / 2].transform.position.z);
								}
								IstPosOffsetX1 = IstPosOffsetX1 + Objdistance;
							}
							else 
							{
								if(IsTween)
								{
                  iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + IstPosOffsetX1, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
								}
								else 
								{
                  Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + IstPosOffsetX1, Ist[i].transform.position.z);
								}
								IstPosOffsetX1 = IstPosOffsetX1 + Objdistance;
							}
						}	
					}
					else 
					{
						float IstPosOffsetX = Objdistance;
						for(int i = (Ist.Count / 2) - 1 ; i >= 0 ; i--)
						{
							if(IsTween)
							{
                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - IstPosOffsetX, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
							}
							else 
							{
                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - IstPosOffsetX, Ist[i].transform.position.z);
							}
							IstPosOffsetX = IstPosOffsetX + Objdistance;
						}
						
						float IstPosOffsetX1 = Objdistance;
						for(int i = (Ist.Count / 2) + 1 ; i < Ist.Count ; i++)
						{
							if(IsTween)
							{
                iTween.MoveTo(Ist[i], iTween.Hash("y",  Ist[i].transform.position.y + IstPosOffsetX1, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
							}
							else 
							{
                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + IstPosOffsetX1, Ist[i].transform.position.z);
							}
							IstPosOffsetX1 = IstPosOffsetX1 + Objdistance;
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
	
	
	//Reset questions 
	private void RedoCurrentTest()
	{
    // Ignored mid-animation so a tween callback cannot run against objects that NewTest has just
    // destroyed.
    if (!m_duringAnimation)
    {
      // Hides the tablet confirm button and marks the question unanswered, then rebuilds the same
      // question, since m_currentTest does not change.
      ChangeiOSConfirmButton(false);
      m_currentTestIsCorrect = false;

      NewTest();
    }
  }
	
		
	/// <summary>
	/// Tablet version of the desktop switch: no hover sprite swaps, and a release only counts when
	/// m_IsClickButton shows it began as a press on a select button.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		switch (eventString)
		{
			case "enter":
				// While dragging, entering an empty slot makes it the drop target and exiting
				// clears it back to the home position.
				if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "FillTargetGroup" && m_CurrentDragState)
				{
					m_CurrentFillButton = m_buttonName;
					m_CurrentTargetPos = m_buttonName.transform.position;
					m_IsEndDrag = true;
				}
				break;

			case "exit":
				if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "FillTargetGroup" && m_CurrentDragState)
				{
					m_CurrentFillButton = null;
					m_CurrentTargetPos = m_InitialTargetPos;
					m_IsEndDrag = false;
				}
				break;

			case "down":
				// The confirm button is handled by the base class; here it never starts a drag.
				if (sender == p_iOSConfirmButton)
				{
					return;
				}
				
				// Pressing an idle select button starts a drag: Rim shown, collider off, home set
				// to its highlight copy found through the numeric name.
				if (m_buttonName.transform.parent.name == "SelectButtonGroup" && !m_CurrentDragState)
				{
					m_IsClickButton = m_buttonName;
					m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					m_buttonName.GetComponent<BoxCollider2D>().enabled = false;

					m_CurrentSelectButton = m_buttonName;
					m_InitialTargetPos = m_SelectButtonEnterIst[int.Parse(m_buttonName.name)].transform.position;
					m_CurrentDragState = true;

					m_IsDrag = true;
				}
				break;

			case "up":
				// Release starts a move at speed 15 to either the slot or home; m_duringAnimation
				// blocks input until the chosen callback clears it.
				if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsClickButton != null)
				{
					m_IsClickButton = null;
					m_duringAnimation = true;
					m_CurrentDragState = false;
					m_IsDrag = false;
					
					if(m_IsEndDrag)
					{
						iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_CurrentTargetPos, "speed", 15, "oncomplete", "DragSelectButtonInPlace", "oncompletetarget", this.gameObject));
					}
					else 
					{
						iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_InitialTargetPos, "speed", 15, "oncomplete", "DragSelectButtonUnInPlace", "oncompletetarget", this.gameObject));
					}
				}
				break;
		}
	}
	
	/// <summary>
	/// Entry point for all pointer events; events are dropped during animations, then the base
	/// class handles its own UI before the checks here.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
    if (m_duringAnimation)
    {
			return ;
		}

		base.MouseActions(sender, eventString);
		
		// Checked after the base call, which may have changed the blocked state.
		if (p_blocked)
		{
			return;
		}

		// Redo is handled and then falls through to the status-bar check below, which returns when
		// the redo button sits under the status bar.
		if(sender == p_redo && eventString == "down") 
		{
			//Reset the num of test
			RedoCurrentTest();
		}

		//Determine statusBar menu
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		// The confirm button is never stored, so m_buttonName keeps pointing at the last game
		// object touched.
		if(sender != p_iOSConfirmButton)
		{
			m_buttonName = sender;
		}
		
		// Tablets take a separate path because hover events do not map the same way to touch.
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
			return;
		}

		switch (eventString)
		{	
			//Click on the selct button when you can perform the amplification animation 
			case "enter" :
				// Hover on an idle select button hides its Idle sprite and exit restores it; no
				// effect while a drag is in progress.
				if(m_buttonName.transform.parent.name == "SelectButtonGroup" && !m_CurrentDragState)
				{
					m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
				}
				// Dragging over an empty slot records it and its position as the drop destination;
				// only empty slots carry a mouse action component, so only they raise these
				// events.
				if(m_buttonName.transform.parent.name == "FillTargetGroup" && m_CurrentDragState)
				{
					m_CurrentFillButton = m_buttonName;
					m_CurrentTargetPos = m_buttonName.transform.position;

					m_IsEndDrag = true;
				}
				break;

			case "exit" :
				if(m_buttonName.transform.parent.name == "SelectButtonGroup" && !m_CurrentDragState)
				{
					m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
				}
				if(m_buttonName.transform.parent.name == "FillTargetGroup" && m_CurrentDragState)
				{
					m_CurrentFillButton = null;
					m_CurrentTargetPos = m_InitialTargetPos;
					m_IsEndDrag = false;
				}
				break;

				//Click on the select button when you can return the animation , and allows dragging operation
			case "down" :
				// Starting a drag: Rim shown, collider off, and home set to the highlight copy
				// whose index is parsed from the button's name.
				if(m_buttonName.transform.parent.name == "SelectButtonGroup" && !m_CurrentDragState)
				{
					m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
					
					m_CurrentSelectButton = m_buttonName;
					// Both flags are set: m_CurrentDragState switches the hover and drop logic and
					// m_IsDrag makes Update move the button.
					m_InitialTargetPos = m_SelectButtonEnterIst[int.Parse(m_buttonName.name)].transform.position;
					m_CurrentDragState = true;
					m_IsDrag = true;
				}				
				break;

			case "up" :
				if(m_buttonName.transform.parent.name == "SelectButtonGroup")
				{
					// Input stays locked until DragSelectButtonInPlace or
					// DragSelectButtonUnInPlace clears m_duringAnimation.
					m_duringAnimation = true;
					m_CurrentDragState = false;
					m_IsDrag = false;
					if(m_IsEndDrag)
					{
						// The callback name is a string looked up on this object by iTween, so
						// renaming either callback breaks the flow.
						iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_CurrentTargetPos, "speed", 15, "oncomplete", "DragSelectButtonInPlace", "oncompletetarget", this.gameObject));
					}
					else 
					{
						iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_InitialTargetPos, "speed", 15, "oncomplete", "DragSelectButtonUnInPlace", "oncompletetarget", this.gameObject));
					}

				}
				break;
		}
	}

	/// <summary>
	/// Greys out the last touched button: hides Enter, resets the text tint, disables the collider,
	/// then fades text and Idle to 40% alpha over 0.5 s after a 0.5 s delay.
	/// </summary>
	private void ClickEvent()
	{
		m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
		m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
		m_buttonName.GetComponent<BoxCollider2D>().enabled = false;		
		iTween.ColorTo(m_buttonName.transform.Find("Text").gameObject, iTween.Hash("a", 0.4f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
		iTween.ColorTo(m_buttonName.transform.Find("Idle").gameObject, iTween.Hash("a", 0.4f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
	}
	
	//------------ Drag drag event inside the range - by turning over the results of the test result of the learning stage training error ----------//
	
	private void GetDragState()
	{
		// Fixed settings: the button follows the pointer on both axes, within a vertical band from
		// -6 to 5.2.
		m_IsDragMoveY = true;
		m_IsDragFollow = true;
		m_DragMin = -6f;
		m_DragMax = 5.2f;
	}
	
	//Drag event
	private void DragTarget(GameObject Obj)
	{
		//Determine the drag state
		GetDragState();

		//Target location
		m_DragTargetScreenSpace = Camera.main.WorldToScreenPoint (Obj.transform.position);

		//Mouse position
		m_DragMouseScreenSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);  //pos in 3d coords 
		// The pointer's world position is converted from screen space; its z is replaced with the
		// held object's screen-space depth.
		m_DragMouseScreenSpace.z = m_DragTargetScreenSpace.z;
		
		// The offset is captured only on the frame the button goes down; it is read only by the
		// non-follow branches.
		if(Input.GetMouseButtonDown(0) == true)
		{
			m_DragOffsetPos = Obj.transform.position.x - m_DragMouseScreenSpace.x;
		}
		
		// Outside the vertical band, or with the button up, the object stays where it is.
		if(m_DragMouseScreenSpace.y < m_DragMax && m_DragMouseScreenSpace.y > m_DragMin && Input.GetMouseButton(0) == true) 
		{
			if(m_IsDragFollow == true)
			{
				m_DragTargetPos.x = m_DragMouseScreenSpace.x;	
			}
			else 
			{
				m_DragTargetPos.x = m_DragMouseScreenSpace.x + m_DragOffsetPos;
			}

			if(m_IsDragMoveY == true)
			{
				if(m_IsDragFollow == true)
				{
					m_DragTargetPos.y = m_DragMouseScreenSpace.y;
				}
				else 
				{
					m_DragTargetPos.y = m_DragMouseScreenSpace.y + m_DragOffsetPos;
				}
			}
			else 
			{
				m_DragTargetPos.y = Obj.transform.position.y;
			}
			
			m_DragTargetPos.z = Obj.transform.position.z;
			// Moves halfway to the target each frame, easing toward the pointer: from x 0 toward 4
			// the button goes to 2, 3, 3.5 on successive frames.
			Obj.transform.position = Vector3.Lerp(Obj.transform.position, m_DragTargetPos, 0.5f);
		}        
	}

	#region Animation
	
	/// <summary>
	/// Return callback: unlocks input and restores the button to idle with its collider on, so it
	/// can be dragged again.
	/// </summary>
	private void DragSelectButtonUnInPlace()
	{
		m_duringAnimation = false;
		m_IsEndDrag = false;
		m_CurrentSelectButton.transform.Find("Idle").gameObject.SetActive(true);
		m_CurrentSelectButton.transform.Find("Rim").gameObject.SetActive(false);
		m_CurrentSelectButton.GetComponent<BoxCollider2D>().enabled = true;
	}

	/// <summary>
	/// Fill callback: unlocks input and counts the drop, copies the button's label into the slot
	/// and hides the button so it cannot be reused.
	/// </summary>
	private void DragSelectButtonInPlace()
	{		
		m_duringAnimation = false;
		m_IsEndDrag = false;
		
		m_CurrentRightTimes++;

		//The Text Begin To display 
		m_CurrentFillButton.transform.Find("End").gameObject.SetActive(true);
		m_CurrentFillButton.transform.Find("Text").gameObject.SetActive(true);
		m_CurrentFillButton.transform.Find("Text").GetComponent<TextMesh>().text = m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text;
		m_CurrentSelectButton.GetComponent<BoxCollider2D>().enabled = false;
		m_CurrentSelectButton.SetActive(false);

		// Two drops fill both empty slots; input is locked again and judging waits 0.5 s.
		if(m_CurrentRightTimes >= 2)
		{
			m_duringAnimation = true;
			Invoke("JudgeResult", 0.5f);
		}
	}
	
	//Determine the correct answer
	private void JudgeResult()
	{
		// Correct means slot 0 holds term 0 and slots 1 and 2 hold terms 1 and 2 in either order,
		// so the pair swapped is accepted too.
		bool IsCorrect = false;
		
		if(m_FillTargetIst[0].transform.Find("Text").GetComponent<TextMesh>().text == m_EquationTextIst[0])
		{
			if(m_FillTargetIst[1].transform.Find("Text").GetComponent<TextMesh>().text == m_EquationTextIst[1])
			{
				if(m_FillTargetIst[2].transform.Find("Text").GetComponent<TextMesh>().text == m_EquationTextIst[2])
				{
					IsCorrect = true;
				}
				else 
				{
					IsCorrect = false;
				}
			}
			else if(m_FillTargetIst[1].transform.Find("Text").GetComponent<TextMesh>().text == m_EquationTextIst[2])
			{
				if(m_FillTargetIst[2].transform.Find("Text").GetComponent<TextMesh>().text == m_EquationTextIst[1])
				{
					IsCorrect = true;
				}
				else 
				{
					IsCorrect = false;
				}
			}
			else 
			{
				IsCorrect = false;
			}
		}
		else 
		{
			IsCorrect = false;
		}
		
		// Success shows the result and moves on after 1 s plus the 0.5 s in InvokeFinish; failure
		// reaches InvokeFinish through the callback at the end of the error tween.
		if(IsCorrect == true)
		{
			m_currentTestIsCorrect = true ;
			
			RightResult();
			
			//Play the next question 
			Invoke("InvokeFinish" , 1f);
		}
		else 
		{
			m_currentTestIsCorrect = false;
			ErrorResult();
		}		
	}
	
	//Plays the right animation
	private void RightResult()
	{
		// Shows the End sprite on every slot and fades all buttons and their copies to 40% alpha.
		for(int i = 0 ; i < m_FillTargetIst.Count ; i++)
		{
			m_FillTargetIst[i].transform.Find("End").gameObject.SetActive(true);
		}
		
		for(int i = 0 ; i < m_SelectButtonIst.Count ; i++)
		{
			iTween.ColorTo(m_SelectButtonEnterIst[i], iTween.Hash("a", 0.4f, "time", 0.5f, "delay", 0.5f));
			iTween.ColorTo(m_SelectButtonIst[i], iTween.Hash("a", 0.4f, "time", 0.5f, "delay", 0.5f));
		}	
	}
	
	//Error animation, then the next question
	private void ErrorResult()
	{
		// Replaces the equal sign with a red unequal sign, draws it above other sprites and drops
		// it onto the ground with a bounce after 0.5 s.
		m_EquationTargetUnEqual.GetComponent<SpriteRenderer>().color = m_ErrorColor;	
		m_EquationTargetEqual.SetActive(false);
		m_EquationTargetUnEqual.SetActive(true);
		m_EquationTargetUnEqual.GetComponent<SpriteRenderer>().sortingOrder = 20;
		// Lands with its bottom half-height above the ground's centre height; on completion
		// InvokeFinish continues the flow.
		iTween.MoveTo(m_EquationTargetUnEqual, iTween.Hash("y", m_Ground.transform.position.y + m_EquationTargetUnEqual.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));

		for(int i = 0 ; i < m_SelectButtonIst.Count ; i++)
		{
			iTween.ColorTo(m_SelectButtonEnterIst[i], iTween.Hash("a", 0.4f, "time", 0.5f, "delay", 0.5f));
			iTween.ColorTo(m_SelectButtonIst[i], iTween.Hash("a", 0.4f, "time", 0.5f, "delay", 0.5f));
		}	
	}
	
	#endregion
	
	//Next question method
	private void InvokeFinish()
	{
		// Adds a further 0.5 s before the result is reported.
		Invoke("Finish" , 0.5f);
	}
	
	#region Results

	/// <summary>
	/// m_duringAnimation stays true here, so input remains blocked until NewTest resets it.
	/// </summary>
	private void Finish()
	{	
		p_player.SetActive(true);

		if (m_currentTestIsCorrect)
		{
			m_currentTest ++;
			
			// Progress counts completed questions; after the third correct answer it is 3/7, about
			// 0.43.
			float currentPercent = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(currentPercent);
		}
		else
		{
			// The player update runs on both branches; only the failure branch shows the beacon
			// and reports failure to the status bar.
			UpdatePlayerOnSuccess();

			p_beaconMiddle.SetActive(true);
			FailedEffect();
			
			UpdateStatusBarOnFailure();
		}
	}

	//Error effect
	private void FailedEffect()
	{
		// The beacon is placed where the unequal sign landed.
		p_beaconMiddle.transform.position = m_EquationTargetUnEqual.transform.position;
	}

	//Clear all buttons
	private void ClearALLTarget()
	{
		// Destroying the groups also destroys the buttons, copies, platforms and slots under them;
		// the lists are cleared because the Init methods append to them.
		if(m_Panel != null)
		{
			Destroy(m_Panel);
		}
		if(m_EquationTarget != null)
		{
			Destroy(m_EquationTarget);
		}
		
		if(m_SelectButtonGroup != null)
		{
			Destroy(m_SelectButtonGroup);
		}
		if(m_FillTargetGroup != null)
		{
			Destroy(m_FillTargetGroup);
		}
		if(m_PlatformGroup != null)
		{
			Destroy(m_PlatformGroup);
		}
		
		m_SelectButtonIst.Clear();
		m_SelectButtonEnterIst.Clear();
		m_FillTargetIst.Clear();
		m_PlatformIst.Clear();
	}
	
	/// <summary>
	/// Clears the old question and resets every drag and judging flag before rebuilding, so no
	/// state from the last attempt carries over.
	/// </summary>
	protected override void NewTest()
	{
		ClearALLTarget();
		
		m_duringAnimation = false;
		m_IsClickButton = null;
		m_CurrentRightTimes = 0;
		m_IsDrag = false;
		m_CurrentDragState = false;
		m_IsEndDrag = false;
		m_CurrentFillButton = null;
		
		// Rebuilds from m_currentTest: the next question after a success, the same one after a
		// failure or redo.
		BuildSectionUI();
	}
	
	#endregion
}
