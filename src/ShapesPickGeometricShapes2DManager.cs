/*
 * Runs a Unity section in which the player works out how many side or angle pieces a geometric
 * shape needs, then watches the chosen pieces fly onto the shape and get judged. Start loads
 * prefab templates from the section's asset bundle and precomputes the shape indices and piece
 * type for all seven tests in InitGameVariables. BuildSectionUI then lays out the test at
 * m_currentTest, and NewTest destroys that layout and builds it again. Levels 0 and 2 show one
 * shape above a row of ten numbered pieces for the player to count off. Levels 1 and 3 show three
 * shapes above a preset row of pieces, and the player picks a shape. A committed choice starts a
 * chain of iTween oncomplete callbacks, Invoke calls and coroutines that ends in Finish, and input
 * is ignored from the commit until NewTest clears m_duringAnimation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElasType = ShapeEnum.type;


/// <summary>
/// Behaviour is keyed on GameController's current level: 0 and 2 are count-picking and 1 and 3 are
/// shape-picking, while 0 and 1 use angle pieces and 2 and 3 use side pieces. LoadAssetBundle,
/// InitGameVariables, BuildSectionUI, MouseActions and NewTest override SectionManager hooks.
/// </summary>
public class ShapesPickGeometricShapes2DManager : SectionManager
{
	//枚举各种排序类型 enumeration all kinds of sorting type
	private enum ArrangeType
	{
        /// <summary>
        /// ArrangeTarget handles only the two OneRow values and CentreArrangeTarget only the two
        /// Centre values; no switch case handles the MoreRow values, so passing one moves nothing.
        /// </summary>
        OneRowRandomNumHorizontal,//水平排序，物体数量不固定 rank horizontally, the number of objects is not fixed
        OneRowRandomNumVertical,
        CentreArrangeHorizontal,
        CentreArrangeVertical,
        MoreRowFixedNumHorizontal,//一行水平排序， 物体数量固定 one level rank horizontally, number of objects is fixed
        MoreRowFixedNumVertical,//一列垂直排序，物体数量固定 one column vertical rank, number of objects is fixed
	}
    #region declare Instance

    /// <summary>
    /// Holds the last object the pointer touched, except the iOS confirm button. During a confirm
    /// press it therefore still refers to the select button chosen earlier. Its parent's name,
    /// "SelectButtonGroup" or "TargetButtonGroup", decides which handling applies.
    /// </summary>
    GameObject m_buttonName;
    /// <summary>
    /// Set by HideBtn to the shape button the player picked; in levels 1 and 3
    /// HideSelectTargetPanelAndMoveTarget takes the shape object out of it.
    /// </summary>
    GameObject m_CurrentClickTarget;
    /// <summary>
    /// Holds the chosen piece count, parsed from a select button's name; 0 comes from the cancel
    /// button named "0". In levels 1 and 3 it is overwritten with the whole row length before
    /// pieces move.
    /// </summary>
    int m_buttonNumber;
    int m_CurrentClickTargetNumber;
    /// <summary>
    /// Used only on tablets: it remembers the shape button pressed on "down". A matching "up"
    /// commits that button, and an "exit" off it cancels the choice.
    /// </summary>
    GameObject m_IsSelectButtonClick;

    int m_currentLevel;
    /// <summary>
    /// Indexes the per-test arrays. Only Finish advances it, and only on a correct answer, so any
    /// rebuild after a failure reuses the same entries.
    /// </summary>
    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when a choice is committed. MouseActions and RedoCurrentTest do nothing while it is
    /// true, and only NewTest clears it.
    /// </summary>
    bool m_duringAnimation;
    //是否刷新选择面板position
    bool m_IsRefurbish;
    //边长数组数据Edge length array data
    float[] m_SideLong = new float[] { 3.83f, 3.31f, 2.34f, 2.1f, 1.79f, 1.66f, 1.5f, 1.42f };
    //目标标识坐标偏移量Target identification coordinate offset
    int m_IndexOffset = 3;
    //显示图形状列表 Display shape shape list
    List<int>[] m_TargetIndex;
    /// <summary>
    /// For each test, holds the position inside m_TargetIndex[test] whose shape index sets the
    /// preset row length in levels 1 and 3; it stays 0 when only one shape is drawn.
    /// </summary>
    int[] m_CurrentIndex;
    //状态类型 0=边长 1=角度 State type 0 = side 1 = angle
    int[] m_CurrentType;
    //最大类型 Max type
    int m_maxResult = 10;
    //关卡内部循环次数 Level of internal loop
    int m_maxTest = 7;

    #endregion

    #region declare game variable

    //根据某选择符显示对应某选择集合 And choose according to a selector show a selection corresponding thereto is set
    int m_TempTargetIndex;
    /// <summary>
    /// Scratch candidate for m_CurrentIndex; it is rerolled until it differs from the previous
    /// test's value.
    /// </summary>
    int m_TempCurrentIndex;
    //需要目标点的数量 Need the target number of points
    int TempTargetNum;
    //需变化目标值序数 The value of demand change target ordinal
    int m_FinalTarget;
    //目标变化颜色 Target color change
    Color32 m_TargetChangeColor = new Color32(137, 62, 27, 255);
    //错误目标变化颜色 Error target color change
    Color32 m_TargetErrorColor = new Color32(255, 90, 90, 255);

    #endregion

    #region declare tool

    //import Prefab
    GameObject m_ELASAnglePackagePrefab, m_ELASTargetObjectPackagePrefab, m_ELASNumberPanelPrefab, m_ELASCancelButtonPrefab, m_ELASAngleButtonPrefab, m_ELASSideButtonPrefab, m_ELASTargetButtonPrefab, m_ELASelectTargetPanelPrefab, m_ELASGroundPrefab, m_ELASFunctionGotPrefab;

    //初始化实列化的对象 Class Instance initialization object
    GameObject m_ELASTargetObject, m_ELASTargetButton, m_SelectTarget, m_AngleTarget, m_ELASCancelButton, m_ELASGround, m_ELASNumberPanel, m_ELASNumberPanelText, m_ELASelectTargetPanel, m_ELASFunctionGot;
    //专门存放选择目标的父物体 Specifically parent prop for selecting objects
    GameObject m_SelectTargetGroup;
    //专门存放目标按钮组的父物体 Specializing in storing target buttons parent object group
    GameObject m_TargetButtonGroup; 
    //位点 Waypoint
    GameObject m_TargetGoalDot, m_SelectTargetGoalDot, m_NumberButtonGoalDot, m_TargetButtonGoalDot, m_PanelGoalDot, m_NumberPanelGoalDot, m_ErrorGoalDot; 
    //选择目标列表 Select target list
    List<GameObject> m_SelectTargetIst = new List<GameObject>(); 
    //目标列表 Target list
    List<GameObject> m_TargetButtonIst= new List<GameObject>(); 
    //所有 标识/位置 点列表 All the logo / location of the list of points
    List<GameObject> m_AllTargetDotIst = new List<GameObject>(), m_AllCloseDotIst = new List<GameObject>();
    //正确index列表 Indexes list of correct
    List<GameObject> m_RightTargetIst = new List<GameObject>();
    //错误index列表 Index error list
    List<GameObject> m_ErrorTargetIst = new List<GameObject>();
    //角度标识列表 Angle logo list
    List<GameObject> m_ELASAngleIst = new List<GameObject>();
    //实体图形列表 Entity list graphics
    List<GameObject> m_ELASTargetObjectIst = new List<GameObject>();

    #endregion

    #region init and update

    /// <summary>
    /// The order matters. Asset fields must be loaded before InitAllfont and InitBackGround read
    /// them. InitBackGround creates the ground and the dot holder that BuildSectionUI uses.
    /// InitGameVariables fills the per-test arrays that BuildSectionUI indexes with m_currentTest.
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

    void Update()
    {
        if (!p_blocked)
        {
            // While a select button is hovered, this re-places the number panel every frame so it
            // tracks whatever button m_buttonNumber currently names.
            if (m_IsRefurbish)
            {
                //在Update里面调用刷新位置以及显隐。Update hub call refresh position and implicit.
                RefurbishNumPanel(m_buttonNumber);
            }
        }
    }
    //刷新数字面板调用 Refresh the digital panel call
    void RefurbishNumPanel(int Int)
    {
        // InitSelectTarget names buttons i+1 in list order, so the button named N sits at index
        // N-1. Hovering "4", for example, puts the panel 0.5 above m_SelectTargetIst[3] and shows
        // "4".
        if(Int > 0)
        {
            m_ELASNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int - 1].transform.position.x, m_SelectTargetIst[Int - 1].transform.position.y + 0.5f, 0);
            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
        else
        {
            // A count of 0 belongs to the cancel button, which is not in m_SelectTargetIst, so the
            // panel is placed over that button instead.
            m_ELASNumberPanel.transform.position = new Vector3(m_ELASCancelButton.transform.position.x, m_ELASCancelButton.transform.position.y + 0.5f, 0);
            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
    }
    //载入资源包 Downloads resource pack
    override protected void LoadAssetBundle()
    {
        //资源列表 Resource list
        m_ELASGroundPrefab = p_assetBundle.LoadAsset<GameObject>("ELASGround");
        // These lookups only fetch templates and instantiate nothing. Later code calls Instantiate
        // on them or, for the two package prefabs, reads their children as templates.
        m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASAnglePackage");
        m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetObjectPackage");
        m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberPanel");
        m_ELASSideButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASSideButton");
        m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetButton"); 
        m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASCancelButton");
        m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASAngleButton");
        m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ELASFunctionGot");
        m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASelectTargetPanel");
        // The background template is not instantiated; ChangeBackGround copies its sprite onto the
        // scene's existing background object.
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Huang");         
    }
void InitAllfont()
{
    // Edits the prefab asset itself, so every number panel that InitNumberPanel instantiates later
    // inherits this font and its matching material.
    m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
    m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
}
    /// <summary>
    /// m_BackGround refers to a scene object found by name rather than one this class creates;
    /// m_BackGroundTop is created only when the template has a "Top" child.
    /// </summary>
    GameObject m_BackGroundPrefab, m_BackGround,m_BackGroundTop;
    /// <summary>
    /// Reuses the scene object named "Background" by swapping its sprite, and pins it to sorting
    /// order 0 so everything else draws above it.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        float bgHeight = 6f;
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        if (BG.transform.Find("Top") != null)
        {
            // The optional top strip is built at runtime from the template's "Top" child sprite
            // and parented to the background.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            // Sorting order 90 draws the strip over the player, which uses 20.
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // A local y of 6 minus half the strip's height puts the strip's top edge at y 6 in the
            // background's space.
            m_BackGroundTop.transform.localPosition = new Vector3(0, bgHeight - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    void InitBackGround()
    {
        // The value 6 mirrors ChangeBackGround, so the ground's bottom edge lands at y -6.
        float bgHeight = 6f;
        ChangeBackGround(m_BackGroundPrefab);
        //检索角度集合列表 Retrieving the angle of the set list
        for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++)
        {
            // Children of the angle package become angle templates, and InitAngle indexes them
            // with m_FinalTarget.
            m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
        }
        //检索目标集合列表 List of target search
        for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++)
        {
            // Children of the target package become shape templates, and InitTarget indexes them
            // with the values 0 to 5 stored in m_TargetIndex.
            m_ELASTargetObjectIst.Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).gameObject);
        }
        //初始化Ground  Initialize Ground
        m_ELASGround = Instantiate(m_ELASGroundPrefab);
        m_ELASGround.name = "Ground";
        // Placing the centre at -6 plus half the ground height puts the ground's bottom edge at y
        // -6. Both the player and dropped objects then stand on the ground's centre line plus
        // their own half height.
        m_ELASGround.transform.position = new Vector3(0, -bgHeight + m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        //初始化功能实现辅助点  Realization of auxiliary point initialization function
        m_ELASFunctionGot = Instantiate(m_ELASFunctionGotPrefab);
        m_ELASFunctionGot.name = "ELASFunctionGot";
        m_ELASFunctionGot.transform.position = Vector3.zero;
    }
    //初始化游戏中的变量值  Game variable values ​​initialized
    override protected void InitGameVariables()
    {
        // All seven tests are planned at once here. Rebuilding a test reads these arrays again
        // rather than drawing new values.
        m_currentLevel = GameController.Instance.currentLevel;
        m_TargetIndex = new List<int>[m_maxTest];
        m_CurrentIndex = new int[m_maxTest];
        m_CurrentType = new int[m_maxTest];
        bool Same = false;
        bool CurrentSame = false;
        for (int testIndex = 0; testIndex < m_maxTest; testIndex++)
        {
            //判断当前等级是否为目标个数 Determines whether the current is the level of the target number
            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                // Levels 0 and 2 need one shape. Levels 1 and 3 need three, one for each shape
                // button that InitTargetButton creates.
                TempTargetNum = 1;
            }
            else if (m_currentLevel == 1 || m_currentLevel == 3)
            {
                TempTargetNum = 3;
            }

            // Each test gets a fresh list, so shape indices never leak from one test into the
            // next.
            m_TargetIndex[testIndex] = new List<int>();

            // Rejection sampling draws distinct values from 0 to 5. Draws of 2, 4, 2, 5, for
            // example, give [2, 4, 5], because the repeated 2 is skipped.
            while (m_TargetIndex[testIndex].Count < TempTargetNum)
            {
                m_TempTargetIndex = Random.Range(0, 6);
                if (m_TargetIndex[testIndex].Count == 0)
                {
                    m_TargetIndex[testIndex].Add(m_TempTargetIndex);
                }
                else
                {
                    Same = false;
                    for (int i = 0; i < m_TargetIndex[testIndex].Count; i++)
                    {
                        if (m_TempTargetIndex == m_TargetIndex[testIndex][i])
                        {
                            Same = true;
                            break;
                        }
                    }
                    if (Same == false)
                    {
                        m_TargetIndex[testIndex].Add(m_TempTargetIndex);
                    }
                }
            }
            // The correct position is chosen only when three shapes exist; single-shape tests keep
            // the array default of 0.
            if (m_TargetIndex[testIndex].Count > 1)
            {
                CurrentSame = true;
                while (CurrentSame)
                {
                    // The rerolling makes consecutive tests use different positions. Buttons are
                    // laid out left, middle and right in list order, so the correct choice never
                    // stays on the same side twice in a row.
                    m_TempCurrentIndex = Random.Range(0, m_TargetIndex[testIndex].Count);
                    if (testIndex == 0)
                    {
                        m_CurrentIndex[testIndex] = m_TempCurrentIndex;
                        CurrentSame = false;
                    }
                    else if (m_CurrentIndex[testIndex - 1] != m_TempCurrentIndex)
                    {
                        m_CurrentIndex[testIndex] = m_TempCurrentIndex;
                        CurrentSame = false;
                    }
                }
            }

            // Levels 0 and 1 use angle pieces and levels 2 and 3 use side pieces. Any other level
            // leaves the default 0 in m_CurrentType.
            if (m_currentLevel == 0)
            {
                m_CurrentType[testIndex] = (int)ElasType.Angle;
            }
            else if (m_currentLevel == 1)
            {
                m_CurrentType[testIndex] = (int)ElasType.Angle;
            }
            else if (m_currentLevel == 2)
            {
                m_CurrentType[testIndex] = (int)ElasType.Side;
            }
            else if (m_currentLevel == 3)
            {
                m_CurrentType[testIndex] = (int)ElasType.Side;
            }

        }

    }
    //初始化需要的点 Need to initialize the point
    void InitPritAndAllDot()
    {
        //初始化坐标点Initialize the coordinates of the point
        if (m_currentTest == 0)
        {
        // The dots are found only when building the first test. m_ELASFunctionGot survives
        // ClearALLTarget, so these references stay valid for later tests.
        m_TargetGoalDot = m_ELASFunctionGot.transform.Find("TargetGoalDot").gameObject;
        m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
        m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find("TargetButtonGoalDot").gameObject;
        m_PanelGoalDot = m_ELASFunctionGot.transform.Find("PanelGoalDot").gameObject;
        m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
        m_ErrorGoalDot = m_ELASFunctionGot.transform.Find("ErrorGoalDot").gameObject;
        }        
        // Dot positions are reset on every build. m_ELASFunctionGot sits at the origin, so the
        // local and world values agree.
        m_TargetGoalDot.transform.localPosition = new Vector3(0, 2, 0);
        m_PanelGoalDot.transform.localPosition = new Vector3(0, -3, 0);
        // The select-row anchor takes the panel's world y, which is -3, and x -5. The pieces row
        // therefore sits on the panel.
        m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5, m_PanelGoalDot.transform.position.y, 0);
        m_TargetButtonGoalDot.transform.localPosition = new Vector3(0, 2, 0);
        // The number panel starts 0.3 above the first select slot. RefurbishNumPanel moves it once
        // a button is hovered.
        m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + 0.3f, 0);
    
        m_ErrorGoalDot.transform.localPosition = Vector3.zero;
    }
    //初始化游戏中的实体预制:关卡，目标，角色，选择面板 Physical prefabricated games are initialized: level, objectives, roles, choose the panel
    override protected void BuildSectionUI()
    {
        // The player is hidden for the whole test; Finish reactivates it.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        //刷新角色现实 Refresh the role reality
        p_player.gameObject.SetActive(false);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // Setting y to the ground centre plus half the player's height stands the player on the
        // ground at x -8.
        p_player.transform.position = new Vector3(-8, m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        //刷新目前游戏中的点 Refresh the current game point
        InitPritAndAllDot();
        // The groups must exist before InitSelectTarget and InitTargetButton parent buttons to
        // them.
        InitGroup();
        //刷新目标面板 Refresh the target panel
        InitSelectTargetPanel();
        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
	        // Count-picking variant. One shape is shown, its dots are collected for the current
	        // piece type, and a selectable row of ten pieces plus a cancel button is created.
	        InitTarget (m_TargetIndex [m_currentTest] [0]);
	        ErgodicTargetDot (m_ELASTargetObject, m_CurrentType [m_currentTest]);
	        InitSelectTarget (10, m_SelectTargetGoalDot, true);
	        InitNumberPanel ();
	        // The number panel stays hidden until a select button is hovered.
	        m_ELASNumberPanel.SetActive (false);
        }
        else if(m_currentLevel==1||m_currentLevel==3)
        {
            // Shape-picking variant. Three shape buttons are created, and a non-selectable row is
            // created whose length is the stored shape index plus m_IndexOffset; index 4, for
            // example, gives 7 pieces.
            InitTargetButton();
            InitSelectTarget(m_TargetIndex[m_currentTest][m_CurrentIndex[m_currentTest]]+m_IndexOffset, m_SelectTargetGoalDot, false);
        }
    }
    //整理、排序每个父子关系的类型Organize, sort each type of parent-child relationship
    void InitGroup()
    {
        // Both groups sit at the origin, so a child's localPosition equals its world position.
        // Destroying a group in ClearALLTarget removes all of its buttons.
        m_SelectTargetGroup = new GameObject("SelectButtonGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;
        m_TargetButtonGroup = new GameObject("TargetButtonGroup");
        m_TargetButtonGroup.transform.position = Vector3.zero;
    }
    //初始化目标形状 Initial shape target
    void InitTarget(int Index)
    {
        //初始化目标 Goal Initialization
        m_ELASTargetObject = Instantiate(m_ELASTargetObjectIst[Index]);
        // HideSelectTargetPanelAndMoveTarget finds the shape through the name "CurrentTarget" at
        // "Target/CurrentTarget". In InitTargetButton each of the three calls overwrites
        // m_ELASTargetObject, so the field refers to the last shape until a click replaces it.
        m_ELASTargetObject.name = "CurrentTarget";
        //刷新目标位置 Refresh target position
        m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
    }

    /// <summary>
    /// Fills the two dot lists for the given piece type. Target dots are where pieces land first
    /// and close dots are where they end up, and the two are paired by child order. TargetJudge
    /// compares the number of correct pieces with the close-dot count.
    /// </summary>
    void ErgodicTargetDot(GameObject InitTarget, int StateType)
    {
        // The lists are cleared first, because in levels 1 and 3 this runs again on the clicked
        // shape after the build-time list was empty.
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        if (StateType == (int)ElasType.Side)
        {
            //调用当前形状的List生成器
            for (int i = 0; i < InitTarget.transform.Find("SideDot/TargetDot").childCount; i++)
            {
                m_AllTargetDotIst.Add(InitTarget.transform.Find("SideDot/TargetDot").GetChild(i).gameObject);
            }
            //调用所有目标的List生成器
            for (int i = 0; i < InitTarget.transform.Find("SideDot/CloseDot").childCount; i++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("SideDot/CloseDot").GetChild(i).gameObject);
            }
        }
        else if (StateType == (int)ElasType.Angle)
        {
            //调用当前形状的List生成器
            for (int i = 0; i < InitTarget.transform.Find("AngleDot/TargetDot").childCount; i++)
            {
                m_AllTargetDotIst.Add(InitTarget.transform.Find("AngleDot/TargetDot").GetChild(i).gameObject);
            }
            //调用所有目标的List生成器
            for (int i = 0; i < InitTarget.transform.Find("AngleDot/CloseDot").childCount; i++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("AngleDot/CloseDot").GetChild(i).gameObject);
            }
        }
    }

    //初始化数字选择面板以及ConfirmButton
    void InitSelectTargetPanel()
    {
        // The panel is placed at m_PanelGoalDot, which InitPritAndAllDot must already have
        // positioned.
        m_ELASelectTargetPanel = Instantiate(m_ELASelectTargetPanelPrefab);
        m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
        //刷新选择面板的位置 Refresh the selection panel position
        m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
    }

    /// <summary>
    /// Builds the cancel button and TargetNum piece buttons of the current type. IsSelect decides
    /// whether the pieces react to the mouse or are shown pre-lit and inert.
    /// </summary>
    void InitSelectTarget(int TargetNum, GameObject Pos, bool IsSelect)
    {
        //初始化空按钮 Initializes blank button
        m_ELASCancelButton = Instantiate(m_ELASCancelButtonPrefab);
        // The name "0" is parsed into m_buttonNumber, so hovering or clicking the cancel button
        // chooses zero pieces.
        m_ELASCancelButton.name = "0";
        //生成父物体的子物体 Parent a child generated
        m_ELASCancelButton.transform.parent = m_SelectTargetGroup.transform;
        //刷新选择面板子物体的位置 Refresh selection panel of the position of the child object
        m_ELASCancelButton.transform.localPosition = Pos.transform.position;
        //生成即添加响应事件脚本
        m_ELASCancelButton.AddComponent<OnMouseAction>();
        //初始化定义距离位置 Initialization definition from the location
        float ObjdistanceX = 0;
        //初始化界面按钮 Initialization interface button
        for (int i = 0; i < TargetNum; i++)
        {
            //判断当前类型  To determine the current type
            if (m_CurrentType[m_currentTest] == (int)ElasType.Side)
            {
                m_SelectTarget = Instantiate(m_ELASSideButtonPrefab);
            }
            else if (m_CurrentType[m_currentTest] == (int)ElasType.Angle)
            {
                m_SelectTarget = Instantiate(m_ELASAngleButtonPrefab);
            }
            m_SelectTarget.name = (i + 1).ToString();
            //生成父物体的子物体
            m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
            //刷新子物体的位置
            m_SelectTarget.transform.localPosition = new Vector3(Pos.transform.position.x + 1, Pos.transform.position.y, Pos.transform.position.z);
            if (IsSelect)
            {
                //生成即添加响应事件脚本 generates an event script adds a response
                m_SelectTarget.AddComponent<OnMouseAction>();
            }
            else
            {
                // Inert mode used by levels 1 and 3. The cancel button is hidden, and each piece
                // shows its "Enter" state instead of "Idle".
                m_ELASCancelButton.SetActive(false);
                m_SelectTarget.transform.Find("Enter").gameObject.SetActive(true);
                m_SelectTarget.transform.Find("Idle").gameObject.SetActive(false);
            }
            //刷新说有数字选择按钮的位置 Refresh the position of choice buttons that have numbers
            m_SelectTargetIst.Add(m_SelectTarget);
        }
        // Chains the row at 1-unit spacing from the first piece's position.
        ArrangeTarget(m_SelectTargetIst, 1, 0, ArrangeType.OneRowRandomNumHorizontal);
        //判断转换位置  To determine the position of the conversion
        if (m_CurrentType[m_currentTest] == (int)ElasType.Angle)
        {
            // Angle pieces are lifted by half the height of the last-created piece's Idle sprite.
            // This relies on all pieces sharing one prefab and on TargetNum being at least 1.
            float m_IdleY = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                m_SelectTargetIst[i].transform.position = new Vector3(m_SelectTargetIst[i].transform.position.x, m_SelectTargetIst[i].transform.position.y + m_IdleY, 0);
            }
        }
    }
    //初始化角度 Initialization angle
	void InitAngle(int Index, int Num, List<GameObject> Parent)//用整型传入索引值 Parameter pass index value
	{
        // Instantiates Num copies of angle template Index, one under the "Target" child of each of
        // the first Num pieces. ShowRelativelyTargetAngle later reveals them, and ErrorFlicker
        // finds them by the name "AngleTarget".
        for (int i = 0; i < Num; i++)
        {
            //初始化角度动画实例化 Instantiated animation Angle
            m_AngleTarget = Instantiate(m_ELASAngleIst[Index]);
            m_AngleTarget.name = "AngleTarget";
            //刷新角度动画父物体 Father object refresh angle animation
            m_AngleTarget.transform.parent = Parent[i].transform.Find("Target");
            //刷新角度实体的位置 Angle refresh solid position
            m_AngleTarget.transform.localPosition = Vector3.zero;
        }
    }

    //初始化目标图形选择按钮 Initial target graphic selection button
    void InitTargetButton()
    {
        // Exactly three buttons are created, matching the three distinct indices drawn for levels
        // 1 and 3.
        for (int i = 0; i < 3; i++)
        {
            //预制实例化 Prefabricated instantiation
            m_ELASTargetButton = Instantiate(m_ELASTargetButtonPrefab);
            // Each shape is instantiated and then reparented into its button's "Target" child,
            // which zeroes its offset inside the button.
            InitTarget(m_TargetIndex[m_currentTest][i]);
            m_ELASTargetObject.transform.parent = m_ELASTargetButton.transform.Find("Target");
            m_ELASTargetObject.transform.localPosition = Vector3.zero;
            // The name carries the shape index plus m_IndexOffset, which HideBtn parses into
            // m_CurrentClickTargetNumber.
            m_ELASTargetButton.name = (m_TargetIndex[m_currentTest][i]+m_IndexOffset).ToString();
            //生成父子物体
            m_ELASTargetButton.transform.parent = m_TargetButtonGroup.transform;
            //刷新按钮位置
            m_ELASTargetButton.transform.localPosition = m_TargetButtonGoalDot.transform.position;
            //实例化触摸脚本
            m_ELASTargetButton.AddComponent<OnMouseAction>();
            //刷新按钮列表
            m_TargetButtonIst.Add(m_ELASTargetButton);
        }
        //根据要求，自动排序  As required, automatic sorting
        CentreArrangeTarget(m_TargetButtonIst, 5, false, ArrangeType.CentreArrangeHorizontal);
    }

    void InitNumberPanel()
    {
        // Instantiated from the prefab whose font InitAllfont already set. The "Text" child is
        // kept so RefurbishNumPanel can write the count.
        m_ELASNumberPanel = Instantiate(m_ELASNumberPanelPrefab);
        m_ELASNumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
        m_ELASNumberPanelText = m_ELASNumberPanel.transform.Find("Text").gameObject;
    }
    //目标自动排序Automatic sort objectives
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Each item is placed relative to the one before it, so only the first item's position
        // anchors the row. With the first at -4 and a spacing of 1, the row runs -3, -2 and so on.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            //重新定位目标位置，坐标递增Re-target position, the coordinates of increment
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        break;
                    }
                case ArrangeType.OneRowRandomNumVertical:
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            //重新定位目标位置，坐标递增Re-target position, the coordinates of increment
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        break;
                    }
            }
        }
        else
        {
            // An empty list is only logged, and nothing moves.
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    //目标向中心点排序Target center point to the sort
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        // Spreads items that start at a common point symmetrically along x or y. An odd count
        // keeps the middle item fixed. An even count puts the two middle items half a step either
        // side of the start.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    {
                        // A single item is already centred, so it returns without moving.
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        else
                        {
                            //判断当前排序目标列表的长度是否是偶数，若为偶数
                            //为防止出现BUG，此处不用RoundToInt函数
                            if (Ist.Count % 2 == 0)
                            {
                                //（1）先从中点的两个值依次向左侧自动排序，坐标依次递减
                                float Result = Objdistance / 2;
                                // Even case, left half: items are walked outward from the middle
                                // with offsets of d/2, 3d/2 and so on. For four items with d 2
                                // starting at 0, items 1 and 0 go to -1 and -3.
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                                {
                                    if (i == Ist.Count / 2 - 1)
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - Result, "time", 1, "easeType", iTween.EaseType.linear));
                                        }
                                        else
                                        {
                                            //重新定位目标位置             
                                            Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - Result, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                        }                       
                                        Result += Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - Result, "easeType", iTween.EaseType.linear, "time", 1));
                                        }
                                        else
                                        {
                                            //重新定位目标位置             
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Result, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                        }       
                                        Result += Objdistance;
                                    }
                                }
                                float Result2 = Objdistance / 2;
                                //（2）从中点右侧每个值往前移动半格距离
                                for (int i = Ist.Count / 2; i < Ist.Count; i++)
                                {
                                    if (i == Ist.Count / 2)
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + Result2, "easeType", iTween.EaseType.linear, "time", 1));
                                        }
                                        else
                                        {
                                            //重新定位目标位置             
                                            Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + Result2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                        }      
                                        Result2 += Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + Result2, "easeType", iTween.EaseType.linear, "time", 1));
                                        }
                                        else
                                        {
                                            //重新定位目标位置             
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Result2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                        }
                                        Result2 += Objdistance;
                                    }

                                }
                            }
                            else
                            {

                                //（1）中点左侧操作 0+X
                                float Result = Objdistance;
                                // Odd case: the middle item at Count/2 is skipped. Items to its
                                // left step out by d, 2d and so on, and the loop at the end of the
                                // else block does the same to the right.
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                                {
                                    if (IsTween)
                                    {
                                        // Tweened moves in the odd case are measured from this
                                        // manager's own x rather than from the item's current x;
                                        // the untweened branch uses the item's x.
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x - Result, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        //重新定位目标位置             
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Result, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    Result += Objdistance;
                                }
                                float Result2 = Objdistance;
                                // （2）中点右侧操作 0+X   
                                for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x + Result2, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        //重新定位目标位置             
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Result2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    Result2 += Objdistance;
                                }
                            }
                            break;
                        }

                    }
                // Same algorithm as the horizontal case, but offsets are applied to y instead of
                // x.
                case ArrangeType.CentreArrangeVertical:
                    {
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        else
                        {
                            //判断当前排序目标列表的长度是否是偶数，若为偶数
                            //为防止出现BUG，此处不用RoundToInt函数
                            if (Ist.Count % 2 == 0)
                            {
                                //（1）先从中点的两个值依次向左自动排序，坐标依次递减
                                float Result = Objdistance / 2;
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                                {
                                    if (i == Ist.Count / 2 - 1)
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - Result, "time", 1, "easeType", iTween.EaseType.linear));
                                        }
                                        else
                                        {
                                            //重新定位目标位置             
                                            Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - Result, Ist[Ist.Count / 2 - 1].transform.position.z);
                                        }
                                        Result += Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Result, "easeType", iTween.EaseType.linear, "time", 1));
                                        }
                                        else
                                        {
                                            //重新定位目标位置             
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Result, Ist[i].transform.position.z);
                                        }
                                        Result += Objdistance;
                                    }
                                }
                                float Result2 = Objdistance / 2;
                                //再从左往右每个值往上移动半格坐标递增
                                for (int i = Ist.Count / 2; i < Ist.Count; i++)
                                {
                                    if (i == Ist.Count / 2)
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + Result2, "easeType", iTween.EaseType.linear, "time", 1));
                                        }
                                        else
                                        {
                                            //重新定位目标位置             
                                            Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + Result2, Ist[Ist.Count / 2].transform.position.z);
                                        }
                                        Result2 += Objdistance;
                                    }
                                    else
                                    {
                                        if (IsTween)
                                        {
                                            iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + Result2, "easeType", iTween.EaseType.linear, "time", 1));
                                        }
                                        else
                                        {
                                            //重新定位目标位置             
                                            Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Result2, Ist[i].transform.position.z);
                                        }
                                        Result2 += Objdistance;
                                    }
                                }
                            }
                            else
                            {
                                //（1）中点左侧操作 0+X
                                float Result = Objdistance;
                                for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y - Result, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        //重新定位目标位置             
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Result, Ist[i].transform.position.z);
                                    }
                                    Result += Objdistance;
                                }
                                float Result2 = Objdistance;
                                //（2）中点右侧操作 0+X 
                                for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y + Result2, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        //重新定位目标位置             
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Result2, Ist[i].transform.position.z);
                                    }
                                    Result2 += Objdistance;
                                }
                            }
                            break;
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
    /// Redo rebuilds the current test without advancing m_currentTest. It is ignored mid-animation,
    /// and the confirm button is hidden because any pending selection is discarded.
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

    #endregion

    #region do with UI
//隐藏iPad功能键
	void iOSMouseActions(GameObject sender, string eventString) 
	{
        // Tablet flow. Touching a select button ("enter") previews the count and arms the confirm
        // button, and pressing confirm commits it. Shape buttons commit on a "down" followed by an
        // "up" on the same button.
        switch (eventString)
        {
            //数据传输类型
            case "enter":
                {
                    // Every highlight is turned off before the first N are relit, so choosing a
                    // smaller count than before removes the extra highlights.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        //写入全局值赋值SD LPoint
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        //更新状态值刷新UpDate的刷新位置
                        m_IsRefurbish = false;
                        m_ELASNumberPanel.SetActive(false);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        
                        for (int i = 0; i < m_SelectTargetIst.Count; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        }
                        m_IsRefurbish = true;
                        m_ELASNumberPanel.SetActive(true);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        
                        // Lights pieces 0 to N-1; touching "3", for example, lights indices 0, 1
                        // and 2, the last of which is the touched button itself.
                        for (int i = 0; i < m_buttonNumber; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                        ChangeiOSConfirmButton(true);
                    }
                    break;
                }
            //封装退出
            case "exit":
                {
                    //判断指向物体的父物体是TargetButtonGroup
                    if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "TargetButtonGroup" && m_IsSelectButtonClick == m_buttonName)
                    {
                        m_IsSelectButtonClick = null;
                        for(int i = 0;i < m_TargetButtonIst.Count; i++)
                        {
                            m_TargetButtonIst[i].transform.Find("Rim").gameObject.SetActive(false);
                        }
                    }
                    break;
                }
            //函数传输类型
            case "down":
                {
                    // Commit path. m_buttonName still refers to the chosen select button because
                    // MouseActions never stores the confirm button. The steps mirror the desktop
                    // "down" case.
                    if (sender == p_iOSConfirmButton)
                    {
                        RefurbishNumPanel(m_buttonNumber); 
                        //开启选择数字面板
                        m_ELASNumberPanel.SetActive(true);
                        //隐藏按钮
                        iTween.ColorTo(m_ELASNumberPanel, iTween.Hash("a", 0, "time", 0.5));
                        //确认按钮
                        m_ELASCancelButton.SetActive(false);
                        //选择目标出来
                        for (int i = 0; i < m_buttonNumber; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                        }

                        // Input is locked before any tween starts and stays locked until NewTest.
                        m_duringAnimation = true;
                        //正确错误滴落
                        HideUnnecessaryTarget();
                        //选择数量如果为零，按钮的Tween 不响应Move函数
                        if (m_buttonNumber == 0)
                        {
                            // With zero pieces nothing moves onto the shape. The panel fades, and
                            // ErrorDropOut drops the shape, because an empty correct list is fewer
                            // than the close dots.
                            iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));                                    
                            ErrorDropOut(m_CurrentType[m_currentTest]);
                        }
                        else
                        {
                            HideSelectTargetPanelAndMoveTarget();

                        }
                        // The confirm button is hidden so it cannot commit twice.
                        ChangeiOSConfirmButton(false);
                    }
                    else if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                    {
                        // Remembers which shape button was pressed, so "exit" and "up" can check
                        // that the pointer stayed on it.
                        m_IsSelectButtonClick = m_buttonName;
                        //开启封装点击显示
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    break;
                }
            case "up":
                {
                    if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "TargetButtonGroup" && m_IsSelectButtonClick != null)
                    {
                        m_IsSelectButtonClick = null;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_duringAnimation = true;
                        // The 0.3 s delay leaves the rim visible before HideBtn shrinks the other
                        // shapes.
                        Invoke("HideBtn", 0.3f);
                    }
                    break;
                }
        }
	}

    //touch接口 
    protected override void MouseActions (GameObject sender, string eventString)
    {
        //默认干扰异常 Default interference exceptions
        if (m_duringAnimation)
        {
            // Returning here skips even the base handler, so redo and the status bar are also
            // ignored during animation.
            return;
        }
		base.MouseActions(sender, eventString);

		if (p_blocked)
        {
			return;
		}

        if (sender==p_redo && eventString=="down")
        {
			// Redo is checked before the status-bar filter, so it works even if the redo button
			// belongs to the status bar.
			RedoCurrentTest();
        }

        // Children of the status bar are handled only by the base class.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // The confirm button is never stored, which keeps the previously chosen select button in
        // m_buttonName.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // Desktop flow: hovering previews and a single click commits straight away, with no
            // confirm button.
            switch (eventString)
            //不注意则会加Bug
            {
                //数据传输类型 Data Transfer type
                case "enter":
                    {
                        //判断指向物体的父物体是TargetButtonGroup
                        if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                        {
                            // A rim on the hovered shape button marks it as the candidate.
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        }
                        //判断指向物体的父物体是SelectButtonGroup
                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            //写入全局值赋值SD LPoint
                            m_buttonNumber = int.Parse(m_buttonName.name);
                            //更新状态值刷新UpDate的刷新位置
                            m_IsRefurbish = true;
                            // Turning on m_IsRefurbish lets Update keep the number panel over the
                            // hovered button.
                            m_ELASNumberPanel.SetActive(true);       
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                            
                            // Lights the first N pieces on hover. Without a clear-all step, moving
                            // from a larger count to a smaller one relies on the "exit" case to
                            // turn the extra highlights off first.
                            for(int i=0; i<m_buttonNumber; i++)
                            {
                               m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                        }
                        break;
                    }
                //封装退出
                case "exit":
                    {
                        //判断指向物体的父物体是TargetButtonGroup
                        if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        }
                        //判断指向物体的父物体是SelectButtonGroup
                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            //写入全局值赋值SD LPoint
                            m_buttonNumber = int.Parse(m_buttonName.name);
                            //更新状态值刷新UpDate的刷新位置
                            m_IsRefurbish = false;
                            // Leaving a select button hides the panel and every highlight.
                            m_ELASNumberPanel.SetActive(false);       
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                            
                            for(int i=0; i<m_SelectTargetIst.Count; i++)
                            {
                               m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            }
                        }
                        break;
                    }
                //函数传输类型 Function transmission type
                case "down":
                    {
                        //判断指向物体的父物体是TargetButtonGroup
                        if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                        {
                            //开启封装点击显示
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                            // A click on a shape commits it. The rim stays lit for 0.3 s before
                            // HideBtn runs.
                            m_duringAnimation = true;
                            Invoke("HideBtn", 0.3f);
                        }
                        //判断指向物体的父物体是SelectButtonGroup
                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            //写入全局值赋值SD LPoint
                            m_buttonNumber = int.Parse(m_buttonName.name);
                            //更新状态值刷新UpDate的刷新位置
                            RefurbishNumPanel(m_buttonNumber);
                            //得到确认按钮物体
                            m_ELASNumberPanel.SetActive(true);
                            //本想制作Tween型位置移动，刷新显隐，但最终还是University万重函数。此方法可优化性很低。。                       
                            //隐藏确认键以及按下按键出现数字按钮面板
                            iTween.ColorTo(m_ELASNumberPanel, iTween.Hash("a", 0, "time", 0.5));
                            //确认按钮
                            m_ELASCancelButton.SetActive(false);
                            for (int i = 0; i < m_buttonNumber; i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                                m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                            }
                            //开启延迟
                            m_duringAnimation = true;
                            //执行正确错误的删除
                            HideUnnecessaryTarget();
                            //这里说一段没意义的话，方便程序员寻找按钮Delete数量为零的情况：如果删除数量为零的情况下，Circle Tween会有一个位移，而此时选择面板会消失，容易给人一种按钮飞不见了的错觉，此处处理      
                            if (m_buttonNumber == 0)
                            {
                                // A zero count takes the same path as on tablet: the panel fades
                                // and the shape drops.
                                iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));                                    
                                ErrorDropOut(m_CurrentType[m_currentTest]);
                            }
                            else
                            {
                                // A non-zero count starts the fly-in.
                                HideSelectTargetPanelAndMoveTarget();

                            }
                        }
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Shrinks every piece from index m_buttonNumber to the end, and Hide deactivates each one when
    /// its tween ends. With N 3 and ten pieces, indices 3 to 9 shrink; the cancel button is not in
    /// the list.
    /// </summary>
    void HideUnnecessaryTarget()
    {
        //隐藏多余的目标 Hide surplus target
        for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++)
        {
            iTween.ScaleTo(m_SelectTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[i], "oncompletetarget", this.gameObject));
        }
    }  

    /// <summary>
    /// Shrinks and hides every shape button except the chosen one, then centres the chosen one and
    /// continues through MoveCurrentNumberButton.
    /// </summary>
    void HideBtn()
    {
        for (int i = 0; i < m_TargetButtonIst.Count; i++)
        {
            if (m_TargetButtonIst[i] != m_buttonName)
            {
                iTween.ScaleTo(m_TargetButtonIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_TargetButtonIst[i], "oncompletetarget", this.gameObject));
            }
            else
            {
                m_CurrentClickTarget = m_TargetButtonIst[i];
                m_CurrentClickTargetNumber = int.Parse(m_CurrentClickTarget.name);


                m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);
                // A button already at x 0, which is the middle of the three, skips the move. Any
                // other button glides to 0 after a 1 s delay and continues in the tween's
                // oncomplete.
                if (m_CurrentClickTarget.transform.position.x != 0)
                {
                    iTween.MoveTo(m_CurrentClickTarget, iTween.Hash("x", 0, "speed", 6, "delay", 1, "easeType", iTween.EaseType.linear, "oncomplete", "MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget, "oncompletetarget", this.gameObject));
                }
                else
                {                
                    MoveCurrentNumberButton(m_CurrentClickTarget);
                }
            }
        }
    }

    /// <summary>
    /// iTween oncomplete target; the object to hide arrives through oncompleteparams.
    /// </summary>
    void Hide(GameObject I)
    {
        I.SetActive(false);
    }

    /// <summary>
    /// Fades the chosen button's Idle art over 0.5 s after a 0.5 s delay, then hides it. One second
    /// after this method runs, the pieces start moving.
    /// </summary>
    void MoveCurrentNumberButton(GameObject I)
    {

    	iTween.ColorTo(I.transform.Find("Idle").gameObject, iTween.Hash("a", 0, "time", 0.5, "delay", 0.5, "oncomplete", "Hide", "oncompleteparams", I.transform.Find("Idle").gameObject, "oncompletetarget", this.gameObject));
    	Invoke("HideSelectTargetPanelAndMoveTarget", 1);
       
    }


    /// <summary>
    /// Shared by both variants. It fades the selection panel, works out which dot set and count to
    /// use, attaches angle art when needed, splits the pieces into correct and extra, and starts
    /// the fly-in coroutine.
    /// </summary>
    void HideSelectTargetPanelAndMoveTarget()
    {
        iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
        if (m_currentLevel == 1 || m_currentLevel == 3)
        {
            // In levels 1 and 3 the chosen shape becomes the judged shape, and its dots are
            // collected now. In these levels the build-time dot lists were empty.
            m_ELASTargetObject = m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject;
            ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);
            // Every preset piece takes part, so the row length chosen in InitGameVariables is
            // judged against the picked shape.
            m_buttonNumber = m_SelectTargetIst.Count;
        }
        // The dot count minus 3 indexes both m_SideLong and the angle templates. A shape with 5
        // target dots, for example, gives 2, which selects a side length of 2.34.
        m_FinalTarget = m_AllTargetDotIst.Count - 3;
        if (m_CurrentType[m_currentTest] == (int)ElasType.Angle)
        {
            InitAngle(m_FinalTarget, m_buttonNumber, m_SelectTargetIst);
        }
        Distinguish_Right_Error_Dot();
        StartCoroutine(MoveToTargetRelativelyTargetDot());

    }

    //正确错误的List A函数调用 Correct the wrong List A function calls
    void Distinguish_Right_Error_Dot()
    {
        // The first min(N, dot count) pieces are correct, and any pieces beyond the dot count are
        // extra. With 5 dots, N 7 gives 5 correct and 2 extra, while N 3 gives 3 correct and none
        // extra. Both lists only grow here, so ClearALLTarget must empty them between tests.
        if (m_buttonNumber <= m_AllTargetDotIst.Count)
        {
            for (int i = 0; i < m_buttonNumber; i++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
        else
        {
            for (int i = 0; i < m_AllTargetDotIst.Count; i++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }

            for (int i = m_AllTargetDotIst.Count; i < m_buttonNumber; i++)
            {
                m_ErrorTargetIst.Add(m_SelectTargetIst[i]);
            }
        }

    }
    //错误判定的B函数 Judgment mistakes of B function
    IEnumerator MoveToTargetRelativelyTargetDot()
    {
        // The 1.5 s wait lets the panel fade and the unused pieces shrink before anything moves.
        yield return new WaitForSeconds(1.5f);
        MoveRightTargetList(m_RightTargetIst, m_AllTargetDotIst, m_CurrentType[m_currentTest]);
    }
    //错误判定的B函数对应 Misjudgments of B function correspondence
    void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst, int StateType)
    {
        // Piece i moves and rotates to target dot i, starting after 0.5 + 0.1·i s; the third
        // piece, for example, starts at 0.7 s. Only the last piece has an oncomplete, and with the
        // longest delay it finishes last, so it starts the next step of the chosen type.
        for (int i = 0; i < Ist.Count; i++)
        {
            if (i == Ist.Count - 1)
            {
                if (StateType == (int)ElasType.Side)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetSide", "oncompletetarget", this.gameObject));

                }
                else if (StateType == (int)ElasType.Angle)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetAngle", "oncompletetarget", this.gameObject));

                }
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.linear));
            }
            iTween.RotateTo(Ist[i], iTween.Hash("rotation", targetIst[i].transform.eulerAngles, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Side pieces stretch their "Enter" art along y to the side length for this shape size. Only
    /// the last stretch chains on to the close-dot move.
    /// </summary>
    void ShowRelativelyTargetSide()
    {
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if (i == m_RightTargetIst.Count - 1)
            {
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1, "delay", 0.5, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1, "delay", 0.5, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// Angle pieces fade out their "Enter" art and fade in the angle art that InitAngle attached
    /// under "Target". ColorFrom with alpha 0 animates from transparent to the sprite's own colour.
    /// </summary>
    void ShowRelativelyTargetAngle()
    {
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 0.5, "easetype", iTween.EaseType.linear));
            m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
            if (i == m_RightTargetIst.Count - 1)
            {
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 0.5, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 0.5, "easetype", iTween.EaseType.linear));
            }
        }
    }



    /// <summary>
    /// Each correct piece then moves and rotates from its target dot to close dot i. The last
    /// piece's completion calls TargetJudge, passing the test's piece type through
    /// oncompleteparams.
    /// </summary>
    void MoveToTargetRelativelyCloseDot()
    {
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if (i == m_RightTargetIst.Count - 1)
            {
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5, "delay", 0.5, "easeType", iTween.EaseType.linear, "oncomplete", "TargetJudge", "oncompleteparams", m_CurrentType[m_currentTest], "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5, "delay", 0.5, "easeType", iTween.EaseType.linear));
            }
            iTween.RotateTo(m_RightTargetIst[i], iTween.Hash("rotation", m_AllCloseDotIst[i].transform.eulerAngles, "time", 0.5, "delay", 0.5, "easeType", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// When the correct pieces exactly match the close dots, the shape's Target and Fill art are
    /// revealed and the pieces fade; 3.5 s later ErrorJudge deals with any extra pieces. When there
    /// are fewer correct pieces, they flicker red and then the shape drops.
    /// </summary>
    void TargetJudge(int StateType)
    {
        if (m_RightTargetIst.Count == m_AllCloseDotIst.Count)
        {
            m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 0.5, "delay", 0.5));
            m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 2, "easeType", iTween.EaseType.linear));
            iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_ELASTargetObject.transform.Find("Rim").gameObject, "oncompletetarget", this.gameObject));

            for (int i = 0; i < m_RightTargetIst.Count; i++)
            {
				iTween.ColorTo(m_RightTargetIst[i], iTween.Hash("a", 0, "time", 0.5, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_RightTargetIst[i], "oncompletetarget", this.gameObject));
            }

            Invoke("ErrorJudge", 3.5f);
        }
        else
        {
            //总数量小于要求的目标数量        
            if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
            {
                if (StateType == (int)ElasType.Side)
                {
                    // Side pieces flicker their "Enter" art, while angle pieces flicker the angle
                    // object that InitAngle created.
                    StartCoroutine(ErrorFlicker(m_RightTargetIst, "Enter", 0.25f));
                }
                //有形状了才能判断这个用同样的方法 Have the shape that can transform the way they used to the same
                else if (StateType == (int)ElasType.Angle)
                {
                    StartCoroutine(ErrorFlicker(m_RightTargetIst, "Target/AngleTarget", 0.25f));
                }


            }
        }

    }

    void ErrorJudge()
    {

        // Extra pieces beyond the shape's dots count as wrong, so a full shape with leftovers
        // still fails. Only a choice with no extras marks the test correct.
        if (m_ErrorTargetIst.Count > 0)
        {
            StartCoroutine(ErrorFlicker(m_ErrorTargetIst, "Enter", 0.25f));
        }
        else
        {
            m_currentTestIsCorrect = true;
            InvokeFinish();
        }
    }

    //错误索引闪烁 Error blinking index
    IEnumerator ErrorFlicker(List<GameObject> Ist, string Path, float FlickerTime)
    {
        // Alternates between the error colour and the change colour, ending on the error colour.
        // With a flicker time of 0.25 s the whole sequence takes 1.5 + 3 × 0.25 = 2.25 s before
        // ErrorDropOut runs.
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
        ErrorDropOut(m_CurrentType[m_currentTest]);

    }
    //错误滴落  error drop
    void ErrorDropOut(int type)
    {

        // Every path into this method is a failure, so the result is set before the drop
        // animation.
        m_currentTestIsCorrect = false;
        // Too few pieces: the whole shape falls to the ground.
        if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            //关卡C自制方法Level C-made method
            m_ErrorGoalDot.transform.position = new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x, 0, 0);
            // The drop lands the shape with its art's half height above the ground's centre line.
            float m_GroundWay = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;
            iTween.MoveTo(m_ELASTargetObject, iTween.Hash("y", m_GroundWay, "time", 1, "delay", 0.5, "easeType", iTween.EaseType.easeInBack));
            // Moving the select group by m_GroundWay minus the shape's starting y (the group
            // starts at 0) shifts it by the same distance, so pieces sitting on the shape fall
            // with it. Only this tween calls InvokeFinish.
            iTween.MoveTo(m_SelectTargetGroup, iTween.Hash("y", m_GroundWay - m_TargetGoalDot.transform.position.y, "time", 1, "delay", 0.5, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
        }
        else
        {
            //No错误Target1 No error target 1
            if (type == (int)ElasType.Side)
            {
                // Too many pieces: only the extra pieces fall. The failure point is the first
                // extra piece's position.
                m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
                // Side pieces land with half their "Enter" height above the ground's centre line;
                // the angle branch uses the full height.
                float m_GroundWay = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y;
                for (int i = 0; i < m_ErrorTargetIst.Count; i++)
                {
                    if (i == 0)
                    {
                        if (i == m_ErrorTargetIst.Count - 1)
                        {
                            // In each branch only the last extra piece's tween calls InvokeFinish,
                            // and its delay of 0.5 + 0.1·i is the longest.
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_GroundWay, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_GroundWay, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack));
                        }
                    }
                    else
                    {
                        if (i == m_ErrorTargetIst.Count - 1)
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_GroundWay, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_GroundWay, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack));
                        }
                    }
                }
            }
            else if (type == (int)ElasType.Angle)
            {
                m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
                float m_GroundWay = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;
                for (int i = 0; i < m_ErrorTargetIst.Count; i++)
                {
                    if (i == 0)
                    {
                        if (i == m_ErrorTargetIst.Count - 1)
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_GroundWay, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_GroundWay, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack));
                        }
                    }
                    else
                    {
                        if (i == m_ErrorTargetIst.Count - 1)
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_GroundWay, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", m_GroundWay, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack));
                        }
                    }
                }
            }
        }
    }
    //game完成调用Se Fof Finish
    void InvokeFinish()
    {
        // Adds 0.5 s after the last animation before the result is reported.
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// Shows the player again and reports the result. A correct test advances m_currentTest and
    /// reports progress as a fraction; after the third correct test, for example, the fraction is
    /// 3/7 ≈ 0.43.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float newProportion = ((float)m_currentTest) / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(newProportion);
        }
        else
        {
            // Failure also calls UpdatePlayerOnSuccess, then shows the middle beacon at the
            // failure point computed in ErrorDropOut.
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();  //before UpdateStatusBarOnFailure, because we need pickupPosition
            UpdateStatusBarOnFailure();
        }
    }

    void FailedEffect()
    {
		// m_ErrorGoalDot was last placed by ErrorDropOut, at the shape's left edge or at the first
		// extra piece.
		p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }

    /// <summary>
    /// Destroys every per-test object. Destroying the groups removes all of their child buttons.
    /// The dot holder, ground and background stay.
    /// </summary>
    void ClearALLTarget()
    {
        if (m_ELASTargetObject != null)
        {
            Destroy(m_ELASTargetObject);
        }
        if (m_SelectTargetGroup != null)
        {
            Destroy(m_SelectTargetGroup);
        }
        if (m_TargetButtonGroup != null)
        {
            Destroy(m_TargetButtonGroup);
        }
        if (m_ELASNumberPanel != null)
        {
            Destroy(m_ELASNumberPanel);
        }
        if (m_ELASelectTargetPanel != null)
        {
            Destroy(m_ELASelectTargetPanel);
        }

        // These lists are only ever appended to, so they must be emptied here or the next test
        // would judge stale entries.
        m_SelectTargetIst.Clear();
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        m_RightTargetIst.Clear();
        m_ErrorTargetIst.Clear();
        m_TargetButtonIst.Clear();
    }

    /// <summary>
    /// Clears input state before rebuilding, so the new layout accepts clicks immediately;
    /// m_currentTest decides which planned test is built.
    /// </summary>
    override protected void NewTest()
    {
        ClearALLTarget();
        m_duringAnimation = false;
        m_IsSelectButtonClick = null;
        BuildSectionUI();
    }

    #endregion

}
