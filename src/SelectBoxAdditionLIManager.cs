/*
 * Runs an addition section. In each of seven tests, two groups of cubes stand for the operands,
 * and the player picks how many numbered boxes on a conveyor to keep. That choice is compared with
 * the cube total. Start loads prefabs, sets the background and draws all operand pairs;
 * BuildSectionUI then creates the machine, cubes, texts, boxes and panel, and NewTest clears and
 * rebuilds them. Committing a box locks input and starts a chain of iTween callbacks and Invoke
 * delays that ends in Finish. That chain passes no arguments: it reads shared fields such as
 * m_buttonNumber, the cube lists and the line flags that Update watches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Fields set during a click, such as m_buttonNumber, the chosen and leftover cube lists and the
/// line flags, are read later by animation callbacks with no parameters. They must therefore stay
/// unchanged until Finish runs, and NewTest resets them between tests.
/// </summary>
public class SelectBoxAdditionLIManager : SectionManager {
    //测试使用的参数
    private GameObject m_buttonName;            //获取所点击按钮的名称
    /// <summary>
    /// Count chosen by the player, parsed from the chosen box's name; it equals that box's index in
    /// m_SelectTargetIst, with 0 meaning the cancel box. It drives the panel position, which boxes
    /// stay visible, how many cubes count as chosen, and the correctness check.
    /// </summary>
    private int m_buttonNumber;                 //选择按钮的编号
    /// <summary>
    /// Horizontal step between neighbouring boxes and cubes, fixed at 1.2 in InitBackGround; every
    /// row layout and goal-dot offset is a multiple of it.
    /// </summary>
    private float m_targetBorderX;              //目标横向切割宽度
    /// <summary>
    /// Height of one box, read from the Idle sprite of the selectable-box prefab; used for vertical
    /// stacking and, halved, to lift a point to the top of a box.
    /// </summary>
    private float m_targetBorderY;              //目标纵向切割高度

    /// <summary>
    /// Sized by m_maxTest; entry k is the first operand of test k, each value in 1..4 and never
    /// equal to the entry before it.
    /// </summary>
    private int[] m_AddendNumbers;              //加法者数字列表
    /// <summary>
    /// Second operand per test: always 1 on level 0, otherwise drawn from 1..4; from the second
    /// test on it is redrawn until the pair sums to at most 5.
    /// </summary>
    private int[] m_AugendNumbers;              //被加数数字列表

    private int m_TempAddendNumber;             //临时加法者数字
    private int m_TempAugendNumber;             //临时被加数数字
    /// <summary>
    /// Small upward nudge of 0.065 added to the y of the '+' text relative to the number text
    /// anchors.
    /// </summary>
    private float m_TextOffset;                // 运算符"+"的偏移值
    /// <summary>
    /// Number of selectable boxes besides the cancel box: 5 on level 0, 10 on levels 1 to 3. It
    /// also decides where the box row starts in InitPritAndAllDot.
    /// </summary>
    private int m_tempNum;                      //测试变量

    /// <summary>
    /// Tests per section; sizes both operand arrays and is the denominator of the progress fraction
    /// in Finish.
    /// </summary>
    private int m_maxTest = 7;                      //Boss关内测试的最大数量
    private int m_currentLevel;                     //当前的等级
    /// <summary>
    /// Index of the test being shown; it advances only on a correct answer in Finish, so after a
    /// wrong answer or a redo the same operand pair is used.
    /// </summary>
    private int m_currentTest;                      //当前做的题目编号
    /// <summary>
    /// Set when the animation reaches InvokeAI or EndInvoke: true only when m_buttonNumber equals
    /// the total cube count; Finish branches on it.
    /// </summary>
    private bool m_currentTestIsCorrect;            //当前的题目是否正确
    /// <summary>
    /// Set by HideUnnecessaryTarget when a choice is committed and cleared only by NewTest; while
    /// true, MouseActions and RedoCurrentTest ignore every event.
    /// </summary>
    private bool m_duringAnimation;                 //动作动画时不允许操作

    //刷新态动作判定
    private bool m_IsRefurbish;                     //刷新if判定用
    /// <summary>
    /// Marks an outcome with leftover cubes to show at the error spot: set when the choice is 0 or
    /// smaller than the cube total. InvokeFinish and FailedEffect branch on it.
    /// </summary>
    private bool m_IsError;                         //错误if判定用

    private GameObject m_GreenGroundPrefab;                     //农场地方的预设体对象
    private GameObject m_SelectBoxAdditionCubeTargetPrefab;     //立体框加法目标物的预设体对象
    private GameObject m_SelectBoxAdditionNumberPanelPrefab;    //立体框加法数字砖块预设体对象
    private GameObject m_SelectBoxAdditionSelectTargetPrefab;   //立体框加法可供选择的选项目标物预设体对象
    private GameObject m_SelectBoxAdditionFunctionGotPrefab;    //立体框加法佳点预设体对象
    private GameObject m_SelectBoxAdditionCancelButtonPrefab;   //取消按钮的预设体对象
    private GameObject m_SelectBoxAdditionLITextMeshPrefab;     //立体框加法字体移动预设体对象
    private GameObject m_SelectBoxAdditionMachinePrefab;        //立体框加法AI识别器的预设体对象
    private GameObject m_SelectBoxAdditionIlluminationPrefab;   //立体框加法照明预设体对象
    private GameObject m_SelectBoxAdditionShelfPrefab;          //立体框加法架子预设体对象

    private GameObject m_SelectBoxAdditionShelf;                //立体框加法架子
    private GameObject m_SelectBoxAdditionIllumination;         //立体框加法照明
    private GameObject m_SelectBoxAdditionMachine;              //立体框加法AI识别器
    /// <summary>
    /// Used only in InitMachine to place the machine vertically.
    /// </summary>
    private GameObject m_SelectBoxAdditionMachine_Wheel;        //立体框加法AI识别器车轮
    /// <summary>
    /// Sets the height of the box row and of the player, and is the part MoveMachine slides away.
    /// </summary>
    private GameObject m_SelectBoxAdditionMachine_Conveyor;     //立体框加法AI识别器传送带

    private GameObject m_GreenGround;                           //农场地方
    /// <summary>
    /// Holds only the most recently created cube during InitTarget; the full set lives in the cube
    /// lists.
    /// </summary>
    private GameObject m_SelectBoxAdditionCubeTarget;           //立体框加法目标物
    private GameObject m_SelectBoxAdditionNumberPanel;          //立体框加法数字砖块
    private GameObject m_SelectBoxAdditionSelectTarget;         //立体框加法可供选择的选项目标物
    /// <summary>
    /// Single instance created in InitBackGround whose named children serve as layout anchors;
    /// ClearALLTarget leaves it alone, so anchors cached on the first test stay valid.
    /// </summary>
    private GameObject m_SelectBoxAdditionFunctionGot;          //立体框加法佳点
    /// <summary>
    /// Text child of the number panel; RefurbishNumPanel writes the chosen count into its TextMesh.
    /// </summary>
    private GameObject m_SelectBoxAdditionNumberPanelText;      //文字组件
    /// <summary>
    /// Box named "0" at index 0 of m_SelectTargetIst; choosing it commits a count of zero.
    /// </summary>
    private GameObject m_SelectBoxAdditionCancelButton;         //取消按钮
    /// <summary>
    /// Created only on levels 2 and 3; on levels 0 and 1 it stays unset and ClearALLTarget's null
    /// check skips it.
    /// </summary>
    private GameObject m_SelectBoxAdditionAddendTextMesh;       //立体框加法加号前的数量数字
    private GameObject m_SelectBoxAdditionAugendTextMesh;       //立体框加法加号后的数量数字
    private GameObject m_SelectBoxAdditionOperatorTextMesh;     // 立体框加法运算符号

    /// <summary>
    /// Created by AddTextMove to hold the still 'Text' children of the three equation texts after
    /// their parents start moving; destroyed by ClearALLTarget.
    /// </summary>
    private GameObject m_EquationGroup;                         //运算式组
    /// <summary>
    /// Parent of every cube, placed at the origin, which is why cube localPosition and position
    /// agree in CentreArrangeTarget.
    /// </summary>
    private GameObject m_SelectBoxAdditionCubeTargetGroup;      //立体框加法目标物组
    /// <summary>
    /// Named "PritGroup". The mouse handlers treat any sender whose parent has this name as a
    /// selectable box, and MoveMachine slides the whole group away.
    /// </summary>
    private GameObject m_SelectBoxAdditionSelectTargetGroup;    //立体框加法可供选择的选项目标物组
    /// <summary>
    /// Shelves are moved here in ClickAndStartAI so they stay behind when their cubes are tweened
    /// away.
    /// </summary>
    private GameObject m_SelectBoxAdditionShelfGroup;           //立体框加法架子组

    /// <summary>
    /// Index 0 is the cancel box and index k is the box named k, so an int parsed from a box name
    /// indexes this list directly.
    /// </summary>
    private List<GameObject> m_SelectTargetIst;                 //可选择物体的清单
    private List<GameObject> m_AddendTargetIst;                 //加法者的清单
    private List<GameObject> m_AugendTargetIst;                 //被加数的清单
    /// <summary>
    /// All addend cubes followed by all augend cubes. Its Count is the correct answer, and
    /// HideUnnecessaryTarget splits it, in this order, into the chosen and leftover lists.
    /// </summary>
    private List<GameObject> m_SumTargetIst;                    //和的清单
    /// <summary>
    /// The first m_buttonNumber cubes of m_SumTargetIst, or all of them when more were chosen;
    /// these fly onto the chosen boxes and ride the conveyor.
    /// </summary>
    private List<GameObject> m_SelectRightIst;                  //正确选中物体中的清单
    /// <summary>
    /// Cubes beyond the chosen count; empty when the choice covers every cube. On an error
    /// InvokeFinish moves them to m_ErrorGoalDot.
    /// </summary>
    private List<GameObject> m_ErrorSelectRightIst;             //错误选中物体中的清单
    /// <summary>
    /// Every shelf created for the current test; ClickAndStartAI reparents them all.
    /// </summary>
    private List<GameObject> m_ShelfIst;                        //架子列表
    /// <summary>
    /// MoveDot children of the addend text, one per addend cube in the same order as
    /// m_AddendTargetIst; filled only on levels 2 and 3.
    /// </summary>
    private List<GameObject> m_AddendDotIst;                    //加法者点的清单(线)
    /// <summary>
    /// MoveDot children of the augend text, one per augend cube; dot i tweens to augend cube i.
    /// </summary>
    private List<GameObject> m_AugendDotIst;                    //被加数点的清单(线)

    /// <summary>
    /// Position of the cancel box and start of the box row; box k sits k × m_targetBorderX to its
    /// right.
    /// </summary>
    private GameObject m_SelectTargetGoalDot;                   //可选择物体目标的佳点
    private GameObject m_AddendGoalDot;                         //加法者目标的佳点
    private GameObject m_AugendGoalDot;                         //被加数目标的佳点
    /// <summary>
    /// Placed by HideUnnecessaryTarget one slot past the last kept box and half a box lower;
    /// leftover cubes and the failure beacon go here.
    /// </summary>
    private GameObject m_ErrorGoalDot;                          //错误选中物体目标的佳点
    /// <summary>
    /// One step right of the row start, over box 1; chosen cubes line up from here.
    /// </summary>
    private GameObject m_RightGoalDot;                          //正确选中物体目标的佳点
    private GameObject m_AddendTextGoalDot;                     //加法者加号前的字体佳点
    private GameObject m_AugendTextGoalDot;                     //立体框加法者加号后的字体佳点

    private VectorLine m_line;                                  //线
    /// <summary>
    /// Lines made by the latest SetLine call; ClearLine empties it before each redraw.
    /// </summary>
    private List<VectorLine> m_listLines;                       //线列表
    /// <summary>
    /// Two-point buffer reused for every line: index 0 is the start and index 1 the end. The
    /// constructor fills both slots so SetLine can assign by index.
    /// </summary>
    private List<Vector2> m_linePos;                            //线的位置

    /// <summary>
    /// While true, Update redraws the lines from the addend text to its moving dots on every frame.
    /// </summary>
    private bool m_IsAddProduceLine;                            //是否为加数产生线
    /// <summary>
    /// While true, Update redraws the lines from the augend text to its moving dots on every frame.
    /// </summary>
    private bool m_IsAugProduceLine;                            //是否为被加数产生线

    private GameObject m_BackGroundPrefab;                      //背景预设体对象
    private GameObject m_BackGround;                            //背景
    /// <summary>
    /// Overlay built from a 'Top' child of the background prefab; stays unset when the prefab has
    /// none.
    /// </summary>
    private GameObject m_BackGroundTop;                         //背景顶部遮挡

    /// <summary>
    /// Order matters here. LoadAssetBundle fills the prefab fields that InitAllfont and
    /// InitBackGround read. InitBackGround sets m_targetBorderY and creates the anchor holder.
    /// InitGameVariables sets the operands and m_tempNum before BuildSectionUI lays everything out.
    /// </summary>
    void Start() {
        //绘画控制台UI
        BuildCommonUI();

        //初始化变量池
        m_currentTest = 0;

        //载入资产
        LoadAssetBundle();

        //初始化结构
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    /// <summary>
    /// Per-frame work while the section isn't blocked: keeps the number panel over the chosen box,
    /// and during the dot animations rebuilds the lines so they follow the tweening dots.
    /// </summary>
    void Update(){
        if (!p_blocked){
            if (m_IsRefurbish) {
                // m_buttonNumber indexes m_SelectTargetIst, and any parsed box name is a valid
                // index into it.
                RefurbishNumPanel(m_buttonNumber);
            }

            if (m_IsAddProduceLine) {
                // SetLine destroys and recreates all lines on each call, so the lines track the
                // dots as iTween moves them; each line starts 0.3 below the text object's
                // position.
                SetLine(m_SelectBoxAdditionAddendTextMesh, m_AddendDotIst, -0.3f, 0);
            }

            if (m_IsAugProduceLine) {
                SetLine(m_SelectBoxAdditionAugendTextMesh, m_AugendDotIst, -0.3f, 0);
            }

            
        }
    }

    /// <summary>
    /// Runs when Unity creates the component, before Start. It only prepares constants and empty
    /// containers, so later methods can append without null checks.
    /// </summary>
    public SelectBoxAdditionLIManager() {
        m_TextOffset = 0.065f;
        m_maxTest = 7;
        m_SelectTargetIst = new List<GameObject>();
        m_AddendTargetIst = new List<GameObject>();
        m_AugendTargetIst = new List<GameObject>();
        m_SumTargetIst = new List<GameObject>();
        m_SelectRightIst = new List<GameObject>();
        m_ErrorSelectRightIst = new List<GameObject>();
        m_ShelfIst = new List<GameObject>();
        m_AddendDotIst = new List<GameObject>();
        m_AugendDotIst = new List<GameObject>();

        m_listLines = new List<VectorLine>();

        // Two zero points give SetLine a buffer it can overwrite by index instead of adding to.
        List<Vector2> list_V2_02 = new List<Vector2>();
        list_V2_02.Add(Vector2.zero);
        list_V2_02.Add(Vector2.zero);
        m_linePos = list_V2_02;
    }

    /// <summary>
    /// Moves the panel horizontally above box Int, keeping its height, and shows Int. For example,
    /// with boxes spaced 1.2 from x = -6.6, Int = 3 puts the panel at x = -3.0 with the text '3'.
    /// </summary>
    void RefurbishNumPanel(int Int) {
        m_SelectBoxAdditionNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int].transform.position.x, m_SelectBoxAdditionNumberPanel.transform.position.y, 0);
        m_SelectBoxAdditionNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
    }

    /// <summary>
    /// Fetches every prefab by name from p_assetBundle; a name not in the bundle leaves its field
    /// null.
    /// </summary>
    protected override void LoadAssetBundle() {
        m_SelectBoxAdditionLITextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionLITextMesh");
        m_GreenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionCubeTargetGround");
        m_SelectBoxAdditionCubeTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionCubeTarget");
        m_SelectBoxAdditionNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionNumberPanel");
        m_SelectBoxAdditionFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionFunctionGot");
        m_SelectBoxAdditionSelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionSelectTarget");
        m_SelectBoxAdditionCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionCancelButton");
        m_SelectBoxAdditionIlluminationPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionIllumination");
        m_SelectBoxAdditionMachinePrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionMachine");
        m_SelectBoxAdditionShelfPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionShelf");

        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_0009");
    }

    /// <summary>
    /// Sets the font and material on the prefab assets themselves, so every instance created
    /// afterwards uses the default Chinese font. This must run before any of these prefabs is
    /// instantiated.
    /// </summary>
    void InitAllfont() {
        //设置预制体字体
        m_SelectBoxAdditionNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectBoxAdditionNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_SelectBoxAdditionLITextMeshPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectBoxAdditionLITextMeshPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_SelectBoxAdditionLITextMeshPrefab.transform.Find("MoveText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectBoxAdditionLITextMeshPrefab.transform.Find("MoveText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Draws all operand pairs up front. For example, on level 2 the addends might come out 3, 1,
    /// 4, 2, … with no value repeated back to back, and each later augend is redrawn until its pair
    /// sums to 5 or less, such as 3+2 or 1+4.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        //根据etst个数生成测试数组
        m_AddendNumbers = new int[m_maxTest];
        m_AugendNumbers = new int[m_maxTest];

        //加数与被加数先随机再判定
        //从1到4随机一个数值以满足每级4个目标（Target）的要求
        bool tempflag01 = false;
        bool tempflag02 = false;
        for (int i = 0; i < m_maxTest; i++){
            tempflag01 = true;
            while (tempflag01)
            {
                // Range with int arguments excludes the upper bound, so this yields 1, 2, 3 or 4.
                m_TempAddendNumber = UnityEngine.Random.Range(1, 5);

                // The first test accepts any draw; later tests reject a repeat of the previous
                // addend and draw again.
                if (i == 0)
                {
                    m_AddendNumbers[i] = m_TempAddendNumber;
                    tempflag01 = false;
                }
                else if (m_AddendNumbers[i - 1] != m_TempAddendNumber)
                {
                    m_AddendNumbers[i] = m_TempAddendNumber;
                    tempflag01 = false;
                }

            }

            tempflag02 = true;
            while (tempflag02)
            {
                // Level 0 fixes the augend at 1; levels 1 to 3 draw from 1..4.
                if (m_currentLevel == 0)
                {
                    m_TempAugendNumber = 1;
                }
                else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3)
                {
                    m_TempAugendNumber = UnityEngine.Random.Range(1, 5);
                }

                // The first pair skips the sum check, so its sum can reach 4 + 4 = 8. A later draw
                // is kept only when addend + augend is at most 5, which on level 0 always passes
                // because the augend is 1.
                if (i == 0)
                {
                    m_AugendNumbers[i] = m_TempAugendNumber;
                    tempflag02 = false;
                }
                else if ((m_AddendNumbers[i] + m_TempAugendNumber) <= 5)
                {
                    m_AugendNumbers[i] = m_TempAugendNumber;
                    tempflag02 = false;
                }
            }
        }

        //选择物体数量基本数值
        if (m_currentLevel == 0)
        {
            // Provisional box count that InitPritAndAllDot reads; InitSelectTarget sets it again
            // per level.
            m_tempNum = 5;
        }
        else if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3)
        {
            m_tempNum = 10;
        }
    }

    #region 更换背景
    /// <summary>
    /// Reuses the scene object named "Background" and copies only BG's sprite onto it; the BG
    /// prefab itself is never instantiated.
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        // When BG has a 'Top' child, a separate overlay is built with sorting order 90, so it
        // draws over sprites with lower orders, and is parented to the background.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;

            // Local y of 6 minus half the overlay's height puts its top edge at y = 6 relative to
            // the background.
            m_BackGroundTop.transform.localPosition = new Vector3(0f, 6f - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0f);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    private void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);

        float temp_PosY = 6f;
        
        // Places the status bar so its StatusBar sprite's top edge is at y = 6; the illumination
        // below follows the same rule.
        p_statusBar.transform.position = new Vector3(0, temp_PosY - p_statusBar.transform.Find("StatusBar").GetComponent<Renderer>().bounds.extents.y, 0);

        m_SelectBoxAdditionIllumination = Instantiate(m_SelectBoxAdditionIlluminationPrefab);
        m_SelectBoxAdditionIllumination.name = "Illumination";
        m_SelectBoxAdditionIllumination.transform.localScale = new Vector3(1f, 1f, 1f);
        m_SelectBoxAdditionIllumination.transform.position = new Vector3(0, temp_PosY - m_SelectBoxAdditionIllumination.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        // Created once per section and kept through every NewTest, since ClearALLTarget doesn't
        // destroy it.
        m_SelectBoxAdditionFunctionGot = Instantiate(m_SelectBoxAdditionFunctionGotPrefab);
        m_SelectBoxAdditionFunctionGot.name = "FunctionGot";
        m_SelectBoxAdditionFunctionGot.transform.position = Vector3.zero;


        m_targetBorderX = 1.2f;
        // The box height comes from the prefab's Idle sprite bounds, while 1.2 is a fixed
        // horizontal step.
        m_targetBorderY = m_SelectBoxAdditionSelectTargetPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.y;
    }
    #endregion

    /// <summary>
    /// Places the layout anchors for the current test. The child lookups run only when
    /// m_currentTest is 0; later tests reuse the cached references, which stay valid because the
    /// holder object is never destroyed.
    /// </summary>
    private void InitPritAndAllDot()
    {
        if (m_currentTest == 0)
        {
            m_ErrorGoalDot= m_SelectBoxAdditionFunctionGot.transform.Find("ErrorGoalDot").gameObject;
            m_SelectTargetGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;

            m_AddendGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AddendGoalDot").gameObject;
            m_AugendGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AugendGoalDot").gameObject;

            m_RightGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("RightGoalDot").gameObject;

            m_AddendTextGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AddendTextGoalDot").gameObject;
            m_AugendTextGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AugendTextGoalDot").gameObject;
        }

        // Starts the row so that m_tempNum + 1 boxes fit: x = -1.2 × (m_tempNum + 1) / 2. For 10
        // boxes that is -6.6, putting the cancel box at -6.6 and box 10 at 5.4; for 5 boxes the
        // row runs from -3.6 to 2.4. The y is half a box above the conveyor.
        m_SelectTargetGoalDot.transform.position = new Vector3(-m_targetBorderX * ((float)m_tempNum + 1) / 2, m_SelectBoxAdditionMachine_Conveyor.transform.position.y + m_targetBorderY / 2, 0);
        m_RightGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, m_SelectTargetGoalDot.transform.position.y, 0);

        // Levels 0 and 1 put the addend block at the upper left and the augend group at the right.
        // Levels 2 and 3 put the addend row low, at box 1's x, and the texts near the centre.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            m_AddendTextGoalDot.transform.position = new Vector3( -3.5f, 3f, 0);
            m_AugendTextGoalDot.transform.position = new Vector3( 3.5f, 3f, 0);
            m_AddendGoalDot.transform.position = new Vector3( -5f, 3f, 0);
            m_AugendGoalDot.transform.position = new Vector3( m_AugendTextGoalDot.transform.position.x, 0.5f, 0);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            m_AddendTextGoalDot.transform.position = new Vector3( -1.5f, 1f, 0);
            m_AugendTextGoalDot.transform.position = new Vector3( 1.5f, 1f, 0);
            m_AddendGoalDot.transform.position = new Vector3( m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, -1.5f, 0);
            m_AugendGoalDot.transform.position = new Vector3( m_AugendTextGoalDot.transform.position.x, -0.5f, 0);
        }
    }

    /// <summary>
    /// Builds every object for one test from the operands at m_currentTest; NewTest calls it again
    /// after ClearALLTarget, so it starts from empty lists. The machine comes first because the
    /// player and anchors are placed relative to the conveyor.
    /// </summary>
    protected override void BuildSectionUI() {
        //绘制传送带
        InitMachine();

        //设置小人对象
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // The player stays hidden until Finish activates it.
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        p_player.transform.position = new Vector3(-7.5f, m_SelectBoxAdditionMachine_Conveyor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.1f, 0);

        //定位佳点
        InitPritAndAllDot();

        //初始化Group
        InitGroup();
        
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            //绘制加数
            InitTarget(m_SelectBoxAdditionCubeTargetPrefab, m_AddendNumbers[m_currentTest], m_AddendGoalDot, m_AddendTargetIst);

            // A single addend cube is only lifted to y = 1.5; two or more are laid out in columns.
            if (m_AddendTargetIst.Count == 1)
            {
                m_AddendTargetIst[0].transform.position = new Vector3(m_AddendTargetIst[0].transform.position.x, 1.5f, 0);
            }
            else
            {
                // Columns of 2 cubes, 3 units apart, each column going down 3 units per cube from
                // the anchor at (-5, 3). For example, 3 cubes end at (-5, 3), (-5, 0) and (-2, 3).
                ArrangeTarget(m_AddendTargetIst, 3, -3, ArrangeType.MoreRowFixedNumVertical, m_AddendNumbers[m_currentTest],2);
            }
            

            //绘制被加数
            InitTarget(m_SelectBoxAdditionCubeTargetPrefab, m_AugendNumbers[m_currentTest], m_AugendGoalDot, m_AugendTargetIst);

            // All augend cubes start on the same anchor, and centring spreads them symmetrically
            // around it; they stay hidden until the dot animation reaches them.
            CentreArrangeTarget(m_AugendTargetIst, m_targetBorderX, false, ArrangeType.CentreArrangeHorizontal);

            for (int i = 0; i < m_AugendTargetIst.Count; i++)
            {
                m_AugendTargetIst[i].SetActive(false);
            }

            //绘制字体
            InitTargetText(ref m_SelectBoxAdditionOperatorTextMesh, new Vector3(m_AugendTextGoalDot.transform.position.x - 0.5f, m_AugendTextGoalDot.transform.position.y + m_TextOffset, 0), "+");
            // On these levels only '+' and the augend number appear as text, half a unit apart;
            // the addend appears only as cubes, so m_AddendDotIst stays empty.
            InitTargetText(ref m_SelectBoxAdditionAugendTextMesh, m_AugendTextGoalDot.transform.position, m_AugendNumbers[m_currentTest], ref m_AugendDotIst);

            //制造可选择的立方体
            InitSelectTarget();

            //制造数字面板
            InitPanel();
            // The panel exists from the start but is shown only once a box is hovered or selected.
            m_SelectBoxAdditionNumberPanel.SetActive(false);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            //绘制加数
            InitTarget(m_SelectBoxAdditionCubeTargetPrefab, m_AddendNumbers[m_currentTest], m_AddendGoalDot, m_AddendTargetIst);
            // Addend cubes form one row stepping 1.2 to the right from the anchor under box 1.
            ArrangeTarget(m_AddendTargetIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);

            //绘制被加数
            InitTarget(m_SelectBoxAdditionCubeTargetPrefab, m_AugendNumbers[m_currentTest], m_AugendGoalDot, m_AugendTargetIst);
            
            CentreArrangeTarget(m_AugendTargetIst, m_targetBorderX , false, ArrangeType.CentreArrangeHorizontal);

            // Both cube groups stay hidden until their dots arrive during the text animation.
            for (int i = 0; i < m_AddendTargetIst.Count; i++)
            {
                m_AddendTargetIst[i].SetActive(false);
            }
            for (int i = 0; i < m_AugendTargetIst.Count; i++)
            {
                m_AugendTargetIst[i].SetActive(false);
            }

            //绘制字体
            InitTargetText(ref m_SelectBoxAdditionAddendTextMesh, m_AddendTextGoalDot.transform.position, m_AddendNumbers[m_currentTest], ref m_AddendDotIst);
            // The '+' sits at x = 0, between the addend text at -1.5 and the augend text at 1.5.
            InitTargetText(ref m_SelectBoxAdditionOperatorTextMesh, new Vector3(0, m_AugendTextGoalDot.transform.position.y + m_TextOffset, 0), "+");
            InitTargetText(ref m_SelectBoxAdditionAugendTextMesh, m_AugendTextGoalDot.transform.position, m_AugendNumbers[m_currentTest], ref m_AugendDotIst);

            //制造可选择的立方体
            InitSelectTarget();

            //制造数字面板
            InitPanel();
            m_SelectBoxAdditionNumberPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Creates fresh parents for each test; ClearALLTarget destroys them with their children, which
    /// removes all cubes, boxes and shelves in a few calls.
    /// </summary>
    private void InitGroup()
    {
        m_SelectBoxAdditionCubeTargetGroup = new GameObject("CubeTargetGroup");
        m_SelectBoxAdditionCubeTargetGroup.transform.position = Vector3.zero;

        m_SelectBoxAdditionSelectTargetGroup =  new GameObject("PritGroup");
        m_SelectBoxAdditionSelectTargetGroup.transform.position = Vector3.zero;

        m_SelectBoxAdditionShelfGroup = new GameObject("ShelfGroup");
        m_SelectBoxAdditionShelfGroup.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Puts the machine at y = -6 plus half the Wheel sprite's height. The conveyor height that
    /// results is read by later layout, so this must run before InitPritAndAllDot.
    /// </summary>
    private void InitMachine() {
        m_SelectBoxAdditionMachine = Instantiate(m_SelectBoxAdditionMachinePrefab);
        m_SelectBoxAdditionMachine.name = "Machine";
        m_SelectBoxAdditionMachine_Wheel = m_SelectBoxAdditionMachine.transform.Find("Wheel").gameObject;
        m_SelectBoxAdditionMachine_Conveyor = m_SelectBoxAdditionMachine.transform.Find("Conveyor").gameObject;
        m_SelectBoxAdditionMachine.transform.position = new Vector3(0, -6f + m_SelectBoxAdditionMachine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
    }
    
    /// <summary>
    /// Creates ProduceNum cubes stacked on one point, each with a shelf child half a unit below it,
    /// and appends them to Ist and then to m_SumTargetIst. Because the addend call runs first,
    /// m_SumTargetIst holds the addend cubes before the augend cubes. Layout is left to the arrange
    /// calls that follow.
    /// </summary>
    private void InitTarget(GameObject ProduceTarget, int ProduceNum, GameObject ProducePosition, List<GameObject> Ist)
    {
        for (int i = 0; i < (ProduceNum); i++)
        {
            //启用小方块
            m_SelectBoxAdditionCubeTarget = Instantiate(ProduceTarget);
            m_SelectBoxAdditionCubeTarget.name = "CubeTarget";
            m_SelectBoxAdditionCubeTarget.transform.parent = m_SelectBoxAdditionCubeTargetGroup.transform;
            m_SelectBoxAdditionCubeTarget.transform.position = ProducePosition.transform.position;
            Ist.Add(m_SelectBoxAdditionCubeTarget);

            //给方块放上一个架子
            m_SelectBoxAdditionShelf = Instantiate(m_SelectBoxAdditionShelfPrefab);
            m_SelectBoxAdditionShelf.transform.parent = m_SelectBoxAdditionCubeTarget.transform;
            m_SelectBoxAdditionShelf.transform.localPosition = new Vector3(0, -0.5f, 0);
            m_ShelfIst.Add(m_SelectBoxAdditionShelf);
        }

        SumTargetList(m_SumTargetIst, Ist);
    }

    /// <summary>
    /// Builds the cancel box plus m_tempNum numbered boxes under PritGroup, each with OnMouseAction
    /// attached, and lays them in one row from the select anchor.
    /// </summary>
    private void InitSelectTarget()
    {
        //取消键生成
        m_SelectBoxAdditionCancelButton = Instantiate(m_SelectBoxAdditionCancelButtonPrefab);
        m_SelectBoxAdditionCancelButton.transform.parent = m_SelectBoxAdditionSelectTargetGroup.transform;
        m_SelectBoxAdditionCancelButton.transform.localPosition = m_SelectTargetGoalDot.transform.position;
        // The mouse handlers parse names with int.Parse, so each box's name must equal its index
        // in m_SelectTargetIst.
        m_SelectBoxAdditionCancelButton.name = "0";
        m_SelectBoxAdditionCancelButton.AddComponent<OnMouseAction>();
        m_SelectTargetIst.Add(m_SelectBoxAdditionCancelButton);

        // Level 3 matches neither branch and keeps the 10 set in InitGameVariables.
        if (m_currentLevel == 0)
        {
            m_tempNum = 5;
        }
        else if (m_currentLevel == 1 || m_currentLevel == 2)
        {
            m_tempNum = 10;
        }

        // Every box starts on the anchor and the row layout spreads them. For example, with 5
        // boxes the cancel box stays at -3.6 and boxes 1..5 go to -2.4 through 2.4.
        for (int i = 0; i < m_tempNum; i++)
        {
            m_SelectBoxAdditionSelectTarget = Instantiate(m_SelectBoxAdditionSelectTargetPrefab);
            m_SelectBoxAdditionSelectTarget.transform.parent = m_SelectBoxAdditionSelectTargetGroup.transform;
            // PritGroup sits at the origin, so setting localPosition to the anchor's world
            // position places the box on the anchor.
            m_SelectBoxAdditionSelectTarget.transform.localPosition = m_SelectTargetGoalDot.transform.position;
            m_SelectBoxAdditionSelectTarget.name = (i + 1).ToString();
            m_SelectBoxAdditionSelectTarget.AddComponent<OnMouseAction>();
            m_SelectTargetIst.Add(m_SelectBoxAdditionSelectTarget);
        }

        ArrangeTarget(m_SelectTargetIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);
    }

    /// <summary>
    /// Places the panel over the cancel box, half a box plus 0.2 above the row, reading '0';
    /// RefurbishNumPanel later changes only its x.
    /// </summary>
    private void InitPanel()
    {
        m_SelectBoxAdditionNumberPanel = Instantiate(m_SelectBoxAdditionNumberPanelPrefab);
        m_SelectBoxAdditionNumberPanel.name = "NumberPanel";
        m_SelectBoxAdditionNumberPanel.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.2f, 0);
        m_SelectBoxAdditionNumberPanelText = m_SelectBoxAdditionNumberPanel.transform.Find("Text").gameObject;
        m_SelectBoxAdditionNumberPanelText.GetComponent<TextMesh>().text = "0";
    }

    
    /// <summary>
    /// Overload for the '+' sign: sets the same string on the still 'Text' child and the animated
    /// 'MoveText' child, and collects no dots.
    /// </summary>
    private void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum)
    {
        TextTarget = Instantiate(m_SelectBoxAdditionLITextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.position = TextPos;
        TextTarget.transform.Find("Text").GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.transform.Find("MoveText").GetComponent<TextMesh>().text = TextNum.ToString();
    }

    /// <summary>
    /// Also collects the prefab's MoveDot children named 0..TextNum-1, one per cube of that
    /// operand. The prefab needs at least TextNum such children, because a missing one makes Find
    /// return null and the .gameObject access throw.
    /// </summary>
    private void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, int TextNum, ref List<GameObject> TextMoveDotIst)
    {
        TextTarget = Instantiate(m_SelectBoxAdditionLITextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.position = TextPos;
        TextTarget.transform.Find("Text").GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.transform.Find("MoveText").GetComponent<TextMesh>().text = TextNum.ToString();
        for (int i = 0; i < TextNum; i++)
        {
            TextMoveDotIst.Add(TextTarget.transform.Find("MoveDot/" + i.ToString()).gameObject);
        }
    }

    /// <summary>
    /// Appends TargetIst to MainIst in order without clearing it first; ClearALLTarget does the
    /// clearing.
    /// </summary>
    private void SumTargetList(List<GameObject> MainIst, List<GameObject> TargetIst)
    {
        for (int i = 0; i < TargetIst.Count; i++)
        {
            MainIst.Add(TargetIst[i]);
        }
    }
    
    /// <summary>
    /// The 4-argument ArrangeTarget handles the OneRow modes, the 6-argument one the MoreRow modes,
    /// and CentreArrangeTarget the Centre modes; each method ignores every other mode.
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

    /// <summary>
    /// Lays the list out in groups of Num. Each group is chained from its first item by
    /// ObjdistanceY along y in the vertical mode, and each group's first item sits ObjdistanceX
    /// along x from the previous group's first. Sum isn't read. An empty list only logs an error.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:

                    // Ceiling division: for example, 5 items with Num 2 give 5 / 2 + 1 = 3 groups.
                    for (int j = 0; j < ((Ist.Count % Num == 0) ? (Ist.Count / Num) : (Ist.Count / Num + 1)); j++)
                    {
                        if (j * Num != 0)
                        {
                            Ist[(j * Num)].transform.position = Ist[(j * Num) - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        // This loop runs on to the end of the list, and later passes re-place the
                        // following groups, so each item keeps the position from its own group's
                        // pass.
                        for (int i = 1 + j*Num; i < (Ist.Count); i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                    }
                    break;

                // Same layout with the axes swapped: items chain along x, and each group's first
                // item steps ObjdistanceY along y.
                case ArrangeType.MoreRowFixedNumHorizontal:

                    for (int j = 0; j < ((Ist.Count % Num == 0) ? (Ist.Count / Num) : (Ist.Count / Num + 1)); j++)
                    {
                        if (j * Num != 0)
                        {
                            Ist[(j * Num)].transform.position = Ist[(j * Num) - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }

                        for (int i = 1 + j*Num; i < (Ist.Count); i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
        
    }

    /// <summary>
    /// Chains each item one step from the one before it, starting from Ist[0]'s current position,
    /// which stays put. For the box row that gives x = -6.6, -5.4, -4.2, … in steps of 1.2.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int i = 1; i < (Ist.Count); i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;

                case ArrangeType.OneRowRandomNumVertical:

                    for (int i = 1; i < (Ist.Count); i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                    }
                    break;
                default:

                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
        
    }

    /// <summary>
    /// Spreads items sharing one position symmetrically around it, moving each relative to where it
    /// is. For example, 4 items with step 1.2 move by -1.8, -0.6, +0.6 and +1.8. With an odd count
    /// the middle item (Count / 2) stays, so 3 items end at -1.2, 0 and +1.2. A single item is left
    /// alone. This class calls it with IsTween false.
    /// </summary>
    private void CentreArrangeTarget(List<GameObject> Ist,float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:

                    if (Ist.Count == 1)
                    {
                        return;
                    }

                    if ((Ist.Count % 2) == 0)
                    {
                        float tempOffsetLeft = Objdistance / 2;

                        // Walks outward from the left-centre item, and the offset grows by one
                        // step for each item.
                        for (int i = (Ist.Count / 2) - 1; i >= 0; i--)
                        {
                            if (i == (Ist.Count / 2) - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[(Ist.Count / 2) - 1], iTween.Hash(
                                                    "x", Ist[(Ist.Count / 2) - 1].transform.position.x - tempOffsetLeft, "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    // Writes localPosition from world coordinates, which gives the
                                    // same result only while the parent adds no offset, as the
                                    // cube group at the origin does.
                                    Ist[(Ist.Count / 2) - 1].transform.localPosition = new Vector3(Ist[(Ist.Count / 2) - 1].transform.position.x - tempOffsetLeft, Ist[(Ist.Count / 2) - 1].transform.position.y, Ist[(Ist.Count / 2) - 1].transform.position.z);
                                }
                                tempOffsetLeft += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash(
                                    "x", Ist[i].transform.position.x - tempOffsetLeft, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - tempOffsetLeft, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                tempOffsetLeft += Objdistance;
                            }
                        }


                        float tempOffsetRight = Objdistance / 2;

                        for (int i = (Ist.Count / 2); i < (Ist.Count); i++)
                        {
                            if (i == (Ist.Count / 2))
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[(Ist.Count / 2)], iTween.Hash(
                                                   "x", Ist[(Ist.Count / 2)].transform.position.x + tempOffsetRight, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[(Ist.Count / 2)].transform.localPosition = new Vector3(Ist[(Ist.Count / 2)].transform.position.x + tempOffsetRight, Ist[(Ist.Count / 2)].transform.position.y, Ist[(Ist.Count / 2)].transform.position.z);
                                }
                                tempOffsetRight += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash(
                                                  "x", Ist[i].transform.position.x + tempOffsetRight, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + tempOffsetRight, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                tempOffsetRight += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        // With an odd count the offsets start at one full step, and the loops skip
                        // index Count / 2, which is left in place as the centre.
                        float tempOffset = Objdistance;
                        for (int i = (Ist.Count / 2) - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash(
                                               "x", transform.position.x - tempOffset, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - tempOffset, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            tempOffset += Objdistance;
                        }

                        float tempOffsetRight = Objdistance;
                        for (int i = (Ist.Count / 2) + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash(
                                              "x", transform.position.x + tempOffsetRight, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + tempOffsetRight, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            tempOffsetRight += Objdistance;
                        }
                    }

                    break;

                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)
                    {
                        return;
                    }

                    if ((Ist.Count % 2) == 0)
                    {
                        float tempOffset = Objdistance / 2;
                        for (int i = (Ist.Count / 2) - 1; i >= 0; i--)
                        {
                            if (i == (Ist.Count / 2) - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[(Ist.Count / 2) - 1], iTween.Hash(
                                                    "y", Ist[(Ist.Count / 2) - 1].transform.position.y - tempOffset, "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[(Ist.Count / 2) - 1].transform.localPosition = new Vector3(Ist[(Ist.Count / 2) - 1].transform.position.x, Ist[(Ist.Count / 2) - 1].transform.position.y - tempOffset, Ist[(Ist.Count / 2) - 1].transform.position.z);
                                }
                                tempOffset += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash(
                                    "y", Ist[i].transform.position.y - tempOffset, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - tempOffset, Ist[i].transform.position.z);
                                }
                                tempOffset += Objdistance;
                            }
                        }

                        float tempOffsetUp = Objdistance / 2;
                        for (int i = (Ist.Count / 2); i < (Ist.Count); i++)
                        {
                            if (i == (Ist.Count / 2))
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[(Ist.Count / 2)], iTween.Hash(
                                                   "y", Ist[(Ist.Count / 2)].transform.position.y + tempOffsetUp, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[(Ist.Count / 2)].transform.localPosition = new Vector3(Ist[(Ist.Count / 2)].transform.position.x, Ist[(Ist.Count / 2)].transform.position.y + tempOffsetUp, Ist[(Ist.Count / 2)].transform.position.z);
                                }
                                tempOffsetUp += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash(
                                                  "y", Ist[i].transform.position.y + tempOffsetUp, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + tempOffsetUp, Ist[i].transform.position.z);
                                }
                                tempOffsetUp += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float tempOffset = Objdistance;
                        for (int i = (Ist.Count / 2) - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash(
                                               "y", transform.position.y - tempOffset, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - tempOffset, Ist[i].transform.position.z);
                            }
                            tempOffset += Objdistance;
                        }

                        float tempOffsetUp = Objdistance;
                        for (int i = (Ist.Count / 2) + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash(
                                              "y", transform.position.y + tempOffsetUp, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + tempOffsetUp, Ist[i].transform.position.z);
                            }
                            tempOffsetUp += Objdistance;
                        }
                    }


                    break;
                default:

                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
        
    }

    /// <summary>
    /// Removes the previous lines, then draws one line from obj's position shifted by excursionObj
    /// in y to each item of objList shifted by excursionList. Each line is 0.05 wide, drawn
    /// relative to this component's transform, in the same blue later applied to the MoveText
    /// children.
    /// </summary>
    private void SetLine(GameObject obj, List<GameObject> objList, float excursionObj, float excursionList)
    {
        ClearLine();
        for (int i = 0; i < objList.Count; i++)
        {
            m_linePos[0] = new Vector2(obj.transform.position.x, obj.transform.position.y + excursionObj);
            m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y + excursionList);

            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = transform;
            m_line.color = new Color32(60, 120, 210, 255);
            m_line.Draw();

            m_listLines.Add(m_line);
        }

        // Sets the canvas named VectorCanvas to world space with sorting order 10 so the lines sit
        // among the world sprites; this runs on every call, which in practice means every frame
        // while a line flag is on.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject tempCanvas = GameObject.Find("VectorCanvas");
            tempCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            tempCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
            tempCanvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }

    /// <summary>
    /// Pairs items by index, drawing from targetList[i] to objList[i]; targetList needs at least as
    /// many items as objList.
    /// </summary>
    private void SetLine(List<GameObject> targetList,List<GameObject> objList, float excursionObj, float excursionList)
    {
        ClearLine();
        for (int i = 0; i < objList.Count; i++)
        {
            m_linePos[0] = new Vector2(targetList[i].transform.position.x, targetList[i].transform.position.y + excursionObj);
            m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y + excursionList);

            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = transform;
            m_line.color = new Color32(60, 120, 210, 255);
            m_line.Draw();

            m_listLines.Add(m_line);
        }

        if (GameObject.Find("VectorCanvas"))
        {
            GameObject tempCanvas = GameObject.Find("VectorCanvas");
            tempCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            tempCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
            tempCanvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }

    /// <summary>
    /// Destroys the tracked lines through Vectrosity and empties the list, so the next SetLine
    /// starts from none; with an empty list the loop body doesn't run.
    /// </summary>
    private void ClearLine()
    {
        for (int i = 0; i < m_listLines.Count; i++)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }

    /// <summary>
    /// Does nothing once a choice is committed. Otherwise it marks the test as not correct and
    /// rebuilds it; m_currentTest is unchanged, so the operands stay the same.
    /// </summary>
    private void RedoCurrentTest() {
        if (!m_duringAnimation) {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }
    #region 鼠标事件
    //行为鼠标响应事件

    #region  鼠标响应方法  iOSMouseActions


    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet flow: 'enter' on a box selects it and 'down' on the confirm button commits.
        // Selecting first resets every box to Idle and then highlights boxes 1..n, so a new choice
        // replaces the old one. The commit reuses m_buttonName from the last selection, because
        // MouseActions doesn't overwrite it for the confirm button.
        switch (eventString)
        {
            case "enter":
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

                    m_buttonNumber = int.Parse(m_buttonName.name);
                    m_IsRefurbish = true;
                    m_SelectBoxAdditionNumberPanel.SetActive(true);
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                    // Boxes 1..n light up, so choosing box 3 highlights boxes 1, 2 and 3; choosing
                    // the cancel box (0) highlights none and the panel reads 0.
                    for (int i = 1; i <= m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                    }
                    ChangeiOSConfirmButton(true);
                }
                break;

            case "down":
                if (sender == p_iOSConfirmButton)
                {
                    m_IsRefurbish = true;
                    m_SelectBoxAdditionNumberPanel.SetActive(true);
                    // Fades the panel's alpha to 0 over half a second while Update keeps it over
                    // the chosen box.
                    iTween.ColorTo(m_SelectBoxAdditionNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                    for (int i = 1; i <= m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                    }

                    // Order matters: HideUnnecessaryTarget locks input and fills the chosen and
                    // leftover lists before ClickEventInvoke starts the animation chain that reads
                    // them.
                    HideUnnecessaryTarget();
                    ClickEventInvoke();
                    ChangeiOSConfirmButton(false);
                }
                break;
        }
    }
    /// <summary>
    /// Routes pointer events. Nothing happens while a commit is animating, or when the base handler
    /// leaves the section blocked. The redo button rebuilds the test, status-bar children go no
    /// further, and every other sender except the confirm button becomes m_buttonName. Tablets use
    /// iOSMouseActions; other devices use the hover-and-click flow below.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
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

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Keeping the confirm button out of m_buttonName preserves the selected box for the tablet
        // commit.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
            return;
        }

        #region  手机相关操作
        // Phone flow: 'enter' previews a box, 'exit' clears the preview, and 'down' commits that
        // box directly with no confirm step.
        switch (eventString)
        {
            case "enter":
                if (m_buttonName.transform.parent.name == "PritGroup")
                {
                    m_buttonNumber = int.Parse(m_buttonName.name);
                    m_IsRefurbish = true;
                    m_SelectBoxAdditionNumberPanel.SetActive(true);
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                    for (int i = 1; i <= m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                    }
                }
                break;

            case "exit":
                if (m_buttonName.transform.parent.name == "PritGroup") {
                    // Sends the panel back over the cancel box reading 0, then hides it and resets
                    // every box to Idle.
                    RefurbishNumPanel(0);
                    m_IsRefurbish = false;
                    m_SelectBoxAdditionNumberPanel.SetActive(false);
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                    m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
                    for(int i = 0; i < m_SelectTargetIst.Count; i++) {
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
                    m_SelectBoxAdditionNumberPanel.SetActive(true);
                    iTween.ColorTo(m_SelectBoxAdditionNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                    // Re-parses the same name, which equals m_buttonNumber set a few lines above.
                    for (int i = 1; i <= (int.Parse(m_buttonName.name)); i++)
                    {                     
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                    }

                    HideUnnecessaryTarget();
                    ClickEventInvoke();
                }
                break;
        }
        #endregion
    }
    #endregion

    #endregion

    /// <summary>
    /// Levels 0 and 1 animate only the augend dots, since the addend cubes are already visible;
    /// levels 2 and 3 animate the whole equation, addend first.
    /// </summary>
    private void ClickEventInvoke()
    {
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            AugSetLineDotMove();
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            AddTextMove();
        }
    }

    /// <summary>
    /// Commits the choice: locks input, then splits m_SumTargetIst into chosen and leftover cubes
    /// by m_buttonNumber. For example, with 2 + 3 cubes and box 3 chosen, the first 3 cubes (both
    /// addend cubes and one augend cube) are chosen and the last 2 are leftovers.
    /// </summary>
    private void HideUnnecessaryTarget()
    {
        m_duringAnimation = true;

        m_SelectTargetIst[0].gameObject.SetActive(false);
        // Keeps boxes 1..n visible and hides the cancel box and every box after n.
        for (int i = m_buttonNumber + 1; i < m_SelectTargetIst.Count; i++)
        {
            m_SelectTargetIst[i].SetActive(false);
        }

        if (m_buttonNumber < m_SumTargetIst.Count)
        {
            for (int i = 0; i < m_buttonNumber; i++)
            {
                m_SelectRightIst.Add(m_SumTargetIst[i]);
            }

            for (int i = m_buttonNumber; i < m_SumTargetIst.Count; i++)
            {
                m_ErrorSelectRightIst.Add(m_SumTargetIst[i]);
            }

            // The error spot is one slot past the kept boxes: for n = 3 it sits at the row start +
            // 4 × 1.2, half a box lower. With n = 0 that is the slot of box 1.
            m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SelectRightIst.Count + 1) * m_targetBorderX, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2, 0);
        }
        else
        {
            for (int i = 0; i < m_SumTargetIst.Count; i++)
            {
                m_SelectRightIst.Add(m_SumTargetIst[i]);              
            }
            // When the choice is at least the total, every cube is chosen and the error spot goes
            // one slot past the total, e.g. slot 6 for 5 cubes.
            m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SumTargetIst.Count + 1) * m_targetBorderX, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2, 0);
        }
    }

    /// <summary>
    /// Coroutine: waits half a second, then tweens item i to i steps from the target over 1 second,
    /// along y by box height when Vertical, otherwise along x.
    /// </summary>
    private IEnumerator MoveTargetRightList(List<GameObject> Ist, GameObject to,bool Vertical)
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Ist.Count; i++)
        {
            if (Vertical)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y + i * m_targetBorderY, "time", 1));
            }
            else
            {
                // The extra 0.67 lifts the cubes above the boxes; from m_RightGoalDot, cube i
                // lands over box i + 1.
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i * m_targetBorderX, "y", to.transform.position.y + 0.67f, "time", 1));
            }
        }
    }

    /// <summary>
    /// Like MoveTargetRightList but waits 1 second and adds no lift, so leftover cubes line up
    /// level with the error spot.
    /// </summary>
    private IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to, bool Vertical)
    {
        yield return new WaitForSeconds(1f);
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

    /// <summary>
    /// Levels 0 and 1: colours the '+' and augend MoveText blue, turns on the per-frame lines from
    /// the augend text, and tweens each dot to the top of its augend cube after half a second, over
    /// 1 second.
    /// </summary>
    private void AugSetLineDotMove()
    {
        m_SelectBoxAdditionOperatorTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);
        m_SelectBoxAdditionAugendTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);

        m_IsAugProduceLine = true;

        for (int i = 0; i < m_AugendTargetIst.Count; i++)
        {
            // Only the last dot's tween carries the completion callback. All dots share the same
            // delay and duration, so it fires as the group arrives. Both lists come from the same
            // operand, so the indices line up.
            if (i == m_AugendTargetIst.Count - 1)
            {
                iTween.MoveTo(m_AugendDotIst[i], iTween.Hash(
                    "Position", new Vector3(m_AugendTargetIst[i].transform.position.x, m_AugendTargetIst[i].transform.position.y + m_targetBorderY / 2, 0), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowAugendTarget", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_AugendDotIst[i], iTween.Hash(
                    "Position", new Vector3(m_AugendTargetIst[i].transform.position.x, m_AugendTargetIst[i].transform.position.y + m_targetBorderY / 2, 0), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }


    }

    /// <summary>
    /// iTween completion target: reveals the augend cubes as the dots reach them, then after half a
    /// second InvokeAI ends the line drawing.
    /// </summary>
    private void ShowAugendTarget()
    {
        for (int i = 0; i < m_AugendTargetIst.Count; i++)
        {
            m_AugendTargetIst[i].SetActive(true);
        }

        Invoke("InvokeAI", 0.5f);
    }

    /// <summary>
    /// Stops the line redraw before clearing, since Update would otherwise rebuild the lines on the
    /// next frame. It fades both texts to alpha 0.2, records correctness and moves on to the shared
    /// result steps.
    /// </summary>
    private void InvokeAI()
    {
        m_IsAugProduceLine = false;

        ClearLine();
        iTween.ColorTo(m_SelectBoxAdditionOperatorTextMesh.transform.gameObject, iTween.Hash("a", 0.2f, "time", 1f));
        iTween.ColorTo(m_SelectBoxAdditionAugendTextMesh.transform.gameObject, iTween.Hash("a", 0.2f, "time", 1f));

        // Correct only when the chosen count equals every cube, addend and augend together; for
        // example, 2 + 3 cubes need box 5.
        m_currentTestIsCorrect = (m_SumTargetIst.Count == m_buttonNumber) ? true : false;

        ClickAndStartAI();
    }

    /// <summary>
    /// Levels 2 and 3: moves the addend text above the centre of the addend row, at x = anchor + (n
    /// / 2 - 0.5) × 1.2. For n = 3 that is anchor + 1.2, over the middle cube; for n = 2 it is
    /// anchor + 0.6, between the two cubes.
    /// </summary>
    private void AddTextMove()
    {
        m_EquationGroup = new GameObject("EquationGroup");
        //创建一个组，统合选中后所有字符串
        m_SelectBoxAdditionAddendTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
        m_SelectBoxAdditionOperatorTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
        m_SelectBoxAdditionAugendTextMesh.transform.Find("Text").parent = m_EquationGroup.transform;
        
        //颜色区分
        m_SelectBoxAdditionAddendTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);
        m_SelectBoxAdditionOperatorTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);
        m_SelectBoxAdditionAugendTextMesh.transform.Find("MoveText").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);

        //文字向左移动
        iTween.MoveTo(m_SelectBoxAdditionAddendTextMesh, iTween.Hash(
                "position", new Vector3(m_AddendGoalDot.transform.position.x + (m_AddendNumbers[m_currentTest] / 2f - 0.5f) * m_targetBorderX, 1f, 0f), 
                "time", 0.5f, 
                "delay", 0.5f, 
                "easetype", iTween.EaseType.linear, 
                "oncomplete", "ProduceAddendTarget", 
                "oncompletetarget", this.gameObject));
    }

    #region 加法拼合关卡，显示文字移动方式

    /// <summary>
    /// Turns on the addend lines and tweens each addend dot to the top of its cube; the last tween
    /// calls ShowProduceAddendTarget.
    /// </summary>
    private void ProduceAddendTarget()
    {
        m_IsAddProduceLine = true;

        for (int i = 0; i < m_AddendTargetIst.Count; i++)
        {
            if (i == m_AddendTargetIst.Count - 1)
            {
                iTween.MoveTo(m_AddendDotIst[i], iTween.Hash(
                    "Position", new Vector3(m_AddendTargetIst[i].transform.position.x, m_AddendTargetIst[i].transform.position.y + m_targetBorderY / 2, 0), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowProduceAddendTarget", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_AddendDotIst[i], iTween.Hash(
                    "Position", new Vector3(m_AddendTargetIst[i].transform.position.x, m_AddendTargetIst[i].transform.position.y + m_targetBorderY / 2, 0), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }


    }

    /// <summary>
    /// Reveals the addend cubes and, after half a second, continues with the augend text.
    /// </summary>
    private void ShowProduceAddendTarget()
    {
        for (int i = 0; i < m_AddendTargetIst.Count; i++)
        {
            m_AddendTargetIst[i].SetActive(true);
        }

        Invoke("InvokeAugTextMove", 0.5f);
    }

    /// <summary>
    /// Stops the addend lines and fades the moved addend text to alpha 0; its still 'Text' copy now
    /// belongs to EquationGroup and isn't faded. It then moves the augend text over the augend
    /// group's centre, since those cubes were centred on the same anchor x.
    /// </summary>
    private void InvokeAugTextMove()
    {
        m_IsAddProduceLine = false;

        ClearLine();

        iTween.ColorTo(m_SelectBoxAdditionAddendTextMesh.transform.gameObject, iTween.Hash("a", 0, "time", 1f));

        iTween.MoveTo(m_SelectBoxAdditionAugendTextMesh, iTween.Hash(
                "position", new Vector3(m_AugendGoalDot.transform.position.x, 1f, 0), 
                "time", 0.5f,
                "delay", 0.5f, 
                "easetype", iTween.EaseType.linear,
                "oncomplete", "ProduceAugendTarget",
                "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Same as ProduceAddendTarget for the augend dots, but each move takes half a second instead
    /// of one.
    /// </summary>
    private void ProduceAugendTarget()
    {
        m_IsAugProduceLine = true;

        for (int i = 0; i < m_AugendTargetIst.Count; i++)
        {
            if (i == m_AugendTargetIst.Count - 1)
            {
                iTween.MoveTo(m_AugendDotIst[i], iTween.Hash(
                    "Position", new Vector3(m_AugendTargetIst[i].transform.position.x, m_AugendTargetIst[i].transform.position.y + m_targetBorderY / 2, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ShowProduceAugendTarget", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_AugendDotIst[i], iTween.Hash(
                    "Position", new Vector3(m_AugendTargetIst[i].transform.position.x, m_AugendTargetIst[i].transform.position.y + m_targetBorderY / 2, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }


    }

    /// <summary>
    /// Reveals the augend cubes and, after half a second, continues with the '+' text.
    /// </summary>
    private void ShowProduceAugendTarget()
    {
        for (int i = 0; i < m_AugendTargetIst.Count; i++)
        {
            m_AugendTargetIst[i].SetActive(true);
        }

        Invoke("InvokeOperatorTextMove", 0.5f);
    }

    /// <summary>
    /// Ends the augend lines and fades that text, then puts '+' half a step left of the first
    /// augend cube and half a box above it.
    /// </summary>
    private void InvokeOperatorTextMove()
    {
        m_IsAugProduceLine = false;
        ClearLine();
        iTween.ColorTo(m_SelectBoxAdditionAugendTextMesh.transform.gameObject, iTween.Hash("a", 0, "time", 1f));

        iTween.MoveTo(m_SelectBoxAdditionOperatorTextMesh, iTween.Hash(
                "position", new Vector3(m_AugendTargetIst[0].transform.position.x - m_targetBorderX / 2, m_AugendTargetIst[0].transform.position.y + m_targetBorderY / 2, 0), 
                "time", 0.5f,
                "delay", 0.5f,
                "easetype", iTween.EaseType.linear, 
                "oncomplete", "Merge",
                "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Closes the gap between the groups. For example, with 2 addend cubes at anchor x0 and 3
    /// augend cubes, '+' goes to x0 + 1.8 and the augend cubes to x0 + 2.4, 3.6 and 4.8, continuing
    /// the addend row; only x changes. The '+' tween's completion calls EndInvoke.
    /// </summary>
    private void Merge()
    {
        iTween.MoveTo(m_SelectBoxAdditionOperatorTextMesh, iTween.Hash(
                "x", m_AddendGoalDot.transform.position.x + (m_AddendNumbers[m_currentTest] - 0.5f) * m_targetBorderX,
                "time", 0.5f,
                "delay", 0.5f,
                "easetype", iTween.EaseType.linear,
                "oncomplete", "EndInvoke",
                "oncompletetarget", this.gameObject));

        for (int i = 0; i < m_AugendTargetIst.Count; i++)
        {
            iTween.MoveTo(m_AugendTargetIst[i], iTween.Hash(
                "x", m_AddendGoalDot.transform.position.x + (m_AddendNumbers[m_currentTest] + i) * m_targetBorderX,
                "time", 0.5f,
                "delay", 0.5f,
                "easetype", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Fades '+', records correctness as in InvokeAI, and hands over to the shared result steps.
    /// </summary>
    private void EndInvoke()
    {
        iTween.ColorTo(m_SelectBoxAdditionOperatorTextMesh, iTween.Hash("a", 0, "time", 1f));
        m_currentTestIsCorrect = (m_SumTargetIst.Count == m_buttonNumber) ? true : false;

        ClickAndStartAI();
    }

    #endregion

    //判定
    #region 共有的判定方法
    /// <summary>
    /// 立体框加法中点击相应数字后的操作判定
    /// </summary>
    private void ClickAndStartAI()
    {
        // Shelves move into their own group before any cube is tweened, so they stay in place as
        // the cubes leave; sorting order 2 sets their draw order.
        for (int i = 0; i < m_ShelfIst.Count; i++)
        {
            m_ShelfIst[i].transform.parent = m_SelectBoxAdditionShelfGroup.transform;
            m_ShelfIst[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
        }

        // A count of 0 skips moving cubes onto boxes; all cubes are leftovers, so InvokeFinish
        // sends every one to the error spot.
        if (m_buttonNumber == 0)
        {
            m_IsError = true;

            Invoke("InvokeFinish", 0.5f);
        }
        else
        {
            StartCoroutine(MoveTargetRightList(m_SelectRightIst, m_RightGoalDot, false));
            // The 2-second wait covers the coroutine's half-second delay and 1-second move before
            // judging.
            Invoke("JudgeResult", 2f);
        }
    }
    
    /// <summary>
    /// Too few chosen: mark the error, then run the conveyor. Exact: run the conveyor. Too many:
    /// skip the conveyor and finish at once. Correctness was already recorded before this point.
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
            InvokeFinish();
        }
    }

    /// <summary>
    /// Slides the conveyor, each chosen cube and the box group 15 units right at speed 4, about
    /// 3.75 seconds. The cubes aren't children of the box group, so they move separately; only the
    /// group's tween calls InvokeFinish.
    /// </summary>
    private void MoveMachine()
    {
        iTween.MoveBy(m_SelectBoxAdditionMachine_Conveyor, iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.linear));

        for (int i = 0; i < m_SelectRightIst.Count; i++)
        {
            iTween.MoveBy(m_SelectRightIst[i], iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.linear));
        }

        iTween.MoveBy(m_SelectBoxAdditionSelectTargetGroup, iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// With leftovers to show, moves them to the error spot (after the coroutine's 1-second wait)
    /// and finishes after 2 seconds; otherwise it finishes after half a second.
    /// </summary>
    private void InvokeFinish()
    {
        if (m_IsError)
        {
            StartCoroutine(MoveTargetList(m_ErrorSelectRightIst, m_ErrorGoalDot, false));
            Invoke("Finish", 2f);
        }
        else
        {
            Invoke("Finish", 0.5f);
        }
    }

    /// <summary>
    /// Shows the player and reports the result. For example, the third correct answer makes
    /// m_currentTest 3 and the progress 3 / 7 ≈ 0.43.
    /// </summary>
    private void Finish() {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect) {
            m_currentTest += 1;
            float _progress = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(_progress);
        }
        else
        {
            UpdatePlayerOnFailure();

            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// With leftovers, the beacon marks the error spot. Otherwise, when more boxes than cubes were
    /// chosen, it marks one unit right of the cancel box, close to box 1 at 1.2.
    /// </summary>
    private void FailedEffect()
    {
        if (m_IsError)
        {
            p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
        }
        else
        {
            p_beaconMiddle.transform.position = m_SelectTargetGoalDot.transform.position + new Vector3(1, 0, 0);
        }
    }
    #endregion

    /// <summary>
    /// Destroys every per-test object and empties every list. BuildSectionUI only appends, so
    /// without this the cubes of two tests would mix in m_SumTargetIst and change the answer. The
    /// machine is recreated too, since MoveMachine may have slid its conveyor away. The anchor
    /// holder, illumination and background stay.
    /// </summary>
    private void ClearALLTarget()
    {
        if (m_SelectBoxAdditionCubeTargetGroup != null)
        {
            Destroy(m_SelectBoxAdditionCubeTargetGroup);
        }

        if (m_SelectBoxAdditionSelectTargetGroup != null)
        {
            Destroy(m_SelectBoxAdditionSelectTargetGroup);
        }

        if (m_SelectBoxAdditionNumberPanel != null)
        {
            Destroy(m_SelectBoxAdditionNumberPanel);
        }

        if (m_SelectBoxAdditionOperatorTextMesh != null)
        {
            Destroy(m_SelectBoxAdditionOperatorTextMesh);
        }

        if (m_SelectBoxAdditionAugendTextMesh != null)
        {
            Destroy(m_SelectBoxAdditionAugendTextMesh);
        }

        if (m_SelectBoxAdditionAddendTextMesh != null)
        {
            Destroy(m_SelectBoxAdditionAddendTextMesh);
        }

        if (m_EquationGroup != null)
        {
            Destroy(m_EquationGroup);
        }

        if (m_SelectBoxAdditionMachine != null)
        {
            Destroy(m_SelectBoxAdditionMachine);
        }
        if (m_SelectBoxAdditionShelfGroup != null)
        {
            Destroy(m_SelectBoxAdditionShelfGroup);
        }
        
        // These lists still reference objects destroyed with their groups; clearing drops those
        // references before the next build appends.
        m_AddendDotIst.Clear();
        m_AugendDotIst.Clear();
        m_SelectTargetIst.Clear();
        m_AddendTargetIst.Clear();
        m_AugendTargetIst.Clear();
        m_SumTargetIst.Clear();
        m_SelectRightIst.Clear();
        m_ErrorSelectRightIst.Clear();
        m_ShelfIst.Clear();

        ClearLine();
    }

    /// <summary>
    /// Clears the scene, resets the choice and every animation flag, then rebuilds using the
    /// operands at m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        
        m_IsRefurbish = false;
        // Re-enables input that HideUnnecessaryTarget locked.
        m_duringAnimation = false;

        m_buttonNumber = 0;

        m_IsAddProduceLine = false;
        m_IsAugProduceLine = false;

        m_IsError = false;

        BuildSectionUI();
    }


}
