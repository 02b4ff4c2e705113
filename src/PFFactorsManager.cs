using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class PFFactorsManager : SectionManager {
    /// <summary>
    /// Phase of the current test: None before the intro animation, Play while picks are accepted,
    /// and Finish once the last needed pick has been judged. FinishState copies m_NextLevelState
    /// into m_LevelState.
    /// </summary>
    private enum LevelState {
        None,
        Play,
        Finish
    }
    /// <summary>
    /// Layout modes for lists of objects. The two-argument ArrangeTarget handles only the OneRow
    /// cases, the six-argument overload only the MoreRow cases, and CentreArrangeTarget only the
    /// Centre cases; passing any other mode leaves the objects where they are.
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
    private LevelState m_LevelState = LevelState.None;
    /// <summary>
    /// State FinishState moves to next. InitState switches it to Finish once enough correct picks
    /// are in, and a wrong answer sets it to Finish directly.
    /// </summary>
    private LevelState m_NextLevelState = LevelState.None;
    /// <summary>
    /// Last object reported by MouseActions other than the confirm button; the click handlers read
    /// its parent's name and its Text child.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// Value parsed from the picked box's label; the finish effects compare it with 10 to decide
    /// whether to leave room for a second digit.
    /// </summary>
    private int m_CurrentButtonNum;
    /// <summary>
    /// Tablet only: the box pressed on 'down'. It is cleared on 'up' or on leaving that box, so a
    /// release counts only if a press on a box came first.
    /// </summary>
    private GameObject m_IsClickButton;
    /// <summary>
    /// Questions per section; sizes every per-test array and divides m_currentTest to give the
    /// progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 4;
    private int m_currentLevel;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True from a pick until FinishState returns to play. MouseActions ignores all input while it
    /// is set, including the redo button.
    /// </summary>
    private bool m_duringAnimation=false;

    /// <summary>
    /// Divisor applied to the question number: SetRightFactor and InitFactorErrorNumIstbers start
    /// their candidates at number / 15 + 1, which keeps number / candidate below 15.
    /// </summary>
    private int m_FactorMinIndex = 15;
    /// <summary>
    /// Largest divisor SetRightFactor tests, so no listed factor exceeds 15.
    /// </summary>
    private int m_FactorRange = 15;
    /// <summary>
    /// Extra width of a second digit in world units; layouts shift by half of it (0.165) when a
    /// number has two digits.
    /// </summary>
    private float m_NumberTextOffset = 0.33f;
    /// <summary>
    /// Font size set on the text prefabs in InitAllfont. Divided by 100 it also serves as the
    /// horizontal gap (0.6) between equation texts.
    /// </summary>
    private int m_CurrentTextFontSize = 60;

    /// <summary>
    /// Scratch flag for RandomTarget: stays true while a candidate position overlaps none of the
    /// earlier ones.
    /// </summary>
    private bool m_IsAccord;
    /// <summary>
    /// Range for gift box centres: x from -7 to 7 and y from -2.5 to 2.
    /// </summary>
    private Vector2 m_ShoesPosX = new Vector2(-7f, 7);
    private Vector2 m_ShoesPosY = new Vector2(-2.5f, 2);
    private float m_positionXTemp;
    private float m_positionYTemp;
    /// <summary>
    /// Width and height of the target sprite at scale 1, read from the prefab; every grid spacing
    /// multiplies them by m_targetScale.
    /// </summary>
    private float m_targetBorderX;
    private float m_targetBorderY;

    /// <summary>
    /// Shared scale for the bases, slots, targets and rims of the current pick. ChangeScale only
    /// lowers it, and NewTestDte puts it back to 1.
    /// </summary>
    private float m_targetScale=1f;
    private float TempScale;
    /// <summary>
    /// Picks made in the current test; InitState compares it with m_RightTimes to decide when the
    /// test should finish.
    /// </summary>
    private int m_CurrentTimes;

    /// <summary>
    /// Row width of the grid for the current pick: the picked number in a factor question, or the
    /// question number in a multiples question.
    /// </summary>
    private int m_CurrentRankNumbers;
    /// <summary>
    /// Item count for the current pick: the question number in a factor question, or the picked
    /// number in a multiples question.
    /// </summary>
    private int m_CurrentTargetNumbers;
    /// <summary>
    /// How many targets go in each row when they first appear above the grid; InitTextDate sets it,
    /// and 0 means not yet set.
    /// </summary>
    private int m_InitTargetRankNumbers = 0;

    /// <summary>
    /// Text for the row width. MoveBaseText drops it to the ground, and Update draws lines from it
    /// to m_BaseMoveDotIst.
    /// </summary>
    private GameObject m_CurrentRankTextTarget;
    /// <summary>
    /// Text for the item count. MoveTargetText moves it, and Update draws lines from it to
    /// m_TargetMoveDotIst.
    /// </summary>
    private GameObject m_CurrentTargetTextTarget;
    private GameObject TempCurrentText;
    /// <summary>
    /// Texts built by the right and wrong effects; m_EndTargetText_Wight always carries the row
    /// width and is the number that ends up in the question.
    /// </summary>
    private GameObject m_EndTargetText_High;
    private GameObject m_EndTargetText_Wight;
    private GameObject m_EndTargetText_Sign;


    /// <summary>
    /// Per-test arrays of length m_maxTest, indexed by m_currentTest: question type, question
    /// number, counts of right and wrong answers, and the answer lists themselves.
    /// </summary>
    private int[] m_LevelType;
    private int[] m_MultipleNumbers;
    private int[] m_FactorNumbers;
    private int[] m_RightTimes;
    private int[] m_ErrorTimes;
    /// <summary>
    /// m_RightNumIstbers[i] holds the right answers for test i and m_ErrorNumbers[i] the wrong
    /// ones. AddButtonText joins them into m_ButtonText[i], whose k-th entry labels the box at
    /// m_TargetRandomPos[i][k].
    /// </summary>
    private List<int>[] m_RightNumIstbers;
    private List<int>[] m_ErrorNumbers;
    private List<Vector3>[] m_TargetRandomPos;
    private List<int>[] m_ButtonText;
    /// <summary>
    /// Divisors of each chosen factor question number, found by SetRightFactor; the right answers
    /// are drawn from here.
    /// </summary>
    private List<int>[] m_TempFactorIst;
    /// <summary>
    /// Distinct question numbers chosen once for all tests; InitGameVariables gives entry i to test
    /// i.
    /// </summary>
    private List<int> m_MultipleSort = new List<int>();
    private List<int> m_FactorSort = new List<int>();
    private List<int> m_ArrageSort = new List<int>();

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
    private GameObject m_TargetPosGroup;
    private GameObject m_TargetGroup;
    private GameObject m_TargetRimGroup;
    private GameObject m_BaseGroup;
    private GameObject m_GiftBoxGroup;
    private GameObject m_TextGroup;

    /// <summary>
    /// Objects built for the current pick. ClearTempTarget destroys their parent groups and empties
    /// these lists after each pick.
    /// </summary>
    private List<GameObject> m_TargetIst=new List<GameObject>();
    private List<GameObject> m_TargetRimIst=new List<GameObject>();
    private List<GameObject> m_TargetPosIst=new List<GameObject>();
    private List<GameObject> m_BaseIst = new List<GameObject>();
    /// <summary>
    /// All boxes of the current test, and those already picked; InitState dims and disables the
    /// picked ones so each can be chosen only once per test.
    /// </summary>
    private List<GameObject> m_GiftBoxIst=new List<GameObject>();
    private List<GameObject> m_GiftBoxClickIst = new List<GameObject>();

    /// <summary>
    /// Small dots that start under a number text and travel to each base or target, dragging the
    /// drawn lines along with them.
    /// </summary>
    private List<GameObject> m_BaseMoveDotIst=new List<GameObject>();
    private List<GameObject> m_TargetMoveDotIst=new List<GameObject>();

    /// <summary>
    /// Anchor points taken from the FunctionGot instance. InitPritAndAllDot sets their positions,
    /// and later steps move them to place groups of objects.
    /// </summary>
    private GameObject m_IndicatePanelGoalDot;
    private GameObject m_BaseGoalDot;
    private GameObject m_TargetRimGoalDot;
    private GameObject m_TargetGoalDot;
    private GameObject m_ErrorGoalDot;
    private GameObject m_TextMoveGoalDot;
    private GameObject m_FactorTextXGoalDot;
    private GameObject m_FactorTextYGoalDot;

    /// <summary>
    /// Green for right answers, red for wrong ones, and the same blue for lines and highlighted
    /// text.
    /// </summary>
    private Color32 m_RightColor = new Color32(0x11, 0xBD, 0x44, 0xFF);
    private Color32 m_ErrorColor = new Color32(0xFF, 0x60, 0x60, 0xFF);
    private Color32 m_LineColor=new Color32(0x3C,0x78,0xD2,0xFF);
    private Color32 m_TextColor=new Color32(0x3C,0x78,0xD2,0xFF);

    /// <summary>
    /// Lines currently drawn by SetLine, which ClearLine removes before each redraw; m_linePos is
    /// reused as the two endpoints of every line.
    /// </summary>
    private VectorLine m_line;
    private List<VectorLine> m_listLines = new List<VectorLine>();
    private List<Vector2> m_linePos = new List<Vector2>() { Vector2.zero, Vector2.zero };

    /// <summary>
    /// While set, Update redraws the lines from the row-width text or the item-count text to their
    /// moving dots on every frame.
    /// </summary>
    private bool m_IsInitBaseLine=false;
    private bool m_IsInitTargetLine=false;
    private bool m_IsStatisticsYLine = false;
    private bool m_IsStatisticsXLine = false;
    /// <summary>
    /// Limit InitFactor and InitMultiple to the first pass of the loop in InitGameVariables, since
    /// each fills the list for all tests at once.
    /// </summary>
    private bool m_IsFactor = true;
    private bool m_IsMultiple = true;

    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;

    private static Dictionary<string, int> csv;
    private static Dictionary<string, int> csw;

    /// <summary>
    /// Order matters here. The prefabs must be loaded before InitAllfont edits them, the ground
    /// must exist before BuildSectionUI stands the player on it, and every question is generated
    /// before the first one is shown.
    /// </summary>
    void Start () {
        BuildCommonUI();
        m_currentTest = 0;
        LoadAssetBundle();
        InitAllfont();
		InitBackGround();
        InitGameVariables();
        BuildSectionUI();
	}
	
	void Update () {
        // The lines are redrawn on every frame rather than once because iTween is still moving the
        // dots they join; each line starts 0.4 below the text's pivot.
        if(!p_blocked)
        {
            if(m_IsInitBaseLine==true)
            {
                SetLine(m_CurrentRankTextTarget, m_BaseMoveDotIst, 0, -0.4f, 0f, 0f);
            }
            if (m_IsInitTargetLine == true)
            {
                SetLine(m_CurrentTargetTextTarget, m_TargetMoveDotIst, 0, -0.4f, 0f, 0f);
            }
        }
	}

    protected override void LoadAssetBundle()
    {
        // Fetches every prefab by name from p_assetBundle; all later code instantiates and edits
        // only these references.
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("PFFactorsManagerGround");
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("PFFactorsManagerFunctionGot");
        m_TextPerfab=p_assetBundle.LoadAsset<GameObject>("PFFactorsManagerText");
        m_IndicatePanelPrefab=p_assetBundle.LoadAsset<GameObject>("PFFactorsManagerIndicatePanel");
        m_GiftBoxPrefab = p_assetBundle.LoadAsset<GameObject>("PFFactorsManagerGiftBox");
        m_LengthOfSidePrefab=p_assetBundle.LoadAsset<GameObject>("PFFactorsManagerLengthOfSide");
        m_BasePrefab=p_assetBundle.LoadAsset<GameObject>("PFFactorsManagerBase");
        m_TargetPrefab=p_assetBundle.LoadAsset<GameObject>("PFFactorsManagerTarget");
        m_TargetRimPrefab = p_assetBundle.LoadAsset<GameObject>("PFFactorsManagerTargetRim");
        m_BlackCanvasPrefab = p_assetBundle.LoadAsset<GameObject>("BlackCanvas");
        m_TargetPosPrefab=p_assetBundle.LoadAsset<GameObject>("PFFactorsManagerTargetPos");

        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Chocolate");
    }

    private void InitAllfont()
    {
        // Edits the prefab assets themselves before any instance exists, so every text later
        // instantiated from them inherits the shared font, its material and size 60.
        m_TextPerfab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextPerfab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        m_TextPerfab.GetComponent<TextMesh>().fontSize = m_CurrentTextFontSize;
        for (int i = 0; i < m_IndicatePanelPrefab.transform.Find("Text").childCount; i++)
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
    /// Builds all m_maxTest questions up front. For each test it chooses a question number, draws
    /// the right and wrong answers, joins them into box labels and draws one position per label, so
    /// m_TargetRandomPos[i] and m_ButtonText[i] have the same length.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel=GameController.Instance.currentLevel;

        m_LevelType = new int[m_maxTest];

        m_MultipleNumbers = new int[m_maxTest];
        m_FactorNumbers = new int[m_maxTest];

        m_RightTimes = new int[m_maxTest];
        m_ErrorTimes=new int[m_maxTest];

        m_RightNumIstbers = new List<int>[m_maxTest];
        m_ErrorNumbers = new List<int>[m_maxTest];
        m_TargetRandomPos = new List<Vector3>[m_maxTest];
        m_ButtonText = new List<int>[m_maxTest];

        m_TempFactorIst = new List<int>[m_maxTest];

        //部分物体参数初始化

        float giftBoxBorderX = m_GiftBoxPrefab.transform.Find("Target").GetComponent<Renderer>().bounds.size.x;
        // Gift box size from the prefab's Target child; RandomTarget uses it as the minimum gap
        // between box centres.
        float giftBoxBorderY = m_GiftBoxPrefab.transform.Find("Target").GetComponent<Renderer>().bounds.size.y;

        for(int i=0;i<m_maxTest;++i)
        {
            // Every test is set to type 1, so the factor branch below builds the question; type 0
            // would build a multiples question instead.
            m_LevelType[i] =1;
            if (m_LevelType[i]== 0)
            {
                // InitMultiple fills all m_maxTest numbers in one call, so the flag limits it to
                // the first pass.
                if(m_IsMultiple==true)
                {
                    InitMultiple();
                    m_IsMultiple = false;
                }
                m_MultipleNumbers[i]=m_MultipleSort[i];
                // Multiples question: 3 or 4 right answers, since the integer Random.Range
                // excludes its upper bound, and always 5 wrong ones.
                m_RightTimes[i] = Random.Range(3, 5);
                m_ErrorTimes[i] = 5;

                m_RightNumIstbers[i] = new List<int>();
                InitMultipleRightNumbers(m_RightNumIstbers[i],m_MultipleNumbers[i],m_RightTimes[i]);

                m_ErrorNumbers[i]=new List<int>();
                InitMultipleErrorNumIstbers(m_ErrorNumbers[i],m_MultipleNumbers[i],m_ErrorTimes[i]);

            }
            else if (m_LevelType[i] == 1)
            {
                if (m_IsFactor == true)
                {
                    InitFactor();
                    m_IsFactor = false;
                }
                    // Factor question: with n divisors listed, RightTimes falls in 2..n-1 and
                    // ErrorTimes in 3..9-RightTimes, so at most 9 boxes while RightTimes is 6 or
                    // less. For 24 the list is 2, 3, 4, 6, 8, 12, so RightTimes is 2 to 5.
                    m_FactorNumbers[i]=m_FactorSort[i];
                    m_RightTimes[i] = Random.Range(2, m_TempFactorIst[i].Count);
                    m_ErrorTimes[i]=Random.Range(3, 9-m_RightTimes[i] + 1);

                    m_RightNumIstbers[i] = new List<int>();
                    InitFactorRightNumbers(m_RightNumIstbers[i], m_TempFactorIst[i], m_RightTimes[i]);

                    m_ErrorNumbers[i]=new List<int>();
                    InitFactorErrorNumIstbers(m_ErrorNumbers[i],m_FactorNumbers[i],m_ErrorTimes[i]);
            }

            // Right answers come first in the label list, but each label gets a random position,
            // so the layout does not show which are right.
            m_ButtonText[i] = new List<int>();
            AddButtonText(m_ButtonText[i],i);


            m_TargetRandomPos[i] = new List<Vector3>();
            // One position is drawn per box, right and wrong answers together.
            int times = m_RightTimes[i] + m_ErrorTimes[i];
            RandomTarget(m_TargetRandomPos[i], m_ShoesPosX, m_ShoesPosY,giftBoxBorderX, 
                giftBoxBorderY, times);

        }
    }

    /// <summary>
    /// 初始化m_maxTest个不等的倍数数字
    /// </summary>
    void InitMultiple()
    {
        // Keeps drawing until m_maxTest distinct values exist. Higher levels raise the lower bound
        // to 3 or 4 while the upper bound stays at 10, and any other level uses 2 to 10. A
        // repeated value is dropped and drawn again.
        int TempMulti = 0;

        while (m_MultipleSort.Count < m_maxTest)
        {
            if(m_currentLevel==0)
            {
                TempMulti = Random.Range(2, 11);
            }
            else if(m_currentLevel==1)
            {
                TempMulti = Random.Range(3, 11);
            }
            else if(m_currentLevel==2)
            {
                TempMulti = Random.Range(4, 11);
            }
            else
            {
                TempMulti = Random.Range(2, 11);
            }

            if (m_MultipleSort.Count == 0)
            {
                m_MultipleSort.Add(TempMulti);
            }
            else
            {
                bool temp = false;

                for (int j = 0; j < m_MultipleSort.Count; j++)
                {
                    if ( TempMulti == m_MultipleSort[j])
                    {
                        temp = true;
                    }
                }

                if (temp == false)
                {
                    m_MultipleSort.Add(TempMulti);
                }
            }
        }
    }

    /// <summary>
    /// 随机获取m_maxTest个不等的数字及其因数
    /// </summary>
    void InitFactor()
    {
        // Draws question numbers by level: 12 to 30, 31 to 64, or otherwise 12 to 64. A draw is
        // kept only if SetRightFactor lists at least two divisors for it and it is not already
        // chosen. The divisors are written into the slot of the next index before these checks, so
        // a rejected draw is just overwritten by the next try; 29, for example, has no divisor
        // from 2 to 15 and is drawn again.
        int TempMulti = 0;

        //初始化List，不然刚开始会报错

        for (int i = 0; i < m_maxTest; i++)
        {
            // Each slot needs a list before SetRightFactor clears and fills it.
            m_TempFactorIst[i] = new List<int>();
        }

        while (m_FactorSort.Count < m_maxTest)
        {
            if (m_currentLevel == 0)
            {
                TempMulti = Random.Range(12, 31);
            }
            else if (m_currentLevel == 1)
            {
                TempMulti = Random.Range(31, 65);
            }
            else
            {
                TempMulti = Random.Range(12, 65);
            }

            //检测要生成数字的因数个数是不是不小于2,不小于2才生成,否则重新生成数

            SetRightFactor(TempMulti, m_FactorSort.Count);

            if (m_TempFactorIst[m_FactorSort.Count].Count >= 2)
            {
                if (m_FactorSort.Count == 0)
                {
                    m_FactorSort.Add(TempMulti);
                }
                else
                {
                    bool temp = false;
                    for (int j = 0; j < m_FactorSort.Count; j++)
                    {
                        if (TempMulti == m_FactorSort[j])
                        {
                            temp = true;
                        }
                    }

                    if (temp == false)
                    {
                        m_FactorSort.Add(TempMulti);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 根据随机的倍数和随机的个数来生成几个正确的数字
    /// </summary>
    void InitMultipleRightNumbers(List<int> RightNumIst, int TargetNum, int Times)
    {
        // Fills RightNumIst with Times distinct multiples TargetNum × k for k in 1..9, drawing k
        // again on a repeat; with TargetNum 4 the pool is 4, 8, ..., 36. The while loop completes
        // the list during the first pass of the for loop.
        int TempCurrentIndex = 0;
        for (int i = 0; i < Times; i++)
        {
            while (RightNumIst.Count < Times)
            {
                TempCurrentIndex = Random.Range(1, 10);

                if (RightNumIst.Count == 0)
                {
                    RightNumIst.Add(TargetNum * TempCurrentIndex);
                }
                else
                {
                    bool temp = false;

                    for (int j = 0; j < RightNumIst.Count; j++)
                    {
                        if (TargetNum * TempCurrentIndex == RightNumIst[j])
                        {
                            temp = true;
                        }
                    }

                    if (temp == false)
                    {
                        RightNumIst.Add(TargetNum * TempCurrentIndex);
                    }
                }
            }
        }
    }

    void InitFactorRightNumbers(List<int> RightNumIst, List<int> TargetNum, int Times)
    {
        // Picks Times distinct entries from the divisor list, drawing again on repeats. It needs
        // Times to be no more than the number of distinct entries, which the Random.Range bounds
        // in InitGameVariables keep.
        int TempCurrentIndex = 0;
        for (int i = 0; i < Times; i++)
        {
            while (RightNumIst.Count < Times)
            {
                // An index into the divisor list; the integer Random.Range never returns
                // TargetNum.Count.
                TempCurrentIndex = Random.Range(0, TargetNum.Count);

                if (RightNumIst.Count == 0)
                {
                    RightNumIst.Add(TargetNum[TempCurrentIndex]);
                }
                else
                {
                    bool temp = false;

                    for (int j = 0; j < RightNumIst.Count; j++)
                    {
                        if (TargetNum[TempCurrentIndex] == RightNumIst[j])
                        {
                            temp = true;
                        }
                    }

                    if (temp == false)
                    {
                        RightNumIst.Add(TargetNum[TempCurrentIndex]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lists into m_TempFactorIst[Index] every i from TargetNum / 15 + 1 up to 15 that divides
    /// TargetNum, so both the divisor and its cofactor stay small and the grid built later stays
    /// small. For example, 60 starts at 5 and lists 5, 6, 10, 12, 15, while 12 starts at 1 and
    /// lists 1, 2, 3, 4, 6, 12.
    /// </summary>
    void SetRightFactor(int TargetNum,int Index)
    {
        int MinNum = 0;

        // The slot may hold divisors of a rejected earlier draw, so it is emptied first.
        m_TempFactorIst[Index].Clear();

        MinNum = TargetNum / m_FactorMinIndex + 1;

        for (int i = MinNum; i <= m_FactorRange; i++)
        {

            if (TargetNum % i == 0)
            {
                m_TempFactorIst[Index].Add(i);
            }
        }
    }

    void InitMultipleErrorNumIstbers(List<int> ErrorIst, int TargetNum, int Times)
    {
        int tempNum = 0;
        // Draws Times distinct numbers in 1..10 × TargetNum that are not multiples of TargetNum;
        // with TargetNum 4 the pool is 1..40 without 4, 8, ..., 40.
        int TempIndex =TargetNum*10;//要生成的错误数字的最大值

        while (ErrorIst.Count < Times)
        {

            tempNum = Random.Range(1, TempIndex + 1);
            if (tempNum % TargetNum != 0)
            {
                if (ErrorIst.Count == 0)
                {

                    ErrorIst.Add(tempNum);
                }
                else
                {
                    bool temp = false;

                    for (int j = 0; j < ErrorIst.Count; j++)
                    {
                        if (tempNum == ErrorIst[j])
                        {
                            temp = true;
                        }
                    }

                    if (temp == false)
                    {
                        ErrorIst.Add(tempNum);
                    }
                }

            }
        }
    }

    /// <summary>
    /// 随机生成不是目标数因数的错误数字
    /// </summary>
    void InitFactorErrorNumIstbers(List<int> ErrorIst, int TargetNum, int Times)
    {
        int tempNum = 0;
        int MinNum=0;
        // The upper bound starts at 2, 3 or 4 times the question number. It is stepped down while
        // it is above 65 and up while it is below 10. For example, 24 × 3 = 72 is too big, so the
        // bound becomes 24 × 2 = 48.
        int TempIndex = UnityEngine.Random.Range(2, 5);//确保要生成的错误数字的最大值

        bool temp = true;

        while (temp)
        {
            if (TargetNum * TempIndex > 65)
            {
                TempIndex--;
            }
            else if (TargetNum * TempIndex < 10)
            {
                TempIndex++;
            }
            else
            {
                temp = false;
            }
        }

        // Wrong answers run from number / 15 + 1 up to the bound and must not divide the number.
        // Any value above the number qualifies, since the remainder is then the number itself. For
        // 24 with bound 48 this allows 5, 7, 9, 10, 11, 13 and up, but not 2, 3, 4, 6, 8, 12 or
        // 24.
        MinNum = TargetNum / m_FactorMinIndex + 1;

        int TempMaxNum = TempIndex * TargetNum;

        while (ErrorIst.Count < Times)
        {

            tempNum = Random.Range(MinNum, TempMaxNum + 1);
            if (TargetNum % tempNum != 0)
            {
                if (ErrorIst.Count == 0)
                {

                    ErrorIst.Add(tempNum);
                }
                else
                {
                    bool temp2 = false;

                    for (int j = 0; j < ErrorIst.Count; j++)
                    {
                        if (tempNum == ErrorIst[j])
                        {
                            temp2 = true;
                        }
                    }

                    if (temp2 == false)
                    {
                        ErrorIst.Add(tempNum);
                    }
                }

            }
        }
    }


    void AddButtonText(List<int> Ist, int I)
    {
        // Appends the right answers of test I, then its wrong ones, to Ist.
        for (int i = 0; i < m_RightNumIstbers[I].Count; i++)
        {
            Ist.Add(m_RightNumIstbers[I][i]);
        }
        for (int i = 0; i < m_ErrorNumbers[I].Count; i++)
        {
            Ist.Add(m_ErrorNumbers[I][i]);
        }
    }

    void ChangeBackGround(GameObject BG)
    {
        float borderY = 6f;

        // Reuses the scene's existing object named Background, copying the prefab's sprite onto it
        // at sorting order 0.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;

        // If the prefab has a Top child, it becomes a separate BackgroundTop sprite at order 90,
        // parented to the background, with its top edge at local y 6 so it covers what is drawn at
        // lower orders.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");

            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0f, 6f - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0f);
        }
        else
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
    }

    private void InitBackGround()
    {
        float borderY = 6f;

        //换背景功能重新启用
        ChangeBackGround(m_BackGroundPrefab);
        // Puts the status bar so its top edge is at y 6.
        p_statusBar.transform.position = new Vector3(0f, borderY - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0f);



        m_Ground = GameObject.Instantiate(m_GroundPrefab);
        m_Ground.name = "Gound";
        // The ground is stretched to 16 × 2 and moved up by its own half-height so its bottom edge
        // is at y -6; a ground with extents.y of 1 ends up centred at -5.
        m_Ground.transform.localScale = new Vector3(16f, 2f, 1f);
        m_Ground.transform.position = new Vector3(0f, -6f+m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0f);

        m_FunctionGot = GameObject.Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        // FunctionGot sits at the origin and carries the goal dots that InitPritAndAllDot looks
        // up.
        m_FunctionGot.transform.position = Vector3.zero;

        // Target size at scale 1, taken from the prefab before any instance exists.
        m_targetBorderX = m_TargetPrefab.GetComponent<SpriteRenderer>().bounds.size.x; ;
        m_targetBorderY = m_TargetPrefab.GetComponent<SpriteRenderer>().bounds.size.y;
    }


    private void InitPritAndAllDot()
    {
        // The child lookups run only for the first test. Later tests reuse the cached references,
        // since ClearALLTarget never destroys the FunctionGot instance. The positions below are
        // set again on every call, undoing moves made by ProduceBase and ProduceTarget.
        if(m_currentTest==0)
        {
            m_IndicatePanelGoalDot = m_FunctionGot.transform.Find("IndicatePanelGoalDot").gameObject;
            m_BaseGoalDot = m_FunctionGot.transform.Find("BaseGoalDot").gameObject;
            m_TargetRimGoalDot = m_FunctionGot.transform.Find("TargetRimGoalDot").gameObject;
            m_ErrorGoalDot=m_FunctionGot.transform.Find("ErrorGoalDot").gameObject;

            m_TextMoveGoalDot = m_FunctionGot.transform.Find("TextMoveGoalDot").gameObject;

            m_FactorTextXGoalDot= m_FunctionGot.transform.Find("FactorTextXGoalDot").gameObject;
            m_FactorTextYGoalDot=m_FunctionGot.transform.Find("FactorTextYGoalDot").gameObject;

            m_TargetGoalDot = m_FunctionGot.transform.Find("TargetGoalDot").gameObject;
        }

        m_IndicatePanelGoalDot.transform.position = new Vector3(0, 4.1f, 0);

        // The base row sits at the ground's centre height, and the rim dot half a target height
        // above it.
        m_BaseGoalDot.transform.position = m_Ground.transform.position;
        m_TargetRimGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x, m_BaseGoalDot.transform.position.y + m_targetBorderY / 2, 0);

        // Target block starts at y 1.5 and number texts travel to (0, 3).
        m_TargetGoalDot.transform.position = new Vector3(0, 1.5f, 0);

        m_TextMoveGoalDot.transform.position = new Vector3(0, 3f, 0);

    }
    protected override void BuildSectionUI()
    {
        // The order is needed: the player stands on the ground, the goal dots are placed, empty
        // groups exist, the panel and black canvas are built, then the boxes, and only then does
        // InitState start the intro or the next pick.
        InitPlayer();
        InitPritAndAllDot();
        InitGroup();
        InitIndicatePanel();
        InitGiftBox();

        InitState();
    }

    private void InitState()
    {
        // From None it starts the intro; from Play, reached through FinishState after a correct
        // pick, it prepares the next pick.
        switch(m_LevelState)
        {
            case LevelState.None:
                m_LevelState = LevelState.Play;
                m_NextLevelState = LevelState.Play;
                m_duringAnimation = true;
                // The black canvas fades to transparent after 1.5 s while the panel slides in from
                // y 0 to its place after 1 s; Open re-enables input when the slide ends.
                iTween.ColorTo(m_BlackCanvas, iTween.Hash("a", 0, "time", 0.5f, "delay", 1.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveFrom(m_IndicatePanel, iTween.Hash("y", 0, "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInOutBack,
                    "oncomplete", "Open", "oncompletetarget", gameObject));
                break;
            case LevelState.Play:
                // Switches to Finish when the coming pick will be the last one needed. With
                // m_RightTimes 3: after the first pick m_CurrentTimes is 1 and play goes on, after
                // the second it is 2, so the third correct pick ends the test.
                if(m_CurrentTimes>=m_RightTimes[m_currentTest]-1)
                {
                    m_NextLevelState = LevelState.Finish;
                }

                // Fresh groups replace the ones ClearTempTarget destroyed, and the panel labels
                // are restored for the next pick.
                InitGroup();
                InitPanelText(m_LevelType[m_currentTest]);

                // HideUnnecessaryTarget deactivated the whole group after the last pick, so it has
                // to be reactivated here.
                m_GiftBoxGroup.SetActive(true);
                for (int i = 0; i < m_GiftBoxClickIst.Count; i++)
                {
                    m_GiftBoxClickIst[i].GetComponent<BoxCollider2D>().enabled = false;
                    m_GiftBoxClickIst[i].transform.Find("Rim").gameObject.SetActive(false);

                    // Time 0 applies alpha 0.3 at once; with its collider off the box no longer
                    // receives clicks.
                    iTween.ColorTo(m_GiftBoxClickIst[i], iTween.Hash("a", 0.3f, "time",0));
                }
                break;
        }
    }
    /// <summary>
    /// iTween oncomplete of the panel's intro slide; input stays blocked until it runs.
    /// </summary>
    void Open()
    {
        m_BlackCanvas.SetActive(false);
        m_duringAnimation = false;
    }

    void InitPlayer()
    {
        // Hides the player until Finish shows it, and places it at x -8 with its bottom edge at
        // the ground's centre height, drawn at order 20.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;

        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        p_player.transform.position = new Vector3(-8f, m_Ground.transform.position.y+p_player.GetComponent<Renderer>().bounds.extents.y, 0f);
    }

    void InitGroup()
    {
        // Creates fresh, empty parents at the origin. Because they sit at the origin, a child
        // given a world position as its localPosition lands at that world position.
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

    void InitIndicatePanel()
    {
        // The black canvas is created here so InitState can fade it, and the four label children
        // are cached for InitPanelText and the finish effects.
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

    void InitPanelText(int Type)
    {
        // Restores all four labels to active and dark grey, undoing the previous pick's fades and
        // colours, and writes the question for the given type.
        float FontHigh = 6f;
        float FontWight = 0;

        m_IndicatePanelText_Find.SetActive(true);
        m_IndicatePanelText_If.SetActive(true);
        m_IndicatePanelText_Text.SetActive(true);
        m_IndicatePanelText_Type.SetActive(true);

        for (int i = 0; i < m_IndicatePanelText.transform.childCount; i++)
        {
            m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = new Color32(0x33, 0x33, 0x33, 255);
        }

        // Type 0 writes the multiples wording and type 1 the factors wording around the question
        // number.
        if (Type == 0)
        {
            FontWight = m_MultipleNumbers[m_currentTest];
            m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "几";
            m_IndicatePanelText_If.GetComponent<TextMesh>().text = "是";

            m_IndicatePanelText_Text.GetComponent<TextMesh>().text = m_MultipleNumbers[m_currentTest].ToString();

            m_IndicatePanelText_Type.GetComponent<TextMesh>().text = "的倍数";
        }
        else if (Type == 1)
        {
            FontWight = m_FactorNumbers[m_currentTest];
            m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "几";
            m_IndicatePanelText_If.GetComponent<TextMesh>().text = "是";

            m_IndicatePanelText_Text.GetComponent<TextMesh>().text = m_FactorNumbers[m_currentTest].ToString();

            m_IndicatePanelText_Type.GetComponent<TextMesh>().text = "的因数";
        }

        // 判定文字偏移，需要判断数字的位数，数字位数不一样，因为文字中心定位变了
        if (FontWight < 10)
        {
            // Labels placed for a one-digit number.
            m_IndicatePanelText_Find.transform.localPosition = new Vector3(-1.5f,0, 0f);
            m_IndicatePanelText_If.transform.localPosition = new Vector3(-0.9f,0, 0f);
            m_IndicatePanelText_Text.transform.localPosition = new Vector3(-0.3f, 0, 0f);
            m_IndicatePanelText_Type.transform.localPosition = new Vector3(0.9f, 0, 0f);
        }
        else if (FontWight >= 10 && FontWight <100)
        {
            // For a two-digit number such as 24, Find and If move 0.165 further left and Type
            // 0.165 further right to make room; a number of 100 or more keeps the positions from
            // the previous call.
            m_IndicatePanelText_Find.transform.localPosition = new Vector3(-1.5f- m_NumberTextOffset / 2,0, 0f);
            m_IndicatePanelText_If.transform.localPosition = new Vector3(-0.9f- m_NumberTextOffset / 2, 0,0f);
            m_IndicatePanelText_Text.transform.localPosition = new Vector3(-0.3f, 0,0f);
            m_IndicatePanelText_Type.transform.localPosition = new Vector3(0.9f+ m_NumberTextOffset / 2, 0, 0f);
        }
    }

    void InitBlackCanvas()
    {
        // Covers the scene at the origin until InitState fades it and Open deactivates it.
        m_BlackCanvas = Instantiate(m_BlackCanvasPrefab);
        m_BlackCanvas.name = "BlackCanvas";
        m_BlackCanvas.transform.position = Vector3.zero;
    }

    void InitGiftBox()
    {
        // Builds one box per position of the current test, labelled with the m_ButtonText entry of
        // the same index. The boxes are parented to a group named GiftBoxGroup, and the mouse
        // handlers recognise a box only by that parent name.
        m_GiftBoxGroup = new GameObject("GiftBoxGroup");
        m_GiftBoxGroup.transform.position = Vector3.zero;

        for(int i=0;i<m_TargetRandomPos[m_currentTest].Count;i++)
        {

            m_GiftBox = Instantiate(m_GiftBoxPrefab);
            m_GiftBox.name = "GiftBox";
            m_GiftBox.transform.parent = m_GiftBoxGroup.transform;

            m_GiftBox.transform.position = m_TargetRandomPos[m_currentTest][i];

            m_GiftBox.AddComponent<OnMouseAction>();

            m_GiftBoxText = m_GiftBox.transform.Find("Text").gameObject;
            // Label text is later parsed back with int.Parse when the box is picked.
            m_GiftBoxText.GetComponent<TextMesh>().text = m_ButtonText[m_currentTest][i].ToString();
            
            m_GiftBoxIst.Add(m_GiftBox);
        }

    }

    void InitTarget(int Numbers, float Scale, int RankNumber, GameObject Pos)
    {
        // Spawns Numbers hidden targets at the goal dot and lays them out rightwards from it,
        // RankNumber per row with each row below the last, one scaled target plus 0.1 apart.
        // ShowTarget activates them once the line dots arrive.
        for (int i = 0; i < Numbers; i++)
        {
            m_Target = Instantiate(m_TargetPrefab);
            m_Target.name = "Target";
            m_Target.transform.parent = m_TargetGroup.transform;
            m_Target.transform.localScale = new Vector3(Scale, Scale, Scale);
            // The group sits at the origin, so this local position equals the goal dot's world
            // position.
            m_Target.transform.localPosition = Pos.transform.position;
            m_Target.SetActive(false);
            m_TargetIst.Add(m_Target);

        }

        ArrangeTarget(m_TargetIst, m_targetBorderX * Scale + 0.1f
            , -(m_targetBorderY * (Scale )+0.1f), ArrangeType.MoreRowFixedNumHorizontal, m_TargetIst.Count, RankNumber);
    }

    void InitTargetPos(int Numbers, float Scale, int RankNumber, Vector3 Pos)
    {
        // Spawns the slots the targets will fall into: RankNumber per row, starting at Pos and
        // growing leftwards and upwards with no gaps, so each column lines up with a base.
        for (int i = 0; i < Numbers; i++)
        {
            m_TargetPos = Instantiate(m_TargetPosPrefab);
            m_TargetPos.name = "TargetPos";
            m_TargetPos.transform.parent = m_TargetPosGroup.transform;
            m_TargetPos.transform.position = Pos;
           
            m_TargetPosIst.Add(m_TargetPos);
        }
        ArrangeTarget(m_TargetPosIst, -m_targetBorderX*Scale, m_targetBorderY*Scale, ArrangeType.MoreRowFixedNumHorizontal, m_TargetPosIst.Count, RankNumber);
    }

    void InitTargetRim(int Numbers, float Scale, int RankNumber, GameObject Pos)
    {
        // Builds a row of rims growing leftwards from the rim goal dot; ErrorEffect uses it to
        // outline the top grid row.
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


    void InitBase(int Numbers, float Scale, GameObject Pos)
    {
       
        // Spawns the hidden bases in one row running leftwards from the goal dot, one scaled
        // target width apart. ProduceBase puts the goal dot at (n/2 - 0.5) widths, so the row is
        // centred on x 0; four bases of width 1 sit at 1.5, 0.5, -0.5 and -1.5.
        for (int i = 0; i < Numbers; i++)
        {
            m_Base = Instantiate(m_BasePrefab);
            m_Base.name = "Base";
            m_Base.transform.parent = m_BaseGroup.transform;
            m_Base.transform.localScale = new Vector3(Scale, Scale,Scale);
            m_Base.transform.localPosition = Pos.transform.position;
            m_Base.SetActive(false);
            m_BaseIst.Add(m_Base);
        }
        ArrangeTarget(m_BaseIst, -m_targetBorderX * Scale, m_targetBorderY * Scale, ArrangeType.OneRowRandomNumHorizontal);
    }

    void InitLengthOfSide(float SizeX,float SizeY,Vector3 Pos)
    {
        // Places the side-length marker and stretches its X and Y children along their local x by
        // the given factors.
        m_LengthOfSide = Instantiate(m_LengthOfSidePrefab);
        m_LengthOfSide.name = "LengthOfSize";
        m_LengthOfSide.transform.position = Pos;
        m_LengthOfSide_X = m_LengthOfSide.transform.Find("X").gameObject;
        m_LengthOfSide_Y = m_LengthOfSide.transform.Find("Y").gameObject;

        m_LengthOfSide_X.transform.localScale = new Vector3(SizeX, 1f, 1f);
        m_LengthOfSide_Y.transform.localScale = new Vector3(SizeY, 1f, 1f);
    }

    void InitText(ref GameObject Obj,string Text, Vector3 Pos)
    {
        // Creates a text under m_TextGroup and writes it back through ref, so the caller's field
        // points at the new object; it is also named after its text and drawn at order 30, above
        // the player.
        Obj = GameObject.Instantiate(m_TextPerfab);
        Obj.name=Text;
        Obj.transform.parent = m_TextGroup.transform;
        Obj.transform.localPosition = Pos;
        Obj.GetComponent<TextMesh>().text = Text;

        SetTextLayer(Obj,30);
    }

    void SetTextLayer(GameObject Text, int Layer)
    {
        Text.GetComponent<Renderer>().sortingOrder = Layer;
    }

    void InitMoveDot(List<GameObject> Ist, int Number,Vector3 Pos)
    {
        // Adds Number dots at Pos under m_TargetPosGroup, so ClearTempTarget removes them along
        // with the slots.
        for (int j = 0; j < Number; ++j)
        {
            m_TargetPos = Instantiate(m_TargetPosPrefab);
            m_TargetPos.name = "MoveDot";
            m_TargetPos.transform.parent = m_TargetPosGroup.transform;
            m_TargetPos.transform.position = Pos;
           
            Ist.Add(m_TargetPos);
        }

    }

    /// <summary>
    /// 并索引排序默认由小到大
    /// </summary>
    void ArrangeGetList(List<int> list)
    {
        // For each position i it swaps in any later, smaller value, so the smallest remaining
        // value ends at i; [5, 2, 4] becomes [2, 5, 4] and then [2, 4, 5].
        for(int i=0;i<list.Count;i++)
        {
            for(int j=i;j<list.Count;j++)
            {
                if(list[i]>list[j])
                {
                    int temp = list[i];
                    list[i] = list[j];
                    list[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Spreads the list symmetrically, Objdistance apart, along x or y, either at once or with a
    /// one-second linear iTween. A single item is left alone, and an empty list only logs an error.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween,ArrangeType arrangeType)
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
                    if (Ist.Count % 2 == 0)
                    {
                        // Even count: the middle pair moves half a step out and each outer item
                        // one more step. Without tweening, four items at x 0 with Objdistance 2
                        // end at -3, -1, 1 and 3.
                        float TempX = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x",
                                        Ist[Ist.Count / 2 - 1].transform.position.x - TempX,
                                       "time", 1
                                       , "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - TempX
                                        , Ist[Ist.Count / 2 - 1].transform.position.y,
                                       Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                TempX += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - TempX, "easeType",
                                       iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - TempX
                                        , Ist[i].transform.position.y,
                                       Ist[i].transform.position.z);
                                }
                                TempX += Objdistance;
                            }

                        }
                        float TempX2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x"
                                   , Ist[Ist.Count / 2].transform.position.x + TempX2, "easeType",
                                   iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + TempX2
                                        , Ist[Ist.Count / 2].transform.position.y,
                                       Ist[Ist.Count / 2].transform.position.z);
                                }
                                TempX2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x"
                                   , Ist[i].transform.position.x + TempX2, "easeType",
                                   iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + TempX2
                                        , Ist[i].transform.position.y,
                                       Ist[i].transform.position.z);
                                }
                                TempX2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        // Odd count: item Count/2 keeps its place and the others move whole steps
                        // outward. Three items at 0 with step 2 end at -2, 0 and 2 without
                        // tweening.
                        float TempX = Objdistance;

                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x",
                                transform.position.x - TempX, "easeType",
                                iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - TempX,
                                    Ist[i].transform.position.y,
                                   Ist[i].transform.position.z);
                            }
                            TempX += Objdistance;
                        }
                        float TempX2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + TempX2, "easeType",
                                iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + TempX2,
                                    Ist[i].transform.position.y,
                                   Ist[i].transform.position.z);
                            }
                            TempX2 += Objdistance;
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
                        float TempX = Objdistance / 2;
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y",
                                        Ist[Ist.Count / 2 - 1].transform.position.y - TempX,
                                       "time", 1
                                       , "easeType", iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(
                                        Ist[Ist.Count / 2 - 1].transform.position.x
                                        , Ist[Ist.Count / 2 - 1].transform.position.y - TempX
                                        , Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                TempX += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - TempX, "easeType",
                                       iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x
                                        , Ist[i].transform.position.y - TempX,
                                       Ist[i].transform.position.z);
                                }
                                TempX += Objdistance;
                            }

                        }
                        float TempX2 = Objdistance / 2;
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y"
                                   , Ist[Ist.Count / 2].transform.position.y + TempX2, "easeType",
                                   iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x
                                        , Ist[Ist.Count / 2].transform.position.y + TempX2,
                                       Ist[Ist.Count / 2].transform.position.z);
                                }
                                TempX2 += Objdistance;
                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y"
                                   , Ist[i].transform.position.y + TempX2, "easeType",
                                   iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x
                                        , Ist[i].transform.position.y + TempX2,
                                       Ist[i].transform.position.z);
                                }
                                TempX2 += Objdistance;
                            }
                        }
                    }
                    else
                    {
                        float TempX = Objdistance;

                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y",
                                transform.position.y - TempX, "easeType",
                                iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x
                                    , Ist[i].transform.position.y - TempX,
                                   Ist[i].transform.position.z);
                            }
                            TempX += Objdistance;
                        }
                        float TempX2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + TempX2, "easeType",
                                iTween.EaseType.linear, "time", 1));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x
                                    , Ist[i].transform.position.y + TempX2,
                                   Ist[i].transform.position.z);
                            }
                            TempX2 += Objdistance;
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


    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Chains each item off the previous one by a fixed step. The first item keeps its position
        // and the rest form one row (x step) or column (y step); a negative step runs the row left
        // or the column down.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for (int i = 1; i < Ist.Count; ++i)
                    {
                        Ist[i].transform.position =
                            Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    for (int i = 1; i < Ist.Count; ++i)
                    {
                        Ist[i].transform.position =
                            Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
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

    //排列Target的坐标
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // Lays out rows of Num items. Each row's first item is one ObjdistanceY step from the
        // previous row's first, and the rest follow ObjdistanceX apart. The inner loop runs to the
        // end of the list, but each later row's pass sets its own items again, so item r × Num + c
        // ends at start + c × X + r × Y. Seven items with Num 3 give rows of 3, 3 and 1.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    for (int i = 0; i < (Ist.Count % Num==0? Ist.Count/Num:Ist.Count/Num+1); ++i)
                    {
                        if(i*Num!=0)
                        {
                            Ist[i * Num].transform.position =
                            Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                        for (int j = 1 + i * Num; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position =
                                Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num+1); ++i)
                    {
                        
                        if(i*Num!=0)
                        {
                            Ist[i * Num].transform.position =
                            Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                        }
                        
                        for (int j = 1 + i * Num; j < Ist.Count; j++)
                        {
                            Ist[j].transform.position =
                                Ist[j - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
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
 
    void RandomTarget(List<Vector3> Ist, Vector2 Pos_x, Vector2 Pos_y, 
        float OffsetX, float OffsetY, int times)
    {
        
        // Rejection-samples one centre per box inside the given ranges. A candidate is refused
        // when, against any earlier centre, it lies within OffsetX + 0.1 horizontally and within
        // OffsetY + 0.1 vertically, which means the boxes would overlap. With a 1.5 × 1 box, a
        // candidate 1.5 right and 0.5 up of an earlier one is refused, and one 1.7 right is kept.
        // The first draw is kept as drawn.
        float[] TempX = new float[times];
        float[] TempY = new float[times];

        bool temp = false;

        for (int i = 0; i < times; ++i)
        {
            temp = true;
            while (temp)
            {
                m_IsAccord = true;
                bool tempX = true;
                bool tempY = true;

                m_positionXTemp = Random.Range(Pos_x.x, Pos_x.y);
                m_positionYTemp = Random.Range(Pos_y.x, Pos_y.y);

                if (i == 0)
                {
                    TempX[i] = m_positionXTemp;
                    TempY[i] = m_positionYTemp;
                    temp = false;
                }
                else if (i > 0)
                {
                    for (int j = 0; j < i; ++j)
                    {
                        // Each flag turns false once the candidate clears this earlier centre on
                        // that axis; if both stay true the candidate overlaps it and is drawn
                        // again.
                        if (TempX[j] + OffsetX + 0.1f < m_positionXTemp || TempX[j] - OffsetX - 0.1f > m_positionXTemp)
                        {
                            tempX = false;
                        }
                        if (TempY[j] + OffsetY +0.1f< m_positionYTemp || TempY[j] - OffsetY - 0.1f > m_positionYTemp)
                        {
                            tempY = false;
                        }

                        if (tempX==true&&tempY==true)
                        {
                            m_IsAccord = false;
                            break;
                        }
                        else
                        {
                            tempX = true;
                            tempY = true;
                        }
                    }
                    if (m_IsAccord == true)
                    {
                        TempX[i] = m_positionXTemp;
                        TempY[i] = m_positionYTemp;
                        temp = false;
                    }
                }
            }
        }
        // Results are added to Ist in draw order.
        for (int i = 0; i < times; ++i)
        {
            Ist.Add(new Vector3(TempX[i], TempY[i], 0));
        }
    }

    /// <summary>
    /// 设置线条连接函数,连接obj和ObjList的每个对像,有可能设置失败
    /// </summary>
    void SetLine(GameObject obj, List<GameObject> objList,
        float excursionObjX, float excursionObjY, float excursionListX, float excursionListY)
    {
        // Rebuilds the whole set of lines, one from obj to each item in objList with the given
        // offsets. The previous frame's lines are deleted first so that Update's per-frame calls
        // do not pile them up.
        ClearLine();
        
        for (int i = 0; i < objList.Count; ++i)
        {
      
            m_linePos[0] = new Vector2(obj.transform.position.x + excursionObjX
                , obj.transform.position.y + excursionObjY);
            m_linePos[1] = new Vector2(objList[i].transform.position.x + excursionListX,
                objList[i].transform.position.y + excursionListY);

            // Each line is 0.05 wide, drawn relative to this manager's transform, in the line
            // colour.
            m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete,Joins.Weld);
            m_line.drawTransform = transform;
            m_line.color = m_LineColor;
            m_line.Draw();
            m_listLines.Add(m_line);
        }

        // Switches the line canvas to world space with sorting order 10 in the Default layer, so
        // the lines are sorted by order together with the scene's sprites.
        if(GameObject.Find("VectorCanvas"))
        {
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }

    void SetLine(List<GameObject> targetList, List<GameObject> objList,
        float excursionObjX, float excursionObjY, float excursionListX, float excursionListY)
    {
        // Variant that pairs items by index, from targetList[i] to objList[i]; targetList must be
        // at least as long as objList.
        ClearLine();

        for (int i = 0; i < objList.Count; ++i)
        {

            m_linePos[0] = new Vector2(targetList[i].transform.position.x + excursionObjX
                , targetList[i].transform.position.y + excursionObjY);
            m_linePos[1] = new Vector2(objList[i].transform.position.x + excursionListX,
                objList[i].transform.position.y + excursionListY);

            m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
            m_line.drawTransform = transform;
            m_line.color = m_LineColor;
            m_line.Draw();
            m_listLines.Add(m_line);
        }

        if (GameObject.Find("VectorCanvas"))
        {
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
        }
    }

    void ClearLine()
    {
        // Destroys the lines tracked in m_listLines through Vectrosity and empties the list, so
        // the next SetLine starts with none.
        for (int i = 0; i < m_listLines.Count; ++i)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }

    void RedoCurrentTest()
    {
        // Ignored while an animation runs. Otherwise NewTest tears down and rebuilds the test; the
        // per-test arrays are not regenerated, so the same numbers reappear at the same positions.
        if(!m_duringAnimation)
        {
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet handling: a pick needs a 'down' on a box, then an 'up'. 'down' highlights the box
        // and stores it in m_IsClickButton, 'exit' from that same box forgets it and clears all
        // highlights, and 'up' with a stored press starts the pick on the sender of the 'up'.
        switch (eventString)
        {
            case "enter":

                
                break;
            case "exit":

                if(m_buttonName.transform.parent.name=="GiftBoxGroup")
                {
                    if(m_IsClickButton==m_buttonName)
                    {
                        m_IsClickButton = null;

                        for (int i = 0; i < m_GiftBoxIst.Count; i++)
                        {
                            m_GiftBoxIst[i].transform.Find("Rim").gameObject.SetActive(false);
                            m_GiftBoxIst[i].transform.Find("Text").GetComponent<TextMesh>().color =
                                new Color32(0x33, 0x33, 0x33, 0xFF);
                        }
                    }
                }
                
                
                break;
            case "down":
                if(sender==p_iOSConfirmButton)
                {
                }
                else
                {
                    if (m_buttonName.transform.parent.name == "GiftBoxGroup")
                    {
                         m_IsClickButton = m_buttonName;

                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
                    }
                }
               
                break;
            case "up":
                if(m_buttonName.transform.parent.name=="GiftBoxGroup")
                {
                    if (m_IsClickButton != null)
                    {
                        m_IsClickButton = null;

                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;

                        // From here until FinishState returns to play, MouseActions drops all
                        // input.
                        m_duringAnimation = true;

                        m_CurrentButtonNum = int.Parse(m_buttonName.transform.Find("Text")
                                .GetComponent<TextMesh>().text);

                        //现在核对操作不涉及数字的对错，只看得数
                        m_GiftBoxClickIst.Add(m_buttonName);
                        // The same sequence as the desktop 'down' case: the texts are made now,
                        // the boxes fade after 0.5 s, the grid sizes are computed now, and
                        // MoveBaseText starts the chain after 1 s.
                        ProduceClickText();
                        Invoke("HideUnnecessaryTarget",0.5f);
                        InitTextDate();
                        Invoke("MoveBaseText", 1);

                    }
                }
                

                break;
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Entry point for pointer events. Input is dropped during animations and, after the base
        // class has seen it, while p_blocked is set; the redo button restarts the test on 'down',
        // and status bar items go no further.
        if(m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;

        if(sender==p_redo&&eventString=="down")
        {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Any other sender except the confirm button becomes m_buttonName, which both handlers
        // treat as the box being acted on.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }
            


        // Desktop picks fire on 'down' and use hover to highlight; tablets have no hover, so they
        // use the press and release pair in iOSMouseActions.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    if(m_buttonName.transform.parent.name=="GiftBoxGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
                    }
                    
                    break;
                case "exit":
                    // Leaving any box clears the highlight on all of them, not only on the one
                    // left.
                    if (m_buttonName.transform.parent.name == "GiftBoxGroup")
                    {
                        for(int i=0;i<m_GiftBoxIst.Count;i++)
                        {
                            m_GiftBoxIst[i].transform.Find("Rim").gameObject.SetActive(false);
                            m_GiftBoxIst[i].transform.Find("Text").GetComponent<TextMesh>().color = 
                                new Color32(0x33,0x33,0x33,0xFF);
                        }
                    }
                    break;
                case "down":
                    if(m_buttonName.transform.parent.name=="GiftBoxGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Text").GetComponent<TextMesh>().color = m_TextColor;
                        // Input is blocked before the chain of Invoke and iTween callbacks begins,
                        // so a second pick cannot start another chain over the first.
                        m_duringAnimation = true;


                        //记录当施点击的文本的数值，方便对比是生成左下角文本数值，还是中心下落的数值的对比
                        m_CurrentButtonNum = int.Parse(m_buttonName.transform.Find("Text")
                                .GetComponent<TextMesh>().text);

                        //现在核对操作不涉及数字的对错，只看得数
                        m_GiftBoxClickIst.Add(m_buttonName);
                        // ProduceClickText must run before MoveBaseText, which moves the text it
                        // creates, and InitTextDate before ProduceBase, which reads the row width
                        // and scale it sets.
                        ProduceClickText();
                        Invoke("HideUnnecessaryTarget", 0.5f);
                        InitTextDate();
                        Invoke("MoveBaseText",1);
                    }
                        break;
            }
        }
    }
    /// <summary>
    /// 为点到的生成中心点数字
    /// </summary>
    void ProduceClickText()
    {
        // Creates the two number texts for this pick. In a factor question the picked number
        // becomes the row-width text, starting on the box, and the question number becomes the
        // item-count text, hidden at the panel's number; a multiples question swaps the roles.
        // Each InitText call points the field at a new object.
        if (m_LevelType[m_currentTest] == 0)
        {
            InitText(ref m_CurrentTargetTextTarget,
                m_CurrentButtonNum.ToString(),
            m_buttonName.transform.Find("Text").transform.position);

            m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = m_TextColor;

            InitText(ref m_CurrentRankTextTarget,
                m_MultipleNumbers[m_currentTest].ToString()
                , m_IndicatePanelText_Text.transform.position);

            m_CurrentRankTextTarget.SetActive(false);
        }
        else if (m_LevelType[m_currentTest] == 1)
        {
            InitText(ref m_CurrentRankTextTarget,
                m_CurrentButtonNum.ToString(),
            m_buttonName.transform.Find("Text").transform.position);

            m_CurrentRankTextTarget.GetComponent<TextMesh>().color = m_TextColor;

            InitText(ref m_CurrentTargetTextTarget,
                m_FactorNumbers[m_currentTest].ToString()
                , m_IndicatePanelText_Text.transform.position);

            m_CurrentTargetTextTarget.SetActive(false);
        }
    }
    void HideUnnecessaryTarget()
    {
        // Fades the whole box group to transparent over 0.5 s, after which Hide deactivates it.
        iTween.ColorTo(m_GiftBoxGroup, iTween.Hash("a", 0f, "time", 0.5f, "oncomplete", "Hide",
        "oncompleteparams", m_GiftBoxGroup, "oncompletetarget", gameObject));
    }

    void Hide(GameObject I)
    {

        // Deactivates I, then fades its alpha back to 1 so it is visible the next time it is
        // activated.
        I.SetActive(false);
        iTween.ColorTo(I, iTween.Hash("a", 1, "time", 0.5f));
    }

    void HideText(GameObject I)
    {
        // Like Hide, but restores alpha at once; used as the oncomplete of text fades.
        I.SetActive(false);
        iTween.ColorTo(I, iTween.Hash("a", 1, "time",0f));
    }


    //初始化各项参数数据
    void InitTextDate()
    {
        // Counts the pick, fixes the row width and item count, then sizes the grid. For question
        // 24 picked 4 with a 1-unit square target: one row of 4 fits the 15-unit width, 24 / 4 = 6
        // rows fit the 6-unit height, and 24 items as rows of ten fit 12 × 6, so the scale stays
        // 1.
        m_CurrentTimes++;

        if (m_LevelType[m_currentTest] == 0)
        {
            m_CurrentRankNumbers = m_MultipleNumbers[m_currentTest];
            m_CurrentTargetNumbers = m_CurrentButtonNum;

        }
        else if (m_LevelType[m_currentTest] == 1)
        {
            m_CurrentRankNumbers = m_CurrentButtonNum;
            m_CurrentTargetNumbers = m_FactorNumbers[m_currentTest];
        }

        // 先要确保m_targetScale不比后面其他值小，因为ChangeScale是在上一层的缩小程度的基础上缩小。
        //顺序不可变
        // 限定一行不能超过15
        m_targetScale = ChangeScale(m_targetBorderX, m_targetBorderY, 15f, m_targetBorderY, m_CurrentRankNumbers, 1);
        // Rows the slot grid will need, rounding up: 24 items in rows of 5 need 5 rows.
        int LineLimit = m_CurrentTargetNumbers % m_CurrentRankNumbers == 0 ? m_CurrentTargetNumbers / m_CurrentRankNumbers : m_CurrentTargetNumbers / m_CurrentRankNumbers + 1;
        // 限定一列不能超过6
        m_targetScale = ChangeScale(m_targetBorderX, m_targetBorderY, m_targetBorderX, 6f, LineLimit, 2);
        // 限定所有物体放置不能超过12
        m_targetScale = ChangeScale(m_targetBorderX, m_targetBorderY, 12f, 6f, m_CurrentTargetNumbers, 0);
        //在缩小的同时获取最开始的物体行列数
        for (int i = 10; i < m_CurrentTargetNumbers; i++)
        {
            // The first count of 10 or more whose row, with 0.1 gaps, reaches 11 units becomes the
            // row length; at width 1 and scale 1 that is 10, since 10 × 1 + 10 × 0.1 = 11.
            if (i * m_targetBorderX * m_targetScale + i * 0.1f >= 11f)
            {
                m_InitTargetRankNumbers = i;
                break;
            }
        }

        // If the loop found none, for example with 10 or fewer items, all targets form a single
        // row.
        if (m_InitTargetRankNumbers == 0)
            m_InitTargetRankNumbers = m_CurrentTargetNumbers;

    }
    float ChangeScale(float targetX, float targetY, float limitsX,
        float limitsY, int num, int ScaleType)
    {
        // Lowers the current m_targetScale in steps of 0.01 until a block fits: row count × scaled
        // height under limitsY, then per-row count × scaled width under limitsX. ScaleType 0
        // counts num as rows of ten, 1 as one row of num, 2 as one column of num. The width is
        // checked after any height shrink, so both limits hold on return, and the scale is never
        // raised.
        TempScale = m_targetScale;
        bool TempX = false;
        bool TempY = false;

        int TempXNum = 0;
        int TempYNum = 0;

        if (ScaleType == 0)
        {
            TempXNum = num%10 == 0 ? num/10 : num/10 + 1;

            TempYNum =10;
        }
        else if(ScaleType==1)
        {
            TempXNum = 1;
            TempYNum = num;
        }
        else if(ScaleType==2)
        {
            TempXNum = num;
            TempYNum =1;
        }

        if (TempScale * targetY * TempXNum > limitsY)
        {
            TempX = true;

            while (TempX)
            {
                if (targetY * TempScale * TempXNum < limitsY)
                {
                    TempX = false;
                }
                else
                {
                    TempScale -= 0.01f;
                }
            }
            if (TempScale * targetX * TempYNum > limitsX)
            {
                TempY = true;

                while (TempY)
                {
                    if (TempScale * targetX * TempYNum < limitsX)
                    {
                        TempY = false;
                    }
                    else
                    {
                        TempScale -= 0.01f;
                    }
                }
            }
        }
        else if (TempScale * targetX * TempYNum > limitsX)
        {
            TempY = true;

            while (TempY)
            {
                if (TempScale * targetX * TempYNum < limitsX)
                {
                    TempY = false;
                }
                else
                {
                    TempScale -= 0.01f;
                }
            }
        }

        return TempScale;
    }

    void MoveLineDotList(List<GameObject> Ist,List<GameObject> targetIst, string MethodName)
    {
        // Sends every dot to the matching object, 0.5 above its pivot, over 1 s after a 1 s delay.
        // Only the last dot's tween names MethodName as oncomplete, so the next step runs once.
        // targetIst must have at least as many items as Ist.
        float DelayTime=0;

        for (int i = 0; i < Ist.Count; i++)
        {
            DelayTime = 1f;

            if (i == Ist.Count-1)
            {

                iTween.MoveTo(Ist[i], iTween.Hash("position",
                        new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y + 0.5f, 0f),
                        "time", 1, "delay", DelayTime,
                        "easetype", iTween.EaseType.linear,
                        "oncomplete", MethodName,
                        "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position",
                        new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y + 0.5f, 0f),
                        "time", 1, "delay", DelayTime,
                        "easetype", iTween.EaseType.linear));
            }
        }
    }

    void MoveTargetList(List<GameObject> Ist, List<GameObject> targetIst, string MethodName)
    {
        // Moves targets into slots with a stagger growing by 0.1 s: the i-th tween sends target
        // Count-1-i to slot i, so the last-created targets fill the lowest slots first and the
        // fill rises row by row. The tween for target 0, started last, carries the oncomplete.
        float delaytime = 0;

        for (int i = 0; i < Ist.Count; i++)
        {
            delaytime += 0.1f;

            if (i == Ist.Count-1)
            {
                iTween.MoveTo(Ist[Ist.Count - 1 - i], iTween.Hash("position",
                    new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y, 0f),
                    "time", 1, "delay", delaytime,
                    "easetype", iTween.EaseType.linear,
                    "oncomplete", MethodName,
                    "oncompletetarget", gameObject));

            }
            else
            {
                iTween.MoveTo(Ist[Ist.Count - 1 - i], iTween.Hash("position",
                    new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y, 0f),
                    "time", 1, "delay", delaytime,
                    "easetype", iTween.EaseType.linear));
            }
        }
    }

    void MoveBaseText()
    {
        // Shows the row-width text and, after 0.5 s, drops it over 1 s to x 0, one unit above the
        // ground's top edge; ProduceBase follows.
        if (m_CurrentRankTextTarget!=null)
        {
            m_CurrentRankTextTarget.SetActive(true);

            m_CurrentRankTextTarget.GetComponent<TextMesh>().color = m_TextColor;
            iTween.MoveTo(m_CurrentRankTextTarget, iTween.Hash("position", 
                new Vector3(m_TextMoveGoalDot.transform.position.x, m_Ground.GetComponent<Renderer>().bounds.max.y+1, 0),
                "time", 1,
                "delay",0.5f,
                "easetype",iTween.EaseType.linear,
                "oncomplete","ProduceBase",
                "oncompletetarget",gameObject));
        }
        else
        {
            Debug.Log("当前需要生成的底座字体为空");
        }
    }

    void ProduceBase()
    {
        // Centres the base row: the goal dot goes to (n/2 - 0.5) scaled widths because InitBase
        // grows leftwards from it.
        m_BaseGoalDot.transform.position = new Vector3((m_CurrentRankNumbers / 2f-0.5f) * m_targetBorderX * m_targetScale,
            m_BaseGoalDot.transform.position.y, m_BaseGoalDot.transform.position.z);


        // Update starts drawing lines from the row-width text to these dots, which then travel to
        // the bases before ProduceTargerPos runs.
        m_IsInitBaseLine = true;
        InitMoveDot(m_BaseMoveDotIst, m_CurrentRankNumbers, new Vector3(m_CurrentRankTextTarget.transform.position.x,
            m_CurrentRankTextTarget.transform.position.y - 0.4f, 0f));

        InitBase(m_CurrentRankNumbers, m_targetScale, m_BaseGoalDot);


        MoveBaseLineDot();
    }

    void MoveBaseLineDot()
    {
        MoveLineDotList(m_BaseMoveDotIst, m_BaseIst, "ProduceTargerPos");

    }

    //动态生产实际物体
    void ProduceTargerPos()
    {
        // Shows the bases the dots reached.
        for(int i=0;i<m_BaseIst.Count;i++)
        {
            m_BaseIst[i].SetActive(true);
        }

        // The slot grid is full rows × row width, even when the last row will be partly empty: 24
        // items in rows of 5 get 25 slots.
        int TempI = m_CurrentTargetNumbers % m_CurrentRankNumbers == 0 ? m_CurrentTargetNumbers / m_CurrentRankNumbers : m_CurrentTargetNumbers / m_CurrentRankNumbers + 1;
        int TempJ = TempI * m_CurrentRankNumbers;

        // The grid starts half a scaled target above the base row, so slot row 0 sits on the
        // bases.
        Vector3 TempPos = new Vector3(m_BaseGoalDot.transform.position.x, m_BaseGoalDot.transform.position.y
        + m_targetBorderY / 2 * m_targetScale, 0);
        InitTargetPos(TempJ, m_targetScale, m_CurrentRankNumbers, TempPos);
        Invoke("MoveTargetText", 0.5f);
    }

    void MoveTargetText()
    {
        // Ends the base lines and hides the row-width text, then moves the item-count text to (0,
        // 3) before ProduceTarget.
        m_IsInitBaseLine = false;
        ClearLine();
        m_CurrentRankTextTarget.SetActive(false);

        if (m_CurrentTargetTextTarget!=null)
        {
            m_CurrentTargetTextTarget.SetActive(true);
            m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = m_TextColor;
            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("position", m_TextMoveGoalDot.transform.position,
                "time", 1,
               "delay", 0.5f,
               "easetype", iTween.EaseType.linear,
               "oncomplete", "ProduceTarget",
               "oncompletetarget", gameObject));
        }
        else
        {
            Debug.Log("当前需要生成的物体字体为空");
        }
    }

    void ProduceTarget()
    {
        // Shifts the target start left by half a row of m_InitTargetRankNumbers from its current
        // x, which InitPritAndAllDot and FinishState reset to 0; 10 per row at width 1 starts at x
        // -5. The targets stay hidden until the line dots reach them.
        m_TargetGoalDot.transform.position = new Vector3(m_TargetGoalDot.transform.position.x-m_InitTargetRankNumbers/2f*m_targetBorderX*m_targetScale,
            m_TargetGoalDot.transform.position.y, 0);


        m_IsInitTargetLine = true;
        InitMoveDot(m_TargetMoveDotIst, m_CurrentTargetNumbers, new Vector3(m_CurrentTargetTextTarget.transform.position.x,
            m_CurrentTargetTextTarget.transform.position.y - 0.4f, 0f));

        InitTarget(m_CurrentTargetNumbers, m_targetScale, m_InitTargetRankNumbers, m_TargetGoalDot);
        MoveTargetLineDot();
    }

    void MoveTargetLineDot()
    {
        MoveLineDotList(m_TargetMoveDotIst, m_TargetIst, "ShowTarget");
    }

    void ShowTarget()
    {
        for (int i = 0; i < m_TargetIst.Count; i++)
        {
            m_TargetIst[i].SetActive(true);
        }

        // Lines end after 0.5 s, and the targets start falling into their slots after 1 s.
        Invoke("HideTargetLine", 0.5f);
        Invoke("MoveTarget", 1);
    }

    void HideTargetLine()
    {
        m_IsInitTargetLine = false;
        ClearLine();
    }

    void MoveTarget()
    {
        MoveTargetList(m_TargetIst, m_TargetPosIst, "JudgeResult");
    }

    void JudgeResult()
    {
        // The answer is judged on the grid alone: right when the item count divides evenly by the
        // row width. For 24, a pick of 4 gives 6 full rows, while 5 leaves 4 items in the top row.
        if (m_TargetIst.Count % m_CurrentRankNumbers == 0)
        {
            m_currentTestIsCorrect = true;

            if(m_LevelType[m_currentTest]==0)
            {
                Invoke("MultipleRightEffect", 0.5f);
            }
            else if(m_LevelType[m_currentTest]==1)
            {
                FactorRightEffect();
            }
             
        }
        else
        {
            m_currentTestIsCorrect = false;

            Invoke("ErrorEffect", 0.5f);
        }
    }

    void MultipleRightEffect()
    {
        Vector3 TempMinusPos = new Vector3();
        Vector3 TempEndPos_High = new Vector3();
        Vector3 TempEndPos_Wight = new Vector3();

        // Writes the product as three texts above the filled grid, centred on x 0: the row count
        // left, a times sign in the middle and the row width right, each 0.6 from the centre plus
        // 0.165 for a two-digit number. For 24 in rows of 4 it reads 6 X 4, 0.5 above the grid
        // top.
        int TempRankNum = m_CurrentTargetNumbers / m_CurrentRankNumbers;


        TempMinusPos = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale 
            * (m_CurrentRankNumbers / 2f - 0.5f), m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempRankNum+0.5f, 0f);

        if (TempRankNum < 10)
        {
            TempEndPos_High = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale
            * (m_CurrentRankNumbers / 2f - 0.5f) - m_CurrentTextFontSize / 100f, m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempRankNum + 0.5f, 0f);

        }
        else
        {
            TempEndPos_High = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale
                * (m_CurrentRankNumbers / 2f - 0.5f) - m_CurrentTextFontSize / 100f- m_NumberTextOffset/2, 
                m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempRankNum + 0.5f, 0f);
        }

        if (m_CurrentRankNumbers < 10)
        {
            TempEndPos_Wight = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale 
                * (m_CurrentRankNumbers / 2f - 0.5f)+ m_CurrentTextFontSize / 100f, m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempRankNum + 0.5f, 0f);
        }
        else
        {
            TempEndPos_Wight = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale
                * (m_CurrentRankNumbers / 2f - 0.5f) + m_CurrentTextFontSize / 100f+ m_NumberTextOffset/2, 
                m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempRankNum + 0.5f, 0f);
        }
        



        InitText(ref m_EndTargetText_High, (m_CurrentTargetNumbers / m_CurrentRankNumbers).ToString()
            , TempEndPos_High);
        InitText(ref m_EndTargetText_Sign, "X", TempMinusPos);
        InitText(ref m_EndTargetText_Wight, m_CurrentRankNumbers.ToString(), TempEndPos_Wight);


        m_EndTargetText_High.GetComponent<TextMesh>().color = m_TextColor;
        m_EndTargetText_Sign.GetComponent<TextMesh>().color = m_TextColor;
        m_EndTargetText_Wight.GetComponent<TextMesh>().color = m_TextColor;


        Invoke("InvokeMultipleTextEffect", 0.5f);
      
    }
    void InvokeMultipleTextEffect()
    {
        // Fades the three equation texts (HideText then deactivates them) and starts the panel
        // update.
        iTween.ColorTo(m_EndTargetText_High, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText",
                         "oncompleteparams", m_EndTargetText_High, "oncompletetarget", gameObject));
        iTween.ColorTo(m_EndTargetText_Sign, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText",
                         "oncompleteparams", m_EndTargetText_Sign, "oncompletetarget", gameObject));
        iTween.ColorTo(m_EndTargetText_Wight, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText",
                         "oncompleteparams", m_EndTargetText_Wight, "oncompletetarget", gameObject));

        StartCoroutine(MultipleFinishTextEffect(m_currentTestIsCorrect));
    }



    void FactorRightEffect()
    {

        // Shows the factor pair. The item-count text fades, and a side-length marker is placed at
        // the grid's top-left corner and stretched to its width and height. The row count is
        // written beside the grid's left side and the row width above it. After 1 s all of these
        // move under the panel's number while the marker shrinks and turns 45 degrees, and the
        // row-width text's arrival calls InvokeFinishTextEffect.
        iTween.ColorTo(m_CurrentTargetTextTarget, iTween.Hash("a", 0, "time",1, "oncomplete", "HideText",
                         "oncompleteparams", m_CurrentTargetTextTarget, "oncompletetarget", gameObject));

        int TempRankNum = m_CurrentTargetNumbers / m_CurrentRankNumbers;

        Vector3 TempLengthOfSidePos = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale
            *(m_CurrentRankNumbers-0.5f), m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * 
            (m_CurrentTargetNumbers / m_CurrentRankNumbers), 0f);

        InitLengthOfSide(m_CurrentRankNumbers *m_targetScale, m_CurrentTargetNumbers / m_CurrentRankNumbers *m_targetScale, TempLengthOfSidePos);

        Vector3 TemplengthOfHigh = new Vector3(m_BaseGoalDot.transform.position.x -m_targetBorderX * m_targetScale 
            *m_CurrentRankNumbers - 0.2f, m_BaseGoalDot.transform.position.y +m_targetBorderY * m_targetScale 
                * TempRankNum/2, 0f);

        InitText(ref m_EndTargetText_High, (m_CurrentTargetNumbers / m_CurrentRankNumbers).ToString(), TemplengthOfHigh);

        //计算的时候物体SCALE值是变化的，到时时候无法算出来
        Vector3 TempEndPosTextWight = new Vector3(m_BaseGoalDot.transform.position.x- m_targetBorderX * m_targetScale*(m_CurrentRankNumbers / 2f-0.5f), 
            m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * (TempRankNum) + 0.5f, 
         0f);

        InitText(ref m_EndTargetText_Wight, m_CurrentRankNumbers.ToString(),TempEndPosTextWight);

        iTween.MoveTo(m_LengthOfSide, iTween.Hash("position",
        new Vector3(m_IndicatePanelText_Text.transform.position.x, m_IndicatePanelText_Text.transform.position.y - 0.5f, 0f),
             "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));

        iTween.ScaleTo(m_LengthOfSide.transform.Find("X").gameObject, iTween.Hash("x",0.5f,
              "time",1, "delay",1, "easetype", iTween.EaseType.linear));

        iTween.ScaleTo(m_LengthOfSide.transform.Find("Y").gameObject, iTween.Hash("x", 0.5f,
                "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));
        
        iTween.RotateAdd(m_LengthOfSide,iTween.Hash("z",-45,"time",1,"delay",1,"easetype",iTween.EaseType.linear));

        iTween.MoveTo(m_EndTargetText_High, iTween.Hash("position",
           new Vector3(m_IndicatePanelText_Text.transform.position.x-0.5f, m_IndicatePanelText_Text.transform.position.y - 1.2f, 0f), "time", 1, "delay", 1, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(m_EndTargetText_Wight, iTween.Hash("position",
            new Vector3(m_IndicatePanelText_Text.transform.position.x+0.5f, m_IndicatePanelText_Text.transform.position.y - 1.2f, 0f),
                 "time", 1, "delay", 1, "easetype", iTween.EaseType.linear,
                "oncomplete", "InvokeFinishTextEffect",
                "oncompletetarget", gameObject));
    }

    void InvokeFinishTextEffect()
    {
        // Fades the marker and the row-count text and starts the panel update; the row-width text
        // stays, since FactorFinishTextEffect moves it into the question.
        iTween.ColorTo(m_LengthOfSide, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText",
                        "oncompleteparams", m_CurrentTargetTextTarget, "oncompletetarget", gameObject));
        iTween.ColorTo(m_EndTargetText_High, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "HideText",
                         "oncompleteparams", m_CurrentTargetTextTarget, "oncompletetarget", gameObject));

        StartCoroutine(FactorFinishTextEffect(m_currentTestIsCorrect));
    }

    void ErrorEffect()
    {
        // The error dot goes to the left end of the base row, where Finish later puts the beacon.
        m_ErrorGoalDot.transform.position=new Vector3(m_BaseGoalDot.transform.position.x
            -m_targetBorderX*m_targetScale*(m_CurrentRankNumbers-0.5f),m_BaseGoalDot.transform.position.y,0f);

        // Rims are built along the top grid row, the one left partly empty: 24 in rows of 5 has 5
        // rows, so they sit 4.5 scaled heights above the base row, around the row holding 4 items.
        int TempRankNum = m_CurrentTargetNumbers % m_CurrentRankNumbers == 0 ? m_CurrentTargetNumbers / m_CurrentRankNumbers : m_CurrentTargetNumbers / m_CurrentRankNumbers + 1;

        m_TargetRimGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x,
             m_BaseGoalDot.transform.position.y+m_targetBorderY*m_targetScale*(TempRankNum-0.5f),0f);
        
        InitTargetRim(m_CurrentRankNumbers,m_targetScale,m_CurrentRankNumbers,m_TargetRimGoalDot);

        StartCoroutine(ErrorFlicker(m_TargetRimIst, 0.25f));
    }

    IEnumerator ErrorFlicker(List<GameObject>Ist, float FlickerTime)
    {
        // Waits 0.5 s, flashes the rims red and white twice with each colour lasting FlickerTime,
        // then starts the panel update for the question type with the result false.
        yield return new WaitForSeconds(0.5f);

        for(int i=0;i<Ist.Count;i++)
        {
            Ist[i].GetComponent<SpriteRenderer>().color = m_ErrorColor;
        }
        yield return new WaitForSeconds(FlickerTime);

        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].GetComponent<SpriteRenderer>().color = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
        }
        yield return new WaitForSeconds(FlickerTime);

        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].GetComponent<SpriteRenderer>().color = m_ErrorColor;
        }
        yield return new WaitForSeconds(FlickerTime);

        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].GetComponent<SpriteRenderer>().color = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
        }
        yield return new WaitForSeconds(FlickerTime);

        if (m_LevelType[m_currentTest]==0)
        {
            StartCoroutine(MultipleFinishTextEffect(m_currentTestIsCorrect));
        }
        else if(m_LevelType[m_currentTest]==1)
        {
            StartCoroutine(FactorFinishTextEffect(m_currentTestIsCorrect));
        }
        else
        {
            Debug.Log("关卡类型超出设定");
        }
    }

    IEnumerator MultipleFinishTextEffect(bool IsRight)
    {
        // Puts the item-count text into the question after 0.5 s. When right it moves under the
        // Find label, which fades out, then rises into its place. When wrong, the Find label is
        // rewritten, the label row shifts right by 0.3, or 0.3825 for two digits, and the number
        // rises into the gap. Either way MultipleTextChangeColor follows.
        yield return new WaitForSeconds(0.5f);

        float TempOffsetX=0;

        if(IsRight)
        {
            if(m_CurrentButtonNum<10)
            {
                 TempOffsetX = 0;
            }
            else
            {
                 TempOffsetX = m_NumberTextOffset;
            }


            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("position",
                new Vector3(m_IndicatePanelText_Find.transform.position.x - TempOffsetX/2, m_IndicatePanelText_Find.transform.position.y-0.5f, 0f), "time", 0.5f,
                "easetype", iTween.EaseType.linear));

            iTween.ColorTo(m_IndicatePanelText_Find, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f,
                "easetype", iTween.EaseType.linear,
                 "oncomplete", "HideText", "oncompleteparams", m_IndicatePanelText_Find, 
                 "oncompletetarget", gameObject));

            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5f,
                "delay", 0.5f, "easetype", iTween.EaseType.linear,
                "oncomplete", "MultipleTextChangeColor", "oncompleteparams", IsRight,
                "oncompletetarget", gameObject));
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
                

            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("position",
              new Vector3(m_IndicatePanelText_Find.transform.position.x - TempOffsetX/2
              , m_IndicatePanelText_Find.transform.position.y-0.5f, 0f), "time", 0.5f,
              "easetype", iTween.EaseType.linear));

            m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "不";

            //这里由于超过显示规格要变
            iTween.MoveBy(m_IndicatePanelText, iTween.Hash("x",TempOffsetX/2,"time",0.5f,"easetype",
                iTween.EaseType.linear));

            iTween.MoveTo(m_CurrentTargetTextTarget, iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5f,
              "delay", 0.5f, "easetype", iTween.EaseType.linear,
              "oncomplete", "MultipleTextChangeColor", "oncompleteparams", IsRight,
              "oncompletetarget", gameObject));
        }
    }

    void MultipleTextChangeColor(bool IsRight)
    {
        // Colours the placed number and every panel label green or red, then calls FinishState
        // after 1 s; a wrong answer first forces the next state to Finish, so the test ends.
        if (IsRight)
        {
            m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = m_RightColor;

            for (int i = 0; i < m_IndicatePanelText.transform.childCount; i++)
            {
                m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = m_RightColor;
            }

            Invoke("FinishState", 1);
        }
        else
        {
            m_CurrentTargetTextTarget.GetComponent<TextMesh>().color = new Color32(0xFF, 0x60, 0x60, 0xFF);

            for (int i = 0; i < m_IndicatePanelText.transform.childCount; i++)
            {
                m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = new Color32(0xFF, 0x60, 0x60, 0xFF);
            }

            m_NextLevelState = LevelState.Finish;
            Invoke("FinishState", 1);
        }
    }
    IEnumerator FactorFinishTextEffect(bool IsRight)
    {
        // Factor version of the panel update. When right, the row-width text already under the
        // panel moves beneath the Find label, which fades, and then rises into its place. When
        // wrong no such text exists yet, so a new one is made above the grid, the Find label is
        // rewritten, the label row shifts right by half the needed room, and the text rises into
        // the gap after 1 s. FactorTextChangeColor follows.
        yield return new WaitForSeconds(0.5f);

        float TempOffsetX = 0;
        if (IsRight)
        {

            if (m_CurrentButtonNum < 10)
            {
                 TempOffsetX = 0;
            }
            else
            {
                 TempOffsetX = m_NumberTextOffset;
            }
            

            iTween.MoveTo(m_EndTargetText_Wight, iTween.Hash("position",
                new Vector3(m_IndicatePanelText_Find.transform.position.x - TempOffsetX/2, m_IndicatePanelText_Find.transform.position.y - 0.5f, 0f), "time", 0.5f,
                "easetype", iTween.EaseType.linear));

            iTween.ColorTo(m_IndicatePanelText_Find, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f,
                "easetype", iTween.EaseType.linear,
                 "oncomplete", "HideText", "oncompleteparams", m_IndicatePanelText_Find,
                 "oncompletetarget", gameObject));

            iTween.MoveTo(m_EndTargetText_Wight, iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5f,
                "delay", 0.5f, "easetype", iTween.EaseType.linear,
                "oncomplete", "FactorTextChangeColor", "oncompleteparams", IsRight,
                "oncompletetarget", gameObject));

        }
        else
        {
            int TempRankNum= m_CurrentTargetNumbers / m_CurrentRankNumbers;

           Vector3 m_EndTargetText_WightPos = new Vector3(m_BaseGoalDot.transform.position.x - m_targetBorderX * m_targetScale
            * (m_CurrentRankNumbers / 2f - 0.5f), m_BaseGoalDot.transform.position.y + m_targetBorderY * m_targetScale * TempRankNum+1, 0f);



            InitText(ref m_EndTargetText_Wight, m_CurrentRankNumbers.ToString(),m_EndTargetText_WightPos);

            if (m_CurrentButtonNum < 10)
            {
                TempOffsetX = m_CurrentTextFontSize/100f;
            }
            else
            {
                TempOffsetX = m_CurrentTextFontSize / 100f+ m_NumberTextOffset/2;

            }

            iTween.MoveTo(m_EndTargetText_Wight, iTween.Hash("position",
                new Vector3(m_IndicatePanelText_Find.transform.position.x - TempOffsetX/2 
                , m_IndicatePanelText_Find.transform.position.y - 0.5f, 0f), "time", 0.5f,
                "delay",0.5f,
                "easetype", iTween.EaseType.linear));

            m_IndicatePanelText_Find.GetComponent<TextMesh>().text = "不";

            //这里由于超过显示规格要变
            iTween.MoveBy(m_IndicatePanelText, iTween.Hash("x", TempOffsetX / 2, "time", 0.5f, "easetype",
                iTween.EaseType.linear));

            iTween.MoveTo(m_EndTargetText_Wight, iTween.Hash("y", m_IndicatePanelText_Find.transform.position.y, "time", 0.5f,
                "delay", 1f, "easetype", iTween.EaseType.linear,
                "oncomplete", "FactorTextChangeColor", "oncompleteparams", IsRight,
                "oncompletetarget", gameObject));
        }
    }

    void FactorTextChangeColor(bool IsRight)
    {
        // Same colouring as MultipleTextChangeColor, applied to the row-width text.
        if (IsRight)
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
            m_EndTargetText_Wight.GetComponent<TextMesh>().color = new Color32(0xFF, 0x60, 0x60, 0xFF);
            
            for (int i = 0; i < m_IndicatePanelText.transform.childCount; i++)
            {
                m_IndicatePanelText.transform.GetChild(i).GetComponent<TextMesh>().color = new Color32(0xFF, 0x60, 0x60, 0xFF);
            }

            m_NextLevelState = LevelState.Finish;
            Invoke("FinishState", 1);
        }
    }

    void FinishState()
    {
        // Runs after each judged pick. Play removes the pick's objects, resets the per-pick values
        // and goal dots, re-enables input and lets InitState prepare the next pick. Finish raises
        // the grid, bases and rims by 1 unit before Finish on success, or calls Finish at once on
        // failure, and the state becomes None.
        if(m_NextLevelState!=LevelState.None)
        {
            switch(m_NextLevelState)
            {
                case LevelState.Play:

                    ClearTempTarget();
                    NewTestDte();

                    m_BaseGoalDot.transform.position = m_Ground.transform.position;
                    m_TargetRimGoalDot.transform.position = new Vector3(m_BaseGoalDot.transform.position.x, m_BaseGoalDot.transform.position.y + m_targetBorderY / 2, 0);

                    m_TargetGoalDot.transform.position = new Vector3(0, 1.5f, 0);


                    m_duringAnimation = false;
                    InitState();
                    break;
                case LevelState.Finish:
                    if (m_currentTestIsCorrect)
                    {
                        iTween.MoveBy(m_TargetGroup, iTween.Hash("y", 1,
                         "time", 1, "easetype", iTween.EaseType.linear));
                        iTween.MoveBy(m_BaseGroup, iTween.Hash("y", 1,
                            "time", 1, "easetype", iTween.EaseType.linear));
                        iTween.MoveBy(m_TargetRimGroup, iTween.Hash("y", 1, "time", 1,
                            "easetype", iTween.EaseType.linear,
                             "oncomplete", "InvokeFinish", "oncompletetarget",
                             gameObject));
                    }
                    else
                    {
                        InvokeFinish();
                    }
                    m_NextLevelState = LevelState.None;
                    break;
            }
            // InitState in the Play case may already have set m_NextLevelState to Finish, so
            // m_LevelState can move straight to Finish here.
            m_LevelState = m_NextLevelState;
        }
    }

    void InvokeFinish()
    {
        Invoke("Finish", 0.5f);
    }

    void Finish()
    {
        // Shows the player. On success the test counter advances and the status bar gets the new
        // fraction, 1 / 4 = 0.25 after the first test. On failure the beacon is shown at the error
        // dot and the status bar is told of the failure.
        p_player.SetActive(true);
        
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;

            //levelProgress是当前完成的题数/最大题数
            float levelProgress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(levelProgress);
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
        // The error dot was placed by ErrorEffect at the left end of the base row.
        p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
    }

    void ClearTempTarget()
    {
        // Destroys the group parents, which also removes their children, and empties the lists
        // that pointed at them, leaving only the boxes and panel for the next pick.
        if (m_TargetGroup != null)
        {
            Destroy(m_TargetGroup);
        }
        if (m_TargetRimGroup != null)
        {
            Destroy(m_TargetRimGroup);
        }
        if (m_BaseGroup != null)
        {
            Destroy(m_BaseGroup);
        }
        if (m_TextGroup != null)
        {
            Destroy(m_TextGroup);
        }
        if (m_TargetPosGroup != null)
        {
            Destroy(m_TargetPosGroup);
        }
        if (m_LengthOfSide != null)
        {
            Destroy(m_LengthOfSide);
        }
        m_TargetIst.Clear();
        m_TargetRimIst.Clear();
        m_TargetPosIst.Clear();
        m_BaseIst.Clear();
        m_BaseMoveDotIst.Clear();
        m_TargetMoveDotIst.Clear();
    }
    void NewTestDte()
    {
        // Resets the per-pick values. The scale must return to 1 because ChangeScale only lowers
        // it from its current value.
        m_targetScale = 1;

        m_CurrentRankNumbers = 0;
        m_CurrentTargetNumbers = 0;
        m_InitTargetRankNumbers = 0;
    }



    void ClearALLTarget()
    {
        // Also removes the per-test objects (boxes, black canvas and panel) so BuildSectionUI can
        // create them again.
        ClearTempTarget();

        if (m_GiftBoxGroup != null)
        {
            Destroy(m_GiftBoxGroup);
        }
        if (m_BlackCanvas != null)
        {
            Destroy(m_BlackCanvas);
        }
        if (m_IndicatePanel != null)
        {
            Destroy(m_IndicatePanel);
        }
        m_GiftBoxIst.Clear();
        m_GiftBoxClickIst.Clear();
    }
    protected override void NewTest()
    {
        // 清楚有关变量

        ClearALLTarget();


        // Puts every flag, counter and state back to its starting value before BuildSectionUI
        // runs; with m_LevelState at None, InitState plays the intro again.
        m_duringAnimation = false;

        m_IsFactor = true;
        m_IsMultiple = true;

        NewTestDte();

        m_CurrentTimes = 0;
        m_IsClickButton = null;

        m_LevelState=LevelState.None;
        m_NextLevelState = LevelState.None;

        BuildSectionUI();
    }
}
