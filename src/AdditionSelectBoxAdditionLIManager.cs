/*
 * Runs one addition exercise on a conveyor scene. Each test shows an addend group and an augend
 * group of cube targets, and the player picks a count from a row of eleven select targets numbered
 * 0 to 10. Start loads prefabs, sets fonts and background, draws seven random addend/augend pairs
 * and builds the scene. Mouse or tablet events then highlight a count, and a press locks input and
 * starts a chain of iTween and Invoke callbacks that turns the equation into cubes. The chain ends
 * in ClickAndStartAI, which loads the chosen cubes onto the conveyor, compares the pick with the
 * cube total and calls the base success or failure handlers; NewTest tears down every per-test
 * object and rebuilds the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class AdditionSelectBoxAdditionLIManager : SectionManager
{
	/// <summary>
	/// Last sender of a mouse event other than the confirm button. On tablets the confirm press
	/// reuses it, so an earlier enter on a select target must have set it.
	/// </summary>
	GameObject m_buttonName;
	/// <summary>
	/// Layout modes for the arrange helpers. Each helper handles only some of them: the
	/// six-argument ArrangeTarget the two MoreRow cases, the four-argument one the two OneRow
	/// cases, CentreArrangeTarget the two Centre cases. Any other value leaves positions unchanged.
	/// </summary>
	enum ArrangeType
	{
		OneRowRandomNumHorizontal,  //行随机数 横排
		OneRowRandomNumVertical,    //行随机数 纵排
		CentreArrangeHorizontal,    //中心对齐 横排
		CentreArrangeVertical,      //中心对齐 纵排
		MoreRowFixedNumHorizontal, //指定数值的多行排列(先行后列)
		MoreRowFixedNumVertical,    //指定数值的多行排列(先列后行) 
	};

	/// <summary>
	/// The count currently picked. It equals the name and list index of the chosen select target,
	/// and 0 means the cancel button.
	/// </summary>
	int m_buttonNumber = 0;
	/// <summary>
	/// Horizontal spacing between neighbouring cubes and select targets, fixed to 1.2 in
	/// InitBackGround.
	/// </summary>
	float m_targetBorderX = 0f;

	/// <summary>
	/// Height of the select target's Idle sprite, set in InitBackGround. It is used as the vertical
	/// spacing and, halved, as the offset to a target's top edge.
	/// </summary>
	float m_targetBorderY = 0f;

	/// <summary>
	/// One addend and one augend per test, indexed by m_currentTest. They are filled once in
	/// InitGameVariables, so a redo rebuilds the same pair.
	/// </summary>
	int[] m_AddendNumbers;

	int[] m_AugendNumbers;

	int m_TempAddendNumber;
	int m_TempAugendNumber;

	//其他可以选择的框
	float m_TextOffset = 0.065f;

	/// <summary>
	/// Number of numbered select targets. It must already be 10 when InitPritAndAllDot centres the
	/// select row with it.
	/// </summary>
	int m_tempNum;
	//其他可以选择的框

	int m_maxTest = 7;
	int m_currentLevel;
	int m_currentTest;
	/// <summary>
	/// Set to whether the pick equals the cube total just before ClickAndStartAI runs; Finish reads
	/// it.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// True from the commit in HideUnnecessaryTarget until NewTest. While it is set, MouseActions
	/// returns at once for every event.
	/// </summary>
	bool m_duringAnimation = false;
	/// <summary>
	/// While true, Update moves the number panel over the select target for m_buttonNumber every
	/// frame.
	/// </summary>
	bool m_IsRefurbish = false;
	/// <summary>
	/// Marks a result with leftover cubes or a cancel pick. It makes InvokeFinish send
	/// m_ErrorSelectRightIst to the error goal and FailedEffect put the beacon there.
	/// </summary>
	bool m_IsError = false;

	GameObject m_SelectBoxAdditionCubeTargetPrefab;
	GameObject m_SelectBoxAdditionNumberPanelPrefab;
	GameObject m_SelectBoxAdditionSelectTargetPrefab;
	GameObject m_SelectBoxAdditionFunctionGotPrefab;
	GameObject m_SelectBoxAdditionCancelButtonPrefab;
	GameObject m_SelectBoxAdditionLITextMeshPrefab;
	GameObject m_SelectBoxAdditionMachinePrefab;
	GameObject m_SelectBoxAdditionIlluminationPrefab;
	GameObject m_SelectBoxAdditionShelfPrefab;

	GameObject m_SelectBoxAdditionShelf;
	GameObject m_SelectBoxAdditionIllumination;
	GameObject m_SelectBoxAdditionMachine;
	GameObject m_SelectBoxAdditionMachine_Wheel;
	GameObject m_SelectBoxAdditionMachine_Conveyor;

	GameObject m_GreenGround;
	GameObject m_SelectBoxAdditionCubeTarget;
	GameObject m_SelectBoxAdditionNumberPanel;
	GameObject m_SelectBoxAdditionSelectTarget;
	GameObject m_SelectBoxAdditionFunctionGot;
	GameObject m_SelectBoxAdditionNumberPanelText;
	GameObject m_SelectBoxAdditionCancelButton;
	GameObject m_SelectBoxAdditionAddendTextMesh;
	GameObject m_SelectBoxAdditionAugendTextMesh;
	GameObject m_SelectBoxAdditionOperatorTextMesh;

	GameObject m_EquationGroup;
	GameObject m_SelectBoxAdditionCubeTargetGroup;
	GameObject m_SelectBoxAdditionSelectTargetGroup;
	GameObject m_SelectBoxAdditionShelfGroup;
	/// <summary>
	/// Index 0 is the cancel button and indices 1 to 10 are the numbered targets, so an index
	/// equals the count its target stands for.
	/// </summary>
	List<GameObject> m_SelectTargetIst = new List<GameObject>();
	List<GameObject> m_AddendTargetIst = new List<GameObject>();
	List<GameObject> m_AugendTargetIst = new List<GameObject>();
	/// <summary>
	/// All cubes of the test, addend cubes first and augend cubes after, in the order InitTarget
	/// appends them.
	/// </summary>
	List<GameObject> m_SumTargetIst = new List<GameObject>();
	/// <summary>
	/// Split of m_SumTargetIst made on commit: the first m_buttonNumber cubes, and the rest.
	/// </summary>
	List<GameObject> m_SelectRightIst = new List<GameObject>();
	List<GameObject> m_ErrorSelectRightIst = new List<GameObject>();
	/// <summary>
	/// One shadow per cube. Each shadow is first a child of its cube and is later moved under the
	/// shelf group.
	/// </summary>
	List<GameObject> m_ShelfIst = new List<GameObject>();
	/// <summary>
	/// Filled from the text prefab's MoveDot children, one per unit of the number, in the same
	/// index order as the cube lists; the dots are tweened out to the cubes while lines are drawn
	/// to them.
	/// </summary>
	List<GameObject> m_AddendDotIst = new List<GameObject>();//产生加数的薄片位置列表
	List<GameObject> m_AugendDotIst = new List<GameObject>();

	/// <summary>
	/// Marker children of the FunctionGot object; the other code reads them to place cubes, select
	/// targets, panel and beacon.
	/// </summary>
	GameObject m_SelectTargetGoalDot;
	GameObject m_AddendGoalDot;
	GameObject m_AugendGoalDot;
	GameObject m_ErrorGoalDot;
	GameObject m_RightGoalDot;
	GameObject m_AddendTextGoalDot;
	GameObject m_AugendTextGoalDot;

	//绘制的线
	VectorLine m_line;//produce target line
	/// <summary>
	/// Lines drawn in the current frame. They are destroyed and rebuilt on every SetLine call.
	/// </summary>
	List<VectorLine> m_listLines = new List<VectorLine>();// line list
	/// <summary>
	/// Two-point buffer reused for each line; each VectorLine is built from its current contents.
	/// </summary>
	List<Vector2> m_linePos = new List<Vector2>() { Vector2.zero, Vector2.zero };
	/// <summary>
	/// Set while dots travel out of the addend or augend text. Update redraws the lines from that
	/// text to its dots each frame while the flag is set.
	/// </summary>
	bool m_IsAddProduceLine= false;
	bool m_IsAugProduceLine = false;
	//绘制的线

	GameObject m_BackGroundPrefab;
	GameObject m_BackGround;
	GameObject m_BackGroundTop;

	/// <summary>
	/// The order matters. Prefabs must be loaded before InitAllfont edits them. InitBackGround must
	/// create FunctionGot and measure m_targetBorderY before BuildSectionUI places the goal dots.
	/// InitGameVariables must fill the number arrays that BuildSectionUI reads.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		m_currentTest = 0;

		LoadAssetBundle();
		InitAllfont();
		InitBackGround();
		InitGameVariables(); // initialize the game varibales

		BuildSectionUI(); // build the scene for the current game
	}

	void Update()
	{
		// None of the per-frame work runs while the base class reports the section as blocked.
		if (!p_blocked)
		{
			if (m_IsRefurbish)
			{
				RefurbishNumPanel(m_buttonNumber);
			}
			if (m_IsAddProduceLine)
			{
				// Redraws from 0.3 below the text object's origin to every dot, so the lines keep
				// up with dots that iTween is moving.
				SetLine(m_SelectBoxAdditionAddendTextMesh, m_AddendDotIst,-0.3f,0);
			}
			if (m_IsAugProduceLine)
			{
				SetLine(m_SelectBoxAdditionAugendTextMesh, m_AugendDotIst,-0.3f,0);
			}
		}
	}

	/// <summary>
	/// Moves the panel over select target Int (x only, y kept) and writes Int on it. Int must be 0
	/// to 10 because it indexes m_SelectTargetIst.
	/// </summary>
	void RefurbishNumPanel(int Int)
	{
		m_SelectBoxAdditionNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int].transform.position.x, m_SelectBoxAdditionNumberPanel.transform.position.y, 0);
		m_SelectBoxAdditionNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
	}

	/// <summary>
	/// Loads the prefabs by name from the base class's asset bundle; every later Instantiate call
	/// in this class uses these fields.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_SelectBoxAdditionLITextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionLITextMesh");
		m_SelectBoxAdditionCubeTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionCubeTarget");
		m_SelectBoxAdditionNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionNumberPanel");

		m_SelectBoxAdditionFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionFunctionGot");
		m_SelectBoxAdditionSelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionSelectTarget");
		m_SelectBoxAdditionCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionCancelButton");

		m_SelectBoxAdditionIlluminationPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionIllumination");
		m_SelectBoxAdditionMachinePrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionMachine");
		m_SelectBoxAdditionShelfPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionShelf");

		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_0009");
	}

	/// <summary>
	/// Edits the prefab assets themselves, so every later instance of the number panel and the text
	/// mesh inherits the default Chinese font. The renderer material is set to that font's material
	/// alongside it.
	/// </summary>
	void InitAllfont()
	{
		m_SelectBoxAdditionNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_SelectBoxAdditionNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_SelectBoxAdditionLITextMeshPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_SelectBoxAdditionLITextMeshPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_SelectBoxAdditionLITextMeshPrefab.transform.Find("MoveText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_SelectBoxAdditionLITextMeshPrefab.transform.Find("MoveText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// All seven pairs are drawn up front, before the first test is built.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_AddendNumbers = new int[m_maxTest];
		m_AugendNumbers = new int[m_maxTest];


		bool IsOk = false;
		bool IsOk2 = false;
		for (int i = 0; i < m_maxTest; i++)
		{
			IsOk = true;
			while (IsOk)
			{
				// Integer Random.Range excludes the upper bound, so addends are 1 to 9. The loop
				// redraws until the value differs from the previous test's addend: after a 4, any
				// of 1 to 3 or 5 to 9 is accepted.
				m_TempAddendNumber = Random.Range(1, 10);
				if (i == 0)
				{
					m_AddendNumbers[i] = m_TempAddendNumber;
					IsOk = false;
				}
				else
				{
					if (m_AddendNumbers[i - 1] != m_TempAddendNumber)
					{
						m_AddendNumbers[i] = m_TempAddendNumber;
						IsOk = false;
					}
				}
			}

			IsOk2 = true;
			while (IsOk2)
			{
				// Augends are 1 to 6 and are redrawn until the sum is at most 10. An addend of 9
				// therefore forces an augend of 1, while an addend of 4 allows any of 1 to 6.
				m_TempAugendNumber = Random.Range(1, 7);
				if (m_AddendNumbers[i] + m_TempAugendNumber <= 10)
				{
					m_AugendNumbers[i] = m_TempAugendNumber;
					IsOk2 = false;
				}
			}
		}
		// Select row size read by InitPritAndAllDot before InitSelectTarget sets it again.
		m_tempNum = 10;

	}

	/// <summary>
	/// Copies sprites from the background prefab onto the scene's existing object named Background
	/// instead of instantiating the prefab.
	/// </summary>
	void ChangeBackGround(GameObject BG)
	{
		//得到背景Sprite
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

		// An optional Top child becomes a separate overlay at sorting order 90. It is parented to
		// the background with its top edge at local y 6, so its y is 6 minus half its height.
		if (BG.transform.Find("Top") != null)
		{
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;

			m_BackGroundTop.transform.parent = m_BackGround.transform;
			m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	/// <summary>
	/// Y = 6 serves as the top edge of the view. The status bar and the lighting are each placed
	/// half their height below it, so their top edges touch it.
	/// </summary>
	void InitBackGround()
	{
		ChangeBackGround(m_BackGroundPrefab);

		float Y = 6f;
		p_statusBar.transform.position = new Vector3(0, Y - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);

		//灯光
		m_SelectBoxAdditionIllumination = Instantiate(m_SelectBoxAdditionIlluminationPrefab);
		m_SelectBoxAdditionIllumination.name = "Illumination";
		m_SelectBoxAdditionIllumination.transform.localScale = new Vector3(1f, 1f, 1f);//灯光 放缩比例
		m_SelectBoxAdditionIllumination.transform.position = new Vector3(0, Y - m_SelectBoxAdditionIllumination.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

		//抓取功能
		m_SelectBoxAdditionFunctionGot = Instantiate(m_SelectBoxAdditionFunctionGotPrefab);
		m_SelectBoxAdditionFunctionGot.name = "FunctionGot";
		m_SelectBoxAdditionFunctionGot.transform.position = Vector3.zero;//抓取功能 默认本身作为坐标原点

		//目标块的边界
		m_targetBorderX = 1.2f;
		m_targetBorderY = m_SelectBoxAdditionSelectTargetPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.y;
	}

	/// <summary>
	/// Positions all goal markers for the current test. It reads the conveyor's height, so
	/// InitMachine must run first.
	/// </summary>
	void InitPritAndAllDot()
	{
		//找到小黑点
		if (m_currentTest == 0)
		{
			// Looked up only while m_currentTest is 0. ClearALLTarget never destroys FunctionGot,
			// so later tests and redos keep these references and only reposition them.
			m_ErrorGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("ErrorGoalDot").gameObject;
			m_SelectTargetGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
			m_AddendGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AddendGoalDot").gameObject;
			m_AugendGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AugendGoalDot").gameObject;
			m_RightGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("RightGoalDot").gameObject;
			m_AddendTextGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AddendTextGoalDot").gameObject;
			m_AugendTextGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AugendTextGoalDot").gameObject;
		}
		//pritTarget goal
		m_SelectTargetGoalDot.transform.position = new Vector3(-m_targetBorderX * (m_tempNum + 1) / 2f, m_SelectBoxAdditionMachine_Conveyor.transform.position.y + m_targetBorderY / 2, 0);

		// The select goal sits at x = -1.2 * 11 / 2 = -6.6, with its centre half a target above
		// the conveyor. The right goal is one spacing further, at x = -5.4, where the first chosen
		// cube lands.
		m_RightGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, m_SelectTargetGoalDot.transform.position.y, m_SelectTargetGoalDot.transform.position.z);

		//OperatorTarget goal
		if (m_currentLevel == 0)
		{
			// Level 0 shows only the + sign and the augend as text; the addend cubes stand on the
			// left from the start.
			m_AddendTextGoalDot.transform.position = new Vector3(-3.5f, 3f, 0);
			m_AugendTextGoalDot.transform.position = new Vector3(3.5f, 3f, 0);

			//addend goal
			if (m_AddendNumbers[m_currentTest] < 7)
			{
				// Addends below 7 start the cube columns at x -5, larger ones at -7. A 9 (five
				// columns 1.5 apart) then spans -7 to -1.
				m_AddendGoalDot.transform.position = new Vector3(-5, 3f, 0);
			}
			else
			{
				m_AddendGoalDot.transform.position = new Vector3(-7, 3f, 0);
			}

			//Augend goal
			m_AugendGoalDot.transform.position = new Vector3(m_AugendTextGoalDot.transform.position.x, 0.5f, 0);
		}

		if (m_currentLevel == 1 || m_currentLevel == 2)
		{
			// Levels 1 and 2 show addend, + and augend as text near the middle, at y 1.
			m_AddendTextGoalDot.transform.position = new Vector3(-1.5f, 1, 0);
			m_AugendTextGoalDot.transform.position = new Vector3(1.5f, 1, 0);

			//addend goal
			if (m_AddendNumbers[m_currentTest] < 5)
			{
				// Both branches give the same point, one spacing right of the select goal (x -5.4)
				// at y -1.5, where the addend row starts.
				m_AddendGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, -1.5f, 0);
			}
			else
			{
				m_AddendGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, -1.5f, 0);
			}

			//Augend goal
			if (m_AugendNumbers[m_currentTest] < 5)
			{
				// Either way the augend cubes are centred under the augend text, at x 1.5 and y
				// -0.5.
				m_AugendGoalDot.transform.position = new Vector3(m_AugendTextGoalDot.transform.position.x, -0.5f, 0);
			}
			else
			{
				m_AugendGoalDot.transform.position = new Vector3(m_AugendTextGoalDot.transform.position.x, -0.5f, 0);
			}
		}
	}

	/// <summary>
	/// Builds one test's scene for m_currentTest. It is called from Start and again from NewTest
	/// after ClearALLTarget, so whatever it creates per test must be removed there.
	/// </summary>
	protected override void BuildSectionUI()
	{
		InitMachine();

		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		// The player stays hidden until Finish shows it.
		p_player.gameObject.SetActive(false);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		//player Pos
		p_player.transform.position = new Vector3(-7.5f, m_SelectBoxAdditionMachine_Conveyor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.1f, 0);

		// Must follow InitMachine (conveyor height) and precede InitTarget and InitSelectTarget,
		// which spawn their objects at the goal dots.
		InitPritAndAllDot();

		// The groups must exist before InitTarget and InitSelectTarget parent objects under them.
		InitGroup();


		if (m_currentLevel == 0)
		{
			//产生AddendTarget
			InitTarget(m_SelectBoxAdditionCubeTargetPrefab, m_AddendNumbers[m_currentTest], m_AddendGoalDot, m_AddendTargetIst);
			//addendTargetList
			//为多个添加目标排列(先行后列) (小于7不换行)(这里暂且一成不变 以换行)
			if (m_AddendTargetIst.Count == 1)
			{
				// A single addend cube is only lifted to y 1.5 instead of being arranged.
				m_AddendTargetIst[0].transform.position = new Vector3(m_AddendTargetIst[0].transform.position.x, 1.5f, 0);
			}
			else
			{
				// Two cubes per column, columns 1.5 apart, each cube 3 below the one before it in
				// its column. ArrangeTarget shows a traced layout.
				ArrangeTarget(m_AddendTargetIst, 1.5f, -3f, ArrangeType.MoreRowFixedNumVertical, m_AddendNumbers[m_currentTest], 2);
			}

			//产生AugendTarget
			InitTarget(m_SelectBoxAdditionCubeTargetPrefab, m_AugendNumbers[m_currentTest], m_AugendGoalDot, m_AugendTargetIst);
			//augendTargetList
			//只能横或者纵向对齐
			CentreArrangeTarget(m_AugendTargetIst, m_targetBorderX, false, ArrangeType.CentreArrangeHorizontal);

			//隐藏AugTarget，等产生AugTextTarget结束。AugTarget再出现
			for (int i = 0; i < m_AugendTargetIst.Count; i++)
			{
				// Augend cubes appear only when ShowAugendTarget runs at the end of the dot
				// animation.
				m_AugendTargetIst[i].SetActive(false);
			}

			//N+16额外产生+号
			InitTargetText(ref m_SelectBoxAdditionOperatorTextMesh, new Vector3(m_AugendTextGoalDot.transform.position.x - 0.5f, m_AugendTextGoalDot.transform.position.y + m_TextOffset, 0), "+");
			//N+16产生AugTextTarget
			InitTargetText(ref m_SelectBoxAdditionAugendTextMesh, m_AugendTextGoalDot.transform.position, m_AugendNumbers[m_currentTest], ref m_AugendDotIst);
			// The select row and the number panel come last. The panel stays hidden until a select
			// target is entered.
			InitSelectTarget();
			InitPanel();
			m_SelectBoxAdditionNumberPanel.SetActive(false);
		}

		else if (m_currentLevel == 1 || m_currentLevel == 2)
		{
			//产生AddendTarget
			InitTarget(m_SelectBoxAdditionCubeTargetPrefab, m_AddendNumbers[m_currentTest], m_AddendGoalDot, m_AddendTargetIst);

			//addendTargetList
			//以一行为单位横向对齐
			ArrangeTarget(m_AddendTargetIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);

			//产生AugendTarget
			InitTarget(m_SelectBoxAdditionCubeTargetPrefab, m_AugendNumbers[m_currentTest], m_AugendGoalDot, m_AugendTargetIst);
			//augendTargetList
			//以行为单位横向对齐
			CentreArrangeTarget(m_AugendTargetIst, m_targetBorderX, false, ArrangeType.CentreArrangeHorizontal);

			//隐藏AddTarget 和 AugTarget，等产生AMTextTarget 和 AugTextTarget结束。AugTarget再出现
			for (int i = 0; i < m_AddendTargetIst.Count; i++)
			{
				// Both groups start hidden; ShowProduceAddendTarget and ShowProduceAugendTarget
				// reveal them in turn.
				m_AddendTargetIst[i].SetActive(false);
			}
			for (int i = 0; i < m_AugendTargetIst.Count; i++)
			{
				m_AugendTargetIst[i].SetActive(false);
			}

			//N+44产生AddTextTarget
			InitTargetText(ref m_SelectBoxAdditionAddendTextMesh, m_AddendTextGoalDot.transform.position, m_AddendNumbers[m_currentTest], ref m_AddendDotIst);
			//N+45额外产生+号
			InitTargetText(ref m_SelectBoxAdditionOperatorTextMesh, new Vector3(0, m_AugendTextGoalDot.transform.position.y + m_TextOffset, 0), "+");
			//N+47产生AugTextTarget
			InitTargetText(ref m_SelectBoxAdditionAugendTextMesh, m_AugendTextGoalDot.transform.position, m_AugendNumbers[m_currentTest],ref m_AugendDotIst);
			InitSelectTarget();
			InitPanel();
			m_SelectBoxAdditionNumberPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Empty parents at the origin, so a child's local and world positions coincide. Destroying a
	/// group in ClearALLTarget removes all its children with it.
	/// </summary>
	void InitGroup()
	{
		//产生分组GameObject
		m_SelectBoxAdditionCubeTargetGroup = new GameObject("CubeTargetGroup");
		m_SelectBoxAdditionCubeTargetGroup.transform.position = Vector3.zero;
		m_SelectBoxAdditionSelectTargetGroup = new GameObject("PritGroup");
		m_SelectBoxAdditionSelectTargetGroup.transform.position = Vector3.zero;
		m_SelectBoxAdditionShelfGroup = new GameObject("ShelfGroup");
		m_SelectBoxAdditionShelfGroup.transform.position = Vector3.zero;
	}

	/// <summary>
	/// The machine is raised from y -6 by half the Wheel sprite's height; the conveyor child found
	/// here sets the height for dots, cubes and player.
	/// </summary>
	void InitMachine()
	{
		//机器
		m_SelectBoxAdditionMachine = Instantiate(m_SelectBoxAdditionMachinePrefab);
		m_SelectBoxAdditionMachine.name = "Machine";
		m_SelectBoxAdditionMachine_Wheel = m_SelectBoxAdditionMachine.transform.Find("Wheel").gameObject;
		m_SelectBoxAdditionMachine_Conveyor = m_SelectBoxAdditionMachine.transform.Find("Conveyor").gameObject;

		m_SelectBoxAdditionMachine.transform.position = new Vector3(0, -6+ m_SelectBoxAdditionMachine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
	}

	//产生目标快
	void InitTarget(GameObject ProduceTarget, int ProduceNum, GameObject ProducePosition, List<GameObject> Ist)
	{
		// Spawns ProduceNum cubes stacked at one point under the cube group, each with a shadow
		// child 0.5 below it. It appends them to Ist, m_ShelfIst and finally m_SumTargetIst, and
		// callers arrange them afterwards.
		for (int i = 0; i < ProduceNum; i++)
		{
			// A scratch reference that ends up pointing at the last cube made.
			m_SelectBoxAdditionCubeTarget = Instantiate(ProduceTarget);
			m_SelectBoxAdditionCubeTarget.name = "CubeTarget";
			m_SelectBoxAdditionCubeTarget.transform.parent = m_SelectBoxAdditionCubeTargetGroup.transform;
			m_SelectBoxAdditionCubeTarget.transform.position = ProducePosition.transform.position;
			Ist.Add(m_SelectBoxAdditionCubeTarget);
			//产生目标块阴影
			m_SelectBoxAdditionShelf = Instantiate(m_SelectBoxAdditionShelfPrefab);
			m_SelectBoxAdditionShelf.transform.parent = m_SelectBoxAdditionCubeTarget.transform;
			m_SelectBoxAdditionShelf.transform.localPosition = new Vector3(0, -0.5f, 0);
			m_ShelfIst.Add(m_SelectBoxAdditionShelf);
		}
		//所有目标对象 加总到SumIst中
		SumTargetList(m_SumTargetIst, Ist);
	}

	/// <summary>
	/// Creates the cancel button named 0 and ten targets named 1 to 10, all at the select goal,
	/// then spreads them 1.2 apart to the right, from x -6.6 to 5.4. MouseActions parses these
	/// names as counts.
	/// </summary>
	void InitSelectTarget()
	{
		//产生取消按钮
		m_SelectBoxAdditionCancelButton = Instantiate(m_SelectBoxAdditionCancelButtonPrefab);
		m_SelectBoxAdditionCancelButton.transform.parent = m_SelectBoxAdditionSelectTargetGroup.transform;
		m_SelectBoxAdditionCancelButton.transform.localPosition = m_SelectTargetGoalDot.transform.position;
		m_SelectBoxAdditionCancelButton.name = "0";
		m_SelectBoxAdditionCancelButton.AddComponent<OnMouseAction>();
		m_SelectTargetIst.Add(m_SelectBoxAdditionCancelButton);

		//产生选择目标块
		m_tempNum = 10;
		for (int i = 0; i < m_tempNum; i++)
		{
			m_SelectBoxAdditionSelectTarget = Instantiate(m_SelectBoxAdditionSelectTargetPrefab);
			m_SelectBoxAdditionSelectTarget.transform.parent = m_SelectBoxAdditionSelectTargetGroup.transform;
			m_SelectBoxAdditionSelectTarget.transform.localPosition = m_SelectTargetGoalDot.transform.position;
			m_SelectBoxAdditionSelectTarget.name = (i + 1).ToString();
			m_SelectBoxAdditionSelectTarget.AddComponent<OnMouseAction>();
			m_SelectTargetIst.Add(m_SelectBoxAdditionSelectTarget);
		}
		//将产生的选择块排列起来
		ArrangeTarget(m_SelectTargetIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
	}

	/// <summary>
	/// Starts above the select goal by half a target height plus 0.2 and shows 0.
	/// </summary>
	void InitPanel()
	{
		//产生数字框
		m_SelectBoxAdditionNumberPanel = Instantiate(m_SelectBoxAdditionNumberPanelPrefab);
		m_SelectBoxAdditionNumberPanel.name = "NumberPanel";
		m_SelectBoxAdditionNumberPanel.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + m_targetBorderY / 2f + 0.2f, 0);
		m_SelectBoxAdditionNumberPanelText = m_SelectBoxAdditionNumberPanel.transform.Find("Text").gameObject;
		m_SelectBoxAdditionNumberPanelText.GetComponent<TextMesh>().text = "0";
	}

	//Init addt augt text
	void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum)
	{
		// In the shown calls this overload builds only the + sign, which needs no dot list.
		TextTarget = Instantiate(m_SelectBoxAdditionLITextMeshPrefab);
		TextTarget.name = "TextTarget";
		TextTarget.transform.position = TextPos;

		TextTarget.transform.Find("Text").GetComponent<TextMesh>().text = TextNum.ToString();
		TextTarget.transform.Find("MoveText").GetComponent<TextMesh>().text = TextNum.ToString();
	}

	//Init addt augt text
	void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, int TextNum,ref List<GameObject> TextMoveDotIst)
	{
		TextTarget = Instantiate(m_SelectBoxAdditionLITextMeshPrefab);
		TextTarget.name = "TextTarget";
		TextTarget.transform.position = TextPos;

		TextTarget.transform.Find("Text").GetComponent<TextMesh>().text = TextNum.ToString();
		TextTarget.transform.Find("MoveText").GetComponent<TextMesh>().text = TextNum.ToString();

		// Needs the prefab to have MoveDot children named 0 to TextNum-1; Transform.Find returns
		// null for a missing one and .gameObject then throws. An addend of 9 therefore needs at
		// least nine dots.
		for (int i = 0; i < TextNum; i++)
		{
			TextMoveDotIst.Add(TextTarget.transform.Find("MoveDot/" + i).gameObject);
		}
	}

	//将目标列表中的对象追加到总列表中
	void SumTargetList(List<GameObject> MainIst, List<GameObject> TargetIst)
	{
		// Appends in order, which is why addend cubes precede augend cubes in m_SumTargetIst.
		for (int i = 0; i < TargetIst.Count; i++)
		{
			MainIst.Add(TargetIst[i]);
		}
	}
	

	/// <summary>
	/// 整理（排列）目标列表
	/// </summary>
	/// <param name="Ist">需要排列的链表</param>
	/// <param name="ObjdistanceX">物体行同级间隔</param>
	/// <param name="ObjdistanceY">物体列同级间隔</param>
	/// <param name="arrangeType">物体排列类型</param>
	/// <param name="Sum">物体数量</param>
	/// <param name="Num">物体指定排列 一行=物体数值/一排的数值</param>
	void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
	{
		if (Ist.Count > 0)
		{
			switch (arrangeType)
			{
				case ArrangeType.MoreRowFixedNumVertical:
					// The column count is Count / Num rounded up, e.g. 5 and 2 give 3. Each pass
					// places its column's first item ObjdistanceX right of the previous column's
					// first, then chains every later item from it; later passes overwrite the
					// items beyond their column. With 5 cubes, Num 2, X 1.5 and Y -3, items 0 and
					// 1 end at x0 (y0 and y0-3), items 2 and 3 at x0+1.5, and item 4 at x0+3.
					for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
					{
						if (i * Num != 0)
						{
							Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
						}
						for (int j = 1 + i * Num; j < Ist.Count; j++)
						{
							Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
						}
					}
					break;

				case ArrangeType.MoreRowFixedNumHorizontal:
					for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
					{
						if (i * Num != 0)
						{
							// The same scheme with the axes swapped: rows of Num items spaced
							// ObjdistanceX, each row ObjdistanceY from the previous row's first
							// item.
							Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
						}
						for (int j = 1 + i * Num; j < Ist.Count; j++)
						{
							Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
						}
					}
					break;
			}
		}
		else
		{
			// An empty list only logs an error and leaves everything in place.
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	/// <summary>
	/// 整理（排列）目标列表
	/// </summary>
	/// <param name="Ist">需要排列的链表</param>
	/// <param name="ObjdistanceX">物体行同级间隔</param>
	/// <param name="ObjdistanceY">物体列同级间隔</param>
	/// <param name="arrangeType">物体排列类型</param>
	void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
	{
		if (Ist.Count > 0)
		{
			switch (arrangeType)
			{
				case ArrangeType.OneRowRandomNumHorizontal:
					// Each item is placed one spacing from the item before it, so the row starts
					// wherever item 0 already stands.
					for (int i = 1; i < Ist.Count; i++)
					{
						Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
					}
					break;
				case ArrangeType.OneRowRandomNumVertical:
					for (int i = 1; i < Ist.Count; i++)
					{
						Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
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
	/// 物体中心对齐（排列）
	/// </summary>
	/// <param name="Ist">需要排列的链表</param>
	/// <param name="Objdistance">物体同级间隔</param>
	/// <param name="IsTween">是否插值</param>
	/// <param name="arrangeType">物体排列类型</param>
	void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
	{
		// Spreads items that all start at one point symmetrically about it. Even counts put the
		// two middle items half a spacing to each side, so 4 items at spacing 1.2 end at -1.8,
		// -0.6, +0.6 and +1.8 from the start. Odd counts keep the middle item in place, so 3 items
		// end at -1.2, 0 and +1.2. With IsTween the horizontal moves run as one-second linear
		// tweens instead.
		if (Ist.Count > 0)
		{
			switch (arrangeType)
			{
				case ArrangeType.CentreArrangeHorizontal:
					// A lone item keeps its place.
					if (Ist.Count == 1)
					{
						//do nothing
					}
					else if (Ist.Count % 2 == 0)
					{
						float objdistance = Objdistance / 2f;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if (i == Ist.Count / 2 - 1)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - objdistance, "time", 1f, "easeType", iTween.EaseType.linear));
								}
								else
								{
									// Writes localPosition from world coordinates. The callers'
									// cubes sit under a group at the origin, where the two are the
									// same.
									Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - objdistance, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
								}
								objdistance += Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - objdistance, "easeType", iTween.EaseType.linear, "time", 1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - objdistance, Ist[i].transform.position.y, Ist[i].transform.position.z);
								}
								objdistance += Objdistance;
							}
						}
						float objdistance2 = Objdistance / 2f;
						for (int i = Ist.Count / 2; i < Ist.Count; i++)
						{
							if (i == Ist.Count / 2)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + objdistance2, "easeType", iTween.EaseType.linear, "time", 1f));
								}
								else
								{
									Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + objdistance2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
								}
								objdistance2 += Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + objdistance2, "easeType", iTween.EaseType.linear, "time", 1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + objdistance2, Ist[i].transform.position.y, Ist[i].transform.position.z);
								}
								objdistance2 += Objdistance;
							}
						}
					}
					else
					{
						float objdistance = Objdistance;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - objdistance, "easeType", iTween.EaseType.linear, "time", 1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - objdistance, Ist[i].transform.position.y, Ist[i].transform.position.z);
							}
							objdistance += Objdistance;
						}
						float objdistance2 = Objdistance;
						for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + objdistance2, "easeType", iTween.EaseType.linear, "time", 1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + objdistance2, Ist[i].transform.position.y, Ist[i].transform.position.z);
							}
							objdistance2 += Objdistance;
						}
					}
					break;
				case ArrangeType.CentreArrangeVertical:
					if (Ist.Count == 1)
					{
						//do nothing
					}
					else if (Ist.Count % 2 == 0)
					{
						float objdistance = Objdistance / 2f;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if (i == Ist.Count / 2 - 1)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - objdistance, "time", 1f, "easeType", iTween.EaseType.linear));
								}
								else
								{
									Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - objdistance, Ist[Ist.Count / 2 - 1].transform.position.z);
								}
								objdistance += Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - objdistance, "easeType", iTween.EaseType.linear, "time", 1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - objdistance, Ist[i].transform.position.z);
								}
								objdistance += Objdistance;
							}
						}
						float objdistance2 = Objdistance / 2f;
						for (int i = Ist.Count / 2; i < Ist.Count; i++)
						{
							if (i == Ist.Count / 2)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + objdistance2, "easeType", iTween.EaseType.linear, "time", 1f));
								}
								else
								{
									Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + objdistance2, Ist[Ist.Count / 2].transform.position.z);
								}
								objdistance2 += Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + objdistance2, "easeType", iTween.EaseType.linear, "time", 1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + objdistance2, Ist[i].transform.position.z);
								}
								objdistance2 += Objdistance;
							}
						}
					}
					else
					{
						float objdistance = Objdistance;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - objdistance, "easeType", iTween.EaseType.linear, "time", 1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - objdistance, Ist[i].transform.position.z);
							}
							objdistance += Objdistance;
						}
						float objdistance2 = Objdistance;
						for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + objdistance2, "easeType", iTween.EaseType.linear, "time", 1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + objdistance2, Ist[i].transform.position.z);
							}
							objdistance2 += Objdistance;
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
	/// Destroys the previous lines, then draws one straight line per dot from obj (shifted by
	/// excursionObj on y) to the dot (shifted by excursionList). Update calls it every frame, so
	/// the lines follow the moving dots.
	/// </summary>
	void SetLine(GameObject obj, List<GameObject> objList, float excursionObj, float excursionList)
	{
		ClearLine();
		for (int i = 0; i < objList.Count; i++)
		{
			m_linePos[0] = new Vector2(obj.transform.position.x,  obj.transform.position.y + excursionObj );
			m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y + excursionList);
			m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
			// Lines are drawn in this manager's transform space, coloured the same blue as the
			// highlighted MoveText.
			m_line.drawTransform = transform;
			m_line.color = new Color32(60, 120, 210, 255);
			m_line.Draw();
			m_listLines.Add(m_line);
		}

		// Puts Vectrosity's canvas into world space on the Default layer at order 10, so the lines
		// sort among the sprites.
		if (GameObject.Find("VectorCanvas"))
		{
			GameObject GOB_VectrosityCanvas;
			GOB_VectrosityCanvas = GameObject.Find("VectorCanvas");
			GOB_VectrosityCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			GOB_VectrosityCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
			GOB_VectrosityCanvas.GetComponent<Canvas>().sortingOrder = 10;
		}
	}

	/// <summary>
	/// Pairs targetList[i] with objList[i], so targetList must hold at least as many items as
	/// objList.
	/// </summary>
	void SetLine(List<GameObject> targetList, List<GameObject> objList,float excursionObj,float excursionList)
	{
		ClearLine();
		for (int i = 0; i < objList.Count; i++)
		{
			m_linePos[0] = new Vector2(targetList[i].transform.position.x, targetList[i].transform.position.y + excursionObj);
			m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y + excursionList);
			m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
			m_line.drawTransform = transform;
			m_line.color = new Color32(60, 120, 210, 255);
			m_line.Draw();
			m_listLines.Add(m_line);
		}

		if (GameObject.Find("VectorCanvas"))
		{
			GameObject GOB_VectrosityCanvas;
			GOB_VectrosityCanvas = GameObject.Find("VectorCanvas");
			GOB_VectrosityCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			GOB_VectrosityCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
			GOB_VectrosityCanvas.GetComponent<Canvas>().sortingOrder = 10;
		}
	}


	/// <summary>
	/// Destroys the tracked lines through Vectrosity and empties the list. It runs before each
	/// redraw, when a line phase ends, and in ClearALLTarget.
	/// </summary>
	void ClearLine()
	{
		for (int i = 0; i < m_listLines.Count; i++)
		{
			VectorLine.Destroy(m_listLines);
		}
		m_listLines.Clear();
	}

	/// <summary>
	/// Ignored while an answer animation runs. Otherwise it hides the confirm button, clears the
	/// result and rebuilds the same test, since m_currentTest is unchanged.
	/// </summary>
	void RedoCurrentTest()
	{
		if (!m_duringAnimation)
		{
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}

	/// <summary>
	/// The tablet flow has no hover. Enter on a select target previews the count and shows the
	/// confirm button, and a press on that button commits the last previewed target.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		switch (eventString)
		{
			case "enter":
				//包含数字框，选择框，数字

				if (m_buttonName.transform.parent.name == "PritGroup")
				{
					m_IsRefurbish = false;
					m_SelectBoxAdditionNumberPanel.SetActive(false);
					m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
					m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
					// Clears every highlight first, because without exit events the previous
					// preview would otherwise stay lit.
					for (int i = 0; i < m_SelectTargetIst.Count; i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
					}


					m_buttonNumber = int.Parse(m_buttonName.name);
					m_IsRefurbish = true;
					m_SelectBoxAdditionNumberPanel.SetActive(true);
					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
					m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
					// Lights targets 1 through the chosen count; index 0, the cancel button, is
					// never lit here.
					for (int i = 1; i <= m_buttonNumber; i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
					}

					ChangeiOSConfirmButton(true);
				}

				break;
			case "down":

				if (sender == p_iOSConfirmButton)
				{
					m_IsRefurbish = true;
					m_SelectBoxAdditionNumberPanel.SetActive(true);
					// Fades the panel to transparent over 0.5 s while it still follows the chosen
					// target.
					iTween.ColorTo(m_SelectBoxAdditionNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
					m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
					for (int i = 1; i <= m_buttonNumber; i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
					}

					HideUnnecessaryTarget();
					ClickEventInvoke();
					ChangeiOSConfirmButton(false);
				}

				break;
		}
	}

	//重写SectionManager里的MouseActions 在当前代码中获取到按下的感应对象
	protected override void MouseActions(GameObject sender, string eventString)
	{
		//执行动作的时候不接受鼠标事件
		if (m_duringAnimation)
		{
			return;
		}

		//调用基类鼠标点击事件
		base.MouseActions(sender, eventString);

		//状态栏重做（暂停？）事件时不接受事件
		if (p_blocked)
		{
			return;
		}

		// Checks run in this order: animation lock, base handling, block flag, redo, status-bar
		// children. Only after all of them is the sender treated as a game object.
		if (sender == p_redo)
		{
			if (eventString == "down") // redo the current test when the user want to redo 
			{
				RedoCurrentTest();
			}
		}

		// Status bar buttons stop here, so they never become m_buttonName.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		if (sender != p_iOSConfirmButton)
		{
			// Also remembered for objects outside the select group; the branches below act only
			// when the object's parent is PritGroup.
			m_buttonName = sender;
		}

		// Tablets use the confirm-button flow, and other devices use hover and click.
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{

			switch (eventString)
			{
				case "enter":

					if (m_buttonName.transform.parent.name == "PritGroup")
					{
						// The target's name is its count, so hovering target 6 lights targets 1 to
						// 6 and moves the panel over it.
						m_buttonNumber = int.Parse(m_buttonName.name);
						m_IsRefurbish = true;
						m_SelectBoxAdditionNumberPanel.SetActive(true);
						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
						m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
						for (int i = 1; i <= m_buttonNumber; i++)
						{
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
							m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
						}

					}

					break;
				case "exit":

					if (m_buttonName.transform.parent.name == "PritGroup")
					{
						// The panel goes back over the cancel button and shows 0 before it is
						// hidden.
						RefurbishNumPanel(0);//是数字框回归原位
						m_IsRefurbish = false;
						m_SelectBoxAdditionNumberPanel.SetActive(false);
						m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
						m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
						for (int i = 0; i < m_SelectTargetIst.Count; i++)
						{
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
							m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
						}
					}

					break;
				case "down":

					if (m_buttonName.transform.parent.name == "PritGroup")
					{
						// A press commits the pick: it hides the other select targets, locks input
						// and starts the level's animation.
						m_buttonNumber = int.Parse(m_buttonName.name);
						m_IsRefurbish = true;
						m_SelectBoxAdditionNumberPanel.SetActive(true);
						iTween.ColorTo(m_SelectBoxAdditionNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
						m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
						for (int i = 1; i <= int.Parse(m_buttonName.name); i++)
						{
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
							m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
						}


						HideUnnecessaryTarget();
						ClickEventInvoke();
					}

					break;
			}
		}
	}

	/// <summary>
	/// Level 0 only turns the augend into cubes, while levels 1 and 2 run the full text-to-cubes
	/// chain starting with the addend.
	/// </summary>
	private void ClickEventInvoke()
	{
		if (m_currentLevel == 0)
		{
			AugSetLineDotMove();
		}
		else if (m_currentLevel == 1 || m_currentLevel == 2)
		{
			AddTextMove();
		}
	}

	private void HideUnnecessaryTarget()
	{
		// Locks MouseActions for the rest of the test; only NewTest clears the lock.
		m_duringAnimation = true;

		m_SelectTargetIst[0].gameObject.SetActive(false);
		for (int i = m_buttonNumber + 1; i < m_SelectTargetIst.Count; i++)
		{
			m_SelectTargetIst[i].SetActive(false);
		}

		//检测目标列表SumIst
		if (m_buttonNumber < m_SumTargetIst.Count)
		{
			// Fewer picked than cubes: 5+3 with 6 picked puts 6 cubes in the right list and 2 in
			// the error list. The error goal then goes to x = -6.6 + 7 * 1.2 = 1.8, half a target
			// below the select goal.
			for (int i = 0; i < m_buttonNumber; i++)
			{
				m_SelectRightIst.Add(m_SumTargetIst[i]);
			}
			for (int i = m_buttonNumber; i < m_SumTargetIst.Count; i++)
			{
				m_ErrorSelectRightIst.Add(m_SumTargetIst[i]);
			}
			m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SelectRightIst.Count + 1) * m_targetBorderX, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2f, 0);
		}
		else
		{
			// Picking the total or more takes every cube, and the error goal goes just after them.
			for (int i = 0; i < m_SumTargetIst.Count; i++)
			{
				m_SelectRightIst.Add(m_SumTargetIst[i]);
			}
			m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SumTargetIst.Count + 1) * m_targetBorderX, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2f, 0);
		}
	}


	//判断正确的Target 移动
	//参数1为移动链表，参数2为移动的目的地点，参数3为是否纵向排列
	IEnumerator MoveTargetRightList(List<GameObject> Ist, GameObject to, bool Vertical)
	{
		// Waits 0.5 s, then tweens item i to i spacings right of the goal (or i heights above it
		// when Vertical), lifted by 0.67. All moves start together and last one second.
		yield return new WaitForSeconds(0.5f);

		for (int i = 0; i < Ist.Count; i++)
		{
			//如果要作纵向移动的目标块
			if (Vertical)
			{
				iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y + i * m_targetBorderY, "time", 1));
			}
			else
			{
				iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i * m_targetBorderX, "y", to.transform.position.y + 0.67f, "time", 1));
			}
		}
	}

	IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to, bool Vertical)
	{
		// Like MoveTargetRightList, but after a 1 s delay and without the lift.
		yield return new WaitForSeconds(1f);

		for (int i = 0; i < Ist.Count; i++)
		{
			//如果要作纵向移动的目标块
			if (Vertical)
			{
				iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y + i * m_targetBorderY, "time", 1));
			}
			else
			{
				iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i * m_targetBorderX, "y", to.transform.position.y, "time", 1));
			}
		}
	}


	/// <summary>
	/// Level 0 animation: colours the + and augend text, starts line drawing and sends each augend
	/// dot to the top centre of its cube. The last tween's oncomplete calls ShowAugendTarget by
	/// name, so renaming any method in this chain breaks it.
	/// </summary>
	private void AugSetLineDotMove()
	{
		m_SelectBoxAdditionOperatorTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);
		m_SelectBoxAdditionAugendTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);
		m_IsAugProduceLine = true;
		for (int i = 0; i < m_AugendTargetIst.Count; i++)
		{
			if (i == m_AugendTargetIst.Count - 1)
			{
				iTween.MoveTo(m_AugendDotIst[i], iTween.Hash("Position", new Vector3(m_AugendTargetIst[i].transform.position.x, m_AugendTargetIst[i].transform.position.y + m_targetBorderY / 2, 0), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowAugendTarget", "oncompletetarget", gameObject));
			}
			else
			{
				iTween.MoveTo(m_AugendDotIst[i], iTween.Hash("Position", new Vector3(m_AugendTargetIst[i].transform.position.x, m_AugendTargetIst[i].transform.position.y + m_targetBorderY / 2, 0), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}

	void ShowAugendTarget()
	{
		for (int i = 0; i < m_AugendTargetIst.Count; i++)
		{
			m_AugendTargetIst[i].SetActive(true);
		}
		// Invoke also finds the method by its name.
		Invoke("InvokeAI", 0.5f);
	}


	void InvokeAI()
	{
		m_IsAugProduceLine = false;
		ClearLine();
		iTween.ColorTo(m_SelectBoxAdditionOperatorTextMesh, iTween.Hash("a", 0.2f, "time", 1f));
		iTween.ColorTo(m_SelectBoxAdditionAugendTextMesh, iTween.Hash("a", 0.2f, "time", 1f));

		// The pick is right only if it equals addend plus augend, so 5+3 needs 8.
		m_currentTestIsCorrect = m_SumTargetIst.Count == m_buttonNumber;

		ClickAndStartAI();
	}

	/// <summary>
	/// Moves the Text child of all three text objects into a new EquationGroup, so the written
	/// equation stays in place while the objects, still carrying MoveText, travel.
	/// </summary>
	void AddTextMove()
	{
		//产生一个组 用来存放两个Text
		m_EquationGroup = new GameObject("EquationGroup");
		m_SelectBoxAdditionAddendTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
		m_SelectBoxAdditionOperatorTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
		m_SelectBoxAdditionAugendTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;

		m_SelectBoxAdditionAddendTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);
		m_SelectBoxAdditionOperatorTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);
		m_SelectBoxAdditionAugendTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);

		// Centres the addend text over its cube row. For an addend of 4 the row spans -5.4 to
		// -1.8, and x = -5.4 + (2 - 0.5) * 1.2 = -3.6.
		iTween.MoveTo(m_SelectBoxAdditionAddendTextMesh, iTween.Hash("position", new Vector3(m_AddendGoalDot.transform.position.x + (m_AddendNumbers[m_currentTest] / 2f - 0.5f) * m_targetBorderX, 1f, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceAddendTarget", "oncompletetarget", gameObject));
	}

	void ProduceAddendTarget()
	{
		// Dot i goes to cube i, so the dot list must hold at least as many dots as there are
		// cubes. The last tween hands over to ShowProduceAddendTarget.
		m_IsAddProduceLine = true;
		for (int i = 0; i < m_AddendTargetIst.Count; i++)
		{
			if (i == m_AddendTargetIst.Count - 1)
			{
				iTween.MoveTo(m_AddendDotIst[i], iTween.Hash("Position", new Vector3(m_AddendTargetIst[i].transform.position.x, m_AddendTargetIst[i].transform.position.y + m_targetBorderY / 2, 0), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowProduceAddendTarget", "oncompletetarget", gameObject));
			}
			else
			{
				iTween.MoveTo(m_AddendDotIst[i], iTween.Hash("Position", new Vector3(m_AddendTargetIst[i].transform.position.x, m_AddendTargetIst[i].transform.position.y + m_targetBorderY / 2, 0), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}

	void ShowProduceAddendTarget()
	{
		for (int i = 0; i < m_AddendTargetIst.Count; i++)
		{
			m_AddendTargetIst[i].SetActive(true);
		}
		// Keeps cubes and lines both visible for half a second before the lines are cleared.
		Invoke("InvokeAugTextMove", 0.5f);
	}

	void InvokeAugTextMove()
	{
		m_IsAddProduceLine = false;
		ClearLine();
		// Fades out the moved addend text once its cubes are shown, then flies the augend text to
		// the augend cubes' centre at y 1.
		iTween.ColorTo(m_SelectBoxAdditionAddendTextMesh, iTween.Hash("a", 0, "time", 1f));
		iTween.MoveTo(m_SelectBoxAdditionAugendTextMesh, iTween.Hash("position", new Vector3(m_AugendGoalDot.transform.position.x, 1f, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceAugendTarget", "oncompletetarget", gameObject));
	}

	void ProduceAugendTarget()
	{
		// The same dot pattern for the augend, with half-second tweens, ending in
		// ShowProduceAugendTarget.
		m_IsAugProduceLine = true;
		for (int i = 0; i < m_AugendTargetIst.Count; i++)
		{
			if (i == m_AugendTargetIst.Count - 1)
			{
				iTween.MoveTo(m_AugendDotIst[i], iTween.Hash("Position", new Vector3(m_AugendTargetIst[i].transform.position.x, m_AugendTargetIst[i].transform.position.y + m_targetBorderY / 2, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowProduceAugendTarget", "oncompletetarget", gameObject));
			}
			else
			{
				iTween.MoveTo(m_AugendDotIst[i], iTween.Hash("Position", new Vector3(m_AugendTargetIst[i].transform.position.x, m_AugendTargetIst[i].transform.position.y + m_targetBorderY / 2, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}
	void ShowProduceAugendTarget()
	{
		for (int i = 0; i < m_AugendTargetIst.Count; i++)
		{
			m_AugendTargetIst[i].SetActive(true);
		}
		Invoke("InvokeOperatorTextMove", 0.5f);
	}

	void InvokeOperatorTextMove()
	{
		m_IsAugProduceLine = false;
		ClearLine();
		iTween.ColorTo(m_SelectBoxAdditionAugendTextMesh, iTween.Hash("a", 0, "time", 1f));
		// Places the + sign half a spacing left of the first augend cube, at its top edge.
		iTween.MoveTo(m_SelectBoxAdditionOperatorTextMesh, iTween.Hash("position", new Vector3(m_AugendTargetIst[0].transform.position.x - m_targetBorderX / 2f, m_AugendTargetIst[0].transform.position.y + m_targetBorderY / 2, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Merge", "oncompletetarget", gameObject));
	}

	void Merge()
	{
		// Slides the + into the gap after the last addend cube and the augend cubes into the next
		// slots. An addend of 4 puts the + at -5.4 + 3.5 * 1.2 = -1.2 and augend cube i at -5.4 +
		// (4 + i) * 1.2, that is -0.6, 0.6 and so on. Only the + tween calls EndInvoke.
		iTween.MoveTo(m_SelectBoxAdditionOperatorTextMesh, iTween.Hash("x", m_AddendGoalDot.transform.position.x + (m_AddendNumbers[m_currentTest] - 0.5f) * m_targetBorderX, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "EndInvoke", "oncompletetarget", gameObject));

		for (int i = 0; i < m_AugendTargetIst.Count; i++)
		{
			iTween.MoveTo(m_AugendTargetIst[i], iTween.Hash("x", m_AddendGoalDot.transform.position.x + (m_AddendNumbers[m_currentTest] + i) * m_targetBorderX, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
		}
	}

	void EndInvoke()
	{
		iTween.ColorTo(m_SelectBoxAdditionOperatorTextMesh, iTween.Hash("a", 0, "time", 1f));
		m_currentTestIsCorrect = m_SumTargetIst.Count == m_buttonNumber;

		ClickAndStartAI();
	}

	/// <summary>
	/// Shared end of both level chains; it decides whether any cubes are loaded onto the conveyor.
	/// </summary>
	void ClickAndStartAI()
	{
		//更改阴影层级
		for (int i = 0; i < m_ShelfIst.Count; i++)
		{
			// The shadows move under the shelf group, so they no longer follow their cubes when
			// the cubes move.
			m_ShelfIst[i].transform.parent = m_SelectBoxAdditionShelfGroup.transform;
			m_ShelfIst[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
		}
		//如果按下的是编号为0的取消按钮
		if (m_buttonNumber == 0)
		{
			// A pick of 0 counts as an error. Every cube is then in the error list and goes after
			// 0.5 s to the error goal, at -6.6 + 1 * 1.2 = -5.4.
			m_IsError = true;
			Invoke("InvokeFinish", 0.5f);
		}
		else
		{
			// The chosen cubes slide onto the conveyor starting at the right goal. JudgeResult
			// runs after 2 s, once the 0.5 s delay and the one-second move are over.
			StartCoroutine(MoveTargetRightList(m_SelectRightIst, m_RightGoalDot, false));
			Invoke("JudgeResult", 2f);
		}
	}

	/// <summary>
	/// Three outcomes. Too few picked sets the error flag and runs the conveyor, and an exact pick
	/// runs it without error. Too many skips the conveyor and goes straight to InvokeFinish with no
	/// error flag, so FailedEffect marks the select row.
	/// </summary>
	void JudgeResult()
	{
		//如果不相等
		//选择的目标块总数小于产生的目标块总数
		if (m_buttonNumber < m_SumTargetIst.Count)
		{
			m_IsError = true;
			Invoke("MoveMachine", 0.5f);
		}
		else if (m_buttonNumber == m_SumTargetIst.Count)
		{
			Invoke("MoveMachine", 0.5f);
		}
		else if (m_buttonNumber > m_SumTargetIst.Count)
		{
			InvokeFinish();
		}
	}

	/// <summary>
	/// The conveyor, the loaded cubes and the select row all move 15 to the right at speed 4, about
	/// 3.75 s. Only the select group's tween calls InvokeFinish, and leftover cubes stay where they
	/// are.
	/// </summary>
	void MoveMachine()
	{
		//所有目标快，除符合要求的第一块目标，所有目标块向右移动
		iTween.MoveBy(m_SelectBoxAdditionMachine_Conveyor, iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.linear));
		for (int i = 0; i < m_SelectRightIst.Count; i++)
		{
			iTween.MoveBy(m_SelectRightIst[i], iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.linear));
		}
		iTween.MoveBy(m_SelectBoxAdditionSelectTargetGroup, iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
	}

	void InvokeFinish()
	{
		if (m_IsError)
		{
			// Leftover cubes move to the error goal after 1 s, and Finish waits 2 s for that move.
			StartCoroutine(MoveTargetList(m_ErrorSelectRightIst, m_ErrorGoalDot, false));
			Invoke("Finish", 2f);
		}
		else
		{
			Invoke("Finish", 0.5f);

		}
	}

	void Finish()
	{
		p_player.SetActive(true);
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;

			// Progress is the share of tests passed: after the third correct answer it is 3/7,
			// about 0.43. A wrong answer leaves m_currentTest unchanged.
			float progress = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}
	/// <summary>
	/// The beacon marks the first leftover slot when cubes were left over or cancel was picked.
	/// Otherwise it sits 1 to the right of the select goal, near the start of the select row.
	/// </summary>
	void FailedEffect()
	{
		if (m_IsError)
		{
			p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
		}
		else
		{
			p_beaconMiddle.transform.position = m_SelectTargetGoalDot.transform.position + new Vector3(1f, 0, 0);
		}
	}

	/// <summary>
	/// Destroys every object BuildSectionUI creates per test, the machine included, and empties the
	/// lists; FunctionGot, the lighting and the background are kept. The lists must be cleared
	/// because InitTarget and InitSelectTarget only ever append.
	/// </summary>
	void ClearALLTarget()
	{
		if (m_SelectBoxAdditionCubeTargetGroup != null)
		{
			Destroy(m_SelectBoxAdditionCubeTargetGroup);
		}
		if (m_SelectBoxAdditionSelectTargetGroup != null)
		{
			Destroy(m_SelectBoxAdditionSelectTargetGroup);
		}
		if (m_SelectBoxAdditionNumberPanel != null)
		{
			Destroy(m_SelectBoxAdditionNumberPanel);
		}

		if (m_SelectBoxAdditionOperatorTextMesh != null)
		{
			Destroy(m_SelectBoxAdditionOperatorTextMesh);
		}
		if (m_SelectBoxAdditionAugendTextMesh != null)
		{
			Destroy(m_SelectBoxAdditionAugendTextMesh);
		}
		if (m_SelectBoxAdditionAddendTextMesh != null)
		{
			Destroy(m_SelectBoxAdditionAddendTextMesh);
		}
		if (m_EquationGroup != null)
		{
			Destroy(m_EquationGroup);
		}

		if (m_SelectBoxAdditionMachine != null) 
		{
			Destroy(m_SelectBoxAdditionMachine);
		}
		if (m_SelectBoxAdditionShelfGroup != null)
		{
			Destroy(m_SelectBoxAdditionShelfGroup);
		}

		// The dot lists only referenced children of the destroyed text objects.
		m_AddendDotIst.Clear();
		m_AugendDotIst.Clear();
		m_SelectTargetIst.Clear();
		m_AddendTargetIst.Clear();
		m_AugendTargetIst.Clear();
		m_SumTargetIst.Clear();
		m_SelectRightIst.Clear();
		m_ErrorSelectRightIst.Clear();
		m_ShelfIst.Clear();

		ClearLine();
	}

	/// <summary>
	/// Flags are reset before the rebuild, so Update stops drawing lines and input is accepted
	/// again. m_currentTest decides which pair is built.
	/// </summary>
	protected override void NewTest()
	{
		ClearALLTarget();
		m_IsRefurbish = false;
		m_duringAnimation = false;
		m_buttonNumber = 0;
		m_IsAddProduceLine = false;
		m_IsAugProduceLine = false;
		m_IsError = false;

		BuildSectionUI(); // initialize the game for the next test
	}
}
