/*
 * Runs a seven-question counting exercise. The learner builds an addition or subtraction
 * expression from a row of ten birds and, on levels 2 to 4, also picks the answer from a button
 * panel. Start generates every question, and BuildSectionUI builds the scene for question
 * m_currentTest, which NewTest destroys and rebuilds. MouseActions moves through three phases held
 * in m_clickState and m_IsSelectButton: the first group, the birds added or removed, and the
 * result. Each phase runs an iTween chain whose oncomplete names the next method, while Update
 * redraws connecting lines each frame as its flags allow.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Relies on p_-prefixed members such as p_assetBundle, p_player, p_blocked and p_iOSConfirmButton
/// that this class does not declare. It overrides LoadAssetBundle, InitGameVariables,
/// BuildSectionUI, MouseActions and NewTest.
/// </summary>
public class UWTenBirdExpressionsSubtractionManager : SectionManager
{

    /// <summary>
    /// Layout modes for ArrangeTarget. Only the two OneRow values have a case there, so passing
    /// either MoreRow value leaves the positions as they are.
    /// </summary>
    private enum ArrangeType
    {
        OneRowRandomNumHorizontal = 0,
        OneRowRandomNumVertical,
        MoreRowFixedNumHorizontal,
        MoreRowFixedNumVertical

    };

    /// <summary>
    /// Last object that raised a mouse event, other than the confirm button. Handlers tell birds
    /// from answer buttons by its parent's name ("BirdTargetGroup" or "ButtonManager") and parse a
    /// bird's name as its index.
    /// </summary>
    GameObject m_buttonName;


    /// <summary>
    /// Index of the last bird in the first group, so the group's size is this plus one: choosing
    /// bird 4 means five birds.
    /// </summary>
    int m_buttonFristNum;

    /// <summary>
    /// Index of the last bird left after the second step. When adding it is the chosen bird itself,
    /// and when removing it is the bird just below the chosen one. Birds 0 up to this index form
    /// the result.
    /// </summary>
    int m_buttonSecondNum;

    /// <summary>
    /// Result count, set to m_buttonSecondNum + 1 wherever a second bird is chosen.
    /// MoveBirdSetLineDot uses it to centre the result fan.
    /// </summary>
    int m_buttonNum;

    /// <summary>
    /// Answer read from the pressed button's text label. ClickButton uses it as an index into
    /// m_OutLineNumbersIst, and JudgeResultText compares it with the result count.
    /// </summary>
    int m_buttonNameNumberText;

    /// <summary>
    /// Convergence point that MoveAddSetLineDot and MoveBirdSetLineDot compute for the dots they
    /// animate.
    /// </summary>
    Vector3 m_tempPosition;

    /// <summary>
    /// Tablet only: the answer button held down on "down". "up" commits it, and "exit" from that
    /// same button cancels it. It is null when no button is held.
    /// </summary>
    GameObject m_IsSelectButtonClick;
    /// <summary>
    /// Tablet only: whether the previewed second choice adds birds (true) or removes them (false),
    /// so the confirm button knows which animation to run.
    /// </summary>
    bool m_IsAddClick;


    /// <summary>
    /// Per-question operands, one slot per question. InitGameVariables fills them once, and the
    /// rest of the code reads them at index m_currentTest.
    /// </summary>
    int[] m_fristNumbers;

    int[] m_secondNumbers;

    /// <summary>
    /// Operator code per question: 1 is add, 2 is subtract. Levels outside 0 to 4 leave 0, which
    /// generates no second operand and makes InitOperator show neither sign.
    /// </summary>
    int[] m_Operators;

    /// <summary>
    /// Scratch values for the redraw loops in InitGameVariables.
    /// </summary>
    int m_fristNumberTemp;
    int m_secondNumberTemp;
 

    /// <summary>
    /// Questions per session; also the denominator of the progress value that Finishr reports.
    /// </summary>
    int m_maxTest = 7;
    /// <summary>
    /// Level taken from GameController. Levels 0, 2 and 3 are subtraction only, 1 and 4 mix both
    /// operators, and 2 to 4 add the answer-button phase.
    /// </summary>
    int m_currentLevel;
    /// <summary>
    /// Index of the question on screen. Only Finishr advances it, on a correct answer, so after a
    /// wrong one it still points at the same question.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Outcome of the latest judging step, which Finishr branches on. Levels 0 and 1 run no result
    /// check, so the value set by the second-operand check carries through to Finishr.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set while an animation chain runs. MouseActions drops all input, including redo, until a
    /// chain step or NewTest clears it.
    /// </summary>
    bool m_duringAnimation;

    /// <summary>
    /// False while choosing the first group; true once the first operand is accepted and birds can
    /// be added or removed.
    /// </summary>
    bool m_clickState;
    /// <summary>
    /// While true, Update keeps the number panel above the last bird of the hovered first group.
    /// </summary>
    bool m_IsRefurbish;

    /// <summary>
    /// True during the answer-button phase. Bird events are then ignored and button events handled.
    /// </summary>
    bool m_IsSelectButton;
    /// <summary>
    /// Marks a failure at the result step, so FailedEffect puts the beacon by the result slot
    /// instead of the centre.
    /// </summary>
    bool m_IsEndNumber;

    /// <summary>
    /// Lines drawn by SetLine. m_listLines keeps them so ClearLine can remove them before the next
    /// redraw.
    /// </summary>
    VectorLine m_line;
    List<VectorLine> m_listLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused as the start and end of each segment in SetLine.
    /// </summary>
    List<Vector2> m_linePos = new List<Vector2>()
    {
	Vector2.zero,  
	Vector2.zero
    };
    bool m_IsSubEndSetLine;
    /// <summary>
    /// While m_IsAddEndSetLine or m_IsEndSetLine is set, Update redraws the matching fan every
    /// frame, so the lines follow dots that iTween is still moving.
    /// </summary>
    bool m_IsAddEndSetLine;
    bool m_IsEndSetLine;

    /// <summary>
    /// Prefabs from the asset bundle. InitAllfont edits the number-panel and answer-button prefabs
    /// themselves, so every copy made later inherits the font.
    /// </summary>
    GameObject m_GreenGroundPrefab;
    GameObject m_BirdExpressionsFunctionGotPrefab;
    GameObject m_BirdExpressionsBirdTargetPrefab;
    GameObject m_BirdExpressionsSelectButtonPrefab;
    GameObject m_BirdExpressionsNumPanelPrefab;
    GameObject m_BirdExpressionsTargetTextPrefab;
    GameObject m_BirdExpressionsTargetOperatorPrefab;
    GameObject m_BirdExpressionsOutLineTextPrefab;
    GameObject m_BirdExpressionsOutLineOperatorPrefab;
    GameObject m_BirdExpressionsFillPrefab;

    GameObject m_GreenGround;

    /// <summary>
    /// Holder of the goal dots that fix where each part of the expression lands. It is placed at
    /// the world origin and persists across questions.
    /// </summary>
    GameObject m_FunctionGot;
    GameObject m_BirdTarget;
    GameObject m_SelectButton;
    /// <summary>
    /// Parent of the answer buttons. Its name "ButtonManager" is what the input handlers test for.
    /// </summary>
    GameObject m_SelectButtonManager;
    GameObject m_NumPanel;
    GameObject m_NumPanelText;

    /// <summary>
    /// Outline targets shown in the expression before the learner fills them in. The learner-made
    /// sprites are the m_click fields further down.
    /// </summary>
    GameObject m_FristNumber;
    GameObject m_SecondNumber;
    GameObject m_EqualSign;
    GameObject m_OutLineOperator;

    /// <summary>
    /// Outline of the chosen answer (levels 2 to 4), placed at the result slot by ClickButton.
    /// </summary>
    GameObject m_Result;
    /// <summary>
    /// Placeholder shown at the result slot while the answer buttons are visible.
    /// </summary>
    GameObject m_Fill;

    GameObject m_clickFristNumber;
    GameObject m_clickSecondNumber;

    GameObject m_clickOperator;
    GameObject m_clickResult;

    /// <summary>
    /// Parents for all per-question objects. Destroying these two in ClearALLTarget removes the
    /// birds and every expression sprite.
    /// </summary>
    GameObject m_BirdTargetGroup;
    GameObject m_OperatorGroup;

    List<Transform> m_selectButtonChildIst = new List<Transform>();

    /// <summary>
    /// Ten birds named "0" to "9", placed left to right one unit apart. Their names double as
    /// indices into this list.
    /// </summary>
    List<GameObject> m_BirdTargetIst = new List<GameObject>();

    /// <summary>
    /// Dot/1 and Dot/2 children of the result birds (0 to m_buttonSecondNum), used as the start and
    /// end of each result-fan line.
    /// </summary>
    List<GameObject> m_BirdStartDotIst = new List<GameObject>();
    List<GameObject> m_BirdEndDotIst = new List<GameObject>();

    /// <summary>
    /// The same dots for the added birds only (m_buttonFristNum + 1 to m_buttonSecondNum). These
    /// lists stay empty when birds are removed.
    /// </summary>
    List<GameObject> m_AddStartDotIst = new List<GameObject>();
    List<GameObject> m_AddEndDotIst = new List<GameObject>();

    /// <summary>
    /// Children of the outline-number prefab, looked up by the value to show. Filled once in
    /// InitBackGround and not cleared by ClearALLTarget, so they survive NewTest.
    /// </summary>
    List<GameObject> m_OutLineNumbersIst = new List<GameObject>();

    /// <summary>
    /// Children of the filled-number prefab, looked up by count. For example, entry 6 is used for a
    /// group of six birds.
    /// </summary>
    List<GameObject> m_NumbersIst = new List<GameObject>();


    /// <summary>
    /// Goal dots placed by InitPritAndAllDot. The expression row at y 3.2 runs first, operator,
    /// second, equal, result from x −1 to 3. The centre operator slot also serves as the first
    /// number's starting slot.
    /// </summary>
    GameObject m_FristNumGoalDot;

    GameObject m_SecondNumGoalDot;

    GameObject m_OperatorGoalDot;

    GameObject m_EqualSignGoalDot;

    GameObject m_ResultGoalDot;

    /// <summary>
    /// Left end of the bird row. Bird 0 sits here, and the fan midpoint formulas offset from its x.
    /// </summary>
    GameObject m_TargetGoalDot;

    GameObject m_NumPanelGoalDot;
    /// <summary>
    /// Background prefab whose sprite is copied onto the scene's Background object; m_BackGroundTop
    /// is an optional overlay strip.
    /// </summary>
    GameObject m_BackGroundPrefab;
    GameObject m_BackGround;
    GameObject m_BackGroundTop;

    /// <summary>
    /// Order matters here. Prefabs must load before InitAllfont edits them, and InitBackGround
    /// fills the number lists and the ground that BuildSectionUI uses. InitGameVariables must
    /// produce the questions before BuildSectionUI reads question 0.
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

    void Update()
    {
        // Per-frame follow-ups run only while the section is not blocked.
        if (!p_blocked)
        {
            if (m_IsRefurbish)
            {
                // Passes the count, which is one more than the index of the hovered bird.
                RefurbishNumPanel(m_buttonFristNum + 1);
            }
            if (m_IsEndSetLine)
            {
                // Pairs each result bird's Dot/1 with its Dot/2 at the same index, so the lines
                // stretch as MoveBirdSetLineDot moves the Dot/2 objects.
                SetLine(m_BirdStartDotIst, m_BirdEndDotIst, 0,  0);
            }
            if (m_IsSubEndSetLine)
            {

            }
            if (m_IsAddEndSetLine)
            {
                SetLine(m_AddStartDotIst, m_AddEndDotIst, 0,  0);
            }
        }
    }
    /// <summary>
    /// Takes a count, not an index. For hovered bird 3 it receives 4, moves the panel over bird 3
    /// while keeping the panel's height, and shows "4". A count of 0 or less is ignored.
    /// </summary>
    void RefurbishNumPanel(int Int)
    {
        if (Int > 0)
        {
            m_NumPanel.transform.position = new Vector3(m_BirdTargetIst[Int - 1].transform.position.x, m_NumPanel.transform.position.y, 0);
            m_NumPanel.transform.Find("Text").GetComponent<TextMesh>().text = (Int).ToString();
        }
    }
    protected override void LoadAssetBundle()
    {
        // Loads each prefab that this section instantiates by its asset name. This must run before
        // InitAllfont and every Init method.
        m_GreenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsGround");
        m_BirdExpressionsFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsFunctionGot");
        m_BirdExpressionsBirdTargetPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsBirdTarget");
        m_BirdExpressionsSelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsSelectButton");
        m_BirdExpressionsNumPanelPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsNumberPanel");
        m_BirdExpressionsTargetTextPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsTargetText");
        m_BirdExpressionsTargetOperatorPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsTargetOperator");
        m_BirdExpressionsOutLineTextPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsOutLineText");
        m_BirdExpressionsOutLineOperatorPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsOutLineOperator");
        m_BirdExpressionsFillPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsFill");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_0");
    }
    void InitAllfont()
    {
        // Sets the shared default font on the prefabs rather than on instances. The renderer
        // material is set to the font's own material so the glyphs draw from that font.
        m_BirdExpressionsNumPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font =
            ResourceManager.Instance.defaultChineseFont;
        m_BirdExpressionsNumPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        foreach (Transform child in m_BirdExpressionsSelectButtonPrefab.transform.Find("ButtonManager"))
        {
            child.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            child.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }

    }
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        // Generates all seven questions up front. Random.Range with ints excludes its upper bound,
        // so the first operand is 2 to 9.
        m_fristNumbers = new int[m_maxTest];

        m_secondNumbers = new int[m_maxTest];

        m_Operators = new int[m_maxTest];

        bool isOk = false;
        bool isOk1 = false;
        for (int index = 0; index < m_maxTest; index++)
        {

            //第一个数字
            isOk = true;
            // Redraws until the value differs from the previous question's first operand, so
            // consecutive questions start differently. Question 0 accepts its first draw.
            while (isOk)
            {
                m_fristNumberTemp = Random.Range(2, 10);
                if (index == 0)
                {
                    m_fristNumbers[index] = m_fristNumberTemp;
                    isOk = false;
                }
                else if (m_fristNumbers[index - 1] != m_fristNumberTemp)
                {
                    m_fristNumbers[index] = m_fristNumberTemp;
                    isOk = false;
                }
            }

            //运算符
            if (m_currentLevel == 0 || m_currentLevel == 2 || m_currentLevel == 3)
            {
                // Levels 0, 2 and 3 use subtraction only.
                m_Operators[index] = 2;
            }
            else if (m_currentLevel == 1 || m_currentLevel == 4)
            {
                // Levels 1 and 4: Random.Range(1, 3) yields 1 or 2, so add and subtract are
                // equally likely.
                m_Operators[index] = Random.Range(1, 3);
            }

            //第二个数字
            if (m_Operators[index] == 1)
            {       
                isOk1 = true;
                // Addition draws 1 to 8 until the sum is at most 10. With a first operand of 9
                // only a 1 passes, which still exists, so the loop ends.
                while (isOk1)
                {
                    m_secondNumberTemp = Random.Range(1, 9);
                    Debug.Log(m_fristNumbers[index]);
                    Debug.Log(m_secondNumberTemp);
                    if (m_fristNumbers[index] + m_secondNumberTemp <= 10)
                    {
                        m_secondNumbers[index] = m_secondNumberTemp;
                        isOk1 = false;
                    }
                }
            }
            else if (m_Operators[index] == 2)
            {
                isOk1 = true;
                while (isOk1)
                {
                    // Subtraction draws 1 to first − 1, so the difference is at least 1 and the
                    // check passes on the first draw. For example, a first operand of 5 gives a
                    // second of 1 to 4.
                    m_secondNumberTemp = Random.Range(1, m_fristNumbers[index]);
                    if (m_fristNumbers[index] - m_secondNumberTemp >= 0)
                    {
                        m_secondNumbers[index] = m_secondNumberTemp;
                        isOk1 = false;
                    }
                }
            }

        }
    }

    void ChangeBackGround(GameObject BG)
    {
        
        // Reuses the scene's existing "Background" object and only swaps its sprite, at sorting
        // order 0 behind everything.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        if (BG.transform.Find("Top")!=null)
        {
            // The optional "Top" strip becomes a separate sprite at sorting order 90, above the
            // play objects.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // Places the strip so its top edge sits 6 units above the background's origin, the
            // same edge used for the status bar.
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    void InitBackGround()
    {
        // Sets up the scene pieces that persist across questions. 6 serves as the half-height of
        // the play area: the status bar's top edge sits at y 6 and the ground's bottom edge at y
        // −6.
        ChangeBackGround(m_BackGroundPrefab);
        float offsetY = 6;

        p_statusBar.transform.position = new Vector3(0, offsetY - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);

        // Child order defines the index, so the prefab's children must be ordered by value for
        // InitOperator and ClickButton to pick the right digit.
        foreach (Transform child in m_BirdExpressionsOutLineTextPrefab.transform)
        {
            m_OutLineNumbersIst.Add(child.gameObject);
        }
        foreach (Transform child in m_BirdExpressionsTargetTextPrefab.transform)
        {
            m_NumbersIst.Add(child.gameObject);
        }

        m_GreenGround = Instantiate(m_GreenGroundPrefab);
        m_GreenGround.name = "GreenGround";
        // Stretched 16 units wide. Its bounds, read after scaling, set the height where the player
        // and falling wrong answers land.
        m_GreenGround.transform.localScale = new Vector3(16, 1, 1);
        m_GreenGround.transform.position = new Vector3(0, -offsetY + m_GreenGround.GetComponent<Renderer>().bounds.extents.y, 0);

        m_FunctionGot = Instantiate(m_BirdExpressionsFunctionGotPrefab);
        m_FunctionGot.name = "FunctionGotPrefab";
        m_FunctionGot.transform.position = Vector3.zero;

    }
    void InitPritAndAllDot()
    {
        // The goal dots are looked up only for the first question, because m_FunctionGot persists
        // and keeps them. Their positions are reset on every build.
        if (m_currentTest == 0)
        {
            m_FristNumGoalDot = m_FunctionGot.transform.Find("FristNumGoalDot").gameObject;
            m_SecondNumGoalDot = m_FunctionGot.transform.Find("SecondNumGoalDot").gameObject;
            m_OperatorGoalDot = m_FunctionGot.transform.Find("OperatorGoalDot").gameObject;
            m_EqualSignGoalDot = m_FunctionGot.transform.Find("EqualSignGoalDot").gameObject;
            m_ResultGoalDot = m_FunctionGot.transform.Find("ResultGoalDot").gameObject;
            m_TargetGoalDot = m_FunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_NumPanelGoalDot = m_FunctionGot.transform.Find("NumPanelGoalDot").gameObject;

        }
        m_FristNumGoalDot.transform.localPosition = new Vector3(-1, 3.2f, 0);
        m_SecondNumGoalDot.transform.localPosition = new Vector3(1, 3.2f, 0);
        m_OperatorGoalDot.transform.localPosition = new Vector3(0, 3.2f, 0);
        m_EqualSignGoalDot.transform.localPosition = new Vector3(2, 3.2f, 0);
        m_ResultGoalDot.transform.localPosition = new Vector3(3, 3.2f, 0);
        m_TargetGoalDot.transform.localPosition = new Vector3(-4.5f, -2, 0);
        // Uses the target dot's world x, so the panel starts above the first bird. The target dot
        // is positioned first for this reason.
        m_NumPanelGoalDot.transform.localPosition = new Vector3(m_TargetGoalDot.transform.position.x, 1, 0);
    }
    protected override void BuildSectionUI()
    {
        // Builds one question, from Start and again from NewTest after ClearALLTarget. The goal
        // dots must be placed first, because the birds, operands, fill and panel all copy their
        // positions.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        // The player stays hidden until Finishr shows it. It stands on the ground at x −7.5, above
        // the expression sprites.
        p_player.gameObject.SetActive(false);
        p_player.transform.localScale = new Vector3(1, 1, 1);
        p_player.transform.position = new Vector3(-7.5f, m_GreenGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        InitPritAndAllDot();
        InitGroup();
        InitBirdTarget();
        InitOperator();

        // Only levels 2 to 4 have the answer phase, so m_Fill and m_SelectButton are created only
        // there, hidden until MoveOperatorAndShowSelectButton.
        if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            InitFill();
            InitSelectButton();
            m_SelectButton.SetActive(false);
        }
        InitPanel();


    }
    void InitGroup()
    {
        m_BirdTargetGroup = new GameObject("BirdTargetGroup");
        m_BirdTargetGroup.transform.position = Vector3.zero;
        m_OperatorGroup = new GameObject("OperatorGroup");
        m_OperatorGroup.transform.position = Vector3.zero;
    }
    void InitBirdTarget()
    {
        // Creates ten birds in the group, named by index, all at the target dot. ArrangeTarget
        // then spaces them one unit right, so bird i ends at x −4.5 + i and bird 9 at 4.5.
        for (int index = 0; index < 10; index++)
        {
            m_BirdTarget = Instantiate(m_BirdExpressionsBirdTargetPrefab);
            m_BirdTarget.name = index.ToString();
            m_BirdTarget.transform.parent = m_BirdTargetGroup.transform;
            m_BirdTarget.transform.localPosition = m_TargetGoalDot.transform.position;
            // OnMouseAction on each bird is what lets it raise the enter, exit and down events
            // that MouseActions reads.
            m_BirdTarget.AddComponent<OnMouseAction>();
            m_BirdTargetIst.Add(m_BirdTarget);
        }
        ArrangeTarget(m_BirdTargetIst, 1, 0, ArrangeType.OneRowRandomNumHorizontal);
    }
    void InitSelectButton()
    {
        m_SelectButton = Instantiate(m_BirdExpressionsSelectButtonPrefab);
        m_SelectButton.transform.position = new Vector3(2.5f, 4, 0);
        m_SelectButton.name = "SelectButton";

        // Collects the buttons under "ButtonManager". The input handlers read this parent name,
        // and "exit" resets the rim and tint of each button in the list.
        m_SelectButtonManager = m_SelectButton.transform.Find("ButtonManager").gameObject;
        foreach (Transform child in m_SelectButtonManager.transform)
        {

            iTween.ColorTo(child.gameObject, iTween.Hash("a", 0.5f, "time", 0));
            // Sorting order 10 keeps the button labels in front of the button sprites.
            child.transform.Find("Text").GetComponent<SetSortingOrder>().sortingOrder = 10;
           
            m_selectButtonChildIst.Add(child);
        }

        for (int i = 0; i < m_selectButtonChildIst.Count; i++)
        {
            iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
            // Adds a 0.8 by 0.75 collider and OnMouseAction only when the prefab lacks them, so
            // each button gets at most one of each.
            if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>()==null)
            {
                m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
            }
            if (m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
            {
                m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
            }
        }
    }

    void InitOperator()
    {
        // Builds the outline expression for the current question. The first operand starts in the
        // centre operator slot; the second operand and the operator stay hidden until
        // FristMoveAfter reveals them.
        m_FristNumber = Instantiate(m_OutLineNumbersIst[m_fristNumbers[m_currentTest]]);
        m_FristNumber.name = "FristNumber";
        m_FristNumber.transform.parent = m_OperatorGroup.transform;
        m_FristNumber.transform.localPosition = m_OperatorGoalDot.transform.position;
        m_SecondNumber = Instantiate(m_OutLineNumbersIst[m_secondNumbers[m_currentTest]]);
        m_SecondNumber.name = "SecondNumber";
        m_SecondNumber.transform.parent = m_OperatorGroup.transform;
        m_SecondNumber.SetActive(false);
   
        m_OutLineOperator = Instantiate(m_BirdExpressionsOutLineOperatorPrefab);
        m_OutLineOperator.transform.parent = m_OperatorGroup.transform;
        // The active child and the object's name record the expected operator. JudgeAddSecondText
        // and JudgeSubSecondText compare this name with the learner's operator, so "Add" and "Sub"
        // must match the names used there.
        if (m_Operators[m_currentTest] == 1)
        {
            m_OutLineOperator.transform.Find("Add").gameObject.SetActive(true);
            m_OutLineOperator.name = "Add";
            m_OutLineOperator.transform.localPosition = m_OperatorGoalDot.transform.position;
            m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;

        }
        else if (m_Operators[m_currentTest] == 2)
        {
            m_OutLineOperator.transform.Find("Sub").gameObject.SetActive(true);
            m_OutLineOperator.name = "Sub";
            m_OutLineOperator.transform.localPosition = m_OperatorGoalDot.transform.position;
            m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
        }

        m_OutLineOperator.SetActive(false);
        // The equal sign shows neither child yet. The SecondMoveAfter methods later switch on
        // "Equal" or "UnknownEqual".
        m_EqualSign = Instantiate(m_BirdExpressionsTargetOperatorPrefab);
        m_EqualSign.name = "Equal";
        m_EqualSign.transform.parent = m_OperatorGroup.transform;
        m_EqualSign.transform.localPosition = m_EqualSignGoalDot.transform.position;
    }

    void InitFill()
    {
        m_Fill = Instantiate(m_BirdExpressionsFillPrefab);
        m_Fill.name = "Fill";
        m_Fill.transform.parent = m_OperatorGroup.transform;
        m_Fill.transform.localPosition = m_ResultGoalDot.transform.position;
        // Kept hidden until the answer phase starts, and hidden again when an answer is clicked.
        m_Fill.SetActive(false);
    }

    void InitPanel()
    {
        // The panel starts hidden above the first bird. RefurbishNumPanel moves it and sets its
        // text while a first group is hovered.
        m_NumPanel = Instantiate(m_BirdExpressionsNumPanelPrefab);
        m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
        m_NumPanel.SetActive(false);
        m_NumPanelText = m_NumPanel.transform.Find("Text").gameObject;
    }

    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Places each item relative to the one before it, so the first item stays put and the rest
        // form an even chain. With a step of 1 from x −4.5 the next items land at −3.5, −2.5 and
        // so on. An empty list only logs an error.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:

                    for (int index = 1; index < Ist.Count; index++)
                    {
                        Ist[index].transform.position = Ist[index - 1].transform.position + ObjdistanceX * (new Vector3(1, 0, 0));
                    }
                    break;

                case ArrangeType.OneRowRandomNumVertical:
                    for (int index = 1; index < Ist.Count; index++)
                    {
                        Ist[index].transform.position = Ist[index - 1].transform.position + ObjdistanceY * (new Vector3(0, 1, 0));
                    }
                    break;

            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }


    void SetLine(GameObject obj, List<GameObject> objList,float excursionObj,float excursionList)
    {
        // Draws one segment from obj to each item of objList, with x offsets on the two ends.
        // Lines from an earlier call are removed first.
        ClearLine();
        for (int i = 0; i < objList.Count; i++)
        {
            m_linePos[0] = new Vector2(obj.transform.position.x + excursionObj, obj.transform.position.y);
            m_linePos[1] = new Vector2(objList[i].transform.position.x + excursionList, objList[i].transform.position.y);

            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = this.transform;
            m_line.color = Color.black;
            m_line.Draw();
            m_listLines.Add(m_line);
        }


        // Switches Vectrosity's canvas to world space at sorting order 10, so the lines sort among
        // the sprites instead of covering the screen.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject temp = GameObject.Find("VectorCanvas");
            temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            temp.GetComponent<Canvas>().sortingLayerName = "Default";
            temp.GetComponent<Canvas>().sortingOrder = 10;
        }

    }
    void SetLine(List<GameObject> targetList, List<GameObject> objList, float excursionObj, float excursionList)
    {
        // Pairs the two lists by index and applies y offsets; targetList needs at least as many
        // items as objList. Update calls this every frame while a fan flag is set, and clearing
        // first keeps only one set of lines on screen.
        ClearLine();
        for (int i = 0; i < objList.Count; i++)
        {
            m_linePos[0] = new Vector2(targetList[i].transform.position.x, targetList[i].transform.position.y + excursionObj);
            m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y + excursionList);

            m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = this.transform;
            m_line.color = Color.black;
            m_line.Draw();
            m_listLines.Add(m_line);
        }


        if (GameObject.Find("VectorCanvas"))
        {
            GameObject temp = GameObject.Find("VectorCanvas");
            temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            temp.GetComponent<Canvas>().sortingLayerName = "Default";
            temp.GetComponent<Canvas>().sortingOrder = 10;
        }

    }

    void ClearLine()
    {
        // Destroys the lines held in m_listLines through Vectrosity and empties the list.
        for (int index = 0; index < m_listLines.Count; index++)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }

    void RedoCurrentTest()
    {
        // Ignored mid-animation. Otherwise it hides the confirm button, marks the question not
        // passed and rebuilds it via NewTest without changing m_currentTest.
        if (m_duringAnimation) return;
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet input. A bird "enter" only previews a choice and shows the confirm button; "down"
        // on the confirm button then commits it with the same animations as a desktop click.
        // Answer buttons commit on "up" after a "down" on the same button.
        switch (eventString)
        {
            case "enter":
                // Birds respond only outside the answer phase.
                if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton)//小鸟
                {
                    if (m_clickState)
                    {
                       
                        // Second step: clears every overlay, then marks the first group again
                        // before showing the new preview.
                        for (int index = 0; index < m_BirdTargetIst.Count; index++)
                        {
                            m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(false);
                            m_BirdTargetIst[index].transform.Find("AddTarget").gameObject.SetActive(false);
                            m_BirdTargetIst[index].transform.Find("SubTarget").gameObject.SetActive(false);
                        }
                        for (int index = 0; index <= m_buttonFristNum; index++)
                        {
                      
                            m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(true);
                        }
                    
                        // A bird right of the first group previews adding; otherwise the removal
                        // is previewed. With a group ending at 5, touching 7 marks birds 6 and 7
                        // (second value 7, result 8). Touching 3 marks birds 3 to 5 (second value
                        // 2, result 3).
                        if (int.Parse(m_buttonName.name) > m_buttonFristNum)
                        {
                            m_IsAddClick = true;
                            m_buttonSecondNum = int.Parse(m_buttonName.name);
                            m_buttonNum = m_buttonSecondNum + 1;
                            for (int index = m_buttonFristNum + 1; index <= m_buttonSecondNum; index++)
                            {
                                m_BirdTargetIst[index].transform.Find("AddTarget").gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            m_IsAddClick = false;
                            m_buttonSecondNum = int.Parse(m_buttonName.name) - 1;
                            m_buttonNum = m_buttonSecondNum + 1;
                            for (int index = m_buttonSecondNum + 1; index <= m_buttonFristNum; index++)
                            {
                                m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(false);
                                m_BirdTargetIst[index].transform.Find("SubTarget").gameObject.SetActive(true);
                            }
                        }
                        ChangeiOSConfirmButton(true);
                    }

                    else
                    {
                        // First step: hides the previous preview, takes the touched bird as the
                        // end of the first group and turns panel tracking back on.
                        m_IsRefurbish = false;
                        m_NumPanel.SetActive(false);
                        for (int index = 0; index < m_BirdTargetIst.Count; index++)
                        {
                            m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(false);
                        }
                        m_buttonFristNum = int.Parse(m_buttonName.name);
                        m_IsRefurbish = true;
                        m_NumPanel.SetActive(true);
                        for (int index = 0; index <= m_buttonFristNum; index++)
                        {
                           
                            m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(true);
                        }
                        ChangeiOSConfirmButton(true);
                    }
                }
                break;
            case "exit":
                // Sliding off the held answer button cancels it and restores every button's rim
                // and grey tint.
                if (m_buttonName.transform.parent.name == "ButtonManager" && sender == m_IsSelectButtonClick)
                {
                    m_IsSelectButtonClick = null;
                    for (int index = 0; index < m_selectButtonChildIst.Count; index++)
                    {
                        m_selectButtonChildIst[index].transform.Find("Rim").gameObject.SetActive(false);
                        m_selectButtonChildIst[index].transform.Find("Button").GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1);

                    }
                }
                break;
            case "down":
                if (sender == p_iOSConfirmButton) //ios按钮
                {
                    // In the answer phase the confirm button only gets hidden below.
                    if (!m_IsSelectButton)
                    {
                        if (m_clickState)
                        {
                            // Commits the previewed second choice, as the desktop "down" branch
                            // does.
                            m_duringAnimation = true;

                            if (!m_IsAddClick)
                            {
                                AgainClickBird();
                                for (int index = m_buttonSecondNum + 1; index <= m_buttonFristNum; index++)
                                {
                                    m_BirdTargetIst[index].transform.Find("SubTarget/Arrows").gameObject.SetActive(false);
                                    m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(false);
                                }
                                MoveSubBirdTarget();
                            }
                            else
                            {
                                AgainClickBird();
                                for (int index = m_buttonFristNum + 1; index <= m_buttonSecondNum; index++)
                                {
                                    m_BirdTargetIst[index].transform.Find("AddTarget").gameObject.SetActive(false);
                                    m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(true);
                                }

                                m_IsAddEndSetLine = true;
                                MoveAddSetLineDot();


                            }
                        }
                        else
                        {
                            // Commits the first group: fades out the panel and launches the first
                            // operand's sprite.
                            m_duringAnimation = true;
                            for (int index = 0; index <= m_buttonFristNum; index++)
                            {
                                m_BirdTargetIst[index].transform.Find("Idle").gameObject.SetActive(false);
                                m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(true);
                            }
                            m_IsRefurbish = true;
                            m_NumPanel.SetActive(true);
                            iTween.ColorTo(m_NumPanel, iTween.Hash("a", 0, "time", 0.5f));
                            HideUnnecessaryBirdTarget();
                            ProduceFristNum();
                        }
                    }

                    ChangeiOSConfirmButton(false);

                }
                else if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
                {
                    // Holds the button and reads its value now; the commit happens on "up".
                    m_IsSelectButtonClick = sender;
                    m_buttonNameNumberText = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    m_buttonName.transform.Find("Button").GetComponent<SpriteRenderer>().color = new Color(0.6f, 0.6f, 0.6f, 1);
                }
                break;
            case "up":
                // Commits only while a button is held; a null m_IsSelectButtonClick converts to
                // false.
                if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButtonClick && m_IsSelectButton)
                {
                    m_duringAnimation = true;
                    ClickButton();
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(false);

                    m_IsSelectButtonClick = null;

                }
        
                break;
        }
    }
    protected override void MouseActions(GameObject sender, string eventString)
    {

        // Entry point for mouse and touch events. All input is dropped while m_duringAnimation is
        // set, before the base class sees it. Status-bar children stop after the base call and the
        // redo check.
        if (m_duringAnimation) return;
        base.MouseActions(sender, eventString);
        if (p_blocked) return;
        if (sender == p_redo && eventString == "down") RedoCurrentTest();

        if (sender.transform.parent == p_statusBar.transform) return;

        // Pressing the confirm button leaves m_buttonName on the previously chosen bird.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        // Tablets use preview and confirm; other devices hover to preview and click to commit.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {

                case "enter":

                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);

                    }
                    if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton)//小鸟
                    {
                        if (m_clickState)
                        {
                            // Hover preview in step two. Birds right of the first group get the
                            // add overlay; from the hovered bird to the group's end, birds get the
                            // removal overlay.
                            if (int.Parse(m_buttonName.name) > m_buttonFristNum)
                            {

                                for (int index = m_buttonFristNum + 1; index <= int.Parse(m_buttonName.name); index++)
                                {

                                    m_BirdTargetIst[index].transform.Find("AddTarget").gameObject.SetActive(true);
                                }
                            }
                            else
                            {
                                for (int index = int.Parse(m_buttonName.name); index <= m_buttonFristNum; index++)
                                {
                                    m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(false);
                                    m_BirdTargetIst[index].transform.Find("SubTarget").gameObject.SetActive(true);

                                }
                            }
                        }

                        else
                        {
                            // Hovering in step one sets the first group to end at this bird for
                            // now and lets Update move the panel.
                            m_buttonFristNum = int.Parse(m_buttonName.name);
                            m_IsRefurbish = true;
                            m_NumPanel.SetActive(true);
                            for (int index = 0; index <= int.Parse(m_buttonName.name); index++)
                            {
                                m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(true);
                            }
                        }
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton)//小鸟
                    {
                        // Leaving a bird in step two clears every overlay and marks the first
                        // group again.
                        if (m_clickState)
                        {
                            for (int index = 0; index < m_BirdTargetIst.Count; index++)
                            {
                                m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(false);
                                m_BirdTargetIst[index].transform.Find("AddTarget").gameObject.SetActive(false);
                                m_BirdTargetIst[index].transform.Find("SubTarget").gameObject.SetActive(false);
                            }
                            for (int index = 0; index <= m_buttonFristNum; index++)
                            {
                                m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            // Leaving in step one hides the panel and resets it to its start
                            // position with the text "0".
                            m_IsRefurbish = false;
                            m_NumPanel.SetActive(false);
                            m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
                            m_NumPanel.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();
                            for (int index = 0; index < m_BirdTargetIst.Count; index++)
                            {
                                m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(false);
                            }
                        }
                    }
                    break;
                case "down":
                    // Desktop answers commit on the first click, without a hold.
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
                    {
                        m_duringAnimation = true;
                        m_buttonNameNumberText = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);

                        ClickButton();
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }

                    if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton)
                    {
                        if (m_clickState)
                        {

                            //判断左边还是右边
                            m_duringAnimation = true;
                            // Clicking inside the first group removes birds from the clicked one
                            // to the group's end. For a group ending at 5, clicking 3 leaves birds
                            // 0 to 2, so the second value is 2 and the result 3.
                            if (m_buttonFristNum >= int.Parse(m_buttonName.name))//左边
                            {
                                m_buttonSecondNum = int.Parse(m_buttonName.name) - 1;
                                m_buttonNum = m_buttonSecondNum + 1;
                                AgainClickBird();
                                for (int index = m_buttonSecondNum + 1; index <= m_buttonFristNum; index++)
                                {
                                    m_BirdTargetIst[index].transform.Find("SubTarget").gameObject.SetActive(true);
                                    m_BirdTargetIst[index].transform.Find("SubTarget/Arrows").gameObject.SetActive(false);
                                    m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(false);
                                }
                                MoveSubBirdTarget();
                            }
                            else//右边
                            {
                                // Clicking to the right adds birds up to and including the clicked
                                // one. For a group ending at 5, clicking 7 adds birds 6 and 7,
                                // giving a result of 8.
                                m_buttonSecondNum = int.Parse(m_buttonName.name);
                                m_buttonNum = m_buttonSecondNum + 1;
                                AgainClickBird();
                                for (int index = m_buttonFristNum + 1; index <= m_buttonSecondNum; index++)
                                {
                                    m_BirdTargetIst[index].transform.Find("AddTarget").gameObject.SetActive(false);
                                    m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(true);
                                }

                                // Turns on per-frame drawing of the add fan before its dots start
                                // moving.
                                m_IsAddEndSetLine = true;
                                MoveAddSetLineDot();
                            }
                        }
                        else
                        {
                            // Commits the first group. The panel is refreshed once here, and
                            // ProduceFristNum then turns tracking off.
                            m_buttonFristNum = int.Parse(m_buttonName.name);
                            for (int index = 0; index <= m_buttonFristNum; index++)
                            {
                                m_BirdTargetIst[index].transform.Find("Idle").gameObject.SetActive(false);
                                m_BirdTargetIst[index].transform.Find("Enter").gameObject.SetActive(true);
                            }
                            RefurbishNumPanel(m_buttonFristNum + 1);
                            m_IsRefurbish = true;
                            m_NumPanel.SetActive(true);
                            iTween.ColorTo(m_NumPanel, iTween.Hash("a", 0, "time", 0.5f));

                            m_duringAnimation = true;
                            HideUnnecessaryBirdTarget();
                            ProduceFristNum();
                        }
                    }
                    break;
            }


        }
    }

    void HideUnnecessaryBirdTarget()
    {
        // Hides the idle look of every bird beyond the first group so the chosen birds stand out.
        for (int index = m_buttonFristNum + 1; index < m_BirdTargetIst.Count; index++)
        {

            m_BirdTargetIst[index].transform.Find("Idle").gameObject.SetActive(false);
        }
    }

    void AgainClickBird()
    {
        // Collects line dots for the second step. Birds 0 to m_buttonSecondNum go into the result
        // lists. Birds past the first group, up to m_buttonSecondNum, also go into the add lists,
        // which stay empty when removing. Both chosen values must be set before this runs.
        for (int index = 0; index < m_buttonSecondNum + 1; index++)
        {
            m_BirdStartDotIst.Add(m_BirdTargetIst[index].transform.Find("Dot/1").gameObject);
            m_BirdEndDotIst.Add(m_BirdTargetIst[index].transform.Find("Dot/2").gameObject);

        }
   
        for (int index = m_buttonFristNum + 1; index < m_BirdTargetIst.Count; index++)
        {
            if (index <= m_buttonSecondNum)
            {
                m_AddStartDotIst.Add(m_BirdTargetIst[index].transform.Find("Dot/1").gameObject);
                m_AddEndDotIst.Add(m_BirdTargetIst[index].transform.Find("Dot/2").gameObject);
            }
        }

    }

    void ProduceFristNum()
    {
        m_IsRefurbish = false;
        // Spawns the filled number for the chosen group size (index m_buttonFristNum + 1) at the
        // panel text. After a one-second delay it moves to 0.7 below the centre slot, where
        // JudgeFristText compares it.
        m_clickFristNumber = Instantiate(m_NumbersIst[m_buttonFristNum + 1], new Vector3(m_NumPanel.transform.Find("Text").position.x,
            m_NumPanel.transform.Find("Text").position.y, m_NumPanel.transform.Find("Text").position.z), Quaternion.identity);
        m_clickFristNumber.transform.parent = m_OperatorGroup.transform;
        iTween.ColorFrom(m_clickFristNumber, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
        iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", new Vector3(m_OperatorGoalDot.transform.position.x, m_OperatorGoalDot.transform.position.y - 0.7f, m_OperatorGoalDot.transform.position.z),
              "time", 1, "delay", 1f, "oncomplete", "JudgeFristText", "oncompletetarget", gameObject));
    }
    void JudgeFristText()
    {
        // Correct when the group size equals the question's first operand: choosing bird 5 gives
        // 6, which must equal m_fristNumbers[m_currentTest].
        m_currentTestIsCorrect = (m_buttonFristNum + 1 == m_fristNumbers[m_currentTest]);
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", m_OperatorGoalDot.transform.position,
                  "time", 1, "delay", 0, "easetype", iTween.EaseType.easeInBack, "oncomplete", "MoveFristText", "oncompletetarget", gameObject));
        }
        else
        {

            // Wrong: the number turns red and drops onto the ground, ending the question in
            // Finishr.
            m_clickFristNumber.GetComponent<SpriteRenderer>().color = Color.red;

            iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", new Vector3(m_clickFristNumber.transform.position.x,
                m_GreenGround.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0),
                 "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "Finishr", "oncompletetarget", gameObject));


        }

    }
    void MoveFristText()
    {
        // Unlocks input and switches to step two. The outline is replaced by the green filled
        // number, which moves to the first-operand slot; FristMoveAfter then reveals the
        // second-operand and operator outlines.
        m_duringAnimation = false;
        m_clickState = true;
        m_FristNumber.SetActive(false);
        m_clickFristNumber.GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
        iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", m_FristNumGoalDot.transform.position, "time", 0.5f, "delay", 0.5f,
            "easetype", iTween.EaseType.linear, "oncomplete", "FristMoveAfter", "oncompletetarget", gameObject));


    }

    void FristMoveAfter()
    {
        m_SecondNumber.SetActive(true);
        m_OutLineOperator.SetActive(true);
    }

    void MoveAddSetLineDot()
    {
        // Moves every added bird's Dot/2 to one point above the middle of the added birds. The x
        // is target x + (k+1) + (s−k−1)/2: for k 5 and s 7 that is −4.5 + 6 + 0.5 = 2.0, midway
        // between birds 6 (1.5) and 7 (2.5).
        m_tempPosition = new Vector3(m_TargetGoalDot.transform.position.x + ((m_buttonFristNum + 1) / 1) * 1
            + (m_buttonSecondNum - m_buttonFristNum - 1) * 1 / 2f, m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 0.5f, 0);

        for (int index = 0; index < m_AddEndDotIst.Count; index++)
        {
            // Only the last dot's tween continues the chain. All the tweens share the same time
            // and delay.
            if (index == m_AddEndDotIst.Count - 1)
            {
                iTween.MoveTo(m_AddEndDotIst[index], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear,
                    "oncomplete", "ProduceSecondAddText", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_AddEndDotIst[index], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }

    }

    void ProduceSecondAddText()
    {
        // Spawns the added count (s − k, e.g. 2) half a unit right of the fan point, with a black
        // "+" named "Add" half a unit left, one unit above the dots.
        m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonSecondNum - m_buttonFristNum]);
        m_clickSecondNumber.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + ((m_buttonFristNum + 1) / 1) * 1 + (m_buttonSecondNum - m_buttonFristNum - 1) * 1 / 2f + 1 / 2f,
             m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 1, 0);
        m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;

        m_clickOperator = Instantiate(m_BirdExpressionsTargetOperatorPrefab);
        m_clickOperator.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + ((m_buttonFristNum + 1) / 1) * 1 + (m_buttonSecondNum - m_buttonFristNum - 1) * 1 / 2f - 1 / 2f,
            m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 1, 0);
        m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 255);
        m_clickOperator.transform.Find("Add").gameObject.SetActive(true);
        m_clickOperator.name = "Add";
        m_clickOperator.transform.parent = m_OperatorGroup.transform;
        Invoke("MoveAddSecondText", 0.5f);
    }

    void MoveAddSecondText()
    {
        // Stops the per-frame add fan before clearing; otherwise Update would draw it again on the
        // next frame.
        m_IsAddEndSetLine = false;
        ClearLine();
        iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y - 0.7f,
            "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeAddSecondText", "oncompletetarget", gameObject));
        iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y - 0.7f,
            "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
    }

    void JudgeAddSecondText()
    {
        // Correct when the expected operator is also "Add" and the added count equals the second
        // operand.
        m_currentTestIsCorrect = (m_OutLineOperator.name == m_clickOperator.name) && (m_secondNumbers[m_currentTest] == m_buttonSecondNum - m_buttonFristNum);
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y,
               "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "SecondMoveAfter", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y,
                "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
        }
        else
        {

            // Wrong: both sprites turn red and fall to the ground, using the first-number sprite's
            // half-height for the resting offset.
            m_clickSecondNumber.GetComponent<SpriteRenderer>().color = Color.red;
            m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("position", new Vector3(m_clickSecondNumber.transform.position.x,
                m_GreenGround.transform.position.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y, 0), "time", 1, "delay", 1f,
                "easetype", iTween.EaseType.easeInBack, "oncomplete", "Finishr", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("position", new Vector3(m_clickOperator.transform.position.x,
                m_GreenGround.transform.position.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y, 0), "time", 1, "delay", 1f,
                "easetype", iTween.EaseType.easeInBack));


        }
    }

    void SecondMoveAfter()
    {
        // Finishes step two of an addition. It hides the outlines, reveals "=" (levels 0 and 1) or
        // the unknown-result sign (levels 2 to 4), and turns the sprites green.
        m_SecondNumber.SetActive(false);
        m_OutLineOperator.SetActive(false);

        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            m_EqualSign.transform.Find("UnknownEqual").gameObject.SetActive(true);
        }




        m_clickSecondNumber.GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
        m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
        // Returns each result bird's Dot/2 to its bird so the result fan starts from the birds.
        // This includes the added birds' dots moved by the add fan, which are the same objects.
        for (int index = 0; index < m_BirdEndDotIst.Count; index++)
        {
            m_BirdEndDotIst[index].transform.localPosition = Vector3.zero;
        }
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            // Levels 0 and 1 go straight to the result fan. Levels 2 to 4 first shift the
            // expression group to (−0.5, −0.8) and then show the answer buttons.
            Invoke("MoveBirdSetLineDot", 0.5f);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            iTween.MoveTo(m_OperatorGroup, iTween.Hash("position", new Vector3(-0.5f, -0.8f, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            Invoke("MoveOperatorAndShowSelectButton",1f);

        }

    }

    void MoveSubBirdTarget()
    {
        // Shrinks each removed bird (s+1 to k) to zero scale over 0.5 s while sinking it toward y
        // 0.
        for (int index = m_buttonSecondNum + 1; index < m_buttonFristNum + 1; index++)
        {
            iTween.ScaleTo(m_BirdTargetIst[index], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack,
                "oncomplete", "Hide", "oncompleteparams", index, "oncompletetarget", gameObject));
            iTween.MoveTo(m_BirdTargetIst[index], iTween.Hash("y", 0, "time", 0.5f, "easeType", iTween.EaseType.easeInBack,
                "oncomplete", "Hide", "oncompletetarget", gameObject));

        }
        // Fires at 0.4 s, just before the 0.5 s shrink ends, so the number appears as the birds
        // vanish.
        Invoke("ProduceSecondSubText", 0.4f);




    }

    void HideSubBirdTarget(int I)
    {
        m_BirdTargetIst[I].gameObject.SetActive(false);

    }
    void ProduceSecondSubText()
    {

        // Spawns the removed count k − s (e.g. 5 − 2 = 3) above bird k, the right end of the first
        // group. A black "−" named "Sub" goes one unit to its left.
        m_clickSecondNumber = Instantiate(m_NumbersIst[m_buttonFristNum - m_buttonSecondNum]);
        m_clickSecondNumber.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + m_buttonFristNum * 1f,
             m_TargetGoalDot.transform.position.y + 0.8f, 0);
        m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;

        m_clickOperator = Instantiate(m_BirdExpressionsTargetOperatorPrefab);
        m_clickOperator.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + m_buttonFristNum * 1f - 1,
            m_TargetGoalDot.transform.position.y + 0.8f, 0);
        m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 255);
        m_clickOperator.transform.Find("Sub").gameObject.SetActive(true);
        m_clickOperator.name = "Sub";
        m_clickOperator.transform.parent = m_OperatorGroup.transform;
        Invoke("MoveSubSecondText", 0.5f);
    }


    void MoveSubSecondText()
    {
        iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y - 0.7f,
            "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeSubSecondText", "oncompletetarget", gameObject));
        iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y - 0.7f,
            "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
    }

    void JudgeSubSecondText()
    {
        // Correct when "Sub" is expected and (k+1) − (s+1), the number of removed birds, equals
        // the second operand. For example, six birds minus three leaves s + 1 = 3.
        m_currentTestIsCorrect = (m_OutLineOperator.name == m_clickOperator.name) && (m_secondNumbers[m_currentTest] == m_buttonFristNum + 1 - (m_buttonSecondNum + 1));
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y,
               "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "SubSecondMoveAfter", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y,
               "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
        }
        else
        {

            m_clickSecondNumber.GetComponent<SpriteRenderer>().color = Color.red;
            m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("position", new Vector3(m_clickSecondNumber.transform.position.x,
                m_GreenGround.transform.position.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y, 0), "time", 1, "delay", 1f,
                "easetype", iTween.EaseType.easeInBack, "oncomplete", "Finishr", "oncompletetarget", gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("position", new Vector3(m_clickOperator.transform.position.x,
                m_GreenGround.transform.position.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y, 0), "time", 1, "delay", 1f,
                "easetype", iTween.EaseType.easeInBack));
        }
    }


    void SubSecondMoveAfter()
    {
        // Subtraction counterpart of SecondMoveAfter, without resetting the end dots because no
        // add fan was drawn.
        m_SecondNumber.SetActive(false);
        m_OutLineOperator.SetActive(false);

        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            m_EqualSign.transform.Find("UnknownEqual").gameObject.SetActive(true);
        }

        m_clickSecondNumber.GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
        m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            Invoke("MoveBirdSetLineDot", 0.5f);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            iTween.MoveTo(m_OperatorGroup, iTween.Hash("position", new Vector3(-0.5f, -0.8f, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            Invoke("MoveOperatorAndShowSelectButton", 1f);
        }

    }
    void MoveOperatorAndShowSelectButton()
    {
        // Enters the answer phase: unlocks input, ignores birds from now on and shows the fill and
        // buttons.
        m_duringAnimation = false;
        m_IsSelectButton = true;
        m_Fill.SetActive(true);
        m_SelectButton.SetActive(true);
    }
    void ClickButton()
    {
        // Takes the answer from m_buttonNameNumberText, which must be a valid index into
        // m_OutLineNumbersIst. The buttons are swapped for the answer's outline, and the result
        // fan starts after 0.5 s.
        m_Fill.SetActive(false);
        m_SelectButton.SetActive(false);
        m_Result = Instantiate(m_OutLineNumbersIst[m_buttonNameNumberText]);
        m_Result.name = "Result";
        m_Result.transform.parent = m_OperatorGroup.transform;
        // The local position is set inside the shifted m_OperatorGroup, so the outline lands
        // offset like the rest of the expression. Result dot (3, 3.2) plus group (−0.5, −0.8)
        // gives (2.5, 2.4).
        m_Result.transform.localPosition = m_ResultGoalDot.transform.position;
        Invoke("MoveBirdSetLineDot", 0.5f);
    }

    void MoveBirdSetLineDot()
    {
        // Draws the result fan: every result bird's Dot/2 moves to one point above their middle
        // while Update redraws the lines.
        m_IsEndSetLine = true;
        // x = target x + (m_buttonNum − 1)/2. For a result of 8 that is −4.5 + 3.5 = −1.0, midway
        // between bird 0 (−4.5) and bird 7 (2.5).
        m_tempPosition = new Vector3(m_TargetGoalDot.transform.position.x +
            ((m_buttonNum-1) / 1) * 1 / 2f, m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 0.5f, 0);

        for (int index = 0; index < m_BirdEndDotIst.Count; index++)
        {
            if (index == m_BirdEndDotIst.Count - 1)
            {
                iTween.MoveTo(m_BirdEndDotIst[index], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear,
                    "oncomplete", "ProduceResultText", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_BirdEndDotIst[index], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
     
    }

    void ProduceResultText()
    {
        // Filled number for the result count s + 1, drawn in black one unit above the dots at the
        // fan point.
        m_clickResult = Instantiate(m_NumbersIst[m_buttonSecondNum + 1]);
        m_clickResult.transform.position = new Vector3(m_TargetGoalDot.transform.position.x +
            ((m_buttonNum-1) / 1) * 1 / 2f, m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 1, 0);
        m_clickResult.GetComponent<SpriteRenderer>().color = Color.black;
        m_clickResult.transform.parent = m_OperatorGroup.transform;

        Invoke("MoveResultText", 0.5f);
    }

    void MoveResultText()
    {
        // Stops the result fan before clearing so Update does not draw it again.
        m_IsEndSetLine = false;
        ClearLine();
        // Levels 0 and 1 have no chosen answer to check, so the result goes straight to its slot.
        // Levels 2 to 4 stop it just under the chosen answer for JudgeResultText.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            iTween.MoveTo(m_clickResult, iTween.Hash("position", new Vector3(m_ResultGoalDot.transform.position.x, m_ResultGoalDot.transform.position.y, 0),
            "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ResultMoveAfter", "oncompletetarget", gameObject));
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            iTween.MoveTo(m_clickResult, iTween.Hash("position", new Vector3(m_Result.transform.position.x, m_Result.transform.position.y - 0.7f, 0),
            "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeResultText", "oncompletetarget", gameObject));


        }
    }

    void JudgeResultText()
    {
        // Correct when the chosen button equals the number of result birds.
        m_currentTestIsCorrect = m_buttonNameNumberText == m_buttonSecondNum + 1;
        if (m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_clickResult, iTween.Hash("position", m_Result.transform.position,
            "time", 1, "delay", 0, "easetype", iTween.EaseType.easeInBack, "oncomplete", "ResultMoveAfter", "oncompletetarget", gameObject));
        }
        else
        {

            // Records that the failure happened at the result, so FailedEffect places the beacon
            // there.
            m_IsEndNumber = true;
   
            m_clickResult.GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_clickResult, iTween.Hash("position", new Vector3(m_clickResult.transform.position.x,
                m_GreenGround.transform.position.y + m_clickResult.GetComponent<Renderer>().bounds.extents.y, 0), "time", 1, "delay", 1f,
                "easetype", iTween.EaseType.easeInBack, "oncomplete", "Finishr", "oncompletetarget", gameObject));
        }
    }

    void ResultMoveAfter()
    {
      
        // m_Result exists only on levels 2 to 4. Otherwise it is null or belongs to an earlier
        // question's destroyed group, which Unity's null comparison also reports as null.
        if (m_Result != null)
        {
            m_Result.SetActive(false);
        }

        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            m_EqualSign.transform.Find("Equal").GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            // On levels 2 to 4 the unknown sign is swapped for a green "=".
            m_EqualSign.transform.Find("Equal").GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
            m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
            m_EqualSign.transform.Find("UnknownEqual").gameObject.SetActive(false);
        }

        m_clickResult.GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);

        // The half-second pause lets the green result show before the outcome is reported.
        Invoke("Finishr", 0.5f);

    }
    void Finishr()
    {
        // Shows the player and reports the outcome. On success m_currentTest advances first, so
        // the reported progress counts the question just finished.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;
            // Casting to float avoids integer division: after the third question 3 / 7 gives about
            // 0.43 instead of 0.
            float progress =(float) m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        
        }
        else
        {
            UpdatePlayerOnSuccess();
            // On failure the beacon is shown at the spot FailedEffect picks, and m_currentTest is
            // left unchanged.
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    void FailedEffect()
    {
        // The beacon goes 0.3 left of the result slot for a wrong answer, otherwise 0.3 left of
        // the centre, at height 0.
        if (m_IsEndNumber)
        {
            p_beaconMiddle.transform.position = new Vector3(m_ResultGoalDot.transform.position.x-0.3f, 0, 0);
        }
        else
        {
            p_beaconMiddle.transform.position = new Vector3(-0.3f, 0, 0);
        }

    }
    //清除所有物体
    void ClearALLTarget()
    {
        // Destroys everything built per question. The birds, expression sprites, fill and result
        // go with their group parents. The object lists are emptied because they still reference
        // destroyed objects, while the number lists, ground and goal dots persist.
        if (m_BirdTargetGroup!=null)
        {
            Destroy(m_BirdTargetGroup);
   
        }
        if (m_OperatorGroup != null)
        {
            Destroy(m_OperatorGroup);

        }
        if (m_SelectButton != null)
        {
            Destroy(m_SelectButton);

        }
        if (m_NumPanel != null)
        {
            Destroy(m_NumPanel);
        }
        m_selectButtonChildIst.Clear();
        
        m_AddStartDotIst.Clear();
        m_AddEndDotIst.Clear();

        m_BirdTargetIst.Clear();
        m_BirdStartDotIst.Clear();
        m_BirdEndDotIst.Clear();
    }
    protected override void NewTest()
    {
        // Resets each per-question flag and choice to its starting value and rebuilds the question
        // at m_currentTest. m_currentTestIsCorrect is not reset here; RedoCurrentTest clears it
        // before calling.
        ClearALLTarget();
        m_duringAnimation = false;
        m_IsSelectButton = false;
        m_buttonFristNum = 0;
        m_buttonSecondNum = 0;
        m_buttonNum = 0;
        m_clickState = false;
        m_IsRefurbish = false;
        m_IsSubEndSetLine = false;
        m_IsAddEndSetLine = false;
        m_IsEndSetLine = false;
        m_IsEndNumber = false;
        m_IsSelectButtonClick = null;
        m_IsAddClick = false;

        BuildSectionUI();



    }
}
