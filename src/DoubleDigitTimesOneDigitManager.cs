/*
 * Runs a drag-and-drop exercise for multiplying a two-digit number by a one-digit number by
 * splitting the two-digit factor into tens and ones, as in 47 × 6 = (40 + 7) × 6. Start loads
 * prefabs, sets up the background and ground, fixes the data for all seven tests in parallel
 * arrays, and then BuildSectionUI lays out the equation with blank slots and four shuffled number
 * buttons. MouseActions, or iOSMouseActions on tablets, turns pointer events into a drag that
 * Update moves each frame, and iTween completion callbacks such as DragSelectButtonInPlace and
 * ClickEvent move the flow on when each animation ends. Once every blank is filled a confirm
 * button slides in. Pressing it judges the slots' names, then either writes out the expanded
 * products line by line or flashes and drops the slots, and Finish reports the result to the
 * status bar and the player. The m_duringAnimation flag blocks input while these chains run, and
 * NewTest removes the per-test objects and rebuilds them for m_currentTest.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class DoubleDigitTimesOneDigitManager : SectionManager
{
    /// <summary>
    /// Layout modes read by ArrangeTarget and CentreArrangeTarget. The OneRow modes chain every
    /// item from the first at a fixed step, the MoreRow modes break the list into runs of a given
    /// length, and the Centre modes spread items symmetrically about where they already stand. A
    /// mode that a method's switch does not handle leaves the list untouched.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal, OneRowRandomNumVertical, CentreArrangeHorizontal,
        CentreArrangeVertical, MoreRowFixedNumHorizontal, MoreRowFixedNumVertical
    }

    /// <summary>
    /// Prefab assets filled by LoadAssetBundle. InitAllfont edits the text-bearing ones in place
    /// before anything is instantiated, so every later Instantiate copies the font, material and
    /// colour without further setup.
    /// </summary>
    private GameObject m_FunctionGotPrefab;
    private GameObject m_GroundPrefab;
    private GameObject m_ConfirmButtonPrefab;
    private GameObject m_PanelPrefab;
    private GameObject m_SelectButtonPrefab;
    private GameObject m_TextMeshPrefab;
    private GameObject m_UnknownTargetPrefab;

    /// <summary>
    /// Latest created instance of each kind. m_UnknownTarget, m_SelectButton and m_TextMesh are
    /// scratch slots overwritten on every creation, and callers copy them into a list at once.
    /// ProduceRightTextNext and ProduceRightTextResult read m_TextMesh to place the next line under
    /// the previous one, so nothing may reassign it between those steps.
    /// </summary>
    private GameObject m_UnknownTarget;
    private GameObject m_FunctionGot;
    private GameObject m_Ground;
    private GameObject m_ConfirmButton;
    private GameObject m_Panel;
    private GameObject m_SelectButton;
    private GameObject m_TextMesh;

    /// <summary>
    /// Parents for the per-test objects, all created at the origin by InitGroup. The input handlers
    /// decide what a clicked object is by comparing its parent's name with these names.
    /// ClearALLTarget destroys the groups to remove every child in one call.
    /// </summary>
    private GameObject m_SelectButtonGroup;
    private GameObject m_ConfirmButtonGroup;
    private GameObject m_PanelTargetGroup;
    private GameObject m_TextGroup;

    /// <summary>
    /// Anchor objects under the FunctionGot instance, looked up on the first build and repositioned
    /// on every build. The panel, the equation row, the select buttons and the confirm button take
    /// their starting positions from them.
    /// </summary>
    private GameObject m_SelectButtonGoalDot;
    private GameObject m_PanelGoalDot;
    private GameObject m_ConfirmButtonGoalDot;
    private GameObject m_EquationGoalDot;

    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    /// <summary>
    /// Strip made from the background prefab's Top child, drawn at sorting order 90 so it covers
    /// objects drawn at lower orders, such as the player at 20.
    /// </summary>
    private GameObject m_BackGroundTop;

    /// <summary>
    /// Sender of the latest pointer event other than p_iOSConfirmButton. Each branch of the input
    /// handlers, and ClickEvent, acts on this object and chooses what to do from the name of its
    /// parent group.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// m_CurrentFillButton is the slot under the pointer while a button is carried, or null once
    /// the pointer has left it. m_CurrentSelectButton is the select button being carried, the
    /// object Update moves each frame.
    /// </summary>
    private GameObject m_CurrentFillButton;
    private GameObject m_CurrentSelectButton;

    /// <summary>
    /// Drag values refreshed by DragTarget. m_DragMouseScreenSpace holds the pointer converted to
    /// world coordinates with the z of the carried object's screen point, and m_DragTargetPos is
    /// the point the object is pulled toward.
    /// </summary>
    private Vector3 m_DragTargetPos;
    private Vector3 m_DragMouseScreenSpace;
    private Vector3 m_DragTargetScreenSpace;
    /// <summary>
    /// Where a carried button goes on release. m_InitialTargetPos is its home position, taken when
    /// it was picked up. m_CurrentTargetPos is the hovered slot's position, reset to the home
    /// position when the pointer leaves the slot.
    /// </summary>
    private Vector3 m_InitialTargetPos;
    private Vector3 m_CurrentTargetPos;

    /// <summary>
    /// GetDragState sets both to true at the start of every DragTarget call, so values stored here
    /// between calls do not affect movement.
    /// </summary>
    private bool m_IsDragMoveY;
    private bool m_IsDragFollow;

    /// <summary>
    /// m_IsDrag makes Update call DragTarget each frame; it is set on a press over a select button
    /// and cleared on release. m_DragMin and m_DragMax bound the pointer's world y for the x update
    /// in DragTarget.
    /// </summary>
    private bool m_IsDrag;
    private float m_DragMin;
    private float m_DragMax;
    private float m_DragOffsetPos;

    /// <summary>
    /// Button pressed on the tablet path and not yet released. A release only acts when it is set,
    /// and leaving the confirm button clears it, so a press that slides off the confirm button is
    /// dropped.
    /// </summary>
    private GameObject m_IsClickButton;

    private int m_maxResult = 10;
    /// <summary>
    /// Number of tests in one run. It sizes every per-test array and is the denominator of the
    /// status bar progress in Finish.
    /// </summary>
    private int m_maxTest = 7;

    /// <summary>
    /// Level read from GameController. InitGameVariables maps levels 0, 1 and 2 to one, two and
    /// three slots to fill.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// Index into the per-test arrays for the test on screen. It advances only in Finish after a
    /// correct answer, so a rebuild after a wrong answer or a redo shows the same numbers again.
    /// </summary>
    private int m_currentTest;
    private int m_CurrentTextSize = 60;
    /// <summary>
    /// Result of the last judgement, read by Finish to pick the success or the failure path.
    /// </summary>
    private bool m_currentTestIsCorrect;

    /// <summary>
    /// Input lock: MouseActions ignores every event while it is true. A release, a confirm press or
    /// a completed fill sets it when a tween chain starts, and that chain's completion callback
    /// clears it. After a confirm press nothing in the judge and finish chain clears it, so input
    /// stays blocked until NewTest resets it.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// m_SelectButtonIst holds the four select buttons in creation order, so a button's name is its
    /// index here. m_SelectButtonTextIst holds the four candidate values in a fixed order, which
    /// the buttons show shuffled through m_SelectButtonIndexs.
    /// </summary>
    private List<GameObject> m_SelectButtonIst = new List<GameObject>();
    private List<int> m_SelectButtonTextIst = new List<int>();
    /// <summary>
    /// m_EquationArrangeIst holds the equation's pieces left to right, with the '=' at index 3,
    /// which ProduceRightText aligns to. m_UnknownTargetIst holds four slots once built: index 0
    /// for the tens of the first factor, 1 for its ones, 2 for the second factor or its tens, and 3
    /// for its ones, left named '0' when the second factor is not split.
    /// </summary>
    private List<GameObject> m_EquationArrangeIst = new List<GameObject>();
    private List<GameObject> m_UnknownTargetIst = new List<GameObject>();

    /// <summary>
    /// Number of empty slots filled in this test. Swapping a value into a filled slot does not
    /// change it, and reaching the test's m_SelectCounts brings in the confirm button.
    /// </summary>
    private int m_CurrentRightTimes;

    /// <summary>
    /// The initial colour is written into the prefabs by InitAllfont and restored during
    /// ErrorFlicker, and the error colour is the one ErrorFlicker ends on.
    /// </summary>
    private Color32 m_TextInitialColor = new Color32(137, 62, 27, 255);
    private Color32 m_TextErrorColor = new Color32(255, 96, 96, 255);

    private Color32 m_TextConfirmButtonEnterColor = new Color32(255, 204, 204, 255);
    private Color32 m_TextConfirmButtonIdleColor = new Color32(255, 255, 255, 255);

    /// <summary>
    /// m_CurrentDragState is set and cleared together with m_IsDrag by the input handlers; the
    /// tablet path needs both before it treats a slot as a drop target. m_IsEndDrag is true while
    /// the pointer is over a slot during a drag, and on release it decides whether the button flies
    /// to the slot or back home.
    /// </summary>
    private bool m_CurrentDragState;
    private bool m_IsEndDrag;

    /// <summary>
    /// Per-test data with one entry per test, filled once by InitGameVariables and reused by every
    /// rebuild. m_LevelTypes picks the layout: 0 keeps the second factor whole and 1 splits it into
    /// tens and ones as well. InitGameVariables sets 0 for every test.
    /// </summary>
    private int[] m_LevelTypes;
    private int[] m_SelectCounts;
    private int[] m_FristNumbers;
    private int[] m_SecondNumbers;

    /// <summary>
    /// m_UnknowIndex lists, per test, which of the four slots are blank drop targets.
    /// m_SelectButtonIndexs is, per test, a shuffle of 0 to 3 that maps a button's position to a
    /// candidate value.
    /// </summary>
    private List<int>[] m_UnknowIndex;
    private List<int>[] m_SelectButtonIndexs;

    /// <summary>
    /// Scratch value for InitRightNumber; as a field it keeps the last drawn number between calls.
    /// </summary>
    private int TempNumer;

    private float m_targetBorderX;
    private float m_targetBorderY;

    //参数方法
    private void Start()
    {
        // The order matters. m_currentTest is zeroed before InitPritAndAllDot tests it to look up
        // the anchors, and assets must be loaded before InitAllfont edits the prefabs.
        // InitBackGround creates the ground that InitPlayer stands on, and InitGameVariables must
        // fill the per-test arrays before BuildSectionUI reads them.
        BuildCommonUI();
        m_currentTest = 0;
        LoadAssetBundle();
        InitAllfont();

        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    /// <summary>
    /// While a select button is carried and p_blocked is not set, the button is pulled toward the
    /// pointer once per frame.
    /// </summary>
    private void Update()
    {
        if (!p_blocked && m_IsDrag)
        {

            DragTarget(m_CurrentSelectButton);
        }
    }

    //游戏资源
    protected override void LoadAssetBundle()
    {
        // Each name must match an asset in p_assetBundle. LoadAsset returns null for a missing
        // name, and that only shows up later, when the prefab is used.
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("DoubleDigitTimesOneDigitManagerFunctionGot");
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("DoubleDigitTimesOneDigitManagerGround");
        m_ConfirmButtonPrefab = p_assetBundle.LoadAsset<GameObject>("DoubleDigitTimesOneDigitManagerConfirmButton");
        m_PanelPrefab = p_assetBundle.LoadAsset<GameObject>("DoubleDigitTimesOneDigitManagerPanel");
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("DoubleDigitTimesOneDigitManagerSelectButton");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("DoubleDigitTimesOneDigitManagerTextMesh");
        m_UnknownTargetPrefab = p_assetBundle.LoadAsset<GameObject>("DoubleDigitTimesOneDigitManagerUnknownTarget");

        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_03mmmm");
    }


    //字体资源
    void InitAllfont()
    {
        // These lines change the loaded prefab assets themselves, not instances, so they must run
        // before the first Instantiate of each prefab. The labels of the select buttons, unknown
        // targets and confirm button sit on a child named Text.
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_SelectButtonPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectButtonPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_SelectButtonPrefab.transform.Find("Text").GetComponent<TextMesh>().color = m_TextInitialColor;

        m_UnknownTargetPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_UnknownTargetPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_UnknownTargetPrefab.transform.Find("Text").GetComponent<TextMesh>().color = m_TextInitialColor;

        m_ConfirmButtonPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_ConfirmButtonPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    //背景
    void ChangeBackGround(GameObject BG)
    {
        // Treats y = 6 as the top edge of the view, as InitBackGround does. It reuses the scene
        // object named Background and copies only the prefab's sprite onto it.
        float ScreenHeight = 6f;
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
            // Places the strip so its top edge sits 6 units above the background's origin: a strip
            // 1 unit tall has extents.y 0.5 and is centred at 5.5.
            m_BackGroundTop.transform.localPosition = new Vector3(0, ScreenHeight - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0f);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    void InitBackGround()
    {
        float ScreenHeight = 6f;

        ChangeBackGround(m_BackGroundPrefab);

        // The status bar gets the same rule: its top edge is pinned to y = 6 by subtracting its
        // half height.
        p_statusBar.transform.position = new Vector3(0f, ScreenHeight - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0f);

        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Gound";
        m_Ground.transform.localScale = Vector3.one;
        // The ground's bottom edge is pinned to y = -6, so a ground sprite 2 units tall is centred
        // at -5. InitPlayer and ResultError measure heights from this object's centre.
        m_Ground.transform.position = new Vector3(0f, -ScreenHeight + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0f);

        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        // The anchors under this object are placed in world space by InitPritAndAllDot, so moving
        // this holder does not move them after a build.
        m_FunctionGot.transform.position = Vector3.zero;
    }

    //游戏变量
    void InitAllVariables()
    {
        // Arrays are sized by m_maxTest, so every index used later through m_currentTest must stay
        // below that count.
        m_LevelTypes = new int[m_maxTest];
        m_SelectCounts = new int[m_maxTest];
        m_FristNumbers = new int[m_maxTest];
        m_SecondNumbers = new int[m_maxTest];

        m_UnknowIndex = new List<int>[m_maxTest];
        m_SelectButtonIndexs = new List<int>[m_maxTest];
    }

    protected override void InitGameVariables()
    {
        // Everything for all tests is decided here once: both factors, which slots are blank and
        // the button shuffle. A redo or retry rebuild reuses these values, so a given test always
        // looks the same.
        m_currentLevel = GameController.Instance.currentLevel;

        InitAllVariables();

        for (int i = 0; i < m_maxTest; i++)
        {
            m_LevelTypes[i] = 0;

            // Levels 0, 1 and 2 give one, two and three blank slots; any other level leaves the
            // count at the array default of 0.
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

            if (i == 0)
            {
                // The first factor is a two-digit number with a non-zero ones digit that differs
                // from the previous test's first factor; -1 means there is no earlier value to
                // avoid.
                InitRightNumber(ref m_FristNumbers[i], -1, -1, 1);
            }
            else
            {
                InitRightNumber(ref m_FristNumbers[i], m_FristNumbers[i - 1], -1, 1);
            }

            if (i == 0)
            {
                // The second factor follows m_LevelTypes, where 0 gives one digit. It must not
                // repeat the previous test's second factor or share a digit with this test's first
                // factor. With a first factor of 47, the second can be any of 1 to 9 except 7 and
                // the previous second factor.
                InitRightNumber(ref m_SecondNumbers[i], -1, m_FristNumbers[i], m_LevelTypes[i]);
            }
            else
            {
                InitRightNumber(ref m_SecondNumbers[i], m_SecondNumbers[i - 1], m_FristNumbers[i], m_LevelTypes[i]);
            }
            m_UnknowIndex[i] = new List<int>();

            // Draws distinct slot indices until there are as many as the test has blanks. The draw
            // range is the blank count plus the level type, so with type 0 every index below the
            // count is chosen and only their order is random: two blanks always means slots 0 and
            // 1.
            while (m_UnknowIndex[i].Count < m_SelectCounts[i])
            {
                int TempInt = UnityEngine.Random.Range(0, m_SelectCounts[i] + m_LevelTypes[i]);

                if (m_UnknowIndex[i].Count == 0)
                {
                    m_UnknowIndex[i].Add(TempInt);
                }
                else
                {
                    bool IsContrast = false;

                    // A draw already in the list is discarded and the loop draws again.
                    for (int j = 0; j < m_UnknowIndex[i].Count; j++)
                    {
                        if (TempInt == m_UnknowIndex[i][j])
                        {
                            IsContrast = true;
                        }
                    }

                    if (!IsContrast)
                    {
                        m_UnknowIndex[i].Add(TempInt);
                    }
                }
            }

            m_SelectButtonIndexs[i] = new List<int>();

            // The same rejection method builds a shuffle of 0 to 3. A draw is kept only if it is
            // new, so the loop ends once all four values are present, for example 2, 0, 3, 1.
            while (m_SelectButtonIndexs[i].Count < 4)
            {
                int TempInt = UnityEngine.Random.Range(0, 4);

                if (m_SelectButtonIndexs[i].Count == 0)
                {
                    m_SelectButtonIndexs[i].Add(TempInt);
                }
                else
                {
                    bool IsContrast = false;

                    for (int j = 0; j < m_SelectButtonIndexs[i].Count; j++)
                    {
                        if (TempInt == m_SelectButtonIndexs[i][j])
                        {
                            IsContrast = true;
                        }
                    }

                    if (!IsContrast)
                    {
                        m_SelectButtonIndexs[i].Add(TempInt);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws into Int until a value passes every rule. The ones digit is never 0. When
    /// ContrastElseInt is positive, neither the tens nor the ones digit may match its digits. When
    /// ContrastSelfInt is not -1, the value must differ from it. Type 0 draws 1 to 9 and Type 1
    /// draws 10 to 99, since Random.Range with ints excludes the upper bound.
    /// </summary>
    void InitRightNumber(ref int Int, int ContrastSelfInt, int ContrastElseInt, int Type)
    {
        bool IsRight = true;
        while (IsRight)
        {
            if (Type == 0)
            {
                TempNumer = UnityEngine.Random.Range(1, 10);
            }
            else if (Type == 1)
            {
                TempNumer = UnityEngine.Random.Range(10, 100);
            }

            // Rejects multiples of ten, so splitting a two-digit value always gives a non-zero
            // ones part: 47 becomes 40 and 7, and 40 is never drawn.
            if (TempNumer % 10 != 0)
            {
                if (ContrastElseInt > 0)
                {
                    // Digits are compared by integer division and remainder. Against 47, a draw of
                    // 6 passes (tens 0 against 4, ones 6 against 7), while 17 fails on the shared
                    // ones digit 7.
                    if (TempNumer / 10 != ContrastElseInt / 10 && TempNumer % 10 != ContrastElseInt % 10)
                    {
                        if (ContrastSelfInt == -1)
                        {
                            Int = TempNumer;
                            IsRight = false;
                        }
                        else if (ContrastSelfInt != TempNumer && TempNumer != 0)
                        {
                            Int = TempNumer;
                            IsRight = false;
                        }
                    }
                }
                else
                {
                    if (ContrastSelfInt == -1)
                    {
                        Int = TempNumer;
                        IsRight = false;
                    }
                    else if (ContrastSelfInt != TempNumer && TempNumer != 0)
                    {
                        Int = TempNumer;
                        IsRight = false;
                    }
                }
            }
        }
    }

    //构造
    void InitPritAndAllDot()
    {
        // The anchors are looked up only while m_currentTest is 0, and later tests reuse the
        // references. They stay valid because FunctionGot is not among the objects ClearALLTarget
        // destroys.
        if (m_currentTest == 0)
        {
            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_PanelGoalDot = m_FunctionGot.transform.Find("PanelGoalDot").gameObject;
            m_ConfirmButtonGoalDot = m_FunctionGot.transform.Find("ConfirmButtonGoalDot").gameObject;
            m_EquationGoalDot = m_FunctionGot.transform.Find("EquationGoalDot").gameObject;
        }
        // Positions are reset on every build. Select buttons start at the origin and are then
        // spread by CentreArrangeTarget. The panel sits at y 3.5, and the equation row uses the
        // panel anchor's height. The confirm button lands at (6, -3).
        m_SelectButtonGoalDot.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
        m_PanelGoalDot.transform.position = new Vector3(0.0f, 3.5f, 0.0f);
        m_ConfirmButtonGoalDot.transform.position = new Vector3(6f, -3f, 0.0f);
        m_EquationGoalDot.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
    }
    /// <summary>
    /// Builds one test's objects from the data at m_currentTest. InitGroup must run before the
    /// panel contents and the buttons, because they are parented to the groups. InitPanelEquation
    /// reads the panel anchor placed by InitPritAndAllDot.
    /// </summary>
    protected override void BuildSectionUI()
    {
        InitPritAndAllDot();

        InitPlayer();

        InitGroup();
        InitPanel();
        InitPanelEquation();

        InitSelectButton();
    }


    /// <summary>
    /// Hides the player while the question is shown; Finish activates it again before calling
    /// UpdatePlayerOnSuccess.
    /// </summary>
    void InitPlayer()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1.0f, 2.0f);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);

        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        // Stands the player at x = -8 with its centre one half-height above the ground's centre.
        p_player.transform.position = new Vector3(-8f, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0f);
    }

    void InitGroup()
    {
        // Fresh empty parents for this build, since ClearALLTarget destroyed the previous ones.
        // Their names must match the strings tested in the input handlers.
        m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        m_SelectButtonGroup.transform.position = Vector3.zero;

        m_ConfirmButtonGroup = new GameObject("ConfirmButtonGroup");
        m_ConfirmButtonGroup.transform.position = Vector3.zero;

        m_PanelTargetGroup = new GameObject("PanelTargetGroup");
        m_PanelTargetGroup.transform.position = Vector3.zero;

        m_TextGroup = new GameObject("TextGroup");
        m_TextGroup.transform.position = Vector3.zero;
    }

    void InitPanel()
    {
        // ClearALLTarget destroys the panel before the next build creates a new one.
        m_Panel = Instantiate(m_PanelPrefab);
        m_Panel.name = "Panel";
        m_Panel.transform.position = m_PanelGoalDot.transform.position;
    }

    void InitPanelEquation()
    {
        // The slots must exist before the row is assembled, because the row inserts
        // m_UnknownTargetIst entries between the text pieces.
        InitUnknownTarget();

        // Builds the row '47 × 6 = ( 40 + 7 ) × 6' for factors 47 and 6, one object per token, and
        // lays the tokens out afterwards.
        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, m_FristNumbers[m_currentTest].ToString(), m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);
        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "×", m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);
        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, m_SecondNumbers[m_currentTest].ToString(), m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);
        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "=", m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);

        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "(", m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);
        m_EquationArrangeIst.Add(m_UnknownTargetIst[0]);
        // The value is written only when the slot's root carries a TextMesh, as the plain text
        // objects from InitTargetText do. A slot without one stays blank with the name '0' from
        // InitUnknownTarget until a button is dropped on it. JudgeSelectResult parses the name,
        // not the shown text.
        if (m_UnknownTargetIst[0].GetComponent<TextMesh>())
        {
            // Tens part by integer arithmetic: 47 / 10 * 10 gives 40.
            m_UnknownTargetIst[0].GetComponent<TextMesh>().text = (m_FristNumbers[m_currentTest] / 10 * 10).ToString();
            m_UnknownTargetIst[0].name = (m_FristNumbers[m_currentTest] / 10 * 10).ToString();

        }


        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "+", m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);
        m_EquationArrangeIst.Add(m_UnknownTargetIst[1]);
        if (m_UnknownTargetIst[1].GetComponent<TextMesh>())
        {
            // Ones part: 47 % 10 gives 7.
            m_UnknownTargetIst[1].GetComponent<TextMesh>().text = (m_FristNumbers[m_currentTest] % 10).ToString();
            m_UnknownTargetIst[1].name = (m_FristNumbers[m_currentTest] % 10).ToString();
        }

        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, ")", m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);
        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "×", m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);

        // Type 0 keeps the second factor whole in slot 2 and leaves slot 3 out of the row. Type 1
        // wraps the second factor's tens and ones in brackets too, giving ( 40 + 7 ) × ( 20 + 3 )
        // for 47 × 23.
        if (m_LevelTypes[m_currentTest] == 0)
        {
            m_EquationArrangeIst.Add(m_UnknownTargetIst[2]);
            if (m_UnknownTargetIst[2].GetComponent<TextMesh>())
            {
                m_UnknownTargetIst[2].GetComponent<TextMesh>().text = m_SecondNumbers[m_currentTest].ToString();
                m_UnknownTargetIst[2].name = m_SecondNumbers[m_currentTest].ToString();
            }

        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "(", m_TextInitialColor, m_CurrentTextSize);
            m_EquationArrangeIst.Add(m_TextMesh);
            m_EquationArrangeIst.Add(m_UnknownTargetIst[2]);
            if (m_UnknownTargetIst[2].GetComponent<TextMesh>())
            {
                m_UnknownTargetIst[2].GetComponent<TextMesh>().text = (m_SecondNumbers[m_currentTest] / 10 * 10).ToString();
                m_UnknownTargetIst[2].name = (m_SecondNumbers[m_currentTest] / 10 * 10).ToString();
            }

            InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "+", m_TextInitialColor, m_CurrentTextSize);
            m_EquationArrangeIst.Add(m_TextMesh);
            m_EquationArrangeIst.Add(m_UnknownTargetIst[3]);
            if (m_UnknownTargetIst[3].GetComponent<TextMesh>())
            {
                m_UnknownTargetIst[3].GetComponent<TextMesh>().text = (m_SecondNumbers[m_currentTest] % 10).ToString();
                m_UnknownTargetIst[3].name = (m_SecondNumbers[m_currentTest] % 10).ToString();
            }

            InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, ")", m_TextInitialColor, m_CurrentTextSize);
            m_EquationArrangeIst.Add(m_TextMesh);
        }

        // Gap between tokens. StringLength adds all token widths plus one offset per token: tokens
        // 1.0, 0.5 and 1.0 wide give 2.5 + 3 × 0.3 = 3.4.
        float offset = 0.3f;

        float Length = StringLength(m_EquationArrangeIst, offset);

        for (int i = 0; i < m_EquationArrangeIst.Count; i++)
        {
            // Each token first gets the same x, -Length / 2 plus the first token's half width,
            // which puts a centre-anchored first token's left edge at -Length / 2. Local and world
            // coordinates agree here because InitGroup puts every group at the origin.
            m_EquationArrangeIst[i].transform.localPosition = new Vector3(-Length / 2 + m_EquationArrangeIst[0].GetComponent<Renderer>().bounds.extents.x,
                                                                 m_PanelGoalDot.transform.position.y, 0f);
        }

        // ArrangeText chains the rest from the first token. With the widths above, the centres
        // land at -1.2, -0.15 and 0.9, so the row runs from -1.7 to 1.4; the trailing offset
        // counted in Length moves the row left by half an offset.
        ArrangeText(m_EquationArrangeIst, offset);
    }

    /// <summary>
    /// Builds the four slots. All four start as empty text objects, and then the indices in
    /// m_UnknowIndex are swapped for instances of the unknown-target prefab, which are the drop
    /// targets. The replaced text objects remain under TextGroup and go with it in ClearALLTarget.
    /// </summary>
    void InitUnknownTarget()
    {
        for (int i = 0; i < 4; i++)
        {
            InitTargetText(ref m_TextMesh, Vector3.zero, string.Empty, m_TextInitialColor, m_CurrentTextSize);
            m_UnknownTargetIst.Add(m_TextMesh);
        }

        // Sorts the stored index list in place, so entry 0 is the lowest blank slot. ResultError
        // and FailedEffect take their reference position from that first entry.
        BubblingArrange(m_UnknowIndex[m_currentTest]);


        for (int i = 0; i < m_UnknowIndex[m_currentTest].Count; i++)
        {
            m_UnknownTarget = Instantiate(m_UnknownTargetPrefab);
            m_UnknownTarget.AddComponent<OnMouseAction>();
            m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]] = m_UnknownTarget;
        }

        // Every slot in the list moves under PanelTargetGroup, the parent name the input handlers
        // treat as a drop target. Each is named '0' so that int.Parse in JudgeSelectResult reads
        // an untouched slot as zero.
        for (int i = 0; i < m_UnknownTargetIst.Count; i++)
        {
            m_UnknownTargetIst[i].transform.parent = m_PanelTargetGroup.transform;
            m_UnknownTargetIst[i].name = "0";
        }
    }
    //构造

    //构造ConfirmButton
    void InitConfirmButton()
    {
        // Creates the confirm button at its anchor under ConfirmButtonGroup, whose name the input
        // handlers use to recognise it. DragEnd calls this only when no confirm button exists.
        m_ConfirmButton = Instantiate(m_ConfirmButtonPrefab);
        m_ConfirmButton.name = "ConfirmButton";
        m_ConfirmButton.transform.parent = m_ConfirmButtonGroup.transform;
        m_ConfirmButton.transform.position = m_ConfirmButtonGoalDot.transform.position;
        m_ConfirmButton.AddComponent<OnMouseAction>();
    }
    //构造

    void InitSelectButton()
    {
        // The candidate values are built first because each button's label indexes them through
        // the test's shuffle.
        InitSelectButtonText();


        for (int i = 0; i < 4; i++)
        {
            m_SelectButton = Instantiate(m_SelectButtonPrefab);
            // Naming each button by its loop index lets the press handlers find its home position
            // with int.Parse(name) as an index into m_SelectButtonIst.
            m_SelectButton.name = i.ToString();
            m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
            m_SelectButton.transform.localPosition = m_SelectButtonGoalDot.transform.position;

            // Button i shows the candidate at m_SelectButtonIndexs[i]. With shuffle 2, 0, 3, 1 and
            // candidates 40, 7, 47, 6, the buttons read 47, 40, 6, 7 from left to right.
            m_SelectButton.transform.Find("Text").GetComponent<TextMesh>().text = m_SelectButtonTextIst[m_SelectButtonIndexs[m_currentTest][i]].ToString();
            m_SelectButton.AddComponent<OnMouseAction>();
            m_SelectButtonIst.Add(m_SelectButton);
        }

        // All four start at the origin, so the centred layout with step 3.5 places them at x =
        // -5.25, -1.75, 1.75 and 5.25 without animation.
        CentreArrangeTarget(m_SelectButtonIst, 3.5f, false, ArrangeType.CentreArrangeHorizontal);
    }

    /// <summary>
    /// Fills the four candidate values. For type 0 and 47 × 6 they are 40, 7, 47 and 6: the two
    /// parts of the first factor, plus the whole first factor and the second factor as the other
    /// choices. For type 1 they are the tens and ones of both factors.
    /// </summary>
    void InitSelectButtonText()
    {
        if (m_LevelTypes[m_currentTest] == 0)
        {
            m_SelectButtonTextIst.Add(m_FristNumbers[m_currentTest] / 10 * 10);
            m_SelectButtonTextIst.Add(m_FristNumbers[m_currentTest] % 10);
            m_SelectButtonTextIst.Add(m_FristNumbers[m_currentTest]);
            m_SelectButtonTextIst.Add(m_SecondNumbers[m_currentTest]);
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            m_SelectButtonTextIst.Add(m_FristNumbers[m_currentTest] / 10 * 10);
            m_SelectButtonTextIst.Add(m_FristNumbers[m_currentTest] % 10);
            m_SelectButtonTextIst.Add(m_SecondNumbers[m_currentTest] / 10 * 10);
            m_SelectButtonTextIst.Add(m_SecondNumbers[m_currentTest] % 10);
        }
    }
    /// <summary>
    /// Creates one text object under TextGroup and hands it back through the ref parameter, usually
    /// m_TextMesh. Because it sits under TextGroup, ClearALLTarget removes it with the rest of the
    /// test.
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


    /// <summary>
    /// Width of a row: the sum of each renderer's world bounds width, plus Offset once per item,
    /// including after the last item.
    /// </summary>
    float StringLength(List<GameObject> Ist, float Offset)
    {
        float length = 0f;

        for (int i = 0; i < Ist.Count; i++)
        {
            length += Ist[i].GetComponent<Renderer>().bounds.size.x;
        }

        length += Ist.Count * Offset;
        return length;
    }

    /// <summary>
    /// Chains items left to right from item 0's current local position. Each centre is the previous
    /// centre plus both half widths plus offset, so neighbours end up exactly offset apart, edge to
    /// edge.
    /// </summary>
    void ArrangeText(List<GameObject> Ist, float offset)
    {
        for (int i = 1; i < Ist.Count; i++)
        {
            float Temp = Ist[i - 1].transform.GetComponent<Renderer>().bounds.extents.x + Ist[i].transform.GetComponent<Renderer>().bounds.extents.x + offset;
            Ist[i].transform.localPosition = Ist[i - 1].transform.localPosition + Temp * new Vector3(1.0f, 0.0f, 0.0f);
        }
    }

    /// <summary>
    /// Sorts ascending in place and returns the same list. For each position i it compares every
    /// later entry and swaps whenever the entry at i is larger, so the smallest remaining value
    /// ends at i: [2, 0, 1] becomes [0, 2, 1] and then [0, 1, 2].
    /// </summary>
    List<int> BubblingArrange(List<int> list)
    {
        //冒泡排序算法  
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i; j < list.Count; j++)
            {
                if (list[i] > list[j])
                {
                    int temp = list[i];
                    list[i] = list[j];
                    list[j] = temp;
                }
            }
        }

        return list;
    }

    //处理
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Chains items along x from item 0, ObjdistanceX apart, and adds GroupObjdistanceX before
        // every index above 1 that is a multiple of SeveralGroup. With SeveralGroup 3, step 1 and
        // extra gap 0.5 from x = 0, the items land at 0, 1, 2, 3.5, 4.5, 5.5 and 7. An empty list
        // only logs an error.
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                if (i == (i / SeveralGroup) * SeveralGroup && i > 1)
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1.0f, 0.0f, 0.0f);
                }
                else
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1.0f, 0.0f, 0.0f);
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {


                //设定每行个数，排布每行，竖直方向排列
                case ArrangeType.MoreRowFixedNumVertical:
                    // Splits the list into columns of Num and rounds the column count up, so 5
                    // items with Num 2 give 3 columns. Each column's first item sits ObjdistanceX
                    // to the right of the previous column's first item.
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                    {
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1.0f, 0.0f, 0.0f);
                        }

                        // Each pass chains every remaining item upward from the current column
                        // start. The next pass repositions the items from its own start, so only
                        // the last write to each item stands and each column ends up Num items
                        // long.
                        for (int j = 1 + i * Num; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0.0f, 1.0f, 0.0f);
                        }
                    }
                    break;


                //设定每行个数，排布每行，水平方向排列
                case ArrangeType.MoreRowFixedNumHorizontal:

                    // The same scheme in rows: each row's first item is ObjdistanceY above the
                    // previous row's first, and items in a row step ObjdistanceX to the right.
                    // Five items with Num 2, X 1 and Y -1, starting at (0, 0), end at (0, 0), (1,
                    // 0), (0, -1), (1, -1) and (0, -2).
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                    {
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0.0f, 1.0f, 0.0f);
                        }


                        for (int j = 1 + i * Num; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1.0f, 0.0f, 0.0f);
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

    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                //一排，横排
                case ArrangeType.OneRowRandomNumHorizontal:

                    // Each item is placed from its predecessor at a fixed step, so the first
                    // item's position anchors the whole row.
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1.0f, 0.0f, 0.0f);
                    }

                    break;


                //一排，竖排
                case ArrangeType.OneRowRandomNumVertical:

                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0.0f, 1.0f, 0.0f);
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
    /// Spreads items symmetrically about their current positions along x or y, assuming they start
    /// stacked at one point as the select buttons do. With IsTween the moves are one-second iTween
    /// animations; otherwise the positions are set at once. A single item is left where it is, and
    /// an empty list only logs an error.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                //一排，横排,可动画
                case ArrangeType.CentreArrangeHorizontal:

                    if (Ist.Count == 1)
                    {
                        return;
                    }

                    if (Ist.Count % 2 == 0)
                    {
                        // Even count: the two middle items move half a step outward and each
                        // further item one step more than its inner neighbour. Four items with
                        // step 3.5 from 0 go to -5.25, -1.75, 1.75 and 5.25.
                        float distanceX = Objdistance / 2;

                        //左边
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - distanceX,
                                                                                                                    "time", 1f,
                                                                                                                    "easeType", iTween.EaseType.easeInOutSine));

                                }
                                else
                                {
                                    // The new local position is built from world coordinates,
                                    // which agree only while the item's parent is at the origin,
                                    // as the groups from InitGroup are.
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - distanceX,
                                                                                             Ist[Ist.Count / 2 - 1].transform.position.y,
                                                                                             Ist[Ist.Count / 2 - 1].transform.position.z);

                                }

                                distanceX += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - distanceX,
                                                                "easeType", iTween.EaseType.easeInOutSine,
                                                                "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - distanceX,
                                                                                Ist[i].transform.position.y,
                                                                                Ist[i].transform.position.z);
                                }
                                distanceX += Objdistance;
                            }
                        }

                        float distanceY = Objdistance / 2;

                        //右边
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {

                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + distanceY,
                                                                                                                    "easeType", iTween.EaseType.easeInOutSine,
                                                                                                                    "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + distanceY,
                                                                                                                    Ist[Ist.Count / 2].transform.position.y,
                                                                                                                    Ist[Ist.Count / 2].transform.position.z);
                                }
                                distanceY += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + distanceY,
                                                                      "easeType", iTween.EaseType.easeInOutSine, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + distanceY,
                                                                     Ist[i].transform.position.y,
                                                                     Ist[i].transform.position.z);
                                }
                                distanceY += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        // Odd count: the middle item stays and the others step outward by whole
                        // steps, so three items with step 2 from 0 end at -2, 0 and 2.
                        float distanceX = Objdistance;

                        //左边
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {

                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - distanceX,
                                                                        "easeType", iTween.EaseType.easeInOutSine, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - distanceX,
                                                                Ist[i].transform.position.y,
                                                                Ist[i].transform.position.z);
                            }
                            distanceX += Objdistance;
                        }

                        float distanceY = Objdistance;

                        //右边
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + distanceY,
                                                                    "easeType", iTween.EaseType.easeInOutSine, "time", 1f));
                            }
                            else
                            {

                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + distanceY,
                                                                Ist[i].transform.position.y,
                                                                Ist[i].transform.position.z);
                            }
                            distanceY += Objdistance;
                        }
                    }
                    break;


                //一排，竖列，动画
                case ArrangeType.CentreArrangeVertical:

                    if (Ist.Count == 1)
                    {
                        return;
                    }

                    // Vertical form of the same spacing. Items below the middle index move toward
                    // negative y and the rest toward positive y, so two items with step 3 from 0
                    // go to -1.5 and 1.5.
                    if (Ist.Count % 2 == 0)
                    {
                        float distanceY = Objdistance / 2;

                        //上边
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - distanceY,
                                                                                                                    "time", 1f,
                                                                                                                    "easeType", iTween.EaseType.easeInOutSine));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x,
                                                                              Ist[Ist.Count / 2 - 1].transform.position.y - distanceY,
                                                                              Ist[Ist.Count / 2 - 1].transform.position.z);

                                }
                                distanceY += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - distanceY,
                                                                "easeType", iTween.EaseType.easeInOutSine,
                                                                "time", 1f));
                                }
                                else
                                {

                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                                                                Ist[i].transform.position.y - distanceY,
                                                                                Ist[i].transform.position.z);
                                }
                                distanceY += Objdistance;
                            }
                        }

                        float distanceX = Objdistance / 2;

                        //下边
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {

                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + distanceX,
                                                                                                                    "easeType", iTween.EaseType.easeInOutSine,
                                                                                                                    "time", 1f));
                                }
                                else
                                {

                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x,
                                                                                             Ist[Ist.Count / 2].transform.position.y + distanceX,
                                                                                             Ist[Ist.Count / 2].transform.position.z);
                                }
                                distanceX += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + distanceX,
                                                                        "easeType", iTween.EaseType.easeInOutSine,
                                                                        "time", 1f));
                                }
                                else
                                {

                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                                                                 Ist[i].transform.position.y + distanceX,
                                                                                 Ist[i].transform.position.z);
                                }
                                distanceX += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float distanceX = Objdistance;

                        //上边
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - distanceX,
                                                                    "easeType", iTween.EaseType.easeInOutSine,
                                                                    "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                                                    Ist[i].transform.position.y - distanceX,
                                                                    Ist[i].transform.position.z);
                            }
                            distanceX += Objdistance;
                        }

                        float distanceY = Objdistance;

                        //下边
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + distanceY,
                                                                    "easeType", iTween.EaseType.easeInOutSine,
                                                                    "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                                                    Ist[i].transform.position.y + distanceY,
                                                                    Ist[i].transform.position.z);
                            }
                            distanceY += Objdistance;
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
    /// Ignored while an animation chain runs. Rebuilds the current test without advancing
    /// m_currentTest; because the numbers and shuffles were fixed in InitGameVariables, the redo
    /// shows exactly the same question.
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
    /// Tablet input path. Compared with the desktop path, a select button is picked up only when
    /// neither drag flag is set. The confirm button acts on release instead of on press, and the
    /// press is dropped if the finger leaves the button first.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                // Entering a slot while carrying a button records the slot as the drop target and
                // its position as the release destination.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "PanelTargetGroup" && m_CurrentDragState && m_IsDrag)
                {
                    m_CurrentFillButton = m_buttonName.gameObject;
                    m_CurrentTargetPos = m_buttonName.transform.position;
                    m_IsEndDrag = true;
                }
                break;
            case "exit":
                if (sender != p_iOSConfirmButton)
                {
                    if (m_buttonName.transform.parent.name == "PanelTargetGroup" && m_CurrentDragState && m_IsDrag)
                    {
                        m_CurrentFillButton = null;
                        // Leaving the slot falls back to the home position, so a release now sends
                        // the button back.
                        m_CurrentTargetPos = m_InitialTargetPos;
                        m_IsEndDrag = false;
                    }

                    if (m_buttonName.transform.parent.name == "ConfirmButtonGroup" && m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextConfirmButtonIdleColor;
                    }
                }
                break;
            case "down":
                // Presses on the iOS confirm button are ignored here. MouseActions did not update
                // m_buttonName for it, so the checks below would otherwise act on the previous
                // sender.
                if (sender == p_iOSConfirmButton) return;

                // Starts carrying a select button: it shows the Enter sprite, raises the sorting
                // order by 20 so the button draws above the rest, and records the home position.
                if (m_buttonName.transform.parent.name == "SelectButtonGroup" && !m_CurrentDragState && !m_IsDrag)
                {
                    m_IsClickButton = m_buttonName;
                    m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);

                    // The collider stays off until the button is back home in
                    // DragSelectButtonUnInPlace. A button dropped into an empty slot is hidden
                    // with its collider still off.
                    m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
                    m_CurrentSelectButton = m_buttonName;

                    //添加图层，用来操作
                    Set_Start_MoveTarget(m_CurrentSelectButton, 20);

                    // The name is the button's index in m_SelectButtonIst, so this reads the same
                    // button's position at the moment it was picked up.
                    m_InitialTargetPos = m_SelectButtonIst[int.Parse(m_buttonName.name)].transform.position;
                    m_CurrentDragState = true;
                    m_IsDrag = true;
                }


                if (m_buttonName.transform.parent.name == "ConfirmButtonGroup")
                {
                    m_IsClickButton = m_buttonName;
                    m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextConfirmButtonEnterColor;
                }
                break;
            case "up":
                if (sender != p_iOSConfirmButton)
                {
                    // A release counts only when a press was recorded. It ends the drag, locks
                    // input, and flies the button at speed 15 to the hovered slot or, without one,
                    // back home; the completion callback continues the flow.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsClickButton)
                    {
                        m_IsClickButton = null;
                        m_duringAnimation = true;

                        m_CurrentDragState = false;
                        m_IsDrag = false;
                        if (m_IsEndDrag)
                        {
                            iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_CurrentTargetPos, "speed", 15,
                                                                                "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "DragSelectButtonInPlace",
                                                                                "oncompletetarget", this.gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_InitialTargetPos, "speed", 15,
                                                                                "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "DragSelectButtonUnInPlace", "oncompletetarget", this.gameObject));
                        }
                    }

                    // A release on the confirm button after pressing it plays a bounce that scales
                    // down from 1.3 and then calls ClickEvent, which judges the answer.
                    if (m_buttonName.transform.parent.name == "ConfirmButtonGroup" && m_IsClickButton)
                    {
                        m_IsClickButton = null;
                        m_duringAnimation = true;

                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextConfirmButtonIdleColor;

                        iTween.ScaleFrom(m_buttonName, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.5f,
                                                                    "delay", 0.0f, "easetype", iTween.EaseType.easeOutBack,
                                                                    "oncomplete", "ClickEvent", "oncompletetarget", this.gameObject));
                    }
                }


                break;
        }
    }

    /// <summary>
    /// Entry point for pointer events, each given as a sender and one of 'enter', 'exit', 'down' or
    /// 'up'. Events are dropped during animations and while p_blocked is set. After that come the
    /// redo button, the status-bar filter and the tablet or desktop split, in that order.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation) return;

        base.MouseActions(sender, eventString);
        if (p_blocked) return;


        // The redo check runs before the status-bar filter below, so it still acts if p_redo is a
        // child of the status bar.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform) return;
        if (sender != p_iOSConfirmButton)
        {
            // Stores the sender for the handlers and for ClickEvent. The iOS confirm button is
            // kept out, so a press on it does not replace the object being carried or judged.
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

                    // Desktop hover swaps a select button's Idle and Enter sprites only when
                    // nothing is carried, so hovering other buttons during a drag leaves them
                    // unchanged.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && !m_IsDrag)
                    {
                        m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);

                    }

                    // The desktop path records the drop target on hover while dragging, as the
                    // tablet path does, but without also checking m_CurrentDragState.
                    if (m_buttonName.transform.parent.name == "PanelTargetGroup" && m_IsDrag)
                    {
                        m_CurrentFillButton = m_buttonName.gameObject;
                        m_CurrentTargetPos = m_buttonName.transform.position;
                        m_IsEndDrag = true;
                    }

                    if (m_buttonName.transform.parent.name == "ConfirmButtonGroup")
                    {
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextConfirmButtonEnterColor;
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && !m_IsDrag)
                    {
                        m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                    }

                    if (m_buttonName.transform.parent.name == "PanelTargetGroup" && m_IsDrag)
                    {
                        m_CurrentFillButton = null;
                        m_CurrentTargetPos = m_InitialTargetPos;
                        m_IsEndDrag = false;
                    }

                    if (m_buttonName.transform.parent.name == "ConfirmButtonGroup")
                    {
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextConfirmButtonIdleColor;
                    }

                    break;
                case "down":
                    // A press on a select button starts carrying it, with the same steps as the
                    // tablet path except that m_IsClickButton is not set.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && !m_IsDrag)
                    {
                        m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);

                        m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
                        m_CurrentSelectButton = m_buttonName;

                        //添加图层，用来操作
                        Set_Start_MoveTarget(m_CurrentSelectButton, 20);

                        m_InitialTargetPos = m_SelectButtonIst[int.Parse(m_buttonName.name)].transform.position;
                        m_CurrentDragState = true;
                        m_IsDrag = true;
                    }

                    // On desktop the confirm button acts on press: input is locked at once and the
                    // bounce tween leads to ClickEvent.
                    if (m_buttonName.transform.parent.name == "ConfirmButtonGroup")
                    {
                        m_duringAnimation = true;

                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextConfirmButtonIdleColor;
                        iTween.ScaleFrom(m_buttonName, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.5f, "delay", 0.0f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "ClickEvent", "oncompletetarget", this.gameObject));
                    }
                    break;
                case "up":
                    // Any release whose latest sender is a select button ends the drag; unlike the
                    // tablet path it does not need a recorded press.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_duringAnimation = true;

                        m_CurrentDragState = false;
                        m_IsDrag = false;
                        if (m_IsEndDrag)
                        {
                            iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_CurrentTargetPos, "speed", 15,
                                                                                "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "DragSelectButtonInPlace",
                                                                                "oncompletetarget", this.gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_InitialTargetPos, "speed", 15,
                                                                                "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "DragSelectButtonUnInPlace", "oncompletetarget", this.gameObject));
                        }
                    }
                    break;
            }
        }
    }


    /// <summary>
    /// Adds AscendNum to the sorting order of a button's Idle, Enter and Text children.
    /// Set_End_MoveTarget subtracts it, so the two must be called in pairs with the same value, or
    /// the button's layering drifts by that amount each time.
    /// </summary>
    void Set_Start_MoveTarget(GameObject Obj, int AscendNum)
    {
        Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder + AscendNum;
    }
    void Set_End_MoveTarget(GameObject Obj, int AscendNum)
    {
        Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder - AscendNum;
    }

    /// <summary>
    /// Fixed drag settings applied at the start of every DragTarget call: follow the pointer
    /// directly on both axes, and update x only while the pointer's height is between -6 and 5.2.
    /// </summary>
    void GetDragState()
    {
        m_IsDragMoveY = true;
        m_IsDragFollow = true;

        m_DragMin = -6f;
        m_DragMax = 5.2f;
    }

    /// <summary>
    /// Moves Obj halfway toward the pointer each frame. ScreenToWorldPoint converts the mouse
    /// position to world space, and z is copied from Obj's screen point so only x and y count. With
    /// the pointer 4 units away the gap shrinks to 2, 1 and 0.5 over three frames, so the pace
    /// depends on frame rate.
    /// </summary>
    void DragTarget(GameObject Obj)
    {
        GetDragState();

        m_DragTargetScreenSpace = Camera.main.WorldToScreenPoint(Obj.transform.position);

        m_DragMouseScreenSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        m_DragMouseScreenSpace.z = m_DragTargetScreenSpace.z;

        // Records the x distance between the object and the pointer on the frame the mouse button
        // goes down.
        if (Input.GetMouseButtonDown(0))
        {
            m_DragOffsetPos = Obj.transform.position.x - m_DragMouseScreenSpace.x;
        }

        // x is updated only while the pointer is inside -8 < x < 8 and between the drag limits
        // with the left button held; otherwise the last target x is kept. The y target below is
        // taken from the pointer on every call.
        if (m_DragMouseScreenSpace.y < m_DragMax && m_DragMouseScreenSpace.y > m_DragMin
            && m_DragMouseScreenSpace.x > -8 && m_DragMouseScreenSpace.x < 8 && Input.GetMouseButton(0))
        {
            if (m_IsDragFollow)//设差值为0，平滑移动
            {
                m_DragTargetPos.x = (m_DragMouseScreenSpace.x);
            }
            else//动点与定点自定义差值
            {
                m_DragTargetPos.x = (m_DragMouseScreenSpace.x + m_DragOffsetPos);
            }
        }


        if (m_IsDragMoveY)
        {
            if (m_IsDragFollow)//设差值为0，平滑移动
            {
                m_DragTargetPos.y = (m_DragMouseScreenSpace.y);
            }
            else//动点与定点自定义差值
            {
                m_DragTargetPos.y = (m_DragMouseScreenSpace.y + m_DragOffsetPos);
            }
        }
        else
        {
            m_DragTargetPos.y = (Obj.transform.position.y);
        }

        m_DragTargetPos.z = Obj.transform.position.z;
        // A lerp factor of 0.5 covers half the remaining distance on each call.
        Obj.transform.position = Vector3.Lerp(Obj.transform.position, m_DragTargetPos, 0.5f);

    }
    //方法
    void DragSelectButtonUnInPlace()
    {
        // Completion callback for a button that has flown home. It unlocks input, clears the drop
        // flag, undoes the +20 sorting raise, restores the Idle sprite and turns the collider back
        // on so the button can be picked up again.
        m_duringAnimation = false;

        m_IsEndDrag = false;

        Set_End_MoveTarget(m_CurrentSelectButton, 20);

        m_CurrentSelectButton.transform.Find("Idle").gameObject.SetActive(true);
        m_CurrentSelectButton.transform.Find("Enter").gameObject.SetActive(false);

        //释放碰撞体
        m_CurrentSelectButton.GetComponent<BoxCollider2D>().enabled = true;

    }

    /// <summary>
    /// Completion callback when a button reaches the hovered slot. An empty slot, recognised by its
    /// Text child being inactive, takes the value and the button disappears. A filled slot swaps
    /// values with the button, which then flies home carrying the old value. In both cases the
    /// slot's name becomes the new value for JudgeSelectResult.
    /// </summary>
    void DragSelectButtonInPlace()
    {
        //判断填入数字是否为空，否，交换
        if (!m_CurrentFillButton.transform.Find("Text").gameObject.activeSelf)
        {
            m_duringAnimation = false;
            m_IsEndDrag = false;
            // Only the empty-slot branch counts, so the count equals the number of slots filled,
            // whatever their values.
            m_CurrentRightTimes += 1;

            m_CurrentFillButton.transform.Find("Enter").gameObject.SetActive(true);

            m_CurrentFillButton.transform.Find("Text").gameObject.SetActive(true);
            m_CurrentFillButton.transform.Find("Text").GetComponent<TextMesh>().text = m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text;
            m_CurrentFillButton.name = m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text;

            m_CurrentSelectButton.GetComponent<BoxCollider2D>().enabled = false;
            // The hidden button keeps its raised sorting order and disabled collider; it is
            // destroyed with SelectButtonGroup in the next ClearALLTarget.
            m_CurrentSelectButton.SetActive(false);
        }
        else
        {
            // Swap case: input stays locked through the tween chain to ReplaceDragTarget and
            // DragSelectButtonUnInPlace, which unlocks it. The first move targets
            // m_CurrentTargetPos, the slot where the button already is.
            string TempStrText = m_CurrentFillButton.transform.Find("Text").GetComponent<TextMesh>().text;

            m_CurrentFillButton.transform.Find("Text").GetComponent<TextMesh>().text = m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text;
            m_CurrentFillButton.name = m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text;
            m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text = TempStrText;

            iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_CurrentTargetPos, "speed", 15,
                                                "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "ReplaceDragTarget", "oncompletetarget", this.gameObject));
        }

        // Once every blank is filled, the confirm button comes in after 0.5 s; with two blanks,
        // filling the second empty slot triggers it. A later swap reaches this check again, but
        // DragEnd does nothing while the button exists.
        if (m_CurrentRightTimes >= m_SelectCounts[m_currentTest])
        {
            m_duringAnimation = true;

            Invoke("DragEnd", 0.5f);
        }
    }

    /// <summary>
    /// Second leg of a swap: sends the button from the slot back to its home position and ends in
    /// DragSelectButtonUnInPlace.
    /// </summary>
    void ReplaceDragTarget()
    {
        iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_InitialTargetPos,
                                                "speed", 15, "easetype", iTween.EaseType.easeInOutSine,
                                                "oncomplete", "DragSelectButtonUnInPlace", "oncompletetarget", this.gameObject));
    }

    void DragEnd()
    {
        // Unity's implicit null test is true when no confirm button exists or the previous one was
        // destroyed by ClearALLTarget, so each test gets at most one.
        if (!m_ConfirmButton)
        {
            InitConfirmButton();
            // MoveFrom starts the button at x = 9 and eases it to its anchor; ConfirmButtonMoveEnd
            // then unlocks input.
            iTween.MoveFrom(m_ConfirmButton, iTween.Hash("x", 9, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "ConfirmButtonMoveEnd", "oncompletetarget", this.gameObject));
        }
    }

    void ConfirmButtonMoveEnd()
    {
        m_duringAnimation = false;
    }



    /// <summary>
    /// Runs after the confirm bounce. m_buttonName is still the confirm button, since input has
    /// been locked since the press. The button slides out to x = 9 and loses its collider, and the
    /// select buttons fade over 0.5 s after a 0.5 s delay. The answer is judged at 1.2 s, after the
    /// fades end at 1.0 s.
    /// </summary>
    void ClickEvent()
    {
        iTween.MoveTo(m_buttonName, iTween.Hash("x", 9, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));


        //点击后，ConfirmButton和UnknownTarget和SelectObject不能被操作
        m_buttonName.GetComponent<BoxCollider2D>().enabled = false;

        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            iTween.ColorTo(m_SelectButtonIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "Hide", "oncompleteparams", m_SelectButtonIst[i], "oncompletetarget", this.gameObject));
        }

        Invoke("JudgeFinish", 1.2f);
    }

    /// <summary>
    /// Fade completion: alpha goes back to 1 in zero time before the object is deactivated, so it
    /// is not left transparent if it is shown again.
    /// </summary>
    void Hide(GameObject Obj)
    {
        iTween.ColorTo(Obj, iTween.Hash("a", 1, "time", 0));

        Obj.SetActive(false);
    }

    /// <summary>
    /// Records the result for Finish and starts either the worked-expansion animation or the error
    /// animation; both end in InvokeFinish.
    /// </summary>
    void JudgeFinish()
    {
        if (JudgeSelectResult())
        {
            m_currentTestIsCorrect = true;
            ProduceRightText();
        }
        else
        {
            m_currentTestIsCorrect = false;
            ResultError();
        }
    }

    /// <summary>
    /// Accepts the slots when slots 0 and 1 add up to one factor and slots 2 and 3 to the other;
    /// &amp;&amp; binds tighter than ||, so the two pairings are alternatives. For 47 × 6 with type
    /// 0, slot 3 is '0': dropping 40 beside 7 gives 47 and 6 + 0 = 6, which is true, while dropping
    /// 47 gives 54. Order inside a pair does not matter, so 7 and 40 also pass.
    /// </summary>
    bool JudgeSelectResult()
    {
        bool flag = false;

        if (int.Parse(m_UnknownTargetIst[0].name) + int.Parse(m_UnknownTargetIst[1].name) == m_FristNumbers[m_currentTest] &&
            int.Parse(m_UnknownTargetIst[2].name) + int.Parse(m_UnknownTargetIst[3].name) == m_SecondNumbers[m_currentTest] || int.Parse(m_UnknownTargetIst[0].name) + int.Parse(m_UnknownTargetIst[1].name) == m_SecondNumbers[m_currentTest] &&
            int.Parse(m_UnknownTargetIst[2].name) + int.Parse(m_UnknownTargetIst[3].name) == m_FristNumbers[m_currentTest])
        {
            flag = true;
        }


        return flag;
    }

    //正确
    void ProduceRightText()
    {
        // First line of the worked answer. A hidden '=' is created only to measure its half width,
        // so the new line starts at the x of the equation's '=' (index 3) less that half width, at
        // y = 2 below the panel. For 47 × 6 with type 0 it reads '=40×6+7×6', built from the names
        // now held by the slots.
        InitTargetText(ref m_TextMesh, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
        m_TextMesh.SetActive(false);

        Vector3 TempPos = new Vector3(m_EquationArrangeIst[3].transform.position.x - m_TextMesh.GetComponent<Renderer>().bounds.extents.x, 2f, 0f);

        string StrTemp = string.Empty;
        if (m_LevelTypes[m_currentTest] == 0)
        {
            StrTemp = "=" + m_UnknownTargetIst[0].name + "×" + m_UnknownTargetIst[2].name + "+"
                                    + m_UnknownTargetIst[1].name + "×" + m_UnknownTargetIst[2].name;
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            StrTemp = "=" + m_UnknownTargetIst[0].name + "×" + m_UnknownTargetIst[2].name + "+" +
                      m_UnknownTargetIst[0].name + "×" + m_UnknownTargetIst[3].name + "+" +
                      m_UnknownTargetIst[1].name + "×" + m_UnknownTargetIst[2].name + "+" +
                      m_UnknownTargetIst[1].name + "×" + m_UnknownTargetIst[3].name;
        }
        InitTargetText(ref m_TextMesh, TempPos, StrTemp, m_TextInitialColor, m_CurrentTextSize);
        m_TextMesh.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
        // Fades in from transparent and slides in from one unit to the right, both after 1.2 s;
        // the end of the fade writes the next line.
        iTween.ColorFrom(m_TextMesh, iTween.Hash("a", 0, "time", 1.0f, "delay", 1.2f,
                                                 "oncomplete", "ProduceRightTextNext", "oncompletetarget", this.gameObject));
        iTween.MoveFrom(m_TextMesh, iTween.Hash("x", m_TextMesh.transform.position.x + 1,
                                                 "time", 1, "delay", 1.2f));
    }

    /// <summary>
    /// Second line, one unit below the first, with each product worked out: '=240+42' for 47 × 6.
    /// It reads m_TextMesh as the previous line before InitTargetText replaces it.
    /// </summary>
    void ProduceRightTextNext()
    {
        Vector3 TempPos = m_TextMesh.transform.position - new Vector3(0.0f, 1f, 0.0f);

        string StrTemp = string.Empty;

        if (m_LevelTypes[m_currentTest] == 0)
        {
            StrTemp = "=" + int.Parse(m_UnknownTargetIst[0].name) * int.Parse(m_UnknownTargetIst[2].name) + "+"
                                    + int.Parse(m_UnknownTargetIst[1].name) * int.Parse(m_UnknownTargetIst[2].name);
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            StrTemp = "=" + int.Parse(m_UnknownTargetIst[0].name) * int.Parse(m_UnknownTargetIst[2].name) + "+" +
                      int.Parse(m_UnknownTargetIst[0].name) * int.Parse(m_UnknownTargetIst[3].name) + "+" +
                      int.Parse(m_UnknownTargetIst[1].name) * int.Parse(m_UnknownTargetIst[2].name) + "+" +
                      int.Parse(m_UnknownTargetIst[1].name) * int.Parse(m_UnknownTargetIst[3].name);
        }
        InitTargetText(ref m_TextMesh, TempPos, StrTemp, m_TextInitialColor, m_CurrentTextSize);
        m_TextMesh.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
        iTween.ColorFrom(m_TextMesh, iTween.Hash("a", 0, "time", 1.0f, "delay", 1.2f,
                                                 "oncomplete", "ProduceRightTextResult", "oncompletetarget", this.gameObject));

        iTween.MoveFrom(m_TextMesh, iTween.Hash("x", m_TextMesh.transform.position.x - 1,
                                                 "time", 1, "delay", 1.2f));
    }

    /// <summary>
    /// Third line, the total: '=282' for 47 × 6. The end of its fade calls InvokeFinish.
    /// </summary>
    void ProduceRightTextResult()
    {
        Vector3 TempPos = m_TextMesh.transform.position - new Vector3(0.0f, 1f, 0.0f);
        string StrTemp = string.Empty;

        if (m_LevelTypes[m_currentTest] == 0)
        {
            StrTemp = "=" + (int.Parse(m_UnknownTargetIst[0].name) * int.Parse(m_UnknownTargetIst[2].name)
                                   + int.Parse(m_UnknownTargetIst[1].name) * int.Parse(m_UnknownTargetIst[2].name));
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            StrTemp = "=" + (int.Parse(m_UnknownTargetIst[0].name) * int.Parse(m_UnknownTargetIst[2].name) +
                             int.Parse(m_UnknownTargetIst[0].name) * int.Parse(m_UnknownTargetIst[3].name) +
                             int.Parse(m_UnknownTargetIst[1].name) * int.Parse(m_UnknownTargetIst[2].name) +
                             int.Parse(m_UnknownTargetIst[1].name) * int.Parse(m_UnknownTargetIst[3].name));
        }
        InitTargetText(ref m_TextMesh, TempPos, StrTemp, m_TextInitialColor, m_CurrentTextSize);
        m_TextMesh.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
        iTween.ColorFrom(m_TextMesh, iTween.Hash("a", 0, "time", 1.0f, "delay", 1.2f,
                                                 "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));

        iTween.MoveFrom(m_TextMesh, iTween.Hash("y", m_TextMesh.transform.position.x - 1,
                                                 "time", 1, "delay", 1.2f));
    }

    //错误
    void ResultError()
    {
        // Error animation for every blank slot: the text flickers, the Idle sprite is shown, and
        // the Enter sprite and Text child drop to Target over 1 s after a 1 s delay. Target is the
        // ground's centre y plus half the height of the first blank slot's Enter sprite. Only the
        // last slot's tween calls InvokeFinish; all tweens share the same timing, so they end
        // together.
        float Target = m_Ground.transform.position.y + m_UnknownTargetIst[m_UnknowIndex[m_currentTest][0]].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y;
        for (int i = 0; i < m_UnknowIndex[m_currentTest].Count; i++)
        {
            StartCoroutine(ErrorFlicker(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]], 0.2f));
            m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Idle").gameObject.SetActive(true);

            if (i == m_UnknowIndex[m_currentTest].Count - 1)
            {
                iTween.MoveTo(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Enter").gameObject,
                           iTween.Hash("y", Target, "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                iTween.MoveTo(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Text").gameObject,
                           iTween.Hash("y", Target, "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
            }
            else
            {
                iTween.MoveTo(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Enter").gameObject,
                           iTween.Hash("y", Target, "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
                iTween.MoveTo(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Text").gameObject,
                           iTween.Hash("y", Target, "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
            }
        }
    }

    /// <summary>
    /// Sets the error colour after a one-frame wait, then switches between the initial and error
    /// colours four times, FlickerTime apart, and ends on the error colour; with 0.2 s that takes
    /// 0.8 s.
    /// </summary>
    IEnumerator ErrorFlicker(GameObject Obj, float FlickerTime)
    {
        yield return new WaitForSeconds(0.0f);
        Obj.transform.Find("Text").GetComponent<TextMesh>().color = m_TextErrorColor;
        yield return new WaitForSeconds(FlickerTime);
        Obj.transform.Find("Text").GetComponent<TextMesh>().color = m_TextInitialColor;
        yield return new WaitForSeconds(FlickerTime);
        Obj.transform.Find("Text").GetComponent<TextMesh>().color = m_TextErrorColor;
        yield return new WaitForSeconds(FlickerTime);
        Obj.transform.Find("Text").GetComponent<TextMesh>().color = m_TextInitialColor;
        yield return new WaitForSeconds(FlickerTime);
        Obj.transform.Find("Text").GetComponent<TextMesh>().color = m_TextErrorColor;
    }

    /// <summary>
    /// 正确错误后播报位置同步
    /// </summary>
    void InvokeFinish()
    {
        // Adds a 0.5 s pause after the last animation before Finish reports the result.
        Invoke("Finish", 0.5f);
    }
    /// <summary>
    /// Shows the player again and reports the outcome. On success m_currentTest advances and the
    /// progress is its ratio to m_maxTest, so 3 / 7 ≈ 0.43 after the third correct test. On failure
    /// m_currentTest stays the same and the beacon is shown at the first blank slot.
    /// UpdatePlayerOnSuccess is called on both paths.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;

            float statusBarProgress = ((float)m_currentTest) / ((float)m_maxTest);

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(statusBarProgress);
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
        // Places the beacon where the first blank slot's Enter sprite now is, after ResultError
        // has dropped it to the ground.
        p_beaconMiddle.transform.position = m_UnknownTargetIst[m_UnknowIndex[m_currentTest][0]].transform.Find("Enter").position;
    }

    /// <summary>
    /// Removes everything BuildSectionUI built; destroying the groups also destroys the texts,
    /// slots and select buttons under them. The lists must be emptied because the next build adds
    /// to them and reads indices 0 to 3 from the start. The ground, the background, FunctionGot and
    /// the per-test arrays are left alone.
    /// </summary>
    void ClearALLTarget()
    {
        if (m_ConfirmButton != null)
            Destroy(m_ConfirmButton);
        if (m_Panel != null)
            Destroy(m_Panel);
        if (m_TextGroup != null)
            Destroy(m_TextGroup);
        if (m_PanelTargetGroup != null)
            Destroy(m_PanelTargetGroup);
        if (m_SelectButtonGroup != null)
            Destroy(m_SelectButtonGroup);
        if (m_ConfirmButtonGroup != null)
            Destroy(m_ConfirmButtonGroup);
        if (m_TextMesh != null)
            Destroy(m_TextMesh);

        m_SelectButtonIst.Clear();
        m_SelectButtonTextIst.Clear();
        m_EquationArrangeIst.Clear();
        m_UnknownTargetIst.Clear();
    }

    /// <summary>
    /// Resets the per-test flags before the rebuild; without zeroing m_CurrentRightTimes the
    /// confirm button would appear after fewer drops. m_currentTest is not changed here.
    /// </summary>
    protected override void NewTest()
    {
        // Destroy takes effect at the end of the frame, while BuildSectionUI below points the
        // fields at new objects at once.
        ClearALLTarget();

        m_duringAnimation = false;
        m_CurrentRightTimes = 0;
        m_CurrentDragState = false;
        m_IsEndDrag = false;
        m_IsClickButton = null;
        BuildSectionUI();
    }

}
