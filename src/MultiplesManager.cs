/*
 * Runs a number game: the player picks labelled boxes, and each pick is tested by stacking one
 * number's items in rows on a base as wide as the other number. Start loads prefabs, sets fonts
 * and background, draws every task's numbers and box positions ahead of time, then builds the
 * panel and boxes for the task at m_currentTest. A pick gates input and starts a chain of Invoke,
 * iTween and coroutine steps that share m_CurrentRankNumbers, m_CurrentTargetNumbers and
 * m_targetScale, while Update redraws guide lines. FinishState then reopens the boxes for another
 * pick or ends the task.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;
using System.Collections.Generic;

public class MultiplesManager : SectionManager
{
    /// <summary>
    /// Layout modes. The ArrangeTarget overloads and CentreArrangeTarget each act only on their own
    /// subset of these values and do nothing for the rest. Passing a centring mode to
    /// ArrangeTarget, for example, leaves the list untouched.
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

    /// <summary>
    /// Task phases. InitState acts on m_LevelState, while the pick sequence and InitState write
    /// m_NextLevelState. FinishState copies the next state into the current one when it ends.
    /// </summary>
    private enum LevelState
    {
        None,
        Play,
        Finish
    }

	private LevelState m_LevelState = LevelState.None;
    private LevelState m_NextLevelState = LevelState.None;

    private GameObject m_buttonName;
    /// <summary>
    /// Number of tasks in a run. It sizes every per-task array in InitGameVariables and bounds the
    /// distinct-number draws in InitMultiple and InitFactor. Finish divides the finished count by
    /// it to get the status bar fraction.
    /// </summary>
    private int m_maxTest = 4;
    //储存按下的按钮
    private int m_CurrentButtonNum = 0;
    /// <summary>
    /// On tablets, the box a press began on. Down sets it, an exit from that same box clears it,
    /// and up commits a pick only while it is set.
    /// </summary>
    private GameObject m_IsClickButton = null;
    private int m_currentLevel;
    private int m_currentTest;
    /// <summary>
    /// Result of the current pick, set in JudgeResult. The finish text coroutines, FinishState and
    /// Finish all branch on it, and only a true value advances m_currentTest.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Input gate: MouseActions returns at once while it is true. The intro in InitState and each
    /// pick set it. Open, FinishState before reopening the boxes, and NewTest clear it.
    /// </summary>
    private bool m_duringAnimation;
    //模式设定、默认设定
    private int m_FactorMinIndex = 15;
    /// <summary>
    /// Read only by SetRightFactor and the factor error draw. A target n keeps divisors from n /
    /// m_FactorMinIndex + 1 up to m_FactorRange, and both are 15 by default.
    /// </summary>
    private int m_FactorRange = 15;
    private int m_CurrentTextFontSize = 60;
    /// <summary>
    /// Extra width, in world units, given to a two-digit number when the panel words and equation
    /// labels are spaced around it.
    /// </summary>
    private float m_NumberTextOffset = 0.33f;
    /// <summary>
    /// Scratch flag for RandomTarget. It stays true while the current candidate has not been found
    /// to overlap an earlier box.
    /// </summary>
    private bool m_IsAccord;
    //底图的左右范围、上下范围、临时范围存储
    private Vector2 m_ShoesPosX = new Vector2(-7, 7);
    private Vector2 m_ShoesPosY = new Vector2(-2.5f, 2);
    /// <summary>
    /// Last drawn candidate position in RandomTarget. These fields are only read inside that
    /// method.
    /// </summary>
    private float m_positionXTemp;
    private float m_positionYTemp;
    /// <summary>
    /// Unscaled width and height of one item sprite, read in InitBackGround. Every layout
    /// multiplies them by m_targetScale.
    /// </summary>
    private float m_targetBorderX = 0;
    private float m_targetBorderY = 0;
    /// <summary>
    /// Shared scale for the base cells, slots, items and rims of the current pick. InitTextDate
    /// shrinks it through ChangeScale, and NewTestDte puts it back to 1.
    /// </summary>
    private float m_targetScale = 1;
    /// <summary>
    /// Working value inside ChangeScale. Each call seeds it from m_targetScale.
    /// </summary>
    private float TempScale = 0;
    //生成次数记录、当前生成数字、当前目标数字
    private int m_CurrentTimes = 0;
    private int m_CurrentRankNumbers = 0;
    private int m_CurrentTargetNumbers =0;
    private int m_InitTargetRankNumbers = 0;
    //点击按钮后生成的数字文本对象
    private GameObject m_CurrentRankTextTarget;
    private GameObject m_CurrentTargetTextTarget;
    private GameObject TempCurrentText;
    //最后结算时生成的文本对象
    private GameObject m_EndTargetText_High;
    private GameObject m_EndTargetText_Wight;
    private GameObject m_EndTargetText_Sign;

    //创建储存各个关卡的需要的数字的数组 与 各个关卡的数字参数存储数组
    private int[] m_LevelType;  //0表示倍数    1表示因数
    private int[] m_MultipleNumbers;
    private int[] m_FactorNumbers;
    /// <summary>
    /// Correct and wrong answer counts per task. Their sum is the number of gift boxes for that
    /// task, and m_RightTimes also sets how many picks the task needs.
    /// </summary>
    private int[] m_RightTimes;
    private int[] m_ErrorTimes;
    /// <summary>
    /// Per-task lists built in InitGameVariables: right answers, wrong answers, box positions and
    /// box labels. The labels are the right answers followed by the wrong ones, and
    /// m_TargetRandomPos[i][k] and m_ButtonText[i][k] belong to the same box.
    /// </summary>
    private List<int>[] m_RightNumIstbers;
    private List<int>[] m_ErrorNumbers;
    private List<Vector3>[] m_TargetRandomPos;
    private List<int>[] m_ButtonText;
    /// <summary>
    /// Candidate factors for each task, filled by SetRightFactor and read only in the factor
    /// branch.
    /// </summary>
    private List<int>[] m_TempFactorIst;

    //双序列表以供利用筛选合并排序方法进行存储各关卡参数的排序
    private List<int> m_MultipleSort = new List<int>();
    private List<int> m_FactorSort = new List<int>();
    private List<int> m_ArrageSort = new List<int>();

    //预制物体的声明
    private GameObject m_GroundPrefab;
    private GameObject m_FunctionGotPrefab;
    private GameObject m_TextPerfab;
    private GameObject m_IndicatePanelPrefab;
    private GameObject m_GiftBoxPrefab;
    private GameObject m_LengthOfSidePrefab;
    private GameObject m_BasePrefab;
    private GameObject m_TargetPrefab;
    private GameObject m_TargetPosPrefab;
    private GameObject m_TargetRimPrefab;
    private GameObject m_BlackCanvasPrefab;
    //生成的物体实例的存储
    private GameObject m_Ground;
    private GameObject m_FunctionGot;
    private GameObject m_Text;
    private GameObject m_BlackCanvas;
    private GameObject m_IndicatePanel;
    private GameObject m_IndicatePanelText;
    private GameObject m_IndicatePanelText_Find;
    private GameObject m_IndicatePanelText_If;
    private GameObject m_IndicatePanelText_Text;
    private GameObject m_IndicatePanelText_Type;
    private GameObject m_GiftBox;
    private GameObject m_GiftBoxText;
    private GameObject m_LengthOfSide;
    private GameObject m_LengthOfSide_X;
    private GameObject m_LengthOfSide_Y;
    private GameObject m_Base;
    private GameObject m_Target;
    private GameObject m_TargetRim;
    private GameObject m_TargetPos;
    //生成实例的父类对象
    private GameObject m_TargetPosGroup;
    private GameObject m_TargetGroup;
    private GameObject m_TargetRimGroup;
    private GameObject m_BaseGroup;
    private GameObject m_GiftBoxGroup;
    private GameObject m_TextGroup;
    //生成实例的存储
    private List<GameObject> m_TargetIst = new List<GameObject>();
    private List<GameObject> m_TargetRimIst = new List<GameObject>();
    private List<GameObject> m_TargetPosIst = new List<GameObject>();
    private List<GameObject> m_BaseIst = new List<GameObject>();
    private List<GameObject> m_GiftBoxIst = new List<GameObject>();
    private List<GameObject> m_GiftBoxClickIst = new List<GameObject>();
    private List<GameObject> m_BaseMoveDotIst = new List<GameObject>();
    private List<GameObject> m_TargetMoveDotIst = new List<GameObject>();
    //目标位置的实例对象
    private GameObject m_IndicatePanelGoalDot;
    private GameObject m_BaseGoalDot;
    private GameObject m_TargetRimGoalDot;
    private GameObject m_TargetGoalDot;
    private GameObject m_ErrorGoalDot;
    private GameObject m_TextMoveGoalDot;
    private GameObject m_FactorTextXGoalDot;
    private GameObject m_FactorTextYGoalDot;

    ////引导线使用的字体颜色、引导线颜色
    private Color32 m_RightColor = new Color32(17,189,68,255);
    private Color32 m_ErrorColor = new Color32(255,96,96,255);
    private Color32 m_LineColor = new Color32(60,120,210,255);
    private Color32 m_TextColor = new Color32(60,120,210,255);
    //引导线脚本
    private VectorLine m_line;
    private List<VectorLine> m_listLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused for every guide line. SetLine overwrites both points before each
    /// VectorLine is built.
    /// </summary>
    private List<Vector2> m_linePos = new List<Vector2>
        {Vector2.zero,Vector2.zero };
    //判断状态
    private bool m_IsInitBaseLine;
    private bool m_IsInitTargetLine;
    private bool m_IsStatisticsYLine;
    private bool m_IsStatisticsXLine;
    private bool m_IsFactor =true;
    private bool m_IsMultiple=true;

    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;



    void Start()
    {
        // Order matters. LoadAssetBundle fills the prefab fields that InitAllfont edits, and
        // InitBackGround creates the ground and reads the item size. InitGameVariables needs the
        // gift box prefab, and BuildSectionUI uses all of the above.
        BuildCommonUI();
        m_currentTest = 0;
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        InitGameVariables();
        BuildSectionUI();
    }

    /// <summary>
    /// Guide lines follow the moving dots each frame and stop once the flags are cleared.
    /// </summary>
    void Update()
    {
        // p_blocked comes from the base class. While it is set, no lines are redrawn and the ones
        // already drawn stay as they are.
        if (!p_blocked)
        {
            if (m_IsInitBaseLine == true)
            {
                // Both guide sets start 0.4 below their label, so the lines leave from under the
                // number.
                SetLine(m_CurrentRankTextTarget, m_BaseMoveDotIst, 0, -0.4f, 0, 0);
            }

            if(m_IsInitTargetLine==true)
            {
                SetLine(m_CurrentTargetTextTarget, m_TargetMoveDotIst, 0, -0.4f, 0, 0);
            }
        }
    }
    /// <summary>
    /// Loads every prefab by asset name from p_assetBundle. The later Instantiate calls and
    /// InitAllfont all read these fields, so this must run first.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerGround");
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerFunctionGot");
        m_TextPerfab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerText");
        m_IndicatePanelPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerIndicatePanel");
        m_GiftBoxPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerGiftBox");
        m_LengthOfSidePrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerLengthOfSide");
        m_BasePrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerBase");
        m_TargetPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerTarget");
        m_TargetRimPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerTargetRim");
        m_BlackCanvasPrefab = p_assetBundle.LoadAsset<GameObject>("BlackCanvas");
        m_TargetPosPrefab = p_assetBundle.LoadAsset<GameObject>("MultiplesManagerTargetPos");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Chocolate");
    }

    private void InitAllfont()
    {
        // Changes the prefab assets themselves, so every text instance made later inherits this
        // font, material and size of 60. The same 60 gives the 0.6 unit offsets
        // (m_CurrentTextFontSize / 100) used in the finish effects.
        m_TextPerfab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextPerfab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TextPerfab.GetComponent<TextMesh>().fontSize = m_CurrentTextFontSize;
        // Each child of the panel prefab's Text holder gets the same font, which covers the four
        // prompt words looked up in InitIndicatePanel.
        for (int i = 0; i < m_IndicatePanelPrefab.transform.Find("Text").childCount;i++)
        {
            m_IndicatePanelPrefab.transform.Find("Text").GetChild(i).GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            m_IndicatePanelPrefab.transform.Find("Text").GetChild(i).GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
            m_IndicatePanelPrefab.transform.Find("Text").GetChild(i).GetComponent<TextMesh>().fontSize = m_CurrentTextFontSize;
        }

        m_GiftBoxPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_GiftBoxPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_GiftBoxPrefab.transform.Find("Text").GetComponent<TextMesh>().fontSize = m_CurrentTextFontSize;
    }

    /// <summary>
    /// Builds every task's numbers and box positions in advance. It needs the gift box prefab, so
    /// LoadAssetBundle must already have run.
    /// </summary>
    protected override void InitGameVariables()
    {
        // The level comes from GameController and only chooses the number ranges in InitMultiple
        // and InitFactor.
        m_currentLevel = GameController.Instance.currentLevel;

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

        // Box size comes from the gift box's Target child and is the spacing unit for
        // RandomTarget. The prefab is read rather than an instance, so no box needs to exist yet.
        float Sizex = m_GiftBoxPrefab.transform.Find("Target").GetComponent<Renderer>().bounds.size.x;
        float Sizey = m_GiftBoxPrefab.transform.Find("Target").GetComponent<Renderer>().bounds.size.y;

        for (int i = 0; i <m_maxTest;i++)
        {
            // Every task is set to type 0, multiples, so the factor branch below is never taken.
            m_LevelType[i] = 0;
            if (m_LevelType[i] == 0)
            {
                if (m_IsMultiple==true)
                {
                    InitMultiple();
                    m_IsMultiple = false;
                }

                // Task i takes the i-th number drawn, so the tasks use distinct numbers in draw
                // order.
                m_MultipleNumbers[i] = m_MultipleSort[i];
                // Three or four correct multiples per task, since the int upper bound is excluded.
                // There are always 5 wrong ones.
                m_RightTimes[i] = UnityEngine.Random.Range(3, 5);
                m_ErrorTimes[i] = 5;
                m_RightNumIstbers[i] = new List<int>();
                // For a task number of 3 with four right answers, this might give 3, 12, 27 and 6:
                // distinct products of 3 with 1 to 9.
                InitMultipleRightNumbers(m_RightNumIstbers[i], m_MultipleNumbers[i], m_RightTimes[i]);
                m_ErrorNumbers[i] = new List<int>();
                // Wrong answers are distinct numbers from 1 to ten times the task number that the
                // task number does not divide, so no wrong label can equal a right one.
                InitMultipleErrorNumIstbers(m_ErrorNumbers[i], m_MultipleNumbers[i], m_ErrorTimes[i]);
            }
            else if (m_LevelType[i] == 1)
            {

                if(m_IsFactor==true)
                {
                    InitFactor();
                    m_IsFactor = false;
                }

                m_FactorNumbers[i] = m_FactorSort[i];
                // Random.Range with ints excludes the top, so this picks from 2 to one less than
                // the number of candidate factors.
                m_RightTimes[i] = UnityEngine.Random.Range(2, m_TempFactorIst[i].Count);
                // The number of wrong choices is capped, so right plus wrong answers come to at
                // most 9 boxes.
                m_ErrorTimes[i] = UnityEngine.Random.Range(3, 9 - m_RightTimes[i] + 1);
                m_RightNumIstbers[i] = new List<int>();
                InitFactorRightNumbers(m_RightNumIstbers[i], m_TempFactorIst[i], m_RightTimes[i]);
                m_ErrorNumbers[i] = new List<int>();
                InitFactorErrorNumIstbers(m_ErrorNumbers[i], m_FactorNumbers[i], m_ErrorTimes[i]);
            }

            // Correct numbers come first and the wrong ones follow. Box positions are random, so
            // this order does not show on screen.
            m_ButtonText[i] = new List<int>();
            AddButtonText(m_ButtonText[i],i);
            m_TargetRandomPos[i] = new List<Vector3>();
            // For multiples this comes to 8 or 9 boxes.
            int Times = m_RightTimes[i] + m_ErrorTimes[i];
            // Positions are drawn with the unscaled box size as the minimum gap.
            RandomTarget(m_TargetRandomPos[i], m_ShoesPosX, m_ShoesPosY, Sizex, Sizey, Times);
        }
    }

    private void InitMultiple()
    {
        int Tempindex = 0;
        // Draws distinct multiples until there are m_maxTest of them. Each level has its own lower
        // bound and all levels share an upper bound of 10, because Random.Range with ints excludes
        // 11. Level 2 allows only 7 values for 4 slots.
        while (m_MultipleSort.Count < m_maxTest)
        {
            if (m_currentLevel == 0)
            {
                Tempindex = UnityEngine.Random.Range(2, 11);
            }
            else if (m_currentLevel == 1)
            {
                Tempindex = UnityEngine.Random.Range(3, 11);
            }
            else if(m_currentLevel == 2)
            {
                Tempindex = UnityEngine.Random.Range(4, 11);
            }
            else
            {
                Tempindex = UnityEngine.Random.Range(2, 11);
            }

            // An empty list takes the first draw without a duplicate check. Every later draw is
            // added only if it is not already in the list.
            if (m_MultipleSort.Count == 0)
            {
                m_MultipleSort.Add(Tempindex);
            }
            else
            {
                bool IsRepeat = false;
                for (int i = 0; i < m_MultipleSort.Count; i++)
                {
                    if (Tempindex == m_MultipleSort[i])
                    {
                        IsRepeat = true;
                        
                    }
                }
                if (IsRepeat==false)
                {
                    m_MultipleSort.Add(Tempindex);
                }
            }
        }
    }

    /// <summary>
    /// Draws distinct target numbers whose own factor list, built by SetRightFactor, holds at least
    /// 2 entries. Each factor list is filled in at the index the new number would take.
    /// </summary>
    private void InitFactor()
    {
        int Tempindex = 0;

        for (int j = 0; j < m_maxTest; j++)
        {
            // Every factor list is recreated empty before drawing, because SetRightFactor writes
            // by index and clears the list before filling it.
            m_TempFactorIst[j] = new List<int>();
        }
        while (m_FactorSort.Count<m_maxTest)
        {
            if (m_currentLevel == 0)
            {
                // Level 0 draws 2 to 15, level 1 draws 16 to 30, level 2 draws 31 to 64, and any
                // other level draws 2 to 64.
                Tempindex = UnityEngine.Random.Range(2, 16);
            }
            else if (m_currentLevel == 1)
            {
                Tempindex = UnityEngine.Random.Range(16, 31);
            }
            else if(m_currentLevel == 2)
            {
                Tempindex = UnityEngine.Random.Range(31, 65);
            }
            else
            {
                Tempindex = UnityEngine.Random.Range(2, 65);
            }
 
            // Fills the factor list at the next free index before the number is accepted. A
            // rejected draw leaves that list to be cleared and refilled on the next try.
            SetRightFactor(Tempindex, m_FactorSort.Count);

            // For 31 the range 3 to 15 holds no divisor, so 31 is never kept. For 12 the list is
            // 1, 2, 3, 4, 6 and 12, so it passes.
            if (m_TempFactorIst[m_FactorSort.Count].Count >= 2)
            {
                if (m_FactorSort.Count == 0)
                {
                    m_FactorSort.Add(Tempindex);
                }
                else
                {
                    bool IsRepeat = false;
                    for (int i = 0; i < m_FactorSort.Count; i++)
                    {
                        if (Tempindex == m_FactorSort[i])
                        {
                            IsRepeat = true;
                            
                        }
                    }
                    if (IsRepeat==false)
                    {
                        m_FactorSort.Add(Tempindex);
                    }
                }
            }
        }
    }

    //初始化与目标数相同数字列表
    private void InitMultipleRightNumbers(List<int> RightNumIst,int TargetNum,int Times)
    {
        int TempRandom = 0;
        // The outer for does no work after the first pass, because the inner while already fills
        // the list to Times.
        for (int i = 0; i < Times; i++)
        {
            while (RightNumIst.Count < Times)
            {
                // Multipliers run from 1 to 9, so right answers are at most nine times the task
                // number. Times must not exceed 9, the number of distinct products; a repeated
                // product is dropped and drawn again.
                TempRandom = UnityEngine.Random.Range(1, 10);
                if (RightNumIst.Count == 0)
                {
                    RightNumIst.Add(TargetNum*TempRandom);
                }
                else
                {
                    bool IsRepeat = false;
                    for (int j = 0; j < RightNumIst.Count; j++)
                    {
                        if (TargetNum * TempRandom == RightNumIst[j])
                            IsRepeat = true;
                    }
                    if (IsRepeat == false)
                    {
                        RightNumIst.Add(TargetNum*TempRandom);
                    }
                }
            }
        }
    }

    //初始化与目标数相同数字列表
    private void InitFactorRightNumbers(List<int> RightNumIst, List<int> TargetNum, int Times)
    {
        int TempRandom = 0;
        for (int i = 0; i < Times; i++)
        {
            while (RightNumIst.Count < Times)
            {
                // Draws random indexes into the factor list and keeps distinct values until Times
                // are held. Times comes from Random.Range(2, Count), so it is below the list size
                // and enough distinct factors exist.
                TempRandom = UnityEngine.Random.Range(0, TargetNum.Count);
                if (RightNumIst.Count == 0)
                {
                    RightNumIst.Add(TargetNum[TempRandom]);
                }
                else
                {
                    bool IsRepeat = false;
                    for (int j = 0; j < RightNumIst.Count; j++)
                    {
                        if (TargetNum[TempRandom] == RightNumIst[j])
                            IsRepeat = true;
                    }
                    if (IsRepeat == false)
                    {
                        RightNumIst.Add(TargetNum[TempRandom]);
                    }
                }
            }
        }
    }

    //设置因数范围
    private void SetRightFactor(int TargetNum,int Index )
    {
        int TempMin = 0;

        m_TempFactorIst[Index].Clear();
        // The lower bound drops small divisors, so the other factor in each pair stays within 15
        // columns of the base.
        TempMin = TargetNum / m_FactorMinIndex + 1;
        // For 40, TempMin is 40 / 15 + 1 = 3, and the divisors from 3 to 15 are 4, 5, 8 and 10.
        for (int i = TempMin; i <= m_FactorRange; i++)
        {
            if (TargetNum % i == 0 )
            {
                m_TempFactorIst[Index].Add(i);
            }
        }
    }

    //初始化与因数数相同数字列表
    private void InitMultipleErrorNumIstbers(List<int> ErrorIst, int TargetNum, int Times)
    {
        int TempRandom = 0;
        // The draw range tops out at ten times the target. For 4 that is 1 to 40, whose 30
        // non-multiples easily supply five distinct wrong answers.
        int TempMin = 10 * TargetNum;
        while (ErrorIst.Count < Times)
        {
            TempRandom = UnityEngine.Random.Range(1, TempMin + 1);
            // Any value the target divides evenly is dropped before the duplicate check.
            if (TempRandom % TargetNum != 0)
            {
                if (ErrorIst.Count == 0)
                {
                    ErrorIst.Add(TempRandom);
                }
                else
                {
                    bool IsRepeat = false;
                    for (int j = 0; j < ErrorIst.Count; j++)
                    {
                        if (TempRandom == ErrorIst[j])
                            IsRepeat = true;
                    }
                    if (IsRepeat == false)
                    {
                        ErrorIst.Add(TempRandom);
                    }
                }
            }
        }
    }

    //初始化与因数数相同数字列表
    private void InitFactorErrorNumIstbers(List<int> ErrorIst, int TargetNum, int Times)
    {
        int TempRandom = 0;
        int TempMin = 0;
        int TempRate = UnityEngine.Random.Range(2, 5);

        bool IsLoop = true;

        // Moves the rate one step at a time until TargetNum*rate falls in 10..65: for 40 a rate of
        // 3 gives 120, which drops to 2 and 80, then to 1 and 40.
        while(IsLoop)
        {
            if(TargetNum*TempRate>65)
            {
                TempRate -= 1;
            }

            else if(TargetNum * TempRate < 10)
            {
                TempRate += 1;
            }

            else
            {
                IsLoop = false;
            }

        }

        // Wrong factors are drawn from the same lower bound as right ones up to the scaled target.
        // For 40 with a rate of 1, that is 3 to 40.
        TempMin = (TargetNum / m_FactorMinIndex+1);
        int TempMax = TempRate* TargetNum;

        while (ErrorIst.Count < Times)
        {
            TempRandom = UnityEngine.Random.Range(TempMin, TempMax + 1);
            // Only values that do not divide the target are kept, so they never match a right
            // factor.
            if (TargetNum % TempRandom != 0)
            {
                if (ErrorIst.Count == 0)
                {
                    ErrorIst.Add(TempRandom);
                }
                else
                {
                    bool IsRepeat = false;
                    for (int j = 0; j < ErrorIst.Count; j++)
                    {
                        if (TempRandom == ErrorIst[j])
                            IsRepeat = true;
                    }
                    if (IsRepeat == false)
                    {
                        ErrorIst.Add(TempRandom);
                    }
                }
            }
        }
    }

    private void AddButtonText(List<int> Ist,int I)
    {
        // Right answers are copied first and wrong ones after, so the first m_RightTimes labels
        // are the right answers. InitGiftBox pairs label k with position k.
        for (int i = 0; i < m_RightNumIstbers[I].Count; i++)
        {
            Ist.Add(m_RightNumIstbers[I][i]);
        }

        for (int j = 0; j < m_ErrorNumbers[I].Count; j++)
        {
            Ist.Add(m_ErrorNumbers[I][j]);
        }
    }

    //背景图切换、设置图片的层级
    void ChangeBackGround(GameObject BG)
    {
        float Y1 = 6;
        // Finds the scene object named Background and gives it the prefab's sprite at sorting
        // order 0, behind everything else drawn here.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        // An optional Top child becomes a separate overlay at sorting order 90, parented to the
        // background, with its top edge at local y 6.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0, Y1 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    void InitBackGround()
    {
        float Y1 = 6;

        ChangeBackGround(m_BackGroundPrefab);

        // The status bar's top edge is placed at y 6.
        p_statusBar.transform.position = new Vector3(0, Y1 - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);

        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Gound";
        // The ground is stretched to fill the screen width. Its top edge is then used as the floor
        // for the player, the base and the labels.
        m_Ground.transform.localScale = new Vector3(16, 2, 1);
        // Its centre is lifted by half its scaled height, so the bottom edge sits at y -6.
        m_Ground.transform.position = new Vector3(0,-Y1 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y,0);

        // FunctionGot sits at the origin and carries the goal dot children that InitPritAndAllDot
        // looks up.
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;

        // Item size is read from the prefab at scale 1, and every layout step multiplies it by
        // m_targetScale.
        m_targetBorderX = m_TargetPrefab.GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_TargetPrefab.GetComponent<SpriteRenderer>().bounds.size.y;
    }

    private void InitPritAndAllDot()
    {

        // The goal dots are looked up once, on the first task. Later calls only move them back to
        // their starting places.
        if (m_currentTest == 0)
        {
            m_IndicatePanelGoalDot = m_FunctionGot.transform.Find("IndicatePanelGoalDot").gameObject;
            m_BaseGoalDot = m_FunctionGot.transform.Find("BaseGoalDot").gameObject;
            m_TargetRimGoalDot = m_FunctionGot.transform.Find("TargetRimGoalDot").gameObject;
            m_ErrorGoalDot = m_FunctionGot.transform.Find("ErrorGoalDot").gameObject;
            m_TextMoveGoalDot = m_FunctionGot.transform.Find("TextMoveGoalDot").gameObject;
            m_FactorTextXGoalDot = m_FunctionGot.transform.Find("FactorTextXGoalDot").gameObject;
            m_FactorTextYGoalDot = m_FunctionGot.transform.Find("FactorTextYGoalDot").gameObject;
            m_TargetGoalDot = m_FunctionGot.transform.Find("TargetGoalDot").gameObject;
        }

        // Fixed anchors: the panel at y 4.1, the base at the ground's centre, the rim half an
        // unscaled item above the base, the item block at (0, 1.5) and moving labels at (0, 3).
        // ProduceBase, ProduceTarget and ErrorEffect move some of them later.
        m_IndicatePanelGoalDot.transform.position = new Vector3(0,4.1f,0);
        m_BaseGoalDot.transform.position = m_Ground.transform.position;
        m_TargetRimGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x, m_BaseGoalDot.transform.position.y+(m_targetBorderY/2), 0);
        m_TargetGoalDot.transform.position = new Vector3(0,1.5f,0);
        m_TextMoveGoalDot.transform.position = new Vector3(0,3,0);
    }

    protected override void BuildSectionUI()
    {
        // Order matters. The player is placed on the ground, and the goal dots must exist before
        // the panel is positioned from one. The groups are parents for later objects, and
        // InitState needs the panel and boxes already made.
        InitPlayer();
        InitPritAndAllDot();
        InitGroup();
        InitIndicatePanel();
        InitGiftBox();
        InitState();
    }

    //状态的切换与状态持续时间的标记
    private void InitState()
    {
        Debug.Log("ssssssssssssssssssssssssss");
        switch (m_LevelState)
        {
            case LevelState.None:
                m_LevelState = LevelState.Play;
                m_NextLevelState = LevelState.Play;
                // Input stays blocked through the intro. The panel drops in from y 0 over 1 second
                // after a 1 second delay, and the black fade ends at the same 2 second mark, when
                // Open runs.
                m_duringAnimation = true;
                // The black canvas fades out while the panel drops in. Open then turns it off and
                // unblocks input.
                iTween.ColorTo(m_BlackCanvas, iTween.Hash("a",0,"time",0.5f,"delay",1.5f,"easetype",iTween.EaseType.linear));
                iTween.MoveFrom(m_IndicatePanel, iTween.Hash("y", 0, "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInOutBack,"oncomplete","Open","oncompletetarget",gameObject));
                break;
            case LevelState.Play:
                // The last required pick is flagged as finishing before it is made, since
                // m_CurrentTimes is raised only after the click.
                if(m_CurrentTimes>=m_RightTimes[m_currentTest]-1)
                {
                    // With three right answers, m_CurrentTimes is 1 after the first pick and play
                    // goes on. After the second pick it is 2, which meets 3 - 1, so the third pick
                    // ends the task.
                    m_NextLevelState = LevelState.Finish;
                }
                // Fresh parent objects are made each round; the previous ones were destroyed in
                // ClearTempTarget.
                InitGroup();
                // The prompt words are reset and shown again, because a right finish hides one of
                // them.
                InitPanelText(m_LevelType[m_currentTest]);
                // Hide faded and deactivated the box group during the pick, and it comes back
                // here.
                m_GiftBoxGroup.SetActive(true);

                // Boxes already picked are faded and stop taking clicks, so a number cannot be
                // chosen twice.
                for (int i = 0; i < m_GiftBoxClickIst.Count;i++)
                    {
                        m_GiftBoxClickIst[i].GetComponent<BoxCollider2D>().enabled = false;
                        m_GiftBoxClickIst[i].transform.Find("Rim").gameObject.SetActive(false);
                        iTween.ColorTo(m_GiftBoxClickIst[i], iTween.Hash("a", 0.3f, "time", 0));
                    }
                
                break;
        }
    }

    /// <summary>
    /// Called by iTween when the panel lands. It removes the black canvas and opens input.
    /// </summary>
    private void Open()
    {
        m_BlackCanvas.SetActive(false);
        m_duringAnimation = false;
    }
    //初始化玩家信息
    private void InitPlayer()
    {
        // The collider is 1 by 2 in local units, so at scale 0.8 it covers 0.8 by 1.6.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        // The player is placed off to the left and hidden until a task finishes.
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.gameObject.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
    }

    //初始化所有父对象坐标
    private void InitGroup()
    {
        // Each call makes five new empty parents at the origin, so the local and world positions
        // of their children match. ClearTempTarget destroys the old parents before InitState calls
        // this again.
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

    private void InitIndicatePanel()
    {
        // The black canvas is made before the panel, so InitState can fade it out as the panel
        // drops in.
        InitBlackCanvas();

        m_IndicatePanel = Instantiate(m_IndicatePanelPrefab);
        m_IndicatePanel.name = "IndicatePanel";
        // The panel is placed at its goal dot, y 4.1, which the intro tween then uses as the end
        // of its drop.
        m_IndicatePanel.transform.position = m_IndicatePanelGoalDot.transform.position;

        m_IndicatePanelText = m_IndicatePanel.transform.Find("Text").gameObject;
        m_IndicatePanelText_Find = m_IndicatePanelText.transform.Find("Find").gameObject;
        m_IndicatePanelText_If = m_IndicatePanelText.transform.Find("If").gameObject;
        m_IndicatePanelText_Text = m_IndicatePanelText.transform.Find("Text").gameObject;
        m_IndicatePanelText_Type = m_IndicatePanelText.transform.Find("Type").gameObject;
        // The panel text is filled in for the current task as soon as the panel is made.
        InitPanelText(m_LevelType[m_currentTest]);
    }

    private void InitPanelText(int Type)
    {
        int TempNumber = 0;
        // All four words are switched back on, because a right finish deactivates the first one.
        m_IndicatePanelText_Find.SetActive(true);
        m_IndicatePanelText_If.SetActive(true);
        m_IndicatePanelText_Text.SetActive(true);
        m_IndicatePanelText_Type.SetActive(true);

        for (int i = 0; i < m_IndicatePanelText.transform.childCount;i++)
        {
            // Every word returns to dark grey, which clears the green or red of a previous finish.
            m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
        }

        // Type 0 shows the multiple prompt with the task's multiple, and type 1 shows the factor
        // prompt. Any other type leaves TempNumber at 0 and keeps the earlier texts.
        if (Type == 0)
        {
            TempNumber = m_MultipleNumbers[m_currentTest];
            m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "几";
            m_IndicatePanelText_If.GetComponent<TextMesh>().text = "是";
            m_IndicatePanelText_Text.GetComponent<TextMesh>().text = m_MultipleNumbers[m_currentTest].ToString();
            m_IndicatePanelText_Type.GetComponent<TextMesh>().text = "的倍数";
        }
        else if (Type == 1)
        {
            TempNumber = m_FactorNumbers[m_currentTest];
            m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "几";
            m_IndicatePanelText_If.GetComponent<TextMesh>().text = "是";
            m_IndicatePanelText_Text.GetComponent<TextMesh>().text = m_FactorNumbers[m_currentTest].ToString();
            m_IndicatePanelText_Type.GetComponent<TextMesh>().text = "的因数";
        }

        
        // A one-digit prompt number uses fixed spacing. Two digits widen the gap around it by half
        // the number offset on each side. Numbers of 100 or more keep their last positions.
        if (TempNumber < 10)
        {
            // Spacing for a one-digit number puts the words at -1.5, -0.9, -0.3 and 0.9. A
            // two-digit number moves the first two words left by 0.165 and the last right by
            // 0.165, while the number stays at -0.3.
            m_IndicatePanelText_Find.transform.localPosition = new Vector3(-1.5f, 0, 0);
            m_IndicatePanelText_If.transform.localPosition = new Vector3(-0.9f, 0, 0);
            m_IndicatePanelText_Text.transform.localPosition = new Vector3(-0.3f, 0, 0);
            m_IndicatePanelText_Type.transform.localPosition = new Vector3(0.9f, 0, 0);
        }
        else if (TempNumber >= 10 && TempNumber < 100)
        {
            m_IndicatePanelText_Find.transform.localPosition = new Vector3(-1.5f - m_NumberTextOffset / 2, 0, 0);
            m_IndicatePanelText_If.transform.localPosition = new Vector3(-0.9f - m_NumberTextOffset / 2, 0, 0);
            m_IndicatePanelText_Text.transform.localPosition = new Vector3(-0.3f, 0, 0);
            m_IndicatePanelText_Type.transform.localPosition = new Vector3(0.9f + m_NumberTextOffset / 2, 0, 0);
        }
    }
    private void InitBlackCanvas()
    {
        // A fresh canvas is made each time the panel is built. Open only deactivates it, and
        // ClearALLTarget destroys it.
        m_BlackCanvas = Instantiate(m_BlackCanvasPrefab);
        m_BlackCanvas.name = "BlackCanvas";
        m_BlackCanvas.transform.position = Vector3.zero;
    }
    private void InitGiftBox()
    {
        // MouseActions recognises a box only by this parent name, so renaming the group stops
        // picks.
        m_GiftBoxGroup = new GameObject("GiftBoxGroup");
        m_GiftBoxGroup.transform.position = Vector3.zero;

        for (int i = 0; i < m_TargetRandomPos[m_currentTest].Count;i++)
        {
            // Box k gets position k and label k of the current task. The labels are plain
            // integers, which a pick parses back into the chosen value.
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

    private void InitTarget(int Numbers, float Scale, int RankNumber,GameObject Pos)
    {
        // Items start hidden at the goal dot and are spread in rows of RankNumber, one item width
        // plus 0.1 apart to the right. Each new row starts one item height plus 0.1 lower, and
        // ShowTarget reveals them.
        for (int i = 0; i <Numbers; i++)
		{
			m_Target = Instantiate(m_TargetPrefab);
            m_Target.name = "Target";
            m_Target.transform.parent = m_TargetGroup.transform;
            m_Target.transform.localScale = new Vector3(Scale, Scale, Scale);
            m_Target.transform.localPosition = Pos.transform.position;
            m_Target.SetActive(false);
            m_TargetIst.Add(m_Target);
		}
        ArrangeTarget(m_TargetIst, m_targetBorderX*Scale + 0.1f, -(m_targetBorderY*Scale+0.1f), ArrangeType.MoreRowFixedNumHorizontal, m_TargetIst.Count, RankNumber);
    }

    private void InitTargetPos(int Numbers, float Scale, int RankNumber,Vector3 Pos)
    {
        // Slots start at Pos, which ProduceTargerPos sets half an item above the base's right-hand
        // cell. They spread leftward one scaled width apart, in rows of the base width, with each
        // new row one scaled height higher.
        for (int i = 0; i < Numbers; i++)
        {
            m_TargetPos = Instantiate(m_TargetPosPrefab);
            m_TargetPos.name = "TargetPos";
            m_TargetPos.transform.parent = m_TargetPosGroup.transform;
            m_TargetPos.transform.position =Pos;
            m_TargetPosIst.Add(m_TargetPos);
        }

        ArrangeTarget(m_TargetPosIst, -m_targetBorderX * Scale, m_targetBorderY * Scale, ArrangeType.MoreRowFixedNumHorizontal, m_TargetPosIst.Count, RankNumber);
    }

    private void InitTargetRim(int Numbers,float Scale,int RankNumber,GameObject Pos)
    {
        // Rims use the same leftward and upward spacing as slots. ErrorEffect passes the base
        // width as the count, so they form a single row over the top row of the stack.
        for (int i = 0; i < Numbers; i++)
        {
            m_TargetRim = Instantiate(m_TargetRimPrefab);
            m_TargetRim.name = "TargetRim";
            m_TargetRim.transform.parent = m_TargetRimGroup.transform;
            m_TargetRim.transform.localScale = new Vector3(Scale, Scale, Scale);
            m_TargetRim.transform.localPosition = Pos.transform.position;
            m_TargetRimIst.Add(m_TargetRim);
		}

        ArrangeTarget(m_TargetRimIst, -m_targetBorderX * Scale, m_targetBorderY * Scale, ArrangeType.MoreRowFixedNumHorizontal, m_TargetRimIst.Count, RankNumber);
    }

    private void InitBase(int Numbers,float Scale,GameObject Pos)
    {
        // Base cells start at the goal dot, which ProduceBase set to the rightmost cell, and each
        // later cell goes one scaled width further left. For a base of 4 at width 0.5 they land at
        // 0.75, 0.25, -0.25 and -0.75, and they stay hidden until ProduceTargerPos.
        for (int i = 0; i < Numbers;i++)
        {
            m_Base = Instantiate(m_BasePrefab);
            m_Base.name = "Base";
            m_Base.transform.parent = m_BaseGroup.transform;
            m_Base.transform.localScale = new Vector3(Scale,Scale,Scale);
            m_Base.transform.localPosition = Pos.transform.position;
            m_Base.SetActive(false);
            m_BaseIst.Add(m_Base);
        }
        ArrangeTarget(m_BaseIst, -m_targetBorderX * Scale, m_targetBorderY * Scale, ArrangeType.OneRowRandomNumHorizontal);
    }

    //初始化边长大小指示
    private void InitLengthOfSide(float SizeX, float SizeY, Vector3 Pos)
    {
        // The marker is not parented to a group, so ClearTempTarget destroys it through its own
        // field.
        m_LengthOfSide = Instantiate(m_LengthOfSidePrefab);
        m_LengthOfSide.name = "LengthOfSize";
        m_LengthOfSide.transform.position = Pos;
        m_LengthOfSide_X = m_LengthOfSide.transform.Find("X").gameObject;
        m_LengthOfSide_Y = m_LengthOfSide.transform.Find("Y").gameObject;

        // Both arms are stretched along their own x axis: X by the base width and Y by the row
        // count, each already multiplied by the scale.
        m_LengthOfSide_X.transform.localScale = new Vector3(SizeX, 1, 1);
        m_LengthOfSide_Y.transform.localScale = new Vector3(SizeY, 1, 1);
    }

    //生成文本框
    private void InitText(ref GameObject Obj, string Text, Vector3 Pos)
    {
        // The new text is written through ref into the caller's field. It is named after its own
        // text and parented to m_TextGroup, so ClearTempTarget removes it with the group.
        Obj = Instantiate(m_TextPerfab);
        Obj.name = Text;
        Obj.transform.parent = m_TextGroup.transform;
        Obj.transform.localPosition = Pos;
        Obj.GetComponent<TextMesh>().text = Text;
        // Sorting order 30 keeps labels above the guide lines at 10 and the player at 20.
        SetTextLayer(Obj,30);
    }

    //设置文本图层
    private void SetTextLayer(GameObject Text,int Layer)
    {
        Text.GetComponent<Renderer>().sortingOrder = Layer;
    }

    //初始化引导点
    private void InitMoveDot(List<GameObject> Ist,int Number,Vector3 Pos)
    {
        // Guide dots reuse the slot prefab and go under m_TargetPosGroup, so they are destroyed
        // with the slots. All of them start at the same point.
        for (int i = 0; i < Number;i++)
        {
            m_TargetPos = Instantiate(m_TargetPosPrefab);
            m_TargetPos.name = "MoveDot";
            m_TargetPos.transform.parent = m_TargetPosGroup.transform;
            m_TargetPos.transform.position = Pos;
            Ist.Add(m_TargetPos);
        }
    }
    
    //数字排序从小到大
    private void ArrangeGetList(List<int> list)
    {
        // Sorts the list in place into ascending order by swapping each position with any later
        // smaller value. For example, [5, 2, 7] becomes [2, 5, 7].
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
    }

	//物体居中对齐，需要传入一个list，一个距离，一个是否位移的标记bool和对齐方式
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance,bool IsTween ,ArrangeType arrangeType)
    {
        // An empty list only logs an error, and a single object is left where it is.
        if (Ist.Count > 0 )
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
					if(Ist.Count==1)
					{
						return;
					}
					// Each object moves from its own current position, so the spread is centred
					// only when all objects start at one point. With four objects and a spacing of
					// 1, indexes 1 and 0 move by -0.5 and -1.5, and indexes 2 and 3 by +0.5 and
					// +1.5.
					if (Ist.Count % 2 == 0)
                    {
                        float TempIndex1 = Objdistance/2;
                        for (int i = Ist.Count/2 - 1; i >= 0; i--)
                        {
							if(i==Ist.Count/2 - 1)
							{
								if(IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - TempIndex1, "time", 1f, "easeType", iTween.EaseType.linear));
								}
								else
								{
									Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - TempIndex1, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
								}
								TempIndex1 +=Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - TempIndex1, "easeType", iTween.EaseType.linear, "time", 1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - TempIndex1, Ist[i].transform.position.y, Ist[i].transform.position.z);
								}
								TempIndex1 +=Objdistance;
							}

                        }
					    float TempIndex2 = Objdistance/2;
                        for (int i = Ist.Count/2; i < Ist.Count; i++)
                        {
							if(i==Ist.Count/2)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + TempIndex2, "easeType", iTween.EaseType.linear, "time", 1f));
								}
								else
								{
									Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + TempIndex2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
								}
								TempIndex2 += Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + TempIndex2, "easeType", iTween.EaseType.linear, "time", 1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + TempIndex2, Ist[i].transform.position.y, Ist[i].transform.position.z);
								}
								TempIndex2 += Objdistance;
							}

                        }
                    }
                    else
                    {
                        //先把中间一个定死
						float TempIndex = Objdistance;

                        // With five objects and a spacing of 1, indexes 1 and 0 shift by -1 and
                        // -2, index 2 stays, and indexes 3 and 4 shift by +1 and +2.
                        for (int i = Ist.Count/2-1; i >= 0; i--)
                        {
							if (IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - TempIndex, "easeType", iTween.EaseType.linear, "time", 1f));
							}
							else
							{
								// The odd-count branch leaves the middle object where it is.
								// Tweened moves are measured from this manager's position, while
								// direct moves are measured from each object's own position.
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - TempIndex, Ist[i].transform.position.y, Ist[i].transform.position.z);
							}
							TempIndex +=Objdistance;

                        }
						TempIndex = Objdistance;
                        for (int i =Ist.Count/2+1; i < Ist.Count; i++)
                        {
							if (IsTween)
							{
								iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + TempIndex, "easeType", iTween.EaseType.linear, "time", 1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + TempIndex, Ist[i].transform.position.y, Ist[i].transform.position.z);
							}
							TempIndex +=Objdistance;

                        }

                    }

                    break;
                case ArrangeType.CentreArrangeVertical:
					if(Ist.Count==1)
					{
						return;
					}
					// The vertical case applies the same even and odd rules along y.
					if (Ist.Count % 2 == 0)
                    {
						//坐标平移
						float TempIndex1 = Objdistance/2;
						for(int i = Ist.Count/2-1;i>=0;i--)
						{
							if(i==Ist.Count/2-1)
							{
								if(IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - TempIndex1, "time", 1f, "easeType",iTween.EaseType.linear));
								}
								else
								{
									Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x,Ist[Ist.Count / 2 - 1].transform.position.y - TempIndex1, Ist[Ist.Count / 2 - 1].transform.position.z);
								}

								TempIndex1 += Objdistance;
							}
							else
							{
								if(IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("y",Ist[i].transform.position.y - TempIndex1,"easeType", iTween.EaseType.linear,"time",1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y - TempIndex1,Ist[i].transform.position.z);
								}
								TempIndex1 +=  Objdistance;
							}

						}
						float TempIndex2 = Objdistance / 2;
						for (int i = Ist.Count / 2; i < Ist.Count; i++)
						{
							if(i==Ist.Count/2)
							{
								if(IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + TempIndex2, "easeType", iTween.EaseType.linear, "time", 1f));
								}
								else
								{
									Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + TempIndex2, Ist[Ist.Count / 2].transform.position.z);
								}
								TempIndex2 += Objdistance;
							}
							else
							{
								if(IsTween)
								{
									iTween.MoveTo(Ist[i], iTween.Hash("y",Ist[i].transform.position.y + TempIndex2,"easeType",iTween.EaseType.linear,"time",1f));
								}
								else
								{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y + TempIndex2,Ist[i].transform.position.z);
								}
								TempIndex2 += Objdistance;
							}

						}
                    }
                    else
                    {
                        float TempIndex = Objdistance;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
							if(IsTween)
							{
								iTween.MoveTo(Ist[i],iTween.Hash("y",transform.position.y - TempIndex,"easeType",iTween.EaseType.linear,"time",1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - TempIndex, Ist[i].transform.position.z);
							}
                            TempIndex += Objdistance;

                        }
                        TempIndex = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
							if(IsTween)
							{
								iTween.MoveTo(Ist[i],iTween.Hash("y",transform.position.y + TempIndex,"easeType",iTween.EaseType.linear,"time",1f));
							}
							else
							{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + TempIndex, Ist[i].transform.position.z);
							}
                            TempIndex += Objdistance;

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

    //物体大排列，需要传入一个物体的List对象，两个方向的物体之间的距离，和一个排列方向的标记切换方式，还有在指定行和指定列排列个数的数值
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    // Each object is placed one step from the one before it, so the first object's
                    // position anchors the whole row.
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
    /// Lays objects out in rows or columns of Num, starting from the first object's position. Each
    /// new row or column starts one ObjdistanceY or ObjdistanceX step from the start of the one
    /// before it. Sum is not read.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType,int Sum,int Num)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                
                case ArrangeType.MoreRowFixedNumVertical:
                    // Number of rows or columns, rounded up: 10 objects at 4 each need 3.
                    int Tempmin = Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1;
                    for (int i = 0; i<Tempmin; i++)
                    {

                        if(i*Num!=0)
                        {
                            Ist[i*Num].transform.position = Ist[i * Num-Num].transform.position + ObjdistanceX* new Vector3(1, 0, 0);
                        }

                        // The inner loop runs to the end of the list, not to the end of the row,
                        // so later rows are placed repeatedly. Each outer pass re-anchors the
                        // first object of its row, then places the rest after it.
                        for (int j = 1+i*Num; j < Ist.Count; j++)
                        {

                            Ist[j].transform.position = Ist[j-1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                            
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    // With 10 objects and Num 4, rows start at indexes 0, 4 and 8.
                    int Tempmin1 = Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1;
                    // Same layout as the vertical case with the two axes swapped: rows of Num run
                    // along x and step by ObjdistanceY between rows.
                    for (int i = 0; i < Tempmin1; i++)
                    {
                        
                        if (i*Num != 0)
                        {
                            // Each row's first object is set one ObjdistanceY step from the first
                            // object of the previous row. The rest of the list is then chained
                            // after it.
                            Ist[i*Num].transform.position = Ist[i*Num-Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }

                        for (int j = 1+i*Num; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1, 0,0);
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
    /// Picks times positions inside the given x and y ranges so that no box overlaps an earlier
    /// one. A candidate is rejected only when it is within one box size plus 0.1 of an earlier one
    /// on both axes. With too many boxes for the area, the retry loop never ends.
    /// </summary>
    private void RandomTarget(List<Vector3> Ist, Vector2 Pos_x,Vector2 Pos_y, float OffsetX,float OffsetY,int times)
    {
        // Accepted positions are held in these arrays and copied into the list only after all
        // times boxes are placed.
        float[] TempPosX = new float[times];
        float[] TempPosY = new float[times];
        bool flag = false;

        for (int i = 0; i < times; i++)
        {
            flag = true;
            while (flag)
            {
                m_IsAccord = true;
                bool JudgeX = true;
                bool JudgeY = true;
                // The float form of Random.Range can return either end, so a centre can sit right
                // on a range edge.
                m_positionXTemp = Random.Range(Pos_x.x, Pos_x.y);
                m_positionYTemp = Random.Range(Pos_y.x, Pos_y.y);
                // The first box is always accepted.
                if (i == 0)
                {
                    TempPosX[i] = m_positionXTemp;
                    TempPosY[i] = m_positionYTemp;
                    flag = false;
                }
                else if (i > 0)
                {
                    for (int j = 0; j < i; j++)
                    {
                        // Box widths come from the gift box's "Target" renderer, so spacing
                        // follows the art size.
                        if ((TempPosX[j] + OffsetX + 0.1f >= m_positionXTemp && TempPosX[j] - OffsetX - 0.1f <= m_positionXTemp))
                        {
                           JudgeX = false;      
                        }

                        // With boxes 1 unit tall, an earlier centre at y 0 blocks y from -1.1 to
                        // 1.1 for that box.
                        if((TempPosY[j] + OffsetY + 0.1f >= m_positionYTemp && TempPosY[j] - OffsetY - 0.1f <= m_positionYTemp))
                        {
                            JudgeY = false;
                        }

                        if(!JudgeX && !JudgeY)
                        {
                            m_IsAccord = false;
                            break;
                        }

                        
                        // Both flags are reset for each earlier position, so an x overlap with one
                        // box and a y overlap with another do not count together.
                        JudgeX = true;
                        JudgeY = true;

                    }
                    if (m_IsAccord==true)
                    {
                        TempPosX[i] = m_positionXTemp;
                        TempPosY[i] = m_positionYTemp;
                        flag = false;
                    }
                }
            }
        }

        for (int i = 0; i < times;i++)
        {
            // Positions keep their draw order, so position k is later paired with label k.
            Ist.Add(new Vector3(TempPosX[i], TempPosY[i], 0));
        }
    }

    //物体显示引导线，需要传入对象，一个对象不只是一个会指向数组
    private void SetLine(GameObject obj, List<GameObject> objList, float excursionObjX, float excursionObjY, float excursionListX, float excursionListY)
    {
        // Lines are rebuilt every frame while guidance is on. Clearing first keeps them from
        // piling up.
        ClearLine();
        // One line is drawn per dot, all from the same offset point on obj, so the fan follows the
        // dots as they move.
        for (int i = 0; i < objList.Count; i++)
        {
            m_linePos[0] = new Vector2(obj.transform.position.x + excursionObjX, obj.transform.position.y + excursionObjY);
            m_linePos[1] = new Vector2(objList[i].transform.position.x + excursionListX, objList[i].transform.position.y + excursionListY);
            m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
            // Lines are drawn in this object's transform space at width 0.05 in m_LineColor. Each
            // one is kept in m_listLines so ClearLine can remove it.
            m_line.drawTransform = this.transform;
            m_line.color = m_LineColor;
            m_line.Draw();
            m_listLines.Add(m_line);
        }

        // The canvas is looked up after the first line is drawn. It is moved to world space so the
        // lines sort at order 10, between the sprites and the text at 30.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject VectorCanvas = GameObject.Find("VectorCanvas");
            VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            VectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
            VectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }

    //物体显示引导线，需要传入对象，一个对象不只是一个会指向数组
    private void SetLine(List<GameObject> targetList, List<GameObject> objList, float excursionObjX, float excursionObjY, float excursionListX, float excursionListY)
    {
        ClearLine();
        // This form pairs objects by index, so targetList needs at least as many entries as
        // objList.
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

    //清除引导线
    private void ClearLine()
    {
        for (int i = 0; i < m_listLines.Count; i++)
        {
            // This destroys the whole list on each pass, not one line at a time.
            VectorLine.Destroy(m_listLines);
        }
        // The list is emptied after the lines are destroyed, so the next SetLine starts from none.
        m_listLines.Clear();
    }
    //重新生成题目
    private void RedoCurrentTest()
    {
        if (!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            // The result flag is cleared, and NewTest rebuilds the same task from its stored
            // numbers.
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    ////手机平板需要的操作事件，主要是按钮的添加事件
    private void iOSMouseActions(GameObject sender, string eventString)
    {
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
                    // On tablets, only leaving the box the press started on clears the record, and
                    // then every box loses its highlight.
                    if (m_buttonName.transform.parent.name == "GiftBoxGroup")
                    {
                        if (m_IsClickButton == m_buttonName)
                        {
                            m_IsClickButton = null;
                            for (int i = 0; i < m_GiftBoxIst.Count; i++)
                            {
                                m_GiftBoxIst[i].transform.Find("Rim").gameObject.SetActive(false);
                                m_GiftBoxIst[i].transform.Find("Text").GetComponent<TextMesh>().color= new Color32(51, 51, 51, 255);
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
                        if(m_buttonName.transform.parent.name == "GiftBoxGroup")
                        {
                            // A press only highlights and records the box. Nothing is judged until
                            // the finger lifts.
                            m_IsClickButton = m_buttonName;
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                            m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
                        }
                    }
                }
                break;
            case "up":
                if (sender != p_iOSConfirmButton)
                {
                    if(m_buttonName.transform.parent.name == "GiftBoxGroup")
                    {
                        // On touch, a pick counts only when the press started on the same box and
                        // no exit happened in between; exit clears m_IsClickButton.
                        if(m_IsClickButton)
                        {
                            m_IsClickButton = null;
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                            m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
                            m_duringAnimation = true;
                            // The picked value is read back from the box label, so the label text
                            // must stay a plain integer.
                            m_CurrentButtonNum = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);
                            m_GiftBoxClickIst.Add(m_buttonName);
                            // The pick sequence is chained through Invoke and iTween oncomplete
                            // calls: text, then base, then slots, then target text, then items,
                            // then the move, then the judgement. Each step relies on the fields
                            // the previous step set.
                            ProduceClickText();
                            Invoke("HideUnnecessaryTarget", 0.5f);
                            InitTextDate();
                            Invoke("MoveBaseText",1f);
                        }
                    }
                }
                break;
        }
    }
	//电脑上操作的事件，主要是按钮
    override protected void MouseActions(GameObject sender, string eventString)
    {
        // All input is ignored while a pick is animating. A pick sets this flag, so a second box
        // cannot be chosen mid-sequence.
        if (m_duringAnimation == true)
        {
            return;
        }
        // The base class handles the event first, and p_blocked is read only after it runs.
        base.MouseActions(sender, eventString);
        if (p_blocked) return;

        // Redo responds to down only.
        if (sender == p_redo && eventString=="down")
        {
            RedoCurrentTest();
        }

        // Status bar buttons are handled by the base class only.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

		// The confirm button is never stored as the current box, so later lookups keep pointing at
		// the last box pressed.
		if(sender != p_iOSConfirmButton)
		{
			m_buttonName = sender;
		}
        // Tablets pick with press and release. Other platforms highlight on hover and pick on
        // press.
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
                        // Hover lights the rim and colours the text of the box under the pointer.
                        if (m_buttonName.transform.parent.name == "GiftBoxGroup")
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                            m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
                        }  
                    }
                    break;
                case "exit":
                    {
                       if (m_buttonName.transform.parent.name == "GiftBoxGroup")
                        {
                            // Leaving a box resets the rim and text colour of every box, not just
                            // the one left.
                            for (int i = 0; i < m_GiftBoxIst.Count; i++)
                            {
                                m_GiftBoxIst[i].transform.Find("Rim").gameObject.SetActive(false);
                                m_GiftBoxIst[i].transform.Find("Text").GetComponent<TextMesh>().color = new Color32(51, 51, 51, 255);
                            }
                        }
                    }
                    break;
                case "down":
                    {
                        if(m_buttonName.transform.parent.name == "GiftBoxGroup")
                        {
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                            m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
                            // A press commits at once. Input is gated, the label is parsed into
                            // the picked value, the box is recorded as used, and the same step
                            // chain as the tablet release begins.
                            m_duringAnimation = true;
                           
                            m_CurrentButtonNum = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);
                            m_GiftBoxClickIst.Add(m_buttonName);
                            ProduceClickText();
                            Invoke("HideUnnecessaryTarget", 0.5f);
                            InitTextDate();
                            Invoke("MoveBaseText", 1f);
                        }
                    }
                    break;
            }
        }
    }

    //产生点击按钮所点击到的数字
    private void ProduceClickText()
    {
        if (m_LevelType[m_currentTest] == 0)
        {
             // For multiples the picked number becomes the item label, starting at the box's text.
             // The task number becomes the base label, starting on the panel's number.
             InitText(ref m_CurrentTargetTextTarget, m_CurrentButtonNum.ToString(), m_buttonName.transform.Find("Text").transform.position);
             m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = m_TextColor;
             InitText(ref m_CurrentRankTextTarget, m_MultipleNumbers[m_currentTest].ToString(), m_IndicatePanelText_Text.transform.position);
             // The base label stays hidden until MoveBaseText shows it, one second later.
             m_CurrentRankTextTarget.SetActive(false);

        }
        else if (m_LevelType[m_currentTest] == 1)
        {
            // For factors the roles swap: the picked factor is the base label and the task number
            // is the item label.
            InitText(ref m_CurrentRankTextTarget, m_CurrentButtonNum.ToString(), m_buttonName.transform.Find("Text").transform.position);
            m_CurrentRankTextTarget.GetComponent<TextMesh>().color = m_TextColor;
            InitText(ref m_CurrentTargetTextTarget, m_FactorNumbers[m_currentTest].ToString(), m_IndicatePanelText_Text.transform.position);
            m_CurrentTargetTextTarget.SetActive(false);
        }
    }
    //前一轮题目游戏物体隐藏
    private void HideUnnecessaryTarget()
    {
        // Half a second after the pick, the whole box group fades out over 0.5 seconds, and Hide
        // then deactivates it.
        iTween.ColorTo(m_GiftBoxGroup, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_GiftBoxGroup, "oncompletetarget", gameObject));
    } 

    private void Hide(GameObject I)
    {
        // The group is switched off first and then given a tween back to alpha 1, so its fade is
        // undone for when InitState reactivates it.
        I.SetActive(false);
        iTween.ColorTo(I, iTween.Hash("a", 1, "time", 0.5f));
    }
    
    private void HideText(GameObject I)
    {
        // Instant form for labels. It deactivates the label, then restores alpha at once, so a
        // reused label such as the prompt word that InitPanelText switches back on is opaque
        // again.
        I.SetActive(false);
        iTween.ColorTo(I, iTween.Hash("a", 1, "time", 0));
    }

    private void InitTextDate()
    {
        // Counts picks in this task. InitState compares it with the number of right answers to
        // decide when to finish.
        m_CurrentTimes += 1;

        if(m_LevelType[m_currentTest]==0)
        {
            // For multiples, a task number of 4 and a pick of 12 give a base of 4 and 12 items.
            m_CurrentRankNumbers = m_MultipleNumbers[m_currentTest];
            m_CurrentTargetNumbers = m_CurrentButtonNum;
        }
        else if (m_LevelType[m_currentTest] == 1)
        {
            m_CurrentRankNumbers = m_CurrentButtonNum;
            m_CurrentTargetNumbers = m_FactorNumbers[m_currentTest];
        }

        // Three scale passes run in order, each starting from the scale left by the one before:
        // first the base row must fit 15 units wide, then the stacked rows must fit 6 units high,
        // then a block of up to 10 per row must fit 12 by 6. Reordering them changes the final
        // scale.
        m_targetScale = ChangeScale(m_targetBorderX, m_targetBorderY, 15, m_targetBorderY, m_CurrentRankNumbers, 1);
        // Rows needed for the picked number on a base of m_CurrentRankNumbers columns, rounded up:
        // 14 over a base of 4 gives 3 rows, and 12 over 4 gives exactly 3.
        int TempRankNumber = m_CurrentTargetNumbers % m_CurrentRankNumbers == 0 ? m_CurrentTargetNumbers / m_CurrentRankNumbers : m_CurrentTargetNumbers / m_CurrentRankNumbers+1;
        m_targetScale = ChangeScale(m_targetBorderX, m_targetBorderY, m_targetBorderX, 6, TempRankNumber, 2);
        m_targetScale = ChangeScale(m_targetBorderX, m_targetBorderY, 12, 6, m_CurrentTargetNumbers, 0);

        // Items per row in the starting block: the first count from 10 upward whose row reaches 11
        // units at the current scale. With 0.5 wide items at scale 1, 10 items take 10*0.5+1 = 6
        // units, so rows only shorten once the scale or count is large.
        for (int i = 10; i < m_CurrentTargetNumbers;i++)
        {
            if(i*m_targetBorderX*m_targetScale+i*0.1f >=11)
            {
                m_InitTargetRankNumbers = i;
                break;
            }
        }

        // When no row reaches 11 units, all items go in one row.
        if (m_InitTargetRankNumbers == 0)
        {
            // This relies on NewTestDte having reset the value to 0 after the previous pick. With
            // 0.5 wide items at scale 1 and 12 items, counts 10 and 11 give 6 and 6.6 units,
            // neither reaches 11, and all 12 go in one row.
            m_InitTargetRankNumbers = m_CurrentTargetNumbers;
        }
        
    }

    /// <summary>
    /// Shrinks m_targetScale in steps of 0.01 until num items fit inside limitsX by limitsY.
    /// ScaleType 0 lays them out 10 per row, 1 as a single row of num, 2 as a single column of num.
    /// The scale only ever goes down, never up.
    /// </summary>
    private float ChangeScale(float targetX, float targetY, float limitsX, float limitsY,int num,int ScaleType)
    {
        TempScale = m_targetScale;
        bool flag1 = false;
        bool flag2 = false;
        int temp = 0;
        int tempX = 0;
        // ScaleType picks the grid: temp is the row count and tempX the items per row. Any other
        // type leaves both at 0, so neither check can shrink the scale.
        if(ScaleType==0)
        {
            // Rows needed at 10 per row, rounded up: 23 items need 3 rows.
            temp = num % 10 == 0 ? num / 10 : num / 10 + 1;
            tempX = 10;
        }
        else if(ScaleType==1)
        {
            temp = 1;
            tempX = num;
        }
        else if(ScaleType==2)
        {
            temp = num;
            tempX = 1;
        }

            // Height is fitted first, then width is checked at the reduced scale, so the result
            // satisfies both limits.
            if (TempScale * targetY * temp > limitsY)
            {
                flag1 = true;

                // The exit test is strict, so the loop also shrinks a scale that lands exactly on
                // the limit.
                while (flag1)
                {
                    // Take scale 1, items 1 unit tall, 8 rows and a limit of 6 units. The loop
                    // steps down until 8 times the scale is under 6, ending near 0.74.
                    if (targetY * TempScale * temp < limitsY)
                    {
                        flag1 = false;
                    }
                    else
                    {
                        TempScale -= 0.01f;
                    }

                }
                // Width is checked at the height-fitted scale, so it can only shrink further.
                if (TempScale * targetX * tempX > limitsX)
                {
                    flag2 = true;

                    while (flag2)
                    {
                        if (TempScale * targetX * tempX < limitsX)
                        {
                            flag2 = false;
                        }
                        else
                        {
                            TempScale -= 0.01f;
                        }

                    }

                }
            }
            else
            {
                // When the height already fits, only the width is tested.
                if (TempScale * targetX * tempX > limitsX)
                {
                    flag2 = true;

                    while (flag2)
                    {
                        if (TempScale * targetX * tempX < limitsX)
                        {
                            flag2 = false;
                        }
                        else
                        {
                            TempScale -= 0.01f;
                        }

                    }

                }
            }

            // The scale is returned, not stored. Callers write it into m_targetScale before the
            // next pass reads it.
            return TempScale;
        
    }

    private void MoveLineDotList(List<GameObject> Ist,List<GameObject> targetIst,string MethodName)
    {
        float delay = 0;
        for (int i = 0; i < Ist.Count;i++)
        {
            // Every dot waits 1 second, then moves for 1 second to half a unit above its paired
            // object. Dot i therefore ends over base cell or item i.
            delay = 1;
            if (i == Ist.Count - 1)
            {
                // Only the last dot fires the callback. All dots share the same delay and
                // duration, so they arrive together.
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y + 0.5f, 0),"time",1,"delay",delay,"easetype",iTween.EaseType.linear,"oncomplete",MethodName,"oncompletetarget",gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y + 0.5f, 0), "time", 1, "delay", delay, "easetype", iTween.EaseType.linear));
            }
        }
    }

    private void MoveTargetList(List<GameObject> Ist, List<GameObject> targetIst,string MethodName)
    {
        float delay = 0;
        for (int i = 0; i < Ist.Count; i++)
        {
            // Each item starts 0.1 seconds after the one before. Items are taken from the end of
            // the list, so the last one created fills the first slot, and the callback comes from
            // the last move to start.
            delay += 0.1f;
            // With 12 items the starts run from 0.1 to 1.2 seconds, and the callback fires when
            // the last move lands at 2.2 seconds.
            if (i == Ist.Count - 1)
            {
                iTween.MoveTo(Ist[Ist.Count-1-i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y, 0), "time", 1, "delay", delay, "easetype", iTween.EaseType.linear,"oncomplete",MethodName,"oncompletetarget",gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[Ist.Count - 1 - i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y, 0), "time", 1, "delay", delay, "easetype", iTween.EaseType.linear));
            }
        }
    }

    //将点击时产生的文本移动至底座上方
    private void MoveBaseText()
    {
        if(m_CurrentRankTextTarget!=null)
        {
            // The base label appears and moves to the centre line, one unit above the ground's top
            // edge, over 1 second after a 0.5 second delay. ProduceBase runs when it arrives, and
            // a missing label only logs.
            m_CurrentRankTextTarget.SetActive(true);
            m_CurrentRankTextTarget.GetComponent<TextMesh>().color = m_TextColor;
            iTween.MoveTo(m_CurrentRankTextTarget, iTween.Hash("position", new Vector3(m_TextMoveGoalDot.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y + 1, 0), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear,"oncomplete","ProduceBase","oncompletetarget",gameObject));
        }
        else
        {
            Debug.Log("当前需要生成的底座字体为空");
        }
    }

    //生成底座
    private void ProduceBase()
    {
        // Centres the base row: its first cell sits half a row to the left of the middle. A width
        // of 4 at a 0.5 cell puts it at 1.5*0.5 = 0.75 from the centre.
        m_BaseGoalDot.transform.position = new Vector3((m_CurrentRankNumbers / 2f - 0.5f) * m_targetBorderX * m_targetScale, m_BaseGoalDot.transform.position.y,m_BaseGoalDot.transform.position.z);
        // This flag makes Update draw lines from the base label to the dots each frame until
        // MoveTargetText clears it.
        m_IsInitBaseLine = true;
        // One guide dot per base cell, started just under the label so the lines come out of the
        // number.
        InitMoveDot(m_BaseMoveDotIst, m_CurrentRankNumbers, new Vector3(m_CurrentRankTextTarget.transform.position.x,m_CurrentRankTextTarget.transform.position.y-0.4f,0));
        InitBase(m_CurrentRankNumbers, m_targetScale, m_BaseGoalDot);
        MoveBaseLineDot();
    }

    private void MoveBaseLineDot()
    {
        MoveLineDotList(m_BaseMoveDotIst, m_BaseIst, "ProduceTargerPos");
    }
    //生成相等个数包子位置
    private void ProduceTargerPos()
    {
        for (int i = 0; i < m_BaseIst.Count;i++)
        {
            // Runs when the last base dot arrives, so the base cells appear as the dots reach
            // them.
            m_BaseIst[i].SetActive(true);
        }
        // Slot count is the rounded-up row count times the base width, so a partial last row still
        // gets empty slots: 14 on a base of 4 makes 3 rows and 12 slots... rounded to 16 slots,
        // leaving 2 empty.
        int TempTargetPosNumber = (m_CurrentTargetNumbers % m_CurrentRankNumbers == 0 ? m_CurrentTargetNumbers / m_CurrentRankNumbers : m_CurrentTargetNumbers / m_CurrentRankNumbers + 1) * m_CurrentRankNumbers;
        // The first slot is half a scaled item above the base goal, at the right-hand cell.
        // InitTargetPos spreads the rest leftward and upward.
        Vector3 TempPos = new Vector3(m_BaseGoalDot.transform.position.x,m_BaseGoalDot.transform.position.y+m_targetBorderY/2*m_targetScale);
        InitTargetPos(TempTargetPosNumber,m_targetScale,m_CurrentRankNumbers,TempPos);
        // After half a second the item label takes over.
        Invoke("MoveTargetText",0.5f);

    }

    //将目标数字字留同点击的样式一样进行位移
    private void MoveTargetText()
    {
        // Base guide lines stop and are cleared, and the base label is hidden, before the item
        // label appears.
        m_IsInitBaseLine = false;
        ClearLine();
        m_CurrentRankTextTarget.SetActive(false);
        if (m_CurrentTargetTextTarget != null)
        {
            m_CurrentTargetTextTarget.SetActive(true);
            m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = m_TextColor;
            // The item label moves to (0, 3) over 1 second after a 0.5 second delay, and
            // ProduceTarget runs when it arrives.
            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("position", m_TextMoveGoalDot.transform.position, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear,"oncomplete","ProduceTarget","oncompletetarget",gameObject));
        }
        else
        {
            Debug.Log("当前需要生成的物体字体为空");
        }
    }

	//初始化和排列目标物体
    private void ProduceTarget()
    {
        // Shifts the start of the item block left by half a row so the block is centred.
        m_TargetGoalDot.transform.position = new Vector3(m_TargetGoalDot.transform.position.x - (m_InitTargetRankNumbers / 2f) * m_targetBorderX * m_targetScale, m_TargetGoalDot.transform.position.y, 0);
        // Turns on item guide lines, one per item. HideTargetLine turns them off half a second
        // after the items appear.
        m_IsInitTargetLine = true;
        // The dots start under the item label, which now sits at (0, 3).
        InitMoveDot(m_TargetMoveDotIst, m_CurrentTargetNumbers, new Vector3(m_CurrentTargetTextTarget.transform.position.x, m_CurrentTargetTextTarget.transform.position.y - 0.4f, 0));
        InitTarget(m_CurrentTargetNumbers, m_targetScale, m_InitTargetRankNumbers, m_TargetGoalDot);
        MoveTargetLineDot();
    }

    private void MoveTargetLineDot()
    {
        MoveLineDotList(m_TargetMoveDotIst,m_TargetIst,"ShowTarget");
    }

    private void ShowTarget()
    {
        // Runs when the last item dot arrives. The items appear under the dots, the lines clear at
        // 0.5 seconds, and the move into the slots starts at 1 second.
        for (int i = 0; i < m_TargetIst.Count; i++)
        {
            m_TargetIst[i].SetActive(true);
        }
        Invoke("HideTargetLine",0.5f);
        Invoke("MoveTarget",1);
    }

    private void HideTargetLine()
    {
        m_IsInitTargetLine = false;
        ClearLine();
    }

    private void MoveTarget()
    {
        // Items move into the slots, and JudgeResult runs when the last move completes.
        MoveTargetList(m_TargetIst, m_TargetPosIst,"JudgeResult");
    }

    private void JudgeResult()
    {
        // The answer is right only when the items fill whole rows over the base, that is when the
        // count divides evenly by the base width; 12 over 4 passes, 14 over 4 does not.
        if (m_TargetIst.Count % m_CurrentRankNumbers == 0)
        {
            m_currentTestIsCorrect = true;
            if(m_LevelType[m_currentTest]==0)
            {
                // Multiples wait half a second before the equation appears. Factors start their
                // effect at once.
                Invoke("MultipleRightEffect",0.5f);
            }
            else if (m_LevelType[m_currentTest] == 1)
            {
                FactorRightEffect();
            }
        }
        else
        {
            m_currentTestIsCorrect = false;
            // A wrong answer flashes the top row after half a second.
            Invoke("ErrorEffect",0.5f);
        }
    }

    private void MultipleRightEffect()
    {
        Vector3 TempPos;
        Vector3 TempPos1;
        Vector3 TempPos2;
        // Integer division is exact here, because this runs only after the count divided evenly.
        int TempNumber = m_CurrentTargetNumbers / m_CurrentRankNumbers;

        // TempPos lands at x 0, because the base goal sits (width / 2 - 0.5) cells right of centre
        // and that amount is subtracted. Its y is half a unit above the top of the stacked rows.
        TempPos = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale * (m_CurrentRankNumbers / 2f - 0.5f),
            m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempNumber + 0.5f, 0);

        // Two-digit factors are pushed out by half the number offset so the "X" sign stays
        // centred.
        if (TempNumber<10)
        {
            // The row count sits 0.6 units left of the sign (font size 60 / 100), and the base
            // width sits 0.6 units right of it.
            TempPos1 = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale * (m_CurrentRankNumbers / 2f - 0.5f) - m_CurrentTextFontSize/100f,
                m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempNumber + 0.5f, 0);
        }
        else
        {
            TempPos1 = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale * (m_CurrentRankNumbers / 2f - 0.5f) - m_CurrentTextFontSize / 100f - m_NumberTextOffset/2,
               m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempNumber + 0.5f, 0);
        }

        if (m_CurrentRankNumbers < 10)
        {
            TempPos2 = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale * (m_CurrentRankNumbers / 2f - 0.5f) + m_CurrentTextFontSize / 100f,
               m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempNumber + 0.5f, 0);
        }
        else
        {
            TempPos2 = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale * (m_CurrentRankNumbers / 2f - 0.5f) + m_CurrentTextFontSize / 100f + m_NumberTextOffset/2,
              m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempNumber + 0.5f, 0);
        }

        // For 12 items on a base of 4, the labels read 3, X and 4.
        InitText(ref m_EndTargetText_High, (m_CurrentTargetNumbers / m_CurrentRankNumbers).ToString(),TempPos1 );
        InitText(ref m_EndTargetText_Sign, "X", TempPos);
        InitText(ref m_EndTargetText_Wight, m_CurrentRankNumbers.ToString(), TempPos2);
        m_EndTargetText_High.GetComponent<TextMesh>().color = m_TextColor;
        m_EndTargetText_Sign.GetComponent<TextMesh>().color = m_TextColor;
        m_EndTargetText_Wight.GetComponent<TextMesh>().color = m_TextColor;
        Invoke("InvokeMultipleTextEffect",0.5f);
    }

    private void InvokeMultipleTextEffect()
    {
        // The three equation labels fade over 0.5 seconds, and HideText switches each one off. The
        // finish text coroutine starts alongside them and waits its own half second.
        iTween.ColorTo(m_EndTargetText_High, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText", "oncompleteparams", m_EndTargetText_High, "oncompletetarget", gameObject));
        iTween.ColorTo(m_EndTargetText_Sign, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText", "oncompleteparams", m_EndTargetText_Sign, "oncompletetarget", gameObject));
        iTween.ColorTo(m_EndTargetText_Wight, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText", "oncompleteparams", m_EndTargetText_Wight, "oncompletetarget", gameObject));
        StartCoroutine(MultipleFinishTextEffect(m_currentTestIsCorrect));
    }
    private void FactorRightEffect()
    {
        // The item label fades out first. The rest of the effect builds a side-length marker and
        // two labels around the finished rectangle, then moves them under the panel's number.
        iTween.ColorTo(m_CurrentTargetTextTarget, iTween.Hash("a", 0, "time", 1, "oncomplete", "HideText", "oncompleteparams", m_CurrentTargetTextTarget, "oncompletetarget", gameObject));

        int TempNumber = m_CurrentTargetNumbers / m_CurrentRankNumbers;
        Vector3 TempPos;

        // The marker sits at the top-left corner of the stack, the row count at mid height to the
        // left, and the base width above the centre.
        TempPos = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale * (m_CurrentRankNumbers-0.5f),
           m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempNumber, 0);
        InitLengthOfSide(m_CurrentRankNumbers * m_targetScale, m_CurrentTargetNumbers / m_CurrentRankNumbers * m_targetScale, TempPos );

        Vector3 TempPos1;
        Vector3 TempPos2;

        TempPos1 = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale * (m_CurrentRankNumbers) - 0.2f,
           m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempNumber/2, 0);

        InitText(ref m_EndTargetText_High, (m_CurrentTargetNumbers / m_CurrentRankNumbers).ToString(),TempPos1);

        TempPos2 = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale * (m_CurrentRankNumbers / 2f - 0.5f),
            m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempNumber + 0.5f, 0);

        InitText(ref m_EndTargetText_Wight, m_CurrentRankNumbers.ToString(), TempPos2);
        

        // After 1 second the marker moves under the panel number while its arms shrink to 0.5 and
        // it turns by -45 degrees. The two labels go 0.5 left and right of the panel number, and
        // the last label's arrival calls InvokeFinishTextEffect.
        iTween.MoveTo(m_LengthOfSide, iTween.Hash("position", new Vector3(m_IndicatePanelText_Text.transform.position.x, m_IndicatePanelText_Text.transform.position.y - 0.5f, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(m_LengthOfSide.transform.Find("X").gameObject, iTween.Hash("x", 0.5f, "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(m_LengthOfSide.transform.Find("Y").gameObject, iTween.Hash("x", 0.5f, "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));
        iTween.RotateAdd(m_LengthOfSide, iTween.Hash("z", -45, "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(m_EndTargetText_High, iTween.Hash("position", new Vector3(m_IndicatePanelText_Text.transform.position.x - 0.5f, m_IndicatePanelText_Text.transform.position.y - 1.2f, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_EndTargetText_Wight, iTween.Hash("position", new Vector3(m_IndicatePanelText_Text.transform.position.x + 0.5f, m_IndicatePanelText_Text.transform.position.y - 1.2f, 0), "time", 1, "delay", 1, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinishTextEffect", "oncompletetarget", gameObject));
    }

    private void InvokeFinishTextEffect()
    {
        // Both fades hide the target text on completion, not the object being faded.
        iTween.ColorTo(m_LengthOfSide, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText", "oncompleteparams", m_CurrentTargetTextTarget, "oncompletetarget", gameObject));
        iTween.ColorTo(m_EndTargetText_High, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText", "oncompleteparams", m_CurrentTargetTextTarget, "oncompletetarget", gameObject));
        StartCoroutine(FactorFinishTextEffect(m_currentTestIsCorrect));
    }
    private void ErrorEffect()
    {
        // ErrorGoalDot lands on the base's left edge. For a base of 4 at width 0.5, the goal at
        // 0.75 minus 3.5 cells of 0.5 gives -1.0. Finish later puts the failure beacon there.
        m_ErrorGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale * (m_CurrentRankNumbers - 0.5f),
        m_BaseGoalDot.transform.position.y, 0);
        // The red rim marks the top row, which is the partial one when the answer is wrong.
        int TempIndex = m_CurrentTargetNumbers % m_CurrentRankNumbers == 0 ? m_CurrentTargetNumbers / m_CurrentRankNumbers : m_CurrentTargetNumbers / m_CurrentRankNumbers + 1;
        // For 14 items on a base of 4, TempIndex is 4, so the rims sit at the centre of the fourth
        // row, 3.5 scaled heights above the base goal.
        m_TargetRimGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x, m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * (TempIndex - 0.5f), 0);
        InitTargetRim(m_CurrentRankNumbers, m_targetScale, m_CurrentRankNumbers, m_TargetRimGoalDot);
        // The rims flash red in 0.25 second steps, and the finish text for the task type follows.
        StartCoroutine(ErrorFlicker(m_TargetRimIst, 0.25f));


    }
    /// <summary>
    /// Flashes the rims red twice at FlickerTime intervals after a half-second wait, then runs the
    /// finish text for the task type.
    /// </summary>
    private IEnumerator ErrorFlicker(List<GameObject> Ist, float FlickerTime)
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].GetComponent<SpriteRenderer>().color = m_ErrorColor;
        }
        yield return new WaitForSeconds(FlickerTime);
        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
        yield return new WaitForSeconds(FlickerTime);
        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].GetComponent<SpriteRenderer>().color = m_ErrorColor;
        }
        yield return new WaitForSeconds(FlickerTime);
        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
        yield return new WaitForSeconds(FlickerTime);
        // The finish coroutine receives the result, which is false here, because this runs only
        // after a wrong answer.
        if (m_LevelType[m_currentTest] == 0)
        {
            StartCoroutine(MultipleFinishTextEffect(m_currentTestIsCorrect));
        }
        else if (m_LevelType[m_currentTest] == 1)
        {
            StartCoroutine(FactorFinishTextEffect(m_currentTestIsCorrect));
        }
        else
        {
            Debug.Log("关卡类型超出设定");
        }

    }

    private IEnumerator MultipleFinishTextEffect(bool IsRight)
    {
        // Half a second passes before the picked label moves.
        yield return new WaitForSeconds(0.5f);
        float TempOffsetX = 0 ;
        if (IsRight==true)
        {
            // A two-digit pick shifts the label left by half the number offset, 0.165, so it sits
            // centred under the prompt's first word.
            if(m_CurrentButtonNum<10)
            {
                TempOffsetX = 0;
            }
            else
            {
                TempOffsetX = m_NumberTextOffset;
            }
            // The label slides under the first prompt word in 0.5 seconds. Over the next 0.5
            // seconds that word fades while the label rises into its place, and the rise calls
            // MultipleTextChangeColor with the result.
            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("position", new Vector3(m_IndicatePanelText_Find.transform.position.x-TempOffsetX/2, m_IndicatePanelText_Find.transform.position.y-0.5f,0), "time", 0.5f,"easetype",iTween.EaseType.linear));
            iTween.ColorTo(m_IndicatePanelText_Find, iTween.Hash("a", 0, "time", 0.5f,"delay",0.5f,"easetype", iTween.EaseType.linear, "oncomplete", "HideText", "oncompleteparams", m_IndicatePanelText_Find, "oncompletetarget", gameObject));
            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MultipleTextChangeColor","oncompleteparams",IsRight,"oncompletetarget",gameObject));

        }
        else
        {
            if(m_CurrentButtonNum < 10)
            {
                // The label moves left by half of TempOffsetX: 0.3 units for a one-digit pick, or
                // 0.3825 for two digits (half of 0.6 + 0.165).
                TempOffsetX = m_CurrentTextFontSize/100f;
            }
            else
            {
               TempOffsetX = m_CurrentTextFontSize/100f+m_NumberTextOffset/2;
            }
            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("position", new Vector3(m_IndicatePanelText_Find.transform.position.x - TempOffsetX/2, m_IndicatePanelText_Find.transform.position.y - 0.5f, 0), "time", 0.5f, "easetype", iTween.EaseType.linear));
            // A wrong pick changes the prompt to its negative form, and the panel shifts right by
            // half the added width so it stays centred.
            m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "不";
            iTween.MoveBy(m_IndicatePanelText, iTween.Hash("x", TempOffsetX/2, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MultipleTextChangeColor", "oncompleteparams", IsRight, "oncompletetarget", gameObject));
        }
    }

    private void MultipleTextChangeColor(bool IsRight)
    {
        if(IsRight==true)
        {
            // A right pick turns the label and every prompt word green. FinishState then follows
            // m_NextLevelState, which InitState may already have set to Finish for the last
            // required pick.
            m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = m_RightColor;
            for (int i = 0; i < m_IndicatePanelText.transform.childCount; i++)
            {
                m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = m_RightColor;
            }
            Invoke("FinishState", 1);
        }
        else
        {
            // This red has the same values as m_ErrorColor.
            m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = new Color32(255, 96, 96,255);
            for (int i = 0;i<m_IndicatePanelText.transform.childCount;i++)
            {
                m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = new Color32(255, 96, 96, 255);
            }
            // A wrong answer ends the task at once, however many picks remain.
            m_NextLevelState = LevelState.Finish;
            Invoke("FinishState", 1);
        }
    }

    private IEnumerator FactorFinishTextEffect(bool IsRight)
    {
        // Same sequence as MultipleFinishTextEffect, but the moving label is the base width label,
        // which in factor tasks holds the picked factor.
        yield return new WaitForSeconds(0.5f);
        float TempOffsetX = 0;
        if (IsRight == true)
        {
            if (m_CurrentButtonNum < 10)
            {
                TempOffsetX = 0;
            }
            else
            {
                TempOffsetX = m_NumberTextOffset;
            }
            iTween.MoveTo(m_EndTargetText_Wight, iTween.Hash("position", new Vector3(m_IndicatePanelText_Find.transform.position.x - TempOffsetX/2, m_IndicatePanelText_Find.transform.position.y - 0.5f, 0), "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.ColorTo(m_IndicatePanelText_Find, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "HideText", "oncompleteparams", m_IndicatePanelText_Find, "oncompletetarget", gameObject));
            iTween.MoveTo(m_EndTargetText_Wight, iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "FactorTextChangeColor", "oncompleteparams", IsRight, "oncompletetarget", gameObject));
            
        }
        else
        {
            if (m_CurrentButtonNum < 10)
            {
                TempOffsetX = m_CurrentTextFontSize / 100f;
            }
            else
            {
                TempOffsetX = m_CurrentTextFontSize / 100f + m_NumberTextOffset / 2;
            }
            iTween.MoveTo(m_EndTargetText_Wight, iTween.Hash("position", new Vector3(m_IndicatePanelText_Find.transform.position.x - TempOffsetX/2, m_IndicatePanelText_Find.transform.position.y - 0.5f, 0), "time", 0.5f, "easetype", iTween.EaseType.linear));
            m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "不";
            iTween.MoveBy(m_IndicatePanelText, iTween.Hash("x", TempOffsetX/2, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_EndTargetText_Wight, iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "FactorTextChangeColor", "oncompleteparams", IsRight, "oncompletetarget", gameObject));
        }
    }

    private void FactorTextChangeColor(bool IsRight)
    {
        if (IsRight == true)
        {
            m_EndTargetText_Wight.GetComponent<TextMesh>().color = m_RightColor;
            for (int i = 0; i < m_IndicatePanelText.transform.childCount; i++)
            {
                m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = m_RightColor;
            }
            Invoke("FinishState", 1);
        }
        else
        {
            m_EndTargetText_Wight.GetComponent<TextMesh>().color = new Color32(255, 96, 96, 255);
            for (int i = 0; i < m_IndicatePanelText.transform.childCount; i++)
            {
                m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = new Color32(255, 96, 96, 255);
            }
            // As in the multiple form, a wrong answer forces the task to finish.
            m_NextLevelState = LevelState.Finish;
            Invoke("FinishState", 1);
        }
    }

    /// <summary>
    /// Play clears this pick's objects and reopens the boxes. Finish lifts the solved figure before
    /// the result is shown. Afterwards the state matches the next state, and that next state is
    /// None once a task has ended.
    /// </summary>
    private void FinishState()
    {
        // A call with no next state, after a task has ended, does nothing.
        if(m_NextLevelState!= LevelState.None)
        {
            switch (m_NextLevelState)
            {
                case LevelState.Play:
                    // Play: the pick's objects are removed, the numbers and scale reset, and the
                    // boxes reopen through InitState.
                    ClearTempTarget();
                    NewTestDte();
                    // The goal dots were moved during the pick and must go back before the next
                    // layout is worked out from them.
                    m_BaseGoalDot.transform.position = m_Ground.transform.position;
                    m_TargetRimGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x, m_BaseGoalDot.transform.position.y + (m_targetBorderY / 2), 0);
                    m_TargetGoalDot.transform.position = new Vector3(0, 1.5f, 0);
                    m_duringAnimation = false;
                    InitState();

                    break;
                case LevelState.Finish:
                    if(m_currentTestIsCorrect)
                    {
                        // A correct finish lifts the item, base and rim groups by 1 unit over 1
                        // second before InvokeFinish runs. A wrong one goes straight to
                        // InvokeFinish.
                        iTween.MoveBy(m_TargetGroup, iTween.Hash("y", 1, "time", 1, "easetype", iTween.EaseType.linear));
                        iTween.MoveBy(m_BaseGroup, iTween.Hash("y", 1, "time", 1, "easetype", iTween.EaseType.linear));
                        iTween.MoveBy(m_TargetRimGroup, iTween.Hash("y", 1, "time", 1, "easetype", iTween.EaseType.linear,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
                    }
                    else
                    {
                        InvokeFinish();
                    }
                    m_NextLevelState = LevelState.None;
                    break;
            }
            // After the Finish case this leaves both states at None, so a repeat call returns at
            // once.
            m_LevelState = m_NextLevelState;
        }
    }

    private void InvokeFinish()
    {
        // Finish runs half a second later.
        Invoke("Finish", 0.5f);
    }
    private void Finish()
    {
        // The player, hidden since InitPlayer, appears only here.
        p_player.SetActive(true);
        if(m_currentTestIsCorrect)
        {
            // The task index rises only on a correct finish, so a wrong answer repeats the same
            // task.
            m_currentTest++;
            // After the first correct task the bar value is 1 / 4 = 0.25, and after the fourth it
            // is 1.
            float statusBarValue = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(statusBarValue);
        }
        else
        {
            UpdatePlayerOnSuccess();
            // On failure the beacon is shown and placed at the base's left edge, taken from
            // ErrorGoalDot.
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    private void FailedEffect()
    {
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }

    private void ClearTempTarget()
    {
        // Destroying a group also destroys its children: items, rims, base cells, labels, slots
        // and guide dots. The side-length marker has no group, so it is destroyed through its own
        // field.
        if (m_TargetGroup != null)
            Destroy(m_TargetGroup);
        if (m_TargetRimGroup != null)
            Destroy(m_TargetRimGroup);
        if (m_BaseGroup != null)
            Destroy(m_BaseGroup);
        if (m_TextGroup != null)
            Destroy(m_TextGroup);
        if (m_TargetPosGroup != null)
            Destroy(m_TargetPosGroup);
        if (m_LengthOfSide != null)
            Destroy(m_LengthOfSide);

        // The lists are emptied so later steps do not reach destroyed objects. Gift boxes are kept
        // so the task can go on.
        m_TargetIst.Clear();
        m_TargetRimIst.Clear();
        m_TargetPosIst.Clear();
        m_BaseIst.Clear();

        m_BaseMoveDotIst.Clear();
        m_TargetMoveDotIst.Clear();
    }
    private void NewTestDte()
    {
        // The scale must go back to 1 because ChangeScale only shrinks it, and
        // m_InitTargetRankNumbers must be 0 for InitTextDate's one-row fallback.
        m_targetScale = 1;
        m_CurrentRankNumbers = 0;
        m_CurrentTargetNumbers =0;
        m_InitTargetRankNumbers = 0;
    }
    private void ClearALLTarget()
    {
        // Clears a whole task: the pick objects plus the boxes, black canvas and panel. The
        // ground, background, player and goal dots are kept.
        ClearTempTarget();
        if (m_GiftBoxGroup != null)
            Destroy(m_GiftBoxGroup);
        if (m_BlackCanvas != null)
            Destroy(m_BlackCanvas);
        if (m_IndicatePanel != null)
            Destroy(m_IndicatePanel);
        m_GiftBoxIst.Clear();
        m_GiftBoxClickIst.Clear();
    }

    /// <summary>
    /// Clears everything and sets the pools to be redrawn, but InitGameVariables is not called
    /// again, so the stored task numbers stay as they were.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        // Every per-task counter and both states go back to their starting values, so
        // BuildSectionUI replays the intro and picks count from zero.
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
