/*
 * Runs a counting exercise for each test: the player answers a subtraction (or, on levels 2 and 4,
 * sometimes an addition) by picking how many cubes are left or made, using a row of numbered
 * buttons on a conveyor. Start loads the prefabs, fixes their fonts, sets up the background, draws
 * the operands for all seven tests and builds the first one. NewTest destroys everything and
 * rebuilds for m_currentTest. A pick triggers a chain of iTween completion callbacks and Invoke
 * delays that animate the operation, then ClickAndStartAI, JudgeResult, MoveMachine, InvokeFinish
 * and Finish compare the picked number with m_SumTargetIst.Count. Update reads the shared flags to
 * redraw guide lines, and m_duringAnimation makes input be ignored from the pick until NewTest
 * clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Vectrosity;
/// <summary>
/// Select box subtraction L I main class.
/// </summary>
public class SelectBoxSubtractionLIManager : SectionManager
{
    #region Constructure
    /// <summary>
    /// Sets the constants and creates every list once. Later code only clears these lists (in
    /// ClearALLTarget) and never reallocates them, so the same list objects are reused for every
    /// test.
    /// </summary>
    public SelectBoxSubtractionLIManager()
    {
        // Vertical nudge added to the "+" or "-" operator text so it lines up with the numeral
        // texts beside it.
        m_TextOffset = 0.065f;
        m_maxResult = 10; //最大结果
        // Sizes the per-test operand arrays in InitGameVariables and is the denominator of the
        // progress fraction in Finish.
        m_maxTest= 7;//最大测试次数

        // Selection buttons: index 0 is the cancel button named "0" and index k is the button
        // named k, so a button's list index equals its number.
        m_SelectTargetIst = new List<GameObject>();//选数列表
        m_InitialTargetIst = new List<GameObject>();//被减数列表
        m_MinuendTargetIst = new List<GameObject>();//减数列表
        m_AugendTargetIst = new List<GameObject>();//加数列表
        // Cubes that count toward the answer. Its Count is compared with the picked number to
        // decide correctness.
        m_SumTargetIst = new List<GameObject>();//和的列表
        m_SelectRightIst = new List<GameObject>();//选择正确列表
        m_ErrorSelectRightIst = new List<GameObject>();//选择错误列表
        m_InitialDotIst = new List<GameObject>();//被减数目标点列表
        m_MinuendDotIst = new List<GameObject>();//减数目标点列表
        m_AugendDotIst = new List<GameObject>();//加数目标点列表

        m_ShelfIst = new List<GameObject>();//支架列表
        m_listLines = new List<VectorLine>();
        // Exactly two points, the start and end of one segment. SetLine overwrites both points for
        // each line it builds.
        m_linePos = new List<Vector2> { Vector2.zero, Vector2.zero };
    }
    #endregion
    #region LifeCircle
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        //搭建通用UI
        BuildCommonUI();

        // Must be 0 before BuildSectionUI. InitPritAndAllDot only looks up the goal-dot children
        // when m_currentTest is 0, and the build reads the operand arrays at this index.
        m_currentTest = 0;//注意顺序

        //加载资源
        LoadAssetBundle();

        // Changes the font and material on the loaded prefabs themselves, so it must run after
        // LoadAssetBundle and before any of those prefabs are instantiated. Every later instance
        // inherits the changed font.
        InitAllfont();

        //初始化背景
        InitBackGround();
        //初始化游戏变量
        InitGameVariables();
        //搭建关卡UI
        BuildSectionUI();
    }
    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // Nothing is redrawn while the base class blocks input.
        if (!p_blocked)
        {
            // While a number is previewed or picked, moves the panel to the button m_buttonNumber
            // every frame and shows that number.
            if (m_IsRefurbish)
            {
                RefurbishNumPanel(m_buttonNumber);
            }
            // Each flag stays set while the matching dots are tweening, so the lines are rebuilt
            // every frame and follow the moving dots. Each SetLine call first clears the lines
            // from the previous call, so if more than one flag were set only the last call's lines
            // would remain. The animation chains clear one flag before setting the next.
            if (m_IsInitialProduceLine)
            {
                SetLine(m_SelectBoxSubtractionInitialTextMesh, m_InitialDotIst, -0.3f, 0);
            }
            if (m_IsMinuProduceLine)
            {
                SetLine(m_SelectBoxSubtractionMinuendTextMesh, m_MinuendDotIst, -0.3f, 0);
            }
            if (m_IsAugProduceLine)
            {
                SetLine(m_SelectBoxSubtractionAugendTextMesh, m_AugendDotIst, -0.3f, 0);
            }
        }
    }

    #endregion
    #region Loading
    /// <summary>
    /// Int indexes m_SelectTargetIst, where the index equals the button's number. Valid values are
    /// 0 to 10. The panel keeps its own y, takes that button's x, and shows Int as text.
    /// </summary>
    private void RefurbishNumPanel(int Int)
    {
        m_SelectBoxSubtractionNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int].transform.position.x,
                                                                            m_SelectBoxSubtractionNumberPanel.transform.position.y,
                                                                            0f);
        m_SelectBoxSubtractionNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
    }

    /// <summary>
    /// Loads the asset bundle.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // p_assetBundle comes from the base class. A name missing from the bundle leaves the field
        // null, and that only shows up later when the prefab is used.
        m_GreenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionCubeTargetGround");
        m_SelectBoxSubtractionCubeTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionCubeTarget");
        m_SelectBoxSubtractionNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionNumberPanel");
        m_SelectBoxSubtractionSelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionSelectTarget");
        m_SelectBoxSubtractionFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionFunctionGot");
        m_SelectBoxSubtractionCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionCancelButton");
        m_SelectBoxSubtractionCutTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionCutTarget");
        m_SelectBoxSubtractionIlluminationPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionIllumination");
        m_SelectBoxSubtractionMachinePrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionMachine");
        m_SelectBoxSubtractionShelfPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionShelf");
        m_SelectBoxSubtractionLITextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxSubtractionLITextMesh");
        // The background prefab is only used as a sprite source by ChangeBackGround. It is never
        // instantiated itself.
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_0009");
    }
    private void InitAllfont()
    {
        // Each prefab must have a child named "Text" (and the LI text prefab also "MoveText"). The
        // renderer material is swapped together with the font because a TextMesh draws with its
        // font's material.
        m_SelectBoxSubtractionNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectBoxSubtractionNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_SelectBoxSubtractionLITextMeshPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectBoxSubtractionLITextMeshPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        // MoveText is the copy that travels and fades during the level 3 and 4 equation
        // animations, so it needs the same font as Text.
        m_SelectBoxSubtractionLITextMeshPrefab.transform.Find("MoveText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectBoxSubtractionLITextMeshPrefab.transform.Find("MoveText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }


    /// <summary>
    /// Inits the game variables.
    /// </summary>
    protected override void InitGameVariables()
    {
        // Draws the operands for every test at once, so later tests never change during play. A
        // failed test is rebuilt with the same numbers because m_currentTest only advances on
        // success.
        m_currentLevel = GameController.Instance.currentLevel;//关卡结果
        m_InitialNumbers = new int[m_maxTest];//被减数字
        m_MinuendNumbers = new int[m_maxTest];//减数数字
        m_AugendNumbers = new int[m_maxTest];//加数数字
        m_CurrentArithmeticsType = new int[m_maxTest];//加法算式类型

        // Loop guard for redrawing the first operand. It stays true until a value is accepted.
        bool IsRepeat = false;//记录基数是否检测重复
        // Loop guard for redrawing the second operand. It stays true until a value no larger than
        // the first is drawn.
        bool IsCorrect = false;//检测减数是否正确
        for (int i = 0; i < m_maxTest; i++)
        {
            // The first operand comes from Random.Range(1, 6), which gives 1 to 5 because the
            // integer upper bound is exclusive. A value equal to the previous test's value is
            // redrawn. For example, after a 3, every further 3 is rejected. Test 0 accepts its
            // first draw.
            IsRepeat = true;
            while (IsRepeat)
            {
                m_TempInitialNumber = Random.Range(1, 6);
                if (i == 0)
                {
                    m_InitialNumbers[i] = m_TempInitialNumber;
                    IsRepeat = false;
                }
                else
                {
                    if (m_InitialNumbers[i - 1] != m_TempInitialNumber)
                    {
                        m_InitialNumbers[i] = m_TempInitialNumber;
                        IsRepeat = false;
                    }
                }
            }
            // The second operand is also 1 to 5 and is redrawn until it does not exceed the first,
            // so the difference is 0 to first−1. With a first operand of 1, only 1 is accepted,
            // giving an answer of 0. The loop always ends because 1 is accepted for any first
            // operand.
            IsCorrect = true;
            while (IsCorrect)
            {

                m_TempMinuendNumber = Random.Range(1, 6);
                if (m_InitialNumbers[i] - m_TempMinuendNumber >= 0)
                {
                    m_MinuendNumbers[i] = m_TempMinuendNumber;
                    IsCorrect = false;
                }
            }

            // Only levels 2 and 4 mix in additions. Random.Range(0, 2) gives 0 (subtraction) or 1
            // (addition). All other levels are always subtraction.
            if (m_currentLevel == 2 || m_currentLevel == 4)
            {
                m_CurrentArithmeticsType[i] = Random.Range(0, 2);
            }
            else
            {
                m_CurrentArithmeticsType[i] = 0;
            }

            if (m_currentLevel == 2 || m_currentLevel == 4)
            {
                // The added operand is 1 to 4 and is drawn only for addition tests. Subtraction
                // tests leave it at 0. An addition sum is therefore at most 5+4 = 9, within the
                // ten numbered buttons.
                if (m_CurrentArithmeticsType[i] == 1)
                {
                    m_AugendNumbers[i] = Random.Range(1, 5);
                }
            }

        }
    }
    #endregion
    #region BackGround
    /// <summary>
    /// Copies the prefab's sprite onto the existing scene object named "Background" instead of
    /// instantiating the prefab.
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        float borderTopYPos = 6f;
        
        // GameObject.Find returns null if the scene has no "Background" object, and the next line
        // would then throw.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        
        // If the prefab has a "Top" child, builds a second sprite at sorting order 90, parented to
        // the background. Its local y is 6 minus half its height, so its top edge sits at 6 in the
        // background's space.
        if (BG.transform.Find("Top") != null)
        {
            // 如果有背景有要遮挡工具栏，添加工具栏背景
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0f, borderTopYPos - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0f);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
        
    }
    /// <summary>
    /// Inits the background.
    /// </summary>
    private void InitBackGround()
    {
        // The status bar and the illumination sprite below are each placed with their centre at 6
        // minus their half height, so their top edges meet at y = 6.
        ChangeBackGround(m_BackGroundPrefab);

        float borderTopYPos = 6f;
        //////////////////////////上边
        p_statusBar.transform.position = new Vector3(0, borderTopYPos - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);

        ///////////其他资源
        m_SelectBoxSubtractionIllumination = Instantiate(m_SelectBoxSubtractionIlluminationPrefab);
        // The "Illumination" instance persists across tests. ClearALLTarget never destroys it.
        m_SelectBoxSubtractionIllumination.name = "Illumination";
        m_SelectBoxSubtractionIllumination.transform.localScale = new Vector3(1, 1, 1);
        m_SelectBoxSubtractionIllumination.transform.position = new Vector3(0, borderTopYPos - m_SelectBoxSubtractionIllumination.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        // Instance holding every goal-dot child used for layout. It is created once here and never
        // destroyed, which is why the dot lookups are only done on test 0.
        m_SelectBoxSubtractionFunctionGot = Instantiate(m_SelectBoxSubtractionFunctionGotPrefab);
        m_SelectBoxSubtractionFunctionGot.name = "FunctionGot";
        m_SelectBoxSubtractionFunctionGot.transform.position = Vector3.zero;

        // Fixed 1.2-unit horizontal spacing shared by every row layout, goal-dot offset and tween
        // target. The vertical unit is the height of a selection button's Idle sprite. It is used
        // for half-height lifts above the conveyor and for stacking.
        m_targetBorderX = 1.2f * 1f;
        m_targetBorderY = m_SelectBoxSubtractionSelectTargetPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.y;
    }
    #endregion
    #region Section

    //初始化点
    private void InitPritAndAllDot()
    {
        // The dot references are found only on the first test because their parent instance
        // persists. The positions below are recomputed on every build because they depend on the
        // conveyor, which is rebuilt each test.
        if (m_currentTest == 0)
        {
            m_SelectTargetGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
            m_RightGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("RightGoalDot").gameObject;
            m_ErrorGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("ErrorGoalDot").gameObject;

            m_InitialGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("InitialGoalDot").gameObject;
            m_AugendGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("AugendGoalDot").gameObject;
            m_MinuendGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("MinuendGoalDot").gameObject;

            m_InitialTextGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("InitialTextGoalDot").gameObject;
            m_AugendTextGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("AugendTextGoalDot").gameObject;
            m_MinuendTextGoalDot = m_SelectBoxSubtractionFunctionGot.transform.Find("MinuendTextGoalDot").gameObject;
        }
        
        // The button row starts at x = −1.2·11/2 = −6.6, half a button height above the conveyor's
        // pivot. Button k then lands at −6.6 + 1.2k, so button 10 is at 5.4.
        m_SelectTargetGoalDot.transform.position = new Vector3(-m_targetBorderX * 11f / 2f, m_SelectBoxSubtractionMachine_Conveyor.transform.position.y + m_targetBorderY / 2f, 0);
        // Correctly picked cubes line up from one spacing right of the row start, x = −5.4.
        m_RightGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, m_SelectTargetGoalDot.transform.position.y, m_SelectTargetGoalDot.transform.position.z);

        // Levels 0–2 place the numerals high up and the first-operand cubes at (−5, 3). The augend
        // and minuend dots share one spot because a test uses only one of them.
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
        {
            m_InitialTextGoalDot.transform.position = new Vector3(-3.5f, 3f, 0);
            m_AugendTextGoalDot.transform.position = new Vector3(3.5f, 3f, 0);
            m_MinuendTextGoalDot.transform.position = new Vector3(3.5f, 3f, 0);

            m_InitialGoalDot.transform.position = new Vector3(-5f, 3f, 0);
            m_AugendGoalDot.transform.position = new Vector3(m_AugendTextGoalDot.transform.position.x, 1f, 0);
            m_MinuendGoalDot.transform.position = new Vector3(m_AugendTextGoalDot.transform.position.x, 1f, 0);

            
        }
        else if (m_currentLevel == 3 || m_currentLevel == 4)
        {
            // Levels 3–4 put the numerals lower and start the first-operand row one spacing right
            // of the button row (x = −5.4, y = −1), so the equation animation can sit above it.
            m_InitialTextGoalDot.transform.position = new Vector3(-2f, 1f, 0);
            m_AugendTextGoalDot.transform.position = new Vector3(2f, 1f, 0);
            m_MinuendTextGoalDot.transform.position = new Vector3(2f, 1f, 0);

            m_InitialGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, -1f, 0);
            m_AugendGoalDot.transform.position = new Vector3(m_AugendTextGoalDot.transform.position.x, -1f, 0);
            m_MinuendGoalDot.transform.position = new Vector3(m_AugendTextGoalDot.transform.position.x, -1f, 0);
        }
    }
    /// <summary>
    /// Builds the section UI.
    /// </summary>
    protected override void BuildSectionUI()
    {

        //机器
        InitMachine();
        // The player is configured here but kept hidden until Finish shows it.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        // Stands the player on the conveyor: the conveyor's y plus the player's half height,
        // lowered 0.1. The conveyor is recreated by InitMachine just above, so this must follow
        // it.
        p_player.transform.position = new Vector3(-7.5f, m_SelectBoxSubtractionMachine_Conveyor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y-0.1f, 0);

        // Dot placement reads the new conveyor, and InitGroup must run before any InitTarget call
        // because the cubes are parented to its groups.
        InitPritAndAllDot();
        InitGroup();//实例化组

        // Levels 0–2 show the cubes up front. Levels 3–4 hide them and reveal them through the
        // numeral animation.
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
        {
            //生成目标--被减数1-5
            InitTarget(m_SelectBoxSubtractionCubeTargetPrefab, m_InitialNumbers[m_currentTest], m_InitialGoalDot, m_InitialTargetIst);
            // A single cube is raised to y 1.5. More cubes form columns of two, spaced 2 to the
            // right and 3 downward.
            if (m_InitialTargetIst.Count == 1)
            {
                m_InitialTargetIst[0].transform.position = new Vector3(m_InitialTargetIst[0].transform.position.x, 1.5f, 0);
            }
            else
            {
                ArrangeTarget(m_InitialTargetIst, 2f, -3f, ArrangeType.MoreRowFixedNumVertical, m_InitialNumbers[m_currentTest], 2);
            }

            // Only level 2 among these chooses per test. Levels 0 and 1 always build a
            // subtraction.
            if (m_currentLevel == 2)
            {
                if (m_CurrentArithmeticsType[m_currentTest] == 0)
                {
                    //生成目标
                    MinuInvoke();
                }
                else if (m_CurrentArithmeticsType[m_currentTest] == 1)
                {
                    AugInvoke();
                }
            }
            else
            {
                //生成目标
                MinuInvoke();
            }

            //选数--0---5
            InitSelectTarget();

            //初始化面板
            InitPanel();
            // The panel stays hidden until a button is hovered or tapped.
            m_SelectBoxSubtractionNumberPanel.SetActive(false);
        }
        else if (m_currentLevel == 3 || m_currentLevel == 4)
        {
            //生成目标--被减数1-5
            InitTarget(m_SelectBoxSubtractionCubeTargetPrefab, m_InitialNumbers[m_currentTest], m_InitialGoalDot, m_InitialTargetIst);
            // The row starts at InitialGoalDot. The cubes stay hidden until
            // ShowProduceAddendTarget or ShowProduceSubtrahendTarget reveals them. The numeral
            // below gets one MoveDot per cube.
            ArrangeTarget(m_InitialTargetIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);

            for (int i = 0; i < m_InitialTargetIst.Count; i++)
            {
                m_InitialTargetIst[i].SetActive(false);
            }
            InitTargetText(ref m_SelectBoxSubtractionInitialTextMesh, m_InitialTextGoalDot.transform.position, m_InitialNumbers[m_currentTest], ref m_InitialDotIst);

            if (m_currentLevel == 4)
            {
                if (m_CurrentArithmeticsType[m_currentTest] == 0)
                {
                    //生成目标
                    MinuInvoke();
                }
                else if (m_CurrentArithmeticsType[m_currentTest] == 1)
                {
                    AugInvoke();
                }
            }
            else
            {
                MinuInvoke();
            }

            //选数--0---5
            InitSelectTarget();

            //初始化面板
            InitPanel();
            m_SelectBoxSubtractionNumberPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Adds the second operand's cubes to m_SumTargetIst after the first operand's, so its count
    /// becomes first+second. For example, 3+2 gives 5. The cubes are centred on AugendGoalDot and
    /// hidden until the animation shows them.
    /// </summary>
    private void AugInvoke()
    {
        //生成目标
        InitTarget(m_SelectBoxSubtractionCubeTargetPrefab, m_AugendNumbers[m_currentTest], m_AugendGoalDot, m_AugendTargetIst);
        CentreArrangeTarget(m_AugendTargetIst, m_targetBorderX, false, ArrangeType.CentreArrangeHorizontal);
        for (int i = 0; i < m_AugendTargetIst.Count; i++)
        {
            m_AugendTargetIst[i].SetActive(false);
        }
        // The "+" sits 0.5 left of the augend numeral on levels 0–2, and at x 0 between the two
        // numerals on levels 3–4.
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
        {
            InitTargetText(ref m_SelectBoxSubtractionOperatorTextMesh, new Vector3(m_AugendTextGoalDot.transform.position.x - 0.5f, m_AugendTextGoalDot.transform.position.y + m_TextOffset, 0), "+");
        }
        else if (m_currentLevel == 3 || m_currentLevel == 4)
        {
            InitTargetText(ref m_SelectBoxSubtractionOperatorTextMesh, new Vector3(0, m_AugendTextGoalDot.transform.position.y + m_TextOffset, 0), "+");
        }
        // The numeral gets one MoveDot per augend cube. These dots later fly to the cubes in
        // AugSetLineDotMove or ProduceAugendTarget.
        InitTargetText(ref m_SelectBoxSubtractionAugendTextMesh, m_AugendTextGoalDot.transform.position, m_AugendNumbers[m_currentTest], ref m_AugendDotIst);
    }

    /// <summary>
    /// The removal targets do not join m_SumTargetIst. Instead SubTargetList drops the last
    /// minuend-count cubes from it, leaving first−second. For example, 5−2 keeps cubes 0 to 2, so
    /// the count is 3. The dropped cubes are exactly the ones later lifted away by CutTargetRise or
    /// DelayCutTargetRise.
    /// </summary>
    private void MinuInvoke()
    {
        //生成目标
        InitCutTarget();
        // Relies on m_SumTargetIst holding only the first operand's cubes at this point, which
        // BuildSectionUI guarantees by calling InitTarget just before.
        SubTargetList(m_SumTargetIst, m_MinuendNumbers[m_currentTest]);
        for (int i = 0; i < m_MinuendTargetIst.Count; i++)
        {
            m_MinuendTargetIst[i].SetActive(false);
        }
        // The operator's position follows the same level rule as in AugInvoke.
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
        {
            InitTargetText(ref m_SelectBoxSubtractionOperatorTextMesh, new Vector3(m_MinuendTextGoalDot.transform.position.x - 0.5f, m_MinuendTextGoalDot.transform.position.y + m_TextOffset, 0), "-");
        }
        else if (m_currentLevel == 3 || m_currentLevel == 4)
        {
            InitTargetText(ref m_SelectBoxSubtractionOperatorTextMesh, new Vector3(0, m_MinuendTextGoalDot.transform.position.y + m_TextOffset, 0), "-");
        }
        InitTargetText(ref m_SelectBoxSubtractionMinuendTextMesh, m_MinuendTextGoalDot.transform.position, m_MinuendNumbers[m_currentTest], ref m_MinuendDotIst);
    }

    /// <summary>
    /// Inits the group.
    /// </summary>
    private void InitGroup()
    {
        // New parents are made at the origin on every build, so a child's localPosition equals its
        // world position. InitSelectTarget and CentreArrangeTarget rely on this. ClearALLTarget
        // destroys each group, which takes all of its children with it.
        m_EquationGroup = new GameObject("EquationGroup");
        m_EquationGroup.transform.position = Vector3.zero;

        m_SelectBoxSubtractionCubeTargetGroup = new GameObject("CubeTargetGroup");
        m_SelectBoxSubtractionCubeTargetGroup.transform.position = Vector3.zero;

        m_SelectBoxSubtractionCutTargetGroup = new GameObject("CutTargetGroup");
        m_SelectBoxSubtractionCutTargetGroup.transform.position = Vector3.zero;

        // The input handlers recognise selection buttons by this parent name.
        m_SelectBoxSubtractionSelectTargetGroup = new GameObject("PritGroup");
        m_SelectBoxSubtractionSelectTargetGroup.transform.position = Vector3.zero;

        m_SelectBoxSubtractionShelfGroup = new GameObject("ShelfGroup");
        m_SelectBoxSubtractionShelfGroup.transform.position = Vector3.zero;
    }
    /// <summary>
    /// Inits the machine.
    /// </summary>
    private void InitMachine()
    {
        // Rebuilt every test because ClearALLTarget destroys it after MoveMachine has shifted its
        // conveyor.
        m_SelectBoxSubtractionMachine = Instantiate(m_SelectBoxSubtractionMachinePrefab);
        m_SelectBoxSubtractionMachine.name = "Machine";
        m_SelectBoxSubtractionMachine_Wheel = m_SelectBoxSubtractionMachine.transform.Find("Wheel").gameObject;
        m_SelectBoxSubtractionMachine_Conveyor = m_SelectBoxSubtractionMachine.transform.Find("Conveyor").gameObject;
        // Places the machine so the wheel's centre sits one half-height above y = −6.
        m_SelectBoxSubtractionMachine.transform.position = new Vector3(0, -6f + m_SelectBoxSubtractionMachine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
    }
    /// <summary>
    /// Inits the target.
    /// </summary>
    /// <param name="ProduceTarget">Produce target.</param>
    /// <param name="ProduceNum">Produce number.</param>
    /// <param name="ProducePosition">Produce position.</param>
    private void InitTarget(GameObject ProduceTarget, int ProduceNum, GameObject ProducePosition, List<GameObject> Ist)
    {
        // Creates ProduceNum cubes, all at the same spot. Callers spread them out afterwards. A
        // count of 0 creates nothing but still runs SumTargetList.
        for (int i = 0; i < ProduceNum; i++)
        {
            m_SelectBoxSubtractionCubeTarget = Instantiate(ProduceTarget);
            m_SelectBoxSubtractionCubeTarget.name = "CubeTarget";
            m_SelectBoxSubtractionCubeTarget.transform.parent = m_SelectBoxSubtractionCubeTargetGroup.transform;
            m_SelectBoxSubtractionCubeTarget.transform.position = ProducePosition.transform.position;
            Ist.Add(m_SelectBoxSubtractionCubeTarget);

            // Each cube gets a shelf child 0.5 below it, also kept in m_ShelfIst. The shelf is
            // later moved to the shelf group so it stays behind when the cube moves.
            m_SelectBoxSubtractionShelf = Instantiate(m_SelectBoxSubtractionShelfPrefab);
            m_SelectBoxSubtractionShelf.transform.parent = m_SelectBoxSubtractionCubeTarget.transform;
            m_SelectBoxSubtractionShelf.transform.localPosition = new Vector3(0, -0.5f, 0);
            m_ShelfIst.Add(m_SelectBoxSubtractionShelf);
        }

        // Appends this batch to the answer list, so the list order is the build order:
        // first-operand cubes, then augend cubes.
        SumTargetList(m_SumTargetIst, Ist);
    }

    ///// <summary>
    ///// 减法目标
    ///// </summary>
    private void InitCutTarget()
    {
        // One removal target per minuend unit, all at MinuendGoalDot. The CutTarget child is shown
        // and the Balloon child hidden until ShowCutTarget or ShowCutTargetAndMerge.
        for (int i = 0; i < m_MinuendNumbers[m_currentTest]; i++)
        {
            m_SelectBoxSubtractionCutTarget = Instantiate(m_SelectBoxSubtractionCutTargetPrefab);
            m_SelectBoxSubtractionCutTarget.name = "CutTarget";
            m_SelectBoxSubtractionCutTarget.transform.parent = m_SelectBoxSubtractionCutTargetGroup.transform;
            m_SelectBoxSubtractionCutTarget.transform.position = m_MinuendGoalDot.transform.position;
            m_SelectBoxSubtractionCutTarget.transform.Find("CutTarget").gameObject.SetActive(true);
            m_SelectBoxSubtractionCutTarget.transform.Find("Balloon").gameObject.SetActive(false);
            m_MinuendTargetIst.Add(m_SelectBoxSubtractionCutTarget);
        }
        // Spreads them left and right around MinuendGoalDot's x.
        CentreArrangeTarget(m_MinuendTargetIst, m_targetBorderX, false, ArrangeType.CentreArrangeHorizontal);
    }
    /// <summary>
    /// Inits the target.
    /// </summary>
    private void InitSelectTarget()
    {

         //取消
                 m_SelectBoxSubtractionCancelButton = Instantiate(m_SelectBoxSubtractionCancelButtonPrefab);
                // Parent group sits at the origin, so setting localPosition to the dot's world
                // position puts the button on the dot.
                m_SelectBoxSubtractionCancelButton.transform.parent = m_SelectBoxSubtractionSelectTargetGroup.transform;
                 m_SelectBoxSubtractionCancelButton.transform.localPosition =m_SelectTargetGoalDot.transform.position;
                // Its name parses to 0 in the input handlers, so picking it answers zero.
                m_SelectBoxSubtractionCancelButton.name = "0";
        // OnMouseAction is added at runtime to every button, the cancel button included.
        m_SelectBoxSubtractionCancelButton.AddComponent<OnMouseAction>();
                 m_SelectTargetIst.Add(m_SelectBoxSubtractionCancelButton);

        // Ten buttons named 1 to 10 follow the cancel button, so int.Parse of any button's name
        // gives its own list index.
        for (int i = 0; i < 10; i++)
        {
            m_SelectBoxSubtractionSelectTarget = Instantiate(m_SelectBoxSubtractionSelectTargetPrefab);
            m_SelectBoxSubtractionSelectTarget.transform.parent = m_SelectBoxSubtractionSelectTargetGroup.transform;
            m_SelectBoxSubtractionSelectTarget.transform.localPosition = m_SelectTargetGoalDot.transform.position;
            m_SelectBoxSubtractionSelectTarget.name = (i + 1).ToString();
            m_SelectBoxSubtractionSelectTarget.AddComponent<OnMouseAction>();
            m_SelectTargetIst.Add(m_SelectBoxSubtractionSelectTarget);
        }
        // The first element stays on the dot and each next one is 1.2 further right.
        ArrangeTarget(m_SelectTargetIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
    }
    private void InitPanel()
    {
        // Created fresh each build. ClearALLTarget destroys it.
        m_SelectBoxSubtractionNumberPanel = Instantiate(m_SelectBoxSubtractionNumberPanelPrefab);
        m_SelectBoxSubtractionNumberPanel.name = "NumberPanel";
        // Starts above the first button, half a button height plus 0.2 over the row.
        // RefurbishNumPanel then moves only its x.
        m_SelectBoxSubtractionNumberPanel.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + m_targetBorderY / 2f + 0.2f, 0);
        m_SelectBoxSubtractionNumberPanelText = m_SelectBoxSubtractionNumberPanel.transform.Find("Text").gameObject;
        m_SelectBoxSubtractionNumberPanelText.GetComponent<TextMesh>().text = "0";
    }
    /// <summary>
    /// 数字--文本预制体
    /// </summary>
    private void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum)
    {
        // Used for operator signs. Unlike the int overload, it collects no MoveDot children.
        TextTarget = Instantiate(m_SelectBoxSubtractionLITextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.position = TextPos;
        // Text and MoveText start with the same string. AddTextMove and SubTextMove later move
        // Text out so only MoveText travels and fades.
        TextTarget.transform.Find("Text").GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.transform.Find("MoveText").GetComponent<TextMesh>().text = TextNum.ToString();
    }

    /// <summary>
    /// 用一个TextMesh组成的数字--文本预制体
    /// </summary>
    private void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, int TextNum, ref List<GameObject> TextMoveDotIst)
    {
        // ref lets the caller's field hold the new instance, which ClearALLTarget later destroys.
        TextTarget = Instantiate(m_SelectBoxSubtractionLITextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.position = TextPos;
        TextTarget.transform.Find("Text").GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.transform.Find("MoveText").GetComponent<TextMesh>().text = TextNum.ToString();
        // Expects children named MoveDot/0 up to MoveDot/(TextNum−1) under the prefab.
        // Transform.Find returns null for a missing one, so .gameObject would throw. TextNum 0
        // collects nothing.
        for (int i = 0; i < TextNum; i++)
        {
            TextMoveDotIst.Add(TextTarget.transform.Find("MoveDot/" + i).gameObject);
        }
    }
    /// <summary>
    /// 初始化物体+摆放物体
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // Lays out items in groups of Num, starting from the first item's position. The Sum
        // argument is not read by this code.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    {
                        // Number of groups, rounded up. For example, 5 items with Num 2 gives 3.
                        for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                        {
                            if (i * Num != 0)
                            {
                                // The first item of each group after the first is offset by X from
                                // the first item of the previous group.
                                Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                            }
                            // Chains every later item along Y from the one before. Later groups
                            // overwrite the positions set for their members, so the final result
                            // is correct. Example with X 2 and Y −3 for five cubes: 0 and 1 form
                            // one column 3 apart, 2 and 3 start 2 to the right, and 4 starts 4 to
                            // the right.
                            for (int j = 1 + i * Num; j < Ist.Count; j++)
                            {
                                Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                            }
                        }

                        break;
                    }
                // Same algorithm with the axes swapped, giving rows of Num.
                case ArrangeType.MoreRowFixedNumHorizontal:
                    {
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
                // One-row and centring types are not handled here and fall through untouched.
                default:
                    break;
            }
        }
        else
        {
            // An empty list is reported and left alone.
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// 摆放物体
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // The first item stays where it is and each next item is placed one step from the previous
        // one. All items should start at the anchor so the first one sets the row's origin.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                // Used for the first-operand row on levels 3–4 and for the selection buttons, both
                // with 1.2 spacing.
                case ArrangeType.OneRowRandomNumHorizontal:
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        break;
                    }
                case ArrangeType.OneRowRandomNumVertical:
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        break;
                    }
                default:
                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    /// <summary>
    /// 居中摆放物体
    /// 
    /// </summary>
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        // Spreads items that all share one starting point evenly around it. A single item is left
        // in place. Non-tween moves write localPosition from world values, which works because
        // every caller's items are under a group at the origin. The calls here all pass IsTween
        // false.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case (ArrangeType.CentreArrangeHorizontal):
                    {
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        else
                        {
                            // Even count. For 4 items with d = 1.2, items 1 and 0 move left 0.6
                            // and 1.8, and items 2 and 3 move right 0.6 and 1.8.
                            if (Ist.Count % 2 == 0)
                            {
                                // The offset starts at half a step and grows by a full step per
                                // item outward from the centre pair.
                                float X1 = Objdistance / 2f;
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                                {
                                    if (i == Ist.Count / 2 - 1)
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - X1, "time", 1f, "easeType", iTween.EaseType.linear));
                                        }
                                        else
                                        {
                                            Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - X1, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                        }
                                        X1 = X1 + Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - X1, "easeType", iTween.EaseType.linear, "time", 1f));
                                        }
                                        else
                                        {
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - X1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                        }
                                        X1 = X1 + Objdistance;
                                    }

                                }

                                float X2 = Objdistance / 2f;
                                for (int i = Ist.Count / 2; i < Ist.Count; i++)
                                {
                                    if (i == Ist.Count / 2)
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + X2, "easeType", iTween.EaseType.linear, "time", 1f));
                                        }
                                        else
                                        {
                                            Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + X2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                        }
                                        X2 = X2 + Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + X2, "easeType", iTween.EaseType.linear, "time", 1f));
                                        }
                                        else
                                        {
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + X2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                        }
                                        X2 = X2 + Objdistance;
                                    }
                                }
                            }
                            else
                            {
                                // Odd count. The middle item (index Count/2) stays put. For 3
                                // items, item 0 moves 1.2 left and item 2 moves 1.2 right, and
                                // with 5 items the outer ones move 2.4.
                                float X = Objdistance;
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", gameObject.transform.position.x - X, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - X, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    X = X + Objdistance;
                                }

                                float Y = Objdistance;
                                for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", gameObject.transform.position.x + Y, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Y, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    Y = Y + Objdistance;
                                }
                            }

                        }
                        break;
                    }

                // Same scheme along y.
                case (ArrangeType.CentreArrangeVertical):
                    {
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        else
                        {
                            if (Ist.Count % 2 == 0)
                            {
                                float X1 = Objdistance / 2f;
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                                {
                                    if (i == Ist.Count / 2 - 1)
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - X1, "time", 1f, "easeType", iTween.EaseType.linear));
                                        }
                                        else
                                        {
                                            Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - X1, Ist[Ist.Count / 2 - 1].transform.position.z);
                                        }
                                        X1 = X1 + Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - X1, "easeType", iTween.EaseType.linear, "time", 1f));
                                        }
                                        else
                                        {
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - X1, Ist[i].transform.position.z);
                                        }
                                        X1 = X1 + Objdistance;
                                    }

                                }

                                float X2 = Objdistance / 2f;
                                for (int i = Ist.Count / 2; i < Ist.Count; i++)
                                {
                                    if (i == Ist.Count / 2)
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + X2, "easeType", iTween.EaseType.linear, "time", 1f));
                                        }
                                        else
                                        {
                                            Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + X2, Ist[Ist.Count / 2].transform.position.z);
                                        }
                                        X2 = X2 + Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + X2, "easeType", iTween.EaseType.linear, "time", 1f));
                                        }
                                        else
                                        {
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + X2, Ist[i].transform.position.z);
                                        }
                                        X2 = X2 + Objdistance;
                                    }
                                }
                            }
                            else
                            {
                                float X = Objdistance;
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", gameObject.transform.position.y - X, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - X, Ist[i].transform.position.z);
                                    }
                                    X = X + Objdistance;
                                }

                                float Y = Objdistance;
                                for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", gameObject.transform.position.y + Y, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Y, Ist[i].transform.position.z);
                                    }
                                    Y = Y + Objdistance;
                                }
                            }
                        }
                        break;
                    }
                default:
                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    //入工厂的条件
    private void SumTargetList(List<GameObject> MainIst, List<GameObject> TargetIst)
    {
        // Appends in list order, keeping cube order from the construction calls.
        for (int i = 0; i < TargetIst.Count; i++)
        {
            MainIst.Add(TargetIst[i]);
        }
    }

    private void SubTargetList(List<GameObject> TargetIst, int SubtractNum)
    {
        // Removes the last SubtractNum items. For a count of 5 and 2, j takes 4 and then 3.
        // SubtractNum larger than the count would index below zero, which the operand rule in
        // InitGameVariables prevents.
        for (int i = TargetIst.Count, j = TargetIst.Count - 1; j >= i - SubtractNum; j--)
        {
            TargetIst.RemoveAt(j);
        }
    }

    private void SetLine(GameObject obj, List<GameObject> objList, float excursionObj, float excursionList)
    {
        // Rebuilds from scratch on every call, so calling it every frame from Update does not pile
        // up lines.
        ClearLine();

        for (int i = 0; i < objList.Count; i++)
        {
            // One segment from the source object, shifted by excursionObj in y (callers pass −0.3,
            // below the numeral), to each dot, shifted by excursionList.
            m_linePos[0] = new Vector2(obj.transform.position.x, obj.transform.position.y + excursionObj);
            m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y + excursionList);
            // Each dot gets its own two-point line in the same colour, drawn right after its
            // points are set and kept in m_listLines for ClearLine.
            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = this.transform;
            m_line.color = new Color32(60, 120, 210, 255);
            m_line.Draw();
            m_listLines.Add(m_line);
        }
        // Switches the line canvas to world space with sorting order 10 so the lines layer with
        // the sprites. The step is skipped while no "VectorCanvas" exists.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject m_VectorCanvas = GameObject.Find("VectorCanvas");
            m_VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            m_VectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
            m_VectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }

    /// <summary>
    /// Pairs targetList[i] with objList[i], so targetList must have at least objList.Count entries.
    /// </summary>
    private void SetLine(List<GameObject> targetList, List<GameObject> objList, float excursionObj, float excursionList)
    {
        ClearLine();

        for (int i = 0; i < objList.Count; i++)
        {
            m_linePos[0] = new Vector2(targetList[i].transform.position.x, targetList[i].transform.position.y + excursionObj);
            m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y + excursionList);
            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = this.transform;
            m_line.color = new Color32(60, 120, 210, 255);
            m_line.Draw();
            m_listLines.Add(m_line);
        }
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject m_VectorCanvas = GameObject.Find("VectorCanvas");
            m_VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            m_VectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
            m_VectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }

    /// <summary>
    /// Called before every redraw, at the end of each line phase and in ClearALLTarget. It leaves
    /// m_listLines empty in all cases.
    /// </summary>
    private void ClearLine()
    {
        for (int i = 0; i < m_listLines.Count; i++)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }
    #endregion

    #region GUI
    /// <summary>
    /// Redoes the current test.
    /// </summary>
    private void RedoCurrentTest()
    {
        // Ignored while a pick is animating. Otherwise the pick is discarded and the same test
        // rebuilt.
        if (!m_duringAnimation)
        {
            // do not allow to click OnMouse_iOSConfirmButton during new test
            ChangeiOSConfirmButton(false);

            // A rebuilt test starts unanswered. Only the result chain sets this flag again.
            m_currentTestIsCorrect = false;

            NewTest();
        }
    }
    #endregion

    #region User Events
    /// <summary>
    /// 针对ios设备的鼠标事件分派
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        //点击
        switch (eventString)
        {
            case "enter":
                // Tablet flow. A tap ("enter") on a selection button only previews it, and the
                // confirm button's "down" commits it.
                if (m_buttonName.transform.parent.name == "PritGroup")
                {
                    // Every tap first resets all buttons to Idle, so a new tap replaces the
                    // previous preview instead of adding to it.
                    m_IsRefurbish = false;
                    //判断点击的是哪个数字
                    m_SelectBoxSubtractionNumberPanel.SetActive(false);//面板隐藏
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(false);//点击物体的Enter
                    m_buttonName.transform.Find("Idle").gameObject.SetActive(true);//点击物体的Idle

                    for (int i = 0; i < m_SelectTargetIst.Count; i++)//全体物体回归初始状态
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
                    }

                    // m_buttonName is the tapped button. Its name is its number.
                    m_buttonNumber = int.Parse(m_buttonName.name);//存储当前点击数字
                    m_IsRefurbish = true;

                    m_SelectBoxSubtractionNumberPanel.SetActive(true);//面板显示
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                    //展示点击物体本身之前的暗影
                    for (int i = 1; i <= m_buttonNumber; i++)//点击之前显示暗影
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                    }
                    // The confirm button becomes available only after a preview exists.
                    ChangeiOSConfirmButton(true);
                }
                break;
            case "down":
                // Commits the last previewed button. MouseActions never stores the confirm button
                // in m_buttonName, so the preview survives the confirm tap.
                if (sender == p_iOSConfirmButton)
                {
                    m_duringAnimation = true;
                    m_IsRefurbish = true;

                    m_SelectBoxSubtractionNumberPanel.SetActive(true);
                    // Fades the panel's alpha to 0 over 0.5 s.
                    iTween.ColorTo(m_SelectBoxSubtractionNumberPanel,
                   iTween.Hash("a", 0, "time", 0.5f));//关灯子物体全隐藏

                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);//选择目标的Enter
                    m_buttonName.transform.Find("Idle").gameObject.SetActive(false);

                    //展示物体本身
                    for (int i = 1; i <= m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                    }

                    // Sets m_duringAnimation, which blocks all input until NewTest, then splits
                    // the answer cubes by the pick.
                    HideUnnecessaryTarget();

                    // The test's type decides which animation chain runs. Every chain ends in
                    // ClickAndStartAI.
                    if (m_CurrentArithmeticsType[m_currentTest] == 1)
                    {
                        //展示关键物体
                        ClickAddtionEventInvoke();
                    }
                    else if (m_CurrentArithmeticsType[m_currentTest] == 0)
                    {
                        ClickSubtractionEventInvoke();
                    }
                    // Disabled again so the same pick cannot be confirmed twice.
                    ChangeiOSConfirmButton(false);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Mouses the actions, we use these for the on-screen confirm/redo buttons.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="eventString">Event string.</param>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        //动画播放时不允许反转-加开关避免多次点击
        if (m_duringAnimation)
        {
            // While a pick animates, every event is dropped, including redo and status-bar events.
            return;
        }

        // The base class handles the event before the local checks below.
        base.MouseActions(sender, eventString);

        //blocked off input durings animationst
       if (p_blocked)
        {
            // When blocked, only the base handling runs.
            return;
        }

        //不能屏蔽重做
        if (sender == p_redo && eventString == "down")
        {
            // Handled before the status-bar check, so redo still works when its button is a child
            // of the status bar.
            RedoCurrentTest();
        }

        //状态栏--退出
        if (sender.transform.parent == p_statusBar.transform)
        {
            // Other status-bar children are left to the base class.
            return;
        }

        //ios设备状态栏确定按钮背景隐藏后参考平台失效
        if (sender != p_iOSConfirmButton)
        {
            // Remembers the last sender other than the confirm button. That sender stays the
            // candidate answer until another button is touched.
            m_buttonName = sender;
        }

        // The platform flag picks tap-then-confirm handling. Other platforms use hover to preview
        // and a click to commit.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            //点击
            switch (eventString)
            {
                // Hover preview: shows the panel and darkens buttons 1..n. Unlike the tablet path,
                // it does not reset buttons first, because "exit" already did.
                case "enter":
                    if (m_buttonName.transform.parent.name == "PritGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);//存储当前点击数字
                        m_IsRefurbish = true;

                        m_SelectBoxSubtractionNumberPanel.SetActive(true);//面板显示
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                        //展示点击物体本身之前的暗影
                        for (int i = 1; i <= m_buttonNumber; i++)//点击之前显示暗影
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                        }
                    }
                    break;
                // Leaving a button sets the panel back to 0, hides it and returns every button to
                // Idle.
                case "exit":
                    if (m_buttonName.transform.parent.name == "PritGroup")
                    {
                        RefurbishNumPanel(0);
                        m_IsRefurbish = false;
                        m_SelectBoxSubtractionNumberPanel.SetActive(false);//面板隐藏
                        for (int i = 0; i < m_SelectTargetIst.Count; i++)//全体物体回归初始状态
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
                        }
                    }
                    break;
                // A click commits immediately with the same steps as the tablet confirm, minus the
                // confirm-button toggling.
                case "down":
                    if (m_buttonName.transform.parent.name == "PritGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);//存储当前点击数字
                        m_IsRefurbish = true;

                        m_SelectBoxSubtractionNumberPanel.SetActive(true);
                        iTween.ColorTo(m_SelectBoxSubtractionNumberPanel,
                       iTween.Hash("a", 0, "time", 0.5f));//关灯子物体全隐藏


                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Idle").gameObject.SetActive(false);

                        //展示物体本身
                        for (int i = 1; i <= m_buttonNumber; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                        }

                        HideUnnecessaryTarget();

                        if (m_CurrentArithmeticsType[m_currentTest] == 1)
                        {
                            //展示关键物体
                            ClickAddtionEventInvoke();
                        }
                        else if (m_CurrentArithmeticsType[m_currentTest] == 0)
                        {
                            ClickSubtractionEventInvoke();
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 增法动画
    /// </summary>
    private void ClickAddtionEventInvoke()
    {



        // Level 2 shows the addition with dots flying from the numeral to the cubes. Level 4
        // animates the written equation. Other levels never draw an addition test.
        if (m_currentLevel == 2)
        {
            AugSetLineDotMove();
        }
        else if (m_currentLevel == 4)
        {
            AddTextMove();
        }

    }
    /// <summary>
    /// 减法法动画
    /// </summary>
    private void ClickSubtractionEventInvoke()
    {
        // Levels 0–2 show the cubes directly. Levels 3–4 animate the equation numerals first.
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
        {
            MinuSetLineDotMove();
        }
        else if (m_currentLevel == 3 || m_currentLevel == 4)
        {
            SubTextMove();
        }
    }
    /// <summary>
    /// 隐藏不需要的物体
    /// </summary>
    private void HideUnnecessaryTarget()
    {
        // Set here rather than by the callers, so any commit path locks input.
        m_duringAnimation = true;

        // The zero button and every button above the pick are hidden, leaving buttons 1..n as the
        // picked amount.
        m_SelectTargetIst[0].gameObject.SetActive(false);
        for (int i = m_buttonNumber + 1; i < m_SelectTargetIst.Count; i++)
        {
            m_SelectTargetIst[i].SetActive(false);
        }
        // When fewer buttons are picked than there are answer cubes, the first n cubes count as
        // matched and the rest go to the error list. For example, with 3 cubes and a pick of 2,
        // two are matched and one is an error.
        if (m_buttonNumber < m_SumTargetIst.Count)
        {
            for (int i = 0; i < m_buttonNumber; i++)
            {
                m_SelectRightIst.Add(m_SumTargetIst[i]);
            }
            for (int i = m_buttonNumber; i < m_SumTargetIst.Count; i++)
            {
                m_ErrorSelectRightIst.Add(m_SumTargetIst[i]);
            }
            // The error pile starts one spacing past the matched row, half a button height lower.
            // With 2 matched: −6.6 + 3·1.2 = −3.0.
            m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SelectRightIst.Count + 1) * m_targetBorderX, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2f, 0);
        }
        else
        {
            for (int i = 0; i < m_SumTargetIst.Count; i++)
            {
                m_SelectRightIst.Add(m_SumTargetIst[i]);
            }
            // With a pick of at least the cube count, every cube is matched. JudgeResult detects a
            // pick larger than the count by comparing the numbers.
            m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SumTargetIst.Count + 1) * m_targetBorderX, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2f, 0);
        }
    }
    //加法加数行动画
    private void AugSetLineDotMove()
    {
        // Colours the moving copies of the operator and numeral with the same colour as the lines.
        m_SelectBoxSubtractionOperatorTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);
        m_SelectBoxSubtractionAugendTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);

        // Update now draws lines from the augend numeral to its dots every frame while they fly.
        m_IsAugProduceLine = true;
        for (int i = 0; i < m_AugendTargetIst.Count; i++)
        {
            // Every dot shares the same time and delay, so the last dot's tween finishes together
            // with the others, and only it triggers ShowAugendTarget.
            if (i == m_AugendTargetIst.Count - 1)
            {
                iTween.MoveTo(m_AugendDotIst[i], iTween.Hash("Position", new Vector3(m_AugendTargetIst[i].transform.position.x, m_AugendTargetIst[i].transform.position.y + m_targetBorderY / 2f, 0),
                                                           "time", 1f,
                                                            "delay", 0.5f,
                                                            "easetype", iTween.EaseType.linear,
                                                            "oncomplete", "ShowAugendTarget",
                                                            "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_AugendDotIst[i], iTween.Hash("Position", new Vector3(m_AugendTargetIst[i].transform.position.x, m_AugendTargetIst[i].transform.position.y + m_targetBorderY / 2f, 0),
                                                           "time", 1f,
                                                            "delay", 0.5f,
                                                            "easetype", iTween.EaseType.linear));
            }
        }
    }
    private void ShowAugendTarget()
    {
        for (int i = 0; i < m_AugendTargetIst.Count; i++)
        {
            m_AugendTargetIst[i].SetActive(true);
        }
        // The 0.5 s pause leaves the revealed cubes and lines visible before InvokeAI clears them.
        Invoke("InvokeAI", 0.5f);
    }
    private void InvokeAI()
    {
        // The line phase ends. The flag goes false before ClearLine so Update does not redraw.
        m_IsAugProduceLine = false;
        ClearLine();
        // Dims the operator and numeral to alpha 0.2 rather than hiding them.
        iTween.ColorTo(m_SelectBoxSubtractionOperatorTextMesh, iTween.Hash("a", 0.2f, "time", 1f));
        iTween.ColorTo(m_SelectBoxSubtractionAugendTextMesh, iTween.Hash("a", 0.2f, "time", 1f));
        // Correct exactly when the pick equals first+second. For 3+2, only 5 is correct.
        m_currentTestIsCorrect = (m_SumTargetIst.Count == m_buttonNumber ? true : false);
        ClickAndStartAI();
    }
    //加法加数行加数数字动画
    private void AddTextMove()
    {
        // Moves each static "Text" child under the equation group so it stays in place. The later
        // moves and fades on the text objects then only affect MoveText and the dots, and
        // ClearALLTarget destroys the static copies with the group.
        m_SelectBoxSubtractionInitialTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
        m_SelectBoxSubtractionOperatorTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
        m_SelectBoxSubtractionAugendTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;

        m_SelectBoxSubtractionInitialTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);
        m_SelectBoxSubtractionOperatorTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);
        m_SelectBoxSubtractionAugendTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);

        // Centres the first numeral over its cube row: x = InitialGoalDot.x + (n/2 − 0.5)·1.2, y
        // 1. For n = 4, that is 1.8 right of the row start, midway between cubes 0 and 3.
        iTween.MoveTo(m_SelectBoxSubtractionInitialTextMesh, iTween.Hash("position", new Vector3(m_InitialGoalDot.transform.position.x + (m_InitialNumbers[m_currentTest] / 2f - 0.5f) * m_targetBorderX, 1, 0),
                                                        "time", 0.5f,
                                                         "delay", 0.5f,
                                                         "easetype", iTween.EaseType.linear,
                                                         "oncomplete", "ProduceAddendTarget",
                                                         "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Step 2 of the level 4 addition chain: dots fly from the first numeral to the top of each
    /// first-operand cube. The last dot's completion continues the chain.
    /// </summary>
    private void ProduceAddendTarget()
    {
        m_IsInitialProduceLine = true;
        for (int i = 0; i < m_InitialTargetIst.Count; i++)
        {
            if (i == m_InitialTargetIst.Count - 1)
            {
                iTween.MoveTo(m_InitialDotIst[i], iTween.Hash("Position", new Vector3(m_InitialTargetIst[i].transform.position.x, m_InitialTargetIst[i].transform.position.y + m_targetBorderY / 2f, 0),
                                                            "time", 1f,
                                                             "delay", 0.5f,
                                                             "easetype", iTween.EaseType.linear,
                                                             "oncomplete", "ShowProduceAddendTarget",
                                                            "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_InitialDotIst[i], iTween.Hash("Position", new Vector3(m_InitialTargetIst[i].transform.position.x, m_InitialTargetIst[i].transform.position.y + m_targetBorderY / 2f, 0),
                                                            "time", 1f,
                                                             "delay", 0.5f,
                                                             "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// Reveals the first-operand cubes once their dots arrive.
    /// </summary>
    private void ShowProduceAddendTarget()
    {
        for (int i = 0; i < m_InitialTargetIst.Count; i++)
        {
            m_InitialTargetIst[i].SetActive(true);
        }
      
        Invoke("InvokeAugTextMove", 0.5f);
    }

    /// <summary>
    /// Step 3: ends the first line phase, fades the first numeral's moving copy out, and moves the
    /// augend numeral over its cubes.
    /// </summary>
    private void InvokeAugTextMove()
    {
        m_IsInitialProduceLine = false;
        ClearLine();
        iTween.ColorTo(m_SelectBoxSubtractionInitialTextMesh, iTween.Hash("a", 0, "time", 1f));

        // AugendGoalDot's x is where AugInvoke centred the augend cubes, so the numeral lands
        // above them at y 1.
        iTween.MoveTo(m_SelectBoxSubtractionAugendTextMesh, iTween.Hash("position", new Vector3(m_AugendGoalDot.transform.position.x, 1, 0),
                                                        "time", 0.5f,
                                                         "delay", 0.5f,
                                                         "easetype", iTween.EaseType.linear,
                                                         "oncomplete", "ProduceAugendTarget",
                                                         "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// Step 4: the augend dots fly to the augend cubes. These tweens take 0.5 s, half as long as
    /// the first operand's.
    /// </summary>
    private void ProduceAugendTarget()
    {
        m_IsAugProduceLine = true;
        for (int i = 0; i < m_AugendTargetIst.Count; i++)
        {
            if (i == m_AugendTargetIst.Count - 1)
            {
                iTween.MoveTo(m_AugendDotIst[i], iTween.Hash("Position", new Vector3(m_AugendTargetIst[i].transform.position.x, m_AugendTargetIst[i].transform.position.y + m_targetBorderY / 2f, 0),
                                                           "time", 0.5f,
                                                             "delay", 0.5f,
                                                              "easetype", iTween.EaseType.linear,
                                                              "oncomplete", "ShowProduceAugendTarget",
                                                            "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_AugendDotIst[i], iTween.Hash("Position", new Vector3(m_AugendTargetIst[i].transform.position.x, m_AugendTargetIst[i].transform.position.y + m_targetBorderY / 2f, 0),
                                                           "time", 0.5f,
                                                             "delay", 0.5f,
                                                             "easetype", iTween.EaseType.linear));
            }
        }
    }
    /// <summary>
    /// Reveals the augend cubes when the last dot arrives.
    /// </summary>
    private void ShowProduceAugendTarget()
    {
        for (int i = 0; i < m_AugendTargetIst.Count; i++)
        {
            m_AugendTargetIst[i].SetActive(true);
        }

        Invoke("InvokeAddOperatorTextMove", 0.5f);
    }

    /// <summary>
    /// Step 5: fades the augend numeral and brings the "+" to the first augend cube's top-left,
    /// half a spacing left and half a button height up.
    /// </summary>
    private void InvokeAddOperatorTextMove()
    {
        m_IsAugProduceLine = false;
        ClearLine();
        iTween.ColorTo(m_SelectBoxSubtractionAugendTextMesh, iTween.Hash("a", 0, "time", 1f));
        // Reads the augend cube positions before Merge moves them.
        iTween.MoveTo(m_SelectBoxSubtractionOperatorTextMesh, iTween.Hash("position", new Vector3(m_AugendTargetIst[0].transform.position.x - m_targetBorderX / 2f, m_AugendTargetIst[0].transform.position.y + m_targetBorderY / 2f, 0),
                                                        "time", 0.5f,
                                                         "delay", 0.5f,
                                                         "easetype", iTween.EaseType.linear,
                                                         "oncomplete", "Merge",
                                                         "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// Slides the "+" to half a spacing past the last first-operand cube, x = start + (n −
    /// 0.5)·1.2, and then fades it in EndInvoke.
    /// </summary>
    private void Merge()
    {
        iTween.MoveTo(m_SelectBoxSubtractionOperatorTextMesh, iTween.Hash("x", m_InitialGoalDot.transform.position.x + (m_InitialNumbers[m_currentTest] - 0.5f) * m_targetBorderX,
                                                        "time", 0.5f,
                                                         "delay", 0.5f,
                                                         "easetype", iTween.EaseType.linear,
                                                         "oncomplete", "EndInvoke",
                                                         "oncompletetarget", this.gameObject));

        for (int i = 0; i < m_AugendTargetIst.Count; i++)
        {
            // Augend cube i continues the first row at start + (n + i)·1.2. For n = 3, the augend
            // cubes go to 3.6 and 4.8 past the start, with the "+" at 3.0 between them and the
            // last first-operand cube.
            iTween.MoveTo(m_AugendTargetIst[i], iTween.Hash("x", m_InitialGoalDot.transform.position.x + (m_InitialNumbers[m_currentTest] + i) * m_targetBorderX,
                                                        "time", 0.5f,
                                                         "delay", 0.5f,
                                                         "easetype", iTween.EaseType.linear));

        }
    }
    private void EndInvoke()
    {
        iTween.ColorTo(m_SelectBoxSubtractionOperatorTextMesh, iTween.Hash("a", 0, "time", 1f));
        // Same correctness rule as InvokeAI: correct only when the pick equals the count of all
        // answer cubes.
        m_currentTestIsCorrect = (m_SumTargetIst.Count == m_buttonNumber ? true : false);
        ClickAndStartAI();
    }
    /// <summary>
    /// Mins the set line dot move.
    /// </summary>
    private void MinuSetLineDotMove()
    {
        // Detaches every shelf into the shelf group at sorting order 2 before any cube moves, so
        // the shelves stay put when cubes are lifted or carried away.
        for (int i = 0; i < m_ShelfIst.Count; i++)
        {
            m_ShelfIst[i].transform.parent = m_SelectBoxSubtractionShelfGroup.transform;
            m_ShelfIst[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
        }


        m_SelectBoxSubtractionOperatorTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);
        m_SelectBoxSubtractionMinuendTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);

        // Update draws lines from the minuend numeral to its dots while they fly.
        m_IsMinuProduceLine = true;
        // Unlike the addition paths, every dot's tween here names ShowMinuendTarget as its
        // completion callback.
        for (int i = 0; i < m_MinuendTargetIst.Count; i++)
        {

            iTween.MoveTo(m_MinuendDotIst[i], iTween.Hash("Position", new Vector3(m_MinuendTargetIst[i].transform.position.x, m_MinuendTargetIst[i].transform.position.y + m_targetBorderY / 2f, 0),
                                                           "time", 1f,
                                                            "delay", 0.5f,
                                                            "easetype", iTween.EaseType.linear,
                                                            "oncomplete", "ShowMinuendTarget",
                                                            "oncompletetarget", this.gameObject));
        }
    }
    private void ShowMinuendTarget()
    {
        for (int i = 0; i < m_MinuendTargetIst.Count; i++)
        {
            m_MinuendTargetIst[i].SetActive(true);
        }
        // MoveOperatorTextMesh runs 0.5 s after ShowMinuendTarget.
        Invoke("MoveOperatorTextMesh", 0.5f);
    }

    private void MoveOperatorTextMesh()
    {
        // Stops and removes the guide lines before the "-" moves.
        m_IsMinuProduceLine = false;
        ClearLine();
        // Drops the "-" onto the middle of the removal targets: the first target's x plus
        // (count−1)·1.2/2. For 3 targets centred on x 3.5, the first is at 2.3 and the centre at
        // 3.5.
        iTween.MoveTo(m_SelectBoxSubtractionOperatorTextMesh, iTween.Hash("Position", new Vector3(m_MinuendTargetIst[0].transform.position.x + (m_MinuendTargetIst.Count - 1) * m_targetBorderX / 2f, m_MinuendTargetIst[0].transform.position.y, 0),
                                                        "time", 1f,
                                                         "delay", 0.5f,
                                                         "easetype", iTween.EaseType.easeInBack,
                                                         "oncomplete", "ShowCutTarget",
                                                         "oncompletetarget", this.gameObject));
    }



    private void ShowCutTarget()
    {
        // The sign is hidden rather than faded once it reaches the targets.
        m_SelectBoxSubtractionOperatorTextMesh.SetActive(false);
        // The numeral is dimmed to alpha 0.2 and stays visible.
        iTween.ColorTo(m_SelectBoxSubtractionMinuendTextMesh, iTween.Hash("a", 0.2f, "time", 1f));

        for (int i = 0; i < m_MinuendTargetIst.Count; i++)
        {
            m_MinuendTargetIst[i].transform.Find("CutTarget").gameObject.SetActive(true);
            m_MinuendTargetIst[i].transform.Find("Balloon").gameObject.SetActive(true);
        }

        // Set before the lift animation, which ends in ClickAndStartAI and then in Finish, where
        // this flag is read.
        m_currentTestIsCorrect = (m_SumTargetIst.Count == m_buttonNumber ? true : false);
        // Staggered pairing: each removal target takes a cube from the end of the first-operand
        // list, one per second.
        MoveCutTargetList(m_MinuendTargetIst, m_InitialTargetIst, true);
    }
    ////减法减数行动画
    private void SubTextMove()
    {
        // Same static-copy split as AddTextMove, for the subtraction numerals.
        m_SelectBoxSubtractionInitialTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
        m_SelectBoxSubtractionOperatorTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
        m_SelectBoxSubtractionMinuendTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;

        m_SelectBoxSubtractionInitialTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);
        m_SelectBoxSubtractionOperatorTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);
        m_SelectBoxSubtractionMinuendTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);

        // Same centring as in AddTextMove: (n/2 − 0.5) spacings past InitialGoalDot at y 1.
        iTween.MoveTo(m_SelectBoxSubtractionInitialTextMesh, iTween.Hash("position", new Vector3(m_InitialGoalDot.transform.position.x + (m_InitialNumbers[m_currentTest] / 2f - 0.5f) * m_targetBorderX, 1, 0),
                                                        "time", 0.5f,
                                                         "delay", 0.5f,
                                                         "easetype", iTween.EaseType.linear,
                                                         "oncomplete", "ProduceSubtrahendTarget",
                                                         "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Dots fly from the first numeral to each first-operand cube. The last dot continues the
    /// chain.
    /// </summary>
    private void ProduceSubtrahendTarget()
    {
        m_IsInitialProduceLine = true;
        for (int i = 0; i < m_InitialTargetIst.Count; i++)
        {
            if (i == m_InitialTargetIst.Count - 1)
            {
                iTween.MoveTo(m_InitialDotIst[i], iTween.Hash("Position", new Vector3(m_InitialTargetIst[i].transform.position.x, m_InitialTargetIst[i].transform.position.y + m_targetBorderY / 2f, 0),
                                                            "time", 1f,
                                                             "delay", 0.5f,
                                                             "easetype", iTween.EaseType.linear,
                                                             "oncomplete", "ShowProduceSubtrahendTarget",
                                                            "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_InitialDotIst[i], iTween.Hash("Position", new Vector3(m_InitialTargetIst[i].transform.position.x, m_InitialTargetIst[i].transform.position.y + m_targetBorderY / 2f, 0),
                                                            "time", 1f,
                                                             "delay", 0.5f,
                                                             "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// The shelves are detached before the cubes appear, which is earlier than in the level 0–2
    /// path.
    /// </summary>
    private void ShowProduceSubtrahendTarget()
    {
        for (int i = 0; i < m_ShelfIst.Count; i++)
        {
            m_ShelfIst[i].transform.parent = m_SelectBoxSubtractionShelfGroup.transform;
            m_ShelfIst[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
        }

        for (int i = 0; i < m_InitialTargetIst.Count; i++)
        {
            m_InitialTargetIst[i].SetActive(true);
        }

        Invoke("InvokeSubtrahendTextMove", 0.5f);
    }
    /// <summary>
    /// Ends the first line phase, fades the first numeral's moving copy, and moves the minuend
    /// numeral over the removal targets.
    /// </summary>
    private void InvokeSubtrahendTextMove()
    {
        m_IsInitialProduceLine = false;
        ClearLine();
        iTween.ColorTo(m_SelectBoxSubtractionInitialTextMesh, iTween.Hash("a", 0, "time", 1f));

        // The minuend and augend goal dots share an x on every level, so AugendGoalDot's x also
        // sits over the minuend targets.
        iTween.MoveTo(m_SelectBoxSubtractionMinuendTextMesh, iTween.Hash("position", new Vector3(m_AugendGoalDot.transform.position.x, 1, 0),
                                                        "time", 0.5f,
                                                         "delay", 0.5f,
                                                         "easetype", iTween.EaseType.linear,
                                                         "oncomplete", "ProduceMinuendTarget",
                                                         "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// Minuend dots fly for 0.5 s. The last one triggers the reveal.
    /// </summary>
    private void ProduceMinuendTarget()
    {
        m_IsMinuProduceLine = true;
        for (int i = 0; i < m_MinuendTargetIst.Count; i++)
        {
            if (i == m_MinuendTargetIst.Count - 1)
            {
                iTween.MoveTo(m_MinuendDotIst[i], iTween.Hash("Position", new Vector3(m_MinuendTargetIst[i].transform.position.x, m_MinuendTargetIst[i].transform.position.y + m_targetBorderY / 2f, 0),
                                                           "time", 0.5f,
                                                             "delay", 0.5f,
                                                              "easetype", iTween.EaseType.linear,
                                                              "oncomplete", "ShowProduceMinuendTarget",
                                                            "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_MinuendDotIst[i], iTween.Hash("Position", new Vector3(m_MinuendTargetIst[i].transform.position.x, m_MinuendTargetIst[i].transform.position.y + m_targetBorderY / 2f, 0),
                                                           "time", 0.5f,
                                                             "delay", 0.5f,
                                                             "easetype", iTween.EaseType.linear));
            }
        }
    }
    private void ShowProduceMinuendTarget()
    {
        for (int i = 0; i < m_MinuendTargetIst.Count; i++)
        {
            m_MinuendTargetIst[i].SetActive(true);
        }
        // InvokeSubOperatorTextMove runs 0.5 s after the reveal.
        Invoke("InvokeSubOperatorTextMove", 0.5f);
    }

    /// <summary>
    /// Ends the second line phase and fades the minuend copy fully out, where the level 0–2 path
    /// only dims it to alpha 0.2.
    /// </summary>
    private void InvokeSubOperatorTextMove()
    {
        m_IsMinuProduceLine = false;
        ClearLine();
        iTween.ColorTo(m_SelectBoxSubtractionMinuendTextMesh, iTween.Hash("a", 0, "time", 1f));
        // Same centre-of-targets target as MoveOperatorTextMesh.
        iTween.MoveTo(m_SelectBoxSubtractionOperatorTextMesh, iTween.Hash("Position", new Vector3(m_MinuendTargetIst[0].transform.position.x + (m_MinuendTargetIst.Count - 1) * m_targetBorderX / 2f, m_MinuendTargetIst[0].transform.position.y, 0),
                                                        "time", 1f,
                                                         "delay", 0.5f,
                                                         "easetype", iTween.EaseType.easeInBack,
                                                         "oncomplete", "ShowCutTargetAndMerge",
                                                         "oncompletetarget", this.gameObject));
    }
    private void ShowCutTargetAndMerge()
    {
        // Hides the "-" once it reaches the targets, then shows each target's CutTarget and
        // Balloon children.
        m_SelectBoxSubtractionOperatorTextMesh.SetActive(false);

        for (int i = 0; i < m_MinuendTargetIst.Count; i++)
        {
            m_MinuendTargetIst[i].transform.Find("CutTarget").gameObject.SetActive(true);
            m_MinuendTargetIst[i].transform.Find("Balloon").gameObject.SetActive(true);
        }

        // Same rule as ShowCutTarget: correct exactly when the pick equals first−second.
        m_currentTestIsCorrect = (m_SumTargetIst.Count == m_buttonNumber ? true : false);
        // Unstaggered pairing: all removal targets move to the cubes after a one-second delay.
        MoveCutTargetList(m_MinuendTargetIst, m_InitialTargetIst, false);
    }

    /// <summary>
    /// Waits 0.5 s, then moves item i to the goal dot plus i·1.2 in x (or i button heights in y
    /// when Vertical), raised 0.67 in the horizontal case.
    /// </summary>
    IEnumerator MoveTargetRightList(List<GameObject> Ist, GameObject to, bool Vertical)
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Ist.Count; i++)
        {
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

    /// <summary>
    /// Same layout as MoveTargetRightList, but with a one-second wait and no raise.
    /// </summary>
    IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to, bool Vertical)
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < Ist.Count; i++)
        {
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
    /// Running delay for the staggered removal moves. It grows by one second per target, carries
    /// over until NewTest resets it to 0, and is overwritten with 1 by the unstaggered branch.
    /// </summary>
    float m_delayCutMoveTime;
    /// <summary>
    /// Loops over m_MinuendTargetIst.Count, not Ist.Count. Both callers pass that list as Ist, so
    /// the two match.
    /// </summary>
    private void MoveCutTargetList(List<GameObject> Ist, List<GameObject> targetIst, bool IsDelay)
    {
        for (int i = 0; i < m_MinuendTargetIst.Count; i++)
        {
            if (IsDelay)
            {
                m_delayCutMoveTime = m_delayCutMoveTime + 1f;
                // Target i goes to the cube at the end minus i. For first 5 and second 2, target 0
                // goes to cube 4 after 1 s and target 1 to cube 3 after 2 s. The completion passes
                // i to DelayCutTargetRise.
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[targetIst.Count - 1 - i].transform.position,
                                                        "time", 0.5f,
                                                        "delay", m_delayCutMoveTime,
                                                         "easetype", iTween.EaseType.linear,
                                                         "oncomplete", "DelayCutTargetRise", "oncompleteparams", i,
                                                         "oncompletetarget", this.gameObject));
            }
            else
            {
                // Target i goes to cube (first − second + i), in order. For 5−2, target 0 goes to
                // cube 3 and target 1 to cube 4. All start after 1 s.
                m_delayCutMoveTime = 1f;
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[m_InitialTargetIst.Count - m_MinuendTargetIst.Count + i].transform.position,
                                                        "time", 0.5f,
                                                         "delay", m_delayCutMoveTime,
                                                         "easetype", iTween.EaseType.linear,
                                                         "oncomplete", "CutTargetRise", "oncompleteparams", i,
                                                         "oncompletetarget", this.gameObject));
            }
        }
    }
    /// <summary>
    /// Shows the balloon, then lifts the paired first-operand cube and its removal target to y 6.5
    /// over 0.8 s. The pairing matches MoveCutTargetList's unstaggered branch, and these cubes are
    /// the ones SubTargetList removed from the answer.
    /// </summary>
    private void CutTargetRise(int ObjNumber)
    {
        m_MinuendTargetIst[ObjNumber].transform.Find("Balloon").gameObject.SetActive(true);
        if (ObjNumber == m_MinuendTargetIst.Count - 1)
        {
            // Only the last pair's completion continues to ClickAndStartAI.
            iTween.MoveTo(m_InitialTargetIst[m_InitialTargetIst.Count - m_MinuendTargetIst.Count + ObjNumber], iTween.Hash("y", 6.5f,
                                                       "time", 0.8f,
                                                       "delay", 0.2f,
                                                       "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_MinuendTargetIst[ObjNumber], iTween.Hash("y", 6.5f,
                                                       "time", 0.8f,
                                                       "delay", 0.2f,
                                                        "easetype", iTween.EaseType.linear,
                                                        "oncomplete", "ClickAndStartAI",
                                                       "oncompletetarget", this.gameObject));
        }
        else
        {
            iTween.MoveTo(m_InitialTargetIst[m_InitialTargetIst.Count - m_MinuendTargetIst.Count + ObjNumber], iTween.Hash("y", 6.5f,
                                                  "time", 0.8f,
                                                  "delay", 0.2f,
                                                  "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_MinuendTargetIst[ObjNumber], iTween.Hash("y", 6.5f,
                                                  "time", 0.8f,
                                                  "delay", 0.2f,
                                                   "easetype", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Counterpart for the staggered pairing. It indexes the first-operand cubes from the end,
    /// matching MoveCutTargetList.
    /// </summary>
    private void DelayCutTargetRise(int ObjNumber)
    {
        m_MinuendTargetIst[ObjNumber].transform.Find("Balloon").gameObject.SetActive(true);

        // Raises the lifted cube's "Target" sprite to sorting order 10 for the climb.
        m_InitialTargetIst[m_InitialTargetIst.Count - 1 - ObjNumber].transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder = 10;

        // The last index has the longest delay, so its completion to ClickAndStartAI comes after
        // every other pair.
        if (ObjNumber == m_MinuendTargetIst.Count - 1)
        {
            iTween.MoveTo(m_InitialTargetIst[m_InitialTargetIst.Count - 1 - ObjNumber], iTween.Hash("y", 6.5f,
                                                      "time", 0.8f,
                                                      "delay", 0.2f,
                                                      "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_MinuendTargetIst[ObjNumber], iTween.Hash("y", 6.5f,
                                                      "time", 0.8f,
                                                      "delay", 0.2f,
                                                       "easetype", iTween.EaseType.linear,
                                                       "oncomplete", "ClickAndStartAI",
                                                      "oncompletetarget", this.gameObject));
        }
        else
        {
            iTween.MoveTo(m_InitialTargetIst[m_InitialTargetIst.Count - 1 - ObjNumber], iTween.Hash("y", 6.5f,
                                                      "time", 0.8f,
                                                      "delay", 0.2f,
                                                      "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_MinuendTargetIst[ObjNumber], iTween.Hash("y", 6.5f,
                                                      "time", 0.8f,
                                                      "delay", 0.2f,
                                                       "easetype", iTween.EaseType.linear));
        }

    }

    /// <summary>
    /// Common end of every animation chain. Shelves are detached again before any cube is carried
    /// away.
    /// </summary>
    private void ClickAndStartAI()
    {
        for (int i = 0; i < m_ShelfIst.Count; i++)
        {
            m_ShelfIst[i].transform.parent = m_SelectBoxSubtractionShelfGroup.transform;
            m_ShelfIst[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
        }

        // A pick of 0 always takes the error route. When the answer is really 0,
        // m_currentTestIsCorrect is still true, so Finish records a success after the empty error
        // list has moved.
        if (m_buttonNumber == 0)
        {
            m_IsError = true;
            Invoke("InvokeFinish", 0.5f);
        }
        else if (m_SumTargetIst.Count == 0)
        {
            Invoke("Finish", 0.5f);
        }
        else
        {
            // Otherwise the matched cubes line up from RightGoalDot after 0.5 s, and the judgement
            // comes after 2 s.
            StartCoroutine(MoveTargetRightList(m_SelectRightIst, m_RightGoalDot, false));
            Invoke("JudgeResult", 2f);
        }


    }

    private void JudgeResult()
    {
        // Too few picked: the error flag is set so InvokeFinish later carries the unmatched cubes
        // to the error pile after the conveyor runs.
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
    /// The conveyor, the matched cubes and the button group all slide 15 units right at speed 4,
    /// about 3.75 s.
    /// </summary>
    private void MoveMachine()
    {
        iTween.MoveBy(m_SelectBoxSubtractionMachine_Conveyor, iTween.Hash("x", 15,
                                                                         "speed", 4,
                                                                          "easetype", iTween.EaseType.linear));

        for (int i = 0; i < m_SelectRightIst.Count; i++)
        {
            iTween.MoveBy(m_SelectRightIst[i], iTween.Hash("x", 15,
                                                                             "speed", 4,
                                                                              "easetype", iTween.EaseType.linear));
        }

        // Only the button group's tween carries the completion, which starts InvokeFinish.
        iTween.MoveBy(m_SelectBoxSubtractionSelectTargetGroup, iTween.Hash("x", 15,
                                                                         "speed", 4,
                                                                         "easetype", iTween.EaseType.linear,
                                                                         "oncomplete", "InvokeFinish",
                                                                         "oncompletetarget", this.gameObject));
    }

    private void InvokeFinish()
    {
        // The error route moves the unmatched cubes to ErrorGoalDot after a one-second wait and
        // calls Finish 2 s later. Otherwise Finish runs after 0.5 s.
        if (m_IsError)
        {
            StartCoroutine(MoveTargetList(m_ErrorSelectRightIst, m_ErrorGoalDot, false));
            Invoke("Finish", 2f);
        }
        else
        {
            Invoke("Finish", 0.5f);
        }
    }

    private void Finish()
    {
        // The player stays hidden until this result step and is shown for both outcomes.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            // Advances only on success, so a failed test is redone with the same operands.
            // Progress is tests done over seven, for example 3/7 ≈ 0.43 after the third success.
            m_currentTest = m_currentTest + 1;
            float percentageComplete = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentageComplete);
        }
        else
        {
            // On failure the player update is the same one used on success, followed by the
            // failure beacon and the failure status-bar update.
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Places the failure beacon at the error pile when the error route ran, otherwise one unit
    /// right of the button-row start.
    /// </summary>
    private void FailedEffect()
    {
        if (m_IsError)
        {
            p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
        }
        else
        {
            p_beaconMiddle.transform.position = m_SelectTargetGoalDot.transform.position + new Vector3(1, 0, 0);
        }
    }
    /// <summary>
    /// Rebuilds the scene for m_currentTest. Every flag read by Update, the input handlers and the
    /// result chain is reset here.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        // Clears the staggered-move delay so the next test's removal targets start again at one
        // second.
        m_delayCutMoveTime = 0;
        m_IsRefurbish = false;
        m_duringAnimation = false;
        m_IsInitialProduceLine = false;
        m_IsMinuProduceLine = false;
        m_IsAugProduceLine = false;
        m_IsError = false;


        // BuildSectionUI refills the cleared lists and recreates the machine, groups, texts and
        // panel.
        BuildSectionUI();
    }
    /// <summary>
    /// Clears the ALL target.
    /// </summary>
    private void ClearALLTarget()
    {
        //清除算式
        if (m_EquationGroup != null)
        {
            // Also takes the static numeral copies that AddTextMove and SubTextMove moved under
            // this group.
            Destroy(m_EquationGroup);
        }

        if (m_SelectBoxSubtractionCubeTargetGroup != null)
        {
            Destroy(m_SelectBoxSubtractionCubeTargetGroup);
        }

        if (m_SelectBoxSubtractionCutTargetGroup != null)
        {
            Destroy(m_SelectBoxSubtractionCutTargetGroup);
        }

        //清除选数面板
        if (m_SelectBoxSubtractionSelectTargetGroup != null)
        {
            Destroy(m_SelectBoxSubtractionSelectTargetGroup);
        }
        if (m_SelectBoxSubtractionNumberPanel != null)
        {
            Destroy(m_SelectBoxSubtractionNumberPanel);
        }

        //清除文本
        if (m_SelectBoxSubtractionInitialTextMesh != null)
        {
            Destroy(m_SelectBoxSubtractionInitialTextMesh);
        }
        if (m_SelectBoxSubtractionOperatorTextMesh != null)
        {
            Destroy(m_SelectBoxSubtractionOperatorTextMesh);
        }
        if (m_SelectBoxSubtractionMinuendTextMesh != null)
        {
            Destroy(m_SelectBoxSubtractionMinuendTextMesh);
        }
        if (m_SelectBoxSubtractionAugendTextMesh != null)
        {
            Destroy(m_SelectBoxSubtractionAugendTextMesh);
        }

        //清除机械
        if (m_SelectBoxSubtractionMachine != null)
        {
            // The machine is recreated by InitMachine on the next build, which restores the
            // conveyor MoveMachine had shifted.
            Destroy(m_SelectBoxSubtractionMachine);
        }
        //回收支架
        if (m_SelectBoxSubtractionShelfGroup != null)
        {
            // The shelves moved into this group are destroyed with it. Shelves still under their
            // cubes go with the cube group.
            Destroy(m_SelectBoxSubtractionShelfGroup);
        }

        //清除表
        m_SelectTargetIst.Clear();
        // Emptying the lists makes the next build's index-based lookups start from zero, for
        // example button index equals number.
        m_InitialTargetIst.Clear();
        m_MinuendTargetIst.Clear();
        m_AugendTargetIst.Clear();
        m_SumTargetIst.Clear();
        m_SelectRightIst.Clear();
        m_ErrorSelectRightIst.Clear();
        m_InitialDotIst.Clear();
        m_MinuendDotIst.Clear();
        m_AugendDotIst.Clear();
        m_ShelfIst.Clear();
        ClearLine();
    }
    #endregion
    #region Variables
    /// <summary>
    /// CentreArrangeTarget handles the two Centre values. The four-argument ArrangeTarget handles
    /// the OneRow values, and the six-argument one handles the MoreRow values.
    /// </summary>
    private enum ArrangeType { OneRowRandomNumHorizontal, OneRowRandomNumVertical, CentreArrangeHorizontal, CentreArrangeVertical, MoreRowFixedNumHorizontal, MoreRowFixedNumVertical }
    ////预制

    //选择目标物
    GameObject m_SelectBoxSubtractionCubeTargetPrefab;//方块目标
    GameObject m_SelectBoxSubtractionCutTargetPrefab;//减法目标
    GameObject m_SelectBoxSubtractionNumberPanelPrefab;//数字选择面板
    GameObject m_SelectBoxSubtractionSelectTargetPrefab;//数字选择

    GameObject m_SelectBoxSubtractionFunctionGotPrefab;//目的地集合
    GameObject m_SelectBoxSubtractionCancelButtonPrefab;//选数取消

    //场景资源
    GameObject m_SelectBoxSubtractionMachinePrefab;//机器
    GameObject m_SelectBoxSubtractionIlluminationPrefab;//关灯
    GameObject m_SelectBoxSubtractionShelfPrefab;//支架预制;

    //字体
    GameObject m_SelectBoxSubtractionLITextMeshPrefab;

    GameObject m_SelectBoxSubtractionShelf;//支架变量 
    GameObject m_SelectBoxSubtractionIllumination;//关灯实

    //机械部分
    GameObject m_SelectBoxSubtractionMachine;//机械
    GameObject m_SelectBoxSubtractionMachine_Wheel;//机械绞盘
    GameObject m_SelectBoxSubtractionMachine_Conveyor;//机械传送带


    //背景
    GameObject m_GreenGroundPrefab;//绿色传送带预制体
    GameObject m_GreenGround;//绿色传送带

    //选择目标
    GameObject m_SelectBoxSubtractionCubeTarget;//方块目标
    GameObject m_SelectBoxSubtractionCutTarget;//减目标
    GameObject m_SelectBoxSubtractionNumberPanel;//数字选择面板
    /// <summary>
    /// Child "Text" of the number panel. RefurbishNumPanel writes the hovered number into it.
    /// </summary>
    GameObject m_SelectBoxSubtractionNumberPanelText;//数字选择面板数字
    GameObject m_SelectBoxSubtractionSelectTarget;//数字选择

    GameObject m_SelectBoxSubtractionFunctionGot;//目的地集合
    GameObject m_SelectBoxSubtractionCancelButton;//选数取消



    //文本
    GameObject m_SelectBoxSubtractionInitialTextMesh;
    /// <summary>
    /// Holds whichever sign the current test built, "+" or "-".
    /// </summary>
    GameObject m_SelectBoxSubtractionOperatorTextMesh;//运算符
    GameObject m_SelectBoxSubtractionMinuendTextMesh;
    GameObject m_SelectBoxSubtractionAugendTextMesh;

    //组
    GameObject m_EquationGroup;//算式组
    GameObject m_SelectBoxSubtractionCubeTargetGroup;
    GameObject m_SelectBoxSubtractionCutTargetGroup;
    GameObject m_SelectBoxSubtractionSelectTargetGroup;
    /// <summary>
    /// Receives every shelf once it is detached, so the shelves stay put when their cubes move.
    /// </summary>
    GameObject m_SelectBoxSubtractionShelfGroup;//支架可交互部分

    //物体
    List<GameObject> m_SelectTargetIst;//选数列表
    List<GameObject> m_InitialTargetIst;//被减数列表
    List<GameObject> m_MinuendTargetIst;//减数列表
    List<GameObject> m_AugendTargetIst;//加数列表
    /// <summary>
    /// After BuildSectionUI its Count is the correct answer: first+second for addition and
    /// first−second for subtraction.
    /// </summary>
    List<GameObject> m_SumTargetIst;//和的列表集合
    /// <summary>
    /// Answer cubes matched by the pick. They line up at RightGoalDot and ride the conveyor.
    /// </summary>
    List<GameObject> m_SelectRightIst;//选择正确列表
    /// <summary>
    /// Answer cubes left over when too few were picked. They are carried to ErrorGoalDot.
    /// </summary>
    List<GameObject> m_ErrorSelectRightIst;//选择错误列表
    /// <summary>
    /// MoveDot children of the first numeral, one per first-operand cube, in cube order.
    /// </summary>
    List<GameObject> m_InitialDotIst;//被减数目标点列表
    List<GameObject> m_MinuendDotIst;//减数目标点列表
    List<GameObject> m_AugendDotIst;//加数目标点列表
    //额外物体

    List<GameObject> m_ShelfIst;//支架
    //点
    GameObject m_SelectTargetGoalDot;//选数目的地，同时也是物体最左侧下标
    GameObject m_InitialGoalDot;//队列目的地，同时也是被减数目标点最左侧下标
    GameObject m_MinuendGoalDot;//传送带减数目的地，传送带上的点;
    GameObject m_AugendGoalDot;//加数目的地，传送带上的点;
    /// <summary>
    /// Recomputed on each pick from the number of matched cubes.
    /// </summary>
    GameObject m_ErrorGoalDot;//错误数目的地
    /// <summary>
    /// One spacing right of the button-row start.
    /// </summary>
    GameObject m_RightGoalDot;//正确数目的地


    GameObject m_InitialTextGoalDot;//被减数字的地
    GameObject m_MinuendTextGoalDot;//减数数字的地
    GameObject m_AugendTextGoalDot;//加速物数字的地

    //额外变量

    float m_targetBorderX;//目标边界长度计算--X
    /// <summary>
    /// The height of a selection button's Idle sprite.
    /// </summary>
    float m_targetBorderY;//目标边界长度计算
    int[] m_InitialNumbers;//被减数数字
    int[] m_MinuendNumbers;//减数数字
    int[] m_AugendNumbers;//加数数字

    /// <summary>
    /// Per test: 0 means subtraction and 1 means addition. Only levels 2 and 4 ever hold 1.
    /// </summary>
    int[] m_CurrentArithmeticsType;//当前运算类型
    /// <summary>
    /// Scratch value for the redraw loops in InitGameVariables.
    /// </summary>
    int m_TempInitialNumber;
    int m_TempMinuendNumber;

    /// <summary>
    /// The most recently built line. All lines are tracked in m_listLines.
    /// </summary>
    VectorLine m_line;
    List<VectorLine> m_listLines;
    List<Vector2> m_linePos;
    /// <summary>
    /// Line-phase flags read by Update. Each is set when its dots start flying and cleared before
    /// ClearLine at the end of that phase.
    /// </summary>
    bool m_IsInitialProduceLine;
    bool m_IsAugProduceLine;
    bool m_IsMinuProduceLine;


    GameObject m_BackGroundPrefab;

    float m_TextOffset;//数字偏移量



    int m_maxResult;//最大结果
    int m_maxTest;//最大测试次数
    /// <summary>
    /// Levels 0–4 choose layout and operation mix.
    /// </summary>
    int m_currentLevel;//当前关卡难度
    /// <summary>
    /// Index into the operand arrays and the count of tests passed so far.
    /// </summary>
    int m_currentTest;//当前测试

    /// <summary>
    /// Set by the animation chain from m_SumTargetIst.Count == m_buttonNumber and read by Finish.
    /// </summary>
    bool m_currentTestIsCorrect;//正确与错误标记
    /// <summary>
    /// Set when a pick starts animating and cleared only in NewTest. While set, MouseActions and
    /// RedoCurrentTest ignore input.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// While true, Update keeps the number panel over button m_buttonNumber.
    /// </summary>
    bool m_IsRefurbish;//刷新数字面板
    /// <summary>
    /// Chooses the error-pile route in InvokeFinish and the beacon spot in FailedEffect.
    /// </summary>
    bool m_IsError;//错误判断

    /// <summary>
    /// Holds the last touched GameObject other than the confirm button, not a name string. Its name
    /// is parsed as the picked number.
    /// </summary>
    GameObject m_buttonName;//当前点击物体
    /// <summary>
    /// The picked or previewed number, 0 to 10. It is also the button's index in m_SelectTargetIst.
    /// </summary>
    int m_buttonNumber;//当前点击数字
    #endregion

    /// <summary>
    /// Scene object found by name in ChangeBackGround. Its sprite is replaced rather than the
    /// object recreated.
    /// </summary>
    GameObject m_BackGround;
    /// <summary>
    /// Created only when the background prefab has a "Top" child.
    /// </summary>
    GameObject m_BackGroundTop;
}
