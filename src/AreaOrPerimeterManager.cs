/*
 * Runs a seven-round measuring game in which the learner finds the perimeter or area of a shape.
 * The answer is given in one of three ways: dragging a ruler, typing a two-digit number on a digit
 * pad, or first picking the right quantity word and then measuring. Start loads prefabs from the
 * asset bundle, sets fonts on them and draws a random plan for every round into parallel arrays
 * indexed by m_currentTest; BuildSectionUI then builds the current round. Input arrives through
 * MouseActions (with a PC branch and a tablet branch), OnGUI (double-click) and Update (ruler
 * drag). Results play out as chains of iTween callbacks and Invoke calls named by string, ending
 * in InvokeFinish and Finish. NewTest destroys what ClearALLTarget tracks and rebuilds, so shared
 * fields such as Num, m_buttonNumber and m_duringAnimation carry values from one callback to the
 * next and must be set before the step that reads them.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;
using System.Collections.Generic;
using System.Reflection;
/// <summary>
/// Members prefixed p_, BuildCommonUI, the status-bar updates and the overridden LoadAssetBundle,
/// InitGameVariables, BuildSectionUI, MouseActions and NewTest come from SectionManager. This class
/// supplies the round logic on top of them.
/// </summary>
public class AreaOrPerimeterManager : SectionManager {
    /// <summary>
    /// Layout modes for the arrange helpers. The six-argument ArrangeTarget handles only the two
    /// MoreRow modes, the four-argument ArrangeTarget only the two OneRow modes, and
    /// CentreArrangeTarget only the two Centre modes. Passing any other mode to a helper leaves
    /// every position unchanged.
    /// </summary>
    private enum ArrangeType
    { 
        OneRowRandomNumHorizontal,
        OneRowRandomNumVertical,
        CentreArrangeHorizontal,
        CentreArrangeVertical,
        MoreRowFixedNumHorizontal,
        MoreRowFixedNumVertical
    }
    //按下in X时按按钮的物品 
    private GameObject m_buttonName;
    //按钮的个数
    private int m_buttonNumber;
    //第一个选择按钮选择的数字
    private int m_buttonOneNumber;
    //第二个选择按钮选择的数字
    private int m_buttonTenNumber;
    //标记第几种类型次数
    private string m_ClickNumber;

    /// <summary>
    /// On tablets these flags record what the confirm button will submit. RefreshMeasureBallstatus
    /// sets m_ISPREIMTER, and a touched square sets m_ISAREA or m_ISVOLUME, each time clearing the
    /// others. NewTest clears all of them except m_TYPEBUTTON.
    /// </summary>
    private bool m_ISNUMBERBUTTON;
    private bool m_BACKSPACE;
    private bool m_TYPEBUTTON;
    private bool m_ISPREIMTER;
    private bool m_ISAREA;
    private bool m_ISVOLUME;

    /// <summary>
    /// The tablet button whose "down" arrived last. An "up" acts only when it is still this same
    /// object, and "exit" clears it, so sliding off a button cancels the press.
    /// </summary>
    private GameObject m_IsClickButton;

    /// <summary>
    /// Length in units. The ruler drag sets it to (ball x + 6.25) / 0.5, from 0 to 25, and a typed
    /// perimeter answer sets it to the typed number. LineTween, GreaterThan and FailedEffect
    /// compare its rounded value with the side sums.
    /// </summary>
    private float Num;
    //当前在哪个level
    private int m_currentLevel;
    //测试次数
    private int m_maxTest = 7;
    //当前测试
    private int m_currentTest;
    //测试是否成功
    private bool m_currentTestIsCorrect;
    //画线时间
    private float m_drawLineTime = 5;
    //动画效果
    private bool m_duringAnimation;
    //测试的类型集合（长度、周长、面积）
    private int[] m_LevelTypes;
    //试试的操作集合
    private int[] m_OperateTypes;
    //位置间距
    private float m_TextSpacing = 0.55f;
    //选择按钮类型类方案
    private List<int>[] m_SelectTypes;
    /// <summary>
    /// Number of quantity-word buttons offered in an operation-3 round. InitSelectTypeButton
    /// indexes m_SelectButtonTypeIst with values below this count, so the SelectButtonType prefab
    /// needs at least this many children.
    /// </summary>
    private int m_SelectButtonTypeMax = 2; 
    //目标集合
    private int[] m_TargetTypes;
    //目标编号
    private int[] m_Objects;
    //
    private int m_ObjectsTemp;
    //当前操作类型
    private int m_CurrentOperateTypes;
    //对目标物进行打点集合
    private int m_countDotCound;
	//线的位置长度
	private int m_linePosCound;
    //打点记数
    private int m_countDot;
    //画线
    private VectorLine m_line;
    //画线颜色
    private Color32 m_LineColor = new Color32(228, 0, 255, 255);
    //卷尺是否打断
    private bool m_IsLessLine = true;
    //画线是否卷尺位置
    private bool m_IsLine = false;
    //带颜色的体积目标
    private Color32 m_VolumeTragetColor = new Color32(228, 0, 255, 255);
    //删除参考线顶部进入Title的颜色
    private Color32 m_TopPanelTypeColor = new Color32(60, 120, 210, 255);
    //错误颜色
    private Color32 m_ErrorColor = new Color32(255,68,68,255);
    //是否要增加线点
    private bool m_addLine = false;
    /// <summary>
    /// Corner signal. AddStartMoveDot sets it each time the tape reaches a corner, and SetMoveLine
    /// consumes it by appending one vertex and clearing it.
    /// </summary>
    private bool m_IsAdd = false;
    /// <summary>
    /// When true during the first append, SetMoveLine removes the leading duplicate point and then
    /// resets this flag.
    /// </summary>
    private bool m_IsRepeat;

    /// <summary>
    /// Set once the ruler length has been submitted, by double-click or the tablet confirm button.
    /// From then on Update no longer moves or snaps the ball.
    /// </summary>
    private bool m_IsMDoubleClick;
    /// <summary>
    /// Set by DoubleClickAfter so that OnGUI ignores any further double-click in the same round.
    /// NewTest clears it.
    /// </summary>
    private bool m_IsAllowDoubleClick;

    /// <summary>
    /// False while the tens digit is awaited, true while the ones digit is awaited. ButtonClick
    /// sets it to true after the tens press, and ClickBackspace and NewTest set it back to false.
    /// </summary>
    private bool m_IsStartOneNum;
    /// <summary>
    /// Set by ButtonClick once both digits have been entered; NewTest clears it.
    /// </summary>
    private bool m_IsStartTenNum;

    /// <summary>
    /// NewTest resets this flag and m_IsBACKSPACE to false.
    /// </summary>
    private bool m_IsBUTTON;
    private bool m_IsBACKSPACE;

    /// <summary>
    /// Shared text prefab. InitAllfont sets its font once, and every number label in the round is
    /// instantiated from it, so all labels share that font.
    /// </summary>
    private GameObject m_TextMeshPrefab;

    /// <summary>
    /// Every prefab reference in this block is filled by LoadAssetBundle. Each must be loaded
    /// before InitAllfont edits it and before any Init method instantiates it.
    /// </summary>
    private GameObject m_fixRulerPrefab;
    private GameObject m_MonsterPrefab;
    private GameObject m_MonsterTweenPrefab;
    private GameObject m_measureBallPrefab;
    private GameObject m_measureLinePrefab;
    private GameObject m_GroundPrefab;

    /// <summary>
    /// Holder of the named goal dots that fix where each round's pieces appear. InitBackGround
    /// instantiates it once at the origin.
    /// </summary>
    private GameObject m_perimeterFunctionGotPrefab;

    /// <summary>
    /// Each child of the shape prefabs is one candidate shape. InitAllfont copies the children into
    /// the matching lists, whose indexes are what m_Objects stores.
    /// </summary>
    private GameObject m_perimeterQuadrilateralPrefab;
    private GameObject m_perimeterTrilateralPrefab;

    private GameObject m_AreaQuadrilateralPrefab;
    private GameObject m_AreaSelectTargetPrefab;

    /// <summary>
    /// Its children are the quantity-word buttons. InitBackGround collects them into
    /// m_SelectButtonTypeIst in child order.
    /// </summary>
    private GameObject m_SelectButtonTypePrefab;

    private GameObject m_VolumeQuadrilateralPrefab;
    private GameObject m_VolumeSelectTargetPrefab;

    private GameObject m_TopPanelPrefab;
    private GameObject m_PerimeterTenFillPrefab;
    private GameObject m_PerimeterTenSelectButtonPrefab;
    private GameObject m_EquationTypePrefab;
    private GameObject m_NumberPanelPrefab;
    //目标的打点的预制件
    private GameObject m_TargetDotPrefab;

    /// <summary>
    /// Last dot created by InitTargetDot. The full set of dots is kept in m_TargetDotIst.
    /// </summary>
    private GameObject m_TargetDot;
    private GameObject m_TextMesh;
    /// <summary>
    /// Instance holding every equation layout. m_equation points at the one child shown for the
    /// current round.
    /// </summary>
    private GameObject m_EquationType;

    private GameObject m_perimeterGround;
    private GameObject m_perimeterFunctionGot;

    /// <summary>
    /// Ruler instance for perimeter rounds. InitLength_Of_A_Side_Text tests it to decide whether a
    /// reading label must be created.
    /// </summary>
    private GameObject m_fixRuler;
    /// <summary>
    /// Created by the first InitMonster and kept across rounds. ClearALLTarget never destroys it;
    /// only its position, animation and tweens are reset each round.
    /// </summary>
    private GameObject m_Monster;
    /// <summary>
    /// Tape object whose end traces the shape. SetMoveLine reads its position every frame while
    /// tracing.
    /// </summary>
    private GameObject m_measureLine;
    /// <summary>
    /// Ball dragged along the ruler. Update handles dragging and snapping only while this object
    /// exists.
    /// </summary>
    private GameObject m_measureBall;
    /// <summary>
    /// BlackDot holds the corner markers, Region is the shaded inside of the shape, and Figure
    /// holds its side labels.
    /// </summary>
    private GameObject m_perimeterBlackDot;
    private GameObject m_perimeterRegion;
    private GameObject m_perimeterFigure;
    private GameObject m_perimeterTarget;
    private GameObject m_ball;
    /// <summary>
    /// Bar showing the tape still left. Its x scale is length × 0.5, so 10 units give a scale of 5.
    /// </summary>
    private GameObject m_blueLine;
    /// <summary>
    /// Label on the ball that shows the rounded reading.
    /// </summary>
    private GameObject m_fixRulerText;
    private GameObject m_NumberPanel;
    private GameObject m_NumberPanelText;
    /// <summary>
    /// Quantity word that flies from the chosen button up to the top panel to be judged.
    /// </summary>
    private GameObject m_SelectTypeText;
    private GameObject m_PerimeterSelectButton;
    /// <summary>
    /// Answer boxes under the digit pad. The left box is for the tens digit and the right box for
    /// the ones digit.
    /// </summary>
    private GameObject m_PerimeterFill;
    private GameObject m_SelectOneText;
    /// <summary>
    /// Label for the typed answer. It shows the tens digit first and the full number after the
    /// second press.
    /// </summary>
    private GameObject m_SelectTenText;

    /// <summary>
    /// Parent of the digit buttons. Its name "ButtonManager" is what MouseActions tests to
    /// recognise a digit press.
    /// </summary>
    private GameObject m_selectButtonManager;
    private GameObject m_buttonText;
    private GameObject m_buttonArrows;
    private GameObject m_buttonBackspace;
    private GameObject m_tenFillLift;
    private GameObject m_tenFillRight;
    private GameObject m_Ground;
    /// <summary>
    /// Question panel at the top of the screen. m_TopPanelType is its quantity word, which
    /// JudgeSelectType compares with the chosen word.
    /// </summary>
    private GameObject m_TopPanel;
    private GameObject m_TopPanelType;
    /// <summary>
    /// Equation layout chosen for the round. It stays hidden until an exact answer reveals it.
    /// </summary>
    private GameObject m_equation;
    /// <summary>
    /// Instance of the shape being measured. The monster hovers over it, and its corners drive the
    /// tape.
    /// </summary>
    private GameObject m_measureTarget;
    private GameObject m_AreaSelectTarget;
    private GameObject m_VolumeSelectTarget;
    private GameObject m_SelectButtonType;

    /// <summary>
    /// Parents created each round by InitGroup and destroyed by ClearALLTarget. Anything parented
    /// into them is destroyed with them, which is how labels and squares are cleaned up.
    /// </summary>
    private GameObject m_TextParentGroup;
    private GameObject m_SelectTargetGroup;
    private GameObject m_AreaSelectTargetGroup;
    private GameObject m_VolumeSelectTargetGroup;
    private GameObject m_TragetDotGroup;

    /// <summary>
    /// Label for the measured or counted number. On an exact answer it flies into the equation's
    /// result slot.
    /// </summary>
    private GameObject m_measureFigure;
    private GameObject m_targetFirstFigureText;
    private GameObject m_targetSecondFigureText;
    private GameObject m_targetThirdFigureText;
    private GameObject m_targetFourthFigureText;

    /// <summary>
    /// Integer values of the shape's side labels, parsed from their text. They feed the perimeter,
    /// area and volume totals and the per-edge timings.
    /// </summary>
    private int m_targetFirstFigureTextNum;
    private int m_targetSecondFigureTextNum;
    private int m_targetThirdFigureTextNum;
    private int m_targetFourthFigureTextNum;

    /// <summary>
    /// Sum of the sides in perimeter rounds. It is a float, so side / m_perimeterNum gives a
    /// fractional time share rather than an integer 0.
    /// </summary>
    private float m_perimeterNum;
    /// <summary>
    /// Product of the two sides in area rounds. It is the number of squares an exact answer needs.
    /// </summary>
    private int m_AreaNum;
    private int m_VolumeNum;
    //选择目标类型打点数据保存
    private List<GameObject> m_perimeterThreetypeIst = new List<GameObject>();
    /// <summary>
    /// The shape lists hold prefab children, not instances. InitAllfont fills them once and
    /// ClearALLTarget does not clear them, so their indexes stay fixed for all rounds.
    /// </summary>
    private List<GameObject> m_perimeterFourtypeIst = new List<GameObject>();
    private List<GameObject> m_AreaQuadrilateralIst = new List<GameObject>();
    private List<GameObject> m_VolumeQuadrilateralIst = new List<GameObject>();
    /// <summary>
    /// Quantity-word button prefabs, in child order. m_SelectTypes holds shuffled indexes into this
    /// list.
    /// </summary>
    private List<GameObject> m_SelectButtonTypeIst = new List<GameObject>();
    /// <summary>
    /// Monster animation frames, in child order.
    /// </summary>
    private List<GameObject> m_MonsterTweenIst = new List<GameObject>();
    /// <summary>
    /// Corner transforms of the current shape. Index 0 is where the tape starts and where the last
    /// edge returns.
    /// </summary>
    private List<Transform> m_targetDotIst = new List<Transform>();
    /// <summary>
    /// Digit buttons in the order they appear under ButtonManager. The first four are the ones
    /// enabled for the tens place.
    /// </summary>
    private List<Transform> m_selectButtonChildIst = new List<Transform>();
    /// <summary>
    /// Area or volume squares in creation order, named "1" to "n". A square's name is therefore the
    /// count selected by touching it.
    /// </summary>
    private List<GameObject> m_AreaOrVolumeSelectTargetIst = new List<GameObject>();
    private List<GameObject> m_SelectTypeIst = new List<GameObject>();
    /// <summary>
    /// Grid dots marking where the correctly counted squares land on the shape.
    /// </summary>
    private List<GameObject> m_TargetDotIst = new List<GameObject>();
    /// <summary>
    /// Filled by TidyRightTarget. Right holds the first squares up to the target count, and Error
    /// holds the surplus.
    /// </summary>
    private List<GameObject> m_SelectTargetRightIst = new List<GameObject>();
    private List<GameObject> m_SelectTargetErrorIst = new List<GameObject>();

    /// <summary>
    /// Empty markers placed relative to the equation, one for each label's landing slot.
    /// InitEquationDot makes them under m_perimeterFunctionGot every round.
    /// </summary>
    private GameObject m_measureFigureDot;
    private GameObject m_targetFirstFigureTextDot;
    private GameObject m_targetSecondFigureTextDot;
    private GameObject m_targetThirdFigureTextDot;
    private GameObject m_targetFourthFigureTextDot;

    /// <summary>
    /// Goal dots found under m_perimeterFunctionGot. InitPritAndAllDot places them every round, and
    /// the Init methods copy their positions.
    /// </summary>
    private GameObject m_FillGoalDot;
    private GameObject m_SelectButtonGoalDot;
    private GameObject m_TargetGoalDot;
    private GameObject m_AreaSelectButtonGoalDot;
    private GameObject m_VolumeSelectButtonGoalDot;
    private GameObject m_TypeSelectButtonGoalDot;
    private GameObject m_FixRulerGoalDot;
    private GameObject m_TopPanelGoalDot;

    /// <summary>
    /// Background prefab whose sprite, and optional Top sprite, replace the scene's Background
    /// sprite.
    /// </summary>
    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;
    /// <summary>
    /// Step from one cube to the next within a column in ArrangeVolumeTarget: 0.23 right and 0.41
    /// up.
    /// </summary>
    private Vector2 m_VolumeArrangeOffset = new Vector2(0.23f, 0.41f);


    /// <summary>
    /// Order matters: prefabs must be loaded before fonts are set. InitAllfont also reads the level
    /// that InitGameVariables needs.
    /// </summary>
    void Start()
    {
        // Runs before any asset is loaded, so nothing it builds can depend on this manager's
        // prefabs.
        BuildCommonUI();
		// The round index starts at 0. Every later step indexes the per-round arrays with it.
		m_currentTest = 0;
		LoadAssetBundle ();
        InitAllfont();
        InitGameVariables();
        // The ground and goal-dot holder must exist before BuildSectionUI raises the ground,
        // places the player on it and reads the goal dots.
        InitBackGround();
        BuildSectionUI();
    }

    void Update()
    {
        // While p_blocked is set, both drag handling and line tracing stop.
        if (!p_blocked)
        {
            // A destroyed ball compares as false in Unity. After ClearALLTarget, or in non-ruler
            // rounds, this block is therefore skipped.
            if (!m_IsMDoubleClick && m_measureBall)
            {
                // Holding the left button reads the reading back from wherever the ball currently
                // is and clamps it to the ruler.
                if (Input.GetMouseButton(0))
                {
                    RefreshMeasureBallstatus();
                }
                else
                {
                    // On release the ball eases halfway, each frame, toward the nearest whole
                    // ruler mark at -6.25 + round(Num) × 0.5. This makes the drag snap to an
                    // integer reading. For example, Num 9.7 pulls toward x = -1.25, which is mark
                    // 10.
                    m_measureBall.transform.position = new Vector3(Mathf.Lerp(m_measureBall.transform.position.x, -6.25f + Mathf.RoundToInt(Num) * 0.5f, 0.5f), m_measureBall.transform.position.y, m_measureBall.transform.position.z);
                    // The blue bar's x scale is kept at Num × 0.5 world units, so it always covers
                    // exactly the distance the ball sits from the ruler's zero end.
                    m_blueLine.transform.localScale = new Vector3(((m_measureBall.transform.position.x + 6.25f) / 0.5f) * 0.5f, 1, 1);
                }
            }
            // Tracing runs every unblocked frame, whatever the ruler state. It does nothing until
            // MeasureLineMoveAfter sets m_IsLine.
            SetMoveLine();
        }
    }

	private void SetMoveLine()
	{
				
		// GreaterThan clears m_IsLine and SmallerThan clears m_IsLessLine. Either one freezes the
		// drawn outline where it stopped.
		if (m_IsLine && m_IsLessLine)
		{
			//线段移动
			Vector3 position = this.transform.InverseTransformPoint(m_measureLine.transform.position);
			// For a triangle (m_linePosCound 4) the points go 2 at the start, 3 after the first
			// corner and 4 after the second. The list then locks, and the fourth point follows the
			// tape back to the start.
			if (m_IsAdd && !m_addLine)
			{
				// Each time a corner is reached, the current tape-end position is appended as a
				// fixed vertex of the drawn outline.
				m_line.points2.Add(position);
				// On the very first append the point is added twice. The first copy is the fixed
				// start and the second becomes the moving end that follows the tape every frame.
				// Without the duplicate the line would have a single point and nothing would be
				// drawn.
				if (m_line.points2.Count == 1)
				{
                    m_line.points2.Add(position);
                    if (m_IsRepeat)
                    {
                        m_line.points2.Remove(m_line.points2[0]);
                        m_IsRepeat = false;
                    }
				}
				else if (m_line.points2.Count == m_linePosCound)
				{
					// Once the expected vertex count is reached, no more points are appended and
					// only the last point keeps moving.
					m_addLine = true;
				}
				// The corner signal is consumed on every pass through this block, whether or not a
				// point was appended.
				m_IsAdd = false;

			}
            if (m_line.points2.Count >= 2)
            {
                // The last point always tracks the tape end, so the edge currently being traced
                // grows smoothly between corners.
                m_line.points2[m_line.points2.Count - 1] = position;
                // Vectrosity redraws the line from points2 only when Draw is called, so every
                // moved point needs this call.
                m_line.Draw();
            }
            // VectorCanvas is re-forced into world space with sorting order 15 every frame while
            // tracing. This keeps the Vectrosity line drawn in scene space above the sprites
            // rather than as a screen overlay.
            if (GameObject.Find("VectorCanvas"))
            {
                GameObject o = GameObject.Find("VectorCanvas");
                o.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                o.GetComponent<Canvas>().sortingLayerName = "Default";
                o.GetComponent<Canvas>().sortingOrder = 15;
            }
		}
	}

	/// <summary>
	/// Each prefab is looked up by its asset name. A missing name leaves its field null, and the
	/// failure only shows later where that prefab is used.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("MeasuringPerimeterTextMesh");
		
		m_fixRulerPrefab = p_assetBundle.LoadAsset<GameObject>("FixRuler");
		m_MonsterPrefab = p_assetBundle.LoadAsset<GameObject>("Monster");
		m_MonsterTweenPrefab = p_assetBundle.LoadAsset<GameObject>("MonsterTween");
		m_measureBallPrefab = p_assetBundle.LoadAsset<GameObject>("MeasureBall");
		m_measureLinePrefab = p_assetBundle.LoadAsset<GameObject>("MeasureLine");
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("Ground");
		
		m_perimeterFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterFunctionGot");
		
		m_perimeterQuadrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterQuadrilateral");
		m_perimeterTrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterTrilateral");
		m_PerimeterTenFillPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterTenFill");
		m_PerimeterTenSelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterTenSelectButton");
		m_EquationTypePrefab = p_assetBundle.LoadAsset<GameObject>("EquationType");
		m_TopPanelPrefab = p_assetBundle.LoadAsset<GameObject>("TopPanel");
		
		m_AreaQuadrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("AreaQuadrilateral");
		m_AreaSelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("AreaSelectTarget");
		m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("NumberPanel");
		 
		m_SelectButtonTypePrefab = p_assetBundle.LoadAsset<GameObject>("SelectButtonType");
		 
		m_VolumeQuadrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("VolumeQuadrilateral");
		m_VolumeSelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("VolumeSelectTarget");
		
		m_TargetDotPrefab = p_assetBundle.LoadAsset<GameObject>("TargetDot");
		
		// Background prefab for ChangeBackGround. Its sprite is copied, so the prefab itself is
		// never instantiated.
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_052101");
	}
	
    /// <summary>
    /// 初始化公共字体
    /// </summary>
    private void InitAllfont()
    {
        // The level is read here, so InitGameVariables, which branches on it, can only run after
        // this method.
        m_currentLevel = GameController.Instance.currentLevel;
        // Fonts are set on the prefab assets themselves, so every instance made later already
        // carries the shared font. Each shape child is collected as a candidate for the rounds.
        foreach (Transform innerC in m_perimeterTrilateralPrefab.transform)
        {
            // Each shape child needs a Figure child whose children all carry a TextMesh and a
            // MeshRenderer; otherwise GetComponent returns null and the assignment throws.
            foreach (Transform innerChildc in innerC.Find("Figure"))
            {
                innerChildc.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
                innerChildc.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            }
            // The list order is the child order. An index in m_Objects therefore always names the
            // same prefab child.
            m_perimeterThreetypeIst.Add(innerC.gameObject);
        }
        foreach (Transform innerC in m_perimeterQuadrilateralPrefab.transform)
        {
            foreach (Transform innerChildc in innerC.Find("Figure"))
            {
                innerChildc.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
                innerChildc.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            }
            m_perimeterFourtypeIst.Add(innerC.gameObject);
        }
        foreach (Transform innerC in m_AreaQuadrilateralPrefab.transform)
        {
            foreach (Transform innerChildc in innerC.Find("Figure"))
            {
                innerChildc.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
                innerChildc.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            }
            m_AreaQuadrilateralIst.Add(innerC.gameObject);
        }
        // The text prefab gets the font too. Every label instantiated from it later inherits this
        // font and material.
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        // The reading label on the ruler ball.
        m_measureBallPrefab.transform.Find("FixRulerText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_measureBallPrefab.transform.Find("FixRulerText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        // The number marks printed along the ruler.
        foreach (Transform innerC in m_fixRulerPrefab.transform.Find("Figure"))
        {
            innerC.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            innerC.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        // The digit on each pad button.
        foreach (Transform innerChildc in m_PerimeterTenSelectButtonPrefab.transform.Find("ButtonManager"))
        {
            innerChildc.Find("Number").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            innerChildc.Find("Number").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        // Place-name label under the digit pad. ButtonClick and ClickBackspace switch its text
        // between the tens and ones names.
        m_PerimeterTenSelectButtonPrefab.transform.Find("UnitText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_PerimeterTenSelectButtonPrefab.transform.Find("UnitText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TopPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TopPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TopPanelPrefab.transform.Find("TypeText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TopPanelPrefab.transform.Find("TypeText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_NumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }


    //初始化游戏关键变量
    protected override void InitGameVariables()
    {
        // Every per-round array has m_maxTest entries, so indexing by m_currentTest is valid until
        // the last correct round pushes it to 7.
        m_SelectTypes = new List<int>[m_maxTest];//存放选择类型的类库方案的数组
        m_LevelTypes = new int[m_maxTest];//当前测试的类型
        m_OperateTypes = new int[m_maxTest];//当前测试的操作类型
        m_Objects = new int[m_maxTest];//当前订单的题目
        m_TargetTypes = new int[m_maxTest];//当前目标的类型
        // l1 keeps each redraw loop running until an acceptable shape index is drawn.
        bool l1 = false;
        for (int i = 0; i < m_maxTest; i++)
        {
            // Random.Range with int arguments excludes the upper bound, so only 0 (perimeter) or 1
            // (area) is produced.
            m_LevelTypes[i] = Random.Range(0, 2);
            switch (m_LevelTypes[i])
            {
                case 0:
                   
                    // Level 0 uses operation 3 (choose the quantity first) and level 1 uses
                    // operation 2 (type the answer). Any other level only logs and leaves the
                    // operation at 0.
                    if (m_currentLevel == 0)
                    {
                       m_OperateTypes[i] = 3;
                        // Random.Range(3, 5) returns 3 or 4, the side count. It selects the
                        // triangle or the quadrilateral list below.
                        m_TargetTypes[i] = Random.Range(3, 5);
                    }
                    else if (m_currentLevel == 1)
                    {
                        m_OperateTypes[i] = 2;
                        m_TargetTypes[i] = Random.Range(3, 5);
                    }
                    else
                    {
                        Debug.Log("超出挂卡选择");
                    }
                    l1 = true;
                    // Redraws until the shape index differs from the previous round's index. The
                    // list drawn from must hold at least two shapes for the loop to end. Only the
                    // index value is compared, even when the previous round used a different list.
                    while (l1) 
                    {
                        if (m_TargetTypes[i] == 3)
                        {
                            // The upper bound is exclusive, so the draw covers every index of the
                            // chosen list.
                            m_ObjectsTemp = Random.Range(0, m_perimeterThreetypeIst.Count);
                        }
                        else if (m_TargetTypes[i] == 4)
                        {
                            m_ObjectsTemp = Random.Range(0, m_perimeterFourtypeIst.Count);
                        }
                        // The first round has no previous index, so its first draw is always
                        // accepted.
                        if (i == 0)
                        {
                            m_Objects[i] = m_ObjectsTemp;
                            l1 = false;
                        }
                        else
                        {
                            if (i > 0 && m_Objects[i - 1] != m_ObjectsTemp)
                            {
                                m_Objects[i] = m_ObjectsTemp;
                                l1 = false;
                            }
                        }
                        
                    }
                    break;
                // Area rounds draw only from the area list. m_TargetTypes keeps its default 0 for
                // them.
                case 1:
                    {
                        if (m_currentLevel == 0)
                        {
                            m_OperateTypes[i] = 3;
                        }
                        else if (m_currentLevel == 1)
                        {
                            m_OperateTypes[i] = 2;
                        }
                    } 
                    l1 = true;
                    while (l1)
                    {
                        // Redraws until the area shape index differs from the previous round's
                        // index.
                        m_ObjectsTemp = Random.Range(0, m_AreaQuadrilateralIst.Count);
                        if (i == 0)
                        {
                            m_Objects[i] = m_ObjectsTemp;
                            l1 = false;
                        }
                        else
                        {
                            if (i > 0 && m_Objects[i - 1] != m_ObjectsTemp)
                            {
                                m_Objects[i] = m_ObjectsTemp;
                                l1 = false;
                            }
                        }
                    }                     
                    break;
                case 2:
                    break;
            }
            // Only operation-3 rounds need a word-button order. For every other round
            // m_SelectTypes[i] stays null and is never read.
            if (m_OperateTypes[i] == 3)
            {
                m_SelectTypes[i] = new List<int>();
                // Builds a random ordering of the type choices 0..m_SelectButtonTypeMax−1 with no
                // repeats by rejecting numbers already taken.
                while (m_SelectTypes[i].Count < m_SelectButtonTypeMax)
                {
                    // Example with a maximum of 2: drawing 1 keeps it, drawing 1 again is
                    // rejected, and drawing 0 completes the order [1, 0].
                    int random = Random.Range(0, m_SelectButtonTypeMax);
                    if (m_SelectTypes[i].Count == 0)
                    {
                        m_SelectTypes[i].Add(random);
                    }
                    else
                    {
                         // l becomes true when the drawn number is already in the list, so that
                         // draw is discarded.
                         bool l = false;
                         for (int j = 0; j < m_SelectTypes[i].Count;j++)
                         {
                             if (random == m_SelectTypes[i][j])
                             {
                                l = true;
                             }
                         }
                         if (!l)
                         {
                             m_SelectTypes[i].Add(random);
                         }
                    }
                }  
            }
        }
    }

    //改变背景
    private void ChangeBackGround(GameObject BG)
    {
        // y of the top edge that the top strip is aligned to.
        float version = 6;

        // Reuses the scene object named "Background". If that object is missing, the next line
        // throws.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        // An optional "Top" child on the prefab becomes its own sprite at sorting order 90, drawn
        // above the round's pieces.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Aligns the top strip's top edge with y = 6 by subtracting half its height.
            m_BackGroundTop.transform.localPosition = new Vector3(0, version - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }

    }

    private void InitBackGround()
    {

        ChangeBackGround(m_BackGroundPrefab);
        float Version = 6;
        // The status bar is pinned the same way, with its top edge at y = 6.
        p_statusBar.transform.position = new Vector3(0, Version -p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);
        // The MonsterTween children are animation frames. They are read once here in child order.
        foreach (Transform innerC in m_MonsterTweenPrefab.transform)
        {
            m_MonsterTweenIst.Add(innerC.gameObject);
        }
        // The quantity-word buttons are read once here and reused by every operation-3 round.
        foreach (Transform innerC in m_SelectButtonTypePrefab.transform)
        {
            m_SelectButtonTypeIst.Add(innerC.gameObject);
        }

        // The ground is created once and kept across rounds. BuildSectionUI only moves it.
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "PerimeterGround";
        // Places the ground so its bottom edge rests on y = -6.
        m_Ground.transform.localPosition = new Vector3(0, -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        m_Ground.transform.position = new Vector3(0, -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        // The goal-dot holder sits at the origin, so the positions set in InitPritAndAllDot are
        // plain world positions.
        m_perimeterFunctionGot = Instantiate(m_perimeterFunctionGotPrefab);
        m_perimeterFunctionGot.name = "PerimeterFunctionGot";
        m_perimeterFunctionGot.transform.position = new Vector3(0, 0, 0);
    }

    //初始化方案的学习完毕点
    private void InitPritAndAllDot()
    {
        // The goal dots are looked up once on the first build. Their positions are reset every
        // round because the target spot depends on the round type.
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
        // Perimeter shapes sit at x = 0. Area shapes sit at x = -4, to the left of the square
        // grid, which starts at the area goal dot (2, -1).
        if (m_LevelTypes[m_currentTest] == 0)
        {
            m_TargetGoalDot.transform.position = new Vector3(0, 1, 0);
        }
        else
        {
            m_TargetGoalDot.transform.position = new Vector3(-4, 1, 0);
        } 
        m_SelectButtonGoalDot.transform.position = new Vector3(0, -3.5f, 0);
        m_FillGoalDot.transform.position = new Vector3(0, -5.2f, 0);
        m_FixRulerGoalDot.transform.position = new Vector3(0, -3.5f, 0);
        m_TypeSelectButtonGoalDot.transform.position = new Vector3(0, -3.5f, 0);
        m_AreaSelectButtonGoalDot.transform.position = new Vector3(2, -1, 0);
        m_VolumeSelectButtonGoalDot.transform.position = new Vector3(1.5f, -1.5f, 0);
        m_TopPanelGoalDot.transform.position = new Vector3(0, 4.5f, 0);
    }

    //改变方案的界面
    protected override void BuildSectionUI()
    {
        // During a round the ground is raised by 1.5. The result animations lower it back to the
        // rest height.
        m_Ground.transform.localPosition = new Vector3(0, -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y - 1.5f, 0);
        // The player is hidden during the round, and Finish shows it again.
        InitPlayer();
        // Fresh groups are needed each round because ClearALLTarget destroyed the previous ones.
        InitGroup();
        InitPritAndAllDot();
        // The equation sits at y = -2.5, and its label slots are laid out from that centre by
        // InitEquationDot.
        InitEquation(new Vector3(0, -2.5f, 0));
        m_equation.SetActive(false);
        InitTopPanel();
        // InvokeType runs after the goal dots and equation slots are placed, because the pieces it
        // creates copy those positions.
        InvokeType();
		// The player starts at x = -8. Its y is the ground's centre, plus half the player's
		// height, plus 1.5.
		p_player.transform.position = new Vector3(-8, ( m_Ground.transform.position.y + p_player.GetComponent<Renderer> ().bounds.extents.y + 1.5f), 0);
    }

    //根据测试类型的不同反应方案的不同
    private void InvokeType()
    {
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                {
                    if (m_TargetTypes[m_currentTest] == 3)
                    {
                        // A triangle has start + 3 corners, and a quadrilateral has start + 4.
                        m_countDotCound = 4;
                        m_linePosCound = 4;
                    }
                    else if (m_TargetTypes[m_currentTest] == 4)
                    {
                        m_countDotCound = 5;
						m_linePosCound = 5;
                    }
                    // Operation 1 measures with the ruler, operation 2 types the answer on the
                    // digit pad, and operation 3 first asks for the quantity word;
                    // RightSelectTypeText then adds the ruler or the squares.
                    if (m_OperateTypes[m_currentTest] == 1)
                    {
                        InitFixRuler();
                        m_fixRuler.SetActive(true);
                        // Alpha 1 with time 0 makes the ruler fully visible at once.
                        iTween.ColorTo(m_fixRuler, iTween.Hash("a", 1f, "time", 0));
                        InitMeasureBall();
                        // The tape starts at the ruler's zero end, 6.25 left of its centre. Size 0
                        // keeps the bar at the prefab's scale.
                        InitLine(new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z), 0);
                        InitMeasureTarget();
                        InitMonster();
                        // This must follow InitMeasureBall, because the reading label is parented
                        // to the ball's m_fixRulerText.
                        InitLength_Of_A_Side_Text();
                        // Shows the current reading, which is 0 at the start of a round because
                        // NewTest clears Num.
                        m_measureFigure.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
                        // Value 1 lets OnGUI accept the double-click that submits the length.
                        m_CurrentOperateTypes = 1;
                    }
                    else if (m_OperateTypes[m_currentTest] == 2)
                    {
                        InitMeasureTarget();
                        InitMonster();
                        InitLength_Of_A_Side_Text();
                        // The answer boxes are placed before the pad so the first digit label can
                        // be aligned to the fill goal dot.
                        InitFill();
                        InitSelectButton();
                    }
                    else if (m_OperateTypes[m_currentTest] == 3)
                    {
                        InitMeasureTarget();
                        InitMonster();
                        InitLength_Of_A_Side_Text();
                        InitSelectTypeButton();
                    }
                }
                break;
            case 1:
                {
                    if (m_OperateTypes[m_currentTest] == 1)
                    {
                        InitAreaMeasureTarget();
                        InitMonster();
                        InitArea_Of_A_Side_Text();
                        // Offers 80 squares to pick from, laid out in rows of 10 at a spacing of
                        // 0.5.
                        InitAreaSelectTarget(80);
                        InitNumberPanel();
                    }
                    else if (m_OperateTypes[m_currentTest] == 2)
                    {
                        InitAreaMeasureTarget();
                        InitMonster();
                        InitArea_Of_A_Side_Text();
                        InitFill();
                        InitSelectButton();
                    }
                    else if (m_OperateTypes[m_currentTest] == 3)
                    {
                        InitAreaMeasureTarget();
                        InitMonster();
                        InitArea_Of_A_Side_Text();
                        InitSelectTypeButton();
                    }
                }
                break;
            case 2:
                break;
        }
    }
    //初始化玩家
    private void InitPlayer()
    {
        // Rotation is frozen so the player's Rigidbody2D cannot tip over.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // The player stays hidden until Finish shows it for the result.
        p_player.gameObject.SetActive(false);
    }

    //初始化组
    private void InitGroup()
    {
        // Every group sits at the origin. The helpers that assign a world position to
        // localPosition rely on this.
        m_TextParentGroup = new GameObject("TextParent");
        m_TextParentGroup.transform.position = Vector3.zero;
        m_SelectTargetGroup = new GameObject("SelectTargetGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;
        m_AreaSelectTargetGroup = new GameObject("AreaSelectTargetGroup");
        m_AreaSelectTargetGroup.transform.position = Vector3.zero;
        m_VolumeSelectTargetGroup = new GameObject("VolumeSelectTargetGroup");
        m_VolumeSelectTargetGroup.transform.position = Vector3.zero;
        m_TragetDotGroup = new GameObject("TragetDotGroup");
        m_TragetDotGroup.transform.position = Vector3.zero;
    }

    //初始化怪物
    private void InitMonster()
    {
        // m_Monster survives between rounds, so it is instantiated only the first time.
        if (m_Monster == null)
        {
            m_Monster = Instantiate(m_MonsterPrefab);
            m_Monster.name = "Monster";
        }
        // The monster hovers over the target shape for the whole round.
        m_Monster.transform.position = m_measureTarget.transform.position;
        m_Monster.AddComponent<SpriteAnimator>();
        // The frames are copied as sprites from the MonsterTween children collected in
        // InitBackGround.
        m_Monster.GetComponent<SpriteAnimator>().sprites = new Sprite[m_MonsterTweenIst.Count];
        for (int i = 0; i < m_MonsterTweenIst.Count;i++)
        {
            m_Monster.GetComponent<SpriteAnimator>().sprites[i] = m_MonsterTweenIst[i].GetComponent<SpriteRenderer>().sprite;
        }
        // Plays at 25 frames per second.
        m_Monster.GetComponent<SpriteAnimator>().framesPerSecond = 25;
        m_Monster.GetComponent<SpriteAnimator>().totalCycles = -1;
        m_Monster.GetComponent<SpriteAnimator>().enableAnimation = true;
        // Starts the endless hover drift.
        MonsterFly();
    }

    /// <summary>
    /// These two tweens call each other in turn, so the monster drifts slightly and returns until
    /// iTween.Stop is called on it.
    /// </summary>
    private void MonsterFly()
    {
        // Each drift aims at a random point up to 0.1 away in x and y. At speed 0.05, each leg
        // takes up to a few seconds.
        iTween.MoveTo(m_Monster, iTween.Hash("x", m_measureTarget.transform.position.x + Random.Range(-0.1f, 0.1f), "y", m_measureTarget.transform.position.y + Random.Range (-0.1f, 0.1f), "speed",0.05f,"easetype",iTween.EaseType.linear,"oncomplete","MonsterFlyGetBack","oncompletetarget",this.gameObject));
    } 
    private void MonsterFlyGetBack()
    {
        // The return leg goes back to the shape's exact centre, then the next random drift starts.
        iTween.MoveTo(m_Monster, iTween.Hash("position", m_measureTarget.transform.position, "speed", 0.05f, "easetype", iTween.EaseType.linear, "oncomplete", "MonsterFly", "oncompletetarget", this.gameObject));
    }

    //初始化题目文字
    private void InitTopPanel()
    {
        m_TopPanel = Instantiate(m_TopPanelPrefab);
        m_TopPanel.name = "TopPanel";
        // The panel sits on its goal dot at (0, 4.5).
        m_TopPanel.transform.position = m_TopPanelGoalDot.transform.position;
        m_TopPanel.transform.Find("Text").localPosition = new Vector3(-0.5f, 0, 0);
        m_TopPanel.transform.Find("Text").GetComponent<TextMesh>().text = "计算目标物体的";

        // The quantity word sits 1.75 right of the panel's centre, after the question text.
        m_TopPanelType = m_TopPanel.transform.Find("TypeText").gameObject;
        m_TopPanelType.transform.localPosition = new Vector3(1.75f, 0, 0);
        // The word follows the round type. JudgeSelectType later compares the chosen word with
        // this text.
        if (m_LevelTypes[m_currentTest] == 0)
        {
            m_TopPanelType.GetComponent<TextMesh>().text = "周长";
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            m_TopPanelType.GetComponent<TextMesh>().text = "面积";
        }
        else if (m_LevelTypes[m_currentTest] == 2)
        {
            m_TopPanelType.GetComponent<TextMesh>().text = "体积";
        }
        // The quantity word is shown in the highlight colour only when the learner must pick it.
        // RightSelectTypeText returns it to grey.
        if (m_OperateTypes[m_currentTest] == 3)
        {
            m_TopPanelType.GetComponent<TextMesh>().color = m_TopPanelTypeColor;
        }
    }

    //初始化填空的公式
    private void InitEquation(Vector3 Pos)
    {
        m_EquationType = Instantiate(m_EquationTypePrefab);
        m_EquationType.name = "EquationType";
        m_EquationType.transform.position = Pos;
        // Picks the equation child whose slot count matches the round: three sides, four sides, or
        // the two area sides.
        switch (m_LevelTypes[m_currentTest])
        {

            case 0:
                {
                    if (m_TargetTypes[m_currentTest] == 3)
                    {
                        m_equation = m_EquationType.transform.Find("TrilateralEquation").gameObject;
                    }
                    else if (m_TargetTypes[m_currentTest] == 4)
                    {
                        m_equation = m_EquationType.transform.Find("QuadrilateralEquation").gameObject;
                    }
                }
                break;
            case 1:
                {
                    m_equation = m_EquationType.transform.Find("AreaEquation").gameObject;
                }
                break;
            case 2:
                {
                    m_equation = m_EquationType.transform.Find("VolumeEquation").gameObject;
                }
                break;
        }
        // The slot markers are placed from m_equation's position, so it must be chosen first.
        InitEquationDot();
    }

    //初始化公式的点
    private void InitEquationDot()
    {
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                {
                    // New markers are made on every call, parented under m_perimeterFunctionGot.
                    m_measureFigureDot = new GameObject("MeasureFigureDot");
                    m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
                    m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
                    m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetThirdFigureTextDot = new GameObject("TargetThirdFigureDot");
                    m_targetThirdFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    if (m_TargetTypes[m_currentTest] == 3)
                    {
                        // Triangle layout: sides land 3, 1 and 1 units from the equation centre
                        // (left, left, right), and the result lands 3 to the right, so slots are 2
                        // apart.
                        m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 3, m_equation.transform.position.y, m_equation.transform.position.z);
                        m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 3, m_equation.transform.position.y, m_equation.transform.position.z);
                        m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 1, m_equation.transform.position.y, m_equation.transform.position.z);
                        m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 1, m_equation.transform.position.y, m_equation.transform.position.z);
                    }
                    else if (m_TargetTypes[m_currentTest] == 4)
                    {
                        m_targetFourthFigureTextDot = new GameObject("TargetfourthFigureDot");
                        m_targetFourthFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                        // Quadrilateral layout: sides at -4, -2, 0 and +2, with the result at +4.
                        m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 4, m_equation.transform.position.y, m_equation.transform.position.z);
                        m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 4, m_equation.transform.position.y, m_equation.transform.position.z);
                        m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 2, m_equation.transform.position.y, m_equation.transform.position.z);
                        m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x, m_equation.transform.position.y, m_equation.transform.position.z);
                        m_targetFourthFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 2, m_equation.transform.position.y, m_equation.transform.position.z);
                    }
                }
                break;
            case 1:
                {
                    m_measureFigureDot = new GameObject("MeasureFigureDot");
                    m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
                    m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
                    m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    // Area layout: the two sides at -2 and 0, with the result at +2.
                    m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 2, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 2, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x, m_equation.transform.position.y, m_equation.transform.position.z);
                }
                break;
            case 2:
                {
                    m_measureFigureDot = new GameObject("MeasureFigureDot");
                    m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
                    m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
                    m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_targetThirdFigureTextDot = new GameObject("TargetThirdFigureDot");
                    m_targetThirdFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    // Volume layout is the same as the triangle's: sides at -3, -1 and +1, with
                    // the result at +3.
                    m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 3, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 3, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 1, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 1, m_equation.transform.position.y, m_equation.transform.position.z);
                }
                break;
        }
    }

    //初始化填充物
    private void InitFill()
    {
        m_PerimeterFill = Instantiate(m_PerimeterTenFillPrefab);
        m_PerimeterFill.transform.position = m_FillGoalDot.transform.position;
        m_PerimeterFill.name = "Fill";
        // LiftFill is the tens box and RightFill the ones box. The right box's Show child stays
        // hidden until the tens digit is chosen.
        m_tenFillLift = m_PerimeterFill.transform.Find("LiftFill").gameObject;
        m_tenFillRight = m_PerimeterFill.transform.Find("RightFill").gameObject;
        m_tenFillLift.SetActive(true);
        m_tenFillRight.SetActive(true);
        m_tenFillRight.transform.Find("Show").gameObject.SetActive(false);
    }
    //初始化选择按钮
    private void InitSelectButton()
    {
        m_PerimeterSelectButton = Instantiate(m_PerimeterTenSelectButtonPrefab);
        m_PerimeterSelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
        m_PerimeterSelectButton.name = "SelectButton";
        m_selectButtonManager = m_PerimeterSelectButton.transform.Find("ButtonManager").gameObject;
        foreach (Transform innerC in m_selectButtonManager.transform)
        {
            // Every digit button starts at half alpha, which reads as disabled.
            iTween.ColorTo(innerC.gameObject, iTween.Hash("a", 0.5f, "time", 0));
            // Digits are drawn at sorting order 10 so they stay above the button sprites.
            innerC.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
            m_selectButtonChildIst.Add(innerC);
        }
        // Only the first four digit buttons are made fully opaque and clickable for the tens
        // place. The rest stay faded at half alpha.
        for (int i = 0; i < 4; i++)
        {
            iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
            if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
            {
                // A collider is added only when missing, so buttons without one cannot receive
                // clicks.
                m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f,0.75f);
            }
            if (m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
            {
                m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
            }
        }
        m_buttonText = m_PerimeterSelectButton.transform.Find("UnitText").gameObject;
        m_buttonArrows = m_PerimeterSelectButton.transform.Find("Arrows").gameObject;
        m_buttonBackspace = m_PerimeterSelectButton.transform.Find("Backspace").gameObject;
        // Backspace gets a mouse handler here so it reports events once it is shown.
        m_buttonBackspace.AddComponent<OnMouseAction>();
        m_buttonText.GetComponent<TextMesh>().text = "十位";
        // The arrow sits under the left, tens, box at x = -0.3. ButtonClick moves it to +0.3 for
        // the ones box.
        m_buttonArrows.transform.localPosition = new Vector3(-0.3f, -0.91f, 0);
        // Backspace stays hidden until a tens digit exists to erase.
        m_buttonBackspace.SetActive(false);
    }

    //初始化固定尺寸
    private void InitFixRuler()
    {
        m_fixRuler = Instantiate(m_fixRulerPrefab);
        // The ruler sits on its goal dot at (0, -3.5). The ball clamp at x = ±6.25 assumes this
        // centre.
        m_fixRuler.transform.position = m_FixRulerGoalDot.transform.position;
        m_fixRuler.name = "FixRuler";
    }

    //初始化需要测量的文字
    private void InitLength_Of_A_Side_Text()
    {
        // Only operation-1 rounds have a ruler at this point. There, the reading label rides on
        // the ball's label, hidden until the length is submitted.
        if (m_fixRuler)
        {
            m_measureFigure = Instantiate(m_TextMeshPrefab);
            m_measureFigure.SetActive(false);
            m_measureFigure.transform.parent = m_fixRulerText.transform;
            m_measureFigure.transform.localPosition = Vector3.zero;
            m_measureFigure.GetComponent<TextMesh>().fontSize = 35; 
        }
        // Copies of the shape's own labels are made so they can fly to the equation while the
        // originals stay on the shape.
        m_targetFirstFigureText = Instantiate(m_TextMeshPrefab);
        m_targetFirstFigureText.SetActive(false);
        m_targetFirstFigureText.name = "FirstFigure";
        // The copies are tinted blue; MeasureRight later turns them black.
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0.22f,0.47f,0.82f,1);
        m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find("FirstFigure");
        m_targetFirstFigureText.transform.localPosition = Vector3.zero;
        m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35; 
        m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FirstFigure").GetComponent<TextMesh>().text; 
        // Side labels on the shape prefabs must be plain integers, because Convert.ToInt32 throws
        // on any other text.
        m_targetFirstFigureTextNum = System.Convert.ToInt32(m_targetFirstFigureText.GetComponent<TextMesh>().text);

        m_targetSecondFigureText = Instantiate(m_TextMeshPrefab);
        m_targetSecondFigureText.SetActive(false);
        m_targetSecondFigureText.name = "SecondFigure";
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1);
        m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find("SecondFigure");
        m_targetSecondFigureText.transform.localPosition = Vector3.zero;
        m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("SecondFigure").GetComponent<TextMesh>().text;
        m_targetSecondFigureTextNum = System.Convert.ToInt32(m_targetSecondFigureText.GetComponent<TextMesh>().text);

        m_targetThirdFigureText = Instantiate(m_TextMeshPrefab);
        m_targetThirdFigureText.SetActive(false);
        m_targetThirdFigureText.name = "ThirdFigure";
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1);
        m_targetThirdFigureText.transform.parent = m_perimeterFigure.transform.Find("ThirdFigure");
        m_targetThirdFigureText.transform.localPosition = Vector3.zero;
        m_targetThirdFigureText.GetComponent<TextMesh>().fontSize = 35; 
        m_targetThirdFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("ThirdFigure").GetComponent<TextMesh>().text; 
        m_targetThirdFigureTextNum = System.Convert.ToInt32(m_targetThirdFigureText.GetComponent<TextMesh>().text);

        // Only quadrilaterals have a fourth side label to copy.
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText = Instantiate(m_TextMeshPrefab);
            m_targetFourthFigureText.SetActive(false);
            m_targetFourthFigureText.name = "FourthFigure";
            m_targetFourthFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1);
            m_targetFourthFigureText.transform.parent = m_perimeterFigure.transform.Find("FourthFigure");
            m_targetFourthFigureText.transform.localPosition = Vector3.zero;
            m_targetFourthFigureText.GetComponent<TextMesh>().fontSize = 35; 
            m_targetFourthFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FourthFigure").GetComponent<TextMesh>().text; 
            m_targetFourthFigureTextNum = System.Convert.ToInt32(m_targetFourthFigureText.GetComponent<TextMesh>().text);
        }
        if (m_TargetTypes[m_currentTest] == 3)
        {
            // The perimeter is the sum of the side labels, e.g. 3 + 4 + 5 = 12.
            m_perimeterNum = m_targetFirstFigureTextNum + m_targetSecondFigureTextNum + m_targetThirdFigureTextNum;
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            m_perimeterNum = m_targetFirstFigureTextNum + m_targetSecondFigureTextNum + m_targetThirdFigureTextNum + m_targetFourthFigureTextNum;
        }
    }

    //初始化鼠标移动小球
    private void InitMeasureBall()
    {
        m_measureBall = Instantiate(m_measureBallPrefab);
        m_measureBall.name = "MeasureBall";
        m_ball = m_measureBall.transform.Find("Ball").gameObject;
		// The ball starts on the zero mark, at the ruler centre minus 6.25.
		m_measureBall.transform.position = new Vector3 (m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z);
		// The PerimeterMouseClickTran type comes either from an assembly loaded from the bundle's
		// TextAsset named after the current unit, or from the loaded assemblies by name.
		if (ResourceManager.Instance.loadFromAssembly) {
			string units = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
			TextAsset assetCS = p_assetBundle.LoadAsset<TextAsset>(units);
			Assembly assembly = Assembly.Load(assetCS.bytes); 
			m_measureBall.AddComponent(assembly.GetType ("PerimeterMouseClickTran")); 
		} else {
			m_measureBall.AddComponent(System.Type.GetType ("PerimeterMouseClickTran")); 
		}
		
        m_measureBall.GetComponent<PerimeterMouseClickTran>().Max = -1;
        m_measureBall.GetComponent<PerimeterMouseClickTran>().Min = -5;
        m_measureBall.GetComponent<PerimeterMouseClickTran>().yLock = false; 
 
        // The ball's label shows the rounded reading and becomes the parent of m_measureFigure.
        m_fixRulerText = m_measureBall.transform.Find("FixRulerText").gameObject;
        m_fixRulerText.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
    }

    //初始化画线
    private void InitLine(Vector3 Pos,float Size)
    {
        m_measureLine = Instantiate(m_measureLinePrefab);
        m_measureLine.transform.position = Pos;
        m_measureLine.name = "MeasureLine";
        m_blueLine = m_measureLine.transform.Find("BlueLine").gameObject;
        // Size 0 keeps the prefab's scale. A positive size gives Size × 0.5 world units; for
        // example, 24 gives a scale of 12.
        if (Size > 0)
        {
            m_blueLine.transform.localScale = new Vector3(Size * 0.5f, 1, 1);
        }
    }

    //初始化测量目标物体
    private void InitMeasureTarget()
    {
        if (m_TargetTypes[m_currentTest] == 3)
        {
            // Clones the prefab child chosen for this round in InitGameVariables.
            m_measureTarget = Instantiate(m_perimeterThreetypeIst[m_Objects[m_currentTest]]);
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            m_measureTarget = Instantiate(m_perimeterFourtypeIst[m_Objects[m_currentTest]]);
        }
        // The shape is placed at the target goal dot, which InitPritAndAllDot set for this round
        // type.
        m_measureTarget.transform.position = m_TargetGoalDot.transform.position;
        if (m_TargetTypes[m_currentTest] == 3)
        {
            m_perimeterTarget = m_measureTarget.transform.Find("Trilateral").gameObject;
            m_measureTarget.name = "MeasureTarget";
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            m_perimeterTarget = m_measureTarget.transform.Find("Quadrilateral").gameObject;
            // Three named quadrilateral shapes are renamed "MeasureTarget1" and all others
            // "MeasureTarget".
            if (m_measureTarget.name == "Quadrilateral_3(Clone)" || m_measureTarget.name == "Quadrilateral_4(Clone)" || m_measureTarget.name == "Trapezoid(Clone)")
            {
                m_measureTarget.name = "MeasureTarget1";
            }
            else
            {
                m_measureTarget.name = "MeasureTarget";
            }
        }
        // The outline, region and labels fade to 0.4 alpha during measuring, and full opacity
        // returns only on an exact answer.
        iTween.ColorTo(m_perimeterTarget, iTween.Hash("a", 0.4, "time", 0.1f));
        m_perimeterBlackDot = m_measureTarget.transform.Find("BlackDot").gameObject;
        m_perimeterRegion = m_measureTarget.transform.Find("Region").gameObject;
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4, "time", 0.1f));
        m_perimeterFigure = m_measureTarget.transform.Find("Figure").gameObject;
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4, "time", 0.1f));
        foreach (Transform dot in m_perimeterBlackDot.transform)
        {
            dot.transform.localRotation = new Quaternion(0, 0, 0, 0);
            // Corners are collected in child order, which is the order the tape visits them.
            m_targetDotIst.Add(dot);
        }
    }

    private void InitAreaMeasureTarget()
    {
        // Same steps as InitMeasureTarget, but drawn from the area list. There are no corner dots,
        // because area rounds do not trace a tape.
        m_measureTarget = Instantiate(m_AreaQuadrilateralIst[m_Objects[m_currentTest]]);
        m_measureTarget.transform.position = m_TargetGoalDot.transform.position;
        m_measureTarget.name = "MeasureTarget";
        m_perimeterTarget = m_measureTarget.transform.Find("Quadrilateral").gameObject;
        iTween.ColorTo(m_perimeterTarget, iTween.Hash("a", 0.4, "time", 0.1f));
        m_perimeterRegion = m_measureTarget.transform.Find("Region").gameObject;
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4, "time", 0.1f));
        m_perimeterFigure = m_measureTarget.transform.Find("Figure").gameObject;
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4, "time", 0.1f));
    }

    //初始化面积的数据选择目标
    private void InitAreaSelectTarget(int Int)
    {
        for (int i = 0; i < Int; i++)
        {
            m_AreaSelectTarget = Instantiate(m_AreaSelectTargetPrefab);
            // Names run from 1 to Int. Touching the square named 7 therefore selects the first
            // seven squares.
            m_AreaSelectTarget.name = (i + 1).ToString();
            m_AreaSelectTarget.transform.parent = m_AreaSelectTargetGroup.transform;
            // Setting the group-local position from a world position works because the group sits
            // at the origin.
            m_AreaSelectTarget.transform.localPosition = m_AreaSelectButtonGoalDot.transform.position;
            // Each square gets a mouse handler so hover and press reach MouseActions.
            m_AreaSelectTarget.AddComponent<OnMouseAction>();
            m_AreaOrVolumeSelectTargetIst.Add(m_AreaSelectTarget);
        }
        //放置目标位置
        ArrangeTarget(m_AreaOrVolumeSelectTargetIst, 0.5f, 0.5f, ArrangeType.MoreRowFixedNumHorizontal, m_AreaOrVolumeSelectTargetIst.Count, 10);
    }

    //初始化面积目标长宽文字

    private void InitArea_Of_A_Side_Text()
    {
        m_targetFirstFigureText = Instantiate(m_TextMeshPrefab);
        m_targetFirstFigureText.SetActive(false);
        m_targetFirstFigureText.name = "FirstFigure";
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1);
        // The copies are parented under the matching shape label so they start exactly on it.
        m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find("FirstFigure");
        m_targetFirstFigureText.transform.localPosition = Vector3.zero;
        m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35; 
        m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FirstFigure").GetComponent<TextMesh>().text; 
        // Side labels must parse as integers, or Convert.ToInt32 throws here.
        m_targetFirstFigureTextNum = System.Convert.ToInt32(m_targetFirstFigureText.GetComponent<TextMesh>().text);

        m_targetSecondFigureText = Instantiate(m_TextMeshPrefab);
        m_targetSecondFigureText.SetActive(false);
        m_targetSecondFigureText.name = "SecondFigure";
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1);
        m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find("SecondFigure");
        m_targetSecondFigureText.transform.localPosition = Vector3.zero;
        m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35; 
        m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("SecondFigure").GetComponent<TextMesh>().text; 
        m_targetSecondFigureTextNum = System.Convert.ToInt32(m_targetSecondFigureText.GetComponent<TextMesh>().text);

        // The area is the product of the two side labels, e.g. 4 × 3 = 12.
        m_AreaNum = m_targetFirstFigureTextNum * m_targetSecondFigureTextNum;
    }
     
    private void InitVolumeMeasureTarget()
    {
        // Same pattern as InitAreaMeasureTarget, drawing from the volume list.
        m_measureTarget = Instantiate(m_VolumeQuadrilateralIst[m_Objects[m_currentTest]]);
        m_measureTarget.transform.position = m_TargetGoalDot.transform.position;
        m_measureTarget.name = "MeasureTarget";
        m_perimeterTarget = m_measureTarget.transform.Find("Quadrilateral").gameObject;
        iTween.ColorTo(m_perimeterTarget, iTween.Hash("a", 0.4, "time", 0.1f));
        m_perimeterRegion = m_measureTarget.transform.Find("Region").gameObject;
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4, "time", 0.1f));
        m_perimeterFigure = m_measureTarget.transform.Find("Figure").gameObject;
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4, "time", 0.1f));
    }

    //初始化体积的数据选择目标
    private void InitVolumeSelectTarget(int Int)
    {
        for (int i = 0; i < Int; i++)
        {
            m_VolumeSelectTarget = Instantiate(m_VolumeSelectTargetPrefab);
            m_VolumeSelectTarget.name = (i + 1).ToString();
            m_VolumeSelectTarget.transform.parent = m_VolumeSelectTargetGroup.transform;
            // Every cube starts on the volume goal dot and is then laid out 1 apart in rows of 10.
            m_VolumeSelectTarget.transform.localPosition = m_VolumeSelectButtonGoalDot.transform.position;
            m_VolumeSelectTarget.AddComponent<OnMouseAction>();
            m_AreaOrVolumeSelectTargetIst.Add(m_VolumeSelectTarget);
        }
        //放置目标位置
        ArrangeTarget(m_AreaOrVolumeSelectTargetIst, 1, 1, ArrangeType.MoreRowFixedNumHorizontal, m_AreaOrVolumeSelectTargetIst.Count, 10);
    }
    //初始化体积目标长宽文字
    private void InitVolume_Of_A_Side_Text()
    {
        m_targetFirstFigureText = Instantiate(m_TextMeshPrefab);
        m_targetFirstFigureText.SetActive(false);
        m_targetFirstFigureText.name = "FirstFigure";
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1);
        m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find("FirstFigure");
        m_targetFirstFigureText.transform.localPosition = Vector3.zero;
        m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35; 
        m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FirstFigure").GetComponent<TextMesh>().text; 
        m_targetFirstFigureTextNum = System.Convert.ToInt32(m_targetFirstFigureText.GetComponent<TextMesh>().text);

        m_targetSecondFigureText = Instantiate(m_TextMeshPrefab);
        m_targetSecondFigureText.SetActive(false);
        m_targetSecondFigureText.name = "SecondFigure";
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1);
        m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find("SecondFigure");
        m_targetSecondFigureText.transform.localPosition = Vector3.zero;
        m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35; 
        m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("SecondFigure").GetComponent<TextMesh>().text; 
        m_targetSecondFigureTextNum = System.Convert.ToInt32(m_targetSecondFigureText.GetComponent<TextMesh>().text);

        m_targetThirdFigureText = Instantiate(m_TextMeshPrefab);
        m_targetThirdFigureText.SetActive(false);
        m_targetThirdFigureText.name = "ThirdFigure";
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1);
        m_targetThirdFigureText.transform.parent = m_perimeterFigure.transform.Find("ThirdFigure");
        m_targetThirdFigureText.transform.localPosition = Vector3.zero;
        m_targetThirdFigureText.GetComponent<TextMesh>().fontSize = 35; 
        m_targetThirdFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("ThirdFigure").GetComponent<TextMesh>().text; 
        m_targetThirdFigureTextNum = System.Convert.ToInt32(m_targetThirdFigureText.GetComponent<TextMesh>().text);

        // Volume is the product of the three sides; for example, 2 × 3 × 4 = 24.
        m_VolumeNum = m_targetFirstFigureTextNum  * m_targetSecondFigureTextNum * m_targetThirdFigureTextNum;
    }

    //初始化选择选择类型
    private void InitSelectTypeButton()
    {
        for (int i = 0; i < m_SelectButtonTypeMax; i++)
        {
            // The buttons are created in the shuffled order from m_SelectTypes, so their
            // left-to-right order changes between rounds.
            m_SelectButtonType = Instantiate(m_SelectButtonTypeIst[m_SelectTypes[m_currentTest][i]]);
            m_SelectButtonType.transform.parent = m_SelectTargetGroup.transform;
            // All buttons start on the same goal dot. With two buttons at x = 0, centring 5 apart
            // moves them to -2.5 and +2.5.
            m_SelectButtonType.transform.localPosition = m_TypeSelectButtonGoalDot.transform.position;
            // Buttons are shown at 0.8 scale.
            m_SelectButtonType.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            m_SelectButtonType.AddComponent<OnMouseAction>();
            m_SelectTypeIst.Add(m_SelectButtonType);
        }
        CentreArrangeTarget(m_SelectTypeIst, 5, false, ArrangeType.CentreArrangeHorizontal);
    }

    //初始化目标的打点
    private void InitTargetDot(int Int,Vector3 Pos,int X)
    {
        // All dots are created at Pos and then laid out in rows of X, 0.5 apart; for example, 12
        // dots with X = 4 make three rows of four.
        for (int i = 0; i < Int; i++)
        {
            m_TargetDot = Instantiate(m_TargetDotPrefab);
            m_TargetDot.name = "TargetDot";
            m_TargetDot.transform.parent = m_TragetDotGroup.transform;
            m_TargetDot.transform.position = Pos;
            m_TargetDotIst.Add(m_TargetDot);
        }
        ArrangeTarget(m_TargetDotIst, 0.5f, 0.5f, ArrangeType.MoreRowFixedNumHorizontal, m_TargetDotIst.Count, X);
    }
    /// <summary>
    /// Overload that takes a length and a width, using the volume layout helper.
    /// </summary>
    private void InitTargetDot(int Int, Vector3 Pos, int Lenght, int Wide)
    {
        for (int i = 0; i < Int; i++)
        {
            m_TargetDot = Instantiate(m_TargetDotPrefab);
            m_TargetDot.name = "TargetDot";
            m_TargetDot.transform.parent = m_TragetDotGroup.transform;
            m_TargetDot.transform.position = Pos;
            m_TargetDotIst.Add(m_TargetDot);
        }
        ArrangeVolumeTarget(m_AreaOrVolumeSelectTargetIst, 1, 1, m_VolumeArrangeOffset, Lenght, Wide);
    }

    //初始化显示数字界面
    private void InitNumberPanel()
    {
        m_NumberPanel = Instantiate(m_NumberPanelPrefab);
        m_NumberPanel.name = "NumberPanel";
        m_NumberPanel.transform.position = Vector3.zero;
        // Hidden until a square is hovered or touched, which moves it over the last selected
        // square.
        m_NumberPanel.SetActive(false);
        m_NumberPanelText = m_NumberPanel.transform.Find("Text").gameObject;
    }

    //初始化数字界面数字标记
    private void InitSignText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, int FontSize)
    {
        // Passed by ref so the caller's field receives the new label.
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextParentGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.GetComponent<TextMesh>().fontSize = FontSize;
    }

    //状态层级
    private void SetTargetLayer(GameObject Obj, int layer)
    {
        // Raises the Enter sprite by layer + 2 relative to its current order. Repeated calls keep
        // adding to it.
        Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder + layer + 2;
    }

    //阵列
    private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        if (Ist.Count > 0)
        {
            // Chains items ObjdistanceX apart to the right from the first item. At each index that
            // is a multiple of SeveralGroup and above 1, an extra GroupObjdistanceX gap is added;
            // with SeveralGroup 3, the gaps fall before items 3, 6 and so on.
            for (int i = 1; i < Ist.Count; i++)
            {
                if (i == i / SeveralGroup * SeveralGroup && i > 1)
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1, 0, 0);
                }
                else
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + (ObjdistanceX) * new Vector3(1, 0, 0);
                }
            }
        }
        else
        {
            // An empty list is only logged, and nothing moves.
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// The first item stays where it is, and every other position is derived from it. Sum is not
    /// read.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType,int Sum,int Num)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType) 
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    {
                        // The row count is Count / Num rounded up. For example, 80 items with 10
                        // per row give 8 rows, and 81 would give 9.
                        for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                        {
                            // Vertical mode: each column start steps ObjdistanceX right of the
                            // previous column's start, and items within a column step ObjdistanceY
                            // upward.
                            if (i * Num != 0)
                            { 
                                Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                            }
                            for (int j = 1 + i * Num; j < Ist.Count; j++)
                            {
                               Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                            }
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    {
                        // Every row start is placed ObjdistanceY above the previous row's start.
                        // The inner loop then chains every later item ObjdistanceX to the right.
                        // Later rows rewrite the items past their own start, so each item ends up
                        // positioned relative to its own row.
                        for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                        {
                            if (i * Num != 0)
                            {
                                Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                            }
                            // This loop runs to the end of the list, not just the end of the row.
                            // A row's later entries are overwritten when the next row is
                            // processed, which leaves a grid of Num columns.
                            for (int j = 1 + i * Num; j < Ist.Count; j++)
                            {
                                Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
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

    private void ArrangeVolumeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, Vector2 ObjdistanceZ, int NumLength, int NumWide)
    {
        // One layer holds NumWide × NumLength cubes. Layers stack upward by ObjdistanceY, columns
        // step right by ObjdistanceX, and cubes within a column step by the diagonal ObjdistanceZ
        // offset to suggest depth.
        int length = NumWide * NumLength;
        // An empty list is only logged.
        if (Ist.Count > 0)
        {
            // The layer count is Count / (NumWide × NumLength) rounded up.
            for (int i = 0; i < (Ist.Count % (length) == 0 ? Ist.Count / (length) : Ist.Count / (length) + 1); i++)
            {
                if (i * length != 0)
                {
                    // Each layer's first cube sits ObjdistanceY above the previous layer's first
                    // cube.
                    Ist[i * length].transform.position = Ist[i * length - length].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                }
                for (int j = 0; j < NumLength; j++)
                {
                    if (j * NumWide != 0)
                    {
                        // k is the number of columns needed, rounded up, so a partly filled last
                        // column is still positioned but no column past the end of the list is
                        // indexed.
                        int k = Ist.Count % (NumWide) == 0 ? Ist.Count / NumWide : Ist.Count / NumWide + 1;
                        if (j + i * length/NumWide < k)
                        {
                           Ist[i * length + j * NumWide].transform.position = Ist[i * length + j * NumWide - NumWide].transform.position + ObjdistanceX * new Vector3(1, 0, 0); 
                        }
                    }
                    // Within column j, cubes 1 to NumWide − 1 are each offset from their
                    // predecessor. The bound check stops at the end of the list.
                    for (int k = 1 + j * NumWide; k < j * NumWide + NumWide; k++)
                    {
                        if (i * length + k < Ist.Count)
                        {
                            Ist[i * length + k].transform.position = Ist[i * length + k - 1].transform.position +new Vector3 (ObjdistanceZ.x, ObjdistanceZ.y, 0);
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
    /// <summary>
    /// Single-line layout: each item is placed one spacing from the item before it, along x or y.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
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
    /// Spreads items that start on one shared point symmetrically about it, moving each by an
    /// offset from its current position. With IsTween set, the moves animate over 1 second instead
    /// of jumping.
    /// </summary>
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    {
                        // A single item needs no centring, so the method returns straight away.
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        else
                        {

                        //为偶数的时候
                        if (Ist.Count % 2 == 0)
                            {
                                // With an even count the two middle items sit half a spacing
                                // either side of the shared start point, and each further item is
                                // one more spacing out. For example, with spacing 5 and four items
                                // the offsets are -7.5, -2.5, +2.5, +7.5.
                                float a1 = Objdistance / 2;
                                // The left half is walked from the middle outward, so each item
                                // moves one spacing further than its inner neighbour.
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                                {
                                    if (i == Ist.Count / 2 - 1)
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - a1, "time", 1, "easeType", iTween.EaseType.linear));
                                        }
                                        else
                                        {
                                            // World position is read but localPosition is written.
                                            // This only matches because every group these items
                                            // are parented to is created at the origin. Moving a
                                            // group off zero would shift the result.
                                            Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - a1, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                        }
                                        a1 = a1 + Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - a1, "easeType", iTween.EaseType.linear, "time", 1));
                                        }
                                        else
                                        {
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - a1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                        }
                                        a1 = a1 + Objdistance;
                                    }
                                }
                                float a2 = Objdistance / 2;
                                // The right half is walked from the middle outward, mirroring the
                                // left.
                                for (int i = Ist.Count / 2; i < Ist.Count; i++)
                                {
                                    if (i == Ist.Count / 2)
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + a2, "easeType", iTween.EaseType.linear, "time", 1));
                                        }
                                        else
                                        {
                                            Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + a2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                        }
                                        a2 = a2 + Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + a2, "easeType", iTween.EaseType.linear, "time", 1));
                                        }
                                        else
                                        {
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + a2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                        }
                                        a2 = a2 + Objdistance;
                                    }
                                }
                            }
                            else//为奇数的时候
                            {
                                // With an odd count the middle item stays put and the neighbours
                                // move out by whole spacings. For example, with spacing 5 and
                                // three items the offsets are -5, 0, +5.
                                float a1 = Objdistance;
                                // Odd count: the left neighbours move out by 1, 2, … spacings, and
                                // the middle item at Count / 2 is skipped.
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)//左边
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - a1, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - a1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    a1 = a1 + Objdistance;
                                }
                                float a2 = Objdistance;
                                // The right neighbours start after the untouched middle item.
                                for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + a2, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + a2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    a2 = a2 + Objdistance;
                                }
                            }
                        }
                    }
                    break;
                // Same offsets on the y axis: the lower half moves down and the upper half moves
                // up.
                case ArrangeType.CentreArrangeVertical:
                    {
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        else
                        {

                            //为偶数的时候
                            if (Ist.Count % 2 == 0)
                            {
                                float a1 = Objdistance / 2;
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                                {
                                    if (i == Ist.Count / 2 - 1)
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - a1, "time", 1, "easeType", iTween.EaseType.linear));
                                        }
                                        else
                                        {
                                            Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - a1, Ist[Ist.Count / 2 - 1].transform.position.z);
                                        }
                                        a1 = a1 + Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - a1, "easeType", iTween.EaseType.linear, "time", 1));
                                        }
                                        else
                                        {
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - a1, Ist[i].transform.position.z);
                                        }
                                        a1 = a1 + Objdistance;
                                    }
                                }
                                float a2 = Objdistance / 2;
                                for (int i = Ist.Count / 2; i < Ist.Count; i++)
                                {
                                    if (i == Ist.Count / 2)
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + a2, "easeType", iTween.EaseType.linear, "time", 1));
                                        }
                                        else
                                        {
                                            Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + a2, Ist[Ist.Count / 2].transform.position.z);
                                        }
                                        a2 = a2 + Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + a2, "easeType", iTween.EaseType.linear, "time", 1));
                                        }
                                        else
                                        {
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + a2, Ist[i].transform.position.z);
                                        }
                                        a2 = a2 + Objdistance;
                                    }
                                }
                            }
                            else//为奇数的时候
                            {
                                float a1 = Objdistance;
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)//左边
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - a1, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - a1, Ist[i].transform.position.z);
                                    }
                                    a1 = a1 + Objdistance;
                                }
                                float a2 = Objdistance;
                                for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + a2, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + a2, Ist[i].transform.position.z);
                                    }
                                    a2 = a2 + Objdistance;
                                }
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

    //设置线
    private void SetLine()
    {
        // Starts an empty continuous line, 0.06 wide with filled joins. SetMoveLine supplies its
        // points.
        m_line = new VectorLine("line", new List<Vector2>(), null, 0.06f, Vectrosity.LineType.Continuous, Joins.Fill);
        m_line.color = m_LineColor;
        // Drawing through this transform means points are in this object's local space, matching
        // the InverseTransformPoint in SetMoveLine.
        m_line.drawTransform = this.transform;
        // Unlocks point appending for the new outline.
        m_addLine = false;
    }

    //改变鼠标状态
    void RefreshMeasureBallstatus()
    {
        // Keeps the ball between the ruler's ends at x = ±6.25.
        m_measureBall.transform.position = new Vector3(Mathf.Clamp(m_measureBall.transform.position.x, -6.25f, 6.25f), m_measureBall.transform.position.y, m_measureBall.transform.position.z);
        // Ruler position maps to a whole-unit length at 0.5 world units per unit over x in
        // -6.25..6.25, so Num runs from 0 to 25. For example, x = -1.25 gives (−1.25 + 6.25) / 0.5
        // = 10.
        Num = ((m_measureBall.transform.position.x + 6.25f) / 0.5f);
        m_fixRulerText.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
        // The hidden reading label is kept in step, so it is ready when the length is submitted.
        m_measureFigure.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
        // The bar stretches with the reading, at 0.5 world units per unit.
        m_blueLine.transform.localScale = new Vector3((m_measureBall.transform.position.x + 6.25f) / 0.5f * 0.5f, 1, 1);

        // The confirm button becomes available only once the ruler reads above zero.
        if (ResourceManager.Instance.isTablet && Num > 0)
        {
            m_ISNUMBERBUTTON = false;
            m_BACKSPACE = false;
            m_TYPEBUTTON = false;
            m_ISPREIMTER = true;
            m_ISAREA = false;
            m_ISVOLUME = false;
			ChangeiOSConfirmButton (true);
        }
    }

	//重做当前题目
	void RedoCurrentTest()
	{
		// Redo is refused while an answer animation is running.
		if (!m_duringAnimation) {
			// The confirm button is turned off before the round is rebuilt, and the round counts
			// as not passed.
			ChangeiOSConfirmButton (false);
			m_currentTestIsCorrect = false;
			NewTest ();
		}
	}

	#region iOS 点击交互

	/// <summary>
	/// Tablet input path. Touching a square previews a count, "down" on the confirm button commits
	/// the action the flags name, and other buttons act on "up" only when pressed and released on
	/// the same button.
	/// </summary>
	private void iOSMouseActions (GameObject sender, string eventString)
	{
		switch (eventString) {

		case "enter":
			#region Enter
			if (sender != p_iOSConfirmButton)
			{
				// On tablets, touching a square previews the count, and the choice is committed
				// only by the confirm button. Each touch first clears the previous preview.
				if (m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
				{
					m_ISNUMBERBUTTON = false;
					m_BACKSPACE = false;
					m_TYPEBUTTON = false;
					m_ISPREIMTER = false;
					m_ISAREA = true;
					m_ISVOLUME = false;

					// The previous preview is cleared before the new count is shown.
					m_NumberPanel.SetActive(false);
					RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, 0);
					for (int i = 0; i < m_AreaOrVolumeSelectTargetIst.Count; i++)
					{
						m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
					}
					// The square's name is its count, parsed as an integer.
					m_buttonNumber = System.Convert.ToInt32(m_buttonName.name);
					m_NumberPanel.SetActive(true);
					RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, m_buttonNumber);
					for (int i = 0; i < m_buttonNumber; i++)
					{
						m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					}
					ChangeiOSConfirmButton(true);
				}
				// Volume squares are previewed the same way, with the volume flag set.
				if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup")
				{

					m_ISNUMBERBUTTON = false;
					m_BACKSPACE = false;
					m_TYPEBUTTON = false;
					m_ISPREIMTER = false;
					m_ISAREA = false;
					m_ISVOLUME = true;

					m_NumberPanel.SetActive(false);
					RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, 0);
					for (int i = 0; i < m_AreaOrVolumeSelectTargetIst.Count; i++)
					{
						m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
					}
					m_buttonNumber = System.Convert.ToInt32(m_buttonName.name);
					m_NumberPanel.SetActive(true);
					RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, m_buttonNumber);
					for (int i = 0; i < m_buttonNumber; i++)
					{
						m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					}
					ChangeiOSConfirmButton(true);
				}
			}
			#endregion
			break;
		case "exit":
			#region Exit
			if (sender != p_iOSConfirmButton)
			{
				// Leaving a pressed digit button removes its highlight and cancels the press.
				if (m_buttonName.transform.parent.name == "ButtonManager")
				{
					// A press counts only if released on the same button that went down.
					// m_IsClickButton records that button and is cleared on exit.
					if (m_IsClickButton == m_buttonName)
					{
						m_IsClickButton = null;
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
						m_buttonName.transform.Find("Click").gameObject.SetActive(false);
					}
				}
				if (m_buttonName.name == "Backspace")
				{
					if (m_IsClickButton == m_buttonName)
					{
						m_IsClickButton = null;
						m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
					}
				}
				if (m_buttonName.transform.parent.name == "SelectTargetGroup")
				{
					if (m_IsClickButton == m_buttonName)
					{
						m_IsClickButton = null;
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
					}
				}
			}
			#endregion
			break;

		case "down":
			#region Down
			if (sender == p_iOSConfirmButton) {
				// On tablets, a ruler measurement is submitted through the confirm button in place
				// of a double-click. m_IsMDoubleClick stops Update from moving the ball further.
				if (m_ISPREIMTER) {
					m_IsMDoubleClick = true;
					// Starts the tape's flight to the first corner and fades the ruler out.
					DoubleClickAfter ();
					m_duringAnimation = true;
					ChangeiOSConfirmButton (false);
				} else if (m_ISAREA) {
					// The chosen squares are marked again in case a later touch changed the
					// preview.
					for (int i = 0; i < m_buttonNumber; i++) {
						m_AreaOrVolumeSelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
					}
					m_duringAnimation = true;
					// The counted number label is made at the panel's text position before the
					// panel fades out.
					ProduceMeasureFigure ();
					// The panel fades out after 0.5 s, then Hide deactivates it and restores its
					// alpha.
					iTween.ColorTo (m_NumberPanel, iTween.Hash ("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", this.gameObject));
					HideUnnecessaryTarget (m_AreaOrVolumeSelectTargetIst);
					TidyRightTarget ();
					// After 1 s the right squares fly into the shape's grid.
					Invoke ("MoveSelectTarget", 1);

				} else if (m_ISVOLUME) {
					for (int i = 0; i < m_buttonNumber; i++) {
						m_AreaOrVolumeSelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
					}
					m_duringAnimation = true;
					ProduceMeasureFigure ();
					iTween.ColorTo (m_NumberPanel, iTween.Hash ("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", this.gameObject));
					HideUnnecessaryTarget (m_AreaOrVolumeSelectTargetIst);
					TidyRightTarget ();
				}
				// Any confirm press switches the button off, so one confirm submits one answer.
				ChangeiOSConfirmButton(false);
			} else {
				// A digit press only marks the button; the digit is read on "up".
				if (m_buttonName.transform.parent.name == "ButtonManager") {
					m_IsClickButton = m_buttonName;
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
					m_buttonName.transform.Find ("Click").gameObject.SetActive (true);
				}
				if (m_buttonName.name == "Backspace") {
					m_IsClickButton = m_buttonName;
					m_buttonName.transform.Find ("backspaceOn").gameObject.SetActive (true);
				}
				if (m_buttonName.transform.parent.name == "SelectTargetGroup") {
					m_IsClickButton = m_buttonName;
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				}
			}
			#endregion
			break;

		case "up":
			#region Up
			if (sender != p_iOSConfirmButton) {
				if (m_buttonName.transform.parent.name == "ButtonManager") {
					if (m_IsClickButton == m_buttonName) {
						m_IsClickButton = null;
						m_buttonName.transform.Find ("Click").gameObject.SetActive (true);
						// A ones-digit press completes the answer, so input is locked from here
						// on.
						if (m_IsStartOneNum) {
							m_duringAnimation = true;
							m_buttonOneNumber = System.Convert.ToInt32 (m_buttonName.transform.Find ("Number").GetComponent<TextMesh> ().text);
						} else {
							m_buttonTenNumber = System.Convert.ToInt32 (m_buttonName.transform.Find ("Number").GetComponent<TextMesh> ().text);
						}
						// ButtonClick runs after 0.1 s so the pressed look shows briefly first.
						Invoke ("ButtonClick", 0.1f);
					}
				}
				if (m_buttonName.name == "Backspace") {
					if (m_IsClickButton == m_buttonName) {
						m_IsClickButton = null;
						m_buttonName.transform.Find ("backspaceOn").gameObject.SetActive (true);
						ClickBackspace ();
					}
				}
				if (m_buttonName.transform.parent.name == "SelectTargetGroup") {
					if (m_IsClickButton == m_buttonName) {
						m_IsClickButton = null;
						m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
						m_duringAnimation = true;
						// The button's object name, such as "Perimeter(Clone)", tells
						// ProduceTypeText which word to make.
						m_ClickNumber = m_buttonName.name;
						// The word appears after 1 s, while the other buttons shrink away.
						Invoke ("ProduceTypeText", 1);
						HideUnnecessaryTarget (m_SelectTypeIst);
					}
				} 
			}
			#endregion
			break;
		}
	}

	#endregion

    #region PC 点击交互
    /// <summary>
    /// Receives mouse events from the OnMouseAction components on this round's pieces and the base
    /// class's buttons.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
		// All input is ignored while an answer animation plays. This flag is cleared again only by
		// NewTest or a correct type choice.
		if (m_duringAnimation)
        {
            return;
        }
        // The base class handles its own buttons first.
        base.MouseActions(sender, eventString);

        if (p_blocked) return;

		// Redo is checked before the status bar early return because the redo button may sit on
		// the status bar.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

        // Status bar buttons are handled by the base class only and never become the current
        // target.
        if (sender.transform.parent == p_statusBar.transform) return;

        // The confirm button must not replace m_buttonName. Confirming acts on whatever square or
        // button was chosen before it.
        if(sender != p_iOSConfirmButton)
            m_buttonName = sender;

		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}else
		{
			// PC input path. Hover highlights or previews, and "down" commits at once; there is no
			// confirm button.
			switch (eventString)
			{
				case "enter":
				{
					if (m_buttonName.transform.parent.name == "ButtonManager")
					{
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
						m_buttonName.transform.Find("Click").gameObject.SetActive(true);
					}
					if(m_buttonName.name=="Backspace")
					{
						m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
					}
					if(m_buttonName.transform.parent.name=="SelectTargetGroup")
					{
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					}
					// Hovering a square previews its count and marks every square up to it.
					if(m_buttonName.transform.parent.name=="AreaSelectTargetGroup")
					{
						m_buttonNumber = System.Convert.ToInt32(m_buttonName.name);
						m_NumberPanel.SetActive(true);
						RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, m_buttonNumber);
						for (int i = 0; i < m_buttonNumber; i++)
						{
							m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						}
					}
					if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup")
					{
						m_buttonNumber = System.Convert.ToInt32(m_buttonName.name);
						m_NumberPanel.SetActive(true);
						RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, m_buttonNumber);
						for (int i = 0; i < m_buttonNumber; i++)
						{
							m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						}
					}
					break;
				}
				case "exit":
				{
					if (m_buttonName.transform.parent.name == "ButtonManager")
					{
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
						m_buttonName.transform.Find("Click").gameObject.SetActive(false);
					}
					if(m_buttonName.name=="Backspace")
					{
						m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
					}
					if(m_buttonName.transform.parent.name == "SelectTargetGroup")
					{
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
					}
					// Leaving a square hides the panel and clears all marks.
					if(m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
					{
						m_NumberPanel.SetActive(false);
						RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, 0);
						for (int i = 0; i < m_AreaOrVolumeSelectTargetIst.Count; i++)
						{
							m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
						}
					}
					if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup")
					{ 
					} 
					break;
				}
				case "down":
				{
					// The IsInvoking check drops a second digit press that arrives in the 0.1 s
					// before ButtonClick runs.
					if (m_buttonName.transform.parent.name == "ButtonManager" && !IsInvoking("ButtonClick"))
					{
						m_buttonName.transform.Find("Click").gameObject.SetActive(true);
						if (m_IsStartOneNum)
						{
							m_duringAnimation = true;
							m_buttonOneNumber = System.Convert.ToInt32(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
						}
						else
						{
							m_buttonTenNumber = System.Convert.ToInt32(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
						}
						Invoke("ButtonClick", 0.1f);
					}
					// Backspace acts immediately on press.
					if(m_buttonName.name=="Backspace")
					{
						m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
						ClickBackspace();
					}
					// Picking a word locks input until RightSelectTypeText or the failure path
					// finishes.
					if(m_buttonName.transform.parent.name == "SelectTargetGroup")
					{
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
						m_duringAnimation = true;
						m_ClickNumber = m_buttonName.name;
						Invoke("ProduceTypeText", 1);
						HideUnnecessaryTarget(m_SelectTypeIst);
					}
					// Pressing a square commits that count and starts the same sequence the tablet
					// confirm button starts.
					if(m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
					{
						m_buttonNumber = System.Convert.ToInt32(m_buttonName.name);
						for (int i = 0; i < m_buttonNumber; i++)
						{
							m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						}
						m_duringAnimation = true;
						ProduceMeasureFigure();
						iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", this.gameObject));
						HideUnnecessaryTarget(m_AreaOrVolumeSelectTargetIst);
						TidyRightTarget();
						Invoke("MoveSelectTarget", 1);
					}
					if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup")
					{ 
					} 
					break;
				}
			}
		}
        
    }
    #endregion
    //生成类型文字
    private void ProduceTypeText()
    {
        // The button's object name chooses the word; a name matching none of these leaves
        // m_SelectTypeText unchanged.
        if (m_ClickNumber == "Perimeter(Clone)")
        {
            m_SelectTypeText = Instantiate(m_TextMeshPrefab);
            m_SelectTypeText.transform.parent = m_TextParentGroup.transform;
            // Assigning a world position to localPosition works because the text group sits at the
            // origin.
            m_SelectTypeText.transform.localPosition = m_buttonName.transform.position;
            m_SelectTypeText.GetComponent<SetSortingOrder>().sortingOrder = 15;
            m_SelectTypeText.GetComponent<TextMesh>().fontSize = 50;
            m_SelectTypeText.GetComponent<TextMesh>().text = "周长";
        }
        else if (m_ClickNumber == "Area(Clone)")
        {
            m_SelectTypeText = Instantiate(m_TextMeshPrefab);
            m_SelectTypeText.transform.parent = m_TextParentGroup.transform;
            m_SelectTypeText.transform.localPosition = m_buttonName.transform.position;
            m_SelectTypeText.GetComponent<SetSortingOrder>().sortingOrder = 15;
            m_SelectTypeText.GetComponent<TextMesh>().fontSize = 50;
            m_SelectTypeText.GetComponent<TextMesh>().text = "面积";
        }
        else if (m_ClickNumber == "Volume(Clone)")
        {
            m_SelectTypeText = Instantiate(m_TextMeshPrefab);
            m_SelectTypeText.transform.parent = m_TextParentGroup.transform;
            m_SelectTypeText.transform.localPosition = m_buttonName.transform.position;
            m_SelectTypeText.GetComponent<SetSortingOrder>().sortingOrder = 15;
            m_SelectTypeText.GetComponent<TextMesh>().fontSize = 50;
            m_SelectTypeText.GetComponent<TextMesh>().text = "体积";
        }
        // The word pops in from zero scale after 0.5 s, then TypeTextMove sends it on.
        iTween.ScaleFrom(m_SelectTypeText, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.easeOutBack, "oncomplete", "TypeTextMove", "oncompletetarget", this.gameObject));
    }

    //类型文字移动到第一个位置
    private void TypeTextMove()
    {
        // The word first moves to (3.5, 0) at speed 7, pausing 0.5 s before it starts.
        iTween.MoveTo(m_SelectTypeText, iTween.Hash("position", new Vector3(3.5f, 0, 0), "speed", 7, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "AnginTypeTextMove", "oncompletetarget", this.gameObject));
    }
    //类型文字准备位置
    private void AnginTypeTextMove()
    {
        // It then stops 0.6 below the top panel's word, where JudgeSelectType decides.
        iTween.MoveTo(m_SelectTypeText, iTween.Hash("position", new Vector3(m_TopPanelType.transform.position.x, m_TopPanelType.transform.position.y - 0.6f, 0), "speed", 7, "easeType", iTween.EaseType.linear, "oncomplete", "JudgeSelectType", "oncompletetarget", this.gameObject));
    }

    //判断类别
    private void JudgeSelectType()
    {
        // The type is judged by comparing the chosen word with the top panel's word, so both must
        // come from the same strings.
        if (m_SelectTypeText.GetComponent<TextMesh>().text.Equals(m_TopPanelType.GetComponent<TextMesh>().text))
        {
            // A match drops the word onto the panel word, then RightSelectTypeText continues the
            // round.
            iTween.MoveTo(m_SelectTypeText, iTween.Hash("y", m_TopPanelType.transform.position.y, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "RightSelectTypeText", "oncompletetarget", this.gameObject));
        }
        else
        {
            m_currentTestIsCorrect = false;
            m_SelectTypeText.GetComponent<TextMesh>().color = Color.red;
            // The ground is lowered back to its resting height (bottom edge at y = -6) to show the
            // wrong choice falling.
            iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
            // A mismatch lets the red word fall to 1.75 above the lowered ground, then the round
            // finishes as failed.
            iTween.MoveTo(m_SelectTypeText, iTween.Hash("y", m_Ground.transform.position.y + 1.75f, "time", 1, "delay", 1.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
        }
    }

    //正确选择类型文字
    private void RightSelectTypeText()
    {
        // The flown word is hidden because the panel word itself now shows the answer.
        m_SelectTypeText.SetActive(false);
        m_TopPanelType.GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
        m_duringAnimation = false;
        // After a correct type choice the round continues with the ruler for perimeter, or with 80
        // squares for area.
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                {
                    InitFixRuler();
                    m_fixRuler.SetActive(true);
                    iTween.ColorTo(m_fixRuler, iTween.Hash("a", 1, "time", 0));
                    InitMeasureBall();
                    InitLine(new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z), 0);
                    // The reading label is made here because InvokeType built no ruler for
                    // operation 3.
                    m_measureFigure = Instantiate(m_TextMeshPrefab);
                    m_measureFigure.SetActive(false);
                    m_measureFigure.transform.parent = m_fixRulerText.transform;
                    m_measureFigure.transform.localPosition = Vector3.zero;
                    m_measureFigure.GetComponent<TextMesh>().fontSize = 35; 
                    m_measureFigure.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
                    // Value 1 lets OnGUI accept the double-click for this round.
                    m_CurrentOperateTypes = 1;
                }
                break;
            case 1:
                {
                    InitAreaSelectTarget(80);
                    InitNumberPanel();
                }
                break;
            case 2:
                break;
        }
    }

    //焦点目标隐藏
    private void HideUnnecessaryTarget(List<GameObject> Ist)
    {
        // Every square past the learner's count is shrunk away. Only squares 0 to m_buttonNumber −
        // 1 stay.
        for (int i = m_buttonNumber; i < Ist.Count; i++)
        {
            // For example, with 80 squares and a count of 15, squares 15 to 79 shrink away after
            // 0.5 s and HideSelect deactivates each one.
            iTween.ScaleTo(Ist[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "HideSelect", "oncompleteparams", Ist[i], "oncompletetarget", this.gameObject));
        }
    }

    //消失
    private void HideSelect(GameObject I)
    {
        I.SetActive(false);
    }
    private void Hide(GameObject obj)
    {
        // Alpha is restored before deactivating, so the panel is opaque if it is shown again.
        iTween.ColorTo(obj, iTween.Hash("a", 1, "time", 0));
        obj.SetActive(false);
    }

    //刷新数值面板
    private void RefurbishNumPanel(List<GameObject> Ist, int Int)
    {
        if (Int > 0)
        {
            // The count label floats 0.5 above the last selected square. A count of 0 parks it at
            // the origin.
            m_NumberPanel.transform.position = new Vector3(Ist[Int - 1].transform.position.x, Ist[Int - 1].transform.position.y + 0.5f, 0);
            m_NumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
        else
        {
            m_NumberPanel.transform.position = Vector3.zero;
            m_NumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
    }

	private void ProduceMeasureFigure()
	{
		// The counted number becomes a label that later flies to the equation's result slot.
		m_measureFigure = Instantiate(m_TextMeshPrefab);
		m_measureFigure.transform.parent = m_TextParentGroup.transform;
		// The label starts where the panel's number is shown. Because the group sits at the
		// origin, local and world coordinates match.
		m_measureFigure.transform.localPosition = m_NumberPanel.transform.Find("Text").position;
		m_measureFigure.GetComponent<TextMesh>().fontSize = 35; 
		m_measureFigure.GetComponent<TextMesh>().text = m_buttonNumber.ToString();
		// The label fades to 0.4 over 1.5 s, matching the faded shape while judging runs.
		iTween.ColorTo(m_measureFigure, iTween.Hash("a", 0.4, "time", 1.5f));
		// The side labels are moved out of the shape into the text group so they can fly to the
		// equation on their own and are destroyed with that group.
		m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
		m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;
	}

    //按钮倒退
    private void ClickBackspace()
    {
        // Removes the label holding the tens digit.
        Destroy(m_SelectTenText);
        // On tablets, stale rims left by earlier touches are cleared.
        if (ResourceManager.Instance.isTablet)
        {
            foreach (Transform inner in m_PerimeterSelectButton.transform.Find("ButtonManager"))
            {
                inner.transform.Find("Rim").gameObject.SetActive(false);
            }
        }
        // The tens box is shown again and the ones box's marker is hidden.
        m_tenFillLift.SetActive(true);
        m_tenFillRight.transform.Find("Show").gameObject.SetActive(false);
        m_buttonText.GetComponent<TextMesh>().text = "十位";
        m_buttonArrows.transform.localPosition = new Vector3(-0.3f, -0.91f, 0);
        m_buttonBackspace.SetActive(false);
        // Backspace returns to tens entry: all buttons are faded and disabled, then only the first
        // four are re-enabled, the same as at setup.
        for (int i = 0; i < m_selectButtonChildIst.Count; i++)
        {
            iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 0.5f, "time", 0));
            m_selectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = false;
            m_selectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        for (int i = 0; i < 4; i++)
        {
            iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
            if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
            {
                m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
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
        // m_buttonName is the backspace button here, so its pressed look is turned off.
        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
        m_IsStartOneNum = false;
    }

    //按钮相关
    private void ButtonClick()
    {
        // m_IsStartOneNum false means the tens digit is being entered now. After the first press
        // it flips to true so the next press supplies the ones digit.
        if (m_IsStartOneNum)
        {
            // The pressed look is cleared from the ones-digit button.
            m_buttonName.transform.Find("Click").gameObject.SetActive(false);
            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
            // The answer is built from two presses, tens first. For example, tens 3 then ones 7
            // gives 37.
            m_buttonNumber = m_buttonOneNumber + m_buttonTenNumber * 10;
            // With both digits entered, the label is re-centred on the fill goal dot at x = 0.
            m_SelectTenText.transform.position = new Vector3(0, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
            if (m_buttonTenNumber == 0)
            {
                // A zero tens digit is kept on screen, so 7 is shown as "07" and the entry looks
                // two-digit.
                m_SelectTenText.GetComponent<TextMesh>().text = "0" + m_buttonNumber.ToString();
            }
            else
            {
                m_SelectTenText.GetComponent<TextMesh>().text = m_buttonNumber.ToString();
            }
            // The pad and boxes are hidden once the answer is complete.
            m_PerimeterFill.SetActive(false);
            m_PerimeterSelectButton.SetActive(false);
            m_IsStartTenNum = true;
            if (m_LevelTypes[m_currentTest] == 0)
            {
                Num = m_buttonNumber;
                // The typed value becomes the tape length. The start x is -n/4 using integer
                // division, so 37 starts at x = -9. The bar scale is n × 0.5, matching the ruler
                // mapping.
                InitLine(new Vector3((-m_buttonNumber / 4), -2.5f, 0), m_buttonNumber);
                SelectButtonInvoke();
            }
            else if (m_buttonNumber == 0)
            {
                iTween.MoveTo(m_SelectTenText, iTween.Hash("position", new Vector3(m_AreaSelectButtonGoalDot.transform.position.x - 0.5f, m_AreaSelectButtonGoalDot.transform.position.y - 0.5f, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "EndJudge", "oncompletetarget", this.gameObject));
            }
            else
            {
                // Otherwise the label moves beside the square area, then exactly the typed number
                // of squares is made.
                iTween.MoveTo(m_SelectTenText, iTween.Hash("position", new Vector3(m_AreaSelectButtonGoalDot.transform.position.x - 0.5f, m_AreaSelectButtonGoalDot.transform.position.y - 0.5f, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "SelectButtonInvokeArea", "oncompletetarget", this.gameObject));
            }
        }
        else
        {
            m_buttonName.transform.Find("Click").gameObject.SetActive(false);
            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
            // A new label holds the tens digit.
            m_SelectTenText = Instantiate(m_TextMeshPrefab);
            // The tens digit is shifted left by half a character width, m_TextSpacing × fontSize /
            // 100 / 2, before the ones digit is appended.
            m_SelectTenText.transform.position = new Vector3(m_FillGoalDot.transform.position.x - m_TextSpacing * m_SelectTenText.GetComponent<TextMesh>().fontSize / 100 / 2f, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
            // The tens digit is drawn at 1.5 scale.
            m_SelectTenText.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            m_SelectTenText.GetComponent<TextMesh>().text = m_buttonTenNumber.ToString();
            m_SelectTenText.GetComponent<TextMesh>().fontSize = 35; 
            m_SelectTenText.transform.parent = m_TextParentGroup.transform;
            m_tenFillLift.SetActive(false);
            m_tenFillRight.transform.Find("Show").gameObject.SetActive(true);
            // The place label switches to the ones name, and the arrow moves under the right box.
            m_buttonText.GetComponent<TextMesh>().text = "个位";
            m_buttonArrows.transform.localPosition = new Vector3(0.3f, -0.91f, 0);
            m_buttonBackspace.SetActive(true);
            // After the tens digit is chosen, every digit button is re-enabled for the ones place.
            for (int i = 0; i < m_selectButtonChildIst.Count; i++)
            {
                iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
                if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
                {
                    m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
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
            m_IsStartOneNum = true;
        }
    }

    //按钮移动的相关操作
    private void SelectButtonInvoke()
    {
        // The tape moves to the first corner after 1 s. Its arrival in MeasureLineMoveAfter starts
        // the tracing.
        iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "easeType", iTween.EaseType.linear, "delay", 1, "time", 1, "oncomplete", "MeasureLineMoveAfter", "oncompletetarget", this.gameObject));
        // The typed number moves to (-2.5, -4), the same spot DoubleClickAfter sends the ruler
        // reading to.
        iTween.MoveTo(m_SelectTenText, iTween.Hash("position", new Vector3(-2.5f, -4, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack));
        // The scale ratio of the two font sizes makes the typed answer match the shape's side
        // labels.
        float a1 = m_targetFirstFigureText.GetComponent<TextMesh>().fontSize / (float)m_SelectTenText.GetComponent<TextMesh>().fontSize;
        iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(a1, a1, a1), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack));
        // The side label copies leave the shape for the text group so they can fly to the equation
        // on their own.
        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetThirdFigureText.transform.parent = m_TextParentGroup.transform;
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.transform.parent = m_TextParentGroup.transform;
        }
    }

    private void SelectButtonInvokeArea()
    {
        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;
        // Exactly the typed number of squares is created, so all of them are selected.
        InitAreaSelectTarget(m_buttonNumber);
        // Every created square is marked as selected.
        for (int i = 0; i < m_buttonNumber; i++)
        {
            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
        }
        // The squares are split into right and surplus before they move.
        TidyRightTarget();
        Invoke("MoveSelectTarget", 1);
    }

    //正确目标设置

    private void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst)
    {
        // Square i flies to dot i. TidyRightTarget keeps this list no longer than m_AreaNum, which
        // is the number of dots MoveSelectTarget makes.
        for (int i = 0; i < Ist.Count; i++)
        {
            if (i == Ist.Count - 1)
            {
                // Moves are staggered by 0.1 s each. Only the last square's move calls EndJudge,
                // so judging waits for all squares to land.
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "EndJudge", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
            }
        }
    }
    //错误目标设置
    IEnumerator MoveErrorTargetList(List<GameObject> ErrorIst, float Offsett)
    {
        // The 1-second wait lets the red flicker (last step at 0.7 s + 0.1 s) finish before the
        // squares move.
        yield return new WaitForSeconds(1.0f);
        // For example, with an offset of 0.5 and three surplus squares, they land at the monster's
        // x, +0.5 and +1.0.
        for (int i = 0; i < ErrorIst.Count; i++)
        {
            if (i == ErrorIst.Count - 1)
            {
                // Surplus squares line up from the monster's x at Offsett spacing, resting on the
                // ground top using half the square's height. The last one triggers the round
                // finish.
                iTween.MoveTo(ErrorIst[i], iTween.Hash("x", m_Monster.transform.position.x + i * Offsett, "y", m_Ground.transform.position.y + ErrorIst[i].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(ErrorIst[i], iTween.Hash("x", m_Monster.transform.position.x + i * Offsett, "y", m_Ground.transform.position.y + ErrorIst[i].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.linear));
            }
        }
    }
    //双击热键
    private void DoubleClickAfter()
    {
        // The tape moves to the first corner after 1 s, and its arrival starts the tracing.
        iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "easeType", iTween.EaseType.linear, "delay", 1, "time", 1, "oncomplete", "MeasureLineMoveAfter", "oncompletetarget", this.gameObject));
        // The ruler and ball fade out over 0.5 s.
        iTween.ColorTo(m_fixRuler, iTween.Hash("a", 0, "time", 0.5f));
        iTween.ColorTo(m_measureBall, iTween.Hash("a", 0, "time", 0.5f));
        // The reading label is detached first so the ball's fade does not reach it.
        m_measureFigure.transform.parent = null;
        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 1, "time", 0));
        m_measureFigure.SetActive(true);
        // The reading label moves to (-2.5, -4) while it fades to 0.4.
        iTween.MoveTo(m_measureFigure, iTween.Hash("position", new Vector3(-2.5f, -4, 0), "time", 1, "delay", 1f, "easeType", iTween.EaseType.linear));
        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 0.4, "time", 1.5f));
        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetThirdFigureText.transform.parent = m_TextParentGroup.transform;
        // The label is reparented into the text group so ClearALLTarget destroys it with the
        // group.
        m_measureFigure.transform.parent = m_TextParentGroup.transform;
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.transform.parent = m_TextParentGroup.transform;
        }
        m_IsAllowDoubleClick = true;
    }

    private void ChangeButtonColor()
    {
        // Tints the current button plain white at once.
        iTween.ColorTo(m_buttonName, iTween.Hash("color", new Color(1, 1, 1), "time", 0));
    }
    //定时器移动
    private void LineTween()
    {
        // Called once per edge, with m_countDot choosing the edge. For example, with sides 3, 4
        // and 5 and a reading of 10, the bar drops to 7 and then 3, and the closing edge finds 10
        // < 12 and shrinks it to 0 over 1.25 s.
        if (m_TargetTypes[m_currentTest] == 3)
        {
            if (m_countDot <= 1)
            {
                // Each edge is traced in a time proportional to its share of the perimeter, out of
                // a 5-second total. For example, with sides 3, 4 and 5 (perimeter 12), the first
                // edge takes 3 / 12 × 5 = 1.25 s.
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[1].transform.position, "time", m_targetFirstFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "onstart", "AddStartMoveDot", "onstarttarget", this.gameObject, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                // When the measured length still exceeds the first edge, the blue bar shrinks by
                // that edge's length. Otherwise the tape runs out on this edge and the final
                // judgement is made with the whole measured length.
                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), m_targetFirstFigureTextNum, false);
                }
                else
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num), true);
                }
            }
            else if (m_countDot == 2)
            {
                // The second edge runs to corner 2, taking its own share of the 5 seconds.
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[2].transform.position, "time", m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                // The bar reaches the second corner only if the measured length is more than the
                // first two sides together. Otherwise the remaining length, Num minus the first
                // side, is what is still available on this edge.
                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, m_targetSecondFigureTextNum, false);
                }
                else
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, true);
                }
            }
            else if (m_countDot == 3)
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "time", m_targetThirdFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                // The closing edge of a triangle is always the judging step. By now the bar has
                // the measured length minus the first two sides left.
                RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, true);
            }
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            if (m_countDot <= 1)
            {
                // The first quadrilateral edge follows the same rules as the triangle's.
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[1].transform.position, "time", m_targetFirstFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "onstart", "AddStartMoveDot", "onstarttarget", this.gameObject, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), m_targetFirstFigureTextNum, false);
                }
                else
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num), true);
                }
            }
            else if (m_countDot == 2)
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[2].transform.position, "time", m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, m_targetSecondFigureTextNum, false);
                }
                else
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum, true);
                }
            }
            else if (m_countDot == 3)
            {
                // The third quadrilateral edge still has one side left after it, so it judges only
                // when the reading runs out here.
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[3].transform.position, "time", m_targetThirdFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum - m_targetThirdFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, m_targetThirdFigureTextNum, false);
                }
                else
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, true);
                }
            }
            else if (m_countDot == 4)
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "time", m_targetFourthFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                // The closing edge of a quadrilateral always judges the total measured length
                // against the perimeter.
                RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum - m_targetThirdFigureTextNum, true);
            }
        }
    }

    //执行LineTween
    private void InvokeAddStartMoveDot()
    {
        // The 0.1 s delay lets the previous MoveTo finish before the next edge's MoveTo is started
        // on the same object.
        Invoke("AddStartMoveDot", 0.1f);
    }
    //使m_countDot增加
    private void AddStartMoveDot()
    {
        // Counts corners passed, starting from the first edge's onstart.
        m_countDot++;
        m_IsAdd = true;
        // The first increment comes from the tween's onstart and only counts the start. LineTween
        // is re-entered for counts 2 up to m_countDotCound − 1. This stops once the tape has run
        // out (m_IsLessLine false).
        if (m_countDot > 1 && m_countDot < m_countDotCound && m_IsLessLine)
        {
            LineTween();
        }
    }
    //卷尺线移动完毕
    private void MeasureLineMoveAfter()
    {
        // The ruler is hidden once the tape has reached the shape.
        if (m_fixRuler)
        {
            m_fixRuler.SetActive(false);
        }
        if (m_measureBall)
        {
            m_measureBall.SetActive(false);
        }
        // BlueDot marks the tape's end while it traces.
        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(true);
        // A fresh line is created for this round's outline.
        SetLine();
        // Tracing starts in SetMoveLine from the next frame.
        m_IsLine = true; 
        // Resetting the count to 0 makes the first LineTween call take the first-edge branch
        // (m_countDot <= 1).
        m_countDot = 0;
        LineTween();
    }

    //相对时间保持一致时间缩短
    private void RelativeTimeShrink(float CurrentLenght, float Length, bool IsFunction)
    {
        // Judging step. A length below the perimeter shrinks the bar to nothing and fails. A
        // length above leaves the excess showing and fails. Only an exact match marks the test
        // correct.
        if (IsFunction)
        {
            if (CurrentLenght < m_perimeterNum)
            {
                m_currentTestIsCorrect = false;
                // Shrinking over the remaining length's time share makes the bar run out exactly
                // where the tape stops.
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", 0, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "SmallerThan", "oncompletetarget", this.gameObject));
            }
            else if (CurrentLenght > m_perimeterNum)
            {
                m_currentTestIsCorrect = false;
                // The leftover bar is scaled to (measured − perimeter) × 0.5 world units. For
                // example, 14 measured against 12 leaves a 1-unit stub. Its duration reuses the
                // second side's time share.
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - m_perimeterNum) * 0.5f, "time", m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear));
                // GreaterThan is scheduled 0.5 s after that shrink should finish, rather than from
                // a tween callback.
                Invoke("GreaterThan", (m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime) + 0.5f);
            }
            else
            {
                // An exact length leaves a zero-length bar, and Equal starts the equation
                // animation.
                m_currentTestIsCorrect = true;
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - m_perimeterNum) * 0.5f, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear, "oncomplete", "Equal", "oncompletetarget", this.gameObject));
            }
        }
        else
        {
            // This is a non-final edge: the bar loses this edge's length, leaving (CurrentLenght −
            // Length) × 0.5 world units, over the same time the tape takes to reach the next
            // corner.
            iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - Length) * 0.5f, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.linear));
        }
    }

    //小于
    private void SmallerThan()
    {
        // Stops the outline where the tape ran out.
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
        // The hover and the tape stop so the monster can escape.
        iTween.Stop(m_Monster);
        iTween.Stop(m_measureLine);
        // At order 50 the escaping monster is drawn above everything else. It flies to x = 3 and
        // then drops to the player's height.
        m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 50;
        iTween.MoveTo(m_Monster, iTween.Hash("x", 3f, "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(m_Monster, iTween.Hash("y", p_player.transform.position.y, "time", 1, "delay", 2, "easeType", iTween.EaseType.linear));
        // The ground lowers back to rest, then the round finishes as failed.
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
    }

    //大于
    private void GreaterThan()
    {
        // The outline freezes, and the surplus tape turns upright (z = 270) instead.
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
        iTween.RotateTo(m_measureLine, iTween.Hash("z", 270, "time", 1));
        // The ground lowers after 2 s, then the round finishes as failed.
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
        if ((Num - m_perimeterNum) / 2 <= m_targetDotIst[0].transform.position.y - (-6 + m_Ground.GetComponent<SpriteRenderer>().bounds.size.y))
        {
            // When the overlong excess fits above the ground, the turned tape is lowered to stand
            // on it.
            iTween.MoveTo(m_measureLine, iTween.Hash("y", m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + 1.5f - 0.1f + m_blueLine.GetComponent<Renderer>().bounds.size.x, "time", 1, "delay", 2, "easeType", iTween.EaseType.linear));
        }
    }
    //等于
    private void Equal()
    {
        // The tape's end marker is hidden, and after 1 s the labels fly to the equation.
        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(false);
        Invoke("MoveTextGoToEquation", 1f);
    }

    private void MoveTextGoToEquation()
    {
        // The equation fades in from transparent after 1.5 s.
        m_equation.SetActive(true);
        iTween.ColorFrom(m_equation, iTween.Hash("a", 0, "time", 0.5f, "delay", 1.5f));
        // The shape is made fully opaque while the labels fly.
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 1, "time", 0.1f));
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 1, "time", 0.1f));
        m_targetFirstFigureText.SetActive(true);
        m_targetSecondFigureText.SetActive(true);
        m_targetThirdFigureText.SetActive(true);
        iTween.MoveTo(m_targetFirstFigureText, iTween.Hash("position", m_targetFirstFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(m_targetFirstFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(m_targetSecondFigureText, iTween.Hash("position", m_targetSecondFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(m_targetSecondFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(m_targetThirdFigureText, iTween.Hash("position", m_targetThirdFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(m_targetThirdFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        // Operations 1 and 3 measured with the ruler reading label. Operation 2 used the typed
        // label.
        if (m_OperateTypes[m_currentTest] == 1 || m_OperateTypes[m_currentTest] == 3)
        {
            iTween.MoveTo(m_measureFigure, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_measureFigure, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        }
        else if (m_OperateTypes[m_currentTest] == 2)
        {
            iTween.MoveTo(m_SelectTenText, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        }
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.SetActive(true);
            iTween.MoveTo(m_targetFourthFigureText, iTween.Hash("position", m_targetFourthFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_targetFourthFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        }
        // After 2.5 s MeasureRight settles the labels and ends the round.
        Invoke("MeasureRight", 2.5f);

    }
    private void MeasureRight()
    {
        // The shape fades back to 0.4 alpha.
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4, "time", 0.1f));
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4, "time", 0.1f));
        if (m_OperateTypes[m_currentTest] == 1 || m_OperateTypes[m_currentTest] == 3)
        {
            iTween.ColorTo(m_measureFigure, iTween.Hash("a", 1, "time", 0));
        }
        else if (m_OperateTypes[m_currentTest] == 2)
        {
            iTween.ColorTo(m_SelectTenText, iTween.Hash("a", 1, "time", 0));
        }
        // The side labels turn black in their equation slots.
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
        }
        // The ground lowers after 2 s, then the round finishes as passed.
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
    }
    //整理正确的数据群
    private void TidyRightTarget()
    {
        // Perimeter rounds leave TargetNum at 0; this method is only reached from area paths.
        int TargetNum = 0;
        if (m_LevelTypes[m_currentTest] == 1)
        {
            TargetNum = m_AreaNum;
        }
        else if (m_LevelTypes[m_currentTest] == 2)
        {
            TargetNum = m_VolumeNum;
        }
        // The first TargetNum picked squares are the ones that fit the shape and any beyond that
        // count are surplus. For example, area 12 with 15 picked gives 12 right and 3 error.
        if (m_buttonNumber > TargetNum)
        {
            for (int i = 0; i < TargetNum; i++)
            {
                m_SelectTargetRightIst.Add(m_AreaOrVolumeSelectTargetIst[i]);
            }
            for (int i = TargetNum; i < m_buttonNumber; i++)
            {
                m_SelectTargetErrorIst.Add(m_AreaOrVolumeSelectTargetIst[i]);
            }
        }
        else
        {
            for (int i = 0; i < m_buttonNumber; i++)
            {
                m_SelectTargetRightIst.Add(m_AreaOrVolumeSelectTargetIst[i]);
            }
        }
    }
    //焦点移动方法集合
    private void MoveSelectTarget()
    {
        // The start point is the shape's bottom-left corner plus half a square (0.25), so the
        // first dot sits at the centre of the bottom-left cell of a 0.5-unit grid.
        Vector3 pos = new Vector3(m_measureTarget.transform.position.x - m_perimeterTarget.GetComponent<SpriteRenderer>().bounds.extents.x + 0.25f, m_measureTarget.transform.position.y - m_perimeterTarget.GetComponent<SpriteRenderer>().bounds.extents.y + 0.25f, 0);
        // One dot per unit of area, in rows as long as the first side. For example, 4 × 3 gives 12
        // dots in rows of 4.
        InitTargetDot(m_AreaNum, pos, m_targetFirstFigureTextNum);

        MoveRightTargetList(m_SelectTargetRightIst, m_TargetDotIst);
    }

    private void EndJudge()
    {
        int TargetNum = 0;
        if (m_LevelTypes[m_currentTest] == 1)
        {
            TargetNum = m_AreaNum;
        }
        else if (m_LevelTypes[m_currentTest] == 2)
        {
            TargetNum = m_VolumeNum;
        }
        // More squares than the area: surplus squares flicker and fall to the ground.
        if (m_buttonNumber > TargetNum)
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
            ErrorFlicker(m_SelectTargetErrorIst);
            StartCoroutine(MoveErrorTargetList(m_SelectTargetErrorIst, 0.5f));
            // The ground lowers at once. The round's finish comes from the last surplus square's
            // move.
            iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 0, "easeType", iTween.EaseType.linear));
        }
        else if (m_buttonNumber < TargetNum)
        {
            // Fewer squares than the area: the shape is not filled and the monster escapes.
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
            // MoveBy shifts the monster 3.5 to the right of where it is now.
            iTween.MoveBy(m_Monster, iTween.Hash("x", 3.5f, "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
            iTween.MoveTo(m_Monster, iTween.Hash("y", p_player.transform.position.y, "time", 1, "delay", 2, "easeType", iTween.EaseType.linear));
            iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
        }
        else
        {
            // An exact count: the side labels and the counted number fly into the area equation.
            m_currentTestIsCorrect = true;
            m_equation.SetActive(true);
            iTween.ColorFrom(m_equation, iTween.Hash("a", 0, "time", 0.5f, "delay", 1.5f));
            iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 1, "time", 0.1f));
            iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 1, "time", 0.1f));
            m_targetFirstFigureText.SetActive(true);
            m_targetSecondFigureText.SetActive(true);
            iTween.MoveTo(m_targetFirstFigureText, iTween.Hash("position", m_targetFirstFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_targetFirstFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
            iTween.MoveTo(m_targetSecondFigureText, iTween.Hash("position", m_targetSecondFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_targetSecondFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
            if (m_OperateTypes[m_currentTest] == 1 || m_OperateTypes[m_currentTest] == 3)
            {
                iTween.MoveTo(m_measureFigure, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
                iTween.ScaleTo(m_measureFigure, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
            }
            else if (m_OperateTypes[m_currentTest] == 2)
            {
                iTween.MoveTo(m_SelectTenText, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
                iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
            }
            // After 2.5 s AreaMeasureRight settles the labels and ends the round.
            Invoke("AreaMeasureRight", 2.5f);
        }
    }

    private void AreaMeasureRight()
    {
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4, "time", 0.1f));
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4, "time", 0.1f));
        if (m_OperateTypes[m_currentTest] == 1 || m_OperateTypes[m_currentTest] == 3)
        {
            iTween.ColorTo(m_measureFigure, iTween.Hash("a", 1, "time", 0));
        }
        else if (m_OperateTypes[m_currentTest] == 2)
        {
            iTween.ColorTo(m_SelectTenText, iTween.Hash("a", 1, "time", 0));
        }
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
        // The ground lowers after 0.5 s, then the round finishes as passed.
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
    }
    private void ErrorFlicker(List<GameObject> FlickerIst)
    {
        for (int i = 0; i < FlickerIst.Count; i++)
        {
            // Two red flashes: red at 0.1 s and 0.5 s, back to white at 0.3 s and 0.7 s.
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", new Color(1, 0.2f, 0.2f, 1), "time", 0.1f, "delay", 0.1f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", Color.white, "time", 0.1f, "delay", 0.3f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", new Color(1, 0.2f, 0.2f, 1), "time", 0.1f, "delay", 0.5f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", Color.white, "time", 0.1f, "delay", 0.7f));
        }
    }
    private void InvokeFinish()
    {
        // The monster goes back to its normal drawing order.
        m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 7;
        // The result is shown 0.5 s later.
        Invoke("Finish", 0.5f);
    }

    private void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            // The round index advances only on a correct answer, so a wrong round is replayed.
            // Progress is the fraction done, e.g. 3 / 7 ≈ 0.43.
            m_currentTest++;
            float version = (float)m_currentTest / (float)m_maxTest;
            // The player update runs on both branches; only success advances the round and
            // progress.
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(version);
        }
        else
        {
            UpdatePlayerOnSuccess();
            // Failure shows the beacon at the spot FailedEffect chooses.
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    private void FailedEffect()
    {
        // A still-visible quantity word means the type choice failed, so the beacon points at it,
        // 0.5 to its left.
        if (m_SelectTypeText != null && m_SelectTypeText.activeSelf)
        {
            p_beaconMiddle.transform.position = new Vector3(m_SelectTypeText.transform.position.x - 0.5f, 0, m_SelectTypeText.transform.position.z);

        }
        else if (m_LevelTypes[m_currentTest] == 0)
        {
            // A wrong ruler length places the marker at the overlong tape when the reading was too
            // long, otherwise at the monster that escaped.
            if (Mathf.RoundToInt(Num) > m_perimeterNum)
            {
                // The beacon points at the tape when the reading was too long.
                p_beaconMiddle.transform.position = new Vector3(m_measureLine.transform.position.x, 0, m_measureLine.transform.position.z);
            }
            else
            {
                p_beaconMiddle.transform.position = new Vector3(m_Monster.transform.position.x, 0, m_Monster.transform.position.z);
            }
        }
        else
        {
            // In area rounds the beacon points at the monster.
            p_beaconMiddle.transform.position = new Vector3(m_Monster.transform.position.x, 0, m_Monster.transform.position.z);
        }
    }
   //清除所有制作的材料
    private void ClearALLTarget()
    {
         // Each piece is destroyed only if it exists, because different round types build
         // different pieces.
         if(m_PerimeterFill!=null)
        {
            Destroy(m_PerimeterFill);
        }
        if(m_PerimeterSelectButton!=null)
        {
            Destroy(m_PerimeterSelectButton);
        }
        // The line and its canvas are torn down only when the canvas is found. SetMoveLine then
        // re-applies its settings to whichever canvas Vectrosity creates next.
        if (GameObject.Find("VectorCanvas"))
        {
            m_line.points2.Clear();
            Vectrosity.VectorLine.Destroy(ref m_line);
            Destroy(GameObject.Find("VectorCanvas"));
        }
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
        // The tape, shape, ruler, equation, panels and ball are all per-round objects. The ground,
        // monster and goal-dot holder are kept.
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
        if (m_EquationType != null)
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

        // The lists are emptied so the next round's indexes start at 0. The objects they held are
        // destroyed with their groups above.
        m_targetDotIst.Clear();
        m_selectButtonChildIst.Clear();
        m_AreaOrVolumeSelectTargetIst.Clear();
        m_SelectTypeIst.Clear();
        m_TargetDotIst.Clear();
        m_SelectTargetRightIst.Clear();
        m_SelectTargetErrorIst.Clear();
    }

    protected override void NewTest()
    {
        // Everything from the previous round is cleared before any state is reset.
        ClearALLTarget();
        // Input is unlocked for the new round.
        m_duringAnimation = false;

        m_IsBUTTON = false;
        m_IsBACKSPACE = false;
        m_IsStartOneNum = false;
        m_IsStartTenNum = false;
        m_buttonNumber = 0;
        m_buttonOneNumber = 0;
        m_buttonTenNumber = 0;
        // The player is hidden again until this round's result.
        p_player.SetActive(false);


        m_IsMDoubleClick = false;
        // Tape tracing is re-armed: the tape has not run out and no outline is being drawn yet.
        m_IsLessLine = true;
        m_IsLine = false;
        m_IsAllowDoubleClick = false;
        m_CurrentOperateTypes = 0;
        m_ISNUMBERBUTTON = false;
        m_BACKSPACE = false;
        m_ISPREIMTER = false;
        m_ISAREA = false;
        m_ISVOLUME = false;

        // Num is cleared so the next ruler starts reading 0.
        Num = 0;
        // The totals are recomputed by this round's label setup.
        m_perimeterNum = 0;
        m_AreaNum = 0;
        m_VolumeNum = 0;
        // Rebuilds using m_currentTest, which Finish advanced only if the previous round passed.
        BuildSectionUI();
    }
    void OnGUI()
    { 
        // This is guarded by m_currentTest < m_maxTest because after the last correct round the
        // index equals the array length. It applies only to the ruler operation.
        if (m_currentTest < m_maxTest && m_LevelTypes[m_currentTest] == 0 && m_CurrentOperateTypes == 1)
        {
            Vector3 MousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            // The mouse is converted to world space so it can be tested against the play area.
            Vector3 BoardPosition = Camera.main.ScreenToWorldPoint(MousePosition);
            // Double-click submits only inside the play area, only once per round, and only on
            // non-tablet devices, which use the confirm button instead.
            if (BoardPosition.x > -7 && BoardPosition.x < 7 && BoardPosition.y > -3 && BoardPosition.y < 4 && !m_IsAllowDoubleClick && !ResourceManager.Instance.isTablet)
            {
                Event e = Event.current;
                // Only a left-button double-click counts.
                if (e.isMouse && e.clickCount == 2 && e.button == 0)
                {
                    m_duringAnimation = true;
                    m_IsMDoubleClick = true;
                    DoubleClickAfter();
                }
            }
        }
    }
}
