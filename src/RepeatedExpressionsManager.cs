/*
 * Runs a multiplication-to-addition exercise over seven rounds. Each round shows a product such as
 * 3 × 5 on a panel, and the player rebuilds it as a row of equal numbers joined by plus signs.
 * Start loads the prefabs, draws every round's operands in InitGameVariables, and has
 * BuildSectionUI lay out the panel, the answer slots and two choice buttons by level type. Pointer
 * input goes through MouseActions into a chain of iTween completion callbacks and Invoke timers
 * (MoveNumber, ProduceNumber, MoveToRightPosition, JudgeIsRight, InvokeFinish, Finish). That chain
 * makes copies, lines them up against the player's answer and reports the result. Each round's
 * objects sit under group objects and in the m_*Ist lists, which ClearALLTarget empties before
 * NewTest rebuilds the round.
 */
using UnityEngine;
using Vectrosity;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Builds on SectionManager and uses its inherited members p_assetBundle, p_player, p_statusBar,
/// p_redo, p_iOSConfirmButton, p_beaconMiddle and p_blocked, plus its status-bar and player update
/// methods.
/// </summary>
public class RepeatedExpressionsManager : SectionManager
{
	/// <summary>
	/// Layout modes for ArrangeTarget and CentreArrangeTarget. ArrangeTarget acts only on the two
	/// OneRowRandomNum modes and CentreArrangeTarget only on the two CentreArrange modes. The
	/// MoreRowFixedNum values are handled by neither, so passing them leaves the list where it is.
	/// </summary>
	enum ArrangeType
	{
		OneRowRandomNumHorizontal,
        OneRowRandomNumVertical, 
		CentreArrangeHorizontal,
        CentreArrangeVertical, 
		MoreRowFixedNumHorizontal, 
		MoreRowFixedNumVertical, 
	}

    /// <summary>
    /// The last object that raised a pointer event, other than the confirm button. Later steps read
    /// its parent's name, its own name and its Target child, so a branch that uses it depends on
    /// MouseActions having set it first.
    /// </summary>
    private GameObject m_buttonName;
    /// <summary>
    /// Index of the hovered or tapped answer slot in level type 2. Slots 0..m_buttonClickNum are
    /// kept, so index 2 means three slots joined by two plus signs.
    /// </summary>
    private int m_buttonClickNum;

	/// <summary>
	/// Operator picked for the round: "Add", "Mul", or empty after NewTest. JudgeIsRight treats any
	/// value other than "Add" as a wrong answer, and the sorting-order helpers use it to choose the
	/// + or × child.
	/// </summary>
	private string m_SelectbuttonOperator;
    /// <summary>
    /// The number the player picked. It also indexes the prefab in m_NumbersIst and the digit child
    /// under each slot's Text object, so it must stay within both ranges.
    /// </summary>
    private int m_SelectbuttonNumber;

    /// <summary>
    /// The choice button held down on a tablet. An "up" event commits only while this is set, and
    /// an "exit" from that same button clears it, which cancels the press.
    /// </summary>
    private GameObject m_IsClickButton;
    
    /// <summary>
    /// Rounds per section. It sizes every per-round array and is the denominator of the progress
    /// fraction that Finish reports.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentLevel;
    private int m_currentTest;
    /// <summary>
    /// Written only by JudgeIsRight, and cleared by RedoCurrentTest. Finish reads it to choose
    /// between the success and failure paths.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions drops every event. It is raised when a choice is committed and
    /// lowered only by ChangeSelectState or NewTest, so in level types 0 and 1 input stays locked
    /// until the round is rebuilt.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Set once a level-type-2 round has a chosen number. Only then do hover, tap and click on
    /// answer slots pick how many slots to keep.
    /// </summary>
    private bool m_IsSelectTargetCount;

	/// <summary>
	/// Per-round data, drawn once in InitGameVariables and indexed by m_currentTest. It holds the
	/// level type, the two factors, which factor becomes the slot count (0 or 1), and a random
	/// order for the two choice buttons.
	/// </summary>
	private int[] m_LevelTypes;
    private int[] m_fristNumbers;
    private int[] m_secondNumbers;
    private int[] m_TargetNums;
    private List<int>[] m_btnTexts;

    /// <summary>
    /// Scratch values for the redraw loops in InitGameVariables.
    /// </summary>
    private int m_fristNumberTemp;
    private int m_secondNumberTemp;
    
    /// <summary>
    /// Slot or copy count for the round, and the number that fills those slots. BuildSectionUI
    /// assigns the two factors to these according to m_TargetNums.
    /// </summary>
    private int m_CurrentProduceNumCount;
    private int m_CurrentProduceNumTarget;
    /// <summary>
    /// Running delay for the staggered flights in MoveSelectTargetList. It grows by 0.2 s per item
    /// when items do not move together, and NewTest resets it to 0.
    /// </summary>
    private float m_delayMoveTime;

    /// <summary>
    /// Vectrosity lines rebuilt every frame by SetLine while m_IsProduceLine is true. m_linePos is
    /// reused as the two endpoints of each segment, so it must keep exactly two entries.
    /// </summary>
    private VectorLine m_line;
    private List<VectorLine> m_listLines = new List<VectorLine>();
    private List<Vector2> m_linePos = new List<Vector2>() {  Vector2.zero, Vector2.zero };
    private bool m_IsProduceLine;
	
	/// <summary>
	/// Prefabs loaded from the asset bundle in LoadAssetBundle. They must be loaded before
	/// InitAllfont and InitBackGround touch them.
	/// </summary>
	private GameObject m_GroundPrefab;
    private GameObject m_PanelPrefab;
    private GameObject m_NumbersPrefab;
    private GameObject m_OperatorPrefab;
    private GameObject m_FunctionGotPrefab;
    private GameObject m_TextMeshPrefab;
    private GameObject m_FillNumberTargetPanelPrefab;
    private GameObject m_FillOperatorTargetPanelPrefab;
    private GameObject m_BackgroundPaperPrefab;
    private GameObject m_SelectButtonPrefab;
	
	/// <summary>
	/// Scene instances. m_Ground and m_FunctionGot are made once in InitBackGround and kept across
	/// rounds; the fields below them point at objects rebuilt each round.
	/// </summary>
	private GameObject m_Ground;
    private GameObject m_Panel;
    private GameObject m_Numbers;
    private GameObject m_Operator;
    private GameObject m_FunctionGot;
    private GameObject m_TextMesh;

    /// <summary>
    /// Static copies of the panel's factors and × sign. ProduceNumber fades them to 40% alpha once
    /// the expansion starts.
    /// </summary>
    private GameObject m_PanelFristNumbers;
    private GameObject m_PanelSecondNumbers;
    private GameObject m_PanelOperator;

    /// <summary>
    /// Movable copies placed on top of the static ones. MoveNumber and MoveProduceNumber fly them
    /// to m_TextMoveGoalDot, and MoveToRightPosition hides them.
    /// </summary>
    private GameObject m_MovePanelFristNumbers;
    private GameObject m_MovePanelSecondNumbers;
	private GameObject m_MovePanelOperator;
	
    private GameObject m_FillNumberTargetPanel;
    private GameObject m_FillOperatorTargetPanel;
    private GameObject m_BackgroundPaper;
    private GameObject m_SelectButton;

    /// <summary>
    /// Per-round parents made in InitGroup and destroyed in ClearALLTarget. Destroying a group also
    /// destroys every object parented under it.
    /// </summary>
    private GameObject m_NumberTargetGroup;
    private GameObject m_OperatorGroup;
    private GameObject m_PanelGroup;
    private GameObject m_SelectButtonGroup;
    private GameObject m_ProduceGroup;

    /// <summary>
    /// Number prefabs in the child order of m_NumbersPrefab. The value n is shown with element n,
    /// so factors 2–9 need children up to index 9.
    /// </summary>
    private List<GameObject> m_NumbersIst = new List<GameObject>();
    /// <summary>
    /// m_NumberTargetIst and m_OperatorTargetIst hold the answer slots and the signs between them.
    /// The m_Produce lists hold copies made by ProduceNumber and ProduceAddOperator, the m_Select
    /// lists hold the slots and signs that count as the answer, and m_SelectProduceTargetIst holds
    /// items flown out of a choice button.
    /// </summary>
    private List<GameObject> m_NumberTargetIst = new List<GameObject>();
    private List<GameObject> m_OperatorTargetIst = new List<GameObject>();
    private List<GameObject> m_ProduceNumberTargetIst = new List<GameObject>();
    private List<GameObject> m_ProduceOperatorIst = new List<GameObject>();
    private List<GameObject> m_SelectTargetIst = new List<GameObject>();
    private List<GameObject> m_SelectOperatorIst = new List<GameObject>();
    private List<GameObject> m_SelectButtonIst = new List<GameObject>();
    private List<GameObject> m_SelectProduceTargetIst = new List<GameObject>();
    private List<int> m_SelectButtonNumIst = new List<int>();
    private List<GameObject> m_FillNumberIst = new List<GameObject>();
    
    /// <summary>
    /// Anchor children of m_FunctionGot, found in InitPritAndAllDot. They fix where the paper,
    /// panel, slots, buttons and produced copies appear.
    /// </summary>
    private GameObject m_TextMoveGoalDot;
    private GameObject m_FristNumGoalDot;
    private GameObject m_SecondNumGoalDot;
    private GameObject m_OperatorGoalDot;
    private GameObject m_PanelGoalDot;
    private GameObject m_BackgroundPaperGoalDot;
    private GameObject m_SelectButtonGoalDot;
    private GameObject m_TargetGoalDot;
    private GameObject m_ProduceTargetGoalDot;
	
	private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;
	
    
    public RepeatedExpressionsManager() : base() { }
		
	// Use this for initialization
	void Start()
    {
        // Order matters: prefabs must be loaded before fonts are set and before InitBackGround
        // fills m_NumbersIst. InitGameVariables must also fill the round arrays before
        // BuildSectionUI reads index m_currentTest.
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
        // Lines are redrawn each frame so they follow the copies while CentreArrangeTarget tweens
        // them apart. ProduceNumber switches this on and MoveToRightPosition switches it off;
        // drawing pauses while the base class reports p_blocked.
        if (m_IsProduceLine&&!p_blocked)
        {
            SetLine(m_TextMoveGoalDot, m_ProduceNumberTargetIst, 1.1f, 0.4f);
        }
    }

    protected override void LoadAssetBundle()
    {
		// Asset names must match the bundle entries exactly. LoadAsset returns null for an unknown
		// name, and the first Instantiate of that prefab then fails.
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("RepeatedExpressionsManagerGround");
        m_PanelPrefab = p_assetBundle.LoadAsset<GameObject>("RepeatedExpressionsManagerPanel");
        m_NumbersPrefab = p_assetBundle.LoadAsset<GameObject>("RepeatedExpressionsManagerNumbers");
        m_OperatorPrefab = p_assetBundle.LoadAsset<GameObject>("RepeatedExpressionsManagerOperator");
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("RepeatedExpressionsManagerFunctionGot");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("RepeatedExpressionsManagerTextMesh");
        m_FillNumberTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("RepeatedExpressionsManagerFillNumberTargetPanel");
        m_FillOperatorTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("RepeatedExpressionsManagerFillOperatorTargetPanel");
        m_BackgroundPaperPrefab = p_assetBundle.LoadAsset<GameObject>("RepeatedExpressionsManagerBackgroundPaper");
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("RepeatedExpressionsManagerSelectButton");

		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_030706");
    }
	
