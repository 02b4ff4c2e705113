/*
 * Runs a minigame in which the player clicks numbered buttons and drops each number onto a target
 * panel that asks for multiples or factors. Start loads the bundle prefabs. InitGameVariables then
 * generates every test up front into per-test arrays indexed by m_currentTest, and BuildSectionUI
 * spawns the scene for the current test. Levels 0 and 1 use one number; levels 2 and 3 use two,
 * followed by a third panel for their common values. Clicks go through MouseActions to
 * ProduceSelectText and JudgeResult. iTween completion callbacks chain the animations while
 * m_duringAnimation blocks input, and NewTest tears the scene down and rebuilds it from the stored
 * data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Relies on members it inherits from SectionManager: p_assetBundle, p_player, p_statusBar, p_redo,
/// p_iOSConfirmButton, p_blocked and p_beaconMiddle. It overrides LoadAssetBundle,
/// InitGameVariables, BuildSectionUI, MouseActions and NewTest.
/// </summary>
public class PublicFactorsAndPublicMultiplesManager : SectionManager
{
    /// <summary>
    /// Layout modes for the arrange helpers. The OneRow values are handled by the four-argument
    /// ArrangeTarget, the MoreRow values by the six-argument ArrangeTarget, and the Centre values
    /// by CentreArrangeTarget. Any other value passed to one of them falls to its default case and
    /// moves nothing.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal = 0,
        OneRowRandomNumVertical = 1,
        CentreArrangeHorizontal = 2,
        CentreArrangeVertical = 3,
        MoreRowFixedNumHorizontal = 4,
        MoreRowFixedNumVertical = 5
    }

    /// <summary>
    /// Prefabs loaded once from the asset bundle in LoadAssetBundle; the fields further down hold
    /// the instances spawned from them.
    /// </summary>
    GameObject m_FunctionGotPrefab;
    GameObject m_GroundPrefab;
    GameObject m_TextMeshPrefab;
    GameObject m_PlatformPrefab;
    GameObject m_SelectButtonPrefab;
    GameObject m_TargetPanelPrefab;
    GameObject m_BlackCanvasPrefab;

    /// <summary>
    /// m_FunctionGot and m_Ground are created once in InitBackGround. The platform, black canvas
    /// and panels are recreated by each BuildSectionUI and destroyed by ClearALLTarget, and
    /// m_SelectButton only holds the last button spawned.
    /// </summary>
    GameObject m_FunctionGot;
    GameObject m_Ground;
    GameObject m_Platform;
    GameObject m_SelectButton;
    GameObject m_BlackCanvas;
    GameObject m_FristNumberTargetPanel;
    GameObject m_SecondNumberTargetPanel;
    GameObject m_PublicNumberTargetPanel;
    GameObject m_SelectText;

    /// <summary>
    /// Parent objects created at the origin by InitGroup. The mouse handlers recognise a select
    /// button by its parent's name, SelectButtonGroup, and destroying a group destroys every child
    /// spawned under it.
    /// </summary>
    GameObject m_SelectButtonGroup;
    GameObject m_TargetPanelGroup;
    GameObject m_TextGroup;

    /// <summary>
    /// Anchor transforms looked up inside m_FunctionGot and repositioned by InitPritAndAllDot; the
    /// platform, buttons and panels take their positions from these.
    /// </summary>
    GameObject m_PlatformGoalDot;
    GameObject m_SelectButtonGoalDot;
    GameObject m_TargetPanelGoalDot;
    GameObject m_ResultTargetPanelGoalDot;

    GameObject m_BackGroundPrefab;
    GameObject m_BackGround;
    GameObject m_BackGroundTop;
    /// <summary>
    /// Last object that sent a mouse event, other than the confirm button; ClickEvent and
    /// ProduceSelectText act on it after their delay.
    /// </summary>
    GameObject m_buttonName;
    /// <summary>
    /// Number text of the clicked button, captured at click time and turned into the dropped text
    /// by ProduceSelectText.
    /// </summary>
    string m_CurrentButtonNum;
    /// <summary>
    /// The most recent wrong text, kept so FailedEffect can place the beacon on it.
    /// </summary>
    GameObject m_CurrentText;
    /// <summary>
    /// Tablet only: the button pressed down and not yet released or left, so a release counts as a
    /// click only after a press on it.
    /// </summary>
    GameObject m_IsClickButton;

    /// <summary>
    /// Spawned select buttons in creation order. Each button's name is its index here, and the
    /// click handlers parse that name to find it again.
    /// </summary>
    List<GameObject> m_SelectButtonIst = new List<GameObject>();
    /// <summary>
    /// Dropped number texts on the first, second and common panels, kept in the order the panel
    /// shows them after each correct pick is sorted.
    /// </summary>
    List<GameObject> m_FristNumberArrangeIst = new List<GameObject>();
    List<GameObject> m_SecondNumberArrangeIst = new List<GameObject>();
    List<GameObject> m_PublicNumberArrangeIst = new List<GameObject>();
    /// <summary>
    /// Dot children of each panel, laid out as a grid by InitTargetPanel; a dropped text moves to
    /// the dot with the same index.
    /// </summary>
    List<GameObject> m_FristPanelDotArrangeIst = new List<GameObject>();
    List<GameObject> m_SecondPanelDotArrangeIst = new List<GameObject>();
    List<GameObject> m_PublicPanelDotArrangeIst = new List<GameObject>();


    int m_maxResult = 10;
    /// <summary>
    /// Number of tests generated per play; every per-test array has this length, and Finish divides
    /// progress by it.
    /// </summary>
    int m_maxTest = 7;

    /// <summary>
    /// Which panel is being filled: 0 for the first number, 1 for the second, 2 for the common
    /// values, and 3 once all three are done in a two-number test.
    /// </summary>
    int m_CurrentSelectType = 0;
    int m_currentLevel = 0;
    int m_currentTest = 0;
    /// <summary>
    /// Set by each pick in JudgeResult and read by Finish, so it reflects the last pick before the
    /// test ended.
    /// </summary>
    bool m_currentTestIsCorrect = false;
    /// <summary>
    /// While true, MouseActions ignores all input. It is set on a click and at scene build, and
    /// cleared only where an animation chain ends and the next pick is allowed.
    /// </summary>
    bool m_duringAnimation = false;

    /// <summary>
    /// Per-test settings indexed by test number. m_LevelTypes 0 asks for multiples and 1 for
    /// factors, and m_OperationTypes 0 uses one number and 1 uses two. m_ResultTypes 1 makes the
    /// common panel accept only the smallest or largest value.
    /// </summary>
    int[] m_LevelTypes;
    int[] m_SelectButtonMAX;
    int[] m_OperationTypes;
    int[] m_ResultTypes;
    int[] m_FristNumbers;
    int[] m_SecondNumbers;

    /// <summary>
    /// Per-test counts of correct values of each kind placed among the buttons; m_ErrorTimes fills
    /// the rest, so the counts of a test sum to m_SelectButtonMAX.
    /// </summary>
    int[] m_FristRightTimes;
    int[] m_SecondRightTimes;
    int[] m_PublicRightTimes;
    int[] m_ErrorTimes;
    /// <summary>
    /// Per-test lists: all values, the chosen correct ones, the error values and the button texts.
    /// Second, common and no-repeat lists are created only for two-number tests and stay null in
    /// one-number tests.
    /// </summary>
    List<int>[] m_AllFristNumberIsts;
    List<int>[] m_AllSecondNumberIsts;
    List<int>[] m_AllPublicNumberIsts;
    List<int>[] m_FristRightNumbersIsts;
    List<int>[] m_SecondRightNumbersIsts;
    List<int>[] m_PublicRightNumbersIsts;
    List<int>[] m_ErrorNumbers;
    List<int>[] m_TempValueIsts;
    List<int>[] m_ButtonTextIsts;
    List<int>[] m_FristNoRepeatNumberIsts;
    List<int>[] m_SecondNoRepeatNumberIsts;

    /// <summary>
    /// Whether InitPanel appends the common correct values to the first and second correct lists.
    /// It is cleared before a rebuild of the same test, because those values persist in the
    /// per-test lists and would otherwise be appended twice.
    /// </summary>
    bool m_IsFusion = true;
    int m_TempFristNumbers = 0;
    int m_TempSecondNumbers = 0;
    /// <summary>
    /// Correct picks made on the current panel so far, compared against m_CurrentRightTimes, the
    /// number that panel needs.
    /// </summary>
    int m_CurrentTimes = 0;
    int m_CurrentRightTimes = 0;
    /// <summary>
    /// Font size given to each dropped number text.
    /// </summary>
    int m_CurrentTextSize = 50;
    /// <summary>
    /// Delay shared across one MoveSelectTargetList pass; reset at the start of each pass and by
    /// NewTest.
    /// </summary>
    float m_MoveDelayTime = 0;
    float m_targetBorderX;
    float m_targetBorderY;

    Color32 m_TargetPanelCurrentColor = new Color32(255, 244, 79, 255);//当前选择，出于使用状态
    Color32 m_TargetPanelIdleColor = new Color32(247, 179, 126, 255);//未选择，处于闲置状态
    Color32 m_TextInitialColor = new Color32(51, 51, 51, 255);//文字处于初始状态
    Color32 m_TextRightColor = new Color32(253, 255, 128, 255);//文字被盖上正确勾
    Color32 m_TextErrorColor = new Color32(255, 81, 81, 255);//文字被盖上错误叉


    /// <summary>
    /// Order matters. Prefabs must be loaded before fonts are set on them and before the background
    /// and ground are spawned, and all test data must exist before BuildSectionUI reads the current
    /// test's lists.
    /// </summary>
    void Start()
    {
        BuildCommonUI(); // Always called first

        // Must be 0 for the first build, because InitPritAndAllDot only looks up the goal dots
        // when m_currentTest is 0.
        m_currentTest = 0;

        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Loads every prefab the minigame spawns by asset name. Later code uses them without null
    /// checks, so each name must exist in the bundle.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_FunctionGotPrefab = (GameObject)p_assetBundle.LoadAsset("PublicFactorsAndPublicMultiplesFunctionGot");
        m_GroundPrefab = (GameObject)p_assetBundle.LoadAsset("PublicFactorsAndPublicMultiplesGround");
        m_TextMeshPrefab = (GameObject)p_assetBundle.LoadAsset("PublicFactorsAndPublicMultiplesText");
        m_PlatformPrefab = (GameObject)p_assetBundle.LoadAsset("PublicFactorsAndPublicMultiplesPlatform");
        m_SelectButtonPrefab = (GameObject)p_assetBundle.LoadAsset("PublicFactorsAndPublicMultiplesSelectButton");
        m_TargetPanelPrefab = (GameObject)p_assetBundle.LoadAsset("PublicFactorsAndPublicMultiplesTargetPanel");

        m_BlackCanvasPrefab = (GameObject)p_assetBundle.LoadAsset("PublicFactorsAndPublicMultiplesBlackCanvas");

        m_BackGroundPrefab = (GameObject) p_assetBundle.LoadAsset("BG_060504");
    }

    /// <summary>
    /// Sets the default Chinese font and its material on the prefabs' TextMesh children, so every
    /// instance spawned afterwards inherits them without per-instance setup.
    /// </summary>
    void InitAllfont()
    {
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_SelectButtonPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectButtonPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_TargetPanelPrefab.transform.Find("Panel/Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TargetPanelPrefab.transform.Find("Panel/Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Reuses the scene object named Background and copies only the sprite from the given prefab.
    /// It adds a Top overlay at sortingOrder 90 when the prefab has a Top child.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        float topOfScreen = 6f;

        //Change the existing Background to the correct one
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        //if there is a top piece, add it at the top of the background
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Puts the overlay's top edge at y 6 in the background's local space: its centre sits
            // at 6 minus half its height.
            m_BackGroundTop.transform.localPosition = new Vector3(0, topOfScreen-m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        } 
    }

    /// <summary>
    /// 初始化背景
    /// </summary>
    void InitBackGround()
    {
        // y = 6 is taken as the screen's top edge and -6 as its bottom when placing the status bar
        // and the ground.
        float topOfScreen = 6f;

        ChangeBackGround(m_BackGroundPrefab);

        // Puts the status bar's top edge at the screen top: its centre sits at 6 minus its
        // half-height.
        p_statusBar.transform.position = new Vector3(0, topOfScreen - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);           

        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Gound";
        m_Ground.transform.localScale = Vector3.one;
        // Puts the ground's bottom edge at y = -6: its centre sits at -6 plus its half-height.
        m_Ground.transform.position = new Vector3(0, -topOfScreen + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        // Holds the named goal-dot children that InitPritAndAllDot looks up; it sits at the
        // origin.
        m_FunctionGot.transform.position = Vector3.zero;
    }

    /// <summary>
    /// 初始化所有变量
    /// </summary>
    void InitAllVariables()
    {
        // Allocates one slot per test; the lists inside the list arrays are created later, per
        // test, by InitAllIst.
        m_LevelTypes = new int[m_maxTest];
        m_OperationTypes = new int[m_maxTest];
        m_ResultTypes = new int[m_maxTest];
        m_SelectButtonMAX = new int[m_maxTest];
        m_FristNumbers = new int[m_maxTest];
        m_SecondNumbers = new int[m_maxTest];

        m_FristRightTimes = new int[m_maxTest];
        m_SecondRightTimes = new int[m_maxTest];
        m_PublicRightTimes = new int[m_maxTest];
        m_ErrorTimes = new int[m_maxTest];

        m_ButtonTextIsts = new List<int>[m_maxTest];
        m_AllFristNumberIsts = new List<int>[m_maxTest];
        m_AllSecondNumberIsts = new List<int>[m_maxTest];
        m_AllPublicNumberIsts = new List<int>[m_maxTest];
        m_FristRightNumbersIsts = new List<int>[m_maxTest];
        m_SecondRightNumbersIsts = new List<int>[m_maxTest];
        m_PublicRightNumbersIsts = new List<int>[m_maxTest];
        m_ErrorNumbers = new List<int>[m_maxTest];
        m_TempValueIsts = new List<int>[m_maxTest];
        m_FristNoRepeatNumberIsts = new List<int>[m_maxTest];
        m_SecondNoRepeatNumberIsts = new List<int>[m_maxTest];
    }

    /// <summary>
    /// Generates all m_maxTest tests at once from the current level. Later rebuilds only read these
    /// arrays, so replaying a test shows the same numbers and the same button order.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        InitAllVariables();

        bool m_jumpOut = false;
        bool m_jumpFor = false;

        // Levels map to types: levels 0 and 2 ask for multiples and levels 1 and 3 for factors;
        // levels 0 and 1 use one number and levels 2 and 3 use two. Any other level leaves both
        // types at their default 0.
        for (int i = 0; i < m_maxTest; i++)
        {
            #region 赋值类型
            //类型赋值
            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                m_LevelTypes[i] = 0;
            }
            else if (m_currentLevel == 1 || m_currentLevel == 3)
            {
                m_LevelTypes[i] = 1;
            }
            else
            {
                Debug.Log("关卡选择超出范围");
            }
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                m_OperationTypes[i] = 0;
            }
            else if (m_currentLevel == 2 || m_currentLevel == 3)
            {
                m_OperationTypes[i] = 1;
            }

            // Must follow the operation type assignment, because that type decides which lists get
            // created.
            InitAllIst(i);
            // One-number tests show 8 buttons, two-number tests 10.
            if (m_OperationTypes[i] == 0)
            {
                m_SelectButtonMAX[i] = 8;
            }
            else if (m_OperationTypes[i] == 1)//列表初始化
            {
                m_SelectButtonMAX[i] = 10;
            }

            //给题型类型赋值
            if (m_OperationTypes[i] == 1)
            {
                // Two-number tests set this to 0, so their common panel accepts any correct common
                // value; one-number tests keep the default 0.
                m_ResultTypes[i] = 0;
            }
            #endregion

            #region  初始化所有数列表
            if (m_OperationTypes[i] == 0)//正整数
            {
                if (m_LevelTypes[i] == 0)
                {
                    m_jumpOut = true;
                    while (m_jumpOut)
                    {
                        // Draws 2 to 9 (the upper bound is exclusive) and retries until it differs
                        // from the previous test's first number, so consecutive tests never repeat
                        // the same target.
                        m_TempFristNumbers = UnityEngine.Random.Range(2, 10);
                        if (i == 0)
                        {
                            SetRightMultiple(m_AllFristNumberIsts[i], m_TempFristNumbers);
                            m_FristNumbers[i] = m_TempFristNumbers;
                            m_jumpOut = false;
                        }
                        else if (m_TempFristNumbers != m_FristNumbers[i - 1])
                        {
                            SetRightMultiple(m_AllFristNumberIsts[i], m_TempFristNumbers);
                            m_FristNumbers[i] = m_TempFristNumbers;
                            m_jumpOut = false;
                        }
                    }
                }
                else if (m_LevelTypes[i] == 1)
                {
                    m_jumpOut = true;
                    while (m_jumpOut)
                    {
                        // Draws 4 to 99 and rebuilds the factor list on each try. It accepts only
                        // numbers with more than two factors, so no primes, that also differ from
                        // the previous test's first number.
                        m_TempFristNumbers = UnityEngine.Random.Range(4, 100);                   
                        SetRightFactor(m_AllFristNumberIsts[i], m_TempFristNumbers);
                        if (i == 0)
                        {
                            if (m_AllFristNumberIsts[i].Count > 2)
                            {
                                m_FristNumbers[i] = m_TempFristNumbers;
                                m_jumpOut = false;
                            }
                        }
                        else if (m_TempFristNumbers != m_FristNumbers[i - 1] && m_AllFristNumberIsts[i].Count > 2)
                        {
                            m_FristNumbers[i] = m_TempFristNumbers;
                            m_jumpOut = false;
                        }
                    }
                }
                // Multiples lists always have at least 11 entries (9 gives 9 to 99), so they take
                // 4 or 5 right answers. A factor list such as 4's {1, 2, 4} takes Random.Range(2,
                // 3) = 2, so at least one factor never appears on a button.
                if (m_AllFristNumberIsts[i].Count > 5)
                {
                    m_FristRightTimes[i] = UnityEngine.Random.Range(4, 6);
                }
                else
                {
                    m_FristRightTimes[i] = UnityEngine.Random.Range(2, m_AllFristNumberIsts[i].Count);
                }
                // The remaining buttons hold wrong values: 8 minus the right count, e.g. 6 when 2
                // factors are right.
                m_ErrorTimes[i] = m_SelectButtonMAX[i] - m_FristRightTimes[i];
                InitRightNumbers(m_FristRightNumbersIsts[i], m_AllFristNumberIsts[i], m_FristRightTimes[i], i);
            }
            else if (m_OperationTypes[i] == 1)//任意整数
            {
                //对 待求列表1 列表 初始化
                if (m_LevelTypes[i] == 0)
                {
                    m_jumpOut = true;
                    while (m_jumpOut)
                    {
                        m_TempFristNumbers = UnityEngine.Random.Range(2, 10);
                        if (i == 0)
                        {
                            SetRightMultiple(m_AllFristNumberIsts[i], m_TempFristNumbers);
                            m_FristNumbers[i] = m_TempFristNumbers;
                            m_jumpOut = false;
                        }
                        else if (m_TempFristNumbers != m_FristNumbers[i - 1])
                        {
                            SetRightMultiple(m_AllFristNumberIsts[i], m_TempFristNumbers);
                            m_FristNumbers[i] = m_TempFristNumbers;
                            m_jumpOut = false;
                        }
                    }
                }
                else if (m_LevelTypes[i] == 1)
                {
                    m_jumpOut = true;
                    while (m_jumpOut)
                    {
                        m_TempFristNumbers = UnityEngine.Random.Range(4, 100);                   
                        SetRightFactor(m_AllFristNumberIsts[i], m_TempFristNumbers);
                        if (i == 0)
                        {
                            if (m_AllFristNumberIsts[i].Count > 2)
                            {
                                m_FristNumbers[i] = m_TempFristNumbers;
                                m_jumpOut = false;
                            }
                        }
                        else if (m_TempFristNumbers != m_FristNumbers[i - 1] && m_AllFristNumberIsts[i].Count > 2)
                        {
                            m_FristNumbers[i] = m_TempFristNumbers;
                            m_jumpOut = false;
                        }
                    }
                }
                //对 待求列表2 列表 初始化
                if (m_LevelTypes[i] == 0)
                {
                    // The second number must differ from this test's first number and from the
                    // previous test's second number; for factors it must also have more than two
                    // factors.
                    m_jumpFor = true;
                    while (m_jumpFor)
                    {
                        m_TempSecondNumbers = UnityEngine.Random.Range(2, 10);
                        if (m_TempSecondNumbers != m_FristNumbers[i])
                        {
                            if (i == 0)
                            {
                                SetRightMultiple(m_AllSecondNumberIsts[i], m_TempSecondNumbers);
                                m_SecondNumbers[i] = m_TempSecondNumbers;
                                m_jumpFor = false;
                            }
                            else if (m_TempSecondNumbers != m_SecondNumbers[i - 1])
                            {
                                SetRightMultiple(m_AllSecondNumberIsts[i], m_TempSecondNumbers);
                                m_SecondNumbers[i] = m_TempSecondNumbers;
                                m_jumpFor = false;
                            }
                        }
                    }
                }
                else if (m_LevelTypes[i] == 1)
                {
                    m_jumpFor = true;
                    while (m_jumpFor)
                    {
                        m_TempSecondNumbers = UnityEngine.Random.Range(4, 100);
                        if (m_TempSecondNumbers != m_FristNumbers[i])
                        {
                            SetRightFactor(m_AllSecondNumberIsts[i], m_TempSecondNumbers);
                            if (i == 0)
                            {
                                if (m_AllSecondNumberIsts[i].Count > 2)
                                {
                                    m_SecondNumbers[i] = m_TempSecondNumbers;
                                    m_jumpFor = false;
                                }
                            }
                            else if (m_TempSecondNumbers != m_SecondNumbers[i - 1] && m_AllSecondNumberIsts[i].Count > 2)
                            {
                                m_SecondNumbers[i] = m_TempSecondNumbers;
                                m_jumpFor = false;
                            }
                        }
                    }
                }
                //根据输入值获得 几个公有数列表
                GetPublicNumbers(m_AllPublicNumberIsts[i], m_AllFristNumberIsts[i], m_AllSecondNumberIsts[i]);
                //根据输入值 与 公有数 得到两个没有公有数的列表
                GetNoRepeatNumber(m_FristNoRepeatNumberIsts[i], m_AllPublicNumberIsts[i], m_AllFristNumberIsts[i]);
                // The two no-repeat lists hold each number's values minus the common ones.
                // First-only, second-only and common values therefore never overlap, and the
                // button shuffle below relies on that.
                GetNoRepeatNumber(m_SecondNoRepeatNumberIsts[i], m_AllPublicNumberIsts[i], m_AllSecondNumberIsts[i]);

                //根据 各列表 随机赋值 各列表 应有正确答案个数
                m_FristRightTimes[i] = CalculateRightCount(m_FristNoRepeatNumberIsts[i], m_AllPublicNumberIsts[i], true);
                // Example with factors of 12 and 18: the common list {1,2,3,6} has more than 3
                // values, so first-only {4,12} and second-only {9,18} each get 1 right value, and
                // the common panel gets 3.
                m_SecondRightTimes[i] = CalculateRightCount(m_SecondNoRepeatNumberIsts[i], m_AllPublicNumberIsts[i], true);
                m_PublicRightTimes[i] = CalculateRightCount(m_AllPublicNumberIsts[i], m_AllPublicNumberIsts[i], false);
                // Continuing that example, 10 - 1 - 1 - 3 leaves 5 wrong values.
                m_ErrorTimes[i] = m_SelectButtonMAX[i] - m_FristRightTimes[i] - m_SecondRightTimes[i] - m_PublicRightTimes[i];

                //将存在的公有数，随机筛选出 对应 正确列表个数的数
                InitRightNumbers(m_FristRightNumbersIsts[i], m_FristNoRepeatNumberIsts[i], m_FristRightTimes[i], i);
                InitRightNumbers(m_SecondRightNumbersIsts[i], m_SecondNoRepeatNumberIsts[i], m_SecondRightTimes[i], i);
                InitRightNumbers(m_PublicRightNumbersIsts[i], m_AllPublicNumberIsts[i], m_PublicRightTimes[i], i);
            }
            //将所有的数添加到 错误的列表中， 然后随机筛选出对应个数的错误数列表
            InitErrorNumbers(m_ErrorNumbers[i], m_ErrorTimes[i], i);

            //将所有正确的和错误的汇总到一个 临时数列表中， 然后随机筛选出列表个数，赋值给 按钮所拥有的数字列表中
            AddButtonText(m_TempValueIsts[i], i);
            //将所有正确的和错误的汇总到一个临时数列表中， 随机这个列表给 按钮的所拥有的数字列表赋值
            while (m_ButtonTextIsts[i].Count < m_TempValueIsts[i].Count)
            {
                // Shuffles the collected values into the button list by drawing random indices and
                // skipping values already taken. It ends only because every collected value is
                // distinct: the right lists are disjoint, and wrong values are neither multiples
                // nor factors of the targets.
                int m_jumpVariable = UnityEngine.Random.Range(0, m_TempValueIsts[i].Count);
                if (m_ButtonTextIsts[i].Count == 0)
                {
                    m_ButtonTextIsts[i].Add(m_TempValueIsts[i][m_jumpVariable]);
                }
                else
                {
                    bool m_isCopy = false;
                    for (int j = 0; j < m_ButtonTextIsts[i].Count; j++)
                    {
                        if (m_TempValueIsts[i][m_jumpVariable] == m_ButtonTextIsts[i][j])
                        {
                            m_isCopy = true;
                        }
                    }
                    if (!m_isCopy)
                    {
                        m_ButtonTextIsts[i].Add(m_TempValueIsts[i][m_jumpVariable]);
                    }
                }
            }
            #endregion
        }
    }

    /// <summary>
    /// 初始化所有List<int>, 根据类型判断 初始化类型个数，防止出现List<int>初始化了，但是没有赋值
    /// </summary>
    void InitAllIst(int Int)
    {
        // Creates only the lists the test's operation type uses. One-number tests leave the
        // second, common and no-repeat lists null, so code that touches them must only run for
        // two-number tests.
        if (m_OperationTypes[Int] == 0)
        {
            m_AllFristNumberIsts[Int] = new List<int>();
            m_FristRightNumbersIsts[Int] = new List<int>();
            m_ErrorNumbers[Int] = new List<int>();
            m_TempValueIsts[Int] = new List<int>();
            m_ButtonTextIsts[Int] = new List<int>();
        }
        else if (m_OperationTypes[Int] == 1)
        {
            m_AllFristNumberIsts[Int] = new List<int>();
            m_AllSecondNumberIsts[Int] = new List<int>();
            m_AllPublicNumberIsts[Int] = new List<int>();
            m_FristRightNumbersIsts[Int] = new List<int>();
            m_SecondRightNumbersIsts[Int] = new List<int>();
            m_PublicRightNumbersIsts[Int] = new List<int>();
            m_ErrorNumbers[Int] = new List<int>();
            m_TempValueIsts[Int] = new List<int>();
            m_ButtonTextIsts[Int] = new List<int>();
            m_FristNoRepeatNumberIsts[Int] = new List<int>();
            m_SecondNoRepeatNumberIsts[Int] = new List<int>();
        }
    }

    /// <summary>
    /// 根据目标数值 获取 目标数值小于 100 的所有倍数
    /// </summary>
    void SetRightMultiple(List<int> Ist, int TargetNum)
    {
        // Example: 7 gives 7, 14, ..., 98, fourteen values, and the loop stops at 105.
        Ist.Clear();
        for (int i = 1; i < 50; i++)
        {
            if (TargetNum * i < 100)
            {
                Ist.Add(TargetNum * i);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// 根据目标数值，获取 目标数值的所有因数
    /// </summary>
    void SetRightFactor(List<int> Ist, int TargetNum)
    {
        // Uses trial division over 1..TargetNum, so the list is ascending and always contains 1
        // and TargetNum. 12 gives 1, 2, 3, 4, 6, 12; a prime gives only two entries, which the
        // callers reject.
        Ist.Clear();
        for (int i = 1; i <= TargetNum; i++)
        {
            if (TargetNum % i == 0)
            {
                Ist.Add(i);
            }
        }
    }

    /// <summary>
    /// 获取两个List<int>共有数列表,根据两个列表和传入来初始化
    /// </summary>
    void GetPublicNumbers(List<int> GetIst, List<int> Ist1, List<int> Ist2)
    {
        // Adds each value of the shorter list that also appears in the longer one, keeping the
        // shorter list's order, so the ascending inputs used here give an ascending result.
        // Example: multiples of 4 and 6 below 100 give 12, 24, ..., 96.
        if (Ist1.Count > Ist2.Count)
        {
            for (int i = 0; i < Ist2.Count; i++)
            {
                for (int j = 0; j < Ist1.Count; j++)
                {
                    if (Ist2[i] == Ist1[j])
                    {
                        GetIst.Add(Ist2[i]);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < Ist1.Count; i++)
            {
                for (int j = 0; j < Ist2.Count; j++)
                {
                    if (Ist1[i] == Ist2[j])
                    {
                        GetIst.Add(Ist1[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 输入 目标列表 和 判定列表， 输出一个得到 目标列表 在 判定列表 中 没有出现过的数列表
    /// </summary>
    void GetNoRepeatNumber(List<int> GetIst, List<int> TargetIst, List<int> ContrastIst)
    {
        // Keeps the ContrastIst values that are absent from TargetIst, in ContrastIst's order:
        // factors of 12 minus the common {1,2,3,6} leave {4,12}.
        for (int i = 0; i < ContrastIst.Count; i++)
        {
            bool m_isCopy = false;
            for (int j = 0; j < TargetIst.Count; j++)
            {
                if (ContrastIst[i] == TargetIst[j])
                {
                    m_isCopy = true;
                }
            }
            if (!m_isCopy)
            {
                GetIst.Add(ContrastIst[i]);
            }
        }
    }

    /// <summary>
    /// 计算正确次数     
    /// isContrast 是为了区分（对目标数值的数列对比）和（对目标公有数的数列对比）
    /// </summary>
    int CalculateRightCount(List<int> Ist, List<int> PublicIst, bool IsContrast)
    {
        // Decides how many correct values of one kind to show. With IsContrast, more than 3 common
        // values caps a list at 2, otherwise at up to 3; without it, the common list shows min(3,
        // count). Example: factors of 8 and 9 share only {1}, so first-only {2,4,8} shows 3,
        // second-only {3,9} shows 2 and common shows 1.
        int rightCount = 0;
        if (Ist.Count == 0)
        {
            rightCount = 0;
        }
        else if (IsContrast)
        {
            if (PublicIst.Count > 3)
            {
                if (Ist.Count > 2)
                {
                    rightCount = 2;
                }
                else
                {
                    // Random.Range(1, n) excludes n, so a list of 2 yields 1. A list of 1 also
                    // yields 1, because Unity returns the minimum when both bounds are equal.
                    rightCount = UnityEngine.Random.Range(1, Ist.Count);
                }
            }
            else
            {
                if (Ist.Count > 3)
                {
                    rightCount = UnityEngine.Random.Range(2, 4);
                }
                else
                {
                    rightCount = Ist.Count;
                }
            }
        }
        else
        {
            if (Ist.Count > 3)
            {
                rightCount = 3;
            }
            else
            {
                rightCount = Ist.Count;
            }
        }
        return rightCount;
    }

    /// <summary>
    /// 对正确值的个数初始化, 是从 TargetNumIst 的列表中，随机赋值 Times个数 到 RightNumIst中，取相同的数
    /// </summary>
    void InitRightNumbers(List<int> RightNumIst, List<int> TargetNumIst, int Times, int Index)
    {
        //防止目标的容量小于所需容量
        if (TargetNumIst.Count < Times)
        {
            Debug.Log(TargetNumIst.Count + "提取列表内容不足！！！！！！！！！！");
        }
        else
        {
            // Draws random indices until Times distinct values are taken. It terminates because
            // the source values are distinct and Times does not exceed their count, which the
            // check above ensures.
            int tempInt = 0;//临时保存一个 按顺序 或者 随机数
            while (RightNumIst.Count < Times)
            {
                tempInt = UnityEngine.Random.Range(0, TargetNumIst.Count);
                if (RightNumIst.Count == 0)
                {
                    if (m_ResultTypes[Index] == 1)//公有数的时候，确保最小，从小到大排序需要加上这么一个判定，如果  除最小值否则 最小值放在最值
                    {
                        // Sorts the source list in place, so the caller's list is left ascending.
                        // The first pick is then its smallest value for multiples or its largest
                        // for factors.
                        BubblingArrange(TargetNumIst);
                        if (m_LevelTypes[Index] == 0)
                        {
                            RightNumIst.Add(TargetNumIst[0]);
                        }
                        else if (m_LevelTypes[Index] == 1)
                        {
                            RightNumIst.Add(TargetNumIst[TargetNumIst.Count - 1]);
                        }
                    }
                    else
                    {
                        RightNumIst.Add(TargetNumIst[tempInt]);
                    }
                }
                else
                {
                    bool m_isCopy = false;
                    for (int i = 0; i < RightNumIst.Count; i++)
                    {
                        if (TargetNumIst[tempInt] == RightNumIst[i])
                        {
                            m_isCopy = true;
                            break;
                        }
                    }
                    if (!m_isCopy)
                    {
                        RightNumIst.Add(TargetNumIst[tempInt]);
                    }
                }
            }
        }
    }

    /// <summary>
    ///  对错误列表个数初始化
    /// </summary>
    void InitErrorNumbers(List<int> ErrorIst, int Times, int Index)
    {
        // Dispatches on the test's types. A one-number test passes 0 as the second target, which
        // the error generators read as having no second number.
        if (m_OperationTypes[Index] == 0)
        {
            if (m_LevelTypes[Index] == 0)
            {
                InitMultipleErrorNumIstbers(ErrorIst, m_FristNumbers[Index], 0, Times);
            }
            else if (m_LevelTypes[Index] == 1)
            {
                InitFactorErrorNumIstbers(ErrorIst, m_FristNumbers[Index], 0, Times);
            }
        }
        else if (m_OperationTypes[Index] == 1)
        {
            if (m_LevelTypes[Index] == 0)
            {
                InitMultipleErrorNumIstbers(ErrorIst, m_FristNumbers[Index], m_SecondNumbers[Index], Times);
            }
            else if (m_LevelTypes[Index] == 1)
            {
                InitFactorErrorNumIstbers(ErrorIst, m_FristNumbers[Index], m_SecondNumbers[Index], Times);
            }
        }
    }

    /// <summary>
    /// 初始化 0-100的整数 的错误值
    /// 倍数 则不是 原列表都不是其中任何元素的倍数
    /// </summary>
    void InitMultipleErrorNumIstbers(List<int> ErrorIst, int TargetNum1, int TargetNum2, int Times)
    {
        // Collects Times distinct values from 1 to 99 that are multiples of none of the targets:
        // with target 4, 10 qualifies and 12 is rejected.
        int m_TempValue = 0;
        int m_Max = (TargetNum2 == 0) ? 100 : 100;
        if (TargetNum2 == 0)
        {
            while (ErrorIst.Count < Times)
            {
                m_TempValue = UnityEngine.Random.Range(1, m_Max);
                if (m_TempValue % TargetNum1 != 0)
                {
                    if (ErrorIst.Count == 0)
                    {
                        ErrorIst.Add(m_TempValue);
                    }
                    else
                    {
                        bool m_isCopy = false;
                        for (int i = 0; i < ErrorIst.Count; i++)
                        {
                            if (m_TempValue == ErrorIst[i])
                            {
                                m_isCopy = true;
                            }
                        }
                        if (!m_isCopy)
                        {
                            ErrorIst.Add(m_TempValue);
                        }
                    }
                }
            }
        }
        else
        {
            while (ErrorIst.Count < Times)
            {
                m_TempValue = UnityEngine.Random.Range(1, m_Max);
                // Two-number case: with 4 and 6, 9 qualifies, while 8 and 18 are rejected.
                if (m_TempValue % TargetNum1 != 0 && m_TempValue % TargetNum2 != 0)
                {
                    if (ErrorIst.Count == 0)
                    {
                        ErrorIst.Add(m_TempValue);
                    }
                    else
                    {
                        bool m_isCopy = false;
                        for (int i = 0; i < ErrorIst.Count; i++)
                        {
                            if (m_TempValue == ErrorIst[i])
                            {
                                m_isCopy = true;
                            }
                        }
                        if (!m_isCopy)
                        {
                            ErrorIst.Add(m_TempValue);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化 1-100的整数 的错误值
    /// 因数 则不是 原列表都不是其中任何元素的因数
    /// </summary>
    void InitFactorErrorNumIstbers(List<int> ErrorIst, int TargetNum1, int TargetNum2, int Times)
    {
        // Collects Times distinct values that divide none of the targets: with 12, 5 qualifies and
        // 6 is rejected. Candidates here run from 1 to 99, and 1 is never accepted because it
        // divides everything.
        int m_TempValue = 0;
        int m_Min = 1;
        int m_Max = (TargetNum2 == 0) ? 100 : 100;

        if (TargetNum2 == 0)
        {
            while (ErrorIst.Count < Times)
            {
                m_TempValue = UnityEngine.Random.Range(m_Min, m_Max);
                if (TargetNum1 % m_TempValue != 0)
                {
                    if (ErrorIst.Count == 0)
                    {
                        ErrorIst.Add(m_TempValue);
                    }
                    else
                    {
                        bool m_isCopy = false;
                        for (int i = 0; i < ErrorIst.Count; i++)
                        {
                            if (m_TempValue == ErrorIst[i])
                            {
                                m_isCopy = true;
                            }
                        }
                        if (!m_isCopy)
                        {
                            ErrorIst.Add(m_TempValue);
                        }
                    }
                }
            }
        }
        else
        {
            while (ErrorIst.Count < Times)
            {
                // Two-number candidates run from 1 to 100 because the upper bound is raised by
                // one; with 12 and 18, 5 qualifies and 9 is rejected.
                m_TempValue = UnityEngine.Random.Range(m_Min, m_Max + 1);
                if (TargetNum1 % m_TempValue != 0 && TargetNum2 % m_TempValue != 0)
                {
                    if (ErrorIst.Count == 0)
                    {
                        ErrorIst.Add(m_TempValue);
                    }
                    else
                    {
                        bool m_isCopy = false;
                        for (int i = 0; i < ErrorIst.Count; i++)
                        {
                            if (m_TempValue == ErrorIst[i])
                            {
                                m_isCopy = true;
                            }
                        }
                        if (!m_isCopy)
                        {
                            ErrorIst.Add(m_TempValue);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 添加按钮内容 正确的内容也有对应的错误值
    /// </summary>
    void AddButtonText(List<int> Ist, int I)
    {
        // Collects the first correct values, then the wrong ones, then, for two-number tests, the
        // second and common correct ones. The shuffle in InitGameVariables decides the final
        // button order.
        if (m_FristRightNumbersIsts[I].Count > 0)
        {
            for (int i = 0; i < m_FristRightNumbersIsts[I].Count; i++)
            {
                Ist.Add(m_FristRightNumbersIsts[I][i]);
            }
        }
        if (m_ErrorNumbers[I].Count > 0)
        {
            for (int i = 0; i < m_ErrorNumbers[I].Count; i++)
            {
                Ist.Add(m_ErrorNumbers[I][i]);
            }
        }
        // This guard is required: the second and common lists are null in one-number tests.
        if (m_OperationTypes[I] == 1)
        {
            if (m_SecondRightNumbersIsts[I].Count > 0)
            {
                for (int i = 0; i < m_SecondRightNumbersIsts[I].Count; i++)
                {
                    Ist.Add(m_SecondRightNumbersIsts[I][i]);
                }
            }
            if (m_PublicRightNumbersIsts[I].Count > 0)
            {
                for (int i = 0; i < m_PublicRightNumbersIsts[I].Count; i++)
                {
                    Ist.Add(m_PublicRightNumbersIsts[I][i]);
                }
            }
        }
    }

    /// <summary>
    /// 初始化选择框位置和目标板块位置
    /// </summary>
    void InitPritAndAllDot()
    {
        // The dots are looked up only on the first test and reused afterwards; their positions are
        // reset on every build.
        if (m_currentTest == 0)
        {
            m_PlatformGoalDot = m_FunctionGot.transform.Find("PlatformGoalDot").gameObject;
            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_TargetPanelGoalDot = m_FunctionGot.transform.Find("TargetPanelGoalDot").gameObject;
            m_ResultTargetPanelGoalDot = m_FunctionGot.transform.Find("ResultTargetPanelGoalDot").gameObject;
        }
        // The platform dot sits 0.9 above the ground's top edge.
        m_PlatformGoalDot.transform.position = new Vector3(0, m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + 0.9f, 0);
        //0.3*3
        m_SelectButtonGoalDot.transform.position = new Vector3(0, m_PlatformGoalDot.transform.position.y + m_SelectButtonPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        // Fixed heights: the number panels go at y 1.5 and the common panel at y 2.5.
        m_TargetPanelGoalDot.transform.position = new Vector3(0, 1.5f, 0);
        m_ResultTargetPanelGoalDot.transform.position = new Vector3(0, 2.5f, 0);
    }

    protected override void BuildSectionUI()
    {
        // Order matters. The dots must be placed before the platform and buttons read them, and
        // the groups must exist before buttons and panels are parented to them. InitPanel must run
        // before InitState animates the panel group.
        InitPlayer();
        InitPritAndAllDot();
        InitGroup();
        InitPlatform();
        InitSelectButton();
        InitPanel();
        InitBlackCanvas();
        InitState();
        // Starts on the first panel. InitAssistDate reads the first correct list after InitPanel
        // may have appended the common values to it, so the required count includes them.
        m_CurrentSelectType = 0;
        InitAssistDate(m_CurrentSelectType);
    }

    /// <summary>
    /// 重置小游戏的时候，滑入效果，获取正确列表,  出现游戏开始 点击进入的按钮提示
    /// </summary>
	void InitState()
	{
		// Blocks input until InitPanelState runs. It fades the black canvas out after 1 s and
		// drops the panel group in from y 6; Open runs when the drop completes.
		m_duringAnimation = true;
		iTween.ColorTo(m_BlackCanvas, iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "easetype", iTween.EaseType.easeOutExpo));
		iTween.MoveFrom(m_TargetPanelGroup, iTween.Hash("y", 6, "time", 1, "delay", 0.5, "easetype", iTween.EaseType.easeOutQuart, "oncomplete", "Open", "oncompletetarget", gameObject));
	}

    /// <summary>
    /// Delay 滑入 来调用 开始游戏的提示，在游戏开始时打开对应文字的提示
    /// </summary>
    void Open()
    {
        // Waits a further 0.5 s before activating the first panel.
        Invoke("InitPanelState", 0.5f);
    }/// <summary>
     /// 每关开始时的panel 的状态初始化
     /// </summary>
	void InitPanelState()
	{
		// Highlights the first panel, shows its Enter marker, removes the black canvas and
		// re-enables input.
		SetTargetPanel(m_FristNumberTargetPanel, m_TargetPanelCurrentColor);
		m_FristNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(true); 
		m_BlackCanvas.SetActive(false);
		m_duringAnimation = false;
	}

    void InitBlackCanvas()
    {
        // Covers the scene at build time; InitState fades it out and InitPanelState deactivates
        // it.
        m_BlackCanvas = Instantiate(m_BlackCanvasPrefab);
        m_BlackCanvas.name = "BlackCanvas";
        m_BlackCanvas.transform.position = Vector3.zero;
    }

    void InitPlayer()
    {
        // Resets the player on each build: it stays hidden until Finish, has its rotation frozen,
        // and is placed at x -8 with its bottom at the ground's centre height.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
    }

    void InitGroup()
    {
        // The groups sit at the origin with default scale, so their children's local and world
        // positions coincide. The arrange helpers depend on this when they write world values into
        // localPosition.
        m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        m_SelectButtonGroup.transform.position = Vector3.zero;
        m_TargetPanelGroup = new GameObject("TargetPanelGroup");
        m_TargetPanelGroup.transform.position = Vector3.zero;
        m_TextGroup = new GameObject("TextGroup");
        m_TextGroup.transform.position = Vector3.zero;
    }

    /// <summary>
    /// 初始化每个列表各个的答题对比次数，和错误值，还有进度比例
    /// </summary>
    void InitAssistDate(int Int)
    {
        // Starts counting for the panel just activated: picks made go back to 0, and the target
        // becomes the size of that kind's correct list. Any other value does nothing.
        switch (Int)
        {
            case 0:
                m_CurrentTimes = 0;
                m_CurrentRightTimes = m_FristRightNumbersIsts[m_currentTest].Count;
                break;
            case 1:
                m_CurrentTimes = 0;
                m_CurrentRightTimes = m_SecondRightNumbersIsts[m_currentTest].Count;
                break;
            case 2:
                m_CurrentTimes = 0;
                m_CurrentRightTimes = m_PublicRightNumbersIsts[m_currentTest].Count;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 数据融合，将公有数的数 融合到两个列表都存在的列表中
    /// 为了处理的简化，这里将公有数全部添加到 目标列表1、2
    /// </summary>
    void DataFusion(bool IsFusion)
    {
        // Appends each common correct value to both the first and the second correct lists, so
        // common values also count as right on the two number panels. With 12 and 18 and common
        // {1,2,6}, the first list {12} becomes {12,1,2,6}, which needs 4 picks.
        if (IsFusion)
        {
            for (int i = 0; i < m_PublicRightNumbersIsts[m_currentTest].Count; i++)
            {
                m_FristRightNumbersIsts[m_currentTest].Add(m_PublicRightNumbersIsts[m_currentTest][i]);
                m_SecondRightNumbersIsts[m_currentTest].Add(m_PublicRightNumbersIsts[m_currentTest][i]);
            }
        }
    }

    void InitPlatform()
    {
        // The platform is placed at the platform dot with sorting order 2, its resting layer.
        m_Platform = Instantiate(m_PlatformPrefab);
        m_Platform.name = "Platform";
        m_Platform.transform.position = m_PlatformGoalDot.transform.position;
        SetPlatformLayer(2);
    }

    /// <summary>
    /// 设置 平台 图层顺序    进入时的 多层顺序  1 和 退出时的 多层顺序 2
    /// </summary>
    void SetPlatformLayer(int Int)
    {
        // Sets the same order on the Target and BG children; the button reset chain raises it to
        // 20 and later restores 2.
        m_Platform.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder = Int;
        m_Platform.transform.Find("BG").GetComponent<SpriteRenderer>().sortingOrder = Int;
    }

    /// <summary>
    /// 根据目标个数汇总列表，随机创建对应的按钮排列方式
    /// </summary>
    void InitSelectButton()
    {
        // Spawns one button per value. m_ButtonTextIsts holds exactly m_SelectButtonMAX values for
        // the test, so every index is valid.
        for (int i = 0; i < m_SelectButtonMAX[m_currentTest]; i++)
        {
            m_SelectButton = Instantiate(m_SelectButtonPrefab);
            // MouseActions parses this index name to find the button in m_SelectButtonIst, so
            // names must stay in step with the list order.
            m_SelectButton.name = i.ToString();
            m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
            // All buttons start stacked at the select dot; CentreArrangeTarget then spreads them
            // out relative to that point.
            m_SelectButton.transform.localPosition = m_SelectButtonGoalDot.transform.position;
            m_SelectButton.transform.Find("Text").GetComponent<TextMesh>().text = m_ButtonTextIsts[m_currentTest][i].ToString();
            m_SelectButton.AddComponent<OnMouseAction>();
            m_SelectButtonIst.Add(m_SelectButton);
        }
        // Spaces the buttons 1.3 apart and centres them: 8 buttons span x -4.55 to 4.55, and 10
        // span -5.85 to 5.85.
        CentreArrangeTarget(m_SelectButtonIst, 1.3f, false, ArrangeType.CentreArrangeHorizontal);
    }

    /// <summary>
    /// 初始化面板，根据下面引用初始化面板 == 重载紫色面板， 带(string Str)参数
    /// </summary>
    void InitPanel()
    {
        // Panel captions append the Chinese words for multiple or factor to the target number.
        // Two-number tests get two panels, 3.5 to each side of the panel dot.
        string m_Str = string.Empty;
        if (m_LevelTypes[m_currentTest] == 0)
        {
            m_Str = "的倍数";
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            m_Str = "的因数";
        }

        if (m_OperationTypes[m_currentTest] == 0)
        {
            InitTargetPanel(ref m_FristNumberTargetPanel, m_TargetPanelGoalDot.transform.position, m_TargetPanelIdleColor, m_FristNumbers[m_currentTest] + m_Str, m_FristPanelDotArrangeIst);
        }
        else if (m_OperationTypes[m_currentTest] == 1)
        {
            InitTargetPanel(ref m_FristNumberTargetPanel, new Vector3(m_TargetPanelGoalDot.transform.position.x - 3.5f, m_TargetPanelGoalDot.transform.position.y, 0), m_TargetPanelIdleColor, m_FristNumbers[m_currentTest] + m_Str, m_FristPanelDotArrangeIst);
            InitTargetPanel(ref m_SecondNumberTargetPanel, new Vector3(m_TargetPanelGoalDot.transform.position.x + 3.5f, m_TargetPanelGoalDot.transform.position.y, 0), m_TargetPanelIdleColor, m_SecondNumbers[m_currentTest] + m_Str, m_SecondPanelDotArrangeIst);
            // Fusion runs after both panels exist and before InitAssistDate in BuildSectionUI, so
            // the first panel's required count includes the common values.
            DataFusion(m_IsFusion);
        }
    }

    /// <summary>
    /// 重载的 方法函数，初始化 目标点，然后更改颜色位置，排列每个点
    /// </summary>
    /// <param name="Pos"></param> 区分左右两种 
    /// <param name="Panelcolor"></param>当前颜色 还是 空闲颜色
    /// <param name="Str"></param>文字
    /// <param name="ArrangeDotIst"></param>自身的结果点
    void InitTargetPanel(ref GameObject obj, Vector3 Pos, Color32 Panelcolor, string Str, List<GameObject> ArrangeDotIst)
    {
        // Writes the new instance into the caller's field through ref, parents it under the panel
        // group, and rebuilds ArrangeDotIst from its Dot children.
        obj = Instantiate(m_TargetPanelPrefab);
        obj.name = "TargetPanel";
        obj.transform.parent = m_TargetPanelGroup.transform;
        obj.transform.localPosition = Pos;
        SetTargetPanel(obj, Panelcolor);
        obj.transform.Find("Panel").transform.Find("Text").GetComponent<TextMesh>().text = Str;
        ArrangeDotIst.Clear();

        // Each dot is first put at local (-1.2, 0.5) under Dot; ArrangeTarget then offsets the
        // others from the first one.
        for (int i = 0; i < obj.transform.Find("Dot").childCount; i++)
        {
            obj.transform.Find("Dot").transform.GetChild(i).localPosition = new Vector3(-1.2f, 0.5f, 0);
            ArrangeDotIst.Add(obj.transform.Find("Dot").transform.GetChild(i).gameObject);
        }
        // Lays the dots out 4 per row, 0.8 apart, with each row 0.5 below the previous one.
        ArrangeTarget(ArrangeDotIst, 0.8f, -0.5f, ArrangeType.MoreRowFixedNumHorizontal, ArrangeDotIst.Count, 4);
    }

    /// <summary>
    /// 设置模板显示的颜色
    /// </summary>
    /// <param name="Obj">目标</param>
    /// <param name="color">颜色值</param>
    void SetTargetPanel(GameObject Obj, Color32 color)
    {
        // Tints only the Panel child's sprite. Panels use the current colour while active and the
        // idle colour otherwise.
        Obj.transform.Find("Panel").GetComponent<SpriteRenderer>().color = color;
    }

    /// <summary>
    /// 重载函数，初始化目标文字
    /// </summary>
    void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, Color32 color)
    {
        // Spawns a text under the text group at a world position, so it is destroyed together with
        // the group.
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.GetComponent<TextMesh>().color = color;
    }

    /// <summary>
    /// 冒泡排序
    /// </summary>
    List<int> BubblingArrange(List<int> list)
    {
        // Exchange sort in place: position i takes the smallest of the remaining values, leaving
        // the list ascending. The same list is returned.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i; j < list.Count; j++)
            {
                if (list[i] > list[j])
                {
                    int index = list[i];
                    list[i] = list[j];
                    list[j] = index;
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 重载函数，按钮冒泡排序
    /// </summary>
    List<GameObject> BubblingArrange(List<GameObject> list)
    {
        // Same sort for text objects, comparing their TextMesh text parsed as integers, so every
        // item must carry a TextMesh holding a number.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i; j < list.Count; j++)
            {
                if (int.Parse(list[i].GetComponent<TextMesh>().text) > int.Parse(list[j].GetComponent<TextMesh>().text))
                {
                    GameObject index = list[i];
                    list[i] = list[j];
                    list[j] = index;
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 排列函数，分组排序
    /// 参数：需要排列的列表
    /// 每份之间的距离（一行中每个模块之间的距离）
    /// 每几个分一组
    /// 每组之间的距离
    /// </summary>
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Chains items along x from the first item's position, adding the extra gap before each
        // index divisible by SeveralGroup (index 1 excluded). With 3 per group, spacing 1 and gap
        // 0.5, starting at x 0, the items land at 0, 1, 2, 3.5, 4.5, 5.5, 7.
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
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
    }

    /// <summary>
    /// 位置对齐，重载方法
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // Builds a grid of Num items per row (Horizontal) or per column (Vertical), starting from
        // the first item's position; Sum is not read. The row count is Count / Num rounded up.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                // Each column's first item sits ObjdistanceX to the right of the previous column's
                // first item, and the rest follow ObjdistanceY apart.
                case ArrangeType.MoreRowFixedNumVertical:
                    for (int j = 0; j < ((Ist.Count % Num) == 0 ? Ist.Count / Num : Ist.Count / Num + 1); j++)
                    {
                        if (j * Num != 0)
                        {
                            Ist[j * Num].transform.position = Ist[j * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        for (int i = 1 + j * Num; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    // Each pass chains every later item, then the next row's first item is reset
                    // below the previous row's first and the chain is redone, so the final layout
                    // is a grid. With 6 items, Num 4 and spacings 0.8 and -0.5, items 1-3 sit at
                    // +0.8, +1.6 and +2.4, item 4 sits 0.5 below item 0, and item 5 sits 0.8 right
                    // of item 4.
                    for (int j = 0; j < ((Ist.Count % Num) == 0 ? Ist.Count / Num : Ist.Count / Num + 1); j++)
                    {
                        if (j * Num != 0)
                        {
                            Ist[j * Num].transform.position = Ist[j * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        for (int i = 1 + j * Num; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        else
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
    }

    /// <summary>
    /// 一行多列（x坐标不变） 或者  一列多行（y坐标不变）时 的 操作
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Chains items in one row or one column from the first item's position, each ObjdistanceX
        // or ObjdistanceY beyond the previous one.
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
                default:
                    break;
            }
        }
        else
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
    }

    /// <summary>
    /// 按钮中间对齐(可用的对齐方式，横向对齐（只）)
    /// Obj 目标个数
    /// distance间距
    /// IsTween是否加tween
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        // Spreads items that start at one shared point symmetrically around it. Shifts are
        // relative to the current positions, so a second call would shift them again. A single
        // item is left where it is, and with IsTween each move animates over 1 s along the chosen
        // axis only.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    //首先对极端进行判定
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    // Even count: the two middle items sit half a spacing from the centre, and
                    // each further item one spacing more. Eight items at spacing 1.3 end at -4.55,
                    // -3.25, -1.95, -0.65, 0.65, 1.95, 3.25, 4.55.
                    if (Ist.Count % 2 == 0)//偶数判定
                    {
                        float distanceIsCorrect = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)//左半边的坐标值
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - distanceIsCorrect, "time", 1, "easeType", iTween.EaseType.easeOutExpo));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - distanceIsCorrect, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                distanceIsCorrect += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - distanceIsCorrect, "easeType", iTween.EaseType.easeOutExpo, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - distanceIsCorrect, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                distanceIsCorrect += Objdistance;
                            }
                        }
                        distanceIsCorrect = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)//右半边的坐标
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + distanceIsCorrect, "easeType", iTween.EaseType.easeOutExpo, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + distanceIsCorrect, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                distanceIsCorrect += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + distanceIsCorrect, "easeType", iTween.EaseType.easeOutExpo, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + distanceIsCorrect, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                distanceIsCorrect += Objdistance;
                            }
                        }
                    }
                    else//奇数判定
                    {
                        // Odd count: the middle item stays put and the others step out one spacing
                        // at a time; 5 items at spacing 1 end at -2, -1, 0, 1, 2.
                        float distanceIsCorrect = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)//左半边的坐标
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - distanceIsCorrect, "easeType", iTween.EaseType.easeOutExpo, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - distanceIsCorrect, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            distanceIsCorrect += Objdistance;
                        }
                        distanceIsCorrect = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)//右半边的坐标
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + distanceIsCorrect, "easeType", iTween.EaseType.easeOutExpo, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + distanceIsCorrect, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            distanceIsCorrect += Objdistance;
                        }
                    }
                    break;
                // Same layout along y, with lower indices moving down and higher ones moving up.
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    if (Ist.Count % 2 == 0)//偶数判定
                    {
                        float distanceIsCorrect = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)//上半边的坐标值
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - distanceIsCorrect, "time", 1, "easeType", iTween.EaseType.easeOutExpo));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - distanceIsCorrect, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                distanceIsCorrect += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - distanceIsCorrect, "easeType", iTween.EaseType.easeOutExpo, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - distanceIsCorrect, Ist[i].transform.position.z);
                                }
                                distanceIsCorrect += Objdistance;
                            }
                        }
                        distanceIsCorrect = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)//下半边的坐标
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + distanceIsCorrect, "easeType", iTween.EaseType.easeOutExpo, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + distanceIsCorrect, Ist[Ist.Count / 2].transform.position.z);
                                }
                                distanceIsCorrect += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + distanceIsCorrect, "easeType", iTween.EaseType.easeOutExpo, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + distanceIsCorrect, Ist[i].transform.position.z);
                                }
                                distanceIsCorrect += Objdistance;
                            }
                        }
                    }
                    else//奇数判定
                    {
                        float distanceIsCorrect = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)//上半边的坐标
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - distanceIsCorrect, "easeType", iTween.EaseType.easeOutExpo, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - distanceIsCorrect, Ist[i].transform.position.z);
                            }
                            distanceIsCorrect += Objdistance;
                        }
                        distanceIsCorrect = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)//下半边的坐标
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + distanceIsCorrect, "easeType", iTween.EaseType.easeOutExpo, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + distanceIsCorrect, Ist[i].transform.position.z);
                            }
                            distanceIsCorrect += Objdistance;
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        else
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
    }


    /// <summary>
    /// 选择类型时候的 回退方式
    /// </summary>
    private void RedoCurrentTest()
    {
        // Ignored while an animation runs. Otherwise rebuilds the current test with the test
        // marked not correct and without appending the common values again.
        if (!m_duringAnimation)
        {
            m_IsFusion = false;
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }
    //IOS的点击方式为 1 单击按钮内容 获取到对应的文字来显示  或者  2 单击按下按钮内容 和 单击按下任意按钮 获取对应文字显示	
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet input: a button is chosen on release, and only if it was pressed first and the
        // pointer did not leave it in between.
        switch (eventString)
        {
            case "enter":
                break;
            case "exit":
                // Leaving the pressed button cancels its press and clears its highlight.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsClickButton == m_buttonName)
                {
                    m_IsClickButton = null;
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                    m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
                }
                break;
            case "down":
                // Pressing the confirm button does nothing here; pressing a select button marks it
                // as pending and highlights it.
                if (sender == p_iOSConfirmButton)
                {
                }
                else if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                {
                    m_IsClickButton = m_buttonName;//交代是否为单击作用对象
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(80, 150, 255, 255);
                }
                break;
            case "up":
                // Releasing a pending press commits the pick exactly like a desktop click. Input
                // is blocked, the number is read through the button's index name, and ClickEvent
                // and ProduceSelectText run 0.2 s later.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsClickButton != null)
                {
                    m_IsClickButton = null;//交代是否为单击作用对象
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(80, 150, 255, 255);
                    m_duringAnimation = true;
                    m_CurrentButtonNum = m_SelectButtonIst[int.Parse(m_buttonName.name)].transform.Find("Text").GetComponent<TextMesh>().text;
                    Invoke("ClickEvent", 0.2f);
                    Invoke("ProduceSelectText", 0.2f);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 重载函数，进行安卓和IOS点击方式控制switch
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is dropped entirely during animations, so m_buttonName cannot change between a
        // click and the delayed calls that use it.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        // Redo is handled here, before the status bar filter below.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Events from status bar children stop here, after the redo check above.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // The confirm button never becomes m_buttonName, so later tablet events still refer to the
        // select button.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        // Desktop input highlights a button on hover and picks it on press; tablets go through
        // iOSMouseActions instead.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(80, 150, 255, 255);
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
                    }
                    break;
                case "down":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(80, 150, 255, 255);
                        // Blocks further input and captures the number before the 0.2 s delay.
                        m_duringAnimation = true;
                        m_CurrentButtonNum = m_SelectButtonIst[int.Parse(m_buttonName.name)].transform.Find("Text").GetComponent<TextMesh>().text;
                        Invoke("ClickEvent", 0.2f);
                        Invoke("ProduceSelectText", 0.2f);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 点击事件引起状态变化，灰调，背景重铺黑色允许游戏最终黑屏效果
    /// </summary>
    void ClickEvent()
    {
        // Clears the highlight and disables the collider, so the button cannot be picked again on
        // this panel. It also dims the button's text and background to alpha 0.4 after 0.5 s.
        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
        m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
        iTween.ColorTo(m_buttonName.transform.Find("Text").gameObject, iTween.Hash("a", 0.4f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ColorTo(m_buttonName.transform.Find("Idle").gameObject, iTween.Hash("a", 0.4f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
    }

    void ResetAllSelectState()
    {
        // Undoes ClickEvent on every button: collider on, Idle shown, Enter hidden, and alpha set
        // back to 1 at once with a zero-time tween.
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            m_SelectButtonIst[i].transform.Find("Idle").gameObject.SetActive(true);
            m_SelectButtonIst[i].transform.Find("Enter").gameObject.SetActive(false);
            m_SelectButtonIst[i].GetComponent<BoxCollider2D>().enabled = true;

            iTween.ColorTo(m_SelectButtonIst[i].transform.Find("Text").gameObject, iTween.Hash("a", 1, "time", 0, "easetype", iTween.EaseType.easeOutExpo));
            iTween.ColorTo(m_SelectButtonIst[i].transform.Find("Idle").gameObject, iTween.Hash("a", 1, "time", 0, "easetype", iTween.EaseType.easeOutExpo));
        }
    }

    /// <summary>
    /// 选中按钮移动
    /// 传入 目标列表和 移动目标坐标的列表，以及是否需要整合到一次动画依次动画
    /// 每个列表（选择框按钮，自己本身列表，目标类型决定）创建列表， 然后按照对应的目标动画
    /// 这里也说明每个列表决定依次移动还是多个一起移动，目标位置确定在selectButton最下面的板上
    /// </summary>
    IEnumerator MoveSelectTargetList(List<GameObject> Ist, List<GameObject> targetIst, bool Istogether, string function)
    {
        // Yields once, then starts one tween per item toward the target with the same index, so
        // targetIst needs at least as many entries as Ist. In the together mode every move starts
        // after 0.2 s; otherwise the delays grow 0.2, 0.4, 0.6 and so on.
        yield return new WaitForSeconds(0);
        m_MoveDelayTime = 0;
        for (int i = 0; i < Ist.Count; i++)
        {
            if (Istogether)
            {
                m_MoveDelayTime = 0.2f;
            }
            else
            {
                m_MoveDelayTime = m_MoveDelayTime + 0.2f;
            }
            // Only the last item's tween calls back the named method on this object. In the
            // together mode all moves share the same delay and duration, so the callback fires as
            // the whole group lands.
            if (i == Ist.Count - 1)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 0.8f, "delay", m_MoveDelayTime, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", function, "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 0.8f, "delay", m_MoveDelayTime, "easetype", iTween.EaseType.easeOutExpo));
            }
        }
    }

    void ProduceSelectText()
    {
        // Creates the dropped text over the clicked button's label, adds it to the list of the
        // active panel, and judges it immediately.
        Vector3 tempVec = m_buttonName.transform.Find("Text").position;
        InitTargetText(ref m_SelectText, tempVec, m_CurrentButtonNum, m_TextInitialColor);
        m_SelectText.GetComponent<TextMesh>().fontSize = m_CurrentTextSize;
        // Assigns 25 through the SetSortingOrder component, above the 20 used by the player and by
        // the platform while the buttons are reset.
        m_SelectText.GetComponent<SetSortingOrder>().sortingOrder = 25;

        if (m_CurrentSelectType == 0)
        {
            m_FristNumberArrangeIst.Add(m_SelectText);
            JudgeResult(m_FristNumberArrangeIst, m_FristRightNumbersIsts[m_currentTest], m_FristPanelDotArrangeIst);
        }
        else if (m_CurrentSelectType == 1)
        {
            m_SecondNumberArrangeIst.Add(m_SelectText);
            JudgeResult(m_SecondNumberArrangeIst, m_SecondRightNumbersIsts[m_currentTest], m_SecondPanelDotArrangeIst);
        }
        else if (m_CurrentSelectType == 2)
        {
            m_PublicNumberArrangeIst.Add(m_SelectText);
            JudgeResult(m_PublicNumberArrangeIst, m_PublicRightNumbersIsts[m_currentTest], m_PublicPanelDotArrangeIst);
        }

    }


    /// <summary>
    /// 在进行条件填空的时候使用
    /// 公有数，判断条件必须为 正确数组中的最值
    /// 其他情况，因为公倍数的关系， 在一组因式中的一个公倍数（因数）会出现在不同的列表当中，只有消失在表面才能正确，这样更公平些
    /// </summary>
    void JudgeResult(List<GameObject> Ist, List<int> ContrastIst, List<GameObject> MoveTargetIst)
    {
        // Checks only the newest text, which is last in the list because ProduceSelectText has
        // just appended it.
        bool isCorrect = false;
        // In the strict common mode the pick must equal the smallest value of the sorted list
        // (multiples) or its largest (factors).
        if (m_ResultTypes[m_currentTest] == 1 && m_CurrentSelectType == 2)//共有数的决断需求
        {
            BubblingArrange(ContrastIst);
            if (m_LevelTypes[m_currentTest] == 0)
            {
                if (int.Parse(Ist[Ist.Count - 1].GetComponent<TextMesh>().text) == ContrastIst[0])
                {
                    isCorrect = true;
                }
            }
            else if (m_LevelTypes[m_currentTest] == 1)
            {
                if (int.Parse(Ist[Ist.Count - 1].GetComponent<TextMesh>().text) == ContrastIst[ContrastIst.Count - 1])
                {
                    isCorrect = true;
                }
            }
        }
        else//正常遍历
        {
            // Otherwise any value in the correct list counts; after fusion this includes the
            // common values on the number panels.
            for (int i = 0; i < ContrastIst.Count; i++)
            {
                if (int.Parse(Ist[Ist.Count - 1].GetComponent<TextMesh>().text) == ContrastIst[i])
                {
                    isCorrect = true;
                    break;
                }
            }
        }

        if (isCorrect)
        {
            m_currentTestIsCorrect = true;
            m_CurrentTimes++;
            m_IsFusion = true;
            // Sorts all texts on the panel by value before the move, so they land on the dots in
            // ascending order; e.g. picking 12 and then 2 puts 2 on the first dot.
            BubblingArrange(Ist);
            StartCoroutine(MoveSelectTargetList(Ist, MoveTargetIst, true, "RightMoveAfter"));
        }
        else
        {
            m_currentTestIsCorrect = false;
            m_IsFusion = false;
            // A wrong pick keeps input blocked. The text still moves to its dot, then after 2.2 s
            // drops to just above the ground and doubles in size, ending in InvokeFinish.
            StartCoroutine(MoveSelectTargetList(Ist, MoveTargetIst, true, "ErrorMoveAfter"));
            m_CurrentText = Ist[Ist.Count - 1];//记录文字的索引，死的时候告诉玩家哪个数错了
            iTween.MoveTo(m_CurrentText, iTween.Hash("y", m_Ground.transform.position.y + 0.275f, "time", 1, "delay", 2.2f, "easetype", iTween.EaseType.easeInOutBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
            iTween.ScaleTo(m_CurrentText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 2.2f, "easetype", iTween.EaseType.easeOutExpo));
        }
    }

    /// <summary>
    /// 匹配正确之后的响应， 目标面板再次规置 以及 下次匹配目标的启用还是 调用完结函数。
    /// 知道自己匹配了几个对的之后的该做的操作
    /// </summary>
    void RightMoveAfter()
    {
        // Colours the newest text as right. It then closes the panel once enough picks are made,
        // closes the strict common panel after its single pick, or re-enables input for another
        // pick.
        m_SelectText.GetComponent<TextMesh>().color = m_TextRightColor;
        if (m_CurrentTimes >= m_CurrentRightTimes)
        {
            if (m_CurrentSelectType == 0)
            {
                SetTargetPanel(m_FristNumberTargetPanel, m_TargetPanelIdleColor);
                m_FristNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
            }
            else if (m_CurrentSelectType == 1)
            {
                SetTargetPanel(m_SecondNumberTargetPanel, m_TargetPanelIdleColor);
                m_SecondNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
            }
            else if (m_CurrentSelectType == 2)
            {
                SetTargetPanel(m_PublicNumberTargetPanel, m_TargetPanelIdleColor);
                m_PublicNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
            }
            JudgeSelectType();
        }
        else if (m_ResultTypes[m_currentTest] == 1 && m_CurrentSelectType == 2 && m_CurrentTimes == 1)//共有数
        {
            // In the strict common mode one correct pick finishes the panel.
            SetTargetPanel(m_PublicNumberTargetPanel, m_TargetPanelIdleColor);
            m_PublicNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
            JudgeSelectType();
        }
        else
        {
            m_duringAnimation = false;
        }
    }

    /// <summary>
    /// 判断是否为正整数类型   如果不是为任意数 切换匹配模板到 第二个模板上
    /// </summary>
    void JudgeSelectType()
    {
        // One-number tests end after their only panel. Two-number tests advance the panel index: 1
        // resets the buttons and then activates the second panel, 2 slides both panels aside and
        // brings in the common panel, and 3 ends the test.
        if (m_OperationTypes[m_currentTest] == 0)
        {
            InvokeFinish();
        }
        else if (m_OperationTypes[m_currentTest] == 1)
        {
            m_CurrentSelectType = m_CurrentSelectType + 1;
            if (m_CurrentSelectType == 1)
            {
                AmendSelectButtonState();
            }
            else if (m_CurrentSelectType == 2)
            {
                // Moves the first panel and its texts 1.5 to the left and fades them to alpha 0.6.
                // The second panel mirrors this to the right, clearing room in the centre.
                iTween.MoveBy(m_FristNumberTargetPanel, iTween.Hash("x", -1.5, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
                iTween.ColorTo(m_FristNumberTargetPanel, iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.5f));
                for (int i = 0; i < m_FristNumberArrangeIst.Count; i++)
                {
                    iTween.MoveBy(m_FristNumberArrangeIst[i], iTween.Hash("x", -1.5, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
                    iTween.ColorTo(m_FristNumberArrangeIst[i], iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.5f));
                }

                iTween.MoveBy(m_SecondNumberTargetPanel, iTween.Hash("x", 1.5, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
                iTween.ColorTo(m_SecondNumberTargetPanel, iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.5f));
                for (int i = 0; i < m_SecondNumberArrangeIst.Count; i++)
                {
                    iTween.MoveBy(m_SecondNumberArrangeIst[i], iTween.Hash("x", 1.5, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
                    iTween.ColorTo(m_SecondNumberArrangeIst[i], iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.5f));
                }
                // The 1 s wait matches the slide's 0.5 s delay plus its 0.5 s duration.
                Invoke("ProducePublicPanel", 1);
            }
            else if (m_CurrentSelectType == 3)
            {
                Invoke("InvokeFinish", 0.5f);
            }
        }
    }

    void ProducePublicPanel()
    {
        // The caption reads common numbers, or in the strict mode least common multiple or
        // greatest common factor. The panel drops in from y 7.5, and then the button reset chain
        // runs.
        string m_Str = string.Empty;
        if (m_ResultTypes[m_currentTest] == 0)
        {
            m_Str = "共有数";
        }
        else if (m_ResultTypes[m_currentTest] == 1)
        {
            if (m_LevelTypes[m_currentTest] == 0)
            {
                m_Str = "最小公倍数";
            }
            else if (m_LevelTypes[m_currentTest] == 1)
            {
                m_Str = "最大公因数";
            }
        }
        InitTargetPanel(ref m_PublicNumberTargetPanel, m_ResultTargetPanelGoalDot.transform.position, m_TargetPanelCurrentColor, m_Str, m_PublicPanelDotArrangeIst);
        if (m_PublicNumberTargetPanel)
            iTween.MoveFrom(m_PublicNumberTargetPanel, iTween.Hash("y", 7.5f, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutQuart, "oncomplete", "AmendSelectButtonState", "oncompletetarget", gameObject));
        else
            Debug.Log("初始化失败不存在 公有面板");
    }

    void AmendSelectButtonState()
    {
        // First step of a chain (this method, then Two, Three, Four and End), where each step is
        // started by the last button's tween. The buttons rise 0.3, drop 1.2, rise 1.2 and drop
        // 0.3, a net change of zero.
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            if (i == m_SelectButtonIst.Count - 1)
            {
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", 0.3f, "speed", 3, "delay", 0.5f, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "AmendState_Two", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", 0.3f, "speed", 3, "delay", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
            }
        }
    }

    void AmendState_Two()
    {
        // Raises the platform and the ground to order 20 before the buttons drop 1.2.
        SetPlatformLayer(20);
        m_Ground.GetComponent<SpriteRenderer>().sortingOrder = 20;
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            if (i == m_SelectButtonIst.Count - 1)
            {
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", -1.2f, "speed", 3, "delay", 0, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "AmendState_Three", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", -1.2f, "speed", 3, "delay", 0, "easetype", iTween.EaseType.easeOutExpo));
            }
        }
    }

    void AmendState_Three()
    {
        // The buttons are reset while lowered, then rise 1.2 after 0.5 s.
        ResetAllSelectState();
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            if (i == m_SelectButtonIst.Count - 1)
            {
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", 1.2f, "speed", 3, "delay", 0.5f, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "AmendState_Four", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", 1.2f, "speed", 3, "delay", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
            }
        }
    }

    void AmendState_Four()
    {
        // Restores order 2 for the platform and the ground before the final 0.3 drop back to the
        // starting height.
        SetPlatformLayer(2);
        m_Ground.GetComponent<SpriteRenderer>().sortingOrder = 2;
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            if (i == m_SelectButtonIst.Count - 1)
            {
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", -0.3f, "speed", 3, "delay", 0, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "AmendState_End", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveBy(m_SelectButtonIst[i], iTween.Hash("y", -0.3f, "speed", 3, "delay", 0, "easetype", iTween.EaseType.easeOutExpo));
            }
        }
    }

    void AmendState_End()
    {
        // Re-enables input and activates the panel matching the new index, resetting its pick
        // counter.
        m_duringAnimation = false;
        if (m_CurrentSelectType == 1)
        {
            InitAssistDate(m_CurrentSelectType);
            SetTargetPanel(m_SecondNumberTargetPanel, m_TargetPanelCurrentColor);
            m_SecondNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(true);
        }
        else if (m_CurrentSelectType == 2)
        {
            InitAssistDate(m_CurrentSelectType);
            SetTargetPanel(m_PublicNumberTargetPanel, m_TargetPanelCurrentColor);
            m_PublicNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(true);
        }
    }

    void ErrorMoveAfter()
    {
        // Marks the newest text red, sets the active panel to idle and shows its Error marker;
        // input stays blocked until the test ends.
        m_SelectText.GetComponent<TextMesh>().color = m_TextErrorColor;
        if (m_CurrentSelectType == 0)
        {
            SetTargetPanel(m_FristNumberTargetPanel, m_TargetPanelIdleColor);
            m_FristNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
            m_FristNumberTargetPanel.transform.Find("Error").gameObject.SetActive(true);
        }
        else if (m_CurrentSelectType == 1)
        {
            SetTargetPanel(m_SecondNumberTargetPanel, m_TargetPanelIdleColor);
            m_SecondNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
            m_SecondNumberTargetPanel.transform.Find("Error").gameObject.SetActive(true);
        }
        else if (m_CurrentSelectType == 2)
        {
            SetTargetPanel(m_PublicNumberTargetPanel, m_TargetPanelIdleColor);
            m_PublicNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
            m_PublicNumberTargetPanel.transform.Find("Error").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 回退本地加上 延时finish
    /// </summary>
    void InvokeFinish()
    {
        // Dims the common panel, if one exists, and every button to alpha 0.6, then calls Finish
        // 1.5 s later.
        if (m_PublicNumberTargetPanel)
        {
            iTween.ColorTo(m_PublicNumberTargetPanel, iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.5f));
        }
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            iTween.ColorTo(m_SelectButtonIst[i], iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 0.5f));
        }
        Invoke("Finish", 1.5f);
    }

    void Finish()
    {
        // Shows the player, then reports the result. A success advances m_currentTest and passes
        // on the progress; a failure places the beacon on the wrong text.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;
            // Progress after the third correct test is 3 / 7, about 0.43; after the seventh it is
            // 1.
            float m_Proportion = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(m_Proportion);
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
    /// 错误时候，展现错误信息
    /// </summary>
    void FailedEffect()
    {
        // Relies on m_CurrentText, which only a wrong pick in JudgeResult sets.
        p_beaconMiddle.transform.position = m_CurrentText.transform.position;
    }

    void ClearALLTarget()
    {
        // Destroys everything BuildSectionUI spawns; texts and buttons go with their group
        // parents. The null checks allow a call before anything was built.
        if (m_Platform != null)
        {
            Destroy(m_Platform);
        }
        if (m_BlackCanvas != null)
        {
            Destroy(m_BlackCanvas);
        }
        if (m_FristNumberTargetPanel != null)
        {
            Destroy(m_FristNumberTargetPanel);
        }
        if (m_SecondNumberTargetPanel != null)
        {
            Destroy(m_SecondNumberTargetPanel);
        }
        if (m_PublicNumberTargetPanel != null)
        {
            Destroy(m_PublicNumberTargetPanel);
        }
        if (m_SelectText != null)
        {
            Destroy(m_SelectText);
        }
        if (m_SelectButtonGroup != null)
        {
            Destroy(m_SelectButtonGroup);
        }
        if (m_TargetPanelGroup != null)
        {
            Destroy(m_TargetPanelGroup);
        }
        if (m_TextGroup != null)
        {
            Destroy(m_TextGroup);
        }
        // The lists of destroyed objects are cleared so the next build starts empty; the per-test
        // number lists are kept.
        m_SelectButtonIst.Clear();
        m_FristNumberArrangeIst.Clear();
        m_SecondNumberArrangeIst.Clear();
        m_PublicNumberArrangeIst.Clear();
        m_FristPanelDotArrangeIst.Clear();
        m_SecondPanelDotArrangeIst.Clear();
        m_PublicPanelDotArrangeIst.Clear();
    }
    protected override void NewTest()
    {
        // Resets the per-attempt state and rebuilds the scene for m_currentTest from the data
        // generated in Start.
        ClearALLTarget();
        m_duringAnimation = false;
        m_CurrentButtonNum = string.Empty;
        m_IsClickButton = null;
        m_CurrentSelectType = 0;
        m_CurrentTimes = 0;
        m_CurrentRightTimes = 0;
        m_MoveDelayTime = 0;
        BuildSectionUI();
    }
}
