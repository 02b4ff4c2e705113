/*
 * Runs a seven-test geometry exercise in which the learner measures a shape's perimeter with a
 * ruler or typed number, or covers its area with chosen unit squares. Start loads the prefabs,
 * sets their fonts and picks each test's shape, mode and button order, then BuildSectionUI and
 * InvokeType build the scene for the test at m_currentTest. Input arrives through MouseActions
 * (hover and click on desktop, tap then confirm on tablets) and a double-click in OnGUI, and it
 * leaves the answer in Num or m_buttonNumber. The answer is played out by chains of iTween
 * oncomplete, Invoke and coroutine callbacks that share this class's fields. These chains judge it
 * against m_perimeterNum or m_AreaNum, and every ending reaches InvokeFinish and then Finish,
 * which reports to the base class. NewTest tears the test down with ClearALLTarget, resets the
 * flags and rebuilds, so each step must run in the order shown.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Vectrosity;
using Random = UnityEngine.Random;
using Type = System.Type;
using System;
using System.Reflection;


/// <summary>
/// Subclass of SectionManager that supplies its hooks for asset loading, variable setup, scene
/// building, mouse handling and new tests, and uses base fields such as p_assetBundle, p_player,
/// p_statusBar, p_redo, p_iOSConfirmButton, p_beaconMiddle and p_blocked. Most later steps are
/// reached through method names passed as strings to iTween, Invoke or as callbacks, so renaming a
/// method here means renaming every string that names it.
/// </summary>
public class AreaSelectManager : SectionManager
{
    //----------【测试部分变量】-----------
    int m_maxTest = 7;
    //----------【游戏部分变量】-----------
    private enum ArrangeType
    {
        /// <summary>
        /// The two single-row layouts are handled by the four-argument ArrangeTarget, the two
        /// centred ones by CentreArrangeTarget and the two multi-row ones by the six-argument
        /// ArrangeTarget; a value passed to a method with no case for it leaves the list as it was.
        /// </summary>
        OneRowRandomNumHorizontal,//正整数水平排列在一排（由左到右）
        OneRowRandomNumVertical,//正整数垂直排列在一排（由下到上）
        CentreArrangeHorizontal,//水平居中排列
        CentreArrangeVertical,//垂直居中排列
        MoreRowFixedNumHorizontal,//多行定数水平排列（算列不算行）(从左上角开始依次往右方排列，排满一行就在上一行的下方依次往右排)
        MoreRowFixedNumVertical,//多行定数垂直排列（算列不算行）
    }

    /// <summary>
    /// Object from the latest mouse event other than the confirm button. The input branches,
    /// ButtonClick and ClickBackspace read its name, its parent's name and its children, so any
    /// object that reaches those branches needs a parent.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// The learner's answer as a count: the number in a square's name for area selection, or tens ×
    /// 10 + ones from the digit pad. TidyRightTarget and EndJudge compare it with the expected
    /// answer, and HideUnnecessaryTarget uses it as the first index of the squares left unchosen.
    /// </summary>
    private int m_buttonNumber = 0;
    /// <summary>
    /// Filled from the pressed button's Number label while m_IsStartOneNum is true, then combined
    /// in ButtonClick.
    /// </summary>
    private int m_buttonOneNumber = 0;//判断操作个位
    /// <summary>
    /// Filled from the first digit press; a zero here makes ButtonClick show the finished number
    /// with a leading zero.
    /// </summary>
    private int m_buttonTenNumber = 0;//判断操作十位
    private int m_ClickNumber = 0;//判断点击按钮次数（点击一次只能按下一个数且只能是按照先十位再个位的方式点击）
    /// <summary>
    /// These six flags record what the tablet confirm button would commit. Each place that sets one
    /// clears the others first, and only the perimeter, area and volume flags are tested, in the
    /// confirm branch of iOSMouseActions.
    /// </summary>
    private bool m_ISNUMBERBUTTON = false;
    private bool m_BACKSPACE = false;
    private bool m_TYPEBUTTON = false;
    private bool m_ISPREIMTER = false;
    private bool m_ISAREA = false;
    private bool m_ISVOLUME = false;
    /// <summary>
    /// Tablet press target. It is set on "down" and compared on "up" and "exit", so a release or a
    /// slide-off acts only on the object that was pressed.
    /// </summary>
    private GameObject m_IsClickButton;
    /// <summary>
    /// Ruler reading in length units, from 0 to 25 while dragging. In typed perimeter tests
    /// ButtonClick sets it to the typed number. Comparisons round it with Mathf.RoundToInt, and
    /// NewTest resets it to 0.
    /// </summary>
    private float Num = 0f;//定义当前得到的数值变量
    
    //--------【进度条】---------
    float m_TextSpacing = 0.55f;//数字之间的间距(必须留意字体大小比较)

    //--------【关卡情况】--------
    private int m_currentLevel = 0;//当前级别
    /// <summary>
    /// Index into every per-test array. Finish is the only place that raises it, and only on a
    /// correct answer, so a failed or redone test is rebuilt with the same shape and mode.
    /// </summary>
    private int m_currentTest = 0;//当前测试
    /// <summary>
    /// Result of the current test, set by RelativeTimeShrink for perimeter or by EndJudge for area,
    /// and read by Finish. RedoCurrentTest clears it.
    /// </summary>
    private bool m_currentTestIsCorrect = false;
    /// <summary>
    /// Input lock while a committed answer plays out: MouseActions and RedoCurrentTest return at
    /// once while it is true. The commit paths set it, and only NewTest clears it.
    /// </summary>
    private bool m_duringAnimation = false;
    /// <summary>
    /// Per-test task kind, filled in InitGameVariables and read by InvokeType, InitTopPanel,
    /// InitEquation, InitEquationDot, the judging methods and OnGUI.
    /// </summary>
    private int[] m_LevelTypes;
    /// <summary>
    /// Per-test input mode: 1 is the ruler for perimeter or the square grid for area, and 2 is the
    /// two-digit pad. InitTopPanel, EndJudge and AreaMeasureRight also have branches for 3.
    /// </summary>
    private int[] m_OperateTypes;
    /// <summary>
    /// Per-test shuffled order of the type-button templates, read by InitSelectTypeButton. Each
    /// list holds every index below m_SelectButtonTypeMax exactly once.
    /// </summary>
    private List<int>[] m_SelectTypes;
    /// <summary>
    /// Per-test side count, 3 or 4, for perimeter tests; area tests leave it at 0.
    /// </summary>
    private int[] m_TargetTypes;
    /// <summary>
    /// Per-test index into the shape template list for that test's kind. The draw loops in
    /// InitGameVariables keep neighbouring entries different.
    /// </summary>
    private int[] m_Objects;
    /// <summary>
    /// Scratch value for the draw loops in InitGameVariables.
    /// </summary>
    private int m_ObjectsTemp;
    /// <summary>
    /// Set to 1 when a ruler-based perimeter test is built; OnGUI needs this before a double-click
    /// can confirm.
    /// </summary>
    private int m_CurrentOperateTypes;
    /// <summary>
    /// Number of type buttons, which is also the length of each m_SelectTypes list.
    /// InitSelectTypeButton indexes m_SelectButtonTypeIst with every value below it, so that
    /// template list needs at least this many children.
    /// </summary>
    private int m_SelectButtonTypeMax = 2;

    //--------【画线计数】--------
    private int m_countDotCound = 0;//判断画线次数
    /// <summary>
    /// SetMoveLine sets m_addLine when the point list reaches this count. For a triangle the list
    /// is [c0, c0] at the start, [c0, c1, c1] at corner 1 and [c0, c1, c2, c2] at corner 2, and
    /// then only the last point runs back to c0.
    /// </summary>
    private int m_linePosCound = 0;//线的有效点的数量
    /// <summary>
    /// AddStartMoveDot raises it by one at the first leg's start and at each corner, and
    /// MeasureLineMoveAfter resets it to 0. LineTween chooses the leg from it.
    /// </summary>
    private int m_countDot = 0;//当前画线人接触dot数
    /// <summary>
    /// Seconds a trace of the whole perimeter would take. Each leg gets side ÷ perimeter of this
    /// time, so for sides 3, 4 and 5 (perimeter 12) the legs last 1.25, about 1.67 and about 2.08
    /// seconds.
    /// </summary>
    private float m_drawLineTime = 5f;

    /// <summary>
    /// Vectrosity line for the traced path. SetLine makes a new one for each trace and
    /// ClearALLTarget destroys it. Its points are in this object's local space because
    /// drawTransform is this transform.
    /// </summary>
    private VectorLine m_line;
    /// <summary>
    /// Colour given to each new trace line in SetLine.
    /// </summary>
    private Color32 m_LineColor = new Color32((byte)228, (byte)0, (byte)255, (byte)255);
    private Color32 m_VolumeTragetColor = new Color32((byte)228, (byte)0, (byte)255, (byte)255);
    private Color32 m_TopPanelTypeColor = new Color32((byte)60, (byte)120, (byte)210, (byte)255);
    private Color32 m_ErrorColor = new Color32((byte)255, (byte)68, (byte)68, (byte)255);
    /// <summary>
    /// Diagonal step between items in a row, passed by the four-argument InitTargetDot to
    /// ArrangeVolumeTarget.
    /// </summary>
    private Vector2 m_VolumeArrangeOffset = new Vector2(0.23f, 0.41f);
    /// <summary>
    /// Set once every corner point is in the line, so SetMoveLine stops appending points; SetLine
    /// clears it for the next trace.
    /// </summary>
    bool m_addLine = false;
    /// <summary>
    /// SetMoveLine does nothing unless this is true. MeasureLineMoveAfter sets it when a trace
    /// starts, and GreaterThan and NewTest clear it, which freezes the drawn line where it is.
    /// </summary>
    bool m_IsLine = false;
    /// <summary>
    /// One-shot request from AddStartMoveDot for SetMoveLine to append the current line position;
    /// SetMoveLine clears it when it appends.
    /// </summary>
    bool m_IsAdd = false;
    /// <summary>
    /// When set, SetMoveLine removes the duplicated first point. The local variable with the same
    /// name in InitGameVariables is a separate variable and does not change this field.
    /// </summary>
    bool m_IsRepeat = false;
    /// <summary>
    /// True once a ruler answer is confirmed; Update then stops moving the ball and the blue line.
    /// NewTest clears it.
    /// </summary>
    bool m_IsMDoubleClick = false;
    /// <summary>
    /// Set by DoubleClickAfter. OnGUI accepts a double-click only while it is false, so each test
    /// confirms at most once.
    /// </summary>
    bool m_IsAllowDoubleClick = false;

    //--------【测量比较大小】--------
    bool m_IsLessLine = true;

    /// <summary>
    /// Digit-entry state: m_IsStartOneNum is false while the tens digit is awaited and true for the
    /// ones digit, and ButtonClick sets m_IsStartTenNum once both digits are in. NewTest resets all
    /// four.
    /// </summary>
    bool m_IsStartOneNum = false, m_IsStartTenNum = false, m_IsBUTTON = false, m_IsBACKSPACE = false;
    
    //------------预设体------------
    [Header("预设体")]
    private GameObject m_TextMeshPrefab;
    /// <summary>
    /// Every prefab field is filled by LoadAssetBundle. InitAllfont rewrites fonts on several
    /// prefabs before any copy is made, so every instance made later already has the right font.
    /// </summary>
    private GameObject m_fixRulerPrefab;
    private GameObject m_MonsterPrefab;
    private GameObject m_MonsterTweenPrefab;
    private GameObject m_measureBallPrefab;
    private GameObject m_measureLinePrefab;
    private GameObject m_GroundPrefab;
    private GameObject m_perimeterFunctionGotPrefab;
    private GameObject m_perimeterQuadrilateralPrefab;
    private GameObject m_perimeterTrilateralPrefab;
    private GameObject m_AreaQuadrilateralPrefab;
    private GameObject m_AreaSelectTargetPrefab;
    private GameObject m_SelectButtonTypePrefab;
    private GameObject m_VolumeQuadrilateralPrefab;
    private GameObject m_VolumeSelectTargetPrefab;
    private GameObject m_TopPanelPrefab;
    private GameObject m_PerimeterTenFillPrefab;
    private GameObject m_PerimeterTenSelectButtonPrefab;
    private GameObject m_EquationTypePrefab;
    private GameObject m_NumberPanelPrefab;
    private GameObject m_TargetDotPrefab;
    /// <summary>
    /// Most recent dot made by InitTargetDot; m_TargetDotIst keeps the full set.
    /// </summary>
    private GameObject m_TargetDot;

    //--------【游戏物体】--------
    private GameObject m_TextMesh;
    /// <summary>
    /// Per-test equation container instantiated from the prefab. m_equation is the one child that
    /// matches the test kind, and ClearALLTarget destroys the container.
    /// </summary>
    private GameObject m_EquationType;
    private GameObject m_perimeterGround;
    /// <summary>
    /// Made once in InitBackGround and never destroyed by ClearALLTarget. The goal dots are its
    /// children, and InitEquationDot parents each test's equation slot dots under it.
    /// </summary>
    private GameObject m_perimeterFunctionGot;
    private GameObject m_fixRuler;
    private GameObject m_Monster;
    private GameObject m_measureLine;
    private GameObject m_measureBall;
    /// <summary>
    /// These point into the current m_measureTarget: BlackDot holds the corners, Region the fill,
    /// Figure the side labels, and m_perimeterTarget the outline. ClearALLTarget destroys the
    /// target, so they are set again for each test.
    /// </summary>
    private GameObject m_perimeterBlackDot;
    private GameObject m_perimeterRegion;
    private GameObject m_perimeterFigure;
    private GameObject m_perimeterTarget;
    private GameObject m_ball;
    /// <summary>
    /// BlueLine child of the measure line. Its x scale shows the length still available at 0.5 per
    /// unit, so 10 units is a scale of 5.
    /// </summary>
    private GameObject m_blueLine;
    /// <summary>
    /// Readout text under the measure ball; in ruler mode the result text m_measureFigure is
    /// parented to it.
    /// </summary>
    private GameObject m_fixRulerText;
    /// <summary>
    /// Floating count label shown above the square under the pointer; m_NumberPanelText is its Text
    /// child.
    /// </summary>
    private GameObject m_NumberPanel;
    private GameObject m_NumberPanelText;
    /// <summary>
    /// Digit pad and its two entry boxes, made only in two-digit mode; ButtonClick and
    /// ClickBackspace switch their children on and off.
    /// </summary>
    private GameObject m_PerimeterSelectButton;
    private GameObject m_PerimeterFill;
    private GameObject m_SelectOneText;
    /// <summary>
    /// Text showing the typed answer: it holds the tens digit after the first press and the whole
    /// number after the second. ClickBackspace destroys it.
    /// </summary>
    private GameObject m_SelectTenText;
    /// <summary>
    /// ButtonManager child whose children are the digit buttons. m_selectButtonChildIst caches them
    /// in child order, and that order decides which four stay usable for the tens digit.
    /// </summary>
    private GameObject m_selectButtonManager;
    private GameObject m_buttonText;
    private GameObject m_buttonArrows;
    private GameObject m_buttonBackspace;
    /// <summary>
    /// Left and right entry boxes. The left one is hidden once the tens digit is shown, and the
    /// right one's Show marker appears when the ones digit is awaited.
    /// </summary>
    private GameObject m_tenFillLift;
    private GameObject m_tenFillRight;
    /// <summary>
    /// Ground strip reused across tests. BuildSectionUI lowers it by 1.5 and each ending raises it
    /// back before InvokeFinish.
    /// </summary>
    private GameObject m_Ground;
    private GameObject m_TopPanel;
    private GameObject m_TopPanelType;
    /// <summary>
    /// Equation child for this test's kind, kept hidden until a correct answer reveals it.
    /// </summary>
    private GameObject m_equation;
    /// <summary>
    /// Current shape instance. The creature hovers around its position, and MoveSelectTarget
    /// measures the grid start from it and from the outline's bounds.
    /// </summary>
    private GameObject m_measureTarget;
    private GameObject m_AreaSelectTarget;
    private GameObject m_VolumeSelectTarget;
    private GameObject m_SelectButtonType;
    /// <summary>
    /// Parent for texts that must outlive the shape, such as the side labels, results and typed
    /// number; destroying it in ClearALLTarget removes all of them.
    /// </summary>
    private GameObject m_TextParentGroup;
    /// <summary>
    /// MouseActions tells these groups apart by comparing the parent's name with
    /// "SelectTargetGroup", "AreaSelectTargetGroup" and "VolumeSelectTargetGroup", so the names
    /// given in InitGroup must stay the same. Every group sits at the origin, which the arrange
    /// code relies on when it writes world values into localPosition.
    /// </summary>
    private GameObject m_SelectTargetGroup;
    private GameObject m_AreaSelectTargetGroup;
    private GameObject m_VolumeSelectTargetGroup;
    /// <summary>
    /// Parent for the grid dots that the chosen squares move onto.
    /// </summary>
    private GameObject m_TragetDotGroup;
    
    //-------【当前图形信息】--------
    private GameObject m_measureFigure;
    /// <summary>
    /// Copies of the shape's side labels, hidden until the equation reveal. Each is parented under
    /// the label it copies, at zero offset.
    /// </summary>
    private GameObject m_targetFirstFigureText;
    private GameObject m_targetSecondFigureText;
    private GameObject m_targetThirdFigureText;
    private GameObject m_targetFourthFigureText;
    /// <summary>
    /// Side lengths parsed from those labels. Perimeter sums them, area multiplies the first two
    /// and volume multiplies the first three.
    /// </summary>
    private int m_targetFirstFigureTextNum;
    private int m_targetSecondFigureTextNum;
    private int m_targetThirdFigureTextNum;
    private int m_targetFourthFigureTextNum;
    /// <summary>
    /// Expected answers, computed when each test's side texts are read and reset to 0 by NewTest.
    /// </summary>
    private float m_perimeterNum = 0;
    private int m_AreaNum = 0;
    private int m_VolumeNum = 0;
    
    
    //-------【目标点】--------
    private GameObject m_measureFigureDot;
    /// <summary>
    /// Equation slots, one per term, placed by InitEquationDot; m_measureFigureDot is the result
    /// slot on the right.
    /// </summary>
    private GameObject m_targetFirstFigureTextDot;
    private GameObject m_targetSecondFigureTextDot;
    private GameObject m_targetThirdFigureTextDot;
    private GameObject m_targetFourthFigureTextDot;
    
    /// <summary>
    /// Fixed anchor points for the per-test objects. They are looked up once, on the first test,
    /// and InitPritAndAllDot moves them every test.
    /// </summary>
    private GameObject m_FillGoalDot;
    private GameObject m_SelectButtonGoalDot;
    private GameObject m_TargetGoalDot;
    private GameObject m_AreaSelectButtonGoalDot;
    private GameObject m_VolumeSelectButtonGoalDot;
    private GameObject m_TypeSelectButtonGoalDot;
    private GameObject m_FixRulerGoalDot;
    private GameObject m_TopPanelGoalDot;
    
    //——————————————————【背景】——————————————————————
    private GameObject m_BackGroundPrefab;
    /// <summary>
    /// Scene object whose sprite ChangeBackGround replaces.
    /// </summary>
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;//当前没有顶工具栏遮挡，如果需要加上
    
    //--------【list】----------
    private List<GameObject> m_perimeterThreetypeIst = new List<GameObject>();
    /// <summary>
    /// Shape template lists, each indexed by m_Objects for its kind.
    /// </summary>
    private List<GameObject> m_perimeterFourtypeIst = new List<GameObject>();
    /// <summary>
    /// Area shape templates, which are the children of the area prefab in child order; InitAllfont
    /// adds them.
    /// </summary>
    private List<GameObject> m_AreaQuadrilateralIst = new List<GameObject>();
    private List<GameObject> m_VolumeQuadrilateralIst = new List<GameObject>();
    /// <summary>
    /// Type-button templates, the children of their prefab, added in InitBackGround.
    /// </summary>
    private List<GameObject> m_SelectButtonTypeIst = new List<GameObject>();
    /// <summary>
    /// Creature animation frames, the children of the tween prefab in child order.
    /// </summary>
    private List<GameObject> m_MonsterTweenIst = new List<GameObject>();
    /// <summary>
    /// Corner transforms of the current perimeter shape, in BlackDot child order; LineTween moves
    /// the line between them.
    /// </summary>
    private List<Transform> m_targetDotIst = new List<Transform>();
    /// <summary>
    /// Digit buttons cached by InitSelectButton; ClickBackspace and ButtonClick walk this list.
    /// </summary>
    private List<Transform> m_selectButtonChildIst = new List<Transform>();
    /// <summary>
    /// Selection squares in creation order. Index i is the square named i + 1, so choosing square N
    /// means indices 0 to N − 1.
    /// </summary>
    private List<GameObject> m_AreaOrVolumeSelectTargetIst = new List<GameObject>();
    /// <summary>
    /// Type buttons made by InitSelectTypeButton and spread out by CentreArrangeTarget.
    /// </summary>
    private List<GameObject> m_SelectTypeIst = new List<GameObject>();
    /// <summary>
    /// Grid dots made by InitTargetDot; the chosen squares move onto them in order.
    /// </summary>
    private List<GameObject> m_TargetDotIst = new List<GameObject>();
    /// <summary>
    /// TidyRightTarget splits the chosen squares into these two lists: the first Int squares are
    /// right and the rest are extra.
    /// </summary>
    private List<GameObject> m_SelectTargetRightIst = new List<GameObject>();
    private List<GameObject> m_SelectTargetErrorIst = new List<GameObject>();
    

    /// <summary>
    /// Order matters here. InitAllfont fills m_AreaQuadrilateralIst, and InitGameVariables draws
    /// shape indices from its Count. InitBackGround fills the creature frame list and creates
    /// m_Ground and m_perimeterFunctionGot, and BuildSectionUI needs all of these.
    /// </summary>
    void Start()
    {
        // Base-class setup runs before any step here reads p_statusBar or p_player.
        base.BuildCommonUI();
        // Each start of the section begins at the first test.
        m_currentTest = 0;
        // Prefabs must be loaded before InitAllfont changes their fonts and before any template
        // list is filled from them.
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        InitBackGround();
        BuildSectionUI();

    }

    /// <summary>
    /// Each frame, until an answer is confirmed, the measuring ball follows a held mouse button or
    /// settles on the nearest whole unit; then the traced line is refreshed.
    /// </summary>
    void Update()
    {
        // A blocked section does no per-frame work at all, the line refresh at the end included.
        if (p_blocked)
        {
            return;
        }

        // While a double-click or confirm is being played out, the measuring ball stops following
        // input.
        if (!m_IsMDoubleClick)
        {
            // A Unity object converts to false when it is null or destroyed, so this part is
            // skipped outside ruler mode and after ClearALLTarget removes the ball.
            if ((bool) m_measureBall)
            {
                // While the left button is held, the ball's x is clamped and turned into Num every
                // frame.
                if (Input.GetMouseButton(0)) //鼠标左键按下
                {
                    RefreshMeasureBallstatus();
                }
                else
                {
                    // When released, the ball eases halfway per frame toward the nearest half-unit
                    // mark, at x = -6.25 + round(Num) * 0.5. For example, Num 7.4 rounds to 7, so
                    // the ball settles at x = -2.75.
                    m_measureBall.transform.position = new Vector3(
                        Mathf.Lerp(m_measureBall.transform.position.x, -6.25f + Mathf.RoundToInt(Num) * 0.5f, 0.5f),
                        m_measureBall.transform.position.y, m_measureBall.transform.position.z);
                    // This reduces to x + 6.25, so the blue line's x scale tracks the ball: scale
                    // 0 at the left end, 12.5 at the right.
                    m_blueLine.transform.localScale = new Vector3((m_measureBall.transform.position.x + 6.25f) / 0.5f * 0.5f, 1f, 1f);
                }
            }
        }
        // This runs every frame, even while blocked input is skipped above, so a line that has
        // already started keeps following the measure line.
        SetMoveLine();
    }
    
    //—————————————————刷新并画线——————————————————
    void SetMoveLine()
    {
        // Runs only while a trace is active and the measured length has not run out. SmallerThan
        // ends it by clearing m_IsLessLine, and GreaterThan by clearing m_IsLine.
        if (m_IsLine && m_IsLessLine)
        {
            // The measure line's world position is taken into this object's local space, where the
            // VectorLine draws. When it is stored as a point, the Vector3 becomes a Vector2 and z
            // is dropped.
            Vector3 temp = transform.InverseTransformPoint(m_measureLine.transform.position);
            // A point is appended once per corner reached (AddStartMoveDot sets m_IsAdd).
            // Appending stops once m_linePosCound points exist.
            if (m_IsAdd && !m_addLine)
            {
                m_line.points2.Add(temp);
                // The first point is added twice, so the line has a fixed start and a moving end
                // straight away. Without this, Draw would never run, because it needs two points.
                if (m_line.points2.Count == 1)
                {
                    m_line.points2.Add(temp);
                    if (m_IsRepeat)
                    {
                        // m_IsRepeat drops the extra starting point when it is set.
                        m_line.points2.Remove(m_line.points2[0]);
                        m_IsRepeat = false;
                    }
                }
                else if (m_line.points2.Count == m_linePosCound)
                {
                    // Once the last corner point is in, m_addLine stops further appends, while the
                    // final point still follows the line.
                    m_addLine = true;
                }
                m_IsAdd = false;
            }
            if (m_line.points2.Count >= 2)
            {
                // Only the last point moves. Earlier points stay pinned to the corners already
                // passed.
                m_line.points2[m_line.points2.Count - 1] = temp; // Always make the last point follow the measure line
                m_line.Draw(); // Redraw the line
            }
            // VectorLine creates its own canvas. It is switched to world space and given sorting
            // order 15 every frame so the line draws over the sprites.
            if (GameObject.Find("VectorCanvas"))
            {
                var Vcanvas = GameObject.Find("VectorCanvas");
                Vcanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                Vcanvas.GetComponent<Canvas>().sortingLayerName = "Default";
                Vcanvas.GetComponent<Canvas>().sortingOrder = 15;
            }
            
        }
    }

    //——————————————【导入资源包】——————————————————
    protected override void LoadAssetBundle()
    {
        // Each asset is looked up by a fixed name. LoadAsset returns null for a name the bundle
        // lacks, and the first later use of that prefab then fails.
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerTextMesh");
        m_fixRulerPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerFixRuler");
        m_MonsterPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerMonster");
        m_MonsterTweenPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerMonsterTween");
        m_measureBallPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerMeasureBall");
        m_measureLinePrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerMeasureLine");
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerGround");
        m_perimeterFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerPerimeterFunctionGot");
        m_perimeterQuadrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerPerimeterQuadrilateral");
        m_perimeterTrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerPerimeterTrilateral");
        m_PerimeterTenFillPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerPerimeterTenFill");
        m_PerimeterTenSelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerPerimeterTenSelectButton");
        m_EquationTypePrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerEquationType");
        m_TopPanelPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerTopPanel");
        m_AreaQuadrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerAreaQuadrilateral");
        m_AreaSelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerAreaSelectTarget");
        m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerNumberPanel");
        m_SelectButtonTypePrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerSelectButtonType");
        m_VolumeQuadrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerVolumeQuadrilateral");
        m_VolumeSelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerVolumeSelectTarget");
        m_TargetDotPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectManagerTargetDot");
        // The background prefab is never instantiated; ChangeBackGround only copies its sprites.
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_031302");
    }
    
    //————————————【改变物体文本字体】——————————————
    private void InitAllfont()
    {
        // The level is read here, before InitGameVariables uses it to choose operate types.
        m_currentLevel = GameController.Instance.currentLevel;
        //初始化图形的字体
        foreach (Transform obj in m_AreaQuadrilateralPrefab.transform)
        {
            // Each child of the area prefab is a shape template whose Figure children are the side
            // labels. Those labels are later parsed as whole numbers, so their text must stay
            // numeric.
            foreach (Transform Quadrilateral in obj.Find("Figure"))
            {
                
                Quadrilateral.GetComponent<TextMesh>().font  = ResourceManager.Instance.defaultChineseFont;
                Quadrilateral.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            }
            // Adding templates here fixes the order that m_Objects indexes. InitGameVariables
            // reads this list's Count, so this method must run first.
            m_AreaQuadrilateralIst.Add(obj.gameObject);
        }
        
        //初始化文本字体
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        // Font and material are set as a pair because a TextMesh draws through its MeshRenderer's
        // material, which has to be the font's own for the glyphs to show.
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        
        //初始化滴管图形的字体
        m_measureBallPrefab.transform.Find("FixRulerText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_measureBallPrefab.transform.Find("FixRulerText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        
        //初始化定规的字体
        foreach (Transform obj in m_fixRulerPrefab.transform.Find("Figure"))
        {
            obj.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            obj.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        
        //初始化选择面板的字体
        foreach (Transform obj in m_PerimeterTenSelectButtonPrefab.transform.Find("ButtonManager"))
        {
            // Each digit button's Number text is parsed with int.Parse when that button is
            // pressed, so it must hold a single whole number.
            obj.Find("Number").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            obj.Find("Number").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        // The pad's UnitText later tells the learner which digit is awaited.
        m_PerimeterTenSelectButtonPrefab.transform.Find("UnitText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_PerimeterTenSelectButtonPrefab.transform.Find("UnitText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        
        //初始化顶部面板的字体
        m_TopPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TopPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TopPanelPrefab.transform.Find("TypeText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TopPanelPrefab.transform.Find("TypeText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        
        //初始化数字面板的字体
        m_NumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

    }
    
    
    //——————————————【初始化变量】——————————————
    protected override void InitGameVariables()
    {
        //初始化关卡情况
        m_SelectTypes = new List<int>[m_maxTest];
        // Every per-test array is sized by m_maxTest and refilled here, so each entry is set once
        // per section start.
        m_LevelTypes = new int[m_maxTest];
        m_OperateTypes = new int[m_maxTest];
        m_Objects = new int[m_maxTest];
        m_TargetTypes = new int[m_maxTest];
        
        // Loop control for the draw loops below.
        bool chosen = false;
        
        //初始化每次关卡情况类型
        for (int i = 0; i < m_maxTest; i ++)
        {
            // Every test is set to type 1, so only the area branch below runs. Types 0 and 2 keep
            // their setup but are not reached from here.
            m_LevelTypes[i] = 1;//他们分别对应的是求图形周长，求图形的面积，求图形的体积
            switch (m_LevelTypes[i])
            {
                case 0:
                    if (m_currentLevel == 0)
                    {
                        m_OperateTypes[i] = 1;//简单的测量，从半空到地面进行操作
                        m_TargetTypes[i] = 3;
                    }
                    else if (m_currentLevel == 1)
                    {
                        m_OperateTypes[i] = 1;//简单的测量，从半空到地面进行操作
                        m_TargetTypes[i] = 4;
                    }
                    else if(m_currentLevel == 2)
                    {
                        m_OperateTypes[i] = 2;
                        // Range with int arguments excludes the upper bound, so this gives 3 or 4.
                        m_TargetTypes[i] = UnityEngine.Random.Range(3, 5);
                    }                  
                    else
                    {
                        // An unknown level is only logged; the operate and side types stay 0.
                        Debug.Log("超出挂卡选择");
                    }
                    chosen = true;
                    // This redraws until the shape differs from the previous test's shape, so two
                    // tests in a row never repeat a figure. It can only finish when the source
                    // list holds at least two entries.
                    while (chosen)
                    {
                        if (m_TargetTypes[i] == 3)
                        {
                            // The three- and four-sided lists are never filled in the code shown,
                            // so Count stays 0 and Range(0, 0) returns 0.
                            m_ObjectsTemp = UnityEngine.Random.Range(0, m_perimeterThreetypeIst.Count);
                        }
                        else if(m_TargetTypes[i] == 4)
                        {
                            m_ObjectsTemp = UnityEngine.Random.Range(0, m_perimeterFourtypeIst.Count);
                        }
                        if (i == 0 )
                        {
                            m_Objects[i] = m_ObjectsTemp;
                            chosen = false;
                        }
                        else if (i > 0 && m_Objects[i - 1] != m_ObjectsTemp)
                        {
                            m_Objects[i] = m_ObjectsTemp;
                            chosen = false;
                        }
                    }
                    break;
                case 1:
                    // Levels 0 and 1 use unit-square selection (operate type 1). Level 2 uses the
                    // two-digit entry panel (operate type 2). Any other level leaves the type at
                    // 0, and InvokeType then builds nothing for it.
                    if (m_currentLevel == 0 || m_currentLevel == 1)
                    {
                        m_OperateTypes[i] = 1;//简单的测量，从半空到地面进行操作
                    }
                    else if(m_currentLevel == 2)
                    {
                        m_OperateTypes[i] = 2;
                    }
                    chosen = true;
                    // This is the same no-immediate-repeat rule as for perimeter shapes, applied
                    // to the area figures.
                    while (chosen)
                    {
                        // Range with int arguments returns 0 to Count − 1, which is always a valid
                        // index into the area templates.
                        m_ObjectsTemp = UnityEngine.Random.Range(0, m_AreaQuadrilateralIst.Count);
                        if (i == 0)
                        {
                            m_Objects[i] = m_ObjectsTemp;
                            chosen = false;
                        }
                        else if (i > 0 && m_Objects[i - 1] != m_ObjectsTemp)
                        {
                            m_Objects[i] = m_ObjectsTemp;
                            chosen = false;
                        }
                    }
                    
                    m_SelectTypes[i] = new List<int>();
                    // This draws random values in [0, m_SelectButtonTypeMax) and keeps only new
                    // ones, so the list ends up as a shuffled permutation. With the max at 2, it
                    // is either {0,1} or {1,0}.
                    while (m_SelectTypes[i].Count < m_SelectButtonTypeMax)
                    {
                        // With m_SelectButtonTypeMax at 2 this is 0 or 1. A draw already in the
                        // list is discarded and the loop draws again.
                        int temp = UnityEngine.Random.Range(0, m_SelectButtonTypeMax);

                        if (m_SelectTypes[i].Count == 0)
                        {
                            m_SelectTypes[i].Add(temp);
                        }
                        else
                        {
                            // This local hides the field of the same name and only records whether
                            // temp is already in the list.
                            bool m_IsRepeat = false;
                            for (int j = 0; j < m_SelectTypes[i].Count; j ++)
                            {
                                if (temp == m_SelectTypes[i][j])
                                {
                                    m_IsRepeat = true;
                                }
                            }

                            if (!m_IsRepeat)
                            {
                                m_SelectTypes[i].Add(temp);
                            }
                        }

                    }
                    break;
                case 2:
                    // Volume tests choose no shape, mode or button order here.
                    break;
            }
        }
        
        
        
    }
    
    
    //－－－－－－【修改背景】－－－－－－
    private void ChangeBackGround(GameObject BG)
    {
        // The scene must already contain an object named "Background". Find returns null
        // otherwise, and the next line fails.
        m_BackGround = GameObject.Find("Background");
        // Only the sprite is copied from the prefab, so the scene's own Background object keeps
        // its transform.
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        // Order 0 keeps the background beneath every other sprite given an order in this class.
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        // A Top child on the prefab adds a strip over the scene; without one, only a message is
        // logged.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            // Order 90 draws the strip over the other sprites sorted here, including the creature
            // at 50.
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // This puts the top strip flush with the screen's upper edge at y = 6.
            m_BackGroundTop.transform.localPosition = new Vector3(0f, 6f -  m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y , 0f);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }


    }
    
    //－－－－－－【初始化背景】－－－－－－
    private void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);
        // The top of the view is taken as y = 6 here and in ChangeBackGround, and the ground uses
        // y = −6 as the bottom.
        float topborder = 6f;
        // The status bar's top edge is placed at y = 6, the same edge as the background strip.
        p_statusBar.transform.position = new Vector3(0f, topborder - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0f);
        // Frames are taken in child order, which is the order InitMonster copies them into the
        // SpriteAnimator.
        foreach (Transform obj in m_MonsterTweenPrefab.transform)
        {
            m_MonsterTweenIst.Add(obj.gameObject);
        }
        foreach (Transform obj in m_SelectButtonTypePrefab.transform)
        {
            m_SelectButtonTypeIst.Add(obj.gameObject);
        }
        
        // The ground and m_perimeterFunctionGot are made once here and survive every
        // ClearALLTarget; only their positions change between tests.
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "PerimeterGround";
        // The ground's bottom edge sits on y = -6. BuildSectionUI later lowers it a further 1.5.
        m_Ground.transform.position = m_Ground.transform.localPosition = new Vector3(0f, -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y , 0f);
        m_perimeterFunctionGot = Instantiate(m_perimeterFunctionGotPrefab);
        m_perimeterFunctionGot.name = "PerimeterFunctionGot";
        m_perimeterFunctionGot.transform.position = Vector3.zero;
    }
    
    /// <summary>
    /// Places the anchor points for this test. BuildSectionUI calls it before anything copies their
    /// positions.
    /// </summary>
    private void InitPritAndAllDot()
    {
        // The goal dots belong to m_perimeterFunctionGot, which outlives each test. They are
        // looked up once on the first test and then only repositioned.
        if (m_currentTest == 0)
        {
            m_FillGoalDot = m_perimeterFunctionGot.transform.Find("FillGoalDot").gameObject;
            m_SelectButtonGoalDot = m_perimeterFunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_TargetGoalDot = m_perimeterFunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_TypeSelectButtonGoalDot = m_perimeterFunctionGot.transform.Find("TypeSelectButtonGoalDot").gameObject;
            m_FixRulerGoalDot = m_perimeterFunctionGot.transform.Find("FixRulerGoalDot").gameObject;
            m_AreaSelectButtonGoalDot = m_perimeterFunctionGot.transform.Find("AreaSelectButtonGoalDot").gameObject;
            m_VolumeSelectButtonGoalDot = m_perimeterFunctionGot.transform.Find("VolumeSelectButtonGoalDot").gameObject;
            m_TopPanelGoalDot = m_perimeterFunctionGot.transform.Find("TopPanelGoalDot").gameObject;
        }
        
        //根据当前关卡变量，将图形放对应的位置，也可以靠当前目标点
        if (m_LevelTypes[m_currentTest] == 0)
        {
            // Perimeter shapes sit near the centre. Area shapes sit left at x = −4, which leaves
            // the right side for the selection grid.
            m_TargetGoalDot.transform.position = new Vector3(0f, 1f, 0f);
        }
        else
        {
            m_TargetGoalDot.transform.position = new Vector3(-4f, 1f, 0f);
        }
        
        // The pad, ruler and type buttons share y = −3.5 and the entry boxes sit below them at
        // −5.2; each test uses only the anchors for objects its mode makes.
        m_SelectButtonGoalDot.transform.position = new Vector3(0f, -3.5f, 0f);
        m_FillGoalDot.transform.position = new Vector3(0f, -5.2f, 0f);
        m_FixRulerGoalDot.transform.position = new Vector3(0f, -3.5f, 0f);
        m_TypeSelectButtonGoalDot.transform.position = new Vector3(0f, -3.5f, 0f);
        // The first selection square goes here and rows grow right and up. With 80 squares in rows
        // of 10 at 0.5 spacing, x runs from 2 to 6.5 and y from −1 to 2.5.
        m_AreaSelectButtonGoalDot.transform.position = new Vector3(2f, -1f, 0f);
        m_VolumeSelectButtonGoalDot.transform.position = new Vector3(1.5f, -1.5f, 0f);
        m_TopPanelGoalDot.transform.position = new Vector3(0f, 4.5f, 0f);

    }
    /*--------[按顺序搭建场景]--------*/
    protected override void BuildSectionUI()
    {
        // The ground starts 1.5 below its resting height. The end-of-test tweens raise it back to
        // -6 + extents.
        m_Ground.transform.localPosition = new Vector3(0f, -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y - 1.5f , 0f);
        // The player's height is taken from the ground, which was just lowered, and the +1.5 in
        // InitPlayer cancels that lowering.
        InitPlayer();
        // Groups are made fresh every test, because ClearALLTarget destroyed the previous ones
        // along with their children.
        InitGroup();
        // Goal dots must be placed before InitTopPanel and InvokeType, which copy their positions.
        InitPritAndAllDot();
        //最后初始化等式
        InitEquation(new Vector3(0f, -2.5f, 0f));
        // The equation stays hidden until a correct answer reveals it.
        m_equation.SetActive(false);
        // The top panel reads the test kind to choose its label word.
        InitTopPanel();
        // Mode-specific objects come last, once the anchors, groups and equation exist.
        InvokeType();

    }

    /*—————————【按类型分类调用搭建场景】————————*/
    void InvokeType()
    {
        // Builds the objects for the current test's kind and input mode.
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                //-------【根据调用图形类型设置点的数量和对应线的数量】-------
                if (m_TargetTypes[m_currentTest] == 3)
                {
                    // The value is one more than the corner count because AddStartMoveDot keeps
                    // drawing only while m_countDot < m_countDotCound.
                    m_countDotCound = 4;//点数有效值施加错误，所以这里的值要比正常的点数多1
                    m_linePosCound = 4;//线的有效点的数量要与有值点的数量相同
                }
                else if(m_TargetTypes[m_currentTest] == 4)
                {
                    // Four corners need one more counting step and one more line point than three.
                    m_countDotCound = 5;
                    m_linePosCound = 5;
                }
                if (m_OperateTypes[m_currentTest] == 1)
                {
                    // Ruler mode: the ruler is shown at full alpha at once, then the ball and the
                    // measure line are placed at its left end, where Num = 0.
                    InitFixRuler();
                    m_fixRuler.SetActive(true);
                    iTween.ColorTo(m_fixRuler, iTween.Hash("a", 1f, "time", 0));
                    InitMeasureBall();
                    // The line starts at the ruler's left end (x - 6.25), the same place Num = 0
                    // maps to.
                    InitLine(new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z), 0f);
                    // The target comes before the creature, which starts at its position, and
                    // before the side texts, which need its Figure child.
                    InitMeasureTarget();
                    InitMonster();
                    // The side texts parent the readout under m_fixRulerText, so InitMeasureBall
                    // must run first in ruler mode.
                    InitLength_Of_A_Side_Text();
                    // The readout starts at the current Num, which NewTest reset to 0.
                    m_measureFigure.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num) + "";
                    m_CurrentOperateTypes = 1;
                }
                else if (m_OperateTypes[m_currentTest] == 2)
                {
                    // Typed mode: there is no ruler or ball. The pad and boxes take the answer,
                    // and ButtonClick builds the line later.
                    InitMeasureTarget();
                    InitMonster();
                    InitLength_Of_A_Side_Text();
                    InitFill();
                    InitSelectButton();
                }
                
                break;
            case 1:
                if (m_OperateTypes[m_currentTest] == 1)
                {
                    // Area by selection: shape, creature, hidden side texts, the 80-square grid
                    // and the count panel.
                    InitAreaMeasureTarget();
                    InitMonster();
                    InitArea_Of_A_Side_Text();
                    // 80 squares in rows of 10 give 8 rows of 0.5 spacing. The learner picks how
                    // many to use by hovering over or tapping square N.
                    InitAreaSelectTarget(80);//此处暂时按照最大值 
                    InitNumberPanel();
                    InitNumberPanel();
                }
                else if (m_OperateTypes[m_currentTest] == 2)
                {
                    // Area by typing: the squares are made only after both digits are in, in
                    // SelectButtonInvokeArea.
                    InitAreaMeasureTarget();
                    InitMonster();
                    InitArea_Of_A_Side_Text();
                    InitFill();
                    InitSelectButton();
                }
                break;
            case 2:
                // Volume tests build nothing here.
                break;
        }
    }
    
    //－－－－－－【初始化玩家信息】－－－－－－
    void InitPlayer()
    {
        // The player stays hidden and frozen while a test runs. Finish shows it again.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        // Scale 0.8 is applied on every test, before the player is hidden.
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
        // The player waits off to the left at x = −8 until Finish shows it.
        p_player.transform.position = new Vector3(-8f, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y + 1.5f, 0f);
    }
    
    //－－－－－－【初始化组】－－－－－－
    void InitGroup()
    {
        // Every group is placed at the origin.
        m_TextParentGroup = new GameObject("TextParent"); m_TextParentGroup.transform.position = Vector3.zero;
        m_SelectTargetGroup = new GameObject("SelectTargetGroup"); m_SelectTargetGroup.transform.position = Vector3.zero;
        m_AreaSelectTargetGroup = new GameObject("AreaSelectTargetGroup"); m_AreaSelectTargetGroup.transform.position = Vector3.zero;
        m_VolumeSelectTargetGroup = new GameObject("VolumeSelectTargetGroup"); m_VolumeSelectTargetGroup.transform.position = Vector3.zero;
        m_TragetDotGroup = new GameObject("TragetDotGroup"); m_TragetDotGroup.transform.position = Vector3.zero;
    }
    
    //－－－－－－【初始化Monster】－－－－－－
    void InitMonster()
    {
        // The creature is reused across tests, but a new SpriteAnimator is added on every call.
        if (m_Monster == null)
        {
            // The creature is made once and kept between tests; ClearALLTarget does not destroy
            // it.
            m_Monster = Instantiate(m_MonsterPrefab);
            m_Monster.name = "Monster";
        }
        // It starts on the target, so the hover tweens are small offsets around the shape.
        m_Monster.transform.position = m_measureTarget.transform.position;
        m_Monster.AddComponent<SpriteAnimator>();
        // The sprite array is sized to the frame list, so every frame from the tween prefab is
        // copied in.
        m_Monster.GetComponent<SpriteAnimator>().sprites = new Sprite[m_MonsterTweenIst.Count];
        for (int i = 0; i < m_MonsterTweenIst.Count; i ++)
        {
            m_Monster.GetComponent<SpriteAnimator>().sprites[i] = m_MonsterTweenIst[i].GetComponent<SpriteRenderer>().sprite;
        }            
        m_Monster.GetComponent<SpriteAnimator>().framesPerSecond = 25;
        // totalCycles -1 is passed so the creature's frame animation keeps looping.
        m_Monster.GetComponent<SpriteAnimator>().totalCycles = -1;
        // Animation is switched on after the frames, rate and cycle count are set.
        m_Monster.GetComponent<SpriteAnimator>().enableAnimation = true;
        
        // MonsterFly and MonsterFlyGetBack call each other on completion, so the creature hovers
        // around the target until a tween on it is stopped.
        MonsterFly();//半空飞
    }

    /// <summary>
    /// One leg of the hover: a slow linear move to a point up to 0.1 off the target on each axis,
    /// followed by MonsterFlyGetBack.
    /// </summary>
    void MonsterFly()
    {
        // The offset is drawn fresh each leg, up to 0.1 on each axis, so the hover never repeats
        // exactly.
        iTween.MoveTo(m_Monster,
            iTween.Hash("x", m_measureTarget.transform.position.x + Random.Range(-0.1f, 0.1f), "y",
                m_measureTarget.transform.position.y + Random.Range(-0.1f, 0.1f), "speed", 0.05f, "easetype", iTween.EaseType.linear, "oncomplete",
                "MonsterFlyGetBack", "oncompletetarget", this.gameObject));
    }

    void MonsterFlyGetBack()
    {
        // Each hover leg returns to the exact target position before the next random leg, so the
        // hover never drifts from the shape.
        iTween.MoveTo(m_Monster,
            iTween.Hash("position",
                m_measureTarget.transform.position, "speed", 0.05f, "easetype", iTween.EaseType.linear, "oncomplete",
                "MonsterFly", "oncompletetarget", this.gameObject));
    }
    
    //－－－－－－【初始化顶部面板】－－－－－－
    void InitTopPanel()
    {
        // 初始化顶部面板，并加上文本
        m_TopPanel = Instantiate(m_TopPanelPrefab);
        m_TopPanel.name = "TopPanel";
        m_TopPanel.transform.position = m_TopPanelGoalDot.transform.position;
        // The fixed prompt sits just left of the panel centre, and the type word is placed at x =
        // 1.75 beside it.
        m_TopPanel.transform.Find("Text").localPosition = new Vector3(-0.5f,0f,0f);
        m_TopPanel.transform.Find("Text").GetComponent<TextMesh>().text = "计算目标物体的";
        // 根据当前测试类型给顶部Panel更新文本
        m_TopPanelType = m_TopPanel.transform.Find("TypeText").gameObject;
        m_TopPanelType.transform.localPosition = new Vector3(1.75f, 0f, 0f);
        // The type word follows the test kind: perimeter, area or volume.
        if (m_LevelTypes[m_currentTest] == 0)
        {
            m_TopPanelType.GetComponent<TextMesh>().text = "周长";
        }
        else if(m_LevelTypes[m_currentTest] == 1)
        {
            m_TopPanelType.GetComponent<TextMesh>().text = "面积";
        }
        else if(m_LevelTypes[m_currentTest] == 2)
        {
            m_TopPanelType.GetComponent<TextMesh>().text = "体积";
        }
        
        // No operate type 3 is assigned in InitGameVariables, so the highlight colour is not
        // applied from there.
        if (m_OperateTypes[m_currentTest] == 3)
        {
            m_TopPanelType.GetComponent<TextMesh>().color = m_TopPanelTypeColor;
        }


    }
    
    //－－－－－－【初始化方程式】－－－－－－
    void InitEquation(Vector3 Pos)
    {
        // A new equation container is made every test at the given position; BuildSectionUI passes
        // (0, −2.5).
        m_EquationType = Instantiate(m_EquationTypePrefab);
        m_EquationType.name = "EquationType";
        m_EquationType.transform.position = Pos;
        // This picks the equation child that matches the test type. For an unknown type,
        // m_equation keeps its previous value.
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                // Perimeter equations differ by side count.
                if (m_TargetTypes[m_currentTest] == 3)
                {
                    m_equation = m_EquationType.transform.Find("TrilateralEquation").gameObject;
                }
                else if(m_TargetTypes[m_currentTest] == 4)
                {
                    m_equation = m_EquationType.transform.Find("QuadrilateralEquation").gameObject;
                }
                break;
            case 1:
                m_equation = m_EquationType.transform.Find("AreaEquation").gameObject;
                break;
            case 2:
                m_equation = m_EquationType.transform.Find("VolumeEquation").gameObject;
                break;
        }
        // Slot dots are placed from m_equation's position, so m_equation must be chosen first.
        InitEquationDot();
    }

    //－－－－－－【初始化Dot及其变量】－－－－－－
    void InitEquationDot()
    {
        // The dots mark where each equation term lands, with 2 units between slots. For area, the
        // sides go to x - 2 and x + 0, and the result goes to x + 2.
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                m_measureFigureDot = new GameObject("MeasureFigureDot"); m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot"); m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot"); m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetThirdFigureTextDot = new GameObject("TargetThirdFigureDot"); m_targetThirdFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                if (m_TargetTypes[m_currentTest] == 3)
                {
                    // Triangle slots: sides at x − 3, x − 1 and x + 1, and the total at x + 3.
                    // With the equation at x 0 these are −3, −1, 1 and 3.
                    m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 3, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 3, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 1, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 1, m_equation.transform.position.y, m_equation.transform.position.z);
                }
                else if(m_TargetTypes[m_currentTest] == 4)
                {
                    // Four-sided slots: sides at −4, −2, 0 and +2 from the equation, and the total
                    // at +4.
                    m_targetFourthFigureTextDot = new GameObject("TargetfourthFigureDot"); m_targetFourthFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 4, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 4, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 2, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 0, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetFourthFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 2, m_equation.transform.position.y, m_equation.transform.position.z);
                }

                break;
            case 1:
                m_measureFigureDot = new GameObject("MeasureFigureDot"); m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot"); m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot"); m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 2, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 2, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 0, m_equation.transform.position.y, m_equation.transform.position.z);
                break;
            case 2:
                m_measureFigureDot = new GameObject("MeasureFigureDot"); m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot"); m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot"); m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetThirdFigureTextDot = new GameObject("TargetThirdFigureDot"); m_targetThirdFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                // Volume uses the triangle spacing: three factors at −3, −1 and +1, and the result
                // at +3.
                m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 3, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 3, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 1, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 1, m_equation.transform.position.y, m_equation.transform.position.z);
                break;
        }
    }
    
    //－－－－－－【初始化填入方框】－－－－－－
    void InitFill()
    {
        // The two entry boxes sit on the fill anchor, below the pad.
        m_PerimeterFill = Instantiate(m_PerimeterTenFillPrefab);
        m_PerimeterFill.transform.position = m_FillGoalDot.transform.position;
        m_PerimeterFill.name = "Fill";
        m_tenFillLift = m_PerimeterFill.transform.Find("LiftFill").gameObject;
        m_tenFillRight = m_PerimeterFill.transform.Find("RightFill").gameObject;
        // Both boxes start visible; the right box's Show marker is handled next.
        m_tenFillLift.SetActive(true);
        m_tenFillRight.SetActive(true);
        // The right box's "Show" marker stays hidden until the tens digit has been entered.
        m_tenFillRight.transform.Find("Show").gameObject.SetActive(false);
    }
    
    //－－－－－－【初始化选择按钮】－－－－－－
    void InitSelectButton()
    {
        m_PerimeterSelectButton = Instantiate(m_PerimeterTenSelectButtonPrefab);
        m_PerimeterSelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
        m_PerimeterSelectButton.name = "SelectButton";
        m_selectButtonManager = m_PerimeterSelectButton.transform.Find("ButtonManager").gameObject;
        // All digit buttons start half transparent. The loop below then fully enables only the
        // first four, for the tens digit.
        foreach (Transform obj in m_selectButtonManager.transform)
        {
            // An iTween ColorTo with time 0 sets the alpha at once.
            iTween.ColorTo(obj.gameObject, iTween.Hash("a", 0.5f, "time", 0));
            // Each button's Number text gets sorting order 10 through its SetSortingOrder
            // component.
            obj.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
            // Buttons are cached in child order; the loops below, in ClickBackspace and in
            // ButtonClick index this list.
            m_selectButtonChildIst.Add(obj);
        }

        for (int i = 0; i < 4; i ++)
        {
            
            iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
            if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
            {
                // The collider is added only if missing, because ClickBackspace runs this same
                // setup again on existing buttons.
                m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(.8f ,.75f);
            }
            if (m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
            {
                m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
            }
        }
        // The UnitText, Arrows and Backspace children are cached for the digit-state changes.
        m_buttonText = m_PerimeterSelectButton.transform.Find("UnitText").gameObject;
        m_buttonArrows = m_PerimeterSelectButton.transform.Find("Arrows").gameObject;
        m_buttonBackspace = m_PerimeterSelectButton.transform.Find("Backspace").gameObject;
        // The pad is destroyed between tests, so each new pad's Backspace gets its own
        // OnMouseAction here.
        m_buttonBackspace.AddComponent<OnMouseAction>();
        // The unit text shows that the tens digit is awaited; ButtonClick changes it for the ones
        // digit and ClickBackspace changes it back.
        m_buttonText.GetComponent<TextMesh>().text = "十位";
        // Arrows at x −0.3 point at the left box; ButtonClick moves them to +0.3 for the right
        // box.
        m_buttonArrows.transform.localPosition = new Vector3(-0.3f, -0.91f, 0f);
        // Backspace is shown only once a tens digit exists.
        m_buttonBackspace.SetActive(false);
    }
    
    //－－－－－－【初始化定规】－－－－－－
    void InitFixRuler()
    {
        // The ruler is placed on its anchor at (0, −3.5).
        m_fixRuler = Instantiate(m_fixRulerPrefab);
        m_fixRuler.transform.position = m_FixRulerGoalDot.transform.position;
        m_fixRuler.name = "FixRuler";
        
    }
    
    //－－－－－－【初始化定规和边长测量结果文本】－－－－－－
    void InitLength_Of_A_Side_Text()
    {
        // The ruler readout text exists only in ruler mode. It is parented under the ball's text
        // so that it moves with the ball.
        if (m_fixRuler)
        {
            // The readout copy starts hidden at the ball text's position. DoubleClickAfter
            // detaches it, shows it and moves it.
            m_measureFigure = Instantiate(m_TextMeshPrefab);
            m_measureFigure.SetActive(false);
            m_measureFigure.transform.parent = m_fixRulerText.transform;
            m_measureFigure.transform.localPosition = Vector3.zero;
            // Every copied label here uses font size 35, the same size as the typed number, so
            // SelectButtonInvoke's size ratio works out to 1.
            m_measureFigure.GetComponent<TextMesh>().fontSize = 35;
        }
        // Each side label is copied: the copy is hidden, coloured, parented under the original
        // label of the same name at zero offset, and given its text. Figure must hold children
        // named FirstFigure, SecondFigure and so on, or Find returns null.
        m_targetFirstFigureText = Instantiate(m_TextMeshPrefab);
        m_targetFirstFigureText.SetActive(false);
        m_targetFirstFigureText.name = "FirstFigure";
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find(m_targetFirstFigureText.name);
        m_targetFirstFigureText.transform.localPosition = Vector3.zero;
        m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find(m_targetFirstFigureText.name).GetComponent<TextMesh>().text;
        // Side lengths come from the figure's own label text. int.Parse throws if a label is not a
        // whole number.
        m_targetFirstFigureTextNum = int.Parse(m_targetFirstFigureText.GetComponent<TextMesh>().text);
            
        m_targetSecondFigureText = Instantiate(m_TextMeshPrefab);
        m_targetSecondFigureText.SetActive(false);
        m_targetSecondFigureText.name = "SecondFigure";
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find(m_targetSecondFigureText.name);
        m_targetSecondFigureText.transform.localPosition = Vector3.zero;
        m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find(m_targetSecondFigureText.name).GetComponent<TextMesh>().text;
        m_targetSecondFigureTextNum = int.Parse(m_targetSecondFigureText.GetComponent<TextMesh>().text);

        m_targetThirdFigureText = Instantiate(m_TextMeshPrefab);
        m_targetThirdFigureText.SetActive(false);
        m_targetThirdFigureText.name = "ThirdFigure";
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetThirdFigureText.transform.parent = m_perimeterFigure.transform.Find(m_targetThirdFigureText.name);
        m_targetThirdFigureText.transform.localPosition = Vector3.zero;
        m_targetThirdFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetThirdFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find(m_targetThirdFigureText.name).GetComponent<TextMesh>().text;
        m_targetThirdFigureTextNum = int.Parse(m_targetThirdFigureText.GetComponent<TextMesh>().text);
        
        // A fourth side is read only on four-sided shapes.
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText = Instantiate(m_TextMeshPrefab);
            m_targetFourthFigureText.SetActive(false);
            m_targetFourthFigureText.name = "FourthFigure";
            m_targetFourthFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
            m_targetFourthFigureText.transform.parent = m_perimeterFigure.transform.Find(m_targetFourthFigureText.name);
            m_targetFourthFigureText.transform.localPosition = Vector3.zero;
            m_targetFourthFigureText.GetComponent<TextMesh>().fontSize = 35;
            m_targetFourthFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find(m_targetFourthFigureText.name).GetComponent<TextMesh>().text;
            m_targetFourthFigureTextNum = int.Parse(m_targetFourthFigureText.GetComponent<TextMesh>().text);
        }

        if (m_TargetTypes[m_currentTest] == 3)
        {
            // The perimeter is the sum of the labelled sides, for example 3 + 4 + 5 = 12.
            m_perimeterNum = m_targetFirstFigureTextNum + m_targetSecondFigureTextNum + m_targetThirdFigureTextNum;
        }
        else if(m_TargetTypes[m_currentTest] == 4)
        {
            m_perimeterNum = m_targetFirstFigureTextNum + m_targetSecondFigureTextNum + m_targetThirdFigureTextNum + m_targetFourthFigureTextNum;
        }
    }
    
    //－－－－－－【初始化测量器】－－－－－－
    void InitMeasureBall()
    {
        // A new ball is made for each ruler test at the ruler's left end, x − 6.25 from the ruler
        // centre, which is where Num = 0. Update and RefreshMeasureBallstatus use absolute x
        // limits, which line up with this offset because the ruler anchor sits at x 0.
        m_measureBall = Instantiate(m_measureBallPrefab);
        m_measureBall.name = "MeasureBall";
        m_ball = m_measureBall.transform.Find("Ball").gameObject;
        m_measureBall.transform.position = new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z);
        // When scripts are loaded from an assembly, the drag component is taken from that loaded
        // assembly, not from the running one.
        if (ResourceManager.Instance.loadFromAssembly)
        {
            // The unit name for the current grade and unit names a script asset in the bundle. Its
            // bytes are loaded as an assembly, and GetType finds the class by name inside it.
            string scriptFile =
                ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit]
                    .unitName;
            TextAsset scriptContent = p_assetBundle.LoadAsset<TextAsset>(scriptFile);
            Assembly asmb = Assembly.Load(scriptContent.bytes);

            m_measureBall.AddComponent(asmb.GetType("PerimeterMouseClickTran"));
        }
        else
        {
            // Otherwise the type is looked up by name in the running code.
            m_measureBall.AddComponent(Type.GetType("PerimeterMouseClickTran"));
        }
        // These limits are written to the drag component. Update and RefreshMeasureBallstatus
        // clamp x to [-6.25, 6.25] themselves.
        m_measureBall.GetComponent<PerimeterMouseClickTran>().Max = -1f;
        m_measureBall.GetComponent<PerimeterMouseClickTran>().Min = -5f;
        m_measureBall.GetComponent<PerimeterMouseClickTran>().yLock = false;
        // The readout text child is cached and set to the starting reading.
        m_fixRulerText = m_measureBall.transform.Find("FixRulerText").gameObject;
        m_fixRulerText.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num) +"";
    }
    
    //－－－－－－【初始化测量线】－－－－－－
    void InitLine(Vector3 Pos, float Size)
    {
        // A new measure line is made every test, and ClearALLTarget destroys it.
        m_measureLine = Instantiate(m_measureLinePrefab);
        m_measureLine.transform.position = Pos;
        m_measureLine.name = "MeasureLine";
        // BlueLine is the part whose x scale shows length.
        m_blueLine = m_measureLine.transform.Find("BlueLine").gameObject;
        // A size of 0 leaves the prefab's own scale. Otherwise x scale is Size * 0.5, so an entry
        // of 12 gives 6.
        if (Size > 0)
        {
            m_blueLine.transform.localScale = new Vector3(Size * .5f, 1f, 1f);
        }
    }
    
    //－－－－－－【初始化测量目标】－－－－－－
    void InitMeasureTarget()
    {
        //生成目标
        if (m_TargetTypes[m_currentTest] == 3)
        {
            // The shape for this test is copied from the template list for its side count, at the
            // index chosen in InitGameVariables.
            m_measureTarget = Instantiate(m_perimeterThreetypeIst[m_Objects[m_currentTest]]);
        }
        else if(m_TargetTypes[m_currentTest] == 4)
        {
            m_measureTarget = Instantiate(m_perimeterFourtypeIst[m_Objects[m_currentTest]]);
        }
        // The shape goes to the target anchor, which InitPritAndAllDot sets for each kind.
        m_measureTarget.transform.position = m_TargetGoalDot.transform.position;
        //获取目标结构
        if (m_TargetTypes[m_currentTest] == 3)
        {
            m_perimeterTarget = m_measureTarget.transform.Find("Trilateral").gameObject;
            // Three-sided shapes are always named MeasureTarget.
            m_measureTarget.name = "MeasureTarget";
        }
        else if(m_TargetTypes[m_currentTest] == 4)
        {
            m_perimeterTarget = m_measureTarget.transform.Find("Quadrilateral").gameObject;
            // These three figure names get a different object name from the other four-sided
            // figures.
            if (m_measureTarget.name == "Quadrilateral_3(Clone)" || m_measureTarget.name == "Quadrilateral_4(Clone)" || m_measureTarget.name == "Trapezoid(Clone)")
            {
                m_measureTarget.name = "MeasureTarget1";
            }
            else
            {
                m_measureTarget.name = "MeasureTarget";
            }
        }
        // Outline, fill and labels fade to 40% alpha over 0.1 s. A correct-answer reveal brings
        // the fill and labels back to full, and the ending dims them again.
        iTween.ColorTo(m_perimeterTarget, iTween.Hash("a", 0.4f, "time", 0.1f));
        m_perimeterBlackDot = m_measureTarget.transform.Find("BlackDot").gameObject;
        m_perimeterRegion = m_measureTarget.transform.Find("Region").gameObject;
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4f, "time", 0.1f));
        m_perimeterFigure = m_measureTarget.transform.Find("Figure").gameObject;
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4f, "time", 0.1f));
        // Corners are read in BlackDot's child order.
        foreach (Transform obj in m_perimeterBlackDot.transform)
        {
            // An all-zero quaternion is assigned to each corner dot here.
            obj.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
            // Corner order under BlackDot sets the path. Index 0 is the start and the end, and
            // LineTween walks 1, 2, (3), then back to 0.
            m_targetDotIst.Add(obj);
        }
    }

    //—————【初始化面积图形测量】——————
    void InitAreaMeasureTarget()
    {
        //生成目标
        m_measureTarget = Instantiate(m_AreaQuadrilateralIst[m_Objects[m_currentTest]]);
        // Area shapes are placed and dimmed like perimeter shapes but have no BlackDot corners.
        m_measureTarget.transform.position = m_TargetGoalDot.transform.position;
        m_measureTarget.name = "MeasureTarget";
        m_perimeterTarget = m_measureTarget.transform.Find("Quadrilateral").gameObject;
        iTween.ColorTo(m_perimeterTarget, iTween.Hash("a", 0.4f, "time", 0.1f));
        m_perimeterRegion = m_measureTarget.transform.Find("Region").gameObject;
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4f, "time", 0.1f));
        m_perimeterFigure = m_measureTarget.transform.Find("Figure").gameObject;
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4f, "time", 0.1f));
    }
    //—————【初始化面积选择目标化】———————
    void InitAreaSelectTarget(int Int)
    {
        // Each of the Int squares gets an OnMouseAction so hover and click reach MouseActions, and
        // it is added to the shared list in the same order as its name.
        for (int i = 0; i < Int; i ++)
        {
            m_AreaSelectTarget = Instantiate(m_AreaSelectTargetPrefab);
            // Squares are named 1..N. Hover and tap handlers parse this name to get the chosen
            // count.
            m_AreaSelectTarget.name = (i + 1)+ "";
            m_AreaSelectTarget.transform.parent = m_AreaSelectTargetGroup.transform;
            // localPosition receives the goal dot's world position. This only works because the
            // group sits at the origin.
            m_AreaSelectTarget.transform.localPosition = m_AreaSelectButtonGoalDot.transform.position;
            m_AreaSelectTarget.AddComponent<OnMouseAction>();
            m_AreaOrVolumeSelectTargetIst.Add(m_AreaSelectTarget);
        }
        // Squares are laid out in rows of 10, left to right, with each new row 0.5 above the
        // previous one.
        ArrangeTarget(m_AreaOrVolumeSelectTargetIst, 0.5f, 0.5f, ArrangeType.MoreRowFixedNumHorizontal, m_AreaOrVolumeSelectTargetIst.Count, 10);
    }
    /// <summary>
    /// Reads the two side labels of an area shape and stores their product as the expected answer;
    /// the copies stay hidden until EndJudge reveals them.
    /// </summary>
    void InitArea_Of_A_Side_Text()
    {
        m_targetFirstFigureText = Instantiate(m_TextMeshPrefab);
        m_targetFirstFigureText.SetActive(false);
        m_targetFirstFigureText.name = "FirstFigure";
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find(m_targetFirstFigureText.name);
        m_targetFirstFigureText.transform.localPosition = Vector3.zero;
        m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find(m_targetFirstFigureText.name).GetComponent<TextMesh>().text;
        m_targetFirstFigureTextNum = int.Parse(m_targetFirstFigureText.GetComponent<TextMesh>().text);
            
        m_targetSecondFigureText = Instantiate(m_TextMeshPrefab);
        m_targetSecondFigureText.SetActive(false);
        m_targetSecondFigureText.name = "SecondFigure";
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find(m_targetSecondFigureText.name);
        m_targetSecondFigureText.transform.localPosition = Vector3.zero;
        m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find(m_targetSecondFigureText.name).GetComponent<TextMesh>().text;
        m_targetSecondFigureTextNum = int.Parse(m_targetSecondFigureText.GetComponent<TextMesh>().text);
        
        // The expected answer is the product of the two labelled sides, for example 4 × 3 = 12.
        m_AreaNum = m_targetFirstFigureTextNum * m_targetSecondFigureTextNum;
    }
    //—————【初始化体积图形测量】———————
    void InitVolumeMeasureTarget()
    {
        //生成目标
        m_measureTarget = Instantiate(m_VolumeQuadrilateralIst[m_Objects[m_currentTest]]);
        // Same placement and dimming as the area shape, but taken from the volume template list.
        m_measureTarget.transform.position = m_TargetGoalDot.transform.position;
        m_measureTarget.name = "MeasureTarget";
        m_perimeterTarget = m_measureTarget.transform.Find("Quadrilateral").gameObject;
        iTween.ColorTo(m_perimeterTarget, iTween.Hash("a", 0.4f, "time", 0.1f));
        m_perimeterRegion = m_measureTarget.transform.Find("Region").gameObject;
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4f, "time", 0.1f));
        m_perimeterFigure = m_measureTarget.transform.Find("Figure").gameObject;
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4f, "time", 0.1f));
    }
    //—————【初始化体积选择目标化】———————
    void InitVolumeSelectTarget(int Int)
    {
        // Volume squares use a spacing of 1 instead of 0.5.
        for (int i = 0; i < Int; i ++)
        {
            m_VolumeSelectTarget = Instantiate(m_VolumeSelectTargetPrefab);
            m_VolumeSelectTarget.name = (i + 1)+ "";
            m_VolumeSelectTarget.transform.parent = m_VolumeSelectTargetGroup.transform;
            m_VolumeSelectTarget.transform.localPosition = m_VolumeSelectButtonGoalDot.transform.position;
            m_VolumeSelectTarget.AddComponent<OnMouseAction>();
            m_AreaOrVolumeSelectTargetIst.Add(m_VolumeSelectTarget);
        }
        ArrangeTarget(m_AreaOrVolumeSelectTargetIst, 1f, 1f, ArrangeType.MoreRowFixedNumHorizontal, m_AreaOrVolumeSelectTargetIst.Count, 10);
    }
    /// <summary>
    /// Reads three side labels and stores their product as the expected volume.
    /// </summary>
    void InitVolume_Of_A_Side_Text()
    {
        m_targetFirstFigureText = Instantiate(m_TextMeshPrefab);
        m_targetFirstFigureText.SetActive(false);
        m_targetFirstFigureText.name = "FirstFigure";
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find(m_targetFirstFigureText.name);
        m_targetFirstFigureText.transform.localPosition = Vector3.zero;
        m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find(m_targetFirstFigureText.name).GetComponent<TextMesh>().text;
        m_targetFirstFigureTextNum = int.Parse(m_targetFirstFigureText.GetComponent<TextMesh>().text);
            
        m_targetSecondFigureText = Instantiate(m_TextMeshPrefab);
        m_targetSecondFigureText.SetActive(false);
        m_targetSecondFigureText.name = "SecondFigure";
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find(m_targetSecondFigureText.name);
        m_targetSecondFigureText.transform.localPosition = Vector3.zero;
        m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find(m_targetSecondFigureText.name).GetComponent<TextMesh>().text;
        m_targetSecondFigureTextNum = int.Parse(m_targetSecondFigureText.GetComponent<TextMesh>().text);

        m_targetThirdFigureText = Instantiate(m_TextMeshPrefab);
        m_targetThirdFigureText.SetActive(false);
        m_targetThirdFigureText.name = "ThirdFigure";
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetThirdFigureText.transform.parent = m_perimeterFigure.transform.Find(m_targetThirdFigureText.name);
        m_targetThirdFigureText.transform.localPosition = Vector3.zero;
        m_targetThirdFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetThirdFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find(m_targetThirdFigureText.name).GetComponent<TextMesh>().text;
        m_targetThirdFigureTextNum = int.Parse(m_targetThirdFigureText.GetComponent<TextMesh>().text);

        // The expected answer is the product of the three labelled sides, for example 2 × 3 × 4 =
        // 24.
        m_VolumeNum = m_targetFirstFigureTextNum * m_targetSecondFigureTextNum * m_targetThirdFigureTextNum;
    }
    
    //—————【初始化选择按钮类型按钮】————————
    void InitSelectTypeButton()
    {
        // One button is made per type, in the shuffled order. Each starts on the anchor, and
        // CentreArrangeTarget then spreads them out.
        for (int i = 0; i < m_SelectButtonTypeMax; i ++)
        {
            // m_SelectTypes holds a shuffled order, so the buttons appear in random order.
            m_SelectButtonType = Instantiate(m_SelectButtonTypeIst[m_SelectTypes[m_currentTest][i]]);
            m_SelectButtonType.transform.parent = m_SelectTargetGroup.transform;
            m_SelectButtonType.transform.localPosition = m_TypeSelectButtonGoalDot.transform.position;
            m_SelectButtonType.AddComponent<OnMouseAction>();
            m_SelectTypeIst.Add(m_SelectButtonType);
        }
        // Two buttons 5 apart around the anchor at x 0 end at x −2.5 and +2.5.
        CentreArrangeTarget(m_SelectTypeIst, 5.0f, false, ArrangeType.CentreArrangeHorizontal);
    }

    //—————【初始化目标点排下的】————————
    void InitTargetDot(int Int, Vector3 Pos, int X)
    {
        // Every dot starts at Pos, and ArrangeTarget then lays them in rows of X starting there.
        for (int i = 0; i < Int; i ++)
        {
            m_TargetDot = Instantiate(m_TargetDotPrefab);
            m_TargetDot.name = "TargetDot";
            m_TargetDot.transform.parent = m_TragetDotGroup.transform;
            m_TargetDot.transform.position = Pos;
            m_TargetDotIst.Add(m_TargetDot);
        }
        // The dots are arranged in rows of X with 0.5 spacing, matching the square size so the
        // squares land edge to edge.
        ArrangeTarget(m_TargetDotIst, 0.5f, 0.5f, ArrangeType.MoreRowFixedNumHorizontal, m_TargetDotIst.Count, X);
    }
    /// <summary>
    /// Makes Int dots at Pos, then arranges m_AreaOrVolumeSelectTargetIst with ArrangeVolumeTarget
    /// in layers of Lenght × Wide.
    /// </summary>
    void InitTargetDot(int Int, Vector3 Pos, int Lenght, int Wide)
    {
        for (int i = 0; i < Int; i ++)
        {
            m_TargetDot = Instantiate(m_TargetDotPrefab);
            m_TargetDot.name = "TargetDot";
            m_TargetDot.transform.parent = m_TragetDotGroup.transform;
            m_TargetDot.transform.position = Pos;
            m_TargetDotIst.Add(m_TargetDot);
        }
        ArrangeVolumeTarget(m_AreaOrVolumeSelectTargetIst, 1f, 1f, m_VolumeArrangeOffset,Lenght, Wide);
    }
    
    //—————【初始化数字显示面板】————————
    void InitNumberPanel()
    {
        // The count panel starts hidden at the origin; hover and tap move it over a square.
        m_NumberPanel = Instantiate(m_NumberPanelPrefab);
        m_NumberPanel.name = "NumberPanel";
        m_NumberPanel.transform.position = Vector3.zero;
        m_NumberPanel.SetActive(false);
        m_NumberPanelText = m_NumberPanel.transform.Find("Text").gameObject;
    }
    
    //—————【生成TextMesh物体文本】和字号——
    void InitSignText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, int FontSize)
    {
        // Makes a text at TextPos inside the text group and hands it back through the ref
        // parameter.
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextParentGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum + "";
        TextTarget.GetComponent<TextMesh>().fontSize = FontSize;
    }
    /*
     * 描述：该方法用来设置选项快闪以及正确时的层级为指定layer层 
     */
    void SetTargetLayer(GameObject Obj, int layer)
    {
        // The added amount is layer + 2 on top of the current order, so calling this again raises
        // it further.
        Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder =
            Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder + layer + 2;
    }
    
    /*—————【组垂直排列方】————————
    ***********************************
    */
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Lays items along x from the first item's current position; the first item is not moved.
        if (Ist.Count > 0 )
        {
            for (int i = 1; i < Ist.Count; i ++)
            {
                // An extra GroupObjdistanceX gap is inserted before each index that is a multiple
                // of SeveralGroup, starting from the second group. For example, SeveralGroup 5
                // adds gaps before items 5, 10 and so on.
                if (i == (i / SeveralGroup) * SeveralGroup && i > 1)
                {
                    // With spacing 1, gap 0.5 and groups of 5, items land at 0, 1, 2, 3, 4, 5.5,
                    // 6.5 and so on from the first.
                    Ist[i].transform.position = Ist[i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1 , 0, 0);
                }
                else
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1 , 0, 0);
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    

         /*—————【列表物体排列方法】————————
     * 描述：将传入的物体的列表按照传入的参数进行排列
     * 参数一：传入的物体列表
     * 参数二：传入的列表的x轴距离
     * 参数三：传入的列表的y轴距离
     * 参数四：实现的方法类型
       ***********************************
     */
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // Each item is placed relative to an earlier one, so the first item's position sets the
        // whole layout.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    // The row count is ceil(Count / Num). For example, 23 items in rows of 10
                    // gives 3 rows.
                    for (int i = 0; i < ((Ist.Count % Num == 0) ? Ist.Count / Num : Ist.Count / Num + 1); i ++)
                    {
                        // The first row's start stays where the caller put it.
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1 , 0, 0);
                        }
                        // Each pass lays every later item in one line. The next pass then
                        // overwrites from its own row start, so each item ends up with the value
                        // from the last pass that reached it.
                        for (int j = 1 + i * Num; j < Ist.Count; j ++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0 , 1, 0);
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    // With 23 items in rows of 10 at spacing 0.5, pass 0 lines up all 23. Pass 1
                    // moves item 10 above item 0 and re-lines items 11 to 22 from it, and pass 2
                    // moves item 20 above item 10 and re-lines items 21 and 22. This leaves rows
                    // of 10, 10 and 3.
                    for (int i = 0; i < ((Ist.Count % Num == 0) ? Ist.Count / Num : Ist.Count / Num + 1); i ++)
                    {
                        if (i * Num != 0)
                        {
                            // The first item of each row sits ObjdistanceY above the first item of
                            // the row before, so rows stack upward.
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0 , 1, 0);
                        }
                        for (int j = 1 + i * Num; j < Ist.Count; j ++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1 , 0, 0);
                        }
                    }
                    break;
            }
        }
        else
        {
            // An empty list is only logged.
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
        
    }
    
     /*—————【列表物体排列方法】————————
     * 描述：将传入的物体的列表按照传入的参数进行排列
     * 参数一：传入的物体列表
     * 参数二：传入的列表的x轴距离
     * 参数三：传入的列表的y轴距离
     * 参数四：每个物体之间的偏移
       ***********************************
     */
    void ArrangeVolumeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, Vector2 ObjdistanceZ, int NumLength, int NumWide)
    {
        // One layer holds NumLength × NumWide items. Each new layer is shifted ObjdistanceY
        // upward.
        int Num = NumWide * NumLength;
        if (Ist.Count > 0)
        {
            // The layer count is ceil(Count ÷ Num), and each layer's first item sits ObjdistanceY
            // above the previous layer's first item.
            for (int i = 0; i < ((Ist.Count % Num == 0) ? Ist.Count / Num : Ist.Count / Num + 1); i ++)
            {
                if (i * Num != 0)
                {
                    Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0 , 1, 0);
                }
                // For NumLength 2 and NumWide 3 with offset (0.23, 0.41), items 0, 1 and 2 step
                // diagonally from item 0. Item 3 starts ObjdistanceX to the right of item 0, and
                // item 6 opens the next layer above item 0.
                for (int j = 0; j < NumLength; j ++)
                {
                    if (j * NumWide != 0)
                    {
                        int rowCount = ((Ist.Count % NumWide == 0) ? Ist.Count / NumWide : Ist.Count / NumWide + 1);
                        // Checking against the total row count skips a row start past the last
                        // item.
                        if (j + i * Num / NumWide < rowCount)
                        {
                            Ist[i * Num + j * NumWide].transform.position =
                                Ist[i * Num + j * NumWide - NumWide].transform.position +
                                ObjdistanceX * new Vector3(1, 0, 0);
                        }
                    }
                        for (int l = 1 + j * NumWide; l < j * NumWide + NumWide; l ++)
                        {
                            // This skips positions past the end of a partial last row.
                            if (i * Num + l < Ist.Count)
                            {
                                // Within a row, each item steps by the diagonal offset instead of
                                // a straight line, which gives a slanted stack.
                                Ist[i * Num + l].transform.position = Ist[i * Num + l - 1].transform.position +
                                                                      new Vector3(ObjdistanceZ.x, ObjdistanceZ.y, 0);
                            }
                        }
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

     /*—————【列表物体排列方法】————————
     * 描述：将传入的物体的列表按照传入的参数进行排列
     * 参数一：传入的物体列表
     * 参数二：传入的列表的x轴距离
     * 参数三：传入的列表的y轴距离
     * 参数四：实现的方法类型
       ***********************************
     */
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Chains each item from the one before it, horizontally or vertically; the first item
        // stays put.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int i = 1; i < Ist.Count; i ++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1 , 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    for (int i = 1; i < Ist.Count; i ++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0 , 1, 0);
                    }
                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
        
    }
    
    /*—————【列表物体排列方法】————————  
     * 描述：将传入的物体的列表按照传入的参数进行居中排列
     * 参数一：传入的物体列表
     * 参数二：传入的列表的物体距离
     * 参数三：是否调用动画
     * 参数四：实现的方法类型
       ***********************************
     */
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        // Moves items outward from where they are, so callers stack them at one point first.
        // Without tweening, a value built from the world position is written to localPosition,
        // which agrees only while the parent sits at the origin.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    // A single item is left where it is.
                    if (Ist.Count == 1)
                    {
                        return;
                    }//如果只有一个就不进行排序
                    if ((Ist.Count % 2) == 0)//如果是偶数个先从中间分开
                    {
                        // With an even count, no item sits on the centre. The two middle items are
                        // half a step away. For example, 4 items with spacing 5 end at -7.5, -2.5,
                        // +2.5 and +7.5 from where they started.
                        float Distance = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i --)
                        {                                                            
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - Distance,
                                        "time", 1,  "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - Distance,
                                        Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - Distance, "easeType", iTween.EaseType.linear,
                                        "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Distance,
                                        Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                            }
                            // Each item further out moves one step more than its inner neighbour.
                            Distance += Objdistance;
                        }
                        Distance = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i ++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + Distance,
                                        "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + Distance,
                                        Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                Distance += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i],
                                        iTween.Hash("x", Ist[i].transform.position.x + Distance, "easeType",
                                            iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Distance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                Distance += Objdistance;
                            }
                        }
                    }
                    else//如果是奇数个
                    {
                        // With an odd count, the middle item stays and the others move out in
                        // whole steps. For example, 3 items with spacing 5 move by -5, 0 and +5.
                        float Distance = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i --)
                        {                                                            
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i],
                                    iTween.Hash("x", Ist[i].transform.position.x - Distance, "easeType",
                                        iTween.EaseType.linear,
                                        "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Distance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            Distance += Objdistance;
                        }
                        Distance = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i ++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i],
                                    iTween.Hash("x", Ist[i].transform.position.x + Distance, "easeType",
                                        iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Distance,
                                    Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            Distance += Objdistance;
                        }
                    }
                    break;
                // The vertical case repeats the horizontal one on y.
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)
                    {
                        return;
                    }//如果只有一个就不进行排序
                    if ((Ist.Count % 2) == 0)//如果是偶数个先从中间分开
                    {
                        float Distance = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i --)
                        {                                                            
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1],
                                        iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - Distance,
                                            "time", 1, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x,
                                        Ist[Ist.Count / 2 - 1].transform.position.y - Distance, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Distance, "easeType", iTween.EaseType.linear,
                                        "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                        Ist[i].transform.position.y - Distance, Ist[i].transform.position.z);
                                }
                            }
                            Distance += Objdistance;
                        }
                        Distance = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i ++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + Distance,
                                        "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition =
                                        new Vector3(Ist[Ist.Count / 2].transform.position.x,
                                            Ist[Ist.Count / 2].transform.position.y + Distance,
                                            Ist[Ist.Count / 2].transform.position.z);
                                }
                                Distance += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i],
                                        iTween.Hash("y", Ist[i].transform.position.y + Distance, "easeType",
                                            iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                        Ist[i].transform.position.y + Distance, Ist[i].transform.position.z);
                                }
                                Distance += Objdistance;
                            }
                        }
                    }
                    else//如果是奇数个
                    {
                        float Distance = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i --)
                        {                                                            
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i],
                                    iTween.Hash("y", Ist[i].transform.position.y - Distance, "easeType",
                                        iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                    Ist[i].transform.position.y - Distance, Ist[i].transform.position.z);
                            }
                            Distance += Objdistance;
                        }
                        Distance = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i ++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i],
                                    iTween.Hash("y", Ist[i].transform.position.y + Distance, "easeType",
                                        iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Distance, Ist[i].transform.position.z);
                            }
                            Distance += Objdistance;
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
    
    //—————————【初始化并开启画线】————————
    void SetLine()
    {
        // A fresh line with no points is created each time a perimeter trace starts.
        // ClearALLTarget destroys it together with its canvas.
        m_line = new VectorLine("line", new List<Vector2>(), null, 0.06f, LineType.Continuous, Joins.Fill); // Join lines at their ends to look nice
        m_line.color = m_LineColor; // Set the line color.
        m_line.drawTransform = transform; // Make the line an child of the stage.
        // Resetting this lets SetMoveLine append corner points again for the new trace.
        m_addLine = false;
    }
    
    //－－－－－－【刷新滴管动态】－－－－－－
    void RefreshMeasureBallstatus()
    {
        // The ball is clamped to the ruler so that Num stays in [0, 25].
        m_measureBall.transform.position = new Vector3(Mathf.Clamp(m_measureBall.transform.position.x, -6.25f, 6.25f),
            m_measureBall.transform.position.y, m_measureBall.transform.position.z);
        // Each half unit of ruler is one length unit. For example, x = -1.25 gives Num = 10.
        Num = (m_measureBall.transform.position.x + 6.25f) / 0.5f;
        // The labels show the rounded reading while Num keeps the fraction. For example, x = −1.1
        // gives Num 10.3, the text "10" and a blue-line scale of 5.15.
        m_fixRulerText.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num) + "";
        m_measureFigure.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num) + "";
        m_blueLine.transform.localScale = new Vector3(Num * 0.5f, 1f, 1f);
        
        //如果是pad上的情况
        if (ResourceManager.Instance.isTablet && Num > 0)
        {
            // On tablets, any reading above zero marks the pending choice as a perimeter
            // measurement and enables confirm; a reading of 0 leaves the button as it was.
            m_ISNUMBERBUTTON = false;
            m_BACKSPACE = false;
            m_TYPEBUTTON = false;
            m_ISPREIMTER = true;
            m_ISAREA = false;
            m_ISVOLUME = false;
            base.ChangeiOSConfirmButton(true);
        }
    }
    
    //－－－－－－【重做当前操作关卡】－－－－－－
    private void RedoCurrentTest()
    {
        // A redo is ignored while a result is playing out. The same flag also blocks all input in
        // MouseActions.
        if (m_duringAnimation)
        {
            return;
        }
        // The confirm button is turned off and the result cleared before rebuilding. m_currentTest
        // is unchanged, so NewTest rebuilds the same test.
        base.ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }
    
    //－－－－－－【iOS的交互】－－－－－－
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet flow: taps preview a choice or press a button, and the confirm button commits
        // whatever the mode flags describe.
        switch (eventString)
        {
            // On tablets a tap previews a choice. The first block clears the previous preview,
            // then marks squares 1..N and shows the count above square N.
            case "enter":
                if (sender != p_iOSConfirmButton)
                {
                    // The tapped square's parent name chooses the area or volume branch.
                    if (m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
                    {
                        //进入图形后让数字面板显示
                        m_ISNUMBERBUTTON = false;
                        m_BACKSPACE = false;
                        m_TYPEBUTTON = false;
                        m_ISPREIMTER = false;
                        m_ISAREA = true;
                        m_ISVOLUME = false;
                        // The previous preview, panel and markers alike, is cleared before the new
                        // count is shown.
                        m_NumberPanel.SetActive(false);
                        RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst,0);
                        //首先将所有入口的小图片设置为false
                        for (int i = 0; i < m_AreaOrVolumeSelectTargetIst.Count; i ++)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        }
                        // The square's name is its count, so tapping square 7 marks squares 1 to 7
                        // and shows 7 above square 7.
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        //打开入口标志
                        m_NumberPanel.SetActive(true);
                        RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst,m_buttonNumber);
                        for (int i = 0; i < m_buttonNumber; i ++)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                        // A previewed count turns confirm on.
                        base.ChangeiOSConfirmButton(true);
                    }

                    if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup")
                    {
                        //进入图形后让数字面板显示
                        m_ISNUMBERBUTTON = false;
                        m_BACKSPACE = false;
                        m_TYPEBUTTON = false;
                        m_ISPREIMTER = false;
                        m_ISAREA = false;
                        m_ISVOLUME = true;
                        m_NumberPanel.SetActive(false);
                        RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst,0);
                        //首先将所有入口的小图片设置为false
                        for (int i = 0; i < m_AreaOrVolumeSelectTargetIst.Count; i ++)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        }
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        //打开入口标志
                        m_NumberPanel.SetActive(true);
                        RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst,m_buttonNumber);
                        for (int i = 0; i < m_buttonNumber; i ++)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                        base.ChangeiOSConfirmButton(true);
                    }
                }
                break;
            case "exit":
                if (sender != p_iOSConfirmButton)
                {
                    // Sliding off a pressed digit button hides its rim and pressed look and drops
                    // the press.
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        m_buttonName.transform.Find("Click").gameObject.SetActive(false);
                    }

                    // Hover state is cleared only for the object that was pressed, tracked through
                    // m_IsClickButton, so sliding off another object does nothing.
                    if (m_buttonName.name == "Backspace" &&m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
                    }
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                    }
                }
                break;
            case "down":
                // Only the confirm button commits on tablets. The flags set by the last preview or
                // ruler drag decide what is committed.
                if (sender == p_iOSConfirmButton)
                {
                    if (m_ISPREIMTER)
                    {
                        // These are the same steps as the desktop double-click: freeze the ball,
                        // start the trace and lock input.
                        m_IsMDoubleClick = true;
                        DoubleClickAfter();
                        m_duringAnimation = true;
                        base.ChangeiOSConfirmButton(false);
                    }//如果是周长测量就执行下面的方法 
                    else if(m_ISAREA)//如果是面积选择面板就执行下面的方法
                    {
                        // Area commit runs the same sequence as a desktop click, using the count
                        // stored at preview time.
                        for (int i = 0; i < m_buttonNumber; i ++)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                        m_duringAnimation = true;
                        ProduceMeasureFigure();
                        // The panel fades out after 0.5 s, then Hide deactivates it and restores
                        // its alpha.
                        iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 0.5f, "delay", .5f, "oncomplete",
                            "Hide", "oncompleteparams", m_NumberPanel,
                            "oncompletetarget", this.gameObject));
                        HideUnnecessaryTarget(m_AreaOrVolumeSelectTargetIst);
                        TidyRightTarget();
                        // The delay gives the unused squares time to shrink away (0.5 delay + 0.5
                        // tween) before the chosen ones move onto the shape.
                        Invoke("MoveSelectTarget", 1.0f);
                    }
                    else if (m_ISVOLUME)//如果是体积选择面板就执行下面的方法
                    {
                        for (int i = 0; i < m_buttonNumber; i ++)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                        m_duringAnimation = true;
                        ProduceMeasureFigure();
                        iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 0.5f, "delay", .5f, "oncomplete",
                            "Hide", "oncompleteparams", m_NumberPanel,
                            "oncompletetarget", this.gameObject));
                        HideUnnecessaryTarget(m_AreaOrVolumeSelectTargetIst);
                        TidyRightTarget();
                        Invoke("MoveSelectTarget_Volume", 1.0f);
                    }

                    // Confirm is turned off after any commit, and also when no mode flag is set.
                    base.ChangeiOSConfirmButton(false);
                }
                else
                {
                    // A press on a digit button shows its rim and pressed look and remembers the
                    // button for "up".
                    if (m_buttonName.transform.parent.name == "ButtonManager")
                    {
                        m_IsClickButton = m_buttonName;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Click").gameObject.SetActive(true);
                    }
                    if (m_buttonName.name == "Backspace")
                    {
                        m_IsClickButton = m_buttonName;
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                    }
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                        m_IsClickButton=m_buttonName;
                    }
                }

                break;
            case "up":
                if (sender != p_iOSConfirmButton)
                {
                    // A digit counts only if press and release happened on the same button.
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("Click").gameObject.SetActive(true);
                        // The first digit entered is the tens digit, the second is the ones digit.
                        // Blocking input after the ones digit stops a third digit from being taken
                        // while the answer plays out.
                        if (m_IsStartOneNum)
                        {
                            m_duringAnimation = true;
                            m_buttonOneNumber =
                                int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                        }
                        else
                        {
                            m_buttonTenNumber =
                                int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                        }
                        // The short delay lets the pressed-state sprite show before ButtonClick
                        // changes the panel.
                        Invoke("ButtonClick", 0.1f);
                    }

                    if (m_buttonName.name == "Backspace" && m_IsClickButton == m_buttonName)
                    {
                        // Releasing on the pressed Backspace runs the same reset as a desktop
                        // click.
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                        ClickBackspace();
                    }
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                    }
                }
                break;
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Every input, including redo, is ignored while a result animation runs.
        if (m_duringAnimation)
        {
            return;
        }
        // The base class handles the event first, and p_blocked is checked after it.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo acts on press; the m_duringAnimation check at the top already ignores it during
        // playback.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar buttons are left to the base class, so they never become m_buttonName.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // The confirm button never replaces m_buttonName, so on tablets the last tapped object is
        // still known when confirm is pressed.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }

        // Tablets take their own path; the switch below is for desktop only.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    // Hovering over a digit button shows its rim and pressed look, and leaving
                    // hides them.
                    if (m_buttonName.transform.parent.name == "ButtonManager")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Click").gameObject.SetActive(true);
                    }

                    // Backspace shows its highlighted sprite while the pointer is over it.
                    if (m_buttonName.name == "Backspace")
                    {
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                    }

                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                    }

                    // On desktop, hovering over square N previews a count of N: squares 1..N are
                    // marked, and "exit" clears them.
                    if (m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        m_NumberPanel.SetActive(true);
                        RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst,m_buttonNumber);
                        for (int i = 0; i < m_buttonNumber; i ++)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                    }
                    if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        m_NumberPanel.SetActive(true);
                        RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst,m_buttonNumber);
                        for (int i = 0; i < m_buttonNumber; i ++)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                    }

                    break;

                case "exit":
                    if (m_buttonName.transform.parent.name == "ButtonManager")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        m_buttonName.transform.Find("Click").gameObject.SetActive(false);
                    }

                    if (m_buttonName.name == "Backspace")
                    {
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
                    }

                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                    }
                    // Leaving a square clears the panel and every marker, so a preview lasts only
                    // while the pointer is over a square.
                    if (m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
                    {
                        m_NumberPanel.SetActive(false);
                        RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst,0);
                        for (int i = 0; i < m_AreaOrVolumeSelectTargetIst.Count; i ++)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        }
                    }
                    if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup")
                    {
                    }
                    break;
                case "down":
                    // A second press in the 0.1 s before ButtonClick runs is ignored, so one press
                    // cannot be read twice.
                    if (m_buttonName.transform.parent.name == "ButtonManager" && !IsInvoking("ButtonClick"))
                    {
                        m_buttonName.transform.Find("Click").gameObject.SetActive(true);
                        // The first press fills the tens digit and the second the ones digit;
                        // input locks after the second.
                        if (m_IsStartOneNum)
                        {
                            m_duringAnimation = true;
                            m_buttonOneNumber =
                                int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                        }
                        else
                        {
                            m_buttonTenNumber =
                                int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                        }

                        Invoke("ButtonClick", 0.1f);
                    }

                    // On desktop, Backspace acts on press.
                    if (m_buttonName.name == "Backspace")
                    {
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                        ClickBackspace();
                    }

                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                    }

                    // On desktop, clicking commits at once, with no confirm step.
                    if (m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
                    {
                        //记录个数
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        for (int i = 0; i < m_buttonNumber; i ++)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                        // Commit: lock input, make the result text, fade the panel, shrink the
                        // unchosen squares, split right from extra, then move the right squares
                        // onto the grid after 1 s.
                        m_duringAnimation = true;
                        ProduceMeasureFigure();
                        iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 0.5f, "delay", .5f, "oncomplete",
                            "Hide", "oncompleteparams", m_NumberPanel,
                            "oncompletetarget", this.gameObject));
                        HideUnnecessaryTarget(m_AreaOrVolumeSelectTargetIst);
                        TidyRightTarget();
                        Invoke("MoveSelectTarget", 1.0f);
                    }
                    if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup")
                    {
                    }
                    break;
            }
        }
    }
    //—————【不需要的选择目标隐藏】———————
    void HideUnnecessaryTarget(List<GameObject> Ist)
    {
        // Squares from index m_buttonNumber onward are the ones not chosen. They shrink to zero
        // and are then deactivated by HideSelect.
        for (int i = m_buttonNumber; i < Ist.Count; i ++)
        {
            // The shrink starts after 0.5 s and lasts 0.5 s, ending as MoveSelectTarget starts at
            // 1 s.
            iTween.ScaleTo(Ist[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", 0.5f, "easeType",
                iTween.EaseType.linear,  "oncomplete", "HideSelect", "oncompleteparams", Ist[i], "oncompletetarget",
                this.gameObject));
        }
    }
    //—————【隐藏gameObject】———————————
    void HideSelect(GameObject I)
    {
        // Called by iTween when a square's shrink ends; it deactivates that square.
        I.SetActive(false);
    }

    void Hide(GameObject obj)
    {
        // The alpha is restored before the panel is hidden, so it is opaque the next time it is
        // shown after a fade-out.
        iTween.ColorTo(obj, iTween.Hash("a", 1, "time", 0));
        obj.SetActive(false);
    }
    
    //—————【-如果没有传入值则初始数字面板位置】—————————
    void RefurbishNumPanel(List<GameObject> Ist, int Int)
    {
        if (Int > 0)
        {
            // This places the panel 0.5 above square Int, taking index Int - 1 because names start
            // at 1. Int must not exceed the list length.
            m_NumberPanel.transform.position = new Vector3(Ist[Int - 1].transform.position.x, Ist[Int - 1].transform.position.y + .5f, 0);
            // Int is both the count shown and the number of the square the panel sits over.
            m_NumberPanelText.GetComponent<TextMesh>().text = Int+"";
        }
        else
        {
            // With 0, the panel goes back to the origin and shows "0".
            m_NumberPanel.transform.position = Vector3.zero;
            m_NumberPanelText.GetComponent<TextMesh>().text = Int+"";
        }
    }
    
    //—————【生成选择结果数字文本】————
    private void ProduceMeasureFigure()
    {
        m_measureFigure = Instantiate(m_TextMeshPrefab);
        // Parented to the text group so that ClearALLTarget removes it.
        m_measureFigure.transform.parent = m_TextParentGroup.transform;
        // The result text starts where the panel's count is shown, so it appears to lift off the
        // panel.
        m_measureFigure.transform.localPosition = m_NumberPanel.transform.Find("Text").position;
        m_measureFigure.GetComponent<TextMesh>().fontSize = 35;
        m_measureFigure.GetComponent<TextMesh>().text = m_buttonNumber + "";
        // The result text fades to 40% over 1.5 s. If the count is right, EndJudge moves it into
        // the equation and AreaMeasureRight makes it opaque again.
        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 0.4f, "time", 1.5f));
        // The side texts are moved into the text group so they survive the figure's destruction
        // and are cleared together with it.
        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;
    }
    
    /*-----------------【按下退格干的事】--------------*/
     private void ClickBackspace()
    {
        // The tens text is removed, so the next digit press makes a new one.
        Destroy(m_SelectTenText);
        // On tablets every rim is cleared, since a press may have left one showing.
        if (ResourceManager.Instance.isTablet)
        {
            foreach (Transform obj in m_PerimeterSelectButton.transform.Find("ButtonManager"))
            {
                obj.transform.Find("Rim").gameObject.SetActive(false);
            }
        }
        m_tenFillLift.SetActive(true);
        m_tenFillRight.transform.Find("Show").gameObject.SetActive(false);
        m_buttonText.GetComponent<TextMesh>().text = "十位";
        m_buttonArrows.transform.localPosition = new Vector3(-0.3f, -0.91f, 0f);
        m_buttonBackspace.SetActive(false);
        // Every button is dimmed and switched off first, and the loop below turns the first four
        // back on.
        for (int i = 0; i < m_selectButtonChildIst.Count; i ++)
        {                
            iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 0.5f, "time", 0));
            m_selectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = false;
            m_selectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        // After a backspace, only the first four digit buttons can be used again for the tens
        // digit.
        for (int i = 0; i < 4; i ++)
        {                
            iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
            if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
            {
                m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(.8f ,.75f);
            }
            if (m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
            {
                m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
            }
            else
            {
                m_selectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = true;
                m_selectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = true;
            }
        }                
        // Here m_buttonName is the Backspace button that triggered this call.
        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
        // Input returns to the tens digit.
        m_IsStartOneNum = false;
    }
    
    
     /*—————-【点击按钮之后】—————————
     * 描述：该方法会将按下的按钮执行对应操作
       -----------------------------------
     */
    private void ButtonClick()
    {
        // Runs 0.1 s after a digit press; m_IsStartOneNum says whether this is the second digit.
        if (m_IsStartOneNum)
        {
            m_buttonName.transform.Find("Click").gameObject.SetActive(false);
            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
            // This combines the two digits. For example, tens 3 and ones 7 give 37.
            m_buttonNumber = m_buttonOneNumber + m_buttonTenNumber * 10;
            // The finished number is re-centred on the fill anchor at x 0.
            m_SelectTenText.transform.position = new Vector3(0, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
            if (m_buttonTenNumber == 0)
            {
                // A zero tens digit is shown with a leading zero. For example, 5 becomes "05".
                m_SelectTenText.GetComponent<TextMesh>().text = "0" + m_buttonNumber;  
            }
            else
            {
                m_SelectTenText.GetComponent<TextMesh>().text = m_buttonNumber + "";
            }

            // The pad and boxes are hidden once both digits are in.
            m_PerimeterFill.SetActive(false);
            m_PerimeterSelectButton.SetActive(false);
            m_IsStartTenNum = true;
            //如果是周长
            if (m_LevelTypes[m_currentTest] == 0)
            {
                // Typed perimeter reuses the ruler judging by setting Num to the typed number.
                Num = m_buttonNumber;
                // For 12, the line starts at x = −3, y = −2.5, with a blue x scale of 6.
                InitLine(new Vector3(-m_buttonNumber / 4, -2.5f, 0f), m_buttonNumber);
                SelectButtonInvoke();
            }
            else if (m_buttonNumber == 0)
            {
                iTween.MoveTo(m_SelectTenText, iTween.Hash("position",
                        new Vector3(m_AreaSelectButtonGoalDot.transform.position.x - .5f, m_AreaSelectButtonGoalDot.transform.position.y - .5f, 0), "time",
                        1, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete",
                        "EndJudge", "oncompletetarget",
                        this.gameObject));
            }

            else
            { 
                // Any other number moves the text toward the grid anchor, then
                // SelectButtonInvokeArea makes that many squares.
                iTween.MoveTo(m_SelectTenText, iTween.Hash("position",
                        new Vector3(m_AreaSelectButtonGoalDot.transform.position.x - .5f, m_AreaSelectButtonGoalDot.transform.position.y - .5f, 0), "time",
                        1, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete",
                        "SelectButtonInvokeArea", "oncompletetarget",
                        this.gameObject));
            }
        }
        else
        {
            m_buttonName.transform.Find("Click").gameObject.SetActive(false);
            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
            // First digit: a new text shows the tens digit over the left box.
            m_SelectTenText = Instantiate(m_TextMeshPrefab);
            // The text is shifted left by half a digit width, m_TextSpacing × fontSize / 100 / 2.
            // The prefab's font size is used here because 35 is set afterward.
            m_SelectTenText.transform.position = new Vector3(m_FillGoalDot.transform.position.x - m_TextSpacing * m_SelectTenText.GetComponent<TextMesh>().fontSize / 100f / 2f, m_FillGoalDot.transform.position.y,
                m_FillGoalDot.transform.position.z);
            m_SelectTenText.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            m_SelectTenText.GetComponent<TextMesh>().text = m_buttonTenNumber + "";
            m_SelectTenText.GetComponent<TextMesh>().fontSize = 35;
            m_SelectTenText.transform.parent = m_TextParentGroup.transform;
                    
            // The panel switches to the ones digit: the left box is hidden, the right marker
            // shown, the label and arrows changed, and backspace shown.
            m_tenFillLift.SetActive(false);
            m_tenFillRight.transform.Find("Show").gameObject.SetActive(true);
            m_buttonText.GetComponent<TextMesh>().text = "个位";
            m_buttonArrows.transform.localPosition = new Vector3(0.3f, -0.91f, 0f);
            m_buttonBackspace.SetActive(true);
            // Every button becomes usable for the ones digit, with a collider or OnMouseAction
            // added where one is missing.
            for (int i = 0; i < m_selectButtonChildIst.Count; i ++)
            {                
                iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
                if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
                {
                    m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(.8f ,.75f);
                }
                if (m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
                {
                    m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
                }
                else
                {
                    m_selectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = true;
                    m_selectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = true;
                }
            }
            // The next press is the ones digit.
            m_IsStartOneNum = true;
        }
    }
    
    /// <summary>
    /// Typed perimeter: moves the line to the first corner and starts the trace, as
    /// DoubleClickAfter does for the ruler.
    /// </summary>
    void SelectButtonInvoke()
    {
        iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "easeType",
                iTween.EaseType.linear, "delay",
                1, "time", 1, "oncomplete", "MeasureLineMoveAfter", "oncompletetarget",
                this.gameObject));
        // The typed number moves to (−2.5, −4), the same place the ruler readout goes.
        iTween.MoveTo(m_SelectTenText, iTween.Hash("position", new Vector3(-2.5f,-4f,0), "time",
            1, "delay", 1, "easetype", iTween.EaseType.easeInBack));
        // This scale makes the entered number shrink to the same size as the side labels.
        float Size = ((float) m_targetFirstFigureText.GetComponent<TextMesh>().fontSize /
                      (float) m_SelectTenText.GetComponent<TextMesh>().fontSize);
        // With both texts at size 35 the ratio is 1, so the number shrinks from its 1.5 scale to
        // 1.
        iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(Size, Size, Size), 
            "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack));
        // The side texts move to the text group, so destroying the shape later keeps them.
        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetThirdFigureText.transform.parent = m_TextParentGroup.transform;
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.transform.parent = m_TextParentGroup.transform;
        }
    }
    
    /// <summary>
    /// Typed area: once the number has moved, the squares are made, marked and moved like a clicked
    /// selection.
    /// </summary>
    void SelectButtonInvokeArea()
    {
        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;

        // For a typed answer, exactly that many squares are created, and all are marked as chosen.
        InitAreaSelectTarget(m_buttonNumber);
        for (int i = 0; i < m_buttonNumber; i ++)
        {
            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
        }
        TidyRightTarget();
        Invoke("MoveSelectTarget", 1.0f);
    }
    
    //—————【依次移动右方物体列表】———————
    void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst)
    {
        for (int i = 0; i < Ist.Count; i ++)
        {
            // Each square starts 0.1 s after the one before it. Only the last one triggers
            // EndJudge, so judging waits for the whole group. targetIst must hold at least as many
            // items as Ist.
            if (i == Ist.Count - 1)
            {
                // With 12 squares, the last one starts at 0.5 + 11 × 0.1 = 1.6 s and lands at 2.6
                // s, which is when EndJudge runs.
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time",
                        1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete",
                        "EndJudge", "oncompletetarget",
                        this.gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time",
                    1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
            }
        }
    }
    //—————【依次移动左方物体列表】———————
    IEnumerator MoveErrorTargetList(List<GameObject> ErrorIst, float Offsett)
    {
        // The one-second wait lets ErrorFlicker finish (its last step ends at 0.8 s) before the
        // extra squares move.
        yield return new WaitForSeconds(1);
        for (int i = 0; i < ErrorIst.Count; i ++)
        {
            if (i == ErrorIst.Count - 1)
            {
                // The extra squares line up on the ground beside the creature, spaced Offsett
                // apart. Only the last one calls InvokeFinish.
                iTween.MoveTo(ErrorIst[i],
                    iTween.Hash("x", m_Monster.transform.position.x + i * Offsett, "y", m_Ground.transform.position.y + ErrorIst[i].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1,
                        "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete",
                        "InvokeFinish", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(ErrorIst[i],
                    iTween.Hash("x", m_Monster.transform.position.x + i * Offsett, "y", m_Ground.transform.position.y + ErrorIst[i].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1,
                        "delay", 0.5f, "easeType", iTween.EaseType.linear));
            }
        }
    }

    /*—————【双击结束干的事】—————————
     * 描述：双击结束后，把滴管剩余的都给干掉
     * ---------------------------------
     */
    private void DoubleClickAfter()
    {
        // The measure line moves to the first corner before tracing, and MeasureLineMoveAfter
        // starts the trace.
        iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "easeType",
                iTween.EaseType.linear, "delay",
                1, "time", 1, "oncomplete", "MeasureLineMoveAfter", "oncompletetarget",
                this.gameObject));
        // The ruler and ball fade out over 0.5 s while the line waits out its 1 s delay.
        iTween.ColorTo(m_fixRuler, iTween.Hash("a", 0f, "time", 0.5f));
        iTween.ColorTo(m_measureBall, iTween.Hash("a", 0f, "time", 0.5f));
        // The readout is detached from the fading ball first. Otherwise it would fade and hide
        // along with it.
        m_measureFigure.transform.parent = null;
        // The readout is made opaque and shown, moves down to (−2.5, −4) and fades to 40% over 1.5
        // s.
        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 1, "time", 0));
        m_measureFigure.SetActive(true);
        iTween.MoveTo(m_measureFigure, iTween.Hash("position", new Vector3(-2.5f,-4f,0), "time",
            1, "delay", 1f, "easetype", iTween.EaseType.linear));
        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 0.4f, "time", 1.5f));
        // The side texts and the readout move into the text group, which outlives the shape.
        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetThirdFigureText.transform.parent = m_TextParentGroup.transform;
        m_measureFigure.transform.parent = m_TextParentGroup.transform;
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.transform.parent = m_TextParentGroup.transform;
        }

        // This stops OnGUI from taking another double-click for this test.
        m_IsAllowDoubleClick = true;
    }
    
    /*—————————【鼠标进入出来重设按钮颜色】————————
     * 描述：当鼠标进入出来是班退回原始颜色
     */
    void ChangeButtonColor()
    {
        // Resets the current button's tint to white at once.
        iTween.ColorTo(m_buttonName, iTween.Hash("color", new Color(1f, 1f, 1f), "time", 0));
    }

    /// <summary>
    /// Drives the trace one leg per call. It moves the line to the next corner over side ÷
    /// perimeter of m_drawLineTime and shrinks the blue line by that side.
    /// </summary>
    void LineTween()
    {
        Debug.Log("进入了画线");
        // Triangle 3, 4, 5 with Num 10: leg 1 shrinks the blue line to (10 − 3) × 0.5 = 3.5, and
        // leg 2 shrinks it to (7 − 4) × 0.5 = 1.5. Leg 3 compares 10 with 12 and takes the
        // too-short ending.
        if (m_TargetTypes[m_currentTest] == 3)
        {
            // m_countDot is 0 when MeasureLineMoveAfter calls in. The onstart call to
            // AddStartMoveDot raises it to 1 and adds the first point without starting another
            // leg.
            if (m_countDot <= 1)//第一次进
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[1].transform.position,
                    "time", (float) (m_targetFirstFigureTextNum / m_perimeterNum)  * m_drawLineTime,
                    "easeType", iTween.EaseType.linear, "onstart", "AddStartMoveDot", "onstarttarget",
                    this.gameObject, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget",
                    this.gameObject));
                // If the measured length is longer than this side, the blue line shrinks by the
                // side length and the trace continues. Otherwise it runs out on this side and
                // judging follows.
                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), m_targetFirstFigureTextNum, false);
                }
                else
                {
                    // The length runs out on the first side, so this is the final comparison,
                    // timed by Num. For Num 2 on a 3-4-5 triangle, 2 < 12, so the line shrinks to
                    // 0 over 2 ÷ 12 × 5 ≈ 0.83 s and SmallerThan stops the trace.
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num), true);
                }
            }
            else if (m_countDot == 2)//第二次进
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[2].transform.position, 
                    "time", (float) (m_targetSecondFigureTextNum / m_perimeterNum) * m_drawLineTime,
                    "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum > 0)
                {
                    // Both arguments are in units: what remains before this side, and this side.
                    RelativeTimeShrink(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, m_targetSecondFigureTextNum, false);
                }
                else
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, true);
                }
            }
            else if (m_countDot == 3)//第三次进也就是最后一次进，发生停顿
            {
                //画线到起点
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, 
                    "time", (float) (m_targetThirdFigureTextNum / m_perimeterNum) * m_drawLineTime, "easeType", iTween.EaseType.linear,
                    "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));

                // The last leg always judges, and passes what is left after two sides as its
                // timing length.
                RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, true);
            }
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            // Four-sided shapes use the same scheme, with one more leg before the return to corner
            // 0.
            if (m_countDot <= 1)//第一次进
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[1].transform.position, 
                    "time", (float) (m_targetFirstFigureTextNum / m_perimeterNum) * m_drawLineTime, 
                    "easeType",  iTween.EaseType.linear, "onstart", "AddStartMoveDot", "onstarttarget",
                    this.gameObject, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget",
                    this.gameObject));
                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), m_targetFirstFigureTextNum, false);
                }
                else
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num), true);
                }
            }
            else if (m_countDot == 2)//第二次进
            {
                iTween.MoveTo(m_measureLine,
                    iTween.Hash("position", m_targetDotIst[2].transform.position, "time",
                        (float) (m_targetSecondFigureTextNum / m_perimeterNum) * m_drawLineTime,
                        "easeType",
                        iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget",
                        this.gameObject));
                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, m_targetSecondFigureTextNum, false);
                }
                else
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, true);
                }
            }
            else if (m_countDot == 3)//第三次进
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[3].transform.position, 
                    "time", (float) (m_targetThirdFigureTextNum / m_perimeterNum) * m_drawLineTime, "easeType", iTween.EaseType.linear,
                    "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum - m_targetThirdFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num) -  m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, m_targetThirdFigureTextNum, false);
                }
                else
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) -  m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, true);
                }
            }
            else if (m_countDot == 4)//第四次进也就是最后一次进，发生停顿
            {
                //画线到起点
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position,
                    "time", (float) (m_targetFourthFigureTextNum / m_perimeterNum) * m_drawLineTime,
                    "easeType",
                    iTween.EaseType.linear,
                    "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));

                // The fourth leg always judges, using the length left after three sides.
                RelativeTimeShrink(Mathf.RoundToInt(Num),
                    Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum -
                    m_targetThirdFigureTextNum, true);
            }
        }
    }

    void InvokeAddStartMoveDot()
    {
        // The short wait gives SetMoveLine a frame to add the corner point before the next leg
        // starts.
        Invoke("AddStartMoveDot", 0.1f);
    }

    /// <summary>
    /// For a triangle, the first leg's onstart makes the count 1. Each leg's end calls here through
    /// InvokeAddStartMoveDot, making it 2 and then 3, which start legs two and three. The end of
    /// leg three makes 4, which equals m_countDotCound, so no further leg starts.
    /// </summary>
    void AddStartMoveDot()
    {
        m_countDot++;
        m_IsAdd = true;

        // Tracing continues until every corner has been reached, or stops early once the length
        // has run out (m_IsLessLine false).
        if (m_countDot > 1 && m_countDot < m_countDotCound && m_IsLessLine)
        {
            LineTween();
        }
    }

    /// <summary>
    /// Runs when the line reaches the first corner. It hides the ruler and ball if they exist,
    /// shows the moving dot, starts a new line and begins the first leg.
    /// </summary>
    void MeasureLineMoveAfter()
    {
        // In typed mode there is no ruler or ball, and Unity's null check skips them.
        if (m_fixRuler)
        {
            m_fixRuler.SetActive(false);
        }

        if (m_measureBall)
        {
            m_measureBall.SetActive(false);
        }
        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(true);
        // The new line must exist before m_IsLine lets SetMoveLine use it.
        SetLine();
        m_IsLine = true;
        // Counting starts again from 0. LineTween treats both 0 and 1 as the first leg.
        m_countDot = 0;
        LineTween();
    }
    
    /*-------【画线】-------
     描述：level中的number和目标图形宽度进行比较
     IsFunction为真则对应的可选项
     */
    void RelativeTimeShrink(float CurrentLenght, float Length, bool IsFunction)
    {
        // Non-final legs only shrink the blue line; the final leg also sets the result and chooses
        // the ending.
        if (IsFunction)
        {
            // Only the final comparison decides correctness. Too short, too long and exact each
            // lead to their own ending.
            if (CurrentLenght < m_perimeterNum)//小于图形宽度
            {
                m_currentTestIsCorrect = false;
                // Too short: what is left shrinks to zero, then SmallerThan sends the creature
                // off. For Num 10 on perimeter 12, the last leg has 3 left and takes 1.25 s.
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", 0, "time", Length / m_perimeterNum * m_drawLineTime,
                    "easeType", iTween.EaseType.linear, "oncomplete",
                    "SmallerThan", "oncompletetarget", this.gameObject));
            }
            else if(CurrentLenght > m_perimeterNum)//大于图形宽度
            { 
                m_currentTestIsCorrect = false;
                // Too long: the line keeps the spare length. For Num 14 on perimeter 12 it ends at
                // scale 1.
                iTween.ScaleTo(m_blueLine, iTween.Hash("x",  (CurrentLenght - m_perimeterNum) * .5f, "time",
                    m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime,
                    "easeType", iTween.EaseType.linear));
                // The rotation ending is started by Invoke, because the shrink tween here has no
                // oncomplete.
                Invoke("GreaterThan", m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime + 0.5f);
            }
            else//等于图形宽度
            {   
                m_currentTestIsCorrect = true;
                // Exact: the blue line shrinks to scale 0 and Equal follows.
                iTween.ScaleTo(m_blueLine,
                    iTween.Hash("x", (CurrentLenght - m_perimeterNum) * .5f, "time",
                        Length / m_perimeterNum * m_drawLineTime,
                        "easeType", iTween.EaseType.linear,
                        "oncomplete", "Equal", "oncompletetarget", this.gameObject));
            }
        }
        else
        {
            // This is not the final leg: the blue line shrinks by the length already spent, with
            // 0.5 scale per unit.
            iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - Length) * 0.5f, "time", Length / m_perimeterNum * m_drawLineTime,
                "easeType", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Too-short ending: hides the result texts and the moving dot, then sends the creature right
    /// and down to the player's height while the ground rises; the ground tween ends in
    /// InvokeFinish.
    /// </summary>
    void SmallerThan()
    {
        // This stops SetMoveLine from updating the traced line after the length runs out.
        m_IsLessLine = false;
        if (m_measureFigure)
        {
            m_measureFigure.SetActive(false);
        }
        if (m_SelectTenText)
        {
            m_SelectTenText.SetActive(false);
        }

        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(false);
        
        //怪物走
        iTween.Stop(m_Monster);
        // Stopping every tween on the creature ends the hover loop, and stopping the line halts
        // the unfinished leg.
        iTween.Stop(m_measureLine);
        // Order 50 keeps the creature above the scene while it leaves; InvokeFinish sets it back
        // to 7.
        m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 50;
        iTween.MoveTo(m_Monster, iTween.Hash("x", 3f,"time", 1,  "delay", 1, "easeType", iTween.EaseType.linear ));
        iTween.MoveTo(m_Monster, iTween.Hash("y", p_player.transform.position.y,"time", 1,  "delay", 2, "easeType", iTween.EaseType.linear ));
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", .5f, "delay", 2, "easeType", iTween.EaseType.linear, 
            "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject ));
    }

    /// <summary>
    /// Too-long ending: freezes the trace, hides the texts, rotates the spare line, raises the
    /// ground and ends in InvokeFinish.
    /// </summary>
    void GreaterThan()
    {
        m_IsLine = false;
        if (m_measureFigure)
        {
            m_measureFigure.SetActive(false);
        }
        if (m_SelectTenText)
        {
            m_SelectTenText.SetActive(false);
        }

        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(false);
        // Rotates the line to 270 degrees about z over 1 s.
        iTween.RotateTo(m_measureLine, iTween.Hash("z", 270, "time", 1));
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", .5f, "delay", 2, "easeType", iTween.EaseType.linear, 
            "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject ));
        // The line is dropped to the ground only when the spare length fits between the first
        // corner and the ground.
        if (Num - m_perimeterNum <= m_targetDotIst[0].transform.position.y - (-6 + m_Ground.GetComponent<SpriteRenderer>().bounds.size.y))
        {
            // The target y is the ground's current top, plus 1.5 because the ground is still
            // lowered, minus 0.1, plus the blue line's rendered width.
            iTween.MoveTo(m_measureLine, iTween.Hash("y", m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + 1.5f - 0.1f + m_blueLine.GetComponent<Renderer>().bounds.size.x, "time", 1, "delay", 2
                , "easeType", iTween.EaseType.linear ));
        }
    }

    /// <summary>
    /// Exact ending: hides the moving dot and starts the reveal 1 s later.
    /// </summary>
    void Equal()
    {
        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(false);
        Invoke("MoveTextGoToEquation", 1.0f);
    }

    void MoveTextGoToEquation()
    {
         // The equation fades in from alpha 0 over 0.5 s after a 1.5 s wait.
         m_equation.SetActive(true);
        iTween.ColorFrom(m_equation, iTween.Hash("a", 0, "time", 0.5f, "delay", 1.5f));
        // The fill and labels return to full opacity for the reveal.
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 1f, "time", 0.1f));
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 1f, "time", 0.1f));
        // Each side text is shown, moved into its slot and doubled in size, over 1 s after a 1 s
        // delay.
        m_targetFirstFigureText.SetActive(true);
        m_targetSecondFigureText.SetActive(true);
        m_targetThirdFigureText.SetActive(true);
        iTween.MoveTo(m_targetFirstFigureText, iTween.Hash("position", m_targetFirstFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType",
            iTween.EaseType.easeOutBack));
        iTween.ScaleTo(m_targetFirstFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1,"delay", 1, "easeType",
            iTween.EaseType.linear));
        iTween.MoveTo(m_targetSecondFigureText, iTween.Hash("position", m_targetSecondFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType",
            iTween.EaseType.easeOutBack));
        iTween.ScaleTo(m_targetSecondFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1,"delay", 1, "easeType",
            iTween.EaseType.linear));
        iTween.MoveTo(m_targetThirdFigureText, iTween.Hash("position", m_targetThirdFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType",
            iTween.EaseType.easeOutBack));
        iTween.ScaleTo(m_targetThirdFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1,"delay", 1, "easeType",
            iTween.EaseType.linear));
        // Levels 0 and 1 were answered with the ruler, so its readout fills the result slot; level
        // 2 was typed, so the typed text does.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            iTween.MoveTo(m_measureFigure, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType",
                iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_measureFigure, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType",
                iTween.EaseType.linear));
        }
        else if (m_currentLevel == 2)
        {
            iTween.MoveTo(m_SelectTenText, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType",
                iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType",
                iTween.EaseType.linear));
        }
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.SetActive(true);
            iTween.MoveTo(m_targetFourthFigureText, iTween.Hash("position", m_targetFourthFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType",
                iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_targetFourthFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType",
                iTween.EaseType.linear));
        }
        // The delay matches the equation reveal: 1 s delay plus 1 s move, with a 0.5 s margin.
        Invoke("MeasureRight", 2.5f);
    }

    /// <summary>
    /// Ends the correct perimeter reveal: dims the shape, makes the result opaque and the side
    /// texts black, then raises the ground into InvokeFinish.
    /// </summary>
    void MeasureRight()
    {
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4f, "time", 0.1f));
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4f, "time", 0.1f));
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            iTween.ColorTo(m_measureFigure, iTween.Hash("a", 1, "time", 0));
        }
        else if (m_currentLevel == 2)
        {
            iTween.ColorTo(m_SelectTenText, iTween.Hash("a", 1, "time", 0));
        }
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0f, 0f, 0f, 1f);
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0f, 0f, 0f, 1f); 
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0f, 0f, 0f, 1f);
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.GetComponent<TextMesh>().color = new Color(0f, 0f, 0f, 1f);
        }

        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", .5f, "delay", 2, "easeType", iTween.EaseType.linear, 
            "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject ));
    }

    /// <summary>
    /// Splits the chosen squares for judging against the expected area or volume.
    /// </summary>
    void TidyRightTarget()
    {
        int Int = 0;
        if (m_LevelTypes[m_currentTest] == 1)
        {
            // The right count is the area. For example, with area 12 and 15 chosen, squares 1 to
            // 12 are right and 13 to 15 are extra.
            Int = m_AreaNum;
        }
        else if (m_LevelTypes[m_currentTest] == 2)
        {
            Int = m_VolumeNum;
        }
        // More than needed: squares 0 to Int − 1 are right, and Int up to the chosen count − 1 are
        // extra.
        if (m_buttonNumber > Int)
        {
            for (int i = 0; i < Int; i ++)
            {
                m_SelectTargetRightIst.Add(m_AreaOrVolumeSelectTargetIst[i]);
            }
            for (int i = Int; i < m_buttonNumber; i ++)
            {
                m_SelectTargetErrorIst.Add(m_AreaOrVolumeSelectTargetIst[i]);
            }
        }
        else
        {
            // At or under the need, every chosen square is right and none is extra.
            for (int i = 0; i < m_buttonNumber; i ++)
            {
                m_SelectTargetRightIst.Add(m_AreaOrVolumeSelectTargetIst[i]);
            } 
        }
    }
    
    void MoveSelectTarget()
    {
        // The first dot is half a square (0.25) in from the shape's lower-left corner, so each
        // square's centre lands inside a grid cell.
        Vector3 dotPosition =
            new Vector3(m_measureTarget.transform.position.x - m_perimeterTarget.GetComponent<SpriteRenderer>().bounds.extents.x + .25f,
                m_measureTarget.transform.position.y - m_perimeterTarget.GetComponent<SpriteRenderer>().bounds.extents.y + .25f,
                0);
        // One dot is made per unit of area, in rows as long as the first side. The right squares
        // move onto these dots in order.
        InitTargetDot(m_AreaNum, dotPosition, m_targetFirstFigureTextNum);
        // For a 4 × 3 shape there are 12 dots in rows of 4, and the right squares fill them in
        // order.
        MoveRightTargetList(m_SelectTargetRightIst, m_TargetDotIst);
    }
        
    /// <summary>
    /// Judges a square-based answer once the last right square has landed, or straight away for a
    /// typed 0.
    /// </summary>
    void EndJudge()
    {
        UnityEngine.Debug.Log("移动完成");
        int Int = 0;
        if (m_LevelTypes[m_currentTest] == 1)
        {
            Int = m_AreaNum;
        }
        else if (m_LevelTypes[m_currentTest] == 2)
        {
            Int = m_VolumeNum;
        }
        // Too many squares: the extras flash and move beside the creature, and MoveErrorTargetList
        // ends the test.
        if (m_buttonNumber > Int)
        {
            if (m_measureFigure)
            {
                m_measureFigure.SetActive(false);
            }
            if (m_SelectTenText)
            {
                m_SelectTenText.SetActive(false);
            }

            m_currentTestIsCorrect = false;
            // The extras flash red twice, then MoveErrorTargetList moves them beside the creature
            // and ends in InvokeFinish.
            ErrorFlicker(m_SelectTargetErrorIst);
            StartCoroutine(MoveErrorTargetList(m_SelectTargetErrorIst, .5f));
            // The ground rises at once with no callback; the finish comes from the error squares
            // instead.
            iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", .5f, "delay", 0, "easeType",
                    iTween.EaseType.linear));
        }
        else if (m_buttonNumber < Int)
        {
            // Too few: the creature leaves as in the perimeter too-short ending, but moves 3.5
            // right of where it is rather than to a fixed x.
            m_currentTestIsCorrect = false;
            if (m_measureFigure)
            {
                m_measureFigure.SetActive(false);
            }
            if (m_SelectTenText)
            {
                m_SelectTenText.SetActive(false);
            }
            iTween.Stop(m_Monster);
            m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 50;
            iTween.MoveBy(m_Monster, iTween.Hash("x", 3.5f,"time", 1,  "delay", 1, "easeType", iTween.EaseType.linear ));
            iTween.MoveTo(m_Monster, iTween.Hash("y", p_player.transform.position.y,"time", 1,  "delay", 2, "easeType", iTween.EaseType.linear ));
            iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", .5f, "delay", 2, "easeType", iTween.EaseType.linear, 
                "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject ));
        }
        else
        {
            // Exact: reveals the equation with the two side texts in their slots, then
            // AreaMeasureRight runs after 2.5 s.
            m_currentTestIsCorrect = true;
            m_equation.SetActive(true);
            iTween.ColorFrom(m_equation, iTween.Hash("a", 0, "time", 0.5f, "delay", 1.5f));
            iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 1f, "time", 0.1f));
            iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 1f, "time", 0.1f));
            m_targetFirstFigureText.SetActive(true);
            m_targetSecondFigureText.SetActive(true);
            iTween.MoveTo(m_targetFirstFigureText, iTween.Hash("position", m_targetFirstFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType",
                iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_targetFirstFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1,"delay", 1, "easeType",
                iTween.EaseType.linear));
            iTween.MoveTo(m_targetSecondFigureText, iTween.Hash("position", m_targetSecondFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType",
                iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_targetSecondFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType",
                iTween.EaseType.linear));
            // Operate type 1 shows the square-count text in the equation. Type 2 shows the typed
            // two-digit text.
            if (m_OperateTypes[m_currentTest] == 1 || m_OperateTypes[m_currentTest] == 3)
            {
                iTween.MoveTo(m_measureFigure, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType",
                    iTween.EaseType.easeOutBack));
                iTween.ScaleTo(m_measureFigure, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType",
                    iTween.EaseType.linear));
            }
            else if(m_OperateTypes[m_currentTest]==2)
            {
                iTween.MoveTo(m_SelectTenText, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType",
                    iTween.EaseType.easeOutBack));
                iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType",
                    iTween.EaseType.linear));
            }
            Invoke("AreaMeasureRight", 2.5f); 
        }
    }

    /// <summary>
    /// Ends the correct area reveal and raises the ground after 0.5 s into InvokeFinish.
    /// </summary>
    void AreaMeasureRight()
    {
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4f, "time", 0.1f));
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4f, "time", 0.1f));
        if (m_OperateTypes[m_currentTest] == 1 || m_OperateTypes[m_currentTest] == 3)
        {
            iTween.ColorTo(m_measureFigure, iTween.Hash("a", 1, "time", 0));
        }
        else if(m_OperateTypes[m_currentTest] == 2)
        {
            iTween.ColorTo(m_SelectTenText, iTween.Hash("a", 1, "time", 0));
        }
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0f, 0f, 0f, 1f);
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0f, 0f, 0f, 1f);
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", .5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, 
            "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject ));
    }
    
    /// <summary>
    /// Only the Enter child of each square is recoloured; the rest of the square keeps its look.
    /// </summary>
    void ErrorFlicker(List<GameObject> FlickerIst)
    {
        for (int i = 0; i < FlickerIst.Count; i ++)
        {
            // Two red pulses are given 0.2 s apart, with each colour change starting at its own
            // delay.
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", new Color(1f, 0.2f, 0.2f, 1f), "time", 0.1f, "delay", 0.1f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", Color.white, "time", 0.1f, "delay", 0.3f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", new Color(1f, 0.2f, 0.2f, 1f), "time", 0.1f, "delay", 0.5f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", Color.white, "time", 0.1f, "delay", 0.7f));
        }
    }
    
    void InvokeFinish()
    {
        // The creature returns to its normal layer after being raised to 50 for its exit.
        m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 7;
        // Finish runs 0.5 s later.
        Invoke("Finish", .5f);
    }

    /// <summary>
    /// Reports the test's result to the base class; nothing here starts the next test itself.
    /// </summary>
    void Finish()
    {
        // The player hidden during the test is shown again.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            // Only a correct answer advances. Progress is tests done over m_maxTest, for example 3
            // / 7 ≈ 0.43.
            m_currentTest += 1;
            float currentProgress = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(currentProgress);
        }
        else
        {
            // The player is updated the same way on both outcomes, and only the status bar call
            // differs.
            base.UpdatePlayerOnSuccess();
            // The beacon is shown first, then FailedEffect places it.
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            base.UpdateStatusBarOnFailure();
        }
    }
    
    /*----------【当测试失败时卡灯效果】-----------*/
    void FailedEffect()
    {
         // m_currentTest has not advanced on failure, so this still reads the failed test's type.
         if (m_LevelTypes[m_currentTest] == 0) 
         {
             // Ruler answer too long: the beacon marks the measure line.
             if (Mathf.RoundToInt(Num) > m_perimeterNum)
             {
                 p_beaconMiddle.transform.position = new Vector3(m_measureLine.transform.position.x, 0, m_measureLine.transform.position.z);
             }
             else if(Mathf.RoundToInt(Num) < m_perimeterNum)
             {
                 // Too short: the beacon marks the creature.
                 p_beaconMiddle.transform.position = new Vector3(m_Monster.transform.position.x, 0, m_Monster.transform.position.z);
             }
             else
             {
                 p_beaconMiddle.transform.position = new Vector3(m_Monster.transform.position.x, 0, m_Monster.transform.position.z);
             }
         }
         else
         {
             p_beaconMiddle.transform.position = new Vector3(m_Monster.transform.position.x, 0, m_Monster.transform.position.z);
         }
    }
     
    //－－－－－－【清理当前测试环境】－－－－－－ 
    private void ClearALLTarget()
    {
        // Destroys every per-test object and clears the lists that point at them; the ground,
        // creature, background and anchor holder stay. Destroy takes effect at the end of the
        // frame.
        if (m_PerimeterFill != null)
        {
            Destroy(m_PerimeterFill);
        }
        if (m_PerimeterSelectButton != null)
        {
            Destroy(m_PerimeterSelectButton);
        }
        // The line and its canvas are destroyed only if the canvas exists, meaning a trace was
        // started.
        if (GameObject.Find("VectorCanvas"))
        {
            // The points are cleared before the line is destroyed.
            m_line.points2.Clear();
            VectorLine.Destroy(ref m_line);
            Destroy(GameObject.Find("VectorCanvas"));
        }
        // Destroying the text group removes the side texts, results and typed number with it.
        if (m_TextParentGroup != null)
        {
            Destroy(m_TextParentGroup);
        }

        if (m_SelectTargetGroup != null)
        {
            Destroy(m_SelectTargetGroup);
        }
        if (m_AreaSelectTargetGroup != null)
        {
            Destroy(m_AreaSelectTargetGroup);
        }
        if (m_VolumeSelectTargetGroup != null)
        {
            Destroy(m_VolumeSelectTargetGroup);
        }
        if (m_measureLine != null)
        {
            Destroy(m_measureLine);
        }
        if (m_measureTarget != null)
        {
            Destroy(m_measureTarget);
        }
        if (m_fixRuler != null)
        {
            Destroy(m_fixRuler);
        }
        if (m_EquationType!= null)
        {
            Destroy(m_EquationType);
        }
        
        if (m_TopPanel != null)
        {
            Destroy(m_TopPanel);
        }
        if (m_NumberPanel != null)
        {
            Destroy(m_NumberPanel);
        }
        if (m_TragetDotGroup != null)
        {
            Destroy(m_TragetDotGroup);
        }
        if (m_measureBall != null)
        {
            Destroy(m_measureBall);
        }
        // The lists are cleared because their objects were just destroyed together with their
        // parent groups.
        m_targetDotIst.Clear();
        m_selectButtonChildIst.Clear();
        m_AreaOrVolumeSelectTargetIst.Clear();
        m_SelectTypeIst.Clear();
        m_TargetDotIst.Clear();
        m_SelectTargetRightIst.Clear();
        m_SelectTargetErrorIst.Clear();
    }
    //－－－－－－【生成新的测试】－－－－－－
    protected override void NewTest()
    {
        // Clears the old test, resets every per-test flag and value, then rebuilds.
        ClearALLTarget();
        // Flags are reset after cleanup and before rebuilding, so the new test starts with input
        // open and tens-digit entry.
        m_duringAnimation = false;
        m_IsBUTTON = false;
        m_IsBACKSPACE = false;
        m_IsStartOneNum = false;
        m_IsStartTenNum = false;
        m_buttonNumber = 0;
        m_buttonOneNumber = 0;
        m_buttonTenNumber = 0;
        // The player stays hidden until Finish.
        p_player.SetActive(false);
        m_IsMDoubleClick = false;
        m_IsLessLine = true;
        m_IsLine = false;
        m_IsAllowDoubleClick = false;
        m_ISNUMBERBUTTON = false;
        m_BACKSPACE = false;
        m_ISPREIMTER = false;
        m_ISAREA = false;
        m_ISVOLUME = false;
        // Num and the expected answers start at 0, and the side-text readers set the answers
        // again.
        Num = 0;
        m_perimeterNum = 0;
        m_AreaNum = 0;
        m_VolumeNum = 0;
        // m_currentTest has already been advanced by Finish on success, so a correct answer gets a
        // new test and a redo rebuilds the same one.
        BuildSectionUI();
    }
    
    /*-------【双击响应事件】-----
     描述：可以双击的情况以及相关的事件
     ***********************************
     */
    void OnGUI()
    {
        // A double-click confirms only in ruler-based perimeter tests.
        if (m_currentTest < m_LevelTypes.Length && m_LevelTypes[m_currentTest] == 0 && m_CurrentOperateTypes == 1)
        {
            // The pointer is turned into world units so it can be tested against the box x in (−7,
            // 7), y in (−3, 4).
            Vector3 mousePos = new Vector3(Input.mousePosition.x,Input.mousePosition.y,0);
            Vector3 newTargetPos = Camera.main.ScreenToWorldPoint(mousePos);//获得鼠标坐标值
            // Double-clicks count only inside the central play area and only off-tablet. Tablets
            // use the confirm button instead.
            if (newTargetPos.x > -7 && newTargetPos.x < 7 && newTargetPos.y > -3 &&
                newTargetPos.y < 4 && !m_IsAllowDoubleClick && !ResourceManager.Instance.isTablet)//坐标域在固定区域且非pad上时能双击
            {
                // Only levels 0 and 1 use the ruler.
                if (m_currentLevel == 0 || m_currentLevel == 1)
                {
                    Event current = Event.current;
                    // Event.current can hold several events per frame, but clickCount == 2 is true
                    // only on the second click of a double-click.
                    if (current.isMouse && current.clickCount == 2 && current.button == 0)
                    {
                        // Input is locked before the trace starts, so MouseActions ignores
                        // everything until NewTest.
                        m_duringAnimation = true;
                        m_IsMDoubleClick = true;
                        DoubleClickAfter();
                    }
                }
            }
        }
    }
}
