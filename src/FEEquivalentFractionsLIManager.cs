using UnityEngine;
using System.Collections.Generic;
using System;

public class FEEquivalentFractionsLIManager : SectionManager
{
    /// <summary>
    /// Layout modes for the arrange helpers. The two OneRow modes are handled by the four-argument
    /// ArrangeTarget and by ArrangeFixedNumberTarget, the Centre modes by CentreArrangeTarget, and
    /// the MoreRow modes by the six-argument ArrangeTarget. A helper given a mode it has no case
    /// for leaves every position unchanged.
    /// </summary>
    private enum ArrangeType
    {
        OneRowRandomNumHorizontal,//一排横排，数量随机
        OneRowRandomNumVertical,//一排竖排，数量随机
        CentreArrangeHorizontal,
        CentreArrangeVertical,
        MoreRowFixedNumHorizontal,//多排横排，数量固定
        MoreRowFixedNumVertical,//多排竖排，数量固定
    }
    /// <summary>
    /// States of the small machine in InitState and FinishState. None means a fresh question that
    /// is about to start, Play means bars can still be filled, and Finish means the question's
    /// required answers are all in.
    /// </summary>
    private enum LevelState
    {
        None,
        Play,
        Finish
    }  

    private LevelState m_LevelState = LevelState.None;//******新手引导专用******//
    private LevelState m_NextLevelState = LevelState.None;//******新手引导专用******//
    
    /// <summary>
    /// The object that sent the latest input event, other than the confirm button. Every input
    /// branch decides what was touched by the name of this object's parent, so the scene hierarchy
    /// names matter.
    /// </summary>
    private GameObject m_buttonName;//用于接收点击的物体
    /// <summary>
    /// The answer bar picked for the current fill. The number panel, the part list, the drop
    /// animation and the fill marker all act on this bar, so it must be set before a denominator
    /// button is accepted.
    /// </summary>
    private GameObject m_burronTarget;//用于记录选择的目标

    /// <summary>
    /// The learner's chosen denominator, parsed from the pressed button's name. It picks the part
    /// height from m_TargetSizeIst and takes part in the cross-multiplication in JudgeResult.
    /// NewTest resets it to 0.
    /// </summary>
    private int m_buttonDenominator;//用于接收点击的Button的值
    /// <summary>
    /// The learner's chosen numerator, parsed from the name of a part, where part k is named k. On
    /// tablets it is set when a part is hovered and committed only when confirm is pressed.
    /// </summary>
    private int m_buttonNumerator;
    private int m_currentLevel;
    private int m_maxResult = 10;
    /// <summary>
    /// Number of questions in a session. ManageLevelCount sets it to 8 for levels 0 to 3, and it
    /// sizes all the per-question arrays and divides the progress percentage.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Index into the per-question arrays. Finish raises it only after a correct answer, so a wrong
    /// answer or a redo rebuilds the same question.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Set by JudgeResult and read by Finish to choose the success or failure path. RedoCurrentTest
    /// clears it.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions drops every event. It is set when a numerator is committed and
    /// cleared by InitState when more bars remain, or by NewTest.
    /// </summary>
    private bool m_duringAnimation; //for checking GameState   
    /// <summary>
    /// Gate for picking an empty answer bar. It closes once a bar is chosen and reopens in
    /// InitState or NewTest.
    /// </summary>
    private bool m_IsSelectTargetClick = true;
    /// <summary>
    /// Gate for the denominator buttons. ToAfter opens it once the chosen bar has faded in, and it
    /// closes again as soon as a button is committed.
    /// </summary>
    private bool m_IsSelectButtonClick = false;//控制底部选择框是否打开
    /// <summary>
    /// Tablet only: the button pressed but not yet released. A release commits it only if it is
    /// still the same object.
    /// </summary>
    private GameObject m_IsSelectButtonClick_Touch;
    private GameObject m_IsSelectTargetClick_Touch;
    /// <summary>
    /// Length of m_TargetSizeIst. Any denominator used as an index must be below this, so 1 to 12.
    /// </summary>
    private int m_TargetCountMax = 13;
    /// <summary>
    /// Target denominators the current level may draw from. ManageTargetDenominator refills it for
    /// every question.
    /// </summary>
    private List<int> m_TargetDenominatorRandomIst = new List<int>();//该表保存了所有目标分母的随机数列
    /// <summary>
    /// Denominators offered as bottom buttons. ManageSelectDenominator refills it for every
    /// question, and CalculateRandom_Numerator reads it.
    /// </summary>
    private List<int> m_DenominatorRandomIst = new List<int>();//该表保存了所有分母的随机数列
    /// <summary>
    /// Numerators that give the current target enough fillable answers. CalculateRandom_Numerator
    /// refills it and one entry is drawn at random.
    /// </summary>
    private List<int> m_NumeratorRandomIst = new List<int>();//该表保存了分子的随机数列
    /// <summary>
    /// Part height for each denominator, indexed by the denominator itself.
    /// </summary>
    private List<float> m_TargetSizeIst = new List<float>();//该表保存了每个目标的改变尺寸

    /// <summary>
    /// The denominator buttons of the current question, in the order they are arranged.
    /// ClearALLTarget empties it.
    /// </summary>
    private List<GameObject> m_SelectButtonIst = new List<GameObject>();//保存了所有底部的选择按键
    /// <summary>
    /// The side marks of the bar being worked on. It is shared by several methods and replaced each
    /// time InitSelectTarget_Side or SelectTarget runs, so it refers to one bar at a time.
    /// </summary>
    private List<GameObject> m_CurrentTargetSideIst = new List<GameObject>();//记录了当前目标
    /// <summary>
    /// The parts of the bar being worked on; entry i is part i+1. Hover and click handlers show or
    /// hide the first n of them.
    /// </summary>
    private List<GameObject> m_CurrentTargetTargetIst = new List<GameObject>();//记录了当前目标
    /// <summary>
    /// Denominator buttons already used on this question, one per filled bar. Its count ends the
    /// question in InitState and places the miss marker in JudgeResult.
    /// </summary>
    private List<GameObject> m_ClickTargetIst = new List<GameObject>();//记录了当前目标的底部选项
    /// <summary>
    /// One entry per question, generated once in InitGameVariables and indexed by m_currentTest, so
    /// a rebuilt question keeps its numbers.
    /// </summary>
    private int[] m_RightCounts;//记录了每个关卡的比例数
    private int[] m_TargetNumber_Denominator;//记录了每道题目的目标数值
    private int[] m_TargetNumber_Numerator;//记录了每道题目的目标数值
    /// <summary>
    /// Each question keeps its own copy of the button denominators, which InitSelectButton turns
    /// into buttons.
    /// </summary>
    private List<int>[] m_Denominator_IncludeTargetIst;//记录了每道题目的底部选项
    private int TempTargetNumber_Denominator;
    /// <summary>
    /// Width and height of the answer bar rim, read from the prefab. All vertical layout and part
    /// heights are measured from the height.
    /// </summary>
    private float m_targetBorderX;
    private float m_targetBorderY;

    /// <summary>
    /// Fill colour of every part, on both the reference bar and the answer bars.
    /// </summary>
    private Color32 m_TargetColor = new Color32(206, 114, 78, 255);//设定基础的靶子颜色
    private Color32 m_AddendTargetColor = new Color32(243, 227, 91, 255);//设定黄色的颜色
    private Color32 m_AugendTargetColor = new Color32(84, 185, 58, 255);//设定绿色的颜色
    private Color32 m_TargetRimColor = Color.black;//设定基础的靶子描边颜色
    private Color32 m_SelectTargetRim = Color.gray;//仅供备选的靶子描边颜色

    /// <summary>
    /// Progress passed to the status bar, as correct questions over m_maxTest.
    /// </summary>
    private float percentage;

    //prefabs
    private GameObject m_GroundPrefab;
    private GameObject m_FunctionDotPrefab;
    private GameObject m_FloorPrefab;
    private GameObject m_FractionTextPrefab;
    private GameObject m_NumberPanelPrefab;
    private GameObject m_PolePrefab;
    private GameObject m_SelectButtonPrefab;
    private GameObject m_SelectTargetPrefab;
    private GameObject m_TargetPrefab;
    private GameObject m_SelectTargetSidePrefab;
    private GameObject m_TextMeshPrefab;
    //instances
    private GameObject m_Ground;
    /// <summary>
    /// Holds the anchor dots that the bars, buttons and miss marker are positioned from.
    /// </summary>
    private GameObject m_FunctionDot;
    private GameObject m_Floor;
    /// <summary>
    /// Floor pieces on either side of the bars. The player is dropped onto the left one in
    /// InvokeFinish.
    /// </summary>
    private GameObject m_LeftFloor;
    private GameObject m_RighFloor;
    private GameObject m_FractionText;
    private GameObject m_NumberPanel;
    private GameObject m_NumberPanelText_Integer;
    /// <summary>
    /// Cached by RefreshNumberPanel_Denominator from the chosen bar's panel;
    /// RefreshNumberPanel_Numerator writes through the numerator field.
    /// </summary>
    private GameObject m_NumberPanelText_Denominator;
    private GameObject m_NumberPanelText_Numerator;
    private GameObject m_Pole;
    private GameObject m_SelectButton;
    private GameObject m_SelectTarget;
    private GameObject m_SelectTarget_CurrentScale;
    private GameObject m_SelectTarget_CurrentSide;
    private GameObject m_SelectTarget_CurrentTarget;
    private GameObject m_SelectTarget_CurrentFloor;
    private GameObject m_Target;
    private GameObject m_SelectTargetSide;
    private GameObject m_SignTextMesh;//动画效果文字等于符号或者不等于符号
    /// <summary>
    /// Parents for the per-question objects. NewTest destroys and recreates them, which removes
    /// every child in one step.
    /// </summary>
    private GameObject m_SelectButtonGroup;
    private GameObject m_SelectTargetGroup;
    private GameObject m_TextGroup;

