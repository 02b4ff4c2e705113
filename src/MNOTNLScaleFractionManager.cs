/*
 * Runs a number-line fraction exercise. Each test shows a quantity as whole unit bars plus one
 * partly filled bar, and the player marks where that quantity lies on an axis labelled 0 to 5 or 0
 * to 3. Start loads prefabs and rolls every test's numbers into arrays indexed by m_currentTest.
 * BuildSectionUI then builds the current test's bars, axis, indicator dot and number panel. In
 * levels 3 and 4 the player first picks a denominator, which produces the fine marks. A committed
 * pick is compared by cross-multiplication, the bars animate onto the axis or to the error spot,
 * and Finish reports the result.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vectrosity;
public class MNOTNLScaleFractionManager : SectionManager
{
	/*本次测试点是
    * 刻度0的点比最大数小，已使用外框体甄别
    * 三种形式，有刻度但没有指针
    * 
    * 10以内：
    * 1，有刻度但是是空刻度
    * 2，空刻度下有指针
    * 3，有刻度，无指针----点击刻度，提示框体出现位置的数，点击提交框体会移动到当前点击刻度的位置。
    * 
    * 10以外：
    * 选择型框体操作
    * 
    */

	private enum ArrangeType
	{
		/// <summary>
		/// The two OneRow cases are handled by the four-argument ArrangeTarget and by
		/// ArrangeFixedNumberTarget, the two MoreRow cases by the six-argument ArrangeTarget, and
		/// the two Centre cases by CentreArrangeTarget; a value a method's switch does not list
		/// makes that method do nothing.
		/// </summary>
		OneRowRandomNumHorizontal,//水平一行任意个数目
		OneRowRandomNumVertical,//垂直一行任意个数目 
		CentreArrangeHorizontal, //中心对齐（水平）
		CentreArrangeVertical, //中心对齐（垂直）
		MoreRowFixedNumHorizontal,//固定每行个数（水平）
		MoreRowFixedNumVertical,//固定每列个数（垂直）
	}
	/// <summary>
	/// Chooses whether SetTexture_UV cuts the texture into side-by-side strips (Horizontal) or
	/// stacked strips (Vertical); InitTarget_UV passes Horizontal.
	/// </summary>
	private enum Set_UV_TextureType
	{
		Horizontal,//水平
		Vertical,//竖直
	}
	#region private Member
	/// <summary>
	/// Last sender that was not the confirm button. The enter, exit and down branches test its
	/// parent name, so it still points at the last mark or Scale button when the confirm button is
	/// pressed.
	/// </summary>
	private GameObject m_buttonName;
	/// <summary>
	/// Index of the chosen fine mark, which is the pick counted in steps of 1/m_CurrentDenominator;
	/// it is parsed from the mark's name, which InitSmallMark and ProduceSmallMark set to the
	/// mark's index.
	/// </summary>
	private int m_CurrentNumber = 0;
	/// <summary>
	/// Denominator of the player's marks: copied from the test's denominator in level type 0,
	/// parsed from the pressed Scale button's name in type 1, and 0 until one of these happens.
	/// </summary>
	private int m_CurrentDenominator = 0; 
	/// <summary>
	/// Counts MoveSelectTarget calls; calls 1 to 3 each reveal one more unit of fine marks, and the
	/// fourth ends the reveal.
	/// </summary>
	private int m_MoveIndex = 0;
	/// <summary>
	/// Per-test arrays, each m_maxTest long and filled once by InitGameVariables; all are read at
	/// index m_currentTest.
	/// </summary>
	private int[] m_BigMarkNumbers;
	private int[] m_DenominatorNumbers;
	private int[] m_NumeratorNumbers;
	private int[] m_IntegerTextNumbers;
	private int[] m_TargetSideNumbers;
	private int[] m_SmallMarkNumbers;
	/// <summary>
	/// 0 means fine marks exist from the start and the denominator is fixed; 1 means the player
	/// chooses the denominator from the Scale buttons first.
	/// </summary>
	private int[] m_LevelTypes;
	/// <summary>
	/// Target quantity counted in the test's own fraction steps (whole part × denominator +
	/// numerator). JudgeIsMove computes it and JudgeResult reuses it, so JudgeIsMove must run
	/// first.
	/// </summary>
	private int TempTargetNumber;
	private int m_TempDenominatorNumbers;
	private int m_TempIntegerTextNumbers;
	private int m_currentLevel;
	private int m_currentTest;
	/// <summary>
	/// World spacing between fine marks, one interval width divided by the denominator; it is set
	/// as a side effect of Set_SmallMark_Trigger and read afterwards by InitSmallMark.
	/// </summary>
	private float m_CurrentUnitLength = 0f;
	/// <summary>
	/// World width of one interval between neighbouring whole-number marks; see
	/// CalculateTargetScale.
	/// </summary>
	private float m_TargetChangeSizeX = 0f;
	/// <summary>
	/// Scale factor that makes a unit bar's rim exactly one interval wide.
	/// </summary>
	private float m_TargetChangeScale = 0f;
	private float m_delayTime = 0f;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set while a commit is animating. MouseActions ignores all input while it is true; it is
	/// cleared at the end of MoveSelectTarget or by NewTest.
	/// </summary>
	private bool m_duringAnimation = false;
	/// <summary>
	/// While true, Update moves the number panel (and, with the next flag, the indicator dot) to
	/// m_CurrentNumber's fine mark every frame, so both follow the hover or tap selection.
	/// </summary>
	private bool m_IsRefurbish_NumberPanel = false;
	private bool m_IsRefurbish_IndicatorDot = false;
	/// <summary>
	/// Input mode: false while the denominator is chosen from Scale buttons, true once fine marks
	/// can be picked.
	/// </summary>
	private bool m_IsTypeReplace = false;
	/// <summary>
	/// Rim width and height of the unit bar prefab, read once in InitBackGround; every bar, slice
	/// and edge-marker spacing is derived from them.
	/// </summary>
	private float m_targetBorderX = 0;
	private float m_targetBorderY = 0;
	#endregion
	#region Config Member
	private int m_maxResult = 10;
	/// <summary>
	/// Number of tests in a session; it sizes the per-test arrays and divides the progress fraction
	/// in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Exclusive upper bound for Random.Range, so rolled denominators are 2 to 4.
	/// </summary>
	private int m_DenominatorMax = 5;
	private float m_TextInterval = 0.55f;	
	#endregion
	#region Object Member
	private GameObject m_GroundPrefab;
	private GameObject m_FunctionGotPrefab;
	private GameObject m_SelectScalePrefab;
	private GameObject m_CarveUpTargetPrefab;
	private GameObject m_InitTargetPrefab;
	private GameObject m_TargetPrefab;
	private GameObject m_TargetSidePrefab;
	private GameObject m_BigMarkTargetPrefab;
	private GameObject m_SmallMarkTargetPrefab;
	private GameObject m_MarkTextPrefab;
	private GameObject m_NumberAxisPrefab;
	private GameObject m_IndicatorDotPrefab;
	private GameObject m_NumberPanelPrefab;

	private GameObject m_Ground;
	private GameObject m_FunctionGot;
	private GameObject m_SelectScale;
	private GameObject m_SelectScalePanel;
	private GameObject m_CarveUpTarget;
	private GameObject m_InitTarget;
	private GameObject m_Target;
	private GameObject m_TargetSide;
	private GameObject m_BigMarkTarget;
	private GameObject m_SmallMarkTarget;
	private GameObject m_MarkText;
	private GameObject m_NumberAxis;
	private GameObject m_IndicatorDot;
	private GameObject m_NumberPanel;
	private GameObject m_NumberPanelFraction;
	private GameObject m_NumberPanelIntegerText;
	private GameObject m_NumberPanelDenominatorText;
	private GameObject m_NumberPanelNumeratorText;
	private GameObject m_targetUVPos;
	private GameObject m_TargetGroup;
	private GameObject m_SelectSmallMarkGroup;
	private GameObject m_SmallMarkGroup;
	private GameObject m_BigMarkGroup;
	private GameObject m_MarkTextGroup;
	private GameObject m_InitTargetGroup;
	private GameObject m_TargetSideGroup;
	private GameObject m_TargetUVPosGroup;
	private List<GameObject> m_SelectSmallMarkIst = new List<GameObject>();
	private List<GameObject> m_TargetIst = new List<GameObject>();
	private List<GameObject> m_InitTargetNumIst = new List<GameObject>();
	private List<GameObject> m_SmallMarkIst = new List<GameObject>();
	private List<GameObject> m_BigMarkIst = new List<GameObject>();
	private List<GameObject> m_MarkTextIst = new List<GameObject>();
	private List<GameObject> m_CurrentTargetSideIst = new List<GameObject>();
	private List<GameObject> m_CurrentTargetUVIst = new List<GameObject>();
	/// <summary>
	/// Active slice holders of every bar in bar order, so index k is the k-th filled fraction step
	/// of the target; JudgeResult uses m_CurrentNumber as an index into this list.
	/// </summary>
	private List<GameObject> m_AllTargetUVIst = new List<GameObject>();
	/// <summary>
	/// One list of slice holders per bar, indexed by bar position. InitTargetUVpos appends a new
	/// inner list only when the index reaches the count, so bars must be built in order starting
	/// from 0.
	/// </summary>
	private List<List<GameObject>> m_TargetUVPosIst = new List<List<GameObject>>();
	/// <summary>
	/// Anchor objects under the FunctionGot instance. They are found once, on the first test, and
	/// InitPritAndAllDot repositions them for every test.
	/// </summary>
	private GameObject m_TargetGoalDot;
	private GameObject m_StartGoalDot;
	private GameObject m_NumberPanelGoalDot;
	private GameObject m_ErrorGoalDot;
	private GameObject m_NumberAxisGoalDot;
	private GameObject m_FristTargetGoalDot;
	private GameObject m_FristMoveTargetGoalDot;
	#endregion
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;
	#region 场景初始化
	/// <summary>
	/// The order matters. Prefabs must be loaded before fonts are set on them and before
	/// InitBackGround reads the rim size. The test arrays must exist before BuildSectionUI reads
	/// them.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();

		m_currentTest = 0;
		LoadAssetBundle();
		InitAllfont();
		InitBackGround();//加载背景（包括顶部遮挡物）
		InitGameVariables();
		BuildSectionUI();
	}
	#endregion
	#region 场景的刷新
	/// <summary>
	/// Nothing moves while the base class reports the section as blocked; otherwise the two flags
	/// set by a mark hover or tap keep the panel and dot on the selected mark.
	/// </summary>
	private void Update()
	{
		if (!p_blocked)
		{
		if (m_IsRefurbish_NumberPanel)
		{
			RefurbishNumPanel(m_CurrentNumber);
		}
		if (m_IsRefurbish_IndicatorDot)
		{
			RefurbishIndicatorDot(m_CurrentNumber);
		}
		}
	}
	/// <summary>
	/// Moves the panel horizontally over fine mark Int, keeping its height, and rewrites its text;
	/// a value of 0 or below falls back to mark 0. Int must be below the number of fine marks.
	/// </summary>
	private void RefurbishNumPanel(int Int)
	{
		if (Int > 0)
		{
			m_NumberPanel.transform.position = new Vector3(m_SmallMarkIst[Int].transform.position.x, m_NumberPanel.transform.position.y, 0);
			NumberPanel(Int);
		}
		else
		{
			m_NumberPanel.transform.position = new Vector3(m_SmallMarkIst[0].transform.position.x, m_NumberPanel.transform.position.y, 0);
			NumberPanel(0);
		}
	}
	/// <summary>
	/// Chooses which parts of a mixed number to show, then writes the whole part Int / Denominator
	/// and the remainder Int % Denominator. Example with Denominator 3: Int 2 shows only 2/3, Int 6
	/// shows only 2, and Int 7 shows 2 beside 1/3 at x −0.15 and +0.15.
	/// </summary>
	private void NumberPanel(int Int)
	{
		int Denominator = 0;//分母
		// Type 0 uses the test's own denominator; type 1 uses the denominator the player chose.
		if (m_LevelTypes[m_currentTest] == 0)
		{
			Denominator = m_DenominatorNumbers[m_currentTest];
		}
		else if (m_LevelTypes[m_currentTest] == 1)
		{
			Denominator = m_CurrentDenominator;
		}

		// Int 0 falls through to the next branch because 0 % Denominator is 0, so an empty pick
		// shows the whole part 0. With denominator 1 (level 0) every pick shows only a whole
		// number.
		if (Int < Denominator && Int != 0)//小于分母
		{
			m_NumberPanelIntegerText.SetActive(false);
			m_NumberPanelFraction.SetActive(true);
			m_NumberPanelIntegerText.transform.localPosition = new Vector3(0, 0.085f, 0);
			m_NumberPanelFraction.transform.localPosition = new Vector3(0, 0.085f, 0);
		}
		else if (Int % Denominator == 0)//等分母
		{
			m_NumberPanelIntegerText.SetActive(true);
			m_NumberPanelFraction.SetActive(false);
			m_NumberPanelIntegerText.transform.localPosition = new Vector3(0, 0.085f, 0);
			m_NumberPanelFraction.transform.localPosition = new Vector3(0, 0.085f, 0);
		}
		else//其他情况融合
		{
			m_NumberPanelIntegerText.SetActive(true);
			m_NumberPanelFraction.SetActive(true);
			m_NumberPanelIntegerText.transform.localPosition = new Vector3(-0.15f, 0.085f, 0);
			m_NumberPanelFraction.transform.localPosition = new Vector3(0.15f, 0.085f, 0);
		}

		m_NumberPanelIntegerText.GetComponent<TextMesh>().text = (Int / Denominator).ToString();
		m_NumberPanelDenominatorText.GetComponent<TextMesh>().text = Denominator.ToString();
		m_NumberPanelNumeratorText.GetComponent<TextMesh>().text = (Int % Denominator).ToString();
	}
	/// <summary>
	/// Uses the same mark lookup as RefurbishNumPanel but moves only the indicator dot, keeping its
	/// height.
	/// </summary>
	private void RefurbishIndicatorDot(int Int)
	{
		if (Int > 0)
		{
			m_IndicatorDot.transform.position = new Vector3(m_SmallMarkIst[Int].transform.position.x, m_IndicatorDot.transform.position.y, 0);
		}
		else
		{
			m_IndicatorDot.transform.position = new Vector3(m_SmallMarkIst[0].transform.position.x, m_IndicatorDot.transform.position.y, 0);
		}
	}
	#endregion
	#region 资源的加载
	/// <summary>
	/// Loads every prefab by asset name from the base class's bundle; later steps call GetComponent
	/// and Find on these, so each name must exist in the bundle.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_CarveUpTargetPrefab = p_assetBundle.LoadAsset<GameObject>("FOTNLScaleFractionManagerCarveUpTarget");
		m_InitTargetPrefab = p_assetBundle.LoadAsset<GameObject>("FOTNLScaleFractionManagerInitTarget");
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("FOTNLScaleFractionManagerGround");
		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("FOTNLScaleFractionManagerFunctionGot");
		m_SelectScalePrefab = p_assetBundle.LoadAsset<GameObject>("FOTNLScaleFractionManagerSelectScale");
		m_TargetPrefab = p_assetBundle.LoadAsset<GameObject>("FOTNLScaleFractionManagerTarget");
		m_TargetSidePrefab = p_assetBundle.LoadAsset<GameObject>("FOTNLScaleFractionManagerTargetSide");
		m_BigMarkTargetPrefab = p_assetBundle.LoadAsset<GameObject>("FOTNLScaleFractionManagerBigMarkTarget");
		m_SmallMarkTargetPrefab = p_assetBundle.LoadAsset<GameObject>("FOTNLScaleFractionManagerSmallMarkTarget");
		m_MarkTextPrefab = p_assetBundle.LoadAsset<GameObject>("FOTNLScaleFractionManagerMarkText");
		m_NumberAxisPrefab = p_assetBundle.LoadAsset<GameObject>("FOTNLScaleFractionManagerNumberAxis");
		m_IndicatorDotPrefab = p_assetBundle.LoadAsset<GameObject>("FOTNLScaleFractionManagerIndicatorDot");
		m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("FOTNLScaleFractionManagerNumberPanel");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Farm");
	}
	#endregion
	//初始化所有备选字体
	private void InitAllfont()
	{
		// Assigns the default font and its material to the prefabs' text meshes before anything is
		// instantiated, so every later copy carries them; InitNumberPanel finds the same child
		// paths on its instance.
		m_MarkTextPrefab.GetComponent<TextMesh>().font = 
		ResourceManager.Instance.defaultChineseFont;
		m_MarkTextPrefab.GetComponent<MeshRenderer>().material = 
		    ResourceManager.Instance.defaultChineseFont.material;
		m_NumberPanelPrefab.transform.Find("IntegerText").GetComponent<TextMesh>().font = 
			ResourceManager.Instance.defaultChineseFont;
		m_NumberPanelPrefab.transform.Find("IntegerText").GetComponent<MeshRenderer>().material = 
		    ResourceManager.Instance.defaultChineseFont.material;
		m_NumberPanelPrefab.transform.Find("Fraction/NumeratorText").GetComponent<TextMesh>().font =
			ResourceManager.Instance.defaultChineseFont;
		m_NumberPanelPrefab.transform.Find("Fraction/NumeratorText").GetComponent<MeshRenderer>().material =
			ResourceManager.Instance.defaultChineseFont.material;
		m_NumberPanelPrefab.transform.Find("Fraction/DenominatorText").GetComponent<TextMesh>().font =
			ResourceManager.Instance.defaultChineseFont;
		m_NumberPanelPrefab.transform.Find("Fraction/DenominatorText").GetComponent<MeshRenderer>().material =
			ResourceManager.Instance.defaultChineseFont.material;
	}
	//更换背景
	private void ChangeBackGround(GameObject BG)
	{
		// Copies the given prefab's sprite onto the scene object named Background. If the prefab
		// has a Top child, an overlay is added at sorting order 90 with its top edge at local y 6
		// (6 minus its half-height).
		float TempAbsMaxOfYLEG = 6f;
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
			m_BackGroundTop.transform.localPosition = new Vector3(0, TempAbsMaxOfYLEG - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y,0);
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	//初始化背景和地面
	private void InitBackGround()
	{
		// Places the ground so its bottom edge sits at y −6 and puts FunctionGot at the origin. It
		// also caches the rim size that CalculateTargetScale and all bar layout depend on.
		float TempAbsMaxOfYLEG = 6f;
		ChangeBackGround(m_BackGroundPrefab);
		m_Ground = Instantiate(m_GroundPrefab);
		m_Ground.name = "GreenGround";
		m_Ground.transform.localScale = new Vector3(1f, 1f, 1f);
		m_Ground.transform.position = new Vector3(0, -TempAbsMaxOfYLEG + m_Ground.GetComponent<Renderer>().bounds.extents.y, 0);
		m_FunctionGot = Instantiate(m_FunctionGotPrefab);
		m_FunctionGot.name = "FunctionGot";
		m_FunctionGot.transform.position = Vector3.zero;
		// Read from the prefab's renderer bounds, so this is the rim size at the prefab's own
		// scale, before any per-test scaling.
		m_targetBorderX = m_TargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.x;
		m_targetBorderY = m_TargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.y;
	}
	#region 游戏逻辑的初始化以及基本的初始化
	//游戏变量初始化
	protected override void InitGameVariables()
	{
		// Rolls the numbers for all m_maxTest tests at once. Levels 0–2 give type 0 with 6
		// whole-number marks, and levels 3–4 give type 1 with 4; any other level leaves the array
		// at its default 0. Level 0 uses whole numbers only: denominator 1, numerator 0 and a
		// whole part of 1–5. Other levels roll a denominator of 2–4 and a numerator from 1 to
		// denominator − 1.
		m_currentLevel = GameController.Instance.currentLevel;
		m_LevelTypes = new int[m_maxTest];
		m_BigMarkNumbers = new int[m_maxTest];
		m_DenominatorNumbers = new int[m_maxTest];
		m_NumeratorNumbers = new int[m_maxTest];
		m_TargetSideNumbers = new int[m_maxTest];
		m_SmallMarkNumbers = new int[m_maxTest];
		m_IntegerTextNumbers = new int[m_maxTest];
		// The retry loops keep each test's denominator and whole part different from the previous
		// test's; test 0 takes its first roll.
		bool NoEqual = false;//用于判断分母每次不要相等
		bool NoEqual2 = false;//用于判断目标数字每次不要相等
		for (int i = 0; i < m_maxTest; i++)
		{
			if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
			{
				m_LevelTypes[i] = 0;
			}
			else if (m_currentLevel == 3 || m_currentLevel == 4)
			{
				m_LevelTypes[i] = 1;
			}
			if (m_LevelTypes[i] == 0)
			{
				m_BigMarkNumbers[i] = 6;
			}
			else if (m_LevelTypes[i] == 1)
			{
				m_BigMarkNumbers[i] = 4;
			}
			if (m_currentLevel == 0)
			{
				m_DenominatorNumbers[i] = 1;
				m_NumeratorNumbers[i] = 0;
				m_TargetSideNumbers[i] = 1;
				// Fine marks cover the whole axis: (marks − 1) × denominator + 1. For example, 6
				// marks and denominator 1 give 6 fine marks, one per whole number.
				m_SmallMarkNumbers[i] = (m_BigMarkNumbers[i] - 1) * m_DenominatorNumbers[i] + 1;
				NoEqual2 = true;
				while (NoEqual2)
				{
					// The int overload of Random.Range excludes its maximum, so this yields 1 to 5
					// and the target never passes the last label.
					m_TempIntegerTextNumbers = Random.Range(1, m_BigMarkNumbers[i]);
					if (i == 0)
					{
						m_IntegerTextNumbers[i] = m_TempIntegerTextNumbers;
						NoEqual2 = false;
					}
					else if (m_TempIntegerTextNumbers != m_IntegerTextNumbers[i - 1])
					{
						m_IntegerTextNumbers[i] = m_TempIntegerTextNumbers;
						NoEqual2 = false;
					}
				}
			}
			else
			{
				NoEqual = true;
				while (NoEqual)
				{
					m_TempDenominatorNumbers = Random.Range(2, m_DenominatorMax);
					if (i == 0)
					{
						m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
						NoEqual = false;
					}
					else if (m_TempDenominatorNumbers != m_DenominatorNumbers[i - 1])
					{
						m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
						NoEqual = false;
					}
				}
				m_NumeratorNumbers[i] = Random.Range(1, m_DenominatorNumbers[i]);
				// A bar split into d slices gets d + 1 edge markers, one at each slice boundary.
				m_TargetSideNumbers[i] = m_DenominatorNumbers[i] + 1;
				// For type 0 with denominator 3: (6 − 1) × 3 + 1 = 16 fine marks, one every third
				// of a unit from 0 to 5.
				m_SmallMarkNumbers[i] = (m_BigMarkNumbers[i] - 1) * m_DenominatorNumbers[i] + 1;
				NoEqual2 = true;
				while (NoEqual2)
				{
					// The whole part runs from 1 to marks − 2, so the target plus its fraction
					// stays below the last label: 1–4 for type 0 and 1–2 for type 1. With only two
					// choices in type 1, the retry loop makes consecutive tests alternate.
					m_TempIntegerTextNumbers = Random.Range(1, m_BigMarkNumbers[i] - 1);
					if (i == 0)
					{
						m_IntegerTextNumbers[i] = m_TempIntegerTextNumbers;
						NoEqual2 = false;
					}
					else if (m_TempIntegerTextNumbers != m_IntegerTextNumbers[i - 1])
					{
						m_IntegerTextNumbers[i] = m_TempIntegerTextNumbers;
						NoEqual2 = false;
					}
				}
			}
		}
	}
	#endregion
	//计算每次的刻度比例
	private void CalculateTargetScale()
	{
		// The axis is 15 world units long, so one whole-number interval is 15 / (marks − 1): 3
		// units for type 0 (6 marks) and 5 for type 1 (4 marks). Dividing by the rim width gives
		// the scale at which a bar exactly fills one interval; for example, a rim 2 wide in type 1
		// needs scale 2.5.
		m_TargetChangeSizeX = 15f / (m_BigMarkNumbers[m_currentTest] - 1);
		m_TargetChangeScale = m_TargetChangeSizeX / m_targetBorderX;
	}
	//初始化目标，数轴，面板等指示点
	private void InitPritAndAllDot()
	{
		CalculateTargetScale();
		// FunctionGot persists between tests, so its anchors are looked up only once; their
		// positions are reset every test because they depend on the interval width.
		if (m_currentTest == 0)
		{
			m_TargetGoalDot = m_FunctionGot.transform.Find("TargetGoalDot").gameObject;
			m_StartGoalDot = m_FunctionGot.transform.Find("StartGoalDot").gameObject;
			m_NumberPanelGoalDot = m_FunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
			m_ErrorGoalDot = m_FunctionGot.transform.Find("ErrorGoalDot").gameObject;
			m_FristTargetGoalDot = m_FunctionGot.transform.Find("FristTargetGoalDot").gameObject;
			m_NumberAxisGoalDot = m_FunctionGot.transform.Find("NumberAxisGoalDot").gameObject;
			m_FristMoveTargetGoalDot = m_FunctionGot.transform.Find("FristMoveTargetGoalDot").gameObject;
		}
		// Fixed anchors: the axis starts at x −7.5, unsorted bars start from (−5, −2), and the
		// number panel sits above the axis by 0.5 plus half its panel height.
		m_TargetGoalDot.transform.localPosition = new Vector3(-5f, -2, 0);
		m_StartGoalDot.transform.localPosition = new Vector3(-7.5f, 0f, 0f);
		m_NumberPanelGoalDot.transform.localPosition = new Vector3(-7.5f, 0.5f + m_NumberPanelPrefab.transform.Find("Panel").GetComponent<SpriteRenderer>().bounds.extents.y, 0f);
		//最初目标的添加可能不适应所有变化，所以暂时建立适应变化规律
		m_FristTargetGoalDot.transform.localPosition = new Vector3(m_StartGoalDot.transform.position.x + m_TargetChangeSizeX / 2f,
			m_StartGoalDot.transform.position.y + m_targetBorderY / 2f * m_TargetChangeScale, 0);
		// The first bar's resting place is centred over the first interval (start x plus half an
		// interval) and raised by half a scaled rim height so it sits on the axis. MoveTargetList
		// first lands bars 0.5 right of and 0.5 above that point, and AgainMove then drops them
		// into place.
		m_FristMoveTargetGoalDot.transform.localPosition = new Vector3(m_StartGoalDot.transform.position.x + m_TargetChangeSizeX / 2f+0.5f,
0.5f + m_StartGoalDot.transform.position.y + m_targetBorderY / 2f * m_TargetChangeScale, 0);
		m_NumberAxisGoalDot.transform.localPosition = Vector3.zero;
		// The error area starts at x −2.5 on top of the ground, raised by half an unscaled rim
		// height so bars sent there rest on the ground.
		m_ErrorGoalDot.transform.localPosition = new Vector3(-2.5f, m_Ground.GetComponent<Renderer>().bounds.max.y + m_targetBorderY/2f, 0);
	}
    /// <summary>
    /// Build order matters: the anchors must be placed before the bars, axis and panel are
    /// positioned from them. The axis must exist before a denominator is committed, because
    /// ProduceSmallMark parents its marks to the axis's SmallMark group.
    /// </summary>
    protected override void BuildSectionUI()
	{
        InitPlayer();
        InitPritAndAllDot();
		InitGroup();
        InitIntegerTarget();
        InitNumberPanel();//在田中添加
        m_NumberPanel.SetActive(false);//面板初始隐藏
        // Type 0 starts directly in picking mode with the test's denominator; type 1 hides the dot
        // and leaves the axis without fine marks until a denominator is committed.
        if (m_LevelTypes[m_currentTest] == 0)
		{
			InitIndicatorDot(true);
			InitNumberAxis(true);
			m_IsTypeReplace = true;
			m_CurrentDenominator = m_DenominatorNumbers[m_currentTest];
		}
		else if (m_LevelTypes[m_currentTest] == 1)
		{
			InitIndicatorDot(false);
			InitNumberAxis(false);
			InitSelectScaleTarget();
			m_IsTypeReplace = false;
		}
	}
	/// <summary>
	/// The player stays hidden until Finish shows it, standing on top of the ground at the axis
	/// start x.
	/// </summary>
	private void InitPlayer()
	{
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		p_player.gameObject.SetActive(false);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		p_player.transform.position = new Vector3(-7.5f, m_Ground.GetComponent<Renderer>().bounds.max.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
	}
	//初始化组
	private void InitGroup()
	{
		// Fresh roots are made every test, so ClearALLTarget can remove all bars and preview marks
		// by destroying these two objects.
		m_TargetGroup = new GameObject("TargetGroup");
		m_TargetGroup.transform.position = Vector3.zero;
		m_SelectSmallMarkGroup = new GameObject("SelectSmallMarkGroup");
		m_SelectSmallMarkGroup.transform.position = Vector3.zero;
	}
	//初始化数轴
	private void InitNumberAxis(bool IsSmallMark)
	{
		// Instantiates the axis at the origin anchor and fills its BigMark and MarkText groups,
		// plus its SmallMark group when IsSmallMark is true; the SmallMark group is still cached
		// when empty, for ProduceSmallMark to use.
		m_NumberAxis = Instantiate(m_NumberAxisPrefab);
		m_NumberAxis.name = "NumberAxis";
		m_NumberAxis.transform.position = m_NumberAxisGoalDot.transform.position;
		m_SmallMarkGroup = m_NumberAxis.transform.Find("SmallMark").gameObject;
		m_BigMarkGroup = m_NumberAxis.transform.Find("BigMark").gameObject;
		m_MarkTextGroup = m_NumberAxis.transform.Find("MarkText").gameObject;
		//目前依照情况选择多少个刻度大刻度，
		InitBigMark(m_BigMarkGroup, m_BigMarkNumbers[m_currentTest]);
		InitMarkText(m_MarkTextGroup, m_BigMarkNumbers[m_currentTest]);
		if (IsSmallMark)
		{
			InitSmallMark(m_SmallMarkGroup, m_SmallMarkNumbers[m_currentTest], true);
		}
	}
	#region 整数目标
	//初始化整数目标
	private void InitIntegerTarget()
	{
		// Builds one fully filled bar per whole unit of the target, with rim and edge markers
		// hidden, then the partial bar. It then lists the active slices in bar order and lays the
		// bars out three per row, 5 apart, with rows 1.5 lower. Example: target 2 1/3 gives bars 0
		// and 1 with three slices each, plus bar 2 with one visible slice.
		for (int i = 0; i < m_IntegerTextNumbers[m_currentTest]; i++)
		{
			m_Target = Instantiate(m_TargetPrefab);
			m_Target.name = "UnitTarget";
			m_Target.transform.parent = m_TargetGroup.transform;
			m_Target.transform.localPosition = m_TargetGoalDot.transform.position;
			//添加外框和切片属性
			m_Target.transform.Find("Rim").gameObject.SetActive(false);
			m_TargetSideGroup = m_Target.transform.Find("Side").gameObject;
			m_InitTargetGroup = m_Target.transform.Find("Target").gameObject;
			//目标uv位置
			InitTargetUVpos(m_InitTargetGroup, m_DenominatorNumbers[m_currentTest], i);
			// Each slice is created with sorting order 10 and parented under the holder made by
			// the previous call.
			InitTarget_UV(m_InitTargetGroup, m_TargetUVPosIst[i], m_DenominatorNumbers[m_currentTest],10);
			InitTargetSide(m_TargetSideGroup, m_TargetSideNumbers[m_currentTest],false);
			m_TargetIst.Add(m_Target);
		}
		//小数目标
		InitFractionTarget();
		StatisticsTargetUVNum(m_TargetIst);
		ArrangeTarget(m_TargetIst, 5f, -1.5f, ArrangeType.MoreRowFixedNumHorizontal, m_TargetIst.Count, 3);
	}
	//初始化分数目标
	private void InitFractionTarget()
	{
		// Skipped when the denominator is 1 (level 0), so whole-number tests have no partial bar.
		// The partial bar is indexed right after the whole bars and keeps its rim and edge markers
		// visible.
		if (m_DenominatorNumbers[m_currentTest] > 1)
		{
			m_Target = Instantiate(m_TargetPrefab);
			m_Target.name = "UnitTarget";
			m_Target.transform.parent = m_TargetGroup.transform;
			m_Target.transform.localPosition = m_TargetGoalDot.transform.position;
			//添加外框和切片属性
			m_Target.transform.Find("Rim").gameObject.SetActive(true);
			m_TargetSideGroup = m_Target.transform.Find("Side").gameObject;
			m_InitTargetGroup = m_Target.transform.Find("Target").gameObject;
			int CurrentIndex = m_IntegerTextNumbers[m_currentTest];

			//目标uv位置
			InitTargetUVpos(m_InitTargetGroup, m_DenominatorNumbers[m_currentTest], CurrentIndex);
			InitTarget_UV(m_InitTargetGroup, m_TargetUVPosIst[CurrentIndex], m_DenominatorNumbers[m_currentTest],10);
			InitTargetSide(m_TargetSideGroup, m_TargetSideNumbers[m_currentTest],true);
		// Hides holders from index numerator onward. For example, denominator 4 and numerator 3
		// hide holder 3, leaving three quarters visible; hidden holders are left out of
		// m_AllTargetUVIst.
		for (int i = 0; i < m_DenominatorNumbers[m_currentTest]; i++)
		{
            if (i >m_NumeratorNumbers[m_currentTest]-1)
			{
				m_TargetUVPosIst[m_IntegerTextNumbers[m_currentTest]][i].SetActive(false);
			}
		}
			m_TargetIst.Add(m_Target);
		}
	}
	#endregion
	//初始化指示点
	private void InitIndicatorDot(bool IsShow)
	{
		// Created at the axis start for every test; in type 1 it stays hidden until
		// MoveSelectTarget finishes.
		m_IndicatorDot= Instantiate(m_IndicatorDotPrefab);
		m_IndicatorDot.name = "IndicatorDot";
		m_IndicatorDot.transform.position = m_StartGoalDot.transform.position;
		m_IndicatorDot.SetActive(IsShow);
	}
	//初始化小数面板
	private void InitNumberPanel()
	{
		// Caches the panel's text children; the texts start at 0 and NumberPanel rewrites them on
		// selection.
		m_NumberPanel = Instantiate(m_NumberPanelPrefab);
		m_NumberPanel.name = "NumberPanel";
		m_NumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
		m_NumberPanelFraction = m_NumberPanel.transform.Find("Fraction").gameObject;
		m_NumberPanelIntegerText = m_NumberPanel.transform.Find("IntegerText").gameObject;
		m_NumberPanelDenominatorText = m_NumberPanelFraction.transform.Find("DenominatorText").gameObject;
		m_NumberPanelNumeratorText = m_NumberPanelFraction.transform.Find("NumeratorText").gameObject;
		m_NumberPanelIntegerText.GetComponent<TextMesh>().text = "0";
		m_NumberPanelDenominatorText.GetComponent<TextMesh>().text = "0";
		m_NumberPanelNumeratorText.GetComponent<TextMesh>().text = "0";
	}

    private void InitSelectScaleTarget()
	{
        // Places the denominator chooser at the first interval's centre, at axis height (the first
        // bar anchor minus half a scaled rim). Each child of its Scale group gets OnMouseAction.
        // MouseActions recognises these children by the parent name Scale and parses each child's
        // name as the denominator, so the names must be integers.
        m_SelectScale = Instantiate(m_SelectScalePrefab);
		m_SelectScale.name = "SelectScale";
        m_SelectScale.transform.position = new Vector3(m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y - m_targetBorderY / 2f * m_TargetChangeScale, m_FristTargetGoalDot.transform.position.z);
        m_SelectScalePanel = m_SelectScale.transform.Find("Panel").gameObject;
		m_SelectScalePanel.SetActive(false);
		foreach (Transform I in m_SelectScale.transform.Find("Scale"))
		{
            I.gameObject.AddComponent<OnMouseAction>();
        }
        InitSelectSmallMark();
    }

    private void InitSelectSmallMark()
	{
		// Creates ten preview marks stacked at the axis start, with colliders disabled so they
		// never become senders. ArrangeSelectSmallMark spreads the first few of them to preview
		// the chosen denominator.
		for (int i = 0; i < 10; i++)
		{
			m_SmallMarkTarget = Instantiate(m_SmallMarkTargetPrefab);
            m_SmallMarkTarget.name = "SmallMark";
            m_SmallMarkTarget.transform.parent = m_SelectSmallMarkGroup.transform;
			m_SmallMarkTarget.transform.localPosition = m_StartGoalDot.transform.position;
			m_SmallMarkTarget.GetComponent<BoxCollider2D>().enabled = false;
			m_SelectSmallMarkIst.Add(m_SmallMarkTarget);
		}
	}
	//排列所选的刻度（第一次产生刻度和第二次之后的移动刻度都可使用这个方法）
	private void ArrangeSelectSmallMark(List<GameObject> Ist,int CurrentNum)
	{
		// With a positive count, spreads the first CurrentNum marks at interval / CurrentNum; for
		// example, type 1 (interval 5) with 4 gives spacing 1.25. With 0 or less, all marks
		// collapse onto the first mark's position. CurrentNum must not exceed the ten marks
		// created.
		if (CurrentNum > 0)
		{
			float OffsetX = (m_TargetChangeSizeX) / (float)CurrentNum;
			ArrangeFixedNumberTarget(Ist, OffsetX, 0f, ArrangeType.OneRowRandomNumHorizontal, CurrentNum);
		}
		else
		{
			ArrangeFixedNumberTarget(Ist, 0f, 0f, ArrangeType.OneRowRandomNumHorizontal, Ist.Count);
		}
	}
	//初始化大刻度
	private void InitBigMark(GameObject Parent,int Num)
	{
		// Creates Num whole-number marks at the axis start and chains them one interval apart.
		// They are appended to the shared m_BigMarkIst, which ClearALLTarget empties before each
		// rebuild.
		for (int i = 0; i < Num; i++)
		{
			m_BigMarkTarget = Instantiate(m_BigMarkTargetPrefab);
			m_BigMarkTarget.name = "BigMark";
			m_BigMarkTarget.transform.parent = Parent.transform;
			m_BigMarkTarget.transform.localPosition = m_StartGoalDot.transform.position;
			m_BigMarkIst.Add(m_BigMarkTarget);
		}
		ArrangeTarget(m_BigMarkIst, m_TargetChangeSizeX, 0f, ArrangeType.OneRowRandomNumHorizontal);
	}
	//初始化数字（文字）
	private void InitMarkText(GameObject Parent, int Num)
	{
		for (int i = 0; i < Num; i++)
		{
			// Labels run from 0 to Num − 1, each 0.6 below the axis and chained one interval apart
			// so every label sits under its mark.
			m_MarkText = Instantiate(m_MarkTextPrefab);
			m_MarkText.name = "MarkText";
			m_MarkText.GetComponent<TextMesh>().text = i.ToString();
			m_MarkText.transform.parent = Parent.transform;
			m_MarkText.transform.localPosition = new Vector3(m_StartGoalDot.transform.position.x, m_StartGoalDot.transform.position.y - 0.6f, 0);
			m_MarkTextIst.Add(m_MarkText);
		}
		ArrangeTarget(m_MarkTextIst, m_TargetChangeSizeX, 0f, ArrangeType.OneRowRandomNumHorizontal);
	}
	//初始化小刻度
	private void InitSmallMark(GameObject Parent, int Num, bool IsOnMouse)
	{
		// Names each mark by its index, which MouseActions later parses into m_CurrentNumber. The
		// spacing m_CurrentUnitLength is set only inside Set_SmallMark_Trigger, so it is fresh
		// here only when IsOnMouse is true.
		for (int i = 0; i < Num; i++)
		{
			m_SmallMarkTarget = Instantiate(m_SmallMarkTargetPrefab);
			m_SmallMarkTarget.name = i.ToString();
			m_SmallMarkTarget.transform.parent = Parent.transform;
			m_SmallMarkTarget.transform.localPosition = m_StartGoalDot.transform.position;
			if (IsOnMouse)
			{
				Set_SmallMark_Trigger(m_SmallMarkTarget, m_DenominatorNumbers[m_currentTest]);
				m_SmallMarkTarget.AddComponent<OnMouseAction>();
			}
			m_SmallMarkIst.Add(m_SmallMarkTarget);
		}
		ArrangeTarget(m_SmallMarkIst, m_CurrentUnitLength, 0f, ArrangeType.OneRowRandomNumHorizontal);
	}
	//设置小刻度的Trigger
	private void Set_SmallMark_Trigger(GameObject SmallMarkTarget,int Denominator)
	{
		// Adds a BoxCollider2D if one is missing and sizes the hit box one fine step wide and 2
		// tall. The box is shifted right by half a step minus the sprite half-width and 0.2, and
		// down by 0.5, so it mostly covers the gap to the right of the mark. Example: step 1 and
		// half-width 0.05 give offset x 0.25, a box from −0.25 to 0.75 relative to the mark.
		m_CurrentUnitLength = m_TargetChangeSizeX / Denominator;
		if (SmallMarkTarget.GetComponent<BoxCollider2D>() != null)
		{
			SmallMarkTarget.GetComponent<BoxCollider2D>().size = new Vector2(m_CurrentUnitLength, 2);
			SmallMarkTarget.GetComponent<BoxCollider2D>().offset = new Vector2(m_CurrentUnitLength/2f-SmallMarkTarget.GetComponent<SpriteRenderer>().bounds.extents.x-0.2f, -0.5f);
		}
		else
		{
			SmallMarkTarget.AddComponent<BoxCollider2D>();
			SmallMarkTarget.GetComponent<BoxCollider2D>().size = new Vector2(m_CurrentUnitLength, 2);
			SmallMarkTarget.GetComponent<BoxCollider2D>().offset = new Vector2(m_CurrentUnitLength/2f-SmallMarkTarget.GetComponent<SpriteRenderer>().bounds.extents.x-0.2f, -0.5f);
		}
	}
	//初始化目标位置（参数为目标UV，个数）1个
	private void InitTargetUVpos(GameObject Parent, int Num, int Index)
	{
		//添加Num个，并排列，Y位置中心，X位置默认左对齐
		float TargetInitX = (m_targetBorderX) / (float)m_DenominatorNumbers[m_currentTest];
		// Creates Num empty holders under the bar's Target child, the first centred in the
		// leftmost slice and the rest chained one slice width apart; for example, rim 2 and
		// denominator 4 give holders at −0.75, −0.25, 0.25 and 0.75. A new inner list is added
		// only when Index equals the current count, so calls must pass Index 0, 1, 2 in order.
		if (m_TargetUVPosIst.Count < Index + 1)
		{
			m_TargetUVPosIst.Add(new List<GameObject>());
		}
		for (int i = 0; i < Num; i++)
		{
			m_targetUVPos = new GameObject("TargetUVPos");
			m_targetUVPos.transform.parent = Parent.transform;
			m_targetUVPos.transform.localPosition = new Vector3(-m_targetBorderX / 2f + TargetInitX / 2f,0f,0f);
			m_TargetUVPosIst[Index].Add(m_targetUVPos);
		}	
		ArrangeTarget(m_TargetUVPosIst[Index], TargetInitX, 0f, ArrangeType.OneRowRandomNumHorizontal);
	}
	//初始化（UV切片）
	private void InitTarget_UV(GameObject StartParent, List<GameObject> Parent, int Num, int Hierarchy)
	{
		// Each slice is built at the bar's centre with a mesh covering only its strip of the
		// texture, then reparented under holder i. Reparenting keeps the world position, so the
		// strip still shows in its place, and moving the holder moves the slice.
		for (int i = 0; i < Num; i++)
		{
			m_InitTarget = Instantiate(m_InitTargetPrefab);
			m_InitTarget.name = "TargetUV";
			m_InitTarget.transform.parent = StartParent.transform;
			m_InitTarget.transform.localPosition = new Vector3(0, 0, 0);
			SetTexture_UV(m_CarveUpTargetPrefab, m_InitTarget, Num, i + 1, Set_UV_TextureType.Horizontal);//水平切割
			m_InitTarget.GetComponent<Renderer>().sortingOrder = Hierarchy;
			m_InitTarget.transform.parent = Parent[i].transform;
		}
	}
	//初始化目标外侧切片
	private void InitTargetSide(GameObject Parent, int Num, bool IsShow)
	{
		// Reuses m_CurrentTargetSideIst for every bar, so the list holds only the latest bar's
		// markers. Markers are chained from the left rim edge at rim / (Num − 1); the first is
		// then pulled right and the last pulled left by half a marker width to stay inside the
		// rim. Example: rim 2 with 4 markers gives −1, −1/3, 1/3 and 1 before the inward shift.
		// With Num 1 the single marker is both first and last, so the two shifts cancel.
		m_CurrentTargetSideIst.Clear();
		for (int i = 0; i < Num; i++)
		{
			m_TargetSide = Instantiate(m_TargetSidePrefab);
			m_TargetSide.name = "TargetSide";
			m_TargetSide.transform.parent = Parent.transform;
			//到这里Target已经因为不属于目标体而单独操作
			m_TargetSide.transform.localPosition = new Vector3(-m_targetBorderX / 2f, 0f, 0f);
			if (IsShow)
			{
				m_TargetSide.SetActive(true);
			}
			else
			{
				m_TargetSide.SetActive(false);
			}
			m_CurrentTargetSideIst.Add(m_TargetSide);
		}

		if (Num == 1)
		{
			ArrangeTarget(m_CurrentTargetSideIst, m_targetBorderX / (float)Num, 0f, ArrangeType.OneRowRandomNumHorizontal);
		}
		else
		{
			ArrangeTarget(m_CurrentTargetSideIst, m_targetBorderX / (float)(Num - 1), 0f, ArrangeType.OneRowRandomNumHorizontal);
		}

		m_CurrentTargetSideIst[0].transform.localPosition = new Vector3(m_CurrentTargetSideIst[0].transform.localPosition.x + m_TargetSide.GetComponent<SpriteRenderer>().bounds.extents.x, m_CurrentTargetSideIst[0].transform.localPosition.y, m_CurrentTargetSideIst[0].transform.localPosition.z);
		m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition = new Vector3(m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition.x - m_TargetSide.GetComponent<SpriteRenderer>().bounds.extents.x, m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition.y, m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition.z);
	}
	//统计目标体UV的个数
	private void StatisticsTargetUVNum(List<GameObject> Ist)
	{
		// Walks each bar's Target children (the slice holders) in order and collects only the
		// active ones. Holders hidden by InitFractionTarget are skipped, so the list length equals
		// the target in fraction steps (whole part × d + numerator).
		for (int Index = 0; Index < Ist.Count; Index++)
		{
			for (int i = 0; i < Ist[Index].transform.Find("Target").childCount; i++)
			{
				if (Ist[Index].transform.Find("Target").GetChild(i).gameObject.activeSelf)
				{
					m_AllTargetUVIst.Add(Ist[Index].transform.Find("Target").GetChild(i).gameObject);
				}
			}
		}
	}
	#region 排版
	//依照所传入的值，确定每次移动的X或Y
	private void ArrangeFixedNumberTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType,int FixedNum)
	{
		// Chains only the first FixedNum items, each placed at the previous item's world position
		// plus the step; later items stay where they are. FixedNum must not exceed the list
		// length. An empty list is left alone without logging.
		if (Ist.Count > 0)
		{
			switch (arrangeType)
			{
				case ArrangeType.OneRowRandomNumHorizontal:
					for (int i = 1; i < FixedNum; i++)
					{
						Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
					}
					break;
				case ArrangeType.OneRowRandomNumVertical:
					for (int i = 1; i < FixedNum; i++)
					{
						Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
					}
					break;
			}
		}

	}
	//组排列，意味着是每行或每列的数目是一定值（如每行放几个东西是固定的这个问题常存在）
	private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
	{
		// Chains items left to right by ObjdistanceX and adds GroupObjdistanceX before every index
		// that is a multiple of SeveralGroup and greater than 1. For example, SeveralGroup 3 adds
		// the extra gap before items 3 and 6.
		if (Ist.Count > 0)
		{
			for (int i = 1; i < Ist.Count; i++)
			{
				if (i == (i / SeveralGroup) * SeveralGroup && i >1)
				{
					Ist[i].transform.position = Ist[i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1, 0, 0);
				}
				else
				{
					Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
				}
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	// 多列每行固定的个数
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
	{
		// Lays items out in rows (Horizontal) or columns (Vertical) of Num, with a pass count of
		// Count / Num rounded up. Each pass chains every remaining item from the row's first item;
		// the next pass moves its own first item one row step from the previous row's first and
		// re-chains the rest. Example: 5 bars, Num 3, X 5, Y −1.5 give bars 0–2 at 0, 5 and 10,
		// and bars 3–4 at (0, −1.5) and (5, −1.5), relative to bar 0.
		if (Ist.Count > 0)
		{
			switch (arrangeType)
			{
				case ArrangeType.MoreRowFixedNumVertical:
					for(int i=0;i<(Ist.Count%Num==0?Ist.Count/Num:Ist.Count/Num+1);i++)
					{
						if(i*Num!=0)
						{
							Ist[i*Num].transform.position = Ist[i*Num-Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
						}
						for(int j=1+i*Num;j<Ist.Count;j++)
						{
							Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
						}
					}
					break;
				case ArrangeType.MoreRowFixedNumHorizontal:
					for(int i=0;i<(Ist.Count%Num==0?Ist.Count/Num:Ist.Count/Num+1);i++)
					{
						if(i*Num!=0)
						{
							Ist[i*Num].transform.position = Ist[i*Num-Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
						}
						for(int j=1+i*Num;j<Ist.Count;j++)
						{
							Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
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
	//任意个数目排列（如有扩充可继续添加排列算法）
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
	{
		// Chains all items in one line from the first item's world position; the first item is the
		// anchor and is not moved.
		if (Ist.Count > 0)
		{
			switch (arrangeType)
			{
				case ArrangeType.OneRowRandomNumHorizontal:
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
	//中心排列(可初始化和移动)
	private void CentreArrangeTarget(List<GameObject> Ist,float Objdistance,bool IsTween, ArrangeType arrangeType)
	{
		// Spreads items around the middle of the list, moving each one from its current position.
		// With an even count, the two middle items move half a step apart each way and each item
		// further out moves one more step; for example, 4 items and step 2 move by −3, −1, +1 and
		// +3. With an odd count, the middle item stays and the others move by whole steps; in
		// tween mode their targets are measured from this manager's own position instead of their
		// own. A single item returns at once.
		if (Ist.Count > 0)
		{
			switch (arrangeType)
			{
				case ArrangeType.CentreArrangeHorizontal:
					if (Ist.Count == 1)
					{
						return;
					}
					else if (Ist.Count % 2 == 0)
					{
						//偶数
						float tempX2 = Objdistance / 2;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if (i == Ist.Count / 2 - 1)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - tempX2, "time",1f,"easeType",iTween.EaseType.easeOutBounce));
								}
								else
								{
									Ist[Ist.Count/2-1].transform.localPosition = new Vector3(Ist[Ist.Count/2-1].transform.position.x - tempX2, Ist[Ist.Count/2-1].transform.position.y, Ist[Ist.Count/2-1].transform.position.z);
								}
								tempX2 = tempX2 + Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - tempX2,"easeType",iTween.EaseType.easeOutBounce, "time", 1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - tempX2, Ist[i].transform.position.y, Ist[i].transform.position.z);
								}
								tempX2 = tempX2 + Objdistance;
							}
						}
						float tempX1 = Objdistance / 2;
						for (int i = Ist.Count / 2; i < Ist.Count; i++)
						{
							if (i == Ist.Count / 2)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + tempX1,"easeType",iTween.EaseType.easeOutBounce, "time", 1f));
								}
								else
								{
									Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + tempX1, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
								}
								tempX1 = tempX1 + Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + tempX1, "easeType", iTween.EaseType.easeOutBounce,"time", 1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + tempX1, Ist[i].transform.position.y, Ist[i].transform.position.z);
								}
								tempX1 = tempX1 + Objdistance;
							}

						}
					}
					else
					{
						//奇数
						float tempX = Objdistance;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x - tempX, "easeType", iTween.EaseType.easeOutBounce,  "time", 1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - tempX, Ist[i].transform.position.y, Ist[i].transform.position.z);
							}
							tempX = tempX + Objdistance;
						}
						float tempX3 = Objdistance;
						for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x + tempX3, "easeType", iTween.EaseType.easeOutBounce, "time", 1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + tempX3, Ist[i].transform.position.y, Ist[i].transform.position.z);
							}
							tempX3 = tempX3 + Objdistance;
						}
					}
					break;
				case ArrangeType.CentreArrangeVertical:
					if (Ist.Count == 1)
					{
						return;
					}
					else if (Ist.Count % 2 == 0)
					{
						//偶数
						float tempX2 = Objdistance / 2;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if (i == Ist.Count / 2 - 1)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - tempX2, "time", 1f,"easeType", iTween.EaseType.easeOutBounce));
								}
								else
								{
									Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - tempX2, Ist[Ist.Count / 2 - 1].transform.position.z);
								}
								tempX2 = tempX2 + Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - tempX2, "easeType", iTween.EaseType.easeOutBounce, "time", 1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - tempX2, Ist[i].transform.position.z);
								}
								tempX2 = tempX2 + Objdistance;
							}
						}
						float tempX1 = Objdistance / 2;
						for (int i = Ist.Count / 2; i < Ist.Count; i++)
						{
							if (i == Ist.Count / 2)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + tempX1, "easeType", iTween.EaseType.easeOutBounce, "time", 1f));
								}
								else
								{
									Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + tempX1, Ist[Ist.Count / 2].transform.position.z);
								}
								tempX1 = tempX1 + Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + tempX1, "easeType", iTween.EaseType.easeOutBounce, "time", 1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + tempX1, Ist[i].transform.position.z);
								}
								tempX1 = tempX1 + Objdistance;
							}
						}
					}
					else
					{
						//奇数
						float tempX = Objdistance;
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y - tempX, "easeType", iTween.EaseType.easeOutBounce,  "time", 1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - tempX, Ist[i].transform.position.z);
							}
							tempX = tempX + Objdistance;
						}
						float tempX3 = Objdistance;
						for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y + tempX3, "easeType", iTween.EaseType.easeOutBounce, "time", 1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + tempX3, Ist[i].transform.position.z);
							}
							tempX3 = tempX3 + Objdistance;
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
	#endregion
	//进行切片（参数：对应形式的切片图片，对应形式的目标，当前目标的X，Y，Uv的指数）
	private void SetTexture_UV(GameObject texture, GameObject CurrentTarget,float Several,int Index,Set_UV_TextureType Uv_Type)
	{
		// Replaces the slice's mesh with one quad showing strip Index of Several (counted from 1)
		// of the carve-up sprite's texture, sized to that sprite's world bounds. Horizontal
		// example: width 2, Several 4 and Index 2 give x from −0.5 to 0 and u from 0.25 to 0.5, at
		// full height.
		CurrentTarget.gameObject.GetComponent<Renderer>().material.mainTexture = texture.GetComponent<SpriteRenderer>().sprite.texture;
		Mesh mesh = new Mesh();
		Vector3[] vertices = new Vector3[4];
		Vector2[] uv = new Vector2[4];
		int[] uc = new int[6];

		float textureWidth = texture.GetComponent<SpriteRenderer>().bounds.size.x;
		float textureHeight = texture.GetComponent<SpriteRenderer>().bounds.size.y;

		switch (Uv_Type)
		{
			case Set_UV_TextureType.Vertical:
				float CurrentHeight1 = -textureHeight/2 + (Index - 1) * (textureHeight / Several);
				float CurrentHeight2 = -textureHeight/2 + (Index) * (textureHeight / Several);
				vertices[0] = new Vector3(textureWidth / 2, CurrentHeight1, 0);
				vertices[1] = new Vector3(-textureWidth / 2, CurrentHeight1, 0);
				vertices[2] = new Vector3(-textureWidth / 2, CurrentHeight2, 0);
				vertices[3] = new Vector3(textureWidth / 2, CurrentHeight2, 0);
				float UVDivide = (Index) * (1f / Several);
				float UVDivide2 = (Index - 1) * (1f / Several);
				uv[0] = new Vector2(1, UVDivide2);
				uv[1] = new Vector2(0, UVDivide2);
				uv[2] = new Vector2(0, UVDivide);
				uv[3] = new Vector2(1, UVDivide);
				break;
			case Set_UV_TextureType.Horizontal:
				float CurrentWidth1 = -textureWidth / 2 +(Index - 1)*(textureWidth/Several);
				float CurrentWidth2 = -textureWidth / 2 + (Index) * (textureWidth / Several);
				vertices[0] = new Vector3(CurrentWidth2, -textureHeight / 2, 0);
				vertices[1] = new Vector3(CurrentWidth1, -textureHeight / 2, 0);
				vertices[2] = new Vector3(CurrentWidth1, textureHeight / 2, 0);
				vertices[3] = new Vector3(CurrentWidth2, textureHeight / 2, 0);
				float UVDividHorizon = (Index) * (1f / Several);
				float UVDividHorizon2 = (Index - 1) * (1f / Several);
				uv[0] = new Vector2(UVDividHorizon, 0);
				uv[1] = new Vector2(UVDividHorizon2, 0);
				uv[2] = new Vector2(UVDividHorizon2, 1);
				uv[3] = new Vector2(UVDividHorizon, 1);
				break;
		}
		// Two triangles, (0,1,2) and (2,3,0), share the quad's diagonal from vertex 0 to vertex 2.
		uc[0] = 0;
		uc[1] = 1;
		uc[2] = 2;
		uc[3] = 2;
		uc[4] = 3;
		uc[5] = 0;
		mesh.vertices = vertices;
		mesh.triangles = uc;
		mesh.uv = uv;
		CurrentTarget.gameObject.GetComponent<MeshFilter>().mesh = mesh;
		// Accessing the material gives each renderer its own material instance, so colour changes
		// made by SetColor affect only that slice.
		CurrentTarget.gameObject.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
		CurrentTarget.gameObject.GetComponent<Renderer>().material.renderQueue = 1000001;
	}
	//变色
	private void SetColor(GameObject Obj, Color color)
	{
		// Writes the _MainColor property of the object's own material instance; ErrorUVFlicker
		// uses this to flash slices red.
		Obj.gameObject.GetComponent<Renderer>().material.SetColor("_MainColor", color);
	}
	#region 红色按钮的操作
	//新一轮测试的红色键传递方法
	private void RedoCurrentTest()
	{
		// Ignored while an animation is running. Otherwise it hides the confirm button, marks the
		// test as not passed and rebuilds it through NewTest with the same numbers, because
		// m_currentTest is unchanged.
		if (!m_duringAnimation)
		{			
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}
	#endregion
	//右边绿色按钮的触屏操作
	private void iOSMouseActions(GameObject sender, string eventString)
	{
        // Tablet flow: a tap (enter) only selects and the confirm button's down commits, so
        // selection and commit are separate steps, unlike the desktop flow where pressing the mark
        // commits.
        switch (eventString)
		{
			case "enter":
				if (sender != p_iOSConfirmButton)
				{
					// Choosing a denominator resets the preview marks, stores the tapped Scale
					// child's name as m_CurrentDenominator, shows it in the panel, previews that
					// many divisions and offers the confirm button.
					if (m_buttonName.transform.parent.name == "Scale" && !m_IsTypeReplace)//触屏进入选择刻度的操作
					{
						for (int i = 0; i < m_SelectSmallMarkIst.Count; i++)
						{
							m_SelectSmallMarkIst[i].transform.position = m_StartGoalDot.transform.position;
						}
						m_SelectScalePanel.SetActive(false);
						m_CurrentDenominator = int.Parse(m_buttonName.name);
						m_SelectScalePanel.SetActive(true);
						m_SelectScalePanel.transform.Find("DenominatorText").GetComponent<TextMesh>().text = m_CurrentDenominator.ToString();
						ArrangeSelectSmallMark(m_SelectSmallMarkIst, m_CurrentDenominator);
                        ChangeiOSConfirmButton(true);//出现提交按钮
                    }
					// Picking a mark stores its index and switches on per-frame tracking, so the
					// panel and dot jump to it.
					if (m_buttonName.transform.parent.name == "SmallMark" && m_IsTypeReplace)//触屏进入刻度红点显示操作
					{
						m_CurrentNumber = int.Parse(m_buttonName.name);
						m_IndicatorDot.SetActive(true);
						m_IsRefurbish_NumberPanel = true; 
						m_IsRefurbish_IndicatorDot = true;
                        ChangeiOSConfirmButton(true);//出现提交按钮
                    }
				}
				break;
			case "down":
				if (sender == p_iOSConfirmButton)
				{	
					// Committing a denominator fades the panel out after 0.5 s and creates the
					// fine marks; MoveSelectTarget starts the three-step reveal 1.5 s later. Input
					// stays locked until the reveal ends.
					if (!m_IsTypeReplace)//提交操作，触屏操作的分母的提交操作
					{			
						m_SelectScalePanel.SetActive(true);
						iTween.ColorTo(m_SelectScalePanel, iTween.Hash("a", 0, "time", 1, "delay", 0.5f,"easetype",iTween.EaseType.easeOutBounce,"oncomplete", "Hide", "oncompleteparams",m_SelectScalePanel,"omcompletetarget",this.gameObject));
						ProduceSmallMark();
						Invoke("MoveSelectTarget", 1.5f);
						m_duringAnimation = true;			
					}
					else//提交操作，触屏操作的游标的提交操作
					{
						// Committing a mark stops tracking, places the panel and dot once and
						// fades the panel. The bars then either fly onto the axis or, when
						// JudgeIsMove fails, flash red, show all edge markers and move to the
						// error area.
						m_IsRefurbish_NumberPanel = false;
						m_IsRefurbish_IndicatorDot = false;
						m_NumberPanel.SetActive(true);
						RefurbishNumPanel(m_CurrentNumber);
						RefurbishIndicatorDot(m_CurrentNumber);
						iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce,"oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", this.gameObject));
						if (JudgeIsMove())
						{
							StartCoroutine(MoveTargetList(m_TargetIst, m_FristMoveTargetGoalDot));
						}
						else
						{
							for (int i = 0; i < m_AllTargetUVIst.Count; i++)
							{
								StartCoroutine(ErrorUVFlicker(m_AllTargetUVIst[i].transform.Find("TargetUV").gameObject, 0.25f));
							}
							for (int i = 0; i < m_TargetIst.Count; i++)
							{
								for (int j = 0; j < m_TargetIst[i].transform.Find("Side").childCount; j++) 
								{
									 m_TargetIst[i].transform.Find("Side").GetChild(j).gameObject.SetActive(true);
								}
							}
							StartCoroutine(SelectScaleErrorMoveTargetList(m_TargetIst, m_ErrorGoalDot, 0));
						}
						m_duringAnimation = true;
					}
					ChangeiOSConfirmButton(false);//取消提交按钮
				}
				break;
		}
		}
    /// <summary>
    /// Checks run in this order: animation lock, base handling, block, redo, then status-bar
    /// buttons are ignored. The sender is kept in m_buttonName unless it is the confirm button, and
    /// tablets are routed to iOSMouseActions.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
		if (p_blocked)
		{
			return;
		}
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		if (sender.transform.parent == p_statusBar.transform)//跳过游戏状态栏的相应
		{
			return;
		}
		if (sender != p_iOSConfirmButton)
		{
			m_buttonName = sender;
		}
        if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
		switch (eventString)
		{
			// Hovering a Scale button previews its denominator without storing it. Hovering a mark
			// stores its index and starts tracking; level 0 also shows the panel while hovering.
			case "enter":
				if (m_buttonName.transform.parent.name == "Scale" && !m_IsTypeReplace)
					{
					m_SelectScalePanel.SetActive(true);
					m_SelectScalePanel.transform.Find("DenominatorText").GetComponent<TextMesh>().text = int.Parse(m_buttonName.name).ToString();//Scale（分母）
						ArrangeSelectSmallMark(m_SelectSmallMarkIst, int.Parse(m_buttonName.name));
					}
				if (m_buttonName.transform.parent.name == "SmallMark" && m_IsTypeReplace)
			{
				m_CurrentNumber = int.Parse(m_buttonName.name);
				if (m_currentLevel == 0)
				{
					m_NumberPanel.SetActive(true);
				}
				m_IndicatorDot.SetActive(true);
		        m_IsRefurbish_NumberPanel = true;//当一个进入后就一直出现（直到面板到达相应位置，游标的显示出现为开关）
		        m_IsRefurbish_IndicatorDot = true;
			}
				break;
			// Leaving a Scale button collapses the preview. Leaving a mark stops tracking and
			// leaves the panel and dot at the last hovered mark.
			case "exit":
				if (m_buttonName.transform.parent.name == "Scale" && !m_IsTypeReplace)
			{
				for (int i = 0; i < m_SelectSmallMarkIst.Count; i++)
				{
					m_SelectSmallMarkIst[i].transform.position = m_StartGoalDot.transform.position;
				}
				m_SelectScalePanel.SetActive(false);
			}
				if (m_buttonName.transform.parent.name == "SmallMark" && m_IsTypeReplace)
			{
				if (m_currentLevel == 0)
				{
					m_NumberPanel.SetActive(true);
				}
				m_IsRefurbish_NumberPanel = false;
				m_IsRefurbish_IndicatorDot = false;
			}
				break;
			// Pressing commits directly, using the same sequences as the tablet confirm button,
			// and sets the lock so further input is ignored.
			case "down":
				if (m_buttonName.transform.parent.name == "Scale" && !m_IsTypeReplace)
			{
					m_CurrentDenominator = int.Parse(m_buttonName.name);
				m_SelectScalePanel.SetActive(true);
					
				iTween.ColorTo(m_SelectScalePanel, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce,"oncomplete", "Hide", "oncompleteparams", m_SelectScalePanel, "omcompletetarget", this.gameObject));
				ProduceSmallMark();
				Invoke("MoveSelectTarget", 1.5f);
				m_duringAnimation = true;			
			}
				if (m_buttonName.transform.parent.name == "SmallMark" && m_IsTypeReplace)
			{
					m_CurrentNumber = int.Parse(m_buttonName.name);
					m_IsRefurbish_NumberPanel = false;
					m_IsRefurbish_IndicatorDot = false;
					m_NumberPanel.SetActive(true);
					RefurbishNumPanel(m_CurrentNumber);
					RefurbishIndicatorDot(m_CurrentNumber);
				iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce,"oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", this.gameObject));
				if (JudgeIsMove())
				{
					StartCoroutine(MoveTargetList(m_TargetIst, m_FristMoveTargetGoalDot));
				}
				else
				{
					for (int i = 0; i < m_AllTargetUVIst.Count; i++)
					{
						StartCoroutine(ErrorUVFlicker(m_AllTargetUVIst[i].transform.Find("TargetUV").gameObject, 0.25f));
					}
						for (int i = 0; i < m_TargetIst.Count; i++)
						{
							for (int j = 0; j < m_TargetIst[i].transform.Find("Side").childCount; j++)
							{
								m_TargetIst[i].transform.Find("Side").GetChild(j).gameObject.SetActive(true);
							}
						}
						StartCoroutine(SelectScaleErrorMoveTargetList(m_TargetIst, m_ErrorGoalDot, 0));
					}
					m_duringAnimation = true;
				}
				break;
			}
		}
	}
	//判断体是否可以移动（判断部分可以重新提取 方法判断）
	private bool JudgeIsMove()
	{
		// Decides whether the bars fly onto the axis. A chosen denominator equal to the test's
		// always passes, even for a wrong mark, because JudgeResult checks the position
		// afterwards; in type 0 the denominators always match. Otherwise the pick must equal the
		// target exactly by cross-multiplication. Example: target 7/3 (2 1/3) with chosen
		// denominator 6 passes only at mark 14, since 14 × 3 = 7 × 6.
		bool IsMove = false;
		TempTargetNumber = m_IntegerTextNumbers[m_currentTest] * m_DenominatorNumbers[m_currentTest] + m_NumeratorNumbers[m_currentTest];
		if (m_CurrentDenominator == m_DenominatorNumbers[m_currentTest])
		{
			IsMove = true;
		}
		else if (m_CurrentNumber * m_DenominatorNumbers[m_currentTest] == TempTargetNumber * m_CurrentDenominator)
		{
			IsMove = true;
		}
		else
		{
			IsMove = false;
		}
		return IsMove;
	}
	//产生刻度
	private void ProduceSmallMark()
	{
		// Creates d × 3 + 1 fine marks for the chosen denominator d, enough to cover 0 to 3 on the
		// four-mark axis. Each is named by its index and given a hit box one step wide. They stay
		// stacked at the axis start until MoveSelectTarget spreads them.
		for (int i = 0; i < m_CurrentDenominator * 3 + 1; i++)
		{
			m_SmallMarkTarget = Instantiate(m_SmallMarkTargetPrefab);
			m_SmallMarkTarget.name = i.ToString();
			m_SmallMarkTarget.transform.parent = m_SmallMarkGroup.transform;
			m_SmallMarkTarget.transform.localPosition = m_StartGoalDot.transform.position;
			Set_SmallMark_Trigger(m_SmallMarkTarget, m_CurrentDenominator);
			m_SmallMarkTarget.AddComponent<OnMouseAction>();
			m_SmallMarkIst.Add(m_SmallMarkTarget);
		}
	}
	//提交后的游标移动操作（可以对整个过程延时触发一个执行）触发第一次的时候调用
	private void MoveSelectTarget()
	{
		// Runs four times: once from Invoke, then each time as the completion of its own tween.
		// Calls 1–3 restack the fine marks, spread the first d × call + 1 of them and slide the
		// chooser 5 to the right (one interval in type 1); with d 3 this shows 4, 7, then 10
		// marks. The fourth call shows the dot, enters picking mode, unlocks input and hides the
		// chooser and the preview marks.
		m_MoveIndex++;
		if (m_MoveIndex < 4)
		{
			for (int i = 0; i < m_SmallMarkIst.Count; i++)
			{
				m_SmallMarkIst[i].transform.position = m_StartGoalDot.transform.position;
			}
			ArrangeFixedNumberTarget(m_SmallMarkIst, m_TargetChangeSizeX / (m_CurrentDenominator), 0f, ArrangeType.OneRowRandomNumHorizontal, (m_CurrentDenominator * m_MoveIndex + 1));
			iTween.MoveBy(m_SelectScale, iTween.Hash("x", 5, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "MoveSelectTarget", "oncompletetarget", this.gameObject));
		}
		else
		{
			m_IndicatorDot.SetActive(true);
			m_IsTypeReplace = true;
			m_duringAnimation = false;
			m_SelectScale.SetActive(false);
			for (int i = 0; i < m_SelectSmallMarkIst.Count; i++)
			{
				m_SelectSmallMarkIst[i].SetActive(false);
			}
		}
	}
	//锁定隐藏
	private void Hide(GameObject I)
	{
		// Used as a tween completion: it deactivates the object and resets its alpha to 1 at once,
		// so the object is opaque when shown again.
		I.SetActive(false);
		iTween.ColorTo(I, iTween.Hash("a", 1, "time", 0));
	}
	//系列规划分配移动
	//目标在比刻度大的基础上叠加相加值（开始排序）
	private void Set_Start_MoveTarget(GameObject Obj,int AscendNum)
	{
		// Raises the sorting order of the rim, slices and edge markers by AscendNum so a flying
		// bar draws above the axis. Set_End_MoveTarget lowers them by the same amount, and the two
		// calls must stay paired or the bar keeps the raised order.
		Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
		for (int i = 0; i < Obj.transform.Find("Target").childCount; i++)
		{
			Obj.transform.Find("Target").GetChild(i).Find("TargetUV").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Target").GetChild(i).Find("TargetUV").GetComponent<Renderer>().sortingOrder + AscendNum;
		}
		for (int i = 0; i < Obj.transform.Find("Side").childCount; i++)
		{
			Obj.transform.Find("Side").GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Side").GetChild(i).GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
		}
	}
	//目标在比刻度大的基础上减去相减值（结束排序）
	private void Set_End_MoveTarget(GameObject Obj, int AscendNum)
	{
		// Undoes Set_Start_MoveTarget when the bar drops onto the axis.
		for (int i = 0; i < Obj.transform.Find("Target").childCount; i++)
		{
			Obj.transform.Find("Target").GetChild(i).Find("TargetUV").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Target").GetChild(i).Find("TargetUV").GetComponent<Renderer>().sortingOrder - AscendNum;
		}
		Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
		for (int i = 0; i < Obj.transform.Find("Side").childCount; i++)
		{
			Obj.transform.Find("Side").GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Side").GetChild(i).GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
		}
	}
	//目标应刻度改变的错误呈现
	private IEnumerator SelectScaleErrorMoveTargetList(List<GameObject> Ist, GameObject Target,int Offset)
	{
		// After 1 s, sends bars from index Offset onward to the error area, one unscaled rim width
		// apart, starting half a rim to the right of the error anchor, all with a 1 s delay. Only
		// the last bar's tween calls InvokeFinish, so Finish runs once.
		yield return new WaitForSeconds(1f);
		float TempOffsetX = 0f;
		TempOffsetX = m_targetBorderX / 2f;
		m_delayTime = 1f;
		for (int i = Offset; i < Ist.Count; i++)
		{
			if (i == Ist.Count - 1)
			{
				iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x +(i-Offset)* m_targetBorderX  +TempOffsetX, m_ErrorGoalDot.transform.position.y, 0), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeOutQuart, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
			}
			else
			{
				iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + (i - Offset) * m_targetBorderX  +TempOffsetX, m_ErrorGoalDot.transform.position.y,0), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeOutQuart));
			}
		}
	}
	//目标的错误呈现
	private IEnumerator ErrorMoveTargetList(List<GameObject> Ist, GameObject Target, int Offset)
	{
		// After 1 s, sends the items from Offset onward to the error area one slice width apart,
		// each 0.3 s later than the previous (1.0, 1.3, 1.6 s and so on). Scaling each item to 1 /
		// m_TargetChangeScale cancels the bar's interval scale, so the slice shows at prefab size.
		// The last item's scale tween calls InvokeFinish.
		yield return new WaitForSeconds(1f);
		float TempOffsetX = 0f;
		TempOffsetX = m_targetBorderX / (float)m_DenominatorNumbers[m_currentTest] / 2f;
		m_delayTime = 0.7f;
		for (int i = Offset; i < Ist.Count; i++)
		{
			m_delayTime += 0.3f;
			if (i == Ist.Count - 1)
			{
				iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x +(i-Offset)*m_targetBorderX/(float)m_DenominatorNumbers[m_currentTest]+ TempOffsetX, m_ErrorGoalDot.transform.position.y,0), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeOutQuart));
				iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(1 / m_TargetChangeScale, 1 / m_TargetChangeScale, 1 / m_TargetChangeScale), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeOutQuart, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
			}
			else
			{
				iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + (i - Offset) * m_targetBorderX / (float)m_DenominatorNumbers[m_currentTest] + TempOffsetX, m_ErrorGoalDot.transform.position.y,0), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeOutQuart));
				iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(1 / m_TargetChangeScale, 1 / m_TargetChangeScale, 1 / m_TargetChangeScale), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeOutQuart));
			}
		}
	}
	//目标的移动
	private IEnumerator MoveTargetList(List<GameObject> Ist, GameObject Target)
	{
		// After 1 s, flies bar i to the landing anchor plus i scaled rim widths and shrinks it to
		// the interval scale, with delays of 0.5, 1.0, 1.5 s and so on. AgainMove, called with the
		// bar's index when its move ends, undoes the sorting raise.
		yield return new WaitForSeconds(1f);
		m_delayTime = 0.0f;
		for (int i = 0; i < Ist.Count; i++)
		{
			if (i == 0)
			{
				m_delayTime += 0.5f;
				Set_Start_MoveTarget(Ist[i], 5);
				iTween.MoveTo(Ist[i], iTween.Hash("position", Target.transform.position, "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "AgainMove", "oncompleteparams", i, "oncompletetarget", this.gameObject));
				iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(m_TargetChangeScale, m_TargetChangeScale, m_TargetChangeScale), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.easeOutBounce));
			}
			else
			{
				m_delayTime += 0.5f;
				Set_Start_MoveTarget(Ist[i], 5);
				iTween.MoveTo(Ist[i], iTween.Hash("position", Target.transform.position + i * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "AgainMove", "oncompleteparams", i, "oncompletetarget", this.gameObject));
				iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(m_TargetChangeScale, m_TargetChangeScale, m_TargetChangeScale), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.easeOutBounce));
			}
		}
	}

	//再次移动的操作（当目标在顶部位置时，然后慢慢往放刻度的地方降落，同时降低图层）
	private void AgainMove(int I)
	{
		// Whole bars always drop onto their interval. The last bar triggers JudgeResult after 1 s
		// only when it lands; when it is sent to the error area, InvokeFinish is used instead. The
		// partial bar lands if the chosen denominator matches its slice count, or if the pick's
		// remainder equals its fraction by cross-multiplication. Example: bar 2/4, chosen
		// denominator 2 and pick 3 give 3 % 2 × 4 = 4 = 2 × 2.
		if (I < m_IntegerTextNumbers[m_currentTest])
		{
			if (I == 0)
			{
				Set_End_MoveTarget(m_TargetIst[I], 5);
				iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position , "time", 0.3f,"easetype", iTween.EaseType.easeOutBounce));
			}
			else
			{
				Set_End_MoveTarget(m_TargetIst[I], 5);
				iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position+I* m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.easeOutBounce));
			}
			if (I == m_TargetIst.Count - 1)
			{
				// This branch handles the last bar only when there is no partial bar, as in level
				// 0.
				Invoke("JudgeResult", 1f);
			}
		}
		else
		{	
			int TargetChildNum = m_TargetIst[I].transform.Find("Target").childCount;
			if (m_CurrentDenominator == TargetChildNum)
			{
				Set_End_MoveTarget(m_TargetIst[I], 5);
				iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position + I * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.3f,  "easetype", iTween.EaseType.easeOutBounce,"oncomplete", "HideNumeratorTargetRim", "oncompleteparams", m_TargetIst[I], "oncompletetarget", this.gameObject));
				if (I == m_TargetIst.Count - 1)
				{
				Invoke("JudgeResult", 1f);
				}
			}
			else if (m_CurrentNumber % (m_CurrentDenominator) * m_DenominatorNumbers[m_currentTest] == m_NumeratorNumbers[m_currentTest] * (m_CurrentDenominator))
			{
				Set_End_MoveTarget(m_TargetIst[I], 5);
				iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position + I * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "HideNumeratorTargetRim", "oncompleteparams", m_TargetIst[I], "oncompletetarget", this.gameObject));
				if (I == m_TargetIst.Count - 1)
				{
					Invoke("JudgeResult", 1f);
				}
			}
			else
			{
				for (int i = 0; i < m_TargetIst[I].transform.Find("Target").childCount; i++)
				{
					StartCoroutine(ErrorUVFlicker(m_TargetIst[I].transform.Find("Target").GetChild(i).Find("TargetUV").gameObject, 0.25f));
				}
				m_currentTestIsCorrect = false;
				iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + m_targetBorderX / 2f, m_ErrorGoalDot.transform.position.y, 0), "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "InvokeFinish", "Oncompletetarget", this.gameObject));
				iTween.ScaleTo(m_TargetIst[I], iTween.Hash("scale", new Vector3(1f, 1f, 1), "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutBounce));
			}
		}
	}
	//当根据Denominator我分配的ErrorTargetUV的活与不活后的操作（主要是用于隐藏Denominator划分出去的TargetUV的Rim图层）
	private void HideNumeratorTargetRim(GameObject Obj)
	{
		// Fades the rim and every edge marker except the one at index numerator, which is the
		// right edge of the last filled slice. That marker is then reparented under slice holder
		// numerator − 1 so it moves with that slice. The numerator is 1 to d − 1 and there are d +
		// 1 markers, so that index always exists.
		int num = 0;
		iTween.ColorTo(Obj.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", Obj.transform.Find("Rim").gameObject, "oncompletetarget", this.gameObject));
		for (int i = 0; i < Obj.transform.Find("Side").childCount; i++)
		{
			if (i != m_NumeratorNumbers[m_currentTest])
			{
				iTween.ColorTo(Obj.transform.Find("Side").GetChild(i).gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", Obj.transform.Find("Side").GetChild(i).gameObject, "oncompletetarget", this.gameObject));
			}
			else
			{
				num = i;
			}
		}
		Obj.transform.Find("Side").GetChild(num).parent = Obj.transform.Find("Target").GetChild(num - 1);
	}
	//此处是对不同刻度变化后的位置统计
	private void JudgeResult()
	{
		// Shows the panel 0.5 higher and compares the pick m_CurrentNumber / m_CurrentDenominator
		// with the target TempTargetNumber / d by cross-multiplication. If they are equal, the
		// test passes. If the pick falls short, the marker after the pick is shown and the filled
		// slices beyond it flash and move to the error area. If it goes past, the indicator dot
		// flashes, moves to the error area and grows threefold.
		m_NumberPanel.SetActive(true);
		m_NumberPanel.transform.position = new Vector3(m_NumberPanel.transform.position.x, m_NumberPanel.transform.position.y + 0.5f, 0);
		if (m_CurrentNumber*m_DenominatorNumbers[m_currentTest] == TempTargetNumber*m_CurrentDenominator)
		{
			m_currentTestIsCorrect = true;
			Invoke("InvokeFinish",0f);
		}
		else if (m_CurrentNumber * m_DenominatorNumbers[m_currentTest] < TempTargetNumber * m_CurrentDenominator)
		{
			m_currentTestIsCorrect = false;//重要属性，该属性所确认的参数才是这一轮判断打对勾与否的标志
			// Locates the pick on the bars, taking TargetGroup children in bar order; for example,
			// d 3 and pick 5 give bar 1, marker 2. Bar 0 shows no marker. Using m_CurrentNumber as
			// a slice index counts the pick in the test's own steps.
			int num1 = m_CurrentNumber / m_DenominatorNumbers[m_currentTest];
			int num2 = m_CurrentNumber % m_DenominatorNumbers[m_currentTest];
			if (num1 > 0)
			{
				m_TargetGroup.transform.GetChild(num1).Find("Side").GetChild(num2).gameObject.SetActive(true);
			}
			for (int i = m_CurrentNumber; i < m_AllTargetUVIst.Count; i++)
			{
				StartCoroutine(ErrorUVFlicker(m_AllTargetUVIst[i].transform.Find("TargetUV").gameObject, 0.25f));
			}
			StartCoroutine(ErrorMoveTargetList(m_AllTargetUVIst, m_ErrorGoalDot, m_CurrentNumber));
		}
		else if(m_CurrentNumber * m_DenominatorNumbers[m_currentTest] > TempTargetNumber * m_CurrentDenominator)
		{
			m_currentTestIsCorrect = false;
			StartCoroutine(ErrorFlicker(m_IndicatorDot.gameObject, 0.25f));
			iTween.MoveTo(m_IndicatorDot, iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x, m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + m_IndicatorDot.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y * 3, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeOutBounce));
			iTween.ScaleTo(m_IndicatorDot, iTween.Hash("scale", new Vector3(3f, 3f, 3f), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
		}
	}
	//出错时UV的闪烁
	private IEnumerator ErrorUVFlicker(GameObject Obj, float FlickerTime)
	{
		// After 0.5 s, flashes red, white, red, white at FlickerTime intervals, ending white; with
		// 0.25 the whole flicker lasts 1.25 s.
		yield return new WaitForSeconds(0.5f);
		SetColor(Obj, Color.red);
		yield return new WaitForSeconds(FlickerTime);
		SetColor(Obj, Color.white);
		yield return new WaitForSeconds(FlickerTime);
		SetColor(Obj, Color.red);
		yield return new WaitForSeconds(FlickerTime);		
		SetColor(Obj, Color.white);
	}
	//出错时闪烁
	private IEnumerator ErrorFlicker(GameObject Obj, float FlickerTime)
	{
		// Toggles the object's Error child on, off, on, off at FlickerTime intervals, ending
		// hidden.
		yield return new WaitForSeconds(0f);
		Obj.transform.Find("Error").gameObject.SetActive(true);
		yield return new WaitForSeconds(FlickerTime);
		Obj.transform.Find("Error").gameObject.SetActive(false);
		yield return new WaitForSeconds(FlickerTime);
		Obj.transform.Find("Error").gameObject.SetActive(true);
		yield return new WaitForSeconds(FlickerTime);
		Obj.transform.Find("Error").gameObject.SetActive(false);
	}
	private void InvokeFinish()
	{
		// Tween completions call this, so Finish runs 0.5 s after the last animation.
		Invoke("Finish", 0.5f);
	}
	private void Finish()
	{
		// Shows the player. A pass advances m_currentTest and reports progress as tests passed /
		// m_maxTest, for example 3 / 7. A failure keeps the test index and places the beacon at
		// the error anchor.
		p_player.SetActive(true);
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			float stepFinished = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(stepFinished);
		}
		else
		{
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}
	//出错的光圈
	private void FailedEffect()
	{
		p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
	}
	//清除操作
	private void ClearALLTarget()
	{
		//我们这里把父级都做了清理和对空
		if (m_TargetGroup != null)
		{
			// Destroying the roots removes their children, including every mark, label, slice and
			// edge marker. The lists must still be emptied, because the build methods append to
			// them and index from 0.
			Destroy(m_TargetGroup);
		}
		if (m_SelectSmallMarkGroup != null)
		{
			Destroy(m_SelectSmallMarkGroup);
		}
		if (m_SelectScale != null)
		{
			Destroy(m_SelectScale);
		}
		if (m_NumberPanel != null)
		{
			Destroy(m_NumberPanel);
		}
		if (m_NumberAxis != null)
		{
			Destroy(m_NumberAxis);
		}
		if (m_IndicatorDot != null)
		{
			Destroy(m_IndicatorDot);
		}
		m_SelectSmallMarkIst.Clear();
		m_TargetIst.Clear();
		m_InitTargetNumIst.Clear();
		m_SmallMarkIst.Clear();
		m_BigMarkIst.Clear();
		m_MarkTextIst.Clear();
		m_CurrentTargetSideIst.Clear();
		m_CurrentTargetUVIst.Clear();
		m_AllTargetUVIst.Clear();
		m_TargetUVPosIst.Clear();
	}
	//新的测试集合
	override protected void NewTest()
	{
		// Resets every per-test flag and counter to its starting value before rebuilding, so no
		// mode, lock or tracking state carries into the new test; m_currentTest is not changed
		// here.
		ClearALLTarget();
		m_CurrentNumber = 0;
		m_CurrentDenominator = 0;
		m_MoveIndex = 0;
		m_CurrentUnitLength = 0f;
		m_delayTime = 0f;
		m_TargetChangeSizeX = 0f;
		m_TargetChangeScale = 0f;
		m_duringAnimation = false;
		m_IsRefurbish_NumberPanel = false;
		m_IsRefurbish_IndicatorDot = false;
		m_IsTypeReplace = false;
		m_currentTestIsCorrect = false;
		BuildSectionUI();
	}
}
