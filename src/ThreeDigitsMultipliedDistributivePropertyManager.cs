/*
 * Runs a seven-question drag-and-drop exercise on the distributive property. Each question shows a
 * three-digit number A times a two-digit number B, rewritten either as A × (tens + ones) or as
 * (tens + ones) × A, with some operand slots left blank for the player to fill. Start loads the
 * prefabs, sets the fonts and background, and generates every question's numbers, blanks and card
 * order up front in InitGameVariables. BuildSectionUI then builds the question at m_currentTest,
 * and NewTest tears it down and rebuilds it. MouseActions routes pointer events by the sender's
 * parent group name, Update drags the pressed card, and iTween completion callbacks carry the
 * drop, confirm, check and worked-answer or failure steps in a fixed chain that ends in Finish.
 * While any step of that chain runs, m_duringAnimation blocks input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Derives from SectionManager, which supplies p_assetBundle, p_player, p_statusBar, p_blocked,
/// p_redo, p_iOSConfirmButton, p_beaconMiddle and the success and failure updates used below. This
/// class overrides LoadAssetBundle, InitGameVariables, BuildSectionUI, MouseActions and NewTest.
/// </summary>
public class ThreeDigitsMultipliedDistributivePropertyManager : SectionManager
{
    #region GameObject
    /// <summary>
    /// Prefabs loaded from the asset bundle in LoadAssetBundle; the matching fields without the
    /// Prefab suffix hold the scene instances made from them.
    /// </summary>
    private GameObject m_FunctionGotPrefab;
    private GameObject m_GroundPrefab;
    private GameObject m_ConfirmButtonPrefab;
    private GameObject m_PanelPrefab;
    private GameObject m_SelectButtonPrefab;
    private GameObject m_TextMeshPrefab;
    private GameObject m_UnknownTargetPrefab;
    /// <summary>
    /// Scratch holder for the most recent blank-slot instance; the slots in use are kept in
    /// m_UnknownTargetIst.
    /// </summary>
    private GameObject m_UnknownTarget;
    /// <summary>
    /// Scene object whose four goal-dot children InitPritAndAllDot looks up and repositions; it is
    /// not destroyed between questions.
    /// </summary>
    private GameObject m_FunctionGot;
    private GameObject m_Ground;
    private GameObject m_ConfirmButton;
    private GameObject m_Panel;
    private GameObject m_SelectButton;
    /// <summary>
    /// Receives each object that InitTargetText creates through its ref parameter, so it always
    /// points at the last text made; the worked-answer methods read it to place each new line below
    /// the previous one.
    /// </summary>
    private GameObject m_TextMesh;
    /// <summary>
    /// Empty parents created for each question by InitGroup; MouseActions tells objects apart by
    /// these parents' names, and ClearALLTarget destroys them together with all their children.
    /// </summary>
    private GameObject m_SelectButtonGroup;
    private GameObject m_ConfirmButtonGroup;
    private GameObject m_PanelTargetGroup;
    private GameObject m_TextGroup;
    /// <summary>
    /// Anchor points for cards, panel, confirm button and equation; InitPritAndAllDot resets them
    /// to fixed world positions on every build.
    /// </summary>
    private GameObject m_SelectButtonGoalDot;
    private GameObject m_PanelGoalDot;
    private GameObject m_ConfirmButtonGoalDot;
    private GameObject m_EquationGoalDot;
    /// <summary>
    /// Holds the GameObject that sent the latest pointer event, not a name. The iOS confirm button
    /// never replaces it, and ClickEvent uses it as the confirm button that was just pressed.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// Blank slot the pointer is over while a card is carried; it is set on enter, cleared on exit,
    /// and filled or swapped by DragSelectButtonInPlace.
    /// </summary>
    private GameObject m_CurrentFillButton;
    /// <summary>
    /// Card picked up on the last press; Update drags it and every drop callback acts on it.
    /// </summary>
    private GameObject m_CurrentSelectButton;
    /// <summary>
    /// Home position of the carried card, read from m_SelectButtonIst using the card's numeric
    /// name; a card released away from a slot tweens back here.
    /// </summary>
    private Vector3 m_InitialTargetPos;
    /// <summary>
    /// Where the card goes on release: the hovered slot's position, or m_InitialTargetPos again
    /// once the pointer has left the slot.
    /// </summary>
    private Vector3 m_CurrentTargetPos;
    /// <summary>
    /// Object pressed on the last down event. On tablets the matching up event only acts while this
    /// is still set, and leaving the confirm button clears it, which cancels the press.
    /// </summary>
    private GameObject m_IsClickButton;
    private GameObject m_BackGroundPrefab;
    /// <summary>
    /// Scene background found by name in ChangeBackGround, plus an optional overlay created from
    /// the prefab's Top child.
    /// </summary>
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;
    #endregion
    #region Process variable
    private int m_maxResult = 10;
    /// <summary>
    /// Copied from GameController during setup. Levels 0, 1 and 2 give one, two or three blanks per
    /// question; any other value leaves the blank count at zero.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// Index of the question on screen, from 0 to m_maxTest - 1. Finish raises it only after a
    /// correct answer, so after a wrong answer it still names the same question.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Number of questions generated; it sizes every per-question array and is the denominator of
    /// the status bar fraction.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Result of JudgeSelectResult, which Finish reads to choose between the success and failure
    /// paths.
    /// </summary>
    private bool m_currentTestIsCorrect;
    private int m_CurrentTextSize = 60;
    /// <summary>
    /// Input lock: MouseActions returns at once while it is true. It is set before each tween chain
    /// and cleared only in DragSelectButtonUnInPlace, in the empty-slot branch of
    /// DragSelectButtonInPlace, in ConfirmButtonMoveEnd and in NewTest.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Both flags become true when a card is picked up and false on release; m_IsDrag also gates
    /// the per-frame drag in Update.
    /// </summary>
    private bool m_CurrentDragState;
    /// <summary>
    /// True while the pointer is over a blank slot during a drag; on release it decides whether the
    /// card tweens to the slot or back home.
    /// </summary>
    private bool m_IsEndDrag;
    /// <summary>
    /// Count of blanks filled in this question. It rises only when a card lands on an empty slot,
    /// and reaching m_SelectCounts for the question brings in the confirm button.
    /// </summary>
    private int m_CurrentRightTimes;
    /// <summary>
    /// Set to 1 for every question during generation.
    /// </summary>
    private int[] m_LevelTypes;
    /// <summary>
    /// Per question: 0 lays out A × (tens + ones), 1 lays out (tens + ones) × A.
    /// </summary>
    private int[] m_FormTypes;
    /// <summary>
    /// Per question, the number of blanks the player must fill, taken from the level.
    /// </summary>
    private int[] m_SelectCounts;
    /// <summary>
    /// Per-question A (101 to 999) and B (10 to 99); neither ends in 0, and B's last digit differs
    /// from A's.
    /// </summary>
    private int[] m_FristNumbers;
    private int[] m_SecondNumbers;
    /// <summary>
    /// Per question, the positions in m_UnknownTargetIst that become blanks. With n blanks the list
    /// always ends up holding exactly 0 to n-1, because each pick comes from Random.Range(0, n) and
    /// repeats are rejected.
    /// </summary>
    private List<int>[] m_UnknowIndex;
    /// <summary>
    /// Per question, a random ordering of 0 to 3 that maps each card position to one of the four
    /// values in m_SelectButtonTextIst.
    /// </summary>
    private List<int>[] m_SelectButtonIndexs;
    /// <summary>
    /// The four cards in position order; a card's index here equals its name, which lets a press
    /// find the card's home position.
    /// </summary>
    private List<GameObject> m_SelectButtonIst = new List<GameObject>();
    /// <summary>
    /// Card values for the current question in the fixed order A, B, tens part, ones part; for
    /// example A = 347 and B = 56 give 347, 56, 50, 6.
    /// </summary>
    private List<int> m_SelectButtonTextIst = new List<int>();
    /// <summary>
    /// Every equation piece from left to right, used for layout. Index 3 is always the "=" sign,
    /// and ProduceRightText aligns its lines to it.
    /// </summary>
    private List<GameObject> m_EquationArrangeIst = new List<GameObject>();
    /// <summary>
    /// Four operand slots by position: 0 to 2 appear in the rewritten expression and 3 is never
    /// placed. Their object names carry the slot values that JudgeSelectResult and the
    /// worked-answer lines parse as integers.
    /// </summary>
    private List<GameObject> m_UnknownTargetIst = new List<GameObject>();
    /// <summary>
    /// Text colours: normal, error flash, confirm button while pressed or hovered, and confirm
    /// button at rest.
    /// </summary>
    private Color32 m_TextInitialColor = new Color32(137, 62, 27, 255);
    private Color32 m_TextErrorColor = new Color32(255, 96, 96, 255);
    private Color32 m_TextConfirmButtonEnterColor = new Color32(255, 204, 204, 255);
    private Color32 m_TextConfirmButtonIdleColor = new Color32(255, 255, 255, 255);
    /// <summary>
    /// Layout modes. The OneRow values are handled by the four-argument ArrangeTarget, the MoreRow
    /// values by the six-argument ArrangeTarget and the Centre values by CentreArrangeTarget; each
    /// method ignores the others.
    /// </summary>
    private enum ArrangeType
    {
        OneRowRandomNumHorizontal,
        OneRowRandomNumVertical,
        CentreArrangeHorizontal,
        CentreArrangeVertical,
        MoreRowFixedNumHorizontal,
        MoreRowFixedNumVertical,
    }
    #endregion
    #region Drag the variable
    /// <summary>
    /// Position the carried card eases toward on each frame.
    /// </summary>
    private Vector3 m_DragTargetPos;
    /// <summary>
    /// Holds the pointer in world coordinates despite its name; only its x and y are used.
    /// </summary>
    private Vector3 m_DragMouseScreenSpace;
    private Vector3 m_DragTargetScreenSpace;
    private bool m_IsDragMoveY;
    /// <summary>
    /// When true, the card's centre goes to the pointer; when false, it keeps the offset recorded
    /// on the press frame. GetDragState sets it to true on every frame.
    /// </summary>
    private bool m_IsDragFollow;
    private bool m_IsDrag;
    /// <summary>
    /// Vertical band, refreshed by GetDragState, outside which the card stops following the
    /// pointer; m_DragOffsetPos is the x grab offset.
    /// </summary>
    private float m_DragMin;
    private float m_DragMax;
    private float m_DragOffsetPos;
    #endregion
    #region Process method
    /// <summary>
    /// The order matters here. LoadAssetBundle must fill the prefab fields before InitAllfont edits
    /// them and InitBackGround instantiates them, and InitGameVariables must generate the question
    /// data before BuildSectionUI reads it for question 0.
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
    /// Moves only the carried card, and only while the base class has not blocked input.
    /// </summary>
    void Update()
    {
        if (!p_blocked)
        {
            if (m_IsDrag)
            {
                DragTarget(m_CurrentSelectButton);
            }
        }
    }
    #endregion
    #region Initial prefab
    private float m_targetBorderX;
    private float m_targetBorderY;
    /// <summary>
    /// Loads the seven section prefabs and the background prefab by asset name from the bundle the
    /// base class provides.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ThreeDigitsMultipliedDistributivePropertyManagerFunctionGot");
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("ThreeDigitsMultipliedDistributivePropertyManagerGround");
        m_ConfirmButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ThreeDigitsMultipliedDistributivePropertyManagerConfirmButton");
        m_PanelPrefab = p_assetBundle.LoadAsset<GameObject>("ThreeDigitsMultipliedDistributivePropertyManagerPanel");
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ThreeDigitsMultipliedDistributivePropertyManagerSelectButton");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("ThreeDigitsMultipliedDistributivePropertyManagerTextMesh");
        m_UnknownTargetPrefab = p_assetBundle.LoadAsset<GameObject>("ThreeDigitsMultipliedDistributivePropertyManagerUnknownTarget");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_03tdmdp");
    }
    /// <summary>
    /// Sets the shared font, its material and the starting colour on the loaded prefabs themselves
    /// rather than on instances, so every object instantiated afterwards inherits them; this is why
    /// it must run before the first Instantiate. The renderer material is set next to each font
    /// because a TextMesh draws with its renderer's material.
    /// </summary>
    private void InitAllfont()
    {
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
    /// <summary>
    /// Reuses the scene object named Background and swaps in the sprite from BG at sorting order 0.
    /// If BG has a Top child, it also adds an overlay sprite above most of the scene; otherwise it
    /// only logs a note.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        float iCameraHeight = 6f;
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            // Sorting order 90 keeps the overlay above the player, which InitPlayer puts at 20.
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // The overlay's local y is 6 minus its half height, which puts its top edge at local y
            // 6; for example, a half height of 0.5 puts its centre at 5.5.
            m_BackGroundTop.transform.localPosition = new Vector3(0, iCameraHeight - m_BackGroundTop.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    /// <summary>
    /// Pins the status bar's top edge at y 6 and the ground's bottom edge at y -6 by offsetting
    /// each centre by its sprite's half height; for example, a ground half height of 1 puts the
    /// ground's centre at -5. FunctionGot is placed at the origin.
    /// </summary>
    private void InitBackGround()
    {
        float iCameraHeight = 6f;
        ChangeBackGround(m_BackGroundPrefab);
        p_statusBar.transform.position = new Vector3(0, iCameraHeight - p_statusBar.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Gound";
        m_Ground.transform.localScale = Vector3.one;
        m_Ground.transform.position = new Vector3(0, -iCameraHeight + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;
    }
    #endregion
    #region Init Game Parameters
    /// <summary>
    /// Allocates one slot per question in each per-question array; the lists inside m_UnknowIndex
    /// and m_SelectButtonIndexs are created later, inside the generation loop.
    /// </summary>
    private void InitAllVariables()
    {
        m_FormTypes = new int[m_maxTest];
        m_LevelTypes = new int[m_maxTest];
        m_SelectCounts = new int[m_maxTest];
        m_FristNumbers = new int[m_maxTest];
        m_SecondNumbers = new int[m_maxTest];
        m_UnknowIndex = new List<int>[m_maxTest];
        m_SelectButtonIndexs = new List<int>[m_maxTest];
    }
    /// <summary>
    /// Generates every question at once, so a redo or rebuild shows the same numbers, blanks and
    /// card order for that question.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        InitAllVariables();
        for (int i = 0; i < m_maxTest; i++)
        {
            m_LevelTypes[i] = 1;
            // Random.Range with int arguments excludes the upper bound, so the form is 0 or 1.
            m_FormTypes[i] = UnityEngine.Random.Range(0, 2);
            #region Anwser Select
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
            #endregion
            #region Number initialization
            // A for question 0 has no predecessor to differ from (-1); each later A must differ
            // from the previous question's A. The -1 third argument skips the digit comparison.
            if (i == 0)
            {
                InitRightNumber(ref m_FristNumbers[i], -1, -1, 0);
            }
            else
            {
                InitRightNumber(ref m_FristNumbers[i], m_FristNumbers[i - 1], -1, 0);
            }
            // B is compared with this question's A and with the previous question's B. The tens
            // check against A can never fail, because B / 10 is at most 9 while A / 10 is at least
            // 10, so in effect only the last digits must differ.
            if (i == 0)
            {
                InitRightNumber(ref m_SecondNumbers[i], -1, m_FristNumbers[i], 1);
            }
            else
            {
                InitRightNumber(ref m_SecondNumbers[i], m_SecondNumbers[i - 1], m_FristNumbers[i], 1);
            }
            #endregion
            #region Init UnKnow Info
            m_UnknowIndex[i] = new List<int>();
            int UnknowIndex = 0;
            // Draws from 0 to n-1 and rejects repeats until all n values are in; with n = 2 it may
            // store 1 then 0. BubblingArrange sorts the list before use, and with n = 0 the loop
            // does not run.
            while (m_UnknowIndex[i].Count < m_SelectCounts[i])
            {
                UnknowIndex = Random.Range(0, m_SelectCounts[i]);
                if (m_UnknowIndex[i].Count == 0)
                {
                    m_UnknowIndex[i].Add(UnknowIndex);
                }
                else
                {
                    bool IsContrast = false;
                    for (int TempCount = 0; TempCount < m_UnknowIndex[i].Count; TempCount++)
                    {
                        if (UnknowIndex == m_UnknowIndex[i][TempCount])
                        {
                            IsContrast = true;
                        }
                    }
                    if (!IsContrast)
                    {
                        m_UnknowIndex[i].Add(UnknowIndex);
                    }
                }
            }
            #endregion
            #region Init SelectButtonInfo
            m_SelectButtonIndexs[i] = new List<int>();
            int CardIndex = 0;
            // Builds a random permutation of 0 to 3 with the same draw-and-reject loop, for
            // example 2, 0, 3, 1, which shuffles the four cards.
            while (m_SelectButtonIndexs[i].Count < 4)
            {
                CardIndex = Random.Range(0, 4);
                if (m_SelectButtonIndexs[i].Count == 0)
                {
                    m_SelectButtonIndexs[i].Add(CardIndex);
                }
                else
                {
                    bool IsContrast = false;
                    for (int TempCount = 0; TempCount < m_SelectButtonIndexs[i].Count; TempCount++)
                    {
                        if (CardIndex == m_SelectButtonIndexs[i][TempCount])
                        {
                            IsContrast = true;
                        }
                    }
                    if (!IsContrast)
                    {
                        m_SelectButtonIndexs[i].Add(CardIndex);
                    }
                }
            }
            #endregion
        }
    }
    /// <summary>
    /// Scratch candidate shared by every InitRightNumber call.
    /// </summary>
    int TempNumer;
    /// <summary>
    /// Initializes the TempNumer
    /// </summary>
    /// <param name="ContrastSelfInt">Contrast self number</param>
    /// <param name="ContrastElseInt">初始化后需要对比的内容</param>
    /// <param name="Type">初始化类型  0：表示3位数A    1:表示两位数B</param>
    private void InitRightNumber(ref int Int, int ContrastSelfInt, int ContrastElseInt, int Type)
    {
        bool IsRight = true;
        while (IsRight)
        {
            if (Type == 0)
            {
                TempNumer = Random.Range(101, 1000);
            }
            else if (Type == 1)
            {
                TempNumer = Random.Range(10, 100);
            }
            // Rejecting multiples of 10 means neither A nor B ever ends in 0.
            if (TempNumer % 10 != 0)
            {
                if (ContrastElseInt > 0)
                {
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

    #endregion
    #region Build Game Scene UI
    /// <summary>
    /// Looks the goal dots up under FunctionGot when m_currentTest is 0 and keeps the references
    /// afterwards, which stay valid because FunctionGot survives ClearALLTarget. Each call then
    /// resets the dots: cards and equation row at the origin, panel at y 3.5, confirm button at (6,
    /// -3).
    /// </summary>
    private void InitPritAndAllDot()
    {
        if (m_currentTest == 0)
        {
            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_PanelGoalDot = m_FunctionGot.transform.Find("PanelGoalDot").gameObject;
            m_ConfirmButtonGoalDot = m_FunctionGot.transform.Find("ConfirmButtonGoalDot").gameObject;
            m_EquationGoalDot = m_FunctionGot.transform.Find("EquationGoalDot").gameObject;
        }
        m_SelectButtonGoalDot.transform.position = new Vector3(0, 0, 0);
        m_PanelGoalDot.transform.position = new Vector3(0, 3.5f, 0);
        m_ConfirmButtonGoalDot.transform.position = new Vector3(6, -3, 0);
        m_EquationGoalDot.transform.position = new Vector3(0, 0, 0);
    }
    /// <summary>
    /// Builds one question. InitPritAndAllDot must run first because every later step positions
    /// objects from the dots, and InitGroup must come before the rest because they parent into its
    /// groups. The confirm button is not built here; DragEnd adds it once every blank is filled.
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
    #endregion
    #region Initial Game Main Target
    /// <summary>
    /// Configures the player's physics, size and sorting, and hides it until Finish shows it. It is
    /// placed at x -8 with its bottom edge level with the ground's centre.
    /// </summary>
    private void InitPlayer()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
    }
    /// <summary>
    /// Creates fresh empty parents at the origin for each question. Because they sit at the origin,
    /// a child's localPosition equals its world position, which the layout code relies on when it
    /// reads position and writes localPosition.
    /// </summary>
    private void InitGroup()
    {
        m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        m_SelectButtonGroup.transform.position = Vector3.zero;
        m_ConfirmButtonGroup = new GameObject("ConfirmButtonGroup");
        m_ConfirmButtonGroup.transform.position = Vector3.zero;
        m_PanelTargetGroup = new GameObject("PanelTargetGroup");
        m_PanelTargetGroup.transform.position = Vector3.zero;
        m_TextGroup = new GameObject("TextGroup");
        m_TextGroup.transform.position = Vector3.zero;
    }
    /// <summary>
    /// Creates the panel backdrop at the panel dot; ClearALLTarget destroys it for each new
    /// question.
    /// </summary>
    private void InitPanel()
    {
        m_Panel = Instantiate(m_PanelPrefab);
        m_Panel.name = "Panel";
        m_Panel.transform.position = m_PanelGoalDot.transform.position;
    }
    /// <summary>
    /// Builds the row "A × B =" followed by the rewritten expression, adding each piece to
    /// m_EquationArrangeIst in reading order. Form 0 appends slot 0 × ( slot 1 + slot 2 ) and form
    /// 1 appends ( slot 0 + slot 1 ) × slot 2; for example, 347 × 56 = 347 × (50 + 6) or 347 × 56 =
    /// (50 + 6) × 347. InitUnknownTarget must run first so the slots exist.
    /// </summary>
    private void InitPanelEquation()
    {
        InitUnknownTarget();
        //有几个等式就需要排列几个物体
        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, m_FristNumbers[m_currentTest].ToString(), m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);
        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "×", m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);
        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, m_SecondNumbers[m_currentTest].ToString(), m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);
        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "=", m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);
        if (m_FormTypes[m_currentTest] == 0)
        {
            m_EquationArrangeIst.Add(m_UnknownTargetIst[0]);
            // Only a slot whose root carries a TextMesh, such as a plain text placeholder where no
            // blank was chosen, gets its correct value here as both text and name. A blank keeps
            // the name "0" until a card is dropped on it.
            if (m_UnknownTargetIst[0].GetComponent<TextMesh>())
            {
                m_UnknownTargetIst[0].GetComponent<TextMesh>().text = m_FristNumbers[m_currentTest].ToString();
                m_UnknownTargetIst[0].name = m_FristNumbers[m_currentTest].ToString();
            }
            InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "×", m_TextInitialColor, m_CurrentTextSize);
            m_EquationArrangeIst.Add(m_TextMesh);
            InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "(", m_TextInitialColor, m_CurrentTextSize);
            m_EquationArrangeIst.Add(m_TextMesh);
            m_EquationArrangeIst.Add(m_UnknownTargetIst[1]);
            if (m_UnknownTargetIst[1].GetComponent<TextMesh>())
            {
                // B / 10 * 10 keeps the tens part through integer division (56 / 10 = 5, times 10
                // is 50), and B % 10 gives the ones part, 6.
                m_UnknownTargetIst[1].GetComponent<TextMesh>().text = (m_SecondNumbers[m_currentTest] / 10 * 10).ToString();
                m_UnknownTargetIst[1].name = (m_SecondNumbers[m_currentTest] / 10 * 10).ToString();
            }
            InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "+", m_TextInitialColor, m_CurrentTextSize);
            m_EquationArrangeIst.Add(m_TextMesh);
            m_EquationArrangeIst.Add(m_UnknownTargetIst[2]);
            if (m_UnknownTargetIst[2].GetComponent<TextMesh>())
            {
                m_UnknownTargetIst[2].GetComponent<TextMesh>().text = (m_SecondNumbers[m_currentTest] % 10).ToString();
                m_UnknownTargetIst[2].name = (m_SecondNumbers[m_currentTest] % 10).ToString();
            }
            InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, ")", m_TextInitialColor, m_CurrentTextSize);
            m_EquationArrangeIst.Add(m_TextMesh);
        }
        else
        {
            InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "(", m_TextInitialColor, m_CurrentTextSize);
            m_EquationArrangeIst.Add(m_TextMesh);
            m_EquationArrangeIst.Add(m_UnknownTargetIst[0]);
            if (m_UnknownTargetIst[0].GetComponent<TextMesh>())
            {
                // Form 1 puts the tens and ones parts first and A last, so slot 2 holds A here,
                // unlike form 0.
                m_UnknownTargetIst[0].GetComponent<TextMesh>().text = (m_SecondNumbers[m_currentTest] / 10 * 10).ToString();
                m_UnknownTargetIst[0].name = (m_SecondNumbers[m_currentTest] / 10 * 10).ToString();
            }
            InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "+", m_TextInitialColor, m_CurrentTextSize);
            m_EquationArrangeIst.Add(m_TextMesh);
            m_EquationArrangeIst.Add(m_UnknownTargetIst[1]);
            if (m_UnknownTargetIst[1].GetComponent<TextMesh>())
            {
                m_UnknownTargetIst[1].GetComponent<TextMesh>().text = (m_SecondNumbers[m_currentTest] % 10).ToString();
                m_UnknownTargetIst[1].name = (m_SecondNumbers[m_currentTest] % 10).ToString();
            }
            InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, ")", m_TextInitialColor, m_CurrentTextSize);
            m_EquationArrangeIst.Add(m_TextMesh);
            InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "×", m_TextInitialColor, m_CurrentTextSize);
            m_EquationArrangeIst.Add(m_TextMesh);
            m_EquationArrangeIst.Add(m_UnknownTargetIst[2]);
            if (m_UnknownTargetIst[2].GetComponent<TextMesh>())
            {
                m_UnknownTargetIst[2].GetComponent<TextMesh>().text = m_FristNumbers[m_currentTest].ToString();
                m_UnknownTargetIst[2].name = m_FristNumbers[m_currentTest].ToString();
            }
        }
        // StringLength adds every piece's width plus one offset per piece. Each piece is first
        // placed so that the first piece's left edge sits at -W/2, and ArrangeText then chains the
        // rest to the right. With widths 1, 0.5 and 1 and offset 0.3, W is 3.4, the centres land
        // at -1.2, -0.15 and 0.9, and the right edge is at 1.4, one offset short of W/2.
        float offset = 0.3f;
        float StringWidth = StringLength(m_EquationArrangeIst, offset);
        for (int i = 0; i < m_EquationArrangeIst.Count; i++)
        {
            // Sets y to the panel dot's height for every piece; the x only matters for the first
            // piece, because ArrangeText overwrites the rest.
            m_EquationArrangeIst[i].transform.localPosition = new Vector3(-StringWidth / 2 + m_EquationArrangeIst[0].GetComponent<MeshRenderer>().bounds.extents.x, m_PanelGoalDot.transform.position.y, 0);
        }
        ArrangeText(m_EquationArrangeIst, offset);
    }
    /// <summary>
    /// Fills m_UnknownTargetIst with four plain text placeholders, then replaces the ones at this
    /// question's blank positions with clickable blank-slot instances. Every entry is moved under
    /// PanelTargetGroup, which is how MouseActions recognises a drop target, and named "0", the
    /// value a slot holds until it is filled.
    /// </summary>
    private void InitUnknownTarget()
    {
        for (int i = 0; i < 4; i++)
        {
            InitTargetText(ref m_TextMesh, Vector3.zero, string.Empty, m_TextInitialColor, m_CurrentTextSize);
            m_UnknownTargetIst.Add(m_TextMesh);
        }
        // Sorts the stored list in place, so later reads of m_UnknowIndex see ascending positions
        // and index [0] is the leftmost blank.
        BubblingArrange(m_UnknowIndex[m_currentTest]);
        for (int j = 0; j < m_UnknowIndex[m_currentTest].Count; j++)
        {
            m_UnknownTarget = Instantiate(m_UnknownTargetPrefab);
            m_UnknownTarget.AddComponent<OnMouseAction>();
            m_UnknownTargetIst[m_UnknowIndex[m_currentTest][j]] = m_UnknownTarget;
        }
        for (int i = 0; i < m_UnknownTargetIst.Count; i++)
        {
            m_UnknownTargetIst[i].transform.parent = m_PanelTargetGroup.transform;
            m_UnknownTargetIst[i].name = "0";
        }
    }
    /// <summary>
    /// Creates the confirm button under ConfirmButtonGroup at its goal dot and gives it an
    /// OnMouseAction so that it reports pointer events.
    /// </summary>
    private void InitConfirmButton()
    {
        m_ConfirmButton = Instantiate(m_ConfirmButtonPrefab);
        m_ConfirmButton.name = "ConfirmButton";
        m_ConfirmButton.transform.parent = m_ConfirmButtonGroup.transform;
        m_ConfirmButton.transform.position = m_ConfirmButtonGoalDot.transform.position;
        m_ConfirmButton.AddComponent<OnMouseAction>();
    }
    /// <summary>
    /// Creates the four cards, named 0 to 3 by position, all at the card dot, and labels each one
    /// with the value chosen by this question's permutation. CentreArrangeTarget then spreads them
    /// 3.5 apart around that point, giving x = -5.25, -1.75, 1.75 and 5.25 for a dot at the origin.
    /// </summary>
    private void InitSelectButton()
    {
        // The value list must be empty before this call, because cards are labelled by indices 0
        // to 3 of it; ClearALLTarget empties it between questions.
        InitSelectButtonText();
        for (int i = 0; i < 4; i++)
        {
            m_SelectButton = Instantiate(m_SelectButtonPrefab);
            // The name is the card's index in m_SelectButtonIst; a press parses it back to find
            // the card's home position.
            m_SelectButton.name = i.ToString();
            m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
            m_SelectButton.transform.localPosition = m_SelectButtonGoalDot.transform.position;
            m_SelectButton.transform.Find("Text").GetComponent<TextMesh>().text = m_SelectButtonTextIst[m_SelectButtonIndexs[m_currentTest][i]].ToString();
            m_SelectButton.AddComponent<OnMouseAction>();
            m_SelectButtonIst.Add(m_SelectButton);
        }
        CentreArrangeTarget(m_SelectButtonIst, 3.5f, false, ArrangeType.CentreArrangeHorizontal);
    }
    /// <summary>
    /// Appends the four card values in fixed order: A, B, B's tens part and B's ones part.
    /// </summary>
    private void InitSelectButtonText()
    {
        m_SelectButtonTextIst.Add(m_FristNumbers[m_currentTest]);
        m_SelectButtonTextIst.Add(m_SecondNumbers[m_currentTest]);
        m_SelectButtonTextIst.Add(m_SecondNumbers[m_currentTest] / 10 * 10);
        m_SelectButtonTextIst.Add(m_SecondNumbers[m_currentTest] % 10);
    }
    /// <summary>
    /// Instantiates a text object under TextGroup and hands it back through the ref parameter, so
    /// the caller's field (usually m_TextMesh) is overwritten with the new object.
    /// </summary>
    private void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, Color32 color, int FontSize)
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
    /// Returns the sum of the renderer widths plus Count × Offset; each item needs a MeshRenderer
    /// on its root. An empty list gives 0.
    /// </summary>
    private float StringLength(List<GameObject> Ist, float Offset)
    {
        float StringWidth = 0;
        for (int i = 0; i < Ist.Count; i++)
        {
            StringWidth += Ist[i].GetComponent<MeshRenderer>().bounds.size.x;
        }
        StringWidth += Ist.Count * Offset;
        return StringWidth;
    }
    /// <summary>
    /// Keeps item 0 where it is and places each later item so that the gap between neighbouring
    /// edges equals offset. The centre distance is the left half width plus the right half width
    /// plus offset; for widths 1 and 0.5 with offset 0.3, the second centre lands 1.05 to the
    /// right.
    /// </summary>
    private void ArrangeText(List<GameObject> Ist, float offset)
    {
        for (int i = 1; i < Ist.Count; i++)
        {
            float EquWidth = Ist[i - 1].transform.GetComponent<MeshRenderer>().bounds.extents.x + Ist[i].transform.GetComponent<MeshRenderer>().bounds.extents.x + offset;
            Ist[i].transform.localPosition = Ist[i - 1].transform.localPosition + EquWidth * new Vector3(1, 0, 0);
        }
    }
    /// <summary>
    /// Sorts ascending in place by comparing each position with every later one and swapping when
    /// they are out of order, then returns the same list; for example, 2, 0, 1 becomes 0, 2, 1 and
    /// then 0, 1, 2.
    /// </summary>
    private List<int> BubblingArrange(List<int> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i; j < list.Count; j++)
            {
                if (list[i] > list[j])
                {
                    int TempNum = list[i];
                    list[i] = list[j];
                    list[j] = TempNum;
                }
            }
        }
        return list;
    }
    #endregion
    #region Arrange GameObject
    /// <summary>
    /// 根据相应的规则来排列不同的组
    /// </summary>
    /// <param name="Ist"> 需要排列的数据群</param>
    /// <param name="ObjdistanceX">对象每组物体横向之间的X排列距离</param>
    /// <param name="SeveralGroup"> 对象浮动的分组规则 </param>
    /// <param name="GroupObjdistanceX"> 对象每组物体横向之间的X浮动距离</param>
    private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                // i equals (i / SeveralGroup) * SeveralGroup only when integer division leaves no
                // remainder, that is, when i is a multiple of SeveralGroup.
                if (i == (i / SeveralGroup) * SeveralGroup && i > 1)
                {
                    //每组开始增加X之间距离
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
    /// <summary>
    /// 设定的ArrangeTarget方法排版
    /// </summary>
    /// <param name="Ist"> 需要配列的对象数列</param>
    /// <param name="ObjdistanceX">对象水平面板X的间距</param>
    /// <param name="ObjdistanceY">对象垂直面板Y的间距</param>
    /// <param name="arrangeType">对象排列的规则</param>
    /// <param name="Sum">对象总和</param>
    /// <param name="Num">每一行或者每一列需要摆放的数量</param>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    int TempNumHV = 0;
                    // The line count is Count / Num rounded up; for example, 5 items in lines of 2
                    // need 3 lines.
                    while (TempNumHV < (Ist.Count % Num == 0 ? (Ist.Count / Num) : ((Ist.Count / Num) + 1)))
                    {
                        if ((TempNumHV * Num) != 0)
                        {
                            Ist[TempNumHV * Num].transform.position = Ist[TempNumHV * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        // Each pass chains to the end of the list, and the next pass overwrites
                        // the tail from its own line start, so only the part up to each line's end
                        // survives.
                        for (int i = 1 + TempNumHV * Num; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        TempNumHV++;
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    int TempNumHH = 0;
                    while (TempNumHH < (Ist.Count % Num == 0 ? (Ist.Count / Num) : ((Ist.Count / Num) + 1)))
                    {
                        if ((TempNumHH * Num) != 0)
                        {
                            Ist[TempNumHH * Num].transform.position = Ist[TempNumHH * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        for (int i = 1 + TempNumHH * Num; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        TempNumHH++;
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
    /// 设定的ArrangeTarget方法排版
    /// </summary>
    /// <param name="Ist">需要配列的对象数列</param>
    /// <param name="ObjdistanceX">对象水平面板X的间距</param>
    /// <param name="ObjdistanceY">对象垂直面板Y的间距</param>
    /// <param name="arrangeType">对象排列的规则</param>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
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
    /// 设定的中心排版方法
    /// </summary>
    /// <param name="Ist">需要配列的对象数列</param>
    /// <param name="Objdistance">对象之间的间距</param>
    /// <param name="IsTween">是否拥有动画</param>
    /// <param name="arrangeType">对象排列的规则</param>
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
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
                    else
                    {
                        if (Ist.Count % 2 == 0)
                        {
                            // The left half walks outward from the middle: the first item moves
                            // half a step and each further item moves one more full step.
                            float TempObjLeftDistanceX = Objdistance / 2;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (i == Ist.Count / 2 - 1)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - TempObjLeftDistanceX, "time", 1f,
                                            "easeType", iTween.EaseType.linear));
                                    }

                                    else
                                    {
                                        // Reads the world position and writes localPosition; the
                                        // two agree only when the parent sits at the origin, as
                                        // the groups from InitGroup do.
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - TempObjLeftDistanceX
                                        , Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    }
                                    TempObjLeftDistanceX += Objdistance;

                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - TempObjLeftDistanceX
                                            , "easeType", iTween.EaseType.linear, "time", 1f));
                                    }

                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - TempObjLeftDistanceX
                                         , Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }


                                    TempObjLeftDistanceX += Objdistance;
                                }
                            }
                            float TempObjRightDistanceX = Objdistance / 2;
                            for (int i = Ist.Count / 2; i < Ist.Count; i++)
                            {
                                if (i == Ist.Count / 2)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + TempObjRightDistanceX
                                            , "easeType", iTween.EaseType.linear, "time", 1f));
                                    }

                                    else
                                    {
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + TempObjRightDistanceX
                                            , Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                    }
                                    TempObjRightDistanceX += Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + TempObjRightDistanceX
                                            , "easeType", iTween.EaseType.linear, "time", 1f));

                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + TempObjRightDistanceX
                                            , Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    TempObjRightDistanceX += Objdistance;
                                }
                            }

                        }
                        else
                        {
                            // Odd count: the middle index Count / 2 is skipped, and the neighbours
                            // on each side start a full step away.
                            float TempObjLeftDistanceX = Objdistance;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (IsTween)
                                {
                                    // The tweened odd-count moves measure from this component's
                                    // own transform x, not from the item's position.
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - TempObjLeftDistanceX
                                        , "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - TempObjLeftDistanceX
                                        , Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                TempObjLeftDistanceX += Objdistance;
                            }
                            float TempObjRightDistanceX = Objdistance;
                            for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + TempObjRightDistanceX
                                        , "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + TempObjRightDistanceX
                                        , Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                TempObjRightDistanceX += Objdistance;
                            }
                        }
                        break;
                    }
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    else
                    {
                        if (Ist.Count % 2 == 0)
                        {
                            float TempObjLeftDistanceY = Objdistance / 2;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (i == Ist.Count / 2 - 1)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - TempObjLeftDistanceY, "time", 1f, "easeType", iTween.EaseType.linear));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x
                                        , Ist[Ist.Count / 2 - 1].transform.position.y - TempObjLeftDistanceY, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    }
                                    TempObjLeftDistanceY += Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - TempObjLeftDistanceY
                                    , "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x
                                        , Ist[i].transform.position.y - TempObjLeftDistanceY, Ist[i].transform.position.z);
                                    }
                                    TempObjLeftDistanceY += Objdistance;
                                }
                            }
                            float TempObjRightDistanceY = Objdistance / 2;
                            for (int i = Ist.Count / 2; i < Ist.Count; i++)
                            {
                                if (i == Ist.Count / 2)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + TempObjRightDistanceY, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x
                                   , Ist[Ist.Count / 2].transform.position.y + TempObjRightDistanceY, Ist[Ist.Count / 2].transform.position.z);
                                    }
                                    TempObjRightDistanceY += Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + TempObjRightDistanceY
                                    , "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x
                                    , Ist[i].transform.position.y + TempObjRightDistanceY, Ist[i].transform.position.z);
                                    }
                                    TempObjRightDistanceY += Objdistance;
                                }
                            }

                        }
                        else
                        {
                            float TempObjLeftDistanceY = Objdistance;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - TempObjLeftDistanceY
                                        , "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x
                                        , Ist[i].transform.position.y - TempObjLeftDistanceY, Ist[i].transform.position.z);
                                }
                                TempObjLeftDistanceY += Objdistance;
                            }
                            float TempObjRightDistanceY = Objdistance;
                            for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + TempObjRightDistanceY, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x
                                        , Ist[i].transform.position.y + TempObjRightDistanceY, Ist[i].transform.position.z);
                                }
                                TempObjRightDistanceY += Objdistance;
                            }
                        }
                        break;
                    }
                default:
                    break;
            }

        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    #endregion
    #region Mouse Control
    //Redo Current Test.
    private void RedoCurrentTest()
    {
        if (!m_duringAnimation)
        {
            base.ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }
    /// <summary>
    /// Touch variant of the pointer handling. Card and confirm actions complete on release only if
    /// the same object was pressed (m_IsClickButton), and the confirm button fires on release
    /// rather than on press, so sliding off it cancels. Events from p_iOSConfirmButton are screened
    /// out before m_buttonName is read, because MouseActions does not store that sender.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                // While a card is carried, entering a panel slot makes that slot the release
                // target.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "PanelTargetGroup" && m_CurrentDragState && m_IsDrag)
                {
                    m_CurrentFillButton = m_buttonName;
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
                        m_CurrentTargetPos = m_InitialTargetPos;
                        m_IsEndDrag = false;
                    }
                    // Leaving the pressed confirm button cancels the press and restores its idle
                    // text colour.
                    if (m_buttonName.transform.parent.name == "ConfirmButtonGroup")
                    {
                        if (m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextConfirmButtonIdleColor;
                        }
                    }
                }
                break;
            case "down":
                if (sender == p_iOSConfirmButton)
                {
                    return;
                }
                if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                {
                    // Starts a drag: shows the hover sprite, turns the card's collider off until
                    // DragSelectButtonUnInPlace restores it, lifts the card 20 sorting steps so it
                    // draws over the panel, and records its home position.
                    if (!m_CurrentDragState && !m_IsDrag)
                    {
                        m_IsClickButton = m_buttonName;
                        m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
                        m_CurrentSelectButton = m_buttonName;
                        Set_Start_MoveTarget(m_CurrentSelectButton, 20);
                        // The card's name is its index in m_SelectButtonIst, so int.Parse turns it
                        // back into a list index.
                        m_InitialTargetPos = m_SelectButtonIst[int.Parse(m_buttonName.name)].transform.position;
                        m_CurrentDragState = true;
                        m_IsDrag = true;
                    }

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
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        // The lock is set before the tween starts, and the callback named in
                        // oncomplete is what clears it again.
                        if (m_IsClickButton)
                        {
                            m_IsClickButton = null;
                            m_duringAnimation = true;
                            m_CurrentDragState = false;
                            m_IsDrag = false;
                            if (m_IsEndDrag)
                            {
                                // speed makes the tween's duration grow with distance. The
                                // oncomplete names are looked up by string on this.gameObject, so
                                // the callback methods must keep these names.
                                iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_CurrentTargetPos, "speed", 15, "easetype", iTween.EaseType.linear
                                    , "oncomplete", "DragSelectButtonInPlace", "oncompletetarget", this.gameObject));
                            }
                            else
                            {
                                iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_InitialTargetPos, "speed", 15, "easetype", iTween.EaseType.linear
                                    , "oncomplete", "DragSelectButtonUnInPlace", "oncompletetarget", this.gameObject));
                            }
                        }
                    }
                    if (m_buttonName.transform.parent.name == "ConfirmButtonGroup")
                    {
                        if (m_IsClickButton)
                        {
                            m_IsClickButton = null;
                            m_duringAnimation = true;
                            m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextConfirmButtonIdleColor;
                            // ScaleFrom snaps the button to 1.3 times its size and eases it back
                            // to its own scale, then calls ClickEvent on this component.
                            iTween.ScaleFrom(m_buttonName, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "ClickEvent", "oncompletetarget", this.gameObject));
                        }
                    }
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 响应鼠标或键盘输入的流程方法
    /// Defines the responses to mouse/keyboard events.
    /// </summary>
    /// <param name="sender">
    /// A <see cref="GameObject"/>
    /// </param>
    /// <param name="eventString">
    /// A <see cref="System.String"/>
    /// </param>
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
        // Status-bar objects are left to the base class; the redo press above is handled before
        // this return.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // The iOS confirm button is never stored here, so m_buttonName keeps the last scene object
        // that sent an event.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        // ResourceManager's isTablet flag chooses press-and-release handling over hover-style
        // handling.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                #region enter
                case "enter":
                    // Card hover highlighting is skipped while a card is carried.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        if (!m_IsDrag)
                        {
                            m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        }
                    }
                    // While a card is carried, entering a panel slot makes that slot the release
                    // target.
                    if (m_buttonName.transform.parent.name == "PanelTargetGroup")
                    {
                        if (m_IsDrag)
                        {
                            m_CurrentFillButton = m_buttonName;
                            m_CurrentTargetPos = m_buttonName.transform.position;
                            m_IsEndDrag = true;
                        }
                    }
                    if (m_buttonName.transform.parent.name == "ConfirmButtonGroup")
                    {
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextConfirmButtonEnterColor;
                    }
                    break;
                #endregion
                #region exit
                case "exit":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        if (!m_IsDrag)
                        {
                            m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        }
                    }
                    // Leaving a slot resets the release target to the card's home, so a release
                    // anywhere else sends the card back.
                    if (m_buttonName.transform.parent.name == "PanelTargetGroup")
                    {
                        if (m_IsDrag)
                        {
                            m_CurrentFillButton = null;
                            m_CurrentTargetPos = m_InitialTargetPos;
                            m_IsEndDrag = false;
                        }
                    }
                    if (m_buttonName.transform.parent.name == "ConfirmButtonGroup")
                    {
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextConfirmButtonIdleColor;
                    }
                    break;
                #endregion
                #region down
                case "down":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        if (!m_IsDrag)
                        {
                            m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                            m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
                            m_CurrentSelectButton = m_buttonName;
                            Set_Start_MoveTarget(m_CurrentSelectButton, 20);
                            m_InitialTargetPos = m_SelectButtonIst[int.Parse(m_buttonName.name)].transform.position;
                            m_CurrentDragState = true;
                            m_IsDrag = true;
                        }
                    }
                    // On desktop the confirm button fires on press: the lock is set, and the
                    // bounce tween ends in ClickEvent.
                    if (m_buttonName.transform.parent.name == "ConfirmButtonGroup")
                    {
                        m_duringAnimation = true;
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextConfirmButtonIdleColor;
                        iTween.ScaleFrom(m_buttonName, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "ClickEvent", "oncompletetarget", this.gameObject));
                    }
                    break;
                #endregion
                #region up
                case "up":
                    // A release reported by a card ends the drag with no matching-press check; the
                    // target chosen by the last enter or exit decides which callback runs.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_duringAnimation = true;
                        m_CurrentDragState = false;
                        m_IsDrag = false;
                        if (m_IsEndDrag)
                        {
                            iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_CurrentTargetPos, "speed", 15, "easetype", iTween.EaseType.linear, "oncomplete", "DragSelectButtonInPlace", "oncompletetarget", this.gameObject));
                        }
                        else
                        {
                            iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_InitialTargetPos, "speed", 15, "easetype", iTween.EaseType.linear, "oncomplete", "DragSelectButtonUnInPlace", "oncompletetarget", this.gameObject));
                        }
                    }
                    break;
                #endregion
                default:
                    break;
            }
        }
    }
    #endregion
    #region Drug SetObject State
    /// <summary>
    /// 初始化往最前层移动的对象
    /// </summary>
    /// <param name="Obj">对象</param>
    /// <param name="AscendNum">上调的数量</param>
    private void Set_Start_MoveTarget(GameObject Obj, int AscendNum)
    {
        Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder + AscendNum;
    }
    private void Set_End_MoveTarget(GameObject Obj, int AscendNum)
    {
        Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder - AscendNum;
    }
    /// <summary>
    /// Resets the drag settings on every frame: the card follows the pointer on both axes, and only
    /// while the pointer's world y lies strictly between -6 and 5.2.
    /// </summary>
    private void GetDragState()
    {
        m_IsDragMoveY = true;
        m_IsDragFollow = true;
        m_DragMin = -6f;
        m_DragMax = 5.2f;
    }
    /// <summary>
    /// 处理拖拽物体的方法
    /// </summary>
    /// <param name="Obj">拖拽选择的物体</param>
    private void DragTarget(GameObject Obj)
    {
        GetDragState();
        m_DragTargetScreenSpace = Camera.main.WorldToScreenPoint(Obj.transform.position);
        // ScreenToWorldPoint converts the pointer into world coordinates; the z is replaced on the
        // next line, and only x and y are used afterwards.
        m_DragMouseScreenSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        m_DragMouseScreenSpace.z = m_DragTargetScreenSpace.z;
        // Records the x grab offset on the press frame only; it is used only when m_IsDragFollow
        // is false.
        if (Input.GetMouseButtonDown(0))
        {
            m_DragOffsetPos = Obj.transform.position.x - m_DragMouseScreenSpace.x;
        }
        if (m_DragMouseScreenSpace.y < m_DragMax && m_DragMouseScreenSpace.y > m_DragMin && m_DragMouseScreenSpace.x > -8 && m_DragMouseScreenSpace.x < 8 && Input.GetMouseButton(0))
        {
            if (m_IsDragFollow)
            {
                m_DragTargetPos.x = m_DragMouseScreenSpace.x;
            }
            else
            {
                m_DragTargetPos.x = m_DragMouseScreenSpace.x + m_DragOffsetPos;
            }
            if (m_IsDragMoveY)
            {
                if (m_IsDragFollow)
                {
                    m_DragTargetPos.y = m_DragMouseScreenSpace.y;
                }
                else
                {
                    m_DragTargetPos.y = m_DragMouseScreenSpace.y + m_DragOffsetPos;
                }
            }
            else
            {
                m_DragTargetPos.y = Obj.transform.position.y;
            }
            m_DragTargetPos.z = Obj.transform.position.z;
            Obj.transform.position = Vector3.Lerp(Obj.transform.position, m_DragTargetPos, 0.5f);
        }
    }
    /// <summary>
    /// 未拖拽到正确目标所触发的方法。
    /// </summary>
    private void DragSelectButtonUnInPlace()
    {
        m_duringAnimation = false;
        m_IsEndDrag = false;
        Set_End_MoveTarget(m_CurrentSelectButton, 20);
        m_CurrentSelectButton.transform.Find("Idle").gameObject.SetActive(true);
        m_CurrentSelectButton.transform.Find("Enter").gameObject.SetActive(false);
        m_CurrentSelectButton.GetComponent<BoxCollider2D>().enabled = true;
    }
    /// <summary>
    /// 拖拽到正确目标所触发的方法。
    /// </summary>
    private void DragSelectButtonInPlace()
    {
        if (!m_CurrentFillButton.transform.Find("Text").gameObject.activeSelf)
        {
            m_duringAnimation = false;
            m_IsEndDrag = false;
            m_CurrentRightTimes++;
            m_CurrentFillButton.transform.Find("Enter").gameObject.SetActive(true);
            m_CurrentFillButton.transform.Find("Text").gameObject.SetActive(true);
            m_CurrentFillButton.transform.Find("Text").GetComponent<TextMesh>().text = m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text;
            // The slot's name is set to the same value, because JudgeSelectResult and the answer
            // lines read names, not texts.
            m_CurrentFillButton.name = m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text;
            m_CurrentSelectButton.GetComponent<BoxCollider2D>().enabled = false;
            // The card is deactivated without lowering its sorting order back; it stays inactive
            // until ClearALLTarget destroys it with its group.
            m_CurrentSelectButton.SetActive(false);
        }
        else
        {
            string TempStr = m_CurrentFillButton.transform.Find("Text").GetComponent<TextMesh>().text;
            m_CurrentFillButton.transform.Find("Text").GetComponent<TextMesh>().text = m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text;
            m_CurrentFillButton.name = m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text;
            m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text = TempStr;
            // The card already sits at m_CurrentTargetPos after the drop tween, so this move
            // covers no distance before ReplaceDragTarget sends it home.
            iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_CurrentTargetPos, "speed", 15, "easetype", iTween.EaseType.linear, "oncomplete", "ReplaceDragTarget", "oncompletetarget", this.gameObject));

        }
        // Once the count reaches the number of blanks, the confirm button is brought in after 0.5
        // s. A swap after that point passes this check again, but DragEnd creates only one button.
        if (m_CurrentRightTimes >= m_SelectCounts[m_currentTest])
        {
            m_duringAnimation = true;
            // Invoke looks the method up by name, so DragEnd must keep this name.
            base.Invoke("DragEnd", 0.5f);
        }
    }
    /// <summary>
    /// Second leg of a swap: sends the card, now carrying the slot's old value, back to its home
    /// position.
    /// </summary>
    private void ReplaceDragTarget()
    {
        iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_InitialTargetPos, "speed", 15, "easetype", iTween.EaseType.linear, "oncomplete", "DragSelectButtonUnInPlace", "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// 拖拽结束时触发的方法。
    /// </summary>
    private void DragEnd()
    {
        if (!m_ConfirmButton)
        {
            InitConfirmButton();
            iTween.MoveFrom(m_ConfirmButton, iTween.Hash("x", 9, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "ConfirmButtonMoveEnd", "oncompletetarget", this.gameObject));
        }
    }
    /// <summary>
    /// 按钮移动结束时触发的方法，目前用来设置动画控制。
    /// </summary>
    private void ConfirmButtonMoveEnd()
    {
        m_duringAnimation = false;
    }
    /// <summary>
    /// 点击响应时触发的方法，目前用来设置响应效果。
    /// </summary>
    private void ClickEvent()
    {
        iTween.MoveTo(m_buttonName, iTween.Hash("x", 9, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
        m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            iTween.ColorTo(m_SelectButtonIst[i], iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Hide", "oncompleteparams", m_SelectButtonIst[i], "oncompletetarget", this.gameObject));
        }
        Invoke("JudgeFinish", 1.2f);
    }
    /// <summary>
    /// 通过iTween来隐藏多个对象的方法
    /// </summary>
    /// <param name="Obj">对象</param>
    private void Hide(GameObject Obj)
    {
        iTween.ColorTo(Obj, iTween.Hash("a", 1, "time", 0));
        Obj.SetActive(false);
    }
    /// <summary>
    /// 确认命令点击在正确目标触发的方法。
    /// </summary>
    private void JudgeFinish()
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
    /// 用来判断两个结果是否相等
    /// </summary>
    /// <returns></returns>
    private bool JudgeSelectResult()
    {
        bool TempJudge = false;
        if (m_FormTypes[m_currentTest] == 0)
        {
            TempJudge = (int.Parse(m_UnknownTargetIst[0].name) == m_FristNumbers[m_currentTest] && int.Parse(m_UnknownTargetIst[1].name) + int.Parse(m_UnknownTargetIst[2].name) == m_SecondNumbers[m_currentTest]);
        }
        else if (m_FormTypes[m_currentTest] == 1)
        {
            TempJudge = (int.Parse(m_UnknownTargetIst[0].name) + int.Parse(m_UnknownTargetIst[1].name) == m_SecondNumbers[m_currentTest] && int.Parse(m_UnknownTargetIst[2].name) == m_FristNumbers[m_currentTest]);
        }
        return TempJudge;
    }
    /// <summary>
    /// 命令正确后，底部所生成的方法
    /// </summary>
    private void ProduceRightText()
    {
        // A hidden "=" is created only to measure its width. The first line's x is the equation's
        // "=" centre minus that half width, and with a middle-left anchor the line then starts
        // where the "=" sign's left edge is.
        InitTargetText(ref m_TextMesh, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
        m_TextMesh.SetActive(false);
        Vector3 TempTargetPos = new Vector3(m_EquationArrangeIst[3].transform.position.x - m_TextMesh.GetComponent<MeshRenderer>().bounds.extents.x, 2, 0);
        string TempStr = string.Empty;
        if (m_FormTypes[m_currentTest] == 0)
        {
            TempStr = "=" + m_UnknownTargetIst[0].name + "×" + m_UnknownTargetIst[1].name + "+" + m_UnknownTargetIst[0].name + "×" + m_UnknownTargetIst[2].name;
        }
        else if (m_FormTypes[m_currentTest] == 1)
        {
            // Form 1 multiplies each part by slot 2, which holds A: for the example above,
            // =50×347+6×347.
            TempStr = "=" + m_UnknownTargetIst[0].name + "×" + m_UnknownTargetIst[2].name + "+" + m_UnknownTargetIst[1].name + "×" + m_UnknownTargetIst[2].name;
        }
        InitTargetText(ref m_TextMesh, TempTargetPos, TempStr, m_TextInitialColor, m_CurrentTextSize);
        m_TextMesh.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
        // ColorFrom and MoveFrom start the line transparent and 1 unit to the right, then bring it
        // into place at full colour over one second after a 0.5 s delay.
        iTween.ColorFrom(m_TextMesh, iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "oncomplete", "ProduceRightTextNext", "oncompletetarget", this.gameObject));
        iTween.MoveFrom(m_TextMesh, iTween.Hash("x", m_TextMesh.transform.position.x + 1f, "time", 1, "delay", 0.5f));
    }
    /// <summary>
    /// 当第一步完成之后生成第二步具体内容的方法。
    /// </summary>
    private void ProduceRightTextNext()
    {
        // m_TextMesh still points at the previous line at this point, so the new line is placed 1
        // unit below it; InitTargetText then replaces the reference.
        Vector3 TempTargetPos = m_TextMesh.transform.position - new Vector3(0, 1, 0);
        string TempStr = string.Empty;
        if (m_FormTypes[m_currentTest] == 0)
        {
            // Each partial product is computed from the parsed slot names; for example, 347 × 50 =
            // 17350 and 347 × 6 = 2082.
            TempStr = "=" + (int.Parse(m_UnknownTargetIst[0].name) * int.Parse(m_UnknownTargetIst[1].name)) + "+" + (int.Parse(m_UnknownTargetIst[0].name) * int.Parse(m_UnknownTargetIst[2].name));
        }
        else if (m_FormTypes[m_currentTest] == 1)
        {
            TempStr = "=" + (int.Parse(m_UnknownTargetIst[0].name) * int.Parse(m_UnknownTargetIst[2].name)) + "+" + (int.Parse(m_UnknownTargetIst[1].name) * int.Parse(m_UnknownTargetIst[2].name));
        }
        InitTargetText(ref m_TextMesh, TempTargetPos, TempStr, m_TextInitialColor, m_CurrentTextSize);
        m_TextMesh.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
        iTween.ColorFrom(m_TextMesh, iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "oncomplete", "ProduceRightTextResult", "oncompletetarget", this.gameObject));
        iTween.MoveFrom(m_TextMesh, iTween.Hash("x", m_TextMesh.transform.position.x - 1f, "time", 1, "delay", 0.5f));
    }
    /// <summary>
    /// 当第二步完成之后生成第三步具体内容的方法。
    /// </summary>
    private void ProduceRightTextResult()
    {
        Vector3 TempTargetPos = m_TextMesh.transform.position - new Vector3(0, 1, 0);
        string TempStr = string.Empty;
        if (m_FormTypes[m_currentTest] == 0)
        {
            // Adds the two partial products; for example, 17350 + 2082 = 19432, which equals 347 ×
            // 56.
            TempStr = "=" + ((int.Parse(m_UnknownTargetIst[0].name) * int.Parse(m_UnknownTargetIst[1].name)) + (int.Parse(m_UnknownTargetIst[0].name) * int.Parse(m_UnknownTargetIst[2].name)));
        }
        else if (m_FormTypes[m_currentTest] == 1)
        {
            TempStr = "=" + ((int.Parse(m_UnknownTargetIst[0].name) * int.Parse(m_UnknownTargetIst[2].name)) + (int.Parse(m_UnknownTargetIst[1].name) * int.Parse(m_UnknownTargetIst[2].name)));
        }
        InitTargetText(ref m_TextMesh, TempTargetPos, TempStr, m_TextInitialColor, m_CurrentTextSize);
        m_TextMesh.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
        iTween.ColorFrom(m_TextMesh, iTween.Hash("a", 0, "time", 1f, "delay", 0.5f, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
        iTween.MoveFrom(m_TextMesh, iTween.Hash("y", m_TextMesh.transform.position.x - 1f, "time", 1, "delay", 0.5f));
    }
    /// <summary>
    /// 命令结果错误响应所触发的方法。
    /// </summary>
    private void ResultError()
    {
        // GoalPosition is the ground's centre y plus the first blank's Enter half height, so the
        // dropped sprites rest on the ground's centre line.
        float GoalPosition = m_Ground.transform.position.y + m_UnknownTargetIst[m_UnknowIndex[m_currentTest][0]].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y;
        for (int i = 0; i < m_UnknowIndex[m_currentTest].Count; i++)
        {
            StartCoroutine(ErrorFlicker(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]], 0.2f));
            m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Idle").gameObject.SetActive(true);
            if (i == m_UnknowIndex[m_currentTest].Count - 1)
            {
                iTween.MoveTo(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Enter").gameObject, iTween.Hash("y", GoalPosition, "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
                iTween.MoveTo(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Text").gameObject, iTween.Hash("y", GoalPosition, "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
            }
            else
            {
                iTween.MoveTo(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Enter").gameObject, iTween.Hash("y", GoalPosition, "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
                iTween.MoveTo(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Text").gameObject, iTween.Hash("y", GoalPosition, "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
            }
        }
    }
    /// <summary>
    /// 目标错误协程方法
    /// </summary>
    /// <param name="Obj">具体的目标</param>
    /// <param name="FlickerTime">闪烁时间</param>
    private IEnumerator ErrorFlicker(GameObject Obj, float FlickerTime)
    {
        yield return new WaitForSeconds(0);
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
    /// 触发Finish方法的调度
    /// </summary>
    private void InvokeFinish()
    {
        base.Invoke("Finish", 0.5f);
    }
    /// <summary>
    /// 检查后的用来响应完成当前测试的方法。
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float StatusBarPercentNum = (float)m_currentTest / m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(StatusBarPercentNum);
        }
        else
        {
            base.UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            base.UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// FailedEffect
    /// </summary>
    private void FailedEffect()
    {
        p_beaconMiddle.transform.position = m_UnknownTargetIst[m_UnknowIndex[m_currentTest][0]].transform.Find("Enter").position;
    }
    /// <summary>
    /// 清除命令创建出来的对象
    /// </summary>
    private void ClearALLTarget()
    {
        if (m_ConfirmButton != null)
        {
            Destroy(m_ConfirmButton);
        }
        if (m_Panel != null)
        {
            Destroy(m_Panel);
        }
        if (m_TextGroup != null)
        {
            Destroy(m_TextGroup);
        }
        if (m_PanelTargetGroup != null)
        {
            Destroy(m_PanelTargetGroup);
        }
        if (m_SelectButtonGroup != null)
        {
            Destroy(m_SelectButtonGroup);
        }
        if (m_ConfirmButtonGroup != null)
        {
            Destroy(m_ConfirmButtonGroup);
        }
        if (m_TextMesh != null)
        {
            Destroy(m_TextMesh);
        }
        m_SelectButtonIst.Clear();
        m_SelectButtonTextIst.Clear();
        m_EquationArrangeIst.Clear();
        m_UnknownTargetIst.Clear();
    }
    /// <summary>
    /// Start new test method.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        m_duringAnimation = false;
        m_CurrentRightTimes = 0;
        m_CurrentDragState = false;
        m_IsEndDrag = false;
        m_IsClickButton = null;
        BuildSectionUI();
    }
    #endregion
}
