/*
 * Runs one equivalent-fractions exercise in a Unity scene. A reference box on the left shows a
 * random fraction as stacked coloured slices. The player picks a candidate box, chooses a
 * denominator from a row of numbered buttons, then chooses a numerator by clicking slices, until
 * enough boxes hold a fraction equal to the reference. Start loads prefabs, fixes their fonts,
 * lays out background and ground, draws every test's fraction in InitGameVariables and builds the
 * scene with BuildSectionUI; NewTest tears the per-test objects down and rebuilds them. Input
 * comes through MouseActions as a hover path or a touch path with a confirm button, and a chain of
 * iTween and Invoke callbacks animates the answer, judges it by cross multiplication and uses
 * shared fields to carry the chosen box, marks and panel texts between steps.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class EquivalentFractionsLIManager : SectionManager
{
	/// <summary>
	/// Test progress: None until InitState first runs, Play while more correct boxes are still
	/// needed, Finish once the required count is reached; FinishState sets it back to None when a
	/// test ends, so the next BuildSectionUI moves it to Play again.
	/// </summary>
	enum LevelState
	{
		None,
		Play,
		Finish
	}
	private LevelState m_LevelState;
	/// <summary>
	/// State that FinishState acts on; InitState sets it to Finish when the number of committed
	/// buttons reaches the required count.
	/// </summary>
	private LevelState m_NextLevelState;
	private int m_maxResult = 10;  
	/// <summary>
	/// Tests per level; it sizes the per-test arrays and is the divisor for progress.
	/// ManageLevelCount overwrites it with 8 for levels 0 to 3, otherwise it stays 7.
	/// </summary>
	private int m_maxTest = 7;   
	
	/// <summary>
	/// Layout modes for the arrange helpers; each helper handles only some of them and leaves the
	/// list untouched for the others.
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
	/// True while the player may pick a candidate box; cleared once one is committed, set again by
	/// InitState when another box is needed and by NewTest.
	/// </summary>
	private bool m_IsSelectTargetClick = true;
	/// <summary>
	/// True only while the committed box can take a denominator: ToAfter sets it after the box has
	/// faded in, and committing a button clears it.
	/// </summary>
	private bool m_IsSelectButtonClick = false;
	
	/// <summary>
	/// Last object that sent a mouse event, except the confirm button, so a confirm press still
	/// refers to the previously touched object. Its parent name decides which branch of the input
	/// handlers applies.
	/// </summary>
	private GameObject m_buttonName = null;
	/// <summary>
	/// Candidate box the player committed to; the denominator and numerator choices are applied to
	/// it.
	/// </summary>
	private GameObject m_burronTarget = null;
	/// <summary>
	/// Committed denominator and numerator, parsed from the names of the clicked button and slice;
	/// JudgeResult compares them with the reference fraction.
	/// </summary>
	private int m_buttonDenominator = 0;
	private int m_buttonNumerator = 0;


	/// <summary>
	/// Touch path only: remembers which button or box received the down event, so up and exit act
	/// only when they come from that same object.
	/// </summary>
	private GameObject m_IsSelectButtonClick_Touch = null;
	private GameObject m_IsSelectTargetClick_Touch = null;

	private int m_currentLevel = 0;
	private int m_currentTest = 0;
	/// <summary>
	/// Length of m_TargetSizeIst: indices 0 to 12, enough for the largest denominator button, 12.
	/// </summary>
	private int m_TargetCountMax = 13;     

	/// <summary>
	/// Per test, how many candidate boxes must be given an equivalent fraction (1 on level 0, 2 on
	/// the other levels).
	/// </summary>
	private int[] m_RightCounts;
	/// <summary>
	/// Reference fraction of each test, filled once by InitGameVariables and indexed by
	/// m_currentTest.
	/// </summary>
	private int[] m_TargetNumber_Denominator;
	private int[] m_TargetNumber_Numerator;

	/// <summary>
	/// Random index into m_TargetDenominatorRandomIst, kept between retries of the no-repeat loop.
	/// </summary>
	private int TempTargetNumber_Denominator;
	
	/// <summary>
	/// Denominators the reference fraction may use on the current level.
	/// </summary>
	private List<int> m_TargetDenominatorRandomIst = new List<int>();
	/// <summary>
	/// Denominators offered on the buttons (1 to 12); also the set CalculateRandom_Numerator tests
	/// for equivalent fractions.
	/// </summary>
	private List<int> m_DenominatorRandomIst = new List<int>();
	/// <summary>
	/// Per-test copy of the button denominators, read by InitSelectButton.
	/// </summary>
	private List<int>[] m_Denominator_IncludeTargetIst;
	/// <summary>
	/// Numerators of the reference that have enough equivalents, refilled for each test.
	/// </summary>
	private List<int> m_NumeratorRandomIst = new List<int>();

	/// <summary>
	/// Height of one slice for each denominator: index d holds the box height divided by d, index 0
	/// holds 0.
	/// </summary>
	private List<float> m_TargetSizeIst = new List<float>();
	private List<GameObject> m_SelectButtonIst = new List<GameObject>();

	/// <summary>
	/// Side marks of the box being built or, after SelectTarget, of the committed box; several
	/// methods clear and refill this one shared list.
	/// </summary>
	private List<GameObject> m_CurrentTargetSideIst = new List<GameObject>();
	/// <summary>
	/// Slices of the box being built, in stacking order; they are named 1..n so a slice name gives
	/// a numerator.
	/// </summary>
	private List<GameObject> m_CurrentTargetTargetIst = new List<GameObject>();

	/// <summary>
	/// Denominator buttons committed in this test; its count is compared with m_RightCounts in
	/// InitState.
	/// </summary>
	private List<GameObject> m_ClickTargetIst = new List<GameObject>();

	private Color32 m_TargetColor = new Color32(206, 114, 78, 255);
	private Color32 m_AddendTargetColor = new Color32(243, 227, 91, 255);
	private Color32 m_AugendTargetColor = new Color32(84, 185, 58, 255);

	private Color32 m_TargetRimColor = Color.black;
	
	private Color32 m_SelectTargetRim = Color.gray;

	/// <summary>
	/// Result of the last judgement; Finish reads it to advance or to report failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	
	/// <summary>
	/// Set while the answer animation runs; MouseActions and RedoCurrentTest ignore input while it
	/// is set.
	/// </summary>
	private bool m_duringAnimation;

	/// <summary>
	/// Width and height of the candidate box rim sprite, read from the prefab; every vertical
	/// layout is measured in these.
	/// </summary>
	private float m_targetBorderX;
	private float m_targetBorderY;
    private float percentage;

    private GameObject m_GroundPrefab;
	private GameObject m_FunctionDotPrefab;
	private GameObject m_FloorPrefab;
	private GameObject m_FractionTextPrefab;
	private GameObject m_NumberPanelPrefab;
	private GameObject m_PolePrefab;
	private GameObject m_SelectButtonPrefab;
	private GameObject m_SelectTargetPrefab;
	private GameObject m_TargetPrefab;
	private GameObject m_SelectTargetSidePrefab;
	private GameObject m_TextMeshPrefab;


	private GameObject m_Ground;
	private GameObject m_FunctionDot;
	private GameObject m_Floor;
	private GameObject m_LeftFloor;
    private GameObject m_RighFloor;
	private GameObject m_FractionText;
	
	private GameObject m_NumberPanel;
	private GameObject m_NumberPanelText_Integer;
	private GameObject m_NumberPanelText_Denominator;
	private GameObject m_NumberPanelText_Numerator;

	private GameObject m_Pole;
	private GameObject m_SelectButton;
	private GameObject m_SelectTarget;
	private GameObject m_SelectTarget_CurrentScale;
	private GameObject m_SelectTarget_CurrentSide;
	private GameObject m_SelectTarget_CurrentTarget;
	private GameObject m_SelectTarget_CurrentFloor;
	private GameObject m_Target;
	private GameObject m_SelectTargetSide;
	private GameObject m_SignTextMesh;
	
	private GameObject m_SelectButtonGroup;
	private GameObject m_SelectTargetGroup;
	private GameObject m_TextGroup;

	private GameObject m_FristTargetGoalDot;
	private GameObject m_SelectButtonGoalDot;
	private GameObject m_ErrorGoalDot;


    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;

    /// <summary>
    /// Order matters: prefabs must be loaded before InitAllfont edits them, and BuildSectionUI
    /// needs the ground and slice sizes from InitBackGround and the test data from
    /// InitGameVariables.
    /// </summary>
    private void Start()
	{
        BuildCommonUI();
        m_currentTest = 0;
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
		InitGameVariables();
        BuildSectionUI();
	}
	
	private void Update()
	{
	}
	
	protected override void LoadAssetBundle()
	{
		// Caches the prefabs from p_assetBundle; everything later instantiates from these fields.
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("EquivalentFractionsManagerGround");
		m_FunctionDotPrefab = p_assetBundle.LoadAsset<GameObject>("EquivalentFractionsManagerFunctionDot");
		m_FloorPrefab = p_assetBundle.LoadAsset<GameObject>("EquivalentFractionsManagerFloor");
		m_FractionTextPrefab = p_assetBundle.LoadAsset<GameObject>("EquivalentFractionsManagerFractionText");
		m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("EquivalentFractionsManagerNumberPanel");
		m_PolePrefab = p_assetBundle.LoadAsset<GameObject>("EquivalentFractionsManagerPole");
		m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("EquivalentFractionsManagerSelectButton");
		m_SelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("EquivalentFractionsManagerSelectTarget");
		m_TargetPrefab = p_assetBundle.LoadAsset<GameObject>("EquivalentFractionsManagerTarget");
		m_SelectTargetSidePrefab = p_assetBundle.LoadAsset<GameObject>("EquivalentFractionsManagerSelectTargetSide");
		m_TextMeshPrefab =   p_assetBundle.LoadAsset<GameObject>("EquivalentFractionsManagerTextMesh");

        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_3");
    }

  
    private void InitAllfont() {
        // Sets the default Chinese font and its material on the text meshes of the prefabs
        // themselves, so every instance created later inherits them; this must run after
        // LoadAssetBundle and before any instantiation.
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_FractionTextPrefab.transform.Find("Fraction/Numerator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_FractionTextPrefab.transform.Find("Fraction/Numerator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_FractionTextPrefab.transform.Find("Fraction/Denominator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_FractionTextPrefab.transform.Find("Fraction/Denominator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_FractionTextPrefab.transform.Find("Integer").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_FractionTextPrefab.transform.Find("Integer").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;


        m_NumberPanelPrefab.transform.Find("Fraction/Numerator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("Fraction/Numerator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_NumberPanelPrefab.transform.Find("Fraction/Denominator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("Fraction/Denominator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_NumberPanelPrefab.transform.Find("Integer").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("Integer").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;


    }

    /// <summary>
    /// Copies the sprite of the given background prefab onto the scene object named Background. If
    /// the prefab has a Top child, a second sprite is parented to it with sorting order 90 so it
    /// draws over the playfield, and placed so its upper edge sits 6 units above the background's
    /// origin.
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        float ScareY = 6.0f;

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

            m_BackGroundTop.transform.localPosition = new Vector3(0,ScareY- m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);

        }
        else
        {
            // Without a Top child only a log message is written and no overlay is created.
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
      
    }


    private void InitBackGround()
	{
        // The ground is then positioned so the bottom of its Target sprite lies at y = -6; the top
        // of that sprite serves as the base for boxes and the floor.
        ChangeBackGround(m_BackGroundPrefab);

        float ScareY = 6.0f;

        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Ground";
        m_Ground.transform.position = new Vector3(0, (-ScareY+ m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y), 0);
        m_Ground.transform.Find("Lawn").localPosition = new Vector3(0,m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        m_FunctionDot = Instantiate(m_FunctionDotPrefab);
        m_FunctionDot.name = "FunctionDot";
        m_FunctionDot.transform.position = Vector3.zero;

        // The rim sprite bounds of the prefab define the box size; m_targetBorderY becomes the
        // full height that every fraction is divided into.
        m_targetBorderX = m_SelectTargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_SelectTargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.y;
        CalculateAllTargetSize(m_targetBorderY);
	}
	
	/// <summary>
	/// Fills m_TargetSizeIst once per run; calling it again would append a second set after index
	/// 12. Example with Size 3: entries 0, 3, 1.5, 1, 0.75 and so on down to 0.25 at index 12.
	/// </summary>
	private void CalculateAllTargetSize(float Size)
	{
		for (int i = 0; i < m_TargetCountMax; i++)
		{
			if(i==0){
				m_TargetSizeIst.Add(0);
			}
			else{
				m_TargetSizeIst.Add(Size / i);
			}
		}
	}
	
	/// <summary>
	/// Draws the whole sequence of reference fractions for the level at once. For each test it
	/// picks a reference denominator that differs from the previous test's, then a numerator from
	/// those CalculateRandom_Numerator accepts, and stores the button denominators.
	/// </summary>
	protected override void InitGameVariables()
	{
		ManageLevelCount();
		m_RightCounts = new int[m_maxTest];
		m_TargetNumber_Denominator = new int[m_maxTest];
		m_TargetNumber_Numerator = new int[m_maxTest];
		
		m_Denominator_IncludeTargetIst = new List<int>[m_maxTest];
		
		bool flag = false;
		
		for (int i = 0; i < m_maxTest; i++) {
			switch (m_currentLevel) {
				case 0:
					m_RightCounts [i] = 1;
					ManageSelectDenominator ();
					ManageTargetDenominator ();
					flag = true;

					// Retry loop: redraws until the denominator differs from the previous test's;
					// this needs at least two candidate denominators, which every level's list
					// has.
					while (flag) {
						TempTargetNumber_Denominator = Random.Range (0, m_TargetDenominatorRandomIst.Count);
						if (i == 0) {
							m_TargetNumber_Denominator [i] = m_TargetDenominatorRandomIst [TempTargetNumber_Denominator];
							flag = false;
						} else if (m_TargetDenominatorRandomIst [TempTargetNumber_Denominator] != m_TargetNumber_Denominator [i - 1]) {
							m_TargetNumber_Denominator [i] = m_TargetDenominatorRandomIst [TempTargetNumber_Denominator];
							flag = false;
						}
					}
					// A numerator is picked only from candidates that have at least as many
					// equivalents among the buttons as boxes the test requires.
					CalculateRandom_Numerator (m_RightCounts [i], m_TargetNumber_Denominator [i]);
					m_TargetNumber_Numerator [i] = m_NumeratorRandomIst [Random.Range (0, m_NumeratorRandomIst.Count)];

					m_Denominator_IncludeTargetIst [i] = new List<int> ();
					for (int j = 0; j < m_DenominatorRandomIst.Count; j++) {
						m_Denominator_IncludeTargetIst [i].Add (m_DenominatorRandomIst [j]);
					}
					break;
				// Levels 1 to 3 follow the same steps as level 0 but require two equivalent boxes
				// per test; they differ only in the denominators ManageTargetDenominator offers.
				case 1:
					m_RightCounts [i] = 2;
					ManageSelectDenominator ();
					ManageTargetDenominator ();
					flag = true;
					
					while (flag) {
						TempTargetNumber_Denominator = Random.Range (0, m_TargetDenominatorRandomIst.Count);
						if (i == 0) {
							m_TargetNumber_Denominator [i] = m_TargetDenominatorRandomIst [TempTargetNumber_Denominator];
							flag = false;
						} else if (m_TargetDenominatorRandomIst [TempTargetNumber_Denominator] != m_TargetNumber_Denominator [i - 1]) {
							m_TargetNumber_Denominator [i] = m_TargetDenominatorRandomIst [TempTargetNumber_Denominator];
							flag = false;
						}
					}
					CalculateRandom_Numerator (m_RightCounts [i], m_TargetNumber_Denominator [i]);
					m_TargetNumber_Numerator [i] = m_NumeratorRandomIst [Random.Range (0, m_NumeratorRandomIst.Count)];

					m_Denominator_IncludeTargetIst [i] = new List<int> ();
					for (int j = 0; j < m_DenominatorRandomIst.Count; j++) {
						m_Denominator_IncludeTargetIst [i].Add (m_DenominatorRandomIst [j]);
					}
					break;
				case 2:
					m_RightCounts [i] = 2;
					ManageSelectDenominator ();
					ManageTargetDenominator ();
					flag = true;
					
					while (flag) {
						TempTargetNumber_Denominator = Random.Range (0, m_TargetDenominatorRandomIst.Count);
						if (i == 0) {
							m_TargetNumber_Denominator [i] = m_TargetDenominatorRandomIst [TempTargetNumber_Denominator];
							flag = false;
						} else if (m_TargetDenominatorRandomIst [TempTargetNumber_Denominator] != m_TargetNumber_Denominator [i - 1]) {
							m_TargetNumber_Denominator [i] = m_TargetDenominatorRandomIst [TempTargetNumber_Denominator];
							flag = false;
						}
					}
					CalculateRandom_Numerator (m_RightCounts [i], m_TargetNumber_Denominator [i]);
					m_TargetNumber_Numerator [i] = m_NumeratorRandomIst [Random.Range (0, m_NumeratorRandomIst.Count)];

					m_Denominator_IncludeTargetIst [i] = new List<int> ();
					for (int j = 0; j < m_DenominatorRandomIst.Count; j++) {
						m_Denominator_IncludeTargetIst [i].Add (m_DenominatorRandomIst [j]);
					}
					break;
				
				case 3:
					m_RightCounts [i] = 2;
					ManageSelectDenominator ();
					ManageTargetDenominator ();
					flag = true;
					
					while (flag) {
						TempTargetNumber_Denominator = Random.Range (0, m_TargetDenominatorRandomIst.Count);
						if (i == 0) {
							m_TargetNumber_Denominator [i] = m_TargetDenominatorRandomIst [TempTargetNumber_Denominator];
							flag = false;
						} else if (m_TargetDenominatorRandomIst [TempTargetNumber_Denominator] != m_TargetNumber_Denominator [i - 1]) {
							m_TargetNumber_Denominator [i] = m_TargetDenominatorRandomIst [TempTargetNumber_Denominator];
							flag = false;
						}
					}

					CalculateRandom_Numerator (m_RightCounts [i], m_TargetNumber_Denominator [i]);
					m_TargetNumber_Numerator [i] = m_NumeratorRandomIst [Random.Range (0, m_NumeratorRandomIst.Count)];

					m_Denominator_IncludeTargetIst [i] = new List<int> ();
					for (int j = 0; j < m_DenominatorRandomIst.Count; j++) {
						m_Denominator_IncludeTargetIst [i].Add (m_DenominatorRandomIst [j]);
					}
					break;
			}
		}

	}
	
	private void ManageLevelCount()
	{
		// Reads the level from GameController; an unknown level only logs an error, and
		// InitGameVariables then fills no test data for it.
		m_currentLevel = GameController.Instance.currentLevel;
		switch ( m_currentLevel ) {
			case 0:
					m_maxTest = 8;
					break;
			case 1:
					m_maxTest = 8;
					break;
			case 2:
					m_maxTest = 8;
					break;
			case 3:
					m_maxTest = 8;
					break;
			default:
					Debug.LogError( "关卡选择超范围！！！" );
					break;
		}
	}

	private void ManageSelectDenominator()
	{
		// Every level offers the same buttons, denominators 1 to 12; the list is cleared first
		// because it is rebuilt for each test.
		m_DenominatorRandomIst.Clear();
		switch (m_currentLevel) {
			case 0:
				for (int i = 1; i < 13; i++)
				{
					m_DenominatorRandomIst.Add(i);
				}
					break;
			case 1:
					for (int i = 1; i < 13; i++)
					{
						m_DenominatorRandomIst.Add(i);
					}
					break;
			case 2:
					for (int i = 1; i < 13; i++)
					{
						m_DenominatorRandomIst.Add(i);
					}
					break;
			case 3:
					for (int i = 1; i < 13; i++)
					{
						m_DenominatorRandomIst.Add(i);
					}
					break;
		}
	}
	
	/// <summary>
	/// Collects every numerator i from 1 to CurrentDenominator for which enough button denominators
	/// j give an equivalent fraction, meaning j * i / CurrentDenominator is whole. Example with
	/// denominator 4 and two required: i = 2 passes for j = 2, 4, ..., 12 (six hits), and i = 1 and
	/// i = 3 pass for j = 4, 8, 12. The whole i = 4 fits every j but is counted only when a per-j
	/// roll lands on 1, so a fraction equal to one is included only by chance, unless the
	/// denominator is 1.
	/// </summary>
	private void CalculateRandom_Numerator(int CurrentNum, int CurrentDenominator)
	{
		float randomTest = 0;
		int count = 0;
		int True = 0;
		
		m_NumeratorRandomIst.Clear();
		
		for (int i = 1; i <= CurrentDenominator; i++)
		{
			count = 0;
			for (int j = 0; j < m_DenominatorRandomIst.Count; j++)
			{
				// Numerator of the equivalent fraction with denominator j; it counts only if the
				// float has no fractional part.
				randomTest = m_DenominatorRandomIst[j] / (float)CurrentDenominator * i;
				// Random.Range with ints excludes the upper bound, so this is 0 to 4 and the value
				// 1 comes up one time in five.
				True = Random.Range(0,5);
				
				if(CurrentDenominator == 1){
					if((int)randomTest == randomTest){
						count++;
					}
				}
				else if(True == 1){
					if ((int)randomTest == randomTest)
					{
						count++;
					}
				}
				else{
					if((int)randomTest == randomTest&&i != CurrentDenominator ){
						count++;
					}
					
				}
				
			}
			// CurrentNum is the number of boxes the test requires, so each kept numerator has at
			// least that many distinct answers among the buttons.
			if(count >=CurrentNum)
			{
				m_NumeratorRandomIst.Add(i);
			}
		}
	}

	/// <summary>
	/// Reference denominators per level: 2 to 5 on level 0, 2 to 4 on levels 1 and 2, and 4, 6, 8
	/// on level 3. All stay within 12 so m_TargetSizeIst can be indexed by them.
	/// </summary>
	private void ManageTargetDenominator()
	{
		m_TargetDenominatorRandomIst.Clear();
		switch (m_currentLevel) {
			case 0:
				for (int i = 2; i <6 ; i ++)
				{
					m_TargetDenominatorRandomIst.Add(i);
				}
				break;
			case 1:
				for (int i = 2; i <5 ; i ++)
				{
					m_TargetDenominatorRandomIst.Add(i);
				}
				break;
			case 2:
				for (int i = 2; i <5 ; i ++)
				{
					m_TargetDenominatorRandomIst.Add(i);
				}
				break;
			case 3:
				m_TargetDenominatorRandomIst.Add(4);
				m_TargetDenominatorRandomIst.Add(6);
				m_TargetDenominatorRandomIst.Add(8);
				break;
		}
	}
	
	private void InitAllDot()
	{
		// The dot children are looked up only when m_currentTest is 0; later tests reuse the
		// cached references, which stay valid because ClearALLTarget does not destroy
		// m_FunctionDot.
		if(m_currentTest == 0)
		{
			m_FristTargetGoalDot = m_FunctionDot.transform.Find("FristTargetGoalDot").gameObject;

			m_SelectButtonGoalDot = m_FunctionDot.transform.Find("SelectButtonGoalDot").gameObject;

			m_ErrorGoalDot = m_FunctionDot.transform.Find("ErrorGoalDot").gameObject;
		}
		
		// Half a box above the ground top: the reference box is centred here so its bottom rests
		// on the ground. Candidate boxes sit half a box higher still and drop by that amount in
		// ClickNumerator.
		float num = m_targetBorderY/2+m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.max.y;
		
		m_FristTargetGoalDot.transform.localPosition = new Vector3( -5 , num , 0);

		// The button row is centred on this dot, 3.5 units above the origin.
		m_SelectButtonGoalDot.transform.localPosition = new Vector3(0 , 3.5f , 0);
	}

	/// <summary>
	/// Called at start and by NewTest. Dots come first because positions are derived from them,
	/// groups must exist before children are parented to them, and the button row and pole are
	/// built and then hidden until a candidate box is touched. InitState runs last to set or
	/// advance the level state.
	/// </summary>
	protected override void BuildSectionUI()
	{
		InitPlayer();
		InitAllDot();
		InitGroup();
		InitSelectButton();
		InitFristTarget();
		InitAllSelectTarget(m_RightCounts[m_currentTest]);
		InitFloor();
		m_SelectButtonGroup.SetActive(false);
        m_Pole.SetActive(false);
        InitState();

	}

	private void InitPlayer()
	{
		// Physics and sorting setup for the player, which stays hidden until Finish shows it.
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f,2f);
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		p_player.gameObject.SetActive(false);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
	}

	private void InitGroup()
	{
		// Three empty parents at the origin; ClearALLTarget destroys them, which removes every
		// box, button and label under them in one call. Several layouts write world coordinates
		// into localPosition and rely on these parents staying at the origin.
		m_SelectButtonGroup = new GameObject("SelectButtonGroup");
		m_SelectButtonGroup.transform.position = Vector3.zero;
		m_SelectTargetGroup = new GameObject("SelectTargetGroup");
		m_SelectTargetGroup.transform.position = Vector3.zero;
		m_TextGroup = new GameObject("TextGroup");
		m_TextGroup.transform.position = Vector3.zero;
	}
	
	/// <summary>
	/// Builds the reference box at the first dot: its Floor child is raised to the reference fill
	/// level, the label goes 0.75 above the box top, side marks split the height into denominator
	/// parts and numerator slices are stacked visible without colliders. Example with box height 3
	/// and 2/4: slice 0.75, floor at -1.5 + 2 * 0.75 = 0, the middle of the box.
	/// </summary>
	private void InitFristTarget()
	{
		// 1.Obj 2.Pos
		InitSelectTarget(ref m_SelectTarget , m_FristTargetGoalDot.transform.position);
		
		m_SelectTarget.transform.Find("Floor").gameObject.SetActive(true);
		
		m_SelectTarget.transform.Find("Floor").localPosition = new Vector3(
			0, 
			- m_targetBorderY / 2 + m_TargetNumber_Numerator[m_currentTest] *m_TargetSizeIst[m_TargetNumber_Denominator[m_currentTest]]
		);
		// 1.Pos 2.Num 3.Denominator 4.Show Int
		InitText(
			new Vector3( m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y + m_targetBorderY/2 + 0.75f , 0  ) , 
			m_TargetNumber_Numerator[m_currentTest] , 
			m_TargetNumber_Denominator[m_currentTest] ,
			true
		);
		// 1.Obj 2.Num 3.show 4.Arrange
		InitSelectTarget_Side(
			m_SelectTarget.transform.Find("Side").gameObject , 
			m_TargetNumber_Denominator[m_currentTest] ,
			true , 
			true
		);
		// 1.Obj 2.Num 3.Denominator 4.show 5.Collider
		InitSelectTarget_Target(
			m_SelectTarget.transform.Find("CurrentTarget").gameObject , 
			m_TargetNumber_Numerator[m_currentTest] , 
			m_TargetNumber_Denominator[m_currentTest] ,
			true ,
			false
		);
	}

	/// <summary>
	/// Creates one candidate box per required answer, 2 units apart, starting 2 to the right of the
	/// reference. Each is clickable through a trigger collider the size of the rim and carries a
	/// hidden number panel and 15 hidden side marks, more than the largest denominator 12, so any
	/// button can later reveal as many as it needs.
	/// </summary>
	private void InitAllSelectTarget( int Num )
	{
		for (int i = 0; i < Num; i++)
		{
			InitSelectTarget(
				ref m_SelectTarget ,
				new Vector3(m_FristTargetGoalDot.transform.position.x + (i + 1 )*2
				            ,m_FristTargetGoalDot.transform.position.y + m_targetBorderY/2
				            ,0));
			m_SelectTarget.AddComponent<OnMouseAction>();
			m_SelectTarget.AddComponent<BoxCollider2D>();
			m_SelectTarget.GetComponent<BoxCollider2D>().size = new Vector2(m_targetBorderX , m_targetBorderY);
			m_SelectTarget.GetComponent<BoxCollider2D>().isTrigger = true;
			// A zero-time ColorTo sets alpha 0.4 at once; SelectTarget later fades the chosen box
			// back to 1.
			iTween.ColorTo(m_SelectTarget, iTween.Hash("a", 0.4f ,"time" ,0));
			InitNumberPanel(m_SelectTarget);
			InitSelectTarget_Side(m_SelectTarget.transform.Find("Side").gameObject , 15 , false , false);
		}
	}

	/// <summary>
	/// One button per offered denominator, named with its number because the input handlers recover
	/// the denominator with int.Parse on the name. All start at the button dot and are then spread
	/// by CentreArrangeTarget: 12 buttons with spacing 1.2 land at ±0.6, ±1.8 and so on up to ±6.6
	/// around x = 0.
	/// </summary>
	private void InitSelectButton()
	{
		m_Pole = Instantiate(m_PolePrefab);
		m_Pole.name = "Pole";
		m_Pole.transform.position = m_SelectButtonGoalDot.transform.position;
		
		for (int i = 0; i < m_Denominator_IncludeTargetIst[m_currentTest].Count; i++)
		{
			m_SelectButton = Instantiate(m_SelectButtonPrefab);
			m_SelectButton.name = m_Denominator_IncludeTargetIst[m_currentTest][i].ToString();
			m_SelectButton.transform.Find("Text/Number").GetComponent<TextMesh>().text = m_Denominator_IncludeTargetIst[m_currentTest][i].ToString();
			m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
			m_SelectButton.transform.localPosition = m_SelectButtonGoalDot.transform.position;
			m_SelectButton.AddComponent<OnMouseAction>();
			m_SelectButtonIst.Add(m_SelectButton);
		}
		//1.Ist 2.ShowDistance 3.IsTween 4.Arrange
		CentreArrangeTarget(m_SelectButtonIst , 1.2f , false ,ArrangeType.CentreArrangeHorizontal);
	}

	/// <summary>
	/// Instantiates a box under SelectTargetGroup; Pos is a world position used as a local one,
	/// which matches only while the group sits at the origin. The box is returned through ref so
	/// callers can keep it in a field.
	/// </summary>
	private void InitSelectTarget(ref GameObject Obj , Vector3 Pos)
	{
		Obj = Instantiate(m_SelectTargetPrefab);
		Obj.name = "SelectTarget";
		Obj.transform.parent = m_SelectTargetGroup.transform;
		Obj.transform.localPosition = Pos;
		Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().color = m_SelectTargetRim;

	}
	
	/// <summary>
	/// Creates Num side marks at the box bottom and, when IsArrange is set, stacks them one slice
	/// apart, which needs Num of at most 12 for the slice lookup. The first mark coincides with the
	/// bottom edge and its renderer is disabled; Num must be at least 1 because that mark is read
	/// without a check.
	/// </summary>
	private void InitSelectTarget_Side( GameObject Parent , int Num , bool IsShow , bool IsArrange)
	{
		m_CurrentTargetSideIst.Clear();
		
		for (int i = 0; i < Num; i++)
		{
			m_SelectTargetSide = Instantiate(m_SelectTargetSidePrefab);
			m_SelectTargetSide.name = "SelectTargetSide";
			m_SelectTargetSide.transform.parent = Parent.transform;
			m_SelectTargetSide.transform.localPosition = new Vector3(0 , - m_targetBorderY/2 , 0);
			m_SelectTargetSide.GetComponent<SpriteRenderer>().color = m_SelectTargetRim;
			m_SelectTargetSide.SetActive(IsShow);
			m_CurrentTargetSideIst.Add(m_SelectTargetSide);
		}
		
		if(IsArrange){
			//2.Objdistance 3.ObjdistanceY
			ArrangeTarget(m_CurrentTargetSideIst , 0 , m_TargetSizeIst[Num] ,ArrangeType.OneRowRandomNumVertical);
		}
		
		m_CurrentTargetSideIst[0].GetComponent<SpriteRenderer>().enabled = false;
	}
	
	/// <summary>
	/// Builds Num slices of height box / Denominator stacked upward from the box bottom. For the
	/// reference Num is the numerator; for a candidate, SelectButtonInitTarget passes the
	/// denominator for both, giving one hidden, clickable slice per part.
	/// </summary>
	private void InitSelectTarget_Target( GameObject Parent , int Num , int Denominator , bool IsShow , bool IsCollider)
	{
		m_CurrentTargetTargetIst.Clear();
		
		for (int i = 0; i < Num; i++)
		{
			//1.Obj 2.Denominator 3.Targetcolor 4.IsCollider
			InitTraget(ref m_Target , Denominator , m_TargetColor, IsCollider);
			// The 1-based name is the numerator a click on this slice selects: clicking slice 3
			// shows slices 1 to 3.
			m_Target.name = (i+1).ToString();
			m_Target.transform.parent = Parent.transform;
			m_Target.transform.localPosition = new Vector3(0 , - m_targetBorderY/2 , 0);
			TargetIsShow(m_Target , IsShow);
			m_CurrentTargetTargetIst.Add(m_Target);
		}
		
		//1.Ist, 2.ObjdistanceX 3.ObjDistanceY
		ArrangeTarget(m_CurrentTargetTargetIst , 0 , m_TargetSizeIst[Denominator] ,ArrangeType.OneRowRandomNumVertical);
	}
	
	/// <summary>
	/// Scales the Target and Rim children vertically to the slice height and moves the top edge
	/// marker there, so with denominator 4 and box height 3 a slice is 0.75 tall. With IsCollider a
	/// 1.6-wide trigger is added, offset up by half its height so it covers the slice from its
	/// pivot to its top.
	/// </summary>
	private void InitTraget(ref GameObject Obj , int Denominator , Color32 Targetcolor , bool IsCollider)
	{
		Obj = Instantiate(m_TargetPrefab);
		Obj.name = "TargetChild";
		Obj.transform.Find("Target").localScale = new Vector3( 1, m_TargetSizeIst[Denominator] , 1);
		Obj.transform.Find("Rim").localScale = new Vector3( 1, m_TargetSizeIst[Denominator] , 1);
		
		Obj.transform.Find("Side/Top").transform.localPosition = new Vector3( 0 , m_TargetSizeIst[Denominator] ,0);
		Obj.transform.Find("Side/Buttom").transform.localPosition = new Vector3(0,0,0);

		Obj.transform.Find("Target").GetComponent<SpriteRenderer>().color = Targetcolor;
	 	Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().color = m_TargetRimColor;
		Obj.transform.Find("Side/Top").GetComponent<SpriteRenderer>().color = m_TargetRimColor;
		Obj.transform.Find("Side/Buttom").GetComponent<SpriteRenderer>().color = m_TargetRimColor;
		
		if(IsCollider){
			Obj.AddComponent<BoxCollider2D>();
			Obj.GetComponent<BoxCollider2D>().size = new Vector2( 1.6f , m_TargetSizeIst[Denominator]);
			Obj.GetComponent<BoxCollider2D>().offset = new Vector2(0 , m_TargetSizeIst[Denominator]/2);
			Obj.GetComponent<BoxCollider2D>().isTrigger = true;
			Obj.AddComponent<OnMouseAction>();
		}
	}
	
	/// <summary>
	/// Only the visual children are toggled; the slice object and its collider stay active, so
	/// hidden slices still receive hover and click events.
	/// </summary>
	private void TargetIsShow(GameObject Obj , bool IsShow)
	{
		Obj.transform.Find("Target").gameObject.SetActive(IsShow);
		Obj.transform.Find("Rim").gameObject.SetActive(IsShow);
		Obj.transform.Find("Side/Top").gameObject.SetActive(IsShow);
		Obj.transform.Find("Side/Buttom").gameObject.SetActive(IsShow);
	}
	
	/// <summary>
	/// The floor sits at ground top plus the reference fill height, the same level as the reference
	/// box's Floor child. The right part shrinks by 2 per required box: scale 10 for one box, 8 for
	/// two. InvokeFinish later stands the player on the left part.
	/// </summary>
	private void InitFloor()
	{
		m_Floor = Instantiate(m_FloorPrefab);
		m_Floor.name = "Floor";
		float num = m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.max.y + ( m_TargetNumber_Numerator[m_currentTest] * m_TargetSizeIst[m_TargetNumber_Denominator[m_currentTest]]);
		
		m_Floor.transform.position = new Vector3 ( 0 , num , 0);
        m_LeftFloor = m_Floor.transform.Find("Left").gameObject;
        m_RighFloor = m_Floor.transform.Find("Right").gameObject;

        m_LeftFloor.transform.localScale = new Vector3(2, 1, 1);
        m_RighFloor.transform.localScale = new Vector3(12-m_RightCounts[m_currentTest]*2,1,1);
		
		m_LeftFloor.transform.localPosition = new Vector3( -8 , 0 , 0);
        m_RighFloor.transform.localPosition = new Vector3( 8 , 0 , 0);
	}

	private void InitNumberPanel(GameObject Parent)
	{
		// The panel sits 0.1 above the box top and starts fully hidden; the input handlers show it
		// and RefreshNumberPanel_Denominator fills it.
		m_NumberPanel = Instantiate(m_NumberPanelPrefab);
		m_NumberPanel.name = "NumberPanel";
		m_NumberPanel.transform.parent = Parent.transform;
		m_NumberPanel.transform.localPosition = new Vector3(0 ,m_targetBorderY/2 + 0.1f, 0);
		m_NumberPanel.transform.Find("Integer").gameObject.SetActive(false);
		m_NumberPanel.transform.Find("Fraction").gameObject.SetActive(false);
		m_NumberPanel.SetActive(false);
	}
	
	/// <summary>
	/// With IsInt, a fraction whose numerator equals its denominator is written as the integer 1;
	/// otherwise, and always for answers where IsInt is false, numerator and denominator are shown.
	/// Labels go under TextGroup, which FinishState fades and InvokeFinish lifts.
	/// </summary>
	private void InitText(Vector3 Pos , int Numerator , int Denominator , bool IsInt)
	{
		m_FractionText = Instantiate(m_FractionTextPrefab);
		m_FractionText.name = "FractionText";
		m_FractionText.transform.parent = m_TextGroup.transform;
		m_FractionText.transform.localPosition = Pos;
		if (IsInt) {
			if ( Numerator == Denominator ) {
					m_FractionText.transform.Find( "Integer" ).gameObject.SetActive( true );
					m_FractionText.transform.Find( "Integer" ).GetComponent<TextMesh>().text = "1";
					m_FractionText.transform.Find( "Fraction" ).gameObject.SetActive( false );
				} 
			else {
					m_FractionText.transform.Find( "Integer" ).gameObject.SetActive( false );
					m_FractionText.transform.Find( "Fraction" ).gameObject.SetActive( true );
					m_FractionText.transform.Find( "Fraction/Numerator" ).GetComponent<TextMesh>().text = Numerator.ToString();
					m_FractionText.transform.Find( "Fraction/Denominator" ).GetComponent<TextMesh>().text = Denominator.ToString();
				}
		}
		else {
				m_FractionText.transform.Find( "Integer" ).gameObject.SetActive( false );
				m_FractionText.transform.Find( "Fraction" ).gameObject.SetActive( true );
				m_FractionText.transform.Find( "Fraction/Numerator" ).GetComponent<TextMesh>().text = Numerator.ToString();
				m_FractionText.transform.Find( "Fraction/Denominator" ).GetComponent<TextMesh>().text = Denominator.ToString();
			}
	}
	
	private void InitSignText(ref GameObject TextTarget , Vector3 TextPos , string TextNum)
	{
		// Creates a text mesh at a world position under TextGroup; ProduceSign uses it for the
		// comparison symbol.
		TextTarget = Instantiate(m_TextMeshPrefab);
		TextTarget.name = "TextTarget";
		TextTarget.transform.parent = m_TextGroup.transform;
		TextTarget.transform.position = TextPos;
		TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
	}
	
	
	/// <summary>
	/// Spaces the first CurrentNum side marks one 1/CurrentNum slice apart, dividing the box into
	/// CurrentNum parts; 0 collapses all marks onto the first with spacing 0. CurrentNum comes from
	/// a button here, so it is at most 12.
	/// </summary>
	private void ArrangeSelectSmallMark( List<GameObject> Ist , int CurrentNum)
	{
		if (CurrentNum > 0) {
			ArrangeFixedNumberTarget(Ist , 0 , m_TargetSizeIst[CurrentNum], ArrangeType.OneRowRandomNumVertical , CurrentNum);
		}
		else {
			ArrangeFixedNumberTarget(Ist , 0 , 0, ArrangeType.OneRowRandomNumVertical , Ist.Count);
		}
	}
	
	/// <summary>
	/// Chains only the first FixedNum items from item 0, each offset from the previous one; later
	/// items keep their positions. Only the two one-row modes are handled, and an empty list does
	/// nothing.
	/// </summary>
	private void ArrangeFixedNumberTarget(List<GameObject> Ist , float ObjdistanceX , float ObjdistanceY , ArrangeType arrangeType , int FixedNum)
	{
		if (Ist.Count > 0) {
			switch (arrangeType) {
				case ArrangeType.OneRowRandomNumHorizontal:
					for (int i = 1; i < FixedNum; i++) {
						Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
					}
					break;
				case ArrangeType.OneRowRandomNumVertical:
					for (int i = 1; i < FixedNum; i++) {
						Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
					}
					break;
					
				}
		}
	}
	
	/// <summary>
	/// Chains the list left to right by ObjdistanceX and adds GroupObjdistanceX before each index
	/// that is a multiple of SeveralGroup, except index 1. Example with SeveralGroup 3: extra gaps
	/// before items 3 and 6. SeveralGroup must not be 0, since it is a divisor.
	/// </summary>
	private void GroupArrangeTarget( List<GameObject> Ist , float ObjdistanceX , int SeveralGroup , float GroupObjdistanceX)
	{
		if (Ist.Count > 0) {
			for (int i = 1; i < Ist.Count; i++) {
				// Integer division then multiplication returns i unchanged only when i is a
				// multiple of SeveralGroup.
				if (i == i / SeveralGroup * SeveralGroup && i > 1) {
					Ist [i].transform.position = Ist [i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3 (1, 0, 0);
				} else {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
				}
			}
		} else {
				Debug.LogError( "传入操作列表不是有效的！！！长度为" + Ist.Count );
			}
	}
	
	/// <summary>
	/// Multi-row layouts with Num items per group; the number of passes is Count divided by Num
	/// rounded up, so 7 items with Num 3 make 3 passes. From the second pass on, the group's head
	/// item is placed one step from the previous group's head before the following items are
	/// chained from it.
	/// </summary>
	private void ArrangeTarget( List<GameObject> Ist , float ObjdistanceX , float ObjdistanceY , ArrangeType arrangeType , int Sum , int Num)
	{
		if (Ist.Count > 0) {
			switch (arrangeType) {
				case ArrangeType.MoreRowFixedNumVertical:
					for (int j = 0; j < (Ist.Count %Num == 0 ? Ist.Count /Num : Ist.Count /Num + 1); j++) {
						if(j*Num != 0){
							Ist [j*Num ].transform.position = Ist [j*Num - Num ].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
						}
						for (int i = 1 + j * Num; i < Ist.Count; i++) {
							Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
						}
					}
					break;
				case ArrangeType.MoreRowFixedNumHorizontal:
					for (int j = 0; j < (Ist.Count %Num == 0 ? Ist.Count /Num : Ist.Count /Num + 1); j++) {
						if(j*Num != 0){
							Ist [j*Num ].transform.position = Ist [j*Num - Num ].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
						}
						for (int i = 1 + j * Num; i < Ist.Count; i++) {
							Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
						}
					}
					break;
				}
		} else {
				Debug.LogError( "传入操作列表不是有效的！！！长度为" + Ist.Count );
			}
	}
	
	/// <summary>
	/// Chains each item one step from the previous one in world space, starting from item 0's
	/// current position: vertical mode stacks by ObjdistanceY, horizontal mode by ObjdistanceX. An
	/// empty list logs an error.
	/// </summary>
	private void ArrangeTarget( List<GameObject> Ist , float ObjdistanceX , float ObjdistanceY , ArrangeType arrangeType)
	{
		if (Ist.Count > 0) {
			switch (arrangeType) {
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
				Debug.LogError( "传入操作列表不是有效的！！！长度为" + Ist.Count );
			}
	}
	
	/// <summary>
	/// Spreads items that start at one common point symmetrically around it. An even count puts the
	/// two middle items half a step either side and steps outward; an odd count leaves the middle
	/// item in place. Example with 3 items at x = 0 and step 1.2: -1.2, 0, 1.2. A single item is
	/// left as is.
	/// </summary>
	private void CentreArrangeTarget( List<GameObject> Ist , float Objdistance , bool IsTween , ArrangeType arrangeType)
	{
		if (Ist.Count > 0) {
			switch (arrangeType) {
				case ArrangeType.CentreArrangeHorizontal:
					if ( Ist.Count == 1 ) {
							return;
						} else if ( Ist.Count % 2 == 0 ) {
							// Without a tween, world coordinates are written into localPosition,
							// which is correct only while the parent sits at the origin, as the
							// groups here do.
							float changeNum = Objdistance / 2;
							for ( int i = Ist.Count / 2 - 1 ; i >= 0 ; i-- ) {
									if ( i == Ist.Count / 2 - 1 ) {
											if ( IsTween ) {
													iTween.MoveTo( Ist[Ist.Count / 2 - 1] , iTween.Hash( "x" , Ist[Ist.Count / 2 - 1].transform.position.x - changeNum , "time" , 1.0f , "easeType" , iTween.EaseType.linear ) );
												}
											else {
													Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3( Ist[Ist.Count / 2 - 1].transform.position.x - changeNum , Ist[Ist.Count / 2 - 1].transform.position.y , Ist[Ist.Count / 2 - 1].transform.position.z );
												}
											changeNum += Objdistance;
										} 
									else {
											if ( IsTween ) {
													iTween.MoveTo( Ist[i] , iTween.Hash( "x" , Ist[i].transform.position.x - changeNum , "easeType" , iTween.EaseType.linear , "time" , 1.0f ) );
												} else {
														Ist[i].transform.localPosition = new Vector3( Ist[i].transform.position.x - changeNum , Ist[i].transform.position.y , Ist[i].transform.position.z );
													}
											changeNum += Objdistance;
										}
								}
							float lastchangeNum = Objdistance / 2;
							for ( int i = Ist.Count / 2 ; i < Ist.Count ; i ++ ) {
									if ( i == Ist.Count / 2 ) {
										if ( IsTween ) {
												iTween.MoveTo( Ist[i] , iTween.Hash( "x" , Ist[Ist.Count / 2].transform.position.x + lastchangeNum , "easeType" , iTween.EaseType.linear , "time" , 1.0f ) );
											} else {
													Ist[Ist.Count / 2].transform.localPosition = new Vector3( Ist[Ist.Count / 2].transform.position.x + lastchangeNum , Ist[Ist.Count / 2].transform.position.y , Ist[Ist.Count / 2].transform.position.z );
												}
										lastchangeNum += Objdistance;
									} else {
											if ( IsTween ) {
												iTween.MoveTo( Ist[i] , iTween.Hash( "x" , Ist[i].transform.position.x + lastchangeNum , "easeType" , iTween.EaseType.linear , "time" , 1.0f ) );
											} else {
													Ist[i].transform.localPosition = new Vector3( Ist[i].transform.position.x + lastchangeNum , Ist[i].transform.position.y , Ist[i].transform.position.z );
												}
										lastchangeNum += Objdistance;
									}
								}
						} else {
							float changeNum = Objdistance;
							for ( int i = Ist.Count / 2 - 1 ; i >= 0 ; i -- ) {
								if ( IsTween ) {
									iTween.MoveTo( Ist[i] , iTween.Hash( "x" , transform.position.x - changeNum , "easeType" , iTween.EaseType.linear , "time" , 1.0f ) );
								} else {
										Ist[i].transform.localPosition = new Vector3( Ist[i].transform.position.x - changeNum , Ist[i].transform.position.y , Ist[i].transform.position.z );
									}
								changeNum += Objdistance;
								
							}
							float lastchangeNum = Objdistance;
							for ( int i = Ist.Count / 2 + 1 ; i < Ist.Count ; i++ ) {
								if ( IsTween ) {
									iTween.MoveTo( Ist[i] , iTween.Hash( "x" , transform.position.x + lastchangeNum , "easeType" , iTween.EaseType.linear , "time" , 1.0f ) );
								} else {
									Ist[i].transform.localPosition = new Vector3( Ist[i].transform.position.x + lastchangeNum , Ist[i].transform.position.y , Ist[i].transform.position.z );
								}
								lastchangeNum += Objdistance;
								
							}
						}
					break;
				case ArrangeType.CentreArrangeVertical:
					if ( Ist.Count == 1 ) {
						return;
					} else if ( Ist.Count % 2 == 0 ) {
							float changeNum = Objdistance / 2;
							for ( int i = Ist.Count / 2 - 1 ; i >= 0 ; i-- ) {
									if ( i == Ist.Count / 2 - 1 ) {
											if ( IsTween ) {
													iTween.MoveTo( Ist[Ist.Count / 2 - 1] , iTween.Hash( "y" , Ist[Ist.Count / 2 - 1].transform.position.y - changeNum , "time" , 1.0f , "easeType" , iTween.EaseType.linear ) );
												} else {
														Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3( Ist[Ist.Count / 2 - 1].transform.position.x , Ist[Ist.Count / 2 - 1].transform.position.y - changeNum , Ist[Ist.Count / 2 - 1].transform.position.z );
													}
											changeNum += Objdistance;
										} else {
											if ( IsTween ) {
													iTween.MoveTo( Ist[i] , iTween.Hash( "y" , Ist[i].transform.position.y - changeNum , "easeType" , iTween.EaseType.linear , "time" , 1.0f ) );
												} else {
														Ist[i].transform.localPosition = new Vector3( Ist[i].transform.position.x , Ist[i].transform.position.y - changeNum , Ist[i].transform.position.z );
													}
											changeNum += Objdistance;
										}
								}
							float lastchangeNum = Objdistance / 2;
							for ( int i = Ist.Count / 2 ; i < Ist.Count ; i ++ ) {
									if ( i == Ist.Count / 2 ) {
											if ( IsTween ) {
													iTween.MoveTo( Ist[i] , iTween.Hash( "y" , Ist[Ist.Count / 2].transform.position.y + lastchangeNum , "easeType" , iTween.EaseType.linear , "time" , 1.0f ) );
												} else {
														Ist[Ist.Count / 2].transform.localPosition = new Vector3( Ist[Ist.Count / 2].transform.position.x , Ist[Ist.Count / 2].transform.position.y + lastchangeNum , Ist[Ist.Count / 2].transform.position.z );
													}
											lastchangeNum += Objdistance;
										} else {
												if ( IsTween ) {
														iTween.MoveTo( Ist[i] , iTween.Hash( "y" , Ist[i].transform.position.y + lastchangeNum , "easeType" , iTween.EaseType.linear , "time" , 1.0f ) );
												} else {
														Ist[i].transform.localPosition = new Vector3( Ist[i].transform.position.x , Ist[i].transform.position.y + lastchangeNum , Ist[i].transform.position.z );
													}
												lastchangeNum += Objdistance;
											}
								}
						} else {
							float changeNum = Objdistance;
							for ( int i = Ist.Count / 2 - 1 ; i >= 0 ; i-- ) {
									if ( IsTween ) {
											iTween.MoveTo( Ist[i] , iTween.Hash( "y" , transform.position.y - changeNum , "easeType" , iTween.EaseType.linear , "time" , 1.0f ) );
										} else {
												Ist[i].transform.localPosition = new Vector3( Ist[i].transform.position.x , Ist[i].transform.position.y - changeNum , Ist[i].transform.position.z );
											}
									changeNum += Objdistance;
								}
							float lastchangeNum = Objdistance;
							for ( int i = Ist.Count / 2 + 1 ; i < Ist.Count ; i++ ) {
									if ( IsTween ) {
											iTween.MoveTo( Ist[i] , iTween.Hash( "y" , transform.position.y + lastchangeNum , "easeType" , iTween.EaseType.linear , "time" , 1.0f ) );
										} else {
												Ist[i].transform.localPosition = new Vector3( Ist[i].transform.position.x , Ist[i].transform.position.y + lastchangeNum , Ist[i].transform.position.z );
											}
									lastchangeNum += Objdistance;
								}
						}
					break;
				}
		} else {
				Debug.LogError( "传入操作列表不是有效的！！！长度为" + Ist.Count );
			}	
	}

	/// <summary>
	/// Ignored while an answer animates; otherwise hides the confirm button, drops the result and
	/// rebuilds through NewTest with the same reference fraction, since m_currentTest is unchanged.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (!m_duringAnimation)
		{
			ChangeiOSConfirmButton( false );
			
			///清空本次结果记录
			m_currentTestIsCorrect = false;
			
			NewTest();
		}
	}

	/// <summary>
	/// Touch version of the input flow. A touch down previews (number panel, button row, side
	/// marks) and the matching up on the same object commits; exit undoes a preview only for the
	/// object that got the down. Touching a slice previews the numerator and shows the confirm
	/// button, and pressing the confirm button commits that numerator and starts the answer
	/// animation.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		switch ( eventString )
		{
			case "enter":
				if (m_buttonName.transform.parent.name == "CurrentTarget")
				{
					// All slices are hidden first so a new touch replaces the previous preview
					// instead of adding to it.
					for (int i = 0; i < m_CurrentTargetTargetIst.Count; i++)
					{
						TargetIsShow (m_CurrentTargetTargetIst [i] , false);
					}
					// RefreshNumberPanel_Numerator writes to the text cached by the last
					// RefreshNumberPanel_Denominator call, which ran when the denominator was
					// committed.
					RefreshNumberPanel_Numerator (m_burronTarget , 0);
					
					m_buttonNumerator = int.Parse (m_buttonName.name);
					for (int i = 0; i < m_buttonNumerator; i++)
					{
						TargetIsShow (m_CurrentTargetTargetIst [i] , true);
					}
					RefreshNumberPanel_Numerator (m_burronTarget , m_buttonNumerator);
					ChangeiOSConfirmButton(true);
				}
				
				break;
			case "exit":
				// Leaving the touched box before lifting cancels its preview and hides the button
				// row again.
				if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick&& m_IsSelectTargetClick_Touch ==  m_buttonName )
				{
					m_IsSelectTargetClick_Touch = null;

                    m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(false);
                    m_SelectButtonGroup.SetActive(false);
					m_Pole.SetActive(false);
				}
				if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick&& m_IsSelectButtonClick_Touch ==  m_buttonName )
				{
					m_IsSelectButtonClick_Touch = null;
				
					for (int i = 0; i < m_SelectButtonIst.Count; i++)
					{
						m_SelectButtonIst[i].transform.Find("Enter").gameObject.SetActive(false);
					}
					RefreshNumberPanel_Denominator (m_burronTarget , 0);
					for (int i = 0; i < m_CurrentTargetSideIst.Count; i++)
					{
						m_CurrentTargetSideIst[i].SetActive(false);
					}
					// Collapses the previewed marks back onto the bottom mark.
					ArrangeSelectSmallMark(m_CurrentTargetSideIst , 0);
				}
				break;
			case "down":

				if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick)
				{
					m_IsSelectTargetClick_Touch = m_buttonName;
                    m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(true);
                    m_SelectButtonGroup.SetActive(true);
					m_Pole.SetActive(true);
				}
				if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick)
				{
					m_IsSelectButtonClick_Touch = m_buttonName;
					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
					RefreshNumberPanel_Denominator (m_burronTarget , int.Parse (m_buttonName.name));
					
					for (int i = 0; i < int.Parse (m_buttonName.name); i++)
					{
						m_CurrentTargetSideIst[i].SetActive(true);
					}
					ArrangeSelectSmallMark( m_CurrentTargetSideIst , int.Parse (m_buttonName.name));
				}
				// The confirm press reuses m_buttonNumerator from the last slice preview; the
				// slices up to it are shown before the animation locks input.
				if(sender == p_iOSConfirmButton){
					for (int i = 0; i < m_buttonNumerator; i++)
					{
						TargetIsShow (m_CurrentTargetTargetIst [i] , true);
					}
					m_duringAnimation = true;
					ClickNumerator();
					ChangeiOSConfirmButton(false);
				}
				
				break;
			case "up":

				// Lifting on the same box commits it: box selection is closed and SelectTarget
				// enables the buttons once the fade ends.
				if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick &&  m_IsSelectTargetClick_Touch ==  m_buttonName)
				{
					m_IsSelectTargetClick_Touch = null;

					m_burronTarget = m_buttonName;
                    m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(true);
                    m_SelectButtonGroup.SetActive(true);
					m_Pole.SetActive(true);
					m_IsSelectTargetClick = false;
					
					SelectTarget(m_burronTarget);
				}
				// Lifting on the same button commits the denominator, builds the clickable slices
				// and fades the button row and pole out.
				if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick&& m_IsSelectButtonClick_Touch == m_buttonName)
				{
					m_IsSelectButtonClick_Touch = null;
					m_buttonDenominator = int.Parse (m_buttonName.name );
					
					RefreshNumberPanel_Denominator (m_burronTarget , int.Parse (m_buttonName.name));
					
					ArrangeSelectSmallMark( m_CurrentTargetSideIst , int.Parse (m_buttonName.name));
					
					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
					
					m_ClickTargetIst.Add(m_buttonName);
					
					m_IsSelectButtonClick = false;
					
					SelectButtonInitTarget();
					
					Invoke("HideUnnecessaryTarget", 0);
				}
				
				break;				
		}
	}
	
	
	
	
	/// <summary>
	/// Entry point for all mouse and touch events. Events are dropped during the answer animation
	/// and when the base class reports p_blocked, and status bar children are left to the base
	/// class. The sender is stored in m_buttonName unless it is the confirm button; tablets then go
	/// to iOSMouseActions and other devices use the hover path below.
	/// </summary>
	protected override void MouseActions( GameObject sender , string eventString )
	{
		if (m_duringAnimation) return;
		
		base.MouseActions(sender , eventString);
		
		if (p_blocked)	return;

		// Redo acts on the press, not on release.
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		
		// 忽略状态栏
		if (sender.transform.parent == p_statusBar.transform)	return;

		if (sender != p_iOSConfirmButton)
		{
			m_buttonName = sender;
		}

		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else{
			// Desktop flow: hovering previews and clicking commits, with the parent name of the
			// sender (SelectTargetGroup, SelectButtonGroup or CurrentTarget) deciding which step
			// applies.
			switch ( eventString )
			{
				case "enter":
					if (m_buttonName.transform.parent.name == "SelectTargetGroup"&& m_IsSelectTargetClick)
					{
                        m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(true);
                        m_SelectButtonGroup.SetActive(true);
						m_Pole.SetActive(true);
					}
					if (m_buttonName.transform.parent.name == "SelectButtonGroup"&& m_IsSelectButtonClick)
					{
						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
						RefreshNumberPanel_Denominator (m_burronTarget , int.Parse (m_buttonName.name));
						
						for (int i = 0; i < int.Parse (m_buttonName.name); i++)
						{
							m_CurrentTargetSideIst[i].SetActive(true);
						}
						ArrangeSelectSmallMark( m_CurrentTargetSideIst , int.Parse (m_buttonName.name));
					}
					// Hovering slice n shows slices 1 to n and the numerator n; exit hides all
					// slices and clears the numerator again.
					if (m_buttonName.transform.parent.name == "CurrentTarget")
					{
						for (int i = 0; i < int.Parse (m_buttonName.name); i++)
						{
							TargetIsShow (m_CurrentTargetTargetIst [i] , true);
						}
						RefreshNumberPanel_Numerator (m_burronTarget , int.Parse (m_buttonName.name));
						
					}
					
					break;
				case "exit":
					if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick)
					{
                        m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(false);
                        m_SelectButtonGroup.SetActive(false);
						m_Pole.SetActive(false);
					}
					if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick)
					{
						for (int i = 0; i < m_SelectButtonIst.Count; i++)
						{
							m_SelectButtonIst[i].transform.Find("Enter").gameObject.SetActive(false);
						}
						RefreshNumberPanel_Denominator (m_burronTarget , 0);
						for (int i = 0; i < m_CurrentTargetSideIst.Count; i++)
						{
							m_CurrentTargetSideIst[i].SetActive(false);
						}
						ArrangeSelectSmallMark(m_CurrentTargetSideIst , 0);
					}
					if (m_buttonName.transform.parent.name == "CurrentTarget")
					{
						for (int i = 0; i < m_CurrentTargetTargetIst.Count; i++)
						{
							TargetIsShow (m_CurrentTargetTargetIst [i] , false);
						}
						RefreshNumberPanel_Numerator (m_burronTarget , 0);
					}
					break;
				case "down":
					// Clicking a box commits it at once; box selection closes and SelectTarget
					// enables the buttons after the fade.
					if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick)
					{
						m_burronTarget = m_buttonName;
                        m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(true);
                        m_SelectButtonGroup.SetActive(true);
						m_Pole.SetActive(true);
						m_IsSelectTargetClick = false;
						
						SelectTarget(m_burronTarget);
					}
					if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick)
					{
						m_buttonDenominator = int.Parse (m_buttonName.name);
						RefreshNumberPanel_Denominator (m_burronTarget , int.Parse (m_buttonName.name));
						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
						
						m_ClickTargetIst.Add(m_buttonName);
						
						m_IsSelectButtonClick = false;
						
						SelectButtonInitTarget();
						
						// Fades out the button row and pole through Invoke with zero delay rather
						// than a direct call.
						Invoke("HideUnnecessaryTarget", 0);
					}
					// Clicking slice n commits n as numerator and starts the animation;
					// ClickNumerator disables the slice colliders so it cannot change.
					if (m_buttonName.transform.parent.name == "CurrentTarget")
					{
						m_buttonNumerator = int.Parse (m_buttonName.name);
						for (int i = 0; i < m_buttonNumerator; i++)
						{
							TargetIsShow (m_CurrentTargetTargetIst [i] , true);
						}
						m_duringAnimation = true;
						ClickNumerator();
					}
					
					break;
			}
		}
		
		
	}
	
	
	
	/// <summary>
	/// Shows the denominator on the given box's panel and caches that panel's numerator and
	/// denominator texts in fields, which RefreshNumberPanel_Numerator then writes to. Any change
	/// of denominator clears the numerator; 0 hides the fraction and clears both texts.
	/// </summary>
	private void RefreshNumberPanel_Denominator(GameObject obj , int Denominator)
	{
		GameObject Fraction = obj.transform.Find("NumberPanel/Fraction").gameObject;
		m_NumberPanelText_Denominator = Fraction.transform.Find("Denominator").gameObject;
		m_NumberPanelText_Numerator = Fraction.transform.Find("Numerator").gameObject;
		if (Denominator > 0) {
				Fraction.SetActive (true);
				m_NumberPanelText_Denominator.GetComponent<TextMesh> ().text = Denominator.ToString ();
				m_NumberPanelText_Numerator.GetComponent<TextMesh> ().text = null;
		}
		else{
				Fraction.SetActive (false);
				m_NumberPanelText_Numerator.GetComponent<TextMesh> ().text = null;
				m_NumberPanelText_Denominator.GetComponent<TextMesh> ().text = null;
			}
	}
	
	/// <summary>
	/// The obj argument is not read; the text cached by RefreshNumberPanel_Denominator is written,
	/// so that method must have run for the same box first. A numerator of 0 clears the text.
	/// </summary>
	private void RefreshNumberPanel_Numerator(GameObject obj , int Numerator)
	{
		if (Numerator > 0) {
				m_NumberPanelText_Numerator.GetComponent<TextMesh> ().text = Numerator.ToString ();
		}
		else {
				m_NumberPanelText_Numerator.GetComponent<TextMesh> ().text = null;
			}
	}
	
	/// <summary>
	/// Fades the box to full opacity over 0.5 s and only then, through ToAfter, enables the
	/// denominator buttons, so a button cannot be committed mid-fade. Its collider is disabled so
	/// the box cannot be picked twice, and m_CurrentTargetSideIst is repointed to this box's 15
	/// side marks for the button previews.
	/// </summary>
	private void SelectTarget(GameObject obj)
	{
		iTween.ColorTo(obj, iTween.Hash("a", 1 , "time" , 0.5f , "oncomplete" , "ToAfter" , "oncompletetarget" , gameObject));
		obj.GetComponent<BoxCollider2D>().enabled = false;
		m_CurrentTargetSideIst.Clear();
		
		for (int i = 0; i < obj.transform.Find("Side").childCount; i++)
		{
			m_CurrentTargetSideIst.Add(obj.transform.Find("Side").GetChild(i).gameObject);
		}
	}
	
	private void ToAfter()
	{
		m_IsSelectButtonClick = true;
	}

	/// <summary>
	/// Builds one hidden slice per denominator part in the committed box, each with a collider and
	/// named 1..n, so the next click picks the numerator.
	/// </summary>
	private void SelectButtonInitTarget()
	{
		InitSelectTarget_Target(
			m_burronTarget.transform.Find("CurrentTarget").gameObject , 
			m_buttonDenominator , 
			m_buttonDenominator ,
			false , 
			true
		);
	}

	/// <summary>
	/// Fades the button row and pole out over 0.5 s; HideTween then deactivates each one and starts
	/// restoring its alpha to 1, so they are opaque when shown for the next box.
	/// </summary>
	private void HideUnnecessaryTarget()
	{
		iTween.ColorTo(m_SelectButtonGroup, iTween.Hash("a", 0f , "time" , 0.5f , "oncomplete" , "HideTween" , "oncompleteparams" , m_SelectButtonGroup , "oncompletetarget" , gameObject));
		iTween.ColorTo(m_Pole , iTween.Hash("a", 0f , "time" , 0.5f , "oncomplete" , "HideTween" , "oncompleteparams" , m_Pole , "oncompletetarget" , gameObject));
	}
	
	private void HideTween(GameObject I)
	{
		I.SetActive(false);
		iTween.ColorTo(I, iTween.Hash("a", 1 , "time" , 0.5f));
	}
	
	private void Hide(GameObject I)
	{
		I.SetActive(false);
	}
	
	/// <summary>
	/// Locks the slices so the numerator cannot change, then after 0.5 s moves the box down by half
	/// its height over 1 s, bringing its bottom level with the reference box's bottom, and
	/// continues in ProduceText.
	/// </summary>
	private void ClickNumerator()
	{
		for (int i = 0; i < m_CurrentTargetTargetIst.Count; i++)
		{
			m_CurrentTargetTargetIst[i].GetComponent<BoxCollider2D>().enabled = false;
		}

		iTween.MoveBy(m_burronTarget, iTween.Hash("y", -m_targetBorderY/2, "time", 1 ,"delay" , 0.5f, "oncomplete", "ProduceText", "oncompletetarget" , gameObject));
	}

	/// <summary>
	/// Writes the chosen fraction 0.65 above the panel, hides the panel, then starts the box's
	/// Floor at its bottom and raises it by numerator slices at speed 3 before JudgeResult runs.
	/// Example: 3/6 with box height 3 rises 1.5 units, taking 0.5 s.
	/// </summary>
	private void ProduceText()
	{
		Vector3 postion = new Vector3( m_burronTarget.transform.Find("NumberPanel").position.x,m_burronTarget.transform.Find("NumberPanel").position.y +0.65f,0 );
		
		InitText (postion , m_buttonNumerator , m_buttonDenominator , false );
		
		m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(false);
		m_burronTarget.transform.Find("Floor").gameObject.SetActive( true);
		m_burronTarget.transform.Find("Floor").localPosition = new Vector3(0 , - m_targetBorderY / 2 , 0);
		iTween.MoveBy(m_burronTarget.transform.Find("Floor").gameObject, iTween.Hash("y", m_buttonNumerator * m_TargetSizeIst[m_buttonDenominator] , "speed" , 3 , "easetype" , iTween.EaseType.linear, "oncomplete", "JudgeResult", "oncompletetarget" , gameObject));
	
	}
	
	
	
	/// <summary>
	/// Cross multiplication compares the fractions in integers: reference 2/4 and answer 3/6 give 4
	/// * 3 = 12 and 6 * 2 = 12, so they are equal. A match continues through FinishState, which may
	/// ask for another box; a mismatch ends the test directly through InvokeFinish.
	/// </summary>
	private void JudgeResult()
	{
		if(m_TargetNumber_Denominator[m_currentTest] * m_buttonNumerator == m_buttonDenominator * m_TargetNumber_Numerator[m_currentTest])
		{
			m_currentTestIsCorrect = true;
			// The sign goes 1 unit left of the box, on the same row as the reference label.
			Vector3 boss = new Vector3(m_burronTarget.transform.position.x  - 1 , m_FristTargetGoalDot.transform.position.y + m_targetBorderY/2 + 0.75f , 0  );
			ProduceSign( boss , new Color32(51, 51, 51, 255) , true);
			FinishState();
		}
		else{
			m_currentTestIsCorrect = false;
			// Error marker x is the reference x plus 2 per committed box minus 1, plus 0.5; with
			// the reference at -5 and one committed box, -5 + 1 + 0.5 = -3.5.
			m_ErrorGoalDot.transform.position = new Vector3 ( m_FristTargetGoalDot.transform.position.x + (m_ClickTargetIst.Count - 0.5f) *2 + 0.5f , 0 , 0);
			Vector3 boss = new Vector3(m_burronTarget.transform.position.x  - 1 , m_FristTargetGoalDot.transform.position.y + m_targetBorderY/2 + 0.75f , 0  );
			ProduceSign(boss , new Color32(255, 90, 90, 255) , false);
			InvokeFinish();
		}
	}
	
	/// <summary>
	/// Writes = or ≠ in the given colour; m_SignTextMesh keeps only the latest sign.
	/// </summary>
	private void ProduceSign(Vector3 Pos, Color32 color , bool IsEqual)
	{
		if (IsEqual) {
				InitSignText (ref m_SignTextMesh , Pos , "=");
			} else {
					InitSignText (ref m_SignTextMesh , Pos , "≠");
				}
		m_SignTextMesh.GetComponent<TextMesh> ().color = color;
	}
	
	/// <summary>
	/// On the first call of a test it moves None to Play. In Play it checks the committed buttons:
	/// reaching the required count routes to FinishState with Finish; otherwise input is reopened
	/// for another box. After a redo the list has been cleared, so this branch simply reopens
	/// input.
	/// </summary>
	private void InitState()
	{
		switch ( m_LevelState )
		{
				///进入创建阶段调入初始化函数重新设置变量值
			case LevelState.None:
				m_LevelState = LevelState.Play;
				m_NextLevelState = LevelState.Play;
				break;
			case LevelState.Play:
				// Compares committed buttons with the required count; only JudgeResult on a match
				// reaches this with a non-empty list.
				if (m_ClickTargetIst.Count == m_RightCounts[m_currentTest] )
				{
					m_NextLevelState = LevelState.Finish;
					FinishState();
				}
				else {
						m_IsSelectTargetClick = true;
						m_duringAnimation = false;
						for (int i = 0; i < m_ClickTargetIst.Count; i++)
						{
							// Each used denominator button shows its Error child, is dimmed to
							// alpha 0.3 and loses its circle collider so it cannot be chosen again
							// in this test.
							m_ClickTargetIst [i].GetComponent<CircleCollider2D>().enabled = false;
                            m_ClickTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            m_ClickTargetIst[i].transform.Find("Error").gameObject.SetActive(true);
                            iTween.ColorTo( m_ClickTargetIst[i], iTween.Hash( "a", 0.3f, "time", 0 ) );
						}
					}
				break;
		}
	}
	
	/// <summary>
	/// Acts on m_NextLevelState: Play re-enters InitState to ask for another box, while Finish
	/// fades the labels, ends the test and sets it to None. The final assignment copies the next
	/// state into m_LevelState, so after a finished test both are None and the next InitState
	/// starts again at Play.
	/// </summary>
	private void FinishState()
	{
		if ( m_NextLevelState != LevelState.None )
		{
			switch (m_NextLevelState)
			{
				case LevelState.Play:
					InitState ();
					break;
				case LevelState.Finish:
					iTween.ColorTo( m_TextGroup , iTween.Hash( "a" , 0.4f , "time" , 0.5f ) );
					InvokeFinish();
					m_NextLevelState = LevelState.None;
					break;
			}
			
			// 更新状态
			m_LevelState = m_NextLevelState;
		}
	}
	
	private void InvokeFinish()
	{
		// Places the player on the left floor part at x = -8, 0.05 above it, lifts all labels by
		// one box height after 0.5 s and calls Finish 0.5 s later.
		p_player.transform.position = new Vector3(-8, m_LeftFloor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y + 0.05f, 0);

		iTween.MoveBy(m_TextGroup, iTween.Hash("y", m_targetBorderY, "time", 1, "delay" , 0.5f , "easetype", iTween.EaseType.linear));
        Invoke("Finish", 0.5f);
	}
	
	/// <summary>
	/// On a correct test m_currentTest advances and progress is m_currentTest / m_maxTest, for
	/// example 3 / 8 = 0.375. On failure the beacon is shown at the error marker and the status bar
	/// reports failure; both paths call UpdatePlayerOnSuccess.
	/// </summary>
	private void Finish()
	{
		p_player.SetActive(true);
		if ( m_currentTestIsCorrect ) {
            m_currentTest++;
            percentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        }
        else {
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }


    private void FailedEffect()
    {
        // Moves the beacon to the error marker placed by JudgeResult.
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }
    
    /// <summary>
    /// Destroying the groups removes every box, button, slice and label under them; the pole and
    /// floor are separate objects and are destroyed on their own. The shared side-mark and slice
    /// lists are not cleared here; the builders clear them before reuse.
    /// </summary>
    private void ClearALLTarget()
    {
        if ( m_Pole != null ) Destroy( m_Pole );
        if ( m_Floor != null ) Destroy( m_Floor );
        if ( m_SelectButtonGroup != null ) Destroy( m_SelectButtonGroup );
        if ( m_SelectTargetGroup != null ) Destroy( m_SelectTargetGroup );
        if ( m_TextGroup != null ) Destroy( m_TextGroup );
        m_SelectButtonIst.Clear();
        m_ClickTargetIst.Clear();
    }

    /// <summary>
    /// Resets all selection flags and the chosen fraction before rebuilding, so the new test starts
    /// with box selection enabled and buttons disabled. m_currentTest is not changed here; Finish
    /// advances it.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        m_duringAnimation = false;
        m_IsSelectTargetClick = true;
        m_IsSelectButtonClick = false;
        m_buttonDenominator = 0;
        m_buttonNumerator = 0;

        m_IsSelectTargetClick_Touch = null;
        m_IsSelectButtonClick_Touch = null;

        BuildSectionUI();
    }


}
