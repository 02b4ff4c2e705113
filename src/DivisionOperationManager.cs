/*
 * Runs a seven-round division puzzle: each round shows the equation dividend ÷ divisor = quotient
 * with one part covered, and the player picks the covered value from four shuffled buttons. Start
 * loads prefabs from the asset bundle, sets their font, places the background and ground,
 * precomputes every round's numbers and button texts, and then builds the current round. That
 * order matters because each later step reads objects the earlier ones created. A button press
 * sets m_duringAnimation and starts a chain of Invoke delays and iTween oncomplete callbacks:
 * ProduceSelectText, MoveText and JudgeResult, then either ProduceResultEqual and End, or a drop
 * to the ground. Both paths end in Finish. NewTest destroys the round's objects and rebuilds them
 * for m_currentTest, which Finish advances only after a correct answer.
 */
using System.Collections.Generic;
using UnityEngine;


public class DivisionOperationManager : SectionManager
{
    /// <summary>
    /// CentreArrangeTarget handles only CentreArrangeHorizontal and CentreArrangeVertical; any
    /// other value leaves the objects where they are.
    /// </summary>
    private enum ArrangeType { OneRowRandomNumHorizontal, OneRowRandomNumVertical, CentreArrangeHorizontal, CentreArrangeVertical, MoreRowFixedNumHorizontal, MoreRowFixedNumVertical };

    private int m_maxResult = 10;

    /// <summary>
    /// Sizes every per-round array in InitGameVariables and is the denominator of the progress
    /// value in Finish, so after the third correct round progress is 3/7, about 0.43.
    /// </summary>
    private int m_maxTest = 7;    //最大次数
    /// <summary>
    /// InitSelectButtonText always adds exactly four texts per round, so raising this value would
    /// make InitSelectButton index past the end of a round's text list.
    /// </summary>
    private int m_SelectButtonCount = 4;    //选择按键的数量


    /// <summary>
    /// Last object that sent a mouse event other than the tablet confirm button; the handlers treat
    /// it as a select button when its parent is named SelectButtonGroup.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// Label of the pressed button, compared as a string with m_buttonInitialText in JudgeResult.
    /// </summary>
    private string m_buttonSelectText;
    /// <summary>
    /// Correct answer for the current round, written by InitEqualTarget in the same form
    /// InitSelectButtonText uses for the right option, e.g. 12÷3 with no spaces for type 3; any
    /// difference in format makes the comparison in JudgeResult fail.
    /// </summary>
    private string m_buttonInitialText;
    /// <summary>
    /// On tablets, the select button currently held down; it is cleared when the touch leaves that
    /// button, so only a press and release on the same button commits a choice.
    /// </summary>
    private GameObject m_IsClickButton;

    private int m_currentLevel;    //当前的关数
    /// <summary>
    /// Index of the round being shown, from 0 to m_maxTest - 1; it selects the row of every
    /// per-round array and grows only in Finish after a correct answer, so a redo or a failure
    /// rebuilds the same round.
    /// </summary>
    private int m_currentTest;     //当前是第几次测试
    /// <summary>
    /// Set by JudgeResult and read by Finish to choose the success or failure path; RedoCurrentTest
    /// resets it.
    /// </summary>
    private bool m_currentTestIsCorrect;    //记录当前测试是否正确
    /// <summary>
    /// Input lock: set when a choice is committed and cleared only by NewTest, so MouseActions
    /// ignores every event while the answer animations run.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Filled from the current level in InitGameVariables, so every round of one level shares one
    /// type.
    /// </summary>
    private int[] m_LevelTypes;    //关卡类型 0-知道被除数和除数求商，1-知道被除数和商求除数，2-知道除数和商求被除数，3-知道商求被除数和除数
    /// <summary>
    /// For each round the dividend is computed as divisor × quotient, so every division shown is
    /// exact.
    /// </summary>
    private int[] m_DividendNumbers;    //被除数
    private int[] m_DivisorNumbers;    //除数
    private int[] m_QuotientNumbers;    //商

    /// <summary>
    /// Per round, entry 0 is the correct answer and entries 1 to 3 are distinct wrong options from
    /// ErrorText; buttons read them through m_SelectButtonNumbers, so the right answer lands on a
    /// random button.
    /// </summary>
    private List<string>[] m_SelectButtonTexts;    //步骤需要的字符
    /// <summary>
    /// Per round, a random ordering of 0 to 3 used as indices into m_SelectButtonTexts: button i
    /// shows m_SelectButtonTexts[round][m_SelectButtonNumbers[round][i]].
    /// </summary>
    private List<int>[] m_SelectButtonNumbers;

    /// <summary>
    /// Scratch values for the rejection loops in InitGameVariables; only an accepted draw is copied
    /// into the per-round arrays.
    /// </summary>
    private int TempDivisorNumber;
    private int TempQuotientNumber;


    /// <summary>
    /// Font size of the question equation; the result equation uses 90, and the 0.7777778
    /// scale-from value in ProduceResultEqual equals 70/90.
    /// </summary>
    private int m_CurrentTextSize = 70;                 //当前字的大小
    /// <summary>
    /// Question texts in the order dividend, ÷, divisor, =, quotient; other methods reach them by
    /// the fixed indices 0 to 4, so the list must be empty before InitEqualTarget fills it.
    /// </summary>
    private List<GameObject> m_EquationTargetIst = new List<GameObject>();
    /// <summary>
    /// Result texts in the order quotient, ×, divisor, =, dividend, built only after a correct
    /// answer.
    /// </summary>
    private List<GameObject> m_ResultEquationTargetIst = new List<GameObject>();
    /// <summary>
    /// The round's select buttons in creation order; TurnUnnecessaryTarget flips every one except
    /// the pressed one.
    /// </summary>
    private List<GameObject> m_SelectButtonIst = new List<GameObject>();



    private float m_targetBorderX;                     //目标范围的x轴
    private float m_targetBorderY;                      //目标范围的y轴


    private GameObject m_FunctionGotPrefab;
    private GameObject m_GroundPrefab;
    private GameObject m_TextPrefab;
    private GameObject m_HeadlinePrefab;
    private GameObject m_MoreCoverPrefab;
    private GameObject m_SingleCoverPrefab;
    private GameObject m_PlatformPrefab;
    private GameObject m_ShelfPrefab;
    private GameObject m_SelectButtonPrefab;




    private GameObject m_FunctionGot;
    private GameObject m_Ground;
    private GameObject m_Text;
    private GameObject m_Headline;
    private GameObject m_Cover;
    private GameObject m_Platform;
    private GameObject m_Shelf;
    private GameObject m_SelectButton;
    /// <summary>
    /// Flying copy of the chosen answer; JudgeResult moves it and FailedEffect reads its final
    /// position.
    /// </summary>
    private GameObject m_ClickSelectText;

