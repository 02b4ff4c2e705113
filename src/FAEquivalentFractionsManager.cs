/*
 * Runs one equivalent-fractions section. Start loads the prefabs, sets fonts on them, lays out the
 * ground and the reference dots, and builds the numbers for every test up front. BuildSectionUI
 * then creates the scene for the current test. On level 0 the user picks an empty box, a
 * denominator button and a numerator slice, and must find m_RightCounts fractions equal to the
 * reference fraction; higher levels ask for one fraction that, added to a fixed addend, makes one
 * whole. Pointer events go through MouseActions, either a tablet press-and-release path or a
 * hover-and-click path, and both steer the shared flags m_IsSelectTargetClick,
 * m_IsSelectButtonClick and m_duringAnimation. Picking a numerator starts an iTween callback chain
 * that ends in JudgeResult, which either reopens the boxes through FinishState and InitState or
 * scores the test through InvokeFinish and Finish.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads inherited SectionManager members such as p_assetBundle, p_player, p_redo, p_statusBar,
/// p_iOSConfirmButton, p_beaconMiddle and p_blocked, but never assigns any of them here.
/// </summary>
public class FAEquivalentFractionsManager : SectionManager
{
    /// <summary>
    /// Play means answers are being collected for the current test. Finish only ever appears as a
    /// next state, which FinishState turns into the closing effects. None marks a test that has not
    /// started yet or has just been closed.
    /// </summary>
    enum LevelState
    {
        None,
        Play,
        Finish
    }

    #region Base Methods
    /// <summary>
    /// Current state, read by InitState to tell the first build of a test (None) from a return
    /// after a correct answer (Play).
    /// </summary>
    private LevelState m_LevelState;
    /// <summary>
    /// State that FinishState acts on. It is copied into m_LevelState at the end of FinishState.
    /// </summary>
    private LevelState m_NextLevelState;
    /// <summary>
    /// Fonts are set on the prefabs before anything is instantiated. InitBackGround runs before
    /// BuildSectionUI because it fills m_targetBorderY and the slice-height table.
    /// InitGameVariables also runs before it because the builders index per-test arrays with
    /// m_currentTest.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        // Must be zero before BuildSectionUI, because InitAllDot only looks up the dot objects
        // when the test index is 0.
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
    /// Each name is an asset name inside p_assetBundle. LoadAsset returns null for a name it cannot
    /// find, and the later Instantiate and Find calls would then fail.
    /// </summary>
    protected override void LoadAssetBundle()
    {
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
    /// <summary>
    /// Changes the prefab assets themselves, so every copy instantiated afterwards already carries
    /// the font. The MeshRenderer gets the font's own material because a TextMesh draws its glyphs
    /// from that material's texture.
    /// </summary>
    void InitAllfont()
    {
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
    /// Reuses the scene object named "Background" and only swaps its sprite. Sorting order 0 keeps
    /// it behind everything else.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        float backgroundY = 6; //框体y值
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        //如果背景带遮挡工具栏
        if (BG.transform.Find("Top") != null)
        {
            // The overlay uses sorting order 90, which draws it above the player (20) and above
            // the boxes.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // A local y of 6 minus half the sprite height puts the overlay's top edge at local y
            // 6; for example, an extent of 1 puts its centre at 5.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6f - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    /// <summary>
    /// Sets up the scene objects that live through every test: ClearALLTarget never destroys the
    /// ground, the dot holder or the background.
    /// </summary>
    void InitBackGround()
    {
        float backgroundY = 6; //边界y值
        ChangeBackGround(m_BackGroundPrefab);

        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Ground";
        // Moving the ground up by half the height of its Target sprite lands that sprite's lower
        // edge on y −6, if the sprite is centred on the ground's origin.
        m_Ground.transform.position = new Vector3(0, -backgroundY + m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        // Raises the Lawn by the same half height, so it sits at the top edge of the Target
        // sprite.
        m_Ground.transform.Find("Lawn").localPosition = new Vector3(0, m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        m_FunctionDot = Instantiate(m_FunctionDotPrefab);
        m_FunctionDot.name = "FunctionDot";
        // At the origin, the local offsets that InitAllDot gives the child dots are measured from
        // world zero.
        m_FunctionDot.transform.position = Vector3.zero;

        // The rim size of the box prefab is the box width and height; every box height and slice
        // height below is derived from m_targetBorderY.
        m_targetBorderX = m_SelectTargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_SelectTargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.y;
        CalculateAllTargetSize(m_targetBorderY);
    }
    /// <summary>
    /// Builds a table whose index is a denominator and whose entry is the height of one 1/d slice
    /// of a box of height Size; index 0 holds 0 so that index and denominator line up. For example,
    /// Size 3 gives 0, 3, 1.5, 1, 0.75 and so on up to 3/11. The table is appended without
    /// clearing, so it must be built only once (Start does this). Any denominator used as an index
    /// must stay below m_TargetCountMax.
    /// </summary>
    void CalculateAllTargetSize(float Size)
    {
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
    protected override void InitGameVariables()
    {       
        // Must run first because it sets m_maxTest, which sizes every array allocated below.
        ManageLevelCount();

        m_LevelTypes = new int[m_maxTest];
        m_RightCounts = new int[m_maxTest];
        m_TargetNumber_Denominator = new int[m_maxTest];
        m_TargetNumber_Numerator = new int[m_maxTest];
        m_Denominator_IncludeTargetIst = new List<int>[m_maxTest];
        m_AddendTargetNumber_Denominator = new int[m_maxTest];
        m_AddendTargetNumber_Numerator = new int[m_maxTest];

        // Loop flag for the redraw loop in the addition branch.
        bool IsExist = false;
        for (int i = 0; i < m_maxTest; i++)
        {
            switch (m_currentLevel)
            {
                // Level 0 uses type 1 tests: find fractions equal to a given reference fraction.
                case 0:
                    m_LevelTypes[i] = 1;
                    // With m_maxTest at 2, test 0 asks for three fractions equal to 1/1 and test 1
                    // asks for four equal to 1/2. ManageSelectDenominator splits its button ranges
                    // at the same halfway point.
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

                    // m_DenominatorRandomIst is shared scratch that is refilled for every test. It
                    // is copied into a list owned by this test before the next iteration clears
                    // it.
                    ManageSelectDenominator(i);
                    m_Denominator_IncludeTargetIst[i] = new List<int>();
                    for (int j = 0; j < m_DenominatorRandomIst.Count; j++)
                    {
                        m_Denominator_IncludeTargetIst[i].Add(m_DenominatorRandomIst[j]);
                    }

                    break;
                // Levels 1 to 3 use type 2 tests: one answer which, added to the addend, must make
                // the whole 1/1.
                default:
                    m_LevelTypes[i] = 2;
                    m_RightCounts[i] = 1;
                    ManageSelectDenominator(i);
                    m_TargetNumber_Denominator[i] = 1;
                    m_TargetNumber_Numerator[i] = 1;

                    IsExist = true;
                    // Redraws a random denominator until one is accepted. Test 0 takes the first
                    // draw. Later tests reject a value equal to m_TargetNumber_Denominator[i - 1]
                    // and draw again.
                    while (IsExist)
                    {
                        TempAddendTargetNumber_Denominator = Random.Range(0, m_DenominatorRandomIst.Count);
                        if (i == 0)
                        {
                            m_AddendTargetNumber_Denominator[i] = m_DenominatorRandomIst[TempAddendTargetNumber_Denominator];
                            IsExist = false;
                        }
                        else
                        {
                            if (m_DenominatorRandomIst[TempAddendTargetNumber_Denominator] != m_TargetNumber_Denominator[i - 1])
                            {
                                m_AddendTargetNumber_Denominator[i] = m_DenominatorRandomIst[TempAddendTargetNumber_Denominator];
                                IsExist = false;
                            }
                        }
                    }                   

                    // With a right count of 1, every numerator from 1 to d−1 passes, because d
                    // itself is in the list. For example, d=4 gives {1, 2, 3}, so the addend is
                    // always a proper fraction.
                    CalculateRandom_Numerator(m_RightCounts[i], m_AddendTargetNumber_Denominator[i]);
                    // The integer overload of Random.Range excludes its upper bound, so any index
                    // of the candidate list can be drawn.
                    m_AddendTargetNumber_Numerator[i] = m_NumeratorRandomIst[Random.Range(0, m_NumeratorRandomIst.Count)];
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
    /// Reads the level from GameController and sets how many tests it has: 2, 8, 6 or 4 for levels
    /// 0 to 3. Any other level only logs an error and leaves m_maxTest unchanged.
    /// </summary>
    void ManageLevelCount()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        switch (m_currentLevel)
        {
            case 0:
                m_maxTest = 2;
                break;
            case 1:
                m_maxTest = 8;
                break;
            case 2:
                m_maxTest = 6;
                break;
            case 3:
                m_maxTest = 4;
                break;
            default:
                Debug.LogError("关卡选择超范围！！！");
                break;
        }
    }
    /// <summary>
    /// Fills the shared list with the denominators offered as buttons. Level 0 offers 1–5 in its
    /// first half of tests and 2–8 in its second half; level 1 offers 2–5, level 2 offers 6–9 and
    /// level 3 offers 4–8. Any other level leaves the list empty. Every value is also used as an
    /// index into the slice table, so it must stay below 12.
    /// </summary>
    void ManageSelectDenominator(int CurrentNum)
    {
        m_DenominatorRandomIst.Clear();
        switch (m_currentLevel)
        {
            case 0:             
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
            case 1:
                m_DenominatorRandomIst.Add(2);
                m_DenominatorRandomIst.Add(3);
                m_DenominatorRandomIst.Add(4);
                m_DenominatorRandomIst.Add(5);
                break;
            case 2:
                m_DenominatorRandomIst.Add(6);
                m_DenominatorRandomIst.Add(7);
                m_DenominatorRandomIst.Add(8);
                m_DenominatorRandomIst.Add(9);
                break;
            case 3:
                for (int i = 4; i < 9; i++)
                {
                    m_DenominatorRandomIst.Add(i);
                }
                break;
        }
    }
    /// <summary>
    /// For each numerator i from 1 to d, counts the denominators D in the list for which D×i/d is
    /// whole, meaning i/d can also be written over D. A numerator is kept when that count reaches
    /// CurrentNum. For example, with d=4, the list {2,3,4,5} and i=2, the products are 1, 1.5, 2
    /// and 2.5, so the count is 2.
    /// </summary>
    void CalculateRandom_Numerator(int CurrentNum, int CurrentDenominator)
    {
        float m_result = 0;
        int m_Num = 0;
        m_NumeratorRandomIst.Clear();
        for (int i = 1; i <= CurrentDenominator; i++)
        {
            m_Num = 0;
            for (int j = 0; j < m_DenominatorRandomIst.Count; j++)
            {
                m_result = ((float)m_DenominatorRandomIst[j] / (float)CurrentDenominator) * i;
                // The whole-number test compares the float with its truncation. Because of the i
                // != d condition, the count stays 0 for i equal to d, so the whole is kept only
                // when CurrentNum is 0 or less.
                if ((int)m_result == m_result && i != CurrentDenominator)
                {
                    m_Num++;
                }
            }
            if (m_Num >= CurrentNum)
            {
                m_NumeratorRandomIst.Add(i);
            }
        }
    }
    /// <summary>
    /// The dot objects are looked up only on test 0. They stay cached afterwards because their
    /// parent survives ClearALLTarget.
    /// </summary>
    void InitAllDot()
    {
        if (m_currentTest == 0)
        {
            m_FristTargetGoalDot = m_FunctionDot.transform.Find("FristTargetGoalDot").gameObject;
            m_SelectButtonGoalDot = m_FunctionDot.transform.Find("SelectButtonGoalDot").gameObject;
            m_ErrorGoalDot = m_FunctionDot.transform.Find("ErrorGoalDot").gameObject;
        }
        // Half a box height above the top of the ground's Target sprite, so a box centred on this
        // dot stands on the ground.
        float FristTargetGoalDotY = m_targetBorderY / 2 + m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.max.y;
        m_FristTargetGoalDot.transform.localPosition = new Vector3(-5, FristTargetGoalDotY, 0);
        // The denominator buttons and the pole are placed around this point.
        m_SelectButtonGoalDot.transform.localPosition = new Vector3(0, 3.5f, 0);
    }
    /// <summary>
    /// Order matters. The dots must be placed before anything is positioned from them. The groups
    /// must exist before boxes and buttons are parented to them. The reference box is built before
    /// the empty boxes because both overwrite m_SelectTarget and m_CurrentTargetSideIst. The addend
    /// box is built last, only on addition levels.
    /// </summary>
    protected override void BuildSectionUI()
    {
        InitPlayer();
        InitAllDot();
        InitGroup();
        InitSelectButton();
        InitFristTarget();
        InitAllSelectTarget(m_RightCounts[m_currentTest], m_LevelTypes[m_currentTest]);
        InitFloor();
        // The buttons and the pole stay hidden until a box is hovered or pressed.
        m_SelectButtonGroup.SetActive(false);
        m_Pole.SetActive(false);
        InitState();
        // Only levels above 0 have an addend. The right floor stays hidden until ProduceAugendText
        // shows it.
        if (m_currentLevel > 0)
        {
            InitAddendTarget();
            m_RighFloor.SetActive(false);
        }
    }

    /// <summary>
    /// The player stays hidden until Finish. Sorting order 20 draws it above the boxes but under
    /// the top overlay.
    /// </summary>
    void InitPlayer()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
    }
    /// <summary>
    /// MouseActions tells what was hit by comparing the parent's name with "SelectButtonGroup" or
    /// "SelectTargetGroup", so these names must match. Destroying these roots in ClearALLTarget
    /// removes all their children.
    /// </summary>
    void InitGroup()
    {
        m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        m_SelectButtonGroup.transform.position = Vector3.zero;
        m_SelectTargetGroup = new GameObject("SelectTargetGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;
        m_TextGroup = new GameObject("TextGroup");
        m_TextGroup.transform.position = Vector3.zero;
    }
    /// <summary>
    /// Builds the reference box for the target fraction at the first dot, with visible sides and
    /// slices but no colliders, so it does not react to input.
    /// </summary>
    void InitFristTarget()
    {
        InitSelectTarget(ref m_SelectTarget, m_FristTargetGoalDot.transform.position);
        m_SelectTarget.transform.Find("Floor").gameObject.SetActive(true);
        // The box floor's local y is −h/2 plus the filled height. With h=3, a target of 1/2 gives
        // −1.5 + 1.5 = 0 (mid height) and 1/1 gives 1.5 (the top).
        m_SelectTarget.transform.Find("Floor").localPosition = new Vector3(0, -m_targetBorderY / 2 + m_TargetNumber_Numerator[m_currentTest] * m_TargetSizeIst[m_TargetNumber_Denominator[m_currentTest]]);
        // The label sits 0.75 above the box top; passing true lets a whole number such as 1/1 show
        // as "1".
        InitText(ref m_FractionText, new Vector3(m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.75f, 0), m_TargetNumber_Numerator[m_currentTest], m_TargetNumber_Denominator[m_currentTest], true);
        InitSelectTarget_Side(m_SelectTarget.transform.Find("Side").gameObject, m_TargetNumber_Denominator[m_currentTest], true, true);
        InitSelectTarget_Target(m_SelectTarget.transform.Find("CurrentTarget").gameObject, m_TargetNumber_Numerator[m_currentTest], m_TargetNumber_Denominator[m_currentTest], true, false, m_TargetColor);
    }
    /// <summary>
    /// Builds the addend box two units right of the reference box, in the slot that
    /// InitAllSelectTarget leaves free on type 2 levels. The "+" sign sits 0.5 further right at
    /// label height.
    /// </summary>
    void InitAddendTarget()
    {
        InitSelectTarget(ref m_SelectAddendTarget, new Vector3(m_FristTargetGoalDot.transform.position.x + 2, m_FristTargetGoalDot.transform.position.y, 0));
        InitText(ref m_AddendText, new Vector3(m_FristTargetGoalDot.transform.position.x + 2, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.75f, 0), m_AddendTargetNumber_Numerator[m_currentTest], m_AddendTargetNumber_Denominator[m_currentTest], true);
        InitSignText(ref m_AddendSignText, new Vector3(m_FristTargetGoalDot.transform.position.x + 2 + 0.5f, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.75f, 0), "+");

        InitSelectTarget_Side(m_SelectAddendTarget.transform.Find("Side").gameObject, m_AddendTargetNumber_Denominator[m_currentTest], true, true);
        InitSelectTarget_Target(m_SelectAddendTarget.transform.Find("CurrentTarget").gameObject, m_AddendTargetNumber_Numerator[m_currentTest], m_AddendTargetNumber_Denominator[m_currentTest], true, false, m_AddendTargetColor);
    }
    /// <summary>
    /// Index is the level type, so it shifts the first empty box. With type 1 the boxes start two
    /// units right of the reference box; with type 2 they start four units right, leaving room for
    /// the addend. For example, with dot x at −5 and three boxes, type 1 puts them at −3, −1 and 1.
    /// </summary>
    void InitAllSelectTarget(int Num, int Index)
    {
        for (int i = 0; i < Num; i++)
        {
            // The empty boxes start half a box height higher than the reference box;
            // ClickNumerator later lowers or moves the chosen one.
            InitSelectTarget(ref m_SelectTarget, new Vector3(m_FristTargetGoalDot.transform.position.x + (i + Index) * 2, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2, 0));
            m_SelectTarget.AddComponent<OnMouseAction>();
            m_SelectTarget.AddComponent<BoxCollider2D>();
            // The trigger collider matches the rim size, so the hit area covers the whole box.
            m_SelectTarget.GetComponent<BoxCollider2D>().size = new Vector2(m_targetBorderX, m_targetBorderY);
            m_SelectTarget.GetComponent<BoxCollider2D>().isTrigger = true;
            // Time 0 drops the box to alpha 0.4 at once to show it is unchosen; SelectTarget fades
            // it back to 1.
            iTween.ColorTo(m_SelectTarget, iTween.Hash("a", 0.4f, "time", 0));
            InitNumberPanel(m_SelectTarget);
            // Twelve hidden side marks are created, one for each entry of the slice table. They
            // are not arranged here because index 12 lies past the table's end;
            // ArrangeSelectSmallMark spaces them once a denominator is known.
            InitSelectTarget_Side(m_SelectTarget.transform.Find("Side").gameObject, m_TargetCountMax, false, false);
        }
    }
    /// <summary>
    /// Each button is named with its denominator because the click handlers read the value back
    /// with int.Parse on the name.
    /// </summary>
    void InitSelectButton()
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
            // Local and world coordinates agree because the group sits at the origin. All buttons
            // start on the same point and are then spread out.
            m_SelectButton.transform.localPosition = m_SelectButtonGoalDot.transform.position;
            m_SelectButton.AddComponent<OnMouseAction>();
            m_SelectButtonIst.Add(m_SelectButton);
        }

        // Four buttons 1.2 apart around x 0 end at −1.8, −0.6, 0.6 and 1.8; an odd count keeps its
        // middle button in place.
        CentreArrangeTarget(m_SelectButtonIst, 1.2f, false, ArrangeType.CentreArrangeHorizontal);
    }
    /// <summary>
    /// The box is passed by ref so that the caller's field receives the new box. Its parent
    /// "SelectTargetGroup" is what MouseActions checks to recognise a box.
    /// </summary>
    void InitSelectTarget(ref GameObject Obj, Vector3 Pos)
    {
        Obj = Instantiate(m_SelectTargetPrefab);
        Obj.name = "SelectTarget";
        Obj.transform.parent = m_SelectTargetGroup.transform;
        Obj.transform.localPosition = Pos;
        Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().color = m_SelectTargetRim;
    }
    /// <summary>
    /// Rebuilds the shared m_CurrentTargetSideIst, so after each call it holds only this box's
    /// marks. All marks start at the box bottom (−h/2). Arranging spaces them by the 1/Num slice
    /// height; for example, Num 4 with h=3 gives −1.5, −0.75, 0 and 0.75. Num must be below 12 when
    /// IsArrange is true.
    /// </summary>
    void InitSelectTarget_Side(GameObject Parent, int Num, bool IsShow, bool IsArrange)
    {
        m_CurrentTargetSideIst.Clear();
        for (int i = 0; i < Num; i++)
        {
            m_SelectTargetSide = Instantiate(m_SelectTargetSidePrefab);
            m_SelectTargetSide.name = "SelectTargetSide";
            m_SelectTargetSide.transform.parent = Parent.transform;
            m_SelectTargetSide.transform.localPosition = new Vector3(0, -m_targetBorderY / 2);
            m_SelectTargetSide.GetComponent<SpriteRenderer>().color = m_SelectTargetRim;
            m_SelectTargetSide.SetActive(IsShow);
            m_CurrentTargetSideIst.Add(m_SelectTargetSide);
        }
        if (IsArrange)
        {
            ArrangeTarget(m_CurrentTargetSideIst, 0, m_TargetSizeIst[Num], ArrangeType.OneRowRandomNumVertical);
        }
        // The first mark coincides with the box's bottom edge, so its renderer is hidden. Num must
        // be at least 1 or this index fails.
        m_CurrentTargetSideIst[0].GetComponent<SpriteRenderer>().enabled = false;
    }
    /// <summary>
    /// Creates Num slices named "1" to "Num". The hover and click handlers parse that name as the
    /// numerator and show the slices with list indexes 0 to k−1. The slices stack upward from the
    /// box bottom, each one 1/Denominator of the box tall; for example, three quarter slices with
    /// h=3 start at −1.5, −0.75 and 0.
    /// </summary>
    void InitSelectTarget_Target(GameObject Parent, int Num, int Denominator, bool IsShow, bool IsCollider, Color32 Targetcolor)
    {
        m_CurrentTargetTargetIst.Clear();
        for (int i = 0; i < Num; i++)
        {
            InitTraget(ref m_Target, Denominator, Targetcolor, IsCollider);
            m_Target.name = (i + 1).ToString();
            m_Target.transform.parent = Parent.transform;
            m_Target.transform.localPosition = new Vector3(0, -m_targetBorderY / 2);
            TargetIsShow(m_Target, IsShow);
            m_CurrentTargetTargetIst.Add(m_Target);
        }
        ArrangeTarget(m_CurrentTargetTargetIst, 0, m_TargetSizeIst[Denominator], ArrangeType.OneRowRandomNumVertical);
    }
    /// <summary>
    /// Scales the slice's sprite children vertically to the slice height, and puts its top edge
    /// line at that height and its bottom edge line at 0.
    /// </summary>
    void InitTraget(ref GameObject Obj, int Denominator, Color32 Targetcolor, bool IsCollider)
    {
        Obj = Instantiate(m_TargetPrefab);
        Obj.name = "TargetChild";
        Obj.transform.Find("Target").localScale = new Vector3(1, m_TargetSizeIst[Denominator], 1);
        Obj.transform.Find("Rim").localScale = new Vector3(1, m_TargetSizeIst[Denominator], 1);
        Obj.transform.Find("Side/Top").transform.localPosition = new Vector3(0, m_TargetSizeIst[Denominator], 0);
        Obj.transform.Find("Side/Buttom").transform.localPosition = new Vector3(0, 0, 0);
        Obj.transform.Find("Target").GetComponent<SpriteRenderer>().color = Targetcolor;
        Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().color = m_TargetRimColor;
        Obj.transform.Find("Side/Top").GetComponent<SpriteRenderer>().color = m_TargetRimColor;
        Obj.transform.Find("Side/Buttom").GetComponent<SpriteRenderer>().color = m_TargetRimColor;
        if (IsCollider)
        {
            Obj.AddComponent<BoxCollider2D>();
            // The offset of half the height makes the collider span local y 0 up to the slice
            // height, matching the sprites. It is 1.6 wide.
            Obj.GetComponent<BoxCollider2D>().size = new Vector2(1.6f, m_TargetSizeIst[Denominator]);
            Obj.GetComponent<BoxCollider2D>().offset = new Vector2(0, m_TargetSizeIst[Denominator] / 2);
            Obj.GetComponent<BoxCollider2D>().isTrigger = true;
            Obj.AddComponent<OnMouseAction>();
        }
    }
    /// <summary>
    /// Toggles only the four visual children and not the slice object itself, so a hidden slice
    /// keeps its collider and still receives hover events.
    /// </summary>
    void TargetIsShow(GameObject Obj, bool IsShow)
    {
        Obj.transform.Find("Target").gameObject.SetActive(IsShow);
        Obj.transform.Find("Rim").gameObject.SetActive(IsShow);
        Obj.transform.Find("Side/Top").gameObject.SetActive(IsShow);
        Obj.transform.Find("Side/Buttom").gameObject.SetActive(IsShow);
    }
    /// <summary>
    /// The floor height is the ground top plus the reference fill height. Since the reference box
    /// stands on the ground, the floor lines up with the top of the reference fill; for example,
    /// 1/2 with h=3 gives the ground top plus 1.5.
    /// </summary>
    void InitFloor()
    {
        m_Floor = Instantiate(m_FloorPrefab);
        m_Floor.name = "Floor";
        float FloorY = m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.max.y + m_TargetNumber_Numerator[m_currentTest] * m_TargetSizeIst[m_TargetNumber_Denominator[m_currentTest]];
        m_Floor.transform.position = new Vector3(0, FloorY, 0);
        m_LeftFloor = m_Floor.transform.Find("Left").gameObject;
        m_RighFloor = m_Floor.transform.Find("Right").gameObject;
        m_LeftFloor.transform.localScale = new Vector3(2, 1, 1);
        // The right floor length is 12 minus twice the right count: three answers give 6, one
        // answer gives 10.
        m_RighFloor.transform.localScale = new Vector3(12 - m_RightCounts[m_currentTest] * 2, 1, 1);
        m_LeftFloor.transform.localPosition = new Vector3(-8, 0, 0);
        m_RighFloor.transform.localPosition = new Vector3(8, 0, 0);
    }
    /// <summary>
    /// Puts the panel 0.1 above the box top, with both of its number parts hidden until
    /// RefreshNumberPanel_Denominator fills them in.
    /// </summary>
    void InitNumberPanel(GameObject Parent)
    {
        m_NumberPanel = Instantiate(m_NumberPanelPrefab);
        m_NumberPanel.name = "NumberPanel";
        m_NumberPanel.transform.parent = Parent.transform;
        m_NumberPanel.transform.localPosition = new Vector3(0, m_targetBorderY / 2 + 0.1f, 0);
        m_NumberPanel.transform.Find("Integer").gameObject.SetActive(false);
        m_NumberPanel.transform.Find("Fraction").gameObject.SetActive(false);
        m_NumberPanel.SetActive(false);
    }
    /// <summary>
    /// The ref field is overwritten with the newest label; earlier labels stay under TextGroup
    /// until it is destroyed.
    /// </summary>
    void InitText(ref GameObject obj, Vector3 Pos, int Numerator, int Denominator, bool IsInt)
    {
        obj = Instantiate(m_FractionTextPrefab);
        obj.name = "FractionText";
        obj.transform.parent = m_TextGroup.transform;
        obj.transform.localPosition = Pos;

        // Only reference labels pass true. Answer labels pass false, so an answer such as 4/4
        // still shows as a fraction rather than "1".
        if (IsInt)
        {
            if (Numerator == Denominator)
            {
                obj.transform.Find("Integer").gameObject.SetActive(true);
                obj.transform.Find("Integer").GetComponent<TextMesh>().text = "1";
                obj.transform.Find("Fraction").gameObject.SetActive(false);
            }
            else
            {
                obj.transform.Find("Integer").gameObject.SetActive(false);
                obj.transform.Find("Fraction").gameObject.SetActive(true);
                obj.transform.Find("Fraction/Numerator").GetComponent<TextMesh>().text = Numerator.ToString();
                obj.transform.Find("Fraction/Denominator").GetComponent<TextMesh>().text = Denominator.ToString();
            }
        }
        else
        {
            obj.transform.Find("Integer").gameObject.SetActive(false);
            obj.transform.Find("Fraction").gameObject.SetActive(true);
            obj.transform.Find("Fraction/Numerator").GetComponent<TextMesh>().text = Numerator.ToString();
            obj.transform.Find("Fraction/Denominator").GetComponent<TextMesh>().text = Denominator.ToString();
        }
    }
    /// <summary>
    /// Positioned in world space, unlike InitText, which sets a local position under TextGroup.
    /// </summary>
    void InitSignText(ref GameObject TextTarget, Vector3 TextPos, string TextNum)
    {
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
    }
    #endregion

    #region ArrangeTarget

    /// <summary>
    /// Chooses the layout rule in the Arrange methods. Each method handles only some of the values
    /// and leaves positions untouched for the rest.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal, // 列表一行随机数量水平排列
        OneRowRandomNumVertical, //列表一行随机数量垂直排列

        CentreArrangeHorizontal, //中心水平分列
        CentreArrangeVertical, //中心垂直分列

        MoreRowFixedNumHorizontal, //更多行固定数量水平排列
        MoreRowFixedNumVertical, //更多行固定数量垂直排列
    }
    /// <summary>
    /// For a denominator n &gt; 0, stacks the first n marks 1/n of the box apart, which draws the
    /// n−1 visible division lines (the bottom mark is hidden). A value of 0 uses zero spacing,
    /// which folds every mark back onto the first one.
    /// </summary>
    void ArrangeSelectSmallMark(List<GameObject> Ist, int CurrentNum)
    {
        if (CurrentNum > 0)
        {
            ArrangeFixedNumberTarget(Ist, 0, m_TargetSizeIst[CurrentNum], ArrangeType.OneRowRandomNumVertical, CurrentNum);
        }
        else
        {
            ArrangeFixedNumberTarget(Ist, 0, 0, ArrangeType.OneRowRandomNumVertical, Ist.Count);
        }
    }
    /// <summary>
    /// Chains only the first FixedNum items, each placed from its predecessor, so FixedNum must not
    /// exceed the list length. An empty list is skipped without logging anything.
    /// </summary>
    void ArrangeFixedNumberTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int FixedNum)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int i = 1; i < FixedNum; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + (new Vector3(1, 0, 0) * ObjdistanceX);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    for (int i = 1; i < FixedNum; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + (new Vector3(0, 1, 0) * ObjdistanceY);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Chains items horizontally and adds an extra gap before every SeveralGroup-th item. For
    /// example, with 3 the items at indexes 3, 6 and 9 get the gap, giving groups of three.
    /// SeveralGroup must not be zero because it divides i, and the i &gt; 1 condition means index 1
    /// never gets a gap.
    /// </summary>
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                if (i == (i / SeveralGroup) * SeveralGroup && i > 1)
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + (new Vector3(1, 0, 0) * (GroupObjdistanceX + ObjdistanceX));
                }
                else
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + (new Vector3(1, 0, 0) * ObjdistanceX);
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// Lays the list out in columns (vertical) or rows (horizontal) of Num items each. Num must be
    /// positive.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:

                    // Ceiling of Count/Num; for example, 7 items with Num 3 make 3 columns.
                    for (int j = 0; j < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); j++)
                    {
                        if (j * Num != 0)
                        {
                            // Each pass places its column's first item one step from the previous
                            // column's first item. The inner loop then re-chains everything after
                            // it, so later passes overwrite the tail and the final layout has Num
                            // items per column.
                            Ist[j * Num].transform.position = Ist[j * Num - Num].transform.position + (new Vector3(1, 0, 0) * ObjdistanceX);
                        }
                        for (int i = 1 + j * Num; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + (new Vector3(0, 1, 0) * ObjdistanceY);
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    for (int j = 0; j < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); j++)
                    {
                        if (j * Num != 0)
                        {
                            Ist[j * Num].transform.position = Ist[j * Num - Num].transform.position + (new Vector3(0, 1, 0) * ObjdistanceY);
                        }
                        for (int i = 1 + j * Num; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + (new Vector3(1, 0, 0) * ObjdistanceX);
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
    /// Item 0 stays where it is and every later item is placed one step from its predecessor.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + (new Vector3(1, 0, 0) * ObjdistanceX);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + (new Vector3(0, 1, 0) * ObjdistanceY);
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
    /// Spreads items that start on a common point symmetrically around it, Objdistance apart. With
    /// an even count the middle pair moves ±d/2 and each pair further out moves a further d. With
    /// an odd count the middle item stays; for example, five items at x 0 with d 1.2 end at −2.4,
    /// −1.2, 0, 1.2 and 2.4. The non-tween path writes localPosition from world values, so it
    /// relies on a parent at the origin.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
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
                        float temp1 = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - temp1, "time", 1, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - temp1, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                temp1 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - temp1, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - temp1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                temp1 += Objdistance;
                            }
                        }
                        float temp2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + temp2, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + temp2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                temp2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + temp2, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + temp2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                temp2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float temp1 = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                // In the tween form of the odd-count case, the target x is
                                // measured from this manager's own transform, not from the item's
                                // position.
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - temp1, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - temp1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            temp1 += Objdistance;
                        }
                        float temp2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + temp2, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + temp2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            temp2 += Objdistance;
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
                        float temp3 = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - temp3, "time", 1, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - temp3, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                temp3 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - temp3, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - temp3, Ist[i].transform.position.z);
                                }
                                temp3 += Objdistance;
                            }
                        }
                        float temp4 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + temp4, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + temp4, Ist[Ist.Count / 2].transform.position.z);
                                }
                                temp4 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + temp4, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + temp4, Ist[i].transform.position.z);
                                }
                                temp4 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float temp3 = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - temp3, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - temp3, Ist[i].transform.position.z);
                            }
                            temp3 += Objdistance;
                        }
                        float temp4 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + temp4, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + temp4, Ist[i].transform.position.z);
                            }
                            temp4 += Objdistance;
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

    #region Touch Tools
    /// <summary>
    /// Width of the box rim, set once in InitBackGround and used for the collider of each empty
    /// box.
    /// </summary>
    float m_targetBorderX;
    /// <summary>
    /// Box height h. Slice heights, label offsets, the final rise of the labels and every box floor
    /// are computed from it.
    /// </summary>
    float m_targetBorderY;
    /// <summary>
    /// Ignored while an animation is running. Otherwise the current test is rebuilt without
    /// advancing m_currentTest, after marking it not correct.
    /// </summary>
    void RedoCurrentTest()
    {
        if (m_duringAnimation == false)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }
    /// <summary>
    /// Touch flow. Pressing a box or button records it in its *_Touch field and shows a preview.
    /// Leaving the pressed object cancels the press, and releasing commits only while a press is
    /// still recorded. Slices use "enter" instead, and the numerator is committed by pressing the
    /// confirm button.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                // A parent named "CurrentTarget" means a slice. All slices are hidden first
                // because the finger may slide back down to a lower slice.
                if (m_buttonName.transform.parent.name == "CurrentTarget")
                {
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
                // Cancels only when the object being left is the one that was pressed.
                if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick == true && m_IsSelectTargetClick_Touch == m_buttonName)
                {
                    m_IsSelectTargetClick_Touch = null;
                    m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(false);
                    m_SelectButtonGroup.SetActive(false);
                    m_Pole.SetActive(false);
                }
                if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick == true && m_IsSelectButtonClick_Touch == m_buttonName)
                {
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
                break;
            case "down":
                // MouseActions never stores the confirm button in m_buttonName, so the numerator
                // committed here is the one set by the last slice "enter".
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
                else
                {
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick == true)
                    {
                        m_IsSelectTargetClick_Touch = m_buttonName;
                        m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(true);
                        m_SelectButtonGroup.SetActive(true);
                        m_Pole.SetActive(true);
                    }
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick == true)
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
                break;
            case "up":
                // A UnityEngine.Object in a bool condition is true when it is neither null nor
                // destroyed, so this requires a press that has not been cancelled; it is not
                // compared with the current object.
                if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick == true && m_IsSelectTargetClick_Touch)
                {
                    m_IsSelectTargetClick_Touch = null;
                    m_burronTarget = m_buttonName;
                    m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(true);
                    m_SelectButtonGroup.SetActive(true);
                    m_Pole.SetActive(true);
                    m_IsSelectTargetClick = false;
                    SelectTarget(m_burronTarget);
                }
                if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick == true && m_IsSelectButtonClick_Touch)
                {
                    m_IsSelectButtonClick_Touch = null;
                    m_buttonDenominator = int.Parse(m_buttonName.name);
                    RefreshNumberPanel_Denominator(m_burronTarget, m_buttonDenominator);
                    ArrangeSelectSmallMark(m_CurrentTargetSideIst, m_buttonDenominator);
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    m_ClickTargetIst.Add(m_buttonName);
                    m_IsSelectButtonClick = false;
                    SelectButtonInitTarget();
                    // Hiding the buttons is queued through Invoke instead of being called in
                    // place.
                    Invoke("HideUnnecessaryTarget", 0);
                }
                break;
        }
    }
    /// <summary>
    /// Returns before the base handler while m_duringAnimation is set, so every input, the redo
    /// button included, is dropped until InitState or NewTest clears the flag.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation == true)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked == true)
            return;

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Buttons on the status bar are handled only by the base class.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // The last pointer target is kept whenever the confirm button is the sender, so a confirm
        // press still refers to the last slice that was entered.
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
                // Hover preview on desktop: over an open box it shows the panel, buttons and pole;
                // over a button it shows its denominator and the matching division marks.
                case "enter":
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick == true)
                    {
                        m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(true);
                        m_SelectButtonGroup.SetActive(true);
                        m_Pole.SetActive(true);
                    }
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick == true)
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        RefreshNumberPanel_Denominator(m_burronTarget, int.Parse(m_buttonName.name));
                        for (int i = 0; i < int.Parse(m_buttonName.name); i++)
                        {
                            m_CurrentTargetSideIst[i].SetActive(true);
                        }
                        ArrangeSelectSmallMark(m_CurrentTargetSideIst, int.Parse(m_buttonName.name));
                    }
                    // Hovering slice k shows slices 1 to k and the numerator k on the panel;
                    // "exit" hides them all again.
                    if (m_buttonName.transform.parent.name == "CurrentTarget")
                    {
                        for (int i = 0; i < int.Parse(m_buttonName.name); i++)
                        {
                            TargetIsShow(m_CurrentTargetTargetIst[i], true);
                        }
                        RefreshNumberPanel_Numerator(m_burronTarget, int.Parse(m_buttonName.name));
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick == true)
                    {
                        m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(false);
                        m_SelectButtonGroup.SetActive(false);
                        m_Pole.SetActive(false);
                    }
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick == true)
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
                    if (m_buttonName.transform.parent.name == "CurrentTarget")
                    {
                        for (int i = 0; i < m_CurrentTargetTargetIst.Count; i++)
                        {
                            TargetIsShow(m_CurrentTargetTargetIst[i], false);
                        }
                        RefreshNumberPanel_Numerator(m_burronTarget, 0);
                    }
                    break;
                case "down":
                    // Pressing a box makes it the answering box and closes the other boxes to
                    // further picks.
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick == true)
                    {
                        m_burronTarget = m_buttonName;
                        m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(true);
                        m_SelectButtonGroup.SetActive(true);
                        m_Pole.SetActive(true);
                        m_IsSelectTargetClick = false;
                        SelectTarget(m_burronTarget);
                    }
                    // m_ClickTargetIst records the used button, so that InitState can grey it out
                    // while the remaining answers of this test are collected.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick == true)
                    {
                        m_buttonDenominator = int.Parse(m_buttonName.name);
                        RefreshNumberPanel_Denominator(m_burronTarget, m_buttonDenominator);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_ClickTargetIst.Add(m_buttonName);
                        m_IsSelectButtonClick = false;
                        SelectButtonInitTarget();
                        Invoke("HideUnnecessaryTarget", 0);
                    }
                    // Pressing a slice commits k as the numerator. m_duringAnimation blocks input
                    // until the callback chain ends.
                    if (m_buttonName.transform.parent.name == "CurrentTarget")
                    {
                        m_buttonNumerator = int.Parse(m_buttonName.name);
                        for (int i = 0; i < m_buttonNumerator; i++)
                        {
                            TargetIsShow(m_CurrentTargetTargetIst[i], true);
                        }
                        m_duringAnimation = true;
                        ClickNumerator();
                    }
                    break;
            }
        }
    }
    #endregion

    #region Refresh NumberPanel
    /// <summary>
    /// Caches the fraction text objects of obj's panel in fields that RefreshNumberPanel_Numerator
    /// later writes to. The denominator must therefore be refreshed for a box before its numerator
    /// is. Setting the text to null clears it.
    /// </summary>
    void RefreshNumberPanel_Denominator(GameObject obj, int Denominator)
    {
        GameObject NumberPanel_Fraction = obj.transform.Find("NumberPanel/Fraction").gameObject;
        m_NumberPanelText_Denominator = NumberPanel_Fraction.transform.Find("Denominator").gameObject;
        m_NumberPanelText_Numerator = NumberPanel_Fraction.transform.Find("Numerator").gameObject;
        if (Denominator > 0)
        {
            NumberPanel_Fraction.SetActive(true);
            m_NumberPanelText_Denominator.GetComponent<TextMesh>().text = Denominator.ToString();
            m_NumberPanelText_Numerator.GetComponent<TextMesh>().text = null;
        }
        else
        {
            NumberPanel_Fraction.SetActive(false);
            m_NumberPanelText_Numerator.GetComponent<TextMesh>().text = null;
            m_NumberPanelText_Denominator.GetComponent<TextMesh>().text = null;
        }
    }
    /// <summary>
    /// obj is not read; the numerator goes into the text object cached by the last denominator
    /// refresh.
    /// </summary>
    void RefreshNumberPanel_Numerator(GameObject obj, int Numerator)
    {
        if (Numerator > 0)
        {
            m_NumberPanelText_Numerator.GetComponent<TextMesh>().text = Numerator.ToString();
        }
        else
        {
            m_NumberPanelText_Numerator.GetComponent<TextMesh>().text = null;
        }
    }

    #endregion

    #region Tween Test

    /// <summary>
    /// Fades the box to full alpha over 0.5 s, and the completion callback ToAfter then enables the
    /// buttons, so no button reacts while the fade is running. The box collider is disabled so the
    /// box gets no further events. The shared side list is rebuilt from this box's own twelve
    /// marks.
    /// </summary>
    void SelectTarget(GameObject obj)
    {
        iTween.ColorTo(obj, iTween.Hash("a", 1, "time", 0.5f, "oncomplete", "ToAfter", "oncompletetarget", gameObject));
        obj.GetComponent<BoxCollider2D>().enabled = false;
        m_CurrentTargetSideIst.Clear();
        for (int i = 0; i < obj.transform.Find("Side").childCount; i++)
        {
            m_CurrentTargetSideIst.Add(obj.transform.Find("Side").GetChild(i).gameObject);
        }
    }
    void ToAfter()
    {
        m_IsSelectButtonClick = true;
    }
    /// <summary>
    /// Creates as many hidden, clickable slices as the chosen denominator, so numerators 1 to den
    /// can be hovered. Level type 1 uses the reference colour and type 2 uses the answer colour.
    /// </summary>
    void SelectButtonInitTarget()
    {
        if (m_LevelTypes[m_currentTest] == 1)
        {
            InitSelectTarget_Target(m_burronTarget.transform.Find("CurrentTarget").gameObject, m_buttonDenominator, m_buttonDenominator, false, true, m_TargetColor);
        }
        else if (m_LevelTypes[m_currentTest] == 2)
        {
            InitSelectTarget_Target(m_burronTarget.transform.Find("CurrentTarget").gameObject, m_buttonDenominator, m_buttonDenominator, false, true, m_AugendTargetColor);
        }
    }
    /// <summary>
    /// Fades the buttons and the pole out over 0.5 s, passing each object to HideTween when its
    /// fade ends.
    /// </summary>
    void HideUnnecessaryTarget()
    {
        iTween.ColorTo(m_SelectButtonGroup, iTween.Hash("a", 0f, "time", 0.5f, "oncomplete", "HideTween", "oncompleteparams", m_SelectButtonGroup, "oncompletetarget", gameObject));
        iTween.ColorTo(m_Pole, iTween.Hash("a", 0f, "time", 0.5f, "oncomplete", "HideTween", "oncompleteparams", m_Pole, "oncompletetarget", gameObject));
    }
    /// <summary>
    /// Deactivates the object, then tweens its alpha back to 1 so that it is opaque when it is next
    /// shown.
    /// </summary>
    void HideTween(GameObject I)
    {
        I.SetActive(false);
        iTween.ColorTo(I, iTween.Hash("a", 1, "time", 0.5f));
    }
    void Hide(GameObject I)
    {
        I.SetActive(false);
    }
    /// <summary>
    /// Disables every slice collider so the committed numerator cannot change. Type 1 lowers the
    /// box by h/2 to stand level with the reference box, then calls ProduceText; type 2 moves it
    /// onto the addend.
    /// </summary>
    void ClickNumerator()
    {
        for (int i = 0; i < m_CurrentTargetTargetIst.Count; i++)
        {
            m_CurrentTargetTargetIst[i].GetComponent<BoxCollider2D>().enabled = false;
        }
        if (m_LevelTypes[m_currentTest] == 1)
        {
            iTween.MoveBy(m_burronTarget, iTween.Hash(
                "y", -m_targetBorderY / 2,
                "time", 1,
                "delay", 0.5f,
                "oncomplete", "ProduceText",
                "oncompletetarget", gameObject
                ));
        }
        else
        {
            // Lifts the box so that its bottom, h/2 below its centre, meets the top of the
            // addend's fill. For example, an addend of 1/4 with h=3 sets the centre to dot y +
            // 0.75, which puts the bottom at dot y − 0.75.
            float TargetChilepos = m_FristTargetGoalDot.transform.position.y + m_AddendTargetNumber_Numerator[m_currentTest] * m_TargetSizeIst[m_AddendTargetNumber_Denominator[m_currentTest]];
            iTween.MoveTo(m_burronTarget, iTween.Hash("y", TargetChilepos, "speed", 3, "delay", 0.5f, "oncomplete", "AgainMoveTarget", "oncompletetarget", gameObject));
        }
    }
    /// <summary>
    /// Hides the rim, sides and panel so only the slices remain, then slides the box to the
    /// addend's column, stacking the answer on top of the addend fill.
    /// </summary>
    void AgainMoveTarget()
    {
        m_burronTarget.transform.Find("Rim").gameObject.SetActive(false);
        m_burronTarget.transform.Find("Side").gameObject.SetActive(false);
        m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(false);
        float TargetChilepos = m_FristTargetGoalDot.transform.position.x + 2;
        iTween.MoveTo(m_burronTarget, iTween.Hash(
            "x", TargetChilepos,
            "time", 1,
            "delay", 0.5f,
            "oncomplete", "MoveAddendText",
            "oncompletetarget", gameObject));
    }
    /// <summary>
    /// Moves the addend label and the "+" 0.5 to the left. Only the label's tween has a completion
    /// callback, so ProduceAugendText runs once.
    /// </summary>
    void MoveAddendText()
    {
        iTween.MoveBy(m_AddendText, iTween.Hash(
            "x", -0.5f,
            "time", 1,
            "delay", 0.5f,
            "oncomplete", "ProduceAugendText",
            "oncompletetarget", gameObject));
        iTween.MoveBy(m_AddendSignText, iTween.Hash(
            "x", -0.5f,
            "time", 1,
            "delay", 0.5f));
    }
    void ProduceAugendText()
    {
        // Puts the answer label where the "+" stood before it moved.
        Vector3 TextPosi = new Vector3(m_FristTargetGoalDot.transform.position.x + 2 + 0.5f, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.75f, 0);
        InitText(ref m_AugendText, TextPosi, m_buttonNumerator, m_buttonDenominator, false);
        // ColorFrom starts the label at alpha 0.2 and brings it up to its own colour over 0.5 s.
        iTween.ColorFrom(m_AugendText, iTween.Hash(
            "a", 0.2f,
            "time", 0.5f
            ));
        m_RighFloor.SetActive(true);

        m_SelectAddendTarget.transform.Find("Floor").gameObject.SetActive(true);
        m_SelectAddendTarget.transform.Find("Floor").localPosition = new Vector3(0, -m_targetBorderY / 2);
        // Raises the addend box floor by both fills. For example, 3/4 + 1/4 with h=3 gives 2.25 +
        // 0.75 = 3, which reaches the box top only when the sum is one whole.
        float HraughAugendTarget = m_buttonNumerator * m_TargetSizeIst[m_buttonDenominator] + m_AddendTargetNumber_Numerator[m_currentTest] * m_TargetSizeIst[m_AddendTargetNumber_Denominator[m_currentTest]];
        iTween.MoveBy(m_SelectAddendTarget.transform.Find("Floor").gameObject, iTween.Hash(
            "y", HraughAugendTarget,
            "speed", 3,
            "delay", 0.5f,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "JudgeResult",
            "oncompletetarget", gameObject));
    }
    /// <summary>
    /// Shows the answer above the panel, then raises the box floor from the bottom by the chosen
    /// fill. For example, 2/4 with h=3 rises 1.5, the same height as a 1/2 reference floor.
    /// </summary>
    void ProduceText()
    {
        Vector3 FractionTextPos = new Vector3(m_burronTarget.transform.Find("NumberPanel").position.x, m_burronTarget.transform.Find("NumberPanel").position.y + 0.65f, 0);
        InitText(ref m_FractionText, FractionTextPos, m_buttonNumerator, m_buttonDenominator, false);
        m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(false);

        m_burronTarget.transform.Find("Floor").gameObject.SetActive(true);
        m_burronTarget.transform.Find("Floor").localPosition = new Vector3(0, -m_targetBorderY / 2);
        iTween.MoveBy(m_burronTarget.transform.Find("Floor").gameObject, iTween.Hash(
            "y", m_buttonNumerator * m_TargetSizeIst[m_buttonDenominator],
            "speed", 3,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "JudgeResult",
            "oncompletetarget", gameObject));
    }
    /// <summary>
    /// Uses integer cross multiplication, so there is no rounding. Type 1 checks answer = target:
    /// for 1/2 against 3/6, 2×3 equals 6×1. Type 2 checks answer + addend = 1: for 3/4 + 1/4, 3×4 +
    /// 4×1 equals 16, which is 4×4.
    /// </summary>
    void JudgeResult()
    {
        bool RightOrWrong = false;
        if (m_LevelTypes[m_currentTest] == 1)
        {
            RightOrWrong = (m_TargetNumber_Denominator[m_currentTest] * m_buttonNumerator == m_buttonDenominator * m_TargetNumber_Numerator[m_currentTest]);
        }
        else if (m_LevelTypes[m_currentTest] == 2)
        {
            RightOrWrong = ((m_buttonNumerator * m_AddendTargetNumber_Denominator[m_currentTest] + m_buttonDenominator * m_AddendTargetNumber_Numerator[m_currentTest]) == (m_buttonDenominator * m_AddendTargetNumber_Denominator[m_currentTest]));
        }
        if (RightOrWrong)
        {
            m_currentTestIsCorrect = true;
            Vector3 TextPosi = new Vector3(m_burronTarget.transform.position.x - 1, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.75f, 0);
            ProduceSign(TextPosi, new Color32(51, 51, 51, 255), true);
            // A correct answer goes through FinishState, which either reopens the boxes or ends
            // the test.
            FinishState();
        }
        else
        {
            m_currentTestIsCorrect = false;
            // Error marker x is dot x + (used buttons − 0.5)×2 + 0.5; for example, dot x −5 with
            // one used button gives −3.5.
            float ErrorDotX = m_FristTargetGoalDot.transform.position.x + (m_ClickTargetIst.Count - 0.5f) * 2 + 0.5f;
            m_ErrorGoalDot.transform.position = new Vector3(ErrorDotX, 0, 0);
            // The addend box exists only on levels above 0, so level 0 marks the answering box.
            GameObject SignTarget = m_SelectAddendTarget != null ? m_SelectAddendTarget : m_burronTarget;
            Vector3 TextPosi = new Vector3(SignTarget.transform.position.x - 1, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.75f, 0);
            ProduceSign(TextPosi, new Color32(255, 90, 90, 255), false);
            // A wrong answer skips FinishState and ends the test at once.
            InvokeFinish();
        }
    }
    void ProduceSign(Vector3 Pos, Color32 color, bool IsEqual)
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
    #endregion

    #region State
    /// <summary>
    /// On the first build of a test the state moves from None to Play. When called again in Play
    /// after a correct answer, it ends the test once m_RightCounts answers are found, or else
    /// reopens the boxes. A rebuild that happens while in Play, such as a redo, lands in the else
    /// branch because ClearALLTarget has emptied m_ClickTargetIst.
    /// </summary>
    void InitState()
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
                        // Each used button loses its collider, shows its Error mark and drops to
                        // alpha 0.3, so each denominator can be answered only once per test.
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
    /// After the last correct answer the calls nest. The outer call (Play) calls InitState, which
    /// sets Finish and calls this method again. The inner call fades the labels, starts
    /// InvokeFinish and sets None. Both calls then copy None into m_LevelState, so the next build
    /// starts a fresh test.
    /// </summary>
    void FinishState()
    {
        switch (m_NextLevelState)
        {
            case LevelState.None:
                return;
            case LevelState.Play:
                InitState();
                break;
            case LevelState.Finish:
                iTween.ColorTo(m_TextGroup, iTween.Hash("a", 0.4f, "time", 0.5f));
                InvokeFinish();
                m_NextLevelState = LevelState.None;
                break;
        }
        m_LevelState = m_NextLevelState;
    }
    /// <summary>
    /// Stands the player on the left floor at x −8: its y is the floor height plus half the
    /// player's height plus 0.05. The labels rise by one box height, and Finish fires after 1.5 s,
    /// once the 0.5 s delay and the 1 s move are over.
    /// </summary>
    void InvokeFinish()
    {
        p_player.transform.position = new Vector3(-8, m_LeftFloor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y + 0.05f, 0);
        iTween.MoveBy(m_TextGroup, iTween.Hash("y", m_targetBorderY, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        Invoke("Finish", 1.5f);
    }
    /// <summary>
    /// m_currentTest advances only here and only after a correct test, so the next build shows the
    /// next test. Progress is the number of completed tests over the total; for example, 3 of 8
    /// gives 0.375.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            percentage = (float)(m_currentTest) / (float)(m_maxTest);
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            // A failed test keeps its index and also shows the beacon at the error dot.
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }
    void FailedEffect()
    {
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }
    #endregion

    #region Destory
    /// <summary>
    /// Destroys the objects of the current test; the ground, the dot holder, the background and the
    /// player are kept. The two lists are cleared because they hold buttons that have just been
    /// destroyed; the side and slice lists are rebuilt by the builders instead.
    /// </summary>
    void ClearALLTarget()
    {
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
        if (m_SelectAddendTarget != null)
        {
            Destroy(m_SelectAddendTarget);
        }
        m_SelectButtonIst.Clear();
        m_ClickTargetIst.Clear();
    }
    #endregion
    /// <summary>
    /// Resets every input and answer flag to its start-of-test value before rebuilding the scene
    /// for m_currentTest.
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

    /// <summary>
    /// Last pointer target other than the confirm button; the handlers decide what was hit from the
    /// name of its parent.
    /// </summary>
    GameObject m_buttonName;
    /// <summary>
    /// Box currently being answered, set when a box is picked; panel refreshes and animations act
    /// on it.
    /// </summary>
    GameObject m_burronTarget;
    /// <summary>
    /// Chosen denominator, parsed from the name of the pressed button.
    /// </summary>
    int m_buttonDenominator;
    /// <summary>
    /// Chosen numerator, parsed from the name of a slice.
    /// </summary>
    int m_buttonNumerator;
    /// <summary>
    /// Level index 0 to 3, read from GameController.
    /// </summary>
    int m_currentLevel;
    /// <summary>
    /// Index of the current test into every per-test array; it must stay below m_maxTest.
    /// </summary>
    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// While set, MouseActions ignores all input.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// True from the end of the chosen box's fade (ToAfter) until a denominator button is picked.
    /// </summary>
    bool m_IsSelectButtonClick;
    /// <summary>
    /// 当前操作的选择通道标记, 鼠标的放上时为空，为鼠标的当前点击目标为元素的当前的操作通道指代
    /// </summary>
    GameObject m_IsSelectButtonClick_Touch;
    /// <summary>
    /// Box pressed on a tablet and not yet released or left.
    /// </summary>
    GameObject m_IsSelectTargetClick_Touch;
    /// <summary>
    /// 分数 ，相关变量
    /// </summary>
    float percentage;
    /// <summary>
    /// 每一道题相关信息
    /// </summary>
    int[] m_LevelTypes;
    /// <summary>
    /// 每道题要切的数量
    /// </summary>
    int[] m_RightCounts;
    /// <summary>
    /// Reference fraction per test: 1/1 or 1/2 on level 0, 1/1 on the addition levels.
    /// </summary>
    int[] m_TargetNumber_Denominator;
    int[] m_TargetNumber_Numerator;
    /// <summary>
    /// Denominators offered as buttons for each test, copied from ManageSelectDenominator.
    /// </summary>
    List<int>[] m_Denominator_IncludeTargetIst;
    /// <summary>
    /// 加法第二部分的信息
    /// </summary>
    int[] m_AddendTargetNumber_Denominator;
    /// <summary>
    /// Addend numerator per test, drawn from the candidates of CalculateRandom_Numerator.
    /// </summary>
    int[] m_AddendTargetNumber_Numerator;
    /// <summary>
    /// Scratch list index used while drawing the addend denominator.
    /// </summary>
    int TempAddendTargetNumber_Denominator;
    //最大任务数量
    int m_maxTest = 7;
    //最大切分数量
    int m_maxResult = 10;
    //达成条件必须点击次数
    int m_TargetCountMax = 12;
    //当前分数信息列表
    List<int> m_DenominatorRandomIst = new List<int>();
    /// <summary>
    /// Scratch numerator candidates refilled by CalculateRandom_Numerator.
    /// </summary>
    List<int> m_NumeratorRandomIst = new List<int>();
    /// <summary>
    /// Slice height for each denominator, built once by CalculateAllTargetSize.
    /// </summary>
    List<float> m_TargetSizeIst = new List<float>();
    /// <summary>
    /// Denominator buttons of the current test.
    /// </summary>
    List<GameObject> m_SelectButtonIst = new List<GameObject>();
    /// <summary>
    /// Division marks of the box being worked on; several builders and SelectTarget replace its
    /// contents.
    /// </summary>
    List<GameObject> m_CurrentTargetSideIst = new List<GameObject>();
    /// <summary>
    /// Slices of the box most recently built or being answered; index k−1 is the slice named k.
    /// </summary>
    List<GameObject> m_CurrentTargetTargetIst = new List<GameObject>();
    /// <summary>
    /// Buttons already used in this test; its count is compared with m_RightCounts and sets the
    /// error marker's x.
    /// </summary>
    List<GameObject> m_ClickTargetIst = new List<GameObject>();

    /// <summary>
    /// Fill colour for the reference box and for answers on level 0.
    /// </summary>
    Color32 m_TargetColor = new Color32(206, 114, 78, 255);
    /// <summary>
    /// Fill colour for the addend box.
    /// </summary>
    Color32 m_AddendTargetColor = new Color32(243, 227, 91, 255);
    /// <summary>
    /// Fill colour for answer slices on the addition levels.
    /// </summary>
    Color32 m_AugendTargetColor = new Color32(84, 185, 58, 255);
    Color32 m_TargetRimColor = Color.black;
    Color32 m_SelectTargetRim = Color.gray;

    /// <summary>
    /// True while an empty box may be picked; cleared when one is picked and set again by InitState
    /// or NewTest.
    /// </summary>
    bool m_IsSelectTargetClick = true;

    //加载预设资源
    GameObject m_GroundPrefab;
    GameObject m_FunctionDotPrefab;
    GameObject m_FloorPrefab;
    GameObject m_FractionTextPrefab;
    GameObject m_NumberPanelPrefab;
    GameObject m_PolePrefab;
    GameObject m_SelectButtonPrefab;
    GameObject m_SelectTargetPrefab;
    GameObject m_TargetPrefab;
    GameObject m_SelectTargetSidePrefab;
    GameObject m_TextMeshPrefab;

    //实例化资源
    GameObject m_Ground;
    GameObject m_FunctionDot;
    GameObject m_Floor;
    GameObject m_LeftFloor;
    GameObject m_RighFloor;
    GameObject m_FractionText;
    GameObject m_AddendText;
    GameObject m_AugendText;
    GameObject m_AddendSignText;
    GameObject m_SignTextMesh;
    GameObject m_NumberPanel;
    GameObject m_NumberPanelText_Integer;
    GameObject m_NumberPanelText_Denominator;
    GameObject m_NumberPanelText_Numerator;
    GameObject m_Pole;
    GameObject m_SelectButton;
    GameObject m_SelectTarget;
    GameObject m_SelectTarget_CurrentScale;
    GameObject m_SelectTarget_CurrentSide;
    GameObject m_SelectTarget_CurrentTarget;
    GameObject m_SelectTarget_CurrentFloor;
    GameObject m_SelectAddendTarget;
    GameObject m_Target;
    GameObject m_SelectTargetSide;
    GameObject m_SelectButtonGroup;
    GameObject m_SelectTargetGroup;
    GameObject m_TextGroup;
    GameObject m_FristTargetGoalDot;
    GameObject m_SelectButtonGoalDot;
    GameObject m_ErrorGoalDot;

    //背景
    GameObject m_BackGroundPrefab;
    GameObject m_BackGround;
    GameObject m_BackGroundTop;
}
