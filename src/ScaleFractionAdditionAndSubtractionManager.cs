/*
 * Runs seven rounds in which the player adds or subtracts two mixed numbers that share a
 * denominator. The numbers are drawn as stacks of bars cut into equal slices, and the player
 * answers by picking a point on a number line from 0 to 5. Start loads the prefabs, builds the
 * scene and draws every round's operands up front into per-round arrays indexed by m_currentTest;
 * BuildSectionUI then builds the bars, sign, indicator dot, value panel and axis for the current
 * round. Pointer events on the axis marks set m_CurrentNumber, and Update keeps the panel and dot
 * over that mark. Committing a pick starts a chain of tweens and Invoke callbacks that slide the
 * bars onto the axis, appending or removing slices, and ends in JudgeResult, which compares the
 * pick with the true result in units of one slice. Finish reports the outcome, and NewTest
 * destroys the round's objects, clears every list and rebuilds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Every quantity is counted in slices of 1/d, where d is the round's denominator. FristRandom and
/// SecondRandom hold each operand's total slice count, and the small mark named k sits at k/d on
/// the axis. Each bar, once shrunk onto the axis, spans exactly one whole unit.
/// </summary>
public class ScaleFractionAdditionAndSubtractionManager : SectionManager {
	private int m_maxResult = 10;
	/// <summary>
	/// Number of rounds. Every per-round array is sized to it, and Finish reports progress as
	/// m_currentTest divided by it.
	/// </summary>
	private int m_maxTest =7;
    private int m_currentLevel;
    private int m_currentTest;
    /// <summary>
    /// Index of the small mark the player is on, which is also the picked value counted in slices;
    /// with d = 4, mark 9 means 2 1/4.
    /// </summary>
    private int m_CurrentNumber;
    private int m_MoveIndex;
    /// <summary>
    /// Denominator read by the value panel in subtraction rounds and by JudgeResult. BuildSectionUI
    /// sets it to the round's denominator as its last step, and NewTest zeroes it until the next
    /// build.
    /// </summary>
    private int m_CurrentDenominator;
    /// <summary>
    /// Exclusive upper bound passed to Random.Range, so denominators come out from 2 to 6.
    /// </summary>
    private int m_DenominatorMax =7;
    /// <summary>
    /// Correct result in slices, set by JudgeResult: F + S for addition or F - S for subtraction.
    /// </summary>
    private int TempTargetNumber;
    /// <summary>
    /// World distance between neighbouring small marks, which is one slice on the axis;
    /// Set_SmallMark_Trigger sets it before InitSmallMark spaces the marks with it.
    /// </summary>
    private float m_CurrentUnitLength;
    /// <summary>
    /// Set once a pick is committed and cleared only by NewTest. While it is true, MouseActions
    /// ignores every event, so the running tweens and timed callbacks are not disturbed.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Outcome read by Finish; it is true only when JudgeResult sees an exact match.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Per-frame follow flags: while they are set, Update re-places the value panel and the
    /// indicator dot over the mark at m_CurrentNumber.
    /// </summary>
    private bool m_IsRefurbish_NumberPanel;
    private bool m_IsRefurbish_IndicatorDot;
    /// <summary>
    /// World width of one whole unit on the axis: 15 units of axis spread over the gaps between big
    /// marks, so 15 / (6 - 1) = 3.
    /// </summary>
    private float m_TargetChangeSizeX; 
    /// <summary>
    /// Scale that shrinks a bar so its rim width equals m_TargetChangeSizeX. Afterwards
    /// m_targetBorderX * m_TargetChangeScale is one axis unit, the step that every bar placement in
    /// the move animations uses.
    /// </summary>
    private float m_TargetChangeScale;
    /// <summary>
    /// Last sender that was not the confirm button; the tablet confirm handler relies on it still
    /// holding the mark touched before.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// First operand per round, as a count of slices drawn from d + 1 to 3d - 1, so it is always
    /// more than one whole and less than three.
    /// </summary>
    [SerializeField]private int[] FristRandom;
    /// <summary>
    /// Second operand per round in slices, drawn from d + 1 to 2d - 1 and never larger than the
    /// first, so a subtraction result is never negative.
    /// </summary>
    [SerializeField]private int[] SecondRandom;
    private int TempSecondRamdom;
    /// <summary>
    /// Per-round operation: 0 adds and 1 subtracts. NumberPanel, BuildSectionUI, both confirm
    /// paths, the move animations and JudgeResult all branch on it.
    /// </summary>
    [SerializeField]private int[] m_LevelTypes;
    //一个大格子等分的小格子数量
    [SerializeField]private int[] m_BigMarkNumbers;
    //目标对象图片右边线格子的数量
    [SerializeField]private int[] m_TargetSideNumbers;
    //整数线表上的小格子数量
    [SerializeField]private int[] m_SmallMarkNumbers;
    //分母数字
    [SerializeField]private int[] m_DenominatorNumbers;
    //分子数字
    [SerializeField]private int[] m_NumeratorNumbers;
    //带分数的整数部分数字
    [SerializeField]private int[] m_IntegerTextNumbers;
    //第二个带分数的分子数字
    [SerializeField]private int[] m_SecondNumeratorNumbers;
    //第二个带分数的整数部分数字
    [SerializeField]private int[] m_SecondIntegerTextNumbers;
    //临时分母数字
    private int m_TempDenominatorNumbers;
    //临时整数部分数字
    private int m_TempIntegerTextNumbers;
    private float m_TextInterval =0.55f;
    /// <summary>
    /// Running delay shared by the staggered tween loops; each loop resets it before use.
    /// </summary>
    private float m_delayTime;
    /// <summary>
    /// Size of the prefab's Rim sprite, which is the unscaled width and height of one bar; a slice
    /// is this width divided by d.
    /// </summary>
    private float m_targetBorderX;
    private float m_targetBorderY;
    /// <summary>
    /// Slice tint for the second operand in addition rounds; the next colour is the tint for
    /// subtraction rounds.
    /// </summary>
    private Color32 m_AugendColor = new Color32(180, 162, 54, 255);
    private Color32 m_MinuendColor = new Color32(255, 101, 101, 255);
    //定义枚举类型数据
    enum ArrangeType
    {
        /// <summary>
        /// Layouts. The OneRow kinds chain items by a fixed step, the Centre kinds spread items
        /// around their current spot, and the MoreRow kinds wrap items into lines of a fixed size.
        /// </summary>
        OneRowRandomNumHorizontal,
        OneRowRandomNumVertical,
        CentreArrangeHorizontal,
        CentreArrangeVertical,
        MoreRowFixedNumHorizontal,
        MoreRowFixedNumVertical
    }
    enum Set_UV_TextureType
    {
        /// <summary>
        /// Direction in which SetTexture_UV cuts a quad into strips.
        /// </summary>
        Horizontal,
        Vertical
    }

    #region--游戏对象和游戏变量的初始化--
    /// <summary>
    /// Prefabs are loaded once by LoadAssetBundle; the similarly named fields after them hold the
    /// current round's instances.
    /// </summary>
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
    private GameObject m_TextMeshPrefab;
    private GameObject m_BackGroundPrefab;
    /// <summary>
    /// Plus or minus sign between the two stacks; it lives under m_NumberGroup and is destroyed
    /// with that group.
    /// </summary>
    private GameObject m_SignText;
    /// <summary>
    /// Ground instance. Its top edge is the floor for the player, the error spot and the failed
    /// indicator dot.
    /// </summary>
    private GameObject m_Ground;
    /// <summary>
    /// Holder of named marker children such as StartGoalDot; InitPritAndAllDot finds them in round
    /// 0 and places them every round.
    /// </summary>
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
    /// <summary>
    /// Parent of every bar in the round; destroying it in ClearALLTarget removes all bars, slots
    /// and slices in one call.
    /// </summary>
    private GameObject m_TargetGroup;
    private GameObject m_SelectSmallMarkGroup;
    private GameObject m_SmallMarkGroup;
    private GameObject m_BigMarkGroup;
    private GameObject m_MarkTextGroup;
    private GameObject m_InitTargetGroup;
    private GameObject m_TargetSideGroup;
    private GameObject m_NumberGroup;
    private GameObject m_TargetUVPosGroup;
    /// <summary>
    /// Marker objects. TargetGoalDot and the augend and minuend dots hold the two stacks,
    /// StartGoalDot is 0 on the axis, FristTargetGoalDot is where bar 0 finally rests, and
    /// FristMoveTargetGoalDot is the same spot offset up and right for the first leg of the move.
    /// </summary>
    private GameObject m_TargetGoalDot;
    private GameObject m_AugendTargetGoalDot;
    private GameObject m_MinuendTargetGoalDot;
    private GameObject m_StartGoalDot;
    private GameObject m_NumberPanelGoalDot;
    private GameObject m_ErrorGoalDot;
    private GameObject m_NumberAxisGoalDot;
    private GameObject m_FristTargetGoalDot;
    private GameObject m_FristMoveTargetGoalDot;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;
    /// <summary>
    /// Bookkeeping lists. ClearALLTarget clears them all, so each round's indices start from zero.
    /// </summary>
    private List<GameObject> m_SelectSmallMarkIst=new List<GameObject>();
    /// <summary>
    /// Bars of the first operand: whole bars first, then the fraction bar if its numerator is above
    /// zero.
    /// </summary>
    private List<GameObject> m_TargetIst = new List<GameObject>();
    /// <summary>
    /// Bars of the second operand, in the same order.
    /// </summary>
    private List<GameObject> m_SecondTargetIst = new List<GameObject>();
    /// <summary>
    /// Bars that travel to the axis, in axis order; ArrangeAddendAllTarget or
    /// ArrangeSubductionAllTarget fills it.
    /// </summary>
    private List<GameObject> m_AllTargetIst = new List<GameObject>();
    private List<GameObject> m_InitTargetNumIst = new List<GameObject>();
    private List<GameObject> m_SmallMarkIst = new List<GameObject>();
    private List<GameObject> m_BigMarkIst = new List<GameObject>();
    private List<GameObject> m_MarkTextIst = new List<GameObject>();
    private List<GameObject> m_CurrentTargetSideIst = new List<GameObject>();
    private List<GameObject> m_CurrentTargetUVIst = new List<GameObject>();
    /// <summary>
    /// Slice slots that end up on the axis, in axis order, so slot k covers k/d to (k+1)/d.
    /// JudgeResult treats the slots from the picked mark onward as the excess.
    /// </summary>
    private List<GameObject> m_AllTargetUVIst = new List<GameObject>();
    /// <summary>
    /// Active slice slots of each operand, in bar order; for the first operand the count equals
    /// FristRandom.
    /// </summary>
    private List<GameObject> m_FristTargetUVIst = new List<GameObject>();
    private List<GameObject> m_SecondTargetUVIst = new List<GameObject>();
    /// <summary>
    /// One slot list per bar, indexed by creation order across both operands; InitTargetUVpos
    /// appends a new list when the index reaches the count.
    /// </summary>
    private List<List<GameObject>> m_TargetUVPosIst = new List<List<GameObject>>();

    void Start()
    {
        // LoadAssetBundle must run before InitAllfont, which edits the loaded prefabs so every
        // later instance inherits the font. InitBackGround creates the ground and measures the
        // rim, and InitGameVariables fills the per-round arrays; BuildSectionUI reads both.
        BuildCommonUI();
        m_currentTest = 0;
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }
    /// <summary>
    /// 数轴的数字随着小格子的移动而移动
    /// </summary>
    void Update()
    {
        // Follows a hovered mark every frame. The flags are cleared on exit, on commit and by
        // NewTest, which freezes the panel and dot where they are.
        if (m_IsRefurbish_NumberPanel && !p_blocked)
        {
            RefurbishNumPanel(m_CurrentNumber);
        }
        if (m_IsRefurbish_IndicatorDot && !p_blocked)
        {
            RefurbishIndicatorDot(m_CurrentNumber);
        }
    }
    /// <summary>
    /// 刷新数字面板
    /// </summary>
    private void RefurbishNumPanel(int Int)
    {
        // Values at or below zero fall back to mark 0, so the panel sits on the axis zero for
        // them.
        if (Int>0) {
            m_NumberPanel.transform.position = new Vector3(m_SmallMarkIst[Int].transform.position.x, m_NumberPanel.transform.position.y, 0);
        NumberPanel(Int);
        }
        else{
            m_NumberPanel.transform.position = new Vector3(m_SmallMarkIst[0].transform.position.x, m_NumberPanel.transform.position.y, 0);
            NumberPanel(0);
        }
    } 
    /// <summary>
    /// Writes Int slices on the panel as a mixed number and picks which parts show. With d = 4, 3
    /// shows only the fraction 3/4; 0 and 8 show only the whole part (0 and 2); 9 shows 2 beside
    /// 1/4, with the two parts pushed 0.15 to either side.
    /// </summary>
    private void NumberPanel(int Int)
    {
        int TempNumInt=0;
        int TempNuminator = 0;
        int TempDenominator=0;
        // The denominator comes from the round table for addition and from m_CurrentDenominator
        // for subtraction; BuildSectionUI sets both to the same value.
        if (m_LevelTypes[m_currentTest] == 0)
        {
            TempDenominator = m_DenominatorNumbers[m_currentTest];
        }
        else if(m_LevelTypes[m_currentTest] == 1)
        {
            TempDenominator =m_CurrentDenominator;
        }
        // Branch order matters. Zero is excluded here so that it reaches the multiple-of-d branch
        // and shows as the integer 0.
        if (Int<TempDenominator && Int != 0)
        {
            m_NumberPanelIntegerText.SetActive(false);
            m_NumberPanelFraction.SetActive(true);
            m_NumberPanelIntegerText.transform.localPosition = new Vector3(0, 0.085f, 0);
            m_NumberPanelFraction.transform.localPosition = new Vector3(0, 0.085f, 0);    
        }else if (Int%TempDenominator == 0)
        {
            m_NumberPanelIntegerText.SetActive(true);
            m_NumberPanelFraction.SetActive(false);
            m_NumberPanelIntegerText.transform.localPosition = new Vector3(0, 0.085f, 0);
            m_NumberPanelFraction.transform.localPosition = new Vector3(0, 0.085f, 0);
        }
        else
        {
            m_NumberPanelIntegerText.SetActive(true);
            m_NumberPanelFraction.SetActive(true);
            m_NumberPanelIntegerText.transform.localPosition = new Vector3(-0.15f, 0.085f, 0);
            m_NumberPanelFraction.transform.localPosition = new Vector3(0.15f, 0.085f, 0); ;
        }
            // All three texts are filled even when a part is hidden; 9 over 4 gives whole part 2,
            // numerator 1 and denominator 4.
            TempNumInt = Int / TempDenominator;
            TempNuminator=Int%TempDenominator;
        m_NumberPanelIntegerText.GetComponent<TextMesh>().text = TempNumInt.ToString();
        m_NumberPanelDenominatorText.GetComponent<TextMesh>().text = TempDenominator.ToString();
        m_NumberPanelNumeratorText.GetComponent<TextMesh>().text = TempNuminator.ToString();
    }
    /// <summary>
    /// Moves the indicator dot to the x of mark Int and keeps its height; values at or below zero
    /// use mark 0.
    /// </summary>
    private void RefurbishIndicatorDot(int Int)
    {
        if (Int > 0)
        {
            m_IndicatorDot.transform.position = new Vector3(m_SmallMarkIst[Int].transform.position.x, m_IndicatorDot.transform.position.y, 0);
        }
        else
        {
            m_IndicatorDot.transform.position=new Vector3(m_SmallMarkIst[0].transform.position.x, m_IndicatorDot.transform.position.y, 0);
        }
    }

    /// <summary>
    /// Every prefab is taken by name from p_assetBundle. All of them must be loaded before
    /// InitAllfont and before any Instantiate call below.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_CarveUpTargetPrefab = p_assetBundle.LoadAsset<GameObject>("ScaleFractionManagerCarveUpTarget");
        m_InitTargetPrefab = p_assetBundle.LoadAsset<GameObject>("ScaleFractionManagerInitTarget");
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("ScaleFractionManagerGround");
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ScaleFractionManagerFunctionGot");
        m_SelectScalePrefab = p_assetBundle.LoadAsset<GameObject>("ScaleFractionManagerSelectScale");
        m_TargetPrefab = p_assetBundle.LoadAsset<GameObject>("ScaleFractionManagerTarget");
        m_TargetSidePrefab = p_assetBundle.LoadAsset<GameObject>("ScaleFractionManagerTargetSide");
        m_BigMarkTargetPrefab = p_assetBundle.LoadAsset<GameObject>("ScaleFractionManagerBigMarkTarget");
        m_SmallMarkTargetPrefab = p_assetBundle.LoadAsset<GameObject>("ScaleFractionManagerSmallMarkTarget");
        m_MarkTextPrefab = p_assetBundle.LoadAsset<GameObject>("ScaleFractionManagerMarkText");
        m_NumberAxisPrefab = p_assetBundle.LoadAsset<GameObject>("ScaleFractionManagerNumberAxis");
        m_IndicatorDotPrefab = p_assetBundle.LoadAsset<GameObject>("ScaleFractionManagerIndicatorDot");
        m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ScaleFractionManagerNumberPanel");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("ScaleFractionManagerTextMesh");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Farm");
    }
    /// <summary>
    /// Assigns the default Chinese font and its material on the prefabs themselves, so mark labels
    /// and value panels instantiated afterwards show that font without further setup.
    /// </summary>
    private void InitAllfont()
    {
        m_MarkTextPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_MarkTextPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_NumberPanelPrefab.transform.Find("IntegerText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("IntegerText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_NumberPanelPrefab.transform.Find("Fraction/NumeratorText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("Fraction/NumeratorText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_NumberPanelPrefab.transform.Find("Fraction/DenominatorText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("Fraction/DenominatorText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    /// <summary>
    /// Reuses the scene object named Background and swaps in BG's sprite at sort order 0.
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        float TempY = 6.0f;//现在的审美对比度升级，试了6，背景要露出得更多
        m_BackGround=GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;//更改背景图片
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        // When BG has a child named Top, a separate overlay sprite is made at sort order 90 so it
        // draws over the bars. It is parented to the background and placed so its top edge sits at
        // local y = 6, which is 6 minus its half height.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6.0f- m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    /// <summary>
    /// 初始化背景
    /// </summary>
    private void InitBackGround()
    {
        float TempY = 6.0f;

        ChangeBackGround(m_BackGroundPrefab);
        //创建草坪
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "GreenGround";
        m_Ground.transform.localScale = new Vector3(1, 1, 1);
        // The ground's centre is set at -6 plus half its height, which puts its bottom edge at y =
        // -6.
        m_Ground.transform.position = new Vector3(0,-TempY+ m_Ground.GetComponent<Renderer>().bounds.extents.y,0);
        //记号点
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        // The marker holder sits at the origin; InitPritAndAllDot positions its children.
        m_FunctionGot.transform.position = Vector3.zero;
        // Rim size of the bar prefab, read once; CalculateTargetScale and all slice and divider
        // spacing use it.
        m_targetBorderX = m_TargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_TargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.y;


    }
    /// <summary>
    /// 初始化游戏变量
    /// </summary>
    protected override void InitGameVariables()
    {
        // Draws all seven rounds up front. Worked round with d = 4: F = 9 gives 2 1/4 and S = 6
        // gives 1 2/4, each bar has 5 dividers, and the axis has (6 - 1) * 4 + 1 = 21 small marks
        // for 0 to 5.
        m_currentLevel = GameController.Instance.currentLevel;
        FristRandom = new int[m_maxTest];
        SecondRandom = new int[m_maxTest];
        m_LevelTypes = new int[m_maxTest];
        m_BigMarkNumbers = new int[m_maxTest];
        m_DenominatorNumbers = new int[m_maxTest];
        m_TargetSideNumbers = new int[m_maxTest];
        m_SmallMarkNumbers = new int[m_maxTest];
        m_IntegerTextNumbers = new int[m_maxTest];
        m_NumeratorNumbers = new int[m_maxTest];

        m_SecondIntegerTextNumbers = new int[m_maxTest];
        m_SecondNumeratorNumbers = new int[m_maxTest];
        bool TempRandombool = false;
        bool Temp_Second_Random_bool = false;
        for (int i = 0; i < m_maxTest; i++)
        {
            // Random.Range with ints excludes the upper bound, so this yields 0 or 1.
            m_LevelTypes[i] = Random.Range(0, 2); // 0加法，1减法
            // Six big marks label the whole numbers 0 to 5 on the axis.
            m_BigMarkNumbers[i] = 6;
            //不能两次都是一样的分母
            TempRandombool = true;
            // Redraws until the denominator differs from the previous round's; round 0 takes the
            // first draw. At least four of the five values pass each time.
            while (TempRandombool)
            {
                //随机分母数字
                m_TempDenominatorNumbers = Random.Range(2, m_DenominatorMax);
                if (i == 0)
                {
                    m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
                    TempRandombool = false;
                }
                else if (m_TempDenominatorNumbers != m_DenominatorNumbers[i - 1])
                {
                    m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
                    TempRandombool = false;
                }
            }
            //随机第一个带分数的分子数字
            FristRandom[i] = Random.Range(m_DenominatorNumbers[i] + 1, m_DenominatorNumbers[i] * 3);
            Temp_Second_Random_bool = true;
            // Draws S from d + 1 to 2d - 1 until S does not exceed F. The sum is then at most (2d
            // - 1) + (3d - 1) = 5d - 2, within the axis's last mark at 5d. Because S = d + 1 meets
            // both tests, the loop can always end. S lies strictly between d and 2d, so the second
            // operand is always one whole bar plus a fraction bar.
            while (Temp_Second_Random_bool)
            {
                TempSecondRamdom = Random.Range(m_DenominatorNumbers[i] + 1, m_DenominatorNumbers[i] * 2);
                if (TempSecondRamdom <= FristRandom[i] && (TempSecondRamdom + FristRandom[i]) <= m_DenominatorNumbers[i] * 5)
                {
                    SecondRandom[i] = TempSecondRamdom;
                    Temp_Second_Random_bool = false;
                }
            }

            // A bar cut into d slices needs d + 1 dividers, both ends included.
            m_TargetSideNumbers[i] = m_DenominatorNumbers[i] + 1;
            // One mark per slice across five whole units, plus the mark at zero.
            m_SmallMarkNumbers[i] = (m_BigMarkNumbers[i] - 1) * m_DenominatorNumbers[i] + 1;

            // Splits each operand into a whole part and a numerator; 9 over 4 gives 2 and 1, and 6
            // over 4 gives 1 and 2.
            m_NumeratorNumbers[i] = FristRandom[i] % m_DenominatorNumbers[i];
            m_IntegerTextNumbers[i] = FristRandom[i] / m_DenominatorNumbers[i];
            m_SecondNumeratorNumbers[i] = SecondRandom[i] % m_DenominatorNumbers[i];
            m_SecondIntegerTextNumbers[i] = SecondRandom[i] / m_DenominatorNumbers[i];
        }
    }
    /// <summary>
    /// 计算创建目标对象变化的比列
    /// </summary>
    void CalculateTargetScale()
    {
        // The axis is 15 world units long and has BigMarks - 1 = 5 whole units, so each unit is 3.
        // The scale is that width divided by the rim width.
        m_TargetChangeSizeX = 15 / ((float)m_BigMarkNumbers[m_currentTest] - 1);
        m_TargetChangeScale = m_TargetChangeSizeX / m_targetBorderX;//这个应该是目标对象应该缩放的比例
    }
    /// <summary>
    /// Recomputes the scale, then lays out every marker for the round. The markers are looked up
    /// only in round 0 and reused afterwards, because the holder object survives NewTest.
    /// </summary>
    void InitPritAndAllDot()
    {
        //计算创建目标对象变化的比列
        CalculateTargetScale();
        if (m_currentTest == 0)//第一局刷新记号点的位置
        {
            m_TargetGoalDot = m_FunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_StartGoalDot = m_FunctionGot.transform.Find("StartGoalDot").gameObject;
            m_NumberPanelGoalDot = m_FunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
            m_ErrorGoalDot = m_FunctionGot.transform.Find("ErrorGoalDot").gameObject;
            m_FristTargetGoalDot = m_FunctionGot.transform.Find("FristTargetGoalDot").gameObject;
            m_NumberAxisGoalDot = m_FunctionGot.transform.Find("NumberAxisGoalDot").gameObject;
            m_FristMoveTargetGoalDot = m_FunctionGot.transform.Find("FristMoveTargetGoalDot").gameObject;
            m_MinuendTargetGoalDot = m_FunctionGot.transform.Find("MinuendTargetGoalDot").gameObject;
            m_AugendTargetGoalDot = m_FunctionGot.transform.Find("AugendTargetGoalDot").gameObject;
        }
        // The first stack sits at x = -3.5 and the second at x = 3.5, both starting at y = -2.
        m_TargetGoalDot.transform.localPosition = new Vector3(-3.5f, -2f, 0);
        m_MinuendTargetGoalDot.transform.localPosition = new Vector3(3.5f, -2f, 0);
        m_AugendTargetGoalDot.transform.localPosition = new Vector3(3.5f, -2f, 0);
        // Zero of the axis; the five units of 3 world units each run from x = -7.5 to 7.5.
        m_StartGoalDot.transform.localPosition = new Vector3(-7.5f, 0f, 0);
        // The panel rests half a unit above the axis plus half its own height, so its bottom
        // clears the marks.
        m_NumberPanelGoalDot.transform.localPosition = new Vector3(-7.5f, 0.5f + m_NumberPanelPrefab.transform.Find("Panel").GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        // Where bar 0 finally rests: half a unit right of zero and half a scaled bar height up, so
        // the shrunk bar's left edge is on 0 and its bottom is on the axis.
        m_FristTargetGoalDot.transform.localPosition = new Vector3(m_StartGoalDot.transform.position.x + m_TargetChangeSizeX / 2, m_StartGoalDot.transform.position.y + m_targetBorderY / 2 * m_TargetChangeScale, 0);
        // The same point shifted 0.5 right and 0.5 up. Bars land here first, and AgainMove or
        // SubAgainMove then slides them down into place.
        m_FristMoveTargetGoalDot.transform.localPosition = new Vector3((m_StartGoalDot.transform.position.x + m_TargetChangeSizeX / 2 + 0.5f), (0.5f + m_StartGoalDot.transform.position.y + m_targetBorderY / 2 * m_TargetChangeScale), 0);
        m_NumberAxisGoalDot.transform.localPosition = Vector3.zero;
        // Error spot, left of centre and half a bar height above the ground top, so unscaled
        // slices lined up here rest on the ground.
        m_ErrorGoalDot.transform.localPosition = new Vector3(-2.5f, m_Ground.GetComponent<Renderer>().bounds.max.y + m_targetBorderY / 2f, 0);
    }
    /// <summary>
    /// 创建本小节游戏界面对象
    /// </summary>
    protected override void BuildSectionUI()
    {
        // Order matters. Markers are placed before anything positioned from them, groups exist
        // before bars are parented, bars come before the sign because its height reads
        // m_TargetIst.Count, and the axis comes last.
        InitPlayer();
        InitPritAndAllDot();
        InitGroup();
        InitFristIntegerTarget();
        //创建第二个带分数对象和运算符号
        if (m_LevelTypes[m_currentTest] == 0)
        {
            InitSecondIntegerTarget(m_AugendColor);
            // The sign sits at x = 0 between the stacks, at the vertical middle of the first
            // stack. Its n bars lie at y = -2 down to -(n + 1), so 3 bars put the sign at y = -3.
            InitSignText(ref m_SignText, new Vector3(0, -2 - ((float)m_TargetIst.Count / 2 - 0.5f), 0), "+");
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            InitSecondIntegerTarget(m_MinuendColor);
            InitSignText(ref m_SignText, new Vector3(0, -2 - ((float)m_TargetIst.Count / 2 - 0.5f), 0), "-");
        }
        //创建标示点
        InitIndicatorDot(true);
        //创建数值面板
        InitNumberPanel();
        // The panel stays hidden until the player first hovers over or touches a mark.
        m_NumberPanel.SetActive(false);
        //创建带数轴
        InitNumberAxis(true);
        // Set last. Because it equals the round's denominator, the test in JudgeResult comes down
        // to comparing m_CurrentNumber with the result in slices.
        m_CurrentDenominator = m_DenominatorNumbers[m_currentTest];
    }
    private void InitPlayer()
    {
        // The player starts hidden and is shown only by Finish. It stands on the ground top at x =
        // -7.5, the axis zero, with rotation frozen and sort order 20 above the bars.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        p_player.transform.position = new Vector3(-7.5f, m_Ground.GetComponent<Renderer>().bounds.max.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
    }
    /// <summary> 目标对象的创建时一点的目标对象集合 
    /// 
    /// </summary>
    void InitGroup()
    {
        // Fresh parents for this round's bars, selection marks and sign, all at the origin;
        // ClearALLTarget destroys them.
        m_TargetGroup = new GameObject("TargetGroup");
        m_TargetGroup.transform.position = Vector3.zero;
        m_SelectSmallMarkGroup = new GameObject("SelectSmallMarkGroup");
        m_SelectSmallMarkGroup.transform.position = Vector3.zero;
        m_NumberGroup = new GameObject("NumberGroup");
        m_NumberGroup.transform.position = Vector3.zero;
    }
    /// <summary>
    /// 创建带数轴
    /// </summary>
    /// <param name="IsSmallMark">true创建小刻度，false不创建小刻度</param>
    void InitNumberAxis(bool IsSmallMark)
    {
        // Big marks, labels and small marks go under the axis prefab's children named BigMark,
        // MarkText and SmallMark. MouseActions recognises marks by that parent name.
        m_NumberAxis = Instantiate(m_NumberAxisPrefab);
        m_NumberAxis.name = "NumberAxis";
        m_NumberAxis.transform.position = m_NumberAxisGoalDot.transform.position;

        m_SmallMarkGroup = m_NumberAxis.transform.Find("SmallMark").gameObject;
        m_BigMarkGroup = m_NumberAxis.transform.Find("BigMark").gameObject;
        m_MarkTextGroup = m_NumberAxis.transform.Find("MarkText").gameObject;

        // Six big marks and six labels are spaced one unit (3) apart from the axis zero.
        InitBigMark(m_BigMarkGroup, m_BigMarkNumbers[m_currentTest]);
        InitMarkText(m_MarkTextGroup, m_BigMarkNumbers[m_currentTest]);
        if (IsSmallMark)
        {
            // Small marks get triggers only when asked. InitSmallMark also sets
            // m_CurrentUnitLength, which spaces the marks.
            InitSmallMark(m_SmallMarkGroup, m_SmallMarkNumbers[m_currentTest],true);
        }
    }
    /// <summary>
    /// 创建第一个分数目标对象
    /// </summary>
    void InitFristIntegerTarget()
    {
        // One full bar per whole unit of the first operand, with rim and dividers hidden and all d
        // slices visible.
        for (int i = 0; i < m_IntegerTextNumbers[m_currentTest]; i++)
        {
            m_Target = Instantiate(m_TargetPrefab);
            m_Target.name = "UnitTarget";
            m_Target.transform.parent = m_TargetGroup.transform;
            // The group sits at the origin, so using the marker's world position as the local
            // position puts the bar on the marker.
            m_Target.transform.localPosition = m_TargetGoalDot.transform.position;
            m_Target.transform.Find("Rim").gameObject.SetActive(false);
            m_TargetSideGroup = m_Target.transform.Find("Side").gameObject;
            m_InitTargetGroup = m_Target.transform.Find("Target").gameObject;
            //创建目标对象的子对象
            InitTargetUVpos(m_InitTargetGroup, m_DenominatorNumbers[m_currentTest], i);
            InitTarget_UV(m_InitTargetGroup, m_TargetUVPosIst[i], m_DenominatorNumbers[m_currentTest], 10);
            InitTargetSide(m_TargetSideGroup, m_TargetSideNumbers[m_currentTest], false);
            //存储当前创建的目标对象的引用
            m_TargetIst.Add(m_Target);
        }
        // The fraction bar must follow the whole bars so that it is last in m_TargetIst and its
        // slots come after theirs in m_FristTargetUVIst.
        InitFristFractionTarget();//单独准备带被减数的详细分数
        // Collects only active slots, so the fraction bar contributes just its numerator slices.
        StatisticsTargetUVNum(m_TargetIst, m_FristTargetUVIst);
        // Stacks the bars downward from TargetGoalDot, one unit apart, using a vertical step of
        // -1.
        ArrangeTarget(m_TargetIst, 0, -1, ArrangeType.OneRowRandomNumVertical);
    }
    void InitFristFractionTarget()
    {
        // Built only when the numerator is above zero. Rim and dividers are shown, then slots
        // numerator to d - 1 are hidden, so 1 over 4 leaves one slice.
        if (m_NumeratorNumbers[m_currentTest] > 0)
        {
            m_Target = Instantiate(m_TargetPrefab);
            m_Target.name = "UnitTarget";
            m_Target.transform.parent = m_TargetGroup.transform;
            m_Target.transform.localPosition = m_TargetGoalDot.transform.position;
            m_Target.transform.Find("Rim").gameObject.SetActive(true);
            m_TargetSideGroup = m_Target.transform.Find("Side").gameObject;
            m_InitTargetGroup = m_Target.transform.Find("Target").gameObject;
            //创建目标对象的子对象
            InitTargetUVpos(m_InitTargetGroup, m_DenominatorNumbers[m_currentTest], m_TargetUVPosIst.Count);
            InitTarget_UV(m_InitTargetGroup, m_TargetUVPosIst[m_TargetUVPosIst.Count - 1], m_DenominatorNumbers[m_currentTest], 10);
            InitTargetSide(m_TargetSideGroup, m_TargetSideNumbers[m_currentTest], true);
            for (int i = 0; i < m_DenominatorNumbers[m_currentTest]; i++)
            {
                if (i > m_NumeratorNumbers[m_currentTest]-1)
                {
                    m_TargetUVPosIst[m_TargetUVPosIst.Count - 1][i].SetActive(false);
                }
            }
            //存储当前创建的目标对象的引用
            m_TargetIst.Add(m_Target);
        }
    }
    /// <summary>
    /// 创建第二个带分数
    /// </summary>
    void InitSecondIntegerTarget(Color32 color)
    {
        // Mirrors the first operand at AugendTargetGoalDot, but its slices draw at sort order 11,
        // one above the first operand's 10.
        for (int i = 0; i < m_SecondIntegerTextNumbers[m_currentTest]; i++)
        {
            m_Target = Instantiate(m_TargetPrefab);
            m_Target.name = "UnitTarget";
            m_Target.transform.parent = m_TargetGroup.transform;
            m_Target.transform.localPosition = m_AugendTargetGoalDot.transform.position;
            m_Target.transform.Find("Rim").gameObject.SetActive(false);
            m_TargetSideGroup = m_Target.transform.Find("Side").gameObject;
            m_InitTargetGroup = m_Target.transform.Find("Target").gameObject;
            //创建目标对象的子对象
            InitTargetUVpos(m_InitTargetGroup, m_DenominatorNumbers[m_currentTest], m_TargetUVPosIst.Count);
            InitTarget_UV(m_InitTargetGroup, m_TargetUVPosIst[m_TargetUVPosIst.Count - 1], m_DenominatorNumbers[m_currentTest], 11);
            InitTargetSide(m_TargetSideGroup, m_TargetSideNumbers[m_currentTest], false);
            //存储当前创建的目标对象的引用
            m_SecondTargetIst.Add(m_Target);
        }
        InitAugendFractionTarget();//单独准备带被减数的详细分数
        StatisticsTargetUVNum(m_SecondTargetIst, m_SecondTargetUVIst);
        // Tints the collected slices with the passed colour so the second operand stands apart
        // from the first.
        AmendTargetColor(m_SecondTargetUVIst, color);
        // Guards the call, since ArrangeTarget logs an error on an empty list.
        if (m_SecondTargetIst.Count > 0)
        {
            ArrangeTarget(m_SecondTargetIst, 0, -1, ArrangeType.OneRowRandomNumVertical);
        }
    }
    /// <summary>
    /// 创建第二个带分数结尾的分数对象
    /// </summary>
    void InitAugendFractionTarget()
    {
        // Builds the second operand's fraction bar in the same way as the first operand's, hiding
        // slots from its numerator onward.
        if (m_SecondNumeratorNumbers[m_currentTest] > 0)
        {
            m_Target = Instantiate(m_TargetPrefab);
            m_Target.name = "UnitTarget";
            m_Target.transform.parent = m_TargetGroup.transform;
            m_Target.transform.localPosition = m_AugendTargetGoalDot.transform.position;
            m_Target.transform.Find("Rim").gameObject.SetActive(true);
            m_TargetSideGroup = m_Target.transform.Find("Side").gameObject;
            m_InitTargetGroup = m_Target.transform.Find("Target").gameObject;
            //创建目标对象的子对象
            InitTargetUVpos(m_InitTargetGroup, m_DenominatorNumbers[m_currentTest], m_TargetUVPosIst.Count);
            InitTarget_UV(m_InitTargetGroup, m_TargetUVPosIst[m_TargetUVPosIst.Count - 1], m_DenominatorNumbers[m_currentTest], 11);
            InitTargetSide(m_TargetSideGroup, m_TargetSideNumbers[m_currentTest], true);
            for (int i = 0; i < m_DenominatorNumbers[m_currentTest]; i++)
            {
                if (i > m_SecondNumeratorNumbers[m_currentTest] - 1)
                {
                    m_TargetUVPosIst[m_TargetUVPosIst.Count - 1][i].SetActive(false);
                }
            }
            //存储当前创建的目标对象的引用
            m_SecondTargetIst.Add(m_Target);
        }
    }
    /// <summary>
    /// Sets the shader colour of the TargetUV child under each slot.
    /// </summary>
    void AmendTargetColor(List<GameObject> Ist,Color32 color)
    {
        for (int i = 0; i < Ist.Count; i++)
        {
            SetColor(Ist[i].transform.Find("TargetUV").gameObject, color);
        }
    }
    /// <summary>
    /// The dot starts at the axis zero; IsShow decides whether it is visible from the start.
    /// </summary>
    void InitIndicatorDot(bool IsShow)
    {
        m_IndicatorDot = Instantiate(m_IndicatorDotPrefab);
        m_IndicatorDot.name = "IndicatorDot";
        m_IndicatorDot.transform.position = m_StartGoalDot.transform.position;
        m_IndicatorDot.SetActive(IsShow);
    }
    /// <summary>
    /// Caches the panel's parts and zeroes their text; NumberPanel later toggles the integer and
    /// fraction parts.
    /// </summary>
    void InitNumberPanel()
    {
        m_NumberPanel = Instantiate(m_NumberPanelPrefab);
        m_NumberPanel.name = "NumberPanel";
        m_NumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
        m_NumberPanelFraction = m_NumberPanel.transform.Find("Fraction").gameObject;//数字面板（分数）
        m_NumberPanelIntegerText = m_NumberPanel.transform.Find("IntegerText").gameObject;//数字面板（整数）
        m_NumberPanelDenominatorText = m_NumberPanelFraction.transform.Find("DenominatorText").gameObject;
        m_NumberPanelNumeratorText = m_NumberPanelFraction.transform.Find("NumeratorText").gameObject;
        m_NumberPanelIntegerText.GetComponent<TextMesh>().text = "0";
        m_NumberPanelDenominatorText.GetComponent<TextMesh>().text = "0";
        m_NumberPanelNumeratorText.GetComponent<TextMesh>().text = "0";
    }
    /// <summary>
    /// Places the selection scale so its base meets the bottom of bar 0's resting spot and hides
    /// its panel. It then gives each Scale child an OnMouseAction component and adds ten selection
    /// marks.
    /// </summary>
    void InitSelectScaleTarget()
    {
        m_SelectScale = Instantiate(m_SelectScalePrefab);
        m_SelectScale.name = "SelectScale";
        m_SelectScale.transform.position = new Vector3(m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y - m_targetBorderY / 2 * m_TargetChangeScale, m_FristTargetGoalDot.transform.position.z);
        m_SelectScalePanel = m_SelectScale.transform.Find("Panel").gameObject;
        m_SelectScalePanel.SetActive(false);
        foreach (Transform TempChild in m_SelectScale.transform.Find("Scale")) { TempChild.gameObject.AddComponent<OnMouseAction>(); }
        InitSelectSmallMark();
    }
    /// <summary>
    /// Ten marks start at the axis zero with colliders off, under m_SelectSmallMarkGroup.
    /// </summary>
    void InitSelectSmallMark()
    {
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
    /// <summary>
    /// With n above 0, chains the first n marks across one unit, 3 / n apart; n = 3 gives a step of
    /// 1. With 0, all marks are chained with a zero step, which piles them on the first mark.
    /// </summary>
    void ArrangeSelectSmallMark(List<GameObject> Ist, int CurrentNum)
    {
        if (CurrentNum > 0)
        {
            float targrtDistanceX = m_TargetChangeSizeX / CurrentNum;
            ArrangeFixedNumberTarget(Ist, targrtDistanceX, 0, ArrangeType.OneRowRandomNumHorizontal, CurrentNum);
        }
        else
        {
            ArrangeFixedNumberTarget(Ist, 0, 0, ArrangeType.OneRowRandomNumHorizontal, Ist.Count);
        }
    }

    /// <summary>
    /// Creates Num marks at the axis zero and then spreads them one unit (3) apart.
    /// </summary>
    void InitBigMark(GameObject Parent, int Num)
    {
        for (int i = 0; i < Num; i++)
        {
            m_BigMarkTarget = Instantiate(m_BigMarkTargetPrefab);
            m_BigMarkTarget.name = "BigMark";
            m_BigMarkTarget.transform.parent = Parent.transform;
            m_BigMarkTarget.transform.localPosition = m_StartGoalDot.transform.position;
            m_BigMarkIst.Add(m_BigMarkTarget);
        }
        ArrangeTarget(m_BigMarkIst, m_TargetChangeSizeX, 0, ArrangeType.OneRowRandomNumHorizontal);
    }
    /// <summary>
    /// Labels 0 to Num - 1, placed 0.6 below the axis zero and spread one unit apart like the big
    /// marks.
    /// </summary>
    void InitMarkText(GameObject Parent, int Num)
    {
        for (int i = 0; i < Num; i++)
        {
            m_MarkText = Instantiate(m_MarkTextPrefab);
            m_MarkText.name = "MarkText";
            m_MarkText.GetComponent<TextMesh>().text = i.ToString();
            m_MarkText.transform.parent = Parent.transform;
            m_MarkText.transform.localPosition = new Vector3(m_StartGoalDot.transform.position.x, m_StartGoalDot.transform.position.y - 0.6f, 0);
            m_MarkTextIst.Add(m_MarkText);
        }
        ArrangeTarget(m_MarkTextIst, m_TargetChangeSizeX, 0, ArrangeType.OneRowRandomNumHorizontal);
    }
    /// <summary>
    /// Names each mark by its index so that int.Parse recovers the value in slices. With triggers
    /// on, each mark gets a collider one slice wide and an OnMouseAction component.
    /// </summary>
    void InitSmallMark(GameObject Parent, int Num,bool IsOnMouse)
    {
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
        // The marks are spread by m_CurrentUnitLength, so the trigger setup above must have run;
        // with d = 4 they sit 0.75 apart.
        ArrangeTarget(m_SmallMarkIst, m_CurrentUnitLength, 0, ArrangeType.OneRowRandomNumHorizontal);
    }
    /// <summary>
    /// One slice on the axis is 3 / d, for example 0.75 for d = 4. The box is that wide and 2 high,
    /// offset 0.5 down, and shifted so it runs from the mark's half width plus 0.2 left of the mark
    /// towards the next mark. This lets the area just right of a mark select it.
    /// </summary>
    void Set_SmallMark_Trigger(GameObject SmallMarkTarget, int Denominator)
    {
        m_CurrentUnitLength = m_TargetChangeSizeX / (float)Denominator;
        // Reuses the prefab's collider if it has one, otherwise adds one; both paths set the same
        // size and offset.
        if (SmallMarkTarget.GetComponent<BoxCollider2D>() != null)
        {
            SmallMarkTarget.GetComponent<BoxCollider2D>().size = new Vector2(m_CurrentUnitLength, 2);
            SmallMarkTarget.GetComponent<BoxCollider2D>().offset = new Vector2(m_CurrentUnitLength / 2 - SmallMarkTarget.GetComponent<SpriteRenderer>().bounds.extents.x - 0.2f, -0.5f);
        }
        else
        {
            SmallMarkTarget.AddComponent<BoxCollider2D>();
            SmallMarkTarget.GetComponent<BoxCollider2D>().size = new Vector2(m_CurrentUnitLength, 2);
            SmallMarkTarget.GetComponent<BoxCollider2D>().offset = new Vector2(m_CurrentUnitLength / 2 - SmallMarkTarget.GetComponent<SpriteRenderer>().bounds.extents.x - 0.2f, -0.5f);
        }
    }
    /// <summary>
    /// Makes Num empty slot objects across the bar. A slice is the rim width divided by d, the
    /// first slot sits at the left edge plus half a slice, and the rest are chained one slice
    /// apart, so slot i marks the centre of slice i.
    /// </summary>
    void InitTargetUVpos(GameObject Parent, int Num, int Index)
    {
        float Distance = m_targetBorderX / m_DenominatorNumbers[m_currentTest];

        // Index is normally the current count, and a new list is added only in that case.
        if (m_TargetUVPosIst.Count < Index + 1)
        {
            //数据没有创建，我们需要创建新的
            m_TargetUVPosIst.Add(new List<GameObject>());
        }
        for (int i = 0; i < Num; i++)
        {
            m_targetUVPos = new GameObject("TargetUVPos");
            m_targetUVPos.transform.parent = Parent.transform;
            m_targetUVPos.transform.localPosition = new Vector3(-m_targetBorderX / 2 + Distance / 2, 0, 0);//基于目标对象的中心点向左移动m_TargetPrefab.transform.Find("Rim")这么多，再刚好移动一半可以创建
            if (m_TargetUVPosIst.Count == Index + 1)
            {
                m_TargetUVPosIst[Index].Add(m_targetUVPos);
            }
            else
            {
                Debug.Log(m_TargetUVPosIst.Count + "!= " + (Index + 1));
            }
        }
        ArrangeTarget(m_TargetUVPosIst[Index], Distance, 0, ArrangeType.OneRowRandomNumHorizontal);
    }

    /// <summary>
    /// Builds Num slice meshes. Each is created under the bar's Target child at local zero and only
    /// then moved under its slot. The mesh vertices already carry the strip's offset, and
    /// reparenting keeps the world position, so the slice stays in place while hiding or moving its
    /// slot now takes it along.
    /// </summary>
    void InitTarget_UV(GameObject StartParent, List<GameObject> Parent, int Num, int Hierarchy)
    {
        for (int i = 0; i < Num; i++)
        {
            m_InitTarget = Instantiate(m_InitTargetPrefab);
            m_InitTarget.name = "TargetUV";
            m_InitTarget.transform.parent = StartParent.transform;
            m_InitTarget.transform.localPosition = Vector3.zero;
            SetTexture_UV(m_CarveUpTargetPrefab, m_InitTarget, Num, i + 1, Set_UV_TextureType.Horizontal);
            // Sort order 10 for the first operand and 11 for the second; Set_Start_MoveTarget and
            // Set_End_MoveTarget raise and lower it during moves.
            m_InitTarget.GetComponent<Renderer>().sortingOrder = Hierarchy;
            m_InitTarget.transform.parent = Parent[i].transform;
        }
    }
    /// <summary>
    /// Builds Num dividers from the left edge, border / (Num - 1) apart, so the last lands on the
    /// right edge; Num = 1 uses border / 1 to avoid dividing by zero. With d = 4, five dividers sit
    /// at 0, 1/4, 2/4, 3/4 and 1 of the width, so divider k marks the end of slice k - 1.
    /// </summary>
    void InitTargetSide(GameObject Parent, int Num, bool IsShow)
    {
        // m_CurrentTargetSideIst is scratch space reused by every bar, so it is cleared first.
        m_CurrentTargetSideIst.Clear();
        for (int i = 0; i < Num; i++)
        {
            m_TargetSide = Instantiate(m_TargetSidePrefab);
            m_TargetSide.name = "TargetSide";
            m_TargetSide.transform.parent = Parent.transform;
            m_TargetSide.transform.localPosition = new Vector3(-m_targetBorderX / 2, 0, 0);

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
            ArrangeTarget(m_CurrentTargetSideIst, m_targetBorderX / (float)Num, 0, ArrangeType.OneRowRandomNumHorizontal);
        }
        else
        {
            ArrangeTarget(m_CurrentTargetSideIst, m_targetBorderX / ((float)Num - 1), 0, ArrangeType.OneRowRandomNumHorizontal);
        }


        // The end dividers are pulled inward by half a divider width so they sit inside the bar's
        // outline.
        m_CurrentTargetSideIst[0].transform.localPosition = new Vector3(m_CurrentTargetSideIst[0].transform.localPosition.x + m_TargetSide.GetComponent<SpriteRenderer>().bounds.extents.x, m_CurrentTargetSideIst[0].transform.localPosition.y, m_CurrentTargetSideIst[0].transform.localPosition.z);
        m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition = new Vector3(m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition.x - m_TargetSide.GetComponent<SpriteRenderer>().bounds.extents.x, m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition.y, m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition.z);
    }

    /// <summary>
    /// Appends every active direct child of each bar's Target group to ManagerIst, in bar order.
    /// Those children are the slots, because the slices were moved under them.
    /// </summary>
    void StatisticsTargetUVNum(List<GameObject> Ist,List<GameObject> ManagerIst)
    {
        for (int i = 0; i < Ist.Count; i++)
        {
            for (int j = 0; j < Ist[i].transform.Find("Target").childCount; j++)
            {
                if (Ist[i].transform.Find("Target").GetChild(j).gameObject.activeSelf)
                {
                    ManagerIst.Add(Ist[i].transform.Find("Target").GetChild(j).gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Creates a text object under m_NumberGroup at the given world position with font size 100. It
    /// is passed by ref so the caller's field holds the instance.
    /// </summary>
    void InitSignText(ref GameObject TextTarget, Vector3 TextPos, string TextNum)
    {
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_NumberGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.GetComponent<TextMesh>().fontSize = 100;
    }

    /// <summary>
    /// 固定每行的数量，当然行数是可以扩展的，当累加的行数超过指定容量的时候会另起一行
    /// </summary>
    void ArrangeFixedNumberTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int FixedNum)
    {
        // Only the first FixedNum items are chained from item 0, one step apart along X or Y, and
        // later items keep their place. An empty list is left as it is.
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
    /// <summary>
    /// Chains items along X one step apart, adding an extra gap before each index above 1 that is a
    /// multiple of SeveralGroup; with 3, items 3 and 6 get the extra gap. An empty list logs an
    /// error.
    /// </summary>
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                if (i == (i / SeveralGroup) * SeveralGroup && i > 1)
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
    /// Lays items out in blocks of Num over ceil(Count / Num) passes. Each pass places its block's
    /// first item one row step from the previous block's first item, then chains every later item
    /// from it. The next pass re-places items from its own start, so after the last pass each block
    /// forms its own line; seven items with Num 3 take three passes.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                    {
                        if (i * Num != 0)
                        {
                            Ist[(i * Num)].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        for (int j = 1 + i * Num; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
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
    /// Chains each item from the previous one by ObjdistanceX (horizontal) or ObjdistanceY
    /// (vertical) and leaves item 0 in place. A negative step runs left or down, as the bar stacks
    /// use. An empty list logs an error.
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
    /// <summary>
    /// Spreads items symmetrically from their current positions, Objdistance apart. With an even
    /// count, the two middle items move half a step outward and each further item one more step, so
    /// four items at spacing 2 shift by -3, -1, +1 and +3. With an odd count the middle item stays
    /// and the others shift by whole steps. A single item returns at once, and IsTween animates
    /// over one second instead of jumping.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    if (Ist.Count == 1) { return; }
                    if (Ist.Count % 2 == 0)
                    {
                        float TempXDistance = Objdistance / 2;
                        for (int i = (Ist.Count / 2) - 1; i >= 0; i--)
                        {
                            if (i == (Ist.Count / 2) - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[(Ist.Count / 2) - 1], iTween.Hash("x", Ist[(Ist.Count / 2) - 1].transform.position.x - TempXDistance, "time", 1, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[(Ist.Count / 2) - 1].transform.localPosition = new Vector3(Ist[(Ist.Count / 2) - 1].transform.position.x - TempXDistance, Ist[(Ist.Count / 2) - 1].transform.position.y, Ist[(Ist.Count / 2) - 1].transform.position.z);
                                }
                                TempXDistance = TempXDistance + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - TempXDistance, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - TempXDistance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                TempXDistance = TempXDistance + Objdistance;
                            }
                        }
                        float NewTempXDistance = Objdistance / 2;
                        for (int i = (Ist.Count / 2); i < Ist.Count; i++)
                        {
                            if (i == (Ist.Count / 2))
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[(Ist.Count / 2)], iTween.Hash("x", Ist[(Ist.Count / 2)].transform.position.x + NewTempXDistance, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[(Ist.Count / 2)].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + NewTempXDistance, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                NewTempXDistance = NewTempXDistance + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + NewTempXDistance, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + NewTempXDistance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                NewTempXDistance = NewTempXDistance + Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float TempXDistance = Objdistance;
                        for (int i = (Ist.Count / 2) - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - TempXDistance, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - TempXDistance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            TempXDistance = TempXDistance + Objdistance;
                        }
                        float NewTempXDistance = Objdistance;
                        for (int i = (Ist.Count / 2) + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + NewTempXDistance, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + NewTempXDistance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            NewTempXDistance = NewTempXDistance + Objdistance;
                        }
                    }
                    break;
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1) { return; }
                    if (Ist.Count % 2 == 0)
                    {
                        float TempXDistance = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == (Ist.Count / 2) - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[(Ist.Count / 2) - 1], iTween.Hash("y", Ist[(Ist.Count / 2) - 1].transform.position.y - TempXDistance, "time", 1, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[(Ist.Count / 2) - 1].transform.localPosition = new Vector3(Ist[(Ist.Count / 2) - 1].transform.position.x, Ist[(Ist.Count / 2) - 1].transform.position.y - TempXDistance, Ist[(Ist.Count / 2) - 1].transform.position.z);
                                }
                                TempXDistance = TempXDistance + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - TempXDistance, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - TempXDistance, Ist[i].transform.position.z);
                                }
                                TempXDistance = TempXDistance + Objdistance;
                            }
                        }
                        float NewTempXDistance = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == (Ist.Count / 2))
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[(Ist.Count / 2)], iTween.Hash("y", Ist[(Ist.Count / 2)].transform.position.y + NewTempXDistance, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[(Ist.Count / 2)].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + NewTempXDistance, Ist[Ist.Count / 2].transform.position.z);
                                }
                                NewTempXDistance = NewTempXDistance + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + NewTempXDistance, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + NewTempXDistance, Ist[i].transform.position.z);
                                }
                                NewTempXDistance = NewTempXDistance + Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float TempXDistance = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - TempXDistance, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - TempXDistance, Ist[i].transform.position.z);
                            }
                            TempXDistance = TempXDistance + Objdistance;
                        }
                        float NewTempXDistance = Objdistance;
                        for (int i = (Ist.Count / 2) + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + NewTempXDistance, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + NewTempXDistance, Ist[i].transform.position.z);
                            }
                            NewTempXDistance = NewTempXDistance + Objdistance;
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
    /// 用平面一个物体的UV来给本身一样的两个物体创造差异性
    /// </summary>
    void SetTexture_UV(GameObject texture, GameObject CurrentTarget, float Several, int Index, Set_UV_TextureType Uv_Type)
    {
        // Gives CurrentTarget a quad that shows strip Index of Several, cut from texture's sprite.
        // The quad is sized to the sprite's bounds and each strip's vertices keep their place
        // within it, so strips laid on a common centre rebuild the whole image.
        CurrentTarget.gameObject.GetComponent<Renderer>().material.mainTexture = texture.GetComponent<SpriteRenderer>().sprite.texture;
        Mesh Uv_mesh = new Mesh();

        Vector3[] Uv_vertices = new Vector3[4];
        Vector2[] Uv_uv = new Vector2[4];
        int[] Uv_tris = new int[6];
        float Zoom_Horizontal = texture.GetComponent<SpriteRenderer>().bounds.size.x;
        float Zoom_Vertical = texture.GetComponent<SpriteRenderer>().bounds.size.y;
        switch (Uv_Type)
        {
            case Set_UV_TextureType.Vertical:
                    // Vertical strips are cut the same way as horizontal ones, but along y and v.
                    float target_Bottom = (-Zoom_Vertical / 2) + (Index - 1) * (Zoom_Vertical / Several);
                    float target_Top = (-Zoom_Vertical / 2) + Index * (Zoom_Vertical / Several);
                    Uv_vertices[0] = new Vector3((Zoom_Horizontal / 2), target_Bottom, 0);
                    Uv_vertices[1] = new Vector3(-(Zoom_Horizontal / 2), target_Bottom, 0);
                    Uv_vertices[2] = new Vector3(-(Zoom_Horizontal / 2), target_Top, 0);
                    Uv_vertices[3] = new Vector3((Zoom_Horizontal / 2), target_Top, 0);

                    float mosaic_Top = Index * (1 / Several);
                    float mosaic_Bottom = (Index - 1) * (1 / Several);
                    Uv_uv[0] = new Vector2(1, mosaic_Bottom);
                    Uv_uv[1] = new Vector2(0, mosaic_Bottom);
                    Uv_uv[2] = new Vector2(0, mosaic_Top);
                    Uv_uv[3] = new Vector2(1, mosaic_Top);
                break;
            case Set_UV_TextureType.Horizontal:
                    // Horizontal strip Index, counted from 1, spans from the left edge plus (Index
                    // - 1) * W / n to the left edge plus Index * W / n, with u over the same
                    // fractions. With n = 4 and Index = 2, x runs from -W/4 to 0 and u from 0.25
                    // to 0.5.
                    float target_Left = (-Zoom_Horizontal / 2) + (Index - 1) * (Zoom_Horizontal / Several);
                    float target_Right = (-Zoom_Horizontal / 2) + Index * (Zoom_Horizontal / Several);
                    Uv_vertices[0] = new Vector3(target_Right, -(Zoom_Vertical / 2), 0);
                    Uv_vertices[1] = new Vector3(target_Left, -(Zoom_Vertical / 2), 0);
                    Uv_vertices[2] = new Vector3(target_Left, (Zoom_Vertical / 2), 0);
                    Uv_vertices[3] = new Vector3(target_Right, (Zoom_Vertical / 2), 0);

                    float mosaic_Right = Index * (1 / Several);
                    float mosaic_Left = (Index - 1) * (1 / Several);
                    Uv_uv[0] = new Vector2(mosaic_Right, 0);
                    Uv_uv[1] = new Vector2(mosaic_Left, 0);
                    Uv_uv[2] = new Vector2(mosaic_Left, 1);
                    Uv_uv[3] = new Vector2(mosaic_Right, 1);
                break;
        }       
        // Two triangles cover the four corners: 0-1-2 and 2-3-0.
        Uv_tris[0] = 0;
        Uv_tris[1] = 1;
        Uv_tris[2] = 2;
        Uv_tris[3] = 2;
        Uv_tris[4] = 3;
        Uv_tris[5] = 0;
        Uv_mesh.vertices = Uv_vertices;
        Uv_mesh.triangles = Uv_tris;
        Uv_mesh.uv = Uv_uv;
        CurrentTarget.gameObject.GetComponent<MeshFilter>().mesh = Uv_mesh;
        CurrentTarget.gameObject.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
        CurrentTarget.gameObject.GetComponent<Renderer>().material.renderQueue = 1000001;//测试过了，没有这句顶层的渲染，下层的顶层过来该遮的遮不住（如果设置一样的层级）
    }

    /// <summary>
    /// Sets the _MainColor property of Obj's material.
    /// </summary>
    void SetColor(GameObject Obj, Color color)
    {
        Obj.gameObject.GetComponent<Renderer>().material.SetColor("_MainColor", color);
    }
    #endregion
    #region--鼠标按钮方法--

    /// <summary>
    /// 重做此局游戏时调用的方法
    /// </summary>
    private void RedoCurrentTest()
    {
        // Ignored while the round animates. Otherwise it disables the tablet confirm button, marks
        // the round failed and rebuilds the same round, since m_currentTest is unchanged.
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }
    /// <summary>
    /// Tablet flow: touching a mark selects it and enables the confirm button, and pressing confirm
    /// commits whichever mark m_buttonName last held.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch(eventString) { 
                 case "enter":
                // MouseActions has just set m_buttonName from this sender, and the parent name
                // test keeps only axis marks.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "SmallMark")
                {
                        m_NumberPanel.SetActive(true);
                        m_IsRefurbish_NumberPanel= false;
                        m_IsRefurbish_IndicatorDot = false;
                        m_CurrentNumber = int.Parse(m_buttonName.name);
                        m_IndicatorDot.SetActive(true);
                        m_IsRefurbish_NumberPanel = true;
                        m_IsRefurbish_IndicatorDot = true;
                        ChangeiOSConfirmButton(true);
                    }
                    break;
                case "down":
                    if (sender == p_iOSConfirmButton)
                    {
                        // Committing stops the follow, fades the panel and sign over one second
                        // after a 0.5 s delay, starts the operation's animation and locks input.
                        m_IsRefurbish_NumberPanel = false;
                        m_IsRefurbish_IndicatorDot = false;
                        iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", gameObject));
                        iTween.ColorTo(m_SignText, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", gameObject));
                        if (m_LevelTypes[m_currentTest] == 0)
                        {
                            // Addition gathers all bars and slots in axis order and moves them
                            // right away. Subtraction gathers only what remains and waits a second
                            // before sliding the second operand over the first.
                            ArrangeAddendAllTarget();
                            StartCoroutine(MoveTargetList(m_AllTargetIst, m_FristMoveTargetGoalDot));
                        }
                        else if(m_LevelTypes[m_currentTest] == 1)
                        {
                            ArrangeSubductionAllTarget();
                            Invoke("MoveMinuendTarget", 1);
                        }
                        m_duringAnimation = true;
                        ChangeiOSConfirmButton(false);
                    }
                    break;
        }

    }
    //duringAnimation这个变量必须存在，游戏播放动画的时候禁止玩家点击，就是起到保护作用。
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is ignored entirely during the result animation, before the base class sees it.
        if (m_duringAnimation) { return; }
        base.MouseActions(sender, eventString);
        if (p_blocked) { return; }
        if ((sender == p_redo) && (eventString == "down")) { RedoCurrentTest(); }
        // Status bar children are handled by the base class only.
        if (sender.transform.parent == p_statusBar.transform) { return; }
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else {
            // Desktop flow: hovering follows marks, leaving stops the follow but keeps the panel,
            // and a click commits at once.
            switch (eventString)
            {
                case "enter":
                    if (m_buttonName.transform.parent.name == "SmallMark")
                    {
                        m_CurrentNumber = int.Parse(m_buttonName.name);
                        m_NumberPanel.SetActive(true);
                        m_IndicatorDot.SetActive(true);
                        m_IsRefurbish_NumberPanel = true;
                        m_IsRefurbish_IndicatorDot = true;
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "SmallMark")
                    {
                        m_NumberPanel.SetActive(true);
                        m_IsRefurbish_NumberPanel = false;
                        m_IsRefurbish_IndicatorDot = false;
                    }
                    break;
                case "down":
                    if (m_buttonName.transform.parent.name == "SmallMark")
                    {
                        m_CurrentNumber = int.Parse(m_buttonName.name);
                        m_IsRefurbish_NumberPanel = false;
                        m_IsRefurbish_IndicatorDot = false;
                        m_NumberPanel.SetActive(true);
                        // The panel and dot snap once to the clicked mark, since the per-frame
                        // follow is now off.
                        RefurbishNumPanel(m_CurrentNumber);
                        RefurbishIndicatorDot(m_CurrentNumber);
                        iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", gameObject));
                        iTween.ColorTo(m_SignText, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", gameObject));
                        if (m_LevelTypes[m_currentTest] == 0)
                        {
                            ArrangeAddendAllTarget();
                            StartCoroutine(MoveTargetList(m_AllTargetIst, m_FristMoveTargetGoalDot));
                        }
                        else if (m_LevelTypes[m_currentTest] == 1)
                        {
                            ArrangeSubductionAllTarget();
                            Invoke("MoveMinuendTarget", 1);
                        }
                        m_duringAnimation = true;
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// 加法
    /// </summary>
    void ArrangeAddendAllTarget()
    {
        // Builds the axis order: whole bars of the first operand, whole bars of the second, the
        // first fraction bar, then the second fraction bar, with the slots in the same order. For
        // 2 1/4 + 1 2/4 with d = 4, that is five bars and 8 + 4 + 1 + 2 = 15 slots, so slot k lies
        // at k/4.
        for (int i = 0; i < m_IntegerTextNumbers[m_currentTest]; i++){m_AllTargetIst.Add(m_TargetIst[i]);}
        for (int i = 0; i < m_SecondIntegerTextNumbers[m_currentTest]; i++){m_AllTargetIst.Add(m_SecondTargetIst[i]);}
        if (m_NumeratorNumbers[m_currentTest] > 0){m_AllTargetIst.Add(m_TargetIst[m_TargetIst.Count - 1]);}
        if (m_SecondNumeratorNumbers[m_currentTest] > 0){m_AllTargetIst.Add(m_SecondTargetIst[m_SecondTargetIst.Count - 1]);}
        for (int i = 0; i < m_IntegerTextNumbers[m_currentTest] * m_DenominatorNumbers[m_currentTest]; i++){m_AllTargetUVIst.Add(m_FristTargetUVIst[i]);}
        for (int i = 0; i < m_SecondIntegerTextNumbers[m_currentTest] * m_DenominatorNumbers[m_currentTest]; i++){m_AllTargetUVIst.Add(m_SecondTargetUVIst[i]);}
        // The first operand's numerator slots start after its I1 * d whole slots, and the second
        // operand's after its I2 * d.
        for (int i = 0; i < m_NumeratorNumbers[m_currentTest]; i++){m_AllTargetUVIst.Add(m_FristTargetUVIst[i + m_IntegerTextNumbers[m_currentTest] * m_DenominatorNumbers[m_currentTest]]);}
        for (int i = 0; i < m_SecondNumeratorNumbers[m_currentTest]; i++){m_AllTargetUVIst.Add(m_SecondTargetUVIst[i + m_SecondIntegerTextNumbers[m_currentTest] * m_DenominatorNumbers[m_currentTest]]);}
    }
    /// <summary>
    /// 第一次移动，目标对象一个一个地移动并缩放到数轴上方对齐（后面会合并）
    /// </summary>
    IEnumerator MoveTargetList(List<GameObject> Ist, GameObject Target)
    {
        // After 0.5 s, each bar in turn, 0.5 s apart, raises its sort order, shrinks to
        // m_TargetChangeScale and moves to the offset marker plus i units. It then calls
        // AgainMove(i) to settle.
        yield return new WaitForSeconds(0.5f);
        m_delayTime = 0;
        for (int i = 0; i < Ist.Count; i++)
        {
            if (i == 0)
            {
                m_delayTime += 0.5f;
                Set_Start_MoveTarget(Ist[i], 5);
                iTween.MoveTo(Ist[i], iTween.Hash("position", Target.transform.position,"time",0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear, "oncomplete", "AgainMove", "oncompleteparams", i, "oncompletetarget", gameObject));
                iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(m_TargetChangeScale, m_TargetChangeScale, m_TargetChangeScale), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear));
            }
            else if (i == Ist.Count - 1 && m_LevelTypes[m_currentTest] == 0 && m_NumeratorNumbers[m_currentTest] > 0 && m_SecondNumeratorNumbers[m_currentTest] > 0)
            {
                // When both fractions exist, the second fraction bar is pulled left by (d - n1) /
                // d units so its slices start right after the first fraction's n1 slices. With d =
                // 4, n1 = 1 and i = 4, it lands at 4 - 3/4 = 3.25 units.
                m_delayTime += 0.5f;
                Set_Start_MoveTarget(Ist[i], 5);
                iTween.MoveTo(Ist[i], iTween.Hash("position", Target.transform.position + (i - (m_DenominatorNumbers[m_currentTest] - (float)m_NumeratorNumbers[m_currentTest]) / (float)m_DenominatorNumbers[m_currentTest]) * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear, "oncomplete", "AgainMove", "oncompleteparams", i, "oncompletetarget", gameObject));
                iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(m_TargetChangeScale, m_TargetChangeScale, m_TargetChangeScale), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear));
            }
            else
            {
                m_delayTime += 0.5f;
                Set_Start_MoveTarget(Ist[i], 5);
                iTween.MoveTo(Ist[i], iTween.Hash("position", Target.transform.position + i * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear, "oncomplete", "AgainMove", "oncompleteparams", i, "oncompletetarget", gameObject));
                iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(m_TargetChangeScale, m_TargetChangeScale, m_TargetChangeScale), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear));
            }
        }
    }
    /// <summary>
    /// 然后第二次移动 目的是合并呗
    /// </summary>
    void AgainMove(int I)
    {  
        // Whole bars, with indices below I1 + I2, slide from the offset spot to their unit.
        // Fraction bars also fade their rim and spare dividers when they arrive, and the last
        // index schedules JudgeResult one second later.
        if (I < m_IntegerTextNumbers[m_currentTest] + m_SecondIntegerTextNumbers[m_currentTest])
        {
            if (I == 0)
            {
                Set_End_MoveTarget(m_AllTargetIst[I], 5);
                iTween.MoveTo(m_AllTargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position, "time", 0.3f, "easetype", iTween.EaseType.linear));
            }
            else
            {
                Set_End_MoveTarget(m_AllTargetIst[I], 5);
                iTween.MoveTo(m_AllTargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position + I * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.linear));
            }
            if (I == m_AllTargetIst.Count - 1)
            {
                //这里我随便设定一秒，就是因为这里经过我手动添加的界面显示的上的所有的过程，大概需要一秒钟，保险起见就一秒钟吧
                Invoke("JudgeResult", 1);
            }
        }
        else
        {
            Set_End_MoveTarget(m_AllTargetIst[I], 5);
            // Since the second numerator is never zero, the last bar here is the second fraction
            // bar. With both fractions present it keeps the 3.25-style offset from MoveTargetList.
            // Any other bar reaching the final branch is the first fraction bar, tidied by
            // HideNumeratorTargetRim.
            if (I == m_AllTargetIst.Count - 1 && m_LevelTypes[m_currentTest] == 0 && m_NumeratorNumbers[m_currentTest] > 0 && m_SecondNumeratorNumbers[m_currentTest] > 0)
            {
                Set_End_MoveTarget(m_AllTargetIst[I], 5);
                iTween.MoveTo(m_AllTargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position + (I - ((float)(m_DenominatorNumbers[m_currentTest] - m_NumeratorNumbers[m_currentTest]) / (float)m_DenominatorNumbers[m_currentTest])) * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.linear,"oncomplete", "HideSecondNumeratorTargetRim", "oncompleteparams", m_AllTargetIst[I], "oncompletetarget", gameObject));
            }
            else if (I == m_AllTargetIst.Count - 1 && m_LevelTypes[m_currentTest] == 0 && m_SecondNumeratorNumbers[m_currentTest] > 0)
            {
                Set_End_MoveTarget(m_AllTargetIst[I], 5);
                iTween.MoveTo(m_AllTargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position + I * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.linear, "oncomplete", "HideSecondNumeratorTargetRim", "oncompleteparams", m_AllTargetIst[I], "oncompletetarget", gameObject));
            }
            else
            {
                Set_End_MoveTarget(m_AllTargetIst[I], 5);
                iTween.MoveTo(m_AllTargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position + I * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.linear, "oncomplete", "HideNumeratorTargetRim", "oncompleteparams", m_AllTargetIst[I], "oncompletetarget", gameObject));
            }

            if (I == m_AllTargetIst.Count - 1)
            {
                //这里我随便设定一秒，就是因为这里经过我手动添加的界面显示的上的所有的过程，大概需要一秒钟，保险起见就一秒钟吧
                Invoke("JudgeResult", 1);
            }

        }
    }
    /// <summary>
    /// 隐藏分数部分目标对象的边框和多余的边线
    /// </summary>
    void HideNumeratorTargetRim(GameObject Obj)
    {
        // Fades the rim and every divider except index n1, the one closing the last visible slice.
        // It then moves that divider under slot n1 - 1 so it stays with that slice. It expects n1
        // above zero, which holds because a fraction bar exists only then.
        int Temp_IsOtherIndex = 0;
        iTween.ColorTo(Obj.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", Obj.transform.Find("Rim").gameObject, "oncompletetarget", gameObject));
        for (int i = 0; i < Obj.transform.Find("Side").childCount; i++)
        {
            if (i != m_NumeratorNumbers[m_currentTest])
            {
                iTween.ColorTo(Obj.transform.Find("Side").GetChild(i).gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", Obj.transform.Find("Side").GetChild(i).gameObject, "oncompletetarget", gameObject));

            }
            else
            {
                Temp_IsOtherIndex = i;
            }
        }
        Obj.transform.Find("Side").GetChild(Temp_IsOtherIndex).parent = Obj.transform.Find("Target").GetChild(Temp_IsOtherIndex - 1);
    }
    void HideSecondNumeratorTargetRim(GameObject Obj)
    {
        // Same as HideNumeratorTargetRim, but it keeps the divider at the second operand's
        // numerator.
        int Temp_IsOtherIndex = 0;
        iTween.ColorTo(Obj.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", Obj.transform.Find("Rim").gameObject, "oncompletetarget", gameObject));
        for (int i = 0; i < Obj.transform.Find("Side").childCount; i++)
        {
            if (i != m_SecondNumeratorNumbers[m_currentTest])
            {
                iTween.ColorTo(Obj.transform.Find("Side").GetChild(i).gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", Obj.transform.Find("Side").GetChild(i).gameObject, "oncompletetarget", gameObject));
            }
            else
            {
                Temp_IsOtherIndex = i;
            }
        }
        Obj.transform.Find("Side").GetChild(Temp_IsOtherIndex).parent = Obj.transform.Find("Target").GetChild(Temp_IsOtherIndex - 1);
    }

    /// <summary>
    /// 减法
    /// </summary>
    void ArrangeSubductionAllTarget()
    {
        int WholeSubNumnber = 0;
        // Keeps the first operand's bars that still hold slices after S slices are removed from
        // its start: I1 - I2 of them, plus one more if the first operand has a fraction bar and
        // more whole bars, or if n1 > n2. The first kept bar is always index I2. For 2 1/4 - 1 2/4
        // with d = 4 this keeps 2 bars and slots 6, 7 and 8, giving 3/4.
        WholeSubNumnber = m_IntegerTextNumbers[m_currentTest] - m_SecondIntegerTextNumbers[m_currentTest];//被减数整数部分-减数整数部分
        if (m_NumeratorNumbers[m_currentTest] > 0 && (m_IntegerTextNumbers[m_currentTest] - m_SecondIntegerTextNumbers[m_currentTest]) > 0)
        {
            WholeSubNumnber++;
        }
        else if(m_NumeratorNumbers[m_currentTest] > m_SecondNumeratorNumbers[m_currentTest])
        {
            WholeSubNumnber++;
        }
        for (int i = 0; i < WholeSubNumnber; i++)
        {
        m_AllTargetIst.Add(m_TargetIst[m_TargetIst.Count-WholeSubNumnber+i]);//被减数的部分，如果被减数整数部分的退位到，被减数的分数部分就必须再补进去一个
        }
        // The remaining slots are those past the first S, F - S in all; a zero result leaves both
        // lists empty.
        for (int i = 0; i < FristRandom[m_currentTest] - SecondRandom[m_currentTest]; i++)
        {
            m_AllTargetUVIst.Add(m_FristTargetUVIst[SecondRandom[m_currentTest] + i]);
        }
    }
    void MoveMinuendTarget()
    {
        // Slides every bar of the second operand 7 units left, from x = 3.5 onto the first stack
        // at x = -3.5. The last bar's arrival triggers HideUnnecessaryFristTarget.
        for (int i = 0; i < m_SecondTargetIst.Count; i++)
        {
            if (i == m_SecondTargetIst.Count - 1)
            {
                Set_Start_MoveTarget(m_SecondTargetIst[i], 5);
                iTween.MoveBy(m_SecondTargetIst[i], iTween.Hash("x", -7, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "HideUnnecessaryFristTarget", "oncompletetarget", gameObject));
            }
            else
            {
                Set_Start_MoveTarget(m_SecondTargetIst[i], 5);
                iTween.MoveBy(m_SecondTargetIst[i], iTween.Hash("x", -7, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }

    void HideUnnecessaryFristTarget()
    {
        // Hides the first S slots of the first operand, which is the part the subtraction takes
        // away.
        for (int i = 0; i < SecondRandom[m_currentTest]; i++)
        {
            m_FristTargetUVIst[i].SetActive(false);
        }

        int Temp_IsOtherFristIndex = 0;
        // Tidies the first operand's fraction bar in the same way as HideNumeratorTargetRim.
        if (m_NumeratorNumbers[m_currentTest] > 0)
        {
            iTween.ColorTo(m_TargetIst[m_TargetIst.Count - 1].transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_TargetIst[m_TargetIst.Count - 1].transform.Find("Rim").gameObject, "oncompletetarget", gameObject));
            for (int i = 0; i < m_TargetIst[m_TargetIst.Count - 1].transform.Find("Side").childCount; i++)
            {
                if (i != m_NumeratorNumbers[m_currentTest])
                {
                    iTween.ColorTo(m_TargetIst[m_TargetIst.Count - 1].transform.Find("Side").GetChild(i).gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_TargetIst[m_TargetIst.Count - 1].transform.Find("Side").GetChild(i).gameObject, "oncompletetarget", gameObject));
                }
                else
                {
                    Temp_IsOtherFristIndex = i;
                }
            }
            m_TargetIst[m_TargetIst.Count - 1].transform.Find("Side").GetChild(Temp_IsOtherFristIndex).parent = m_TargetIst[m_TargetIst.Count - 1].transform.Find("Target").GetChild(Temp_IsOtherFristIndex - 1);
        }


        // Shows divider n2, the cut where the removed slices end, since S = I2 * d + n2. When I1
        // equals I2 the cut lies in the fraction bar, otherwise in bar I2. The divider is parented
        // to slot n2 so it moves with the first kept slice.
        if ((m_IntegerTextNumbers[m_currentTest] - m_SecondIntegerTextNumbers[m_currentTest]) < 1)//如果被减数的整数部分不比减数大，那就只能退位了
        {
            for (int i = 0; i < m_TargetIst[m_TargetIst.Count - 1].transform.Find("Side").childCount; i++)
            {
                if (i == m_SecondNumeratorNumbers[m_currentTest])
                {
                    Temp_IsOtherFristIndex = i;
                }
            }
            m_TargetIst[m_TargetIst.Count - 1].transform.Find("Side").GetChild(Temp_IsOtherFristIndex).gameObject.SetActive(true);
            m_TargetIst[m_TargetIst.Count - 1].transform.Find("Side").GetChild(Temp_IsOtherFristIndex).parent = m_TargetIst[m_TargetIst.Count - 1].transform.Find("Target").GetChild(Temp_IsOtherFristIndex);
        }
        else {
            m_TargetIst[m_SecondIntegerTextNumbers[m_currentTest]].transform.Find("Side").GetChild(m_SecondNumeratorNumbers[m_currentTest]).gameObject.SetActive(true);
            m_TargetIst[m_SecondIntegerTextNumbers[m_currentTest]].transform.Find("Side").GetChild(m_SecondNumeratorNumbers[m_currentTest]).parent = m_TargetIst[m_SecondIntegerTextNumbers[m_currentTest]].transform.Find("Target").GetChild(m_SecondNumeratorNumbers[m_currentTest]);
        }

        // Then slides the second operand's bars another 7 units left, off the first stack; the
        // last arrival calls MoveUnnecessaryTarget.
        for (int i = 0; i < m_SecondTargetIst.Count; i++)
        {
            if (i == m_SecondTargetIst.Count - 1)
            {
                    iTween.MoveBy(m_SecondTargetIst[i].gameObject, iTween.Hash("x", -7, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveUnnecessaryTarget", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveBy(m_SecondTargetIst[i].gameObject, iTween.Hash("x", -7, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }
    void MoveUnnecessaryTarget()
    {
        // A zero result leaves nothing to move, so judging is scheduled directly.
        if (m_AllTargetIst.Count == 0) { Invoke("JudgeResult", 1); return; }
        StartCoroutine(MoveSubTargetList(m_AllTargetIst, m_FristMoveTargetGoalDot));
    }
    /// <summary>
    /// Works like MoveTargetList, but every target is shifted left by n2 / d units because the
    /// first kept bar has its first n2 slices hidden. This puts its first visible slice on zero.
    /// With d = 4 and n2 = 2, the bar lands at -0.5 units, its visible half covers 0 to 0.5, and
    /// the fraction bar's slice follows at 0.5.
    /// </summary>
    IEnumerator MoveSubTargetList(List<GameObject> Ist, GameObject Target)
    {
        yield return new WaitForSeconds(0.5f);
        m_delayTime = 0;
        for (int i = 0; i < Ist.Count; i++)
        {
            if (i == 0)
            {
                m_delayTime += 0.5f;
                Set_Start_MoveTarget(Ist[i], 5);
                iTween.MoveTo(Ist[i], iTween.Hash("position", Target.transform.position - ((float)m_SecondNumeratorNumbers[m_currentTest] / (float)m_DenominatorNumbers[m_currentTest] * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0)), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear, "oncomplete", "SubAgainMove", "oncompleteparams", i, "oncompletetarget", gameObject));
                iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(m_TargetChangeScale, m_TargetChangeScale, m_TargetChangeScale), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear));
            }
            else
            {
                m_delayTime += 0.5f;
                Set_Start_MoveTarget(Ist[i], 5);
                iTween.MoveTo(Ist[i], iTween.Hash("position", Target.transform.position - ((float)m_SecondNumeratorNumbers[m_currentTest] / (float)m_DenominatorNumbers[m_currentTest] * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0)) + i * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear, "oncomplete", "SubAgainMove", "oncompleteparams", i, "oncompletetarget", gameObject));
                iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(m_TargetChangeScale, m_TargetChangeScale, m_TargetChangeScale), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear));
            }
        }
    }
    /// <summary>
    /// Final slide of each kept bar to its resting place, with the same n2 / d shift; the last one
    /// schedules JudgeResult.
    /// </summary>
    void SubAgainMove(int I)
    {
        if (I == 0)
        {
            Set_End_MoveTarget(m_AllTargetIst[I], 5);
            iTween.MoveTo(m_AllTargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position - ((float)m_SecondNumeratorNumbers[m_currentTest] / (float)m_DenominatorNumbers[m_currentTest] * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0)), "time", 0.3f, "easetype", iTween.EaseType.linear));
        }
        else
        {
            Set_End_MoveTarget(m_AllTargetIst[I], 5);
            iTween.MoveTo(m_AllTargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position - ((float)m_SecondNumeratorNumbers[m_currentTest] / (float)m_DenominatorNumbers[m_currentTest] * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0)) + I * m_targetBorderX * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.linear));
        }
        if (I == m_AllTargetIst.Count - 1)
        {
            Invoke("JudgeResult", 1.0f);
        }
    }

    void Hide(GameObject I)
    {
        I.SetActive(false);
        iTween.ColorTo(I, iTween.Hash("a", 1, "time", 0));
    }
    /// <summary>
    /// 在移动开始的效果，主要是放大多个图层，给人放大的错觉
    /// </summary>
    void Set_Start_MoveTarget(GameObject Obj, int AscendNum)
    {
        // Raises the rim, every slice and every divider by AscendNum sort orders so the moving bar
        // draws above the rest. Set_End_MoveTarget subtracts the same amount, so the two calls
        // must stay paired to restore the original orders.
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
    /// <summary>
    /// 在移动结束之后的层级恢复
    /// </summary>
    void Set_End_MoveTarget(GameObject Obj, int AscendNum)
    {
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

    /// <summary>
    /// After 1 s, items from Offset onward move to a row at the error spot, one unscaled bar width
    /// apart from a half-width offset. The last one calls InvokeFinish when it arrives.
    /// </summary>
    IEnumerator SelectScaleErrorMoveTargetList(List<GameObject> Ist, GameObject Target, int Offset)
    {
        yield return new WaitForSeconds(1);
        float TempOffsetX = 0;
        TempOffsetX = m_targetBorderX / 2;
        m_delayTime = 1;
        for (int i = 0+Offset; i < Ist.Count; i++)
        {
            if (i == Ist.Count - 1)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + ((i - Offset) * m_targetBorderX + TempOffsetX), m_ErrorGoalDot.transform.position.y, 0), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + ((i - Offset) * m_targetBorderX + TempOffsetX), m_ErrorGoalDot.transform.position.y, 0), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack));
            }
        }
    }

    /// <summary>
    /// After 1 s, the slots from Offset (the picked mark) onward move one by one, 0.3 s apart
    /// starting at 1.0 s, into a row at the error spot. The row is spaced one unscaled slice (rim
    /// width / d) apart, starting half a slice in. Each slot scales to 1 / m_TargetChangeScale, the
    /// inverse of its bar's shrink, and the last slot's scale tween calls InvokeFinish.
    /// </summary>
    IEnumerator ErrorMoveTargetList(List<GameObject> Ist, GameObject Target,int Offset)
    {
        yield return new WaitForSeconds(1);
        float TempOffsetX = 0;
        TempOffsetX = m_targetBorderX /((float)m_DenominatorNumbers[m_currentTest]) / 2;
        m_delayTime = 0.7f;
        for (int i = 0+Offset; i < Ist.Count; i++)
        {
            m_delayTime += 0.3f;
            if (i == Ist.Count - 1)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + ((i - Offset) * m_targetBorderX / (float)m_DenominatorNumbers[m_currentTest] + TempOffsetX),
                    m_ErrorGoalDot.transform.position.y, 0), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack));
                iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(1 / m_TargetChangeScale, 1 / m_TargetChangeScale, 1 / m_TargetChangeScale), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + ((i - Offset) * m_targetBorderX / (float)m_DenominatorNumbers[m_currentTest] + TempOffsetX),
                    m_ErrorGoalDot.transform.position.y, 0), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack));
                iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(1 / m_TargetChangeScale, 1 / m_TargetChangeScale, 1 / m_TargetChangeScale), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack));
            }
        }
    }

    /// <summary>
    /// 判断最终的分母来给出执行效果
    /// </summary>
    void JudgeResult()
    {
        m_NumberPanel.SetActive(true);
        // Raises the panel 0.5 above where it stopped so the result animation does not cover it.
        m_NumberPanel.transform.position = new Vector3(m_NumberPanel.transform.position.x, m_NumberPanel.transform.position.y + 0.5f, 0);
        if (m_LevelTypes[m_currentTest] == 0)
        {
            // The result is computed in slices. For 2 1/4 + 1 2/4 with d = 4 it is 9 + 6 = 15;
            // picking mark 15 is correct, 13 is short and 17 is past.
            TempTargetNumber = FristRandom[m_currentTest] + SecondRandom[m_currentTest];//结果本身也是分数，那么可以计算成这种形式，就是目标结果（transform就是除以法）
        }else if (m_LevelTypes[m_currentTest] == 1){
            TempTargetNumber = FristRandom[m_currentTest] - SecondRandom[m_currentTest];//结果本身也是分数，那么可以计算成这种形式，就是目标结果（transform就是除以法）
        }
        // Cross-multiplies by the round denominator and m_CurrentDenominator; with both equal to
        // 4, the exact case is 15 * 4 == 15 * 4.
        if ((m_CurrentNumber * m_DenominatorNumbers[m_currentTest])==(TempTargetNumber*m_CurrentDenominator))
        {
            m_currentTestIsCorrect = true;
            Invoke("InvokeFinish", 0);
        }
        else if ((m_CurrentNumber * m_DenominatorNumbers[m_currentTest]) < (TempTargetNumber * m_CurrentDenominator))
        {
            // Short pick: the code shows divider TempIndex on bar TempNumber at the picked point,
            // so 13 gives bar 3 and divider 1. It then flashes the slots from the pick to the end
            // and sends them to the error spot. Addition takes the bar from m_AllTargetIst, and
            // subtraction takes m_TargetGroup's child at that index.
            m_currentTestIsCorrect = false;
            int TempNumber = m_CurrentNumber / m_DenominatorNumbers[m_currentTest];
            int TempIndex = m_CurrentNumber % m_DenominatorNumbers[m_currentTest];
            if (TempNumber > 0)
            {
                Transform TempBar = m_LevelTypes[m_currentTest] == 0 ? m_AllTargetIst[TempNumber].transform : m_TargetGroup.transform.GetChild(TempNumber);
                TempBar.Find("Side").GetChild(TempIndex).gameObject.SetActive(true);
            }
            // Slots from the pick onward are the excess; in the example, 13 and 14 are the second
            // fraction's two slices.
            for (int i = m_CurrentNumber; i < m_AllTargetUVIst.Count; i++)
            {
                StartCoroutine(ErrorUVFlicker(m_AllTargetUVIst[i].transform.Find("TargetUV").gameObject, 0.25f));
            }
            StartCoroutine(ErrorMoveTargetList(m_AllTargetUVIst, m_ErrorGoalDot, m_CurrentNumber));
        }
        else if ((m_CurrentNumber * m_DenominatorNumbers[m_currentTest]) > (TempTargetNumber * m_CurrentDenominator))
        {
            // Past pick: the indicator dot flashes its Error child, then moves to the error spot
            // above the ground while growing threefold. Its scale tween calls InvokeFinish.
            m_currentTestIsCorrect = false;
            StartCoroutine(ErrorFlicker(m_IndicatorDot.gameObject, 0.25f));
            iTween.MoveTo(m_IndicatorDot, iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y+m_IndicatorDot.transform.Find("Idle").GetComponent<Renderer>().bounds.extents.y * 3, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(m_IndicatorDot, iTween.Hash("scale", new Vector3(3, 3, 3), "time", 1, "delay", 1, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// Stores the slice's _MainColor, waits 0.5 s, then alternates between red and the stored
    /// colour twice, FlickerTime apart.
    /// </summary>
    IEnumerator ErrorUVFlicker(GameObject Obj, float FlickerTime)
    {
        Color32 Tempcolor;
        Tempcolor = (Color32)Obj.gameObject.GetComponent<Renderer>().material.GetColor("_MainColor");
        yield return new WaitForSeconds(0.5f);
        SetColor(Obj, Color.red);
        yield return new WaitForSeconds(FlickerTime);
        SetColor(Obj, Tempcolor);
        yield return new WaitForSeconds(FlickerTime);
        SetColor(Obj, Color.red);
        yield return new WaitForSeconds(FlickerTime);
        SetColor(Obj, Tempcolor);
    }
    /// <summary>
    /// Toggles the Error child on and off twice, FlickerTime apart.
    /// </summary>
    IEnumerator ErrorFlicker(GameObject Obj, float FlickerTime)
    {
        yield return new WaitForSeconds(0);
        Obj.transform.Find("Error").gameObject.SetActive(true);
        yield return new WaitForSeconds(FlickerTime);
        Obj.transform.Find("Error").gameObject.SetActive(false);
        yield return new WaitForSeconds(FlickerTime);
        Obj.transform.Find("Error").gameObject.SetActive(true);
        yield return new WaitForSeconds(FlickerTime);
        Obj.transform.Find("Error").gameObject.SetActive(false);
    }
    /// <summary>
    /// Every result path ends here, and Finish runs half a second later.
    /// </summary>
    void InvokeFinish()
    {
        Invoke("Finish", 0.5f);
    }
    /// <summary>
    /// Shows the player. On success it advances m_currentTest and reports progress, for example 3 /
    /// 7 after the third round. Otherwise it puts the beacon at the error spot and reports failure
    /// without advancing.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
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
    void FailedEffect()
    {
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }
    /// <summary>
    /// Destroying the group parents removes the bars, slots, slices, sign, marks, panel and dot
    /// beneath them. The lists are cleared too, because InitTargetUVpos and the arrangement code
    /// index them from zero and would otherwise mix in destroyed objects.
    /// </summary>
    void ClearALLTarget()
    {
        //把所有对象都删除 
        if (m_TargetGroup!= null) { Destroy(m_TargetGroup); };
        if (m_SelectSmallMarkGroup!= null) { Destroy(m_SelectSmallMarkGroup); };
        if (m_SelectScale!= null) { Destroy(m_SelectScale); };
        if (m_NumberPanel!= null) { Destroy(m_NumberPanel); };
        if (m_NumberAxis!= null) { Destroy(m_NumberAxis); };
        if (m_IndicatorDot!= null) { Destroy(m_IndicatorDot); };
        if (m_NumberGroup != null) { Destroy(m_NumberGroup); };

        //清空引用
        m_SelectSmallMarkIst.Clear();
        m_TargetIst.Clear();
        m_InitTargetNumIst.Clear();
        m_SmallMarkIst.Clear();
        m_BigMarkIst.Clear();
        m_MarkTextIst.Clear();
        m_CurrentTargetSideIst.Clear();
        m_CurrentTargetUVIst.Clear();
        m_SecondTargetIst.Clear();

        m_AllTargetIst.Clear();
        m_SecondTargetUVIst.Clear();
        m_FristTargetUVIst.Clear();
        m_AllTargetUVIst.Clear();
        m_TargetUVPosIst.Clear();
}
/// <summary>
/// Tears down the round, zeroes the per-round state, unlocks input and rebuilds from m_currentTest,
/// which Finish advances only on success. The ground, background and marker holder stay in place.
/// </summary>
protected override void NewTest()
	{
        ClearALLTarget();
        m_CurrentNumber = 0;
        m_CurrentDenominator =0;
        m_MoveIndex = 0;
        m_CurrentUnitLength = 0;
        m_delayTime = 0;
        m_TargetChangeSizeX = 0;
        m_TargetChangeScale = 0;
    m_duringAnimation =false;
    m_IsRefurbish_NumberPanel=false;
    m_IsRefurbish_IndicatorDot=false;
    m_currentTestIsCorrect =false;
    BuildSectionUI();
}
#endregion
}