	void InitAllfont()
    {
		// Sets the font on the prefab itself, so every TextMesh instantiated from it afterwards
		// uses this font and its material.
		m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
	
	void ChangeBackGround(GameObject BG)
    {
        // Reuses the scene object named Background and only swaps its sprite. Sorting order 0
        // keeps it behind the section's sprites, which use higher orders.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        // An optional Top child becomes a separate overlay at sorting order 90, parented to the
        // background. Its local y is 6 minus its half-height, so its top edge meets y = 6, the
        // same line the status bar uses.
        if (BG.transform.Find("Top")!=null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            m_BackGroundTop.transform.localPosition = new Vector3(0, 6f - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0f);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }
	
	void InitBackGround()
    {
        #region Init
        //二级关下的背景设置
		ChangeBackGround(m_BackGroundPrefab);
		#endregion
        #region Init状态栏
        // y = 6 is the top of the play area. The status bar's centre is lowered by its half-height
        // so that its top edge sits on that line.
        float topLine = 6f;
        p_statusBar.transform.position = new Vector3(0f, topLine - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0f);
        #endregion
        #region 初始数值
        // Keeps child order, because element n of m_NumbersIst is the prefab for the number n.
        foreach(Transform PrefabNumberTarget in m_NumbersPrefab.transform)
        {
            m_NumbersIst.Add(PrefabNumberTarget.gameObject);
        }

        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Ground";
        // The ground's bottom edge sits at y = -6 here. BuildSectionUI later drops it out of view,
        // and InvokeFinish raises it back.
        m_Ground.transform.position = new Vector3(0f, -topLine + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0f);

        // Holds the goal-dot children and is placed at the origin. InitPritAndAllDot relies on
        // this when it writes world coordinates into local positions.
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGotPrefab";
        m_FunctionGot.transform.position = Vector3.zero;

        #endregion
    }

    protected override void InitGameVariables()
    {
        // Every branch below stores the same value, so all seven entries equal the level. A level
        // outside 0–2 leaves every entry at the default 0.
        m_currentLevel = GameController.Instance.currentLevel;
		
		m_LevelTypes = new int[m_maxTest];
        m_fristNumbers = new int[m_maxTest];
        m_secondNumbers = new int[m_maxTest];
        m_TargetNums = new int[m_maxTest];
        m_btnTexts = new List<int>[m_maxTest];

        bool setFristNumTemp = false;
        bool setSecondNumTemp = false;

        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                m_LevelTypes[i] = m_currentLevel;
            }
            else if (m_currentLevel == 1)
            {
                m_LevelTypes[i] = m_currentLevel;
            }
            else if (m_currentLevel == 2)
            {
                m_LevelTypes[i] = m_currentLevel;
            }

            #region 第一个数字

            // The integer Random.Range excludes its upper bound, so the first factor is 2–9. For
            // rounds after the first it is redrawn until it differs from the previous round's
            // first factor.
            setFristNumTemp = true;
            while (setFristNumTemp)
            {
                m_fristNumberTemp = Random.Range(2, 10);
                if (i == 0)
                {
                    m_fristNumbers[i] = m_fristNumberTemp;
                    setFristNumTemp = false;
                }
                else if(m_fristNumbers[i-1] != m_fristNumberTemp)
                {
                    m_fristNumbers[i] = m_fristNumberTemp;
                    setFristNumTemp = false;
                }
            }
            #endregion
            #region 第二个数字
            setSecondNumTemp = true;
            while (setSecondNumTemp)
            {
                // A first factor of 2 limits the second factor to 3–9. After round 0 the value
                // must also differ from the previous round's second factor and from this round's
                // first. For example, with first 4 and previous second 7, the draw repeats until
                // it is neither 4 nor 7.
                if (m_fristNumbers[i] == 2)
                {
                    m_secondNumberTemp = Random.Range(3, 10);
                }
                else
                {
                    m_secondNumberTemp = Random.Range(2, 10);
                }
                
                // Round 0 takes its first draw without the repeat checks.
                if (i == 0)
                {
                    m_secondNumbers[i] = m_secondNumberTemp;
                    setSecondNumTemp = false;
                }
                else if (m_secondNumbers[i-1] != m_secondNumberTemp && m_fristNumbers[i] != m_secondNumberTemp)
                {
                    m_secondNumbers[i] = m_secondNumberTemp;
                    setSecondNumTemp = false;
                }
            }
            #endregion
            #region 产出目标
            // 0 makes the first factor the slot count and the second the fill number; 1 swaps
            // them. BuildSectionUI applies this choice.
            m_TargetNums[i] = Random.Range(0, 2);
            #endregion
            #region 初始两个按钮
            m_btnTexts[i] = new List<int>();

            // Draws 0 or 1 until both are present, giving the order [0,1] or [1,0].
            // InitSelectButton uses it to decide which factor or operator goes on the top button.
            while (m_btnTexts[i].Count < 2)
            {
                int temp = Random.Range(0, 2);
                if (m_btnTexts[i].Count == 0)
                {
                    m_btnTexts[i].Add(temp);
                }
                else
                {
                    bool sameNumber = false;
                    for (int j = 0; j < m_btnTexts[i].Count; j++)
                    {
                        if (temp == m_btnTexts[i][j])
                        {
                            sameNumber = true;
                        }
                    }
                    if (sameNumber == false)
                    {
                        m_btnTexts[i].Add(temp);
                    }
                }
            }
            #endregion
        }

    }

    /// <summary>
    /// Dot lookups run only in round 0, because m_FunctionGot survives ClearALLTarget. The
    /// positions below are reapplied every round.
    /// </summary>
    void InitPritAndAllDot()
    {
        if (m_currentTest == 0)
        {
            #region 新的预置点

            m_BackgroundPaperGoalDot = m_FunctionGot.transform.Find("BackgroundPaperGoalDot").gameObject;
            m_PanelGoalDot = m_FunctionGot.transform.Find("PanelGoalDot").gameObject;
            m_TextMoveGoalDot = m_FunctionGot.transform.Find("TextMoveGoalDot").gameObject;
            m_FristNumGoalDot = m_FunctionGot.transform.Find("FristNumGoalDot").gameObject;
            m_SecondNumGoalDot = m_FunctionGot.transform.Find("SecondNumGoalDot").gameObject;
            m_OperatorGoalDot = m_FunctionGot.transform.Find("OperatorGoalDot").gameObject;
            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_TargetGoalDot = m_FunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_ProduceTargetGoalDot = m_FunctionGot.transform.Find("ProduceTargetGoalDot").gameObject;

            #endregion
        }

        #region 预置点对点数据

        // Positions chain off the paper dot. With an identity parent, the paper dot is at (-1.5,
        // 0) and the panel dot at (-1.5 - 3.7, 0 + 4.5) = (-5.2, 4.5). The factor dots sit 0.8 to
        // either side of the panel dot, with × between them. World positions are read and written
        // as local positions, and the two agree only while m_FunctionGot keeps an identity
        // transform.
        m_BackgroundPaperGoalDot.transform.localPosition = new Vector3(-1.5f, 0f, 0f);
        m_PanelGoalDot.transform.localPosition = new Vector3(m_BackgroundPaperGoalDot.transform.position.x - 3.7f, m_BackgroundPaperGoalDot.transform.position.y + 4.5f, 0f);
        m_FristNumGoalDot.transform.localPosition = new Vector3(m_PanelGoalDot.transform.position.x - 0.8f, m_PanelGoalDot.transform.position.y, 0f);
        m_SecondNumGoalDot.transform.localPosition = new Vector3(m_PanelGoalDot.transform.position.x + 0.8f, m_PanelGoalDot.transform.position.y, 0f);
        m_OperatorGoalDot.transform.localPosition = new Vector3(m_PanelGoalDot.transform.position.x, m_PanelGoalDot.transform.position.y, 0f);
        // Choice buttons start at (6.4, 1.5) on the right, and InitSelectButton stacks the second
        // one below the first.
        m_SelectButtonGoalDot.transform.localPosition = new Vector3(6.4f, 1.5f, 0f);
        // The answer row is centred at x = -1.5, y = -0.5. Produced copies start at y = 1.5, two
        // units higher, so they can be compared with the slots below them.
        m_TargetGoalDot.transform.localPosition = new Vector3(m_BackgroundPaperGoalDot.transform.position.x, -0.5f, 0f);
        m_TextMoveGoalDot.transform.localPosition = new Vector3(m_BackgroundPaperGoalDot.transform.position.x, 1.5f , 0f);
        m_ProduceTargetGoalDot.transform.localPosition = new Vector3(m_BackgroundPaperGoalDot.transform.position.x, 1.5f, 0f);

        #endregion
    }

