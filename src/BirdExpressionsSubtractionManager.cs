/*
 * Runs a seven-question counting exercise in which a row of ten bird targets is used to build and
 * check an addition or subtraction expression. Start loads prefabs from the asset bundle,
 * generates every question's numbers up front and builds the scene, while NewTest tears down the
 * per-question objects and rebuilds them for the question at m_currentTest. The player first picks
 * a target to set the first number, then picks again to add targets on the right or remove them
 * from the left, and on levels 2 and 3 also chooses the result from a row of buttons. Each step
 * spawns a digit sprite and moves it toward its slot with iTween, and a named oncomplete or Invoke
 * callback judges it and starts the next step, so m_duringAnimation blocks input while a chain
 * runs. A wrong judgement ends the chain early in Finishr, which reports success or failure.
 */
using UnityEngine;
using Vectrosity;
using System.Collections.Generic;
using System.Linq;
using System;

public class BirdExpressionsSubtractionManager : SectionManager
{
	#region Variables

	/// <summary>
	/// Last object that sent a mouse event other than the confirm button; when it is a bird target,
	/// its name is parsed as the target's index.
	/// </summary>
	GameObject m_buttonName;
	/// <summary>
	/// Index of the target picked as the first number; the count it stands for is one more, so
	/// picking target "2" means three birds.
	/// </summary>
	int m_buttonFristNum;
	/// <summary>
	/// After the second pick: for addition the index of the last added target, for subtraction the
	/// index of the last target left; in both cases the result count is this plus one.
	/// </summary>
	int m_buttonSecondNum;
	/// <summary>
	/// Result count, kept equal to m_buttonSecondNum + 1 and used to centre the converging result
	/// lines over the birds that remain.
	/// </summary>
	int m_buttonNum;
	/// <summary>
	/// Number parsed from the text of the result button the player chose on levels 2 and 3.
	/// </summary>
	int m_buttonNameNumberText;
	/// <summary>
	/// Point that line end dots converge to; the digit produced next is placed relative to the same
	/// x.
	/// </summary>
	Vector3 m_tempPosition;
	/// <summary>
	/// On tablets, the result button currently held down; cleared on release or when the pointer
	/// leaves it.
	/// </summary>
	GameObject m_IsSelectButtonClick;
	/// <summary>
	/// On tablets, whether the previewed second pick adds targets (true) or removes them (false);
	/// read when the confirm button is pressed.
	/// </summary>
	bool m_IsAddClick;
	
	/// <summary>
	/// Per-question first number, second number and operator, indexed by m_currentTest; operator 1
	/// is addition and 2 is subtraction.
	/// </summary>
	int[] m_fristNumbers;
	int[] m_secondNumbers;
	int[] m_Operators;
    int m_fristNumberTemp;
    int m_secondNumberTemp;
		
	/// <summary>
	/// Number of questions; Finishr divides the count of correct questions by this to get progress.
	/// </summary>
	int m_maxTest = 7;
	int m_currentLevel;
	int m_currentTest;
	/// <summary>
	/// Outcome of the latest judgement, read by Finishr to choose the success or failure branch.
	/// </summary>
	bool m_currentTestIsCorrect;
	
	/// <summary>
	/// While true, MouseActions ignores all input so a running animation chain can finish.
	/// </summary>
	bool m_duringAnimation;
	/// <summary>
	/// False while the first number is being picked; set true once the first number has been judged
	/// correct and the second pick is expected.
	/// </summary>
	bool m_clickState;
	/// <summary>
	/// While true, Update keeps the number panel over the hovered target and its count.
	/// </summary>
	bool m_IsRefurbish;
	/// <summary>
	/// True during the result-button phase of levels 2 and 3; bird targets ignore input then.
	/// </summary>
	bool m_IsSelectButton;
	VectorLine m_line;
	/// <summary>
	/// Lines currently drawn; every SetLine call destroys and replaces them.
	/// </summary>
	List<VectorLine> m_listLines = new List<VectorLine>();
	/// <summary>
	/// Two reused end points handed to each new VectorLine.
	/// </summary>
	List<Vector2> m_linePos = new List<Vector2>()
	{
		Vector2.zero,
		Vector2.zero
	};
	
	/// <summary>
	/// Flags polled by Update: m_IsEndSetLine redraws the result lines and m_IsAddEndSetLine the
	/// addition lines, so lines follow dots that iTween is moving; m_IsEndNumber is read by
	/// FailedEffect.
	/// </summary>
	bool m_IsSubEndSetLine;
	bool m_IsAddEndSetLine;
	bool m_IsEndSetLine;
	bool m_IsEndNumber;
	
	/// <summary>
	/// Prefabs filled in by LoadAssetBundle; the fields that follow hold instances made from them.
	/// </summary>
	GameObject m_GreenGroundPrefab;
	GameObject m_BirdExpressionsFunctionGotPrefab;
	GameObject m_BirdExpressionsBirdTargetPrefab;
	GameObject m_BirdExpressionsSelectButtonPrefab;
	GameObject m_BirdExpressionsNumPanelPrefab;
	GameObject m_BirdExpressionsTargetTextPrefab;
	GameObject m_BirdExpressionsTargetOperatorPrefab;
	GameObject m_BirdExpressionsOutLineTextPrefab;
	GameObject m_BirdExpressionsOutLineOperatorPrefab;
    GameObject m_BirdExpressionsFillPrefab;
	
	GameObject m_GreenGround;
	GameObject m_FunctionGot;
	GameObject m_BirdTarget;
	GameObject m_SelectButton;
	GameObject m_SelectButtonManager;
	GameObject m_NumPanel;
	GameObject m_NumPanelText;
	GameObject m_FristNumber;
	GameObject m_SecondNumber;
	GameObject m_EqualSign;
	GameObject m_OutLineOperator;
	GameObject m_Result;
	GameObject m_Fill;
	/// <summary>
	/// Digits and operator produced by the player's picks; they fly into the expression and are
	/// judged against the outline slots.
	/// </summary>
	GameObject m_clickFristNumber;
	GameObject m_clickSecondNumber;
	GameObject m_clickOperator;
	GameObject m_clickResult;
	
	/// <summary>
	/// Parents for the per-question targets and expression parts, so ClearALLTarget can destroy
	/// each set with one call.
	/// </summary>
	GameObject m_BirdTargetGroup;
	GameObject m_OperatorGroup;
	
	/// <summary>
	/// Individual result buttons, the children of the select button's ButtonManager.
	/// </summary>
	List<Transform> m_selectButtonChildIst = new List<Transform>();
	/// <summary>
	/// The ten bird targets in index order, matching their names "0" to "9".
	/// </summary>
	List<GameObject> m_BirdTargetIst = new List<GameObject>();
	/// <summary>
	/// Dot/1 and Dot/2 children of the targets that make up the result; end dots are moved so the
	/// lines drawn from start dots converge on one point.
	/// </summary>
	List<GameObject> m_BirdStartDotIst  = new List<GameObject>();
	List<GameObject> m_BirdEndDotIst = new List<GameObject>();
	/// <summary>
	/// The same start and end dot pair, but only for the targets added in an addition step.
	/// </summary>
	List<GameObject> m_AddStartDotIst = new List<GameObject>();
	List<GameObject> m_AddEndDotIst = new List<GameObject>();
	/// <summary>
	/// Children of the outline-digit and filled-digit prefabs, indexed by the value they display.
	/// </summary>
	List<GameObject> m_OutLineNumbersIst = new List<GameObject>();
	List<GameObject> m_NumbersIst = new List<GameObject>();
	
