/*
 * Runs a seven-test counting exercise: a shape is shown with three numbered buttons, and pressing
 * one builds that many pieces, lays them onto the shape's points and judges the result. Start
 * loads prefabs from the asset bundle and sets fonts and the background. It then rolls every
 * test's shape, variant, buttons and mode into per-test arrays and builds the first test's scene.
 * A button press sets m_duringAnimation, which blocks input, and starts a chain of Invoke,
 * coroutine and iTween oncomplete callbacks that ends in Finish. ClearALLTarget empties each
 * test's groups and lists before NewTest rebuilds them from the arrays indexed by m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Uses the p_-prefixed members and helpers such as BuildCommonUI and UpdateStatusBarOnSuccess that
/// it inherits from SectionManager, and overrides LoadAssetBundle, InitGameVariables,
/// BuildSectionUI, MouseActions and NewTest.
/// </summary>
public class ShapeTypesLIManager : SectionManager {

    //****借用ArrangeType的类型枚举****
    enum ArrangeType
    {
        /// <summary>
        /// Only the two OneRow members reach ArrangeTarget, and only CentreArrangeVertical is
        /// passed to CentreArrangeTarget in this class; the MoreRow members have no case in either
        /// switch, so passing one moves nothing.
        /// </summary>
        OneRowRandomNumHorizontal,   //横向排列，允许数量的不确定性
        OneRowRandomNumVertical,      //纵向排列，允许数量的不确定性
        CentreArrangeHorizontal,     //居中排列，横向排列
        CentreArrangeVertical,       //居中排列，纵向排列
        MoreRowFixedNumHorizontal,     //多行的位置数量已知的情况下，横向排列
        MoreRowFixedNumVertical      //多行的位置数量已知的情况下，纵向排列
    };
    //本Section实例化物体的容器
    private GameObject m_buttonName, m_CurrentClickTarget;
    /// <summary>
    /// Number of pieces to build, parsed from the pressed button's name, which is its package index
    /// plus m_IndexOffset; a button built from package index 1 is named "4" and produces four
    /// pieces.
    /// </summary>
    private int m_CurrentClickTargetNumber;
    /// <summary>
    /// The number button pressed on a tablet and not yet released or left; the up event starts the
    /// animation only while this is non-null, and NewTest clears it.
    /// </summary>
    private GameObject m_IsSelectButtonClick;
    //边长数值集合
    //80 45 0 Target 边长数值集合 0:侧角类型 1:腰角类型  List[0]:三个侧边都是长度相同的 List[1]:两侧边长度相同的 List[2]:所有侧边长度都不相同的 List[3]:底边和一条侧边组成等腰
    private List<List<float>>[] m_SideLong = new List<List<float>>[2];
    //125 66 CBD9FD 按钮的数量
    private int m_buttonMax = 3;
    //130 70 0 修正四个类型（一个Target唯一物体两个种类型即侧角与腰角）初始化低位索引一致
    private int m_IndexOffset = 3;
    
	//审核所需参数初始化
	private int m_maxResult = 10;	
	//测试题目的数量
	private int m_maxTest = 7;
	
	//当前关卡的索引
	private int m_currentLevel = 0;
	
	//当前正在进行的测试号
	private int m_currentTest = 0;
	
	//当前正在做的这道题是否做对了
	private bool m_currentTestIsCorrect;
	
	//在做动画的时候，不能进行操作，以免出现意外
	private bool m_duringAnimation = false;
    //颜色整定(错误闪烁时，将误差物体颜色整定成现象错误，反之成橙色)
    private Color32 m_TargetChangeColor = new Color32(137,62,27,255);
    /// <summary>
    /// ErrorFlicker alternates pieces between this colour and m_TargetChangeColor, and ends on this
    /// one.
    /// </summary>
    private Color32 m_TargetErrorColor = new Color32(255,90,90,255);
	
	// 位置索引
    private List<int>[] m_TargetIndex;
    /// <summary>
    /// Per-test variant index inside the chosen shape group of m_ELASTargetObjectIst; it also
    /// selects the row of m_SideLong used when side pieces are stretched.
    /// </summary>
    private int[] m_TargetTypeIndex;
	/// <summary>
	/// Per-test list of m_buttonMax distinct indices into m_ELASNumberButtonIst; InitGameVariables
	/// makes one of them equal to that test's m_TargetIndex entry.
	/// </summary>
	private List<int>[] m_NumberButtonIndex;
    /// <summary>
    /// Per-test mode: 0 uses side pieces and the SideDot points, 1 uses angle pieces and the
    /// AngleDot points; it is 1 when the variant index is 0 and 0 otherwise.
    /// </summary>
    private int[] m_CurrentType;
    /// <summary>
    /// Scratch values for the random draws in InitGameVariables; they mean nothing outside that
    /// method's loops.
    /// </summary>
    private int m_TempTargetIndex = 0;
    private int m_TempNumberButtonIndex = 0;

	//三级目录包体声明
    private GameObject m_ELASAnglePackagePrefab;        //腰角三角形算包
    private GameObject m_ELASNumberButtonPackagePrefab; //数字按钮算包
    private GameObject m_ELASTargetObjectPackagePrefab; //目标物体算包
	
	//二级目录预设件声明
	private GameObject m_ELASNumberPanelPrefab;         //数字显示板
    private GameObject m_ELASCancelButtonPrefab;        //取消按钮
    private GameObject m_ELASAngleButtonPrefab;         //腰角交互按钮
    private GameObject m_ELASSideButtonPrefab;          //侧角交互按钮
    private GameObject m_ELASTargetButtonPrefab;        //目标物体的按钮
    private GameObject m_ELASelectTargetPanelPrefab;    //选中目标选项的指示板
    private GameObject m_ELASGroundPrefab;              //地面平台
    private GameObject m_ELASFunctionGotPrefab;         //功能目标点集锦
	
    //三级目录实例化声明
    private GameObject m_ELASTargetObject;      //实例化Target
    /// <summary>
    /// Copy of the target-button prefab that sits behind the shape at 1.1 scale; it slides left
    /// with the shape and is faded and deactivated in MoveTargetAfter.
    /// </summary>
    private GameObject m_ELASTargetObjectBG;    //实例化Target
    private GameObject m_ELASNumberButton;      //实例化数字按钮
    private GameObject m_ELASTargetButton;      //实例化目标物体的按钮
    /// <summary>
    /// Last piece created by InitSelectTarget; every piece is also stored in m_SelectTargetIst,
    /// which is the list later steps read.
    /// </summary>
    private GameObject m_SelectTarget;          //实例化交互目标
    /// <summary>
    /// Angle graphic placed under a piece's Target child in mode 1; ErrorFlicker reaches it through
    /// the path Target/AngleTarget.
    /// </summary>
    private GameObject m_AngleTarget;           //实例化交互目标
    private GameObject m_ELASCancelButton;      //实例化取消按钮

    //二级目录实例化声明
    private GameObject m_ELASGround;            //实例化地面平台
    private GameObject m_ELASNumberPanel;       //实例化数字显示板
    private GameObject m_ELASNumberPanelText;   //实例化数字显示板中选中目标的数量显示文本 - 即“0”
    private GameObject m_ELASelectTargetPanel;  //实例化选中目标选项的指示板
    private GameObject m_ELASFunctionGot;       //实例化功能目标点集锦
    
    //容器层
    private GameObject m_SelectTargetGroup;     //选中目标组
    /// <summary>
    /// InitGroup creates these groups at the origin, so children given a localPosition land at the
    /// matching world coordinates, and destroying a group in ClearALLTarget removes everything
    /// under it.
    /// </summary>
    private GameObject m_TargetButtonGroup;     //目标物体预设按钮组
    private GameObject m_NumberButtonGroup;     //数字按钮组
    
    //集合层
    private List<GameObject> m_SelectTargetIst = new List<GameObject>();    //选中目标集合
    /// <summary>
    /// Buttons of the current test in creation order; ArrangeTarget stacks them and HideBtn
    /// compares each with m_buttonName to find the pressed one.
    /// </summary>
    private List<GameObject> m_NumberButtonIst = new List<GameObject>();    //数字按钮集合
    /// <summary>
    /// Filled by ErgodicTargetDot from the shape's TargetDot children; its length caps how many
    /// pieces count as right.
    /// </summary>
    private List<GameObject> m_AllTargetDotIst = new List<GameObject>();    //实例化Target中所有需要放置的目标点集合
    /// <summary>
    /// Filled from the CloseDot children; TargetJudge compares the right-piece count with this
    /// length, and right pieces move onto these points by index.
    /// </summary>
    private List<GameObject> m_AllCloseDotIst = new List<GameObject>();     //实例化Target中所有需要囊括的目标点集合
    /// <summary>
    /// The first m_AllTargetDotIst.Count pieces of the selection, or all of them when they fit.
    /// </summary>
    private List<GameObject> m_RightTargetIst = new List<GameObject>();     //存储正确的Target
    /// <summary>
    /// Pieces beyond the target-point count; any entry here makes ErrorJudge fail the test.
    /// </summary>
    private List<GameObject> m_ErrorTargetIst = new List<GameObject>();     //存储错误的Target
    
    /// <summary>
    /// Children of the angle package, indexed by the test's shape index when mode-1 pieces are
    /// built.
    /// </summary>
    private List<GameObject> m_ELASAngleIst = new List<GameObject>();       //ELASAnglePackagePrefab集合
    /// <summary>
    /// Slot i holds the children of the package's i-th child; InitBackGround fills one slot per
    /// child, so the package can have at most eight children, and the rolled shape index only ever
    /// reads slots 0 to 3.
    /// </summary>
    private List<GameObject> [] m_ELASTargetObjectIst = new List<GameObject> [8];       //ELASTargetObjectPackagePrefab集合 [用8是因为全部集合前三项都是侧角，随机生成可能会有问题]
    /// <summary>
    /// Number-button prefabs in package order; a button's index here plus m_IndexOffset becomes its
    /// name and therefore its piece count.
    /// </summary>
    private List<GameObject> m_ELASNumberButtonIst = new List<GameObject> ();           //ELASNumberButtonPackagePrefab集合

    //目标层 - 必要功能部件
    private GameObject m_TargetGoalDot;         //目标点 - 放置目标物体
    private GameObject m_SelectTargetGoalDot;   //选项目标点 - 放置选项物体
    private GameObject m_NumberButtonGoalDot;   //数字按钮目标点 - 放置算式数字按钮
    private GameObject m_TargetButtonGoalDot;   //目标按钮点 - 放置目标预设按钮
    private GameObject m_PanelGoalDot;          //面板目标点 - 放置选项面板
    private GameObject m_NumberPanelGoalDot;    //数字面板目标点 - 放置数字面板
    /// <summary>
    /// ErrorDropOut moves this point to the left edge of the failing part, and FailedEffect puts
    /// the beacon there.
    /// </summary>
    private GameObject m_ErrorGoalDot;          //错误目标点 - 放置错误物体
    
    //连线
    VectorLine m_line;
    /// <summary>
    /// Lines currently drawn; ClearLine destroys them and empties the list before SetLine draws a
    /// new set.
    /// </summary>
    List<VectorLine> m_listLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer that holds the start and end of each line before it is drawn.
    /// </summary>
    List<Vector2> m_linePos = new List<Vector2>(){Vector2.zero, Vector2.zero};
    /// <summary>
    /// While this is true and the game is not blocked, Update redraws lines from the pressed
    /// button's number to each piece; ProduceMeasureTarget sets it and the placing coroutine clears
    /// it after one second.
    /// </summary>
    private bool m_IsSetLine = false;
    
    /// <summary>
    /// Prefab whose sprite, and optional Top child, ChangeBackGround copies onto the scene.
    /// </summary>
    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    /// <summary>
    /// Created only when the background prefab has a Top child; it is drawn at sorting order 90,
    /// above the other sprites set here.
    /// </summary>
    private GameObject m_BackGroundTop;
    
	// Use this for initialization
    void Start()
    {
		//构建通用UI
		BuildCommonUI();
		
		//初始化当前测试为0
		m_currentTest = 0;
		
		//资源
		LoadAssetBundle();
		
		//字体
		InitAllfont();
        
        //初始化背景
        InitBackGround();
		
		//初始化游戏变量
		InitGameVariables();
        
		//初始化关卡
		BuildSectionUI();
    }
	
	/// <summary>
	/// 每帧更新操作类型
	/// </summary>
	void Update () {
        // The lines are redrawn every frame because the pieces are tweening during this window,
        // and the lines have to follow them.
        if (p_blocked == false && m_IsSetLine == true)
        {
            // Lines start 0.5 right of the number text and end 0.5 left of each piece; in mode 1
            // the end is also lowered by 0.2.
            if (m_CurrentType[m_currentTest] == 0)
            {
                SetLine(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject, m_SelectTargetIst, 0.5f, 0f, -0.5f, 0f);
            }
            else
            {
                SetLine(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject, m_SelectTargetIst, 0.5f, 0f, -0.5f, -0.2f);
            }
        }
	}
    
    /// <summary>
    /// 加载资源，并实例化物体
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Each asset is looked up by name in p_assetBundle, which must already be loaded; Start
        // calls this before anything that reads these prefabs.
        m_ELASGroundPrefab = p_assetBundle.LoadAsset<GameObject>("ELASGround");
        
        m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASAnglePackage");
        m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASMultilayerTargetObjectPackage");
        m_ELASNumberButtonPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberButtonPackage");
        
        m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberPanel");
        m_ELASSideButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASSideButton");
        m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetButton");
        m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASCancelButton");
        m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASAngleButton");
        
        m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ELASFunctionGot");
        m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASelectTargetPanel");

        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Huang");
    }
    
    //易变字体适应中文
    void InitAllfont()
    {
        //数字按钮算包 
        for(int i = 0; i < m_ELASNumberButtonPackagePrefab.transform.childCount; i ++)                                          
        {
            //NumberText
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/NumberText").
                                            GetComponent<TextMesh> ().font =  ResourceManager.Instance.defaultChineseFont;
            // Edits the loaded prefab children themselves, so every button instantiated later in
            // InitNumberButton carries the default Chinese font and its matching material. Each
            // child must have Text/NumberText, Text/TypeText and Text/BGText, and this must run
            // after LoadAssetBundle and before BuildSectionUI.
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/NumberText").
                                            GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            //TypeText
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/TypeText").
                                            GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/TypeText").
                                            GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            //BGText
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/BGText").
                                            GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
            m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find("Text/BGText").
                                            GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
    }
    
    //初始化物体的所有正常值边长
    void InitTargetSizeLong()
    {
        //80 45 0 Target 边长数值集合 0:侧角类型 1:腰角类型  List[0]:三个侧边都是长度相同的 List[1]:两侧边长度相同的 List[2]:所有侧边长度都不相同的 List[3]:底边和一条侧边组成等腰
        m_SideLong[0] = new List<List<float>>();
        // Index [0] holds five rows of three values and [1] six rows of four.
        // ShowRelativelyTargetSide picks [0] when the shape index is 0 and [1] otherwise, takes
        // the row by variant index, and uses value i as the y scale of the i-th right piece's
        // Enter sprite. For example, shape 0 with variant 0 stretches three pieces to 3.83.
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][0].Add(3.83f);
        m_SideLong[0][0].Add(3.83f);
        m_SideLong[0][0].Add(3.83f);
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][1].Add(3.2f);
        m_SideLong[0][1].Add(3.2f);
        m_SideLong[0][1].Add(4.2f);
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][2].Add(2.9f);
        m_SideLong[0][2].Add(3.2f);
        m_SideLong[0][2].Add(5f);
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][3].Add(2.9f);
        m_SideLong[0][3].Add(3.6f);
        m_SideLong[0][3].Add(3.6f);
        m_SideLong[0].Add(new List<float>());
        m_SideLong[0][4].Add(4f);
        m_SideLong[0][4].Add(2.3f);
        m_SideLong[0][4].Add(4.2f);

        // Rows here have four entries, so one row can scale up to four right pieces.
        m_SideLong[1] = new List<List<float>>();
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][0].Add(3.31f);
        m_SideLong[1][0].Add(3.31f);
        m_SideLong[1][0].Add(3.31f);
        m_SideLong[1][0].Add(3.31f);
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][1].Add(3.2f);
        m_SideLong[1][1].Add(2.3f);
        m_SideLong[1][1].Add(1.6f);
        m_SideLong[1][1].Add(2.3f);
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][2].Add(3.2f);
        m_SideLong[1][2].Add(2.4f);
        m_SideLong[1][2].Add(3.2f);
        m_SideLong[1][2].Add(2.4f);
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][3].Add(3.2f);
        m_SideLong[1][3].Add(2.2f);
        m_SideLong[1][3].Add(3.2f);
        m_SideLong[1][3].Add(2.2f);
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][4].Add(3.2f);
        m_SideLong[1][4].Add(2.2f);
        m_SideLong[1][4].Add(1.6f);
        m_SideLong[1][4].Add(2.9f);
        m_SideLong[1].Add(new List<float>());
        m_SideLong[1][5].Add(2.3f);
        m_SideLong[1][5].Add(2.3f);
        m_SideLong[1][5].Add(2.3f);
        m_SideLong[1][5].Add(2.3f);
    }
    
    void ChangeBackGround(GameObject BG)
    {
        // Top edge used to pin the optional overlay: its local y is 6 minus half its height, so an
        // overlay 2 units tall sits at y 5 and its upper edge reaches 6 when the background is
        // unscaled and unrotated.
        float top = 6f;
        //设置Background();
        m_BackGround = GameObject.Find("Background");
        // Requires a scene object named Background with a SpriteRenderer; only its sprite and
        // sorting order are changed, and the object itself is reused.
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        if (BG.transform.Find("Top") != null)
        {
            // A new object is created on each call; InitBackGround makes the only call shown here.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0, top - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    //初始化背景
    void InitBackGround()
    {
        // Bottom edge of the play area; the ground is placed with its lower edge on it.
        float bottom = -6f;
        // The side lengths and the package lists below must be ready before InitGameVariables,
        // which reads the group counts of m_ELASTargetObjectIst and the length of
        // m_ELASNumberButtonIst.
        ChangeBackGround(m_BackGroundPrefab);

        //初始化边长数值
        InitTargetSizeLong();
        /************************************************** 三级功能目录包体初始化 ************************************************* */
        //腰角三角形目录包
        for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i ++)
        {
            m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
        }
        //目标物体目录包
        for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i ++)
        {
            // A ninth child would run past the eight-slot array.
            m_ELASTargetObjectIst[i] = new List<GameObject>();
            for (int j = 0; j < m_ELASTargetObjectPackagePrefab.transform.GetChild(i).childCount; j ++)
            {
                m_ELASTargetObjectIst[i].Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).transform.GetChild(j).gameObject);
            }
        }
        //数字按钮目录包
        for (int i = 0; i < m_ELASNumberButtonPackagePrefab.transform.childCount; i ++)
        {
            m_ELASNumberButtonIst.Add(m_ELASNumberButtonPackagePrefab.transform.GetChild(i).gameObject);
        }
        
        //实例化地面平台
        m_ELASGround = GameObject.Instantiate(m_ELASGroundPrefab);
        m_ELASGround.name = "Ground";
        
        //实例化功能目标点集锦
        m_ELASFunctionGot = GameObject.Instantiate(m_ELASFunctionGotPrefab);
        // The ground's y is bottom plus half its height, so a sprite 1 unit tall ends at y -5.5.
        // BuildSectionUI stands the player on it and ErrorDropOut aligns fallen parts to it. The
        // function-point set sits at the origin, so the local positions given in InitPritAndAllDot
        // are offsets from there.
        m_ELASFunctionGot.name = "ELASFunctionGot";
        
        //设置地面平台的位置
        m_ELASGround.transform.position = new Vector3(0, bottom +  m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        //设置功能目标点集锦的位置
        m_ELASFunctionGot.transform.position = Vector3.zero;
    }
    
    //产生数据参数
    protected override void InitGameVariables()
    {
        // Rolls every test's data up front, so redoing a test rebuilds the same shape and buttons;
        // only m_currentTest changes between tests. Levels 0 and 1 are handled, and any other
        // level leaves the variant index at its default 0.
        m_currentLevel = GameController.Instance.currentLevel;
        m_TargetIndex = new List<int>[m_maxTest];
        m_TargetTypeIndex = new int[m_maxTest];
        m_NumberButtonIndex = new List<int>[m_maxTest];
        m_CurrentType = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i ++)
        {
            // With maxCount 1 the loop ends after the first draw, so the duplicate check is only
            // reached if maxCount is raised.
            int maxCount = 1;   //设定唯一数据
            bool IsRepeat = false;
            bool IsSame = false;

            //产生唯一数据测试，直到集合个数等于设定唯一数据，结束循环
            m_TargetIndex[i] = new List<int>();
            while(m_TargetIndex[i].Count < maxCount)
            {
                // Integer Random.Range excludes the upper bound, so this draws 0 to 3 and only the
                // first four shape groups are used.
                m_TempTargetIndex = UnityEngine.Random.Range(0, 4);     //选择四个前项即三类三角形 选择的最小值必须设定为 0

                //直接添加的情况 [n为0时默认直接添加]
                if(m_TargetIndex[i].Count == 0)
                {
                    m_TargetIndex[i].Add(m_TempTargetIndex);
                    continue;
                }
                //增加列表判断方式 [n不为0时需要判断列表是否存在相同类型数值]
                IsRepeat = false;
                for (int j = 0; j < m_TargetIndex[i].Count; j ++)
                {
                    if (m_TempTargetIndex == m_TargetIndex[i][j])
                    {
                        IsRepeat = true;
                        break;
                    }
                }

                //如果不存在相同的数据
                if (IsRepeat == false)
                {
                    m_TargetIndex[i].Add(m_TempTargetIndex);
                }
            }
            
            //如果处于侧角模式，则设置为侧角目标，方便日后出现腰角目标
            if (m_currentLevel == 0)
            {
                // Integer Range(0, 1) can only return 0, so level 0 always uses the first variant
                // and therefore mode 1.
                m_TargetTypeIndex[i] = UnityEngine.Random.Range(0, 1);
            }
            //如果处于腰角模式，则设置所有物体目标
            else if(m_currentLevel == 1)
            {
                // Any variant of the chosen shape group, from 0 to its child count minus one.
                m_TargetTypeIndex[i] = UnityEngine.Random.Range(0, m_ELASTargetObjectIst[m_TargetIndex[i][0]].Count);
            }
            
            
            //产生唯一数据测试，直到集合个数等于设定唯一数据，结束循环
            m_NumberButtonIndex[i] = new List<int>();       //产生唯一数据测试，直到集合个数等于设定唯一数据，结束循环
            // Draws until three distinct indices exist; the number-button package needs at least
            // m_buttonMax children or this loop cannot finish.
            while(m_NumberButtonIndex[i].Count < m_buttonMax)
            {
                m_TempNumberButtonIndex = UnityEngine.Random.Range(0, m_ELASNumberButtonIst.Count);
                
                //直接添加的情况 [n为0时默认直接添加]
                if(m_NumberButtonIndex[i].Count == 0)
                {
                    m_NumberButtonIndex[i].Add(m_TempNumberButtonIndex);
                    continue;
                }
                //增加列表判断方式 [n不为0时需要判断列表是否存在相同类型数值]
                IsSame = false;
                for (int j = 0; j < m_NumberButtonIndex[i].Count; j ++)
                {
                    if (m_TempNumberButtonIndex == m_NumberButtonIndex[i][j])
                    {
                        IsSame = true;
                        break;
                    }
                }

                //如果不存在相同的数据
                if (IsSame == false)
                {
                    m_NumberButtonIndex[i].Add(m_TempNumberButtonIndex);
                }
            }
            // Makes sure one button carries the shape's own index. If none does, one random slot
            // is overwritten with it, and because that index was absent this cannot create a
            // duplicate; for example, buttons [4, 2, 0] with shape 1 may become [4, 1, 0].
            bool FindSame = false;
            for (int j = 0; j < m_NumberButtonIndex[i].Count; j++)
            {
                // With one shape per test the list is never empty here; the else branch only logs.
                if (m_TargetIndex[i].Count > 0)
                {
                    if (m_NumberButtonIndex[i][j] == m_TargetIndex[i][0])
                    {
                        FindSame = true;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("实例目标物体的列表为空，查看目标物体数据初始化");
                }
            }
            //加以矫正新的数据(侧面类型或底面类型+类型最低位索引 不同形状的元素整合后数据对应索引的情况下)
            if (FindSame == false)
            {
                m_NumberButtonIndex[i][UnityEngine.Random.Range(0, m_buttonMax)] = m_TargetIndex[i][0];
            }
			//根据目标物体类型设置相反的当前操作类型
            if (m_TargetTypeIndex[i] == 0)
            {
                // The mode is the opposite of the variant flag: variant 0 gives mode 1 (angle
                // pieces), and every other variant gives mode 0 (side pieces).
                m_CurrentType[i] = 1;
            }
            else
            {
                m_CurrentType[i] = 0;
            }
        }
    }
	
	//初始化放置实例化物体的目标箱 点
	void InitPritAndAllDot()
    {
        // The lookups run only on the first test; later tests reuse the references, which stay
        // valid because this class never destroys ELASFunctionGot.
        if (m_currentTest == 0)
        {
            m_TargetGoalDot = m_ELASFunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
            m_NumberButtonGoalDot = m_ELASFunctionGot.transform.Find("NumberButtonGoalDot").gameObject;
            m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find("TargetButtonGoalDot").gameObject;
            m_PanelGoalDot = m_ELASFunctionGot.transform.Find("PanelGoalDot").gameObject;
            m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
            m_ErrorGoalDot = m_ELASFunctionGot.transform.Find("ErrorGoalDot").gameObject;
        }
        //设置相对坐标0，0
        m_TargetGoalDot.transform.localPosition = new Vector3(3.5f, 1, 0);
        m_PanelGoalDot.transform.localPosition = new Vector3(0, -3, 0);
        // Reads the panel point's world y that was just set, so with an unscaled parent this gives
        // y -3.
        m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5, m_PanelGoalDot.transform.position.y, 0);
        m_NumberButtonGoalDot.transform.localPosition = new Vector3(-5, 3, 0);
        m_TargetButtonGoalDot.transform.localPosition = new Vector3(0, 2, 0);
        // Sits 0.3 above the select point, which is (-5, -2.7) under the same assumption.
        m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + 0.3f, 0);
        m_ErrorGoalDot.transform.localPosition = Vector3.zero;
    }

    //构建试验UI，画人感受应该的效果
    protected override void BuildSectionUI()
    {
        //player的一些初始估设置
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        // The player stays hidden during the test and Finish shows it. Its rotation is frozen, and
        // it is placed at x -8 standing on the ground, with y equal to the ground's y plus half
        // the player's sprite height.
        p_player.SetActive(false);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.transform.position = new Vector3(-8, m_ELASGround.transform.position.y + p_player.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        // The goal points must be set before InitTarget and InitNumberButton place objects on
        // them. ErgodicTargetDot must follow InitTarget because it reads the new instance's
        // children.
        InitPritAndAllDot();
        
        //初始化容器
        InitGroup();
        
        //初始化Target
        InitTarget();
        
        //遍历Target放置目标集合 与 紧凑目标集合
        ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);
        
        
        //初始化数字排列组合按钮
        InitNumberButton();
    }
    
    /// <summary>
    /// 实例化物体总容器
    /// </summary>
    void InitGroup()
    {
        //实例化选中目标组
        m_SelectTargetGroup = new GameObject("SelectButtonGroup");
        // Fresh groups are made on every build; ClearALLTarget destroys the previous ones.
        m_SelectTargetGroup.transform.position = Vector3.zero;
        
        //实例化目标物体预设按钮组
        m_TargetButtonGroup = new GameObject("TargetButtonGroup");
        m_TargetButtonGroup.transform.position = Vector3.zero;
        
        //实例化数字按钮组
        m_NumberButtonGroup = new GameObject("NumberButtonGroup");
        m_NumberButtonGroup.transform.position = Vector3.zero;
    }
	
	/// <summary>
    /// 实例化Target
    /// </summary>
    void InitTarget()
    {
        //侧角 - Target (0)
        //实例化 - 侧角交互物体
        m_ELASTargetObject = GameObject.Instantiate(m_ELASTargetObjectIst[m_TargetIndex[m_currentTest][0]][m_TargetTypeIndex[m_currentTest]]);
        // The prefab is chosen by shape index and then by variant index, both rolled in
        // InitGameVariables; shape 2 with variant 1 takes the second child of the package's third
        // child.
        m_ELASTargetObject.name = "Target";
        //设置位置
        m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
        
        //实例化 - 侧角交互物体
        m_ELASTargetObjectBG = GameObject.Instantiate(m_ELASTargetButtonPrefab);
        // The background copy shares the shape's position and is scaled to 1.1 so it shows around
        // it; MoveTarget moves both together.
        m_ELASTargetObjectBG.name = "TargetBG";
        //设置位置
        m_ELASTargetObjectBG.transform.position = m_TargetGoalDot.transform.position;
        //设置大小
        m_ELASTargetObjectBG.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
    }
	
    /// <summary>
    /// 遍历 - Target 的放置目标集合(状态类型: 0 - 侧角状态,1 - 底角状态)
    /// </summary>
    void ErgodicTargetDot(GameObject InitTarget, int StateType)
	{
		// The lists are cleared first so that a rebuild does not append to the previous shape's
		// points.
		m_AllTargetDotIst.Clear();
		m_AllCloseDotIst.Clear();
		//侧角状态
		if (StateType == 0)
		{
			//遍历 - 需要放置选项按钮1的目标点集合，并添加到集合中
			for (int i = 0; i < InitTarget.transform.Find("SideDot/TargetDot").childCount; i ++)
			{
				// Child order decides placement: piece i goes to target point i and later to close
				// point i.
				m_AllTargetDotIst.Add(InitTarget.transform.Find("SideDot/TargetDot").GetChild(i).gameObject);
			}
			//遍历 - 需要囊括选项按钮1的目标点集合，并添加到集合中
			for (int i = 0; i < InitTarget.transform.Find("SideDot/CloseDot").childCount; i ++)
			{
				m_AllCloseDotIst.Add(InitTarget.transform.Find("SideDot/CloseDot").GetChild(i).gameObject);
			}
		}
		//底面状态
		else if(StateType == 1)
		{
			//遍历 - 需要放置选项按钮1的目标点集合，并添加到集合中
			for (int i = 0; i < InitTarget.transform.Find("AngleDot/TargetDot").childCount; i ++)
			{
				m_AllTargetDotIst.Add(InitTarget.transform.Find("AngleDot/TargetDot").GetChild(i).gameObject);
			}
			//遍历 - 需要囊括选项按钮1的目标点集合，并添加到集合中
			for (int i = 0; i < InitTarget.transform.Find("AngleDot/CloseDot").childCount; i ++)
			{
				m_AllCloseDotIst.Add(InitTarget.transform.Find("AngleDot/CloseDot").GetChild(i).gameObject);
			}
		}
	}
    
    /// <summary>
    /// 实例化选中目标选项的指示板
    /// </summary>
    void InitSelectTargetPanel()
    {
        //实例化 - 选中目标选项的指示板
        m_ELASelectTargetPanel = GameObject.Instantiate(m_ELASelectTargetPanelPrefab);
        // Places a copy of the panel prefab at the panel goal point.
        m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
        //设置位置
        m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
    }
    
    /// <summary>
    /// 实例化选中Target数量
    /// </summary>
    void InitSelectTarget(int TargetNum, Vector3 Pos, int StateArrange)
    {
        // Builds TargetNum pieces at Pos under the select group, appends them to m_SelectTargetIst
        // and spreads them. ProduceMeasureTarget calls this with StateArrange 1, which gives a
        // vertical column centred on Pos with 0.8 spacing that tweens into place.
        float IdleLenth = 0;
        //实例化 - 侧交互物体 - for循环直到满足数量，
        for (int i = 0; i < TargetNum; i ++)
        {
            //特殊状态
            if (m_CurrentType[m_currentTest] == 0)
            {
                //实例化 - 侧角交互物体
                m_SelectTarget = GameObject.Instantiate(m_ELASSideButtonPrefab);
                // Side pieces are turned 90 degrees about z before they are placed.
                m_SelectTarget.transform.localEulerAngles = new Vector3(0, 0, 90);
            }
            else if (m_CurrentType[m_currentTest] == 1)
            {
                //实例化 - 腰角交互物体
                m_SelectTarget = GameObject.Instantiate(m_ELASAngleButtonPrefab);
                //实例化 - 腰角数数字包
                m_AngleTarget = GameObject.Instantiate(m_ELASAngleIst[m_TargetIndex[m_currentTest][0]]);
                // Each angle piece gets its own copy of the angle graphic for the test's shape,
                // centred on its Target child.
                m_AngleTarget.name = "AngleTarget";
                m_AngleTarget.transform.parent = m_SelectTarget.transform.Find("Target").transform;
                m_AngleTarget.transform.localPosition = Vector3.zero;
                //获取Idle的物体 - 用于获取腰角按钮的宽度 - 用作集合的间距
                IdleLenth = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
            }
            // Pieces are named 1 to TargetNum in creation order.
            m_SelectTarget.name = (i + 1).ToString();
            //设置父物体
            m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
            //让每个小数值的物体，放到指定的相对中间点
            m_SelectTarget.transform.localPosition = Pos;
            //如果是居中排序 - 所有选项默认成功状态
            if (StateArrange == 1)
            {
                // In centred mode every piece shows Enter and hides Idle from the start.
                m_SelectTarget.transform.Find("Enter").gameObject.SetActive(true);
                m_SelectTarget.transform.Find("Idle").gameObject.SetActive(false);
            }
            // Pieces are appended, not replaced; ClearALLTarget empties the list between tests.
            m_SelectTargetIst.Add(m_SelectTarget);
        }
        
        //横向间距排序 - 按钮
        if(StateArrange == 0)
        {
            // Chains pieces 1 unit apart to the right of the first one.
            ArrangeTarget(m_SelectTargetIst, 1f, 0, ArrangeType.OneRowRandomNumHorizontal);
        }
        //居中排序
        else if (StateArrange == 1)
        {
            //居中Target
            CentreArrangeTarget(m_SelectTargetIst, 0.8f, true, ArrangeType.CentreArrangeVertical);
        }
    }
    
    /// <summary>
    /// 实例化数字按钮
    /// </summary>
    void InitNumberButton()
    {
        // Creates exactly m_buttonMax buttons in the rolled order, so the position of the matching
        // button in the column changes from test to test.
        for (int i=0; i < m_buttonMax; i ++)
        {
            m_ELASNumberButton = GameObject.Instantiate(m_ELASNumberButtonIst[m_NumberButtonIndex[m_currentTest][i]]);
            //因为按照0～2规则来排列，并且为了日后参考方便，0～2给予 + 3
            m_ELASNumberButton.name = (m_NumberButtonIndex[m_currentTest][i] + m_IndexOffset).ToString();
            //设置父物体
            m_ELASNumberButton.transform.parent = m_NumberButtonGroup.transform;
            // The group sits at the origin, so using the goal point's world position as a local
            // position puts every button on that point before ArrangeTarget spaces them.
            m_ELASNumberButton.transform.localPosition = m_NumberButtonGoalDot.transform.position;
            m_ELASNumberButton.AddComponent<OnMouseAction>();   //因为添加了MouseAction需要添加响应脚本
            m_NumberButtonIst.Add(m_ELASNumberButton);
        }
        
        //横向间距排序
        ArrangeTarget(m_NumberButtonIst, 0, -2, ArrangeType.OneRowRandomNumVertical);
    }

    /// <summary>
    /// 排列Target
    /// </summary>
    void ArrangeTarget (List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Item 0 keeps its position, and item i is placed relative to item i-1, so the row or
        // column grows from the first item. For example, number buttons with ObjdistanceY -2 that
        // start at y 3 end at y 3, 1 and -1.
        if (Ist.Count > 0)
        {
            switch(arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                {
                    for (int i = 1; i < Ist.Count; i ++)
                    {
                        Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                }break;
                case ArrangeType.OneRowRandomNumVertical:
                {
                    for (int i = 1; i < Ist.Count; i ++)
                    {
                        Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                    }
                }break;
            }
        }
        else
        {
           // An empty list is only logged.
           Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count); 
        }
    }
    
    /// <summary>
    /// 依赖特定的中心目标，横向间距排序
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        //如果只有对象元素
        if (Ist.Count > 0)
        {
            // Spreads items around their current positions, which are expected to coincide. With
            // an odd count the middle item stays and the others move outward in whole steps; with
            // an even count the two middle items move half a step each way. With vertical spacing
            // 0.8, three items shift by -0.8, 0 and +0.8, and four by -1.2, -0.4, +0.4 and +1.2,
            // with lower indices going left or down.
            switch(arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal: 
                {
                    // A single item is already centred, so nothing moves.
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    //偶数等差数列
                    else if (Ist.Count % 2 == 0)
                    {
                        //依次遍历左半列，左半部分偶数列居中计算
                        float Offset = Objdistance / 2;
                        // Walks from the inner left item outward, adding Objdistance to the offset
                        // after each item, so the offsets are half a step, one and a half steps,
                        // and so on.
                        for (int i = Ist.Count / 2 - 1; i >= 0; i --)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    // With IsTween the move runs over one second with linear
                                    // easing, toward an absolute x computed from the position the
                                    // item has now.
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash ("x", Ist[Ist.Count / 2 -1].transform.position.x - Offset, "time", 1.0f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist[Ist.Count / 2 - 1].transform.position.x - Offset, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                //偏移量叠加
                                Offset += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - Offset, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3 (Ist[i].transform.position.x - Offset, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                //偏移量叠加
                                Offset += Objdistance;
                            }
                        }

                        //依次遍历右半列，右半部分奇数列居中计算
                        float Offset2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i ++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + Offset2, "easeType", iTween.EaseType.linear, "time", 1.0f));   
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3 (Ist[Ist.Count / 2].transform.position.x + Offset2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                //偏移量叠加
                                Offset2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + Offset2, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3 (Ist[i].transform.position.x + Offset2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                //偏移量叠加
                                Offset2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        //奇数等差数列，左侧
                        float Offset = Objdistance;
                        // With an odd count, index Count/2 is the centre, and both loops skip it.
                        for (int i = Ist.Count / 2 - 1; i >= 0; i --)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - Offset, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3 (Ist[i].transform.position.x - Offset, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            //偏移量叠加
                            Offset += Objdistance;
                        }

                        //奇数等差数列，右侧
                        float Offset2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i ++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + Offset2, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3 (Ist[i].transform.position.x + Offset2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            //偏移量叠加
                            Offset2 += Objdistance;
                        }
                    }
                }break;
                // The same arithmetic as the horizontal case, applied to y; InitSelectTarget uses
                // this case with spacing 0.8 and tweening.
                case ArrangeType.CentreArrangeVertical:
                {
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    //偶数等差数列
                    else if (Ist.Count % 2 == 0)
                    {
                        //依次遍历左半列，左半部分偶数列居中计算
                        float Offset = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i --)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash ("y", Ist[Ist.Count / 2 -1].transform.position.y - Offset, "time", 1.0f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - Offset, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                //偏移量叠加
                                Offset += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Offset, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3 (Ist[i].transform.position.x, Ist[i].transform.position.y - Offset, Ist[i].transform.position.z);
                                }
                                //偏移量叠加
                                Offset += Objdistance;
                            }
                        }
                        
                        //依次遍历右半列，右半部分奇数列居中计算
                        float Offset2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i ++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + Offset2, "easeType", iTween.EaseType.linear, "time", 1.0f));   
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3 (Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + Offset2, Ist[Ist.Count / 2].transform.position.z);
                                }
                                //偏移量叠加
                                Offset2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + Offset2, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3 (Ist[i].transform.position.x, Ist[i].transform.position.y + Offset2, Ist[i].transform.position.z);
                                }
                                //偏移量叠加
                                Offset2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        //奇数等差数列，左侧
                        float Offset = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i --)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Offset, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3 (Ist[i].transform.position.x, Ist[i].transform.position.y - Offset, Ist[i].transform.position.z);
                            }
                            //偏移量叠加
                            Offset += Objdistance;
                        }

                        //奇数等差数列，右侧
                        float Offset2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i ++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + Offset2, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3 (Ist[i].transform.position.x, Ist[i].transform.position.y + Offset2, Ist[i].transform.position.z);
                            }
                            //偏移量叠加
                            Offset2 += Objdistance;
                        }
                    }
                }break;
            }
        }
        else
        {
           Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count); 
        }
    }
    
    /// <summary>
    /// 线段连接 - 由一个连接另一个或集合
    /// </summary>
    void SetLine(GameObject obj, List<GameObject> objList, float OffsetX, float OffsetY, float OffsetTargetX, float OffsetTargetY)
    {
        //清除线段
        ClearLine();
        
        // Draws one Vectrosity line per list item, from obj shifted by OffsetX and OffsetY to the
        // item shifted by the target offsets. Each call first destroys the previous set, so
        // calling it every frame keeps only one set alive.
        for (int i = 0; i < objList.Count; i ++)
        {
            //设置线段的两端位置
            m_linePos[0] = new Vector2(obj.transform.position.x + OffsetX, obj.transform.position.y + OffsetY);
            m_linePos[1] = new Vector2(objList[i].transform.position.x + OffsetTargetX, objList[i].transform.position.y + OffsetTargetY);
            //绘制
            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = this.transform;  //指定线段绘画的父对象
            m_line.color = new Color32(60, 120, 210, 255);
            m_line.Draw();
            //加入线段管理队列，这样下次可以更新，也可以删除    
            m_listLines.Add(m_line);
        }

        //将画点画线的canvas放到最上层
        if(GameObject.Find("VectorCanvas")!=null)
        {
            // When a canvas named VectorCanvas exists, it is switched to world space at sorting
            // order 6, so the lines sort against sprite orders such as the background at 0 and the
            // player at 20.
            GameObject temp = GameObject.Find("VectorCanvas");
            temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            temp.GetComponent<Canvas>().sortingLayerName = "Default";
            temp.GetComponent<Canvas>().sortingOrder = 6;
        }
    }

    //清除线段
    void ClearLine()
    {
        // Destroys the tracked lines and empties the list; with an empty list the loop does
        // nothing and only Clear runs.
        for (int i = 0; i < m_listLines.Count; ++i) 
        {
            //删除指定的线段
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }
    
    /// <summary>
    /// 重作当前试验
    /// </summary>
    void RedoCurrentTest () {
        //如果动作还没有结束
        if (!m_duringAnimation) {
            //隐藏 iOS 确认按钮
            ChangeiOSConfirmButton (false);

            //当前动作是失败的
            m_currentTestIsCorrect = false;

            // Ignored while an animation runs. Otherwise the test is marked failed and rebuilt
            // from the same rolled data, because m_currentTest does not advance.
            NewTest ();
        }
    }

    /// <summary>
    /// Tablet input. Pressing a number button lights its Rim and records it, and leaving the button
    /// clears both. Releasing while a press is still recorded starts the same HideBtn sequence that
    /// a desktop press starts. The confirm button only hides itself on press.
    /// </summary>
    void iOSMouseActions (GameObject sender, string eventString) {
        switch (eventString)
        {
            case "enter":

            break;
            case "exit":
            // m_buttonName is the sender stored in MouseActions; only children of
            // NumberButtonGroup are handled.
            if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "NumberButtonGroup" && m_IsSelectButtonClick == m_buttonName)
            {
                m_IsSelectButtonClick = null;
                m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
            }
            break;
            case "down":
            if (sender == p_iOSConfirmButton) 
            {
                //隐藏 iOS 确认按钮
                ChangeiOSConfirmButton (false); 
            }
            else if (m_buttonName.transform.parent.name == "NumberButtonGroup")
            {
                m_IsSelectButtonClick = m_buttonName;
                m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
            }
            break;
            case "up":
            //数字选择方
            if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "NumberButtonGroup")
            {
                if (m_IsSelectButtonClick)
                {
                    m_IsSelectButtonClick = null;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    // Locks MouseActions until NewTest clears the flag.
                    m_duringAnimation = true;
                    Invoke ("HideBtn", 0.3f);
                }
            }
            break;
        }
    }

    //鼠标事件处理
    protected override void MouseActions (GameObject sender, string eventString) {
        //如果在做动画
        if (m_duringAnimation) {
            // Every event is dropped while the animation chain runs, before the base handler sees
            // it.
            return;
        }
        
        base.MouseActions (sender, eventString);

        //如果游戏被锁住
        if (p_blocked) {
            return;
        }

        //点击了重试按钮
        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest ();
        }

        //顶部状态栏上的按钮被点击了
        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }
        
        //无论是篮子还是球，只要选中一个就记下来
        if (sender != p_iOSConfirmButton) {
            // The last sender other than the confirm button is remembered; later events and
            // HideBtn compare against it.
            m_buttonName = sender;
        }
        
        //-------------------------- 移动端 --------------------------
        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions (sender, eventString);
        }
        else {
            switch(eventString)
            {
                case "enter":
                {
                    // Hover only highlights number buttons, which are recognised by their parent's
                    // name.
                    if (m_buttonName.transform.parent.name == "NumberButtonGroup")
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                }break;
                case "exit":
                {
                    if (m_buttonName.transform.parent.name == "NumberButtonGroup")
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                }break;
                case "down":
                {
                    if (m_buttonName.transform.parent.name == "NumberButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        //在做动画
                        m_duringAnimation = true;
                        // A desktop press commits at once: the Rim stays lit, input is locked, and
                        // HideBtn starts the sequence 0.3 s later.
                        Invoke ("HideBtn", 0.3f);
                    }
                }break;
            }
        }
    }
    
    /// <summary>
    /// 隐藏UI元素(只有按钮)
    /// </summary>
    void HideBtn()
    {
        // Every button except the pressed one shrinks to zero over 0.5 s and is then deactivated
        // by Hide. The pressed one is kept, its name is parsed as the piece count, and after a 1 s
        // delay it moves at speed 6 to the number-button goal point, where MoveCurrentNumberButton
        // continues.
        for (int i = 0; i < m_NumberButtonIst.Count; i ++)
        {
            if (m_NumberButtonIst[i] != m_buttonName)
            {
                //iTween缩放out方式隐藏，oncomplate 调用下一步 - 后面的参数用于指定本脚本名称，反之后面gameObject也可以，在前面加xxxx.gameObject
                iTween.ScaleTo(m_NumberButtonIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_NumberButtonIst[i], "oncompletetarget", this.gameObject));
            }
            else
            {
                m_CurrentClickTarget = m_NumberButtonIst[i];
                // InitNumberButton always gives buttons numeric names, so a button named "5" gives
                // five pieces.
                m_CurrentClickTargetNumber = int.Parse(m_CurrentClickTarget.name);
                m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);
                iTween.MoveTo(m_CurrentClickTarget, iTween.Hash("position", m_NumberButtonGoalDot.transform.position, "speed", 6, "delay", 1, "easeType", iTween.EaseType.linear, "oncomplete", "MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget, "oncompletetarget", this.gameObject));
            }
        }
    }
    

    /// <summary>
    /// 隐藏操作
    /// </summary>
    void Hide(GameObject I)
    {
        // Target of the iTween oncomplete callbacks, which pass the tweened object as the
        // parameter.
        I.SetActive(false);
    }
    
    void MoveCurrentNumberButton(GameObject I)
    {
        // Fades the button's Idle sprite and deactivates it; MoveTarget runs one second later
        // whether or not the fade has finished.
        iTween.ColorTo(I.transform.Find("Idle").gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", I.transform.Find("Idle").gameObject, "oncompletetarget", this.gameObject));
        Invoke("MoveTarget",1);
    }
    void MoveTarget()
    {
        // Recolours both texts, then slides the shape and its background 2 units left at speed 3.5
        // after a 0.5 s delay; only the shape's tween calls back, to MoveTargetAfter.
        m_CurrentClickTarget.transform.Find("Text/NumberText").GetComponent<TextMesh>().color = new Color32(80, 166, 255, 255);
        m_CurrentClickTarget.transform.Find("Text/TypeText").GetComponent<TextMesh>().color = new Color32(80, 166, 255, 255);
        iTween.MoveBy(m_ELASTargetObject, iTween.Hash("x", -2, "speed", 3.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "MoveTargetAfter", "oncompletetarget", this.gameObject));
        iTween.MoveBy(m_ELASTargetObjectBG, iTween.Hash("x", -2, "speed", 3.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
    }
    void MoveTargetAfter()
    {
        // Fades and hides the background copy, resets the TypeText colour and raises NumberText to
        // y 1; AgainMoveText runs when that move ends.
        iTween.ColorTo(m_ELASTargetObjectBG, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASTargetObjectBG, "oncompletetarget", this.gameObject));
        m_CurrentClickTarget.transform.Find("Text/TypeText").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
        //可能会出现BGname的情况，所以需要中转一下
        iTween.MoveTo(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject, iTween.Hash("y", 1, "time", 1f, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "AgainMoveText", "oncompletetarget", this.gameObject));   
    }
    void AgainMoveText()
    {
        // NumberText is set to the button's name, which is the piece count, before TypeText moves
        // to (-3, 1, 0).
        m_CurrentClickTarget.transform.Find("Text/NumberText").GetComponent<TextMesh>().text = m_CurrentClickTarget.name;
        m_CurrentClickTarget.transform.Find("Text/NumberText").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
        m_CurrentClickTarget.transform.Find("Text/TypeText").GetComponent<TextMesh>().color = new Color32(80, 166, 255, 255);
        iTween.MoveTo(m_CurrentClickTarget.transform.Find("Text/TypeText").gameObject, iTween.Hash("position", new Vector3(-3,1,0), "time",1f,"delay",1,"easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeProduceMeasureTarget", "oncompletetarget", this.gameObject));
    }
    void InvokeProduceMeasureTarget()
    {
        // Adds a 0.5 s pause after the TypeText move before the pieces are built.
        Invoke("ProduceMeasureTarget",0.5f);
    }
    void ProduceMeasureTarget()
    {
        // Builds the counted pieces in a centred column at (-3, 1.2, 0), turns on per-frame line
        // drawing, splits the pieces into right and error lists, and starts the coroutine that
        // places them. The split must come first because the coroutine moves only
        // m_RightTargetIst.
        m_CurrentClickTarget.transform.Find("Text/TypeText").gameObject.SetActive(false);
        InitSelectTarget(m_CurrentClickTargetNumber, new Vector3(-3,1.2f,0), 1);
        m_IsSetLine = true;
        Distinguish_Right_Error_Dot();
        StartCoroutine(MoveToTargetRelativelyTargetDot());
    }
    
    //区分正确与错误点
    void Distinguish_Right_Error_Dot()
    {
        //选择的目标数量小于等于目标的点数量
        if (m_SelectTargetIst.Count <= m_AllTargetDotIst.Count)
        {
            // Everything fits: 3 pieces and 4 points give 3 right pieces and no errors.
            for (int i = 0; i < m_SelectTargetIst.Count; i ++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
        //放不下
        else
        {
            // Overflow: with 5 pieces and 3 points, pieces 0 to 2 are right and pieces 3 and 4 are
            // errors, in the order of m_SelectTargetIst.
            for (int i = 0; i < m_AllTargetDotIst.Count; i ++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }
            //记录第 点->选项 的数量，作为下次判断 选项 与 选项 可否
            for (int i = m_AllTargetDotIst.Count; i < m_SelectTargetIst.Count; i ++)
            {
                m_ErrorTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
    }
    
    /// <summary>
    /// 移动至相对Target的目标点
    /// </summary>
    IEnumerator MoveToTargetRelativelyTargetDot()
    {
        //2次0.5s
        yield return new WaitForSeconds(1.0f);
        //关闭线段
        m_IsSetLine = false;
        //清除线段
        ClearLine();
        //颜色变浅方式，显示
        iTween.ColorTo(m_CurrentClickTarget.transform.Find("Text/NumberText").gameObject, iTween.Hash("a", 0.2f, "time", 1, "delay", 0.5f));
        //相对分布满足条件 - 开始生成和当前Target对称的物体
        MoveRightTargetList(m_RightTargetIst, m_AllTargetDotIst, m_CurrentType[m_currentTest]);
    }
    
    //移动到Target的目标点
    void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst, int StateType)
    {
        // Sends piece i to target point i and matches its rotation, with each piece starting 0.1 s
        // after the previous one. Durations are all one second, so the last piece finishes last
        // and only its tween triggers the next step; three pieces start at 0.5, 0.6 and 0.7 s, and
        // the callback fires at 1.7 s. Index i stays within targetIst because the right list never
        // exceeds the target-point count.
        for (int i = 0; i < Ist.Count; i ++)
        {
            //用于日后添加 选项目标点 即点的定时器
            if (i == Ist.Count - 1)
            {
                //侧角状态
                if (StateType == 0)
                {
                    // Mode 0 continues with side stretching, and mode 1 with revealing the angle
                    // graphics.
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetSide", "oncompletetarget", this.gameObject));
                }
                //腰角状态
                else if (StateType == 1)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetAngle", "oncompletetarget", this.gameObject));
                }
            }
            //用于日后添加 选项目标点 即动画延时播放
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
            }
            //动画 - 角度变化与Target本身一致
            iTween.RotateTo(Ist[i], iTween.Hash("rotation", targetIst[i].transform.eulerAngles, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
        }
    }
    
    //侧角状态下，显示相对Target目标点
    void ShowRelativelyTargetSide()
    {
        //设置动画类型基值 - Enter Idle 均在Target层之上
        int TargetType = 0;
        // Shape index 0 reads the three-value rows of m_SideLong, and any other shape reads the
        // four-value rows.
        if (m_TargetIndex[m_currentTest][0] == 0)
        {
            //侧角类型
            TargetType = 0;
        }
        else
        {
            TargetType = 1;
        }
        //动画属性值 - Enter Idle 均在Target层之上
        for (int i = 0; i < m_RightTargetIst.Count; i ++)
        {
            //用于日后添加 选项目标点 即点的定时器
            if (i == m_RightTargetIst.Count - 1)
            {
                // Each Enter sprite is scaled in y to its length over one second; all pieces start
                // together, so the last piece's tween calls MoveToTargetRelativelyCloseDot.
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[TargetType][m_TargetTypeIndex[m_currentTest]][i], "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));   
            }
            //用于日后添加 选项目标点 即动画延时播放
            else
            {
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[TargetType][m_TargetTypeIndex[m_currentTest]][i], "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }

    //腰角状态下，显示相对Target目标点
    void ShowRelativelyTargetAngle()
    {
        //动画属性值 - Enter Idle 均在Target层之上
        for (int i = 0; i < m_RightTargetIst.Count; i ++)
        {
            //设置物体统一透明，显示Target - 方便动画颜色变化
            iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject,iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            // Each Enter sprite fades out while the Target child is activated and faded in from
            // transparent, so the angle graphic replaces the bar; the last piece's fade-in
            // continues to the close points.
            m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
            //用于日后添加 选项目标点 即点的定时器
            if (i == m_RightTargetIst.Count - 1)
            {
                //由暗变亮显示角，完成此动画后Fill点开始移动到CloseDot
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
            }
            //用于日后添加 选项目标点 即动画延时播放
            else
            {
                //由暗变亮显示角，直接显示
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }

    //移动到Target的囊括点
    void MoveToTargetRelativelyCloseDot()
    {
        // Each right piece moves and rotates onto close point i in 0.5 s after a 0.5 s delay, so
        // the close list must be at least as long as the right list for these indices. The last
        // piece's move calls TargetJudge.
        for (int i = 0; i < m_RightTargetIst.Count; i ++)
        {
            //用于日后添加 选项目标点 即点的定时器
            if (i == m_RightTargetIst.Count - 1)
            {
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "TargetJudge", "oncompletetarget", this.gameObject));
            }
            //用于日后添加 选项目标点 即动画延时播放
            else
            {
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
            }
            //动画 - 角度变化与Target本身一致
            iTween.RotateTo(m_RightTargetIst[i], iTween.Hash("rotation", m_AllCloseDotIst[i].transform.eulerAngles, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// 总结所有Target状态
    /// </summary>
    void TargetJudge()
    {
        // Equal counts mean the pieces close the shape: its Target and Fill sprites fade in, its
        // Rim and the pieces fade out, and ErrorJudge checks for leftover pieces 3.5 s later.
        // Fewer right pieces than close points leaves the shape open, and the right pieces flicker
        // and then fall.
        if (m_RightTargetIst.Count == m_AllCloseDotIst.Count)
        {
            //设置物体白色Target，之后 - 透明状态显示
            m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
            //构建 - 遍历选项的数值(Judge)
            m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject, iTween.Hash("a", 0, "time", 1f, "delay", 2, "easeType", iTween.EaseType.linear));

            //构建 - 掩藏轮廓(Rim)
            iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_ELASTargetObject.transform.Find("Rim").gameObject, "oncompletetarget", this.gameObject));

            //构建 - 掩藏选项
            for (int i = 0; i < m_RightTargetIst.Count; i ++)
            {
                iTween.ColorTo(m_RightTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_RightTargetIst[i], "oncompletetarget", this.gameObject));
            }

            //等待3.5s 判断错误集合
            Invoke("ErrorJudge", 3.5f);
        }
        else if(m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            if (m_CurrentType[m_currentTest] == 0)
            {
                // Mode 0 flickers the bar sprite, and mode 1 flickers the angle graphic under
                // Target.
                StartCoroutine(ErrorFlicker(m_RightTargetIst, "Enter", 0.25f));
            }
            else if (m_CurrentType[m_currentTest] == 1)
            {
                StartCoroutine(ErrorFlicker(m_RightTargetIst, "Target/AngleTarget", 0.25f));
            }
        }
    }

    /// <summary>
    /// 错误判断
    /// </summary>
    void ErrorJudge()
    {
        // A closed shape still fails if extra pieces were made; only an empty error list marks the
        // test correct.
        if (m_ErrorTargetIst.Count > 0)
        {
            StartCoroutine(ErrorFlicker(m_ErrorTargetIst, "Enter", 0.25f));
        }
        else
        {
            //当前测试成功
            m_currentTestIsCorrect = true;
            
            //完成调用
            InvokeFinish();
        }
    }

    /// <summary>
    /// 错误的放置集合 - 闪烁
    /// </summary>
    IEnumerator ErrorFlicker(List<GameObject> Ist, string Path, float FlickerTime)
    {
        // After 1.5 s the sprites at Path switch to the error, change and error colours,
        // FlickerTime apart, for 1.5 + 3 × 0.25 = 2.25 s in total; then ErrorDropOut runs. Every
        // item must have a SpriteRenderer at Path.
        yield return new WaitForSeconds(1.5f);
        
        //开始闪烁
        for (int i = 0; i < Ist.Count; i ++)
        {
            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
        }
        yield return new WaitForSeconds(FlickerTime);
        
        //开始闪烁
        for (int i = 0; i < Ist.Count; i ++)
        {
            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetChangeColor;
        }
        yield return new WaitForSeconds(FlickerTime);
        
        //开始闪烁
        for (int i = 0; i < Ist.Count; i ++)
        {
            Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
        }
        yield return new WaitForSeconds(FlickerTime);
        
        //错误掉落
        ErrorDropOut(m_CurrentType[m_currentTest]);
    }
    
    /// <summary>
    /// 错误的掉落动画
    /// </summary>
    void ErrorDropOut(int type)
    {
        //失败
        m_currentTestIsCorrect = false;
        //两种一起作用的方式，本质推移动画
        //多则目标侧面没全，少则显示需要选中的目标侧面 - 他们共同的动画一致，
        if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            //获取有差值时，目标的边缘
            m_ErrorGoalDot.transform.position = new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x, 0, 0); 
            //计算需要对齐目标的数据
            float AlignBottom = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;
            //Toget上移，退出回调
            iTween.MoveTo(m_ELASTargetObject, iTween.Hash("y",AlignBottom, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack));
            // Too few pieces: the shape and the piece group both drop toward the ground line with
            // a back ease, the group 1 unit lower, and only the group's move calls InvokeFinish.
            // ErrorGoalDot is first set to the shape's left edge for the beacon.
            iTween.MoveTo(m_SelectTargetGroup, iTween.Hash("y", AlignBottom - 1, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
        }
        else
        {
            // Too many pieces: each error piece drops toward the ground, stacked 0.14 apart in
            // mode 0 or 0.18 in mode 1 and staggered by 0.1 s, so three mode-0 pieces land at
            // base, base + 0.14 and base + 0.28. Mode 0 takes the base height from the first
            // piece's x extent, and mode 1 from its full y size.
            if (type == 0)
            {
                //获取所有目标最左侧点
                m_ErrorGoalDot.transform.position = new Vector3(-3.1f - m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y, 0, 0); 
                //计算需要对齐目标的数据
                float AlignBottom = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.x;
                //收集所有目标时的延迟差值 - 叠加值
                for (int i = 0; i < m_ErrorTargetIst.Count; i ++)
                {
                    //第一个设置特效参数，方便Error泊松播放
                    if (i == 0)
                    {
                        // Checking for the last index here covers a single error piece, whose move
                        // must also fire the callback.
                        if (i == m_ErrorTargetIst.Count - 1)
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", AlignBottom, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", AlignBottom, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                        }
                    }
                    else
                    {
                        if (i == m_ErrorTargetIst.Count - 1)
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", AlignBottom + i * 0.14f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", AlignBottom + i * 0.14f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                        }
                    }
                }
            }
            else if (type == 1)
            {
                //获取所有目标最左侧点
                m_ErrorGoalDot.transform.position = new Vector3(-3.1f - m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.x, 0, 0); 
                //计算需要对齐目标的数据
                float AlignBottom = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;
                //收集所有目标时的延迟差值 - 叠加值
                for (int i = 0; i < m_ErrorTargetIst.Count; i ++)
                {
                    //第一个设置特效参数，方便Error泊松播放
                    if (i == 0)
                    {
                        if (i == m_ErrorTargetIst.Count - 1)
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", AlignBottom, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));   
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", AlignBottom, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));   
                        }
                    }
                    else
                    {
                        if (i == m_ErrorTargetIst.Count - 1)
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", AlignBottom + i * 0.18f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", AlignBottom + i * 0.18f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// 当前判断OK后调用
    /// </summary>
    void InvokeFinish()
    {
        // A half-second pause before Finish.
        Invoke("Finish",0.5f);
    }

	/// <summary>
    /// 最终执行完成判断的结果
    /// </summary>
    void Finish()
    {
        //显示玩家
        p_player.SetActive(true);

        //如果测试成功
        if (m_currentTestIsCorrect)
        {
            //推进下一题测试
            m_currentTest++;
            //更新状态栏，更新成功值
            float percentage = ((float)m_currentTest) / ((float)m_maxTest);
            
            // On success the test index advances and the status bar receives the share of tests
            // done, so after the third success it gets 3 / 7 ≈ 0.43. On failure the index stays,
            // the beacon appears at the error point, and the failure update runs. The player is
            // shown, and UpdatePlayerOnSuccess is called, on both paths.
            UpdatePlayerOnSuccess ();
            UpdateStatusBarOnSuccess (percentage);
        }
        //测试失败
        else
        {
            UpdatePlayerOnSuccess ();
            
            //显示指引灯光
            p_beaconMiddle.SetActive(true);
            //设置失败特效
            FailedEffect();
            //重试(本质更新不成功的数据)
            UpdateStatusBarOnFailure();
        }
	}
    
    /// <summary>
    /// 环境特效
    /// </summary>
    void FailedEffect()
    {
        // Uses the position that ErrorDropOut stored, so it must run after a drop.
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }
    
    /// <summary>
    /// 清除Target数据，用于下次更新数据
    /// </summary>
    void ClearALLTarget()
    {
        // Destroying the groups also removes every piece and button under them. Destroy takes
        // effect at the end of the frame, so the new groups from BuildSectionUI briefly exist
        // alongside the old ones under the same names.
        if(m_ELASTargetObjectBG != null)
        Destroy(m_ELASTargetObjectBG);
        
        if(m_ELASTargetObject != null)
        Destroy(m_ELASTargetObject);
        
        if (m_SelectTargetGroup != null)
        Destroy(m_SelectTargetGroup);
        
        if (m_TargetButtonGroup != null)
        Destroy(m_TargetButtonGroup);
        
        if (m_NumberButtonGroup != null)
        Destroy(m_NumberButtonGroup);


        // The lists are emptied so the next build's indices start at 0 and no destroyed objects
        // stay referenced.
        m_SelectTargetIst.Clear();

        m_NumberButtonIst.Clear();

        m_AllTargetDotIst.Clear();

        m_AllCloseDotIst.Clear();
        
        m_RightTargetIst.Clear();

        m_ErrorTargetIst.Clear();
    }

    /// <summary>
    /// 新的测试
    /// </summary>
    protected override void NewTest()
    {
        //清除Target数据，用于下次更新数据
        ClearALLTarget();
        // Unlocks input and forgets any pending tablet press, then rebuilds for m_currentTest,
        // which is the next test after a success and the same test after a failure or redo.
        m_duringAnimation = false;
        m_IsSelectButtonClick = null;
        
        BuildSectionUI();
    }
}
