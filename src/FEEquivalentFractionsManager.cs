/*
 * Runs an equivalent-fractions exercise: a reference block shows a fraction as a filled column,
 * and the player fills one or more empty blocks with the same amount by picking a denominator
 * button and then a numerator piece. Start loads prefabs, sets fonts and background, and generates
 * every test's target fraction, required block count and denominator choices before BuildSectionUI
 * builds the scene for the current test. MouseActions, or iOSMouseActions on tablets, moves
 * through the block, denominator and numerator stages, gated by m_IsSelectTargetClick,
 * m_IsSelectButtonClick and m_duringAnimation. iTween completion callbacks (ToAfter, ProduceText,
 * JudgeResult) animate each choice, InitState and FinishState decide whether more blocks are
 * needed, and NewTest rebuilds.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Uses the p_-prefixed members and the status and player hooks of SectionManager; LoadAssetBundle,
/// InitGameVariables, BuildSectionUI, MouseActions and NewTest are its overrides.
/// </summary>
public class FEEquivalentFractionsManager : SectionManager
{
    /// <summary>
    /// Layout modes for the arrange helpers. Each helper's switch handles only some of these
    /// members and does nothing for the rest; for example, the four-argument ArrangeTarget moves
    /// items only for the two OneRow modes.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal,//一行任意数量横向排列
        OneRowRandomNumVertical,//一行任意数量纵向排列
        CentreArrangeHorizontal,//横向居中排列
        CentreArrangeVertical,//纵向向居中排列
        MoreRowFixedNumHorizontal,//多行固定数量向右排列
        MoreRowFixedNumVertical,//多行固定数量向上排列
    }

	/// <summary>
	/// Per-test progress: None before a test is set up, Play while blocks still need filling,
	/// Finish once the required number of equivalent blocks is reached. InitState moves None to
	/// Play, and FinishState drives Play to Finish and then back to None.
	/// </summary>
	private enum LevelState
	{
		None, 
		Play, 
		Finish
	}

	private LevelState m_LevelState;

	/// <summary>
	/// State that FinishState switches to. InitState sets it to Play for a fresh test and to Finish
	/// when the last required block has just been answered correctly.
	/// </summary>
	private LevelState m_NextLevelState;

    private int m_maxResult = 10;
    /// <summary>
    /// Tests per level. The 7 here is replaced by ManageLevelCount (8, 5, 5 or 2) before any
    /// per-test array is sized; an out-of-range level leaves it at 7.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Index into every per-test array. Start resets it to 0, and Finish advances it only after a
    /// correct answer, so a redo after a wrong answer rebuilds the same target.
    /// </summary>
    private int m_currentLevel;
    private int m_currentTest;

    /// <summary>
    /// Set by JudgeResult. Finish reads it to choose between success and failure feedback, and
    /// RedoCurrentTest clears it.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions returns at once, so no hover, click or redo can interfere with a
    /// choice being animated and judged. InitState clears it when another block is needed, and
    /// NewTest clears it for a new build.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Stage gates. A candidate block can be picked only while m_IsSelectTargetClick is true; the
    /// pick turns it false, and ToAfter later opens m_IsSelectButtonClick, which a denominator pick
    /// closes again.
    /// </summary>
    private bool m_IsSelectTargetClick = true;
    private bool m_IsSelectButtonClick;
    /// <summary>
    /// Tablet only: the block or button pressed on "down". An "up" on the same object commits the
    /// pick and an "exit" cancels the preview; both reset the field to null.
    /// </summary>
    private GameObject m_IsSelectButtonClick_Touch;
    private GameObject m_IsSelectTargetClick_Touch;

    /// <summary>
    /// Length of m_TargetSizeIst, so the valid denominator indices run from 0 to 11.
    /// </summary>
    private int m_TargetCountMax = 12;

    /// <summary>
    /// Last object that raised a mouse event, not counting the confirm button. The input branches
    /// choose their action from the name of its parent (SelectTargetGroup, SelectButtonGroup or
    /// CurrentTarget).
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// The candidate block the player committed to in the current round. Its NumberPanel, Side
    /// ticks and CurrentTarget pieces are the ones updated and animated.
    /// </summary>
    private GameObject m_burronTarget;

    /// <summary>
    /// Denominator and numerator of the player's current choice, parsed from the names of the
    /// clicked button and piece. JudgeResult compares them with the target; NewTest resets both to
    /// 0.
    /// </summary>
    private int m_buttonDenominator;
    private int m_buttonNumerator;

    /// <summary>
    /// Denominators offered for the test being generated. ManageSelectDenominator rebuilds it for
    /// each test, and CalculateRandom_Numerator reads it to find usable numerators.
    /// </summary>
    private List<int> m_DenominatorRandomIst = new List<int>();
    /// <summary>
    /// Numerators j for which enough of the offered denominators can express j over the target
    /// denominator. The target numerator is drawn at random from this list.
    /// </summary>
    private List<int> m_NumeratorRandomIst = new List<int>();

    /// <summary>
    /// Height of one piece for each denominator: index d holds the block height divided by d, and
    /// index 0 holds 0.
    /// </summary>
    List<float> m_TargetSizeIst = new List<float>();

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
    private List<GameObject> m_SelectButtonIst = new List<GameObject>();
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

    /// <summary>
    /// Anchor children of m_FunctionDot: the reference block's position, the centre point of the
    /// denominator buttons, and the spot the failure beacon moves to.
    /// </summary>
    private GameObject m_FristTargetGoalDot;
    private GameObject m_SelectButtonGoalDot;
    private GameObject m_ErrorGoalDot;

    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;

    /// <summary>
    /// Tick marks of the block being worked on. InitSelectTarget_Side rebuilds the list, and
    /// SelectTarget refills it with the chosen block's Side children.
    /// </summary>
    private List<GameObject> m_CurrentTargetSideIst = new List<GameObject>();
    /// <summary>
    /// Pieces of the block being worked on, ordered bottom to top, so showing the first k of them
    /// shows a fill of k pieces.
    /// </summary>
    private List<GameObject> m_CurrentTargetTargetIst = new List<GameObject>();
    /// <summary>
    /// Denominator buttons already used in the current test. InitState compares its count with
    /// m_RightCounts to tell whether the test is complete.
    /// </summary>
    private List<GameObject> m_ClickTargetIst = new List<GameObject>();

    private Color32 m_TargetColor = new Color32(206, 114, 78, 255);
    private Color32 m_AddendTargetColor = new Color32(243, 227, 91, 255);
    private Color32 m_AugendTargetColor = new Color32(84, 185, 58, 255);
    /// <summary>
    /// Rim colours: black for every piece's rim and edges, gray for every block rim and tick mark.
    /// </summary>
    private Color32 m_TargetRimColor = Color.black;
    private Color32 m_SelectTargetRim = Color.gray;

    /// <summary>
    /// Width and height of a block's Rim sprite, measured once from the prefab. The height is the
    /// full-column height that the piece sizes divide.
    /// </summary>
    private float m_targetBorderX;
    private float m_targetBorderY;

    /// <summary>
    /// Share of tests completed, sent to the status bar after each correct test; for example, 3 of
    /// 8 gives 0.375.
    /// </summary>
    private float percentage;

    /// <summary>
    /// Per-test arrays indexed by m_currentTest: how many equivalent blocks must be filled, and the
    /// denominator and numerator of the target fraction.
    /// </summary>
    private int[] m_RightCounts;
    private int[] m_TargetNumber_Denominator;
    private int[] m_TargetNumber_Numerator;

    /// <summary>
    /// Per-test copy of the denominator choices. It is needed because m_DenominatorRandomIst is
    /// cleared and refilled for every test during generation, while InitSelectTarget builds buttons
    /// from this copy later.
    /// </summary>
    private List<int>[] m_Denominator_IncludeTargetIst;

    /// <summary>
    /// Random index into m_DenominatorRandomIst, kept across the retries of the
    /// distinct-denominator loop.
    /// </summary>
    private int TempTargetNumber_Denominator;

    /// <summary>
    /// The order matters. Prefabs must be loaded before fonts are set on them and before the
    /// background is built. The background supplies the block height behind the piece-size table,
    /// and every test must exist before BuildSectionUI reads test m_currentTest, which is reset to
    /// 0 first.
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

    }

    /// <summary>
    /// 加载所需素材
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Loads each prefab by name from the section's asset bundle. Every later Instantiate and
        // Find call depends on these fields being set.
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerGround");
        m_FunctionDotPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerFunctionDot");
        m_FloorPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerFloor");
        m_FractionTextPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerFractionText");
        m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerNumberPanel");
        m_PolePrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerPole");
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerSelectButton");
        m_SelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerSelectTarget");
        m_TargetPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerTarget");
        m_SelectTargetSidePrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerSelectTargetSide");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerTextMesh");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_3");
    }

	private void InitAllfont()
	{
		// Sets the default Chinese font on the prefabs themselves, so every text instantiated from
		// them later shares it. A TextMesh draws with its MeshRenderer's material, so the font's
		// material is assigned alongside each font.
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
    /// 更换背景
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
            float BG_H = 6f;

            // Reuses the scene object named Background and copies only the sprite from the given
            // prefab, putting it at sorting order 0 behind the rest.
            m_BackGround = GameObject.Find("Background");
            m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
            m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
            // An optional Top child becomes a separate sprite at sorting order 90, parented to the
            // background. Its centre is set 6 units minus half its height up, so its top edge
            // meets local y 6.
            if (BG.transform.Find("Top") != null)
            {
                m_BackGroundTop = new GameObject("BackgroundTop");
                m_BackGroundTop.AddComponent<SpriteRenderer>();

                m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
                m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
                m_BackGroundTop.transform.parent = m_BackGround.transform;
                m_BackGroundTop.transform.localPosition = new Vector3(0, BG_H - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y , 0);
            }
            else
            {
                Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
            }
    }

    private void InitBackGround()
    {
        float BG_H = 6f;
        //初始化背景
        ChangeBackGround(m_BackGroundPrefab);
        //初始化地板
        m_Ground = GameObject.Instantiate<GameObject>(m_GroundPrefab);
        m_Ground.name = "Ground";
        m_Ground.transform.position = new Vector3(0, -BG_H +
                                                     m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        m_Ground.transform.Find("Lawn").localPosition = new Vector3(0,
                                                                      m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        //初始化角色/按钮/目标 基准点
        m_FunctionDot = GameObject.Instantiate<GameObject>(m_FunctionDotPrefab);
        m_FunctionDot.name = "FunctionDot";
        m_FunctionDot.transform.position = Vector3.zero;
        //初始化所有目标块大小并保存 
        m_targetBorderX = m_SelectTargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_SelectTargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.y;
        CalculateAllTargetSize(m_targetBorderY);
    }

    /// <summary>
    /// 计算选择目标大小
    /// </summary>
    /// <param name="Size"></param>
    private void CalculateAllTargetSize(float Size)
    {
        // Stores Size divided by each index from 0 to m_TargetCountMax - 1. For example, Size 4
        // gives 0, 4, 2, 1.33, 1, 0.8 and so on, so d pieces of entry d exactly fill one block.
        // Index 0 is stored as 0 instead of being divided.
        for (int i = 0; i < m_TargetCountMax; i++)
        {
            if (i == 0)
            {
                m_TargetSizeIst.Add(0);
            }
            else
            {
                m_TargetSizeIst.Add(Size / i);
            }
        }
    }

    /// <summary>
    /// 初始化参数
    /// </summary>
    protected override void InitGameVariables()
    {
        // Must run first: it sets m_currentLevel and the m_maxTest value that sizes the arrays
        // below.
        ManageLevelCount();
        m_RightCounts = new int[m_maxTest];
        m_TargetNumber_Denominator = new int[m_maxTest];
        m_TargetNumber_Numerator = new int[m_maxTest];
        m_Denominator_IncludeTargetIst = new List<int>[m_maxTest];

        bool IsLoop = false;
        // Generates every test up front. Levels 0 to 2 share one recipe: the required block count
        // (1, 2 or 2), a fresh denominator list, a random target denominator from it, a numerator
        // chosen from CalculateRandom_Numerator's list, and a saved copy of the denominator list.
        for (int i = 0; i < m_maxTest; i++)
        {
            switch (m_currentLevel)
            {
                case 0:
                    //随机生成目标数
                    m_RightCounts[i] = 1;
                    ManageSelectDenominator(i);
                    IsLoop = true;
                    // Redraws until the denominator differs from the previous test's, so two
                    // consecutive tests never share a target denominator; test 0 accepts the first
                    // draw. The lists for these levels hold four or five distinct values, so the
                    // loop ends.
                    while(IsLoop)
                    {
                        TempTargetNumber_Denominator = Random.Range(0, m_DenominatorRandomIst.Count);
                        if (i == 0)
                        {
                            m_TargetNumber_Denominator[i] = m_DenominatorRandomIst[TempTargetNumber_Denominator];
                            IsLoop = false;
                        }
                        else
                        {
                            if (m_DenominatorRandomIst[TempTargetNumber_Denominator] != m_TargetNumber_Denominator[i - 1])
                            {
                                m_TargetNumber_Denominator[i] = m_DenominatorRandomIst[TempTargetNumber_Denominator];
                                IsLoop = false;
                            }
                        }
                    }
                    // Must follow the denominator pick. It lists the numerators j for which at
                    // least m_RightCounts[i] of the offered denominators can express j over the
                    // chosen denominator.
                    CalculateRandom_Numerator(m_RightCounts[i], m_TargetNumber_Denominator[i]);
                    //随机生成目标的分子
                    m_TargetNumber_Numerator[i] = m_NumeratorRandomIst[Random.Range(0, m_NumeratorRandomIst.Count)];

                    //设置当前难所有分母按钮的
                    m_Denominator_IncludeTargetIst[i] = new List<int>();
                    for (int j = 0; j < m_DenominatorRandomIst.Count; j++)
                    {
                        m_Denominator_IncludeTargetIst[i].Add(m_DenominatorRandomIst[j]);
                    }
                    break;
                case 1:
                    //随机生成目标数
                    m_RightCounts[i] = 2;
                    ManageSelectDenominator(i);
                    IsLoop = true;
                    while (IsLoop)
                    {
                        TempTargetNumber_Denominator = Random.Range(0, m_DenominatorRandomIst.Count);
                        if (i == 0)
                        {
                            m_TargetNumber_Denominator[i] = m_DenominatorRandomIst[TempTargetNumber_Denominator];
                            IsLoop = false;
                        }
                        else
                        {
                            if (m_DenominatorRandomIst[TempTargetNumber_Denominator] != m_TargetNumber_Denominator[i - 1])
                            {
                                m_TargetNumber_Denominator[i] = m_DenominatorRandomIst[TempTargetNumber_Denominator];
                                IsLoop = false;
                            }
                        }
                    }
                    CalculateRandom_Numerator(m_RightCounts[i], m_TargetNumber_Denominator[i]);
                    //随机生成目标的分子
                    m_TargetNumber_Numerator[i] = m_NumeratorRandomIst[Random.Range(0, m_NumeratorRandomIst.Count)];

                    //设置当前难所有分母按钮的
                    m_Denominator_IncludeTargetIst[i] = new List<int>();
                    for (int j = 0; j < m_DenominatorRandomIst.Count; j++)
                    {
                        m_Denominator_IncludeTargetIst[i].Add(m_DenominatorRandomIst[j]);
                    }
                    break;
                case 2:
                    //随机生成目标数
                    m_RightCounts[i] = 2;
                    ManageSelectDenominator(i);
                    IsLoop = true;
                    while (IsLoop)
                    {
                        TempTargetNumber_Denominator = Random.Range(0, m_DenominatorRandomIst.Count);
                        if (i == 0)
                        {
                            m_TargetNumber_Denominator[i] = m_DenominatorRandomIst[TempTargetNumber_Denominator];
                            IsLoop = false;
                        }
                        else
                        {
                            if (m_DenominatorRandomIst[TempTargetNumber_Denominator] != m_TargetNumber_Denominator[i - 1])
                            {
                                m_TargetNumber_Denominator[i] = m_DenominatorRandomIst[TempTargetNumber_Denominator];
                                IsLoop = false;
                            }
                        }
                    }
                    CalculateRandom_Numerator(m_RightCounts[i], m_TargetNumber_Denominator[i]);
                    //随机生成目标的分子
                    m_TargetNumber_Numerator[i] = m_NumeratorRandomIst[Random.Range(0, m_NumeratorRandomIst.Count)];

                    //设置当前难所有分母按钮的
                    m_Denominator_IncludeTargetIst[i] = new List<int>();
                    for (int j = 0; j < m_DenominatorRandomIst.Count; j++)
                    {
                        m_Denominator_IncludeTargetIst[i].Add(m_DenominatorRandomIst[j]);
                    }
                    break;
            	// Level 3 uses fixed targets instead of random ones. Tests before m_maxTest / 2
            	// ask for 1/1 in three blocks, and later tests ask for 1/2 in four blocks; with
            	// m_maxTest at 2, that is test 0 and test 1.
            	case 3:
                   //随机生成目标数
                   if (i < m_maxTest / 2)
                   {
                       m_RightCounts[i] = 3;
                       m_TargetNumber_Denominator[i] = 1;
                       m_TargetNumber_Numerator[i] = 1;
                   }
                   else
                   {
                       m_RightCounts[i] = 4;
                       m_TargetNumber_Denominator[i] = 2;
                       m_TargetNumber_Numerator[i] = 1;
                   }
                   
                   //此处较为特殊，程序化分母不合擅长，所以可以固定，另将每个情况都显示供玩家选择
                   ManageSelectDenominator(i);
                   
                   //设置当前难所有分母按钮的
                   m_Denominator_IncludeTargetIst[i] = new List<int>();
                   for (int j = 0; j < m_DenominatorRandomIst.Count; j++)
                   {
                       m_Denominator_IncludeTargetIst[i].Add(m_DenominatorRandomIst[j]);
                   }
                   break;
            }

        }
    }

    /// <summary>
    /// 选择难度控制
    /// </summary>
    private void ManageLevelCount()
    {
        // Reads the chosen level from GameController and sets the number of tests for it. An
        // unknown level only logs an error and leaves m_maxTest as it was.
        m_currentLevel = GameController.Instance.currentLevel;
        switch (m_currentLevel)
        {
            case 0:
                m_maxTest = 8;
                break;
            case 1:
                m_maxTest = 5;
                break;
            case 2:
                m_maxTest = 5;
                break;
            case 3:
                m_maxTest = 2;
                break;
            default:
                Debug.LogError("关卡选择超范围！！！");
                break;
        }
    }

    private void ManageSelectDenominator(int CurrentNum)
    {
        // Rebuilds the offered denominators for one test. Level 0 gives 1 to 4, level 1 gives 2,
        // 3, 4 and 6, level 2 adds 8, and level 3 gives 1 to 5 or 2 to 8 by the half split. Only
        // level 3 reads CurrentNum, the test index.
        m_DenominatorRandomIst.Clear();
        switch (m_currentLevel)
        {
            case 0:
                for (int i = 1; i < 5; i++)
                {
                    m_DenominatorRandomIst.Add(i);
                }
                break;
            case 1:
                m_DenominatorRandomIst.Add(2);
                m_DenominatorRandomIst.Add(3);
                m_DenominatorRandomIst.Add(4);
                m_DenominatorRandomIst.Add(6);
                break;
            case 2:
                m_DenominatorRandomIst.Add(2);
                m_DenominatorRandomIst.Add(3);
                m_DenominatorRandomIst.Add(4);
                m_DenominatorRandomIst.Add(6);
                m_DenominatorRandomIst.Add(8);
                break;
            case 3:
                if (CurrentNum < m_maxTest / 2)
                {
                    for (int i = 1; i < 6; i++)
                    {
                        m_DenominatorRandomIst.Add(i);
                    }
                }
                else
                {
                    for (int i = 2; i < 9; i++)
                    {
                        m_DenominatorRandomIst.Add(i);
                    }
                }
                break;
        }

    }

    private void CalculateRandom_Numerator(int CurrentNum,int CurrentDenominator)
    {
        float TempCount = 0;
        int SpareNum = 0;
        int HalfLimit = 0;
        m_NumeratorRandomIst.Clear();
        // For each numerator j from 1 to the target denominator D, counts the offered denominators
        // d for which d * j / D is a whole number, meaning j/D can be written over d. j is kept
        // when the count reaches CurrentNum, the number of blocks to fill. Example: D 2, list 1 to
        // 4, CurrentNum 1. For j 1, d 2 and d 4 give 1 and 2, so 1 is kept.
        for (int j = 1; j <= CurrentDenominator; j++)
        {
            SpareNum = 0;
            for (int i = 0; i < m_DenominatorRandomIst.Count; i++)
            {
                TempCount = m_DenominatorRandomIst[i] * 1.0f / CurrentDenominator * j;
                // Rolled again for every denominator. Random.Range on ints yields 0 to 4, so j =
                // D, a whole block, is counted only in the one-in-five rolls that hit 1. The
                // exception is D 1, where every whole result counts.
                HalfLimit = Random.Range(0, 5);
                if (CurrentDenominator == 1)
                {
                    if ((int)TempCount == TempCount)
                    {
                        SpareNum++;
                    }
                }
                else
                {
                    if (HalfLimit == 1)
                    {
                        if ((int)TempCount == TempCount)
                        {
                            SpareNum++;
                        }
                    }
                    else
                    {
                        if ((int)TempCount == TempCount && j != CurrentDenominator)
                        {
                            SpareNum++;
                        }
                    }
                }
            }
            if (SpareNum >= CurrentNum)
            {
                m_NumeratorRandomIst.Add(j);
            }
        }
    }

    /// <summary>
    /// 计算所有点
    /// </summary>
    private void InitAllDot()
    {
        // The child dots are looked up only on the first test. Later tests reuse them, because
        // ClearALLTarget never destroys FunctionDot.
        if (m_currentTest == 0)
        {
            m_FristTargetGoalDot = m_FunctionDot.transform.Find("FristTargetGoalDot").gameObject;
            m_SelectButtonGoalDot = m_FunctionDot.transform.Find("SelectButtonGoalDot").gameObject;
            m_ErrorGoalDot = m_FunctionDot.transform.Find("ErrorGoalDot").gameObject;
        }
        // GroundOrigin puts the reference block's centre half a block above the top of the
        // ground's Target sprite, so the block stands on the ground at x -5. The buttons centre on
        // (0, 3.5).
        float GroundOrigin = m_targetBorderY / 2 + m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.max.y;
        m_FristTargetGoalDot.transform.localPosition = new Vector3(-5, GroundOrigin, 0);
        m_SelectButtonGoalDot.transform.localPosition = new Vector3(0, 3.5f, 0);
    }

    /// <summary>
    /// 创建互动UI
    /// </summary>
    protected override void BuildSectionUI()
    {
        // The order matters. Anchor dots come before anything positioned from them, groups before
        // the objects parented to them, and the pole before the buttons. InitFloor needs the
        // target fraction of the current test.
        InitPlayer();
        InitAllDot();
        InitGroup();
        InitSelectButton();
        InitFristTarget();
        InitAllSelectTarget(m_RightCounts[m_currentTest]);
        InitFloor();
        
        // Buttons and pole are built and then hidden until a block is hovered, pressed or picked.
        m_SelectButtonGroup.SetActive(false);
        m_Pole.SetActive(false);
        
        // For a fresh test this enters Play. On a redo, where m_ClickTargetIst was just cleared,
        // it only reopens block selection.
        InitState();
    }

    /// <summary>
    /// 初始化角色
    /// </summary>
    private void InitPlayer()
    {
        // Reconfigures the shared player on every build and hides it. InvokeFinish later places it
        // and Finish shows it when the test ends.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
    }

    /// <summary>
    /// 初始化组
    /// </summary>
    private void InitGroup()
    {
        // Three empty roots at the origin hold the buttons, the blocks and the texts.
        // ClearALLTarget can destroy each set with one call, and child local positions equal world
        // positions.
        m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        m_SelectButtonGroup.transform.position = Vector3.zero;
        m_SelectTargetGroup = new GameObject("SelectTargetGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;
        m_TextGroup = new GameObject("TextGroup");
        m_TextGroup.transform.position = Vector3.zero;
    }

    /// <summary>
    /// 初始化第一个TargetBlock
    /// </summary>
    private void InitFristTarget()
    {
        // The reference block is placed at the first anchor's centre, half a block lower than the
        // candidates, and gets no OnMouseAction here.
        InitSelectTarget(ref m_SelectTarget, m_FristTargetGoalDot.transform.position);
        m_SelectTarget.transform.Find("Floor").gameObject.SetActive(true);
        // The Floor child marks the fill level: the bottom edge at minus half the height, plus
        // numerator pieces of height/denominator. Example: height 4 and target 3/4 give -2 + 3 * 1
        // = 1.
        m_SelectTarget.transform.Find("Floor").localPosition = new Vector3(0, -m_targetBorderY / 2 + m_TargetNumber_Numerator[m_currentTest] * m_TargetSizeIst[m_TargetNumber_Denominator[m_currentTest]]);
        // The label sits 0.75 above the block's top. With IsInt true, a target such as 1/1 shows
        // as the integer 1.
        InitText(new Vector3(m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.75f, 0), m_TargetNumber_Numerator[m_currentTest], m_TargetNumber_Denominator[m_currentTest], true);

        //设定Target组件的参数
        InitSelectTarget_Side(m_SelectTarget.transform.Find("Side").gameObject, m_TargetNumber_Denominator[m_currentTest], true, true);
        InitSelectTarget_Target(m_SelectTarget.transform.Find("CurrentTarget").gameObject, m_TargetNumber_Numerator[m_currentTest], m_TargetNumber_Denominator[m_currentTest], true, false);
    }

    /// <summary>
    /// 初始化额定SelectTarget数量的TargetBlock
    /// </summary>
    private void InitAllSelectTarget(int Num)
    {
        // Spaces Num candidate blocks 2 units apart to the right of the reference (x -3, -1, 1 and
        // so on for a reference at x -5) and half a block higher. ClickNumerator later drops a
        // chosen block by that half block to level it with the reference.
        for (int i = 0; i < Num; i++)
        {
            InitSelectTarget(ref  m_SelectTarget, new Vector3(m_FristTargetGoalDot.transform.position.x + (i + 1) * 2, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2, 0));
            // A trigger collider the size of the rim, plus OnMouseAction, lets the block raise
            // mouse events. The block starts at alpha 0.4 until SelectTarget fades it in.
            m_SelectTarget.AddComponent<OnMouseAction>();
            m_SelectTarget.AddComponent<BoxCollider2D>();
            m_SelectTarget.GetComponent<BoxCollider2D>().size = new Vector2(m_targetBorderX, m_targetBorderY);
            m_SelectTarget.GetComponent<BoxCollider2D>().isTrigger = true;
            iTween.ColorTo(m_SelectTarget, iTween.Hash("a",0.4f,"time",0));
            InitNumberPanel(m_SelectTarget);

            //设定Target组件的参数
            InitSelectTarget_Side(m_SelectTarget.transform.Find("Side").gameObject, 12, false, false);

        }
    }

    /// <summary>
    /// 初始化SelectButton
    /// </summary>
    private void InitSelectButton()
    {

        m_Pole = GameObject.Instantiate<GameObject>(m_PolePrefab);
        m_Pole.name = "Pole";
        m_Pole.transform.position = m_SelectButtonGoalDot.transform.position;

        // One button per offered denominator. Its name holds the number, which the input code
        // reads back with int.Parse, so the name must stay numeric.
        for (int i = 0; i < m_Denominator_IncludeTargetIst[m_currentTest].Count; i++)
        {
            m_SelectButton = GameObject.Instantiate<GameObject>(m_SelectButtonPrefab);
            m_SelectButton.name = m_Denominator_IncludeTargetIst[m_currentTest][i].ToString();
            m_SelectButton.transform.Find("Text/Number").GetComponent<TextMesh>().text = m_Denominator_IncludeTargetIst[m_currentTest][i].ToString();
            m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
            // All buttons start on the same spot because CentreArrangeTarget offsets each button
            // from its current x.
            m_SelectButton.transform.localPosition = m_SelectButtonGoalDot.transform.position;
            m_SelectButton.AddComponent<OnMouseAction>();
            m_SelectButtonIst.Add(m_SelectButton);
        }
        CentreArrangeTarget(m_SelectButtonIst, 1.2f, false, ArrangeType.CentreArrangeHorizontal);

    }

    /// <summary>
    /// 初始化可被选择的目标块
    /// </summary>
    /// <param name="Obj"></param>
    /// <param name="Pos"></param>
    private void InitSelectTarget(ref GameObject Obj, Vector3 Pos)
    {
        // Assigns through ref, so the caller's field ends up holding the newest block. The
        // position is local to the block group, which sits at the origin.
        Obj = GameObject.Instantiate<GameObject>(m_SelectTargetPrefab);
        Obj.name = "SelectTarget";
        Obj.transform.parent = m_SelectTargetGroup.transform;
        Obj.transform.localPosition = Pos;
        Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().color = m_SelectTargetRim;
    }

    /// <summary>
    /// 初始化侧边Target
    /// </summary>
    /// <param name="Parent"></param>
    private void InitSelectTarget_Side(GameObject Parent, int Num, bool IsShow, bool IsArrange)
    {
        // Replaces the current tick list. Every tick starts at the block's bottom edge; with
        // IsArrange, they are stacked one piece height apart for denominator Num, giving a tick at
        // each 1/Num of the height.
        m_CurrentTargetSideIst.Clear();
        for (int i = 0; i < Num; i++)
        {
            m_SelectTargetSide = GameObject.Instantiate<GameObject>(m_SelectTargetSidePrefab);
            m_SelectTargetSide.name = "SelectTargetSide";
            m_SelectTargetSide.transform.parent = Parent.transform;
            m_SelectTargetSide.transform.localPosition = new Vector3(0, -m_targetBorderY / 2, 0);
            m_SelectTargetSide.GetComponent<SpriteRenderer>().color = m_SelectTargetRim;
            m_SelectTargetSide.SetActive(IsShow);
            m_CurrentTargetSideIst.Add(m_SelectTargetSide);
        }
        if (IsArrange)
        {
            ArrangeTarget(m_CurrentTargetSideIst, 0, m_TargetSizeIst[Num], ArrangeType.OneRowRandomNumVertical);
        }
        // The first tick lies on the bottom edge, so its sprite is turned off and only the Num - 1
        // inner divisions are drawn. Num must therefore be at least 1.
        m_CurrentTargetSideIst[0].GetComponent<SpriteRenderer>().enabled = false;
    }

    /// <summary>
    /// 初始化显示在SelectTarget 上的Target
    /// </summary>
    /// <param name="Parent"></param>
    /// <param name="Num"></param>
    private void InitSelectTarget_Target(GameObject Parent, int Num, int Denominator, bool IsShow, bool IsCollider)
    {
        // Creates Num pieces sized for the denominator and names them 1 to Num from the bottom up.
        // Hovering or clicking piece k reads k back from its name as the numerator.
        m_CurrentTargetTargetIst.Clear();
        for (int i = 0; i < Num; i++)
        {
            InitTraget(ref m_Target,Denominator,m_TargetColor,IsCollider);
            m_Target.name = (i + 1).ToString();
            m_Target.transform.parent = Parent.transform;
            m_Target.transform.localPosition = new Vector3(0, -m_targetBorderY / 2, 0);
            TargetIsShow(m_Target, IsShow);
            m_CurrentTargetTargetIst.Add(m_Target);
        }

        // Stacks each piece one piece height above the previous, starting from the bottom edge.
        // For example, denominator 3 and height 4 put the bases at -2, -0.67 and 0.67.
        ArrangeTarget(m_CurrentTargetTargetIst, 0, m_TargetSizeIst[Denominator], ArrangeType.OneRowRandomNumVertical);
    }

    /// <summary>
    /// 初始化单个目标块
    /// </summary>
    /// <param name="Denominator"></param>
    private void InitTraget(ref GameObject Obj,int Denominator,Color32 Targetcolor,bool IsCollider)
    {
        // Scales the Target and Rim sprites vertically to the piece height and places the Top edge
        // at that height and the Bottom edge at 0, so the piece grows upward from its origin.
        Obj = GameObject.Instantiate<GameObject>(m_TargetPrefab);
        Obj.name = "TargetChild";
        Obj.transform.Find("Target").localScale = new Vector3(1, m_TargetSizeIst[Denominator], 1);
        Obj.transform.Find("Rim").localScale = new Vector3(1, m_TargetSizeIst[Denominator], 1);
        Obj.transform.Find("Side/Top").transform.localPosition = new Vector3(0, m_TargetSizeIst[Denominator], 0);
        Obj.transform.Find("Side/Buttom").transform.localPosition = new Vector3(0, 0, 0);
        Obj.transform.Find("Target").GetComponent<SpriteRenderer>().color = Targetcolor;
        Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().color = m_TargetRimColor;
        Obj.transform.Find("Side/Top").GetComponent<SpriteRenderer>().color = m_TargetRimColor;
        Obj.transform.Find("Side/Buttom").GetComponent<SpriteRenderer>().color = m_TargetRimColor;
        // The trigger collider is 1.6 wide and one piece tall, offset up by half its height so it
        // covers the piece above its origin. Only pieces created for the player's choice get it.
        if (IsCollider)
        {
            Obj.AddComponent<BoxCollider2D>();
            Obj.GetComponent<BoxCollider2D>().size = new Vector2(1.6f, m_TargetSizeIst[Denominator]);
            Obj.GetComponent<BoxCollider2D>().offset = new Vector2(0, m_TargetSizeIst[Denominator] / 2);
            Obj.GetComponent<BoxCollider2D>().isTrigger = true;
            Obj.AddComponent<OnMouseAction>();
        }
    }

    /// <summary>
    /// 分身是否隐藏
    /// </summary>
    /// <param name="IsShow"></param>
    private void TargetIsShow(GameObject Obj,bool IsShow)
    {
        // Toggles the visible children, not the piece itself. The piece object and its collider
        // stay active, so hidden pieces still receive hover and click events.
        Obj.transform.Find("Target").gameObject.SetActive(IsShow);
        Obj.transform.Find("Rim").gameObject.SetActive(IsShow);
        Obj.transform.Find("Side/Top").gameObject.SetActive(IsShow);
        Obj.transform.Find("Side/Buttom").gameObject.SetActive(IsShow);
    }

    /// <summary>
    /// 初始化地板
    /// </summary>
    private void InitFloor()
    {
        // Places the floor at the ground's top plus the target's filled height, level with the
        // reference block's Floor marker.
        m_Floor = GameObject.Instantiate<GameObject>(m_FloorPrefab);
        m_Floor.name = "Floor";
        float FloorOrigin = m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.max.y + m_TargetNumber_Numerator[m_currentTest] * m_TargetSizeIst[m_TargetNumber_Denominator[m_currentTest]];
        m_Floor.transform.position = new Vector3(0, FloorOrigin, 0);
        m_LeftFloor = m_Floor.transform.Find("Left").gameObject;
        m_RighFloor = m_Floor.transform.Find("Right").gameObject;

        // The left part at x -8 is where InvokeFinish puts the player. The right part at x 8
        // narrows by 2 for each required block (12 - 2 * count), for example 10 for one block and
        // 4 for level 3's 1/2 test.
        m_LeftFloor.transform.localScale = new Vector3(2, 1, 1);
        m_RighFloor.transform.localScale = new Vector3(12 - m_RightCounts[m_currentTest] * 2, 1, 1);
        m_LeftFloor.transform.localPosition = new Vector3(-8, 0, 0);
        m_RighFloor.transform.localPosition = new Vector3(8, 0, 0);

    }

    /// <summary>
    /// 初始化可选目标上的数字块
    /// </summary>
    private void InitNumberPanel(GameObject Parent)
    {
        // Adds a hidden fraction panel just above a candidate block. Hovering or picking shows it,
        // and the two Refresh methods fill its text.
        m_NumberPanel = GameObject.Instantiate<GameObject>(m_NumberPanelPrefab);
        m_NumberPanel.name = "NumberPanel";
        m_NumberPanel.transform.parent = Parent.transform;
        m_NumberPanel.transform.localPosition = new Vector3(0, m_targetBorderY / 2 + 0.1f, 0);
        m_NumberPanel.transform.Find("Integer").gameObject.SetActive(false);
        m_NumberPanel.transform.Find("Fraction").gameObject.SetActive(false);
        m_NumberPanel.SetActive(false);
    }
    
    /// <summary>
    /// 初始化环境分数字体
    /// </summary>
    private void InitText(Vector3 Pos,int Numerator,int Denominator,bool IsInt)
    {
        // IsInt lets the reference show n/n as 1. Player-built fractions pass false and always
        // show numerator over denominator, so a choice of 2/2 stays 2/2.
        m_FractionText = GameObject.Instantiate<GameObject>(m_FractionTextPrefab);
        m_FractionText.name = "FractionText";
        m_FractionText.transform.parent = m_TextGroup.transform;
        m_FractionText.transform.localPosition = Pos;
        if (IsInt)
        {
            if (Numerator == Denominator)
            {
                m_FractionText.transform.Find("Integer").gameObject.SetActive(true);
                m_FractionText.transform.Find("Integer").GetComponent<TextMesh>().text = "1";
                m_FractionText.transform.Find("Fraction").gameObject.SetActive(false);
            }
            else
            {
                m_FractionText.transform.Find("Integer").gameObject.SetActive(false);
                m_FractionText.transform.Find("Fraction").gameObject.SetActive(true);
                m_FractionText.transform.Find("Fraction/Numerator").GetComponent<TextMesh>().text = Numerator.ToString();
                m_FractionText.transform.Find("Fraction/Denominator").GetComponent<TextMesh>().text = Denominator.ToString();
            }
        }
        else
        {
            m_FractionText.transform.Find("Integer").gameObject.SetActive(false);
            m_FractionText.transform.Find("Fraction").gameObject.SetActive(true);
            m_FractionText.transform.Find("Fraction/Numerator").GetComponent<TextMesh>().text = Numerator.ToString();
            m_FractionText.transform.Find("Fraction/Denominator").GetComponent<TextMesh>().text = Denominator.ToString();
        }

    }

    /// <summary>
    /// 初始化符号
    /// </summary>
    private void InitSignText(ref GameObject TextTarget, Vector3 TextPos,string TextNum)
    {
        // Stores the created text in the caller's ref field, so m_SignTextMesh refers to the most
        // recent sign for ProduceSign to colour.
        TextTarget = GameObject.Instantiate<GameObject>(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
    }

    /// <summary>
    /// 选择结束，小标节点发生变化，展现其相应节点
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="CurrentNum"></param>
    private void ArrangeSelectSmallMark(List<GameObject>Ist,int CurrentNum)
    {
        // For d above 0, stacks the first d ticks 1/d of the block height apart. For 0, collapses
        // every tick onto the first, which undoes an earlier preview. Example: d 4 and height 4
        // put ticks at the bottom and at +1, +2 and +3.
        if(CurrentNum > 0)
        {
            ArrangeFixedNumberTarget(Ist, 0, m_TargetSizeIst[CurrentNum], ArrangeType.OneRowRandomNumVertical, CurrentNum);
        }
        else
        {
            ArrangeFixedNumberTarget(Ist, 0, 0, ArrangeType.OneRowRandomNumVertical, Ist.Count);
        }
    }

    private void ArrangeFixedNumberTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int FixedNum)
    {
        // Chains only the first FixedNum items from item 0's current position, leaving the rest in
        // place. FixedNum must not exceed the list length, and an empty list is left alone.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal://一行任意数量横向排列
                    for (int i = 1; i < FixedNum; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical://一行任意数量纵向排列
                    for (int i = 1; i < FixedNum; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 将当前物体进行分段分组
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="ObjdistanceX"></param>
    /// <param name="SeveralGroup"></param>
    /// <param name="GroupObjdistanceX"></param>
    private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Lays items in a row and adds GroupObjdistanceX before each index above 1 that is a
        // multiple of SeveralGroup. Example: spacing 1, groups of 3 and gap 0.5 give x 0, 1, 2,
        // 3.5, 4.5, 5.5, 7. SeveralGroup must be nonzero.
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                if (i == i / SeveralGroup * SeveralGroup && i > 1)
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

    /// <summary>
    /// 排列物体
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="ObjdistanceX"></param>
    /// <param name="ObjdistanceY"></param>
    /// <param name="arrangeType"></param>
    /// <param name="Sum"></param>
    /// <param name="Num"></param>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // Builds groups of Num items, as columns for vertical or rows for horizontal. Each pass
        // moves the next group's head one step from the previous head, then chains every later
        // item. Later passes overwrite the items past their head, so the final layout has groups
        // of Num. Num must be nonzero.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical://多行固定数量向上排列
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
                case ArrangeType.MoreRowFixedNumHorizontal://多行固定数量向右排列
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                    {
                        if (i * Num != 0)
                        {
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
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// 排列物体(有效物体)
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="ObjdistanceX"></param>
    /// <param name="ObjdistanceY"></param>
    /// <param name="arrangeType"></param>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Chains the items in one row or column from item 0's current position; item 0 itself
        // never moves.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal://一行任意数量横向排列
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical://一行任意数量纵向排列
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
    /// 中心对称排列
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="Objdistance"></param>
    /// <param name="IsTween"></param>
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        // Spreads the items symmetrically around their shared starting x or y. With an even count,
        // the two middle items move half a step apart and each further item one more step; 4 items
        // at step 1.2 end at -1.8, -0.6, +0.6 and +1.8. With an odd count, the middle item stays
        // and the others move by whole steps.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal://横向居中排列
                    // A single item stays where it is.
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    if (Ist.Count % 2 == 0)
                    {
                        float distance = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                // With IsTween, each move eases over one second. InitSelectButton
                                // passes false, so the buttons jump straight into place.
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - distance, "time", 1, "easeType", iTween.EaseType.easeOutCubic));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - distance, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                distance += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - distance, "easeType", iTween.EaseType.easeOutCubic,"time",1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - distance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                distance += Objdistance;
                            }
                        }
                        float n_Distance = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + n_Distance, "easeType", iTween.EaseType.easeOutCubic, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + n_Distance, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                n_Distance += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + n_Distance, "easeType", iTween.EaseType.easeOutCubic, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + n_Distance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                n_Distance += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float distance = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x - distance, "easeType", iTween.EaseType.easeOutCubic, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - distance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            distance += Objdistance;
                        }
                        float n_Distance = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x + n_Distance, "easeType", iTween.EaseType.easeOutCubic, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + n_Distance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            n_Distance += Objdistance;
                        }
                    }
                    break;
                // The same scheme as above, applied along y instead of x.
                case ArrangeType.CentreArrangeVertical://纵向居中排列
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    if (Ist.Count % 2 == 0)
                    {
                        float distance = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - distance, "time", 1, "easeType", iTween.EaseType.easeOutCubic));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - distance, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                distance += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - distance, "easeType", iTween.EaseType.easeOutCubic, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - distance, Ist[i].transform.position.z);
                                }
                                distance += Objdistance;
                            }
                        }
                        float n_Distance = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + n_Distance, "easeType", iTween.EaseType.easeOutCubic, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + n_Distance, Ist[Ist.Count / 2].transform.position.z);
                                }
                                n_Distance += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + n_Distance, "easeType", iTween.EaseType.easeOutCubic, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + n_Distance, Ist[i].transform.position.z);
                                }
                                n_Distance += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float distance = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y - distance, "easeType", iTween.EaseType.easeOutCubic, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - distance, Ist[i].transform.position.z);
                            }
                            distance += Objdistance;
                        }
                        float n_Distance = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y + n_Distance, "easeType", iTween.EaseType.easeOutCubic, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + n_Distance, Ist[i].transform.position.z);
                            }
                            n_Distance += Objdistance;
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
    /// 若做错，则重做本场景
    /// </summary>
    void RedoCurrentTest()
    {
        // Ignored during an animation. Otherwise hides the confirm button and rebuilds the same
        // test, because m_currentTest advances only on success.
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    /// <summary>
    /// Touch flow: pressing a block or button previews it, releasing on the same object commits it,
    /// and an exit cancels. Pieces preview on enter and commit only through the separate confirm
    /// button.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                //显示当前分子按钮数量块
                if (m_buttonName.transform.parent.name == "CurrentTarget")
                {
                    // First hides every piece, so sliding down to a lower piece shows fewer. Then
                    // it shows pieces 1 to k, records k and enables the confirm button.
                    for (int i = 0; i < m_CurrentTargetTargetIst.Count; i++)
                    {
                        TargetIsShow(m_CurrentTargetTargetIst[i], false);
                    }
                    RefreshNumberPanel_Numerator(m_burronTarget, 0);
                    m_buttonNumerator = int.Parse(m_buttonName.name);
                    for (int i = 0; i < m_buttonNumerator; i++)
                    {
                        TargetIsShow(m_CurrentTargetTargetIst[i], true);
                    }
                    RefreshNumberPanel_Numerator(m_burronTarget, m_buttonNumerator);
                    ChangeiOSConfirmButton(true);
                }
                break;
            case "exit":
                //隐藏currentSecne显示组及button显示组
                if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                {
                    if (m_IsSelectTargetClick)
                    {
                        if (m_IsSelectTargetClick_Touch == m_buttonName)
                        {
                            m_IsSelectTargetClick_Touch = null;
                            m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(false);
                            m_SelectButtonGroup.SetActive(false);
                            m_Pole.SetActive(false);
                        }
                    }
                }
                else if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                {
                    if (m_IsSelectButtonClick)
                    {
                        if (m_IsSelectButtonClick_Touch == m_buttonName)
                        {
                            // Cancels a pressed but unreleased denominator: clears every Enter
                            // highlight, blanks the panel and collapses and hides the ticks.
                            m_IsSelectButtonClick_Touch = null;
                            for (int i = 0; i < m_SelectButtonIst.Count; i++)
                            {
                                m_SelectButtonIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            }
                            RefreshNumberPanel_Denominator(m_burronTarget, 0);
                            for (int i = 0; i < m_CurrentTargetSideIst.Count; i++)
                            {
                                m_CurrentTargetSideIst[i].SetActive(false);
                            }
                            ArrangeSelectSmallMark(m_CurrentTargetSideIst, 0);

                        }
                    }
                }
                break;
            case "down":
                if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                {
                    if (m_IsSelectTargetClick)
                    {
                        // Remembers the pressed block so that only an "up" on this same block
                        // commits it.
                        m_IsSelectTargetClick_Touch = m_buttonName;
                        m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(true);
                        m_SelectButtonGroup.SetActive(true);
                        m_Pole.SetActive(true);
                    }
                }
                else if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                {
                    if (m_IsSelectButtonClick)
                    {
                        m_IsSelectButtonClick_Touch = m_buttonName;
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        RefreshNumberPanel_Denominator(m_burronTarget, int.Parse(m_buttonName.name));
                        for (int i = 0; i < int.Parse(m_buttonName.name); i++)
                        {
                            m_CurrentTargetSideIst[i].SetActive(true);
                        }
                        ArrangeSelectSmallMark(m_CurrentTargetSideIst, int.Parse(m_buttonName.name));
                    }
                }
                // Confirm commits the last previewed numerator. m_buttonName still points at that
                // piece because MouseActions does not store the confirm button. Both click gates
                // are already closed by then, so the branches above do nothing.
                if (sender == p_iOSConfirmButton)
                {
                    for (int i = 0; i < m_buttonNumerator; i++)
                    {
                        TargetIsShow(m_CurrentTargetTargetIst[i], true);
                    }
                    m_duringAnimation = true;
                    ClickNumerator();
                    ChangeiOSConfirmButton(false);
                }
                break;
            case "up":
                if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                {
                    if (m_IsSelectTargetClick)
                    {
                        if (m_IsSelectTargetClick_Touch == m_buttonName)
                        {
                            m_IsSelectTargetClick_Touch = null;
                            m_burronTarget = m_buttonName;
                            m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(true);
                            m_SelectButtonGroup.SetActive(true);
                            m_Pole.SetActive(true);
                            m_IsSelectTargetClick = false;
                            SelectTarget(m_burronTarget);
                        }
                    }
                }
                else if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                {
                    if (m_IsSelectButtonClick)
                    {
                        if (m_IsSelectButtonClick_Touch == m_buttonName)
                        {
                            m_IsSelectButtonClick_Touch = null;
                            m_buttonDenominator = int.Parse(m_buttonName.name);
                            RefreshNumberPanel_Denominator(m_burronTarget, m_buttonDenominator);
                            ArrangeSelectSmallMark(m_CurrentTargetSideIst, m_buttonDenominator);
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                            // Recording the button lets InitState grey it out later, so the same
                            // denominator cannot be used twice in one test.
                            m_ClickTargetIst.Add(m_buttonName);
                            m_IsSelectButtonClick = false;
                            SelectButtonInitTarget();
                            Invoke("HideUnnecessaryTarget", 0);
                        }
                    }
                }
                break;
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input, including redo, is ignored while a choice is animating.
        if(m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;

        if (sender == this.p_redo)
        {
            if (eventString == "down")
            {
                RedoCurrentTest();
            }
        }

        // Events from status bar children stop here, after the base class and redo handling.
        if (sender.transform.parent == p_statusBar.transform)
            return;

        // The confirm button is not stored, so m_buttonName keeps the piece it confirms.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender,eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    //显示条形横侧数字块
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                        if (m_IsSelectTargetClick)
                        {
                            m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(true);
                            m_SelectButtonGroup.SetActive(true);   
                            m_Pole.SetActive(true);
                        }
                    }
                    else if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        // Hovering a button previews its denominator in the panel and spreads that
                        // many ticks up the block.
                        if (m_IsSelectButtonClick)
                        {
                            
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                            //显示可选择横侧标记点
                            RefreshNumberPanel_Denominator(m_burronTarget, int.Parse(m_buttonName.name));
                            for (int i = 0; i < int.Parse(m_buttonName.name); i++)
                            {
                                m_CurrentTargetSideIst[i].SetActive(true);
                            }
                            ArrangeSelectSmallMark(m_CurrentTargetSideIst, int.Parse(m_buttonName.name));

                        }
                    }
                    else
                    {
                        //显示当前分子按钮数量块
                        if (m_buttonName.transform.parent.name == "CurrentTarget")
                        {
                            for (int i = 0; i < int.Parse(m_buttonName.name); i++)
                            {
                                TargetIsShow(m_CurrentTargetTargetIst[i], true);
                            }
                            RefreshNumberPanel_Numerator(m_burronTarget, int.Parse(m_buttonName.name));
                        }
                    }
                    break;
                case "exit":
                    //隐藏currentSecne显示组及button显示组
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                        if (m_IsSelectTargetClick)
                        {
                            m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(false);
                            m_SelectButtonGroup.SetActive(false);
                            m_Pole.SetActive(false);
                        }
                    }
                    else if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        if (m_IsSelectButtonClick)
                        {
                            for (int i = 0; i < m_SelectButtonIst.Count; i++)
                            {
                                m_SelectButtonIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            }
                            RefreshNumberPanel_Denominator(m_burronTarget, 0);
                            for (int i = 0; i < m_CurrentTargetSideIst.Count; i++)
                            {
                                m_CurrentTargetSideIst[i].SetActive(false);
                            }
                            ArrangeSelectSmallMark(m_CurrentTargetSideIst, 0);

                        }
                    }
                    else
                    {
                        // Exit hides every piece again. After a click, m_duringAnimation blocks
                        // this branch, so the chosen pieces stay visible.
                        if (m_buttonName.transform.parent.name == "CurrentTarget")
                        {
                            for (int i = 0; i < m_CurrentTargetTargetIst.Count; i++)
                            {
                                TargetIsShow(m_CurrentTargetTargetIst[i], false);
                            }
                            RefreshNumberPanel_Numerator(m_burronTarget, 0);
                        }
                    }
                    break;
                case "down":
                    //在父节点为SelectTargetGroup的物体上，且为可做点击操作状态
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                        if (m_IsSelectTargetClick)
                        {
                            //sender为当前鼠标点击物体
                            m_burronTarget = m_buttonName;
                            m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(true);
                            m_SelectButtonGroup.SetActive(true);
                            m_Pole.SetActive(true);
                            m_IsSelectTargetClick = false;
                            SelectTarget(m_burronTarget);
                        }
                    }
                    else if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        if (m_IsSelectButtonClick)
                        {
                            //记录当前分母按钮游戏对象,显示样式
                            m_buttonDenominator = int.Parse(m_buttonName.name);
                            RefreshNumberPanel_Denominator(m_burronTarget, m_buttonDenominator);
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                            m_ClickTargetIst.Add(m_buttonName);
                            m_IsSelectButtonClick = false;
                            //根据所传递的分母参数，添加相应形状参照图快
                            SelectButtonInitTarget();
                            Invoke("HideUnnecessaryTarget", 0);
                        }
                    }
                    else
                    {
                        //点击分子按钮
                        if (m_buttonName.transform.parent.name == "CurrentTarget")
                        {
                            // Picking piece k commits k as the numerator and starts the
                            // drop-and-fill animation that ends in JudgeResult.
                            m_buttonNumerator = int.Parse(m_buttonName.name);
                            for (int i = 0; i < m_buttonNumerator; i++)
                            {
                                TargetIsShow(m_CurrentTargetTargetIst[i], true);
                            }
                            m_duringAnimation = true;
                            ClickNumerator();
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 刷新显示框
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="Denominator"></param>
    private void RefreshNumberPanel_Denominator(GameObject obj, int Denominator)
    {
        // Caches this block's numerator and denominator texts in fields that
        // RefreshNumberPanel_Numerator writes through, so this must run for a block before any
        // numerator update. A positive denominator shows the fraction with a blank numerator; 0
        // hides it and clears both texts.
        GameObject m_NumberPanelText_Fraction = obj.transform.Find("NumberPanel/Fraction").gameObject;
            m_NumberPanelText_Denominator = m_NumberPanelText_Fraction.transform.Find("Denominator").gameObject;
        m_NumberPanelText_Numerator = m_NumberPanelText_Fraction.transform.Find("Numerator").gameObject;
        if (Denominator > 0)
        {
            m_NumberPanelText_Fraction.SetActive(true);
            m_NumberPanelText_Denominator.GetComponent<TextMesh>().text = Denominator.ToString();
            m_NumberPanelText_Numerator.GetComponent<TextMesh>().text = null;
        }
        else
        {
            m_NumberPanelText_Fraction.SetActive(false);
            m_NumberPanelText_Numerator.GetComponent<TextMesh>().text = null;
            m_NumberPanelText_Denominator.GetComponent<TextMesh>().text = null;

        }
    }

    /// <summary>
    /// 刷新显示框
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="Numerator"></param>
    private void RefreshNumberPanel_Numerator(GameObject obj, int Numerator)
    {
        // Writes to the numerator text cached by the last denominator refresh, not to obj. A value
        // of 0 or less blanks it.
        if (Numerator > 0)
        {
            m_NumberPanelText_Numerator.GetComponent<TextMesh>().text =  Numerator.ToString() ;
        }
        else
        {
            m_NumberPanelText_Numerator.GetComponent<TextMesh>().text = null;
        }
    }

    /// <summary>
    /// 做出点击动画
    /// </summary>
    /// <param name="obj"></param>
    private void SelectTarget(GameObject obj)
    {
        // Fades the block to full opacity in 0.5 s, then ToAfter opens button clicks, so no
        // denominator can be chosen mid-fade. The block's collider is turned off so it raises no
        // more events, and its Side ticks become the current tick list.
        iTween.ColorTo(obj, iTween.Hash("a", 1, "time", 0.5f, "oncomplete", "ToAfter", "oncompletetarget", this.gameObject));
        obj.GetComponent<BoxCollider2D>().enabled = false;
        m_CurrentTargetSideIst.Clear();
        for (int i = 0; i < obj.transform.Find("Side").childCount; i++)
        {
            m_CurrentTargetSideIst.Add(obj.transform.Find("Side").GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 完成当前动画后，开启下一个功能事件
    /// </summary>
    private void ToAfter()
    {
        m_IsSelectButtonClick = true;
    }

    /// <summary>
    /// 选择按钮初始化目标器具
    /// </summary>
    private void SelectButtonInitTarget()
    {
        // Creates d hidden pieces of height 1/d with colliders inside the chosen block, d being
        // the picked denominator, so numerators 1 to d can be hovered.
        InitSelectTarget_Target(m_burronTarget.transform.Find("CurrentTarget").gameObject, m_buttonDenominator, m_buttonDenominator, false, true);
    }

    /// <summary>
    /// 隐藏多余按钮节点及杆状物
    /// </summary>
    private void HideUnnecessaryTarget()
    {
        // Fades the buttons and pole to transparent over 0.5 s. HideTween then deactivates each
        // one and restores alpha 1, so it looks normal when shown again.
        iTween.ColorTo(m_SelectButtonGroup, iTween.Hash("a", 0f, "time", 0.5f, "oncomplete", "HideTween", "oncompleteparams", m_SelectButtonGroup, "oncompletetarget", this.gameObject));
        iTween.ColorTo(m_Pole, iTween.Hash("a", 0f, "time", 0.5f, "oncomplete", "HideTween", "oncompleteparams", m_Pole, "oncompletetarget", this.gameObject));

    }

    /// <summary>
    /// 隐藏动画
    /// </summary>
    /// <param name="I"></param>
    private void HideTween(GameObject I)
    {
        I.SetActive(false);
        iTween.ColorTo(I, iTween.Hash("a", 1, "time", 0.5f));
    }

    /// <summary>
    /// 对Target进行隐藏转换
    /// </summary>
    /// <param name="I"></param>
    private void Hide(GameObject I)
    {
        I.SetActive(false);
    }

    /// <summary>
    /// 点击分子按钮，运行动画，再响应下一个事件
    /// </summary>
    private void ClickNumerator()
    {
        // Piece colliders are turned off so the choice cannot change. After 0.5 s the block drops
        // half a block over 1 s, which levels it with the reference, and ProduceText runs when the
        // drop completes.
        for (int i = 0; i < m_CurrentTargetTargetIst.Count; i++)
        {
            m_CurrentTargetTargetIst[i].GetComponent<BoxCollider2D>().enabled = false;
        }
        iTween.MoveBy(m_burronTarget, iTween.Hash("y", -m_targetBorderY / 2, "time", 1, "delay", 0.5f, "oncomplete", "ProduceText", "oncompletetarget", this.gameObject));
    }

    void ProduceText()
    {
        // Puts the chosen fraction's label 0.65 above the panel position and hides the panel. The
        // block's Floor then rises from the bottom edge by numerator times piece height at speed
        // 3, and JudgeResult runs when it stops; 2/4 at height 4 rises 2 units.
        Vector3 MyTextPos = new Vector3(m_burronTarget.transform.Find("NumberPanel").position.x, m_burronTarget.transform.Find("NumberPanel").position.y + 0.65f, 0);
        InitText(MyTextPos, m_buttonNumerator, m_buttonDenominator, false);
        m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(false);
        m_burronTarget.transform.Find("Floor").gameObject.SetActive(true);
        m_burronTarget.transform.Find("Floor").localPosition = new Vector3(0, -m_targetBorderY / 2, 0);
        iTween.MoveBy(m_burronTarget.transform.Find("Floor").gameObject, iTween.Hash("y", m_buttonNumerator * m_TargetSizeIst[m_buttonDenominator], "speed", 3, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "JudgeResult", "oncompletetarget", this.gameObject));
    }

    void JudgeResult()
    {
        // Compares by cross multiplication, without division. Target 1/2 and choice 2/4 give 2 * 2
        // == 4 * 1, so they are equal; 3/4 gives 2 * 3 against 4 * 1, so it is not.
        if (m_TargetNumber_Denominator[m_currentTest] * m_buttonNumerator == m_buttonDenominator * m_TargetNumber_Numerator[m_currentTest])
        {
            m_currentTestIsCorrect = true;
            // The sign goes 1 unit left of the chosen block, midway to the block on its left, at
            // the reference label's height.
            Vector3 SignPos = new Vector3(m_burronTarget.transform.position.x - 1, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.75f, 0);
            ProduceSign(SignPos, new Color32(51, 51, 51, 255), true);
            FinishState();
        }
        else
        {
            m_currentTestIsCorrect = false;
            // The beacon spot is x = -5 + (clicks - 0.5) * 2 + 0.5 at y 0, so -3.5 after the first
            // click. A wrong answer bypasses FinishState and ends the test at once.
            m_ErrorGoalDot.transform.position = new Vector3(m_FristTargetGoalDot.transform.position.x + (m_ClickTargetIst.Count - 0.5f) * 2 + 0.5f, 0, 0);
            Vector3 SignPos = new Vector3(m_burronTarget.transform.position.x - 1, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.75f, 0);
            ProduceSign(SignPos, new Color32(255, 90, 90, 255), false);
            InvokeFinish();
        }
    }

    private void ProduceSign(Vector3 Pos,Color32 color,bool IsEqual)
    {
        if (IsEqual)
        {
            InitSignText(ref m_SignTextMesh, Pos, "=");
        }
        else
        {
            InitSignText(ref m_SignTextMesh, Pos, "≠");
        }
        m_SignTextMesh.GetComponent<TextMesh>().color = color;
    }

	/// <summary>
	/// In None, for a fresh test, it only enters Play. In Play, after a correct block, it either
	/// finishes once the used buttons match the required count, or reopens block selection and
	/// greys out each used button: circle collider off, Error marker on, alpha 0.3.
	/// </summary>
	private void InitState()
	{
		switch (m_LevelState)
		{
		case LevelState.None:
			m_LevelState = LevelState.Play;
			m_NextLevelState = LevelState.Play;
			break;
		case LevelState.Play:
			if (m_ClickTargetIst.Count == m_RightCounts[m_currentTest])
			{
				m_NextLevelState = LevelState.Finish;
				FinishState();
			}
			else
			{
                m_IsSelectTargetClick = true;
                m_duringAnimation = false;
				for (int i = 0; i < m_ClickTargetIst.Count; i++)
				{
					m_ClickTargetIst[i].GetComponent<CircleCollider2D>().enabled = false;
					m_ClickTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
					m_ClickTargetIst[i].transform.Find("Error").gameObject.SetActive(true);
					iTween.ColorTo(m_ClickTargetIst[i], iTween.Hash("a", 0.3f, "time", 0));
				}

			}
			break;
		}
	}

	/// <summary>
	/// With Play as the next state, it re-enters InitState, which can call back here with Finish.
	/// The Finish branch fades the texts, runs InvokeFinish and resets the next state to None, and
	/// the last line then copies that state into m_LevelState, so the next build starts from None.
	/// </summary>
	private void FinishState()
	{
		if (m_NextLevelState != LevelState.None)
		{
			switch (m_NextLevelState)
			{
			case LevelState.Play:
				InitState();
				break;
			case LevelState.Finish:
				iTween.ColorTo(m_TextGroup,iTween.Hash("a",0.4f,"time",0.5f));
				InvokeFinish();
				m_NextLevelState = LevelState.None;
				break;
			}
			m_LevelState = m_NextLevelState;
		}
	}

	private void InvokeFinish()
	{
		// Puts the player at x -8, half its height plus 0.05 above the left floor's position. It
		// then lifts all texts by one block height and calls Finish after 0.5 s.
		p_player.transform.position = new Vector3(-8, m_LeftFloor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y + 0.05f, 0);
		iTween.MoveBy(m_TextGroup, iTween.Hash("y", m_targetBorderY, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
		Invoke("Finish", 0.5f);
	}

	private void Finish()
    {
        // Shows the player. A correct test advances m_currentTest and reports progress, for
        // example 0.4 after 2 of 5 tests. A failure moves the beacon to the error spot and reports
        // failure without advancing.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            percentage = m_currentTest * 1.0f / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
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
    /// 答错时，进行视觉反馈
    /// </summary>
    private void FailedEffect()
    {
        // Uses the position JudgeResult computed for m_ErrorGoalDot from the number of buttons
        // clicked.
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }

    /// <summary>
    /// 清理所有生成物体，准备下一次重新生成
    /// </summary>
    private void ClearALLTarget()
    {
        // Destroys the per-test roots, and every block, piece, tick, button and text under them
        // goes too. Ground, FunctionDot, background and player persist across tests. The button
        // lists are cleared, and the tick and piece lists are rebuilt during the next build.
        if (m_Pole != null)
        {
            Destroy(m_Pole);
        }
        if (m_Floor != null)
        {
            Destroy(m_Floor);
        }
        if (m_SelectButtonGroup != null)
        {
            Destroy(m_SelectButtonGroup);
        }
        if (m_SelectTargetGroup != null)
        {
            Destroy(m_SelectTargetGroup);
        }
        if (m_TextGroup != null)
        {
            Destroy(m_TextGroup);
        }
        m_SelectButtonIst.Clear();
        m_ClickTargetIst.Clear();
    }

    protected override void NewTest()
    {
        // Resets every stage gate, touch record and the current choice before rebuilding, so the
        // new test starts at block selection with nothing left from the last one.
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
