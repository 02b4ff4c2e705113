/*
 * Runs a shape-counting exercise in which the player picks how many sides or angles a shape has;
 * the answer is then animated and scored. Start loads prefabs, fixes fonts, builds the backdrop,
 * plans all seven tests up front in per-test arrays, and builds the first test's UI. NewTest tears
 * that UI down and rebuilds it for m_currentTest. Mouse events set m_buttonNumber, or on level 2
 * pick a shape button. A chain of iTween oncomplete callbacks, Invoke calls and coroutines then
 * moves the chosen buttons onto the shape's dots, judges them and ends in Finish, with
 * m_duringAnimation blocking input throughout.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Relies on SectionManager for p_assetBundle, p_player, p_blocked, the confirm, redo and
/// status-bar objects and the status-bar update calls. It overrides the base class's loading,
/// variable setup, UI building, input and NewTest hooks.
/// </summary>
public class ShapesPickGeometricShapes2DLIManager : SectionManager
{

    /// <summary>
    /// Modes for ArrangeTarget and CentreArrangeTarget. ArrangeTarget switches only on the two
    /// OneRow values and CentreArrangeTarget only on the two Centre values, so the MoreRow values
    /// match no case in either and move nothing.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal,
        OneRowRandomNumVertical,
        CentreArrangeHorizontal,
        CentreArrangeVertical,
        MoreRowFixedNumHorizontal,
        MoreRowFixedNumVertical
    }

    /// <summary>
    /// Last object that raised a mouse event other than the confirm button. Its parent's name
    /// decides which branch of the mouse handlers runs, and its own name is parsed as a count.
    /// </summary>
    GameObject m_buttonName;
    /// <summary>
    /// Shape button chosen on level 2. HideSelectTargetPanelAndMoveTarget takes the shape under it
    /// as the shape being judged.
    /// </summary>
    GameObject m_CurrentClickTarget;
    /// <summary>
    /// Number of count buttons picked, parsed from a button name: "0" for the cancel button up to
    /// "10". On level 2 it is overwritten with the size of the whole count row.
    /// </summary>
    int m_buttonNumber;
    /// <summary>
    /// Parsed from the clicked shape button's name, which is its shape index plus m_IndexOffset.
    /// </summary>
    int m_CurrentClickTargetNumber;
    /// <summary>
    /// Tablet only: shape button that received "down" and still waits for "up". It is cleared on
    /// "exit", so lifting the finger elsewhere commits nothing.
    /// </summary>
    GameObject m_IsSelectButtonClick;
    // 当前关卡/当前测试
    int m_currentLevel;
    /// <summary>
    /// Index into the per-test arrays. Only Finish advances it, and only after a correct answer, so
    /// a failed or redone test is rebuilt from the same planned shapes.
    /// </summary>
    int m_currentTest;
    // 当前测试结果
    bool m_currentTestIsCorrect;
    // 是否正在动画
    bool m_duringAnimation;

    /// <summary>
    /// Y scales for the Enter sprite of correct side buttons, indexed by m_FinalTarget (target-dot
    /// count minus 3). For example, a shape with 4 target dots gives index 1, so each side
    /// stretches to 3.31.
    /// </summary>
    float[] m_SideLong = new float[8] { 3.83f, 3.31f, 2.34f, 2.1f, 1.79f, 1.66f, 1.50f, 1.42f };

    /// <summary>
    /// IndexOffset偏移
    /// </summary>
    int m_IndexOffset = 3;
    
    /// <summary>
    /// True while a count button is hovered or previewed, so Update keeps moving the number panel
    /// over it.
    /// </summary>
    bool m_IsRefurbish;
    /// <summary>
    /// Per test, the shape indices (0 to 3) planned for it: one index for levels 0 and 1, three
    /// distinct ones for level 2.
    /// </summary>
    List<int>[] m_TargetIndex;
    /// <summary>
    /// Per test, which entry of m_TargetIndex is the answer on level 2. It stays 0 when only one
    /// index was planned.
    /// </summary>
    int[] m_CurrentIndex;
    /// <summary>
    /// Per test, a ShapeEnum.type stored as an int: 0 for Angle, 1 for Side.
    /// </summary>
    int[] m_CurrentType;

    /// <summary>
    /// TargetIndex，CurrentIndex
    /// </summary>
    int m_TempTargetIndex;
    /// <summary>
    /// Scratch values for the random draws in InitGameVariables.
    /// </summary>
    int m_TempCurrentIndex;
    /// <summary>
    /// How many distinct shape indices to draw for each test. It keeps its value from one loop
    /// iteration to the next.
    /// </summary>
    int TempTargetNum;
    /// <summary>
    /// FinalTarget
    /// </summary> 
    int m_FinalTarget;

    /// <summary>
    /// 每局的总数
    /// </summary>
    int m_maxResult = 10;

    /// <summary>
    /// 每关测试的总数
    /// </summary>
    int m_maxTest = 7;

    #region 资源预置件

    /// <summary>
    /// Prefabs loaded by name in LoadAssetBundle. The package prefabs are only read for their
    /// children, which are copied into the lists below.
    /// </summary>
    GameObject m_ELASAnglePackagePrefab;
    GameObject m_ELASTargetObjectPackagePrefab;
    GameObject m_ELASNumberPanelPrefab;
    GameObject m_ELASCancelButtonPrefab;
    GameObject m_ELASAngleButtonPrefab;
    GameObject m_ELASSideButtonPrefab;
    GameObject m_ELASTargetButtonPrefab;
    GameObject m_ELASelectTargetPanelPrefab;
    GameObject m_ELASGroundPrefab;
    GameObject m_ELASFunctionGotPrefab;
    GameObject m_ELASNumberButtonTextPackagePrefab;

    /// <summary>
    /// 创建出来的物体
    /// </summary>
    GameObject m_ELASTargetObject;
    /// <summary>
    /// Instances built for one test. ClearALLTarget destroys them, or the groups they are parented
    /// to, before the next build.
    /// </summary>
    GameObject m_ELASTargetButton;
    GameObject m_SelectTarget;
    GameObject m_AngleTarget;
    GameObject m_ELASCancelButton;
    GameObject m_ELASGround;
    GameObject m_ELASNumberPanel;
    GameObject m_ELASNumberPanelText;
    GameObject m_ELASelectTargetPanel;
    GameObject m_ELASFunctionGot;
    GameObject m_TargetText;

    /// <summary>
    /// 按钮组
    /// </summary>
    GameObject m_SelectTargetGroup;
    /// <summary>
    /// Empty parents placed at the origin. Because they sit at zero, a world position written into
    /// a child's localPosition lands on the same world spot. Destroying a group also removes all
    /// its buttons.
    /// </summary>
    GameObject m_TargetButtonGroup;

    /// <summary>
    /// 各个点
    /// </summary>
    GameObject m_TargetGoalDot;
    /// <summary>
    /// Anchor dots found under the ELASFunctionGot instance. InitPritAndAllDot resets their
    /// positions on every build.
    /// </summary>
    GameObject m_SelectTargetGoalDot;
    GameObject m_NumberButtonGoalDot;
    GameObject m_TargetButtonGoalDot;
    GameObject m_PanelGoalDot;
    GameObject m_NumberPanelGoalDot;
    GameObject m_ErrorGoalDot;
    #endregion
    #region 颜色
    /// <summary>
    /// Colour restored between the flashes of ErrorFlicker; the next field is the flash colour.
    /// </summary>
    private Color32 m_TargetChangeColor = new Color32(137, 62, 27, 255);
    private Color32 m_TargetErrorColor = new Color32(255, 90, 90, 255);
    #endregion

    /// <summary>
    /// Count buttons in creation order. Index 0 is button "1", so the first m_buttonNumber entries
    /// are the picked ones.
    /// </summary>
    List<GameObject> m_SelectTargetIst = new List<GameObject>();//SelectTarget列表
    List<GameObject> m_TargetButtonIst = new List<GameObject>();//TargetButton列表
    /// <summary>
    /// Target dots and close dots of the shape being judged, filled by ErgodicTargetDot.
    /// Right-answer button i is paired with dot i of each list.
    /// </summary>
    List<GameObject> m_AllTargetDotIst = new List<GameObject>();//TargetDot列表
    List<GameObject> m_AllCloseDotIst = new List<GameObject>();//CloseDot列表
    /// <summary>
    /// Picked buttons as split by Distinguish_Right_Error_Dot: those that fit on a target dot, and
    /// the surplus. Both lists are only appended to, so they rely on ClearALLTarget between tests.
    /// </summary>
    List<GameObject> m_RightTargetIst = new List<GameObject>();//RightTarget列表
    List<GameObject> m_ErrorTargetIst = new List<GameObject>();//ErrorTarget列表
    /// <summary>
    /// Children of the package prefabs, in child order. Shape objects and button texts are indexed
    /// by shape index, angle markers by m_FinalTarget.
    /// </summary>
    List<GameObject> m_ELASAngleIst = new List<GameObject>();//ELASAngle列表
    List<GameObject> m_ELASTargetObjectIst = new List<GameObject>();//ELASTargetObject列表
    List<GameObject> m_m_ELASNumberButtonTextIst = new List<GameObject>();//ELASNumberButtonText列表

    GameObject m_BackGroundPrefab;
    GameObject m_BackGround;
    GameObject m_BackGroundTop;

    // Use this for initialization
    void Start()
    {
        
        // The order of these calls matters. Prefabs must be loaded before fonts, background and
        // lists read them, and InitGameVariables must plan the tests before BuildSectionUI indexes
        // the plan with m_currentTest.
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
        // Runs every frame while a count button is hovered, so the number panel follows that
        // button and shows its count until exit or commit.
        if (!p_blocked && m_IsRefurbish)
        {
            RefurbishNumPanel(m_buttonNumber);
        }
    }

    /// <summary>
    /// Places the number panel 0.5 units above the last picked count button and writes Int in it.
    /// The list index is Int - 1 because button names start at 1, so Int 3 uses
    /// m_SelectTargetIst[2]. For 0 the panel goes above the cancel button instead.
    /// </summary>
    void RefurbishNumPanel(int Int)
    {
        if (Int > 0)
        {
            m_ELASNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int - 1].transform.position.x, m_SelectTargetIst[Int - 1].transform.position.y + 0.5f, 0);
            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
        else
        {
            m_ELASNumberPanel.transform.position = new Vector3(m_ELASCancelButton.transform.position.x, m_ELASCancelButton.transform.position.y + 0.5f, 0);
            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
    }

    /// <summary>
    /// Loads every prefab by name from p_assetBundle. All later setup reads these fields, so this
    /// must run before InitAllfont and InitBackGround.
    /// </summary>
    override protected void LoadAssetBundle()
    {
        m_ELASGroundPrefab = p_assetBundle.LoadAsset<GameObject>("ELASGround");
        m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASAnglePackage");
        m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetObjectPackage");
        m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberPanel");
        m_ELASSideButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASSideButton");
        m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetButton");
        m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASCancelButton");
        m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASAngleButton");
        m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ELASFunctionGot");
        m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASelectTargetPanel");
        m_ELASNumberButtonTextPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberButtonTextPackage");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Huang");
    }

    void InitAllfont()
    {
        // Sets defaultChineseFont and its material on the prefabs themselves rather than on
        // instances. Every later number panel and button text therefore inherits them.
        m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        // Each child of the text package must contain NumberText, TypeText and BGText children,
        // since each is found by name.
        for (int i = 0; i < m_ELASNumberButtonTextPackagePrefab.transform.childCount; i++)
        {
            m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find("NumberText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find("TypeText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find("BGText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find("NumberText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find("TypeText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find("BGText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
    }

    void ChangeBackGround(GameObject BG)
    {
        float HeightBottom = 6f;      
        // The scene must contain an object named Background; its sprite is replaced rather than a
        // new object being created.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        if (BG.transform.Find("Top") != null)
        {
            // The optional Top child becomes a separate object drawn at sorting order 90. That
            // places it above objects with lower orders, such as the player at 20.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Puts the top sprite's upper edge at local y 6, because its centre is 6 minus half
            // its height. A sprite 2 units tall, for example, is centred at 5.
            m_BackGroundTop.transform.localPosition = new Vector3(0, HeightBottom - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    void InitBackGround()
    {
        float HeightBottom = 6f;
        ChangeBackGround(m_BackGroundPrefab);
        // Flattens the package prefabs into lists that keep child order, so one shape index picks
        // matching children in every list.
        for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++)
        {
            m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++)
        {
            m_ELASTargetObjectIst.Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < m_ELASNumberButtonTextPackagePrefab.transform.childCount; i++)
        {
            m_m_ELASNumberButtonTextIst.Add(m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).gameObject);
        }
        m_ELASGround = GameObject.Instantiate(m_ELASGroundPrefab);
        m_ELASGround.name = "Ground";
        // Seats the ground so its bottom edge is at y -6: its centre is -6 plus half its height.
        m_ELASGround.transform.position = new Vector3(0f, -HeightBottom + m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        // Goal dots are children of this object. Keeping it at the origin makes their local
        // positions equal their world positions.
        m_ELASFunctionGot = GameObject.Instantiate(m_ELASFunctionGotPrefab);
        m_ELASFunctionGot.name = "ELASFunctionGot";
        m_ELASFunctionGot.transform.position = Vector3.zero;
    }

    override protected void InitGameVariables()
    {
        // Plans every test of the level in advance, filling m_TargetIndex, m_CurrentIndex and
        // m_CurrentType for tests 0 to m_maxTest - 1. The type is Angle on level 0, Side on level
        // 1, and a random 0 or 1 on other levels.
        m_currentLevel = GameController.Instance.currentLevel;
        m_TargetIndex = new List<int>[m_maxTest];
        m_CurrentIndex = new int[m_maxTest];
        m_CurrentType = new int[m_maxTest];
        bool isContainIndex = false;
        bool isRandomCurrent = false;
        for (int i = 0; i < m_maxTest; i++)
        {
            //创建关卡目标
            if (m_currentLevel == 0 || m_currentLevel == 1)
                TempTargetNum = 1;
            else if (m_currentLevel == 2)
                TempTargetNum = 3;
            m_TargetIndex[i] = new List<int>();
            // Draws from 0 to 3, since the int upper bound of Random.Range is exclusive, until the
            // list holds TempTargetNum distinct values. Repeats are rejected, so level 2 ends up
            // with three of the four shapes.
            while (m_TargetIndex[i].Count < TempTargetNum)
            {
                m_TempTargetIndex = UnityEngine.Random.Range(0, 4);
                if (m_TargetIndex[i].Count == 0)
                    m_TargetIndex[i].Add(m_TempTargetIndex);
                else
                {
                    isContainIndex = false;
                    for (int j = 0; j < m_TargetIndex[i].Count; j++)
                    {
                        if (m_TempTargetIndex == m_TargetIndex[i][j])
                        {
                            isContainIndex = true;
                            break;
                        }
                    }
                    if (!isContainIndex)
                        m_TargetIndex[i].Add(m_TempTargetIndex);
                }
            }

            //创建关卡当前目标
            if (m_TargetIndex[i].Count > 1)
            {
                // Only when several shapes were drawn: picks the answer position 0 to Count - 1,
                // redrawing until it differs from the previous test's position. The answer button
                // therefore never takes the same place in the row two tests running.
                isRandomCurrent = true;
                while (isRandomCurrent)
                {
                    m_TempCurrentIndex = UnityEngine.Random.Range(0, m_TargetIndex[i].Count);
                    if (i == 0)
                    {
                        m_CurrentIndex[i] = m_TempCurrentIndex;
                        isRandomCurrent = false;
                    }
                    else
                    {
                        if (m_CurrentIndex[i - 1] != m_TempCurrentIndex)
                        {
                            m_CurrentIndex[i] = m_TempCurrentIndex;
                            isRandomCurrent = false;
                        }
                    }
                }
            }

            //创建操作类型
            if (m_currentLevel == 0)
                m_CurrentType[i] = (int)ShapeEnum.type.Angle;
            else if (m_currentLevel == 1)
                m_CurrentType[i] = (int)ShapeEnum.type.Side;
            else
                m_CurrentType[i] = UnityEngine.Random.Range(0, 2);
        }
    }

    /// <summary>
    /// Looks the goal dots up once, then resets their positions on every build. The count row
    /// starts at x -5 at the panel's height, and the number-panel dot sits 0.3 above that start.
    /// </summary>
    void InitPritAndAllDot()
    {
        // The lookup runs only while m_currentTest is 0. Later builds reuse the references, which
        // stay valid because ELASFunctionGot is never destroyed.
        if (m_currentTest == 0)
        {
            m_TargetGoalDot = m_ELASFunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
            m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find("TargetButtonGoalDot").gameObject;
            m_PanelGoalDot = m_ELASFunctionGot.transform.Find("PanelGoalDot").gameObject;
            m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
            m_ErrorGoalDot = m_ELASFunctionGot.transform.Find("ErrorGoalDot").gameObject;
        }
        m_TargetGoalDot.transform.localPosition = new Vector3(0f, 2f, 0f);
        m_PanelGoalDot.transform.localPosition = new Vector3(0f, -3f, 0f);
        // Reads m_PanelGoalDot's world y right after setting its local y. With the parent at the
        // origin, both are -3.
        m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5f, m_PanelGoalDot.transform.position.y, 0f);
        m_TargetButtonGoalDot.transform.localPosition = new Vector3(0f, 2f, 0f);
        m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + 0.3f, 0);
        m_ErrorGoalDot.transform.localPosition = Vector3.zero;
    }

    override protected void BuildSectionUI()
    {
        // Builds one test from m_currentTest. Levels 0 and 1 get one tilted shape with clickable
        // count buttons 0 to 10. Level 2 gets three shape buttons and a fixed row of count buttons
        // that cannot be clicked.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.gameObject.SetActive(false);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // Hides the player and parks it at x -8, with y set to the ground's centre plus half the
        // player's height. Finish shows it again.
        p_player.transform.position = new Vector3(-8f, m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        InitPritAndAllDot();
        InitGroup();
        InitSelectTargetPanel();
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            // The shape stays hidden until a count is committed, and its name text is shown
            // instead. The dots for this test's type are read now, so later steps can pair buttons
            // with them.
            InitTarget(m_TargetIndex[m_currentTest][0], true);
            m_ELASTargetObject.SetActive(false);
            InitButtonText(m_TargetIndex[m_currentTest][0]);
            ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);
            InitSelectTarget(10, m_SelectTargetGoalDot, true);
            InitNumberPanel();
            m_ELASNumberPanel.SetActive(false);
        }
        else if (m_currentLevel == 2)
        {
            InitTargetButton();
            // The row holds the answer shape's index plus 3 buttons, already in their Enter state.
            // The shape the player then clicks is judged against that count.
            InitSelectTarget(m_TargetIndex[m_currentTest][m_CurrentIndex[m_currentTest]] + m_IndexOffset, m_SelectTargetGoalDot, false);
        }
    }

    void InitGroup()
    {
        // Fresh empty parents are created on every build; ClearALLTarget destroyed the previous
        // ones.
        m_SelectTargetGroup = new GameObject("SelectButtonGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;

        m_TargetButtonGroup = new GameObject("TargetButtonGroup");
        m_TargetButtonGroup.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Instantiates shape Index at the target dot and overwrites m_ELASTargetObject. With
    /// IsRotation set, the shape gets a random whole-degree tilt from -50 to 49.
    /// </summary>
    void InitTarget(int Index, bool IsRotation)
    {
        m_ELASTargetObject = GameObject.Instantiate(m_ELASTargetObjectIst[Index]);
        m_ELASTargetObject.name = "CurrentTarget";
        m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
        if (IsRotation)
        {
            m_ELASTargetObject.transform.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-50, 50));
        }
    }

    /// <summary>
    /// Refills both dot lists from the shape's SideDot or AngleDot children, chosen by StateType;
    /// child order is the order in which buttons are matched. Any other StateType leaves both lists
    /// empty.
    /// </summary>
    void ErgodicTargetDot(GameObject InitTarget, int StateType)
    {
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        if (StateType == (int)ShapeEnum.type.Side)
        {
            for (int i = 0; i < InitTarget.transform.Find("SideDot/TargetDot").childCount; i++)
            {
                m_AllTargetDotIst.Add(InitTarget.transform.Find("SideDot/TargetDot").GetChild(i).gameObject);
            }
            for (int j = 0; j < InitTarget.transform.Find("SideDot/CloseDot").childCount; j++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("SideDot/CloseDot").GetChild(j).gameObject);
            }
        }
        else if (StateType == (int)ShapeEnum.type.Angle)
        {
            for (int i = 0; i < InitTarget.transform.Find("AngleDot/TargetDot").childCount; i++)
            {
                m_AllTargetDotIst.Add(InitTarget.transform.Find("AngleDot/TargetDot").GetChild(i).gameObject);
            }
            for (int j = 0; j < InitTarget.transform.Find("AngleDot/CloseDot").childCount; j++)
            {
                m_AllCloseDotIst.Add(InitTarget.transform.Find("AngleDot/CloseDot").GetChild(j).gameObject);
            }
        }
    }

    void InitSelectTargetPanel()
    {
        m_ELASelectTargetPanel = GameObject.Instantiate(m_ELASelectTargetPanelPrefab);
        m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
        // The panel is centred on the panel goal dot, which is at y -3 after InitPritAndAllDot.
        m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
    }

    /// <summary>
    /// Builds the cancel button, named "0", at Pos, then TargetNum count buttons named "1" onward.
    /// These names are what int.Parse later reads back as the picked count.
    /// </summary>
    void InitSelectTarget(int TargetNum, GameObject Pos,bool IsSelect)
    {
        m_ELASCancelButton = GameObject.Instantiate(m_ELASCancelButtonPrefab);
        m_ELASCancelButton.name = "0";
        m_ELASCancelButton.transform.parent = m_SelectTargetGroup.transform;
        // The group sits at the origin, so this world position used as localPosition puts the
        // button at the same world spot.
        m_ELASCancelButton.transform.localPosition = Pos.transform.position;
        m_ELASCancelButton.AddComponent<OnMouseAction>();
        for (int i = 0; i < TargetNum; i++)
        {
            // The current test's type decides whether side buttons or angle buttons fill the row.
            if (m_CurrentType[m_currentTest] == (int)ShapeEnum.type.Side)
                m_SelectTarget = GameObject.Instantiate(m_ELASSideButtonPrefab);
            else if (m_CurrentType[m_currentTest] == (int)ShapeEnum.type.Angle)
                m_SelectTarget = GameObject.Instantiate(m_ELASAngleButtonPrefab);
            m_SelectTarget.name = (i + 1).ToString();
            m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
            // Every button starts 1 unit right of Pos, and ArrangeTarget below then chains them 1
            // unit apart, so button k sits at Pos.x + k. With Pos at x -5, the cancel button is at
            // -5 and button "10" at 5.
            m_SelectTarget.transform.localPosition = new Vector3(Pos.transform.position.x + 1.0f, Pos.transform.position.y, Pos.transform.position.z);
            if (IsSelect)
            {
                m_SelectTarget.AddComponent<OnMouseAction>();
            }
            else
            {
                // Without IsSelect the buttons get no mouse handler and show their Enter sprite,
                // and the cancel button is hidden, so the row only displays the count.
                m_ELASCancelButton.SetActive(false);
                m_SelectTarget.transform.Find("Enter").gameObject.SetActive(true);
                m_SelectTarget.transform.Find("Idle").gameObject.SetActive(false);
            }
            m_SelectTargetIst.Add(m_SelectTarget);
        }
        ArrangeTarget(m_SelectTargetIst, 1.0f, 0, ArrangeType.OneRowRandomNumHorizontal);
        if (m_CurrentType[m_currentTest] == (int)ShapeEnum.type.Angle)
        {
            // Lifts every angle button by half the height of the Idle sprite measured on the last
            // created button.
            float HalfY = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                m_SelectTargetIst[i].transform.position = new Vector3(m_SelectTargetIst[i].transform.position.x, m_SelectTargetIst[i].transform.position.y + HalfY, 0);
            }
        }
    }

    /// <summary>
    /// Adds one instance of angle prefab Index under the Target child of each of the first Num
    /// buttons in Parent, so Parent must hold at least Num items.
    /// </summary>
    void InitAngle(int Index, int Num, List<GameObject> Parent)
    {
        for (int i = 0; i < Num; i++)
        {
            m_AngleTarget = GameObject.Instantiate(m_ELASAngleIst[Index]);
            m_AngleTarget.name = "AngleTarget";
            m_AngleTarget.transform.parent = Parent[i].transform.Find("Target").transform;
            m_AngleTarget.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Builds the three level-2 shape buttons, one per planned index. Each holds a hidden, untilted
    /// shape and its name text, and the button is named index plus m_IndexOffset so the name
    /// matches the count-row size for that shape.
    /// </summary>
    void InitTargetButton()
    {
        for (int i = 0; i < 3; i++)
        {
            m_ELASTargetButton = GameObject.Instantiate(m_ELASTargetButtonPrefab);
            // InitTarget and InitButtonText overwrite m_ELASTargetObject and m_TargetText, so
            // after the loop both refer to the third button's children.
            InitTarget(m_TargetIndex[m_currentTest][i], false);
            m_ELASTargetObject.transform.parent = m_ELASTargetButton.transform.Find("Target");
            m_ELASTargetObject.transform.localPosition = Vector3.zero;
            m_ELASTargetObject.SetActive(false);
            InitButtonText(m_TargetIndex[m_currentTest][i]);
            m_TargetText.transform.parent = m_ELASTargetButton.transform.Find("Text");
            m_TargetText.transform.localPosition = Vector3.zero;
            m_ELASTargetButton.name = (m_TargetIndex[m_currentTest][i] + m_IndexOffset).ToString();
            m_ELASTargetButton.transform.parent = m_TargetButtonGroup.transform;
            m_ELASTargetButton.transform.localPosition = m_TargetButtonGoalDot.transform.position;
            m_ELASTargetButton.AddComponent<OnMouseAction>();
            m_TargetButtonIst.Add(m_ELASTargetButton);
        }
        // With three buttons, the middle one stays on the goal dot and the outer two move 5 units
        // left and right.
        CentreArrangeTarget(m_TargetButtonIst, 5.0f, false, ArrangeType.CentreArrangeHorizontal);
    }

    void InitButtonText(int Index)
    {
        m_TargetText = GameObject.Instantiate(m_m_ELASNumberButtonTextIst[Index]);
        m_TargetText.name = "TargetText";
        // The text is centred on the target goal dot; level 2 reparents it into a button
        // afterwards.
        m_TargetText.transform.position = m_TargetGoalDot.transform.position;
    }

    void InitNumberPanel()
    {
        m_ELASNumberPanel = GameObject.Instantiate(m_ELASNumberPanelPrefab);
        m_ELASNumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
        // Caches the Text child so RefurbishNumPanel can write the count without searching each
        // frame.
        m_ELASNumberPanelText = m_ELASNumberPanel.transform.Find("Text").gameObject;
    }

    /// <summary>
    /// Leaves the first item in place and puts each later item one step from its predecessor:
    /// horizontally by ObjdistanceX or vertically by ObjdistanceY. A step of 1 from x 0 gives 0, 1,
    /// 2. An empty list only logs an error.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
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
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
    }

    /// <summary>
    /// Spreads items that all start at one point symmetrically about it. With an even count, the
    /// two middle items go half a step either side and each further item one more step out; four
    /// items with step 2 from x 0 end at -3, -1, 1, 3. With an odd count, the middle item stays
    /// put. One item is left as is, and IsTween animates over 1 s instead of jumping.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    if (Ist.Count == 1)
                        return;
                    if (Ist.Count % 2 == 0)
                    {
                        // Walks leftward from the left-middle item, adding one step to the offset
                        // each time.
                        float FTemp = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - FTemp, "time", 1.0f, "easeType", iTween.EaseType.linear));
                                else
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - FTemp, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                FTemp += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - FTemp, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - FTemp, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                FTemp += Objdistance;
                            }
                        }
                        // Mirror pass for the right half, starting at the right-middle item.
                        float FTemp2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + FTemp2, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                else
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + FTemp2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                FTemp2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + FTemp2, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + FTemp2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                FTemp2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        // Odd count: the middle item, index Count / 2, is never moved. For three
                        // items at x 0 with step 5, indices 0 and 2 go to -5 and 5.
                        float FTemp = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - FTemp, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            else
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - FTemp, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            FTemp += Objdistance;
                        }
                        float FTemp2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + FTemp2, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            else
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + FTemp2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            FTemp2 += Objdistance;
                        }
                    }
                    break;
                // Same scheme as the horizontal case, applied along y.
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)
                        return;
                    if (Ist.Count % 2 == 0)
                    {
                        float FTemp = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - FTemp, "time", 1.0f, "easeType", iTween.EaseType.linear));
                                else
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - FTemp, Ist[Ist.Count / 2 - 1].transform.position.z);
                                FTemp += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - FTemp, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - FTemp, Ist[i].transform.position.z);
                                FTemp += Objdistance;
                            }
                        }
                        float FTemp2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + FTemp2, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                else
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + FTemp2, Ist[Ist.Count / 2].transform.position.z);
                                FTemp2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + FTemp2, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + FTemp2, Ist[i].transform.position.z);
                                FTemp2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float FTemp = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - FTemp, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            else
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - FTemp, Ist[i].transform.position.z);
                            FTemp += Objdistance;
                        }
                        float FTemp2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + FTemp2, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            else
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + FTemp2, Ist[i].transform.position.z);
                            FTemp2 += Objdistance;
                        }
                    }
                    break;
            }
        }
        else
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
    }

    void RedoCurrentTest()
    {
        // Ignored while an answer animation runs. Otherwise the test is marked incorrect and
        // rebuilt from the same m_currentTest plan.
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    /// <summary>
    /// Tablet input replaces hover with two steps. Touching a count button only previews the count
    /// and enables the confirm button, and a down on the confirm button commits it. Shape buttons
    /// commit on a down followed by an up.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                // Clears all highlights first, so a smaller new choice does not leave earlier
                // buttons lit. It then lights buttons 1 to N and shows the panel.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "SelectButtonGroup")
                {
                    m_buttonNumber = int.Parse(m_buttonName.name);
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
                    for (int i = 0; i < m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                    }
                    ChangeiOSConfirmButton(true);
                }
                break;
            case "exit":
                // A pressed shape button that loses the pointer before release is deselected and
                // every rim hidden.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "TargetButtonGroup" && m_IsSelectButtonClick == m_buttonName)
                {
                    m_IsSelectButtonClick = null;
                    for (int i = 0; i < m_TargetButtonIst.Count; i++)
                    {
                        m_TargetButtonIst[i].transform.Find("Rim").gameObject.SetActive(false);
                    }

                }
                break;
            case "down":
                // Commits the previewed m_buttonNumber with the same steps as the desktop "down"
                // branch. m_buttonName still holds the count button, because MouseActions does not
                // record the confirm button.
                if (sender == p_iOSConfirmButton)
                {
                    RefurbishNumPanel(m_buttonNumber);
                    m_ELASNumberPanel.SetActive(true);
                    iTween.ColorTo(m_ELASNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
                    m_ELASTargetObject.SetActive(true);
                    iTween.ColorTo(m_TargetText, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_TargetText, "oncompletetarget", this.gameObject));
                    m_ELASCancelButton.SetActive(false);
                    for (int i = 0; i < m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                    }
                    m_duringAnimation = true;
                    HideUnnecessaryTarget();
                    if (m_buttonNumber == 0)
                    {
                        iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
                        ErrorDropOut(m_CurrentType[m_currentTest]);
                    }
                    else
                    {
                        HideSelectTargetPanelAndMoveTarget();
                    }
                    ChangeiOSConfirmButton(false);

                }
                else if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                {
                    m_IsSelectButtonClick = m_buttonName;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                }
                break;
            case "up":
                // A release on a shape button while a press is still recorded commits it. HideBtn
                // runs 0.3 s later so the rim shows first.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "TargetButtonGroup" && m_IsSelectButtonClick)
                {
                    m_IsSelectButtonClick = null;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    m_duringAnimation = true;
                    Invoke("HideBtn", 0.3f);
                }
                break;
        }
    }

    override protected void MouseActions(GameObject sender, string eventString)
    {
        // Nothing is handled during an answer animation. The base class runs next and may block
        // input, redo is checked before the status-bar filter, and the remaining events go to the
        // tablet or desktop handler.
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status-bar controls get only the base-class handling.
        if (sender.transform.parent == p_statusBar.transform)
        {    
            return;
        }
        // The confirm button is never recorded, so a tablet commit still sees the last count
        // button chosen.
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
            switch (eventString)
            {
                case "enter":
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        // Hover previews the count: the panel turns on and buttons 1 to N are lit.
                        // m_IsRefurbish lets Update keep the panel over the hovered button.
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        m_IsRefurbish = true;
                        m_ELASNumberPanel.SetActive(true);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        for (int i = 0; i < m_buttonNumber; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        // Leaving a count button clears every highlight in the row, not only those
                        // up to N.
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        m_IsRefurbish = false;
                        m_ELASNumberPanel.SetActive(false);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        for (int i = 0; i < m_SelectTargetIst.Count; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        }
                    }
                    break;
                case "down":
                    // Clicking a shape button locks input and hides the other shape buttons after
                    // 0.3 s.
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_duringAnimation = true;
                        Invoke("HideBtn", 0.3f);
                    }
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        // Commits N. The panel fades out, the shape is revealed while its name
                        // text fades and is hidden, the cancel button goes, and the picked buttons
                        // swap Idle for Enter.
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        RefurbishNumPanel(m_buttonNumber);
                        m_ELASNumberPanel.SetActive(true);
                        iTween.ColorTo(m_ELASNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
                        m_ELASTargetObject.SetActive(true);
                        iTween.ColorTo(m_TargetText, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_TargetText, "oncompletetarget", this.gameObject));
                        m_ELASCancelButton.SetActive(false);
                        for (int i = 0; i < m_buttonNumber; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                        }
                        m_duringAnimation = true;
                        HideUnnecessaryTarget();
                        // Picking zero, the cancel button, skips matching and drops the shape
                        // straight away as a wrong answer.
                        if (m_buttonNumber == 0)
                        {
                            iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
                            ErrorDropOut(m_CurrentType[m_currentTest]);
                        }
                        else
                        {
                            HideSelectTargetPanelAndMoveTarget();
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Shrinks every button from index m_buttonNumber on, which are all the unpicked ones. Each is
    /// deactivated through Hide when its tween ends.
    /// </summary>
    void HideUnnecessaryTarget()
    {
        for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++)
        {
            iTween.ScaleTo(m_SelectTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[i], "oncompletetarget", this.gameObject));
        }
    }

    /// <summary>
    /// Shrinks and hides every shape button except the clicked one. The clicked button shows its
    /// shape, fades its text and loses its rim, then moves to x 0 before the count row is matched
    /// to it.
    /// </summary>
    void HideBtn()
    {
        for (int i = 0; i < m_TargetButtonIst.Count; i++)
        {
            if (m_TargetButtonIst[i] != m_buttonName)
                iTween.ScaleTo(m_TargetButtonIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_TargetButtonIst[i], "oncompletetarget", this.gameObject));
            else
            {
                m_CurrentClickTarget = m_TargetButtonIst[i];
                m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject.SetActive(true);
                iTween.ColorTo(m_CurrentClickTarget.transform.Find("Text/TargetText").gameObject, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_TargetText, "oncompletetarget", this.gameObject));
                m_CurrentClickTargetNumber = int.Parse(m_CurrentClickTarget.name);
                m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);
                // A button already at x 0, the middle one, skips the move. Others slide there at
                // speed 6 after a 1 s delay and then continue in MoveCurrentNumberButton.
                if (m_CurrentClickTarget.transform.position.x != 0.0f)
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

    void ShowTarget()
    {
        // Activates the current shape object.
        m_ELASTargetObject.SetActive(true);
    }

    /// <summary>
    /// Deactivates I. Many tweens call it by name as their oncomplete callback, passing the object
    /// in oncompleteparams.
    /// </summary>
    void Hide(GameObject I)
    {
        I.SetActive(false);
    }

    /// <summary>
    /// Fades the shape button's Idle sprite out after 0.5 s. One second from now it starts matching
    /// the count row to the button's shape.
    /// </summary>
    void MoveCurrentNumberButton(GameObject I)
    {
        iTween.ColorTo(I.transform.Find("Idle").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", I.transform.Find("Idle").gameObject, "oncompletetarget", this.gameObject));
        Invoke("HideSelectTargetPanelAndMoveTarget", 1.0f);
    }

    /// <summary>
    /// Starts judging. It fades the panel; on level 2 it swaps in the clicked button's shape and
    /// dots and treats the whole count row as picked. It then derives m_FinalTarget, adds angle
    /// markers and splits right buttons from surplus ones before the delayed move.
    /// </summary>
    void HideSelectTargetPanelAndMoveTarget()
    {
        iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
        if (m_currentLevel == 2)
        {
            m_ELASTargetObject = m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject;
            ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);
            m_buttonNumber = m_SelectTargetIst.Count;
        }
        // m_FinalTarget is the target-dot count minus 3 and indexes both m_ELASAngleIst and
        // m_SideLong. For example, 5 target dots give 2, which selects the third angle prefab and
        // a side length of 2.34.
        m_FinalTarget = m_AllTargetDotIst.Count - m_IndexOffset;
        InitAngle(m_FinalTarget, m_buttonNumber, m_SelectTargetIst);
        Distinguish_Right_Error_Dot();
        StartCoroutine(MoveToTargetRelativelyTargetDot());
    }

    /// <summary>
    /// Picked buttons beyond the number of target dots become errors. With 5 picked against 3 dots,
    /// buttons 1 to 3 are right and 4 and 5 are errors; with 2 picked against 3 dots, both are
    /// right and there are no errors.
    /// </summary>
    void Distinguish_Right_Error_Dot() //区分正确和错误按钮
    {
        if (m_buttonNumber <= m_AllTargetDotIst.Count)//总数小于等于当前目标
        {
            for (int i = 0; i < m_buttonNumber; i++)
            {
                m_RightTargetIst.Add(m_SelectTargetIst[i]);
            }
        }
        else//总数大于当前目标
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

    IEnumerator MoveToTargetRelativelyTargetDot()//向目标移动
    {
        // The 1 s wait lets the panel fade before the buttons start moving.
        yield return new WaitForSeconds(1.0f);
        MoveRightTargetList(m_RightTargetIst, m_AllTargetDotIst, m_CurrentType[m_currentTest]);
    }

    /// <summary>
    /// Moves and rotates button i onto target dot i over 1 s, each starting 0.1 s after the one
    /// before (0.5 s, 0.6 s, and so on). Only the last button's tween calls the next step, chosen
    /// by StateType, so the chain continues once all have landed.
    /// </summary>
    void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst, int StateType)
    {
        for (int i = 0; i < Ist.Count; i++)
        {
            if (i == Ist.Count - 1)
            {
                if (StateType == (int)ShapeEnum.type.Side)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetSide", "oncompletetarget", this.gameObject));
                }
                else if (StateType == (int)ShapeEnum.type.Angle)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetAngle", "oncompletetarget", this.gameObject));
                }
            }
            else
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
            iTween.RotateTo(Ist[i], iTween.Hash("rotation", targetIst[i].transform.eulerAngles, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Stretches each right side button's Enter sprite along y to m_SideLong[m_FinalTarget]. The
    /// last one's tween continues to MoveToTargetRelativelyCloseDot.
    /// </summary>
    void ShowRelativelyTargetSide() //显示正确的目标边
    {
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if (i == m_RightTargetIst.Count - 1)
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1.0f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
            else
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1.0f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Fades each Enter sprite out and fades the angle marker under Target in from transparent.
    /// Only the last button's fade continues the chain.
    /// </summary>
    void ShowRelativelyTargetAngle() //显示正确的目标角
    {
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("a", 0, "time", 1.0f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
            if (i == m_RightTargetIst.Count - 1)
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1.0f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
            else
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1.0f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Slides each right button from its target dot to the matching close dot in 0.5 s, also
    /// matching rotation. The last one calls TargetJudge with the test's type. m_AllCloseDotIst
    /// must have at least as many entries as there are right buttons.
    /// </summary>
    void MoveToTargetRelativelyCloseDot()//向近似点移动
    {
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if (i == m_RightTargetIst.Count - 1)
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "TargetJudge", "oncompleteparams", m_CurrentType[m_currentTest], "oncompletetarget", this.gameObject));
            else
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
            iTween.RotateTo(m_RightTargetIst[i], iTween.Hash("rotation", m_AllCloseDotIst[i].transform.eulerAngles, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Equal counts of right buttons and close dots mean every dot is covered. The shape's outline
    /// and fill appear, the buttons fade, and ErrorJudge runs 3.5 s later to check for surplus
    /// buttons. Fewer buttons leave the shape unclosed, so the placed parts flash and then drop.
    /// </summary>
    void TargetJudge(int StateType)
    {
        if (m_RightTargetIst.Count == m_AllCloseDotIst.Count)
        {
            m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
            m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
            // The fill fades in from transparent only after a 2 s delay, following the outline.
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject, iTween.Hash("a", 0, "time", 1.0f, "delay", 2, "easeType", iTween.EaseType.linear));
            iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_ELASTargetObject.transform.Find("Rim").gameObject, "oncompletetarget", this.gameObject));
            for (int i = 0; i < m_RightTargetIst.Count; i++)
            {
                iTween.ColorTo(m_RightTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_RightTargetIst[i], "oncompletetarget", this.gameObject));
            }
            Invoke("ErrorJudge", 3.5f);
        }
        else if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            if (StateType == (int)ShapeEnum.type.Side)
            {
                StartCoroutine(ErrorFlicker(m_RightTargetIst, "Enter", 0.25f));
            }
            else if (StateType == (int)ShapeEnum.type.Angle)
            {
                StartCoroutine(ErrorFlicker(m_RightTargetIst, "Target/AngleTarget", 0.25f));
            }
        }
    }

    /// <summary>
    /// Surplus buttons make the answer wrong even though the shape closed. With no surplus, the
    /// test is correct and finishes.
    /// </summary>
    void ErrorJudge()//判断错误
    {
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

    /// <summary>
    /// Waits 1.5 s, then sets the sprite at Path on every listed button to the error colour, the
    /// change colour, then the error colour, each held for FlickerTime, and then drops the wrong
    /// parts. At 0.25 s the whole sequence takes 2.25 s.
    /// </summary>
    IEnumerator ErrorFlicker(List<GameObject> Ist, string Path, float FlickerTime)//错误时闪烁
    {
        yield return new WaitForSeconds(1.5f);
        {
            for (int i = 0; i < Ist.Count; i++)
            {
                Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
            }
        }//设置为错误色
        yield return new WaitForSeconds(FlickerTime);
        {
            for (int i = 0; i < Ist.Count; i++)
            {
                Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetChangeColor;
            }
        }//恢复目标颜色
        yield return new WaitForSeconds(FlickerTime);
        {
            for (int i = 0; i < Ist.Count; i++)
            {
                Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
            }
        }//设置为错误色
        yield return new WaitForSeconds(FlickerTime);
        ErrorDropOut(m_CurrentType[m_currentTest]);
    }

    /// <summary>
    /// Drops whatever made the answer wrong onto the ground and ends the test through InvokeFinish.
    /// It also moves m_ErrorGoalDot to where FailedEffect will later place the beacon.
    /// </summary>
    void ErrorDropOut(int type)
    {
        m_currentTestIsCorrect = false;
        // Too few buttons: the shape drops until its Target sprite's bottom edge is at the
        // ground's centre height. The count row drops by the same amount, since the shape started
        // at the target goal dot. The beacon spot is the sprite's left edge at y 0.
        if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)//当前目标小于最小目标
        {
            m_ErrorGoalDot.transform.position = new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x, 0.0f, 0.0f);
            float FloatDropHight = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;
            iTween.MoveTo(m_ELASTargetObject, iTween.Hash("y", FloatDropHight, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack));
            iTween.MoveTo(m_SelectTargetGroup, iTween.Hash("y", FloatDropHight - m_TargetGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
        }
        else if (type == (int)ShapeEnum.type.Side)
        {
            // Surplus side buttons fall until their centre is half an Enter height above the
            // ground's centre, staggered by 0.1 s. The first surplus entry must exist. The nested
            // check lets a single surplus button, which is both first and last, still call
            // InvokeFinish.
            m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
            float FloatDropHight = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y;
            for (int i = 0; i < m_ErrorTargetIst.Count; i++)
            {
                if (i == 0)
                {
                    if (i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", FloatDropHight, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", FloatDropHight, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                    }
                }
                else if (i == m_ErrorTargetIst.Count - 1)
                {
                    iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", FloatDropHight, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                }
                else
                    iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", FloatDropHight, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
            }
        }
        else if (type == (int)ShapeEnum.type.Angle)
        {
            m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
            // Angle buttons use the full Enter height instead of half, so their centres stop one
            // height above the ground's centre.
            float FloatDropHight = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;
            for (int i = 0; i < m_ErrorTargetIst.Count; i++)
            {
                if (i == 0)
                {
                    if (i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", FloatDropHight, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", FloatDropHight, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
                    }
                }
                else if (i == m_ErrorTargetIst.Count - 1)
                {
                    iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", FloatDropHight, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                }
                else
                    iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", FloatDropHight, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
            }
        }
    }

    //游戏结束调用
    void InvokeFinish()
    {
        // Gives the last animation 0.5 s before Finish runs.
        Invoke("Finish", 0.5f);
    }

    //游戏结束
    void Finish()
    {
        // A correct answer advances m_currentTest and reports progress as a fraction of m_maxTest,
        // so 3 of 7 tests gives about 0.43. A wrong answer shows the beacon at m_ErrorGoalDot and
        // keeps m_currentTest unchanged. UpdatePlayerOnSuccess is called in both branches.
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            //加1
            m_currentTest++;
            //值域0~1
            float progress = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);

        }
        else
        {
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    void FailedEffect()
    {
        // Moves the beacon to the spot ErrorDropOut stored.
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }

    void ClearALLTarget()
    {
        // Destroys this test's objects. The cancel button, the count buttons and level 2's shape
        // inside its button go with their groups. The lists are cleared so the next build and
        // Distinguish_Right_Error_Dot start empty.
        if (m_ELASTargetObject != null)
            Destroy(m_ELASTargetObject);
        if (m_SelectTargetGroup != null)
            Destroy(m_SelectTargetGroup);
        if (m_TargetButtonGroup != null)
            Destroy(m_TargetButtonGroup);
        if (m_ELASNumberPanel != null)
            Destroy(m_ELASNumberPanel);
        if (m_ELASelectTargetPanel != null)
            Destroy(m_ELASelectTargetPanel);
        if (m_TargetText != null)
            Destroy(m_TargetText);
        m_SelectTargetIst.Clear();
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        m_RightTargetIst.Clear();
        m_ErrorTargetIst.Clear();
        m_TargetButtonIst.Clear();
    }

    override protected void NewTest()
    {
        // Clears, then rebuilds for m_currentTest. This is the only place m_duringAnimation goes
        // back to false, which unlocks input.
        ClearALLTarget();
        m_duringAnimation = false;
        m_IsSelectButtonClick = null;
        BuildSectionUI();
    }
}

/// <summary>
/// Type codes stored as ints in m_CurrentType: Angle is 0 and Side is 1, so Random.Range(0, 2)
/// picks either one.
/// </summary>
public class ShapeEnum
{
    public enum type { Angle, Side }
}
