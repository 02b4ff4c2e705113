/*
 * Runs a perimeter exercise of seven tests: a triangle or quadrilateral with labelled side lengths
 * is shown, and the player gives a length. The length comes either from dragging a ball along a
 * ruler and then double-clicking or confirming, or from picking a tens digit and then a units
 * digit. Start loads the prefabs, sets fonts, rolls the per-test arrays and builds the first test;
 * BuildSectionUI rebuilds the scene for m_currentTest, and NewTest clears it through
 * ClearALLTarget first. Once a length is committed, the measuring line travels to the shape's
 * first vertex, and a chain of iTween callbacks (LineTween, AddStartMoveDot, RelativeTimeShrink)
 * traces each side while the blue bar shrinks by that side. Update draws the traced path through
 * SetMoveLine, and the last comparison ends in SmallerThan, GreaterThan or Equal, all of which
 * reach Finish, where only a correct answer advances m_currentTest.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;
using System.Reflection;

/// <summary>
/// Depends on members inherited from SectionManager: p_assetBundle, p_player, p_statusBar, p_redo,
/// p_iOSConfirmButton, p_beaconMiddle and p_blocked, plus the helpers BuildCommonUI,
/// ChangeiOSConfirmButton and the UpdatePlayer/UpdateStatusBar calls used in Finish.
/// </summary>
public class AAPPerimeterSelectManager : SectionManager
{
    public AAPPerimeterSelectManager()
    {
    }

    //测试的数量
    private int m_maxTest = 7;
    //划线的时间
    private float m_drawLineTime = 5;
    //生成单位字体的间距
    private float m_TextSpacing = 0.55f;
    //long按钮名字
    private GameObject m_buttonName;
    //保存点击长按钮的按钮数字
    private int m_buttonNumber;
    //保存一位按钮数字
    private int m_buttonOneNumber;
    //保存十位按钮数字
    private int m_buttonTenNumber;

    private bool m_ISNUMBERBUTTON;
    private bool m_BACKSPACE;
    private bool m_TYPEBUTTON;
    private bool m_ISPREIMTER;
    private bool m_ISAREA;
    private bool m_ISVOLUME;

    //当前正在按压的按钮
    private GameObject m_IsClickButton;
    //当前测量的值是多少
    private float Num;
    //显示当前哪个层级的题
    private int m_currentLevel;
    /// <summary>
    /// Index into every per-test array. Only Finish advances it, and only for a correct answer, so
    /// a wrong answer or a redo rebuilds the same test.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Written by the final comparison in RelativeTimeShrink (or cleared by a redo) and read by
    /// Finish to choose between success and failure.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions and RedoCurrentTest ignore input. It is set when a value is
    /// committed (double-click, tablet confirm or units digit) and cleared only by NewTest.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Each per-test array has m_maxTest entries indexed by m_currentTest. InitGameVariables writes
    /// 0 into every m_LevelTypes entry, so only the perimeter branches of the switches run.
    /// </summary>
    private int[] m_LevelTypes;           //level类型
    /// <summary>
    /// 1 selects the ruler path and 2 the digit-picker path in InvokeType; MoveTextGoToEquation and
    /// MeasureRight also accept 3 alongside 1.
    /// </summary>
    private int[] m_OperateTypes;         //要求类型
    /// <summary>
    /// Holds 3 or 4. It picks the template list, the equation layout, the number of vertices traced
    /// and whether a fourth side text exists.
    /// </summary>
    private int[] m_TargetTypes;          //三边形或者四边形
    /// <summary>
    /// Index into m_perimeterThreetypeIst or m_perimeterFourtypeIst. It is chosen so that
    /// neighbouring tests never hold the same index.
    /// </summary>
    private int[] m_Objects;             //变量，物体在预设里面的标记
    /// <summary>
    /// Candidate index for the reroll loop in InitGameVariables.
    /// </summary>
    private int m_ObjectsTemp;

    /// <summary>
    /// Set to 1 when InvokeType builds the ruler path; OnGUI listens for double-clicks only while
    /// it is 1.
    /// </summary>
    private int m_CurrentOperateTypes;

    //关卡物体
    private bool m_addLine;
    /// <summary>
    /// Cleared by SmallerThan, which freezes SetMoveLine drawing and stops AddStartMoveDot from
    /// starting further sides.
    /// </summary>
    private bool m_IsLessLine = true;       //是否大于，小于等于时，等于不划线
    /// <summary>
    /// Set by MeasureLineMoveAfter once the vector line exists; GreaterThan clears it, leaving the
    /// outline as drawn.
    /// </summary>
    private bool m_IsLine;  //这条线是不是属于物体
    /// <summary>
    /// Raised by AddStartMoveDot each time a vertex is reached; SetMoveLine consumes it on the next
    /// frame by appending one point.
    /// </summary>
    private bool m_IsAdd;
    /// <summary>
    /// When set, SetMoveLine drops the first point right after duplicating the start point, then
    /// clears the flag.
    /// </summary>
    private bool m_IsRepeat;                 //最后一个线段去掉

    //*****************双击*********************
    private bool m_IsMDoubleClick;//是否启用双击事件
    /// <summary>
    /// Set by DoubleClickAfter so that OnGUI ignores further double-clicks for the rest of the
    /// test.
    /// </summary>
    private bool m_IsAllowDoubleClick; //存储是否能够使用双击
    /// <summary>
    /// Digit-picker stage: false means the next press is read as the tens digit, true as the units
    /// digit. ButtonClick sets it after the tens pick, and ClickBackspace and NewTest clear it.
    /// </summary>
    private bool m_IsStartOneNum;//是否双击作标尺
    private bool m_IsStartTenNum;//双击后是否完成，可以开始一个一个选择
    //*********************************

    //*****************点击小棒十位*********************
    private bool m_IsBUTTON;//是否按下小按钮
    private bool m_IsBACKSPACE;//是否按下退格键
    //*********************************

    private GameObject m_fixRulerPrefab;                    //固定标尺
    private GameObject m_MonsterPrefab;                   //小精灵预制体
    private GameObject m_MonsterTweenPrefab;              //小精灵动画
    private GameObject m_measureBallPrefab;                 //测量球
    private GameObject m_measureLinePrefab;                 //测量线
    private GameObject m_GroundPrefab;                      //地面
    private GameObject m_perimeterFunctionGotPrefab;        //周长功能获取器
    private GameObject m_perimeterQuadrilateralPrefab;      //周长四边形物体
    private GameObject m_perimeterTrilateralPrefab;         //周长三边形物体
    private GameObject m_perimeterMoveTextMeShPrefab;       //动态字体
    private GameObject m_PerimeterTenFillPrefab;            //十位栏预制体
    private GameObject m_PerimeterTenSelectButtonPrefab;    //十位选择框预制体
    private GameObject m_EquationTypePrefab;                //算式类型预制体
    private GameObject m_TopPanelPrefab;                     //顶部题目栏预制体

    private GameObject m_EquationType;                        //加式减式切换
    private GameObject m_perimeterGround;                     //周长地面
    private GameObject m_perimeterFunctionGot;                //周长功能获取器
    private GameObject m_fixRuler;                            //固定标尺
    private GameObject m_Monster;                             //小精灵
    private GameObject m_measureLine;                         //标尺线
    private GameObject m_measureBall;                         //测量球
    private GameObject m_perimeterBlackDot;                    //当前选择物体的黑点
    private GameObject m_perimeterRegion;                     //当前选择物体的颜色
    private GameObject m_perimeterFigure;                     //当前选择物体的颜色

    //当前选择题目的物体
    private GameObject m_perimeterTarget;


    private GameObject m_ball;                                //球
    private GameObject m_blueLine;                             //线
    /// <summary>
    /// Label above the ball; RefreshMeasureBallstatus writes the rounded reading into it while
    /// dragging.
    /// </summary>
    private GameObject m_fixRulerText;                        //测量球上面的字体
    private GameObject m_PerimeterSelectButton;                //十位选择框
    private GameObject m_PerimeterFill;                       //十位的栏
    private GameObject m_SelectOneText;                       //一位字体
    private GameObject m_SelectTenText;                       //十位字体
    private GameObject m_textParent;                          //单位，值
    private GameObject m_selectButtonManager;                 //按钮管理
    private GameObject m_buttonText;                        //单位
    private GameObject m_buttonArrows;                        //箭头
    private GameObject m_buttonBackspace;                     //退格
    private GameObject m_tenFillLift;                         //栏左边的
    private GameObject m_tenFillRight;                        //栏右边的

    private GameObject m_Ground;
    private GameObject m_TopPanel;                            //顶部题目栏
    private GameObject m_TopPanelType;                        //顶部题目栏种类
    private GameObject m_equation;                  //算式

    private GameObject m_measureTarget;                       //测量物
    private GameObject m_measureFigure;                       //测量线的值
    private GameObject m_targetFirstFigureText;               //目标值中第一个值
    private GameObject m_targetSecondFigureText;              //目标值中第二个值
    private GameObject m_targetThirdFigureText;               //目标值中第三个值
    private GameObject m_targetFourthFigureText;              //目标值中第四个值

    private float m_targetFirstFigureTextNum;                 //目标值中第一个值
    private float m_targetSecondFigureTextNum;                //目标值中第二个值
    private float m_targetThirdFigureTextNum;                 //目标值中第三个值
    private float m_targetFourthFigureTextNum;                 //目标值中第四个值
    private float m_perimeterNum;                             //目标值相加的和，即为需要达到目标值
    private GameObject m_measureFigureDot;                    //测量目标值的目的点
    private GameObject m_targetFirstFigureTextDot;            //第一个值的目的点
    private GameObject m_targetSecondFigureTextDot;           //第二个值的目的点
    private GameObject m_targetThirdFigureTextDot;            //第三个值的目的点
    private GameObject m_targetFourthFigureTextDot;            //第四个值的目的点
    private GameObject m_FillGoalDot;                         //输入框的目的点
    private GameObject m_SelectButtonGoalDot;                 //选择框的目的点
    private GameObject m_TargetGoalDot;                       //角落目标的目的点
    private GameObject m_AreaSelectButtonGoalDot;              //切换到面积选择器的目的点
    private GameObject m_VolumeSelectButtonGoalDot;            //切换到容积选择器的目的点
    private GameObject m_TypeSelectButtonGoalDot;              //切换到更换题型目的点
    private GameObject m_FixRulerGoalDot;                     //固定标尺块的目的点
    private GameObject m_TopPanelGoalDot;                      //顶部题目栏的目的点

    private GameObject m_BackGroundPrefab;                  //背景图预制体
    private GameObject m_BackGround;                        //背景图

    private GameObject m_BackGroundTop;




    /// <summary>
    /// Vertex transforms of the current target in child order; index 0 is where the traced outline
    /// starts and ends. InitMeasureTarget appends to it, so ClearALLTarget has to empty it before
    /// the next build.
    /// </summary>
    private List<Transform> m_targetDotIst = new List<Transform>();                       //物体中的点
    /// <summary>
    /// Shape templates taken from the prefab's children in InitAllfont; m_Objects indexes into
    /// these two lists.
    /// </summary>
    private List<GameObject> m_perimeterThreetypeIst = new List<GameObject>();
    private List<GameObject> m_perimeterFourtypeIst = new List<GameObject>();
    /// <summary>
    /// Created in SetLine once the measuring line reaches the first vertex; its points are kept in
    /// this object's local space.
    /// </summary>
    private VectorLine m_line;
    /// <summary>
    /// Number buttons in child order; only the first four are opened for the tens pick.
    /// </summary>
    private List<Transform> m_selectButtonChildIst = new List<Transform>();
    /// <summary>
    /// Animation frames handed to the monster's SpriteAnimator.
    /// </summary>
    private List<GameObject> m_MonsterTweenIst = new List<GameObject>();

    //线的颜色
    private Color32 m_LineColor = new Color32(228, 0, 255, 255);
    //当前题目颜色
    private Color32 m_VolumeTragetColor = new Color32(228, 0, 255, 255);
    //制定题目类型颜色
    private Color32 m_TopPanelTypeColor = new Color32(60, 120, 210, 255);



    /// <summary>
    /// Order matters. InitAllfont reads the level and fills the template lists that
    /// InitGameVariables draws from, and BuildSectionUI needs m_perimeterFunctionGot and m_Ground,
    /// which InitBackGround creates.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        m_currentTest = 0;
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        InitBackGround();
        BuildSectionUI();

    }

    /// <summary>
    /// While the ruler is still in use (no double-click or confirm yet), holding the left button
    /// refreshes the reading from the ball's position; releasing eases the ball toward the nearest
    /// whole unit.
    /// </summary>
    void Update()
    {
        if (p_blocked)
        {
            return;
        }

        //测量球初始化状态
        if (m_IsMDoubleClick == false && m_measureBall)
        {
            if (Input.GetMouseButton(0))
            {
                RefreshMeasureBallstatus();
            }
            else
            {
                // The target x is -6.25 + round(Num) × 0.5; Num 9.6 rounds to 10 and targets
                // -1.25. Lerp by 0.5 halves the remaining gap each frame instead of jumping.
                m_measureBall.transform.position = new Vector3(Mathf.Lerp(m_measureBall.transform.position.x, (-6.25f + Mathf.RoundToInt(Num) * 0.5f), 0.5f), m_measureBall.transform.position.y, m_measureBall.transform.position.z);
                // (x + 6.25) / 0.5 × 0.5 equals x + 6.25, the same 0.5-units-per-unit scale
                // RefreshMeasureBallstatus uses; at x = -1.25 the scale is 5.
                m_blueLine.transform.localScale = new Vector3((m_measureBall.transform.position.x + 6.25f) / 0.5f * 0.5f, 1f, 1f);
            }
        }
        // Called every unblocked frame; it does nothing until m_IsLine is set.
        SetMoveLine();
    }


    /// <summary>
    /// 求线长度
    /// </summary>
    private void SetMoveLine()
    {
        // Traces the outline while the measuring line's tip moves. The tip is converted into this
        // object's local space to match the drawTransform set in SetLine.
        if (m_IsLine && m_IsLessLine)
        {
            Vector3 chartScreenPos = base.transform.InverseTransformPoint(m_measureLine.transform.position);
            // A vertex point is appended once per m_IsAdd signal, and only until m_addLine
            // latches.
            if (m_IsAdd && !m_addLine)
            {
                m_line.points2.Add(chartScreenPos);
                // The first signal duplicates the start point, giving a fixed anchor plus a moving
                // end point.
                if (m_line.points2.Count == 1)
                {
                    m_line.points2.Add(chartScreenPos);
                    if (m_IsRepeat)
                    {
                        m_line.points2.Remove(m_line.points2[0]);
                        m_IsRepeat = false;
                    }
                }
                else
                {
                    // For a triangle m_linePosCound is 4: start, two corners and the moving end.
                    // Once it is reached no more points are added, and the closing side only drags
                    // the end point back to the start.
                    if (m_line.points2.Count == m_linePosCound)
                    {
                        m_addLine = true;
                    }
                }
                m_IsAdd = false;
            }

            if (m_line.points2.Count >= 2)
            {
                // The newest point follows the tip every frame, which animates the side being
                // drawn.
                m_line.points2[m_line.points2.Count - 1] = chartScreenPos;
                m_line.Draw();
            }

            // Vectrosity's canvas is looked up each frame and switched to world space on the
            // Default sorting layer at order 15, so it sorts against the sprites.
            if (GameObject.Find("VectorCanvas") != null)
            {
                GameObject go = GameObject.Find("VectorCanvas");
                go.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                go.GetComponent<Canvas>().sortingLayerName = "Default";
                go.GetComponent<Canvas>().sortingOrder = 15;
            }
        }
    }
    /// <summary>
    /// Loads the prefab templates by asset name. Later steps modify these templates and instantiate
    /// them, so this must run before InitAllfont.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_perimeterMoveTextMeShPrefab = p_assetBundle.LoadAsset<GameObject>("MeasuringPerimeterTextMesh");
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

        //背景图
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_052101");
    }

    /// <summary>
    /// Writes the default Chinese font and its material into the prefab templates themselves, so
    /// every later Instantiate inherits them. It also reads the current level and collects each
    /// shape template into the lists that InitGameVariables and InitMeasureTarget index.
    /// </summary>
    private void InitAllfont()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        foreach (Transform go in m_perimeterTrilateralPrefab.transform)
        {
            foreach (Transform text in go.Find("Figure"))
            {
                text.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
                text.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            }
            m_perimeterThreetypeIst.Add(go.gameObject);
        }
        foreach (Transform go in m_perimeterQuadrilateralPrefab.transform)
        {
            foreach (Transform text in go.Find("Figure"))
            {
                text.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
                text.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            }
            m_perimeterFourtypeIst.Add(go.gameObject);
        }
        m_perimeterMoveTextMeShPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_perimeterMoveTextMeShPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_measureBallPrefab.transform.Find("FixRulerText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_measureBallPrefab.transform.Find("FixRulerText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        foreach (Transform text in m_fixRulerPrefab.transform.Find("Figure"))
        {
            text.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            text.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        foreach (Transform text in m_PerimeterTenSelectButtonPrefab.transform.Find("ButtonManager"))
        {
            text.Find("Number").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            text.Find("Number").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        m_PerimeterTenSelectButtonPrefab.transform.Find("UnitText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_PerimeterTenSelectButtonPrefab.transform.Find("UnitText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_TopPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TopPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TopPanelPrefab.transform.Find("TypeText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TopPanelPrefab.transform.Find("TypeText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Rolls the whole run at the start. Level 0 gives ruler tests on triangles, level 1 ruler
    /// tests on quadrilaterals, and level 2 digit-picker tests with a random shape kind; any other
    /// level is only logged.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_LevelTypes = new int[m_maxTest];
        m_OperateTypes = new int[m_maxTest];
        m_Objects = new int[m_maxTest];
        m_TargetTypes = new int[m_maxTest];

        bool X = false;
        for (int i = 0; i < m_maxTest; i++)
        {
            m_LevelTypes[i] = 0;
            //根据传的数值初始化当前是什么类型
            if (m_currentLevel == 0)//测量类型
            {
                m_OperateTypes[i] = 1;
                m_TargetTypes[i] = 3;            //三边形
            }
            else if (m_currentLevel == 1)//已知变量类型
            {
                m_OperateTypes[i] = 1;
                m_TargetTypes[i] = 4;            //四边形
            }
            else if (m_currentLevel == 2)//可变f方程
            {
                m_OperateTypes[i] = 2;
                // Integer Random.Range excludes the upper bound, so this yields 3 or 4.
                m_TargetTypes[i] = Random.Range(3, 5);
            }
            else
            {
                Debug.Log("超出挂卡选择");
            }

            X = true;
            // Rerolls until the index differs from the previous test's; the first test accepts any
            // roll.
            while (X)
            {
                if (m_TargetTypes[i] == 3)
                {
                    m_ObjectsTemp = Random.Range(0, m_perimeterThreetypeIst.Count);
                }
                else if (m_TargetTypes[i] == 4)
                {
                    m_ObjectsTemp = Random.Range(0, m_perimeterFourtypeIst.Count);
                }
                if (i == 0)
                {
                    m_Objects[i] = m_ObjectsTemp;
                    X = false;

                }
                else if (i > 0)
                {
                    if (m_Objects[i - 1] != m_ObjectsTemp)
                    {
                        m_Objects[i] = m_ObjectsTemp;
                        X = false;
                    }
                }



            }
        }

        
    }


    /// <summary>
    /// 改变背景
    /// </summary>
    /// <param name="BG"></param>
    private void ChangeBackGround(GameObject BG)
    {
        float screenHeight = 6f;
        // Reuses the scene object named Background and only swaps its sprite, keeping it at
        // sorting order 0.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        // An optional Top child in the background prefab becomes an overlay at sorting order 90,
        // drawn above anything with a lower order.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // A local y of 6 minus half the overlay's height puts its top edge at y = 6 in the
            // Background's space.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }


    /// <summary>
    /// 初始化地图
    /// </summary>
    private void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);
        float screenHeight = 6f;
        // Puts the status bar's top edge at y = 6.
        p_statusBar.transform.position = new Vector3(0, screenHeight - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);
        // Each child of the tween prefab is one frame of the monster's animation.
        foreach (Transform t in m_MonsterTweenPrefab.transform)
        {
            m_MonsterTweenIst.Add(t.gameObject);
        }
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "PerimeterGround";
        // y = -6 + halfHeight - 1.5 puts the ground's bottom edge at -7.5, 1.5 below -6.
        // SmallerThan, GreaterThan and MeasureRight later raise it by those 1.5 units, and that
        // tween ends in InvokeFinish.
        m_Ground.transform.localPosition = new Vector3(0, -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y - 1.5f, 0);

        // Container for the goal dots and for the equation dots made in InitEquationDot.
        m_perimeterFunctionGot = Instantiate(m_perimeterFunctionGotPrefab);
        m_perimeterFunctionGot.name = "PerimeterFunctionGot";
        m_perimeterFunctionGot.transform.position = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 初始化目的点
    /// </summary>
    private void InitPritAndAllDot()
    {
        // The goal dots are looked up while m_currentTest is 0 and then reused; they live on
        // m_perimeterFunctionGot, which is never cleared, and later calls only reposition them.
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
        // Level type 0 (perimeter) centres the target above the tools; any other type would put it
        // to the left.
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
        m_TypeSelectButtonGoalDot.transform.position = new Vector3(5, -3.5f, 0);
        m_AreaSelectButtonGoalDot.transform.position = new Vector3(2, -1f, 0);
        m_VolumeSelectButtonGoalDot.transform.position = new Vector3(1.5f, -1.5f, 0f);
        m_TopPanelGoalDot.transform.position = new Vector3(0, 4.5f, 0);
    }

    /// <summary>
    /// InitPritAndAllDot must run early because the top panel, target, ruler, fill and selector are
    /// placed on its goal dots. The player is placed last, relative to the ground position that
    /// InvokeType has just reset.
    /// </summary>
    protected override void BuildSectionUI()
    {
        InitPlayer();
        InitGroup();
        InitPritAndAllDot();
        InitEquation(new Vector3(0, -2.5f, 0));
        // The equation stays hidden until MoveTextGoToEquation reveals it after a correct answer.
        m_equation.SetActive(false);
        InitTopPanel();
        InvokeType();
        // The player goes to x = -8, at y = ground y + player's half height + 1.5.
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y + 1.5f, 0);
    }

    /// <summary>
    /// 根据题型初始化
    /// </summary>
    private void InvokeType()
    {
        //根据随机数值初始化当前是什么类型
        switch (m_LevelTypes[m_currentTest])
        {
            case 0://如果是周长
                // Puts the ground back at its lowered position, because every ending of the
                // previous test tweened it up.
                m_Ground.transform.localPosition = new Vector3(0, -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y - 1.5f, 0);
                if (m_TargetTypes[m_currentTest] == 3)
                {
                    // m_countDotCound bounds which vertex counts start another side in
                    // AddStartMoveDot, and m_linePosCound is the point count at which SetMoveLine
                    // stops adding: 4 for three sides, 5 for four.
                    m_countDotCound = 4;
                    m_linePosCound = 4;
                }
                else if (m_TargetTypes[m_currentTest] == 4)
                {
                    m_countDotCound = 5;
                    m_linePosCound = 5;
                }
                if (m_OperateTypes[m_currentTest] == 1)//测量器类型
                {
                    // Ruler path. Build order matters: the ball creates m_fixRulerText, which the
                    // measured-value text is parented to, and the target must exist before the
                    // monster and the side texts are placed on it.
                    InitFixRuler();
                    m_fixRuler.SetActive(true);
                    iTween.ColorTo(m_fixRuler, iTween.Hash("a", 1f, "time", 0));
                    InitMeasureBall();
                    // The measuring line starts at the ruler's left end, where the ball's zero is;
                    // size 0 leaves the blue bar at its prefab scale.
                    InitLine(new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z), 0);
                    InitMeasureTarget();
                    InitMonster();
                    InitLength_Of_A_Side_Text();
                    m_measureFigure.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
                    // Enables the double-click listener in OnGUI.
                    m_CurrentOperateTypes = 1;
                }
                else if (m_OperateTypes[m_currentTest] == 2)//可变f方程类型
                {
                    // Digit-picker path: the ruler and ball are not built, so ButtonClick shows
                    // the typed number instead of a ruler reading.
                    InitMeasureTarget();
                    InitMonster();
                    InitLength_Of_A_Side_Text();
                    InitFill();
                    InitSelectButton();
                }
                break;
            // Area and volume build nothing here.
            case 1://如果是面积
                break;
            case 2://如果是体积
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// 初始化玩家
    /// </summary>
    private void InitPlayer()
    {
        // The player stays hidden until Finish shows it for the result.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
    }


    /// <summary>
    /// 初始化分组
    /// </summary>
    private void InitGroup()
    {
        // Parent for every text moved out of the target; destroying it in ClearALLTarget removes
        // all of them.
        m_textParent = new GameObject("TextParent");
    }


    /// <summary>
    /// 初始化小精灵
    /// </summary>
    private void InitMonster()
    {
        // The monster is created once and reused across tests; ClearALLTarget does not destroy it.
        if (m_Monster == null)
        {
            m_Monster = Instantiate(m_MonsterPrefab);
            m_Monster.name = "Monster";
        }

        m_Monster.transform.position = m_measureTarget.transform.position;
        m_Monster.AddComponent<SpriteAnimator>();
        // Copies the frames collected in InitBackGround into the animator.
        m_Monster.GetComponent<SpriteAnimator>().sprites = new Sprite[m_MonsterTweenIst.Count];
        for (int i = 0; i < m_MonsterTweenIst.Count; i++)
        {
            m_Monster.GetComponent<SpriteAnimator>().sprites[i] = m_MonsterTweenIst[i].GetComponent<SpriteRenderer>().sprite;
        }
        m_Monster.GetComponent<SpriteAnimator>().framesPerSecond = 25;
        m_Monster.GetComponent<SpriteAnimator>().totalCycles = -1;
        m_Monster.GetComponent<SpriteAnimator>().enableAnimation = true;
        // Starts the hover loop around the target.
        MonsterFly();

    }

    /// <summary>
    /// 小精灵飞舞几何文字
    /// </summary>
    private void MonsterFly()
    {
        // Moves to a random point within ±0.1 of the target at 0.05 units per second, so a leg of
        // up to about 0.14 units lasts up to about 2.8 s; oncomplete hands over to
        // MonsterFlyGetBack.
        iTween.MoveTo(m_Monster, iTween.Hash("x", (m_measureTarget.transform.position.x + Random.Range(-0.1f, 0.1f)), "y", (m_measureTarget.transform.position.y + Random.Range(-0.1f, 0.1f)), "speed", 0.05f, "easetype", iTween.EaseType.linear, "oncomplete", "MonsterFlyGetBack", "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// 小精灵飞回原位
    /// </summary>
    private void MonsterFlyGetBack()
    {
        // Returns to the target's centre and calls MonsterFly again. The two callbacks loop until
        // iTween.Stop, as in SmallerThan, breaks the chain.
        iTween.MoveTo(m_Monster, iTween.Hash("position", (m_measureTarget.transform.position), "speed", 0.05f, "easetype", iTween.EaseType.linear, "oncomplete", "MonsterFly", "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// 初始化顶部题目栏
    /// </summary>
    private void InitTopPanel()
    {
        // A new panel is instantiated for each test and destroyed by ClearALLTarget.
        m_TopPanel = Instantiate(m_TopPanelPrefab);
        m_TopPanel.name = "TopPanel";
        m_TopPanel.transform.position = m_TopPanelGoalDot.transform.position;
        m_TopPanel.transform.Find("Text").localPosition = new Vector3(-0.5f, 0, 0);
        m_TopPanel.transform.Find("Text").GetComponent<TextMesh>().text = "计算目标物体的";

        m_TopPanelType = m_TopPanel.transform.Find("TypeText").gameObject;
        m_TopPanelType.transform.localPosition = new Vector3(1.75f, 0, 0);
        // The type text follows the level type; any other value keeps the prefab's text.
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
        // The highlight colour is applied only for operate type 3.
        if (m_OperateTypes[m_currentTest] == 3)
        {
            m_TopPanelType.GetComponent<TextMesh>().color = m_TopPanelTypeColor;
        }
    }

    /// <summary>
    /// 初始化等式
    /// </summary>
    /// <param name="Pos"></param>
    private void InitEquation(Vector3 Pos)
    {
        // Chooses the equation child by level type and, for perimeter, by side count;
        // InitEquationDot then lays out the dots around it.
        m_EquationType = Instantiate(m_EquationTypePrefab);
        m_EquationType.name = "EquationType";
        m_EquationType.transform.position = Pos;
        //根据随机数值初始化当前是什么类型
        switch (m_LevelTypes[m_currentTest])
        {
            case 0://如果是周长
                if (m_TargetTypes[m_currentTest] == 3)
                {
                    m_equation = m_EquationType.transform.Find("TrilateralEquation").gameObject;
                }
                else if (m_TargetTypes[m_currentTest] == 4)
                {
                    m_equation = m_EquationType.transform.Find("QuadrilateralEquation").gameObject;
                }
                break;
            case 1://如果是面积
                m_equation = m_EquationType.transform.Find("AreaEquation").gameObject;
                break;
            case 2://如果是体积
                m_equation = m_EquationType.transform.Find("VolumeEquation").gameObject;
                break;
            default:
                break;
        }
        InitEquationDot();
    }

    /// <summary>
    /// 初始化等式目的点
    /// </summary>
    private void InitEquationDot()
    {
        // Creates fresh dots under m_perimeterFunctionGot, 2 units apart on the equation's row.
        // For three sides, relative to the equation, the sides go to -3, -1 and +1 and the
        // measured value to +3; for four sides they go to -4, -2, 0 and +2, with the measured
        // value at +4.
        switch (m_LevelTypes[m_currentTest])
        {
            case 0://如果是周长
                //创建目的点
                m_measureFigureDot = new GameObject("MeasureFigureDot");
                m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
                m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
                m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetThirdFigureTextDot = new GameObject("TargetThirdFigureDot");
                m_targetThirdFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                //初始化目的点位置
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
                    m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 0, m_equation.transform.position.y, m_equation.transform.position.z);
                    m_targetFourthFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 2, m_equation.transform.position.y, m_equation.transform.position.z);
                }
                break;
            // Area layout: two values at -2 and 0 and the result at +2.
            case 1://如果是面积
                //创建目的点
                m_measureFigureDot = new GameObject("MeasureFigureDot");
                m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
                m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
                m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                //初始化目的点位置
                m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 2, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 2, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 0, m_equation.transform.position.y, m_equation.transform.position.z);


                break;
            // Volume layout: three values at -3, -1 and +1 and the result at +3.
            case 2://如果是体积
                //创建目的点
                m_measureFigureDot = new GameObject("MeasureFigureDot");
                m_measureFigureDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetFirstFigureTextDot = new GameObject("TargetFirstFigureDot");
                m_targetFirstFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetSecondFigureTextDot = new GameObject("TargetSecondFigureDot");
                m_targetSecondFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                m_targetThirdFigureTextDot = new GameObject("TargetThirdFigureDot");
                m_targetThirdFigureTextDot.transform.parent = m_perimeterFunctionGot.transform;
                //初始化目的点位置
                m_measureFigureDot.transform.position = new Vector3(m_equation.transform.position.x + 3, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetFirstFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 3, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetSecondFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x - 1, m_equation.transform.position.y, m_equation.transform.position.z);
                m_targetThirdFigureTextDot.transform.position = new Vector3(m_equation.transform.position.x + 1, m_equation.transform.position.y, m_equation.transform.position.z);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 初始化填
    /// </summary>
    private void InitFill()
    {
        // Tens-stage appearance: the left slot is shown and the right slot's Show child is hidden.
        // ButtonClick flips both after the tens pick, and ClickBackspace flips them back.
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
    /// 初始化选择器
    /// </summary>
    private void InitSelectButton()
    {
        m_PerimeterSelectButton = Instantiate(m_PerimeterTenSelectButtonPrefab);
        m_PerimeterSelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
        m_PerimeterSelectButton.name = "SelectButton";
        m_selectButtonManager = m_PerimeterSelectButton.transform.Find("ButtonManager").gameObject;
        // Every button starts dimmed to half alpha, with its number at sorting order 10, and is
        // collected in child order.
        foreach (Transform t in m_selectButtonManager.transform)
        {
            iTween.ColorTo(t.gameObject, iTween.Hash("a", 0.5f, "time", 0));
            t.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
            m_selectButtonChildIst.Add(t);
        }
        // Only the first four buttons are made opaque and given a 0.8 × 0.75 collider and an
        // OnMouseAction if missing; these are the ones opened for the tens pick.
        for (int i = 0; i < 4; i++)
        {
            iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0)); ;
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
        // The backspace gets its mouse handler now but stays hidden until a tens digit is chosen.
        m_buttonBackspace.AddComponent<OnMouseAction>();
        m_buttonText.GetComponent<TextMesh>().text = "十位";
        // The arrow sits under the tens slot at x -0.3; the units stage moves it to +0.3.
        m_buttonArrows.transform.localPosition = new Vector3(-0.3f, -0.91f, 0);
        m_buttonBackspace.SetActive(false);
    }

    /// <summary>
    /// 初始化固定标尺
    /// </summary>
    private void InitFixRuler()
    {
        m_fixRuler = Instantiate(m_fixRulerPrefab);
        m_fixRuler.transform.position = m_FixRulerGoalDot.transform.position;
        m_fixRuler.name = "FixRuler";
    }

    /// <summary>
    /// 初始化物体边长文字
    /// </summary>
    private void InitLength_Of_A_Side_Text()
    {
        // Only the ruler path has a measured-value text. It rides on the ball's label at font size
        // 35 until DoubleClickAfter detaches it.
        if (m_fixRuler)
        {
            m_measureFigure = Instantiate(m_perimeterMoveTextMeShPrefab);
            m_measureFigure.SetActive(false);
            m_measureFigure.transform.parent = m_fixRulerText.transform;
            m_measureFigure.transform.localPosition = Vector3.zero;

            m_measureFigure.GetComponent<TextMesh>().fontSize = 35;
        }
        // Each side label is duplicated as a hidden, movable copy at the original's position. The
        // copy is tinted blue and takes its number from the target's own label, and these copies
        // are the ones that later fly into the equation.
        m_targetFirstFigureText = Instantiate(m_perimeterMoveTextMeShPrefab);
        m_targetFirstFigureText.SetActive(false);
        m_targetFirstFigureText.name = "FirstFigure";
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Vector4(0.22f, 0.47f, 0.82f, 1);
        m_targetFirstFigureText.transform.parent = m_perimeterFigure.transform.Find("FirstFigure");
        m_targetFirstFigureText.transform.localPosition = Vector3.zero;
        m_targetFirstFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetFirstFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FirstFigure").GetComponent<TextMesh>().text;
        // int.Parse throws if the label is not a whole number, so shape templates have to carry
        // integer side lengths.
        m_targetFirstFigureTextNum = int.Parse(m_targetFirstFigureText.GetComponent<TextMesh>().text);

        m_targetSecondFigureText = Instantiate(m_perimeterMoveTextMeShPrefab);
        m_targetSecondFigureText.SetActive(false);
        m_targetSecondFigureText.name = "SecondFigure";
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Vector4(0.22f, 0.47f, 0.82f, 1);
        m_targetSecondFigureText.transform.parent = m_perimeterFigure.transform.Find("SecondFigure");
        m_targetSecondFigureText.transform.localPosition = Vector3.zero;
        m_targetSecondFigureText.GetComponent<TextMesh>().fontSize = 35;
        m_targetSecondFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("SecondFigure").GetComponent<TextMesh>().text;
        m_targetSecondFigureTextNum = int.Parse(m_targetSecondFigureText.GetComponent<TextMesh>().text);
        m_targetThirdFigureText = Instantiate(m_perimeterMoveTextMeShPrefab);
        m_targetThirdFigureText.SetActive(false);
        m_targetThirdFigureText.name = "ThirdFigure";
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Vector4(0.22f, 0.47f, 0.82f, 1);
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
            m_targetFourthFigureText.GetComponent<TextMesh>().color = new Vector4(0.22f, 0.47f, 0.82f, 1);
            m_targetFourthFigureText.transform.parent = m_perimeterFigure.transform.Find("FourthFigure");
            m_targetFourthFigureText.transform.localPosition = Vector3.zero;
            m_targetFourthFigureText.GetComponent<TextMesh>().fontSize = 35;
            m_targetFourthFigureText.GetComponent<TextMesh>().text = m_perimeterFigure.transform.Find("FourthFigure").GetComponent<TextMesh>().text;
            m_targetFourthFigureTextNum = int.Parse(m_targetFourthFigureText.GetComponent<TextMesh>().text);
        }
        // m_perimeterNum is the total the reading is compared against; sides 3, 4 and 5 give 12.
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
    /// 初始化测量球
    /// </summary>
    private void InitMeasureBall()
    {
        m_measureBall = Instantiate(m_measureBallPrefab);
        m_measureBall.name = "MeasureBall";
        m_ball = m_measureBall.transform.Find("Ball").gameObject;
        // Starts at the ruler's left end, 6.25 units left of its centre, which
        // RefreshMeasureBallstatus reads as 0.
        m_measureBall.transform.position = new Vector3(m_fixRuler.transform.position.x - 6.25f, m_fixRuler.transform.position.y, m_fixRuler.transform.position.z);
        // The drag component's type comes either from an assembly stored as a TextAsset in the
        // bundle, named after the current unit of the current grade, or is looked up by name with
        // Type.GetType.
        if (ResourceManager.Instance.loadFromAssembly)
        {
            string assemblyName = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
            TextAsset assemblyData = p_assetBundle.LoadAsset<TextAsset>(assemblyName);
            Assembly assembly = Assembly.Load(assemblyData.bytes);
            m_measureBall.AddComponent(assembly.GetType("PerimeterMouseClickTran"));
        }
        else
        {
            m_measureBall.AddComponent(System.Type.GetType("PerimeterMouseClickTran"));
        }
        m_measureBall.GetComponent<PerimeterMouseClickTran>().Max = -1f;
        m_measureBall.GetComponent<PerimeterMouseClickTran>().Min = -5f;
        m_measureBall.GetComponent<PerimeterMouseClickTran>().yLock = false;
        m_fixRulerText = m_measureBall.transform.Find("FixRulerText").gameObject;
        // Num is 0 at start and after NewTest, so the label starts at 0.
        m_fixRulerText.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
    }
    /// <summary>
    /// 初始化线
    /// </summary>
    /// <param name="Pos"></param>
    /// <param name="Size"></param>
    private void InitLine(Vector3 Pos, float Size)
    {
        // Size is in units of length; the blue bar's x scale is Size × 0.5, so 24 gives 12.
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
    /// 初始化测量目标物体
    /// </summary>
    private void InitMeasureTarget()
    {
        // Clones the template rolled for this test and places it on m_TargetGoalDot.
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
            if (m_measureTarget.name == "Quadrilateral_3(Clone)" || m_measureTarget.name == "Quadrilateral_4(Clone)" || m_measureTarget.name == "Trapezoid(Clone)")
            {
                m_measureTarget.name = "MeasureTarget1";
            }
            else
            {
                m_measureTarget.name = "MeasureTarget";
            }
        }
        // The outline, region and labels are dimmed to 0.4 alpha. MoveTextGoToEquation brightens
        // the region and labels for a correct answer, and MeasureRight dims them again.
        iTween.ColorTo(m_perimeterTarget, iTween.Hash("a", 0.4, "time", 0.1f));
        m_perimeterBlackDot = m_measureTarget.transform.Find("BlackDot").gameObject;
        m_perimeterRegion = m_measureTarget.transform.Find("Region").gameObject;
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 0.4, "time", 0.1f));
        m_perimeterFigure = m_measureTarget.transform.Find("Figure").gameObject;
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 0.4, "time", 0.1f));
        // Vertex dots are collected in child order, which sets the direction the outline is
        // traced.
        foreach (Transform t in m_perimeterBlackDot.transform)
        {
            t.localRotation = new Quaternion(0, 0, 0, 0);
            m_targetDotIst.Add(t);
        }
    }
    /// <summary>
    /// 初始化线
    /// </summary>
    private void SetLine()
    {
        // The line starts with no points, and SetMoveLine adds them. drawTransform makes the
        // points local to this object, which is why SetMoveLine converts the tip with
        // InverseTransformPoint.
        m_line = new VectorLine("line", new List<Vector2>(), null, 0.06f, LineType.Continuous, Joins.Fill);

        m_line.color = m_LineColor;
        m_line.drawTransform = base.transform;
        // Reopens point appending for the new trace.
        m_addLine = false;
    }

    /// <summary>
    /// 刷新鼠标拖动状态
    /// </summary>
    private void RefreshMeasureBallstatus()
    {
        // Keeps the ball within the ruler's ±6.25 span, so Num ranges from 0 to 25.
        m_measureBall.transform.position = new Vector3(Mathf.Clamp(m_measureBall.transform.position.x, -6.25f, 6.25f), m_measureBall.transform.position.y, m_measureBall.transform.position.z);
        // Every 0.5 world units is one unit of length: x = -1.25 gives 5 / 0.5 = 10.
        Num = (m_measureBall.transform.position.x + 6.25f) / 0.5f;

        m_fixRulerText.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
        m_measureFigure.GetComponent<TextMesh>().text = Mathf.RoundToInt(Num).ToString();
        // The bar width equals Num × 0.5, the same scale InitLine uses.
        m_blueLine.transform.localScale = new Vector3(Num * 0.5f, 1f, 1f);
        // On tablets the confirm button stands in for the double-click, and it is shown only once
        // the reading is above 0.
        if (ResourceManager.Instance.isTablet)
        {
            if (Num > 0)
            {
                ChangeiOSConfirmButton(true);
            }
        }
    }

    /// <summary>
    /// 重做当前题目
    /// </summary>
    private void RedoCurrentTest()
    {
        // Ignored once a value is committed. Otherwise it rebuilds the same test, because
        // m_currentTest is not advanced.
        if (m_duringAnimation)
        {
            return;
        }
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet input works as press and release. A press stores and highlights the button in
        // m_IsClickButton, the action fires only when the release comes for that same button, and
        // leaving the button cancels the press.
        switch (eventString)
        {
            case "enter":
                break;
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
                // Confirm does what a desktop double-click does, and it locks input.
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
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("Click").gameObject.SetActive(true);
                            // A units press locks input at once, because the number is about to be
                            // committed; ButtonClick then runs 0.1 s later.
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
                    }
                    if (m_buttonName.name == "Backspace")
                    {
                        if (m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                            ClickBackspace();
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is dropped while an answer animates, before the base class sees it.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);


        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar senders stop here, after the base handling and the redo check.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // The confirm button is never stored in m_buttonName, so the digit and backspace handlers
        // keep referring to the last other sender.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        // Tablets take the press-and-release path; other devices highlight on hover and act on
        // press.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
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
                    // The IsInvoking guard drops a second press that arrives before the pending
                    // ButtonClick runs 0.1 s later.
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
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 点击退格
    /// </summary>
    private void ClickBackspace()
    {
        // Undoes the tens pick: removes its text and restores the tens-stage look of the fill and
        // selector.
        Destroy(m_SelectTenText);

        if (ResourceManager.Instance.isTablet)
        {
            foreach (Transform t in m_PerimeterSelectButton.transform.Find("ButtonManager"))
            {
                t.Find("Rim").gameObject.SetActive(false);
            }
        }

        m_tenFillLift.SetActive(true);
        m_tenFillRight.transform.Find("Show").gameObject.SetActive(false);
        m_buttonText.GetComponent<TextMesh>().text = "十位";
        m_buttonArrows.transform.localPosition = new Vector3(-0.3f, -0.91f, 0);
        m_buttonBackspace.SetActive(false);
        // All buttons are dimmed and their input disabled, then the first four are reopened,
        // matching InitSelectButton.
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
        // m_buttonName is the backspace here, so this clears its pressed highlight.
        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
        m_IsStartOneNum = false;
    }

    /// <summary>
    /// 按钮点击
    /// </summary>
    private void ButtonClick()
    {
        // Second call (units stage). It combines the digits and shows the number centred on the
        // fill row, with a leading 0 when the tens digit is 0 (tens 0 and units 7 show "07"). It
        // then hides the picker and starts the measurement.
        if (m_IsStartOneNum)
        {
            m_buttonName.transform.Find("Click").gameObject.SetActive(false);
            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
            m_buttonNumber = m_buttonOneNumber + m_buttonTenNumber * 10;
            m_SelectTenText.transform.position = new Vector3(0, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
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
            // Num takes the typed value, so the trace treats it exactly like a ruler reading.
            Num = m_buttonNumber;
            // x is -number / 4 in integer arithmetic, truncated toward zero: 24 gives -6 and 7
            // gives -1. The bar is 24 × 0.5 = 12 units wide.
            InitLine(new Vector3((float)(-m_buttonNumber / 4), -2.5f, 0), m_buttonNumber);
            SelectButtonInvoke();

        }
        else
        {
            // First call (tens stage). It creates the digit text, switches the fill and selector
            // to the units stage and opens every button.
            m_buttonName.transform.Find("Click").gameObject.SetActive(false);
            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
            m_SelectTenText = Instantiate(m_perimeterMoveTextMeShPrefab);
            // Reads the clone's font size before it is set to 35 below, so the left offset is 0.55
            // × that prefab size / 200.
            m_SelectTenText.transform.position = new Vector3(m_FillGoalDot.transform.position.x - m_TextSpacing * m_SelectTenText.GetComponent<TextMesh>().fontSize / 100 / 2, m_FillGoalDot.transform.position.y, m_FillGoalDot.transform.position.z);
            m_SelectTenText.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            m_SelectTenText.GetComponent<TextMesh>().text = m_buttonTenNumber.ToString();
            m_SelectTenText.GetComponent<TextMesh>().fontSize = 35;
            m_SelectTenText.transform.parent = m_textParent.transform;
            m_tenFillLift.SetActive(false);
            m_tenFillRight.transform.Find("Show").gameObject.SetActive(true);
            m_buttonText.GetComponent<TextMesh>().text = "个位";
            m_buttonArrows.transform.localPosition = new Vector3(0.3f, -0.91f, 0);
            m_buttonBackspace.SetActive(true);
            for (int i = 0; i < m_selectButtonChildIst.Count; i++)
            {
                iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0)); ;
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
    /// 选择器的动画状态，刚完成选择时
    /// </summary>
    private void SelectButtonInvoke()
    {
        // After a 1 s pause the measuring line travels to the first vertex over 1 s; its
        // oncomplete starts the trace in MeasureLineMoveAfter.
        iTween.MoveTo(m_measureLine, iTween.Hash("position", (m_targetDotIst[0].transform.position), "easeType", iTween.EaseType.linear, "delay", 1, "time", 1, "oncomplete", "MeasureLineMoveAfter", "oncompletetarget", this.gameObject));
        // The typed number goes to the same spot, (-2.5, -4), that DoubleClickAfter uses for the
        // ruler reading.
        iTween.MoveTo(m_SelectTenText, iTween.Hash("position", (new Vector3(-2.5f, -4, 0)), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack));
        // A local ratio of the side label's font size to the number's, used as the number's scale;
        // both are 35, giving 1. The Num field is not touched.
        float Num = (float)m_targetFirstFigureText.GetComponent<TextMesh>().fontSize / (float)m_SelectTenText.GetComponent<TextMesh>().fontSize;
        iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(Num, Num, Num), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack));
        // Moving the side copies under m_textParent detaches them from the target at their current
        // world positions, so they move on their own and are destroyed with the parent.
        m_targetFirstFigureText.transform.parent = m_textParent.transform;
        m_targetSecondFigureText.transform.parent = m_textParent.transform;
        m_targetThirdFigureText.transform.parent = m_textParent.transform;
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.transform.parent = m_textParent.transform;
        }
    }


    /// <summary>
    /// 双击后计算
    /// </summary>
    private void DoubleClickAfter()
    {
        // Same travel to the first vertex as SelectButtonInvoke, ending in MeasureLineMoveAfter.
        iTween.MoveTo(m_measureLine, iTween.Hash("position", (m_targetDotIst[0].transform.position), "easeType", iTween.EaseType.linear, "delay", 1, "time", 1, "oncomplete", "MeasureLineMoveAfter", "oncompletetarget", this.gameObject));
        // The ruler and ball fade out over 0.5 s; MeasureLineMoveAfter later deactivates them.
        iTween.ColorTo(m_fixRuler, iTween.Hash("a", 0f, "time", 0.5f));
        iTween.ColorTo(m_measureBall, iTween.Hash("a", 0f, "time", 0.5f));
        // The measured value is taken off the ball's label so it can move alone. It is faded in
        // and shown, moved to (-2.5, -4) after 1 s, and faded back to 0.4.
        m_measureFigure.transform.parent = null;
        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 1, "time", 0));
        m_measureFigure.SetActive(true);
        iTween.MoveTo(m_measureFigure, iTween.Hash("position", (new Vector3(-2.5f, -4, 0)), "time", 1, "delay", 1f, "easeType", iTween.EaseType.linear));
        iTween.ColorTo(m_measureFigure, iTween.Hash("a", 0.4, "time", 1.5f));
        m_targetFirstFigureText.transform.parent = m_textParent.transform;
        m_targetSecondFigureText.transform.parent = m_textParent.transform;
        m_targetThirdFigureText.transform.parent = m_textParent.transform;
        m_measureFigure.transform.parent = m_textParent.transform;
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.transform.parent = m_textParent.transform;
        }
        // Blocks OnGUI from starting the measurement a second time.
        m_IsAllowDoubleClick = true;

    }

    /// <summary>
    /// 按下变色
    /// </summary>
    private void ChangeButtonColor()
    {
        // Sets the stored button's colour to white at once.
        iTween.ColorTo(m_buttonName, iTween.Hash("color", new Color(255f / 255f, 255f / 255f, 255f / 255f), "time", 0));
    }

    /// <summary>
    /// Upper bound used by AddStartMoveDot: another side starts only while m_countDot is below it
    /// (4 for a triangle, 5 for a quadrilateral).
    /// </summary>
    private int m_countDotCound;
    /// <summary>
    /// Point count at which SetMoveLine stops appending vertices.
    /// </summary>
    private int m_linePosCound;
    /// <summary>
    /// Vertex counter. It is 0 before the trace, and AddStartMoveDot increments it when the first
    /// side starts and after each vertex is reached.
    /// </summary>
    private int m_countDot;
    /// <summary>
    /// 划线工厂
    /// </summary>
    private void LineTween()
    {
        // Each call draws one side, chosen by m_countDot. The tip moves to the next vertex over
        // side / perimeter × m_drawLineTime seconds, while the blue bar shrinks by that side over
        // the same time, so on sides before the final comparison the bar and the tip finish
        // together.
        if (m_TargetTypes[m_currentTest] == 3)
        {
            if (m_countDot <= 1)
            {
                // The first side also fires AddStartMoveDot when it starts, which seeds the
                // trace's start point.
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[1].transform.position, "time", (m_targetFirstFigureTextNum / m_perimeterNum * m_drawLineTime), "easeType", iTween.EaseType.linear, "onstart", "AddStartMoveDot", "onstarttarget", this.gameObject, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));

                // If the reading is longer than this side, the bar just shrinks by the side;
                // otherwise the reading runs out here and the final comparison is made. Reading 5
                // with sides 3, 4 and 5 passes the first side, with 2 left.
                if ((Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum) > 0)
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
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[2].transform.position, "time", (m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime), "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                // Reading 15 with sides 3, 4 and 5: 15 - 7 = 8 > 0, so the bar goes from 12 to 8
                // units, a scale of 4. Reading 5 instead runs out here with 5 - 3 = 2 left.
                if ((Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum) > 0)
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
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "time", (m_targetThirdFigureTextNum / m_perimeterNum * m_drawLineTime), "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                // The closing side always makes the final comparison, passing what is left of the
                // reading: 15 - 7 = 8 in the example.
                RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum, true);
            }
        }
        else if (m_TargetTypes[m_currentTest] == 4)
        {
            // Same pattern for four sides, with the fourth side closing back to vertex 0.
            if (m_countDot <= 1)
            {
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[1].transform.position, "time", (m_targetFirstFigureTextNum / m_perimeterNum * m_drawLineTime), "easeType", iTween.EaseType.linear, "onstart", "AddStartMoveDot", "onstarttarget", this.gameObject, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));

                if ((Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum) > 0)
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
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[2].transform.position, "time", (m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime), "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                if ((Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum) > 0)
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
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[3].transform.position, "time", (m_targetThirdFigureTextNum / m_perimeterNum * m_drawLineTime), "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                if ((Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum - m_targetThirdFigureTextNum) > 0)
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
                iTween.MoveTo(m_measureLine, iTween.Hash("position", m_targetDotIst[0].transform.position, "time", (m_targetFourthFigureTextNum / m_perimeterNum * m_drawLineTime), "easeType", iTween.EaseType.linear, "oncomplete", "InvokeAddStartMoveDot", "oncompletetarget", this.gameObject));
                RelativeTimeShrink(Mathf.RoundToInt(Num), Mathf.RoundToInt(Num) - m_targetFirstFigureTextNum - m_targetSecondFigureTextNum - m_targetThirdFigureTextNum, true);
            }
        }
    }
    /// <summary>
    /// Adds a 0.1 s pause after each side before the vertex step.
    /// </summary>
    private void InvokeAddStartMoveDot()
    {
        Invoke("AddStartMoveDot", 0.1f);
    }

    /// <summary>
    /// 到顶点后增加坐标点
    /// </summary>
    private void AddStartMoveDot()
    {
        // Each call counts one more vertex and asks SetMoveLine for a point. The next side starts
        // only for counts 2 up to m_countDotCound - 1, and only while no shortfall has stopped the
        // trace: for a triangle, counts 2 and 3 start sides two and three, and 4 ends the chain.
        m_countDot++;
        m_IsAdd = true;
        if ((m_countDot > 1) && (m_countDot < m_countDotCound) && m_IsLessLine)
        {
            LineTween();
        }
    }
    
    /// <summary>
    /// 最后一个坐标点
    /// </summary> 
    private void MeasureLineMoveAfter()
    {
        // Runs when the measuring line reaches the first vertex. It hides the ruler and ball if
        // they are present, shows the tip dot, creates the vector line and starts the first side
        // with the counter reset.
        if (m_fixRuler)
        {
            m_fixRuler.SetActive(false);
        }
        if (m_measureBall)
        {
            m_measureBall.SetActive(false);
        }
        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(true);
        // m_line has to exist before m_IsLine lets SetMoveLine use it.
        SetLine();
        m_IsLine = true;
        m_countDot = 0;
        LineTween();
    }


    /// <summary>
    /// 时间缩放
    /// </summary>
    /// <param name="CurrentLenght"></param>
    /// <param name="Length"></param>
    /// <param name="IsFunction"></param>
    private void RelativeTimeShrink(float CurrentLenght, float Length, bool IsFunction)
    {
        // Final comparison, reached when the reading runs out or on the closing side. Here
        // CurrentLenght is always the rounded reading, and Length is the part of it left for this
        // side.
        if (IsFunction)
        {
            // Short: the bar empties over the remaining part's share of the time, then SmallerThan
            // runs. Reading 5 with sides 3, 4 and 5 leaves 2, which takes 2/12 × 5, about 0.83 s.
            if (CurrentLenght < m_perimeterNum)
            {
                m_currentTestIsCorrect = false;
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", 0, "time", (Length / m_perimeterNum * m_drawLineTime), "easeType", iTween.EaseType.linear, "oncomplete", "SmallerThan", "oncompletetarget", this.gameObject));
            }
            else if (CurrentLenght > m_perimeterNum)
            {
                m_currentTestIsCorrect = false;
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - m_perimeterNum) * 0.5f, "time", (m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime), "easeType", iTween.EaseType.linear));
                Invoke("GreaterThan", (m_targetSecondFigureTextNum / m_perimeterNum * m_drawLineTime + 0.5f));
            }
            else
            {
                m_currentTestIsCorrect = true;
                iTween.ScaleTo(m_blueLine, iTween.Hash("x", ((CurrentLenght - m_perimeterNum) * 0.5f), "time", (Length / m_perimeterNum * m_drawLineTime), "easeType", iTween.EaseType.linear, "oncomplete", "Equal", "oncompletetarget", this.gameObject));
            }
        }
        else
        {
            // Intermediate side: the bar goes to (CurrentLenght - Length) × 0.5, the part of the
            // reading left after this side.
            iTween.ScaleTo(m_blueLine, iTween.Hash("x", (CurrentLenght - Length) * 0.5f, "time", (Length / m_perimeterNum * m_drawLineTime), "easeType", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// 物体比目标周长小
    /// </summary>
    private void SmallerThan()
    {
        // Clearing m_IsLessLine freezes the drawn outline and stops further sides. iTween.Stop
        // also halts the tip and ends the monster's hover loop.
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
        // The monster is raised to sorting order 50 and flies right to x = 3 after 1 s, then drops
        // to the player's height after 2 s; InvokeFinish puts the order back to 7.
        m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 50;
        iTween.MoveTo(m_Monster, iTween.Hash("x", 3f, "time", 1f, "delay", 1f, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(m_Monster, iTween.Hash("y", p_player.transform.position.y, "time", 1f, "delay", 2f, "easeType", iTween.EaseType.linear));

        // The ground rises by 1.5 units after 2 s and its tween ends in InvokeFinish, the same
        // ending GreaterThan and MeasureRight use.
        iTween.MoveTo(m_Ground, iTween.Hash("y", (-6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y), "time", 0.5f, "delay", 2, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// 物体比目标周长大
    /// </summary>
    private void GreaterThan()
    {
        // Clearing m_IsLine stops SetMoveLine, leaving the outline as it was drawn.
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
        // The leftover bar is turned to 270 degrees about z over 1 s.
        iTween.RotateTo(m_measureLine, iTween.Hash("z", 270, "time", 1));
        iTween.MoveTo(m_Ground, iTween.Hash("y", (-6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y), "time", 0.5f, "delay", 2, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
        // Uses the unrounded Num. It compares half the surplus with the first vertex's height
        // above -6 plus the ground's full height, reading the ground's bounds now, before its
        // delayed rise.
        if (((Num - m_perimeterNum) / 2) <= (m_targetDotIst[0].transform.position.y - (-6f + m_Ground.GetComponent<SpriteRenderer>().bounds.size.y)))
        {
            // The ground top read now, plus 1.5, is where that top ends after the rise; the line
            // goes 0.1 below that, plus the bar's world width.
            iTween.MoveTo(m_measureLine, iTween.Hash("y", m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + 1.5f - 0.1f + m_blueLine.GetComponent<Renderer>().bounds.size.x, "time", 1, "delay", 2f, "easeType", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// 物体等于
    /// </summary>
    private void Equal()
    {
        // Hides the tip dot and, after 1 s, moves the numbers into the equation.
        m_measureLine.transform.Find("BlueDot").gameObject.SetActive(false);
        Invoke("MoveTextGoToEquation", 1f);
    }
    /// <summary>
    /// 动态文字到公式中
    /// </summary>
    private void MoveTextGoToEquation()
    {
        m_equation.SetActive(true);
        // ColorFrom fades the equation in from transparent after 1.5 s.
        iTween.ColorFrom(m_equation, iTween.Hash("a", 0, "time", 0.5f, "delay", 1.5f));
        iTween.ColorTo(m_perimeterRegion, iTween.Hash("a", 1, "time", 0.1f));
        iTween.ColorTo(m_perimeterFigure, iTween.Hash("a", 1, "time", 0.1f));
        // Each side copy and the answer fly to their equation dots with an overshooting ease and
        // double in scale, all over 1 s after a 1 s delay.
        m_targetFirstFigureText.SetActive(true);
        m_targetSecondFigureText.SetActive(true);
        m_targetThirdFigureText.SetActive(true);
        iTween.MoveTo(m_targetFirstFigureText, iTween.Hash("position", (m_targetFirstFigureTextDot.transform.position), "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(m_targetFirstFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(m_targetSecondFigureText, iTween.Hash("position", (m_targetSecondFigureTextDot.transform.position), "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(m_targetSecondFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(m_targetThirdFigureText, iTween.Hash("position", (m_targetThirdFigureTextDot.transform.position), "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(m_targetThirdFigureText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        // The answer is the ruler-reading text on the ruler path and the typed number on the digit
        // path.
        if (m_OperateTypes[m_currentTest] == 1 || m_OperateTypes[m_currentTest] == 3)
        {
            iTween.MoveTo(m_measureFigure, iTween.Hash("position", (m_measureFigureDot.transform.position), "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_measureFigure, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        }
        else if (m_OperateTypes[m_currentTest] == 2)
        {
            iTween.MoveTo(m_SelectTenText, iTween.Hash("position", (m_measureFigureDot.transform.position), "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_SelectTenText, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        }
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.SetActive(true);
            iTween.MoveTo(m_targetFourthFigureText, iTween.Hash("position", (m_targetFourthFigureTextDot.transform.position), "delay", 1, "time", 1, "easeType", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(m_targetFourthFigureText, iTween.Hash("scale", new Vector3(2, 2, 2), "time", 1, "delay", 1, "easeType", iTween.EaseType.linear));
        }
        // MeasureRight runs 2.5 s later, after these tweens have finished at 2 s.
        Invoke("MeasureRight", 2.5f);
    }

    /// <summary>
    /// 测量准确
    /// </summary>
    private void MeasureRight()
    {
        // Dims the target back to 0.4, keeps the answer opaque, turns the side numbers black, and
        // raises the ground so that its tween reaches InvokeFinish.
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
        m_targetFirstFigureText.GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 1);
        m_targetSecondFigureText.GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 1);
        m_targetThirdFigureText.GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 1);
        if (m_TargetTypes[m_currentTest] == 4)
        {
            m_targetFourthFigureText.GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 1);
        }
        iTween.MoveTo(m_Ground, iTween.Hash("y", (-6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y), "time", 0.5f, "delay", 2, "easeType", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// 界面响应进程
    /// </summary>
    private void InvokeFinish()
    {
        // Puts back the monster's sorting order, which SmallerThan raised, then finishes after 0.5
        // s.
        m_Monster.GetComponent<SpriteRenderer>().sortingOrder = 7;
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// 完成当前题目
    /// </summary>
    private void Finish()
    {
        // Shows the player for the result. A correct answer advances m_currentTest before
        // reporting progress, so the next rebuild is the next test; a wrong one keeps the index,
        // shows the beacon at the failure point and reports failure.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Fraction of tests done: after the first correct answer it is 1/7, about 0.14.
            float result = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();

            UpdateStatusBarOnSuccess(result);
        }
        else
        {
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    private void FailedEffect()
    {
        // An over-long reading puts the beacon at the measuring line, where GreaterThan left the
        // surplus bar; a short one puts it at the monster, which SmallerThan sent to x = 3. The y
        // is fixed at 0.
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
    /// 清理当前界面物件
    /// </summary>
    private void ClearALLTarget()
    {
        // Destroys everything built for this test; the ground, the monster, m_perimeterFunctionGot
        // and the background persist.
        if (m_PerimeterFill != null)
        {
            Destroy(m_PerimeterFill);
        }
        if (m_PerimeterSelectButton != null)
        {
            Destroy(m_PerimeterSelectButton);
        }
        // The VectorCanvas object is taken as the sign that a line exists: the points are cleared
        // and the line and canvas destroyed, so the next SetLine starts fresh.
        if (GameObject.Find("VectorCanvas"))
        {
            m_line.points2.Clear();
            VectorLine.Destroy(ref m_line);
            Destroy(GameObject.Find("VectorCanvas")); ;
        }
        // Destroying the text parent removes all moved numbers with it.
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
        // Both lists are appended to during the build, so they must be emptied here.
        m_targetDotIst.Clear();
        m_selectButtonChildIst.Clear();
    }

    /// <summary>
    /// 当探险者完成题目并完成特效后开始新一轮
    /// </summary>
    protected override void NewTest()
    {
        // Clears the scene, resets every per-test flag and counter, hides the player and rebuilds
        // for the current m_currentTest.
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
        m_ISPREIMTER = false;            //当前操作是长度
        m_ISAREA = false;								 //当前操作是面积
        m_ISVOLUME = false;							//当前操作是体积
        // Resetting Num and m_perimeterNum makes the ruler label start at 0 and has the side sum
        // computed again.
        Num = 0;
        m_perimeterNum = 0;
        BuildSectionUI();
    }

    private void OnGUI()
    {
        // The length check keeps the index in range once the last test has been counted; only
        // ruler-based perimeter tests listen for double-clicks.
        if (m_currentTest < m_LevelTypes.Length && m_LevelTypes[m_currentTest] == 0 && m_CurrentOperateTypes == 1)
        {
            Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos);
            // A double-click counts only inside x from -7 to 7 and y from -3 to 4 in world space,
            // once per test, on non-tablets at level 0 or 1. It locks input and starts the
            // measurement.
            if (worldPos.x > -7 && worldPos.x < 7 && worldPos.y > -3f && worldPos.y < 4f && !m_IsAllowDoubleClick)
            {
                if (!ResourceManager.Instance.isTablet)
                {
                    if (m_currentLevel == 0 || m_currentLevel == 1)
                    {
                        if (Event.current.isMouse && Event.current.clickCount == 2 && Event.current.button == 0)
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
