/*
 * Runs a counting exercise for adding and subtracting small numbers on a machine scene. Start
 * loads prefabs, draws all seven problems up front in InitGameVariables, and BuildSectionUI lays
 * out the problem at m_currentTest. Each problem is shown as rows of objects and number text above
 * a strip of 20 numbered select targets on a conveyor. The player picks a count by hovering or
 * tapping a numbered target, and the attempt is correct when that count equals the size of
 * m_SumTargetIst. Committing starts a chain of iTween callbacks and Invoke calls from ClickInvoke
 * through JudgeResult and MoveMachine to Finish, and m_duringAnimation blocks input until NewTest
 * clears every list and container and rebuilds. The lists and goal dots are shared state, so the
 * build order in BuildSectionUI and the clearing in ClearALLTarget must stay in step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Uses the p_ fields inherited from SectionManager (asset bundle, player, status bar, redo and iOS
/// confirm buttons, beacon) and overrides its LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest hooks.
/// </summary>
public class AASFBasicFactsManager : SectionManager {
	/// <summary>
	/// Vertical lift of the operator sign above the number text line, in world units.
	/// </summary>
	private float m_TextOffset = 0.065f;
	/// <summary>
	/// Number of select targets built by InitSelectTarget, and the top of the range for a
	/// subtraction start value, which is drawn from 11 to 20.
	/// </summary>
	private int m_MaxPritNumber = 20;
	/// <summary>
	/// Row width: object rows, cut-target rows, select-target groups and animation batches all
	/// break every 5 items.
	/// </summary>
	private int m_ARowNumber = 5;
	/// <summary>
	/// Addition start values are drawn from 5 up to 9 because Random.Range excludes this bound;
	/// subtraction start values begin one above it, at 11.
	/// </summary>
	private int m_maxResult = 10;
	/// <summary>
	/// Length of every per-test array; Finish reports m_currentTest divided by this as progress.
	/// </summary>
	private int m_maxTest = 7;					//测试题目
	
	/// <summary>
	/// Last sender other than the iOS confirm button; its parent's name tells whether it is a
	/// select target, and its own name is parsed as the chosen count.
	/// </summary>
	private GameObject m_buttonName;
	/// <summary>
	/// Chosen count, parsed from a select target's name ("1" to "20"); compared with
	/// m_SumTargetIst.Count to judge the answer.
	/// </summary>
	private int m_buttonNumber;
	
	/// <summary>
	/// Horizontal step between select targets (0.6); divided by 0.7 it also gives the step between
	/// objects in the problem rows.
	/// </summary>
	private float m_targetBorderX;
	/// <summary>
	/// Height of the select target's Idle sprite, used to rest objects on the conveyor and to place
	/// the panel and error goal.
	/// </summary>
	private float m_targetBorderY;

	/// <summary>
	/// Per-test start value, indexed by m_currentTest.
	/// </summary>
	private int[] m_InitialNumbers;
	/// <summary>
	/// Per-test amount taken away in subtraction problems (1 to 9); also the number of cut targets
	/// built.
	/// </summary>
	private int[] m_MinuendNumbers;
	/// <summary>
	/// Per-test amount added in addition problems (1 to 9).
	/// </summary>
	private int[] m_AugendNumbers;
	
	private int[] m_CurrentArithmeticsType;		//正在做的题目方式 0:-  1:+
	private int[] m_AdditionReplaceType;		//当前加法是0:初始值   1:加数
	
	/// <summary>
	/// Candidate start value, redrawn until it differs from the previous problem's.
	/// </summary>
	private int m_TempInitialNumber;
	private int m_TempMinuendNumber;
	
	/// <summary>
	/// Objects for the start value in creation order, laid out by ArrangeTarget as rows of 5.
	/// </summary>
	private List<GameObject> m_InitialTargetIst = new List<GameObject> ();
	/// <summary>
	/// Cut targets for the amount taken away; each is later moved onto the start object with the
	/// same index.
	/// </summary>
	private List<GameObject> m_MinuendTargetIst = new List<GameObject> ();
	private List<GameObject> m_AugendTargetIst = new List<GameObject> ();
	/// <summary>
	/// Objects that make up the answer, in the order they fill the select slots; its Count is the
	/// correct answer.
	/// </summary>
	private List<GameObject> m_SumTargetIst = new List<GameObject> ();
	
	/// <summary>
	/// Answer objects that fit inside the chosen count, paired index by index with
	/// m_MoveAfterPosIst.
	/// </summary>
	private List<GameObject> m_SelectRightIst = new List<GameObject> ();
	/// <summary>
	/// Answer objects beyond the chosen count, lined up at m_ErrorGoalDot when the chosen count is
	/// too small.
	/// </summary>
	private List<GameObject> m_ErrorSelectRightIst = new List<GameObject> ();
	/// <summary>
	/// Dot children of the first chosen select targets, used as move destinations.
	/// </summary>
	private List<GameObject> m_MoveAfterPosIst = new List<GameObject> ();
	private List<GameObject> m_ErrorDotIst = new List<GameObject> ();
	/// <summary>
	/// One shelf per created target: the start value's shelves first, then the added amount's, so
	/// the added amount's shelf for index i sits at i plus the start count.
	/// </summary>
	private List<GameObject> m_ShelfIst = new List<GameObject> ();
	private List<GameObject> m_SelectTargetIst = new List<GameObject> ();
	
	/// <summary>
	/// Delay accumulator for batched moves; it grows row by row and must be reset to 0 before each
	/// new batch sequence.
	/// </summary>
	private float m_delayMoveTime;
	
	/// <summary>
	/// Level 0 gives only addition and level 1 only subtraction; any other level mixes them, and
	/// level 3 also shows both operands as numbers.
	/// </summary>
	private int m_currentLevel;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	
	/// <summary>
	/// Set on commit and cleared only by NewTest; while true, MouseActions and RedoCurrentTest
	/// ignore input.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// While true, Update moves the number panel over the select target for m_buttonNumber every
	/// frame.
	/// </summary>
	private bool m_IsRefurbish;
	/// <summary>
	/// Set when answer objects are left over or the count is zero; it routes InvokeFinish and
	/// FailedEffect to the error path.
	/// </summary>
	private bool m_IsError;
	
	private GameObject m_FunctionGotPrefab;
	private GameObject m_CutTargetPrefab;
	private GameObject m_InitialTargetPrefab;
	private GameObject m_SecondTargetPrefab;
	private GameObject m_PanelPrefab;
	private GameObject m_TextMeshPrefab;
	private GameObject m_ErrorDotPrefab;
	private GameObject m_SelectTargetPrefab;
	private GameObject m_MachinePrefab;
	private GameObject m_IlluminationPrefab;
	private GameObject m_ShelfPrefab;
	
	private GameObject m_Shelf;
	private GameObject m_Illumination;
	private GameObject m_Machine;
	private GameObject m_Machine_Wheel;
	private GameObject m_Machine_Conveyor;
	private GameObject m_SelectTarget;
	private GameObject m_FunctionGot;
	/// <summary>
	/// Scratch reference to the most recently created target; the lists hold the full set.
	/// </summary>
	private GameObject m_InitialTarget;
	private GameObject m_SecondTarget;
	private GameObject m_CutTarget;
	private GameObject m_Panel;
	private GameObject m_PanelText;
	private GameObject m_InitialTextMesh;
	private GameObject m_OperatorTextMesh;
	private GameObject m_MinuendTextMesh;
	private GameObject m_AugendTextMesh;
	
	private GameObject m_ErrorDot;
	
	/// <summary>
	/// Containers created for each problem so that ClearALLTarget can destroy all of a problem's
	/// objects at once.
	/// </summary>
	private GameObject m_EquationGroup;
	private GameObject m_TargetGroup;
	private GameObject m_CutTargetGroup;
	/// <summary>
	/// The object is named PritGroup in the scene; the mouse handlers recognise select targets by
	/// this parent name.
	/// </summary>
	private GameObject m_SelectTargetGroup;
	private GameObject m_ShelfGroup;
	
	/// <summary>
	/// Goal dots are children of the FunctionGot instance, which lives for the whole section; they
	/// are looked up once and repositioned for each problem.
	/// </summary>
	private GameObject m_RightGoalDot;
	private GameObject m_InitialGoalDot;
	private GameObject m_MinuendGoalDot;
	private GameObject m_AugendGoalDot;
	private GameObject m_InitialTextGoalDot;
	private GameObject m_MinuendTextGoalDot;
	private GameObject m_AugendTextGoalDot;
	private GameObject m_ErrorGoalDot;
	private GameObject m_SelectTargetGoalDot;
	
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;
	
	/// <summary>
	/// Order matters here. Fonts are set on the prefabs before anything is copied from them, and
	/// InitBackGround sets the borders that later layout reads. All problems are drawn before the
	/// first one is built.
	/// </summary>
	void Start () {
		BuildCommonUI ();
		
		m_currentTest = 0;
		LoadAssetBundle ();
		InitAllfont ();
		InitBackGround ();
		InitGameVariables ();
		BuildSectionUI ();
	}
	
	void Update () {
		// Keeps the number panel following the chosen count while a count is highlighted and the
		// section is not blocked.
		if (!p_blocked && m_IsRefurbish)
			RefurbishNumPanel (m_buttonNumber);
	}
	
	/// <summary>
	/// Moves the panel over select target number Int (list index Int-1) and shows Int; it expects 1
	/// to 20, so Int 7 puts the panel over the seventh target.
	/// </summary>
	void RefurbishNumPanel(int Int)
	{
		m_Panel.transform.position = new Vector3(m_SelectTargetIst[Int-1].transform.position.x,m_Panel.transform.position.y,0);
		m_PanelText.GetComponent<TextMesh>().text = Int.ToString();
	}
	
	/// <summary>
	/// Only caches prefab references; nothing is instantiated here.
	/// </summary>
	protected override void LoadAssetBundle(){
		
		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerFunctionGot");
		m_CutTargetPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerCutTarget");
		m_InitialTargetPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerInitialTarget");
		m_SecondTargetPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerSecondTarget");
		m_PanelPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerPanel");
		m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("AASFBasicFactsManagerTextMesh");
		m_ErrorDotPrefab = p_assetBundle.LoadAsset<GameObject>("ErrorDot");
		m_IlluminationPrefab = p_assetBundle.LoadAsset<GameObject>("Illumination");
		m_MachinePrefab = p_assetBundle.LoadAsset<GameObject>("Machine");
		m_ShelfPrefab = p_assetBundle.LoadAsset<GameObject>("Shelf");
		m_SelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectTarget");

		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_0009");
	}

	/// <summary>
	/// Sets the default Chinese font on the prefabs themselves so every later copy inherits it; a
	/// TextMesh also needs the font's material on its MeshRenderer to draw.
	/// </summary>
	private void InitAllfont() {
		m_PanelPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_PanelPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		m_TextMeshPrefab.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_TextMeshPrefab.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_InitialNumbers = new int[m_maxTest];
		m_MinuendNumbers = new int[m_maxTest];
		m_AugendNumbers = new int[m_maxTest];
		m_CurrentArithmeticsType = new int[m_maxTest];
		m_AdditionReplaceType = new int[m_maxTest];
		
		bool trybool = false;
		bool forbool = false;
		for (int i = 0; i < m_maxTest; i++) {
			// Random.Range(0,2) on ints yields 0 or 1, so on mixed levels each problem is
			// subtraction (0) or addition (1) with equal odds.
			if(m_currentLevel == 0)
				m_CurrentArithmeticsType[i] = 1;
			else if(m_currentLevel == 1)
				m_CurrentArithmeticsType[i] = 0;
			else
				m_CurrentArithmeticsType[i] = Random.Range(0,2);
			
			// For addition, this decides which operand is shown as a number instead of objects on
			// levels other than 3.
			if(m_CurrentArithmeticsType[i] == 1)
				m_AdditionReplaceType[i] = Random.Range(0,2);

			trybool = true;
			
			// Redraws until the start value differs from the previous problem's, so two problems
			// in a row never share one; the first problem is accepted at once.
			while(trybool)
			{
				// Addition starts at 5 to 9 and subtraction at 11 to 20, so a subtraction always
				// has more start objects than the at most 9 taken away.
				if(m_CurrentArithmeticsType[i] == 1)
					m_TempInitialNumber = Random.Range(5,m_maxResult);
				else if(m_CurrentArithmeticsType[i] == 0)
					m_TempInitialNumber = Random.Range(m_maxResult + 1,m_MaxPritNumber+1);
					
				if(i==0)
				{
					m_InitialNumbers[i] = m_TempInitialNumber;
					trybool = false;
				}
				else
				{
					
					if(m_InitialNumbers[i-1] != m_TempInitialNumber)
					{
						m_InitialNumbers[i] = m_TempInitialNumber;
						trybool = false;
					}
				}
			}
			
			// Second operands are 1 to 9, so addition answers range from 6 to 18 and subtraction
			// answers from 2 to 19.
			if(m_CurrentArithmeticsType[i] == 1)
			{
					m_AugendNumbers[i] = Random.Range(1,10);
			}
			else if(m_CurrentArithmeticsType[i] == 0)
			{
					m_MinuendNumbers[i] = Random.Range(1,10);
			}
		}
	}

	/// <summary>
	/// Reuses the scene's Background object and swaps in the prefab sprite at sorting order 0. If
	/// the prefab has a Top child, a separate overlay sprite is built at order 90 so it draws above
	/// the play objects.
	/// </summary>
	private void ChangeBackGround(GameObject BG){
		float BGHeight = 6f;
		m_BackGround = GameObject.Find ("Background");
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;
		if (BG.transform.Find ("Top") != null) {
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer> ();
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer> ().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Local y is 6 minus half the overlay height, so its top edge sits 6 units above the
			// background origin.
			m_BackGroundTop.transform.localPosition = new Vector3 (0, BGHeight - m_BackGroundTop.GetComponent<Renderer> ().bounds.extents.y, 0);
		} else {
			Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	
	private void InitBackGround() {
		ChangeBackGround (m_BackGroundPrefab);
		float BGHeight = 6f;
		// The status bar gets the same 6-unit top line: a bar 1 unit tall ends up at y 5.5.
		p_statusBar.transform.position = new Vector3 (0f, BGHeight - p_statusBar.GetComponent<Renderer> ().bounds.extents.y, 0f);
		// instantiate in scene
		m_Illumination = GameObject.Instantiate(m_IlluminationPrefab);
		m_Illumination.name = "Illumination";
		m_Illumination.transform.localScale = new Vector3(1,1,1);
		m_Illumination.transform.position = new Vector3(0f,BGHeight - m_Illumination.GetComponent<SpriteRenderer>().bounds.extents.y,0f);
		
		// FunctionGot carries the goal dots that InitPritAndAllDot looks up.
		m_FunctionGot = GameObject.Instantiate(m_FunctionGotPrefab);
		m_FunctionGot.name = "FunctionGot";
		m_FunctionGot.transform.position = Vector3.zero;
		
		// calculate border, which is used to line up targets
		m_targetBorderX = 0.6f;
		m_targetBorderY = m_SelectTargetPrefab.transform.Find ("Idle").GetComponent<SpriteRenderer> ().bounds.size.y;
	}
	
	/// <summary>
	/// Looks up the goal dots only when m_currentTest is 0 and reuses the cached references
	/// afterwards, since FunctionGot is never destroyed. Reads m_Machine_Conveyor, so it must run
	/// after InitMachine.
	/// </summary>
	private void InitPritAndAllDot(){
		
		if(m_currentTest == 0)
		{
			m_SelectTargetGoalDot = m_FunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
			m_ErrorGoalDot = m_FunctionGot.transform.Find("ErrorGoalDot").gameObject;
			m_RightGoalDot = m_FunctionGot.transform.Find("RightGoalDot").gameObject;
			m_InitialGoalDot = m_FunctionGot.transform.Find("InitialGoalDot").gameObject;
			m_AugendGoalDot = m_FunctionGot.transform.Find("AugendGoalDot").gameObject;
			m_MinuendGoalDot = m_FunctionGot.transform.Find("MinuendGoalDot").gameObject;
			m_InitialTextGoalDot = m_FunctionGot.transform.Find("InitialTextGoalDot").gameObject;
			m_AugendTextGoalDot = m_FunctionGot.transform.Find("AugendTextGoalDot").gameObject;
			m_MinuendTextGoalDot = m_FunctionGot.transform.Find("MinuendTextGoalDot").gameObject;
		}
		// Row step for the problem rows: 0.6 / 0.7 ≈ 0.857.
		float m_SeveralObJDistance = m_targetBorderX / 0.7f;
		// The select strip starts at x = -0.6 * 23 / 2 = -6.9, half a target height above the
		// conveyor.
		m_SelectTargetGoalDot.transform.position = new Vector3(- m_targetBorderX*23/2 ,m_Machine_Conveyor.transform.position.y+m_targetBorderY/2, 0);
		m_RightGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x+m_targetBorderX,m_SelectTargetGoalDot.transform.position.y, m_SelectTargetGoalDot.transform.position.z);
		
		// The start row begins at -(0.857 * 4) - (0.857 + 1.3) ≈ -5.59, so a five-wide row ends
		// near -2.16; the second operand row begins at about +2.16.
		m_InitialGoalDot.transform.position = new Vector3(-m_SeveralObJDistance * (m_ARowNumber - 1) - (m_SeveralObJDistance + 1.3f), 0, 0); 
		m_AugendGoalDot.transform.position = new Vector3(m_SeveralObJDistance + 1.3f,0,0);
		m_MinuendGoalDot.transform.position = new Vector3(m_SeveralObJDistance + 1.3f,0,0);
		
		// Level 3 hides both rows, so the number texts sit at ±1.3 near the operator; otherwise
		// they sit at ±(0.857 + 0.3 + 0.857 * 4 / 2) ≈ ±2.87 over the rows.
		if(m_currentLevel == 3)
		{
			m_InitialTextGoalDot.transform.position = new Vector3(-1.3f, 0.8f, 0);
			m_AugendTextGoalDot.transform.position = new Vector3(1.3f, 0.8f, 0);
			m_MinuendTextGoalDot.transform.position = new Vector3(1.3f, 0.8f, 0);
		}
		else
		{
			m_InitialTextGoalDot.transform.position = new Vector3(-(m_SeveralObJDistance + 0.3f + m_SeveralObJDistance * (m_ARowNumber - 1) / 2), 0.8f, 0);
			m_AugendTextGoalDot.transform.position = new Vector3(m_SeveralObJDistance + 0.3f + m_SeveralObJDistance * (m_ARowNumber - 1) / 2, 0.8f, 0);
			m_MinuendTextGoalDot.transform.position = new Vector3(m_SeveralObJDistance + 0.3f + m_SeveralObJDistance * (m_ARowNumber - 1) / 2, 0.8f, 0);
		}
	}

	/// <summary>
	/// Builds a whole problem; NewTest calls it again after ClearALLTarget. The machine comes first
	/// for the conveyor height, then goal dots and containers, then the problem rows that are
	/// parented into those containers, then select targets, panel and error dots.
	/// </summary>
	protected override void BuildSectionUI(){
		
		// Build UI
		InitMachine();

		p_player.GetComponent<Rigidbody2D> ().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D> ().size = new Vector2 (1f, 2f);
		p_player.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		// The player stays hidden during the problem; Finish shows it again.
		p_player.gameObject.SetActive (false);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 20;
		// The player stands on the conveyor at x -7.5, just left of the select strip.
		p_player.transform.position = new Vector3(-7.5f, (m_Machine_Conveyor.transform.position.y+p_player.GetComponent<Renderer>().bounds.extents.y), 0);
		
		InitPritAndAllDot ();
		// instantiate in scene
		InitGroup ();

		// 0 builds a subtraction problem, 1 an addition problem.
		if(m_CurrentArithmeticsType[m_currentTest] == 0)
			MinuInvoke();
		else if(m_CurrentArithmeticsType[m_currentTest] == 1)
			AugInvoke();
		
		InitSelectTarget();
		InitPanel();
		m_Panel.SetActive(false);
		InitErrorDot ();
	}
	
	//加抽题流程
	private void AugInvoke()
	{
		// Builds both operand rows as objects, then replaces one side with number text, or both at
		// level 3. The hidden rows stay in their lists, and ClickAddtionEventInvoke fades them
		// back in later.
		InitTarget (m_InitialTargetPrefab, m_InitialNumbers[m_currentTest], m_InitialGoalDot, m_InitialTargetIst);
		InitTarget (m_SecondTargetPrefab, m_AugendNumbers[m_currentTest], m_AugendGoalDot, m_AugendTargetIst);
		// The operator sits at x 0, slightly above the number text line.
		InitTargetText (ref m_OperatorTextMesh, new Vector3(0, m_AugendTextGoalDot.transform.position.y + m_TextOffset, 0), "+");

		// Answer order is full rows of 5 from each operand first, then the leftovers.
		SumTargetList (m_SumTargetIst, m_InitialTargetIst, m_AugendTargetIst);

		if(m_currentLevel == 3)
		{
			for (int i = 0; i < m_InitialTargetIst.Count; i++) {
				m_InitialTargetIst[i].SetActive(false);
			}
			for (int i = 0; i < m_AugendTargetIst.Count; i++) {
				m_AugendTargetIst[i].SetActive(false);
			}
			InitTargetText (ref m_InitialTextMesh, m_InitialTextGoalDot.transform.position, m_InitialNumbers [m_currentTest].ToString());
			InitTargetText (ref m_AugendTextMesh, m_AugendTextGoalDot.transform.position, m_AugendNumbers[m_currentTest].ToString());
			
		}
		else
		{
				// Replace type 0 shows the start value as a number and the added amount as
				// objects; type 1 does the reverse.
				if(m_AdditionReplaceType[m_currentTest] == 0)
				{
					for (int i = 0; i < m_InitialTargetIst.Count; i++) {
						m_InitialTargetIst[i].SetActive(false);
					}
					InitTargetText (ref m_InitialTextMesh, m_InitialTextGoalDot.transform.position, m_InitialNumbers [m_currentTest].ToString());
				}
				else
				{
					for (int i = 0; i < m_AugendTargetIst.Count; i++) {
						m_AugendTargetIst[i].SetActive(false);
					}
					InitTargetText (ref m_AugendTextMesh, m_AugendTextGoalDot.transform.position, m_AugendNumbers[m_currentTest].ToString());
				}
		}
	}
	
	//减抽题流程
	private void MinuInvoke()
	{
		// The answer list is the start objects minus the first MinuendNumbers of them. For 13 - 4
		// it keeps start objects 4 to 12, which are exactly the ones the cut targets will not land
		// on.
		InitTarget (m_InitialTargetPrefab, m_InitialNumbers [m_currentTest], m_InitialGoalDot, m_InitialTargetIst);
		InitCutTarget ();
		InitTargetText (ref m_OperatorTextMesh, new Vector3(0, m_AugendTextGoalDot.transform.position.y + m_TextOffset, 0), "-");

		SumTargetList (m_SumTargetIst, m_InitialTargetIst);
		SubTargetList (m_SumTargetIst, m_MinuendNumbers [m_currentTest]);

		// Level 3 hides both rows; other levels keep the start objects visible and show only the
		// amount taken away as a number.
		if(m_currentLevel == 3)
		{
			for (int i = 0; i < m_InitialTargetIst.Count; i++) {
				m_InitialTargetIst[i].SetActive(false);
			}
			for (int i = 0; i < m_MinuendTargetIst.Count; i++) {
				m_MinuendTargetIst[i].SetActive(false);
			}
			InitTargetText (ref m_InitialTextMesh, m_InitialTextGoalDot.transform.position, m_InitialNumbers [m_currentTest].ToString());
			InitTargetText (ref m_MinuendTextMesh, m_MinuendTextGoalDot.transform.position, m_MinuendNumbers[m_currentTest].ToString());
		}
		else
		{
			for (int i = 0; i < m_MinuendTargetIst.Count; i++) {
				m_MinuendTargetIst[i].SetActive(false);
			}
			InitTargetText (ref m_MinuendTextMesh, m_MinuendTextGoalDot.transform.position, m_MinuendNumbers[m_currentTest].ToString());
		}
	}
	
	
	/// <summary>
	/// Empty parents at the origin, so a child's local and world positions match; InitSelectTarget
	/// relies on that when it copies a world position into localPosition.
	/// </summary>
	private void InitGroup()
	{
		m_EquationGroup = new GameObject ("EquationGroup");
		m_EquationGroup.transform.position = Vector3.zero;
		
		m_TargetGroup = new GameObject ("TargetGroup");
		m_TargetGroup.transform.position = Vector3.zero;
		
		m_CutTargetGroup = new GameObject("CutTargetGroup");
		m_CutTargetGroup.transform.position = Vector3.zero;
		
		m_SelectTargetGroup = new GameObject ("PritGroup");
		m_SelectTargetGroup.transform.position = Vector3.zero;
		
		m_ShelfGroup = new GameObject ("ShelfGroup");
		m_ShelfGroup.transform.position = Vector3.zero;
		
	}
	
	/// <summary>
	/// Stands the machine on the scene floor at y = -6 plus half the wheel sprite's height.
	/// </summary>
	private void InitMachine()
	{
		m_Machine = GameObject.Instantiate (m_MachinePrefab);
		m_Machine.name = "Machine";
		m_Machine_Wheel = m_Machine.transform.Find("Wheel").gameObject;
		m_Machine_Conveyor = m_Machine.transform.Find("Conveyor").gameObject;
		m_Machine.transform.position = new Vector3(0, -6f+m_Machine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
	}
	
	/// <summary>
	/// Collapses every child of the error-dot prefab onto its parent's origin, then spreads them in
	/// one row 0.6 apart from the first child.
	/// </summary>
	private void InitErrorDot()
	{
		m_ErrorDot = GameObject.Instantiate (m_ErrorDotPrefab);
		m_ErrorDot.transform.position = Vector3.zero;
		foreach (Transform child in m_ErrorDot.transform) {
			child.transform.localPosition = Vector3.zero;
			m_ErrorDotIst.Add(child.gameObject);
		}
		ArrangeTarget (m_ErrorDotIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
	}
	
	/// <summary>
	/// Creates ProduceNum copies at the goal dot, each with its own shelf child 0.35 below, and
	/// appends them to Ist and m_ShelfIst. It then lays Ist out in rows of 5, 0.857 apart, each
	/// further row 1 unit higher: 7 objects give 5 in the bottom row and 2 above, starting over the
	/// first.
	/// </summary>
	private void InitTarget(GameObject ProduceTarget, int ProduceNum, GameObject ProducePosition, List<GameObject> Ist) {
		
		for (int i = 0; i < ProduceNum; i++) {
			m_InitialTarget = GameObject.Instantiate(ProduceTarget);
			m_InitialTarget.name = "CubeTarget";
			m_InitialTarget.transform.parent = m_TargetGroup.transform;
			m_InitialTarget.transform.position = ProducePosition.transform.position;
			Ist.Add(m_InitialTarget);
			
			m_Shelf = GameObject.Instantiate(m_ShelfPrefab);
			m_Shelf.transform.parent = m_InitialTarget.transform;
			m_Shelf.transform.localPosition = new Vector3(0, -0.35f, 0);
			m_ShelfIst.Add(m_Shelf);
		}
		// One layout call after all copies exist is enough, because ArrangeTarget chains every
		// item from Ist[0].
		ArrangeTarget (Ist, m_targetBorderX/0.7f, 1, ArrangeType.MoreRowFixedNumHorizontal, Ist.Count, m_ARowNumber);
	}
	
	/// <summary>
	/// Cut targets get no shelf and use the tighter 0.6 step in rows of 5.
	/// </summary>
	private void InitCutTarget() {
		
		for (int i = 0; i < m_MinuendNumbers[m_currentTest]; i++) {
			m_CutTarget = GameObject.Instantiate(m_CutTargetPrefab);
			m_CutTarget.name = "CutTarget";
			m_CutTarget.transform.parent = m_CutTargetGroup.transform;
			m_CutTarget.transform.position = m_MinuendGoalDot.transform.position;
			m_MinuendTargetIst.Add(m_CutTarget);
		}
		ArrangeTarget (m_MinuendTargetIst, m_targetBorderX, 1, ArrangeType.MoreRowFixedNumHorizontal, m_MinuendTargetIst.Count, m_ARowNumber);
	}
	
	/// <summary>
	/// Builds the 20 select targets, named "1" to "20"; each name is the count that picking the
	/// target stands for.
	/// </summary>
	private void InitSelectTarget()
	{
		for (int i = 0; i < m_MaxPritNumber; i++) {
			
			m_SelectTarget = GameObject.Instantiate(m_SelectTargetPrefab);
			m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
			m_SelectTarget.transform.localPosition = m_SelectTargetGoalDot.transform.position;
			m_SelectTarget.name = (i+1).ToString();
			
			// At indices 5, 10 and 15, the previous target (the last of a group of 5) gets a
			// collider twice the step wide, shifted right by 0.32. It then also covers the wider
			// gap that GroupArrangeTarget leaves before the next group.
			if(i == i/m_ARowNumber*m_ARowNumber && i>1)
			{
				m_SelectTargetIst[i-1].GetComponent<BoxCollider2D>().size = new Vector2(2*m_targetBorderX,m_targetBorderY);
				m_SelectTargetIst[i-1].GetComponent<BoxCollider2D>().offset = new Vector2(m_targetBorderX/2 + 0.02f, 0);
			}
			
			m_SelectTarget.AddComponent<OnMouseAction>();
			m_SelectTargetIst.Add(m_SelectTarget);
		}
		// Groups of 5 with an extra 0.6 between groups: target 6 (index 5) sits at -6.9 + 4 * 0.6
		// + 1.2 = -3.3, and target 20 at 6.3.
		GroupArrangeTarget (m_SelectTargetIst, m_targetBorderX, m_ARowNumber, m_targetBorderX);
	}
	
	
	/// <summary>
	/// The panel starts hidden with text "0", 0.2 above the top of the select strip; Update moves
	/// it sideways.
	/// </summary>
	private void InitPanel()
	{
		m_Panel = GameObject.Instantiate(m_PanelPrefab);
		m_Panel.name = "NumberPanel";
		m_Panel.transform.position = new Vector3 (m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.2f, 0);
		m_Panel.SetActive(false);
		m_PanelText = m_Panel.transform.Find ("Text").gameObject;
		m_PanelText.GetComponent<TextMesh>().text = "0";
	}
	
	/// <summary>
	/// Writes the new object back through ref so ClearALLTarget can reach it, and parents it to
	/// m_EquationGroup so the whole equation fades together.
	/// </summary>
	private void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string Content) {
		
		TextTarget = GameObject.Instantiate (m_TextMeshPrefab);
		TextTarget.name = "TextTarget";		
		TextTarget.transform.parent = m_EquationGroup.transform;
		TextTarget.transform.position = TextPos;
		TextTarget.GetComponent<TextMesh>().text = Content;
	}
	
	
	//组排布物体
	private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX,int SeveralGroup,float GroupObjdistanceX){
		// Chains items left to right from Ist[0]'s current position. Before each index that is a
		// multiple of SeveralGroup, other than 0 and 1, the gap grows by GroupObjdistanceX. An
		// empty list only logs an error.
		if(Ist.Count > 0)
		{
			for (int i = 1;i<Ist.Count;i++){
				if (i == i/SeveralGroup*SeveralGroup && i>1)
					Ist[i].transform.position = Ist[i-1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1,0,0);
				else
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
			}
		}
		else
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
	}
	
	//封装排布方式
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num) {
		// Lays Ist out in lines of Num, with ceil(Count/Num) passes. Each pass puts its head one
		// line step from the previous head and chains every later item after it; later passes
		// overwrite the tail, leaving Num per line. 12 items with Num 5 take 3 passes and leave
		// lines of 5, 5 and 2.
		if (Ist.Count > 0) {
			switch (arrangeType) {
				
			case ArrangeType.MoreRowFixedNumVertical:
			{
				int i = 0;	
				// Ceiling division, so a partial last line still gets its own pass.
				while (i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1)) {
					if(i*Num != 0)
						Ist[i*Num].transform.position = Ist[i*Num-Num].transform.position + ObjdistanceX * new Vector3(1,0,0);
					for (int j = 1 + Num * i; j < Ist.Count; j++) {
						Ist[j].transform.position = Ist[j-1].transform.position + ObjdistanceY * new Vector3(0,1,0);
					}
					i++;
				}
			}			
				break;
				
			// Horizontal mode: items step right by ObjdistanceX within a row, and each new row
			// starts ObjdistanceY above the previous row's first item.
			case ArrangeType.MoreRowFixedNumHorizontal:
			{
				int i = 0;	
				while (i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1)) {
					if(i*Num != 0)
						Ist[i*Num].transform.position = Ist[i*Num-Num].transform.position + ObjdistanceY * new Vector3(0,1,0);
					for (int j = 1 + Num * i; j < Ist.Count; j++) {
						Ist[j].transform.position = Ist[j-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
					}
					i++;
				}
			}			
				break;
			}
		} else
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
	}
	
	/// <summary>
	/// Chains one row or column from Ist[0], one step per item, with no wrapping.
	/// </summary>
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType) {
		if (Ist.Count > 0) {
			switch (arrangeType) {
				
			case ArrangeType.OneRowRandomNumHorizontal:
			{
				for(int i = 1;i<Ist.Count;i++){
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
				}
			}			
				break;
			
			case ArrangeType.OneRowRandomNumVertical:
			{
				for(int i = 1;i<Ist.Count;i++){
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceY * new Vector3(0,1,0);
				}
			}			
				break;
			}
		} else
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
	}
	
	/// <summary>
	/// Spreads a list outward from its middle by offsets from current positions, optionally tweened
	/// over 1 s. With an even count, the two middle items shift half a step apart and each further
	/// item one more step: 4 items with step 1 get -1.5, -0.5, +0.5 and +1.5. With an odd count the
	/// middle item is not moved, and a single item returns at once.
	/// </summary>
	private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType) {
		
		if(Ist.Count > 0)
		{
			switch(arrangeType)
			{
			case ArrangeType.CentreArrangeHorizontal:
			{
				if(Ist.Count == 1)
					return;
				else
					if(Ist.Count % 2 == 0)
				{
					float mobj = Objdistance/2;
					for (int i = (Ist.Count/2 - 1); i >= 0; i--)
					{
						if(i == (Ist.Count/2 - 1))
						{
							if(IsTween)
								iTween.MoveTo(Ist[Ist.Count/2 - 1], iTween.Hash("x", Ist[Ist.Count/2 - 1].transform.position.x - mobj, "time", 1f,"easeType",iTween.EaseType.linear));
							else
								Ist[Ist.Count/2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count/2 - 1].transform.position.x - mobj, Ist[Ist.Count/2 - 1].transform.position.y, Ist[Ist.Count/2 - 1].transform.position.z);
							mobj = mobj+Objdistance;
						}
						else
						{
							if(IsTween)
								iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - mobj,"easeType",iTween.EaseType.linear, "time", 1f));
							else
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - mobj, Ist[i].transform.position.y, Ist[i].transform.position.z);
							mobj = mobj+Objdistance;
						}
					}
					mobj = Objdistance/2;
					for (int i = Ist.Count/2; i < Ist.Count; i++)
					{
						if(i == Ist.Count/2)
						{
							if(IsTween)
								iTween.MoveTo(Ist[Ist.Count/2], iTween.Hash("x", Ist[Ist.Count/2].transform.position.x + mobj,"easeType",iTween.EaseType.linear, "time", 1f));
							else
								Ist[Ist.Count/2].transform.localPosition = new Vector3(Ist[Ist.Count/2].transform.position.x + mobj, Ist[Ist.Count/2].transform.position.y, Ist[Ist.Count/2].transform.position.z);
							mobj = mobj+Objdistance;
						}
						else
						{
							if(IsTween)
								iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + mobj,"easeType",iTween.EaseType.linear, "time", 1f));
							else
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + mobj, Ist[i].transform.position.y, Ist[i].transform.position.z);
							mobj = mobj+Objdistance;
						}
					}
				}
				else
				{
					float mobj = Objdistance;
					for (int i = (Ist.Count/2 - 1); i >= 0; i--)
					{
						if(IsTween)
							iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - mobj,"easeType",iTween.EaseType.linear, "time", 1f));
						else
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - mobj, Ist[i].transform.position.y, Ist[i].transform.position.z);
						mobj = mobj+Objdistance;
					}
					mobj = Objdistance;
					for (int i = (Ist.Count/2 + 1); i < Ist.Count; i++)
					{
						if(IsTween)
							iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + mobj,"easeType",iTween.EaseType.linear, "time", 1f));
						else
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + mobj, Ist[i].transform.position.y, Ist[i].transform.position.z);
						mobj = mobj+Objdistance;
					}
				}
			}
				break;
			case ArrangeType.CentreArrangeVertical:
			{
				if(Ist.Count == 1)
					return;
				else
					if(Ist.Count % 2 == 0)
				{
					float mobj = Objdistance/2;
					for (int i = (Ist.Count/2 - 1); i >= 0; i--)
					{
						if(i == (Ist.Count/2 - 1))
						{
							if(IsTween)
								iTween.MoveTo(Ist[Ist.Count/2 - 1], iTween.Hash("y", Ist[Ist.Count/2 - 1].transform.position.y - mobj, "time", 1f,"easeType",iTween.EaseType.linear));
							else
								Ist[Ist.Count/2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count/2 - 1].transform.position.x, Ist[Ist.Count/2 - 1].transform.position.y - mobj, Ist[Ist.Count/2 - 1].transform.position.z);
							mobj = mobj+Objdistance;
						}
						else
						{
							if(IsTween)
								iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - mobj,"easeType",iTween.EaseType.linear, "time", 1f));
							else
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - mobj, Ist[i].transform.position.z);
							mobj = mobj+Objdistance;
						}
					}
					mobj = Objdistance/2;
					for (int i = Ist.Count/2; i < Ist.Count; i++)
					{
						if(i == Ist.Count/2)
						{
							if(IsTween)
								iTween.MoveTo(Ist[Ist.Count/2], iTween.Hash("y", Ist[Ist.Count/2].transform.position.y + mobj,"easeType",iTween.EaseType.linear, "time", 1f));
							else
								Ist[Ist.Count/2].transform.localPosition = new Vector3(Ist[Ist.Count/2].transform.position.x, Ist[Ist.Count/2].transform.position.y + mobj, Ist[Ist.Count/2].transform.position.z);
							mobj = mobj+Objdistance;
						}
						else
						{
							if(IsTween)
								iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + mobj,"easeType",iTween.EaseType.linear, "time", 1f));
							else
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + mobj, Ist[i].transform.position.z);
							mobj = mobj+Objdistance;
						}
					}
				}
				else
				{
					float mobj = Objdistance;
					for (int i = (Ist.Count/2 - 1); i >= 0; i--)
					{
						if(IsTween)
							iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - mobj,"easeType",iTween.EaseType.linear, "time", 1f));
						else
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - mobj, Ist[i].transform.position.z);
						mobj = mobj+Objdistance;
					}
					mobj = Objdistance;
					for (int i = (Ist.Count/2 + 1); i < Ist.Count; i++)
					{
						if(IsTween)
							iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + mobj,"easeType",iTween.EaseType.linear, "time", 1f));
						else
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + mobj, Ist[i].transform.position.z);
						mobj = mobj+Objdistance;
					}
				}
			}
				break;
			}
		}
		else
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
	}
	
	//主要：原列表  初始值列表  加数值列表
	private void SumTargetList(List<GameObject> MainIst, List<GameObject> FristTargetIst, List<GameObject> SecondTargetIst) {
		
		// Orders the answer objects as full rows of 5 from the first list, then full rows from the
		// second, then the first list's leftovers, then the second's. For 7 + 8 that is
		// first[0..4], second[0..4], first[5..6], second[5..7]: 15 in all. A list shorter than 5
		// skips the full-row pass and is added whole with the leftovers.
		if(FristTargetIst.Count>=m_ARowNumber)
			for(int i = 0;i<(FristTargetIst.Count - FristTargetIst.Count % m_ARowNumber);i++){
				MainIst.Add (FristTargetIst[i]);
			}

		if(SecondTargetIst.Count>=m_ARowNumber)
			for(int i = 0;i<(SecondTargetIst.Count - SecondTargetIst.Count % m_ARowNumber);i++){
				MainIst.Add (SecondTargetIst[i]);
			}
		
		if(FristTargetIst.Count>=m_ARowNumber)
			for(int i = FristTargetIst.Count - FristTargetIst.Count % m_ARowNumber;i<FristTargetIst.Count;i++){
				MainIst.Add (FristTargetIst[i]);
			}
		else
			for(int i = 0;i<FristTargetIst.Count;i++){
				MainIst.Add (FristTargetIst[i]);
			}
		
		if(SecondTargetIst.Count>=m_ARowNumber)
			for(int i = SecondTargetIst.Count - SecondTargetIst.Count % m_ARowNumber;i<SecondTargetIst.Count;i++){
				MainIst.Add (SecondTargetIst[i]);
			}
		else
			for(int i = 0;i<SecondTargetIst.Count;i++){
				MainIst.Add (SecondTargetIst[i]);
			}
	}
	
	/// <summary>
	/// Copies every item across in order.
	/// </summary>
	private void SumTargetList(List<GameObject> MainIst, List<GameObject> TargetIst) {
		for (int i = 0; i < TargetIst.Count; i++) {
			MainIst.Add (TargetIst[i]);
		}
	}
	
	/// <summary>
	/// Removes SubtractNum items from the front; this needs SubtractNum ≤ Count, which holds
	/// because start values are at least 11 and amounts at most 9.
	/// </summary>
	private void SubTargetList(List<GameObject> TargetIst, int SubtractNum) {
		for (int i = 0; i < SubtractNum; i++) {
			TargetIst.RemoveAt (0);
		}
	}
	
	
	//机制

	private void RedoCurrentTest() {
		// Ignored mid-animation; otherwise it marks the attempt wrong and rebuilds the same
		// problem, since m_currentTest is unchanged.
		if (!m_duringAnimation) {
			ChangeiOSConfirmButton (false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}
	
	
	
	/// <summary>
	/// Tablet input takes two steps: a tap on a select target ("enter") previews the count and
	/// turns on the confirm button, and pressing the confirm button ("down") commits it.
	/// m_buttonName still names the last tapped target when the confirm arrives, because
	/// MouseActions never stores the confirm button there.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString) {
		switch (eventString) {
		case "enter":
			{
				if(m_buttonName.transform.parent.name == "PritGroup")
				{
					m_IsRefurbish = false;
					m_Panel.SetActive(false);
					
					// Clears the previous preview first, since a new tap may pick a smaller count.
					for(int i = 0;i<m_SelectTargetIst.Count;i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
					}
					
					m_buttonNumber = int.Parse(m_buttonName.name);
					m_IsRefurbish = true;
					m_Panel.SetActive(true);
					
					for(int i = 0;i<m_buttonNumber;i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
					}
					
					ChangeiOSConfirmButton(true);
				}
			}
			break;
		case "down":
			{
				if(sender == p_iOSConfirmButton)
				{
					// The commit mirrors the desktop "down" case and also turns the confirm button
					// off.
					m_duringAnimation = true;
					m_IsRefurbish = true;
					m_Panel.SetActive(true);
					// The panel fades to alpha 0 over 0.5 s.
					iTween.ColorTo(m_Panel, iTween.Hash("a", 0,"time", 0.5f));
					
					for(int i = 0;i<m_buttonNumber;i++)
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);

					HideUnnecessaryTarget();
					
					// At level 3 the number texts slide 1 unit outward over 0.8 s, and ClickInvoke
					// runs when the start-value text arrives; other levels continue at once.
					if(m_currentLevel == 3)
					{
						iTween.MoveTo(m_InitialTextMesh, iTween.Hash("x",m_InitialTextMesh.transform.position.x - 1f, "time", 0.8f,"easetype",iTween.EaseType.linear,"oncomplete", "ClickInvoke","oncompletetarget", gameObject));
						if(m_CurrentArithmeticsType[m_currentTest] == 0)
						{	
							iTween.MoveTo(m_MinuendTextMesh, iTween.Hash("x",m_MinuendTextMesh.transform.position.x + 1f, "time", 0.8f,"easetype",iTween.EaseType.linear));
						}
						else if(m_CurrentArithmeticsType[m_currentTest] == 1)
						{
							iTween.MoveTo(m_AugendTextMesh, iTween.Hash("x",m_AugendTextMesh.transform.position.x + 1f, "time", 0.8f,"easetype",iTween.EaseType.linear));
						}
					}
					else
					{
						ClickInvoke();
					}

					// Correct only when the chosen count equals the answer list size, so 13 - 4
					// needs target "9".
					m_currentTestIsCorrect = m_SumTargetIst.Count == m_buttonNumber;
					ChangeiOSConfirmButton(false);
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Input is filtered in order. Everything is dropped mid-animation, then the base class handles
	/// it, and handling stops if blocked. After the redo check, senders parented to the status bar
	/// are ignored, and the sender is stored unless it is the confirm button.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		
		if (m_duringAnimation)
			return;
		
		base.MouseActions (sender, eventString);
		
		if (p_blocked)
			return;
		if (sender == p_redo && eventString == "down")
			RedoCurrentTest ();
		// disable player clicking on hud and iOS button or tablet.
		if (sender.transform.parent == p_statusBar.transform)
			return;
		// enable the tapping tiles
		if (sender != p_iOSConfirmButton)
			m_buttonName = sender;
		// Tablets use the tap-then-confirm path; other platforms react to hover and click
		// directly.
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		}
		else {
			switch (eventString) {
			// Hover highlights targets 1 to N (Enter on, Idle off) and shows the panel; "exit"
			// undoes it for the target being left.
			case "enter":
			{
				if(m_buttonName.transform.parent.name == "PritGroup")
				{
					m_buttonNumber = int.Parse(m_buttonName.name);
					m_IsRefurbish = true;
					m_Panel.SetActive(true);
					
						for(int i = 0;i<m_buttonNumber;i++)
						{
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
							m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
						}
					
				}
			}
			break;
			
			case "exit":
			{
				if(m_buttonName.transform.parent.name == "PritGroup")
				{
					m_IsRefurbish = false;
					m_Panel.SetActive(false);
					// The count is re-read from the name of the target being left, which is the
					// one highlighted on "enter".
					for(int i = 0;i<int.Parse(m_buttonName.name);i++){
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
					}
				}
			}
			break;
			
			// A click commits at once, with no confirm step.
			case "down":
			{				
				
				if(m_buttonName.transform.parent.name == "PritGroup")
				{
					m_buttonNumber = int.Parse(m_buttonName.name);
					m_IsRefurbish = true;
					m_Panel.SetActive(true);
					iTween.ColorTo(m_Panel, iTween.Hash("a", 0,"time", 0.5f));
					
						for(int i = 0;i<m_buttonNumber;i++){
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					}
					HideUnnecessaryTarget();
					
					if(m_currentLevel == 3)
					{
						iTween.MoveTo(m_InitialTextMesh, iTween.Hash("x",m_InitialTextMesh.transform.position.x - 1f, "time", 0.8f,"easetype",iTween.EaseType.linear,"oncomplete", "ClickInvoke","oncompletetarget", gameObject));
						if(m_CurrentArithmeticsType[m_currentTest] == 0)
						{	
							iTween.MoveTo(m_MinuendTextMesh, iTween.Hash("x",m_MinuendTextMesh.transform.position.x + 1f, "time", 0.8f,"easetype",iTween.EaseType.linear));
						}
						else if(m_CurrentArithmeticsType[m_currentTest] == 1)
						{
							iTween.MoveTo(m_AugendTextMesh, iTween.Hash("x",m_AugendTextMesh.transform.position.x + 1f, "time", 0.8f,"easetype",iTween.EaseType.linear));
						}
					}
					else
					{
						ClickInvoke();
					}

					m_currentTestIsCorrect = m_SumTargetIst.Count == m_buttonNumber;
				}
			}
				break;
			}
		}
	}
	
	/// <summary>
	/// Moves every shelf under m_ShelfGroup before the objects start moving, so shelves stay behind
	/// instead of travelling with their targets; then branches on the problem type.
	/// </summary>
	private void ClickInvoke() {
		for(int i = 0;i<m_ShelfIst.Count;i++)
		{
			m_ShelfIst[i].transform.parent = m_ShelfGroup.transform;
		}
		
		if(m_CurrentArithmeticsType[m_currentTest] == 1)
		{
			ClickAddtionEventInvoke ();
		}
		else if(m_CurrentArithmeticsType[m_currentTest] == 0)
		{
			ClickSubtractionEventInvoke ();
		}
	}
	
	/// <summary>
	/// Locks input and splits the answer. Select targets past N disappear. If N is below the
	/// answer, the first N answer objects pair with the Dot children of targets 1 to N and the rest
	/// go to the error list; otherwise every answer object gets a dot. The error goal goes one step
	/// past the last filled slot: answer 12 with N 9 gives x = -6.9 + 10 * 0.6 = -0.9.
	/// </summary>
	private void HideUnnecessaryTarget() {
		m_duringAnimation =true;

		for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++) {
			m_SelectTargetIst[i].SetActive(false);
		}
		
		if(m_buttonNumber < m_SumTargetIst.Count)
		{
			for(int i = 0;i<m_buttonNumber;i++)
			{
				m_SelectRightIst.Add(m_SumTargetIst[i]);
				m_MoveAfterPosIst.Add(m_SelectTargetIst[i].transform.Find("Dot").gameObject);
			}
			for(int i = m_buttonNumber;i<m_SumTargetIst.Count;i++){
				m_ErrorSelectRightIst.Add(m_SumTargetIst[i]);
			}
			m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SelectRightIst.Count + 1) * m_targetBorderX, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY/2, 0);
		}
		else
		{
			for(int i = 0;i<m_SumTargetIst.Count;i++)
			{
				m_SelectRightIst.Add(m_SumTargetIst[i]);
				m_MoveAfterPosIst.Add(m_SelectTargetIst[i].transform.Find("Dot").gameObject);
			}
			m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SumTargetIst.Count + 1) * m_targetBorderX, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY/2, 0);
		}
	}
	
	/// <summary>
	/// Fades the equation text out over 0.5 s and, after a 0.5 s delay, fades the rows that were
	/// shown as text back in from alpha 0, shelves included. After 1.5 s, InvokeClickAndStartAI
	/// starts moving the answer.
	/// </summary>
	private void ClickAddtionEventInvoke() {
		iTween.ColorTo(m_EquationGroup, iTween.Hash("a", 0, "time",0.5f));
		if(m_currentLevel == 3)
		{
			for (int i = 0; i < m_InitialTargetIst.Count; i++) {
				m_InitialTargetIst[i].SetActive(true);
				iTween.ColorFrom(m_InitialTargetIst[i], iTween.Hash("a" , 0, "time", 0.5f, "delay", 0.5f));
				iTween.ColorFrom(m_ShelfIst[i], iTween.Hash("a" , 0, "time", 0.5f, "delay", 0.5f));
			}
			for (int i = 0; i < m_AugendTargetIst.Count; i++) {
				m_AugendTargetIst[i].SetActive(true);
				iTween.ColorFrom(m_AugendTargetIst[i], iTween.Hash("a" , 0, "time", 0.5f, "delay", 0.5f));
				iTween.ColorFrom(m_ShelfIst[i+m_InitialTargetIst.Count], iTween.Hash("a" , 0, "time", 0.5f, "delay", 0.5f));
			}
		}
		else
		{
			if(m_AdditionReplaceType[m_currentTest] == 0)
			{
				for (int i = 0; i < m_InitialTargetIst.Count; i++) {
					m_InitialTargetIst[i].SetActive(true);
					iTween.ColorFrom(m_InitialTargetIst[i], iTween.Hash("a" , 0, "time", 0.5f, "delay", 0.5f));
					iTween.ColorFrom(m_ShelfIst[i], iTween.Hash("a" , 0, "time", 0.5f, "delay", 0.5f));
				}
			}
			else if(m_AdditionReplaceType[m_currentTest] == 1)
			{
				for (int i = 0; i < m_AugendTargetIst.Count; i++) {
					m_AugendTargetIst[i].SetActive(true);
					iTween.ColorFrom(m_AugendTargetIst[i], iTween.Hash("a" , 0, "time", 0.5f, "delay", 0.5f));
					iTween.ColorFrom(m_ShelfIst[i+m_InitialTargetIst.Count], iTween.Hash("a" , 0, "time", 0.5f, "delay", 0.5f));
				}
			}
		}
		// Invoke calls the method by name, so renaming InvokeClickAndStartAI would silently stop
		// this step.
		Invoke("InvokeClickAndStartAI",1.5f);
	}
	
	/// <summary>
	/// Cut targets have no shelves, so only the start value's shelves fade in, and only at level 3;
	/// MoveCutTargetList starts its moves after 1.5 s.
	/// </summary>
	private void ClickSubtractionEventInvoke() {
		iTween.ColorTo (m_EquationGroup, iTween.Hash ("a", 0, "time", 0.5f));
		
		if(m_currentLevel == 3)
		{
			for (int i = 0; i < m_InitialTargetIst.Count; i++) {
				m_InitialTargetIst[i].SetActive(true);
				iTween.ColorFrom(m_InitialTargetIst[i], iTween.Hash("a" , 0, "time", 0.5f, "delay", 0.5f));
				iTween.ColorFrom(m_ShelfIst[i], iTween.Hash("a" , 0, "time", 0.5f, "delay", 0.5f));
			}
			for (int i = 0; i < m_MinuendTargetIst.Count; i++) {
				m_MinuendTargetIst[i].SetActive(true);
				iTween.ColorFrom(m_MinuendTargetIst[i], iTween.Hash("a" , 0, "time", 0.5f, "delay", 0.5f));
			}
		}
		else
		{
			for (int i = 0; i < m_MinuendTargetIst.Count; i++) {
				m_MinuendTargetIst[i].SetActive(true);
				iTween.ColorFrom(m_MinuendTargetIst[i], iTween.Hash("a" , 0, "time", 0.5f, "delay", 0.5f));
			}
		}
		StartCoroutine (MoveCutTargetList (m_MinuendTargetIst, m_InitialTargetIst, 1.5f));
	}
	
	
	/// <summary>
	/// After DelayTime, sends each cut target onto the start object with the same index, row by
	/// row. The first row waits 0.5 s and each later row 2 s more: 7 cut targets move indices 0-4
	/// at 0.5 s and 5-6 at 2.5 s. Each arrival calls DelayCutTargetRise with its index.
	/// </summary>
	private IEnumerator MoveCutTargetList(List<GameObject> Ist, List<GameObject> targetIst, float DelayTime) {
		
		yield return new WaitForSeconds(DelayTime);
		
		// Runs Count/5 + 1 passes, so a count that is a multiple of 5 ends with a pass that moves
		// nothing.
		for (int i = 0; i < Ist.Count / m_ARowNumber + 1; i++) {
			if(i == 0)
				m_delayMoveTime = m_delayMoveTime + 0.5f;
			else
				m_delayMoveTime = m_delayMoveTime + 2f;
			for (int j = 0; j < m_ARowNumber; j++) {
				if(i * m_ARowNumber + j < Ist.Count){
					iTween.MoveTo(Ist[i * m_ARowNumber + j], iTween.Hash("position", targetIst[i * m_ARowNumber + j].transform.position, "time", 0.5f,"delay",m_delayMoveTime,"easetype",iTween.EaseType.linear,"oncomplete", "DelayCutTargetRise" , "oncompleteparams", i * m_ARowNumber + j , "oncompletetarget",gameObject));
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the cut target's balloon growing in from 1.5 times scale and lifts the start object's
	/// Target sprite to sorting order 10. After 1.2 s the pair flies up to y 6.5 in 0.8 s. Only the
	/// highest index, which is in the latest row, hands on to InvokeClickAndStartAI when it leaves.
	/// </summary>
	private void DelayCutTargetRise(int ObjNumber){
		m_MinuendTargetIst [ObjNumber].transform.Find ("Balloon").gameObject.SetActive (true);
		iTween.ScaleFrom (m_MinuendTargetIst [ObjNumber].transform.Find ("Balloon").gameObject, iTween.Hash ("scale", new Vector3 (1.5f, 1.5f, 1.5f), "time", 1, "easetype", iTween.EaseType.easeInOutBack));
		m_InitialTargetIst [ObjNumber].transform.Find ("Target").GetComponent<SpriteRenderer> ().sortingOrder = 10;
		if(ObjNumber == m_MinuendTargetIst.Count - 1){
			iTween.MoveTo (m_InitialTargetIst [ObjNumber], iTween.Hash ("y", 6.5f, "time", 0.8f, "delay", 1.2f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (m_MinuendTargetIst [ObjNumber], iTween.Hash ("y", 6.5f, "time", 0.8f, "delay", 1.2f, "easetype", iTween.EaseType.linear,"oncomplete","InvokeClickAndStartAI","oncompletetarget" , gameObject));
		}else{
			iTween.MoveTo (m_InitialTargetIst [ObjNumber], iTween.Hash ("y", 6.5f, "time", 0.8f, "delay", 1.2f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (m_MinuendTargetIst [ObjNumber], iTween.Hash ("y", 6.5f, "time", 0.8f, "delay", 1.2f, "easetype", iTween.EaseType.linear));
		}
	}
	
	/// <summary>
	/// After 0.5 s, lines the items up from the goal object's position, one border step apart along
	/// x (or y when Vertical), each move taking 1 s.
	/// </summary>
	private IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to, bool Vertical) {
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < Ist.Count; i++) {
			if (Vertical)
				iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x , "y", to.transform.position.y + i * m_targetBorderY, "time", 1));
			else
				iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i * m_targetBorderX, "y", to.transform.position.y, "time", 1));
		}
	}
	
	/// <summary>
	/// Moves each object that fits the count onto its paired select dot while shrinking its Target
	/// child to half scale. Objects move in rows of 5, each row starting 0.5 s after the previous.
	/// Ist and targetIst must be the same length, which HideUnnecessaryTarget ensures, and only the
	/// last object's arrival calls JudgeResult.
	/// </summary>
	private IEnumerator ClickAndStartAI(List<GameObject> Ist, List<GameObject> targetIst, float DelayTime) {
		
		yield return new WaitForSeconds(DelayTime);
		
		for(int i = 0;i<Ist.Count/m_ARowNumber+1;i++)
		{
			if(i==0)
				m_delayMoveTime = m_delayMoveTime + 0.5f;
			else
				m_delayMoveTime = m_delayMoveTime + 0.5f;
			for(int j = 0;j<m_ARowNumber;j++)
			{
				if(i*m_ARowNumber+j<Ist.Count)
				{
					if(i * m_ARowNumber + j == Ist.Count - 1)
					{	
						iTween.MoveTo(Ist[i*m_ARowNumber+j], iTween.Hash("position",targetIst[i*m_ARowNumber+j].transform.position,"time",1,"delay",m_delayMoveTime ,"easetype",iTween.EaseType.linear,"oncomplete","JudgeResult","oncompletetarget", gameObject));
						iTween.ScaleTo(Ist[i*m_ARowNumber+j].transform.Find("Target").gameObject, iTween.Hash("scale",new Vector3(0.5f,0.5f,0.5f),"time",1,"delay",m_delayMoveTime , "easetype", iTween.EaseType.easeInBack));
					}
					else
					{
						iTween.MoveTo(Ist[i*m_ARowNumber+j], iTween.Hash("position",targetIst[i*m_ARowNumber+j].transform.position,"time",1,"delay",m_delayMoveTime ,"easetype",iTween.EaseType.linear));
						iTween.ScaleTo(Ist[i*m_ARowNumber+j].transform.Find("Target").gameObject, iTween.Hash("scale",new Vector3(0.5f,0.5f,0.5f),"time",1,"delay",m_delayMoveTime , "easetype", iTween.EaseType.easeInBack));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Resets m_delayMoveTime, which MoveCutTargetList may already have raised, so the next batch
	/// counts from zero.
	/// </summary>
	private void InvokeClickAndStartAI(){
		m_delayMoveTime = 0;
		for(int i = 0;i<m_ShelfIst.Count;i++)
		{
			m_ShelfIst[i].transform.parent = m_ShelfGroup.transform;
			// Shelves drop to sorting order 2 so moving objects draw over them.
			m_ShelfIst[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
		}
		
		// With a count of zero there are no objects to move and no arrival to call JudgeResult, so
		// it goes straight to InvokeFinish as an error.
		if(m_buttonNumber == 0)
		{
			m_IsError = true;
			Invoke("InvokeFinish",0.5f);
		}
		else{
			StartCoroutine(ClickAndStartAI(m_SelectRightIst, m_MoveAfterPosIst, 0f));
		}
	}
	
	private void InvokeJudgeResult() {
		
	}

	/// <summary>
	/// A count that is too small sets the error flag and runs the conveyor, and an exact count runs
	/// it too. A count that is too large skips the conveyor and finishes without the error flag;
	/// correctness was already stored on commit.
	/// </summary>
	private void JudgeResult(){
		if(m_buttonNumber < m_SumTargetIst.Count)
		{
			m_IsError = true;
			Invoke("MoveMachine",0.5f);
		}
		else if(m_buttonNumber == m_SumTargetIst.Count)
			Invoke("MoveMachine",0.5f);
		else if(m_buttonNumber > m_SumTargetIst.Count)
		{
			InvokeFinish();
		}
	}
	
	/// <summary>
	/// Slides the conveyor, the placed objects and the select strip 16 units right at speed 4,
	/// about 4 s, while objects in the error list stay put. The strip's completion calls
	/// InvokeFinish.
	/// </summary>
	private void MoveMachine() {
		iTween.MoveBy(m_Machine_Conveyor, iTween.Hash("x",16,"speed",4,"easetype",iTween.EaseType.linear));
		for(int i = 0;i<m_SelectRightIst.Count;i++)
		{
			iTween.MoveBy(m_SelectRightIst[i], iTween.Hash("x",16,"speed", 4,"easetype" , iTween.EaseType.linear));
		}
		iTween.MoveBy(m_SelectTargetGroup,iTween.Hash("x",16,"speed" , 4,"easetype" , iTween.EaseType.linear,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
	}
	
	/// <summary>
	/// On the error path, the leftover answer objects are lined up from m_ErrorGoalDot, and Finish
	/// waits 2 s so they can arrive.
	/// </summary>
	private void InvokeFinish() {
		if(m_IsError)
		{
			StartCoroutine(MoveTargetList(m_ErrorSelectRightIst, m_ErrorGoalDot, false));
			Invoke("Finish", 2);
			
		}
		else
			Invoke ("Finish", 0.5f);
	}
	
	/// <summary>
	/// A correct attempt advances m_currentTest and passes the completed fraction, 3 / 7 ≈ 0.43
	/// after the third problem. A wrong one leaves m_currentTest unchanged and shows the beacon.
	/// </summary>
	private void Finish() {
		
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float nextLevel = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (nextLevel);
		} else {
			UpdatePlayerOnSuccess ();
			p_beaconMiddle.SetActive (true);
			FailedEffect ();
			UpdateStatusBarOnFailure ();
		}
	}
	
	/// <summary>
	/// The beacon points at the error goal when objects were left over, otherwise 0.5 right of the
	/// strip's start.
	/// </summary>
	private void FailedEffect() {
		if (m_IsError)
			p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
		else
			p_beaconMiddle.transform.position = m_SelectTargetGoalDot.transform.position + new Vector3 (0.5f, 0, 0);
	}
	
	/// <summary>
	/// Destroys the problem's containers and objects and empties every list. The emptying is needed
	/// because InitTarget, InitSelectTarget and the commit code only append. Goal dots and
	/// FunctionGot are kept for reuse.
	/// </summary>
	private void ClearALLTarget() {
		if(m_EquationGroup != null)
			Destroy (m_EquationGroup);
		
		if (m_TargetGroup != null)
			Destroy (m_TargetGroup);
		
		if(m_CutTargetGroup != null)
			Destroy (m_CutTargetGroup);
		
		if(m_OperatorTextMesh != null)
			Destroy (m_OperatorTextMesh);
		
		if(m_InitialTextMesh != null)
			Destroy (m_InitialTextMesh);
		
		if(m_MinuendTextMesh != null)
			Destroy (m_MinuendTextMesh);
		
		if(m_AugendTextMesh != null)
			Destroy (m_AugendTextMesh);
		
		if(m_Panel != null)
			Destroy (m_Panel);
		
		if (m_SelectTargetGroup != null)
			Destroy (m_SelectTargetGroup);
		
		if (m_Machine != null)
			Destroy (m_Machine);
		
		if (m_ShelfGroup != null)
			Destroy (m_ShelfGroup);
		
		m_SelectTargetIst.Clear ();
		
		m_InitialTargetIst.Clear ();
		m_MinuendTargetIst.Clear ();
		m_AugendTargetIst.Clear ();
		m_SumTargetIst.Clear ();
		m_SelectRightIst.Clear ();
		m_ErrorSelectRightIst.Clear ();
		m_MoveAfterPosIst.Clear ();
		m_ErrorDotIst.Clear ();
		m_ShelfIst.Clear ();
	}
	
	/// <summary>
	/// Resets the input lock, panel tracking, error flag and delay accumulator, then rebuilds the
	/// problem at m_currentTest.
	/// </summary>
	protected override void NewTest() {
		ClearALLTarget();
		m_IsRefurbish = false;
		m_duringAnimation = false;
		m_IsError = false;
		m_delayMoveTime = 0;
		BuildSectionUI();
	}
	
	
	/// <summary>
	/// The OneRow modes are handled by the four-argument ArrangeTarget, the MoreRowFixedNum modes
	/// by the six-argument one, and the Centre modes by CentreArrangeTarget.
	/// </summary>
	private enum ArrangeType {
		OneRowRandomNumHorizontal,
		OneRowRandomNumVertical,
		CentreArrangeHorizontal,
		CentreArrangeVertical,
		MoreRowFixedNumHorizontal,
		MoreRowFixedNumVertical,
	}
}
