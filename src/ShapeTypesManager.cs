/*
 * Runs a shape lesson in which the player counts a shape's sides or angles. Each question shows
 * one shape and four number buttons, and the picked number becomes that many sticks or angle
 * markers, which are tweened onto the shape and judged. InitGameVariables rolls the shape,
 * variant, button values and question kind for all m_maxTest questions up front, and
 * BuildSectionUI builds the question at m_currentTest from those arrays. After a pick, control
 * passes through a chain of iTween oncomplete callbacks, Invoke delays and coroutines that ends in
 * Finish, while m_duringAnimation blocks input. NewTest clears the scene objects and lists, then
 * rebuilds.
 */
using UnityEngine;
using System;
using System.Collections;
using Vectrosity;
using System.Collections.Generic;

/// <summary>
/// Runs one lesson round of m_maxTest questions: each question shows a shape, four count buttons,
/// and animates measuring sticks onto the shape.
/// </summary>
public class ShapeTypesManager : SectionManager
{
    /// <summary>
    /// The last sender passed to MouseActions other than the confirm button. HideBtn compares each
    /// number button against it to find the chosen one, and the hover and press branches check its
    /// parent's name to react only to number buttons.
    /// </summary>
    GameObject m_buttonName;
    /// <summary>
    /// The number button the player chose, set in HideBtn. Update and every later step of the
    /// answer chain find its "Text/NumberText" and "Text/TypeText" children through it.
    /// </summary>
    GameObject m_CurrentClickTarget;
    /// <summary>
    /// The count parsed from the chosen button's name, which is the button value plus
    /// m_IndexOffset. ProduceMeasureTarget creates exactly this many sticks.
    /// </summary>
    int m_CurrentClickTargetNumber;
    /// <summary>
    /// Tablet-only press state: holds the number button that received "down" and is reset to null
    /// on "exit", on a completed "up" and in NewTest.
    /// </summary>
    GameObject m_IsSelectButtonClick;
    /// <summary>
    /// 不同图形类型边长在sizex和sizey的集合
    /// </summary>
    List<List<float>>[] m_SideLong =new List<List<float>>[2];

    /// <summary>
    /// 按钮种类总数
    /// </summary>
    int m_buttonMax=4;
    ///<sumary>
    ///目标图形数值变量偏移
    ///</sumary>
    int m_IndexOffset=3;

    int m_maxResult=10;
    /// <summary>
    /// Sizes every per-question array in InitGameVariables and is the divisor for the progress
    /// ratio in Finish.
    /// </summary>
    int m_maxTest=7;
    /// <summary>
    /// Copied from GameController in InitGameVariables. Level 0 uses variant 0 of every shape and
    /// level 1 picks any variant; for any other value m_TargetTypeIndex keeps its default 0.
    /// </summary>
    int m_currentLevel;
    /// <summary>
    /// Index of the question being shown into all per-question arrays; Finish advances it only
    /// after a correct answer.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Set true only in ErrorJudge when no surplus sticks remain; ErrorDropOut and RedoCurrentTest
    /// reset it to false, and Finish branches on it.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// True from the moment a number button is accepted until NewTest resets it; while set,
    /// MouseActions and RedoCurrentTest return at once.
    /// </summary>
    bool m_duringAnimation;

    /// <summary>
    /// ErrorFlicker switches the flagged sprites between this colour and m_TargetErrorColor, error
    /// first, ending on the error colour.
    /// </summary>
    Color32 m_TargetChangeColor=new Color32(137,62,27,255);
    Color32 m_TargetErrorColor=new Color32(255,90,90,255);

    /// <summary>
    /// 目标图形物体，主要是颜色
    /// </summary>
    List<int>[] m_TargetIndex;
    /// <summary>
    /// Per question, the variant index inside the chosen shape's group. It selects the prefab in
    /// InitTarget, the length row in m_SideLong, and the question kind in InitGameVariables.
    /// </summary>
    int[] m_TargetTypeIndex;
    /// <summary>
    /// 数字按钮，数值
    /// </summary>
    List<int>[] m_NumberButtonIndex;
    /// <summary>
    /// 数值按钮图形种类或目标物体种类
    /// 0代表数字问题，1代表图形问题
    /// </summary>
    int[] m_CurrentType;
    /// <summary>
    /// Scratch values for the random draws in InitGameVariables, kept between iterations only by
    /// the duplicate checks.
    /// </summary>
    int m_TempTargetIndex;
    int m_TempNumberButtonIndex;

    /// <summary>
    /// Prefab fields below are filled by LoadAssetBundle from p_assetBundle, which must run before
    /// InitAllfont and InitBackGround read them.
    /// </summary>
    GameObject m_ELASAnglePackagePrefab;
    GameObject m_ELASNumberButtonPackagePrefab;
    GameObject m_ELASTargetObjectPackagePrefab;
    GameObject m_ELASNumberPanelPrefab;
    GameObject m_ELASCancelButtonPrefab;
    GameObject m_ELASAngleButtonPrefab ;
    GameObject m_ELASSideButtonPrefab;
    GameObject m_ELASTargetButtonPrefab;
    GameObject m_ELASelectTargetPanelPrefab;
    GameObject m_ELASGroundPrefab;
    GameObject m_ELASFunctionGotPrefab;

    /// <summary>
    /// Shape instance for the current question, created in InitTarget at the target goal dot and
    /// destroyed in ClearALLTarget.
    /// </summary>
    GameObject m_ELASTargetObject;
    /// <summary>
    /// Clickable backdrop spawned at the same point as the shape, scaled to 1.1 and moved with it
    /// in MoveTarget before fading out.
    /// </summary>
    GameObject m_ELASTargetObjectBG;
    /// <summary>
    /// Holds only the last number button instantiated; the full set lives in m_NumberButtonIst.
    /// </summary>
    GameObject m_ELASNumberButton;
    GameObject m_ELASTargetButton;
    /// <summary>
    /// Holds only the last stick instantiated by InitSelectTarget; all of them are collected in
    /// m_SelectTargetIst.
    /// </summary>
    GameObject m_SelectTarget;
    /// <summary>
    /// Angle marker instance parented under a stick's "Target" child, so it travels and is
    /// destroyed with that stick.
    /// </summary>
    GameObject m_AngleTarget;
    GameObject m_ELASCancelButton;
    /// <summary>
    /// Ground instance created once in InitBackGround. Its y position places the player in
    /// BuildSectionUI and sets the landing height of falling objects in ErrorDropOut.
    /// </summary>
    GameObject m_ELASGround;
    GameObject m_ELASNumberPanel;
    GameObject m_ELASNumberPanelText;
    GameObject m_ELASelectTargetPanel;
    /// <summary>
    /// Created once at the origin; InitPritAndAllDot looks up its goal-dot children by name, so the
    /// prefab must contain all seven.
    /// </summary>
    GameObject m_ELASFunctionGot;

    /// <summary>
    /// Fresh parents made by InitGroup for each question. ClearALLTarget destroys them, which also
    /// removes the sticks and buttons parented under them.
    /// </summary>
    GameObject m_SelectTargetGroup;
    GameObject m_TargetButtonGroup;
    GameObject m_NumberButtonGroup;

