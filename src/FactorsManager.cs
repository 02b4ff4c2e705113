/*
 * Runs a number-finding game in Unity. For each of four tests it picks a target number and
 * scatters gift boxes labelled with correct and wrong candidates, then checks a pick by animating
 * bricks into rows to see whether they divide evenly. InitGameVariables precomputes every test's
 * numbers, labels and box positions, and BuildSectionUI builds the scene for m_currentTest. A pick
 * starts a chain of Invoke and iTween oncomplete callbacks, found by method name, from
 * MoveBaseText to JudgeResult and on to FinishState. Meanwhile m_duringAnimation blocks input and
 * Update redraws the guide lines. FinishState either reopens the boxes for another pick or ends
 * the test through Finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Section logic built on SectionManager: it uses the base's p_ members and overrides its load,
/// init, build, mouse and NewTest hooks. Most steps after a pick are reached only through string
/// method names in Invoke and in iTween's oncomplete. Renaming such a method therefore breaks the
/// animation chain without any compile error.
/// </summary>
public class FactorsManager : SectionManager {
    
    
    //枚举变量
    private enum LevelState {
        /// <summary>
        /// None means no test is running: InitState treats it as the cue for the opening animation,
        /// and NewTest and the end of FinishState reset to it. Play means more picks are expected.
        /// Finish means the next FinishState ends the test.
        /// </summary>
        None,
        Play, // 游戏的进行时
        Finish // 游戏的完成时
    }
    /// <summary>
    /// m_LevelState is the current phase. m_NextLevelState is where FinishState goes after the
    /// current pick's animation; it becomes Finish once enough picks have been made, or at once on
    /// a wrong pick.
    /// </summary>
    private LevelState m_LevelState;
    private LevelState m_NextLevelState;

    /// <summary>
    /// The last object that sent a mouse event, other than the confirm button. The handlers read
    /// its "Rim" and "Text" children, so they act on it only after checking that its parent is the
    /// gift box group.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// Parsed from the box's TextMesh with int.Parse, so box labels must stay plain integers.
    /// </summary>
    private int m_CurrentButtonNum;//纪录当前点击的数字
    /// <summary>
    /// Tablet only: the box that received "down" and has been neither released nor left. Only while
    /// this is set does "up" count as a pick.
    /// </summary>
    private GameObject m_IsClickButton;

    /// <summary>
    /// Serves as the length of every per-test array and as the denominator of the progress passed
    /// on success, e.g. 1/4 = 0.25 after the first passed test.
    /// </summary>
    private int m_maxTest = 4;//最大关卡数
    private int m_currentLevel;//跳转场景的级别
    /// <summary>
    /// Index into every per-test array; only Finish advances it, and only after a correct result.
    /// </summary>
    private int m_currentTest;//当前关卡数
    /// <summary>
    /// Set by JudgeResult from divisibility and cleared by a redo. Finish reads it to choose
    /// between progress and failure.
    /// </summary>
    private bool m_currentTestIsCorrect;//当前关卡是否正确标志
    /// <summary>
    /// While true, MouseActions ignores all input. Every pick sets it, and only Open, the Play
    /// branch of FinishState and NewTest clear it.
    /// </summary>
    private bool m_duringAnimation;//动画是否进行
    /// <summary>
    /// Both constants feed SetRightFactor and InitFactorErrorNumIstbers. Candidate factors start
    /// above TargetNum/15 and stop at 15, so a factor is at most 15 and its partner
    /// TargetNum/factor is below 15.
    /// </summary>
    private int m_FactorMinIndex = 15;//因数的起始值
    private int m_FactorRange = 15;//因数的范围

    /// <summary>
    /// Also used as a length: divided by 100 it gives the 0.6 spacing between numbers in the
    /// end-of-round texts.
    /// </summary>
    private int m_CurrentTextFontSize = 60;//纪录当前文本的字体大小
    /// <summary>
    /// Extra width for a two-digit number; half of it, 0.165, is added to spacings when a number is
    /// 10 or more.
    /// </summary>
    private float m_NumberTextOffset = 0.33f;//数字文本偏移值
    private bool m_IsAccord;//判定是否符合要求
    /// <summary>
    /// RandomTarget draws box centres with Random.Range over these pairs, x between -7 and 7 and y
    /// between -2.5 and 2.
    /// </summary>
    private Vector2 m_ShoesPosX = new Vector2(-7, 7);//X轴动态对象生成的位置范围
    private Vector2 m_ShoesPosY = new Vector2(-2.5f, 2);//Y轴动态对象生成的位置范围
    /// <summary>
    /// Scratch values for RandomTarget's current candidate; they mean nothing outside that method.
    /// </summary>
    private float m_positionXTemp;//当前X轴生成的随机数
    private float m_positionYTemp;//当前Y轴生成的随机数
    /// <summary>
    /// Width and height of one brick at scale 1, read from the target prefab in InitBackGround.
    /// Every layout spacing multiplies them by m_targetScale.
    /// </summary>
    private float m_targetBorderX;//数组_Pre的X轴边界
    private float m_targetBorderY;//数组_Pre的Y轴边界
    /// <summary>
    /// Shrink factor for the bricks, bases and rims of the current pick. NewTestDte resets it to 1
    /// and only ChangeScale lowers it.
    /// </summary>
    private float m_targetScale = 1;//数组的大小
    private float TempScale;//临时的Scale
    /// <summary>
    /// Picks made in the current test. InitState compares it with m_RightTimes to decide when the
    /// next result ends the test.
    /// </summary>
    private int m_CurrentTimes;//当前生成的次数
    /// <summary>
    /// Bricks per row of the final grid (the rank) and total brick count for the current pick. In
    /// factor tests the rank is the picked number and the total is the tested number.
    /// </summary>
    private int m_CurrentRankNumbers;//排的数量
    private int m_CurrentTargetNumbers;//总数量
    /// <summary>
    /// Bricks per row in the staging layout where the bricks first appear. A value of 0 means it
    /// has not been computed yet for this pick.
    /// </summary>
    private int m_InitTargetRankNumbers;//最上排的数量

    /// <summary>
    /// Texts that travel from the pick to the grid. The rank text leads the lines to the bases and
    /// the target text leads the lines to the bricks.
    /// </summary>
    private GameObject m_CurrentRankTextTarget;//保存当前文本底座的对象
    private GameObject m_CurrentTargetTextTarget;//保存当前底文本对象
    private GameObject TempCurrentText;//临时记录
    private GameObject m_EndTargetText_High;//高文本
    private GameObject m_EndTargetText_Wight;//宽文本
    private GameObject m_EndTargetText_Sign;//‘X’

    /// <summary>
    /// InitGameVariables fills every slot with 1.
    /// </summary>
    private int[] m_LevelType;//关卡题型(1因数，0倍数)
    private int[] m_MultipleNumbers;//倍数题型的基础数字
    private int[] m_FactorNumbers;//因数题型的基础数字
    /// <summary>
    /// For factor tests this also bounds how many picks a test takes before it ends.
    /// </summary>
    private int[] m_RightTimes;//按钮中生成正确数字的个数(答案对应的次数)
    private int[] m_ErrorTimes;//按钮中生成错误数字的个数（即不是题中的答案）
    /// <summary>
    /// Each array holds one list per test, built once in InitGameVariables and indexed by
    /// m_currentTest afterwards.
    /// </summary>
    private List<int>[] m_RightNumIstbers;//正确的数字列表
    private List<int>[] m_ErrorNumbers;//错误的数字列表
    /// <summary>
    /// Box centres per test, in the same order as m_ButtonText, so label i goes to position i.
    /// </summary>
    private List<Vector3>[] m_TargetRandomPos;//按钮的随机坐标数组
    /// <summary>
    /// Correct numbers come first, then wrong ones; the random positions hide that order on screen.
    /// </summary>
    private List<int>[] m_ButtonText;//按钮上显示的文本
    /// <summary>
    /// Per test slot, the divisors of that test's number inside SetRightFactor's window; the
    /// correct labels are drawn from here.
    /// </summary>
    private List<int>[] m_TempFactorIst;//保存当前因数的因数列表
    /// <summary>
    /// Distinct base numbers in test order, built once; m_MultipleNumbers and m_FactorNumbers copy
    /// them slot by slot.
    /// </summary>
    private List<int> m_MultipleSort = new List<int>();//保存各个关卡中各个倍数
    private List<int> m_FactorSort = new List<int>();//保存各个关卡中各个因数
    private List<int> m_ArrageSort = new List<int>();//临时数组

    private GameObject m_GroundPrefab;//地板的来源
    private GameObject m_FunctionGotPrefab;//功能点的来源
    private GameObject m_TextPerfab;//字体的来源
    private GameObject m_IndicatePanelPrefab;//提示牌的来源
    private GameObject m_GiftBoxPrefab;//礼物盒的来源
    private GameObject m_LengthOfSidePrefab;//显示长宽的砖块
    private GameObject m_BasePrefab;//底砖块的来源
    private GameObject m_TargetPrefab;//目标砖块的来源
    private GameObject m_TargetPosPrefab;//目标砖块的坐标点
    private GameObject m_TargetRimPrefab;//目标动画砖块的来源
    private GameObject m_BlackCanvasPrefab;//黑幕的来源

    private GameObject m_Ground;//地板
    private GameObject m_FunctionGot;//功能点来源
    private GameObject m_Text;//字体
    private GameObject m_BlackCanvas;//黑幕
    private GameObject m_IndicatePanel;//提示牌
    private GameObject m_IndicatePanelText;//提示牌的文本
    private GameObject m_IndicatePanelText_Find;//找的文本
    private GameObject m_IndicatePanelText_If;//是的文本
    private GameObject m_IndicatePanelText_Text;//数字的文本
    private GameObject m_IndicatePanelText_Type;//类型的文本
    private GameObject m_GiftBox;//礼物盒
    private GameObject m_GiftBoxText;//礼物盒文本
    private GameObject m_LengthOfSide;//显示长宽的砖块
    private GameObject m_LengthOfSide_X;//高砖块
    private GameObject m_LengthOfSide_Y;//宽砖块
    private GameObject m_Base;//底砖块
    private GameObject m_Target;//目标砖块
    private GameObject m_TargetRim;//目标动画砖块
    private GameObject m_TargetPos;//目标砖块的坐标点

    private GameObject m_TargetPosGroup;//目标砖块位置父对象
    private GameObject m_TargetGroup;//目标砖块父对象
    private GameObject m_TargetRimGroup;//目标光圈父对象
    private GameObject m_BaseGroup;//底座父对象
    private GameObject m_GiftBoxGroup;//礼物盒父对象
    private GameObject m_TextGroup;//文字的父对象
    /// <summary>
    /// Per-pick lists. ClearTempTarget destroys their parent groups and empties them, so no entry
    /// survives into the next pick.
    /// </summary>
    private List<GameObject> m_TargetIst = new List<GameObject>();//临时记录倍数列表
    private List<GameObject> m_TargetRimIst = new List<GameObject>();//临时的目标光圈列表
    private List<GameObject> m_TargetPosIst = new List<GameObject>();//临时的目标坐标列表，用于记录数量和坐标
    private List<GameObject> m_BaseIst = new List<GameObject>();//临时的底座列表
    /// <summary>
    /// m_GiftBoxIst holds every box of the test for the hover reset. m_GiftBoxClickIst holds the
    /// boxes already picked, which InitState disables and dims.
    /// </summary>
    private List<GameObject> m_GiftBoxIst = new List<GameObject>();//临时的礼物列表
    private List<GameObject> m_GiftBoxClickIst = new List<GameObject>();//临时的礼物列表
    /// <summary>
    /// Dots that carry the far ends of the drawn lines from a text to each base or brick.
    /// </summary>
    private List<GameObject> m_BaseMoveDotIst = new List<GameObject>();//临时目标移动地面地板列表
    private List<GameObject> m_TargetMoveDotIst = new List<GameObject>();//临时目标移动物体地板列表
    /// <summary>
    /// Anchors under m_FunctionGot, found by name in InitPritAndAllDot. Layout steps read and move
    /// them, so their positions carry state from one step of a pick to the next.
    /// </summary>
    private GameObject m_IndicatePanelGoalDot;//提示牌的目标坐标
    private GameObject m_BaseGoalDot;//底座的目标坐标
    private GameObject m_TargetRimGoalDot;//目标光圈的目标坐标
    private GameObject m_TargetGoalDot;//目标砖块的目标坐标
    private GameObject m_ErrorGoalDot;//错误提示的目标坐标
    private GameObject m_TextMoveGoalDot;//纪录数值字体移动的目标坐标
    private GameObject m_FactorTextXGoalDot;//底座的目标坐标
    private GameObject m_FactorTextYGoalDot;//底座的目标坐标
    private Color32 m_RightColor = new Color32(17, 189, 68, 255);//正确的颜色
    private Color32 m_ErrorColor = new Color32(255, 96, 96, 255);//错误的颜色
    private Color32 m_LineColor = new Color32(60, 120, 210, 255);//正确和错误的颜色
    private Color32 m_TextColor = new Color32(60, 120, 210, 255);//正确和错误的颜色

    /// <summary>
    /// m_line is the most recent segment, and m_listLines keeps every drawn segment so ClearLine
    /// can remove them. m_linePos is a two-point buffer reused for each segment.
    /// </summary>
    private VectorLine m_line;
    private List<VectorLine> m_listLines = new List<VectorLine>();
    private List<Vector2> m_linePos = new List<Vector2>() {Vector2.zero,Vector2.zero};
    /// <summary>
    /// While set, Update redraws the base or brick lines every frame so they follow the moving
    /// dots.
    /// </summary>
    private bool m_IsInitBaseLine;
    private bool m_IsInitTargetLine;
    private bool m_IsStatisticsYLine;//是否统计Y轴线段
    private bool m_IsStatisticsXLine;
    //功能性变量
    private bool m_IsFactor = true;//记录是否需要计算生成因数
    private bool m_IsMultiple = true;//记录是否需要计算生成倍数


    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;  //背景顶端的工具栏

    /// <summary>
    /// ArrangeTarget's two overloads handle the OneRow and MoreRow modes; CentreArrangeTarget
    /// handles the Centre ones.
    /// </summary>
    private enum ArrangeType {
        OneRowRandomNumHorizontal, // 单排随机数排序 水平方向
        OneRowRandomNumVertical, // 单排随机数排序 垂直方向
        CentreArrangeHorizontal, // 水平方向居中排序
        CentreArrangeVertical, // 垂直方向居中排序
        MoreRowFixedNumHorizontal,//矩形排序 固定数量 水平方向
        MoreRowFixedNumVertical,//矩形排序 固定数量 垂直方向
    }

    /// <summary>
    /// Order matters. Prefabs must load before InitAllfont edits them. InitBackGround must create
    /// m_Ground and read the brick size before BuildSectionUI places objects relative to them.
    /// </summary>
    private void Start() {
        BuildCommonUI();
        m_currentTest = 0; // 初始化
        LoadAssetBundle(); // 加载游戏嵌套包
        InitAllfont();
        InitBackGround(); // 创建地板
        InitGameVariables(); // 创建游戏组件
        BuildSectionUI(); // 创建游戏组件 UI
    }
    
    /// <summary>
    /// Lines are drawn only when not blocked. Each SetLine call discards the previous frame's
    /// segments and rebuilds them from the current dot positions, which is how the lines follow the
    /// tweens. The -0.4 y offset starts each line just below its text.
    /// </summary>
    private void Update() {
        if (!p_blocked) {
            if (m_IsInitBaseLine) {
                SetLine(m_CurrentRankTextTarget, m_BaseMoveDotIst, 0, -0.4f, 0, 0);
            }
            if (m_IsInitTargetLine) { 
            SetLine(m_CurrentTargetTextTarget, m_TargetMoveDotIst, 0, -0.4f, 0, 0);
            }
        }
    }
    /// <summary>
    /// Every prefab is looked up by its exact name in the base class's asset bundle; the ground and
    /// several others share one name prefix.
    /// </summary>
    protected override void LoadAssetBundle () {
        //本章节的地面地板
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerGround");
        
        // 功能对象地板
        //点击的对象
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerFunctionGot");

        //本章节的字体
        m_TextPerfab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerText");

        //本章节的提示牌
        m_IndicatePanelPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerIndicatePanel");

        //本章节的礼物盒
        m_GiftBoxPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerGiftBox");

        //本章节的长宽图
        m_LengthOfSidePrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerLengthOfSide");

        //本章节的Base目标砖块
        m_BasePrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerBase");

        //本章节的Target目标砖块
        m_TargetPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerTarget");

        //本章节的Target目标砖块圈
        m_TargetRimPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerTargetRim");

        //黑幕
        m_BlackCanvasPrefab = p_assetBundle.LoadAsset<GameObject>("BlackCanvas");

        //坐标点
        m_TargetPosPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerTargetPos");

        //背景
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Chocolate");
    }
    

    /// <summary>
    /// Edits the prefabs rather than instances, so every later Instantiate copies the font, its
    /// matching material and size 60. A TextMesh renders with its font's material, hence both are
    /// set. Each child of the panel's "Text" node and the gift box's "Text" are treated the same
    /// way.
    /// </summary>
    private void InitAllfont() {
        //模块的文本字体
        m_TextPerfab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextPerfab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TextPerfab.GetComponent<TextMesh>().fontSize = m_CurrentTextFontSize;
        //模块的文本字体
        
        for (int i = 0; i < m_IndicatePanelPrefab.transform.Find("Text").childCount; i++) {
            m_IndicatePanelPrefab.transform.Find("Text").GetChild(i).GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            m_IndicatePanelPrefab.transform.Find("Text").GetChild(i).GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            m_IndicatePanelPrefab.transform.Find("Text").GetChild(i).GetComponent<TextMesh>().fontSize = m_CurrentTextFontSize;
        }
        
        m_GiftBoxPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_GiftBoxPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_GiftBoxPrefab.transform.Find("Text").GetComponent<TextMesh>().fontSize = m_CurrentTextFontSize;
    }

    /// <summary>
    /// The level comes from GameController. InitMultiple and InitFactor map levels 0, 1 and 2 to
    /// narrower number ranges and anything else to the widest.
    /// </summary>
    protected override void InitGameVariables() {//初始化游戏变量
        //读取关卡级别
        m_currentLevel = GameController.Instance.currentLevel;

        //进行数组初始化
        m_LevelType = new int[m_maxTest];
        m_MultipleNumbers = new int[m_maxTest];
        m_FactorNumbers = new int[m_maxTest];
        m_RightTimes = new int[m_maxTest];
        m_ErrorTimes = new int[m_maxTest];
        m_RightNumIstbers = new List<int>[m_maxTest];
        m_ErrorNumbers = new List<int>[m_maxTest];
        m_TargetRandomPos = new List<Vector3>[m_maxTest];
        m_ButtonText = new List<int>[m_maxTest];
        m_TempFactorIst = new List<int>[m_maxTest];

        //礼物盒的边界
        float giftBoxBorderX = m_GiftBoxPrefab.transform.Find("Target").GetComponent<Renderer>().bounds.size.x;
        float giftBoxBorderY = m_GiftBoxPrefab.transform.Find("Target").GetComponent<Renderer>().bounds.size.y;
        
        // All four tests are built up front. NewTest does not call this method again, so redoing a
        // test reuses the same numbers, labels and positions.
        for (int i = 0; i < m_maxTest; i++){
            //初始化变量
                m_LevelType[i] = 1;//关卡采用因数题型
            
                // Multiple branch: 3 or 4 correct products (Range(3, 5) excludes 5) plus 5 wrong
                // numbers.
                if (m_LevelType[i] == 0) {//倍数题型初始化
                    if (m_IsMultiple) {
                        InitMultiple();
                        m_IsMultiple = false;
                    }
                    m_MultipleNumbers[i] = m_MultipleSort[i];
                    m_RightTimes[i] = UnityEngine.Random.Range(3, 5);
                    m_ErrorTimes[i] = 5;
                    m_RightNumIstbers[i] = new List<int>();
                    InitMultipleRightNumbers(m_RightNumIstbers[i], m_MultipleNumbers[i], m_RightTimes[i]);
                    m_ErrorNumbers[i] = new List<int>();
                    InitMultipleErrorNumIstbers(m_ErrorNumbers[i], m_MultipleNumbers[i], m_ErrorTimes[i]);
                } else if (m_LevelType[i] == 1) {//因数题型型初始化
                    // The first factor test builds the divisor list and number for every slot, so
                    // m_TempFactorIst[i] and m_FactorSort[i] exist for every i here.
                    if (m_IsFactor) {
                        InitFactor();
                        m_IsFactor = false;
                    }
                    m_FactorNumbers[i] = m_FactorSort[i];
                    // Unity's integer Range excludes the maximum, so this draws 2 to Count-1
                    // correct labels; e.g. 6 divisors give 2 to 5. InitFactor guarantees Count is
                    // at least 2, and with Count 2 Unity returns the minimum, 2.
                    m_RightTimes[i] = UnityEngine.Random.Range(2, m_TempFactorIst[i].Count);//截取范围为2至当前数目-1
                    // Wrong labels number 3 to 9 - RightTimes, so the box total stays at most 9
                    // for small RightTimes. E.g. RightTimes 3 gives 3 to 6 wrong labels and 6 to 9
                    // boxes in all.
                    m_ErrorTimes[i] = UnityEngine.Random.Range(3, 9 - m_RightTimes[i]+1);
                    m_RightNumIstbers[i] = new List<int>();
                    InitFactorRightNumbers(m_RightNumIstbers[i], m_TempFactorIst[i], m_RightTimes[i]);
                    m_ErrorNumbers[i] = new List<int>();
                    InitFactorErrorNumIstbers(m_ErrorNumbers[i], m_FactorNumbers[i], m_ErrorTimes[i]);
                }

                
            // Labels are the right list followed by the wrong list; InitGiftBox gives label i to
            // box i.
            m_ButtonText[i] = new List<int>();
            AddButtonText(m_ButtonText[i],i);
            m_TargetRandomPos[i] = new List<Vector3>();
             
        
            ///随机生成礼物盒的坐标
            //获取当前生产的次数
            int times = m_RightTimes[i] + m_ErrorTimes[i];//按钮中正确数字的次数+错误数字的次数
            // One position per label keeps the two lists the same length. The gift box's rendered
            // size at prefab scale is the minimum spacing RandomTarget keeps between centres.
            RandomTarget(m_TargetRandomPos[i], m_ShoesPosX, m_ShoesPosY, giftBoxBorderX, giftBoxBorderY, times);//OffserX和Y是相对的偏移最优数量
        }
    }

    /// <summary>
    /// 生成各个关卡的倍数
    /// </summary>
    private void InitMultiple() {
        // Draws until m_maxTest distinct values exist, redrawing duplicates. Range(2, 11) yields 2
        // to 10, and levels 1 and 2 raise the lower bound to 3 and 4.
        int index = 0;
        while (m_MultipleSort.Count < m_maxTest) {
            if (m_currentLevel == 0) {
                index = UnityEngine.Random.Range(2, 11);
            } else if (m_currentLevel == 1) {
                index = UnityEngine.Random.Range(3, 11);
            } else if (m_currentLevel == 2) {
                index = UnityEngine.Random.Range(4, 11);
            } else {
                index = UnityEngine.Random.Range(2, 11);
            }
            if (m_MultipleSort.Count == 0) {
                m_MultipleSort.Add(index);
            } else {
                bool IsTemp = false;
                for (int i = 0; i < m_MultipleSort.Count; i++) {
                    if (index == m_MultipleSort[i]) { IsTemp = true; }
                }
                if (!IsTemp) {
                    m_MultipleSort.Add(index);
                }
            }
        }
    }

    /// <summary>
    /// 生成各个关卡的因数
    /// </summary>
    private void InitFactor() {
        // Gives every slot a fresh list. SetRightFactor fills the slot for the test being chosen,
        // which is m_FactorSort.Count.
        int index = 0;
        for (int i = 0; i < m_maxTest; i++) {
            m_TempFactorIst[i] = new List<int>();
        }
        // A candidate is kept only if it has at least two divisors in SetRightFactor's window and
        // is not already used; the loop runs until four are found. E.g. at level 1, 17 has no
        // divisor from 2 to 15 and is redrawn, while 24 has 2, 3, 4, 6, 8 and 12 and is kept. A
        // rejected candidate's slot is cleared on the next try.
        while (m_FactorSort.Count < m_maxTest) {
            if (m_currentLevel == 0) {
                index = UnityEngine.Random.Range(2, 16);
            } else if (m_currentLevel == 1) {
                index = UnityEngine.Random.Range(16, 31);
            } else if (m_currentLevel == 2) {
                index = UnityEngine.Random.Range(31, 65);
            } else {
                index = UnityEngine.Random.Range(2, 65);
            }
            
            //获取当前关卡的因数数量
            SetRightFactor(index, m_FactorSort.Count);//为减少答案的数量，在其中加入临时的变量
            if (m_TempFactorIst[m_FactorSort.Count].Count >= 2) {
                if (m_FactorSort.Count == 0) {
                    m_FactorSort.Add(index);
                } else {
                    bool IsTemp = false;
                    for (int i = 0; i < m_FactorSort.Count; i++) {
                        if (index == m_FactorSort[i]) { IsTemp = true; }
                    }
                    if (!IsTemp) {
                        m_FactorSort.Add(index);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化倍数的对应数字(功能是随机生成正确的数字)
    /// </summary>
    /// <param name="RightNumIst">生成的数字列表</param>
    /// <param name="TargetNum">目标数字</param>
    /// <param name="Times">生成的次数</param>
    private void InitMultipleRightNumbers(List<int> RightNumIst, int TargetNum, int Times) {
        // Fills the list with Times distinct multiples TargetNum*k, with k from 1 to 9; the while
        // keeps drawing until the list reaches Times. Times must stay at most 9, since only nine
        // such products exist.
        int index = 0;
        for (int i = 0; i < Times; i++) {
            while (RightNumIst.Count < Times) {
                index = UnityEngine.Random.Range(1, 10);
                if (RightNumIst.Count == 0) {
                    RightNumIst.Add(TargetNum * index);
                } else {
                    bool IsTemp = false;
                    for (int j = 0; j < RightNumIst.Count; j++) {
                        if (TargetNum * index == RightNumIst[j]) { IsTemp = true; }
                    }
                    if (!IsTemp) {
                        RightNumIst.Add(TargetNum * index);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化因数的对应数字(功能是随机生成正确的数字)
    /// </summary>
    /// <param name="RightNumIst">生成的数字列表</param>
    /// <param name="TargetNum">目标数字</param>
    /// <param name="Times">生成的次数</param>
    private void InitFactorRightNumbers(List<int> RightNumIst, List<int> TargetNum, int Times) {
        // Picks Times distinct entries from the divisor list. E.g. divisors 2, 3, 4, 6, 8, 12 with
        // Times 3 might give 8, 2, 6. Times must not exceed the number of distinct divisors, which
        // the Range(2, Count) draw in InitGameVariables keeps.
        int index = 0;
        for (int i = 0; i < Times; i++) {
            while (RightNumIst.Count < Times) {
                index = UnityEngine.Random.Range(0, TargetNum.Count);
                if (RightNumIst.Count == 0) {
                    RightNumIst.Add(TargetNum[index]);
                } else {
                    bool IsTemp = false;
                    for (int j = 0; j < RightNumIst.Count; j++) {
                        if (TargetNum[index] == RightNumIst[j]) { IsTemp = true; }
                    }
                    if (!IsTemp) {
                        RightNumIst.Add(TargetNum[index]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置当前对象的因数列表
    /// </summary>
    private void SetRightFactor(int TargetNum, int Index) {
        //定义一个基数
        int thresholdNum = 0;
        // The slot is reused across rejected candidates, hence the Clear before adding.
        m_TempFactorIst[Index].Clear();//添加前先清空
        // Starting above TargetNum/15 makes TargetNum/i fall below 15, and i stops at 15, so both
        // grid sides stay small. E.g. 30 gives a start of 3 and divisors 3, 5, 6, 10, 15. This
        // leaves out 1 and 2, whose partners 30 and 15 are not below 15.
        thresholdNum = (TargetNum / m_FactorMinIndex) + 1;
        for (int i = thresholdNum; i <= m_FactorRange; i++) {
            if (TargetNum % i == 0) {
                m_TempFactorIst[Index].Add(i);
            }
        }
    }

    /// <summary>
    /// 初始化倍数的错误数字列表
    /// </summary>
    /// <param name="ErrorIst">错误的列表</param>
    /// <param name="TargetNum">的当前随机出来的倍数数</param>
    /// <param name="Times">生成的次数</param>
    private void InitMultipleErrorNumIstbers(List<int> ErrorIst, int TargetNum, int Times) {
        // Draws from 1 to 10*TargetNum inclusive and keeps distinct non-multiples. E.g. TargetNum
        // 3 allows 1 to 30 except 3, 6, ..., 30.
        int RundomNum = 0;
        int DenominatorNum = TargetNum * 10;
        while (ErrorIst.Count < Times) {
            RundomNum = UnityEngine.Random.Range(1, (DenominatorNum + 1));
            if (RundomNum % TargetNum != 0) {
                if (ErrorIst.Count == 0) {
                    ErrorIst.Add(RundomNum);
                } else {
                    bool IsTemp = false;
                    for (int i = 0; i < ErrorIst.Count; i++) {
                        if (RundomNum == ErrorIst[i]) { IsTemp = true; }
                    }
                    if (!IsTemp) {
                        ErrorIst.Add(RundomNum);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化因数的错误数字列表
    /// </summary>
    /// <param name="ErrorIst">错误的列表</param>
    /// <param name="TargetNum">的当前随机出来的倍数数</param>
    /// <param name="Times">生成的次数</param>
    private void InitFactorErrorNumIstbers(List<int> ErrorIst, int TargetNum, int Times) {
        // First nudges a multiplier, drawn from 2 to 4, until TargetNum times it lies in 10..65;
        // that product caps the wrong labels. E.g. 4 with 2 gives 8, too small, so 3 gives 12; 40
        // steps down to 1 and a cap of 40. Labels are then drawn from TargetNum/15+1 up to the cap
        // and kept only when new and not a divisor, so they never match a correct label.
        int RundomNum = 0;
        int ThresholdNum = 0;
        int DenominatorNum = UnityEngine.Random.Range(2, 5);
        bool IsSetDenominatorNum = true;
        while (IsSetDenominatorNum) {
            if (TargetNum * DenominatorNum > 65) {
                DenominatorNum--;
            } else if (TargetNum * DenominatorNum < 10) {
                 DenominatorNum ++;
            } else {
                IsSetDenominatorNum = false;
            }
        } //调用限定分子范围临界点的方法
        ThresholdNum = (TargetNum / m_FactorMinIndex) + 1;
        int runMostNum = DenominatorNum * TargetNum;
        while ((ErrorIst.Count < Times)) {
            RundomNum = UnityEngine.Random.Range(ThresholdNum, (runMostNum + 1));
            if (TargetNum % RundomNum != 0) {
                if (ErrorIst.Count == 0) {
                    ErrorIst.Add(RundomNum);
                } else {
                    bool IsTemp = false;
                    for (int i = 0; i < ErrorIst.Count; i++)
                    {
                        if (RundomNum == ErrorIst[i]) { IsTemp = true; }
                    }
                    if (!IsTemp) {
                        ErrorIst.Add(RundomNum);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 添加按钮处的文本内容
    /// </summary>
    /// <param name="Ist">当前需要添加的列表</param>
    /// <param name="I">当前添加列表的第几个值</param>
    private void AddButtonText(List<int> Ist, int I) {
        for (int i = 0; i < m_RightNumIstbers[I].Count; i++) {
            Ist.Add(m_RightNumIstbers[I][i]);
        }
        for (int i = 0; i < m_ErrorNumbers[I].Count; i++) {
            Ist.Add(m_ErrorNumbers[I][i]);
        }
    }

    /// <summary>
    /// Reuses the scene object named "Background" and copies only the prefab's sprite into it.
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        float topBG_X = 6.0f;   //背景图两张图片的分界线

        //背景赋值
        m_BackGround = GameObject.Find("Background");

        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        if (BG.transform.Find("Top") != null)
        {
            // An optional "Top" child of the prefab becomes a new sprite at sorting order 90. Its
            // top edge sits at y = 6 in the background's local space, because its centre is half
            // its height below that line.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0, topBG_X - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);

        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
    /// <summary>
    /// 初始化地板
    /// </summary>
    private void InitBackGround() {
        // The status bar hangs from the same 6.0 line, with its centre half its height lower.
        float topBG_X = 6.0f;   //背景图两张图片的分界线

        ChangeBackGround(m_BackGroundPrefab);

        p_statusBar.transform.position = new Vector3(0, topBG_X - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);  //顶端

        // The ground is stretched to 16 by 2 and lifted by half its height, so its bottom edge
        // lies at y = -6.
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Gound";
        m_Ground.transform.localScale = new Vector3(16, 2, 1);
        m_Ground.transform.position = new Vector3(0, -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;
        // Read once from the prefab, so the size reflects the prefab's own scale.
        m_targetBorderX = m_TargetPrefab.GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_TargetPrefab.GetComponent<SpriteRenderer>().bounds.size.y;
    }
    
    /// <summary>
    ///当前关卡的所有生成对象的的位置坐标物体的初始化初始化 
    /// </summary>
    private void InitPritAndAllDot() {
        // Dots are looked up only for test 0. m_FunctionGot survives NewTest, so later tests reuse
        // the cached references.
        if (m_currentTest == 0) {
            m_IndicatePanelGoalDot = m_FunctionGot.transform.Find("IndicatePanelGoalDot").gameObject;//提示牌的目标坐标
            m_BaseGoalDot = m_FunctionGot.transform.Find("BaseGoalDot").gameObject;//底座的目标坐标
            m_TargetRimGoalDot = m_FunctionGot.transform.Find("TargetRimGoalDot").gameObject;//目标光圈的目标坐标
            m_ErrorGoalDot = m_FunctionGot.transform.Find("ErrorGoalDot").gameObject;//错误提示的目标坐标
            m_TextMoveGoalDot = m_FunctionGot.transform.Find("TextMoveGoalDot").gameObject;//纪录数值字体移动的目标坐标
            m_FactorTextXGoalDot = m_FunctionGot.transform.Find("FactorTextXGoalDot").gameObject;//纪录数值字体移动的目标坐标
            m_FactorTextYGoalDot = m_FunctionGot.transform.Find("FactorTextYGoalDot").gameObject;//纪录数值字体移动的目标坐标
            m_TargetGoalDot = m_FunctionGot.transform.Find("TargetGoalDot").gameObject;//目标砖块的目标坐标
        }
        // Every build restores the starting positions, because the steps of a pick move the base,
        // rim and target dots.
        m_IndicatePanelGoalDot.transform.position = new Vector3(0, 4.1f, 0);
        m_BaseGoalDot.transform.position = m_Ground.transform.position;
        m_TargetRimGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x, m_BaseGoalDot.transform.position.y + m_targetBorderY/2, 0);
        m_TargetGoalDot.transform.position = new Vector3(0, 1.5f, 0);
        m_TextMoveGoalDot.transform.position = new Vector3(0, 3, 0);
    }

    /// <summary>
    /// Order matters: goal dots before the panel that is placed at one, and fresh groups before
    /// anything parented to them. InitState comes last so the opening animation runs on finished
    /// objects. NewTest calls this again to rebuild the current test.
    /// </summary>
    protected override void BuildSectionUI() {
        InitPlayer(); // 创建玩家
        InitPritAndAllDot();//创建提示对象初始化
        InitGroup();//初始化组件
        InitIndicatePanel();
        InitGiftBox();
        InitState();//进行状态初始化
    }

    /// <summary>
    /// None starts a test with the opening animation. Play prepares the next pick after FinishState
    /// has cleared the last one.
    /// </summary>
    private void InitState() {
        switch (m_LevelState) {
            case LevelState.None:
                m_LevelState = LevelState.Play;
                m_NextLevelState = LevelState.Play;
                m_duringAnimation = true;
                // The black cover fades out after 1.5 s while the panel drops in from y = 0 after
                // 1 s. Open, called by name when the panel lands, unlocks input.
                iTween.ColorTo(m_BlackCanvas, iTween.Hash("a", 0, "time", 0.5f, "delay", 1.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveFrom(m_IndicatePanel, iTween.Hash("y", 0, "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInOutBack, "oncomplete", "Open", "oncompletetarget", this.gameObject));
                break;
            case LevelState.Play:
                // Once picks reach RightTimes - 1, the next result ends the test. E.g. with
                // RightTimes 3, after the 1st pick 1 < 2 and after the 2nd 2 >= 2, so the 3rd
                // pick's FinishState goes to Finish.
                if (m_CurrentTimes >= m_RightTimes[m_currentTest] - 1) {
                    m_NextLevelState = LevelState.Finish;
                }
                // ClearTempTarget has just destroyed the old containers, so new ones are needed.
                InitGroup();
                InitPanelText(m_LevelType[m_currentTest]);//初始化提示牌文本
                // Re-shows the boxes HideUnnecessaryTarget deactivated. Picked boxes lose their
                // collider and highlight and are dimmed to alpha 0.3, so each number can be chosen
                // only once per test.
                m_GiftBoxGroup.SetActive(true);
                for (int i = 0; i < m_GiftBoxClickIst.Count; i++) {
                    m_GiftBoxClickIst[i].GetComponent<BoxCollider2D>().enabled = false;
                    m_GiftBoxClickIst[i].transform.Find("Rim").gameObject.SetActive(false);
                    iTween.ColorTo(m_GiftBoxClickIst[i], iTween.Hash("a", 0.3f, "time", 0));
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 动画播放结束后需要进行的步骤
    /// </summary>
    private void Open() {
        // Called by name as the panel tween's oncomplete.
        m_BlackCanvas.SetActive(false);
        m_duringAnimation = false;
    }
    /// <summary>
    /// 玩家对象的初始化
    /// </summary>
    private void InitPlayer() {
        // The player stays inactive until Finish. It starts at x = -8 with its bottom edge level
        // with the ground's centre line.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        p_player.transform.position = new Vector3(-8.0f, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
    }

    /// <summary>
    /// 新建父对象容器
    /// </summary>
    private void InitGroup() {
        // Each container sits at the origin, so a child's localPosition equals its world position.
        // InitTarget and the other builders rely on this when they copy a world position into
        // localPosition.
        m_TargetGroup = new GameObject("TargetGroup");
        m_TargetGroup.transform.position = Vector3.zero;
        m_TargetRimGroup = new GameObject("TargetRimGroup");
        m_TargetRimGroup.transform.position = Vector3.zero;
        m_BaseGroup = new GameObject("BaseGroup");
        m_BaseGroup.transform.position = Vector3.zero;
        m_TextGroup = new GameObject("TextGroup");
        m_TextGroup.transform.position = Vector3.zero;
        m_TargetPosGroup = new GameObject("TargetPosGroup");
        m_TargetPosGroup.transform.position = Vector3.zero;
    }

    /// <summary>
    ///  初始化提示牌
    /// </summary>
    private void InitIndicatePanel() {
        // The black cover is created along with the panel so both exist before InitState animates
        // them.
        InitBlackCanvas();
        m_IndicatePanel = Instantiate(m_IndicatePanelPrefab);
        m_IndicatePanel.name = "IndicatePanel";
        m_IndicatePanel.transform.position = m_IndicatePanelGoalDot.transform.position;
        m_IndicatePanelText = m_IndicatePanel.transform.Find("Text").gameObject;
        m_IndicatePanelText_Find = m_IndicatePanelText.transform.Find("Find").gameObject;
        m_IndicatePanelText_If = m_IndicatePanelText.transform.Find("If").gameObject;
        m_IndicatePanelText_Text = m_IndicatePanelText.transform.Find("Text").gameObject;
        m_IndicatePanelText_Type = m_IndicatePanelText.transform.Find("Type").gameObject;
        InitPanelText(m_LevelType[m_currentTest]);
    }

    /// <summary>
    /// 初始化提示牌文本
    /// </summary>
    /// <param name="Type">文本的类型</param>
    private void InitPanelText(int Type) {
        // Undoes what the previous round changed: it reactivates the first word that HideText
        // deactivated, rewrites the text a wrong answer replaced, and resets all colours to dark
        // grey.
        int Temp = 6;
        int TempNum = 0;
        m_IndicatePanelText_Find.SetActive(true);
        m_IndicatePanelText_If.SetActive(true);
        m_IndicatePanelText_Text.SetActive(true);
        m_IndicatePanelText_Type.SetActive(true);
        for (int i = 0; i < m_IndicatePanelText.transform.childCount; i++) {
            m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
        }
        if (Type == 0) {
            TempNum = m_MultipleNumbers[m_currentTest];
            m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "几";
            m_IndicatePanelText_If.GetComponent<TextMesh>().text = "是";
            m_IndicatePanelText_Text.GetComponent<TextMesh>().text = m_MultipleNumbers[m_currentTest].ToString();
            m_IndicatePanelText_Type.GetComponent<TextMesh>().text = "的倍数";
        } else if (Type == 1) {
            TempNum = m_FactorNumbers[m_currentTest];
            m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "几";
            m_IndicatePanelText_If.GetComponent<TextMesh>().text = "是";
            m_IndicatePanelText_Text.GetComponent<TextMesh>().text = m_FactorNumbers[m_currentTest].ToString();
            m_IndicatePanelText_Type.GetComponent<TextMesh>().text = "的因数";   
        }
        // For a one-digit number the four words sit at -1.5, -0.9, -0.3 and 0.9. A two-digit
        // number pushes the two left words and the last word a further 0.165 outward.
        if (TempNum < 10) {
            m_IndicatePanelText_Find.transform.localPosition = new Vector3(-(1.5f), 0, 0);
            m_IndicatePanelText_If.transform.localPosition = new Vector3(-(0.9f), 0, 0);
            m_IndicatePanelText_Text.transform.localPosition = new Vector3(-(0.3f), 0, 0);
            m_IndicatePanelText_Type.transform.localPosition = new Vector3(0.9f, 0, 0);
        } else if (TempNum >= 10 && TempNum < 100) {
            m_IndicatePanelText_Find.transform.localPosition = new Vector3(-(1.5f + m_NumberTextOffset/2), 0, 0);
            m_IndicatePanelText_If.transform.localPosition = new Vector3(-(0.9f + m_NumberTextOffset/2), 0, 0);
            m_IndicatePanelText_Text.transform.localPosition = new Vector3(-0.3f, 0, 0);
            m_IndicatePanelText_Type.transform.localPosition = new Vector3(0.9f + m_NumberTextOffset / 2, 0, 0);
        }
    }

    private void InitBlackCanvas() {
         m_BlackCanvas = Instantiate(m_BlackCanvasPrefab);
        m_BlackCanvas.name = "BlackCanvas";
        m_BlackCanvas.transform.position = Vector3.zero;
    }
    /// <summary>
    /// 初始化清风盒及里面参数
    /// </summary>
    private void InitGiftBox() {
        // Creates one box per precomputed position, labelled with the matching entry of
        // m_ButtonText. The parent keeps the name "GiftBoxGroup" because the mouse handlers
        // recognise boxes by their parent's name.
        m_GiftBoxGroup = new GameObject("GiftBoxGroup");
        m_GiftBoxGroup.transform.position = Vector3.zero;
        for (int i = 0; i < m_TargetRandomPos[m_currentTest].Count; i++) {
            m_GiftBox = Instantiate(m_GiftBoxPrefab);
            m_GiftBox.name = "GiftBox";
            m_GiftBox.transform.parent = m_GiftBoxGroup.transform;
            m_GiftBox.transform.position = m_TargetRandomPos[m_currentTest][i];
            m_GiftBox.AddComponent<OnMouseAction>();
            
            m_GiftBoxText = m_GiftBox.transform.Find("Text").gameObject;
            m_GiftBoxText.GetComponent<TextMesh>().text = m_ButtonText[m_currentTest][i].ToString();
            m_GiftBoxIst.Add(m_GiftBox);
        }
    }

    /// <summary>
    /// 初始化目标砖块
    /// </summary>
    /// <param name="Numbers">需要砖块的数量</param>
    private void InitTarget(int Numbers,float Scale, int RankNumber,GameObject Pos) {
        // Creates Numbers inactive bricks at the staging anchor and lays them out in rows of
        // RankNumber. Each step goes right by a scaled brick width plus 0.1, and each row goes
        // down by a scaled height plus 0.1. The layout covers m_TargetIst.Count, which holds only
        // this pick's bricks because ClearTempTarget empties it.
        for (int i = 0; i < Numbers; i++) {
            m_Target = Instantiate(m_TargetPrefab);
            m_Target.name = "Target";
            m_Target.transform.parent = m_TargetGroup.transform;
            m_Target.transform.localScale = new Vector3(Scale, Scale, Scale);
            m_Target.transform.localPosition = Pos.transform.position;
            m_Target.SetActive(false);
            m_TargetIst.Add(m_Target);
        }
        ArrangeTarget(m_TargetIst,(m_targetBorderX*Scale+0.1f),-(m_targetBorderY*Scale+0.1f), ArrangeType.MoreRowFixedNumHorizontal,m_TargetIst.Count, RankNumber);
    }
   /// <summary>
   /// 坐标初始化
   /// </summary>
    private void InitTargetPos(int Numbers, float Scale, int RankNumber, Vector3 Pos) {
        // Builds the final grid of slots. The first slot is at Pos; each slot in a row steps one
        // scaled width left, with no gap, and each new row sits one scaled height higher. E.g.
        // with rank 4 and 3 rows, slot k is k%4 widths left and k/4 heights up.
        for (int i = 0; i < Numbers; i++) {
            m_TargetPos = Instantiate(m_TargetPosPrefab);
            m_TargetPos.name = "TargetPos";
            m_TargetPos.transform.parent = m_TargetPosGroup.transform;
            m_TargetPos.transform.position = Pos;
            m_TargetPosIst.Add(m_TargetPos);
        }
        ArrangeTarget(m_TargetPosIst,-(m_targetBorderX * Scale), (m_targetBorderY * Scale), ArrangeType.MoreRowFixedNumHorizontal, m_TargetPosIst.Count, RankNumber);
    }
    /// <summary>
    /// 初始化光圈
    /// </summary>
    private void InitTargetRim(int Numbers, float Scale,int RankNumber,GameObject Pos) {
        // Uses the same leftward, upward layout as InitTargetPos. ErrorEffect passes RankNumber
        // equal to Numbers, so the rims form a single row.
        for (int i = 0; i < Numbers; i++) {
            m_TargetRim = Instantiate(m_TargetRimPrefab);
            m_TargetRim.name = "TargetRim";
            m_TargetRim.transform.parent = m_TargetRimGroup.transform;
            m_TargetRim.transform.localScale = new Vector3(Scale, Scale, Scale);
            m_TargetRim.transform.localPosition = Pos.transform.position;
            m_TargetRimIst.Add(m_TargetRim);
        }
        ArrangeTarget(m_TargetRimIst,-(m_targetBorderX*Scale),(m_targetBorderY * Scale), ArrangeType.MoreRowFixedNumHorizontal, m_TargetRimIst.Count, RankNumber);
    }
    /// <summary>
    /// 初始化底座
    /// </summary>
    /// <param name="Numbers">需要砖块的数量</param>
    private void InitBase(int Numbers,float Scale, GameObject Pos) {
        // Bases form one row going left from Pos, one scaled width apart. ProduceBase puts Pos at
        // the rightmost column, so the row comes out centred on x = 0.
        for (int i = 0; i < Numbers; i++) {
            m_Base = Instantiate(m_BasePrefab);
            m_Base.name = "Base";
            m_Base.transform.parent = m_BaseGroup.transform;
            m_Base.transform.localScale = new Vector3(Scale, Scale, Scale);
            m_Base.transform.localPosition = Pos.transform.position;
            m_Base.SetActive(false);
            m_BaseIst.Add(m_Base);
        }
        ArrangeTarget(m_BaseIst,-(m_targetBorderX*Scale),(m_targetBorderY*Scale),ArrangeType.OneRowRandomNumHorizontal);
    }

    /// <summary>
    /// 初始化图线（如：长图）
    /// </summary>
    /// <param name="Pos">初始化出来的位置坐标</param>
    private void InitLengthOfSide(float SizeX,float SizeY,Vector3 Pos) {
        // Both arms are scaled along their local x, by the grid's width and height in bricks times
        // the scale.
        m_LengthOfSide = Instantiate(m_LengthOfSidePrefab);
        m_LengthOfSide.name = "LengthOfSize";
        m_LengthOfSide.transform.position = Pos;
        m_LengthOfSide_X = m_LengthOfSide.transform.Find("X").gameObject;
        m_LengthOfSide_Y = m_LengthOfSide.transform.Find("Y").gameObject;
        m_LengthOfSide_X.transform.localScale = new Vector3(SizeX,1,1);
        m_LengthOfSide_Y.transform.localScale = new Vector3(SizeY,1,1);
    }

    /// <summary>
    /// 初始化文本
    /// </summary>
    /// <param name="Obj">引入文本的物体</param>
    /// <param name="Text">初始化的文本</param>
    /// <param name="Pos">初始后的位置</param>
    private void InitText(ref GameObject Obj, string Text ,Vector3 Pos) {
        // The ref parameter lets callers store the new object in a field. Parenting to m_TextGroup
        // means ClearTempTarget destroys it along with the group. The object is named after its
        // text.
        Obj = Instantiate(m_TextPerfab);
        Obj.name = Text;
        Obj.transform.parent = m_TextGroup.transform;
        Obj.transform.localPosition = Pos;
        Obj.GetComponent<TextMesh>().text = Text;
        SetTextLayer(Obj,30);
    }

    private void SetTextLayer(GameObject Text,int Layer)
    {
        Text.GetComponent<Renderer>().sortingOrder = Layer;
    }

    /// <summary>
    /// Stacks Number dots on one point. MoveLineDotList later spreads them to their targets while
    /// Update draws a line to each, so the lines fan out from the text.
    /// </summary>
    private void InitMoveDot (List<GameObject> Ist,int Number, Vector3 Pos) {
        for (int i = 0; i < Number; i++) {
            m_TargetPos = Instantiate(m_TargetPosPrefab);
            m_TargetPos.name = "MoveDot";
            m_TargetPos.transform.parent = m_TargetPosGroup.transform;
            m_TargetPos.transform.position = Pos;
            Ist.Add(m_TargetPos);
        }
    }

    /// <summary>
    /// 数列排序
    /// </summary>
    /// <param name="list"></param>
    private void ArrangeGetList(List<int> list) {
        // Sorts ascending in place by swapping, e.g. [5, 2, 8] becomes [2, 5, 8].
        for (int i = 0; i < list.Count; i++) {
            for (int j = i; j < list.Count; j++) {
                if (list[i] > list[j]) {
                    int temp = list[i];
                    list[i] = list[j];
                    list[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// 物体排序
    /// </summary>
    /// <param name="Ist">物体列表</param>
    /// <param name="Objdistance">物体之间的距离</param>
    /// <param name="IsTween">是否采用动画 </param>
    /// <param name="arrangeType">排序方式</param>
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance,bool IsTween ,ArrangeType arrangeType) {
        // Spreads objects that start on one point symmetrically, either instantly or with a 1 s
        // linear tween. Even counts shift the two halves outward by d/2, 3d/2 and so on, so 4
        // objects at x = 0 with d = 1 end at -1.5, -0.5, 0.5 and 1.5. Odd counts leave the middle
        // object in place and step the others out by d. One object is left alone; an empty list
        // only logs an error.
        if (Ist.Count > 0) {
            switch (arrangeType) {
                case ArrangeType.CentreArrangeHorizontal:
                    if (Ist.Count == 1) {
                        return;
                    } else if (Ist.Count % 2 == 0) {       
                        float RedoPosX = Objdistance / 2;
                        for (int i = (Ist.Count / 2) - 1; i >= 0; i--) {
                            if (i == (Ist.Count / 2) - 1) {
                                if (IsTween) {
                                    iTween.MoveTo(Ist[(Ist.Count / 2) - 1], iTween.Hash("x", Ist[(Ist.Count / 2) - 1].transform.position.x - RedoPosX, "time", 1.0f, "easeType", iTween.EaseType.linear));
                                } else {
                                    Ist[(Ist.Count / 2) - 1].transform.localPosition = new Vector3(Ist[(Ist.Count / 2) - 1].transform.position.x - RedoPosX, Ist[(Ist.Count / 2) - 1].transform.position.y, Ist[(Ist.Count / 2) - 1].transform.position.z);
                                }
                                RedoPosX += Objdistance;
                            } else {
                                if (IsTween) {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - RedoPosX, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                } else {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - RedoPosX, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                RedoPosX += Objdistance;
                            }
                        }
                        float FrontPosX = Objdistance / 2;
                        for (int i = (Ist.Count / 2); i < Ist.Count; i++) {
                            if (i == (Ist.Count / 2)) {
                                if (IsTween) {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + FrontPosX, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                } else {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + FrontPosX, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                FrontPosX += Objdistance;
                            } else {
                                if (IsTween) {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + FrontPosX, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                } else {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + FrontPosX, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                FrontPosX += Objdistance;
                            }
                        }
                    } else {     // 奇数的排序
                        float Temp = Objdistance;
                        for (int i = (Ist.Count / 2) - 1; i >= 0; i--) {
                            if (IsTween) {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - Temp, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            } else {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Temp, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            Temp += Objdistance;
                        }
                        float Temp2 = Objdistance;
                        for (int i = (Ist.Count / 2) + 1; i < Ist.Count; i++) {
                            if (IsTween) {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + Temp2, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            } else {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Temp2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            Temp2 += Objdistance;
                        }
                    }
                    break;
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1) {
                        return;
                    } else if (Ist.Count % 2 == 0) {
                        float RedoPosY = Objdistance / 2;
                        for (int i = (Ist.Count / 2) - 1; i >= 0; i--) {
                            if (i == (Ist.Count / 2) - 1) {
                                if (IsTween) {
                                    iTween.MoveTo(Ist[(Ist.Count / 2) - 1], iTween.Hash("y", Ist[(Ist.Count / 2) - 1].transform.position.y - RedoPosY, "time", 1.0f, "easeType", iTween.EaseType.linear));
                                } else {
                                    Ist[(Ist.Count / 2) - 1].transform.localPosition = new Vector3(Ist[(Ist.Count / 2) - 1].transform.position.x, Ist[(Ist.Count / 2) - 1].transform.position.y - RedoPosY, Ist[(Ist.Count / 2) - 1].transform.position.z);
                                }
                                RedoPosY += Objdistance;
                            } else {
                                if (IsTween) {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - RedoPosY, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                } else {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - RedoPosY, Ist[i].transform.position.z);
                                }
                                RedoPosY += Objdistance;
                            }
                        }
                        float FrontPosY = Objdistance / 2;
                        for (int i = (Ist.Count / 2); i < Ist.Count; i++) {
                            if (i == (Ist.Count / 2)) {
                                if (IsTween) {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + FrontPosY, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                } else {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + FrontPosY, Ist[Ist.Count / 2].transform.position.z);
                                }
                                FrontPosY += Objdistance;
                            } else {
                                if (IsTween) {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + FrontPosY, "easeType", iTween.EaseType.linear, "time", 1.0f));
                                } else {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + FrontPosY, Ist[i].transform.position.z);
                                }
                                FrontPosY += Objdistance;
                            }
                        }
                    } else {     // 奇数的排序
                        float Temp = Objdistance;
                        for (int i = (Ist.Count / 2) - 1; i >= 0; i--) {
                            if (IsTween) {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - Temp, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            } else {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - Temp, Ist[i].transform.position.z);
                            }
                            Temp += Objdistance;
                        }
                        float Temp2 = Objdistance;
                        for (int i = (Ist.Count / 2) + 1; i < Ist.Count; i++) {
                            if (IsTween) {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + Temp2, "easeType", iTween.EaseType.linear, "time", 1.0f));
                            } else {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + Temp2, Ist[i].transform.position.z);
                            }
                            Temp2 += Objdistance;
                        }
                    }
                    break;
            }
        } else {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// 单排物体的排序 不提供UI的排序
    /// </summary>
    /// <param name="Ist">物体容器</param>
    /// <param name="arrangeType">排序方式</param>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType ) {
        // Each object after the first is placed one step from the previous one, so the first
        // anchors the row. Only the two OneRow modes act here; an empty list only logs an error.
        if (Ist.Count > 0) {
            switch (arrangeType) {
                case ArrangeType.OneRowRandomNumHorizontal: // 单排随机数排序 水平方向
                    for (int i = 1; i < Ist.Count; i++) {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                }
                    break;
                case ArrangeType.OneRowRandomNumVertical: // 单排随机数排序 垂直方向
                    for (int i = 1; i < Ist.Count; i++) {
                        Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                }
                    break;
            }
        } else {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// 等列数（固定行数）尺寸为矩形的排序
    /// </summary>
    /// <param name="Ist">容器</param>
    /// <param name="ObjdistanceX">X轴距离</param>
    /// <param name="ObjdistanceY">Y轴距离</param>
    /// <param name="arrangeType">排序方式</param>
    /// <param name="Sum">总数量</param>
    /// <param name="Num">每排数量</param>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num) {
        // Lays out a row-major grid in one pass per row, ceil(Count/Num) passes in all; e.g. 10
        // items at 4 per row take 3. Each pass moves the row's first item one Y step from the
        // previous row's first item and chains the rest by X steps. In the end item k sits k%Num X
        // steps and k/Num Y steps from item 0; the vertical mode swaps the axes.
        if (Ist.Count > 0) {
            switch (arrangeType) {
                case ArrangeType.MoreRowFixedNumVertical:
                    for (int times = 0; times < ((Ist.Count % Num == 0) ? (Ist.Count / Num) : (Ist.Count / Num + 1)); times++) {
                        if (times * Num != 0) {
                            Ist[times * Num].transform.position = Ist[times * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                        for (int i = 1 + times * Num; i < Ist.Count; i++) {//坐标偏移需要考虑到行数
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                    }
                }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    for (int times = 0; times < ((Ist.Count % Num == 0) ? (Ist.Count / Num) : (Ist.Count / Num + 1)); times++) {
                        if (times * Num != 0) {
                            Ist[times * Num].transform.position = Ist[times * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                    }
                        for (int i = 1 + times * Num; i < Ist.Count; i++) {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                }
                    break;
            }
        } else {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }

    /// <summary>
    /// Each new point is redrawn, with no attempt limit, until it is more than Offset + 0.1 away
    /// from every earlier point on at least one axis. E.g. with boxes 1.2 wide, a point 1.0 to the
    /// right of an earlier one is still kept if it is far enough above or below. The list receives
    /// all points only after every one is placed.
    /// </summary>
    private void RandomTarget(List<Vector3> Ist, Vector2 Pos_x, Vector2 Pos_y, float OffsetX, float OffsetY, int times) {
        float[] TempPosx = new float[times];
        float[] TempPosy = new float[times];
        bool IsCalculate = false;

        for (int i = 0; i < times; i++) {
            IsCalculate = true;
            while (IsCalculate) {
                m_IsAccord = true;//进行优化计算
                bool IsCalculatex = true;
                bool IsCalculatey = true;
                m_positionXTemp = UnityEngine.Random.Range(Pos_x.x, Pos_x.y);
                m_positionYTemp = UnityEngine.Random.Range(Pos_y.x, Pos_y.y);
                if (i == 0) {
                    TempPosx[i] = m_positionXTemp;
                    TempPosy[i] = m_positionYTemp;
                    IsCalculate = false;
                } else if (i > 0) {
                    for (int j = 0; j < i; j++) {//坐标偏移需要考虑到行数
                        // True when the x distance to point j is at most OffsetX + 0.1. The y test
                        // works the same way, and the candidate is rejected only when both are
                        // close.
                        if (!(TempPosx[j] + OffsetX + 0.1f < m_positionXTemp) && !(TempPosx[j] - OffsetX - 0.1f > m_positionXTemp)) {
                            IsCalculatex = false;
                        } if (!(TempPosy[j] + OffsetY + 0.1f < m_positionYTemp) && !(TempPosy[j] - OffsetY - 0.1f > m_positionYTemp)) {
                            IsCalculatey = false;
                        } if (!IsCalculatex && !IsCalculatey) {
                            //当前计算不符合要求
                            m_IsAccord = false;
                            break;
                        } IsCalculatex = true;
                        IsCalculatey = true;
                    } if (m_IsAccord) {
                        TempPosx[i] = m_positionXTemp;
                        TempPosy[i] = m_positionYTemp;
                        IsCalculate = false;
                    }
                }
            }
        }
        for (int i = 0; i < times; i++) {
            Ist.Add(new Vector3(TempPosx[i], TempPosy[i], 0));//插入坐标
        }
    }
    



    /// <summary>
    /// 设置图线
    /// </summary>
    /// <param name="obj">图线的开始位置处的对象</param>
    /// <param name="objList">图线的结束位置处的对象</param>
    /// <param name="excursionObjX">两点X轴对像的偏移量</param>
    /// <param name="excursionObjY">两点Y轴对像的偏移量</param>
    /// <param name="excursionListX">两点X轴列表的偏移量</param>
    /// <param name="excursionListY">两点Y轴列表的偏移量</param>
    private void SetLine(GameObject obj, List<GameObject> objList, float excursionObjX, float excursionObjY, float excursionListX, float excursionListY) {
        // Discards the previous segments, then draws one segment per list item from obj to that
        // item, each end offset as given. Segments are 0.05 wide in m_LineColor and drawn relative
        // to this object's transform. Update calls this every frame, so the segments always match
        // the current positions.
        ClearLine();
        for (int i = 0; i < objList.Count; i++) {
            //绘制线段
            m_linePos[0] = new Vector2(obj.transform.position.x + excursionObjX, obj.transform.position.y + excursionObjY);
            m_linePos[1] = new Vector2(objList[i].transform.position.x + excursionListX, objList[i].transform.position.y + excursionListY);
            m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = transform;
            m_line.color = m_LineColor;
            m_line.Draw();
            m_listLines.Add(m_line);
        }
        // Once Vectrosity's canvas exists, it is switched to world space at sorting order 10 so
        // the lines sort among the sprites.
        if (GameObject.Find("VectorCanvas")) {
            GameObject VectorCanvas = GameObject.Find("VectorCanvas");
            VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            VectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
            VectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }
    /// <summary>
    /// Same drawing as the other overload, but it pairs targetList[i] with objList[i], so
    /// targetList needs at least objList.Count items.
    /// </summary>
    private void SetLine(List<GameObject> targetList, List<GameObject> objList, float excursionObjX, float excursionObjY, float excursionListX, float excursionListY)
    {
        ClearLine();
        {
            for (int i = 0; i < objList.Count; i++)
            {
                //绘制线段
                m_linePos[0] = new Vector2(targetList[i].transform.position.x + excursionObjX, targetList[i].transform.position.y + excursionObjY);
                m_linePos[1] = new Vector2(objList[i].transform.position.x + excursionListX, objList[i].transform.position.y + excursionListY);
                m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
                m_line.drawTransform = transform;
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
    }

    /// <summary>
    /// 清除图线
    /// </summary>
    private void ClearLine() {
        // Removes the recorded segments through Vectrosity and empties the list, so the next
        // SetLine starts from none.
        for (int i = 0; i < m_listLines.Count; i++) {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }

    /// <summary>
    /// 重试当前关卡
    /// </summary>
    private void RedoCurrentTest() {
        // Ignored mid-animation. Otherwise it marks the test as not passed and rebuilds the same
        // test through NewTest.
        if (!m_duringAnimation) {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    /// <summary>
    /// 平板类型对象函数调用
    /// </summary>
    /// <param name="sender">获得物体对象</param>
    /// <param name="eventString">获得获取的状态</param>
    private void iOSMouseActions(GameObject sender ,String eventString) {
        // Tablet input picks on release. "down" on a box highlights it and remembers it, and
        // "exit" from that box clears every highlight and forgets it. "up" counts only while a box
        // is remembered, then runs the same pick steps as the desktop "down".
        switch (eventString) {
                case "enter":
                    if (sender != p_iOSConfirmButton) {
                }
                    break;
                case "exit":
                    if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "GiftBoxGroup" && m_IsClickButton == m_buttonName) {
                        m_IsClickButton = null;
                        for (int i = 0; i < m_GiftBoxIst.Count; i++) {
                            m_GiftBoxIst[i].transform.Find("Rim").gameObject.SetActive(false);
                            m_GiftBoxIst[i].transform.Find("Text").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
                        }
                    }
                    break;
                case "down":
                    if (sender == p_iOSConfirmButton) {
                        break;
                    }else if(m_buttonName.transform.parent.name == "GiftBoxGroup") {
                    m_IsClickButton = m_buttonName;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
                }
                    break;
                case "up":
                // m_IsClickButton is tested with Unity's object-to-bool conversion, which is false
                // when it is null.
                if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "GiftBoxGroup" && m_IsClickButton) {
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
                        m_duringAnimation = true;
                        m_CurrentButtonNum = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);
                        m_GiftBoxClickIst.Add(m_buttonName);
                        ProduceClickText();
                        Invoke("HideUnnecessaryTarget", 0.5f);
                        InitTextDate();
                        Invoke("MoveBaseText", 1);
                    }
                    break;
            }
    }


    /// <summary>
    /// Filters run in order: any running animation, the base class, a blocked state, redo, then
    /// status bar children. Only after these is the sender recorded and routed by platform.
    /// </summary>
    protected override void MouseActions(GameObject sender, String eventString) {
        if (m_duringAnimation) {
            return;
        }
        base.MouseActions(sender, eventString);  // 调用基类中的函数处理重做游戏和过关的事件，如果在基类中处理了直接返回。
        if (p_blocked) {
            return;
        }

        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest();
        }

        // Clicks on status bar children stop here.
        if (sender.transform.parent == p_statusBar.transform){
            return;
        }

        // The confirm button never replaces the remembered box.
        if (sender != p_iOSConfirmButton) {
            m_buttonName = sender;
        }

        // 平板适配部分
        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions(sender, eventString);
        } else {
            switch (eventString) {
                case "enter":
                    // Desktop: hovering highlights a box, leaving any box clears every highlight,
                    // and a press picks at once.
                    if (m_buttonName.transform.parent.name == "GiftBoxGroup") {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
                    }
                    break;
                case "exit":
                    if (m_buttonName.transform.parent.name == "GiftBoxGroup") {
                        for (int i = 0; i < m_GiftBoxIst.Count; i++) {
                            m_GiftBoxIst[i].transform.Find("Rim").gameObject.SetActive(false);
                            m_GiftBoxIst[i].transform.Find("Text").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
                        }
                }
                    break;
                case "down":
                    if (m_buttonName.transform.parent.name == "GiftBoxGroup") {
                        //添加点击变化
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
                        // A pick locks input, reads the number, remembers the box and creates the
                        // travelling texts. It then fades the boxes after 0.5 s, works out counts
                        // and scale, and starts the animation chain after 1 s. InitTextDate must
                        // run before MoveBaseText reads the rank and scale.
                        m_duringAnimation = true;
                        m_CurrentButtonNum = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);
                        m_GiftBoxClickIst.Add(m_buttonName);
                        ProduceClickText();
                        Invoke("HideUnnecessaryTarget", 0.5f);
                        InitTextDate();
                        Invoke("MoveBaseText", 1);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 点击按钮后生成数字传送及源对象
    /// </summary>
    private void ProduceClickText() {
        // The picked number appears at the box's label and the tested number at the panel's
        // number. In factor tests the picked number becomes the visible rank text and the tested
        // number the target text, hidden until MoveTargetText. Multiple tests swap these roles.
        if (m_LevelType[m_currentTest] == 0) {//点击后倍数关卡中出现的值对象对应的文本
            InitText(ref m_CurrentTargetTextTarget, m_CurrentButtonNum.ToString(), m_buttonName.transform.Find("Text").transform.position);
            m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = m_TextColor;
            
            InitText(ref m_CurrentRankTextTarget, m_MultipleNumbers[m_currentTest].ToString(), m_IndicatePanelText_Text.transform.position);
            m_CurrentRankTextTarget.SetActive(false);
        } else if (m_LevelType[m_currentTest] == 1) {//点击后因数关卡中出现的值对象对应的文本
            InitText(ref m_CurrentRankTextTarget, m_CurrentButtonNum.ToString(), m_buttonName.transform.Find("Text").transform.position);
            m_CurrentRankTextTarget.GetComponent<TextMesh>().color = m_TextColor;
            
            InitText(ref m_CurrentTargetTextTarget, m_FactorNumbers[m_currentTest].ToString(), m_IndicatePanelText_Text.transform.position);
            m_CurrentTargetTextTarget.SetActive(false);
        }
    }

    /// <summary>
    /// 去点不需要的礼物盒(只保留当前点击的父对象，方便动画的播放)
    /// </summary>
    private void HideUnnecessaryTarget() {
        // Fades the whole box group, picked box included; Hide then deactivates it, and InitState
        // shows it again for the next pick.
        iTween.ColorTo(m_GiftBoxGroup, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_GiftBoxGroup, "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Deactivates the faded object, then requests an iTween back to alpha 1 so it is not left
    /// transparent.
    /// </summary>
    private void Hide(GameObject I) {
        I.SetActive(false);
        iTween.ColorTo(I, iTween.Hash("a", 1, "time", 0.5f));
    }

    /// <summary>
    ///隐藏文本
    /// </summary>
    private void HideText(GameObject I) {
        // Same as Hide, but the alpha request has time 0.
        I.SetActive(false);
        iTween.ColorTo(I, iTween.Hash("a", 1, "time", 0));
    }

    /// <summary>
    /// 初始化对象的数据
    /// </summary>
    private void InitTextDate() {//初始化与点击后参数一致的其他参数
        //添加当前生成的次数
        m_CurrentTimes++;
        //初始化基数和目标砖块
        if (m_LevelType[m_currentTest] == 0) {
            // Multiple tests: the tested number is the rank and the picked one the total. Factor
            // tests swap them, so picking 5 for 12 means rows of 5 holding 12 bricks.
            m_CurrentRankNumbers = m_MultipleNumbers[m_currentTest];
            m_CurrentTargetNumbers = m_CurrentButtonNum;
        } else if (m_LevelType[m_currentTest] == 1) {
            m_CurrentRankNumbers = m_CurrentButtonNum;
            m_CurrentTargetNumbers = m_FactorNumbers[m_currentTest];
        }

        //初始化大小比例，意义：如果数量大于一定的值就缩小（保持总体在一个可视范围内）
        m_targetScale = ChangeScale(m_targetBorderX, m_targetBorderY, 15, m_targetBorderY, m_CurrentRankNumbers, 1);//首先是固定数量的矩阵的大小
        // The pass above fits one row of rank bricks within 15 units wide. This line rounds the
        // row count up (12 in rows of 5 gives 3), the next pass fits that many rows within 6 high,
        // and the last fits rows of 10 within 12 wide and 6 high. Each pass starts from the
        // current m_targetScale, so the scale only shrinks.
        int Temp = (m_CurrentTargetNumbers % m_CurrentRankNumbers == 0)?(m_CurrentTargetNumbers/m_CurrentRankNumbers):(m_CurrentTargetNumbers/m_CurrentRankNumbers+ 1 );//生成相应的矩阵的大小
        m_targetScale = ChangeScale(m_targetBorderX, m_targetBorderY, m_targetBorderX, 6, Temp, 2);//在一次矩阵的基础上去调试大小
        m_targetScale = ChangeScale(m_targetBorderX, m_targetBorderY, 12, 6, m_CurrentTargetNumbers, 0);//在这之上(其他各项比例的基础上再次限制大小范围)

        //获得最高排数
        for (int i = 10; i < m_CurrentTargetNumbers; i++) {
            // The staging row length is the first i from 10 whose row, with 0.1 gaps, reaches 11
            // units. E.g. bricks 1.0 wide after scaling give 10, since 10 + 1.0 = 11.
            if (i * m_targetBorderX * m_targetScale + i * 0.1f >= 11.0f)
            {
                m_InitTargetRankNumbers = i;
                break;//每次循环都等于当前i的数量，溢出总体的X轴范围
            }
        }

        // No such i below the total, e.g. 12 bricks of 0.5 reach only 6.6 at i = 11, so all bricks
        // go in one staging row.
        if (m_InitTargetRankNumbers == 0) {//即如果在最初最高排数为0时，强制设定为当前总数量
            m_InitTargetRankNumbers = m_CurrentTargetNumbers;
        }
    }

    /// <summary>
    /// Lowers the scale in 0.01 steps until a block indey bricks across and TempNum bricks high
    /// fits strictly inside the limits. ScaleType 0 means rows of 10, 1 means one row of num, and 2
    /// means num rows of one. Height is checked first, and width is rechecked only if height
    /// shrank; otherwise only width is checked. E.g. 20 bricks 1.0 wide against a limit of 15 fall
    /// from 1 to about 0.74.
    /// </summary>
    private float ChangeScale(float targetX,float targetY,float limitsX, float limitsY,int num,int ScaleType) {
        TempScale = m_targetScale;
        bool IsTween = false;
        bool IsTweenx = false;
        int TempNum = 0;
        int indey = 0;
        if (ScaleType == 0) {
            TempNum = num%10 == 0 ?num/10 :(num/10)+1;
            indey = 10;
        }else if(ScaleType == 1){
            TempNum = 1;
            indey = num;
        }else if(ScaleType == 2){
            TempNum = num;
            indey = 1;
        }
        if (TempScale * targetY * TempNum > limitsY) {
            IsTween = true;
            while (IsTween) {
                if (targetY * TempScale * TempNum < limitsY) {
                    IsTween = false;
                } else {
                    TempScale -= 0.01f;
                }
            }
            if (TempScale * targetX * indey > limitsX) {
                IsTweenx = true;
                while (IsTweenx) {
                    if (TempScale * targetX * indey < limitsX) {
                        IsTweenx = false;
                    } else {
                        TempScale -= 0.01f;
                    }
                }
            }
        } else if (TempScale * targetX * indey > limitsX) {
            IsTweenx = true;
            while (IsTweenx) {
                if (TempScale * targetX * indey < limitsX) {
                    IsTweenx = false;
                } else {
                    TempScale -= 0.01f;
                }
            }
        }
        return TempScale;
    }

    /// <summary>
    /// 移动图线列表的内容
    /// </summary>
    /// <param name="Ist">当前需要移动的列表</param>
    /// <param name="targetIst">移动到的数量</param>
    private void MoveLineDotList(List<GameObject> Ist,List<GameObject> targetIst,string MethodName) {
        // Moves dot i to 0.5 above target i in 1 s after a 1 s delay. All dots share the delay, so
        // the last dot's oncomplete, sent to this object by name, fires once every dot has
        // arrived. targetIst needs at least Ist.Count entries.
        float Time = 0;
        for (int i = 0; i < Ist.Count; i++) {
            Time = 1;
            if (i == Ist.Count - 1) {
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y+0.5f, 0), "time", 1, "delay", Time, "easetype", iTween.EaseType.linear, "oncomplete", MethodName, "oncompletetarget", this.gameObject));
            }
            else {
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y + 0.5f, 0), "time", 1, "delay", Time, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// 移动目标参数列表的内容
    /// </summary>
    /// <param name="Ist">当前需要移动的列表</param>
    /// <param name="targetIst">移动到的数量</param>
    private void MoveTargetList(List<GameObject> Ist, List<GameObject> targetIst, string MethodName) {
        // Sends bricks to slots in reverse, brick Count-1-i to slot i, each starting 0.1 s after
        // the one before. The last tween starts last, so its oncomplete marks the end. With 12
        // bricks in rows of 5, slots 0 to 11 fill and 12 to 14 stay empty.
        float Time = 0;
        for (int i = 0; i < Ist.Count; i++) {
            Time += 0.1f;
            if (i == Ist.Count - 1) {
                iTween.MoveTo(Ist[Ist.Count - 1 - i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y, 0), "time", 1, "delay", Time, "easetype", iTween.EaseType.linear,"oncomplete", MethodName, "oncompletetarget", this.gameObject));
            } else {
                iTween.MoveTo(Ist[Ist.Count - 1 - i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y, 0), "time", 1, "delay", Time, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// 将拥有文本的容器数值移动底座处
    /// </summary>
    private void MoveBaseText() {
        // Brings the rank text down to one unit above the ground's top at the text goal's x, then
        // calls ProduceBase.
        if (m_CurrentRankTextTarget != null) {
            m_CurrentRankTextTarget.SetActive(true);
            m_CurrentRankTextTarget.GetComponent<TextMesh>().color = m_TextColor;
            iTween.MoveTo(m_CurrentRankTextTarget, iTween.Hash("position", new Vector3(m_TextMoveGoalDot.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + 1, 0), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceBase", "oncompletetarget", this.gameObject));
        } else {
            Debug.Log("当前需要生成的底座字体为空");
        }

    }

    /// <summary>
    /// 生成底座(内容包括:底座，底座移动线)
    /// </summary>
    private void ProduceBase() {
        // Puts the base anchor at the rightmost column so the leftward row is centred. E.g. rank 4
        // with scaled bricks 1.0 wide gives x = 1.5 and bases at 1.5, 0.5, -0.5 and -1.5. The move
        // dots start 0.4 below the text, the same point Update's lines start from.
        m_BaseGoalDot.transform.position = new Vector3(((m_CurrentRankNumbers / 2.0f) - 0.5f) * m_targetBorderX * m_targetScale, m_BaseGoalDot.transform.position.y, m_BaseGoalDot.transform.position.z);
        //初始化底座容器
        m_IsInitBaseLine = true;
        InitMoveDot(m_BaseMoveDotIst, m_CurrentRankNumbers, new Vector3(m_CurrentRankTextTarget.transform.position.x, m_CurrentRankTextTarget.transform.position.y - 0.4f, 0));
        InitBase(m_CurrentRankNumbers, m_targetScale, m_BaseGoalDot);
        //移动动画
        MoveBaseLineDot();
    }

    /// <summary>
    /// When the base dots arrive, ProduceTargerPos runs by name.
    /// </summary>
    private void MoveBaseLineDot() {
        MoveLineDotList(m_BaseMoveDotIst, m_BaseIst, "ProduceTargerPos");
    }

    /// <summary>
    /// 生成目标坐标
    /// </summary>
    private void ProduceTargerPos() { 
        // Reveals the bases and builds rows times rank slots, enough for a full last row; e.g. 12
        // with rank 5 gives 3 rows and 15 slots. The first slot is centred half a scaled brick
        // above the base anchor, over the rightmost base.
        for (int i = 0; i < m_BaseIst.Count; i++) {
            m_BaseIst[i].SetActive(true);
        }
        int TempMaxNum = (m_CurrentTargetNumbers % m_CurrentRankNumbers == 0)? m_CurrentTargetNumbers/m_CurrentRankNumbers: m_CurrentTargetNumbers / m_CurrentRankNumbers + 1;
        int TempNum = TempMaxNum * m_CurrentRankNumbers;
        Vector3 GoalPoi = new Vector3(m_BaseGoalDot.transform.position.x, m_BaseGoalDot.transform.position.y + (m_targetBorderY/2) * m_targetScale, 0);
        InitTargetPos(TempNum, m_targetScale,m_CurrentRankNumbers, GoalPoi);
        Invoke("MoveTargetText", 0.5f);
    }

    /// <summary>
    /// 移动目标文本(纪录底座的数值)到生成的底座上方
    /// </summary>
    private void MoveTargetText() {
        // Ends the base lines, swaps the rank text for the target text, and brings that text to
        // the text goal before ProduceTarget runs.
        m_IsInitBaseLine = false;
        ClearLine();
        m_CurrentRankTextTarget.SetActive(false);
            if (m_CurrentTargetTextTarget != null)
            {
            m_CurrentTargetTextTarget.SetActive(true);
            m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = m_TextColor;
            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("position", m_TextMoveGoalDot.transform.position, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceTarget", "oncompletetarget", this.gameObject));
            } else {
            Debug.Log("当前需要生成的物体字体为空");
            }
    }

    /// <summary>
    /// 生成目标砖块（内容包括：目标砖块，目标移动线）
    /// </summary>
    private void ProduceTarget() {
        //位置对象的偏移
        m_TargetGoalDot.transform.position = new Vector3(m_TargetGoalDot.transform.position.x - (m_InitTargetRankNumbers / 2f) * m_targetBorderX * m_targetScale, m_TargetGoalDot.transform.position.y, 0);
        // The line above shifts the staging anchor left by half a staging row, from its current
        // position. That is why FinishState puts it back to (0, 1.5) before the next pick.
        m_IsInitTargetLine = true;
        InitMoveDot(m_TargetMoveDotIst, m_CurrentTargetNumbers, new Vector3(m_CurrentTargetTextTarget.transform.position.x, m_CurrentTargetTextTarget.transform.position.y - 0.4f, 0));
        InitTarget(m_CurrentTargetNumbers, m_targetScale, m_InitTargetRankNumbers,m_TargetGoalDot);
        MoveTargetLineDot();
    }

    private void MoveTargetLineDot() {
        MoveLineDotList(m_TargetMoveDotIst, m_TargetIst, "ShowTarget");
    }

    /// <summary>
    /// 展示目标砖块进行运动
    /// </summary>
    private void ShowTarget() {
        // Bricks appear once their dots arrive. The lines go after 0.5 s and the bricks move to
        // the grid after 1 s.
        for (int i = 0; i < m_TargetIst.Count; i++) {
            m_TargetIst[i].SetActive(true);
        }
        Invoke("HideTargetLine", 0.5f);
        Invoke("MoveTarget", 1);
    }

    private void HideTargetLine() {
        m_IsInitTargetLine = false;
        ClearLine();
    }

    private void MoveTarget() {
        MoveTargetList(m_TargetIst, m_TargetPosIst,"JudgeResult");
    }

    /// <summary>
    /// 开始判定结果
    /// </summary>
    private void JudgeResult() {
        //判断当前操作是否正确
        if (m_TargetIst.Count % m_CurrentRankNumbers == 0) {
            // A pick is right when the bricks fill whole rows: 12 in rows of 4 is right, while 12
            // in rows of 5 leaves 2 over and is wrong. Factor successes go straight to
            // FactorRightEffect; wrong picks flash after 0.5 s.
            m_currentTestIsCorrect = true;
            if (m_LevelType[m_currentTest] == 0) {
                Invoke("MultipleRightEffect", 0.5f);
            } else if (m_LevelType[m_currentTest] == 1) {
                FactorRightEffect();
            }
        } else {
            m_currentTestIsCorrect = false;
            Invoke("ErrorEffect",0.5f);
        }
    }
    /// <summary>
    /// 倍数的正确效果
    /// </summary>
    private void MultipleRightEffect() {
        //生成文本
        Vector3 TempVecter = Vector3.zero;
        // Writes "rows X rank" above the grid. The sign goes at the grid's centre column, 0.5
        // above the full rows, with the numbers 0.6 to each side plus 0.165 for a two-digit
        // number; after 0.5 s the three texts fade.
        Vector3 TempNum1 = Vector3.zero;
        Vector3 TempNum2 = Vector3.zero;
        int TempContainerNum = m_CurrentTargetNumbers/m_CurrentRankNumbers;
        TempVecter = new Vector3((m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale * ((m_CurrentRankNumbers/2.0f)-0.5f))), m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempContainerNum + 0.5f, 0);
        if (TempContainerNum < 10) {
            TempNum1 = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale * ((m_CurrentRankNumbers / 2.0f) - 0.5f)) - (m_CurrentTextFontSize/100f), m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempContainerNum + 0.5f, 0);
        } else {
            TempNum1 = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale * ((m_CurrentRankNumbers / 2.0f) - 0.5f)) - (m_CurrentTextFontSize / 100f) - (m_NumberTextOffset/2), m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempContainerNum + 0.5f, 0);
        } if (m_CurrentRankNumbers < 10) {
            TempNum2 = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale * ((m_CurrentRankNumbers / 2.0f) - 0.5f)) + (m_CurrentTextFontSize / 100f), m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempContainerNum + 0.5f, 0);
        } else {
            TempNum2 = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale * ((m_CurrentRankNumbers / 2.0f) - 0.5f)) + (m_CurrentTextFontSize / 100f) + (m_NumberTextOffset/2), m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempContainerNum + 0.5f, 0);
        }
        InitText(ref m_EndTargetText_High,(m_CurrentTargetNumbers / m_CurrentRankNumbers).ToString(), TempNum1);
        InitText(ref m_EndTargetText_Sign, "X", TempVecter);
        InitText(ref m_EndTargetText_Wight, m_CurrentRankNumbers.ToString(), TempNum2);
       

        m_EndTargetText_High.GetComponent<TextMesh>().color = m_TextColor;
        m_EndTargetText_Sign.GetComponent<TextMesh>().color = m_TextColor;
        m_EndTargetText_Wight.GetComponent<TextMesh>().color = m_TextColor;
        Invoke("InvokeMultipleTextEffect", 0.5f);
    }

    private void InvokeMultipleTextEffect() {
        iTween.ColorTo(m_EndTargetText_High, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText", "oncompleteparams", m_EndTargetText_High, "oncompletetarget", this.gameObject));
        iTween.ColorTo(m_EndTargetText_Sign, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText", "oncompleteparams", m_EndTargetText_Sign, "oncompletetarget", this.gameObject));
        iTween.ColorTo(m_EndTargetText_Wight, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText", "oncompleteparams", m_EndTargetText_Wight, "oncompletetarget", this.gameObject));
        StartCoroutine(MultipleFinishTextEffect(m_currentTestIsCorrect));
    }

    
    /// <summary>
    /// Draws the grid's sides and labels them. The side graphic goes at the top-left corner, the
    /// row count left of the grid at half height, and the rank above the centre. After 1 s all
    /// three move under the panel's number; the arms shrink, the graphic turns -45 degrees, and the
    /// row count and rank land at -0.5 and +0.5. The rank's arrival calls InvokeFinishTextEffect.
    /// </summary>
    private void FactorRightEffect() {
        iTween.ColorTo(m_CurrentTargetTextTarget, iTween.Hash("a", 0, "time", 1, "oncomplete", "HideText", "oncompleteparams", m_CurrentTargetTextTarget, "oncompletetarget", this.gameObject));
        int TempMaxHigher = m_CurrentTargetNumbers / m_CurrentRankNumbers;//纵轴的最高高度值
        // The base anchor is the centre of the rightmost column, so the grid's left edge lies rank
        // - 0.5 scaled widths further left.
        Vector3 TempPos1 = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale * (m_CurrentRankNumbers-0.5f)), m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempMaxHigher, 0);
        InitLengthOfSide(m_CurrentRankNumbers* m_targetScale, m_CurrentTargetNumbers / m_CurrentRankNumbers * m_targetScale, TempPos1);
        Vector3 TempPos2 = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale * m_CurrentRankNumbers) - 0.2f, m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempMaxHigher/2, 0);
        InitText(ref m_EndTargetText_High,(m_CurrentTargetNumbers / m_CurrentRankNumbers).ToString(), TempPos2);
        Vector3 TempPos3 = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale * (m_CurrentRankNumbers / 2.0f-0.5f)), m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempMaxHigher + 0.5f, 0);
        InitText(ref m_EndTargetText_Wight, m_CurrentRankNumbers.ToString(),TempPos3);


        iTween.MoveTo(m_LengthOfSide, iTween.Hash("position",new Vector3(m_IndicatePanelText_Text.transform.position.x,m_IndicatePanelText_Text.transform.position.y-0.5f,0),"time",1,"delay",1,"easetype", iTween.EaseType.linear));
        iTween.ScaleTo(m_LengthOfSide.transform.Find("X").gameObject, iTween.Hash("x",0.5f,"time", 1, "delay", 1, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(m_LengthOfSide.transform.Find("Y").gameObject, iTween.Hash("x", 0.5f, "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));
        iTween.RotateAdd(m_LengthOfSide, iTween.Hash("z",-45,"time",1,"delay",1,"easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_EndTargetText_High,iTween.Hash("position",new Vector3(m_IndicatePanelText_Text.transform.position.x -0.5f, m_IndicatePanelText_Text.transform.position.y-1.2f, 0),"time",1,"delay",1,"easetype",iTween.EaseType.linear));
        iTween.MoveTo(m_EndTargetText_Wight,iTween.Hash("position",new Vector3(m_IndicatePanelText_Text.transform.position.x+0.5f, m_IndicatePanelText_Text.transform.position.y-1.2f, 0),"time",1,"delay",1,"easetype", iTween.EaseType.linear,"oncomplete","InvokeFinishTextEffect","oncompletetarget",this.gameObject));
    }

    /// <summary>
    /// Fades the side graphic and the row count, then starts the factor ending with the judged
    /// result.
    /// </summary>
    private void InvokeFinishTextEffect() {
        iTween.ColorTo(m_LengthOfSide, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText", "oncompleteparams", m_CurrentTargetTextTarget, "oncompletetarget", this.gameObject));
        iTween.ColorTo(m_EndTargetText_High, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText", "oncompleteparams", m_CurrentTargetTextTarget, "oncompletetarget", this.gameObject));
        StartCoroutine(FactorFinishTextEffect(m_currentTestIsCorrect));
    } 

    /// <summary>
    /// 错误操作的效果
    /// </summary>
    private void ErrorEffect() {
        // Marks the top row: the row count is rounded up, and the failure point goes at the grid's
        // left edge on the ground. A row of rank rims, running leftward from the rightmost column,
        // is centred on the top row. E.g. 12 in rows of 5 outlines row 3, which holds only 2
        // bricks.
        int RankY = m_CurrentTargetNumbers % m_CurrentRankNumbers == 0 ? m_CurrentTargetNumbers / m_CurrentRankNumbers : m_CurrentTargetNumbers / m_CurrentRankNumbers + 1;
        m_ErrorGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale * (m_CurrentRankNumbers - 0.5f)), m_BaseGoalDot.transform.position.y, 0);
        m_TargetRimGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x, m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * (RankY-0.5f), 0);
        InitTargetRim(m_CurrentRankNumbers, m_targetScale,m_CurrentRankNumbers, m_TargetRimGoalDot);
        StartCoroutine(ErrorFlicker(m_TargetRimIst, 0.25f));
    }

    /// <summary>
    /// After 0.5 s it alternates the error colour and white twice at FlickerTime steps, 1.5 s in
    /// all at 0.25. It then runs the ending for the test's type with the stored result.
    /// </summary>
    private IEnumerator ErrorFlicker(List<GameObject> Ist, float FlickerTime) {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Ist.Count; i++) {
            Ist[i].GetComponent<SpriteRenderer>().color = m_ErrorColor;
        }
        yield return new WaitForSeconds(FlickerTime);
        for (int i = 0; i < Ist.Count; i++) {
            Ist[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
        yield return new WaitForSeconds(FlickerTime);
        for (int i = 0; i < Ist.Count; i++) {
            Ist[i].GetComponent<SpriteRenderer>().color = m_ErrorColor;
        }
        yield return new WaitForSeconds(FlickerTime);
        for (int i = 0; i < Ist.Count; i++) {
            Ist[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
        yield return new WaitForSeconds(FlickerTime);
        if (m_LevelType[m_currentTest] == 0) {
            StartCoroutine(MultipleFinishTextEffect(m_currentTestIsCorrect));
        } else if (m_LevelType[m_currentTest] == 1) {
            StartCoroutine(FactorFinishTextEffect(m_currentTestIsCorrect));
        } else {
            Debug.Log("关卡类型超出设定");
        }
    }

    /// <summary>
    /// Same ending as FactorFinishTextEffect, but it moves the picked number's text, which holds
    /// the total in multiple tests.
    /// </summary>
    private IEnumerator MultipleFinishTextEffect(bool IsRight) {
        yield return new WaitForSeconds(0.5f);
        float TempOffsetX = 0;
        if (IsRight) {
            if (m_CurrentButtonNum < 10) {
                TempOffsetX = 0;
            } else {
                TempOffsetX = m_NumberTextOffset;
            }
            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("position", new Vector3(m_IndicatePanelText_Find.transform.position.x - ( TempOffsetX/2 ), m_IndicatePanelText_Find.transform.position.y - 0.5f, 0), "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.ColorTo(m_IndicatePanelText_Find, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "HideText", "oncompleteparams", m_IndicatePanelText_Find, "oncompletetarget", this.gameObject));
            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MultipleTextChangeColor", "oncompleteparams", IsRight, "oncompletetarget", this.gameObject));
        } else {
            if (m_CurrentButtonNum < 10) {
                TempOffsetX = m_CurrentTextFontSize / 100f;
            } else {
                TempOffsetX = m_CurrentTextFontSize / 100f + m_NumberTextOffset / 2;
            }
            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("position", new Vector3(m_IndicatePanelText_Find.transform.position.x - (TempOffsetX / 2), m_IndicatePanelText_Find.transform.position.y - 0.5f, 0), "time", 0.5f, "easetype", iTween.EaseType.linear));
            m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "不";
            iTween.MoveBy(m_IndicatePanelText, iTween.Hash("x", TempOffsetX/2, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MultipleTextChangeColor", "oncompleteparams", IsRight, "oncompletetarget", this.gameObject));
        }
    }
    /// <summary>
    /// Called as an oncomplete target, so the flag arrives through oncompleteparams.
    /// </summary>
    private void MultipleTextChangeColor(bool IsRight) {
        if (IsRight) {
            m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = m_RightColor;
            for (int i = 0; i < m_IndicatePanelText.transform.childCount; i++) {
                m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = m_RightColor;
            }
            Invoke("FinishState", 1);
        } else {
            m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = new Color32(255, 96, 96, 255);
            for (int i = 0; i < m_IndicatePanelText.transform.childCount; i++) {
                m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = new Color32(255, 96, 96, 255);
            }
            m_NextLevelState = LevelState.Finish;
            Invoke("FinishState", 1);
        }
    }
    /// <summary>
    /// Puts the rank into the panel sentence. Right: the number, shifted 0.165 left if two-digit,
    /// rises into the first word's place as that word fades. Wrong: a new rank text above the grid
    /// moves under the first word, that word's text is replaced, and the sentence slides right by
    /// half the offset. With one digit the offset of 0.6 leaves the number at first-word x - 0.3
    /// and the word at + 0.3. Both paths end in FactorTextChangeColor.
    /// </summary>
    private IEnumerator FactorFinishTextEffect(bool IsRight) {
        yield return new WaitForSeconds(0.5f);
        float TempOffsetX = 0;
        if (IsRight) {
            if (m_CurrentButtonNum < 10) {
                TempOffsetX = 0;
            } else {
                TempOffsetX = m_NumberTextOffset;
            }
            iTween.MoveTo(m_EndTargetText_Wight, iTween.Hash("position", new Vector3(m_IndicatePanelText_Find.transform.position.x - (TempOffsetX / 2), m_IndicatePanelText_Find.transform.position.y - 0.5f, 0), "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.ColorTo(m_IndicatePanelText_Find, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "HideText", "oncompleteparams", m_IndicatePanelText_Find, "oncompletetarget", this.gameObject));
            iTween.MoveTo(m_EndTargetText_Wight, iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "FactorTextChangeColor", "oncompleteparams", IsRight, "oncompletetarget", this.gameObject));
        } else {
            int TempRankNum = m_CurrentTargetNumbers / m_CurrentRankNumbers;
            Vector3 m_EndTargetText_WightPos = new Vector3(m_BaseGoalDot.transform.position.x - (m_targetBorderX * m_targetScale * ((m_CurrentRankNumbers/2.0f) - 0.5f)), m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempRankNum + 1, 0);
            InitText(ref m_EndTargetText_Wight, m_CurrentRankNumbers.ToString(), m_EndTargetText_WightPos);

            if (m_CurrentButtonNum < 10) {
                TempOffsetX = m_CurrentTextFontSize / 100f;
            } else {
                TempOffsetX = m_CurrentTextFontSize / 100f + m_NumberTextOffset / 2;
            }
            iTween.MoveTo(m_EndTargetText_Wight, iTween.Hash("position", new Vector3(m_IndicatePanelText_Find.transform.position.x - (TempOffsetX / 2), m_IndicatePanelText_Find.transform.position.y - 0.5f, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "不";
            iTween.MoveBy(m_IndicatePanelText, iTween.Hash("x", TempOffsetX/2, "time", 0.5f,"easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_EndTargetText_Wight, iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5f, "delay", 1, "easetype", iTween.EaseType.linear, "oncomplete", "FactorTextChangeColor", "oncompleteparams", IsRight, "oncompletetarget", this.gameObject));
        }
    }
    /// <summary>
    /// Colours the number and the sentence green or red. A wrong answer also forces the test to
    /// end, and FinishState runs 1 s later in both cases.
    /// </summary>
    private void FactorTextChangeColor(bool IsRight) {
        if (IsRight) {
            m_EndTargetText_Wight.GetComponent<TextMesh>().color = m_RightColor;
            for (int i = 0; i < m_IndicatePanelText.transform.childCount; i++) {
                m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = m_RightColor;
            }
            Invoke("FinishState", 1);
        } else {
            m_EndTargetText_Wight.GetComponent<TextMesh>().color = new Color32(255, 96, 96, 255);
            for (int i = 0; i < m_IndicatePanelText.transform.childCount; i++) {
                m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = new Color32(255, 96, 96, 255);
            }
            m_NextLevelState = LevelState.Finish;
            Invoke("FinishState", 1);
        }
    }

    /// <summary>
    /// 状态转移方法
    /// </summary>
    private void FinishState() {
        // Play clears this pick's objects and numbers, restores the moved anchors, unlocks input
        // and reopens the boxes. Finish, on success, lifts bricks, bases and rims 1 unit before
        // finishing. m_LevelState then takes whatever m_NextLevelState holds after the branch; a
        // None next state does nothing.
        if (m_NextLevelState != LevelState.None) {
            switch (m_NextLevelState) {
                case LevelState.Play:
                    ClearTempTarget();
                    NewTestDte();
                    m_BaseGoalDot.transform.position = m_Ground.transform.position;
                    m_TargetRimGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x, m_BaseGoalDot.transform.position.y + m_targetBorderY/2, 0);
                    m_TargetGoalDot.transform.position = new Vector3(0, 1.5f, 0);
                    m_duringAnimation = false;
                    InitState();
                    break;
                case LevelState.Finish:
                    if (m_currentTestIsCorrect) {
                        iTween.MoveBy(m_TargetGroup, iTween.Hash("y", 1, "time", 1, "easetype", iTween.EaseType.linear));
                        iTween.MoveBy(m_BaseGroup, iTween.Hash("y", 1, "time", 1, "easetype", iTween.EaseType.linear));
                        iTween.MoveBy(m_TargetRimGroup, iTween.Hash("y", 1, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish" ,"oncompletetarget", this.gameObject));
                    } else {
                        InvokeFinish();
                    }
                    m_NextLevelState = LevelState.None;
                    break;
            }
            m_LevelState = m_NextLevelState;
        }
    }

    private void InvokeFinish() {
        Invoke("Finish", 0.5f);
    }
    /// <summary>
    /// 当前关卡结束的设置
    /// </summary>
    private void Finish() {
        // Shows the player in both cases. Success advances m_currentTest and reports progress,
        // e.g. 2/4 = 0.5 after the second test. Failure places the beacon at the failure point
        // that ErrorEffect set and reports failure.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect) {
            m_currentTest ++;
            float level = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(level);
        } else {
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// 失败的动画
    /// </summary>
    private void FailedEffect() {
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }

    

    /// <summary>
    /// 清楚章节中的临时对象
    /// </summary>
    private void ClearTempTarget() {
        // Destroying a group destroys its children, so the lists only need clearing. The gift
        // boxes, panel and cover are kept for the next pick.
        if (m_TargetGroup != null) {
            Destroy(m_TargetGroup);
        } if (m_TargetRimGroup != null) {
            Destroy(m_TargetRimGroup);
        } if (m_BaseGroup != null) {
            Destroy(m_BaseGroup);
        } if (m_TextGroup != null) {
            Destroy(m_TextGroup);
        } if (m_TargetPosGroup != null) {
            Destroy(m_TargetPosGroup);
        } if (m_LengthOfSide != null) {
            Destroy(m_LengthOfSide);
        }
        m_TargetIst.Clear();
        m_TargetRimIst.Clear();
        m_TargetPosIst.Clear();
        m_BaseIst.Clear();
        m_BaseMoveDotIst.Clear();
        m_TargetMoveDotIst.Clear();
    }


    /// <summary>
    /// 清除一次测试中的容器
    /// </summary>
    private void NewTestDte() {
        // Zeroing m_InitTargetRankNumbers matters because InitTextDate sets it only when a staging
        // row overflows, and otherwise checks it against 0.
        m_targetScale = 1;
        m_CurrentRankNumbers = 0;
        m_CurrentTargetNumbers = 0;
        m_InitTargetRankNumbers = 0;
    }
    /// <summary>
    /// 清除整个关卡中的临时对象
    /// </summary>
    private void ClearALLTarget() {
        // Also removes the per-test objects, for a full rebuild.
        ClearTempTarget();
        if (m_GiftBoxGroup != null) {
            Destroy(m_GiftBoxGroup);
        }
        if (m_BlackCanvas != null) {
            Destroy(m_BlackCanvas);
        }
        if (m_IndicatePanel != null) {
            Destroy(m_IndicatePanel);
        }
        m_GiftBoxIst.Clear();
        m_GiftBoxClickIst.Clear();
    }
    /// <summary>
    /// Rebuilds the current test from the stored arrays. It clears everything and resets the pick
    /// counters, and returns both states to None so InitState replays the opening animation.
    /// </summary>
    protected override void NewTest() {
        ClearALLTarget();
        m_duringAnimation = false;
        m_IsFactor = true;
        m_IsMultiple = true;
        NewTestDte();
        m_CurrentTimes = 0;
        m_IsClickButton = null;
        m_LevelState = LevelState.None;
        m_NextLevelState = LevelState.None;
        BuildSectionUI();
    }
}