	/// <summary>
	/// Slots inside m_FunctionGot where expression parts and the targets are placed; found once and
	/// repositioned for each question.
	/// </summary>
	GameObject m_FristNumGoalDot;
	GameObject m_SecondNumGoalDot;
	GameObject m_OperatorGoalDot;
	GameObject m_EqualSignGoalDot;
	GameObject m_ResultGoalDot;
	GameObject m_TargetGoalDot;
	GameObject m_NumPanelGoalDot;


    GameObject m_BackGroundPrefab;

    /// <summary>
    /// Scene background and the optional top strip layered over it.
    /// </summary>
    GameObject m_BackGround;
    GameObject m_BackGroundTop;
	#endregion
	
	#region Start
	
	/// <summary>
	/// Order matters: prefabs must be loaded before InitAllfont and InitBackGround read them, the
	/// question numbers must exist before BuildSectionUI reads m_fristNumbers, and InitBackGround
	/// creates the ground and m_FunctionGot that BuildSectionUI positions objects against.
	/// </summary>
	void Start ()
	{
		BuildCommonUI ();
		
		m_currentTest = 0;
		
		LoadAssetBundle ();
		InitAllfont();
		InitBackGround();
		
		InitGameVariables ();
		
		BuildSectionUI ();
	}
	
	#endregion
	
	#region Update
	
	/// <summary>
	/// Polls the state flags each frame, but only while the base class does not block the section
	/// through p_blocked.
	/// </summary>
	void Update ()
	{
		if (!p_blocked)
		{
			// Example: hovering target "2" sets m_buttonFristNum to 2, so the panel moves over
			// target index 2 and shows 3.
			if (m_IsRefurbish)
			{
                RefurbishNumPanel(m_buttonFristNum + 1);
			}
			// Redrawn every frame because iTween is moving the end dots; SetLine clears the
			// previous lines before drawing new ones.
			if (m_IsEndSetLine)
			{
				SetLine(m_BirdStartDotIst, m_BirdEndDotIst, 0f, 0f);
			}
			if (m_IsSubEndSetLine)
			{
			}
			if (m_IsAddEndSetLine)
			{
				SetLine(m_AddStartDotIst, m_AddEndDotIst, 0f, 0f);
			}
		}
	}
	//刷新面板数字
	private void RefurbishNumPanel(int Int)
	{
		// Int is a count, not an index, so the panel goes over target Int - 1; a count of zero or
		// less leaves the panel untouched.
		if (Int > 0)
		{
            m_NumPanel.transform.position = new Vector3(m_BirdTargetIst[Int - 1].transform.position.x, m_NumPanel.transform.position.y, 0);
			m_NumPanel.transform.Find("Text").GetComponent<TextMesh>().text = Int.ToString();
		}
	}
	#endregion

	#region LoadAssetBundle
	