    /// <summary>
    /// Sticks in creation order. Distinguish_Right_Error_Dot splits them by index, so their order
    /// decides which are counted right.
    /// </summary>
    List<GameObject> m_SelectTargetIst = new List<GameObject>();
    List<GameObject> m_NumberButtonIst = new List<GameObject>();
    /// <summary>
    /// Filled by ErgodicTargetDot from the shape's TargetDot children; stick i tweens to entry i,
    /// and its count caps how many sticks are right.
    /// </summary>
    List<GameObject> m_AllTargetDotIst = new List<GameObject>();
    /// <summary>
    /// Filled from the shape's CloseDot children; entry i is the final resting place of right stick
    /// i, and its count is the number TargetJudge requires.
    /// </summary>
    List<GameObject> m_AllCloseDotIst = new List<GameObject>();
    /// <summary>
    /// Right sticks are the first m_AllTargetDotIst.Count sticks; error sticks are the surplus
    /// beyond that.
    /// </summary>
    List<GameObject> m_RightTargetIst = new List<GameObject>();
    List<GameObject> m_ErrorTargetIst = new List<GameObject>();
    /// <summary>
    /// Angle marker prefabs indexed by shape index, built from the children of the angle package in
    /// child order.
    /// </summary>
    List<GameObject> m_ELASAngleIst = new List<GameObject>();
    /// <summary>
    /// Shape prefabs grouped as [shape index][variant], taken from the package's children and
    /// grandchildren in hierarchy order.
    /// </summary>
    List<GameObject>[] m_ELASTargetObjectIst = new List<GameObject>[8];
    /// <summary>
    /// Number button prefabs indexed by button value 0..3, so each value maps to a child of the
    /// number button package by position.
    /// </summary>
    List<GameObject> m_ELASNumberButtonIst = new List<GameObject>();

    /// <summary>
    /// Anchor objects under m_ELASFunctionGot; InitPritAndAllDot repositions them for each
    /// question, and placement code reads their world positions.
    /// </summary>
    GameObject m_TargetGoalDot;
    GameObject m_SelectTargetGoalDot;
    GameObject m_NumberButtonGoalDot;
    GameObject m_TargetButtonGoalDot;
    GameObject m_PanelGoalDot;
    GameObject m_NumberPanelGoalDot;
    GameObject m_ErrorGoalDot;
    /// <summary>
    /// 设置直线初始时所用的数组直线的个数
    /// </summary>
    /// <value>The position.</value>
    VectorLine m_line;
    /// <summary>
    /// VectorLine objects drawn in the current frame; ClearLine empties it so the next SetLine call
    /// starts fresh.
    /// </summary>
    List<VectorLine> m_listLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused for each line: entry 0 is the button end, entry 1 is the stick end.
    /// </summary>
    List<Vector2> m_linePos = new List<Vector2>(){Vector2.zero,Vector2.zero};
    /// <summary>
    /// Turned on in ProduceMeasureTarget and off one second later in
    /// MoveToTargetRelativelyTargetDot; Update redraws the lines only while it is true.
    /// </summary>
    bool m_IsSetLine;
    GameObject m_BackGroundPrefab;
    GameObject m_BackGround;
    GameObject m_BackGroundTop;
    /// <summary>
    /// 动画类型
    /// </summary>
    enum ArrangeType
    {
        /// <summary>
        /// ArrangeTarget handles the first two values and CentreArrangeTarget handles the two
        /// centre values; the remaining values match no case in either switch.
        /// </summary>
        OneRowRandomNumHorizontal = 0,
        OneRowRandomNumVertical = 1,
        CentreArrangeHorizontal = 2,
        CentreArrangeVertical = 3,
        MoreRowFixedNumHorizontal = 4,
        MoreRowFixedNumVertical = 5,
    }
    /// <summary>
    /// The call order matters: LoadAssetBundle fills the prefabs that InitAllfont and
    /// InitBackGround read, and InitBackGround fills m_ELASTargetObjectIst, which InitGameVariables
    /// needs for level 1 variant counts before BuildSectionUI builds the first question.
    /// </summary>
    void Start() 
    {
        BuildCommonUI();
        m_currentTest = 0;

        LoadAssetBundle();

        InitAllfont();

        InitBackGround();

        InitGameVariables();
        BuildSectionUI();
    }
    /// <summary>
    /// Skips all work while the base class reports p_blocked.
    /// </summary>
    void Update()
    {
        if (p_blocked) return;
        // While set, lines from the chosen button's number to every new stick are rebuilt each
        // frame, so they follow the sticks as they tween into place.
        if (m_IsSetLine){
             // Side sticks get their line end 0.5 left of the stick's centre; angle sticks also
             // drop it 0.2, while the start stays 0.5 right of the button's number text.
             if (m_CurrentType[m_currentTest]==0){
                SetLine(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject,m_SelectTargetIst,0.5f,0,-0.5f,0);
            }
            else{
                SetLine(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject,m_SelectTargetIst,0.5f,0,-0.5f,-0.2f);
            }
        }
        
    }

    /// <summary>
    /// Asset names must match the bundle exactly; a missing name leaves its field null and the
    /// first use of it fails.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        //0地面预设
        m_ELASGroundPrefab=p_assetBundle.LoadAsset<GameObject>("ELASGround");

        //1获取图形种类，角度预设
        m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASAnglePackage");
        //2获取目标物体图形的种类
        m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASMultilayerTargetObjectPackage");
        //3获取目标按钮数值种类
        m_ELASNumberButtonPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberButtonPackage");

        //4选择目标的面板预设
        m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberPanel");


        //5边选择目标预设
          m_ELASSideButtonPrefab= p_assetBundle.LoadAsset<GameObject>("ELASSideButton");
        //6目标角度目标预设
        m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetButton");
        //7关闭按钮预设
        m_ELASCancelButtonPrefab= p_assetBundle.LoadAsset<GameObject>("ELASCancelButton");
        //8角度选择目标预设
        m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASAngleButton");  
        //功能栏
        m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ELASFunctionGot");
        //选择目标面板
        m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASelectTargetPanel");

