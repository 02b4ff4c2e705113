/*
 * Runs a drag-and-drop exercise for two-digit by two-digit multiplication. Each question shows an
 * equation such as 34 × 25 = (30 + 4) × (20 + 5) with some of the four split parts left blank
 * (one, two or three at levels 0, 1 and 2), and the player drags number tiles into the blanks and
 * presses a confirm button. Start loads prefabs, fonts and background, InitGameVariables draws the
 * numbers, blanks and tile order for all seven questions up front, and BuildSectionUI builds the
 * current question from those arrays. Pointer events arrive through MouseActions, which splits
 * into a tablet path and a desktop path, while Update moves the held tile each frame. The rest of
 * the flow is a chain of iTween completion callbacks and Invoke calls (drop, confirm, judge,
 * result lines or error animation, Finish), and the shared m_duringAnimation flag blocks input
 * while any of it runs; NewTest destroys the question's objects and rebuilds them from
 * m_currentTest, which advances only after a correct answer.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// The unqualified names starting with p_, and BuildCommonUI, ChangeiOSConfirmButton and the
/// UpdatePlayer and UpdateStatusBar calls, are not declared in this class and are inherited. The
/// class overrides LoadAssetBundle, InitGameVariables, BuildSectionUI, MouseActions and NewTest.
/// </summary>
public class DoubleDigitTimesDoubleDigitManager : SectionManager
{
    /************ 变量声明区 ****************/
    #region variable

    private int m_maxResult = 10;

    // 最大关卡数
    private int m_maxTest = 7;

    // 按钮操作相关物体
    private GameObject m_buttonName;
    /// <summary>
    /// The blank the held tile would drop into. The enter event on a panel blank sets it during a
    /// drag, exit clears it, and DragSelectButtonInPlace reads it. It must be set whenever
    /// m_IsEndDrag was true at release.
    /// </summary>
    private GameObject m_CurrentFillButton;
    /// <summary>
    /// The tile picked up by the last press. Update hands it to DragTarget every frame while
    /// m_IsDrag holds, and every later drop, swap and return callback moves or restores this same
    /// object.
    /// </summary>
    private GameObject m_CurrentSelectButton;
    /// <summary>
    /// Home position of the held tile, read from m_SelectButtonIst at press time. A release
    /// anywhere but over a blank sends the tile back here, and so does the return leg of a swap.
    /// </summary>
    private Vector3 m_InitialTargetPos;
    /// <summary>
    /// Where a release sends the tile. It holds a blank's position after an enter event and is
    /// reset to m_InitialTargetPos on exit. The swap branch of DragSelectButtonInPlace moves the
    /// tile here again.
    /// </summary>
    private Vector3 m_CurrentTargetPos;
    /// <summary>
    /// Used on the tablet path only. It holds the object pressed and not yet released, and an up
    /// event acts only while it is set. Exit clears it for the confirm button, so sliding off
    /// confirm before lifting cancels the press.
    /// </summary>
    private GameObject m_IsClickButton;

    /// <summary>
    /// Font size passed to every InitTargetText call, so the equation, the placeholders and the
    /// result lines all share one size.
    /// </summary>
    private int m_CurrentTextSize = 60;

    // 当前题目关卡
    private int m_currentLevel;

    // 当前题目状态
    private int m_currentTest;

    // 当前关卡是否正确
    private bool m_currentTestIsCorrect;

    // 时间轴控制
    private bool m_duringAnimation;

    // 正误控制状态
    private bool m_CurrentDragState;
    /// <summary>
    /// Decides what happens on release. True sends the tile to m_CurrentTargetPos and then
    /// DragSelectButtonInPlace, while false sends it home and then DragSelectButtonUnInPlace. Both
    /// callbacks and NewTest clear it again.
    /// </summary>
    private bool m_IsEndDrag;

    // 获取题目(各等级题数量比例)  
    private int[] m_LevelTypes;
    /// <summary>
    /// Number of blanks per question, set from the level in InitGameVariables.
    /// DragSelectButtonInPlace compares the fill count with it to decide when the confirm button
    /// appears.
    /// </summary>
    private int[] m_SelectCounts;
    /// <summary>
    /// First factor of each question. It is a two-digit number with a non-zero ones digit that
    /// differs from the previous question's first factor.
    /// </summary>
    private int[] m_FristNumbers;
    /// <summary>
    /// Second factor of each question. Its tens and ones digits both differ from those of the first
    /// factor.
    /// </summary>
    private int[] m_SecondNumbers;
    /// <summary>
    /// For each question, the slot indices that are blanks: 0 first tens, 1 first ones, 2 second
    /// tens, 3 second ones. InitUnknownTarget sorts each list in place, and ResultError and
    /// FailedEffect read it afterwards.
    /// </summary>
    private System.Collections.Generic.List<int>[] m_UnknowIndex;
    /// <summary>
    /// For each question, a permutation of 0..3 that maps a button position to a tile value, so the
    /// tiles do not appear in slot order.
    /// </summary>
    private System.Collections.Generic.List<int>[] m_SelectButtonIndexs;

    /// <summary>
    /// Scratch value for InitRightNumber. Because it is a field, it keeps the last candidate drawn
    /// between calls.
    /// </summary>
    private int TempNumer;

    // 拖动对象位置边界
    private float m_targetBorderX;
    private float m_targetBorderY;

    /// <summary>
    /// The four draggable tiles in creation order. Each tile's name is its index here, which lets
    /// the press handlers find its home position with int.Parse.
    /// </summary>
    private System.Collections.Generic.List<GameObject> m_SelectButtonIst = new System.Collections.Generic.List<GameObject>();
    /// <summary>
    /// The four tile values in split-part order: first tens, first ones, second tens, second ones
    /// for Type 1. InitSelectButton reads it through m_SelectButtonIndexs. It is cleared for each
    /// question because InitSelectButtonText only appends.
    /// </summary>
    private System.Collections.Generic.List<int> m_SelectButtonTextIst = new System.Collections.Generic.List<int>();
    /// <summary>
    /// The equation row from left to right, used for measuring and layout. Index 3 is always the
    /// "=" sign, and ProduceRightText aligns the result lines under it.
    /// </summary>
    private System.Collections.Generic.List<GameObject> m_EquationArrangeIst = new System.Collections.Generic.List<GameObject>();
    /// <summary>
    /// Holds exactly four slots after InitUnknownTarget, in split-part order. A slot is either a
    /// plain text showing its value or a blank prefab instance. The names of all four are parsed as
    /// numbers when the answer is judged and when the result lines are built.
    /// </summary>
    private System.Collections.Generic.List<GameObject> m_UnknownTargetIst = new System.Collections.Generic.List<GameObject>();
    /// <summary>
    /// Counts drops into empty blanks in the current question, whether the value is right or not.
    /// Swaps do not change it, and NewTest resets it to 0.
    /// </summary>
    private int m_CurrentRightTimes = 0;

    // 颜色状态
    private Color32 m_TextInitialColor = new Color32(137, 62, 27, 255);
    /// <summary>
    /// Used by ErrorFlicker, which alternates it with m_TextInitialColor on the blanks of a wrong
    /// answer.
    /// </summary>
    private Color32 m_TextErrorColor = new Color32(255, 96, 96, 255);
    /// <summary>
    /// Confirm text colour while it is pressed, or hovered on desktop. m_TextConfirmButtonIdleColor
    /// restores it on exit, on release or when the bounce starts.
    /// </summary>
    private Color32 m_TextConfirmButtonEnterColor = new Color32(255, 204, 204, 255);
    private Color32 m_TextConfirmButtonIdleColor = new Color32(255, 255, 255, 255);
    #endregion
    /**********************************/



    /**********   加载利用区 **********/
    #region LoadRes
    // 需要加载的prefab
    private GameObject m_FunctionGotPrefab;
    /// <summary>
    /// These prefabs are loaded from p_assetBundle in LoadAssetBundle. InitAllfont edits the loaded
    /// prefabs directly, so every instance made from them afterwards already has the font and
    /// colour.
    /// </summary>
    private GameObject m_GroundPrefab;
    private GameObject m_ConfirmButtonPrefab;
    private GameObject m_PanelPrefab;
    private GameObject m_SelectButtonPrefab;
    private GameObject m_TextMeshPrefab;
    private GameObject m_UnknownTargetPrefab;

    private GameObject m_UnknownTarget;

    // 对应的实例
    private GameObject m_FunctionGot;
    /// <summary>
    /// The ground sprite, made once in InitBackGround and kept across questions. InitPlayer and
    /// ResultError build their heights on its centre.
    /// </summary>
    private GameObject m_Ground;
    /// <summary>
    /// Made by DragEnd through InitConfirmButton and destroyed by ClearALLTarget. DragEnd's null
    /// check depends on this pairing.
    /// </summary>
    private GameObject m_ConfirmButton;
    /// <summary>
    /// The panel is not parented under any group, so ClearALLTarget destroys it through this
    /// reference.
    /// </summary>
    private GameObject m_Panel;
    private GameObject m_SelectButton;
    /// <summary>
    /// Always the most recently created text object, because InitTargetText writes through its ref
    /// parameter. The result chain reads it to place each new line below the previous one.
    /// </summary>
    private GameObject m_TextMesh;

    // 对象父物体
    private GameObject m_SelectButtonGroup;
    /// <summary>
    /// Group objects are recreated for each question. The pointer handlers compare their names, and
    /// destroying a group takes all of its children with it.
    /// </summary>
    private GameObject m_ConfirmButtonGroup;
    private GameObject m_PanelTargetGroup;
    private GameObject m_TextGroup;

    // 对象实例点
    private GameObject m_SelectButtonGoalDot;
    /// <summary>
    /// Goal dots are children of m_FunctionGot. They are looked up once and moved to fixed spots in
    /// InitPritAndAllDot.
    /// </summary>
    private GameObject m_PanelGoalDot;
    private GameObject m_ConfirmButtonGoalDot;
    private GameObject m_EquationGoalDot;
    #endregion
    /**********************************/

    #region 拖拽对象
    private Vector3 m_DragTargetPos;
    /// <summary>
    /// Despite the name, DragTarget stores a world-space pointer position here.
    /// </summary>
    private Vector3 m_DragMouseScreenSpace;
    /// <summary>
    /// The held tile's screen position. Only its z, the depth, is used.
    /// </summary>
    private Vector3 m_DragTargetScreenSpace;

    /// <summary>
    /// GetDragState sets both flags to true on every DragTarget call, so the tile follows the
    /// pointer on both axes.
    /// </summary>
    private bool m_IsDragMoveY;
    private bool m_IsDragFollow;
    private bool m_IsDrag;

    /// <summary>
    /// Vertical limits for the pointer during a drag, also set by GetDragState every frame.
    /// </summary>
    private float m_DragMin;
    private float m_DragMax;
    /// <summary>
    /// Pointer-to-tile x offset captured on the press frame. It is read only when follow mode is
    /// off.
    /// </summary>
    private float m_DragOffsetPos;

    #endregion
    /**********************************/
    #region BackGround 

    // 需要加载的prefab
    private GameObject m_BackGroundPrefab;

    // 对应的实例
    private GameObject m_BackGround;
    /// <summary>
    /// Optional overlay made in ChangeBackGround when the background prefab has a Top child. It is
    /// parented to the scene background.
    /// </summary>
    private GameObject m_BackGroundTop;
    #endregion
    /**********************************/

    private void Start()
    {
        // 初始化实验通用UI
        BuildCommonUI();
        // m_currentTest must be 0 before BuildSectionUI runs, because InitPritAndAllDot looks up
        // the goal dots only when it is.
        m_currentTest = 0;
        // The order follows the dependencies. InitAllfont and InitBackGround need the prefabs from
        // LoadAssetBundle, and BuildSectionUI needs both the ground from InitBackGround and the
        // question data from InitGameVariables.
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    /// <summary>
    /// Unity calls this every frame. Moving the tile here rather than in the pointer callbacks
    /// keeps it following the pointer between events.
    /// </summary>
    private void Update()
    {
        // Dragging follows the pointer only while the base section is not blocked.
        if (p_blocked == false)
        {
            if (m_IsDrag)
            {
                // m_CurrentSelectButton was set by the same press that turned m_IsDrag on.
                DragTarget(m_CurrentSelectButton);
            }
        }
    } // end Update

    /*** protected函数区 ***/
    #region proc

    /*** 加载资源 ***/
    /*加载资源的部分*/

    protected override void LoadAssetBundle()
    {
        // Each prefab is looked up in p_assetBundle by its exact asset name.
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("DoubleDigitTimesOneDigitManagerFunctionGot");
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("DoubleDigitTimesOneDigitManagerGround");
        m_ConfirmButtonPrefab = p_assetBundle.LoadAsset<GameObject>("DoubleDigitTimesOneDigitManagerConfirmButton");
        m_PanelPrefab = p_assetBundle.LoadAsset<GameObject>("DoubleDigitTimesOneDigitManagerPanel");
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("DoubleDigitTimesOneDigitManagerSelectButton");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("DoubleDigitTimesOneDigitManagerTextMesh");
        m_UnknownTargetPrefab = p_assetBundle.LoadAsset<GameObject>("DoubleDigitTimesOneDigitManagerUnknownTarget");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_03mmmm");
    } // end LoadAssetBundle

    #endregion

    #region font&BG

    /*  替换字体 **/
    private void InitAllfont()
    {
        // A TextMesh draws through its MeshRenderer, so the renderer's material is set to the
        // font's own material together with the font.
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        (m_SelectButtonPrefab.transform.Find("Text")).GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        (m_SelectButtonPrefab.transform.Find("Text")).GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        (m_SelectButtonPrefab.transform.Find("Text")).GetComponent<TextMesh>().color = m_TextInitialColor;

        (m_UnknownTargetPrefab.transform.Find("Text")).GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        (m_UnknownTargetPrefab.transform.Find("Text")).GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        (m_UnknownTargetPrefab.transform.Find("Text")).GetComponent<TextMesh>().color = m_TextInitialColor;

        (m_ConfirmButtonPrefab.transform.Find("Text")).GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        (m_ConfirmButtonPrefab.transform.Find("Text")).GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    // 替换BackGround 
    private void ChangeBackGround(GameObject BG)
    {
        // Y of the top edge shared by the overlay and the status bar.
        float groundTopPos = 6f;
        // Needs a scene object named Background. The prefab's sprite is copied onto that object
        // rather than the prefab being instantiated.
        m_BackGround = GameObject.Find("Background");

        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        // Order 0 draws the background beneath sprites with higher sorting orders. The overlay
        // below uses 90 so that it draws above them.
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        // The overlay is made only if the prefab has a child named Top. Otherwise the else branch
        // just logs.
        if (BG.transform.Find("Top") != null)
        {
            // A fresh overlay object is made on each call. InitBackGround calls this once, from
            // Start.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            // Parented to the background, so the position set below is local to it.
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Shifts the overlay down by half its height so that its top edge sits at y = 6, the
            // same top line InitBackGround uses.
            m_BackGroundTop.transform.localPosition = new Vector3(0, groundTopPos - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    // 初始化背景和地面
    private void InitBackGround()
    {
        // The same top line as in ChangeBackGround. The ground uses its negative, -6, as its
        // bottom line.
        float groundTopPos = 6f;
        // Runs first so the overlay exists before the status bar and ground are placed. The status
        // bar then gets its top edge at y = 6 by the same half-height offset.
        ChangeBackGround(m_BackGroundPrefab);

        // 重置topbar的位置
        p_statusBar.transform.position = new Vector3(0, groundTopPos - (p_statusBar.GetComponent<Renderer>().bounds.extents.y), 0);

        // 背景&ground
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Gound";
        // Scale is reset before the bounds are read, since the ground's position depends on its
        // rendered height.
        m_Ground.transform.localScale = Vector3.one;
        // Lifts the ground by half its height so that its bottom edge rests at y = -6. ResultError
        // and InitPlayer measure from the ground's centre.
        m_Ground.transform.position = new Vector3(0, -groundTopPos + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

        // FunctionGot carries the goal dots and sits at the origin for the whole session.
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;
    }
    #endregion

    #region initVaribles
    /*** variables */

    private void InitAllVariables()
    {
        // Allocates fresh arrays of length m_maxTest (7), one entry per question. The list entries
        // stay null until InitGameVariables fills them.
        m_LevelTypes = new int[m_maxTest];
        m_SelectCounts = new int[m_maxTest];
        m_FristNumbers = new int[m_maxTest];
        m_SecondNumbers = new int[m_maxTest];
        m_UnknowIndex = new System.Collections.Generic.List<int>[m_maxTest];
        m_SelectButtonIndexs = new System.Collections.Generic.List<int>[m_maxTest];
    }

    // initialize game variables
    protected override void InitGameVariables()
    {
        // The level is read once at setup, so every question in the run uses the same blank count.
        m_currentLevel = GameController.Instance.currentLevel;
        InitAllVariables();
        for (int i = 0; i < m_maxTest; i++)
        {
            // Every question is set to Type 1 here, which is why both factors are two-digit and
            // the panel always has four slots.
            m_LevelTypes[i] = 1;
            // Levels 0, 1 and 2 give one, two and three blanks. Any other level leaves the entry
            // at its default 0, so the loop further down draws no blanks for it.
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
                // The first question has nothing earlier to avoid, so -1 turns off the repeat
                // check.
                InitRightNumber(ref m_FristNumbers[i], -1, -1, 1);
            }
            else
            {
                // Passing the previous question's first factor stops back-to-back questions from
                // repeating it. The -1 for the other check means the first factor has no digit
                // restriction.
                InitRightNumber(ref m_FristNumbers[i], m_FristNumbers[i - 1], -1, 1);
            }
            if (i == 0)
            {
                // The second factor is checked against the first factor of the same question,
                // which keeps all four tens and ones values apart.
                InitRightNumber(ref m_SecondNumbers[i], -1, m_FristNumbers[i], m_LevelTypes[i]);
            }
            else
            {
                // Passes the previous second factor to avoid, plus this question's first factor,
                // whose tens and ones digits must both differ. With a first factor of 34, the
                // candidate 37 fails on tens and 54 fails on ones, while 25 passes if it also
                // differs from the previous second factor.
                InitRightNumber(ref m_SecondNumbers[i], m_SecondNumbers[i - 1], m_FristNumbers[i], m_LevelTypes[i]);
            }
            m_UnknowIndex[i] = new System.Collections.Generic.List<int>();
            // Draws distinct slot indices from 0 to m_SelectCounts + m_LevelTypes - 1, because
            // Random.Range with ints excludes its upper bound. At level 0 this is 0..1, so only
            // the first factor's slots can be blank. At level 2 it is 0..3, so three of the four
            // slots are blank. Duplicates are thrown away and drawn again until the count is
            // reached.
            while (m_UnknowIndex[i].Count < m_SelectCounts[i])
            {
                // The upper bound must stay no larger than four slots, or the loop could never
                // find enough distinct indices and would not end.
                int Rand = UnityEngine.Random.Range(0, m_SelectCounts[i] + m_LevelTypes[i]);
                // An empty list has nothing to compare with, so the first draw is always kept.
                if (m_UnknowIndex[i].Count == 0)
                {
                    m_UnknowIndex[i].Add(Rand);
                }
                else
                {
                    // Cmp turns true if any stored index equals the draw. The scan does not stop
                    // early.
                    bool Cmp = false;
                    for (int j = 0; j < m_UnknowIndex[i].Count; j++)
                    {
                        if (Rand == m_UnknowIndex[i][j])
                        {
                            Cmp = true;
                        }
                    }
                    if (Cmp == false)
                    {
                        // Only an unseen index grows the list, so the loop ends once
                        // m_SelectCounts distinct indices are collected.
                        m_UnknowIndex[i].Add(Rand);
                    }
                }
            }
            m_SelectButtonIndexs[i] = new System.Collections.Generic.List<int>();
            // Builds a random order of 0..3 by rejecting repeats, for example [2,0,3,1].
            // InitSelectButton uses it to shuffle which tile text goes on which button.
            while (m_SelectButtonIndexs[i].Count < 4)
            {
                // Range(0, 4) yields 0..3. Draws are repeated until each of the four values has
                // appeared once.
                int Rand = UnityEngine.Random.Range(0, 4);
                if (m_SelectButtonIndexs[i].Count == 0)
                {
                    m_SelectButtonIndexs[i].Add(Rand);
                }
                else
                {
                    bool Cmp = false;
                    for (int j = 0; j < m_SelectButtonIndexs[i].Count; j++)
                    {
                        if (Rand == m_SelectButtonIndexs[i][j])
                        {
                            Cmp = true;
                        }
                    }
                    if (Cmp == false)
                    {
                        m_SelectButtonIndexs[i].Add(Rand);
                    }
                }
            }
        }
    }

    /// <summary>
    ///  Type:取值规则 [0,一位数] [1,两位数]
    /// </summary>
    private void InitRightNumber(ref int Int, int ContrastSelfInt, int ContrastElseInt, int Type)
    {
        // Draws candidates until one passes every check and only then writes it through the ref
        // parameter, so the caller's variable is untouched while the loop runs. A ContrastSelfInt
        // of -1 skips the repeat check, and a ContrastElseInt of 0 or less skips the digit check.
        bool IsContinue = true;
        while (IsContinue)
        {
            // 整数  
            if (Type == 0)
            {
                // The integer Range excludes its upper bound, so this gives 1..9.
                TempNumer = UnityEngine.Random.Range(1, 10);
            }
            // 两位数
            else if (Type == 1)
            {
                // 去除尾数带零的数字  
                TempNumer = UnityEngine.Random.Range(10, 100);
            }
            // A zero ones digit would make the "+ ones" part of the split 0. Rejecting it keeps
            // every blank a non-zero tile.
            if (TempNumer % 10 != 0)
            {
                // Only a positive ContrastElseInt turns on the digit comparison. The callers pass
                // -1 when drawing first factors. A tens part is always at least 10 and a ones part
                // at most 9, so a tens tile and a ones tile can never show the same value.
                if (ContrastElseInt > 0)
                {
                    // Different tens and ones digits keep the four tiles (first tens, first ones,
                    // second tens, second ones) distinct, so no two tiles show the same value.
                    if (TempNumer / 10 != ContrastElseInt / 10 && TempNumer % 10 != ContrastElseInt % 10)
                    {
                        // There is no previous value to avoid, so the candidate is accepted.
                        if (ContrastSelfInt == -1)
                        {
                            Int = TempNumer;
                            IsContinue = false;
                        }
                        else
                        {
                            // ContrastSelfInt is the same factor from the previous question, so
                            // two questions in a row never repeat a factor.
                            if (ContrastSelfInt != TempNumer && TempNumer != 0)
                            {
                                Int = TempNumer;
                                IsContinue = false;
                            }
                        }
                    }
                }
                else
                {
                    if (ContrastSelfInt == -1)
                    {
                        Int = TempNumer;
                        IsContinue = false;
                    }
                    else
                    {
                        if (ContrastSelfInt != TempNumer && TempNumer != 0)
                        {
                            Int = TempNumer;
                            IsContinue = false;
                        }
                    }
                }
            }
        }
    }


    #endregion

    /*** building ***/
    #region Build

    private void InitPritAndAllDot()
    {
        // The goal dots are looked up only on the first question, and later questions reuse the
        // cached references. FunctionGot is never destroyed by ClearALLTarget, so those references
        // remain valid.
        if (m_currentTest == 0)
        {
            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_PanelGoalDot = m_FunctionGot.transform.Find("PanelGoalDot").gameObject;
            m_ConfirmButtonGoalDot = m_FunctionGot.transform.Find("ConfirmButtonGoalDot").gameObject;
            m_EquationGoalDot = m_FunctionGot.transform.Find("EquationGoalDot").gameObject;
        }       
        // Positions are reset for every question. The tiles spread out from the origin, the panel
        // and the equation row sit at y = 3.5, and the confirm button lands at (6, -3).
        m_SelectButtonGoalDot.transform.position = new Vector3(0,0,0);
        m_PanelGoalDot.transform.position = new Vector3(0, 3.5f, 0);
        m_ConfirmButtonGoalDot.transform.position = new Vector3(6, -3, 0);
        m_EquationGoalDot.transform.position = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// The order matters. The dots must be placed before the panel and text that copy their
    /// positions. The groups must exist before InitPanelEquation and InitSelectButton parent
    /// objects under them.
    /// </summary>
    protected override void BuildSectionUI()
    {
        InitPritAndAllDot();
        // InitPlayer reads m_Ground, which InitBackGround made once, so it does not depend on the
        // groups created next.
        InitPlayer();
        InitGroup();
        InitPanel();
        // InitPanelEquation runs before InitSelectButton, but the two share only m_currentTest.
        // The tile values come straight from the factor arrays.
        InitPanelEquation();
        InitSelectButton();
    }

    /// <summary>
    /// Runs on every rebuild, so each new question puts the shared player back at x = -8, hidden,
    /// with the same collider, scale and rotation lock.
    /// </summary>
    private void InitPlayer()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        // Stands the player on the ground by lifting it half its own height above the ground's
        // centre line. The player stays hidden until Finish.
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
    }

    /// <summary>
    /// Each call makes four new, empty parents at the origin. The pointer handlers compare their
    /// names, and the layout code writes world values into localPosition, so both the names and the
    /// zero positions matter.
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

    private void InitPanel()
    {
        m_Panel = Instantiate(m_PanelPrefab);
        m_Panel.name = "Panel";
        m_Panel.transform.position = m_PanelGoalDot.transform.position;
    }



    /// <summary>
    /// 初始化面板的运算式  
    /// </summary>
    private void InitPanelEquation()
    {
        // Must run first, because the row below inserts m_UnknownTargetIst[0] to [3], which
        // InitUnknownTarget fills.
        InitUnknownTarget();

        // For 34 × 25 the finished row reads 34 × 25 = ( 30 + 4 ) × ( 20 + 5 ). The slots chosen
        // in m_UnknowIndex show as blanks instead of their values.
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

        // Slot 0, the first factor's tens part, goes in as the sixth item of the row. Blanks and
        // plain texts alike join the row.
        m_EquationArrangeIst.Add(m_UnknownTargetIst[0]);
        // Only the plain TextMesh slots have a TextMesh on the root, so only they get their value
        // shown and their name set. Blank tiles keep the name "0" until a tile is dropped on them.
        if (m_UnknownTargetIst[0].GetComponent<TextMesh>())
        {
            // Integer division drops the ones digit, so 34 / 10 * 10 gives the tens part 30.
            m_UnknownTargetIst[0].GetComponent<TextMesh>().text = ((m_FristNumbers[m_currentTest] / 10 * 10).ToString());
            m_UnknownTargetIst[0].name = ((m_FristNumbers[m_currentTest] / 10 * 10).ToString());
        }

        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "+", m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);

        m_EquationArrangeIst.Add(m_UnknownTargetIst[1]);
        if (m_UnknownTargetIst[1].GetComponent<TextMesh>())
        {
            // The ones part, for example 34 % 10 = 4.
            m_UnknownTargetIst[1].GetComponent<TextMesh>().text = ((m_FristNumbers[m_currentTest] % 10).ToString());
            m_UnknownTargetIst[1].name = ((m_FristNumbers[m_currentTest] % 10).ToString());
        }

        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, ")", m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);

        InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "×", m_TextInitialColor, m_CurrentTextSize);
        m_EquationArrangeIst.Add(m_TextMesh);

        // 不进位
        if (m_LevelTypes[m_currentTest] == 0)
        {
            // Type 0 would use a single slot for the whole second factor and leave slot 3 out of
            // the row. InitGameVariables sets every question to Type 1, so the other branch runs.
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
                // 25 / 10 * 10 gives the tens part 20.
                m_UnknownTargetIst[2].GetComponent<TextMesh>().text = ((m_SecondNumbers[m_currentTest] / 10 * 10).ToString());
                m_UnknownTargetIst[2].name = ((m_SecondNumbers[m_currentTest] / 10 * 10).ToString());
            }

            InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, "+", m_TextInitialColor, m_CurrentTextSize);
            m_EquationArrangeIst.Add(m_TextMesh);

            m_EquationArrangeIst.Add(m_UnknownTargetIst[3]);
            if (m_UnknownTargetIst[3].GetComponent<TextMesh>())
            {
                // 25 % 10 gives the ones part 5.
                m_UnknownTargetIst[3].GetComponent<TextMesh>().text = ((m_SecondNumbers[m_currentTest] % 10).ToString());
                m_UnknownTargetIst[3].name = ((m_SecondNumbers[m_currentTest] % 10).ToString());
            }

            InitTargetText(ref m_TextMesh, m_PanelGoalDot.transform.position, ")", m_TextInitialColor, m_CurrentTextSize);
            m_EquationArrangeIst.Add(m_TextMesh);
        }

        // Every item first gets the same start x, half the row width left of the panel centre plus
        // half the first item's width, so the row comes out centred. ArrangeText then chains each
        // later item to the right of the one before it.
        float PanelEquationOffsetX = 0.3f;
        // The total width is the sum of each item's rendered width plus one 0.3 gap per item.
        // Three items 1.0, 0.5 and 1.0 wide give 2.5 + 0.9 = 3.4.
        float ArrangeStringLength = StringLength(m_EquationArrangeIst, PanelEquationOffsetX);
        for (int i = 0; i < m_EquationArrangeIst.Count; i++)
        {
            // localPosition works as a world position here because TextGroup and PanelTargetGroup
            // are created at the origin.
            m_EquationArrangeIst[i].transform.localPosition = new Vector3(-ArrangeStringLength / 2 + m_EquationArrangeIst[0].GetComponent<Renderer>().bounds.extents.x, m_PanelGoalDot.transform.position.y, 0);
        }
        // ArrangeText chains from item 0, so it must run after item 0 has its starting x. The same
        // start x given to the other items is overwritten by it.
        ArrangeText(m_EquationArrangeIst, PanelEquationOffsetX);
    }

    /// <summary>
    /// 初始化未知数目标  
    /// </summary>
    private void InitUnknownTarget()
    {
        // Four plain placeholders are made first, one per split part, so every index 0..3 exists
        // before blanks replace some of them.
        for (int i = 0; i < 4; i++)
        {
            InitTargetText(ref m_TextMesh, Vector3.zero, string.Empty, m_TextInitialColor, m_CurrentTextSize);
            m_UnknownTargetIst.Add(m_TextMesh);
        }

        // Sorts the question's blank indices in place. The stored list is therefore ascending
        // afterwards, and ResultError and FailedEffect take element 0 as the leftmost blank.
        BubblingArrange(m_UnknowIndex[m_currentTest]);
        for (int i = 0; i < m_UnknowIndex[m_currentTest].Count; i++)
        {
            // A blank prefab instance replaces the placeholder at each blank index. The replaced
            // placeholder stays under m_TextGroup with empty text until that group is destroyed.
            m_UnknownTarget = Instantiate(m_UnknownTargetPrefab);
            // Each blank gets an OnMouseAction component, the same one added to the tiles and the
            // confirm button.
            m_UnknownTarget.AddComponent<OnMouseAction>();
            m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]] = m_UnknownTarget;
        }

        for (int i = 0; i < m_UnknownTargetIst.Count; i++)
        {
            // Reparenting moves plain slots and blanks alike to PanelTargetGroup, the parent name
            // the enter and exit handlers test for.
            m_UnknownTargetIst[i].transform.parent = m_PanelTargetGroup.transform;
            // Every slot starts with the name "0". JudgeSelectResult parses the names, so each one
            // must always be a number string.
            m_UnknownTargetIst[i].name = "0";
        }
    }

    private void InitConfirmButton()
    {
        // Called only from DragEnd after all blanks are filled, so confirm exists only once a full
        // answer is in place.
        m_ConfirmButton = Instantiate(m_ConfirmButtonPrefab);
        m_ConfirmButton.name = "ConfirmButton";
        // ConfirmButtonGroup is the parent name the handlers match to treat a press as a confirm.
        m_ConfirmButton.transform.parent = m_ConfirmButtonGroup.transform;
        m_ConfirmButton.transform.position = m_ConfirmButtonGoalDot.transform.position;
        m_ConfirmButton.AddComponent<OnMouseAction>();
    }

    /// <summary>
    /// 初始化选项按钮  
    /// </summary>
    private void InitSelectButton()
    {
        // The values must be in m_SelectButtonTextIst before the loop reads them.
        InitSelectButtonText();
        for (int i = 0; i < 4; i++)
        {
            m_SelectButton = Instantiate(m_SelectButtonPrefab);
            // The name is the tile's index in m_SelectButtonIst. The press handlers parse it back
            // to find the tile's home position.
            m_SelectButton.name = i.ToString();
            m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
            // All four tiles start at the select dot, the origin. CentreArrangeTarget then spreads
            // them by offsetting each tile from its current x.
            m_SelectButton.transform.localPosition = m_SelectButtonGoalDot.transform.position;
            // Button i shows the value at the shuffled index. With the permutation [2,0,3,1] and
            // values [30,4,20,5] for 34 × 25, the buttons read 20, 30, 5 and 4.
            m_SelectButton.transform.Find("Text").GetComponent<TextMesh>().text = m_SelectButtonTextIst[m_SelectButtonIndexs[m_currentTest][i]].ToString();
            m_SelectButton.AddComponent<OnMouseAction>();
            m_SelectButtonIst.Add(m_SelectButton);
        }
        // Spreads the four tiles around x = 0 at a spacing of 3.5. With four tiles the x positions
        // are -5.25, -1.75, 1.75 and 5.25.
        CentreArrangeTarget(m_SelectButtonIst, 3.5f, false, ArrangeType.CentreArrangeHorizontal);
    }


    /// <summary>
    /// The four tile values are exactly the four split parts of the two factors. For 34 × 25 they
    /// are 30, 4, 20 and 5, so every blank has a correct tile among them.
    /// </summary>
    private void InitSelectButtonText()
    {

        // 不进位
        if (m_LevelTypes[m_currentTest] == 0)
        {
            // Type 0 offers the first factor's tens and ones parts plus both whole factors.
            m_SelectButtonTextIst.Add(m_FristNumbers[m_currentTest] / 10 * 10);
            m_SelectButtonTextIst.Add(m_FristNumbers[m_currentTest] % 10);
            m_SelectButtonTextIst.Add(m_FristNumbers[m_currentTest]);
            m_SelectButtonTextIst.Add(m_SecondNumbers[m_currentTest]);
        }
        // 进位
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            m_SelectButtonTextIst.Add(m_FristNumbers[m_currentTest] / 10 * 10);
            m_SelectButtonTextIst.Add(m_FristNumbers[m_currentTest] % 10);
            m_SelectButtonTextIst.Add(m_SecondNumbers[m_currentTest] / 10 * 10);
            m_SelectButtonTextIst.Add(m_SecondNumbers[m_currentTest] % 10);
        }
    }


    /// <summary>
    /// Makes a text object under m_TextGroup. Clearing that group therefore removes every equation
    /// and result line.
    /// </summary>
    private void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, Color32 color, int FontSize)
    {
        // TextTarget is a ref parameter, so the caller's variable, m_TextMesh in every call here,
        // ends up pointing at the new object.
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.GetComponent<TextMesh>().color = color;
        TextTarget.GetComponent<TextMesh>().fontSize = FontSize;
    }
    #endregion

    /*** 物体操作 ***/
    #region SetOBj

    private float StringLength(System.Collections.Generic.List<GameObject> Ist, float Offset)
    {
        // Reads each item's Renderer bounds, so every item in the list, blanks included, needs a
        // Renderer on its root.
        float Length = 0f;
        for (int i = 0; i < Ist.Count; i++)
        {
            Length = Length + Ist[i].GetComponent<Renderer>().bounds.size.x;
        }
        Length = Length + (Ist.Count) * Offset;
        return Length;
    }

    /// <summary>
    /// Sets each item's centre one half-width past the previous item's centre, plus a gap. Items
    /// therefore touch edge to edge with "offset" between them. Index 0 must already be placed.
    /// </summary>
    private void ArrangeText(System.Collections.Generic.List<GameObject> Ist, float offset)
    {
        for (int i = 1; i < Ist.Count; i++)
        {
            // Adds half of the previous item's width, half of this item's width and the gap.
            // Widths 1.0 and 0.5 with a 0.3 gap put the centres 0.5 + 0.25 + 0.3 = 1.05 apart.
            float offsetx = (Ist[i - 1].transform.GetComponent<Renderer>().bounds.extents.x + Ist[i].transform.GetComponent<Renderer>().bounds.extents.x) + offset;
            // Builds on the previous item's new localPosition, so the items must be processed from
            // left to right.
            Ist[i].transform.localPosition = (Ist[i - 1].transform.localPosition + offsetx * new Vector3(1, 0, 0));
        }
    }

    /// <summary>
    /// 冒泡排序 
    /// </summary>
    private System.Collections.Generic.List<int> BubblingArrange(System.Collections.Generic.List<int> list)
    {
        // For each i, compares with every j from i onwards and swaps when list[i] is larger, so
        // after pass i the smallest remaining value sits at i. [3, 0, 2] becomes [0, 3, 2] and
        // then [0, 2, 3]. The list is sorted in place, and the same list is returned.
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

    // 按组排列对应的物体
    private void GroupArrangeTarget(System.Collections.Generic.List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Places each item ObjdistanceX to the right of the one before it, with an extra
        // GroupObjdistanceX before every index above 1 that is a multiple of SeveralGroup. With a
        // SeveralGroup of 3, the extra gap comes before indices 3, 6 and so on. Item 0 stays where
        // it is.
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                // i / SeveralGroup * SeveralGroup equals i only for exact multiples, because
                // integer division drops the remainder.
                if (i == i / SeveralGroup * SeveralGroup && i > 1)
                {
                    Ist[i].transform.position = Ist[i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1, 0, 0);
                }
                else
                {
                    Ist[i].transform.position = (Ist[i - 1].transform.position) + (ObjdistanceX) * new Vector3(1, 0, 0);
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    // 按照一定的数量进行排列
    private void ArrangeTarget(System.Collections.Generic.List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    {
                        // The pass count is Count / Num rounded up, so 7 items with a Num of 3
                        // give 3 passes.
                        for (int j = 0; j < ((Ist.Count % Num == 0) ? (Ist.Count / Num) : (Ist.Count / Num + 1)); j++)
                        {
                            // From the second pass on, the pass's first item is placed
                            // ObjdistanceX to the right of the first item of the previous pass.
                            if (j * Num != 0)
                            {
                                Ist[j * Num].transform.position = Ist[j * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                            }
                            // Each pass chains every later item in the list, not only those in its
                            // own column. The following passes then move the remaining items again
                            // from their own start.
                            for (int i = 1 + j * Num; i < Ist.Count; i++)
                            {
                                Ist[i].transform.position = (Ist[i - 1].transform.position) + (ObjdistanceY) * new Vector3(0, 1, 0);
                            }
                        }
                    }
                    break;

                case ArrangeType.MoreRowFixedNumHorizontal:
                    {
                        for (int j = 0; j < ((Ist.Count % Num == 0) ? (Ist.Count / Num) : (Ist.Count / Num + 1)); j++)
                        {
                            // The same scheme with rows: each row's start goes ObjdistanceY above
                            // the previous row's start, and the items in a row step right by
                            // ObjdistanceX.
                            if (j * Num != 0)
                            {
                                Ist[j * Num].transform.position = Ist[j * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                            }
                            for (int i = 1 + j * Num; i < Ist.Count; i++)
                            {
                                Ist[i].transform.position = Ist[i - 1].transform.position + (ObjdistanceX) * new Vector3(1, 0, 0);
                            }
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

    // 依次排列  
    private void ArrangeTarget(System.Collections.Generic.List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    {
                        // Each item goes ObjdistanceX to the right of the previous one, and item 0
                        // is the fixed anchor.
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = (Ist[i - 1].transform.position) + (ObjdistanceX) * new Vector3(1, 0, 0);
                        }
                    }
                    break;

                case ArrangeType.OneRowRandomNumVertical:
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            // Same chaining as the horizontal case, stepping up by ObjdistanceY.
                            Ist[i].transform.position = (Ist[i - 1].transform.position) + (ObjdistanceY) * new Vector3(0, 1, 0);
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

    // 中心排列  
    private void CentreArrangeTarget(System.Collections.Generic.List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    {
                        // A single item counts as already centred, so nothing moves.
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        // With an even count no item sits on the centre. The two middle items
                        // start half a spacing out, and each item further out adds one full
                        // spacing.
                        if (Ist.Count % 2 == 0)
                        {
                            float OffsetX = Objdistance / 2;
                            // Walks the left half from the middle outwards, subtracting a growing
                            // offset from each item's current x.
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (i == Ist.Count / 2 - 1)
                                {
                                    if (IsTween)
                                    {
                                        // The tween branches move over one second with linear
                                        // easing instead of jumping.
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - OffsetX, "time", 1f, "easeType", iTween.EaseType.linear));
                                    }
                                    else
                                    {
                                        // The non-tween branches write a world x into
                                        // localPosition. That lands where intended while the
                                        // parent sits at the origin, as the groups made by
                                        // InitGroup do.
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - OffsetX, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    }
                                    OffsetX = OffsetX + Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - OffsetX, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - OffsetX, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    OffsetX = OffsetX + Objdistance;
                                }
                            }

                            float OffsetX2 = Objdistance / 2;
                            // The right half mirrors the left half, adding the offset instead.
                            for (int i = Ist.Count / 2; i < Ist.Count; i++)
                            {
                                if (i == Ist.Count / 2)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + OffsetX2, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + OffsetX2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                    }
                                    OffsetX2 = OffsetX2 + Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + OffsetX2, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + OffsetX2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    OffsetX2 = OffsetX2 + Objdistance;
                                }
                            }

                        }
                        else
                        {
                            // With an odd count, the item at Count / 2 stays put as the centre and
                            // the rest step out by whole spacings. Five items with a spacing of 2,
                            // all starting at 0, end at -4, -2, 0, 2 and 4.
                            float OffsetX = Objdistance;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (IsTween)
                                {
                                    // The tween branch measures from this manager's own x rather
                                    // than from the item's x.
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x - OffsetX, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - OffsetX, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                OffsetX = OffsetX + Objdistance;
                            }

                            float OffsetX2 = Objdistance;
                            for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x + OffsetX2, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + OffsetX2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                OffsetX2 = OffsetX2 + Objdistance;
                            }
                        }

                    }
                    break;

                case ArrangeType.CentreArrangeVertical:
                    {
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        // The same scheme as the horizontal case, applied to y.
                        if (Ist.Count % 2 == 0)
                        {
                            float OffsetY = Objdistance / 2;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (i == Ist.Count / 2 - 1)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - OffsetY, "time", 1f, "easeType", iTween.EaseType.linear));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - OffsetY, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    }
                                    OffsetY = OffsetY + Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - OffsetY, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - OffsetY, Ist[i].transform.position.z);
                                    }
                                    OffsetY = OffsetY + Objdistance;
                                }
                            }

                            float OffsetY2 = Objdistance / 2;
                            for (int i = Ist.Count / 2; i < Ist.Count; i++)
                            {
                                if (i == Ist.Count / 2)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + OffsetY2, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + OffsetY2, Ist[Ist.Count / 2].transform.position.z);
                                    }
                                    OffsetY2 = OffsetY2 + Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + OffsetY2, "easeType", iTween.EaseType.linear, "time", 1f));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + OffsetY2, Ist[i].transform.position.z);
                                    }
                                    OffsetY2 = OffsetY2 + Objdistance;
                                }
                            }

                        }
                        else
                        {
                            float OffsetY = Objdistance;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y - OffsetY, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - OffsetY, Ist[i].transform.position.z);
                                }
                                OffsetY = OffsetY + Objdistance;
                            }

                            float OffsetY2 = Objdistance;
                            for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y + OffsetY2, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + OffsetY2, Ist[i].transform.position.z);
                                }
                                OffsetY2 = OffsetY2 + Objdistance;
                            }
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

    /*** Object Actions ***/

    #region // 基础物体的点击事件

    /// <summary>
    /// 重做测试  
    /// </summary>
    private void RedoCurrentTest()
    {
        // Ignored while an animation chain runs. Otherwise the same question is rebuilt from the
        // stored arrays with the same numbers, blanks and tile order, since m_currentTest is
        // unchanged.
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }


    /// <summary>
    /// 针对碰撞盒子的点击事件  
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // The tablet path. It has no hover highlighting, drop targets count only during a drag
        // that was started here, and a release acts only while m_IsClickButton is still set from a
        // press.
        switch (eventString)
        {
            case "enter":
                {
                    // 选项按钮的点击事件
                    if (sender != p_iOSConfirmButton)
                    {
                        // "enter" over a blank while dragging records it as the drop spot. "exit"
                        // resets the drop spot to the tile's home, so letting go elsewhere sends
                        // the tile back.
                        if (m_buttonName.transform.parent.name == "PanelTargetGroup")
                        {
                            if (m_CurrentDragState)
                            {
                                if (m_IsDrag == true)
                                {
                                    m_CurrentFillButton = m_buttonName;
                                    m_CurrentTargetPos = m_buttonName.transform.position;
                                    m_IsEndDrag = true;
                                }
                            }
                        }
                    }
                }
                break;

            case "exit":
                {
                    if (sender != p_iOSConfirmButton)
                    {
                        if (m_buttonName.transform.parent.name == "PanelTargetGroup")
                        {
                            if (m_CurrentDragState)
                            {
                                if (m_IsDrag)
                                {
                                    m_CurrentFillButton = null;
                                    m_CurrentTargetPos = m_InitialTargetPos;
                                    m_IsEndDrag = false;
                                }
                            }
                        }
                        // Leaving confirm clears the pending press and restores the idle colour,
                        // so lifting afterwards does nothing.
                        if (m_buttonName.transform.parent.name == "ConfirmButtonGroup")
                        {
                            if (m_IsClickButton == m_buttonName)
                            {
                                m_IsClickButton = null;
                                m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextConfirmButtonIdleColor;
                            }
                        }
                    }


                }
                break;
            case "down":
                {
                    if (sender == p_iOSConfirmButton)
                    {
                    }
                    else
                    {
                        // 选项按钮的点击事件
                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            // m_CurrentDragState and m_IsDrag both guard against starting a second
                            // drag while one is in progress.
                            if (!m_CurrentDragState)
                            {
                                if (!m_IsDrag)
                                {
                                    // Recorded so that the up event knows a tile press is pending.
                                    m_IsClickButton = m_buttonName;
                                    m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                                    // The collider is switched off so the dragged tile does not
                                    // stay under the pointer itself. This lets enter and exit
                                    // events reach the blanks beneath it.
                                    m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
                                    m_CurrentSelectButton = m_buttonName;
                                    // Raises the tile's sorting order by 20 while it is dragged.
                                    // Set_End_MoveTarget must take the same 20 away later, or the
                                    // order keeps climbing with each drag.
                                    Set_Start_MoveTarget(m_CurrentSelectButton, 20);
                                    // The home position is looked up by the button's name, which
                                    // equals its index in m_SelectButtonIst.
                                    m_InitialTargetPos = m_SelectButtonIst[int.Parse(m_buttonName.name)].transform.position;

                                    m_CurrentDragState = true;
                                    m_IsDrag = true;
                                }
                            }
                        }
                        // 确认按钮的点击事件
                        if (m_buttonName.transform.parent.name == "ConfirmButtonGroup")
                        {
                            // Confirm only records the press and tints its text here. The bounce
                            // and the answer check start on release.
                            m_IsClickButton = m_buttonName;
                            m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextConfirmButtonEnterColor;
                        }
                    }


                }
                break;

            case "up":
                {
                    if (sender != p_iOSConfirmButton)
                    {
                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            // A release with no pending press is ignored.
                            if (m_IsClickButton)
                            {
                                m_IsClickButton = null;
                                // Blocks all input until the move ends. DragSelectButtonInPlace or
                                // DragSelectButtonUnInPlace clears the flag again.
                                m_duringAnimation = true;
                                // Both drag flags drop together, so Update stops calling
                                // DragTarget before the tile is tweened.
                                m_CurrentDragState = false;
                                m_IsDrag = false;
                                if (m_IsEndDrag)
                                {
                                    // iTween's speed value is in units per second, so the trip
                                    // time grows with the distance.
                                    iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_CurrentTargetPos,
                                                                                     "speed", 15,
                                                                                     "easetype", iTween.EaseType.linear,
                                                                                     "oncomplete", "DragSelectButtonInPlace",
                                                                                     "oncompletetarget", this.gameObject));
                                }
                                else
                                {
                                    iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_InitialTargetPos,
                                                                                     "speed", 15,
                                                                                     "easetype", iTween.EaseType.linear,
                                                                                     "oncomplete", "DragSelectButtonUnInPlace",
                                                                                     "oncompletetarget", this.gameObject));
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
                                // ScaleFrom starts the button at a scale of 1.3 and eases it back
                                // over 0.5 s before calling ClickEvent.
                                iTween.ScaleFrom(m_buttonName, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f),
                                                                          "time", 0.5f,
                                                                          "delay", 0f,
                                                                          "easetype", iTween.EaseType.easeOutBack,
                                                                          "oncomplete", "ClickEvent",
                                                                          "oncompletetarget", this.gameObject));
                            }
                        }
                    }
                }
                break;
        }
    }


    /// <summary>
    /// 针对碰撞盒子的点击事件  
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Returning before the base call means that no event, including one from the redo button,
        // is handled while an animation chain runs.
        if (m_duringAnimation == true)
        {
            return;
        }
        // p_blocked is read after the base call, so its value as the base class leaves it decides
        // whether this section reacts.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // 重做按钮上的点击事件
        if (sender == p_redo)
        {
            switch (eventString)
            {
                // 所有的需要处理的事件放这里  
                case "down":
                    {
                        RedoCurrentTest();
                    }
                    break;
            }
        }

        // 过滤掉topbar
        if (sender.transform.parent == p_statusBar.transform)
        {
            // Status bar children stop here, after the base class and the redo handling have seen
            // the event.
            return;
        }
        // m_buttonName keeps the last object touched other than the iOS confirm button. All the
        // checks below work on it rather than on sender.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }

        // 判断平台和系统使用相应的点击事件
        if (ResourceManager.Instance.isTablet == true)
        {
            // ResourceManager's isTablet flag picks the path. Everything in the else branch
            // handles the desktop path.
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    {
                        // 选项按钮的点击事件
                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            if (!m_IsDrag)
                            {
                                m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                                m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                            }
                        }
                        // Unlike the tablet path, only m_IsDrag is checked here.
                        if (m_buttonName.transform.parent.name == "PanelTargetGroup")
                        {
                            if (m_IsDrag == true)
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
                    }
                    break;

                case "exit":
                    {
                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            if (!m_IsDrag)
                            {
                                m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
                                m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                            }
                        }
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
                    }
                    break;
                case "down":
                    {
                        // 选项按钮的点击事件
                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            // The same pick-up steps as the tablet path, but without recording
                            // m_IsClickButton.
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
                        // 确认按钮的点击事件
                        if (m_buttonName.transform.parent.name == "ConfirmButtonGroup")
                        {
                            // Pressing confirm starts a 0.5 s bounce, after which ClickEvent
                            // checks the answer. m_duringAnimation blocks further clicks until the
                            // question is rebuilt or finished.
                            m_duringAnimation = true;
                            m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextConfirmButtonIdleColor;
                            iTween.ScaleFrom(m_buttonName, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f),
                                                                      "time", 0.5f,
                                                                      "delay", 0f,
                                                                      "easetype", iTween.EaseType.easeOutBack,
                                                                      "oncomplete", "ClickEvent",
                                                                      "oncompletetarget", this.gameObject));
                        }
                    }
                    break;
                case "up":
                    {
                        // On desktop a release on a tile always starts the move, without the
                        // pending-press check the tablet path makes.
                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            m_duringAnimation = true;
                            m_CurrentDragState = false;
                            m_IsDrag = false;
                            if (m_IsEndDrag)
                            {
                                iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_CurrentTargetPos,
                                                                                 "speed", 15,
                                                                                 "easetype", iTween.EaseType.linear,
                                                                                 "oncomplete", "DragSelectButtonInPlace",
                                                                                 "oncompletetarget", this.gameObject));
                            }
                            else
                            {
                                iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_InitialTargetPos,
                                                                                 "speed", 15,
                                                                                 "easetype", iTween.EaseType.linear,
                                                                                 "oncomplete", "DragSelectButtonUnInPlace",
                                                                                 "oncompletetarget", this.gameObject));
                            }
                        }

                    }
                    break;
            }
        }

    } // end MouseActions

    // 物体移动排序设置  
    private void Set_Start_MoveTarget(GameObject Obj, int AscendNum)
    {
        // Adds AscendNum to the Idle, Enter and Text sorting orders so the held tile draws over
        // the others. A tile at order 5 goes to 25 while it is dragged.
        Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder + AscendNum;
    }

    private void Set_End_MoveTarget(GameObject Obj, int AscendNum)
    {
        // Undoes Set_Start_MoveTarget by subtracting the same amount, taking 25 back to 5.
        Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder = Obj.transform.Find("Text").GetComponent<Renderer>().sortingOrder - AscendNum;
    }

    #endregion

    /*** Drag Actions***/

    #region Drag
    private void GetDragState()
    {
        // Called every frame from DragTarget, so setting these fields anywhere else has no lasting
        // effect.
        m_IsDragMoveY = true;
        m_IsDragFollow = true;

        // The drag stops while the pointer is outside y -6 to 5.2. The value -6 is the ground's
        // bottom line from InitBackGround.
        m_DragMin = -6f;
        m_DragMax = 5.2f;
    }

    /// <summary>
    /// Called every frame while dragging. The tile moves halfway towards the pointer each frame,
    /// but only while the pointer lies within x (-8, 8) and y (-6, 5.2) and the button is still
    /// held. Outside that area it stops where it is.
    /// </summary>
    private void DragTarget(GameObject Obj)
    {
        GetDragState();

        m_DragTargetScreenSpace = Camera.main.WorldToScreenPoint(Obj.transform.position);                                                               // 物体所在的屏幕位置
        // The pointer is converted to world space, despite the field's name. Its z is then
        // replaced with the tile's depth value.
        m_DragMouseScreenSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);                                                                   // 鼠标所在的屏幕位置
        m_DragMouseScreenSpace.z = m_DragTargetScreenSpace.z;        //  z转换--物体与鼠标位置相等  
        // GetMouseButtonDown is true only on the frame the button goes down, so the offset is
        // captured once per press.
        if (Input.GetMouseButtonDown(0))
        {
            m_DragOffsetPos = Obj.transform.position.x - m_DragMouseScreenSpace.x;
        }

        // Input.GetMouseButton(0) is also required, so after the button lifts the tile stops
        // following before the release tween takes over.
        if (m_DragMouseScreenSpace.y < m_DragMax && m_DragMouseScreenSpace.y > m_DragMin && m_DragMouseScreenSpace.x > -8 && m_DragMouseScreenSpace.x < 8 && Input.GetMouseButton(0))
        {
            // GetDragState always sets follow mode, so the tile centre tracks the pointer and
            // m_DragOffsetPos is not used here.
            if (m_IsDragFollow == true)
            {
                m_DragTargetPos.x = m_DragMouseScreenSpace.x;
            }
            else
            {
                m_DragTargetPos.x = m_DragMouseScreenSpace.x + m_DragOffsetPos;
            }
            if (m_IsDragMoveY == true)
            {
                if (m_IsDragFollow == true)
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
            // Lerp with 0.5 closes half the remaining gap each frame. A tile 4 units away moves 2,
            // then 1, then 0.5.
            Obj.transform.position = Vector3.Lerp(Obj.transform.position, m_DragTargetPos, 0.5f);
        }
    }

    /// <summary>
    /// The tile is back home. This removes the +20 sorting boost, restores the idle look and
    /// re-enables its collider so it can be picked up again.
    /// </summary>
    private void DragSelectButtonUnInPlace()
    {
        // Clears the input lock set at release and the drop flag, which ends the drag cycle.
        m_duringAnimation = false;
        m_IsEndDrag = false;
        Set_End_MoveTarget(m_CurrentSelectButton, 20);
        m_CurrentSelectButton.transform.Find("Idle").gameObject.SetActive(true);
        m_CurrentSelectButton.transform.Find("Enter").gameObject.SetActive(false);
        m_CurrentSelectButton.GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// Dropping on an empty blank (its Text still inactive) fills the blank, counts one placement
    /// and hides the tile. Dropping on a blank that is already filled swaps the two values instead.
    /// The tile then carries the old value back home, and the count stays the same.
    /// </summary>
    private void DragSelectButtonInPlace()
    {
        // A blank's Text child stays inactive until the first drop activates it, so its active
        // state tells an empty blank from a filled one.
        if (m_CurrentFillButton.transform.Find("Text").gameObject.activeSelf == false)
        {
            m_duringAnimation = false;
            m_IsEndDrag = false;
            m_CurrentRightTimes++;
            m_CurrentFillButton.transform.Find("Enter").gameObject.SetActive(true);
            m_CurrentFillButton.transform.Find("Text").gameObject.SetActive(true);
            m_CurrentFillButton.transform.Find("Text").GetComponent<TextMesh>().text = m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text;
            // The blank's name becomes the dropped value, since JudgeSelectResult and the result
            // lines read names rather than the shown text.
            m_CurrentFillButton.name = m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text;
            // The used tile is hidden and cannot be picked up again. With four tiles and at most
            // three blanks, at least one tile stays available for swaps.
            m_CurrentSelectButton.GetComponent<BoxCollider2D>().enabled = false;
            m_CurrentSelectButton.SetActive(false);
        }
        else
        {
            // 此处用缓存来转换
            string CoverStr = m_CurrentFillButton.transform.Find("Text").GetComponent<TextMesh>().text;
            // The blank takes the held tile's value in both its text and its name.
            m_CurrentFillButton.transform.Find("Text").GetComponent<TextMesh>().text = m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text;
            m_CurrentFillButton.name = m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text;
            // The tile carries the blank's old value away. m_duringAnimation stays true through
            // the move to the blank and the ReplaceDragTarget return, and
            // DragSelectButtonUnInPlace clears it.
            m_CurrentSelectButton.transform.Find("Text").GetComponent<TextMesh>().text = CoverStr;
            // 回弹  
            iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_CurrentTargetPos,
                                                             "speed", 15,
                                                             "easetype", iTween.EaseType.linear,
                                                             "oncomplete", "ReplaceDragTarget",
                                                             "oncompletetarget", this.gameObject));
        }
        // Once the number of filled blanks reaches the question's blank count, input stays locked
        // and the confirm button appears after 0.5 s.
        if (m_CurrentRightTimes >= m_SelectCounts[m_currentTest])
        {
            // This is also reached after a swap once all blanks are filled. DragEnd's null check
            // then stops a second confirm button from appearing.
            m_duringAnimation = true;
            Invoke("DragEnd", 0.5f);
        }
    }

    private void ReplaceDragTarget()
    {
        // The second leg of a swap. After reaching the blank, the tile returns home with the old
        // value, and DragSelectButtonUnInPlace restores its look and collider.
        iTween.MoveTo(m_CurrentSelectButton, iTween.Hash("position", m_InitialTargetPos,
                                                         "speed", 15,
                                                         "easetype", iTween.EaseType.linear,
                                                         "oncomplete", "DragSelectButtonUnInPlace",
                                                         "oncompletetarget", this.gameObject));
    }

    private void DragEnd()
    {
        // Creates the confirm button only once per question. ClearALLTarget destroys it, which
        // makes the null check pass again on the next question.
        if (!m_ConfirmButton)
        {
            InitConfirmButton();
            // MoveFrom starts the button at x = 9 and slides it to its goal x of 6 after 0.1 s.
            // ConfirmButtonMoveEnd then unlocks input.
            iTween.MoveFrom(m_ConfirmButton, iTween.Hash("x", 9,
                                                         "time", 0.5f,
                                                         "delay", 0.1f,
                                                         "easetype", iTween.EaseType.easeOutBack,
                                                         "oncomplete", "ConfirmButtonMoveEnd",
                                                         "oncompletetarget", this.gameObject));
        }

    }

    private void ConfirmButtonMoveEnd()
    {
        // Input is unlocked here, so the remaining tiles can still be swapped into filled blanks
        // before confirm is pressed.
        m_duringAnimation = false;

    }

    /// <summary>
    /// Slides confirm off to x = 9 and disables it. It then fades the four tiles out after 0.5 s.
    /// JudgeFinish waits 1.2 s so that the 0.5 s delay plus the 0.5 s fade have finished first.
    /// </summary>
    private void ClickEvent()
    {
        // m_duringAnimation has kept MouseActions from reassigning m_buttonName since the press,
        // so it still refers to the confirm button.
        iTween.MoveTo(m_buttonName, iTween.Hash("x", 9, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
        // Confirm stops taking clicks. A new button is made only after ClearALLTarget has run.
        m_buttonName.GetComponent<BoxCollider2D>().enabled = false;
        // 四按钮的显示与隐藏  
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            // The loop covers every tile in m_SelectButtonIst, including those already hidden by a
            // drop. Hide receives each tile through oncompleteparams.
            iTween.ColorTo(m_SelectButtonIst[i], iTween.Hash("a", 0,
                                                             "time", 0.5f,
                                                             "delay", 0.5f,
                                                             "easetype", iTween.EaseType.linear,
                                                             "oncomplete", "Hide",
                                                             "oncompleteparams", m_SelectButtonIst[i],
                                                             "oncompletetarget", this.gameObject));
        }
        Invoke("JudgeFinish", 1.2f);
    }

    /// <summary>
    /// Resets alpha to 1 before deactivating, so the tile is not invisible if it is shown again.
    /// </summary>
    private void Hide(GameObject Obj)
    {
        iTween.ColorTo(Obj, iTween.Hash("a", 1,
                                        "time", 0));
        Obj.SetActive(false);
    }


    /// <summary>
    /// 判断计算结果是否正确  
    /// </summary>
    private void JudgeFinish()
    {
        // The verdict is stored first, because Finish reads m_currentTestIsCorrect at the end of
        // either animation chain.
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
    /// 判断最终使用填充的选项结果是否正确(填入找的两个数是否符合计算)
    /// </summary>

    private bool JudgeSelectResult()
    {
        // Compares sums of slot names, so the tens and ones of one factor may sit in either order
        // and the two factor pairs may be swapped. 30 + 4 = 34 with 20 + 5 = 25 passes, and so do
        // 4 + 30 with 5 + 20. Plain slots carry their value as their name, and filled blanks carry
        // the dropped value.
        bool IsRight = (Int32.Parse(m_UnknownTargetIst[0].name) + Int32.Parse(m_UnknownTargetIst[1].name)) == m_FristNumbers[m_currentTest] && (Int32.Parse(m_UnknownTargetIst[2].name) + Int32.Parse(m_UnknownTargetIst[3].name)) == m_SecondNumbers[m_currentTest] ||
                      (Int32.Parse(m_UnknownTargetIst[0].name) + Int32.Parse(m_UnknownTargetIst[1].name)) == m_SecondNumbers[m_currentTest] && (Int32.Parse(m_UnknownTargetIst[2].name) + Int32.Parse(m_UnknownTargetIst[3].name)) == m_FristNumbers[m_currentTest];
        return IsRight;
    }

    /// <summary>
    /// 生成正确的计算结果  
    /// </summary>

    private void ProduceRightText()
    {
        // A throwaway "=" is made only to measure its width and is hidden. It stays under
        // m_TextGroup until that group is destroyed, and m_TextMesh is reassigned further down.
        InitTargetText(ref m_TextMesh, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
        m_TextMesh.SetActive(false);
        // The x comes from item 3 of the equation row, the "=" sign, so each result line's "="
        // lines up under it.
        Vector3 TextPos = new Vector3(m_EquationArrangeIst[3].transform.position.x - m_TextMesh.GetComponent<Renderer>().bounds.extents.x, 2, 0);

        string ResultStr = string.Empty;
        if (m_LevelTypes[m_currentTest] == 0)
        {
            // The Type 0 line multiplies the first factor's tens and ones parts by the whole
            // second factor.
            ResultStr = "=" + m_UnknownTargetIst[0].name + "×" + m_UnknownTargetIst[2].name + "+" + m_UnknownTargetIst[1].name + "×" + m_UnknownTargetIst[2].name;
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            // For 34 × 25 this reads =30×20+30×5+4×20+4×5. It is built from the slot names rather
            // than from the factor arrays.
            ResultStr = "=" + m_UnknownTargetIst[0].name + "×" + m_UnknownTargetIst[2].name + "+" + 
                              m_UnknownTargetIst[0].name + "×" + m_UnknownTargetIst[3].name + "+" + 
                              m_UnknownTargetIst[1].name + "×" + m_UnknownTargetIst[2].name + "+" + 
                              m_UnknownTargetIst[1].name + "×" + m_UnknownTargetIst[3].name;
        }

        InitTargetText(ref m_TextMesh, TextPos, ResultStr, m_TextInitialColor, m_CurrentTextSize);
        // MiddleLeft anchoring makes TextPos the left edge, so the line extends to the right from
        // beside the "=" of the equation.
        m_TextMesh.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
        // ColorFrom fades the line in from alpha 0 over 1 s after a 0.5 s delay, and its
        // completion starts the next line. MoveFrom slides it in from 1 unit to the right over the
        // same time.
        iTween.ColorFrom(m_TextMesh, iTween.Hash("a", 0,
                                                     "time", 1f,
                                                     "delay", 0.5f,
                                                     "oncomplete", "ProduceRightTextNext",
                                                     "oncompletetarget", this.gameObject));
        iTween.MoveFrom(m_TextMesh, iTween.Hash("x", m_TextMesh.transform.position.x + 1,
                                                "time", 1,
                                                "delay", 0.5f));
    }


    /// <summary>
    /// The second line, one unit lower, holds each partial product. For 34 × 25 it shows
    /// "=600+150+80+20".
    /// </summary>
    private void ProduceRightTextNext()
    {
        // m_TextMesh still points at the previous line here, so this line goes one unit below it.
        Vector3 TextPos = m_TextMesh.transform.position - new Vector3(0, 1, 0);
        string ResultStr = string.Empty;
        if (m_LevelTypes[m_currentTest] == 0)
        {
            ResultStr = "=" + Int32.Parse(m_UnknownTargetIst[0].name) * Int32.Parse(m_UnknownTargetIst[2].name) + "+" + Int32.Parse(m_UnknownTargetIst[1].name) * Int32.Parse(m_UnknownTargetIst[2].name);
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            ResultStr = "=" + Int32.Parse(m_UnknownTargetIst[0].name) * Int32.Parse(m_UnknownTargetIst[2].name) + "+" +
                              Int32.Parse(m_UnknownTargetIst[0].name) * Int32.Parse(m_UnknownTargetIst[3].name) + "+" +
                              Int32.Parse(m_UnknownTargetIst[1].name)  * Int32.Parse(m_UnknownTargetIst[2].name) + "+" +
                              Int32.Parse(m_UnknownTargetIst[1].name) * Int32.Parse(m_UnknownTargetIst[3].name);
        }

        InitTargetText(ref m_TextMesh, TextPos, ResultStr, m_TextInitialColor, m_CurrentTextSize);
        m_TextMesh.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
        iTween.ColorFrom(m_TextMesh, iTween.Hash("a", 0,
                                                     "time", 1f,
                                                     "delay", 0.5f,
                                                     "oncomplete", "ProduceRightTextResult",
                                                     "oncompletetarget", this.gameObject));
        // This line slides in from the left, the opposite side from the first line.
        iTween.MoveFrom(m_TextMesh, iTween.Hash("x", m_TextMesh.transform.position.x - 1,
                                                "time", 1,
                                                "delay", 0.5f));
    }

    /// <summary>
    /// 正确的计算结果正确显示  
    /// </summary>

    private void ProduceRightTextResult()
    {
        // The sum line again goes one unit below the line just made.
        Vector3 TextPos = m_TextMesh.transform.position - new Vector3(0, 1, 0);
        string ResultStr = string.Empty;
        if (m_LevelTypes[m_currentTest] == 0)
        {
            ResultStr = "=" + (Int32.Parse(m_UnknownTargetIst[0].name) * Int32.Parse(m_UnknownTargetIst[2].name) + Int32.Parse(m_UnknownTargetIst[1].name) * Int32.Parse(m_UnknownTargetIst[2].name));
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            // The products are added before being turned into text, which gives =850 for 34 × 25
            // (600 + 150 + 80 + 20).
            ResultStr = "=" + (Int32.Parse(m_UnknownTargetIst[0].name) * Int32.Parse(m_UnknownTargetIst[2].name) +
                               Int32.Parse(m_UnknownTargetIst[0].name) * Int32.Parse(m_UnknownTargetIst[3].name) + 
                               Int32.Parse(m_UnknownTargetIst[1].name) * Int32.Parse(m_UnknownTargetIst[2].name) + 
                               Int32.Parse(m_UnknownTargetIst[1].name) * Int32.Parse(m_UnknownTargetIst[3].name));
        }

        InitTargetText(ref m_TextMesh, TextPos, ResultStr, m_TextInitialColor, m_CurrentTextSize);
        m_TextMesh.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
        // Completion of this last fade starts InvokeFinish, so Finish runs 0.5 s after the final
        // line has appeared.
        iTween.ColorFrom(m_TextMesh, iTween.Hash("a", 0,
                                                     "time", 1f,
                                                     "delay", 0.5f,
                                                     "oncomplete", "InvokeFinish",
                                                     "oncompletetarget", this.gameObject));
        iTween.MoveFrom(m_TextMesh, iTween.Hash("y", m_TextMesh.transform.position.x - 1,
                                                "time", 1,
                                                "delay", 0.5f));
    }

    /// <summary>
    /// 结果错误  
    /// </summary>
    private void ResultError()
    {
        // Target height for the falling parts: the ground's centre y plus half the height of the
        // first blank's Enter sprite. With the ground centre at -5 and a half height of 0.6, the
        // parts fall to y = -4.4.
        float OffsetY = m_Ground.transform.position.y + m_UnknownTargetIst[m_UnknowIndex[m_currentTest][0]].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y;
        for (int i = 0; i < m_UnknowIndex[m_currentTest].Count; i++)
        {
            // All blanks flicker at once, each in its own coroutine.
            StartCoroutine(ErrorFlicker(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]], 0.2f));
            m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Idle").gameObject.SetActive(true);
            // Only the last blank's tween has an oncomplete, so InvokeFinish runs once even with
            // several blanks. The 1 s delay outlasts the 0.8 s flicker.
            if (i == m_UnknowIndex[m_currentTest].Count - 1)
            {
                iTween.MoveTo(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Enter").gameObject, iTween.Hash("y", OffsetY,
                                                                                                                                   "time", 1,
                                                                                                                                   "delay", 1f,
                                                                                                                                   "easetype", iTween.EaseType.easeInBack,
                                                                                                                                   "oncomplete", "InvokeFinish",
                                                                                                                                   "oncompletetarget", this.gameObject));
                // The Text child falls together with Enter, using the same timing.
                iTween.MoveTo(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Text").gameObject, iTween.Hash("y", OffsetY,
                                                                                                                         "time", 1,
                                                                                                                         "delay", 1f,
                                                                                                                         "easetype", iTween.EaseType.easeInBack));
            }
            else
            {
                iTween.MoveTo(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Enter").gameObject, iTween.Hash("y", OffsetY,
                                                                                                                                   "time", 1,
                                                                                                                                   "delay", 1f,
                                                                                                                                   "easetype", iTween.EaseType.easeInBack));
                iTween.MoveTo(m_UnknownTargetIst[m_UnknowIndex[m_currentTest][i]].transform.Find("Text").gameObject, iTween.Hash("y", OffsetY,
                                                                                                                         "time", 1,
                                                                                                                         "delay", 1f,
                                                                                                                         "easetype", iTween.EaseType.easeInBack));
            }
        }
    }

    /// <summary>
    /// Switches between the error and starting colours every FlickerTime and ends on the error
    /// colour. That gives three red phases and about 0.8 s in total at 0.2.
    /// </summary>
    private IEnumerator ErrorFlicker(GameObject Obj, float FlickerTime)
    {
        // 闪5次 =》 红  
        yield return new WaitForSeconds(0f);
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

    private void InvokeFinish()
    {
        // A 0.5 s pause before Finish, shared by the correct and the wrong path.
        Invoke("Finish", 0.5f);
    }

    #endregion
    /**************************************/

    /*** 每题结束 ***/
    #region Finish

    /// <summary>
    /// 结束反馈  
    /// </summary>
    private void Finish()
    {
        // The player, hidden by InitPlayer, is shown for both outcomes.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            // m_currentTest advances only on a correct answer, so a wrong answer keeps the same
            // index and the same stored question for the next build.
            m_currentTest++;

            // The cast to float comes first. With m_maxTest at 7, three correct answers give 3 / 7
            // ≈ 0.43, where integer division would give 0.
            float progress = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();

            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnSuccess();
            // The beacon is shown here, and FailedEffect then places it at the first blank.
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    //做错的标识  
    private void FailedEffect()
    {
        // Uses the first (leftmost) blank, because m_UnknowIndex was sorted in InitUnknownTarget.
        p_beaconMiddle.transform.position = m_UnknownTargetIst[m_UnknowIndex[m_currentTest][0]].transform.Find("Enter").position;

    }
    #endregion

    /***** 清零及新题开始 ******/
    #region NewTest

    private void ClearALLTarget()
    {

        // Unity's Destroy takes effect at the end of the frame, so the old objects may still exist
        // while BuildSectionUI makes their replacements.
        if (m_ConfirmButton != null)
        {
            Destroy(m_ConfirmButton);
        }

        if (m_Panel != null)
        {
            Destroy(m_Panel);
        }

        // Removes the equation row, the placeholders, the measuring texts and the result lines in
        // one call.
        if (m_TextGroup != null)
        {
            Destroy(m_TextGroup);
        }

        // Takes all four slots, plain and blank, with it.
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
        // The lists are emptied because the builders only append. Leftover entries would shift
        // slots 0..3 and the tiles' indices.
        m_SelectButtonIst.Clear();
        m_SelectButtonTextIst.Clear();
        m_EquationArrangeIst.Clear();
        m_UnknownTargetIst.Clear();
    }


    /// <summary>
    /// Input flags and the placement count are reset before rebuilding. Otherwise a stale
    /// m_CurrentRightTimes or drag state would carry over into the new question.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();

        m_duringAnimation = false;


        m_CurrentRightTimes = 0;
        m_CurrentDragState = false;
        m_IsEndDrag = false;
        m_IsClickButton = null;
        // BuildSectionUI reads m_currentTest, so this rebuild uses whichever question that index
        // now names.
        BuildSectionUI();
    }


    #endregion

    #region ArrangeType

    /// <summary>
    /// Layout modes for the arrange helpers. InitSelectButton uses CentreArrangeHorizontal.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal,
        OneRowRandomNumVertical,
        CentreArrangeHorizontal,
        CentreArrangeVertical,
        MoreRowFixedNumHorizontal,
        MoreRowFixedNumVertical
    };
    #endregion
}
