/*
 * Runs a seven-test addition exercise. Each test shows two groups of cubes on shelves and a row of
 * numbered buttons on a conveyor machine, and the player picks the button equal to the cube total.
 * Start loads prefabs, builds the background and machine, rolls all addend/augend pairs at once
 * and builds the first test; NewTest tears the per-test objects down and rebuilds them for
 * m_currentTest. Pointer input arrives through MouseActions: hover and click on desktop, or select
 * then confirm on tablets. A committed choice starts a chain of Invoke, coroutine and iTween
 * callbacks (ClickAndStartAI, JudgeResult, MoveMachine, InvokeFinish, Finish) that moves matched
 * and leftover cubes and reports success or failure, while m_duringAnimation locks input until the
 * next rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// p_assetBundle, p_player, p_statusBar, p_blocked and the other p_ members are not declared here,
/// so they come from SectionManager.
/// </summary>
public class AdditionSelectBoxAdditionManager : SectionManager
{
    //遍历创建组列表时用的临时变量，以及遍历排列列表时用到的排列布局
    private GameObject m_buttonName;
    /// <summary>
    /// Number of the button last hovered or picked. A button's index in m_SelectTargetIst equals
    /// its name, so this value is both the chosen answer and the list index used by
    /// RefurbishNumPanel.
    /// </summary>
    private int m_buttonNumber;
    /// <summary>
    /// Horizontal step of 1.2 between adjacent buttons; matched and leftover cubes are lined up
    /// with the buttons using the same step.
    /// </summary>
    private float m_targetBorderX; 
    /// <summary>
    /// Height of the select button's Idle sprite; half of it lifts the button row above the
    /// conveyor's pivot.
    /// </summary>
    private float m_targetBorderY; 
    #region 游戏过程中用到的ObjectIstSet
    //加数
    private int[] m_AddendNumbers;
    //被加数
    private int[] m_AugendNumbers;
    //加数选择按钮
    private List<GameObject> m_SelectTargetIst = new List<GameObject>();
    //加数对象集合
    private List<GameObject> m_AddendTargetIst = new List<GameObject>();
    //被加数对象集合
    private List<GameObject> m_AugendTargetIst = new List<GameObject>();
    //加数集合
    private List<GameObject> m_SumTargetIst = new List<GameObject>();
    //画面上加数正确的选择对象集合
    private List<GameObject> m_SelectRightIst = new List<GameObject>();
    //画面上加数错误的选择对象集合
    private List<GameObject> m_ErrorSelectRightIst = new List<GameObject>();
    //架子对象集合
    private List<GameObject> m_ShelfIst = new List<GameObject>();
    //临时变量
    private int m_TempAddendNumber;
    private int m_TempAugendNumber;
    /// <summary>
    /// Button count used by InitSelectTarget; NewTest sets it back to 0.
    /// </summary>
    private int m_tempNum;
    private int m_currentLevel;
    /// <summary>
    /// Zero-based index into m_AddendNumbers and m_AugendNumbers. It is incremented only in Finish
    /// on a correct answer, so a failed test keeps its index.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// True when the picked number equals addend plus augend; set when the choice is committed and
    /// read later by Finish.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set by HideUnnecessaryTarget when a choice is committed. MouseActions and RedoCurrentTest
    /// ignore input while it is true, and NewTest clears it.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// While true and the section is not blocked, Update moves the number panel over button
    /// m_buttonNumber every frame.
    /// </summary>
    private bool m_IsRefurbish;
    /// <summary>
    /// Marks that leftover cubes must be moved to the error dot, and that the failure beacon
    /// belongs at that dot.
    /// </summary>
    private bool m_IsError;
    #endregion

    #region 用到的Prefab
    private GameObject m_SelectBoxAdditionCubeTargetPrefab;
    private GameObject m_SelectBoxAdditionNumberPanelPrefab;
    private GameObject m_SelectBoxAdditionFunctionGotPrefab;
    private GameObject m_SelectBoxAdditionSelectTargetPrefab;
    private GameObject m_SelectBoxAdditionCancelButtonPrefab;
    private GameObject m_SelectBoxAdditionMachinePrefab;
    //游戏光源预制体
    private GameObject m_SelectBoxAdditionIlluminationPrefab;
    //预制-架子
    private GameObject m_SelectBoxAdditionShelfPrefab;
    //架子
    private GameObject m_SelectBoxAdditionShelf;
    //游戏光源
    private GameObject m_SelectBoxAdditionIllumination;
    //整个过程中机器主体预制体
    private GameObject m_SelectBoxAdditionMachine;
    //机器主体预制体上的轮
    private GameObject m_SelectBoxAdditionMachine_Wheel;
    //机器主体预制体上的传送带
    private GameObject m_SelectBoxAdditionMachine_Conveyor;
    //绿地
    private GameObject m_GreenGround;
    //预制-加数目标
    private GameObject m_SelectBoxAdditionCubeTarget;
    //预制-输入牌背景
    private GameObject m_SelectBoxAdditionNumberPanel;
    //加数-提示操作区预制体
    private GameObject m_SelectBoxAdditionSelectTarget;
    //功能预制
    private GameObject m_SelectBoxAdditionFunctionGot;
    //输入牌上的文字
    private GameObject m_SelectBoxAdditionNumberPanelText;
    private GameObject m_SelectBoxAdditionCancelButton;
    #endregion

    #region 用到的组
    private GameObject m_SelectBoxAdditionCubeTargetGroup;
    private GameObject m_SelectBoxAdditionSelectTargetGroup;
    private GameObject m_SelectBoxAdditionShelfGroup;
    #endregion

    #region 用到的点
    private GameObject m_SelectTargetGoalDot;
    private GameObject m_AddendGoalDot;
    private GameObject m_AugendGoalDot;
    private GameObject m_ErrorGoalDot;
    private GameObject m_RightGoalDot;
    #endregion

    /// <summary>
    /// Number of tests; it sizes both number arrays and is the divisor of the progress ratio.
    /// </summary>
    private int m_maxTest = 7;

    #region 游戏中的背景预制体和背景
    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;
    #endregion

    //各排列对象集合的布局方式
    private enum ArrangeType
    {
        /// <summary>
        /// Layouts for the two ArrangeTarget overloads: the one-row kinds go to the four-argument
        /// overload, the multi-row kinds to the overload that takes a group size.
        /// </summary>
        OneRowRandomNumHorizontal = 0,

        OneRowRandomNumVertical = 1,

        MoreRowFixedNumHorizontal = 2,

        MoreRowFixedNumVertical = 3
    };


    /// <summary>
    /// Order matters here. Prefabs must be loaded before InitAllfont edits the panel prefab and
    /// before InitBackGround reads the button prefab's sprite height. InitGameVariables must fill
    /// the number arrays before BuildSectionUI indexes them with m_currentTest.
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
    /// The button group slides during MoveMachine, and m_IsRefurbish stays true after a commit, so
    /// the panel keeps following button m_buttonNumber as it moves.
    /// </summary>
    void Update()
    {
        if (!p_blocked && m_IsRefurbish)
        {
            RefurbishNumPanel(m_buttonNumber);
        }  
    }

    #region 初始化方块加数输入牌
    /// <summary>
    ///  初始化方块加数输入牌
    /// </summary>
    private void RefurbishNumPanel(int Int)
    {
        // Only x follows the button; y keeps the height set in InitPanel. The argument is both
        // list index and shown number: 6 puts the panel over button "6" and shows "6", and 0 puts
        // it over the cancel button.
        this.m_SelectBoxAdditionNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int].transform.position.x, m_SelectBoxAdditionNumberPanel.transform.position.y, 0);
        m_SelectBoxAdditionNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
    }
    #endregion
    #region 加载预加载资源
    /// <summary>
    /// 初始化资源预加载
    /// </summary> 
    protected override void LoadAssetBundle()
    {
        // Each name must exist in p_assetBundle. LoadAsset returns null for a missing name, and
        // the later Instantiate or Find on that field then throws.
        m_SelectBoxAdditionCubeTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionCubeTarget");
        m_SelectBoxAdditionNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionNumberPanel");
        m_SelectBoxAdditionSelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionSelectTarget");
        m_SelectBoxAdditionFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionFunctionGot");
        m_SelectBoxAdditionCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionCancelButton");
        m_SelectBoxAdditionIlluminationPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionIllumination");
        m_SelectBoxAdditionMachinePrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionMachine");
        m_SelectBoxAdditionShelfPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionShelf");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_0009");
    }
    #endregion

    #region InitAllfont及其填充的字体类型
    /// <summary>
    /// 初始化方块拖动数量游戏中图片上的字体
    /// </summary>
    private void InitAllfont()
    {
        // This edits the prefab's Text child, not an instance, so every panel later instantiated
        // in InitPanel already carries the font. The material is swapped together with the font so
        // the TextMesh glyphs render from the matching atlas.
        m_SelectBoxAdditionNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectBoxAdditionNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    #endregion

    #region 场景中需要用到的底色以及本界面特有背景
    /// <summary>
    /// 更换场景中背景
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        // The scene's existing "Background" object is reused and only its sprite is replaced; the
        // background prefab itself is never instantiated.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        // The overlay is optional: when the prefab has a "Top" child, its sprite is drawn at
        // sortingOrder 90, above the orders 0, 2 and 20 used for other objects in this section.
        if (BG.transform.Find("Top") != null)
        {          
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Subtracting half the sprite height from 6 puts the overlay's top edge at local y =
            // 6, the same top line the status bar uses.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
          
        }
        else
        {         
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
            
        }     
    }

    //背景更改
    private void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);
        float m_statusBarY = 6;
        // The status bar and the illumination are both top-aligned at y = 6 by moving their
        // centres down by half their height.
        p_statusBar.transform.position = new Vector3(0, m_statusBarY - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);
        m_SelectBoxAdditionIllumination = Instantiate(m_SelectBoxAdditionIlluminationPrefab);
        m_SelectBoxAdditionIllumination.name = "Illumination";
        m_SelectBoxAdditionIllumination.transform.localScale = new Vector3(1, 1, 1);
        m_SelectBoxAdditionIllumination.transform.position = new Vector3(0, m_statusBarY - m_SelectBoxAdditionIllumination.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        #region 初始化功能点图片预制体
        // FunctionGot holds the named anchor dots found in InitPritAndAllDot. It is created once,
        // and ClearALLTarget does not destroy it, so the dots survive from test to test.
        m_SelectBoxAdditionFunctionGot = Instantiate(m_SelectBoxAdditionFunctionGotPrefab);
        m_SelectBoxAdditionFunctionGot.name = "FunctionGot";
        m_SelectBoxAdditionFunctionGot.transform.position = Vector3.zero;
        //初始化已知方块和加数选择对象之间的跨度
        m_targetBorderX = 1.2f;
        // The height is read from the prefab before any button is instantiated.
        m_targetBorderY = m_SelectBoxAdditionSelectTargetPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.y;
        #endregion
    }
    #endregion

    /// <summary>
    /// Rolls every test at once. Random.Range with int arguments excludes its upper bound, so
    /// addends are 1–9 and augends 1–6, with the total capped at 10. Both retry loops end: the
    /// addend loop has eight other values to draw, and augend 1 always meets the cap because the
    /// addend is at most 9. Example: an addend of 9 accepts only augend 1, for a total of 10.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_AddendNumbers = new int [m_maxTest];
        m_AugendNumbers = new int[m_maxTest];
        bool AddendContinue = false;
        bool AugendContinue = false;
        for (int j = 0; j < m_maxTest; j++)
        {
            AddendContinue = true;
            while (AddendContinue)
            {
                m_TempAddendNumber = UnityEngine.Random.Range(1, 10);
                if (j == 0)
                {
                    m_AddendNumbers[j] = m_TempAddendNumber;
                    AddendContinue = false;
                }
                else
                {
                    // Only the previous test is compared, so a value can come back two tests
                    // later, e.g. 4, 7, 4.
                    if (m_AddendNumbers[j - 1] != m_TempAddendNumber)
                    {
                        m_AddendNumbers[j] = m_TempAddendNumber;
                        AddendContinue = false;
                    }
                }            
            }
            AugendContinue = true;
            while (AugendContinue)
            {
                m_TempAugendNumber = UnityEngine.Random.Range(1, 7);
                // The cap keeps the total at or below 10, the highest button number.
                if (m_AddendNumbers[j] + m_TempAugendNumber <= 10)
                {
                    m_AugendNumbers[j] = m_TempAugendNumber;
                    AugendContinue = false;
                }
            }           
        }
    }

    #region InitPritAndAllDot
    /// <summary>
    /// Places the anchor dots for the current test. The dots are looked up only when m_currentTest
    /// is 0 and the cached references are reused afterwards, so the first build must run with test
    /// 0, which Start ensures.
    /// </summary>
    private void InitPritAndAllDot()
    {
        if (m_currentTest == 0)
        {
            m_ErrorGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("ErrorGoalDot").gameObject;
            m_SelectTargetGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
            m_AddendGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AddendGoalDot").gameObject;
            m_AugendGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AugendGoalDot").gameObject;
            m_RightGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("RightGoalDot").gameObject;
        }      
        // The row starts 5.5 steps left of centre: -1.2 × 5.5 = -6.6, so the 11 buttons span x =
        // -6.6 to 5.4. The y value sets the row half a button height above the conveyor's pivot.
        m_SelectTargetGoalDot.transform.position = new Vector3(-m_targetBorderX * 5.5f, m_SelectBoxAdditionMachine_Conveyor.transform.position.y + m_targetBorderY / 2, 0);
        // Addends of 7–9 need four or five columns at a 1.5 step, so that group starts further
        // left, at x = -7 instead of -5.
        if (m_AddendNumbers[m_currentTest] < 7)
        {
            m_AddendGoalDot.transform.position = new Vector3(-5, 3, 0);
        }
        else
        {
            m_AddendGoalDot.transform.position = new Vector3(-7, 3, 0);
        } 
        m_AugendGoalDot.transform.position = new Vector3(2, 3, 0);
         
        // RightGoalDot sits exactly over button "1", so matched cube i lands above button i + 1.
        m_RightGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, m_SelectTargetGoalDot.transform.position.y, m_SelectTargetGoalDot.transform.position.z);
    }
    #endregion

    #region 场景UI，场景中的选择操作以及场景真正操作对象的初始化
    /// <summary>
    /// 初始化场景对象物体
    /// </summary>
    protected override void BuildSectionUI()
    {
        // InitMachine must run first, because the player and the button dot are placed relative to
        // the conveyor's y.
        InitMachine();
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        // The player waits hidden at the conveyor's left end, its bottom edge 0.1 below the
        // conveyor's pivot height; Finish shows it.
        p_player.transform.position = new Vector3(-7.5f, m_SelectBoxAdditionMachine_Conveyor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y-0.1f, 0);

        InitPritAndAllDot();
        // InitGroup must run before InitTarget and InitSelectTarget, which parent their objects
        // under these groups.
        InitGroup();

        InitTarget(m_SelectBoxAdditionCubeTargetPrefab, m_AddendNumbers[m_currentTest], this.m_AddendGoalDot, this.m_AddendTargetIst);
        // A single cube is moved to y = 1.5, midway between the rows at y = 3 and y = 0 that
        // larger groups use.
        if (m_AddendTargetIst.Count == 1)
        {
            m_AddendTargetIst[0].transform.position = new Vector3(m_AddendTargetIst[0].transform.position.x, 1.5f, 0);
        }
        else
        {
            // Steps of 1.5 and -3 with group size 2 build columns of two, the second cube 3 below
            // the first and each column 1.5 to the right. For 5 cubes at (-5,3): (-5,3), (-5,0),
            // (-3.5,3), (-3.5,0), (-2,3).
            ArrangeTarget(m_AddendTargetIst, 1.5f, -3f, ArrangeType.MoreRowFixedNumVertical, m_AddendNumbers[m_currentTest], 2);
        }
 
        // Augend cubes are appended to m_SumTargetIst after the addend cubes.
        // HideUnnecessaryTarget treats the tail of that list as leftover, so leftover cubes are
        // taken from the augend end first.
        InitTarget(m_SelectBoxAdditionCubeTargetPrefab, m_AugendNumbers[m_currentTest], this.m_AugendGoalDot, this.m_AugendTargetIst);
        if (m_AugendTargetIst.Count == 1)
        {
            m_AugendTargetIst[0].transform.position = new Vector3(m_AugendTargetIst[0].transform.position.x, 1.5f, 0);
        }
        else
        {
            ArrangeTarget(m_AugendTargetIst, 1.5f, -3f, ArrangeType.MoreRowFixedNumVertical, m_AugendNumbers[m_currentTest], 2);
        }

        InitSelectTarget();
        InitPanel();

        // The panel is built and then hidden until a button is hovered or selected.
        this.m_SelectBoxAdditionNumberPanel.SetActive(false);
    }
    #endregion

    #region 场景UI中的物体
    /// <summary>
    /// Creates three empty roots at the origin. The cube root holds cubes and their shelves.
    /// "PritGroup" holds the buttons, and its name is what MouseActions checks to tell buttons from
    /// other senders. The shelf root receives the shelves when a choice is committed.
    /// </summary>
    private void InitGroup()
    {
        this.m_SelectBoxAdditionCubeTargetGroup = new GameObject("CubeTargetGroup");
        m_SelectBoxAdditionCubeTargetGroup.transform.position= Vector3.zero;

        this.m_SelectBoxAdditionSelectTargetGroup = new GameObject("PritGroup");
        m_SelectBoxAdditionSelectTargetGroup.transform.position = Vector3.zero;
               
        this.m_SelectBoxAdditionShelfGroup = new GameObject("ShelfGroup");
        m_SelectBoxAdditionShelfGroup.transform.position = Vector3.zero;
    }

    /// <summary>
    /// 初始化机器
    /// </summary>
    private void InitMachine()
    {
        this.m_SelectBoxAdditionMachine = Instantiate(m_SelectBoxAdditionMachinePrefab);
        m_SelectBoxAdditionMachine.name = "Machine";
        m_SelectBoxAdditionMachine_Wheel = m_SelectBoxAdditionMachine.transform.Find("Wheel").gameObject;
        m_SelectBoxAdditionMachine_Conveyor = m_SelectBoxAdditionMachine.transform.Find("Conveyor").gameObject;
        // Raises the machine from y = -6 by half the wheel sprite's height.
        m_SelectBoxAdditionMachine.transform.position = new Vector3(0, -6 + m_SelectBoxAdditionMachine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
    }

    /// <summary>
    /// 初始化目标预制体
    /// ProduceTarget:对象（目标预制体）
    /// ProduceNum:数量
    /// Pos:位置
    /// </summary>
    private void InitTarget(GameObject ProduceTarget, int ProduceNum, GameObject ProducePosition, List<GameObject> Ist)
    {               
        // Each cube gets its own shelf child 0.5 below it. The shelves are also kept in m_ShelfIst
        // so ClickAndStartAI can detach them.
        for (int i = 0; i < ProduceNum; i++)
        {
            //移动对象
            this.m_SelectBoxAdditionCubeTarget = Instantiate(ProduceTarget);
            m_SelectBoxAdditionCubeTarget.name = "CubeTarget";
            m_SelectBoxAdditionCubeTarget.transform.parent = m_SelectBoxAdditionCubeTargetGroup.transform;
            m_SelectBoxAdditionCubeTarget.transform.position = ProducePosition.transform.position;
            Ist.Add(m_SelectBoxAdditionCubeTarget);

            this.m_SelectBoxAdditionShelf = Instantiate(m_SelectBoxAdditionShelfPrefab);
            m_SelectBoxAdditionShelf.transform.parent = m_SelectBoxAdditionCubeTarget.transform;
            m_SelectBoxAdditionShelf.transform.localPosition = new Vector3(0,-0.5f,0);
            m_ShelfIst.Add(m_SelectBoxAdditionShelf);
        }
        // Copies this group into the running total list; called once per group, so the list fills
        // addend-first.
        SumTargetList(m_SumTargetIst, Ist);
    }

    /// <summary>
    /// Builds 11 buttons whose list index equals their name: index 0 is the cancel button "0", and
    /// indices 1–10 are buttons "1" to "10". MouseActions parses the name back into m_buttonNumber
    /// and uses it to index this list.
    /// </summary>
    private void InitSelectTarget()
    {
        this.m_SelectBoxAdditionCancelButton = Instantiate(m_SelectBoxAdditionCancelButtonPrefab);
        m_SelectBoxAdditionCancelButton.transform.parent = m_SelectBoxAdditionSelectTargetGroup.transform;
        // The group sits at the origin, so giving each button the dot's world position as its
        // local position places all buttons on the dot before they are arranged.
        m_SelectBoxAdditionCancelButton.transform.localPosition = m_SelectTargetGoalDot.transform.position;
        m_SelectBoxAdditionCancelButton.name = "0";
        m_SelectBoxAdditionCancelButton.AddComponent<OnMouseAction>();
        m_SelectTargetIst.Add(m_SelectBoxAdditionCancelButton);

        m_tempNum = 10;
        for (int j = 0; j < m_tempNum; j++)
        {
            this.m_SelectBoxAdditionSelectTarget = Instantiate(m_SelectBoxAdditionSelectTargetPrefab);
            m_SelectBoxAdditionSelectTarget.transform.parent = m_SelectBoxAdditionSelectTargetGroup.transform;
            m_SelectBoxAdditionSelectTarget.transform.localPosition = m_SelectTargetGoalDot.transform.position;
            m_SelectBoxAdditionSelectTarget.name = (j + 1).ToString();
            m_SelectBoxAdditionSelectTarget.AddComponent<OnMouseAction>();
            m_SelectTargetIst.Add(m_SelectBoxAdditionSelectTarget);
        }
        // Chains each button 1.2 to the right of the previous one, so button k ends at x = -6.6 +
        // 1.2k.
        ArrangeTarget(m_SelectTargetIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
    }

    private void InitPanel()
    {
        this.m_SelectBoxAdditionNumberPanel = Instantiate(m_SelectBoxAdditionNumberPanelPrefab);
        m_SelectBoxAdditionNumberPanel.name = "NumberPanel";
        // The panel starts over button "0", 0.2 above the top of the row; RefurbishNumPanel then
        // drives its x.
        m_SelectBoxAdditionNumberPanel.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + m_targetBorderY/2+0.2f, 0);
        m_SelectBoxAdditionNumberPanelText = m_SelectBoxAdditionNumberPanel.transform.Find("Text").gameObject;
        m_SelectBoxAdditionNumberPanelText.GetComponent<TextMesh>().text = "0";
    }
    #endregion

    #region 1.SumTargetList方法的使用是为了 将抽象列表进行填充，统计显示的元素个数
    /// <summary>
    /// 总方块集合的生成
    /// </summary>
    private void SumTargetList(List<GameObject> MainIst, List<GameObject> TargetIst)
    {       
        // Appends in order without clearing MainIst; ClearALLTarget empties it between tests.
        for (int i = 0; i < TargetIst.Count; i++)
        {
            MainIst.Add(TargetIst[i]);
        } 
    }
    #endregion

    #region 2.ArrangeTarget这两种方法的编写是为了满足场景中各对象排列的方式
    //该方式是带布置方式的排列对象
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // An empty list is logged and left unchanged.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    // The pass count is Count / Num rounded up; 5 items with Num 2 give 3 passes.
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num +1); i++)
                    {
                        if (i * Num != 0)
                        {
                            // Each group's first item is placed one X step from the previous
                            // group's first item.
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        // Each pass chains to the end of the list, not just to the end of its
                        // group. Later passes overwrite the items beyond, so only the first Num
                        // positions of each pass are kept.
                        for (int j = 1 + i * Num; j < Ist.Count ; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:            
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                    {
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        for (int j = 1 + i * Num; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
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

    //该方式是使用随机数的方法生成对象个数的排列对象
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY,ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    // Each item is placed one step from its predecessor, so the first item keeps
                    // its position as the anchor.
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
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    #endregion

    #region 游戏活动期间

    #region 重做当前的操作
    /// <summary>
    /// 重做当前题目
    /// </summary>
    private void RedoCurrentTest()
    {
        // Ignored while a committed choice is animating.
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }
    #endregion

    #region 输入第二排对象个数操作
    /// <summary>
    /// Tablet flow in two steps. "enter" on a button selects it and shows the confirm button.
    /// "down" on the confirm button commits the selection held in m_buttonName, which MouseActions
    /// leaves unchanged for confirm-button events.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                // Every highlight is cleared and the panel hidden first, so a new selection
                // replaces the previous one instead of adding to it.
                if (m_buttonName.transform.parent.name == "PritGroup")
                {
                    m_IsRefurbish = false;
                    m_SelectBoxAdditionNumberPanel.SetActive(false);
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                    m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
                    for (int i = 0; i < m_SelectTargetIst.Count; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
                    }
                    // The name is the button number: "4" lights buttons 1–4, while selecting "0"
                    // lights only the cancel button itself.
                    m_buttonNumber = int.Parse(m_buttonName.name); ;
                    m_IsRefurbish = true;
                    m_SelectBoxAdditionNumberPanel.SetActive(true);
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                    for (int i = 1; i <= m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                    }
                    ChangeiOSConfirmButton(true);
                }
                break;
            case "down":
                // The commit path matches the desktop "down" branch, then hides the confirm
                // button.
                if (sender==p_iOSConfirmButton)
                {
                    m_IsRefurbish = true;
                    m_SelectBoxAdditionNumberPanel.SetActive(true);
                    // Fades the panel's alpha to 0 over 0.5 s.
                    iTween.ColorTo(m_SelectBoxAdditionNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                    for (int i = 1; i <= m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                    }
                    HideUnnecessaryTarget();
                    // Correct only when the chosen number equals addend plus augend. This is
                    // decided here, before any animation runs.
                    m_currentTestIsCorrect = m_SumTargetIst.Count == m_buttonNumber;
                    ClickAndStartAI();
                    ChangeiOSConfirmButton(false);
                }
                break;
        }
    }
    #endregion

    /// <summary>
    /// Entry point for all pointer events. Checks run in this order: ignore input during animation,
    /// run the base handling, stop if blocked, redo on a press of p_redo, and skip anything
    /// parented to the status bar. On desktop, hovering a button previews its number, leaving
    /// clears it and pressing commits.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation) { return; }
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // The last non-confirm sender is kept so a later tablet confirm knows which button to
        // commit.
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
                    // Only children of "PritGroup", the buttons, react here; other senders fall
                    // through.
                    if (m_buttonName.transform.parent.name == "PritGroup")
                    {
                        //获取选择按钮的编号用于后续
                        m_buttonNumber = int.Parse(m_buttonName.name);

                        m_IsRefurbish = true;
                        m_SelectBoxAdditionNumberPanel.SetActive(true);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Idle").gameObject.SetActive(false);

                        // Index 0 is skipped: the loop lights buttons 1 to n, and the hovered
                        // button itself is lit just above.
                        for (int i = 1; i <= int.Parse(m_buttonName.name); i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                        }
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "PritGroup")
                    {
                        // Resets the panel text to 0 and moves the panel over the cancel button
                        // before hiding it.
                        RefurbishNumPanel(0);
                        m_IsRefurbish = false;
                        this.m_SelectBoxAdditionNumberPanel.SetActive(false);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
                        for (int i = 0; i < m_SelectTargetIst.Count; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(true);
                        }
                    }
                    break;
                case "down":
                    if (m_buttonName.transform.parent.name == "PritGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);

                        m_IsRefurbish = true;
                        m_SelectBoxAdditionNumberPanel.SetActive(true); ;
                        iTween.ColorTo(m_SelectBoxAdditionNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Idle").gameObject.SetActive(false);

                        for (int i = 1; i <= m_buttonNumber; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                        }
                        HideUnnecessaryTarget();
                        // Same commit steps as the tablet confirm: hide unused buttons, split the
                        // cubes, fix correctness, then start the animation chain.
                        m_currentTestIsCorrect = m_SumTargetIst.Count == m_buttonNumber;
                        ClickAndStartAI();
                    }
                    break;
            }
        }
    }

    #region 隐藏不需要展示的对象:隐藏掉不被选择的对象，更新展示对象和目标方块的终止位置
    /// <summary>
    /// Commits the choice. It sets m_duringAnimation so no more input is taken, and hides the
    /// cancel button and every button above the chosen number. It then splits m_SumTargetIst: the
    /// first m_buttonNumber cubes go to m_SelectRightIst and the rest to m_ErrorSelectRightIst. For
    /// an equal or larger pick, all cubes are matched and the error list stays empty.
    /// </summary>
    private void HideUnnecessaryTarget()
    {
        m_duringAnimation = true;
        m_SelectTargetIst[0].gameObject.SetActive(false);
        for (int i = m_buttonNumber + 1; i < m_SelectTargetIst.Count; i++)
        {
            m_SelectTargetIst[i].SetActive(false);
        } 
        
        if (m_buttonNumber < m_SumTargetIst.Count)
        {
            //正确的对象集合
            for (int i = 0; i < m_buttonNumber; i++)
            {
                m_SelectRightIst.Add(m_SumTargetIst[i]);
            }
            //错误对象集合
            for (int i = m_buttonNumber; i < m_SumTargetIst.Count; i++)
            {
                m_ErrorSelectRightIst.Add(m_SumTargetIst[i]);
            }
            // The error dot sits one button step past the last matched cube, level with the
            // conveyor's pivot. Example: total 7, pick 5. The matched cubes end at x = -5.4 …
            // -0.6, and the dot is at -6.6 + 1.2 × 6 = 0.6.
            m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX * (m_SelectRightIst.Count + 1), m_SelectTargetGoalDot.transform.position.y - m_targetBorderY/2, 0);
        }
        else if (m_buttonNumber == m_SumTargetIst.Count)
        {
            //正确的对象集合
            for (int i = 0; i < m_SumTargetIst.Count; i++)
            {
                m_SelectRightIst.Add(m_SumTargetIst[i]);
            }
            m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX * (m_SumTargetIst.Count + 1), m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2, 0);
        }
        else if (m_buttonNumber > m_SumTargetIst.Count)
        {
            // A larger pick matches every cube and leaves the extra buttons without a cube;
            // JudgeResult treats this as a failure and does not move the machine.
            for (int i = 0; i < m_SumTargetIst.Count; i++)
            {
                m_SelectRightIst.Add(m_SumTargetIst[i]);
            }
            m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX * (m_SumTargetIst.Count + 1), m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2, 0);
        }
    }
    #endregion

    #region 移动目标方块（正确和错误分情况）
    /// <summary>
    /// 正确加法的方块移动动画
    /// </summary>
    private IEnumerator MoveTargetRightList(List<GameObject> Ist, GameObject to, bool Vertical)
    {
        // Waits 0.5 s, then starts every cube's 1 s tween at once. In horizontal mode cube i lands
        // one button step further right per index and 0.67 above the target; in vertical mode
        // cubes stack by button height.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Ist.Count; i++)
        {
            if (Vertical)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y + i * m_targetBorderY, "time", 1));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i * m_targetBorderX, "y", to.transform.position.y + 0.67f, "time", 1));
            }
        }
    }

    /// <summary>
    /// 错误加法的方块移动动画
    /// </summary>
    private IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to,  bool Vertical)
    {
        // Same timing as the matched variant, but horizontal mode keeps the target's y.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Ist.Count; i++)
        {
            if (Vertical)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y + i * m_targetBorderY, "time", 1));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i * m_targetBorderX, "y", to.transform.position.y, "time", 1));
            }
        }
    }
    #endregion

    #region 移动目标方块并开始判断操作结果
    private void ClickAndStartAI()
    {
        // Shelves are detached from their cubes into the shelf group so they stay in place while
        // the cubes move away, and their sorting order is set to 2.
        for (int i = 0; i < m_ShelfIst.Count; i++)
        {
            m_ShelfIst[i].transform.parent = m_SelectBoxAdditionShelfGroup.transform;
            m_ShelfIst[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
        }
        //判断是否是0，是则进行数量不足的动画直接报错
        if (m_buttonNumber == 0)
        {
            m_IsError = true;
            // A pick of 0 skips the machine. Every cube is then in the error list, and after 0.5 s
            // InvokeFinish moves them all to the error dot.
            Invoke("InvokeFinish", 0.5f);
        }
        else
        {
            // Matched cubes finish moving at about 1.5 s (0.5 s wait plus the 1 s tween), before
            // JudgeResult runs at 2 s.
            StartCoroutine(MoveTargetRightList(m_SelectRightIst, m_RightGoalDot, false));
            //只要是操作就会调用判断正确错误的操作
            Invoke("JudgeResult", 2f);
        }  
    }
    #endregion
    #region 判断操作结果:无论是哪种情况都要先隐藏错误移动的作用对象
    /// <summary>
    /// Compares the pick with the total and chooses one of three outcomes. Too few marks an error
    /// and runs the machine. An exact pick runs the machine. Too many goes straight to InvokeFinish
    /// without moving anything.
    /// </summary>
    private void JudgeResult()
    {
        if (m_buttonNumber < m_SumTargetIst.Count)
        {
            m_IsError = true;
            Invoke("MoveMachine", 0.5f);
        }
        else if (m_buttonNumber == m_SumTargetIst.Count)
        {
            Invoke("MoveMachine", 0.5f);
        }
        else if (m_buttonNumber > m_SumTargetIst.Count)
        {
            // m_IsError stays false on this path, so FailedEffect puts the beacon near the start
            // of the button row rather than at the error dot.
            InvokeFinish();
        }       
    }
    #endregion
    #region 机器移动和目标方块根据操作作用区的，进入机器移动的“窗口”
    private void MoveMachine()
    {
        // The conveyor, the matched cubes and the button group all move 15 units right at speed 4,
        // about 3.75 s, so they travel together; leftover cubes stay where they are.
        iTween.MoveBy(m_SelectBoxAdditionMachine_Conveyor, iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.linear));
        for (int i = 0; i < m_SelectRightIst.Count; i++)
        {
            iTween.MoveBy(m_SelectRightIst[i], iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.linear));
        }
        // Only the button group's tween carries the completion callback, so InvokeFinish runs
        // once, when the slide ends.
        iTween.MoveBy(m_SelectBoxAdditionSelectTargetGroup, iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
    }
    #endregion

    private void InvokeFinish()
    {
        // With an error, leftover cubes move to the error dot and Finish waits 2 s for that;
        // otherwise Finish runs after 0.5 s.
        if (m_IsError)
        {
            StartCoroutine(MoveTargetList(m_ErrorSelectRightIst, m_ErrorGoalDot, false));
            Invoke("Finish", 2);
        }
        else
        {
            Invoke("Finish", 0.5f);
        }
    }

    //游戏正确后调用结束两个游戏逻辑统一过程
    private void Finish()
    {
        // The player, hidden since BuildSectionUI, appears for the outcome.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            //更新当前测试，并且更新正确题目比例
            m_currentTest++;
            // The ratio uses the already incremented count; the third success gives 3 / 7 ≈ 0.43.
            // The float cast stops integer division from giving 0.
            float currentProgressRatio = m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(currentProgressRatio);
        }
        else
        {
            //假如未能达到测试题目要求则进入错误执行程序
            UpdatePlayerOnFailure();
            p_beaconMiddle.SetActive(true);
            FailedEffect(); ;
            UpdateStatusBarOnFailure();         
        }
    }
    /// <summary>
    /// 更新错不误显示在特定位置的效果
    /// </summary>
    private void FailedEffect()
    {
        // The beacon marks where the answer went wrong: the error dot when leftover cubes exist,
        // otherwise one unit right of the row start.
        if (m_IsError)
        {
            p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
        }
        else
        {
            p_beaconMiddle.transform.position = m_SelectTargetGoalDot.transform.position + new Vector3(1, 0, 0);
        }
    }
    /// <summary>
    /// Destroys the per-test objects. Cubes go with the cube group, together with any shelves still
    /// attached, and detached shelves go with the shelf group. FunctionGot, the background and the
    /// illumination are kept. The lists are cleared so the next build starts empty.
    /// </summary>
    private void ClearALLTarget()
    {
        if (m_SelectBoxAdditionCubeTargetGroup != null) { Destroy(m_SelectBoxAdditionCubeTargetGroup);}
        if (m_SelectBoxAdditionSelectTargetGroup != null) { Destroy(m_SelectBoxAdditionSelectTargetGroup);}     
        if (m_SelectBoxAdditionNumberPanel != null) { Destroy(m_SelectBoxAdditionNumberPanel);}     
        if (m_SelectBoxAdditionMachine != null) { Destroy(m_SelectBoxAdditionMachine); }    
        if (m_SelectBoxAdditionShelfGroup != null) { Destroy(m_SelectBoxAdditionShelfGroup); }
        m_SelectTargetIst.Clear();
        m_AddendTargetIst.Clear();
        m_AugendTargetIst.Clear();
        m_SumTargetIst.Clear();
        m_SelectRightIst.Clear();
        m_ErrorSelectRightIst.Clear();
        m_ShelfIst.Clear();
    }
    #endregion

    #region 新的测试
    /// <summary>
    /// Flags are reset before rebuilding, so input is accepted again and the panel stops tracking a
    /// button. BuildSectionUI then builds the test at m_currentTest, reusing the cached dots.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        m_tempNum = 0;
        m_IsRefurbish = false;
        m_duringAnimation = false;
        m_IsError = false;   
        BuildSectionUI();
    }
    #endregion
}