    /// <summary>
    /// Example: factors 3 and 5 with m_TargetNums 0 give three slots to be filled with 5s. With 1
    /// they give five slots to be filled with 3s.
    /// </summary>
    protected override void BuildSectionUI()
    {
        #region 目标数量与拆分数量的赋值
        if (m_TargetNums[m_currentTest] == 0)
        {
            m_CurrentProduceNumCount = m_fristNumbers[m_currentTest];
            m_CurrentProduceNumTarget = m_secondNumbers[m_currentTest];
        }
        else if (m_TargetNums[m_currentTest] == 1)
        {
            m_CurrentProduceNumCount = m_secondNumbers[m_currentTest];
            m_CurrentProduceNumTarget = m_fristNumbers[m_currentTest];
        }
        #endregion
        #region 出生点

        // The ground's top edge sits at y = -6, just below the visible area, until InvokeFinish
        // raises it.
        m_Ground.transform.position = new Vector3(0f, -6f - (m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y), 0f);

        // The player is hidden at the left during the round, with its height placed using the
        // ground's and its own half-heights. Finish shows it again.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.gameObject.SetActive(false);
        p_player.transform.localScale = new Vector3(1f, 1f, 1f);
        p_player.transform.position = new Vector3(-8f, -6f + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        #endregion

        #region 初始化小目标和线上定点

        // Must run before the Init calls below, because they place objects at the dot positions.
        InitPritAndAllDot();

        #endregion

        #region 初始化父级组件

        // Must run before the panel, slots and buttons are made, because they are parented to
        // these groups.
        InitGroup();
     
        #endregion

        #region 初始化草稿纸

        InitBackgroundPaper();

        #endregion

        #region 初始化界板

        InitPanel();

        #endregion
		
        #region 初始化界板上的Num

        InitPanelNum();

        #endregion

        #region 初始化组件

        // Level types differ in what is fixed and what the player chooses. Type 0 fixes the slots
        // and the player picks the fill number. Type 1 fixes the fill number and the player picks
        // + or ×. Type 2 has the player pick both the number and how many slots to keep.
        switch (m_LevelTypes[m_currentTest])
        {
            case 0:
                #region 第一大关

                // Level type 0 makes m_CurrentProduceNumCount non-touchable Enter boxes with one
                // visible plus sign fewer between them. For example, three slots get two plus
                // signs.
                InitFillTarget(m_TargetGoalDot, m_NumberTargetIst, m_CurrentProduceNumCount, false, true);
                InitOperator(m_TargetGoalDot, m_OperatorTargetIst, true, m_NumberTargetIst.Count - 1, true);

                for (int i = 0; i < m_OperatorTargetIst.Count; i++)
                {
                    m_OperatorTargetIst[i].transform.Find("Add/Target").gameObject.SetActive(true);
                    m_OperatorTargetIst[i].transform.Find("Add/Buttom").gameObject.SetActive(true);
                }

                InitSelectButton(0);
                #endregion
                break;
            case 1:
                #region 第二大关

                // Level type 1 shows count copies of the fill number in the slots, with empty
                // operator boxes between them for the chosen sign.
                InitTarget(m_NumbersIst[m_CurrentProduceNumTarget], m_TargetGoalDot, m_NumberTargetIst, m_CurrentProduceNumCount, true);

                for (int i = 0; i < m_NumberTargetIst.Count; i++)
                {
                    m_NumberTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
                    m_NumberTargetIst[i].transform.Find("Buttom").gameObject.SetActive(true);
                }

                InitFillOperator(m_TargetGoalDot, m_OperatorTargetIst, m_NumberTargetIst.Count - 1, true);

                InitSelectButton(1);

                #endregion
                break;
            case 2:
                #region 第三大关

                // Level type 2 makes nine touchable slots and eight faint plus signs. The player
                // later keeps a prefix of them.
                InitFillTarget(m_TargetGoalDot, m_NumberTargetIst, 9, true, true);

                for (int i = 0; i < m_NumberTargetIst.Count; i++)
                {
                    // Every digit under each slot's Text is faded to 40%. RefurbishNumPanel later
                    // decides which digit is active.
                    for (int j = 0; j < m_NumberTargetIst[i].transform.Find("Text").childCount; j++)
                    {
                        m_NumberTargetIst[i].transform.Find("Text").GetChild(j).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
                    }
                }
                InitOperator(m_TargetGoalDot, m_OperatorTargetIst, true, 8, true);
                for (int i = 0; i < m_OperatorTargetIst.Count; i++)
                {
                    m_OperatorTargetIst[i].transform.Find("Add/Target").gameObject.SetActive(true);
                    m_OperatorTargetIst[i].transform.Find("Add/Target").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
                    m_OperatorTargetIst[i].transform.Find("Add/Idle").gameObject.SetActive(true);
                }
                InitSelectButton(0);

                #endregion
                break;
        }

        #endregion
    }

    /// <summary>
    /// The groups sit at the origin, so their children's local and world positions coincide. The
    /// placement code relies on this when it writes world values into localPosition.
    /// </summary>
    void InitGroup()
    {
        m_NumberTargetGroup = new GameObject("NumberTargetGroup");
        m_NumberTargetGroup.transform.position = Vector3.zero;
        m_OperatorGroup = new GameObject("OperatorGroup");
        m_OperatorGroup.transform.position = Vector3.zero;
        m_PanelGroup = new GameObject("PanelGroup");
        m_PanelGroup.transform.position = Vector3.zero;
        m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        m_SelectButtonGroup.transform.position = Vector3.zero;
    }

    /// <summary>
    /// The paper is not parented to a group, so ClearALLTarget destroys it through its own field.
    /// </summary>
    void InitBackgroundPaper()
    {
        m_BackgroundPaper = Instantiate(m_BackgroundPaperPrefab);
        m_BackgroundPaper.transform.position = m_BackgroundPaperGoalDot.transform.position;
        m_BackgroundPaper.name = "BackgroundPaper";
    }

    void InitPanel()
    {
        m_Panel = Instantiate(m_PanelPrefab);
        m_Panel.transform.parent = m_PanelGroup.transform;
        m_Panel.transform.localPosition = m_PanelGoalDot.transform.position;
        m_Panel.name = "Panel";
    }

    /// <summary>
    /// Builds two stacked sets of the product at the same spots. The static set shows Target, and
    /// the movable set shows Rim. Only the movable set travels in MoveNumber and MoveProduceNumber;
    /// each factor's prefab is picked by its value.
    /// </summary>
    void InitPanelNum()
    {
        #region 静止显示

        #region 第一个数字
        m_PanelFristNumbers = Instantiate(m_NumbersIst[m_fristNumbers[m_currentTest]]);
        m_PanelFristNumbers.name = "PanelFristNumbers";
        m_PanelFristNumbers.transform.parent = m_PanelGroup.transform;
        m_PanelFristNumbers.transform.localPosition = m_FristNumGoalDot.transform.position;
        m_PanelFristNumbers.transform.Find("Target").gameObject.SetActive(true);
        #endregion
        #region 第二个数字
        m_PanelSecondNumbers = Instantiate(m_NumbersIst[m_secondNumbers[m_currentTest]]);
        m_PanelSecondNumbers.name = "PanelSecondNumbers";
        m_PanelSecondNumbers.transform.parent = m_PanelGroup.transform;
        m_PanelSecondNumbers.transform.localPosition = m_SecondNumGoalDot.transform.position;
        m_PanelSecondNumbers.transform.Find("Target").gameObject.SetActive(true);
        #endregion
        #region 操作符
        m_PanelOperator = Instantiate(m_OperatorPrefab);
        m_PanelOperator.name = "PanelOperator";
        m_PanelOperator.transform.parent = m_PanelGroup.transform;
        m_PanelOperator.transform.Find("Mul").gameObject.SetActive(true);
        m_PanelOperator.transform.localPosition = m_OperatorGoalDot.transform.position;
        m_PanelOperator.transform.Find("Mul/Target").gameObject.SetActive(true);
        #endregion
        #endregion
        #region 可移动数字
        #region 第一个数字
        m_MovePanelFristNumbers = Instantiate(m_NumbersIst[m_fristNumbers[m_currentTest]]);
        m_MovePanelFristNumbers.name = "MovePanelFristNumbers";
        m_MovePanelFristNumbers.transform.parent = m_PanelGroup.transform;
        m_MovePanelFristNumbers.transform.localPosition = m_FristNumGoalDot.transform.position;
        m_MovePanelFristNumbers.transform.Find("Rim").gameObject.SetActive(true);
        #endregion
        #region 第二个数字
        m_MovePanelSecondNumbers = Instantiate(m_NumbersIst[m_secondNumbers[m_currentTest]]);
        m_MovePanelSecondNumbers.name = "MovePanelSecondNumbers";
        m_MovePanelSecondNumbers.transform.parent = m_PanelGroup.transform;
        m_MovePanelSecondNumbers.transform.localPosition = m_SecondNumGoalDot.transform.position;
        m_MovePanelSecondNumbers.transform.Find("Rim").gameObject.SetActive(true);

        #endregion
        #region 操作符
        m_MovePanelOperator = Instantiate(m_OperatorPrefab);
        m_MovePanelOperator.name = "MovePanelOperator";
        m_MovePanelOperator.transform.parent = m_PanelGroup.transform;
        m_MovePanelOperator.transform.Find("Mul").gameObject.SetActive(true);
        m_MovePanelOperator.transform.localPosition = m_OperatorGoalDot.transform.position;
        m_MovePanelOperator.transform.Find("Mul/Rim").gameObject.SetActive(true);
        #endregion
        #endregion
    }

    /// <summary>
    /// Appends NumType + or × signs at OperatorPos under m_OperatorGroup, named "0", "1", and so
    /// on. The list is not cleared here, so ClearALLTarget must empty it between rounds. With
    /// IsArrange, the signs are spaced 1.4 apart around the start point.
    /// </summary>
    void InitOperator(GameObject OperatorPos, List<GameObject> SetIst, bool IsAdd, int NumType, bool IsArrange)
    {
        for (int i = 0; i < NumType; i++)
        {
            m_Operator = Instantiate(m_OperatorPrefab);
            m_Operator.transform.parent = m_OperatorGroup.transform;
            m_Operator.name = i.ToString();
            m_Operator.transform.localPosition = OperatorPos.transform.position;

            if (IsAdd)
            {
                m_Operator.transform.Find("Add").gameObject.SetActive(true);
            }
            else
            {
                m_Operator.transform.Find("Mul").gameObject.SetActive(true);
            }

            SetIst.Add(m_Operator);
        }

        if (IsArrange)
        {
            CentreArrangeTarget(SetIst, 1.4f, false, ArrangeType.CentreArrangeHorizontal);
        }
    }

    /// <summary>
    /// Appends Num empty operator boxes under m_OperatorGroup, named by index, and optionally
    /// centres them 1.4 apart. Level type 1 fills them with flown signs.
    /// </summary>
    void InitFillOperator(GameObject OperatorPos, List<GameObject> SetIst, int Num, bool IsArrange)
    {
        for (int i = 0; i < Num; i++)
        {
            m_FillOperatorTargetPanel = Instantiate(m_FillOperatorTargetPanelPrefab);
            m_FillOperatorTargetPanel.transform.parent = m_OperatorGroup.transform;
            m_FillOperatorTargetPanel.name = i.ToString();
            m_FillOperatorTargetPanel.transform.localPosition = OperatorPos.transform.position;
            SetIst.Add(m_FillOperatorTargetPanel);
        }

        if (IsArrange)
        {
            CentreArrangeTarget(SetIst, 1.4f, false, ArrangeType.CentreArrangeHorizontal);
        }
    }

    /// <summary>
    /// Appends Num copies of TargetObj at TargetPos's position under m_NumberTargetGroup.
    /// SelectProduceTarget passes the pressed button as TargetPos, so copies appear at that button.
    /// Every copy is named "NumberTarget", so these are never parsed as slot indices.
    /// </summary>
    void InitTarget(GameObject TargetObj,GameObject TargetPos, List<GameObject> SetIst, int Num, bool IsArrange)
    {
        for (int i = 0; i < Num; i++)
        {
            m_Numbers = Instantiate(TargetObj);
            m_Numbers.transform.parent = m_NumberTargetGroup.transform;
            m_Numbers.name = "NumberTarget";
            m_Numbers.transform.localPosition = TargetPos.transform.position;
            SetIst.Add(m_Numbers);
        }
        if (IsArrange)
        {
            CentreArrangeTarget(SetIst, 1.4f, false, ArrangeType.CentreArrangeHorizontal);
        }
    }

    /// <summary>
    /// Touchable slots show Rim and Text and get an OnMouseAction, so they raise MouseActions
    /// events. Non-touchable slots show only their Enter box. Names are the indices 0..Num-1, which
    /// the input code reads back with int.Parse.
    /// </summary>
    void InitFillTarget(GameObject TargetPos, List<GameObject> SetIst, int Num, bool IsTouch, bool IsArrange)
    {
        for (int i = 0; i < Num; i++)
        {
            m_FillNumberTargetPanel = Instantiate(m_FillNumberTargetPanelPrefab);
            m_FillNumberTargetPanel.transform.parent = m_NumberTargetGroup.transform;
            m_FillNumberTargetPanel.name = i.ToString();
            m_FillNumberTargetPanel.transform.localPosition = TargetPos.transform.position;
            if (IsTouch)
            {
                m_FillNumberTargetPanel.transform.Find("Rim").gameObject.SetActive(true);
                m_FillNumberTargetPanel.transform.Find("Text").gameObject.SetActive(true);
                m_FillNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(false);
                m_FillNumberTargetPanel.AddComponent<OnMouseAction>();
            }
            else
            {
                m_FillNumberTargetPanel.transform.Find("Rim").gameObject.SetActive(false);
                m_FillNumberTargetPanel.transform.Find("Text").gameObject.SetActive(false);
                m_FillNumberTargetPanel.transform.Find("Enter").gameObject.SetActive(true);
            }
            
            SetIst.Add(m_FillNumberTargetPanel);
        }
        if (IsArrange)
        {
            CentreArrangeTarget(SetIst, 1.4f, false, ArrangeType.CentreArrangeHorizontal);
        }
    }

    /// <summary>
    /// Makes the two choice buttons at the button dot and stacks the second three units below the
    /// first. Type 0 puts a factor on each button; type 1 puts + (value 0) or × (value 1). Each
    /// button and its child are named after the value, so later code reads the choice from the
    /// name. For example, factors 3 and 5 with order [1,0] give a "5" button above a "3" button.
    /// </summary>
    void InitSelectButton(int ButtonType)
    {
        for (int i = 0; i < 2; i++)
        {
            m_SelectButton = Instantiate(m_SelectButtonPrefab);
            m_SelectButton.transform.parent = m_SelectButtonGroup.transform;
            m_SelectButton.transform.localPosition = m_SelectButtonGoalDot.transform.position;
            m_SelectButton.AddComponent<OnMouseAction>();

            if (ButtonType == 0)
            {
                // Index 0 holds the first factor and index 1 the second, matching the 0/1 values
                // in m_btnTexts.
                m_SelectButtonNumIst.Add(m_fristNumbers[m_currentTest]);
                m_SelectButtonNumIst.Add(m_secondNumbers[m_currentTest]);
                
                m_SelectButton.name = m_SelectButtonNumIst[m_btnTexts[m_currentTest][i]].ToString();
                m_Numbers = Instantiate(m_NumbersIst[m_SelectButtonNumIst[m_btnTexts[m_currentTest][i]]]);
                m_Numbers.transform.parent = m_SelectButton.transform.Find("Target");
                m_Numbers.name = m_SelectButtonNumIst[m_btnTexts[m_currentTest][i]].ToString();
                m_Numbers.transform.localPosition = Vector3.zero;
                // The number shows its Target and Buttom sprites so it reads as a solid tile on
                // the button.
                m_Numbers.transform.Find("Target").gameObject.SetActive(true);
                m_Numbers.transform.Find("Buttom").gameObject.SetActive(true);
            }
            else if (ButtonType == 1)
            {
                // Index 0 means + and index 1 means ×.
                m_SelectButtonNumIst.Add(0);
                m_SelectButtonNumIst.Add(1);

                m_SelectButton.name = m_SelectButtonNumIst[m_btnTexts[m_currentTest][i]].ToString();
				
                m_Operator = Instantiate(m_OperatorPrefab);  
                m_Operator.transform.parent = m_SelectButton.transform.Find("Target");
                m_Operator.transform.localPosition = Vector3.zero;

                // The child object is named "Add" or "Mul", and GetClickDate copies that name into
                // m_SelectbuttonOperator.
                if (m_SelectButtonNumIst[m_btnTexts[m_currentTest][i]] == 0)
                {
                    m_Operator.name = "Add";
                    m_Operator.transform.Find("Add").gameObject.SetActive(true);
                    m_Operator.transform.Find("Add/Target").gameObject.SetActive(true);
                    m_Operator.transform.Find("Add/Buttom").gameObject.SetActive(true);
                }
                else if(m_SelectButtonNumIst[m_btnTexts[m_currentTest][i]] == 1)
                {
                    m_Operator.name = "Mul";
                    m_Operator.transform.Find("Mul").gameObject.SetActive(true);
                    m_Operator.transform.Find("Mul/Target").gameObject.SetActive(true);
                    m_Operator.transform.Find("Mul/Buttom").gameObject.SetActive(true);
                }
                
            }
            m_SelectButtonIst.Add(m_SelectButton);
        }
        // A y offset of -3 puts the second button three units under the first.
        ArrangeTarget(m_SelectButtonIst, 0f, -3f, ArrangeType.OneRowRandomNumVertical);
    }

    /// <summary>
    /// Leaves the first item in place and puts each later item at its predecessor's position plus
    /// the offset. For example, offset -3 on the y axis places three items at y, y-3 and y-6. Only
    /// the two OneRowRandomNum modes move anything, and an empty list only logs an error.
    /// </summary>
    void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                        }
                    }
                    break;
                case ArrangeType.OneRowRandomNumVertical:
                    {
                        for (int i = 1; i < Ist.Count; i++)
                        {
                            Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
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
    /// Spreads items that all start at the same point into a row centred on that point, Objdistance
    /// apart. Even counts shift the two middle items by half a step, so four items at spacing 1.4
    /// end at -2.1, -0.7, 0.7 and 2.1. Odd counts keep the middle item still, so three items end at
    /// -1.4, 0 and 1.4. With IsTween the move takes one second through iTween; otherwise it is
    /// immediate.
    /// </summary>
    void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    {
                        // A single item is already centred. An empty list reaches the error log at
                        // the end instead.
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        else if (Ist.Count % 2 == 0)
                        {
                            // Left half, walking outward from the centre: the first item moves
                            // half a step and each later one a further full step.
                            float temp = 0;
                            temp = Objdistance / 2;
                            for (int i = (Ist.Count / 2 - 1); i >= 0; i--)
                            {
                                if (i == (Ist.Count / 2 - 1))
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", (Ist[Ist.Count / 2 - 1].transform.position.x - temp), "time", 1, "easeType", iTween.EaseType.linear));
                                    }
                                    else
                                    {
                                        // The new x is computed from the world position but
                                        // written to localPosition. These match only while the
                                        // parent sits unrotated and unscaled at the origin, as the
                                        // InitGroup parents do.
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - temp, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    }
                                    temp = temp + Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", (Ist[i].transform.position.x - temp), "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - temp, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    temp = temp + Objdistance;
                                }

                            }
                            // Right half, mirrored: the item at Count/2 moves half a step right
                            // and each later one a further full step.
                            float temp2 = 0;
                            temp2 = Objdistance / 2;
                            for (int i = (Ist.Count / 2); i < Ist.Count; i++)
                            {
                                if (i == (Ist.Count / 2))
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", (Ist[Ist.Count / 2].transform.position.x + temp2), "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + temp2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                    }
                                    temp2 = temp2 + Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("x", (Ist[i].transform.position.x + temp2), "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + temp2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                    }
                                    temp2 = temp2 + Objdistance;
                                }
                            }
                        }
                        else
                        {
                            // With an odd count, index Count/2 is the centre and is skipped by
                            // both loops. Its neighbours shift by one, two and more full steps.
                            float temp = 0;
                            temp = Objdistance;
                            for (int i = (Ist.Count / 2 - 1); i >= 0; i--)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", (Ist[i].transform.position.x - temp), "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - temp, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                temp = temp + Objdistance;
                            }
                            float temp2 = 0;
                            temp2 = Objdistance;
                            for (int i = (Ist.Count / 2 + 1); i < Ist.Count; i++)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", (Ist[i].transform.position.x + temp2), "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + temp2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                temp2 = temp2 + Objdistance;
                            }
                        }
                    }
                    break;
                // Same rules as the horizontal case, applied to the y axis.
                case ArrangeType.CentreArrangeVertical:
                    {
                        if (Ist.Count == 1)
                        {
                            return;
                        }
                        else if (Ist.Count % 2 == 0)
                        {
                            float temp = 0;
                            temp = Objdistance / 2;
                            for (int i = (Ist.Count / 2 - 1); i >= 0; i--)
                            {
                                if (i == (Ist.Count / 2 - 1))
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", (Ist[Ist.Count / 2 - 1].transform.position.y - temp), "time", 1, "easeType", iTween.EaseType.linear));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - temp, Ist[Ist.Count / 2 - 1].transform.position.z);
                                    }
                                    temp = temp + Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", (Ist[i].transform.position.y - temp), "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - temp, Ist[i].transform.position.z);
                                    }
                                    temp = temp + Objdistance;
                                }
                            }
                            float temp2 = 0;
                            temp2 = Objdistance / 2;
                            for (int i = (Ist.Count / 2); i < Ist.Count; i++)
                            {
                                if (i == (Ist.Count / 2))
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", (Ist[Ist.Count / 2].transform.position.y + temp2), "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + temp2, Ist[Ist.Count / 2].transform.position.z);
                                    }
                                    temp2 = temp2 + Objdistance;
                                }
                                else
                                {
                                    if (IsTween)
                                    {
                                        iTween.MoveTo(Ist[i], iTween.Hash("y", (Ist[i].transform.position.y + temp2), "easeType", iTween.EaseType.linear, "time", 1));
                                    }
                                    else
                                    {
                                        Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + temp2, Ist[i].transform.position.z);
                                    }
                                    temp2 = temp2 + Objdistance;
                                }
                            }
                        }
                        else
                        {
                            float temp = 0;
                            temp = Objdistance;
                            for (int i = (Ist.Count / 2 - 1); i >= 0; i--)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", (Ist[i].transform.position.y - temp), "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - temp, Ist[i].transform.position.z);
                                }
                                temp = temp + Objdistance;
                            }
                            float temp2 = 0;
                            temp2 = Objdistance;
                            for (int i = (Ist.Count / 2 + 1); i < Ist.Count; i++)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", (Ist[i].transform.position.y + temp2), "easeType", iTween.EaseType.linear, "time", 1));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + temp2, Ist[i].transform.position.z);
                                }
                                temp2 = temp2 + Objdistance;
                            }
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
    /// Replaces last frame's lines with one segment from 1.1 above obj to 0.4 above each list item.
    /// Three copies give three segments fanning out from the same point, 0.05 thick.
    /// </summary>
    void SetLine(GameObject obj, List<GameObject> objList, float excursionObj, float excursionList)
    {
        ClearLine();
        for (int i = 0; i < objList.Count; i++)
        {
            m_linePos[0] = new Vector2(obj.transform.position.x, obj.transform.position.y + excursionObj);
            m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y + excursionList);
            m_line = new VectorLine("line", m_linePos, null, 0.05f, LineType.Discrete, Joins.Weld);
            // Drawing through this component's transform lets the points be given in world units.
            m_line.drawTransform = transform;
            m_line.color = new Color32(60, 120, 210, 255);
            m_line.Draw();
            m_listLines.Add(m_line);
        }

        // The canvas named VectorCanvas is switched to world space with sorting order 10, so the
        // lines sit among the sprites in scene coordinates. If that canvas is not found, this step
        // is skipped.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject vectorCanvasObject = GameObject.Find("VectorCanvas");
            vectorCanvasObject.GetComponent<Canvas>().renderMode = UnityEngine.RenderMode.WorldSpace;
            vectorCanvasObject.GetComponent<Canvas>().sortingLayerName = "Default";
            vectorCanvasObject.GetComponent<Canvas>().sortingOrder = 10;
        }

    }

    /// <summary>
    /// Removes the lines SetLine made and empties m_listLines, so the next SetLine starts from
    /// none.
    /// </summary>
    void ClearLine()
    {
        for (int i = 0; i < m_listLines.Count; i++)
        {
            VectorLine.Destroy(m_listLines);
        }
        m_listLines.Clear();
    }

    /// <summary>
    /// Rebuilds the current round with the same operands and hides the confirm button. It is
    /// ignored while an animation runs.
    /// </summary>
    void RedoCurrentTest()
    {
        if (m_duringAnimation == false)
        {
            m_currentTestIsCorrect = false;
            NewTest();
            ChangeiOSConfirmButton(false);
        }
    }

    #region Action关联事件

    /// <summary>
    /// Touch flow. Pressing a choice button highlights it (in level type 2 it also previews the
    /// number on the slots), and releasing it commits the choice. In level type 2, tapping a slot
    /// raises "enter", which previews how many slots are kept and shows the confirm button;
    /// pressing confirm commits that range.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                #region enter
                if (m_buttonName.transform.parent.name == "NumberTargetGroup" && m_IsSelectTargetCount)
                {
                    #region 如果是选择的是选择目标的数量时敲打“enter”事件
                    // Every slot and sign returns to the faint state first, so a new tap can
                    // shrink the range as well as grow it.
                    for (int i = 0; i < m_NumberTargetIst.Count; i++)
                    {
                        m_NumberTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
                        m_NumberTargetIst[i].transform.Find("Text").GetChild(m_SelectbuttonNumber).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
                        m_NumberTargetIst[i].transform.Find("Target").gameObject.SetActive(false);
                    }

                    for (int i = 0; i < m_OperatorTargetIst.Count; i++)
                    {
                        m_OperatorTargetIst[i].transform.Find("Add/Target").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
                        m_OperatorTargetIst[i].transform.Find("Add/Buttom").gameObject.SetActive(false);
                        m_OperatorTargetIst[i].transform.Find("Add/Idle").gameObject.SetActive(true);
                    }

                    // Slot names are their indices, so tapping slot 3 lights slots 0–3 and plus
                    // signs 0–2.
                    m_buttonClickNum = int.Parse(m_buttonName.name);

                    for (int i = 0; i <= m_buttonClickNum; i++)
                    {
                        m_NumberTargetIst[i].transform.Find("Rim").gameObject.SetActive(false);
                        m_NumberTargetIst[i].transform.Find("Text").GetChild(m_SelectbuttonNumber).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                        m_NumberTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
                    }

                    for (int i = 0; i < m_buttonClickNum; i++)
                    {
                        m_OperatorTargetIst[i].transform.Find("Add/Target").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                        m_OperatorTargetIst[i].transform.Find("Add/Buttom").gameObject.SetActive(true);
                        m_OperatorTargetIst[i].transform.Find("Add/Idle").gameObject.SetActive(false);
                    }
                    ChangeiOSConfirmButton(true);
                    #endregion
                }
                #endregion
                break;
            case "exit":
                #region exit
                // Leaving the held choice button before release cancels the press and clears the
                // digit preview.
                if(sender != p_iOSConfirmButton)
                {
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup"&&m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        if (m_LevelTypes[m_currentTest] == 2)
                        {
                            RefurbishNumPanel(-1);
                        }
                    }
                }
               
                #endregion
                break;
            case "down":
                #region down
                // The confirm button commits the last tapped slot. m_buttonName still points to
                // that slot because MouseActions never stores the confirm button there.
                if (sender == p_iOSConfirmButton)
                {
                    if (m_buttonName.transform.parent.name == "NumberTargetGroup" && m_IsSelectTargetCount)
                    {
                        #region 如果是选择的是选择目标的数量时敲打“down”事件
                        // Locks input before the animation chain starts, so nothing can be tapped
                        // during the flights.
                        m_duringAnimation = true;
                        HideUnnecessaryTarget();
                        MoveNumber();                        
                        #endregion
                    }
                    ChangeiOSConfirmButton(false);
                }
                else
                {
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        #region 如果是选择的是选择按钮时敲打“down”事件，High Light
                        // Marks the held button so the following "up" can tell a press and release
                        // on this button from a release that started elsewhere.
                        m_IsClickButton = m_buttonName;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        if (m_LevelTypes[m_currentTest] == 2)
                        {
                            // In level type 2 the digit preview appears as soon as the button is
                            // pressed.
                            m_SelectbuttonNumber = int.Parse(m_buttonName.transform.Find("Target").GetChild(0).name);
                            RefurbishNumPanel(m_SelectbuttonNumber);
                        }
                        #endregion
                    }
                }
                #endregion
                break;
            case "up":
                #region up
                {
                    if (sender != p_iOSConfirmButton)
                    {
                        if (m_buttonName.transform.parent.name == "SelectButtonGroup"&&m_IsClickButton!=null)
                        {
                            #region 如果是选择的是选择按钮时敲打“up”事件
                            // Locks input once the choice is committed.
                            m_duringAnimation = true;
                            m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                            if (m_LevelTypes[m_currentTest] == 0 || m_LevelTypes[m_currentTest] == 1)
                            {
                                // Level types 0 and 1 finish the choice here. GetClickDate then
                                // starts the flight of copies or signs into the slots.
                                HideSelectButtonUnnecessaryTarget();
                                GetClickDate();
                            }
                            else if (m_LevelTypes[m_currentTest] == 2)
                            {
                                // Level type 2 records the number and operator, leaves that digit
                                // showing on every slot, and removes the buttons. After 0.5 s
                                // ChangeSelectState unlocks input so the slot count can be picked.
                                m_SelectbuttonNumber = int.Parse(m_buttonName.transform.Find("Target").GetChild(0).name);
                                m_SelectbuttonOperator = "Add";
                                RefurbishNumPanel(m_SelectbuttonNumber);
                                HideSelectButtonUnnecessaryTarget();
                                Invoke("ChangeSelectState", 0.5f);
                            }
                            #endregion
                        }
                    }
                }

                #endregion
                break;
        }
    }

    /// <summary>
    /// Entry point for every pointer event. The order of the exits matters: input is dropped during
    /// animations, the base class runs next and may set p_blocked, redo is handled, and status-bar
    /// children stop before any game logic.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo is handled before the status-bar check below, so it still works if the redo button
        // is a child of the status bar.
        if(sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // The confirm button never replaces m_buttonName, so confirming acts on the object touched
        // before it.
        if(sender!=p_iOSConfirmButton)
        {
            m_buttonName = sender;
        }


        // Tablets use the press-and-release and confirm-button flow; other devices use the
        // hover-and-click flow below.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            switch (eventString)
            {
                case "enter":
                    #region enter
                    // Hovering a choice button highlights it. In level type 2 it also shows that
                    // number on every slot as a preview.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        if (m_LevelTypes[m_currentTest] == 2)
                        {
                            m_SelectbuttonNumber = int.Parse(m_buttonName.transform.Find("Target").GetChild(0).name);
                            RefurbishNumPanel(m_SelectbuttonNumber);
                        }

                    }
                    else if (m_buttonName.transform.parent.name == "NumberTargetGroup" && m_IsSelectTargetCount)
                    {
                        #region 如果是选择的是选择目标的数量时敲打“enter”事件

                        // Hovering slot k lights slots 0..k and plus signs 0..k-1. With k = 4,
                        // five slots and four signs show at full alpha.
                        m_buttonClickNum = int.Parse(m_buttonName.name);

                        for (int i = 0; i <= m_buttonClickNum; i++)
                        {
                            m_NumberTargetIst[i].transform.Find("Rim").gameObject.SetActive(false);
                            m_NumberTargetIst[i].transform.Find("Text").GetChild(m_SelectbuttonNumber).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                            m_NumberTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
                        }

                        for (int i = 0; i < m_buttonClickNum; i++)
                        {
                            m_OperatorTargetIst[i].transform.Find("Add/Target").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                            m_OperatorTargetIst[i].transform.Find("Add/Buttom").gameObject.SetActive(true);
                            m_OperatorTargetIst[i].transform.Find("Add/Idle").gameObject.SetActive(false);
                        }
                        #endregion
                    }
                    #endregion
                    break;
                case "exit":
                    #region “exit”事件
                    // Leaving a choice button removes its highlight and, in level type 2, clears
                    // the digit preview.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        if (m_LevelTypes[m_currentTest] == 2)
                        {
                            RefurbishNumPanel(-1);
                        }
                    }
                    else if (m_buttonName.transform.parent.name == "NumberTargetGroup" && m_IsSelectTargetCount)
                    {
                        #region 如果是选择的是选择目标的数量时敲打“exit”事件

                        // Leaving a slot returns the whole row to the faint state, ready for the
                        // next hover.
                        for (int i = 0; i < m_NumberTargetIst.Count; i++)
                        {
                            m_NumberTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
                            m_NumberTargetIst[i].transform.Find("Text").GetChild(m_SelectbuttonNumber).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
                            m_NumberTargetIst[i].transform.Find("Target").gameObject.SetActive(false);
                        }

                        for (int i = 0; i < m_OperatorTargetIst.Count; i++)
                        {
                            m_OperatorTargetIst[i].transform.Find("Add/Target").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
                            m_OperatorTargetIst[i].transform.Find("Add/Buttom").gameObject.SetActive(false);
                            m_OperatorTargetIst[i].transform.Find("Add/Idle").gameObject.SetActive(true);
                        }
                        #endregion
                    }
                    #endregion
                    break;
                case "down":
                    #region down
                    // On desktop a single click commits the choice, where a tablet needs a press
                    // and release on the same button.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        #region 如果是选择的是选择按钮时敲打“down”事件，High Light
                        m_duringAnimation = true;
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
                        if (m_LevelTypes[m_currentTest] == 0 || m_LevelTypes[m_currentTest] == 1)
                        {
                            HideSelectButtonUnnecessaryTarget();
                            GetClickDate();
                        }
                        else if (m_LevelTypes[m_currentTest] == 2)
                        {
                            m_SelectbuttonNumber = int.Parse(m_buttonName.transform.Find("Target").GetChild(0).name);
                            m_SelectbuttonOperator = "Add";
                            RefurbishNumPanel(m_SelectbuttonNumber);
                            HideSelectButtonUnnecessaryTarget();
                            Invoke("ChangeSelectState", 0.5f);
                        }
                        #endregion
                    }
                    else if (m_buttonName.transform.parent.name == "NumberTargetGroup" && m_IsSelectTargetCount)
                    {
                        #region 如果是选择的是选择目标的数量时敲打“down”事件
                        // Uses m_buttonClickNum from the last hover, so the click commits the
                        // range that was previewed.
                        for (int i = 0; i <= m_buttonClickNum; i++)
                        {
                            m_NumberTargetIst[i].transform.Find("Rim").gameObject.SetActive(false);
                            m_NumberTargetIst[i].transform.Find("Text").GetChild(m_SelectbuttonNumber).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                            m_NumberTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
                        }

                        m_duringAnimation = true;

                        for (int i = 0; i < m_buttonClickNum; i++)
                        {
                            m_OperatorTargetIst[i].transform.Find("Add/Target").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                            m_OperatorTargetIst[i].transform.Find("Add/Buttom").gameObject.SetActive(true);
                            m_OperatorTargetIst[i].transform.Find("Add/Idle").gameObject.SetActive(false);
                        }
                        m_duringAnimation = true;
                        HideUnnecessaryTarget();
                        MoveNumber();


                        #endregion
                    }
                    #endregion
                    break;
            }
        }
    }

    #endregion

    #region iTween功能部分

    /// <summary>
    /// Raises an item's Target and Buttom sorting orders by twice AscendNum so items in flight draw
    /// above the slots. Type 0 is a number tile and Type 1 an operator of the kind in
    /// m_SelectbuttonOperator. SelectProduceTarget passes 20 - i, so the first copy gets +40 and
    /// stays above later ones.
    /// </summary>
    void Set_Start_MoveTarget(GameObject Obj, int AscendNum, int Type)
    {
		if (Type == 0)
		{
            Obj.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder += AscendNum * 2;
            Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder += AscendNum * 2;    
		}
        else if(Type == 1)
        {
            if (m_SelectbuttonOperator == "Add")
            {
                Obj.transform.Find("Add/Target").GetComponent<SpriteRenderer>().sortingOrder += AscendNum * 2;
                Obj.transform.Find("Add/Buttom").GetComponent<SpriteRenderer>().sortingOrder += AscendNum * 2;
            }
            else if(m_SelectbuttonOperator == "Mul")
            {
                // For × the new orders are taken from the + child's current orders rather than
                // added to the × child's own.
                Obj.transform.Find("Mul/Target").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Add/Target").GetComponent<SpriteRenderer>().sortingOrder + AscendNum * 2;
                Obj.transform.Find("Mul/Buttom").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Add/Buttom").GetComponent<SpriteRenderer>().sortingOrder + AscendNum * 2;
            }
        }
    }

    /// <summary>
    /// Once items have landed, sets their orders back to fixed values: Target at 11 and Buttom at
    /// 10, plus AscendNum.
    /// </summary>
    void Set_End_MoveTarget(GameObject Obj, int AscendNum, int Type)
    {
        if (Type == 0)
        {
            Obj.transform.Find("Target").GetComponent<SpriteRenderer>().sortingOrder = 11 + AscendNum;
            Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder = 10 + AscendNum;
        }
        else if (Type == 1)
        {
            if (m_SelectbuttonOperator == "Add")
            {
                Obj.transform.Find("Add/Target").GetComponent<SpriteRenderer>().sortingOrder = 11 + AscendNum;
                Obj.transform.Find("Add/Buttom").GetComponent<SpriteRenderer>().sortingOrder = 10 + AscendNum;
                
            }
            else if (m_SelectbuttonOperator == "Mul")
            {
                Obj.transform.Find("Mul/Target").GetComponent<SpriteRenderer>().sortingOrder = 11 + AscendNum;
                Obj.transform.Find("Mul/Buttom").GetComponent<SpriteRenderer>().sortingOrder = 10 + AscendNum;
            }
        }
    }

    /// <summary>
    /// After 0.5 s, moves the first Num items into a row that starts at Target's x, steps DistanceX
    /// apart, and sits DistanceY above Target. Callers pass the shorter of the two counts. Example:
    /// Target at x = -3.6 with spacing 1.4 puts items at -3.6, -2.2 and -0.8.
    /// </summary>
    IEnumerator MoveTargetList(List<GameObject> Ist, GameObject Target, float DistanceX, float DistanceY ,int Num)
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Num; i++)
        {
            iTween.MoveTo(Ist[i], iTween.Hash("x", Target.transform.position.x + i * DistanceX, "y", Target.transform.position.y + DistanceY, "time", 1, "esaetype", iTween.EaseType.easeInBack));
        }
    }

    /// <summary>
    /// After 0.5 s, sends each item to the matching entry of targetIst, so targetIst must be at
    /// least as long as Ist. With Istogether false and the delay starting at 0, items leave at 0.2,
    /// 0.4 and 0.6 s. Only the last item's tween calls MoveNumber, so the next stage waits for the
    /// latest flight.
    /// </summary>
    IEnumerator MoveSelectTargetList(List<GameObject> Ist, List<GameObject> targetIst, bool Istogether)
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Ist.Count; i++)
        {
            if (Istogether)
            {
                m_delayMoveTime = 0.5f;
            }
            else
            {
                m_delayMoveTime = m_delayMoveTime + 0.2f;
            }

            if (i == Ist.Count - 1)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1f, "delay", m_delayMoveTime, "easetype", iTween.EaseType.easeInBack,
                             "oncomplete", "MoveNumber", "oncompletetarget", gameObject));
            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1f, "delay", m_delayMoveTime, "easetype", iTween.EaseType.easeInBack));
            }
            
        }
    }

    /// <summary>
    /// Commits a level-type-2 range. Slots 0..k and signs 0..k-1 become the answer in the selection
    /// lists, and the rest shrink to nothing in 0.5 s before Hide deactivates them. For example, k
    /// = 2 keeps three of nine slots and two of eight signs, and removes six of each.
    /// </summary>
    void HideUnnecessaryTarget()
    {
        for (int i = 0; i <= m_buttonClickNum; i++)
        {
            m_NumberTargetIst[i].transform.Find("Rim").gameObject.SetActive(false);
            m_NumberTargetIst[i].transform.Find("Text").GetChild(m_SelectbuttonNumber).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            m_NumberTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
            m_SelectTargetIst.Add(m_NumberTargetIst[i]);
        }

        for (int i = 0; i < m_buttonClickNum; i++)
        {
            m_OperatorTargetIst[i].transform.Find("Add/Target").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            m_OperatorTargetIst[i].transform.Find("Add/Buttom").gameObject.SetActive(true);
            m_OperatorTargetIst[i].transform.Find("Add/Idle").gameObject.SetActive(false);
            m_SelectOperatorIst.Add(m_OperatorTargetIst[i]);
        }

        for (int i = m_buttonClickNum + 1; i < m_NumberTargetIst.Count; i++)
        {
            iTween.ScaleTo(m_NumberTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_NumberTargetIst[i], "oncompletetarget", gameObject));
        }

        for (int i = m_buttonClickNum; i < m_OperatorTargetIst.Count; i++)
        {
            iTween.ScaleTo(m_OperatorTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_OperatorTargetIst[i], "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// Shrinks both choice buttons. The Idle tween's completion passes the whole button to Hide.
    /// </summary>
    void HideSelectButtonUnnecessaryTarget()
    {
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            iTween.ScaleTo(m_SelectButtonIst[i].transform.Find("Idle").gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_SelectButtonIst[i], "oncompletetarget", gameObject));
            iTween.ScaleTo(m_SelectButtonIst[i].transform.Find("Rim").gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack));
        }
    }

    /// <summary>
    /// Completion target for iTween callbacks, which pass the object through oncompleteparams.
    /// </summary>
    void Hide(GameObject Obj)
    {
        Obj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reads the choice from the name of the button's Target child. In level type 0 the name is the
    /// number; copies of it spawn at the button and fly into the slots after 0.6 s. In level type 1
    /// the number is the fixed fill number and the name gives "Add" or "Mul"; one sign fewer than
    /// the slot count spawns and flies into the operator boxes.
    /// </summary>
    void GetClickDate()
    {
		if (m_LevelTypes[m_currentTest] == 0)
        {
            m_SelectbuttonNumber = int.Parse(m_buttonName.transform.Find("Target").GetChild(0).name);
            m_SelectbuttonOperator = "Add";
            SelectProduceTarget(0);
            Invoke("MoveSelectProduceNumber", 0.6f);
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {   
            m_SelectbuttonNumber = m_CurrentProduceNumTarget;
            m_SelectbuttonOperator = m_buttonName.transform.Find("Target").GetChild(0).name;
            SelectProduceTarget(1);
            Invoke("MoveSelectProduceOperator", 0.6f);
        }
        else if (m_LevelTypes[m_currentTest] == 2)
        {
            m_SelectbuttonNumber = int.Parse(m_buttonName.transform.Find("Target").GetChild(0).name);
            m_SelectbuttonOperator = "Add";
        }
        
        // In level types 0 and 1 the whole row is the answer, so every slot and sign goes into the
        // selection lists.
        for (int i = 0; i < m_NumberTargetIst.Count; i++)
        {
            m_SelectTargetIst.Add(m_NumberTargetIst[i]);
        }

        for (int i = 0; i < m_OperatorTargetIst.Count; i++)
        {
            m_SelectOperatorIst.Add(m_OperatorTargetIst[i]);
        }
    }

    /// <summary>
    /// Called by Invoke 0.5 s after a level-type-2 number choice, once the buttons have shrunk. It
    /// enables slot picking and unlocks input.
    /// </summary>
    void ChangeSelectState()
    {
        m_IsSelectTargetCount = true;
        m_duringAnimation = false;
    }

    /// <summary>
    /// Type 0 spawns m_CurrentProduceNumCount copies of the chosen number. Type 1 spawns one fewer
    /// + or × sign than there are slots. Both appear unarranged at the pressed button, stacked by
    /// sorting order, until MoveSelectTargetList flies them out.
    /// </summary>
    void SelectProduceTarget(int Type)
    {
        if (Type == 0)
        {
            InitTarget(m_NumbersIst[m_SelectbuttonNumber], m_buttonName, m_SelectProduceTargetIst, m_CurrentProduceNumCount, false);
            for (int i = 0; i < m_SelectProduceTargetIst.Count; i++)
            {
                Set_Start_MoveTarget(m_SelectProduceTargetIst[i], 20 - i, m_LevelTypes[m_currentTest]);
                m_SelectProduceTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
                m_SelectProduceTargetIst[i].transform.Find("Buttom").gameObject.SetActive(true);
            }
            
        }
        else if(Type == 1)
        {
            if (m_SelectbuttonOperator == "Add")
            {
                InitOperator(m_buttonName, m_SelectProduceTargetIst, true, m_NumberTargetIst.Count -1 , false);
                for (int i = 0; i < m_SelectProduceTargetIst.Count; i++)
                {
                    Set_Start_MoveTarget(m_SelectProduceTargetIst[i], 20 - i, m_LevelTypes[m_currentTest]);
                    m_SelectProduceTargetIst[i].transform.Find("Add/Target").gameObject.SetActive(true);
                    m_SelectProduceTargetIst[i].transform.Find("Add/Buttom").gameObject.SetActive(true);
                }
            }
            else if (m_SelectbuttonOperator == "Mul")
            {
                InitOperator(m_buttonName, m_SelectProduceTargetIst, false, m_NumberTargetIst.Count - 1, false);
                for (int i = 0; i < m_SelectProduceTargetIst.Count; i++)
                {
                    Set_Start_MoveTarget(m_SelectProduceTargetIst[i], 20 - i, m_LevelTypes[m_currentTest]);
                    m_SelectProduceTargetIst[i].transform.Find("Mul/Target").gameObject.SetActive(true);
                    m_SelectProduceTargetIst[i].transform.Find("Mul/Buttom").gameObject.SetActive(true);
                }
            }
        }

    }

    /// <summary>
    /// Level type 0 sends the copies into the answer slots.
    /// </summary>
    void MoveSelectProduceNumber()
    {
        StartCoroutine(MoveSelectTargetList(m_SelectProduceTargetIst, m_NumberTargetIst, false));
    }

    /// <summary>
    /// Level type 1 sends the signs into the operator boxes.
    /// </summary>
    void MoveSelectProduceOperator()
    {
        StartCoroutine(MoveSelectTargetList(m_SelectProduceTargetIst, m_OperatorTargetIst, false));
    }

    /// <summary>
    /// Shows digit Int on every slot and hides the rest. A negative Int hides every digit, which
    /// clears the hover preview. Int indexes the Text children, so it must be below their count.
    /// </summary>
    void RefurbishNumPanel(int Int)
    {
        if (Int >= 0)
        {
            for (int i = 0; i < m_NumberTargetIst.Count; i++)
            {
                for (int j = 0; j < m_NumberTargetIst[i].transform.Find("Text").childCount; j++)
                {
                    m_NumberTargetIst[i].transform.Find("Text").GetChild(j).gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < m_NumberTargetIst.Count; i++)
            {
                m_NumberTargetIst[i].transform.Find("Text").GetChild(Int).gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < m_NumberTargetIst.Count; i++)
            {
                for (int j = 0; j < m_NumberTargetIst[i].transform.Find("Text").childCount; j++)
                {
                    m_NumberTargetIst[i].transform.Find("Text").GetChild(j).gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Runs once the flown items have landed, or at once after a level-type-2 range is committed.
    /// It resets the landed items' sorting orders, then flies the movable copy of the chosen factor
    /// to m_TextMoveGoalDot; that tween's completion calls MoveProduceNumber.
    /// </summary>
    void MoveNumber()
    {

		// Every entry of m_LevelTypes holds the same value, so index 0 gives the current level
		// type. Level type 2 flies nothing from a button and skips the reset.
		if (m_LevelTypes[0] == 0 || m_LevelTypes[0] == 1)
        {
            for (int i = 0; i < m_SelectProduceTargetIst.Count; i++)
            {
                Set_End_MoveTarget(m_SelectProduceTargetIst[i], 0, m_LevelTypes[m_currentTest]);
            }
        }

        // The chosen number is compared with the second factor first. For 3 × 5 with 5 chosen, the
        // movable 5 flies.
        if (m_SelectbuttonNumber == m_secondNumbers[m_currentTest])
        {
            iTween.MoveTo(m_MovePanelSecondNumbers, iTween.Hash("position", m_TextMoveGoalDot.transform.position, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack,
                              "oncomplete", "MoveProduceNumber", "oncompletetarget", gameObject));
        }
        else if(m_SelectbuttonNumber == m_fristNumbers[m_currentTest])
        {
            iTween.MoveTo(m_MovePanelFristNumbers, iTween.Hash("position", m_TextMoveGoalDot.transform.position, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack,
                             "oncomplete", "MoveProduceNumber", "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// Lifts the other factor and the × sign to 1.5 above the goal dot, 0.4 to either side, keeping
    /// their order on the panel. With the second factor chosen, the first factor goes left and ×
    /// right; otherwise × goes left and the second factor right. The right-hand tween's completion
    /// calls ProduceNumber.
    /// </summary>
    void MoveProduceNumber()
    {
        if (m_SelectbuttonNumber == m_secondNumbers[m_currentTest])
        {
            iTween.MoveTo(m_MovePanelFristNumbers, iTween.Hash("position", new Vector3(m_TextMoveGoalDot.transform.position.x - 0.4f, m_TextMoveGoalDot.transform.position.y + 1.5f, 0f), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
            iTween.MoveTo(m_MovePanelOperator, iTween.Hash("position", new Vector3(m_TextMoveGoalDot.transform.position.x + 0.4f, m_TextMoveGoalDot.transform.position.y + 1.5f, 0f), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, 
                                               "oncomplete", "ProduceNumber", "oncompletetarget", gameObject));
        }
        else if (m_SelectbuttonNumber == m_fristNumbers[m_currentTest])
        {
            iTween.MoveTo(m_MovePanelOperator, iTween.Hash("position", new Vector3(m_TextMoveGoalDot.transform.position.x - 0.4f, m_TextMoveGoalDot.transform.position.y + 1.5f, 0f), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
            iTween.MoveTo(m_MovePanelSecondNumbers, iTween.Hash("position", new Vector3(m_TextMoveGoalDot.transform.position.x + 0.4f, m_TextMoveGoalDot.transform.position.y + 1.5f, 0f), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack,
                                               "oncomplete", "ProduceNumber", "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// Expands the product. It makes as many copies of the chosen number as the other factor, so 3
    /// × 5 with 5 chosen gives three 5s, and hides the flown factor. It then starts the line
    /// drawing, spreads the copies over one second, and adds plus signs after 1.5 s.
    /// </summary>
    void ProduceNumber()
    {
        m_PanelOperator.transform.Find("Mul/Target").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
        m_PanelSecondNumbers.transform.Find("Target").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
        m_PanelFristNumbers.transform.Find("Target").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
        
        if (m_SelectbuttonNumber == m_secondNumbers[m_currentTest])
        {
            InitTarget(m_NumbersIst[m_SelectbuttonNumber], m_TextMoveGoalDot, m_ProduceNumberTargetIst, m_fristNumbers[m_currentTest], false);
            for (int i = 0; i < m_ProduceNumberTargetIst.Count; i++)
            {
                m_ProduceNumberTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
            }
            m_MovePanelSecondNumbers.SetActive(false);
        }
        else if(m_SelectbuttonNumber == m_fristNumbers[m_currentTest])
        {
            InitTarget(m_NumbersIst[m_SelectbuttonNumber], m_TextMoveGoalDot, m_ProduceNumberTargetIst, m_secondNumbers[m_currentTest], false);
            for (int i = 0; i < m_ProduceNumberTargetIst.Count; i++)
            {
                m_ProduceNumberTargetIst[i].transform.Find("Rim").gameObject.SetActive(true);
            }
            m_MovePanelFristNumbers.SetActive(false);
        }

        // The flag must be on while the copies spread so that Update keeps the fan of lines
        // attached to them.
        m_IsProduceLine = true;
        CentreArrangeTarget(m_ProduceNumberTargetIst, 1.4f, true, ArrangeType.CentreArrangeHorizontal);
        Invoke("ProduceAddOperator", 1.5f);
    }

    /// <summary>
    /// Adds one plus sign fewer than there are copies, centred at the goal dot without tweening, so
    /// three 5s get two signs. Alignment with the answer row follows 0.2 s later.
    /// </summary>
    void ProduceAddOperator()
    {
        if (m_SelectbuttonNumber == m_secondNumbers[m_currentTest])
        {
            InitOperator(m_TextMoveGoalDot, m_ProduceOperatorIst, true, m_fristNumbers[m_currentTest] - 1, true);
            for (int i = 0; i < m_ProduceOperatorIst.Count; i++)
            {
                m_ProduceOperatorIst[i].transform.Find("Add/Rim").gameObject.SetActive(true);
            }
        }
        else if (m_SelectbuttonNumber == m_fristNumbers[m_currentTest])
        {
            InitOperator(m_TextMoveGoalDot, m_ProduceOperatorIst, true, m_secondNumbers[m_currentTest] - 1, true);
            for (int i = 0; i < m_ProduceOperatorIst.Count; i++)
            {
                m_ProduceOperatorIst[i].transform.Find("Add/Rim").gameObject.SetActive(true);
            }
        }
        Invoke("MoveToRightPosition", 0.2f);
    }

    /// <summary>
    /// Stops the lines and hides the moving factors. After MoveTargetList's 0.5 s wait it lines the
    /// copies up one unit above the answer row, moving only as many as both rows share.
    /// JudgeIsRight follows 1.6 s later.
    /// </summary>
    void MoveToRightPosition()
    {
        m_IsProduceLine = false;
        ClearLine();
        m_MovePanelSecondNumbers.SetActive(false);
        m_MovePanelFristNumbers.SetActive(false);
        m_MovePanelOperator.SetActive(false);

        // When there are more copies than selected slots, only the first m_SelectTargetIst.Count
        // copies move; the surplus stays where it was.
        if (m_ProduceNumberTargetIst.Count > m_SelectTargetIst.Count)
        {
            if (m_SelectTargetIst.Count > 0)
            {
                StartCoroutine(MoveTargetList(m_ProduceNumberTargetIst, m_SelectTargetIst[0], 1.4f, 1f, m_SelectTargetIst.Count));
            }
            if (m_SelectOperatorIst.Count > 0)
            {
                StartCoroutine(MoveTargetList(m_ProduceOperatorIst, m_SelectOperatorIst[0], 1.4f, 1f, m_SelectOperatorIst.Count));
            }
        }
        else
        {
            if (m_SelectTargetIst.Count > 0)
            {
                StartCoroutine(MoveTargetList(m_ProduceNumberTargetIst, m_SelectTargetIst[0], 1.4f, 1f, m_ProduceNumberTargetIst.Count));
            }
            if (m_SelectOperatorIst.Count > 0)
            {
                StartCoroutine(MoveTargetList(m_ProduceOperatorIst, m_SelectOperatorIst[0], 1.4f, 1f, m_ProduceOperatorIst.Count));
            }
        }
        Invoke("JudgeIsRight", 1.6f);
    }

    /// <summary>
    /// With + chosen, the answer is correct only when the copies equal the selected slots, for
    /// example three 5s for three slots. The matched items then drop onto the slots, and after 2 s
    /// the unmatched part of the longer row falls. With × chosen the answer is always wrong, and
    /// the copies drop while the produced signs fall.
    /// </summary>
    void JudgeIsRight()
    {
        
        if(m_SelectbuttonOperator=="Add")
        {
            // For example, 3 × 5 with 3 chosen in level type 0 gives five 3s against three slots,
            // so this is false and two copies are surplus.
            m_currentTestIsCorrect = (m_ProduceNumberTargetIst.Count == m_SelectTargetIst.Count);

            if (m_ProduceNumberTargetIst.Count > m_SelectTargetIst.Count)
            {
                Debug.Log("1");
                if (m_SelectTargetIst.Count > 0)
                {
                    StartCoroutine(MoveTargetList(m_ProduceNumberTargetIst, m_SelectTargetIst[0], 1.4f, 0, m_SelectTargetIst.Count));
                }
                if (m_SelectOperatorIst.Count > 0)
                {
                    StartCoroutine(MoveTargetList(m_ProduceOperatorIst, m_SelectOperatorIst[0], 1.4f, 0, m_SelectOperatorIst.Count));
                }
                
                // Both timers fire together. The surplus copies and the signs beyond the selected
                // signs drop to the bottom line.
                Invoke("MoveProduceExcessTargetError", 2f);
                Invoke("MoveProduceExcessOperatorError", 2f);
            }
            else
            {
                Debug.Log("2");
                if (m_SelectTargetIst.Count > 0)
                {
                    StartCoroutine(MoveTargetList(m_ProduceNumberTargetIst, m_SelectTargetIst[0], 1.4f, 0, m_ProduceNumberTargetIst.Count));
                }
                if (m_SelectOperatorIst.Count > 0)
                {
                    StartCoroutine(MoveTargetList(m_ProduceOperatorIst, m_SelectOperatorIst[0], 1.4f, 0, m_ProduceOperatorIst.Count));
                }
                
                // When the selected row is longer, or both rows are equal, the unmatched slots and
                // signs drop. With equal counts nothing is left to move.
                Invoke("MoveSelectExcessTargetError", 2f);
                Invoke("MoveSelectExcessOperatorError", 2f);
            }
            // Runs 1.6 s later, before the 2 s surplus drops, so matched copies are hidden first.
            Invoke("InvokeOperatorRightVary", 1.6f);

        }
        else
        {
            m_currentTestIsCorrect = false;
            if (m_ProduceNumberTargetIst.Count > m_SelectTargetIst.Count)
            {
                Debug.Log("3");
                if (m_SelectTargetIst.Count > 0)
                {
                    StartCoroutine(MoveTargetList(m_ProduceNumberTargetIst, m_SelectTargetIst[0], 1.4f, 0, m_SelectTargetIst.Count));
                }
                Invoke("MoveProduceExcessTargetError", 2f);
                Invoke("MoveProduceExcessOperatorError", 2f);
                Invoke("MoveProduceOperatorError", 2f);
            }
            else
            {
                Debug.Log("4");
                if (m_SelectTargetIst.Count > 0)
                {
                    StartCoroutine(MoveTargetList(m_ProduceNumberTargetIst, m_SelectTargetIst[0], 1.4f, 0, m_ProduceNumberTargetIst.Count));
                }
                
                Invoke("MoveProduceOperatorError", 2f);
            }
            Invoke("InvokeOperatorErrorVary", 1.6f);
        }
        
    }

    /// <summary>
    /// Hides the copies and signs that landed on slots, leaving the slots showing the sum. The
    /// ground is raised 1 s later.
    /// </summary>
    void InvokeOperatorRightVary()
    {
        if (m_ProduceNumberTargetIst.Count > m_SelectTargetIst.Count)
        {
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                m_ProduceNumberTargetIst[i].SetActive(false);
            }

            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                m_ProduceOperatorIst[i].SetActive(false);
            }
            Invoke("InvokeFinish", 1f);
        }
        else
        {
            for (int i = 0; i < m_ProduceNumberTargetIst.Count; i++)
            {
                m_ProduceNumberTargetIst[i].SetActive(false);
            }
            for (int i = 0; i < m_ProduceOperatorIst.Count; i++)
            {
                m_ProduceOperatorIst[i].SetActive(false);
            }
            Invoke("InvokeFinish", 1f);
        }
    }

    /// <summary>
    /// After a wrong operator, hides the operator boxes and the signs flown from the button. Finish
    /// follows 0.5 s later.
    /// </summary>
    void InvokeOperatorErrorVary()
    {
        if (m_ProduceNumberTargetIst.Count > m_SelectTargetIst.Count)
        {

            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                m_OperatorTargetIst[i].SetActive(false);
                m_SelectProduceTargetIst[i].SetActive(false);
            }
            Invoke("InvokeFinish", 0.5f);
        }
        else
        {
            for (int i = 0; i < m_OperatorTargetIst.Count; i++)
            {
                m_OperatorTargetIst[i].SetActive(false);
                m_SelectProduceTargetIst[i].SetActive(false);
            }
            Invoke("InvokeFinish", 0.5f);
        }
    }
    void VaryNumState(List<GameObject> Ist, int Num)
    {
        for (int i = 0; i < Num; i++)
        {
            
        }
    }

    void VaryOperatorState(List<GameObject> Ist, int Num)
    {
        for (int i = 0; i < Num; i++)
        {
            
        }
    }

    void SelectExcessTargetError()
    {

        for (int i = m_ProduceNumberTargetIst.Count; i < m_SelectTargetIst.Count; i++)
        {
            m_SelectTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
            m_SelectTargetIst[i].transform.Find("Rim").gameObject.SetActive(false);
        }
        Invoke("MoveSelectExcessTargetError", 0.5f);
    }

    /// <summary>
    /// Drops each slot beyond the produced count to y = -6 plus the status bar's height plus half
    /// the slot's height, near the bottom edge. The move starts after 0.5 s and lasts one second.
    /// </summary>
    void MoveSelectExcessTargetError()
    {
        for (int i = m_ProduceNumberTargetIst.Count; i < m_SelectTargetIst.Count; i++)
        {
            iTween.MoveTo(m_SelectTargetIst[i], iTween.Hash("y", -6 + p_statusBar.GetComponent<SpriteRenderer>().bounds.size.y + m_SelectTargetIst[i].transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
        }
    }

    void SelectExcessOperatorError()
    {
        for (int i = m_ProduceOperatorIst.Count; i < m_SelectOperatorIst.Count; i++)
        {
            m_SelectOperatorIst[i].transform.Find("Add/Target").gameObject.SetActive(true);
            m_SelectOperatorIst[i].transform.Find("Add/Rim").gameObject.SetActive(false);
            m_SelectOperatorIst[i].transform.Find("Add/Target").GetComponent<SpriteRenderer>().color = Color.red;

        }
        Invoke("MoveSelectExcessOperatorError", 0.5f);
    }

    void MoveSelectExcessOperatorError()
    {
        for (int i = m_ProduceOperatorIst.Count; i < m_SelectOperatorIst.Count; i++)
        {
            iTween.MoveTo(m_SelectOperatorIst[i], iTween.Hash("y", -6 + p_statusBar.GetComponent<SpriteRenderer>().bounds.size.y + m_SelectTargetIst[i].transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
        }
    }

    void ProduceExcessTargetError()
    {
        for (int i = m_SelectTargetIst.Count; i < m_ProduceNumberTargetIst.Count; i++)
        {
            m_ProduceNumberTargetIst[i].transform.Find("Target").GetComponent<SpriteRenderer>().color = Color.red;
        }
        Invoke("MoveProduceExcessTargetError", 0.5f);
    }

    /// <summary>
    /// Drops each copy beyond the selected count to the same low line, measured with the copy's own
    /// half-height.
    /// </summary>
    void MoveProduceExcessTargetError()
    {
        for (int i = m_SelectTargetIst.Count; i < m_ProduceNumberTargetIst.Count; i++)
        {
            iTween.MoveTo(m_ProduceNumberTargetIst[i], iTween.Hash("y", -6 + p_statusBar.GetComponent<SpriteRenderer>().bounds.size.y + m_ProduceNumberTargetIst[i].transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
        }
    }

    void ProduceExcessOperatorError()
    {
        for (int i = m_SelectOperatorIst.Count; i < m_ProduceOperatorIst.Count; i++)
        {
            m_ProduceOperatorIst[i].transform.Find("Add/Target").GetComponent<SpriteRenderer>().color = Color.red;
        }
        Invoke("MoveProduceExcessOperatorError", 0.5f);
    }

    /// <summary>
    /// Drops the produced plus signs beyond the selected sign count, indexed the same way as the
    /// surplus copies.
    /// </summary>
    void MoveProduceExcessOperatorError()
    {
        for (int i = m_SelectOperatorIst.Count; i < m_ProduceOperatorIst.Count; i++)
        {
            iTween.MoveTo(m_ProduceOperatorIst[i], iTween.Hash("y", -6 + p_statusBar.GetComponent<SpriteRenderer>().bounds.size.y + m_ProduceNumberTargetIst[i].transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
        }
    }

    void ProduceOperatorError()
    {
        if (m_ProduceNumberTargetIst.Count > m_SelectTargetIst.Count)
        {
            for (int i = 0; i < m_SelectOperatorIst.Count; i++)
            {
                m_ProduceOperatorIst[i].transform.Find("Add/Target").GetComponent<SpriteRenderer>().color = Color.red;
            }
        }
        else
        {
            for (int i = 0; i < m_ProduceOperatorIst.Count; i++)
            {
                m_ProduceOperatorIst[i].transform.Find("Add/Target").GetComponent<SpriteRenderer>().color = Color.red;
            }
        }
        
        Invoke("MoveProduceOperatorError", 0.5f);
    }

    /// <summary>
    /// Drops produced signs after a wrong operator. With more copies than slots, only as many signs
    /// as there are selected signs are moved.
    /// </summary>
    void MoveProduceOperatorError()
    {
        if (m_ProduceNumberTargetIst.Count > m_SelectTargetIst.Count)
        {
            for (int i = 0; i < m_SelectOperatorIst.Count; i++)
            {
                iTween.MoveTo(m_ProduceOperatorIst[i], iTween.Hash("y", -6 + p_statusBar.GetComponent<SpriteRenderer>().bounds.size.y + m_ProduceNumberTargetIst[i].transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
            }
        }
        else
        {
            for (int i = 0; i < m_ProduceOperatorIst.Count; i++)
            {
                iTween.MoveTo(m_ProduceOperatorIst[i], iTween.Hash("y", -6 + p_statusBar.GetComponent<SpriteRenderer>().bounds.size.y + m_ProduceNumberTargetIst[i].transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
            }
        }
    }

    void ProduceTargetError()
    {
        if (m_ProduceNumberTargetIst.Count > m_SelectTargetIst.Count)
        {
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                m_ProduceNumberTargetIst[i].transform.Find("Target").GetComponent<SpriteRenderer>().color = Color.red;
            }
        }
        else
        {
            for (int i = 0; i < m_ProduceNumberTargetIst.Count; i++)
            {
                m_ProduceNumberTargetIst[i].transform.Find("Target").GetComponent<SpriteRenderer>().color = Color.red;
            }
        }
        

        Invoke("MoveProduceTargetError", 0.5f);
    }

    void MoveProduceTargetError()
    {
        if (m_ProduceNumberTargetIst.Count > m_SelectTargetIst.Count)
        {
            for (int i = 0; i < m_SelectTargetIst.Count; i++)
            {
                iTween.MoveTo(m_ProduceNumberTargetIst[i], iTween.Hash("y", -6 + p_statusBar.GetComponent<SpriteRenderer>().bounds.size.y + m_ProduceNumberTargetIst[i].transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
            }
        }
        else
        {
            for (int i = 0; i < m_ProduceNumberTargetIst.Count; i++)
            {
                iTween.MoveTo(m_ProduceNumberTargetIst[i], iTween.Hash("y", -6 + p_statusBar.GetComponent<SpriteRenderer>().bounds.size.y + m_ProduceNumberTargetIst[i].transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
            }
        }
        
    }

    /// <summary>
    /// Raises the ground after 0.4 s until its bottom edge is back at y = -6, as set in
    /// InitBackGround. Finish runs 1.5 s later.
    /// </summary>
    void InvokeFinish()
    {
        iTween.MoveTo(m_Ground, iTween.Hash("y", -6 + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.4f));
        Invoke("Finish", 1.5f);
    }

    /// <summary>
    /// Shows the player and reports the result. On success the round counter advances before the
    /// progress fraction is computed, so finishing the third round reports 3/7 ≈ 0.43. On failure
    /// m_currentTest is left unchanged and the beacon marks the mistake.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);
        #region 对勾对错
        if (m_currentTestIsCorrect)
        {
            m_currentTest = m_currentTest + 1;
            float testCount = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(testCount);
        }
        else
        {
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
        #endregion
    }

    /// <summary>
    /// Places the failure beacon. With × it goes to the x of the first produced sign. With + it
    /// goes 0.7, half the 1.4 spacing, left of the first unmatched item; for example, five copies
    /// against three slots put it just left of copy index 3.
    /// </summary>
    void FailedEffect()
    {
        if(m_SelectbuttonOperator == "Mul")
        {
            p_beaconMiddle.transform.position = new Vector3(m_ProduceOperatorIst[0].transform.position.x, 0f, 0f);
        }
        else if(m_SelectbuttonOperator == "Add")
        {
            if (m_ProduceNumberTargetIst.Count > m_SelectTargetIst.Count)
            {
                p_beaconMiddle.transform.position = new Vector3(m_ProduceNumberTargetIst[m_SelectTargetIst.Count].transform.position.x - 0.7f, m_ProduceNumberTargetIst[m_SelectTargetIst.Count].transform.position.y, m_ProduceNumberTargetIst[m_SelectTargetIst.Count].transform.position.z);
            }
            else
            {
                p_beaconMiddle.transform.position = new Vector3(m_SelectTargetIst[m_ProduceNumberTargetIst.Count].transform.position.x - 0.7f, m_SelectTargetIst[m_ProduceNumberTargetIst.Count].transform.position.y, m_SelectTargetIst[m_ProduceNumberTargetIst.Count].transform.position.z);
            }
        }
    }

    #endregion

    /// <summary>
    /// Destroys the round's parents, which takes their children with them, and empties every
    /// per-round list so the next BuildSectionUI appends from zero. m_Ground, m_FunctionGot and its
    /// dots are kept.
    /// </summary>
    void ClearALLTarget()
    {
        if (m_Panel != null)
        {
            Destroy(m_Panel);
        }
        if (m_BackgroundPaper != null)
        {
            Destroy(m_BackgroundPaper);
        }
        if (m_NumberTargetGroup != null)
        {
            Destroy(m_NumberTargetGroup);
        }
        if (m_OperatorGroup != null)
        {
            Destroy(m_OperatorGroup);
        }
        if (m_PanelGroup != null)
        {
            Destroy(m_PanelGroup);
        }
        if (m_SelectButtonGroup != null)
        {
            Destroy(m_SelectButtonGroup);
        }
        if (m_ProduceGroup != null)
        {
            Destroy(m_ProduceGroup);
        }

        m_NumberTargetIst.Clear();
        m_OperatorTargetIst.Clear();
        m_SelectTargetIst.Clear();
        m_SelectOperatorIst.Clear();
        m_ProduceNumberTargetIst.Clear();
        m_ProduceOperatorIst.Clear();
        m_SelectProduceTargetIst.Clear();
        m_SelectButtonIst.Clear();
        m_SelectButtonNumIst.Clear();

    }

    /// <summary>
    /// Resets every per-round field before rebuilding. m_duringAnimation must be cleared here or
    /// MouseActions would keep dropping input. m_currentTest is not touched; only Finish advances
    /// it.
    /// </summary>
    protected override void NewTest()
    {
        ClearALLTarget();
        m_duringAnimation = false;
        m_SelectbuttonNumber = 0;
        m_SelectbuttonOperator = string.Empty;
        m_IsProduceLine = false;
        m_buttonClickNum = 0;
        m_delayMoveTime = 0f;
        m_CurrentProduceNumCount = 0;
        m_CurrentProduceNumTarget = 0;
        m_IsSelectTargetCount = false;
        m_IsClickButton = null;
        BuildSectionUI();
    }
}
