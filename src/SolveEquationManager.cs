/*
 * Runs a seven-question equation exercise: each question shows an equation with one operand
 * replaced by a letter, the player picks a count on numbered tiles, and the solution is then
 * animated step by step and checked against that pick. Start builds the scene and pre-generates
 * every question for the level into arrays indexed by m_currentTest, and BuildSectionUI builds the
 * current one. A committed pick starts JudgeEquationType, which chains tween callbacks and timed
 * Invoke calls: flicker, rewrite the equation, snapshot it, move on. The last step spawns one
 * block per unit of the answer and matches them to the picked tiles. Finish reports the result,
 * and NewTest rebuilds.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using VectorLine = Vectrosity.VectorLine;
using LineType = Vectrosity.LineType;
using Joins = Vectrosity.Joins;

public class SolveEquationManager : SectionManager
{
    /// <summary>
    /// The two MoreRowFixedNum values are handled only by the six-argument ArrangeTarget, the two
    /// OneRowRandomNum values only by the four-argument overload, and the two CentreArrange values
    /// only by CentreArrangeTarget.
    /// </summary>
    private enum ArrangeType { OneRowRandomNumHorizontal, OneRowRandomNumVertical, CentreArrangeHorizontal, CentreArrangeVertical, MoreRowFixedNumHorizontal, MoreRowFixedNumVertical }

    /// <summary>
    /// Holds the last sender other than the confirm button. On tablets the confirm press therefore
    /// still sees the tile picked by the preceding enter event.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// Tile i is named i + 1 and that name is parsed into this value, so tiles 0 to m_ClickNumber -
    /// 1 count as picked.
    /// </summary>
    private int m_ClickNumber;      //点击后返回的数值
    private int m_maxResult = 10;        //数字隔板点击的最大数值
    /// <summary>
    /// Sets the length of every per-question array and is the denominator of the progress fraction
    /// passed to the status bar in Finish.
    /// </summary>
    private int m_maxTest = 7;        //最大的测试数量
    private int m_currentLevel;     //当前关卡等级
    /// <summary>
    /// Indexes the per-question arrays. Only a correct answer advances it, so a failed or redone
    /// question is rebuilt from the same generated numbers.
    /// </summary>
    private int m_currentTest = 0;  //当前测试的题目
    private bool m_currentTestIsCorrect; //当前题目是否正确
    /// <summary>
    /// Set when a pick is committed and cleared only by NewTest. While it is set, MouseActions
    /// ignores all input and RedoCurrentTest does nothing.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// The number generator treats codes 0 and 1 as one pair and 2 and 3 as another, each pair
    /// sharing one draw. The same code also selects the sign glyph and the solving sequence.
    /// </summary>
    private int[] m_SignTypes;              //公式运算符类型
    private int[] m_MaxNumbers;             //每道题目的总大数是多少
    private int[] m_EquationLeftNumberCount;//等式左边数字的数量
    private int[] m_EquationRightNumberCount;//等式右边数字的数量
    /// <summary>
    /// Operands are kept in display order: first to third are left-side terms, fourth and fifth are
    /// right-side terms. A 0 means the term is absent, which works because every generated operand
    /// is at least 1.
    /// </summary>
    private int[] m_FristNumbers;
    private int[] m_SecondNumbers;
    private int[] m_ThirdNumbers;
    private int[] m_FourthNumbers;
    private int[] m_FifthNumbers;
    /// <summary>
    /// Position within the left-side operand texts (m_EquationLeftNumberIst) that is replaced by
    /// the letter, so sign glyphs are not counted.
    /// </summary>
    private int[] m_UnknownIndex;
    /// <summary>
    /// Index into m_TargetUnitIst that picks the letter standing for the unknown in each question.
    /// </summary>
    private int[] m_TargetUnitIndexs;
    /// <summary>
    /// Candidates drawn in the rejection loops of InitGameVariables; a value is copied into the
    /// arrays only once it satisfies the ceiling test.
    /// </summary>
    private int TempSecondNumber;   //随机的第二数字临时量
    private int TempThirdNumber;   //随机的第三数字临时量
    private int TempTargetUnitIndexs;
    /// <summary>
    /// Holds the combined known left-side value that the solving steps move across the equals sign.
    /// JudgeEquationType, MergeAdd or MergeAug set it before the callbacks that print it run.
    /// </summary>
    private int m_TempFristNumbers;   //第一数字临时量
    private int m_TempSecondNumbers;   //第二数字临时量
    private int m_TempThirdNumbers;   //第三数字临时量
    private int m_TempFourthNumbers;   //第四数字临时量
    private int m_TempFifthNumbers;   //第五数字临时量

    /// <summary>
    /// Width and height of the answer block sprite, read once from the prefab. The height positions
    /// the connecting lines and the resting height of dropped blocks.
    /// </summary>
    private float m_targetBorderX;
    private float m_targetBorderY;
    
    private float m_TargetChangeSize = 0.7f;           //答案列表里的物体大小倍率
    /// <summary>
    /// Parsed from the operand text before that text is replaced by the letter. It is both the
    /// number of answer blocks spawned and the value shown in the final "letter = value" line.
    /// </summary>
    private int m_CurrentUnkownNumber;          //当前获得的未知量赋值

    private float m_EquationArrangeOffset = 0.65f;      //等式的组合排列数值
    /// <summary>
    /// Each solving step fades the equation out in 0.5 s and back in after 0.6 s. It copies the
    /// equation at 1.5 s, once it is fully visible again, and starts the next step at 3.5 s.
    /// </summary>
    private float m_CopyDelayTime = 1.5f;              //自动拷贝延迟变量
    private float m_InvokeNextTime = 3.5f;             //自动进行下一步操作调用变量
    private float m_EquationFlickerDelayTime = 0.6f;   //等式闪烁时间延迟变量
    private float m_ProduceTextItweenDelayTime = 0.1f; //物品生成延迟变量

    private GameObject m_FunctionGotPrefab;
    private GameObject m_CabinetPrefab;
    private GameObject m_GroundPrefab;
    private GameObject m_NumberPanelPrefab;
    private GameObject m_SelectTargetPrefab;
    private GameObject m_TargetPrefab;
    private GameObject m_TextMeshPrefab;

    private GameObject m_FunctionGot;
    private GameObject m_Cabinet;
    private GameObject m_Ground;
    private GameObject m_NumberPanel;
    private GameObject m_NumberPanelText;
    private GameObject m_SelectTarget;
    private GameObject m_Target;
    private GameObject m_TextMesh;

    private GameObject m_FristNumberText;
    private GameObject m_SecondNumberText;
    private GameObject m_ThirdNumberText;
    private GameObject m_FourthNumberText;
    private GameObject m_FifthNumberText;

    private GameObject m_SignText_One;
    private GameObject m_SignText_Two;
    private GameObject m_SignText_Three;
    private GameObject m_SignText_Equal;
    private GameObject m_MulNumberText_Left;
    private GameObject m_AddNumberText_Left;
    private GameObject m_AugNumberText_Left;
    private GameObject m_UnknowNumberText_Left;
    private GameObject m_SignText_Omit_Left;
    private GameObject m_MulNumberText_Right;
    private GameObject m_AddNumberText_Right;
    private GameObject m_AugNumberText_Right;
    private GameObject m_UnknowNumberText_Right;
    private GameObject m_SignText_Omit_Right;

    private string m_CurrentUnknown;

    private GameObject m_MovePosGroup;
    private GameObject m_SelectTargetGroup;     //选择列表生成的目标组
    private GameObject m_ProduceTargetGroup;    //内部运算后生成的目标组
    private GameObject m_EquationGroup;         //内部运算后生成的目标公式组
    private GameObject m_AllEquationGroup;      //拷贝原等式列表组
    /// <summary>
    /// Pool of nine letters filled once in Start. Consecutive questions never draw the same letter
    /// from it.
    /// </summary>
    private List<string> m_TargetUnitIst = new List<string>();
    private List<GameObject> m_SelectTargetIst = new List<GameObject>();
    private List<GameObject> m_ProduceTargetIst = new List<GameObject>();
    /// <summary>
    /// Holds the pieces of the live equation in left-to-right order. The centring loops place each
    /// piece by its index here, so list order is display order.
    /// </summary>
    private List<GameObject> m_EquationArrangeIst = new List<GameObject>();
    /// <summary>
    /// Holds only the left-side operand texts, so m_UnknownIndex can address them directly without
    /// stepping over sign glyphs.
    /// </summary>
    private List<GameObject> m_EquationLeftNumberIst = new List<GameObject>();
    /// <summary>
    /// Holds one snapshot parent per copied step. The snapshots stack on the left during solving
    /// and are brought back to the centre at the end.
    /// </summary>
    private List<GameObject> m_AnalysisEquationIst = new List<GameObject>();
    /// <summary>
    /// Blocks judged right are moved onto tiles; the wrong list holds tiles when too many were
    /// picked and surplus blocks when too few.
    /// </summary>
    private List<GameObject> m_SelectTargetRightIst = new List<GameObject>();
    private List<GameObject> m_SelectTargetErrorIst = new List<GameObject>();

    /// <summary>
    /// Anchor children of the FunctionGot instance, repositioned each question. Later builders read
    /// their positions, so InitPritAndAllDot must run before them.
    /// </summary>
    private GameObject m_CabinetGoalDot;
    private GameObject m_SelectTargetGoalDot;
    private GameObject m_EquationGoalDot;
    private GameObject m_EquationMoveGoalDot;
    private GameObject m_NumberPanelGoalDot;

    /// <summary>
    /// Lines run from the answer text to each spawned block. m_linePos holds the two endpoints
    /// written just before each VectorLine is created.
    /// </summary>
    private VectorLine m_line;
    private List<VectorLine> m_listLines = new List<VectorLine>();
    private List<Vector2> m_linePos = new List<Vector2>() { Vector2.zero, Vector2.zero };
    /// <summary>
    /// True from ProduceResultTarget until MoveTargetToSelectTarget; while true, Update redraws the
    /// connecting lines every frame.
    /// </summary>
    private bool m_IsProduceTargetLine = false;

    private Color32 m_LineColor = new Color32(60, 120, 210, 255);
    private Color32 m_ProduceEquationColor = new Color32(60, 120, 210, 255);
    private Color32 m_OmitNumberTextColor = new Color32(60, 120, 210, 255);
    private Color32 m_ErrorNumberTextColor = new Color32(255, 60, 60, 255);

    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;

    /// <summary>
    /// Order matters here. Prefabs must be loaded before fonts are patched onto them.
    /// InitBackGround fills the letter pool and creates the ground and FunctionGot, which
    /// InitGameVariables and BuildSectionUI read. Questions must exist before the first one is
    /// built.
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
        // Lines are rebuilt each frame so they follow blocks and text while tweens move them.
        // SetLine clears the previous frame's lines first, so they do not pile up.
        if(!p_blocked && m_IsProduceTargetLine)
        {
            // Start points sit 0.5 below the answer text. End points sit 0.1 above each block's
            // top edge, which is half the block height above its centre.
            SetLine(m_FourthNumberText, m_ProduceTargetIst, 0f, -0.5f, 0f, m_targetBorderY / 2 + 0.1f);
        }
    }

    /// <summary>
    /// Only fetches prefabs from the bundle; nothing is instantiated until InitBackGround and
    /// BuildSectionUI run.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("SolveEquationManagerFunctionGot");
        m_CabinetPrefab = p_assetBundle.LoadAsset<GameObject>("SolveEquationManagerCabinet");
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("SolveEquationManagerGround");
        m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("SolveEquationManagerNumberPanel");

        m_SelectTargetPrefab = p_assetBundle.LoadAsset<GameObject>("SolveEquationManagerSelectTarget");
        m_TargetPrefab = p_assetBundle.LoadAsset<GameObject>("SolveEquationManagerTarget");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("SolveEquationManagerTextMesh");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_05xxxx");
    }
    /// <summary>
    /// Font and material are assigned to the prefabs rather than to instances, so every text mesh
    /// created later starts with them. The renderer gets the font's own material so the mesh draws
    /// with that font's texture.
    /// </summary>
    private void InitAllfont()
    {
        //设置字体
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_NumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_NumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    /// <summary>
    /// Copies the sprite from the given prefab onto the scene object named Background instead of
    /// instantiating the prefab. If the prefab has a Top child, an overlay at sorting order 90 is
    /// parented to the background. Its top edge is placed at local y 6; a 2-unit-tall sprite
    /// therefore gets its centre at 5.
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        float OriginalBottom = 6;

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
            m_BackGroundTop.transform.localPosition = new Vector3(0, OriginalBottom - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }


    }
    /// <summary>
    /// Places the ground so its bottom edge sits at y = -6, with its centre at -6 plus half its
    /// height, mirroring the overlay's +6. It also reads the block size and fills the letter pool,
    /// so it must run before InitGameVariables.
    /// </summary>
    private void InitBackGround()
    {
        float OriginalBottom = 6;

        ChangeBackGround(m_BackGroundPrefab);

        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "GreenGround";
        m_Ground.transform.localScale = new Vector3(1, 1, 1);
        m_Ground.transform.position = new Vector3(0, -OriginalBottom + m_Ground.GetComponent<Renderer>().bounds.extents.y, 0);

        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;

        m_targetBorderX = m_TargetPrefab.GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_TargetPrefab.GetComponent<SpriteRenderer>().bounds.size.y;

        InitTargetUnit();
    }
    /// <summary>
    /// Appends to the pool, so calling it twice would duplicate letters; Start reaches it once
    /// through InitBackGround.
    /// </summary>
    private void InitTargetUnit()
    {
        m_TargetUnitIst.Add("a");
        m_TargetUnitIst.Add("b");
        m_TargetUnitIst.Add("c");

        m_TargetUnitIst.Add("i");
        m_TargetUnitIst.Add("j");
        m_TargetUnitIst.Add("k");

        m_TargetUnitIst.Add("x");
        m_TargetUnitIst.Add("y");
        m_TargetUnitIst.Add("z");
    }

    /// <summary>
    /// Generates all m_maxTest questions up front. For each question, the level sets the operator,
    /// the ceiling m_MaxNumbers and the term count on each side. Operands are then drawn by
    /// rejection loops under that ceiling, and finally the unknown's position and letter are
    /// chosen. Integer Random.Range excludes its upper bound, so Range(2, 4) yields 2 or 3.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_SignTypes                 = new int[m_maxTest];
        m_MaxNumbers                = new int[m_maxTest];
        m_EquationLeftNumberCount   = new int[m_maxTest];
        m_EquationRightNumberCount  = new int[m_maxTest];
        m_FristNumbers              = new int[m_maxTest];
        m_SecondNumbers             = new int[m_maxTest];
        m_ThirdNumbers              = new int[m_maxTest];
        m_FourthNumbers             = new int[m_maxTest];
        m_FifthNumbers              = new int[m_maxTest];
        m_UnknownIndex              = new int[m_maxTest];
        m_TargetUnitIndexs          = new int[m_maxTest];

        bool Number1 = false;
        bool Number2 = false;
        bool Number3 = false;

        for (int i = 0; i < m_maxTest; i++)
        {
            #region 随机生成运算公式相关数据
            switch (m_currentLevel)
            {
                case 0: //三数连加
                    m_MaxNumbers[i] = 15;
                    m_EquationLeftNumberCount[i] = Random.Range(2, 4);      //2--3个数字相加
                    m_EquationRightNumberCount[i] = 1;

                    // With two addends level 0 always adds. With three it either adds or
                    // subtracts, code 2 or 3.
                    if(m_EquationLeftNumberCount[i] == 2) { m_SignTypes[i] = 2; }        //2个数字相加
                    else { m_SignTypes[i] = Random.Range(2, 4); }           //3个数字相加
                    break;
                case 1: //两数乘法
                    m_SignTypes[i] = 1;               //两数相乘
                    m_MaxNumbers[i] = 20;             //正整
                    m_EquationLeftNumberCount[i] = 2; //固定两数相乘
                    m_EquationRightNumberCount[i] = 1;//固定结果为1个数字
                    break;
                case 2: //带括号的两数相加 
                    m_SignTypes[i] = 2;
                    m_MaxNumbers[i] = 20;             //正整
                    m_EquationLeftNumberCount[i] = 2; //固定两数相加
                    m_EquationRightNumberCount[i] = 2;//固定结果为2个数字
                    break;
                case 3: //竞赛之四则混合
                    m_MaxNumbers[i] = 25;             //等式和最大数
                    m_EquationLeftNumberCount[i] = Random.Range(2, 4);      //2--3个数字
                    // At level 3, two left terms always mean addition with one or two right terms.
                    // Three left terms mean one right term with multiply, add or subtract.
                    if (m_EquationLeftNumberCount[i] == 2)  //两个数字相加
                    {
                        m_EquationRightNumberCount[i] = Random.Range(1, 3);      //1--2个数字
                        m_SignTypes[i] = 2;
                    }
                    else
                    {
                        m_EquationRightNumberCount[i] = 1;      //固定为1个数字
                        m_SignTypes[i] = Random.Range(1, 4);   //乘法，加法和减法
                    }
                    break;
            }
            #region  随机生成数字本身
            // Multiplication and division share one draw: a factor from 2 to 8 and a second from 2
            // to 9 whose product stays below the ceiling. The product becomes the fourth number.
            // For division the first and fourth swap, so 3 × 4 = 12 becomes 12 ÷ 4 = 3.
            if (m_SignTypes[i] == 0 || m_SignTypes[i] == 1)
            {
                m_FristNumbers[i] = Random.Range(2, 9);
                Number1 = true;
                while (Number1)
                {
                    TempSecondNumber = Random.Range(2, 10);
                    if (m_FristNumbers[i] * TempSecondNumber < m_MaxNumbers[i])
                    {
                        m_SecondNumbers[i] = TempSecondNumber;
                        Number1 = false;
                    }
                }
                m_ThirdNumbers[i] = 0;
                m_FourthNumbers[i] = m_FristNumbers[i] * m_SecondNumbers[i];
                m_FifthNumbers[i] = 0;
                if (m_SignTypes[i] == 0)
                {
                    int TempNumber = 0;
                    TempNumber = m_FristNumbers[i];
                    m_FristNumbers[i] = m_FourthNumbers[i];
                    m_FourthNumbers[i] = TempNumber;
                }
            }
            else if (m_SignTypes[i] == 2 || m_SignTypes[i] == 3)
            {
                // With three terms, the first two must sum below ceiling - 1 so that a third term
                // of at least 1 still fits, which guarantees the second loop can finish. With
                // ceiling 15, 9 + 4 = 13 is accepted, and then only a third term of 1 passes (sum
                // 14).
                if (m_EquationLeftNumberCount[i] == 3)
                {
                    m_FristNumbers[i] = Random.Range(1, 10);
                    Number1 = true;
                    while (Number1)
                    {
                        TempSecondNumber = Random.Range(1, 10);
                        if (m_FristNumbers[i] + TempSecondNumber < m_MaxNumbers[i] - 1)
                        {
                            m_SecondNumbers[i] = TempSecondNumber;
                            Number1 = false;
                        }
                    }
                    Number2 = true;
                    while (Number2)
                    {
                        TempThirdNumber = Random.Range(1, 10);
                        if (m_FristNumbers[i] + m_SecondNumbers[i] + TempThirdNumber < m_MaxNumbers[i])
                        {
                            m_ThirdNumbers[i] = TempThirdNumber;
                            Number2 = false;
                        }
                    }
                }
                else
                {
                    m_FristNumbers[i] = Random.Range(1, 10);
                    Number1 = true;
                    while (Number1)
                    {
                        TempSecondNumber = Random.Range(1, 10);
                        if (m_FristNumbers[i] + TempSecondNumber < m_MaxNumbers[i])
                        {
                            m_SecondNumbers[i] = TempSecondNumber;
                            Number1 = false;
                        }
                    }
                    m_ThirdNumbers[i] = 0;
                }
                // Two right terms simply repeat the first two addends, giving an equation like 3 +
                // 5 = 3 + 5. One right term holds the full sum.
                if (m_EquationRightNumberCount[i] == 2)
                {
                    m_FourthNumbers[i] = m_FristNumbers[i];
                    m_FifthNumbers[i] = m_SecondNumbers[i];
                }
                else
                {
                    m_FourthNumbers[i] = m_FristNumbers[i] + m_SecondNumbers[i] + m_ThirdNumbers[i];
                    m_FifthNumbers[i] = 0;
                }
                // Subtraction reuses the generated sum: swapping first and fourth turns 4 + 5 + 2
                // = 11 into 11 - 5 - 2 = 4.
                if (m_SignTypes[i] == 3)
                {
                    int TempNumber = 0;
                    TempNumber = m_FristNumbers[i];
                    m_FristNumbers[i] = m_FourthNumbers[i];
                    m_FourthNumbers[i] = TempNumber;
                }
            }
            #endregion
            #region 随机生成未知数位置
            // For addition and subtraction the unknown may be any left term. For multiplication it
            // is always the second factor, index 1. Division assigns nothing here, so the array
            // default of 0 applies.
            if (m_SignTypes[i] == 2 || m_SignTypes[i] == 3)
            {
                m_UnknownIndex[i] = Random.Range(0, m_EquationLeftNumberCount[i]);
            }
            else if (m_SignTypes[i] == 1)
            {
                m_UnknownIndex[i] = 1;
            }
            #endregion
            #region 随机生成未知数
            // Letters are redrawn until they differ from the previous question's letter; with nine
            // letters this loop ends quickly.
            Number3 = true;
            while (Number3)
            {
                TempTargetUnitIndexs = Random.Range(0, m_TargetUnitIst.Count);
                if (i == 0)
                {
                    m_TargetUnitIndexs[i] = TempTargetUnitIndexs;
                    Number3 = false;
                }
                else if (TempTargetUnitIndexs != m_TargetUnitIndexs[i - 1])
                {
                    m_TargetUnitIndexs[i] = TempTargetUnitIndexs;
                    Number3 = false;
                }
            }
            #endregion
            #endregion
        }
    }
    /// <summary>
    /// The anchor children are looked up only while m_currentTest is 0, which covers the first
    /// build. Later builds reuse the cached references because ClearALLTarget never destroys
    /// FunctionGot. Positions are reset on every build, and the number panel anchor sits 0.8 above
    /// the tile anchor.
    /// </summary>
    private void InitPritAndAllDot()
    {
        #region 在该管理器中创建物体生成预设固定点
        if (m_currentTest == 0)
        {
            m_CabinetGoalDot        = m_FunctionGot.transform.Find("CabinetGoalDot").gameObject;
            m_SelectTargetGoalDot   = m_FunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
            m_EquationGoalDot       = m_FunctionGot.transform.Find("EquationGoalDot").gameObject;
            m_EquationMoveGoalDot   = m_FunctionGot.transform.Find("EquationMoveGoalDot").gameObject;
            m_NumberPanelGoalDot    = m_FunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
        }
        m_CabinetGoalDot.transform.position         = new Vector3(0f, 2.6f, 0f);  //柜子生成点
        m_SelectTargetGoalDot.transform.position    = new Vector3 (-5.6f,2.8f,0);//生成选择列表的物体
        m_EquationGoalDot.transform.position        = new Vector3(0, -2, 0);     //Equation生成点
        m_EquationMoveGoalDot.transform.position    = new Vector3(-5, -0.3f, 0); //Equation移动点
        m_NumberPanelGoalDot.transform.position     = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + 0.8f, 0f); //数字面板点
        #endregion
    }
    /// <summary>
    /// Anchors and groups must exist before the cabinet, tiles, equation and panel, which read
    /// anchor positions or parent themselves to the groups.
    /// </summary>
    protected override void BuildSectionUI()
    {
        InitPlayer();
        InitPritAndAllDot();
        InitGroup();
        InitCabinet();
        InitSelectTarget();
        InitEquation();
        InitNumberPanel();
    }
    /// <summary>
    /// Hides the player during the question and stands it on the ground: its y is the ground's
    /// centre plus half the player's rendered height. Finish reactivates it.
    /// </summary>
    private void InitPlayer()
    {

        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        p_player.transform.localScale = new Vector3(.8f, .8f, .8f);
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
    }
    /// <summary>
    /// Fresh parents are created for each question, so ClearALLTarget can remove a whole group and
    /// its children with one Destroy.
    /// </summary>
    private void InitGroup()
    {
        #region 遍历的数字组
        m_SelectTargetGroup = new GameObject("SelectTargetGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;

        m_ProduceTargetGroup = new GameObject("ProduceTargetGroup");
        m_ProduceTargetGroup.transform.position = Vector3.zero;

        m_EquationGroup = new GameObject("EquationGroup");
        m_EquationGroup.transform.position = Vector3.zero;

        m_AllEquationGroup = new GameObject("AllEquationGroup");
        m_AllEquationGroup.transform.position = Vector3.zero;
        #endregion

    }
    private void InitCabinet()
    {
        m_Cabinet = Instantiate(m_CabinetPrefab);
        m_Cabinet.name = "Cabinet";
        m_Cabinet.transform.position = m_CabinetGoalDot.transform.position;
    }   //初始化柜子
    /// <summary>
    /// Creates one tile per value up to the question's ceiling, named 1 to N. Input handling parses
    /// that name as the picked count. Rows hold 15 tiles 0.8 apart, each new row 1.32 lower, so a
    /// ceiling of 20 gives a row of 15 and a row of 5.
    /// </summary>
    private void InitSelectTarget()
    {
        #region  预先生成选择的数字对象（数目和最大数一致）

        for (int i = 0; i < m_MaxNumbers[m_currentTest]; i++)
        {
            m_SelectTarget = Instantiate(m_SelectTargetPrefab);
            m_SelectTarget.name = ((i+1)).ToString();
            m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
            m_SelectTarget.transform.localPosition = m_SelectTargetGoalDot.transform.position;
            m_SelectTarget.AddComponent<OnMouseAction>();

            m_SelectTargetIst.Add(m_SelectTarget);
        }

        ArrangeTarget(m_SelectTargetIst, 0.8f, -1.32f, ArrangeType.MoreRowFixedNumHorizontal, m_SelectTargetIst.Count, 15);     //传入按钮柜子栏自动排序
        #endregion
    }
    /// <summary>
    /// Spawns Number answer blocks at Pos under the produce group, which sits at the origin, so
    /// local equals world. They are laid out in rows of 10, 0.8 apart, each row 1 lower.
    /// </summary>
    private void InitProduceTarget(Vector3 Pos, int Number)
    {
        #region 生成答案栏的
        for (int i = 0; i < Number; i++)
        {
            m_Target = Instantiate(m_TargetPrefab);
            m_Target.name = "Target";
            m_Target.transform.parent = m_ProduceTargetGroup.transform;
            m_Target.transform.localPosition = Pos;

            m_ProduceTargetIst.Add(m_Target);
        }

        ArrangeTarget(m_ProduceTargetIst, 0.8f, -1f, ArrangeType.MoreRowFixedNumHorizontal, m_SelectTargetIst.Count,10);

        #endregion
    }
    /// <summary>
    /// Takes the field by ref so the caller's field points at the new object. Pieces are parented
    /// to m_EquationGroup, which later moves, fades and is destroyed as one unit.
    /// </summary>
    private void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum)
    {
        #region 生成文字和符号
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_EquationGroup.transform;
        TextTarget.transform.localPosition = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        #endregion
    }
    /// <summary>
    /// Works like InitTargetText except that the glyph is raised 0.0165 relative to digits.
    /// </summary>
    private void InitSignText(ref GameObject TextTarget, Vector3 TextPos, string TextNum)
    {
        #region 生成文字和符号
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_EquationGroup.transform;
        TextTarget.transform.localPosition = TextPos + new Vector3(0f, 0.0165f, 0f);
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
        #endregion
    }
    /// <summary>
    /// Maps codes 0 to 3 to ÷, ×, + and -. Any other code, or IsShow false, creates nothing and
    /// leaves Obj as it was.
    /// </summary>
    private void InitEquationSignText(ref GameObject Obj, int Type, bool IsShow)
    {
        #region 生成公式运算符号
        switch (Type)
        {
            case 0:
                if (IsShow) { InitSignText(ref Obj, m_EquationGoalDot.transform.position, "÷"); }
                break;
            case 1:
                if (IsShow) { InitSignText(ref Obj, m_EquationGoalDot.transform.position, "×"); }
                break;
            case 2:
                if (IsShow) { InitSignText(ref Obj, m_EquationGoalDot.transform.position, "+"); }
                break;
            case 3:
                if (IsShow) { InitSignText(ref Obj, m_EquationGoalDot.transform.position, "-"); }
                break;
        }
        #endregion
    }
    /// <summary>
    /// Builds the equation left to right into m_EquationArrangeIst and skips any zero operand. Sign
    /// glyphs between operands are made only for addition and subtraction, so a product shows as "3
    /// x = 12". Only left operands enter m_EquationLeftNumberIst.
    /// </summary>
    private void InitEquation()
    {
 
        #region  生成各等级对应的公式并存储在等式列表中（顺序）
        if (m_FristNumbers[m_currentTest] > 0)//四则混合2效果类型
        {
            InitTargetText(ref m_FristNumberText, m_EquationGoalDot.transform.position, m_FristNumbers[m_currentTest].ToString());
            m_EquationArrangeIst.Add(m_FristNumberText);//纳入等式列表
            m_EquationLeftNumberIst.Add(m_FristNumberText);
        }
        if (m_SecondNumbers[m_currentTest] > 0)
        {
            if (m_SignTypes[m_currentTest] == 2 || m_SignTypes[m_currentTest] == 3)
            {
                InitEquationSignText(ref m_SignText_One, m_SignTypes[m_currentTest], true);
                m_EquationArrangeIst.Add(m_SignText_One);//纳入等式列表
            }
            InitTargetText(ref m_SecondNumberText, m_EquationGoalDot.transform.position, m_SecondNumbers[m_currentTest].ToString());
            m_EquationArrangeIst.Add(m_SecondNumberText); //纳入等式列表
            m_EquationLeftNumberIst.Add(m_SecondNumberText);
        }
        if (m_ThirdNumbers[m_currentTest] > 0)
        {
            if (m_SignTypes[m_currentTest] == 2 || m_SignTypes[m_currentTest] == 3)
            {
                InitEquationSignText(ref m_SignText_Two, m_SignTypes[m_currentTest], true);
                m_EquationArrangeIst.Add(m_SignText_Two);//纳入等式列表
            }
            InitTargetText(ref m_ThirdNumberText, m_EquationGoalDot.transform.position, m_ThirdNumbers[m_currentTest].ToString());
            m_EquationArrangeIst.Add(m_ThirdNumberText);//纳入等式列表
            m_EquationLeftNumberIst.Add(m_ThirdNumberText);
        }
        InitSignText(ref m_SignText_Equal, m_EquationGoalDot.transform.position, "=");
        m_EquationArrangeIst.Add(m_SignText_Equal);//纳入等式列表
        if (m_FourthNumbers[m_currentTest] > 0)
        {
            InitTargetText(ref m_FourthNumberText, m_EquationGoalDot.transform.position, m_FourthNumbers[m_currentTest].ToString());
            m_EquationArrangeIst.Add(m_FourthNumberText);//纳入等式列表
        }
        if (m_FifthNumbers[m_currentTest] > 0)
        {
            if (m_SignTypes[m_currentTest] == 2 || m_SignTypes[m_currentTest] == 3)
            {
                InitEquationSignText(ref m_SignText_Three, m_SignTypes[m_currentTest], true);
                m_EquationArrangeIst.Add(m_SignText_Three);//纳入等式列表
            }
            InitTargetText(ref m_FifthNumberText, m_EquationGoalDot.transform.position, m_FifthNumbers[m_currentTest].ToString());
            m_EquationArrangeIst.Add(m_FifthNumberText);//纳入等式列表
        }
        #endregion
        #region 获取公式中未知量的数值并将它替换
        // The text still holds digits at this point; the letter replaces it only afterwards. For 4
        // + 5 = 9 with index 1 and letter x, the screen shows 4 + x = 9 and the stored answer is
        // 5.
        m_CurrentUnkownNumber = int.Parse(m_EquationLeftNumberIst[m_UnknownIndex[m_currentTest]].GetComponent<TextMesh>().text);
        m_EquationLeftNumberIst[m_UnknownIndex[m_currentTest]].GetComponent<TextMesh>().text = m_TargetUnitIst[m_TargetUnitIndexs[m_currentTest]];
        #endregion
        #region 等式居中排列
        // Spaces n pieces 0.65 apart centred on x = 0 while keeping their y. With 5 pieces x is
        // -1.3, -0.65, 0, 0.65, 1.3. The same formula is reused after every rewrite.
        for (int i = 0; i < m_EquationArrangeIst.Count; i++)
        {
            m_EquationArrangeIst[i].transform.position = new Vector3(-(m_EquationArrangeIst.Count - 1) / 2f * m_EquationArrangeOffset + i * m_EquationArrangeOffset, m_EquationArrangeIst[i].transform.position.y, 0f);
        }
        #endregion

    }
    /// <summary>
    /// Created hidden; hover or tap later shows it above the last picked tile through
    /// RefurbishNumPanel.
    /// </summary>
    private void InitNumberPanel()
    {
        m_NumberPanel = Instantiate(m_NumberPanelPrefab);
        m_NumberPanel.name = "NumberPanel";
        m_NumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
        m_NumberPanel.SetActive(false);
        m_NumberPanelText = m_NumberPanel.transform.Find("Text").gameObject;
    }
    /// <summary>
    /// Chains items ObjdistanceX apart along x from the first item's position. An extra
    /// GroupObjdistanceX is added before each index that divides evenly by SeveralGroup, tested as
    /// i / SeveralGroup * SeveralGroup == i under integer division. With SeveralGroup 5, indices 5
    /// and 10 get the wider gap. An empty list only logs an error.
    /// </summary>
    private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        if (Ist.Count > 0) //图片列表长度大于0才可执行
        {
            #region 物体横向排序
            for (int i = 1; i < Ist.Count; i++)
            {
                if (i == (i / (SeveralGroup)) * SeveralGroup && i > 1)
                {
                    Ist[i].transform.position = Ist[(i - 1)].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1, 0, 0);
                    continue;
                }
                Ist[i].transform.position = Ist[(i - 1)].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
            }
            #endregion
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    /// <summary>
    /// Lays items into rows (Horizontal) or columns (Vertical) of Num. Each row's first item goes
    /// one row step from the previous row's first item, then every later item is chained one step
    /// from its predecessor. Later rows overwrite that tail, so each row ends up with Num items.
    /// Rows = Count / Num rounded up, so 20 items in rows of 15 give 2.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType,int Sum, int Num)
    {
        if (Ist.Count > 0) //图片列表长度大于0才可执行
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    {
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
                    }
                    
                case ArrangeType.MoreRowFixedNumHorizontal:
                    {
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
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }    //多行固定多列数值的排布
    /// <summary>
    /// Chains each item one step from its predecessor along x or y, leaving the first item in
    /// place; an empty list only logs.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)//图片列表长度大于0才可执行
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        break;
                    }
                case ArrangeType.OneRowRandomNumVertical:
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        break;
                    }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    /// <summary>
    /// Spreads items about the middle by offsetting each from its own current position. With an
    /// even count the two middle items move half a step outward and each further item one more
    /// step: 4 items at step 1 get -1.5, -0.5, +0.5, +1.5. With an odd count the middle item stays
    /// and neighbours move whole steps. One item returns at once. With IsTween each move is a 1 s
    /// bounce, and for odd counts the tween target is measured from this manager's own x or y.
    /// </summary>
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance,bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:                //数字面板横向排序
                    {
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        if (Ist.Count % 2 == 0)
                        {
                            float DistanceHorizontalFormerHalf = Objdistance / 2; //交替排序的距离

                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (i == Ist.Count / 2 - 1)
                                {
                                    if (IsTween) { iTween.MoveTo(Ist[(Ist.Count / 2 - 1)], iTween.Hash("x", Ist[(Ist.Count / 2 - 1)].transform.position.x - DistanceHorizontalFormerHalf, "time", 1f, "easeType", iTween.EaseType.easeOutBounce)); }
                                    else { Ist[(Ist.Count / 2 - 1)].transform.localPosition = new Vector3(Ist[(Ist.Count / 2 - 1)].transform.position.x - DistanceHorizontalFormerHalf, Ist[(Ist.Count / 2 - 1)].transform.position.y, Ist[(Ist.Count / 2 - 1)].transform.position.z); }
                                    DistanceHorizontalFormerHalf += Objdistance;
                                    continue;
                                }
                                if (IsTween) { iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - DistanceHorizontalFormerHalf, "easeType", iTween.EaseType.easeOutBounce, "time", 1f)); }
                                else { Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - DistanceHorizontalFormerHalf, Ist[i].transform.position.y, Ist[i].transform.position.z); }
                                DistanceHorizontalFormerHalf += Objdistance;
                            }

                            float DistanceHorizontalBackHalf = Objdistance / 2; //交替排序的距离

                            for (int i = Ist.Count / 2; i < Ist.Count; i++)
                            {
                                if (i == Ist.Count / 2)
                                {
                                    if (IsTween) { iTween.MoveTo(Ist[(Ist.Count / 2)], iTween.Hash("x", Ist[(Ist.Count / 2)].transform.position.x + DistanceHorizontalBackHalf, "easeType", iTween.EaseType.easeOutBounce, "time", 1f)); }
                                    else { Ist[(Ist.Count / 2)].transform.localPosition = new Vector3(Ist[(Ist.Count / 2)].transform.position.x + DistanceHorizontalBackHalf, Ist[(Ist.Count / 2)].transform.position.y, Ist[(Ist.Count / 2)].transform.position.z); }
                                    DistanceHorizontalBackHalf += Objdistance;
                                    continue;
                                }
                                if (IsTween) { iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + DistanceHorizontalBackHalf, "easeType", iTween.EaseType.easeOutBounce, "time", 1f)); }
                                else { Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + DistanceHorizontalBackHalf, Ist[i].transform.position.y, Ist[i].transform.position.z); }
                                DistanceHorizontalBackHalf += Objdistance;
                            }
                        }
                        else
                        {
                            float DistanceHorizontalFormerHalf = Objdistance; //交替排序的距离

                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (IsTween) { iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x - DistanceHorizontalFormerHalf, "easeType", iTween.EaseType.easeOutBounce, "time", 1f)); }
                                else { Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - DistanceHorizontalFormerHalf, Ist[i].transform.position.y, Ist[i].transform.position.z); }
                                DistanceHorizontalFormerHalf += Objdistance;
                            }

                            float DistanceHorizontalBackHalf = Objdistance; //交替排序的距离

                            for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                            {
                                if (IsTween) { iTween.MoveTo(Ist[i], iTween.Hash("x", this.transform.position.x + DistanceHorizontalBackHalf, "easeType", iTween.EaseType.easeOutBounce, "time", 1f)); }
                                else { Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + DistanceHorizontalBackHalf, Ist[i].transform.position.y, Ist[i].transform.position.z); }
                                DistanceHorizontalBackHalf += Objdistance;
                            }
                        }
                        break;
                    }
                case ArrangeType.CentreArrangeVertical:
                    {
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        if (Ist.Count % 2 == 0)
                        {
                            float DistanceVerticalFormerHalf = Objdistance / 2; //交替排序的距离

                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (i == Ist.Count / 2 - 1)
                                {
                                    if (IsTween) { iTween.MoveTo(Ist[(Ist.Count / 2 - 1)], iTween.Hash("y", Ist[(Ist.Count / 2 - 1)].transform.position.y - DistanceVerticalFormerHalf, "time", 1f, "easeType", iTween.EaseType.easeOutBounce)); }
                                    else { Ist[(Ist.Count / 2 - 1)].transform.localPosition = new Vector3(Ist[(Ist.Count / 2 - 1)].transform.position.x, Ist[(Ist.Count / 2 - 1)].transform.position.y - DistanceVerticalFormerHalf, Ist[(Ist.Count / 2 - 1)].transform.position.z); }
                                    DistanceVerticalFormerHalf += Objdistance;
                                    continue;
                                }
                                if (IsTween) { iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - DistanceVerticalFormerHalf, "easeType", iTween.EaseType.easeOutBounce, "time", 1f)); }
                                else { Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - DistanceVerticalFormerHalf, Ist[i].transform.position.z); }
                                DistanceVerticalFormerHalf += Objdistance;

                            }

                            float DistanceVerticalBackHalf = Objdistance / 2; //交替排序的距离

                            for (int i = Ist.Count / 2; i < Ist.Count; i++)
                            {
                                if (i == Ist.Count / 2)
                                {
                                    if (IsTween) { iTween.MoveTo(Ist[(Ist.Count / 2)], iTween.Hash("y", Ist[(Ist.Count / 2)].transform.position.y + DistanceVerticalBackHalf, "easeType", iTween.EaseType.easeOutBounce, "time", 1f)); }
                                    else { Ist[(Ist.Count / 2)].transform.localPosition = new Vector3(Ist[(Ist.Count / 2)].transform.position.x, Ist[(Ist.Count / 2)].transform.position.y + DistanceVerticalBackHalf, Ist[(Ist.Count / 2)].transform.position.z); }
                                    DistanceVerticalBackHalf += Objdistance;
                                    continue;
                                }
                                if (IsTween) { iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + DistanceVerticalBackHalf, "easeType", iTween.EaseType.easeOutBounce, "time", 1f)); }
                                else { Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + DistanceVerticalBackHalf, Ist[i].transform.position.z); }
                                DistanceVerticalBackHalf += Objdistance;
                            }
                        }
                        else
                        {
                            float DistanceVerticalFormerHalf = Objdistance; //交替排序的距离

                            for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                            {
                                if (IsTween) { iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y - DistanceVerticalFormerHalf, "easeType", iTween.EaseType.easeOutBounce, "time", 1f)); }
                                else { Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - DistanceVerticalFormerHalf, Ist[i].transform.position.z); }
                                DistanceVerticalFormerHalf += Objdistance;
                            }

                            float DistanceVerticalBackHalf = Objdistance; //交替排序的距离

                            for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                            {
                                if (IsTween) { iTween.MoveTo(Ist[i], iTween.Hash("y", this.transform.position.y + DistanceVerticalBackHalf, "easeType", iTween.EaseType.easeOutBounce, "time", 1f)); }
                                else { Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + DistanceVerticalBackHalf, Ist[i].transform.position.z); }
                                DistanceVerticalBackHalf += Objdistance;
                            }
                        }
                        break;
                    }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    /// <summary>
    /// Draws one 0.05-wide line from obj plus its offset to each list item plus its offset,
    /// replacing any lines from earlier calls. If a VectorCanvas object exists, it is switched to
    /// world space at sorting order 10 so the lines sort with the scene's sprites.
    /// </summary>
    private void SetLine(GameObject obj, List<GameObject> objList, float excursionObjX, float excursionObjY, float excursionListX, float excursionListY)
    {
        ClearLine();
        for (int i = 0; i < objList.Count; i++)
        {
            m_linePos[0] = new Vector2(obj.transform.position.x + excursionObjX, obj.transform.position.y + excursionObjY);
            m_linePos[1] = new Vector2(objList[i].transform.position.x + excursionListX, objList[i].transform.position.y + excursionListY);
            m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = this.transform;
            m_line.color = m_LineColor;
            m_line.Draw();
            m_listLines.Add(m_line);
        }

        if (GameObject.Find("VectorCanvas"))
        {
            GameObject VectorCanvas = GameObject.Find("VectorCanvas");
            VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            VectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
            VectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }
    /// <summary>
    /// Pairs targetList[i] with objList[i] instead of fanning out from one object, so targetList
    /// needs at least as many items as objList.
    /// </summary>
    private void SetLine(List<GameObject> targetList, List<GameObject> objList, float excursionObjX, float excursionObjY, float excursionListX, float excursionListY)
    {
        ClearLine();
        for (int i = 0; i < objList.Count; i++)
        {
            m_linePos[0] = new Vector2(targetList[i].transform.position.x + excursionObjX, targetList[i].transform.position.y + excursionObjY);
            m_linePos[1] = new Vector2(objList[i].transform.position.x + excursionListX, objList[i].transform.position.y + excursionListY);
            m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = this.transform;
            m_line.color = m_LineColor;
            m_line.Draw();
            m_listLines.Add(m_line);
        }

        if (GameObject.Find("VectorCanvas"))
        {
            GameObject VectorCanvas = GameObject.Find("VectorCanvas");
            VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            VectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
            VectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }
    /// <summary>
    /// Destroys the tracked lines and empties m_listLines so the next SetLine starts from none.
    /// </summary>
    private void ClearLine()
    {
        for (int i = 0; i < m_listLines.Count; i++)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }
    /// <summary>
    /// Rebuilds the same question, since m_currentTest is left unchanged; it does nothing once a
    /// pick has been committed.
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
    /// On tablets a pick takes two steps: an enter on a tile previews it and enables the confirm
    /// button, and a down on confirm commits it. The commit uses m_ClickNumber from the last
    /// preview, because MouseActions never stores the confirm button in m_buttonName.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":

                if (sender != p_iOSConfirmButton)
                {
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                        // Clears every highlight before marking the new range, so tapping a lower
                        // tile shrinks the preview; the PC path uses exit for the same effect.
                        for (int i = 0; i < m_SelectTargetIst.Count; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        }
                        m_ClickNumber = int.Parse(m_buttonName.name);
                        m_NumberPanel.SetActive(true);
                        RefurbishNumPanel(m_ClickNumber);
                        for (int i = 0; i < m_ClickNumber; i++)
                        {
                            m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                        }

                        ChangeiOSConfirmButton(true);
                    }
                }
                break;

            case "down":

                if (sender == p_iOSConfirmButton)
                {
                    for (int i = 0; i < m_ClickNumber; i++)
                    {
                        m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                        m_SelectTargetIst[i].transform.Find("End").gameObject.SetActive(true);
                    }

                    RefurbishNumPanel(m_ClickNumber);
                    m_NumberPanel.SetActive(true);
                    // The panel fades to alpha 0 in 0.5 s, then Hide restores alpha 1 and
                    // deactivates it.
                    iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", this.gameObject));

                    // Set before the tile and judging animations start, so MouseActions drops all
                    // input until NewTest.
                    m_duringAnimation = true;
                    HideUnnecessaryTarget();
                    StartCoroutine(JudgeEquationType());

                    ChangeiOSConfirmButton(false);
                }

                break;
        }
    }   //固定的ios按钮事件
    /// <summary>
    /// Checks run in this order: input is dropped during the solving animation, the base handler
    /// runs next, then input stops if the section is blocked. Redo is checked before the status-bar
    /// filter. Any other sender except the confirm button becomes m_buttonName.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if(m_duringAnimation)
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
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
        #region 设备不同，事件操作不同，pc端用mouseevent，iOS端用down,enter,exit
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else//pc
        {
            // On PC, enter previews the range with Enter highlights and the number panel, exit
            // clears it, and down commits at once with no confirm button. Hovering tile 7 lights
            // tiles 1 to 7 and shows 7 above tile 7.
            switch (eventString)
            {
                case "enter":
                    {
                        if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                        {
                            m_ClickNumber = int.Parse(m_buttonName.name);
                            m_NumberPanel.SetActive(true);
                            RefurbishNumPanel(m_ClickNumber);
                            for (int i = 0; i < m_ClickNumber; i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            }
                        }
                        break;
                    }
                case "exit":
                    {
                        if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                        {
                            RefurbishNumPanel(0);
                            m_NumberPanel.SetActive(false);
                            for (int i = 0; i < m_SelectTargetIst.Count; i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            }
                        }
                        break;
                    }
                case "down":
                    {
                        if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                        {
                            // Re-reads the count from the pressed tile rather than relying on the
                            // hover value, so the commit matches the tile actually clicked.
                            m_ClickNumber = int.Parse(m_buttonName.name);

                            for (int i = 0; i < m_ClickNumber; i++)
                            {
                                m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
                                m_SelectTargetIst[i].transform.Find("End").gameObject.SetActive(true);
                            }
                            
                            RefurbishNumPanel(m_ClickNumber);
                            m_NumberPanel.SetActive(true);
                            iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", this.gameObject));
                            m_duringAnimation = true;
                            HideUnnecessaryTarget();
                            StartCoroutine(JudgeEquationType());

                        }
                        break;
                    }
            }
        }
        #endregion
    }
    /// <summary>
    /// Shrinks each tile past the pick to zero scale over 0.5 s, then HideSelect deactivates it by
    /// index. Picking 7 of 15 removes tiles 8 to 15, indices 7 to 14.
    /// </summary>
    private void HideUnnecessaryTarget()
    {
        #region 隔板的选项对象根据数字板的数值显示
        for (int i = m_ClickNumber; i < m_SelectTargetIst.Count; i++)
        {
            iTween.ScaleTo(m_SelectTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBounce, "oncomplete", "HideSelect", "oncompleteparams", i, "oncompletetarget", this.gameObject));

        }
        #endregion
    }
    private void HideSelect(int I)
    {
        m_SelectTargetIst[I].gameObject.SetActive(false);
    }
    /// <summary>
    /// Restores full alpha instantly before deactivating, so the object is opaque if it is shown
    /// again.
    /// </summary>
    private void Hide(GameObject obj)
    {
        iTween.ColorTo(obj, iTween.Hash("a", 1, "time", 0));
        obj.SetActive(false);
    }  
    /// <summary>
    /// Places the panel over tile Int, index Int - 1, at the anchor height. A value of 0 parks it
    /// over the first tile and shows 0.
    /// </summary>
    private void RefurbishNumPanel(int Int)
    {
        #region 刷新数字面板的位置和数值
        if (Int > 0)
        {
            m_NumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int - 1].transform.position.x, m_NumberPanelGoalDot.transform.position.y, 0f);
            m_NumberPanelText.GetComponent<TextMesh>().text = Int + "";
        }
        else
        {
            m_NumberPanel.transform.position = new Vector3(m_SelectTargetIst[0].transform.position.x, m_NumberPanelGoalDot.transform.position.y, 0f);
            m_NumberPanelText.GetComponent<TextMesh>().text = Int + "";
        }
        #endregion
    }
    /// <summary>
    /// Snapshots the starting equation, waits 2 s while that copy moves away, then branches on the
    /// operator. Each branch schedules its own chain of steps, which ends in the block check.
    /// </summary>
    private IEnumerator JudgeEquationType()
    {
        CopyEquation();                            //复制等式过程
        yield return new WaitForSeconds(2f);
        #region 根据不同类型等式播放没一步动画的过程
        //四种方式对应计算公式类型 ：  0 除法，1 乘法，2 加法，3 减法
        switch (m_SignTypes[m_currentTest])    
        {
            case 0: { break; }                         //四则一级
            case 1: { OmitFactor(); break; }           //四则二级
            case 2:
                {
                    // Addition with more than two left terms or two right terms merges first. The
                    // simple case calls OmitAddend before setting m_TempFristNumbers; this works
                    // because the value is read only in the flicker's completion callback 0.5 s
                    // later. For 4 + x = 9 with answer 5 the value is 4 + 5 + 0 - 5 = 4.
                    if (m_EquationLeftNumberCount[m_currentTest] > 2 || m_EquationRightNumberCount[m_currentTest] > 1) { MergeEquation_Add(); }     //竞赛之四则
                    else { OmitAddend(); m_TempFristNumbers = m_FristNumbers[m_currentTest] + m_SecondNumbers[m_currentTest] + m_ThirdNumbers[m_currentTest] - m_CurrentUnkownNumber; }                                            //四则混合2（带括号）
                    break;
                }
            case 3: 
                {
                    // Subtraction splits the same way. In the simple case x - 5 = 4 (answer 9)
                    // gives 9 + 5 - 9 = 5, the subtrahend to add back, and 9 - x = 4 (answer 5)
                    // gives 9 + 5 - 5 = 9, the minuend.
                    if (m_EquationLeftNumberCount[m_currentTest] > 2 || m_EquationRightNumberCount[m_currentTest] > 1) { MergeEquation_Aug(); }          //竞赛之四则
                    else { JudgeUnknowIndex(); m_TempFristNumbers = m_FristNumbers[m_currentTest] + m_SecondNumbers[m_currentTest] + m_ThirdNumbers[m_currentTest] - m_CurrentUnkownNumber; }             //简单一步运算
                    break;
                }
            default: { Debug.LogError("公式运算类型输错，向上排查"); break; }
        }
        #endregion
    }
    /// <summary>
    /// Moves Ist[i] onto targetIst[i] with a 0.1 s stagger after 0.5 s and restores scale 1. Only
    /// the last item's tween names function, so it fires once. An empty Ist triggers nothing, and
    /// targetIst must be at least as long as Ist.
    /// </summary>
    private void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst, string function)
    {
        for (int i = 0; i < Ist.Count; i++)
        {
            if (i == (Ist.Count - 1))
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", function, "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBounce));
            }
            iTween.ScaleTo(Ist[i], iTween.Hash("scale", Vector3.one, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeOutBounce));
        }
    }
    /// <summary>
    /// Waits 1 s so the red flashes from ErrorFlicker, which end at 0.8 s, finish first. Each item
    /// then drops until its centre is half a block above the ground's centre, staggered 0.1 s, and
    /// the last drop calls function.
    /// </summary>
    private IEnumerator MoveErrorTargetList(List<GameObject> ErrorIst, string function)
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < ErrorIst.Count; i++)
        {
            if (i == (ErrorIst.Count - 1))
            {
                iTween.MoveTo(ErrorIst[i], iTween.Hash("y", m_Ground.transform.position.y + m_targetBorderY / 2, "time", 1, "delay", i * .1f, "easeType", iTween.EaseType.easeInBounce, "oncomplete", function, "oncompletetarget", this.gameObject));

            }
            else
            {
                iTween.MoveTo(ErrorIst[i], iTween.Hash("y", m_Ground.transform.position.y + m_targetBorderY / 2, "time", 1, "delay", i * .1f, "easeType", iTween.EaseType.easeInBounce));

            }
        }
    }
    /// <summary>
    /// Clones each piece into a new ProcessEquation parent placed at the current equals sign, keeps
    /// each clone's x relative to it, zeroes y, and appends the parent to Ist. Clones are made
    /// unparented and then reparented, which keeps their world position, so the copy starts exactly
    /// over the live equation.
    /// </summary>
    private void CopyEquationTarget(List<GameObject> Ist, List<GameObject> TargetIst,Vector3 TempPanetPos)
    {
        List<GameObject> mIst = new List<GameObject>();
        GameObject TempPanet = new GameObject("ProcessEquation");
        TempPanet.transform.parent = m_AllEquationGroup.transform;
        TempPanet.transform.position = TempPanetPos;

        for (int i = 0; i < TargetIst.Count; i++)
        {
            mIst.Add(Instantiate(TargetIst[i]));
        }
        for (int i = 0; i < mIst.Count; i++)
        {
            mIst[i].transform.parent = TempPanet.transform;
            mIst[i].transform.localPosition = new Vector3(mIst[i].transform.localPosition.x, 0, 0);
        }

        Ist.Add(TempPanet);
    }
    /// <summary>
    /// Each new snapshot tweens to the step anchor, 0.65 lower for each earlier snapshot, shrinks
    /// to 0.7 and dims to alpha 0.6. The third snapshot lands at y = -0.3 - 2 × 0.65 = -1.6.
    /// </summary>
    private void CopyEquation()
    {
        #region 拷贝当前等式并移动到解题过程列表
        Vector3 TempPanetPos = m_SignText_Equal.transform.position;
        CopyEquationTarget(m_AnalysisEquationIst, m_EquationArrangeIst, TempPanetPos);
        if (m_AnalysisEquationIst.Count > 0)
        {
            iTween.MoveTo(m_AnalysisEquationIst[m_AnalysisEquationIst.Count - 1], iTween.Hash("position", m_EquationMoveGoalDot.transform.position - new Vector3(0, (m_AnalysisEquationIst.Count - 1) * 0.65f, 0), "time", 1, "easetype", iTween.EaseType.easeInBounce));
            iTween.ScaleTo(m_AnalysisEquationIst[m_AnalysisEquationIst.Count - 1], iTween.Hash("scale", new Vector3(m_TargetChangeSize, m_TargetChangeSize, m_TargetChangeSize), "time", 1, "easetype", iTween.EaseType.easeInBounce));
            iTween.ColorTo(m_AnalysisEquationIst[m_AnalysisEquationIst.Count - 1], iTween.Hash("a", 0.6f, "time", 0.5f, "delay", 1f));
        }
        else
        {
            Debug.Log(m_AnalysisEquationIst.Count + "meimeimeimiemiemiemi 列表长度");
        }
        #endregion
    }
    /// <summary>
    /// Fades each piece to alpha 0 in 0.5 s and back to 1 after 0.6 s. The callback hangs on the
    /// last piece's fade-out, so the rewrite happens while the equation is invisible; pieces
    /// created inside the callback fade in on their own.
    /// </summary>
    private void FlickerEquation(List<GameObject> Ist, string function)
    {
        for (int i = 0; i < Ist.Count; i++)
        {
            if (i == Ist.Count - 1)
            {
                iTween.ColorTo(Ist[i], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", function, "oncompletetarget", this.gameObject));
                continue;
            }
            iTween.ColorTo(Ist[i], iTween.Hash("a", 0, "time", 0.5f));
        }

        for (int i = 0; i < Ist.Count; i++)
        {
            if (i == Ist.Count - 1)
            {
                iTween.ColorTo(Ist[i], iTween.Hash("a", 1, "time", 0.5f, "delay", m_EquationFlickerDelayTime));
                continue;
            }
            iTween.ColorTo(Ist[i], iTween.Hash("a", 1, "time", 0.5f, "delay", 0.6f));
        }
    }
    /// <summary>
    /// Same flicker, but Num is passed to the callback; this is how OmitResult and
    /// OmitResult_Exchange receive the value to display.
    /// </summary>
    private void FlickerEquation(List<GameObject> Ist, string function, int Num)
    {
        for (int i = 0; i < Ist.Count; i++)
        {
            if (i == Ist.Count - 1)
            {
                iTween.ColorTo(Ist[i], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", function, "oncompleteparams", Num, "oncompletetarget", this.gameObject));
                continue;
            }
            iTween.ColorTo(Ist[i], iTween.Hash("a", 0, "time", 0.5f));
        }

        for (int i = 0; i < Ist.Count; i++)
        {
            if (i == Ist.Count - 1)
            {
                iTween.ColorTo(Ist[i], iTween.Hash("a", 1, "time", 0.5f, "delay", m_EquationFlickerDelayTime));
                continue;
            }
            iTween.ColorTo
                (Ist[i], iTween.Hash("a", 1, "time", 0.5f, "delay", m_EquationFlickerDelayTime));
        }
    }
    /// <summary>
    /// Applies the same operation to both sides: sign and number are inserted before = and appended
    /// at the end, in the highlight colour with a fade-in. The = index is looked up again after the
    /// first insert because that insert shifts it, so [4, +, x, =, 9] becomes [4, +, x, -, 4, =, 9,
    /// -, 4].
    /// </summary>
    private void AddPublicNumber(int CurrentSign, string NumberText)
    {
        #region 将等式复制拷贝到左右两边且其数值添加该符号和数值
        InitEquationSignText(ref m_SignText_Omit_Left, CurrentSign, true);
        int IndexOf_Equal_Left = m_EquationArrangeIst.IndexOf(m_SignText_Equal);
        m_EquationArrangeIst.Insert(IndexOf_Equal_Left, m_SignText_Omit_Left);//左边纳入等式列表
        iTween.ColorFrom(m_SignText_Omit_Left, iTween.Hash("a", 0, "time", 0.5f, "delay", m_ProduceTextItweenDelayTime));
        m_SignText_Omit_Left.GetComponent<TextMesh>().color = m_OmitNumberTextColor;

        InitTargetText(ref m_MulNumberText_Left, m_EquationGoalDot.transform.position, NumberText);
        IndexOf_Equal_Left = m_EquationArrangeIst.IndexOf(m_SignText_Equal);
        m_EquationArrangeIst.Insert(IndexOf_Equal_Left, m_MulNumberText_Left);//左边纳入等式列表
        iTween.ColorFrom(m_MulNumberText_Left, iTween.Hash("a", 0, "time", 0.5f, "delay", m_ProduceTextItweenDelayTime));
        m_MulNumberText_Left.GetComponent<TextMesh>().color = m_OmitNumberTextColor;

        InitEquationSignText(ref m_SignText_Omit_Right, CurrentSign, true);
        iTween.ColorFrom(m_SignText_Omit_Right, iTween.Hash("a", 0, "time", 0.5f, "delay", m_ProduceTextItweenDelayTime));
        m_SignText_Omit_Right.GetComponent<TextMesh>().color = m_OmitNumberTextColor;
        m_EquationArrangeIst.Add(m_SignText_Omit_Right);//纳入等式列表

        InitTargetText(ref m_MulNumberText_Right, m_EquationGoalDot.transform.position, NumberText);
        iTween.ColorFrom(m_MulNumberText_Right, iTween.Hash("a", 0, "time", 0.5f, "delay", m_ProduceTextItweenDelayTime));
        m_MulNumberText_Right.GetComponent<TextMesh>().color = m_OmitNumberTextColor;
        m_EquationArrangeIst.Add(m_MulNumberText_Right);//纳入等式列表

        for (int i = 0; i < m_EquationArrangeIst.Count; i++)
        {
            m_EquationArrangeIst[i].transform.position = new Vector3(-(m_EquationArrangeIst.Count - 1) / 2f * m_EquationArrangeOffset + i * m_EquationArrangeOffset, m_EquationArrangeIst[i].transform.position.y, 0f);
        }
        #endregion
    }
    /// <summary>
    /// Divides both sides by the known first factor, so 3 x = 12 gains ÷ 3 on each side, then shows
    /// the result 3.5 s later.
    /// </summary>
    private void OmitFactor()
    {
        FlickerEquation(m_EquationArrangeIst, "InvokeAddPublicNumber_Mul");
        Invoke("CopyEquation", m_CopyDelayTime);
        Invoke("ShowUnknownResult_Mul", m_InvokeNextTime);
    }
    private void InvokeAddPublicNumber_Mul()
    {
        AddPublicNumber(0, m_FristNumbers[m_currentTest] + "");
    }


    /// <summary>
    /// The merge step for longer additions: MergeAdd collapses the known terms inside the flicker,
    /// CopyEquation records the result at 1.5 s, and OmitAddend continues at 3.5 s.
    /// </summary>
    private void MergeEquation_Add()
    {
        FlickerEquation(m_EquationArrangeIst, "MergeAdd");
        Invoke("CopyEquation", m_CopyDelayTime); 
        Invoke("OmitAddend", m_InvokeNextTime);
    }
    /// <summary>
    /// Rewrites the left as known total + letter and the right as one sum, destroying the surplus
    /// pieces. 2 + x + 3 = 10 (answer 5) becomes 5 + x = 10, and 4 + x = 4 + 5 becomes 4 + x = 9.
    /// The letter ends in the second slot whichever term it started in.
    /// </summary>
    private void MergeAdd()
    {
        m_TempFristNumbers = m_FristNumbers[m_currentTest] + m_SecondNumbers[m_currentTest] + m_ThirdNumbers[m_currentTest] - m_CurrentUnkownNumber;
        m_FristNumberText.GetComponent<TextMesh>().text = m_TempFristNumbers + "";
        m_FristNumberText.GetComponent<TextMesh>().color = m_OmitNumberTextColor;
        m_SecondNumberText.GetComponent<TextMesh>().text = m_TargetUnitIst[m_TargetUnitIndexs[m_currentTest]];

        if (m_EquationLeftNumberCount[m_currentTest] > 2)
        {
            m_EquationArrangeIst.RemoveAt(m_EquationArrangeIst.IndexOf(m_SignText_Two));
            Destroy(m_SignText_Two);
            m_EquationArrangeIst.RemoveAt(m_EquationArrangeIst.IndexOf(m_ThirdNumberText));
            Destroy(m_ThirdNumberText);
        }
        // Adding fourth and fifth gives the right-side sum, because a second right term exists
        // only when the right side repeats the addends.
        m_TempFourthNumbers = m_FourthNumbers[m_currentTest] + m_FifthNumbers[m_currentTest];
        m_FourthNumberText.GetComponent<TextMesh>().text = m_TempFourthNumbers + "";
        m_FourthNumberText.GetComponent<TextMesh>().color = m_OmitNumberTextColor;

        if (m_EquationRightNumberCount[m_currentTest] > 1)
        {
            m_EquationArrangeIst.RemoveAt(m_EquationArrangeIst.IndexOf(m_SignText_Three));
            Destroy(m_SignText_Three);
            m_EquationArrangeIst.RemoveAt(m_EquationArrangeIst.IndexOf(m_FifthNumberText));
            Destroy(m_FifthNumberText);
        }

        for (int i = 0; i < m_EquationArrangeIst.Count; i++)
        {
            m_EquationArrangeIst[i].transform.position = new Vector3(-(m_EquationArrangeIst.Count - 1) / 2f * m_EquationArrangeOffset + i * m_EquationArrangeOffset, m_EquationArrangeIst[i].transform.position.y, 0f);
        }
    }
    /// <summary>
    /// Subtracts m_TempFristNumbers from both sides, then moves to the shared result step 3.5 s
    /// later.
    /// </summary>
    private void OmitAddend()
    {
        FlickerEquation(m_EquationArrangeIst, "InvokeAddPublicNumber_Add");
        Invoke("CopyEquation", m_CopyDelayTime);
        Invoke("ShowUnknownResult_Mul", m_InvokeNextTime);
    }
    private void InvokeAddPublicNumber_Add()
    {
        AddPublicNumber(3, m_TempFristNumbers + "");
    }


    /// <summary>
    /// The merge step for three-term subtractions. At 3.5 s it is followed by the branch on where
    /// the unknown sits.
    /// </summary>
    private void MergeEquation_Aug()
    {
        FlickerEquation(m_EquationArrangeIst, "MergeAug");
        Invoke("CopyEquation", m_CopyDelayTime);
        Invoke("JudgeUnknowIndex", m_InvokeNextTime);
    }
    /// <summary>
    /// Collapses a - b - c = d to two terms. If the minuend is unknown, the subtrahends merge: x -
    /// 5 - 2 = 4 (answer 11) gives 11 + 5 + 2 - 11 = 7, so x - 7 = 4. Otherwise the known terms
    /// merge into the minuend: 11 - x - 2 = 4 (answer 5) gives 11 - 5 - 2 + 5 = 9, so 9 - x = 4.
    /// </summary>
    private void MergeAug()
    {
        if (m_UnknownIndex[m_currentTest] == 0)
        {
            m_TempFristNumbers = m_FristNumbers[m_currentTest] + m_SecondNumbers[m_currentTest] + m_ThirdNumbers[m_currentTest] - m_CurrentUnkownNumber;
            m_SecondNumberText.GetComponent<TextMesh>().text = m_TempFristNumbers + "";
            m_SecondNumberText.GetComponent<TextMesh>().color = m_OmitNumberTextColor;
            m_FristNumberText.GetComponent<TextMesh>().text = m_TargetUnitIst[m_TargetUnitIndexs[m_currentTest]];
        }
        else
        {
            m_TempFristNumbers = m_FristNumbers[m_currentTest] - m_SecondNumbers[m_currentTest] - m_ThirdNumbers[m_currentTest] + m_CurrentUnkownNumber;
            m_FristNumberText.GetComponent<TextMesh>().text = m_TempFristNumbers + "";
            m_FristNumberText.GetComponent<TextMesh>().color = m_OmitNumberTextColor;
            m_SecondNumberText.GetComponent<TextMesh>().text = m_TargetUnitIst[m_TargetUnitIndexs[m_currentTest]];
        }

        if (m_EquationLeftNumberCount[m_currentTest] > 2)
        {
            m_EquationArrangeIst.RemoveAt(m_EquationArrangeIst.IndexOf(m_SignText_Two));
            Destroy(m_SignText_Two);
            m_EquationArrangeIst.RemoveAt(m_EquationArrangeIst.IndexOf(m_ThirdNumberText));
            Destroy(m_ThirdNumberText);
        }
        for (int i = 0; i < m_EquationArrangeIst.Count; i++)
        {
            m_EquationArrangeIst[i].transform.position = new Vector3(-(m_EquationArrangeIst.Count - 1) / 2f * m_EquationArrangeOffset + i * m_EquationArrangeOffset, m_EquationArrangeIst[i].transform.position.y, 0f);
        }
    }
    /// <summary>
    /// An unknown minuend, index 0, is isolated by adding the subtrahend. Any other position takes
    /// a two-stage route that first adds the letter to both sides.
    /// </summary>
    private void JudgeUnknowIndex()
    {
        if (m_UnknownIndex[m_currentTest] == 0)
        {
            Invoke("OmitSubtractor", 0.2f);
        }
        else
        {
            Invoke("OmitNegativeUnknow", 0.2f);
        }
    }
    /// <summary>
    /// Turns x - 5 = 4 into x - 5 + 5 = 4 + 5 before the shared result step.
    /// </summary>
    private void OmitSubtractor()
    {
        Debug.Log("a3");

        FlickerEquation(m_EquationArrangeIst, "InvokeAddPublicNumber_Aug");
        Invoke("CopyEquation", m_CopyDelayTime);
        Invoke("ShowUnknownResult_Mul", m_InvokeNextTime);
    }
    private void InvokeAddPublicNumber_Aug()
    {
        AddPublicNumber(2, m_TempFristNumbers + "");
    }
    /// <summary>
    /// Turns 9 - x = 4 into 9 - x + x = 4 + x, then rewrites it to number = letter before the final
    /// swap.
    /// </summary>
    private void OmitNegativeUnknow()
    {
        FlickerEquation(m_EquationArrangeIst, "InvokeAddPublicNumber_Unknow");
        Invoke("CopyEquation", m_CopyDelayTime);
        Invoke("ShowUnknowResult_Exchange", m_InvokeNextTime);
    }
    private void InvokeAddPublicNumber_Unknow()
    {
        AddPublicNumber(2, m_TargetUnitIst[m_TargetUnitIndexs[m_currentTest]]);
    }
    /// <summary>
    /// The value passed on is the minuend minus the right side: 9 - x = 4 gives 9 - 4 = 5, so the
    /// equation becomes 5 = x.
    /// </summary>
    private void ShowUnknowResult_Exchange()
    {
        FlickerEquation(m_EquationArrangeIst, "OmitResult_Exchange", m_TempFristNumbers - m_FourthNumbers[m_currentTest]);
        Invoke("CopyEquation", m_CopyDelayTime);
        Invoke("ExchangeEquationAbout", m_InvokeNextTime);
    }
    /// <summary>
    /// Destroys the current pieces and builds value = letter with the letter highlighted.
    /// m_FristNumberText, m_SignText_Equal and m_FourthNumberText are repointed at the new pieces
    /// so later steps address them.
    /// </summary>
    private void OmitResult_Exchange(int ResultNumber)
    {
        for (int i = 0; i < m_EquationArrangeIst.Count; i++)
        {
            Destroy(m_EquationArrangeIst[i]);
        }
        m_EquationArrangeIst.Clear();

        InitTargetText(ref m_FristNumberText, m_EquationGoalDot.transform.position, ResultNumber + "");
        iTween.ColorFrom(m_FristNumberText, iTween.Hash("a", 0, "time", 0.5f, "delay", m_ProduceTextItweenDelayTime));
        m_EquationArrangeIst.Add(m_FristNumberText);//纳入等式列表

        InitSignText(ref m_SignText_Equal, m_EquationGoalDot.transform.position, "=");
        iTween.ColorFrom(m_SignText_Equal, iTween.Hash("a", 0, "time", 0.5f, "delay", m_ProduceTextItweenDelayTime));
        m_EquationArrangeIst.Add(m_SignText_Equal);//纳入等式列表

        InitTargetText(ref m_FourthNumberText, m_EquationGoalDot.transform.position, m_TargetUnitIst[m_TargetUnitIndexs[m_currentTest]] + "");
        iTween.ColorFrom(m_FourthNumberText, iTween.Hash("a", 0, "time", 0.5f, "delay", m_ProduceTextItweenDelayTime));
        m_EquationArrangeIst.Add(m_FourthNumberText);//纳入等式列表
        m_FourthNumberText.GetComponent<TextMesh>().color = m_OmitNumberTextColor;

        for (int i = 0; i < m_EquationArrangeIst.Count; i++)
        {
            m_EquationArrangeIst[i].transform.position = new Vector3(-(m_EquationArrangeIst.Count - 1) / 2f * m_EquationArrangeOffset + i * m_EquationArrangeOffset, m_EquationArrangeIst[i].transform.position.y, 0f);
        }
    }
    /// <summary>
    /// Adds 0.5 s, so the final flip to letter = value starts 4 s after the previous step.
    /// </summary>
    private void ExchangeEquationAbout()
    {
        Invoke("ShowUnknownResult_Mul", 0.5f);
    }
    /// <summary>
    /// The final solving step, shared by the multiplication, addition and subtraction paths: it
    /// rewrites to letter = answer, records it, and starts the block check 3.5 s later.
    /// </summary>
    private void ShowUnknownResult_Mul()
    {
        FlickerEquation(m_EquationArrangeIst, "OmitResult", m_CurrentUnkownNumber);
        Invoke("CopyEquation", m_CopyDelayTime);
        Invoke("MoveResultTarget", m_InvokeNextTime);
    }
    /// <summary>
    /// Rebuilds the equation as letter = value with the value highlighted. m_FourthNumberText now
    /// holds the answer text that the blocks and lines are placed against.
    /// </summary>
    private void OmitResult(int ResultNumber)
    {
        for (int i = 0; i < m_EquationArrangeIst.Count; i++)
        {
            Destroy(m_EquationArrangeIst[i]);
        }
        m_EquationArrangeIst.Clear();

        InitTargetText(ref m_FristNumberText, m_EquationGoalDot.transform.position, m_TargetUnitIst[m_TargetUnitIndexs[m_currentTest]]);
        iTween.ColorFrom(m_FristNumberText, iTween.Hash("a", 0, "time", 0.5f, "delay", m_ProduceTextItweenDelayTime));
        m_EquationArrangeIst.Add(m_FristNumberText);//纳入等式列表

        InitSignText(ref m_SignText_Equal, m_EquationGoalDot.transform.position, "=");
        iTween.ColorFrom(m_SignText_Equal, iTween.Hash("a", 0, "time", 0.5f, "delay", m_ProduceTextItweenDelayTime));
        m_EquationArrangeIst.Add(m_SignText_Equal);//纳入等式列表

        InitTargetText(ref m_FourthNumberText, m_EquationGoalDot.transform.position, ResultNumber + "");
        iTween.ColorFrom(m_FourthNumberText, iTween.Hash("a", 0, "time", 0.5f, "delay", m_ProduceTextItweenDelayTime));
        m_EquationArrangeIst.Add(m_FourthNumberText);//纳入等式列表
        m_FourthNumberText.GetComponent<TextMesh>().color = m_OmitNumberTextColor;

        for (int i = 0; i < m_EquationArrangeIst.Count; i++)
        {
            m_EquationArrangeIst[i].transform.position = new Vector3(-(m_EquationArrangeIst.Count - 1) / 2f * m_EquationArrangeOffset + i * m_EquationArrangeOffset, m_EquationArrangeIst[i].transform.position.y, 0f);
        }
    }
    /// <summary>
    /// Lifts the whole equation group by 1 after 0.5 s to make room below it, then spawns the
    /// answer blocks.
    /// </summary>
    private void MoveResultTarget()
    {
        iTween.MoveBy(m_EquationGroup, iTween.Hash("y", 1, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "ProduceResultTarget", "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// Spawns one block per unit of the answer, 2 below the answer text. The first block is offset
    /// left by (n - 1) / 2 × 0.8 so the row is centred. From 10 blocks on the offset stays at 3.6,
    /// which centres a full row of 10. With 4 blocks the row spans -1.2 to +1.2 around the text.
    /// </summary>
    private void ProduceResultTarget()
    {
        Vector3 TempPos;

        if (m_CurrentUnkownNumber < 10)
        {
            TempPos = new Vector3(m_FourthNumberText.transform.position.x - (m_CurrentUnkownNumber - 1) / 2f * 0.8f, m_FourthNumberText.transform.position.y - 2f, 0f);
        }
        else
        {
            TempPos = new Vector3(m_FourthNumberText.transform.position.x - 9 / 2f * 0.8f, m_FourthNumberText.transform.position.y - 2f, 0f);
        }
        // Turning this on makes Update draw lines from the answer text to the new blocks until
        // MoveTargetToSelectTarget turns it off.
        m_IsProduceTargetLine = true;
        InitProduceTarget(TempPos, m_CurrentUnkownNumber);
        Invoke("MoveTargetToSelectTarget", 0.5f);
    }
    /// <summary>
    /// Splits the outcome. If more than the answer was picked, every block is right and the picked
    /// tiles from the answer onward are wrong (answer 5, pick 7: tiles 6 and 7). Otherwise the
    /// first pick blocks are right and the rest are wrong (pick 3: blocks 4 and 5). An exact pick
    /// leaves the error list empty.
    /// </summary>
    private void TidyRightTarget()
    {
        if (m_ClickNumber > m_ProduceTargetIst.Count)
        {
            for (int i = 0; i < m_ProduceTargetIst.Count; i++)
            {
                m_SelectTargetRightIst.Add(m_ProduceTargetIst[i]);
            }
            for (int i = m_ProduceTargetIst.Count; i < m_ClickNumber; i++)
            {
                m_SelectTargetErrorIst.Add(m_SelectTargetIst[i]);
            }
        }
        else
        {
            for (int i = 0; i < m_ClickNumber; i++)
            {
                m_SelectTargetRightIst.Add(m_ProduceTargetIst[i]);
            }
            for (int i = m_ClickNumber; i < m_ProduceTargetIst.Count; i++)
            {
                m_SelectTargetErrorIst.Add(m_ProduceTargetIst[i]);
            }
        }
    }
    /// <summary>
    /// The line flag is turned off before the lines are cleared, so Update does not draw them again
    /// next frame. The equation then fades out and the right blocks move onto the first tiles.
    /// </summary>
    private void MoveTargetToSelectTarget()
    {
        m_IsProduceTargetLine = false;
        iTween.ColorTo(m_EquationGroup, iTween.Hash("a", 0, "time", .5f, "oncomplete", "Hide", "oncompleteparams", m_EquationGroup, "oncompletetarget", this.gameObject));
        ClearLine();
        TidyRightTarget();
        MoveRightTargetList(m_SelectTargetRightIst, m_SelectTargetIst, "EndJudge");
    }
    /// <summary>
    /// Any wrong item fails the question: the items flash, drop to the ground after 1 s, and
    /// finishing follows. With no wrong items finishing starts at once.
    /// </summary>
    private void EndJudge()
    {
        if (m_SelectTargetErrorIst.Count > 0)
        {
            m_currentTestIsCorrect = false;
            ErrorFlicker(m_SelectTargetErrorIst);
            StartCoroutine(MoveErrorTargetList(m_SelectTargetErrorIst, "InvokeFinish"));
            // Sorting after the coroutine starts still takes effect, because the coroutine reads
            // the list only after its 1 s wait. Drops then run left to right, and FailedEffect
            // marks the leftmost wrong item.
            ErrorSort(m_SelectTargetErrorIst);
        }
        else
        {
            m_currentTestIsCorrect = true;
            InvokeFinish();
        }

    }
    /// <summary>
    /// Wrong tiles flash through their End child, while wrong blocks flash themselves; both
    /// alternate red and white twice between 0.1 s and 0.8 s. The repeated test from
    /// TidyRightTarget tells which kind the list holds.
    /// </summary>
    private void ErrorFlicker(List<GameObject> FlickerIst)
    {
        for (int i = 0; i < FlickerIst.Count; i++)
        {
            if (m_ClickNumber > m_ProduceTargetIst.Count)
            {
                iTween.ColorTo(FlickerIst[i].transform.Find("End").gameObject, iTween.Hash("color", new Color(1f, 0.2f, 0.2f, 1f), "time", 0.1f, "delay", 0.1f));
                iTween.ColorTo(FlickerIst[i].transform.Find("End").gameObject, iTween.Hash("color", new Color(1f, 1f, 1f, 1f), "time", 0.1f, "delay", 0.3f));
                iTween.ColorTo(FlickerIst[i].transform.Find("End").gameObject, iTween.Hash("color", new Color(1f, 0.2f, 0.2f, 1f), "time", 0.1f, "delay", 0.5f));
                iTween.ColorTo(FlickerIst[i].transform.Find("End").gameObject, iTween.Hash("color", new Color(1f, 1f, 1f, 1f), "time", 0.1f, "delay", 0.7f));
            }
            else
            {
                iTween.ColorTo(FlickerIst[i], iTween.Hash("color", new Color(1f, 0.2f, 0.2f, 1f), "time", 0.1f, "delay", 0.1f));
                iTween.ColorTo(FlickerIst[i], iTween.Hash("color", new Color(1f, 1f, 1f, 1f), "time", 0.1f, "delay", 0.3f));
                iTween.ColorTo(FlickerIst[i], iTween.Hash("color", new Color(1f, 0.2f, 0.2f, 1f), "time", 0.1f, "delay", 0.5f));
                iTween.ColorTo(FlickerIst[i], iTween.Hash("color", new Color(1f, 1f, 1f, 1f), "time", 0.1f, "delay", 0.7f));
            }
        }
    }
    /// <summary>
    /// For each i, swaps with any j whose x is larger. This full double pass leaves the list in
    /// ascending x order.
    /// </summary>
    private void ErrorSort(List<GameObject> ErrorIst)
    {
        for (int i = 0; i < ErrorIst.Count; i++)
        {
            for (int j = 0; j < ErrorIst.Count; j++)
            {
                if (ErrorIst[i].transform.position.x < ErrorIst[j].transform.position.x)
                {
                    GameObject TempObj = ErrorIst[i];
                    ErrorIst[i] = ErrorIst[j];
                    ErrorIst[j] = TempObj;
                }
            }
        }
    }
    /// <summary>
    /// Brings each step snapshot back to x = 0 at full size and opacity, keeping its stacked y, so
    /// the whole solution reads as one column.
    /// </summary>
    private void MoveAnalysisEquation()
    {
        for (int i = 0; i < m_AnalysisEquationIst.Count; i++)
        {
            iTween.MoveTo(m_AnalysisEquationIst[i], iTween.Hash("x", 0, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
            iTween.ScaleTo(m_AnalysisEquationIst[i], iTween.Hash("scale", Vector3.one, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
            iTween.ColorTo(m_AnalysisEquationIst[i], iTween.Hash("a", 1, "time", 0.5f, "delay", 1.5f));
        }
    }
    /// <summary>
    /// Reached from both outcomes. The 2.5 s wait covers the snapshots' arrival: a 0.5 s delay plus
    /// a 1 s move, with alpha rising from 1.5 s to 2 s.
    /// </summary>
    private void InvokeFinish()
    {
        MoveAnalysisEquation();
        Invoke("Finish", 2.5f);
    }
    /// <summary>
    /// Shows the player again. A correct answer advances m_currentTest before reporting, so after
    /// the third correct question the bar receives 3 / 7 ≈ 0.43. A wrong answer keeps the index and
    /// places the beacon on the leftmost wrong item.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            #region


            m_currentTest++;
            float CurrentresultTest;
            CurrentresultTest = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(CurrentresultTest);
            #endregion
        }
        else
        {
            #region
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
            #endregion
        }
    }
    private void FailedEffect()
    {
        #region Show hint, currently is the location of showing answer
        // The first wrong item always exists here, because the failure branch of Finish is reached
        // only after EndJudge found a non-empty error list.
        p_beaconMiddle.transform.position = m_SelectTargetErrorIst[0].transform.position;
        #endregion
    }
    /// <summary>
    /// Destroying the group parents also removes the tiles, blocks and text parented to them. The
    /// lists are cleared so no destroyed object is addressed later. FunctionGot, the ground and the
    /// background remain for the next question.
    /// </summary>
    private void ClearALLTarget()
    {
        #region
        if (m_SelectTargetGroup != null) { Destroy(m_SelectTargetGroup); }
        if (m_ProduceTargetGroup != null) { Destroy(m_ProduceTargetGroup); }
        if (m_EquationGroup != null) { Destroy(m_EquationGroup); }
        if (m_Cabinet != null) { Destroy(m_Cabinet); }
        if (m_NumberPanel != null) { Destroy(m_NumberPanel); }
        if (m_AllEquationGroup != null) { Destroy(m_AllEquationGroup); }

        m_SelectTargetIst.Clear();
        m_ProduceTargetIst.Clear();
        m_EquationArrangeIst.Clear();
        m_AnalysisEquationIst.Clear();
        m_SelectTargetRightIst.Clear();
        m_EquationLeftNumberIst.Clear();
        m_SelectTargetErrorIst.Clear();
        #endregion
    }
    /// <summary>
    /// Resets per-question state and rebuilds the question at m_currentTest. Operands, unknown and
    /// letter come from the arrays made in Start, so nothing is regenerated.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        m_duringAnimation = false;
        m_IsProduceTargetLine = false;
        m_CurrentUnkownNumber = 0;
        m_ClickNumber = 0;
        BuildSectionUI();
    }
}
