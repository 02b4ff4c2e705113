/*
 * Drives a seven-question exercise that, as InitGameVariables sets it up, always asks for the area
 * of a shape with labelled sides; it also keeps a perimeter path (a ruler reading or typed length
 * traced round the outline) and parts of a volume path. Start loads prefabs, rolls per-question
 * settings into arrays indexed by m_currentTest and calls BuildSectionUI. MouseActions,
 * iOSMouseActions and ButtonClick take input. A commit sets m_duringAnimation, and iTween and
 * Invoke callbacks, named by string, chain through EndJudge or RelativeTimeShrink to Finish.
 * NewTest clears per-question objects with ClearALLTarget, resets flags and rebuilds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Uses SectionManager's p_ members (asset bundle, player, status bar, redo and confirm buttons,
/// beacon) and overrides its hooks; per-question scene objects are kept in fields and group objects
/// so ClearALLTarget can find and destroy them before the next build.
/// </summary>
public class AAPAreaSelectManager : SectionManager
{

    //---按钮变量
    private GameObject m_buttonName;
    /// <summary>
    /// The count the player commits: the name of the area tile clicked, or tens*10+ones from the
    /// digit pad; TidyRightTarget and EndJudge compare it with m_AreaNum, and NewTest resets it to
    /// 0.
    /// </summary>
    private int m_buttonNumber;
    /// <summary>
    /// This and the tens digit are parsed from the pressed pad button's Number text; ButtonClick
    /// combines them, so tens 2 and ones 4 give 24.
    /// </summary>
    private int m_buttonOneNumber;
    private int m_buttonTenNumber;
    private string m_ClickNumber;
    /// <summary>
    /// On tablets this and the next five flags record what the confirm button will commit:
    /// RefreshMeasureBallstatus arms the perimeter flag, an area or volume tile hover arms the
    /// matching one, and the "down" branch of iOSMouseActions reads them.
    /// </summary>
    private bool m_ISNUMBERBUTTON;
    private bool m_BACKSPACE;
    private bool m_TYPEBUTTON;
    private bool m_ISPREIMTER;
    private bool m_ISAREA;
    private bool m_ISVOLUME;
    /// <summary>
    /// Tablet press target: set on "down" and cleared on "exit" or "up", so a release only acts
    /// when it lands on the same object that was pressed.
    /// </summary>
    GameObject m_IsClickButton;
    /// <summary>
    /// Number of questions; sizes every per-question array and is the denominator of the progress
    /// fraction reported in Finish.
    /// </summary>
    int m_maxTest = 7;

    //---实际物体变量
    private float Num = 0f;

    //---关卡类型
    private int m_currentLevel;

    //---环节类型
    private int m_currentTest;
    /// <summary>
    /// Outcome of the current question, written by the judging code (RelativeTimeShrink, EndJudge,
    /// RedoCurrentTest) and read by Finish to decide between advancing and failing.
    /// </summary>
    private bool m_currentTestIsCorrect;

    //Animation fields
    private bool m_duringAnimation = false;

    //---处理变量
    private int[] m_LevelTypes;
    /// <summary>
    /// Per question: 1 means direct selection (ruler drag, or hover and click on tiles), 2 means
    /// the tens/ones digit pad; chosen from m_currentLevel in InitGameVariables.
    /// </summary>
    private int[] m_OperateTypes;
    /// <summary>
    /// Per question, the two SelectButtonType child indices in random order, read by
    /// InitSelectTypeButton.
    /// </summary>
    private List<int>[] m_SelectTypes;
    /// <summary>
    /// Side count of a perimeter shape, 3 or 4; picks the shape list, the equation layout and how
    /// many sides LineTween traces.
    /// </summary>
    private int[] m_TargetTypes;
    /// <summary>
    /// Per question, an index into the chosen shape list; InitGameVariables keeps consecutive
    /// questions from repeating an index.
    /// </summary>
    private int[] m_Objects;
    private int m_ObjectsTemp;
    /// <summary>
    /// Set to 1 when the ruler perimeter mode is built; OnGUI only listens for double-clicks while
    /// it is 1.
    /// </summary>
    private int m_CurrentOperateTypes;
    /// <summary>
    /// Side count plus one (4 for a triangle, 5 for a quadrilateral): AddStartMoveDot keeps
    /// chaining LineTween only while m_countDot stays below it.
    /// </summary>
    private int m_countDotCound = 0;
    /// <summary>
    /// Point limit for SetMoveLine: once the polyline holds this many points, no further points are
    /// appended.
    /// </summary>
    private int m_linePosCound = 0;
    /// <summary>
    /// Vertex step of the trace: MeasureLineMoveAfter resets it to 0, each AddStartMoveDot call
    /// increments it, and LineTween picks the side to draw from it.
    /// </summary>
    private int m_countDot = 0;
    /// <summary>
    /// Polyline that trails the measure pen; SetLine creates it and ClearALLTarget destroys it.
    /// </summary>
    private VectorLine m_line;
    /// <summary>
    /// Latched true once the polyline reaches m_linePosCound points, after which SetMoveLine only
    /// moves the last point; SetLine clears it.
    /// </summary>
    private bool m_addLine = false;
    /// <summary>
    /// True while the pen trace runs; GreaterThan clears it, which freezes the polyline where it
    /// is.
    /// </summary>
    private bool m_IsLine;
    /// <summary>
    /// One-shot request from AddStartMoveDot asking SetMoveLine to append the pen's current
    /// position as a new point.
    /// </summary>
    private bool m_IsAdd;
    private bool m_IsRepeat;
    /// <summary>
    /// Set once the measured length is committed (double-click or tablet confirm); Update then
    /// stops dragging or snapping the ruler ball.
    /// </summary>
    private bool m_IsMDoubleClick;
    /// <summary>
    /// Set by DoubleClickAfter so OnGUI ignores any further double-click on the same question.
    /// </summary>
    private bool m_IsAllowDoubleClick;
    /// <summary>
    /// False while the pad expects the tens digit, true once ButtonClick has accepted it and the
    /// ones digit comes next; ClickBackspace sets it back.
    /// </summary>
    private bool m_IsStartOneNum;
    private bool m_IsStartTenNum;
    private bool m_IsBUTTON;
    private bool m_IsBACKSPACE;
    /// <summary>
    /// Cleared by SmallerThan when the measured length runs out, which stops SetMoveLine and any
    /// further LineTween steps.
    /// </summary>
    private bool m_IsLessLine = true;

    //---预制物体变量
    private GameObject m_TextMeshPrefab, m_fixRulerPrefab, m_MonsterPrefab, m_MonsterTweenPrefab, m_measureBallPrefab, m_measureLinePrefab, m_GroundPrefab;
    private List<GameObject> m_perimeterThreetypeIst = new List<GameObject>();
    private List<GameObject> m_perimeterFourtypeIst = new List<GameObject>();
    /// <summary>
    /// Filled in InitAllfont from the children of the AreaQuadrilateral prefab, in hierarchy order;
    /// m_Objects values index into it.
    /// </summary>
    private List<GameObject> m_AreaQuadrilateralIst = new List<GameObject>();
    private List<GameObject> m_VolumeQuadrilateralIst = new List<GameObject>();
    /// <summary>
    /// Child prefabs of SelectButtonType, collected once in InitBackGround and instantiated by
    /// InitSelectTypeButton.
    /// </summary>
    private List<GameObject> m_SelectButtonTypeIst = new List<GameObject>();
    /// <summary>
    /// Children of the MonsterTween prefab; their sprites become the monster's animation frames in
    /// InitMonster.
    /// </summary>
    private List<GameObject> m_MonsterTweenIst = new List<GameObject>();
    private GameObject m_perimeterFunctionGotPrefab, m_perimeterQuadrilateralPrefab, m_perimeterTrilateralPrefab;
    private GameObject m_AreaQuadrilateralPrefab, m_AreaSelectTargetPrefab, m_SelectButtonTypePrefab, m_VolumeQuadrilateralPrefab, m_VolumeSelectTargetPrefab;
    private GameObject m_TopPanelPrefab, m_PerimeterTenFillPrefab, m_PerimeterTenSelectButtonPrefab, m_EquationTypePrefab, m_NumberPanelPrefab, m_TargetDotPrefab;

    //---场景变量
    private GameObject m_TextMesh, m_EquationType, m_TargetDot, m_perimeterGround, m_perimeterFunctionGot;
    private GameObject m_fixRuler, m_Monster, m_measureLine, m_measureBall, m_perimeterBlackDot, m_perimeterRegion, m_perimeterFigure, m_perimeterTarget;
    private GameObject m_ball, m_blueLine, m_fixRulerText, m_NumberPanel, m_NumberPanelText;
    private GameObject m_PerimeterSelectButton, m_PerimeterFill, m_SelectOneText, m_SelectTenText;
    private GameObject m_selectButtonManager;
    private GameObject m_buttonText;
    private GameObject m_buttonArrows;
    private GameObject m_buttonBackspace;
    private GameObject m_tenFillLift, m_tenFillRight;
    private GameObject m_Ground;
    private GameObject m_TopPanel;
    private GameObject m_TopPanelType;
    private GameObject m_equation;
    private GameObject m_measureTarget;
    private GameObject m_AreaSelectTarget;
    private GameObject m_VolumeSelectTarget;
    private GameObject m_SelectButtonType;
    private GameObject m_TextParentGroup;
    private GameObject m_SelectTargetGroup;
    private GameObject m_AreaSelectTargetGroup;
    private GameObject m_VolumeSelectTargetGroup;
    private GameObject m_TragetDotGroup;
    private GameObject m_measureFigure;
    private GameObject m_targetFirstFigureText, m_targetSecondFigureText, m_targetThirdFigureText, m_targetFourthFigureText;
    /// <summary>
    /// Vertex markers (BlackDot children) of the perimeter shape in hierarchy order; index 0 is
    /// both the start and the end of the traced outline.
    /// </summary>
    private List<Transform> m_targetDotIst = new List<Transform>();
    private List<Transform> m_selectButtonChildIst = new List<Transform>();
    /// <summary>
    /// Selectable tiles named "1" upward, so a tile's name equals how many tiles choosing it
    /// selects.
    /// </summary>
    private List<GameObject> m_AreaOrVolumeSelectTargetIst = new List<GameObject>();
    private List<GameObject> m_SelectTypeIst = new List<GameObject>();
    /// <summary>
    /// Target cells laid over the shape, one per unit of area, that the correct tiles fly onto.
    /// </summary>
    private List<GameObject> m_TargetDotIst = new List<GameObject>();
    /// <summary>
    /// TidyRightTarget's split of the chosen tiles: up to the expected count in this list, any
    /// excess in the next.
    /// </summary>
    private List<GameObject> m_SelectTargetRightIst = new List<GameObject>();
    private List<GameObject> m_SelectTargetErrorIst = new List<GameObject>();
    /// <summary>
    /// Integer side lengths parsed from the shape's Figure labels; their sum or product gives the
    /// expected answer.
    /// </summary>
    private int m_targetFirstFigureTextNum;
    private int m_targetSecondFigureTextNum;
    private int m_targetThirdFigureTextNum;
    private int m_targetFourthFigureTextNum;
    /// <summary>
    /// Expected perimeter, the sum of the parsed sides; LineTween and RelativeTimeShrink divide by
    /// it to share out the draw time.
    /// </summary>
    private float m_perimeterNum;
    /// <summary>
    /// Expected area, first side times second: sides 4 and 3 give 12.
    /// </summary>
    private int m_AreaNum;
    private int m_VolumeNum;
    /// <summary>
    /// Seconds the whole outline trace takes; each side gets a share proportional to its length.
    /// </summary>
    private float m_drawLineTime = 5.0f;
    /// <summary>
    /// Width factor used in ButtonClick to shift the tens digit left by half its estimated width.
    /// </summary>
    private float m_TextSpacing = 0.55f;
    /// <summary>
    /// How many type-select buttons each question rolls and InitSelectTypeButton builds.
    /// </summary>
    private int m_SelectButtonTypeMax = 2;

    //---点变量
    private GameObject m_measureFigureDot, m_targetFirstFigureTextDot, m_targetSecondFigureTextDot, m_targetThirdFigureTextDot, m_targetFourthFigureTextDot;
    /// <summary>
    /// Anchor objects found under PerimeterFunctionGot on the first question and repositioned every
    /// build by InitPritAndAllDot; the builders place their objects at these positions.
    /// </summary>
    private GameObject m_FillGoalDot, m_SelectButtonGoalDot, m_TargetGoalDot, m_AreaSelectButtonGoalDot, m_VolumeSelectButtonGoalDot, m_TypeSelectButtonGoalDot, m_FixRulerGoalDot, m_TopPanelGoalDot;
    /// <summary>
    /// Diagonal step between neighbouring items of one strip in ArrangeVolumeTarget, giving a depth
    /// offset.
    /// </summary>
    private Vector2 m_VolumeArrangeOffset = new Vector2(0.23f, 0.41f);

    //---颜色变量
    private Color32 m_LineColor = new Color32(228, 0, 255, 255);
    private Color32 m_VolumeTragetColor = new Color32(228, 0, 255, 255);
    private Color32 m_TopPanelTypeColor = new Color32(60, 120, 210, 255);
    private Color32 m_ErrorColor = new Color32(255, 68, 68, 255);

    //背景变量
    private GameObject m_BackGroundPrefab, m_BackGround, m_BackGroundTop;

    //---方便挂载变量
    private enum ArrangeType { OneRowRandomNumHorizontal, OneRowRandomNumVertical, CentreArrangeHorizontal, CentreArrangeVertical, MoreRowFixedNumHorizontal, MoreRowFixedNumVertical }

    /// <summary>
    /// Order matters: LoadAssetBundle fills the prefab fields that InitAllfont edits, and
    /// InitAllfont sets m_currentLevel and collects the area shapes, both of which
    /// InitGameVariables needs before it rolls the questions.
    /// </summary>
    private void Start()
    {
        //###########################################section 01 : basic initialization###########################################

        //base build start UI
        this.BuildCommonUI();

        //game controllers
        m_currentTest = 0;

        //asset loading
        this.LoadAssetBundle();
        InitAllfont();

        //Init
        this.InitGameVariables();
        // Creates the persistent ground, anchor holder and sprite lists that BuildSectionUI relies
        // on.
        this.InitBackGround();

        //build section
        BuildSectionUI();
    }

    //检测鼠标点击并判断是否是双击操作
    void OnGUI()
    {
        // OnGUI can run several times a frame; a left double-click only counts in the ruler
        // perimeter mode (level type 0, operate type 1) and while m_currentTest is still in range,
        // since Finish can push it to m_maxTest.
        if (m_currentTest < m_LevelTypes.Length && m_LevelTypes[m_currentTest] == 0 && m_CurrentOperateTypes == 1)
        {
            Vector3 MousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            // The cursor is converted to world space so the click can be limited to the play area.
            Vector3 ConvertScreen = Camera.main.ScreenToWorldPoint(MousePos);
            // Accepts clicks inside x -7..7 and y -3..4, only before the first double-click and
            // only on desktop; tablets commit through the confirm button instead.
            if (ConvertScreen.x > -7f && ConvertScreen.x < 7f && ConvertScreen.y > -3f && ConvertScreen.y < 4f && m_IsAllowDoubleClick == false && ResourceManager.Instance.isTablet == false)
            {
                if (m_currentLevel == 0 || m_currentLevel == 1)
                {
                    Event e = Event.current;
                    if (e.isMouse && e.clickCount == 2 && e.button == 0)
                    {
                        // Committing clears m_duringAnimation and sets m_IsMDoubleClick so Update
                        // stops moving the ball.
                        m_duringAnimation = false;
                        m_IsMDoubleClick = true;
                        this.DoubleClickAfter();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each frame while the section isn't blocked: drag or settle the ruler ball until a length is
    /// committed, then let SetMoveLine extend the pen polyline.
    /// </summary>
    void Update()
    {
        if (!p_blocked)
        {
            if (m_IsMDoubleClick == false)
            {
                if (m_measureBall != null)
                {
                    if (Input.GetMouseButton(0))
                    {
                        // While the left button is held, RefreshMeasureBallstatus clamps the ball
                        // and derives Num from its position.
                        RefreshMeasureBallstatus();
                    }
                    else
                    {
                        // On release the ball eases halfway each frame toward the nearest whole
                        // unit, x = -6.25 + round(Num)*0.5: Num 7.4 heads for -2.75. The blue
                        // bar's x scale equals the ball's distance from the ruler start, as in
                        // RefreshMeasureBallstatus.
                        m_measureBall.transform.position = new Vector3(Mathf.Lerp(m_measureBall.transform.position.x, -6.25f + Mathf.RoundToInt(this.Num) * 0.5f, 0.5f), m_measureBall.transform.position.y, m_measureBall.transform.position.z);
                        m_blueLine.transform.localScale = new Vector3(((m_measureBall.transform.position.x + 6.25f) / 0.5f) * 0.5f, 1, 1);
                    }
                }
            }
            SetMoveLine();
        }
    }

    //刷新笔线
    void SetMoveLine()
    {
        // Works only while tracing and before the measured length has run out.
        if (m_IsLine && m_IsLessLine)
        {
            // Pen position in this object's local space, matching the drawTransform SetLine
            // assigns.
            Vector3 s = transform.InverseTransformPoint(m_measureLine.transform.position);
            if (m_IsAdd && !m_addLine)
            {
                // Appending leaves the previous last point frozen where the pen is now, at a
                // vertex, and the new last point becomes the one that follows the pen.
                m_line.points2.Add(s);
                // The first add is doubled so there is a two-point segment whose tail can follow
                // the pen away from the start vertex.
                if (m_line.points2.Count == 1)
                {
                    m_line.points2.Add(s);
                    if (m_IsRepeat)
                    {
                        m_line.points2.Remove(m_line.points2[0]);
                        m_IsRepeat = false;
                    }
                }
                else if (m_line.points2.Count == m_linePosCound)
                {
                    // For a triangle, the adds at steps 1, 2 and 3 give 2, 3 and 4 points; 4
                    // equals m_linePosCound, so the add at step 4 is skipped and the tail point
                    // ends on the start vertex.
                    m_addLine = true;
                }
                m_IsAdd = false;
            }
            // With at least two points, the tail point follows the pen every frame and the line is
            // redrawn.
            if (m_line.points2.Count >= 2)
            {
                m_line.points2[m_line.points2.Count - 1] = s;
                m_line.Draw();
            }
            // The VectorCanvas object is switched to world space, the Default layer and sorting
            // order 15 on every frame of the trace.
            if (GameObject.Find("VectorCanvas"))
            {
                GameObject VectorCanvas = GameObject.Find("VectorCanvas");
                VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                VectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
                VectorCanvas.GetComponent<Canvas>().sortingOrder = 15;
            }
        }
    }

    //加载预制物体
    protected override void LoadAssetBundle()
    {
        // Every prefab is looked up by name in p_assetBundle; the Init methods instantiate from
        // these fields.
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("TextMesh");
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
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_052101"); //default background
    }

    //更改上方Text中的字体
    void InitAllfont()
    {
        // m_currentLevel is read here, before InitGameVariables uses it.
        m_currentLevel = GameController.Instance.currentLevel;

        // Each child of the AreaQuadrilateral prefab is one area shape: its Figure labels get the
        // Chinese font and the shape joins m_AreaQuadrilateralIst, so the prefab's child order
        // fixes the shape indices.
        foreach (Transform child in m_AreaQuadrilateralPrefab.transform)
        {
            foreach (Transform child2 in child.Find("Figure"))
            {
                child2.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
                child2.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            }
            m_AreaQuadrilateralIst.Add(child.gameObject);
        }

        // Fonts are changed on the prefabs themselves, so instances made later already carry them.
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_measureBallPrefab.transform.Find("FixRulerText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_measureBallPrefab.transform.Find("FixRulerText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        foreach (Transform child in m_fixRulerPrefab.transform.Find("Figure"))
        {
            child.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            child.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }

        foreach (Transform child in m_PerimeterTenSelectButtonPrefab.transform.Find("ButtonManager"))
        {
            child.Find("Number").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            child.Find("Number").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        m_PerimeterTenSelectButtonPrefab.transform.Find("UnitText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_PerimeterTenSelectButtonPrefab.transform.Find("UnitText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_TopPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TopPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TopPanelPrefab.transform.Find("TypeText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TopPanelPrefab.transform.Find("TypeText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_NumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

    }


    //###########################################section 02 : variable initialization###########################################
    protected override void InitGameVariables()
    {
        // One entry per question in each array; the rest of the class indexes them with
        // m_currentTest.
        m_SelectTypes = new List<int>[m_maxTest];
        m_LevelTypes = new int[m_maxTest];
        m_OperateTypes = new int[m_maxTest];
        m_Objects = new int[m_maxTest];
        m_TargetTypes = new int[m_maxTest];  //用于判断是三角形还是四边形的
        bool RandomNot = false;
        for (int i = 0; i < m_maxTest; ++i)
        {
            // Every question is set to level type 1 (area), so only case 1 below runs for the
            // generated questions.
            m_LevelTypes[i] = 1;    //用于判断这是周长环节还是面积环节
            switch (m_LevelTypes[i])
            {
                case 0:
                    if (m_currentLevel == 0)
                    {
                        m_OperateTypes[i] = 1;   //无挂卡                         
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
                        Debug.Log("超出挂卡选择");
                    }

                    // Rerolls the shape index until it differs from the previous question's; the
                    // first question keeps its first draw.
                    RandomNot = true;
                    while (RandomNot)
                    {
                        if (m_TargetTypes[i] == 3)
                        {
                            m_ObjectsTemp = UnityEngine.Random.Range(0, m_perimeterThreetypeIst.Count);  //如果此关卡物体是三角形则随机三角列表个数
                        }
                        else if (m_TargetTypes[i] == 4)
                        {
                            m_ObjectsTemp = UnityEngine.Random.Range(0, m_perimeterFourtypeIst.Count);  //如果此关卡物体是四边形则随机四边列表个数
                        }
                        if (i == 0)
                        {
                            m_Objects[i] = m_ObjectsTemp;
                            RandomNot = false;
                        }
                        else if (i > 0)
                        {
                            if (m_Objects[i - 1] != m_ObjectsTemp)
                            {
                                m_Objects[i] = m_ObjectsTemp;
                                RandomNot = false;
                            }
                        }
                    }

                    break;
                case 1:
                    // Level 0 gets direct tile selection and level 1 the digit pad; any other
                    // level leaves the entry at 0, for which InvokeType builds no interactive
                    // parts.
                    if (m_currentLevel == 0)
                    {
                        m_OperateTypes[i] = 1;
                    }
                    else if (m_currentLevel == 1)
                    {
                        m_OperateTypes[i] = 2;
                    }

                    RandomNot = true;
                    // Redraws a random area shape until it differs from the previous question's,
                    // so two questions in a row never show the same shape.
                    while (RandomNot)
                    {
                        m_ObjectsTemp = UnityEngine.Random.Range(0, m_AreaQuadrilateralIst.Count);
                        if (i == 0)
                        {
                            m_Objects[i] = m_ObjectsTemp;
                            RandomNot = false;
                        }
                        else if (i > 0)
                        {
                            if (m_Objects[i - 1] != m_ObjectsTemp)
                            {
                                m_Objects[i] = m_ObjectsTemp;
                                RandomNot = false;
                            }
                        }
                    }
                    //这里我们随机两种选择按钮类型
                    m_SelectTypes[i] = new List<int>();
                    // Draws from 0..1 and keeps only values not already in the list until it holds
                    // two, so the result is {0, 1} or {1, 0}.
                    while (m_SelectTypes[i].Count < m_SelectButtonTypeMax)
                    {
                        int RandomDotType = UnityEngine.Random.Range(0, m_SelectButtonTypeMax);
                        if (m_SelectTypes[i].Count == 0)
                        {
                            m_SelectTypes[i].Add(RandomDotType);
                        }
                        else
                        {
                            bool Isrepeat = false;
                            for (int N = 0; N < m_SelectTypes[i].Count; N++)
                            {
                                if (RandomDotType == m_SelectTypes[i][N])
                                {
                                    Isrepeat = true;
                                }
                            }
                            if (Isrepeat == false)
                            {
                                m_SelectTypes[i].Add(RandomDotType);
                            }
                        }
                    }
                    break;
                case 2:
                    break;
            }
        }
    }

    //安置背景
    void ChangeBackGround(GameObject BG)
    {
        // The scene must already contain an object named Background; only its sprite and sorting
        // order are changed.
        float UITopY = +6f; //UI
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        // When the prefab has a Top child, that sprite is layered above at order 90 as a child of
        // the background, with local y = 6 minus its half-height so its top edge sits at 6 in the
        // parent's space.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0, UITopY - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0); //应该是相对父物体的
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    //加载背景
    void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);

        float UITopY = +6f; //UI
        Transform trans = p_statusBar.transform;
        // The status bar is lowered until its top edge meets y = 6.
        trans.position = new Vector3(0, UITopY - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);

        // Caches the sprite lists used by InitMonster and InitSelectTypeButton.
        foreach (Transform child in m_MonsterTweenPrefab.transform)
        {
            m_MonsterTweenIst.Add(child.gameObject);
        }

        foreach (Transform child in m_SelectButtonTypePrefab.transform)
        {
            m_SelectButtonTypeIst.Add(child.gameObject);
        }

        // The ground is created once and kept across questions; here its bottom edge sits at y =
        // -6, and BuildSectionUI lowers it further.
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "PerimeterGround";
        m_Ground.transform.position = new Vector3(0, +(-6f + m_Ground.GetComponent<Renderer>().bounds.extents.y), 0);
        m_Ground.transform.localPosition = new Vector3(0, +(-6f + m_Ground.GetComponent<Renderer>().bounds.extents.y), 0);

        // Holder of the anchor dots at the origin; it persists across questions and also parents
        // the equation slot objects.
        m_perimeterFunctionGot = Instantiate(m_perimeterFunctionGotPrefab);
        m_perimeterFunctionGot.name = "PerimeterFunctionGot";
        m_perimeterFunctionGot.transform.position = Vector3.zero;
    }

    //加载固定点
    void InitPritAndAllDot()
    {
        // The anchors are looked up only when building question 0; later builds reuse the
        // references because the holder persists.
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
        // Perimeter shapes sit at (0, 1); area and volume shapes move left to (-4, 1), clear of
        // the tiles laid out from the anchor at (2, -1).
        if (m_LevelTypes[m_currentTest] == 0)
        {
            m_TargetGoalDot.transform.position = new Vector3(0, 1f, 0);
        }
        else
        {
            m_TargetGoalDot.transform.position = new Vector3(-4f, 1f, 0);
        }

        m_SelectButtonGoalDot.transform.position = new Vector3(0, -3.5f, 0);
        m_FillGoalDot.transform.position = new Vector3(0, -5.2f, 0);
        m_FixRulerGoalDot.transform.position = new Vector3(0, -3.5f, 0);
        m_TypeSelectButtonGoalDot.transform.position = new Vector3(0, -3.5f, 0);
        m_AreaSelectButtonGoalDot.transform.position = new Vector3(2f, -1f, 0);
        m_VolumeSelectButtonGoalDot.transform.position = new Vector3(1.5f, -1.5f, 0);
        m_TopPanelGoalDot.transform.position = new Vector3(0, 4.5f, 0);
    }





    //###########################################section 03 : init environment###########################################
    //初始化各个部分
    protected override void BuildSectionUI()
    {
        // Lowers the ground 1.5 below its resting place; the outcome code later tweens it back to
        // -6 plus its half-height, lifting it into view.
        m_Ground.transform.localPosition = new Vector3(0, -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y - 1.5f, 0);
        this.InitPlayer();
        this.InitGroup();
        this.InitPritAndAllDot();
        // The equation is built hidden at (0, -2.5) and is only revealed on a correct answer.
        this.InitEquation(new Vector3(0, -2.5f, 0));
        m_equation.SetActive(false);
        this.InitTopPanel();
        // Builds the question's interactive parts; it must follow InitPritAndAllDot and InitGroup
        // because it places objects at the anchors and under the groups.
        this.InvokeType();
        // The hidden player is placed at x = -8 with its bottom 1.5 above the lowered ground's
        // centre.
        p_player.transform.position = new Vector3(-8f, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y + 1.5f, 0);
    }

    /// <summary>
    /// Builds the parts of the current question from its level type (0 perimeter, 1 area) and
    /// operate type; combinations not listed build nothing.
    /// </summary>
    void InvokeType()
    {
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                if (m_TargetTypes[m_currentTest] == 3)
                {
                    // One more than the side count, since the trace returns to the first vertex.
                    m_countDotCound = 3 + 1;
                    m_linePosCound = 3 + 1;
                }
                else if (m_TargetTypes[m_currentTest] == 4)
                {
                    m_countDotCound = 4 + 1;
                    m_linePosCound = 4 + 1;
                }
                if (m_OperateTypes[m_currentTest] == 1)
                {
                    InitFixRuler();
                    m_fixRuler.SetActive(true);
                    iTween.ColorTo(m_fixRuler, iTween.Hash("a", 1f, "time", 0));
                    InitMeasureBall();
                    // The pen starts at the ruler's left end, the ball's zero point.
                    this.InitLine(new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z), 0);
                    this.InitMeasureTarget();
                    this.InitMonster();
                    this.InitLength_Of_A_Side_Text();
                    m_measureFigure.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
                    m_CurrentOperateTypes = 1;
                }
                else if (m_OperateTypes[m_currentTest] == 2)
                {
                    this.InitMeasureTarget();
                    this.InitMonster();
                    this.InitLength_Of_A_Side_Text();
                    this.InitFill();
                    this.InitSelectButton();
                }
                break;
            case 1:
                if (m_OperateTypes[m_currentTest] == 1)
                {
                    this.InitAreaMeasureTarget();
                    this.InitMonster();
                    this.InitArea_Of_A_Side_Text();
                    // Direct area mode offers 80 tiles in rows of 10; the player chooses a count
                    // by hovering and clicking one.
                    this.InitAreaSelectTarget(80);
                    this.InitNumberPanel();
                }
                else if (m_OperateTypes[m_currentTest] == 2)
                {
                    this.InitAreaMeasureTarget();
                    this.InitMonster();
                    this.InitArea_Of_A_Side_Text();
                    // Digit-pad area mode: the typed count later creates exactly that many tiles
                    // in SelectButtonInvokeArea.
                    this.InitFill();
                    this.InitSelectButton();
                }
                break;
            case 2:
                break;
        }
    }

    /// <summary>
    /// The player starts hidden and shrunk to 0.8; Finish shows it.
    /// </summary>
    void InitPlayer()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fresh empty parents at the origin for each question; ClearALLTarget destroys them with their
    /// children. Being at the origin, a child's localPosition equals its world position, which
    /// several builders rely on.
    /// </summary>
    void InitGroup()
    {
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

    /// <summary>
    /// The monster is made once and kept across questions; each call moves it onto the new shape,
    /// adds a SpriteAnimator fed with the tween frames at 25 frames per second and restarts the
    /// hover loop.
    /// </summary>
    void InitMonster()
    {
        if (m_Monster == null)
        {
            m_Monster = Instantiate(m_MonsterPrefab);
            m_Monster.name = "Monster";
        }
        m_Monster.transform.position = m_measureTarget.transform.position;
        m_Monster.AddComponent<SpriteAnimator>();
        m_Monster.GetComponent<SpriteAnimator>().sprites = new Sprite[m_MonsterTweenIst.Count];
        for (int i = 0; i < m_MonsterTweenIst.Count; ++i)
        {
            m_Monster.GetComponent<SpriteAnimator>().sprites[i] = m_MonsterTweenIst[i].GetComponent<SpriteRenderer>().sprite;
        }
        m_Monster.GetComponent<SpriteAnimator>().framesPerSecond = 25;
        m_Monster.GetComponent<SpriteAnimator>().totalCycles = -1;
        m_Monster.GetComponent<SpriteAnimator>().enableAnimation = true;
        MonsterFly();
    }

    /// <summary>
    /// Hover loop: drift to a random point within 0.1 of the shape's position, then
    /// MonsterFlyGetBack returns to it and calls this again, until iTween.Stop on the monster
    /// breaks the chain.
    /// </summary>
    void MonsterFly()
    {
        iTween.MoveTo(m_Monster, iTween.Hash("x", m_measureTarget.transform.position.x + UnityEngine.Random.Range(-0.1f, 0.1f), "y", m_measureTarget.transform.position.y + UnityEngine.Random.Range(-0.1f, 0.1f), "speed", 0.05f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "MonsterFlyGetBack", "oncompletetarget", this.gameObject));
    }

    void MonsterFlyGetBack()
    {
        iTween.MoveTo(m_Monster, iTween.Hash("position", m_measureTarget.transform.position, "speed", 0.05f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "MonsterFly", "oncompletetarget", this.gameObject));
    }
    //加载上方面板
    void InitTopPanel()
    {
        // The prompt reads 计算目标物体的 followed by the quantity chosen from the level type: 周长
        // (perimeter), 面积 (area) or 体积 (volume).
        m_TopPanel = Instantiate(m_TopPanelPrefab);
        m_TopPanel.name = "TopPanel";
        m_TopPanel.transform.position = m_TopPanelGoalDot.transform.position;
        m_TopPanel.transform.Find("Text").localPosition = new Vector3(-0.5f, 0, 0);
        m_TopPanel.transform.Find("Text").GetComponent<TextMesh>().text = "计算目标物体的";
        m_TopPanelType = m_TopPanel.transform.Find("TypeText").gameObject;
        m_TopPanelType.transform.localPosition = new Vector3(1.75f, 0, 0);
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

        // Only operate type 3 tints the quantity word.
        if (m_OperateTypes[m_currentTest] == 3)
        {
            m_TopPanelType.GetComponent<TextMesh>().color = m_TopPanelTypeColor;
        }
    }


    //计算式环节
    void InitEquation(Vector3 Pos)
    {
        // Each build instantiates a new equation prefab and keeps, in m_equation, the one child
        // formula that matches the level type and side count.
        m_EquationType = Instantiate(m_EquationTypePrefab);
        m_EquationType.name = "EquationType";
        m_EquationType.transform.position = Pos;
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                if (m_TargetTypes[m_currentTest] == 3)
                {
                    m_equation = m_EquationType.transform.Find("TrilateralEquation").gameObject;
                }
                else if (m_TargetTypes[m_currentTest] == 4)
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
        this.InitEquationDot();
    }

    /// <summary>
    /// Creates empty slot objects, parented to the persistent anchor holder, at fixed x offsets
    /// from the formula; on a correct answer each side number and the answer fly to these slots.
    /// </summary>
    void InitEquationDot()
    {


        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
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
                    m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 3f, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 3f, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 1f, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 1f, m_equation.transform.position.y, m_equation.transform.position.z);
                }
                else if (m_TargetTypes[m_currentTest] == 4)
                {
                    m_targetFourthFigureTextDot = new GameObject("TargetfourthFigureDot");
                    m_targetFourthFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;

                    m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 4f, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 4f, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 2f, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetFourthFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 2f, m_equation.transform.position.y, m_equation.transform.position.z);
                }
                break;
            case 1:
                m_measureFigureDot = new GameObject("MeasureFigureDot");
                m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
                m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
                m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;

                // Area slots: first side 2 left of the formula, second side on it, answer 2 to the
                // right.
                m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 2f, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 2f, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x, m_equation.transform.position.y, m_equation.transform.position.z);
                break;
            case 2:
                m_measureFigureDot = new GameObject("MeasureFigureDot");
                m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
                m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
                m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetThirdFigureTextDot = new GameObject("TargetThirdFigureDot");
                m_targetThirdFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;

                m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 3f, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 3f, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 1f, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 1f, m_equation.transform.position.y, m_equation.transform.position.z);
                break;
        }
    }



    //加载周长填空
    void InitFill()
    {
        // The fill box has two digit slots; the right slot's Show part stays hidden until the tens
        // digit is chosen.
        m_PerimeterFill = Instantiate(m_PerimeterTenFillPrefab);
        m_PerimeterFill.transform.position = m_FillGoalDot.transform.position;
        m_PerimeterFill.name = "Fill";
        m_tenFillLift = m_PerimeterFill.transform.Find("LiftFill").gameObject;
        m_tenFillRight = m_PerimeterFill.transform.Find("RightFill").gameObject;
        m_tenFillLift.SetActive(true);
        m_tenFillRight.SetActive(true);
        m_tenFillRight.transform.Find("Show").gameObject.SetActive(false);
    }

    //加载周长十位数选择
    void InitSelectButton()
    {
        // Builds the digit pad at its anchor; input reaches it through MouseActions or
        // iOSMouseActions and then ButtonClick.
        m_PerimeterSelectButton = Instantiate(m_PerimeterTenSelectButtonPrefab);
        m_PerimeterSelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
        m_PerimeterSelectButton.name = "SelectButton";
        m_selectButtonManager = m_PerimeterSelectButton.transform.Find("ButtonManager").gameObject;

        // Every pad button starts dimmed to half alpha and is collected in order into
        // m_selectButtonChildIst.
        foreach (Transform child in m_selectButtonManager.transform)
        {
            iTween.ColorTo(child.gameObject, iTween.Hash("a", 0.5f, "time", 0));
            child.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
            m_selectButtonChildIst.Add(child);
        }

        // Only the first four ButtonManager children are made opaque and clickable for the tens
        // digit; ButtonClick enables all of them for the ones digit.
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
        // Backspace gets a mouse handler but stays hidden until a tens digit exists.
        m_buttonBackspace.AddComponent<OnMouseAction>();
        // Label 十位 (tens) with the arrow under the left slot.
        m_buttonText.GetComponent<TextMesh>().text = "十位";
        m_buttonArrows.transform.localPosition = new Vector3(-0.3f, -0.91f, 0);
        m_buttonBackspace.SetActive(false);
    }

    //加载尺子
    void InitFixRuler()
    {
        // The ruler sits at FixRulerGoalDot; the ball and pen start 6.25 to its left, at its zero.
        m_fixRuler = Instantiate(m_fixRulerPrefab);
        m_fixRuler.transform.position = m_FixRulerGoalDot.transform.position;
        m_fixRuler.name = "FixRuler";
    }

    //初始化三、四边形字体
    void InitLength_Of_A_Side_Text()
    {
        // Only ruler mode has m_fixRuler, so only then is a hidden result label parented to the
        // ball's readout, which is why InitMeasureBall has to run first.
        if (m_fixRuler)
        {
            m_measureFigure = Instantiate(m_TextMeshPrefab);
            m_measureFigure.SetActive(false);
            m_measureFigure.transform.parent = m_fixRulerText.transform;
            m_measureFigure.transform.localPosition = Vector3.zero;
            m_measureFigure.GetComponent<TextMesh>().fontSize = 35;
        }
        // Each side copy is hidden, blue and parented under the matching Figure label, and its
        // text is parsed; a label that is not an integer makes int.Parse throw.
        m_targetFirstFigureText = Instantiate(m_TextMeshPrefab);
        m_targetFirstFigureText.SetActive(false);
        m_targetFirstFigureText.name = "FirstFigure";
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find("FirstFigure");
        m_targetFirstFigureText.transform.localPosition = Vector3.zero;
        m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FirstFigure").GetComponent<TextMesh>().text;
        this.m_targetFirstFigureTextNum = int.Parse(m_targetFirstFigureText.GetComponent<TextMesh>().text);

        m_targetSecondFigureText = Instantiate(m_TextMeshPrefab);
        m_targetSecondFigureText.SetActive(false);
        m_targetSecondFigureText.name = "SecondFigure";
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find("SecondFigure");
        m_targetSecondFigureText.transform.localPosition = Vector3.zero;
        m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("SecondFigure").GetComponent<TextMesh>().text;
        this.m_targetSecondFigureTextNum = int.Parse(m_targetSecondFigureText.GetComponent<TextMesh>().text);

        m_targetThirdFigureText = Instantiate(m_TextMeshPrefab);
        m_targetThirdFigureText.SetActive(false);
        m_targetThirdFigureText.name = "ThirdFigure";
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetThirdFigureText.transform.parent = m_perimeterFigure.transform.Find("ThirdFigure");
        m_targetThirdFigureText.transform.localPosition = Vector3.zero;
        m_targetThirdFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetThirdFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("ThirdFigure").GetComponent<TextMesh>().text;
        this.m_targetThirdFigureTextNum = int.Parse(m_targetThirdFigureText.GetComponent<TextMesh>().text);

        // A fourth side exists only on quadrilaterals.
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText = Instantiate(m_TextMeshPrefab);
            m_targetFourthFigureText.SetActive(false);
            m_targetFourthFigureText.name = "FourthFigure";
            m_targetFourthFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
            m_targetFourthFigureText.transform.parent = m_perimeterFigure.transform.Find("FourthFigure");
            m_targetFourthFigureText.transform.localPosition = Vector3.zero;
            m_targetFourthFigureText.GetComponent<TextMesh>().fontSize = 35;
            m_targetFourthFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FourthFigure").GetComponent<TextMesh>().text;
            this.m_targetFourthFigureTextNum = int.Parse(m_targetFourthFigureText.GetComponent<TextMesh>().text);
        }
        // Sides 3, 4 and 5 give a perimeter of 12.
        if (m_TargetTypes[m_currentTest] == 3)
        {
            this.m_perimeterNum = m_targetFirstFigureTextNum + m_targetSecondFigureTextNum + m_targetThirdFigureTextNum;
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            this.m_perimeterNum = m_targetFirstFigureTextNum + m_targetSecondFigureTextNum + m_targetThirdFigureTextNum + m_targetFourthFigureTextNum;
        }
    }



    /// <summary>
    /// Places the ball at the ruler's left end, where Num is 0, and attaches the drag component
    /// PerimeterMouseClickTran.
    /// </summary>
    void InitMeasureBall()
    {
        m_measureBall = Instantiate(m_measureBallPrefab);
        m_measureBall.name = "MeasureBall";
        m_ball = m_measureBall.transform.Find("Ball").gameObject;
        m_measureBall.transform.position = new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z);
        // With loadFromAssembly set, the component type is taken from an assembly loaded from the
        // current unit's bytes in the asset bundle; otherwise it is resolved by name through
        // Type.GetType.
        if (ResourceManager.Instance.loadFromAssembly)
        {
            string unitName = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
            TextAsset scriptText = p_assetBundle.LoadAsset<TextAsset>(unitName);
            System.Reflection.Assembly assembly = System.Reflection.Assembly.Load(scriptText.bytes);
            m_measureBall.AddComponent(assembly.GetType("PerimeterMouseClickTran"));
        }
        else
            m_measureBall.AddComponent(Type.GetType("PerimeterMouseClickTran"));
        m_measureBall.GetComponent<PerimeterMouseClickTran>().Max = -1f;
        m_measureBall.GetComponent<PerimeterMouseClickTran>().Min = -5f;
        m_measureBall.GetComponent<PerimeterMouseClickTran>().yLock = false;
        m_fixRulerText = m_measureBall.transform.Find("FixRulerText").gameObject;
        // The readout starts at the current Num, which NewTest resets to 0.
        m_fixRulerText.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
    }

    /// <summary>
    /// Places the pen at Pos; a positive Size sets the blue bar's x scale to Size*0.5, the same
    /// half-unit-per-unit scale as the ruler.
    /// </summary>
    void InitLine(Vector3 Pos, float Size)
    {
        m_measureLine = Instantiate(m_measureLinePrefab);
        m_measureLine.transform.position = Pos;
        m_measureLine.name = "MeasureLine";
        m_blueLine = m_measureLine.transform.Find("BlueLine").gameObject;
        if (Size > 0)
        {
            m_blueLine.transform.localScale = new Vector3(Size * 0.5f, 1, 1);
        }
    }

    //加载三角形或者四边形
    void InitMeasureTarget()
    {
        // Instantiates the triangle or quadrilateral picked by m_Objects at the target anchor.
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
            // Three quadrilateral prefabs are named MeasureTarget1 instead of MeasureTarget.
            if (m_measureTarget.name == "Quadrilateral_3(Clone)" ||
                m_measureTarget.name == "Quadrilateral_4(Clone)" ||
                m_measureTarget.name == "Trapezoid(Clone)")
            {
                m_measureTarget.name = "MeasureTarget1";
            }
            else
                m_measureTarget.name = "MeasureTarget";
        }

        // Outline, fill and labels are dimmed to 40% alpha while the question runs;
        // MoveTextGoToEquation brightens them on a correct answer.
        iTween.ColorTo(m_perimeterTarget, iTween.Hash("a", 0.4, "time", 0.1f));
        m_perimeterBlackDot = m_measureTarget.transform.Find("BlackDot").gameObject;
        m_perimeterRegion = m_measureTarget.transform.Find("Region").gameObject;
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4, "time", 0.1f));
        m_perimeterFigure = m_measureTarget.transform.Find("Figure").gameObject;
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4, "time", 0.1f));
        // The BlackDot children become the trace's vertices in hierarchy order.
        foreach (Transform child in m_perimeterBlackDot.transform)
        {
            child.transform.localRotation = new Quaternion(0, 0, 0, 0);
            m_targetDotIst.Add(child);
        }
    }

    /// <summary>
    /// Area counterpart: instantiates the shape picked by m_Objects from the collected area shapes
    /// and dims it; it has no vertex markers.
    /// </summary>
    void InitAreaMeasureTarget()
    {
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

    /// <summary>
    /// Creates Int tiles under AreaSelectTargetGroup, all starting on the area anchor, named by
    /// 1-based index, appends them to the shared tile list and lays the list out in rows of 10 at
    /// 0.5 spacing, so 80 tiles form 8 rows.
    /// </summary>
    void InitAreaSelectTarget(int Int)
    {
        for (int i = 0; i < Int; ++i)
        {
            m_AreaSelectTarget = Instantiate(m_AreaSelectTargetPrefab);
            m_AreaSelectTarget.name = (i + 1).ToString();
            m_AreaSelectTarget.transform.parent = m_AreaSelectTargetGroup.transform;
            // localPosition equals the anchor's world position only because the group sits at the
            // origin.
            m_AreaSelectTarget.transform.localPosition = m_AreaSelectButtonGoalDot.transform.position;
            m_AreaSelectTarget.AddComponent<OnMouseAction>();
            m_AreaOrVolumeSelectTargetIst.Add(m_AreaSelectTarget);
        }
        this.ArrangeTarget(m_AreaOrVolumeSelectTargetIst, 0.5f, 0.5f, ArrangeType.MoreRowFixedNumHorizontal, m_AreaOrVolumeSelectTargetIst.Count, 10);
    }

    /// <summary>
    /// Copies the two side labels into hidden blue texts under the shape's Figure labels and
    /// multiplies them: 4 and 3 give m_AreaNum 12. Parsing throws if a label is not an integer.
    /// </summary>
    void InitArea_Of_A_Side_Text()
    {
        m_targetFirstFigureText = Instantiate(m_TextMeshPrefab);
        m_targetFirstFigureText.SetActive(false);
        m_targetFirstFigureText.name = "FirstFigure";
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find("FirstFigure");
        m_targetFirstFigureText.transform.localPosition = Vector3.zero;
        m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FirstFigure").GetComponent<TextMesh>().text;
        this.m_targetFirstFigureTextNum = int.Parse(m_targetFirstFigureText.GetComponent<TextMesh>().text);

        m_targetSecondFigureText = Instantiate(m_TextMeshPrefab);
        m_targetSecondFigureText.SetActive(false);
        m_targetSecondFigureText.name = "SecondFigure";
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find("SecondFigure");
        m_targetSecondFigureText.transform.localPosition = Vector3.zero;
        m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("SecondFigure").GetComponent<TextMesh>().text;
        this.m_targetSecondFigureTextNum = int.Parse(m_targetSecondFigureText.GetComponent<TextMesh>().text);
        this.m_AreaNum = m_targetFirstFigureTextNum * m_targetSecondFigureTextNum;
    }

    /// <summary>
    /// Volume counterpart of InitAreaMeasureTarget, indexing m_VolumeQuadrilateralIst with
    /// m_Objects.
    /// </summary>
    void InitVolumeMeasureTarget()
    {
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

    /// <summary>
    /// Volume tiles are made like area tiles but laid out at 1.0 spacing from the volume anchor.
    /// </summary>
    void InitVolumeSelectTarget(int Int)
    {
        for (int i = 0; i < Int; ++i)
        {
            m_VolumeSelectTarget = Instantiate(m_VolumeSelectTargetPrefab);
            m_VolumeSelectTarget.name = (i + 1).ToString();
            m_VolumeSelectTarget.transform.parent = m_VolumeSelectTargetGroup.transform;
            m_VolumeSelectTarget.transform.localPosition = m_VolumeSelectButtonGoalDot.transform.position;
            m_VolumeSelectTarget.AddComponent<OnMouseAction>();
            m_AreaOrVolumeSelectTargetIst.Add(m_VolumeSelectTarget);
        }
        this.ArrangeTarget(m_AreaOrVolumeSelectTargetIst, 1f, 1f, ArrangeType.MoreRowFixedNumHorizontal, m_AreaOrVolumeSelectTargetIst.Count, 10);
    }

    /// <summary>
    /// Three sides whose product is the volume: 2, 3 and 4 give m_VolumeNum 24.
    /// </summary>
    void InitVolume_Of_A_Side_Text()
    {
        m_targetFirstFigureText = Instantiate(m_TextMeshPrefab);
        m_targetFirstFigureText.SetActive(false);
        m_targetFirstFigureText.name = "FirstFigure";
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find("FirstFigure");
        m_targetFirstFigureText.transform.localPosition = Vector3.zero;
        m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FirstFigure").GetComponent<TextMesh>().text;
        this.m_targetFirstFigureTextNum = int.Parse(m_targetFirstFigureText.GetComponent<TextMesh>().text);

        m_targetSecondFigureText = Instantiate(m_TextMeshPrefab);
        m_targetSecondFigureText.SetActive(false);
        m_targetSecondFigureText.name = "SecondFigure";
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find("SecondFigure");
        m_targetSecondFigureText.transform.localPosition = Vector3.zero;
        m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("SecondFigure").GetComponent<TextMesh>().text;
        this.m_targetSecondFigureTextNum = int.Parse(m_targetSecondFigureText.GetComponent<TextMesh>().text);

        m_targetThirdFigureText = Instantiate(m_TextMeshPrefab);
        m_targetThirdFigureText.SetActive(false);
        m_targetThirdFigureText.name = "ThirdFigure";
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Color(0.22f, 0.47f, 0.82f, 1f);
        m_targetThirdFigureText.transform.parent = m_perimeterFigure.transform.Find("ThirdFigure");
        m_targetThirdFigureText.transform.localPosition = Vector3.zero;
        m_targetThirdFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetThirdFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("ThirdFigure").GetComponent<TextMesh>().text;
        this.m_targetThirdFigureTextNum = int.Parse(m_targetThirdFigureText.GetComponent<TextMesh>().text);
        this.m_VolumeNum = m_targetFirstFigureTextNum * m_targetSecondFigureTextNum * m_targetThirdFigureTextNum;
    }

    /// <summary>
    /// Instantiates the two rolled type buttons at the type anchor and spreads them 5 apart around
    /// it, so they end 2.5 left and 2.5 right.
    /// </summary>
    void InitSelectTypeButton()
    {
        for (int i = 0; i < m_SelectButtonTypeMax; i++)
        {
            m_SelectButtonType = Instantiate(m_SelectButtonTypeIst[m_SelectTypes[m_currentTest][i]]);
            m_SelectButtonType.transform.parent = m_SelectTargetGroup.transform;
            m_SelectButtonType.transform.localPosition = m_TypeSelectButtonGoalDot.transform.position;
            m_SelectButtonType.AddComponent<OnMouseAction>();
            m_SelectTypeIst.Add(m_SelectButtonType);
        }
        this.CentreArrangeTarget(m_SelectTypeIst, 5f, false, ArrangeType.CentreArrangeHorizontal);
    }

    /// <summary>
    /// Creates Int target cells at Pos and lays them out in rows of X at 0.5 spacing, rising from
    /// Pos: 12 cells with X = 4 form 3 rows of 4.
    /// </summary>
    void InitTargetDot(int Int, Vector3 Pos, int X)
    {
        for (int i = 0; i < Int; ++i)
        {
            m_TargetDot = Instantiate(m_TargetDotPrefab);
            m_TargetDot.name = "TargetDot";
            m_TargetDot.transform.parent = m_TragetDotGroup.transform;
            m_TargetDot.transform.position = Pos;
            m_TargetDotIst.Add(m_TargetDot);
        }
        this.ArrangeTarget(m_TargetDotIst, 0.5f, 0.5f, ArrangeType.MoreRowFixedNumHorizontal, m_TargetDotIst.Count, X);
    }

    /// <summary>
    /// Volume overload: creates the cells the same way, then runs ArrangeVolumeTarget on
    /// m_AreaOrVolumeSelectTargetIst with the given length and width.
    /// </summary>
    void InitTargetDot(int Int, Vector3 Pos, int Lenght, int Wide)
    {
        for (int i = 0; i < Int; ++i)
        {
            m_TargetDot = Instantiate(m_TargetDotPrefab);
            m_TargetDot.name = "TargetDot";
            m_TargetDot.transform.parent = m_TragetDotGroup.transform;
            m_TargetDot.transform.position = Pos;
            m_TargetDotIst.Add(m_TargetDot);
        }
        this.ArrangeVolumeTarget(m_AreaOrVolumeSelectTargetIst, 1f, 1f, m_VolumeArrangeOffset, Lenght, Wide);
    }
    //加载界面选中个数面板
    void InitNumberPanel()
    {
        // Counter panel shown while hovering tiles; RefurbishNumPanel moves it and sets its text.
        m_NumberPanel = Instantiate(m_NumberPanelPrefab);
        m_NumberPanel.name = "NumberPanel";
        m_NumberPanel.transform.position = Vector3.zero;
        m_NumberPanel.SetActive(false);
        m_NumberPanelText = m_NumberPanel.transform.Find("Text").gameObject;
    }

    //初始化数值
    void InitSignText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, int FontSize)
    {
        // Makes a text under TextParentGroup so ClearALLTarget removes it; ref hands the new
        // object back to the caller's field.
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextParentGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.GetComponent<TextMesh>().fontSize = FontSize;
    }

    //设置图层
    void SetTargetLayer(GameObject Obj, int layer)
    {
        // Raises the Enter sprite's sorting order by layer + 2 relative to its current value, so
        // repeated calls keep adding.
        Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder + layer + 2;
    }

    //编组排列
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Chains items rightward from the first: each lands ObjdistanceX past the previous, with
        // an extra GroupObjdistanceX gap before every index above 1 that is a multiple of
        // SeveralGroup (with 3: before items 3, 6, ...). An empty list only logs an error.
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; ++i)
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

    //排列物体的位置
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // Grid layout anchored on item 0's current position; an empty list only logs an error, and
        // Num divides the count, so it must not be 0.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                // Same scheme with rows and columns swapped: items stack upward by ObjdistanceY
                // and each new column starts ObjdistanceX right of the previous column's first
                // item.
                case ArrangeType.MoreRowFixedNumVertical:
                    //垂直排列
                    for (int Y = 0; Y < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); Y++)
                    {
                        if (Y * Num != 0)
                        {
                            Ist[Y * Num].transform.position = Ist[Y * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        for (int X = 1 + Y * Num; X < Ist.Count; ++X)
                        {
                            Ist[X].transform.position = Ist[X - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    // The pass count is Count/Num rounded up. Each pass chains every item from its
                    // row start to the end of the list to the right, and the next pass re-places
                    // the following row's first item one row above, so later passes overwrite the
                    // overflow. Net result: item k sits (k % Num)·dx right and (k / Num)·dy up
                    // from item 0; with Num 10 and 0.5 spacing, item 23 ends 1.5 right and 1.0 up.
                    for (int Y = 0; Y < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); Y++)
                    {
                        if (Y * Num != 0)
                        {
                            Ist[Y * Num].transform.position = Ist[Y * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        for (int X = 1 + Y * Num; X < Ist.Count; ++X)
                        {
                            Ist[X].transform.position = Ist[X - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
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

    //排列物体的位置
    void ArrangeVolumeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, Vector2 ObjdistanceZ, int NumLength, int NumWide)
    {
        // One layer holds NumLength strips of NumWide items; layers stack upward.
        int GroupNum = NumWide * NumLength;
        //垂直排列
        if (Ist.Count > 0)
        {
            // Each layer's first item goes ObjdistanceY above the previous layer's first item.
            for (int Y = 0; Y < (Ist.Count % GroupNum == 0 ? Ist.Count / GroupNum : Ist.Count / GroupNum + 1); Y++)
            {
                if (Y * GroupNum != 0)
                {
                    Ist[Y * GroupNum].transform.position = Ist[Y * GroupNum - GroupNum].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                }
                for (int X = 0; X < NumLength; ++X)
                {

                    // Each strip after the first starts ObjdistanceX right of the previous strip's
                    // start; the guard skips strip indices beyond the list's last strip
                    // (Count/NumWide rounded up).
                    if (X * NumWide != 0)
                    {
                        int NumSum = Ist.Count % NumWide == 0 ? Ist.Count / NumWide : Ist.Count / NumWide + 1;
                        if (X + Y * GroupNum / NumWide < NumSum)
                        {
                            Ist[Y * GroupNum + X * NumWide].transform.position = Ist[Y * GroupNum + X * NumWide - NumWide].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                    }

                    // Items inside a strip step diagonally by ObjdistanceZ: with NumWide 3 and
                    // NumLength 2, item 4 lands one strip right of item 0 plus one diagonal step.
                    for (int Z = 1 + X * NumWide; Z < X * NumWide + NumWide; ++Z)
                    {
                        if (Y * GroupNum + Z < Ist.Count)
                        {
                            Ist[Y * GroupNum + Z].transform.position = Ist[Y * GroupNum + Z - 1].transform.position + new Vector3(ObjdistanceZ.x, ObjdistanceZ.y, 0);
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
    /// Single line: each item after the first is placed one step right (horizontal) or up
    /// (vertical) from its predecessor; other arrange types leave the items alone.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    //水平排列
                    for (int i = 1; i < Ist.Count; ++i)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    //垂直排列
                    for (int i = 1; i < Ist.Count; ++i)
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
    /// Spreads items that all start at one point symmetrically around it, by a 1 s tween or
    /// instantly. Even counts get half-step offsets: 4 items at spacing 2 go to -3, -1, +1, +3. Odd
    /// counts keep the middle item and move the others by whole steps: 3 items go to -2, 0, +2.
    /// Instant placement writes localPosition from world coordinates, which matches only under a
    /// parent at the origin.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    // A single item stays where it is.
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    if (Ist.Count % 2 == 0)
                    {
                        float LeftX = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; --i)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - LeftX, "time", 1f, "easeType", iTween.EaseType.easeOutCubic));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - LeftX, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                LeftX += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - LeftX, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - LeftX, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                LeftX += Objdistance;
                            }

                        }

                        float RightX = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; ++i)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + RightX, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + RightX, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                RightX += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + RightX, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + RightX, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                RightX += Objdistance;
                            }

                        }
                    }
                    else
                    {
                        float position = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; --i)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - position, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - position, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            position += Objdistance;
                        }

                        float XPosition = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; ++i)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + XPosition, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + XPosition, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            XPosition += Objdistance;
                        }
                    }
                    break;
                // Vertical mode mirrors the horizontal one along y.
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    if (Ist.Count % 2 == 0)
                    {

                        float LeftY = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; --i)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - LeftY, "time", 1f, "easeType", iTween.EaseType.easeOutCubic));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - LeftY, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                LeftY += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - LeftY, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - LeftY, Ist[i].transform.position.z);
                                }
                                LeftY += Objdistance;
                            }
                        }

                        float RightY = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; ++i)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + RightY, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + RightY, Ist[Ist.Count / 2].transform.position.z);
                                }
                                RightY += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + RightY, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + RightY, Ist[i].transform.position.z);
                                }
                                RightY += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float position = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; --i)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - position, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - position, Ist[i].transform.position.z);
                            }
                            position += Objdistance;
                        }

                        float XPosition = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; ++i)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + XPosition, "easeType", iTween.EaseType.easeOutCubic, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + XPosition, Ist[i].transform.position.z);
                            }
                            XPosition += Objdistance;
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

    //设置笔线的颜色宽度等
    void SetLine()
    {
        m_line = new VectorLine("line", new List<Vector2>(), null, 0.06f, LineType.Continuous, Joins.Weld);
        m_line.color = m_LineColor;
        m_line.drawTransform = transform;
        m_addLine = false;
    }

    /// <summary>
    /// Clamps the ball to the ruler span -6.25..6.25 and converts it to units of 0.5: x = -1.25
    /// gives Num 10, the right end gives 25.
    /// </summary>
    void RefreshMeasureBallstatus()
    {
        m_measureBall.transform.position = new Vector3(Mathf.Clamp(m_measureBall.transform.position.x, -6.25f, 6.25f), m_measureBall.transform.position.y, m_measureBall.transform.position.z);
        Num = (m_measureBall.transform.position.x + 6.25f) / 0.5f;
        // The readouts show the rounded value while the blue bar's x scale tracks the unrounded
        // length.
        m_fixRulerText.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
        m_measureFigure.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
        m_blueLine.transform.localScale = new Vector3(Num * 0.5f, 1, 1);

        //在平板上需要添加确认按钮
        if (ResourceManager.Instance.isTablet)
        {
            // On tablets any non-zero length arms the confirm button for a perimeter commit.
            if (Num > 0)
            {
                m_ISNUMBERBUTTON = false;
                m_BACKSPACE = false;
                m_TYPEBUTTON = false;
                m_ISPREIMTER = true;
                m_ISAREA = false;
                m_ISVOLUME = false;
                this.ChangeiOSConfirmButton(true);
            }
        }
    }

    /// <summary>
    /// Ignored mid-animation; otherwise hides the confirm button, marks the question unsolved and
    /// rebuilds it through NewTest without advancing m_currentTest.
    /// </summary>
    void RedoCurrentTest()
    {
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }
    /// <summary>
    /// Tablet input: touching a tile previews its count and arms the confirm button, pressing the
    /// confirm button commits whatever the flags say, and pad buttons act on a press followed by a
    /// release on the same object. m_buttonName holds the last non-confirm sender, set by
    /// MouseActions.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                if (sender != p_iOSConfirmButton) //sender为空时做的比较不好
                {
                    // A new touch first clears every highlight and the counter, then lights tiles
                    // 1..n, where n is the tile's name: touching tile 23 lights 23 tiles.
                    if (m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
                    {
                        m_ISNUMBERBUTTON = false;
                        m_BACKSPACE = false;
                        m_TYPEBUTTON = false;
                        m_ISPREIMTER = false;
                        m_ISAREA = true;
                        m_ISVOLUME = false;
                        m_NumberPanel.SetActive(false);
                        RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, 0);
                        for (int i = 0; i < m_AreaOrVolumeSelectTargetIst.Count; ++i)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        }
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        m_NumberPanel.SetActive(true);
                        RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, m_buttonNumber);
                        for (int i = 0; i < m_buttonNumber; ++i)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                        this.ChangeiOSConfirmButton(true);
                    }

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
                        for (int i = 0; i < m_AreaOrVolumeSelectTargetIst.Count; ++i)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        }
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        m_NumberPanel.SetActive(true);
                        RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, m_buttonNumber);
                        for (int i = 0; i < m_buttonNumber; ++i)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                        this.ChangeiOSConfirmButton(true);
                    }
                }
                break;
            case "exit":
                if (sender != p_iOSConfirmButton) //sender为空时做的比较不好
                {
                    // Leaving the pressed button cancels the press and clears its highlight.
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
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                        if (m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                        }
                    }
                }
                break;
            case "down":
                if (sender == p_iOSConfirmButton)
                {
                    // A perimeter commit runs the same path as a desktop double-click and locks
                    // input.
                    if (m_ISPREIMTER)
                    {
                        m_IsMDoubleClick = true;
                        this.DoubleClickAfter();
                        m_duringAnimation = true;
                        ChangeiOSConfirmButton(false);
                    }
                    else if (m_ISAREA)
                    {
                        // Area commit: the same steps as a desktop tile click, using the count
                        // from the last touched tile.
                        for (int i = 0; i < m_buttonNumber; ++i)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                        m_duringAnimation = true;
                        this.ProduceMeasureFigure();
                        iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", this.gameObject));
                        HideUnnecessaryTarget(this.m_AreaOrVolumeSelectTargetIst);
                        this.TidyRightTarget();
                        Invoke("MoveSelectTarget", 1f);
                    }
                    else if (m_ISVOLUME)
                    {
                        // Volume commit mirrors the area one but schedules
                        // MoveSelectTarget_Volume.
                        for (int i = 0; i < m_buttonNumber; ++i)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                        m_duringAnimation = true;
                        this.ProduceMeasureFigure();
                        iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", this.gameObject));
                        HideUnnecessaryTarget(this.m_AreaOrVolumeSelectTargetIst);
                        this.TidyRightTarget();
                        Invoke("MoveSelectTarget_Volume", 1f);
                    }
                    ChangeiOSConfirmButton(false);
                }
                else
                {
                    if (m_buttonName.transform.parent.name == "ButtonManager")
                    {
                        // Only the press is recorded here; the action happens on release.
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
                        m_IsClickButton = m_buttonName;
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
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("Click").gameObject.SetActive(true);
                            // With the tens digit already chosen, this press supplies the ones
                            // digit and locks input until NewTest.
                            if (m_IsStartOneNum)
                            {
                                m_duringAnimation = true;
                                m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                            }
                            else
                            {
                                m_buttonTenNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                            }
                            // ButtonClick runs 0.1 s later and hides the Click highlight shown
                            // just above, so the press stays visible briefly.
                            Invoke("ButtonClick", 0.1f);
                        }
                    }
                    if (m_buttonName.name == "Backspace")
                    {
                        if (m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                            this.ClickBackspace();
                        }
                    }
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                        if (m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                        }
                    }
                }
                break;
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Nothing reacts while an answer is being animated.
        if (m_duringAnimation)
        {
            return;
        }


        // The base handler still runs while p_blocked is set, since the block check comes after
        // it.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status-bar children get no further handling here.
        if (sender.transform.parent == p_statusBar.transform)
            return;

        // The confirm button never overwrites m_buttonName, so the tablet handler still knows the
        // last tile or button touched.
        if (sender != p_iOSConfirmButton) //sender为空时做的判断不要放后面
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
                case "enter":
                    // Desktop hover highlights pad buttons and backspace; "exit" clears them
                    // again.
                    if (m_buttonName.transform.parent.name == "ButtonManager")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Click").gameObject.SetActive(true);
                    }
                    if (m_buttonName.name == "Backspace")
                    {
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                    }
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {

                    }
                    // Hovering a tile previews a count equal to its name: the counter moves above
                    // that tile and tiles 1..n light up.
                    if (m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        m_NumberPanel.SetActive(true);
                        RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, m_buttonNumber);
                        for (int i = 0; i < m_buttonNumber; ++i)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                    }
                    if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        m_NumberPanel.SetActive(true);
                        RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, m_buttonNumber);
                        for (int i = 0; i < m_buttonNumber; ++i)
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
                    // Leaving a tile clears every highlight and resets the counter to 0 at the
                    // origin.
                    if (m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
                    {
                        m_NumberPanel.SetActive(false);
                        RefurbishNumPanel(m_AreaOrVolumeSelectTargetIst, 0);
                        for (int i = 0; i < m_AreaOrVolumeSelectTargetIst.Count; ++i)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        }

                    }
                    if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup"){}
                    break;
                case "down":
                    // A pad press is ignored while a ButtonClick is pending, so a second press
                    // within 0.1 s does not register twice.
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
                        this.ClickBackspace();
                    }
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {

                    }
                    // Clicking a tile commits its count: tiles 1..n stay lit, input locks, the
                    // answer text is created, the counter fades, tiles past n shrink away, the
                    // chosen ones are split into correct and extra, and one second later
                    // MoveSelectTarget lays out the target cells.
                    if (m_buttonName.transform.parent.name == "AreaSelectTargetGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        for (int i = 0; i < m_buttonNumber; ++i)
                        {
                            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                        m_duringAnimation = true;
                        this.ProduceMeasureFigure();
                        iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", this.gameObject));
                        HideUnnecessaryTarget(this.m_AreaOrVolumeSelectTargetIst);
                        this.TidyRightTarget();
                        Invoke("MoveSelectTarget", 1f);
                    }
                    if (m_buttonName.transform.parent.name == "VolumeSelectTargetGroup")
                    {

                    }
                    break;
            }
        }
    }

    //隐藏物体
    void HideUnnecessaryTarget(List<GameObject> Ist)
    {
        // Tiles from index m_buttonNumber on (the unchosen ones) shrink to nothing after 0.5 s,
        // and HideSelect deactivates each.
        for (int i = m_buttonNumber; i < Ist.Count; ++i)
        {
            iTween.ScaleTo(Ist[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "HideSelect", "oncompleteparams", Ist[i], "oncompletetarget", this.gameObject));
        }
    }

    /// <summary>
    /// iTween oncomplete target that deactivates each shrunk tile.
    /// </summary>
    void HideSelect(GameObject I)
    {
        I.SetActive(false);
    }

    /// <summary>
    /// Alpha is reset to 1 before deactivating, so the faded panel is opaque if it is shown again.
    /// </summary>
    void Hide(GameObject obj)
    {
        iTween.ColorTo(obj, iTween.Hash("a", 1, "time", 0));
        obj.SetActive(false);
    }

    //刷新数量面板
    void RefurbishNumPanel(List<GameObject> Ist, int Int)
    {
        // For n > 0 the counter sits 0.5 above tile n (index n-1) and shows n; for 0 it goes to
        // the origin showing 0. n must not exceed the number of tiles in Ist.
        if (Int > 0)
        {
            m_NumberPanel.transform.position = new Vector3(Ist[Int - 1].transform.position.x, Ist[Int - 1].transform.position.y + 0.5f, 0);
            m_NumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
        else
        {
            m_NumberPanel.transform.position = Vector3.zero;
            m_NumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
    }

    //产生图形到公式上
    void ProduceMeasureFigure()
    {
        // The answer text is created where the counter's text is and fades to 40% over 1.5 s; on a
        // correct answer EndJudge flies it to the equation.
        m_measureFigure = Instantiate(m_TextMeshPrefab);
        m_measureFigure.transform.parent = m_TextParentGroup.transform;
        // localPosition receives a world position, which holds because TextParentGroup is at the
        // origin.
        m_measureFigure.transform.localPosition = m_NumberPanel.transform.Find("Text").position;
        m_measureFigure.GetComponent<TextMesh>().fontSize = 35;
        m_measureFigure.GetComponent<TextMesh>().text = m_buttonNumber.ToString();

        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 0.4, "time", 1.5f));
        // The side texts leave the shape's Figure labels for TextParentGroup, so they move
        // independently of the shape.
        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;
    }

    /// <summary>
    /// Undoes the tens digit: its text is destroyed and the pad returns to the state
    /// InitSelectButton builds, with the tens label, left arrow, hidden backspace and only the
    /// first four buttons enabled.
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
        m_buttonArrows.transform.localPosition = new Vector3(-0.3f, -0.91f, 0);
        m_buttonBackspace.SetActive(false);
        // Every button is dimmed and disabled first, then the first four are brought back.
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
        // m_buttonName is the backspace button here, since both callers run from its own "down" or
        // "up" event.
        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
        m_IsStartOneNum = false;
    }

    /// <summary>
    /// Two-phase pad handler, run 0.1 s after a press: the first call takes the tens digit and
    /// switches the pad to ones, the second combines the digits and hands the number to the
    /// perimeter or area path.
    /// </summary>
    void ButtonClick()
    {
        if (m_IsStartOneNum)
        {
            m_buttonName.transform.Find("Click").gameObject.SetActive(false);
            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
            // Tens 2 and ones 4 give 24.
            this.m_buttonNumber = m_buttonOneNumber + m_buttonTenNumber * 10;

            // The tens text is reused for the full number, recentred at x 0.
            m_SelectTenText.transform.position = new Vector3(0, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
            // A zero tens digit is shown as a leading 0, so 7 appears as 07.
            if (m_buttonTenNumber == 0)
            {
                m_SelectTenText.GetComponent<TextMesh>().text = "0" + m_buttonNumber.ToString();
            }
            else
            {
                m_SelectTenText.GetComponent<TextMesh>().text = m_buttonNumber.ToString();
            }

            m_PerimeterFill.SetActive(false);
            m_PerimeterSelectButton.SetActive(false);
            m_IsStartTenNum = true;
            if (m_LevelTypes[m_currentTest] == 0)
            {
                Num = m_buttonNumber;
                // Perimeter path: the pen bar is built with the typed length, shifted left by
                // length/4 with integer division (24 and 25 both give -6), then traced like a
                // ruler reading.
                InitLine(new Vector3(-m_buttonNumber / 4, -2.5f, 0), m_buttonNumber);
                SelectButtonInvoke();
            }
            else
            {
                // Area path: the number flies beside the tile anchor; 0 goes straight to EndJudge
                // since no tiles would be made, any other count creates tiles in
                // SelectButtonInvokeArea.
                if (m_buttonNumber == 0)
                {
                    iTween.MoveTo(m_SelectTenText, iTween.Hash("position", new Vector3(m_AreaSelectButtonGoalDot.transform.position.x - 0.5f, m_AreaSelectButtonGoalDot.transform.position.y - 0.5f, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "EndJudge", "oncompletetarget", this.gameObject));
                }
                else
                {
                    iTween.MoveTo(m_SelectTenText, iTween.Hash("position", new Vector3(m_AreaSelectButtonGoalDot.transform.position.x - 0.5f, m_AreaSelectButtonGoalDot.transform.position.y - 0.5f, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "SelectButtonInvokeArea", "oncompletetarget", this.gameObject));
                }
            }
        }
        else
        {
            m_buttonName.transform.Find("Click").gameObject.SetActive(false);
            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
            m_SelectTenText = Instantiate(m_TextMeshPrefab);
            // Centred on the fill anchor minus half of m_TextSpacing × the prefab's font size /
            // 100, read before the size is set to 35; a prefab size of 100 would shift it 0.275
            // left.
            m_SelectTenText.transform.position = new Vector3(m_FillGoalDot.transform.position.x - m_TextSpacing * m_SelectTenText.GetComponent<TextMesh>().fontSize / 100f / 2f, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
            m_SelectTenText.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            m_SelectTenText.GetComponent<TextMesh>().text = m_buttonTenNumber.ToString();
            m_SelectTenText.GetComponent<TextMesh>().fontSize = 35;
            m_SelectTenText.transform.parent = m_TextParentGroup.transform;
            m_tenFillLift.SetActive(false);
            m_tenFillRight.transform.Find("Show").gameObject.SetActive(true);
            // The pad switches to 个位 (ones), the arrow moves under the right slot, backspace
            // appears and all buttons become clickable.
            m_buttonText.GetComponent<TextMesh>().text = "个位";
            m_buttonArrows.transform.localPosition = new Vector3(0.3f, -0.91f, 0);
            m_buttonBackspace.SetActive(true);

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

    /// <summary>
    /// Typed perimeter: after 1 s the pen moves to the first vertex and MeasureLineMoveAfter starts
    /// the trace; the number moves aside and scales to the side-text/number font-size ratio, 35/35
    /// = 1, undoing its 1.5 enlargement.
    /// </summary>
    void SelectButtonInvoke()
    {
        iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "easeType", iTween.EaseType.easeOutCubic, "delay", 1, "time", 1, "oncomplete", "MeasureLineMoveAfter", "oncompletetarget", this.gameObject));
        iTween.MoveTo(m_SelectTenText, iTween.Hash("position", new Vector3(-2.5f, -4f, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeOutExpo));
        float length = (float)m_targetFirstFigureText.GetComponent<TextMesh>().fontSize / (float)m_SelectTenText.GetComponent<TextMesh>().fontSize;
        iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(length, length, length), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeOutExpo));

        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetThirdFigureText.transform.parent = m_TextParentGroup.transform;
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.transform.parent = m_TextParentGroup.transform;
        }
    }

    /// <summary>
    /// Typed area: creates exactly the typed number of tiles, lights them all, splits them into
    /// correct and extra and after 1 s lays out the targets.
    /// </summary>
    void SelectButtonInvokeArea()
    {
        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;
        this.InitAreaSelectTarget(m_buttonNumber);
        for (int i = 0; i < m_buttonNumber; ++i)
        {
            m_AreaOrVolumeSelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
        }
        this.TidyRightTarget();
        Invoke("MoveSelectTarget", 1f);
    }

    /// <summary>
    /// Each correct tile flies onto the target cell of the same index, starting 0.5 s plus 0.1 s
    /// per index later, and the last one calls EndJudge. targetIst must hold at least as many
    /// items, which TidyRightTarget's cap ensures; an empty list never reaches EndJudge.
    /// </summary>
    void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst)
    {
        for (int i = 0; i < Ist.Count; ++i)
        {
            if (i == Ist.Count - 1)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "EndJudge", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutCubic));
            }
        }
    }

    /// <summary>
    /// After 1 s the extra tiles drop to the ground in a row starting at the monster's x, Offsett
    /// apart (at 0.5 the third tile lands 1.0 right), with y at the ground's centre plus the tile's
    /// half-height; the last one triggers InvokeFinish.
    /// </summary>
    IEnumerator MoveErrorTargetList(List<GameObject> ErrorIst, float Offsett)
    {
        yield return new WaitForSeconds(1);
        for (int i = 0; i < ErrorIst.Count; ++i)
        {
            if (i == ErrorIst.Count - 1)
            {
                iTween.MoveTo(ErrorIst[i], iTween.Hash("x", m_Monster.transform.position.x + i * Offsett, "y", m_Ground.transform.position.y + (ErrorIst[i].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y), "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(ErrorIst[i], iTween.Hash("x", m_Monster.transform.position.x + i * Offsett, "y", m_Ground.transform.position.y + (ErrorIst[i].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y), "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeOutCubic));
            }
        }
    }

    /// <summary>
    /// Ruler perimeter commit: the pen moves to the first vertex and starts the trace, the ruler
    /// and ball fade out, and the measured number moves aside and fades to 40%. Setting
    /// m_IsAllowDoubleClick makes OnGUI ignore further double-clicks.
    /// </summary>
    void DoubleClickAfter()
    {
        iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "easeType", iTween.EaseType.easeOutCubic, "delay", 1, "time", 1, "oncomplete", "MeasureLineMoveAfter", "oncompletetarget", this.gameObject));
        iTween.ColorTo(m_fixRuler, iTween.Hash("a", 0f, "time", 0.5f));
        iTween.ColorTo(m_measureBall, iTween.Hash("a", 0f, "time", 0.5f));
        // Detaching from the ball's readout keeps the number alive and visible when the ball fades
        // and is later deactivated.
        m_measureFigure.transform.parent = null;
        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 1, "time", 0));
        m_measureFigure.SetActive(true);
        iTween.MoveTo(m_measureFigure, iTween.Hash("position", new Vector3(-2.5f, -4f, 0), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeOutCubic));
        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 0.4, "time", 1.5f));
        m_targetFirstFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetSecondFigureText.transform.parent = m_TextParentGroup.transform;
        m_targetThirdFigureText.transform.parent = m_TextParentGroup.transform;
        m_measureFigure.transform.parent = m_TextParentGroup.transform;
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.transform.parent = m_TextParentGroup.transform;
        }
        m_IsAllowDoubleClick = true;
    }

    /// <summary>
    /// Instantly sets the last touched object's colour to white.
    /// </summary>
    void ChangeButtonColor()
    {
        iTween.ColorTo(m_buttonName, iTween.Hash("color", new Color(1, 1, 1), "time", 0));
    }

    //根据参数执行不同的划线指令
    void LineTween()
    {

        // Traces one side per call, picked by m_countDot; each side takes side/perimeter × 5 s, so
        // the outline takes 5 s (sides 3, 4, 5: 1.25, 1.67 and 2.08 s). Alongside,
        // RelativeTimeShrink shortens the blue bar by the side just used, or judges when the
        // measured length runs out on this side; the last side always judges.
        if (m_TargetTypes[m_currentTest] == 3)
        {
            if (m_countDot <= 1)
            {
                // The first side's onstart adds the starting point; every side's completion calls
                // InvokeAddStartMoveDot, which advances to the next side.
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[1].transform.position, "time", (float)m_targetFirstFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.easeOutCubic, "onstart", "AddStartMoveDot", "onstarttarget", this.gameObject, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                // With sides 3, 4, 5 and Num 10: 10 - 3 > 0, so the bar shrinks to 7 units (scale
                // 3.5) while the pen runs; with Num 2 the length runs out here and judging starts.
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
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[2].transform.position, "time", (float)m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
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
                // Third side of a triangle: always judged, timed by the length left after the
                // first two sides.
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "time", (float)m_targetThirdFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, true);
            }
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            // Quadrilateral: the same steps over four sides, the fourth returning to vertex 0.
            if (m_countDot <= 1)
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[1].transform.position, "time", (float)m_targetFirstFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.easeOutCubic, "onstart", "AddStartMoveDot", "onstarttarget", this.gameObject, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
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
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[2].transform.position, "time", (float)m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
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
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[3].transform.position, "time", (float)m_targetThirdFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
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
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "time", (float)m_targetFourthFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum - m_targetThirdFigureTextNum, true);
            }
        }
    }


    /// <summary>
    /// Adds a 0.1 s pause at each vertex before the next side.
    /// </summary>
    void InvokeAddStartMoveDot()
    {
        Invoke("AddStartMoveDot", 0.1f);
    }

    /// <summary>
    /// Advances the vertex step and asks SetMoveLine for a point; from step 2 up to the side count
    /// it starts the next side unless the length has run out. For a triangle, steps 2 and 3 trace
    /// sides 2 and 3, and step 4 ends the chain.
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
    /// Runs once the pen reaches the first vertex: hides the ruler and ball if present, shows the
    /// pen dot, creates a fresh polyline and starts tracing from step 0.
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
    /// A non-judging call shrinks the bar to (CurrentLenght - Length) × 0.5, the length left after
    /// this side, over the side's share of the draw time. A judging call compares the measured
    /// length with the perimeter: shorter shrinks the bar to 0 then calls SmallerThan, longer
    /// shrinks it to the excess and calls GreaterThan, equal marks the question correct and calls
    /// Equal.
    /// </summary>
    void RelativeTimeShrink(float CurrentLenght, float Length, bool IsFunction)
    {
        if (IsFunction)
        {
            if (CurrentLenght < m_perimeterNum)
            {
                m_currentTestIsCorrect = false;
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", 0, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "SmallerThan", "oncompletetarget", this.gameObject));
            }
            else if (CurrentLenght > m_perimeterNum)
            {
                m_currentTestIsCorrect = false;
                // The excess case is timed by the second side's share: sides 3, 4, 5 give 4/12 × 5
                // ≈ 1.67 s, GreaterThan follows at about 2.17 s, and Num 14 leaves scale 1.
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - m_perimeterNum) * 0.5f, "time", (float)m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.easeOutCubic));
                Invoke("GreaterThan", (float)m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime + 0.5f);

            }
            else
            {
                m_currentTestIsCorrect = true;
                // An exact length leaves a bar scale of 0.
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - m_perimeterNum) * 0.5f, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "Equal", "oncompletetarget", this.gameObject));
            }
        }
        else
        {
            iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - Length) * 0.5f, "time", Length / m_perimeterNum * m_drawLineTime, "easeType", iTween.EaseType.easeOutCubic));
        }

    }

    /// <summary>
    /// Too short: stops the trace and the pen, hides the numbers, breaks the monster's hover, moves
    /// it to x 3 after 1 s and down to the player's height after 2 s, and raises the ground after 2
    /// s before InvokeFinish.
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
        // Order 50 keeps the monster in front while it moves; InvokeFinish restores 7.
        m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 50;
        iTween.MoveTo(m_Monster, iTween.Hash("x", 3f, "time", 1, "delay", 1, "easeType", iTween.EaseType.easeOutCubic));
        iTween.MoveTo(m_Monster, iTween.Hash("y", p_player.transform.position.y, "time", 1, "delay", 2, "easeType", iTween.EaseType.easeOutCubic));
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Too long: freezes the polyline, hides the numbers, rotates the pen to 270 degrees and raises
    /// the ground after 2 s before InvokeFinish.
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
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));

        //规划线段黑点的距离不够距离调整线段位置
        if ((Num - m_perimeterNum) / 2 <= m_targetDotIst[0].transform.position.y - (-6f + m_Ground.GetComponent<SpriteRenderer>().bounds.size.y))
        {
            // Taken when half the excess is no more than the first vertex's height above -6 plus
            // the ground's height; the pen then moves to the ground's current top edge + 1.4 + the
            // bar's world width.
            iTween.MoveTo(m_measureLine, iTween.Hash("y", m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + 1.5f - 0.1f + m_blueLine.GetComponent<Renderer>().bounds.size.x, "time", 1, "delay", 2, "easeType", iTween.EaseType.easeOutCubic));
        }
    }

    /// <summary>
    /// Correct length: hides the pen dot and shows the equation after 1 s.
    /// </summary>
    void Equal()
    {
        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(false);
        Invoke("MoveTextGoToEquation", 1);
    }

    /// <summary>
    /// Reveals the formula with a 0.5 s fade-in after 1.5 s, brightens the shape and flies each
    /// side number and the answer to its slot at double size after 1 s; MeasureRight follows at 2.5
    /// s.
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
        iTween.MoveTo(m_targetFirstFigureText, iTween.Hash("position", m_targetFirstFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutQuad));
        iTween.ScaleTo(m_targetFirstFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeOutCubic));
        iTween.MoveTo(m_targetSecondFigureText, iTween.Hash("position", m_targetSecondFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutQuad));
        iTween.ScaleTo(m_targetSecondFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeOutCubic));
        iTween.MoveTo(m_targetThirdFigureText, iTween.Hash("position", m_targetThirdFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutQuad));
        iTween.ScaleTo(m_targetThirdFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeOutCubic));
        // Levels 0 and 1 carry the answer in m_measureFigure, level 2 in the typed-number text.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            iTween.MoveTo(m_measureFigure, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutQuad));
            iTween.ScaleTo(m_measureFigure, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeOutCubic));
        }
        else if (m_currentLevel == 2)
        {
            iTween.MoveTo(m_SelectTenText, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutQuad));
            iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeOutCubic));
        }
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.SetActive(true);
            iTween.MoveTo(m_targetFourthFigureText, iTween.Hash("position", m_targetFourthFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutQuad));
            iTween.ScaleTo(m_targetFourthFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeOutCubic));
        }
        Invoke("MeasureRight", 2.5f);
    }

    /// <summary>
    /// Dims the shape again, turns the numbers black and raises the ground before InvokeFinish.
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
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Splits the chosen tiles by the expected count (area, or volume for level type 2): with 12
    /// expected and 15 chosen, tiles 0–11 are correct and 12–14 extra; with 9 chosen all 9 are
    /// correct. The local Num hides the ruler field of the same name.
    /// </summary>
    void TidyRightTarget()
    {
        int Num = 0;
        if (m_LevelTypes[m_currentTest] == 1)
        {
            Num = m_AreaNum;
        }
        else if (m_LevelTypes[m_currentTest] == 2)
        {
            Num = m_VolumeNum;
        }
        if (m_buttonNumber > Num)
        {
            for (int i = 0; i < Num; ++i)
            {
                m_SelectTargetRightIst.Add(m_AreaOrVolumeSelectTargetIst[i]);
            }

            for (int i = Num; i < m_buttonNumber; ++i)
            {
                m_SelectTargetErrorIst.Add(m_AreaOrVolumeSelectTargetIst[i]);
            }

        }
        else
        {
            for (int i = 0; i < m_buttonNumber; ++i)
            {
                m_SelectTargetRightIst.Add(m_AreaOrVolumeSelectTargetIst[i]);
            }
        }
    }
    /// <summary>
    /// Target cells start half a cell (0.25) in from the outline's lower-left corner and fill rows
    /// as wide as the first side: a 4 by 3 shape gets 12 cells, 4 per row, 3 rows. The correct
    /// tiles then fly onto them.
    /// </summary>
    void MoveSelectTarget() //移动面积目标物
    {
        Vector3 TragetVector = new Vector3(m_measureTarget.transform.position.x - m_perimeterTarget.GetComponent<SpriteRenderer>().bounds.extents.x + 0.25f, m_measureTarget.transform.position.y - m_perimeterTarget.GetComponent<SpriteRenderer>().bounds.extents.y + 0.25f, 0);
        InitTargetDot(m_AreaNum, TragetVector, m_targetFirstFigureTextNum);
        MoveRightTargetList(m_SelectTargetRightIst, m_TargetDotIst);
    }


    /// <summary>
    /// Judges the chosen count against the expected area or volume and starts the matching outcome
    /// animation.
    /// </summary>
    void EndJudge()
    {
        Debug.Log("移动完成");
        int Num = 0;
        if (m_LevelTypes[m_currentTest] == 1)
        {
            Num = m_AreaNum;
        }
        else if (m_LevelTypes[m_currentTest] == 2)
        {
            Num = m_VolumeNum;
        }
        // Too many: flicker the extra tiles red, drop them beside the monster (their last tween
        // calls InvokeFinish) and raise the ground at once.
        if (m_buttonNumber > Num)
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
            this.ErrorFlicker(m_SelectTargetErrorIst);
            StartCoroutine(MoveErrorTargetList(m_SelectTargetErrorIst, 0.5f));
            iTween.MoveTo(m_Ground, iTween.Hash("y", -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 0, "easeType", iTween.EaseType.easeOutCubic));
        }
        else if (m_buttonNumber < Num)
        {
            // Too few, a typed 0 included: the monster breaks its hover and moves 3.5 right and
            // down to the player's height while the ground rises and calls InvokeFinish.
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
            iTween.MoveBy(m_Monster, iTween.Hash("x", 3.5f, "time", 1, "delay", 1, "easeType", iTween.EaseType.easeOutCubic));
            iTween.MoveTo(m_Monster, iTween.Hash("y", p_player.transform.position.y, "time", 1, "delay", 2, "easeType", iTween.EaseType.easeOutCubic));
            iTween.MoveTo(m_Ground, iTween.Hash("y", -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 2, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
        }
        else
        {
            // Exact: reveal the formula and fly both sides and the answer to their slots;
            // AreaMeasureRight follows at 2.5 s.
            m_currentTestIsCorrect = true;
            m_equation.SetActive(true);
            iTween.ColorFrom(m_equation, iTween.Hash("a", 0, "time", 0.5f, "delay", 1.5f));
            iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 1, "time", 0.1f));
            iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 1, "time", 0.1f));
            m_targetFirstFigureText.SetActive(true);
            m_targetSecondFigureText.SetActive(true);
            iTween.MoveTo(m_targetFirstFigureText, iTween.Hash("position", m_targetFirstFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutQuad));
            iTween.ScaleTo(m_targetFirstFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeOutCubic));
            iTween.MoveTo(m_targetSecondFigureText, iTween.Hash("position", m_targetSecondFigureTextDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutQuad));
            iTween.ScaleTo(m_targetSecondFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeOutCubic));
            // Operate types 1 and 3 hold the answer in m_measureFigure (from
            // ProduceMeasureFigure), type 2 in the typed-number text.
            if (m_OperateTypes[m_currentTest] == 1 || m_OperateTypes[m_currentTest] == 3)
            {
                iTween.MoveTo(m_measureFigure, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutQuad));
                iTween.ScaleTo(m_measureFigure, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeOutCubic));
            }
            else if (m_OperateTypes[m_currentTest] == 2)
            {
                iTween.MoveTo(m_SelectTenText, iTween.Hash("position", m_measureFigureDot.transform.position, "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutQuad));
                iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.easeOutCubic));
            }
            Invoke("AreaMeasureRight", 2.5f);
        }
    }

    /// <summary>
    /// End of a correct area answer: dims the shape, blackens the numbers, raises the ground after
    /// 0.5 s and then calls InvokeFinish.
    /// </summary>
    void AreaMeasureRight()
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
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Color(0f, 0f, 0f, 1f);
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Color(0f, 0f, 0f, 1f);
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.easeOutCubic, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Four queued colour tweens per tile flash its Enter sprite red, white, red, white at 0.1,
    /// 0.3, 0.5 and 0.7 s.
    /// </summary>
    void ErrorFlicker(List<GameObject> FlickerIst)
    {
        for (int i = 0; i < FlickerIst.Count; ++i)
        {
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", new Color(1f, 0.2f, 0.2f, 1f), "time", 0.1f, "delay", 0.1f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", Color.white, "time", 0.1f, "delay", 0.3f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", new Color(1f, 0.2f, 0.2f, 1f), "time", 0.1f, "delay", 0.5f));
            iTween.ColorTo(FlickerIst[i].transform.Find("Enter").gameObject, iTween.Hash("color", Color.white, "time", 0.1f, "delay", 0.7f));
        }
    }

    /// <summary>
    /// Common end of every outcome: the monster goes back to sorting order 7 and Finish runs 0.5 s
    /// later.
    /// </summary>
    void InvokeFinish()
    {
        m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 7;
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// Correct: m_currentTest advances and progress is reported as questions done / 7, so 3 done
    /// gives about 0.43. Wrong: m_currentTest stays, the beacon marks the spot and the status bar
    /// reports the failure.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float percentage = (float)(m_currentTest) / (float)m_maxTest;

            this.UpdatePlayerOnSuccess();
            this.UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            this.UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            this.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// The beacon goes to the pen for an over-long perimeter and to the monster otherwise, at y 0;
    /// it reads m_currentTest, which Finish leaves unchanged on failure.
    /// </summary>
    void FailedEffect()
    {
        if (m_LevelTypes[m_currentTest] == 0)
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
        else
        {
            p_beaconMiddle.transform.position = new Vector3(m_Monster.transform.position.x, 0, m_Monster.transform.position.z);
        }
    }

    /// <summary>
    /// Destroys everything built for one question and empties the per-question lists; the monster,
    /// ground, anchor holder and background are kept for the next build.
    /// </summary>
    void ClearALLTarget()
    {
        if (m_PerimeterFill != null)
        {
            Destroy(m_PerimeterFill);
        }
        if (m_PerimeterSelectButton != null)
        {
            Destroy(m_PerimeterSelectButton);
        }
        // The polyline exists only once tracing has started, detected through the VectorCanvas
        // object; its points are cleared and both it and the canvas are destroyed.
        if (GameObject.Find("VectorCanvas"))
        {
            m_line.points2.Clear();
            VectorLine.Destroy(ref m_line);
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
        // The lists still reference destroyed objects, so they are emptied before the rebuild
        // appends new ones.
        m_targetDotIst.Clear();
        m_selectButtonChildIst.Clear();
        m_AreaOrVolumeSelectTargetIst.Clear();
        m_SelectTypeIst.Clear();
        m_TargetDotIst.Clear();
        m_SelectTargetRightIst.Clear();
        m_SelectTargetErrorIst.Clear();
    }

    //重新开始
    protected override void NewTest()
    {
        // Tears down the question, resets the input and tracing flags, the digits and the measured
        // and expected values, hides the player, then rebuilds the scene for m_currentTest.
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
        m_IsAdd = false;
        m_IsAllowDoubleClick = false;
        m_ISNUMBERBUTTON = false;
        m_BACKSPACE = false;
        m_ISPREIMTER = false;
        m_ISAREA = false;
        m_ISVOLUME = false;
        Num = 0f;
        this.m_perimeterNum = 0f;
        this.m_AreaNum = 0;
        this.m_VolumeNum = 0;
        BuildSectionUI();
    }
}