    /// <summary>
    /// Parents for the buttons and texts, so ClearALLTarget can remove a whole round by destroying
    /// the two groups.
    /// </summary>
    private GameObject m_SelectButtonGroup;
    private GameObject m_TextGroup;


    /// <summary>
    /// Anchor children of the FunctionGot object; InitPritAndAllDot places them and each Init
    /// method copies one of their positions.
    /// </summary>
    private GameObject m_HeadlineGoalDot;
    private GameObject m_ShelfGoalDot;
    private GameObject m_SelectButtonGoalDot;
    private GameObject m_EquationGoalDot;
    private GameObject m_PlatformGoalDot;

    /// <summary>
    /// Blank slot position chosen by MoveText, kept so JudgeResult can drop a correct answer into
    /// it.
    /// </summary>
    private Vector3 m_TempMovePos;

    private Color32 m_InitialTextColor = new Color32(51, 51, 51, 255);    //初始字体的颜色，可变更
    private Color32 m_ErrorTextColor = new Color32(255, 81, 81, 255);    //红色，出错的显示字体颜色

    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;
 
    //*******************************************************************************************************************
    //  游戏管理函数部分
    //*******************************************************************************************************************

    // Use this for initialization
    void Start()
    {
        // common part = 0: build common UI (e.g., player, statusbar, buttons, stars, etc. )
        BuildCommonUI();
        // Must be 0 before BuildSectionUI runs, because InitPritAndAllDot looks up the anchor dots
        // only for round 0; the calls that follow also rely on their order, since fonts,
        // background, numbers and UI each use what the previous step produced.
        m_currentTest = 0;
        // 01. load the asset bundle from which we can instantiate prefabs/materials, etc.
        LoadAssetBundle();

        // 02. initialize allfont
        InitAllfont();
        // 02. initialize background and ground
        InitBackGround();

        // 03. initialize all the parameters (mainly operands and operators)
        InitGameVariables();

        // 04. build the puzzle UIs from the parameters (e.g., equation, target, operation lists, etc.)
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Loads each prefab by name from p_assetBundle; it has to run before InitAllfont and
    /// InitBackGround, which use these prefabs directly.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>(
            "DivisionOperationManagerGround"
        );
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>(
            "DivisionOperationManagerFunctionGot"
        );
        m_TextPrefab = p_assetBundle.LoadAsset<GameObject>(
            "DivisionOperationManagerText"
        );
        m_HeadlinePrefab = p_assetBundle.LoadAsset<GameObject>(
            "DivisionOperationManagerHeadline"
        );
        m_MoreCoverPrefab = p_assetBundle.LoadAsset<GameObject>(
            "DivisionOperationManagerMoreCover"
        );
        m_SingleCoverPrefab = p_assetBundle.LoadAsset<GameObject>(
            "DivisionOperationManagerSingleCover"
        );
        m_PlatformPrefab = p_assetBundle.LoadAsset<GameObject>(
            "DivisionOperationManagerPlatform"
        );
        m_ShelfPrefab = p_assetBundle.LoadAsset<GameObject>(
            "DivisionOperationManagerShelf"
        );
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>(
            "DivisionOperationManagerSelectButton"
        );
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>(
            "BG_02TableDivision04"
        );
    }

    /// <summary>
    /// Writes the shared Chinese font and its material onto the prefabs themselves, so every text,
    /// button and headline instantiated later inherits them; it therefore has to run before any of
    /// these prefabs is instantiated.
    /// </summary>
    private void InitAllfont()
    {
        m_TextPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_SelectButtonPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_SelectButtonPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_HeadlinePrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_HeadlinePrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Copies the given prefab's sprite onto the scene object named Background, which must already
    /// exist. If the prefab has a Top child, it also adds an overlay sprite at sorting order 90,
    /// above the player's 20 and the base background's 0.
    /// </summary>
    private void ChangeBackGround(GameObject BG)    //替换背景图片
    {
        float halfCameraHeight = 6f;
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
            // Puts the overlay's top edge 6 units above the background's centre: with a
            // half-height of 1.5, the local y is 4.5.
            m_BackGroundTop.transform.localPosition = new Vector3(0, halfCameraHeight - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            // Without a Top child the background stays a single sprite and only this message is
            // logged.
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    /// <summary>
    /// Sets the background, then creates the ground and the FunctionGot anchor holder once for the
    /// whole session; NewTest does not recreate them.
    /// </summary>
    private void InitBackGround()
    {
        float halfCameraHeight = 6f;
        ChangeBackGround(m_BackGroundPrefab);

        m_Ground = Object.Instantiate(m_GroundPrefab);
        m_Ground.name = "Ground";
        // Rests the ground's bottom edge on y = -6: with a sprite half-height of 1, its centre
        // goes to -5.
        m_Ground.transform.position = new Vector3(0, -halfCameraHeight + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        m_Ground.transform.localScale = Vector3.one;

        m_FunctionGot = Object.Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        // FunctionGot sits at the world origin, so the local positions InitPritAndAllDot gives its
        // anchor dots are offsets from the origin.
        m_FunctionGot.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Precomputes all m_maxTest rounds at once, so redoing a round shows the same numbers. For
    /// each round it picks the type, divisor and quotient, derives the dividend, and then builds
    /// the button texts and their shuffle.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_LevelTypes = new int[m_maxTest];
        m_DividendNumbers = new int[m_maxTest];
        m_DivisorNumbers = new int[m_maxTest];
        m_QuotientNumbers = new int[m_maxTest];
        m_SelectButtonTexts = new List<string>[m_maxTest];
        m_SelectButtonNumbers = new List<int>[m_maxTest];
        bool Flage1 = false;
        bool Flage2 = false;

        for (int i = 0; i < m_maxTest; i++)
        {

            // Levels 0 to 3 map directly to the type; any other level leaves the array's default
            // 0.
            if (m_currentLevel == 0)
            {
                m_LevelTypes[i] = 0;
            }
            else if (m_currentLevel == 1)
            {
                m_LevelTypes[i] = 1;
            }
            else if (m_currentLevel == 2)
            {
                m_LevelTypes[i] = 2;
            }
            else if (m_currentLevel == 3)
            {
                m_LevelTypes[i] = 3;
            }

            Flage1 = true;
            while (Flage1)
            {// 1- 10 的 随机除数
                // Random.Range with int bounds excludes the upper bound, so divisors are 1 to 9. A
                // draw equal to the previous round's divisor is rejected, so neighbouring rounds
                // differ.
                TempDivisorNumber = Random.Range(1, 10);
                if (i == 0)
                {
                    m_DivisorNumbers[i] = TempDivisorNumber;
                    Flage1 = false;
                }
                else if (i > 0 && m_DivisorNumbers[i - 1] != TempDivisorNumber)
                {
                    m_DivisorNumbers[i] = TempDivisorNumber;
                    Flage1 = false;
                }
            }

            Flage2 = true;
            while (Flage2)
            {// 1- 10 的 随机商 且不与除数相同
                // Quotients are also 1 to 9 and must differ from this round's divisor and from the
                // previous round's quotient; at most two values are excluded, so the loop always
                // finds one.
                TempQuotientNumber = Random.Range(1, 10);
                if (TempQuotientNumber != m_DivisorNumbers[i])
                {
                    if (i == 0)
                    {
                        m_QuotientNumbers[i] = TempQuotientNumber;
                        Flage2 = false;
                    }
                    else if (i > 0 && m_QuotientNumbers[i - 1] != TempQuotientNumber)
                    {
                        m_QuotientNumbers[i] = TempQuotientNumber;
                        Flage2 = false;
                    }

                }
            }

            // Because divisor and quotient never match, dividends range from 2 (1 × 2) to 72 (9 ×
            // 8); e.g. divisor 3 and quotient 4 give 12.
            m_DividendNumbers[i] = m_DivisorNumbers[i] * m_QuotientNumbers[i];

            m_SelectButtonTexts[i] = new List<string>();
            // The list is stored in m_SelectButtonTexts before it is filled, because ErrorText
            // reads that same entry to avoid repeating an option already added.
            InitSelectButtonText(m_SelectButtonTexts[i], m_LevelTypes[i], i);

            m_SelectButtonNumbers[i] = new List<int>();
            // Rejection sampling builds a permutation of 0 to 3: a draw already in the list is
            // discarded, so the loop ends once all four indices are present, e.g. 2, 0, 3, 1.
            while (m_SelectButtonNumbers[i].Count < m_SelectButtonCount)
            {
                int temp = Random.Range(0, m_SelectButtonCount);
                if (m_SelectButtonNumbers[i].Count == 0)
                {
                    m_SelectButtonNumbers[i].Add(temp);
                }
                else
                {
                    bool Flage = false;
                    for (int j = 0; j < m_SelectButtonNumbers[i].Count; j++)
                    {
                        if (temp == m_SelectButtonNumbers[i][j])
                        {
                            Flage = true;
                        }
                    }

                    if (Flage == false)
                    {
                        m_SelectButtonNumbers[i].Add(temp);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds the correct answer first and then three wrong options. Which operand is the answer
    /// depends on the type, and type 3 uses the pair dividend÷divisor written with no spaces.
    /// </summary>
    private void InitSelectButtonText(List<string> Ist, int Type, int Index)    //初始化步骤目标字符
    {
        switch (Type)
        {
            case 0:
                Ist.Add(m_QuotientNumbers[Index].ToString());
                Ist.Add(ErrorText(Type, Index));
                Ist.Add(ErrorText(Type, Index));
                Ist.Add(ErrorText(Type, Index));
                break;
            case 1:
                Ist.Add(m_DivisorNumbers[Index].ToString());
                Ist.Add(ErrorText(Type, Index));
                Ist.Add(ErrorText(Type, Index));
                Ist.Add(ErrorText(Type, Index));
                break;
            case 2:
                Ist.Add(m_DividendNumbers[Index].ToString());
                Ist.Add(ErrorText(Type, Index));
                Ist.Add(ErrorText(Type, Index));
                Ist.Add(ErrorText(Type, Index));
                break;
            case 3:
                Ist.Add(m_DividendNumbers[Index] + "÷" + m_DivisorNumbers[Index]);
                Ist.Add(ErrorText(Type, Index));
                Ist.Add(ErrorText(Type, Index));
                Ist.Add(ErrorText(Type, Index));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Draws a wrong option for round Index by rejection. The candidate must differ from the
    /// correct value and from every text already in that round's list, which is the list
    /// InitSelectButtonText is filling, so the four options come out distinct. Types 0 and 1 draw
    /// from 1 to 9, type 2 from 10 to 81, and type 3 a pair from those two ranges.
    /// </summary>
    private string ErrorText(int Type, int Index)    //形成错误数
    {
        string Num = string.Empty;
        int DividendNum = 0;
        int DivisorNum = 0;
        int QuotientNum = 0;

        bool Flage = false;

        switch (Type)
        {
            case 0:
                Flage = true;
                while (Flage)
                {
                    // Eight values remain once the right quotient is excluded, and earlier wrong
                    // options take at most two of them, so the loop always ends.
                    QuotientNum = Random.Range(1, 10);
                    bool Flage1 = false;
                    if (QuotientNum != m_QuotientNumbers[Index])
                    {
                        for (int i = 0; i < m_SelectButtonTexts[Index].Count; i++)
                        {
                            if (QuotientNum.ToString() == m_SelectButtonTexts[Index][i])
                            {
                                Flage1 = true;
                            }
                        }


                        if (Flage1 == false)
                        {
                            Num = QuotientNum.ToString();
                            Flage = false;
                        }
                    }
                }
                break;
            case 1:
                Flage = true;
                while (Flage)
                {
                    DivisorNum = Random.Range(1, 10);
                    bool Flage1 = false;
                    if (DivisorNum != m_DivisorNumbers[Index])
                    {
                        for (int i = 0; i < m_SelectButtonTexts[Index].Count; i++)
                        {
                            if (DivisorNum.ToString() == m_SelectButtonTexts[Index][i])
                            {
                                Flage1 = true;
                            }
                        }

                        if (Flage1 == false)
                        {
                            Flage = false;
                            Num = DivisorNum.ToString();
                        }
                    }
                }
                break;
            case 2:
                Flage = true;
                while (Flage)
                {
                    // Wrong dividends come from 10 to 81, so when the correct dividend is below 10
                    // no draw can equal it.
                    DividendNum = Random.Range(10, 82);
                    bool Flage1 = false;
                    if (DividendNum != m_DividendNumbers[Index])
                    {
                        for (int i = 0; i < m_SelectButtonTexts[Index].Count; i++)
                        {
                            if (DividendNum.ToString() == m_SelectButtonTexts[Index][i])
                            {
                                Flage1 = true;
                            }
                        }

                        if (Flage1 == false)
                        {
                            Flage = false;
                            Num = DividendNum.ToString();
                        }
                    }
                }
                break;
            case 3:
                Flage = true;
                while (Flage)
                {
                    DividendNum = Random.Range(10, 82);
                    DivisorNum = Random.Range(1, 10);
                    bool Flage1 = false;
                    // A wrong "dividend÷divisor" option is accepted only if its quotient differs.
                    // With target 12÷3 (quotient 4), 16÷3 and 12÷4 are accepted, while 36÷9 is
                    // refused because it also gives 4.
                    if ((float)DividendNum / (float)DivisorNum != (float)m_DividendNumbers[Index] / (float)m_DivisorNumbers[Index])
                    {
                        for (int i = 0; i < m_SelectButtonTexts[Index].Count; i++)
                        {
                            // Compares in the same dividend÷divisor text form used in the list, so
                            // only an exact repeat of the pair is refused.
                            if ((DividendNum + "÷" + DivisorNum) == m_SelectButtonTexts[Index][i])
                            {
                                Flage1 = true;
                            }
                        }

                        if (Flage1 == false)
                        {
                            Flage = false;
                            Num = DividendNum + "÷" + DivisorNum;
                        }
                    }
                }
                break;
            default:
                break;
        }
        return Num;
    }

    /// <summary>
    /// Finds the five anchor dots under FunctionGot on the first build and repositions them on
    /// every build; later builds reuse the cached references.
    /// </summary>
    private void InitPritAndAllDot()
    {

        if (m_currentTest == 0)
        {
            m_HeadlineGoalDot = m_FunctionGot.transform.Find("HeadlineGoalDot").gameObject;
            m_ShelfGoalDot = m_FunctionGot.transform.Find("ShelfGoalDot").gameObject;
            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_EquationGoalDot = m_FunctionGot.transform.Find("EquationGoalDot").gameObject;
            m_PlatformGoalDot = m_FunctionGot.transform.Find("PlatformGoalDot").gameObject;
        }
        m_ShelfGoalDot.transform.localPosition = new Vector3(0, 2.5f, 0);

        m_HeadlineGoalDot.transform.localPosition = new Vector3(0, 3f, 0);

        m_SelectButtonGoalDot.transform.localPosition = new Vector3(0, 1.5f, 0);

        // Sinks the platform 0.1 into the ground: its centre sits one platform half-height above
        // the ground's top edge, less 0.1. With the ground top at -4 and a half-height of 0.5, the
        // dot goes to -3.6.
        m_PlatformGoalDot.transform.localPosition = new Vector3(0, m_Ground.GetComponent<SpriteRenderer>().bounds.max.y + m_PlatformPrefab.GetComponent<SpriteRenderer>().bounds.extents.y - 0.1f, 0);

        // The equation line sits 0.3 above the platform's top edge; continuing the example, -3.6 +
        // 0.5 + 0.3 = -2.8.
        m_EquationGoalDot.transform.localPosition = new Vector3(0, m_PlatformGoalDot.transform.position.y + m_PlatformPrefab.GetComponent<SpriteRenderer>().bounds.extents.y + 0.3f, 0);
    }

    /// <summary>
    /// Builds a round's scene for m_currentTest. The order matters: the dots are placed before
    /// anything copies their positions, and InitGroup creates the parents that InitSelectButton and
    /// InitEqualTarget attach to.
    /// </summary>
    protected override void BuildSectionUI()
    {
        InitPlayer();
        InitPritAndAllDot();
        InitGroup();
        InitHeadline();
        InitShelf();
        InitSelectButton();
        InitPlatform();
        InitEqualTarget();
        
    }

    /// <summary>
    /// Hides the player while the puzzle runs, since Finish shows it again. The player is placed at
    /// x = -8 with its centre one half-height above the ground's centre.
    /// </summary>
    private void InitPlayer()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        p_player.transform.position = new Vector3(-8f, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
        
    }

    /// <summary>
    /// Creates fresh group parents at the origin each round, because ClearALLTarget destroys the
    /// previous ones.
    /// </summary>
    private void InitGroup()
    {
        m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        m_SelectButtonGroup.transform.position = Vector3.zero;

        m_TextGroup = new GameObject("TextGroup");
        m_TextGroup.transform.position = Vector3.zero;
    }

    private void InitHeadline()
    {
        m_Headline = Object.Instantiate(m_HeadlinePrefab);
        m_Headline.name = "Headline";
        m_Headline.transform.position = m_HeadlineGoalDot.transform.position;
        m_Headline.transform.localScale = Vector3.one;


        GameObject Cover = new GameObject();
        // Builds a cover for the round's type on the headline dot, then parents it to the headline
        // so that destroying the headline also removes it.
        InitCover(ref Cover, m_LevelTypes[m_currentTest], m_HeadlineGoalDot);
        Cover.transform.parent = m_Headline.transform;
        // Moves the cover left by half the headline text's width, half the cover's Target width
        // and 0.2, so the two sit side by side with a 0.2 gap when both start centred on the dot.
        Cover.transform.position = Cover.transform.position + new Vector3(-m_Headline.transform.Find("Text").GetComponent<Renderer>().bounds.extents.x - Cover.transform.Find("Target").GetComponent<Renderer>().bounds.extents.x - 0.2f, 0, 0);
        Cover.transform.Find("Target").localScale = Vector3.one;
    }

    private void InitShelf()
    {
        m_Shelf = Object.Instantiate(m_ShelfPrefab);
        m_Shelf.name = "Shelf";
        m_Shelf.transform.position = m_ShelfGoalDot.transform.position;
        m_Shelf.transform.localScale = new Vector3(1f, 1f, 1f);

    }

    private void InitSelectButton()
    {
        for (int i = 0; i < m_SelectButtonCount; i++)
        {
            m_SelectButton = Object.Instantiate(m_SelectButtonPrefab);
            // Buttons are named by their index; the mouse handlers recognise them by their
            // parent's name, not by this one.
            m_SelectButton.name = i.ToString();
            m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
            // Every button starts on the same spot, and CentreArrangeTarget then spreads them,
            // which relies on all of them sharing one starting x.
            m_SelectButton.transform.localPosition = m_SelectButtonGoalDot.transform.position;
            // Button i shows the text picked by the round's shuffle, so the correct answer, entry
            // 0, ends up on whichever button holds index 0.
            m_SelectButton.transform.Find("Text").GetComponent<TextMesh>().text = m_SelectButtonTexts[m_currentTest][m_SelectButtonNumbers[m_currentTest][i]];

            m_SelectButton.AddComponent<OnMouseAction>();
            m_SelectButtonIst.Add(m_SelectButton);
        }

        // With four buttons 3.5 apart around x = 0, they land at -5.25, -1.75, 1.75 and 5.25.
        CentreArrangeTarget(m_SelectButtonIst, 3.5f, false, ArrangeType.CentreArrangeHorizontal);

    }

    private void InitPlatform()
    {
        m_Platform = Object.Instantiate(m_PlatformPrefab);
        m_Platform.name = "Platform";
        m_Platform.transform.position = m_PlatformGoalDot.transform.position;
        m_Platform.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    private void InitEqualTarget()
    {
        // Each call overwrites m_Text; the list, not m_Text, keeps the references.
        InitTargetText(ref m_Text, Vector3.zero, m_DividendNumbers[m_currentTest].ToString(), m_InitialTextColor, m_CurrentTextSize);
        m_EquationTargetIst.Add(m_Text);
        InitTargetText(ref m_Text, Vector3.zero, "÷", m_InitialTextColor, m_CurrentTextSize);
        m_EquationTargetIst.Add(m_Text);
        InitTargetText(ref m_Text, Vector3.zero, m_DivisorNumbers[m_currentTest].ToString(), m_InitialTextColor, m_CurrentTextSize);
        m_EquationTargetIst.Add(m_Text);
        InitTargetText(ref m_Text, Vector3.zero, "=", m_InitialTextColor, m_CurrentTextSize);
        m_EquationTargetIst.Add(m_Text);
        InitTargetText(ref m_Text, Vector3.zero, m_QuotientNumbers[m_currentTest].ToString(), m_InitialTextColor, m_CurrentTextSize);
        m_EquationTargetIst.Add(m_Text);

        // Pads the unknown with spaces so its slot is wider, and records the answer in the exact
        // form of the correct button text. For type 3 the dividend and divisor are padded on their
        // outer sides, because that cover is centred on the ÷ between them.
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                m_EquationTargetIst[4].GetComponent<TextMesh>().text = " " + m_QuotientNumbers[m_currentTest] + " ";
                m_buttonInitialText = m_QuotientNumbers[m_currentTest].ToString();
                break;
            case 1:
                m_EquationTargetIst[2].GetComponent<TextMesh>().text = " " + m_DivisorNumbers[m_currentTest] + " ";
                m_buttonInitialText = m_DivisorNumbers[m_currentTest].ToString();
                break;
            case 2:
                m_EquationTargetIst[0].GetComponent<TextMesh>().text = " " + m_DividendNumbers[m_currentTest] + " ";
                m_buttonInitialText = m_DividendNumbers[m_currentTest].ToString();
                break;
            case 3:
                m_EquationTargetIst[0].GetComponent<TextMesh>().text = " " + m_DividendNumbers[m_currentTest];
                m_EquationTargetIst[2].GetComponent<TextMesh>().text = m_DivisorNumbers[m_currentTest] + " ";
                m_buttonInitialText = m_DividendNumbers[m_currentTest] + "÷" + m_DivisorNumbers[m_currentTest];
                break;
            default:
                break;
        }

        // Centres the line on the equation dot: the first text's centre goes to dot x - total / 2
        // + its own half-width, and ArrangeText chains the rest. Widths 1.0, 0.5, 0.6, 0.5 and 0.8
        // total 3.4, so the first centre is at -1.2 and the line spans -1.7 to 1.7.
        float StringLen = StringLength(m_EquationTargetIst);
        for (int i = 0; i < m_EquationTargetIst.Count; i++)
        {
            // All five texts start at the first text's spot; ArrangeText then moves every one
            // except index 0.
            m_EquationTargetIst[i].transform.position = new Vector3(m_EquationGoalDot.transform.position.x - StringLen / 2 + m_EquationTargetIst[0].GetComponent<Renderer>().bounds.extents.x, m_EquationGoalDot.transform.position.y, m_EquationGoalDot.transform.position.z);
        }
        ArrangeText(m_EquationTargetIst);

        // The cover goes on the hidden slot; for type 3 it is placed on the ÷ sign at index 1 and
        // uses the larger cover prefab.
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                InitCover(ref m_Cover, 0, m_EquationTargetIst[4]);
                break;
            case 1:
                InitCover(ref m_Cover, 1, m_EquationTargetIst[2]);
                break;
            case 2:
                InitCover(ref m_Cover, 2, m_EquationTargetIst[0]);
                break;
            case 3:
                InitCover(ref m_Cover, 3, m_EquationTargetIst[1]);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Instantiates the single cover for types 0 to 2 and the larger one for type 3, places it at
    /// Pos (0.2 higher for type 3), and returns it through the ref parameter; for any other type
    /// Obj is left unchanged.
    /// </summary>
    private void InitCover(ref GameObject Obj, int Type, GameObject Pos)
    {
        switch (Type)
        {
            case 0:
                Obj = Object.Instantiate(m_SingleCoverPrefab);
                Obj.name = "Cover";
                Obj.transform.position = Pos.transform.position;

                break;
            case 1:
                Obj = Object.Instantiate(m_SingleCoverPrefab);
                Obj.name = "Cover";
                Obj.transform.position = Pos.transform.position;

                break;
            case 2:
                Obj = Object.Instantiate(m_SingleCoverPrefab);
                Obj.name = "Cover";
                Obj.transform.position = Pos.transform.position;

                break;
            case 3:
                Obj = Object.Instantiate(m_MoreCoverPrefab);
                Obj.name = "Cover";
                Obj.transform.position = Pos.transform.position + new Vector3(0, 0.2f, 0);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sums the rendered widths of the objects, so an empty list gives 0.
    /// </summary>
    private float StringLength(List<GameObject> Ist)    //计算字符串长度。
    {
        float LengthNum = 0;
        for (int i = 0; i < Ist.Count; i++)
        {
            LengthNum = LengthNum + Ist[i].GetComponent<Renderer>().bounds.size.x;
        }

        return LengthNum;
    }

    /// <summary>
    /// Creates a text from m_TextPrefab under m_TextGroup and returns it through the ref parameter,
    /// so it must run after InitGroup, and the text is destroyed along with the group.
    /// </summary>
    private void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, Color32 color, int FontSize)
    {//在text画布上放置有文字的Prefab
        TextTarget = Object.Instantiate(m_TextPrefab);

        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.GetComponent<TextMesh>().color = color;
        TextTarget.GetComponent<TextMesh>().fontSize = FontSize;
    }

    /// <summary>
    /// Places each text so its left edge touches the previous one's right edge: centre = previous
    /// centre + both half-widths. After a 1.0-wide text at -1.2, a 0.5-wide one goes to -1.2 + 0.5
    /// + 0.25 = -0.45. Local and world positions agree here because the TextGroup sits at the
    /// origin with identity scale.
    /// </summary>
    private void ArrangeText(List<GameObject> Ist)    //安排字符串排列，参考值为前一字符的X轴和该字符X轴
    {
        for (int i = 1; i < Ist.Count; i++)
        {
            float TempDis = Ist[i - 1].GetComponent<Renderer>().bounds.extents.x + Ist[i].GetComponent<Renderer>().bounds.extents.x;
            Ist[i].transform.localPosition = Ist[i - 1].transform.localPosition + TempDis * new Vector3(1, 0, 0);
        }
    }

    /// <summary>
    /// Lays objects left to right at ObjdistanceX spacing from the first one's position, adding
    /// GroupObjdistanceX before each index that is a multiple of SeveralGroup; with SeveralGroup 3,
    /// indices 3 and 6 get the extra gap. SeveralGroup must be nonzero, since the integer division
    /// throws otherwise.
    /// </summary>
    private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)    //整列排序
    {
        if (Ist.Count > 0)
        {
            
            for (int i = 1; i < Ist.Count; i++)
            {
                // Because of integer division, i / SeveralGroup * SeveralGroup equals i only when
                // i is a multiple of SeveralGroup, e.g. 7 / 3 * 3 = 6.
                if (i == i / SeveralGroup * SeveralGroup && i > 1)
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

    /// <summary>
    /// Spreads objects that share one position into a row or column centred on that position,
    /// either at once or with a one-second linear iTween move. An even count shifts the middle pair
    /// by half a spacing and each further object by one more spacing; an odd count keeps the middle
    /// object and shifts the others by whole spacings. A single object is left alone, and an empty
    /// list only logs an error.
    /// </summary>
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)    //居中排列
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
                            // Left half of the even case: walks left from the middle, moving index
                            // Count / 2 - 1 by half a spacing and each earlier index by one more.
                            // With four items and spacing 3.5, index 1 moves by -1.75 and index 0
                            // by -5.25.
                            float NumSubstractTheNumOfM = Objdistance / 2;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                #region
                                if (i == Ist.Count / 2 - 1)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash(
                                            "x", Ist[Ist.Count / 2 - 1].transform.position.x - NumSubstractTheNumOfM, "time", 1, "easeType", iTween.EaseType.linear));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - NumSubstractTheNumOfM, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    }
                                    NumSubstractTheNumOfM = NumSubstractTheNumOfM + Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash(
                                        "x", Ist[i].transform.position.x - NumSubstractTheNumOfM, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - NumSubstractTheNumOfM, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    
                                    NumSubstractTheNumOfM = NumSubstractTheNumOfM + Objdistance;
                                }
                                #endregion
                            }

                            // The right half mirrors it from index Count / 2: with four items,
                            // index 2 moves by +1.75 and index 3 by +5.25.
                            float NumPlusTheNumOfM = Objdistance / 2;
                            for (int i = Ist.Count / 2; i < Ist.Count; i++)
                            {
                                #region
                                if (i == Ist.Count / 2)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash(
                                         "x", Ist[Ist.Count / 2].transform.position.x + NumPlusTheNumOfM, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + NumPlusTheNumOfM, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                    }
                                    

                                    NumPlusTheNumOfM = NumPlusTheNumOfM + Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash(
                                        "x", Ist[i].transform.position.x + NumPlusTheNumOfM, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + NumPlusTheNumOfM, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    
                                    NumPlusTheNumOfM = NumPlusTheNumOfM + Objdistance;
                                }

                                #endregion
                            }

                        }
                        else
                        {
                            // Odd case: the middle index Count / 2 is never visited, so it stays
                            // put; with three items and spacing 2, index 0 moves by -2 and index 2
                            // by +2.
                            float NumSubstractTheNumOfM = Objdistance;
                           
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                #region
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash(
                                    "x", transform.position.x - NumSubstractTheNumOfM, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - NumSubstractTheNumOfM, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                
                                NumSubstractTheNumOfM = NumSubstractTheNumOfM + Objdistance;
                                #endregion
                            }

                            float NumPlusTheNumOfM = Objdistance;
                            for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                            {
                                #region
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash(
                                    "x", transform.position.x + NumPlusTheNumOfM, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + NumPlusTheNumOfM, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }

                                NumPlusTheNumOfM = NumPlusTheNumOfM + Objdistance;
                                #endregion
                            }

                        }
                    }
                    break;
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    else
                    {
                        if (Ist.Count % 2 == 0)
                        {
                            // The vertical variant applies the same offsets to y, moving lower
                            // indices down and higher indices up.
                            float NumSubstractTheNumOfM = Objdistance / 2;
                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                #region
                                if (i == Ist.Count / 2 - 1)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash(
                                        "y", Ist[Ist.Count / 2 - 1].transform.position.y - NumSubstractTheNumOfM, "time", 1, "easeType", iTween.EaseType.linear));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - NumSubstractTheNumOfM, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    }
                                    NumSubstractTheNumOfM = NumSubstractTheNumOfM + Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash(
                                        "y", Ist[i].transform.position.y - NumSubstractTheNumOfM, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - NumSubstractTheNumOfM, Ist[i].transform.position.z);
                                    }
                                    NumSubstractTheNumOfM = NumSubstractTheNumOfM + Objdistance;
                                }
                                #endregion
                            }

                            float NumPlusTheNumOfM = Objdistance / 2;
                            for (int i = Ist.Count / 2; i < Ist.Count; i++)
                            {
                                #region
                                if (i == Ist.Count / 2)
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash(
                                        "y", Ist[Ist.Count / 2].transform.position.y + NumPlusTheNumOfM, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + NumPlusTheNumOfM, Ist[Ist.Count / 2].transform.position.z);
                                    }
                                    
                                    NumPlusTheNumOfM = NumPlusTheNumOfM + Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash(
                                        "y", Ist[i].transform.position.y + NumPlusTheNumOfM, "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + NumPlusTheNumOfM, Ist[i].transform.position.z);
                                    }
                                    
                                    NumPlusTheNumOfM = NumPlusTheNumOfM + Objdistance;
                                }

                                #endregion
                            }

                        }
                        else
                        {
                            float NumSubstractTheNumOfM = Objdistance;

                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                #region
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash(
                                    "y", transform.position.y - NumSubstractTheNumOfM, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - NumSubstractTheNumOfM, Ist[i].transform.position.z);
                                }
                                
                                NumSubstractTheNumOfM = NumSubstractTheNumOfM + Objdistance;
                                #endregion
                            }

                            float NumPlusTheNumOfM = Objdistance;
                            for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                            {
                                #region
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash(
                                    "y", transform.position.y + NumPlusTheNumOfM, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + NumPlusTheNumOfM, Ist[i].transform.position.z);
                                }

                                NumPlusTheNumOfM = NumPlusTheNumOfM + Objdistance;
                                #endregion
                            }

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
    /// Ignored while an answer animation runs. It rebuilds the current round without advancing
    /// m_currentTest, so the same numbers come back.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    /// <summary>
    /// Tablet handling: a press highlights a select button and remembers it, leaving that button
    /// clears the memory, and a release commits the choice only if the memory is still set. Events
    /// from the confirm button change nothing here.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                break;
            case "exit":
                // m_buttonName still holds the last sender other than the confirm button, so the
                // parent-name check refers to that button.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsClickButton == m_buttonName)
                {
                    m_IsClickButton = null;
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                }
                break;
            case "down":
                if (sender == p_iOSConfirmButton)
                { }
                else if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                {
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    m_IsClickButton = m_buttonName;
                }
                break;
            case "up":
                // Commits the choice with the same steps as the desktop press: lock input, read
                // the label, flip the other buttons, and spawn the flying text one second later.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsClickButton)
                {
                    m_IsClickButton = null;
                    m_duringAnimation = true;
                    m_buttonSelectText = m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text;
                    TurnUnnecessaryTarget();
                    Invoke("ProduceSelectText", 1f);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Entry point for every mouse event. The order matters: the animation lock is checked first,
    /// p_blocked only after the base call, and then redo, status bar children and select buttons
    /// are handled in turn. On desktop a press commits a choice at once, while tablets go through
    /// iOSMouseActions.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)    //鼠标动作部分
    {
        if (m_duringAnimation) return;                //增加鼠标动作锁
        base.MouseActions(sender, eventString);
        if (p_blocked) return;                        //如果已经锁定了鼠标动作，则返回空
        if (sender == p_redo && eventString == "down") RedoCurrentTest();
        // Events from status bar children stop here, after the base call and the redo check.
        if (sender.transform.parent == p_statusBar.transform)
            return;
        // The confirm button does not replace m_buttonName, so the tablet handler still knows
        // which select button was last touched.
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
                    // Only objects under SelectButtonGroup count as select buttons, and their
                    // Enter child serves as the hover highlight.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                    }
                    break;
                case "down":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        // Locks input until NewTest, so a second press cannot start another chain.
                        m_duringAnimation = true;
                        m_buttonSelectText = m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text;
                        TurnUnnecessaryTarget();
                        Invoke("ProduceSelectText", 1f);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Turns each other button 90° about y in 0.5 s, and on completion AnginTurnUnnecessary swaps
    /// its face and turns it back, which makes a card flip. The chosen button keeps its highlight
    /// while its label fades to 40% opacity, and the cover shows its Fill child while fading its
    /// Target child out over one second.
    /// </summary>
    private void TurnUnnecessaryTarget()
    {
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            if (m_SelectButtonIst[i] != m_buttonName)
            {
                iTween.RotateAdd(m_SelectButtonIst[i], iTween.Hash(
                "y", -90, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "AnginTurnUnnecessary", "oncompleteparams", m_SelectButtonIst[i], "oncompletetarget", this.gameObject));
            }
            else
            {
                m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                iTween.ColorTo(m_buttonName.transform.Find("Text").gameObject, iTween.Hash("a", 0.4f, "time", 1, "easetype", iTween.EaseType.linear));
            }
        }
        m_Cover.transform.Find("Fill").gameObject.SetActive(true);
        iTween.ColorTo(m_Cover.transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Called by iTween with the button as its parameter once the button is edge-on. It hides the
    /// label and the idle face, shows End, and rotates back by 90° so the net rotation is zero.
    /// </summary>
    private void AnginTurnUnnecessary(GameObject obj)
    {
        obj.transform.Find("Idle").gameObject.SetActive(false);
        obj.transform.Find("Text").gameObject.SetActive(false);
        obj.transform.Find("End").gameObject.SetActive(true);
        iTween.RotateAdd(obj, iTween.Hash(
                "y", 90, "time", 0.5f, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Runs one second after the press: it creates a size-50 copy of the chosen label at the
    /// button's text position, and MoveText follows half a second later.
    /// </summary>
    private void ProduceSelectText()
    {
        Vector3 m_fromPos = m_buttonName.transform.Find("Text").position;
        InitTargetText(ref m_ClickSelectText, m_fromPos, m_buttonSelectText, m_InitialTextColor, 50);
        Invoke("MoveText", 0.5f);
    }

    /// <summary>
    /// Picks the blank's position by type, then flies the copy to 0.6 above it while scaling it to
    /// 1.4, both over one second after a 0.5 s delay. The completion of the scale tween calls
    /// JudgeResult.
    /// </summary>
    private void MoveText()
    {
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                m_TempMovePos = m_EquationTargetIst[4].transform.position;
                break;
            case 1:
                m_TempMovePos = m_EquationTargetIst[2].transform.position;
                break;
            case 2:
                m_TempMovePos = m_EquationTargetIst[0].transform.position;
                break;
            case 3:
                // For type 3 the target is the middle of dividend, ÷ and divisor: from the
                // dividend's centre, add half their summed width and subtract the dividend's
                // half-width. Widths 1.0, 0.4 and 0.6 give 1.0 - 0.5 = 0.5 to the right of the
                // dividend's centre.
                m_TempMovePos = m_EquationTargetIst[0].transform.position + new Vector3((m_EquationTargetIst[0].GetComponent<Renderer>().bounds.size.x + m_EquationTargetIst[1].GetComponent<Renderer>().bounds.size.x + m_EquationTargetIst[2].GetComponent<Renderer>().bounds.size.x) / 2 - m_EquationTargetIst[0].GetComponent<Renderer>().bounds.extents.x, 0, 0);
                break;
            default:
                break;
        }

        // Timing from the press: the text appears at 1 s, its flight starts at 2 s (a 0.5 s Invoke
        // plus a 0.5 s delay), and JudgeResult runs at 3 s.
        iTween.MoveTo(m_ClickSelectText, iTween.Hash(
                "position", m_TempMovePos + new Vector3(0, 0.6f, 0), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(m_ClickSelectText, iTween.Hash(
                "scale", new Vector3(1.4f, 1.4f, 1.4f), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeResult", "oncompletetarget", this.gameObject));

    }

    /// <summary>
    /// Compares the chosen label with the stored answer as strings. A match fades the cover fill
    /// and, after one second, drops the text 0.6 into the blank before calling ProduceResultEqual.
    /// A mismatch turns the text red and drops it toward the ground before calling InvokeFinish.
    /// </summary>
    private void JudgeResult()
    {
      
        bool Flage = m_buttonInitialText == m_buttonSelectText;
        if (Flage)
        {

            m_currentTestIsCorrect = true;
            iTween.ColorTo(m_Cover.transform.Find("Fill").gameObject, iTween.Hash("a", 0, "time", 1, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_ClickSelectText, iTween.Hash(
                  "position", m_TempMovePos, "time", 0.5f, "delay", 1, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceResultEqual", "oncompletetarget", this.gameObject));

            
        }
        else
        {

            m_currentTestIsCorrect = false;
            m_ClickSelectText.GetComponent<TextMesh>().color = m_ErrorTextColor;
            // Font size 50 becomes 0.5, so the red text stops 0.25 above the ground's centre line.
            float OriginalNum = m_ClickSelectText.GetComponent<TextMesh>().fontSize / 100f;
            iTween.MoveTo(m_ClickSelectText, iTween.Hash(
                  "y", m_Ground.transform.position.y + OriginalNum / 2, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
        }
    }

    /// <summary>
    /// Shows the multiplication check quotient × divisor = dividend at size 90, centred 1.5 above
    /// the question. The question fades to 40% while the result fades in, and the three numbers fly
    /// in from their places in the question one second apart; the completion of the last one calls
    /// End.
    /// </summary>
    private void ProduceResultEqual()
    {
        m_ClickSelectText.SetActive(false);


        InitTargetText(ref m_Text, Vector3.zero, m_QuotientNumbers[m_currentTest].ToString(), m_InitialTextColor, 90);
        m_ResultEquationTargetIst.Add(m_Text);
        InitTargetText(ref m_Text, Vector3.zero, "×", m_InitialTextColor, 90);
        m_ResultEquationTargetIst.Add(m_Text);
        InitTargetText(ref m_Text, Vector3.zero, m_DivisorNumbers[m_currentTest].ToString(), m_InitialTextColor, 90);
        m_ResultEquationTargetIst.Add(m_Text);
        InitTargetText(ref m_Text, Vector3.zero, "=", m_InitialTextColor, 90);
        m_ResultEquationTargetIst.Add(m_Text);
        InitTargetText(ref m_Text, Vector3.zero, m_DividendNumbers[m_currentTest].ToString(), m_InitialTextColor, 90);
        m_ResultEquationTargetIst.Add(m_Text);

        float ResultStringLen = StringLength(m_ResultEquationTargetIst);

        for (int i = 0; i < m_ResultEquationTargetIst.Count; i++)
        {
            m_ResultEquationTargetIst[i].transform.position = new Vector3(m_EquationGoalDot.transform.position.x - ResultStringLen / 2 + m_ResultEquationTargetIst[0].GetComponent<Renderer>().bounds.extents.x, m_EquationGoalDot.transform.position.y + 1.5f, m_EquationGoalDot.transform.position.z);
        }
        ArrangeText(m_ResultEquationTargetIst);

        // Both lists hold five texts, so one index walks the question and the result together.
        for (int i = 0; i < m_ResultEquationTargetIst.Count; i++)
        {
            iTween.ColorTo(m_EquationTargetIst[i], iTween.Hash("a", 0.4f, "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));
            iTween.ColorFrom(m_ResultEquationTargetIst[i], iTween.Hash("a", 0, "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));
        }

        // An extra text is created only as a measure: its half-width offsets the points where the
        // divisor and dividend start their flights. For type 3 it holds a space; otherwise it is
        // empty.
        if (m_LevelTypes[m_currentTest] == 3)
        {
            InitTargetText(ref m_Text, Vector3.zero, " ", m_InitialTextColor, 90);
        }
        else
        {
            InitTargetText(ref m_Text, Vector3.zero, string.Empty, m_InitialTextColor, 90);
        }

        // The flights start at 0.5 s, 1.5 s and 2.5 s, so the quotient, divisor and dividend
        // arrive one after another.
        iTween.MoveFrom(m_ResultEquationTargetIst[0], iTween.Hash(
                    "position", m_EquationTargetIst[4].transform.position, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        // 0.7777778 is 70 / 90, the question size over the result size, so each number starts at
        // the size it had in the question.
        iTween.ScaleFrom(m_ResultEquationTargetIst[0], iTween.Hash(
                "scale", new Vector3(0.7777778f, 0.7777778f, 0.7777778f), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveFrom(m_ResultEquationTargetIst[2], iTween.Hash(
            "position", m_EquationTargetIst[2].transform.position - new Vector3(m_Text.GetComponent<Renderer>().bounds.extents.x, 0, 0), "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleFrom(m_ResultEquationTargetIst[2], iTween.Hash(
                "scale", new Vector3(0.7777778f, 0.7777778f, 0.7777778f), "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveFrom(m_ResultEquationTargetIst[4], iTween.Hash(
            "position", m_EquationTargetIst[0].transform.position + new Vector3(m_Text.GetComponent<Renderer>().bounds.extents.x, 0, 0), "time", 1, "delay", 2.5f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "End", "oncompletetarget", this.gameObject));
        iTween.ScaleFrom(m_ResultEquationTargetIst[4], iTween.Hash(
                "scale", new Vector3(0.7777778f, 0.7777778f, 0.7777778f), "time", 1, "delay", 2.5f, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Raises the result line by one unit and fades it to 40%, then calls InvokeFinish after 1.5 s,
    /// which waits a further 0.5 s before Finish.
    /// </summary>
    private void End()
    {
        for (int i = 0; i < m_ResultEquationTargetIst.Count; i++)
        {
            iTween.MoveBy(m_ResultEquationTargetIst[i], iTween.Hash("y", 1, "time", 1, "delay", 0.5, "easetype", iTween.EaseType.linear));
            iTween.ColorTo(m_ResultEquationTargetIst[i], iTween.Hash("a", 0.4f, "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));
        }

        Invoke("InvokeFinish", 1.5f);
    }

    /// <summary>
    /// The last step shared by both outcomes; it gives the animations half a second before Finish.
    /// </summary>
    private void InvokeFinish()
    {
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// Shows the player again and reports the round to the status bar. Only a correct answer
    /// advances m_currentTest and passes progress m_currentTest / m_maxTest, e.g. 3/7 ≈ 0.43 after
    /// the third round; otherwise the beacon is shown beside the dropped text.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float currentProgress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(currentProgress);
        }
        else
        {
            UpdatePlayerOnSuccess();
            // FailedEffect places the beacon at the left edge of the red text, which still sits
            // where JudgeResult dropped it.
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }
    

    private void FailedEffect()
    {
        // Reads m_ClickSelectText, so it needs a choice to have produced that text first.
        p_beaconMiddle.transform.position = m_ClickSelectText.transform.position - new Vector3(m_ClickSelectText.GetComponent<Renderer>().bounds.extents.x, 0, 0);
    }

    /// <summary>
    /// Destroys a round's objects. Destroying the two groups also removes every button and text
    /// under them, and the headline takes its cover with it. The lists are cleared because
    /// InitEqualTarget and the animations index them from 0 and would otherwise reach objects from
    /// the previous round; Object.Destroy itself takes effect at the end of the frame.
    /// </summary>
    private void ClearALLTarget()
    {
        if (m_Text != null)
        {
            Object.Destroy(m_Text);
        }
        if (m_Headline != null)
        {
            Object.Destroy(m_Headline);
        }
        if (m_Cover != null)
        {
            Object.Destroy(m_Cover);
        }
        if (m_Platform != null)
        {
            Object.Destroy(m_Platform);
        }
        if (m_Shelf != null)
        {
            Object.Destroy(m_Shelf);
        }
        if (m_SelectButtonGroup != null)
        {
            Object.Destroy(m_SelectButtonGroup);
        }
        if (m_TextGroup != null)
        {
            Object.Destroy(m_TextGroup);
        }

        m_EquationTargetIst.Clear();
        m_ResultEquationTargetIst.Clear();
        m_SelectButtonIst.Clear();
    }



    protected override void NewTest()
    {

        // Clearing has to come first so that the lists start empty. After that, the lock is
        // released, any held tablet button is forgotten, and the round at m_currentTest is built.
        ClearALLTarget();

        m_duringAnimation = false;
        m_IsClickButton = null;
        BuildSectionUI();
    }
}
