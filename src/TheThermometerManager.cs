/*
 * Runs a thermometer-reading exercise made of several tests. In each test a random nonzero
 * temperature is shown as a column and a pointer on a thermometer, and the player enters a sign
 * and a two-digit magnitude into a title panel. Start loads the prefabs, fixes their fonts, builds
 * the background and draws every test's temperature up front; BuildSectionUI then builds the
 * objects for one test. Mouse events reach MouseActions, and iTween oncomplete callbacks and
 * Invoke chain the steps: sign, tens digit, ones digit, reveal of the true reading, JudgeResult
 * and Finish. The flag m_duringAnimation gates input throughout, and NewTest destroys a test's
 * objects before rebuilding it.
 */
using System.Collections.Generic;
using UnityEngine;

//-----寒假版本文件(6)
/// <summary>
/// 温度计：格式！==么？依次传入内部数字两个参数
/// 两个按钮，一个为123，一个位正负
/// 生成从-30到50
/// </summary>
public class TheThermometerManager : SectionManager
{
    #region ButtonOrFillInit
    /// <summary>
    /// The last clicked object other than the iOS confirm button, stored by MouseActions. Every
    /// handler below reads this field rather than its sender argument, so MouseActions must set it
    /// before they run.
    /// </summary>
    [HideInInspector]
    private GameObject m_buttonName;
    [HideInInspector]
    private int m_buttonNumber;
    /// <summary>
    /// Ones digit, parsed from the pressed digit button's Number text during the second digit
    /// phase.
    /// </summary>
    [HideInInspector]
    private int m_buttonOneNumber;
    /// <summary>
    /// Tens digit, parsed during the first digit phase. ButtonClick combines the two as ones + tens
    /// * 10.
    /// </summary>
    [HideInInspector]
    private int m_buttonTenNumber;
    /// <summary>
    /// +1 or -1, taken from the pressed sign button's text. JudgeResult multiplies the entered
    /// magnitude by it; any text other than "+" or "-" leaves its previous value.
    /// </summary>
    [HideInInspector]
    private int m_buttonSignNumber;
    [HideInInspector]
    private int m_ResultSianNumber;
    /// <summary>
    /// The raw "+" or "-" text of the pressed sign button, reused as the text of m_SignText.
    /// </summary>
    [HideInInspector]
    private string m_buttonSignText;
    /// <summary>
    /// On tablets, the button on which the current press started. It is cleared when the pointer
    /// leaves that button, and an "up" only commits while it is still set, so dragging off a button
    /// cancels the press.
    /// </summary>
    [HideInInspector]
    private GameObject m_IsClickButton;
    [HideInInspector]
    private int m_maxResult = 10;
    /// <summary>
    /// Number of tests in the section. It is both the length of m_TemperatureNumbers and the
    /// denominator of the progress passed to the status bar.
    /// </summary>
    [HideInInspector]
    private int m_maxTest = 7;
    /// <summary>
    /// Level read from GameController at setup; level 0 rounds every drawn temperature to whole
    /// tens.
    /// </summary>
    [HideInInspector]
    private int m_currentLevel;
    /// <summary>
    /// Index of the current test into m_TemperatureNumbers. Start sets it to 0 and only the correct
    /// branch of Finish advances it, so a redo rebuilds the same temperature.
    /// </summary>
    [HideInInspector]
    private int m_currentTest;
    /// <summary>
    /// Set by JudgeResult and read by Finish to choose between the success and failure paths;
    /// RedoCurrentTest clears it.
    /// </summary>
    [HideInInspector]
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions drops every event, status bar included. It is set at each stage
    /// that starts an animation and cleared in ThermometerNumberEnd, ChangeState and NewTest.
    /// </summary>
    [HideInInspector]
    private bool m_duringAnimation;
    /// <summary>
    /// False while the tens digit is expected and true once a tens digit has been entered.
    /// ButtonClick and both input paths branch on it, and ClickBackspace sets it back to false.
    /// </summary>
    [HideInInspector]
    private bool m_IsStartOneNum;
    [HideInInspector]
    private bool m_IsStartTenNum;
    /// <summary>
    /// Input phase: false while only the sign buttons respond, true once ChangeState hands input to
    /// the digit buttons.
    /// </summary>
    [HideInInspector]
    private bool m_ClickState;
    /// <summary>
    /// Temperatures for all tests, drawn once in InitGameVariables. Each is nonzero and differs
    /// from the one before it.
    /// </summary>
    [HideInInspector]
    private int[] m_TemperatureNumbers;
    /// <summary>
    /// Scratch candidate for the retry loop in InitGameVariables.
    /// </summary>
    [HideInInspector]
    private int m_TempTemperatureNumbers;
    /// <summary>
    /// Inclusive lower bound of the draw. Together with the exclusive upper bound SelectRandomMax,
    /// the draw yields -30 through 49.
    /// </summary>
    [HideInInspector]
    private int SelectRandomMin;
    [HideInInspector]
    private int SelectRandomMax;
    /// <summary>
    /// Current temperature plus 30, so -30 maps to 0. It drives the column height and the pointer
    /// position, and later code subtracts 30 to recover the temperature.
    /// </summary>
    [HideInInspector]
    private int m_InitialResultNumber;

    /// <summary>
    /// Layout modes for the arrange helpers. The OneRow modes are handled by the four-argument
    /// ArrangeTarget, the MoreRow modes by the six-argument overload, and the Centre modes by
    /// CentreArrangeTarget; a mode passed to the wrong method matches no case and moves nothing.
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
    #endregion

    #region VariableInit
    //占位坐标
    [HideInInspector]
    private float m_FigureTextInterval = 0.55f;
    /// <summary>
    /// Vertical lift added to every sign text so it lines up with the digits. m_FigureTextInterval
    /// (0.55) is the horizontal spacing between the sign, tens and ones slots.
    /// </summary>
    [HideInInspector]
    private float m_SignOffsetY = 0.1f;
    [HideInInspector]
    private float m_targetBorderX;
    [HideInInspector]
    private float m_targetBorderY;

    /// <summary>
    /// Digit buttons under ButtonManager, in child order; the first six are the ones enabled for
    /// the tens digit. InitSelectButton fills the list and ClearALLTarget empties it, so each
    /// rebuild starts from an empty list.
    /// </summary>
    [HideInInspector] private List<Transform> m_SelectButtonChildIst = new List<Transform>();
    /// <summary>
    /// Sign buttons, filled by InitSignButton and emptied together with the list above.
    /// </summary>
    [HideInInspector] private List<Transform> m_SignButtonChildIst = new List<Transform>();

