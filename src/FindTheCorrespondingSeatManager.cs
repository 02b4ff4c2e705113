/*
 * Runs a cinema seat-finding exercise in which each test shows one to three movie tickets. The
 * player first picks the hall printed on the tickets from a grid of twelve, then, inside that
 * hall, clicks the seat at each ticket's row and seat number. Start loads prefabs, sets fonts and
 * the background, and draws random ticket numbers for all seven tests up front; BuildSectionUI
 * then builds one test's scene, and NewTest destroys it and builds it again. Clicks go through
 * MouseActions, which sets m_duringAnimation while a chain of Invoke calls and iTween "oncomplete"
 * callbacks, all named by string, animates and judges the choice. A wrong hall, a wrong seat or
 * the last correct seat leads to Finish, which updates the status bar and, on success or once two
 * failures have built up, calls OnTestFinished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Builds on SectionManager. It overrides LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest. It uses the base members p_assetBundle, p_player, p_statusBar, p_redo,
/// p_iOSConfirmButton and p_blocked, along with BuildCommonUI, the status bar update methods and
/// OnTestFinished.
/// </summary>
public class FindTheCorrespondingSeatManager : SectionManager
{
    int m_maxResult = 10;
    /// <summary>
    /// Number of tests in a session. It sizes every per-test array built in InitGameVariables and
    /// is the denominator of the progress sent to the status bar, so each passed test moves the bar
    /// by 1/7.
    /// </summary>
    int m_maxTest = 7;
    #region  枚举类型
    //安排物体枚举
    enum ArrangeType
    {
        /// <summary>
        /// The four-argument ArrangeTarget handles only the two OneRow members, the six-argument
        /// overload only the two MoreRow members, and CentreArrangeTarget only the two Centre
        /// members. Any other member passed to one of them falls through its switch and moves
        /// nothing.
        /// </summary>
        OneRowRandomNumHorizontal,   //随机数不定，水平一排  
        OneRowRandomNumVertical,     //随机数不定，垂直一排
        CentreArrangeHorizontal,     //水平中心排列 
        CentreArrangeVertical,       //垂直中心排列  
        MoreRowFixedNumHorizontal,   //固定行数,横行数
        MoreRowFixedNumVertical,     //固定行数,竖行数
    }
    //角色类型
    enum PlayerType
    {
        /// <summary>
        /// Awake only ever picks Blue or Pink. InitNewPlayer maps none to the base class's p_player
        /// instead of spawning a prefab.
        /// </summary>
        none, //无
        Blue, //蓝色
        Pink, //粉色
    }
    #endregion
    #region  private
    /// <summary>
    /// The object that sent the latest pointer event, excluding the iOS confirm button.
    /// MouseActions returns early while m_duringAnimation is set, so this keeps pointing at the
    /// picked hall or seat for the whole animation chain, and every step of that chain reads its
    /// name, position and children.
    /// </summary>
    GameObject m_buttonName;
    /// <summary>
    /// Hall number parsed from the clicked hall's object name, which InitSelectHouse sets to 1..12.
    /// JudgeHallResult compares it with the ticket's hall.
    /// </summary>
    int m_buttonSelectHall;
    /// <summary>
    /// Seat index 0..59 parsed from the clicked seat's object name. JudgeSeat decodes it as row
    /// index/10+1 and seat index%10+1.
    /// </summary>
    int m_buttonSelectSeat;
    /// <summary>
    /// Tablet only: the hall or seat pressed on "down". "exit" over that same object clears it, and
    /// "up" acts only while it is set, so sliding off a button before lifting cancels the press.
    /// </summary>
    GameObject m_SelectClickButton;

    /// <summary>
    /// Difficulty read from GameController in InitGameVariables; 0, 1 and 2 give one, two and three
    /// tickets per test.
    /// </summary>
    int m_currentLevel;
    /// <summary>
    /// Zero-based index of the current test. Only Finish advances it, on success, and NewTest
    /// leaves it alone, so a rebuild of the scene shows the same test's tickets until a success
    /// moves it on.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Each correct seat sets this true, and a wrong hall or wrong seat sets it false. Finish reads
    /// it to choose the success or failure path.
    /// </summary>
    bool m_currentTestIsCorrect = false;
    /// <summary>
    /// Input lock: while true, MouseActions drops every event. A hall or seat pick sets it.
    /// AgainSelect, RightMoveAfter, Finish or NewTest clears it, depending on how the chain ends.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// Tickets per test, indexed by test; filled from the level in InitGameVariables.
    /// </summary>
    int[] m_SelectCounts;
    /// <summary>
    /// Per-test lists in which element i of the hall, row and seat lists belongs to ticket i of
    /// that test.
    /// </summary>
    List<int>[] m_HallNumbers;
    List<int>[] m_RowNumbers;
    List<int>[] m_SeatNumbers;
    int TempNumber;
    float m_SelectSeatCentrePos;
    /// <summary>
    /// Tickets already matched to a seat in the current test. RightMoveAfter compares it with the
    /// ticket count to tell whether the test is complete; NewTest resets it to 0.
    /// </summary>
    int m_SelectCount;  //电影票的选择个数，这个存储可以用
    /// <summary>
    /// Failures counted by Finish. It is private and only ever incremented, so it builds up across
    /// the tests of this instance, and from the second failure on every failure ends the test
    /// through OnTestFinished.
    /// </summary>
    int m_LifeCount = 0;
    //选座界面，座位间隔：1.2f 每排座位数量： 10 行距 1.2f 横行数 6
    
    float m_targetBorderX;
    /// <summary>
    /// Together with m_targetBorderX, holds the width and height of the seat prefab's Idle sprite,
    /// measured in InitBackGround.
    /// </summary>
    float m_targetBorderY;
    #endregion
    #region 资源加载预制体
    /// <summary>
    /// Prefab assets filled by LoadAssetBundle. InitAllfont edits the fonts on these assets
    /// themselves, so every instance made from them afterwards already carries the font.
    /// </summary>
    GameObject m_FunctionGotPrefab;
    GameObject m_TextMeshPrefab;
    GameObject m_SelectSeatPrefab;
    GameObject m_SelectHousePrefab;
    GameObject m_RightSelectTargetPrefab;
    GameObject m_PromptPrefab;
    GameObject m_RightEffectPrefab;
    GameObject m_MovieTicketPrefab;
    GameObject m_MovieInternalPrefab;
    GameObject m_LeftPanelPrefab;
    GameObject m_CurtainPrefab;
    #endregion
    #region  变量并且初始化
    /// <summary>
    /// Where DiscardPlayer parks the base class's player, at y 30, far above the top edge of 6 that
    /// the status bar and background top are aligned to.
    /// </summary>
    Vector3 m_PlayerPos = new Vector3(0, 30, 0);
    /// <summary>
    /// iTween speed for the walk back to the left panel after a wrong hall; the walk to a hall uses
    /// a fixed speed of 2.
    /// </summary>
    int m_PlayerMoveSpeed = 4;
    #endregion
    #region  预制体句柄
    GameObject m_FunctionGot;
    GameObject m_TextMesh;
    GameObject m_SelectSeat;
    GameObject m_SelectHouse;
    GameObject m_RightSelectTarget;
    /// <summary>
    /// Horizontal and vertical bars of the crosshair drawn over a clicked seat, taken from the
    /// children "H" and "V". ProduceSelectTarget moves them onto the seat's row and column.
    /// </summary>
    GameObject m_RightSelectTargetH;
    GameObject m_RightSelectTargetV;
    GameObject m_Prompt;
    GameObject m_RightEffect;
    GameObject m_MovieTicket;
    GameObject m_MovieInternal;
    GameObject m_MovieInternalTop;
    GameObject m_LeftPanel;
    GameObject m_Curtain;
    GameObject m_SelectSeatGroup;
    GameObject m_SelectHouseGroup;
    GameObject m_MovieTicketGroup;
    GameObject m_TextGroup;
    GameObject m_LeftPanelGoalDot;
    GameObject m_SelectSeatGoalDot;
    GameObject m_SelectHouseGoalDot;
    GameObject m_MovieTicketGoalDot;
    /// <summary>
    /// Ticket instances of the current test in creation order. Index i shows ticket i's numbers,
    /// and JudgeSeat returns an index into this list.
    /// </summary>
    List<GameObject> m_MovieTicketIst = new List<GameObject>();
    /// <summary>
    /// The 60 seat buttons; each one's list index equals the number in its name.
    /// </summary>
    List<GameObject> m_SelectSeatIst = new List<GameObject>();
    /// <summary>
    /// The 12 hall buttons, in the order of their names 1..12.
    /// </summary>
    List<GameObject> m_SelectHouseIst = new List<GameObject>();
    /// <summary>
    /// The 6 row number labels beside the seat grid.
    /// </summary>
    List<GameObject> m_RowIst = new List<GameObject>();
    /// <summary>
    /// The 10 seat number labels under the seat grid.
    /// </summary>
    List<GameObject> m_SeatIst = new List<GameObject>();
    /// <summary>
    /// Dark grey used for the row and seat number labels.
    /// </summary>
    Color32 m_TextInitialColor = new Color32(51, 51, 51, 255);
    /// <summary>
    /// Translucent light blue for the crosshair bars; alpha 153 of 255 is 60 percent.
    /// </summary>
    Color32 m_RightSelectTargetColor = new Color32(165,221,255,153);
    /// <summary>
    /// Set once in Awake and passed to InitNewPlayer on every build.
    /// </summary>
    PlayerType m_PlayerType;
    bool m_IsPlayerType;
    //追帧
    GameObject m_PinkPlayerTweenPrefab;
    GameObject m_PinkPlayerPrefab;
    GameObject m_BluePlayerTweenPrefab;
    GameObject m_BluePlayerPrefab;
    GameObject m_PinkPlayerTween;
    GameObject m_BluePlayerTween;
    GameObject m_Player;
    /// <summary>
    /// Animation frames taken from the children of the chosen tween prefab. InitNewPlayer appends
    /// to it and ClearALLTarget empties it, so each build's animator gets exactly one set of
    /// frames.
    /// </summary>
    List<GameObject> m_PlayerTweenIst = new List<GameObject>();

    //变更背景
    GameObject m_BackGroundPrefab;
    /// <summary>
    /// The scene's existing object named "Background", whose sprite is replaced.
    /// </summary>
    GameObject m_BackGround;
    /// <summary>
    /// Optional overlay created when the background prefab has a "Top" child.
    /// </summary>
    GameObject m_BackGroundTop;
    #endregion


    /// <summary>
    /// Awake runs before Start, so the player type is fixed before the first BuildSectionUI reads
    /// it.
    /// </summary>
    void Awake()
    {
        m_IsPlayerType = ResourceManager.Instance.p_isMale;
        if (m_IsPlayerType == true)
        {
            m_PlayerType = PlayerType.Blue;
        }
        else
        {
            m_PlayerType = PlayerType.Pink;
        }
    }

    void Start()
    {
        // The order matters. Prefabs must be loaded before InitAllfont edits them. InitBackGround
        // creates m_FunctionGot, whose goal dots BuildSectionUI looks up. InitGameVariables fills
        // the ticket counts that InitMovieTicket reads. m_currentTest must be 0 so that the first
        // build looks up the goal dots.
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
       
    }
    /// <summary>
    /// Each asset is looked up by a fixed name. LoadAsset returns null for a name the bundle lacks,
    /// and the first use of that field then throws.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerFunctionGot");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerTextMesh");
        m_SelectSeatPrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerSelectSeat");
        m_SelectHousePrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerSelectHouse");
        m_RightSelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerRightSelectTarget");
        m_PromptPrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerPrompt");
        m_RightEffectPrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerRightEffect");
        m_MovieTicketPrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerMovieTicket");
        m_MovieInternalPrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerMovieInternal");
        m_LeftPanelPrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerLeftPanel");
        m_PinkPlayerTweenPrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerPinkPlayerTween");
        m_PinkPlayerPrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerPinkPlayer");
        m_BluePlayerTweenPrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerBluePlayerTween");
        m_BluePlayerPrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerBluePlayer");
        m_CurtainPrefab = p_assetBundle.LoadAsset<GameObject>("FindTheCorrespondingSeatManagerCurtain");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_05Movie");
    }
    /// <summary>
    /// Sets both the TextMesh font and the MeshRenderer material, because a TextMesh draws through
    /// its renderer's material; setting the font alone would leave the old font texture. Each child
    /// path here, such as "Screen/Text" or "Panel/Text", must exist in its prefab.
    /// </summary>
    void InitAllfont()
    {
        //TextMesh
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        //SelectHouse
        m_SelectHousePrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectHousePrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        //Prompt
        m_PromptPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_PromptPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        //MovieTicket
        m_MovieTicketPrefab.transform.Find("Hall").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_MovieTicketPrefab.transform.Find("Hall").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_MovieTicketPrefab.transform.Find("Row").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_MovieTicketPrefab.transform.Find("Row").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_MovieTicketPrefab.transform.Find("Seat").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_MovieTicketPrefab.transform.Find("Seat").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        //Movie
        m_MovieInternalPrefab.transform.Find("Screen/Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_MovieInternalPrefab.transform.Find("Screen/Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        //Player
        m_BluePlayerPrefab.transform.Find("Panel/Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_BluePlayerPrefab.transform.Find("Panel/Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_PinkPlayerPrefab.transform.Find("Panel/Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_PinkPlayerPrefab.transform.Find("Panel/Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    //初始化变量
    protected override void InitGameVariables()
    {
        //当前难度等级
        m_currentLevel = GameController.Instance.currentLevel;
        //初始化每题类型选择数量列表数组
        m_SelectCounts = new int[m_maxTest];
        //初始化题目随机数数组
        m_HallNumbers = new List<int>[m_maxTest];
        m_RowNumbers = new List<int>[m_maxTest];
        m_SeatNumbers = new List<int>[m_maxTest];
        // Draws the numbers for all seven tests at once, so a rebuilt test shows the same tickets.
        // Levels 0, 1 and 2 give 1, 2 and 3 tickets; any other level leaves the count at 0, so no
        // numbers are drawn and InitMovieTicket creates no tickets.
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                m_SelectCounts[i] = 1;
            }
            else if (m_currentLevel == 1)
            {
                m_SelectCounts[i] = 2;
            }
            else if (m_currentLevel == 2)
            {
                m_SelectCounts[i] = 3;
            }
            // InitAllIst must run before InitNumber, which appends to the lists it creates.
            InitAllIst(i);
            InitNumber(i);
        }

    }
    /// <summary>
    /// Gives test Int three empty lists, one each for hall, row and seat numbers.
    /// </summary>
    void InitAllIst(int Int)
    {
        m_HallNumbers[Int] = new List<int>();
        m_RowNumbers[Int] = new List<int>();
        m_SeatNumbers[Int] = new List<int>();
    }
    //初始化随机数
    void InitNumber(int I)
    {
        //厅
        while (m_HallNumbers[I].Count < m_SelectCounts[I])
        {
            //创建第一个
            if (m_HallNumbers[I].Count == 0)
            {
                // The integer Random.Range excludes its upper bound, so the hall is 1..12,
                // matching the twelve hall buttons.
                int D = Random.Range(1, 13);
                m_HallNumbers[I].Add(D);
            }
            else
            {
                // Later tickets copy the first hall, so all tickets of a test share one hall;
                // PlayerMove and JudgeHallResult read only element 0.
                m_HallNumbers[I].Add(m_HallNumbers[I][0]);
            }
        }

        //排
        while (m_RowNumbers[I].Count < m_SelectCounts[I])
        {
            // Rows 1..6, matching the six seat rows; two tickets may share a row.
            int D = Random.Range(1, 7);
            m_RowNumbers[I].Add(D);

        }
        //座
        while (m_SeatNumbers[I].Count < m_SelectCounts[I])
        {
            // Seats 1..10. A draw equal to an earlier seat is dropped and the loop draws again, so
            // seat numbers within a test differ. No two tickets then share a row-and-seat pair,
            // which lets JudgeSeat match a click to at most one ticket.
            int D = Random.Range(1, 11);
            if (m_SeatNumbers[I].Count == 0)
            {
                m_SeatNumbers[I].Add(D);
            }
            else
            {
                bool Repeat = false;
                for (int K = 0; K < m_SeatNumbers[I].Count; K++)
                {
                    if (D == m_SeatNumbers[I][K])
                    {
                        Repeat = true;
                    }
                }
                if (Repeat == false)
                {
                    m_SeatNumbers[I].Add(D);
                }
            }
        }
    }
    /// <summary>
    /// Copies the prefab's sprite onto the scene background at sorting order 0. When the prefab has
    /// a "Top" child, it adds that sprite as an overlay at order 90, above the game objects, with
    /// local y = 6 minus half its height. For example, an overlay 2 units tall sits at y 5, with
    /// its top edge at 6 when the background is at the origin with unit scale.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        float topHeight = 6f;
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        if (BG.transform.Find("Top") != null)
        {
            // A new overlay object is created on every call.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0, topHeight - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    /// <summary>
    /// The status bar gets the same top alignment as the overlay: its centre sits half its height
    /// below y 6.
    /// </summary>
    void InitBackGround()
    {
        float topHeight = 6f;
        ChangeBackGround(m_BackGroundPrefab);
        //状态栏
        p_statusBar.transform.position = new Vector3(0f, topHeight - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0f);
        //GetGot
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;
        //目标位
        m_targetBorderX = m_SelectSeatPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_SelectSeatPrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.y;
    }
    /// <summary>
    /// Finds the goal dots only on test 0. Later tests reuse the saved references, which stay valid
    /// because m_FunctionGot survives each rebuild. The dots are then moved to their fixed spots on
    /// every build.
    /// </summary>
    void InitPritAndAllDot()
    {
        if (m_currentTest == 0)
        {
            m_LeftPanelGoalDot = m_FunctionGot.transform.Find("LeftPanelGoalDot").gameObject;
            m_SelectSeatGoalDot = m_FunctionGot.transform.Find("SelectSeatGoalDot").gameObject;
            m_SelectHouseGoalDot = m_FunctionGot.transform.Find("SelectHouseGoalDot").gameObject;
            m_MovieTicketGoalDot = m_FunctionGot.transform.Find("MovieTicketGoalDot").gameObject;
        }
        else
        {
            //do nothing
        }
        // Puts the left panel's left edge at x -8. For example, a panel 4 units wide has extents
        // 2, so its centre goes to x -6.
        m_LeftPanelGoalDot.transform.localPosition = new Vector3(-8f + m_LeftPanelPrefab.GetComponent<SpriteRenderer>().bounds.extents.x, 0f, 0);
        m_SelectSeatGoalDot.transform.localPosition = new Vector3(-3.5f, 2f, 0);
        m_SelectHouseGoalDot.transform.localPosition = new Vector3(-2.85f, 3.5f, 0);
        // Reads the left panel dot's world position set just above, so this line must stay after
        // that one. Tickets start 0.5 below the panel centre.
        m_MovieTicketGoalDot.transform.localPosition = new Vector3(m_LeftPanelGoalDot.transform.position.x, m_LeftPanelGoalDot.transform.position.y - 0.5f, 0);
    }
    //构建速记Sec
    protected override void BuildSectionUI()
    {
        // The goal dots must be placed first, because every later init places its objects at one
        // of them.
        InitPritAndAllDot();
        //玩家
        DiscardPlayer();
        InitNewPlayer(m_PlayerType);
        // The player stays hidden until PlayerMove shows it beside the clicked hall.
        m_Player.SetActive(false);
        //组件初始化
        InitGroup();
        InitSelectHouse();
        InitLeftPanel();
        InitMovieTicket();
        // The interior is built hidden; ShowMovieInternal reveals it after a correct hall.
        InitMovieInternal(false);
    }
    #region  游戏中一些组件的初始化构建
    /// <summary>
    /// Parks the base class's player hidden, with frozen rotation and a 0.6 scale, because this
    /// section animates its own m_Player instead.
    /// </summary>
    void DiscardPlayer()
    {
        //玩家准备
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.gameObject.SetActive(false);
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        p_player.transform.position = m_PlayerPos;
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
    }
    /// <summary>
    /// Blue and Pink do the same work with different prefabs. Each instantiates the player at the
    /// left panel dot, adds a SpriteAnimator to its "Target" child and fills it with one sprite per
    /// child of the matching tween prefab, in child order.
    /// </summary>
    void InitNewPlayer(PlayerType Type)
    {
        switch (Type)
        {
            case PlayerType.Blue:
                //预制体赋值
                m_Player = Instantiate(m_BluePlayerPrefab);
                m_Player.name = "Player";
                //设置位置
                m_Player.transform.position = m_LeftPanelGoalDot.transform.position;
                //追陈动画添加
                foreach (Transform t in m_BluePlayerTweenPrefab.transform)
                {
                    m_PlayerTweenIst.Add(t.gameObject);
                }
                m_Player.transform.Find("Target").gameObject.AddComponent<SpriteAnimator>();
                m_Player.transform.Find("Target").GetComponent<SpriteAnimator>().sprites = new Sprite[m_PlayerTweenIst.Count];
                for (int i = 0; i < m_PlayerTweenIst.Count; i++)
                {
                    m_Player.transform.Find("Target").GetComponent<SpriteAnimator>().sprites[i] = m_PlayerTweenIst[i].GetComponent<SpriteRenderer>().sprite;
                }
                // Starts the animation at 6 frames per second and passes -1 as the cycle count;
                // BuildSectionUI hides the player right after.
                PlayTween(true, 6, -1);
                break;
            case PlayerType.Pink:
                //预制体赋值
                m_Player = Instantiate(m_PinkPlayerPrefab);
                m_Player.name = "Player";
                //设置位置
                m_Player.transform.position = m_LeftPanelGoalDot.transform.position;
                //追陈动画添加
                foreach (Transform t in m_PinkPlayerTweenPrefab.transform)
                {
                    m_PlayerTweenIst.Add(t.gameObject);
                }
                m_Player.transform.Find("Target").gameObject.AddComponent<SpriteAnimator>();
                m_Player.transform.Find("Target").GetComponent<SpriteAnimator>().sprites = new Sprite[m_PlayerTweenIst.Count];
                for (int i = 0; i < m_PlayerTweenIst.Count; i++)
                {
                    m_Player.transform.Find("Target").GetComponent<SpriteAnimator>().sprites[i] = m_PlayerTweenIst[i].GetComponent<SpriteRenderer>().sprite;
                }
                PlayTween(true, 6, -1);
                break;
            case PlayerType.none:
                //预制体赋值
                m_Player = p_player;
                break;
        }
    }
    /// <summary>
    /// Only switches the animation on or off, keeping the speed and cycles set by the
    /// three-argument overload. Both overloads need the SpriteAnimator that InitNewPlayer adds.
    /// </summary>
    void PlayTween(bool IsTrue)
    {
        m_Player.transform.Find("Target").GetComponent<SpriteAnimator>().enableAnimation = IsTrue;
    }
    void PlayTween(bool IsTrue, int Speed, int Loop)
    {
        m_Player.transform.Find("Target").GetComponent<SpriteAnimator>().framesPerSecond = Speed;
        m_Player.transform.Find("Target").GetComponent<SpriteAnimator>().totalCycles = Loop;
        m_Player.transform.Find("Target").GetComponent<SpriteAnimator>().enableAnimation = IsTrue;
    }
    /// <summary>
    /// Four empty roots at the origin. Children placed in world space therefore get the same local
    /// coordinates, which the arrange functions rely on when they mix the two.
    /// </summary>
    void InitGroup()
    {
        //创建SelectSeat组
        m_SelectSeatGroup = new GameObject("SelectSeatGroup");
        m_SelectSeatGroup.transform.position = Vector3.zero;
        m_SelectHouseGroup = new GameObject("SelectHouseGroup");
        m_SelectHouseGroup.transform.position = Vector3.zero;
        m_TextGroup = new GameObject("TextGroup");
        m_TextGroup.transform.position = Vector3.zero;
        m_MovieTicketGroup = new GameObject("MovieTicketGroup");
        m_MovieTicketGroup.transform.position = Vector3.zero;
    }
    /// <summary>
    /// Makes twelve halls named and labelled 1..12; the name is parsed into m_buttonSelectHall. All
    /// twelve start at the hall dot, and ArrangeTarget spreads them into 3 rows of 4, 3 apart
    /// across and 3.5 apart downward.
    /// </summary>
    void InitSelectHouse()
    {
        //门厅介入上，有基点//有行距//所以使用4竖排摆放
        for (int i = 0; i < 12; i++)
        {
            m_SelectHouse = Instantiate(m_SelectHousePrefab);
            m_SelectHouse.name = (i + 1).ToString();
            m_SelectHouse.transform.Find("Text").GetComponent<TextMesh>().text = (i + 1).ToString();
            m_SelectHouse.transform.parent = m_SelectHouseGroup.transform;
            m_SelectHouse.transform.localPosition = m_SelectHouseGoalDot.transform.position;
            m_SelectHouse.AddComponent<OnMouseAction>();
            m_SelectHouseIst.Add(m_SelectHouse);
        }
        ArrangeTarget(m_SelectHouseIst, 3f, -3.5f, ArrangeType.MoreRowFixedNumHorizontal, m_SelectHouseIst.Count, 4);
    }
    /// <summary>
    /// Makes 60 seats named 0..59 at the seat dot (-3.5, 2), then lays them out in 6 rows of 10,
    /// 1.2 apart. Row k (counting from 0) ends up at y 2 - 1.2k, and seat index 10k + c sits at x
    /// -3.5 + 1.2c.
    /// </summary>
    void InitSelectSeat()
    {
        //60个子物体 ，10连排 座位间隔：1.2f 每排座位数量： 10 行距 1.2f
        for (int i = 0; i < 60; i++)
        {
            m_SelectSeat = Instantiate(m_SelectSeatPrefab);
            m_SelectSeat.name = i.ToString();
            m_SelectSeat.transform.parent = m_SelectSeatGroup.transform;
            m_SelectSeat.transform.localPosition = m_SelectSeatGoalDot.transform.position;
            m_SelectSeat.AddComponent<OnMouseAction>();
            m_SelectSeatIst.Add(m_SelectSeat);
        }
        ArrangeTarget(m_SelectSeatIst, 1.2f, -1.2f, ArrangeType.MoreRowFixedNumHorizontal, m_SelectSeatIst.Count, 10);
    }
    void InitLeftPanel()
    {
        m_LeftPanel = Instantiate(m_LeftPanelPrefab);
        m_LeftPanel.name = "LeftPanel";
        m_LeftPanel.transform.position = m_LeftPanelGoalDot.transform.position;
    }
    /// <summary>
    /// The seat group is moved under the interior, so it shows, hides and is destroyed together
    /// with it. InitSelectSeat therefore has to run after the interior exists.
    /// </summary>
    void InitMovieInternal(bool IsShow)
    {
        m_MovieInternal = Instantiate(m_MovieInternalPrefab);
        m_MovieInternal.name = "MovieInternal";
        m_MovieInternal.transform.position = Vector3.zero;
        m_MovieInternalTop = m_MovieInternal.transform.Find("Screen").gameObject;
        //显隐
        m_MovieInternal.SetActive(IsShow);
        InitSelectSeat();
        m_SelectSeatGroup.transform.parent = m_MovieInternal.transform;
        InitMovieInternalText();
    }
    /// <summary>
    /// Row labels start at (-4.25, 2) and step down by 1.2, level with the seat rows. Seat labels
    /// start at (-3.5, -4.8) and step right by 1.2, under the seat columns. InitTargetText creates
    /// each label under TextGroup, and it is then moved under the interior's "Text" child;
    /// m_TextMesh keeps only the last one.
    /// </summary>
    void InitMovieInternalText()
    {
        //初始化排字友组
        for (int i = 0; i < 6; i++)
        {
            InitTargetText(ref m_TextMesh, new Vector3(-4.25f, 2, 0), (i + 1).ToString(), m_TextInitialColor, 35);
            m_TextMesh.transform.parent = m_MovieInternal.transform.Find("Text");
            m_RowIst.Add(m_TextMesh);
        }
        ArrangeTarget(m_RowIst, 1.2f, -1.2f, ArrangeType.OneRowRandomNumVertical);
        //初始化座对字友组
        for (int i = 0; i < 10; i++)
        {
            InitTargetText(ref m_TextMesh, new Vector3(-3.5f, -4.8f, 0), (i + 1).ToString(), m_TextInitialColor, 45);
            m_TextMesh.transform.parent = m_MovieInternal.transform.Find("Text");
            m_SeatIst.Add(m_TextMesh);
        }
        ArrangeTarget(m_SeatIst, 1.2f, -1.2f, ArrangeType.OneRowRandomNumHorizontal);
    }
    /// <summary>
    /// Stacks one ticket per drawn number on the ticket dot, labelled with hall, row and seat, then
    /// spreads them vertically 3.5 apart. Ticket 0 ends lowest: two tickets go to -1.75 and +1.75
    /// from the dot, three to -3.5, 0 and +3.5.
    /// </summary>
    void InitMovieTicket()
    {
        for (int i = 0; i < m_SelectCounts[m_currentTest]; i++)
        {
            m_MovieTicket = Instantiate(m_MovieTicketPrefab);
            m_MovieTicket.name = "MovieTicket";
            m_MovieTicket.transform.parent = m_MovieTicketGroup.transform;
            m_MovieTicket.transform.position = m_MovieTicketGoalDot.transform.position;
            m_MovieTicket.transform.Find("Hall").GetComponent<TextMesh>().text = m_HallNumbers[m_currentTest][i] + "号厅";
            m_MovieTicket.transform.Find("Row").GetComponent<TextMesh>().text = m_RowNumbers[m_currentTest][i] + "排";
            m_MovieTicket.transform.Find("Seat").GetComponent<TextMesh>().text = m_SeatNumbers[m_currentTest][i] + "号座";
            m_MovieTicketIst.Add(m_MovieTicket);
        }
        //排列电影票
        CentreArrangeTarget(m_MovieTicketIst, 3.5f, false, ArrangeType.CentreArrangeVertical);
    }
    /// <summary>
    /// Uses the same anchor as the crosshair, the seat dot shifted by (5.4, -3). Sorting order 50
    /// on every child draws the effect above the seats.
    /// </summary>
    void InitRightEffect()
    {
        Vector3 pos = new Vector3(m_SelectSeatGoalDot.transform.position.x + 5.4f, m_SelectSeatGoalDot.transform.position.y - 3, 0);
        m_RightEffect = Instantiate(m_RightEffectPrefab);
        m_RightEffect.name = "RightEffect";
        m_RightEffect.transform.position = pos;
        foreach (Transform rightEffect in m_RightEffect.transform)
        {
            rightEffect.GetComponent<SpriteRenderer>().sortingOrder = 50;
        }

    }
    /// <summary>
    /// Shows the prompt at the clicked seat, with its text one sorting step above its background.
    /// </summary>
    void InitPrompt(Vector3 Pos)
    {
        m_Prompt = Instantiate(m_PromptPrefab);
        m_Prompt.name = "RightEffect";
        m_Prompt.transform.position = Pos;
        m_Prompt.GetComponent<Renderer>().sortingOrder = 20;
        m_Prompt.transform.Find("Text").GetComponent<SetSortingOrder>().sortingOrder = 21;
    }
    void InitCurtain()
    {
        Vector3 pos = new Vector3(1.75f, 0, 0);
        m_Curtain = Instantiate(m_CurtainPrefab);
        m_Curtain.name = "Curtain";
        m_Curtain.transform.position = pos;
    }
    /// <summary>
    /// Builds the crosshair at the anchor; ProduceSelectTarget then moves its bars onto the clicked
    /// seat.
    /// </summary>
    void InitRightSelectTarget()
    {
        //创建标颜色位置
        Vector3 pos = new Vector3(m_SelectSeatGoalDot.transform.position.x + 5.4f, m_SelectSeatGoalDot.transform.position.y - 3, 0);
        m_RightSelectTarget = Instantiate(m_RightSelectTargetPrefab);
        m_RightSelectTarget.name = "RightSelectTarget";
        m_RightSelectTarget.transform.position = pos;
        m_RightSelectTargetH = m_RightSelectTarget.transform.Find("H").gameObject;
        m_RightSelectTargetV = m_RightSelectTarget.transform.Find("V").gameObject;
        m_RightSelectTargetH.GetComponent<SpriteRenderer>().color = m_RightSelectTargetColor;
        m_RightSelectTargetV.GetComponent<SpriteRenderer>().color = m_RightSelectTargetColor;
    }
    /// <summary>
    /// TextTarget is passed by ref, so the caller's field receives the new instance. Parenting
    /// happens before positioning, and TextPos is used as a world position.
    /// </summary>
    void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, Color32 color, int FontSize)
    {
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.GetComponent<TextMesh>().color = color;
        TextTarget.GetComponent<TextMesh>().fontSize = FontSize;
    }
    #endregion
    #region  排列数组函数                                                                   
    //组数量排列（经本类组数量排列：在Start中使用，只用来初始化物体数量多份按钮做的防穿插处理）
    // S1  排列物体列表  S2  物体横间距  S3  几组
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Chains the items along +x from the first item's position. Items whose index is a
        // multiple of SeveralGroup (index 1 excepted) get an extra GroupObjdistanceX. For example,
        // with SeveralGroup 3, a spacing of 1 and a gap of 0.5, starting at x 0, the items land at
        // 0, 1, 2, 3.5, 4.5, 5.5, 7.
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                //安排间距
                if ((i == (i / SeveralGroup) * SeveralGroup) && i > 1)
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1, 0, 0);
                }
                else
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);

                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    //排列物体函数
    //0  水平向右排列 （物体数量不定，物体间距固定） 
    //1  垂直向上排列 （物体数量不定，物体间距固定）
    //2  水平中心排列 （物体数量不定，物体间距固定）
    //3  垂直中心排列 （物体数量不定，物体间距固定）

    //4  横几个排列竖（按横排序，竖排固定，每竖排的个数固定，物体数量随机）
    //5  竖几个排列横（按竖排序，横排固定，每竖排的个数固定，物体数量随机）
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // Builds a grid by chaining from the first item. The outer loop runs once per row or
        // column, ceil(Count/Num) times, and each pass re-lays every later item in one line from
        // that pass's first item, so the last pass to reach an item decides where it ends up.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    // Vertical variant: columns of Num items step by ObjdistanceY, and each new
                    // column starts ObjdistanceX to the side of the previous column's first item.
                    for (int j = 0; j < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); j++)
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
                case ArrangeType.MoreRowFixedNumHorizontal:
                    for (int j = 0; j < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); j++)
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
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    /// <summary>
    /// Chains the items in one line from the first item: rightward by ObjdistanceX, or along y by
    /// ObjdistanceY, which goes downward when it is negative.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                //水平向右排
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;
                //垂直向上排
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
    //CentreArrangeTarget(...)
    // x对于水平坐标，y对于竖直坐标
    //S1   物体位置写入列表     S2   物体间距   S3  动画开启
    //SS1  水平中心排列        SS2 竖直中心排列  
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        // Spreads items that start on one point symmetrically about it, along x or y, Objdistance
        // apart. The instant path reads world positions and writes localPosition, which match only
        // under a parent at the origin. The tween path moves each item over 1 second with a
        // bounce.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    // A single item stays where it is.
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    // For an even count, the halves move by half steps. With 4 items and a
                    // distance of 2, items 1 and 0 go -1 and -3, and items 2 and 3 go +1 and +3,
                    // so no item sits on the centre.
                    if (Ist.Count % 2 == 0)
                    {
                        //中心像右移（总数除2）
                        float D = Objdistance / 2f;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == (Ist.Count / 2) - 1)
                            {
                                if (IsTween == true)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - D, "time", 1, "easeType", iTween.EaseType.easeOutBounce));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - D, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                D = D + Objdistance;
                            }
                            else
                            {
                                if (IsTween == true)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", (Ist[i].transform.position.x - D), "easeType", iTween.EaseType.easeOutBounce, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - D, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                D = D + Objdistance;
                            }

                        }
                        //中心像左移（总数除2）
                        float K = Objdistance / 2f;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween == true)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", (Ist[Ist.Count / 2].transform.position.x + K), "easeType", iTween.EaseType.easeOutBounce, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + K, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                K = K + Objdistance;
                            }
                            else
                            {
                                if (IsTween == true)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", (Ist[i].transform.position.x + K), "easeType", iTween.EaseType.easeOutBounce, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + K, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                K = K + Objdistance;
                            }
                        }

                    }
                    //单数ok
                    else
                    {
                        // For an odd count, the middle item Count/2 stays put and the others move
                        // whole steps. With 3 items and a distance of 3.5, they go to -3.5, 0 and
                        // +3.5.
                        float D = Objdistance;
                        for (int i = (Ist.Count / 2) - 1; i >= 0; i--)
                        {
                            if (IsTween == true)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", (Ist[i].transform.position.x - D), "easeType", iTween.EaseType.easeOutBounce, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - D, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            D = D + Objdistance;
                        }
                        float K = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween == true)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", (Ist[i].transform.position.x + K), "easeType", iTween.EaseType.easeOutBounce, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + K, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            K = K + Objdistance;
                        }
                    }
                    break;
                case ArrangeType.CentreArrangeVertical:
                    // Same layout along y, with lower indices moved down. The vertical ticket
                    // column therefore has ticket 0 at the bottom.
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    if (Ist.Count % 2 == 0)
                    { //中心向上移（总数除2）
                        float D = Objdistance / 2f;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == (Ist.Count / 2) - 1)
                            {
                                if (IsTween == true)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - D, "time", 1, "easeType", iTween.EaseType.easeOutBounce));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - D, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                D = D + Objdistance;
                            }
                            else
                            {
                                if (IsTween == true)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", (Ist[i].transform.position.y - D), "easeType", iTween.EaseType.easeOutBounce, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - D, Ist[i].transform.position.z);
                                }
                                D = D + Objdistance;
                            }

                        }
                        //中心向下移（总数除2）
                        float K = Objdistance / 2f;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween == true)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", (Ist[Ist.Count / 2].transform.position.y + K), "easeType", iTween.EaseType.easeOutBounce, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + K, Ist[Ist.Count / 2].transform.position.z);
                                }
                                K = K + Objdistance;
                            }
                            else
                            {
                                if (IsTween == true)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", (Ist[i].transform.position.y + K), "easeType", iTween.EaseType.easeOutBounce, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + K, Ist[i].transform.position.z);
                                }
                                K = K + Objdistance;
                            }
                        }
                    }
                    //单数ok
                    else
                    {
                        float D = Objdistance;
                        for (int i = (Ist.Count / 2) - 1; i >= 0; i--)
                        {
                            if (IsTween == true)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", (Ist[i].transform.position.y - D), "easeType", iTween.EaseType.easeOutBounce, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - D, Ist[i].transform.position.z);
                            }
                            D = D + Objdistance;
                        }
                        float K = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween == true)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", (Ist[i].transform.position.y + K), "easeType", iTween.EaseType.easeOutBounce, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + K, Ist[i].transform.position.z);
                            }
                            K = K + Objdistance;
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
    #endregion
    #region  鼠标事件，委托Sec
    //此部分本来没必要 ，但是什么交互按键相应事件背景添加，延迟太长
    void RedoCurrentTest()
    {
        // A redo is ignored during an animation chain. Otherwise it clears the result flag and
        // rebuilds the current test through NewTest.
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }
    /// <summary>
    /// Tablet input works in two phases: "down" marks the hall or seat and lights its "Enter"
    /// child, and "up" commits it. "enter" does nothing, since a finger has no hover.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                {
                    if (sender != p_iOSConfirmButton)
                    {
                        //do nothing
                    }
                    break;
                }
            case "exit":
                {
                    if (sender != p_iOSConfirmButton)
                    {
                        // Leaving the marked object un-marks it and removes its highlight, so the
                        // following "up" commits nothing.
                        if (m_buttonName.transform.parent.name == "SelectSeatGroup")
                        {
                            if (m_SelectClickButton == m_buttonName)
                            {
                                m_SelectClickButton = null;
                                m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                            }
                        }

                        if (m_buttonName.transform.parent.name == "SelectHouseGroup")
                        {
                            if (m_SelectClickButton == m_buttonName)
                            {
                                m_SelectClickButton = null;
                                m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                            }
                        }
                    }
                    break;
                }
            case "down":
                {
                    if (sender == p_iOSConfirmButton)
                    {
                        //do nothing
                    }
                    else
                    {
                        // Only children of the seat group or the hall group can be marked.
                        if (m_buttonName.transform.parent.name == "SelectSeatGroup")
                        {
                            m_SelectClickButton = m_buttonName;
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        }
                        if (m_buttonName.transform.parent.name == "SelectHouseGroup")
                        {
                            m_SelectClickButton = m_buttonName;
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        }
                    }


                    break;
                }
            case "up":
                if (sender != p_iOSConfirmButton)
                {
                    if (m_buttonName.transform.parent.name == "SelectSeatGroup")
                    {
                        // A seat commits only while a press is marked. The steps match the desktop
                        // "down" branch: lock input, show "End", disable the collider against a
                        // second pick, then draw the crosshair.
                        if (m_SelectClickButton)
                        {
                            m_duringAnimation = true;
                            m_SelectClickButton = null;
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                            m_buttonName.transform.Find("End").gameObject.SetActive(true);
                            m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
                            m_buttonSelectSeat = int.Parse(m_buttonName.name);
                            ProduceSelectTarget();
                        }
                    }

                    else if (m_buttonName.transform.parent.name == "SelectHouseGroup")
                    {
                        // A hall commit dims the other halls and, after 0.5 seconds, sends the
                        // player to the picked hall.
                        if (m_SelectClickButton)
                        {
                            m_duringAnimation = true;
                            m_SelectClickButton = null;
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                            m_buttonSelectHall = int.Parse(m_buttonName.name);
                            ClickEvent();
                            Invoke("PlayerMove", 0.5f);
                        }
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Runs the base handling first, then drops blocked input and events from status bar children.
    /// It sends tablets to iOSMouseActions and handles desktop hover and click here.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Nothing, including the base handling and redo, reacts during an animation chain.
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
        // The confirm button is not stored, so m_buttonName keeps the last hall or seat.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        if (ResourceManager.Instance.isTablet == true)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                // Desktop hover lights the "Enter" child of a hall or seat, and "exit" turns it
                // off.
                case "enter":
                    {
                        if (m_buttonName.transform.parent.name == "SelectSeatGroup")
                        {
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        }
                        if (m_buttonName.transform.parent.name == "SelectHouseGroup")
                        {
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        }
                        break;
                    }

                case "exit":
                    if (m_buttonName.transform.parent.name == "SelectSeatGroup")
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                    }
                    if (m_buttonName.transform.parent.name == "SelectHouseGroup")
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                    }
                    break;
                case "down":

                    // On desktop a seat is picked at once on "down". Its collider is disabled, so
                    // a seat can be picked only once per build of the scene.
                    if (m_buttonName.transform.parent.name == "SelectSeatGroup")
                    {
                        m_duringAnimation = true;
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        m_buttonName.transform.Find("End").gameObject.SetActive(true);
                        //关闭碰撞体，防止再次点击
                        m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
                        m_buttonSelectSeat = int.Parse(m_buttonName.name);
                        ProduceSelectTarget();
                    }
                    // The hall pick matches the tablet "up" path: dim the others, then walk the
                    // player over after 0.5 seconds.
                    if (m_buttonName.transform.parent.name == "SelectHouseGroup")
                    {
                        m_duringAnimation = true;
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_buttonSelectHall = int.Parse(m_buttonName.name);
                        ClickEvent();
                        Invoke("PlayerMove", 0.5f);
                    }
                    break;
            }
        }
    }
    #endregion
    #region  键值对应函数
    //设置前后位置(Obj位置，AscendNum 添加量)
    void SetMoveTargetLay(GameObject Obj, int AscendNum)
    {
        // Shifts the sorting order of each direct child of Obj by AscendNum, and every such child
        // needs a Renderer. JudgeSelectSeat adds 10 so a flying ticket draws above the seats, and
        // RightMoveAfter takes the 10 off again.
        foreach (Transform t in Obj.transform)
        {
            t.GetComponent<Renderer>().sortingOrder=t.GetComponent<Renderer>().sortingOrder+AscendNum;
        }
    }
    /// <summary>
    /// Fades every other hall to 60 percent alpha after 0.5 seconds. The picked hall loses its
    /// highlight, turns its number blue and has its collider disabled so it cannot be picked again.
    /// </summary>
    void ClickEvent()
    {
        for (int i = 0; i < m_SelectHouseIst.Count; i++)
        {
            if (m_SelectHouseIst[i] != m_buttonName)
            {
                //大厅消失
                iTween.ColorTo(m_SelectHouseIst[i], iTween.Hash("a", 0.6, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
                iTween.ColorTo(m_SelectHouseIst[i], iTween.Hash("a", 0.6, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
            }
            else
            {
                //安排点击Input模式
                m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(60, 120, 210, 255);
                //关闭碰撞体，防止再次点击
                m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Recreates the player if it was destroyed. It stands the player upright 1.7 below the picked
    /// hall, turns on the walk animation, shows a panel with the ticket's hall (not the picked
    /// one), and walks it along x to the hall at speed 2.
    /// </summary>
    void PlayerMove()
    {
        if (m_Player == null)
        {
            InitNewPlayer(m_PlayerType);
        }
        m_Player.transform.position = new Vector3(m_Player.transform.position.x, m_buttonName.transform.position.y - 1.7f, 0);
        m_Player.transform.localEulerAngles=Vector3.zero;
        m_Player.SetActive(true);
        //播放动画
        PlayTween(true);
        m_Player.transform.Find("Panel").gameObject.SetActive(true);
        m_Player.transform.Find("Panel/Text").GetComponent<TextMesh>().text = m_HallNumbers[m_currentTest][0] + "号厅";
        //玩家移动
        iTween.MoveTo(m_Player, iTween.Hash("x", m_buttonName.transform.position.x, "speed", 2, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "PalyerMoveAfter", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Hides the panel, stops the walk and turns the player 90 degrees over 0.5 seconds, then
    /// judges the hall.
    /// </summary>
    void PalyerMoveAfter()
    {
        m_Player.transform.Find("Panel").gameObject.SetActive(false);
        PlayTween(false);
        iTween.RotateAdd(m_Player, iTween.Hash("z", 90, "time", 0.5, "oncomplete", "JudgeHallResult", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// A correct hall scales and fades the curtain in over 1 second and then opens the interior. A
    /// wrong hall marks the button with "Error" and turns the player another 90 degrees, 180 in
    /// all. The player then walks back to the left panel, and AgainSelectHall runs next.
    /// </summary>
    void JudgeHallResult()
    {
        //判断所选大厅是否正确
        bool r = m_buttonSelectHall == m_HallNumbers[m_currentTest][0];
        if (r)
        {
            InitCurtain();
            iTween.ScaleFrom(m_Curtain, iTween.Hash("scale", Vector3.zero, "time", 1, "easetype", iTween.EaseType.easeOutBounce));
            iTween.ColorFrom(m_Curtain, iTween.Hash("a", 0, "time", 1, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "ShowMovieInternal", "oncompletetarget", this.gameObject));
        }
        else
        {
            m_currentTestIsCorrect = false;
            m_buttonName.transform.Find("Error").gameObject.SetActive(true);
            m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = new Color32(255, 255, 255, 255);
            //关闭碰撞体，防止再次点击
            m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
            //转
            iTween.RotateAdd(m_Player, iTween.Hash("z", 90, "time", 0.5));
            iTween.MoveTo(m_Player, iTween.Hash("x", m_LeftPanelGoalDot.transform.position.x, "speed", m_PlayerMoveSpeed, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "AgainSelectHall", "oncompletetarget", this.gameObject));
            PlayTween(true);
        }
    }

    /// <summary>
    /// Hides all halls and the player, shows the interior titled with the picked hall (which equals
    /// the ticket hall here), and fades the curtain out. When the fade ends, AgainSelect unlocks
    /// input for seat picking.
    /// </summary>
    void ShowMovieInternal()
    {
        for (int i = 0; i < m_SelectHouseIst.Count; i++)
        {
            m_SelectHouseIst[i].SetActive(false);
        }
        m_Player.SetActive(false);
        m_MovieInternal.SetActive(true);
        m_MovieInternal.transform.Find("Screen/Text").GetComponent<TextMesh>().text = m_buttonSelectHall + "号厅";
        iTween.ColorTo(m_Curtain, iTween.Hash("a", 0, "time", 1, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "AgainSelect", "oncompletetarget", this.gameObject));

    }
    /// <summary>
    /// Restores full alpha on all halls at once and starts the failure report. Input is unlocked
    /// immediately, before Finish runs 0.5 seconds later.
    /// </summary>
    void AgainSelectHall()
    {
        for (int i = 0; i < m_SelectHouseIst.Count; i++)
        {
            iTween.ColorTo(m_SelectHouseIst[i], iTween.Hash("a", 1, "time", 0, "easetype", iTween.EaseType.easeOutBounce));
            iTween.ColorTo(m_SelectHouseIst[i], iTween.Hash("a", 1, "time", 0, "easetype", iTween.EaseType.easeOutBounce));
        }
        InvokeFinish();
        AgainSelect();
    }
    void AgainSelect()
    {
        m_duringAnimation = false;
    }
    /// <summary>
    /// Lays the horizontal bar along the clicked seat's row and the vertical bar along its column,
    /// then grows them from zero width and height after 0.5 seconds. The judgment runs 1.5 seconds
    /// after the click, once both bars have grown.
    /// </summary>
    void ProduceSelectTarget()
    {
        InitRightSelectTarget();
        m_RightSelectTargetH.transform.position = new Vector3(m_RightSelectTarget.transform.position.x - 6.5f, m_buttonName.transform.position.y, 0);
        m_RightSelectTargetV.transform.position = new Vector3(m_buttonName.transform.position.x, m_RightSelectTarget.transform.position.y - 4f, 0);
        iTween.ScaleFrom(m_RightSelectTargetH, iTween.Hash("x", 0, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
        iTween.ScaleFrom(m_RightSelectTargetV, iTween.Hash("y", 0, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
        Invoke("JudgeSelectSeat", 1.5f);
    }
    /// <summary>
    /// On a match, the ticket grows to 1.1 for 0.5 seconds. After a 1 second delay it flies to the
    /// seat while shrinking to 0.28, and RightMoveAfter follows. The count rises at once, not when
    /// the flight ends. A miss shows the prompt.
    /// </summary>
    void JudgeSelectSeat()
    {
        //得到结果
        bool r = JudgeSeat() >= 0;
        if (r)
        {
            m_currentTestIsCorrect = true;
            SetMoveTargetLay(m_MovieTicketIst[JudgeSeat()], 10);
            iTween.ScaleTo(m_MovieTicketIst[JudgeSeat()], iTween.Hash("scale", new Vector3(1.1f, 1.1f, 1.1f), "time", 0.5, "easetype", iTween.EaseType.easeOutBounce));
            iTween.MoveTo(m_MovieTicketIst[JudgeSeat()], iTween.Hash("position", m_buttonName.transform.position, "time", 1, "delay", 1, "easetype", iTween.EaseType.easeOutBounce));
            iTween.ScaleTo(m_MovieTicketIst[JudgeSeat()], iTween.Hash("scale", new Vector3(0.28f, 0.28f, 0.28f), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "RightMoveAfter", "oncompletetarget", this.gameObject));
            m_SelectCount++;
        }
        else
        {
            m_currentTestIsCorrect = false;
            ProducePrompt();
        }
    }
    /// <summary>
    /// Returns the index of the ticket whose row and seat match the clicked seat, or -1. For
    /// example, seat index 23 decodes to row 23/10+1 = 3 and seat 23%10+1 = 4. The loop runs over
    /// the ticket list, which has one entry per drawn number of the current test.
    /// </summary>
    int JudgeSeat()
    {
        int r = -1;
        for (int i = 0; i < m_MovieTicketIst.Count; i++)
        {
            if ((m_buttonSelectSeat / 10) + 1 == m_RowNumbers[m_currentTest][i] && (m_buttonSelectSeat % 10) + 1 == m_SeatNumbers[m_currentTest][i])
            {
                r = i;
                break;
            }
            else
            {
                r = -1;
            }
        }
        return r;
    }
    void RightMoveAfter()
    {
        // JudgeSeat is called again here. It finds the same ticket because m_buttonSelectSeat
        // cannot change while input is locked, so this undoes the +10 from JudgeSelectSeat.
        SetMoveTargetLay(m_MovieTicketIst[JudgeSeat()], -10);
        if (m_RightSelectTarget != null)
        {
            Destroy(m_RightSelectTarget);
        }
        // Once every ticket is seated, the success effect follows. Otherwise input unlocks for the
        // next seat.
        if (m_SelectCount >= m_MovieTicketIst.Count)
        {
            Invoke("ProduceRightEffect", 0.5f);
        }
        else
        {
            m_duringAnimation = false;
        }
    }
    /// <summary>
    /// Every child of the effect grows from zero after 0.5 seconds. Only the first child's
    /// completion continues to HideTargetPanelStar, so the effect prefab needs at least one child
    /// for Finish to be reached.
    /// </summary>
    void ProduceRightEffect()
    {
        InitRightEffect();

        for (int i = 0; i < m_RightEffect.transform.childCount; i++)
        {
            if (i == 0)
            {
                iTween.ScaleFrom(m_RightEffect.transform.GetChild(i).gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5, "delay", 0.5, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "HideTargetPanelStar", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.ScaleFrom(m_RightEffect.transform.GetChild(i).gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5, "delay", 0.5, "easetype", iTween.EaseType.easeOutExpo));
            }
        }
    }
    void HideTargetPanelStar()
    {
        // Fades the effect out over 1 second, then reports through InvokeFinish.
        iTween.ColorTo(m_RightEffect, iTween.Hash("a", 0, "time", 1, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// Shows the prompt at the wrong seat, then closes it after 1 second through HihePrompt.
    /// </summary>
    void ProducePrompt()
    {
        Vector3 pos = m_buttonName.transform.position;
        InitPrompt(pos);
        Invoke("HihePrompt", 1f);
    }
    void HihePrompt()
    {
        // Marks the wrong seat with "Error", removes the crosshair, and fades the prompt out after
        // a further second before reporting the failure.
        m_buttonName.transform.Find("Error").gameObject.SetActive(true);
        //关闭碰撞体，防止再次点击
        m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
        //销毁正确标
        if (m_RightSelectTarget != null)
        {
            Destroy(m_RightSelectTarget);
        }
        iTween.ColorTo(m_Prompt, iTween.Hash("a", 0, "time", 1, "delay", 1, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "AgainSelectSeat", "oncompletetarget", this.gameObject));
    }

    void AgainSelectSeat()
    {
        InvokeFinish();
    }
    //反馈
    void InvokeFinish()
    {
        // Waits 0.5 seconds after the animations before reporting the result.
        Invoke("Finish", 0.5f);
    }
    void Finish()
    {
        // On success the test index advances first, so progress counts finished tests. After the
        // third success it is 3 / 7, about 0.43. OnTestFinished then runs with no delay.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float progress = (float)m_currentTest / m_maxTest;
            UpdateStatusBarOnSuccess(progress);
            StartCoroutine(WaitOnFailure(0f));
        }
        else
        {
            //------------累计错误次数状态栏显示
            UpdateStatusBarOnFailure();
            m_LifeCount += 1;
            // The first failure unlocks input so the same scene can be tried again. The second
            // failure, and every one after it because the counter is never reset, ends the test
            // after 1 second.
            if (m_LifeCount >= 2)
            {
                StartCoroutine(WaitOnFailure(1));
            }
            else
            {
                m_duringAnimation = false;
            }
        }
    }
    /// <summary>
    /// Used on both paths: the delay is 0 after a success and 1 after a failure.
    /// </summary>
    IEnumerator WaitOnFailure(float time)
    {
        yield return new WaitForSeconds(time);
        OnTestFinished();
    }
    /// <summary>
    /// Destroys every root and single instance this section created, then empties the lists that
    /// hold their references. Emptying m_PlayerTweenIst is needed because InitNewPlayer appends to
    /// it; without it, the next build's animator would get repeated frames. m_FunctionGot and the
    /// background are kept.
    /// </summary>
    void ClearALLTarget()
    {
        if (m_SelectSeatGroup != null)
        {
            Destroy(m_SelectSeatGroup);
        }
        if (m_SelectHouseGroup != null)
        {
            Destroy(m_SelectHouseGroup);
        }
        if (m_TextGroup != null)
        {
            Destroy(m_TextGroup);
        }
        if (m_TextMesh != null)
        {
            Destroy(m_TextMesh);
        }
        if (m_RightSelectTarget != null)
        {
            Destroy(m_RightSelectTarget);
        }
        if (m_Prompt != null)
        {
            Destroy(m_Prompt);
        }
        if (m_RightEffect != null)
        {
            Destroy(m_RightEffect);
        }
        if (m_MovieTicket != null)
        {
            Destroy(m_MovieTicket);
        }
        if (m_MovieInternal != null)
        {
            Destroy(m_MovieInternal);
        }
        if (m_LeftPanel != null)
        {
            Destroy(m_LeftPanel);
        }
        if (m_Curtain != null)
        {
            Destroy(m_Curtain);
        }
        //玩家
        if (m_Player != null)
        {
            Destroy(m_Player);
        }

        if (m_MovieTicketGroup != null)
        {
            Destroy(m_MovieTicketGroup);
        }
        m_PlayerTweenIst.Clear();
        m_MovieTicketIst.Clear();
        m_SelectSeatIst.Clear();
        m_SelectHouseIst.Clear();
        m_RowIst.Clear();
        m_SeatIst.Clear();
    }
    protected override void NewTest()
    {
        // Clears the old scene before BuildSectionUI creates its replacement. The reset fields are
        // the ones the next pick reads.
        ClearALLTarget();
        m_duringAnimation = false;
        m_buttonSelectHall = 0;
        m_buttonSelectSeat = 0;
        m_SelectCount = 0;
        m_SelectClickButton = null;
        BuildSectionUI();
    }
    #endregion
}