        m_BackGroundPrefab=p_assetBundle.LoadAsset<GameObject>("BG_Huang");
    }

    /// <summary>
    /// Writes the shared Chinese font and its material onto the number button prefab's three
    /// TextMesh children. Because the loaded prefab itself is changed, every button instantiated
    /// later inherits them; a TextMesh needs its renderer material taken from the same font to draw
    /// the glyphs.
    /// </summary>
    void InitAllfont()
    {
        for (int i = 0; i < m_ELASNumberButtonPackagePrefab.transform.childCount; i++)//3初始化数字数值
        {
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/NumberText").GetComponent<TextMesh>().font =ResourceManager.Instance.defaultChineseFont;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/TypeText").GetComponent<TextMesh>().font =ResourceManager.Instance.defaultChineseFont;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/BGText").GetComponent<TextMesh>().font =ResourceManager.Instance.defaultChineseFont;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/NumberText").GetComponent<MeshRenderer>().material =ResourceManager.Instance.defaultChineseFont.material;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/TypeText").GetComponent<MeshRenderer>().material =ResourceManager.Instance.defaultChineseFont.material;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/BGText").GetComponent<MeshRenderer>().material =ResourceManager.Instance.defaultChineseFont.material;
        }
    }
    /// <summary>
    /// 初始化目标物体的边长集合
    /// </summary>
    void InitTargetSizeLong()
    {
        // Each inner list holds one length per edge, used in order of the right sticks; the first
        // table has three entries per variant, the second four.
        m_SideLong[0] = new List<List<float>>();
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][0].Add(3.83f); //三角形
        m_SideLong[0][0].Add(3.83f); //三角形
        m_SideLong[0][0].Add(3.83f); //三角形
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][1].Add(3.2f); //正方形
        m_SideLong[0][1].Add(3.2f); //正方形
        m_SideLong[0][1].Add(4.2f); //正方形
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][2].Add(2.9f); //五边形
        m_SideLong[0][2].Add(3.2f); //五边形
        m_SideLong[0][2].Add(5f); //五边形
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][3].Add(2.9f);  //六边形
        m_SideLong[0][3].Add(3.6f); //六边形
        m_SideLong[0][3].Add(3.6f); //六边形
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][4].Add(4f);  // 菱形
        m_SideLong[0][4].Add(2.3f); // 菱形
        m_SideLong[0][4].Add(4.2f); // 菱形

        m_SideLong[1] = new List<List<float>>();
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][0].Add(3.31f);  //圆形
        m_SideLong[1][0].Add(3.31f);  //圆形
        m_SideLong[1][0].Add(3.31f);  //圆形
        m_SideLong[1][0].Add(3.31f);  //圆形
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][1].Add(3.2f);  //椭圆形
        m_SideLong[1][1].Add(2.3f);  //椭圆形
        m_SideLong[1][1].Add(1.6f);  //椭圆形
        m_SideLong[1][1].Add(2.3f);  //椭圆形
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][2].Add(3.2f);  //平行四边形2
        m_SideLong[1][2].Add(2.4f);  //平行四边形2
        m_SideLong[1][2].Add(3.2f);  //平行四边形2
        m_SideLong[1][2].Add(2.4f);  //平行四边形2
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][3].Add(3.2f);  //平行四边形2
        m_SideLong[1][3].Add(2.2f);  //平行四边形2
        m_SideLong[1][3].Add(3.2f);  //平行四边形2
        m_SideLong[1][3].Add(2.2f);  //平行四边形2
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][4].Add(3.2f);  //梯形
        m_SideLong[1][4].Add(2.2f);  //梯形
        m_SideLong[1][4].Add(1.6f);  //梯形
        m_SideLong[1][4].Add(2.9f);  //梯形
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][5].Add(2.3f);  //弓形
        m_SideLong[1][5].Add(2.3f);  //弓形
        m_SideLong[1][5].Add(2.3f);  //弓形
        m_SideLong[1][5].Add(2.3f);  //弓形
    }
    /// <summary>
    /// Copies the given prefab's sprite onto the scene object named "Background", which must
    /// already exist. If the prefab has a "Top" child, a top strip is built with sorting order 90
    /// so it draws above the lesson objects.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        // Half of the playfield height used for layout; InitBackGround uses the same 6 for the
        // ground.
        float x = 6;
        //ChangeBackground
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
        m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;
        if(BG.transform.Find("Top")!=null){
            m_BackGroundTop=new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer> ().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer> ().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer> ().sortingOrder = 90;
            m_BackGroundTop.transform.parent=m_BackGround.transform;
            // The top strip hangs from y = 6, the same edge the ground uses at -6 in
            // InitBackGround, placed so its top edge meets that line.
            m_BackGroundTop.transform.localPosition= new Vector3(0,x-m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y,0);
        }else{
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
       
    }
    /// <summary>
    /// Builds the lookup lists from the asset packages, so a prefab's index is its child position
    /// in its package. Also creates the ground and the goal-dot holder, both of which persist
    /// across questions.
    /// </summary>
    void InitBackGround()
    {
        float x = 6;
        ChangeBackGround(m_BackGroundPrefab);
        InitTargetSizeLong();
        for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++)//1
        {
            m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++)//2
        {
            // m_ELASTargetObjectIst has room for 8 shape groups; the package prefab must not have
            // more children than that.
            m_ELASTargetObjectIst[i] = new List<GameObject>();
            for (int j = 0; j < m_ELASTargetObjectPackagePrefab.transform.GetChild(i).childCount; j++)
            {
                m_ELASTargetObjectIst[i].Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).GetChild(j).gameObject);
            }
        }
        for (int i = 0; i < m_ELASNumberButtonPackagePrefab.transform.childCount; i++)//3
        {
            m_ELASNumberButtonIst.Add(m_ELASNumberButtonPackagePrefab.transform.GetChild(i).gameObject);
        }
        //4
        m_ELASGround = GameObject.Instantiate(m_ELASGroundPrefab);
        m_ELASGround.name="Ground";
        // Half the ground's height above y = -6, so its bottom edge sits on that line.
        m_ELASGround.transform.position = new Vector3(0, -x+m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0); 

        m_ELASFunctionGot = GameObject.Instantiate(m_ELASFunctionGotPrefab);
        m_ELASFunctionGot.name="ELASFunctionGot";
        m_ELASFunctionGot.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Pre-rolls everything for all m_maxTest questions: shape index, variant, four distinct button
    /// values and question kind. BuildSectionUI then only reads these arrays, so a redo shows the
    /// same question again.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_TargetIndex=new List<int>[m_maxTest];
        m_TargetTypeIndex = new int[m_maxTest];
        m_NumberButtonIndex =new List<int>[m_maxTest];
        m_CurrentType=new int[m_maxTest];

        bool m_IndexTrue = false;
        bool m_IndeNumberButtonTrue = false;

        // Each question is rolled independently, so the same shape may repeat across questions.
        for (int i = 0; i < m_maxTest; i++)
        {
            int m_MaxNum = 1;
            m_TargetIndex[i] = new List<int>();
            // With m_MaxNum fixed at 1 this loop runs once; the duplicate check only matters if
            // more than one shape per question is ever picked.
            while (m_TargetIndex[i].Count < m_MaxNum)
            {//选择不同的目标物体
                // Shape indices are drawn from 0..5, but button values only from 0..3, so shapes 4
                // and 5 can never match a button value unless line 399 inserts it.
                m_TempTargetIndex = UnityEngine.Random.Range(0, 6);
                if (m_TargetIndex[i].Count == 0)
                {
                    m_TargetIndex[i].Add(m_TempTargetIndex);
                }
                else
                {
                    m_IndexTrue = false;
                    for (int j = 0; j < m_TargetIndex[i].Count; j++)
                    {
                        if (m_TempTargetIndex == m_TargetIndex[i][j])
                        {
                            m_IndexTrue = true;
                            break;
                        }
                    }
                    if (!m_IndexTrue)
                    {
                        m_TargetIndex[i].Add(m_TempTargetIndex);
                    }
                }
            }
            if (m_currentLevel==0)
            {
                // Random.Range(0,1) with ints always returns 0, so level 0 always uses the first
                // variant of each shape and therefore always asks the type-1 question.
                m_TargetTypeIndex[i]=UnityEngine.Random.Range(0,1);
            }else if (m_currentLevel==1)
            {
                m_TargetTypeIndex[i] = UnityEngine.Random.Range(0, m_ELASTargetObjectIst[m_TargetIndex[i][0]].Count);
            }

            
            // Example: the draws 2, 2, 0, 3, 1 yield [2, 0, 3, 1], with the repeated 2 discarded
            // by the duplicate check below.
            m_NumberButtonIndex[i]=new List<int>();
            while (m_NumberButtonIndex[i].Count < m_buttonMax)
            {
                // Values are drawn from 0..3 and four distinct ones are required, so the loop ends
                // only once all four have been drawn; raising m_buttonMax above 4 without widening
                // this range would never terminate.
                m_TempNumberButtonIndex = UnityEngine.Random.Range(0, 4);
                if (m_NumberButtonIndex[i].Count == 0)
                {
                    m_NumberButtonIndex[i].Add(m_TempNumberButtonIndex);
                }
                else
                {
                    m_IndeNumberButtonTrue = false;
                    for (int j = 0; j < m_NumberButtonIndex[i].Count; j++)
                    {
                        if (m_TempNumberButtonIndex == m_NumberButtonIndex[i][j])
                        {
                            m_IndeNumberButtonTrue = true;
                            break;
                        }
                    }
                    if (!m_IndeNumberButtonTrue)
                    {
                        m_NumberButtonIndex[i].Add(m_TempNumberButtonIndex);
                    }
                }
            }
            // Checks whether the correct shape index is already among the four button values.
            bool m_IsArrangeNumberButton=false;
            for (int j = 0; j < m_NumberButtonIndex[i].Count; j++)
            {
                if (m_TargetIndex[i].Count > 0)
                {
                    if (m_TargetIndex[i][0]==m_NumberButtonIndex[i][j]){
                        m_IsArrangeNumberButton=true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("实例目标物体的列表为空，查看目标物体数据初始化");
                }
            }
            if (!m_IsArrangeNumberButton){
                // If the shuffled four buttons lack the correct value, one random slot is
                // overwritten with it, so every question always has a right answer among the
                // buttons.
                m_NumberButtonIndex[i][UnityEngine.Random.Range(0, m_buttonMax)]=m_TargetIndex[i][0];

            }

            // Variant 0 maps to question type 1 and any other variant to type 0, so the question
            // kind is decided by the variant picked above, not by a separate roll.
            if (m_TargetTypeIndex[i]==0 ){//0为数值问题，1为图形问题
                m_CurrentType[i]=1;
            }else{
                m_CurrentType[i]=0;

            }

        }

    }
    /// <summary>
    /// Fetches the goal dots on the first question and then sets their local positions under
    /// m_ELASFunctionGot for every question.
    /// </summary>
    void InitPritAndAllDot()
    {
        // The goal dots are looked up once, on the first question; later questions only reposition
        // them.
        if (m_currentTest==0){//0
            m_TargetGoalDot = m_ELASFunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
            m_NumberButtonGoalDot = m_ELASFunctionGot.transform.Find("NumberButtonGoalDot").gameObject;
            m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find("TargetButtonGoalDot").gameObject;
            m_PanelGoalDot = m_ELASFunctionGot.transform.Find("PanelGoalDot").gameObject;
            m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
            m_ErrorGoalDot = m_ELASFunctionGot.transform.Find("ErrorGoalDot").gameObject;
        }
        // The shape sits right of centre at (3.5, 1), the number buttons start at (-5, 3.5), and
        // the panel sits below at y -3.
        m_TargetGoalDot.transform.localPosition = new Vector3(3.5f,1f,0);
        m_PanelGoalDot.transform.localPosition = new Vector3(0,-3f,0);
        // Uses the panel dot's world y, so the panel dot has to be positioned before this line.
        m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5f, m_PanelGoalDot.transform.position.y, 0);
        m_NumberButtonGoalDot.transform.localPosition = new Vector3(-5f,3.5f,0);
        m_TargetButtonGoalDot.transform.localPosition = new Vector3(0,2f,0);
        // Relies on the select-target dot set just above; moving these lines would read a stale
        // position.
        m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x,m_SelectTargetGoalDot.transform.position.y+0.3f,0);
        m_ErrorGoalDot.transform.localPosition=Vector3.zero;
    }
    /// <summary>
    /// Builds one question from the pre-rolled arrays at m_currentTest. The goal dots must be
    /// placed first because InitTarget and InitNumberButton read their positions, and
    /// ErgodicTargetDot needs the shape instance that InitTarget creates.
    /// </summary>
    protected override void BuildSectionUI()
    {

        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;//角色不旋转
        // The player stays hidden during the question; Finish shows it again.
        p_player.gameObject.SetActive(false);
        p_player.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
        // The player stands on the ground: ground y plus half the player's height.
        p_player.transform.position = new Vector3(-8, m_ELASGround.transform.position.y+p_player.GetComponent<Renderer>().bounds.extents.y , 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder=20;
        InitPritAndAllDot();

        InitGroup();
        InitTarget();
        ErgodicTargetDot(m_ELASTargetObject,m_CurrentType[m_currentTest]);
        InitNumberButton();
    }

    /// <summary>
    /// Creates three empty parents at the origin for this question's sticks, target buttons and
    /// number buttons, so positions given relative to them equal world positions.
    /// </summary>
    void InitGroup()
    {
        m_SelectTargetGroup=new GameObject("SelectButtonGroup");
        m_SelectTargetGroup.transform.position=Vector3.zero;
        m_TargetButtonGroup=new GameObject("TargetButtonGroup");
        m_TargetButtonGroup.transform.position=Vector3.zero;
        m_NumberButtonGroup=new GameObject("NumberButtonGroup");
        m_NumberButtonGroup.transform.position=Vector3.zero;
    }

    void InitTarget()
    {
          //选择对应生成的目标物体
        m_ELASTargetObject = GameObject.Instantiate(m_ELASTargetObjectIst[m_TargetIndex[m_currentTest][0]][m_TargetTypeIndex[m_currentTest]]);
        m_ELASTargetObject.name="Target";
        m_ELASTargetObject.transform.position =m_TargetGoalDot.transform.position;
        //生成目标物体的点击按钮 
        m_ELASTargetObjectBG=GameObject.Instantiate(m_ELASTargetButtonPrefab);
        m_ELASTargetObjectBG.name = "TargetBG";
        m_ELASTargetObjectBG.transform.position = m_TargetGoalDot.transform.position;
        m_ELASTargetObjectBG.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
    }

    /// <summary>
    /// Fills the dot lists from the shape's "SideDot" children when StateType is 0 and from its
    /// "AngleDot" children when it is 1; any other value leaves both lists empty. Both lists are
    /// cleared first, so dots from the previous shape do not remain.
    /// </summary>
    void ErgodicTargetDot(GameObject InitTarget, int StateType)
    {
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        if (StateType == 0)
        {
            for (int i = 0; i < InitTarget.transform.Find("SideDot/TargetDot").childCount; i++)
            {
                m_AllTargetDotIst.Add(InitTarget.transform.Find("SideDot/TargetDot").GetChild(i).gameObject);
            }
            for (int i = 0; i < InitTarget.transform.Find("SideDot/CloseDot").childCount; i++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("SideDot/CloseDot").GetChild(i).gameObject);
            }
        }
        else if (StateType == 1)
        {
            for (int i = 0; i < InitTarget.transform.Find("AngleDot/TargetDot").childCount; i++)
            {
                m_AllTargetDotIst.Add(InitTarget.transform.Find("AngleDot/TargetDot").GetChild(i).gameObject);
            }
            for (int i = 0; i < InitTarget.transform.Find("AngleDot/CloseDot").childCount; i++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("AngleDot/CloseDot").GetChild(i).gameObject);
            }
        }
    }
    /// <summary>
    /// Places a panel instance at the panel goal dot below the shape.
    /// </summary>
    void InitSelectTargetPanel()
    {
        m_ELASelectTargetPanel =GameObject.Instantiate(m_ELASelectTargetPanelPrefab);
        m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
        m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;//面板位置固定在下方
    }

    ///<sumary>
    ///初始化选择出来目标的按钮
    ///StateArrange:
    ///0选择目标物体按钮
    ///1制造目标物体按钮
    ///</sumary>
    void InitSelectTarget(int TargetNum, Vector3 Pos,int StateArrange)
    {
        float m_DistanceX = 0;
        for (int i = 0; i < TargetNum; i++)
        {
            if (m_CurrentType[m_currentTest] == 0)
            {
                m_SelectTarget =GameObject.Instantiate(m_ELASSideButtonPrefab);
                // Side sticks are turned 90 degrees so they lie horizontally before being placed
                // on edges.
                m_SelectTarget.transform.localEulerAngles = new Vector3(0, 0, 90);
            }
            else
            if (m_CurrentType[m_currentTest] == 1)
            {
                m_SelectTarget =GameObject.Instantiate(m_ELASAngleButtonPrefab);
                // The marker prefab is chosen by the shape index, so every stick shows the same
                // kind of angle.
                m_AngleTarget =GameObject.Instantiate(m_ELASAngleIst[m_TargetIndex[m_currentTest][0]]);
                m_AngleTarget.name="AngleTarget";
                m_AngleTarget.transform.parent=m_SelectTarget.transform.Find("Target").transform;
                m_AngleTarget.transform.localPosition=Vector3.zero;
                m_DistanceX = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
            }
            // Sticks are named "1", "2", … in creation order.
            m_SelectTarget.name=(i+1).ToString();
            m_SelectTarget.transform.parent=m_SelectTargetGroup.transform;
            m_SelectTarget.transform.localPosition = Pos;
            // In mode 1 a stick shows its "Enter" look instead of "Idle"; ShowRelativelyTargetSide
            // later stretches that "Enter" part.
            if (StateArrange==1){
                m_SelectTarget.transform.Find("Enter").gameObject.SetActive(true);
                m_SelectTarget.transform.Find("Idle").gameObject.SetActive(false);
            }
            m_SelectTargetIst.Add(m_SelectTarget);
        }
        if (StateArrange==0)  {//本关没有向上便宜生成的图形
            ArrangeTarget(m_SelectTargetIst, 1f, 0, ArrangeType.OneRowRandomNumHorizontal);
        }else if (StateArrange==1){
            // Example: five sticks at y 1.2 tween over one second so that the middle one stays at
            // 1.2 and the others go to 0.4 and -0.4 below it and 2.0 and 2.8 above it.
            CentreArrangeTarget(m_SelectTargetIst, 0.8f,true, ArrangeType.CentreArrangeVertical);
        }
    }

    /// <summary>
    /// Creates the four number buttons in the order of the question's rolled values, all starting
    /// at the number button goal dot, then stacks them downward.
    /// </summary>
    void InitNumberButton()
    {

        for (int i = 0; i < m_buttonMax; i++)
        {
           // The button value indexes m_ELASNumberButtonIst, so the package must have a child for
           // each value the question can hold.
           m_ELASNumberButton = GameObject.Instantiate(m_ELASNumberButtonIst[m_NumberButtonIndex[m_currentTest][i]]);
           // The button's name holds its displayed count: button value plus m_IndexOffset, e.g.
           // value 0 becomes "3" and value 3 becomes "6". HideBtn parses this name back into the
           // number of sticks to make.
           m_ELASNumberButton.name = (m_NumberButtonIndex[m_currentTest][i]+m_IndexOffset).ToString();
           m_ELASNumberButton.transform.parent=m_NumberButtonGroup.transform;
           m_ELASNumberButton.transform.localPosition = m_NumberButtonGoalDot.transform.position;
           m_ELASNumberButton.AddComponent<OnMouseAction>();
           m_NumberButtonIst.Add(m_ELASNumberButton);
        }
        // Example: with the goal dot at y 3.5 the buttons land at 3.5, 2.0, 0.5 and -1.0, top to
        // bottom in list order.
        ArrangeTarget(m_NumberButtonIst, 0, -1.5f, ArrangeType.OneRowRandomNumVertical);
    }

    /// <summary>
    /// 按一行排列
    /// </summary>
    /// <param name="Ist">Ist.</param>
    /// <param name="ObjdistanceX">Objdistance x.</param>
    /// <param name="ObjdistanceY">Objdistance y.</param>
    /// <param name="arrangeType">Arrange type.</param>
    void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY, ArrangeType arrangeType)
    {
        // Lays items out from the first one's position, each offset from the previous, e.g. number
        // buttons go 1.5 units lower each.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                // The horizontal case reads only ObjdistanceX and the vertical case only
                // ObjdistanceY; the first item is never moved.
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int i = 1; i < Ist.Count; i++)
                    {
                         Ist[i].transform.position= Ist[i - 1].transform.position + ObjdistanceX* new Vector3( 1, 0, 0);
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
            // An empty list is only logged and nothing moves.
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// Spreads items around the point they currently share, along x or y, keeping the group centred
    /// there. With IsTween the moves run over one second through iTween; otherwise positions are
    /// written at once. It relies on all items starting at the same spot, since each offset is
    /// added to the item's own position.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    // A single item needs no spreading.
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    else
                    if (Ist.Count % 2 == 0)
                    {
                        // With an even count the two middle items move half a spacing each way, so
                        // the group centres on the start point; e.g. spacing 0.8 gives ±0.4, then
                        // ±1.2.
                        float LeftDis = Objdistance / 2;
                        // Walks from the middle-left item outward to index 0, growing the offset
                        // by one spacing per step.
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - LeftDis, "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - LeftDis,
                                        Ist[Ist.Count / 2 - 1].transform.position.y,
                                        Ist[Ist.Count / 2 - 1].transform.position.z);
                                }

                                LeftDis += Objdistance;
                            }
                            else
                            {

                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - LeftDis, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - LeftDis,
                                        Ist[i].transform.position.y,
                                        Ist[i].transform.position.z);
                                }
                                LeftDis += Objdistance;
                            }

                        }

                        // Mirrors the loop above for the middle-right item and those after it.
                        float RightDis = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + RightDis, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + RightDis,
                                        Ist[Ist.Count / 2].transform.position.y,
                                        Ist[Ist.Count / 2].transform.position.z);
                                }

                                RightDis += Objdistance;
                            }
                            else
                            {

                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + RightDis, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + RightDis,
                                         Ist[i].transform.position.y,
                                         Ist[i].transform.position.z);
                                }
                                RightDis += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        // With an odd count the middle item stays put and the others move out by
                        // whole spacings.
                        float LeftDis = Objdistance;
                        // Example: three items with spacing 1 end up at -1, 0 and +1 from the
                        // start.
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - LeftDis, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - LeftDis,
                                    Ist[i].transform.position.y,
                                    Ist[i].transform.position.z);
                            }

                            LeftDis += Objdistance;
                        }
                        // The loop starts one past the middle, so the middle item Count / 2 is
                        // left in place.
                        float RightDis = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {

                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + RightDis, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + RightDis,
                                     Ist[i].transform.position.y,
                                     Ist[i].transform.position.z);
                            }
                            RightDis += Objdistance;
                        }
                    }
                    break;
                // Same scheme as the horizontal case, applied to y, with lower indices moving down
                // and higher ones up.
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    else
                    if (Ist.Count % 2 == 0)
                    {
                        // Example: four sticks with spacing 0.8 move by -1.2, -0.4, +0.4 and +1.2
                        // along y.
                        float bottomDis = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - bottomDis, "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x,
                                    Ist[Ist.Count / 2 - 1].transform.position.y - bottomDis,
                                    Ist[Ist.Count / 2 - 1].transform.position.z);
                                }

                                bottomDis += Objdistance;
                            }
                            else
                            {

                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - bottomDis, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                        Ist[i].transform.position.y - bottomDis,
                                        Ist[i].transform.position.z);
                                }
                                bottomDis += Objdistance;
                            }

                        }

                        float topDis = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + topDis, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x,
                                        Ist[Ist.Count / 2].transform.position.y + topDis,
                                        Ist[Ist.Count / 2].transform.position.z);
                                }

                                topDis += Objdistance;
                            }
                            else
                            {

                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + topDis, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                         Ist[i].transform.position.y + topDis,
                                         Ist[i].transform.position.z);
                                }
                                topDis += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float bottomDis = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - bottomDis, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y - bottomDis,Ist[i].transform.position.z);
                            }

                            bottomDis += Objdistance;
                        }
                        float topDis = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {

                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + topDis, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                     Ist[i].transform.position.y + topDis,
                                     Ist[i].transform.position.z);
                            }
                            topDis += Objdistance;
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
    /// Draws one straight line from obj plus the first offset pair to each item in objList plus the
    /// second offset pair. Called every frame from Update while m_IsSetLine is set, so the lines
    /// track moving items.
    /// </summary>
    void SetLine(GameObject obj, List<GameObject> objList, float OffsetX, float OffsetY,float OffsetTargetX, float OffsetTargetY)
    {
        // Old lines must be removed before drawing new ones, or each frame would leave another set
        // of lines behind.
        ClearLine();
        for (int i = 0; i < objList.Count; i++)
        {
            // Positions are world coordinates read at call time, so a tween in progress is drawn
            // where it is in this frame.
            m_linePos[0] = new Vector2(obj.transform.position.x + OffsetX, obj.transform.position.y + OffsetY);
            m_linePos[1] = new Vector2(objList[i].transform.position.x + OffsetTargetX, objList[i].transform.position.y + OffsetTargetY);
            // A discrete line of two points is a single segment, 0.05 wide, drawn with the base
            // class's default material.
            m_line = new VectorLine("line", m_linePos,
                p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = this.transform;
           m_line.color = new Color32(60, 120, 210, 255);
            m_line.Draw();
            m_listLines.Add(m_line);
        }GameObject m_Obj;
        // Vectrosity draws into its own canvas; switching it to world space with sorting order 6
        // puts the lines in the scene's sprite order.
        if ((m_Obj=GameObject.Find("VectorCanvas"))){
            m_Obj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            m_Obj.GetComponent<Canvas>().sortingLayerName = "Default";
            m_Obj.GetComponent<Canvas>().sortingOrder = 6;
        }
        
    }

    /// <summary>
    /// Destroys the recorded lines and empties the list so stale VectorLine references are not
    /// kept.
    /// </summary>
    void ClearLine()
    {
        for (int i = 0; i < m_listLines.Count; i++)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }
    /// <summary>
    /// 重做当前问题
    /// </summary>
    void RedoCurrentTest()
    {
        if (m_duringAnimation)
            return;
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }
    /// <summary>
    /// Tablet input needs a press and release on the same number button. "down" marks the button
    /// and lights its rim, "exit" cancels the mark, and "up" accepts the button only if a mark is
    /// still held.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                if (sender != p_iOSConfirmButton)
                {
                }
                break;
            case "exit":
                // On tablets a button is only confirmed if the press that started on it also ends
                // on it; leaving the button clears that press.
                if (sender != p_iOSConfirmButton&&m_buttonName.transform.parent.name=="NumberButtonGroup"&&m_IsSelectButtonClick==m_buttonName)
                {
                    m_IsSelectButtonClick=null;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                }
                break;
            case "down":
                if (sender == p_iOSConfirmButton)
                {
                    // Pressing the confirm button only switches it off through
                    // ChangeiOSConfirmButton; it never answers the question.
                    ChangeiOSConfirmButton(false);
                }
                else if (m_buttonName.transform.parent.name=="NumberButtonGroup"){
                  m_IsSelectButtonClick=m_buttonName;
                  m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                }
                break;
            case "up":
                // The bare m_IsSelectButtonClick test uses Unity's object truthiness, so it passes
                // only while a marked button still exists.
                if (sender != p_iOSConfirmButton&&m_buttonName.transform.parent.name=="NumberButtonGroup"&&m_IsSelectButtonClick)
                {
                    m_IsSelectButtonClick=null;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    // Setting m_duringAnimation blocks MouseActions until NewTest clears it, so a
                    // second tap cannot start another answer run.
                    m_duringAnimation = true;
                    // The 0.3 second delay lets the lit rim show before HideBtn starts the answer
                    // animation.
                    Invoke("HideBtn", 0.3f);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Input is dropped entirely while an answer animates. Otherwise the base class handles the
    /// event first, and the redo button and status bar are dealt with before any number button
    /// logic.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;
        // Redo still falls through to the checks below, so p_redo also becomes m_buttonName unless
        // it sits under the status bar.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status bar buttons are handled by the base class only and must not become m_buttonName.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // The confirm button never becomes m_buttonName, so the last number button pressed stays
        // the current one.
        if (sender!=p_iOSConfirmButton){
            m_buttonName=sender;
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
                    // On desktop, hovering lights the rim and leaving turns it off, for number
                    // buttons only.
                    if (m_buttonName.transform.parent.name=="NumberButtonGroup")
                    {
                     m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name=="NumberButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    break;
                case "down":
                    if (m_buttonName.transform.parent.name=="NumberButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        // On desktop a single press commits the answer at once, with no release
                        // check.
                        m_duringAnimation = true;
                        Invoke("HideBtn", 0.3f);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Shrinks every other number button to zero and then hides it. The chosen button waits one
    /// second, then travels to the number button goal dot at speed 6; its arrival starts
    /// MoveCurrentNumberButton.
    /// </summary>
    void HideBtn()
    {
        for (int i = 0; i < m_NumberButtonIst.Count; i++)
        {
            if (m_NumberButtonIst[i] != m_buttonName)
            {
                iTween.ScaleTo(m_NumberButtonIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_NumberButtonIst[i], "oncompletetarget", this.gameObject));
            }
            else
            {
                m_CurrentClickTarget = m_NumberButtonIst[i];
                // int.Parse depends on the name set in InitNumberButton; renaming number buttons
                // would throw here.
                m_CurrentClickTargetNumber=int.Parse(m_CurrentClickTarget.name);
                m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);
                iTween.MoveTo(m_CurrentClickTarget, iTween.Hash("position", m_NumberButtonGoalDot.transform.position, "speed", 6, "delay", 1, "easeType", iTween.EaseType.linear, "oncomplete", "MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget, "oncompletetarget", this.gameObject));
            }
        }
    }
    /// <summary>
    /// Shared iTween oncomplete target that deactivates the object passed as the callback
    /// parameter.
    /// </summary>
    void Hide(GameObject I)
    {
        I.SetActive(false);
    }
    /// <summary>
    /// Fades the chosen button's "Idle" art to transparent and hides it, leaving only its text
    /// children visible.
    /// </summary>
    void MoveCurrentNumberButton(GameObject I)
    {
        iTween.ColorTo(I.transform.Find("Idle").gameObject,
            iTween.Hash("a", 0, "time", 0.5f,
            "oncomplete", "Hide", "oncompleteparams", I.transform.Find("Idle").gameObject, "oncompletetarget", this.gameObject));
        // The shape starts moving one second after the chosen button reaches its spot and starts
        // fading.
        Invoke("MoveTarget", 1f); 
    }

    /// <summary>
    /// Tints both text children blue, then shifts the shape and its backdrop 2 units left together.
    /// Only the shape's tween carries the oncomplete, so MoveTargetAfter runs once.
    /// </summary>
    void MoveTarget()
    {
        m_CurrentClickTarget.transform.Find("Text/NumberText").GetComponent<TextMesh>().color=new Color32(80,166,255,255);
        m_CurrentClickTarget.transform.Find("Text/TypeText").GetComponent<TextMesh>().color=new Color32(80,166,255,255);
        iTween.MoveBy(m_ELASTargetObject, iTween.Hash("x", -2, "speed", 3.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "MoveTargetAfter", "oncompletetarget", this.gameObject));
        iTween.MoveBy(m_ELASTargetObjectBG, iTween.Hash("x", -2, "speed", 3.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
    }
    /// <summary>
    /// Fades and hides the backdrop, greys the type text, and lifts the number text to world y 1;
    /// that move's completion starts AgainMoveText.
    /// </summary>
    void MoveTargetAfter()
    {
        iTween.ColorTo(m_ELASTargetObjectBG, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f,
            "oncomplete", "Hide", "oncompleteparams", m_ELASTargetObjectBG, "oncompletetarget", this.gameObject));
        m_CurrentClickTarget.transform.Find("Text/TypeText").GetComponent<TextMesh>().color=new Color32(51,51,51,255);
        iTween.MoveTo(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject, iTween.Hash("y", 1, "time", 1f, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "AgainMoveText", "oncompletetarget", this.gameObject));
    }
    void AgainMoveText()
    {
        // The name is the count, value plus m_IndexOffset, so the number text now shows the picked
        // count.
        m_CurrentClickTarget.transform.Find("Text/NumberText").GetComponent<TextMesh>().text=m_CurrentClickTarget.name;
        m_CurrentClickTarget.transform.Find("Text/NumberText").GetComponent<TextMesh>().color=new Color32(51,51,51,255);
        m_CurrentClickTarget.transform.Find("Text/TypeText").GetComponent<TextMesh>().color=new Color32(80,166,255,255);
        // When this move ends, stick creation is queued 0.5 s later through
        // InvokeProduceMeasureTarget.
        iTween.MoveTo(m_CurrentClickTarget.transform.Find("Text/TypeText").gameObject,
           iTween.Hash("position",new Vector3(-3f,1f,0), "time", 1f, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeProduceMeasureTarget", "oncompletetarget", this.gameObject));
    }
    void InvokeProduceMeasureTarget()
    {
        Invoke("ProduceMeasureTarget",0.5f);
    }
    /// <summary>
    /// Hides the type label, creates the counted sticks above the number, starts the per-frame
    /// lines, splits the sticks into right and surplus, and starts the coroutine that moves them
    /// onto the shape.
    /// </summary>
    void ProduceMeasureTarget()
    {
        m_CurrentClickTarget.transform.Find("Text/TypeText").gameObject.SetActive(false);
        // One stick per counted value, e.g. picking "5" creates five sticks, centred vertically
        // above the number.
        InitSelectTarget(m_CurrentClickTargetNumber, new Vector3(-3f, 1.2f, 0), 1);
        // Update now redraws lines from the number to every stick while the sticks spread out.
        m_IsSetLine = true;
        Distinguish_Right_Error_Dot();
        StartCoroutine(MoveToTargetRelativelyTargetDot());
    }
    /// <summary>
    /// Only fills the lists, which ClearALLTarget empties; calling it twice for one question would
    /// add the same sticks again.
    /// </summary>
    void Distinguish_Right_Error_Dot()
    {
        // The first m_AllTargetDotIst.Count sticks are the ones that fit the shape; any beyond
        // that go to the error list. E.g. 6 sticks on a 4-dot shape gives 4 right and 2 error
        // sticks.
        if (m_SelectTargetIst.Count<=m_AllTargetDotIst.Count){
           for (int i = 0; i < m_SelectTargetIst.Count; i++)
           {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
           }

        }else{
            for (int i = 0; i < m_AllTargetDotIst.Count; i++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }
            for (int i = m_AllTargetDotIst.Count; i < m_SelectTargetIst.Count; i++)
            {
                  m_ErrorTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
    }

    /// <summary>
    /// The one-second wait matches the one-second spreading tween, so the lines follow the sticks
    /// until they settle. Then the lines are removed, the number fades to 0.2 alpha, and the right
    /// sticks head to the shape.
    /// </summary>
    IEnumerator MoveToTargetRelativelyTargetDot()
    {
        yield return new WaitForSeconds(1);
        m_IsSetLine = false;
        ClearLine();
        iTween.ColorTo(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject,
           iTween.Hash("a",0.2f,"time",1,"delay",0.5f));
        MoveRightTargetList(m_RightTargetIst,m_AllTargetDotIst,m_CurrentType[m_currentTest]);
    }
    /// <summary>
    /// Pairs stick i with dot i and tweens both position and rotation. Ist must not be longer than
    /// targetIst, which the right and error split guarantees.
    /// </summary>
    void MoveRightTargetList(List<GameObject> Ist,List<GameObject>targetIst,int StateType)
    {
        for (int i = 0; i < Ist.Count; i++)
        {
            // Only the last stick's tween carries the oncomplete callback, so the next step runs
            // once, after the last (longest-delayed) stick arrives.
            if (i==Ist.Count-1){
                if (StateType == 0)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position",targetIst[i].transform.position,
                        "time",1,"delay",0.5f+i*0.1f,"easeType", iTween.EaseType.linear,
                        "oncomplete","ShowRelativelyTargetSide","oncompletetarget",this.gameObject));
                }
                else if (StateType == 1)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position,
                        "time",1,"delay",0.5f+i*0.1f,"easeType", iTween.EaseType.linear,
                        "oncomplete", "ShowRelativelyTargetAngle","oncompletetarget",this.gameObject));
                }
            }else{
                // Each stick is delayed a further 0.1 s, e.g. stick 3 starts at 0.5 + 0.3 = 0.8 s,
                // giving a staggered arrival.
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position,
                   "time",1,"delay",0.5f+i*0.1f,"easeType", iTween.EaseType.linear));
            }
            // Sticks also take each target dot's rotation, so they line up along the edges.
            iTween.RotateTo(Ist[i],iTween.Hash("rotation",targetIst[i].transform.eulerAngles,
                "time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Stretches each right side stick along y to its stored edge length. The last stick's tween
    /// starts MoveToTargetRelativelyCloseDot, and all the tweens share the same delay and duration.
    /// </summary>
    void ShowRelativelyTargetSide()
    {
        int SideIndex = 0;
        // Only shape index 0 reads the first length table; every other shape reads the second one,
        // indexed by variant.
        if (m_TargetIndex[m_currentTest][0] == 0)
        {
            SideIndex = 0;
        }
        else
        {
            SideIndex = 1;
        }
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if(i==m_RightTargetIst.Count-1){
                // The stick's "Enter" part is stretched along y to the edge length stored for this
                // shape variant and side index i, so m_SideLong must have at least as many entries
                // per variant as there are right sticks.
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y",m_SideLong[SideIndex][m_TargetTypeIndex[m_currentTest]][i],
                  "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
            }else{
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[SideIndex][m_TargetTypeIndex[m_currentTest]][i],
                  "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
            
        }
    }
    /// <summary>
    /// For angle questions each right stick fades out its "Enter" art and fades in its "Target"
    /// angle marker; the last fade-in starts MoveToTargetRelativelyCloseDot.
    /// </summary>
    void ShowRelativelyTargetAngle()
    {
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
            if (i==m_RightTargetIst.Count-1){
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject,
                    iTween.Hash("a",0,"time",1f,"delay",0.5f,"easetype",iTween.EaseType.linear,
                        "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
            }else{
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject,
                    iTween.Hash("a",0,"time",1f,"delay",0.5f,"easetype",iTween.EaseType.linear));
            }
            
        }
    }
    /// <summary>
    /// Slides every right stick from its target dot to its close dot, half a second after a
    /// half-second delay; the last one's arrival triggers TargetJudge.
    /// </summary>
    void MoveToTargetRelativelyCloseDot()
    {
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if (i==m_RightTargetIst.Count-1){
                // Sticks move from the shape's target dots to its close dots, which are indexed in
                // the same order, so both dot lists must be at least as long as m_RightTargetIst.
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position,
                  "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "TargetJudge", "oncompletetarget", this.gameObject));
            }else{
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position,
                  "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
            }
             iTween.RotateTo(m_RightTargetIst[i], iTween.Hash("rotation", m_AllCloseDotIst[i].transform.eulerAngles,
                "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
        }
    }
    /// <summary>
    /// Succeeds on the dot count: if the right sticks fill every close dot, the shape's outline and
    /// fill are revealed and the sticks fade out before ErrorJudge checks for surplus sticks. If
    /// there are fewer right sticks than close dots, the right sticks flash red and the shape
    /// drops.
    /// </summary>
    void TargetJudge()
    {
        //判断选择出来的目标与原性食管是否一致，
        if (m_RightTargetIst.Count == m_AllCloseDotIst.Count)
        {

            // "Target" fades in from transparent over 0.5 seconds, and "Fill" fades in after a 2
            // second delay.
            m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
            m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject, iTween.Hash("a", 0, "time", 1f, "delay", 2, "easeType", iTween.EaseType.linear));
            iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_ELASTargetObject.transform.Find("Rim").gameObject, "oncompletetarget", this.gameObject));
            for (int i = 0; i < m_RightTargetIst.Count; i++)
            {
                iTween.ColorTo(m_RightTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_RightTargetIst[i], "oncompletetarget", this.gameObject));
            }
            // Waits for the fill and fade tweens started above, up to 3 s, before judging extra
            // sticks.
            Invoke("ErrorJudge", 3.5f);
        }else if (m_RightTargetIst.Count < m_AllCloseDotIst.Count){
            if ( m_CurrentType[m_currentTest] == 0)
            {
                // Side questions flash the stretched stick art; angle questions flash the marker
                // inside each stick.
                StartCoroutine(ErrorFlicker(m_RightTargetIst, "Enter", 0.25f));
            }
            else if (m_CurrentType[m_currentTest] == 1)
            {
                StartCoroutine(ErrorFlicker(m_RightTargetIst, "Target/AngleTarget", 0.25f));
            }
        }
    }

    /// <summary>
    /// Runs after a successful dot match. Surplus sticks still make the answer wrong through
    /// ErrorFlicker; with none, the question is marked correct and finishing begins.
    /// </summary>
    void ErrorJudge()
    {
        // Even when all dots were covered, any surplus sticks make the answer wrong.
        if (m_ErrorTargetIst.Count>0){
            StartCoroutine(ErrorFlicker(m_ErrorTargetIst,"Enter", 0.25f));
        }else{
            m_currentTestIsCorrect = true;
            InvokeFinish();
        }
            
    }
    /// <summary>
    /// 错误闪烁 
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="Path"></param>
    /// <param name="FlickerTime"></param>
    IEnumerator ErrorFlicker(List<GameObject> Ist, string Path, float FlickerTime)
    {
        // The pause lets the previous movement finish before the red flashes start.
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
        }

        yield return new WaitForSeconds(FlickerTime);

        for (int i = 0; i < Ist.Count; i++)
        {

            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetChangeColor;
        }
        yield return new WaitForSeconds(FlickerTime);
        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
        }
        yield return new WaitForSeconds(FlickerTime);
        // The flash ends on the error colour, then the wrong sticks or the shape drop.
        ErrorDropOut(m_CurrentType[m_currentTest]);
    }
    /// <summary>
    /// 判断错误结果后隐藏物体
    /// </summary>
    void ErrorDropOut(int type)
    {
        m_currentTestIsCorrect = false;
        if (m_RightTargetIst.Count<m_AllCloseDotIst.Count){
            // The failure marker is placed at the shape's left edge so FailedEffect shows it where
            // the shape fell.
            m_ErrorGoalDot.transform.position=new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x,0,0);
            // The landing y is the ground's centre plus half the shape sprite's height.
            float BotOffectY = m_ELASGround.transform.position.y+m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;
            iTween.MoveTo(m_ELASTargetObject, iTween.Hash("y",BotOffectY,"time",1,"delay",0.5f,"easeType",iTween.EaseType.easeInBack));
            iTween.MoveTo(m_SelectTargetGroup, iTween.Hash("y",BotOffectY-1,"time",1,
                "delay",0.5f,"easeType",iTween.EaseType.easeInBack,
                "oncomplete","InvokeFinish","oncompletetarget",this.gameObject));
        }
        else if (type == 0)
        {
            // For side sticks the x and y extents are swapped because the sticks were rotated 90
            // degrees when created.
            m_ErrorGoalDot.transform.position=new Vector3(-3.1f-m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y
                ,0,0);
            float BotOffectY = m_ELASGround.transform.position.y +m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.x;
            for (int i = 0; i < m_ErrorTargetIst.Count; i++)
            {
                if (i==0){
                    if (i==m_ErrorTargetIst.Count-1){
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y",BotOffectY,"time",1,
                            "delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack,
                            "oncomplete","InvokeFinish","oncompletetarget",this.gameObject));
                    }else{
                       iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y",BotOffectY,"time",1,
                            "delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack));
                    }
                }else{
                     if (i==m_ErrorTargetIst.Count-1){
                        // Every stick after the first lands a little higher, 0.14 per index, so
                        // the dropped sticks stack instead of overlapping; angle sticks use 0.18.
                        iTween.MoveTo(m_ErrorTargetIst[i],
                            iTween.Hash("y",BotOffectY+i*0.14f,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack,
                                "oncomplete","InvokeFinish","oncompletetarget",this.gameObject));
                    }else{
                        iTween.MoveTo(m_ErrorTargetIst[i],
                            iTween.Hash("y",BotOffectY+i*0.14f,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack));
                    }
                }
            }

        }
        else if (type == 1)
        {
            // Angle sticks were not rotated when created, so their x extent is used as is, and the
            // landing height uses the full sprite height.
            m_ErrorGoalDot.transform.position=new Vector3(-3.1f-m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.x
                ,0,0);
            float BotOffectY = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;
            for (int i = 0; i < m_ErrorTargetIst.Count; i++)
            {
                if (i==0){
                     if (i==m_ErrorTargetIst.Count-1){
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y",BotOffectY,"time",1,
                            "delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack,
                            "oncomplete","InvokeFinish","oncompletetarget",this.gameObject));
                        }else{
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y",BotOffectY,"time",1,
                            "delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack));
                        }
                }else{
                     if (i==m_ErrorTargetIst.Count-1){
                        iTween.MoveTo(m_ErrorTargetIst[i],
                            iTween.Hash("y",BotOffectY+i*0.18f,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack,
                                "oncomplete","InvokeFinish","oncompletetarget",this.gameObject));
                    }else{
                      iTween.MoveTo(m_ErrorTargetIst[i],
                            iTween.Hash("y",BotOffectY+i*0.18f,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack));
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// The single path into Finish, reached from both ErrorJudge and the oncomplete of the last
    /// falling tween.
    /// </summary>
    void  InvokeFinish()
    {
        // Small delay so the final drop settles before the player and status bar update.
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// Shows the player again. A correct answer advances and reports progress; a wrong one moves
    /// p_beaconMiddle to the error goal dot and reports failure, leaving m_currentTest unchanged.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);
        // On success the question index advances and progress is m_currentTest / m_maxTest, e.g. 3
        // of 7 gives about 0.43; a wrong answer keeps the same question.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Computed after the increment, so finishing the last question gives exactly 1.
            float ratioFinished = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(ratioFinished);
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
    /// Puts the middle beacon where ErrorDropOut placed m_ErrorGoalDot for this failure.
    /// </summary>
    void FailedEffect()
    {
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }

    /// <summary>
    /// Destroys the per-question scene objects and empties every per-question list. The sticks,
    /// buttons and angle markers go with their group parents, so no list keeps references to
    /// destroyed objects.
    /// </summary>
    void ClearALLTarget()
    {
        if (m_ELASTargetObjectBG != null)
        {
            GameObject.Destroy(m_ELASTargetObjectBG);
        }
        if (m_ELASTargetObject != null)
        {
            GameObject.Destroy(m_ELASTargetObject);
        }
        if (m_SelectTargetGroup != null)
        {
            GameObject.Destroy(m_SelectTargetGroup);
        }
        if (m_TargetButtonGroup != null)
        {
            GameObject.Destroy(m_TargetButtonGroup);
        }
        if (m_NumberButtonGroup != null)
        {
            GameObject.Destroy(m_NumberButtonGroup);
        }
        m_SelectTargetIst.Clear();
        m_NumberButtonIst.Clear();
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        m_RightTargetIst.Clear();
        m_ErrorTargetIst.Clear();
    }
    /// <summary>
    /// Rebuilds the question at the current m_currentTest, whether that index was advanced by a
    /// correct answer or kept by a redo or failure.
    /// </summary>
    protected override void NewTest() {
        // Everything from the previous question is destroyed and the lists cleared before
        // BuildSectionUI makes new objects, or old sticks would be counted again.
        ClearALLTarget();
        // Re-enables input for the new question only once the old objects are gone.
        m_duringAnimation = false;
        // Clears any half-finished tablet press so it cannot carry into the next question.
        m_IsSelectButtonClick=null;
        BuildSectionUI();
    }

}
