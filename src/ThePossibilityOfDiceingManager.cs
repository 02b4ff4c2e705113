/*
 * Runs one dice-probability exercise built from a loaded asset bundle. InitGameVariables first
 * rolls the data for all m_maxTest tests: two different die faces, four distinct fractions that
 * always include 1/6, and shuffled orders for the number and sign buttons. BuildSectionUI then
 * builds the current test's panels and select groups. MouseActions turns pointer events into
 * dragging a select button onto an unknown target. iTween completion callbacks then chain through
 * JudgeResult, RightMove or ErrorMove, DragSelectButtonInPlace, EndState, and ReceiptSelectButton
 * or Finish. m_duringAnimation locks input while any of these tweens run. NewTest tears down the
 * per-test objects and rebuilds them from the same stored data.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Overrides the SectionManager hooks LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest. It uses the inherited p_assetBundle, p_player, p_blocked, p_redo,
/// p_statusBar, p_iOSConfirmButton and p_beaconMiddle, and calls the inherited status-bar and
/// player updates.
/// </summary>
public class ThePossibilityOfDiceingManager : SectionManager
{
	private int m_maxResult = 10;
	/// <summary>
	/// Number of tests generated per session. Every per-test array is sized by it, and Finish
	/// divides by it for progress: after three correct tests the progress is 3 / 7, about 0.43.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Font size for integer labels and comparison signs on select buttons; fraction labels use the
	/// next field instead.
	/// </summary>
	private int m_CurrentTextSize = 45;
	private int m_CurrentFractionTextSize = 35;

	/// <summary>
	/// Scratch list for one panel row (text pieces plus the unknown target) while that row is
	/// centred. It is cleared at the start of each panel build, so it only ever holds the row being
	/// laid out.
	/// </summary>
	private List<GameObject> m_PanelTextArrangeIst = new List<GameObject>();
	/// <summary>
	/// Scratch list for one select group's buttons during layout. Each group build clears it, so
	/// afterwards it holds only the last group's buttons.
	/// </summary>
	private List<GameObject> m_SelectTargetArrangeIst = new List<GameObject>();
	/// <summary>
	/// Panels in reveal order. Panel i is revealed together with select group i, and m_CurrtntIndex
	/// walks both lists in step.
	/// </summary>
	private List<GameObject> m_PanelIst = new List<GameObject>();
	/// <summary>
	/// Select groups in reveal order, each a SelectButtom instance. Level type 0 creates one group
	/// and level type 1 creates three, and EndState finishes the test when the index passes the
	/// last one.
	/// </summary>
	private List<GameObject> m_SelectTargetIst = new List<GameObject>();

	/// <summary>
	/// Set to each event's sender except the confirm button, so a confirm press leaves it naming
	/// the previous sender.
	/// </summary>
	private GameObject m_buttonName; //被点击 赋值时控制点击状态
	private GameObject m_CurrentFillButton;//被点击 用于填充
	private GameObject m_CurrentSelectButton;//被选择的按钮（选择的是按钮）
	/// <summary>
	/// Where the dragged button started. ErrorMove tweens it back here.
	/// </summary>
	private Vector3 m_InitialTargetPos;
	/// <summary>
	/// World position of the unknown target last entered or exited during a drag. RightMove tweens
	/// the button here.
	/// </summary>
	private Vector3 m_CurrentTargetPos;
	/// <summary>
	/// Button that received the press. A release only ends the drag when it comes from this same
	/// button.
	/// </summary>
	private GameObject m_IsClickButton;
	private UnityEngine.Color32 m_TextInitialColor = new UnityEngine.Color32(0x33, 0x33, 0x33, 0xFF);
	private UnityEngine.Color32 m_TextErrorColor = new UnityEngine.Color32(0xFF, 0x60, 0x60, 0xFF);

	/// <summary>
	/// Layout modes. The two ArrangeTarget overloads and CentreArrangeTarget each handle only their
	/// own pair, and any other value falls through to an empty default case.
	/// </summary>
	private enum ArrangeType
	{
		OneRowRandomNumHorizontal,
		OneRowRandomNumVertical,
		CentreArrangeHorizontal,
		CentreArrangeVertical,
		MoreRowFixedNumHorizontal,
		MoreRowFixedNumVertical,
	}

	private int m_currentLevel;
	private int m_currentTest;
	/// <summary>
	/// Set by JudgeResult on each judged drop and read by Finish. A release that never reached a
	/// target leaves it unchanged.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Input lock. While true, MouseActions returns at once, and it is cleared only by
	/// InitPanelState and DragSelectButtonUnInPlace.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// True from press until release of a select button. It switches the enter/exit handling from
	/// hover highlighting to drop-target detection.
	/// </summary>
	private bool m_CurrentDragState;
	/// <summary>
	/// Set once the pointer enters or exits an unknown target during a drag. It stays set until a
	/// move-complete callback or NewTest clears it, and the release uses it to pick JudgeResult
	/// over ErrorMove.
	/// </summary>
	private bool m_IsEndDrag;

	/// <summary>
	/// Per-test layout kind: 0 builds one select group, 1 builds three groups plus a result panel.
	/// </summary>
	private int[] m_LevelTypes;
	/// <summary>
	/// Per-test die faces in 1..6. The first number never repeats the previous test's first number,
	/// and the second differs from both its own first number and the previous test's second.
	/// </summary>
	private int[] m_FristRandomNumbers;
	private int[] m_SecondRandomNumbers;
	/// <summary>
	/// Parallel per-test lists of four fractions. Entry j is m_NumeratorNumbers[i][j] /
	/// m_DenominatorNumbers[i][j].
	/// </summary>
	private List<int>[] m_DenominatorNumbers;
	private List<int>[] m_NumeratorNumbers;
	/// <summary>
	/// Per-test permutation of 0..3, used to reorder the fractions for the second number group.
	/// </summary>
	private List<int>[] m_SelectNumberIndexs;
	/// <summary>
	/// Per-test permutation of 0..2, mapped to comparison signs by IntConvertSign.
	/// </summary>
	private List<int>[] m_SelectSignIndexs;

	private int TempNumber;
	private int TempDenominatorNumber;
	private int TempNumeratorNumber;

	private float m_targetBorderX;
	private float m_targetBorderY;
	/// <summary>
	/// Index of the active panel and select group. InitState and NewTest reset it to 0, and
	/// EndState advances it.
	/// </summary>
	private int m_CurrtntIndex;

	private GameObject m_FunctionGotPrefab;
	private GameObject m_GroundPrefab;
	private GameObject m_FractionTextPrefab;
	private GameObject m_IntegerTextPrefab;
	private GameObject m_UnknownTargetPrefab;
	private GameObject m_TitlePanelPrefab;
	private GameObject m_ProcedurePanelPrefab;
	private GameObject m_ResultPanelPrefab;
	private GameObject m_SelectButtomPrefab;
	private GameObject m_SelectButtonPrefab;
	private GameObject m_DiceButtomPrefab;

	/// <summary>
	/// Scene object holding the goal dots. It is created once in Start and is not destroyed by
	/// ClearALLTarget, so the dots survive between tests.
	/// </summary>
	private GameObject m_FunctionGot;
	private GameObject m_Ground;

	private GameObject m_Text;
	private GameObject m_FractionText;//分数（显示）
	private GameObject m_FractionText_Denominator;//分母（计算器）
	private GameObject m_FractionText_Numerator;//分子（计算器）
	private GameObject m_FractionText_Line;//线（计算器）
	private GameObject m_IntegerText;//整数（显示）

	private GameObject m_UnknownTarget;
	private GameObject m_TitlePanel;
	private GameObject m_ProcedurePanel;
	private GameObject m_ResultPanel;
	private GameObject m_SelectButtom;
	private GameObject m_SelectButton;
	private GameObject m_DiceButtom;

	private GameObject m_TextGroup;
	private GameObject m_FillTargetGroup;
	private GameObject m_SelectButtomGroup;
	private GameObject m_PanelGroup;

	/// <summary>
	/// Anchor objects under m_FunctionGot. All buttons and panels are positioned from them.
	/// </summary>
	private GameObject m_SelectButtomGoalDot;
	private GameObject m_DiceButtomGoalDot;
	private GameObject m_TitlePanelGoalDot;
	private GameObject m_ProcedurePanelGoalDot;

	private Vector3 m_DragTargetPos;
	private Vector3 m_DragMouseScreenSpace;
	private Vector3 m_DragTargetScreenSpace;
	private bool m_IsDragMoveY;
	private bool m_IsDragFollow;
	/// <summary>
	/// Read each frame by Update: while true and not blocked, the selected button follows the
	/// pointer.
	/// </summary>
	private bool m_IsDrag;
	private float m_DragMin;
	private float m_DragMax;
	private float m_DragOffsetPos;

	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;

	/// <summary>
	/// Order matters here. Assets must be loaded before InitAllfont edits the prefabs. The ground
	/// made by InitBackGround is needed by InitPlayer. The per-test arrays must be filled before
	/// BuildSectionUI reads them at m_currentTest.
	/// </summary>
	void Start()
	{
		BuildCommonUI();

		m_currentTest = 0;
		LoadAssetBundle();
		InitAllfont();
		InitBackGround();
		InitGameVariables();
		BuildSectionUI();
	}

	void Update()
	{
		// Dragging is driven here, per frame, rather than from pointer events, which only start
		// and stop it.
		if (!p_blocked && m_IsDrag)
		{
			DragTarget(m_CurrentSelectButton);
		}
	}

	//inherdoc
	protected override void LoadAssetBundle()
	{
		// Loads every prefab this manager instantiates later. A missing name leaves its field
		// null, and the first Instantiate or Find on it fails.
		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ThePossibilityOfDiceingManagerFunctionGot");
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("ThePossibilityOfDiceingManagerGround");

		m_FractionTextPrefab = p_assetBundle.LoadAsset<GameObject>("ThePossibilityOfDiceingManagerFractionText");
		m_IntegerTextPrefab = p_assetBundle.LoadAsset<GameObject>("ThePossibilityOfDiceingManagerIntegerText");

		m_UnknownTargetPrefab = p_assetBundle.LoadAsset<GameObject>("ThePossibilityOfDiceingManagerUnknownTarget");

		m_TitlePanelPrefab = p_assetBundle.LoadAsset<GameObject>("ThePossibilityOfDiceingManagerTitlePanel");
		m_ProcedurePanelPrefab = p_assetBundle.LoadAsset<GameObject>("ThePossibilityOfDiceingManagerProcedurePanel");
		m_ResultPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ThePossibilityOfDiceingManagerResultPanel");

		m_SelectButtomPrefab = p_assetBundle.LoadAsset<GameObject>("ThePossibilityOfDiceingManagerSelectButtom");
		m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ThePossibilityOfDiceingManagerSelectButton");

		m_DiceButtomPrefab = p_assetBundle.LoadAsset<GameObject>("ThePossibilityOfDiceingManagerDiceButtom");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_dice");
	}

	private void InitAllfont()
	{
		// Assigns the font on the prefabs themselves, so every later instance of the integer and
		// fraction texts inherits it without per-instance setup.
		m_IntegerTextPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_IntegerTextPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_FractionTextPrefab.transform.Find("Numerator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionTextPrefab.transform.Find("Numerator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_FractionTextPrefab.transform.Find("Denominator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_FractionTextPrefab.transform.Find("Denominator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Copies the sprite into the existing scene object named "Background". If the prefab has a
	/// "Top" child, it adds an overlay with sorting order 90 that sits above the other renderers
	/// set in this class.
	/// </summary>
	private void ChangeBackGround(GameObject BG)
	{
		float CameraOrthographicSize = 6.0f;
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

		if (!(BG.transform.Find("Top") == null))
		{
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Pins the overlay to the top edge, taking the camera half-height as 6. With a
			// half-height of 0.5 the overlay lands at local y 5.5.
			m_BackGroundTop.transform.localPosition = new Vector3(0, CameraOrthographicSize - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	private void InitBackGround()
	{
		float CameraOrthographicSize = 6.0f;
		ChangeBackGround(m_BackGroundPrefab);
		m_Ground = GameObject.Instantiate(m_GroundPrefab);
		m_Ground.name = "Ground";
		// Places the ground so its bottom edge sits at y = -6. With a half-height of 1, its centre
		// ends up at -5.
		m_Ground.transform.position = new Vector3(0, -CameraOrthographicSize + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
		m_Ground.transform.localScale = Vector3.one;

		m_FunctionGot = GameObject.Instantiate(m_FunctionGotPrefab);
		m_FunctionGot.name = "FunctionGot";
		m_FunctionGot.transform.position = Vector3.zero;
	}

	private void InitAllVariables()
	{
		// Allocates the per-test arrays. Their element lists are still null until InitAllIst runs
		// for each index.
		m_LevelTypes = new int[m_maxTest];
		m_FristRandomNumbers = new int[m_maxTest];
		m_SecondRandomNumbers = new int[m_maxTest];
		m_DenominatorNumbers = new List<int>[m_maxTest];
		m_NumeratorNumbers = new List<int>[m_maxTest];
		m_SelectNumberIndexs = new List<int>[m_maxTest];
		m_SelectSignIndexs = new List<int>[m_maxTest];
	}

	//inherdoc
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		InitAllVariables();

		bool Judge = false;
		bool JudgeFristRandomNumber = false;

		for (int i = 0; i < m_maxTest; i++)
		{
			InitAllIst(i);
			// Levels 0 and 1 use type 0 and level 2 uses type 1. Any other level keeps the array
			// default of 0.
			if (m_currentLevel == 0 || m_currentLevel == 1)
			{
				m_LevelTypes[i] = 0;
			}
			else if (m_currentLevel == 2)
			{
				m_LevelTypes[i] = 1;
			}
			Judge = true;
			while (Judge)
			{
				// Random.Range with int arguments excludes the upper bound, so this draws a die
				// face 1..6. The loop redraws until the face differs from the previous test's
				// first face.
				TempNumber = UnityEngine.Random.Range(1, 7);
				if (i == 0)
				{
					m_FristRandomNumbers[i] = TempNumber;
					Judge = false;
				}
				else if (TempNumber != m_FristRandomNumbers[i - 1])
				{
					m_FristRandomNumbers[i] = TempNumber;
					Judge = false;
				}
			}

			JudgeFristRandomNumber = true;
			// Redraws until the second face differs from this test's first face and, after test 0,
			// from the previous test's second face. At least four faces always qualify, so the
			// loop ends.
			while (JudgeFristRandomNumber)
			{
				TempNumber = UnityEngine.Random.Range(1, 7);
				if (TempNumber != m_FristRandomNumbers[i])
				{
					if (i == 0)
					{
						m_SecondRandomNumbers[i] = TempNumber;
						JudgeFristRandomNumber = false;
					}
					else if (TempNumber != m_SecondRandomNumbers[i - 1])
					{
						m_SecondRandomNumbers[i] = TempNumber;
						JudgeFristRandomNumber = false;
					}
				}
			}

			// Draws fractions with denominator 1..6 and numerator 1..denominator, so each value
			// lies in (0, 1]. It keeps only values not already in the list.
			while (m_DenominatorNumbers[i].Count < 4)
			{
				TempDenominatorNumber = UnityEngine.Random.Range(1, 7);
				TempNumeratorNumber = UnityEngine.Random.Range(1, TempDenominatorNumber + 1);
				if (m_DenominatorNumbers[i].Count == 0)
				{
					m_DenominatorNumbers[i].Add(TempDenominatorNumber);
					m_NumeratorNumbers[i].Add(TempNumeratorNumber);
				}
				else
				{
					bool Jude = false;
					for (int j = 0; j < m_DenominatorNumbers[i].Count; j++)
					{
						// Compares values rather than digits, so equal fractions are rejected. For
						// example, 3/6 is refused when 1/2 is present, since both give 0.5.
						if ((float)TempNumeratorNumber / TempDenominatorNumber == (float)m_NumeratorNumbers[i][j] / m_DenominatorNumbers[i][j])
						{
							Jude = true;
							break;
						}
					}
					if (!Jude)
					{
						m_DenominatorNumbers[i].Add(TempDenominatorNumber);
						m_NumeratorNumbers[i].Add(TempNumeratorNumber);
					}
				}
			}

			// Guarantees the correct answer 1/6 is among the four. If it is missing, a random slot
			// is overwritten with it; no duplicate can arise because 1/6 was absent.
			bool JudgeCorrect = false;
			for (int j = 0; j < m_DenominatorNumbers[i].Count; j++)
			{
				if (m_DenominatorNumbers[i][j] == 6 && m_NumeratorNumbers[i][j] == 1)
				{
					JudgeCorrect = true;
				}
			}
			if (!JudgeCorrect)
			{
				int IntCorrect = UnityEngine.Random.Range(0, 4);
				m_NumeratorNumbers[i][IntCorrect] = 1;
				m_DenominatorNumbers[i][IntCorrect] = 6;
			}

			// Rejection sampling builds a random permutation of 0..3, for example 2, 0, 3, 1. It
			// redraws until an unused index comes up.
			while (m_SelectNumberIndexs[i].Count < 4)
			{
				int IntSelectIndex = UnityEngine.Random.Range(0, 4);
				if (m_SelectNumberIndexs[i].Count == 0)
				{
					m_SelectNumberIndexs[i].Add(IntSelectIndex);
				}
				else
				{
					bool JudgeSelectIndex = false;
					for (int j = 0; j < m_SelectNumberIndexs[i].Count; j++)
					{
						if (IntSelectIndex == m_SelectNumberIndexs[i][j])
						{
							JudgeSelectIndex = true;
							break;
						}
					}
					if (!JudgeSelectIndex)
					{
						m_SelectNumberIndexs[i].Add(IntSelectIndex);
					}
				}
			}

			// Builds a permutation of 0..2 the same way; it decides the left-to-right order of the
			// three sign buttons.
			while (m_SelectSignIndexs[i].Count < 3)
			{
				int IntSelectIndex = UnityEngine.Random.Range(0, 3);
				if (m_SelectSignIndexs[i].Count == 0)
				{
					m_SelectSignIndexs[i].Add(IntSelectIndex);
				}
				else
				{
					bool JudgeSelectIndex = false;
					for (int j = 0; j < m_SelectSignIndexs[i].Count; j++)
					{
						if (IntSelectIndex == m_SelectSignIndexs[i][j])
						{
							JudgeSelectIndex = true;
							break;
						}
					}
					if (!JudgeSelectIndex)
					{
						m_SelectSignIndexs[i].Add(IntSelectIndex);
					}
				}
			}
		}
	}

	//初始化List放在创建List之后才能运行，否则会出现空引用
	private void InitAllIst(int Int)
	{
		m_DenominatorNumbers[Int] = new List<int>();
		m_NumeratorNumbers[Int] = new List<int>();
		m_SelectNumberIndexs[Int] = new List<int>();
		m_SelectSignIndexs[Int] = new List<int>();
	}

	private void InitPritAndAllDot()
	{
		// Finds the dots only on the first test, since m_FunctionGot persists. Later tests reuse
		// the cached references.
		if (m_currentTest == 0)
		{
			m_SelectButtomGoalDot = m_FunctionGot.transform.Find("SelectButtomGoalDot").gameObject;
			m_DiceButtomGoalDot = m_FunctionGot.transform.Find("DiceButtomGoalDot").gameObject;
			m_TitlePanelGoalDot = m_FunctionGot.transform.Find("TitlePanelGoalDot").gameObject;
			m_ProcedurePanelGoalDot = m_FunctionGot.transform.Find("ProcedurePanelGoalDot").gameObject;
		}
		// Resets the dot positions every build, so each test starts from the same fixed layout.
		m_DiceButtomGoalDot.transform.position = new Vector3(3, 0, 0);
		m_SelectButtomGoalDot.transform.position = new Vector3(1, -3, 0);
		m_TitlePanelGoalDot.transform.position = new Vector3(-1.5f, 3.8f, 0);
		m_ProcedurePanelGoalDot.transform.position = m_TitlePanelGoalDot.transform.position - new Vector3(0, 1.5f, 0);
	}

	//inherdoc
	protected override void BuildSectionUI()
	{
		// Order matters. The dots must exist before anything is placed from them. The groups must
		// exist before InitTargetText parents new texts to m_TextGroup. Both m_PanelIst and
		// m_SelectTargetIst must be filled before InitState reveals index 0.
		InitPritAndAllDot();
		InitPlayer();
		InitGroup();
		InitDiceButtom();
		InitSelectButtom();
		InitTitlePanel();
		InitContentPanel();
		InitState();
	}

	private void InitState()
	{
		// Locks input until the first select group finishes sliding in and its oncomplete calls
		// InitPanelState.
		m_duringAnimation = true;
		m_CurrtntIndex = 0;
		//初始化Panel滑动动画
		iTween.MoveFrom(m_TitlePanel, iTween.Hash("x", m_TitlePanel.transform.position.x - 7.0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
		// Type 0 reveals every panel at once, since only its last panel takes an answer. Type 1
		// reveals panel 0 now, and ReceiptSelectButton reveals the others one at a time.
		if (m_LevelTypes[m_currentTest] == 0)
		{
			for (int i = 0; i < m_PanelIst.Count; i++)
			{
				m_PanelIst[i].SetActive(true);
				iTween.MoveFrom(m_PanelIst[i], iTween.Hash("x", m_PanelIst[i].transform.position.x + 7.0f, "time", 0.5f, "delay", 1.2f, "easetype", iTween.EaseType.easeOutBack));
			}
		}
		else if (m_LevelTypes[m_currentTest] == 1)
		{
			m_PanelIst[m_CurrtntIndex].SetActive(true);
			iTween.MoveFrom(m_PanelIst[m_CurrtntIndex], iTween.Hash("x", m_PanelIst[m_CurrtntIndex].transform.position.x + 7.0f, "time", 0.5f, "delay", 1.2f, "easetype", iTween.EaseType.easeOutBack));
		}
		//初始化Button滑动动画
		m_SelectTargetIst[m_CurrtntIndex].SetActive(true);
		// The group starts hidden at the select dot and slides 4.5 units left into view after 2 s.
		// Its oncomplete clears the input lock.
		iTween.MoveTo(m_SelectTargetIst[m_CurrtntIndex], iTween.Hash("x", m_SelectTargetIst[m_CurrtntIndex].transform.position.x - 4.5f, "time", 0.5f, "delay", 2.0f,
			"easetype", iTween.EaseType.easeOutBack, "oncomplete", "InitPanelState", "oncompletetarget", gameObject));
	}

	private void Open()
	{
		// Clears the input lock 0.5 s after being called, through Invoke by method name.
		Invoke("InitPanelState", 0.5f);
	}

	private void InitPanelState()
	{
		// Target of the "oncomplete" and Invoke callbacks by name. Renaming it breaks those string
		// references.
		m_duringAnimation = false;
	}

	void InitPlayer()
	{
		// Hides the player and parks it off screen on the ground; Finish shows it again at the end
		// of a test.
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
		p_player.transform.localScale = 0.8f * Vector3.one;
		p_player.gameObject.SetActive(false);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		// Stands the player on the ground. Its y is the ground centre plus the player's
		// half-height, lowered by 0.2.
		p_player.transform.position = new Vector3(-8.0f, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0);
	}

	private void InitGroup()
	{
		// Root objects for this test's texts, panels and select buttons. ClearALLTarget destroys
		// them, taking all their children with them.
		m_TextGroup = new GameObject("TextGroup");
		m_TextGroup.transform.position = Vector3.zero;
		m_FillTargetGroup = new GameObject("FillTargetGroup");
		m_FillTargetGroup.transform.position = Vector3.zero;
		m_SelectButtomGroup = new GameObject("SelectButtomGroup");
		m_SelectButtomGroup.transform.position = Vector3.zero;
		m_PanelGroup = new GameObject("PanelGroup");
		m_PanelGroup.transform.position = Vector3.zero;
	}

	private void InitDiceButtom()
	{
		m_DiceButtom = GameObject.Instantiate(m_DiceButtomPrefab);
		m_DiceButtom.name = "DiceButtom";
		m_DiceButtom.transform.position = m_DiceButtomGoalDot.transform.position;
	}

	private void InitSelectButtom()
	{
		// Type 0 makes one group (fractions in generated order). Type 1 adds a group of the same
		// fractions in shuffled order and then a group of signs, matching the three type-1 panels
		// by index.
		int Int = 0;
		if (m_LevelTypes[m_currentTest] == 0)
		{
			Int = 1;
		}
		else if (m_LevelTypes[m_currentTest] == 1)
		{
			Int = 3;
		}
		for (int i = 0; i < Int; i++)
		{
			m_SelectButtom = GameObject.Instantiate(m_SelectButtomPrefab);
			m_SelectButtom.name = "SelectButtom";
			m_SelectButtom.transform.parent = m_SelectButtomGroup.transform;
			m_SelectButtom.transform.position = m_SelectButtomGoalDot.transform.position;
			// Every group starts hidden at the same dot. Only the group at m_CurrtntIndex is later
			// shown and slid into view.
			m_SelectButtom.SetActive(false);
			m_SelectTargetIst.Add(m_SelectButtom);
			if (i == 0)
			{
				InitSelectNumberButton(m_SelectButtom.transform.Find("SelectButtonManager").gameObject, false);
			}
			else if (i == 1)
			{
				InitSelectNumberButton(m_SelectButtom.transform.Find("SelectButtonManager").gameObject, true);
			}
			else if (i == 2)
			{
				InitSelectSignButton(m_SelectButtom.transform.Find("SelectButtonManager").gameObject);
			}
		}
	}

	private void InitSelectNumberButton(GameObject parten, bool IsRandom)
	{
		// Clears the shared scratch list, so it holds only this group's four buttons.
		m_SelectTargetArrangeIst.Clear();
		for (int i = 0; i < 4; i++)
		{
			m_SelectButton = GameObject.Instantiate(m_SelectButtonPrefab);
			m_SelectButton.transform.parent = parten.transform;
			// All buttons start at the same local point. ArrangeTarget then spreads them out from
			// the first one's position.
			m_SelectButton.transform.localPosition = new Vector3(-0.7f, 0.6f, 0);
			m_SelectButton.AddComponent<OnMouseAction>();
			if (IsRandom)
			{
				// The shuffled group reads fraction m_SelectNumberIndexs[i] instead of i. This
				// gives the same four values in a different order.
				bool Judge = m_NumeratorNumbers[m_currentTest][m_SelectNumberIndexs[m_currentTest][i]] == m_DenominatorNumbers[m_currentTest][m_SelectNumberIndexs[m_currentTest][i]];
				if (Judge)
				{
					// A fraction equal to 1, such as 4/4, is named and drawn as the integer "1".
					m_SelectButton.name = "1";
					InitTargetText(ref m_Text, m_IntegerTextPrefab, Vector3.zero, "1", m_TextInitialColor, m_CurrentTextSize);
				}
				else
				{
					// Names follow "numerator/denominator" without reduction, so JudgeResult can
					// match the string "1/6" directly.
					m_SelectButton.name = m_NumeratorNumbers[m_currentTest][m_SelectNumberIndexs[m_currentTest][i]] + "/" + m_DenominatorNumbers[m_currentTest][m_SelectNumberIndexs[m_currentTest][i]];
					InitFraction(ref m_Text, Vector3.zero, m_NumeratorNumbers[m_currentTest][m_SelectNumberIndexs[m_currentTest][i]], m_DenominatorNumbers[m_currentTest][m_SelectNumberIndexs[m_currentTest][i]],
						m_TextInitialColor, m_CurrentFractionTextSize);
				}
			}
			else
			{
				bool Judge = m_NumeratorNumbers[m_currentTest][i] == m_DenominatorNumbers[m_currentTest][i];
				if (Judge)
				{
					m_SelectButton.name = "1";
					InitTargetText(ref m_Text, m_IntegerTextPrefab, Vector3.zero, "1", m_TextInitialColor, m_CurrentTextSize);
				}
				else
				{
					m_SelectButton.name = m_NumeratorNumbers[m_currentTest][i] + "/" + m_DenominatorNumbers[m_currentTest][i];
					InitFraction(ref m_Text, Vector3.zero, m_NumeratorNumbers[m_currentTest][i], m_DenominatorNumbers[m_currentTest][i], m_TextInitialColor, m_CurrentFractionTextSize);
				}
			}
			// Moves the label from m_TextGroup onto the button's Text child. The label then moves
			// with the button and is destroyed with it.
			m_Text.transform.parent = m_SelectButton.transform.Find("Text");
			m_Text.transform.localPosition = Vector3.zero;
			m_SelectTargetArrangeIst.Add(m_SelectButton);
		}
		// Lays the four buttons out two per row. Starting at x 0, row 0 ends at 0 and 1.4, and row
		// 1 starts at y -1.2 below index 0, giving 0 and 1.4 again.
		ArrangeTarget(m_SelectTargetArrangeIst, 1.4f, -1.2f, ArrangeType.MoreRowFixedNumHorizontal, m_SelectTargetArrangeIst.Count, 2);
	}

	private void InitSelectSignButton(GameObject parten)
	{
		m_SelectTargetArrangeIst.Clear();
		for (int i = 0; i < 3; i++)
		{
			m_SelectButton = GameObject.Instantiate(m_SelectButtonPrefab);
			m_SelectButton.transform.parent = parten.transform;
			m_SelectButton.transform.localPosition = new Vector3(-1.0f, 0.0f, 0);
			// The button name is the sign itself, so "=" is the name JudgeResult accepts.
			m_SelectButton.name = IntConvertSign(m_SelectSignIndexs[m_currentTest][i]);
			m_SelectButton.AddComponent<OnMouseAction>();
			InitTargetText(ref m_Text, m_IntegerTextPrefab, Vector3.zero, IntConvertSign(m_SelectSignIndexs[m_currentTest][i]), m_TextInitialColor, m_CurrentTextSize);
			m_Text.transform.parent = m_SelectButton.transform.Find("Text");
			m_Text.transform.localPosition = Vector3.zero;
			m_SelectTargetArrangeIst.Add(m_SelectButton);
		}
		// Places the three sign buttons in one row, 1.0 apart, rightward from the first.
		ArrangeTarget(m_SelectTargetArrangeIst, 1.0f, 0.0f, ArrangeType.OneRowRandomNumHorizontal);
	}

	private void InitTitlePanel()
	{
		m_TitlePanel = GameObject.Instantiate(m_TitlePanelPrefab);
		m_TitlePanel.name = "TitlePanel";
		m_TitlePanel.transform.parent = m_PanelGroup.transform;
		// Shifts the title left of its dot by half the Panel sprite's width, before InitState
		// slides it in from 7 units further left.
		m_TitlePanel.transform.position = m_TitlePanelGoalDot.transform.position - new Vector3(m_TitlePanel.transform.Find("Panel").GetComponent<SpriteRenderer>().bounds.extents.x, 0, 0);
		InitTargetText(ref m_Text, m_IntegerTextPrefab, Vector3.zero, "一个人投掷标有数字1-6的正方体", m_TextInitialColor, 35);
		m_Text.transform.parent = m_TitlePanel.transform.Find("Text");
		m_Text.transform.localPosition = Vector3.zero;
	}

	private void InitContentPanel()
	{
		if (m_LevelTypes[m_currentTest] == 0)
		{
			// Type 0 shows the first panel already answered. Level 0 and level 1 differ only in
			// the wording of the second panel.
			InitProcedurePanel(0, m_FristRandomNumbers[m_currentTest], true);
			if (m_currentLevel == 0)
			{
				InitProcedurePanel(0, m_SecondRandomNumbers[m_currentTest], false);
			}
			else if (m_currentLevel == 1)
			{
				InitProcedurePanel(1, m_SecondRandomNumbers[m_currentTest], false);
			}
		}
		else if (m_LevelTypes[m_currentTest] == 1)
		{
			InitProcedurePanel(1, m_FristRandomNumbers[m_currentTest], false);
			InitProcedurePanel(1, m_SecondRandomNumbers[m_currentTest], false);
			InitResultPanel();
		}

		// Hides every panel until it is revealed and stacks them 1.5 apart. With the title dot at
		// y 3.8, panels land at 2.3, 0.8 and -0.7.
		for (int i = 0; i < m_PanelIst.Count; i++)
		{
			m_PanelIst[i].SetActive(false);
			m_PanelIst[i].transform.position = new Vector3(m_PanelIst[i].transform.position.x, m_PanelIst[i].transform.position.y - i * 1.5f, 0);
		}
	}

	private void InitProcedurePanel(int Type, int Int, bool IsShow)
	{
		m_ProcedurePanel = GameObject.Instantiate(m_ProcedurePanelPrefab);
		m_ProcedurePanel.name = "ProcedurePanel";
		m_ProcedurePanel.transform.parent = m_PanelGroup.transform;
		m_ProcedurePanel.transform.position = m_ProcedurePanelGoalDot.transform.position - new Vector3(m_ProcedurePanel.transform.Find("Panel").GetComponent<SpriteRenderer>().bounds.extents.x, 0, 0);
		m_PanelIst.Add(m_ProcedurePanel);

		string Str = string.Empty;
		// Type selects the sentence wording; any other value leaves the text empty.
		if (Type == 0)
		{
			Str = "数字" + Int + "占六个面的";
		}
		else if (Type == 1)
		{
			Str = "投到数字" + Int + "的可能性是";
		}
		m_PanelTextArrangeIst.Clear();

		InitTargetText(ref m_Text, m_IntegerTextPrefab, Vector3.zero, Str, m_TextInitialColor, 30);
		m_Text.transform.parent = m_ProcedurePanel.transform.Find("Text");
		m_PanelTextArrangeIst.Add(m_Text);

		InitUnknownTarget(m_ProcedurePanel.transform.Find("Text").gameObject);

		// A shown panel has its answer visible and its collider off, so dragging cannot drop on
		// it. Otherwise the Start placeholder is shown and the collider is enabled, so enter and
		// exit events can mark it as a drop target.
		if (IsShow)
		{
			m_UnknownTarget.GetComponent<BoxCollider2D>().enabled = false;
			m_UnknownTarget.transform.Find("Rim").gameObject.SetActive(true);
			m_UnknownTarget.transform.Find("Start").gameObject.SetActive(false);
			m_UnknownTarget.transform.Find("End").gameObject.SetActive(false);
		}
		else
		{
			m_UnknownTarget.GetComponent<BoxCollider2D>().enabled = true;
			m_UnknownTarget.transform.Find("Rim").gameObject.SetActive(false);
			m_UnknownTarget.transform.Find("Start").gameObject.SetActive(true);
			m_UnknownTarget.transform.Find("End").gameObject.SetActive(false);
		}
		m_PanelTextArrangeIst.Add(m_UnknownTarget);

		// Centres the row. Every item starts at -length/2 plus the first item's half-width, then
		// ArrangeText chains items from index 1. For a text 3 wide and a target 1 wide, length is
		// 4.2, the text sits at -0.6 and the target at 1.5.
		float length = StringLength(m_PanelTextArrangeIst, 0.1f);
		for (int i = 0; i < m_PanelTextArrangeIst.Count; i++)
		{
			m_PanelTextArrangeIst[i].transform.localPosition = new Vector3(-length / 2 + m_PanelTextArrangeIst[0].GetComponent<Renderer>().bounds.extents.x, 0, 0);
		}
		ArrangeText(m_PanelTextArrangeIst, 0.1f);
	}

	private void InitResultPanel()
	{
		m_ResultPanel = GameObject.Instantiate(m_ResultPanelPrefab);
		m_ResultPanel.name = "ResultPanel";
		m_ResultPanel.transform.parent = m_PanelGroup.transform;
		m_ResultPanel.transform.position = m_ProcedurePanelGoalDot.transform.position - new Vector3(m_ResultPanel.transform.Find("Panel").GetComponent<SpriteRenderer>().bounds.extents.x, 0, 0);
		m_PanelIst.Add(m_ResultPanel);

		m_PanelTextArrangeIst.Clear();
		// The result row is text, target, text. The target takes a comparison sign between the two
		// faces' probabilities.
		string S1 = "投到数字" + m_FristRandomNumbers[m_currentTest] + "的概率";
		InitTargetText(ref m_Text, m_IntegerTextPrefab, Vector3.zero, S1, m_TextInitialColor, 30);
		m_Text.transform.parent = m_ResultPanel.transform.Find("Text");
		m_PanelTextArrangeIst.Add(m_Text);

		InitUnknownTarget(m_ResultPanel.transform.Find("Text").gameObject);

		// The result target always starts unfilled; its collider state comes from the prefab.
		m_UnknownTarget.transform.Find("Rim").gameObject.SetActive(false);
		m_UnknownTarget.transform.Find("Start").gameObject.SetActive(true);
		m_UnknownTarget.transform.Find("End").gameObject.SetActive(false);
		m_PanelTextArrangeIst.Add(m_UnknownTarget);

		string S2 = "投到数字" + m_SecondRandomNumbers[m_currentTest] + "的概率";
		InitTargetText(ref m_Text, m_IntegerTextPrefab, Vector3.zero, S2, m_TextInitialColor, 30);
		m_Text.transform.parent = m_ResultPanel.transform.Find("Text");
		m_PanelTextArrangeIst.Add(m_Text);

		float length = StringLength(m_PanelTextArrangeIst, 0.1f);
		for (int i = 0; i < m_PanelTextArrangeIst.Count; i++)
		{
			m_PanelTextArrangeIst[i].transform.localPosition = new Vector3(-length / 2 + m_PanelTextArrangeIst[0].GetComponent<Renderer>().bounds.extents.x, 0, 0);
		}
		ArrangeText(m_PanelTextArrangeIst, 0.1f);
	}

	private void InitUnknownTarget(GameObject parent)
	{
		// Every unknown target gets a 1/6 fraction under its Rim child. That fraction is seen only
		// where Rim is switched on, as in a shown panel.
		m_UnknownTarget = GameObject.Instantiate(m_UnknownTargetPrefab);
		m_UnknownTarget.name = "UnknownTarget";
		m_UnknownTarget.transform.parent = parent.transform;
		m_UnknownTarget.AddComponent<OnMouseAction>();
		InitFraction(ref m_Text, Vector3.zero, 1, 6, m_TextInitialColor, m_CurrentFractionTextSize);
		m_Text.transform.parent = m_UnknownTarget.transform.Find("Rim");
		m_Text.transform.localPosition = Vector3.zero;
	}

	//将整形转换为符合要求的符号字符串
	private string IntConvertSign(int Int)
	{
		string Str = string.Empty;
		// Maps 0, 1 and 2 to "=", ">" and "<". Any other value yields an empty string.
		switch (Int)
		{
			case 0:
				Str = "=";
				break;
			case 1:
				Str = ">";
				break;
			case 2:
				Str = "<";
				break;
			default:
				break;
		}
		return Str;
	}

	private void InitFraction(ref GameObject Obj, Vector3 Pos, int Numerator, int Denominator, Color32 color, int FontSize)
	{
		// Creates the fraction in world space with no parent, and returns it through the ref. The
		// m_FractionText_* fields are left pointing at the parts of the latest fraction built.
		Obj = GameObject.Instantiate(m_FractionTextPrefab);
		Obj.name = "FractionText";
		Obj.transform.localPosition = Pos;

		m_FractionText_Line = Obj.transform.Find("Target").gameObject;
		m_FractionText_Numerator = Obj.transform.Find("Numerator").gameObject;
		m_FractionText_Denominator = Obj.transform.Find("Denominator").gameObject;


		m_FractionText_Line.GetComponent<SpriteRenderer>().color = color;
		m_FractionText_Numerator.GetComponent<TextMesh>().color = color;
		m_FractionText_Denominator.GetComponent<TextMesh>().color = color;

		m_FractionText_Numerator.GetComponent<TextMesh>().fontSize = FontSize;
		m_FractionText_Denominator.GetComponent<TextMesh>().fontSize = FontSize;


		// A numerator of zero or less is drawn as blank, leaving only the line and the
		// denominator.
		if (Numerator > 0)
		{
			m_FractionText_Numerator.GetComponent<TextMesh>().text = Numerator.ToString();
		}
		else
		{
			m_FractionText_Numerator.GetComponent<TextMesh>().text = null;
		}
		m_FractionText_Denominator.GetComponent<TextMesh>().text = Denominator.ToString();

		int FontSizeInt = m_FractionText_Numerator.GetComponent<TextMesh>().fontSize;
		if (m_FractionText_Denominator.GetComponent<Renderer>().bounds.size.x > m_FractionText_Numerator.GetComponent<Renderer>().bounds.size.x)
		{
			m_FractionText_Line.transform.localScale = new Vector3(m_FractionText_Denominator.GetComponent<Renderer>().bounds.size.x + 0.2f, FontSizeInt / 100f + 0.05f, 1);
		}
		else
		{
			m_FractionText_Line.transform.localScale = new Vector3(m_FractionText_Numerator.GetComponent<Renderer>().bounds.size.x + 0.2f, FontSizeInt / 100f + 0.05f, 1);
		}
		// Splits the numbers evenly around the line. At size 35 the line's y scale is 0.4, the
		// numerator sits at 0.175 and the denominator at -0.175.
		m_FractionText_Numerator.transform.localPosition = new Vector3(0, FontSizeInt / 100f / 2, 0);
		m_FractionText_Denominator.transform.localPosition = new Vector3(0, -FontSizeInt / 100f / 2, 0);
	}

	private void InitTargetText(ref GameObject TextTarget, GameObject OBJ, Vector3 TextPos, string TextNum, Color32 color, int FontSize)
	{
		// Parents the text to m_TextGroup, so any text not moved elsewhere is destroyed with that
		// group. Every caller in this class reparents it.
		TextTarget = GameObject.Instantiate(OBJ);
		TextTarget.name = "TextTarget";
		TextTarget.transform.parent = m_TextGroup.transform;
		TextTarget.transform.position = TextPos;
		TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
		TextTarget.GetComponent<TextMesh>().color = color;
		TextTarget.GetComponent<TextMesh>().fontSize = FontSize;
	}

	/// <summary>
	/// Sums the renderer widths plus one Offset per item, including after the last. An empty list
	/// gives 0.
	/// </summary>
	private float StringLength(List<GameObject> Ist, float Offset)
	{
		float length = 0;
		for (int i = 0; i < Ist.Count; i++)
		{
			length += Ist[i].GetComponent<Renderer>().bounds.size.x;
		}
		length += Ist.Count * Offset;
		return length;
	}

	private void ArrangeText(List<GameObject> Ist, float offset)
	{
		// Item 0 keeps its position. Each later item goes right of the one before it, by both
		// half-widths plus offset, so edges stay exactly offset apart.
		for (int i = 1; i < Ist.Count; i++)
		{
			float length = Ist[i - 1].transform.GetComponent<Renderer>().bounds.extents.x + Ist[i].transform.GetComponent<Renderer>().bounds.extents.x + offset;
			Ist[i].transform.localPosition = Ist[i - 1].transform.localPosition + length * new Vector3(1.0f, 0.0f, 0.0f);
		}
	}

	private List<float> BubblingArrange(List<float> list)
	{
		// Sorts ascending in place and returns the same list. For 3, 1, 2: the first pass swaps to
		// 1, 3, 2, and the second swaps to 1, 2, 3.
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

	private List<GameObject> BubblingArrange(List<GameObject> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			for (int j = i; j < list.Count; j++)
			{
				// Orders objects by their names read as integers. A name such as "1/6" makes
				// int.Parse throw, so it suits only purely numeric names.
				if (int.Parse(list[i].name) > int.Parse(list[j].name))
				{
					GameObject temp = list[i];
					list[i] = list[j];
					list[j] = temp;
				}
			}
		}
		return list;
	}

	private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
	{
		if (Ist.Count > 0)
		{
			for (int i = 1; i < Ist.Count; i++)
			{
				// Spaces items ObjdistanceX apart and adds GroupObjdistanceX before each index
				// that is a multiple of SeveralGroup. With 2, 1 and 0.5, items land at 0, 1, 2.5,
				// 3.5 and 5. SeveralGroup must be nonzero for the integer division.
				if (i == (i / SeveralGroup) * SeveralGroup && i > 1)
				{
					Ist[i].transform.position = Ist[i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1.0f, 0.0f, 0.0f);
				}
				else
				{
					Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1.0f, 0.0f, 0.0f);
				}
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
	{
		if (Ist.Count > 0)
		{
			switch (arrangeType)
			{
				case ArrangeType.MoreRowFixedNumVertical:
					// Loops over ceil(count / Num) columns. Each column head steps ObjdistanceX
					// from the previous head, then everything after it is chained by ObjdistanceY,
					// and later passes overwrite the overrun.
					for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
					{
						if (i * Num != 0)
						{
							Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1.0f, 0.0f, 0.0f);
						}
						for (int j = 1 + i * Num; j < Ist.Count; j++)
						{
							Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0.0f, 1.0f, 0.0f);
						}
					}
					break;
				case ArrangeType.MoreRowFixedNumHorizontal:
					// Same as the vertical case with the axes swapped: each row head steps
					// ObjdistanceY from the previous head, and the rest are chained along x.
					for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
					{
						if (i * Num != 0)
						{
							Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0.0f, 1.0f, 0.0f);
						}
						for (int j = 1 + i * Num; j < Ist.Count; j++)
						{
							Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1.0f, 0.0f, 0.0f);
						}
					}
					break;
				default:
					break;
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
	{
		if (Ist.Count > 0)
		{
			switch (arrangeType)
			{
				case ArrangeType.OneRowRandomNumHorizontal:
					for (int i = 1; i < Ist.Count; i++)
					{
						Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1.0f, 0.0f, 0.0f);
					}
					break;
				case ArrangeType.OneRowRandomNumVertical:
					for (int i = 1; i < Ist.Count; i++)
					{
						Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0.0f, 1.0f, 0.0f);
					}
					break;
				default:
					break;
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
	{
		if (Ist.Count > 0)
		{
			switch (arrangeType)
			{
				case ArrangeType.CentreArrangeHorizontal:
					// Spreads items symmetrically by offsetting each from its own current x. A
					// single item needs no move.
					if (Ist.Count == 1)
					{
						return;
					}
					// With an even count, the middle pair moves by half a step. For four items at
					// x 0 with step 2, they go to -3, -1, 1 and 3.
					if (Ist.Count % 2 == 0)
					{
						float X1 = Objdistance / 2;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if (i == Ist.Count / 2 - 1)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - X1, "time", 1.0f, "easeType", iTween.EaseType.linear));
								}
								else
								{
									Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - X1, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
								}
								X1 += Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - X1, "easeType", iTween.EaseType.linear, "time", 1.0f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - X1, Ist[i].transform.position.y, Ist[i].transform.position.z);
								}
								X1 += Objdistance;
							}
						}

						float X2 = Objdistance / 2;
						for (int i = Ist.Count / 2; i < Ist.Count; i++)
						{
							if (i == Ist.Count / 2)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + X2, "easeType", iTween.EaseType.linear, "time", 1.0f));
								}
								else
								{
									Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + X2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
								}
								X2 += Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + X2, "easeType", iTween.EaseType.linear, "time", 1.0f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + X2, Ist[i].transform.position.y, Ist[i].transform.position.z);
								}
								X2 += Objdistance;
							}
						}
					}
					else
					{
						// With an odd count, the middle item stays and the others move by whole
						// steps. For three items at x 0 with step 2, they go to -2, 0 and 2.
						float X = Objdistance;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - X, "easeType", iTween.EaseType.linear, "time", 1.0f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - X, Ist[i].transform.position.y, Ist[i].transform.position.z);
							}
							X += Objdistance;
						}

						float Y = Objdistance;
						for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + Y, "easeType", iTween.EaseType.linear, "time", 1.0f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Y, Ist[i].transform.position.y, Ist[i].transform.position.z);
							}
							Y += Objdistance;
						}
					}
					break;
				case ArrangeType.CentreArrangeVertical:
					if (Ist.Count == 1)
					{
						return;
					}
					if (Ist.Count % 2 == 0)
					{
						float Y1 = Objdistance / 2;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if (i == Ist.Count / 2 - 1)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - Y1, "time", 1.0f, "easeType", iTween.EaseType.linear));
								}
								else
								{
									Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - Y1, Ist[Ist.Count / 2 - 1].transform.position.z);
								}
								Y1 += Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Y1, "easeType", iTween.EaseType.linear, "time", 1.0f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Y1, Ist[i].transform.position.z);
								}
								Y1 += Objdistance;
							}
						}

						float Y2 = Objdistance / 2;
						for (int i = Ist.Count / 2; i < Ist.Count; i++)
						{
							if (i == Ist.Count / 2)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + Y2, "easeType", iTween.EaseType.linear, "time", 1.0f));
								}
								else
								{
									Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + Y2, Ist[Ist.Count / 2].transform.position.z);
								}
								Y2 += Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + Y2, "easeType", iTween.EaseType.linear, "time", 1.0f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Y2, Ist[i].transform.position.z);
								}
								Y2 += Objdistance;
							}
						}
					}
					else
					{
						float Y = Objdistance;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Y, "easeType", iTween.EaseType.linear, "time", 1.0f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Y, Ist[i].transform.position.z);
							}
							Y += Objdistance;
						}

						float X = Objdistance;
						for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + X, "easeType", iTween.EaseType.linear, "time", 1.0f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + X, Ist[i].transform.position.z);
							}
							X += Objdistance;
						}
					}
					break;
				default:
					break;
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	private void RedoCurrentTest()
	{
		// A restart is refused mid-animation. Otherwise the current test is rebuilt from its
		// stored numbers, since m_currentTest is unchanged.
		if (!m_duringAnimation)
		{
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}

	private void iOSMouseActions(GameObject sender, string eventString)
	{
		switch (eventString)
		{
			case "enter":
				// Touch input gives no hover highlight. Only the drop-target check on enter is
				// kept.
				if (m_buttonName.transform.parent.name == "Text" && m_CurrentDragState)
				{
					m_CurrentFillButton = m_buttonName;
					m_CurrentTargetPos = m_buttonName.transform.position;
					m_IsEndDrag = true;
				}
				break;
			case "exit":
				// On touch, exiting a target also marks it, so a finger that slid over a target
				// still counts it as the drop.
				if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "Text" && m_CurrentDragState)
				{
					m_CurrentFillButton = m_buttonName;
					m_CurrentTargetPos = m_buttonName.transform.position;
					m_IsEndDrag = true;
				}
				break;
			case "down":
				// Confirm-button presses are ignored here, because m_buttonName still names an
				// earlier sender.
				if (sender == p_iOSConfirmButton) { }
				else if (m_buttonName.transform.parent.name == "SelectButtonManager" && !m_CurrentDragState)
				{
					m_IsClickButton = m_buttonName;
					m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
					m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
					m_CurrentSelectButton = m_buttonName;
					m_InitialTargetPos = m_buttonName.transform.position;
					SetTargetLayer(m_buttonName, 20);
					m_CurrentDragState = true;
					m_IsDrag = true;
				}
				break;
			case "up":
				// Only a release of the pressed button ends the drag. m_duringAnimation then locks
				// input until the return or placement tween's callback.
				if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "SelectButtonManager")
				{
					if (m_IsClickButton == m_buttonName)
					{
						m_IsClickButton = null;
						m_duringAnimation = true;
						m_CurrentDragState = false;
						m_IsDrag = false;
						if (m_IsEndDrag)
						{
							JudgeResult();
						}
						else
						{
							ErrorMove();
						}
					}
				}
				break;
			default:
				break;

		}
	}

	//inherdoc
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Drops every event, including the base class handling, while a tween sequence is running.
		if (m_duringAnimation) { return; }

		base.MouseActions(sender, eventString);

		if (p_blocked) { return; }

		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		// Status-bar buttons are left to the base class alone.
		if (sender.transform.parent == p_statusBar.transform) { return; }

		if (sender != p_iOSConfirmButton)
		{
			m_buttonName = sender;
		}

		// Tablets take a separate path with no hover highlight; the desktop switch below is
		// skipped.
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
			return;
		}

		switch (eventString)
		{
			case "enter":
				// Hover highlight applies only to select buttons while nothing is being dragged.
				if (m_buttonName.transform.parent.name == "SelectButtonManager" && !m_CurrentDragState)
				{
					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
					m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
				}
				// Entering an unknown target during a drag records it as the drop target. Its
				// parent is a panel's "Text" child.
				if (m_buttonName.transform.parent.name == "Text" && m_CurrentDragState)
				{
					m_CurrentFillButton = m_buttonName;
					m_CurrentTargetPos = m_buttonName.transform.position;
					m_IsEndDrag = true;
				}
				break;
			case "exit":
				if (m_buttonName.transform.parent.name == "SelectButtonManager" && !m_CurrentDragState)
				{
					m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
					m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
				}
				if (m_buttonName.transform.parent.name == "Text" && m_CurrentDragState)
				{
					m_CurrentFillButton = m_buttonName;
					m_CurrentTargetPos = m_buttonName.transform.position;
					m_IsEndDrag = true;
				}
				break;
			case "down":
				// Picks up the button. It swaps the visuals to Rim, disables its collider, lifts
				// its sorting order by 20 so it draws above the panels, and starts the per-frame
				// drag.
				if (m_buttonName.transform.parent.name == "SelectButtonManager" && !m_CurrentDragState)
				{
					m_IsClickButton = m_buttonName;
					m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
					m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
					m_CurrentSelectButton = m_buttonName;
					m_InitialTargetPos = m_buttonName.transform.position;
					SetTargetLayer(m_buttonName, 20);
					m_CurrentDragState = true;
					m_IsDrag = true;
				}
				break;
			case "up":
				// A release from any other object does not end the drag.
				if (m_buttonName.transform.parent.name == "SelectButtonManager")
				{
					if (m_IsClickButton == m_buttonName)
					{
						m_IsClickButton = null;
						m_duringAnimation = true;
						m_CurrentDragState = false;
						m_IsDrag = false;
						if (m_IsEndDrag)
						{
							JudgeResult();
						}
						else
						{
							ErrorMove();
						}
					}
				}
				break;
			default:
				break;
		}
	}

	private void GetDragState()
	{
		// Fixed settings: follow the pointer on both axes, and drag only while the pointer's y is
		// between -6 and 5.2.
		m_IsDragMoveY = true;
		m_IsDragFollow = true;
		m_DragMin = -6;
		m_DragMax = 5.2f;
	}

	private void DragTarget(GameObject Obj)
	{
		GetDragState();
		m_DragTargetScreenSpace = Camera.main.WorldToScreenPoint(Obj.transform.position);
		// Despite the field name, this holds the pointer in world coordinates.
		m_DragMouseScreenSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		m_DragMouseScreenSpace.z = m_DragTargetScreenSpace.z;
		// Records the x offset on the press frame. It is read only when m_IsDragFollow is false.
		if (Input.GetMouseButtonDown(0))
		{
			m_DragOffsetPos = Obj.transform.position.x - m_DragMouseScreenSpace.x;
		}

		// Outside the vertical band, or once the button is released, the target stops moving.
		if (m_DragMouseScreenSpace.y < m_DragMax && m_DragMouseScreenSpace.y > m_DragMin && Input.GetMouseButton(0))
		{
			if (m_IsDragFollow)
			{
				m_DragTargetPos.x = m_DragMouseScreenSpace.x;
			}
			else
			{
				m_DragTargetPos.x = m_DragMouseScreenSpace.x + m_DragOffsetPos;
			}

			if (m_IsDragMoveY)
			{
				if (m_IsDragFollow)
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
			// Moves half the remaining distance each frame. A button at x 0 chasing a pointer at x
			// 4 goes to 2, then 3, then 3.5.
			Obj.transform.position = Vector3.Lerp(Obj.transform.position, m_DragTargetPos, 0.5f);
		}
	}

	private void SetTargetLayer(GameObject Obj, int AscendNum)
	{
		// Shifts the Rim and label renderers by AscendNum. Calls come in +20 and -20 pairs, so the
		// order returns to its start value.
		Obj.transform.Find("Rim").GetComponent<Renderer>().sortingOrder += AscendNum;
		if (Obj.transform.Find("Text/FractionText"))
		{
			Obj.transform.Find("Text/FractionText").Find("Numerator").GetComponent<Renderer>().sortingOrder += AscendNum;
			Obj.transform.Find("Text/FractionText").Find("Target").GetComponent<Renderer>().sortingOrder += AscendNum;
			Obj.transform.Find("Text/FractionText").Find("Denominator").GetComponent<Renderer>().sortingOrder += AscendNum;
		}
		else
		{
			Obj.transform.Find("Text/TextTarget").GetComponent<Renderer>().sortingOrder += AscendNum;
		}
	}

	private void JudgeResult()
	{
		bool Judge;
		// Only the fraction "1/6" or the sign "=" is accepted. Every face has the same 1/6 chance,
		// so comparing two faces always gives equality.
		if (m_CurrentSelectButton.name == "1/6" || m_CurrentSelectButton.name == "=")
		{
			Judge = true;
		}
		else
		{
			Judge = false;
		}
		if (Judge)
		{
			m_currentTestIsCorrect = true;
			RightMove();
		}
		else
		{
			m_currentTestIsCorrect = false;
			ErrorMove();
		}
	}

	private void RightMove()
	{
		// Tweens the button onto the recorded target at speed 15, then places it.
		iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_CurrentTargetPos, "speed", 15, "oncomplete", "DragSelectButtonInPlace", "oncompletetarget", gameObject));
	}

	private void ErrorMove()
	{
		// Tweens the button back to its pick-up point, then restores it.
		iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_InitialTargetPos, "speed", 15, "oncomplete", "DragSelectButtonUnInPlace", "oncompletetarget", gameObject));
	}

	private void DragSelectButtonUnInPlace()
	{
		// Unlocks input and makes the button draggable again with its idle look.
		m_duringAnimation = false;
		m_IsEndDrag = false;
		m_CurrentSelectButton.transform.Find("Idle").gameObject.SetActive(true);
		m_CurrentSelectButton.transform.Find("Rim").gameObject.SetActive(false);
		m_CurrentSelectButton.GetComponent<BoxCollider2D>().enabled = true;
		// m_buttonName still names the dragged button here, because MouseActions returns before
		// reassigning it while the lock is set.
		SetTargetLayer(m_buttonName, -20);
	}

	private void DragSelectButtonInPlace()
	{
		// Reparents the button out of its select group, so it stays on the panel when the group
		// slides away. It then hides the placeholder it replaced.
		m_CurrentSelectButton.transform.parent = m_CurrentFillButton.transform.parent;
		m_IsEndDrag = false;
		m_CurrentFillButton.SetActive(false);
		SetTargetLayer(m_buttonName, -20);
		// The collider stays off, so a placed answer cannot be picked up again.
		m_CurrentSelectButton.GetComponent<BoxCollider2D>().enabled = false;
		// Slides the now-finished group back to the dot's x after 0.5 s, then continues with
		// EndState.
		iTween.MoveTo(m_SelectTargetIst[m_CurrtntIndex], iTween.Hash("x", m_SelectButtomGoalDot.transform.position.x, "time", 0.5f, "delay", 0.5f,
			"easetype", iTween.EaseType.easeInBack, "oncomplete", "EndState", "oncompletetarget", gameObject));
	}

	private void EndState()
	{
		// Type 0 has one group, so it finishes after one answer. Type 1 has three, so it reveals
		// the next panel and group twice before finishing.
		m_CurrtntIndex++;
		if (m_CurrtntIndex >= m_SelectTargetIst.Count)
		{
			Invoke("InvokeFinish", 0.5f);
		}
		else
		{
			ReceiptSelectButton();
		}
	}

	private void ReceiptSelectButton()
	{
		// Reveals panel i and group i together. The group's oncomplete unlocks input once it has
		// slid 4.5 units into view.
		m_PanelIst[m_CurrtntIndex].SetActive(true);
		iTween.MoveFrom(m_PanelIst[m_CurrtntIndex], iTween.Hash("x", m_PanelIst[m_CurrtntIndex].transform.position.x + 7.0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
		m_SelectTargetIst[m_CurrtntIndex].SetActive(true);
		iTween.MoveTo(m_SelectTargetIst[m_CurrtntIndex], iTween.Hash("x", m_SelectTargetIst[m_CurrtntIndex].transform.position.x - 4.5f, "time", 0.5f, "delay", 1.2f,
			"easetype", iTween.EaseType.easeOutBack, "oncomplete", "InitPanelState", "oncompletetarget", gameObject));
	}

	private void InvokeFinish()
	{
		// Together with the 0.5 s delay in EndState, Finish runs 1 s after the last placement.
		Invoke("Finish", 0.5f);
	}

	private void Finish()
	{
		// Shows the player hidden by InitPlayer.
		p_player.SetActive(true);

		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// m_currentTest advances only on success, so a later NewTest builds the next test's
			// stored data.
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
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
		// Moves the beacon to a fixed point near the centre of the screen.
		p_beaconMiddle.transform.position = new Vector3(0.5f, 0.0f, 0.0f);
	}

	private void ClearALLTarget()
	{
		// Destroy takes effect at the end of the frame, so the rebuilt UI briefly coexists with
		// the old objects.
		if (m_Text != null)
		{
			Destroy(m_Text);
		}
		if (m_FractionText != null)
		{
			Destroy(m_FractionText);
		}
		if (m_IntegerText != null)
		{
			Destroy(m_IntegerText);
		}
		if (m_UnknownTarget != null)
		{
			Destroy(m_UnknownTarget);
		}
		if (m_TitlePanel != null)
		{
			Destroy(m_TitlePanel);
		}
		if (m_DiceButtom != null)
		{
			Destroy(m_DiceButtom);
		}
		if (m_TextGroup != null)
		{
			Destroy(m_TextGroup);
		}
		if (m_FillTargetGroup != null)
		{
			Destroy(m_FillTargetGroup);
		}
		if (m_SelectButtomGroup != null)
		{
			Destroy(m_SelectButtomGroup);
		}
		if (m_PanelGroup != null)
		{
			Destroy(m_PanelGroup);
		}
		// Clears the lists after their objects are destroyed. Otherwise the next build would
		// append to stale entries, and index 0 would still point at destroyed panels and groups.
		m_PanelTextArrangeIst.Clear();
		m_SelectTargetArrangeIst.Clear();
		m_PanelIst.Clear();
		m_SelectTargetIst.Clear();
	}

	//inherdoc
	protected override void NewTest()
	{
		// Resets every drag and animation flag before rebuilding, so no state from an interrupted
		// drag carries into the new test.
		ClearALLTarget();
		m_duringAnimation = false;
		m_CurrtntIndex = 0;
		m_IsEndDrag = false;
		m_CurrentDragState = false;
		m_IsClickButton = null;
		m_IsDrag = false;
		BuildSectionUI();
	}
}
