/*
 * Runs one round of number-line estimation. Each test shows a count as text and that many bricks,
 * the user drags the Deadman object to where that count should land, then confirms by double click
 * on desktop or with the confirm button on tablets. Start loads prefabs and builds shared scenery
 * once; BuildSectionUI spawns the per-test objects, and NewTest tears them down through
 * ClearALLTarget before calling it again. Confirming starts a timed chain, OpenProduceObj,
 * MoveTarget, Hide, ShowPlayer, then InvokeFinish, joined by Invoke and iTween completion
 * callbacks, which lays the bricks end to end and checks the player against the Deadman. On level
 * 0 with prompting on, a guided test with three faint bricks and drag and click hints comes before
 * the scored tests.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using Vectrosity;

public class EstimateOnNumberLineManager : SectionManager {

    /// <summary>
    /// Last sender that was not the confirm button. The guided-test handlers check its parent's
    /// name to tell when the Deadman, parented under PromptGroup only in prompt mode, is pressed or
    /// released.
    /// </summary>
    GameObject m_buttonName;

    GameObject m_IsClickButton;

    //one box limit and outhor one
    private float m_targetborderX;
    /// <summary>
    /// Both border values come from the brick prefab's unscaled sprite bounds. They serve as the
    /// slot width and height on the number line, as the line anchor offset and as the unit for
    /// placing the player and the target dot.
    /// </summary>
    private float m_targetborderY;

    /// <summary>
    /// Scale given to every brick instance. Spacing uses the unscaled prefab size, so with a prefab
    /// 1.0 wide the bricks are 0.9 wide and sit 0.1 apart.
    /// </summary>
    private float m_brickSize = 0.9f;

    /// <summary>
    /// Number of scored tests. It is also the length of m_objects and the denominator of the
    /// progress fraction in Finishr.
    /// </summary>
    private int m_maxTest = 5;
    private int m_currentLevel;
    /// <summary>
    /// Inclusive upper bound for level-1 counts, because the int overload of Random.Range excludes
    /// its max and is called with m_maxResult + 1.
    /// </summary>
    private int m_maxResult = 5;

    /// <summary>
    /// Set when a reveal starts and cleared only by NewTest. While it is set, MouseActions drops
    /// every input, redo included.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentTest; //range from 0
    /// <summary>
    /// Holds the brick count for each scored test, indexed by m_currentTest; the guided test
    /// ignores it and always uses 3.
    /// </summary>
    private int[] m_objects; //targetObjectNum this vallue is n-1   

    private VectorLine m_line;
    private List<VectorLine> m_ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer that SetLine overwrites for each segment. Each VectorLine is given its own
    /// copy of the list, so later overwrites leave earlier lines intact.
    /// </summary>
    private List<Vector2> m_linePos = new List<Vector2>() { Vector2.zero, Vector2.zero };
    private bool m_IsLine;
    /// <summary>
    /// True until the test is confirmed. Both confirm paths check it and clear it, so one test
    /// reveals only once, even though OnGUI can run several times in a frame.
    /// </summary>
    private bool m_IsSort = true;
    // if a test is resolved correctly or failrured
    private bool m_currentTestIsCorrect;

    private bool m_IsMove;
    /// <summary>
    /// Set by Finishr on a miss. Update then shows and fades the spray once the falling player
    /// reaches y -5 or lower.
    /// </summary>
    private bool m_IsShowSpray;

    //SectionConfig
    //Prefab
    private GameObject m_DeadmanAnimatorPrefab;
    private GameObject m_DeadmanPrefab;
    private GameObject m_brickPrefab;
    private GameObject m_bg_BoundaryPrefab;
    private GameObject m_targetTextPrefab;

    private GameObject m_SeawaterPrefab;
    private GameObject m_SprayPrefab;
    private GameObject m_TextDot;
    private GameObject m_StartDot;
    private GameObject m_bg_Boundary;

    //实例化小砖头
    private GameObject m_brick;
    //实例化小砖头的集合
    private GameObject m_brickGroup;

    private GameObject m_targetText;

    private GameObject m_Deadman;

    //实例化海水
    private GameObject m_Seawater;
    private GameObject m_Spray;
    /// <summary>
    /// Read as three separate scalars: x is where a water tile restarts, y is where its partner
    /// tile is placed at that moment, and z is the local x that triggers the wrap.
    /// </summary>
    private Vector3 m_SeawaterBorder = new Vector3(-16, 0, 16);

    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;

    private GameObject m_prompt;
    private GameObject m_promptPrefab;

    //存储实例化的实例
    private List<GameObject> m_targetIst = new List<GameObject>();



    private List<GameObject> m_WaterOneIst = new List<GameObject>();
    private List<GameObject> m_WaterTwoIst = new List<GameObject>();
    private List<GameObject> m_WaterThreeIst = new List<GameObject>();

    private enum GameState
    {
        None = -1,
        Normal,
        Prompt
    }
    private bool m_IsPromptGameState;
    /// <summary>
    /// Prompt is chosen only in Awake. NewTest and PromptMoveAfter set it back to Normal, so the
    /// guided test runs at most once per round.
    /// </summary>
    private GameState m_CurrentGameState;

    private GameObject m_ClickPromptPrefab;
    private GameObject m_DragPromptPrefab;
    private GameObject m_TragetDotPrefab;
    private GameObject m_PromptGroup;
    private GameObject m_ClickPrompt;
    private GameObject m_DragPrompt;
    private GameObject m_TragetDot;
    private List<GameObject> m_PromptTargetIst = new List<GameObject>();
    /// <summary>
    /// Desktop gate for the double-click confirm in OnGUI. It starts false in prompt mode and
    /// becomes true only after the Deadman is dropped within 0.7 of the target dot.
    /// </summary>
    private bool m_IsPromptControl;

    /// <summary>
    /// While true, Update clamps the Deadman's x to [-8, 8]. OpenProduceObj clears it so the guided
    /// ending can tween the Deadman out to x 9.
    /// </summary>
    private bool m_IsLimitDeadman = true;

    private enum ArrangeType
    {
        OneRowRandomNumHorizontal = 0,
        OneRowRandomNumVertical,
        CentreArrangeHorizontal,
        CentreArrangeVertical,
        MoreRowFixedNumHorizontal,
        MoreRowFixedNumVertical
    }

    /// <summary>
    /// m_fristPos and m_IsMovePos are used on tablets only. InitDeadman records the Deadman's
    /// starting x, and Update enables the confirm button the first frame that x differs.
    /// </summary>
    private float m_fristPos;
    private bool m_IsMovePos;

    /// <summary>
    /// Chooses the game state before Start runs. Guided mode needs both the prompt flag and level
    /// 0, and it starts with the double-click gate closed.
    /// </summary>
    private void Awake()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_IsPromptGameState = ResourceManager.Instance.p_promptLevel;
        if (m_IsPromptGameState && m_currentLevel == 0)
        {
            m_CurrentGameState = GameState.Prompt;
            m_IsPromptControl = false;
        }
        else
        {
            m_CurrentGameState = GameState.Normal;
            m_IsPromptControl = true;
        }
    }
    // Use this for initialization
    private void Start()
    {
        base.BuildCommonUI();

        m_currentTest = 0;

        // Order matters here: every later step reads prefabs that LoadAssetBundle fills.
        // InitBackGround must also run before BuildSectionUI, because the brick spacing and the
        // boundary object it sets up are read when each test is built.
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();

        BuildSectionUI();
    }

    void Update()
    {

        // All per-frame work stops while the base class reports p_blocked.
        if (!p_blocked)
        {
            if (m_IsLine)
            {
                // Redrawn every frame because the bricks are tweening during the spread. Each line
                // runs from 0.5 above the count text down to a brick's bottom edge, half the brick
                // height below its centre.
                SetLine(m_targetText, m_targetIst, 0, 0.5f, 0, -m_targetborderY / 2);
            }

            // The layers scroll at different speeds (0.4, 0.3, 0.4) to give the water depth. Each
            // call finds its child by name again every frame.
            SetMoveSeawater(m_Seawater.transform.Find("water1").gameObject, m_WaterOneIst, 0.4f, m_IsMove);
            SetMoveSeawater(m_Seawater.transform.Find("water2").gameObject, m_WaterTwoIst, 0.3f, m_IsMove);
            SetMoveSeawater(m_Seawater.transform.Find("water3").gameObject, m_WaterThreeIst, 0.4f, m_IsMove);
            if (m_IsShowSpray)
            {
                // Spray is enabled and its alpha tween restarted on every frame that the player is
                // at or below y -5, as long as the miss flag stays set.
                if (p_player.transform.position.y <= -5)
                {
                    m_Spray.SetActive(true);
                    iTween.ColorTo(m_Spray, iTween.Hash("a", 0, "time", 0.2f, "delay", 0.1f));
                }
            }

            // The guided test drives the confirm button from its own drop check, so first-move
            // detection is skipped in prompt mode.
            if (m_IsMovePos && m_CurrentGameState != GameState.Prompt)
            {
                if (m_Deadman.transform.position.x != m_fristPos)
                {
                    this.ChangeiOSConfirmButton(true);
                    m_IsMovePos = false;
                }
            }

            // The Unity null check on m_Deadman skips the clamp in frames where it has been
            // destroyed.
            if (m_IsLimitDeadman && m_Deadman)
            {
                m_Deadman.transform.position = new Vector3(Mathf.Clamp(m_Deadman.transform.position.x, -8f, 8f), m_Deadman.transform.position.y, 0);
            }
        }
    }

    #region Scene Init OK
    /// <summary>
    /// Prefabs are looked up by asset name in the bundle the base class provides. A missing name
    /// leaves the field null, and the first use of that field then fails.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_targetTextPrefab = p_assetBundle.LoadAsset<GameObject>("TextMesh");
        m_DeadmanPrefab = p_assetBundle.LoadAsset<GameObject>("Deadman");
        m_brickPrefab = p_assetBundle.LoadAsset<GameObject>("Brick");
        m_bg_BoundaryPrefab = p_assetBundle.LoadAsset<GameObject>("Bg_Boundary");

        m_SeawaterPrefab = p_assetBundle.LoadAsset<GameObject>("Seawater");
        m_SprayPrefab = p_assetBundle.LoadAsset<GameObject>("Spray");

        m_promptPrefab = p_assetBundle.LoadAsset<GameObject>("Prompt");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_1");

        m_ClickPromptPrefab = p_assetBundle.LoadAsset<GameObject>("ClickPrompt");
        m_DragPromptPrefab = p_assetBundle.LoadAsset<GameObject>("DragPrompt");
        m_TragetDotPrefab = p_assetBundle.LoadAsset<GameObject>("TargetDot");

    }
    /// <summary>
    /// Assigns the shared Chinese font and its material to the prefabs themselves, before any
    /// Instantiate call, so every copy made later inherits them without being patched.
    /// </summary>
    private void InitAllfont()
    {
        m_bg_BoundaryPrefab.transform.Find("StratText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_bg_BoundaryPrefab.transform.Find("StratText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_targetTextPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_targetTextPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_promptPrefab.transform.Find("TextMesh").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_promptPrefab.transform.Find("TextMesh").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    /// <summary>
    /// Reuses the scene's existing Background object and swaps in only the sprite, forcing sorting
    /// order 0 so later sprites draw above it.
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
    }
    private void InitBackGround()
    {
        ChangeBackGround(m_BackGroundPrefab);

        float topBoundary = 6f;
        // Puts the status bar's top edge at y 6 by subtracting half its rendered height. For
        // example, a bar 1.0 tall is centred at 5.5.
        GameObject.Find("StatusBar").transform.position = new Vector3(0, topBoundary - GameObject.Find("StatusBar").GetComponent<Renderer>().bounds.extents.y, 0);
        // The boundary and the prompt panel are created only here, called from Start, so they
        // persist across tests while NewTest rebuilds everything else.
        m_bg_Boundary = Instantiate(m_bg_BoundaryPrefab);
        m_bg_Boundary.transform.position = Vector3.zero;
        m_bg_Boundary.transform.eulerAngles = Vector3.zero;

        m_prompt = Instantiate(m_promptPrefab);
        m_prompt.SetActive(false);

        m_targetborderX = m_brickPrefab.GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetborderY = m_brickPrefab.GetComponent<SpriteRenderer>().bounds.size.y;


    }
    /// <summary>
    /// Builds the count for every scored test up front. Level 0 gives 1, 2, 3, 4, 5 in order, level
    /// 1 gives independent values from 1 to 5, and any other level leaves the array at its default
    /// zeros.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_objects = new int[m_maxTest];
        if (m_currentLevel == 0)
        {
            for (int i = 0; i < m_maxTest; i++)
            {
                m_objects[i] = i + 1;
            }
        }
        else if (m_currentLevel == 1)
        {
            for (int i = 0; i < m_maxTest; i++)
            {
                m_objects[i] = Random.Range(1, m_maxResult + 1);
            }
        }
    }
    public void InitAllDot()
    {
        // The dot references are fetched only on test index 0. Later tests reuse them, which works
        // because m_bg_Boundary is never destroyed between tests.
        if (m_currentTest == 0)
        {
            m_TextDot = m_bg_Boundary.transform.Find("TextDot").gameObject;
            m_StartDot = m_bg_Boundary.transform.Find("StartDot").gameObject;
        }

        // The local positions are reset on every test. The count text spawns at TextDot, and the
        // bricks later line up starting from StartDot.
        m_TextDot.transform.localPosition = new Vector3(0, 1.5f, 0f);
        m_StartDot.transform.localPosition = new Vector3(-7, -2.0f, 0f);
    }

    /// <summary>
    /// Runs for every test, from Start and from NewTest. The player stays hidden until ShowPlayer
    /// places it at the end of the brick row, and the beacons are moved below the play area.
    /// </summary>
    protected override void BuildSectionUI()
    {
        m_IsMove = true;
        p_player.SetActive(false);
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().enabled = true;
        p_player.transform.position = Vector3.zero;
        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        p_beaconMiddle.SetActive(true);
        
        p_beaconLeft.transform.position = new Vector3(-8f, -8f, 0);
        p_beaconLeft.transform.localScale = new Vector3(1,2,1);
        p_beaconLeft.GetComponent<BoxCollider2D>().size = new Vector2(1 , 2);
        
        p_beaconMiddle.transform.position = new Vector3(0f, -8f, 0); ;
        p_beaconMiddle.transform.localScale = new Vector3(1, 1, 1);
        p_beaconMiddle.GetComponent<BoxCollider2D>().size = new Vector2(15 , 1);
        
        // Order matters: the group must exist before bricks are parented to it, the dots must be
        // positioned before InitBrick places the count text, and the Deadman must exist before the
        // prompt branch reparents it.
        InitGroup();
        InitAllDot();
        InitBrick();
        InitDeadman();
        InitSeawater();
        InitSpray();

        // Guided mode parents the Deadman under PromptGroup, which the mouse handlers use to
        // detect drags. It also adds the OnMouseAction component, previews three faint bricks and
        // points a looping drag hint from the Deadman to the target dot.
        if (m_CurrentGameState == GameState.Prompt)
        {
            m_PromptGroup = new GameObject("PromptGroup");
            m_PromptGroup.transform.position = Vector3.zero;
            m_Deadman.transform.parent = m_PromptGroup.transform;
            m_Deadman.AddComponent<OnMouseAction>();
            InitPromptTarget();

            // The target dot sits at the right end of three bricks laid from StartDot, that is
            // StartDot.x + 3 × width. Its y is half a brick above StartDot and then 2.5 lower.
            Vector3 TragetDotPos = new Vector3(m_StartDot.transform.position.x + m_targetborderX * 3, m_StartDot.transform.position.y + m_targetborderY / 2 - 2.5f, 0);
            InitTargetDot(TragetDotPos);
            TargetDotTween();
            // The click hint is created at (50, 50) and stays there until a correct drop moves it
            // next to the confirm control.
            InitClickPrompt(new Vector3(50, 50, 0));
            InitDragPrompt(m_Deadman.transform.position);
            iTween.MoveTo(m_DragPrompt, iTween.Hash("x", TragetDotPos.x, "speed", 3.5f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
        }

        // The instruction text is shown only on test index 0. Because the guided test never
        // advances m_currentTest, it also appears again on the first scored test.
        if (m_currentTest == 0)
        {
            if (ResourceManager.Instance.isTablet)
                Prompt(true, new Vector3(0, 0, 0), "根据物体个数滑动木桩大概测量位置，点击确认按键！");
            else
                Prompt(true, new Vector3(0, 0, 0), "根据物体个数滑动木桩大概测量位置，双击确定！");
        }
        // The tablet confirm button starts disabled on each test. Moving the Deadman, or dropping
        // it on the target in guided mode, enables it.
        if (ResourceManager.Instance.isTablet)
            this.ChangeiOSConfirmButton(false);

    }
    /// <summary>
    /// The prompt panel is hidden again by either confirm path before the reveal starts.
    /// </summary>
    private void Prompt(bool IsShow, Vector3 Pos, string Str)
    {
        m_prompt.SetActive(IsShow);
        m_prompt.transform.position = Pos;
        m_prompt.transform.Find("TextMesh").GetComponent<TextMesh>().text = Str;
    }
    //初始化小砖头的集合
    private void InitGroup()
    {
        // All bricks spawn at this group's origin, (0, 3.5). They are spread out only when the
        // test is confirmed.
        m_brickGroup = new GameObject("BrickGroup");
        m_brickGroup.transform.position = new Vector3(0, 3.5f, 0);
    }
    //创建小砖头
    private void InitBrick()
    {
        // The guided test always uses 3, which matches the three faint preview bricks and the
        // target dot placed three widths from StartDot.
        int myNum = 0;
        if (m_CurrentGameState == GameState.Prompt)
            myNum = 3;
        else
            myNum = m_objects[m_currentTest];
        
        m_targetText = Instantiate(m_targetTextPrefab, m_TextDot.transform.position, Quaternion.identity);
        m_targetText.GetComponent<TextMesh>().text = myNum.ToString();

        // Every brick starts at the same local position. CentreArrangeTarget relies on that,
        // because it offsets each brick from its own current x.
        for (int i = 0; i < myNum; i++)
        {
            m_brick = Instantiate(m_brickPrefab);
            m_brick.transform.parent = m_brickGroup.transform;
            m_brick.transform.localPosition = Vector3.zero;
            m_brick.transform.localScale = new Vector3(m_brickSize, m_brickSize, m_brickSize);
            m_targetIst.Add(m_brick);
        }
    }
    //创建Deadman
    private void InitDeadman()
    {
        // Each test gets a fresh Deadman at (-6.8, -5), tilted by -4 degrees, with a 2.1 by 2
        // trigger collider that confirmation turns off.
        m_Deadman = Instantiate(m_DeadmanPrefab);
        m_Deadman.transform.position = new Vector3(-6.8f, -5.0f, 0);
        m_Deadman.transform.eulerAngles = new Vector3(0, 0, -4);
        m_Deadman.name = "Deadman";
        m_Deadman.AddComponent<BoxCollider2D>();
        m_Deadman.GetComponent<BoxCollider2D>().size = new Vector2(2.1f, 2);
        m_Deadman.GetComponent<BoxCollider2D>().isTrigger = true;

        if (ResourceManager.Instance.isTablet)
        {
            m_fristPos = m_Deadman.transform.position.x;
            m_IsMovePos = true;
        }
        // The drag component type comes either from an assembly loaded out of the bundle, named
        // after the current unit, or from the running assemblies. Either way,
        // GetComponent<Measurement_MouseClickTran> below needs the added type to be assignable to
        // that class.
        if (ResourceManager.Instance.loadFromAssembly)
        {
            string fileName = ResourceManager.Instance.allUnits[ResourceManager.Instance.grade][GameController.Instance.currentUnit].unitName;
            TextAsset dll = this.p_assetBundle.LoadAsset<TextAsset>(fileName);
            Assembly ass = Assembly.Load(dll.bytes);
            m_Deadman.AddComponent(ass.GetType("Measurement_MouseClickTran"));
        }
        else
        {
            m_Deadman.AddComponent(System.Type.GetType("Measurement_MouseClickTran"));
        }
        m_Deadman.GetComponent<Measurement_MouseClickTran>().Max = -2;
        m_Deadman.GetComponent<Measurement_MouseClickTran>().Min = -6;
        m_Deadman.GetComponent<Measurement_MouseClickTran>().IsFollow = false;

        m_Deadman.GetComponent<Measurement_MouseClickTran>().yLock = false;
    }
    //创建海水
    private void InitSeawater()
    {
        // The seawater is destroyed and rebuilt on each test, which is why ClearALLTarget also
        // clears the three tile lists.
        m_Seawater = Instantiate(m_SeawaterPrefab);
        m_Seawater.transform.position = Vector3.zero;
        m_bg_Boundary.transform.eulerAngles = Vector3.zero;

        // Every layer is offset from y -6 by half the height of water1's child "1". The second
        // layer is 0.5 higher and the third 0.8 higher. For example, with an extent of 1 the
        // layers sit at -5, -4.5 and -4.2.
        m_Seawater.transform.Find("water1").localPosition = new Vector3(0, -6 + m_Seawater.transform.Find("water1/1").GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        m_Seawater.transform.Find("water2").localPosition = new Vector3(0, -6 + m_Seawater.transform.Find("water1/1").GetComponent<SpriteRenderer>().bounds.extents.y + 0.5f, 0);
        m_Seawater.transform.Find("water3").localPosition = new Vector3(0, -6 + m_Seawater.transform.Find("water1/1").GetComponent<SpriteRenderer>().bounds.extents.y + 0.8f, 0);
    }
    /// <summary>
    /// The spray starts inactive and is shown by Update only after a miss.
    /// </summary>
    private void InitSpray()
    {
        m_Spray = Instantiate(m_SprayPrefab);
        m_Spray.name = "Spray";
        m_Spray.transform.position = Vector3.zero;
        m_Spray.SetActive(false);
    }
    #endregion

    private void InitClickPrompt(Vector3 Pos)
    {
        m_ClickPrompt = Instantiate(m_ClickPromptPrefab);
        m_ClickPrompt.name = "ClickPrompt";
        m_ClickPrompt.transform.position = Pos;
        // Sorting order 30 draws the hints above the bricks and the target dot, which uses 28.
        m_ClickPrompt.GetComponent<SpriteRenderer>().sortingOrder = 30;
    }
    private void InitDragPrompt(Vector3 Pos)
    {
        m_DragPrompt = Instantiate(m_DragPromptPrefab);
        m_DragPrompt.name = "DragPrompt";
        m_DragPrompt.transform.position = Pos;
        m_DragPrompt.GetComponent<SpriteRenderer>().sortingOrder = 30;
    }
    private void InitTargetDot(Vector3 Pos)
    {
        m_TragetDot = Instantiate(m_TragetDotPrefab);
        m_TragetDot.name = "TragetDot";
        m_TragetDot.transform.position = Pos;
        m_TragetDot.transform.Find("1").GetComponent<SpriteRenderer>().sortingOrder = 28;
        m_TragetDot.transform.Find("2").GetComponent<SpriteRenderer>().sortingOrder = 28;
    }
    private void InitPromptTarget()
    {
        // The first preview brick starts at StartDot plus half a brick in x and y, which is the
        // same slot MoveTarget gives real brick 0.
        Vector3 timedistancePos = new Vector3(m_StartDot.transform.position.x + m_targetborderX / 2, m_StartDot.transform.position.y + m_targetborderY / 2, 0);
        for (int i = 0; i < 3; i++)
        {
            m_brick = Instantiate(m_brickPrefab);
            // The position is set while the brick has no parent, so it is a world position.
            // Assigning the parent afterwards keeps that world position.
            m_brick.transform.localPosition = timedistancePos;
            m_brick.transform.parent = m_brickGroup.transform;
            m_brick.transform.localScale = new Vector3(m_brickSize, m_brickSize, m_brickSize);
            m_brick.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.3f);
            m_brick.transform.Find("Target1").gameObject.SetActive(false);
            m_PromptTargetIst.Add(m_brick);
        }
        // Horizontal chaining places previews 1 and 2 one width further right each, so the three
        // faint bricks show slots 0 to 2.
        ArrangeTarget(m_PromptTargetIst, m_targetborderX, m_targetborderY, ArrangeType.OneRowRandomNumHorizontal);
    }
    private void DragTween(Vector3 Pos)
    {
        // Ping-pongs the drag hint between where ShowDrag placed it and Pos every 0.5 s.
        iTween.MoveTo(m_DragPrompt, iTween.Hash("x", Pos.x, "time", 0.5f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
    }
    private void ClickTween(Vector3 Pos)
    {
        // The click hint bobs between its position and Pos every 0.5 s. The callers pass a point
        // 0.5 above it.
        iTween.MoveTo(m_ClickPrompt, iTween.Hash("y", Pos.y, "time", 0.5f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
    }
    private void HideDrag()
    {
        // Stopping the tween before hiding it keeps a looping move from running on the inactive
        // hint.
        iTween.Stop(m_DragPrompt);
        m_DragPrompt.SetActive(false);
    }
    private void ShowDrag(GameObject target, Vector3 Pos)
    {
        m_DragPrompt.SetActive(true);
        // The hint starts 0.5 right of the target, and the caller passes a point 0.5 to its left,
        // so it swings across the Deadman.
        m_DragPrompt.transform.position = target.transform.position + new Vector3(0.5f, 0, 0);
        DragTween(Pos);
    }
    private void TargetDotTween()
    {
        // The two halves of the dot turn in opposite directions (+120 and -120) and pulse in scale
        // between 0.6 and 1 on two-second and one-second ping-pong loops.
        iTween.RotateTo(m_TragetDot.transform.Find("1").gameObject, iTween.Hash("z", 120, "time", 2, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
        iTween.RotateTo(m_TragetDot.transform.Find("2").gameObject, iTween.Hash("z", -120, "time", 2, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
        iTween.ScaleTo(m_TragetDot.transform.Find("1").gameObject, iTween.Hash("scale", new Vector3(0.6f, 0.6f, 0.6f), "time", 1, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
        iTween.ScaleTo(m_TragetDot.transform.Find("2").gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

    }

    /// <summary>
    ///排列目标
    /// </summary>
    /// <param name="Ist">操作的列表</param>
    /// <param name="ObjdistanceX"> The ObjdistanceX.</param>
    /// <param name="ObjdistanceY">The ObjdistanceY.</param>
    /// <param name="arrangeType">The arrange type.</param>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Each element is placed from the previous one's world position, so the first element
        // anchors the chain. The centred and multi-row enum values match no case and leave
        // positions unchanged.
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
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    /// <summary>
    /// 中心排列目标.
    /// </summary>
    /// <param name="Ist">The List.</param>
    /// <param name="Objdistance">The distance.</param>
    /// <param name="IsTween"> Need tween?</param>
    /// <param name="ExecuteTime"> The time.</param>
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, float ExecuteTime, ArrangeType arrangeType)
    {
        // Spreads the list around the elements' shared x (or y) by giving each one an offset from
        // its own current position. It centres correctly only when all elements start at the same
        // spot, as InitBrick's bricks do.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    if (Ist.Count == 1) { return; }
                    //偶数
                    if (Ist.Count % 2 == 0)
                    {
                        // Even counts have no middle element. The two inner elements move
                        // Objdistance/2 outward and each further pair another Objdistance. For n =
                        // 4 and distance 3 the offsets are -4.5, -1.5, +1.5 and +4.5.
                        float time = Objdistance / 2;

                        // The left half is walked from the centre outward, so the growing offset
                        // is applied to elements that are further and further left.
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {

                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - time, "time", ExecuteTime, "easeType", iTween.EaseType.linear));
                                else
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - time, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);

                                time += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - time, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - time, Ist[i].transform.position.y, Ist[i].transform.position.z);

                                time += Objdistance;
                            }

                        }

                        // The right half restarts at the same half step and grows symmetrically
                        // toward the end of the list.
                        float time2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + time2, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                else
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + time2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);

                                time2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + time2, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + time2, Ist[i].transform.position.y, Ist[i].transform.position.z);

                                time2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        // Odd counts keep index n/2 in place and start one full step away. For n =
                        // 5 and distance 3 the offsets are -6, -3, 0, +3 and +6.
                        float time = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - time, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                            else
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - time, Ist[i].transform.position.y, Ist[i].transform.position.z);

                            time += Objdistance;
                        }
                        float time2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + time2, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                            else
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + time2, Ist[i].transform.position.y, Ist[i].transform.position.z);

                            time2 += Objdistance;
                        }
                    }
                    break;
                case ArrangeType.CentreArrangeVertical:
                    // Applies the same offsets along y. A single element returns unchanged in both
                    // orientations.
                    if (Ist.Count == 1) { return; }
                    //偶数
                    if (Ist.Count % 2 == 0)
                    {
                        float time = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - time, "time", ExecuteTime, "easeType", iTween.EaseType.linear));
                                else
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, (Ist[Ist.Count / 2 - 1].transform.position.y - time), Ist[Ist.Count / 2 - 1].transform.position.z);
                                time += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - time, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - time, Ist[i].transform.position.z);

                                time += Objdistance;
                            }

                        }

                        float time2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + time2, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                else
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + time2, Ist[Ist.Count / 2].transform.position.z);
                                time2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + time2, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                                else
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + time2, Ist[i].transform.position.z);

                                time2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float time = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - time, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                            else
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, (Ist[i].transform.position.y - time), Ist[i].transform.position.z);

                            time += Objdistance;
                        }
                        float time2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + time2, "easeType", iTween.EaseType.linear, "time", ExecuteTime));
                            else
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + time2, Ist[i].transform.position.z);

                            time2 += Objdistance;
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
    ///设置线
    /// </summary>
    /// <param name="obj"> 线 1</param>
    private void SetLine(GameObject obj, List<GameObject> objList, float excursionObjX, float excursionObjY, float excursionListX, float excursionListY)
    {
        // All previous segments are destroyed first, so redrawing every frame does not pile up
        // lines.
        ClearLine();
        for (int i = 0; i < objList.Count; i++)
        {
            m_linePos[0] = new Vector2(obj.transform.position.x + excursionObjX, obj.transform.position.y + excursionObjY);
            m_linePos[1] = new Vector2(objList[i].transform.position.x + excursionListX, objList[i].transform.position.y + excursionListY);
            m_line = new VectorLine("line", new List<Vector2>(m_linePos), null, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = this.transform;
            m_line.color = new Color32(60, 120, 210, 255);
            m_line.capLength = 0.015f;
            m_line.Draw();
            m_ListLines.Add(m_line);
        }

        // The canvas Vectrosity creates is switched to world space and given sorting order 10 so
        // the lines sort among the sprites.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject vg = GameObject.Find("VectorCanvas");
            vg.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vg.GetComponent<Canvas>().sortingLayerName = "Default";
            vg.GetComponent<Canvas>().sortingOrder = 10;
        }
    }
    public void ClearLine()
    {
        for (int i = 0; i < m_ListLines.Count; i++)
        {
            VectorLine.Destroy(m_ListLines);
        }
        // Emptying the list lets the next SetLine or ClearLine start from zero segments.
        m_ListLines.Clear();
    }
    private void SetMoveSeawater(GameObject Obj, List<GameObject> Ist, float Speed, bool IsMove)
    {
        // m_IsMove is set by BuildSectionUI and cleared by NewTest, so scrolling is off only
        // during a rebuild.
        if (!IsMove)
        {
            return;
        }
        // Tiles are collected lazily from the layer's children on the first frame after each
        // rebuild. ClearALLTarget empties the lists so the tiles of the new seawater get picked
        // up.
        if (Ist.Count == 0)
        {
            foreach (Transform temp in Obj.transform)
            {
                Ist.Add(temp.gameObject);
            }
        }
        for (int i = 0; i < Ist.Count; i++)
        {
            GameObject Obj1 = Ist[i];
            // Each tile's partner is index 1 for tile 0 and index 0 otherwise, so a layer needs at
            // least two child tiles.
            GameObject Obj2 = Ist[i == 0 ? 1 : 0];
            Vector3 timedistancePos = Obj1.transform.localPosition;
            timedistancePos.x += Speed * Time.deltaTime;
            // At 0.4 units per second a tile takes 40 s to go from local x 0 to the wrap at 16. It
            // then jumps back to -16 and its partner snaps to 0, which keeps the pair seamless.
            if (timedistancePos.x >= m_SeawaterBorder.z)
            {
                timedistancePos.x = m_SeawaterBorder.x;
                Obj1.transform.localPosition = timedistancePos;
                Vector3 timedistancePos2 = Obj1.transform.localPosition;
                timedistancePos2.x = m_SeawaterBorder.y;
                Obj2.transform.localPosition = timedistancePos2;
                // After a wrap, the other tiles are not moved this frame and resume on the next
                // one.
                break;
            }
            Obj1.transform.localPosition = timedistancePos;
        }
    }

    /// <summary>
    /// Redoes the current test.
    /// </summary>
    private void RedoCurrentTest()
    {
        // Redo repeats the same test index. Level-1 counts are not rerolled, since
        // InitGameVariables runs only in Start.
        if (m_duringAnimation)
            return;
        else
        {
            m_currentTestIsCorrect = false;
            NewTest();
            this.ChangeiOSConfirmButton(false);
        }
    }

    /// <summary>
    /// Tablet input path. The confirm button does what the desktop double click does, and the
    /// guided drop check enables or disables that button instead of setting m_IsPromptControl.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                break;
            case "exit":
                break;
            case "down":
                // The button starts the reveal only once per test. It then disables itself and the
                // Deadman's collider so the estimate cannot change during the animation.
                if (sender == p_iOSConfirmButton)
                {
                    if (m_IsSort)
                    {
                        m_duringAnimation = true;
                        OpenProduceObj();
                        m_IsLine = true;
                        m_prompt.SetActive(false);
                        m_Deadman.GetComponent<BoxCollider2D>().enabled = false;
                        m_IsSort = false;
                        this.ChangeiOSConfirmButton(false);
                    }
                }
                else if (m_buttonName.transform.parent.name == "PromptGroup")
                {
                    HideDrag();
                }
                break;
            case "up":
                if (m_buttonName.transform.parent.name == "PromptGroup")
                {
                    // Only horizontal distance counts. Within 0.7 of the target dot, the dot is
                    // hidden and the click hint bobs beside the confirm button at (7, 3.5).
                    float DisTance = Mathf.Abs(m_Deadman.transform.position.x - m_TragetDot.transform.position.x);
                    if (DisTance < 0.7f)
                    {
                        this.ChangeiOSConfirmButton(true);

                        m_TragetDot.SetActive(false);
                        Vector3 pos;
                        pos = new Vector3();
                        if (ResourceManager.Instance.isTablet)
                            pos = new Vector3(7f, 3.5f, 0);
                        else
                            pos = new Vector3(3f, -1.8f, 0);

                        m_ClickPrompt.SetActive(true);
                        m_ClickPrompt.transform.position = pos;
                        ClickTween(pos + new Vector3(0, 0.5f, 0));
                    }
                    else
                    {
                        // A miss disables confirmation again, brings back the dot and restarts the
                        // drag hint from the Deadman's current position.
                        this.ChangeiOSConfirmButton(false);

                        m_ClickPrompt.SetActive(false);
                        m_TragetDot.SetActive(true);
                        Vector3 pos = m_Deadman.transform.position - new Vector3(0.5f, 0, 0);
                        ShowDrag(m_Deadman, pos);
                    }
                }
                break;

        }
    }
    /// <summary>
    /// The base handler runs first. Redo is handled before the status-bar filter, so status-bar
    /// buttons never reach the estimate logic.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)//防止动画过程中对游戏进行操作
            return;

        base.MouseActions(sender, eventString);
        if (p_blocked)//过场动画，设置按钮等操作不可用
            return;

        //Redo
        if (sender == p_redo && eventString == "down")
            RedoCurrentTest();

        //If the button is located in the bossStatusBar
        //点击并未点击到头部的按钮
        if (sender.transform.parent == p_statusBar.transform)
            return;

        // The confirm button is excluded so m_buttonName keeps pointing at the object the user
        // last pressed in the scene.
        if (sender != p_iOSConfirmButton)
            m_buttonName = sender;

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    break;
                case "exit":
                    break;
                case "down":
                    // Pressing the Deadman in guided mode stops the drag hint for as long as the
                    // user is dragging.
                    if (m_buttonName.transform.parent.name == "PromptGroup")
                    {
                        HideDrag();
                    }
                    break;
                case "up":
                    if (m_buttonName.transform.parent.name == "PromptGroup")
                    {
                        // Releasing within 0.7 of the target dot's x opens the double-click gate
                        // and shows the click hint at (3, -1.8). Releasing further away closes the
                        // gate and restores the dot and the drag hint.
                        float DisTance = Mathf.Abs(m_Deadman.transform.position.x - m_TragetDot.transform.position.x);
                        if (DisTance < 0.7f)
                        {
                            m_IsPromptControl = true;

                            m_TragetDot.SetActive(false);
                            Vector3 pos;
                            pos = new Vector3();
                            if (ResourceManager.Instance.isTablet)
                                pos = new Vector3(7f, 3.5f, 0);
                            else
                                pos = new Vector3(3f, -1.8f, 0);

                            m_ClickPrompt.SetActive(true);
                            m_ClickPrompt.transform.position = pos;
                            ClickTween(pos + new Vector3(0, 0.5f, 0));
                        }
                        else
                        {
                            m_IsPromptControl = false;

                            m_ClickPrompt.SetActive(false);
                            m_TragetDot.SetActive(true);
                            Vector3 pos = m_Deadman.transform.position - new Vector3(0.5f, 0, 0);
                            ShowDrag(m_Deadman, pos);
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Starts the reveal. It frees the Deadman from the clamp, removes the click hint, tints the
    /// count text blue and spreads the bricks 3 units apart over 1 s. MoveTarget is scheduled after
    /// the spread, 1.5 s later, or 0.5 s later when there is only one brick and nothing to spread.
    /// </summary>
    private void OpenProduceObj()
    {
        m_IsLimitDeadman = false;
        if (m_ClickPrompt)
        {
            iTween.Stop(m_ClickPrompt);
            m_ClickPrompt.SetActive(false);
        }

        if (m_targetIst.Count > 1)
        {
            CentreArrangeTarget(m_targetIst, 3f, true, 1f, ArrangeType.CentreArrangeHorizontal);

            m_targetText.GetComponent<TextMesh>().color = new Color32(55, 120, 210, 255);
            Invoke("MoveTarget", 1.5f);
        }
        else
        {
            m_targetText.GetComponent<TextMesh>().color = new Color32(55, 120, 210, 255);
            Invoke("MoveTarget", 0.5f);
        }
    }
    /// <summary>
    /// Stops the per-frame lines and resets the count text to black at TextDot before hiding it, so
    /// the next use starts clean.
    /// </summary>
    private void MoveTarget()
    {
        m_IsLine = false;
        m_targetText.gameObject.SetActive(false);
        m_targetText.transform.position = m_TextDot.transform.position;
        m_targetText.GetComponent<TextMesh>().color = Color.black;

        ClearLine();
        for (int i = 0; i < m_targetIst.Count; i++)
        {
            // Brick i lands with its centre at StartDot.x + (i + 0.5) × width and its bottom on
            // StartDot.y, so the row's right edge marks the count. Each start is delayed by i/9 s,
            // and every brick reports its index to Hide.
            iTween.MoveTo(m_targetIst[i], iTween.Hash("position", new Vector3(m_StartDot.transform.position.x + m_targetborderX * i + m_targetborderX / 2, m_StartDot.transform.position.y + m_targetborderY / 2, 0), "time", 1, "delay", i / 9f, "oncomplete", "Hide", "oncompleteparams", i, "oncompletetarget", gameObject));
        }
    }
    /// <summary>
    /// Fades the brick's Target1 child. All moves last 1 s and the delays grow with the index, so
    /// the last brick finishes last, and only it schedules ShowPlayer 1 s later.
    /// </summary>
    private void Hide(int I)
    {
        if (I == m_targetIst.Count - 1)
        {
            iTween.ColorTo(m_targetIst[I].transform.Find("Target1").gameObject, iTween.Hash("a", 0, "time", 0.5f));
            Invoke("ShowPlayer", 1f);
        }
        else
        {
            iTween.ColorTo(m_targetIst[I].transform.Find("Target1").gameObject, iTween.Hash("a", 0, "time", 0.5f));
        }

    }
    private void ShowPlayer()
    {
        // The player is placed at the row's right edge, last brick centre plus half a width, which
        // is the true position of the count. Its bottom is aligned with the brick bottoms.
        p_player.transform.position = new Vector3(m_targetIst[m_targetIst.Count - 1].transform.position.x + m_targetborderX / 2, m_targetIst[m_targetIst.Count - 1].transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y - m_targetborderY / 2, 0);
        p_player.SetActive(true);
        m_Spray.transform.position = new Vector3(m_targetIst[m_targetIst.Count - 1].transform.position.x + m_targetborderX / 2, -3.8f, 0);
        // The estimate counts as correct within 0.8 horizontally. On a hit the player tweens up
        // onto the Deadman's top edge, sunk by 0.3, and calls InvokeFinish when it arrives.
        if (Mathf.Abs(p_player.transform.position.x - m_Deadman.transform.position.x) < 0.8f)
        {
            m_currentTestIsCorrect = true;
            iTween.MoveTo(p_player, iTween.Hash("y", m_Deadman.GetComponent<Renderer>().bounds.max.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.3f, "easeType", iTween.EaseType.linear, "time", 0.5f, "oncomplete", "InvokeFinish", "onCompleteTarget", gameObject));
        }
        else
        {
            m_currentTestIsCorrect = false;
            // On a miss the left beacon moves under the player's position, 1 to the left and at y
            // -9, and the finish runs after 0.5 s.
            p_beaconLeft.transform.position = new Vector3(p_player.transform.position.x - 1f, -9f, 0);
            Invoke("InvokeFinish", 0.5f);
        }
    }
    /// <summary>
    /// Scored tests go to Finishr. The guided test disables the player's collider and sends the
    /// player and the Deadman to x 9 at equal speed, and the Deadman's arrival calls
    /// PromptMoveAfter.
    /// </summary>
    private void InvokeFinish()
    {
        switch (m_CurrentGameState)
        {
            case GameState.Normal:
                Finishr();
                break;
            case GameState.Prompt:
                p_player.GetComponent<BoxCollider2D>().enabled = false;
                iTween.MoveTo(p_player, iTween.Hash("x", 9, "speed", 3.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_Deadman, iTween.Hash("x", 9, "speed", 3.5f, "easetype", iTween.EaseType.linear, "oncomplete", "PromptMoveAfter", "oncompletetarget", gameObject));
                break;
        }
    }
    private void PromptMoveAfter()
    {
        // Leaving guided mode does not advance m_currentTest, so the first scored test still uses
        // m_objects[0].
        m_CurrentGameState = GameState.Normal;
        m_currentTestIsCorrect = false;

        this.ChangeiOSConfirmButton(false);
        NewTest();
    }
    private void Finishr()
    {

        if (m_currentTestIsCorrect)
        {
            // Progress is the fraction of scored tests passed; after the third correct test it is
            // 3/5 = 0.6.
            m_currentTest++;
            float localPogress = (float)m_currentTest / (float)m_maxTest;

            FinishrRightItween();
            UpdateStatusBarOnSuccess(localPogress);
        }
        else
        {
            // A miss drops the player at 3.5 units per second, and Update shows the spray once it
            // falls past y -5.
            m_IsShowSpray = true;
            p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -3.5f);
            UpdateStatusBarOnFailure();
        }
    }

    public void FinishrRightItween()
    {
        // The player is parented to the Deadman and both get the same rightward velocity of 2.5,
        // so they leave together.
        p_player.transform.parent = m_Deadman.transform;
        m_Deadman.GetComponent<Rigidbody2D>().velocity = new Vector2(2.5f, 0);
        p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(2.5f, 0);
    }
    private void ClearALLTarget()
    {

        // The stored line and the whole Vectrosity canvas are removed only if the canvas exists,
        // so SetLine recreates it on the next reveal.
        if (GameObject.Find("VectorCanvas"))
        {
            m_line.points2.Clear();
            VectorLine.Destroy(ref m_line);
            Destroy(GameObject.Find("VectorCanvas"));
        }

        if (m_brickGroup != null)
        {
            Destroy(m_brickGroup);
        }
        if (m_Seawater != null)
        {
            Destroy(m_Seawater);
        }
        if (m_Deadman != null)
        {
            Destroy(m_Deadman);
        }
        if (m_targetText != null)
        {
            Destroy(m_targetText);
        }

        if (m_PromptGroup != null)
        {
            Destroy(m_PromptGroup);
        }
        if (m_TragetDot != null)
        {
            Destroy(m_TragetDot);
        }
        if (m_DragPrompt != null)
        {
            Destroy(m_DragPrompt);
        }
        if (m_ClickPrompt != null)
        {
            Destroy(m_ClickPrompt);
        }

        // The lists are emptied because their objects were destroyed with their parents above. The
        // water lists must be empty for SetMoveSeawater to collect the new tiles.
        m_targetIst.Clear();
        m_WaterOneIst.Clear();
        m_WaterTwoIst.Clear();
        m_WaterThreeIst.Clear();
        m_PromptTargetIst.Clear();
    }

    /// <summary>
    /// Rebuilds a test at the current index. After ClearALLTarget, the Deadman is reset and hidden,
    /// the per-test flags are restored and BuildSectionUI creates a new set of objects.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        // Destroy runs at the end of the frame and takes children with it, so the player must be
        // unparented from the Deadman here or it would be destroyed too.
        p_player.transform.parent = null;
        m_Deadman.SetActive(false);
        m_Deadman.transform.position = new Vector3(-6.8f, -5.0f, 0);
        m_Deadman.GetComponent<BoxCollider2D>().enabled = true;

        // These resets reopen confirmation, stop the spray and scrolling until BuildSectionUI
        // restarts scrolling, release the input lock and clamp the next Deadman again.
        m_IsSort = true;
        m_IsShowSpray = false;
        m_IsMovePos = false;
        m_IsMove = false;
        m_duringAnimation = false;
        m_IsLimitDeadman = true;
        m_CurrentGameState = GameState.Normal;
        BuildSectionUI();
    }

    private static Dictionary<string, int> ckk = new Dictionary<string, int>();
    private static Dictionary<string, int> ckl = new Dictionary<string, int>();
    /// <summary>
    /// Desktop confirm path. It requires the pointer inside world x (-7, 7) and y (-5.5, 5), and
    /// the m_IsPromptControl gate to be open.
    /// </summary>
    private void OnGUI()
    {
        Vector3 MousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 MousePosblock = Camera.main.ScreenToWorldPoint(MousePos);
        if (MousePosblock.x > -7 && MousePosblock.x < 7 && MousePosblock.y > -5.5 && MousePosblock.y < 5 && !ResourceManager.Instance.isTablet && m_IsPromptControl)
        {
            Event e = Event.current;
            // A left-button double click runs the same reveal steps as the tablet confirm button.
            // Clearing m_IsSort makes repeated OnGUI events in the same frame do nothing.
            if (e.isMouse && e.clickCount == 2 && e.button == 0 && m_IsSort)
            {
                m_duringAnimation = true;
                OpenProduceObj();
                m_IsLine = true;
                m_prompt.SetActive(false);
                m_Deadman.GetComponent<BoxCollider2D>().enabled = false;
                m_IsSort = false;
            }
        }
    }
}
