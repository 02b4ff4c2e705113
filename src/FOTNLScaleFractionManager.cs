/*
 * Runs a number-line lesson in which a mixed number is shown as shaded pieces and the child marks
 * it as a count of equal steps on the line. Start loads prefabs, places the scenery and draws
 * every test's numbers at once in InitGameVariables. BuildSectionUI then builds the pieces, the
 * number panel, the axis and, on chosen-scale levels, a scale selector. Pointer events, or tablet
 * taps followed by a confirm press, set m_CurrentDenominator and m_CurrentNumber, and Update keeps
 * the panel and dot over the hovered tick. A commit starts iTween and coroutine chains that end in
 * JudgeResult or InvokeFinish, with m_duringAnimation blocking input until Finish reports the
 * result to the status bar and player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Lesson manager for placing a mixed number on a number line. Levels 0 to 2 give the spacing, and
/// levels 3 and 4 make the child pick a denominator on a scale first. A test is kept in the
/// per-test arrays indexed by m_currentTest. NewTest clears all scene objects and lists before
/// BuildSectionUI rebuilds them.
/// </summary>
public class FOTNLScaleFractionManager : SectionManager
{
    /// <summary>
    /// Layout modes for the arrange helpers. Each helper has cases for only some of these values,
    /// and a value it has no case for leaves the list where it is.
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
    /// Chooses how SetTexture_UV cuts the texture: Horizontal takes a column of it, Vertical a row.
    /// The shown callers pass only Horizontal.
    /// </summary>
    private enum Set_UV_TextureType
    {
        Horizontal,
        Vertical,
    }

    /// <summary>
    /// The last pointer-event sender other than the confirm button. The handlers test its parent's
    /// name to tell a scale button from a tick, and parse its own name as a number, so those
    /// objects need integer names.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// The picked tick, counted in steps of m_CurrentDenominator from zero, because each tick is
    /// named by its index. For example, tick "7" with spacing 3 stands for 7/3.
    /// </summary>
    private int m_CurrentNumber;
    /// <summary>
    /// The step size in use. Fixed-scale levels copy the lesson's denominator in BuildSectionUI.
    /// Chosen-scale levels set it from a scale button's name, and it stays 0 until then.
    /// </summary>
    private int m_CurrentDenominator;
    /// <summary>
    /// Counts MoveSelectTarget calls within a test, which decides how many whole units of ticks are
    /// laid out. NewTest sets it back to 0.
    /// </summary>
    private int m_MoveIndex;
    /// <summary>
    /// The lesson's mixed number as a count of its own pieces. JudgeIsMove writes it and
    /// JudgeResult reads it.
    /// </summary>
    private int TempTargetNumber;
    private int m_currentLevel;
    /// <summary>
    /// Index into every per-test array below. It moves on only in Finish, after a correct answer.
    /// </summary>
    private int m_currentTest;

    private int m_maxResult = 10;
    /// <summary>
    /// Sizes every per-test array and is the divisor for the progress value in Finish.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Upper limit passed to Random.Range for the denominators drawn in InitGameVariables.
    /// </summary>
    private int m_DenominatorMax = 5;

    /// <summary>
    /// Set by JudgeResult or AgainMove and read by Finish to pick the success or failure path.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions returns at once and RedoCurrentTest does nothing. It is set on each
    /// commit and cleared by MoveSelectTarget's last step or by NewTest.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Checked every frame by Update. While set, the panel or the dot is moved to the tick in
    /// m_CurrentNumber.
    /// </summary>
    private bool m_IsRefurbish_NumberPanel;
    private bool m_IsRefurbish_IndicatorDot;

    /// <summary>
    /// True while ticks on the line are being picked, false while a scale is being picked.
    /// Chosen-scale levels start false and switch to true when MoveSelectTarget finishes.
    /// </summary>
    private bool m_IsTypeReplace;

    /// <summary>
    /// Per-test values, all indexed by m_currentTest and sized by m_maxTest. The big mark count
    /// sets how many whole units the line shows, which is one fewer than the marks.
    /// </summary>
    private int[] m_BigMarkNumbers;
    private int[] m_DenominatorNumbers;
    private int[] m_NumeratorNumbers;
    /// <summary>
    /// The whole part of each test's mixed number, which is also how many whole pieces are built.
    /// </summary>
    private int[] m_IntegerTextNumbers;
    /// <summary>
    /// Side marks per piece: 1 on level 0, and the denominator plus one on other levels.
    /// </summary>
    private int[] m_TargetSideNumbers;
    /// <summary>
    /// Ticks on a fixed-scale line, one per step from 0 to the line's end.
    /// </summary>
    private int[] m_SmallMarkNumbers;
    /// <summary>
    /// 0 for a fixed scale and 1 for a chosen scale. It picks the branch in BuildSectionUI and in
    /// NumberPanel.
    /// </summary>
    private int[] m_LevelTypes;

    /// <summary>
    /// Scratch draws, compared with the previous test's value before they are stored.
    /// </summary>
    private int m_TempDenominatorNumbers;
    private int m_TempIntegerTextNumbers;

    /// <summary>
    /// Tick spacing in world units. Set_SmallMark_Trigger sets it and InitSmallMark then reads it.
    /// </summary>
    private float m_CurrentUnitLength;
    /// <summary>
    /// World width of one whole unit on the line, and the factor that scales the rim prefab to that
    /// width. CalculateTargetScale sets both for each test.
    /// </summary>
    private float m_TargetChangeSizeX;
    private float m_TargetChangeScale;
    /// <summary>
    /// Delay accumulator shared by the move coroutines. Each coroutine resets it before use.
    /// </summary>
    private float m_delayTime;
    /// <summary>
    /// Rim size of the piece prefab, measured once in InitBackGround. The spacing of slices, side
    /// marks and the error row is derived from it.
    /// </summary>
    private float m_targetBorderX;
    private float m_targetBorderY;
    private float m_TextInterval = 0.55f;

    private GameObject m_GroundPrefab;

    private GameObject m_FunctionGotPrefab;

    private GameObject m_SelectScalePrefab;

    /// <summary>
    /// Prefabs loaded by name in LoadAssetBundle. The carve-up prefab supplies only the sprite
    /// texture that every slice samples.
    /// </summary>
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

    /// <summary>
    /// Scene instances. Single-object fields such as m_Target or m_TargetSide hold only the last
    /// one created, while the lists keep them all.
    /// </summary>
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

    /// <summary>
    /// Parts of the current number panel, found by child name in InitNumberPanel and written by
    /// NumberPanel.
    /// </summary>
    private GameObject m_NumberPanelFraction;
    private GameObject m_NumberPanelIntegerText;
    private GameObject m_NumberPanelDenominatorText;
    private GameObject m_NumberPanelNumeratorText;

    private GameObject m_targetUVPos;
    /// <summary>
    /// Grouping objects. TargetGroup and SelectSmallMarkGroup are made fresh for each test, and the
    /// mark groups are children of the axis prefab.
    /// </summary>
    private GameObject m_TargetGroup;
    private GameObject m_SelectSmallMarkGroup;
    private GameObject m_SmallMarkGroup;
    private GameObject m_BigMarkGroup;
    private GameObject m_MarkTextGroup;
    private GameObject m_InitTargetGroup;
    private GameObject m_TargetSideGroup;
    private GameObject m_TargetUVPosGroup;

    /// <summary>
    /// Marker objects under FunctionGot that serve as anchor positions. They are found once and
    /// repositioned for each test in InitPritAndAllDot.
    /// </summary>
    private GameObject m_TargetGoalDot;
    private GameObject m_StartGoalDot;

    private GameObject m_NumberPanelGoalDot;
    private GameObject m_ErrorGoalDot;
    private GameObject m_NumberAxisGoalDot;
    private GameObject m_FristTargetGoalDot;
    private GameObject m_FristMoveTargetGoalDot;

    /// <summary>
    /// The 10 preview ticks shown while a scale is hovered or tapped.
    /// </summary>
    private List<GameObject> m_SelectSmallMarkIst = new List<GameObject>();
    /// <summary>
    /// All pieces of the test: whole pieces first and the fraction piece, when there is one, last.
    /// This order matches the child order under TargetGroup, which JudgeResult relies on.
    /// </summary>
    private List<GameObject> m_TargetIst = new List<GameObject>();
    private List<GameObject> m_InitTargetNumIst = new List<GameObject>();

    /// <summary>
    /// Ticks on the line in value order. A tick's index equals its name, so m_CurrentNumber indexes
    /// it directly.
    /// </summary>
    private List<GameObject> m_SmallMarkIst = new List<GameObject>();
    private List<GameObject> m_BigMarkIst = new List<GameObject>();
    private List<GameObject> m_MarkTextIst = new List<GameObject>();

    /// <summary>
    /// Side marks of the piece being built. It is cleared at the start of each InitTargetSide call.
    /// </summary>
    private List<GameObject> m_CurrentTargetSideIst = new List<GameObject>();
    private List<GameObject> m_CurrentTargetUVIst = new List<GameObject>();
    /// <summary>
    /// Visible slice holders of all pieces, in piece order and then slice order. For 2 and 3/4 that
    /// is 2 × 4 + 3 = 11 entries, one per quarter, so an entry's index is a count of lesson pieces.
    /// </summary>
    private List<GameObject> m_AllTargetUVIst = new List<GameObject>();

    /// <summary>
    /// Slice holders per piece, with each row indexed by the piece's position in m_TargetIst.
    /// </summary>
    private List<List<GameObject>> m_TargetUVPosIst = new List<List<GameObject>>();

    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;
    private static Dictionary<string, int> cqi = null;
    private static Dictionary<string, int> cqj = null;
    // Use this for initialization
    void Start()
    {
        // The steps run in a fixed order. Prefabs must be loaded before fonts are set on them, the
        // layout needs the ground and rim size from InitBackGround, and the per-test arrays must
        // exist before BuildSectionUI reads them.
        BuildCommonUI();

        // Must be 0 on the first build, so InitPritAndAllDot looks up the goal dots.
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
        // Nothing follows the pointer while the base class reports the scene as blocked.
        if (!p_blocked)
        {
            // Runs every frame, so the panel follows each change of m_CurrentNumber made by hover
            // events.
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
    /// Places the panel over the tick counted by Int, keeps its height, and then refreshes its
    /// text. Int must be below m_SmallMarkIst.Count.
    /// </summary>
    private void RefurbishNumPanel(int Int)
    {
        if (Int > 0)
        {
            // The ticks in m_SmallMarkIst are in value order, so a tick's index is its count of
            // pieces. Negative values are clamped to tick 0.
            m_NumberPanel.transform.position = new Vector3(m_SmallMarkIst[Int].transform.position.x, m_NumberPanel.transform.position.y, 0f);
            NumberPanel(Int);
        }
        else
        {
            m_NumberPanel.transform.position = new Vector3(m_SmallMarkIst[0].transform.position.x, m_NumberPanel.transform.position.y, 0f);
            NumberPanel(0);
        }
    }

    /// <summary>
    /// Shows Int steps of the current denominator as a whole number, a proper fraction, or both.
    /// </summary>
    private void NumberPanel(int Int)
    {
        int Num = 0;

        // Fixed-scale levels read the lesson's denominator. Chosen-scale levels read the
        // denominator the child picked. Num must be non-zero before the % and / below are reached.
        if (m_LevelTypes[m_currentTest] == 0)
        {
            Num = m_DenominatorNumbers[m_currentTest];
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            Num = m_CurrentDenominator;
        }

        // A proper fraction shows only the fraction. A multiple of the denominator, including 0,
        // shows only the integer. Anything else shows both side by side. For example, 7 with
        // denominator 3 shows "2" and "1/3".
        if (Int < Num && Int != 0)
        {
            m_NumberPanelIntegerText.SetActive(false);
            m_NumberPanelFraction.SetActive(true);

            // Only one part is shown here, so both sit centred. The two are placed side by side
            // only when both are shown.
            m_NumberPanelIntegerText.transform.localPosition = new Vector3(0f, 0.085f, 0f);
            m_NumberPanelFraction.transform.localPosition = new Vector3(0f, 0.085f, 0f);
        }
        else if (Int % Num == 0)
        {
            m_NumberPanelIntegerText.SetActive(true);
            m_NumberPanelFraction.SetActive(false);

            m_NumberPanelIntegerText.transform.localPosition = new Vector3(0f, 0.085f, 0f);
            m_NumberPanelFraction.transform.localPosition = new Vector3(0f, 0.085f, 0f);
        }
        else
        {
            m_NumberPanelIntegerText.SetActive(true);
            m_NumberPanelFraction.SetActive(true);

            m_NumberPanelIntegerText.transform.localPosition = new Vector3(-0.15f, 0.085f, 0f);
            m_NumberPanelFraction.transform.localPosition = new Vector3(0.15f, 0.085f, 0f);
        }

        // The texts are always filled, whether or not their parts are shown. With Int 0 and
        // denominator 4, the integer text reads "0".
        m_NumberPanelIntegerText.GetComponent<TextMesh>().text = (Int / Num).ToString();
        m_NumberPanelDenominatorText.GetComponent<TextMesh>().text = Num.ToString();
        m_NumberPanelNumeratorText.GetComponent<TextMesh>().text = (Int % Num).ToString();
    }

    /// <summary>
    /// Keeps the dot's height and moves it to the x of the tick counted by Int, using the same
    /// lookup as the panel.
    /// </summary>
    private void RefurbishIndicatorDot(int Int)
    {
        if (Int > 0)
        {
            m_IndicatorDot.transform.position = new Vector3(m_SmallMarkIst[Int].transform.position.x, m_IndicatorDot.transform.position.y, 0f);
        }
        else
        {
            m_IndicatorDot.transform.position = new Vector3(m_SmallMarkIst[0].transform.position.x, m_IndicatorDot.transform.position.y, 0f);
        }
    }

    /// <summary>
    /// Each prefab is looked up by name in p_assetBundle. Later code uses them without null checks,
    /// so each name must exist in the bundle.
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

        // Only this background prefab's sprite and its optional "Top" child are used. It is never
        // instantiated.
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Farm");
    }

    /// <summary>
    /// Sets the font on the prefabs rather than on instances, so every object created from them
    /// later carries it. Each renderer also gets the font's own material, which a TextMesh needs to
    /// draw that font's glyphs.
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
    /// Copies the prefab's sprite onto the scene object named "Background" at sorting order 0. If
    /// the prefab has a "Top" child, a strip with that sprite is added at order 90, so it draws
    /// over most content.
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        float BGScale = 6f;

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
            // Lowers the strip by its own half height from y = 6 in the background's local space,
            // so the strip's top edge lands there.
            m_BackGroundTop.transform.localPosition = new Vector3(0f, BGScale - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0f);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    /// <summary>
    /// Builds the fixed scenery once per scene rather than per test, and measures the piece rim for
    /// later scaling.
    /// </summary>
    private void InitBackGround()
    {
        float BGScale = 6f;

        ChangeBackGround(m_BackGroundPrefab);

        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "GreenGround";
        m_Ground.transform.localScale = new Vector3(1f, 1f, 1f);
        // Puts the ground's bottom edge at y = −6 by raising it half its own height.
        m_Ground.transform.position = new Vector3(0f, -BGScale + m_Ground.GetComponent<Renderer>().bounds.extents.y, 0f);

        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;

        // Measured on the prefab, so these values are the rim size at the prefab's own scale.
        m_targetBorderX = m_TargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_TargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.y;
    }

    /// <summary>
    /// Draws every test's numbers up front, so a redo or a new test reuses the same values for its
    /// index.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        m_LevelTypes = new int[m_maxTest];
        m_BigMarkNumbers = new int[m_maxTest];
        m_DenominatorNumbers = new int[m_maxTest];
        m_NumeratorNumbers = new int[m_maxTest];
        m_TargetSideNumbers = new int[m_maxTest];
        m_SmallMarkNumbers = new int[m_maxTest];
        m_IntegerTextNumbers = new int[m_maxTest];

        bool OnceMore = false;
        bool Twice = false;

        for (int Int = 0; Int < m_maxTest; Int++)
        {
            // Levels 0 to 2 use a fixed scale, and levels 3 and 4 a chosen scale. Any other level
            // leaves the array's default 0, which is the fixed-scale type.
            if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
            {
                m_LevelTypes[Int] = 0;
            }
            else if (m_currentLevel == 3 || m_currentLevel == 4)
            {
                m_LevelTypes[Int] = 1;
            }

            if (m_LevelTypes[Int] == 0)
            {
                // Six big marks give a 5-unit line, and four give a 3-unit line.
                m_BigMarkNumbers[Int] = 6;
            }
            else if (m_LevelTypes[Int] == 1)
            {
                m_BigMarkNumbers[Int] = 4;
            }

            // Level 0 uses whole numbers only: denominator 1, no fraction part, and one hidden
            // side mark per piece.
            if (m_currentLevel == 0)
            {
                m_DenominatorNumbers[Int] = 1;
                m_NumeratorNumbers[Int] = 0;
                m_TargetSideNumbers[Int] = 1;
                // Ticks span the whole line. With 6 big marks and denominator 1 that is (6-1)*1+1
                // = 6 ticks, one per whole number.
                m_SmallMarkNumbers[Int] = (m_BigMarkNumbers[Int] - 1) * m_DenominatorNumbers[Int] + 1;

                Twice = true;
                while (Twice)
                {
                    // The whole part is redrawn until it differs from the previous test's.
                    // Random.Range with int arguments excludes the upper bound, so this gives 1 to
                    // 5.
                    m_TempIntegerTextNumbers = Random.Range(1, m_BigMarkNumbers[Int]);
                    if (Int == 0)
                    {
                        m_IntegerTextNumbers[Int] = m_TempIntegerTextNumbers;
                        Twice = false;
                    }
                    else
                    {
                        if (m_TempIntegerTextNumbers != m_IntegerTextNumbers[Int - 1])
                        {
                            m_IntegerTextNumbers[Int] = m_TempIntegerTextNumbers;
                            Twice = false;
                        }
                    }
                }
            }
            else
            {
                // Levels 1 to 4 draw a denominator and a non-zero numerator, which gives a true
                // mixed number.
                OnceMore = true;
                while (OnceMore)
                {
                    // The denominator is drawn from 2 to 4, because m_DenominatorMax is exclusive.
                    // It is redrawn until it differs from the previous test, which always
                    // terminates since there are three choices.
                    m_TempDenominatorNumbers = Random.Range(2, m_DenominatorMax);
                    if (Int == 0)
                    {
                        m_DenominatorNumbers[Int] = m_TempDenominatorNumbers;
                        OnceMore = false;
                    }
                    else
                    {
                        if (m_TempDenominatorNumbers != m_DenominatorNumbers[Int - 1])
                        {
                            m_DenominatorNumbers[Int] = m_TempDenominatorNumbers;
                            OnceMore = false;
                        }
                    }
                }

                // The numerator is from 1 to denominator-1, so there is always a true fraction
                // part.
                m_NumeratorNumbers[Int] = Random.Range(1, m_DenominatorNumbers[Int]);
                // One more side mark than the denominator, so both edges of the piece have a mark.
                m_TargetSideNumbers[Int] = m_DenominatorNumbers[Int] + 1;
                // For example, 4 big marks and denominator 3 give 3 × 3 + 1 = 10 ticks, from 0 to
                // 9 thirds.
                m_SmallMarkNumbers[Int] = (m_BigMarkNumbers[Int] - 1) * m_DenominatorNumbers[Int] + 1;

                Twice = true;
                while (Twice)
                {
                    // The whole part is 1 or 2 with 4 big marks, leaving room on the 3-unit line
                    // for the fraction piece. It alternates between tests because of the
                    // inequality check.
                    m_TempIntegerTextNumbers = Random.Range(1, m_BigMarkNumbers[Int] - 1);
                    if (Int == 0)
                    {
                        m_IntegerTextNumbers[Int] = m_TempIntegerTextNumbers;
                        Twice = false;
                    }
                    else
                    {
                        if (m_TempIntegerTextNumbers != m_IntegerTextNumbers[Int - 1])
                        {
                            m_IntegerTextNumbers[Int] = m_TempIntegerTextNumbers;
                            Twice = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Must run before anything in the same build reads the unit width or scale, which is why
    /// InitPritAndAllDot calls it first.
    /// </summary>
    private void CalculateTargetScale()
    {
        // The line is 15 world units across, shared by the gaps between big marks. For example, 6
        // marks give 3 units per whole and 4 marks give 5. The scale factor fits the prefab rim
        // into that width.
        m_TargetChangeSizeX = 15f / (m_BigMarkNumbers[m_currentTest] - 1);
        m_TargetChangeScale = m_TargetChangeSizeX / m_targetBorderX;
    }

    private void InitPritAndAllDot()
    {
        CalculateTargetScale();

        // The goal dots are looked up only once and reused for later tests. Their positions are
        // reset every test because the scale changes.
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

        // These anchors use fixed coordinates. New pieces wait at (−5, −2) before being arranged,
        // and the line's left end is at x = −7.5, so a 15-unit line ends at 7.5.
        m_TargetGoalDot.transform.localPosition = new Vector3(-5f, -2f, 0f);
        m_StartGoalDot.transform.localPosition = new Vector3(-7.5f, 0f, 0f);
        // Raises the panel anchor by 0.5 plus half the panel height, so the panel's bottom sits
        // 0.5 above the line.
        m_NumberPanelGoalDot.transform.localPosition = new Vector3(-7.5f, 0.5f + m_NumberPanelPrefab.transform.Find("Panel").GetComponent<SpriteRenderer>().bounds.extents.y, 0f);
        // The first goal sits half a piece right of the line's start and raised by half the scaled
        // piece height, so a piece placed there rests on the line at zero.
        m_FristTargetGoalDot.transform.localPosition = new Vector3(m_StartGoalDot.transform.position.x + m_TargetChangeSizeX / 2f, m_StartGoalDot.transform.position.y + m_targetBorderY / 2f * m_TargetChangeScale, 0f);
        // The staging point sits 0.5 right of and 0.5 above the first goal. MoveTargetList brings
        // pieces here, and AgainMove then drops them the last 0.5 onto the line.
        m_FristMoveTargetGoalDot.transform.localPosition = new Vector3(m_StartGoalDot.transform.position.x + m_TargetChangeSizeX / 2f + 0.5f, 0.5f + m_StartGoalDot.transform.position.y + m_targetBorderY / 2f * m_TargetChangeScale, 0f);
        // The axis anchors to FunctionGot's origin. These offsets mix sibling dots' world
        // positions into local positions, and the two agree only while FunctionGot stays at the
        // origin with unit scale and no rotation.
        m_NumberAxisGoalDot.transform.localPosition = Vector3.zero;
        // The error spot rests half an unscaled rim height above the ground, which fits pieces
        // that return there at scale 1.
        m_ErrorGoalDot.transform.localPosition = new Vector3(-2.5f, m_Ground.GetComponent<Renderer>().bounds.max.y + m_targetBorderY / 2f, 0f);
    }

    /// <summary>
    /// Order matters here. The player needs the ground, the goal dots and sizes must exist before
    /// groups and pieces are placed, and the panel's anchor comes from InitPritAndAllDot.
    /// </summary>
    protected override void BuildSectionUI()
    {
        InitPlayer();
        InitPritAndAllDot();
        InitGroup();
        InitIntegerTarget();
        InitNumberPanel();

        // Hidden until a tick is hovered on level 0, clicked, or confirmed.
        m_NumberPanel.SetActive(false);

        if (m_LevelTypes[m_currentTest] == 0)
        {
            // Fixed scale: the dot is shown, the ticks are built with the axis, and tick picking
            // starts at once with the lesson's own denominator.
            InitIndicatorDot(true);
            InitNumberAxis(true);

            m_IsTypeReplace = true;

            m_CurrentDenominator = m_DenominatorNumbers[m_currentTest];
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            // Chosen scale: the dot is hidden and the axis is drawn without ticks.
            // ProduceSmallMark adds the ticks after a scale is committed, and m_CurrentDenominator
            // stays 0 until then.
            InitIndicatorDot(false);
            InitNumberAxis(false);
            InitSelectScaleTarget();

            m_IsTypeReplace = false;
        }
    }

    /// <summary>
    /// Hides the player until Finish and stands it on the ground at the line's start x.
    /// </summary>
    private void InitPlayer()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        p_player.transform.position = new Vector3(-7.5f, m_Ground.GetComponent<Renderer>().bounds.max.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0f);
    }

    /// <summary>
    /// New containers for each test. ClearALLTarget destroys them together with all their children.
    /// </summary>
    private void InitGroup()
    {
        m_TargetGroup = new GameObject("TargetGroup");
        m_TargetGroup.transform.position = Vector3.zero;

        m_SelectSmallMarkGroup = new GameObject("SelectSmallMarkGroup");
        m_SelectSmallMarkGroup.transform.position = Vector3.zero;
    }

    private void InitNumberAxis(bool IsSmallMark)
    {
        m_NumberAxis = Instantiate(m_NumberAxisPrefab);
        m_NumberAxis.name = "NumberAxis";
        // Placed at the axis anchor, which is the scene origin.
        m_NumberAxis.transform.position = m_NumberAxisGoalDot.transform.position;

        // The axis prefab must have children named SmallMark, BigMark and MarkText. The tick
        // handlers recognize ticks by their parent being named SmallMark.
        m_SmallMarkGroup = m_NumberAxis.transform.Find("SmallMark").gameObject;
        m_BigMarkGroup = m_NumberAxis.transform.Find("BigMark").gameObject;
        m_MarkTextGroup = m_NumberAxis.transform.Find("MarkText").gameObject;

        // One big mark and one label per whole number. Six marks are labelled 0 to 5 and spaced
        // one unit width apart.
        InitBigMark(m_BigMarkGroup, m_BigMarkNumbers[m_currentTest]);
        InitMarkText(m_MarkTextGroup, m_BigMarkNumbers[m_currentTest]);
        // Chosen-scale levels skip this, because their ticks depend on the scale picked later.
        if (IsSmallMark)
        {
            InitSmallMark(m_SmallMarkGroup, m_SmallMarkNumbers[m_currentTest], true);
        }
    }

    /// <summary>
    /// Builds one whole piece per unit of the whole part, each with its rim hidden, its side marks
    /// hidden and every slice shown.
    /// </summary>
    private void InitIntegerTarget()
    {
        for (int Int = 0; Int < m_IntegerTextNumbers[m_currentTest]; Int++)
        {
            m_Target = Instantiate(m_TargetPrefab);
            m_Target.name = "UnitTarget";

            m_Target.transform.parent = m_TargetGroup.transform;
            m_Target.transform.localPosition = m_TargetGoalDot.transform.position;

            m_Target.transform.Find("Rim").gameObject.SetActive(false);
            m_TargetSideGroup = m_Target.transform.Find("Side").gameObject;
            m_InitTargetGroup = m_Target.transform.Find("Target").gameObject;

            // The loop index also serves as the row of m_TargetUVPosIst, so the rows stay in step
            // with m_TargetIst.
            InitTargetUVpos(m_InitTargetGroup, m_DenominatorNumbers[m_currentTest], Int);
            // Slices draw at sorting order 10.
            InitTarget_UV(m_InitTargetGroup, m_TargetUVPosIst[Int], m_DenominatorNumbers[m_currentTest], 10);
            InitTargetSide(m_TargetSideGroup, m_TargetSideNumbers[m_currentTest], false);

            m_TargetIst.Add(m_Target);
        }

        InitFractionTarget();
        // This must run after the fraction piece has hidden its unused slices, so that only the
        // visible slices are collected.
        StatisticsTargetUVNum(m_TargetIst);
        // Pieces are laid out three per row, with rows stacked 1.5 units downward.
        ArrangeTarget(m_TargetIst, 5f, -1.5f, ArrangeType.MoreRowFixedNumHorizontal, m_TargetIst.Count, 3);
    }

    /// <summary>
    /// Adds the piece that holds the fraction part, with rim and side marks shown. Level 0 has
    /// denominator 1 and builds none, so its m_TargetIst holds whole pieces only.
    /// </summary>
    private void InitFractionTarget()
    {
        if (m_DenominatorNumbers[m_currentTest] > 1)
        {
            m_Target = Instantiate(m_TargetPrefab);
            m_Target.name = "UnitTarget";

            m_Target.transform.parent = m_TargetGroup.transform;
            m_Target.transform.localPosition = m_TargetGoalDot.transform.position;

            m_Target.transform.Find("Rim").gameObject.SetActive(true);
            m_TargetSideGroup = m_Target.transform.Find("Side").gameObject;
            m_InitTargetGroup = m_Target.transform.Find("Target").gameObject;

            // Its row index is the whole part, which is the next free row after the whole pieces.
            InitTargetUVpos(m_InitTargetGroup, m_DenominatorNumbers[m_currentTest], m_IntegerTextNumbers[m_currentTest]);
            InitTarget_UV(m_InitTargetGroup, m_TargetUVPosIst[m_IntegerTextNumbers[m_currentTest]], m_DenominatorNumbers[m_currentTest], 10);
            InitTargetSide(m_TargetSideGroup, m_TargetSideNumbers[m_currentTest], true);

            for (int Int = 0; Int < m_DenominatorNumbers[m_currentTest]; Int++)
            {
                // Slices at or past the numerator are hidden, leaving numerator slices shaded.
                if (Int > m_NumeratorNumbers[m_currentTest] - 1)
                {
                    m_TargetUVPosIst[m_IntegerTextNumbers[m_currentTest]][Int].SetActive(false);
                }
            }

            m_TargetIst.Add(m_Target);
        }
    }

    /// <summary>
    /// Starts at the line's left end. Fixed-scale levels show it at once, and chosen-scale levels
    /// wait until MoveSelectTarget's last step.
    /// </summary>
    private void InitIndicatorDot(bool IsShow)
    {
        m_IndicatorDot = Instantiate(m_IndicatorDotPrefab);
        m_IndicatorDot.name = "IndicatorDot";
        m_IndicatorDot.transform.position = m_StartGoalDot.transform.position;
        m_IndicatorDot.SetActive(IsShow);
    }

    /// <summary>
    /// Makes a fresh panel for each test and caches its parts by child name. The prefab must
    /// contain Fraction, IntegerText, Panel and the two texts under Fraction.
    /// </summary>
    private void InitNumberPanel()
    {
        m_NumberPanel = Instantiate(m_NumberPanelPrefab);
        m_NumberPanel.name = "NumberPanel";
        m_NumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;

        m_NumberPanelFraction = m_NumberPanel.transform.Find("Fraction").gameObject;
        m_NumberPanelIntegerText = m_NumberPanel.transform.Find("IntegerText").gameObject;
        m_NumberPanelDenominatorText = m_NumberPanelFraction.transform.Find("DenominatorText").gameObject;
        m_NumberPanelNumeratorText = m_NumberPanelFraction.transform.Find("NumeratorText").gameObject;

        // Each text draws 3 orders above the panel sprite, so the digits show over it.
        m_NumberPanelIntegerText.GetComponent<Renderer>().sortingOrder = m_NumberPanel.transform.Find("Panel").GetComponent<SpriteRenderer>().sortingOrder + 3;
        m_NumberPanelDenominatorText.GetComponent<Renderer>().sortingOrder = m_NumberPanel.transform.Find("Panel").GetComponent<SpriteRenderer>().sortingOrder + 3;
        m_NumberPanelNumeratorText.GetComponent<Renderer>().sortingOrder = m_NumberPanel.transform.Find("Panel").GetComponent<SpriteRenderer>().sortingOrder + 3;

        if (m_NumberPanelIntegerText.GetComponent<SetSortingOrder>())
        {
            Destroy(m_NumberPanelIntegerText.GetComponent<SetSortingOrder>());
        }

        if (m_NumberPanelDenominatorText.GetComponent<SetSortingOrder>())
        {
            Destroy(m_NumberPanelDenominatorText.GetComponent<SetSortingOrder>());
        }

        if (m_NumberPanelNumeratorText.GetComponent<SetSortingOrder>())
        {
            Destroy(m_NumberPanelNumeratorText.GetComponent<SetSortingOrder>());
        }

        // Placeholder text until NumberPanel writes the real values.
        m_NumberPanelIntegerText.GetComponent<TextMesh>().text = "0";
        m_NumberPanelDenominatorText.GetComponent<TextMesh>().text = "0";
        m_NumberPanelNumeratorText.GetComponent<TextMesh>().text = "0";
    }

    /// <summary>
    /// Builds the scale selector used on chosen-scale levels. It sits at the first piece's x, half
    /// a unit from the line's start.
    /// </summary>
    private void InitSelectScaleTarget()
    {
        m_SelectScale = Instantiate(m_SelectScalePrefab);
        m_SelectScale.name = "SelectScale";
        // Lowers the first-piece anchor by half the scaled piece height, which puts the selector
        // on the line.
        m_SelectScale.transform.position = new Vector3(m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y - m_targetBorderY / 2f * m_TargetChangeScale, m_FristTargetGoalDot.transform.position.z);

        m_SelectScalePanel = m_SelectScale.transform.Find("Panel").gameObject;
        // The denominator panel stays hidden until a scale button is hovered or tapped.
        m_SelectScalePanel.SetActive(false);

        foreach (Transform children in m_SelectScalePanel.transform)
        {
            // Every child of the panel draws 3 orders above the panel sprite.
            children.GetComponent<Renderer>().sortingOrder = m_SelectScalePanel.GetComponent<SpriteRenderer>().sortingOrder + 3;
            if (children.GetComponent<SetSortingOrder>())
            {
                Destroy(children.GetComponent<SetSortingOrder>());
            }
        }

        foreach (Transform children in m_SelectScale.transform.Find("Scale"))
        {
            // Each child of "Scale" is a button. MouseActions matches it by that parent name and
            // parses its own name as the denominator it offers, so those names must be integers.
            children.gameObject.AddComponent<OnMouseAction>();
        }

        InitSelectSmallMark();
    }

    /// <summary>
    /// Makes a pool of 10 preview ticks at the line's start, with colliders disabled so that only
    /// the line's own ticks have enabled hit areas. ArrangeSelectSmallMark reads as many ticks as
    /// the denominator, so the denominators offered must not exceed 10.
    /// </summary>
    private void InitSelectSmallMark()
    {
        for (int Int = 0; Int < 10; Int++)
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
    /// Chains the first CurrentNum preview ticks to the right, one step apart. Ticks past that
    /// count keep their earlier positions, which the handlers reset to the start before each
    /// preview.
    /// </summary>
    private void ArrangeSelectSmallMark(List<GameObject> Ist, int CurrentNum)
    {
        if (CurrentNum > 0)
        {
            // Preview ticks span one unit length, split by the hovered denominator. With 0 the
            // ticks are stacked together at the start.
            float SmallMarkDistanceX = m_TargetChangeSizeX / CurrentNum;
            // For example, denominator 3 on a 4-mark line gives steps of 5 / 3 ≈ 1.67, with ticks
            // at 0, 1.67 and 3.33 units from the start.
            ArrangeFixedNumberTarget(Ist, SmallMarkDistanceX, 0f, ArrangeType.OneRowRandomNumHorizontal, CurrentNum);
        }
        else
        {
            ArrangeFixedNumberTarget(Ist, 0f, 0f, ArrangeType.OneRowRandomNumHorizontal, Ist.Count);
        }
    }

    /// <summary>
    /// Creates Num big marks at the line's start and chains them one unit width apart. With 6 marks
    /// and a width of 3 they land at x = −7.5, −4.5, …, 7.5.
    /// </summary>
    private void InitBigMark(GameObject Parent, int Num)
    {
        for (int Int = 0; Int < Num; Int++)
        {
            m_BigMarkTarget = Instantiate(m_BigMarkTargetPrefab);
            m_BigMarkTarget.name = "BigMark";

            m_BigMarkTarget.transform.parent = Parent.transform;
            m_BigMarkTarget.transform.localPosition = m_StartGoalDot.transform.position;

            m_BigMarkIst.Add(m_BigMarkTarget);
        }

        ArrangeTarget(m_BigMarkIst, m_TargetChangeSizeX, 0f, ArrangeType.OneRowRandomNumHorizontal);
    }

    /// <summary>
    /// Creates Num labels reading 0 to Num − 1, each 0.6 below the line. They are spaced like the
    /// big marks, so each label sits under its mark.
    /// </summary>
    private void InitMarkText(GameObject Parent, int Num)
    {
        for (int Int = 0; Int < Num; Int++)
        {
            m_MarkText = Instantiate(m_MarkTextPrefab);
            m_MarkText.name = "MarkText";
            m_MarkText.GetComponent<TextMesh>().text = Int.ToString();

            m_MarkText.transform.parent = Parent.transform;
            m_MarkText.transform.localPosition = new Vector3(m_StartGoalDot.transform.position.x, m_StartGoalDot.transform.position.y - 0.6f, 0f);

            m_MarkTextIst.Add(m_MarkText);
        }

        ArrangeTarget(m_MarkTextIst, m_TargetChangeSizeX, 0f, ArrangeType.OneRowRandomNumHorizontal);
    }

    /// <summary>
    /// Creates Num ticks named "0" to Num − 1 at the line's start. The pointer handlers parse this
    /// name into m_CurrentNumber, so it must equal the tick's index.
    /// </summary>
    private void InitSmallMark(GameObject Parent, int Num, bool IsOnMouse)
    {
        for (int Int = 0; Int < Num; Int++)
        {
            m_SmallMarkTarget = Instantiate(m_SmallMarkTargetPrefab);
            m_SmallMarkTarget.name = Int.ToString();

            m_SmallMarkTarget.transform.parent = Parent.transform;
            m_SmallMarkTarget.transform.localPosition = m_StartGoalDot.transform.position;

            if (IsOnMouse)
            {
                // For example, level 0 with 6 marks gives a unit of 3 and denominator 1, so the
                // ticks are 3 apart and 6 ticks cover 0 to 5.
                Set_SmallMark_Trigger(m_SmallMarkTarget, m_DenominatorNumbers[m_currentTest]);
                m_SmallMarkTarget.AddComponent<OnMouseAction>();
            }

            m_SmallMarkIst.Add(m_SmallMarkTarget);
        }

        // m_CurrentUnitLength must already be set by Set_SmallMark_Trigger. That only happens when
        // IsOnMouse is true, because otherwise the spacing is stale or 0.
        ArrangeTarget(m_SmallMarkIst, m_CurrentUnitLength, 0f, ArrangeType.OneRowRandomNumHorizontal);
    }

    private void Set_SmallMark_Trigger(GameObject SmallMarkTarget, int Denominator)
    {
        // Every tick's collider is one piece wide and shifted right, so hovering anywhere in a gap
        // selects the tick on its left. This also sets m_CurrentUnitLength, which InitSmallMark
        // reads afterward.
        m_CurrentUnitLength = m_TargetChangeSizeX / Denominator;

        // A collider is added only when the prefab has none, and both branches then set the same
        // size and offset. For example, level 0 with unit width 3 and denominator 1 gives a box 3
        // wide and 2 tall, centred 1.5 − half the tick width − 0.2 to the right and 0.5 down.
        if (SmallMarkTarget.GetComponent<BoxCollider2D>() != null)
        {
            SmallMarkTarget.GetComponent<BoxCollider2D>().size = new Vector2(m_CurrentUnitLength, 2f);
            SmallMarkTarget.GetComponent<BoxCollider2D>().offset = new Vector2(m_CurrentUnitLength / 2f - SmallMarkTarget.GetComponent<SpriteRenderer>().bounds.extents.x - 0.2f, -0.5f);
        }
        else
        {
            SmallMarkTarget.AddComponent<BoxCollider2D>();
            SmallMarkTarget.GetComponent<BoxCollider2D>().size = new Vector2(m_CurrentUnitLength, 2f);
            SmallMarkTarget.GetComponent<BoxCollider2D>().offset = new Vector2(m_CurrentUnitLength / 2f - SmallMarkTarget.GetComponent<SpriteRenderer>().bounds.extents.x - 0.2f, -0.5f);
        }
    }

    /// <summary>
    /// Creates Num empty holders across one piece, centred on its slices, and adds them to row
    /// Index of m_TargetUVPosIst. Only one row is appended per call, so Index must not exceed the
    /// current row count.
    /// </summary>
    private void InitTargetUVpos(GameObject Parent, int Num, int Index)
    {
        // This divides by the lesson's denominator rather than Num. The callers pass that same
        // value.
        float UVDistanceX = m_targetBorderX / m_DenominatorNumbers[m_currentTest];

        if (m_TargetUVPosIst.Count < Index + 1)
        {
            m_TargetUVPosIst.Add(new List<GameObject>());
        }

        // For example, rim width W and denominator 4 give holders at −3W/8, −W/8, W/8 and 3W/8.
        for (int Int = 0; Int < Num; Int++)
        {
            m_targetUVPos = new GameObject("TargetUVPos");

            m_targetUVPos.transform.parent = Parent.transform;
            // The first holder is centred in the leftmost slice. ArrangeTarget then steps the
            // others right by one slice width.
            m_targetUVPos.transform.localPosition = new Vector3(-m_targetBorderX / 2 + UVDistanceX / 2f, 0f, 0f);

            m_TargetUVPosIst[Index].Add(m_targetUVPos);
        }

        ArrangeTarget(m_TargetUVPosIst[Index], UVDistanceX, 0f, ArrangeType.OneRowRandomNumHorizontal);
    }

    /// <summary>
    /// Makes one textured slice per holder in Parent, so Num must not exceed Parent.Count. Slice
    /// Int shows column Int + 1 of the Num columns of the carve-up texture.
    /// </summary>
    private void InitTarget_UV(GameObject StartParent, List<GameObject> Parent, int Num, int Hierarchy)
    {
        for (int Int = 0; Int < Num; Int++)
        {
            m_InitTarget = Instantiate(m_InitTargetPrefab);
            m_InitTarget.name = "TargetUV";

            m_InitTarget.transform.parent = StartParent.transform;
            m_InitTarget.transform.localPosition = Vector3.zero;

            // Each slice is built from the part of the texture for its index, so a whole piece
            // looks continuous.
            SetTexture_UV(m_CarveUpTargetPrefab, m_InitTarget, Num, Int + 1, Set_UV_TextureType.Horizontal);

            m_InitTarget.GetComponent<Renderer>().sortingOrder = Hierarchy;

            // The slice is re-parented after sorting is set, which keeps its zero local offset
            // relative to StartParent.
            m_InitTarget.transform.parent = Parent[Int].transform;
        }
    }

    /// <summary>
    /// Builds Num side marks across one piece, from the left rim edge to the right one. For
    /// denominator 3 that is 4 marks W/3 apart, at −W/2, −W/6, W/6 and W/2 before the ends are
    /// nudged.
    /// </summary>
    private void InitTargetSide(GameObject Parent, int Num, bool IsShow)
    {
        m_CurrentTargetSideIst.Clear();

        for (int Int = 0; Int < Num; Int++)
        {
            m_TargetSide = Instantiate(m_TargetSidePrefab);
            m_TargetSide.name = "TargetSide";

            m_TargetSide.transform.parent = Parent.transform;
            m_TargetSide.transform.localPosition = new Vector3(-m_targetBorderX / 2f, 0f, 0f);

            // Whole pieces pass false and the fraction piece passes true. A wrong pick later turns
            // every mark on.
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

        // With one mark the spacing would divide by zero, so the full width is used instead.
        if (Num == 1)
        {
            ArrangeTarget(m_CurrentTargetSideIst, m_targetBorderX / Num, 0f, ArrangeType.OneRowRandomNumHorizontal);
        }
        else
        {
            ArrangeTarget(m_CurrentTargetSideIst, m_targetBorderX / (Num - 1), 0f, ArrangeType.OneRowRandomNumHorizontal);
        }

        // The end marks are nudged inward by half their width to sit inside the rim. This uses the
        // last created mark's bounds as the width for both.
        m_CurrentTargetSideIst[0].transform.localPosition = new Vector3(m_CurrentTargetSideIst[0].transform.localPosition.x + m_TargetSide.GetComponent<SpriteRenderer>().bounds.extents.x, m_CurrentTargetSideIst[0].transform.localPosition.y, m_CurrentTargetSideIst[0].transform.localPosition.z);
        m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition = new Vector3(m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition.x - m_TargetSide.GetComponent<SpriteRenderer>().bounds.extents.x, m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition.y, m_CurrentTargetSideIst[m_CurrentTargetSideIst.Count - 1].transform.localPosition.z);
    }

    /// <summary>
    /// Collects the active slice holders of every piece in list order. Holders hidden by
    /// InitFractionTarget are skipped, so the count equals the target in lesson pieces.
    /// </summary>
    private void StatisticsTargetUVNum(List<GameObject> Ist)
    {
        for (int Int = 0; Int < Ist.Count; Int++)
        {
            for (int Num = 0; Num < Ist[Int].transform.Find("Target").childCount; Num++)
            {
                if (Ist[Int].transform.Find("Target").GetChild(Num).gameObject.activeSelf)
                {
                    m_AllTargetUVIst.Add(Ist[Int].transform.Find("Target").GetChild(Num).gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Works like the one-row ArrangeTarget but moves only items 1 to FixedNum − 1, each from the
    /// one before. Item 0 is the anchor, and items at or past FixedNum are untouched. FixedNum must
    /// not exceed Ist.Count, and an empty list is ignored without a log.
    /// </summary>
    private void ArrangeFixedNumberTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int FixedNum)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:

                    for (int Int = 1; Int < FixedNum; Int++)
                    {
                        Ist[Int].transform.position = Ist[Int - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;

                case ArrangeType.OneRowRandomNumVertical:

                    for (int Int = 1; Int < FixedNum; Int++)
                    {
                        Ist[Int].transform.position = Ist[Int - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                    }
                    break;
            }
        }
    }
    // Figures of the specified group setting
    private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        if (Ist.Count > 0)
        {
            for (int Int = 1; Int < Ist.Count; Int++)
            {
                // A group gap is added before every SeveralGroup-th item after the first. For
                // example, with 3 that is before items 3, 6 and so on.
                if (Int == (Int / SeveralGroup) * SeveralGroup && Int > 1)
                {
                    Ist[Int].transform.position = Ist[Int - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1, 0, 0);
                }
                else
                {
                    Ist[Int].transform.position = Ist[Int - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// Lays a list out in rows, or columns, of Num. Each row's start is chained from the previous
    /// row's start, and each pass of the inner loop chains every later item after it.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:

                    // The number of rows is the ceiling of Count / Num. Each row's start is placed
                    // from the previous row's start, and the inner loop then lays out everything
                    // after it.
                    for (int Int = 0; Int < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); Int++)
                    {
                        if (Int * Num != 0)
                        {
                            // In the vertical mode the roles swap. Each column's start steps
                            // ObjdistanceX from the previous column's start, and the items in a
                            // column step by ObjdistanceY.
                            Ist[Int * Num].transform.position = Ist[Int * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        for (int Number = 1 + Int * Num; Number < Ist.Count; Number++)
                        {
                            Ist[Number].transform.position = Ist[Number - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                    }
                    break;

                case ArrangeType.MoreRowFixedNumHorizontal:

                    // For example, 4 pieces with Num 3 and spacing 5: pass 0 puts pieces 1 to 3 at
                    // 5, 10 and 15, and pass 1 moves piece 3 to 1.5 below piece 0. That leaves a
                    // row of three and a second row of one.
                    for (int Int = 0; Int < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); Int++)
                    {
                        if (Int * Num != 0)
                        {
                            Ist[Int * Num].transform.position = Ist[Int * Num - Num].transform.position + ObjdistanceY * new Vector3(0f, 1f, 0f);
                        }
                        for (int Number = 1 + Int * Num; Number < Ist.Count; Number++)
                        {
                            Ist[Number].transform.position = Ist[Number - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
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
    /// Chains each item from the one before, so item 0 stays where it is and acts as the anchor. An
    /// empty list only logs an error with its count.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int Int = 1; Int < Ist.Count; Int++)
                    {
                        Ist[Int].transform.position = Ist[Int - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;

                case ArrangeType.OneRowRandomNumVertical:
                    for (int Int = 1; Int < Ist.Count; Int++)
                    {
                        Ist[Int].transform.position = Ist[Int - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                    }
                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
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
                    else
                    {
                        if (Ist.Count % 2 == 0)
                        {
                            float ObjdistanceL = Objdistance / 2;

                            for (int Int = Ist.Count / 2 - 1; Int >= 0; Int--)
                            {
                                if (Int == Ist.Count / 2 - 1)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - ObjdistanceL, "time", 1, "easeType", iTween.EaseType.linear));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - ObjdistanceL, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    }

                                    ObjdistanceL += Objdistance;

                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Int], iTween.Hash("x", Ist[Int].transform.position.x - ObjdistanceL, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[Int].transform.localPosition = new Vector3(Ist[Int].transform.position.x - ObjdistanceL, Ist[Int].transform.position.y, Ist[Int].transform.position.z);
                                    }

                                    ObjdistanceL += Objdistance;
                                }
                            }

                            float ObjdistanceR = Objdistance / 2;

                            for (int Int = Ist.Count / 2; Int < Ist.Count; Int++)
                            {
                                if (Int == Ist.Count / 2)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + ObjdistanceR, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + ObjdistanceR, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                    }

                                    ObjdistanceR += Objdistance;

                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Int], iTween.Hash("x", Ist[Int].transform.position.x + ObjdistanceR, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[Int].transform.localPosition = new Vector3(Ist[Int].transform.position.x + ObjdistanceR, Ist[Int].transform.position.y, Ist[Int].transform.position.z);
                                    }

                                    ObjdistanceR += Objdistance;
                                }
                            }
                        }
                        else
                        {
                            float ObjdistanceL = Objdistance;

                            for (int Int = (Ist.Count) / 2 - 1; Int >= 0; Int--)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Int], iTween.Hash("x", base.transform.position.x - ObjdistanceL, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[Int].transform.localPosition = new Vector3(Ist[Int].transform.position.x - ObjdistanceL, Ist[Int].transform.position.y, Ist[Int].transform.position.z);
                                }

                                ObjdistanceL += Objdistance;
                            }

                            float ObjdistanceR = Objdistance;

                            for (int Int = (Ist.Count) / 2 + 1; Int < Ist.Count; Int++)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Int], iTween.Hash("x", base.transform.position.x + ObjdistanceR, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[Int].transform.localPosition = new Vector3(Ist[Int].transform.position.x + ObjdistanceR, Ist[Int].transform.position.y, Ist[Int].transform.position.z);
                                }

                                ObjdistanceR += Objdistance;
                            }
                        }
                    }
                    break;

                case ArrangeType.CentreArrangeVertical:

                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    else
                    {
                        if (Ist.Count % 2 == 0)
                        {
                            float ObjdistanceU = Objdistance / 2;

                            for (int Int = Ist.Count / 2 - 1; Int >= 0; Int--)
                            {
                                if (Int == Ist.Count / 2 - 1)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - ObjdistanceU, "time", 1, "easeType", iTween.EaseType.linear));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - ObjdistanceU, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    }

                                    ObjdistanceU += Objdistance;

                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Int], iTween.Hash("y", Ist[Int].transform.position.y - ObjdistanceU, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[Int].transform.localPosition = new Vector3(Ist[Int].transform.position.x, Ist[Int].transform.position.y - ObjdistanceU, Ist[Int].transform.position.z);
                                    }

                                    ObjdistanceU += Objdistance;
                                }
                            }

                            float ObjdistanceD = Objdistance / 2;

                            for (int Int = Ist.Count / 2; Int < Ist.Count; Int++)
                            {
                                if (Int == Ist.Count / 2)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + ObjdistanceD, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + ObjdistanceD, Ist[Ist.Count / 2].transform.position.z);
                                    }

                                    ObjdistanceD += Objdistance;

                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Int], iTween.Hash("y", (Ist[Int].transform.position.y + ObjdistanceD), "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[Int].transform.localPosition = new Vector3(Ist[Int].transform.position.x, Ist[Int].transform.position.y + ObjdistanceD, Ist[Int].transform.position.z);
                                    }

                                    ObjdistanceD += Objdistance;
                                }
                            }
                        }
                        else
                        {
                            float ObjdistanceU = Objdistance;

                            for (int Int = (Ist.Count) / 2 - 1; Int >= 0; Int--)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Int], iTween.Hash("y", base.transform.position.y - ObjdistanceU, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[Int].transform.localPosition = new Vector3(Ist[Int].transform.position.x, Ist[Int].transform.position.y - ObjdistanceU, Ist[Int].transform.position.z);
                                }

                                ObjdistanceU += Objdistance;
                            }

                            float ObjdistanceD = Objdistance;

                            for (int Int = (Ist.Count) / 2 + 1; Int < Ist.Count; Int++)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Int], iTween.Hash("y", base.transform.position.y + ObjdistanceD, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[Int].transform.localPosition = new Vector3(Ist[Int].transform.position.x, Ist[Int].transform.position.y + ObjdistanceD, Ist[Int].transform.position.z);
                                }

                                ObjdistanceD += Objdistance;
                            }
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
    /// Gives CurrentTarget a four-corner mesh that covers strip Index of Several equal strips of
    /// the texture sprite, sized by that sprite's bounds. Index counts from 1.
    /// </summary>
    private void SetTexture_UV(GameObject texture, GameObject CurrentTarget, float Several, int Index, Set_UV_TextureType Uv_Type)
    {
        // Reading .material gives this renderer its own material instance, so the texture, shader,
        // colour and queue set here affect only this slice.
        CurrentTarget.gameObject.GetComponent<Renderer>().material.mainTexture = texture.GetComponent<SpriteRenderer>().sprite.texture;

        Mesh m_mesh = new Mesh();

        Vector3[] vertices = new Vector3[4];
        Vector2[] uv = new Vector2[4];
        int[] triangles = new int[6];

        float sizeWidth = texture.GetComponent<SpriteRenderer>().bounds.size.x;
        float sizeHeight = texture.GetComponent<SpriteRenderer>().bounds.size.y;

        switch (Uv_Type)
        {
            case Set_UV_TextureType.Vertical:

                // One strip of 1/Several of the texture is cut out. For example, Index 2 of 4
                // covers UV 0.25 to 0.5, and the vertices match the same span so there is no
                // stretching.
                float DivVerticalMin = -sizeHeight / 2 + (Index - 1) * (sizeHeight / Several);
                float DivVerticalMax = -sizeHeight / 2 + Index * (sizeHeight / Several);

                vertices[0] = new Vector3(sizeWidth / 2, DivVerticalMin, 0);
                vertices[1] = new Vector3(-sizeWidth / 2, DivVerticalMin, 0);
                vertices[2] = new Vector3(-sizeWidth / 2, DivVerticalMax, 0);
                vertices[3] = new Vector3(sizeWidth / 2, DivVerticalMax, 0);

                float MaxValueVertical = Index * (1f / Several);
                float MinValueVertical = (Index - 1) * (1f / Several);

                uv[0] = new Vector2(1.0f, MinValueVertical);
                uv[1] = new Vector2(0.0f, MinValueVertical);
                uv[2] = new Vector2(0.0f, MaxValueVertical);
                uv[3] = new Vector2(1.0f, MaxValueVertical);

                break;

            // For example, Several 4 and Index 2 with width w give x from −w/4 to 0 and UV from
            // 0.25 to 0.5, so the strip sits where it would in the full texture.
            case Set_UV_TextureType.Horizontal:

                float DivHorizontalMin = -sizeWidth / 2 + (Index - 1) * (sizeWidth / Several);
                float DivHorizontalMax = -sizeWidth / 2 + Index * (sizeWidth / Several);

                vertices[0] = new Vector3(DivHorizontalMax, -sizeHeight / 2, 0);
                vertices[1] = new Vector3(DivHorizontalMin, -sizeHeight / 2, 0);
                vertices[2] = new Vector3(DivHorizontalMin, sizeHeight / 2, 0);
                vertices[3] = new Vector3(DivHorizontalMax, sizeHeight / 2, 0);

                float MaxValueHorizontal = Index * (1f / Several);
                float MinValueHorizontal = (Index - 1) * (1f / Several);

                uv[0] = new Vector2(MaxValueHorizontal, 0);
                uv[1] = new Vector2(MinValueHorizontal, 0);
                uv[2] = new Vector2(MinValueHorizontal, 1.0f);
                uv[3] = new Vector2(MaxValueHorizontal, 1.0f);

                break;
        }

        // Two triangles over the four corners make a quad.
        triangles[0] = 0;
        triangles[1] = 1;
        triangles[2] = 2;

        triangles[3] = 2;
        triangles[4] = 3;
        triangles[5] = 0;

        m_mesh.vertices = vertices;
        m_mesh.triangles = triangles;
        m_mesh.uv = uv;

        CurrentTarget.gameObject.GetComponent<MeshFilter>().mesh = m_mesh;

        // The shader is found by name at run time. SetColor writes its _MainColor property.
        CurrentTarget.gameObject.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
        // A high render queue keeps these slices drawn over the regular sprites.
        CurrentTarget.gameObject.GetComponent<Renderer>().material.renderQueue = 1000001;
    }

    /// <summary>
    /// Sets the _MainColor property on Obj's own material. The flicker coroutines use it to flash
    /// slices red and back to white.
    /// </summary>
    private void SetColor(GameObject Obj, Color color)
    {
        Obj.gameObject.GetComponent<Renderer>().material.SetColor("_MainColor", color);
    }

    /// <summary>
    /// Rebuilds the same test, because m_currentTest is not advanced, and turns the confirm button
    /// off. It does nothing during an animation.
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
    /// Tablet flow: "enter" on a scale or a tick previews it and arms the confirm button, and
    /// "down" on the confirm button commits the previewed choice.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":

                if (sender != p_iOSConfirmButton)
                {
                    // On tablets the first tap only previews a scale and arms the confirm button.
                    // The confirm press then commits it.
                    if (m_buttonName.transform.parent.name == "Scale" && !m_IsTypeReplace)
                    {
                        // Preview ticks go back to the start before they are laid out again, so a
                        // smaller denominator leaves none at older spots.
                        for (int Int = 0; Int < m_SelectSmallMarkIst.Count; Int++)
                        {
                            m_SelectSmallMarkIst[Int].transform.position = m_StartGoalDot.transform.position;
                        }

                        m_SelectScalePanel.SetActive(false);
                        // The panel is turned off and on again so that its text and layout refresh
                        // for the new choice.
                        m_CurrentDenominator = int.Parse(m_buttonName.name);
                        m_SelectScalePanel.SetActive(true);

                        m_SelectScalePanel.transform.Find("DenominatorText").GetComponent<TextMesh>().text = m_CurrentDenominator.ToString();

                        // m_CurrentDenominator is set here, at preview time, so the confirm press
                        // commits whichever scale was tapped last.
                        ArrangeSelectSmallMark(m_SelectSmallMarkIst, m_CurrentDenominator);

                        ChangeiOSConfirmButton(true);
                    }

                    // Update tracks a tapped tick, but the panel stays hidden and appears only on
                    // confirm.
                    if (m_buttonName.transform.parent.name == "SmallMark" && m_IsTypeReplace)
                    {
                        m_CurrentNumber = int.Parse(m_buttonName.name);

                        m_IndicatorDot.SetActive(true);
                        m_IsRefurbish_NumberPanel = true;
                        m_IsRefurbish_IndicatorDot = true;

                        ChangeiOSConfirmButton(true);
                    }
                }
                break;

            case "down":
                if (sender == p_iOSConfirmButton)
                {
                    // Commits the scale stored at the last tap: the panel fades out, ticks for
                    // that scale are made, and the ruler steps out after 1.5 s.
                    if (!m_IsTypeReplace)
                    {
                        m_SelectScalePanel.SetActive(true);
                        // The "omcompletetarget" key is misspelled, so iTween does not treat it as
                        // the oncomplete target.
                        iTween.ColorTo(m_SelectScalePanel, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_SelectScalePanel, "omcompletetarget", gameObject));
                        ProduceSmallMark();
                        // The ruler starts stepping after the panel fade.
                        Invoke("MoveSelectTarget", 1.5f);
                        // The flag blocks further input until MoveSelectTarget finishes all its
                        // steps.
                        m_duringAnimation = true;
                    }
                    else
                    {
                        // Refreshing is stopped and both objects are placed once, so the confirmed
                        // pick stays fixed during the animations.
                        m_IsRefurbish_NumberPanel = false;
                        m_IsRefurbish_IndicatorDot = false;

                        // The panel is shown at the pick and fades out after 0.5 s. Hide then
                        // turns it off and restores its alpha.
                        m_NumberPanel.SetActive(true);

                        RefurbishNumPanel(m_CurrentNumber);
                        RefurbishIndicatorDot(m_CurrentNumber);

                        iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", gameObject));

                        // Decides whether the pieces slide onto the line or are rejected at once.
                        // The slide path reaches JudgeResult, and the reject path calls
                        // InvokeFinish directly.
                        if (JudgeIsMove())
                        {
                            StartCoroutine(MoveTargetList(m_TargetIst, m_FristMoveTargetGoalDot));
                        }
                        else
                        {
                            for (int Int = 0; Int < m_AllTargetUVIst.Count; Int++)
                            {
                                StartCoroutine(ErrorUVFlicker(m_AllTargetUVIst[Int].transform.Find("TargetUV").gameObject, 0.25f));
                            }

                            for (int Index = 0; Index < m_TargetIst.Count; Index++)
                            {
                                for (int Number = 0; Number < m_TargetIst[Index].transform.Find("Side").childCount; Number++)
                                {
                                    // All side marks are shown on a wrong pick, so the child can
                                    // see the piece divisions as the pieces leave.
                                    m_TargetIst[Index].transform.Find("Side").GetChild(Number).gameObject.SetActive(true);
                                }
                            }

                            // Offset 0 sends every piece away in one row.
                            StartCoroutine(SelectScaleErrorMoveTargetList(m_TargetIst, m_ErrorGoalDot, 0));
                        }
                        m_duringAnimation = true;
                    }
                    // The confirm button is disarmed, so a second press cannot repeat the commit.
                    ChangeiOSConfirmButton(false);
                }
                break;
        }
    }

    /// <summary>
    /// Handles pointer events from every clickable object. After the shared checks it routes them
    /// to the tablet flow or to the desktop hover-and-click flow.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Every input is ignored while an animation runs.
        if (m_duringAnimation)
        {
            return;
        }

        // The base class handles its own buttons first and may set p_blocked, which stops the
        // rest.
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar buttons are handled only by the checks above.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // The confirm button is not kept as the last button, so the tablet confirm still reads the
        // tick or scale picked before it.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }

        // Tablets use the two-step tap and confirm flow instead of the hover flow below.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    // Hovering a scale shows its denominator and a preview without storing it.
                    // Only "down" sets m_CurrentDenominator.
                    if (m_buttonName.transform.parent.name == "Scale" && !m_IsTypeReplace)
                    {
                        m_SelectScalePanel.SetActive(true);

                        m_SelectScalePanel.transform.Find("DenominatorText").GetComponent<TextMesh>().text = (int.Parse(m_buttonName.name)).ToString();
                        ArrangeSelectSmallMark(m_SelectSmallMarkIst, int.Parse(m_buttonName.name));
                    }

                    // Hovering a tick starts tracking in Update, and the dot is shown at once.
                    if (m_buttonName.transform.parent.name == "SmallMark" && m_IsTypeReplace)
                    {
                        m_CurrentNumber = int.Parse(m_buttonName.name);

                        // On level 0 the panel follows the hover, while other levels show it only
                        // on click.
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
                    // Leaving a scale hides its preview and puts all preview ticks back at the
                    // start.
                    if (m_buttonName.transform.parent.name == "Scale" && !m_IsTypeReplace)
                    {
                        for (int Int = 0; Int < m_SelectSmallMarkIst.Count; Int++)
                        {
                            m_SelectSmallMarkIst[Int].transform.position = m_StartGoalDot.transform.position;
                        }

                        m_SelectScalePanel.SetActive(false);
                    }

                    // Leaving a tick stops tracking, so the panel and dot stay at the last tick.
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

                case "down":
                    // A click commits the hovered scale straight away, in the same way as the
                    // tablet confirm.
                    if (m_buttonName.transform.parent.name == "Scale" && !m_IsTypeReplace)
                    {
                        m_CurrentDenominator = int.Parse(m_buttonName.name);
                        m_SelectScalePanel.SetActive(true);
                        iTween.ColorTo(m_SelectScalePanel, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_SelectScalePanel, "omcompletetarget", gameObject));
                        ProduceSmallMark();
                        Invoke("MoveSelectTarget", 1.5f);
                        m_duringAnimation = true;
                    }

                    // A click commits the tick. Its name is parsed again, tracking stops, and the
                    // panel and dot are placed once before the same slide-or-reject branch as the
                    // tablet confirm.
                    if (m_buttonName.transform.parent.name == "SmallMark" && m_IsTypeReplace)
                    {
                        m_CurrentNumber = int.Parse(m_buttonName.name);
                        m_IsRefurbish_NumberPanel = false;
                        m_IsRefurbish_IndicatorDot = false;

                        m_NumberPanel.SetActive(true);

                        RefurbishNumPanel(m_CurrentNumber);
                        RefurbishIndicatorDot(m_CurrentNumber);

                        iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", gameObject));

                        if (JudgeIsMove())
                        {
                            StartCoroutine(MoveTargetList(m_TargetIst, m_FristMoveTargetGoalDot));
                        }
                        else
                        {
                            for (int Int = 0; Int < m_AllTargetUVIst.Count; Int++)
                            {
                                StartCoroutine(ErrorUVFlicker(m_AllTargetUVIst[Int].transform.Find("TargetUV").gameObject, 0.25f));
                            }

                            for (int Index = 0; Index < m_TargetIst.Count; Index++)
                            {
                                for (int Number = 0; Number < m_TargetIst[Index].transform.Find("Side").childCount; Number++)
                                {
                                    m_TargetIst[Index].transform.Find("Side").GetChild(Number).gameObject.SetActive(true);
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

    /// <summary>
    /// Decides whether the pieces slide onto the line. It does not decide whether the answer is
    /// right.
    /// </summary>
    private bool JudgeIsMove()
    {
        bool IsMove = false;
        // The target is counted in pieces of the lesson's own denominator. For example, 2 and 1/3
        // gives 2 * 3 + 1 = 7. JudgeResult reuses this value, so this method has to run before
        // JudgeResult is invoked.
        TempTargetNumber = m_IntegerTextNumbers[m_currentTest] * m_DenominatorNumbers[m_currentTest] + m_NumeratorNumbers[m_currentTest];

        // When the chosen spacing equals the lesson's denominator, the pieces always slide onto
        // the line. Whether the picked tick is right is decided later, in JudgeResult.
        if (m_CurrentDenominator == m_DenominatorNumbers[m_currentTest])        //分子是整数而分母刻度相同
        {
            IsMove = true;
        }
        else if (m_CurrentNumber * m_DenominatorNumbers[m_currentTest] == TempTargetNumber * m_CurrentDenominator)          // 通通，约分之后的分子等于被除数
        {
            // For example, a lesson of 2 and 1/2 is 5 halves. With spacing 4 and tick 10 picked,
            // 10 × 2 = 20 equals 5 × 4 = 20, so the pieces move even though the spacing differs.
            IsMove = true;
        }
        else
        {
            // Any other pick with a different spacing sends the pieces away without a judgement.
            IsMove = false;
        }

        return IsMove;
    }

    private void ProduceSmallMark()
    {
        // The pool gets m_CurrentDenominator * 3 + 1 ticks, because the line has 4 big marks and
        // so 3 whole units, plus the tick at zero. With a denominator of 4 that is 13 ticks, named
        // "0" to "12". The names are parsed back into m_CurrentNumber when a tick is clicked.
        for (int Int = 0; Int < (m_CurrentDenominator * 3 + 1); Int++)
        {
            m_SmallMarkTarget = Instantiate(m_SmallMarkTargetPrefab);
            m_SmallMarkTarget.name = Int.ToString();

            // Ticks go under the axis's SmallMark group, whose name the tick handlers check.
            m_SmallMarkTarget.transform.parent = m_SmallMarkGroup.transform;
            m_SmallMarkTarget.transform.localPosition = m_StartGoalDot.transform.position;

            // Each tick's hit box is one chosen step wide, and m_CurrentUnitLength is updated to
            // that step.
            Set_SmallMark_Trigger(m_SmallMarkTarget, m_CurrentDenominator);
            m_SmallMarkTarget.AddComponent<OnMouseAction>();

            m_SmallMarkIst.Add(m_SmallMarkTarget);
        }
    }

    private void MoveSelectTarget()
    {
        // Each call extends the ruler by one whole unit, until all 3 are laid out. It is called
        // again from the iTween callback, so the ticks appear step by step as the scale moves 5
        // units, which is one unit length with 4 big marks.
        m_MoveIndex++;

        if (m_MoveIndex < 4)
        {
            for (int Int = 0; Int < m_SmallMarkIst.Count; Int++)
            {
                // Every tick is reset to the start before each step, and then the first
                // m_CurrentDenominator × m_MoveIndex + 1 are chained from tick 0. With denominator
                // 3, steps 1, 2 and 3 show 4, 7 and 10 ticks, and the last step uses the whole
                // set.
                m_SmallMarkIst[Int].transform.position = m_StartGoalDot.transform.position;
            }

            // Showing m_CurrentDenominator * m_MoveIndex + 1 ticks reveals the line unit by unit.
            ArrangeFixedNumberTarget(m_SmallMarkIst, m_TargetChangeSizeX / m_CurrentDenominator, 0f, ArrangeType.OneRowRandomNumHorizontal, m_CurrentDenominator * m_MoveIndex + 1);

            // The scale moves 5 units right with each step, and its oncomplete calls this method
            // again. The first call comes from Invoke, so the fourth call ends the chain.
            iTween.MoveBy(m_SelectScale, iTween.Hash("x", 5, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveSelectTarget", "oncompletetarget", gameObject));
        }
        else
        {
            // After the last step the lesson becomes a tick-picking round on the new line, with
            // input allowed again.
            m_IndicatorDot.SetActive(true);

            m_IsTypeReplace = true;

            m_duringAnimation = false;

            m_SelectScale.SetActive(false);

            for (int Int = 0; Int < m_SelectSmallMarkIst.Count; Int++)
            {
                m_SelectSmallMarkIst[Int].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Called as an iTween oncomplete, with the faded object as its parameter.
    /// </summary>
    private void Hide(GameObject I)
    {
        I.SetActive(false);
        // Alpha is restored after hiding, so the object is visible if it is shown again.
        iTween.ColorTo(I, iTween.Hash("a", 1, "time", 0));
    }

    private void Set_Start_MoveTarget(GameObject Obj, int AscendNum)
    {
        // Sorting is raised while a piece moves so it is drawn above the others.
        // Set_End_MoveTarget must remove the same amount.
        Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder + AscendNum;

        for (int Int = 0; Int < Obj.transform.Find("Target").childCount; Int++)
        {
            // Every holder's TargetUV is raised, including holders hidden by InitFractionTarget,
            // so Set_End_MoveTarget lowers exactly the same renderers.
            Obj.transform.Find("Target").GetChild(Int).Find("TargetUV").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Target").GetChild(Int).Find("TargetUV").GetComponent<Renderer>().sortingOrder + AscendNum;
        }

        for (int Int = 0; Int < Obj.transform.Find("Side").childCount; Int++)
        {
            Obj.transform.Find("Side").GetChild(Int).GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Side").GetChild(Int).GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        }
    }

    /// <summary>
    /// Undoes Set_Start_MoveTarget by lowering the same renderers by AscendNum. Both calls must get
    /// the same value, which is 5 in the shown calls.
    /// </summary>
    private void Set_End_MoveTarget(GameObject Obj, int AscendNum)
    {
        for (int Int = 0; Int < Obj.transform.Find("Target").childCount; Int++)
        {
            Obj.transform.Find("Target").GetChild(Int).Find("TargetUV").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Target").GetChild(Int).Find("TargetUV").GetComponent<Renderer>().sortingOrder - AscendNum;
        }

        Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().sortingOrder - AscendNum;

        for (int Int = 0; Int < Obj.transform.Find("Side").childCount; Int++)
        {
            Obj.transform.Find("Side").GetChild(Int).GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Side").GetChild(Int).GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        }
    }

    /// <summary>
    /// Waits 1 s, then moves the pieces from Offset on into a row that starts half a rim width
    /// right of the error spot, one rim width apart, all with the same 1 s delay. With Offset 0 and
    /// three pieces they land at x + W/2, x + 3W/2 and x + 5W/2.
    /// </summary>
    private IEnumerator SelectScaleErrorMoveTargetList(List<GameObject> Ist, GameObject Target, int Offset)
    {
        yield return new WaitForSeconds(1f);

        float TempOffsetX = 0f;

        TempOffsetX = m_targetBorderX / 2f;
        m_delayTime = 1f;

        for (int Int = Offset; Int < Ist.Count; Int++)
        {
            if (Int == Ist.Count - 1)
            {
                // Only the last piece triggers InvokeFinish, so Finish runs once.
                iTween.MoveTo(Ist[Int], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + (Int - Offset) * m_targetBorderX + TempOffsetX, m_ErrorGoalDot.transform.position.y, 0f),
                                                        "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[Int], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + (Int - Offset) * m_targetBorderX + TempOffsetX, m_ErrorGoalDot.transform.position.y, 0f),
                                                        "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack));
            }
        }
    }

    /// <summary>
    /// Sends the surplus slice holders, from index Offset on, to the error spot in a row one slice
    /// width apart. For denominator 4 and rim width W, the first lands W/8 right of the spot and
    /// each next one W/4 further.
    /// </summary>
    private IEnumerator ErrorMoveTargetList(List<GameObject> Ist, GameObject Target, int Offset)
    {
        yield return new WaitForSeconds(1f);

        float TempOffsetX = 0f;

        // These are single slices, so they are spaced by one slice width and scaled back from the
        // line scale.
        TempOffsetX = m_targetBorderX / m_DenominatorNumbers[m_currentTest] / 2;
        m_delayTime = 0.7f;

        for (int Int = Offset; Int < Ist.Count; Int++)
        {
            // The delays are staggered 0.3 s apart, starting at 1 s.
            m_delayTime += 0.3f;

            if (Int == Ist.Count - 1)
            {
                iTween.MoveTo(Ist[Int], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + (Int - Offset) * m_targetBorderX / m_DenominatorNumbers[m_currentTest] + TempOffsetX, m_ErrorGoalDot.transform.position.y, 0f),
                                                        "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack));

                // Holders sit under pieces scaled by m_TargetChangeScale, so scaling them by its
                // inverse returns each slice to its size at scale 1. Only the last scale call
                // triggers InvokeFinish.
                iTween.ScaleTo(Ist[Int], iTween.Hash("scale", new Vector3(1f / m_TargetChangeScale, 1f / m_TargetChangeScale, 1f / m_TargetChangeScale),
                                                        "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[Int], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + (Int - Offset) * m_targetBorderX / m_DenominatorNumbers[m_currentTest] + TempOffsetX, m_ErrorGoalDot.transform.position.y, 0f),
                                                        "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack));

                iTween.ScaleTo(Ist[Int], iTween.Hash("scale", new Vector3(1f / m_TargetChangeScale, 1f / m_TargetChangeScale, 1f / m_TargetChangeScale),
                                                        "time", 1, "delay", m_delayTime, "easetype", iTween.EaseType.easeInBack));
            }
        }
    }


    /// <summary>
    /// Starts 1 s after the commit, then sends each piece 0.5 s after the one before to the staging
    /// point, one scaled rim width further per index, and shrinks it to line scale on the way.
    /// </summary>
    private IEnumerator MoveTargetList(List<GameObject> Ist, GameObject Target)
    {
        yield return new WaitForSeconds(1f);

        m_delayTime = 0f;

        for (int Int = 0; Int < Ist.Count; Int++)
        {
            if (Int == 0)
            {
                m_delayTime += 0.5f;
                // Raised by 5 sorting orders while moving. AgainMove lowers them by 5 when the
                // piece drops.
                Set_Start_MoveTarget(Ist[Int], 5);
                // Pieces start 0.5 s apart. Each lands one scaled width further along, and
                // AgainMove then drops it onto the line at the same offset.
                iTween.MoveTo(Ist[Int], iTween.Hash("position", Target.transform.position ,"time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear, "oncomplete", "AgainMove", "oncompleteparams", Int, "oncompletetarget", gameObject));
                // AgainMove receives the index through oncompleteparams and uses it to find the
                // piece in m_TargetIst.
                iTween.ScaleTo(Ist[Int], iTween.Hash("scale", new Vector3(m_TargetChangeScale, m_TargetChangeScale, m_TargetChangeScale), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear));
            }
            else
            {
                m_delayTime += 0.5f;
                Set_Start_MoveTarget(Ist[Int], 5);
                iTween.MoveTo(Ist[Int], iTween.Hash("position", Target.transform.position + Int * m_targetBorderX * m_TargetChangeScale * new Vector3(1f, 0f, 0f), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear, "oncomplete", "AgainMove", "oncompleteparams", Int, "oncompletetarget", gameObject));
                iTween.ScaleTo(Ist[Int], iTween.Hash("scale", new Vector3(m_TargetChangeScale, m_TargetChangeScale, m_TargetChangeScale), "time", 0.5f, "delay", m_delayTime, "easetype", iTween.EaseType.linear));
            }
        }
    }

    private void AgainMove(int I)
    {
        // Indices below the integer count are whole pieces, which always settle onto the line. The
        // fraction piece is last in the list and is checked separately.
        if (I < m_IntegerTextNumbers[m_currentTest])
        {
            if (I == 0)
            {
                Set_End_MoveTarget(m_TargetIst[I], 5);
                iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position,
                                                    "time", 0.3f, "easetype", iTween.EaseType.linear));
            }
            else
            {
                Set_End_MoveTarget(m_TargetIst[I], 5);
                iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position + I * m_targetBorderX * m_TargetChangeScale * new Vector3(1f, 0f, 0f),
                                                    "time", 0.3f, "easetype", iTween.EaseType.linear));
            }

            // JudgeResult is scheduled from the callback of the last piece only, so it runs once
            // after every slide has been queued.
            if (I == m_TargetIst.Count - 1)
            {
                Invoke("JudgeResult", 1f);
            }
        }
        else
        {
            // The child count of "Target" equals the lesson's denominator, because one slice
            // holder is built per piece.
            int NumeratorTemp = m_TargetIst[I].transform.Find("Target").childCount;

            if (m_CurrentDenominator == NumeratorTemp) //分子是整数而分母刻度相同
            {
                // The fraction piece lands right after the whole pieces. Once it stops,
                // HideNumeratorTargetRim fades its rim and spare side marks.
                Set_End_MoveTarget(m_TargetIst[I], 5);
                iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position + I * m_targetBorderX * m_TargetChangeScale * new Vector3(1f, 0f, 0f),
                                                            "time", 0.3f, "easetype", iTween.EaseType.linear, "oncomplete", "HideNumeratorTargetRim", "oncompleteparams", m_TargetIst[I], "oncompletetarget", gameObject));

                if (I == m_TargetIst.Count - 1)
                {
                    Invoke("JudgeResult", 1f);
                }
            }
            else if (m_CurrentNumber % m_CurrentDenominator * m_DenominatorNumbers[m_currentTest] == m_NumeratorNumbers[m_currentTest] * m_CurrentDenominator)  // 通通，约分之后的分子等于被除数
            {
                // For example, a lesson of 1 and 2/4 with spacing 2 and tick 3 gives 3 % 2 × 4 =
                // 4, which equals 2 × 2 = 4. The fractional part of the pick matches, so the piece
                // slides.
                Set_End_MoveTarget(m_TargetIst[I], 5);
                iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", m_FristTargetGoalDot.transform.position + I * m_targetBorderX * m_TargetChangeScale * new Vector3(1f, 0f, 0f),
                                                            "time", 0.3f, "easetype", iTween.EaseType.linear, "oncomplete", "HideNumeratorTargetRim", "oncompleteparams", m_TargetIst[I], "oncompletetarget", gameObject));

                if (I == m_TargetIst.Count - 1)
                {
                    Invoke("JudgeResult", 1f);
                }
            }
            else
            {
                // The fractional part of the pick does not match, so its slices flash, the test is
                // marked wrong, and after 1.5 s the piece returns to the error spot at scale 1.
                // JudgeResult is not scheduled on this path.
                for (int Index = 0; Index < m_TargetIst[I].transform.Find("Target").childCount; Index++)
                {
                    StartCoroutine(ErrorUVFlicker(m_TargetIst[I].transform.Find("Target").GetChild(Index).Find("TargetUV").gameObject, 0.25f));
                }

                m_currentTestIsCorrect = false;

                iTween.MoveTo(m_TargetIst[I], iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x + m_targetBorderX / 2f, m_ErrorGoalDot.transform.position.y, 0),
                                                        "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "Oncompletetarget", gameObject));
                iTween.ScaleTo(m_TargetIst[I], iTween.Hash("scale", Vector3.one, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// Fades the landed fraction piece's rim and every side mark except the one at the numerator
    /// index, and hides each when its fade ends. With numerator 3 of 4, marks 0, 1, 2 and 4 fade
    /// and mark 3 stays.
    /// </summary>
    private void HideNumeratorTargetRim(GameObject Obj)
    {
        int Temp = 0;

        iTween.ColorTo(Obj.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", Obj.transform.Find("Rim").gameObject, "oncompletetarget", gameObject));

        for (int Index = 0; Index < Obj.transform.Find("Side").childCount; Index++)
        {
            if (Index != m_NumeratorNumbers[m_currentTest])
            {
                iTween.ColorTo(Obj.transform.Find("Side").GetChild(Index).gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", Obj.transform.Find("Side").GetChild(Index).gameObject, "oncompletetarget", gameObject));
            }
            else
            {
                Temp = Index;
            }
        }

        // The side mark at the numerator index stays visible and is re-parented under the last
        // filled slice, so it moves with that slice. A numerator of 0 would make this index -1,
        // but that never happens because the fraction piece is built only when the numerator is at
        // least 1.
        Obj.transform.Find("Side").GetChild(Temp).parent = Obj.transform.Find("Target").GetChild(Temp - 1).transform;
    }

    /// <summary>
    /// Shows the panel again, raised 0.5 from where it faded out, and ends the test in one of three
    /// ways.
    /// </summary>
    private void JudgeResult()
    {
        m_NumberPanel.SetActive(true);
        m_NumberPanel.transform.position = new Vector3(m_NumberPanel.transform.position.x, m_NumberPanel.transform.position.y + 0.5f, 0f);

        // The same cross-multiplied comparison decides three cases: an exact match, a pick short
        // of the target, or a pick past it.
        if (m_CurrentNumber * m_DenominatorNumbers[m_currentTest] == TempTargetNumber * m_CurrentDenominator)
        {
            m_currentTestIsCorrect = true;
            // An exact match ends straight away through InvokeFinish, which adds its own 0.5 s
            // pause.
            Invoke("InvokeFinish", 0);
        }
        else if (m_CurrentNumber * m_DenominatorNumbers[m_currentTest] < TempTargetNumber * m_CurrentDenominator)
        {
            m_currentTestIsCorrect = false;

            // A and B split the picked tick into a whole piece index and a leftover part, in the
            // lesson's denominator. They are used only to reveal the side mark of the piece where
            // the pick falls.
            int A = m_CurrentNumber / m_DenominatorNumbers[m_currentTest];
            // For example, a target of 2 and 1/3 is 7 thirds. A pick of 5 thirds gives 15 < 21,
            // with A = 1 and B = 2, so side mark 2 of piece 1 is shown and slices 5 and 6 leave.
            int B = m_CurrentNumber % m_DenominatorNumbers[m_currentTest];

            // A pick inside the first piece reveals no side mark.
            if (A > 0)
            {
                m_TargetGroup.transform.GetChild(A).Find("Side").GetChild(B).gameObject.SetActive(true);
            }

            // Every active slice from the picked count onward counts as surplus. These slices
            // flash and slide to the error spot. This relies on m_AllTargetUVIst holding one slice
            // per unit of the lesson's denominator, in order.
            for (int Int = m_CurrentNumber; Int < m_AllTargetUVIst.Count; Int++)
            {
                StartCoroutine(ErrorUVFlicker(m_AllTargetUVIst[Int].transform.Find("TargetUV").gameObject, 0.25f));
            }

            // Holders before index m_CurrentNumber stay on the line. ErrorMoveTargetList calls
            // InvokeFinish after the last one moves.
            StartCoroutine(ErrorMoveTargetList(m_AllTargetUVIst, m_ErrorGoalDot, m_CurrentNumber));
        }
        else if (m_CurrentNumber * m_DenominatorNumbers[m_currentTest] > TempTargetNumber * m_CurrentDenominator)
        {
            // For a pick past the target, the dot flashes its Error child, then moves to the error
            // spot at three times its size and calls InvokeFinish.
            m_currentTestIsCorrect = false;

            StartCoroutine(ErrorFlicker(m_IndicatorDot.gameObject, 0.25f));

            // The dot's height is set to three half-heights of its Idle sprite above the ground,
            // which matches its half height after tripling.
            iTween.MoveTo(m_IndicatorDot, iTween.Hash("position", new Vector3(m_ErrorGoalDot.transform.position.x, m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + m_IndicatorDot.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y * 3f, 0f),
                                                    "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(m_IndicatorDot, iTween.Hash("scale", new Vector3(3f, 3f, 3f), "time", 1, "delay", 1, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
        }
    }

    private IEnumerator ErrorUVFlicker(GameObject Obj, float FlickerTime)
    {
        // The start is held for 0.5 s so the flashing begins after the pick is shown.
        yield return new WaitForSeconds(0.5f);
        // Two red flashes, ending white. With 0.25 s the whole sequence takes 0.5 + 3 × 0.25 =
        // 1.25 s.
        SetColor(Obj, Color.red);
        yield return new WaitForSeconds(FlickerTime);
        SetColor(Obj, Color.white);
        yield return new WaitForSeconds(FlickerTime);
        SetColor(Obj, Color.red);
        yield return new WaitForSeconds(FlickerTime);
        SetColor(Obj, Color.white);
    }

    /// <summary>
    /// Turns Obj's child named Error on and off twice, ending hidden, so Obj must have such a
    /// child.
    /// </summary>
    private IEnumerator ErrorFlicker(GameObject Obj, float FlickerTime)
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
    /// Each path that ends a test calls this method to reach Finish.
    /// </summary>
    private void InvokeFinish()
    {
        // There is a short pause before the result is shown.
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// Shows the player and reports the result. A correct answer advances m_currentTest and passes
    /// the progress, such as 3 / 7 ≈ 0.43 after the third test; a wrong one places the beacon at
    /// the error spot.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            // The test count moves on only when the answer is correct, so a failed test is
            // repeated after a redo.
            m_currentTest++;

            float fillAmount = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(fillAmount);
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
    /// Moves the beacon onto the error spot, where the rejected items were sent.
    /// </summary>
    private void FailedEffect()
    {
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }

    /// <summary>
    /// Destroys every per-test object and empties every list. Unity defers Destroy until after the
    /// current update, while the lists are cleared at once.
    /// </summary>
    private void ClearALLTarget()
    {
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

        // This list must be emptied, because InitTargetUVpos appends a row only when Index is past
        // the last row, so stale rows would receive the new holders.
        m_TargetUVPosIst.Clear();
    }

    protected override void NewTest()
    {
        // Objects are destroyed and lists cleared before the state is reset. BuildSectionUI
        // appends to these lists, so stale entries would shift the indices.
        ClearALLTarget();

        // m_CurrentDenominator returns to 0, and BuildSectionUI sets it again only on fixed-scale
        // levels.
        m_CurrentNumber = 0;
        m_CurrentDenominator = 0;
        m_MoveIndex = 0;
        m_CurrentUnitLength = 0;
        m_delayTime = 0;

        // Recomputed by CalculateTargetScale during BuildSectionUI.
        m_TargetChangeSizeX = 0;
        m_TargetChangeScale = 0;

        m_duringAnimation = false;

        m_IsRefurbish_NumberPanel = false;
        m_IsRefurbish_IndicatorDot = false;

        // BuildSectionUI sets this back to true on fixed-scale levels.
        m_IsTypeReplace = false;

        m_currentTestIsCorrect = false;

        // The per-test arrays are not redrawn, so a redo rebuilds the same numbers for the same
        // m_currentTest.
        BuildSectionUI();
    }
}