	/// <summary>
	/// Must run before InitAllfont and InitBackGround, which read these prefabs.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_GreenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsGround");
		m_BirdExpressionsFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsFunctionGot");
		m_BirdExpressionsBirdTargetPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsBirdTarget");
		m_BirdExpressionsSelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsSelectButton");
		m_BirdExpressionsNumPanelPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsNumberPanel");
		m_BirdExpressionsTargetTextPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsTargetText");
		m_BirdExpressionsTargetOperatorPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsTargetOperator");
		m_BirdExpressionsOutLineTextPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsOutLineText");
		m_BirdExpressionsOutLineOperatorPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsOutLineOperator");
        m_BirdExpressionsFillPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsFill");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_0");
	}
    #endregion

    #region Init
    //初始化字体
	void InitAllfont()
	{
        // Sets the font and its material on the prefabs themselves, so every later instance of the
        // number panel and the result buttons uses ResourceManager's defaultChineseFont.
        m_BirdExpressionsNumPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_BirdExpressionsNumPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		foreach (Transform child in m_BirdExpressionsSelectButtonPrefab.transform.Find("ButtonManager"))
		{
			child.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont ;
			child.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		}		
	}
    //初始化游戏数据
	override protected void InitGameVariables()
    {
        // Generates all seven questions up front. Levels 0 and 2 always subtract and levels 1 and
        // 3 pick addition or subtraction at random; any other level leaves the operator and second
        // number at their default 0.
        m_currentLevel = GameController.Instance.currentLevel;

        m_fristNumbers = new int[m_maxTest];
        m_secondNumbers = new int[m_maxTest];
        m_Operators = new int[m_maxTest];
        bool control = false;
        bool flag = false;
        for (int i = 0; i < m_maxTest; i++)
        {
            control = true;
            while (control)
            {
                // Random.Range with int arguments excludes the upper bound, so this yields 2 to 4;
                // the loop retries until the value differs from the previous question's first
                // number.
                m_fristNumberTemp = UnityEngine.Random.Range(2, 5);
                if (i == 0)
                {
                    m_fristNumbers[i] = m_fristNumberTemp;
                    control = false;
                }
                else if (m_fristNumbers[i - 1] != m_fristNumberTemp)
                {
                    m_fristNumbers[i] = m_fristNumberTemp;
                    control = false;
                }
            }

            if (m_currentLevel == 0 || m_currentLevel == 2)
            {
                m_Operators[i] = 2;
            }
            else if (m_currentLevel == 1 || m_currentLevel == 3)
            {
                // Yields 1 or 2, because the upper bound is excluded.
                m_Operators[i] = UnityEngine.Random.Range(1, 3);
            }

            if (m_Operators[i] == 1)
            {
                flag = true;
                while (flag)
                {
                    // Retries values 1 to 4 until the sum is at most 5; example: a first number of
                    // 4 allows only 1, a first number of 2 allows 1 to 3.
                    m_secondNumberTemp = UnityEngine.Random.Range(1, 5);
                    if ((m_fristNumbers[i] + m_secondNumberTemp) <= 5)
                    {
                        m_secondNumbers[i] = m_secondNumberTemp;
                        flag = false;
                    }
                }
            }
            else if (m_Operators[i] == 2)
            {
                flag = true;
                while (flag)
                {
                    // Yields 1 to first - 1, so the difference is always at least 1 and the check
                    // passes on the first try; example: a first number of 3 gives 1 or 2.
                    m_secondNumberTemp = UnityEngine.Random.Range(1, m_fristNumbers[i]);
                    if ((m_fristNumbers[i] - m_secondNumberTemp) >= 0)
                    {
                        m_secondNumbers[i] = m_secondNumberTemp;
                        flag = false;
                    }
                }
            }
        }
    }
    //改变游戏背景
    void ChangeBackGround(GameObject BG)
    {
        // Half the visible height, used to put the top strip's upper edge at y = 6.
        float tempFloat = 6f;

        // Reuses the existing scene object named Background and only swaps its sprite.
        m_BackGround = GameObject.Find("Background");//当前文件为上层当前主界面
        //背景等于传进来的图片
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
        //当前造变栏有没有
        if(BG.transform.Find("Top") != null)
        {
            // Built only when the background prefab has a Top child; drawn at sorting order 90,
            // above sprites with lower sorting orders.
            m_BackGroundTop = new GameObject("BackgroundTop");
            m_BackGroundTop.AddComponent<SpriteRenderer>();
            m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
            m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
            m_BackGroundTop.transform.parent = m_BackGround.transform;
            // A local y of 6 minus half the strip's height puts its top edge at 6 relative to the
            // background.
            m_BackGroundTop.transform.localPosition = new Vector3(0f, tempFloat - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0f);
        }
        else
        {
            Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
        }

    }
    //初始化背景
    void InitBackGround()
    {
        //初始化游戏背景
        ChangeBackGround(m_BackGroundPrefab);

        // The status bar's top edge is placed at y = 6, and below the ground's bottom edge is
        // placed at y = -6.
        float tempFloat = 6f;
        //初始化通用状态栏
        p_statusBar.transform.position = new Vector3(0f, tempFloat - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0f);
        //初始化边栏数字预制
        foreach (Transform child in m_BirdExpressionsOutLineTextPrefab.transform)
		{
			// Child order matters: a value n is shown by instantiating the child at index n of
			// these lists.
			m_OutLineNumbersIst.Add(child.gameObject);
		}
        foreach (Transform child in m_BirdExpressionsTargetTextPrefab.transform)
		{
			m_NumbersIst.Add(child.gameObject);
		}
        //初始化绿草地
        m_GreenGround =  GameObject.Instantiate(m_GreenGroundPrefab);
        m_GreenGround.name = "GreenGround";
        // Stretches the ground to 16 units wide.
        m_GreenGround.transform.localScale = new Vector3(16f, 1f, 1f);
        m_GreenGround.transform.position = new Vector3(0, -tempFloat + m_GreenGround.GetComponent<Renderer>().bounds.extents.y, 0f);
        //初始化匹配框
        m_FunctionGot =  GameObject.Instantiate(m_BirdExpressionsFunctionGotPrefab);
        m_FunctionGot.name = "FunctionGotPrefab";
		// ClearALLTarget never destroys m_FunctionGot, so it and its goal dots last for the whole
		// section.
		m_FunctionGot.transform.position = Vector3.zero;
    }
    //初始化所需节点
	void InitPritAndAllDot()
	{
		// The slots are looked up only for the first question, because m_FunctionGot persists;
		// later questions reuse the stored references.
		if (m_currentTest == 0)
		{
            m_FristNumGoalDot = m_FunctionGot.transform.Find("FristNumGoalDot").gameObject;
            m_SecondNumGoalDot = m_FunctionGot.transform.Find("SecondNumGoalDot").gameObject;
            m_OperatorGoalDot = m_FunctionGot.transform.Find("OperatorGoalDot").gameObject;
            m_EqualSignGoalDot = m_FunctionGot.transform.Find("EqualSignGoalDot").gameObject;
            m_ResultGoalDot = m_FunctionGot.transform.Find("ResultGoalDot").gameObject;
            m_TargetGoalDot = m_FunctionGot.transform.Find("TargetGoalDot").gameObject;
            m_NumPanelGoalDot = m_FunctionGot.transform.Find("NumPanelGoalDot").gameObject;
		}
		
        // Expression layout along y = 3.2: operator at x 0, first number at -1, second at 1,
        // equals at 2 and result at 3.
        m_FristNumGoalDot.transform.localPosition = new Vector3(-1f, 3.2f, 0f);
        m_SecondNumGoalDot.transform.localPosition = new Vector3(1f, 3.2f, 0f);
        m_OperatorGoalDot.transform.localPosition = new Vector3(0f, 3.2f, 0f);
        m_EqualSignGoalDot.transform.localPosition = new Vector3(2f, 3.2f, 0f);
        m_ResultGoalDot.transform.localPosition = new Vector3(3f, 3.2f, 0f);
        m_TargetGoalDot.transform.localPosition = new Vector3(-4.5f, -2f, 0f);
        // The panel slot takes the target slot's x, so the hidden panel starts over the first
        // target.
        m_NumPanelGoalDot.transform.localPosition = new Vector3(m_TargetGoalDot.transform.position.x, 1f, 0f);
	}
    #endregion

    #region BuildSectionUI
    //初始化游戏主界面
    override protected void BuildSectionUI()
    {
        // The player is hidden until Finishr shows it, and is stood on top of the ground with
        // sorting order 20.
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        //初始化角色
        p_player.gameObject.SetActive(false);    
        p_player.transform.localScale = new Vector3(1f, 1f, 1f);
        p_player.transform.position = new Vector3(-7.5f, m_GreenGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

		// Order matters: the slots must be placed before targets and expression parts are
		// positioned from them, and the groups must exist before children are parented to them.
		InitPritAndAllDot();
        InitGroup();
        InitBirdTarget();
        InitOperator();
        // Only levels 2 and 3 need the result fill box and buttons; both stay hidden until
        // MoveOperatorAndShowSelectButton.
        if(m_currentLevel ==2 || m_currentLevel == 3)
        {
		InitFill();
		InitSelectButton();
		m_SelectButton.SetActive(false);			
        }		
		InitPanel();
	}

    void InitGroup()
	{
		m_BirdTargetGroup = new GameObject("BirdTargetGroup");
		m_BirdTargetGroup.transform.position = Vector3.zero;
		
		m_OperatorGroup = new GameObject("OperatorGroup");
		m_OperatorGroup.transform.position = Vector3.zero;
	}
	
	/// <summary>
	/// Creates ten targets named 0 to 9; the mouse handlers parse the name back into the index.
	/// </summary>
	void InitBirdTarget()
	{
		//生成鸟靶子
		for (int i = 0; i < 10; i++)
		{
			m_BirdTarget = GameObject.Instantiate(m_BirdExpressionsBirdTargetPrefab);
            m_BirdTarget.name = i.ToString();
			m_BirdTarget.transform.parent = m_BirdTargetGroup.transform;
            // The group sits at the origin, so the slot's world position works as a local
            // position; ArrangeTarget then spreads the targets out.
            m_BirdTarget.transform.localPosition = m_TargetGoalDot.transform.position;
			m_BirdTarget.AddComponent<OnMouseAction>();
			m_BirdTargetIst.Add(m_BirdTarget);
		}
		
		// Example with the slot at x = -4.5: the targets end up at -4.5, -3.5 and so on up to 4.5.
		ArrangeTarget(m_BirdTargetIst, 1f, 0f, ArrangeType.OneRowRandomNumHorizontal);
	}

    /// <summary>
    /// Gives each result button text drawn at sorting order 10, plus a 0.8 by 0.75 collider and an
    /// OnMouseAction when it lacks them, the same mouse component the bird targets carry.
    /// </summary>
    void InitSelectButton()
    {
	    m_SelectButton = GameObject.Instantiate(m_BirdExpressionsSelectButtonPrefab);
	    m_SelectButton.transform.position = new Vector3(2.5f, 3.8f, 0f);
	    m_SelectButton.name = "SelectButton";
	    m_SelectButtonManager = m_SelectButton.transform.Find("ButtonManager").gameObject;
	    //动画优化
	    foreach (Transform child in m_SelectButtonManager.transform)
	    {
		    iTween.ColorTo(child.gameObject, iTween.Hash("a", 0.5f, "time", 0));
		    child.Find("Text").GetComponent<SetSortingOrder>().sortingOrder = 10;
		    m_selectButtonChildIst.Add(child);
	    }
	    for (int i = 0; i < m_selectButtonChildIst.Count; i++)
	    {
		    iTween.ColorTo(m_selectButtonChildIst[i].gameObject, iTween.Hash("a", 1, "time", 0));

	    if (m_selectButtonChildIst[i].GetComponent<BoxCollider2D>() == null)
		    {
			    m_selectButtonChildIst[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.75f);
		    }
	    if (m_selectButtonChildIst[i].GetComponent<OnMouseAction>() == null)
		    {
			    m_selectButtonChildIst[i].gameObject.AddComponent<OnMouseAction>();
		    }
	    }
    }
	
	/// <summary>
	/// Builds the outline expression for the current question: the outline first number starts in
	/// the operator slot, while the second number and operator outline stay hidden until
	/// FristMoveAfter shows them.
	/// </summary>
	void InitOperator()
	{
		m_FristNumber = GameObject.Instantiate(m_OutLineNumbersIst[m_fristNumbers[m_currentTest]]);
		m_FristNumber.name = "FristNumber";
		m_FristNumber.transform.parent = m_OperatorGroup.transform;
		m_FristNumber.transform.localPosition = m_OperatorGoalDot.transform.position;
		
		m_SecondNumber = GameObject.Instantiate(m_OutLineNumbersIst[m_secondNumbers[m_currentTest]]);
		m_SecondNumber.name = "SecondNumber";
		m_SecondNumber.transform.parent = m_OperatorGroup.transform;
		m_SecondNumber.SetActive(false);
		
		m_OutLineOperator = GameObject.Instantiate(m_BirdExpressionsOutLineOperatorPrefab);
		m_OutLineOperator.transform.parent = m_OperatorGroup.transform;
        // The outline operator's name is set to Add or Sub; the second-number judgements compare
        // the player's operator name against it.
        if (m_Operators[m_currentTest] == 1)
        {
            m_OutLineOperator.transform.Find("Add").gameObject.SetActive(true);
            m_OutLineOperator.name = "Add";
            m_OutLineOperator.transform.localPosition = m_OperatorGoalDot.transform.position;
            m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
        }
        else if (m_Operators[m_currentTest] == 2)
        {
            m_OutLineOperator.transform.Find("Sub").gameObject.SetActive(true);
            m_OutLineOperator.name = "Sub";
            m_OutLineOperator.transform.localPosition = m_OperatorGoalDot.transform.position;
            m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
        }
		m_OutLineOperator.SetActive(false);
		
		// Its Equal and UnknownEqual children are revealed later, depending on the level.
		m_EqualSign = GameObject.Instantiate(m_BirdExpressionsTargetOperatorPrefab);
		m_EqualSign.name = "Equal";
		m_EqualSign.transform.parent = m_OperatorGroup.transform;	
		m_EqualSign.transform.localPosition = m_EqualSignGoalDot.transform.position;
	}
	
	/// <summary>
	/// Empty box shown in the result slot while the player chooses a result.
	/// </summary>
	void InitFill()
	{
		m_Fill = GameObject.Instantiate(m_BirdExpressionsFillPrefab);
		m_Fill.name = "Fill";
		m_Fill.transform.parent = m_OperatorGroup.transform;
		m_Fill.transform.localPosition = m_ResultGoalDot.transform.position;
		m_Fill.SetActive(false);
	}
	
	/// <summary>
	/// Panel showing the hovered count; hidden until a target is hovered.
	/// </summary>
	void InitPanel ()
	{
		m_NumPanel = GameObject.Instantiate (m_BirdExpressionsNumPanelPrefab);
        m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
		m_NumPanel.SetActive(false);
		m_NumPanelText = m_NumPanel.transform.Find("Text").gameObject;
	}

    #endregion


    #region Level
	
	/// <summary>
	/// Places each item relative to the one before it, so item 0 keeps its position. Only the two
	/// OneRow types are handled, and any other value leaves the positions unchanged; an empty list
	/// only logs an error.
	/// </summary>
	void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
	{
		if (Ist.Count > 0)
		{
			switch (arrangeType)
			{
			case ArrangeType.OneRowRandomNumHorizontal:
				for (int i = 1; i < Ist.Count; i++)
				{
					Ist[i].transform.position = Ist[i -1].transform.position + ObjdistanceX * new Vector3(1f, 0f, 0f);
				}
				break;
				
			case ArrangeType.OneRowRandomNumVertical:
				for (int i = 1; i < Ist.Count; i++)
				{
					Ist[i].transform.position = Ist[i -1].transform.position + ObjdistanceY * new Vector3(0f, 1f, 0f);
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
	/// Draws one line from obj to each item of objList, applying the x offsets to each end, after
	/// removing the previous lines.
	/// </summary>
	void SetLine(GameObject obj, List<GameObject> objList, float excursionObj, float excursionList)
	{
		ClearLine();
		for (int i = 0; i < objList.Count; i++)
		{
			m_linePos[0] = new Vector2(obj.transform.position.x + excursionObj, obj.transform.position.y);
			m_linePos[1] = new Vector2(objList[i].transform.position.x + excursionList, objList[i].transform.position.y);
			m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
			m_line.drawTransform = this.transform;
			m_line.color = Color.black;
			m_line.Draw();
			m_listLines.Add(m_line);
		}
		// When a canvas named VectorCanvas exists, it is switched to world space at sorting order
		// 10 so the lines sort among the sprites.
		if (GameObject.Find("VectorCanvas"))
		{
			GameObject VectorCanvas = GameObject.Find("VectorCanvas");
			VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent<Canvas>().sortingLayerName = "Default";
			VectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
		}
	}
	
	/// <summary>
	/// Pairs the lists by index, drawing a line from targetList[i] to objList[i] with the y offsets
	/// applied; targetList must have at least as many items as objList.
	/// </summary>
	void SetLine(List<GameObject> targetList, List<GameObject> objList, float excursionObj, float excursionList)
	{
		ClearLine();
		for (int i = 0; i < objList.Count; i++)
		{
			m_linePos[0] = new Vector2(targetList[i].transform.position.x, targetList[i].transform.position.y + excursionObj);
			m_linePos[1] = new Vector2(objList[i].transform.position.x, objList[i].transform.position.y + excursionList);
			m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
			m_line.drawTransform = this.transform;
			m_line.color = Color.black;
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
	/// Destroys the stored lines and empties the list, so the next SetLine starts from nothing.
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
	/// Ignored during an animation; otherwise rebuilds the same question, because m_currentTest is
	/// unchanged.
	/// </summary>
	void RedoCurrentTest()
	{
		if (!m_duringAnimation)
		{
			ChangeiOSConfirmButton (false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}
	
	/// <summary>
	/// Tablet input: hovering a target only previews and records a pick, and the confirm button
	/// commits it, while a result button commits on release. MouseActions' desktop path commits on
	/// click instead.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		switch (eventString)
		{
		case "enter":
			// Checking m_IsSelectButton keeps the bird targets inert during the result-button
			// phase.
			if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton)
			{
				if (m_clickState)
				{
					for (int i = 0; i < m_BirdTargetIst.Count; i++)
					{
						m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
						m_BirdTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(false);
						m_BirdTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(false);
					}
					for (int i = 0; i <= m_buttonFristNum; i++)
					{
						m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					}
					// A pick beyond the first index previews addition. Example: first index 1 and
					// hovering 3 mark targets 2 and 3 as added, giving second index 3 and a result
					// count of 4.
					if (int.Parse(m_buttonName.name) > m_buttonFristNum)
					{
						m_IsAddClick = true;
						m_buttonSecondNum = int.Parse(m_buttonName.name);
						m_buttonNum = m_buttonSecondNum + 1;
						for (int i = m_buttonFristNum + 1; i <= m_buttonSecondNum; i++)
						{
							m_BirdTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(true);
						}	
					}
					else
					{
						// Otherwise the hovered target and every target up to the first index are
						// marked for removal, and the last remaining index is one less. Example:
						// first index 3 and hovering 1 remove targets 1 to 3, leaving index 0 and
						// a count of 1.
						m_IsAddClick = false;
						m_buttonSecondNum = int.Parse(m_buttonName.name) - 1;
						m_buttonNum = m_buttonSecondNum + 1;
						for (int i = m_buttonSecondNum + 1; i <= m_buttonFristNum; i++)
						{
							m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
							m_BirdTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(true);
						}
					}
					ChangeiOSConfirmButton (true);
				}
				else
				{
					// First-number preview: shows Enter on targets 0 to the hovered index and lets
					// Update move the panel over it.
					m_IsRefurbish = false;
					m_NumPanel.SetActive(false);
					for (int i = 0; i < m_BirdTargetIst.Count; i++)
					{
						m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
					}
					m_buttonFristNum = int.Parse(m_buttonName.name);
					m_IsRefurbish = true;
					m_NumPanel.SetActive(true);
					for (int i = 0; i <= m_buttonFristNum; i++)
					{
						m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					}
					ChangeiOSConfirmButton (true);
				}
			}
			break;
		case "exit":
			// Clears the pressed highlight only when the pointer leaves the button that was
			// pressed.
			if (m_buttonName.transform.parent.name == "ButtonManager" && sender == m_IsSelectButtonClick)
			{
				for (int i = 0; i < m_selectButtonChildIst.Count; i++)
				{
					m_selectButtonChildIst[i].transform.Find("Rim").gameObject.SetActive(false);
					
					m_selectButtonChildIst[i].transform.Find("Button").GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 1f);
				}
				m_IsSelectButtonClick = null;
			}
			break;
		case "down":
        // The confirm button commits what the last hover recorded; m_buttonName still points to
        // the hovered target because the confirm button is never stored there.
        if (sender == p_iOSConfirmButton)
        {

                if (!m_IsSelectButton)//是否选择数字
				{
					// Second pick: AgainClickBird gathers the line dots before the removal or
					// addition animation starts.
					if (m_clickState)
					{
						m_duringAnimation = true;
						if (!m_IsAddClick)
						{
							AgainClickBird();
							for (int i = m_buttonSecondNum + 1; i <= m_buttonFristNum; i++)
							{
								m_BirdTargetIst[i].transform.Find("SubTarget/Arrows").gameObject.SetActive(false);
								m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
							}
							MoveSubBirdTarget();
						}
						else
						{
							AgainClickBird();
							for (int i = m_buttonFristNum + 1; i <= m_buttonSecondNum; i++)
							{
								m_BirdTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(false);
								m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
							}
							m_IsAddEndSetLine = true;
							MoveAddSetLineDot();
						}
					}
					else
					{
						// First pick: m_buttonFristNum was already set on hover; the panel fades
						// out while the chosen digit flies out of it.
						m_duringAnimation = true;
						for (int i = 0; i <= m_buttonFristNum; i++)
						{
							m_BirdTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
							m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						}
                        m_IsRefurbish = true;
						//重新设置数字面板
                        m_NumPanel.SetActive(true);
                        iTween.ColorTo(m_NumPanel, iTween.Hash("a", 0, "time", 0.5f));
						
						HideUnnecessaryBirdTarget();
						ProduceFristNum();
					}
				}
              // The confirm button is disabled after every press and enabled again by the next
              // hover.
              ChangeiOSConfirmButton(false);
		}
			else if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
			{
				// Pressing a result button only records and highlights it; the release commits it.
				m_IsSelectButtonClick = sender;
				m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
				m_buttonName.transform.Find("Button").GetComponent<SpriteRenderer>().color = new Color(0.6f, 0.6f, 0.6f, 1f);
				
				m_buttonNameNumberText = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);
			}			
			break;
		case "up":
			// Commits only if a result button was pressed first.
			if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButtonClick != null  && m_IsSelectButton)
			{
				m_duringAnimation = true;
				ClickButton();
                m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
                m_IsSelectButtonClick = null;
			}
			break;
		}
	}
	
	/// <summary>
	/// Order matters: an animation blocks all input, then the base class handles the event, then a
	/// blocked section stops here. Redo is checked before status-bar senders are dropped.
	/// </summary>
	override protected void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
		{
			return;
		}
		
		base.MouseActions (sender, eventString);
		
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
		// The confirm button is not stored, so the tablet handler can still read the hovered
		// target.
		if (sender != p_iOSConfirmButton)
		{
			m_buttonName = sender;	
		}
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			switch (eventString)
			{
			case "enter":
				if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
				{
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
				}
				
				if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton)
				{
					if (m_clickState)
					{
						// Desktop hover preview; unlike the tablet path it records nothing,
						// because the click below works out the picks again.
						if (int.Parse(m_buttonName.name) > m_buttonFristNum)
						{
							for (int i = m_buttonFristNum + 1; i <= int.Parse(m_buttonName.name); i++)
							{
								m_BirdTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(true);
							}	
						}
						else
						{
							for (int i = int.Parse(m_buttonName.name); i <= m_buttonFristNum; i++)
							{
								m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
								m_BirdTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(true);
							}
						}
					}
					else
					{
						// Hovering during the first phase records the first index and shows the
						// panel.
						m_buttonFristNum = int.Parse(m_buttonName.name);
						m_IsRefurbish = true;
						
						m_NumPanel.SetActive(true);
						for (int i = 0; i <= int.Parse(m_buttonName.name); i++)
						{
							m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						}
					}
				}
				break;	
				
			case "exit":
				if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
				{
					m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
				}
				
				if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton)
				{
					if (m_clickState)
					{
						for (int i = 0; i < m_BirdTargetIst.Count; i++)
						{
							m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
							m_BirdTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(false);
							m_BirdTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(false);
						}
						for (int i = 0; i <= m_buttonFristNum; i++)
						{
							m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						}
					}
					else
					{
						// Leaving a target before the first pick puts the panel back in its slot
						// with the text 0.
						m_IsRefurbish = false;
						m_NumPanel.SetActive(false);
						m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
						m_NumPanel.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();
								
						for (int i = 0; i < m_BirdTargetIst.Count; i++)
						{
							m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
						}
					}
				}
				break;	
				
			case "down":
				// On desktop, clicking a result button commits at once.
				if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton)
				{
					m_duringAnimation = true;
					m_buttonNameNumberText = int.Parse(m_buttonName.transform.Find("Text").GetComponent<TextMesh>().text);
					ClickButton();
					m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
				}
				
				if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton)
				{
					if (m_clickState)
					{
						m_duringAnimation = true;
						// Clicking at or below the first index subtracts, and m_buttonSecondNum
						// becomes one below the clicked index. Example: first 3 and a click on 1
						// give second 0, removing three birds and leaving one.
						if (m_buttonFristNum >= int.Parse(m_buttonName.name))
						{
							m_buttonSecondNum = int.Parse(m_buttonName.name) - 1;
							m_buttonNum = m_buttonSecondNum + 1;
							AgainClickBird();
							for (int i = m_buttonSecondNum + 1; i <= m_buttonFristNum; i++)
							{
								m_BirdTargetIst[i].transform.Find("SubTarget").gameObject.SetActive(true);
								m_BirdTargetIst[i].transform.Find("SubTarget/Arrows").gameObject.SetActive(false);
								m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
							}
							MoveSubBirdTarget();
						}
						else
						{
							// Clicking beyond the first index adds every target up to and
							// including the clicked one.
							m_buttonSecondNum = int.Parse(m_buttonName.name);
							m_buttonNum = m_buttonSecondNum + 1;
							AgainClickBird();
							for (int i = m_buttonFristNum + 1; i <= m_buttonSecondNum; i++)
							{
								m_BirdTargetIst[i].transform.Find("AddTarget").gameObject.SetActive(false);
								m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
							}
							m_IsAddEndSetLine = true;
							MoveAddSetLineDot();
						}
					}
					else
					{
						// First pick: shows Enter on the chosen targets, hides Idle on all the
						// others and sends the count's digit toward the expression.
						m_buttonFristNum = int.Parse(m_buttonName.name);
						for (int i = 0; i <= m_buttonFristNum; i++)
						{
							m_BirdTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
							m_BirdTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						}
						RefurbishNumPanel(m_buttonFristNum + 1);
						m_IsRefurbish = true;
						
						//重新设置数字面板
						m_NumPanel.SetActive(true);
						iTween.ColorTo(m_NumPanel, iTween.Hash("a", 0, "time", 0.5f));
						
			        	m_duringAnimation = true;
			        	HideUnnecessaryBirdTarget();
						ProduceFristNum();
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Hides the Idle child of every target past the first pick.
	/// </summary>
	void HideUnnecessaryBirdTarget()
	{
		for (int i = m_buttonFristNum + 1; i < m_BirdTargetIst.Count; i++)
		{
			m_BirdTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Collects line dots for targets 0 to m_buttonSecondNum, the birds in the result, and for
	/// addition also for the added targets first + 1 to second. For subtraction the second loop
	/// adds nothing, because second is below first; only ClearALLTarget empties these lists.
	/// </summary>
	void AgainClickBird()
	{
		for (int i = 0; i < m_buttonSecondNum + 1; i++)
		{
			m_BirdStartDotIst.Add(m_BirdTargetIst[i].transform.Find("Dot/1").gameObject);
			m_BirdEndDotIst.Add(m_BirdTargetIst[i].transform.Find("Dot/2").gameObject);
		}
		for (int i = m_buttonFristNum + 1; i < m_BirdTargetIst.Count; i++)
		{
			if (i <= m_buttonSecondNum)
			{
				m_AddStartDotIst.Add(m_BirdTargetIst[i].transform.Find("Dot/1").gameObject);
				m_AddEndDotIst.Add(m_BirdTargetIst[i].transform.Find("Dot/2").gameObject);
			}
		}
	}
	
	/// <summary>
	/// Freezes the panel and spawns the digit for the chosen count at the panel's text; after a 0.5
	/// s fade-in it moves to just below the operator slot, where the outline first number waits,
	/// and then JudgeFristText runs.
	/// </summary>
	void ProduceFristNum()
	{
		m_IsRefurbish = false;
        m_clickFristNumber = Instantiate(m_NumbersIst[m_buttonFristNum + 1], new Vector3(m_NumPanel.transform.Find("Text").position.x, m_NumPanel.transform.Find("Text").position.y, m_NumPanel.transform.Find("Text").position.z), Quaternion.identity);
		m_clickFristNumber.transform.parent = m_OperatorGroup.transform;
		
		iTween.ColorFrom(m_clickFristNumber, iTween.Hash("a", 0, "time", 0.5f , "delay", 0.5f));
		iTween.MoveTo (m_clickFristNumber, iTween.Hash("position", new Vector3 (m_OperatorGoalDot.transform.position.x, m_OperatorGoalDot.transform.position.y - 0.7f, m_OperatorGoalDot.transform.position.z), "time", 1, "delay", 1f, "oncomplete", "JudgeFristText", "oncompletetarget", this.gameObject));
		
	}
	
	void JudgeFristText()
	{
		// Compares the count, one more than the picked index, with the question's first number.
		m_currentTestIsCorrect = m_buttonFristNum + 1 == m_fristNumbers[m_currentTest];
		if (m_currentTestIsCorrect)
		{
			iTween.MoveTo (m_clickFristNumber, iTween.Hash("position", m_OperatorGoalDot.transform.position, "time", 1, "delay", 0, "easetype", iTween.EaseType.easeInBack, "oncomplete", "MoveFristText", "oncompletetarget", this.gameObject));
		}
		else
		{
			// Wrong: the digit turns red and drops onto the ground, and the chain ends in Finishr.
			m_clickFristNumber.GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_clickFristNumber, iTween.Hash("position", new Vector3(m_clickFristNumber.transform.position.x, m_GreenGround.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0f), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "Finishr", "oncompletetarget", this.gameObject));
		}
	}
	
	void MoveFristText()
	{
		m_duringAnimation = false;
		
		// Input unlocks here and the second-pick phase begins.
		m_clickState = true;
		m_FristNumber.SetActive(false);
		m_clickFristNumber.GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
		// The green digit settles in the first-number slot at x = -1, after which the second
		// outline and operator appear.
		iTween.MoveTo (m_clickFristNumber, iTween.Hash("position", m_FristNumGoalDot.transform.position, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "FristMoveAfter", "oncompletetarget", this.gameObject));
	}
	
	void FristMoveAfter()
	{
		m_SecondNumber.SetActive(true);
		m_OutLineOperator.SetActive(true);
	}
	
	/// <summary>
	/// Moves every addition end dot to one point while Update redraws the addition lines toward it.
	/// </summary>
	void MoveAddSetLineDot ()
	{
		// x is the middle of the added targets: slot x + (first + 1) + (added - 1) / 2. Example
		// with slot -4.5, first 1 and second 3: -4.5 + 2 + 0.5 = -2.0, midway between targets 2
		// and 3.
		m_tempPosition = new Vector3(m_TargetGoalDot.transform.position.x + (m_buttonFristNum + 1) * 1 + (m_buttonSecondNum - m_buttonFristNum - 1) * 1 / 2f, m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 0.5f, 0f);
		for (int i = 0; i < m_AddEndDotIst.Count; i++)
		{
			// Only the last dot's tween carries the callback, so the next step starts once, after
			// all the dots have moved together.
			if (i == m_AddEndDotIst.Count - 1)
			{
				iTween.MoveTo (m_AddEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceSecondAddText", "oncompletetarget", this.gameObject));
			}
			else
			{
				iTween.MoveTo (m_AddEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}
	
	void ProduceSecondAddText()
	{
		// The digit shows the added count, second - first, placed 0.5 to the right of the
		// convergence point, with the plus sign 0.5 to its left.
		m_clickSecondNumber = GameObject.Instantiate(m_NumbersIst[m_buttonSecondNum - m_buttonFristNum]);
		m_clickSecondNumber.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + (m_buttonFristNum + 1) * 1 + (m_buttonSecondNum - m_buttonFristNum - 1) * 1 / 2f + 0.5f, m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 1f, 0f);
		m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
		
		m_clickOperator = GameObject.Instantiate(m_BirdExpressionsTargetOperatorPrefab);
		m_clickOperator.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + (m_buttonFristNum + 1) * 1 + (m_buttonSecondNum - m_buttonFristNum - 1) * 1 / 2f - 0.5f, m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 1f, 0f);
		m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 255);
		m_clickOperator.transform.Find("Add").gameObject.SetActive(true);
		m_clickOperator.name = "Add";
		m_clickOperator.transform.parent = m_OperatorGroup.transform;
		
		
		Invoke("MoveAddSecondText", 0.5f);
	}
	
	void MoveAddSecondText()
	{
		// Stops Update from redrawing the addition lines before clearing them.
		m_IsAddEndSetLine = false;
		ClearLine();
		iTween.MoveTo (m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y - 0.7f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeAddSecondText", "oncompletetarget", this.gameObject));
		iTween.MoveTo (m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y - 0.7f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
	}

	void JudgeAddSecondText()
	{
		// Correct only when the question's operator is addition and the added count equals the
		// question's second number.
		m_currentTestIsCorrect = (m_OutLineOperator.name == m_clickOperator.name && m_secondNumbers[m_currentTest] == m_buttonSecondNum - m_buttonFristNum);
		if (m_currentTestIsCorrect)
		{
			iTween.MoveTo (m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "SecondMoveAfter", "oncompletetarget", this.gameObject));
			iTween.MoveTo (m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
		}
		else
		{
			m_clickSecondNumber.GetComponent<SpriteRenderer>().color = Color.red;
			m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("position", new Vector3(m_clickSecondNumber.transform.position.x, m_GreenGround.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0f), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "Finishr", "oncompletetarget", this.gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("position", new Vector3(m_clickOperator.transform.position.x, m_GreenGround.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0f), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
		}
	}
	
	void SecondMoveAfter()
	{
		m_SecondNumber.SetActive(false);
		m_OutLineOperator.SetActive(false);
		if (m_currentLevel == 0 || m_currentLevel == 1)
		{
			m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);	
		}
		else if (m_currentLevel == 2 || m_currentLevel == 3)
		{
			m_EqualSign.transform.Find("UnknownEqual").gameObject.SetActive(true);	
		}
		m_clickSecondNumber.GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
		m_clickOperator.transform.Find("Add").GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
		
		// Some of these dots are the addition end dots moved earlier, so they are snapped back
		// before the result lines are drawn from them.
		for (int i = 0; i < m_BirdEndDotIst.Count; i++)
		{
			m_BirdEndDotIst[i].transform.localPosition = Vector3.zero;
		}
		
		// Levels 0 and 1 go straight to counting the result; levels 2 and 3 shift the expression
		// group down and left, then open the result buttons.
		if (m_currentLevel == 0 || m_currentLevel == 1)
		{
			Invoke ("MoveBirdSetLineDot", 0.5f);
		}
		else if (m_currentLevel == 2 || m_currentLevel == 3)
		{
			iTween.MoveTo (m_OperatorGroup, iTween.Hash("position", new Vector3(-0.5f, -0.8f, 0f), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			Invoke("MoveOperatorAndShowSelectButton",1f);
		}
	}
	
	/// <summary>
	/// Shrinks each removed target, from m_buttonSecondNum + 1 to m_buttonFristNum, while moving it
	/// to y = 0 over 0.5 s; the digit is spawned 0.4 s later.
	/// </summary>
	void MoveSubBirdTarget()
	{
		for (int i = m_buttonSecondNum + 1; i < m_buttonFristNum + 1; i++)
		{
			iTween.ScaleTo (m_BirdTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", i, "oncompletetarget", this.gameObject));
			iTween.MoveTo (m_BirdTargetIst[i], iTween.Hash("y", 0, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompletetarget", this.gameObject));
		}
		Invoke ("ProduceSecondSubText", 0.4f);
	}
	
	void HideSubBirdTarget(int Int)
	{
        m_BirdTargetIst[Int].gameObject.SetActive(false);
	}
	
	void ProduceSecondSubText()
	{
		// Shows the removed count, first - second, above the highest picked target, with the minus
		// sign one unit to its left. Example: slot -4.5 and first 3 put the digit at x = -1.5.
		m_clickSecondNumber = GameObject.Instantiate(m_NumbersIst[m_buttonFristNum - m_buttonSecondNum]);
		m_clickSecondNumber.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + m_buttonFristNum * 1, m_TargetGoalDot.transform.position.y + 0.8f, 0f);
		m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
		
		m_clickOperator = GameObject.Instantiate(m_BirdExpressionsTargetOperatorPrefab);
		m_clickOperator.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + m_buttonFristNum * 1 - 1f, m_TargetGoalDot.transform.position.y + 0.8f, 0f);
		m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 255);
		m_clickOperator.transform.Find("Sub").gameObject.SetActive(true);
		m_clickOperator.name = "Sub";
		m_clickOperator.transform.parent = m_OperatorGroup.transform;
		
		Invoke ("MoveSubSecondText", 0.5f);
	}
	
	void MoveSubSecondText()
	{
		iTween.MoveTo (m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y - 0.7f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeSubSecondText", "oncompletetarget", this.gameObject));
		iTween.MoveTo (m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y - 0.7f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
	}
	
	void JudgeSubSecondText()
	{
		// Correct only when the question's operator is subtraction and the removed count, (first +
		// 1) - (second + 1), equals the question's second number.
		m_currentTestIsCorrect = (m_OutLineOperator.name == m_clickOperator.name && m_secondNumbers[m_currentTest] == (m_buttonFristNum + 1) - (m_buttonSecondNum + 1));
		if (m_currentTestIsCorrect)
		{
			iTween.MoveTo (m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "SubSecondMoveAfter", "oncompletetarget", this.gameObject));
			iTween.MoveTo (m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
		}
		else
		{
			m_clickSecondNumber.GetComponent<SpriteRenderer>().color = Color.red;
			m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_clickSecondNumber, iTween.Hash("position", new Vector3(m_clickSecondNumber.transform.position.x, m_GreenGround.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0f), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "Finishr", "oncompletetarget", this.gameObject));
            iTween.MoveTo(m_clickOperator, iTween.Hash("position", new Vector3(m_clickOperator.transform.position.x, m_GreenGround.GetComponent<Renderer>().bounds.max.y + m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0f), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack));
		}
	}
	
	/// <summary>
	/// Same as SecondMoveAfter except that no end dots need resetting, because subtraction never
	/// moved them.
	/// </summary>
	void SubSecondMoveAfter()
	{
		m_SecondNumber.SetActive(false);
		m_OutLineOperator.SetActive(false);
		if (m_currentLevel == 0 || m_currentLevel == 1)
		{
			m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);	
		}
		else if (m_currentLevel == 2 || m_currentLevel == 3)
		{
			m_EqualSign.transform.Find("UnknownEqual").gameObject.SetActive(true);	
		}
		m_clickSecondNumber.GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
		m_clickOperator.transform.Find("Sub").GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
		
		if (m_currentLevel == 0 || m_currentLevel == 1)
		{
			Invoke ("MoveBirdSetLineDot", 0.5f);
		}
		else if (m_currentLevel == 2 || m_currentLevel == 3)
		{
			iTween.MoveTo (m_OperatorGroup, iTween.Hash("position", new Vector3(-0.5f, -0.8f, 0f), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			Invoke("MoveOperatorAndShowSelectButton",1f);
		}
	}
	
	/// <summary>
	/// Unlocks input and opens the result-button phase.
	/// </summary>
	void MoveOperatorAndShowSelectButton()
	{
		m_duringAnimation = false;
		
		m_IsSelectButton = true;
		m_Fill.SetActive(true);
		m_SelectButton.SetActive(true);
	}
	
	/// <summary>
	/// The chosen value's outline digit fills the result slot; it uses the same local position
	/// under the shifted group as the fill box, so it lands where the box was.
	/// </summary>
	void ClickButton()
	{
		m_Fill.SetActive(false);
		m_SelectButton.SetActive(false);
        m_Result = GameObject.Instantiate(m_OutLineNumbersIst[m_buttonNameNumberText]);
		m_Result.name = "Result";
		m_Result.transform.parent = m_OperatorGroup.transform;
		m_Result.transform.localPosition = m_ResultGoalDot.transform.position;
		
		Invoke("MoveBirdSetLineDot", 0.5f);
	}
	
	/// <summary>
	/// With m_IsEndSetLine set, Update redraws a line from each start dot to its end dot while all
	/// the end dots converge.
	/// </summary>
	void MoveBirdSetLineDot()
	{
		m_IsEndSetLine = true;
		// x is the middle of the remaining targets: slot x + (m_buttonNum - 1) / 2. Example with
		// slot -4.5 and a count of 4: -4.5 + 1.5 = -3.0, midway between targets 0 and 3.
		m_tempPosition = new Vector3(m_TargetGoalDot.transform.position.x + (m_buttonNum - 1) * 1 / 2f, m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 0.5f, 0f);
		for (int i = 0; i < m_BirdEndDotIst.Count; i++)
		{
			if (i == m_BirdEndDotIst.Count - 1)
			{
				iTween.MoveTo (m_BirdEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ProduceResultText", "oncompletetarget", this.gameObject));
			}
			else
			{
				iTween.MoveTo (m_BirdEndDotIst[i], iTween.Hash("position", m_tempPosition, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}
	
	void ProduceResultText()
	{
        // Black digit of the true result count, placed 1 above the convergence point.
        m_clickResult = GameObject.Instantiate(m_NumbersIst[m_buttonSecondNum + 1]);
		m_clickResult.transform.position = new Vector3(m_TargetGoalDot.transform.position.x + (m_buttonNum - 1) * 1 / 2f, m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 1f, 0f);
		m_clickResult.GetComponent<SpriteRenderer>().color = Color.black;
		m_clickResult.transform.parent = m_OperatorGroup.transform;
		
		Invoke("MoveResultText", 0.5f);
	}
	
	/// <summary>
	/// Stops the result-line redraw and removes the lines before the digit moves.
	/// </summary>
	void MoveResultText()
	{
		m_IsEndSetLine = false;
		ClearLine();
		
		// Levels 0 and 1 put the digit straight into the result slot; levels 2 and 3 move it under
		// the chosen result so it can be judged.
		if (m_currentLevel == 0 || m_currentLevel == 1)
		{
			iTween.MoveTo (m_clickResult, iTween.Hash("position", new Vector3(m_ResultGoalDot.transform.position.x, m_ResultGoalDot.transform.position.y, 0f), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "ResultMoveAfter", "oncompletetarget", this.gameObject));
		}
		else if (m_currentLevel == 2 || m_currentLevel == 3)
		{
			iTween.MoveTo (m_clickResult, iTween.Hash("position", new Vector3(m_Result.transform.position.x, m_Result.transform.position.y - 0.7f, 0f), "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "JudgeResultText", "oncompletetarget", this.gameObject));
		}

	}
	
	void JudgeResultText()
	{
        // Correct when the chosen button's number equals the real count, m_buttonSecondNum + 1.
        m_currentTestIsCorrect = m_buttonNameNumberText == m_buttonSecondNum + 1;
		if (m_currentTestIsCorrect)
		{
			iTween.MoveTo (m_clickResult, iTween.Hash("position", m_Result.transform.position, "time", 1, "delay", 0, "easetype", iTween.EaseType.easeInBack, "oncomplete", "ResultMoveAfter", "oncompletetarget", this.gameObject));
		}
		else
		{
			m_clickResult.GetComponent<SpriteRenderer>().color = Color.red;
            iTween.MoveTo(m_clickResult, iTween.Hash("position", new Vector3(m_clickResult.transform.position.x, m_GreenGround.GetComponent<Renderer>().bounds.max.y + m_clickResult.GetComponent<Renderer>().bounds.extents.y - 0.2f, 0f), "time", 1, "delay", 1f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "Finishr", "oncompletetarget", this.gameObject));
		}
	}
	
	void ResultMoveAfter()
	{
		// m_Result is only created by ClickButton, on levels 2 and 3.
		if (m_Result != null)
		{
			m_Result.SetActive(false);
		}
		
		if (m_currentLevel == 0 || m_currentLevel == 1)
		{
			m_EqualSign.transform.Find("Equal").GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
		}
		else if (m_currentLevel == 2 || m_currentLevel == 3)
		{
			// Swaps the placeholder equals sign for the green one.
			m_EqualSign.transform.Find("Equal").GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);	
			m_EqualSign.transform.Find("Equal").gameObject.SetActive(true);
			m_EqualSign.transform.Find("UnknownEqual").gameObject.SetActive(false);
		}
		
		m_clickResult.GetComponent<SpriteRenderer>().color = new Color32(0, 153, 0, 255);
		Invoke("Finishr", 0.5f);
	}
	#endregion




    #region Finishr
    /// <summary>
    /// Reached after the last correct step or after any wrong one. A correct answer advances
    /// m_currentTest and reports progress; example: after the third correct question progress is 3
    /// / 7, about 0.43.
    /// </summary>
    void Finishr()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float progress = ((float)m_currentTest) / ((float)m_maxTest);
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            // Failure shows the beacon at the spot FailedEffect picks and reports failure without
            // advancing m_currentTest.
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    void FailedEffect()
    {
        // When m_IsEndNumber is set, the beacon sits 0.3 left of the result slot; otherwise it
        // goes to x = -0.3.
        if (m_IsEndNumber)
        {
            p_beaconMiddle.transform.position = new Vector3(m_ResultGoalDot.transform.position.x - 0.3f, 0, 0);
        }
        else
        {
            p_beaconMiddle.transform.position = new Vector3(-0.3f, 0, 0);
        }
    }

    #endregion
	
	/// <summary>
	/// Destroys only the per-question objects and empties the lists built from them; the
	/// background, ground, m_FunctionGot and the digit prefab lists stay for the next question.
	/// </summary>
	void ClearALLTarget() 
	{
		if (m_BirdTargetGroup != null) 
		{
			Destroy (m_BirdTargetGroup); 
		}	
		if (m_OperatorGroup != null) 
		{
			Destroy (m_OperatorGroup); 
		}
		if (m_SelectButton != null) 
		{
			Destroy (m_SelectButton); 
		}
				if (m_NumPanel != null) 
		{
			Destroy (m_NumPanel); 
		}
		
		m_selectButtonChildIst.Clear ();
		
		m_AddStartDotIst.Clear ();
		m_AddEndDotIst.Clear ();
		
		m_BirdTargetIst.Clear ();
		m_BirdStartDotIst.Clear ();
		m_BirdEndDotIst.Clear ();
		
		ClearLine ();
	}
	
	/// <summary>
	/// Resets every per-question flag and pick before rebuilding, so the two-phase input starts
	/// over for the question at m_currentTest.
	/// </summary>
	protected override void NewTest()
	{
		ClearALLTarget ();
		
		m_duringAnimation = false;
		
		m_IsSelectButton = false;
		
		m_buttonFristNum = 0;
		m_buttonSecondNum = 0;
		m_buttonNum = 0;
		
		m_clickState = false;
		m_IsRefurbish = false;
		m_IsSubEndSetLine = false;
		m_IsAddEndSetLine = false;
		m_IsEndSetLine = false;
		m_IsEndNumber = false;

		m_IsSelectButtonClick = null;
		m_IsAddClick = false;
		
		BuildSectionUI ();
	}

	/// <summary>
	/// ArrangeTarget handles only the two OneRow values.
	/// </summary>
	enum ArrangeType
	{
		OneRowRandomNumHorizontal = 0,
		OneRowRandomNumVertical = 1,
		MoreRowFixedNumHorizontal = 2,
		MoreRowFixedNumVertical = 3,
	}
}