    /// <summary>
    /// Anchor for the reference bar; the answer bars are laid out to its right.
    /// </summary>
    private GameObject m_FristTargetGoalDot;
    /// <summary>
    /// Anchor for the row of denominator buttons and the pole.
    /// </summary>
    private GameObject m_SelectButtonGoalDot;
    /// <summary>
    /// Miss marker position; FailedEffect moves the beacon here.
    /// </summary>
    private GameObject m_ErrorGoalDot;
    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    /// <summary>
    /// Top strip child created under the background when the background prefab has a Top child; it
    /// is drawn in front through its high sorting order.
    /// </summary>
    private GameObject m_BackGroundTop;
    /// <summary>
    /// The order matters. Prefabs must be loaded before fonts are set on them. InitBackGround fills
    /// the border sizes and m_TargetSizeIst, and InitGameVariables fills the question arrays, and
    /// BuildSectionUI reads both.
    /// </summary>
    private void Start()
    {
        //***************This block should always be the first***************!!!!!!!!!!!
        base.BuildCommonUI();
        //*******************************************************************************
        m_currentTest = 0;//初始化一下，方便背景处理
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();//展示出游戏界面
    }

    private void Update()
    {
    }

    /// <summary>
    /// Each prefab is looked up by name in p_assetBundle. Every later Instantiate depends on these
    /// fields, so this runs before anything else builds objects.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerGround");
        m_FunctionDotPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerFunctionDot");
        m_FloorPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerFloor");
        m_FractionTextPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerFractionText");
        m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerNumberPanel");
        m_PolePrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerPole");
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerSelectButton");
        m_SelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerSelectTarget");
        m_TargetPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerTarget");
        m_SelectTargetSidePrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerSelectTargetSide");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("FEEquivalentFractionsManagerTextMesh");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_3");
    }

    /// <summary>
    /// Fonts and materials are set on the prefabs, not on instances, so every copy made afterwards
    /// inherits them. This needs LoadAssetBundle to have run.
    /// </summary>
    private void InitAllfont()
    {
        //动画效果的文字font设定
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        //位于选择面板上文字font设定
        m_FractionTextPrefab.transform.Find("Fraction/Numerator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_FractionTextPrefab.transform.Find("Fraction/Numerator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_FractionTextPrefab.transform.Find("Fraction/Denominator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_FractionTextPrefab.transform.Find("Fraction/Denominator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_FractionTextPrefab.transform.Find("Integer").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_FractionTextPrefab.transform.Find("Integer").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        //位于题目上方文字font设定
        m_NumberPanelPrefab.transform.Find("Fraction/Numerator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("Fraction/Numerator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_NumberPanelPrefab.transform.Find("Fraction/Denominator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("Fraction/Denominator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_NumberPanelPrefab.transform.Find("Integer").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("Integer").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    //用于替换背景图片
    private void ChangeBackGround(GameObject BG)
    {
        // 6 is used as the half-height of the visible area: the top strip is set so its upper edge
        // sits at y = 6.
        float TempScale = 3.0f * 2;
        // The scene must already hold an active object named Background; its sprite is swapped
        // rather than a new object being created.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        //处理边缘过渡，如果目标背景有顶边缘工具栏，则启动此处

        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            // Sorting order 90 draws the strip above the gameplay objects; the player uses 20.
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // bounds.extents.y is half the strip's rendered height. Example: a strip 1 unit tall
            // gets local y 6 - 0.5 = 5.5, so its top edge sits at 6.
            m_BackGroundTop.transform.localPosition = new Vector3(0, TempScale - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    /// <summary>
    /// Builds the fixed scenery once per session: background, ground bar and anchor dots. It also
    /// fixes the bar size that every later layout uses.
    /// </summary>
    private void InitBackGround()
    {
        float TempScale = 3.0f * 2;
        ChangeBackGround(m_BackGroundPrefab);
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Ground";
        // The ground bar's centre is raised by half its height, so its bottom rests at y = -6.
        m_Ground.transform.position = new Vector3(0,
                                                    -TempScale + m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y,//此处是判断测这个靶子的中心点到最底部高度，这个常量意思是离底部多少距离，此处是当前目标值得长度的一半
                                                    0);
        m_Ground.transform.Find("Lawn").localPosition = new Vector3(0, m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, 0);//此处覆盖上面函数的设定
        m_FunctionDot = Instantiate(m_FunctionDotPrefab);
        m_FunctionDot.name = "FunctionDot";
        // The anchor dots are children of FunctionDot, so keeping it at the origin makes their
        // local and world positions match.
        m_FunctionDot.transform.position = Vector3.zero;

        m_targetBorderX = m_SelectTargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_SelectTargetPrefab.transform.Find("Rim").GetComponent<SpriteRenderer>().bounds.size.y;
        // The part heights are derived from the bar height, so a taller rim sprite scales every
        // part and fill height with it.
        CalculateAllTargetSize(m_targetBorderY);
    }
    /// <summary>
    /// Entry i is the height of one part when the bar of height Size is split into i parts.
    /// Example: Size 3 and i = 4 gives 0.75. Entry 0 is a placeholder that keeps the list indexable
    /// by denominator. With m_TargetCountMax 13 the valid denominators are 1 to 12, which matches
    /// the bottom buttons 1 to 12.
    /// </summary>
    private void CalculateAllTargetSize(float Size)
    {
        // Entries are added in index order, so entry i holds Size / i.
        for (int i = 0; i < m_TargetCountMax; i++)
        {
            if (i == 0)
            {
                m_TargetSizeIst.Add(0f);
            }
            else
            {
                m_TargetSizeIst.Add(Size / i);
            }
        }
    }

    /// <summary>
    /// Generates all questions at once. For each one it refills the button and target-denominator
    /// lists, draws a target denominator, filters numerators so enough answers exist, draws one,
    /// and stores a copy of the buttons.
    /// </summary>
    protected override void InitGameVariables()
    {
        // This has to run first: it sets m_currentLevel and m_maxTest, and the arrays below are
        // sized from m_maxTest.
        ManageLevelCount();
        // m_RightCounts[i] is how many answer bars question i offers and how many equal answers it
        // takes to finish.
        m_RightCounts=new int[m_maxTest];
        m_TargetNumber_Denominator=new int[m_maxTest];
        m_TargetNumber_Numerator = new int[m_maxTest];
        m_Denominator_IncludeTargetIst=new List<int>[m_maxTest];
        bool IsRepeat = false;
        //在每道题的多维数组中添加值
        for (int i = 0; i < m_maxTest; i++)
        {
            // For a level outside 0 to 3 no case matches, so the entries keep their defaults:
            // RightCounts 0, denominators and numerators 0, and a null button list.
            switch (m_currentLevel)
            {
                case 0:
                    m_RightCounts[i] = 1;
                    ManageSelectDenominator();//初始化底部的分母随机数
                    ManageTargetDenominator();//初始化题目的分母随机数
                    //关卡1需要验证一下和前一题目是否重复，这样的话会使得重复率大大减小
                    IsRepeat = true;
                    // The loop redraws until this question's denominator differs from the previous
                    // question's. This relies on every level listing at least two target
                    // denominators; with only one it would never end for i > 0. The levels shown
                    // list 4, 3, 3 and 3.
                    while (IsRepeat)
                    {
                        // The integer Random.Range excludes its upper bound, so the draw is always
                        // a valid list index.
                        TempTargetNumber_Denominator = UnityEngine.Random.Range(0, m_TargetDenominatorRandomIst.Count);
                        if (i == 0)
                        {
                            m_TargetNumber_Denominator[i] = m_TargetDenominatorRandomIst[TempTargetNumber_Denominator];
                            IsRepeat = false;
                        }
                        else if(m_TargetDenominatorRandomIst[TempTargetNumber_Denominator] != m_TargetNumber_Denominator[i-1])
                        {
                            m_TargetNumber_Denominator[i] = m_TargetDenominatorRandomIst[TempTargetNumber_Denominator];
                            IsRepeat = false;
                        }
                    }
                    // The numerator list depends on m_DenominatorRandomIst, so
                    // ManageSelectDenominator must have run for this question first.
                    CalculateRandom_Numerator(m_RightCounts[i], m_TargetNumber_Denominator[i]);//*****此处需要通过主值判断有可以填入几个正确的值，判断时还需要去重*****//*****同时在关卡3的时候避免分子中出现能整除的，消去就看不出来是正确的题了********//
                    // The numerator is picked from the filtered list, so the chosen target always
                    // has at least m_RightCounts[i] equivalent answers among the buttons.
                    m_TargetNumber_Numerator[i] = m_NumeratorRandomIst[UnityEngine.Random.Range(0, m_NumeratorRandomIst.Count)];
                    // Each question keeps its own copy of the bottom denominators, because
                    // m_DenominatorRandomIst is cleared and refilled for every question.
                    m_Denominator_IncludeTargetIst[i]=new List<int>();
                    for (int j = 0; j < m_DenominatorRandomIst.Count; j++)
                    {
                        m_Denominator_IncludeTargetIst[i].Add(m_DenominatorRandomIst[j]);
                    }
                    break;
                case 1:
                    // Levels 1 to 3 ask for two equivalent answers per question. Apart from that
                    // and the target denominator list, their steps match level 0.
                    m_RightCounts[i] = 2;
                    ManageSelectDenominator();//初始化底部的分母随机数
                    ManageTargetDenominator();//初始化题目的分母随机数
                    //关卡1需要验证一下和前一题目是否重复，这样的话会使得重复率大大减小
                    IsRepeat = true;
                    while (IsRepeat)
                    {
                        TempTargetNumber_Denominator = UnityEngine.Random.Range(0, m_TargetDenominatorRandomIst.Count);
                        if (i == 0)
                        {
                            m_TargetNumber_Denominator[i] = m_TargetDenominatorRandomIst[TempTargetNumber_Denominator];
                            IsRepeat = false;
                        }
                        else if (m_TargetDenominatorRandomIst[TempTargetNumber_Denominator] != m_TargetNumber_Denominator[i - 1])
                        {
                            m_TargetNumber_Denominator[i] = m_TargetDenominatorRandomIst[TempTargetNumber_Denominator];
                            IsRepeat = false;
                        }
                    }
                    CalculateRandom_Numerator(m_RightCounts[i], m_TargetNumber_Denominator[i]);//*****此处需要通过主值判断有可以填入几个正确的值，判断时还需要去重*****//*****同时在关卡3的时候避免分子中出现能整除的，消去就看不出来是正确的题了********//
                    m_TargetNumber_Numerator[i] = m_NumeratorRandomIst[UnityEngine.Random.Range(0, m_NumeratorRandomIst.Count)];
                    m_Denominator_IncludeTargetIst[i] = new List<int>();
                    for (int j = 0; j < m_DenominatorRandomIst.Count; j++)
                    {
                        m_Denominator_IncludeTargetIst[i].Add(m_DenominatorRandomIst[j]);
                    }
                    break;
                case 2:
                    m_RightCounts[i] = 2;
                    ManageSelectDenominator();//初始化底部的分母随机数
                    ManageTargetDenominator();//初始化题目的分母随机数
                    //关卡1需要验证一下和前一题目是否重复，这样的话会使得重复率大大减小
                    IsRepeat = true;
                    while (IsRepeat)
                    {
                        TempTargetNumber_Denominator = UnityEngine.Random.Range(0, m_TargetDenominatorRandomIst.Count);
                        if (i == 0)
                        {
                            m_TargetNumber_Denominator[i] = m_TargetDenominatorRandomIst[TempTargetNumber_Denominator];
                            IsRepeat = false;
                        }
                        else if (m_TargetDenominatorRandomIst[TempTargetNumber_Denominator] != m_TargetNumber_Denominator[i - 1])
                        {
                            m_TargetNumber_Denominator[i] = m_TargetDenominatorRandomIst[TempTargetNumber_Denominator];
                            IsRepeat = false;
                        }
                    }
                    CalculateRandom_Numerator(m_RightCounts[i], m_TargetNumber_Denominator[i]);//*****此处需要通过主值判断有可以填入几个正确的值，判断时还需要去重*****//*****同时在关卡3的时候避免分子中出现能整除的，消去就看不出来是正确的题了********//
                    m_TargetNumber_Numerator[i] = m_NumeratorRandomIst[UnityEngine.Random.Range(0, m_NumeratorRandomIst.Count)];
                    m_Denominator_IncludeTargetIst[i] = new List<int>();
                    for (int j = 0; j < m_DenominatorRandomIst.Count; j++)
                    {
                        m_Denominator_IncludeTargetIst[i].Add(m_DenominatorRandomIst[j]);
                    }
                    break;
                case 3:
                    m_RightCounts[i] = 2;
                    ManageSelectDenominator();//初始化底部的分母随机数
                    ManageTargetDenominator();//初始化题目的分母随机数
                    //关卡1需要验证一下和前一题目是否重复，这样的话会使得重复率大大减小
                    IsRepeat = true;
                    while (IsRepeat)
                    {
                        TempTargetNumber_Denominator = UnityEngine.Random.Range(0, m_TargetDenominatorRandomIst.Count);
                        if (i == 0)
                        {
                            m_TargetNumber_Denominator[i] = m_TargetDenominatorRandomIst[TempTargetNumber_Denominator];
                            IsRepeat = false;
                        }
                        else if (m_TargetDenominatorRandomIst[TempTargetNumber_Denominator] != m_TargetNumber_Denominator[i - 1])
                        {
                            m_TargetNumber_Denominator[i] = m_TargetDenominatorRandomIst[TempTargetNumber_Denominator];
                            IsRepeat = false;
                        }
                    }
                    CalculateRandom_Numerator(m_RightCounts[i], m_TargetNumber_Denominator[i]);//*****此处需要通过主值判断有可以填入几个正确的值，判断时还需要去重*****//*****同时在关卡3的时候避免分子中出现能整除的，消去就看不出来是正确的题了********//
                    m_TargetNumber_Numerator[i] = m_NumeratorRandomIst[UnityEngine.Random.Range(0, m_NumeratorRandomIst.Count)];
                    m_Denominator_IncludeTargetIst[i] = new List<int>();
                    for (int j = 0; j < m_DenominatorRandomIst.Count; j++)
                    {
                        m_Denominator_IncludeTargetIst[i].Add(m_DenominatorRandomIst[j]);
                    }
                    break;
            }
        }
    }

    private void ManageLevelCount()
    {
        // The level index comes from GameController and selects the branches in the question
        // generators.
        m_currentLevel = GameController.Instance.currentLevel;
        switch (m_currentLevel)
        {
            case 0:
                m_maxTest = 8;//此代码同相等分数的化简并列
                break;
            case 1:
                m_maxTest = 8;//此代码同相等分数的化简并列
                break;
            case 2:
                m_maxTest = 8;//此代码同相等分数的化简并列
                break;
            case 3:
                m_maxTest = 8;//此代码同相等分数的化简并列
                break;
            // An unknown level only logs, so m_maxTest keeps its earlier value, 7 at start.
            default: Debug.LogError("关卡选择超范围！！！");
                break;
        }
    }
    /// <summary>
    /// Offers buttons 1 to 12 on every level. They must stay below m_TargetCountMax, because
    /// m_TargetSizeIst is indexed by button value, and within the 15-mark pool each answer bar
    /// holds.
    /// </summary>
    private void ManageSelectDenominator()
    {
        m_DenominatorRandomIst.Clear();
        switch (m_currentLevel)
        {
            case 0:
                for (int i = 1; i < 13; i++)
                {
                    m_DenominatorRandomIst.Add(i);
                }
                break;
            case 1:
                for (int i = 1; i < 13; i++)
                {
                    m_DenominatorRandomIst.Add(i);
                }
                break;
            case 2:
                for (int i = 1; i < 13; i++)
                {
                    m_DenominatorRandomIst.Add(i);
                }
                break;
            case 3:
                for (int i = 1; i < 13; i++)
                {
                    m_DenominatorRandomIst.Add(i);
                }
                break;
        }
    }
    /// <summary>
    /// Builds the candidate target numerators for denominator CurrentDenominator. A numerator i
    /// qualifies only if at least CurrentNum of the bottom denominators d make
    /// d*i/CurrentDenominator a whole number, because each such d gives a fillable equivalent
    /// fraction. That guarantees the question has CurrentNum solvable answer bars.
    /// </summary>
    private void CalculateRandom_Numerator(int CurrentNum,int CurrentDenominator)
    {
        // At level 0, CurrentNum is 1 and the target denominator is itself a button. So d equal to
        // the denominator gives TempValue i, a whole number for every i below the denominator, and
        // every proper numerator qualifies.
        float TempValue = 0;
        int TempNum = 0;
        int IntOrNot = 0;
        m_NumeratorRandomIst.Clear();
        // i runs from 1 to the denominator inclusive, so the whole bar (i == denominator) is a
        // candidate as well as proper fractions.
        for (int i = 1; i <= CurrentDenominator; i++)
        {
            // The hit count restarts for each candidate numerator, because each one is judged on
            // its own.
            TempNum = 0;
            for (int j = 0; j < m_DenominatorRandomIst.Count; j++)
            {
                // This is the numerator the learner would need on a bar split into
                // m_DenominatorRandomIst[j] parts. Example: target 2/4 with d = 6 gives 6/4*2 = 3,
                // so 3/6 is a valid answer.
                TempValue = (float)m_DenominatorRandomIst[j] / CurrentDenominator * i;
                // A fresh roll is made for every (i, d) pair. Only a roll of 1 (about one in five)
                // lets a whole-bar numerator count, so whole-bar targets are accepted only rarely.
                IntOrNot = UnityEngine.Random.Range(0, 5);
                // With denominator 1 the only candidate is i == 1, which is the whole bar. It is
                // counted without the roll, so the candidate list can never be empty for this
                // denominator.
                if (CurrentDenominator == 1)
                {
                    if ((int)TempValue == TempValue)
                    {
                        TempNum++;
                    }
                }
                else if(IntOrNot == 1)
                {
                    if ((int)TempValue == TempValue)
                    {
                        TempNum++;
                    } 
                }
                else if ((int)TempValue == TempValue && i != CurrentDenominator)
                {
                    TempNum++;
                }
            }
            // Example: denominator 4, i = 2, CurrentNum 2. Every even d from 2 to 12 divides out,
            // giving 6 hits, so 2 is kept.
            if (TempNum >= CurrentNum)
            {
                // Example at level 3 with denominator 8 and two answers needed: i = 2 and 6 hit
                // for d = 4, 8 and 12, i = 4 hits for every even d, and odd i hit only for d = 8.
                // So the list is 2, 4, 6, plus 8 when the rolls allow it.
                m_NumeratorRandomIst.Add(i);
            }
        }
    } 
    /// <summary>
    /// Every target denominator listed is at most 8 and is also a bottom button, so a
    /// same-denominator answer is always possible. Denominators of 6 or less also have their double
    /// among the buttons.
    /// </summary>
    private void ManageTargetDenominator()
    {
        m_TargetDenominatorRandomIst.Clear();
        switch (m_currentLevel)
        {
            case 0:
                for (int i = 2; i < 6; i++)
                {
                    m_TargetDenominatorRandomIst.Add(i);
                }
                break;
            case 1:
                for (int i = 2; i < 5; i++)
                {
                    m_TargetDenominatorRandomIst.Add(i);
                }
                break;
            case 2:
                for (int i = 2; i < 5; i++)
                {
                    m_TargetDenominatorRandomIst.Add(i);
                }
                break;
            case 3:
                m_TargetDenominatorRandomIst.Add(4);
                m_TargetDenominatorRandomIst.Add(6);
                m_TargetDenominatorRandomIst.Add(8);
                break;
        }
    }

    /// <summary>
    /// Positions the anchors for the current question. It runs at the start of BuildSectionUI
    /// because the bars and buttons are placed from these dots.
    /// </summary>
    private void InitAllDot()
    {
        // The dots are looked up once; later questions only reposition them.
        if (m_currentTest == 0)
        {
            m_FristTargetGoalDot = m_FunctionDot.transform.Find("FristTargetGoalDot").gameObject;
            m_SelectButtonGoalDot = m_FunctionDot.transform.Find("SelectButtonGoalDot").gameObject;
            m_ErrorGoalDot = m_FunctionDot.transform.Find("ErrorGoalDot").gameObject;
        }

        //此处修改，使得出现的初始的靶子能固定的显示在绳子的顶端
        //初始化靶子的顶端
        float TempDotY = m_targetBorderY / 2 +
            m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.max.y;
        // The reference bar's centre is set half a bar height above the ground bar's top, 5 units
        // left of centre, so the bar rests on the ground bar.
        m_FristTargetGoalDot.transform.localPosition = new Vector3(-5, TempDotY, 0);
        // The button row and pole sit at y 3.5, above the bars.
        m_SelectButtonGoalDot.transform.localPosition = new Vector3(0,
            3.5f, 0);
    }

    /// <summary>
    /// The calls depend on their order. The dots come before anything placed from them, the groups
    /// before anything parented to them, and the reference bar before the answer bars, which are
    /// offset from it.
    /// </summary>
    protected override void BuildSectionUI()
    {

        InitPlayer();
        InitAllDot();
        InitGroup();
        InitSelectButton();
        InitFristTarget();
        // One empty answer bar is created per expected correct answer for the current question.
        InitAllSelectTarget(m_RightCounts[m_currentTest]);
        InitFloor();
        // The button row and pole stay hidden until an answer bar is hovered or pressed.
        m_SelectButtonGroup.SetActive(false);
        m_Pole.SetActive(false);
        // InitState can call FinishState and so update progress. Every object it touches,
        // including the floors used by InvokeFinish, has to exist before this call.
        InitState();//InitState()必须放在最后，因为有进度更新
    }

    /// <summary>
    /// The player is kept hidden during the question; Finish activates it. Rotation is frozen so
    /// the physics body stays upright when it lands on the floor.
    /// </summary>
    private void InitPlayer()
    {
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
    }

    /// <summary>
    /// Each call creates fresh groups at the origin. NewTest destroys the old ones first through
    /// ClearALLTarget.
    /// </summary>
    private void InitGroup()
    {
        m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        m_SelectButtonGroup.transform.position = Vector3.zero;
        m_SelectTargetGroup = new GameObject("SelectTargetGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;
        m_TextGroup = new GameObject("TextGroup");
        m_TextGroup.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Builds the reference bar for the current question: its fill marker, its label, its side
    /// marks split by the target denominator, and its numerator parts shown in the fill colour. It
    /// gets no collider, so it is only shown.
    /// </summary>
    private void InitFristTarget()
    {
        InitSelectTarget(ref m_SelectTarget, m_FristTargetGoalDot.transform.position);
        // The reference bar shows its fill marker at once. Answer bars enable theirs only in
        // ProduceText.
        m_SelectTarget.transform.Find("Floor").gameObject.SetActive(true);
        // The first bar's fill marker starts at the bar bottom (-height/2) and rises by numerator
        // times the part height.
        m_SelectTarget.transform.Find("Floor").localPosition = new Vector3(0, -m_targetBorderY/2+
            m_TargetNumber_Numerator[m_currentTest] * m_TargetSizeIst[m_TargetNumber_Denominator[m_currentTest]]);
        // The label floats 0.75 above the bar top. IsInt true makes a whole-bar target read 1
        // instead of n/n.
        InitText(new Vector3(m_FristTargetGoalDot.transform.position.x,
            m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.75f, 0),
            m_TargetNumber_Numerator[m_currentTest], m_TargetNumber_Denominator[m_currentTest], true);
        // This leaves m_CurrentTargetSideIst holding the reference bar's marks until SelectTarget
        // replaces them.
        InitSelectTarget_Side(m_SelectTarget.transform.Find("Side").gameObject,
            m_TargetNumber_Denominator[m_currentTest], true, true);
        InitSelectTarget_Target(m_SelectTarget.transform.Find("CurrentTarget").gameObject,
            m_TargetNumber_Numerator[m_currentTest], m_TargetNumber_Denominator[m_currentTest], true ,false);
    }

    /// <summary>
    /// Creates Num empty answer bars. After the loop, m_SelectTarget points to the last one.
    /// </summary>
    private void InitAllSelectTarget(int Num)
    {
        for (int i = 0; i < Num; i++)
        {
            // Answer bars are placed 2, 4, ... units right of the first bar, with y raised by half
            // a bar height.
            InitSelectTarget(ref m_SelectTarget, new Vector3(m_FristTargetGoalDot.transform.position.x + (i+1) * 2, 
                m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2 , 0));
            // Only answer bars get these components. The reference bar, which shares the
            // SelectTargetGroup parent that the input handlers test, gets neither.
            m_SelectTarget.AddComponent<OnMouseAction>();
            m_SelectTarget.AddComponent<BoxCollider2D>();
            m_SelectTarget.GetComponent<BoxCollider2D>().size = new Vector2(m_targetBorderX, m_targetBorderY);
            m_SelectTarget.GetComponent<BoxCollider2D>().isTrigger = true;
            //初始化时就显示一个淡淡的背景
            iTween.ColorTo(m_SelectTarget, iTween.Hash("a", 0.4f,"time", 0));
            // Each bar gets its own hidden number panel, shown when the bar is hovered or
            // selected.
            InitNumberPanel(m_SelectTarget);
            // Every answer bar gets a fixed pool of 15 side marks, more than the largest
            // denominator 12. Any denominator picked later just shows and arranges the first d
            // marks.
            InitSelectTarget_Side(m_SelectTarget.transform.Find("Side").gameObject,
                15, false,false);
        }
    }

    /// <summary>
    /// Creates the pole and one button per denominator of the current question, all parented to the
    /// button group.
    /// </summary>
    private void InitSelectButton()
    {
        m_Pole = Instantiate(m_PolePrefab);
        m_Pole.name = "Pole";
        m_Pole.transform.position = m_SelectButtonGoalDot.transform.position;
        for (int i = 0; i < m_Denominator_IncludeTargetIst[m_currentTest].Count; i++)
        {
            m_SelectButton = Instantiate(m_SelectButtonPrefab);
            // The button name is the denominator as text; clicks parse it back with int.Parse.
            m_SelectButton.name = m_Denominator_IncludeTargetIst[m_currentTest][i].ToString();
            m_SelectButton.transform.Find("Text/Number").GetComponent<TextMesh>().text = m_Denominator_IncludeTargetIst[m_currentTest][i].ToString();
            m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
            // The group sits at the origin, so writing the dot's world position into localPosition
            // puts every button on the dot before centring.
            m_SelectButton.transform.localPosition = m_SelectButtonGoalDot.transform.position;
            m_SelectButton.AddComponent<OnMouseAction>();
            m_SelectButtonIst.Add(m_SelectButton);
        }
        // Buttons start stacked on one point and are then spread symmetrically about it. Example:
        // 12 buttons at 1.2 spacing sit at ±0.6, ±1.8 ... ±6.6.
        CentreArrangeTarget(m_SelectButtonIst, 1.2F, false, ArrangeType.CentreArrangeHorizontal);//此处使得目标居中排列
    }

    /// <summary>
    /// The ref parameter makes the caller's field point at the new bar, which the caller then keeps
    /// configuring.
    /// </summary>
    private void InitSelectTarget(ref GameObject Obj, Vector3 Pos)
    {
        Obj = Instantiate(m_SelectTargetPrefab);
        Obj.name = "SelectTarget";
        Obj.transform.parent = m_SelectTargetGroup.transform;
        Obj.transform.localPosition = Pos;
        // Rims start grey. The reference and answer bars share this look.
        Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().color = m_SelectTargetRim; 
    }

    /// <summary>
    /// Clears the shared mark list and fills it with the new marks only, so afterwards it refers to
    /// this parent alone.
    /// </summary>
    private void InitSelectTarget_Side(GameObject Parent, int Num, bool IsShow, bool IsArrange)
    {
        m_CurrentTargetSideIst.Clear();
        for (int i = 0; i < Num; i++)
        {
            m_SelectTargetSide = Instantiate(m_SelectTargetSidePrefab);
            m_SelectTargetSide.name = "SelectTargetSide";
            m_SelectTargetSide.transform.parent = Parent.transform;
            // Every mark starts on the bar's bottom edge. Later arranging chains them upward from
            // mark 0.
            m_SelectTargetSide.transform.localPosition = new Vector3(0, -m_targetBorderY/2, 0);
            m_SelectTargetSide.GetComponent<SpriteRenderer>().color = m_SelectTargetRim;
            m_SelectTargetSide.SetActive(IsShow);
            m_CurrentTargetSideIst.Add(m_SelectTargetSide);
        }
        // With IsArrange, Num is used as an index into m_TargetSizeIst, so it must be 12 or less.
        // The 15-mark pool is created unarranged for that reason.
        if (IsArrange)
        {
            // Marks are stacked one part height apart upward from the bottom, so Num marks split
            // the bar into Num parts.
            ArrangeTarget(m_CurrentTargetSideIst, 0, m_TargetSizeIst[Num], ArrangeType.OneRowRandomNumVertical);
        }
        // Mark 0 lies on the bar's bottom edge, so its renderer is turned off and only the inner
        // dividers are drawn.
        m_CurrentTargetSideIst[0].GetComponent<SpriteRenderer>().enabled = false;
    }

    /// <summary>
    /// Creates Num parts stacked with the part height of Denominator. Answer bars pass the same
    /// value for both, so the parts fill the whole bar. IsShow false leaves them invisible until
    /// hover.
    /// </summary>
    private void InitSelectTarget_Target(GameObject Parent, int Num, int Denominator, bool IsShow,bool IsCollider)
    {
        m_CurrentTargetTargetIst.Clear();
        for (int i = 0; i < Num; i++)
        {
            InitTraget(ref m_Target, Denominator, m_TargetColor, IsCollider);
            // Parts are named 1..n. The click handlers parse this name as the numerator, so the
            // name is the count of parts filled up to and including this one.
            m_Target.name = (i + 1).ToString();
            m_Target.transform.parent = Parent.transform;
            m_Target.transform.localPosition = new Vector3(0, -m_targetBorderY/2, 0);
            TargetIsShow(m_Target, IsShow);
            m_CurrentTargetTargetIst.Add(m_Target);
        }
        // The part height of the chosen denominator spaces the parts. Part k starts at the top of
        // part k-1, so the parts tile the bar from the bottom.
        ArrangeTarget(m_CurrentTargetTargetIst, 0, m_TargetSizeIst[Denominator], ArrangeType.OneRowRandomNumVertical);
    }
    /// <summary>
    /// Each part's Target and Rim are scaled to the part height, with the Top edge at that height
    /// and the Bottom edge at 0, so one part spans one slice of the bar.
    /// </summary>
    private void InitTraget(ref GameObject Obj, int Denominator, Color32 Targetcolor, bool IsCollider)
    {
        Obj = Instantiate(m_TargetPrefab);
        Obj.name = "TargetChild";
        Obj.transform.Find("Target").localScale = new Vector3(1, m_TargetSizeIst[Denominator], 1);
        Obj.transform.Find("Rim").localScale = new Vector3(1, m_TargetSizeIst[Denominator], 1);
        Obj.transform.Find("Side/Top").transform.localPosition = new Vector3(0, m_TargetSizeIst[Denominator], 0);
        Obj.transform.Find("Side/Buttom").transform.localPosition = new Vector3(0, 0, 0);
        Obj.transform.Find("Target").GetComponent<SpriteRenderer>().color = Targetcolor;
        Obj.transform.Find("Rim").GetComponent<SpriteRenderer>().color = m_TargetRimColor;
        Obj.transform.Find("Side/Top").GetComponent<SpriteRenderer>().color = m_TargetRimColor;
        Obj.transform.Find("Side/Buttom").GetComponent<SpriteRenderer>().color = m_TargetRimColor;

        
        // Only answer-bar parts get a collider and OnMouseAction, which lets hover and click pick
        // a part count. Reference-bar parts stay unselectable.
        if (IsCollider)
        {
            Obj.AddComponent<BoxCollider2D>();
            // The sprite pivot is at the part's bottom, so the collider is offset up by half its
            // height to cover the visible part.
            Obj.GetComponent<BoxCollider2D>().size = new Vector2(1.6f, m_TargetSizeIst[Denominator]);
            Obj.GetComponent<BoxCollider2D>().offset = new Vector2(0, m_TargetSizeIst[Denominator] / 2);
            Obj.GetComponent<BoxCollider2D>().isTrigger = true;
            Obj.AddComponent<OnMouseAction>();
        }
    }
    /// <summary>
    /// Only the child renderers are toggled. The part object and its collider stay active, so a
    /// hidden part still takes hover and click events.
    /// </summary>
    private void TargetIsShow(GameObject Obj, bool IsShow)
    {
        Obj.transform.Find("Target").gameObject.SetActive(IsShow);
        Obj.transform.Find("Rim").gameObject.SetActive(IsShow);
        Obj.transform.Find("Side/Top").gameObject.SetActive(IsShow);
        Obj.transform.Find("Side/Buttom").gameObject.SetActive(IsShow);

    }

    /// <summary>
    /// Creates the floor for this question. The floor sits at the height a correct fill reaches,
    /// and its side pieces are sized around the answer bars.
    /// </summary>
    private void InitFloor()
    {
        m_Floor = Instantiate(m_FloorPrefab);
        m_Floor.name = "Floor";
        // The floor top sits at the target fraction's height above the ground bar top, so a
        // correct fill lines up with it. Example: 3/4 with part height 0.75 gives 2.25.
        float TempDotY = m_Ground.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.max.y + 
            m_TargetNumber_Numerator[m_currentTest] * m_TargetSizeIst[m_TargetNumber_Denominator[m_currentTest]];
        m_Floor.transform.position = new Vector3(0, TempDotY, 0);
        m_LeftFloor = m_Floor.transform.Find("Left").gameObject;
        m_RighFloor = m_Floor.transform.Find("Right").gameObject;
        // The left piece is 2 wide at x -8, where InvokeFinish drops the player.
        m_LeftFloor.transform.localScale = new Vector3(2, 1, 1);
        // The right floor is shortened by 2 per answer bar, matching the 2-unit bar spacing.
        m_RighFloor.transform.localScale = new Vector3(12 - m_RightCounts[m_currentTest] * 2, 1, 1);
        m_LeftFloor.transform.localPosition = new Vector3(-8, 0, 0);
        m_RighFloor.transform.localPosition = new Vector3(8, 0, 0);
    }

    /// <summary>
    /// Places the panel 0.1 above the bar top, with both the integer and fraction parts hidden, and
    /// keeps it off until the bar is hovered or selected.
    /// </summary>
    private void InitNumberPanel(GameObject Parent)
    {
        m_NumberPanel = Instantiate(m_NumberPanelPrefab);
        m_NumberPanel.name = "NumberPanel";
        m_NumberPanel.transform.parent = Parent.transform;
        m_NumberPanel.transform.localPosition = new Vector3(0, m_targetBorderY/2 + 0.1f, 0);
        m_NumberPanel.transform.Find("Integer").gameObject.SetActive(false);
        m_NumberPanel.transform.Find("Fraction").gameObject.SetActive(false);
        m_NumberPanel.SetActive(false);
    }

    /// <summary>
    /// Creates a label under the text group, so it rises and fades with the group. Answers pass
    /// IsInt false and always read n/d, for example 4/4 rather than 1.
    /// </summary>
    private void InitText(Vector3 Pos, int Numerator, int Denominator, bool IsInt)
    {
        m_FractionText = Instantiate(m_FractionTextPrefab);
        m_FractionText.name = "FractionText";
        m_FractionText.transform.parent = m_TextGroup.transform;
        m_FractionText.transform.localPosition = Pos;
        if (IsInt)
        {
            if (Numerator == Denominator)
            {
                m_FractionText.transform.Find("Integer").gameObject.SetActive(true);
                m_FractionText.transform.Find("Integer").GetComponent<TextMesh>().text = "1";
                m_FractionText.transform.Find("Fraction").gameObject.SetActive(false);
            }
            else
            {
                m_FractionText.transform.Find("Integer").gameObject.SetActive(false);
                m_FractionText.transform.Find("Fraction").gameObject.SetActive(true);
                m_FractionText.transform.Find("Fraction/Numerator").GetComponent<TextMesh>().text = Numerator.ToString();
                m_FractionText.transform.Find("Fraction/Denominator").GetComponent<TextMesh>().text = Denominator.ToString();
            }
        }
        else
        {
            m_FractionText.transform.Find("Integer").gameObject.SetActive(false);
            m_FractionText.transform.Find("Fraction").gameObject.SetActive(true);
            m_FractionText.transform.Find("Fraction/Numerator").GetComponent<TextMesh>().text = Numerator.ToString();
            m_FractionText.transform.Find("Fraction/Denominator").GetComponent<TextMesh>().text = Denominator.ToString();
        }
    }

    /// <summary>
    /// Each sign is a separate object under the text group. The ref parameter lets ProduceSign
    /// colour the latest one.
    /// </summary>
    private void InitSignText(ref GameObject TextTarget, Vector3 TextPos, string TextNum)
    {
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();

    }

    /// <summary>
    /// Spreads the first CurrentNum marks one part height apart. Marks past that count are left
    /// where they are. CurrentNum must be 12 or less because it indexes m_TargetSizeIst.
    /// </summary>
    private void ArrangeSelectSmallMark(List<GameObject> Ist, int CurrentNum)
    {
        // A count of 0 collapses all marks onto the first one, hiding the dividers.
        if (CurrentNum > 0)
        {
            ArrangeFixedNumberTarget(Ist, 0, m_TargetSizeIst[CurrentNum], ArrangeType.OneRowRandomNumVertical, CurrentNum);
        }
        else
        {
            // Spacing 0 across the whole list puts every mark back on mark 0's position.
            ArrangeFixedNumberTarget(Ist, 0, 0, ArrangeType.OneRowRandomNumVertical, Ist.Count);
        }
    }

    /// <summary>
    /// Chains positions from Ist[0], which never moves. FixedNum must not exceed Ist.Count, and
    /// only the two OneRow modes are handled.
    /// </summary>
    private void ArrangeFixedNumberTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int FixedNum)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal://一排横排，数量随机
                    for (int i = 1; i < FixedNum; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical://一排竖排，数量随机
                    for (int i = 1; i < FixedNum; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                    }
                    break;
            }

        }
    }

    /// <summary>
    /// Chains items to the right in steps of ObjdistanceX and adds GroupObjdistanceX before each
    /// index that is a multiple of SeveralGroup. Example: SeveralGroup 3 adds gaps before items 3,
    /// 6 and 9. SeveralGroup must be nonzero, since it divides.
    /// </summary>
    private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX ,int SeveralGroup,float GroupObjdistanceX)
    {
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                // A group gap is added before every index that is a multiple of SeveralGroup above
                // 1.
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
    /// Lays items out in blocks of Num. Each pass re-chains the rest of the list from the block
    /// start, and later passes overwrite earlier positions. Num must be nonzero.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:

                    // Row count is the ceiling of Count/Num. Example: 7 items, Num 3 gives 3 rows.
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                    {
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        for (int j = 1 + i * Num; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                    {
                        if (i * Num != 0)
                        {
                            Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        for (int j = 1 + i * Num; j < Ist.Count; j++)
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
    /// <summary>
    /// Chains each item from the previous one's world position. Item 0 is the anchor and must
    /// already be placed.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal://一排横排，数量随机
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical://一排竖排，数量随机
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
    /// Shifts items relative to where they already are, so the list has to start stacked on one
    /// point. A second call would spread it again. With IsTween the move runs over 1 second.
    /// </summary>
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal://居中横排，偶数用于分数，奇数用于整数
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    // With an even count the middle pair sit half a spacing either side of the
                    // centre. With an odd count the middle item stays and the others step a full
                    // spacing.
                    if (Ist.Count % 2 == 0)
                    {
                        float Var = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - Var, "time", 1.0f, "easeType", iTween.EaseType.easeOutSine));
                                }
                                else
                                {
                                    // The world position is written into localPosition; the two
                                    // match only while the parent sits at the origin, as the
                                    // groups here do.
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - Var,
                                                                                            Ist[Ist.Count / 2 - 1].transform.position.y,
                                                                                            Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                Var = Var + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - Var, "easeType", iTween.EaseType.easeOutSine, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Var,
                                                        Ist[i].transform.position.y,
                                                        Ist[i].transform.position.z);
                                }
                                Var = Var + Objdistance;
                            }
                        }

                        float Var2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + Var2, "easeType", iTween.EaseType.easeOutSine, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + Var2,
                                                                                            Ist[Ist.Count / 2].transform.position.y,
                                                                                            Ist[Ist.Count / 2].transform.position.z);
                                }
                                Var2 = Var2 + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + Var2, "easeType", iTween.EaseType.easeOutSine, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Var2,
                                                    Ist[i].transform.position.y,
                                                    Ist[i].transform.position.z);
                                }
                                Var2 = Var2 + Objdistance;
                            }
                        }


                    }
                    else
                    {
                        // Odd count, example: 3 items at spacing 1.2 move item 0 by -1.2 and item
                        // 2 by +1.2, and item 1 stays.
                        float Var = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - Var, "easeType", iTween.EaseType.easeOutSine, "time", 1.0f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Var,
                                                    Ist[i].transform.position.y,
                                                    Ist[i].transform.position.z);
                            }
                            Var = Var + Objdistance;
                        }
                        float Var2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + Var2, "easeType", iTween.EaseType.easeOutSine, "time", 1.0f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Var2,
                                                    Ist[i].transform.position.y,
                                                    Ist[i].transform.position.z);
                            }
                            Var2 = Var2 + Objdistance;
                        }
                    }
                    break;
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    if (Ist.Count % 2 == 0)
                    {
                        float Var = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - Var, "time", 1.0f, "easeType", iTween.EaseType.easeOutSine));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x,
                                                                                            Ist[Ist.Count / 2 - 1].transform.position.y - Var,
                                                                                            Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                Var = Var + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - Var, "easeType", iTween.EaseType.easeOutSine, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                                        Ist[i].transform.position.y - Var,
                                                        Ist[i].transform.position.z);
                                }
                                Var = Var + Objdistance;
                            }
                        }

                        float Var2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + Var2, "easeType", iTween.EaseType.easeOutSine, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x,
                                                                                            Ist[Ist.Count / 2].transform.position.y + Var2,
                                                                                            Ist[Ist.Count / 2].transform.position.z);
                                }
                                Var2 = Var2 + Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + Var2, "easeType", iTween.EaseType.easeOutSine, "time", 1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                                    Ist[i].transform.position.y + Var2,
                                                    Ist[i].transform.position.z);
                                }
                                Var2 = Var2 + Objdistance;
                            }
                        }


                    }
                    else
                    {
                        float Var = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - Var, "easeType", iTween.EaseType.easeOutSine, "time", 1.0f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                                    Ist[i].transform.position.y - Var,
                                                    Ist[i].transform.position.z);
                            }
                            Var = Var + Objdistance;
                        }
                        float Var2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + Var2, "easeType", iTween.EaseType.easeOutSine, "time", 1.0f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
                                                    Ist[i].transform.position.y + Var2,
                                                    Ist[i].transform.position.z);
                            }
                            Var2 = Var2 + Objdistance;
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
    /// Rebuilds the current question from its stored numbers, so the target and buttons do not
    /// change.
    /// </summary>
    private void RedoCurrentTest()
    {
        // Redo is ignored while an animation runs.
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    /// <summary>
    /// Tablet flow: touching a bar or button arms it, releasing on the same object commits it, and
    /// parts are previewed by touch and committed with the confirm button.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                // A bar's parts live under its CurrentTarget child, so this branch handles touches
                // on the parts of the chosen bar.
                if (m_buttonName.transform.parent.name == "CurrentTarget")
                {
                    for (int i = 0; i < m_CurrentTargetTargetIst.Count; i++)
                    {
                        TargetIsShow(m_CurrentTargetTargetIst[i], false);
                    }
                    // The count is reset before showing the new one, so dragging to a lower part
                    // shrinks the fill.
                    RefreshNumberPanel_Numerator(m_burronTarget, 0);
                    // The previewed count is stored here rather than on press, so confirm commits
                    // the last part touched.
                    m_buttonNumerator = int.Parse(m_buttonName.name);
                    for (int i = 0; i < m_buttonNumerator; i++)
                    {
                        TargetIsShow(m_CurrentTargetTargetIst[i], true);
                    }
                    RefreshNumberPanel_Numerator(m_burronTarget, m_buttonNumerator);
                    // Confirm is offered only after a part has been previewed. Committing or
                    // redoing hides it again.
                    ChangeiOSConfirmButton(true);
                }
                break;
            case "exit":
                // Leaving an armed bar before release cancels the preview and hides the buttons
                // again.
                if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick)
                {
                    if (m_IsSelectTargetClick_Touch == m_buttonName)
                    {
                        m_IsSelectTargetClick_Touch = null;
                        m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(false);
                        m_SelectButtonGroup.SetActive(false);
                        m_Pole.SetActive(false);
                    }
                    
                }
                // Leaving an armed button clears its highlight, blanks the panel and collapses the
                // marks.
                if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick)
                {
                    if (m_IsSelectButtonClick_Touch == m_buttonName)
                    {
                        m_IsSelectButtonClick_Touch = null;
                        for (int i = 0; i < m_SelectButtonIst.Count; i++)
                        {
                            m_SelectButtonIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        }
                        RefreshNumberPanel_Denominator(m_burronTarget, 0);
                        for (int i = 0; i < m_CurrentTargetSideIst.Count; i++)
                        {
                            m_CurrentTargetSideIst[i].SetActive(false);
                        }
                        ArrangeSelectSmallMark(m_CurrentTargetSideIst, 0);
                    }
                }
                break;
            case "down":
                // On tablets, "down" only arms a candidate. "up" on the same object commits it,
                // and "exit" on it cancels.
                if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick)
                {
                    m_IsSelectTargetClick_Touch = m_buttonName;
                    m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(true);
                    m_SelectButtonGroup.SetActive(true);
                    m_Pole.SetActive(true);

                }
                if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick)
                {
                    m_IsSelectButtonClick_Touch = m_buttonName;
                    m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    RefreshNumberPanel_Denominator(m_burronTarget, int.Parse(m_buttonName.name));
                    for (int i = 0; i < int.Parse(m_buttonName.name); i++)
                    {
                        m_CurrentTargetSideIst[i].SetActive(true);
                    }
                    ArrangeSelectSmallMark(m_CurrentTargetSideIst, int.Parse(m_buttonName.name));

                }

                // Fill is committed only on confirm; before that the touched part is just a
                // preview.
                if (sender == p_iOSConfirmButton)
                {
                    // The stored numerator's parts are re-shown before the drop, so the committed
                    // fill matches the preview.
                    for (int i = 0; i < m_buttonNumerator; i++)
                    {
                        TargetIsShow(m_CurrentTargetTargetIst[i], true);
                    }
                    m_duringAnimation = true;
                    ClickNumerator();
                    ChangeiOSConfirmButton(false);
                }
                break;
            case "up":
                if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick)
                {
                    // The selection is committed only if the press started on this same bar.
                    if (m_IsSelectTargetClick_Touch == m_buttonName)
                    {
                        m_IsSelectTargetClick_Touch = null;
                        m_burronTarget = m_buttonName;
                        m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(true);
                        m_SelectButtonGroup.SetActive(true);
                        m_Pole.SetActive(true);
                        // The bar gate closes so no second bar can be chosen until InitState
                        // reopens it.
                        m_IsSelectTargetClick = false;
                        SelectTarget(m_burronTarget);

                    }

                }
                if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick)
                {
                    if (m_IsSelectButtonClick_Touch == m_buttonName)
                    {
                        m_IsSelectButtonClick_Touch = null;
                        // Releasing the armed button commits its denominator, records it as used,
                        // builds that many hidden parts on the bar, and fades the button row away.
                        m_buttonDenominator = int.Parse(m_buttonName.name);
                        RefreshNumberPanel_Denominator(m_burronTarget, m_buttonDenominator);
                        ArrangeSelectSmallMark(m_CurrentTargetSideIst, m_buttonDenominator);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_ClickTargetIst.Add(m_buttonName);
                        m_IsSelectButtonClick = false;
                        SelectButtonInitTarget();
                        // A zero-delay Invoke runs the fade on a later frame rather than inside
                        // this click handler.
                        Invoke("HideUnnecessaryTarget", 0);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Desktop flow: hovering previews, pressing commits. Each branch is chosen by the sender's
    /// parent name and the matching gate flag.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input is ignored while the fill and judgement animations run, until the next state
        // resets this flag.
        if (m_duringAnimation)
        {
            return;
        }
        // The base class handles its own buttons first and may set p_blocked, which stops
        // everything below.
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        // Redo fires only on press. The status-bar check below then ends handling for status-bar
        // senders.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        // Status bar clicks are handled by the base class only.
        if (sender.transform.parent == p_statusBar.transform)
        {

            return;
        }
        // The confirm button does not replace m_buttonName, so on tablets confirm still acts on
        // the part that was last touched.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;//用于接收点击按钮狂的值，此处增加了iOSConfirmButton判断
        }
        // Tablets use the arm-and-release flow, and other devices the hover-and-click flow.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    // Hovering an unpicked bar only previews its panel and the button row. Nothing
                    // is committed until a press.
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick)
                    {
                        m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(true);
                        m_SelectButtonGroup.SetActive(true);
                        m_Pole.SetActive(true);

                    }
                    // Hovering a button previews its denominator on the panel and spreads that
                    // many marks on the chosen bar.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick)
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        RefreshNumberPanel_Denominator(m_burronTarget, int.Parse(m_buttonName.name));
                        for (int i = 0; i < int.Parse(m_buttonName.name); i++)
                        {
                            m_CurrentTargetSideIst[i].SetActive(true);
                        }
                        ArrangeSelectSmallMark(m_CurrentTargetSideIst, int.Parse(m_buttonName.name));

                    }
                    if (m_buttonName.transform.parent.name == "CurrentTarget")
                    {
                        // Hover shows parts 1 to n, and exit hides them all, so moving to a lower
                        // part goes through an exit that clears the fill first.
                        for (int i = 0; i < int.Parse(m_buttonName.name); i++)
                        {
                            TargetIsShow(m_CurrentTargetTargetIst[i], true);
                        }
                        RefreshNumberPanel_Numerator(m_burronTarget, int.Parse(m_buttonName.name));
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick)
                    {

                        m_buttonName.transform.Find("NumberPanel").gameObject.SetActive(false);
                        m_SelectButtonGroup.SetActive(false);
                        m_Pole.SetActive(false);

                    }
                    // After a button is committed its gate is closed, so this reset is skipped and
                    // the committed marks stay.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick)
                    {
                        for (int i = 0; i < m_SelectButtonIst.Count; i++)
                        {
                            m_SelectButtonIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        }
                        RefreshNumberPanel_Denominator(m_burronTarget, 0);
                        for (int i = 0; i < m_CurrentTargetSideIst.Count; i++)
                        {
                            m_CurrentTargetSideIst[i].SetActive(false);
                        }
                        ArrangeSelectSmallMark(m_CurrentTargetSideIst, 0);
                    }
                    if (m_buttonName.transform.parent.name == "CurrentTarget")
                    {
                        for (int i = 0; i < m_CurrentTargetTargetIst.Count; i++)
                        {
                            TargetIsShow(m_CurrentTargetTargetIst[i], false);
                        }
                        RefreshNumberPanel_Numerator(m_burronTarget, 0);
                    }
                    break;
                case "down":
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup" && m_IsSelectTargetClick)
                    {
                        m_burronTarget = m_buttonName;
                        m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(true);
                        m_SelectButtonGroup.SetActive(true);
                        m_Pole.SetActive(true);

                        m_IsSelectTargetClick = false;
                        SelectTarget(m_burronTarget);


                    }
                    // The marks were already shown and spread by the hover event, so a press only
                    // commits the denominator and builds the parts.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick)
                    {
                        m_buttonDenominator = int.Parse(m_buttonName.name);
                        RefreshNumberPanel_Denominator(m_burronTarget, m_buttonDenominator);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_ClickTargetIst.Add(m_buttonName);

                        m_IsSelectButtonClick = false;
                        SelectButtonInitTarget();
                        Invoke("HideUnnecessaryTarget", 0);

                    }
                    if (m_buttonName.transform.parent.name == "CurrentTarget")
                    {
                        // A press on part n commits n as the numerator and starts the drop. The
                        // animation flag then blocks further input.
                        m_buttonNumerator = int.Parse(m_buttonName.name);
                        for (int i = 0; i < m_buttonNumerator; i++)
                        {
                            TargetIsShow(m_CurrentTargetTargetIst[i], true);
                        }
                        m_duringAnimation = true;
                        ClickNumerator();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Finds the panel texts of the given bar and caches them in fields for
    /// RefreshNumberPanel_Numerator. 0 hides the fraction and blanks both texts.
    /// </summary>
    private void RefreshNumberPanel_Denominator(GameObject obj, int Denominator)
    {
        GameObject NumberPanelText_Fraction = obj.transform.Find("NumberPanel/Fraction").gameObject;
        m_NumberPanelText_Denominator = NumberPanelText_Fraction.transform.Find("Denominator").gameObject;
        m_NumberPanelText_Numerator = NumberPanelText_Fraction.transform.Find("Numerator").gameObject;

        if (Denominator > 0)
        {
            NumberPanelText_Fraction.SetActive(true);
            m_NumberPanelText_Denominator.GetComponent<TextMesh>().text = Denominator.ToString();
            // The numerator is blanked whenever a new denominator is shown, so a stale numerator
            // is never paired with it.
            m_NumberPanelText_Numerator.GetComponent<TextMesh>().text = null;
        }
        else
        {
            NumberPanelText_Fraction.SetActive(false);
            m_NumberPanelText_Numerator.GetComponent<TextMesh>().text = null;
            m_NumberPanelText_Denominator.GetComponent<TextMesh>().text = null;
        }
    }

    /// <summary>
    /// This writes to the numerator text cached by RefreshNumberPanel_Denominator, so that method
    /// must run first for the same bar.
    /// </summary>
    private void RefreshNumberPanel_Numerator(GameObject obj, int Numerator)
    {
        // 0 blanks the numerator, which the exit handlers use to clear a preview.
        if (Numerator > 0)
        {
            m_NumberPanelText_Numerator.GetComponent<TextMesh>().text = Numerator.ToString();
        }
        else
        {
            m_NumberPanelText_Numerator.GetComponent<TextMesh>().text = null;
        }
    }
    private void SelectTarget(GameObject obj)
    {
        // The bar fades to full opacity; the denominator buttons accept clicks only after this
        // finishes, through ToAfter.
        iTween.ColorTo(obj, iTween.Hash("a", 1, "time", 0.5f, "oncomplete", "ToAfter", "oncompletetarget", gameObject));
        // Turning off the collider stops the same bar from being picked again.
        obj.GetComponent<BoxCollider2D>().enabled = false;
        //需要重新赋值。不然一公的话只能点击一次
        m_CurrentTargetSideIst.Clear();
        // The list is rebuilt from the bar's Side children in child order, so the first d marks
        // are the ones the buttons show.
        for (int i = 0; i < obj.transform.Find("Side").childCount; i++)
        {
            m_CurrentTargetSideIst.Add(obj.transform.Find("Side").GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Called by name as the iTween completion of the bar fade.
    /// </summary>
    private void ToAfter()
    {
        m_IsSelectButtonClick = true;
    }

    //初始化目标时需要选择类型
    private void SelectButtonInitTarget()
    {
        InitSelectTarget_Target(m_burronTarget.transform.Find("CurrentTarget").gameObject, m_buttonDenominator,
            m_buttonDenominator, false ,true);

    }

    /// <summary>
    /// Fades the button row and pole over 0.5 seconds, then HideTween turns each one off.
    /// </summary>
    private void HideUnnecessaryTarget()
    {
        iTween.ColorTo(m_SelectButtonGroup, iTween.Hash("a", 0f, "time", 0.5f, "oncomplete", "HideTween", "oncompleteparams", m_SelectButtonGroup, "oncompletetarget", gameObject));
        iTween.ColorTo(m_Pole, iTween.Hash("a", 0f, "time", 0.5f, "oncomplete", "HideTween", "oncompleteparams", m_Pole, "oncompletetarget", gameObject));
    }

    /// <summary>
    /// iTween passes the faded object in through oncompleteparams.
    /// </summary>
    private void HideTween(GameObject I)
    {
        I.SetActive(false);
        // Alpha is restored after deactivation so the group is opaque again the next time it is
        // shown.
        iTween.ColorTo(I, iTween.Hash("a", 1, "time", 0.5f));
    }
    private void Hide(GameObject I)
    {
        I.SetActive(false);
    }

    /// <summary>
    /// Starts the result sequence. The bar drops, then ProduceText raises the fill, then
    /// JudgeResult decides, each step chained through an iTween oncomplete.
    /// </summary>
    private void ClickNumerator()
    {
        // Part colliders are switched off so hovering or clicking cannot change the fill during
        // the drop animation.
        foreach(GameObject I in m_CurrentTargetTargetIst){
            I.GetComponent<BoxCollider2D>().enabled = false;
        }
        // The bar drops half its height, then ProduceText raises its fill to the chosen height and
        // JudgeResult runs when that finishes.
        iTween.MoveBy(m_burronTarget, iTween.Hash("y", -m_targetBorderY/2, "time", 1, "delay", 0.5f, "oncomplete", "ProduceText", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Places the answer label 0.65 above the panel, swaps the panel for the fill marker, and
    /// restarts the marker at the bar bottom before raising it.
    /// </summary>
    private void ProduceText()
    {
        Vector3 TempPos = new Vector3(m_burronTarget.transform.Find("NumberPanel").position.x,
                                    m_burronTarget.transform.Find("NumberPanel").position.y + 0.65f, 0);
        InitText(TempPos, m_buttonNumerator, m_buttonDenominator, false);
        m_burronTarget.transform.Find("NumberPanel").gameObject.SetActive(false);
        m_burronTarget.transform.Find("Floor").gameObject.SetActive(true);
        m_burronTarget.transform.Find("Floor").localPosition = new Vector3(0, -m_targetBorderY/2, 0);
        // The fill rises by numerator times the part height. Example: 3/6 on a bar of height 3
        // rises 3*0.5 = 1.5, the same as 1/2.
        iTween.MoveBy(m_burronTarget.transform.Find("Floor").gameObject, iTween.Hash("y", m_buttonNumerator * m_TargetSizeIst[m_buttonDenominator], "speed", 3, "easetype", iTween.EaseType.easeOutSine, "oncomplete", "JudgeResult", "oncompletetarget", gameObject));

    }

    /// <summary>
    /// Compares the committed answer with the current question's target and marks the bar with a
    /// sign.
    /// </summary>
    private void JudgeResult()
    {
        // Cross-multiplication decides equality, so no division or rounding is involved. Example:
        // target 1/2 against an answer of 2/4 gives 2*2 == 4*1, which is equal.
        if (m_TargetNumber_Denominator[m_currentTest] * m_buttonNumerator == m_buttonDenominator * m_TargetNumber_Numerator[m_currentTest])
        {
            m_currentTestIsCorrect = true;
            // The sign goes 1 unit left of the bar, at the reference label's height, between the
            // two fractions.
            Vector3 TempPos = new Vector3(m_burronTarget.transform.position.x - 1, 
                m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.75f, 0);
            ProduceSign(TempPos, new Color32(51, 51, 51, 255), true);
            // A correct answer goes through the state machine, which decides whether more bars
            // remain. A wrong answer ends the question directly without changing the state.
            FinishState();//状态更新
        }
        else
        {
            m_currentTestIsCorrect = false;
            Debug.Log(m_ClickTargetIst.Count + "点击次数");
            Debug.Log(m_targetBorderX + "点击次数");
            // The miss marker is placed under the bar just used. Answer bars sit 2 units apart
            // starting 2 right of the first bar. Example: with one bar used and the first bar at x
            // = -5, x = -5 + 0.5*2 + 0.5 = -3.5.
            m_ErrorGoalDot.transform.position = new Vector3(m_FristTargetGoalDot.transform.position.x + (m_ClickTargetIst.Count-0.5f) * 2 +
                0.5f, 0, 0);//target宽度更改方便处理
            Vector3 TempPos = new Vector3(m_burronTarget.transform.position.x - 1,
                m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2 + 0.75f, 0);
            ProduceSign(TempPos, new Color32(255, 90, 90, 255), false);
            InvokeFinish();
        }
    }

    /// <summary>
    /// Draws "=" or "≠" in the given colour, dark grey for equal and red for not equal.
    /// </summary>
    private void ProduceSign(Vector3 Pos, Color32 color, bool IsEqual)
    {
        if (IsEqual)
        {
            InitSignText(ref m_SignTextMesh, Pos, "=");
        }
        else
        {
            InitSignText(ref m_SignTextMesh, Pos, "≠");
        }
        m_SignTextMesh.GetComponent<TextMesh>().color = color;
    }


    //*******************************新手***********************//
    private void InitState()
    {
        switch (m_LevelState)
        {
            case LevelState.None:
                m_LevelState = LevelState.Play;
                m_NextLevelState = LevelState.Play;
                break;
            case LevelState.Play:
                // The question ends once the learner has used as many bars as the question offers.
                // Otherwise the used buttons are greyed out below and another empty bar can be
                // picked.
                if (m_ClickTargetIst.Count == m_RightCounts[m_currentTest])
                {
                    m_NextLevelState = LevelState.Finish;
                    FinishState();
                }
                else
                {
                    // Reopening the bar gate and clearing the animation flag lets the learner pick
                    // the next empty bar.
                    m_IsSelectTargetClick = true;
                    m_duringAnimation = false;

                    for (int i = 0; i < m_ClickTargetIst.Count; i++)
                    {
                        // Used denominator buttons lose their collider and show the error mark, so
                        // the same denominator cannot be tried twice on one question.
                        m_ClickTargetIst[i].GetComponent<CircleCollider2D>().enabled = false;
                        m_ClickTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        m_ClickTargetIst[i].transform.Find("Error").gameObject.SetActive(true);
                        // Time 0 applies the 0.3 alpha at once.
                        iTween.ColorTo(m_ClickTargetIst[i], iTween.Hash("a", 0.3f, "time", 0));
                    }
                }
                break;

        }
    }
    //启用新手完成状态转换为播放状态
    private void FinishState()
    {
        switch (m_NextLevelState)
        {
            case LevelState.None:
                return;
            case LevelState.Play:
                InitState();
                break;
            case LevelState.Finish:
                // Labels dim to 0.4 alpha over half a second when the question is finished.
                iTween.ColorTo(m_TextGroup, iTween.Hash("a", 0.4f, "time", 0.5f));
                InvokeFinish();
                // This is reset to None before the assignment below, so the finished question
                // leaves both states None. InitState's None branch then restarts at Play when
                // BuildSectionUI runs again.
                m_NextLevelState = LevelState.None;
                break;
        }
        m_LevelState = m_NextLevelState;
    }
    //*********************************************************************//

    private void InvokeFinish()
    {
        // The player is placed on top of the left floor, 0.05 above it, so it does not start
        // overlapping.
        p_player.transform.position = new Vector3(-8, m_LeftFloor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y+0.05f, 0);
        // After a 0.5 second delay the labels rise by one bar height over 1 second.
        iTween.MoveBy(m_TextGroup, iTween.Hash("y", m_targetBorderY, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutSine));
        // Finish waits 0.5 s so the text lift has started.
        Invoke("Finish", 0.5f);
    }

    /// <summary>
    /// Shows the player and reports the outcome. Only a correct answer advances m_currentTest and
    /// the progress shown.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {

            // The index is raised before the percentage so that the question just finished counts.
            m_currentTest++;
            // Progress is the fraction of questions done. Example: the 3rd correct of 8 gives
            // 0.375.
            percentage = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            // The player update runs on both outcomes; on a wrong answer the beacon is also moved
            // to the miss marker.
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }

    }

    /// <summary>
    /// The beacon marks the bar that got the wrong answer.
    /// </summary>
    private void FailedEffect()
    {
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }

    /// <summary>
    /// Destroying the groups removes every bar, button and text under them, so rebuilding never
    /// stacks on old objects.
    /// </summary>
    private void ClearALLTarget()
    {
        if (m_Pole != null)
        {
            Destroy(m_Pole);
        }
        if (m_Floor != null)
        {
            Destroy(m_Floor);
        }
        if (m_SelectButtonGroup != null)
        {
            Destroy(m_SelectButtonGroup);
        }
        if (m_SelectTargetGroup != null) {
            Destroy(m_SelectTargetGroup);
        }
        if (m_TextGroup!=null) {
            Destroy(m_TextGroup);
        }
        // The lists are cleared here because the objects they point to are being destroyed.
        m_SelectButtonIst.Clear();
        m_ClickTargetIst.Clear();
    }
    /// <summary>
    /// All per-question flags are reset before the UI is rebuilt for m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        m_duringAnimation = false;
        m_IsSelectTargetClick = true;
        m_IsSelectButtonClick = false;
        m_buttonDenominator = 0;
        m_buttonNumerator = 0;
        m_IsSelectTargetClick_Touch = null;
        m_IsSelectButtonClick_Touch = null;
        BuildSectionUI();
    }
}
