/*
 * Runs one addition exercise. Each of seven tests spawns two columns of cubes whose counts are the
 * two numbers to add, a row of numbered buttons on a conveyor, and a floating panel showing the
 * number under the pointer. Start loads the prefabs, works out every test's number pair in advance
 * and builds the first scene; NewTest tears the per-test objects down and rebuilds them from the
 * same arrays, indexed by m_currentTest. Committing a choice hides the unused buttons and splits
 * the cubes into those that fit on the chosen buttons and leftovers. It then starts a timed chain:
 * ClickAndStartAI, JudgeResult, MoveMachine, InvokeFinish, Finish. The answer counts as correct
 * only when the chosen number equals the total cube count, and m_duringAnimation blocks input from
 * the commit until NewTest clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectBoxAdditionManager : SectionManager
{
    #region variables


    /// <summary>
    /// Number of tests in the section; it sizes both number arrays and is the denominator of the
    /// progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 7;

    #region private
    /// <summary>
    /// Last button the pointer acted on, with the confirm button excluded; despite the name it
    /// holds the GameObject, whose name is the button's number.
    /// </summary>
    GameObject m_buttonName;

    /// <summary>
    /// Number the player picked, parsed from the button's name; it doubles as an index into
    /// m_SelectTargetIst, because button k sits at index k.
    /// </summary>
    private int m_buttonNumber;

    /// <summary>
    /// Horizontal spacing between neighbouring buttons and between cubes placed in a row, fixed at
    /// 1.2 in InitBackGround.
    /// </summary>
    private float m_targetBorderX;
    /// <summary>
    /// Height of a button's Idle sprite, measured from the prefab in InitBackGround; it sets the
    /// vertical gaps between the conveyor, the button row and the panel.
    /// </summary>
    private float m_targetBorderY;
    /// <summary>
    /// Layout modes for ArrangeTarget; the OneRow modes go through the four-argument overload and
    /// the MoreRow modes through the overload that takes a per-line count.
    /// </summary>
    private enum ArrangeType
    {
        OneRowRandomNumHorizontal,
        OneRowRandomNumVertical,
        MoreRowFixedNumHorizontal,
        MoreRowFixedNumVertical
    }

    /// <summary>
    /// Cube counts per test, filled once in InitGameVariables and read with m_currentTest, so a
    /// redo rebuilds exactly the same sum.
    /// </summary>
    private int[] m_AddendNumbers;
    private int[] m_AugendNumbers;

    /// <summary>
    /// Scratch values for the random draws in InitGameVariables.
    /// </summary>
    private int m_TempAddendNumber;
    private int m_TempAugendNumber;
    /// <summary>
    /// Number of numbered buttons for the current level: 5 on level 0, 10 on levels 1 and 2.
    /// </summary>
    private int m_tempNum;

    /// <summary>
    /// Level read from GameController at start; it picks the number ranges, the button count and
    /// where the button row begins.
    /// </summary>
    private int m_currentLevel;

    private int m_currentTest;
    /// <summary>
    /// Set at commit time when the chosen number equals the total cube count; Finish branches on
    /// it.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True from HideUnnecessaryTarget until NewTest; while it is set, MouseActions returns before
    /// doing anything.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// While true, Update keeps the number panel over the chosen button every frame.
    /// </summary>
    private bool m_IsRefurbish;
    /// <summary>
    /// True when some cubes are left without a button, that is when the choice is 0 or below the
    /// total; InvokeFinish then moves the leftovers, and FailedEffect puts the beacon on them.
    /// </summary>
    private bool m_IsError;





    #endregion

    #region 对象
    #region prefab
    /// <summary>
    /// Prefabs filled by LoadAssetBundle; of these, only the number panel prefab is altered (its
    /// font) before being instantiated.
    /// </summary>
    private GameObject m_GreenGroundPrefab;
    private GameObject m_SelectBoxAdditionCubeTargetPrefab;
    private GameObject m_SelectBoxAdditionNumberPanelPrefab;
    private GameObject m_SelectBoxAdditionFunctionGotPrefab;
    private GameObject m_SelectBoxAdditionSelectTargetPrefab;
    private GameObject m_SelectBoxAdditionCancelButtonPrefab;
    private GameObject m_SelectBoxAdditionMachinePrefab;
    private GameObject m_SelectBoxAdditionIlluminationPrefab;
    private GameObject m_SelectBoxAdditionShelfPrefab;
    #endregion

    #region
    private GameObject m_SelectBoxAdditionShelf;
    private GameObject m_SelectBoxAdditionIllumination;
    private GameObject m_SelectBoxAdditionMachine;
    /// <summary>
    /// Conveyor child of the machine; its y is the reference height for the player, the button row
    /// and the goal dots.
    /// </summary>
    private GameObject m_SelectBoxAdditionMachine_Wheel;
    private GameObject m_SelectBoxAdditionMachine_Conveyor;
    private GameObject m_GreenGround;
    /// <summary>
    /// Hold the most recently spawned cube, shelf or button; the spawn loops overwrite them on
    /// every iteration.
    /// </summary>
    private GameObject m_SelectBoxAdditionCubeTarget;
    private GameObject m_SelectBoxAdditionNumberPanel;
    private GameObject m_SelectBoxAdditionSelectTarget;
    private GameObject m_SelectBoxAdditionFunctionGot;

    /// <summary>
    /// Text child of the panel, cached so RefurbishNumPanel can rewrite it every frame without a
    /// lookup.
    /// </summary>
    private GameObject m_SelectBoxAdditionNumberPanelText;

    private GameObject m_SelectBoxAdditionCancelButton;
    /// <summary>
    /// Empty containers created at the origin for each build; destroying them in ClearALLTarget
    /// removes every cube, button and detached shelf with them.
    /// </summary>
    private GameObject m_SelectBoxAdditionCubeTargetGroup;
    private GameObject m_SelectBoxAdditionSelectTargetGroup;
    private GameObject m_SelectBoxAdditionShelfGroup;

    /// <summary>
    /// Marker objects under FunctionGot; they are looked up on the first test and repositioned on
    /// every build.
    /// </summary>
    private GameObject m_SelectTargetGoalDot;
    private GameObject m_AddendGoalDot;
    private GameObject m_AugendGoalDot;
    private GameObject m_ErrorGoalDot;
    private GameObject m_RightGoalDot;

    #endregion



    #region List
    /// <summary>
    /// Cancel button at index 0, followed by buttons 1 to m_tempNum, so each button's index equals
    /// the number in its name.
    /// </summary>
    private List<GameObject> m_SelectTargetIst = new List<GameObject>();
    private List<GameObject> m_AddendTargetIst = new List<GameObject>();
    private List<GameObject> m_AugendTargetIst = new List<GameObject>();
    /// <summary>
    /// Every cube, with the addend cubes first and then the augend cubes; its Count is the correct
    /// answer.
    /// </summary>
    private List<GameObject> m_SumTargetIst = new List<GameObject>();
    /// <summary>
    /// The first min(chosen, total) cubes, which move onto the chosen buttons.
    /// </summary>
    private List<GameObject> m_SelectRightIst = new List<GameObject>();
    /// <summary>
    /// Cubes beyond the chosen number, which InvokeFinish lines up at m_ErrorGoalDot.
    /// </summary>
    private List<GameObject> m_ErrorSelectRightIst = new List<GameObject>();
    /// <summary>
    /// Shelves spawned as children of the cubes; ClickAndStartAI detaches them so they stay in
    /// place when the cubes move.
    /// </summary>
    private List<GameObject> m_ShelfIst = new List<GameObject>();
    #endregion
    #region
    /// <summary>
    /// Background prefab; its sprite and optional Top child are copied onto the scene's Background
    /// object.
    /// </summary>
    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;
    #endregion
    #endregion

    #endregion
    void Start()
    {

        BuildCommonUI();
        // m_currentTest must be 0 before BuildSectionUI runs, so that InitPritAndAllDot caches the
        // goal dots and the first number pair is used.
        m_currentTest = 0;
        // Prefabs must be loaded before InitAllfont patches the panel prefab and before anything
        // is instantiated.
        LoadAssetBundle();
        InitAllfont();
        // InitBackGround creates FunctionGot and measures m_targetBorderY, and InitGameVariables
        // fills the arrays; BuildSectionUI needs both.
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }
    void Update()
    {
        // The panel follows the chosen button only while the section is not blocked.
        if (!p_blocked)
        {
            if (m_IsRefurbish)
            {
                // m_buttonNumber must be a valid index into m_SelectTargetIst; it is only set from
                // the names of existing buttons.
                RefurbishNumPanel(m_buttonNumber);
            }


        }


    }
    void RefurbishNumPanel(int Int)
    {
        // Only x follows the button; the panel keeps the height set in InitPanel.
        m_SelectBoxAdditionNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int].transform.position.x, m_SelectBoxAdditionNumberPanel.transform.position.y, 0);
        m_SelectBoxAdditionNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
    }

    /// <summary>
    /// Loads every prefab this section instantiates from the shared asset bundle, looking each one
    /// up by its asset name.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_GreenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("SelectBoxAdditionCubeTargetGround");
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

    /// <summary>
    /// Changes the prefab itself, so every panel later made in InitPanel gets the font; the
    /// renderer's material is set to the font's own material so the TextMesh glyphs draw from the
    /// matching texture.
    /// </summary>
    private void InitAllfont()
    {
        m_SelectBoxAdditionNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectBoxAdditionNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    protected override void InitGameVariables()
    {
        // Generates all seven number pairs in advance. Range with int arguments excludes its upper
        // bound, so on levels 0 and 1 the addend is 1 to 4, and on level 2 it is 3 to 6.
        m_currentLevel = GameController.Instance.currentLevel;
        
      
        m_AddendNumbers = new int[m_maxTest];
        m_AugendNumbers = new int[m_maxTest];


        bool isaddend = false;


        bool isaugend = false;

        for (int i = 0; i < m_maxTest; i++)
        {
            isaddend = true;

            while (isaddend)
            {
                if (m_currentLevel == 0 || m_currentLevel == 1)
                {
                    m_TempAddendNumber = UnityEngine.Random.Range(1, 5);
                }
                else if (m_currentLevel == 2)
                {
                    m_TempAddendNumber = UnityEngine.Random.Range(3, 7);
                }

                // The first test takes its first draw; each later test redraws until its addend
                // differs from the previous test's, so two consecutive tests never share an
                // addend.
                if (i == 0)
                {

                    m_AddendNumbers[i] = m_TempAddendNumber;
                    isaddend = false;
                }
                else if (m_AddendNumbers[i - 1] != m_TempAddendNumber)
                {
                    m_AddendNumbers[i] = m_TempAddendNumber;
                    isaddend = false;
                }

            }
            isaugend = true;

            while (isaugend)
            {
                if (m_currentLevel == 0 || m_currentLevel == 1)
                {
                    // The exclusive upper bound 5 - addend + 1 caps the augend at 5 - addend, so
                    // the sum never exceeds 5. For example, addend 3 gives Range(1, 3), which
                    // yields 1 or 2, and the check below then accepts every draw.
                    m_TempAugendNumber = UnityEngine.Random.Range(1, 5 - m_AddendNumbers[i] + 1);
                    if (i == 0)
                    {
                        m_AugendNumbers[i] = m_TempAugendNumber;
                        isaugend = false;
                    }
                    else if (m_AddendNumbers[i] + m_TempAugendNumber <= 5)
                    {
                        m_AugendNumbers[i] = m_TempAugendNumber;
                        isaugend = false;
                    }

                }
                else if (m_currentLevel == 2)
                {
                    // On level 2 the augend is 1 to 4, so raw sums range from 4 to 10.
                    m_TempAugendNumber = UnityEngine.Random.Range(1, 5);
                    if (i == 0)
                    {
                        m_AugendNumbers[i] = m_TempAugendNumber;
                        isaugend = false;
                    }
                    else if (m_AddendNumbers[i] + m_TempAugendNumber <= 10 && m_AddendNumbers[i] + m_TempAugendNumber >= 5)
                    {

                        m_AugendNumbers[i] = m_TempAugendNumber;
                        isaugend = false;
                    }


                }



            }



        }

    }

    /// <summary>
    /// Copies BG's sprite onto the scene object named Background at sorting order 0. If BG has a
    /// Top child, that sprite is added as a child at order 90, so it draws over the section
    /// objects.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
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
            // Subtracting the sprite's half height puts its top edge at y = 6 relative to
            // Background.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }

    }



    /// <summary>
    /// Builds the scene parts that NewTest keeps: the background, the status bar position, the
    /// spotlight and FunctionGot, which holds the goal dots.
    /// </summary>
    private void InitBackGround()
    {
        //初始化背景
        ChangeBackGround(m_BackGroundPrefab);
        //初始化状态栏
        float BorderTop = 6;
        // y = 6 minus half the StatusBar child's height puts its top edge on the top border; the
        // spotlight below is placed the same way.
        p_statusBar.transform.position = new Vector3(0, BorderTop - p_statusBar.transform.Find("StatusBar").GetComponent<Renderer>().bounds.extents.y, 0);
        //初始化聚光灯
        m_SelectBoxAdditionIllumination = Instantiate(m_SelectBoxAdditionIlluminationPrefab);
        m_SelectBoxAdditionIllumination.name = "Illumination";
        m_SelectBoxAdditionIllumination.transform.localScale = new Vector3(1, 1, 1);
        m_SelectBoxAdditionIllumination.transform.position = new Vector3(0, BorderTop - m_SelectBoxAdditionIllumination.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        //初始化功能和答案点
        m_SelectBoxAdditionFunctionGot = Instantiate(m_SelectBoxAdditionFunctionGotPrefab);
        m_SelectBoxAdditionFunctionGot.name = "FunctionGot";
        // FunctionGot sits at the origin, so positions set on its dots are plain world
        // coordinates.
        m_SelectBoxAdditionFunctionGot.transform.position = Vector3.zero;
        //测量target边长
        m_targetBorderX = 1.2f;
        // Measured from the prefab because it is needed before any button exists, in
        // InitPritAndAllDot and InitPanel.
        m_targetBorderY = m_SelectBoxAdditionSelectTargetPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.y;

    }



    private void InitPritAndAllDot()
    {
            // FunctionGot is never destroyed in ClearALLTarget, so the references found on test 0
            // stay valid for the later tests; the positions below are recomputed on every build
            // from the new conveyor.
            if (m_currentTest == 0)
            {
                m_ErrorGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("ErrorGoalDot").gameObject;
                m_SelectTargetGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
                m_AddendGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AddendGoalDot").gameObject;
                m_AugendGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("AugendGoalDot").gameObject;
                m_RightGoalDot = m_SelectBoxAdditionFunctionGot.transform.Find("RightGoalDot").gameObject;
            }

            if (m_currentLevel == 0)
            {
                // Level 0 starts the row at x = -3.6 (-1.2 × 3). The cancel button and 5 buttons,
                // 1.2 apart, span -3.6 to 2.4 and are centred at -0.6. The y value of half a
                // button above the conveyor makes the buttons rest on it.
                m_SelectTargetGoalDot.transform.position = new Vector3(-m_targetBorderX * 3, m_SelectBoxAdditionMachine_Conveyor.transform.position.y + m_targetBorderY / 2, 0);

            }
            else if(m_currentLevel==1 ||m_currentLevel==2)
            {
                // Levels 1 and 2 start at x = -6.6; 11 buttons reach 5.4, so this row is also
                // centred at -0.6.
                m_SelectTargetGoalDot.transform.position = new Vector3(-m_targetBorderX * 5.5f, m_SelectBoxAdditionMachine_Conveyor.transform.position.y + m_targetBorderY / 2, 0);

            }

            // Top-left and top-right heads of the two cube columns.
            m_AddendGoalDot.transform.position = new Vector3(-5, 3, 0);

            m_AugendGoalDot.transform.position = new Vector3(2, 3, 0);

            // One spacing right of the cancel button, which is where button 1 sits;
            // MoveTargetRightList then places cube i over button i + 1.
            m_RightGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + m_targetBorderX, m_SelectTargetGoalDot.transform.position.y, m_SelectTargetGoalDot.transform.position.z);
    }
    /// <summary>
    /// 各种生成操作
    /// </summary>
    protected override void BuildSectionUI()
    {
        // Order matters here. The conveyor from InitMachine places the player and the dots,
        // InitGroup must exist before InitTarget and InitSelectTarget parent to it, and InitPanel
        // reads the selection dot.
        InitMachine();

        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // The player stays hidden during the test; Finish reactivates it.
        p_player.gameObject.SetActive(false);

        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        // The player starts at x = -7.5, standing on the conveyor: its centre is half its height
        // above the conveyor, less 0.1, so it sinks slightly into the belt.
        p_player.transform.position = new Vector3(-7.5f, m_SelectBoxAdditionMachine_Conveyor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.1f, 0);
        InitPritAndAllDot();
        InitGroup();

        InitTarget(m_SelectBoxAdditionCubeTargetPrefab, m_AddendNumbers[m_currentTest], m_AddendGoalDot, m_AddendTargetIst);
        // A single cube goes to y 1.5, midway between the y 3 and y 0 of a two-cube column, and
        // keeps the goal dot's x.
        if (m_AddendTargetIst.Count == 1)
        {
            m_AddendTargetIst[0].transform.position = new Vector3(m_AddendTargetIst[0].transform.position.x, 1.5f, 0f);
        }
        else
        {
            // Columns of two cubes, 3 units apart going down, with each new column 2 units to the
            // right. For example, 3 cubes starting at (-5, 3) end at (-5, 3), (-5, 0) and (-3, 3).
            ArrangeTarget(m_AddendTargetIst, 2, -3, ArrangeType.MoreRowFixedNumVertical, m_AddendNumbers[m_currentTest], 2);

        }
        InitTarget(m_SelectBoxAdditionCubeTargetPrefab, m_AugendNumbers[m_currentTest], m_AugendGoalDot, m_AugendTargetIst);
        if (m_AugendTargetIst.Count == 1)
        {
            m_AugendTargetIst[0].transform.position = new Vector3(m_AugendTargetIst[0].transform.position.x, 1.5f, 0f);
        }
        else
        {
            ArrangeTarget(m_AugendTargetIst, 2, -3, ArrangeType.MoreRowFixedNumVertical, m_AugendNumbers[m_currentTest], 2);

        }
        InitSelectTarget();
        InitPanel();
        // The panel starts hidden and is shown on the first hover or tap.
        m_SelectBoxAdditionNumberPanel.SetActive(false);
    }

    private void InitGroup()
    {
        // Because the groups sit at the origin, their children's local and world positions
        // coincide.
        m_SelectBoxAdditionCubeTargetGroup = new GameObject("CubeTargetGroup");
        m_SelectBoxAdditionCubeTargetGroup.transform.position = Vector3.zero;
        m_SelectBoxAdditionSelectTargetGroup = new GameObject("PritGroup");
        m_SelectBoxAdditionSelectTargetGroup.transform.position = Vector3.zero;
        m_SelectBoxAdditionShelfGroup = new GameObject("ShelfGroup");
        m_SelectBoxAdditionShelfGroup.transform.position = Vector3.zero;


    }



    private void InitMachine()
    {
        // Raises the machine root by half the wheel sprite's height above y = -6, the bottom edge
        // matching BorderTop's top edge at 6.
        m_SelectBoxAdditionMachine = Instantiate(m_SelectBoxAdditionMachinePrefab);
        m_SelectBoxAdditionMachine.name = "Machine";
        m_SelectBoxAdditionMachine_Wheel = m_SelectBoxAdditionMachine.transform.Find("Wheel").gameObject;
        m_SelectBoxAdditionMachine_Conveyor = m_SelectBoxAdditionMachine.transform.Find("Conveyor").gameObject;
        m_SelectBoxAdditionMachine.transform.position = new Vector3(0, -6 + m_SelectBoxAdditionMachine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
    }


    /// <summary>
    /// 生成目标物体
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="ProduceTarget"></param>
    /// <param name="ProduceNum"></param>
    /// <param name="ProducePosition"></param>
    private void InitTarget(GameObject ProduceTarget, int ProduceNum, GameObject ProducePosition, List<GameObject> Ist)
    {
        // Spawns ProduceNum cubes, all stacked at ProducePosition, under the cube group. Each gets
        // a shelf child 0.5 below it, and both are recorded; a count of zero adds nothing.
        for (int i = 0; i < ProduceNum; i++)
        {
            m_SelectBoxAdditionCubeTarget = Instantiate(ProduceTarget);
            m_SelectBoxAdditionCubeTarget.name = "CubeTarget";

            m_SelectBoxAdditionCubeTarget.transform.parent = m_SelectBoxAdditionCubeTargetGroup.transform;
            m_SelectBoxAdditionCubeTarget.transform.position = ProducePosition.transform.position;
            Ist.Add(m_SelectBoxAdditionCubeTarget);

            m_SelectBoxAdditionShelf = Instantiate(m_SelectBoxAdditionShelfPrefab);
            m_SelectBoxAdditionShelf.transform.parent = m_SelectBoxAdditionCubeTarget.transform;
            m_SelectBoxAdditionShelf.transform.localPosition = new Vector3(0, -0.5f, 0);
            m_ShelfIst.Add(m_SelectBoxAdditionShelf);
        }
        // Called once per list, so addend cubes come before augend cubes in m_SumTargetIst.
        SumTargetList(m_SumTargetIst, Ist);
    }


    private void InitSelectTarget()
    {

        // The cancel button is named "0" so that parsing its name selects zero cubes.
        m_SelectBoxAdditionCancelButton = Instantiate(m_SelectBoxAdditionCancelButtonPrefab);
        m_SelectBoxAdditionCancelButton.transform.parent = m_SelectBoxAdditionSelectTargetGroup.transform;
        // The group is at the origin, so this local position equals the dot's world position.
        m_SelectBoxAdditionCancelButton.transform.localPosition = m_SelectTargetGoalDot.transform.position;
        m_SelectBoxAdditionCancelButton.name = "0";
        m_SelectBoxAdditionCancelButton.AddComponent<OnMouseAction>();
        m_SelectTargetIst.Add(m_SelectBoxAdditionCancelButton);


        if (m_currentLevel == 0)
        {
            m_tempNum = 5;
        }
        else if (m_currentLevel == 1 || m_currentLevel == 2)
        {
            m_tempNum = 10;

        }

        // Buttons named "1" to m_tempNum all start on the dot and are then spread 1.2 apart to the
        // right.
        for (int i = 0; i < m_tempNum; i++)
        {
            m_SelectBoxAdditionSelectTarget = Instantiate(m_SelectBoxAdditionSelectTargetPrefab);
            m_SelectBoxAdditionSelectTarget.transform.parent = m_SelectBoxAdditionSelectTargetGroup.transform;
            m_SelectBoxAdditionSelectTarget.transform.localPosition = m_SelectTargetGoalDot.transform.position;
            m_SelectBoxAdditionSelectTarget.name = (i + 1).ToString();
            m_SelectBoxAdditionSelectTarget.AddComponent<OnMouseAction>();
            m_SelectTargetIst.Add(m_SelectBoxAdditionSelectTarget);
        }
        ArrangeTarget(m_SelectTargetIst, m_targetBorderX, m_targetBorderY, ArrangeType.OneRowRandomNumHorizontal);

    }

    private void InitPanel()
    {
        m_SelectBoxAdditionNumberPanel = Instantiate(m_SelectBoxAdditionNumberPanelPrefab);
        m_SelectBoxAdditionNumberPanel.name = "NumberPanel";
        // The panel starts above the row start, half a button height plus 0.2 above the dot,
        // showing "0" until the first hover.
        m_SelectBoxAdditionNumberPanel.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.2f, 0);
        m_SelectBoxAdditionNumberPanelText = m_SelectBoxAdditionNumberPanel.transform.Find("Text").gameObject;
        m_SelectBoxAdditionNumberPanelText.GetComponent<TextMesh>().text = "0";
    }



    private void SumTargetList(List<GameObject> MainIst, List<GameObject> TargetIst)
    {


        for (int i = 0; i < TargetIst.Count; i++)
        {
            // Appends references in order; the cubes themselves are shared, not duplicated.
            MainIst.Add(TargetIst[i]);
        }

    }
    /// <summary>
    /// 根据传进List列表排列
    /// </summary>
    /// <param name="Ist"></param>
    /// <param name="ObjdistanceX"></param>
    /// <param name="ObjdistanceY"></param>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // Lays Ist out in lines of Num, starting from Ist[0]'s current position; an empty list
        // only logs an error. The outer loop runs ceil(Count / Num) times, so 5 items in lines of
        // 2 take 3 passes.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    // Each pass moves its line's head ObjdistanceX from the previous head, then
                    // chains all later items by ObjdistanceY; the next pass repositions everything
                    // from its own head onward.
                    for (int j = 0; j < ((Ist.Count % Num) == 0 ? Ist.Count / Num : Ist.Count / Num + 1); j++)
                    {
                        if (j * Num != 0)
                        {
                            Ist[j * Num].transform.position = Ist[j * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);

                        }
                        for (int i = 1 + j * Num; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);

                        }
                    }
                    break;

                // Same scheme with the axes swapped: rows of Num run along x, and each new row
                // starts ObjdistanceY from the previous row's head.
                case ArrangeType.MoreRowFixedNumHorizontal:

                    for (int j = 0; j < ((Ist.Count % Num) == 0 ? Ist.Count / Num : Ist.Count / Num + 1); j++)
                    {
                        if (j * Num != 0)
                        {
                            Ist[j * Num].transform.position = Ist[j * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);

                        }
                        for (int i = 1 + j * Num; i < Ist.Count; i++)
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

    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Chains each item from the one before it, by ObjdistanceX along x or by ObjdistanceY
        // along y; Ist[0] keeps its position, and an empty list only logs an error.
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
    /// 重新做当前题
    /// </summary>
    void RedoCurrentTest()
    {
        // m_currentTest is unchanged, so NewTest rebuilds the same number pair from the
        // precomputed arrays.
        if (!m_duringAnimation)
        {

            // Hides the tablet confirm button; the next tap shows it again.
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }



    }

    #region (pad专属)相关操作
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet input takes two steps. A tap ("enter") on a button previews it and shows the
        // confirm button; "down" on the confirm button commits, using the button last tapped,
        // which is kept in m_buttonName.
        switch (eventString)
        {
            case "enter":
                if (m_buttonName.transform.parent.name == "PritGroup")
                {
                    // All highlights are cleared first, so a new tap replaces the earlier preview
                    // instead of adding to it.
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
                    // Buttons 1 up to the chosen number light up; index 0, the cancel button, is
                    // lit only when it was the one tapped.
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
                    // The panel fades to alpha 0 over half a second after the commit.
                    iTween.ColorTo(m_SelectBoxAdditionNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                    for (int i = 1; i <= m_buttonNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                    }
                    HideUnnecessaryTarget();
                    // Correct only when the chosen number equals the total cube count; for
                    // example, 2 + 3 needs button 5.
                    if (m_SumTargetIst.Count == m_buttonNumber)
                    {
                        m_currentTestIsCorrect = true;
                    }
                    else
                    {
                        m_currentTestIsCorrect = false;

                    }
                    ClickAndStartAI();
                    // Hiding the confirm button keeps the same commit from being sent twice.
                    ChangeiOSConfirmButton(false);
                }
                break;
            default:
                break;
        }
    }
    #endregion

    #region 鼠标动作
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is frozen during the commit animation, including the base class handling.
        if (m_duringAnimation) { return; }
        base.MouseActions(sender, eventString);
        if (p_blocked) { return; }

        // Redo is handled here, but execution continues into the checks below.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Events from status bar children stop here, after the base class has had them.
        if (sender.transform.parent == p_statusBar.transform) { return; }
        // The confirm button is excluded, so m_buttonName keeps the button chosen before confirm
        // was pressed.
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
                    // On hover, the button and buttons 1 up to its number light up, and the panel
                    // appears; Update keeps the panel over the button.
                    if (m_buttonName.transform.parent.name == "PritGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        m_IsRefurbish = true;
                        m_SelectBoxAdditionNumberPanel.SetActive(true);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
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

                        // Before hiding, the panel is moved back over the cancel button and reset
                        // to "0".
                        RefurbishNumPanel(0);
                        m_IsRefurbish = false;
                        m_SelectBoxAdditionNumberPanel.SetActive(false);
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
                    // On a pointer device a click commits at once, with no confirm step.
                    if (m_buttonName.transform.parent.name == "PritGroup")
                    {
                        m_buttonNumber = int.Parse(m_buttonName.name);
                        m_IsRefurbish = true;
                        m_SelectBoxAdditionNumberPanel.SetActive(true);
                        iTween.ColorTo(m_SelectBoxAdditionNumberPanel, iTween.Hash("a", 0, "time", 0.5f));
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                        for (int i = 1; i <= m_buttonNumber; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
                        }
                        HideUnnecessaryTarget();
                        if (m_SumTargetIst.Count == m_buttonNumber)
                        {
                            m_currentTestIsCorrect = true;
                        }
                        else
                        {
                            m_currentTestIsCorrect = false;

                        }
                        ClickAndStartAI();
                    }
                    break;
            }
        }

    }
    #endregion

    private void HideUnnecessaryTarget()
    {
        // Freezes input and hides the cancel button and every button above the chosen one. The
        // cubes are then split: the first chosen-number cubes go to the placed list and the rest
        // are leftovers, and a choice at or above the total places every cube.
        m_duringAnimation = true;
        m_SelectTargetIst[0].gameObject.SetActive(false);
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
            // Leftovers begin one spacing past the last placed cube, at conveyor height (half a
            // button below the row). For example, choosing 3 of 5 cubes puts them from the row
            // start + 4 × 1.2.
            m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SelectRightIst.Count + 1) * m_targetBorderX, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2, 0);
        }
        else
        {
            for (int i = 0; i < m_SumTargetIst.Count; i++)
            {
                m_SelectRightIst.Add(m_SumTargetIst[i]);
            }
            // With no leftovers the dot is still set, one spacing past the last cube.
            m_ErrorGoalDot.transform.position = new Vector3(m_SelectTargetGoalDot.transform.position.x + (m_SumTargetIst.Count + 1) * m_targetBorderX, m_SelectTargetGoalDot.transform.position.y - m_targetBorderY / 2, 0);
        }
    }

    private IEnumerator MoveTargetRightList(List<GameObject> Ist, GameObject to, bool Vertical)
    {
        // After 0.5 s, starts a one-second tween per cube. In a row, cube i goes to to.x + i ×
        // 1.2, raised 0.67; in a stack, it goes up by i button heights. The coroutine ends once
        // the tweens are started, without waiting for them.
        yield return new WaitForSeconds(0.5f);
        int i = 0;
        while (i < Ist.Count)
        {
            if (Vertical)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y + i * m_targetBorderY, "time", 1));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i * m_targetBorderX, "y", to.transform.position.y + 0.67f, "time", 1));
            }
            i++;
        }
    }

    private IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to, bool Vertical)
    {
        // Same as MoveTargetRightList but without the 0.67 lift, so the leftovers line up at the
        // target's own height.
        yield return new WaitForSeconds(0.5f);
        int i = 0;
        while (i < Ist.Count)
        {
            if (Vertical)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y + i * m_targetBorderY, "time", 1));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("x", to.transform.position.x + i * m_targetBorderX, "y", to.transform.position.y, "time", 1));
            }
            i++;
        }
    }


    private void ClickAndStartAI()
    {
        // Shelves move to the shelf group at sorting order 2 so they stay behind when their cubes
        // leave.
        for (int i = 0; i < m_ShelfIst.Count; i++)
        {
            m_ShelfIst[i].transform.parent = m_SelectBoxAdditionShelfGroup.transform;
            m_ShelfIst[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
        }
        // A choice of 0 makes every cube a leftover, so the placing step is skipped.
        if (m_buttonNumber == 0)
        {
            m_IsError = true;

            Invoke("InvokeFinish", 0.5f);
        }
        else
        {
         
            StartCoroutine(MoveTargetRightList(m_SelectRightIst, m_RightGoalDot, false));
            // The 2 s delay covers the 0.5 s wait and the 1 s tween in MoveTargetRightList.
            Invoke("JudgeResult", 2f);
        }
    }

    void JudgeResult()
    {


        // Fewer than the total: the cubes ride the conveyor and the leftovers are flagged. Equal:
        // only the ride. More: the ride is skipped and m_IsError stays false.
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


    void MoveMachine()
    {
        // Slides the conveyor, the placed cubes and the remaining buttons 15 units right; leftover
        // cubes are in none of these, so they stay.
        iTween.MoveBy(m_SelectBoxAdditionMachine_Conveyor, iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.easeOutBounce));
        for (int i = 0; i < m_SelectRightIst.Count; i++)
        {
            iTween.MoveBy(m_SelectRightIst[i], iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.easeOutBounce));
        }
        // InvokeFinish runs when the button group's tween ends; oncompletetarget directs the
        // callback to this object.
        iTween.MoveBy(m_SelectBoxAdditionSelectTargetGroup, iTween.Hash("x", 15, "speed", 4, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
    }

    void InvokeFinish()
    {
        // With leftovers, lines them up at m_ErrorGoalDot and allows 2 s for that move; otherwise
        // it waits 0.5 s.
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
    /// 这儿最后要判断是否进入下题之类的
    /// </summary>
    private void Finish()
    {
        // The hidden player reappears whatever the outcome.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress after a success; for example, the third correct test gives 3 / 7 ≈ 0.43.
            // Without the float casts, integer division would give 0 until the last test.
            float percentComplete = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentComplete);
        }
        else
        {
            UpdatePlayerOnFailure();
            // Shows the beacon; FailedEffect sets its position.
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }

    }

    void FailedEffect()
    {
        // The beacon marks the first leftover position, or one unit right of the row start when
        // nothing was left over.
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
    /// 清除所有操作
    /// </summary>
    void ClearALLTarget()
    {

        // Destroying the groups also removes their cubes, buttons and shelves; each field is
        // null-checked before its Destroy call.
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

        if (m_SelectBoxAdditionMachine != null)
        {
            Destroy(m_SelectBoxAdditionMachine);
        }
        if (m_SelectBoxAdditionShelfGroup != null)
        {
            Destroy(m_SelectBoxAdditionShelfGroup);

        }
        // Lists are emptied so the next build indexes from 0 and button index again equals button
        // number.
        m_SelectTargetIst.Clear();
        m_AddendTargetIst.Clear();
        m_AugendTargetIst.Clear();
        m_SumTargetIst.Clear();
        m_SelectRightIst.Clear();
        m_ErrorSelectRightIst.Clear();
        m_ShelfIst.Clear();
    }


    protected override void NewTest()
    {
        // Only the per-test objects are cleared; the background, spotlight and FunctionGot stay.
        ClearALLTarget();
        m_tempNum = 0;
        // Flags are reset before the rebuild, so input and panel tracking start fresh.
        m_IsRefurbish = false;
        m_duringAnimation = false;
        m_IsError = false;
        BuildSectionUI();


    }
}
