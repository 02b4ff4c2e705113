/*
 * Poses a mixed-number subtraction that the player answers with pie pieces: at levels 0 and 1 they
 * first choose a denominator button, then at every level they pick a count from a grid of four
 * times the denominator pieces. A chain of Invoke timers and iTween completion callbacks then
 * links each digit of both fractions to its pies, slides the subtrahend's slices off the minuend's
 * stack, and raises two floors to the remaining and chosen heights. JudgeResult compares these two
 * as fractions, and Finish reports the result through the SectionManager base. Fields carry state
 * between callbacks, and m_duringAnimation makes MouseActions ignore input meanwhile.
 */
using UnityEngine;
using Vectrosity;
using System.Collections.Generic;

/// <summary>
/// 过程描述：
/// 游戏初始阶段：
/// 首先，动态分别生成被减数及减数的分母选择和按钮目标池。
/// 认真理解模板编排，使得这些物体的位置能根据随机分母数依次编排得美观。
/// 然后设置相关的控制选择和按钮目标之间的的连线，并将下端可操作的通过和取消选项显示出来。
/// 进行数分母的选择后，动态出现一个目标池用作模板，
/// 同时隐藏其他未被选择的相关物体。
/// 进行数分子的选择后，同时动画隐藏模板，留下对应分子数的目标池，
/// 同时设置相关的控制选择和按钮目标之间的的连线。
/// 动态生成跟随整数目标、分母及分子依次移动的动画路径标志点。
/// </summary>
public class CrankPiesSubtractionLIManager : SectionManager
{
    /// <summary>
    /// Layout modes for the arrange helpers: ArrangeFixedNumberTarget and the four-argument
    /// ArrangeTarget act on the two OneRow values, CentreArrangeTarget on the two Centre values and
    /// the six-argument ArrangeTarget on the two MoreRow values; passing a mode that a helper has
    /// no case for leaves every position as it was.
    /// </summary>
    private enum ArrangeType         // 目标排序类型
    {
        OneRowRandomNumHorizontal,   //**单排数量可变高度水平方向生成
        OneRowRandomNumVertical,     //**单排数量可变水平垂直方向生成
        CentreArrangeHorizontal,     // 以中心点为原点分布水平
        CentreArrangeVertical,       // 以中心点为原点分布垂直
        MoreRowFixedNumHorizontal,   //多排数量不变水平垂直方向生成
        MoreRowFixedNumVertical      //多排数量不变水平水平方向生成
    };

    /// <summary>
    /// The last object that raised a mouse event, except the iOS confirm button, so a confirm still
    /// acts on the piece button touched before it; the handlers branch on its parent's name and
    /// parse its own name as a number.
    /// </summary>
    private GameObject m_buttonName;                       // 按钮名字
    private GameObject m_SelectClickButton;                // 选择的点击按钮
    /// <summary>
    /// Tablet only: the denominator button pressed and not yet released. An up event commits the
    /// choice only while this is set, and leaving that same button clears it, which cancels the
    /// press.
    /// </summary>
    private GameObject m_IsSelectButtonClick;

    /// <summary>
    /// Count of pieces picked, parsed from the picked grid button's name; InitSelectTarget names
    /// buttons 1 to four times the denominator, so picking button 5 colours and later keeps pieces
    /// 0 to 4.
    /// </summary>
    private int m_CurrentNumber;						   // 临时记录当前选择的分子
    /// <summary>
    /// Denominator parsed from the name of the hovered or pressed denominator button at levels 0
    /// and 1; at level 2 no button sets it, and RefurbishNumber and JudgeResult read
    /// m_DenominatorNumbers there instead.
    /// </summary>
    private int m_CurrentDenominator;					   // 临时记录当前的分母

    private int m_maxResult = 10;                          // 最大的结果
    /// <summary>
    /// Sizes every per-test array filled by InitGameVariables and divides the progress fraction in
    /// Finish, so three correct answers report 3/7.
    /// </summary>
    private int m_maxTest = 7;                             // 整张题总数
    private int m_currentLevel;                            // 当前游戏关卡
    private int m_currentTest;                             // 目前题目
    private bool m_currentTestIsCorrect;                   // 是否正确

    /// <summary>
    /// While true, MouseActions returns before doing anything; it is set when a choice starts its
    /// animation and cleared by AllowClick or NewTest.
    /// </summary>
    private bool m_duringAnimation;						   // 是否执行动画

    /// <summary>
    /// Width and height of the ButtonTarget sprite, read once in InitBackGround; the width spaces
    /// the columns that pieces slide between in Minudnd, TwoMove and ThreeMove, and the height sets
    /// the mark spacing in InitSelectButton.
    /// </summary>
    private float m_targetBorderX;						   // 目标Border大小
    private float m_targetBorderY;						   // 目标Border大小
    /// <summary>
    /// iTween speed in world units per second for the text and slice slides, so a move's duration
    /// depends on its distance: the 2.3-unit slides in MoveFristText take 0.575 s.
    /// </summary>
    private float m_MinuendMoveSpeed = 4f;                 // 计算时位置速度

    /// <summary>
    /// Counts MoveEnd callbacks after ThreeMove resets it to zero; JudgeResult is scheduled when it
    /// reaches 2.
    /// </summary>
    private int EndIvoke;

    private int m_TextFontSize = 80;					   // 文字字体大小
    private float m_TextInterval = 0.55f;                  // 分子分母长度比例差距
    /// <summary>
    /// Set in InitBackGround to 0.55 × 80 / 100 = 0.44; fraction lines scale to ten times it for
    /// one-digit parts and twenty times for two-digit parts.
    /// </summary>
    private float m_CurrentTextInterval;                   // 实际分子分母长度比例差距（算式刷新时变化）


    /// <summary>
    /// Minuend size in slices of 1/denominator for each test, drawn once at scene start so a redo
    /// replays the same problem.
    /// </summary>
    private int[] FristRandom;						       // 算式第一个数随机值
    /// <summary>
    /// Subtrahend size counted in its own slices, which are 1/(denominator / m_IsMultiple);
    /// SecondRandom × m_IsMultiple gives the number of minuend slices it removes.
    /// </summary>
    private int[] SecondRandom;                            // 算式第二个数随机值

    /// <summary>
    /// Per-test factor between a subtrahend slice and a minuend slice, 1 at levels 0 and 1 and 2 at
    /// level 2; at 2 the subtrahend uses half the denominator and each of its slices takes two
    /// minuend slices away.
    /// </summary>
    private int[] m_IsMultiple;                            // 分母数存储数组
    /// <summary>
    /// Per-test count of denominator buttons and the value of the first one, so level 0 offers 2, 3
    /// and 4 and level 1 offers 5, 6 and 7.
    /// </summary>
    private int[] m_SelectButtonNum;					   // 通过按钮选项数量
    private int[] m_SelectButtonStartIndex;				   // 通过按钮选项起始

    /// <summary>
    /// Minuend split into whole part and remainder, so that FristRandom = integer × denominator +
    /// numerator.
    /// </summary>
    private int[] m_DenominatorNumbers;				       // 每一题的分母数
    private int[] m_NumeratorNumbers;					   // 每一题的分子数
    private int[] m_IntegerTextNumbers;					   // 每一题的整数数

    /// <summary>
    /// The same split for the subtrahend over its own denominator, which is m_DenominatorNumbers
    /// divided by m_IsMultiple.
    /// </summary>
    private int[] m_SecondDenominatorNumbers;			   // 第二个数每一题的分母数
    private int[] m_SecondNumeratorNumbers;				   //	第二个数每一题的分子数
    private int[] m_SecondIntegerTextNumbers;			   // 第二个数每一题的整数数

    /// <summary>
    /// Scratch value for the denominator draw, only meaningful while InitGameVariables retries.
    /// </summary>
    private int m_TempDenominatorNumbers;				   // 临时载入的分母数

    private GameObject m_GroundPrefab;                     // 草地预设
    private GameObject m_FunctionGotPrefab;				   // 管理所有位置预设
    private GameObject m_TargetPackagePrefab;			   // 图形包预设
    private GameObject m_FloorPrefab;                      // 地板预设
    private GameObject m_FractionNumberPrefab;             // 分数数值预设
    private GameObject m_TargetFramePrefab;				   // 目标外框预设
    private GameObject m_SelectButtonPrefab;			   // 玩家选择按钮预设
    private GameObject m_NumberPanelPrefab;                // 数值板预设
    private GameObject m_MovePosPrefab;					   // 辅助移动位置预设
    private GameObject m_TextMeshPrefab;                   // 3D文字创建预设
    private GameObject m_Ground;                           // 草地
    private GameObject m_FunctionGot;					   // 管理所有位置
    private GameObject m_Target;                           // 目标
    private GameObject m_Floor;                            // 地板
    private GameObject m_FloorLeft;                        // 地板左侧
    private GameObject m_FloorRight;                       // 地板右侧
    private GameObject m_FractionNumber;                   // 分数值
    private GameObject m_SecondFractionNumber;             // 第二个分数值
    private GameObject m_SignText;                         // 每一个数间符号
    private GameObject m_FractionNumber_IntegerText;       // 分数的整数文字
    private GameObject m_FractionNumber_Fraction;          // 分数的分数部分
    private GameObject m_FractionNumber_Line;              // 分数中间的线
    private GameObject m_FractionNumber_NumeratorText;     // 分数分子文字
    private GameObject m_FractionNumber_DenominatorText;   // 分数分母文字
    private GameObject m_TargetFrame;                      // 目标外框
    private GameObject m_SelectButton;                     // 碰撞操作按钮
    private GameObject m_SelectButtonSide;                 // 碰撞操作按钮的副对象
    private GameObject m_MovePos;                          // 移动点
    private GameObject m_NumberPanel;                      // 当前所处大小的板
    private GameObject m_NumberPanel_IntegerText;          // 当前整数文字板
    private GameObject m_NumberPanel_Fraction;             // 当前分数文字板
    private GameObject m_NumberPanel_DenominatorText;      // 当前分母文字板
    private GameObject m_NumberPanel_NumeratorText;        // 当前分子文字板
    private GameObject m_NumberPanel_Line;                 // 当前分数中横线
    private GameObject m_FristSelectTarget;                // 被剪数的选择按钮目标
    private GameObject m_SecondSelectTarget;			   // 剪数的选择按钮目标
    private GameObject m_SelectButtonGroup;                // 选择按钮组合
    private GameObject m_SelectTargetGroup;                // 选择目标组合
    private GameObject m_TargetGroup;					   // 目标组合
    private GameObject m_MovePosGroup;                     // 移动点组合
    private GameObject m_NumberGroup;                      // 数值显示组合
    private GameObject m_TargetPos;                        // 目标移动点

    /// <summary>
    /// Children of the pie package prefab in order; InitTarget uses the denominator as the index,
    /// so the child at index k is used for k-slice pieces and the child at index 1 for whole pies.
    /// </summary>
    private List<GameObject> m_TargetTypeIst = new List<GameObject>();              // 培养内会使用的所有的目标图形形状的集合

    private List<GameObject> m_SelectButtonSideIst = new List<GameObject>();        // 副碰撞选择按钮集合
    private List<GameObject> m_SelectButtonIst = new List<GameObject>();            // 碰撞选择按钮集合
    /// <summary>
    /// The grid buttons from InitSelectTarget in creation order, row by row from the bottom left;
    /// the button at index i holds the piece that a pick of i + 1 includes.
    /// </summary>
    private List<GameObject> m_InitSelectButtonTargetIst = new List<GameObject>();  // 碰撞选择按钮目标集合
    /// <summary>
    /// The picked pieces, moved out of their buttons by HideUnnecessarySelectTarget and then
    /// stacked by MoveSelectTarget; ShowFloor measures the right-hand stack from them.
    /// </summary>
    private List<GameObject> m_InitSelectTargetIst = new List<GameObject>();        // 目标选择容器集合
    /// <summary>
    /// Every minuend slice, index 0 at the bottom of the stack; ThreeMove removes the first
    /// SecondRandom × m_IsMultiple of them and drops the rest.
    /// </summary>
    private List<GameObject> m_TargetIst = new List<GameObject>();                  // 目标集合
    /// <summary>
    /// Every subtrahend slice, in the same bottom-up order as the minuend's.
    /// </summary>
    private List<GameObject> m_SecondTargetIst = new List<GameObject>();            // 第二个数目标集合
    /// <summary>
    /// Stack markers that the picked pieces fly to, one per piece.
    /// </summary>
    private List<GameObject> m_TargetPosIst = new List<GameObject>();               // 目标位置集合

    /// <summary>
    /// Moving dots for the minuend's integer, denominator and numerator lines; Update draws a line
    /// from the matching digit to each dot while that step's flag is on.
    /// </summary>
    private List<GameObject> m_FristIntegerMoveDotIst = new List<GameObject>();     // 第一个数整数线点集合
    private List<GameObject> m_FristDenominatorMoveDotIst = new List<GameObject>(); // 第一个数分母线点集合
    private List<GameObject> m_FristNumeratorMoveDotIst = new List<GameObject>();   // 第一个数分子线点集合

