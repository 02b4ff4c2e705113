/*
 * Runs a counting exercise: the player picks how many side or angle pieces a shape needs, then
 * those pieces are animated onto the shape and the count is judged. Start loads the prefabs, sets
 * up the background and ground, pre-rolls all tests in InitGameVariables and builds the first
 * test; NewTest tears down and rebuilds the per-test objects for m_currentTest. Input reaches
 * MouseActions, which routes by the name of the sender's parent group; on tablets it goes through
 * iOSMouseActions, where a confirm button commits the choice. A committed choice starts a chain of
 * iTween oncomplete callbacks and Invoke calls, named by string, that runs through the target
 * dots, the close dots, TargetJudge, ErrorJudge, ErrorDropOut and Finish. m_duringAnimation blocks
 * input for the whole chain, and each stage reads the dot lists, the right and error piece lists
 * and m_buttonNumber left by the stage before it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Overrides the SectionManager hooks LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest, and relies on base members such as p_assetBundle, p_player, p_blocked
/// and the status bar updates.
/// </summary>
public class HowManySidesOrCornersManager : SectionManager
{
    #region Define
    /// <summary>
    /// ArrangeTarget has cases only for the two OneRow values and CentreArrangeTarget only for the
    /// two Centre values; passing any other value to either method leaves every position unchanged.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal,      //一行不定数量水平排列
        OneRowRandomNumVertical,        //一行不定数量垂直排列
        CentreArrangeHorizontal,        //中心对称排列，水平  
        CentreArrangeVertical,          //中心对称排列，垂直
        MoreRowFixedNumHorizontal,      //多行数量确定水平排列
        MoreRowFixedNumVertical,        //多行数量确定垂直排列
    }
    #endregion


    #region Privated
    /// <summary>
    /// Indexed by m_FinalTarget and used as the y scale of a side piece's Enter child in
    /// ShowRelativelyTargetSide; its eight entries allow m_FinalTarget values 0 to 7.
    /// </summary>
    float[] m_SideLong = new float[] { 3.83f, 3.31f, 2.34f, 2.1f, 1.79f, 1.66f, 1.5f, 1.42f };
    /// <summary>
    /// Subtracted from the shape's target dot count to get m_FinalTarget, so a shape with 5 target
    /// dots picks index 2 in m_SideLong and m_ELASAngleIst.
    /// </summary>
    int m_IndexOffset = 3;
    int m_maxResult = 10;   // maximum possible number of figures
    /// <summary>
    /// Sizes the per-test arrays built in InitGameVariables and is the denominator of the progress
    /// value in Finish.
    /// </summary>
    int m_maxTest = 7; // maximum number of generated figures
    //当前点击的按钮
    GameObject m_buttonName;
    /// <summary>
    /// The target button that stays in play after HideBtn shrinks the other two.
    /// </summary>
    GameObject m_CurrentClickTarget;
    /// <summary>
    /// Count of pieces the player previews or commits, parsed from the select button's name ("0"
    /// for the cancel button, "1" upward for the rest); it also bounds the loops that highlight,
    /// keep and hide pieces.
    /// </summary>
    int m_buttonNumber;
    /// <summary>
    /// Parsed from the clicked target button's name, which InitTargetButton sets to the shape index
    /// plus 3.
    /// </summary>
    int m_CurrentClickTargetNumber;

    //是否显示当前选择个数
    GameObject m_IsSelectButtonClick;
    /// <summary>
    /// Read once per scene from GameController; only levels 0, 1 and 2 have branches here.
    /// </summary>
    int m_currentLevel;
    /// <summary>
    /// Index into the per-test arrays; only Finish raises it, and only after a correct answer, so a
    /// failed or redone test rebuilds with the same data.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Set true only by ErrorJudge when no extra pieces remain; Finish reads it to choose between
    /// success and failure.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions drops every event, so a committed choice cannot be changed until
    /// NewTest clears the flag.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// While true, Update moves the number panel every frame to follow m_buttonNumber.
    /// </summary>
    bool m_IsRefurbish;
    /// <summary>
    /// Per test, one shape index from 0 to 3 on levels 0 and 1, or three distinct ones on level 2,
    /// each used as an index into m_ELASTargetObjectIst.
    /// </summary>
    List<int>[] m_TargetIndex;//目标的索引
    /// <summary>
    /// Per test, the position within m_TargetIndex of the shape whose count is shown on level 2; it
    /// stays 0 on levels 0 and 1, which matches their single entry.
    /// </summary>
    int[] m_CurrentIndex;//当前的索引
    /// <summary>
    /// Per test, 0 selects the SideDot paths and side buttons and 1 selects the AngleDot paths and
    /// angle buttons; levels 0 and 1 always use 1.
    /// </summary>
    int[] m_CurrentType;//角和边状态
    /// <summary>
    /// Scratch values for the rejection sampling loops in InitGameVariables.
    /// </summary>
    int m_TempTargetIndex; //记录目标的索引
    int m_TempCurrentIndex; //记录当前索引
    int TempTargetNum;//保存Target数量的临时变量
    /// <summary>
    /// Target dot count minus m_IndexOffset, computed in HideSelectTargetPanelAndMoveTarget.
    /// </summary>
    int m_FinalTarget;//最后的目标状态
    /// <summary>
    /// ErrorFlicker alternates pieces between this colour and m_TargetErrorColor, ending on the
    /// error colour.
    /// </summary>
    Color32 m_TargetChangeColor = new Color32(137, 62, 27, 255);
    Color32 m_TargetErrorColor = new Color32(255, 90, 90, 255);
    /// <summary>
    /// Select buttons 1 to N in order, without the cancel button, so index k holds the button named
    /// k+1; RefurbishNumPanel and the highlight loops depend on that ordering.
    /// </summary>
    List<GameObject> m_SelectTargetIst = new List<GameObject>();
    /// <summary>
    /// The three level 2 target buttons in creation order.
    /// </summary>
    List<GameObject> m_TargetButtonIst = new List<GameObject>();
    /// <summary>
    /// Dots read from the current shape by ErgodicTargetDot; right piece i moves to target dot i
    /// first and then to close dot i.
    /// </summary>
    List<GameObject> m_AllTargetDotIst = new List<GameObject>();
    List<GameObject> m_AllCloseDotIst = new List<GameObject>();
    /// <summary>
    /// The first min(m_buttonNumber, target dot count) committed pieces; every list here is only
    /// appended to until ClearALLTarget empties it.
    /// </summary>
    List<GameObject> m_RightTargetIst = new List<GameObject>();
    /// <summary>
    /// Committed pieces beyond the target dot count, which ErrorJudge flickers and ErrorDropOut
    /// drops.
    /// </summary>
    List<GameObject> m_ErrorTargetIst = new List<GameObject>();
    #endregion

    /// <summary>
    /// Prefabs set in LoadAssetBundle; each later Instantiate depends on these being loaded first.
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

    /// <summary>
    /// Per-test instances; ClearALLTarget destroys the ones that belong to a single test, while the
    /// ground and m_ELASFunctionGot persist across tests.
    /// </summary>
    GameObject m_ELASTargetObject;
    GameObject m_ELASTargetButton;
    GameObject m_SelectTarget;
    GameObject m_AngleTarget;
    GameObject m_ELASCancelButton;
    GameObject m_ELASGround;
    GameObject m_ELASNumberPanel;
    GameObject m_ELASNumberPanelText;
    GameObject m_ELASelectTargetPanel;
    GameObject m_ELASFunctionGot;

    /// <summary>
    /// Empty parents at the origin whose names MouseActions compares against to tell select buttons
    /// from target buttons.
    /// </summary>
    GameObject m_SelectTargetGroup;
    GameObject m_TargetButtonGroup;

    /// <summary>
    /// Child markers of m_ELASFunctionGot that fix the layout; InitPritAndAllDot positions them
    /// every build.
    /// </summary>
    GameObject m_TargetGoalDot;
    GameObject m_SelectTargetGoalDot;
    GameObject m_NumberButtonGoalDot;//数字普通状态
    GameObject m_TargetButtonGoalDot;
    GameObject m_PanelGoalDot;
    GameObject m_NumberPanelGoalDot;
    GameObject m_ErrorGoalDot;

    /// <summary>
    /// Background sprite source; m_BackGroundTop is created only when this prefab has a child named
    /// Top.
    /// </summary>
    GameObject m_BackGroundPrefab;
    GameObject m_BackGround;
    GameObject m_BackGroundTop;


    /// <summary>
    /// Children of the package prefabs in hierarchy order, so a child's index is the shape or angle
    /// index used by InitTarget and InitAngle.
    /// </summary>
    List<GameObject> m_ELASAngleIst = new List<GameObject>();
    List<GameObject> m_ELASTargetObjectIst = new List<GameObject>();

    /// <summary>
    /// Order matters: prefabs must be loaded before the fonts and background use them,
    /// InitBackGround must create the ground and m_ELASFunctionGot before BuildSectionUI reads
    /// them, and InitGameVariables must fill the per-test arrays that BuildSectionUI indexes.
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
    /// Keeps the number panel above the last highlighted button while a hover preview is active,
    /// and pauses while the base class reports p_blocked.
    /// </summary>
    void Update()
    {
        if (m_IsRefurbish && !p_blocked)
        {
            RefurbishNumPanel(m_buttonNumber);
        }
    }
    /// <summary>
    /// Places the number panel 0.5 above select button Int, for example above m_SelectTargetIst[2]
    /// for Int 3, or above the cancel button for 0, and shows Int as its text; Int must not exceed
    /// the number of select buttons.
    /// </summary>
    void RefurbishNumPanel(int Int)
    {
        if (Int > 0)
        {
            // Index Int - 1 is the last of the highlighted buttons, because button k+1 sits at
            // index k.
            m_ELASNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int - 1].transform.position.x, m_SelectTargetIst[Int - 1].transform.position.y + 0.5f, 0);
            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
        }
        else
        {
            // Zero has no select button of its own, so the panel sits over the cancel button,
            // which is named "0".
            m_ELASNumberPanel.transform.position = new Vector3(m_ELASCancelButton.transform.position.x, m_ELASCancelButton.transform.position.y + 0.5f, 0);
            m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
            return;
        }
    }
    /// <summary>
    /// Loads every prefab by name from the shared asset bundle; a missing name leaves its field
    /// null until the first Instantiate that uses it.
    /// </summary>
    protected override void LoadAssetBundle()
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

        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Huang");
    }
    /// <summary>
    /// Changes the prefab itself rather than an instance, so every number panel created later by
    /// InitNumberPanel uses the same font and its material.
    /// </summary>
    void InitAllfont()
    {
        m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    /// <summary>
    /// Copies the sprite onto the existing scene object named Background at sorting order 0; when
    /// present, the optional Top overlay is drawn at order 90, above the player at 20.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        float extentsY = 6;
        // A scene object with this exact name must already exist, since its SpriteRenderer is used
        // without a null check.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        //----------控制显示层级----------//
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        if (BG.transform.Find("Top") != null)
        {
            //创建背景顶部遮挡
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            //----------控制显示层级----------//
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            //位置调整
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Pins the overlay's top edge to local y 6: with a half-height of 0.5 the centre goes
            // to 5.5, so the sprite spans 5 to 6.
            m_BackGroundTop.transform.localPosition = new Vector3(0, extentsY - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
    }
    /// <summary>
    /// Collects the package prefab children in hierarchy order, then creates the ground and the
    /// m_ELASFunctionGot holder; both persist for the whole scene.
    /// </summary>
    void InitBackGround()
    {
        float extentsY = 6;
        ChangeBackGround(m_BackGroundPrefab);
        // These are prefab children, not scene objects; InitAngle and InitTarget instantiate
        // copies of them.
        for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++)
        {
            m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++)
        {
            m_ELASTargetObjectIst.Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).gameObject);
        }
        //初始化地面
        m_ELASGround = GameObject.Instantiate(m_ELASGroundPrefab);
        m_ELASGround.name = "Ground";
        // Puts the ground's bottom edge at y -6: a half-height of 1 places its centre at -5.
        m_ELASGround.transform.position = new Vector3(0, -extentsY + m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        // Kept at the origin so that the local positions set on its goal dots in InitPritAndAllDot
        // equal world positions.
        m_ELASFunctionGot = GameObject.Instantiate(m_ELASFunctionGotPrefab);
        m_ELASFunctionGot.name = "ELASFunctionGot";
        m_ELASFunctionGot.transform.position = Vector3.zero;
    }
    /// <summary>
    /// Pre-rolls every test up front, so a redo of the same test reuses the same shapes and type.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;//获取当前关卡
        // Arrays are sized by m_maxTest, so m_currentTest must stay below m_maxTest wherever
        // BuildSectionUI indexes them.
        m_TargetIndex = new List<int>[m_maxTest]; //创建目标个数
        m_CurrentIndex = new int[m_maxTest];//创建当前个数
        m_CurrentType = new int[m_maxTest];//创建当前状态
        bool IsRepeatNumberTarget = false;//目标是否重复
        bool IsRepeatNumberCurrent = false;//当前值是否重复
        // Only levels 0, 1 and 2 set TempTargetNum here; each test gets its own fresh list.
        for (int i = 0; i < m_maxTest; i++)
        {
            //一个Target只有一个，两个Target是有三个的
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                // One shape per test on levels 0 and 1, three on level 2.
                TempTargetNum = 1;
            }
            else if (m_currentLevel == 2)
            {
                TempTargetNum = 3;
            }
            m_TargetIndex[i] = new List<int>();
            // Rejection sampling: Random.Range(0, 4) returns 0 to 3, and a duplicate draw is
            // discarded, so level 2 always ends with three of the four indices, for example [2, 0,
            // 3].
            while (m_TargetIndex[i].Count < TempTargetNum)
            {
                m_TempTargetIndex = UnityEngine.Random.Range(0, 4);//数字0~3
                if (m_TargetIndex[i].Count == 0)
                {
                    m_TargetIndex[i].Add(m_TempTargetIndex);
                }
                else
                {
                    IsRepeatNumberTarget = false;
                    for (int j = 0; j < m_TargetIndex[i].Count; j++)
                    {
                        if (m_TempTargetIndex == m_TargetIndex[i][j])
                        {
                            IsRepeatNumberTarget = true;
                            break;
                        }
                    }
                    if (IsRepeatNumberTarget == false)
                    {
                        m_TargetIndex[i].Add(m_TempTargetIndex);
                    }
                }
            }
            // Only level 2 has more than one shape; the loop picks which of the three is the
            // answer and rerolls when it matches the previous test's position, for example
            // position 1 after position 0 is kept but a second 1 is redrawn.
            if (m_TargetIndex[i].Count > 1)
            {
                IsRepeatNumberCurrent = true;
                while (IsRepeatNumberCurrent)
                {
                    // The range is exclusive at the top, so with three shapes the result is 0, 1
                    // or 2.
                    m_TempCurrentIndex = UnityEngine.Random.Range(0, m_TargetIndex[i].Count);//根据Target生成1或者3
                    if (i == 0)
                    {
                        m_CurrentIndex[i] = m_TempCurrentIndex;
                        IsRepeatNumberCurrent = false;
                    }
                    else if (m_CurrentIndex[i - 1] != m_TempCurrentIndex)
                    {
                        m_CurrentIndex[i] = m_TempCurrentIndex;
                        IsRepeatNumberCurrent = false;
                    }
                }
            }
            // Levels 0 and 1 always use type 1; level 2 draws 0 or 1 at random for each test.
            if (m_currentLevel == 0)
            {
                m_CurrentType[i] = 1;
            }
            else if (m_currentLevel == 1)
            {
                m_CurrentType[i] = 1;
            }
            else if (m_currentLevel == 2)
            {
                m_CurrentType[i] = UnityEngine.Random.Range(0, 2);
            }
        }
    }
    //初始化一些基础点
    void InitPritAndAllDot()
    {
        // The goal dots are looked up only on the first test; later rebuilds reuse the cached
        // references, which stay valid because m_ELASFunctionGot is never destroyed.
        if (m_currentTest == 0)
        {
            m_TargetGoalDot = m_ELASFunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
            m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find("TargetButtonGoalDot").gameObject;
            m_PanelGoalDot = m_ELASFunctionGot.transform.Find("PanelGoalDot").gameObject;
            m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
            m_ErrorGoalDot = m_ELASFunctionGot.transform.Find("ErrorGoalDot").gameObject;
        }
        //目标点
        m_TargetGoalDot.transform.localPosition = new Vector3(0, 2, 0);
        //编辑框的中心位置
        m_PanelGoalDot.transform.localPosition = new Vector3(0, -3, 0);

        //选择答案按钮组中心点
        m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5, m_PanelGoalDot.transform.position.y, 0);
        //目标按钮组中心点
        m_TargetButtonGoalDot.transform.localPosition = new Vector3(0, 2, 0);

        // Reads the select dot's world position, so the select dot must be placed first; with the
        // panel dot at y -3 this gives (-5, -2.7).
        m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + 0.3f, 0);

        //错误特效中心点
        m_ErrorGoalDot.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// Called from Start and again from NewTest for each test; it assumes ClearALLTarget has
    /// already emptied the lists that InitSelectTarget appends to.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // The player is hidden while the test runs, and Finish shows it again.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.gameObject.SetActive(false);

        //改变角色的基础状态
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // Starts the player at x -8, raised above the ground's centre by half the player's
        // rendered height.
        p_player.transform.position = new Vector3(-8, m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);

        //设置角色在工具栏后面
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        // The goal dots must be placed before the groups and buttons that copy their positions.
        InitPritAndAllDot();

        InitGroup();

        InitSelectTargetPanel();

        // Levels 0 and 1 show one shape with ten clickable count buttons and a number panel; level
        // 2 shows three shape buttons to pick from, plus a row of non-clickable count pieces.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            InitTarget(m_TargetIndex[m_currentTest][0]);
            ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);
            InitSelectTarget(10, m_SelectTargetGoalDot, true);
            InitNumberPanel();
            m_ELASNumberPanel.SetActive(false);
        }
        else if (m_currentLevel == 2)
        {
            // On level 2 the row length is the answer shape index plus 3, which is the same value
            // written into that shape button's name.
            InitTargetButton();
            InitSelectTarget(m_TargetIndex[m_currentTest][m_CurrentIndex[m_currentTest]] + 3, m_SelectTargetGoalDot, false);
        }

    }

    /// <summary>
    /// Recreated on every build because ClearALLTarget destroys both; each new group starts at the
    /// origin.
    /// </summary>
    void InitGroup()
    {
        m_SelectTargetGroup = new GameObject("SelectButtonGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;
        m_TargetButtonGroup = new GameObject("TargetButtonGroup");
        m_TargetButtonGroup.transform.position = Vector3.zero;
    }
    /// <summary>
    /// Overwrites m_ELASTargetObject each time, so after InitTargetButton it refers to the last of
    /// the three shapes until HideSelectTargetPanelAndMoveTarget replaces it.
    /// </summary>
    void InitTarget(int Index)
    {
        m_ELASTargetObject = GameObject.Instantiate(m_ELASTargetObjectIst[Index]);
        // HideSelectTargetPanelAndMoveTarget finds the shape inside a clicked button through the
        // path Target/CurrentTarget, which depends on this name.
        m_ELASTargetObject.name = "CurrentTarget";
        m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
    }
    /// <summary>
    /// Rebuilds both dot lists from the shape's SideDot or AngleDot children, keeping child order;
    /// any StateType other than 0 or 1 leaves both lists empty.
    /// </summary>
    void ErgodicTargetDot(GameObject InitTarget, int StateType)
    {
        // The lists are cleared first because level 2 calls this a second time on the chosen
        // shape.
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
    /// Placed at the panel goal dot, (0, -3); the commit paths fade it out and Hide deactivates it.
    /// </summary>
    void InitSelectTargetPanel()
    {
        m_ELASelectTargetPanel = GameObject.Instantiate(m_ELASelectTargetPanelPrefab);
        m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
        m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
    }
    /// <summary>
    /// Creates the cancel button named "0" and TargetNum buttons named "1" upward, choosing side or
    /// angle buttons from the current type; IsSelect false makes the row a display shown in its
    /// Enter state.
    /// </summary>
    void InitSelectTarget(int TargetNum, GameObject Pos, bool IsSelect)
    {
        m_ELASCancelButton = GameObject.Instantiate(m_ELASCancelButtonPrefab);
        // MouseActions parses this name into m_buttonNumber, so choosing the cancel button means a
        // count of zero.
        m_ELASCancelButton.name = "0";
        m_ELASCancelButton.transform.parent = m_SelectTargetGroup.transform;
        // Assigns a world position to localPosition, which matches only because the group sits at
        // the origin.
        m_ELASCancelButton.transform.localPosition = Pos.transform.position;
        m_ELASCancelButton.AddComponent<OnMouseAction>();
        // Each button starts one unit right of the cancel button; ArrangeTarget then spreads them
        // from that anchor.
        for (int i = 0; i < TargetNum; i++)
        {
            //按钮的初始化
            if (m_CurrentType[m_currentTest] == 0)
            {
                m_SelectTarget = GameObject.Instantiate(m_ELASSideButtonPrefab);
            }
            else if (m_CurrentType[m_currentTest] == 1)
            {
                m_SelectTarget = GameObject.Instantiate(m_ELASAngleButtonPrefab);
            }
            m_SelectTarget.name = (i + 1).ToString();
            m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
            m_SelectTarget.transform.localPosition = new Vector3(Pos.transform.position.x + 1, Pos.transform.position.y, Pos.transform.position.z);
            // Only clickable buttons get OnMouseAction; the display row on level 2 gets no mouse
            // events.
            if (IsSelect)
            {
                m_SelectTarget.AddComponent<OnMouseAction>();
            }
            else
            {
                // On level 2 the cancel button is hidden and each piece is shown in its Enter
                // state from the start.
                m_ELASCancelButton.SetActive(false);
                m_SelectTarget.transform.Find("Enter").gameObject.SetActive(true);
                m_SelectTarget.transform.Find("Idle").gameObject.SetActive(false);
            }
            m_SelectTargetIst.Add(m_SelectTarget);
        }
        // Chains the buttons one unit apart from the first: with Pos at (-5, -3), button "1" lands
        // at -4 and button "10" at 5.
        ArrangeTarget(m_SelectTargetIst, 1, 0, ArrangeType.OneRowRandomNumHorizontal);

        //如果是Angle，需要显示数据偏移
        if (m_CurrentType[m_currentTest] == 1)
        {
            // Angle buttons are raised by half the height of the Idle sprite of the last button
            // created; the cancel button is not raised.
            float OffSetValue = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                m_SelectTargetIst[i].transform.position = new Vector3(m_SelectTargetIst[i].transform.position.x, m_SelectTargetIst[i].transform.position.y + OffSetValue, 0);
            }
        }
    }
    /// <summary>
    /// Adds a copy of angle piece Index under the Target child of each of the first Num objects;
    /// Num must not exceed Parent.Count.
    /// </summary>
    void InitAngle(int Index, int Num, List<GameObject> Parent)
    {
        for (int i = 0; i < Num; i++)
        {
            m_AngleTarget = GameObject.Instantiate(m_ELASAngleIst[Index]);
            m_AngleTarget.name = "AngleTarget";
            // The name AngleTarget forms part of the flicker path Target/AngleTarget used in
            // TargetJudge.
            m_AngleTarget.transform.parent = Parent[i].transform.Find("Target").transform;

            m_AngleTarget.transform.localPosition = Vector3.zero;
        }

    }
    /// <summary>
    /// Builds exactly three buttons, so m_TargetIndex for the current test must hold three entries,
    /// which only level 2 provides.
    /// </summary>
    void InitTargetButton()
    {
        //初始化所有目标按钮
        for (int i = 0; i < 3; i++)
        {
            m_ELASTargetButton = GameObject.Instantiate(m_ELASTargetButtonPrefab);
            InitTarget(m_TargetIndex[m_currentTest][i]);

            // Puts the shape inside the button's Target child, where
            // HideSelectTargetPanelAndMoveTarget later finds it as Target/CurrentTarget.
            m_ELASTargetObject.transform.parent = m_ELASTargetButton.transform.Find("Target");
            m_ELASTargetObject.transform.localPosition = Vector3.zero;
            // The name is the shape index plus 3, matching the row length passed to
            // InitSelectTarget for the answer shape.
            m_ELASTargetButton.name = (m_TargetIndex[m_currentTest][i] + 3).ToString();
            m_ELASTargetButton.transform.parent = m_TargetButtonGroup.transform;
            m_ELASTargetButton.transform.localPosition = m_TargetButtonGoalDot.transform.position;
            m_ELASTargetButton.AddComponent<OnMouseAction>();
            m_TargetButtonIst.Add(m_ELASTargetButton);
        }
        // With three buttons stacked at (0, 2) and a spacing of 5, the odd-count branch leaves the
        // middle one at x 0 and moves the others to -5 and 5.
        CentreArrangeTarget(m_TargetButtonIst, 5, false, ArrangeType.CentreArrangeHorizontal);
    }
    /// <summary>
    /// The panel starts above the select goal dot and caches its Text child for RefurbishNumPanel.
    /// </summary>
    void InitNumberPanel()
    {
        m_ELASNumberPanel = GameObject.Instantiate(m_ELASNumberPanelPrefab);
        m_ELASNumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
        m_ELASNumberPanelText = m_ELASNumberPanel.transform.Find("Text").gameObject;
    }
    /// <summary>
    /// Positions each element from the one before it, so element 0 is the anchor and every later
    /// element takes its y and z; an empty list only logs an error.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:         //一行不定数量水平排列
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        // For example, with the first button at (-4, -3) and a step of 1, the next
                        // buttons go to (-3, -3), (-2, -3) and so on.
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:       //一行不定数量垂直排列
                    for (int i = 1; i < Ist.Count; i++)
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
    /// Spreads objects that all start at one point symmetrically around it; each call offsets from
    /// the current positions, so it must run once per layout, and a single object stays put.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal://中心对称排列，水平 
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    // With an even count the two inner objects sit at plus or minus half the
                    // spacing: four objects with a spacing of 2 end at offsets -3, -1, 1 and 3.
                    if (Ist.Count % 2 == 0)
                    {
                        //偶数
                        float distance = Objdistance / 2;
                        //左边偏移
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    // The tween path animates the x change over one second; the
                                    // other path writes it at once.
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - distance, "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    // Writes a world-derived value into localPosition, which
                                    // matches only when the parent is at the origin, as the groups
                                    // from InitGroup are.
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - distance, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                distance += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - distance, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - distance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                distance += Objdistance;
                            }
                        }
                        //右边偏移
                        float distanceRight = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + distanceRight, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + distanceRight, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                distanceRight += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + distanceRight, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + distanceRight, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                distanceRight += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        //奇数
                        float distance = Objdistance;
                        //左边偏移
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            // With an odd count the middle object, Ist[Count / 2], stays in place
                            // and its neighbours move out by one spacing, two spacings and so on.
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - distance, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - distance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            distance += Objdistance;
                        }
                        //右边偏移
                        float distanceRight = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + distanceRight, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + distanceRight, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            distanceRight += Objdistance;
                        }
                    }
                    break;
                // Same layout as the horizontal case, applied to y instead of x.
                case ArrangeType.CentreArrangeVertical://中心对称排列，垂直
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    if (Ist.Count % 2 == 0)
                    {
                        //偶数
                        float distance = Objdistance / 2;
                        //左边偏移
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - distance, "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - distance, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                distance += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - distance, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - distance, Ist[i].transform.position.z);
                                }
                                distance += Objdistance;
                            }
                        }
                        //右边偏移
                        float distanceRight = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + distanceRight, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + distanceRight, Ist[Ist.Count / 2].transform.position.z);
                                }
                                distanceRight += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + distanceRight, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + distanceRight, Ist[i].transform.position.z);
                                }
                                distanceRight += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        //奇数
                        float distance = Objdistance;
                        //左边偏移
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - distance, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - distance, Ist[i].transform.position.z);
                            }
                            distance += Objdistance;
                        }
                        //右边偏移
                        float distanceRight = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + distanceRight, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + distanceRight, Ist[i].transform.position.z);
                            }
                            distanceRight += Objdistance;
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
    /// Ignored while the animation chain runs; otherwise it marks the test incorrect and rebuilds
    /// the same test, since m_currentTest does not change.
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
    /// Tablet input: touching a count button only previews it, and the confirm button commits; for
    /// a shape button, a press followed by a release on the same button commits after 0.3 seconds.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                //选择数字按钮的显示
                if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                {
                    // The name of the touched button becomes the previewed count.
                    m_buttonNumber = int.Parse(m_buttonName.name);
                    // Every highlight is cleared first, so a smaller count after a larger one does
                    // not leave extra pieces lit.
                    m_IsRefurbish = false;
                    m_ELASNumberPanel.SetActive(false);
                    //enter动画
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                    m_ELASCancelButton.transform.Find("Enter").gameObject.SetActive(false);
                    for (int i = 0; i < m_SelectTargetIst.Count; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                    }
                    m_IsRefurbish = true;
                    m_ELASNumberPanel.SetActive(true);
                    //enter动画
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    // Lights buttons 1 to N, for example the first four for a count of 4.
                    for (int i = 0; i < m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                    }
                    // Enables confirm only after a count has been previewed; the confirm commit
                    // below then uses this m_buttonNumber.
                    ChangeiOSConfirmButton(true);
                }
                break;
            case "exit":
                // Moving off the pressed shape button forgets the press, so the release that
                // follows does not commit.
                if (m_buttonName.transform.parent.name == "TargetButtonGroup" && sender == m_IsSelectButtonClick)
                {
                    m_IsSelectButtonClick = null;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                }
                break;
            case "down":
                //点击ios确定按钮时
                if (sender == p_iOSConfirmButton)
                {
                    //最开始显示点击数字占位框
                    RefurbishNumPanel(m_buttonNumber);
                    // Same commit sequence as the desktop down case: the panel fades, the cancel
                    // button hides, the chosen pieces switch to Enter, the rest shrink, and a
                    // count of 0 drops the shape straight away.
                    m_ELASNumberPanel.SetActive(true);
                    iTween.ColorTo(m_ELASNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
                    m_ELASCancelButton.SetActive(false);
                    //开始显示所有点击的数字
                    for (int i = 0; i < m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                    }
                    // Set before the tweens start so that MouseActions ignores input until
                    // NewTest.
                    m_duringAnimation = true;
                    //感到多余的选择圆点消失
                    HideUnnecessaryTarget();
                    //当为0时直接下落
                    if (m_buttonNumber == 0)
                    {
                        // With no pieces there is nothing to move, and ErrorDropOut goes to its
                        // shape-drop branch because the right list is empty.
                        iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
                        ErrorDropOut(m_CurrentType[m_currentTest]);
                    }
                    else
                    {
                        //目标新的位置
                        HideSelectTargetPanelAndMoveTarget();
                    }
                    ChangeiOSConfirmButton(false);
                }
                else if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                {
                    // Remembers the pressed button and shows only its rim.
                    m_IsSelectButtonClick = sender;
                    for (int j = 0; j < m_TargetButtonIst.Count; j++)
                    {
                        m_TargetButtonIst[j].transform.Find("Rim").gameObject.SetActive(false);

                    }
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                }
                break;
            case "up":
                // The check passes only when the press was not cancelled by an exit on the same
                // button.
                if (m_buttonName.transform.parent.name == "TargetButtonGroup" && m_IsSelectButtonClick)
                {
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    m_duringAnimation = true;
                    // The short delay lets the rim show before HideBtn shrinks the other buttons.
                    Invoke("HideBtn", 0.3f);
                    m_IsSelectButtonClick = null;
                }
                break;
        }
    }
    /// <summary>
    /// Entry point for pointer events from OnMouseAction objects; the base class runs first, then
    /// redo handling, then routing by device type.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Every event is dropped during the animation chain, including the base handling.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        // The base class may block input, for example while its own UI is up; nothing below runs
        // then.
        if (p_blocked)
        {
            return;
        }
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status bar buttons are handled by the base class and the redo check above, so they never
        // reach the button logic.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // The confirm button never replaces m_buttonName, so the tablet commit still sees the last
        // count or shape button the player touched.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        // Tablets use the preview and confirm flow; other devices commit directly on a click.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // Desktop flow: hovering previews a count or shows a shape's rim, and a click commits
            // at once.
            switch (eventString)
            {
                // The preview sets m_IsRefurbish so that Update keeps the number panel over the
                // hovered count.
                case "enter":
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    //选择数字按钮的显示
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        m_IsRefurbish = true;
                        m_ELASNumberPanel.SetActive(true);
                        //enter动画
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        for (int i = 0; i < m_buttonNumber; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }
                    }

                    break;
                // Leaving a count button turns off every highlight and the number panel, which
                // undoes the preview.
                case "exit":
                    //选择数字按钮的显示
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        m_IsRefurbish = false;
                        m_ELASNumberPanel.SetActive(false);
                        //idle动画
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        for (int i = 0; i < m_SelectTargetIst.Count; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        }
                    }
                    break;
                // A click on a shape button commits it through HideBtn, and a click on a count
                // button commits that count.
                case "down":
                    //点击目标按钮
                    if (m_buttonName.transform.parent.name == "TargetButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        // Input is blocked at once, so a second click during the 0.3 second delay
                        // is ignored.
                        m_duringAnimation = true;
                        Invoke("HideBtn", 0.3f);
                    }
                    //选择数字按钮的显示
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        // Parsed again here so that a click without a preceding hover still sets
                        // the right count.
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        //最开始显示点击数字占位框
                        RefurbishNumPanel(m_buttonNumber);
                        m_ELASNumberPanel.SetActive(true);
                        // The panel is shown at the chosen button and then faded to transparent
                        // over 0.5 seconds.
                        iTween.ColorTo(m_ELASNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
                        // The cancel button is hidden even when it was the one chosen.
                        m_ELASCancelButton.SetActive(false);
                        //开始显示所有点击的数字
                        for (int i = 0; i < m_buttonNumber; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                        }
                        m_duringAnimation = true;
                        //感到多余的选择圆点消失
                        HideUnnecessaryTarget();
                        //当为0时直接下落
                        if (m_buttonNumber == 0)
                        {
                            // The Hide callback deactivates the panel after its fade; ErrorDropOut
                            // starts alongside it.
                            iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
                            ErrorDropOut(m_CurrentType[m_currentTest]);
                        }
                        else
                        {
                            //目标新的位置
                            HideSelectTargetPanelAndMoveTarget();
                        }

                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Shrinks every select button from index m_buttonNumber to the end and then deactivates it:
    /// with 4 of 10 chosen, buttons "5" to "10" shrink.
    /// </summary>
    void HideUnnecessaryTarget()
    {
        for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++)
        {
            iTween.ScaleTo(m_SelectTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[i], "oncompletetarget", this.gameObject));
        }

    }
    /// <summary>
    /// Runs 0.3 seconds after a shape button commit; the two unchosen buttons shrink away, and the
    /// chosen one moves to x 0 if it is not already there before its number art fades.
    /// </summary>
    void HideBtn()
    {
        for (int i = 0; i < m_TargetButtonIst.Count; i++)
        {
            // m_buttonName holds the clicked shape button, set in MouseActions.
            if (m_TargetButtonIst[i] != m_buttonName)
            {
                iTween.ScaleTo(m_TargetButtonIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "Hide", "oncompleteparams", m_TargetButtonIst[i], "oncompletetarget", this.gameObject));
            }
            else
            {
                m_CurrentClickTarget = m_TargetButtonIst[i];
                // The name is the shape index plus 3, as set in InitTargetButton.
                m_CurrentClickTargetNumber = int.Parse(m_CurrentClickTarget.name);
                m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);
                // The middle button already sits at x 0, so the move and its one-second delay are
                // skipped.
                if (m_CurrentClickTarget.transform.position.x != 0)
                {
                    // After a one-second delay it moves at speed 6 and then calls
                    // MoveCurrentNumberButton with the button.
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
    /// Shared oncomplete target for the iTween calls here, which find it by the string "Hide".
    /// </summary>
    void Hide(GameObject I)
    {
        I.SetActive(false);
    }
    /// <summary>
    /// Fades the button's Idle child out after 0.5 seconds; the Invoke gives that one second before
    /// the shape is handled.
    /// </summary>
    void MoveCurrentNumberButton(GameObject I)
    {
        iTween.ColorTo(I.transform.Find("Idle").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", I.transform.Find("Idle").gameObject, "oncompletetarget", this.gameObject));
        Invoke("HideSelectTargetPanelAndMoveTarget", 1f);
    }
    //选择和移动目标新的位置
    void HideSelectTargetPanelAndMoveTarget()
    {
        // Fades the panel out; from here the levels share one path, and on level 2 the chosen
        // shape and the full row of pieces take part.
        iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
        //直接点击
        if (m_currentLevel == 2)
        {
            // On level 2 the judged shape is the one inside the clicked button, so its dots are
            // read again instead of those of the last shape InitTarget created.
            m_ELASTargetObject = m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject;
            ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);
            // All display pieces count as committed on level 2, where the row length is the answer
            // shape index plus 3.
            m_buttonNumber = m_SelectTargetIst.Count;
        }
        //目标的新位置
        m_FinalTarget = m_AllTargetDotIst.Count - m_IndexOffset;
        // Every committed piece gets an angle piece under its Target child, including pieces that
        // end up in the error list.
        InitAngle(m_FinalTarget, m_buttonNumber, m_SelectTargetIst);

        // Split pieces into right and error before the coroutine moves the right ones.
        Distinguish_Right_Error_Dot();
        StartCoroutine(MoveToTargetRelativelyTargetDot());
    }
    /// <summary>
    /// Assigns the first min(m_buttonNumber, target dot count) pieces to the right list and the
    /// rest to the error list: with 5 dots and 7 pieces, indices 0 to 4 are right and 5 and 6 are
    /// errors.
    /// </summary>
    void Distinguish_Right_Error_Dot()
    {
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
    //目标相对与目标圆点的位置
    IEnumerator MoveToTargetRelativelyTargetDot()
    {
        // The one-second wait lets the panel fade, which takes 0.5 seconds, finish first.
        yield return new WaitForSeconds(1f);
        MoveRightTargetList(m_RightTargetIst, m_AllTargetDotIst, m_CurrentType[m_currentTest]);
    }
    /// <summary>
    /// Moves and rotates piece i to target dot i over one second, each piece starting 0.1 seconds
    /// after the one before; targetIst needs at least Ist.Count entries.
    /// </summary>
    void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst, int StateType)
    {
        for (int i = 0; i < Ist.Count; i++)
        {
            // The last piece has the longest delay and so finishes last; its oncomplete picks the
            // next stage by type. With an empty list no callback fires.
            if (i == Ist.Count - 1)
            {
                //在一个时间段执行的有改变Target的transform的所有位置，以及状态随着改变
                if (StateType == 0)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetSide", "oncompletetarget", this.gameObject));
                }
                else if (StateType == 1)
                {
                    iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetAngle", "oncompletetarget", this.gameObject));
                }
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
            }
            // Rotation runs with the same timing as the move, so each piece arrives already
            // matching its dot's angle.
            iTween.RotateTo(Ist[i], iTween.Hash("rotation", targetIst[i].transform.eulerAngles, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
        }
    }
    //重现目标边边数Target的数量
    void ShowRelativelyTargetSide()
    {
        // Stretches each side piece's Enter child to the m_SideLong length for the shape after 0.5
        // seconds; the last piece's tween then calls MoveToTargetRelativelyCloseDot.
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if (i == m_RightTargetIst.Count - 1)
            {
                //显示真实Target的高
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
            }
            else
            {
                //显示真实Target的高
                iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }
    //重现目标角
    void ShowRelativelyTargetAngle()
    {
        // Fades out each piece's Enter art and fades in its Target child, which holds the angle
        // piece from InitAngle.
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            // The child must be active before ColorFrom runs, because ColorFrom animates from
            // transparent to the current colour.
            m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
            if (i == m_RightTargetIst.Count - 1)
            {
                // Only the last piece's fade calls the next stage, so
                // MoveToTargetRelativelyCloseDot runs once.
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
    }
    //目标相对于闭合点的位置
    void MoveToTargetRelativelyCloseDot()
    {
        // Moves piece i onto close dot i, assuming at least as many close dots as right pieces;
        // the last piece then calls TargetJudge with the current type.
        for (int i = 0; i < m_RightTargetIst.Count; i++)
        {
            if (i == m_RightTargetIst.Count - 1)
            {
                // The type is passed through oncompleteparams because TargetJudge takes it as its
                // argument.
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "TargetJudge", "oncompleteparams", m_CurrentType[m_currentTest], "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_RightTargetIst[i], iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
            }
            iTween.RotateTo(m_RightTargetIst[i], iTween.Hash("rotation", m_AllCloseDotIst[i].transform.eulerAngles, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
        }
    }
    //判断选择是否正确
    void TargetJudge(int StateType)
    {
        // Equal counts close the shape, for example four right pieces on a shape with four close
        // dots; fewer pieces make the shape flicker and fall. Extra pieces are handled later by
        // ErrorJudge.
        if (m_RightTargetIst.Count == m_AllCloseDotIst.Count)
        {
            //重现目标
            m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
            // The shape's outline fades in over 0.5 seconds after a 0.5 second delay.
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
            //闭合移动
            m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
            // The fill fades in last, after a two-second delay.
            iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject, iTween.Hash("a", 0, "time", 1f, "delay", 2, "easeType", iTween.EaseType.linear));

            iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_ELASTargetObject.transform.Find("Rim").gameObject, "oncompletetarget", this.gameObject));
            //下降
            for (int i = 0; i < m_RightTargetIst.Count; i++)
            {
                // The pieces fade out at the same time as the rim, since the shape now shows the
                // full outline.
                iTween.ColorTo(m_RightTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_RightTargetIst[i], "oncompletetarget", this.gameObject));
            }
            // The 3.5 second wait covers the longest fade above, which starts at 2 seconds and
            // lasts 1.
            Invoke("ErrorJudge", 3.5f);
        }
        else if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            // Side pieces flicker their Enter art, and angle pieces flicker the angle piece under
            // Target.
            if (StateType == 0)
            {
                StartCoroutine(ErrorFlicker(m_RightTargetIst, "Enter", 0.25f));
            }
            else if (StateType == 1)
            {
                StartCoroutine(ErrorFlicker(m_RightTargetIst, "Target/AngleTarget", 0.25f));
            }


        }
    }

    //点击错误的时候闪烁
    void ErrorJudge()
    {
        // After a closed shape, leftover pieces mean too many were chosen, for example 6 picked
        // for 4 close dots, so they flicker and fall; with none left the answer is correct.
        if (m_ErrorTargetIst.Count > 0)
        {
            StartCoroutine(ErrorFlicker(m_ErrorTargetIst, "Enter", 0.25f));
        }
        else
        {
            m_currentTestIsCorrect = true;
            //清除Target
            InvokeFinish();
        }
    }
    /// <summary>
    /// Waits 1.5 seconds, then sets the error colour, the change colour and the error colour again,
    /// FlickerTime apart; with 0.25 the drop starts 2.25 seconds in.
    /// </summary>
    IEnumerator ErrorFlicker(List<GameObject> Ist, string Path, float FlickerTime)
    {
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < Ist.Count; i++)
        {
            // Every object in Ist must have a SpriteRenderer at Path.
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
        // Every flicker ends in a drop, so a wrong answer always ends through ErrorDropOut and
        // InvokeFinish.
        ErrorDropOut(m_CurrentType[m_currentTest]);
    }
    /// <summary>
    /// Marks the test incorrect and drops either the whole shape with the pieces, when too few were
    /// chosen, or only the extra pieces; the last tween calls InvokeFinish.
    /// </summary>
    void ErrorDropOut(int type)
    {
        m_currentTestIsCorrect = false;
        //如果选择《中边数和当前边数不相等
        if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
        {
            //错误的时候Target的位置随着Count改变
            m_ErrorGoalDot.transform.position = new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x, 0, 0);
            // The landing height is the ground's centre y plus half the shape's Target sprite
            // height.
            float MinGroundObjectPos = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;
            iTween.MoveTo(m_ELASTargetObject, iTween.Hash("y", MinGroundObjectPos, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeOutBounce));
            // The pieces' group is moved by the same distance as the shape, measured from the
            // target goal height of 2: if the shape lands at -4, the group goes to -6.
            iTween.MoveTo(m_SelectTargetGroup, iTween.Hash("y", MinGroundObjectPos - m_TargetGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
        }
        else if (type == 0)
        {
            // The marker moves to the first extra piece, where FailedEffect later places the
            // beacon; this branch needs at least one extra piece.
            m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
            // Side pieces land at the ground's centre y plus half their Enter height.
            float MinGroundObjectPos = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y;
            // Each extra piece falls 0.1 seconds after the one before it; only the last one calls
            // InvokeFinish.
            for (int i = 0; i < m_ErrorTargetIst.Count; i++)
            {
                if (i == 0)
                {
                    if (i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MinGroundObjectPos, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MinGroundObjectPos, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBounce));
                    }
                }
                else
                {
                    if (i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MinGroundObjectPos, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MinGroundObjectPos, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBounce));
                    }

                }
            }
        }
        else if (type == 1)
        {
            // Same drop as the side case, with the marker at the first extra piece.
            m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
            // Angle pieces use the full height of their Enter sprite instead of half.
            float MinGroundObjectPos = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;
            for (int i = 0; i < m_ErrorTargetIst.Count; i++)
            {
                if (i == 0)
                {
                    if (i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MinGroundObjectPos, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MinGroundObjectPos, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBounce));
                    }
                }
                else
                {
                    if (i == m_ErrorTargetIst.Count - 1)
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MinGroundObjectPos, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                    }
                    else
                    {
                        iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MinGroundObjectPos, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBounce));
                    }
                }
            }
        }
    }

    /// <summary>
    /// The 0.5 second delay lets the last bounce settle before Finish.
    /// </summary>
    void InvokeFinish()
    {
        Invoke("Finish", 0.5f);
    }
    /// <summary>
    /// Shows the player again and reports the result to the base class; success advances the test
    /// and reports progress, failure places the beacon.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;
            // Progress is the number of completed tests over m_maxTest: after the third correct
            // test it is 3/7, about 0.43.
            float progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            // The failure path also calls UpdatePlayerOnSuccess, then shows the beacon at the
            // error marker and reports the failure.
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// Places the beacon at the marker that ErrorDropOut set; the marker sits at the origin if no
    /// drop has moved it since the last build.
    /// </summary>
    void FailedEffect()
    {
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }
    /// <summary>
    /// Destroys the objects of the current test and empties every per-test list; the ground,
    /// m_ELASFunctionGot and the background stay.
    /// </summary>
    void ClearALLTarget()
    {
        // On level 2 the shape sits inside a target button, so destroying both the shape and the
        // target group covers it either way.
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
        // The lists must be empty before BuildSectionUI, because InitSelectTarget,
        // InitTargetButton and Distinguish_Right_Error_Dot only append.
        m_SelectTargetIst.Clear();
        m_AllTargetDotIst.Clear();
        m_AllCloseDotIst.Clear();
        m_RightTargetIst.Clear();
        m_ErrorTargetIst.Clear();
        m_TargetButtonIst.Clear();
    }
    //刷新或重做
    protected override void NewTest()
    {
        // Clearing must come first, since the rebuild creates new groups with the same names and
        // appends to the same lists.
        ClearALLTarget();
        // Input opens again only here, at the start of the next attempt.
        m_duringAnimation = false;
        // Forgets any tablet press that was still pending from the last attempt.
        m_IsSelectButtonClick = null;
        // Rebuilds for the current m_currentTest: the next test after a success, the same one
        // after a failure or redo.
        BuildSectionUI();
    }
}
