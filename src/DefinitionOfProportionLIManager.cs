/*
 * Runs a ratio exercise. InitGameVariables generates seven questions for the current difficulty;
 * each is a ratio of whole numbers, of one-place decimals or of two fractions, with one
 * proportional option and three others. BuildSectionUI shows the current question beside four
 * shuffled option buttons, each carrying inner and outer product prompts. A pick sets
 * m_duringAnimation, which blocks all input, and starts a chain of iTween completions and Invoke
 * delays: the pick rises, it and the question are copied into a worked area, then judged, with a
 * verdict and sign. Finish reports to the status bar, and NewTest clears the scene objects and
 * rebuilds them for m_currentTest.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Vectrosity;
using System.Linq;

public class DefinitionOfProportionLIManager : SectionManager
{
    //提示按钮中的元素
    private GameObject m_buttonName;//当前选择选项的名字
    /// <summary>
    /// Display position of the picked button, parsed from its name by both click paths.
    /// JudgeSelectResult maps it through m_SelectButtonIndexs to find which generated option that
    /// button carried.
    /// </summary>
    private int m_ButtonClickNum;//点击按钮序号
    /// <summary>
    /// Option button pressed on a tablet and not yet released or left. A release commits a pick
    /// only while this is set, and leaving the pressed button clears it again.
    /// </summary>
    private GameObject m_IsClickButton;//当前按下的选择按钮

    //预设
    private GameObject m_GroundPrefab;
    private GameObject m_FunctionGotPrefab;//目标脚本点
    private GameObject m_PanelPrefab;
    private GameObject m_UnEqualPrefab;
    private GameObject m_IntegerTextPrefab;
    private GameObject m_FractionTextPrefab;
    private GameObject m_PromptPanelPrefab;
    private GameObject m_SelectButtonPrefab;
    private GameObject m_TextMeshPrefab;
    //实际对象
    private GameObject m_Ground;
    /// <summary>
    /// Placed at the world origin; its goal-dot children mark where the panel, question, signs,
    /// option buttons, judging height and worked rows go, and survive every rebuild.
    /// </summary>
    private GameObject m_FunctionGot;//目标脚本点
    private GameObject m_UnEqual;
    private GameObject m_IntegerText;
    private GameObject m_FractionText;//分数
    //分数分子分母横线文字
    private GameObject m_FractionText_Denominator;//分母
    /// <summary>
    /// Scratch references to the parts of the fraction most recently built by InitFraction; each
    /// call overwrites them, so they are only valid inside that call.
    /// </summary>
    private GameObject m_FractionText_Numerator;//分子
    private GameObject m_FractionText_Line;//线
    //页面展示框物体
    private GameObject m_Panel;
    //提示面板物体
    private GameObject m_PromptPanel;
    //选择按钮物体
    private GameObject m_SelectButtonTarget;
    //初始目标
    private GameObject m_InitialTarget;
    //初始数字
    private GameObject m_InitialNumber;
    //初始等号符号
    private GameObject m_InitialEqualSignText;
    //初始疑问符号
    private GameObject m_InitialDoubtSignText;
    //临时产生的物体
    private GameObject TempResultText;
    //判断结果的结果符号
    private GameObject m_ResultSign;
    //选择按钮的组
    private GameObject m_SelectButtonGroup;
    //文字组
    private GameObject m_TextGroup;

    //复制的目标，用于在顶部进行对比
    private GameObject m_CopyTarget;
    //复制的提示目标,左脑右脑的面板
    private GameObject m_CopyPromptTarget;

    //目标脚本点物体
    private GameObject m_TargetGoalDot;
    /// <summary>
    /// Goal dots taken from m_FunctionGot: the sign dot places the "=" and "?",
    /// m_JudgeResultGoalDot gives the height the pick and question rise to, and m_ResolveGoalDot
    /// anchors the rows of the worked area.
    /// </summary>
    private GameObject m_SignGoalDot;
    private GameObject m_PanelGoalDot;
    private GameObject m_SelectButtonGoalDot;
    private GameObject m_PromptGoalDot;
    private GameObject m_JudgeResultGoalDot;
    private GameObject m_ResolveGoalDot;

    //背景
    private GameObject m_BackGroundPrefab;
    /// <summary>
    /// m_BackGround is the existing scene object named Background whose sprite is replaced;
    /// m_BackGroundTop is an optional strip created as its child.
    /// </summary>
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;

    /// <summary>
    /// Difficulty read from GameController. Values 0, 1 and 2 give every question that level type,
    /// 3 draws a type per question, and any other value leaves every type at the array default 0.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// Index of the question being shown. It selects the entry of every per-question array, and
    /// Finish advances it only after a correct answer.
    /// </summary>
    private int m_currentTest;//当前题目
    private int m_maxResult = 10;//最大结果值
    /// <summary>
    /// Sizes every per-question array in InitAllVariables and is the denominator of the score in
    /// Finish.
    /// </summary>
    private int m_maxTest = 7;//最大题目数

    private int m_CurrentTextSize = 35;//文字大小
    private int m_EqualSignTextSize = 60;//等于号大小
    private int m_DoubtSignTextSize = 120;//疑问号大小

    /// <summary>
    /// Number of option buttons built per question. Each question generates exactly four options
    /// and a four-entry shuffle, so a larger count would index past both lists.
    /// </summary>
    private int m_SelectCount = 4;//选择的结果的数量,后续加难度的话为参数变量

    /// <summary>
    /// Set by JudgeSelectResult, then read by ProduceResultSign to pick the sign and by Finish to
    /// choose success or failure; RedoCurrentTest clears it.
    /// </summary>
    private bool m_currentTestIsCorrect;//当前题目的判断结果

    /// <summary>
    /// Vertical spacing between the worked rows under m_ResolveGoalDot: row 0 holds the question
    /// copy, row 1 the pick copy, and rows 2 and 3 the verdict texts.
    /// </summary>
    private float m_ResultOffsetY = 0.8f;//结果提示框的y偏移
    /// <summary>
    /// True from a pick until NewTest resets it. While set, MouseActions drops every event and
    /// RedoCurrentTest does nothing, so a second pick cannot start.
    /// </summary>
    private bool m_duringAnimation;//判断是否在动画中
    /// <summary>
    /// Per question level type: 0 is a whole-number ratio, 1 a one-place decimal ratio, and 2 a
    /// ratio of two fractions.
    /// </summary>
    private int[] m_LeveTypes;
    /// <summary>
    /// Per question prompt mode: 0 shows a reduced quotient, 1 shows inner and outer products.
    /// InitGameVariables gives every question mode 1.
    /// </summary>
    private int[] m_OperateTypes;
    /// <summary>
    /// Question ratio x:y per question; an entry is filled only when that question's level type
    /// matches, and the others stay zero.
    /// </summary>
    private Vector2[] m_IntegerNumbers = null;
    private Vector2[] m_DecimalsNumbers = null;
    /// <summary>
    /// Fraction question stored as x/y : z/w, with numerators in x and z and denominators in y and
    /// w.
    /// </summary>
    private Vector4[] m_FractionNumbers = null;
    /// <summary>
    /// Per question, a permutation of 0..3; entry i is the index of the option shown on the button
    /// at position i.
    /// </summary>
    private List<int>[] m_SelectButtonIndexs = null;//两个显示的结果正确按钮
    /// <summary>
    /// Options per question: the proportional option at index 0, followed by three non-proportional
    /// ones.
    /// </summary>
    private List<Vector2>[] m_IntegerSelectNumbers = null;
    private List<Vector2>[] m_DecimalsSelectNumbers = null;
    private List<Vector4>[] m_FractionSelectNumbers = null;
    /// <summary>
    /// Option buttons of the current question in position order. HideUnnecessaryTarget walks it to
    /// fade the unpicked ones, and ClearALLTarget empties it.
    /// </summary>
    private List<GameObject> m_SelectButtonIst = new List<GameObject>();//
    /// <summary>
    /// Text objects built for one prompt or one decomposition, in left-to-right order, waiting to
    /// be laid out by ArrangeText; reused and cleared for each.
    /// </summary>
    private List<GameObject> m_ArrangeTextIst = new List<GameObject>();

    /// <summary>
    /// Scratch value for the random draws in both InitNumber overloads; nothing else reads it.
    /// </summary>
    private int TempNumber;

    //文字
    private Color32 m_TextInitialColor = new Color32(51, 51, 51, 255);//初始文字颜色

    private Color32 m_TextErrorColor = new Color32(255, 81, 81, 255);//错误文字颜色

    private Color32 m_TextRightColor = new Color32(61, 176, 66, 255);//正确文字颜色
    //判断结果用
    private float m_targetBorderX;
    private float m_targetBorderY;


    //排列类型
    private enum ArrangeType
    {
        /// <summary>
        /// Layout modes read by ArrangeTarget and CentreArrangeTarget. Each of those methods acts
        /// only on its own subset of modes and ignores the rest.
        /// </summary>
        OneRowRandomNumHorizontal,//横向排列一行随机子物体
        OneRowRandomNumVertical,//竖向排列一行随机子物体
        CentreArrangeHorizontal,//自对称横着摆
        CentreArrangeVertical,//自对称竖着摆
        MoreRowFixedNumHorizontal,//横向排列多行指定数量
        MoreRowFixedNumVertical//竖向排列多行指定数量
    }

    void Start()
    {
        BuildCommonUI();

        // Must be 0 before InitGameVariables, because the factor search used while generating
        // options reads m_LeveTypes at this index.
        m_currentTest = 0;

        // The prefabs must be loaded before InitAllfont writes fonts into them.
        LoadAssetBundle();

        InitAllfont();

        // Creates m_Ground and m_FunctionGot, which InitPlayer and InitPritAndAllDot inside
        // BuildSectionUI read.
        InitBackGround();

        // Generates every question and its options up front; BuildSectionUI then shows only the
        // entry at m_currentTest.
        InitGameVariables();

        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Each prefab is looked up by name in the bundle held by the base class. LoadAsset returns
    /// null for a name the bundle does not contain.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_GroundPrefab= p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerGround");
        m_FunctionGotPrefab= p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerFunctionGot");
        m_PanelPrefab = p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerPanel");
        m_UnEqualPrefab= p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerUnEqual");
        m_IntegerTextPrefab = p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerIntegerText");
        m_FractionTextPrefab = p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerFractionText");
        m_PromptPanelPrefab = p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerPromptPanel");
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerSelectButton");
        m_TextMeshPrefab= p_assetBundle.LoadAsset<GameObject>("DefinitionOfProportionManagerTextMesh"); 
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_06xxxx");
    }

    //初始所有预设里的字体
    void InitAllfont()
    {
        // Fonts and sizes are written into the prefabs themselves, so every later Instantiate of
        // the integer, fraction and text-mesh prefabs starts with the Chinese font at size 35. The
        // material is set from the same font so that the glyph texture matches the font.
        m_IntegerTextPrefab.transform.Find("Target").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_IntegerTextPrefab.transform.Find("Target").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_IntegerTextPrefab.transform.Find("Target").GetComponent<TextMesh>().fontSize = m_CurrentTextSize;

        m_FractionTextPrefab.transform.Find("Numerator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_FractionTextPrefab.transform.Find("Numerator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_FractionTextPrefab.transform.Find("Numerator").GetComponent<TextMesh>().fontSize = m_CurrentTextSize;

        m_FractionTextPrefab.transform.Find("Denominator").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_FractionTextPrefab.transform.Find("Denominator").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_FractionTextPrefab.transform.Find("Denominator").GetComponent<TextMesh>().fontSize = m_CurrentTextSize;

        //ResourceManager.Instance.defaultFont是英文字体，ResourceManager.Instance.defaultChineseFont
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

        m_TextMeshPrefab.GetComponent<TextMesh>().fontSize = m_CurrentTextSize;
    }

    /// <summary>
    /// Takes only the sprite from BG and puts it on the existing scene object named Background,
    /// keeping that object's transform. It adds a top strip when BG has a Top child.
    /// </summary>
    void ChangeBackGround(GameObject BG)
    {
        float gameBoundY = 6f;
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        if(BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            // Order 90 draws the strip over objects with lower orders, such as the panel at 2 and
            // the player at 20.
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // The strip's centre sits its half height below y 6, so its top edge lies on y 6.
            m_BackGroundTop.transform.localPosition = new Vector3(0, gameBoundY - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    //初始背景
    void InitBackGround()
    {
        float gameBoundY = 6f;
        ChangeBackGround(m_BackGroundPrefab);
        m_Ground = Instantiate<GameObject>(m_GroundPrefab);
        m_Ground.name = "Ground";
        // The ground's centre sits its half height above y -6, so its bottom edge lies on y -6.
        m_Ground.transform.position = new Vector3(0, -gameBoundY + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        m_Ground.transform.localScale = Vector3.one;
        m_FunctionGot = Instantiate<GameObject>(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;
    }
    //初始游戏所有变量
    void InitAllVariables()//初始变量
    {
        // Only the outer arrays are made here; InitAllIst creates the lists inside them for each
        // question.
        m_LeveTypes = new int[m_maxTest];
        m_OperateTypes = new int[m_maxTest];
        m_IntegerNumbers = new Vector2[m_maxTest];
        m_DecimalsNumbers = new Vector2[m_maxTest];
        m_FractionNumbers = new Vector4[m_maxTest];
        m_IntegerSelectNumbers = new List<Vector2>[m_maxTest];
        m_DecimalsSelectNumbers = new List<Vector2>[m_maxTest];
        m_FractionSelectNumbers = new List<Vector4>[m_maxTest];
        m_SelectButtonIndexs = new List<int>[m_maxTest];
    }
    //初始游戏变量，包括每一个测试题的变量
    protected override void InitGameVariables()//初始数据
    {
        m_currentLevel = GameController.Instance.currentLevel;
        InitAllVariables();//初始游戏所有变量
        // Each pass fills question i completely: level type, operate type, question numbers, four
        // options and the button shuffle.
        for (int i = 0; i < m_maxTest; i++)
        {
            InitAllIst(i);//初始化当前游戏的每个列表
 
            // When m_currentLevel is outside 0..3, no branch runs and the type keeps the array
            // default 0, a whole-number question.
            if (m_currentLevel == 0)//当前难度为初级时
            {
                m_LeveTypes[i] = 0;
            }
            else if (m_currentLevel == 1)//当前难度为中级时
            {
                m_LeveTypes[i] = 1;
            }
            else if (m_currentLevel == 2)//当前难度为高级时
            {
                m_LeveTypes[i] = 2;
            }
            else if (m_currentLevel == 3)//当前难度为专家模式时
            {
                // With int arguments Range excludes 3, so expert questions mix types 0, 1 and 2 at
                // random.
                m_LeveTypes[i] = UnityEngine.Random.Range(0, 3);//产生随机的难度值来对应
            }

            // Every question gets operate type 1, which selects the inner and outer product
            // prompts.
            m_OperateTypes[i] = 1;

            //产生不同难度的对应的两个数
            if (m_LeveTypes[i] == 0)//当前难度为初级时
            {
                InitIntegerNumbers(i);
                // The correct option is always added first, so it sits at index 0 of the option
                // list; JudgeSelectResult treats a shuffled index equal to 0 as the right answer,
                // so this order must not change.
                m_IntegerSelectNumbers[i].Add(RightSelectNumber(m_IntegerNumbers[i],1));//生成一个正确的选择数字比
                m_IntegerSelectNumbers[i].Add(ErrorSelectNumber(m_IntegerNumbers[i], 1));//生成三个错误的选择数字比
                m_IntegerSelectNumbers[i].Add(ErrorSelectNumber(m_IntegerNumbers[i], 1));
                m_IntegerSelectNumbers[i].Add(ErrorSelectNumber(m_IntegerNumbers[i], 1));
            }
            else if (m_LeveTypes[i] == 1)//当前难度为中级时
            {
                InitDecimalNunbers(i);
                // Decimal ratios are scaled by 10 to whole tenths before generating options, and
                // Zoom 10 divides the result back, e.g. 0.4:0.6 becomes 4:6, an option 12:18 is
                // returned as 1.2:1.8.
                m_DecimalsSelectNumbers[i].Add(RightSelectNumber(m_DecimalsNumbers[i] * 10,10));//生成一个正确的选择数字比
                m_DecimalsSelectNumbers[i].Add(ErrorSelectNumber(m_DecimalsNumbers[i] * 10, 10));//生成三个错误的选择数字比
                m_DecimalsSelectNumbers[i].Add(ErrorSelectNumber(m_DecimalsNumbers[i] * 10, 10));
                m_DecimalsSelectNumbers[i].Add(ErrorSelectNumber(m_DecimalsNumbers[i] * 10, 10));
            }
            else if (m_LeveTypes[i] == 2)//当前难度为高级时
            {
                InitFractionNubers(i);
                // Fraction options need no scaling, because both fraction overloads work directly
                // on whole numerators and denominators.
                m_FractionSelectNumbers[i].Add(RightSelectNumber(m_FractionNumbers[i]));//生成一个正确的选择数字比
                m_FractionSelectNumbers[i].Add(ErrorSelectNumber(m_FractionNumbers[i]));//生成三个错误的选择数字比
                m_FractionSelectNumbers[i].Add(ErrorSelectNumber(m_FractionNumbers[i]));
                m_FractionSelectNumbers[i].Add(ErrorSelectNumber(m_FractionNumbers[i]));
            }
 
            //初始化一个随机的选项按钮列表
            while (m_SelectButtonIndexs[i].Count < 4)
            {
                int TempIndex = UnityEngine.Random.Range(0, 4);
                // The first draw cannot repeat anything, so it is kept without the scan.
                if (m_SelectButtonIndexs[i].Count == 0)
                {
                    m_SelectButtonIndexs[i].Add(TempIndex);
                }
                else
                {
                    bool IsExist = false;//不存在
                    for (int j = 0; j < m_SelectButtonIndexs[i].Count; j++)
                    {
                        if (TempIndex == m_SelectButtonIndexs[i][j])//如果产生的数之前有了，设置为允许条件外
                        {
                            IsExist = true;
                        }
                    }
                    if (IsExist == false)//如果当前产生的随机索引不存在，放到要选择的题目索引列表里
                    {
                        m_SelectButtonIndexs[i].Add(TempIndex);
                    }
                }
            }
        }
    }
    //初始每一个测试题不同类型所用到的列表
    void InitAllIst(int Int)
    {
        // Every question gets all three option lists and an index list, though only the option
        // list matching its level type is filled.
        m_IntegerSelectNumbers[Int] = new List<Vector2>();
        m_DecimalsSelectNumbers[Int] = new List<Vector2>();
        m_FractionSelectNumbers[Int] = new List<Vector4>();
        m_SelectButtonIndexs[Int] = new List<int>();
    }
    //初始整数、小数比例
    Vector2 InitNumber(Vector2 Num,int Min,int Max)
    {
        // The two terms are drawn independently, so x and y may be equal; a question such as 7:7
        // can occur, which ResolvePrompt handles by showing 1.
        Vector2 TempNumbers;
        TempNumbers = new Vector2();
        bool IsXCurrent = false;
        bool IsYCurrent = false;


        IsXCurrent = true;
        while (IsXCurrent)
        {
            // Random.Range with int arguments excludes Max, so values fall in Min..Max-1. Each
            // term is redrawn only until it differs from the matching term of Num; with Num zero
            // and Min 2 the first draw always passes.
            TempNumber = UnityEngine.Random.Range(Min, Max);
            //如果随机数不是已有的结果值
            if (TempNumber != Num.x)
            {
                TempNumbers.x = TempNumber;
                IsXCurrent = false;
            }
        }

        IsYCurrent = true;
        while (IsYCurrent)
        {
            TempNumber = UnityEngine.Random.Range(Min, Max);
            //如果随机数不是已有的结果值
            if (TempNumber != Num.y)
            {
                TempNumbers.y = TempNumber;
                IsYCurrent = false;
            }
        }

        return TempNumbers;
    }
    //初始分数比例
    Vector4 InitNumber(Vector4 Num,int Min, int Max)
    {
        // Fills the four terms of x/y : z/w one by one. Each term is redrawn only until it differs
        // from the same term of Num, independently of the other three.
        Vector4 TempNumbers;
        TempNumbers = new Vector4();
        bool IsXCurrent = false;
        bool IsYCurrent = false;
        bool IsZCurrent = false;
        bool IsWCurrent = false;

        //x/y
        IsXCurrent = true;
        while (IsXCurrent)
        {
            TempNumber = UnityEngine.Random.Range(Min, Max);
            //如果随机数不是已有的结果值
            if (TempNumber != Num.x)
            {
                TempNumbers.x = TempNumber;
                IsXCurrent = false;
            }
        }

        IsYCurrent = true;
        while (IsYCurrent)
        {
            TempNumber = UnityEngine.Random.Range(Min, Max);
            //如果随机数不是已有的结果值
            if (TempNumber != Num.y)
            {
                TempNumbers.y = TempNumber;
                IsYCurrent = false;
            }
        }

        //z/w
        IsZCurrent = true;
        while (IsZCurrent)
        {
            TempNumber = UnityEngine.Random.Range(Min, Max);
            //如果随机数不是已有的结果值
            if (TempNumber != Num.z)
            {
                TempNumbers.z = TempNumber;
                IsZCurrent = false;
            }
        }

        IsWCurrent = true;
        while (IsWCurrent)
        {
            TempNumber = UnityEngine.Random.Range(Min, Max);
            //如果随机数不是已有的结果值
            if (TempNumber != Num.w)
            {
                TempNumbers.w = TempNumber;
                IsWCurrent = false;
            }
        }
        return TempNumbers;
    }
    /// <summary>
    /// Whole-number question: each term comes from 2..30 and differs from the same term of the
    /// previous question.
    /// </summary>
    void InitIntegerNumbers(int Index)
    {
        Vector2 TempNumbers;
        if (Index == 0)
        {
            TempNumbers = InitNumber(Vector2.zero, 2, 31);
        }
        else
        {
            // Passing the previous question's pair makes each term differ from the same term of
            // the previous question; only per-term, not the pair as a whole.
            TempNumbers = InitNumber(m_IntegerNumbers[Index - 1], 2, 31);
        }
        m_IntegerNumbers[Index].x = TempNumbers.x;
        m_IntegerNumbers[Index].y = TempNumbers.y;
    }
    void InitDecimalNunbers(int Index)
    {
        Vector2 TempNumbers;
        if (Index == 0)
        {
            TempNumbers = InitNumber(Vector2.zero, 2, 31);
        }
        else
        {
            // The previous decimal pair is scaled back to tenths so the redraw compares whole
            // numbers against whole numbers.
            TempNumbers = InitNumber(m_DecimalsNumbers[Index - 1] * 10, 2, 31);
        }
        // Decimals are drawn as whole numbers 2..30 and divided by 10, so every decimal has one
        // place, from 0.2 to 3.0.
        m_DecimalsNumbers[Index].x = TempNumbers.x / 10;
        m_DecimalsNumbers[Index].y = TempNumbers.y / 10;
    }
    /// <summary>
    /// Fraction question: each numerator and denominator comes from 2..20. Fractions may be
    /// improper, for example 9/4.
    /// </summary>
    void InitFractionNubers(int Index)
    {
        Vector4 TempNumbers;
        if(Index == 0)
        {
            TempNumbers = InitNumber(Vector4.zero, 2, 21);
        }
        else
        {
            // As with the other types, each term only has to differ from the same term of the
            // previous question.
            TempNumbers = InitNumber(m_FractionNumbers[Index - 1], 2, 21);
        }
        m_FractionNumbers[Index] = TempNumbers;
    }
    /// <summary>
    /// 选择的随机正确的选择项,放大是为了应对一位小数及整数，十分位化为整数时：0.2：0.5化为2：5
    /// </summary>
    /// <param name="Num"></param>
    /// <returns></returns>
    Vector2 RightSelectNumber(Vector2 Num,int Zoom)
    {
        //比化为最简之后再乘以一个大于1的数
        bool IsTrue = false;
        // Num arrives in whole units: the question itself for integer questions, and the question
        // times 10 for decimal ones.
        Vector2 TempNumbers;
        TempNumbers = new Vector2();
        // Reduces the ratio to lowest terms, then multiplies by a random k in 1..24; e.g. 6:9
        // reduces to 2:3, k=4 gives 8:12.
        Vector2 TempMid = MostSimplify(Num);

        IsTrue = true;
        while (IsTrue)
        {
            // k may be 1, giving the reduced ratio itself, which passes if it differs from the
            // question term by term. For example, 4:6 can yield 2:3, since 2 differs from 4 and 3
            // from 6.
            int TempNum = UnityEngine.Random.Range(1, 25);
            // Both scaled terms must stay below 61 and differ from the question's terms, so the
            // option is never the question itself. If the reduced ratio is large no k may satisfy
            // this and the loop keeps drawing.
            if (TempMid.x * TempNum < 61 && TempMid.x * TempNum != Num.x && TempMid.y * TempNum < 61 && TempMid.y * TempNum != Num.y)
            {
                TempNumbers = TempMid * TempNum / Zoom;
                IsTrue = false;
            }
        }
        return TempNumbers;
    }
    /// <summary>
    /// 选择的随机正确的选择项
    /// </summary>
    /// <param name="Num"></param>
    /// <returns></returns>
    Vector4 RightSelectNumber(Vector4 Num)
    {
        // Both fractions are reduced separately by MostSimplify before the shared factor is
        // applied; the results are never divided, so their terms stay whole.
        bool IsTrue = false;
        Vector4 TempNumbers;
        TempNumbers = new Vector4();
        Vector4 TempMid = MostSimplify(Num);
        IsTrue = true;
        while (IsTrue)
        {
            int TempNum = UnityEngine.Random.Range(1, 25);
            // A fraction option passes when either of its two fractions meets the limit of 50 and
            // differs from the question; the other fraction is not checked.
            if ((TempMid.x*TempNum < 50 && TempMid.x * TempNum != Num.x && TempMid.y*TempNum < 50 && TempMid.y*TempNum != Num.y) || (TempMid.z*TempNum < 50 && TempMid.z*TempNum != Num.z && TempMid.w*TempNum < 50 && TempMid.w*TempNum != Num.w))
            {
                // Each fraction is scaled by the same k separately, so both fractions keep their
                // value, e.g. 2/3 and 5/7 with k=3 become 6/9 and 15/21.
                TempNumbers = TempMid * TempNum;
                IsTrue = false;
            }
        }
        return TempNumbers;
    }
    /// <summary>
    /// 选择的随机错误的选择项
    /// </summary>
    /// <param name="Num"></param>
    /// <returns></returns>
    Vector2 ErrorSelectNumber(Vector2 Num,int Zoom)
    {
        // Num is the question in whole units, as in RightSelectNumber, and TempMid is its reduced
        // form. A draw is rejected when it reduces to TempMid.
        Vector2 TempNumbers;
        TempNumbers = new Vector2();
        bool IsCurrent = false;
        Vector2 TempMid = MostSimplify(Num);

        IsCurrent = true;
        while (IsCurrent)
        {
            // Wrong options are drawn from 2..60 and rejected when their reduced form equals the
            // question's, so they never have the same ratio value.
            TempNumbers = InitNumber(Vector2.zero, 2, 61);
            Vector2 TempSelectNum = MostSimplify(TempNumbers);
            // The Zoom division applies to both sides, so this just checks the raw pair is not
            // identical to the question's.
            if (TempNumbers.x/Zoom != Num.x/Zoom || TempNumbers.y/Zoom != Num.y/Zoom)
            {
                if(TempSelectNum != TempMid)
                {
                    IsCurrent = false;
                }
            }
        }
        // Each call draws independently, so two wrong options of one question can coincide. With
        // Zoom 10 their terms are shown as tenths from 0.2 to 6.0.
        return TempNumbers/Zoom;
    }
    /// <summary>
    /// 选择的随机错误的选择项
    /// </summary>
    /// <param name="Num"></param>
    /// <returns></returns>
    Vector4 ErrorSelectNumber(Vector4 Num)
    {
        Vector4 TempNumbers;
        TempNumbers = new Vector4();
        bool IsCurrent = false;
        // Only the first two components of the reduced Vector4 are kept by the implicit Vector2
        // conversion; wrong fraction options are compared by the quotient of their two fractions.
        Vector2 TempMid = MostSimplify(Num);
        IsCurrent = true;
        while (IsCurrent)
        {
            TempNumbers = InitNumber(Vector4.zero, 2, 49);
            Vector2 TempSelectNum = MostSimplify(TempNumbers);

            if (TempNumbers.x != Num.x || TempNumbers.y != Num.y || TempNumbers.z != Num.z  || TempNumbers.w != Num.w)
            {
                if (TempNumbers.x * TempNumbers.w * Num.y * Num.z != TempNumbers.y * TempNumbers.z * Num.x * Num.w)
                {
                    IsCurrent = false;
                }
            }
        }
        // Each numerator and denominator comes from 2..48. For question 2/3 : 4/5, the draw 4/6 :
        // 4/5 is rejected, because 4·5·3·4 = 240 equals 6·4·2·5 = 240.
        return TempNumbers;
    }
    Vector2 MostSimplify(Vector2 Num)//化为最简
    {
        // The largest common factor is the last entry after sorting; 1 is always common, so for
        // positive terms the list is never empty and the index below is valid.
        List<float> Ist1 = new List<float>(GetPublicNumbers(SetRightFactor(Num.x), SetRightFactor(Num.y)));
        //先排序然后判断容器里的最后一个因子
        if (Ist1.Count > 0)
        {
            BubblingArrange(Ist1);//一定是经过 小到大的排序的，因子排序，否则没顺序
        }
        else
        {
            Debug.Log("没有因数！！！！！！！！！！！！！！！！！！");
        }
        //最大因子
        float TempNumber = Ist1[Ist1.Count - 1];
        // For example, 8:12 shares the factors 1, 2 and 4, so both terms are divided by 4 to give
        // 2:3.
        return new Vector2(Num.x / TempNumber, Num.y / TempNumber);
    }
    /// <summary>
    /// Reduces each fraction on its own and leaves the quotient between them unchanged. For
    /// example, 6/9 : 10/15 becomes 2/3 : 2/3.
    /// </summary>
    Vector4 MostSimplify(Vector4 Num)//化为最简
    {
        List<float> Ist1 = new List<float>(GetPublicNumbers(SetRightFactor(Num.x), SetRightFactor(Num.y)));
        BubblingArrange(Ist1);
        float TempNumber1 = Ist1[Ist1.Count - 1];

        List<float> Ist2 = new List<float>(GetPublicNumbers(SetRightFactor(Num.z), SetRightFactor(Num.w)));
        BubblingArrange(Ist2);
        float TempNumber2 = Ist2[Ist2.Count - 1];

        return new Vector4(Num.x / TempNumber1, Num.y / TempNumber1, Num.z / TempNumber2, Num.w / TempNumber2);
    }
    /// <summary>
    /// 随机取正确的两个因数
    /// </summary>
    /// <param name="TargetNum"></param>
    /// <returns></returns>
    List<float> SetRightFactor(float TargetNum)
    {
        int MinTargetNum = 0;
        // Factor search depends on the current question's level type: for decimal questions the
        // value is scaled by 10 so tenths can be factored, e.g. 1.2 gives 12, whose factors
        // 1,2,3,4,6,12 come back as 0.1,0.2,...,1.2.
        if (m_LeveTypes[m_currentTest] == 0 || m_LeveTypes[m_currentTest] == 2)
        {
            MinTargetNum = 1;
        }
        else if (m_LeveTypes[m_currentTest] == 1)
        {
            MinTargetNum = 10;
        }
        List<float> TargetNumFactors = new List<float>();
        float TempNumber1 = TargetNum * MinTargetNum;
        // Only whole divisors of the scaled value are collected, from 1 upwards, so the list comes
        // out already in ascending order.
        for (int i = 1; i <= TempNumber1; i++)
        {
            if ((TempNumber1 % i == 0))
            {
                // Dividing back by the scale returns factors in the caller's units. With a scale
                // of 1 they are plain divisors, for example 6 gives 1, 2, 3, 6; a value below 1
                // after scaling yields an empty list.
                TargetNumFactors.Add((float)i / MinTargetNum);
            }
        }
        return TargetNumFactors;
    }
    /// <summary>
    /// Returns values found in both factor lists by looping the shorter list in the outer loop;
    /// each list has no repeats, so each common value is added once.
    /// </summary>
    List<float> GetPublicNumbers(List<float> Ist1, List<float> Ist2)
    {
        // The result keeps the order of the list looped outside. Since SetRightFactor produces
        // ascending lists, the last entry is the greatest common factor, which ResolvePrompt takes
        // without sorting.
        List<float> TempFloatIst = new List<float>();

        // The comparison is strict, so on equal counts Ist1 is the list looped outside.
        if (Ist1.Count > Ist2.Count)
        {
            for (int i = 0; i < Ist2.Count; i++)
            {
                for (int j = 0; j < Ist1.Count; j++)
                {
                    if (Ist2[i] == Ist1[j])
                    {
                        TempFloatIst.Add(Ist2[i]);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < Ist1.Count; i++)
            {
                for (int j = 0; j < Ist2.Count; j++)
                {
                    if (Ist1[i] == Ist2[j])
                    {
                        TempFloatIst.Add(Ist1[i]);
                    }
                }
            }
        }
        return TempFloatIst;
    }

    //初始提示按钮的字体框的位置，目标脚本点位置
    void InitPritAndAllDot()
    {
        // Goal-dot references are looked up only for the first question; later rebuilds reuse them
        // and only reset their local positions.
        if (m_currentTest == 0)
        {
            //初始化目标脚本点
            m_TargetGoalDot = m_FunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_PanelGoalDot = m_FunctionGot.transform.Find("PanelGoalDot").gameObject;
            m_SignGoalDot = m_FunctionGot.transform.Find("SignGoalDot").gameObject;
            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_PromptGoalDot = m_FunctionGot.transform.Find("PromptGoalDot").gameObject;
            m_JudgeResultGoalDot = m_FunctionGot.transform.Find("JudgeResultGoalDot").gameObject;
            m_ResolveGoalDot = m_FunctionGot.transform.Find("ResolveGoalDot").gameObject;
        }
        //设置目标脚本点位置
        m_TargetGoalDot.transform.localPosition = new Vector3(-6, 0, 0);
        m_PanelGoalDot.transform.localPosition = new Vector3(3, 0, 0);
        m_SignGoalDot.transform.localPosition = new Vector3(-4, 0, 0);
        m_SelectButtonGoalDot.transform.localPosition = new Vector3(0,0,0);
        m_JudgeResultGoalDot.transform.localPosition = new Vector3(0, 0 + 2.8f, 0);
        m_ResolveGoalDot.transform.localPosition = new Vector3(2, 0, 0);
    }



    //创建页面UI
    //创建主角
    //创建交互界面
    //创建选择的按钮
    protected override void BuildSectionUI()
    {
        //初始化主角--向标
        InitPlayer();
        //初始化组
        InitGroup();

        //初始化提示按钮与网格栅格的位置
        InitPritAndAllDot();

        //初始化展示面板
        InitPanel();

        //初始化目标脚本
        //初始目标对比用目标
        InitContrastTarget();

        //初始化符号
        //初始等于号符号
        InitContrastSign();

        //左右两侧的选择按钮
        InitSelectButton();

    }
    //初始主角位置、大小
    void InitPlayer()
    {
        // The player is kept upright, shrunk, drawn above the panel (20 against 2) and hidden
        // until Finish shows it.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        // Fixed at x -8; y is the ground's centre plus the player's half height, so its bottom
        // edge rests on the ground's centre line.
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
    }
    //初始一些组          
    void InitGroup()
    {
        m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        m_SelectButtonGroup.transform.position = Vector3.zero;
        // Every text and sign made through InitTargetText goes under this group. Destroying it in
        // ClearALLTarget removes them all, including copies whose references were later
        // overwritten.
        m_TextGroup = new GameObject("TextGroup");
        m_TextGroup.transform.position = Vector3.zero;
    }
    //初始化木板
    void InitPanel()
    {
        // The panel is centred on m_PanelGoalDot and drawn at order 2, beneath the player.
        m_Panel = Instantiate<GameObject>(m_PanelPrefab);
        m_Panel.name = "Panel";
        m_Panel.transform.position = m_PanelGoalDot.transform.position;
        m_Panel.GetComponent<SpriteRenderer>().sortingOrder = 2;
    }
    //初始化目标
    void InitTarget(ref GameObject Obj,Vector2 Num)
    {
        //目标（比，选择的数字可行百分数）
        Obj = Instantiate<GameObject>(m_SelectButtonPrefab);
        // Each call overwrites m_InitialNumber, so it is reparented right after each call before
        // the next one replaces the reference.
        InitTargetText(ref m_InitialNumber, Obj.transform.position, ":", m_TextInitialColor, m_CurrentTextSize);
        m_InitialNumber.transform.parent = Obj.transform.Find("Text");
        // The number texts are placed at the dot positions while the new button still sits where
        // Instantiate put it. They are then parented under its Text child, so later moves or fades
        // of the button carry them along.
        InitTargetText(ref m_InitialNumber, Obj.transform.Find("FristDot").position, Num[0].ToString(), m_TextInitialColor, m_CurrentTextSize);
        m_InitialNumber.transform.parent = Obj.transform.Find("Text");
        InitTargetText(ref m_InitialNumber, Obj.transform.Find("SecondDot").position, Num[1].ToString(), m_TextInitialColor, m_CurrentTextSize);
        m_InitialNumber.transform.parent = Obj.transform.Find("Text");
    }
    /// <summary>
    /// Fraction variant: the colon uses size 60, and the two fractions are built by InitFraction
    /// from x/y at FristDot and from z/w at SecondDot.
    /// </summary>
    void InitTarget(ref GameObject Obj, Vector4 Num)
    {
        //目标（比，选择的数字可行百分数）
        Obj = Instantiate<GameObject>(m_SelectButtonPrefab);
        InitTargetText(ref m_InitialNumber, Obj.transform.position, ":", m_TextInitialColor, m_EqualSignTextSize);
        m_InitialNumber.transform.parent = Obj.transform.Find("Text");
        InitFraction(ref m_InitialNumber, Obj.transform.Find("FristDot").position, Num[0], Num[1], m_TextInitialColor, m_CurrentTextSize);
        m_InitialNumber.transform.parent = Obj.transform.Find("Text");
        InitFraction(ref m_InitialNumber, Obj.transform.Find("SecondDot").position, Num[2], Num[3], m_TextInitialColor, m_CurrentTextSize);
        m_InitialNumber.transform.parent = Obj.transform.Find("Text");
    }
    /// <summary>
    /// Builds the question from the same button prefab as the options and turns on its Enter child,
    /// the highlight the options show on hover.
    /// </summary>
    void InitContrastTarget()
    {
        //初始目标对比用目标
        if (m_LeveTypes[m_currentTest] == 0)
        {
            InitTarget(ref m_InitialTarget, m_IntegerNumbers[m_currentTest]);
        }
        else if (m_LeveTypes[m_currentTest] == 1)
        {
            InitTarget(ref m_InitialTarget, m_DecimalsNumbers[m_currentTest]);
        }
        else if (m_LeveTypes[m_currentTest] == 2)
        {
            InitTarget(ref m_InitialTarget, m_FractionNumbers[m_currentTest]);
        }
        m_InitialTarget.name = "ContrastTarget";
        m_InitialTarget.transform.position = m_TargetGoalDot.transform.position;
        m_InitialTarget.transform.Find("Enter").gameObject.SetActive(true);
    }
    /// <summary>
    /// Places "=" at the sign dot and "?" one unit right of it. MoveInitialTarget later slides the
    /// "=" onto the "?" spot, and MoveInitialTargetAfter relabels it.
    /// </summary>
    void InitContrastSign()
    {
        //初始化符号，初始等于号符号
        InitTargetText(ref m_InitialEqualSignText, m_SignGoalDot.transform.position, "=", m_TextInitialColor, m_EqualSignTextSize);
        //初始化符号，初始疑问符号
        InitTargetText(ref m_InitialDoubtSignText, new Vector3(m_SignGoalDot.transform.position.x + 1, m_SignGoalDot.transform.position.y, m_SignGoalDot.transform.position.z), "?", m_TextInitialColor, m_DoubtSignTextSize);
    }
    //初始化选择的按钮
    void InitSelectButton()
    {
        // tempDis is the spacing handed to CentreArrangeTarget, chosen by prompt mode: 1.5 for one
        // prompt line, 1.9 for two.
        float tempDis = 0;//改变阵列大小间距
        for (int i = 0; i < m_SelectCount; i++)
        {
            if (m_LeveTypes[m_currentTest] == 0)
            {
                // Button i shows option m_SelectButtonIndexs[q][i]; with the shuffle [2,0,3,1],
                // button 1 carries the proportional option.
                InitTarget(ref m_SelectButtonTarget, m_IntegerSelectNumbers[m_currentTest][m_SelectButtonIndexs[m_currentTest][i]]);
            }
            else if (m_LeveTypes[m_currentTest] == 1)
            {
                InitTarget(ref m_SelectButtonTarget, m_DecimalsSelectNumbers[m_currentTest][m_SelectButtonIndexs[m_currentTest][i]]);
            }
            else if (m_LeveTypes[m_currentTest] == 2)
            {
                InitTarget(ref m_SelectButtonTarget, m_FractionSelectNumbers[m_currentTest][m_SelectButtonIndexs[m_currentTest][i]]);
            }

            // The name must stay the plain position number, because both click paths parse it with
            // int.Parse into m_ButtonClickNum.
            m_SelectButtonTarget.name = i.ToString();
            m_SelectButtonTarget.transform.parent = m_SelectButtonGroup.transform;
            // The group sits at the origin, so assigning the goal dot's world position as local
            // position stacks all buttons at one point before they are spread out.
            m_SelectButtonTarget.transform.localPosition = m_SelectButtonGoalDot.transform.position;
            Vector3 TempPos;
            if (m_OperateTypes[m_currentTest] == 0)
            {
                TempPos = new Vector3(4.2f, 0, 0);
                InitPrompt(m_SelectButtonTarget.transform.Find("Prompt").gameObject, TempPos, i,true);
                tempDis = 1.5f;
            }
            else if (m_OperateTypes[m_currentTest] == 1)
            {
                Vector3 TempPosInside = new Vector3(4.2f, 0.45f, 0);
                Vector3 TempPosOutSide = new Vector3(4.2f, -0.45f, 0);
                //产生提示用面板物体，进行阵列排序，重新计算Prompt的长度
                InitPrompt(m_SelectButtonTarget.transform.Find("Prompt").gameObject, TempPosInside, i,true);
                InitPrompt(m_SelectButtonTarget.transform.Find("Prompt").gameObject, TempPosOutSide, i,false);
                tempDis = 1.9f;
            }
            m_SelectButtonTarget.AddComponent<OnMouseAction>();
            m_SelectButtonIst.Add(m_SelectButtonTarget);
        }
        // With 4 buttons and spacing 1.9 the vertical offsets from the stack point are -0.95,
        // -2.85 below and +0.95, +2.85 above.
        CentreArrangeTarget(m_SelectButtonIst, tempDis, false, ArrangeType.CentreArrangeVertical);
    }
    /// <summary>
    /// Builds one labelled panel at Pos under the button's Prompt child. It fills the panel with
    /// that prompt's text objects, moves them under its Dot child and lays them out left to right
    /// from the Dot.
    /// </summary>
    void InitPrompt(GameObject Parent, Vector3 Pos,int Index,bool IsInside)
    {
        //初始产生的面板，用来存储字体等
        m_PromptPanel = Instantiate<GameObject>(m_PromptPanelPrefab);
        m_PromptPanel.name = "PromptPanel";
        m_PromptPanel.transform.parent = Parent.transform;
        m_PromptPanel.transform.localPosition = Pos;

        if (m_OperateTypes[m_currentTest] == 0)
        {
            m_PromptPanel.transform.Find("Text").GetComponent<TextMesh>().text = "分解式：";
        }
        else if (m_OperateTypes[m_currentTest] == 1)
        {
            if (IsInside)
            {
                m_PromptPanel.transform.Find("Text").GetComponent<TextMesh>().text = "内项积：";
            }
            else
            {
                m_PromptPanel.transform.Find("Text").GetComponent<TextMesh>().text = "外项积：";
            }
        }
        //清空所有的文字对象
        PromptText(Index,IsInside);//选择按钮全局变量索引

        //将m_ArrangeTextIst里的物体都放到Dot下面方便移动
        for (int i = 0; i < m_ArrangeTextIst.Count; i++)
        {
            // Each local position is reset to zero so that ArrangeText starts chaining from the
            // Dot itself.
            m_ArrangeTextIst[i].transform.parent = m_PromptPanel.transform.Find("Dot");
            m_ArrangeTextIst[i].transform.localPosition = Vector3.zero;
        }
        ArrangeText(m_ArrangeTextIst);
    }
    /// <summary>
    /// SelectIndex is the button position, so the option is fetched through the shuffle. Mode 0
    /// shows the option alone as a reduced quotient; mode 1 pairs it with the question through
    /// products.
    /// </summary>
    void PromptText(int SelectIndex,bool IsInside)//
    {
        // The shared list is cleared so it holds only the text objects built for this one prompt
        // before ArrangeText lays them out.
        m_ArrangeTextIst.Clear();
        if (m_OperateTypes[m_currentTest] == 0)
        {
            //值对应选择的的列表里的第一个token数组里的值
            if (m_LeveTypes[m_currentTest] == 0)
            {
                ResolvePrompt(m_IntegerSelectNumbers[m_currentTest][m_SelectButtonIndexs[m_currentTest][SelectIndex]]);
            }
            else if (m_LeveTypes[m_currentTest] == 1)
            {
                DecimalsChangeResolve(m_DecimalsSelectNumbers[m_currentTest][m_SelectButtonIndexs[m_currentTest][SelectIndex]]);
            }
            else if (m_LeveTypes[m_currentTest] == 2)
            {
                FractionChangeResolve(m_FractionSelectNumbers[m_currentTest][m_SelectButtonIndexs[m_currentTest][SelectIndex]]);
            }
        }
        else if (m_OperateTypes[m_currentTest] == 1)
        {
            //值对应选择的的列表里的第一个token数组里的值
            if (m_LeveTypes[m_currentTest] == 0)
            {
                // Integer and decimal questions share the Vector2 overload of ResolveTermPrompt;
                // fraction questions use the Vector4 one.
                ResolveTermPrompt(m_IntegerNumbers[m_currentTest], m_IntegerSelectNumbers[m_currentTest][m_SelectButtonIndexs[m_currentTest][SelectIndex]], IsInside);
            }
            else if (m_LeveTypes[m_currentTest] == 1)
            {
                ResolveTermPrompt(m_DecimalsNumbers[m_currentTest], m_DecimalsSelectNumbers[m_currentTest][m_SelectButtonIndexs[m_currentTest][SelectIndex]], IsInside);
            }
            else if (m_LeveTypes[m_currentTest] == 2)
            {
                ResolveTermPrompt(m_FractionNumbers[m_currentTest], m_FractionSelectNumbers[m_currentTest][m_SelectButtonIndexs[m_currentTest][SelectIndex]], IsInside);
            }
        }
    }
    void DecimalsChangeResolve(Vector2 Number)
    {
        // A decimal that is already whole is simplified directly; otherwise the decimal fraction
        // is shown first and then its ×10 whole form is simplified, e.g. 0.4/0.6 = 4/6 = 2/3.
        if (Number.x == (int)Number.x && Number.y == (int)Number.y)
        {
            ResolvePrompt(Number);
        }
        else
        {
            //将小数问题成大数去约分
            InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
            InitFraction(ref m_InitialNumber, Vector3.zero, Number[0], Number[1], m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
     
            // Times 10 turns one-place decimals into whole tenths that ResolvePrompt can reduce;
            // for example, 1.5/0.5 becomes 15/5 = 3/1 = 3.
            Vector2 TempSelect = new Vector2(Number.x * 10, Number.y * 10);//变为了大数值的整数
            
            //先将小数*10变成整数求出最简结果
            ResolvePrompt(TempSelect);
        }
    }
    void FractionChangeResolve(Vector4 Number)
    {
        InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
        m_ArrangeTextIst.Add(m_InitialNumber);
        InitFraction(ref m_InitialNumber, Vector3.zero, Number[0], Number[1], m_TextInitialColor, m_CurrentTextSize);
        m_ArrangeTextIst.Add(m_InitialNumber);

        InitTargetText(ref m_InitialNumber, Vector3.zero, "×", m_TextInitialColor, m_CurrentTextSize);
        m_ArrangeTextIst.Add(m_InitialNumber);
        // The second fraction is inverted so the ratio of fractions becomes a product, e.g. 2/3 :
        // 4/5 = 2/3 × 5/4 = 10/12.
        InitFraction(ref m_InitialNumber, Vector3.zero, Number[3], Number[2], m_TextInitialColor, m_CurrentTextSize);
        m_ArrangeTextIst.Add(m_InitialNumber);

        // The reduced quotient is built from whole products: 2/3 : 4/5 gives 10:12, which
        // ResolvePrompt shows as 10/12 = 5/6.
        Vector2 TempSelect = new Vector2(Number[0] * Number[3], Number[1] * Number[2]);
        ResolvePrompt(TempSelect);
    }
    /// <summary>
    /// Appends "= a/b" to the shared text list, then any reduction steps. Callers add their own
    /// leading texts first and lay the list out afterwards.
    /// </summary>
    void ResolvePrompt(Vector2 Num)
    {
        float TempFactorNum = 0;
        InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
        m_ArrangeTextIst.Add(m_InitialNumber);
        InitFraction(ref m_InitialNumber, Vector3.zero, Num[0], Num[1], m_TextInitialColor, m_CurrentTextSize);
        m_ArrangeTextIst.Add(m_InitialNumber);

        //如果是整数加一个=1
        if (Num[1] == Num[0])
        {
            // Equal terms reduce to 1 outright, so the factor search is skipped; for example, 6/6
            // shows as = 6/6 = 1.
            InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
            InitTargetText(ref m_InitialNumber, Vector3.zero, "1", m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
        }
        else //如果是整数但不相等就判断最简
        {
            //如果不化简
            if (!JudgeIsSimplify(Num[0], Num[1]))
            {
                InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
                m_ArrangeTextIst.Add(m_InitialNumber);
                // Dividing by the greatest common factor gives lowest terms, e.g. 8/12 with factor
                // 4 becomes 2/3.
                TempFactorNum = GetPublicNumbers(SetRightFactor(Num[0]), SetRightFactor(Num[1]))[GetPublicNumbers(SetRightFactor(Num[0]), SetRightFactor(Num[1])).Count - 1];
                InitFraction(ref m_InitialNumber, Vector3.zero, Num[0] / TempFactorNum, Num[1] / TempFactorNum, m_TextInitialColor, m_CurrentTextSize);
                m_ArrangeTextIst.Add(m_InitialNumber);
            }
            //判断如果是化到最简加一个=1语句
            if (Num[1] / TempFactorNum == 1)
            {
                // Reached only when the reduced denominator is 1, for example 12/4 = 3/1 = 3. For
                // a pair already in lowest terms, TempFactorNum is still 0, the float division
                // gives infinity, and no whole-number step is added.
                InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
                m_ArrangeTextIst.Add(m_InitialNumber);
                InitTargetText(ref m_InitialNumber, Vector3.zero, (Num[0] / TempFactorNum).ToString(), m_TextInitialColor, m_CurrentTextSize);
                m_ArrangeTextIst.Add(m_InitialNumber);
            }
        }
    }
    /// <summary>
    /// Returns true for a pair already in lowest terms; ResolvePrompt negates it to decide whether
    /// a reduction step is shown.
    /// </summary>
    bool JudgeIsSimplify(float Num1,float Num2)//判断是否已经可以化简
    {

        bool TempBool = false;
        // One common factor means only 1 is shared, so the pair is already in lowest terms.
        float TempNum = GetPublicNumbers(SetRightFactor(Num1), SetRightFactor(Num2)).Count;
        if (TempNum > 1)
        {
            TempBool = false;
        }
        else
        {
            TempBool = true;
        }
        return TempBool;
    }
    /// <summary>
    /// With question a:b and option c:d, builds "= b × c = product" for the inner row or "= a × d =
    /// product" for the outer row. For question 2:3 and option 4:6 both rows give 12.
    /// </summary>
    void ResolveTermPrompt(Vector2 InitNumber,Vector2 Number,bool IsInside)
    {
        InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
        m_ArrangeTextIst.Add(m_InitialNumber);

        if (IsInside)
        {
            InitTargetText(ref m_InitialNumber, Vector3.zero, InitNumber[1].ToString(), m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
            InitTargetText(ref m_InitialNumber, Vector3.zero, "×", m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
            InitTargetText(ref m_InitialNumber, Vector3.zero, Number[0].ToString(), m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);

            InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
            // Products are taken in decimal so the shown product of one-place decimals keeps a
            // plain form, e.g. 0.3 × 0.7 prints 0.21.
            System.Decimal TempNum = (System.Decimal)InitNumber[1] * (System.Decimal)Number[0];
            InitTargetText(ref m_InitialNumber, Vector3.zero, TempNum.ToString(), m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
        }
        else
        {
            // For a non-proportional option the rows differ; for example, 4:5 against 2:3 gives an
            // inner 3 × 4 = 12 and an outer 2 × 5 = 10.
            InitTargetText(ref m_InitialNumber, Vector3.zero, InitNumber[0].ToString(), m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
            InitTargetText(ref m_InitialNumber, Vector3.zero, "×", m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
            InitTargetText(ref m_InitialNumber, Vector3.zero, Number[1].ToString(), m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);

            InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
            // An explicit float-to-decimal conversion rounds to about seven significant digits, so
            // 0.3f becomes 0.3 and the product prints without float noise.
            System.Decimal TempNum = (System.Decimal)InitNumber[0] * (System.Decimal)Number[1];
            InitTargetText(ref m_InitialNumber, Vector3.zero, TempNum.ToString(), m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
        }
    }
    void ResolveTermPrompt(Vector4 InitNumber, Vector4 Number, bool IsInside)
    {
        InitTargetText(ref m_InitialNumber, Vector3.zero, "=", m_TextInitialColor, m_CurrentTextSize);
        m_ArrangeTextIst.Add(m_InitialNumber);

        if (IsInside)
        {
            InitFraction(ref m_InitialNumber, Vector3.zero, InitNumber[2], InitNumber[3], m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
            InitTargetText(ref m_InitialNumber, Vector3.zero, "×", m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
            InitFraction(ref m_InitialNumber, Vector3.zero, Number[0], Number[1], m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);


            // Inner product multiplies the question's second fraction by the option's first;
            // numerators and denominators are multiplied and the result reduced as a fraction.
            Vector2 TempNum = new Vector2(InitNumber[2] * Number[0], InitNumber[3] * Number[1]);
            ResolvePrompt(TempNum);
        }
        else
        {
            InitFraction(ref m_InitialNumber, Vector3.zero, InitNumber[0], InitNumber[1], m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
            InitTargetText(ref m_InitialNumber, Vector3.zero, "×", m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);
            InitFraction(ref m_InitialNumber, Vector3.zero, Number[2], Number[3], m_TextInitialColor, m_CurrentTextSize);
            m_ArrangeTextIst.Add(m_InitialNumber);


            // Outer product: question's first fraction times the option's second. For question 2/3
            // : 4/5 and option 6/9 : 12/15, both rows give 24/45, reduced by 3 to 8/15.
            Vector2 TempNum = new Vector2(InitNumber[0] * Number[2], InitNumber[1] * Number[3]);
            ResolvePrompt(TempNum);
        }
    }
    //结果符号
    void InitResultSign(Vector3 Pos, Color32 color, bool UnEqual)
    {
        //UnEqual=true表示是相等
        if (UnEqual)//初始结果符号，相等
        {
            // The flag is true for an equal result. For not-equal, the same "=" gets a slash
            // sprite as a child, rotated 65° and tinted alike, so fading, scaling or moving the
            // sign carries the slash.
            InitTargetText(ref m_ResultSign, Pos, "=", color, m_EqualSignTextSize);
        }
        else
        {
            //初始结果符号，是不相等的，添加反斜杠
            InitTargetText(ref m_ResultSign, Pos, "=", color, m_EqualSignTextSize);
            m_UnEqual = Instantiate<GameObject>(m_UnEqualPrefab);
            m_UnEqual.transform.parent = m_ResultSign.transform;
            m_UnEqual.transform.localPosition = new Vector3(0, -0.05f, 0);
            m_UnEqual.transform.localEulerAngles = new Vector3(0, 0, 65);
            m_UnEqual.GetComponent<SpriteRenderer>().color = color;
        }
    }
    //初始分数符号
    void InitFraction(ref GameObject Obj, Vector3 Pos, float Numerator, float Denominator, Color32 color, int FontSize)
	{
		// The fraction is built unparented at Pos; every caller then reparents it under a button,
		// a prompt Dot or a copy holder.
		Obj = Instantiate<GameObject>(m_FractionTextPrefab);
		Obj.name = "FractionText";
		Obj.transform.localPosition = Pos;
		m_FractionText_Line = Obj.transform.Find("Target").gameObject;
		m_FractionText_Numerator = Obj.transform.Find("Numerator").gameObject;
		m_FractionText_Denominator = Obj.transform.Find("Denominator").gameObject;
		m_FractionText_Line.GetComponent<SpriteRenderer>().color = color;
        m_FractionText_Numerator.GetComponent<TextMesh>().color = color;
        m_FractionText_Denominator.GetComponent<TextMesh>().color = color;

        m_FractionText_Numerator.GetComponent<TextMesh>().fontSize = FontSize;
        m_FractionText_Denominator.GetComponent<TextMesh>().fontSize = FontSize;

		// A zero or negative numerator is left blank rather than printed.
		if (Numerator > 0) {
			m_FractionText_Numerator.GetComponent<TextMesh>().text = Numerator.ToString();
		} else {
			m_FractionText_Numerator.GetComponent<TextMesh>().text = null;//这里放个0结果不可理解
		}
		m_FractionText_Denominator.GetComponent<TextMesh>().text = Denominator.ToString();

		// The line's x scale is the wider text plus 0.2 and its y scale is fontSize/100 + 0.05.
		// Numerator and denominator sit fontSize/200 above and below; at size 35 the y scale is
		// 0.4 and the texts sit at ±0.175.
		int TempFontSize = m_FractionText_Numerator.GetComponent<TextMesh>().fontSize;
		//判断分数的文字分子与分母的那个长一点
			if (m_FractionText_Denominator.GetComponent<Renderer>().bounds.size.x > m_FractionText_Numerator.GetComponent<Renderer>().bounds.size.x)
			{
            m_FractionText_Line.transform.localScale = new Vector3(m_FractionText_Denominator.GetComponent<Renderer>().bounds.size.x + 0.2f, TempFontSize / 100f + 0.05f, 1);

            }
        else
			{
            m_FractionText_Line.transform.localScale = new Vector3(m_FractionText_Numerator.GetComponent<Renderer>().bounds.size.x + 0.2f, TempFontSize / 100f + 0.05f, 1);
            }

            m_FractionText_Numerator.transform.localPosition = new Vector3(0, TempFontSize / 100f / 2, 0);
		    m_FractionText_Denominator.transform.localPosition = new Vector3(0, -TempFontSize / 100f / 2, 0);
	}
    //初始目标符号
    void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, Color32 color, int FontSize)
    {
        // Every text starts under m_TextGroup, so ClearALLTarget removes it with the group unless
        // it was reparented under a button or copy that is destroyed too.
        TextTarget = Instantiate<GameObject>(m_IntegerTextPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_TextGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.transform.Find("Target").GetComponent<TextMesh>().text = TextNum.ToString();
        TextTarget.transform.Find("Target").GetComponent<TextMesh>().color = color;
        TextTarget.transform.Find("Target").GetComponent<TextMesh>().fontSize = FontSize;
    }
    //横向依次排列文字
    void ArrangeText(List<GameObject> Ist)
    {
        // Widths come from each item's Target child. On a fraction that child is the line sprite
        // sized in InitFraction, so a fraction is as wide as its line.
        for (int i = 1; i < Ist.Count; i++)
        {
            float TempDistance = Ist[i - 1].transform.Find("Target").GetComponent<Renderer>().bounds.extents.x + Ist[i].transform.Find("Target").GetComponent<Renderer>().bounds.extents.x;

            // Each item is placed to the right of the previous one by the sum of their half
            // widths, so neighbours touch; the first item keeps its position.
            Ist[i].transform.localPosition = Ist[i - 1].transform.localPosition + TempDistance * new Vector3(1, 0, 0);
        }
    }

    //冒泡排序：小到大排序
    List<float> BubblingArrange(List<float> list)
    {
        // Exchange sort in place: after pass i, the smallest remaining value sits at index i; the
        // same list object is returned.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i; j < list.Count; j++)
            {
                if (list[i] > list[j])
                {
                    float TempNum = list[i];
                    list[i] = list[j];
                    list[j] = TempNum;
                }
            }
        }
        return list;
    }
    List<int> BubblingArrange(List<int> list)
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
    List<GameObject> BubblingArrange(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i; j < list.Count; j++)
            {
                // Sorts by each object's TextMesh text, which must parse as an int; int.Parse
                // throws on any other text.
                int num1 = int.Parse(list[i].GetComponent<TextMesh>().text);
                int num2 = int.Parse(list[j].GetComponent<TextMesh>().text);
                if (num1 > num2)
                {
                    GameObject TempNum = list[i];
                    list[i] = list[j];
                    list[j] = TempNum;
                }
            }
        }
        return list;
    }


    //不同阵列类型
    //一子物体与安所有个物体的距离间距，几组分开，分组的间距
    void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Chains items along x from item 0, which stays put. An index above 1 that is a multiple
        // of SeveralGroup gets the extra gap, so with 3 per group items 3 and 6 start new groups.
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                if (i == (i / SeveralGroup) * SeveralGroup && i > 1)
                {//如果整除表示是group里的第一个
                    Ist[i].transform.position = Ist[i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1, 0, 0);
                }
                else
                {//不是第一个表示是在组内
                    Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    //物体位置整齐排列，当剩余物体不够一行或一列给固定数量时进行换行
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical://竖向排列多行指定数量
                  //需要从第几行排列到几行
                  //用i除Num得出的商
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1); i++)
                    {//i是每一行的个数
                        // Each later column start sits one x step from the previous column's
                        // start. The chaining loop runs to the end of the list, but the next pass
                        // redoes every item from its own start, so each item keeps only the
                        // placement of the last pass that reached it.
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
                case ArrangeType.MoreRowFixedNumHorizontal://横向排列多行指定数量
                    // The row count is Count divided by Num, rounded up; 7 items with 3 per row
                    // give 3 rows, ending as rows 0–2, 3–5 and 6, each starting one y step from
                    // the previous row's start.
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
            Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
        }
    }
    /// <summary>
    /// Chains items along one axis from item 0, which keeps its position; only the two OneRow types
    /// act here.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal://横向排列一行随机子物体
                    for (int i = 1; i < Ist.Count; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical://竖向排列一行随机子物体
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
    /// Spreads items symmetrically around the point they all start from: an odd count keeps the
    /// middle item still, an even count puts the two middle items half a spacing either side. Only
    /// the Centre types act here, and a single item is left alone.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal://自对称横着摆
                    if (Ist.Count == 1)//如果列表长度为1，那么单个物体不用移动
                    {
                        return;
                    }
                    //如果长度为偶数进行进行切分
                    if (Ist.Count % 2 == 0)
                    {
                        float TempDistance = Objdistance / 2;//分为两份
                        // Even count: the two middle items move half a spacing apart and each
                        // outer item one more spacing, measured from its own current position,
                        // which assumes they all start at one point.
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)//倒序遍历，减距离
                        {
                            if (i == Ist.Count / 2 - 1)//列表最中间接近的两个物体离首物体距离
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - TempDistance, "time", 1, "easeType", iTween.EaseType.easeOutQuad));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - TempDistance, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                TempDistance += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - TempDistance, "easeType", iTween.EaseType.easeOutQuad, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - TempDistance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                TempDistance += Objdistance;
                            }
                        }
                        float TempDistance2 = Objdistance / 2;//分为两份
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)//正序遍历，加距离
                        {
                            if (i == Ist.Count / 2)//列表最中间接近的两个物体离首物体距离
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + TempDistance2, "easeType", iTween.EaseType.easeOutQuad, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + TempDistance2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                TempDistance2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + TempDistance2, "easeType", iTween.EaseType.easeOutQuad, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + TempDistance2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                TempDistance2 += Objdistance;
                            }
                        }
                    }
                    else//按照奇数长度进行切分
                    {
                        float TempDistance = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)//倒序遍历，减距离
                        {
                            if (IsTween)
                            {
                                // For an odd count the middle item stays still; the tweened branch
                                // measures from this manager's position while the instant branch
                                // measures from each item's own position.
                                iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x - TempDistance, "easeType", iTween.EaseType.easeOutQuad, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - TempDistance, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            TempDistance += Objdistance;
                        }
                        float TempDistance2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)//正序遍历，加距离
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x + TempDistance2, "easeType", iTween.EaseType.easeOutQuad, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + TempDistance2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            TempDistance2 += Objdistance;
                        }
                    }
                    break;
                // The vertical case mirrors the horizontal one on y. The instant branch writes
                // world coordinates into localPosition, which matches only while the parent sits
                // at the origin.
                case ArrangeType.CentreArrangeVertical://自对称竖着摆
                    if (Ist.Count == 1)//如果列表长度为1，那么单个物体不用移动
                    {
                        return;
                    }
                    //如果长度为偶数进行进行切分
                    if (Ist.Count % 2 == 0)
                    {
                        float TempDistance = Objdistance / 2;//分为两份
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)//倒序遍历，减距离
                        {
                            if (i == Ist.Count / 2 - 1)//列表最中间接近的两个物体离首物体距离
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - TempDistance, "time", 1, "easeType", iTween.EaseType.easeOutQuad));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - TempDistance, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                TempDistance += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - TempDistance, "easeType", iTween.EaseType.easeOutQuad, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - TempDistance, Ist[i].transform.position.z);
                                }
                                TempDistance += Objdistance;
                            }
                        }
                        float TempDistance2 = Objdistance / 2;//分为两份
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)//正序遍历，加距离
                        {
                            if (i == Ist.Count / 2)//列表最中间接近的两个物体离首物体距离
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + TempDistance2, "easeType", iTween.EaseType.easeOutQuad, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + TempDistance2, Ist[Ist.Count / 2].transform.position.z);
                                }
                                TempDistance2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + TempDistance2, "easeType", iTween.EaseType.easeOutQuad, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + TempDistance2, Ist[i].transform.position.z);
                                }
                                TempDistance2 += Objdistance;
                            }
                        }
                    }
                    else//如果列表长度为奇数
                    {
                        // For example, 3 items 1.5 apart: item 0 moves down 1.5, item 1 stays, and
                        // item 2 moves up 1.5.
                        float TempDistance = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)//倒序遍历，减距离
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y - TempDistance, "easeType", iTween.EaseType.easeOutQuad, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - TempDistance, Ist[i].transform.position.z);
                            }
                            TempDistance += Objdistance;
                        }
                        float TempDistance2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)//正序遍历，加距离
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y + TempDistance2, "easeType", iTween.EaseType.easeOutQuad, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + TempDistance2, Ist[i].transform.position.z);
                            }
                            TempDistance2 += Objdistance;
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

    //重玩一遍
    void RedoCurrentTest()
	{
		// Rebuilds the same question, since m_currentTest is unchanged; its options and button
		// shuffle keep the values generated at start.
		if (!m_duringAnimation)
		{//避免重玩时和后面的Hide同时进行
			ChangeiOSConfirmButton(false);//去掉原本确认按钮
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}


    //ios的鼠标行为
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet flow: down marks and lights an option, exit unmarks and unlights it if it is the
        // marked one, and up commits only while a mark is held. The sender is already in
        // m_buttonName unless it is the confirm button.
        switch (eventString)
        {
            //鼠标放到物体上
            case "enter":
                if (sender != p_iOSConfirmButton)//除开right按钮
                {

                }
                break;
            //鼠标移出物体上
            case "exit":
                if (sender != p_iOSConfirmButton)//除开right按钮
                {
                    // Senders are told apart by their parent's name; the option buttons are the
                    // only objects parented to SelectButtonGroup.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        //小班木板是否发光
                        if (m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                        }
                    }
                }
                break;
            //鼠标点到物体上
            case "down":
                if (sender == p_iOSConfirmButton)//确认按钮
                {
                }
                else//除开right按钮
                {
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")//小班木板是否发光m_IsClickButton
                    {
                        m_IsClickButton = m_buttonName;
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    }
                }
                break;
            //鼠标从物体上面放开
            case "up":
                if (sender != p_iOSConfirmButton)
                {
                    // On tablets a choice counts only when release follows a press on a choice
                    // button, so dragging away after pressing cancels it.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsClickButton)//小班木板是否发光
                    {
                        m_IsClickButton = null;
                        // The committed option keeps its highlight through the animation, while
                        // HideUnnecessaryTarget fades the other options.
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        //放开选择按钮之后进行选择动作
                        m_duringAnimation = true;
                        m_ButtonClickNum = int.Parse(m_buttonName.name);//当前选择的选项的类型名字
                        HideUnnecessaryTarget();
                    }
                }
                break;
        }
    }
    //按钮的鼠标行为
    protected override void MouseActions(GameObject sender, string eventString)
    {
        //动画状态动作需要停止
        if (m_duringAnimation)
        {
            // The event is dropped even before the base class sees it, so nothing reacts while an
            // answer is animating.
            return;
        }
        base.MouseActions(sender, eventString);//调用父类的鼠标行为
        if (p_blocked)
        {
            return;
        }
        // Redo reacts on press, and the event still runs through the checks below afterwards.
        if (sender == p_redo)
        {
            if (eventString == "down")
            {
                RedoCurrentTest();//重玩脚本
            }
        }
        if (sender.transform.parent == p_statusBar.transform)//在状态栏里则不处理
        {
            return;
        }

        if (sender != p_iOSConfirmButton)//除开right按钮
        {
            // The confirm button is excluded so the last chosen button is not overwritten.
            m_buttonName = sender;//
        }

        // Tablets commit on a release that follows a press; other devices commit on press and use
        // enter and exit for the highlight.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                //鼠标放到物体上
                case "enter":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        //小班木板是否发光
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                    }
                    break;
                //鼠标移出物体上
                case "exit":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        //小班木板是否发光
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
                    }
                    break;
                //鼠标点到物体上
                case "down":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")//小班木板是否发光
                    {
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        // The flag is set before the chain starts, so no later pointer event can
                        // pick a second option.
                        m_duringAnimation = true;
                        m_ButtonClickNum = int.Parse(m_buttonName.name);//当前选择的选项的类型名字
                        HideUnnecessaryTarget();
                    }
                    break;
            }
        }
    }
    //隐藏多余物体
    void HideUnnecessaryTarget()
    {
        //疑问符号消失
        iTween.ColorTo(m_InitialDoubtSignText, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_InitialDoubtSignText, "completetarget", this.gameObject));
        //目标选项面板都消失
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            // The picked option is skipped and stays visible; each other option fades out over 0.5
            // s, and Hide then deactivates it.
            if (m_SelectButtonIst[i] != m_buttonName)
            {
                iTween.ColorTo(m_SelectButtonIst[i], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_SelectButtonIst[i], "completetarget", this.gameObject));
            }
        }

        //然后向上移动选择的选项到初始位置
        Invoke("MoveInitialTarget", 0.5f);
    }
    /// <summary>
    /// Called by iTween on completion, with the faded object passed as its parameter.
    /// </summary>
    void Hide(GameObject Obj)
    {
        Obj.SetActive(false);
    }
    //对比物体跳出判断结果对比部分，原本的初始位置，现在改为了判断域位置
    void MoveInitialTarget()
    {
        // The pick and the question rise to the judging height over 1 s after a 0.5 s delay,
        // keeping their x. The "=" moves one unit right onto the former "?" spot, and its
        // completion continues the chain.
        iTween.MoveTo(m_buttonName, iTween.Hash("y", m_JudgeResultGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(m_InitialTarget, iTween.Hash("y", m_JudgeResultGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
        //初始的等于号变为问号
        iTween.MoveTo(m_InitialEqualSignText, iTween.Hash("position", new Vector3(m_InitialEqualSignText.transform.position.x + 1, m_JudgeResultGoalDot.transform.position.y, 0f), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "MoveInitialTargetAfter", "oncompletetarget", this.gameObject));
    }
    //在对比的第二部分步骤
    void MoveInitialTargetAfter()
    {
        //然后文字修改为问号
        m_InitialEqualSignText.transform.Find("Target").GetComponent<TextMesh>().text = "?";
        // The raised sign now reads "?". ProduceResultSign later fades it out and builds the
        // verdict sign at its position.
        CopyInitialTargetAndMove();
    }
    //赋值方程式的物体，原型，物体目标（方程式）
    void CopyEquationTarget(ref GameObject CopyTarget, GameObject Target, Vector3 TempPanetPos)
    {
        // Clones Target at a world position without rotation, under m_TextGroup. The copy is
        // therefore destroyed with the group even after m_CopyTarget or m_CopyPromptTarget is
        // reused for the next copy.
        CopyTarget = Instantiate(Target, TempPanetPos, Quaternion.identity);
        CopyTarget.transform.parent = m_TextGroup.transform;
    }
    //复制上去作为第一个方程式
    void CopyInitialTargetAndMove()
    {
        //复制方程式
        CopyEquationTarget(ref m_CopyTarget, m_InitialTarget.transform.Find("Text").gameObject, m_InitialTarget.transform.position);

        // The copies are laid out in rows below the resolve dot, each m_ResultOffsetY lower: row 0
        // the question, row 1 the choice, rows 2 and 3 the result text.
        Vector3 TargetPos = new Vector3(m_ResolveGoalDot.transform.position.x - 1, m_ResolveGoalDot.transform.position.y - 0 * m_ResultOffsetY, 0);

        // Only this move's completion continues the chain; the prompt copy made below moves
        // without a callback.
        iTween.MoveTo(m_CopyTarget, iTween.Hash("position", TargetPos, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "CopyInitialTargetMoveAfter", "oncompletetarget", this.gameObject));

        //给提示面板重新赋值内容,，就是用于产生方程式的操作
        if (m_OperateTypes[m_currentTest] == 0)
        {
            // In mode 0, the question's own reduction is built into a new hidden holder at the
            // resolve dot and shown once the copy lands. Mode 1 copies the pick's inner-product
            // line instead.
            m_ArrangeTextIst.Clear();
            if (m_LeveTypes[m_currentTest] == 0)//当前难度为初级时
            {
                ResolvePrompt(m_IntegerNumbers[m_currentTest]);
            }
            else if (m_LeveTypes[m_currentTest] == 1)//当前难度为中级时
            {
                DecimalsChangeResolve(m_DecimalsNumbers[m_currentTest]);
            }
            else if (m_LeveTypes[m_currentTest] == 2)//当前难度为高级时
            {
                FractionChangeResolve(m_FractionNumbers[m_currentTest]);
            }
            //创建一个提示方程式的面板
            m_CopyPromptTarget = new GameObject();
            m_CopyPromptTarget.transform.parent = m_TextGroup.transform;
            m_CopyPromptTarget.transform.position = m_ResolveGoalDot.transform.position;
            m_CopyPromptTarget.SetActive(false);
            for (int i = 0; i < m_ArrangeTextIst.Count; i++)
            {
                m_ArrangeTextIst[i].transform.parent = m_CopyPromptTarget.transform;
                m_ArrangeTextIst[i].transform.localPosition = Vector3.zero;
            }
            ArrangeText(m_ArrangeTextIst);
        }
        else if (m_OperateTypes[m_currentTest] == 1)
        {
            // Child 0 of Prompt is the inner-product panel made first in InitSelectButton, and its
            // Dot holds that panel's laid-out texts.
            GameObject ObjTemp1 = m_buttonName.transform.Find("Prompt").GetChild(0).Find("Dot").gameObject;
            CopyEquationTarget(ref m_CopyPromptTarget, ObjTemp1, ObjTemp1.transform.position);
            Vector3 TargetCopyPromptTargetPos = m_ResolveGoalDot.transform.position;
            iTween.MoveTo(m_CopyPromptTarget, iTween.Hash("position", TargetCopyPromptTargetPos, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
        }
    }
    //在对比的第二部分步骤，原本的初始位置，现在改为了判
    void CopyInitialTargetMoveAfter()
    {
        //提示方程式的面板移动后也显示
        if (m_OperateTypes[m_currentTest] == 0)
        {
            m_CopyPromptTarget.SetActive(true);
        }

        //初始方程式变色
        iTween.ColorTo(m_InitialTarget.transform.Find("Text").gameObject, iTween.Hash("a", 0.4f, "time", 0.5f));
        if (m_OperateTypes[m_currentTest] == 0)
        {
        }
        else
        {
            //提示面板颜色
            iTween.ColorTo(m_buttonName.transform.Find("Prompt").GetChild(0).Find("Dot").gameObject, iTween.Hash("a", 0.4f, "time", 0.5f));
        }
        //提示文字颜色
        iTween.ColorTo(m_buttonName.transform.Find("Prompt").GetChild(0).Find("Text").gameObject, iTween.Hash("a", 0.4f, "time", 0.5f));

        // Waits out the 0.5 s dim before the pick is copied.
        Invoke("CopySelectTargetAndMove", 0.5f);//延迟进行后面复制方程式的半边过程动作
    }
    //复制上去作为第二个方程式
    void CopySelectTargetAndMove()
    {
        //复制方程式
        CopyEquationTarget(ref m_CopyTarget, m_buttonName.transform.Find("Text").gameObject, m_buttonName.transform.position);
        // Row 1 sits one m_ResultOffsetY below the question copy and, like it, one unit left of
        // the resolve dot.
        Vector3 TargetPos = new Vector3(m_ResolveGoalDot.transform.position.x - 1, m_ResolveGoalDot.transform.position.y - 1 * m_ResultOffsetY, 0);

        iTween.MoveTo(m_CopyTarget, iTween.Hash("position", TargetPos, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "CopySelectTargetMoveAfter", "oncompletetarget", this.gameObject));

        if (m_OperateTypes[m_currentTest] == 0)
        {
            GameObject ObjTemp1 = m_buttonName.transform.Find("Prompt").GetChild(0).Find("Dot").gameObject;
            CopyEquationTarget(ref m_CopyPromptTarget, ObjTemp1, ObjTemp1.transform.position);
        }
        else
        {
            // Mode 1 copies child 1, the outer-product panel, for this row, so rows 0 and 1 hold
            // the inner and outer products.
            GameObject ObjTemp2 = m_buttonName.transform.Find("Prompt").GetChild(1).Find("Dot").gameObject;
            CopyEquationTarget(ref m_CopyPromptTarget, ObjTemp2, ObjTemp2.transform.position);
        }
        Vector3 TargetPos2 = m_ResolveGoalDot.transform.position - new Vector3(0, 1 * m_ResultOffsetY, 0);
        iTween.MoveTo(m_CopyPromptTarget, iTween.Hash("position", TargetPos2, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
    }
    /// <summary>
    /// 在对比的第二部分步骤
    /// 原本的初始位置，现在改为了判断域位置
    /// </summary>
    void CopySelectTargetMoveAfter()
    {
        //原本物体
        iTween.ColorTo(m_buttonName.transform.Find("Text").gameObject, iTween.Hash("a", 0.4f, "time", 0.5f));

        //选择的方程式变色
        if (m_OperateTypes[m_currentTest] == 0)
        {
            //提示面板颜色
            iTween.ColorTo(m_buttonName.transform.Find("Prompt").GetChild(0).Find("Dot").gameObject, iTween.Hash("a", 0.4f, "time", 0.5f));
            //提示文字颜色
            iTween.ColorTo(m_buttonName.transform.Find("Prompt").GetChild(0).Find("Text").gameObject, iTween.Hash("a", 0.4f, "time", 0.5f));
        }
        else
        {
            //提示面板颜色
            iTween.ColorTo(m_buttonName.transform.Find("Prompt").GetChild(1).Find("Dot").gameObject, iTween.Hash("a", 0.4f, "time", 0.5f));
            //提示文字颜色
            iTween.ColorTo(m_buttonName.transform.Find("Prompt").GetChild(1).Find("Text").gameObject, iTween.Hash("a", 0.4f, "time", 0.5f));
        }

        // Judging waits for the 0.5 s dim to finish.
        Invoke("JudgeSelectResult", 0.5f);
    }
    //开始判断选择的结果的对错
    void JudgeSelectResult()
    {
        // The clicked button's name is its position i, set in InitSelectButton; mapping it through
        // the shuffled indices gives the option index, and 0 is always the correct ratio.
        bool TempBool = m_SelectButtonIndexs[m_currentTest][m_ButtonClickNum] == 0;

        //选择的按钮的随机ID等于当前IST里第0号索引，当前选择的是对的
        if (TempBool)
        {
            // Correct path: its texts end in ProduceResultSign with a green equal sign.
            m_currentTestIsCorrect = true;
            RightSelectResult();
        }
        else
        {
            m_currentTestIsCorrect = false;
            ErrorSelectResult();
        }
    }
    //正确的选择
    void RightSelectResult()
    {
        // Row 2 is left-anchored at the resolve dot so it grows rightward. It fades in from alpha
        // 0 while sliding in from one unit right, and its fade completion continues the chain.
        Vector3 TargetPos = m_ResolveGoalDot.transform.position - new Vector3(0, 2 * m_ResultOffsetY, 0);//负的

        if (m_OperateTypes[m_currentTest] == 0)
        {
            InitTargetText(ref TempResultText, TargetPos, "两个等式结果相等", m_TextInitialColor, 35);
        }
        else if (m_OperateTypes[m_currentTest] == 1)
        {
            InitTargetText(ref TempResultText, TargetPos, "内项外项乘积相等", m_TextInitialColor, 35);
        }
        TempResultText.transform.Find("Target").GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
        iTween.ColorFrom(TempResultText, iTween.Hash("a", 0, "time", 1f, "oncomplete", "RightSelectResultNext", "oncompletetarget", this.gameObject));

        iTween.MoveFrom(TempResultText, iTween.Hash("x", TempResultText.transform.position.x + 1, "time", 1));

    }
    void RightSelectResultNext()
    {
        // Row 3 holds a large label one unit left and the verdict beside it. TempResultText is
        // reused here, while the earlier text stays under m_TextGroup.
        Vector3 TargetPos = m_ResolveGoalDot.transform.position - new Vector3(1, 3 * m_ResultOffsetY, 0);//负的
        InitTargetText(ref TempResultText, TargetPos, "所以:", m_TextInitialColor, 60);
        iTween.ColorFrom(TempResultText, iTween.Hash("a", 0, "time", 1f));

        iTween.MoveFrom(TempResultText, iTween.Hash("x", TempResultText.transform.position.x - 1, "time", 1));

        Vector3 TargetPos2 = m_ResolveGoalDot.transform.position - new Vector3(0, 3 * m_ResultOffsetY, 0);//负的
        InitTargetText(ref TempResultText, TargetPos2, "选择结果正确", m_TextRightColor, 35);
        TempResultText.transform.Find("Target").GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
        // The verdict waits 1.2 s, until the label's 1 s entrance has finished; its completion
        // places the sign.
        iTween.ColorFrom(TempResultText, iTween.Hash("a", 0, "time", 1f, "delay", 1.2f, "oncomplete", "ProduceResultSign", "oncompletetarget", this.gameObject));

        iTween.MoveFrom(TempResultText, iTween.Hash("y", TempResultText.transform.position.y - 1, "time", 1, "delay", 1.2f));
    }

    //错误的选择
    void ErrorSelectResult()
    {
        // Uses the same rows as the correct path, but here the first line rises from one unit
        // below instead of sliding in from the right.
        Vector3 TargetPos = m_ResolveGoalDot.transform.position - new Vector3(0, 2 * m_ResultOffsetY, 0);//负的,、//用反斜杠判断不等值
        if (m_OperateTypes[m_currentTest] == 0)
        {
            InitTargetText(ref TempResultText, TargetPos, "两个等式结果不相等", m_TextInitialColor, 35);
        }
        else if (m_OperateTypes[m_currentTest] == 1)
        {
            InitTargetText(ref TempResultText, TargetPos, "内项外项乘积不相等", m_TextInitialColor, 35);
        }
        TempResultText.transform.Find("Target").GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
        iTween.ColorFrom(TempResultText, iTween.Hash("a", 0, "time", 1f, "oncomplete", "ErrorSelectResultNext", "oncompletetarget", this.gameObject));

        iTween.MoveFrom(TempResultText, iTween.Hash("y", TempResultText.transform.position.y - 1, "time", 1));
    }
    void ErrorSelectResultNext()
    {
        Vector3 TargetPos = m_ResolveGoalDot.transform.position - new Vector3(1, 3 * m_ResultOffsetY, 0);//负的
        InitTargetText(ref TempResultText, TargetPos, "所以：", m_TextInitialColor, 60);
        iTween.ColorFrom(TempResultText, iTween.Hash("a", 0, "time", 1f));

        iTween.MoveFrom(TempResultText, iTween.Hash("x", TempResultText.transform.position.x - 1, "time", 1));

        Vector3 TargetPos2 = m_ResolveGoalDot.transform.position - new Vector3(0, 3 * m_ResultOffsetY, 0);//负的
        InitTargetText(ref TempResultText, TargetPos2, "选择结果错误", m_TextErrorColor, 35);
        TempResultText.transform.Find("Target").GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
        iTween.ColorFrom(TempResultText, iTween.Hash("a", 0, "time", 1f, "delay", 1.2f, "oncomplete", "ProduceResultSign", "oncompletetarget", this.gameObject));

        iTween.MoveFrom(TempResultText, iTween.Hash("x", TempResultText.transform.position.x + 1, "time", 1, "delay", 1.2f));
    }
    //产生结果对应的符号
    void ProduceResultSign()
    {
        //初始等于号消失
        iTween.ColorTo(m_InitialEqualSignText, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_InitialEqualSignText, "oncompletetarget", this.gameObject));

        // The verdict sign is built where the raised "?" is fading out: a green "=" for a correct
        // pick, a red crossed sign otherwise, each fading in after 0.5 s.
        if (m_currentTestIsCorrect)
        {
            InitResultSign(m_InitialEqualSignText.transform.position, m_TextRightColor, true);

            iTween.ColorFrom(m_ResultSign, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "RightEndEffect", "oncompletetarget", this.gameObject));
        }
        else
        {
            InitResultSign(m_InitialEqualSignText.transform.position, m_TextErrorColor, false);
            iTween.ColorFrom(m_ResultSign, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "ErrorEndEffect", "oncompletetarget", this.gameObject));
        }
    }
    /// <summary>
    /// Restores the two Text children dimmed during copying and doubles the sign's scale. After 1 s
    /// it shifts the sign right by 1 and the question right by 2, and the sign's move ends in
    /// InvokeFinish.
    /// </summary>
    void RightEndEffect()
    {

        //选择按钮亮起来
        iTween.ColorTo(m_buttonName.transform.Find("Text").gameObject, iTween.Hash("a", 1, "time", 1f));
        //初始方程式亮起来
        iTween.ColorTo(m_InitialTarget.transform.Find("Text").gameObject, iTween.Hash("a", 1, "time", 1f));

        //结果符号放大
        iTween.ScaleTo(m_ResultSign, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1, "easetype", iTween.EaseType.easeInBack));
        //结果符号右移
        iTween.MoveBy(m_ResultSign, iTween.Hash("x", 1, "time", 0.5f, "delay", 1, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
        //校对按钮位置
        iTween.MoveBy(m_InitialTarget, iTween.Hash("x", 2, "time", 0.5f, "delay", 1, "easetype", iTween.EaseType.easeOutQuad));
    }
    /// <summary>
    /// This move's completion is empty, so the chain reaches Finish only through the second sign's
    /// drop below.
    /// </summary>
    void ErrorEndEffect()
    {
        //选择按钮亮起来
        iTween.ColorTo(m_buttonName.transform.Find("Text").gameObject, iTween.Hash("a", 1, "time", 1f));
        //初始方程式亮起来
        iTween.ColorTo(m_InitialTarget.transform.Find("Text").gameObject, iTween.Hash("a", 1, "time", 1f));

        //结果符号右移
        iTween.MoveBy(m_ResultSign, iTween.Hash("x", 1, "time", 0.5f, "delay", 1, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "", "oncompletetarget", this.gameObject));
        //校对按钮位置
        iTween.MoveBy(m_InitialTarget, iTween.Hash("x", 2, "time", 0.5f, "delay", 1, "easetype", iTween.EaseType.easeOutQuad));

        // A second not-equal sign is created and drops to just above the ground; the moved one
        // stays in place.
        InitResultSign(m_InitialEqualSignText.transform.position, m_TextErrorColor, false);
        // m_ResultSign now names the dropped sign, which FailedEffect uses to place the beacon; it
        // bounces down to 0.3 above the ground's centre.
        iTween.MoveTo(m_ResultSign, iTween.Hash("y", m_Ground.transform.position.y + 0.3f, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
    }
    void InvokeFinish()
    {
        Invoke("Finish", 0.5f);
    }
    //结束步骤
    void Finish()
    {
        // Finish leaves m_duringAnimation set, so input stays blocked until NewTest resets it.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            // Progress advances only on a correct answer; a wrong one leaves the same question
            // index in place.
            m_currentTest++;//当前游戏次数加1
            // Score is the fraction of questions passed, e.g. 3 of 7 gives about 0.43.
            float tempScore_Temp = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(tempScore_Temp);
        }
        else
        {
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            // Places the beacon on the dropped not-equal sign, which ErrorEndEffect left in
            // m_ResultSign.
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }
    void FailedEffect()
    {
        //信标中 = 要调的目标
        p_beaconMiddle.transform.position = m_ResultSign.transform.position;
    }
    /// <summary>
    /// Destroys the objects of one question; m_Ground, m_FunctionGot and the background survive, so
    /// the goal-dot references stay valid for the rebuild.
    /// </summary>
    void ClearALLTarget()
    {
        if (m_InitialTarget != null)
        {
            Destroy(m_InitialTarget);
        }
        if (m_Panel != null)
        {
            Destroy(m_Panel);
        }
        if (m_ResultSign != null)
        {
            Destroy(m_ResultSign);
        }
        if (m_SelectButtonGroup != null)
        {
            Destroy(m_SelectButtonGroup);
        }
        if (m_TextGroup != null)
        {
            Destroy(m_TextGroup);
        }
        if (m_CopyTarget != null)
        {
            Destroy(m_CopyTarget);
        }
        if (m_CopyPromptTarget != null)
        {
            Destroy(m_CopyPromptTarget);
        }
        // Button and text lists hold destroyed objects after the clears above, so they are emptied
        // before the rebuild adds new ones.
        m_SelectButtonIst.Clear();
        m_ArrangeTextIst.Clear();
    }
    //新试验
    protected override void NewTest()
    {
        //销毁这些物体
        ClearALLTarget();
        //清楚所有物体后，状态变量初始化
        m_IsClickButton = null;
        // Flags are reset before the rebuild so input works again for the new question.
        m_duringAnimation = false;
        // BuildSectionUI rebuilds for whatever m_currentTest holds. Finish advances it only on a
        // correct answer, so otherwise the same question returns with the same options.
        m_ButtonClickNum = 0;
        //重建场景物体
        BuildSectionUI();
    }
}
