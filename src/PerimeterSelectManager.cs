/*
 * Runs a seven-question perimeter exercise. Each question shows a triangle or quadrilateral with
 * labelled sides, and the player gives a length in one of two ways: dragging a ball along a ruler,
 * or tapping a tens digit and then a ones digit. Start loads prefabs, sets their fonts, rolls
 * every question up front and builds the first one; NewTest clears the scene and BuildSectionUI
 * rebuilds the question at m_currentTest. After confirmation a measuring line walks the corners
 * one leg at a time while its blue bar shrinks by each side. Whether the bar runs out early,
 * overshoots or matches the perimeter decides which ending chains through iTween callbacks and
 * Invoke into Finish.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;
using System;
using System.Reflection;

public class PerimeterSelectManager : SectionManager
{

    /// <summary>
    /// The last object passed to MouseActions other than the tablet confirm button. The hover,
    /// press and release handlers, ButtonClick and ClickBackspace all act on this object rather
    /// than on their own sender.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// The two-digit answer built in ButtonClick as ones + tens * 10; for example tens 1 and ones 4
    /// give 14.
    /// </summary>
    private int m_buttonNumber = 0;
    /// <summary>
    /// The digit parsed from the Number text of the button pressed while the ones place is active.
    /// </summary>
    private int m_buttonOneNumber = 0;
    /// <summary>
    /// The digit parsed while the tens place is active. ClickBackspace leaves it set, and the next
    /// tens press overwrites it.
    /// </summary>
    private int m_buttonTenNumber = 0;
    private bool m_ISNUMBERBUTTON = false;
    private bool m_BACKSPACE = false;
    private bool m_TYPEBUTTON = false;
    private bool m_ISPREIMTER = false;
    private bool m_ISAREA = false;
    private bool m_ISVOLUME = false;
    /// <summary>
    /// Tablet only: the digit or backspace button currently held down. "up" commits only when the
    /// release lands on this same object, and "exit" clears it.
    /// </summary>
    private GameObject m_IsClickButton;
    /// <summary>
    /// The length in the same units as the side labels. In ruler mode it is (ball x + 6.25) / 0.5,
    /// which spans 0 to 25 across the ruler. In button mode ButtonClick sets it to the entered
    /// number. The blue bar is scaled to half this value.
    /// </summary>
    private float Num = 0f;

    /// <summary>
    /// The number of questions per run (the comment says maximum test pieces). Every per-question
    /// array has this length, and Finish reports m_currentTest divided by it as progress.
    /// </summary>
    private int m_maxTest = 7; //最大测试片数
    /// <summary>
    /// Read from GameController in InitAllfont, which therefore has to run before
    /// InitGameVariables. Level 0 gives ruler triangles, 1 gives ruler quadrilaterals, and 2 gives
    /// digit-button questions on either shape.
    /// </summary>
    private int m_currentLevel;
    private int m_currentTest;
    /// <summary>
    /// Set to true only by RelativeTimeShrink, when the entered length equals the perimeter
    /// exactly. Finish reads it to decide between success and failure.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores all input and RedoCurrentTest does nothing. The answer's
    /// confirmation sets it, and NewTest clears it.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Per question: 0 is perimeter, 1 area and 2 volume, as the switch comments name them.
    /// InitGameVariables sets every entry to 0, so the perimeter branches are the only ones that
    /// build anything.
    /// </summary>
    private int[] m_LevelTypes;

    /// <summary>
    /// Per question: 1 means measure with the ruler and ball, and 2 means choose the number on the
    /// digit pad.
    /// </summary>
    private int[] m_OperateTypes;

    /// <summary>
    /// Per question, the number of sides. 3 draws from m_perimeterThreetypeIst and 4 from
    /// m_perimeterFourtypeIst.
    /// </summary>
    private int[] m_TargetTypes;

    /// <summary>
    /// Per question, the index of the shape prefab within the list that m_TargetTypes selects.
    /// </summary>
    private int[] m_Objects;
    private int m_ObjectsTemp;

    /// <summary>
    /// Set to 1 when a ruler question is built. OnGUI listens for double clicks only while it is 1.
    /// </summary>
    private int m_CurrentOperateTypes;

    /// <summary>
    /// The corner-visit count at which AddStartMoveDot stops chaining legs: 4 for a triangle (three
    /// legs) and 5 for a quadrilateral.
    /// </summary>
    private int m_countDotCound;
    /// <summary>
    /// The point count at which SetMoveLine stops pinning fixed points to m_line. InvokeType gives
    /// it the same value as m_countDotCound.
    /// </summary>
    private int m_linePosCound;
    /// <summary>
    /// How many times AddStartMoveDot has fired since MeasureLineMoveAfter reset it to 0. LineTween
    /// uses it to pick which leg to run next.
    /// </summary>
    private int m_countDot = 0;
    /// <summary>
    /// The Vectrosity line traced behind the measuring line. Its last point follows the measuring
    /// line every frame, and the earlier points stay pinned at corners.
    /// </summary>
    private VectorLine m_line;
    /// <summary>
    /// Becomes true once m_line holds m_linePosCound points. After that, only the moving last point
    /// is updated.
    /// </summary>
    private bool m_addLine;
    /// <summary>
    /// MeasureLineMoveAfter turns this on so SetMoveLine starts drawing. GreaterThan turns it off
    /// to freeze the trace.
    /// </summary>
    private bool m_IsLine = false;
    /// <summary>
    /// Raised by AddStartMoveDot at each reached corner. SetMoveLine consumes it by appending one
    /// point.
    /// </summary>
    private bool m_IsAdd = false;
    private bool m_IsRepeat = false;

    /// <summary>
    /// Set once the answer is confirmed, by a double click or the tablet confirm button. From then
    /// on Update no longer moves the ball.
    /// </summary>
    private bool m_IsMDoubleClick = false;
    /// <summary>
    /// Set by DoubleClickAfter so OnGUI cannot start the confirmation a second time.
    /// </summary>
    private bool m_IsAllowDoubleClick = false;
    /// <summary>
    /// False while the tens digit is being chosen and true while the ones digit is. ButtonClick and
    /// both mouse handlers branch on it.
    /// </summary>
    private bool m_IsStartOneNum = false;
    private bool m_IsStartTenNum = false;
    private bool m_IsBUTTON = false;
    private bool m_IsBACKSPACE = false;
    /// <summary>
    /// Cleared by SmallerThan when the length runs out before the loop closes. This stops the trace
    /// in SetMoveLine and any further legs in AddStartMoveDot.
    /// </summary>
    private bool m_IsLessLine = true;

    /// <summary>
    /// 实例化所用
    /// </summary>
    private float m_drawLineTime = 5.0f;
    /// <summary>
    /// The factor ButtonClick uses to shift the lone tens digit left of the fill centre by spacing
    /// * font size / 100 / 2. For example, a font size of 35 gives 0.55 * 35 / 100 / 2, about
    /// 0.096.
    /// </summary>
    private float m_TextSpacing = 0.55f;
    /// <summary>
    /// 获取资源
    /// </summary>

    GameObject m_fixRulerPrefab;
    GameObject m_MonsterPrefab;
    /// <summary>
    /// Its child sprites become the monster's animation frames, collected in InitBackGround and
    /// handed to the SpriteAnimator in InitMonster.
    /// </summary>
    GameObject m_MonsterTweenPrefab;
    GameObject m_measureBallPrefab;
    GameObject m_measureLinePrefab;
    GameObject m_GroundPrefab;
    /// <summary>
    /// A holder whose named children are the layout anchors read in InitPritAndAllDot. Its instance
    /// also parents the equation landing markers.
    /// </summary>
    GameObject m_perimeterFunctionGotPrefab;
    /// <summary>
    /// Each direct child of this prefab and of the triangle prefab below is one candidate shape.
    /// InitAllfont turns the children into the pick lists.
    /// </summary>
    GameObject m_perimeterQuadrilateralPrefab;
    GameObject m_perimeterTrilateralPrefab;
    GameObject m_perimeterMoveTextMeShPrefab;
    GameObject m_PerimeterTenFillPrefab;
    GameObject m_PerimeterTenSelectButtonPrefab;
    GameObject m_EquationTypePrefab;
    GameObject m_TopPanelPrefab;

    /// <summary>
    /// 引用相关
    /// </summary>
    GameObject m_EquationType;
    GameObject m_perimeterGround;
    GameObject m_perimeterFunctionGot;
    GameObject m_fixRuler;
    GameObject m_Monster;
    GameObject m_measureLine;
    GameObject m_measureBall;
    /// <summary>
    /// The child of the target whose children are the corner markers, taken in path order.
    /// </summary>
    GameObject m_perimeterBlackDot;
    GameObject m_perimeterRegion;
    GameObject m_perimeterFigure;
    GameObject m_perimeterTarget;
    GameObject m_ball;
    /// <summary>
    /// The bar inside the measuring line. Its x scale shows the remaining length at 0.5 per unit,
    /// so 14 units scale it to 7.
    /// </summary>
    GameObject m_blueLine;
    GameObject m_fixRulerText;
    /// <summary>
    /// The digit pad instance, created by InitSelectButton and hidden once the ones digit is
    /// entered.
    /// </summary>
    GameObject m_PerimeterSelectButton;
    GameObject m_PerimeterFill;
    GameObject m_SelectOneText;
    /// <summary>
    /// The text showing the entered digits. It is created on the tens press and destroyed by
    /// ClickBackspace; after the ones press it is flown beside the shape and, on a correct answer,
    /// into the equation.
    /// </summary>
    GameObject m_SelectTenText;
    /// <summary>
    /// A fresh container for each question. Number texts are moved under it so ClearALLTarget can
    /// destroy them together.
    /// </summary>
    GameObject m_textParent;
    GameObject m_selectButtonManager;
    GameObject m_buttonText;
    GameObject m_buttonArrows;
    GameObject m_buttonBackspace;
    /// <summary>
    /// The marker shown while the tens digit is awaited. ButtonClick hides it once the digit is
    /// entered, and ClickBackspace shows it again.
    /// </summary>
    GameObject m_tenFillLift;
    GameObject m_tenFillRight;
    /// <summary>
    /// Created once in InitBackGround and reused by every question. InvokeType lowers it 1.5 below
    /// its resting height, and each ending raises it back.
    /// </summary>
    GameObject m_Ground;
    GameObject m_TopPanel;
    GameObject m_TopPanelType;
    /// <summary>
    /// The child of the current m_EquationType that matches the question. It stays hidden until the
    /// length equals the perimeter.
    /// </summary>
    GameObject m_equation;
    /// <summary>
    /// The current shape instance, placed at TargetGoalDot. The monster hovers over it.
    /// </summary>
    GameObject m_measureTarget;
    /// <summary>
    /// The ruler-mode copy of the measured number. It rides on the ball, then moves beside the
    /// shape and, on a correct answer, into the equation.
    /// </summary>
    GameObject m_measureFigure;

    GameObject m_targetFirstFigureText;
    GameObject m_targetSecondFigureText;
    GameObject m_targetThirdFigureText;
    GameObject m_targetFourthFigureText;

    /// <summary>
    /// Side lengths parsed from the target's labels in InitLength_Of_A_Side_Text. The fourth is set
    /// and used only for quadrilaterals.
    /// </summary>
    float m_targetFirstFigureTextNum;
    float m_targetSecondFigureTextNum;
    float m_targetThirdFigureTextNum;
    float m_targetFourthFigureTextNum;
    /// <summary>
    /// The sum of the side lengths; sides 3, 4 and 5 give 12. Leg timings and the correctness check
    /// are both measured against it.
    /// </summary>
    float m_perimeterNum;

    /// <summary>
    /// Empty markers for where each number lands in the equation, laid out by InitEquationDot.
    /// </summary>
    GameObject m_measureFigureDot;
    GameObject m_targetFirstFigureTextDot;
    GameObject m_targetSecondFigureTextDot;
    GameObject m_targetThirdFigureTextDot;
    GameObject m_targetFourthFigureTextDot;
    /// <summary>
    /// Layout anchors found in InitPritAndAllDot and repositioned for each question.
    /// </summary>
    GameObject m_FillGoalDot;
    GameObject m_SelectButtonGoalDot;
    GameObject m_TargetGoalDot;
    GameObject m_AreaSelectButtonGoalDot;
    GameObject m_VolumeSelectButtonGoalDot;
    GameObject m_TypeSelectButtonGoalDot;
    GameObject m_FixRulerGoalDot;
    GameObject m_TopPanelGoalDot;
    GameObject m_BackGroundPrefab;
    GameObject m_BackGround;
    GameObject m_BackGroundTop;
    //背景所用



    /// <summary>
    /// 其他
    /// </summary>
    List<Transform> m_targetDotIst = new List<Transform>();
    /// <summary>
    /// Shape candidates taken from the triangle and quadrilateral prefabs in InitAllfont.
    /// InitGameVariables draws indices from them.
    /// </summary>
    List<GameObject> m_perimeterThreetypeIst = new List<GameObject>();
    List<GameObject> m_perimeterFourtypeIst = new List<GameObject>();
    private Color32 m_LineColor = new Color32(228, 0, 255, 255);
    private Color32 m_VolumeTragetColor = new Color32(228, 0, 255, 255);
    /// <summary>
    /// The digit buttons in hierarchy order. Only the first four are usable for the tens place.
    /// ClearALLTarget clears the list because InitSelectButton appends to it.
    /// </summary>
    private List<Transform> m_selectButtonChildIst = new List<Transform>();
    /// <summary>
    /// The frame sprites for the monster's SpriteAnimator.
    /// </summary>
    private List<GameObject> m_MonsterTweenIst = new List<GameObject>();
    private Color32 m_TopPanelTypeColor = new Color32(60, 120, 210, 255);

    /// <summary>
    /// Call order matters here. InitAllfont sets m_currentLevel and fills the shape lists that
    /// InitGameVariables draws from. InitBackGround creates the ground and the anchor holder that
    /// BuildSectionUI needs.
    /// </summary>
    void Start()
    {
        BuildCommonUI();


		// Starts at the first question; Finish advances the index on success.
		m_currentTest = 0;

        //assetBundle
        LoadAssetBundle();

        //font
        InitAllfont();

        //initializeGameVariables
        InitGameVariables();
        //背景相关
        InitBackGround();

        BuildSectionUI();
    }

    /// <summary>
    /// Drives the ruler ball until the answer is confirmed. While the left button is held, the
    /// dragged position is read back into Num. After release, the ball eases to the nearest whole
    /// unit and the bar follows it.
    /// </summary>
    void Update()
    {

        if (!p_blocked)
        {
            if (!m_IsMDoubleClick)
            {
                if (m_measureBall)
                {
                    if (Input.GetMouseButton(0))
                    {
                        RefreshMeasureBallstatus();
                    }
                    else
                    {
                        // Each frame moves the ball half the way to -6.25 + round(Num) * 0.5. For
                        // example, Num 4.7 rounds to 5, giving a target of -3.75. The bar then
                        // uses (x + 6.25) / 0.5 * 0.5, which equals x + 6.25.
                        m_measureBall.transform.position = new Vector3(Mathf.Lerp(m_measureBall.transform.position.x, -6.25f + Mathf.RoundToInt(Num) * 0.5f, 0.5f), m_measureBall.transform.position.y, m_measureBall.transform.position.z);
                        m_blueLine.transform.localScale = new Vector3((m_measureBall.transform.position.x + 6.25f) / 0.5f * 0.5f, 1f, 1f);
                    }
                }
            }

            // Runs every unblocked frame, but it acts only after MeasureLineMoveAfter has started
            // the trace.
            SetMoveLine();


        }
    }

    /// <summary>
    /// Keeps m_line in step with the moving measuring line. Points are stored in this object's
    /// local space, matching the drawTransform that SetLine assigns.
    /// </summary>
    void SetMoveLine()
    {
        if (m_IsLine && m_IsLessLine)
        {
            Vector3 Measure = transform.InverseTransformPoint(m_measureLine.transform.position);
            // Each reached corner pins one point. The first add is doubled to give a fixed start
            // plus a live end. In a triangle, corners 1 and 2 then bring the count to 4, which
            // equals m_linePosCound and freezes the fixed points; the live end then closes back at
            // the start.
            if (m_IsAdd && !m_addLine)
            {
                m_line.points2.Add(Measure);
                if (m_line.points2.Count == 1)
                {
                    m_line.points2.Add(Measure);
                    if (m_IsRepeat)
                    {
                        m_line.points2.Remove(m_line.points2[0]);
                        m_IsRepeat = false;
                    }

                }
                else
                {
                    if (m_line.points2.Count == m_linePosCound)
                    {
                        m_addLine = true;
                    }
                }
                m_IsAdd = false;
            }
            // The last point trails the measuring line, so the current segment grows as the line
            // moves.
            if (m_line.points2.Count >= 2)
            {
                m_line.points2[m_line.points2.Count - 1] = Measure;

                m_line.Draw();

            }

            // Every frame, Vectrosity's canvas is set to world space in the Default sorting layer
            // at order 15, placing the line among the scene's sprites.
            if (GameObject.Find("VectorCanvas"))
            {
                GameObject go = GameObject.Find("VectorCanvas");
                go.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                go.GetComponent<Canvas>().sortingLayerName = "Default";
                go.GetComponent<Canvas>().sortingOrder = 15;
            }

        }
    }

    /// <summary>
    /// Loads every prefab by name from p_assetBundle. InitAllfont and InitBackGround dereference
    /// these immediately, so a missing asset fails there first.
    /// </summary>
    protected override void LoadAssetBundle()
    {

        m_perimeterMoveTextMeShPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterSelectManagerTextMesh");
        m_fixRulerPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterSelectManagerFixRuler");
        m_MonsterPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterSelectManagerMonster");
        m_MonsterTweenPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterSelectManagerMonsterTween");
        m_measureBallPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterSelectManagerMeasureBall");
        m_measureLinePrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterSelectManagerMeasureLine");
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterSelectManagerGround");
        m_perimeterFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterSelectManagerPerimeterFunctionGot");
        m_perimeterQuadrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterSelectManagerPerimeterQuadrilateral");
        m_perimeterTrilateralPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterSelectManagerPerimeterTrilateral");
        m_PerimeterTenFillPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterSelectManagerPerimeterTenFill");
        m_PerimeterTenSelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterSelectManagerPerimeterTenSelectButton");
        m_EquationTypePrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterSelectManagerEquationType");
        m_TopPanelPrefab = p_assetBundle.LoadAsset<GameObject>("PerimeterSelectManagerTopPanel");
        //背景Prefab
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_031202");
    }
    /// <summary>
    /// Assigns the default Chinese font and its material to text parts of the loaded prefabs
    /// themselves, so every later instance inherits them. Each direct child of the triangle and
    /// quadrilateral prefabs also becomes a candidate shape. Each such child needs a Figure child
    /// whose children carry TextMesh and MeshRenderer.
    /// </summary>
    void InitAllfont()
    {
        // Cached here because InitGameVariables, which runs next, depends on it.
        m_currentLevel = GameController.Instance.currentLevel;

        foreach (Transform T1 in m_perimeterTrilateralPrefab.transform)
        {
            foreach (Transform T2 in T1.Find("Figure"))
            {
                T2.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
                T2.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            }
            m_perimeterThreetypeIst.Add(T1.gameObject);
        }
        foreach (Transform T1 in m_perimeterQuadrilateralPrefab.transform)
        {
            foreach (Transform T2 in T1.Find("Figure"))
            {
                T2.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
                T2.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            }
            m_perimeterFourtypeIst.Add(T1.gameObject);
        }

        m_perimeterMoveTextMeShPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_perimeterMoveTextMeShPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_measureBallPrefab.transform.Find("FixRulerText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_measureBallPrefab.transform.Find("FixRulerText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        foreach (Transform T1 in m_fixRulerPrefab.transform.Find("Figure"))
        {
            T1.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            T1.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        // Each digit button is expected to have a Number child holding its digit text.
        foreach (Transform T1 in m_PerimeterTenSelectButtonPrefab.transform.Find("ButtonManager"))
        {
            T1.Find("Number").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            T1.Find("Number").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        m_PerimeterTenSelectButtonPrefab.transform.Find("UnitText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_PerimeterTenSelectButtonPrefab.transform.Find("UnitText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TopPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TopPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TopPanelPrefab.transform.Find("TypeText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TopPanelPrefab.transform.Find("TypeText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    /// <summary>
    /// Rolls all seven questions up front: type, answer mode, side count and which shape to show.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_LevelTypes = new int[m_maxTest];
        m_OperateTypes = new int[m_maxTest];
        m_Objects = new int[m_maxTest];
        m_TargetTypes = new int[m_maxTest];

        bool Istemp = false;
        for (int i = 0; i < m_maxTest; i++)
        {
            m_LevelTypes[i] = 0;

            // Level 0 gives ruler triangles and level 1 gives ruler quadrilaterals. Level 2 uses
            // the digit pad with Random.Range(3, 5); its integer upper bound is exclusive, so the
            // result is 3 or 4.
            if (m_currentLevel == 0)
            {
                m_OperateTypes[i] = 1;
                m_TargetTypes[i] = 3;
            }
            else if (m_currentLevel == 1)
            {
                m_OperateTypes[i] = 1;
                m_TargetTypes[i] = 4;
            }
            else if (m_currentLevel == 2)
            {
                m_OperateTypes[i] = 2;
                m_TargetTypes[i] = UnityEngine.Random.Range(3, 5);
            }
            else
            {
                // Any other level leaves the mode and side count at 0 and logs a message.
                Debug.Log("超出挂卡选择");
            }

            // Redraws until the index differs from the previous question's, so no two consecutive
            // questions share an index. The check compares indices only, so in level 2 a triangle
            // and a quadrilateral with the same index also count as a repeat.
            Istemp = true;
            while (Istemp)
            {
                if (m_TargetTypes[i] == 3)
                {
                    m_ObjectsTemp = UnityEngine.Random.Range(0, m_perimeterThreetypeIst.Count);
                }
                else if (m_TargetTypes[i] == 4)
                {
                    m_ObjectsTemp = UnityEngine.Random.Range(0, m_perimeterFourtypeIst.Count);
                }

                // The first question accepts any draw, since there is no previous one.
                if (i == 0)
                {
                    m_Objects[i] = m_ObjectsTemp;
                    Istemp = false;
                }
                else
                {
                    if (i > 0 && m_Objects[i - 1] != m_ObjectsTemp)
                    {
                        m_Objects[i] = m_ObjectsTemp;
                        Istemp = false;
                    }
                }

            }
        }
    }
    /// <summary>
    /// Replaces the sprite of the scene's "Background" object with BG's. If BG has a Top child, a
    /// BackgroundTop sprite at sorting order 90 is added under the background. Its local y is 6
    /// minus half its height, so its top edge sits 6 units above the background's origin.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        float bottomGap = 6f;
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
            m_BackGroundTop.transform.localPosition = new Vector3(0, bottomGap - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);
        float bottomGap = 6f;
        // Places the status bar so its top edge is at y = 6.
        p_statusBar.transform.position = new Vector3(0f, bottomGap - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);
        foreach (Transform T in m_MonsterTweenPrefab.transform)
        {
            m_MonsterTweenIst.Add(T.gameObject);
        }
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "PerimeterGround";
        // Puts the ground's centre at -6 + half its height - 1.5, so its bottom edge sits at -7.5.
        // The endings later raise it 1.5 so it rests on -6.
        m_Ground.transform.localPosition = new Vector3(0, -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y - 1.5f, 0f);
        m_perimeterFunctionGot = Instantiate(m_perimeterFunctionGotPrefab);
        m_perimeterFunctionGot.name = "PerimeterFunctionGot";
        // The anchor holder sits at the origin; InitPritAndAllDot overwrites each anchor's
        // position anyway.
        m_perimeterFunctionGot.transform.position = Vector3.zero;

    }
    /// <summary>
    /// Anchors are looked up by name only while m_currentTest is 0 and reused afterwards, but their
    /// positions are rewritten for every question. A perimeter question centres the target at (0,
    /// 1); any other type shifts it to (-4, 1).
    /// </summary>
    private void InitPritAndAllDot()
    {
        if (m_currentTest == 0) //只在第一次初始化这些变量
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

        if (m_LevelTypes[m_currentTest] == 0)
        {
            m_TargetGoalDot.transform.position = new Vector3(0, 1, 0);
        }
        else
        {
            m_TargetGoalDot.transform.position = new Vector3(-4, 1, 0);
        }
        m_SelectButtonGoalDot.transform.position = new Vector3(0, -3.5f, 0f);
        m_FillGoalDot.transform.position = new Vector3(0, -5.2f, 0f);
        m_FixRulerGoalDot.transform.position = new Vector3(0, -3.5f, 0f);

        m_TypeSelectButtonGoalDot.transform.position = new Vector3(5, -3.5f, 0f);
        m_AreaSelectButtonGoalDot.transform.position = new Vector3(2, -1f, 0f);
        m_VolumeSelectButtonGoalDot.transform.position = new Vector3(1.5f, -1.5f, 0f);
        m_TopPanelGoalDot.transform.position = new Vector3(0, 4.5f, 0f);
    }
    /// <summary>
    /// Builds one question. InitGroup must come before anything parented under m_textParent, and
    /// InitPritAndAllDot before anything placed at an anchor. InitEquation runs before InvokeType
    /// so the landing markers exist before any answer is animated. The player starts hidden at x =
    /// -8, at height ground centre + half the player's height + 1.5, and Finish shows it.
    /// </summary>
    protected override void BuildSectionUI()
    {



        //初始化Uitweenplay
        InitPlayer();
        //初始化各个父物体
        InitGroup();

        InitPritAndAllDot();
        InitEquation(new Vector3(0, -2.5f, 0f));
        m_equation.SetActive(false);
        InitTopPanel();
        InvokeType();
        p_player.transform.position = new Vector3(-8f, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y + 1.5f, 0f);


    }


    /// <summary>
    /// Builds the interactive part of the current question. Only type 0 builds anything; the area
    /// and volume branches are empty.
    /// </summary>
    void InvokeType()
    {
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:

                // Puts the ground back in its lowered position, since the previous question's
                // ending raised it.
                m_Ground.transform.localPosition = new Vector3(0, -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y - 1.5f, 0f);

                if (m_TargetTypes[m_currentTest] == 3)
                {
                    // A triangle needs 4 corner visits and 4 line points, the last returning to
                    // the start; a quadrilateral needs 5 of each.
                    m_countDotCound = 4;
                    m_linePosCound = 4;
                }
                else if (m_TargetTypes[m_currentTest] == 4)
                {
                    m_countDotCound = 5;
                    m_linePosCound = 5;
                }

                if (m_OperateTypes[m_currentTest] == 1)
                {
                    // Ruler-mode order matters. The ball needs m_fixRuler. The line starts at the
                    // ruler's zero, 6.25 left of its centre, with no bar length. The monster is
                    // placed on the target. The side texts need the ball's FixRulerText and the
                    // target's Figure.
                    InitFixRuler();
                    m_fixRuler.SetActive(true);
                    // Restores full opacity, since DoubleClickAfter fades the ruler out.
                    iTween.ColorTo(m_fixRuler, iTween.Hash("a", 1f, "time", 0));
                    InitMeasureBall();
                    InitLine(new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z), 0);
                    InitMeasureTarget();
                    InitMonster();
                    InitLength_Of_A_Side_Text();
                    // Shows the starting length, which is "0" because NewTest resets Num.
                    m_measureFigure.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
                    m_CurrentOperateTypes = 1;
                    break;
                }
                else if (m_OperateTypes[m_currentTest] == 2)
                {
                    // Button mode creates no ruler, ball or line yet; ButtonClick creates the line
                    // once both digits are chosen.
                    InitMeasureTarget();
                    InitMonster();
                    InitLength_Of_A_Side_Text();
                    InitFill();
                    InitSelectButton();
                    break;
                }
                else { break; }


            case 1:
                //面积
                break;

            case 2:
                //体积
                break;
        }
    }
    //初始化UITweenplay
    private void InitPlayer()
    {
        // The player is frozen against rotation, shrunk to 0.8 and hidden until Finish shows it.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);

    }//初始化父物体
    private void InitGroup()
    {
        // A new container for each question; ClearALLTarget destroys the previous one.
        m_textParent = new GameObject("TextParent");
    }

    /// <summary>
    /// Creates the monster once and reuses it across questions, moving it onto the new target each
    /// time. It then rebuilds the frame list at 25 frames per second and starts the hover loop.
    /// </summary>
    void InitMonster()
    {
        if ((m_Monster == null))
        {

            m_Monster = Instantiate(m_MonsterPrefab);
            m_Monster.name = "Monster";
        }
        m_Monster.transform.position = m_measureTarget.transform.position;
        m_Monster.AddComponent<SpriteAnimator>();
        m_Monster.GetComponent<SpriteAnimator>().sprites = new Sprite[m_MonsterTweenIst.Count];
        for (int i = 0; i < m_MonsterTweenIst.Count; i++)
        {
            m_Monster.GetComponent<SpriteAnimator>().sprites[i] = m_MonsterTweenIst[i].GetComponent<SpriteRenderer>().sprite;
        }
        m_Monster.GetComponent<SpriteAnimator>().framesPerSecond = 25;
        m_Monster.GetComponent<SpriteAnimator>().totalCycles = -1;
        m_Monster.GetComponent<SpriteAnimator>().enableAnimation = true;
        MonsterFly();
    }
    /// <summary>
    /// The monster drifts toward a point up to 0.1 off the target at speed 0.05, and
    /// MonsterFlyGetBack returns it. Each calls the other on completion, so the hover loops until
    /// iTween.Stop halts it in SmallerThan.
    /// </summary>
    void MonsterFly()
    {
        iTween.MoveTo(m_Monster, iTween.Hash("x", m_measureTarget.transform.position.x + UnityEngine.Random.Range(-0.1f, 0.1f), "y", m_measureTarget.transform.position.y + UnityEngine.Random.Range(-0.1f, 0.1f), "speed", 0.05f, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "MonsterFlyGetBack", "oncompletetarget", this.gameObject));
    }
    void MonsterFlyGetBack()
    {
        //直接返回
        iTween.MoveTo(m_Monster, iTween.Hash("position", m_measureTarget.transform.position, "speed", 0.05f, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "MonsterFly", "oncompletetarget", this.gameObject));

    }
    /// <summary>
    /// Builds the prompt "计算目标物体的", followed by the quantity word chosen by the question's type.
    /// </summary>
    void InitTopPanel()
    {
        m_TopPanel = Instantiate(m_TopPanelPrefab);
        m_TopPanel.name = "TopPanel";
        m_TopPanel.transform.position = m_TopPanelGoalDot.transform.position;
        m_TopPanel.transform.Find("Text").localPosition = new Vector3(-0.5f, 0, 0);
        m_TopPanel.transform.Find("Text").GetComponent<TextMesh>().text = "计算目标物体的";

        m_TopPanelType = m_TopPanel.transform.Find("TypeText").gameObject;

        m_TopPanelType.transform.localPosition = new Vector3(1.75f, 0, 0);
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                m_TopPanelType.GetComponent<TextMesh>().text = "周长";
                break;
            case 1:
                m_TopPanelType.GetComponent<TextMesh>().text = "面积";
                break;
            case 2:
                m_TopPanelType.GetComponent<TextMesh>().text = "体积";
                break;
        }
        if (m_OperateTypes[m_currentTest] == 3)
        {
            m_TopPanelType.GetComponent<TextMesh>().color = m_TopPanelTypeColor;
        }
    }
    /// <summary>
    /// Spawns the full set of equation layouts at Pos and keeps the child that matches the
    /// question: triangle or quadrilateral perimeter, area, or volume.
    /// </summary>
    void InitEquation(Vector3 Pos)
    {
        m_EquationType = Instantiate(m_EquationTypePrefab);
        m_EquationType.name = "EquationType";
        m_EquationType.transform.position = Pos;
        switch (m_LevelTypes[m_currentTest])
        {
            case 0://周长
                if (m_TargetTypes[m_currentTest] == 3)
                {
                    m_equation = m_EquationType.transform.Find("TrilateralEquation").gameObject;
                }
                else if (m_TargetTypes[m_currentTest] == 4)
                {
                    m_equation = m_EquationType.transform.Find("QuadrilateralEquation").gameObject;
                }
                break;

            case 1://面积
                m_equation = m_EquationType.transform.Find("AreaEquation").gameObject;
                break;
            case 2://体积
                m_equation = m_EquationType.transform.Find("VolumeEquation").gameObject;
                break;

        }
        InitEquationDot();
    }
    /// <summary>
    /// Lays out landing markers 2 units apart along the equation. For a triangle the sides land at
    /// -3, -1 and +1 with the total at +3; for a quadrilateral at -4, -2, 0 and +2 with the total
    /// at +4. The markers are parented to m_perimeterFunctionGot, which ClearALLTarget does not
    /// destroy, so each question adds a new set.
    /// </summary>
    void InitEquationDot()
    {
        switch (m_LevelTypes[m_currentTest])
        {
            case 0://周长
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
                    m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 3, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 3, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 1, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 1, m_equation.transform.position.y, m_equation.transform.position.z);
                }
                else if (m_TargetTypes[m_currentTest] == 4)
                {
                    m_targetFourthFigureTextDot = new GameObject("TargetfourthFigureDot");
                    m_targetFourthFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                    m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 4, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 4, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 2, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetFourthFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 2, m_equation.transform.position.y, m_equation.transform.position.z);
                }
                break;

            case 1://面积
                m_measureFigureDot = new GameObject("MeasureFigureDot");
                m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
                m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
                m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 2, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 2, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x, m_equation.transform.position.y, m_equation.transform.position.z);
                break;
            case 2://体积
                m_measureFigureDot = new GameObject("MeasureFigureDot");
                m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
                m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
                m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetThirdFigureTextDot = new GameObject("TargetThirdFigureDot");
                m_targetThirdFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 3, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 3, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 1, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 1, m_equation.transform.position.y, m_equation.transform.position.z);
                break;
        }
    }
    /// <summary>
    /// Places the answer slots at FillGoalDot. The left marker shows the tens place is pending, and
    /// the right slot's Show child stays hidden until a tens digit is chosen.
    /// </summary>
    void InitFill()
    {
        m_PerimeterFill = Instantiate(m_PerimeterTenFillPrefab);
        m_PerimeterFill.transform.position = m_FillGoalDot.transform.position;
        m_PerimeterFill.name = "Fill";
        m_tenFillLift = m_PerimeterFill.transform.Find("LiftFill").gameObject;
        m_tenFillRight = m_PerimeterFill.transform.Find("RightFill").gameObject;
        m_tenFillLift.SetActive(true);
        m_tenFillRight.SetActive(true);
        m_tenFillRight.transform.Find("Show").gameObject.SetActive(false);
    }


    /// <summary>
    /// Dims every digit button to half alpha and lists it. Only the first four are then fully shown
    /// and given a 0.8 by 0.75 collider and OnMouseAction, so only they can be pressed for the tens
    /// digit. The label reads "十位", the arrow at x -0.3 points at the tens slot, and backspace
    /// stays hidden until a tens digit exists.
    /// </summary>
    void InitSelectButton()
    {
        m_PerimeterSelectButton = Instantiate(m_PerimeterTenSelectButtonPrefab);
        m_PerimeterSelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
        m_PerimeterSelectButton.name = "SelectButton";
        m_selectButtonManager = m_PerimeterSelectButton.transform.Find("ButtonManager").gameObject;
        foreach (Transform child in m_selectButtonManager.transform)
        {
            iTween.ColorTo(child.gameObject, iTween.Hash("a", 0.5f, "time", 0));
            // Draws each button's digit above the button sprite.
            child.transform.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
            m_selectButtonChildIst.Add(child);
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

        }


        m_buttonText = m_PerimeterSelectButton.transform.Find("UnitText").gameObject;
        m_buttonArrows = m_PerimeterSelectButton.transform.Find("Arrows").gameObject;
        m_buttonBackspace = m_PerimeterSelectButton.transform.Find("Backspace").gameObject;
        m_buttonBackspace.AddComponent<OnMouseAction>();

        m_buttonText.GetComponent<TextMesh>().text = "十位";
        m_buttonArrows.transform.localPosition = new Vector3(-0.3f, -0.91f, 0f);

        m_buttonBackspace.SetActive(false);

    }

    void InitFixRuler()
    {
        m_fixRuler = Instantiate(m_fixRulerPrefab);
        m_fixRuler.transform.position = m_FixRulerGoalDot.transform.position;
        m_fixRuler.name = "FixRuler";
    }
    /// <summary>
    /// For each side label in the target's Figure, makes a hidden blue copy in the same place and
    /// parses the label as an integer. A label that is not an integer makes int.Parse throw. The
    /// perimeter is the sum of the sides, for example 3 + 4 + 5 = 12.
    /// </summary>
    void InitLength_Of_A_Side_Text()
    {

        // Ruler mode only: the movable copy of the measured length is parented to the ball's
        // FixRulerText, so it moves with the ball.
        if (m_fixRuler)
        {
            m_measureFigure = Instantiate(m_perimeterMoveTextMeShPrefab);
            m_measureFigure.SetActive(false);
            m_measureFigure.transform.parent = m_fixRulerText.transform;
            m_measureFigure.transform.localPosition = Vector3.zero;
            m_measureFigure.GetComponent<TextMesh>().fontSize = 35;
        }

        m_targetFirstFigureText = Instantiate(m_perimeterMoveTextMeShPrefab);
        m_targetFirstFigureText.SetActive(false);
        m_targetFirstFigureText.name = "FirstFigure";
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1);
        m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find("FirstFigure");
        m_targetFirstFigureText.transform.localPosition = Vector3.zero;
        m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FirstFigure").GetComponent<TextMesh>().text;
        m_targetFirstFigureTextNum = int.Parse(m_targetFirstFigureText.GetComponent<TextMesh>().text);

        m_targetSecondFigureText = Instantiate(m_perimeterMoveTextMeShPrefab);
        m_targetSecondFigureText.SetActive(false);
        m_targetSecondFigureText.name = "SecondFigure";
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1);
        m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find("SecondFigure");
        m_targetSecondFigureText.transform.localPosition = Vector3.zero;
        m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("SecondFigure").GetComponent<TextMesh>().text;
        m_targetSecondFigureTextNum = int.Parse(m_targetSecondFigureText.GetComponent<TextMesh>().text);

        m_targetThirdFigureText = Instantiate(m_perimeterMoveTextMeShPrefab);
        m_targetThirdFigureText.SetActive(false);
        m_targetThirdFigureText.name = "ThirdFigure";
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1);
        m_targetThirdFigureText.transform.parent = m_perimeterFigure.transform.Find("ThirdFigure");
        m_targetThirdFigureText.transform.localPosition = Vector3.zero;
        m_targetThirdFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetThirdFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("ThirdFigure").GetComponent<TextMesh>().text;
        m_targetThirdFigureTextNum = int.Parse(m_targetThirdFigureText.GetComponent<TextMesh>().text);

        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText = Instantiate(m_perimeterMoveTextMeShPrefab);
            m_targetFourthFigureText.SetActive(false);
            m_targetFourthFigureText.name = "FourthFigure";
            m_targetFourthFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1); ;
            m_targetFourthFigureText.transform.parent = m_perimeterFigure.transform.Find("FourthFigure");
            m_targetFourthFigureText.transform.localPosition = Vector3.zero;
            m_targetFourthFigureText.GetComponent<TextMesh>().fontSize = 35;
            m_targetFourthFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FourthFigure").GetComponent<TextMesh>().text;
            m_targetFourthFigureTextNum = int.Parse(m_targetFourthFigureText.GetComponent<TextMesh>().text);
        }
        if (m_TargetTypes[m_currentTest] == 3)
        {
            m_perimeterNum = m_targetFirstFigureTextNum + m_targetSecondFigureTextNum + m_targetThirdFigureTextNum;
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            m_perimeterNum = m_targetFirstFigureTextNum + m_targetSecondFigureTextNum + m_targetThirdFigureTextNum + m_targetFourthFigureTextNum;
        }
    }
    /// <summary>
    /// Places the ball at the ruler's zero and adds PerimeterMouseClickTran. The component comes
    /// from an assembly loaded out of the asset bundle under the current unit's name, or else by
    /// type name from the loaded assemblies.
    /// </summary>
    void InitMeasureBall()
    {
        m_measureBall = Instantiate(m_measureBallPrefab);
        m_measureBall.name = "MeasureBall";
        m_ball = m_measureBall.transform.Find("Ball").gameObject;
        m_measureBall.transform.position = new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z);
        if (ResourceManager.Instance.loadFromAssembly)
        {
			string aname = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
            TextAsset assemblyBytes = p_assetBundle.LoadAsset<TextAsset>(aname);
            Assembly assemblyFromAssetBundle = Assembly.Load(assemblyBytes.bytes);
			m_measureBall.AddComponent(assemblyFromAssetBundle.GetType("PerimeterMouseClickTran"));
		}
        else
        {
            m_measureBall.AddComponent(Type.GetType("PerimeterMouseClickTran"));
        }
        // Max, Min and yLock are passed to PerimeterMouseClickTran as set here.
        m_measureBall.GetComponent<PerimeterMouseClickTran>().Max = -1f;
        m_measureBall.GetComponent<PerimeterMouseClickTran>().Min = -5f;
        m_measureBall.GetComponent<PerimeterMouseClickTran>().yLock = false;
        m_fixRulerText = m_measureBall.transform.Find("FixRulerText").gameObject;
        // Shows "0", since Num is still 0 at this point.
        m_fixRulerText.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
    }
    /// <summary>
    /// Spawns the measuring line at Pos. A positive Size sets the bar to Size * 0.5, the same
    /// half-unit scale the ruler uses; a Size of 0 leaves the prefab's scale.
    /// </summary>
    void InitLine(Vector3 Pos, float Size)
    {
        m_measureLine = Instantiate(m_measureLinePrefab);
        m_measureLine.transform.position = Pos;
        m_measureLine.name = "MeasureLine";
        m_blueLine = m_measureLine.transform.Find("BlueLine").gameObject;
        if (Size > 0)
        {
            m_blueLine.transform.localScale = new Vector3(Size * 0.5f, 1f, 1f);
        }
    }

    /// <summary>
    /// Instantiates the chosen shape at TargetGoalDot, fades its outline, region and labels to 40%
    /// alpha, and appends its BlackDot children to m_targetDotIst in hierarchy order. That order is
    /// the path: index 0 is both start and finish, and each following index is the next corner.
    /// </summary>
    void InitMeasureTarget()
    {

        if (m_TargetTypes[m_currentTest] == 3)
        {
            m_measureTarget = Instantiate(m_perimeterThreetypeIst[m_Objects[m_currentTest]]);
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            m_measureTarget = Instantiate(m_perimeterFourtypeIst[m_Objects[m_currentTest]]);
        }
        m_measureTarget.transform.position = m_TargetGoalDot.transform.position;

        if (m_TargetTypes[m_currentTest] == 3)
        {
            m_perimeterTarget = m_measureTarget.transform.Find("Trilateral").gameObject;
            m_measureTarget.name = "MeasureTarget";
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            m_perimeterTarget = m_measureTarget.transform.Find("Quadrilateral").gameObject;
            // Three specific quadrilateral prefabs are named "MeasureTarget1"; every other target
            // is named "MeasureTarget".
            if (m_measureTarget.name == "Quadrilateral_3(Clone)" || m_measureTarget.name == "Quadrilateral_4(Clone)" || m_measureTarget.name == "Trapezoid(Clone)")
            {
                m_measureTarget.name = "MeasureTarget1";
            }
            else
            {
                m_measureTarget.name = "MeasureTarget";
            }
        }

        iTween.ColorTo(m_perimeterTarget, iTween.Hash("a", 0.4, "time", 0.1f));

        m_perimeterBlackDot = m_measureTarget.transform.Find("BlackDot").gameObject;
        m_perimeterRegion = m_measureTarget.transform.Find("Region").gameObject;


        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4, "time", 0.1f));

        m_perimeterFigure = m_measureTarget.transform.Find("Figure").gameObject;
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4, "time", 0.1f));
        foreach (Transform P in m_perimeterBlackDot.transform)
        {
            P.transform.localRotation = new Quaternion(0, 0, 0, 0);
            m_targetDotIst.Add(P);
        }

    }

    /// <summary>
    /// Creates an empty VectorLine 0.06 wide with filled joins. SetMoveLine supplies its points in
    /// this transform's space.
    /// </summary>
    void SetLine()
    {
        m_line = new VectorLine("line", new List<Vector2>(), null, 0.06f, LineType.Continuous, Joins.Fill);
        m_line.color = m_LineColor;
        m_line.drawTransform = this.transform;
        m_addLine = false;
    }

    /// <summary>
    /// Clamps the dragged ball to the ruler, x from -6.25 to 6.25, and converts it to Num = (x +
    /// 6.25) / 0.5. For example, x = -3.9 gives 4.7, both texts show "5", and the bar scales to
    /// 2.35.
    /// </summary>
    void RefreshMeasureBallstatus()
    {

        m_measureBall.transform.position = new Vector3(Mathf.Clamp(m_measureBall.transform.position.x, -6.25f, 6.25f), m_measureBall.transform.position.y, m_measureBall.transform.position.z);
        Num = (m_measureBall.transform.position.x + 6.25f) / 0.5f;
        m_fixRulerText.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
        m_measureFigure.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
        m_blueLine.transform.localScale = new Vector3(Num * 0.5f, 1f, 1f);

		// On tablets, the confirm button appears once a positive length is set.
		if (ResourceManager.Instance.isTablet == true && Num > 0f)
        {
            ChangeiOSConfirmButton(true);
		}


	}
    //重改方法
    void RedoCurrentTest()
    {
        // Ignored during animations. Otherwise it hides the confirm button and rebuilds the same
        // question, since NewTest leaves m_currentTest unchanged.
        if (!m_duringAnimation)
        {

            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }

    }

    /// <summary>
    /// Tablet input. A digit or backspace press is remembered on "down" and takes effect on "up"
    /// only when the release is over the same object; leaving the object cancels the press. A
    /// "down" on the confirm button starts the measuring sequence at once.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {

            //鼠标进入
            case "enter":

                break;
            //鼠标离开
            case "exit":
                if (sender != p_iOSConfirmButton)
                {
                    if (m_buttonName.transform.parent.name == "ButtonManager")
                    {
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

                }


                break;
            case "down":
                // Has the same effect as the desktop double click handled in OnGUI, and
                // additionally hides the button.
                if (sender == p_iOSConfirmButton)
                {
                    m_IsMDoubleClick = true;
                    DoubleClickAfter();
                    m_duringAnimation = true;
                    ChangeiOSConfirmButton(false);

                }
                else
                {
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

                }
                break;
            case "up":
                if (sender != p_iOSConfirmButton)
                {
                    if (m_buttonName.transform.parent.name == "ButtonManager")
                    {
                        if (m_IsClickButton == m_buttonName)
                        {
                            m_buttonName.transform.Find("Click").gameObject.SetActive(true);
                            // Committing the ones digit locks all input through m_duringAnimation,
                            // since the answer is then final.
                            if (m_IsStartOneNum)
                            {
                                m_duringAnimation = true;
                                m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                            }
                            else
                            {
                                m_buttonTenNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                            }
                            // The 0.1 s delay lets the pressed look show before ButtonClick clears
                            // it.
                            Invoke("ButtonClick", 0.1f);

                        }
                    }
                    if (m_buttonName.name == "Backspace")
                    {
                        if (m_IsClickButton == m_buttonName)
                        {
                            m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                            ClickBackspace();


                        }
                    }
                }
                break;



        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Nothing is handled once the answer is being animated.
        if (m_duringAnimation) { return; }
        // The base handler always runs first; p_blocked is checked only after it.
        base.MouseActions(sender, eventString);
        if (p_blocked) { return; }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status-bar objects other than redo are left entirely to the base handler.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        if (sender != p_iOSConfirmButton)
        {
            // Excluding the confirm button keeps it from replacing the remembered digit or
            // backspace.
            m_buttonName = sender;
        }
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);

		}
		else
		{
			// On desktop, hover shows the highlight and a press commits at once, with no release
			// check.
			switch (eventString)
			{
				//鼠标进入
				case "enter":
					if (m_buttonName.transform.parent.name == "ButtonManager")
					{
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
						m_buttonName.transform.Find("Click").gameObject.SetActive(true);
					}
					if (m_buttonName.name == "Backspace")
					{
						m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
					}
					break;
				//鼠标离开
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
					break;
				case "down":
					// The IsInvoking check stops a second press within the 0.1 s before
					// ButtonClick from overwriting the digit.
					if (m_buttonName.transform.parent.name == "ButtonManager" && !IsInvoking("ButtonClick"))
					{
						m_buttonName.transform.Find("Click").gameObject.SetActive(true);
						if (m_IsStartOneNum)
						{
							m_duringAnimation = true;
							m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
						}
						else
						{
							m_buttonTenNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
						}
						Invoke("ButtonClick", 0.1f);
					}
					if (m_buttonName.name == "Backspace")
					{
						m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
						ClickBackspace();
					}
					break;



			}
		}

    }
    /// <summary>
    /// Returns to choosing the tens digit. It removes the digit text; restores the tens slot, label
    /// and arrow; hides backspace; then disables every button and re-enables only the first four,
    /// as InitSelectButton did. m_buttonName is expected to be the backspace itself here.
    /// </summary>
    void ClickBackspace()
    {
        Destroy(m_SelectTenText);

        if (ResourceManager.Instance.isTablet)
        {
            foreach (Transform child in m_PerimeterSelectButton.transform.Find("ButtonManager"))
            {
                child.transform.Find("Rim").gameObject.SetActive(false);
            }
        }


        m_tenFillLift.SetActive(true);
        m_tenFillRight.transform.Find("Show").gameObject.SetActive(false);
        m_buttonText.GetComponent<TextMesh>().text = "十位";
        m_buttonArrows.transform.localPosition = new Vector3(-0.3f, -0.91f, 0f);

        m_buttonBackspace.SetActive(false);


        for (int i = 0; i < m_selectButtonChildIst.Count; i++)
        {
            iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 0.5f, "time", 0));

            m_selectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = false;
            m_selectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        //选择前置点击事件

        for (int i = 0; i < 4; i++)
        {
            iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));

            if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
            {

                iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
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

        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
        m_IsStartOneNum = false;

    }

    /// <summary>
    /// Runs 0.1 s after a digit press. On the tens press it creates the digit text just left of the
    /// fill centre, switches to the ones place, and enables every button. On the ones press it
    /// combines the digits, for example 1 and 4 into 14, centres the text, hides the pad, and
    /// starts measuring with that length.
    /// </summary>
    void ButtonClick()
    {
        if (m_IsStartOneNum)
        {
            m_buttonName.transform.Find("Click").gameObject.SetActive(false);
            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
            m_buttonNumber = m_buttonOneNumber + m_buttonTenNumber * 10;
            m_SelectTenText.transform.position = new Vector3(0f, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);

            if (m_buttonTenNumber == 0)
            {
                // A tens digit of 0 keeps a leading zero, so 7 is shown as "07".
                m_SelectTenText.GetComponent<TextMesh>().text = "0" + m_buttonNumber.ToString();
            }
            else
            {
                m_SelectTenText.GetComponent<TextMesh>().text = m_buttonNumber.ToString();
            }
            m_PerimeterFill.SetActive(false);
            m_PerimeterSelectButton.SetActive(false);
            m_IsStartTenNum = true;
            Num = m_buttonNumber;
            // Uses integer division: 14 / 4 puts the new line at x = -3, with the bar scaled to 7.
            InitLine(new Vector3(-(m_buttonNumber / 4), -2.5f, 0), m_buttonNumber);
            SelectButtonInvoke();


        }
        else
        {
            m_buttonName.transform.Find("Click").gameObject.SetActive(false);
            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
            m_SelectTenText = Instantiate(m_perimeterMoveTextMeShPrefab);
            // Reads the prefab's font size, because the size is set to 35 only on a later line.
            m_SelectTenText.transform.position = new Vector3(m_FillGoalDot.transform.position.x - m_TextSpacing * m_SelectTenText.GetComponent<TextMesh>().fontSize / 100 / 2, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
            m_SelectTenText.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            m_SelectTenText.GetComponent<TextMesh>().text = m_buttonTenNumber.ToString();
            m_SelectTenText.GetComponent<TextMesh>().fontSize = 35;
            m_SelectTenText.transform.parent = m_textParent.transform;
            m_tenFillLift.SetActive(false);
            m_tenFillRight.transform.Find("Show").gameObject.SetActive(true);
            m_buttonText.GetComponent<TextMesh>().text = "个位";
            m_buttonArrows.transform.localPosition = new Vector3(0.3f, -0.91f, 0f);


            m_buttonBackspace.SetActive(true);

            for (int i = 0; i < m_selectButtonChildIst.Count; i++)
            {
                iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));

                if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
                {

                    iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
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

    /// <summary>
    /// After 1 s the line moves to the start corner, and MeasureLineMoveAfter then begins the loop.
    /// The entered number moves to (-2.5, -4) and scales by side font size / its own font size,
    /// which is 35 / 35 = 1 at the sizes set here. The side texts move to m_textParent, so they are
    /// no longer children of the target.
    /// </summary>
    void SelectButtonInvoke()
    {
        iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "easeType", iTween.EaseType.easeInOutSine, "delay", 1, "time", 1, "oncomplete", "MeasureLineMoveAfter", "oncompletetarget", this.gameObject));
        iTween.MoveTo(m_SelectTenText, iTween.Hash("position", new Vector3(-2.5f, -4f, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBounce));
        float Scale = (m_targetFirstFigureText.GetComponent<TextMesh>().fontSize) / (float)(m_SelectTenText.GetComponent<TextMesh>().fontSize);
        iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(Scale, Scale, Scale), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBounce));
        m_targetFirstFigureText.transform.parent = m_textParent.transform;
        m_targetSecondFigureText.transform.parent = m_textParent.transform;
        m_targetThirdFigureText.transform.parent = m_textParent.transform;
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.transform.parent = m_textParent.transform;

        }
    }

    /// <summary>
    /// The ruler-mode counterpart of SelectButtonInvoke. It moves the line to the start corner
    /// after 1 s, fades out the ruler and ball, and sends a copy of the measured number to (-2.5,
    /// -4), fading it to 40%.
    /// </summary>
    void DoubleClickAfter()
    {
        iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "easeType", iTween.EaseType.easeInOutSine, "delay", 1, "time", 1, "oncomplete", "MeasureLineMoveAfter", "oncompletetarget", this.gameObject));
        iTween.ColorTo(m_fixRuler, iTween.Hash("a", 0f, "time", 0.5f));
        iTween.ColorTo(m_measureBall, iTween.Hash("a", 0f, "time", 0.5f));
        // Detached before the ball fades so iTween's colour change on the ball does not fade the
        // number with it.
        m_measureFigure.transform.parent = null;
        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 1, "time", 0));
        m_measureFigure.SetActive(true);
        iTween.MoveTo(m_measureFigure, iTween.Hash("position", new Vector3(-2.5f, -4f, 0), "time", 1, "delay", 1f, "easeType", iTween.EaseType.easeInOutSine));
        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 0.4, "time", 1.5f));
        m_targetFirstFigureText.transform.parent = m_textParent.transform;
        m_targetSecondFigureText.transform.parent = m_textParent.transform;
        m_targetThirdFigureText.transform.parent = m_textParent.transform;

        // Reparenting to m_textParent means ClearALLTarget destroys the number with the other
        // texts.
        m_measureFigure.transform.parent = m_textParent.transform;

        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.transform.parent = m_textParent.transform;

        }
        m_IsAllowDoubleClick = true;
    }

    void ChangeButtonColor()
    {
        iTween.ColorTo(m_buttonName, iTween.Hash("color", new Color(1, 1, 1), "time", 0));
    }
    /// <summary>
    /// Starts the leg chosen by m_countDot toward the next corner, taking side / perimeter * 5 s;
    /// sides 3, 4 and 5 give about 1.25, 1.67 and 2.08 s. The bar shrinks in parallel. While the
    /// length still exceeds the sides covered so far, the bar just drops by this side; otherwise
    /// RelativeTimeShrink is told the length ends on this leg. The closing leg always runs that
    /// final check.
    /// </summary>
    void LineTween()
    {
        if (m_TargetTypes[m_currentTest] == 3)
        {
            if (m_countDot <= 1)
            {
                // Only the first leg pins its starting point, through onstart, before moving.
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[1].transform.position, "time", (m_targetFirstFigureTextNum / m_perimeterNum) * m_drawLineTime, "easeType", iTween.EaseType.easeInOutSine, "onstart", "AddStartMoveDot", "onstarttarget", this.gameObject, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                if (Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum > 0)
                {
                    RelativeTimeShrink(Mathf.RoundToInt(Num), m_targetFirstFigureTextNum, false);
                }
                else
                {
                    // Here Num is at most the first side, so the length runs out during this leg.
                    RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num), true);
                }
            }
            else if (m_countDot == 2)
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[2].transform.position, "time", (m_targetSecondFigureTextNum / m_perimeterNum) * m_drawLineTime, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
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
                // The closing leg returns to corner 0 and always decides the outcome.
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "time", (m_targetThirdFigureTextNum / m_perimeterNum) * m_drawLineTime, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, true);
            }
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            if (m_countDot <= 1)
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[1].transform.position, "time", (m_targetFirstFigureTextNum / m_perimeterNum) * m_drawLineTime, "easeType", iTween.EaseType.easeInOutSine, "onstart", "AddStartMoveDot", "onstarttarget", this.gameObject, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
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
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[2].transform.position, "time", (m_targetSecondFigureTextNum / m_perimeterNum) * m_drawLineTime, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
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
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[3].transform.position, "time", (m_targetThirdFigureTextNum / m_perimeterNum) * m_drawLineTime, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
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
                // The quadrilateral's closing leg returns to corner 0 and always decides the
                // outcome.
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "time", (m_targetFourthFigureTextNum / m_perimeterNum) * m_drawLineTime, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum - m_targetThirdFigureTextNum, true);
            }
        }
    }

    void InvokeAddStartMoveDot()
    {
        // Leaves a 0.1 s pause at each corner before the next leg starts.
        Invoke("AddStartMoveDot", 0.1f);
    }
    /// <summary>
    /// Counts a reached corner, asks SetMoveLine to pin a point there, and starts the next leg
    /// while legs remain and the length has not run out. For a triangle the count goes 1 (start),
    /// 2, 3, and stops at 4.
    /// </summary>
    void AddStartMoveDot()
    {

        m_countDot++;
        m_IsAdd = true;
        if (m_countDot > 1 && m_countDot < m_countDotCound && m_IsLessLine)
        {
            LineTween();
        }
    }
    /// <summary>
    /// Called when the line reaches the start corner. It hides the ruler and ball, creates m_line,
    /// enables tracing, and starts leg 1 with m_countDot at 0.
    /// </summary>
    void MeasureLineMoveAfter()
    {
        if (m_fixRuler)
        {
            m_fixRuler.SetActive(false);
        }
        if (m_measureBall)
        {
            m_measureBall.SetActive(false);
        }

        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(true);
        SetLine();

        m_IsLine = true;
        m_countDot = 0;
        LineTween();

    }

    /// <summary>
    /// With IsFunction false, the bar scales to (CurrentLenght - Length) * 0.5 over this leg's
    /// time. With it true, CurrentLenght is compared with the perimeter: shorter shrinks the bar to
    /// 0 then calls SmallerThan, longer scales it to the excess * 0.5 then calls GreaterThan, and
    /// equal marks the answer correct and calls Equal. With sides 3, 4 and 5, Num 14 takes the bar
    /// from 7 to 5.5, 3.5, then 1 and overshoots; Num 10 runs out on the last leg; Num 12 is
    /// correct.
    /// </summary>
    void RelativeTimeShrink(float CurrentLenght, float Length, bool IsFunction)
    {
        if (IsFunction)
        {
            if (CurrentLenght < m_perimeterNum)
            {
                m_currentTestIsCorrect = false;
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", 0, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "SmallerThan", "oncompletetarget", this.gameObject));

            }
            else if (CurrentLenght > m_perimeterNum)
            {
                m_currentTestIsCorrect = false;
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - m_perimeterNum) * 0.5f, "time", (m_targetSecondFigureTextNum / m_perimeterNum) * m_drawLineTime, "easeType", iTween.EaseType.easeInOutSine));
                // GreaterThan fires 0.5 s after this scale tween's duration has passed.
                Invoke("GreaterThan", (m_targetSecondFigureTextNum / m_perimeterNum) * m_drawLineTime + 0.5f);
            }
            else
            {
                m_currentTestIsCorrect = true;
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - m_perimeterNum) * 0.5f, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "Equal", "oncompletetarget", this.gameObject));
            }
        }
        else
        {
            iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - Length) * 0.5f, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.easeInOutSine));
        }
    }
    /// <summary>
    /// The length ran out. It stops the trace and the moving line, brings the monster to the front,
    /// moves it to x = 3 and then down to the player's height, and raises the ground before
    /// InvokeFinish.
    /// </summary>
    void SmallerThan()
    {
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

        iTween.Stop(m_Monster);
        iTween.Stop(m_measureLine);
        m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 50;
        iTween.MoveTo(m_Monster, iTween.Hash("x", 3f, "time", 1f, "delay", 1f, "easeType", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(m_Monster, iTween.Hash("y", p_player.transform.position.y, "time", 1f, "delay", 2f, "easeType", iTween.EaseType.easeInOutSine));

        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2f, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// The length overshot. It freezes the trace, turns the line to 270 degrees so the leftover bar
    /// hangs downward, and raises the ground before InvokeFinish.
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
        iTween.RotateTo(m_measureLine, iTween.Hash("z", 270, "time", 1));

        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2f, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));

        // Compares the leftover, (Num - perimeter) / 2 world units, with the drop from the start
        // corner to the raised ground's top at -6 + its height. If the leftover fits, the line is
        // lowered to bars' length above the ground. Its y takes the current bounds.max.y plus the
        // 1.5 rise still pending, minus 0.1, plus the bar's horizontal size measured before the
        // turn.
        if ((Num - m_perimeterNum) / 2f <= (m_targetDotIst[0].transform.position.y) - (-6 + ((m_Ground.GetComponent<SpriteRenderer>().bounds.size.y))))
        {
            iTween.MoveTo(m_measureLine, iTween.Hash("y", m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + 1.5f - 0.1f + m_blueLine.GetComponent<Renderer>().bounds.size.x, "time", 1, "delay", 2f, "easeType", iTween.EaseType.easeInOutSine));
        }


    }
    /// <summary>
    /// The length matched. It hides the line's dot and moves the numbers into the equation after 1
    /// s.
    /// </summary>
    void Equal()
    {
        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(false);
        Invoke("MoveTextGoToEquation", 1);
    }


    /// <summary>
    /// Fades the equation in after 1.5 s and brightens the target. It then flies each side label
    /// and the measured number to its landing marker, doubling their size, and calls MeasureRight
    /// 2.5 s later.
    /// </summary>
    void MoveTextGoToEquation()
    {
        m_equation.SetActive(true);
        iTween.ColorFrom(m_equation, iTween.Hash("a", 0, "time", 0.5f, "delay", 1.5f));
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 1, "time", 0.1f));
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 1, "time", 0.1f));
        m_targetFirstFigureText.SetActive(true);
        m_targetSecondFigureText.SetActive(true);
        m_targetThirdFigureText.SetActive(true);
        iTween.MoveTo(m_targetFirstFigureText, iTween.Hash("position", m_targetFirstFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutExpo));
        iTween.ScaleTo(m_targetFirstFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(m_targetSecondFigureText, iTween.Hash("position", m_targetSecondFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutExpo));
        iTween.ScaleTo(m_targetSecondFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(m_targetThirdFigureText, iTween.Hash("position", m_targetThirdFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutExpo));
        iTween.ScaleTo(m_targetThirdFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeInOutSine));
        if (m_OperateTypes[m_currentTest] == 1 || m_OperateTypes[m_currentTest] == 3)
        {
            iTween.MoveTo(m_measureFigure, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutExpo));
            iTween.ScaleTo(m_measureFigure, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeInOutSine));

        }
        else if (m_OperateTypes[m_currentTest] == 2)
        {
            iTween.MoveTo(m_SelectTenText, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutExpo));
            iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeInOutSine));
        }


        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.SetActive(true);
            iTween.MoveTo(m_targetFourthFigureText, iTween.Hash("position", m_targetFourthFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutExpo));
            iTween.ScaleTo(m_targetFourthFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeInOutSine));
        }

        Invoke("MeasureRight", 2.5f);
    }
    /// <summary>
    /// Dims the target back to 40%, turns the side numbers black, and raises the ground before
    /// InvokeFinish.
    /// </summary>
    void MeasureRight()
    {
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4f, "time", 0.1f));
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4f, "time", 0.1f));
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
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.GetComponent<TextMesh>().color = new Color(0, 0, 0, 1);
        }

        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2f, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));

    }
    private void InvokeFinish()
    {
        // Restores the monster's sorting order, which SmallerThan raised to 50.
        m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 7;
        Invoke("Finish", 0.5f);
    }
    /// <summary>
    /// Shows the player. On success it advances to the next question and reports progress, for
    /// example 3 / 7 ≈ 0.43. On failure it keeps the index, places the beacon and reports the
    /// failure.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {

            m_currentTest++;
            float Newpercentage = ((float)m_currentTest / m_maxTest);
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(Newpercentage);




        }
        else
        {
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
            return;
        }
    }
    /// <summary>
    /// Places the beacon at y = 0. After an overshoot it uses the line's x; otherwise it uses the
    /// monster's x.
    /// </summary>
    void FailedEffect()
    {
        if (Mathf.RoundToInt(Num) > m_perimeterNum)
        {
            p_beaconMiddle.transform.position = new Vector3(m_measureLine.transform.position.x, 0, m_measureLine.transform.position.z);

        }
        else
        {
            p_beaconMiddle.transform.position = new Vector3(m_Monster.transform.position.x, 0, m_Monster.transform.position.z);

        }
    }
    /// <summary>
    /// Destroys the per-question objects; the ground, monster and anchor holder survive. The
    /// Vectrosity line and its canvas are removed only if the canvas exists. Both lists are cleared
    /// because the Init methods append to them.
    /// </summary>
    void ClearALLTarget()
    {
        Debug.Log("ssssssssssssssssssssssssssss");
        if (m_PerimeterFill != null)
        {
            Destroy(m_PerimeterFill);
        }
        if (m_PerimeterSelectButton != null)
        {
            Destroy(m_PerimeterSelectButton);
        }
        if (GameObject.Find("VectorCanvas"))
        {
            m_line.points2.Clear();
            VectorLine.Destroy(ref m_line);
            Destroy(GameObject.Find("VectorCanvas"));
        }
        if (m_textParent != null)
        {
            Destroy(m_textParent);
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
        if (m_EquationType != null)
        {
            Destroy(m_EquationType);
        }
        if (m_TopPanel != null)
        {
            Destroy(m_TopPanel);
        }
        if (m_measureBall != null)
        {
            Destroy(m_measureBall);
        }
		m_targetDotIst.Clear();
		m_selectButtonChildIst.Clear();
	}
	/// <summary>
	/// Clears and rebuilds the question at m_currentTest. It resets the flags and sets Num to 0 so
	/// the ruler starts at zero.
	/// </summary>
	protected override void NewTest()
    {
        ClearALLTarget();
        m_duringAnimation = false;
        m_IsBUTTON = false;
        m_IsBACKSPACE = false;
        m_IsStartOneNum = false;
        m_IsStartTenNum = false;
        m_buttonNumber = 0;
        m_buttonOneNumber = 0;
        m_buttonTenNumber = 0;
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
        Num = 0f;
        m_perimeterNum = 0f;
        BuildSectionUI();
    }

    /// <summary>
    /// Handles desktop confirmation by a left double click inside the play area in ruler questions
    /// at levels 0 and 1. The m_currentTest &lt; m_maxTest check keeps the array lookup valid after
    /// the last question.
    /// </summary>
    private void OnGUI()
    {
        if (m_currentTest < m_maxTest && m_LevelTypes[m_currentTest] == 0)
        {
            if (m_CurrentOperateTypes == 1)
            {
                Vector3 temp = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
                Vector3 tematemp = Camera.main.ScreenToWorldPoint(temp);
                // The mouse must be inside world x from -7 to 7 and y from -3 to 4, and no double
                // click must have been accepted yet.
                if (tematemp.x > -7 && tematemp.x < 7 && tematemp.y > -3 && tematemp.y < 4 && !m_IsAllowDoubleClick)
                {
					if (!ResourceManager.Instance.isTablet)
					{
						if (m_currentLevel == 0 || m_currentLevel == 1)
						{

							Event TheEvent = Event.current;
							if (TheEvent.isMouse && TheEvent.clickCount == 2 && TheEvent.button == 0)
							{
								m_duringAnimation = true;
								m_IsMDoubleClick = true;
								DoubleClickAfter();

							}

						}
					}
	


                }
            }
        }
    }
}
