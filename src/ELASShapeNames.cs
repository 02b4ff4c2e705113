/*
 * Runs a counting mini-game where each test shows one random shape beside a column of five number
 * buttons, and one of those buttons matches the shape. Start loads the prefabs, draws the random
 * picks for all seven tests, and BuildSectionUI spawns the shape, its dot lists and the buttons
 * for m_currentTest. Clicking a number starts a chain of iTween and Invoke callbacks that spawns
 * that many angle buttons and flies them onto the shape's dots. The chain ends in TargetJudge,
 * ErrorJudge or ErrorDropOut, then Finish. m_duringAnimation blocks input until NewTest clears
 * everything and rebuilds the current or next test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class ELASShapeNames : SectionManager
{
	float[] m_SideLong = new float[]{3.83f,3.31f,2.34f,2.1f,1.79f,1.66f,1.5f,1.42f};        // d = 3.83    2.34   2.1   1.79   1.66     1.5    1.42   3.31(小球弧度)
	/// <summary>
	/// Number of number buttons shown per test. InitGameVariables draws this many distinct indices
	/// and InitNumberButton instantiates exactly this many.
	/// </summary>
	int m_buttonMax = 5;
	/// <summary>
	/// Added to a number button's list index to form its name, which HideBtn parses back as the
	/// count of angle buttons to spawn; list index 2 gives the name and count 5.
	/// </summary>
	int m_IndexOffset = 3;
	/// <summary>
	/// Set in MouseActions to every sender except the confirm button, so it can also hold an object
	/// outside NumberButtonGroup. HideBtn compares against it to tell the chosen button from the
	/// others.
	/// </summary>
	GameObject m_buttonName;  //存储点击的物体的名字
	GameObject m_CurrentClickTarget;
	/// <summary>
	/// Parsed from the chosen button's name in HideBtn and passed to InitSelectTarget as the number
	/// of angle buttons to create.
	/// </summary>
	int m_CurrentClickTargetNumber;
	/// <summary>
	/// Tablet-only pending press: set on down, cleared on exit or up. Only a press still pending at
	/// up starts HideBtn.
	/// </summary>
	GameObject m_IsSelectButtonClick;
	int m_maxResult = 10;
	/// <summary>
	/// Number of tests per level; it sizes the per-test arrays and is the denominator of the
	/// progress passed to the status bar.
	/// </summary>
	int m_maxTest = 7;
	int m_currentLevel;
	/// <summary>
	/// Index into the per-test arrays. Only Finish advances it, so a failed or redone test rebuilds
	/// with the same picks.
	/// </summary>
	int m_currentTest;
	/// <summary>
	/// Set true only in ErrorJudge when no surplus buttons remain; Finish reads it to choose
	/// between success and failure.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when a number button is chosen and cleared only by NewTest, so MouseActions ignores all
	/// input for the whole animation chain.
	/// </summary>
	bool m_duringAnimation;
	GameObject m_ELASAnglePackagePrefab;
	GameObject m_ELASNumberButtonPackagePrefab;
	GameObject m_ELASTargetObjectPackagePrefab;
	GameObject m_ELASNumberPanelPrefab;
	GameObject m_ELASCancelButtonPrefab;
	GameObject m_ELASAngleButtonPrefab;
	GameObject m_ELASSideButtonPrefab;
	GameObject m_ELASTargetButtonPrefab;
	GameObject m_ELASelectTargetPanelPrefab;
	GameObject m_ELASGroundPrefab;
	GameObject m_ELASFunctionGotPrefab;
	GameObject m_ELASTargetObject;
	GameObject m_ELASTargetObjectBG;
	GameObject m_ELASNumberButton;
	GameObject m_ELASTargetButton;
	GameObject m_SelectTarget;
	GameObject m_AngleTarget;
	GameObject m_ELASCancelButton;
	GameObject m_ELASGround;
	GameObject m_ELASNumberPanel;
	GameObject m_ELASNumberPanelText;
	GameObject m_ELASelectTargetPanel;
	GameObject m_ELASFunctionGot;
	GameObject m_SelectTargetGroup;  //目标选择按钮的父物体
	GameObject m_TargetButtonGroup;  //对象选择按钮的父物体
	GameObject m_NumberButtonGroup;  //数字按钮的父物体
	List<GameObject> m_SelectTargetIst = new List<GameObject> ();  //目标选择按钮生产时的动态列表
	List<GameObject> m_NumberButtonIst = new List<GameObject> ();  //数字选择按钮生产的动态列表
	List<GameObject> m_AllTargetDotIst = new List<GameObject> ();  // 存储正确的所有侧边的目标点的列表
	List<GameObject> m_AllCloseDotIst = new List<GameObject> ();  // 存储正确的所有侧边close点的列表
	List<GameObject> m_RightTargetIst = new List<GameObject> ();  //存储正确的对象列表
	List<GameObject> m_ErrorTargetIst = new List<GameObject> ();  //存储错误的对象列表
	/// <summary>
	/// Template lists filled from the package prefabs' children in InitBackGround; the indices
	/// stored in m_TargetIndex and m_NumberButtonIndex point into these, so child order defines
	/// what each index means.
	/// </summary>
	List<GameObject> m_ELASAngleIst = new List<GameObject>();
	List<GameObject> m_ELASTargetObjectIst = new List<GameObject>();
	List<GameObject> m_ELASNumberButtonIst = new List<GameObject>();
	/// <summary>
	/// One list per test holding a single random index; it selects the shape in
	/// m_ELASTargetObjectIst, and the same index selects the angle prefab in m_ELASAngleIst.
	/// </summary>
	List<int>[] m_TargetIndex;  //存储CutSceneIst中的edges3的索引
	/// <summary>
	/// One list per test of m_buttonMax distinct indices into m_ELASNumberButtonIst, always
	/// including that test's target index.
	/// </summary>
	List<int>[] m_NumberButtonIndex;  //存储ELASAngleIst中的color1的索引
	/// <summary>
	/// Per-test mode: 0 reads SideDot children and uses side buttons, 1 reads AngleDot children and
	/// uses angle buttons. InitGameVariables sets every entry to 1.
	/// </summary>
	int [] m_CurrentType;  //存储关卡模式
	int m_TempTargetIndex;
	int m_TempNumberButtonIndex;
	/// <summary>
	/// Alternates with m_TargetErrorColor in ErrorFlicker; the sequence ends on m_TargetErrorColor.
	/// </summary>
	Color32 m_TargetChangeColor = new Color32 (137,62,27,255);
	Color32 m_TargetErrorColor = new Color32 (255,90,90,255);
	GameObject m_TargetGoalDot;
	GameObject m_SelectTargetGoalDot;
	GameObject m_NumberButtonGoalDot;
	GameObject m_TargetButtonGoalDot;
	GameObject m_PanelGoalDot;
	GameObject m_NumberPanelGoalDot;
	GameObject m_ErrorGoalDot;
	VectorLine m_line;
	List<VectorLine> m_listLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer reused for every segment SetLine draws; each VectorLine is built from its
	/// contents at that moment.
	/// </summary>
	List<Vector2> m_linePos = new List<Vector2>{Vector2.zero,Vector2.zero};
	/// <summary>
	/// While true, Update redraws the lines from the chosen number to every angle button each
	/// frame, so the lines follow the buttons as they tween.
	/// </summary>
	bool m_IsSetLine = false;
	GameObject m_BackGroundPrefab = null;
	GameObject m_BackGround;  // 背景
	GameObject m_BackGroundTop;

	/// <summary>
	/// Layouts understood by ArrangeTarget and CentreArrangeTarget. The MoreRow values reach only
	/// the default cases and leave positions unchanged.
	/// </summary>
	private enum ArrangeType 
	{
		OneRowRandomNumHorizontal,
		OneRowRandomNumVertical,
		CentreArrangeHorizontal,
		CentreArrangeVertical,
		MoreRowFixedNumHorizontal,
		MoreRowFixedNumVertical
	}


	// Use this for initialization
	void Start()
	{
		// Order matters. LoadAssetBundle fills the prefabs that InitAllfont and InitBackGround
		// read. InitBackGround fills the template lists whose counts bound the random indices
		// drawn in InitGameVariables, and BuildSectionUI then uses those indices for test 0.
		BuildCommonUI();
		m_currentTest = 0;
		LoadAssetBundle();
		InitAllfont ();
		InitBackGround ();  //创建背景
		InitGameVariables();
		BuildSectionUI();
	}

	// Update is called once per frame
	void Update()
	{
		// p_blocked pauses redrawing. m_CurrentClickTarget is assigned in HideBtn before
		// m_IsSetLine turns true, so it is set whenever this runs.
		if (m_IsSetLine && !p_blocked) 
		{
			SetLine (m_CurrentClickTarget.transform.Find ("Text/NumberText").gameObject, m_SelectTargetIst, 0.5f, -0.5f);
		}
	}

	protected override void LoadAssetBundle()
	{
		// Each name must match an asset in p_assetBundle; every later build instantiates from
		// these fields.
		m_ELASGroundPrefab = p_assetBundle.LoadAsset<GameObject>("ELASGround");
		m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASAnglePackage");
		m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetObjectPackage");
		m_ELASNumberButtonPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberButtonPackage");
		m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberPanel");
		m_ELASSideButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASSideButton");
		m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetButton");
		m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASCancelButton");
		m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASAngleButton");
		m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ELASFunctionGot");
		m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASelectTargetPanel");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Huang");

	}

	void InitAllfont()
	{
		// Edits the prefab's own children rather than instances, so every button later
		// instantiated from m_ELASNumberButtonIst already carries the default Chinese font and its
		// material. Each child needs Text/NumberText, Text/TypeText and Text/BGText.
		for (int i = 0; i < m_ELASNumberButtonPackagePrefab.transform.childCount; i++) 
		{
			m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find ("Text/NumberText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
			m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find ("Text/TypeText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
			m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find ("Text/BGText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
			m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find ("Text/NumberText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
			m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find ("Text/TypeText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
			m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find ("Text/BGText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		
		}
	}

	void ChangeBackGround(GameObject BG)
	{
		// Reuses an existing scene object named Background and only swaps its sprite. A Top child
		// on the given prefab becomes a separate overlay at sortingOrder 90, drawn above the
		// player at 20 and the lines at 6.
		float distance = 6;
		m_BackGround = GameObject.Find ("Background");
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;
		if (BG.transform.Find ("Top") != null) 
		{
			m_BackGroundTop = new GameObject ("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Places the overlay so its upper edge lands distance units above the background's
			// origin; an overlay half-height of 0.5 gives local y 5.5.
			m_BackGroundTop.transform.localPosition = new Vector3(0, distance - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
		}
		else
			Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
	}

	void InitBackGround()
	{
		// The package children are kept as templates only and are never placed in the scene
		// themselves; later steps instantiate them by index.
		float distance = 6;
		ChangeBackGround (m_BackGroundPrefab);

		for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++) 
		{
			m_ELASAngleIst.Add (m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
		}

		for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++) 
		{
			m_ELASTargetObjectIst.Add (m_ELASTargetObjectPackagePrefab.transform.GetChild(i).gameObject);
		}

		for (int i = 0; i < m_ELASNumberButtonPackagePrefab.transform.childCount; i++) 
		{
			m_ELASNumberButtonIst.Add (m_ELASNumberButtonPackagePrefab.transform.GetChild(i).gameObject);
		}


		m_ELASGround = Instantiate (m_ELASGroundPrefab);
		m_ELASGround.name = "Ground";
		// Puts the ground's bottom edge at y = -distance; a ground half-height of 1 gives a center
		// at y -5.
		m_ELASGround.transform.position = new Vector3 (0, -distance + m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y,0);

		// ELASFunctionGot holds the goal-dot children and survives every NewTest, because
		// ClearALLTarget never destroys it.
		m_ELASFunctionGot = Instantiate (m_ELASFunctionGotPrefab);
		m_ELASFunctionGot.name = "ELASFunctionGot";
		m_ELASFunctionGot.transform.position = Vector3.zero;
	}

	// A函数部分
	protected override void InitGameVariables()
	{
		// Draws the picks for all seven tests up front, so a redo or failure replays the same
		// shape and buttons.
		m_currentLevel = GameController.Instance.currentLevel;
		//实例化列表------保持当前关卡类型（如测量球的半径关卡，形状选择可固定两个，因为不满足条件要重新进行测试）
		m_TargetIndex = new List<int>[m_maxTest];
		m_NumberButtonIndex = new List<int>[m_maxTest];
		m_CurrentType = new int[m_maxTest];

		//循环遍历角替换方法
		bool IsRepeat = false;
		bool IsRepeatNum = false;
		for (int i = 0; i < m_maxTest; i++) 
		{
			// With TargetChoice at 1, the loop takes a single random shape index; the duplicate
			// check only matters if more choices are requested.
			int TargetChoice = 1;
			/*                 1.关卡总表转到Index表（如int m_TargetIndex[3]）                 */
			m_TargetIndex [i] = new List<int>();  
			while (m_TargetIndex[i].Count < TargetChoice) 
			{
				m_TempTargetIndex = Random.Range (0, m_ELASTargetObjectIst.Count);
				if (m_TargetIndex[i].Count == 0)
					m_TargetIndex[i].Add (m_TempTargetIndex);
				else 
				{
					IsRepeat = false;
					for (int j = 0; j < m_TargetIndex[i].Count; j++) 
					{
						if (m_TempTargetIndex == m_TargetIndex[i][j]) 
						{
							IsRepeat = true;
							break;
						}
					}
					if (!IsRepeat)
						m_TargetIndex[i].Add (m_TempTargetIndex);
				}
			}

			/*                 2.在数字关卡里加入目标物体设定的数字                 */
			m_NumberButtonIndex [i] = new List<int>();  
			// Rejection sampling for distinct indices. It only terminates if m_ELASNumberButtonIst
			// holds at least m_buttonMax templates.
			while (m_NumberButtonIndex[i].Count < m_buttonMax) 
			{
				m_TempNumberButtonIndex = Random.Range (0, m_ELASNumberButtonIst.Count);
				if (m_NumberButtonIndex[i].Count == 0)
					m_NumberButtonIndex[i].Add (m_TempNumberButtonIndex);
				else 
				{
					IsRepeatNum = false;
					for (int j = 0; j < m_NumberButtonIndex[i].Count; j++) 
					{
						if (m_TempNumberButtonIndex == m_NumberButtonIndex[i][j]) 
						{
							IsRepeatNum = true;
							break;
						}
					}
					if (!IsRepeatNum)
						m_NumberButtonIndex[i].Add (m_TempNumberButtonIndex);
				}
			}
			// Guarantees the matching button is offered: if the shape's index was not drawn, a
			// random slot is overwritten with it. Because that index was absent, the five stay
			// distinct; for example, picks {0,4,6,7,9} with shape 2 may become {0,4,2,7,9}.
			bool IsConfig = false;
			for (int j = 0; j < m_NumberButtonIndex [i].Count; j++) 
			{
				if (m_TargetIndex [i].Count > 0) 
				{			 
					if (m_TargetIndex [i] [0] == m_NumberButtonIndex [i] [j]) 
					{
						IsConfig = true;
						break;
					}
				}
				else 
				{
					Debug.LogError ("实例目标物体的列表为空，查看目标物体数据初始化");
				}
			}
			if (!IsConfig) 
			{
				m_NumberButtonIndex [i] [Random.Range (0,m_buttonMax)] = m_TargetIndex[i] [0];
			}
			//设定为侧边长度测量
			m_CurrentType[i] = 1;
		}
			
	}

	//判断死点和目标点
	void InitPritAndAllDot()
	{
		// The goal dots are looked up on the first test and cached; ELASFunctionGot persists, so
		// the references stay valid for later tests.
		if (m_currentTest == 0) 
		{
			m_TargetGoalDot = m_ELASFunctionGot.transform.Find ("TargetGoalDot").gameObject;
			m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find ("SelectTargetGoalDot").gameObject;
			m_NumberButtonGoalDot = m_ELASFunctionGot.transform.Find ("NumberButtonGoalDot").gameObject;
			m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find ("TargetButtonGoalDot").gameObject;
			m_PanelGoalDot = m_ELASFunctionGot.transform.Find ("PanelGoalDot").gameObject;
			m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find ("NumberPanelGoalDot").gameObject;
			m_ErrorGoalDot = m_ELASFunctionGot.transform.Find ("ErrorGoalDot").gameObject;
		}
		// Positions are reset on every build, which also returns m_ErrorGoalDot from wherever
		// ErrorDropOut moved it. ELASFunctionGot sits at the origin, so local and world
		// coordinates agree.
		m_TargetGoalDot.transform.localPosition = new Vector3 (3.5f,1,0);  
		m_PanelGoalDot.transform.localPosition = new Vector3 (0,-3f,0);
		// Reads the world y of m_PanelGoalDot set just above, so these assignments must keep their
		// order; the same holds for m_NumberPanelGoalDot reading m_SelectTargetGoalDot.
		m_SelectTargetGoalDot.transform.localPosition = new Vector3 (-5f,m_PanelGoalDot.transform.position.y,0);
		m_NumberButtonGoalDot.transform.localPosition = new Vector3 (-5f,4,0);
		m_TargetButtonGoalDot.transform.localPosition = new Vector3 (0,2f,0);
		m_NumberPanelGoalDot.transform.localPosition = new Vector3 (m_SelectTargetGoalDot.transform.position.x,m_SelectTargetGoalDot.transform.position.y + 0.3f,0);
		m_ErrorGoalDot.transform.localPosition = Vector3.zero;
	}

	//生产物体
	protected override void BuildSectionUI()
	{
		// The steps below depend on order. The dots must be placed before InitTarget reads
		// m_TargetGoalDot, the groups must exist before InitNumberButton parents to them, and the
		// shape must exist before ErgodicTargetDot collects its dots. The player stays hidden
		// until Finish.
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.gameObject.SetActive(false);
		p_player.transform.localScale = new Vector3 (0.8f,0.8f,0.8f);

		// Stands the player at x -8 with its center half its height above the ground's center y.
		p_player.transform.position = new Vector3 (-8f, m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0f);

		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 20;
		//初始化物体在TargetGoalDot的position上面生成
		InitPritAndAllDot();
		//初始化组件父物体
		InitGroup();
		//初始化物体,在需要连线的physicallist和需要相对的visuallist都加上
		InitTarget();
		//1.iputmaterialariable中已定死目标点和闭合点list列表的数据（不能less or more than 5组）
		ErgodicTargetDot (m_ELASTargetObject, m_CurrentType [m_currentTest]);
		//初始化物体，添加到相应资源的列表里
		InitNumberButton ();
	}

	void InitGroup()
	{
		// Fresh empty parents on each build. ClearALLTarget destroys them, which takes every child
		// button along, so each test starts with no leftover buttons.
		m_SelectTargetGroup = new GameObject ("SelectButtonGroup"); //添加到物体下
		m_SelectTargetGroup.transform.position = Vector3.zero;

		m_TargetButtonGroup = new GameObject ("TargetButtonGroup"); //添加到物体下
		m_TargetButtonGroup.transform.position = Vector3.zero;

		m_NumberButtonGroup = new GameObject ("NumberButtonGroup"); //添加到物体下
		m_NumberButtonGroup.transform.position = Vector3.zero;
	}

	//初始化目标物体
	void InitTarget()
	{
		// Instantiates the test's shape and a background frame at the same point; MoveTarget later
		// slides both by the same amount.
		m_ELASTargetObject = Instantiate (m_ELASTargetObjectIst[m_TargetIndex [m_currentTest][0]]);
		m_ELASTargetObject.name = "Target";
		m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
		m_ELASTargetObjectBG = Instantiate (m_ELASTargetButtonPrefab);
		m_ELASTargetObjectBG.name = "TargetBG";
		m_ELASTargetObjectBG.transform.position = m_TargetGoalDot.transform.position;
	}

	//获取显示的目标点的物体
	void ErgodicTargetDot(GameObject InitTarget,int StateType)
	{
		// Cleared first so a rebuild does not append to the previous shape's dots. StateType 0
		// reads SideDot and 1 reads AngleDot; any other value leaves both lists empty. Dots pair
		// up by index: the i-th button visits TargetDot child i, then CloseDot child i.
		m_AllTargetDotIst.Clear();
		m_AllCloseDotIst.Clear();
		//视状况而定，这是为了方便ins的测试
		if (StateType == 0) 
		{
			for (int i = 0; i < InitTarget.transform.Find("SideDot/TargetDot").childCount; i++) 
			{
				m_AllTargetDotIst.Add (InitTarget.transform.Find ("SideDot/TargetDot").GetChild (i).gameObject);  
			}
			for (int i = 0; i < InitTarget.transform.Find("SideDot/CloseDot").childCount; i++) 
			{
				m_AllCloseDotIst.Add (InitTarget.transform.Find ("SideDot/CloseDot").GetChild (i).gameObject);  
			}
		}
		else if(StateType == 1)
		{
			for (int i = 0; i < InitTarget.transform.Find("AngleDot/TargetDot").childCount; i++) 
			{
				m_AllTargetDotIst.Add (InitTarget.transform.Find ("AngleDot/TargetDot").GetChild (i).gameObject);  
			}
			for (int i = 0; i < InitTarget.transform.Find("AngleDot/CloseDot").childCount; i++) 
			{
				m_AllCloseDotIst.Add (InitTarget.transform.Find ("AngleDot/CloseDot").GetChild (i).gameObject);  
			}
		}
	}


	//初始化选取目标面板
	void InitSelectTargetPanel()
	{
		m_ELASelectTargetPanel = Instantiate (m_ELASelectTargetPanelPrefab);
		m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
		m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;

	}

	//实例化操作按钮，添加到物体组列表
	void InitSelectTarget(int TargetNum,Vector3 Pos,int StateArrange)
	{
		// Creates TargetNum buttons, all at Pos inside m_SelectTargetGroup and named 1 to
		// TargetNum, then spreads them out. In angle mode, each button gets a copy of the test's
		// angle prefab under its Target child, which ShowRelativelyTarget reveals later.
		float objectRange = 0;
		for (int i = 0; i < TargetNum; i++) 
		{
			if (m_CurrentType [m_currentTest] == 0) {
				m_SelectTarget = Instantiate (m_ELASSideButtonPrefab);
				m_SelectTarget.transform.localEulerAngles = new Vector3 (0, 0, 90);
			} else if (m_CurrentType [m_currentTest] == 1) {
				m_SelectTarget = Instantiate (m_ELASAngleButtonPrefab);
				m_AngleTarget = Instantiate (m_ELASAngleIst[m_TargetIndex[m_currentTest][0]]);
				m_AngleTarget.name = "AngleTarget";
				m_AngleTarget.transform.parent = m_SelectTarget.transform.Find ("Target").transform;
				m_AngleTarget.transform.localPosition = Vector3.zero;
				objectRange = m_SelectTarget.transform.Find ("Idle").GetComponent<SpriteRenderer> ().bounds.extents.y;
			}
			m_SelectTarget.name = (i + 1).ToString ();
			m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
			m_SelectTarget.transform.localPosition = Pos;
			// Mode 1 starts each button on its Enter sprite instead of Idle; ShowRelativelyTarget
			// fades that Enter sprite out later.
			if (StateArrange == 1) 
			{
				m_SelectTarget.transform.Find ("Enter").gameObject.SetActive (true);
				m_SelectTarget.transform.Find ("Idle").gameObject.SetActive (false);


			}
			m_SelectTargetIst.Add (m_SelectTarget);
		}
		// 根据物体个数和摆放的状态进行摆放
		if (StateArrange == 0) 
		{
			// Mode 0 lines the buttons up one unit apart, rightward from the first. Mode 1 tweens
			// them apart vertically around Pos, 0.8 units apart, over one second.
			ArrangeTarget (m_SelectTargetIst, 1, 0, ArrangeType.OneRowRandomNumHorizontal);
		}
		else if (StateArrange == 1) 
		{
			CentreArrangeTarget (m_SelectTargetIst, 0.8f, true, ArrangeType.CentreArrangeVertical);
		}

	}

	//实例化数字的按钮
	void InitNumberButton()  
	{
		// Names each button its index plus m_IndexOffset, so the name carries the number the
		// button stands for. OnMouseAction is attached so the button reports mouse events.
		for (int i = 0; i < m_buttonMax; i++) 
		{
			m_ELASNumberButton = Instantiate (m_ELASNumberButtonIst [m_NumberButtonIndex [m_currentTest][i]]);
			m_ELASNumberButton.name = (m_NumberButtonIndex [m_currentTest][i] + m_IndexOffset).ToString();
			m_ELASNumberButton.transform.parent = m_NumberButtonGroup.transform;
			// The group sits at the origin, so using the goal dot's world position as the local
			// position puts the button on the dot.
			m_ELASNumberButton.transform.localPosition = m_NumberButtonGoalDot.transform.position;
			m_ELASNumberButton.AddComponent<OnMouseAction>();
			m_NumberButtonIst.Add (m_ELASNumberButton);
		}
		// Stacks the column downward 1.5 units per button from the goal dot at (-5,4), giving y
		// values of 4, 2.5, 1, -0.5 and -2.
		ArrangeTarget (m_NumberButtonIst, 0, -1.5f, ArrangeType.OneRowRandomNumVertical);
	}

	//相对摆放函数
	void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType)
	{
		// Chains positions: element 0 keeps its place and each later element is offset from its
		// predecessor, so the result depends only on element 0. An empty list only logs an error.
		if (Ist.Count > 0) 
		{
			switch (arrangeType)
			{
			case ArrangeType.OneRowRandomNumHorizontal:        //每次生成个数随机数，一行排列
				for (int i = 1; i < Ist.Count; i++) 
				{
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:          //每次生成个数随机数，一列排列
				for (int i = 1; i < Ist.Count; i++) 
				{
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
				}
				break;
			default:
				break;
			}
		}
		else
		{
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	//居中摆放函数
	void CentreArrangeTarget(List<GameObject> Ist,float Objdistance,bool IsTween,ArrangeType arrangeType)
	{
		// Spreads objects that share one start point symmetrically around it; a single object
		// stays put. With an even count, the middle two move half a spacing and each outer one a
		// further spacing; four items at 0.8 move by -1.2, -0.4, +0.4 and +1.2. With an odd count,
		// five items move by -1.6, -0.8, 0, +0.8 and +1.6.
		if(Ist.Count > 0)
		{
			// 1.数量为偶数个
			// 2.数量为奇数个
			switch (arrangeType)
			{
			case ArrangeType.CentreArrangeHorizontal :     // 每次生成个数随机数，居中排列(水平的)
				if(Ist.Count == 1)
					return;
				// 1.数量为偶数个
				if (Ist.Count % 2 == 0)  
				{
					//先起步为中间两个物体的距离的一半的长度，往左边进行发展
					float Firstdistance = Objdistance / 2;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--)
					{
						if (i == Ist.Count / 2 - 1) 
						{
							// With IsTween, the move is a one-second linear iTween to the new
							// coordinate; otherwise the position is set at once.
							if (IsTween) 
								iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("x", Ist [Ist.Count / 2 - 1].transform.position.x - (Firstdistance), "time", 1f,"easeType",iTween.EaseType.linear));
							else                                  
								Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x - (Firstdistance), Ist [Ist.Count / 2 - 1].transform.position.y, Ist [Ist.Count / 2 - 1].transform.position.z);
							Firstdistance += Objdistance; 
						} 
						else 
						{
							if (IsTween) 
								iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x - Firstdistance, "easeType", iTween.EaseType.linear, "time", 1f));
							else                                  
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - Firstdistance, Ist [i].transform.position.y, Ist [i].transform.position.z);
							Firstdistance += Objdistance;
						}

					}
					float Secondtance = Objdistance / 2;
					//起步中间两个物体的距离的一半的长度开始往右边发展
					for (int i = Ist.Count / 2; i < Ist.Count; i++) 
					{
						//刚生成第一个物体的距离
						if (i == Ist.Count / 2) 
						{
							if (IsTween) 
								iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("x", Ist [Ist.Count / 2].transform.position.x + Secondtance, "easeType", iTween.EaseType.linear,"time",1f));
							else                                       
								Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x + Secondtance, Ist [Ist.Count / 2].transform.position.y, Ist [Ist.Count / 2].transform.position.z);
							Secondtance += Objdistance; 
						} 
						else 
						{
							if (IsTween) 
								iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x + Secondtance, "easeType", iTween.EaseType.linear,"time",1f));
							else      
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + Secondtance, Ist [i].transform.position.y, Ist [i].transform.position.z);
							Secondtance += Objdistance;
						}

					}
				}
				// 2.数量为奇数个
				else  
				{
					//中间字的距离
					float thirdtance = Objdistance;
					//先起步为中间的物体的距离的一半的长度，往左边进行发展
					for (int i = Ist.Count / 2 - 1; i >= 0; i--)
					{
						if (IsTween) 
							iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x - thirdtance, "easeType", iTween.EaseType.linear, "time", 1f));
						else                                  
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - thirdtance, Ist [i].transform.position.y, Ist [i].transform.position.z);
						thirdtance += Objdistance;
					}
					float fourthtance = Objdistance;
					//起步中间两个物体的距离的一半的长度开始往右边发展
					for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
					{
						if (IsTween) 
							iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x + fourthtance, "easeType", iTween.EaseType.linear, "time", 1f));
						else 
							Ist [i].transform.localPosition = new Vector3(Ist[i].transform.position.x + fourthtance,Ist[i].transform.position.y,Ist[i].transform.position.z);
						fourthtance += Objdistance;
					}

				}
				break;
			// Same layout as the horizontal case but along y, so index 0 ends lowest.
			case ArrangeType.CentreArrangeVertical :       // 每次生成个数随机数，居中排列(垂直的)
				if(Ist.Count == 1)
					return;
				// 1.数量为偶数个
				if (Ist.Count % 2 == 0)  
				{
					//先起步为中间两个物体的距离的一半的长度，往左边进行发展
					float Firstdistance = Objdistance / 2;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--)
					{
						if (i == Ist.Count / 2 - 1) 
						{
							if (IsTween) 
								iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("y", Ist [Ist.Count / 2 - 1].transform.position.y - (Firstdistance), "time", 1f,"easeType",iTween.EaseType.linear));
							else                                  
								Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x, Ist [Ist.Count / 2 - 1].transform.position.y - (Firstdistance), Ist [Ist.Count / 2 - 1].transform.position.z);
							Firstdistance += Objdistance; 
						} 
						else 
						{                                         
							if (IsTween) 
								iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y - Firstdistance, "easeType", iTween.EaseType.linear, "time", 1f));
							else                                  
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - Firstdistance, Ist [i].transform.position.z);
							Firstdistance += Objdistance;
						}

					}
					float Secondtance = Objdistance / 2;
					//起步中间两个物体的距离的一半的长度开始往右边发展
					for (int i = Ist.Count / 2; i < Ist.Count; i++) 
					{
						//刚生成第一个物体的距离
						if (i == Ist.Count / 2) 
						{
							if (IsTween) 
								iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("y", Ist [Ist.Count / 2].transform.position.y + Secondtance, "easeType", iTween.EaseType.linear,"time",1f));
							else                                      
								Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x, Ist [Ist.Count / 2].transform.position.y + Secondtance, Ist [Ist.Count / 2].transform.position.z);
							Secondtance += Objdistance; 
						} 
						else 
						{                                           
							if (IsTween) 
								iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y + Secondtance, "easeType", iTween.EaseType.linear,"time",1f));
							else                                 
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + Secondtance, Ist [i].transform.position.z);
							Secondtance += Objdistance;
						}

					}
				}
				// 2.数量为奇数个
				else  
				{
					//中间字的距离
					float thirdtance = Objdistance;
					//先起步为中间的物体的距离的一半的长度，往左边进行发展
					for (int i = Ist.Count / 2 - 1; i >= 0; i--)
					{
						if (IsTween) 
							iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y - thirdtance, "easeType", iTween.EaseType.linear, "time", 1f));
						else                                  
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - thirdtance, Ist [i].transform.position.z);
						thirdtance += Objdistance;
					}
					float fourthtance = Objdistance;
					//起步中间两个物体的距离的一半的长度开始往右边发展
					for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
					{
						if (IsTween) 
							iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y + fourthtance, "easeType", iTween.EaseType.linear, "time", 1f));
						else 
							Ist [i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y + fourthtance,Ist[i].transform.position.z);
						fourthtance += Objdistance;
					}

				}
				break;
			default :
				break;
			}             
		}
		else
		{
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	/// <summary>
	/// Rebuilds every line on each call. ClearLine drops the previous frame's lines, then one
	/// segment runs from obj, shifted OffsetX to the right, to each list object, shifted by
	/// OffsetTargetX and 0.2 down.
	/// </summary>
	void SetLine(GameObject obj,List<GameObject> objList,float OffsetX,float OffsetTargetX)
	{
		ClearLine();
		for (int i = 0; i < objList.Count; i ++)
		{
			m_linePos[0] = new Vector2(obj.transform.position.x + OffsetX, obj.transform.position.y);
			m_linePos[1] = new Vector2(objList[i].transform.position.x + OffsetTargetX, objList[i].transform.position.y - 0.2f);

			m_line = new VectorLine("line",m_linePos,p_defaultMaterial,0.05f,LineType.Discrete,Joins.Weld);
			m_line.drawTransform = transform;

			m_line.color = new Color32(60,120,210,255);
			m_line.Draw();
			m_listLines.Add(m_line);
		}

		// Switches the VectorCanvas to world space at sorting order 6, so the lines sort among the
		// scene's sprites.
		if(GameObject.Find("VectorCanvas"))
		{
			GameObject temp = GameObject.Find("VectorCanvas");
			temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			temp.GetComponent<Canvas>().sortingLayerName = "Default";
			temp.GetComponent<Canvas>().sortingOrder = 6;
		}
	}

	void ClearLine()
	{
		// Leaves m_listLines empty, so the next SetLine starts with no lines.
		for (int i = 0; i < m_listLines.Count; i ++)
		{
			VectorLine.Destroy(m_listLines);
		}
		m_listLines.Clear();
	}

	/// <summary>
	/// Ignored while an animation runs. Otherwise the test is rebuilt from the same picks, because
	/// m_currentTest is unchanged.
	/// </summary>
	void RedoCurrentTest()
	{
		if (!m_duringAnimation) 
		{
			ChangeiOSConfirmButton (false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}

	/// <summary>
	/// Touch flow: down on a number button lights its Rim and marks it pending, and exit while
	/// pending clears the Rim. Up on a still-pending button keeps the Rim lit and starts HideBtn
	/// 0.3 seconds later. Down on the confirm button only calls ChangeiOSConfirmButton(false).
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		switch(eventString)
		{
		case "enter":
			break;
		case "exit":
			if (sender != p_iOSConfirmButton) 
			{
				// MouseActions has just set m_buttonName to this sender, so the parent check
				// filters out everything that is not a number button.
				if (m_buttonName.transform.parent.name == "NumberButtonGroup" && m_IsSelectButtonClick == m_buttonName)
				{
					m_IsSelectButtonClick = null;
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (false);

				}
			}
			break;
		case "down":
			if (sender == p_iOSConfirmButton) 
			{
				ChangeiOSConfirmButton (false);

			} else {
				if (m_buttonName.transform.parent.name == "NumberButtonGroup")
				{
					m_IsSelectButtonClick = m_buttonName;
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				}
			}
			break;
		case "up":
			if (sender != p_iOSConfirmButton) 
			{
				if (m_buttonName.transform.parent.name == "NumberButtonGroup") 
				{
					if (m_IsSelectButtonClick != null) 
					{
						m_IsSelectButtonClick = null;
						m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
						m_duringAnimation = true;
						Invoke ("HideBtn", 0.3f);
					}

				}

			}
			break;
		default:
			break;
		}
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is dropped entirely during the click animation, and also when the base handler
		// leaves the section blocked.
		if (m_duringAnimation)
			return;

		base.MouseActions(sender, eventString);
		if (p_blocked)
			return;

		if (sender == p_redo && eventString == "down") 
		{
			RedoCurrentTest();
		}

		// Status bar children are left to the base handler and never become m_buttonName.
		if (sender.transform.parent == p_statusBar.transform) 
		{
			return;
		}
		if (sender != p_iOSConfirmButton) 
		{
			m_buttonName = sender;
		}
		// Tablets use the press-and-release flow. Otherwise hovering toggles the Rim, and a single
		// down starts the selection.
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions (sender, eventString);
		}
		else
		{
			switch(eventString)
			{
			case "enter":
				if(m_buttonName.transform.parent.name == "NumberButtonGroup")
				{
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				}
				break;
			case "exit":
				if (m_buttonName.transform.parent.name == "NumberButtonGroup")
				{
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (false);
				}
				break;
			case "down":
				if (m_buttonName.transform.parent.name == "NumberButtonGroup")
				{
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
					// Set before the delayed HideBtn, so further clicks during the 0.3 second gap
					// are ignored.
					m_duringAnimation = true;
					Invoke ("HideBtn", 0.3f);
				}

				break;
			default:
				break;
			}
		}
	}

	void HideBtn()
	{
		// Every number button except the chosen one shrinks to zero and is deactivated through
		// Hide. The chosen one loses its Rim, stores its parsed name as the count, and after one
		// second moves to the column's goal dot at speed 6; a button named 7 later yields seven
		// angle buttons.
		for (int i = 0; i < m_NumberButtonIst.Count; i++) 
		{
			if (m_NumberButtonIst [i] != m_buttonName) 
			{
				iTween.ScaleTo (m_NumberButtonIst [i], iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_NumberButtonIst [i], "oncompletetarget", this.gameObject));
			} 
			else 
			{
				m_CurrentClickTarget = m_NumberButtonIst [i];
				m_CurrentClickTargetNumber = int.Parse (m_CurrentClickTarget.name);
				m_CurrentClickTarget.transform.Find ("Rim").gameObject.SetActive (false);
				iTween.MoveTo (m_CurrentClickTarget, iTween.Hash ("position", m_NumberButtonGoalDot.transform.position, "speed",6, "delay", 1, "easeType", iTween.EaseType.linear, "oncomplete", "MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget, "oncompletetarget", this.gameObject));
			}
		}
	}

	void Hide(GameObject I)
	{
		I.SetActive (false);
	}

	void MoveCurrentNumberButton(GameObject I)
	{
		// Fades and hides the button's Idle sprite. MoveTarget starts one second later, whether or
		// not the fade has finished.
		iTween.ColorTo(I.transform.Find ("Idle").gameObject,iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",I.transform.Find("Idle").gameObject,"oncompletetarget",this.gameObject));
		Invoke ("MoveTarget", 1f);
	}

	void MoveTarget()
	{
		// Only the shape's tween carries a callback, so MoveTargetAfter runs once. The background
		// frame moves the same 2 units at the same speed and delay, so it stays aligned.
		m_CurrentClickTarget.transform.Find ("Text/NumberText").GetComponent<TextMesh> ().color = new Color32 (80, 166, 255, 255);
		m_CurrentClickTarget.transform.Find ("Text/TypeText").GetComponent<TextMesh> ().color = new Color32 (80, 166, 255, 255);
		iTween.MoveBy (m_ELASTargetObject, iTween.Hash ("x", -2f, "speed",3.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "MoveTargetAfter", "oncompletetarget", this.gameObject));       
		iTween.MoveBy (m_ELASTargetObjectBG, iTween.Hash ("x", -2f, "speed",3.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
	}

	void MoveTargetAfter()
	{
		// Fades out and hides the background frame, then lifts the number text to y 1 before
		// AgainMoveText runs.
		iTween.ColorTo (m_ELASTargetObjectBG, iTween.Hash ("a", 0, "time", 0.5f,"delay",0.5f,"oncomplete","Hide","oncompleteparams",m_ELASTargetObjectBG,"oncompletetarget",this.gameObject));
		m_CurrentClickTarget.transform.Find ("Text/TypeText").GetComponent<TextMesh> ().color = new Color32 (51,51,51,255);
		iTween.MoveTo (m_CurrentClickTarget.transform.Find ("Text/NumberText").gameObject, iTween.Hash ("y",1f, "time", 1f, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "AgainMoveText", "oncompletetarget", this.gameObject));

	}

	void AgainMoveText()
	{
		// Shows the button's name, which is the count, as the number text, then moves the type
		// text to (-3,1,0). Its completion reaches ProduceMeasureTarget after a further 0.5
		// seconds.
		m_CurrentClickTarget.transform.Find ("Text/NumberText").GetComponent<TextMesh> ().text = m_CurrentClickTarget.name;
		m_CurrentClickTarget.transform.Find ("Text/NumberText").GetComponent<TextMesh> ().color = new Color32 (51,51,51,255);
		m_CurrentClickTarget.transform.Find ("Text/TypeText").GetComponent<TextMesh> ().color = new Color32 (80, 166, 255, 255);
		iTween.MoveTo (m_CurrentClickTarget.transform.Find ("Text/TypeText").gameObject, iTween.Hash ("position",new Vector3(-3f,1,0), "time", 1f, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeProduceMeasureTarget", "oncompletetarget", this.gameObject));
	}

	void InvokeProduceMeasureTarget()
	{
		Invoke ("ProduceMeasureTarget", 0.5f);
	}
		
	void ProduceMeasureTarget()
	{
		// Spawns as many angle buttons as the chosen number, centered vertically around (-3,1.2),
		// and turns on the connecting lines. It then sorts the buttons into matched and surplus
		// and starts their flight to the shape.
		m_CurrentClickTarget.transform.Find ("Text/TypeText").gameObject.SetActive (false);
		InitSelectTarget (m_CurrentClickTargetNumber,new Vector3(-3,1.2f,0),1);
		m_IsSetLine = true;
		Distinguish_Right_Error_Dot ();
		StartCoroutine (MoveToTargetRelativelyTargetDot ());
	}

	//判断正确的目标点和错误的目标点
	void Distinguish_Right_Error_Dot()
	{
		//目标个数小于等于目标点时
		if (m_SelectTargetIst.Count <= m_AllTargetDotIst.Count) 
		{
			// Buttons match target dots in list order. With at most as many buttons as dots, all
			// are matched and none are surplus; for 5 dots, 4 buttons give 4 matched and 0
			// surplus.
			for (int i = 0; i < m_SelectTargetIst.Count; i++) 
			{
				m_RightTargetIst.Add (m_SelectTargetIst [i]);
			}
		}
		//目标个数大于目标点时
		else  
		{
			// More buttons than dots: the first dot-count buttons are matched and the rest become
			// surplus, so 7 buttons against 5 dots give 5 matched and 2 surplus.
			for (int i = 0; i < m_AllTargetDotIst.Count; i++) 
			{
				m_RightTargetIst.Add (m_SelectTargetIst [i]);
			}
			for(int i = m_AllTargetDotIst.Count; i < m_SelectTargetIst.Count;i++)	
			{
				m_ErrorTargetIst.Add (m_SelectTargetIst [i]);
			}
		}
	}

	//移动到与目标点相对的位置
	IEnumerator MoveToTargetRelativelyTargetDot()
	{
		// Keeps the lines for one second while the centering tweens run. m_IsSetLine must turn
		// false before ClearLine, or the next Update would draw the lines again. The number text
		// then fades to alpha 0.2.
		yield return new WaitForSeconds (1f);
		m_IsSetLine = false;
		ClearLine ();
		iTween.ColorTo (m_CurrentClickTarget.transform.Find ("Text/NumberText").gameObject, iTween.Hash ("a",0.2f, "time", 1, "delay", 0.5f));
		//遍历两个列表 发送相对目标点的指令 
		MoveRightTargetList (m_RightTargetIst, m_AllTargetDotIst);

	}

	//正确的物体列表移动
	void MoveRightTargetList(List<GameObject> Ist,List<GameObject> targetIst)
	{
		// Needs targetIst to have at least Ist.Count entries, which Distinguish_Right_Error_Dot
		// guarantees. Delays grow 0.1 seconds per index, so the last button finishes last, and
		// only its tween calls ShowRelativelyTarget once all have arrived. Each button also turns
		// to its dot's rotation.
		for (int i = 0; i < Ist.Count; i++) 
		{
			if (i == (Ist.Count - 1)) {
				iTween.MoveTo (Ist [i], iTween.Hash ("position", targetIst [i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f,"easeType",iTween.EaseType.linear, "oncomplete", "ShowRelativelyTarget", "oncompletetarget", this.gameObject));
			} else {
				iTween.MoveTo (Ist [i], iTween.Hash ("position", targetIst [i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f,"easeType",iTween.EaseType.linear));

			}
			iTween.RotateTo (Ist [i], iTween.Hash ("rotation", targetIst [i].transform.eulerAngles, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
		}
	}

	void ShowRelativelyTarget()
	{
		// Fades each matched button's Enter sprite out and fades its Target child, which holds the
		// angle copy, in from alpha 0. The last button's fade-in triggers
		// MoveToTargetRelativelyCloseDot.
		for (int i = 0; i < m_RightTargetIst.Count; i++) {
			iTween.ColorTo (m_RightTargetIst[i].transform.Find ("Enter").gameObject, iTween.Hash ("a", 0, "time", 1f, "delay", 0.5f,"easetype",iTween.EaseType.linear));
			m_RightTargetIst [i].transform.Find ("Target").gameObject.SetActive (true);
			if (i == (m_RightTargetIst.Count - 1)) {
				iTween.ColorFrom (m_RightTargetIst [i].transform.Find ("Target").gameObject, iTween.Hash ("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear,"oncomplete","MoveToTargetRelativelyCloseDot","oncompletetarget",this.gameObject));
			} else {
				iTween.ColorFrom (m_RightTargetIst [i].transform.Find ("Target").gameObject, iTween.Hash ("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}

	void MoveToTargetRelativelyCloseDot()
	{
		// All matched buttons share one delay and duration here, so the last button's callback
		// reaches TargetJudge once they all settle on their close dots. There must be at least as
		// many close dots as matched buttons.
		for (int i = 0; i < m_RightTargetIst.Count; i++) 
		{

			if (i == (m_RightTargetIst.Count - 1)) 
			{
				iTween.MoveTo (m_RightTargetIst [i], iTween.Hash ("position", m_AllCloseDotIst [i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear,"oncomplete","TargetJudge","oncompletetarget",this.gameObject));
			} 
			else 
			{
				iTween.MoveTo (m_RightTargetIst [i], iTween.Hash ("position", m_AllCloseDotIst [i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
			}
			iTween.RotateTo (m_RightTargetIst [i], iTween.Hash ("rotation", m_AllCloseDotIst [i].transform.eulerAngles, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
		}

	}

	//判断正确的个数是否和所有目标点个数相同判断正确与否
	void TargetJudge()
	{
		// Compares the matched buttons with the close dots. Equal counts reveal the shape, and
		// ErrorJudge checks for surplus buttons 3.5 seconds later. Fewer matched buttons means the
		// chosen number was smaller than the dot count, so the buttons flicker before the failure
		// drop.
		if (m_RightTargetIst.Count == m_AllCloseDotIst.Count) 
		{
			// The shape's Target sprite fades in after 0.5 seconds and its Fill after 2 seconds;
			// its Rim and the matched buttons fade out after 1 second.
			m_ELASTargetObject.transform.Find ("Target").gameObject.SetActive (true);
			iTween.ColorFrom (m_ELASTargetObject.transform.Find ("Target").gameObject, iTween.Hash ("a",0,"time",0.5f,"delay",0.5f));
			//变实后visual移动到目标的位置
			m_ELASTargetObject.transform.Find ("Fill").gameObject.SetActive(true);
			iTween.ColorFrom (m_ELASTargetObject.transform.Find ("Fill").gameObject, iTween.Hash ("a",0,"time",1,"delay",2,"easeType",iTween.EaseType.linear));
			//设置刷子层的显示隐藏------刷子层循环闪烁
			iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject,iTween.Hash("a",0,"time",0.5f,"delay",1,"oncompete","Hide","oncompleteparams",m_ELASTargetObject.transform.Find("Rim").gameObject, "oncompletetarget",this.gameObject));
			//把正确的物体按钮灭掉
			for (int i = 0; i < m_RightTargetIst.Count; i++) 
			{
				iTween.ColorTo(m_RightTargetIst[i],iTween.Hash("a",0,"time",0.5f,"delay",1,"oncompete","Hide","oncompleteparams",m_RightTargetIst[i],"oncompletetarget",this.gameObject));
			}
			//放下错误物体判断是否错误
			Invoke ("ErrorJudge", 3.5f);
		} 
		else if(m_RightTargetIst.Count < m_AllCloseDotIst.Count) 
		{
			// In angle mode, the flicker colors the AngleTarget copy under each button, because
			// the buttons' Enter sprites were already faded out.
			if (m_CurrentType [m_currentTest] == 0) 
			{
				StartCoroutine (ErrorFlicker (m_RightTargetIst, "Enter", 0.25f));
			} 
			else if (m_CurrentType [m_currentTest] == 1) 
			{
				StartCoroutine (ErrorFlicker (m_RightTargetIst, "Target/AngleTarget", 0.25f));
			}
		}
	}

	void ErrorJudge()
	{
		// Surplus buttons mean the chosen number exceeded the dot count, so they flicker and drop.
		// With none, the test counts as correct and Finish follows after 0.5 seconds.
		if (m_ErrorTargetIst.Count > 0)
		{
			StartCoroutine (ErrorFlicker (m_ErrorTargetIst, "Enter", 0.25f));
		} 
		else 
		{
			m_currentTestIsCorrect = true;
			InvokeFinish ();
		}
	}

	IEnumerator ErrorFlicker(List<GameObject> Ist,string Path,float FlickerTime)
	{
		// Waits 1.5 seconds, then sets the sprite at Path to the error, change and error colors at
		// FlickerTime steps, then calls ErrorDropOut; with 0.25 the whole sequence takes 2.25
		// seconds. Every object needs a SpriteRenderer at Path.
		yield return new WaitForSeconds (1.5f);
		for(int i = 0;i < Ist.Count;i ++)
		{
			Ist [i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		for(int i = 0;i < Ist.Count;i ++)
		{
			Ist [i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetChangeColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		for(int i = 0;i < Ist.Count;i ++)
		{
			Ist [i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		ErrorDropOut (m_CurrentType[m_currentTest]);
	}


	void ErrorDropOut(int type)
	{
		// Always marks the test failed. With too few buttons, the shape and the whole button group
		// fall, the group one unit lower than the shape, and the group's tween calls InvokeFinish.
		// Otherwise only the surplus buttons fall.
		m_currentTestIsCorrect = false;
		if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
		{
			// The beacon spot is set at the left edge of the shape's Target sprite, at y 0.
			m_ErrorGoalDot.transform.position = new Vector3 (m_ELASTargetObject.transform.Find ("Target").GetComponent<SpriteRenderer> ().bounds.min.x, 0, 0);
			// Resting height is the ground's center y plus half the height of the shape's Target
			// sprite.
			float Dis_PlayerToGround = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;
			iTween.MoveTo (m_ELASTargetObject, iTween.Hash ("y",	Dis_PlayerToGround, "time",1, "delay", 0.5f, "easeType",  iTween.EaseType.easeInBack));
			iTween.MoveTo(m_SelectTargetGroup,iTween.Hash("y",Dis_PlayerToGround - 1,"time",1,"delay",0.5f,"easeType",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",this.gameObject));
		}
		else if(type == 0)
		{
			// m_ErrorTargetIst[0] exists here, because this branch is reached only from
			// ErrorJudge, which requires surplus buttons.
			m_ErrorGoalDot.transform.position = new Vector3 (-3.1f - m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer> ().bounds.extents.y, 0, 0);
			float Dis_PlayerToGround = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.x;
			// Button i lands i*0.14 above the first and starts i*0.1 seconds later, so three
			// buttons land at offsets 0, 0.14 and 0.28. The last one finishes last, and only its
			// tween calls InvokeFinish.
			for(int i = 0;i < m_ErrorTargetIst.Count;i ++)
			{
				if (i == 0)
				{
					if (i == m_ErrorTargetIst.Count - 1) 
					{
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", Dis_PlayerToGround, "time",1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					} 
					else 
					{
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", Dis_PlayerToGround, "time",1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				}
				else 
				{
					if (i == m_ErrorTargetIst.Count - 1) 
					{
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", Dis_PlayerToGround + i * 0.14f, "time",1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					} 
					else 
					{
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", Dis_PlayerToGround + i * 0.14f, "time",1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				}
			}
		}
		else if(type == 1)
		{
			// Same stacking as mode 0, but with a step of 0.18 and the Enter sprite's full height
			// as the resting offset; four buttons land at 0, 0.18, 0.36 and 0.54 above it.
			m_ErrorGoalDot.transform.position = new Vector3 (-3.1f - m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer> ().bounds.extents.x, 0, 0);
			float Dis_PlayerToGround = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;
			for(int i = 0;i < m_ErrorTargetIst.Count;i ++)
			{
				if (i == 0)
				{
					if (i == m_ErrorTargetIst.Count - 1) 
					{
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", Dis_PlayerToGround, "time",1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					} 
					else 
					{
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", Dis_PlayerToGround, "time",1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				}
				else 
				{
					if (i == m_ErrorTargetIst.Count - 1) 
					{
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", Dis_PlayerToGround + i * 0.18f, "time",1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					} 
					else 
					{
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", Dis_PlayerToGround + i * 0.18f, "time",1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				}
			}
		}
	}

	void InvokeFinish()
	{
		// Adds a 0.5 second pause; the success path and every drop path end here.
		Invoke ("Finish", 0.5f);
	}

	void Finish()
	{
		// On success, m_currentTest advances before the progress is computed, so the third correct
		// test reports 3/7, about 0.43. On failure, the beacon appears and m_currentTest stays
		// put, so the same picks return.
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) 
		{
			m_currentTest++;
			float currentMapProgress = (float) m_currentTest / (float) m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess(currentMapProgress);
		} 
		else 
		{
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}

	void FailedEffect()
	{
		// m_ErrorGoalDot still holds the spot ErrorDropOut chose: the shape's left edge, or a
		// point left of x -3.1 when surplus buttons fell.
		p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
	}

	void ClearALLTarget()
	{
		// Destroys the per-test objects and empties every list the build steps only ever append
		// to. Without the Clear calls, a rebuild would keep references to destroyed buttons and
		// inflate the counts TargetJudge compares. The ground and ELASFunctionGot persist.
		if (m_ELASTargetObjectBG != null) 
		{
			Destroy (m_ELASTargetObjectBG);
		}
		if (m_ELASTargetObject != null) 
		{
			Destroy (m_ELASTargetObject);
		}

		if (m_SelectTargetGroup != null) 
		{
			Destroy (m_SelectTargetGroup);
		}
		if (m_TargetButtonGroup != null) 
		{
			Destroy (m_TargetButtonGroup);
		}
		if (m_NumberButtonGroup != null) 
		{
			Destroy (m_NumberButtonGroup);
		}

		m_SelectTargetIst.Clear ();
		m_NumberButtonIst.Clear ();
		m_AllTargetDotIst.Clear ();
		m_AllCloseDotIst.Clear ();
		m_RightTargetIst.Clear ();
		m_ErrorTargetIst.Clear ();
	}

	protected override void NewTest()
	{
		// Rebuilds for the current m_currentTest: the next test after a success, the same test
		// after a redo or failure. m_duringAnimation is cleared here, which reopens input.
		ClearALLTarget ();
		m_duringAnimation = false;
		m_IsSelectButtonClick = null;
		BuildSectionUI ();

	}

}
