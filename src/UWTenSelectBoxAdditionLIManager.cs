/*
 * Runs a seven-question addition exercise in which the player picks a number on a row of buttons
 * to say how many blocks two groups make together. Start loads the prefabs from the asset bundle,
 * sets fonts and the backdrop, and draws random addend and augend pairs; BuildSectionUI then
 * spawns the blocks, equation text and buttons for m_currentTest. A button press goes through
 * MouseActions, or its tablet two-step variant, to HideUnnecessaryTarget, which splits the blocks
 * into kept and leftover lists. An iTween chain, linked by "oncomplete" and Invoke string
 * callbacks, then animates the sum and ends in Finish. Update redraws connecting lines while
 * m_IsAddProduceLine or m_IsAugProduceLine is set, and NewTest destroys the per-question objects
 * and rebuilds them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
public class UWTenSelectBoxAdditionLIManager : SectionManager
{

	/// <summary>
	/// Last object that sent a mouse event other than the iOS confirm button. Its name is parsed as
	/// the chosen number, and its parent's name tells whether it is one of the number buttons.
	/// </summary>
	private GameObject m_buttonName;
	/// <summary>
	/// Number chosen by the player. It is also the index of that button in m_SelectTargetIst, where
	/// index 0 is the cancel button, worth 0. NewTest resets it to 0.
	/// </summary>
	private int m_buttonNumber;
	/// <summary>
	/// Width and height of one block slot. X is fixed at 1.2 in InitBackGround and Y is read from
	/// the select button prefab's "Idle" sprite; most layout offsets are multiples of these.
	/// </summary>
	private float m_targetBorderX;
	private float m_targetBorderY;

	/// <summary>
	/// One addend and one augend per question, indexed by m_currentTest and filled once in
	/// InitGameVariables.
	/// </summary>
	private int[] m_AddendNumbers;
	private int[] m_AugendNumbers;
	private int m_TempAddendNumber;
	private int m_TempAugendNumber;
	/// <summary>
	/// Upward nudge for the "+" text so it lines up with the number texts placed at the same goal
	/// dot height.
	/// </summary>
	private float m_TextOffset = 0.065f;

	/// <summary>
	/// Count of numbered buttons, not counting cancel. InitSelectTarget sets 5 on level 0 and 10 on
	/// levels 1 to 3. InitPritAndAllDot centres the row with whatever value is current, which is 10
	/// before the first InitSelectTarget.
	/// </summary>
	private int m_tempNum;
	/// <summary>
	/// Questions per session; sizes the number arrays and is the divisor of the progress value in
	/// Finish.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentLevel;
	private int m_currentTest;
	/// <summary>
	/// Set just before Finish runs by comparing the block total with the chosen number.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when a choice is committed and cleared only by NewTest; while it is true, MouseActions
	/// and RedoCurrentTest ignore input.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// While true, Update moves the number panel over the button at m_buttonNumber every frame.
	/// </summary>
	private bool m_IsRefurbish;
	/// <summary>
	/// Marks that leftover blocks must move to m_ErrorGoalDot and that the failure beacon goes
	/// there. It is set for a choice of 0 or a choice below the total.
	/// </summary>
	private bool m_IsError;
	
	#region 定义对象预制件
	private GameObject m_GreenGroundPrefab;
	private GameObject m_SelectBoxAdditionCubeTargetPrefab;
	private GameObject m_SelectBoxAdditionNumberPanelPrefab;
	private GameObject m_SelectBoxAdditionSelectTargetPrefab;
	private GameObject m_SelectBoxAdditionFunctionGotPrefab;
	private GameObject m_SelectBoxAdditionCancelButtonPrefab;
	private GameObject m_SelectBoxAdditionLITextMeshPrefab;
	private GameObject m_SelectBoxAdditionMachinePrefab;
	private GameObject m_SelectBoxAdditionIlluminationPrefab;
	private GameObject m_SelectBoxAdditionShelfPrefab;

	private GameObject m_SelectBoxAdditionShelf;
	private GameObject m_SelectBoxAdditionIllumination;
	private GameObject m_SelectBoxAdditionMachine;
	private GameObject m_SelectBoxAdditionMachine_Wheel;
	private GameObject m_SelectBoxAdditionMachine_Conveyor;
	private GameObject m_GreenGround;
	private GameObject m_SelectBoxAdditionCubeTarget;
	private GameObject m_SelectBoxAdditionNumberPanel;
	private GameObject m_SelectBoxAdditionSelectTarget;
	private GameObject m_SelectBoxAdditionFunctionGot;

	private GameObject m_SelectBoxAdditionNumberPanelText;
	private GameObject m_SelectBoxAdditionCancelButton;
	private GameObject m_SelectBoxAdditionAddendTextMesh;
	private GameObject m_SelectBoxAdditionAugendTextMesh;
	private GameObject m_SelectBoxAdditionOperatorTextMesh;

	/// <summary>
	/// Created only by AddTextMove, so it stays null on levels 0 and 1; ClearALLTarget checks it
	/// before destroying.
	/// </summary>
	private GameObject m_EquationGroup = null;
	private GameObject m_SelectBoxAdditionCubeTargetGroup;
	private GameObject m_SelectBoxAdditionSelectTargetGroup;
	private GameObject m_SelectBoxAdditionShelfGroup;
	#endregion

	#region 操作对象列表
	/// <summary>
	/// Cancel button at index 0 followed by the numbered buttons, so a button's list index equals
	/// its value.
	/// </summary>
	private List<GameObject> m_SelectTargetIst = new List<GameObject>();
	private List<GameObject> m_AddendTargetIst = new List<GameObject>();
	private List<GameObject> m_AugendTargetIst = new List<GameObject>();
	/// <summary>
	/// Addend blocks followed by augend blocks; its Count is the correct answer.
	/// </summary>
	private List<GameObject> m_SumTargetIst = new List<GameObject>();
	/// <summary>
	/// The first m_buttonNumber blocks of m_SumTargetIst, which are carried onto the chosen
	/// buttons; the rest go to m_ErrorSelectRightIst as leftovers.
	/// </summary>
	private List<GameObject> m_SelectRightIst = new List<GameObject>();
	private List<GameObject> m_ErrorSelectRightIst = new List<GameObject>();
	/// <summary>
	/// One shelf per block, created as the block's child and later detached into the shelf group so
	/// it stays behind when the block moves.
	/// </summary>
	private List<GameObject> m_ShelfIst = new List<GameObject>();
	/// <summary>
	/// Dots taken from each number text's "MoveDot" children, one per block in the matching target
	/// list and paired with it by index.
	/// </summary>
	private List<GameObject> m_AddendDotIst = new List<GameObject>();
	private List<GameObject> m_AugendDotIst = new List<GameObject>();
	#endregion

	#region 指定对象位置
	/// <summary>
	/// Layout anchors found as children of the function area object. They survive NewTest because
	/// ClearALLTarget does not destroy that object, and their positions are recomputed for each
	/// question.
	/// </summary>
	private GameObject m_SelectTargetGoalDot;
	private GameObject m_AddendGoalDot;
	private GameObject m_AugendGoalDot;
	private GameObject m_ErrorGoalDot;
	private GameObject m_RightGoalDot;
	private GameObject m_AddendTextGoalDot;
	private GameObject m_AugendTextGoalDot;
	#endregion

	#region 定义生成线对象列表
	/// <summary>
	/// Lines from a number text to its moving dots. Each SetLine call clears and redraws them, so
	/// the list holds only the latest set.
	/// </summary>
	private VectorLine m_line;
	private List<VectorLine> m_listLines = new List<VectorLine>();
	/// <summary>
	/// The two endpoints of the line being built, overwritten for each dot.
	/// </summary>
	private List<Vector2> m_linePos = new List<Vector2>(){Vector2.zero,Vector2.zero};
	/// <summary>
	/// Checked by Update: while set, lines from the addend or augend text to its dots are redrawn
	/// each frame so they follow the tweening dots.
	/// </summary>
	private bool m_IsAddProduceLine = false;
	private bool m_IsAugProduceLine = false;
	#endregion

	#region 背景
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;
	#endregion

	/// <summary>
	/// ArrangeTarget handles the OneRow and MoreRowFixedNum modes, and CentreArrangeTarget handles
	/// the Centre modes. A mode passed to the other method hits no case and leaves the list
	/// untouched.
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

	/// <summary>
	/// The order matters. Prefabs must be loaded before fonts are set on them and before the
	/// backdrop reads sprite sizes. The numbers must exist before BuildSectionUI reads them for
	/// m_currentTest.
	/// </summary>
	void Start()
	{
		BuildCommonUI ();

		m_currentTest = 0;

		LoadAssetBundle ();
		InitAllfont ();
		InitBackGround ();
		InitGameVariables ();
		BuildSectionUI ();
	}

	/// <summary>
	/// Nothing here runs while the base class reports p_blocked.
	/// </summary>
	void Update()
	{
		if (!p_blocked) {
			if (m_IsRefurbish) {
				RefurbishNumPanel (m_buttonNumber);
			}
			//连加连线
			if (m_IsAddProduceLine) {
				SetLine (m_SelectBoxAdditionAddendTextMesh, m_AddendDotIst, -0.3f, 0);
			}
			//连加连线
			if (m_IsAugProduceLine) {
				SetLine (m_SelectBoxAdditionAugendTextMesh, m_AugendDotIst, -0.3f, 0);
			}
		}
	}

	/// <summary>
	/// 刷新次数
	/// </summary>
	/// <param name="Int">Int.</param>
	private void RefurbishNumPanel(int Int)
	{
		// Keeps the panel's height, moves it over the button at index Int and shows Int as text;
		// Int must be below m_SelectTargetIst.Count.
		m_SelectBoxAdditionNumberPanel.transform.position = new Vector3 (m_SelectTargetIst[Int].transform.position.x, m_SelectBoxAdditionNumberPanel.transform.position.y, 0);
		m_SelectBoxAdditionNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
	}

	protected override void LoadAssetBundle()
	{
		// Each name must match an asset in p_assetBundle; a name that is not found leaves its
		// prefab field null.
		m_SelectBoxAdditionLITextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionLITextMesh");
		
		m_GreenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionCubeTargetGround");
		m_SelectBoxAdditionCubeTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionCubeTarget");
		m_SelectBoxAdditionNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionNumberPanel");
		m_SelectBoxAdditionFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionFunctionGot");
		m_SelectBoxAdditionSelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionSelectTarget");
		m_SelectBoxAdditionCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionCancelButton");
		m_SelectBoxAdditionIlluminationPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionIllumination");
		m_SelectBoxAdditionMachinePrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionMachine");
		m_SelectBoxAdditionShelfPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionShelf");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject> ("BG_0009");
	}

	//给所有字库赋值
	private void InitAllfont()
	{
		// Assigns the shared Chinese font and its material to the prefabs themselves, so instances
		// made afterwards inherit them. A TextMesh needs the font's material on its MeshRenderer
		// to draw the glyphs.
		m_SelectBoxAdditionNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_SelectBoxAdditionNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_SelectBoxAdditionLITextMeshPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_SelectBoxAdditionLITextMeshPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_SelectBoxAdditionLITextMeshPrefab.transform.Find("MoveText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_SelectBoxAdditionLITextMeshPrefab.transform.Find("MoveText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	protected override void InitGameVariables()
	{
		// The level decides the number ranges here and picks the layout and animation branches
		// everywhere else.
		m_currentLevel = GameController.Instance.currentLevel;
		m_AddendNumbers = new int[m_maxTest];
		m_AugendNumbers = new int[m_maxTest];
		
		bool IsRun_1 = false;
		bool IsRun_2 = false;
		// For each question, draws an addend that differs from the previous question's addend,
		// then draws augends until the sum fits the level's cap. Range(int, int) excludes its
		// upper bound. Level 0 gives addends 1 to 4 and augends 1 to 4 with a sum of at most 5;
		// other levels give addends 1 to 9 and augends 1 to 6 with a sum of at most 10. An augend
		// of 1 always fits, so the inner loop ends; for example, addend 9 on level 1 can only pair
		// with augend 1.
		for (int i = 0; i < m_maxTest; i++) {
			IsRun_1 = true;
			while (IsRun_1) {
				
				if (m_currentLevel == 0)
				{
					m_TempAddendNumber = UnityEngine.Random.Range (1, 5);		//e.g.2
				}
				else
				{
					m_TempAddendNumber = UnityEngine.Random.Range (1, 10);		//e.g.5
				}
				// The first question has no predecessor to compare with, so any draw is accepted.
				if (i == 0) {
					m_AddendNumbers [i] = m_TempAddendNumber;
					IsRun_1 = false;
				} else {
					if (m_AddendNumbers [i - 1] != m_TempAddendNumber) {
						m_AddendNumbers [i] = m_TempAddendNumber;
						IsRun_1 = false;
					}
				}
			}
			
			IsRun_2 = true;
			while (IsRun_2) {
				if (m_currentLevel == 0)
				{
					m_TempAugendNumber = UnityEngine.Random.Range (1, 5);		//e.g.3
					if (m_AddendNumbers [i] + m_TempAugendNumber <= 5) {
						m_AugendNumbers [i] = m_TempAugendNumber;
						IsRun_2 = false;
					}
				}
				else
				{
					m_TempAugendNumber = UnityEngine.Random.Range (1, 7);		//e.g.6
					if (m_AddendNumbers [i] + m_TempAugendNumber <= 10) {
						m_AugendNumbers [i] = m_TempAugendNumber;
						IsRun_2 = false;
					}
				}
				
			}
		}
		// Button count InitPritAndAllDot uses on the first build, before InitSelectTarget sets the
		// level's own value.
		m_tempNum = 10;
	}

	/// <summary>
	/// 修改场景背景
	/// </summary>
	/// <param name="BG">背景对象</param>
	private void ChangeBackGround(GameObject BG)
	{
		// Reuses the scene's existing "Background" object and only swaps its sprite.
		m_BackGround = GameObject.Find ("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
		
		// An optional "Top" child becomes a separate overlay at sorting order 90, drawn above the
		// game objects.
		if (BG.transform.Find ("Top") != null) {
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Puts the overlay's top edge at y = 6 in the background's local space: its centre
			// sits at 6 minus half its height.
			m_BackGroundTop.transform.localPosition = new Vector3 (0,6 - m_BackGroundTop.GetComponent<Renderer> ().bounds.extents.y, 0);
		}
		else
		{
			Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	/// <summary>
	/// 初始化背景等场景对象
	/// </summary>
	private void InitBackGround()
	{
		ChangeBackGround (m_BackGroundPrefab);
		
		// Top edge of the visible area; the status bar and the light hang from it by subtracting
		// half their heights.
		float topYcoordinate = 6f;
		
		p_statusBar.transform.position = new Vector3 (0,topYcoordinate - p_statusBar.GetComponent<Renderer> ().bounds.extents.y, 0);
		
		//光照，必须实例化对象
		m_SelectBoxAdditionIllumination = Instantiate (m_SelectBoxAdditionIlluminationPrefab);
		m_SelectBoxAdditionIllumination.name = "Illumination";
		m_SelectBoxAdditionIllumination.transform.localScale = new Vector3 (1, 1, 1);
		m_SelectBoxAdditionIllumination.transform.position = new Vector3 (0, topYcoordinate - m_SelectBoxAdditionIllumination.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
		
		//功能区对象，请对该对象中的子对象进行调动，而不是单独调用
		m_SelectBoxAdditionFunctionGot = Instantiate (m_SelectBoxAdditionFunctionGotPrefab);
		m_SelectBoxAdditionFunctionGot.name = "FunctionGot";
		m_SelectBoxAdditionFunctionGot.transform.position = Vector3.zero;

		//初始化积木块的大小
		m_targetBorderX = 1.2f;
		// Height of a button sprite, used as the vertical slot size.
		m_targetBorderY = m_SelectBoxAdditionSelectTargetPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.y;
	}
	
	
	/// <summary>
	/// 初始化标记，奖杯，Dot指向
	/// </summary>
	private void InitPritAndAllDot()
	{
		//初始化点
		if (m_currentTest == 0) {
			// Looked up only for the first question. The function area object persists, so later
			// builds reuse these references.
			m_ErrorGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("ErrorGoalDot").gameObject;
			m_SelectTargetGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
			m_AddendGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AddendGoalDot").gameObject;
			m_AugendGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AugendGoalDot").gameObject;
			m_RightGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("RightGoalDot").gameObject;
			m_AddendTextGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AddendTextGoalDot").gameObject;
			m_AugendTextGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AugendTextGoalDot").gameObject;
		}

		// Centres the button row on x = 0. A row of m_tempNum + 1 buttons 1.2 apart starts at -1.2
		// × (m_tempNum + 1) / 2, e.g. -6.6 for 10 buttons and -3.6 for 5. It sits half a slot
		// above the conveyor.
		m_SelectTargetGoalDot.transform.position = new Vector3(-m_targetBorderX*(m_tempNum+1)/2, m_SelectBoxAdditionMachine_Conveyor.transform.position.y + m_targetBorderY / 2, 0);
		// One slot right of the cancel button, where button 1 lies. Kept blocks line up from here,
		// so block i sits above button i + 1.
		m_RightGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, m_SelectTargetGoalDot.transform.position.y, m_SelectTargetGoalDot.transform.position.z);

		// Levels 0 and 1 place the texts high with the blocks to the left and right; levels 2 and
		// 3 place the texts near the middle and line the addend blocks up with the buttons.
		if (m_currentLevel == 0 || m_currentLevel == 1) {
			m_AddendTextGoalDot.transform.position = new Vector3 (-3.5f, 3, 0);
			m_AugendTextGoalDot.transform.position = new Vector3 (3.5f, 3, 0);

			// Large addends start further left (x = -7 instead of -5) so their extra columns fit.
			if (m_AddendNumbers [m_currentTest] < 7) {
				m_AddendGoalDot.transform.position = new Vector3 (-5, 3, 0);
			} else {
				m_AddendGoalDot.transform.position = new Vector3 (-7, 3, 0);
			}

			m_AugendGoalDot.transform.position = new Vector3 (m_AugendTextGoalDot.transform.position.x, 0.5f, 0);
		} else if (m_currentLevel == 2 || m_currentLevel == 3) {
			m_AddendTextGoalDot.transform.position = new Vector3 (-1.5f, 1, 0);
			m_AugendTextGoalDot.transform.position = new Vector3 (1.5f, 1, 0);
			
			if (m_AddendNumbers [m_currentTest] < 5) {
				// The addend row starts above button 1, so addend block j sits above button j + 1.
				m_AddendGoalDot.transform.position = new Vector3 (m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, -1.5f, 0);
			} else {
				m_AddendGoalDot.transform.position = new Vector3 (m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, -1.5f, 0);
			}
			
			if (m_AugendNumbers [m_currentTest] < 5) {
				m_AugendGoalDot.transform.position = new Vector3 (m_AugendTextGoalDot.transform.position.x, -0.5f, 0);
			} else {
				m_AugendGoalDot.transform.position = new Vector3 (m_AugendTextGoalDot.transform.position.x, -0.5f, 0);
			}

		}
	}
	
	/// <summary>
	/// 根据不同关卡生成UI
	/// </summary>
	protected override void BuildSectionUI() {
		// The machine is created first because the player's height and the button row are measured
		// from its conveyor.
		InitMachine ();

		//创建玩家小人(因为场景中没有老师，因此玩家小人显示为孩子)
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		// The player stays hidden until Finish shows it.
		p_player.gameObject.SetActive(false);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 20;
		// Stands the player on the conveyor, with its centre half its height above the conveyor's
		// y, minus 0.1.
		p_player.transform.position = new Vector3(-7.5f, m_SelectBoxAdditionMachine_Conveyor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y-0.1f, 0);

		// The dots need the conveyor's position, and the groups must exist before InitTarget and
		// InitSelectTarget parent objects to them.
		InitPritAndAllDot ();
		InitGroup ();
		if (m_currentLevel == 0 || m_currentLevel == 1) {
			//加数1~5
			InitTarget(m_SelectBoxAdditionCubeTargetPrefab,m_AddendNumbers[m_currentTest],m_AddendGoalDot,m_AddendTargetIst);
			// A single block gets a fixed height, so ArrangeTarget handles only two or more.
			if(m_AddendTargetIst.Count == 1)
			{
				m_AddendTargetIst[0].transform.position = new Vector3(m_AddendTargetIst[0].transform.position.x,1.5f,0);
			}else{
				// Columns of two blocks, each block 3 units below the one before and the columns
				// 1.5 apart; for example, 5 blocks give columns of 2, 2 and 1.
				ArrangeTarget (m_AddendTargetIst, 1.5f, -3f,ArrangeType.MoreRowFixedNumVertical,m_AddendNumbers[m_currentTest],2);
			}

			//加数3~8
			InitTarget(m_SelectBoxAdditionCubeTargetPrefab,m_AugendNumbers[m_currentTest],m_AugendGoalDot,m_AugendTargetIst);
			// Augend blocks spread around their goal dot and stay hidden until the dots reach them
			// in AugSetLineDotMove.
			CentreArrangeTarget (m_AugendTargetIst, m_targetBorderX, false,ArrangeType.CentreArrangeHorizontal);
			for (int i = 0; i < m_AugendTargetIst.Count; i++) {
				m_AugendTargetIst[i].SetActive(false);
			}

			//文本框相关
			InitTargetText (ref m_SelectBoxAdditionOperatorTextMesh, new Vector3 (m_AugendTextGoalDot.transform.position.x - 0.5f, m_AugendTextGoalDot.transform.position.y + m_TextOffset, 0f), "+");
			// On these levels no addend text is made; only "+" and the augend number appear, with
			// one move dot per augend block.
			InitTargetText (ref m_SelectBoxAdditionAugendTextMesh, m_AugendTextGoalDot.transform.position, m_AugendNumbers [m_currentTest], ref m_AugendDotIst);

			InitSelectTarget ();
			InitPanel ();
			// The panel appears only while a button is hovered or chosen.
			m_SelectBoxAdditionNumberPanel.SetActive (false);
		}
		else if (m_currentLevel == 2 || m_currentLevel == 3) {
			//加数1~5
			InitTarget(m_SelectBoxAdditionCubeTargetPrefab,m_AddendNumbers[m_currentTest],m_AddendGoalDot,m_AddendTargetIst);
			// Addend blocks form a single row 1.2 apart, starting at the addend goal dot.
			ArrangeTarget (m_AddendTargetIst,m_targetBorderX,m_targetBorderY,ArrangeType.OneRowRandomNumHorizontal);
			
			//加数2~5
			InitTarget(m_SelectBoxAdditionCubeTargetPrefab,m_AugendNumbers[m_currentTest],m_AugendGoalDot,m_AugendTargetIst);
			CentreArrangeTarget (m_AugendTargetIst, m_targetBorderX, false,ArrangeType.CentreArrangeHorizontal);
			// Both groups start hidden and are revealed by the text animation chain that begins in
			// AddTextMove.
			for (int i = 0; i < m_AddendTargetIst.Count; i++) {
				m_AddendTargetIst[i].SetActive(false);
			}
			for (int i = 0; i < m_AugendTargetIst.Count; i++) {
				m_AugendTargetIst[i].SetActive(false);
			}

			//文本框相关
			InitTargetText(ref m_SelectBoxAdditionAddendTextMesh,m_AddendTextGoalDot.transform.position,m_AddendNumbers[m_currentTest],ref m_AddendDotIst);
			InitTargetText(ref m_SelectBoxAdditionOperatorTextMesh, new Vector3 (0, m_AugendTextGoalDot.transform.position.y + m_TextOffset, 0f), "+");
			InitTargetText(ref m_SelectBoxAdditionAugendTextMesh,m_AugendTextGoalDot.transform.position,m_AugendNumbers[m_currentTest],ref m_AugendDotIst);

			InitSelectTarget ();
			InitPanel ();
			m_SelectBoxAdditionNumberPanel.SetActive (false);
		}
	}

	/// <summary>
	/// Creates empty parents at the origin, so a child's local position equals its world position.
	/// CentreArrangeTarget and InitSelectTarget rely on this.
	/// </summary>
	private void InitGroup()
	{
		//积木块组
		m_SelectBoxAdditionCubeTargetGroup = new GameObject ("CubeTargetGroup");
		m_SelectBoxAdditionCubeTargetGroup.transform.position = Vector3.zero;
		//操作组
		m_SelectBoxAdditionSelectTargetGroup = new GameObject ("PritGroup");
		m_SelectBoxAdditionSelectTargetGroup.transform.position = Vector3.zero;
		//栅栏组
		m_SelectBoxAdditionShelfGroup = new GameObject ("ShelfGroup");
		m_SelectBoxAdditionShelfGroup.transform.position = Vector3.zero;
	}

	//初始化机器
	private void InitMachine()
	{
		// Created for each question and destroyed by ClearALLTarget, so each build starts with a
		// fresh conveyor at its start position after MoveMachine slid the old one away.
		m_SelectBoxAdditionMachine = Instantiate (m_SelectBoxAdditionMachinePrefab);
		m_SelectBoxAdditionMachine.name = "Machine";
		m_SelectBoxAdditionMachine_Wheel = m_SelectBoxAdditionMachine.transform.Find("Wheel").gameObject;
		m_SelectBoxAdditionMachine_Conveyor = m_SelectBoxAdditionMachine.transform.Find("Conveyor").gameObject;
		// Lifts the machine so the bottom of its wheel sits at y = -6.
		m_SelectBoxAdditionMachine.transform.position = new Vector3 (0, -6f + m_SelectBoxAdditionMachine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

	}

	//产生积木块,位置固定
	/// <param name="Ist">操作列表</param>
	/// <param name="ProduceTarget">产生物</param>
	/// <param name="ProduceNum">生成个数</param>
	/// <param name="ProducePosition">产生地址</param>
	private void InitTarget(GameObject ProduceTarget,int ProduceNum,GameObject ProducePosition,List<GameObject> Ist)
	{
		//产生目标
		for (int i = 0; i < ProduceNum; i++) {
			// Every block starts on the same point, and the arrange methods spread them out from
			// there; a ProduceNum of 0 adds nothing.
			m_SelectBoxAdditionCubeTarget = Instantiate (ProduceTarget);
			m_SelectBoxAdditionCubeTarget.name = "CubeTarget";
			m_SelectBoxAdditionCubeTarget.transform.parent = m_SelectBoxAdditionCubeTargetGroup.transform;
			m_SelectBoxAdditionCubeTarget.transform.position = ProducePosition.transform.position;
			Ist.Add(m_SelectBoxAdditionCubeTarget);

			//生成栅栏
			m_SelectBoxAdditionShelf = Instantiate (m_SelectBoxAdditionShelfPrefab);
			// The shelf is a child so it moves with its block during layout, until ClickAndStartAI
			// detaches it.
			m_SelectBoxAdditionShelf.transform.parent = m_SelectBoxAdditionCubeTarget.transform;
			m_SelectBoxAdditionShelf.transform.localPosition = new Vector3 (0, -0.5f, 0);
			m_ShelfIst.Add (m_SelectBoxAdditionShelf);
		}

		// Appends this batch to m_SumTargetIst. The addend batch is made before the augend batch,
		// so the sum list keeps that order.
		SumTargetList (m_SumTargetIst, Ist);
	}

	private void InitSelectTarget()
	{
		//初始化取消，以及数字1~5
		m_SelectBoxAdditionCancelButton = Instantiate (m_SelectBoxAdditionCancelButtonPrefab);
		// PritGroup sits at the origin, so this local position puts the cancel button on the goal
		// dot.
		m_SelectBoxAdditionCancelButton.transform.parent = m_SelectBoxAdditionSelectTargetGroup.transform;
		m_SelectBoxAdditionCancelButton.transform.localPosition = m_SelectTargetGoalDot.transform.position;
		// Button names carry their values, which MouseActions parses back with int.Parse.
		m_SelectBoxAdditionCancelButton.name = 0.ToString ();
		m_SelectBoxAdditionCancelButton.AddComponent<OnMouseAction>();
		m_SelectTargetIst.Add (m_SelectBoxAdditionCancelButton);

		if (m_currentLevel == 0) {
			m_tempNum = 5;
		} else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3) {
			m_tempNum = 10;
		}
		// The buttons all start on the goal dot and ArrangeTarget spreads them into a row, so
		// button i lies 1.2 × i right of the cancel button.
		for (int i = 0; i < m_tempNum; i++) {
			m_SelectBoxAdditionSelectTarget = Instantiate (m_SelectBoxAdditionSelectTargetPrefab);
			m_SelectBoxAdditionSelectTarget.transform.parent = m_SelectBoxAdditionSelectTargetGroup.transform;
			m_SelectBoxAdditionSelectTarget.transform.localPosition = m_SelectTargetGoalDot.transform.position;
			m_SelectBoxAdditionSelectTarget.name = (i+1).ToString();
			m_SelectBoxAdditionSelectTarget.AddComponent<OnMouseAction>();
			m_SelectTargetIst.Add (m_SelectBoxAdditionSelectTarget);
		}
		ArrangeTarget(m_SelectTargetIst,m_targetBorderX,m_targetBorderY,ArrangeType.OneRowRandomNumHorizontal);
	}

	private void InitPanel()
	{
		m_SelectBoxAdditionNumberPanel = Instantiate (m_SelectBoxAdditionNumberPanelPrefab);
		m_SelectBoxAdditionNumberPanel.name = "NumberPanel";
		// The panel starts over the cancel button, 0.2 above the top of the buttons.
		m_SelectBoxAdditionNumberPanel.transform.position = new Vector3 (m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y+m_targetBorderY/2+0.2f, 0);
		m_SelectBoxAdditionNumberPanelText = m_SelectBoxAdditionNumberPanel.transform.Find ("Text").gameObject;
		m_SelectBoxAdditionNumberPanelText.GetComponent<TextMesh> ().text = 0.ToString ();
	}

	//初始化文本框
	private void InitTargetText(ref GameObject TextTarget,Vector3 TextPos,string TextNum)
	{
		// Instantiates the shared text prefab and writes the same text into its static "Text"
		// child and its animated "MoveText" child.
		TextTarget = Instantiate (m_SelectBoxAdditionLITextMeshPrefab);
		TextTarget.name = "TextTarget";
		TextTarget.transform.position = TextPos;
		TextTarget.transform.Find ("Text").GetComponent<TextMesh> ().text = TextNum.ToString ();
		TextTarget.transform.Find ("MoveText").GetComponent<TextMesh> ().text = TextNum.ToString();
	}
	/// <summary>
	/// Works like the string overload for a number, and also collects the prefab's children
	/// "MoveDot/0" to "MoveDot/(TextNum - 1)" into the ref list. The prefab needs that many dots.
	/// The list is only appended to, so it must be empty beforehand; ClearALLTarget empties it.
	/// </summary>
	private void InitTargetText(ref GameObject TextTarget,Vector3 TextPos,int TextNum,ref List<GameObject> TextMoveDotIst)
	{
		TextTarget = Instantiate (m_SelectBoxAdditionLITextMeshPrefab);
		TextTarget.name = "TextTarget";
		TextTarget.transform.position = TextPos;
		TextTarget.transform.Find ("Text").GetComponent<TextMesh> ().text = TextNum.ToString();
		TextTarget.transform.Find ("MoveText").GetComponent<TextMesh> ().text = TextNum.ToString();
		for (int i = 0; i < TextNum; i++) {
			TextMoveDotIst.Add (TextTarget.transform.Find ("MoveDot/" + i).gameObject);
		}
	}

	//加数主列表
	private void SumTargetList(List<GameObject> MainIst,List<GameObject> TargetIst)
	{
		// Appends every item of TargetIst to MainIst without clearing, so MainIst grows across
		// calls until ClearALLTarget empties it.
		for (int i = 0; i < TargetIst.Count; i++) {
			MainIst.Add (TargetIst [i]);
		}
	}

	//按要求排列
	private void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType,int Sum,int Num)
	{
		// A list with no items is reported and left unchanged.
		if (Ist.Count > 0) {
			switch (arrangeType) {
			//从一行中超过三个开始，都换行，且按固定列换行
			case ArrangeType.MoreRowFixedNumVertical:
				int n = 0;
				// The number of columns is Count / Num rounded up; for example, 5 blocks with Num
				// 2 give 3.
				while (n < (Ist.Count%Num != 0?Ist.Count /Num+1:Ist.Count /Num)) {
					// Each new column starts at the first block of the previous column, shifted by
					// ObjdistanceX.
					if (n*Num != 0)
					{
						Ist [n*Num].transform.position = Ist [n*Num - Num].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
					}
					// Chains each later block ObjdistanceY below or above the one before. Later
					// passes overwrite blocks past the current column, so each column ends with
					// Num blocks. Example with 5 blocks, Num 2 and ObjdistanceY -3: pass 0 stacks
					// all five downward, pass 1 moves block 2 right of block 0 and restacks blocks
					// 3 and 4 from it, and pass 2 moves block 4 right of block 2.
					for (int i = 1+n*Num; i < Ist.Count; i++) {
						Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
					}
					n++;
				}
				break;
			case ArrangeType.MoreRowFixedNumHorizontal:
				int m = 0;
				// The same scheme as the vertical case with the axes swapped: rows of Num blocks,
				// each new row ObjdistanceY from the previous row's first block.
				while (m < (Ist.Count%Num != 0?Ist.Count /Num+1:Ist.Count /Num)) {
					if (m*Num != 0)
					{
						Ist [m*Num].transform.position = Ist [m*Num - Num].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
					}
					for (int i = 1+m*Num; i < Ist.Count; i++) {
						Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
					}
					m++;
				}
				break;

			}
		} else {
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	/// <summary>
	/// ArrangeTarget
	/// </summary>
	private void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType)
	{
		if (Ist.Count > 0) {
			switch (arrangeType) {
			// Chains each item ObjdistanceX right of the one before, starting from wherever item 0
			// already is.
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
		} else {
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	//排列目标中心对齐
	/// <param name="Ist">操作列表</param>
	/// <param name="Objdistance">对象中心位置间隔距离</param>
	/// <param name="IsTween">是否动画移动</param>
	private void CentreArrangeTarget(List<GameObject> Ist,float Objdistance,bool IsTween,ArrangeType arrangeType)
	{
		// The items are expected to start on one point, and the method spreads them symmetrically
		// around it.
		if (Ist.Count > 0) {
			switch (arrangeType) {
			case ArrangeType.CentreArrangeHorizontal:
				// A single item stays where it is.
				if (Ist.Count == 1) {
				} else {
					// With an even count, items left of centre move left by 0.5, 1.5, 2.5… slots
					// and items right of centre move right by the same steps. For example, 4
					// blocks at x = 1.5 with slot 1.2 end at -0.3, 0.9, 2.1 and 3.3.
					if (Ist.Count % 2 == 0) {
						//1.
						float f = Objdistance / 2;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
							if (i == Ist.Count / 2 - 1) {
								//固定终点位置0.5
								if (IsTween) {
									iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("x", Ist [Ist.Count / 2 - 1].transform.position.x - f, "time", 1f, "easeType", iTween.EaseType.linear));
								} else {
									// Writes localPosition from world coordinates; the two agree
									// because the block group sits at the origin.
									Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x - f, Ist [Ist.Count / 2 - 1].transform.position.y, Ist [Ist.Count / 2 - 1].transform.position.z);
								}

								f = f + Objdistance;
							} else {
								//求出一次和前一次的差值，每次累加1.5，然后整个移动
								if (IsTween) {
									iTween.MoveTo (Ist [i], iTween.Hash ("x", Ist [i].transform.position.x - f, "easeType", iTween.EaseType.linear, "time", 1f));
								} else {
									Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - f, Ist [i].transform.position.y, Ist [i].transform.position.z);
								}
								f = f + Objdistance;
							}
						}
		
						//2.
						float m = Objdistance / 2;
						for (int j = Ist.Count / 2; j < Ist.Count; j++) {
							if (j == Ist.Count / 2) {
								//固定终点0.75
								if (IsTween) {
									iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("x", Ist [Ist.Count / 2].transform.position.x + m, "easeType", iTween.EaseType.linear, "time", 1f));
								} else {
									Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x + m, Ist [Ist.Count / 2].transform.position.y, Ist [Ist.Count / 2].transform.position.z);
								}

								m = m + Objdistance;
							} else {
								//第N个对象到指定对象所走的距离都是一样的
								if (IsTween) {
									iTween.MoveTo (Ist [j], iTween.Hash ("x", Ist [j].transform.position.x + m, "easeType", iTween.EaseType.linear, "time", 1f));
								} else {
									Ist [j].transform.localPosition = new Vector3 (Ist [j].transform.position.x + m, Ist [j].transform.position.y, Ist [j].transform.position.z);
								}
								m = m + Objdistance;
							}
						}
					} else {
						//1.
						float f = Objdistance;
						// With an odd count, the middle item (index Count / 2) stays and the items
						// on either side move 1, 2, 3… slots away. For example, 3 blocks at x =
						// 3.5 with slot 1.2 end at 2.3, 3.5 and 4.7.
						for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("x", this.transform.position.x - f, "easeType", iTween.EaseType.linear, "time", 1f));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - f, Ist [i].transform.position.y, Ist [i].transform.position.z);
							}
							f = f + Objdistance;
						}
		
						//2.
						float m = Objdistance;
						for (int j = Ist.Count / 2 + 1; j < Ist.Count; j++) {
							if (IsTween) {
								iTween.MoveTo (Ist [j], iTween.Hash ("x", this.transform.position.x + m, "easeType", iTween.EaseType.linear, "time", 1f));
							} else {
								Ist [j].transform.localPosition = new Vector3 (Ist [j].transform.position.x + m, Ist [j].transform.position.y, Ist [j].transform.position.z);
							}
							m = m + Objdistance;
						}
					}
				}
				break;
			// The same layout as the horizontal case, applied along y.
			case ArrangeType.CentreArrangeVertical:
				if (Ist.Count == 1) {
				} else {
					if (Ist.Count % 2 == 0) {
						//1.
						float f = Objdistance / 2;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
							if (i == Ist.Count / 2 - 1) {
								//固定终点位置0.5
								if (IsTween) {
									iTween.MoveTo (Ist [Ist.Count / 2 - 1], iTween.Hash ("y", Ist [Ist.Count / 2 - 1].transform.position.y - f, "time", 1f, "easeType", iTween.EaseType.linear));
								} else {
									Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x, Ist [Ist.Count / 2 - 1].transform.position.y - f, Ist [Ist.Count / 2 - 1].transform.position.z);
								}
							
								f = f + Objdistance;
							} else {
								//求出一次和前一次的差值，每次累加1.5，然后整个移动
								if (IsTween) {
									iTween.MoveTo (Ist [i], iTween.Hash ("y", Ist [i].transform.position.y - f, "easeType", iTween.EaseType.linear, "time", 1f));
								} else {
									Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - f, Ist [i].transform.position.z);
								}
								f = f + Objdistance;
							}
						}
					
						//2.
						float m = Objdistance / 2;
						for (int j = Ist.Count / 2; j < Ist.Count; j++) {
							if (j == Ist.Count / 2) {
								//固定终点0.75
								if (IsTween) {
									iTween.MoveTo (Ist [Ist.Count / 2], iTween.Hash ("y", Ist [Ist.Count / 2].transform.position.y + m, "easeType", iTween.EaseType.linear, "time", 1f));
								} else {
									Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x, Ist [Ist.Count / 2].transform.position.y + m, Ist [Ist.Count / 2].transform.position.z);
								}
								
								m = m + Objdistance;
							} else {
								//第N个对象到指定对象所走的距离都是一样的
								if (IsTween) {
									iTween.MoveTo (Ist [j], iTween.Hash ("y", Ist [j].transform.position.y + m, "easeType", iTween.EaseType.linear, "time", 1f));
								} else {
									Ist [j].transform.localPosition = new Vector3 (Ist [j].transform.position.x, Ist [j].transform.position.y + m, Ist [j].transform.position.z);
								}
								m = m + Objdistance;
							}
						}
					} else {
						//1.
						float f = Objdistance;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
							if (IsTween) {
								iTween.MoveTo (Ist [i], iTween.Hash ("y", this.transform.position.y - f, "easeType", iTween.EaseType.linear, "time", 1f));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - f, Ist [i].transform.position.z);
							}
							f = f + Objdistance;
						}
					
						//2.
						float m = Objdistance;
						for (int j = Ist.Count / 2 + 1; j < Ist.Count; j++) {
							if (IsTween) {
								iTween.MoveTo (Ist [j], iTween.Hash ("y", this.transform.position.y + m, "easeType", iTween.EaseType.linear, "time", 1f));
							} else {
								Ist [j].transform.localPosition = new Vector3 (Ist [j].transform.position.x, Ist [j].transform.position.y + m, Ist [j].transform.position.z);
							}
							m = m + Objdistance;
						}
					}
				}
				break;
			}
		} else {
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	
	//连加
	private void SetLine(GameObject obj, List<GameObject> objList, float excursionObj, float excursionList)
	{

		// Lines are rebuilt from scratch on each call, and Update calls this every frame while a
		// flag is set, so the previous lines are destroyed first.
		ClearLine ();
		for (int i = 0; i < objList.Count; i++) {
			// The start point is shifted vertically by excursionObj (0.3 below the text origin for
			// -0.3), and the end point sits on the dot, shifted by excursionList.
			m_linePos[0] = new Vector2 (obj.transform.position.x, obj.transform.position.y + excursionObj);
			m_linePos[1] = new Vector2 (objList[i].transform.position.x, objList[i].transform.position.y + excursionList);

			// A discrete line of width 0.05 with the default material, drawn through this object's
			// transform.
			m_line = new VectorLine ("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
			m_line.drawTransform = this.transform;
			m_line.color = new Color32 (60, 120, 210, 255);
			m_line.Draw ();
			m_listLines.Add(m_line);
		}
		
		// When a "VectorCanvas" object exists, it is switched to world space on the Default layer
		// at order 10, so the lines sort with the scene's sprites.
		if (GameObject.Find ("VectorCanvas")) {
			GameObject temp1 = GameObject.Find ("VectorCanvas");
			temp1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			temp1.GetComponent<Canvas>().sortingLayerName = "Default";
			temp1.GetComponent<Canvas>().sortingOrder = 10;
		}
	}
	//连加
	private void SetLine(List<GameObject> targetList,List<GameObject> objList, float excursionObj, float excursionList)
	{
		
		ClearLine ();
		// Pairs targetList[i] with objList[i], so targetList needs at least objList.Count items.
		for (int i = 0; i < objList.Count; i++) {
			m_linePos[0] = new Vector2 (targetList[i].transform.position.x, targetList[i].transform.position.y + excursionObj);
			m_linePos[1] = new Vector2 (objList[i].transform.position.x, objList[i].transform.position.y + excursionList);
			
			m_line = new VectorLine ("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
			m_line.drawTransform = this.transform;
			m_line.color = new Color32 (60, 120, 210, 255);
			m_line.Draw ();
			m_listLines.Add(m_line);
		}
		
		if (GameObject.Find ("VectorCanvas")) {
			GameObject temp1 = GameObject.Find ("VectorCanvas");
			temp1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			temp1.GetComponent<Canvas>().sortingLayerName = "Default";
			temp1.GetComponent<Canvas>().sortingOrder = 10;
		}
	}

	//清除生成的线
	private void ClearLine()
	{
		// Destroys the tracked lines and empties the list, so the next SetLine starts from none.
		for (int i = 0; i < m_listLines.Count; i++) {
			VectorLine.Destroy(m_listLines);
		}
		m_listLines.Clear ();
	}

	/// <summary>
	/// Restarts the current question with the same numbers; does nothing while the answer animates.
	/// </summary>
	private void RedoCurrentTest()
	{
		if(m_duringAnimation)
		{
			return;
		}
		
		// Hides the confirm button, since the rebuilt question has no pending choice.
		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;

		// NewTest rebuilds for the unchanged m_currentTest.
		NewTest();
	}

	//ipad版点击操作
	/// <summary>
	/// iPadMouses the actions.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	private void iOSMouseActions(GameObject sender,string eventString)
	{
		// On tablets, a tap ("enter") only previews a choice and shows the confirm button. A
		// "down" on the confirm button commits the m_buttonNumber stored at the tap.
		switch (eventString) 
		{
		case "enter":
			// Only number buttons, which are children of "PritGroup", react.
			if(m_buttonName.transform.parent.name == "PritGroup")
			{
				m_IsRefurbish = false;
				m_SelectBoxAdditionNumberPanel.SetActive(false);
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
				m_buttonName.transform.Find ("Idle").gameObject.SetActive (true);
				// Clears every button's highlight first, so a new tap replaces the previous
				// preview instead of adding to it.
				for (int i = 0; i < m_SelectTargetIst.Count; i++) {
					m_SelectTargetIst[i].transform.Find ("Enter").gameObject.SetActive (false);
					m_SelectTargetIst[i].transform.Find ("Idle").gameObject.SetActive (true);
				}
				m_buttonNumber = int.Parse(m_buttonName.name);
				m_IsRefurbish = true;
				m_SelectBoxAdditionNumberPanel.SetActive(true);
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
				m_buttonName.transform.Find ("Idle").gameObject.SetActive (false);
				// Lights buttons 1 to the chosen number like a bar; for the cancel button (0) none
				// are lit.
				for (int j = 1; j <= m_buttonNumber; j++) {
					m_SelectTargetIst[j].transform.Find ("Enter").gameObject.SetActive (true);
					m_SelectTargetIst[j].transform.Find ("Idle").gameObject.SetActive (false);
				}
				ChangeiOSConfirmButton(true);
			}
			break;
		case "down":
			// A "down" from any other sender does nothing here.
			if (sender == p_iOSConfirmButton) 
			{
				m_IsRefurbish = true;
				m_SelectBoxAdditionNumberPanel.SetActive(true);
				// Fades the panel out over 0.5 s as the choice is committed.
				iTween.ColorTo (m_SelectBoxAdditionNumberPanel, iTween.Hash ("a", 0, "time", 0.5f));
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
				m_buttonName.transform.Find ("Idle").gameObject.SetActive (false);
				for (int i = 1; i <= m_buttonNumber; i++) {
					m_SelectTargetIst[i].transform.Find ("Enter").gameObject.SetActive (true);
					m_SelectTargetIst[i].transform.Find ("Idle").gameObject.SetActive (false);
				}
				// Splits the blocks and locks input before the animation starts.
				HideUnnecessaryTarget ();
				ClickEventInvoke ();
				ChangeiOSConfirmButton (false);
			}
			break;
		}
	}

	/// <summary>
	/// 点击之后的操作
	/// </summary>
	/// <param name="sender">点击对象</param>
	/// <param name="eventString">操作行为</param>
	protected override void MouseActions(GameObject sender,string eventString)
	{
		// All input, redo included, is ignored while the answer animates.
		if (m_duringAnimation) {
			return;
		}
		
		// The base handling runs first and may set p_blocked, which is checked after it.
		base.MouseActions(sender, eventString);
		
		if (p_blocked) {
			return ;
		}

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		// Children of the status bar stop here, so they never become m_buttonName.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		// The confirm button is not stored, so m_buttonName keeps the tapped number button that
		// the confirm acts on.
		if (sender != p_iOSConfirmButton) {
			m_buttonName = sender;
		}

		// Tablets use the tap-then-confirm flow; other devices use the hover-and-click handling
		// below.
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender,eventString);
		}
		else
		{
		switch (eventString) 
		{
		// Hovering previews the number: Update moves the panel over the button, and buttons 1 to n
		// light up.
		case "enter":
			if(m_buttonName.transform.parent.name == "PritGroup")
			{
				m_buttonNumber = int.Parse(m_buttonName.name);
				m_IsRefurbish = true;
				m_SelectBoxAdditionNumberPanel.SetActive(true);
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
				m_buttonName.transform.Find ("Idle").gameObject.SetActive (false);
				for (int i = 1; i <= m_buttonNumber; i++) {
					m_SelectTargetIst[i].transform.Find ("Enter").gameObject.SetActive (true);
					m_SelectTargetIst[i].transform.Find ("Idle").gameObject.SetActive (false);
				}
			}
			break;
		// Leaving a button resets the panel to 0 over the cancel button, hides it and clears all
		// highlights.
		case "exit":
			if(m_buttonName.transform.parent.name == "PritGroup")
			{
				RefurbishNumPanel(0);
				m_IsRefurbish = false;
				m_SelectBoxAdditionNumberPanel.SetActive(false);
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
				m_buttonName.transform.Find ("Idle").gameObject.SetActive (true);
				for (int i = 0; i < m_SelectTargetIst.Count; i++) {
					m_SelectTargetIst[i].transform.Find ("Enter").gameObject.SetActive (false);
					m_SelectTargetIst[i].transform.Find ("Idle").gameObject.SetActive (true);
				}
			}
			break;
		// A click commits the hovered number at once.
		case "down":
			if(m_buttonName.transform.parent.name == "PritGroup")
			{
				m_buttonNumber = int.Parse(m_buttonName.name);
				m_IsRefurbish = true;
				m_SelectBoxAdditionNumberPanel.SetActive(true);
				iTween.ColorTo (m_SelectBoxAdditionNumberPanel, iTween.Hash ("a", 0, "time", 0.5f));
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
				m_buttonName.transform.Find ("Idle").gameObject.SetActive (false);
				for (int i = 1; i <= int.Parse(m_buttonName.name); i++) {
					m_SelectTargetIst[i].transform.Find ("Enter").gameObject.SetActive (true);
					m_SelectTargetIst[i].transform.Find ("Idle").gameObject.SetActive (false);
				}
				HideUnnecessaryTarget ();

		//数字键盘输出之后的动作——操作计算结果
				ClickEventInvoke ();
			}
			break;
			}
		}
	}

	/// <summary>
	/// 点击之后的动作
	/// 1.1-5加1-5的连加（无移动，即选择数字之后的那一步点击操作不存在），连线下落连加
	/// 2.1-5加1-10的连加（无移动，即选择数字之后的那一步点击操作不存在），连线下落连加
	/// 3.1-3加1-7下落连加3-8的连加，加号移动，合并
	/// 4.1-5加1-5下落连加2-8的连加，加号移动，合并
	/// </summary>
	private void ClickEventInvoke()
	{
		if (m_currentLevel == 0 || m_currentLevel == 1) {

			AugSetLineDotMove ();		//连线下落连加
			
		} else if (m_currentLevel == 2 || m_currentLevel == 3) {
			
			AddTextMove();
		}
	}

	//选择数字，隐藏不参与计算的积木块
	private void HideUnnecessaryTarget()
	{
		// Locks input until NewTest clears the flag.
		m_duringAnimation = true;

		// Hides the cancel button and every button past the chosen one, leaving buttons 1 to
		// m_buttonNumber for the kept blocks to sit over.
		m_SelectTargetIst [0].gameObject.SetActive (false);
		for (int i = m_buttonNumber + 1; i < m_SelectTargetIst.Count; i++) {
			m_SelectTargetIst [i].SetActive (false);
		}
		// When the chosen number is below the total, the first m_buttonNumber blocks are kept and
		// the rest become leftovers; otherwise all blocks are kept.
		if (m_buttonNumber < m_SumTargetIst.Count) {
			for (int i = 0; i < m_buttonNumber; i++) {
				m_SelectRightIst.Add (m_SumTargetIst [i]);
			}
			for (int i = m_buttonNumber; i < m_SumTargetIst.Count; i++) {
				m_ErrorSelectRightIst.Add (m_SumTargetIst [i]);
			}
			// Leftovers line up one slot after the last kept block. For total 7 and choice 5, the
			// error dot x is the row start + 6 × 1.2, over button 6, half a button-height lower.
			// For a choice of 0, it is over button 1.
			m_ErrorGoalDot.transform.position = new Vector3 (m_SelectTargetGoalDot.transform.position.x+(m_SelectRightIst.Count+1)*m_targetBorderX, m_SelectTargetGoalDot.transform.position.y-m_targetBorderY/2, 0);
		} else {
			// m_IsError stays false on this path, so the error dot is not used for leftovers here.
			for (int i = 0; i < m_SumTargetIst.Count; i++) {
				m_SelectRightIst.Add (m_SumTargetIst [i]);
			}
			m_ErrorGoalDot.transform.position = new Vector3 (m_SelectTargetGoalDot.transform.position.x+(m_SumTargetIst.Count+1)*m_targetBorderX, m_SelectTargetGoalDot.transform.position.y-m_targetBorderY/2, 0);
		}
	}

	//横着移动对象
	/// <param name="Ist">操作对象列表</param>
	/// <param name="to">移动目的地</param>
	/// <param name="Vertical">确定移动方向</param>
	private IEnumerator MoveTargetRightList(List<GameObject> Ist,GameObject to,bool Vertical)
	{
		// Waits 0.5 s, then tweens each block over 1 s into a row that starts at the goal dot, 1.2
		// apart and 0.67 above it, or into a column when Vertical is set. The coroutine ends once
		// the tweens have started.
		yield return new WaitForSeconds (0.5f);
		
		for (int i = 0; i < Ist.Count; i++) {
			if(Vertical)
			{
				// In the Vertical case, items stack upward from the goal dot, one button-height
				// apart.
				iTween.MoveTo(Ist[i],iTween.Hash("x",to.transform.position.x, "y", to.transform.position.y + i * m_targetBorderY, "time", 1));
			}
			else
			{
				iTween.MoveTo(Ist[i],iTween.Hash("x", to.transform.position.x+i*m_targetBorderX, "y", to.transform.position.y + 0.67f, "time", 1));
			}
		}
	}
	//横着移动对象
	/// <param name="Ist">操作对象列表</param>
	/// <param name="to">移动目的地</param>
	/// <param name="Vertical">确定移动方向</param>
	private IEnumerator MoveTargetList(List<GameObject> Ist,GameObject to,bool Vertical)
	{
		// Works like MoveTargetRightList but waits 1 s and keeps the goal dot's height in the
		// horizontal case.
		yield return new WaitForSeconds (1f);
		
		for (int i = 0; i < Ist.Count; i++) {
			if(Vertical)
			{
				iTween.MoveTo(Ist[i],iTween.Hash("x",to.transform.position.x, "y", to.transform.position.y + i * m_targetBorderY, "time", 1));
			}
			else
			{
				iTween.MoveTo(Ist[i],iTween.Hash("x", to.transform.position.x+i*m_targetBorderX, "y", to.transform.position.y, "time", 1));
			}
		}
	}

	//连线连着数字移动
	private void AugSetLineDotMove()
	{
		// Tints the moving copies of "+" and the augend the same blue as the lines.
		m_SelectBoxAdditionOperatorTextMesh.transform.Find ("MoveText").GetComponent<TextMesh> ().color = new Color32 (60, 120, 210, 255);
		m_SelectBoxAdditionAugendTextMesh.transform.Find ("MoveText").GetComponent<TextMesh> ().color = new Color32 (60, 120, 210, 255);

		//这一标志打开在Update函数中
		m_IsAugProduceLine = true;
		// Dot i flies to the top of augend block i over 1 s after a 0.5 s delay. The two lists
		// have equal length because both come from the same augend number.
		for (int i = 0; i < m_AugendTargetIst.Count; i++) {
			// All the tweens share the same timing, so only the last one carries the callback that
			// continues the chain to ShowAugendTarget. iTween calls that method by name on this
			// object, so renaming it breaks the chain.
			if (i == m_AugendTargetIst.Count - 1) {
				iTween.MoveTo (m_AugendDotIst[i], iTween.Hash ("Position", new Vector3 (m_AugendTargetIst [i].transform.position.x, m_AugendTargetIst [i].transform.position.y + m_targetBorderY / 2, 0), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowAugendTarget",
				              "oncompletetarget", this.gameObject));
			} else {
				iTween.MoveTo (m_AugendDotIst[i], iTween.Hash ("Position", new Vector3 (m_AugendTargetIst [i].transform.position.x, m_AugendTargetIst [i].transform.position.y + m_targetBorderY / 2, 0), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}
	/// <summary>
	/// Reveals the augend blocks where the dots landed and continues after 0.5 s.
	/// </summary>
	private void ShowAugendTarget()
	{
		for (int i = 0; i < m_AugendTargetIst.Count; i++) {
			m_AugendTargetIst[i].SetActive(true);
		}
		Invoke ("InvokeAI", 0.5f);
	}
	/// <summary>
	/// Ends the line drawing and fades "+" and the augend text to 20% opacity. It then records
	/// whether the block total equals the chosen number and hands over to ClickAndStartAI.
	/// </summary>
	private void InvokeAI()
	{
		m_IsAugProduceLine = false;
		ClearLine ();
		iTween.ColorTo (m_SelectBoxAdditionOperatorTextMesh, iTween.Hash ("a", 0.2f, "time", 1f));
		iTween.ColorTo (m_SelectBoxAdditionAugendTextMesh, iTween.Hash ("a", 0.2f, "time", 1f));
		m_currentTestIsCorrect = (m_SumTargetIst.Count == m_buttonNumber);
		ClickAndStartAI ();
	}

	//数字移动
	private void AddTextMove()
	{
		// Moves the static "Text" children into a new group so the written equation stays in place
		// while each text object, with its "MoveText" and dots, moves away. Reparenting keeps
		// world positions.
		m_EquationGroup = new GameObject ("EquationGroup");
		m_SelectBoxAdditionAddendTextMesh.transform.Find ("Text").parent = m_EquationGroup.transform;
		m_SelectBoxAdditionOperatorTextMesh.transform.Find ("Text").parent = m_EquationGroup.transform;
		m_SelectBoxAdditionAugendTextMesh.transform.Find ("Text").parent = m_EquationGroup.transform;

		m_SelectBoxAdditionAddendTextMesh.transform.Find ("MoveText").GetComponent<TextMesh> ().color = new Color32 (60, 120, 210, 255);
		m_SelectBoxAdditionOperatorTextMesh.transform.Find ("MoveText").GetComponent<TextMesh> ().color = new Color32 (60, 120, 210, 255);
		m_SelectBoxAdditionAugendTextMesh.transform.Find ("MoveText").GetComponent<TextMesh> ().color = new Color32 (60, 120, 210, 255);

		// Moves the addend text over the middle of the addend row, at x = goal + (a / 2 - 0.5) ×
		// 1.2 and height 1. For example, a = 4 gives goal + 1.8, midway between blocks 1 and 2.
		iTween.MoveTo (m_SelectBoxAdditionAddendTextMesh, iTween.Hash ("position", new Vector3 (m_AddendGoalDot.transform.position.x + (m_AddendNumbers [m_currentTest] / 2f - 0.5f) * m_targetBorderX, 1.0f, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceAddendTarget",
		                                                             "oncompletetarget", this.gameObject));
	}
	/// <summary>
	/// The same dot-and-line reveal as AugSetLineDotMove, applied to the addend blocks.
	/// </summary>
	private void ProduceAddendTarget()
	{
		m_IsAddProduceLine = true;
		for (int i = 0; i < m_AddendTargetIst.Count; i++) {
			if (i == m_AddendTargetIst.Count - 1) {
				iTween.MoveTo (m_AddendDotIst[i], iTween.Hash ("Position", new Vector3 (m_AddendTargetIst [i].transform.position.x, m_AddendTargetIst [i].transform.position.y + m_targetBorderY / 2, 0), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowProduceAddendTarget",
				               "oncompletetarget", this.gameObject));
			} else {
				iTween.MoveTo (m_AddendDotIst[i], iTween.Hash ("Position", new Vector3 (m_AddendTargetIst [i].transform.position.x, m_AddendTargetIst [i].transform.position.y + m_targetBorderY / 2, 0), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}
	private void ShowProduceAddendTarget()
	{
		for (int i = 0; i < m_AddendTargetIst.Count; i++) {
			m_AddendTargetIst[i].SetActive(true);
		}
		Invoke ("InvokeAugTextMove", 0.5f);
	}
	/// <summary>
	/// Stops the addend lines, fades the addend text out and moves the augend text to the centre of
	/// its blocks. That centre is the augend goal dot, because CentreArrangeTarget spread the
	/// blocks around it.
	/// </summary>
	private void InvokeAugTextMove()
	{
		m_IsAddProduceLine = false;
		ClearLine ();
		iTween.ColorTo (m_SelectBoxAdditionAddendTextMesh, iTween.Hash ("a", 0, "time", 1f));
		iTween.MoveTo (m_SelectBoxAdditionAugendTextMesh, iTween.Hash ("position", new Vector3 (m_AugendGoalDot.transform.position.x, 1.0f, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceAugendTarget",
		                                                             "oncompletetarget", this.gameObject));
	}
	/// <summary>
	/// The dot-and-line reveal for the augend blocks, with 0.5 s tweens.
	/// </summary>
	private void ProduceAugendTarget()
	{
		m_IsAugProduceLine = true;
		for (int i = 0; i < m_AugendTargetIst.Count; i++) {
			if (i == m_AugendTargetIst.Count - 1) {
				iTween.MoveTo (m_AugendDotIst[i], iTween.Hash ("Position", new Vector3 (m_AugendTargetIst [i].transform.position.x, m_AugendTargetIst [i].transform.position.y + m_targetBorderY / 2, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowProduceAugendTarget",
				               "oncompletetarget", this.gameObject));
			} else {
				iTween.MoveTo (m_AugendDotIst[i], iTween.Hash ("Position", new Vector3 (m_AugendTargetIst [i].transform.position.x, m_AugendTargetIst [i].transform.position.y + m_targetBorderY / 2, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}
	/// <summary>
	/// Reveals the augend blocks and continues after 0.5 s.
	/// </summary>
	private void ShowProduceAugendTarget()
	{
		for (int i = 0; i < m_AugendTargetIst.Count; i++) {
			m_AugendTargetIst[i].SetActive(true);
		}
		Invoke ("InvokeOperatorTextMove", 0.5f);
	}
	/// <summary>
	/// Stops the augend lines and places "+" half a slot left of the first augend block, at its
	/// top.
	/// </summary>
	private void InvokeOperatorTextMove()
	{
		m_IsAugProduceLine = false;
		ClearLine ();
		iTween.ColorTo (m_SelectBoxAdditionAugendTextMesh, iTween.Hash ("a", 0, "time", 1f));
		iTween.MoveTo (m_SelectBoxAdditionOperatorTextMesh, iTween.Hash ("position", new Vector3 (m_AugendTargetIst [0].transform.position.x - m_targetBorderX / 2, m_AugendTargetIst [0].transform.position.y + m_targetBorderY / 2, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Merge",
		                                                                       "oncompletetarget", this.gameObject));
	}

	/// <summary>
	/// Closes the gap: "+" goes half a slot past the last addend block and augend block i goes to
	/// slot a + i. For a = 3 from goal g, the addend blocks sit at g, g + 1.2 and g + 2.4, "+" at g
	/// + 3.0, and the augend blocks at g + 3.6 and g + 4.8. Only x moves, so each group keeps its
	/// height.
	/// </summary>
	private void Merge()
	{
		iTween.MoveTo (m_SelectBoxAdditionOperatorTextMesh, iTween.Hash ("x", m_AddendGoalDot.transform.position.x + (m_AddendNumbers [m_currentTest] - 0.5f) * m_targetBorderX, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "EndInvoke",
		                                                                           "oncompletetarget", this.gameObject));
		for (int i = 0; i < m_AugendTargetIst.Count; i++) {
			iTween.MoveTo (m_AugendTargetIst [i], iTween.Hash ("x", m_AddendGoalDot.transform.position.x + (m_AddendNumbers [m_currentTest] + i) * m_targetBorderX, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
		}
	}
	/// <summary>
	/// Fades "+" and, like InvokeAI, records the result before calling ClickAndStartAI.
	/// </summary>
	private void EndInvoke()
	{
		iTween.ColorTo (m_SelectBoxAdditionOperatorTextMesh, iTween.Hash ("a", 0, "time", 1f));
		m_currentTestIsCorrect = (m_SumTargetIst.Count == m_buttonNumber);
		ClickAndStartAI ();
	}

	//启动ai
	private void ClickAndStartAI()
	{
		//栅栏入组
		for (int i = 0; i < m_ShelfIst.Count; i++) {
			// Shelves leave their blocks for the shelf group, keeping their world positions, and
			// get sorting order 2, so they stay behind when the blocks move.
			m_ShelfIst [i].transform.parent = m_SelectBoxAdditionShelfGroup.transform;
			m_ShelfIst [i].GetComponent<SpriteRenderer> ().sortingOrder = 2;
		}
		
		// A choice of 0 keeps no blocks, so every block is a leftover and the chain goes straight
		// to InvokeFinish.
		if (m_buttonNumber == 0) {
			m_IsError = true;
			Invoke ("InvokeFinish", 0.5f);
		} else {
			// Kept blocks fly onto the chosen buttons, block i over button i + 1. JudgeResult runs
			// at 2 s, after the 0.5 s wait and the 1 s tween.
			StartCoroutine (MoveTargetRightList (m_SelectRightIst, m_RightGoalDot, false));
			Invoke ("JudgeResult", 2f);
		}
	}

	//执行判断
	private void JudgeResult()
	{
		// Below the total, leftovers exist, so the error flag is set before the machine runs. At
		// the total, the machine runs with no leftovers.
		if (m_buttonNumber < m_SumTargetIst.Count) {
			m_IsError = true;
			Invoke ("MoveMachine", 0.5f);
		} else if (m_buttonNumber == m_SumTargetIst.Count) {
			Invoke ("MoveMachine", 0.5f);
		} else if (m_buttonNumber > m_SumTargetIst.Count) {
			// Above the total, the machine stays put and Finish then reports a failure, because
			// the counts differ.
			InvokeFinish ();
		}
	}
	
	private void MoveMachine()
	{
		// The conveyor, the kept blocks and the button group all slide 15 units right at speed 4,
		// which takes about 3.75 s. Only the button group's tween calls InvokeFinish.
		iTween.MoveBy (m_SelectBoxAdditionMachine_Conveyor, iTween.Hash ("x", 15, "speed", 4, "easetype", iTween.EaseType.linear));
		for (int i = 0; i < m_SelectRightIst.Count; i++) {
			iTween.MoveBy (m_SelectRightIst[i], iTween.Hash ("x", 15, "speed", 4, "easetype", iTween.EaseType.linear));
		}
		iTween.MoveBy (m_SelectBoxAdditionSelectTargetGroup, iTween.Hash ("x", 15, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish",
		                                                                 "oncompletetarget", this.gameObject));
		
	}
	
	private void InvokeFinish()
	{
		if (m_IsError) {
			// Leftover blocks line up from the error dot after 1 s, and Finish waits 2 s so that
			// move has ended.
			StartCoroutine(MoveTargetList(m_ErrorSelectRightIst,m_ErrorGoalDot,false));
			Invoke ("Finish", 2f);
		} else {
			Invoke ("Finish", 0.5f);
		}
	}
	
	/// <summary>
	/// Shows the player and reports the result. A right answer advances m_currentTest and passes
	/// the progress, e.g. 3 / 7 ≈ 0.43 after the third question; a wrong one shows the beacon where
	/// FailedEffect puts it.
	/// </summary>
	private void Finish()
	{
		p_player.SetActive (true);

		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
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
	/// With leftovers, the beacon marks the first leftover slot at the error dot; otherwise it sits
	/// 1 unit right of the cancel button's slot.
	/// </summary>
	private void FailedEffect()
	{
		if (m_IsError) {
			p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
		} else {
			p_beaconMiddle.transform.position = m_SelectTargetGoalDot.transform.position + new Vector3 (1, 0, 0);
		}
	}


	//清除生成的物体
	private void ClearALLTarget()
	{
		// Destroying a group also removes its children: the blocks with any shelves still
		// attached, and the buttons. The machine, panel, text objects and equation group are
		// separate roots and are destroyed one by one. The function area, the light and the
		// background stay.
		if (m_SelectBoxAdditionCubeTargetGroup != null) {
			Destroy (m_SelectBoxAdditionCubeTargetGroup);
		}
		if (m_SelectBoxAdditionSelectTargetGroup != null) {
			Destroy (m_SelectBoxAdditionSelectTargetGroup);
		}

		if (m_SelectBoxAdditionNumberPanel != null) {
			Destroy (m_SelectBoxAdditionNumberPanel);
		}
		if (m_SelectBoxAdditionOperatorTextMesh != null) {
			Destroy (m_SelectBoxAdditionOperatorTextMesh);
		}
		if (m_SelectBoxAdditionAugendTextMesh != null) {
			Destroy (m_SelectBoxAdditionAugendTextMesh);
		}
		if (m_SelectBoxAdditionAddendTextMesh != null) {
			Destroy (m_SelectBoxAdditionAddendTextMesh);
		}
		if (m_EquationGroup != null) {
			Destroy (m_EquationGroup);
		}

		if (m_SelectBoxAdditionMachine != null) {
			Destroy (m_SelectBoxAdditionMachine);
		}
		if (m_SelectBoxAdditionShelfGroup != null) {
			Destroy (m_SelectBoxAdditionShelfGroup);
		}
		//积木块参与运动，未实例化
		m_AddendDotIst.Clear ();
		// The lists still hold references to the destroyed objects and must be emptied, because
		// the Init methods only append to them.
		m_AugendDotIst.Clear ();
		m_SelectTargetIst.Clear ();
		m_AddendTargetIst.Clear ();
		m_AugendTargetIst.Clear ();
		m_SumTargetIst.Clear ();
		
		m_SelectRightIst.Clear ();
		m_ErrorSelectRightIst.Clear ();
		m_ShelfIst.Clear ();
		
		//清除生成的线
		ClearLine ();
	}

	/// <summary>
	/// Rebuilds the question for the current m_currentTest. It cleans up first and resets the
	/// per-answer state, so input handling and Update start fresh.
	/// </summary>
	protected override void NewTest()
	{
		ClearALLTarget ();
		
		m_IsRefurbish = false;
		m_duringAnimation = false;
		m_buttonNumber = 0;
		m_IsAddProduceLine = false;
		m_IsAugProduceLine = false;
		m_IsError = false;
		
		BuildSectionUI();
	}
}
