/*
 * Builds and runs a Unity number-line exercise in which a mixed number, shown as coloured blocks
 * cut into slices, has to be matched to a mark on a 0-based axis. Start loads the prefabs and
 * fonts, sets up the background and ground, draws seven tests' numbers up front and builds the
 * scene for m_currentTest. Input arrives through MouseActions, which goes to iOSMouseActions on
 * tablets. Confirming a mark runs JudgeIsMove, then MoveTargetList, then AgainMove for each block,
 * then JudgeResult, InvokeFinish and Finish; failures send the blocks or pieces to the error spot.
 * NewTest clears every list and group through ClearALLTarget and resets the selection state before
 * it rebuilds, and m_duringAnimation blocks input while tweens and coroutines are running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs one number-line fraction exercise. A mixed number is built from coloured blocks and the
/// child picks the matching mark on the axis. Every per-test array is indexed by m_currentTest, and
/// NewTest rebuilds the scene for the current index.
/// </summary>
public class ScaleFractionManager : SectionManager
{
    /// <summary>
    /// The last sender that was not the confirm button. Handlers check its parent's name ("Scale"
    /// or "SmallMark") to tell what was touched, and parse its own name as a number.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// Not read by any of the methods in this class.
    /// </summary>
    private int m_maxResult = 10;
    /// <summary>
    /// Number of tests in the section. It sizes every per-test array in InitGameVariables and is
    /// the divisor for the progress value in Finish.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Exclusive upper bound for Random.Range, so denominators are drawn from 2, 3 or 4.
    /// </summary>
    private int m_DenominatorMax = 5;
    /// <summary>
    /// Index of the small mark that was picked, counted in steps of m_CurrentDenominator. With
    /// denominator 3, mark 7 means 7/3, that is 2 1/3.
    /// </summary>
    private int m_CurrentNumber;
    /// <summary>
    /// Denominator the child is working in. In type 0 it is copied from the generated value; in
    /// type 1 it comes from the scale button. NewTest sets it back to 0 until one is chosen.
    /// </summary>
    private int m_CurrentDenominator;
    /// <summary>
    /// Counts the steps of MoveSelectTarget. Steps 1 to 3 each lengthen the marked part of the axis
    /// by one unit, and step 4 ends the sequence.
    /// </summary>
    private int m_MoveIndex;
    /// <summary>
    /// Target value counted in required-denominator units, for example 2 1/3 gives 7. JudgeIsMove
    /// sets it and JudgeResult reads it, so JudgeIsMove must run first.
    /// </summary>
    private int TempTargetNumber;
    /// <summary>
    /// Pool of preview marks for the scale choice. They are created once for each test and only
    /// moved, never destroyed, until ClearALLTarget runs.
    /// </summary>
    private List<GameObject> m_SelectSmallMarkIst = new List<GameObject>();
    /// <summary>
    /// Whole blocks in order, then the fraction block if there is one. The index is both the
    /// block's slot on the axis and the value AgainMove receives.
    /// </summary>
    private List<GameObject> m_TargetIst = new List<GameObject>();
    private List<GameObject> m_InitTargetNumIst = new List<GameObject>();
    /// <summary>
    /// Small marks on the axis. The list index equals the mark's name and its step count, which is
    /// why RefurbishNumPanel can index it with m_CurrentNumber.
    /// </summary>
    private List<GameObject> m_SmallMarkIst = new List<GameObject>();
    private List<GameObject> m_BigMarkIst = new List<GameObject>();
    private List<GameObject> m_MarkTextIst = new List<GameObject>();
    /// <summary>
    /// Edges of the block currently being built. It is cleared for each block, so arranging one
    /// block's edges never moves another's.
    /// </summary>
    private List<GameObject> m_CurrentTargetSideIst = new List<GameObject>();
    private List<GameObject> m_CurrentTargetUVIst = new List<GameObject>();
    /// <summary>
    /// Visible pieces in reading order, whole blocks first and then the fraction block's shown
    /// pieces. Piece k is therefore the k-th step from zero in the required denominator.
    /// </summary>
    private List<GameObject> m_AllTargetUVIst = new List<GameObject>();
    /// <summary>
    /// One list of slot objects per block, indexed like m_TargetIst. InitTargetUVpos adds a list
    /// the first time a block index appears.
    /// </summary>
    private List<List<GameObject>> m_TargetUVPosIst = new List<List<GameObject>>();
    private int m_currentLevel = 0;
    private int m_currentTest = 0;
    /// <summary>
    /// Set to true only by JudgeResult on an exact match. Finish reads it to choose between success
    /// and failure.
    /// </summary>
    private bool m_currentTestIsCorrect = false;
    /// <summary>
    /// Set on every confirm. While it is true, MouseActions and RedoCurrentTest return at once.
    /// MoveSelectTarget clears it when the scale animation ends, and NewTest clears it on rebuild.
    /// </summary>
    private bool m_duringAnimation = false;
    /// <summary>
    /// These two flags make Update move the number panel and the indicator dot to m_CurrentNumber
    /// on every frame. A click or a confirm clears them so both freeze on the chosen mark.
    /// </summary>
    private bool m_IsRefurbish_NumberPanel = false;
    private bool m_IsRefurbish_IndicatorDot = false;
    /// <summary>
    /// False while the child is still choosing a scale, true once small marks exist and a mark can
    /// be picked. Mouse handlers switch on this flag.
    /// </summary>
    private bool m_IsTypeReplace = false;
    private float m_TextInterval = .55f;
    /// <summary>
    /// Big marks per test, labelled 0 to N-1. Type 0 uses 6, an axis from 0 to 5, and type 1 uses
    /// 4, an axis from 0 to 3.
    /// </summary>
    private int[] m_BigMarkNumbers;
    private int[] m_DenominatorNumbers;
    private int[] m_NumeratorNumbers;
    private int[] m_IntegerTextNumbers;
    /// <summary>
    /// Number of edges per block. It is D+1 on the fraction levels and 1 on level 0, where the
    /// blocks are whole.
    /// </summary>
    private int[] m_TargetSideNumbers;
    /// <summary>
    /// Number of small marks on the full axis, (big marks - 1) * D + 1.
    /// </summary>
    private int[] m_SmallMarkNumbers;
    /// <summary>
    /// Per-test layout type. 0 builds small marks straight away; 1 first asks the child to choose a
    /// scale.
    /// </summary>
    private int[] m_LevelTypes;
    private int m_TempDenominatorNumbers;
    private int m_TempIntegerTextNumbers;
    /// <summary>
    /// Width of one small step in world units. Set_SmallMark_Trigger writes it; InitSmallMark reads
    /// it for spacing.
    /// </summary>
    private float m_CurrentUnitLength;
    /// <summary>
    /// World width of one unit on the axis, set by CalculateTargetScale.
    /// </summary>
    private float m_TargetChangeSizeX;
    /// <summary>
    /// Factor that shrinks or stretches a block so that its rim is exactly one unit wide on the
    /// axis.
    /// </summary>
    private float m_TargetChangeScale;
    /// <summary>
    /// Shared by the movement coroutines, which each reset it before they stagger their tweens.
    /// </summary>
    private float m_delayTime = 0;
    /// <summary>
    /// Unscaled rim width and height of a block, read in InitBackGround. Piece widths, edge spacing
    /// and error-spot offsets are all derived from these two values.
    /// </summary>
    private float m_targetBorderX;
    private float m_targetBorderY;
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

    /// <summary>
    /// Position anchors found under FunctionGot. Everything placed on the axis or at the error spot
    /// is measured from them.
    /// </summary>
    private GameObject m_TargetGoalDot;
    private GameObject m_StartGoalDot;
    private GameObject m_NumberPanelGoalDot;
    private GameObject m_ErrorGoalDot;
    private GameObject m_NumberAxisGoalDot;
    private GameObject m_FristTargetGoalDot;
    private GameObject m_FristMoveTargetGoalDot;

    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;

    // Use this for initialization
    private void Start()
    {
        // The order of these calls matters. InitAllfont edits prefabs that LoadAssetBundle has
        // just loaded. InitBackGround creates the ground and reads the rim size, and
        // BuildSectionUI uses both. BuildSectionUI also indexes the per-test arrays that
        // InitGameVariables fills.
        BuildCommonUI();
        m_currentTest = 0;
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    // Update is called once per frame
    private void Update()
    {
        // While a mark is hovered, the panel and dot follow m_CurrentNumber every frame, but only
        // while the section is not blocked.
        if (m_IsRefurbish_NumberPanel && (!p_blocked))
        {
            RefurbishNumPanel(m_CurrentNumber);
        }
        if (m_IsRefurbish_IndicatorDot && (!p_blocked))
        {
            RefurbishIndicatorDot(m_CurrentNumber);
        }
    }
    private void RefurbishNumPanel(int Int)
    {
        // Any value of zero or less falls back to mark 0, so the first small mark must exist.
        if (Int > 0)
        {
            // Only x follows the mark; the panel keeps its own height.
            m_NumberPanel.transform.position = new Vector3(m_SmallMarkIst[Int].transform.position.x, m_NumberPanel.transform.position.y, 0);
            // The text parts are chosen and filled from the same step count that placed the panel.
            NumberPanel(Int);
        }
        else
        {
            m_NumberPanel.transform.position = new Vector3(m_SmallMarkIst[0].transform.position.x, m_NumberPanel.transform.position.y, 0);
            NumberPanel(0);
        }
    }
    /// <summary>
    /// Splits a count of small steps into whole and remainder. For example Int 7 with Denominator 3
    /// shows "2" and 1/3.
    /// </summary>
    private void NumberPanel(int Int)
    {
        // Level type 0 uses the generated denominator. Type 1 uses the one the child chose. Any
        // other type leaves 0.
        int Denominator = 0;
        if (m_LevelTypes[m_currentTest] == 0)
        {
            Denominator = m_DenominatorNumbers[m_currentTest];
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            Denominator = m_CurrentDenominator;
        }
        //显示分数的判定
        if (Int < Denominator && Int != 0)
        {
            m_NumberPanelIntegerText.SetActive(false);
            m_NumberPanelFraction.SetActive(true);
            m_NumberPanelIntegerText.transform.localPosition = new Vector3(0, 0.085f, 0);
            m_NumberPanelFraction.transform.localPosition = new Vector3(0, 0.085f, 0);
        }
        else if (Int % Denominator == 0)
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
            m_NumberPanelFraction.transform.localPosition = new Vector3(0.15f, 0.085f, 0);
        }
        // Texts are written even for hidden parts, so the visible part always matches the current
        // value.
        m_NumberPanelIntegerText.GetComponent<TextMesh>().text = (Int / Denominator).ToString();
        m_NumberPanelDenominatorText.GetComponent<TextMesh>().text = Denominator.ToString();
        m_NumberPanelNumeratorText.GetComponent<TextMesh>().text = (Int % Denominator).ToString();
    }
    /// <summary>
    /// Same fallback to mark 0 as RefurbishNumPanel.
    /// </summary>
    private void RefurbishIndicatorDot(int Int)
    {
        if (Int > 0)
        {
            // Like the panel, the dot keeps its own y and only slides along the axis.
            m_IndicatorDot.transform.position = new Vector3(m_SmallMarkIst[Int].transform.position.x, m_IndicatorDot.transform.position.y, 0);
        }
        else
        {
            m_IndicatorDot.transform.position = new Vector3(m_SmallMarkIst[0].transform.position.x, m_IndicatorDot.transform.position.y, 0);
        }
    }

    //资源加载
    protected override void LoadAssetBundle()
    {
        //各种碰撞预制体
        m_CarveUpTargetPrefab = (GameObject)p_assetBundle.LoadAsset("ScaleFractionManagerCarveUpTarget");
        // Each prefab is loaded by name from p_assetBundle and cast to GameObject, so every one of
        // these names has to exist in the bundle.
        m_InitTargetPrefab = (GameObject)p_assetBundle.LoadAsset("ScaleFractionManagerInitTarget");
        m_GroundPrefab = (GameObject)p_assetBundle.LoadAsset("ScaleFractionManagerGround");
        m_FunctionGotPrefab = (GameObject)p_assetBundle.LoadAsset("ScaleFractionManagerFunctionGot");
        m_SelectScalePrefab = (GameObject)p_assetBundle.LoadAsset("ScaleFractionManagerSelectScale");
        m_TargetPrefab = (GameObject)p_assetBundle.LoadAsset("ScaleFractionManagerTarget");
        m_TargetSidePrefab = (GameObject)p_assetBundle.LoadAsset("ScaleFractionManagerTargetSide");
        m_BigMarkTargetPrefab = (GameObject)p_assetBundle.LoadAsset("ScaleFractionManagerBigMarkTarget");
        m_SmallMarkTargetPrefab = (GameObject)p_assetBundle.LoadAsset("ScaleFractionManagerSmallMarkTarget");
        m_MarkTextPrefab = (GameObject)p_assetBundle.LoadAsset("ScaleFractionManagerMarkText");
        m_NumberAxisPrefab = (GameObject)p_assetBundle.LoadAsset("ScaleFractionManagerNumberAxis");
        m_IndicatorDotPrefab = (GameObject)p_assetBundle.LoadAsset("ScaleFractionManagerIndicatorDot");
        m_NumberPanelPrefab = (GameObject)p_assetBundle.LoadAsset("ScaleFractionManagerNumberPanel");

        // The background prefab is used only as a sprite source by ChangeBackGround; it is never
        // instantiated.
        m_BackGroundPrefab = (GameObject)p_assetBundle.LoadAsset("BG_Farm");
    }
    /// <summary>
    /// Fonts are set on the prefabs, not the instances, so every later Instantiate picks them up.
    /// </summary>
    private void InitAllfont()
    {
        // TextMesh needs both the font and the font's material, or the glyphs render with the
        // wrong texture.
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
    /// 背景图配置
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        // The top bar's upper edge sits at y = 6, and the strip is placed so its top lines up with
        // it.
        float BGBorder = 6; //工具栏高度
        // Needs a scene object named "Background". Only the sprite is copied from the prefab into
        // it.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        // The "Top" strip is optional. Without it, only a log message is written.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            // Sorting order 90 draws the top strip above all gameplay objects, which use 20 or
            // less plus temporary boosts.
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // The y offset is 6 minus half the strip's height, which puts the strip's top edge at
            // 6 in the background's local space.
            m_BackGroundTop.transform.localPosition = new Vector3(0, BGBorder - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    private void InitBackGround()
    {
        // The same height of 6 is mirrored downward for the ground.
        float BGBorder = 6; //工具栏高度
        ChangeBackGround(m_BackGroundPrefab);

        //刻度线
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "GreenGround";
        // The scale is set before the renderer bounds are read, because the bounds depend on it.
        m_Ground.transform.localScale = new Vector3(1f, 1f, 1f);
        // Places the ground so its bottom edge sits at y = -6.
        m_Ground.transform.position = new Vector3(0, -BGBorder + m_Ground.GetComponent<Renderer>().bounds.extents.y, 0);
        //信号
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        // FunctionGot sits at the origin, so the local positions later given to its goal dots are
        // also world positions.
        m_FunctionGot.transform.position = Vector3.zero;

        // Rim size is the unscaled width and height of one whole block. All block and piece
        // spacing is derived from it.
        m_targetBorderX = m_TargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_TargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.y;
    }

    //游戏变量初始化
    protected override void InitGameVariables()
    {
        // The level is read once. All seven tests in this section share its type and number
        // ranges.
        m_currentLevel = GameController.Instance.currentLevel;
        m_LevelTypes = new int[m_maxTest];
        m_BigMarkNumbers = new int[m_maxTest];
        m_DenominatorNumbers = new int[m_maxTest];
        m_NumeratorNumbers = new int[m_maxTest];
        m_TargetSideNumbers = new int[m_maxTest];
        m_SmallMarkNumbers = new int[m_maxTest];
        m_IntegerTextNumbers = new int[m_maxTest];
        bool IsFindDenominator = false;
        bool IsFindIntegerText = false;
        // Tests are drawn independently, apart from the rule that a value must differ from the
        // previous test's.
        for (int i = 0; i < m_maxTest; ++i)
        {
            //题目 类型选择 0 无分数线 1 有分数线
            if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
            {
                m_LevelTypes[i] = 0;
            }
            else if (m_currentLevel == 3 || m_currentLevel == 4)
            {
                // Levels outside 0 to 4 keep the array default of 0 and so are laid out as type 0.
                m_LevelTypes[i] = 1;
            }
            //题目大轴数值 type
            if (m_LevelTypes[i] == 0)
            {
                m_BigMarkNumbers[i] = 6;
            }
            else if (m_LevelTypes[i] == 1)
            {
                m_BigMarkNumbers[i] = 4;
            }
            //题目分母 type
            if (m_currentLevel == 0)
            {
                // Level 0 uses whole numbers only: denominator 1, no numerator, and a single edge
                // per block.
                m_DenominatorNumbers[i] = 1;
                m_NumeratorNumbers[i] = 0;
                m_TargetSideNumbers[i] = 1;
                // One small mark per step plus the closing mark. For example, 6 big marks with
                // denominator 3 give 5*3+1 = 16.
                m_SmallMarkNumbers[i] = (m_BigMarkNumbers[i] - 1) * m_DenominatorNumbers[i] + 1;
                IsFindIntegerText = true;
                while (IsFindIntegerText)
                {
                    // Range(1, 6) gives 1 to 5. Redrawing until the value differs from the
                    // previous question stops two tests in a row having the same answer.
                    m_TempIntegerTextNumbers = Random.Range(1, m_BigMarkNumbers[i]);
                    if (i == 0)
                    {
                        m_IntegerTextNumbers[i] = m_TempIntegerTextNumbers;
                        IsFindIntegerText = false;
                    }
                    else
                    {
                        if (m_TempIntegerTextNumbers != m_IntegerTextNumbers[i - 1])
                        {
                            m_IntegerTextNumbers[i] = m_TempIntegerTextNumbers;
                            IsFindIntegerText = false;
                        }
                    }
                }
            }
            else
            {
                IsFindDenominator = true;
                while (IsFindDenominator)
                {
                    // Also redrawn until it differs from the previous test's denominator. With
                    // three possible values the loop ends quickly.
                    m_TempDenominatorNumbers = Random.Range(2, m_DenominatorMax);
                    if (i == 0)
                    {
                        m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
                        IsFindDenominator = false;
                    }
                    else
                    {
                        if (m_TempDenominatorNumbers != m_DenominatorNumbers[i - 1])
                        {
                            m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
                            IsFindDenominator = false;
                        }
                    }
                }
                // The numerator is 1 to D-1, so the fraction part is always proper and nonzero.
                m_NumeratorNumbers[i] = Random.Range(1, m_DenominatorNumbers[i]);
                // D pieces need D+1 dividing edges, including both ends.
                m_TargetSideNumbers[i] = m_DenominatorNumbers[i] + 1;
                // Same formula as on level 0. For example, type 1 with D 4 gives 3*4+1 = 13 marks.
                m_SmallMarkNumbers[i] = (m_BigMarkNumbers[i] - 1) * m_DenominatorNumbers[i] + 1;
                IsFindIntegerText = true;
                while (IsFindIntegerText)
                {
                    // The upper bound excludes the last unit so the fraction still fits on the
                    // axis. Type 0 gives 1 to 4, and type 1 gives 1 or 2.
                    m_TempIntegerTextNumbers = Random.Range(1, m_BigMarkNumbers[i] - 1);
                    if (i == 0)
                    {
                        m_IntegerTextNumbers[i] = m_TempIntegerTextNumbers;
                        IsFindIntegerText = false;
                    }
                    else
                    {
                        if (m_TempIntegerTextNumbers != m_IntegerTextNumbers[i - 1])
                        {
                            m_IntegerTextNumbers[i] = m_TempIntegerTextNumbers;
                            IsFindIntegerText = false;
                        }
                    }
                }
            }
        }
    }
    //target长度计算
    private void CalculateTargetScale()
    {
        // The axis spans 15 world units from the first big mark to the last. For example, 6 marks
        // give a unit of 3 and 4 marks give a unit of 5.
        m_TargetChangeSizeX = 15f / (m_BigMarkNumbers[m_currentTest] - 1);
        // For example, if the rim were 2 wide and the unit 3, blocks would be scaled by 1.5.
        m_TargetChangeScale = m_TargetChangeSizeX / m_targetBorderX;
    }
    private void InitPritAndAllDot()
    {
        // Must run first, because every goal-dot position below depends on the unit size and the
        // scale.
        CalculateTargetScale();
        // The goal dots are found only for the first test. Later tests reuse the references, but
        // their positions are recomputed because the unit size can change.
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
        // Blocks wait at (-5, -2) before they move. The same point is used for every test.
        m_TargetGoalDot.transform.localPosition = new Vector3(-5, -6 + 4, 0);
        // The axis starts at x -7.5. With a 15-unit span this puts the last big mark at 7.5.
        m_StartGoalDot.transform.localPosition = new Vector3(-7.5f, 0, 0);
        // The panel's centre is half its height above 0.5, so its bottom edge sits 0.5 above the
        // axis.
        m_NumberPanelGoalDot.transform.localPosition = new Vector3(-7.5f, 0.5f + m_NumberPanelPrefab.transform.Find("Panel").GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        // The first block's centre sits half a unit right of the axis start and half a scaled
        // block height above it, so its left edge lands on 0.
        m_FristTargetGoalDot.transform.localPosition = new Vector3(m_StartGoalDot.transform.position.x + m_TargetChangeSizeX/2,
        m_StartGoalDot.transform.position.y + (m_targetBorderY/2) * m_TargetChangeScale, 0);
        // Jump waypoint: 0.5 right of and 0.5 above the final spot, so blocks hop before settling.
        m_FristMoveTargetGoalDot.transform.localPosition = new Vector3(m_StartGoalDot.transform.position.x + m_TargetChangeSizeX/2 + 0.5f,
        0.5f + m_StartGoalDot.transform.position.y + (m_targetBorderY/2) * m_TargetChangeScale, 0);
        // The axis root is placed at the origin, so marks arranged from StartGoalDot land at their
        // world x.
        m_NumberAxisGoalDot.transform.localPosition = Vector3.zero;
        
        // Wrong pieces land on the ground, half a block height above its top.
        m_ErrorGoalDot.transform.localPosition = new Vector3(-2.5f, m_Ground.GetComponent<Renderer>().bounds.max.y + m_targetBorderY/2, 0);
    }
    //游戏关卡UI建立
    protected override void BuildSectionUI()
    {
        // InitPlayer reads the ground bounds. InitPritAndAllDot must come before anything that
        // uses the goal dots or sizes. InitGroup must come before blocks are parented. The number
        // panel is built and then hidden until it is needed.
        InitPlayer();
        InitPritAndAllDot();
        InitGroup();
        InitIntegerTarget();
        InitNumberPanel();
        m_NumberPanel.SetActive(false);
        if (m_LevelTypes[m_currentTest] == 0)
        {
            // Type 0 shows the indicator and builds the small marks at once, so the child can pick
            // a mark right away.
            InitIndicatorDot(true);
            InitNumberAxis(true);
            m_IsTypeReplace = true;
            // In type 0 the chosen denominator is the required one, so JudgeIsMove's first test
            // always passes here.
            m_CurrentDenominator = m_DenominatorNumbers[m_currentTest];
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            // The indicator starts hidden and becomes visible when MoveSelectTarget finishes.
            InitIndicatorDot(false);
            InitNumberAxis(false);
            // In type 1 the axis starts with big marks only. Small marks come from
            // ProduceSmallMark after the child chooses a scale.
            InitSelectScaleTarget();
            m_IsTypeReplace = false;
        }
    }
    //设置玩家状态
    private void InitPlayer()
    {
        // Rotation is frozen so physics cannot tip the player over.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        // The player stays hidden until Finish and is placed standing on the ground.
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        p_player.transform.localScale = new Vector3(.8f, .8f, .8f);
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        // The player is placed at the axis start x, with the bottom of its sprite on the ground's
        // top edge.
        p_player.transform.position = new Vector3(-7.5f, m_Ground.GetComponent<Renderer>().bounds.max.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
    }
    //初始化组
    private void InitGroup()
    {
        // New group roots are made for each test. ClearALLTarget destroys the previous ones
        // together with their children.
        m_TargetGroup = new GameObject("TargetGroup");
        m_TargetGroup.transform.position = Vector3.zero;

        m_SelectSmallMarkGroup = new GameObject("SelectSmallMarkGroup");
        m_SelectSmallMarkGroup.transform.position = Vector3.zero;
    }
    //初始化数轴
    private void InitNumberAxis(bool IsSmallMark)
    {
        m_NumberAxis = Instantiate(m_NumberAxisPrefab);
        m_NumberAxis.name = "NumberAxis";
        // NumberAxisGoalDot is at the origin, so the axis root sits there too.
        m_NumberAxis.transform.position = m_NumberAxisGoalDot.transform.position;
        // The axis prefab must have children named "SmallMark", "BigMark" and "MarkText". The
        // mouse handlers recognise axis marks by the parent name "SmallMark".
        m_SmallMarkGroup = m_NumberAxis.transform.Find("SmallMark").gameObject;
        m_BigMarkGroup = m_NumberAxis.transform.Find("BigMark").gameObject;
        m_MarkTextGroup = m_NumberAxis.transform.Find("MarkText").gameObject;
        // Big marks and their labels share one spacing, one unit, so label i sits under big mark
        // i.
        InitBigMark(m_BigMarkGroup, m_BigMarkNumbers[m_currentTest]);
        InitMarkText(m_MarkTextGroup, m_BigMarkNumbers[m_currentTest]);
        if (IsSmallMark)
        {
            // Small marks are made hoverable here, with colliders sized from the generated
            // denominator.
            InitSmallMark(m_SmallMarkGroup, m_SmallMarkNumbers[m_currentTest], true);
        }
    }
    //初始化target
    private void InitIntegerTarget()
    {
        //带分数target生成
        for (int i = 0; i < m_IntegerTextNumbers[m_currentTest]; i++)
        {
            // Each whole block starts at TargetGoalDot. The group is at the origin, so the local
            // position matches the dot's world position.
            m_Target = Instantiate(m_TargetPrefab);
            m_Target.name = "UnitTarget";
            m_Target.transform.parent = m_TargetGroup.transform;
            m_Target.transform.localPosition = m_TargetGoalDot.transform.position;
            // Whole blocks hide their rim, and their edges are created hidden as well (false
            // below). Only the fraction block shows its outline and divisions.
            m_Target.transform.Find("Rim").gameObject.SetActive(false);
            m_TargetSideGroup = m_Target.transform.Find("Side").gameObject;
            m_InitTargetGroup = m_Target.transform.Find("Target").gameObject;
            // Passes i as the index so each block gets its own slot list in m_TargetUVPosIst. The
            // fraction block uses the next index.
            InitTargetUVpos(m_InitTargetGroup, m_DenominatorNumbers[m_currentTest],i);
            // Pieces get sorting order 10. Set_Start_MoveTarget raises this while a block jumps.
            InitTarget_UV(m_InitTargetGroup, m_TargetUVPosIst[i], m_DenominatorNumbers[m_currentTest], 10);
            InitTargetSide(m_TargetSideGroup, m_TargetSideNumbers[m_currentTest], false);
            m_TargetIst.Add(m_Target);
        }
        //分数部分target生成
        InitFractionTarget();
        // Must follow InitFractionTarget so hidden pieces are already off. The list then holds
        // I*D+N pieces in order, for example 7 for 2 1/3.
        StatisticsTargetUVNum(m_TargetIst);
        // Lays the blocks out in rows of 3, 5 units apart, with each new row 1.5 lower.
        ArrangeTarget(m_TargetIst, 5, -1.5f, ArrangeType.MoreRowFixedNumHorizontal, m_TargetIst.Count, 3);
    }
    private void InitFractionTarget()
    {
        // Level 0 has denominator 1 and so no fraction block.
        if (m_DenominatorNumbers[m_currentTest] > 1)
        {
            m_Target = Instantiate(m_TargetPrefab);
            m_Target.name = "UnitTarget";
            m_Target.transform.parent = m_TargetGroup.transform;
            m_Target.transform.localPosition = m_TargetGoalDot.transform.position;
            // Unlike whole blocks, the fraction block shows its rim and its edges, so the child
            // can see how many parts make one unit.
            m_Target.transform.Find("Rim").gameObject.SetActive(true);
            m_TargetSideGroup = m_Target.transform.Find("Side").gameObject;
            m_InitTargetGroup = m_Target.transform.Find("Target").gameObject;
            // The slot list index equals the number of whole blocks. For 2 1/3, blocks 0 and 1 are
            // whole and block 2 is the fraction.
            InitTargetUVpos(m_InitTargetGroup, m_DenominatorNumbers[m_currentTest], m_IntegerTextNumbers[m_currentTest]);
            InitTarget_UV(m_InitTargetGroup, m_TargetUVPosIst[m_IntegerTextNumbers[m_currentTest]], m_DenominatorNumbers[m_currentTest], 10);
            InitTargetSide(m_TargetSideGroup, m_TargetSideNumbers[m_currentTest], true);
            // Keeps the first N pieces and hides the rest. For example, D 4 with N 3 hides only
            // the fourth piece.
            for (int i = 0; i < m_DenominatorNumbers[m_currentTest]; i++)
            {
                if (i > m_NumeratorNumbers[m_currentTest] - 1)
                {
                    m_TargetUVPosIst[m_IntegerTextNumbers[m_currentTest]][i].SetActive(false);
                }
            }        
            m_TargetIst.Add(m_Target);
        }
    }
    //初始化指示线
    private void InitIndicatorDot(bool IsShow)
    {
        // The dot starts at the axis start and is moved along the axis only through
        // RefurbishIndicatorDot.
        m_IndicatorDot = Instantiate(m_IndicatorDotPrefab);
        m_IndicatorDot.name = "IndicatorDot";
        m_IndicatorDot.transform.position = m_StartGoalDot.transform.position;
        // Type 0 shows it at once. Type 1 keeps it hidden until the scale has been chosen.
        m_IndicatorDot.SetActive(IsShow);
    }
    //初始化文本面板
    private void InitNumberPanel()
    {
        m_NumberPanel = Instantiate(m_NumberPanelPrefab);
        m_NumberPanel.name = "NumberPanel";
        m_NumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
        m_NumberPanelFraction = m_NumberPanel.transform.Find("Fraction").gameObject;
        m_NumberPanelIntegerText = m_NumberPanel.transform.Find("IntegerText").gameObject;
        m_NumberPanelDenominatorText = m_NumberPanelFraction.transform.Find("DenominatorText").gameObject;
        m_NumberPanelNumeratorText = m_NumberPanelFraction.transform.Find("NumeratorText").gameObject;
        // Placeholder text until NumberPanel writes real values.
        m_NumberPanelIntegerText.GetComponent<TextMesh>().text = "0";
        m_NumberPanelDenominatorText.GetComponent<TextMesh>().text = "0";
        m_NumberPanelNumeratorText.GetComponent<TextMesh>().text = "0";
    }
    //初始化选刻度
    private void InitSelectScaleTarget()
    {
        m_SelectScale = Instantiate(m_SelectScalePrefab);
        m_SelectScale.name = "SelectScale";
        // x is half a unit right of the axis start and y is the axis height, so the scale stands
        // over the first unit.
        m_SelectScale.transform.position = new Vector3(m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y - ((m_targetBorderY / 2) * m_TargetChangeScale), m_FristTargetGoalDot.transform.position.z);
        m_SelectScalePanel = m_SelectScale.transform.Find("Panel").gameObject;
        m_SelectScalePanel.SetActive(false);
        // Each child of "Scale" is a denominator button. Its name is parsed as the denominator on
        // hover and click.
        foreach (Transform child in m_SelectScale.transform.Find("Scale"))
        {
            child.gameObject.AddComponent<OnMouseAction>();
        }
        // The preview marks are pooled here because only type 1 uses them.
        InitSelectSmallMark();
    }
    private void InitSelectSmallMark()
    {
        // Ten preview marks are pooled once and repositioned on each hover instead of being
        // created again.
        for (int i = 0; i < 10; i++)
        {
            m_SmallMarkTarget = Instantiate(m_SmallMarkTargetPrefab);
            m_SmallMarkTarget.name = "SmallMark";
            m_SmallMarkTarget.transform.parent = m_SelectSmallMarkGroup.transform;
            m_SmallMarkTarget.transform.localPosition = m_StartGoalDot.transform.position;
            // Colliders are disabled so the preview marks cannot produce hover events of their
            // own.
            m_SmallMarkTarget.GetComponent<BoxCollider2D>().enabled = false;
            m_SelectSmallMarkIst.Add(m_SmallMarkTarget);
        }
    }
    /// <summary>
    /// Spreads the first CurrentNum preview marks across one unit, for example 3 gives steps of a
    /// third. Zero or less stacks every mark at the start.
    /// </summary>
    private void ArrangeSelectSmallMark(List<GameObject> Ist, int CurrentNum)
    {
        if (CurrentNum > 0)
        {
            // One unit split into CurrentNum steps. For example, with a unit of 5 and a count of 4
            // the step is 1.25.
            float ObjDistance = m_TargetChangeSizeX / CurrentNum;
            // Only the first CurrentNum marks are chained, from mark 0, so they cover 0 up to
            // (n-1)/n of the unit. The rest stay at the start.
            ArrangeFixedNumberTarget(Ist, ObjDistance, 0, ArrangeType.OneRowRandomNumHorizontal, CurrentNum);
        }
        else
        {
            // A spacing of 0 chains every mark onto mark 0's position.
            ArrangeFixedNumberTarget(Ist, 0, 0, ArrangeType.OneRowRandomNumHorizontal, Ist.Count);
        }
    }
    //初始化大轴及标签
    private void InitBigMark(GameObject Parent, int Num)
    {
        for (int i = 0; i < Num; i++)
        {
            m_BigMarkTarget = Instantiate(m_BigMarkTargetPrefab);
            m_BigMarkTarget.name = "BigMark";
            m_BigMarkTarget.transform.parent = Parent.transform;
            // Every mark starts at the axis start and ArrangeTarget then chains them one unit
            // apart. For example, 6 marks with a unit of 3 land at -7.5, -4.5 and so on up to 7.5.
            m_BigMarkTarget.transform.localPosition = m_StartGoalDot.transform.position;
            m_BigMarkIst.Add(m_BigMarkTarget);
        }
        ArrangeTarget(m_BigMarkIst, m_TargetChangeSizeX, 0, ArrangeType.OneRowRandomNumHorizontal);
    }
    private void InitMarkText(GameObject Parent, int Num)
    {
        for (int i = 0; i < Num; i++)
        {
            m_MarkText = Instantiate(m_MarkTextPrefab);
            m_MarkText.name = "MarkText";
            // Label i reads i, the whole number at big mark i.
            m_MarkText.GetComponent<TextMesh>().text = i.ToString();
            m_MarkText.transform.parent = Parent.transform;
            // Labels sit 0.6 below the axis line.
            m_MarkText.transform.localPosition = new Vector3(m_StartGoalDot.transform.position.x, m_StartGoalDot.transform.position.y - 0.6f, 0);
            m_MarkTextIst.Add(m_MarkText);
        }
        ArrangeTarget(m_MarkTextIst, m_TargetChangeSizeX, 0, ArrangeType.OneRowRandomNumHorizontal);
    }
    //初始化小刻度
    private void InitSmallMark(GameObject Parent, int Num, bool IsOnMouse)
    {
        for (int i = 0; i < Num; i++)
        {
            m_SmallMarkTarget = Instantiate(m_SmallMarkTargetPrefab);
            // The mark's name is its step index, which mouse handlers parse back into
            // m_CurrentNumber.
            m_SmallMarkTarget.name = i.ToString();
            m_SmallMarkTarget.transform.parent = Parent.transform;
            m_SmallMarkTarget.transform.localPosition = m_StartGoalDot.transform.position;
            if (IsOnMouse)
            {
                // Hover colliders use the generated denominator, which in type 0 is also the
                // child's denominator.
                Set_SmallMark_Trigger(m_SmallMarkTarget, m_DenominatorNumbers[m_currentTest]);
                m_SmallMarkTarget.AddComponent<OnMouseAction>();
            }
            m_SmallMarkIst.Add(m_SmallMarkTarget);
        }
        // Spacing comes from m_CurrentUnitLength, which Set_SmallMark_Trigger sets in the loop, so
        // it is only current when IsOnMouse is true.
        ArrangeTarget(m_SmallMarkIst, m_CurrentUnitLength, 0, ArrangeType.OneRowRandomNumHorizontal);
    }
    private void Set_SmallMark_Trigger(GameObject SmallMarkTarget, int Denominator)
    {
        // The collider is one step wide and shifted right of the mark, so hovering the gap after a
        // mark selects that mark.
        m_CurrentUnitLength = m_TargetChangeSizeX / Denominator;
        // Works whether or not the prefab already has a BoxCollider2D, so every mark ends up with
        // a collider of the same size.
        if (SmallMarkTarget.GetComponent<BoxCollider2D>() != null)
        {
            SmallMarkTarget.GetComponent<BoxCollider2D>().size = new Vector2(m_CurrentUnitLength, 2);
            // The collider is one step wide and 2 high, shifted down 0.5. Its x offset is half a
            // step minus half the sprite width minus 0.2. For example, with a step of 1 and a
            // half-width of 0.05 the offset is 0.25.
            SmallMarkTarget.GetComponent<BoxCollider2D>().offset = new Vector2(((m_CurrentUnitLength) / 2) - SmallMarkTarget.GetComponent<SpriteRenderer>().bounds.extents.x - .2f, -.5f);
        }
        else
        {
            SmallMarkTarget.AddComponent<BoxCollider2D>();
            SmallMarkTarget.GetComponent<BoxCollider2D>().size = new Vector2(m_CurrentUnitLength, 2);
            SmallMarkTarget.GetComponent<BoxCollider2D>().offset = new Vector2(((m_CurrentUnitLength) / 2) - SmallMarkTarget.GetComponent<SpriteRenderer>().bounds.extents.x - .2f, -.5f);
        }
    }
    //初始化五彩方块，方块三个父
    private void InitTargetUVpos(GameObject Parent, int Num, int Index)
    {
        // Width of one piece in unscaled block units. For example, a rim of 2 with D 4 gives 0.5.
        float TempLengthX = m_targetBorderX / m_DenominatorNumbers[m_currentTest];
        // Adds the list for this block only if it is missing. Index must therefore grow by one
        // from 0 each test.
        if (m_TargetUVPosIst.Count < (Index + 1))
        {
            m_TargetUVPosIst.Add(new List<GameObject>());
        }
        for (int i = 0; i < Num; i++)
        {
            m_targetUVPos = new GameObject("TargetUVPos");
            m_targetUVPos.transform.parent = Parent.transform;
            // Every slot starts at the centre of the first piece, half a piece in from the left
            // edge of the block.
            m_targetUVPos.transform.localPosition = new Vector3(-m_targetBorderX / 2 + TempLengthX / 2, 0, 0);
            m_TargetUVPosIst[Index].Add(m_targetUVPos);
        }
        // Slots are chained one piece apart from left to right, so slot i is the centre of piece
        // i.
        ArrangeTarget(m_TargetUVPosIst[Index], TempLengthX, 0, ArrangeType.OneRowRandomNumHorizontal);
    }
    /// <summary>
    /// Each piece is a mesh slice of the same texture. Slice i+1 of Num covers that share of the
    /// block. Pieces are built under StartParent and then moved to their slot.
    /// </summary>
    private void InitTarget_UV(GameObject StartParent, List<GameObject> Parent, int Num, int Hierarchy)
    {
        for (int i = 0; i < Num; ++i)
        {
            // Each piece is created at the block's origin. Its mesh, not its transform, puts the
            // slice in the right place inside the block.
            m_InitTarget = Instantiate(m_InitTargetPrefab);
            m_InitTarget.name = "TargetUV";
            m_InitTarget.transform.parent = StartParent.transform;
            m_InitTarget.transform.localPosition = Vector3.zero;
            // Slice i+1 of Num is cut horizontally along x, so the pieces line up from left to
            // right.
            SetTexture_UV(m_CarveUpTargetPrefab, m_InitTarget, Num, i + 1, Set_UV_TextureType.Horizontal);
            m_InitTarget.GetComponent<Renderer>().sortingOrder = Hierarchy;
            // Setting transform.parent keeps the world position, so the slice stays where its mesh
            // draws it and from then on moves with its slot.
            m_InitTarget.transform.parent = Parent[i].transform;
        }
    }
    private void InitTargetSide(GameObject Parent, int Num, bool IsShow)
    {
        // Cleared for each block. The edge objects stay under their block; only this working list
        // is reset.
        m_CurrentTargetSideIst.Clear();
        for (int i = 0; i < Num; i++)
        {
            m_TargetSide = Instantiate(m_TargetSidePrefab);
            m_TargetSide.name = "TargetSide";
            m_TargetSide.transform.parent = Parent.transform;
            // Every edge starts at the block's left edge before it is arranged.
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
        // One edge gets the full width as its spacing, so it stays alone at the left end. N edges
        // span the width in N-1 gaps.
        if (Num == 1)
        {
            ArrangeTarget(m_CurrentTargetSideIst, m_targetBorderX / Num, 0, ArrangeType.OneRowRandomNumHorizontal);
        }
        else
        {
            // For example, D 3 gives 4 edges. With a rim of 2 they are 2/3 apart and cover the
            // whole width.
            ArrangeTarget(m_CurrentTargetSideIst, m_targetBorderX / (Num - 1), 0, ArrangeType.OneRowRandomNumHorizontal);
        }
        // The first and last edges are pulled inward by half their width so they sit inside the
        // block outline.
        m_CurrentTargetSideIst[0].transform.localPosition = new Vector3(m_CurrentTargetSideIst[0].transform.localPosition.x + m_TargetSide.GetComponent<SpriteRenderer>().bounds.extents.x, m_CurrentTargetSideIst[0].transform.localPosition.y, m_CurrentTargetSideIst[0].transform.localPosition.z);
        m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition = new Vector3(m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition.x - m_TargetSide.GetComponent<SpriteRenderer>().bounds.extents.x, m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition.y, m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition.z);
    }
    //清点存在UV个Target
    private void StatisticsTargetUVNum(List<GameObject> Ist)
    {
        // Slots are the children of "Target". Inactive slots, such as the fraction block's hidden
        // pieces, are skipped.
        for (int i = 0; i < Ist.Count; i++)
        {
            for (int j = 0; j < Ist[i].transform.Find("Target").childCount; ++j)
            {
                if (Ist[i].transform.Find("Target").GetChild(j).gameObject.activeSelf)
                {
                    // Blocks are visited in list order and slots from left to right, which gives
                    // the reading order that JudgeResult and ErrorMoveTargetList index into.
                    m_AllTargetUVIst.Add(Ist[i].transform.Find("Target").GetChild(j).gameObject);
                }
            }
        }
    }
    //排序target
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // The first item is the anchor and every other item is placed relative to an earlier one.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    // Row count is the ceiling of Count / Num. Columns advance along x and the
                    // items in each column step along y.
                    for (int i = 0; i < ((Ist.Count % Num == 0) ? (Ist.Count / Num) : (Ist.Count / Num + 1)); i++)
                    {
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[(i - 1) * Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        for (int j = (1 + i * Num); j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    // The first pass chains every item along x, and later passes move each row
                    // start down and re-chain from it. For example, 5 items, 3 per row, x 5, y
                    // -1.5: items 0 to 2 end at 0, 5 and 10; items 3 and 4 end at 0 and 5, 1.5
                    // lower.
                    for (int i = 0; i < ((Ist.Count % Num == 0) ? (Ist.Count / Num) : (Ist.Count / Num + 1)); i++)
                    {
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[(i - 1) * Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        for (int j = (1 + i * Num); j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                    }
                    break;
            }
        }
        else
        {
            // An empty list is only logged, and nothing moves.
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
            return;
        }
    }
    ///排序并填入
    private void ArrangeFixedNumberTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int FixedNum)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    // Only the first FixedNum items are chained from item 0. Items after them keep
                    // their positions, and an empty list does nothing at all.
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
    /// Adds an extra gap before every SeveralGroup-th item after the first group.
    /// </summary>
    private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Uses the same chaining from item 0. For example, with 7 items in groups of 3, items 3
        // and 6 get the extra gap.
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                if (i == ((i / SeveralGroup) * SeveralGroup) && i > 1)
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
            return;
        }
    }
    ///排系好相对距离然后以中心定位
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Item 0 stays where it is, and each later item is placed one step after the previous one.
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
            return;
        }
    }

    /// <summary>
    /// Spreads items symmetrically around their current positions. Even counts offset the two
    /// middle items by half a step, and odd counts keep the middle item fixed.
    /// </summary>
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        // Each item moves from its own current position, so the items need to start stacked on one
        // point to end up evenly spread.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    // Even case: for example, 4 items with a spacing of 2 move -1 and -3 to the
                    // left and +1 and +3 to the right.
                    if (Ist.Count % 2 == 0)
                    {
                        float ObjLength = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - ObjLength, "time", 1, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - ObjLength, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                ObjLength += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - ObjLength, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - ObjLength, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                ObjLength += Objdistance;
                            }
                        }

                        float ObjLength2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + ObjLength2, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + ObjLength2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                ObjLength2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + ObjLength2, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + ObjLength2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                ObjLength2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        // Odd case: for example, 3 items with a spacing of 2 put item 0 at -2 and
                        // item 2 at +2, and item 1 stays where it is. With tweening, the target x
                        // is measured from this manager's own x, not from the item's.
                        float ObjLength = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x - ObjLength, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - ObjLength, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            ObjLength += Objdistance;
                        }
                        float ObjLength2 = Objdistance;
                        for (int i = (Ist.Count / 2 + 1); i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x + ObjLength2, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + ObjLength2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            ObjLength2 += Objdistance;
                        }
                    }
                    break;
                // Same scheme as the horizontal case, applied along y.
                case ArrangeType.CentreArrangeVertical:

                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    if (Ist.Count % 2 == 0)
                    {
                        float ObjLength = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - ObjLength, "time", 1, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - ObjLength, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                ObjLength += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - ObjLength, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - ObjLength, Ist[i].transform.position.z);
                                }
                                ObjLength += Objdistance;
                            }
                        }
                        float ObjLength2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + ObjLength2, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + ObjLength2, Ist[Ist.Count / 2].transform.position.z);
                                }
                                ObjLength2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + ObjLength2, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + ObjLength2, Ist[i].transform.position.z);
                                }
                                ObjLength2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float ObjLength = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y - ObjLength, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - ObjLength, Ist[i].transform.position.z);
                            }
                            ObjLength += Objdistance;
                        }
                        float ObjLength2 = Objdistance;
                        for (int i = (Ist.Count / 2 + 1); i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y + ObjLength2, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + ObjLength2, Ist[i].transform.position.z);
                            }
                            ObjLength2 += Objdistance;
                        }
                    }
                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
            return;
        }
    }
    //设置3dUI贴图
    private void SetTexture_UV(GameObject texture, GameObject CurrentTarget, float Several, int Index, Set_UV_TextureType Uv_Type)
    {
        //设置target_uv的贴图并封装mesh
        CurrentTarget.gameObject.GetComponent<Renderer>().material.mainTexture = texture.GetComponent<SpriteRenderer>().sprite.texture;
        // A new four-vertex quad is built for each piece, so each piece can show a different slice
        // of the same texture.
        Mesh mesh_UV = new Mesh();
        Vector3[] vertices = new Vector3[4];
        Vector2[] uv = new Vector2[4];
        int[] triangles = new int[6];

        // Size of the source sprite in world units. The block is cut into slices of this size.
        float xLength = texture.GetComponent<SpriteRenderer>().bounds.size.x;
        float yLength = texture.GetComponent<SpriteRenderer>().bounds.size.y;
        switch (Uv_Type)
        {
            case Set_UV_TextureType.Vertical:
                float yPosMin = -yLength / 2 + (Index - 1) * (yLength / Several);
                float yPosMax = -yLength / 2 + Index * (yLength / Several);
                vertices[0] = new Vector3(xLength / 2, yPosMin, 0);
                vertices[1] = new Vector3(-xLength / 2, yPosMin, 0);
                vertices[2] = new Vector3(-xLength / 2, yPosMax, 0);
                vertices[3] = new Vector3(xLength / 2, yPosMax, 0);
                float UVyMax = Index * (1 / Several);
                float UVyMin = (Index - 1) * (1 / Several);
                uv[0] = new Vector2(1, UVyMin);
                uv[1] = new Vector2(0, UVyMin);
                uv[2] = new Vector2(0, UVyMax);
                uv[3] = new Vector2(1, UVyMax);
                break;
            case Set_UV_TextureType.Horizontal:
                // For example, Several 4, Index 2 and a width of 2 give x from -0.5 to 0 and u
                // from 0.25 to 0.5.
                float xPosMin = -xLength / 2 + (Index - 1) * (xLength / Several);
                float xPosMax = -xLength / 2 + Index * (xLength / Several);
                vertices[0] = new Vector3(xPosMax, -yLength / 2, 0);
                vertices[1] = new Vector3(xPosMin, -yLength / 2, 0);
                vertices[2] = new Vector3(xPosMin, yLength / 2, 0);
                vertices[3] = new Vector3(xPosMax, yLength / 2, 0);
                // Several is a float, so 1 / Several is a real division even when an int count is
                // passed in.
                float UVxMax = Index * (1 / Several);
                float UVxMin = (Index - 1) * (1 / Several);
                // UV corners follow the vertex order: 0 bottom-right, 1 bottom-left, 2 top-left, 3
                // top-right.
                uv[0] = new Vector2(UVxMax, 0);
                uv[1] = new Vector2(UVxMin, 0);
                uv[2] = new Vector2(UVxMin, 1);
                uv[3] = new Vector2(UVxMax, 1);
                break;
        }
        // Two triangles share the diagonal from vertex 0 to vertex 2 to cover the quad.
        triangles[0] = 0;
        triangles[1] = 1;
        triangles[2] = 2;
        triangles[3] = 2;
        triangles[4] = 3;
        triangles[5] = 0;
        mesh_UV.vertices = vertices;
        mesh_UV.triangles = triangles;
        mesh_UV.uv = uv;
        CurrentTarget.gameObject.GetComponent<MeshFilter>().mesh = mesh_UV;
        // The shader is looked up by name at run time and replaces the material's shader.
        CurrentTarget.gameObject.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
        // A very high render queue draws the pieces after regular geometry.
        CurrentTarget.gameObject.GetComponent<Renderer>().material.renderQueue = 1000001;
    }
    //直接设置UV颜色
    private void SetColor(GameObject Obj, Color color)
    {
        // Renderer.material gives each renderer its own material copy, so tinting "_MainColor"
        // changes only this one piece.
        Obj.gameObject.GetComponent<Renderer>().material.SetColor("_MainColor", color);
    }
    //按钮回退事件
    private void RedoCurrentTest()
    {
        // Redo is ignored while a move or judgement animation runs, because those callbacks would
        // act on the rebuilt scene.
        if (m_duringAnimation)
        {
            return;
        }
        // The confirm button is hidden before the rebuild, so no confirm is left over from the old
        // scene.
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }
    //iOS鼠标事件
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            // On tablets, hovering stands for selecting, and the confirm button commits the
            // choice.
            case "enter":
                // The confirm button is never stored in m_buttonName, so the last previewed scale
                // or mark stays selected when confirming.
                if (sender != p_iOSConfirmButton)
                {
                    // Requires m_buttonName, which MouseActions sets before it calls this method.
                    if (m_buttonName.transform.parent.name == "Scale" && !m_IsTypeReplace)
                    {
                        for (int i = 0; i < m_SelectSmallMarkIst.Count; i++)
                        {
                            // Resets all preview marks first so a smaller choice does not leave
                            // marks from a larger one visible.
                            m_SelectSmallMarkIst[i].transform.position = m_StartGoalDot.transform.position;
                        }
                        m_SelectScalePanel.SetActive(false);
                        // On tablets the denominator is stored as soon as the choice is made. On
                        // desktop, hovering only previews it.
                        m_CurrentDenominator = int.Parse(m_buttonName.name);
                        m_SelectScalePanel.SetActive(true);
                        m_SelectScalePanel.transform.Find("DenominatorText").GetComponent<TextMesh>().text = m_CurrentDenominator.ToString();
                        ArrangeSelectSmallMark(m_SelectSmallMarkIst, m_CurrentDenominator);

                        // The confirm button appears only after something valid has been chosen.
                        ChangeiOSConfirmButton(true);
                    }
                    if (m_buttonName.transform.parent.name == "SmallMark" && m_IsTypeReplace)
                    {
                        // The mark's name is its step index, and it becomes the pick at once.
                        m_CurrentNumber = int.Parse(m_buttonName.name);
                        m_IndicatorDot.SetActive(true);
                        m_IsRefurbish_NumberPanel = true;
                        m_IsRefurbish_IndicatorDot = true;

                        ChangeiOSConfirmButton(true);
                    }
                }
                break;
            case "down":
                // All commits happen through the confirm button; other senders only choose.
                if (sender == p_iOSConfirmButton)
                {
                    if (!m_IsTypeReplace)
                    {
                        m_SelectScalePanel.SetActive(true);
                        // The panel fades after half a second. Hide then deactivates it and
                        // restores its alpha.
                        iTween.ColorTo(m_SelectScalePanel, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_SelectScalePanel, "omcompletetarget", this.gameObject));
                        // The axis marks are created stacked at the start. MoveSelectTarget
                        // spreads them out.
                        ProduceSmallMark();
                        // Delay leaves the 0.5 s fade delay plus 1 s fade to finish before the
                        // scale starts sliding.
                        Invoke("MoveSelectTarget", 1.5f);
                        m_duringAnimation = true;
                    }
                    else
                    {
                        // Stops the per-frame follow so the panel and dot stay on the confirmed
                        // mark.
                        m_IsRefurbish_NumberPanel = false;
                        m_IsRefurbish_IndicatorDot = false;
                        m_NumberPanel.SetActive(true);
                        RefurbishNumPanel(m_CurrentNumber);
                        RefurbishIndicatorDot(m_CurrentNumber);
                        iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", this.gameObject));
                        // On a match the blocks hop onto the axis. Otherwise all pieces flash,
                        // every edge is shown, and the blocks fall to the error spot.
                        if (JudgeIsMove())
                        {
                            //实现跳动
                            StartCoroutine(MoveTargetList(m_TargetIst, m_FristMoveTargetGoalDot));
                        }
                        else
                        {
                            //先闪烁，后显示贴图
                            for (int i = 0; i < m_AllTargetUVIst.Count; i++)
                            {
                                // Every visible piece flashes red twice.
                                StartCoroutine(ErrorUVFlicker(m_AllTargetUVIst[i].transform.Find("TargetUV").gameObject, 0.25f));
                            }
                            //实体贴图式子部分开启
                            for (int i = 0; i < m_TargetIst.Count; i++)
                            {
                                for (int j = 0; j < m_TargetIst[i].transform.Find("Side").childCount; j++)
                                {
                                    // All edges are switched on so the piece divisions show as the
                                    // blocks fall.
                                    m_TargetIst[i].transform.Find("Side").GetChild(j).gameObject.SetActive(true);
                                }

                            }
                            // Offset 0 sends every block to the error spot.
                            StartCoroutine(SelectScaleErrorMoveTargetList(m_TargetIst, m_ErrorGoalDot, 0));
                        }
                        m_duringAnimation = true;
                    }
                    ChangeiOSConfirmButton(false);
                }
                break;
            default:
                break;
        }
    }
    //鼠标事件处理
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is ignored during animations, before the base class sees it.
        if (m_duringAnimation)
        {
            return;
        }
        // The base class runs first and may set p_blocked, which is checked right after.
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        // Redo is handled here, after the blocked check, and only on press.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status-bar buttons are handled by the base class only.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // Keeps the last chosen scale or mark while the confirm button is being pressed.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        // Tablets use the two-step choose-and-confirm flow; desktop uses hover to preview and a
        // click to commit.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    // On desktop, hovering only previews; m_CurrentDenominator is not set until
                    // the click.
                    if (m_buttonName.transform.parent.name == "Scale" && !m_IsTypeReplace)
                    {
                        m_SelectScalePanel.SetActive(true);
                        m_SelectScalePanel.transform.Find("DenominatorText").GetComponent<TextMesh>().text = int.Parse(m_buttonName.name).ToString();
                        ArrangeSelectSmallMark(m_SelectSmallMarkIst, int.Parse(m_buttonName.name));
                    }
                    if (m_buttonName.transform.parent.name == "SmallMark" && m_IsTypeReplace)
                    {
                        m_CurrentNumber = int.Parse(m_buttonName.name);
                        // On level 0 the panel is kept visible while a mark is hovered. On other
                        // levels it appears only on click.
                        if (m_currentLevel == 0)
                        {
                            m_NumberPanel.SetActive(true);
                        }
                        m_IndicatorDot.SetActive(true);
                        m_IsRefurbish_NumberPanel = true;
                        m_IsRefurbish_IndicatorDot = true;
                    }
                    break;
                case "exit":
                    // Leaving a scale button stacks the preview marks again and hides the panel.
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
                        // Level 0 keeps the panel showing after the pointer leaves. The follow
                        // flags are cleared, so it stays on the last hovered mark.
                        if (m_currentLevel == 0)
                        {
                            m_NumberPanel.SetActive(true);
                        }
                        m_IsRefurbish_NumberPanel = false;
                        m_IsRefurbish_IndicatorDot = false;
                    }
                    break;
                case "down":
                    // Desktop commits the scale directly on click. The hover preview has already
                    // placed the preview marks.
                    if (m_buttonName.transform.parent.name == "Scale" && !m_IsTypeReplace)
                    {
                        // The denominator is stored on click. The click then runs the same fade,
                        // mark creation and slide as the tablet confirm.
                        m_CurrentDenominator = int.Parse(m_buttonName.name);
                        m_SelectScalePanel.SetActive(true);
                        iTween.ColorTo(m_SelectScalePanel, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_SelectScalePanel, "omcompletetarget", this.gameObject));
                        ProduceSmallMark();
                        Invoke("MoveSelectTarget", 1.5f);
                        m_duringAnimation = true;
                    }
                    if (m_buttonName.transform.parent.name == "SmallMark" && m_IsTypeReplace)
                    {
                        // The pick is read again from the clicked mark rather than from the last
                        // hover.
                        m_CurrentNumber = int.Parse(m_buttonName.name);
                        m_IsRefurbish_NumberPanel = false;
                        m_IsRefurbish_IndicatorDot = false;
                        m_NumberPanel.SetActive(true);
                        RefurbishNumPanel(m_CurrentNumber);
                        RefurbishIndicatorDot(m_CurrentNumber);
                        iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", this.gameObject));
                        if (JudgeIsMove())
                        {
                            //实现跳动
                            StartCoroutine(MoveTargetList(m_TargetIst, m_FristMoveTargetGoalDot));
                        }
                        else
                        {
                            //先闪烁，后显示贴图
                            for (int i = 0; i < m_AllTargetUVIst.Count; i++)
                            {
                                // Same wrong-scale handling as the tablet path: every piece
                                // flashes.
                                StartCoroutine(ErrorUVFlicker(m_AllTargetUVIst[i].transform.Find("TargetUV").gameObject, 0.25f));
                            }
                            //实体贴图式子部分开启
                            for (int i = 0; i < m_TargetIst.Count; i++)
                            {
                                for (int j = 0; j < m_TargetIst[i].transform.Find("Side").childCount; j++)
                                {
                                    // The edges are shown before the blocks fall.
                                    m_TargetIst[i].transform.Find("Side").GetChild(j).gameObject.SetActive(true);
                                }

                            }
                            // All blocks fall to the error spot.
                            StartCoroutine(SelectScaleErrorMoveTargetList(m_TargetIst, m_ErrorGoalDot, 0));
                        }
                        m_duringAnimation = true;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    //判断target是否是应该跳动-有效时候调用
    private bool JudgeIsMove()
    {
        bool IsMove = false;
        // Target counted in required-denominator steps, whole part times D plus numerator. For
        // example, 2 1/3 gives 7.
        TempTargetNumber = m_IntegerTextNumbers[m_currentTest] * m_DenominatorNumbers[m_currentTest] + m_NumeratorNumbers[m_currentTest];
        // A matching denominator lets the blocks move even when the picked mark is wrong.
        // JudgeResult decides the outcome later.
        if (m_CurrentDenominator == m_DenominatorNumbers[m_currentTest])
        {
            //选中分母和需要分母相等时
            IsMove = true;
        }
        else if (m_CurrentNumber * m_DenominatorNumbers[m_currentTest] == TempTargetNumber * m_CurrentDenominator)
        {
            //相对值相等时
            IsMove = true;
        }
        else
        {
            IsMove = false;
        }
        return IsMove;
    }
    //产生小刻度尺
    private void ProduceSmallMark()
    {
        // Three units of marks plus the closing one, for example 3*3+1 = 10. Three units matches
        // the 0 to 3 axis used in type 1.
        for (int j = 0; j < m_CurrentDenominator * 3 + 1; j++)
        {
            // Each mark is named by its step index so the hover handlers can parse the step.
            m_SmallMarkTarget = Instantiate(m_SmallMarkTargetPrefab);
            m_SmallMarkTarget.name = j.ToString();
            // Parented under the axis "SmallMark" group, so the parent-name checks in the mouse
            // handlers recognise it.
            m_SmallMarkTarget.transform.parent = m_SmallMarkGroup.transform;
            m_SmallMarkTarget.transform.localPosition = m_StartGoalDot.transform.position;
            // The colliders are sized for the chosen denominator, not the generated one.
            Set_SmallMark_Trigger(m_SmallMarkTarget, m_CurrentDenominator);
            m_SmallMarkTarget.AddComponent<OnMouseAction>();
            m_SmallMarkIst.Add(m_SmallMarkTarget);
        }
    }
    /// <summary>
    ///  isN实现选择分母连续变化的比例
    /// </summary>
    private void MoveSelectTarget()
    {
        // The first call comes from Invoke. Later calls come from the tween's oncomplete, so this
        // runs as a chain of four steps.
        m_MoveIndex++;
        if (m_MoveIndex < 4)
        {
            for (int i = 0; i < m_SmallMarkIst.Count; i++)
            {
                m_SmallMarkIst[i].transform.position = m_StartGoalDot.transform.position;
            }
            // After step k the first D*k+1 marks are spread out. For example, D 3 gives 4 marks
            // for step 1, 7 for step 2 and 10 for step 3, covering 0 to 3.
            ArrangeFixedNumberTarget(m_SmallMarkIst, m_TargetChangeSizeX / m_CurrentDenominator, 0, ArrangeType.OneRowRandomNumHorizontal, m_CurrentDenominator * m_MoveIndex + 1);
            // The scale slides 5 units right on each step. That is one unit when the axis has 4
            // big marks.
            iTween.MoveBy(m_SelectScale, iTween.Hash("x", (5 / 1), "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveSelectTarget", "oncompletetarget", this.gameObject));
        }
        else
        {
            // Fourth call: the marks are ready, the picking phase starts and input is unblocked.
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
    /// <summary>
    /// Alpha is put back to 1 after hiding, so the object is opaque the next time it is shown.
    /// </summary>
    private void Hide(GameObject I)
    {
        // Called from iTween oncomplete with the faded object as its parameter.
        I.SetActive(false);
        iTween.ColorTo(I, iTween.Hash("a", 1, "time", 0));
    }
    /// <summary>
    /// Raises every renderer of a block by AscendNum so it draws above the rest while jumping.
    /// Set_End_MoveTarget must lower it by the same amount.
    /// </summary>
    private void Set_Start_MoveTarget(GameObject Obj, int AscendNum)
    {
        // The block must have children named "Rim", "Target" and "Side", and every slot must have
        // a "TargetUV" child; InitTarget_UV gives it that name.
        Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        for (int j = 0; j < Obj.transform.Find("Target").childCount; ++j)
        {
            Obj.transform.Find("Target").GetChild(j).Find("TargetUV").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Target").GetChild(j).Find("TargetUV").GetComponent<Renderer>().sortingOrder + AscendNum;
        }
        for (int j = 0; j < Obj.transform.Find("Side").childCount; ++j)
        {
            Obj.transform.Find("Side").GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Side").GetChild(j).GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        }
    }
    private void Set_End_MoveTarget(GameObject Obj, int AscendNum)
    {
        // Lowers the same renderers as Set_Start_MoveTarget. AgainMove calls it before
        // HideNumeratorTargetRim moves an edge under a slot.
        for (int j = 0; j < Obj.transform.Find("Target").childCount; ++j)
        {
            Obj.transform.Find("Target").GetChild(j).Find("TargetUV").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Target").GetChild(j).Find("TargetUV").GetComponent<Renderer>().sortingOrder - AscendNum;
        }
        Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        for (int j = 0; j < Obj.transform.Find("Side").childCount; ++j)
        {
            Obj.transform.Find("Side").GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Side").GetChild(j).GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        }
    }
    /// <summary>
    /// 选刻度错误跳走
    /// Ist代表列表，Target代表目标物体，Offset代表偏移
    /// </summary>
    private IEnumerator SelectScaleErrorMoveTargetList(List<GameObject> Ist, GameObject Target, int Offset)
    {
        // The one-second wait lets the pieces start flashing before the blocks move.
        yield return new WaitForSeconds(1f);
        float TempOffsetX = 0;
        // Blocks line up one rim width apart from the error spot, starting half a rim to its
        // right.
        TempOffsetX = m_targetBorderX / 2;
        // Every block gets the same 1 s delay, so they all fall together.
        m_delayTime = 1f;
        for (int i = Offset; i < Ist.Count; i++)
        {
            // For example, with a rim of 2 and the error spot at x -2.5, the blocks land at -1.5,
            // 0.5 and 2.5.
            if (i == Ist.Count - 1)
            {
                // Only the last block triggers InvokeFinish, so Finish runs once.
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + (i - Offset) * (m_targetBorderX) + TempOffsetX, m_ErrorGoalDot.transform.position.y, 0), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + (i - Offset) * (m_targetBorderX) + TempOffsetX, m_ErrorGoalDot.transform.position.y, 0), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack));
            }
        }
    }
    /// <summary>
    /// 错误方块弹走
    /// Ist代表列表，Target代表目标物体，Offset代表偏移
    /// </summary>
    private IEnumerator ErrorMoveTargetList(List<GameObject> Ist, GameObject Target, int Offset)
    {
        // Moves single pieces from m_AllTargetUVIst, not whole blocks, starting at index Offset.
        yield return new WaitForSeconds(1f);
        float TempOffsetX = 0;
        // Pieces are spaced by one piece width. The delay grows 0.3 s per piece, so they drop one
        // after another, starting at 1.0 s.
        TempOffsetX = m_targetBorderX / m_DenominatorNumbers[m_currentTest] / 2;
        // Starts at 0.7 so that the first increment gives a 1.0 s delay, then 1.3, 1.6 and so on.
        m_delayTime = 0.7f;
        for (int i = Offset; i < Ist.Count; i++)
        {
            m_delayTime += 0.3f;
            if (i == Ist.Count - 1)
            {
                // For example, with a rim of 2 and D 4 the pieces land 0.5 apart, the first at the
                // error x plus 0.25.
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + (i - Offset) * m_targetBorderX / m_DenominatorNumbers[m_currentTest] + TempOffsetX, m_ErrorGoalDot.transform.position.y, 0), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack));
                // Scales each piece by 1/m_TargetChangeScale, the inverse of the block scale.
                iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(1 / m_TargetChangeScale, 1 / m_TargetChangeScale, 1 / m_TargetChangeScale), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + (i - Offset) * m_targetBorderX / m_DenominatorNumbers[m_currentTest] + TempOffsetX, m_ErrorGoalDot.transform.position.y, 0), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack));
                // The pieces sit under blocks scaled by m_TargetChangeScale. Local scale 1/scale
                // brings each piece back to its unscaled world width, which matches the piece
                // spacing.
                iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(1 / m_TargetChangeScale, 1 / m_TargetChangeScale, 1 / m_TargetChangeScale), "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack));
            }
        }
    }
    /// <summary>
    /// 方块起跳
    /// Ist代表列表，Target代表目标物体
    /// </summary>
    private IEnumerator MoveTargetList(List<GameObject> Ist, GameObject Target)
    {
        // Waits for the panel fade delay before the blocks leave.
        yield return new WaitForSeconds(1f);
        // The delay grows by 0.5 s per block, so the blocks jump one after another at 0.5, 1.0,
        // 1.5 s and so on.
        m_delayTime = 0;
        for (int i = 0; i < Ist.Count; i++)
        {
            if (i == 0)
            {
                m_delayTime += 0.5f;
                // Raises the block by 5 so it draws above the others while it is in the air.
                // AgainMove lowers it by the same 5.
                Set_Start_MoveTarget(Ist[i], 5);
                // Passes the block index to AgainMove, which decides where the block lands.
                iTween.MoveTo(Ist[i], iTween.Hash("position", Target.transform.position, "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear, "oncomplete", "AgainMove", "oncompleteparams", i, "oncompletetarget", this.gameObject));
                // Scaling by m_TargetChangeScale makes the block exactly one unit wide on the
                // axis.
                iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(m_TargetChangeScale, m_TargetChangeScale, m_TargetChangeScale), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear));
            }
            else
            {
                m_delayTime += 0.5f;
                Set_Start_MoveTarget(Ist[i], 5);
                // Block i aims i scaled rim widths to the right, which is i units, so it lines up
                // over unit i.
                iTween.MoveTo(Ist[i], iTween.Hash("position", Target.transform.position + i * (m_targetBorderX) * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear, "oncomplete", "AgainMove", "oncompleteparams", i, "oncompletetarget", this.gameObject));
                iTween.ScaleTo(Ist[i], iTween.Hash("scale", new Vector3(m_TargetChangeScale, m_TargetChangeScale, m_TargetChangeScale), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear));
            }
        }
    }
    /// <summary>
    /// Second half of the jump: a 0.3 s drop from the waypoint onto the block's final place on the
    /// axis.
    /// </summary>
    private void AgainMove(int I)
    {
        #region  带分数部分
        // Indices below the whole-number count are whole blocks and always land. The last one
        // starts the judgement 1 s later.
        if (I < m_IntegerTextNumbers[m_currentTest])
        {
            //统一大小
            if (I == 0)
            {
                Set_End_MoveTarget(m_TargetIst[I], 5);
                // Block 0 lands at the first block spot, covering 0 to 1.
                iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position, "time", 0.3f, "easetype", iTween.EaseType.linear));
            }
            else
            {
                Set_End_MoveTarget(m_TargetIst[I], 5);
                iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position + I * (m_targetBorderX) * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.linear));
            }
            // This matches a whole block only when there is no fraction block, as on level 0.
            if (I == m_TargetIst.Count - 1)
            {
                // JudgeResult starts after the last block has had time to land.
                Invoke("JudgeResult", 1f);
            }
        }
        #endregion
        else
        {
            #region  分数部分
            // The piece count of the fraction block equals the required denominator.
            int m_TargetChildCount = m_TargetIst[I].transform.Find("Target").childCount;
            // Same denominator: the fraction block always lands.
            if (m_CurrentDenominator == m_TargetChildCount)
            {
                Set_End_MoveTarget(m_TargetIst[I], 5);
                iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position + I * (m_targetBorderX) * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.linear, "oncomplete", "HideNumeratorTargetRim", "oncompleteparams", m_TargetIst[I], "oncompletetarget", this.gameObject));
                if (I == m_TargetIst.Count - 1)
                {
                    Invoke("JudgeResult", 1f);
                }
            }
            //遍历中间对比
            else if (m_CurrentNumber % m_CurrentDenominator * m_DenominatorNumbers[m_currentTest] == m_NumeratorNumbers[m_currentTest] * m_CurrentDenominator)
            {
                Set_End_MoveTarget(m_TargetIst[I], 5);
                iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position + I * (m_targetBorderX) * m_TargetChangeScale * new Vector3(1, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.linear, "oncomplete", "HideNumeratorTargetRim", "oncompleteparams", m_TargetIst[I], "oncompletetarget", this.gameObject));
                if (I == m_TargetIst.Count - 1)
                {
                    Invoke("JudgeResult", 1f);
                }
            }
            else
            {
                // A mismatched fraction block flashes and falls. This path sets the result as
                // wrong without calling JudgeResult.
                for (int j = 0; j < m_TargetIst[I].transform.Find("Target").childCount; ++j)
                {
                    StartCoroutine(ErrorUVFlicker(m_TargetIst[I].transform.Find("Target").GetChild(j).Find("TargetUV").gameObject, 0.25f));
                }
                m_currentTestIsCorrect = false;
                // The block drops half a rim right of the error spot and shrinks back to scale 1.
                // InvokeFinish ends the test as a failure.
                iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + m_targetBorderX / 2, m_ErrorGoalDot.transform.position.y, 0), "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "Oncompletetarget", this.gameObject));
                iTween.ScaleTo(m_TargetIst[I], iTween.Hash("scale", Vector3.one, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.linear));
            }
            #endregion
        }
    }
    /// <summary>
    /// Fades the rim and every edge except edge N, then reparents edge N to piece N-1 so the
    /// closing edge stays with the last visible piece. N is at least 1, so that index is valid.
    /// </summary>
    private void HideNumeratorTargetRim(GameObject Obj)
    {
        // For example, N 2 of D 4: edges 0, 1, 3 and 4 fade and edge 2 is kept.
        int TempHideNum = 0;
        iTween.ColorTo(Obj.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", Obj.transform.Find("Rim").gameObject, "oncompletetarget", this.gameObject));
        for (int j = 0; j < Obj.transform.Find("Side").childCount; ++j)
        {
            if (j != m_NumeratorNumbers[m_currentTest])
            {
                iTween.ColorTo(Obj.transform.Find("Side").GetChild(j).gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", Obj.transform.Find("Side").GetChild(j).gameObject, "oncompletetarget", this.gameObject));
            }
            else
            {
                TempHideNum = j;
            }
        }
        // Setting parent keeps the world position, so the kept edge stays where it is but now
        // moves with piece N-1.
        Obj.transform.Find("Side").GetChild(TempHideNum).parent = Obj.transform.Find("Target").GetChild(TempHideNum - 1);
    }
    private void JudgeResult()
    {
        // The panel is shown again at full alpha, because Hide restored it, and raised 0.5 above
        // its last place.
        m_NumberPanel.SetActive(true);
        m_NumberPanel.transform.position = new Vector3(m_NumberPanel.transform.position.x, m_NumberPanel.transform.position.y + 0.5f, 0);
        // Cross-multiplied comparison of the picked point with the target. For example, pick 7
        // with chosen 3 against target 7/3 gives 21 = 21.
        if (m_CurrentNumber * m_DenominatorNumbers[m_currentTest] == TempTargetNumber * m_CurrentDenominator)
        {
            m_currentTestIsCorrect = true;
            // Invoke with a delay of 0 runs on a later frame rather than inside this call.
            Invoke("InvokeFinish", 0f);
        }
        else if (m_CurrentNumber * m_DenominatorNumbers[m_currentTest] < TempTargetNumber * m_CurrentDenominator)
        {
            m_currentTestIsCorrect = false;

            // Whole and remainder of the pick in required-denominator steps. This shows the edge
            // where the child's value stops.
            int TargetNumIndex = m_CurrentNumber / m_DenominatorNumbers[m_currentTest];
            int Num = m_CurrentNumber % m_DenominatorNumbers[m_currentTest];

            if (TargetNumIndex > 0)
            {
                // Group children are in creation order, so child TargetNumIndex is the same block
                // as in m_TargetIst. Nothing is shown when the pick is inside block 0.
                m_TargetGroup.transform.GetChild(TargetNumIndex).transform.Find("Side").transform.GetChild(Num).gameObject.SetActive(true);
            }
            // Pieces from index m_CurrentNumber onward are the excess beyond the pick. They flash
            // and then fall away.
            for (int i = m_CurrentNumber; i < m_AllTargetUVIst.Count; i++)
            {
                StartCoroutine(ErrorUVFlicker(m_AllTargetUVIst[i].transform.Find("TargetUV").gameObject, 0.25f));
            }
            // Pieces from the pick onward move to the error spot. The last one to arrive calls
            // InvokeFinish.
            StartCoroutine(ErrorMoveTargetList(m_AllTargetUVIst, m_ErrorGoalDot, m_CurrentNumber));
        }
        else if (m_CurrentNumber * m_DenominatorNumbers[m_currentTest] > TempTargetNumber * m_CurrentDenominator)
        {
            // Overshoot: the indicator dot flashes, drops to the ground near the error spot and
            // grows threefold. The end of its scale tween calls InvokeFinish.
            m_currentTestIsCorrect = false;
            StartCoroutine(ErrorFlicker(m_IndicatorDot.gameObject, 0.25f));
            // Its y is the ground's top plus three half-heights of "Idle". At scale 3 that puts
            // the bottom of the dot on the ground.
            iTween.MoveTo(m_IndicatorDot, iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x, m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + m_IndicatorDot.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y * 3, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(m_IndicatorDot, iTween.Hash("scale", new Vector3(3, 3, 3), "time", 1, "delay", 1, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
        }
    }
    //错误UVTarget闪烁
    private IEnumerator ErrorUVFlicker(GameObject Obj, float FlickerTime)
    {
        // Starts after 0.5 s, flashes red twice and always ends on white, about 1.25 s in total.
        yield return new WaitForSeconds(.5f);
        SetColor(Obj, Color.red);
        yield return new WaitForSeconds(FlickerTime);
        SetColor(Obj, Color.white);
        yield return new WaitForSeconds(FlickerTime);
        SetColor(Obj, Color.red);
        yield return new WaitForSeconds(FlickerTime);
        SetColor(Obj, Color.white);
    }
    //错误闪烁
    private IEnumerator ErrorFlicker(GameObject Obj, float FlickerTime)
    {
        yield return new WaitForSeconds(0f);
        // Toggles the "Error" child on and off twice, ending hidden.
        Obj.transform.Find("Error").gameObject.SetActive(true);
        yield return new WaitForSeconds(FlickerTime);
        Obj.transform.Find("Error").gameObject.SetActive(false);
        yield return new WaitForSeconds(FlickerTime);
        Obj.transform.Find("Error").gameObject.SetActive(true);
        yield return new WaitForSeconds(FlickerTime);
        Obj.transform.Find("Error").gameObject.SetActive(false);
    }
    /// <summary>
    /// The 0.5 s wait lets the last tweens settle before Finish reports the result.
    /// </summary>
    private void InvokeFinish()
    {
        // Every end path arrives here, so Finish always runs half a second after its trigger.
        Invoke("Finish", .5f);
    }
    //结束
    private void Finish()
    {
        // The player stays hidden until the result is shown.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            // The test index moves on only when the answer is right, so a failed test keeps its
            // numbers for the retry.
            m_currentTest++;
            // Progress is the fraction of tests passed, for example 3/7.
            float progress = m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnSuccess();
            // The beacon is shown, and FailedEffect then puts it at the error spot.
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    private void FailedEffect()
    {
        // The beacon marks where the wrong blocks or pieces ended up.
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }
    /// <summary>
    /// Destroying the group roots removes their children. The lists are cleared so the next build
    /// starts indexing from 0.
    /// </summary>
    private void ClearALLTarget()
    {
        // Each root is checked first because some exist in only one type. m_SelectScale, for
        // example, exists only in type 1.
        if (m_TargetGroup != null)
        {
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
        // Clearing this list makes InitTargetUVpos add slot lists from index 0 again in the next
        // build.
        m_TargetUVPosIst.Clear();
    }
    //新的关卡
    protected override void NewTest()
    {
        // Clears before resetting the state so BuildSectionUI starts from an empty scene and a
        // fresh selection.
        ClearALLTarget();
        // The selection and animation state are reset so the next build starts with no pick and
        // input unblocked. The sizes are recomputed in InitPritAndAllDot.
        m_CurrentNumber = 0;
        m_CurrentDenominator = 0;
        m_MoveIndex = 0;
        m_CurrentUnitLength = 0;
        m_delayTime = 0;
        m_TargetChangeSizeX = 0;
        m_TargetChangeScale = 0;
        m_duringAnimation = false;
        m_IsRefurbish_NumberPanel = false;
        m_IsRefurbish_IndicatorDot = false;
        m_IsTypeReplace = false;
        m_currentTestIsCorrect = false;
        // Rebuilds the scene for the current value of m_currentTest.
        BuildSectionUI();
    }

    //贴图种类
    private enum Set_UV_TextureType
    {
        /// <summary>
        /// Horizontal cuts slices along x and is the only value InitTarget_UV passes.
        /// </summary>
        Horizontal,
        Vertical
    }
    //目标方块等物体排序类型
    private enum ArrangeType
    {
        /// <summary>
        /// Each arrange helper handles only some of these values. Any other value falls through its
        /// switch, and nothing moves.
        /// </summary>
        OneRowRandomNumHorizontal,
        OneRowRandomNumVertical,
        CentreArrangeHorizontal,
        CentreArrangeVertical,
        MoreRowFixedNumHorizontal,
        MoreRowFixedNumVertical,
    }
}
