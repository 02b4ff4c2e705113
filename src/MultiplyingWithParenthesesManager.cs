/*
 * Runs one section of an expansion exercise in which a bracketed sum of letter units, such as a
 * multiplier of 3 on 2a + b, is turned into loose unit sprites and compared with a count the
 * player picks. Start loads prefabs, generates coefficients for every test of the current level
 * and builds the scene. Committing a pick starts a chain of Invoke and iTween callbacks that
 * expands each term, merges plus signs, stacks copies for each multiplier row and moves the
 * produced copies onto the picked slots. EndJudge then splits the copies into right and error sets
 * and Finish reports the result. NewTest destroys the per-test objects and rebuilds from the same
 * arrays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Overrides LoadAssetBundle, InitGameVariables, BuildSectionUI, MouseActions and NewTest from
/// SectionManager, and relies on the base-class fields p_assetBundle, p_player, p_blocked, p_redo,
/// p_statusBar, p_iOSConfirmButton and p_beaconMiddle.
/// </summary>
public class MultiplyingWithParenthesesManager : SectionManager 
{

	#region 控制参数

	/// <summary>
	/// Last object the player interacted with, other than the confirm button. Its name is parsed as
	/// the click count, so it must be a select item or the cancel button when that parse runs.
	/// </summary>
	private GameObject m_buttonName;
	
	/// <summary>
	/// Count the player chose: 0 through the cancel button, or k through the select item named k.
	/// Read by the highlight loops, HideUnnecessaryTarget and TidyRightTarget.
	/// </summary>
	private int m_ClickNumber;

	private int m_maxResult = 10;

	/// <summary>
	/// Number of tests in the section. It sizes every per-test array and is the denominator of the
	/// progress ratio in Finish.
	/// </summary>
	private int m_maxTest = 7;

	/// <summary>
	/// Copied from GameController in InitGameVariables and used to choose one of the generation
	/// branches 0 to 4.
	/// </summary>
	private int m_currentLevel;

	/// <summary>
	/// Row index into every per-test array. Only Finish advances it, and only on a correct answer,
	/// so a failed test is rebuilt with the same numbers.
	/// </summary>
	private int m_currentTest;

	private bool m_currentTestIsCorrect;

	/// <summary>
	/// Set when a pick is committed. While it is set, MouseActions and RedoCurrentTest ignore
	/// input. Only NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;

	/// <summary>
	/// Width and height of the target's Idle sprite at prefab scale, measured once in
	/// InitBackGround. Spacing code multiplies the width by m_TargetChangeScale.
	/// </summary>
	private float m_targetBorderX;

	private float m_targetBorderY;
	
	/// <summary>
	/// Scale given to equation targets and produced copies. MoveRightTargetList tweens them back to
	/// scale 1 when they land on the select slots.
	/// </summary>
	private float m_TargetChangeScale = 0.7f;
	
	/// <summary>
	/// Small upward shift applied to brackets and plus signs so they line up with the digit text.
	/// </summary>
	private float m_SignOffsetY = 0.065f;

	/// <summary>
	/// Exclusive upper bound passed to the integer Random.Range, so counts drawn with it reach at
	/// most 5.
	/// </summary>
	private int m_NumberMax = 6;

	/// <summary>
	/// Positions of the augend targets inside m_ArrangeEquationTargetIst. The merge steps use them
	/// to slide only the elements that come after the augend.
	/// </summary>
	private int TempAugTargetIndex_A;
	
	private int TempAugTargetIndex_B;

	/// <summary>
	/// Layout modes. ArrangeTarget handles the OneRow and MoreRow cases, and CentreArrangeTarget
	/// handles the Centre cases.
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

	#endregion

	
	#region 游戏数据

	/// <summary>
	/// Number of selectable items per test: 10, 16 or 20 depending on the level.
	/// </summary>
	private int[] m_SelectTargetNumbers;

	/// <summary>
	/// 1 when equation A (or B, below) is built for that test, 0 when it is not.
	/// </summary>
	private int[] m_IsEquation_A;
	
	private int[] m_IsEquation_B;
	
	/// <summary>
	/// Used by levels 3 and 4: 0 puts the bracketed term in A, 1 puts it in B.
	/// </summary>
	private int[] m_MainEquations;
	
	/// <summary>
	/// Level 0 only: 0 means a multiplier on a single bare target, 1 means a coefficient with
	/// multiplier 1.
	/// </summary>
	private int[] m_EquationStarts_A;
	
	private int[] m_EquationStarts_B;
	
	/// <summary>
	/// Per-test coefficients for each equation. A term value of 0 hides the term, 1 shows only the
	/// target, and more than 1 shows the number plus the target. A multiplier above 1 also shows
	/// the brackets.
	/// </summary>
	private int[] m_AddendTextNumbers_A;

	private int[] m_AugendTextNumbers_A;

	private int[] m_MultipierTextNumbers_A;

	private int[] m_AddendTextNumbers_B;
	
	private int[] m_AugendTextNumbers_B;

	private int[] m_MultipierTextNumbers_B;

	/// <summary>
	/// Per-test index into m_TargetUnitIst, giving the letter shown on every target of that test.
	/// </summary>
	private int[] m_TargetUnitIndexs;

	/// <summary>
	/// Scratch values for the rejection loops in InitGameVariables.
	/// </summary>
	private int TempTargetUnitIndexs;

	private int TempMultipierTextNumbers_A;
	
	private int TempMultipierTextNumbers_B;

	#endregion


	#region 预设件定义

	/// <summary>
	/// Prefabs filled by LoadAssetBundle. Every scene object in the class is instantiated from
	/// them.
	/// </summary>
	private GameObject m_CupboardPrefab;
	
	private GameObject m_EquationPrefab;

	private GameObject m_SelectTargetPrefab;
	
	private GameObject m_TargetPrefab;

	private GameObject m_GroundPrefab;

	private GameObject m_CancelButtonPrefab;

	private GameObject m_FunctionGotPrefab;

	private GameObject m_TextMeshPrefab;

	private GameObject m_NumberPanelPrefab;

	#endregion

	#region 物体定义

	/// <summary>
	/// Container whose named children serve as layout anchors. It is created once and survives
	/// ClearALLTarget.
	/// </summary>
	private GameObject m_FunctionGot;

	private GameObject m_Ground;

	private GameObject m_Cupboard;
	
	private GameObject m_Cupboard_Shelf;

	/// <summary>
	/// Scratch references to the most recently created select item and produced target inside their
	/// creation loops.
	/// </summary>
	private GameObject m_SelectTarget;

	private GameObject m_Target;

	private GameObject m_CancelButton;

	/// <summary>
	/// Popup showing the current count above the hovered or picked item, along with its text child.
	/// </summary>
	private GameObject m_NumberPanel;

	private GameObject m_NumberPanelText;

	/// <summary>
	/// References into the instantiated equation prefabs. They are rebound each test by
	/// InitEquation_A_Data and InitEquation_B_Data.
	/// </summary>
	private GameObject m_Equation_A;

	private GameObject m_MultiplierText_A;

	private GameObject m_BracketLeftText_A;
	
	private GameObject m_BracketRightText_A;

	private GameObject m_AddendText_A;

	private GameObject m_AddendTarget_A;

	private GameObject m_PlusSignText_A;
	
	private GameObject m_AugendText_A;
	
	private GameObject m_AugendTarget_A;

	private GameObject m_Equation_B;

	private GameObject m_MultiplierText_B;

	private GameObject m_BracketLeftText_B;
	
	private GameObject m_BracketRightText_B;

	private GameObject m_AddendText_B;

	private GameObject m_AddendTarget_B;

	private GameObject m_PlusSignText_B;
	
	private GameObject m_AugendText_B;
	
	private GameObject m_AugendTarget_B;

	/// <summary>
	/// Standalone plus sign placed between equation A and equation B. It is created only when B
	/// exists.
	/// </summary>
	private GameObject m_PlusSignText;

	#endregion

	#region 物体集合
	
	/// <summary>
	/// Unit copies spawned by InitTarget when a term's number is greater than 1, one list for each
	/// term of each equation.
	/// </summary>
	private List<GameObject> m_AddendTargetIst_A = new List<GameObject>();
	
	private List<GameObject> m_AugendTargetIst_A = new List<GameObject>();

	/// <summary>
	/// Row parents (MulTarget objects) created by InitEquationTarget, one per multiplier step. Row
	/// 0 is the lowest.
	/// </summary>
	private List<GameObject> m_MultiplierTextIst_A = new List<GameObject>();

	private List<GameObject> m_AddendTargetIst_B = new List<GameObject>();
	
	private List<GameObject> m_AugendTargetIst_B = new List<GameObject>();
	
	private List<GameObject> m_MultiplierTextIst_B = new List<GameObject>();

	/// <summary>
	/// Template for one multiplier row: left bracket, the term targets and right bracket, in
	/// display order.
	/// </summary>
	private List<GameObject> m_ArrangeEndEquationTargetIst_A = new List<GameObject>();

	private List<GameObject> m_ArrangeEndEquationTargetIst_B = new List<GameObject>();

	/// <summary>
	/// Visible equation elements in left-to-right display order. Their indices decide which
	/// elements slide left or right as terms expand.
	/// </summary>
	private List<GameObject> m_ArrangeEquationTargetIst = new List<GameObject>();

	/// <summary>
	/// Select items in name order, so index i holds the item named i + 1.
	/// </summary>
	private List<GameObject> m_SelectTargetIst = new List<GameObject>();

	/// <summary>
	/// Every unit copy left after expansion, collected in TidyProduceTarget. It is split into
	/// m_SelectTargetRightIst and m_SelectTargetErrorIst.
	/// </summary>
	private List<GameObject> m_ProduceTargetIst = new List<GameObject>();

	private List<GameObject> m_SelectTargetRightIst = new List<GameObject>();

	private List<GameObject> m_SelectTargetErrorIst = new List<GameObject>();

	/// <summary>
	/// Letters drawn on targets. It must hold at least two entries for the per-test letter loop to
	/// end.
	/// </summary>
	private List<string> m_TargetUnitIst = new List<string>();

	#endregion

	#region 游戏显示节点

	/// <summary>
	/// Per-test roots. Destroying them in ClearALLTarget removes everything parented under them,
	/// and FinalMoveTarget fades and deactivates three of them.
	/// </summary>
	private GameObject m_SelectTargetGroup;

	private GameObject m_EquationGroup;
	
	private GameObject m_ProduceTargetGroup;

	private GameObject m_ProduceRightTargetGroup;

	private GameObject m_NumberTextGroup;

	/// <summary>
	/// Cached anchor children of m_FunctionGot. Their positions are reset by InitPritAndAllDot and
	/// read as layout origins.
	/// </summary>
	private GameObject m_EquationGoalDot;

	private GameObject m_CupboardGoalDot;

	private GameObject m_CupboardFloorGoalDot;

	private GameObject m_CancelButtonGoalDot;

	private GameObject m_SelectTargetGoalDot;

	private GameObject m_NumberPanelGoalDot;

	#endregion

	#region 线
	
	/// <summary>
	/// m_listLines holds the live Vectrosity lines so ClearLine can remove them. m_linePos is a
	/// two-point buffer reused for every line.
	/// </summary>
	private VectorLine m_line;

	private List<VectorLine>  m_listLines = new List<VectorLine>();

	private List<Vector2> m_linePos = new List<Vector2>() {Vector2.zero, Vector2.zero };

	/// <summary>
	/// Flags read by Update. While one is true, lines from that term's number or multiplier to its
	/// copies are redrawn each frame.
	/// </summary>
	private bool m_AddendLine_A;

	private bool m_AugendLine_A;

	private bool m_MultiplierLine_A;

	private bool m_AddendLine_B;

	private bool m_AugendLine_B;

	private bool m_MultiplierLine_B;

	/// <summary>
	/// Line colour. The same RGB values tint the plus signs during the merge steps.
	/// </summary>
	private Color32 m_LineColor = new Color32(60, 120, 210, 255);

	#endregion


	#region 背景定义

	/// <summary>
	/// Background prefab and the scene objects it is applied to.
	/// </summary>
	private GameObject m_BackGroundPrefab;
	
	private GameObject m_BackGround;
	
	private GameObject m_BackGroundTop;

	#endregion

	#region 场景初始化

	/// <summary>
	/// The order matters. Prefabs must be loaded before InitAllfont edits them. InitBackGround must
	/// fill the letter list and measure target size before InitGameVariables draws letter indexes
	/// and before BuildSectionUI lays anything out.
	/// </summary>
	private void Start () 
	{
		BuildCommonUI();
		m_currentTest = 0;
		LoadAssetBundle();
		InitAllfont();
		InitBackGround();
		InitGameVariables();
		BuildSectionUI();
	}

	/// <summary>
	/// Redraws connector lines every frame so they follow tweening objects. Addend and augend lines
	/// run from 0.5 below the number text to the top edge of each copy (half a target height above
	/// its centre). Multiplier lines run from 0.2 right of the multiplier text to each row origin.
	/// Each SetLine call first clears every line, and the animation chain switches these flags on
	/// one at a time.
	/// </summary>
	private void Update()
	{
		if (!p_blocked)
		{
			if(m_AddendLine_A)
			{
				SetLine(m_AddendText_A,m_AddendTargetIst_A,0,-0.5f,0,m_targetBorderY/2);
			}
			if(m_AugendLine_A)
			{
				SetLine(m_AugendText_A,m_AugendTargetIst_A,0,-0.5f,0,m_targetBorderY/2);
			}
			if(m_MultiplierLine_A)
			{
				SetLine(m_MultiplierText_A,m_MultiplierTextIst_A,0.2f,0,0,0);
			}
			if (m_AddendLine_B)
			{
				SetLine(m_AddendText_B,m_AddendTargetIst_B,0,-0.5f,0,m_targetBorderY/2);
			}
			if(m_AugendLine_B)
			{
				SetLine(m_AugendText_B,m_AugendTargetIst_B,0,-0.5f,0,m_targetBorderY/2);
			}
			if(m_MultiplierLine_B)
			{
				SetLine(m_MultiplierText_B,m_MultiplierTextIst_B,0.2f,0,0,0);
			}
		}
	}
	#endregion


	#region 预设件加载

	/// <summary>
	/// Fetches each prefab by name from the bundle supplied by the base class. Every Instantiate in
	/// the class uses these fields, so this must run before InitAllfont and BuildSectionUI.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_CupboardPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplyingWithParenthesesManagerCupboard");
		
		m_EquationPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplyingWithParenthesesManagerEquation");
		
		m_SelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplyingWithParenthesesManagerSelectTarget");

		m_TargetPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplyingWithParenthesesManagerTarget");
		
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplyingWithParenthesesManagerGround");

		m_CancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplyingWithParenthesesManagerCancelButton");

		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplyingWithParenthesesManagerFunctionGot");

		m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplyingWithParenthesesManagerText");

		m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplyingWithParenthesesManagerNumberPanel");

		m_BackGroundPrefab =p_assetBundle.LoadAsset<GameObject>("BG_051104");
	}

	/// <summary>
	/// Assigns the shared font to the text prefab, to the equation prefab's text children and to
	/// the number panel text. The renderer material is set to the font's own material so the glyph
	/// texture matches. The prefab assets themselves are changed, so every later instance inherits
	/// the font.
	/// </summary>
	private void InitAllfont()
	{
		m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_EquationPrefab.transform.Find("MultiplierText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_EquationPrefab.transform.Find("MultiplierText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_EquationPrefab.transform.Find("BracketLeftText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_EquationPrefab.transform.Find("BracketLeftText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_EquationPrefab.transform.Find("AddendText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_EquationPrefab.transform.Find("AddendText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_EquationPrefab.transform.Find("AugendText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_EquationPrefab.transform.Find("AugendText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_EquationPrefab.transform.Find("BracketRightText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_EquationPrefab.transform.Find("BracketRightText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_NumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_NumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		
	}

	/// <summary>
	/// Reuses the existing scene object named Background and swaps its sprite for the prefab's
	/// sprite. When the prefab has a Top child, an overlay is added at sorting order 90 and placed
	/// so its top edge sits at y = 6. For example, a top sprite 2 units tall gets local y 5.
	/// </summary>
	private void ChangeBackGround(GameObject BG)
	{
		float sizeY = 6;
		
		m_BackGround = GameObject.Find ("Background");
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;
			
		if(BG.transform.Find("Top")!=null)
		{
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent <SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			m_BackGroundTop.transform.localPosition = new Vector3(0,sizeY - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y,0);
		}else 
		{
			Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	#endregion

	#region 游戏变量初始化

	/// <summary>
	/// Places the ground so its bottom edge sits at y = -6. For example, a ground 3 units tall is
	/// centred at -4.5. It also records the unscaled target size used by all spacing maths and
	/// fills the letter list that InitGameVariables draws from.
	/// </summary>
	private void InitBackGround()
	{
		float sizeY = 6;
		
		ChangeBackGround (m_BackGroundPrefab);

		m_Ground = Instantiate(m_GroundPrefab);
		m_Ground.name = "GreenGround";
		m_Ground.transform.localScale = new Vector3(1,1,1);
        m_Ground.transform.position = new Vector3(0,-sizeY + m_Ground.GetComponent<Renderer>().bounds.extents.y,0);

		m_FunctionGot = Instantiate(m_FunctionGotPrefab);
		m_FunctionGot.name = "FunctionGot";
		m_FunctionGot.transform.position = Vector3.zero;

		m_targetBorderX = m_TargetPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.x;
		m_targetBorderY = m_TargetPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.y;

		InitTargetUnit ();
	}

	/// <summary>
	/// Nine letters. Indexes stored in m_TargetUnitIndexs point into this list, so it must be
	/// filled before InitGameVariables runs.
	/// </summary>
	private void InitTargetUnit()
	{
		m_TargetUnitIst.Add("a");
		m_TargetUnitIst.Add("b");
		m_TargetUnitIst.Add("c");
		m_TargetUnitIst.Add("i");
		m_TargetUnitIst.Add("j");
		m_TargetUnitIst.Add("k");
		m_TargetUnitIst.Add("x");
		m_TargetUnitIst.Add("y");
		m_TargetUnitIst.Add("z");
	}

	#endregion

	#region 随机生成数据

	/// <summary>
	/// Fills every per-test array once per section. NewTest never calls this again, so a redo
	/// replays the same numbers. The integer Random.Range excludes its upper bound throughout.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_SelectTargetNumbers = new int[m_maxTest];

		m_MainEquations = new int[m_maxTest];
		m_EquationStarts_A = new int[m_maxTest];
		m_EquationStarts_B = new int[m_maxTest];
		m_IsEquation_A = new int[m_maxTest];
		m_IsEquation_B = new int[m_maxTest];
		m_AddendTextNumbers_A = new int[m_maxTest];
		m_AugendTextNumbers_A = new int[m_maxTest];
		m_MultipierTextNumbers_A = new int[m_maxTest];
		m_AddendTextNumbers_B = new int[m_maxTest];
		m_AugendTextNumbers_B = new int[m_maxTest];
		m_MultipierTextNumbers_B = new int[m_maxTest];

		m_TargetUnitIndexs = new int[m_maxTest];

		// Loop guards for the rejection loops that redraw a multiplier until the size cap holds.
		bool tempswitch2;
		bool tempswitch3;
		bool tempswitch4;

		for (int i = 0; i < m_maxTest; i++)
		{
			switch (m_currentLevel)
			{
			// Level 0 uses 10 items. A always exists and B half the time. Each equation is either
			// a multiplier of 2 to 5 on one bare target (4 applied to a) or a coefficient of 2 to
			// 5 with multiplier 1 (4a).
			case 0:
				m_SelectTargetNumbers[i] = 10;
				m_IsEquation_A[i] = 1;
				m_IsEquation_B[i] = Random.Range(0,2);
				m_EquationStarts_A[i] = Random.Range(0,2);

				if(m_IsEquation_A[i] ==1)
				{
					if(m_EquationStarts_A[i] == 0)
					{
						m_MultipierTextNumbers_A[i] = Random.Range(2,m_NumberMax);
						m_AddendTextNumbers_A[i] = 1;
						m_AugendTextNumbers_A[i] = 0;
					}else if(m_EquationStarts_A[i] == 1)
					{
						m_MultipierTextNumbers_A[i] = 1;
						m_AddendTextNumbers_A[i] = Random.Range(2,m_NumberMax);
						m_AugendTextNumbers_A[i] = 0;
					}
				}
				// When B is not chosen, its coefficients stay 0 from array creation, and the B
				// steps of the chain treat 0 as nothing to expand.
				if(m_IsEquation_B[i] ==1 )
				{
					m_EquationStarts_B[i]= Random.Range(0,2);
					if(m_IsEquation_B[i] ==1)
					{
						if(m_EquationStarts_B[i] == 0)
						{
							m_MultipierTextNumbers_B[i] = Random.Range(2,m_NumberMax);
							m_AddendTextNumbers_B[i] = 1;
							m_AugendTextNumbers_B[i] = 0;
						}else if(m_EquationStarts_B[i] == 1)
						{
							m_MultipierTextNumbers_B[i] = 1;
							m_AddendTextNumbers_B[i] = Random.Range(2,m_NumberMax);
							m_AugendTextNumbers_B[i] = 0;
						}
					}
				}
				break;
			// Level 1 uses A only, with augend 0 and addend 2 to 5. The multiplier of 2 to 5 is
			// redrawn until addend plus multiplier is at most 8. Addend 5 allows only 2 or 3. The
			// largest product is 4 × 4 = 16, which equals the item count. Multiplier 2 passes for
			// every addend, so the loop ends.
			case 1:
				m_SelectTargetNumbers[i] = 16;
				m_IsEquation_A[i] = 1;
				m_IsEquation_B[i] = 0;

				m_AugendTextNumbers_A[i] = 0;
				m_AddendTextNumbers_A[i] = Random.Range(2,m_NumberMax - m_AugendTextNumbers_A[i]);
				
				tempswitch2 = true;
				while(tempswitch2)
				{
					TempMultipierTextNumbers_A = Random.Range(2,6);
					if(m_AugendTextNumbers_A[i] + m_AddendTextNumbers_A[i] + TempMultipierTextNumbers_A<=8)
					{
						m_MultipierTextNumbers_A[i] = TempMultipierTextNumbers_A;
						tempswitch2 = false;
					}
				}
				m_MultipierTextNumbers_B[i] = 0;
				m_AddendTextNumbers_B[i] = 0;
				m_AugendTextNumbers_B[i] = 0;
				break;
			// Level 2 draws augend 1 to 4 and addend 1 to (5 - augend), so the sum is at most 5.
			// The multiplier of 1 to 5 is redrawn until sum plus multiplier is at most 8.
			// Multiplier 1 always passes. The largest product is sum 4 × multiplier 4 = 16.
			case 2:
				m_SelectTargetNumbers[i] = 16;
				m_IsEquation_A[i] = 1;
				m_IsEquation_B[i] = 0;
				
				m_AugendTextNumbers_A[i] = Random.Range(1,m_NumberMax-1);
				m_AddendTextNumbers_A[i] = Random.Range(1,m_NumberMax - m_AugendTextNumbers_A[i]);
				tempswitch2 = true;
				while(tempswitch2)
				{
					TempMultipierTextNumbers_A = Random.Range(1,6);
					if(m_AugendTextNumbers_A[i] + m_AddendTextNumbers_A[i] + TempMultipierTextNumbers_A<=8)
					{
						m_MultipierTextNumbers_A[i] = TempMultipierTextNumbers_A;
						tempswitch2 = false;
					}
				}
				m_MultipierTextNumbers_B[i] = 0;
				m_AddendTextNumbers_B[i] = 0;
				m_AugendTextNumbers_B[i] = 0;
				
				break;
			// Level 3 builds A as in level 2 but with a multiplier of at least 2. B is a plain
			// addend with multiplier 1, sized from the remainder r = 20 - sum × multiplier.
			case 3:
				m_SelectTargetNumbers[i] = 20;
				m_MainEquations[i] = 0;
				m_IsEquation_A[i] = 1;
				m_IsEquation_B[i] = 1;

				if(m_MainEquations[i] == 0)
				{
					m_AugendTextNumbers_A[i] = Random.Range(1,m_NumberMax-1);
					m_AddendTextNumbers_A[i] = Random.Range(1,m_NumberMax - m_AugendTextNumbers_A[i]);
					tempswitch2 = true;
					while(tempswitch2)
					{
						TempMultipierTextNumbers_A = Random.Range(2,6);
						if(m_AugendTextNumbers_A[i] + m_AddendTextNumbers_A[i] + TempMultipierTextNumbers_A<=8)
						{
							m_MultipierTextNumbers_A[i] = TempMultipierTextNumbers_A;
							tempswitch2 = false;
						}
					}

					m_AugendTextNumbers_B[i] = 0;
					// If r is below 5, the addend is 1 to r - 1. Because the product never exceeds
					// 16, r is at least 4: sum 4 with multiplier 4 gives r = 4 and an addend of 1
					// to 3, a total of at most 19. Otherwise the product is at most 15 and the
					// addend at most 5, keeping the total within 20.
					if(m_SelectTargetNumbers[i] - (m_AugendTextNumbers_A[i] + m_AddendTextNumbers_A[i]) * m_MultipierTextNumbers_A[i]<5)
					{
						m_AddendTextNumbers_B[i] = Random.Range(1,m_SelectTargetNumbers[i] - (m_AugendTextNumbers_A[i] + m_AddendTextNumbers_A[i]) * m_MultipierTextNumbers_A[i]);
					}else
					{
						m_AddendTextNumbers_B[i] = Random.Range(1,m_NumberMax);
					}
					m_MultipierTextNumbers_B[i] = 1;
				}
				break;
			// Level 4 is level 3 with the roles chosen at random. Main 1 mirrors it, so B carries
			// the bracketed term and A becomes the plain addend with multiplier 1.
			case 4:
				m_SelectTargetNumbers[i] = 20;
				m_MainEquations[i] = Random.Range(0,2);
				m_IsEquation_A[i] = 1;
				m_IsEquation_B[i] = 1;

				if(m_MainEquations[i] == 0)
				{
					m_AugendTextNumbers_A[i] = Random.Range(1,m_NumberMax-1);
					m_AddendTextNumbers_A[i] = Random.Range(1,m_NumberMax - m_AugendTextNumbers_A[i]);
					
					tempswitch3 = true;
					while(tempswitch3)
					{
						TempMultipierTextNumbers_A = Random.Range(2,6);
						if(m_AugendTextNumbers_A[i] + m_AddendTextNumbers_A[i] + TempMultipierTextNumbers_A<=8)
						{
							m_MultipierTextNumbers_A[i] = TempMultipierTextNumbers_A;
							tempswitch3 = false;
						}
					}
					m_AugendTextNumbers_B[i] = 0;
					if(m_SelectTargetNumbers[i] - (m_AugendTextNumbers_A[i] + m_AddendTextNumbers_A[i]) * m_MultipierTextNumbers_A[i]<5)
					{
						m_AddendTextNumbers_B[i] = Random.Range(1,m_SelectTargetNumbers[i] - (m_AugendTextNumbers_A[i] + m_AddendTextNumbers_A[i]) * m_MultipierTextNumbers_A[i]);
					}else
					{
						m_AddendTextNumbers_B[i] = Random.Range(1,m_NumberMax);
					}
					m_MultipierTextNumbers_B[i] = 1;
				}else {

					m_AugendTextNumbers_B[i] = Random.Range(1,m_NumberMax-1);
					m_AddendTextNumbers_B[i] = Random.Range(1,m_NumberMax - m_AugendTextNumbers_B[i]);
					
					tempswitch4 = true;
					while(tempswitch4)
					{
						TempMultipierTextNumbers_B = Random.Range(2,6);
						if(m_AugendTextNumbers_B[i] + m_AddendTextNumbers_B[i] + TempMultipierTextNumbers_B<=8)
						{
							m_MultipierTextNumbers_B[i] = TempMultipierTextNumbers_B;
							tempswitch4 = false;
						}
					}
					m_AugendTextNumbers_A[i] = 0;
					if(m_SelectTargetNumbers[i] - (m_AugendTextNumbers_B[i] + m_AddendTextNumbers_B[i]) * m_MultipierTextNumbers_B[i]<5)
					{
						m_AddendTextNumbers_A[i] = Random.Range(1,m_SelectTargetNumbers[i] - (m_AugendTextNumbers_B[i] + m_AddendTextNumbers_B[i]) * m_MultipierTextNumbers_B[i]);
					}else
					{
						m_AddendTextNumbers_A[i] = Random.Range(1,m_NumberMax);
					}
					m_MultipierTextNumbers_A[i] = 1;
				}
				break;
			}
			// Draws a letter index different from the previous test's, so consecutive tests show
			// different letters. Test 0 accepts its first draw.
			bool temp = true;
			while(temp)
			{
				TempTargetUnitIndexs = Random.Range(0,m_TargetUnitIst.Count);
				if(i == 0)
				{
					m_TargetUnitIndexs[i] =  TempTargetUnitIndexs;
					temp = false;
				}else if(TempTargetUnitIndexs != m_TargetUnitIndexs[i-1])
				{
					m_TargetUnitIndexs[i] =  TempTargetUnitIndexs;
					temp=false;
				}	
			}
		}
	}
	#endregion

	#region 游戏显示


	/// <summary>
	/// The anchors are looked up only when m_currentTest is 0; later tests reuse the cached
	/// references, since m_FunctionGot is never destroyed. Every call then resets their world
	/// positions, which later code reads as layout origins.
	/// </summary>
	private void InitPritAndAllDot()
	{
		if(m_currentTest == 0)
		{
			m_EquationGoalDot = m_FunctionGot.transform.Find("EquationGoalDot").gameObject;
		
			m_CupboardGoalDot = m_FunctionGot.transform.Find("CupboardGoalDot").gameObject;
			
			m_CupboardFloorGoalDot = m_FunctionGot.transform.Find("CupboardFloorGoalDot").gameObject;

			m_CancelButtonGoalDot = m_FunctionGot.transform.Find("CancelButtonGoalDot").gameObject;
		
			m_SelectTargetGoalDot = m_FunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
			
			m_NumberPanelGoalDot = m_FunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
		}
		
		m_EquationGoalDot.transform.position = new Vector3 (0,-3,0);
		
		m_CupboardGoalDot.transform.position = new Vector3(0,2,0);

		m_CupboardFloorGoalDot.transform.position = new Vector3(0,0,0);

		m_CancelButtonGoalDot.transform.position = new Vector3(-5.5f,3.55f,0);

		m_SelectTargetGoalDot.transform.position = new Vector3(-4.5f,3.55f,0);

		m_NumberPanelGoalDot.transform.position = new Vector3(-5.5f,4.05f,0);
	}

	/// <summary>
	/// Called from Start and NewTest. Anchors are placed first because everything below reads them.
	/// Groups come before select items and equations, which are parented into them. The equation
	/// comes last.
	/// </summary>
	protected override void BuildSectionUI()
	{
		InitPritAndAllDot ();

		InitPlayer ();

		InitGroup ();

		InitCupboard ();

		InitSelectTraget ();
		
		InitNumberPanel ();

		InitFullEquationTatget ();
	}

	/// <summary>
	/// Hides the player until Finish shows it again. The player stands at x = -7.5 with its centre
	/// half its rendered height above the ground's centre. Rotation is frozen and the collider is
	/// set to 1 × 2.
	/// </summary>
	private void InitPlayer()
	{
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
		
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

		p_player.gameObject.SetActive(false);
		
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        
		p_player.transform.position = new Vector3(-7.5f,m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y,0);
	}

	/// <summary>
	/// Empty roots at the origin. Because they sit at the origin, a child's localPosition equals
	/// its world position.
	/// </summary>
	private void InitGroup()
	{
		m_SelectTargetGroup = new GameObject ("SelectTargetGroup");
		m_SelectTargetGroup.transform.position = Vector3.zero;
		
		m_EquationGroup = new GameObject ("EquationGroup");
		m_EquationGroup.transform.position = Vector3.zero;
		
		m_ProduceTargetGroup = new GameObject ("ProduceTargetGroup");
		m_ProduceTargetGroup.transform.position = Vector3.zero;
		
		m_ProduceRightTargetGroup = new GameObject ("ProduceRightTargetGroup");
		m_ProduceRightTargetGroup.transform.position = Vector3.zero;
		
		m_NumberTextGroup = new GameObject ("NumberTextGroup");
		m_NumberTextGroup.transform.position = Vector3.zero;
	}

	/// <summary>
	/// Stacks the shelf children 1.5 apart upward from the floor anchor. With the anchor at the
	/// origin, child i lands at y = 1.5 × i.
	/// </summary>
	private void InitCupboard()
	{
		m_Cupboard = Instantiate (m_CupboardPrefab);	
		m_Cupboard.name = "Cupboard";
		m_Cupboard.transform.position = m_CupboardGoalDot.transform.position;

		m_Cupboard_Shelf = m_Cupboard.transform.Find ("Shelf").gameObject;
		for (int i = 0; i < m_Cupboard_Shelf.transform.childCount; i++) 
		{
			m_Cupboard_Shelf.transform.GetChild(i).position = m_CupboardFloorGoalDot.transform.position + new Vector3 (0, 1.5f*i, 0);
		}
	}
	
	/// <summary>
	/// Named "0" so that parsing the clicked object's name gives a count of 0. It lives in
	/// SelectTargetGroup so the parent-name check in MouseActions accepts it.
	/// </summary>
	private void InitCancelButton()
	{
		m_CancelButton = Instantiate(m_CancelButtonPrefab);
		m_CancelButton.name = 0.ToString();
		m_CancelButton.transform.parent = m_SelectTargetGroup.transform;
		m_CancelButton.transform.localPosition = m_CancelButtonGoalDot.transform.position;
		m_CancelButton.AddComponent<OnMouseAction>();
	}

	/// <summary>
	/// Creates the select items named "1" to "N". Picking item k parses k and selects items 0 to k
	/// - 1. All start at the anchor, then are laid out in rows of 10, spaced 1 apart with each new
	/// row 1.5 lower. With 16 items, the first row spans x -4.5 to 4.5 at y 3.55 and items 10 to 15
	/// sit at y 2.05.
	/// </summary>
	private void InitSelectTraget()
	{
		InitCancelButton();

		for (int i = 0; i < m_SelectTargetNumbers[m_currentTest]; i++) 
		{
			m_SelectTarget = Instantiate (m_SelectTargetPrefab);

			m_SelectTarget.name = (i + 1).ToString();
			
			m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
			
			m_SelectTarget.transform.localPosition = m_SelectTargetGoalDot.transform.position;
			
			m_SelectTarget.AddComponent<OnMouseAction>();

			m_SelectTarget.transform.Find("Text").GetComponent<TextMesh>().color = new Color(0.8f,0.8f,0.8f,1);

			ChangeTargetUnit(m_SelectTarget.transform.Find("Text").gameObject,m_TargetUnitIst[m_TargetUnitIndexs[m_currentTest]]);

			m_SelectTargetIst.Add (m_SelectTarget);
		}
		ArrangeTarget(m_SelectTargetIst,1,-1.5f,ArrangeType.MoreRowFixedNumHorizontal,m_SelectTargetIst.Count,10);
	}

	private void ChangeTargetUnit(GameObject Text,string Unit)
	{
		Text.GetComponent<TextMesh>().text = Unit;
	}
	
	/// <summary>
	/// Builds equation A at the anchor and then sets visibility. A multiplier above 1 shows the
	/// multiplier and the brackets. A term value of 1 shows only its target, above 1 shows number
	/// and target, and 0 hides both (the augend takes the plus sign with it). Only active children
	/// are collected for layout, so these toggles decide the display.
	/// </summary>
	private void InitEquation_A()
	{
		m_Equation_A = Instantiate(m_EquationPrefab);
		m_Equation_A.name = "Equation_A";
		m_Equation_A.transform.parent = m_EquationGroup.transform;
		m_Equation_A.transform.position = m_EquationGoalDot.transform.position;

		InitEquation_A_Data (m_Equation_A,100);
		
		if(m_MultipierTextNumbers_A[m_currentTest] >1)
		{
			m_MultiplierText_A.SetActive(true);
			m_BracketLeftText_A.SetActive(true);
			m_BracketRightText_A.SetActive(true);
		}else
		{
			m_MultiplierText_A.SetActive(false);
			m_BracketLeftText_A.SetActive(false);
			m_BracketRightText_A.SetActive(false);
		}
		
		if(m_AddendTextNumbers_A[m_currentTest] == 1)
		{
			m_AddendText_A.SetActive(false);
			m_AddendTarget_A.SetActive(true);
		}else if(m_AddendTextNumbers_A[m_currentTest] >1)
		{
			m_AddendText_A.SetActive(true);
			m_AddendTarget_A.SetActive(true);
		}else 
		{
			m_AddendText_A.SetActive(false);
			m_AddendTarget_A.SetActive(false);
		}
		
		if(m_AugendTextNumbers_A[m_currentTest] == 1)
		{
			m_AugendText_A.SetActive(false);
			m_AugendTarget_A.SetActive(true);
			m_PlusSignText_A.SetActive(true);
		}else if(m_AugendTextNumbers_A[m_currentTest] >1)
		{
			m_AugendText_A.SetActive(true);
			m_AugendTarget_A.SetActive(true);
			m_PlusSignText_A.SetActive(true);
		}else 
		{
			m_AugendText_A.SetActive(false);
			m_AugendTarget_A.SetActive(false);
			m_PlusSignText_A.SetActive(false);
		}
	}

	/// <summary>
	/// Binds the A fields to children of the given equation instance. The plus sign's size
	/// FontSize/5*4 uses integer maths, so 100 gives 80. Targets get the test's letter and the 0.7
	/// scale.
	/// </summary>
	private void InitEquation_A_Data(GameObject Obj,int FontSize)
	{
		m_MultiplierText_A = Obj.transform.Find("MultiplierText").gameObject;
		m_MultiplierText_A.GetComponent<TextMesh>().text = m_MultipierTextNumbers_A[m_currentTest].ToString();
		m_MultiplierText_A.GetComponent<TextMesh>().fontSize = FontSize;
		
		m_BracketLeftText_A = Obj.transform.Find("BracketLeftText").gameObject;
		m_BracketLeftText_A.transform.localPosition = new Vector3(0,m_SignOffsetY,0);
		m_BracketLeftText_A.GetComponent<TextMesh>().text = "(";
		m_BracketLeftText_A.GetComponent<TextMesh>().fontSize = FontSize;
		
		m_BracketRightText_A = Obj.transform.Find("BracketRightText").gameObject;
		m_BracketRightText_A.transform.localPosition = new Vector3(0,m_SignOffsetY,0);
		m_BracketRightText_A.GetComponent<TextMesh>().text = ")";
		m_BracketRightText_A.GetComponent<TextMesh>().fontSize = FontSize;
		
		m_AddendText_A = Obj.transform.Find("AddendText").gameObject;
		m_AddendText_A.GetComponent<TextMesh>().text = m_AddendTextNumbers_A[m_currentTest].ToString();
		m_AddendText_A.GetComponent<TextMesh>().fontSize = FontSize;
		
		
		m_AddendTarget_A = Obj.transform.Find("AddendTarget").gameObject;
		ChangeTargetUnit(m_AddendTarget_A.transform.Find("Text").gameObject,m_TargetUnitIst[m_TargetUnitIndexs[m_currentTest]]);
		m_AddendTarget_A.transform.Find("Idle").gameObject.SetActive(true);
		m_AddendTarget_A.transform.Find("Text").gameObject.SetActive(true);
		m_AddendTarget_A.transform.localScale = new Vector3(m_TargetChangeScale,m_TargetChangeScale,m_TargetChangeScale);
		
		m_AugendText_A = Obj.transform.Find("AugendText").gameObject;
		m_AugendText_A.GetComponent<TextMesh>().text = m_AugendTextNumbers_A[m_currentTest].ToString();
		m_AugendText_A.GetComponent<TextMesh>().fontSize = FontSize;
		
		
		m_AugendTarget_A = Obj.transform.Find("AugendTarget").gameObject;
		ChangeTargetUnit(m_AugendTarget_A.transform.Find("Text").gameObject,m_TargetUnitIst[m_TargetUnitIndexs[m_currentTest]]);
		m_AugendTarget_A.transform.Find("Idle").gameObject.SetActive(true);
		m_AugendTarget_A.transform.Find("Text").gameObject.SetActive(true);
		m_AugendTarget_A.transform.localScale = new Vector3(m_TargetChangeScale,m_TargetChangeScale,m_TargetChangeScale);
		
		m_PlusSignText_A = Obj.transform.Find("PlusSignText").gameObject;
		m_PlusSignText_A.transform.localPosition = new Vector3(0,m_SignOffsetY,0);
		m_PlusSignText_A.GetComponent<TextMesh>().text = "+";
		m_PlusSignText_A.GetComponent<TextMesh>().fontSize = FontSize/5*4;
	}

	/// <summary>
	/// Creates the standalone plus sign that joins A and B, at size 80 in NumberTextGroup, then
	/// builds B in the same way as A.
	/// </summary>
	private void InitEquation_B()
	{
		InitSignText (ref m_PlusSignText ,m_EquationGoalDot.transform.position + new Vector3(0,m_SignOffsetY,0),"+",80);	

		m_Equation_B = Instantiate(m_EquationPrefab);
		m_Equation_B.name = "Equation_B";
		m_Equation_B.transform.parent = m_EquationGroup.transform;
		m_Equation_B.transform.position = m_EquationGoalDot.transform.position;
		
		InitEquation_B_Data (m_Equation_B,100);
		
		if(m_MultipierTextNumbers_B[m_currentTest] >1)
		{
			m_MultiplierText_B.SetActive(true);
			m_BracketLeftText_B.SetActive(true);
			m_BracketRightText_B.SetActive(true);
		}else
		{
			m_MultiplierText_B.SetActive(false);
			m_BracketLeftText_B.SetActive(false);
			m_BracketRightText_B.SetActive(false);
		}
		
		if(m_AddendTextNumbers_B[m_currentTest] == 1)
		{
			m_AddendText_B.SetActive(false);
			m_AddendTarget_B.SetActive(true);
		}else if(m_AddendTextNumbers_B[m_currentTest] >1)
		{
			m_AddendText_B.SetActive(true);
			m_AddendTarget_B.SetActive(true);
		}else 
		{
			m_AddendText_B.SetActive(false);
			m_AddendTarget_B.SetActive(false);
		}
		
		if(m_AugendTextNumbers_B[m_currentTest] == 1)
		{
			m_AugendText_B.SetActive(false);
			m_AugendTarget_B.SetActive(true);
			m_PlusSignText_B.SetActive(true);
		}else if(m_AugendTextNumbers_B[m_currentTest] >1)
		{
			m_AugendText_B.SetActive(true);
			m_AugendTarget_B.SetActive(true);
			m_PlusSignText_B.SetActive(true);
		}else 
		{
			m_AugendText_B.SetActive(false);
			m_AugendTarget_B.SetActive(false);
			m_PlusSignText_B.SetActive(false);
		}
	}
	
	/// <summary>
	/// Mirror of InitEquation_A_Data for equation B.
	/// </summary>
	private void InitEquation_B_Data(GameObject Obj,int FontSize)
	{
		m_MultiplierText_B = Obj.transform.Find("MultiplierText").gameObject;
		m_MultiplierText_B.GetComponent<TextMesh>().text = m_MultipierTextNumbers_B[m_currentTest].ToString();
		m_MultiplierText_B.GetComponent<TextMesh>().fontSize = FontSize;
		
		m_BracketLeftText_B = Obj.transform.Find("BracketLeftText").gameObject;
		m_BracketLeftText_B.transform.localPosition = new Vector3(0,m_SignOffsetY,0);
		m_BracketLeftText_B.GetComponent<TextMesh>().text = "(";
		m_BracketLeftText_B.GetComponent<TextMesh>().fontSize = FontSize;
		
		m_BracketRightText_B = Obj.transform.Find("BracketRightText").gameObject;
		m_BracketRightText_B.transform.localPosition = new Vector3(0,m_SignOffsetY,0);
		m_BracketRightText_B.GetComponent<TextMesh>().text = ")";
		m_BracketRightText_B.GetComponent<TextMesh>().fontSize = FontSize;
		
		m_AddendText_B = Obj.transform.Find("AddendText").gameObject;
		m_AddendText_B.GetComponent<TextMesh>().text = m_AddendTextNumbers_B[m_currentTest].ToString();
		m_AddendText_B.GetComponent<TextMesh>().fontSize = FontSize;
		
		
		m_AddendTarget_B = Obj.transform.Find("AddendTarget").gameObject;
		ChangeTargetUnit(m_AddendTarget_B.transform.Find("Text").gameObject,m_TargetUnitIst[m_TargetUnitIndexs[m_currentTest]]);
		m_AddendTarget_B.transform.Find("Idle").gameObject.SetActive(true);
		m_AddendTarget_B.transform.Find("Text").gameObject.SetActive(true);
		m_AddendTarget_B.transform.localScale = new Vector3(m_TargetChangeScale,m_TargetChangeScale,m_TargetChangeScale);
		
		m_AugendText_B = Obj.transform.Find("AugendText").gameObject;
		m_AugendText_B.GetComponent<TextMesh>().text = m_AugendTextNumbers_B[m_currentTest].ToString();
		m_AugendText_B.GetComponent<TextMesh>().fontSize = FontSize;
		
		
		m_AugendTarget_B = Obj.transform.Find("AugendTarget").gameObject;
		ChangeTargetUnit(m_AugendTarget_B.transform.Find("Text").gameObject,m_TargetUnitIst[m_TargetUnitIndexs[m_currentTest]]);
		m_AugendTarget_B.transform.Find("Idle").gameObject.SetActive(true);
		m_AugendTarget_B.transform.Find("Text").gameObject.SetActive(true);
		m_AugendTarget_B.transform.localScale = new Vector3(m_TargetChangeScale,m_TargetChangeScale,m_TargetChangeScale);
		
		m_PlusSignText_B = Obj.transform.Find("PlusSignText").gameObject;
		m_PlusSignText_B.transform.localPosition = new Vector3(0,m_SignOffsetY,0);
		m_PlusSignText_B.GetComponent<TextMesh>().text = "+";
		m_PlusSignText_B.GetComponent<TextMesh>().fontSize = FontSize/5*4;
	}

	/// <summary>
	/// Collects the active children of A in hierarchy order, then the joining plus sign, then B's
	/// active children, and spaces them 0.55 apart centred on x = 0 while keeping each y. Five
	/// elements land at -1.1, -0.55, 0, 0.55 and 1.1.
	/// </summary>
	private void InitFullEquationTatget()
	{
		if(m_IsEquation_A[m_currentTest] == 1 )//如果有第一个方程
		{
			InitEquation_A();
			for(int i = 0;i < m_Equation_A.transform.childCount;i++)
			{
				if(m_Equation_A.transform.GetChild(i).gameObject.activeSelf)
				{
					m_ArrangeEquationTargetIst.Add(m_Equation_A.transform.GetChild(i).gameObject);
				}
			}
		}
		if(m_IsEquation_B[m_currentTest] == 1 )//如果有第二个方程
		{
			InitEquation_B();
			m_ArrangeEquationTargetIst.Add(m_PlusSignText);
			for(int i = 0;i < m_Equation_B.transform.childCount;i++)
			{
				if(m_Equation_B.transform.GetChild(i).gameObject.activeSelf)
				{
					m_ArrangeEquationTargetIst.Add(m_Equation_B.transform.GetChild(i).gameObject);
				}
			}
		}
		for (int i = 0; i < m_ArrangeEquationTargetIst.Count; i++) 
		{
			m_ArrangeEquationTargetIst [i].transform.position = new Vector3 (- (m_ArrangeEquationTargetIst.Count - 1) / 2f * 0.55f + i * 0.55f, m_ArrangeEquationTargetIst[i].transform.position.y, 0);
		}
	}

	/// <summary>
	/// One hidden panel per test. RefurbishNumPanel moves it and sets its text.
	/// </summary>
	private void InitNumberPanel()
	{
		m_NumberPanel = Instantiate(m_NumberPanelPrefab);	
		m_NumberPanel.name = "NumberPanel";
		m_NumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
		m_NumberPanel.SetActive(false);

		m_NumberPanelText = m_NumberPanel.transform.Find("Text").gameObject;
	}

	/// <summary>
	/// Inits the sign text.
	/// </summary>
	/// <param name="TextPos">Position.</param>
	/// <param name="TextNum">Number.</param>
	private void InitSignText(ref GameObject TextTarget ,Vector3 TextPos,string TextNum,int FontSize)
	{
		// TextTarget is passed by ref, so the new instance is written back into the caller's field
		// (m_PlusSignText). Parenting under NumberTextGroup lets the final fade hide it.
		TextTarget = Instantiate(m_TextMeshPrefab);	
		TextTarget.name = "TextTarget";
		TextTarget.transform.parent = m_NumberTextGroup.transform;
		TextTarget.transform.position = TextPos;
		TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
		TextTarget.GetComponent<TextMesh>().fontSize = FontSize;
	}

	/// <summary>
	/// Inits the target.
	/// </summary>
	/// <param name="Ist">List.</param>
	/// <param name="Pos">Position.</param>
	/// <param name="Number">Number.</param>
	private void InitTarget(List<GameObject> Ist,GameObject Pos,  int Number)
	{
		// Spawns Number copies at Pos's position. Each copy's sorting order is raised by its index
		// so later copies draw on top. The copies are then tweened apart by one scaled target
		// width around that point; three copies end at -w, 0 and +w.
		for (int i = 0; i < Number; i++) 
		{
			m_Target = Instantiate(m_TargetPrefab);	
			m_Target.name = "Target";
			m_Target.transform.parent = m_ProduceTargetGroup.transform;
			m_Target.transform.position = Pos.transform.position;
			m_Target.transform.Find("Text").GetComponent<TextMesh>().text = m_TargetUnitIst[m_TargetUnitIndexs[m_currentTest]].ToString();
			m_Target.transform.localScale = new Vector3(m_TargetChangeScale,m_TargetChangeScale,m_TargetChangeScale);
			SetTargetLayer(m_Target,i);
			Ist.Add(m_Target);
		}

		CentreArrangeTarget(Ist,m_targetBorderX * m_TargetChangeScale,true,ArrangeType.CentreArrangeHorizontal);

	}

	private void InitEquationTarget(List<GameObject> Ist, List<GameObject> TargetIst,int Number,GameObject MulTextTraget)
	{

		// One row per multiplier step. Each row clones every object of the template list, brackets
		// included.
		List<GameObject>[] MulTargetIst = new List<GameObject>[Number];

		for (int j = 0; j < Number; j++) 
		{
			MulTargetIst[j] = new List<GameObject>();

			for (int i = 0;i < TargetIst.Count;i ++) 
			{
				// Clones keep the original's world position and get the suffix "(Clone)".
				// TidyProduceTarget finds unit copies by the exact name "Target(Clone)", which is
				// why single targets are renamed "Target" before this runs.
				MulTargetIst[j].Add(Instantiate(TargetIst[i]));
			}

			GameObject MulTraget = new GameObject("MulTarget");
			MulTraget.transform.parent = m_ProduceTargetGroup.transform;
			// The row parent sits 0.55 to the right of the multiplier text. Forcing each clone's
			// local y to 0 while keeping its x puts row 0 over the originals, which HideMulTarget
			// then hides.
			MulTraget.transform.position = MulTextTraget.transform.position + new Vector3 (0.55f, 0, 0);
			
			for (int i = 0; i < MulTargetIst[j].Count; i++) 
			{
				MulTargetIst[j][i].transform.parent = MulTraget.transform;
				MulTargetIst[j][i].transform.localPosition = new Vector3 (MulTargetIst[j][i].transform.localPosition.x, 0, 0);
			}

			Ist.Add(MulTraget);
		} 

		// Row 0 stays put and row i tweens to row 0's y plus i. With multiplier 3, the rows end at
		// y0, y0 + 1 and y0 + 2.
		for (int i = 1; i < Ist.Count; i++) 
		{
			iTween.MoveTo(Ist [i], iTween.Hash ("y", Ist [0].transform.position.y + i * 1, "time", 1f, "easeType", iTween.EaseType.linear));
		}
	}
	
	/// <summary>
	/// Raises the Idle sprite and the text sorting orders by layer + 2 relative to their current
	/// values, so layer 0 adds 2 and layer 3 adds 5.
	/// </summary>
	private void SetTargetLayer(GameObject Obj,int layer)
	{
		Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder + layer+2;
		Obj.transform.Find("Text").GetComponent <SetSortingOrder> ().sortingOrder = Obj.transform.Find("Text").GetComponent <SetSortingOrder> ().sortingOrder + layer+2;
	}

	#endregion

	#region 排序方法

	/// <summary>
	/// Chains items rightward from Ist[0], adding an extra gap before every index that is a
	/// multiple of SeveralGroup (the check excludes index 1). With a spacing of 1, a group size of
	/// 3 and a gap of 0.5, offsets run 0, 1, 2, 3.5, 4.5, 5.5, 7. SeveralGroup must be non-zero for
	/// the integer division.
	/// </summary>
	private void GroupArrangeTarget(List<GameObject> Ist , float ObjdistanceX , int SeveralGroup , float GroupObjdistanceX)
	{
		if(Ist.Count >0)
		{
			for(int i = 1 ; i <Ist.Count ; i++)
			{
				if(i == (i/SeveralGroup)*SeveralGroup && i>1)
				{
					Ist[i].transform.position = Ist[i-1].transform.position + (GroupObjdistanceX+ObjdistanceX) * new Vector3(1,0,0);
				}else 
				{
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
				}
			}
		}else 
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	
	/// <summary>
	/// Grid layout with Num items per row or column. Each pass re-anchors item i × Num one step
	/// from item (i - 1) × Num, then chains every later item from it. The next pass overwrites the
	/// items beyond its own anchor. Sum is not read, and an empty list only logs an error.
	/// </summary>
	private void ArrangeTarget(List<GameObject> Ist , float ObjdistanceX , float ObjdistanceY ,ArrangeType arrangeType, int Sum, int Num)
	{
		if(Ist.Count >0)
		{
			switch(arrangeType)
			{
			case ArrangeType.MoreRowFixedNumVertical:
				for(int i = 0;i < (Ist.Count%Num == 0 ? Ist.Count/Num : Ist.Count/Num + 1);i ++)
				{
					if(i*Num != 0)
					{
						Ist[i*Num].transform.position = Ist[i*Num-Num].transform.position + ObjdistanceX * new Vector3(1,0,0);
					}

					for(int j = 1 + i*Num;j < Ist.Count;j++)
					{
						Ist[j].transform.position = Ist[j-1].transform.position + ObjdistanceY * new Vector3(0,1,0);
					}
				}
				break;
			case ArrangeType.MoreRowFixedNumHorizontal:
				for(int i = 0;i < (Ist.Count%Num == 0 ? Ist.Count/Num : Ist.Count/Num + 1);i ++)
				{
					if(i*Num != 0)
					{
						Ist[i*Num].transform.position = Ist[i*Num-Num].transform.position + ObjdistanceY * new Vector3(0,1,0);
					}

					for(int j = 1 + i*Num;j <  Ist.Count;j++)
					{
						Ist[j].transform.position = Ist[j-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
					}
				}
				break;
			}
		}else 
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	/// <summary>
	/// Chains every item from Ist[0] by a fixed step along x or along y. Layout modes other than
	/// the two OneRow cases leave positions unchanged.
	/// </summary>
	private void ArrangeTarget(List<GameObject> Ist , float ObjdistanceX , float ObjdistanceY ,ArrangeType arrangeType)
	{
		if(Ist.Count >0)
		{
			switch(arrangeType)
			{
			case ArrangeType.OneRowRandomNumHorizontal:
				for(int i = 1 ; i <Ist.Count ; i++)
				{
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:
				for(int i = 1 ; i <Ist.Count ; i++)
				{
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceY * new Vector3(0,1,0);
				}
				break;
			}
		}else 
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}

	/// <summary>
	/// Centres the arrange target.
	/// </summary>
	/// <param name="Ist">列表</param>
	/// <param name="Objdistance">两个目标之间的距离</param>
	/// <param name="arrangeType">排列类型</param>
	private void CentreArrangeTarget(List<GameObject> Ist , float Objdistance ,bool IsTween , ArrangeType arrangeType)
	{
		// Spreads items outward from their current positions, which are all equal when called from
		// InitTarget. For an even count with spacing d, the two middle items move ±d/2 and each
		// outer pair moves one more d; four items end at -3d/2, -d/2, +d/2 and +3d/2. For an odd
		// count the middle item stays and the others move ±d, ±2d and so on. A single item is left
		// alone. With IsTween, moves take 1 second and read positions now, so items must not
		// already be moving on that axis.
		if(Ist.Count >0)
		{
			switch(arrangeType)
			{
			case ArrangeType.CentreArrangeHorizontal:
				if(Ist.Count == 1)
				{
					return;
				}
				if(Ist.Count%2 == 0)
				{
					float TempFirstDistance = Objdistance/2;
					for(int i = Ist.Count/2 -1; i >= 0;i--)
					{
						if(i == Ist.Count/2 -1)
						{
							if(IsTween)
							{
								iTween.MoveTo(Ist[Ist.Count/2-1], iTween.Hash ("x", Ist[Ist.Count/2-1].transform.position.x - TempFirstDistance, "time", 1f, "easeType", iTween.EaseType.linear));
							}else {
								Ist[Ist.Count/2-1].transform.localPosition = new Vector3(Ist[Ist.Count/2-1].transform.position.x - TempFirstDistance,Ist[Ist.Count/2-1].transform.position.y,Ist[Ist.Count/2-1].transform.position.z);
							}
							TempFirstDistance += Objdistance;
						}else 
						{
							if(IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - TempFirstDistance, "easeType", iTween.EaseType.linear,"time",1));
							}else {
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - TempFirstDistance,Ist[i].transform.position.y,Ist[i].transform.position.z);
							}
							TempFirstDistance += Objdistance;
						}
					}
					float TempLastDistance = Objdistance/2;
					for(int i = Ist.Count/2;i < Ist.Count ;i ++)
					{
						if(i == Ist.Count/2)
						{
							if(IsTween)
							{
								iTween.MoveTo(Ist[Ist.Count/2], iTween.Hash("x", Ist[Ist.Count/2].transform.position.x + TempLastDistance, "easeType", iTween.EaseType.linear, "time", 1f));
							}else 
							{
								Ist[Ist.Count/2].transform.localPosition = new Vector3(Ist[Ist.Count/2].transform.position.x + TempLastDistance,Ist[Ist.Count/2].transform.position.y,Ist[Ist.Count/2].transform.position.z);
							}
							TempLastDistance +=Objdistance;
						}else 
						{
							if(IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + TempLastDistance, "easeType", iTween.EaseType.linear, "time", 1f));
							}else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + TempLastDistance,Ist[i].transform.position.y,Ist[i].transform.position.z);
							}
							TempLastDistance +=Objdistance;	
						}
					}
				}else 
				{
					float TempFirstDistance = Objdistance;
					for(int i = Ist.Count/2 -1; i >= 0;i--)
					{
						if(IsTween)
						{
							iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - TempFirstDistance, "easeType", iTween.EaseType.linear,"time",1));
						}else 
						{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - TempFirstDistance,Ist[i].transform.position.y,Ist[i].transform.position.z);
						}
						TempFirstDistance += Objdistance;
					}
					float TempLastDistance = Objdistance;
					for(int i = Ist.Count/2 +1;i < Ist.Count ;i ++)
					{
						if(IsTween)
						{
							iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + TempLastDistance, "easeType", iTween.EaseType.linear, "time", 1f));
						}else
						{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + TempLastDistance,Ist[i].transform.position.y,Ist[i].transform.position.z);
						}
						TempLastDistance +=Objdistance;	
					}
				}
				break;
			case ArrangeType.CentreArrangeVertical:
				if(Ist.Count == 1)
				{
					return;
				}
				if(Ist.Count%2 == 0)
				{
					float TempFirstDistance = Objdistance/2;
					for(int i = Ist.Count/2 -1; i >= 0;i--)
					{
						if(i == Ist.Count/2 -1)
						{
							if(IsTween)
							{
								iTween.MoveTo(Ist[Ist.Count/2-1], iTween.Hash ("y", Ist[Ist.Count/2-1].transform.position.y - TempFirstDistance, "time", 1f, "easeType", iTween.EaseType.linear));
							}else {
								Ist[Ist.Count/2-1].transform.localPosition = new Vector3(Ist[Ist.Count/2-1].transform.position.x ,Ist[Ist.Count/2-1].transform.position.y - TempFirstDistance,Ist[Ist.Count/2-1].transform.position.z);
							}
							TempFirstDistance += Objdistance;
						}else 
						{
							if(IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - TempFirstDistance, "easeType", iTween.EaseType.linear,"time",1));
							}else {
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x ,Ist[i].transform.position.y - TempFirstDistance,Ist[i].transform.position.z);
							}
							TempFirstDistance += Objdistance;
						}
					}
					float TempLastDistance = Objdistance/2;
					for(int i = Ist.Count/2;i < Ist.Count ;i ++)
					{
						if(i == Ist.Count/2)
						{
							if(IsTween)
							{
								iTween.MoveTo(Ist[Ist.Count/2], iTween.Hash("y", Ist[Ist.Count/2].transform.position.y + TempLastDistance, "easeType", iTween.EaseType.linear, "time", 1f));
							}else 
							{
								Ist[Ist.Count/2].transform.localPosition = new Vector3(Ist[Ist.Count/2].transform.position.x ,Ist[Ist.Count/2].transform.position.y + TempLastDistance,Ist[Ist.Count/2].transform.position.z);
							}
							TempLastDistance +=Objdistance;
						}else 
						{
							if(IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + TempLastDistance, "easeType", iTween.EaseType.linear, "time", 1f));
							}else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y + TempLastDistance,Ist[i].transform.position.z);
							}
							TempLastDistance +=Objdistance;	
						}
					}
				}else 
				{
					float TempFirstDistance = Objdistance;
					for(int i = Ist.Count/2 -1; i >= 0;i--)
					{
						if(IsTween)
						{
							iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - TempFirstDistance, "easeType", iTween.EaseType.linear,"time",1));
						}else 
						{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x ,Ist[i].transform.position.y - TempFirstDistance,Ist[i].transform.position.z);
						}
						TempFirstDistance += Objdistance;
					}
					float TempLastDistance = Objdistance;
					for(int i = Ist.Count/2 +1;i < Ist.Count ;i ++)
					{
						if(IsTween)
						{
							iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + TempLastDistance, "easeType", iTween.EaseType.linear, "time", 1f));
						}else
						{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x ,Ist[i].transform.position.y + TempLastDistance,Ist[i].transform.position.z);
						}
						TempLastDistance +=Objdistance;	
					}
				}
				break;
			}
		}else 
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	#endregion

	#region 加减物体添加线连接方法

    /// <summary>
    /// Replaces all lines with one two-point line from obj's position plus its offset to each list
    /// item's position plus its offset, 0.05 wide, using the shared point buffer. When a
    /// VectorCanvas object exists, it is switched to world space at order 10 in the Default sorting
    /// layer so the lines draw among the sprites.
    /// </summary>
    private void SetLine(GameObject obj, List<GameObject> objList,float excursionObjX,float excursionObjY,float excursionListX,float excursionListY)
    {
    	ClearLine();

        for(int i = 0;i < objList.Count;i++)
        {
			m_linePos[0] = new Vector2 (obj.transform.position.x + excursionObjX, obj.transform.position.y + excursionObjY);
			m_linePos[1] = new Vector2 (objList[i].transform.position.x + excursionListX, objList[i].transform.position.y + excursionListY);
			m_line = new VectorLine ("line", m_linePos,null, 0.05f, LineType.Discrete,Joins.Weld);
			m_line.drawTransform = transform;
			m_line.color = m_LineColor;
            m_line.Draw ();
			
			m_listLines.Add (m_line);
        }

		if(GameObject.Find("VectorCanvas"))
		{
			GameObject VectorCanvas = GameObject.Find ("VectorCanvas");
			
			VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
			VectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
		}
    }

    /// <summary>
    /// Like the first overload, but pairs element i of targetList with element i of objList.
    /// targetList must have at least as many entries as objList.
    /// </summary>
    private void SetLine(List<GameObject> targetList, List<GameObject> objList,float excursionObjX,float excursionObjY,float excursionListX,float excursionListY)
    {
    	ClearLine();
		
		for(int i = 0;i < objList.Count;i++)
		{
			m_linePos[0] = new Vector2 (targetList[i].transform.position.x + excursionObjX, targetList[i].transform.position.y + excursionObjY);
			m_linePos[1] = new Vector2 (objList[i].transform.position.x + excursionListX, objList[i].transform.position.y + excursionListY);
			m_line = new VectorLine ("line", m_linePos,null, 0.05f, LineType.Discrete,Joins.Weld);
			m_line.drawTransform = transform;
			m_line.color = m_LineColor;
			m_line.Draw ();
				
			m_listLines.Add (m_line);
		}
		
		if(GameObject.Find("VectorCanvas"))
		{
			GameObject VectorCanvas = GameObject.Find ("VectorCanvas");
			
			VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
			VectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
		}
    }

    /// <summary>
    /// Passes the tracked lines to Vectrosity's VectorLine.Destroy, then empties the list so the
    /// next SetLine starts from none.
    /// </summary>
    private void ClearLine()
    {
    	for(int i = 0;i < m_listLines.Count;i++)
    	{
    		VectorLine.Destroy(m_listLines);
    	}
    	m_listLines.Clear ();
    }
	#endregion


	#region 响应用户操作

	/// <summary>
	/// Ignored while the expansion chain runs. Otherwise it hides the confirm button, marks the
	/// test incorrect and rebuilds it from the unchanged arrays.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (!m_duringAnimation)
		{
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}

	/// <summary>
	/// Two-step selection for the tablet path. An "enter" on a select item clears every earlier
	/// highlight, highlights the new run and shows the confirm button. A "down" on the confirm
	/// button commits the count stored by the last "enter".
	/// </summary>
	private void iOSMouseActions(GameObject sender,string eventString)
	{
		switch (eventString)
		{
			case "enter":
				// The parent-name check limits this to select items and the cancel button.
				if(sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "SelectTargetGroup")
				{
					m_CancelButton.transform.Find("Enter").gameObject.SetActive(false);
					RefurbishNumPanel(0);
					m_NumberPanel.SetActive(false);
					for (int i = 0; i < m_SelectTargetIst.Count; i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
						m_SelectTargetIst[i].transform.Find("Text").GetComponent<TextMesh>().color = new Color(0.8f,0.8f,0.8f,1);
					}
					m_ClickNumber = int.Parse(m_buttonName.name);
					m_NumberPanel.SetActive(true);
					RefurbishNumPanel(m_ClickNumber);
					if (m_ClickNumber == 0)
					{
						m_CancelButton.transform.Find("Enter").gameObject.SetActive(true);
					}else 
					{
						for (int i = 0; i < m_ClickNumber; i++)
						{
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
							m_SelectTargetIst[i].transform.Find("Text").GetComponent<TextMesh>().color = new Color(0.2f,0.2f,0.2f,1);
						}
					}
					ChangeiOSConfirmButton(true);
				}
				break;
			case "down":
				if (sender == p_iOSConfirmButton)
				{
					if (m_ClickNumber == 0)
					{
						m_CancelButton.transform.Find("Enter").gameObject.SetActive(true);
					}else 
					{
						for (int i = 0; i < m_ClickNumber; i++)
						{
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
							m_SelectTargetIst[i].transform.Find("Text").GetComponent<TextMesh>().color = new Color(0.2f,0.2f,0.2f,1);
						}
					}
					RefurbishNumPanel(m_ClickNumber);
					m_NumberPanel.SetActive(true);
					// The panel fades out over 0.5 seconds, and Hide restores its alpha and
					// deactivates it. HideSlectEnter and JudgeAddendTarget_A are scheduled at the
					// same 0.5 seconds, when the fade and the shrink of unpicked items end.
					iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0,"time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget",gameObject));
					m_duringAnimation = true;
					HideUnnecessaryTarget();
					Invoke("HideSlectEnter",0.5f);
					Invoke("JudgeAddendTarget_A",0.5f);
					ChangeiOSConfirmButton(false);
				}
				break;
			
		}
	}

	/// <summary>
	/// Desktop hover previews the count; "down" commits it. The animation guard is checked before
	/// the base class sees the event, so nothing, not even redo, reacts mid-chain.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
			return;
		
		if (sender == p_redo && eventString == "down")			// It's the restart button.
		{
			RedoCurrentTest();
		}
		// Status-bar children are handled by the base class and stop here.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		// The confirm button never overwrites m_buttonName, so the item picked before confirming
		// keeps its count.
		if(sender != p_iOSConfirmButton)
		{
			m_buttonName = sender;	
		}
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
		}else 
		{
			switch(eventString)
			{
				// Shows the panel above the hovered item and highlights items 0 to k - 1. A count
				// of 0 highlights the cancel button instead.
				case "enter":
					if(m_buttonName.transform.parent.name == "SelectTargetGroup")
					{
						m_ClickNumber = int.Parse(m_buttonName.name);
						m_NumberPanel.SetActive(true);
						RefurbishNumPanel(m_ClickNumber);
						if (m_ClickNumber == 0)
						{
							m_CancelButton.transform.Find("Enter").gameObject.SetActive(true);
						}else 
						{
							for (int i = 0; i < m_ClickNumber; i++)
							{
								m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
								m_SelectTargetIst[i].transform.Find("Text").GetComponent<TextMesh>().color = new Color(0.2f,0.2f,0.2f,1);
							}
						}
					}		
					break;
				// Undoes every hover highlight and resets the panel to the cancel-button position
				// with count 0.
				case "exit":
					if(m_buttonName.transform.parent.name == "SelectTargetGroup")
					{
						m_CancelButton.transform.Find("Enter").gameObject.SetActive(false);
						RefurbishNumPanel(0);
						m_NumberPanel.SetActive(false);
						for (int i = 0; i < m_SelectTargetIst.Count; i++)
						{
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
							m_SelectTargetIst[i].transform.Find("Text").GetComponent<TextMesh>().color = new Color(0.8f,0.8f,0.8f,1);
						}
					}		
					break;
				// Commits the count and starts the same fade, shrink and chain as the tablet
				// confirm.
				case "down":
					if(m_buttonName.transform.parent.name == "SelectTargetGroup")
					{
						m_ClickNumber = int.Parse(m_buttonName.name);
						if (m_ClickNumber == 0)
						{
							m_CancelButton.transform.Find("Enter").gameObject.SetActive(true);
						}else 
						{
							for (int i = 0; i < m_ClickNumber; i++)
							{
								m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
								m_SelectTargetIst[i].transform.Find("Text").GetComponent<TextMesh>().color = new Color(0.2f,0.2f,0.2f,1);
							}
						}
						RefurbishNumPanel(m_ClickNumber);
						m_NumberPanel.SetActive(true);
						iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0,"time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget",gameObject));
						m_duringAnimation = true;
						HideUnnecessaryTarget();
						Invoke("HideSlectEnter",0.5f);
						Invoke("JudgeAddendTarget_A",0.5f);
					}		
					break;
			}
		}
	}

	
	/// <summary>
	/// Runs after the commit animations. It hides the cancel button and clears the highlight on the
	/// picked items, which stay visible as landing slots.
	/// </summary>
	private void HideSlectEnter()
	{
		m_CancelButton.SetActive(false);
		for (int i = 0; i < m_ClickNumber; i++)
		{
			m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
			m_SelectTargetIst[i].transform.Find("Text").GetComponent<TextMesh>().color = new Color(0.8f,0.8f,0.8f,1);
		}
	}

	/// <summary>
	/// Shrinks every unpicked item to zero over 0.5 seconds. Each one's index is passed to
	/// HideSelect on completion.
	/// </summary>
	private void HideUnnecessaryTarget()
	{
		for (int i = m_ClickNumber;i < m_SelectTargetIst.Count;i ++ )
		{
			iTween.ScaleTo(m_SelectTargetIst[i],iTween.Hash("scale", Vector3.zero, "time", 0.5f,"easeType",iTween.EaseType.easeInBack,"oncomplete", "HideSelect", "oncompleteparams", i, "oncompletetarget",gameObject));
		}
	}

	/// <summary>
	/// Called by iTween with the index supplied at the start of the shrink.
	/// </summary>
	private void HideSelect(int I)
	{
		m_SelectTargetIst[I].gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Restores full alpha instantly before deactivating, so an object faded by the chain is opaque
	/// again if it is ever reactivated. It serves as the fade-out completion handler throughout.
	/// </summary>
	private void Hide(GameObject obj)
	{
		iTween.ColorTo(obj, iTween.Hash("a",1,"time",0));
		obj.SetActive(false);
	}
	
	/// <summary>
	/// Puts the panel 0.5 above the last item of the picked run and shows the count. For example, a
	/// count of 4 sits above item index 3. A count of 0 or less uses the cancel button.
	/// </summary>
	private void RefurbishNumPanel(int Int)
	{
		if(Int>0)
		{
			m_NumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int-1].transform.position.x,m_SelectTargetIst[Int-1].transform.position.y + 0.5f,0);
			m_NumberPanelText.GetComponent<TextMesh>().text =  Int.ToString();
		}else 
		{
			m_NumberPanel.transform.position = new Vector3(m_CancelButton.transform.position.x,m_CancelButton.transform.position.y + 0.5f,0);
			m_NumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
		}
	}

	/// <summary>
	/// First step of the chain, which advances through Invoke and iTween completion callbacks
	/// looked up by method name, so renaming any chain method breaks it without a compile error. A
	/// number above 1 flies to 1.5 above its target before expanding. Otherwise the single target
	/// is renamed "Target" so its multiplier clones match the name TidyProduceTarget looks for. The
	/// null check skips objects that were never built or have been destroyed.
	/// </summary>
	private void JudgeAddendTarget_A()
	{
		if(m_AddendTextNumbers_A[m_currentTest] > 1)
		{
			iTween.MoveTo(m_AddendText_A, iTween.Hash("position", new Vector3(m_AddendTarget_A.transform.position.x, m_AddendTarget_A.transform.position.y + 1.5f, 0), "time", 1, "easetype", iTween.EaseType.linear,"oncomplete","AddendTextMoveAfter_A","oncompletetarget",gameObject));
		}else
		{
			if(m_AddendTarget_A)
			{
				m_AddendTarget_A.name = "Target";
			}
			Invoke ("JudgeAugendTarget_A", 0.1f);
		}
	}


	/// <summary>
	/// Swaps the single target for n copies centred on it, then pushes the other elements apart by
	/// (n - 1)/2 scaled widths on each side. Three copies move neighbours by one width each. The
	/// left loop stops before index - 1, so the element directly before the target is not moved.
	/// </summary>
	private void AddendTextMoveAfter_A()
	{
		m_AddendLine_A = true;
		m_AddendTarget_A.SetActive (false);
		InitTarget (m_AddendTargetIst_A, m_AddendTarget_A, m_AddendTextNumbers_A[m_currentTest]);

		int TempAddendTargetIndex_A = m_ArrangeEquationTargetIst.IndexOf (m_AddendTarget_A);

		for(int i = 0;i < TempAddendTargetIndex_A-1;i ++)
		{
			iTween.MoveBy (m_ArrangeEquationTargetIst[i], iTween.Hash ("x", -(m_AddendTextNumbers_A[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
		}
		for(int i = TempAddendTargetIndex_A+1;i < m_ArrangeEquationTargetIst.Count;i ++)
		{
			iTween.MoveBy (m_ArrangeEquationTargetIst[i], iTween.Hash ("x", (m_AddendTextNumbers_A[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
		}
		Invoke ("AddendTargetEnd_A", 1.5f);

	}

	/// <summary>
	/// Stops the lines, fades out the number that was expanded, and moves on once the 0.5-second
	/// fade is done.
	/// </summary>
	private void AddendTargetEnd_A()
	{
		m_AddendLine_A = false;
		ClearLine ();
		iTween.ColorTo(m_AddendText_A,iTween.Hash("a",0,"time",0.5f, "oncomplete", "Hide", "oncompleteparams", m_AddendText_A, "oncompletetarget",gameObject));
		Invoke("JudgeAugendTarget_A",0.6f);
	}

	/// <summary>
	/// An augend above 1 expands like the addend. An augend of 1 goes straight to merging. An
	/// augend of 0 has no plus sign to merge and goes to the multiplier step.
	/// </summary>
	private void JudgeAugendTarget_A()
	{
		if(m_AugendTextNumbers_A[m_currentTest] > 1)
		{
			iTween.MoveTo(m_AugendText_A, iTween.Hash("position", new Vector3(m_AugendTarget_A.transform.position.x, m_AugendTarget_A.transform.position.y + 1.5f, 0), "time", 1, "easetype", iTween.EaseType.linear,"oncomplete","AugendTextMoveAfter_A","oncompletetarget",gameObject));
		}else if(m_AugendTextNumbers_A[m_currentTest] == 1)
		{
			m_AugendTarget_A.name = "Target"; 
			TempAugTargetIndex_A = m_ArrangeEquationTargetIst.IndexOf(m_AugendTarget_A);
			Invoke("MergeAugendTarget_A",0.1f);
		}else
		{
			Invoke ("JudgeMultiplier_A", 0.1f);
		}
	}

	/// <summary>
	/// Expands the augend as the addend was expanded. The addend copies are not in the arrange
	/// list, so they are shifted left explicitly along with the earlier elements. The augend's
	/// index is stored for the merge step.
	/// </summary>
	private void AugendTextMoveAfter_A()
	{
		m_AugendLine_A = true;
		m_AugendTarget_A.SetActive (false);
		InitTarget (m_AugendTargetIst_A, m_AugendTarget_A, m_AugendTextNumbers_A[m_currentTest]);

		TempAugTargetIndex_A = m_ArrangeEquationTargetIst.IndexOf (m_AugendTarget_A);
		for(int i = 0;i < TempAugTargetIndex_A-1;i ++)
		{
			iTween.MoveBy (m_ArrangeEquationTargetIst[i], iTween.Hash ("x", -(m_AugendTextNumbers_A[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
		}
		if(m_AddendTargetIst_A.Count >0)
		{
		for(int i = 0 ; i < m_AddendTargetIst_A.Count ; i ++)
		{
			iTween.MoveBy (m_AddendTargetIst_A[i], iTween.Hash ("x", -(m_AugendTextNumbers_A[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
		}
		}
		for(int i = TempAugTargetIndex_A+1;i < m_ArrangeEquationTargetIst.Count;i ++)
		{
			iTween.MoveBy (m_ArrangeEquationTargetIst[i], iTween.Hash ("x", (m_AugendTextNumbers_A[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
		}
		Invoke ("AugendTargetEnd_A", 1.2f);
	}

	private void AugendTargetEnd_A()
	{
		m_AugendLine_A = false;
		ClearLine ();
		iTween.ColorTo(m_AugendText_A,iTween.Hash("a",0,"time",0.5f, "oncomplete", "Hide", "oncompleteparams", m_AugendText_A, "oncompletetarget",gameObject));
		Invoke("MergeAugendTarget_A",0.6f);
	}

	/// <summary>
	/// Closes the gap between the addend and augend targets. TempIndex is 1 when the augend also
	/// had a number slot to remove. The augend and everything after it shift by -(1.1 + 0.55 ×
	/// TempIndex) plus one scaled width, ending one width right of the addend. With TempIndex 0,
	/// the plus sign first moves 0.55 minus half a width right, then rides along with the shift, so
	/// it ends at the seam.
	/// </summary>
	private void MergeAugendTarget_A()
	{
		int TempIndex = 0;
		if(m_AugendTextNumbers_A[m_currentTest] >1)
		{
			TempIndex = 1;
		}else {
			TempIndex = 0;
		}
		m_PlusSignText_A.GetComponent<TextMesh>().color = new Color32 (60, 120, 210, 255);
		m_PlusSignText_A.GetComponent<Renderer>().sortingOrder = 50;
		iTween.MoveBy(m_PlusSignText_A, iTween.Hash("x", 0.55f*TempIndex+0.55f-m_targetBorderX*m_TargetChangeScale /2, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveBy(m_PlusSignText_A, iTween.Hash("x", -1.1f-0.55f*TempIndex + m_targetBorderX*m_TargetChangeScale, "time", 0.5f, "delay",0.5f, "easetype", iTween.EaseType.linear));
		if(m_AugendTextNumbers_A[m_currentTest] >1)
		{
			for(int i = 0;i < m_AugendTargetIst_A.Count;i ++)
			{
				iTween.MoveBy (m_AugendTargetIst_A[i], iTween.Hash ("x", -1.1f-0.55f*TempIndex + m_targetBorderX*m_TargetChangeScale , "time", 0.5f,"delay",0.5f, "easetype", iTween.EaseType.linear));
			}
		}
		else{
			iTween.MoveBy (m_AugendTarget_A, iTween.Hash ("x", -1.1f-0.55f*TempIndex + m_targetBorderX*m_TargetChangeScale , "time", 0.5f,"delay",0.5f, "easetype", iTween.EaseType.linear));
		}
		for(int i = TempAugTargetIndex_A+1;i < m_ArrangeEquationTargetIst.Count;i ++)
		{
			iTween.MoveBy (m_ArrangeEquationTargetIst[i], iTween.Hash ("x", -1.1f-0.55f*TempIndex + m_targetBorderX*m_TargetChangeScale , "time", 0.5f,"delay",0.5f, "easetype", iTween.EaseType.linear));
		}
		Invoke ("MergeEnd_A", 1.2f);
	}
	
	private void MergeEnd_A()
	{
		iTween.ColorTo(m_PlusSignText_A,iTween.Hash("a",0,"time",0.5f, "oncomplete", "Hide", "oncompleteparams", m_PlusSignText_A, "oncompletetarget",gameObject));
		Invoke ("JudgeMultiplier_A", 0.6f);
	}

	/// <summary>
	/// With a multiplier above 1, builds the row template, lifts the multiplier text by (m - 1)/2
	/// to the middle row (by 1 for m = 3), clones the rows, and hides the originals that row 0 now
	/// covers. Without one, it moves on to equation B.
	/// </summary>
	private void JudgeMultiplier_A()
	{
		if(m_MultipierTextNumbers_A[m_currentTest] >1)
		{
			TidyMulTarget_A();
			m_MultiplierLine_A = true;
			iTween.MoveBy(m_MultiplierText_A, iTween.Hash("y", (m_MultipierTextNumbers_A[m_currentTest]-1)/2f * 1, "time", 1, "easetype", iTween.EaseType.linear));
			InitEquationTarget(m_MultiplierTextIst_A,m_ArrangeEndEquationTargetIst_A,m_MultipierTextNumbers_A[m_currentTest],m_MultiplierText_A);
			HideMulTarget_A();
			Invoke ("MulTargetEnd_A", 1.2f);

		}else
		{
			Invoke("JudgeAddendTarget_B",0.1f);
		}
	}

	/// <summary>
	/// The template order is left bracket, addend targets, augend targets, right bracket. It holds
	/// either the expanded copies or the single target, matching what is on screen.
	/// </summary>
	private void TidyMulTarget_A()
	{
		m_ArrangeEndEquationTargetIst_A.Add (m_BracketLeftText_A);
		if(m_AddendTextNumbers_A[m_currentTest] >1)
		{
			for(int i = 0 ; i < m_AddendTargetIst_A.Count;i ++)
			{
				m_ArrangeEndEquationTargetIst_A.Add (m_AddendTargetIst_A[i]);
			}
		}else if(m_AddendTextNumbers_A[m_currentTest] == 1)
		{
			m_ArrangeEndEquationTargetIst_A.Add (m_AddendTarget_A);
		}

		if(m_AugendTextNumbers_A[m_currentTest] >1)
		{
			for(int i = 0 ; i < m_AugendTargetIst_A.Count;i ++)
			{
				m_ArrangeEndEquationTargetIst_A.Add (m_AugendTargetIst_A[i]);
			}
		}
		else if(m_AugendTextNumbers_A[m_currentTest] == 1)
		{
			m_ArrangeEndEquationTargetIst_A.Add (m_AugendTarget_A);
		}

		m_ArrangeEndEquationTargetIst_A.Add (m_BracketRightText_A);
	}

	/// <summary>
	/// Hides exactly the objects copied by TidyMulTarget_A, since row 0 now sits in their place.
	/// </summary>
	private void HideMulTarget_A()
	{
		m_BracketLeftText_A.SetActive (false);
		if(m_AddendTextNumbers_A[m_currentTest] >1)
		{
			for(int i = 0 ; i < m_AddendTargetIst_A.Count;i ++)
			{
				m_AddendTargetIst_A[i].SetActive(false);
			}
		}else if(m_AddendTextNumbers_A[m_currentTest] == 1)
		{
			m_AddendTarget_A.SetActive(false);
		}
		
		if(m_AugendTextNumbers_A[m_currentTest] >1)
		{
			for(int i = 0 ; i < m_AugendTargetIst_A.Count;i ++)
			{
				m_AugendTargetIst_A[i].SetActive(false);
			}
		}
		else if(m_AugendTextNumbers_A[m_currentTest] == 1)
		{
			m_AugendTarget_A.SetActive (false);
		}
		m_BracketRightText_A.SetActive (false);
	}

	/// <summary>
	/// Ends the multiplier lines, fades out the multiplier text, then starts equation B.
	/// </summary>
	private void MulTargetEnd_A()
	{
		m_MultiplierLine_A = false;
		ClearLine ();
		iTween.ColorTo(m_MultiplierText_A,iTween.Hash("a",0,"time",0.5f, "oncomplete", "Hide", "oncompleteparams", m_MultiplierText_A, "oncompletetarget",gameObject));
		Invoke ("JudgeAddendTarget_B", 0.6f);
	}

	/// <summary>
	/// Same as JudgeAddendTarget_A, but the flight waits 0.5 seconds first. When B does not exist
	/// all its values are 0, so the B steps pass straight through to FinalMoveTarget.
	/// </summary>
	private void JudgeAddendTarget_B()
	{
		if(m_AddendTextNumbers_B[m_currentTest] >1)
		{
			iTween.MoveTo(m_AddendText_B, iTween.Hash("position", new Vector3(m_AddendTarget_B.transform.position.x, m_AddendTarget_B.transform.position.y + 1.5f, 0), "time", 1, "delay", 0.5f,"easetype", iTween.EaseType.linear,"oncomplete","AddendTextMoveAfter_B","oncompletetarget",gameObject));
		}else
		{
			if(m_AddendTarget_B)
			{
				m_AddendTarget_B.name = "Target";
			}
			Invoke("JudgeAugendTarget_B",0.1f);
		}
	}
	

	/// <summary>
	/// Expands B's addend. A's results were created after the arrange list was built and are not in
	/// it, so they are shifted left explicitly: the multiplier rows if A had a multiplier,
	/// otherwise A's copies or single targets.
	/// </summary>
	private void AddendTextMoveAfter_B()
	{
		m_AddendLine_B = true;
		m_AddendTarget_B.SetActive (false);
		InitTarget (m_AddendTargetIst_B, m_AddendTarget_B, m_AddendTextNumbers_B[m_currentTest]);

		int TempAddendTargetIndex_B = m_ArrangeEquationTargetIst.IndexOf (m_AddendTarget_B);
	
		for(int i = 0;i < TempAddendTargetIndex_B-1;i ++)
		{
			iTween.MoveBy (m_ArrangeEquationTargetIst[i], iTween.Hash ("x", -(m_AddendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
		}

		if(m_MultipierTextNumbers_A[m_currentTest] >1)
		{
			for(int i = 0;i < m_MultiplierTextIst_A.Count;i ++)
			{
				iTween.MoveBy (m_MultiplierTextIst_A[i], iTween.Hash ("x", -(m_AddendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
			}
		}else
		{	
			if(m_AddendTextNumbers_A[m_currentTest] >1)
			{
				for(int i = 0 ; i < m_AddendTargetIst_A.Count ; i ++)
				{
					iTween.MoveBy (m_AddendTargetIst_A[i], iTween.Hash ("x", -(m_AddendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
				}
			}else if(m_AddendTextNumbers_A[m_currentTest] == 1)
			{
				iTween.MoveBy (m_AddendTarget_A, iTween.Hash ("x", -(m_AddendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
			}

			if(m_AugendTextNumbers_A[m_currentTest] >1)
			{
				for(int i = 0 ; i < m_AugendTargetIst_A.Count ; i ++)
				{
					iTween.MoveBy (m_AugendTargetIst_A[i], iTween.Hash ("x", -(m_AddendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
				}
			}else if(m_AugendTextNumbers_A[m_currentTest] == 1)
			{
				iTween.MoveBy (m_AugendTarget_A, iTween.Hash ("x", -(m_AddendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
			}
		}
		for(int i = TempAddendTargetIndex_B+1;i < m_ArrangeEquationTargetIst.Count;i ++)
		{
			iTween.MoveBy (m_ArrangeEquationTargetIst[i], iTween.Hash ("x", (m_AddendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
		}
		Invoke ("AddendTargetEnd_B", 1.5f);
		
	}

	/// <summary>
	/// Same as AddendTargetEnd_A, for B.
	/// </summary>
	private void AddendTargetEnd_B()
	{
		m_AddendLine_B = false;
		ClearLine ();
		iTween.ColorTo(m_AddendText_B,iTween.Hash("a",0,"time",0.5f, "oncomplete", "Hide", "oncompleteparams", m_AddendText_B, "oncompletetarget",gameObject));
		Invoke("JudgeAugendTarget_B",0.6f);
	}


	/// <summary>
	/// Same branching as JudgeAugendTarget_A, for B.
	/// </summary>
	private void JudgeAugendTarget_B()
	{
		if(m_AugendTextNumbers_B[m_currentTest] >1)
		{
			iTween.MoveTo(m_AugendText_B, iTween.Hash("position",
			                                          new Vector3(m_AugendTarget_B.transform.position.x, m_AugendTarget_B.transform.position.y + 1.5f, 0),
			                                          "time", 1, 
			                                          "easetype", iTween.EaseType.linear,
			                                          "oncomplete","AugendTextMoveAfter_B",
			                                          "oncompletetarget",gameObject));
		}else if(m_AugendTextNumbers_B[m_currentTest] == 1)
		{
			m_AugendTarget_B.name = "Target"; 
			TempAugTargetIndex_B = m_ArrangeEquationTargetIst.IndexOf(m_AugendTarget_B);
			Invoke("MergeAugendTarget_B",0.1f);
		}else
		{
			Invoke ("JudgeMultiplier_B",0.1f);
		}
	}
	
	/// <summary>
	/// Expands B's augend, shifting B's addend copies and A's results left as in
	/// AddendTextMoveAfter_B.
	/// </summary>
	private void AugendTextMoveAfter_B()
	{
		m_AugendLine_B = true;
		m_AugendTarget_B.SetActive( false);
		InitTarget (m_AugendTargetIst_B, m_AugendTarget_B, m_AugendTextNumbers_B[m_currentTest]);

		TempAugTargetIndex_B = m_ArrangeEquationTargetIst.IndexOf (m_AugendTarget_B);
		for(int i = 0;i < TempAugTargetIndex_B-1;i ++)
		{
			iTween.MoveBy (m_ArrangeEquationTargetIst[i], iTween.Hash ("x", -(m_AugendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
		}

		if(m_AddendTargetIst_B.Count >0)
		{
		for(int i = 0 ; i < m_AddendTargetIst_B.Count ; i ++)
		{
			iTween.MoveBy (m_AddendTargetIst_B[i], iTween.Hash ("x", -(m_AugendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
		}
		}

		for(int i = TempAugTargetIndex_B+1;i < m_ArrangeEquationTargetIst.Count;i ++)
		{
			iTween.MoveBy (m_ArrangeEquationTargetIst[i], iTween.Hash ("x", (m_AugendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
		}

		if(m_MultipierTextNumbers_A[m_currentTest] >1)
		{
			for(int i = 0;i < m_MultiplierTextIst_A.Count;i ++)
			{
				iTween.MoveBy (m_MultiplierTextIst_A[i], iTween.Hash ("x", -(m_AugendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
			}
		}else
		{
			if(m_AddendTextNumbers_A[m_currentTest] >1)
			{
				for(int i = 0 ; i < m_AddendTargetIst_A.Count ; i ++)
				{
					iTween.MoveBy (m_AddendTargetIst_A[i], iTween.Hash ("x", -(m_AugendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
				}
			}else if(m_AddendTextNumbers_A[m_currentTest] == 1)
			{
				iTween.MoveBy (m_AddendTarget_A, iTween.Hash ("x", -(m_AugendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
			}
			
			if(m_AugendTextNumbers_A[m_currentTest] >1)
			{
				for(int i = 0 ; i < m_AugendTargetIst_A.Count ; i ++)
				{
					iTween.MoveBy (m_AugendTargetIst_A[i], iTween.Hash ("x", -(m_AugendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
				}
			}else if(m_AugendTextNumbers_A[m_currentTest] == 1)
			{
				iTween.MoveBy (m_AugendTarget_A, iTween.Hash ("x", -(m_AugendTextNumbers_B[m_currentTest]-1)/2f*m_targetBorderX*m_TargetChangeScale , "time", 1, "easetype", iTween.EaseType.linear));
			}
		}
		
		Invoke ("AugendTargetEnd_B", 1.2f);
	}

	private void AugendTargetEnd_B()
	{
		m_AugendLine_B = false;
		ClearLine ();
		iTween.ColorTo(m_AugendText_B,iTween.Hash("a",0,"time",0.5f, "oncomplete", "Hide", "oncompleteparams", m_AugendText_B, "oncompletetarget",gameObject));
		Invoke("MergeAugendTarget_B",0.6f);
	}
	
	/// <summary>
	/// Same gap-closing maths as MergeAugendTarget_A, using B's index.
	/// </summary>
	private void MergeAugendTarget_B()
	{
		int TempIndex = 0;
		if(m_AugendTextNumbers_B[m_currentTest] >1)
		{
			TempIndex = 1;
		}else {
			TempIndex = 0;
		}
		m_PlusSignText_B.GetComponent<TextMesh>().color = new Color32 (60, 120, 210, 255);
		m_PlusSignText_B.GetComponent<Renderer>().sortingOrder = 50;
		iTween.MoveBy(m_PlusSignText_B, iTween.Hash("x", 0.55f*TempIndex+0.55f-m_targetBorderX*m_TargetChangeScale /2, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveBy(m_PlusSignText_B, iTween.Hash("x", -1.1f-0.55f*TempIndex + m_targetBorderX*m_TargetChangeScale, "time", 0.5f, "delay",0.5f, "easetype", iTween.EaseType.linear));
		if(m_AugendTextNumbers_B[m_currentTest] >1)
		{
			for(int i = 0;i < m_AugendTargetIst_B.Count;i ++)
			{
				iTween.MoveBy (m_AugendTargetIst_B[i], iTween.Hash ("x", -1.1f-0.55f*TempIndex + m_targetBorderX*m_TargetChangeScale , "time", 0.5f,"delay",0.5f, "easetype", iTween.EaseType.linear));
			}
		}
		else{
			iTween.MoveBy (m_AugendTarget_B, iTween.Hash ("x", -1.1f-0.55f*TempIndex + m_targetBorderX*m_TargetChangeScale , "time", 0.5f,"delay",0.5f, "easetype", iTween.EaseType.linear));
		}
		for(int i = TempAugTargetIndex_B+1;i < m_ArrangeEquationTargetIst.Count;i ++)
		{
			iTween.MoveBy (m_ArrangeEquationTargetIst[i], iTween.Hash ("x", -1.1f-0.55f*TempIndex + m_targetBorderX*m_TargetChangeScale , "time", 0.5f,"delay",0.5f, "easetype", iTween.EaseType.linear));
		}
		Invoke ("MergeEnd_B", 1.2f);
	}
	
	private void MergeEnd_B()
	{
		iTween.ColorTo(m_PlusSignText_B,iTween.Hash("a",0,"time",0.5f ,"oncomplete", "Hide", "oncompleteparams", m_PlusSignText_B, "oncompletetarget",gameObject));
		Invoke ("JudgeMultiplier_B", 0.6f);
	}
	
	/// <summary>
	/// Last expansion step. It either builds B's multiplier rows or goes directly to the final
	/// move.
	/// </summary>
	private void JudgeMultiplier_B()
	{
		if(m_MultipierTextNumbers_B[m_currentTest] >1)
		{
			TidyMulTarget_B();
			m_MultiplierLine_B = true;
			iTween.MoveBy(m_MultiplierText_B, iTween.Hash("y", (m_MultipierTextNumbers_B[m_currentTest]-1)/2f * 1, "time", 1, "easetype", iTween.EaseType.linear));
			InitEquationTarget(m_MultiplierTextIst_B,m_ArrangeEndEquationTargetIst_B,m_MultipierTextNumbers_B[m_currentTest],m_MultiplierText_B);
			HideMulTarget_B();
			Invoke ("MulTargetEnd_B", 1.2f);
		}else
		{
			Invoke("FinalMoveTarget",0.1f);
		}
	}
	
	/// <summary>
	/// Mirror of TidyMulTarget_A for equation B.
	/// </summary>
	private void TidyMulTarget_B()
	{
		m_ArrangeEndEquationTargetIst_B.Add (m_BracketLeftText_B);
		if(m_AddendTextNumbers_B[m_currentTest] >1)
		{
			for(int i = 0 ; i < m_AddendTargetIst_B.Count;i ++)
			{
				m_ArrangeEndEquationTargetIst_B.Add (m_AddendTargetIst_B[i]);
			}
		}else if(m_AddendTextNumbers_B[m_currentTest] == 1)
		{
			m_ArrangeEndEquationTargetIst_B.Add (m_AddendTarget_B);
		}
		
		if(m_AugendTextNumbers_B[m_currentTest] >1)
		{
			for(int i = 0 ; i < m_AugendTargetIst_B.Count;i ++)
			{
				m_ArrangeEndEquationTargetIst_B.Add (m_AugendTargetIst_B[i]);
			}
		}
		else if(m_AugendTextNumbers_B[m_currentTest] == 1)
		{
			m_ArrangeEndEquationTargetIst_B.Add (m_AugendTarget_B);
		}
		
		m_ArrangeEndEquationTargetIst_B.Add (m_BracketRightText_B);
	}
	
	/// <summary>
	/// Mirror of HideMulTarget_A for equation B.
	/// </summary>
	private void HideMulTarget_B()
	{
		m_BracketLeftText_B.SetActive (false);
		if(m_AddendTextNumbers_B[m_currentTest] >1)
		{
			for(int i = 0 ; i < m_AddendTargetIst_B.Count;i ++)
			{
				m_AddendTargetIst_B[i].SetActive(false);
			}
		}else if(m_AddendTextNumbers_B[m_currentTest] == 1)
		{
			m_AddendTarget_B.SetActive(false);
		}
		
		if(m_AugendTextNumbers_B[m_currentTest] >1)
		{
			for(int i = 0 ; i < m_AugendTargetIst_B.Count;i ++)
			{
				m_AugendTargetIst_B[i].SetActive(false);
			}
		}
		else if(m_AugendTextNumbers_B[m_currentTest] == 1)
		{
			m_AugendTarget_B.SetActive (false);
		}
		m_BracketRightText_B.SetActive (false);
	}
	
	/// <summary>
	/// Waits 1 second, longer than the 0.6 seconds used for A, before the final move.
	/// </summary>
	private void MulTargetEnd_B()
	{
		m_MultiplierLine_B = false;
		ClearLine ();
		iTween.ColorTo(m_MultiplierText_B,iTween.Hash("a",0,"time",0.5f, "oncomplete", "Hide", "oncompleteparams", m_MultiplierText_B, "oncompletetarget",gameObject));
		Invoke ("FinalMoveTarget", 1f);
	}


	/// <summary>
	/// Gathers the surviving unit copies. Multiplier rows are read from the top row down, keeping
	/// only children named "Target(Clone)" so bracket clones are skipped. Otherwise it takes the
	/// expanded copies or single targets, A before B.
	/// </summary>
	private void TidyProduceTarget()
	{
		if(m_MultipierTextNumbers_A[m_currentTest] >1)
		{
			for(int i = m_MultiplierTextIst_A.Count - 1;i >= 0;i --)
			{
				for(int j = 0;j < m_MultiplierTextIst_A[i].transform.childCount;j ++)
				{
					if(m_MultiplierTextIst_A[i].transform.GetChild(j).name.Equals("Target(Clone)"))
					{
						m_ProduceTargetIst.Add(m_MultiplierTextIst_A[i].transform.GetChild(j).gameObject);
					}
				}
			}
		}else 
		{
			if(m_AddendTextNumbers_A[m_currentTest] > 1)
			{
				for(int i = 0 ; i < m_AddendTargetIst_A.Count ; i++)
				{
					m_ProduceTargetIst.Add(m_AddendTargetIst_A[i]);
				}
			}else if(m_AddendTextNumbers_A[m_currentTest] == 1)
			{
				m_ProduceTargetIst.Add (m_AddendTarget_A);
			}
			if(m_AugendTextNumbers_A[m_currentTest] > 1)
			{
				for(int i = 0 ; i < m_AugendTargetIst_A.Count ; i++)
				{
					m_ProduceTargetIst.Add(m_AugendTargetIst_A[i]);
				}
			}else if(m_AugendTextNumbers_A[m_currentTest] == 1)
			{
				m_ProduceTargetIst.Add (m_AugendTarget_A);
			}
		}
		
		if(m_MultipierTextNumbers_B[m_currentTest] >1)
		{
			for(int i = m_MultiplierTextIst_B.Count - 1;i >= 0;i --)
			{
				for(int j = 0;j < m_MultiplierTextIst_B[i].transform.childCount;j ++)
				{
					if(m_MultiplierTextIst_B[i].transform.GetChild(j).name.Equals("Target(Clone)"))
					{
						m_ProduceTargetIst.Add(m_MultiplierTextIst_B[i].transform.GetChild(j).gameObject);
					}
				}
			}
		}else 
		{
			if(m_AddendTextNumbers_B[m_currentTest] > 1)
			{
				for(int i = 0 ; i < m_AddendTargetIst_B.Count ; i++)
				{
					m_ProduceTargetIst.Add(m_AddendTargetIst_B[i]);
				}
			}else if(m_AddendTextNumbers_B[m_currentTest] == 1)
			{
				m_ProduceTargetIst.Add (m_AddendTarget_B);
			}
			if(m_AugendTextNumbers_B[m_currentTest] > 1)
			{
				for(int i = 0 ; i < m_AugendTargetIst_B.Count ; i++)
				{
					m_ProduceTargetIst.Add(m_AugendTargetIst_B[i]);
				}
			}else if(m_AugendTextNumbers_B[m_currentTest] == 1)
			{
				m_ProduceTargetIst.Add (m_AugendTarget_B);
			}
		}

		// Reparents the copies so they stay visible when FinalMoveTarget fades and deactivates the
		// equation and production groups.
		for(int  i = 0; i < m_ProduceTargetIst.Count;i ++)
		{
			m_ProduceTargetIst[i].transform.parent = m_ProduceRightTargetGroup.transform;
		}
	}

	/// <summary>
	/// Matches the pick against the produced copies. With 12 produced and 15 picked, all 12 copies
	/// are right and picked slots 12 to 14 are errors. With 9 picked, the first 9 copies are right
	/// and copies 9 to 11 are errors. Equal counts give no errors.
	/// </summary>
	private void TidyRightTarget()
	{ 
		if(m_ClickNumber > m_ProduceTargetIst.Count)
		{
			for(int  i = 0; i < m_ProduceTargetIst.Count;i ++)
			{
				m_SelectTargetRightIst.Add(m_ProduceTargetIst[i]);
			}
			for(int  i = m_ProduceTargetIst.Count; i < m_ClickNumber;i ++)
			{
				m_SelectTargetErrorIst.Add(m_SelectTargetIst[i]);
			}
		}else 
		{
			for(int  i = 0; i < m_ClickNumber ;i ++)
			{
				m_SelectTargetRightIst.Add(m_ProduceTargetIst[i]);
			}
			for(int  i = m_ClickNumber; i < m_ProduceTargetIst.Count ;i ++)
			{
				m_SelectTargetErrorIst.Add(m_ProduceTargetIst[i]);
			}
		}
	}

	
	/// <summary>
	/// Sends right copy i to select slot i, staggered by 0.1 seconds each and scaled back to 1. The
	/// last arrival triggers EndJudge. An empty list (count 0) calls EndJudge after 0.5 seconds
	/// instead.
	/// </summary>
	private void MoveRightTargetList(List<GameObject> Ist ,List<GameObject> targetIst)
	{
		if(Ist.Count >0)
		{
			for(int i = 0 ; i< Ist.Count;i ++)
			{
				if(i == Ist.Count-1)
				{
					iTween.MoveTo(Ist[i], iTween.Hash ("position", targetIst[i].transform.position, "time", 1f, "delay", 0.5f + i*0.1f, "easeType", iTween.EaseType.linear,"oncomplete","EndJudge","oncompletetarget",gameObject));
				}else 
				{
					iTween.MoveTo(Ist[i], iTween.Hash ("position", targetIst[i].transform.position, "time", 1f, "delay", 0.5f + i*0.1f, "easeType", iTween.EaseType.linear));
				}
				
				iTween.ScaleTo(Ist[i], iTween.Hash ("scale", new Vector3(1,1,1), "time",1,"delay", 0.5f + i*0.1f, "easeType", iTween.EaseType.linear));
			}
		}else 
		{
			Invoke("EndJudge",0.5f);
		}
	}
	
	
	/// <summary>
	/// Waits 1 second, past the 0.8-second flicker, then drops each error object so its Idle sprite
	/// rests half its height above the ground's centre, staggered by 0.1 seconds. The last drop
	/// schedules Finish. By then ErrorSort has reordered the list, so the stagger follows that
	/// order.
	/// </summary>
	IEnumerator MoveErrorTargetList(List<GameObject> ErrorIst)
	{
		yield return new WaitForSeconds(1.0f);
		
		for(int  i = 0 ; i < ErrorIst.Count ; i ++)
		{
			if(i == ErrorIst.Count-1)
			{
				iTween.MoveTo(ErrorIst[i],iTween.Hash("y",m_Ground.transform.position.y + ErrorIst[i].transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y,
				                                      "time",1,
				                                      "delay",i*0.1f,
				                                      "easeType",iTween.EaseType.easeInBack,
				                                      "oncomplete","InvokeFinish",
				                                      "oncompletetarget",gameObject));
			}else
			{
				iTween.MoveTo(ErrorIst[i],iTween.Hash("y",m_Ground.transform.position.y + ErrorIst[i].transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y,
				                                      "time",1,
				                                      "delay",i*0.1f,
				                                      "easeType",iTween.EaseType.easeInBack));
			}
		}
	}

	/// <summary>
	/// Sorting must finish before the fades start, because the fades deactivate the groups the
	/// copies came from.
	/// </summary>
	private void FinalMoveTarget()
	{
		TidyProduceTarget ();

		TidyRightTarget ();
		
		iTween.ColorTo(m_EquationGroup,iTween.Hash("a",0,"time",0.5f , "oncomplete", "Hide", "oncompleteparams", m_EquationGroup, "oncompletetarget",gameObject));
		iTween.ColorTo(m_ProduceTargetGroup,iTween.Hash("a",0,"time",0.5f ,"oncomplete", "Hide", "oncompleteparams", m_ProduceTargetGroup, "oncompletetarget",gameObject));
		iTween.ColorTo(m_NumberTextGroup,iTween.Hash("a",0,"time",0.5f ,"oncomplete", "Hide", "oncompleteparams", m_NumberTextGroup, "oncompletetarget",gameObject));
		
		MoveRightTargetList (m_SelectTargetRightIst,m_SelectTargetIst);
	}
	
	/// <summary>
	/// Any error marks the test incorrect, flickers and drops the errors, and sorts them by x. With
	/// no errors, Finish is scheduled directly.
	/// </summary>
	private void EndJudge()
	{
		if(m_SelectTargetErrorIst.Count > 0 )
		{
			m_currentTestIsCorrect = false;
			ErrorFlicker(m_SelectTargetErrorIst);
			StartCoroutine(MoveErrorTargetList (m_SelectTargetErrorIst));
			ErrorSort();
		}else
		{
			m_currentTestIsCorrect = true;
			InvokeFinish();
		}
	}
	
	private void InvokeFinish()
	{
		Invoke("Finish",0.5f);
	}
	
	/// <summary>
	/// Four 0.1-second colour tweens on each error's Idle child give two red flashes by 0.8
	/// seconds.
	/// </summary>
	private void ErrorFlicker(List<GameObject> FlickerIst)
	{
		for(int i = 0;i < FlickerIst.Count; i++)
		{
			iTween.ColorTo(FlickerIst[i].transform.Find("Idle").gameObject, iTween.Hash ("color",new Color(1,0.2f,0.2f,1), "time", 0.1f, "delay", 0.1f));
			iTween.ColorTo(FlickerIst[i].transform.Find("Idle").gameObject, iTween.Hash ("color",new Color(1,1,1,1), "time", 0.1f, "delay", 0.3f));
			iTween.ColorTo(FlickerIst[i].transform.Find("Idle").gameObject, iTween.Hash ("color",new Color(1,0.2f,0.2f,1), "time", 0.1f, "delay", 0.5f));
			iTween.ColorTo(FlickerIst[i].transform.Find("Idle").gameObject, iTween.Hash ("color",new Color(1,1,1,1), "time", 0.1f, "delay", 0.7f));
		}
	}
	
	/// <summary>
	/// For every pair (i, j), swaps when element i lies left of element j. This full double loop
	/// leaves the list in ascending x, so element 0 is the leftmost error.
	/// </summary>
	private void ErrorSort()
	{
		for(int i = 0;i<m_SelectTargetErrorIst.Count; i++)
		{
			for(int j = 0;j<m_SelectTargetErrorIst.Count; j++)
			{
				if(m_SelectTargetErrorIst[i].transform.position.x < m_SelectTargetErrorIst[j].transform.position.x)
				{
					GameObject temp = m_SelectTargetErrorIst[i];
					m_SelectTargetErrorIst[i] = m_SelectTargetErrorIst[j];
					m_SelectTargetErrorIst[j] = temp;
				}
			}
		}
	}

	/// <summary>
	/// Shows the player again. On success it advances the test and reports progress; after 3 of 7
	/// tests the ratio is about 0.43. The failure branch is reached only after the error drop, so
	/// the error list is not empty.
	/// </summary>
	void Finish()
	{
		p_player.SetActive (true);
		if (m_currentTestIsCorrect)
		{
			m_currentTest += 1;
			float ratio = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (ratio);
		} else 
		{
			UpdatePlayerOnSuccess ();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure ();
		}
	}
	
	/// <summary>
	/// Places the beacon on the first error after ErrorSort, the leftmost one.
	/// </summary>
	private void FailedEffect()
	{
		p_beaconMiddle.transform.position = m_SelectTargetErrorIst[0].transform.position;
	}
	
	
	/// <summary>
	/// Destroys the per-test roots, cupboard and panel, taking every object parented under them,
	/// and empties every per-test list. The ground, anchors, background and player persist.
	/// </summary>
	private void ClearALLTarget()
	{
		if(m_Cupboard != null)
		{
			Destroy(m_Cupboard);
		}
		
		if(m_NumberPanel != null)
		{
			Destroy(m_NumberPanel);
		}
		
		if (m_SelectTargetGroup != null )
		{
			Destroy(m_SelectTargetGroup);
		}
		
		if (m_EquationGroup != null)
		{
			Destroy(m_EquationGroup);
		}
		
		if (m_ProduceTargetGroup != null)
		{
			Destroy(m_ProduceTargetGroup);
		}
		
		if (m_NumberTextGroup != null )
		{
			Destroy(m_NumberTextGroup);
		}
		
		if (m_ProduceRightTargetGroup != null)
		{
			Destroy(m_ProduceRightTargetGroup);
		}
		
		m_AddendTargetIst_A.Clear();
		
		m_AugendTargetIst_A.Clear();
		
		m_MultiplierTextIst_A.Clear();
		
		m_AddendTargetIst_B.Clear();
		
		m_AugendTargetIst_B.Clear();
		
		m_MultiplierTextIst_B.Clear();
		
		m_ArrangeEndEquationTargetIst_A.Clear();
		
		m_ArrangeEndEquationTargetIst_B.Clear();
		
		m_ArrangeEquationTargetIst.Clear ();
		
		m_SelectTargetIst.Clear();
		
		m_ProduceTargetIst.Clear();
		
		m_SelectTargetRightIst.Clear();
		
		m_SelectTargetErrorIst.Clear();
	}

	/// <summary>
	/// Resets the per-test state and rebuilds the scene for m_currentTest without touching the
	/// generated arrays. A failed test therefore repeats its numbers, and a correct one moves on to
	/// the next row.
	/// </summary>
	protected override void NewTest()
	{
		ClearALLTarget ();
		
		m_duringAnimation = false;
		
		m_AddendLine_A = false;
		
		m_AugendLine_A = false;
		
		m_MultiplierLine_A = false;
		
		m_AddendLine_B = false;
		
		m_AugendLine_B = false;
		
		m_MultiplierLine_B = false;
		
		TempAugTargetIndex_A = 0;
		
		TempAugTargetIndex_B = 0;
		
		m_ClickNumber = 0;

		BuildSectionUI();
	}
	#endregion
}