    /// <summary>
    /// Targets those dots fly to: the whole pies, the numerator slices (the topmost remainder-count
    /// slices) and the active marks of the minuend's mark frame.
    /// </summary>
    private List<GameObject> m_FristIntegerTargetIst = new List<GameObject>();      // 第一个数整数目标集合
    private List<GameObject> m_FristNumeratorTargetIst = new List<GameObject>();    // 第一个数分母目标集合
    private List<GameObject> m_FristDenominatorTargetIst = new List<GameObject>();  // 第一个数分子目标集合

    /// <summary>
    /// The same dot and target lists for the subtrahend, built over m_SecondDenominatorNumbers.
    /// </summary>
    private List<GameObject> m_SecondIntegerMoveDotIst = new List<GameObject>();    // 第二个数整数线点集合
    private List<GameObject> m_SecondDenominatorMoveDotIst = new List<GameObject>(); // 第二个数分母线点集合
    private List<GameObject> m_SecondNumeratorMoveDotIst = new List<GameObject>();  // 第二个数分子线点集合

    private List<GameObject> m_SecondIntegerTargetIst = new List<GameObject>();     // 第二个数整数目标集合
    private List<GameObject> m_SecondNumeratorTargetIst = new List<GameObject>();   // 第二个数分母目标集合
    private List<GameObject> m_SecondDenominatorTargetIst = new List<GameObject>(); // 第二个数分子目标集合

    private GameObject m_SelectButtonGoalDot;              // 碰撞选择按钮目标点
    private GameObject m_InitSelectTargetGoalDot;          // 初始选择按钮目标点
    private GameObject m_SelectTargetMoveGoalDot;          // 选择按钮目标移动点
    private GameObject m_FristTargetGoalDot;               // 被减数目标点
    private GameObject m_FristTargetTextGoalDot;           // 被减数文本点
    private GameObject m_SecondTargetGoalDot;              // 减数目标点
    private GameObject m_SecondTargetTextGoalDot;          // 减数文本点
    private GameObject m_SignTextGoalDot;                  // 符号文本点
    private GameObject m_AugTargetGoalDot;                 // 被加数目标点
    private GameObject m_MinuTargetGoalDot;                // 减数目标点

    private Color32 m_BlackInitialColor = new Color32(51, 51, 51, 255);        // 未激活状态下黑色
    /// <summary>
    /// Colour for the lines, for a digit while its line shows, for the minus sign while any
    /// subtrahend line shows, and for the marks of a highlighted denominator button.
    /// </summary>
    private Color32 m_LineColor = new Color32(60, 120, 210, 255);              // 连线以及激活文本的颜色
    private Color32 m_SelectButtonColor = new Color32(255, 220, 107, 255);     // 选择按钮颜色被选择时
    private Color32 m_TargetColor = new Color32(91, 233, 97, 255);             // 被减数部分目标颜色
    private Color32 m_MinuTargetColor = new Color32(255, 107, 107, 255);       // 减数部分目标颜色

    /// <summary>
    /// Lines drawn by the latest SetLine call; ClearLine destroys them before each redraw, so one
    /// group of lines is on screen at a time.
    /// </summary>
    private VectorLine m_line;                                                 // 连线
    private List<VectorLine> m_listLines = new List<VectorLine>();             // 连线集合
    /// <summary>
    /// Two endpoints reused for every line in SetLine; the constructor fills it with two zero
    /// points so both indices exist before the first write.
    /// </summary>
    private List<Vector2> m_linePos;                                           // 连线位置集合
    /// <summary>
    /// Read by Update each frame; while one is set, the lines from that digit are rebuilt so they
    /// follow the dots as iTween moves them.
    /// </summary>
    private bool m_IsFristIntegerLine;                                         // 第一个数整数的连线是否启动
    private bool m_IsFristDenominatorLine;                                     // 第一个数分母的连线是否启动
    private bool m_IsFristNumeratorLine;                                       // 第一个数分子的连线是否启动

    private bool m_IsSecondIntegerLine;                                        // 第二个数整数的连线是否启动
    private bool m_IsSecondDenominatorLine;                                    // 第二个数分母的连线是否启动
    private bool m_IsSecondNumeratorLine;                                      // 第二个数分子的连线是否启动

    /// <summary>
    /// Read by Update; while set, the number panel is rebuilt every frame from m_CurrentDenominator
    /// or m_CurrentNumber, so hovering another button shows its value at once.
    /// </summary>
    private bool m_IsRefurbishDenominator;                                     // 是否更新数值板：分母数值
    private bool m_IsRefurbishNumber;                                          // 是否更新数值板数值

    private GameObject m_BackGroundPrefab;                                     // 背景图片
    private GameObject m_BackGround;                                           // 背景图片
    private GameObject m_BackGroundTop;                                        // 背景图片上层

    //动态载入字符串类型图片
    private static Dictionary<string, int> cps;

    // 动态载入文本类型图片
    private static Dictionary<string, int> cpt;

