/*
 * Runs a fraction addition and subtraction exercise made of seven tests. Each test shows two
 * coloured stacks of 1/d pieces for two mixed numbers. The player first picks a denominator card,
 * then an answer card whose number is how many pieces of that size make the result, and the pieces
 * then animate together while two floors rise to compare heights. Start loads the prefabs, patches
 * their fonts, builds the lasting scenery, draws the numbers for every test up front in
 * InitGameVariables, and lets BuildSectionUI build the objects for the test at m_currentTest.
 * Input comes through MouseActions, which sets m_duringAnimation and starts a chain of Invoke and
 * iTween oncomplete callbacks: card hiding, answer cards, piece moves, then Augend or Minudnd, and
 * finally JudgeResult, ShowFloor and Finish. NewTest destroys the per-test groups and rebuilds,
 * and only a correct answer advances m_currentTest.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Uses the p_ members it inherits from SectionManager (player, asset bundle, status bar, redo and
/// confirm buttons, beacon) and overrides its build, input and teardown steps for this exercise.
/// </summary>
public class AASFCrankPiesManager : SectionManager
{
    /// <summary>
    /// Layout modes shared by the arrange helpers. The four-argument ArrangeTarget and
    /// ArrangeFixedNumberTarget handle the OneRow values, the six-argument ArrangeTarget handles
    /// the MoreRow values, and CentreArrangeTarget handles the Centre values. A mode passed to a
    /// helper without a case for it leaves the items where they are.
    /// </summary>
    enum ArrangeType
    {
        OneRowRandomNumHorizontal,//横坐标一行随机堆放目标
        OneRowRandomNumVertical,//纵坐标一行随机堆放目标
        CentreArrangeHorizontal,//横坐标居中排列，只剩一个目标，包括单数或双数
        CentreArrangeVertical,//纵坐标居中排列，只剩一个目标，包括单数或双数
        MoreRowFixedNumHorizontal,//横坐标多行固定行数排列
        MoreRowFixedNumVertical//纵坐标多行固定行数排列
    }
    private int m_maxResult = 10;
    /// <summary>
    /// Number of tests in one round. It sizes every per-test array in InitGameVariables and is the
    /// divisor of the progress bar in Finish.
    /// </summary>
    private int m_maxTest = 7;

	//默认的文字字号
	private int m_TextFontSize = 80;

    // The two numbers defining the question at hand (ex. 3+2)
    private int m_CurrentNumber;
    /// <summary>
    /// Denominator picked from the cards, parsed from the card's name (2 to 5 on levels 0 and 1).
    /// ClickInitSelectNumerator builds the answer cards with this piece size, and JudgeResult
    /// multiplies the true result by it. m_CurrentNumber, above, holds the count taken from the
    /// answer card's name.
    /// </summary>
    private int m_CurrentDenominator;
    //首先定义两个数字
    private GameObject m_buttonName;

    private GameObject m_SelectClickButton;

    /// <summary>
    /// Tablet only: the denominator card currently held down, or null. The exit and up handlers
    /// compare against it, so a release commits only a card that was pressed and not left before
    /// release.
    /// </summary>
    private GameObject m_IsSelectButtonClick;

    // Reference to all objects on screen
    //创建变量
    private float m_MinuendMoveSpeed = 4f;
    /// <summary>
    /// Level read from GameController. Only levels 0 and 1 fill in test data in InitGameVariables,
    /// and level 3 skips the denominator cards in BuildSectionUI.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// Index from 0 to m_maxTest - 1 into every per-test array. Finish increments it after a
    /// correct answer, and NewTest rebuilds whatever test it points at.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Set by JudgeResult and read by Finish to choose between progress and the failure effect.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Input lock. While true, MouseActions returns at once, so hovers and presses during an
    /// animation chain are dropped instead of queued.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Base text step at font size 100. InitBackGround scales it by the font size into
    /// m_CurrentTextInterval.
    /// </summary>
    private float m_TextInterval = 0.55f;

    /// <summary>
    /// Width and height of the card sprite. The width offsets the marks and pieces inside each card
    /// and spaces the columns in the subtraction moves. The height places the guide rings above the
    /// stacks.
    /// </summary>
    private float m_targetBorderX;
    private float m_targetBorderY;
    /// <summary>
    /// Counts the two MoveEnd callbacks of a subtraction. ThreeMove resets it to 0, and JudgeResult
    /// is scheduled when it reaches 2.
    /// </summary>
    private int EndIvoke = 0;
    /// <summary>
    /// 0.44 at font size 80. A quarter of it is the slot width used to lay out a mixed-number
    /// label.
    /// </summary>
    private float m_CurrentTextInterval;
    /// <summary>
    /// Height of the first operand's stack. Augend computes it and AugendTwoMove reuses it as the
    /// resting height for the second stack.
    /// </summary>
    private float m_SecondTargetMoveHigh;

    /// <summary>
    /// Per test: 0 means addition and 1 subtraction, drawn at random for each test.
    /// </summary>
    private int[] m_LevelTypes;
    /// <summary>
    /// Per test: the first operand counted in pieces of size 1/denominator.
    /// </summary>
    private int[] FristRandom;
    /// <summary>
    /// Per test: the second operand in the same pieces. On levels 0 and 1 it is always smaller than
    /// FristRandom.
    /// </summary>
    private int[] SecondRandom;
    /// <summary>
    /// Per test: multiplier on the second operand's count in the subtraction moves, the floor
    /// height and the judgement. It is 1 on levels 0 and 1 and 0 otherwise.
    /// </summary>
    private int[] m_IsMultiple;
    /// <summary>
    /// Per test: how many denominator cards to build and, on the next line, the number of the first
    /// card. Together they give the cards 2, 3, 4 and 5 on levels 0 and 1.
    /// </summary>
    private int[] m_SelectButtonNum;
    private int[] m_SelectButtonStartIndex;
    /// <summary>
    /// Per test: the first operand as a mixed number, with integer·denominator + numerator ==
    /// FristRandom. These fields also size the stacks in InitFristTarget.
    /// </summary>
    private int[] m_DenominatorNumbers;
    private int[] m_NumeratorNumbers;
    private int[] m_IntegerTextNumbers;
    /// <summary>
    /// Per test: the second operand as a mixed number. Its denominator is copied from the first, so
    /// both stacks use the same piece prefab.
    /// </summary>
    private int[] m_SecondDenominatorNumbers;
    private int[] m_SecondNumeratorNumbers;
    private int[] m_SecondIntegerTextNumbers;
    /// <summary>
    /// Scratch value for the denominator redraw loop in InitGameVariables.
    /// </summary>
    private int m_TempDenominatorNumbers;
 
    /// <summary>
    /// Prefabs loaded once in LoadAssetBundle. The text prefabs are patched in InitAllfont before
    /// any copy is made.
    /// </summary>
    private GameObject m_GroundPrefab;
    private GameObject m_FunctionGotPrefab;
    /// <summary>
    /// Its children are the piece prefabs, copied into m_TargetTypeIst in child order by
    /// InitBackGround.
    /// </summary>
    private GameObject m_TargetPackagePrefab;
    private GameObject m_FloorPrefab;
    private GameObject m_FractionNumberPrefab;
    private GameObject m_TargetFramePrefab;
    private GameObject m_SelectButtonPrefab;
    private GameObject m_NumberPanelPrefab;
    private GameObject m_MovePosPrefab;
    private GameObject m_TextMeshPrefab;

    /// <summary>
    /// Lasting scenery built once in InitBackGround. The goal dots are children of m_FunctionGot.
    /// </summary>
    private GameObject m_Ground;
    private GameObject m_FunctionGot;
    /// <summary>
    /// Last piece built. InitTarget writes it through ref, and callers read its height after their
    /// loops, so each such loop must have built at least one piece.
    /// </summary>
    private GameObject m_Target;//目标
    private GameObject m_Floor;
    /// <summary>
    /// The two floor halves that rise in ShowFloor: Left under the operands and Right under the
    /// chosen pieces.
    /// </summary>
    private GameObject m_FloorLeft;
    private GameObject m_FloorRight;
    private GameObject m_FractionNumber;
    private GameObject m_SecondFractionNumber;
    private GameObject m_SignText;//符号
    /// <summary>
    /// Parts of the label most recently built by InitFraction. InitFractionTextComposing reads them
    /// to place the integer, the line and the two numbers.
    /// </summary>
    private GameObject m_FractionNumber_IntegerText;//整数
    private GameObject m_FractionNumber_Fraction;//分数
    private GameObject m_FractionNumber_Line;//横线
    private GameObject m_FractionNumber_NumeratorText;//分子
    private GameObject m_FractionNumber_DenominatorText;//分母
    private GameObject m_TargetFrame;
    /// <summary>
    /// Last card built by InitSelectButton. It is written through ref, then named and parented by
    /// the caller.
    /// </summary>
    private GameObject m_SelectButton;
    /// <summary>
    /// The MarkSide child of the card being built. Its first d children are used as the d division
    /// marks.
    /// </summary>
    private GameObject m_SelectButtonSide;
    private GameObject m_MovePos;
    /// <summary>
    /// Faded guide rings over the first and second stacks. They are built only when that operand
    /// has a fractional part, so Augend and Minudnd check them before hiding.
    /// </summary>
    private GameObject m_FristSelectTarget;
    private GameObject m_SecondSelectTarget;
    /// <summary>
    /// Parents for per-test objects. ClearALLTarget destroys these groups, which removes their
    /// children with them.
    /// </summary>
    private GameObject m_SelectButtonGroup;
    private GameObject m_SelectTargetGroup;
    private GameObject m_TargetGroup;
    private GameObject m_MovePosGroup;
    private GameObject m_NumberGroup;
    /// <summary>
    /// Last landing slot built by InitTargetPos.
    /// </summary>
    private GameObject m_TargetPos;//目标碰撞
    /// <summary>
    /// Carrier for the second stack during addition. InitGroup places it at the second goal dot
    /// before any piece is added.
    /// </summary>
    private GameObject m_AugendMoveGroup;
    //设立小圆点
    private GameObject m_SelectButtonGoalDot;
    /// <summary>
    /// Fixed anchors found under m_FunctionGot on test 0 and moved to their set positions on every
    /// build by InitPritAndAllDot.
    /// </summary>
    private GameObject m_InitSelectTargetGoalDot;
    private GameObject m_SelectTargetMoveGoalDot;
    private GameObject m_FristTargetGoalDot;
    private GameObject m_FristTargetTextGoalDot;
    private GameObject m_SecondTargetGoalDot;
    private GameObject m_SecondTargetTextGoalDot;
    private GameObject m_SignTextGoalDot;
    private GameObject m_AugTargetGoalDot;
    private GameObject m_MinuTargetGoalDot;

    // Color Selection Zone
    private Color32 m_BlackInitialColor = new Color32(51, 51, 51, 255);
    /// <summary>
    /// Mark colour of a highlighted denominator card.
    /// </summary>
    private Color32 m_LineColor = new Color32(60, 120, 210, 255);
    /// <summary>
    /// Highlight for a hovered or pressed card and for the chosen pieces.
    /// HideUnnecessarySelectTarget also tints the answer frame with it once a choice is made.
    /// </summary>
    private Color32 m_SelectButtonColor = new Color32(255, 220, 107, 255);
    /// <summary>
    /// Colour of the first operand, and of the second operand when it is added.
    /// </summary>
    private Color32 m_TargetColor = new Color32(91, 233, 97, 255);
    /// <summary>
    /// Colour of the second operand when it is subtracted.
    /// </summary>
    private Color32 m_MinuTargetColor = new Color32(255, 107, 107, 255);

    /// <summary>
    /// Filled once in InitBackGround from the package's children and never cleared, so it lasts
    /// through every NewTest.
    /// </summary>
    private List<GameObject> m_TargetTypeIst = new List<GameObject>();
    /// <summary>
    /// Scratch list holding one card's active marks. InitSelectButton clears and refills it for
    /// each card or ring.
    /// </summary>
    private List<GameObject> m_SelectButtonSideIst = new List<GameObject>();
    /// <summary>
    /// The denominator cards in creation order. After centring they run from 2 on the left to 5 on
    /// the right.
    /// </summary>
    private List<GameObject> m_SelectButtonIst = new List<GameObject>();
    /// <summary>
    /// Answer cards in reading order: entry n-1 is the card named n. That is why hovering card n
    /// lights entries 0 to n-1.
    /// </summary>
    private List<GameObject> m_InitSelectButtonTargetIst = new List<GameObject>();
    /// <summary>
    /// Chosen pieces after HideUnnecessarySelectTarget detaches them from their cards. Entry 0 is
    /// the bottom-left piece of the grid.
    /// </summary>
    private List<GameObject> m_InitSelectTargetIst = new List<GameObject>();
    /// <summary>
    /// First operand's fraction pieces from the bottom up. Subtraction pairs its lowest entries
    /// with the second stack.
    /// </summary>
    private List<GameObject> m_TargetIst = new List<GameObject>();
    /// <summary>
    /// Second operand's fraction pieces from the bottom up, in the same piece size as the first.
    /// </summary>
    private List<GameObject> m_SecondTargetIst = new List<GameObject>();
    /// <summary>
    /// Landing slots for the chosen pieces, one per piece, stacked at the answer frame.
    /// </summary>
    private List<GameObject> m_TargetPosIst = new List<GameObject>();
    /// <summary>
    /// Whole pieces of the first operand. They are drawn over the fraction stack and fade out
    /// during subtraction.
    /// </summary>
    private List<GameObject> m_FristIntegerTargetIst = new List<GameObject>();
    /// <summary>
    /// Whole pieces of the second operand. They travel with its fraction pieces in both animations.
    /// </summary>
    private List<GameObject> m_SecondIntegerTargetIst = new List<GameObject>();
    private GameObject m_BackGroundPrefab;
    /// <summary>
    /// The scene's existing Background object, found by name, and the optional overlay created
    /// under it.
    /// </summary>
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;

    void Start()
    {
        // LoadAssetBundle must come before InitAllfont, because the font changes are applied to
        // the loaded prefabs. m_currentTest is 0 before BuildSectionUI, so InitPritAndAllDot looks
        // up the goal dots.
        BuildCommonUI();
        m_currentTest = 0;//分子计算实验为0
        LoadAssetBundle();
        InitAllfont();
        InitBackGround();
        // Draws the numbers for every test at once. A redo or a later test reuses them, so a
        // retried test shows the same question.
        InitGameVariables();
        // Needs m_Ground and m_FunctionGot from InitBackGround and the arrays from
        // InitGameVariables, so it runs last.
        BuildSectionUI();
    }

    void Update()
    {
    }

    /// <summary>
    /// Loads each prefab by its asset name from the bundle held by the base class. A name missing
    /// from the bundle leaves its field null.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("AASFCrankPiesManagerGround");
        m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("AASFCrankPiesManagerFunctionGot");
        m_TargetPackagePrefab = p_assetBundle.LoadAsset<GameObject>("AASFCrankPiesManagerTargetPackage");
        m_FloorPrefab = p_assetBundle.LoadAsset<GameObject>("AASFCrankPiesManagerFloor");
        m_FractionNumberPrefab = p_assetBundle.LoadAsset<GameObject>("AASFCrankPiesManagerFractionNumber");
        m_TargetFramePrefab = p_assetBundle.LoadAsset<GameObject>("AASFCrankPiesManagerTargetFrame");
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("AASFCrankPiesManagerSelectButton");
        m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("AASFCrankPiesManagerNumberPanel");
        m_MovePosPrefab = p_assetBundle.LoadAsset<GameObject>("AASFCrankPiesManagerMovePos");
        m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("AASFCrankPiesManagerTextMesh");
        // Only this prefab's sprites are read, in ChangeBackGround. The prefab itself is never
        // instantiated.
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_051805");//背景
    }

	//初始化所有字体
	private void InitAllfont()
	{
		//替换资源包内的文本里面的字体
		m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		// TextMesh renders through the MeshRenderer's material, so that material is switched to
		// the font's material along with the font.
		m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_TextMeshPrefab.GetComponent<TextMesh>().fontSize = m_TextFontSize;


		// The changes land on the prefab assets, so every label instantiated later, in any test,
		// picks up the font and size without further work.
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

    /// <summary>
    /// The top overlay draws at sorting order 90, above the game objects, with its top edge at y =
    /// 6.
    /// </summary>
    private void ChangeBackGround(GameObject BG)
    {
        float interval = 6;
        // Needs a scene object named Background with a SpriteRenderer. Only its sprite and sorting
        // order are replaced.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        // The overlay is optional. Without a Top child only the main sprite changes.
        if (BG.transform.Find("Top") != null)
        {
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // The sprite is assigned before this line, so bounds.extents.y is half the overlay's
            // own height when it is placed.
            m_BackGroundTop.transform.localPosition = new Vector3(0f, interval - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0f);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }
    }

    private void InitBackGround()
    {
        float interval = 6;
        ChangeBackGround(m_BackGroundPrefab);
        // Text spacing scales with font size: 0.55 · 80 / 100 = 0.44.
        m_CurrentTextInterval = m_TextInterval * (float)m_TextFontSize / 100;
        // Runs once at start, so the piece list is not rebuilt for each test.
        foreach (Transform child in m_TargetPackagePrefab.transform)
        {
            m_TargetTypeIst.Add(child.gameObject);
        }
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "GreenGround";
        m_Ground.transform.localScale = new Vector3(1f, 1f, 1f);
        // Places the ground so its bottom edge is at y = -6.
        m_Ground.transform.position = new Vector3(0f, -interval + m_Ground.GetComponent<Renderer>().bounds.extents.y, 0f);
        // The goal dots that InitPritAndAllDot looks up live under this object.
        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        m_FunctionGot.transform.position = Vector3.zero;

        // Card width and height come from the prefab and are used as the card and ring spacing
        // throughout.
        m_targetBorderX = m_SelectButtonPrefab.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().bounds.size.x;
        m_targetBorderY = m_SelectButtonPrefab.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().bounds.size.y;
    }

    /// <summary>
    /// Draws the question for every test: its kind, a denominator, both operands in pieces, and
    /// their mixed-number forms. The draws keep each denominator different from the previous test's
    /// and the second operand below the first.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;//获取当前的等级，等级没有从0开始
        m_LevelTypes = new int[m_maxTest];
        FristRandom = new int[m_maxTest];
        SecondRandom = new int[m_maxTest];
        m_IsMultiple = new int[m_maxTest];
        m_SelectButtonNum = new int[m_maxTest];
        m_SelectButtonStartIndex = new int[m_maxTest];
        m_DenominatorNumbers = new int[m_maxTest];
        m_NumeratorNumbers = new int[m_maxTest];
        m_IntegerTextNumbers = new int[m_maxTest];
        m_SecondDenominatorNumbers = new int[m_maxTest];
        m_SecondNumeratorNumbers = new int[m_maxTest];
        m_SecondIntegerTextNumbers = new int[m_maxTest];
        // Ischoice ends the denominator redraw and Ischoice1 ends the second-operand redraw. Both
        // are reset for every test.
        bool Ischoice = false;
        bool Ischoice1 = false;
        int TempRandom = 0;
        for (int i = 0; i < m_maxTest; i++)
        {
            //等级1加、减  等级2乘，等级3除
            m_LevelTypes[i] = UnityEngine.Random.Range(0, 2);

            // m_IsMultiple is set only for levels 0 and 1. Elsewhere it stays 0, and the draws
            // guarded by it below are skipped.
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                m_IsMultiple[i] = 1;
            }

            //带有分子和分母的挂卡数量选择范围
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                m_SelectButtonNum[i] = 4;
                m_SelectButtonStartIndex[i] = 2;
            }
            else
            {
                // Only levels 0 and 1 are set up here. Other levels log an error and leave the
                // card count and start at 0.
                Debug.LogError("超出当前游戏设定挂卡");
            }
            Ischoice = false;
            Ischoice1 = false;
            // Redraws until this test's denominator differs from the previous test's, so two tests
            // in a row never share one. The range 2..5 always offers other values, so the loop
            // ends.
            while (Ischoice == false)
            {
                if (m_IsMultiple[i] == 1)
                {
                    // Range's upper bound is exclusive, so start 2 and count 4 give denominators 2
                    // to 5. This matches the card numbers built by InitAllSelectButton.
                    m_TempDenominatorNumbers = UnityEngine.Random.Range(m_SelectButtonStartIndex[i], m_SelectButtonStartIndex[i] + m_SelectButtonNum[i]);
                }
                if (i == 0)
                {
                    m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
                    Ischoice = true;
                }
                else
                {
                    if (m_TempDenominatorNumbers != m_DenominatorNumbers[i - 1])
                    {
                        m_DenominatorNumbers[i] = m_TempDenominatorNumbers;
                        Ischoice = true;
                    }
                }
            }

            if (m_IsMultiple[i] == 1)
            {
                // FristRandom is the first operand counted in pieces of size 1/denominator.
                // Range's upper bound is exclusive, so it lies in 2..3d-1 and stays below three
                // wholes. Example: d = 4 gives 2..11.
                FristRandom[i] = UnityEngine.Random.Range(2, m_DenominatorNumbers[i] * 3);//限制在9/4之下
            }

            // Splits the piece count into a mixed number, so integer·d + numerator == FristRandom
            // always holds. Example: 9 with d = 4 gives 2 and 1/4.
            m_IntegerTextNumbers[i] = FristRandom[i] / m_DenominatorNumbers[i];//一步到位，避免重新赋值的意外
            m_NumeratorNumbers[i] = FristRandom[i] % m_DenominatorNumbers[i];

            // Retries until the second operand is strictly smaller than the first, so a
            // subtraction never goes to zero or below. FristRandom is at least 2, so a draw of 1
            // always succeeds and the loop ends.
            while (Ischoice1 == false)
            {
                if (m_IsMultiple[i] == 1)
                {
                    // The upper bound 4d - FristRandom keeps first + second below four wholes.
                    // That matches the d·4 answer cards built in InitSelectTarget. Example: d = 4,
                    // first 9 gives a second in 1..6.
                    TempRandom = UnityEngine.Random.Range(1, m_DenominatorNumbers[i] * 4 - FristRandom[i]);//限制不超过已有的目标加上挂卡目标大于9
                }
                // Example: d = 4 and first 2 draw from 1..13, and only a draw of 1 is kept, so
                // several passes may be needed. With first 9 every draw in 1..6 passes.
                if (TempRandom * m_IsMultiple[i] < FristRandom[i])//减、乘
                {
                    SecondRandom[i] = TempRandom;
                    Ischoice1 = true;
                }
                else if (FristRandom[i] == 1)//当加、减的数均为1则不执行
                {
                    Debug.Log("hahaha");
                    Ischoice1 = true;
                }
            }
            if (m_IsMultiple[i] == 1)
            {
                m_SecondDenominatorNumbers[i] = m_DenominatorNumbers[i];//相同
            }
            // The second operand is split the same way. Example: 6 with d = 4 gives 1 and 2/4.
            m_SecondIntegerTextNumbers[i] = SecondRandom[i] / m_SecondDenominatorNumbers[i];//一步到位，避免重新赋值的意外
            m_SecondNumeratorNumbers[i] = SecondRandom[i] % m_SecondDenominatorNumbers[i];
        }
    }

    /// <summary>
    /// The goal dots are found only when m_currentTest is 0. The fields keep those objects for
    /// later tests, and their positions are set again on every build.
    /// </summary>
    private void InitPritAndAllDot()
    {
        //获取固定点位
        if (m_currentTest == 0)
        {
            m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
            m_InitSelectTargetGoalDot = m_FunctionGot.transform.Find("InitSelectTargetGoalDot").gameObject;
            m_SelectTargetMoveGoalDot = m_FunctionGot.transform.Find("SelectTargetMoveGoalDot").gameObject;
            m_FristTargetGoalDot = m_FunctionGot.transform.Find("FristTargetGoalDot").gameObject;
            m_SecondTargetGoalDot = m_FunctionGot.transform.Find("SecondTargetGoalDot").gameObject;
            m_FristTargetTextGoalDot = m_FunctionGot.transform.Find("FristTargetTextGoalDot").gameObject;
            m_SignTextGoalDot = m_FunctionGot.transform.Find("SignTextGoalDot").gameObject;
            m_SecondTargetTextGoalDot = m_FunctionGot.transform.Find("SecondTargetTextGoalDot").gameObject;
        }
        // Denominator cards centre on the dot at (0, 1). The answer grid is centred on the dot at
        // (0, -0.2) and grows upward from it.
        m_SelectButtonGoalDot.transform.position = new Vector3(0f, 1f, 0f);
        m_InitSelectTargetGoalDot.transform.position = new Vector3(0f, -0.2f, 0f);
        // The goal dots sit on the top edge of the ground, so stacks and floors grow up from it.
        m_SelectTargetMoveGoalDot.transform.position = new Vector3(4f, m_Ground.GetComponent<Renderer>().bounds.max.y, 0f);
        m_FristTargetGoalDot.transform.position = new Vector3(-4f, m_Ground.GetComponent<Renderer>().bounds.max.y, 0f);
        m_SecondTargetGoalDot.transform.position = new Vector3(-1f, m_Ground.GetComponent<Renderer>().bounds.max.y, 0f);
        // The sign sits between the first stack at x = -4 and the second at x = -1, at y = -4.
        m_SignTextGoalDot.transform.position = new Vector3(-2.5f, -4f, 0f);
    }
    /// <summary>
    /// The dots must be placed before InitGroup, which puts m_AugendMoveGroup at the second goal
    /// dot.
    /// </summary>
    protected override void BuildSectionUI()
    {
        InitPlayer();
        InitPritAndAllDot();
        InitGroup();
        // Levels 0 to 2 start with the denominator cards. The answer grid is built later by
        // ClickInitSelectNumerator, once a card is picked.
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2)
        {
            InitAllSelectButton();
        }
        else if (m_currentLevel == 3)
        {
            // Level 3 skips the denominator cards and shows answer cards straight away, using the
            // test's own denominator.
            InitSelectTarget(m_DenominatorNumbers[m_currentTest]);//每次初始化重新建立挂卡目标
            //运动动画，先运动再消失避免卡顿,可以不用播放动画
            for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++)
            {
                if (i == m_InitSelectButtonTargetIst.Count - 1)
                {
                    iTween.ColorFrom(m_InitSelectButtonTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "AllowClick", "oncompletetarget", this.gameObject));
                }
                else
                {
                    iTween.ColorFrom(m_InitSelectButtonTargetIst[i], iTween.Hash("a", 0, "time", 0.5f));
                }
                // With time 0 the card face and marks are set to 30% alpha immediately, while the
                // card's fade-in runs over half a second.
                iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("ButtonTarget").gameObject, iTween.Hash("a", 0.3f, "time", 0f));
                iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("MarkSide").gameObject, iTween.Hash("a", 0.3f, "time", 0f));
            }
        }

        // Builds both stacks and their rings. The sign text is kept in m_SignText, because its
        // fade-out later starts the addition or subtraction.
        InitFristTarget();
        //加法索引为0，减法索引为1，获取随机到第二个目标的局部横坐标
        if (m_LevelTypes[m_currentTest] == 0)
        {
            InitSignText(ref m_SignText, m_SignTextGoalDot.transform.position, "+");//符号盒子
            InitSecondTarget(m_TargetColor);
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            InitSignText(ref m_SignText, m_SignTextGoalDot.transform.position, "-");//符号盒子
            InitSecondTarget(m_MinuTargetColor);
        }
        // The frame marks where the chosen pieces will land. The floor is built hidden and appears
        // only in ShowFloor.
        InitTargetFrame();
        InitFloor();
    }

    //初始化角色
    private void InitPlayer()
    {
        // The player stays hidden until Finish. It gets an upright collider of fixed size and is
        // drawn above the pieces.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1.0f, 2f);
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        p_player.SetActive(false);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
    }

    //空对象组名，方便清理和统一控制
    private void InitGroup()
    {
        //空对象组名
        m_SelectButtonGroup = new GameObject("SelectButtonGroup");
        //空对象组名
        m_SelectButtonGroup.transform.position = Vector3.zero;
        //空对象组名
        m_SelectTargetGroup = new GameObject("SelectTargetGroup");
        //空对象组名
        m_SelectTargetGroup.transform.position = Vector3.zero;
        //空对象组名
        m_TargetGroup = new GameObject("TargetGroup");
        //空对象组名
        m_TargetGroup.transform.position = Vector3.zero;
        //空对象组名
        m_MovePosGroup = new GameObject("MovePosGroup");
        //空对象组名
        m_MovePosGroup.transform.position = Vector3.zero;
        //空对象组名
        m_NumberGroup = new GameObject("NumberGroup");
        //空对象组名
        m_NumberGroup.transform.position = Vector3.zero;
        //空对象组名
        m_AugendMoveGroup = new GameObject("AugendMove");
        //空对象组名
        m_AugendMoveGroup.transform.position = m_SecondTargetGoalDot.transform.position;
    }

    //初始化挂卡
    private void InitAllSelectButton()
    {
        //产生挂卡数字
        for (int i = 0; i < m_SelectButtonNum[m_currentTest]; i++)
        {
            //挂卡数字创建
            InitSelectButton(ref m_SelectButton, m_SelectButtonStartIndex[m_currentTest] + i, m_SelectButtonGoalDot.transform.position);

            //挂卡数字命名
            m_SelectButton.name = "" + (m_SelectButtonStartIndex[m_currentTest] + i);

            //将挂卡数字设置为按钮和挂卡数字组的子对象
            m_SelectButton.transform.parent = m_SelectButtonGroup.transform;

            //在挂卡数字的挂卡对象中加入可控制脚本
            m_SelectButton.AddComponent<OnMouseAction>();

            //将挂卡存到列表中
            m_SelectButtonIst.Add(m_SelectButton);

        }
        //排列挂卡数字在waitpoint上，默认为间隔
        CentreArrangeTarget(m_SelectButtonIst, 2, false, ArrangeType.CentreArrangeHorizontal);
    }
    //初始化挂卡显示
    private void InitSelectButton(ref GameObject Obj, int Denominator, Vector3 Pos)
    {
        // The shared list is cleared first, so it holds only this card's marks when they are
        // arranged.
        m_SelectButtonSideIst.Clear();
        // The card is returned through Obj. Callers name, parent and add input handling to it
        // after the call.
        Obj = Instantiate(m_SelectButtonPrefab);
        //挂卡数字设置到wiatpoint上
        Obj.transform.position = Pos;
        //挂卡数字命名
        m_SelectButtonSide = Obj.transform.Find("MarkSide").gameObject;//获取刻度
        // Lowers the marks' parent by half the card width. The marks then stack upward from there.
        m_SelectButtonSide.transform.localPosition = new Vector3(0f, -m_targetBorderX / 2f, 0f);//将刻度的坐标移到
        // Turns on the first Denominator marks, so the prefab needs at least that many MarkSide
        // children. The marks are then spaced borderY / Denominator apart, four marks a quarter
        // card apart for d = 4.
        for (int i = 0; i < Denominator; i++)
        {
            m_SelectButtonSide.transform.GetChild(i).gameObject.SetActive(true);
            //把他们全部存到列表中
            m_SelectButtonSideIst.Add(m_SelectButtonSide.transform.GetChild(i).gameObject);
        }
        //通过GameObject的列表修改坐标，并设置为子对象，间隔为每个对象的尺寸
        ArrangeFixedNumberTarget(m_SelectButtonSideIst, m_targetBorderX, m_targetBorderY / Denominator, ArrangeType.OneRowRandomNumVertical, Denominator);
    }
    //初始化挂卡目标
    private void InitSelectTarget(int Denominator)
    {
        //初始化挂卡按钮的起始位置
        Vector3 Pos = new Vector3(m_InitSelectTargetGoalDot.transform.position.x - (Denominator - 1) / 2f * 1.5f, m_InitSelectTargetGoalDot.transform.position.y, 0);
        // Builds d·4 answer cards, named 1..d·4, enough to show any result under four wholes. Each
        // carries a piece of size 1/d, and they are arranged in rows of d.
        for (int i = 0; i < Denominator * 4; i++)
        {
            // Every card starts at Pos, the lower-left corner of a grid centred on the answer dot.
            // For d = 4 that is x = -2.25, so the four columns fall at -2.25, -0.75, 0.75 and
            // 2.25.
            InitSelectButton(ref m_SelectButton, Denominator, Pos);
            //挂卡数字命名
            m_SelectButton.name = "" + (i + 1);

            // Being a child of SelectTargetGroup is what MouseActions checks to tell answer cards
            // from denominator cards.
            m_SelectButton.transform.parent = m_SelectTargetGroup.transform;

            // Enlarges the hit box to the 1.5 spacing, so neighbouring cards tile without gaps for
            // hover and press.
            m_SelectButton.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
            m_SelectButton.GetComponent<BoxCollider2D>().offset = new Vector2(0.12f, 0.12f);


            //在挂卡数字的挂卡对象中加入可控制脚本
            m_SelectButton.AddComponent<OnMouseAction>();

            // The piece goes under the card's CurrentTarget child and is renamed Target. The hover
            // and selection code finds it by the path CurrentTarget/Target.
            InitTarget(ref m_Target, m_SelectButton.transform.Find("CurrentTarget").gameObject, Denominator);
            m_Target.transform.localPosition = new Vector3(0f, -m_targetBorderX / 2f, 0f);
            m_Target.name = "Target";

            // The arrangement below puts card n in row (n-1)/d and column (n-1)%d, with rows 1.5
            // apart going up. With d = 3, card 7 starts the third row.
            m_InitSelectButtonTargetIst.Add(m_SelectButton);
        }

        //挂卡目标应该填满每colPerRow个列中最多的
        ArrangeTarget(m_InitSelectButtonTargetIst, 1.5f, 1.5f, ArrangeType.MoreRowFixedNumHorizontal, m_InitSelectButtonTargetIst.Count, Denominator);//间距应该为自己的大小
    }
    //初始化目标
    private void InitTarget(ref GameObject Obj, GameObject Panent, int Denominator)
    {

        // The piece prefab is chosen by index, so the package's children must be ordered by
        // denominator. Index 1 is the whole piece used for integer parts.
        Obj = Instantiate(m_TargetTypeIst[Denominator]);
        // Top and Buttom parts are placed before the piece is parented.
        InitTargetSide(Obj);
        //成为子对象，方便统一控制
        Obj.transform.parent = Panent.transform;
    }

    //初始化目标单位
    private void InitTargetSide(GameObject Obj)
    {
        //子对象目标命名
        if (Obj.transform.Find("Top"))
        {
            // Sets the Top part one unit above the piece's origin and Buttom at it. A piece
            // without these parts is left as it is.
            Obj.transform.Find("Top").transform.localPosition = new Vector3(0f, 1f, 0f);
        }
        if (Obj.transform.Find("Buttom"))
        {
            Obj.transform.Find("Buttom").transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }
    //初始化分式
    private void InitFraction(ref GameObject Obj, GameObject Panent, Vector3 Pos, int Denominator, int Numerator, int Integer)//分式物体，分式组，相对组坐标，分母，分子，整数
    {

        // Builds one mixed-number label under Panent at local Pos and keeps its parts in the
        // m_FractionNumber_ fields. Each call overwrites those fields.
        Obj = Instantiate(m_FractionNumberPrefab);
        Obj.name = "FractionText";
        Obj.transform.parent = Panent.transform;
        Obj.transform.localPosition = Pos;
        m_FractionNumber_IntegerText = Obj.transform.Find("IntegerText").gameObject;
        m_FractionNumber_Fraction = Obj.transform.Find("Fraction").gameObject;
        m_FractionNumber_Line = m_FractionNumber_Fraction.transform.Find("Line").gameObject;
        m_FractionNumber_NumeratorText = m_FractionNumber_Fraction.transform.Find("NumeratorText").gameObject;
        m_FractionNumber_DenominatorText = m_FractionNumber_Fraction.transform.Find("DenominatorText").gameObject;
        // Zero parts show no text, so 3/4 shows no "0" and 2 0/4 shows only "2".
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

        // The denominator is always written, so a value with integer 0 and numerator 0 shows an
        // empty numerator over it.
        m_FractionNumber_DenominatorText.GetComponent<TextMesh>().text = Denominator.ToString();

        // Runs after the texts are set, because the layout depends on how many digits each part
        // has.
        InitFractionTextComposing(Denominator, Numerator, Integer);


    }

    //分式文本排版居中显示
    private void InitFractionTextComposing(int Denominator, int Numerator, int Integer)
    {
        // a counts slots of width ResultSpaceInterval. The integer moves a slots left and the
        // fraction a slots right, so the pair stays centred on the label's origin.
        int a = 0;//从左到右整体的占位
        // 0.44 / 2 / 2 = 0.11 at font size 80.
        float ResultSpaceInterval = m_CurrentTextInterval / 2f / 2f;//文本占据领域宽度一般为0.65f/2/2
        //分式文本排版
        if (Integer > 0)
        {
            if (Numerator > 0)
            {
				// A two-digit integer takes two slots and a single digit takes one.
				if (Integer > 9)
				{
					a = 2;
				}
				else
				{
					a = 1;
				}
                if (Denominator > 9 || Numerator > 9)
                {
					a += 2;
					// The fraction line spans one or two text widths, 4.4 or 8.8 in local scale at
					// font size 80.
					m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 2f * 10, 1, 1);
                }
                else
                {
                    a += 1;
                    m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 10, 1, 1);
                }
                // Numerator and denominator sit half a font height, 0.4, above and below the line.
                m_FractionNumber_NumeratorText.transform.localPosition = new Vector3(0f, m_TextFontSize / 100f / 2f, 0);
                m_FractionNumber_DenominatorText.transform.localPosition = new Vector3(0f, -m_TextFontSize / 100f / 2f, 0);
                // Example: 2 1/4 gives a = 2, so the integer sits at -0.22 and the fraction at
                // +0.22. 12 3/10 gives a = 4, so -0.44 and +0.44.
                m_FractionNumber_IntegerText.transform.localPosition = new Vector3(-ResultSpaceInterval * a, 0, 0);

                m_FractionNumber_Fraction.transform.localPosition = new Vector3(ResultSpaceInterval * a, 0, 0);//大小区域为0.3f/2
            }
            else
            {
                // With no fractional part the fraction is hidden and the integer alone is centred,
                // as for 3.
                m_FractionNumber_Fraction.SetActive(false);
                m_FractionNumber_IntegerText.transform.localPosition = Vector3.zero;//只有整数没有第一个数时候，或者整数与第一个数相等时候
            }
        }
        else
        {
            // With no integer part only the fraction shows, centred, and its line is sized by the
            // wider of the two digit counts.
            m_FractionNumber_IntegerText.SetActive(false);
            if (Denominator > 9 || Numerator > 9)
            {
                m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 2f * 10, 1, 1);
            }
            else
            {
                m_FractionNumber_Line.transform.localScale = new Vector3(m_CurrentTextInterval * 10, 1, 1);
            }
            m_FractionNumber_NumeratorText.transform.localPosition = new Vector3(0f, m_TextFontSize / 100f / 2f, 0);
            m_FractionNumber_DenominatorText.transform.localPosition = new Vector3(0f, -m_TextFontSize / 100f / 2f, 0);
            m_FractionNumber_Fraction.transform.localPosition = Vector3.zero;
        }
    }
    //目标框初始化
    private void InitTargetFrame()
    {
        // Stands where the chosen pieces will land, at x = 4 on the top edge of the ground.
        m_TargetFrame = Instantiate(m_TargetFramePrefab);
        m_TargetFrame.name = "TargetFrame";
        m_TargetFrame.transform.position = m_SelectTargetMoveGoalDot.transform.position;
    }

    //地板初始化
    private void InitFloor()
    {
        // Built hidden at the origin. ShowFloor moves its halves under the stacks and then shows
        // it.
        m_Floor = Instantiate(m_FloorPrefab);
        m_Floor.name = "Floor";
        m_Floor.transform.position = Vector3.zero;
        // Left and Right are found once here and then moved separately.
        m_FloorLeft = m_Floor.transform.Find("Left").gameObject;
        m_FloorRight = m_Floor.transform.Find("Right").gameObject;
        m_Floor.SetActive(false);
    }

    //符号初始化
    private void InitSignText(ref GameObject TextTarget, Vector3 TextPos, string TextNum)
    {
        // Parented under NumberGroup, so ClearALLTarget removes it with the group. TextPos is a
        // world position.
        TextTarget = Instantiate(m_TextMeshPrefab);
        TextTarget.name = "TextTarget";
        TextTarget.transform.parent = m_NumberGroup.transform;
        TextTarget.transform.position = TextPos;
        TextTarget.GetComponent<TextMesh>().text = TextNum.ToString();
    }

    //初始化移动挂卡的可碰撞目标
    private void InitTargetPos(List<GameObject> Ist, int Numbers, float SizeY, Vector3 Pos)
    {
        // Creates Numbers slots at Pos and stacks them upward by SizeY. MoveTargetList reads only
        // their positions.
        for (int i = 0; i < Numbers; i++)
        {
            m_TargetPos = Instantiate(m_MovePosPrefab);
            m_TargetPos.name = "TargetPos";
            //成为子对象，方便统一控制
            m_TargetPos.transform.parent = m_MovePosGroup.transform;
            m_TargetPos.transform.position = Pos;//相对坐标
            Ist.Add(m_TargetPos);
        }
        ArrangeTarget(Ist, 0, SizeY, ArrangeType.OneRowRandomNumVertical);
    }

    private void InitMoveDot(List<GameObject> Ist, int Number, Vector3 Pos)
    {
        // Like InitTargetPos, but with no arranging, so all the dots stay at Pos.
        for (int i = 0; i < Number; i++)
        {
            m_MovePos = Instantiate(m_MovePosPrefab);
            m_MovePos.name = "MoveDot";
            //成为子对象，方便统一控制
            m_MovePos.transform.parent = m_MovePosGroup.transform;
            m_MovePos.transform.position = Pos;//相对坐标
            Ist.Add(m_MovePos);
        }
    }

    //加数+提数目标初始化
    private void InitFristTarget()//在游戏开始之前存储随机数
    {
        Vector3 SelectTargetPos;
        // Whole pieces get their sorting order raised by 2, so they draw over the fraction pieces
        // in the same place.
        if (m_IntegerTextNumbers[m_currentTest] > 0)
        {
            // One whole piece, index 1 in m_TargetTypeIst, for each unit of the integer part.
            for (int i = 0; i < m_IntegerTextNumbers[m_currentTest]; i++)
            {
                InitTarget(ref m_Target, m_TargetGroup, 1);
                Set_Start_MoveTarget(m_Target, 2);
                m_Target.GetComponent<SpriteRenderer>().color = m_TargetColor;//随机数量的目标
                m_Target.transform.position = m_FristTargetGoalDot.transform.position;//固定点位
                m_Target.SetActive(true);
                m_FristIntegerTargetIst.Add(m_Target);
            }
            // m_Target here is the last whole piece. The loop ran at least once, because this
            // branch needs a positive integer part.
            ArrangeTarget(m_FristIntegerTargetIst, 0, m_Target.GetComponent<SpriteRenderer>().bounds.size.y, ArrangeType.OneRowRandomNumVertical);
        }
        // The piece count is integer·d + numerator, which equals FristRandom. Pieces start at the
        // first dot and are then stacked upward by their own height.
        for (int i = 0; i < m_IntegerTextNumbers[m_currentTest] * m_DenominatorNumbers[m_currentTest] + m_NumeratorNumbers[m_currentTest]; i++)//产生的目标数量,数量在每个等级中应该存储
        {
            // Example: 2 1/4 gives 2·4 + 1 = 9 quarter pieces, with the two whole pieces drawn
            // over the bottom eight.
            InitTarget(ref m_Target, m_TargetGroup, m_DenominatorNumbers[m_currentTest]);
            m_Target.GetComponent<SpriteRenderer>().color = m_TargetColor;//随机数量的目标
            m_Target.transform.position = m_FristTargetGoalDot.transform.position;//固定点位
            m_Target.SetActive(true);
            m_TargetIst.Add(m_Target);
        }
        // On levels 0 and 1 FristRandom is at least 2, so the loop built pieces and m_Target holds
        // the top one.
        ArrangeTarget(m_TargetIst, 0, m_Target.GetComponent<SpriteRenderer>().bounds.size.y, ArrangeType.OneRowRandomNumVertical);//间距应该为自己的大小

        // The faded guide ring appears only when there is a fractional part. It sits half a card
        // above the dot, or 1.5 card heights above the top whole piece.
        if (m_NumeratorNumbers[m_currentTest] > 0)
        {
            if (m_IntegerTextNumbers[m_currentTest] > 0)
            {
                // Uses the top whole piece, at index integer - 1, of the list that was just
                // arranged.
                SelectTargetPos = new Vector3(m_FristIntegerTargetIst[m_IntegerTextNumbers[m_currentTest] - 1].transform.position.x, m_FristIntegerTargetIst[m_IntegerTextNumbers[m_currentTest] - 1].transform.position.y + m_targetBorderY * 1.5f, 0);
            }
            else
            {
                SelectTargetPos = new Vector3(m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y + m_targetBorderY / 2f, 0);
            }
            // The ring is built by the same InitSelectButton as the cards, so it carries the
            // operand's d marks.
            InitSelectButton(ref m_FristSelectTarget, m_DenominatorNumbers[m_currentTest], SelectTargetPos);
            m_FristSelectTarget.transform.parent = m_TargetGroup.transform;
            // Fades the ring's whole hierarchy to 30% alpha over half a second.
            iTween.ColorTo(m_FristSelectTarget, iTween.Hash("a", 0.3f, "time", 0.5f));
            m_FristSelectTarget.SetActive(true);//该圆圈的显示在没有分母情况下不用加入
        }
    }
    private void InitSecondTarget(Color32 color)
    {
        Vector3 SelectTargetPos;
        // Same layout as the first stack, anchored at the second goal dot at x = -1.
        if (m_SecondIntegerTextNumbers[m_currentTest] > 0)
        {
            for (int i = 0; i < m_SecondIntegerTextNumbers[m_currentTest]; i++)
            {
                InitTarget(ref m_Target, m_TargetGroup, 1);
                Set_Start_MoveTarget(m_Target, 2);
                m_Target.GetComponent<SpriteRenderer>().color = color;//加目标绿色
                m_Target.transform.position = m_SecondTargetGoalDot.transform.position;//固定点位
                m_Target.SetActive(true);
                m_SecondIntegerTargetIst.Add(m_Target);
            }
            ArrangeTarget(m_SecondIntegerTargetIst, 0, m_Target.GetComponent<SpriteRenderer>().bounds.size.y, ArrangeType.OneRowRandomNumVertical);
        }

        // Mirrors InitFristTarget for the second operand, using the colour that marks addition or
        // subtraction.
        for (int i = 0; i < m_SecondIntegerTextNumbers[m_currentTest] * m_SecondDenominatorNumbers[m_currentTest] + m_SecondNumeratorNumbers[m_currentTest]; i++)//产生的目标数量
        {
            InitTarget(ref m_Target, m_TargetGroup, m_SecondDenominatorNumbers[m_currentTest]);
            m_Target.GetComponent<SpriteRenderer>().color = color;//加目标绿色
            m_Target.transform.position = m_SecondTargetGoalDot.transform.position;//固定点位
            m_Target.SetActive(true);
            m_SecondTargetIst.Add(m_Target);
        }
        // On levels 0 and 1 SecondRandom is at least 1, so this list is not empty and m_Target is
        // set.
        ArrangeTarget(m_SecondTargetIst, 0, m_Target.GetComponent<SpriteRenderer>().bounds.size.y, ArrangeType.OneRowRandomNumVertical);//间距应该为自己的大小

        if (m_SecondNumeratorNumbers[m_currentTest] > 0)
        {
            if (m_SecondIntegerTextNumbers[m_currentTest] > 0)
            {
                SelectTargetPos = new Vector3(m_SecondIntegerTargetIst[m_SecondIntegerTextNumbers[m_currentTest] - 1].transform.position.x, m_SecondIntegerTargetIst[m_SecondIntegerTextNumbers[m_currentTest] - 1].transform.position.y + m_targetBorderY * 1.5f, 0);//在计算整数位置上再往上加一个
            }
            else
            {
                SelectTargetPos = new Vector3(m_SecondTargetGoalDot.transform.position.x, m_SecondTargetGoalDot.transform.position.y + m_targetBorderY / 2f, 0);
            }
            InitSelectButton(ref m_SecondSelectTarget, m_SecondDenominatorNumbers[m_currentTest], SelectTargetPos);
            m_SecondSelectTarget.transform.parent = m_TargetGroup.transform;
            iTween.ColorTo(m_SecondSelectTarget, iTween.Hash("a", 0.3f, "time", 0.5f));
            m_SecondSelectTarget.SetActive(true);
        }
    }

    //排序目标固定数
    private void ArrangeFixedNumberTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int FixedNum)
    {
        //如果目标大于0才可以
        if (Ist.Count > 0)
        {
            // Chains the first FixedNum items from Ist[0]: item i goes one step right or up from
            // item i-1. The list must hold at least FixedNum items, and Ist[0] is not moved.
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

    private void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX)//每组或数X，10，每组间隔
    {
        //如果目标大于0才可以
        if (Ist.Count > 0)
        {
            // Chains items rightward from Ist[0] and adds GroupObjdistanceX before each index that
            // is a multiple of SeveralGroup. With SeveralGroup 10, items 10, 20 and so on get the
            // extra gap.
            for (int i = 1; i < Ist.Count; i++)
            {
                // True at every multiple of SeveralGroup above 1. Those items get the extra group
                // gap added to the normal step.
                if (i == (i / SeveralGroup) * SeveralGroup && i > 1)//要到每10个是可以的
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
    //排列实体
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num)
    {
        // Lays Ist out in columns or rows of Num items, starting from Ist[0], which keeps its
        // position.
        if (Ist.Count > 0)
        {
            switch (arrangeType)
            {
                case ArrangeType.MoreRowFixedNumVertical:
                    {
                        // The loop runs ceil(Count / Num) times, for example 2 for 8 and 4, or 3
                        // for 9 and 4.
                        for (int i = 0; (Ist.Count % Num == 0) ? i < Ist.Count / Num : i < Ist.Count / Num + 1; i++)
                        {
                            if (i * Num != 0)
                            {
                                // Each new column starts one X step to the right of the previous
                                // column's first item.
                                Ist[i * Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
                            }
                            // This pass chains every later item up from this column's start. The
                            // next pass resets the next start and chains again, so each item ends
                            // up placed from its own column's start.
                            for (int j = 1 + i * Num; j < Ist.Count; j++)
                            {
                                Ist[j].transform.position = Ist[j - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
                            }
                        }
                    }
                    break;
                case ArrangeType.MoreRowFixedNumHorizontal:
                    {
                        // Same as the vertical case but by rows: ceil(Count / Num) rows of Num
                        // items chained right, each row's first item one Y step above the previous
                        // row's first.
                        for (int i = 0; (Ist.Count % Num == 0) ? i < Ist.Count / Num : i < Ist.Count / Num + 1; i++)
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
                    }
                    break;
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
        }
    }
    //排列目标
    private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
    {
        // Chains every item from Ist[0], one step right or up per index. Ist[0] keeps its place,
        // so callers put all items at the start point first.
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
    //目标碰撞体居中排列(List<GameObject> Ist)，同曾一种物体之间的距离(float)，在符合数字数量进行中间偏移的一半是否播放动画，以及使用哪种类型的排列
    private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
    {
        //如果目标大于0才可以
        if (Ist.Count > 0)
        {
            // Spreads the items evenly around their shared current position along one axis. Their
            // other coordinates are kept.
            switch (arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    if (Ist.Count == 1)
                    {
                        // A single item is already centred and is left where it is.
                        return;
                    }
                    // Even count: items land at ±Objdistance/2, ±3·Objdistance/2 and so on. Four
                    // cards 2 apart, starting from x = 0, land at -3, -1, 1 and 3.
                    if (Ist.Count % 2 == 0)
                    {
                        float SumObjdistance1 = Objdistance / 2;//偶数点碰撞目标(8)，从7/2开始往前排坐标
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)//排序时候的左半部
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - SumObjdistance1, "time", 1f, "easeType", iTween.EaseType.linear));//在每一次做第一个之后iTween的缺陷 
                                }
                                else
                                {
                                    // Writes localPosition from world values. SelectButtonGroup
                                    // sits at the origin, so for its cards the two agree.
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - SumObjdistance1, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                SumObjdistance1 += Objdistance;

                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x - SumObjdistance1, "easeType", iTween.EaseType.linear, "time", 1f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - SumObjdistance1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                SumObjdistance1 += Objdistance;
                            }

                        }
                        float SumObjdistance2 = Objdistance / 2;//偶数点碰撞目标(8)，从16/2开始往后排坐标
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)//排序时候的右半部
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + SumObjdistance2, "easeType", iTween.EaseType.linear, "time", 1f));//在每一次做第一个之后iTween的缺陷 
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + SumObjdistance2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
                                }
                                SumObjdistance2 += Objdistance;//确定距离

                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("x", Ist[i].transform.position.x + SumObjdistance2, "easeType", iTween.EaseType.linear, "time", 1f));//在每一次做第一个之后iTween的缺陷 
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + SumObjdistance2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                                }
                                SumObjdistance2 += Objdistance;//重置
                            }

                        }
                    }
                    else
                    {
                        //排序时候的左半部
                        float SumObjdistance1 = Objdistance;//奇数点碰撞目标
                        // Odd count: the middle item Ist[Count/2] stays, and the others move out
                        // in steps of Objdistance. Three items 2 apart, starting from 0, land at
                        // -2, 0 and 2.
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x - SumObjdistance1, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - SumObjdistance1, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            SumObjdistance1 += Objdistance;

                        }
                        //排序时候的右半部
                        float SumObjdistance2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("x", transform.position.x + SumObjdistance2, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + SumObjdistance2, Ist[i].transform.position.y, Ist[i].transform.position.z);
                            }
                            SumObjdistance2 += Objdistance;
                        }
                    }
                    break;
                // Same as the horizontal case, along y.
                case ArrangeType.CentreArrangeVertical:
                    if (Ist.Count == 1)//只剩一个目标的时候，不需要运动
                    {
                        return;
                    }
                    if (Ist.Count % 2 == 0)
                    {
                        float SumObjdistance1 = Objdistance / 2;//偶数点碰撞目标(8)，从7/2开始往前排坐标
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (i == Ist.Count / 2 - 1)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2 - 1], iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - SumObjdistance1, "time", 1f, "easeType", iTween.EaseType.linear));//在每一次做第一个之后iTween的缺陷
                                }
                                else
                                {
                                    Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x, Ist[Ist.Count / 2 - 1].transform.position.y - SumObjdistance1, Ist[Ist.Count / 2 - 1].transform.position.z);
                                }
                                SumObjdistance1 += Objdistance;

                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y - SumObjdistance1, "easeType", iTween.EaseType.linear, "time", 1f));//在每一次做第一个之后iTween的缺陷
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - SumObjdistance1, Ist[i].transform.position.z);
                                }
                                SumObjdistance1 += Objdistance;
                            }

                        }
                        float SumObjdistance2 = Objdistance / 2;//偶数点碰撞目标(8)，从16/2开始往后排坐标
                        for (int i = Ist.Count / 2; i < Ist.Count; i++)
                        {
                            if (i == Ist.Count / 2)
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count / 2], iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + SumObjdistance2, "easeType", iTween.EaseType.linear, "time", 1f));//在每一次做第一个之后iTween的缺陷
                                }
                                else
                                {
                                    Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + SumObjdistance2, Ist[Ist.Count / 2].transform.position.z);
                                }
                                SumObjdistance2 += Objdistance;//确定距离

                            }
                            else
                            {
                                if (IsTween)
                                {
                                    iTween.MoveTo(Ist[i], iTween.Hash("y", Ist[i].transform.position.y + SumObjdistance2, "easeType", iTween.EaseType.linear, "time", 1f));//在每一次做第一个之后iTween的缺陷
                                }
                                else
                                {
                                    Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + SumObjdistance2, Ist[i].transform.position.z);
                                }
                                SumObjdistance2 += Objdistance;//重置

                            }

                        }
                    }
                    else
                    {
                        //排序时候的左半部
                        float SumObjdistance1 = Objdistance;//奇数点碰撞目标
                        for (int i = Ist.Count / 2 - 1; i >= 0; i--)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y - SumObjdistance1, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - SumObjdistance1, Ist[i].transform.position.z);
                            }
                            SumObjdistance1 += Objdistance;

                        }
                        //排序时候的右半部
                        float SumObjdistance2 = Objdistance;
                        for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
                        {
                            if (IsTween)
                            {
                                iTween.MoveTo(Ist[i], iTween.Hash("y", transform.position.y + SumObjdistance2, "easeType", iTween.EaseType.linear, "time", 1f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + SumObjdistance2, Ist[i].transform.position.z);
                            }
                            SumObjdistance2 += Objdistance;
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

    //外部方法
    private void RedoCurrentTest()
    {
        // Ignored during animation. Otherwise it rebuilds the same test, since m_currentTest is
        // unchanged.
        if (!m_duringAnimation)
        {
            // Hides the tablet confirm button and clears the stored result before the rebuild.
            ChangeiOSConfirmButton(false);
            m_currentTestIsCorrect = false;
            NewTest();
        }
    }

    ////////////////////////输入监测区/////
    /// 新鼠标碰撞触发方法
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet flow: denominator cards highlight on down and commit on up. Answer cards show a
        // preview on enter and commit through the confirm button.
        switch (eventString)
        {
            //进入碰撞体之外触发
            case "enter":
                //SelectTarget与SelectButton同时enter只执行一次
                if (m_buttonName.transform.parent.name == "SelectTargetGroup")//当重复链接到挂卡后的目标时候将会取消颜色
                {
                    // Clears every piece first, so a new preview replaces any earlier one.
                    for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++)
                    {
                        m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = Color.white;
                    }
                    // The card's name is its count, from 1 to 4·d.
                    m_CurrentNumber = int.Parse(m_buttonName.name);
                    for (int i = 0; i < m_CurrentNumber; i++)
                    {
                        m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                    }
                    // The confirm button appears only once a preview is showing.
                    ChangeiOSConfirmButton(true);
                }
                break;
            //离开碰撞体之外触发
            case "exit":
                // Only resets the highlight when leaving the card that is still held as selected.
                // Leaving other cards keeps the shown selection.
                if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick == m_buttonName)//选定值，选定值和进入值相当于永久显示
                {
                    // Leaving the held card clears it and resets every denominator card, so a
                    // later up on that card commits nothing.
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
                break;
            //按下时触发
            case "down":
                // On tablet the confirm press recolours the chosen pieces and commits the
                // selection. It runs the same detach-then-move chain as a desktop press, with a
                // shorter first delay.
                if (sender == p_iOSConfirmButton)
                {
                    // Reapplies the highlight for the previewed count, then locks input.
                    // HideUnnecessarySelectTarget at 0.2 s must run before MoveSelectTarget at 1
                    // s.
                    for (int i = 0; i < m_CurrentNumber; i++)
                    {
                        m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                    }
                    m_duringAnimation = true;
                    Invoke("HideUnnecessarySelectTarget", 0.2f);
                    Invoke("MoveSelectTarget", 1f);
                    ChangeiOSConfirmButton(false);
                }

                else if (m_buttonName.transform.parent.name == "SelectButtonGroup")//需要一个值获得当前的名字，点击选择时的数字
                {
                    m_SelectClickButton = sender;
                    m_IsSelectButtonClick = m_buttonName;
                    // The denominator is read on press, so the release needs no further lookup.
                    m_CurrentDenominator = int.Parse(m_buttonName.name);
                    //显示红色边框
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
                break;
            //抬起时触发
            case "up":
                // Releasing a pressed denominator card commits it, the tablet counterpart of the
                // desktop press. The card was stored in m_CurrentDenominator on down.
                if (m_buttonName.transform.parent.name == "SelectButtonGroup" && m_IsSelectButtonClick != null)
                {
                    // Clears the held card, greys the card face and schedules the same
                    // hide-then-build chain as a desktop press, after 0.2 s and 1 s.
                    m_IsSelectButtonClick = null;
                    m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                    //显示黑色边框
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
                break;
        }
    }

  

    /// <summary>
    /// Every input is dropped while m_duringAnimation is set. The click handlers set this flag
    /// before starting Invoke chains, and AllowClick or NewTest clears it.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        //如果没穿戴好挂卡则不能选择重做
        if (p_blocked)
        {
            return;
        }

        //选择重做按钮
        if (sender == p_redo && eventString == "down")
        {
            // Redo does not return here, so the event also goes on to the checks below.
            RedoCurrentTest();
        }

        // no need to respond to the top status bar icons
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // The confirm button does not overwrite m_buttonName. The last hovered or pressed card
        // stays the reference for the group checks below.
        if (sender != p_iOSConfirmButton)
        {
            m_buttonName = sender;//需要一个值获得当前的名字，点击选择时的数字
        }
        // Tablets use a two-step flow in which enter previews a selection and the confirm button
        // commits it. Other devices commit directly on down.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);//新的鼠标输入监测方法
        }
        else
        {
            //根据所输入的内容判断
            switch (eventString)
            {
                //进入碰撞体之外触发
                case "enter":
                    // Hovering a denominator card lights its rim, face and marks and records its
                    // number.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")//需要一个值获得当前的名字，点击选择时的数字
                    {
                        //显示红色边框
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
                    }
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                        // Answer cards are named 1..n in InitSelectTarget, so the card name is the
                        // number of pieces to highlight.
                        m_CurrentNumber = int.Parse(m_buttonName.name);
                        // Example: hovering card 6 with d = 4 lights the whole bottom row of four
                        // and the first two pieces of the next row.
                        for (int i = 0; i < m_CurrentNumber; i++)
                        {
                            m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                        }
                    }
                    break;
                //离开碰撞体之外触发
                case "exit":
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        //显示黑色边框
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = Color.white;
                        for (int i = 0; i < m_buttonName.transform.Find("MarkSide").childCount; i++)
                        {
                            if (m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf)
                            {
                                m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
                            }
                        }
                    }
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                        // Leaving an answer card clears every piece, so the next hover starts from
                        // a clean grid.
                        for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++)
                        {
                            m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = Color.white;
                        }
                    }
                    break;
                //按下时触发
                case "down":
                    // A press commits the denominator. The card is greyed, input locks, the cards
                    // fade at 0.5 s and the answer grid appears at 1 s.
                    if (m_buttonName.transform.parent.name == "SelectButtonGroup")
                    {
                        m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                        m_CurrentDenominator = int.Parse(m_buttonName.name);
                        //显示黑色边框
                        for (int i = 0; i < m_buttonName.transform.Find("MarkSide").childCount; i++)
                        {
                            if (m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf)
                            {
                                m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
                            }
                        }
                        m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color = new Color32(210, 210, 210, 255);
                        m_duringAnimation = true;
                        //先运动再创建
                        Invoke("HideSelectButton", 0.5f);
                        Invoke("ClickInitSelectNumerator", 1f);
                    }
                    if (m_buttonName.transform.parent.name == "SelectTargetGroup")
                    {
                        m_CurrentNumber = int.Parse(m_buttonName.name);
                        // Pressing an answer card commits that count and locks input. The pieces
                        // are detached at 0.5 s and moved at 1 s, in that order.
                        for (int i = 0; i < m_CurrentNumber; i++)
                        {
                            m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
                        }
                        m_duringAnimation = true;
                        Invoke("HideUnnecessarySelectTarget", 0.5f);
                        Invoke("MoveSelectTarget", 1f);
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Raises the sorting order of the piece and its Top and Buttom parts together.
    /// Set_End_MoveTarget must subtract the same amount.
    /// </summary>
    private void Set_Start_MoveTarget(GameObject Obj, int AscendNum)
    {
        // Each of the three renderers is changed only if present. The Top and Buttom children
        // themselves must exist, because Find's result is used directly.
        if (Obj.GetComponent<SpriteRenderer>())
        {
            Obj.GetComponent<SpriteRenderer>().sortingOrder = Obj.GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        }
        if (Obj.transform.Find("Top").GetComponent<SpriteRenderer>())
        {
            Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        }
        if (Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>())
        {
            Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder + AscendNum;
        }
    }
    private void Set_End_MoveTarget(GameObject Obj, int AscendNum)
    {
        // Exact inverse of Set_Start_MoveTarget for the same AscendNum.
        if (Obj.GetComponent<SpriteRenderer>())
        {
            Obj.GetComponent<SpriteRenderer>().sortingOrder = Obj.GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        }
        if (Obj.transform.Find("Top").GetComponent<SpriteRenderer>())
        {
            Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        }
        if (Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>())
        {
            Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder - AscendNum;
        }
    }
    private void MoveLineDotList(List<GameObject> Ist, List<GameObject> targetIst, float OffsetX, float OffsetY, string MethodName)
    {
        float Time = 0;
        // Moves each item to its partner in targetIst plus the offsets, all with the same 0.5 s
        // delay. Only the last item's arrival calls MethodName on this object.
        for (int i = 0; i < Ist.Count; i++)
        {
            Time = 0.5f;
            if (i == Ist.Count - 1)
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x + OffsetX, targetIst[i].transform.position.y + OffsetY, 0f), "time", 0.5f, "delay", Time, "easetype", iTween.EaseType.linear, "oncomplete", MethodName, "oncompletetarget", this.gameObject));

            }
            else
            {
                iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x + OffsetX, targetIst[i].transform.position.y + OffsetY, 0f), "time", 0.5f, "delay", Time, "easetype", iTween.EaseType.linear));
            }
        }
    }
    /// <summary>
    /// Every piece starts 0.1 s after the previous one. Its sorting order is raised by (Count -
    /// i)·5, so earlier pieces draw above later ones while they overlap in flight.
    /// SetSelectTargetMoveAfter subtracts the same amount with the same index, so the two formulas
    /// must stay equal.
    /// </summary>
    private void MoveTargetList(List<GameObject> Ist, List<GameObject> targetIst)
    {
        float Time = 0;
        for (int i = 0; i < Ist.Count; i++)
        {
            Time += 0.1f;
            // Example: three pieces get +15, +10 and +5, so the first piece to leave is drawn on
            // top.
            Set_Start_MoveTarget(Ist[i], Ist.Count * 5 - i * 5);
            // targetIst[i] is the slot for piece i. The piece's index reaches
            // SetSelectTargetMoveAfter through oncompleteparams.
            iTween.MoveTo(Ist[i], iTween.Hash("position", new Vector3(targetIst[i].transform.position.x, targetIst[i].transform.position.y, 0f), "time", 1, "delay", Time, "easetype", iTween.EaseType.linear, "oncomplete", "SetSelectTargetMoveAfter", "oncompleteparams", i, "oncompletetarget", this.gameObject));

        }
    }
    private void HideSelectButton()
    {
        for (int i = 0; i < m_SelectButtonIst.Count; i++)
        {
            // Each card's fade ends in Hide with that card, which disables it. The cards stay in
            // m_SelectButtonIst until ClearALLTarget.
            iTween.ColorTo(m_SelectButtonIst[i], iTween.Hash("a", 0.0f, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_SelectButtonIst[i], "oncompletetarget", this.gameObject));
        }
    }
    private void Hide(GameObject Obj)
    {
        // Target of iTween oncomplete callbacks, which pass the faded object as the parameter.
        Obj.SetActive(false);
    }
    /// <summary>
    /// Builds the answer cards for the chosen denominator and fades them in. Only the last card's
    /// fade calls AllowClick, so input stays locked until every card is visible.
    /// </summary>
    private void ClickInitSelectNumerator()
    {
        // Uses the denominator recorded on press, so the grid matches the picked card. The 3 card
        // gives twelve cards of thirds.
        InitSelectTarget(m_CurrentDenominator);
        for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++)
        {
            if (i == m_InitSelectButtonTargetIst.Count - 1)
            {
                iTween.ColorFrom(m_InitSelectButtonTargetIst[i], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "AllowClick", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.ColorFrom(m_InitSelectButtonTargetIst[i], iTween.Hash("a", 0, "time", 0.5f));
            }
            iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("ButtonTarget").gameObject, iTween.Hash("a", 0.3f, "time", 0f));
            iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("MarkSide").gameObject, iTween.Hash("a", 0.3f, "time", 0f));
        }
    }
    /// <summary>
    /// Clears the lock that MouseActions checks, reopening input after an animation chain.
    /// </summary>
    private void AllowClick()
    {
        m_duringAnimation = false;
    }
    /// <summary>
    /// The first m_CurrentNumber pieces are reparented into TargetGroup before their cards fade.
    /// This keeps the card's fade and Hide from reaching them. The cards are then hidden, and the
    /// answer frame is tinted to mark the choice.
    /// </summary>
    private void HideUnnecessarySelectTarget()
    {
        for (int i = 0; i < m_CurrentNumber; i++)
        {
            // Takes the pieces of the first m_CurrentNumber cards in reading order, so
            // m_InitSelectTargetIst starts with the bottom-left piece.
            m_InitSelectTargetIst.Add(m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").gameObject);//将当前的Group转到父对象
            m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").parent = m_TargetGroup.transform;

        }
        for (int i = 0; i < m_InitSelectButtonTargetIst.Count; i++)
        {
            iTween.ColorTo(m_InitSelectButtonTargetIst[i], iTween.Hash("a", 0.0f, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_InitSelectButtonTargetIst[i], "oncompletetarget", this.gameObject));
        }
        m_TargetFrame.GetComponent<SpriteRenderer>().color = m_SelectButtonColor;
    }
    /// <summary>
    /// Builds one landing slot per chosen piece in a column at the answer frame, spaced by piece
    /// height, and sends the pieces there. m_InitSelectTargetIst must already hold the pieces, so
    /// HideUnnecessarySelectTarget has to run first. It is invoked earlier for that reason.
    /// </summary>
    private void MoveSelectTarget()
    {
        // The slots are spaced by the chosen piece's height, so the landed pieces form a column
        // with no gaps. The list is not empty, because answer card names start at 1.
        float temp = m_InitSelectTargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y;

        InitTargetPos(m_TargetPosIst, m_CurrentNumber, temp, m_SelectTargetMoveGoalDot.transform.position);
        MoveTargetList(m_InitSelectTargetIst, m_TargetPosIst);
    }

    /// <summary>
    /// Called once per moved piece with its index, which restores that piece's sorting order. Only
    /// the last piece's arrival starts the addition or subtraction animation, by first fading out
    /// the sign.
    /// </summary>
    private void SetSelectTargetMoveAfter(int I)
    {
        Set_End_MoveTarget(m_InitSelectTargetIst[I], m_InitSelectTargetIst.Count * 5 - I * 5);
        // Every trip lasts 1 s and the start delays grow by 0.1 s with the index, so the last
        // index arrives last.
        if (I == m_InitSelectTargetIst.Count - 1)
        {
            //分母挂卡类型选择结束，开始可供移动的目标移动，加法向右跑，减法向下掉
            if (m_LevelTypes[m_currentTest] == 0)//如果是加法
            {
                iTween.ColorTo(m_SignText, iTween.Hash("a", 0f, "time", 1, "oncomplete", "Augend", "oncompletetarget", this.gameObject));

            }
            else if (m_LevelTypes[m_currentTest] == 1)
            {
                iTween.ColorTo(m_SignText, iTween.Hash("a", 0f, "time", 1, "oncomplete", "Minudnd", "oncompletetarget", this.gameObject));
            }
        }
    }

    /// <summary>
    /// Addition animation. The second stack's pieces are reparented under m_AugendMoveGroup so that
    /// one tween moves them all together. The group starts at the second goal dot, so the world
    /// positions are kept.
    /// </summary>
    private void Augend()
    {
        // A ring is absent when its operand has no fractional part, so each object is checked
        // before it is hidden.
        if (m_FristSelectTarget)
        {
            m_FristSelectTarget.SetActive(false);
        }
        if (m_SecondSelectTarget)
        {
            m_SecondSelectTarget.SetActive(false);
        }
        if (m_TargetFrame)
        {
            m_TargetFrame.SetActive(false);
        }
        for (int i = 0; i < m_TargetIst.Count; i++)
        {
            m_TargetIst[i].SetActive(true);
        }
        for (int i = 0; i < m_SecondTargetIst.Count; i++)
        {
            m_SecondTargetIst[i].SetActive(true);
        }
        // Height of the first stack, one piece height times the piece count. The second stack
        // lands exactly on top of it.
        m_SecondTargetMoveHigh = m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y * m_TargetIst.Count;//5cm 为一个单位
        for (int i = 0; i < m_SecondTargetIst.Count; i++)
        {
            // Reparenting keeps world positions, and the group's origin sits at the bottom piece
            // of the second stack.
            m_SecondTargetIst[i].transform.parent = m_AugendMoveGroup.transform;
        }
        // The whole pieces ride along too. The first leg goes to the sign's x and one unit above
        // the resting height, so the stack passes over the first stack before it descends.
        for (int i = 0; i < m_SecondIntegerTargetIst.Count; i++)
        {
            m_SecondIntegerTargetIst[i].transform.parent = m_AugendMoveGroup.transform;
        }
        //加数往第一个被加数目标的碰撞体中左半部分移动
        iTween.MoveTo(m_AugendMoveGroup, iTween.Hash("x", m_SignTextGoalDot.transform.position.x, "y", m_FristTargetGoalDot.transform.position.y + m_SecondTargetMoveHigh + 1, "speed", m_MinuendMoveSpeed, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "AugendTwoMove", "oncompletetarget", this.gameObject));//很重要：已经做过小数点检验，！！！

    }
    //加数第二次运动
    private void AugendTwoMove()
    {
        // Second leg: the group's origin, where the second stack's bottom piece sits, lands at the
        // first dot's x on top of the first stack. With nine pieces of height h it ends at the
        // dot's y + 9h.
        iTween.MoveTo(m_AugendMoveGroup, iTween.Hash("x", m_FristTargetGoalDot.transform.position.x, "y", m_FristTargetGoalDot.transform.position.y + m_SecondTargetMoveHigh, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear, "oncomplete", "AugendMoveEnd", "oncompletetarget", this.gameObject));//很重要：已经做过小数点检验，！！！
    }
    //加数运动完毕
    private void AugendMoveEnd()
    {
        //当运动完成后条代表运动结束
        Invoke("JudgeResult", 0.5f);
    }

    /// <summary>
    /// Subtraction animation, started after the sign fades out. It hides the guide rings and the
    /// answer frame, fades out the first operand's whole pieces, and slides the second stack next
    /// to the first. The last piece's callback continues to TwoMove.
    /// </summary>
    private void Minudnd()
    {
        if (m_FristSelectTarget)
        {
            m_FristSelectTarget.SetActive(false);
        }
        if (m_SecondSelectTarget)
        {
            m_SecondSelectTarget.SetActive(false);
        }
        if (m_TargetFrame)
        {
            m_TargetFrame.SetActive(false);
        }
        for (int i = 0; i < m_TargetIst.Count; i++)
        {
            m_TargetIst[i].SetActive(true);
        }
        for (int i = 0; i < m_SecondTargetIst.Count; i++)
        {
            m_SecondTargetIst[i].SetActive(true);
        }

        // Only the first operand's whole pieces fade. Its fraction pieces, which count the full
        // value, stay for the pairing.
        for (int i = 0; i < m_FristIntegerTargetIst.Count; i++)
        {
            iTween.ColorTo(m_FristIntegerTargetIst[i], iTween.Hash("a", 0f, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_FristIntegerTargetIst[i], "oncompletetarget", this.gameObject));
        }
        // The second stack slides to one card width right of the first dot's x. With speed-based
        // tweens the length of the trip sets how long it takes.
        for (int i = 0; i < m_SecondTargetIst.Count; i++)
        {
            if (i == m_SecondTargetIst.Count - 1)
            {
                iTween.MoveTo(m_SecondTargetIst[i], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x + m_targetBorderX, "speed", m_MinuendMoveSpeed, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "TwoMove", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_SecondTargetIst[i], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x + m_targetBorderX, "speed", m_MinuendMoveSpeed, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            }
        }
        for (int i = 0; i < m_SecondIntegerTargetIst.Count; i++)//整数
        {
            iTween.MoveTo(m_SecondIntegerTargetIst[i], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x + m_targetBorderX, "speed", m_MinuendMoveSpeed, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }
    //中间减数运动
    private void TwoMove()
    {
        // The second stack crosses to one card width left of the first dot.
        for (int i = 0; i < m_SecondTargetIst.Count; i++)
        {
            iTween.MoveTo(m_SecondTargetIst[i], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x - m_targetBorderX, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
        }
        for (int i = 0; i < m_SecondIntegerTargetIst.Count; i++)//整数
        {
            iTween.MoveTo(m_SecondIntegerTargetIst[i], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x - m_targetBorderX, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
        }
        // The lowest second-count pieces of the first stack, level with the second stack's pieces,
        // step two card widths left to pair row by row. Example: first 9 and second 3 move first
        // pieces 0 to 2.
        for (int i = 0; i < m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]; i++)
        {
            if (i == m_SecondTargetIst.Count * m_IsMultiple[m_currentTest] - 1)
            {
                // Only the last paired piece goes on to ThreeMove.
                iTween.MoveTo(m_TargetIst[i], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x - m_targetBorderX * 2, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear, "oncomplete", "ThreeMove", "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetIst[i], iTween.Hash("x", m_FristTargetGoalDot.transform.position.x - m_targetBorderX * 2, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// Third subtraction step. The cancelling pairs slide off to x = -8. The leftover first pieces
    /// then drop so that they stack upward from the first goal dot with no gap.
    /// </summary>
    private void ThreeMove()
    {
        EndIvoke = 0;
        for (int i = 0; i < m_SecondTargetIst.Count; i++)
        {
            iTween.MoveTo(m_SecondTargetIst[i], iTween.Hash("x", -8 - m_targetBorderX, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
        }
        for (int i = 0; i < m_SecondIntegerTargetIst.Count; i++)//整数
        {
            iTween.MoveTo(m_SecondIntegerTargetIst[i], iTween.Hash("x", -8 - m_targetBorderX, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
        }
        for (int i = 0; i < m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]; i++)//跟随目标运动
        {
            if (i == m_SecondTargetIst.Count * m_IsMultiple[m_currentTest] - 1)
            {
                // Two callbacks pass 1 to MoveEnd: the last paired piece and the last leftover
                // piece. Because FristRandom is larger than SecondRandom, at least one leftover
                // exists, so both fire.
                iTween.MoveTo(m_TargetIst[i], iTween.Hash("x", -8 - m_targetBorderX * 2, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear, "oncomplete", "MoveEnd", "oncompleteparams", 1, "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetIst[i], iTween.Hash("x", -8 - m_targetBorderX * 2, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
            }
        }
        //多余的被减数进行上升处理
        for (int i = m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]; i < m_TargetIst.Count; i++)
        {
            // Example: first 9 and second 3 make leftover pieces 3 to 8 drop three piece heights
            // into slots 0 to 5.
            if (i == m_TargetIst.Count - 1)
            {
                iTween.MoveTo(m_TargetIst[i], iTween.Hash("y", m_FristTargetGoalDot.transform.position.y + (i - m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]) * m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear, "oncomplete", "MoveEnd", "oncompleteparams", 1, "oncompletetarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(m_TargetIst[i], iTween.Hash("y", m_FristTargetGoalDot.transform.position.y + (i - m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]) * m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y, "speed", m_MinuendMoveSpeed, "easetype", iTween.EaseType.linear));
            }
        }
    }

    //多用使用的
    private void MoveEnd(int I)
    {
        // Example: the first callback makes the count 1 and the second makes it 2, which schedules
        // JudgeResult.
        EndIvoke += I;
        if (EndIvoke == 2)//完成跳转之后的判断
        {
            //当运动完成后条代表运动结束
            Invoke("JudgeResult", 0.5f);
        }
    }
    //判断结果
    private void JudgeResult()
    {
        // Checks the answer by cross-multiplying, so an equivalent fraction also counts as
        // correct. With m_IsMultiple at 1, the left side is the true numerator (first ± second)
        // times the chosen card's denominator. The right side is the number of pieces picked times
        // the real denominator. Example: denominator 4, first 9, second 3, addition gives 12·4 ==
        // 12·4 with the 4-card and 12 pieces. The 2-card with 6 pieces also passes, since 12·2 ==
        // 6·4.
        bool IsCurrentTestCorrect = false;
        int DenominatorValue = 0;
        // Only 1 and 2 are handled. Any other m_IsMultiple leaves DenominatorValue at 0, so both
        // sides can match only when m_CurrentNumber is 0.
        if (m_IsMultiple[m_currentTest] == 1)//公分母的时候不能这样写
        {
            DenominatorValue = m_CurrentDenominator;
        }
        else if (m_IsMultiple[m_currentTest] == 2)
        {
            DenominatorValue = m_DenominatorNumbers[m_currentTest];
        }
        if (m_LevelTypes[m_currentTest] == 0)//加法加法分子相加等于挂卡的分子
        {
            IsCurrentTestCorrect = ((FristRandom[m_currentTest] + SecondRandom[m_currentTest] * m_IsMultiple[m_currentTest]) * DenominatorValue == m_CurrentNumber * m_DenominatorNumbers[m_currentTest]);//加法判定
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            // Example: denominator 4, first 9 and second 3 in a subtraction, with the 4 card and 6
            // pieces, gives (9 - 3)·4 = 24 == 6·4.
            IsCurrentTestCorrect = ((FristRandom[m_currentTest] - SecondRandom[m_currentTest] * m_IsMultiple[m_currentTest]) * DenominatorValue == m_CurrentNumber * m_DenominatorNumbers[m_currentTest]);//减法判定
        }
        if (IsCurrentTestCorrect)
        {
            m_currentTestIsCorrect = true;
        }
        else
        {
            m_currentTestIsCorrect = false;
        }
        // ShowFloor runs for right and wrong answers alike. Finish reads the stored result later.
        ShowFloor();
    }

    //显示地板
    private void ShowFloor()
    {
        float MoveHigh_Left = 0f;
        float MoveHigh_Right = 0f;
        // Addition sums the two counts and subtraction takes their difference, both times the
        // first operand's piece height. The right floor uses the chosen pieces' own height and
        // count.
        if (m_LevelTypes[m_currentTest] == 0)
        {
            MoveHigh_Left = m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y * (m_TargetIst.Count + m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]);
            MoveHigh_Right = m_InitSelectTargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y * m_InitSelectTargetIst.Count;
        }
        else if (m_LevelTypes[m_currentTest] == 1)
        {
            MoveHigh_Left = m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y * (m_TargetIst.Count - m_SecondTargetIst.Count * m_IsMultiple[m_currentTest]);
            MoveHigh_Right = m_InitSelectTargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y * m_InitSelectTargetIst.Count;
        }
        // Both halves start at the ground under their stacks. MoveBy then raises them relative to
        // there.
        m_FloorLeft.transform.position = new Vector3(m_FristTargetGoalDot.transform.position.x, m_FristTargetGoalDot.transform.position.y, 0f);
        m_FloorRight.transform.position = new Vector3(m_SelectTargetMoveGoalDot.transform.position.x, m_SelectTargetMoveGoalDot.transform.position.y, 0f);
        // Both floors move at the same speed, so the one with the larger rise finishes last and
        // carries the InvokeFinish callback. On equal heights the right floor carries it.
        if (MoveHigh_Left > MoveHigh_Right)
        {
            iTween.MoveBy(m_FloorLeft, iTween.Hash("y", MoveHigh_Left, "speed", 2f, "delay", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
            iTween.MoveBy(m_FloorRight, iTween.Hash("y", MoveHigh_Right, "speed", 2f, "delay", 1f, "easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.MoveBy(m_FloorLeft, iTween.Hash("y", MoveHigh_Left, "speed", 2f, "delay", 1f, "easetype", iTween.EaseType.linear));
            iTween.MoveBy(m_FloorRight, iTween.Hash("y", MoveHigh_Right, "speed", 2f, "delay", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
        }
        m_Floor.SetActive(true);
        // The floor is activated before the fade-in, so iTween can find its renderers.
        iTween.ColorFrom(m_Floor, iTween.Hash("a", 0, "time", 0.5f));
    }

    /// <summary>
    /// Sets the hidden player on top of the left floor's final height at x = -8. It is lowered by
    /// 0.05 so it sits slightly into the floor rather than floating above it.
    /// </summary>
    private void InvokeFinish()
    {
        p_player.transform.position = new Vector3(-8f, m_FloorLeft.GetComponent<SpriteRenderer>().bounds.max.y + (p_player.GetComponent<Renderer>().bounds.extents.y) - 0.05f, 0f);//防止小角色与地面重合在一点点，对对象不会销毁就做第二次试验，所以要删除掉所有的多余物体，可能需要提前修改
        // Half a second passes before Finish shows the player.
        Invoke("Finish", 0.5f);
    }
    //完成颁奖
    private void Finish()
    {
        // A correct answer advances m_currentTest, and the bar shows m_currentTest / m_maxTest,
        // for example 3/7 after the third success. A wrong answer leaves the index alone, so the
        // same test data is used again.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            // We've gone another test without dying!
            m_currentTest++;
            // Call an update to our UI pieces
            float visualProgress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();

            // Update Star
            UpdateStatusBarOnSuccess(visualProgress);
        }
        else
        {
            // We died!
            UpdatePlayerOnSuccess();
            //闪现暗雷
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    //出现暗雷
    private void FailedEffect()
    {
        // Places the beacon, which Finish shows on failure, near the centre of the screen.
        p_beaconMiddle.transform.position = new Vector3(0.5f, 0, 0);
    }

    //清除全部所有目标
    private void ClearALLTarget()
    {
        // Each object built for a test sits under one of these groups or in a field destroyed
        // here, so this tears the test down. The piece prefabs, ground, goal dots and player are
        // kept.
        if (m_AugendMoveGroup != null)
        {
            // Second-stack pieces moved into this group during addition go with it.
            Destroy(m_AugendMoveGroup);//产生了更多的无法删除的目标
        }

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
        //单独的物体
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
        //清空列表
        m_SelectButtonIst.Clear();
        // The lists are emptied so the next build starts its counts and indices from zero. Destroy
        // only schedules removal, and the fields are overwritten by the rebuild.
        m_InitSelectButtonTargetIst.Clear();
        m_InitSelectTargetIst.Clear();
        m_TargetIst.Clear();
        m_TargetPosIst.Clear();
        m_FristIntegerTargetIst.Clear();
        m_SecondTargetIst.Clear();
        m_SecondIntegerTargetIst.Clear();
    }

    /// <summary>
    /// Clears input locks after teardown, then rebuilds the objects for the test at m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
        // Teardown must come before BuildSectionUI, which fills the same lists and fields again.
        ClearALLTarget();
        m_duringAnimation = false;
        BuildSectionUI();

    }
}