    #endregion

    #region ObjectLoadAndInit
    //除了在父类中的通用预制体，在该子类中需要的预制体
    [HideInInspector]
    private GameObject m_GroundPrefab;
    [HideInInspector]
    private GameObject m_FunctionGotPrefab;
    [HideInInspector]
    private GameObject m_SelectButtonPrefab;
    [HideInInspector]
    private GameObject m_SignButtonPrefab;
    [HideInInspector]
    private GameObject m_ThermometerPrefab;
    [HideInInspector]
    private GameObject m_TitlePanelPrefab;

    /// <summary>
    /// Text prefab whose font InitAllfont replaces. Every entered digit, sign and result reading is
    /// a copy of it.
    /// </summary>
    [HideInInspector]
    private GameObject m_TextMeshPrefab;

    [HideInInspector]
    private GameObject m_Ground;
    /// <summary>
    /// Holder for the goal dot children whose positions place the title panel, thermometer and
    /// buttons. It is created once and is not destroyed between tests.
    /// </summary>
    [HideInInspector]
    private GameObject m_FunctionGot;

    [HideInInspector]
    private GameObject m_SelectButton;
    [HideInInspector]
    private GameObject m_SelectButtonManager;
    /// <summary>
    /// Pointer above the digit buttons. It moves to the x of the left (tens) or right (ones) slot
    /// to show which digit is expected.
    /// </summary>
    [HideInInspector]
    private GameObject m_ButtonArrows;
    [HideInInspector]
    private GameObject m_ButtonBackspace;
    [HideInInspector]
    private GameObject m_SignButton;
    [HideInInspector]
    private GameObject m_SignButtonManager;
    /// <summary>
    /// Thermometer reading shown after input, made in ProduceResultText; m_SignResultText holds its
    /// sign.
    /// </summary>
    [HideInInspector]
    private GameObject m_ResultText;
    [HideInInspector]
    private GameObject m_SignResultText;
    [HideInInspector]
    private GameObject m_SelectOneText;
    [HideInInspector]
    private GameObject m_SelectTenText;
    [HideInInspector]
    private GameObject m_SignText;

    [HideInInspector]
    private GameObject m_Thermometer;
    [HideInInspector]
    private GameObject m_ThermometerNumber;
    [HideInInspector]
    private GameObject m_ThermometerArrows;
    [HideInInspector]
    private GameObject m_ThermometerInterval;

    [HideInInspector]
    private GameObject m_TitlePanel;
    [HideInInspector]
    private GameObject m_TitlePanelFill;
    /// <summary>
    /// Placeholder for the sign in the title panel. It fades away once a sign is chosen, and
    /// FailedEffect still reads its position afterwards.
    /// </summary>
    [HideInInspector]
    private GameObject m_SignFill;
    /// <summary>
    /// Placeholder for the tens digit. It is hidden after the tens digit is entered and shown again
    /// by ClickBackspace; m_TenFillRight holds the ones slot and its Show child.
    /// </summary>
    [HideInInspector]
    private GameObject m_TenFillLift;
    [HideInInspector]
    private GameObject m_TenFillRight;



    /// <summary>
    /// Parent of all text made during a test, so destroying it in ClearALLTarget removes every
    /// sign, digit and result text at once.
    /// </summary>
    [HideInInspector]
    private GameObject m_OperatorGroup;

    /// <summary>
    /// Goal dots found under m_FunctionGot on the first test. Their local positions are reset on
    /// every build, and their world positions place the matching objects.
    /// </summary>
    [HideInInspector]
    private GameObject m_TitlePanelGoalDot;
    [HideInInspector]
    private GameObject m_ThermometerGoalDot;
    [HideInInspector]
    private GameObject m_FillGoalDot;
    [HideInInspector]
    private GameObject m_SignButtonGoalDot;
    [HideInInspector]
    private GameObject m_SelectButtonGoalDot;

    [HideInInspector] GameObject m_BackGroundPrefab;
    [HideInInspector] GameObject m_BackGround;
    [HideInInspector] GameObject m_BackGroundTop;
    #endregion

    #region TargetColorInit
    /// <summary>
    /// Dark grey used for the entered sign and digits.
    /// </summary>
    [HideInInspector]
    private Color32 m_TargetInitialColor = new Color32(51, 51, 51, 255);
    /// <summary>
    /// Blue used for the reading taken from the thermometer.
    /// </summary>
    [HideInInspector]
    private Color32 m_TargetRightColor = new Color32(60, 166, 255, 255);
    /// <summary>
    /// Red applied to that reading when the answer is wrong.
    /// </summary>
    [HideInInspector]
    private Color32 m_TargetErrorColor = new Color32(255, 81, 81, 255);
    #endregion

    #region ChangeBackGroundInit
    [HideInInspector]
    private static Dictionary<string, int> ctq;
    [HideInInspector]
    private static Dictionary<string, int> ctr;
    #endregion