    public CrankPiesSubtractionLIManager()
    {
        m_linePos = new List<Vector2>() { Vector2.zero, Vector2.zero };
    }
    private void Start()
    {
        // Order matters: the bundle must load before InitAllfont and InitBackGround read its
        // prefabs, InitBackGround must create m_Ground and m_FunctionGot before BuildSectionUI
        // looks up the goal dots, and InitGameVariables must fill the per-test arrays that
        // BuildSectionUI reads with m_currentTest = 0.
        BuildCommonUI();
        m_currentTest = 0;
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    private void Update()
    {
        // Nothing here runs while the base class's p_blocked is set. Each SetLine call clears
        // every line first, so if two flags were on together only the last group drawn would
        // remain.
        if (!p_blocked)
        {
            if (m_IsFristIntegerLine)
            {
                SetLine(m_FractionNumber.transform.Find("IntegerText").gameObject, m_FristIntegerMoveDotIst, 0.4f, 0);
            }
            if (m_IsFristDenominatorLine)
            {
                SetLine(m_FractionNumber.transform.Find("Fraction/DenominatorText").gameObject, m_FristDenominatorMoveDotIst, 0.4f, 0);
            }
            if (m_IsFristNumeratorLine)
            {
                SetLine(m_FractionNumber.transform.Find("Fraction/NumeratorText").gameObject, m_FristNumeratorMoveDotIst, 0.4f, 0);
            }
            if (m_IsSecondIntegerLine)
            {
                SetLine(m_SecondFractionNumber.transform.Find("IntegerText").gameObject, m_SecondIntegerMoveDotIst, 0.4f, 0);
            }
            if (m_IsSecondDenominatorLine)
            {
                SetLine(m_SecondFractionNumber.transform.Find("Fraction/DenominatorText").gameObject, m_SecondDenominatorMoveDotIst, 0.4f, 0);
            }
            if (m_IsSecondNumeratorLine)
            {
                SetLine(m_SecondFractionNumber.transform.Find("Fraction/NumeratorText").gameObject, m_SecondNumeratorMoveDotIst, 0.4f, 0);
            }

            if (m_IsRefurbishDenominator)
            {
                RefurbishDenominatorNumber(m_CurrentDenominator);
            }
            if (m_IsRefurbishNumber)
            {
                RefurbishNumber(m_CurrentNumber);
            }
        }
    }

    //刷新分母数值板
    private void RefurbishDenominatorNumber(int Int)
    {
        // Shows a lone denominator under an empty numerator, as feedback while a denominator
        // button is hovered or held; any value of 0 or below hides the panel, which is how the
        // exit and up handlers reset it.
        if (Int > 0)
        {
            m_NumberPanel_IntegerText.SetActive(false);
            m_NumberPanel_Fraction.SetActive(true);
            m_NumberPanel_IntegerText.transform.localPosition = Vector3.zero;
            m_NumberPanel_Fraction.transform.localPosition = Vector3.zero;
            m_NumberPanel_NumeratorText.transform.localPosition = new Vector3(0, m_TextFontSize / 100f / 2, 0);
            m_NumberPanel_DenominatorText.transform.localPosition = new Vector3(0, -m_TextFontSize / 100f / 2, 0);
            // The line widens with the digit count: 5 gives 0.44 × 10 = 4.4 and 12 gives 0.44 × 20
            // = 8.8.
            m_NumberPanel_Line.transform.localScale = new Vector3(m_CurrentTextInterval * ((Int / 10 + 1) * 10), 1, 1);
            m_NumberPanel_DenominatorText.GetComponent<TextMesh>().text = Int.ToString();

            m_NumberPanel_IntegerText.GetComponent<TextMesh>().text = null;
            m_NumberPanel_NumeratorText.GetComponent<TextMesh>().text = null;
        }
        else
        {
            m_NumberPanel_IntegerText.SetActive(false);
            m_NumberPanel_Fraction.SetActive(false);
            m_NumberPanel_IntegerText.transform.localPosition = Vector3.zero;
            m_NumberPanel_Fraction.transform.localPosition = Vector3.zero;
        }
    }

    // 刷新数值板数值
    private void RefurbishNumber(int Int)
    {
        // Writes the current pick count into the number panel as a whole number, a proper fraction
        // or a mixed number over the working denominator; 0 or below hides the panel, which the
        // exit handler uses.
        int Denominator = 0;
        int TextNum = 0;
        // Half of half the digit pitch: with 0.44 this is 0.11, and each side moves out by it
        // times the total digit count.
        float TextInterval = m_CurrentTextInterval / 2 / 2;
        if (Int > 0)
        {
            // The working denominator is the chosen one at levels 0 and 1 and the test's own at
            // level 2, so at levels 0 and 1 a denominator must already be chosen, or the modulo
            // below divides by zero.
            if (m_IsMultiple[m_currentTest] == 1)
            {
                Denominator = m_CurrentDenominator;
            }
            else if (m_IsMultiple[m_currentTest] == 2)
            {
                Denominator = m_DenominatorNumbers[m_currentTest];
            }
            // Three layouts: below the denominator only the fraction shows, an exact multiple
            // shows only the integer, and anything else shows both side by side.
            if (Int < Denominator && Int != 0)
            {
                m_NumberPanel_IntegerText.SetActive(false);
                m_NumberPanel_Fraction.SetActive(true);
                m_NumberPanel_IntegerText.transform.localPosition = Vector3.zero;
                m_NumberPanel_Fraction.transform.localPosition = Vector3.zero;
            }
            else if (Int % Denominator == 0)
            {
                m_NumberPanel_IntegerText.SetActive(true);
                m_NumberPanel_Fraction.SetActive(false);
                m_NumberPanel_IntegerText.transform.localPosition = Vector3.zero;
                m_NumberPanel_Fraction.transform.localPosition = Vector3.zero;
            }
            else
            {
                m_NumberPanel_IntegerText.SetActive(true);
                m_NumberPanel_Fraction.SetActive(true);

                // Worked case: 7 over 3 gives integer 2 (one digit, TextNum 1) and 1/3 (one-digit
                // parts, TextNum 2), so the integer sits at x = −0.22, the fraction at +0.22 and
                // the line scales to 4.4.
                if (Int / Denominator > 9)
                {
                    TextNum = 2;
                }
                else
                {
                    TextNum = 1;
                }

                if (Denominator > 9 || Int % Denominator > 9)
                {
                    TextNum += 2;
                    m_NumberPanel_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 2 * 10, 1, 1);
                }
                else
                {
                    TextNum += 1;
                    m_NumberPanel_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 10, 1, 1);
                }

                m_NumberPanel_NumeratorText.transform.localPosition = new Vector3(0, m_TextFontSize / 100f / 2, 0);
                m_NumberPanel_DenominatorText.transform.localPosition = new Vector3(0, -m_TextFontSize / 100f / 2, 0);
                m_NumberPanel_IntegerText.transform.localPosition = new Vector3(-TextInterval * TextNum, 0, 0);
                m_NumberPanel_Fraction.transform.localPosition = new Vector3(TextInterval * TextNum, 0, 0);
            }

            // All three texts are written even for the parts hidden above.
            m_NumberPanel_IntegerText.GetComponent<TextMesh>().text = (Int / Denominator).ToString();
            m_NumberPanel_DenominatorText.GetComponent<TextMesh>().text = Denominator.ToString();
            m_NumberPanel_NumeratorText.GetComponent<TextMesh>().text = (Int % Denominator).ToString();
        }
        else
        {
            m_NumberPanel_IntegerText.SetActive(false);
            m_NumberPanel_Fraction.SetActive(false);
            m_NumberPanel_IntegerText.transform.localPosition = Vector3.zero;
            m_NumberPanel_Fraction.transform.localPosition = Vector3.zero;
        }
    }
    /// <summary>
    /// Loads the asset bundle.
    /// </summary>
    // 加载AssetBundle
    protected override void LoadAssetBundle()
    {
        // p_assetBundle comes from the base class; every later Init method reads a field loaded
        // here, so this runs first.
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerGround");
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerFunctionGot");
        m_TargetPackagePrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerTargetPackage");
        m_FloorPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerFloor");
        m_FractionNumberPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerFractionNumber");
        m_TargetFramePrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerTargetFrame");
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerSelectButton");
        m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerNumberPanel");
        m_MovePosPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerMovePos");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerTextMesh");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_041002");
    }

    private void InitAllfont()
    {
        // Sets font, material and size on the prefabs themselves rather than on instances, so
        // every text cloned afterwards inherits them; it must run after LoadAssetBundle and before
        // the first Instantiate of these prefabs.
        m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TextMeshPrefab.GetComponent<TextMesh>().fontSize = m_TextFontSize;

        m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
        m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
        m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<TextMesh>().fontSize = m_TextFontSize;
    }

    // 改变背景
    private void ChangeBackGround(GameObject BG)
    {
        // Copies the given prefab's sprite onto the scene object named Background, which must
        // exist with a SpriteRenderer; 6 is the y the optional overlay's top edge is aligned to.
        float TempAscendheigh = 6;
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        // An optional Top child becomes a separate overlay at sorting order 90; its local y is 6
        // minus half its height, so its top edge sits at 6.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0, TempAscendheigh - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    // 初始化背景相关变量
    private void InitBackGround()
    {
        float TempAscendheigh = 6;
        ChangeBackGround(m_BackGroundPrefab);

        // 初始化当前系数比
        m_CurrentTextInterval = m_TextInterval * m_TextFontSize / 100;

        // Built once per scene, not per test; InitTarget indexes this list by denominator.
        for (int i = 0; i < m_TargetPackagePrefab.transform.childCount; i++)
        {
            m_TargetTypeIst.Add(m_TargetPackagePrefab.transform.GetChild(i).gameObject);
        }

        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "GreenGround";
        m_Ground.transform.localScale = new Vector3(1f, 1f, 1f);
        // Places the ground so its bottom edge is at y = −6; its top edge later sets the base line
        // for the goal dots.
        m_Ground.transform.position = new Vector3(0, -TempAscendheigh + m_Ground.GetComponent<Renderer>().bounds.extents.y, 0);

        // Holds the named goal dots found by InitPritAndAllDot; it lives for the whole scene and
        // ClearALLTarget leaves it in place.
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;

        // Read from the prefab before any instance exists, so these are the prefab's own sprite
        // bounds.
        m_targetBorderX = m_SelectButtonPrefab.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_SelectButtonPrefab.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().bounds.size.y;
    }

    // 初始化游戏变量：包括当前关卡，对题目数进行随机等等
    protected override void InitGameVariables()
    {
        // 当前关卡获取
        m_currentLevel = GameController.Instance.currentLevel;

        // 目前该游戏预设是整张题的数量
        FristRandom = new int[m_maxTest];
        // Every array below has one slot per test and is read through m_currentTest, so all seven
        // problems are fixed at scene start and a redo replays the same numbers.
        SecondRandom = new int[m_maxTest];

        m_IsMultiple = new int[m_maxTest];
        m_SelectButtonNum = new int[m_maxTest];                            // 通过按钮数目
        m_SelectButtonStartIndex = new int[m_maxTest];                     // 通过按钮起始数目
        m_DenominatorNumbers = new int[m_maxTest];                         // 分母相关随机目标数量集合
        m_NumeratorNumbers = new int[m_maxTest];                           // 分子相关随机目标数量集合
        m_IntegerTextNumbers = new int[m_maxTest];                         // 整数相关随机目标数量集合

        m_SecondDenominatorNumbers = new int[m_maxTest];                   // 第二个分数分母相关随机目标数量集合
        m_SecondNumeratorNumbers = new int[m_maxTest];                     // 第二个分数分子相关随机目标数量集合
        m_SecondIntegerTextNumbers = new int[m_maxTest];                   // 第二个分数整数相关随机目标数量集合

        // 为每一题开辟建立相应的随机形式及分母数
        for (int i = 0; i < m_maxTest; i++)
        {
            // 根据当前关卡进行随机选择和通过按钮选项数量
            if (m_currentLevel == 2)
            {
                // m_IsMultiple decides both how the denominator is drawn and how large the
                // subtrahend's slices are.
                m_IsMultiple[i] = 2;
            }
            else if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                m_IsMultiple[i] = 1;
            }

            // 初始化当前题型数量
            if (m_currentLevel == 0)
            {
                // Level 0 offers denominators 2 to 4 and level 1 offers 5 to 7: Random.Range on
                // integers excludes its upper bound, so start + count is never drawn.
                m_SelectButtonNum[i] = 3;
                m_SelectButtonStartIndex[i] = 2;
            }
            else if (m_currentLevel == 1)
            {
                m_SelectButtonNum[i] = 3;
                m_SelectButtonStartIndex[i] = 5;
            }
            else if (m_currentLevel == 2)
            {
                // At level 2 the denominator comes from the even draw below, not from these
                // values.
                m_SelectButtonNum[i] = 5;
                m_SelectButtonStartIndex[i] = 4;
            }
            else
            {
                Debug.LogError("超出当前游戏设定挂卡");
            }

            // 进行与前题不同的分母数随机
            bool IfIgain = true;
            // 重新赋值前一个分母数
            while (IfIgain)
            {
                // Draws until the denominator differs from the previous test's, so two tests in a
                // row never share one; the first test keeps its first draw.
                if (m_IsMultiple[i] == 1)
                {
                    // 随机取出分母数的值
                    m_TempDenominatorNumbers = Random.Range(m_SelectButtonStartIndex[i], m_SelectButtonStartIndex[i] + m_SelectButtonNum[i]);
                }
                else if (m_IsMultiple[i] == 2)
                {
                    // 随机取出分母数的值
                    int Temp = Random.Range(4, 10);
                    // Random.Range(4, 10) yields 4 to 9 and odd values drop by one, so level 2
                    // denominators are 4, 6 or 8, each divisible by 2 for the halved subtrahend
                    // denominator.
                    m_TempDenominatorNumbers = Temp % 2 == 0 ? Temp : Temp - 1;
                }
                if (i == 0)
                {
                    m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
                    IfIgain = false;
                }
                else
                {
                    if (m_TempDenominatorNumbers != m_DenominatorNumbers[i - 1])
                    {
                        m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
                        IfIgain = false;
                    }
                }
            }

            // 分数数值随机值 小于3*分母
            if (m_IsMultiple[i] == 1)
            {
                // The minuend is at least 2 slices (3 at level 2) and below three wholes: with
                // denominator 3 at level 0 it lies in 2 to 8.
                FristRandom[i] = Random.Range(2, m_DenominatorNumbers[i] * 3);
            }
            else if (m_IsMultiple[i] == 2)
            {
                FristRandom[i] = Random.Range(3, m_DenominatorNumbers[i] * 3);
            }

            // 设置文本框计算的数值
            m_IntegerTextNumbers[i] = FristRandom[i] / m_DenominatorNumbers[i];
            m_NumeratorNumbers[i] = FristRandom[i] % m_DenominatorNumbers[i];

            // 第二个分数的计算的数值的随机
            bool IfIgainSecondRandom = true;
            int TempSecondRandom = 0;
            while (IfIgainSecondRandom)
            {
                if (m_IsMultiple[i] == 1)
                {
                    // The subtrahend is drawn from 1 up to below 4 × denominator − minuend and
                    // kept only when it removes fewer slices than the minuend holds. With
                    // denominator 3 and minuend 7 the draw is 1 to 4, all accepted; with minuend 2
                    // the draw is 1 to 9 and only 1 passes. A draw of 1 is always possible and
                    // always passes, so the loop ends.
                    TempSecondRandom = Random.Range(1, m_DenominatorNumbers[i] * 4 - FristRandom[i]);
                }
                else if (m_IsMultiple[i] == 2)
                {
                    // At level 2 the bound is halved because each subtrahend slice counts as two:
                    // denominator 6 and minuend 10 draw 1 to 6, and only 1 to 4 pass since 2 × T
                    // must stay below 10.
                    TempSecondRandom = Random.Range(1, (m_DenominatorNumbers[i] * 4 - FristRandom[i]) / 2);
                }
                // This keeps at least one minuend slice after the subtraction, which the two
                // MoveEnd callbacks in ThreeMove rely on.
                if (TempSecondRandom * m_IsMultiple[i] < FristRandom[i])
                {
                    SecondRandom[i] = TempSecondRandom;
                    IfIgainSecondRandom = false;
                }
                else
                {
                    if (FristRandom[i] == 1)
                    {
                        Debug.Log("hahaha");
                        IfIgainSecondRandom = false;
                    }
                }
            }
            // 设置第二个分数数值
            if (m_IsMultiple[i] == 1)
            {
                m_SecondDenominatorNumbers[i] = m_DenominatorNumbers[i];
            }
            else if (m_IsMultiple[i] == 2)
            {
                // Level 2 subtrahend slices are twice as large: denominator 6 gives thirds.
                m_SecondDenominatorNumbers[i] = m_DenominatorNumbers[i] / m_IsMultiple[i];
            }
            // Example at level 2: 3 thirds give integer 1 and numerator 0, so the subtrahend shows
            // as 1 alone.
            m_SecondIntegerTextNumbers[i] = SecondRandom[i] / m_SecondDenominatorNumbers[i];
            m_SecondNumeratorNumbers[i] = SecondRandom[i] % m_SecondDenominatorNumbers[i];
        }
    }

    // 初始化所有点位置
    private void InitPritAndAllDot()
    {
        //只限第一次中初始化，每次刷新中的游戏变量对应点需要刷新
        if (m_currentTest == 0)
        {
            // The goal dots are looked up only for the first test; m_FunctionGot outlives NewTest,
            // so the cached references stay valid for later tests.
            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_InitSelectTargetGoalDot = m_FunctionGot.transform.Find("InitSelectTargetGoalDot").gameObject;
            m_SelectTargetMoveGoalDot = m_FunctionGot.transform.Find("SelectTargetMoveGoalDot").gameObject;
            m_FristTargetGoalDot = m_FunctionGot.transform.Find("FristTargetGoalDot").gameObject;
            m_SecondTargetGoalDot = m_FunctionGot.transform.Find("SecondTargetGoalDot").gameObject;
            m_FristTargetTextGoalDot = m_FunctionGot.transform.Find("FristTargetTextGoalDot").gameObject;
            m_SignTextGoalDot = m_FunctionGot.transform.Find("SignTextGoalDot").gameObject;
            m_SecondTargetTextGoalDot = m_FunctionGot.transform.Find("SecondTargetTextGoalDot").gameObject;
        }

        // Positions are reset on every build: denominator buttons from the origin, the piece grid
        // from y = −0.5, the picked stack at x = 4 and the minuend and subtrahend stacks at x = −4
        // and −1, all on the ground's top edge, and the minuend, sign and subtrahend texts at x =
        // −5, −4 and −3 on y = −3.
        m_SelectButtonGoalDot.transform.position = Vector3.zero;
        m_InitSelectTargetGoalDot.transform.position = new Vector3(0, -0.5f, 0);
        m_SelectTargetMoveGoalDot.transform.position = new Vector3(4, m_Ground.GetComponent<Renderer>().bounds.max.y, 0);
        m_FristTargetGoalDot.transform.position = new Vector3(-4, m_Ground.GetComponent<Renderer>().bounds.max.y, 0);
        m_SecondTargetGoalDot.transform.position = new Vector3(-1, m_Ground.GetComponent<Renderer>().bounds.max.y, 0);
        m_FristTargetTextGoalDot.transform.position = new Vector3(-5, -3, 0);
        m_SecondTargetTextGoalDot.transform.position = new Vector3(-3, -3, 0);
        m_SignTextGoalDot.transform.position = new Vector3(-4, -3, 0);
    }

    // 操作函数
    protected override void BuildSectionUI()
    {
        // The goal dots must be placed before anything is spawned at them, and the groups must
        // exist before anything is parented to them.
        InitPlayer();
        InitPritAndAllDot();
        InitGroup();

        // 根据当前关卡设置目标按钮数量
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            InitAllSelectButton();
        }
        else if (m_currentLevel == 2)
        {
            // Level 2 has no denominator step, so the piece grid for the test's own denominator
            // fades in straight away; the last button's fade-in completion calls AllowClick.
            InitSelectTarget(m_DenominatorNumbers[m_currentTest]);
            for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++)
            {
                if (i == m_InitSelectButtonTargetIst.Count - 1)
                {
                    iTween.ColorFrom(m_InitSelectButtonTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "AllowClick", "oncompletetarget", gameObject));
                }
                else
                {
                    iTween.ColorFrom(m_InitSelectButtonTargetIst[i], iTween.Hash("a", 0, "time", 0.5f));
                }
                // The button frames and marks drop to alpha 0.3 at once, so the pie pieces stand
                // out against them.
                iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("ButtonTarget").gameObject, iTween.Hash("a", 0.3f, "time", 0));
                iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("MarkSide").gameObject, iTween.Hash("a", 0.3f, "time", 0));
            }
        }
        // Both fractions and the minus sign are parented to m_NumberGroup, so ClearALLTarget
        // removes them with the group.
        InitFraction(ref m_FractionNumber, m_NumberGroup, m_FristTargetTextGoalDot.transform.position, m_DenominatorNumbers[m_currentTest], m_NumeratorNumbers[m_currentTest], m_IntegerTextNumbers[m_currentTest]);
        InitSignText(ref m_SignText, m_SignTextGoalDot.transform.position, "-");
        InitFraction(ref m_SecondFractionNumber, m_NumberGroup, m_SecondTargetTextGoalDot.transform.position, m_SecondDenominatorNumbers[m_currentTest], m_SecondNumeratorNumbers[m_currentTest], m_SecondIntegerTextNumbers[m_currentTest]);
        InitNumberPanel();
        InitFloor();
    }

    // 初始化玩家
    private void InitPlayer()
    {
        // The player stays hidden until Finish shows it standing on the left floor.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
    }

    // 初始化组合
    private void InitGroup()
    {
        // One empty parent per kind of per-test object, all at the origin; ClearALLTarget removes
        // each round's objects by destroying these, and the mouse handlers tell denominator
        // buttons from piece buttons by the names SelectButtonGroup and SelectTargetGroup.
        m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        m_SelectButtonGroup.transform.position = Vector3.zero;

        m_SelectTargetGroup = new GameObject("SelectTargetGroup");
        m_SelectTargetGroup.transform.position = Vector3.zero;

        m_TargetGroup = new GameObject("TargetGroup");
        m_TargetGroup.transform.position = Vector3.zero;

        m_MovePosGroup = new GameObject("MovePosGroup");
        m_MovePosGroup.transform.position = Vector3.zero;

        m_NumberGroup = new GameObject("NumberGroup");
        m_NumberGroup.transform.position = Vector3.zero;
    }

    // 初始化所有点击按钮
    private void InitAllSelectButton()
    {
        // 生成当前题套按钮数
        for (int i = 0; i < m_SelectButtonNum[m_currentTest]; i++)
        {
            //初始化所有按钮
            InitSelectButton(ref m_SelectButton, m_SelectButtonStartIndex[m_currentTest] + i, m_SelectButtonGoalDot.transform.position);
            // The name carries the denominator; the mouse handlers read it back with int.Parse.
            m_SelectButton.name = (m_SelectButtonStartIndex[m_currentTest] + i).ToString();
            m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
            m_SelectButton.AddComponent<OnMouseAction>();
            m_SelectButtonIst.Add(m_SelectButton);
        }
        // Buttons all start at the origin and then spread 2 units apart about it: three buttons
        // end at x = −2, 0 and 2.
        CentreArrangeTarget(m_SelectButtonIst, 2, false, ArrangeType.CentreArrangeHorizontal);
    }

    //选择按钮初始化
    private void InitSelectButton(ref GameObject Obj, int Denominator, Vector3 Pos)
    {
        // m_SelectButtonSideIst is a scratch list shared by every call, so it is emptied first and
        // afterwards holds only this button's marks.
        m_SelectButtonSideIst.Clear();

        Obj = Instantiate(m_SelectButtonPrefab);
        Obj.transform.position = Pos;
        m_SelectButtonSide = Obj.transform.Find("MarkSide").gameObject;
        // MarkSide moves down by half the frame width, and the marks stack upward from there.
        m_SelectButtonSide.transform.localPosition = new Vector3(0, -m_targetBorderX / 2, 0);
        for (int i = 0; i < Denominator; i++)
        {
            // The prefab's MarkSide needs at least as many children as the denominator; the first
            // that many are switched on and the rest keep their prefab state.
            m_SelectButtonSide.transform.GetChild(i).gameObject.SetActive(true);
            m_SelectButtonSideIst.Add(m_SelectButtonSide.transform.GetChild(i).gameObject);
        }
        // Marks split the frame height evenly: with a height of 1.2 and denominator 4 they sit 0.3
        // apart.
        ArrangeFixedNumberTarget(m_SelectButtonSideIst, m_targetBorderX, m_targetBorderY / Denominator, ArrangeType.OneRowRandomNumVertical, Denominator);
    }

    // 初始化目标选择按钮
    private void InitSelectTarget(int Denominator)
    {
        // Shifts the first column left so a row of denominator items 1.5 apart is centred on the
        // dot: denominator 4 gives columns at −2.25, −0.75, 0.75 and 2.25.
        Vector3 Obj = new Vector3(m_InitSelectTargetGoalDot.transform.position.x - ((Denominator - 1) / 2f) * 1.5f, m_InitSelectTargetGoalDot.transform.position.y, 0);
        // Four wholes' worth of pieces, so any count up to four times the denominator can be
        // picked.
        for (int i = 0; i < Denominator * 4; i++)
        {
            InitSelectButton(ref m_SelectButton, Denominator, Obj);
            // The 1-based index becomes the count that a pick of this button means.
            m_SelectButton.name = (i + 1).ToString();
            m_SelectButton.transform.parent = m_SelectTargetGroup.transform;
            m_SelectButton.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
            m_SelectButton.GetComponent<BoxCollider2D>().offset = new Vector2(0.12f, 0.12f);
            m_SelectButton.AddComponent<OnMouseAction>();
            // Each button gets one piece shaped for the denominator, under its CurrentTarget child
            // and named Target, which is the path the mouse handlers colour.
            InitTarget(ref m_Target, m_SelectButton.transform.Find("CurrentTarget").gameObject, Denominator);
            m_Target.transform.localPosition = new Vector3(0, -m_targetBorderX / 2, 0);
            m_Target.name = "Target";
            m_InitSelectButtonTargetIst.Add(m_SelectButton);
        }
        // Lays the grid in rows of denominator length, each row 1.5 above the last, as traced in
        // the six-argument ArrangeTarget.
        ArrangeTarget(m_InitSelectButtonTargetIst, 1.5f, 1.5f, ArrangeType.MoreRowFixedNumHorizontal, m_InitSelectButtonTargetIst.Count, Denominator);
    }

    // 初始化目标
    private void InitTarget(ref GameObject Obj, GameObject Panent, int Denominator)
    {
        // Clones the shape at index Denominator of m_TargetTypeIst, so 1 yields a whole pie, and
        // parents it to Panent.
        Obj = Instantiate(m_TargetTypeIst[Denominator]);
        InitTargetSide(Obj);
        Obj.transform.parent = Panent.transform;
    }

    // 初始化目标的副对象
    private void InitTargetSide(GameObject Obj)
    {
        // Resets the positions of a piece's optional Top and Buttom parts.
        if (Obj.transform.Find("Top"))
        {
            Obj.transform.Find("Top").transform.localPosition = new Vector3(0, 1, 0);
        }
        if (Obj.transform.Find("Buttom"))
        {
            Obj.transform.Find("Buttom").transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    // 初始化分数
    private void InitFraction(ref GameObject Obj, GameObject Panent, Vector3 Pos, int Denominator, int Numerator, int Integer)
    {
        // Builds one fraction text and stores its parts in the shared m_FractionNumber_* fields,
        // which InitFractionTextComposing then lays out; after the second call those fields point
        // at the subtrahend's parts.
        Obj = Instantiate(m_FractionNumberPrefab);
        Obj.name = "FractionText";
        Obj.transform.parent = Panent.transform;
        Obj.transform.localPosition = Pos;
        m_FractionNumber_IntegerText = Obj.transform.Find("IntegerText").gameObject;
        m_FractionNumber_Fraction = Obj.transform.Find("Fraction").gameObject;
        m_FractionNumber_Line = m_FractionNumber_Fraction.transform.Find("Line").gameObject;
        m_FractionNumber_NumeratorText = m_FractionNumber_Fraction.transform.Find("NumeratorText").gameObject;
        m_FractionNumber_DenominatorText = m_FractionNumber_Fraction.transform.Find("DenominatorText").gameObject;

        // A zero part gets empty text rather than a written zero.
        if (Integer > 0)
        {
            m_FractionNumber_IntegerText.GetComponent<TextMesh>().text = Integer.ToString();
        }
        else
        {
            m_FractionNumber_IntegerText.GetComponent<TextMesh>().text = null;
        }

        if (Numerator > 0)
        {
            m_FractionNumber_NumeratorText.GetComponent<TextMesh>().text = Numerator.ToString();
        }
        else
        {
            m_FractionNumber_NumeratorText.GetComponent<TextMesh>().text = null;
        }

        m_FractionNumber_DenominatorText.GetComponent<TextMesh>().text = Denominator.ToString();

        InitFractionTextComposing(Denominator, Numerator, Integer);
    }

    private void InitFractionTextComposing(int Denominator, int Numerator, int Integer)
    {
        // Lays out the fraction just built with the same digit rules as RefurbishNumber: integer
        // and fraction move apart by 0.11 per digit, and a zero part is hidden with the other
        // centred.
        int TextNum = 0;
        float TextInterval = m_CurrentTextInterval / 2 / 2;
        if (Integer > 0)
        {
            if (Numerator > 0)
            {
                if (Integer > 9)
                {
                    TextNum = 2;
                }
                else
                {
                    TextNum = 1;
                }

                // A two-digit numerator or denominator doubles the line to 8.8 and adds two to the
                // spacing count instead of one.
                if (Denominator > 9 || Numerator > 9)
                {
                    TextNum += 2;
                    m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 2 * 10, 1, 1);
                }
                else
                {
                    TextNum += 1;
                    m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 10, 1, 1);
                }

                m_FractionNumber_NumeratorText.transform.localPosition = new Vector3(0, m_TextFontSize / 100f / 2, 0);
                m_FractionNumber_DenominatorText.transform.localPosition = new Vector3(0, -m_TextFontSize / 100f / 2, 0);
                m_FractionNumber_IntegerText.transform.localPosition = new Vector3(-TextInterval * TextNum, 0, 0);
                m_FractionNumber_Fraction.transform.localPosition = new Vector3(TextInterval * TextNum, 0, 0);
            }
            else
            {
                // No remainder: only the integer shows, centred.
                m_FractionNumber_Fraction.SetActive(false);
                m_FractionNumber_IntegerText.transform.localPosition = Vector3.zero;
            }
        }
        else
        {
            // No whole part: the integer text is hidden and the fraction is centred.
            m_FractionNumber_IntegerText.SetActive(false);

            if (Denominator > 9 || Numerator > 9)
            {
                m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 2 * 10, 1, 1);
            }
            else
            {
                m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 10, 1, 1);
            }

            m_FractionNumber_NumeratorText.transform.localPosition = new Vector3(0, m_TextFontSize / 100f / 2, 0);
            m_FractionNumber_DenominatorText.transform.localPosition = new Vector3(0, -m_TextFontSize / 100f / 2, 0);
            m_FractionNumber_Fraction.transform.localPosition = Vector3.zero;
        }
    }

    // 初始化目标框
    private void InitTargetFrame()
    {
        // The frame marks the base where the picked pieces will stack.
        m_TargetFrame = Instantiate(m_TargetFramePrefab);
        m_TargetFrame.name = "TargetFrame";
        m_TargetFrame.transform.position = m_SelectTargetMoveGoalDot.transform.position;
    }

    // 初始化选择数值板
    private void InitNumberPanel()
    {
        // The panel floats one unit above the picked stack's base and is faded out and hidden once
        // the count is committed.
        m_NumberPanel = Instantiate(m_NumberPanelPrefab);
        m_NumberPanel.name = "NumberPanel";
        m_NumberPanel.transform.position = new Vector3(m_SelectTargetMoveGoalDot.transform.position.x, m_SelectTargetMoveGoalDot.transform.position.y + 1, 0);
        m_NumberPanel_IntegerText = m_NumberPanel.transform.Find("Number/IntegerText").gameObject;
        m_NumberPanel_Fraction = m_NumberPanel.transform.Find("Number/Fraction").gameObject;
        m_NumberPanel_DenominatorText = m_NumberPanel_Fraction.transform.Find("DenominatorText").gameObject;
        m_NumberPanel_NumeratorText = m_NumberPanel_Fraction.transform.Find("NumeratorText").gameObject;
        m_NumberPanel_Line = m_NumberPanel_Fraction.transform.Find("Line").gameObject;
        m_NumberPanel_IntegerText.SetActive(false);
        m_NumberPanel_Fraction.SetActive(false);
    }

    // 初始化减数背景
    private void InitFloor()
    {
        // Hidden until ShowFloor raises its two halves.
        m_Floor = Instantiate(m_FloorPrefab);
        m_Floor.name = "Floor";
        m_Floor.transform.position = Vector3.zero;
        m_FloorLeft = m_Floor.transform.Find("Left").gameObject;
        m_FloorRight = m_Floor.transform.Find("Right").gameObject;
        m_Floor.SetActive(false);
    }

    // 初始化符号文本
    private void InitSignText(ref GameObject TextTarget, Vector3 TextPos, string TextNum)
    {
        // Used for the minus sign between the two fractions, parented to m_NumberGroup like them.
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_NumberGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
    }

    // 初始化目标图形引动目标
    private void InitTargetPos(List<GameObject> Ist, int Numbers, float SizeY, Vector3 Pos)
    {
        // Spawns Numbers markers at Pos, adds them to Ist and stacks the whole list upward by
        // SizeY from its first entry.
        for (int i = 0; i < Numbers; i++)
        {
            m_TargetPos = Instantiate(m_MovePosPrefab);
            m_TargetPos.name = "TargetPos";
            m_TargetPos.transform.parent = m_MovePosGroup.transform;
            m_TargetPos.transform.position = Pos;
            Ist.Add(m_TargetPos);
        }
        ArrangeTarget(Ist, 0, SizeY, ArrangeType.OneRowRandomNumVertical);
    }

    //生成移动点
    private void InitMoveDot(List<GameObject> Ist, int Number, Vector3 Pos)
    {
        // Dots all start on Pos; MoveLineDotList spreads them to their targets.
        for (int i = 0; i < Number; i++)
        {
            m_MovePos = Instantiate(m_MovePosPrefab);
            m_MovePos.name = "MoveDot";
            m_MovePos.transform.parent = m_MovePosGroup.transform;
            m_MovePos.transform.position = Pos;
            Ist.Add(m_MovePos);
        }
    }

    // 操作位置函数
    // 固定数量目标操作
    private void ArrangeFixedNumberTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int FixedNum)
    {
        // Chains the first FixedNum items from Ist[0], which stays put, so Ist needs at least
        // FixedNum entries.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int i = 1; i < FixedNum; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;

                case ArrangeType.OneRowRandomNumVertical:
                    for (int i = 1; i < FixedNum; i++)
                    {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                    }
                    break;
            }
        }
    }
    //几个一组排序
    private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)
    {
        // Chains items left to right by ObjdistanceX and adds GroupObjdistanceX before each index
        // that is a multiple of SeveralGroup and above 1: with groups of 3 the extra gap comes
        // before items 3 and 6.
        if (Ist.Count > 0)
        {
            for (int i = 1; i < Ist.Count; i++)
            {
                if (i == ((i / SeveralGroup) * SeveralGroup) && i > 1)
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
    //根据总数量及每组数量进行目标操作
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // Builds rows (Horizontal) or columns (Vertical) of Num items. Each pass steps a row's
        // first item from the previous row's first item, then chains every later item from it, so
        // later passes overwrite what earlier ones placed past their own row.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    int TempI = 0;
                    while (TempI < (Ist.Count % Num == 0 ? Ist.Count / Num : (Ist.Count / Num + 1)))
                    {
                        if (TempI * Num != 0)
                        {
                            Ist[TempI * Num].transform.position = Ist[TempI * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        for (int i = 1 + (TempI * Num); i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        TempI++;
                    }
                    break;

                case ArrangeType.MoreRowFixedNumHorizontal:
                    int TempJ = 0;
                    // Trace for 8 items in rows of 4: pass 0 lays all 8 in one line from item 0;
                    // pass 1 puts item 4 above item 0 and chains items 5 to 7 after it, leaving
                    // two rows of four.
                    while (TempJ < (Ist.Count % Num == 0 ? Ist.Count / Num : (Ist.Count / Num + 1)))
                    {
                        if (TempJ * Num != 0)
                        {
                            Ist[TempJ * Num].transform.position = Ist[TempJ * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        for (int i = 1 + (TempJ * Num); i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        TempJ++;
                    }
                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    // 根据具体数量进行目标操作
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Chains every item from the one before it, so Ist[0] keeps its position and the rest step
        // away from it.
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
    //以点为中心的目标操作，根据传入的是否动态操作bool进行区分
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        // Spreads items about their current positions by Objdistance along x or y, through iTween
        // when IsTween is set and at once otherwise; a single item stays where it is.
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
                        // Even counts split about a gap: four items at the origin, 2 apart, end at
                        // −3, −1, 1 and 3.
                        float DistancePlus = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - DistancePlus, "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    // World coordinates are written into localPosition, which
                                    // gives the intended layout while the parent sits at the
                                    // origin, as the InitGroup parents do.
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - DistancePlus, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                DistancePlus += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - DistancePlus, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - DistancePlus, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                DistancePlus += Objdistance;
                            }
                        }
                        float DistancePlus2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + DistancePlus2, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + DistancePlus2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                DistancePlus2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + DistancePlus2, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + DistancePlus2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                DistancePlus2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        // Odd counts keep the middle item, index Count / 2, in place and step the
                        // others out by whole spacings.
                        float DistancePlus = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - DistancePlus, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - DistancePlus, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            DistancePlus += Objdistance;
                        }
                        float DistancePlus2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + DistancePlus2, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + DistancePlus2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            DistancePlus2 += Objdistance;
                        }
                    }
                    break;
                // The same rules applied along y.
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)
                    {
                        return;
                    }
                    else if (Ist.Count % 2 == 0)
                    {
                        float DistancePlus = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - DistancePlus, "time", 1f, "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - DistancePlus, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                DistancePlus += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - DistancePlus, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - DistancePlus, Ist[i].transform.position.z);
                                }
                                DistancePlus += Objdistance;
                            }
                        }
                        float DistancePlus2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + DistancePlus2, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + DistancePlus2, Ist[Ist.Count / 2].transform.position.z);
                                }
                                DistancePlus2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + DistancePlus2, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + DistancePlus2, Ist[i].transform.position.z);
                                }
                                DistancePlus2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float DistancePlus = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - DistancePlus, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - DistancePlus, Ist[i].transform.position.z);
                            }
                            DistancePlus += Objdistance;
                        }
                        float DistancePlus2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + DistancePlus2, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + DistancePlus2, Ist[i].transform.position.z);
                            }
                            DistancePlus2 += Objdistance;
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

    // 连线函数
    //制造单个obj生成多个线，目标中可以含测插值
    private void SetLine(GameObject obj, List<GameObject> objList, float excursionObjX, float excursionObjY)
    {
        // Rebuilds one line per dot, from obj plus the given offsets to the dot's current
        // position; Update calls this every frame while a line flag is on.
        ClearLine();
        for (int i = 0; i < objList.Count; i++)
        {
            // The 0.4 x offset Update passes matches where InitMoveDot starts the dots, so each
            // line begins at zero length and grows as its dot moves.
            m_linePos[0] = new Vector2(obj.transform.position.x + excursionObjX, obj.transform.position.y + excursionObjY);
            m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y);
            m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = gameObject.transform;
            m_line.color = m_LineColor;
            m_line.Draw();
            m_listLines.Add(m_line);
        }
        // Puts the Vectrosity canvas, if one named VectorCanvas exists, into world space at
        // sorting order 10 on the Default layer so the lines sort among the sprites.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject tempObj = GameObject.Find("VectorCanvas");
            tempObj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            tempObj.GetComponent<Canvas>().sortingLayerName = "Default";
            tempObj.GetComponent<Canvas>().sortingOrder = 10;
        }
    }
    //制造obj和target list上带插值的连一一连线
    private void SetLine(List<GameObject> targetList, List<GameObject> objList, float excursionObjX, float excursionObjY, float excursionListX, float excursionListY)
    {
        // Pairs item i of targetList with item i of objList, so targetList needs at least as many
        // entries as objList.
        ClearLine();
        for (int i = 0; i < objList.Count; i++)
        {
            m_linePos[0] = new Vector2(targetList[i].transform.position.x + excursionObjX, targetList[i].transform.position.y + excursionObjY);
            m_linePos[1] = new Vector2(objList[i].transform.position.x + excursionListX, objList[i].transform.position.y + excursionListY);
            m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = gameObject.transform;
            m_line.color = m_LineColor;
            m_line.Draw();
            m_listLines.Add(m_line);
        }
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject tempObj = GameObject.Find("VectorCanvas");
            tempObj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            tempObj.GetComponent<Canvas>().sortingLayerName = "Default";
            tempObj.GetComponent<Canvas>().sortingOrder = 10;
        }
    }
    //连线重置
    private void ClearLine()
    {
        // Destroys the lines recorded in m_listLines and empties the list, so the next SetLine
        // starts with none.
        for (int i = 0; i < m_listLines.Count; i++)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }

    //重做本题
    private void RedoCurrentTest()
    {
        // Replays the current test: m_currentTest is unchanged, so NewTest rebuilds it from the
        // same per-test values.
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    //Ios平台下的鼠标事件
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Touch flow: touching a piece button previews the count and shows the confirm button, and
        // pressing confirm commits it; a denominator button commits on release only if the press
        // was not cancelled by sliding off it.
        switch (eventString)
        {
            case "enter":
                {
                    // Every piece is reset to white first, so sliding to a smaller count uncolours
                    // the extra ones.
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                        for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++)
                        {
                            m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = Color.white;
                        }
                        m_CurrentNumber = int.Parse(m_buttonName.name);
                        m_IsRefurbishNumber = true;
                        for (int i = 0; i < m_CurrentNumber; i++)
                        {
                            m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                        }
                        ChangeiOSConfirmButton(true);
                    }
                }
                break;

            case "exit":
                {
                    // Sliding off the held denominator button cancels the press and resets every
                    // button's rim, frame and marks.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick == m_buttonName)
                    {
                        m_IsSelectButtonClick = null;
                        for (int i = 0; i < m_SelectButtonIst.Count; i++)
                        {
                            m_SelectButtonIst[i].transform.Find("Rim").gameObject.SetActive(false);
                            m_SelectButtonIst[i].transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = Color.white;
                            for (int j = 0; j < m_SelectButtonIst[i].transform.Find("MarkSide").childCount; j++)
                            {
                                if (m_SelectButtonIst[i].transform.Find("MarkSide").GetChild(j).gameObject.activeSelf)
                                {
                                    m_SelectButtonIst[i].transform.Find("MarkSide").GetChild(j).GetComponent<SpriteRenderer>().color = Color.black;
                                }
                            }
                        }
                    }
                }
                break;

            case "down":
                {
                    // m_buttonName still holds the piece button touched last, since MouseActions
                    // does not overwrite it for the confirm button; pieces are taken out at 0.2 s
                    // and flown to the stack at 1 s.
                    if (sender == p_iOSConfirmButton)
                    {
                        for (int i = 0; i < m_CurrentNumber; i++)
                        {
                            m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                        }
                        m_duringAnimation = true;
                        // Stops the per-frame refresh so the panel keeps the confirmed count while
                        // it fades.
                        m_IsRefurbishNumber = false;
                        Invoke("HideUnnecessarySelectTarget", 0.2f);
                        Invoke("MoveSelectTarget", 1f);
                        ChangeiOSConfirmButton(false);
                    }
                    else if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        // Pressing only highlights the button; setting m_IsSelectButtonClick arms
                        // the commit on release.
                        m_SelectClickButton = sender;
                        m_IsSelectButtonClick = m_buttonName;
                        m_CurrentDenominator = int.Parse(m_buttonName.name);
                        m_IsRefurbishDenominator = true;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                        for (int i = 0; i < m_buttonName.transform.Find("MarkSide").childCount; i++)
                        {
                            if (m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf)
                            {
                                m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = m_LineColor;
                            }
                        }
                    }
                }
                break;

            case "up":
                {
                    // Commits only while a press is still armed: the buttons start fading at 0.2 s
                    // and the piece grid appears at 1 s.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick)
                    {
                        m_IsSelectButtonClick = null;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        for (int i = 0; i < m_buttonName.transform.Find("MarkSide").childCount; i++)
                        {
                            if (m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf)
                            {
                                m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
                            }
                        }
                        m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = new Color32(210, 210, 210, 255);
                        m_duringAnimation = true;
                        Invoke("HideSelectButton", 0.2f);
                        Invoke("ClickInitSelectNumerator", 1f);
                    }
                    else
                    {
                        // A release without an armed press hides the denominator preview.
                        m_IsRefurbishDenominator = false;
                        RefurbishDenominatorNumber(0);
                    }
                }
                break;
        }
    }

    // 鼠标事件
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Checked before the base handler, so while an animation runs the base handler is skipped
        // as well.
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }
        // Redo is handled here, before the status-bar return below.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Keeping the previous sender for the confirm button lets its handler act on the last
        // piece button.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }

        // Tablets go through the touch flow; other platforms hover to preview and press to commit.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    {
                        // Hovering a denominator button highlights its rim, frame and marks and
                        // previews its value on the number panel through Update.
                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                            m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                            for (int i = 0; i < m_buttonName.transform.Find("MarkSide").childCount; i++)
                            {
                                if (m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf)
                                {
                                    m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = m_LineColor;
                                }
                            }
                            m_CurrentDenominator = int.Parse(m_buttonName.name);
                            m_IsRefurbishDenominator = true;
                        }
                        // Hovering piece button N colours pieces 0 to N − 1; leaving a piece
                        // button resets them all to white.
                        if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                        {
                            m_CurrentNumber = int.Parse(m_buttonName.name);
                            for (int i = 0; i < m_CurrentNumber; i++)
                            {
                                m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                            }
                            m_IsRefurbishNumber = true;
                        }
                    }
                    break;

                case "exit":
                    {
                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                            m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = Color.white;
                            for (int i = 0; i < m_buttonName.transform.Find("MarkSide").childCount; i++)
                            {
                                if (m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf)
                                {
                                    m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
                                }
                            }
                            m_IsRefurbishDenominator = false;
                            RefurbishDenominatorNumber(0);
                        }
                        if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                        {
                            for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++)
                            {
                                m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = Color.white;
                            }
                            m_IsRefurbishNumber = false;
                            RefurbishNumber(0);
                        }
                    }
                    break;

                case "down":
                    {
                        // Pressing commits the denominator: the button greys, the buttons fade
                        // from 0.5 s and ClickInitSelectNumerator shows the piece grid at 1 s.
                        if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                            m_CurrentDenominator = int.Parse(m_buttonName.name);
                            for (int i = 0; i < m_buttonName.transform.Find("MarkSide").childCount; i++)
                            {
                                if (m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf)
                                {
                                    m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
                                }
                            }
                            m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = new Color32(210, 210, 210, 255);
                            m_duringAnimation = true;
                            Invoke("HideSelectButton", 0.5f);
                            Invoke("ClickInitSelectNumerator", 1f);
                        }
                        // Pressing commits the count: the panel is refreshed once directly, the
                        // pieces are taken out at 0.5 s and flown to the stack at 1 s.
                        if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                        {
                            m_CurrentNumber = int.Parse(m_buttonName.name);
                            for (int i = 0; i < m_CurrentNumber; i++)
                            {
                                m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                            }
                            m_duringAnimation = true;
                            RefurbishNumber(m_CurrentNumber);
                            Invoke("HideUnnecessarySelectTarget", 0.5f);
                            Invoke("MoveSelectTarget", 1f);
                        }
                    }
                    break;
            }
        }
    }

    //开始移动目标前设置
    private void Set_Start_MoveTarget(GameObject Obj, int AscendNum)
    {
        // Lifts a piece and its Top and Buttom parts in sorting order for a move; Obj must have
        // children named Top and Buttom.
        if (Obj.GetComponent<SpriteRenderer>())
        {
            Obj.GetComponent<SpriteRenderer>().sortingOrder += AscendNum;
        }
        if (Obj.transform.Find("Top").GetComponent<SpriteRenderer>())
        {
            Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder += AscendNum;
        }
        if (Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>())
        {
            Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder += AscendNum;
        }
    }

    //结束移动目标后设置
    private void Set_End_MoveTarget(GameObject Obj, int AscendNum)
    {
        // Undoes Set_Start_MoveTarget; callers pass the same amount, so the order returns to where
        // it was.
        if (Obj.GetComponent<SpriteRenderer>())
        {
            Obj.GetComponent<SpriteRenderer>().sortingOrder -= AscendNum;
        }
        if (Obj.transform.Find("Top").GetComponent<SpriteRenderer>())
        {
            Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder -= AscendNum;
        }
        if (Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>())
        {
            Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder -= AscendNum;
        }
    }

    //列表线点移动
    private void MoveLineDotList(List<GameObject> Ist, List<GameObject> targetIst, float OffsetX, float OffsetY, string MethodName)
    {
        // Every dot moves for 0.5 s after a 0.5 s delay to its target plus the offset, so all
        // arrive together; only the last dot's completion calls MethodName on this object, so an
        // empty list never continues the chain, and targetIst needs at least Ist.Count entries.
        float DelayDistance = 0;
        for (int i = 0; i < Ist.Count; i++)
        {
            DelayDistance = 0.5f;
            if (i == Ist.Count - 1)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x + OffsetX, targetIst[i].transform.position.y + OffsetY, 0), "time", 0.5f, "delay", DelayDistance, "easetype", iTween.EaseType.linear, "oncomplete", MethodName, "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x + OffsetX, targetIst[i].transform.position.y + OffsetY, 0), "time", 0.5f, "delay", DelayDistance, "easetype", iTween.EaseType.linear));
            }
        }
    }

    //目标池中列表目标移动到移动点
    private void MoveTargetList(List<GameObject> Ist, List<GameObject> targetIst)
    {
        // Staggers the pieces 0.1 s apart, each moving for 1 s, and lifts earlier ones higher:
        // three pieces start at 0.1, 0.2 and 0.3 s with orders raised by 15, 10 and 5. Each
        // arrival calls SetSelectTargetMoveAfter with its index.
        float TimeDistance = 0;
        for (int i = 0; i < Ist.Count; i++)
        {
            TimeDistance += 0.1f;
            Set_Start_MoveTarget(Ist[i], Ist.Count * 5 - i * 5);
            iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y, 0), "time", 1, "delay", TimeDistance, "easetype", iTween.EaseType.linear, "oncomplete", "SetSelectTargetMoveAfter", "oncompleteparams", i, "oncompletetarget", gameObject));
        }
    }

    //隐藏按钮组
    private void HideSelectButton()
    {
        // Fades each denominator button out and then switches it off through Hide.
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            iTween.ColorTo(m_SelectButtonIst[i], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_SelectButtonIst[i], "oncompletetarget", gameObject));
        }
    }

    //动态隐藏物体
    private void Hide(GameObject Obj)
    {
        // Completion target for fades that end by switching an object off.
        Obj.SetActive(false);
    }

    //点击后的按钮初始化
    private void ClickInitSelectNumerator()
    {
        // Builds the piece grid for the chosen denominator and fades it in; AllowClick runs when
        // the last button finishes, and the denominator preview stops updating.
        InitSelectTarget(m_CurrentDenominator);
        for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++)
        {
            if (i == m_InitSelectButtonTargetIst.Count - 1)
            {
                iTween.ColorFrom(m_InitSelectButtonTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "AllowClick", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.ColorFrom(m_InitSelectButtonTargetIst[i], iTween.Hash("a", 0, "time", 0.5f));
            }
            iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("ButtonTarget").gameObject, iTween.Hash("a", 0.3f, "time", 0));
            iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("MarkSide").gameObject, iTween.Hash("a", 0.3f, "time", 0));
        }
        m_IsRefurbishDenominator = false;
    }

    //按钮过程的可操作布尔
    private void AllowClick()
    {
        // Lets input through again once a fade-in has finished.
        m_duringAnimation = false;
    }

    // 隐藏不需要的选择框
    private void HideUnnecessarySelectTarget()
    {
        // The first m_CurrentNumber pieces move out of their buttons into m_TargetGroup before the
        // buttons fade and switch off, since switching off a button would also hide its children.
        for (int i = 0; i < m_CurrentNumber; i++)
        {
            m_InitSelectTargetIst.Add(m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").gameObject);
            m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").parent = m_TargetGroup.transform;
        }
        for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++)
        {
            iTween.ColorTo(m_InitSelectButtonTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_InitSelectButtonTargetIst[i], "oncompletetarget", gameObject));
        }
        // The stack frame fades in at the stack base while the number panel fades out.
        InitTargetFrame();
        iTween.ColorFrom(m_TargetFrame, iTween.Hash("a", 0, "time", 0.5f));
        m_TargetFrame.GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
        iTween.ColorTo(m_NumberPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_NumberPanel, "oncompletetarget", gameObject));
        m_IsRefurbishNumber = false;
        m_IsRefurbishDenominator = false;
    }

    // 移动目标
    private void MoveSelectTarget()
    {
        // Uses the height of the first picked piece as the stack spacing; m_CurrentNumber is at
        // least 1 because grid names start at 1.
        float Sizey = m_InitSelectTargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y;
        InitTargetPos(m_TargetPosIst, m_CurrentNumber, Sizey, m_SelectTargetMoveGoalDot.transform.position);
        MoveTargetList(m_InitSelectTargetIst, m_TargetPosIst);
    }

    // 移动目标后次序调换
    private void SetSelectTargetMoveAfter(int I)
    {
        // Restores a piece's sorting order once it lands. The last index has the longest delay and
        // all moves last 1 s, so its arrival is the last one and starts MoveFristText.
        Set_End_MoveTarget(m_InitSelectTargetIst[I], m_InitSelectTargetIst.Count * 5 - I * 5);
        if (I == m_InitSelectTargetIst.Count - 1)
        {
            MoveFristText();
        }
    }

    // 移动第一个数
    private void MoveFristText()
    {
        // All three texts move 2.3 units left at the same speed, from −5, −4 and −3 to −7.3, −6.3
        // and −5.3, so they finish together; the minuend's arrival starts the line sequence.
        iTween.MoveTo(m_FractionNumber, iTween.Hash("x", -7.3f, "speed", m_MinuendMoveSpeed, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Setline_FristInteger", "oncompletetarget", gameObject));
        iTween.MoveTo(m_SignText, iTween.Hash("x", -6.3f, "speed", m_MinuendMoveSpeed, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_SecondFractionNumber, iTween.Hash("x", -5.3f, "speed", m_MinuendMoveSpeed, "delay", 0.5f, "easetype", iTween.EaseType.linear));
    }

    // 根据第一个分数值初始化目标及动通目标
    private void InitFristTarget()
    {
        // Spawns the minuend's pies hidden at its goal dot: one whole pie per integer, stacked and
        // lifted 2 in sorting order, then integer × denominator + numerator slices stacked the
        // same way, and last a mark frame above them.
        if (m_IntegerTextNumbers[m_currentTest] > 0)
        {
            for (int i = 0; i < m_IntegerTextNumbers[m_currentTest]; i++)
            {
                InitTarget(ref m_Target, m_TargetGroup, 1);
                Set_Start_MoveTarget(m_Target, 2);
                m_Target.GetComponent<SpriteRenderer>().color = m_TargetColor;
                m_Target.transform.position = m_FristTargetGoalDot.transform.position;
                m_Target.SetActive(false);
                m_FristIntegerTargetIst.Add(m_Target);
            }
            ArrangeTarget(m_FristIntegerTargetIst, 0, m_Target.GetComponent<SpriteRenderer>().bounds.size.y, ArrangeType.OneRowRandomNumVertical);
        }
        // Example: 2 1/3 gives 2 whole pies and 7 slices, with slice 6 as the only numerator
        // target; the whole pies later fade out in Minudnd, leaving the slices.
        for (int i = 0; i < m_IntegerTextNumbers[m_currentTest] * m_DenominatorNumbers[m_currentTest] + m_NumeratorNumbers[m_currentTest]; i++)
        {
            InitTarget(ref m_Target, m_TargetGroup, m_DenominatorNumbers[m_currentTest]);
            m_Target.GetComponent<SpriteRenderer>().color = m_TargetColor;
            m_Target.transform.position = m_FristTargetGoalDot.transform.position;
            m_Target.SetActive(false);
            if (i >= m_IntegerTextNumbers[m_currentTest] * m_DenominatorNumbers[m_currentTest])
            {
                m_FristNumeratorTargetIst.Add(m_Target);
            }
            m_TargetIst.Add(m_Target);
        }
        ArrangeTarget(m_TargetIst, 0, m_Target.GetComponent<SpriteRenderer>().bounds.size.y, ArrangeType.OneRowRandomNumVertical);
        Vector3 TempPos;
        if (m_IntegerTextNumbers[m_currentTest] > 0)
        {
            // The mark frame sits 1.5 frame heights above the top whole pie, or half a frame
            // height above the goal dot when there is no whole part.
            TempPos = new Vector3(m_FristIntegerTargetIst[m_IntegerTextNumbers[m_currentTest] - 1].transform.position.x, m_FristIntegerTargetIst[m_IntegerTextNumbers[m_currentTest] - 1].transform.position.y + m_targetBorderY * 1.5f, 0);
        }
        else
        {
            TempPos = new Vector3(m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2, 0);
        }
        InitSelectButton(ref m_FristSelectTarget, m_DenominatorNumbers[m_currentTest], TempPos);
        m_FristSelectTarget.transform.parent = m_TargetGroup.transform;
        for (int i = 0; i < m_FristSelectTarget.transform.Find("MarkSide").childCount; i++)
        {
            if (m_FristSelectTarget.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf)
            {
                // Only active marks become denominator targets, so their count equals the
                // denominator.
                m_FristDenominatorTargetIst.Add(m_FristSelectTarget.transform.Find("MarkSide").GetChild(i).gameObject);
            }
        }
        // Starts a fade to alpha 0.3 and switches the frame off; ShowFristDenominatorTarget
        // switches it back on.
        iTween.ColorTo(m_FristSelectTarget, iTween.Hash("a", 0.3f, "time", 0.5f));
        m_FristSelectTarget.SetActive(false);
    }

    // 根据第二个分数值初始化目标及动通目标
    private void InitSecondTarget()
    {
        // Mirrors InitFristTarget for the subtrahend at its own goal dot, in the subtrahend colour
        // and over m_SecondDenominatorNumbers.
        if (m_SecondIntegerTextNumbers[m_currentTest] > 0)
        {
            for (int i = 0; i < m_SecondIntegerTextNumbers[m_currentTest]; i++)
            {
                InitTarget(ref m_Target, m_TargetGroup, 1);
                Set_Start_MoveTarget(m_Target, 2);
                m_Target.GetComponent<SpriteRenderer>().color = m_MinuTargetColor;
                m_Target.transform.position = m_SecondTargetGoalDot.transform.position;
                m_Target.SetActive(false);
                m_SecondIntegerTargetIst.Add(m_Target);
            }
            ArrangeTarget(m_SecondIntegerTargetIst, 0, m_Target.GetComponent<SpriteRenderer>().bounds.size.y, ArrangeType.OneRowRandomNumVertical);
        }
        for (int i = 0; i < m_SecondIntegerTextNumbers[m_currentTest] * m_SecondDenominatorNumbers[m_currentTest] + m_SecondNumeratorNumbers[m_currentTest]; i++)
        {
            InitTarget(ref m_Target, m_TargetGroup, m_SecondDenominatorNumbers[m_currentTest]);
            m_Target.GetComponent<SpriteRenderer>().color = m_MinuTargetColor;
            m_Target.transform.position = m_SecondTargetGoalDot.transform.position;
            m_Target.SetActive(false);
            if (i >= m_SecondIntegerTextNumbers[m_currentTest] * m_SecondDenominatorNumbers[m_currentTest])
            {
                m_SecondNumeratorTargetIst.Add(m_Target);
            }
            m_SecondTargetIst.Add(m_Target);
        }
        ArrangeTarget(m_SecondTargetIst, 0, m_Target.GetComponent<SpriteRenderer>().bounds.size.y, ArrangeType.OneRowRandomNumVertical);
        Vector3 TempPos;
        if (m_SecondIntegerTextNumbers[m_currentTest] > 0)
        {
            TempPos = new Vector3(m_SecondIntegerTargetIst[m_SecondIntegerTextNumbers[m_currentTest] - 1].transform.position.x, m_SecondIntegerTargetIst[m_SecondIntegerTextNumbers[m_currentTest] - 1].transform.position.y + m_targetBorderY * 1.5f, 0);
        }
        else
        {
            TempPos = new Vector3(m_SecondTargetGoalDot.transform.position.x, m_SecondTargetGoalDot.transform.position.y + m_targetBorderY / 2, 0);
        }
        // The mark frame and the pointer dots both use the subtrahend's denominator, which is
        // halved at level 2.
        InitSelectButton(ref m_SecondSelectTarget, m_SecondDenominatorNumbers[m_currentTest], TempPos);
        m_SecondSelectTarget.transform.parent = m_TargetGroup.transform;
        for (int i = 0; i < m_SecondSelectTarget.transform.Find("MarkSide").childCount; i++)
        {
            if (m_SecondSelectTarget.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf)
            {
                m_SecondDenominatorTargetIst.Add(m_SecondSelectTarget.transform.Find("MarkSide").GetChild(i).gameObject);
            }
        }
        iTween.ColorTo(m_SecondSelectTarget, iTween.Hash("a", 0.3f, "time", 0.5f));
        m_SecondSelectTarget.SetActive(false);
    }

    // 分数值指向
    private void Setline_FristInteger()
    {
        InitFristTarget();

        if (m_IntegerTextNumbers[m_currentTest] > 0)
        {
            m_IsFristIntegerLine = true;
            m_FractionNumber.transform.Find("IntegerText").transform.GetComponent<TextMesh>().color = m_LineColor;
            InitMoveDot(m_FristIntegerMoveDotIst, m_IntegerTextNumbers[m_currentTest], new Vector3(m_FractionNumber.transform.Find("IntegerText").transform.position.x + 0.4f, m_FractionNumber.transform.Find("IntegerText").transform.position.y, 0));
            MoveLineDotList(m_FristIntegerMoveDotIst, m_FristIntegerTargetIst, 0, m_targetBorderY / 2, "ShowFristIntegerTarget");
        }
        else
        {
            // No whole part: go straight to the denominator step without an integer line.
            Setline_FristDenominator();
        }
    }

    // 整数线指向目标显示
    private void ShowFristIntegerTarget()
    {
        for (int i = 0; i < m_FristIntegerTargetIst.Count; i++)
        {
            m_FristIntegerTargetIst[i].SetActive(true);
            iTween.ColorFrom(m_FristIntegerTargetIst[i], iTween.Hash("a", 0, "time", 0.5f));
        }
        Invoke("HideFristIntegerLine", 0.5f);
        // A zero count would spawn no dots, and MoveLineDotList would then never call back, so a
        // zero numerator skips the denominator and numerator steps and moves on to the subtrahend.
        if (m_NumeratorNumbers[m_currentTest] > 0)
        {
            Invoke("Setline_FristDenominator", 1f);
        }
        else
        {
            Invoke("Setline_SecondInteger", 1f);
        }
    }

    // 整数线指向目标隐藏
    private void HideFristIntegerLine()
    {
        m_FractionNumber.transform.Find("IntegerText").transform.GetComponent<TextMesh>().color = m_BlackInitialColor;
        m_IsFristIntegerLine = false;
        ClearLine();
    }

    // 分母线指向目标显示
    private void Setline_FristDenominator()
    {
        // The denominator dots land lifted by half a mark's spacing, which is the frame height
        // divided by the denominator.
        m_IsFristDenominatorLine = true;
        m_FractionNumber.transform.Find("Fraction/DenominatorText").transform.GetComponent<TextMesh>().color = m_LineColor;
        InitMoveDot(m_FristDenominatorMoveDotIst, m_DenominatorNumbers[m_currentTest], new Vector3(m_FractionNumber.transform.Find("Fraction/DenominatorText").transform.position.x + 0.4f, m_FractionNumber.transform.Find("Fraction/DenominatorText").transform.position.y, 0));
        MoveLineDotList(m_FristDenominatorMoveDotIst, m_FristDenominatorTargetIst, 0, m_targetBorderY / m_DenominatorNumbers[m_currentTest] / 2, "ShowFristDenominatorTarget");
    }

    // 分母线指向目标显示
    private void ShowFristDenominatorTarget()
    {
        // Shows the mark frame the denominator dots pointed to.
        m_FristSelectTarget.SetActive(true);
        Invoke("HideFristDenominatorLine", 0.5f);
        Invoke("Setline_FristNumerator", 1f);
    }

    // 分母线指向目标显示
    private void HideFristDenominatorLine()
    {
        m_FractionNumber.transform.Find("Fraction/DenominatorText").transform.GetComponent<TextMesh>().color = m_BlackInitialColor;
        m_IsFristDenominatorLine = false;
        ClearLine();
    }

    // 分子线指向
    private void Setline_FristNumerator()
    {
        // The numerator dots fly only to the numerator slices at the top of the stack.
        m_IsFristNumeratorLine = true;
        m_FractionNumber.transform.Find("Fraction/NumeratorText").transform.GetComponent<TextMesh>().color = m_LineColor;
        InitMoveDot(m_FristNumeratorMoveDotIst, m_NumeratorNumbers[m_currentTest], new Vector3(m_FractionNumber.transform.Find("Fraction/NumeratorText").transform.position.x + 0.4f, m_FractionNumber.transform.Find("Fraction/NumeratorText").transform.position.y, 0));
        MoveLineDotList(m_FristNumeratorMoveDotIst, m_FristNumeratorTargetIst, 0, m_targetBorderY / m_DenominatorNumbers[m_currentTest] / 2, "ShowFristNumeratorTarget");
    }

    // 自由线指向目标显示
    private void ShowFristNumeratorTarget()
    {
        // All minuend slices appear only now, including those that make up the whole pies.
        for (int i = 0; i < m_TargetIst.Count; i++)
        {
            m_TargetIst[i].SetActive(true);
            iTween.ColorFrom(m_TargetIst[i], iTween.Hash("a", 0, "time", 0.5f));
        }
        Invoke("HideFristNumeratorLine", 0.5f);
        Invoke("Setline_SecondInteger", 1f);
    }

    // 自由线指向目标隐藏
    private void HideFristNumeratorLine()
    {
        m_FractionNumber.transform.Find("Fraction/NumeratorText").transform.GetComponent<TextMesh>().color = m_BlackInitialColor;
        m_IsFristNumeratorLine = false;
        ClearLine();
    }

    // 第二个数整数线指向
    private void Setline_SecondInteger()
    {
        // The subtrahend's pieces are built only when its first line step starts.
        InitSecondTarget();

        if (m_SecondIntegerTextNumbers[m_currentTest] > 0)
        {
            m_IsSecondIntegerLine = true;
            m_SecondFractionNumber.transform.Find("IntegerText").transform.GetComponent<TextMesh>().color = m_LineColor;
            // The minus sign is coloured along with each subtrahend digit and reset with it.
            m_SignText.GetComponent<TextMesh>().color = m_LineColor;
            InitMoveDot(m_SecondIntegerMoveDotIst, m_SecondIntegerTextNumbers[m_currentTest], new Vector3(m_SecondFractionNumber.transform.Find("IntegerText").transform.position.x + 0.4f, m_SecondFractionNumber.transform.Find("IntegerText").transform.position.y, 0));
            MoveLineDotList(m_SecondIntegerMoveDotIst, m_SecondIntegerTargetIst, 0, m_targetBorderY / 2, "ShowSecondIntegerTarget");
        }
        else
        {
            Setline_SecondDenominator();
        }
    }

    // 第二个数整数线指向目标显示
    private void ShowSecondIntegerTarget()
    {
        for (int i = 0; i < m_SecondIntegerTargetIst.Count; i++)
        {
            m_SecondIntegerTargetIst[i].SetActive(true);
            iTween.ColorFrom(m_SecondIntegerTargetIst[i], iTween.Hash("a", 0, "time", 0.5f));
        }
        Invoke("HideSecondIntegerLine", 0.5f);
        // The same zero rule as ShowFristIntegerTarget: with no subtrahend numerator the remaining
        // steps are skipped for TextEndMove.
        if (m_SecondNumeratorNumbers[m_currentTest] > 0)
        {
            Invoke("Setline_SecondDenominator", 1f);
        }
        else
        {
            Invoke("TextEndMove", 1f);
        }
    }

    // 第二个数整数线指向目标隐藏
    private void HideSecondIntegerLine()
    {
        m_SecondFractionNumber.transform.Find("IntegerText").transform.GetComponent<TextMesh>().color = m_BlackInitialColor;
        m_SignText.GetComponent<TextMesh>().color = m_BlackInitialColor;
        m_IsSecondIntegerLine = false;
        ClearLine();
    }

    // 分母线指向目标显示
    private void Setline_SecondDenominator()
    {
        m_IsSecondDenominatorLine = true;
        m_SecondFractionNumber.transform.Find("Fraction/DenominatorText").transform.GetComponent<TextMesh>().color = m_LineColor;
        m_SignText.GetComponent<TextMesh>().color = m_LineColor;
        InitMoveDot(m_SecondDenominatorMoveDotIst, m_SecondDenominatorNumbers[m_currentTest], new Vector3(m_SecondFractionNumber.transform.Find("Fraction/DenominatorText").transform.position.x + 0.4f, m_SecondFractionNumber.transform.Find("Fraction/DenominatorText").transform.position.y, 0));
        MoveLineDotList(m_SecondDenominatorMoveDotIst, m_SecondDenominatorTargetIst, 0, m_targetBorderY / m_SecondDenominatorNumbers[m_currentTest] / 2, "ShowSecondDenominatorTarget");
    }

    // 分母线指向目标显示
    private void ShowSecondDenominatorTarget()
    {
        m_SecondSelectTarget.SetActive(true);
        Invoke("HideSecondDenominatorLine", 0.5f);
        Invoke("Setline_SecondNumerator", 1f);
    }

    // 分母线指向目标显示
    private void HideSecondDenominatorLine()
    {
        m_SecondFractionNumber.transform.Find("Fraction/DenominatorText").transform.GetComponent<TextMesh>().color = m_BlackInitialColor;
        m_SignText.GetComponent<TextMesh>().color = m_BlackInitialColor;
        m_IsSecondDenominatorLine = false;
        ClearLine();
    }

    // 分子线指向
    private void Setline_SecondNumerator()
    {
        m_IsSecondNumeratorLine = true;
        m_SecondFractionNumber.transform.Find("Fraction/NumeratorText").transform.GetComponent<TextMesh>().color = m_LineColor;
        m_SignText.GetComponent<TextMesh>().color = m_LineColor;
        InitMoveDot(m_SecondNumeratorMoveDotIst, m_SecondNumeratorNumbers[m_currentTest], new Vector3(m_SecondFractionNumber.transform.Find("Fraction/NumeratorText").transform.position.x + 0.4f, m_SecondFractionNumber.transform.Find("Fraction/NumeratorText").transform.position.y, 0));
        MoveLineDotList(m_SecondNumeratorMoveDotIst, m_SecondNumeratorTargetIst, 0, m_targetBorderY / m_SecondDenominatorNumbers[m_currentTest] / 2, "ShowSecondNumeratorTarget");
    }


    // 第二个数分子自由线指向目标显示
    private void ShowSecondNumeratorTarget()
    {
        for (int i = 0; i < m_SecondTargetIst.Count; i++)
        {
            m_SecondTargetIst[i].SetActive(true);
            iTween.ColorFrom(m_SecondTargetIst[i], iTween.Hash("a", 0, "time", 0.5f));
        }
        Invoke("HideSecondNumeratorLine", 0.5f);
        Invoke("TextEndMove", 1f);
    }

    // 分子自由线指向目标隐藏
    private void HideSecondNumeratorLine()
    {
        m_SecondFractionNumber.transform.Find("Fraction/NumeratorText").transform.GetComponent<TextMesh>().color = m_BlackInitialColor;
        m_SignText.GetComponent<TextMesh>().color = m_BlackInitialColor;
        m_IsSecondNumeratorLine = false;
        ClearLine();
    }

    // 分数值点箭头移动
    private void TextEndMove()
    {
        // Hides both mark frames and the stack frame, then lifts all three texts to y = 4 over 1 s
        // after a 0.5 s delay; the minuend's arrival starts the subtraction.
        m_FristSelectTarget.SetActive(false);
        m_SecondSelectTarget.SetActive(false);
        m_TargetFrame.SetActive(false);
        iTween.MoveTo(m_FractionNumber, iTween.Hash("y", 4f, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Minudnd", "oncompletetarget", gameObject));
        iTween.MoveTo(m_SignText, iTween.Hash("y", 4f, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_SecondFractionNumber, iTween.Hash("y", 4f, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
    }

    // 计算差值函数
    private void Minudnd()
    {
        // Shows every slice of both numbers and fades out the minuend's whole pies, leaving the
        // minuend as slices only; the subtrahend's whole pies stay and travel with its slices.
        for (int i = 0; i < m_TargetIst.Count; i++)
        {
            m_TargetIst[i].SetActive(true);
        }
        for (int i = 0; i < m_SecondTargetIst.Count; i++)
        {
            m_SecondTargetIst[i].SetActive(true);
        }
        for (int i = 0; i < m_FristIntegerTargetIst.Count; i++)
        {
            iTween.ColorTo(m_FristIntegerTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_FristIntegerTargetIst[i], "oncompletetarget", gameObject));
        }

        for (int i = 0; i < m_SecondTargetIst.Count; i++)
        {
            if (i == m_SecondTargetIst.Count - 1)
            {
                // Every subtrahend piece slides to one frame width right of the minuend column;
                // the last slice's arrival starts TwoMove.
                iTween.MoveTo(m_SecondTargetIst[i], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x + m_targetBorderX, "speed", m_MinuendMoveSpeed, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "TwoMove", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_SecondTargetIst[i], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x + m_targetBorderX, "speed", m_MinuendMoveSpeed, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
        for (int i = 0; i < m_SecondIntegerTargetIst.Count; i++)
        {
            iTween.MoveTo(m_SecondIntegerTargetIst[i], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x + m_targetBorderX, "speed", m_MinuendMoveSpeed, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }

    // 计算差值函数
    private void TwoMove()
    {
        // Subtrahend pieces cross to one frame width left of the minuend column, and the bottom
        // SecondRandom × m_IsMultiple minuend slices follow to two widths left.
        for (int i = 0; i < m_SecondTargetIst.Count; i++)
        {
            iTween.MoveTo(m_SecondTargetIst[i], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x - m_targetBorderX, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
        }
        for (int i = 0; i < m_SecondIntegerTargetIst.Count; i++)
        {
            iTween.MoveTo(m_SecondIntegerTargetIst[i], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x - m_targetBorderX, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
        }
        // Example at level 2: three thirds against sixths take 3 × 2 = 6 minuend slices.
        for (int i = 0; i < m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]; i++)
        {
            if (i == m_SecondTargetIst.Count * m_IsMultiple[m_currentTest] - 1)
            {
                iTween.MoveTo(m_TargetIst[i], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x - m_targetBorderX * 2, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear, "oncomplete", "ThreeMove", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetIst[i], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x - m_targetBorderX * 2, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
            }
        }
    }

    // 计算差值函数
    private void ThreeMove()
    {
        // Reset before the two completions below, which MoveEnd counts.
        EndIvoke = 0;
        for (int i = 0; i < m_SecondTargetIst.Count; i++)
        {
            // Both groups slide towards x = −8, the taken slices one frame width further left.
            iTween.MoveTo(m_SecondTargetIst[i], iTween.Hash("x", -8f - m_targetBorderX, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
        }
        for (int i = 0; i < m_SecondIntegerTargetIst.Count; i++)
        {
            iTween.MoveTo(m_SecondIntegerTargetIst[i], iTween.Hash("x", -8f - m_targetBorderX, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
        }
        for (int i = 0; i < m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]; i++)
        {
            if (i == m_SecondTargetIst.Count * m_IsMultiple[m_currentTest] - 1)
            {
                iTween.MoveTo(m_TargetIst[i], iTween.Hash("x", -8f - m_targetBorderX * 2, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear, "oncomplete", "MoveEnd", "oncompleteparams", 1, "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetIst[i], iTween.Hash("x", -8f - m_targetBorderX * 2, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
            }
        }
        // The minuend slices left behind drop to close the gap, stacking from the goal dot upward.
        for (int i = m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]; i < m_TargetIst.Count; i++)
        {
            if (i == m_TargetIst.Count - 1)
            {
                // Example: with 7 slices and 4 taken, slices 4, 5 and 6 drop to 0, 1 and 2 slice
                // heights above the goal dot.
                iTween.MoveTo(m_TargetIst[i], iTween.Hash("y", m_FristTargetGoalDot.transform.position.y + (i - m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]) * m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear, "oncomplete", "MoveEnd", "oncompleteparams", 1, "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetIst[i], iTween.Hash("y", m_FristTargetGoalDot.transform.position.y + (i - m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]) * m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
            }
        }
    }

    // 目标移动结束操作
    private void MoveEnd(int I)
    {
        // ThreeMove raises two callbacks, one for the last taken slice and one for the last
        // remaining slice; both groups are non-empty, so JudgeResult is scheduled once, 0.5 s
        // after the second.
        EndIvoke += I;
        if (EndIvoke == 2)
        {
            Invoke("JudgeResult", 0.5f);
        }
    }

    // 结果判断
    private void JudgeResult()
    {
        // Fades the texts to alpha 0.3, then decides correctness by comparing the remaining slices
        // with the pick as fractions.
        int Denominator = 0;
        if (m_IsMultiple[m_currentTest] == 1)
        {
            Denominator = m_CurrentDenominator;
        }
        else if (m_IsMultiple[m_currentTest] == 2)
        {
            Denominator = m_DenominatorNumbers[m_currentTest];
        }
        iTween.ColorTo(m_FractionNumber, iTween.Hash("a", 0.3f, "time", 0.5f));
        iTween.ColorTo(m_SignText, iTween.Hash("a", 0.3f, "time", 0.5f));
        iTween.ColorTo(m_SecondFractionNumber, iTween.Hash("a", 0.3f, "time", 0.5f));
        // Cross-multiplied: (minuend − subtrahend × m_IsMultiple) / test denominator must equal
        // picked count / working denominator. With 2 1/3 − 1 1/3, 3 thirds remain; picking 2 at
        // denominator 2 gives 3 × 2 = 2 × 3, so any equal fraction passes.
        if ((FristRandom[m_currentTest] - SecondRandom[m_currentTest] * m_IsMultiple[m_currentTest]) * Denominator == m_CurrentNumber * m_DenominatorNumbers[m_currentTest])
        {
            m_currentTestIsCorrect = true;
        }
        else
        {
            m_currentTestIsCorrect = false;
        }
        ShowFloor();
    }

    // 显示地板，左右地板分别升至差值与所选结果的高度
    private void ShowFloor()
    {
        // Heights of the two stacks: remaining slices times one slice height on the left, picked
        // pieces times one piece height on the right.
        float Sizey = m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y * (m_TargetIst.Count - m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]);
        float Sizey2 = m_InitSelectTargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y * m_InitSelectTargetIst.Count;

        m_FloorLeft.transform.position = new Vector3(m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y, 0);
        m_FloorRight.transform.position = new Vector3(m_SelectTargetMoveGoalDot.transform.position.x, m_SelectTargetMoveGoalDot.transform.position.y, 0);

        // Both halves rise at the same speed, so the taller rise ends last and carries the
        // InvokeFinish callback; on a tie the right half carries it.
        if (Sizey > Sizey2)
        {
            iTween.MoveBy(m_FloorLeft, iTween.Hash("y", Sizey, "speed", 2, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
            iTween.MoveBy(m_FloorRight, iTween.Hash("y", Sizey2, "speed", 2, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.MoveBy(m_FloorLeft, iTween.Hash("y", Sizey, "speed", 2, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.MoveBy(m_FloorRight, iTween.Hash("y", Sizey2, "speed", 2, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
        }
        // The floor fades in from transparent while its halves rise.
        m_Floor.SetActive(true);
        iTween.ColorFrom(m_Floor, iTween.Hash("a", 0, "time", 0.5));
    }

    // 调用完成调用函数
    private void InvokeFinish()
    {
        // Stands the still hidden player at x = −8 on top of the left floor, sunk 0.05 into it.
        p_player.transform.position = new Vector3(-8f, m_FloorLeft.GetComponent<SpriteRenderer>().bounds.max.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.05f, 0);
        Invoke("Finish", 0.5f);
    }

    // 完成后操作
    private void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            // Only a correct answer advances the test; after the third correct one the status bar
            // gets 3/7 ≈ 0.43.
            m_currentTest += 1;
            //更新可操作数据
            float percent = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percent);
        }
        else
        {
            // A wrong answer keeps m_currentTest, so a rebuild repeats this problem, and shows the
            // beacon placed by FailedEffect.
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    //失败后的处理
    private void FailedEffect()
    {
        // Puts the failure beacon just right of the centre.
        p_beaconMiddle.transform.position = new Vector3(0.5f, 0, 0);
    }

    //清除所有目标，完成刷新做准备
    private void ClearALLTarget()
    {
        // Tears down one test: destroying the InitGroup parents removes everything spawned under
        // them, including both fraction texts and the sign; the stack frame, number panel and
        // floor have no group and are destroyed directly.
        if (m_SelectButtonGroup != null)
        {
            Destroy(m_SelectButtonGroup);
        }
        if (m_SelectTargetGroup != null)
        {
            Destroy(m_SelectTargetGroup);
        }
        if (m_TargetGroup != null)
        {
            Destroy(m_TargetGroup);
        }
        if (m_MovePosGroup != null)
        {
            Destroy(m_MovePosGroup);
        }
        if (m_NumberGroup != null)
        {
            Destroy(m_NumberGroup);
        }
        if (m_Floor != null)
        {
            Destroy(m_Floor);
        }
        if (m_FractionNumber != null)
        {
            Destroy(m_FractionNumber);
        }
        if (m_TargetFrame != null)
        {
            Destroy(m_TargetFrame);
        }
        if (m_SignText != null)
        {
            Destroy(m_SignText);
        }
        if (m_NumberPanel != null)
        {
            Destroy(m_NumberPanel);
        }
        // The Init methods append to these lists, so they are emptied before the next build, or
        // counts and indices would include the destroyed objects.
        m_SelectButtonIst.Clear();
        m_InitSelectButtonTargetIst.Clear();
        m_InitSelectTargetIst.Clear();
        m_TargetIst.Clear();
        m_TargetPosIst.Clear();
        m_FristIntegerMoveDotIst.Clear();
        m_FristDenominatorMoveDotIst.Clear();
        m_FristNumeratorMoveDotIst.Clear();
        m_FristIntegerTargetIst.Clear();
        m_FristNumeratorTargetIst.Clear();
        m_FristDenominatorTargetIst.Clear();
        m_SecondTargetIst.Clear();
        m_SecondIntegerMoveDotIst.Clear();
        m_SecondDenominatorMoveDotIst.Clear();
        m_SecondNumeratorMoveDotIst.Clear();
        m_SecondIntegerTargetIst.Clear();
        m_SecondNumeratorTargetIst.Clear();
        m_SecondDenominatorTargetIst.Clear();
    }

    // 新题
    protected override void NewTest()
    {
        // Rebuilds the test at m_currentTest from scratch: clears the previous one, lets input
        // through and turns off the minuend's line flags before BuildSectionUI.
        ClearALLTarget();
        m_duringAnimation = false;
        m_IsFristIntegerLine = false;
        m_IsFristDenominatorLine = false;
        m_IsFristNumeratorLine = false;
        BuildSectionUI();
    }
}