    #region InitMethods
    /// <summary>
    /// BuildCommonUI from the base class runs first, and the order of the rest matters. Prefabs
    /// must be loaded before InitAllfont edits them. The ground and m_FunctionGot must exist before
    /// BuildSectionUI places the player and finds the goal dots. The temperatures must be drawn
    /// before InitThermometer reads the first one.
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

    }

    /// <summary>
    /// Fetches this section's prefabs by name from the base class's p_assetBundle. These are
    /// assets, not scene objects, and are only instantiated later.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("TheThermometerManagerGround");
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("TheThermometerManagerFunctionGot");
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("TheThermometerManagerSelectButton");
        m_SignButtonPrefab = p_assetBundle.LoadAsset<GameObject>("TheThermometerManagerSignButton");
        m_ThermometerPrefab = p_assetBundle.LoadAsset<GameObject>("TheThermometerManagerThermometer");
        m_TitlePanelPrefab = p_assetBundle.LoadAsset<GameObject>("TheThermometerManagerTitlePanel");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("TheThermometerManagerTextMesh");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_060705");
    }

    /// <summary>
    /// Assigns the shared Chinese font and its material to the text components on the prefabs
    /// themselves, so every later copy already has them. It must therefore run after
    /// LoadAssetBundle and before any Instantiate.
    /// </summary>
    private void InitAllfont()
    {
        // 初始化字体
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        // Each child of ButtonManager and of SignButtonManager is expected to have a Number child
        // with a TextMesh; the thermometer's labels under Text and the two under Interval follow.
        foreach (Transform buttonChild in m_SelectButtonPrefab.transform.Find("ButtonManager"))
        {
            buttonChild.Find("Number").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            buttonChild.Find("Number").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        foreach (Transform buttonChild in m_SignButtonPrefab.transform.Find("SignButtonManager"))
        {
            buttonChild.Find("Number").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            buttonChild.Find("Number").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        foreach (Transform fatherTrans in m_ThermometerPrefab.transform.Find("Text"))
        {
            fatherTrans.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            fatherTrans.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        m_ThermometerPrefab.transform.Find("Interval/Text+").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_ThermometerPrefab.transform.Find("Interval/Text+").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_ThermometerPrefab.transform.Find("Interval/Text-").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_ThermometerPrefab.transform.Find("Interval/Text-").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    /// <summary>
    /// Copies the sprite of the given background prefab onto the scene object named Background at
    /// sorting order 0. If the prefab has a Top child, a new BackgroundTop sprite is parented to
    /// Background and drawn above most objects at order 90.
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        float backY = 6f;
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
            // Places the top strip so that its upper edge sits at local y = 6: a strip with
            // half-height 0.5 gets y = 5.5.
            m_BackGroundTop.transform.localPosition = new Vector3(0, backY - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    /// <summary>
    /// Builds the scene pieces that outlive single tests: the background, the ground and
    /// m_FunctionGot.
    /// </summary>
    private void InitBackGround()
    {
        float backY = 6f;
        ChangeBackGround(m_BackGroundPrefab);
        m_Ground = GameObject.Instantiate(m_GroundPrefab);
        m_Ground.name = "Ground";
        // Puts the ground's bottom edge at y = -6: a half-height of 1 gives a center at y = -5.
        m_Ground.transform.position = new Vector3(0, -backY + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        m_Ground.transform.localScale = Vector3.one;

        m_FunctionGot = GameObject.Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Draws all m_maxTest temperatures at once, so a rebuilt test reuses its value. Each draw
    /// repeats until it yields a nonzero value that differs from the previous test's value. Values
    /// that are not adjacent may still repeat.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        SelectRandomMin = -30;
        SelectRandomMax = +50;

        m_TemperatureNumbers = new int[m_maxTest];
        bool IfDoNext = false;
        for (int i = 0; i < m_maxTest; i++)
        {
            IfDoNext = true;
            while (IfDoNext)
            {
                if (m_currentLevel == 0)
                {
                    // Random.Range with int arguments excludes the upper bound, so this yields -30
                    // to 49.
                    m_TempTemperatureNumbers = UnityEngine.Random.Range(SelectRandomMin, SelectRandomMax);
                    // Integer division truncates toward zero, so 37 becomes 30, -27 becomes -20,
                    // and any value from -9 to 9 becomes 0 and is rejected below. Level 0 can thus
                    // only produce -30, -20, -10, 10, 20, 30 and 40.
                    m_TempTemperatureNumbers = (m_TempTemperatureNumbers / 10) * 10;

                }
                else
                {
                    m_TempTemperatureNumbers = UnityEngine.Random.Range(SelectRandomMin, SelectRandomMax);
                }
                // The first test only needs a nonzero value; every later test must also differ
                // from the one before it.
                if (i == 0)
                {
                    if (m_TempTemperatureNumbers != 0)
                    {
                        m_TemperatureNumbers[i] = m_TempTemperatureNumbers;
                        IfDoNext = false;
                    }
                }
                else if (m_TemperatureNumbers[i - 1] != m_TempTemperatureNumbers && m_TempTemperatureNumbers != 0)
                {
                    m_TemperatureNumbers[i] = m_TempTemperatureNumbers;
                    IfDoNext = false;
                }
            }
        }
    }

    /// <summary>
    /// Looks up the goal dots only on the first test, because they live under m_FunctionGot, which
    /// survives NewTest. Their local positions are then reset on every build. m_FillGoalDot is
    /// looked up but not repositioned here.
    /// </summary>
    private void InitPritAndAllDot()
    {
        if (m_currentTest == 0)
        {
            m_TitlePanelGoalDot = m_FunctionGot.transform.Find("TitlePanelGoalDot").gameObject;
            m_ThermometerGoalDot = m_FunctionGot.transform.Find("ThermometerGoalDot").gameObject;
            m_FillGoalDot = m_FunctionGot.transform.Find("FillGoalDot").gameObject;
            m_SignButtonGoalDot = m_FunctionGot.transform.Find("SignButtonGoalDot").gameObject;
            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
        }
        m_TitlePanelGoalDot.transform.localPosition = new Vector3(-2, 0, 0);
        m_ThermometerGoalDot.transform.localPosition = new Vector3(6, -0.5f, 0);
        m_SignButtonGoalDot.transform.localPosition = new Vector3(0.1f, 1.2f, 0);
        m_SelectButtonGoalDot.transform.localPosition = new Vector3(0, -2.1f, 0);
    }

    /// <summary>
    /// Builds one test's objects with input locked. The player is hidden and parked at x = -8 on
    /// the ground until Finish shows it. InitPritAndAllDot must come first because the other Init
    /// methods read the goal dot positions, and InitGroup must come before any text is made.
    /// </summary>
    protected override void BuildSectionUI()
    {
        m_duringAnimation = true;
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1.0f, 2.85f);
        p_player.gameObject.SetActive(false);
        // Lifts the player by half its renderer height above the ground's position.
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);

        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        // 初始化命中部件的位置
        InitPritAndAllDot();
        InitGroup();
        InitTitlePanel();
        InitSignButton();
        m_SignButton.SetActive(false);
        // 初始化选择按钮
        InitSelectButton();
        m_SelectButton.SetActive(false);
        //初始化温度计
        InitThermometer();
    }
    void InitGroup()
    {

        // Creates the empty parent for this test's texts at the origin.
        m_OperatorGroup = new GameObject("OperatorGroup");
        m_OperatorGroup.transform.position = Vector3.zero;
    }
    /// <summary>
    /// 初始化温度计
    /// </summary>
    void InitThermometer()
    {
        // Places the thermometer at its goal dot and starts the intro chain. InitialNumber scales
        // in, ShowThermometerNumber then grows the column, and ThermometerNumberEnd unlocks input.
        m_Thermometer = GameObject.Instantiate(m_ThermometerPrefab);
        m_Thermometer.transform.position = m_ThermometerGoalDot.transform.position;
        m_Thermometer.name = "Thermometer";
        //处理数字层次
        m_ThermometerNumber = m_Thermometer.transform.Find("Number").gameObject;
        m_ThermometerArrows = m_Thermometer.transform.Find("Arrows").gameObject;
        m_ThermometerInterval = m_Thermometer.transform.Find("Interval").gameObject;
        // Each degree is 0.1 units of pointer travel. A temperature of -12 gives 18 and a pointer
        // at local y = -4 + 1.8 = -2.2; -30 gives 0 and y = -4; 49 gives 79 and y = 3.9.
        m_InitialResultNumber = m_TemperatureNumbers[m_currentTest] + 30;
        m_ThermometerArrows.transform.localPosition = new Vector3(m_ThermometerArrows.transform.localPosition.x, -4 + 0.1f * m_InitialResultNumber, 1);
        m_Thermometer.transform.Find("InitialNumber").gameObject.SetActive(true);
        iTween.ScaleFrom(m_Thermometer.transform.Find("InitialNumber").gameObject, iTween.Hash("y", 2, "speed", 25, "delay", 0.5f, "easetype", iTween.EaseType.linear,
            "oncomplete", "ShowThermometerNumber", "oncompletetarget", this.gameObject));
    }
    void ShowThermometerNumber()
    {
        // Sets the column's y scale to the offset value, so its height grows with the degrees
        // above -30, then animates it up from zero. At -30 the scale is 0, there is nothing to
        // grow, and the intro ends at once.
        m_ThermometerNumber.transform.localScale = new Vector3(1, m_InitialResultNumber, 1);
        if (m_InitialResultNumber > 0)
        {
            iTween.ScaleFrom(m_ThermometerNumber, iTween.Hash("y", 0, "speed", 25, "easetype", iTween.EaseType.linear, "oncomplete", "ThermometerNumberEnd", "oncompletetarget", this.gameObject));
        }
        else
        {
            ThermometerNumberEnd();
        }
    }
    void ThermometerNumberEnd()
    {
        // Ends the intro: input is unlocked and the sign buttons fade in from transparent after
        // half a second. They already respond to clicks during that fade.
        m_duringAnimation = false;
        m_SignButton.SetActive(true);
        iTween.ColorFrom(m_SignButton, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
    }
    /// <summary>
    /// 初始化上方的黑板
    /// </summary>
    void InitTitlePanel()
    {

        // Instantiates the panel at its goal dot and keeps its Fill child, which marks where the
        // entered number goes, along with the three slot placeholders under it.
        m_TitlePanel = GameObject.Instantiate(m_TitlePanelPrefab);
        m_TitlePanel.transform.position = m_TitlePanelGoalDot.transform.position;
        m_TitlePanel.name = "TitlePanel";

        m_TitlePanelFill = m_TitlePanel.transform.Find("Fill").gameObject;
        m_SignFill = m_TitlePanelFill.transform.Find("SignFill").gameObject;
        m_TenFillLift = m_TitlePanelFill.transform.Find("LeftFill").gameObject;
        m_TenFillRight = m_TitlePanelFill.transform.Find("RightFill").gameObject;


    }
    /// <summary>
    /// 初始化按符号号按钮
    /// </summary>
    void InitSignButton()
    {
        // Gives each sign button a 0.62 square collider and an OnMouseAction where the prefab
        // lacks them; these let its clicks reach MouseActions. Its Number text is drawn at sorting
        // order 10.
        m_SignButton = GameObject.Instantiate(m_SignButtonPrefab);
        m_SignButton.transform.position = m_SignButtonGoalDot.transform.position;
        m_SignButton.name = "SignButton";
        m_SignButtonManager = m_SignButton.transform.Find("SignButtonManager").gameObject;
        foreach (Transform buttonChild in m_SignButtonManager.transform)
        {
            buttonChild.transform.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;
            if (buttonChild.GetComponent<BoxCollider2D>() == null)
            {
                buttonChild.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.62f, 0.62f);
            }
            if (buttonChild.GetComponent<OnMouseAction>() == null)//如果没有事件脚本，加上事件脚本
            {
                buttonChild.gameObject.AddComponent<OnMouseAction>();
            }
            m_SignButtonChildIst.Add(buttonChild);
        }

    }

    void InitSelectButton()
    {
        // All digit buttons start at half alpha. Only the first six are brought to full alpha and
        // given colliders and handlers, so only they can be chosen as the tens digit; ButtonClick
        // later enables the rest for the ones digit.
        m_SelectButton = GameObject.Instantiate(m_SelectButtonPrefab);
        m_SelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
        m_SelectButton.name = "SelectButton";
        m_SelectButtonManager = m_SelectButton.transform.Find("ButtonManager").gameObject;
        foreach (Transform buttonChild in m_SelectButtonManager.transform)
        {
            iTween.ColorTo(buttonChild.gameObject, iTween.Hash("a", 0.5f, "time", 0));
            buttonChild.transform.Find("Number").GetComponent<SetSortingOrder>().sortingOrder = 10;

            m_SelectButtonChildIst.Add(buttonChild);
        }
        for (int i = 0; i < 6; i++)
        {
            iTween.ColorTo(m_SelectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
            if (m_SelectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
            {
                m_SelectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.7f, 0.7f);
            }
            if (m_SelectButtonChildIst[i].GetComponent<OnMouseAction>() == null)//如果没有事件脚本，加上事件脚本
            {
                m_SelectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
            }
        }
        // The pointer starts over the tens slot and the backspace stays hidden until a tens digit
        // exists. Unlike the buttons above, the backspace gets an OnMouseAction without a check.
        m_ButtonArrows = m_SelectButton.transform.Find("Arrows").gameObject;
        m_ButtonBackspace = m_SelectButton.transform.Find("Backspace").gameObject;
        m_ButtonBackspace.AddComponent<OnMouseAction>();
        m_ButtonArrows.transform.localPosition = new Vector3(1, 1.345f, 0);
        m_ButtonBackspace.SetActive(false);

    }
    #endregion

    #region TargetMethod
    void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, Color32 color)
    {
        // Makes a text copy under m_OperatorGroup at a world position, with the given text and
        // color. The ref parameter writes the new object into the caller's field; this is how
        // m_SignText, m_ResultText and m_SignResultText are set.
        TextTarget = GameObject.Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";

        TextTarget.transform.parent = m_OperatorGroup.transform;
        TextTarget.transform.position = TextPos;

        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.GetComponent<TextMesh>().color = color;

    }
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Chains the list to the right of its first element, which stays where it is. Each element
        // is ObjdistanceX after the one before, plus GroupObjdistanceX at every index divisible by
        // SeveralGroup other than 0 and 1. With SeveralGroup 3, spacing 1, gap 0.5 and element 0
        // at x 0, the x values are 0, 1, 2, 3.5, 4.5, 5.5, 7. SeveralGroup must not be 0, or the
        // division throws.
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                if (i == (i / SeveralGroup) * SeveralGroup && i > 1)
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
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // Lays the list out in rows (Horizontal) or columns (Vertical) of Num elements, starting
        // from element 0, which stays where it is. Each pass places the next row's first element
        // ObjdistanceY above, or ObjdistanceX right of, the previous row's first element, then
        // chains every later element. Later passes overwrite that tail. With 5 elements and Num 2,
        // the rows end as {0,1}, {2,3}, {4}. Num must be nonzero.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical://不贴边换行，竖排
                    // Row count is Count / Num rounded up: 5 / 2 gives 3.
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)//每一行                                                                                      
                    {
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        for (int j = 1 + i * Num; j < Ist.Count; j++)//每一列                          
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)//每一行
                    {
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        for (int j = 1 + i * Num; j < Ist.Count; j++)//每一列                          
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
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Chains the list from its first element, each element ObjdistanceX to the right of, or
        // ObjdistanceY above, the one before. An empty list only logs an error.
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
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        // Spreads the list outward from each element's own current position, along x or y. The
        // lower half moves in the negative direction and the upper half in the positive one, by
        // growing offsets, so elements that start on one point end centered on it with spacing
        // Objdistance. With IsTween each move is a one-second linear iTween; otherwise it is set
        // at once. A single element is left alone.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:

                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    else if (Ist.Count % 2 == 0)
                    {
                        // Even count: offsets start at half the spacing, so four elements at 0
                        // with spacing 1 end at -1.5, -0.5, 0.5 and 1.5.
                        float Offset = Objdistance / 2;
                        for (int i = (Ist.Count / 2) - 1; i >= 0; i--)
                        {
                            if (i == ((Ist.Count / 2) - 1))
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - Offset, "time", 1, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - Offset, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                Offset += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - Offset, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Offset, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                Offset += Objdistance;
                            }
                        }
                        float Offset1 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + Offset1, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + Offset1, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                Offset1 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + Offset1, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Offset1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                Offset1 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        // Odd count: the middle element Count / 2 stays put and the rest step by
                        // whole spacings, so three elements at 0 end at -1, 0 and 1.
                        float Offset = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - Offset, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Offset, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            Offset += Objdistance;
                        }
                        float Offset1 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + Offset1, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Offset1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            Offset1 += Objdistance;
                        }
                    }
                    break;
                case ArrangeType.CentreArrangeVertical:

                    // Same rules as the horizontal case, applied to y.
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    else if (Ist.Count % 2 == 0)
                    {
                        float Offset = Objdistance / 2;
                        for (int i = (Ist.Count / 2) - 1; i >= 0; i--)
                        {
                            if (i == ((Ist.Count / 2) - 1))
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - Offset, "time", 1, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - Offset, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                Offset += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Offset, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Offset, Ist[i].transform.position.z);
                                }
                                Offset += Objdistance;
                            }
                        }
                        float Offset1 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + Offset1, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + Offset1, Ist[Ist.Count / 2].transform.position.z);
                                }
                                Offset1 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + Offset1, "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Offset1, Ist[i].transform.position.z);
                                }
                                Offset1 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float Offset = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Offset, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Offset, Ist[i].transform.position.z);
                            }
                            Offset += Objdistance;
                        }
                        float Offset1 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + Offset1, "easeType", iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Offset1, Ist[i].transform.position.z);
                            }
                            Offset1 += Objdistance;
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
    //底部左侧通用按钮触发函数
    #region ButtonMethod
    private void RedoCurrentTest()
    {
        // Works only outside animations. It switches the iOS confirm button off, marks the test as
        // not correct and rebuilds it through NewTest. m_currentTest is unchanged, so the same
        // temperature is shown again.
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }

    }
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet input. A press only highlights the button and records it in m_IsClickButton; the
        // choice is made on "up", and only if the press was not cancelled by leaving the button.
        // Which buttons respond follows the same phase rules as the desktop path.
        switch (eventString)
        {
            case "enter":
                if (sender != p_iOSConfirmButton)
                {
                }
                break;
            case "exit":
                if (sender != p_iOSConfirmButton)
                {
                    // Leaving the button on which the press started cancels the press and removes
                    // its highlight; leaving any other button changes nothing.
                    if (m_buttonName.transform.parent.name == "SignButtonManager" && !m_ClickState)
                    {
                        if (m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        }
                    }
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_ClickState)
                    {
                        if (m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        }
                    }
                    if (m_buttonName.name == "Backspace")
                    {
                        if (m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
                        }
                    }
                }
                break;
            case "down":
                // Pressing the iOS confirm button only switches it off.
                if (sender == p_iOSConfirmButton)
                {
                    ChangeiOSConfirmButton(false);
                }
                else
                {
                    // Highlights and records the press, following the same phase rules as the
                    // desktop path.
                    if (m_buttonName.transform.parent.name == "SignButtonManager" && !m_ClickState)
                    {
                        m_IsClickButton = m_buttonName;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_ClickState)
                    {
                        m_IsClickButton = m_buttonName;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    if (m_buttonName.name == "Backspace")
                    {
                        m_IsClickButton = m_buttonName;
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                    }
                }
                break;
            case "up":
                if (sender != p_iOSConfirmButton)
                {
                    if (m_buttonName.transform.parent.name == "SignButtonManager" && !m_ClickState)
                    {
                        // Commits like a desktop "down" on a sign button: locks input, maps the
                        // text to +1 or -1 and makes the sign text.
                        if (m_IsClickButton)
                        {
                            m_duringAnimation = true;
                            m_IsClickButton = null;
                            m_buttonSignText = m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text;
                            if (m_buttonSignText == "+")
                            {
                                m_buttonSignNumber = 1;
                            }
                            else if (m_buttonSignText == "-")
                            {
                                m_buttonSignNumber = -1;
                            }
                            ProduceSignText();
                        }
                    }
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_ClickState)
                    {
                        // Commits a digit: the ones digit locks input, and ButtonClick runs 0.1
                        // seconds later and turns the rim back off.
                        if (m_IsClickButton)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                            if (m_IsStartOneNum)
                            {
                                m_duringAnimation = true;
                                m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                            }
                            else
                            {
                                m_buttonTenNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                            }
                            Invoke("ButtonClick", 0.1f);
                        }

                    }
                    if (m_buttonName.name == "Backspace")
                    {
                        if (m_IsClickButton)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                            ClickBackspace();
                        }
                    }
                }


                break;
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Entry point for every mouse event from the OnMouseAction components. During animations
        // every event is dropped before the base class sees it. After that the base class handles
        // its own buttons, p_blocked stops further handling, redo is served on "down", and status
        // bar children return early so they never replace m_buttonName.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest();
        }
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // The confirm button is not stored, so m_buttonName keeps the last answer button.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }

        if (ResourceManager.Instance.isTablet)//如果是IOS事件按照如下判断
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    // A button's role is read from its parent's name. SignButtonManager children
                    // count only before ChangeState (m_ClickState false), ButtonManager children
                    // only after it, and Backspace at any time.
                    if (m_buttonName.transform.parent.name == "SignButtonManager" && !m_ClickState)
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_ClickState)
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                    }
                    if (m_buttonName.name == "Backspace")
                    {
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "SignButtonManager" && !m_ClickState)
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_ClickState)
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    }
                    if (m_buttonName.name == "Backspace")
                    {
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
                    }
                    break;
                case "down":
                    // Sign press: locks input, reads "+" or "-" into m_buttonSignNumber, then
                    // calls ProduceSignText.
                    if (m_buttonName.transform.parent.name == "SignButtonManager" && !m_ClickState)
                    {
                        m_duringAnimation = true;
                        m_buttonSignText = m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text;
                        if (m_buttonSignText == "+")
                        {
                            m_buttonSignNumber = 1;
                        }
                        else if (m_buttonSignText == "-")
                        {
                            m_buttonSignNumber = -1;
                        }
                        ProduceSignText();
                    }
                    // IsInvoking keeps a second press within the 0.1 second delay from scheduling
                    // another ButtonClick. Only the ones digit locks input, because the buttons
                    // are hidden after it and the result sequence runs; after the tens digit,
                    // input stays open.
                    if (m_buttonName.transform.parent.name == "ButtonManager" && m_ClickState && !IsInvoking("ButtonClick"))
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        if (m_IsStartOneNum)
                        {
                            m_duringAnimation = true;
                            m_buttonOneNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                        }
                        else
                        {
                            m_buttonTenNumber = int.Parse(m_buttonName.transform.Find("Number").GetComponent<TextMesh>().text);
                        }
                        Invoke("ButtonClick", 0.1f);
                    }
                    if (m_buttonName.name == "Backspace")
                    {
                        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(true);
                        ClickBackspace();
                    }
                    break;
            }
        }
    }
    #endregion

    #region TestMethod
    void HideUnnecessaryTarget()
    {
        // Only locks input.
        m_duringAnimation = true;
    }
    void Hide(GameObject Obj)
    {
        // Target of iTween "oncomplete" with "oncompleteparams"; it deactivates the object passed
        // in once its fade ends.
        Obj.SetActive(false);
    }
    void ClickBackspace()
    {
        // Undoes the tens digit: destroys its text, restores the tens placeholder, moves the
        // pointer back and hides backspace. The digit buttons return to their tens state. The
        // method is only reachable while backspace is shown, which is between the tens and ones
        // digits. m_IsStartOneNum goes back to false, so the next digit is read as tens again.
        Destroy(m_SelectTenText);
        // Tablet presses leave rims on, so all of them are cleared here.
        if (ResourceManager.Instance.isTablet)
        {
            foreach (Transform otherbutton in m_SelectButton.transform.Find("ButtonManager"))
            {
                otherbutton.transform.Find("Rim").gameObject.SetActive(false);
            }

        }

        m_TenFillLift.SetActive(true);
        m_TenFillRight.transform.Find("Show").gameObject.SetActive(false);
        m_ButtonArrows.transform.localPosition = new Vector3(m_TenFillLift.transform.position.x, 1.345f, 0);
        m_ButtonBackspace.SetActive(false);

        for (int i = 0; i < m_SelectButtonChildIst.Count; i++)
        {
            iTween.ColorTo(m_SelectButtonChildIst[i].gameObject, iTween.Hash("a", 0.5f, "time", 0));
            // Every digit button is dimmed and disabled first, then the first six are re-enabled
            // below, matching the state InitSelectButton leaves for the tens digit.
            m_SelectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = false;
            m_SelectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        for (int i = 0; i < 6; i++)
        {
            iTween.ColorTo(m_SelectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
            if (m_SelectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
            {
                m_SelectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
            }
            if (m_SelectButtonChildIst[i].GetComponent<OnMouseAction>() == null)//如果没有事件脚本，加上事件脚本
            {
                m_SelectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
            }
            else
            {
                m_SelectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = true;
                m_SelectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        // m_buttonName is the backspace itself here, since it was the sender that led to this
        // call.
        m_buttonName.transform.Find("backspaceOn").gameObject.SetActive(false);
        m_IsStartOneNum = false;

    }
    void ButtonClick()
    {
        // Runs 0.1 seconds after a digit press and places the digit in the title panel. For tens
        // (m_IsStartOneNum false) the text goes half an interval (0.275) left of the Fill center,
        // the pointer moves to the ones slot, backspace appears and every digit button becomes
        // usable. For ones the text goes 0.275 right, the Fill and buttons are hidden, and
        // ClickButton follows half a second later.
        if (m_IsStartOneNum)
        {
            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
            m_SelectOneText = GameObject.Instantiate(m_TextMeshPrefab);
            m_SelectOneText.transform.position = new Vector3(m_TitlePanelFill.transform.position.x + m_FigureTextInterval / 2, m_TitlePanelFill.transform.position.y, m_TitlePanelFill.transform.position.z);
            m_SelectOneText.GetComponent<TextMesh>().text = m_buttonOneNumber.ToString();
            m_SelectOneText.transform.parent = m_OperatorGroup.transform;
            m_SelectOneText.GetComponent<TextMesh>().color = m_TargetInitialColor;

            m_TitlePanelFill.SetActive(false);
            m_SelectButton.SetActive(false);
            m_IsStartTenNum = true;
            // Tens 2 and ones 7 give 27; the sign is applied later, in JudgeResult.
            m_buttonNumber = m_buttonOneNumber + m_buttonTenNumber * 10;
            Invoke("ClickButton", 0.5f);

        }
        else
        {
            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
            m_SelectTenText = GameObject.Instantiate(m_TextMeshPrefab);
            m_SelectTenText.transform.position = new Vector3(m_TitlePanelFill.transform.position.x - m_FigureTextInterval / 2, m_TitlePanelFill.transform.position.y, m_TitlePanelFill.transform.position.z);
            m_SelectTenText.GetComponent<TextMesh>().text = m_buttonTenNumber.ToString();
            m_SelectTenText.GetComponent<TextMesh>().color = m_TargetInitialColor;
            m_SelectTenText.transform.parent = m_OperatorGroup.transform;

            m_TenFillLift.SetActive(false);
            m_TenFillRight.transform.Find("Show").gameObject.SetActive(true);
            m_ButtonArrows.transform.localPosition = new Vector3(m_TenFillRight.transform.position.x, 1.345f, 0);
            m_ButtonBackspace.SetActive(true);
            // Every button, including the ones that were dimmed, becomes usable for the ones
            // digit; 0.8 by 0.75 colliders are added where missing.
            for (int i = 0; i < m_SelectButtonChildIst.Count; i++)
            {
                iTween.ColorTo(m_SelectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));
                if (m_SelectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
                {
                    m_SelectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
                }
                if (m_SelectButtonChildIst[i].GetComponent<OnMouseAction>() == null)//如果没有事件脚本，加上事件脚本
                {
                    m_SelectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
                }
                else
                {
                    m_SelectButtonChildIst[i].gameObject.GetComponent<OnMouseAction>().enabled = true;
                    m_SelectButtonChildIst[i].gameObject.GetComponent<BoxCollider2D>().enabled = true;
                }
            }
            m_IsStartOneNum = true;
        }
    }
    void ClickButton()
    {
        // Slides the sign text to 1.5 intervals (0.825) left of the Fill center, in front of the
        // tens digit, then continues with ShowThermometerMountings.
        iTween.MoveTo(m_SignText, iTween.Hash(
            "x", (m_TitlePanelFill.transform.position.x - m_FigureTextInterval * 1.5f),
            "time", 0.5f,
            "oncomplete", "ShowThermometerMountings",
            "oncompletetarget", this.gameObject));
    }
    void ProduceSignText()
    {

        // Makes the sign text just above the sign placeholder, fades both the placeholder and the
        // sign buttons, and hides them when the fade ends. ChangeState opens the digit phase one
        // second later, and input stays locked until then.
        InitTargetText(ref m_SignText,
            new Vector3(m_SignFill.transform.position.x, m_SignFill.transform.position.y + m_SignOffsetY, 0),
            m_buttonSignText, m_TargetInitialColor);
        iTween.ColorTo(m_SignFill, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_SignFill, "oncompletetarget", this.gameObject));
        iTween.ColorTo(m_SignButton, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_SignButton, "oncompletetarget", this.gameObject));


        Invoke("ChangeState", 1f);
    }
    void ChangeState()
    {
        // Switches input to the digit buttons, unlocks it and points the arrow at the tens slot.
        m_ClickState = true;
        m_duringAnimation = false;
        m_SelectButton.SetActive(true);
        m_ButtonArrows.transform.localPosition = new Vector3(m_TenFillLift.transform.position.x, 1.345f, 0);

    }
    void ShowThermometerMountings()
    {
        // Shows the pointer and scale marks with a fade-in and a shrink from 1.5 scale; the end of
        // the Interval fade starts ProduceResultText.
        m_ThermometerArrows.SetActive(true);
        m_ThermometerInterval.SetActive(true);
        iTween.ColorFrom(m_ThermometerArrows, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
        iTween.ScaleFrom(m_ThermometerArrows, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.5f), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
        iTween.ColorFrom(m_ThermometerInterval, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "ProduceResultText", "oncompletetarget", this.gameObject));
    }
    void ProduceResultText()
    {
        // Builds the correct reading as two texts at the pointer's height beside the column: the
        // blue magnitude, zero-padded below 10, and its sign 0.825 to the left. An offset of 25
        // (temperature -5) gives "05"; an offset of 53 gives "23".
        if (Mathf.Abs(m_InitialResultNumber - 30) < 10)
        {
            InitTargetText(ref m_ResultText, new Vector3(m_ThermometerNumber.transform.position.x, m_ThermometerArrows.transform.position.y, 0), ("0" + (Mathf.Abs(m_InitialResultNumber - 30))).ToString(), m_TargetRightColor);
        }
        else
        {
            InitTargetText(ref m_ResultText, new Vector3(m_ThermometerNumber.transform.position.x, m_ThermometerArrows.transform.position.y, 0), (Mathf.Abs(m_InitialResultNumber - 30)).ToString(), m_TargetRightColor);

        }
        // Both texts scale up from nothing while flying to one unit below the Fill for negative
        // readings, or one unit above it for positive ones. InitGameVariables rejects 0, so the
        // else branch covers positive readings.
        if ((m_InitialResultNumber - 30) < 0)
        {
            InitTargetText(ref m_SignResultText,
                new Vector3(m_ThermometerNumber.transform.position.x - m_FigureTextInterval * 1.5f, m_ThermometerArrows.transform.position.y + m_SignOffsetY),
                "-", m_TargetRightColor);
            iTween.MoveTo(m_ResultText, iTween.Hash(
                "position", new Vector3(m_TitlePanelFill.transform.position.x, m_TitlePanelFill.transform.position.y - 1, 0),
                "time", 1, "delay", 0.5f,
                "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_SignResultText, iTween.Hash(
               "position", new Vector3(m_TitlePanelFill.transform.position.x - m_FigureTextInterval * 1.5f, m_TitlePanelFill.transform.position.y - 1, 0),
               "time", 1, "delay", 0.5f,
               "easetype", iTween.EaseType.linear));
        }
        else
        {
            InitTargetText(ref m_SignResultText,
                new Vector3(m_ThermometerNumber.transform.position.x - m_FigureTextInterval * 1.5f, m_ThermometerArrows.transform.position.y + m_SignOffsetY),
                "+", m_TargetRightColor);
            iTween.MoveTo(m_ResultText, iTween.Hash(
                "position", new Vector3(m_TitlePanelFill.transform.position.x, m_TitlePanelFill.transform.position.y + 1, 0),
                "time", 1, "delay", 0.5f,
                "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_SignResultText, iTween.Hash(
               "position", new Vector3(m_TitlePanelFill.transform.position.x - m_FigureTextInterval * 1.5f, m_TitlePanelFill.transform.position.y + 1, 0),
               "time", 1, "delay", 0.5f,
               "easetype", iTween.EaseType.linear));
        }
        // The end of the magnitude's scale-in calls JudgeResult; the sign's tween has no callback.
        iTween.ScaleFrom(m_ResultText, iTween.Hash(
              "scale", Vector3.zero,
              "time", 1, "delay", 0.5f,
              "easetype", iTween.EaseType.easeOutBack,
              "oncomplete", "JudgeResult",
              "oncompletetarget", this.gameObject));
        iTween.ScaleFrom(m_SignResultText, iTween.Hash(
              "scale", Vector3.zero,
              "time", 1, "delay", 0.5f,
              "easetype", iTween.EaseType.easeOutBack));
        // The thermometer fades out during the same delay and Hide deactivates it.
        iTween.ColorTo(m_Thermometer, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_Thermometer, "oncompletetarget", this.gameObject));
    }
    void JudgeResult()
    {
        // Compares the signed entry with the temperature: sign "-" (-1) times 15 gives -15, which
        // matches an offset of 15. Right: the reading slides onto the Fill row over the typed
        // answer and ResultRight follows. Wrong: it turns red and drops to half a unit above the
        // ground, then InvokeFinish.
        bool IsTrue = (m_buttonNumber * m_buttonSignNumber) == (m_InitialResultNumber - 30);
        if (IsTrue)
        {
            m_currentTestIsCorrect = true;
            iTween.MoveTo(m_ResultText, iTween.Hash(
                "y", m_TitlePanelFill.transform.position.y,
                "time", 1, "delay", 0.5f,
                "easetype", iTween.EaseType.easeInBack,
                "oncomplete", "ResultRight",
                "oncompletetarget", this.gameObject));
            iTween.MoveTo(m_SignResultText, iTween.Hash(
                "y", m_TitlePanelFill.transform.position.y,
                "time", 1, "delay", 0.5f,
                "easetype", iTween.EaseType.easeInBack));
        }
        else
        {
            m_currentTestIsCorrect = false;
            m_ResultText.GetComponent<TextMesh>().color = m_TargetErrorColor;
            m_SignResultText.GetComponent<TextMesh>().color = m_TargetErrorColor;
            iTween.MoveTo(m_ResultText, iTween.Hash(
                "y", m_Ground.transform.position.y + 0.5f,
                "time", 1, "delay", 0.5f,
                "easetype", iTween.EaseType.easeInBack,
                "oncomplete", "InvokeFinish",
                "oncompletetarget", this.gameObject));
            iTween.MoveTo(m_SignResultText, iTween.Hash(
                 "y", m_Ground.transform.position.y + 0.5f,
                 "time", 1, "delay", 0.5f,
                 "easetype", iTween.EaseType.easeInBack));
        }
    }
    void ResultRight()
    {
        // Turns the panel text, the temperature sign and the typed sign and digits light yellow
        // over one second, after the typed ones jump to white. It then hides the reading texts and
        // finishes 1.5 seconds later through InvokeFinish. It reads m_SelectTenText, so a tens
        // digit must have been entered.
        iTween.ColorTo(m_TitlePanel.transform.Find("Text").gameObject, iTween.Hash(
            "color", new Color(1f, 1f, 0.4f, 1f),
            "time", 1, "easetype", iTween.EaseType.linear));
        iTween.ColorTo(m_TitlePanel.transform.Find("TemperatureSign").gameObject, iTween.Hash(
            "color", new Color(1f, 1f, 0.4f, 1f),
            "time", 1, "easetype", iTween.EaseType.linear));
        m_SignText.GetComponent<TextMesh>().color = Color.white;
        m_SelectOneText.GetComponent<TextMesh>().color = Color.white;
        m_SelectTenText.GetComponent<TextMesh>().color = Color.white;
        iTween.ColorTo(m_SignText, iTween.Hash(
            "color", new Color(1f, 1f, 0.4f, 1f),
            "time", 1, "easetype", iTween.EaseType.linear));
        iTween.ColorTo(m_SelectOneText, iTween.Hash(
            "color", new Color(1f, 1f, 0.4f, 1f),
            "time", 1, "easetype", iTween.EaseType.linear));
        iTween.ColorTo(m_SelectTenText, iTween.Hash(
            "color", new Color(1f, 1f, 0.4f, 1f),
            "time", 1, "easetype", iTween.EaseType.linear));
        m_ResultText.SetActive(false);
        m_SignResultText.SetActive(false);
        Invoke("InvokeFinish", 1f);
    }
    void InvokeFinish()
    {
        // Adds half a second before Finish; both outcome paths pass through here.
        Invoke("Finish", 0.5f);
    }
    void Finish()
    {
        // Shows the player again and reports the outcome. A correct answer advances m_currentTest
        // and passes the fraction done, for example 3 / 7 ≈ 0.43 after the third test. A wrong one
        // keeps the index, shows the middle beacon under the sign slot and reports failure. Both
        // branches call UpdatePlayerOnSuccess.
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
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }
    void FailedEffect()
    {
        // Places the beacon at the sign slot's x, at y = 0. m_SignFill is inactive by now, but its
        // position can still be read.
        p_beaconMiddle.transform.position = new Vector3(m_SignFill.transform.position.x, 0, 0);
    }
    #endregion

    #region ClearALLAndNewTest
    void ClearALLTarget()
    {

        // Destroys this test's instanced objects; the texts go along with m_OperatorGroup. The
        // button lists must be emptied because InitSignButton and InitSelectButton append to them
        // and InitSelectButton picks the first six by position.
        if (m_SelectButton != null)
        {
            Destroy(m_SelectButton);
        }
        if (m_SignButton != null)
        {
            Destroy(m_SignButton);
        }
        if (m_TitlePanel != null)
        {
            Destroy(m_TitlePanel);
        }
        if (m_OperatorGroup != null)
        {
            Destroy(m_OperatorGroup);
        }
        if (m_Thermometer != null)
        {
            Destroy(m_Thermometer);
        }
        m_SelectButtonChildIst.Clear();
        m_SignButtonChildIst.Clear();
    }
    protected override void NewTest()
    {

        // Clears the current test and rebuilds it with every phase flag reset. m_currentTest and
        // the drawn temperatures are kept, so the rebuilt test uses the temperature at the current
        // index, and BuildSectionUI locks input again until the thermometer intro ends.
        ClearALLTarget();
        m_duringAnimation = false;
        m_IsClickButton = null;
        m_IsStartOneNum = false;
        m_IsStartTenNum = false;
        m_ClickState = false;
        m_InitialResultNumber = 0;
        BuildSectionUI();
    }
    #endregion
}
