/*
 * Runs one section of a counting game in which the player builds an addition sentence by choosing
 * birds. A first pick sets how many birds form the first number, a second pick either adds birds
 * to the right or removes birds from that group, and a final step shows the total. Start loads
 * prefabs, draws the fixed scene and generates seven exercises, and BuildSectionUI then lays out
 * ten birds and the expression slots for the current exercise. Input arrives through MouseActions
 * (or iOSMouseActions on tablets), and each commit starts a chain of iTween callbacks and Invoke
 * delays that judges the answer and ends in Finish. Shared flags such as m_clickState,
 * m_IsSelectButton and m_duringAnimation tell the handlers which phase is active, while Update
 * redraws connecting lines every frame and NewTest tears down and rebuilds each exercise.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

public class BirdExpressionsAdditionManager : SectionManager
{
	/// <summary>
	/// Layout modes for ArrangeTarget; its switch acts on the two one-row values, placing each
	/// object a fixed step from the one before it.
	/// </summary>
	private enum ArrangeType
	{
		OneRowRandomNumHorizontal,
		OneRowRandomNumVertical,
		MoreRowFixedNumHorizontal,
		MoreRowFixedNumVertical
	}
	
	/// <summary>
	/// The object that last raised a mouse event, other than the iOS confirm button; handlers parse
	/// its name as a bird index, or read its parent's name to tell birds from select buttons.
	/// </summary>
	private GameObject m_buttonName;

	/// <summary>
	/// Index of the last bird in the first group, so the first number equals this value plus one;
	/// e.g. picking the bird named "2" stores 2 and means the number 3.
	/// </summary>
	private int m_buttonFristNum;
	/// <summary>
	/// Index of the last bird still counted after the second pick: the picked index when adding,
	/// the picked index minus one when removing.
	/// </summary>
	private int m_buttonSecondNum;
	/// <summary>
	/// Number of birds in the final total, always m_buttonSecondNum plus one; MoveBirdSetLineDot
	/// and ProduceResultText use it to centre the total over birds 0 to m_buttonSecondNum.
	/// </summary>
	private int m_buttonNum;
	/// <summary>
	/// Value parsed from the text of the select button chosen in level 1; ClickButton shows it and
	/// JudgeResultText compares it with the bird total.
	/// </summary>
	private int m_buttonNameNumberText;


	/// <summary>
	/// Meeting point shared by a set of moving line end dots, computed fresh by MoveAddSetLineDot
	/// and MoveBirdSetLineDot.
	/// </summary>
	private Vector3 m_tempPosition;

	/// <summary>
	/// On tablets, the select button that was pressed and not yet released; an "exit" clears it so
	/// that a later "up" does not submit the choice.
	/// </summary>
	private GameObject m_IsSelectButtonClick;

	/// <summary>
	/// Expected first number for each of the m_maxTest exercises, indexed by m_currentTest.
	/// </summary>
	private int[] m_fristNumbers;
	private int[] m_secondNumbers;
	/// <summary>
	/// Operator per exercise, read as 1 for addition and 2 for subtraction.
	/// </summary>
	private int[] m_Operators;

    private int m_fristNumberTemp;
    private int m_secondNumberTemp;

    private int m_maxTest = 7;  // # of max test per section
    /// <summary>
    /// Copied from GameController in InitGameVariables; level 1 adds a select-button step for the
    /// result, level 0 goes straight to the total.
    /// </summary>
    private int m_currentLevel;
    private int m_currentTest;
    /// <summary>
    /// Outcome of the most recent judgement; Finish advances m_currentTest only when it is true.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set while an animation chain runs; MouseActions returns at once while it is true, and the
    /// last step of a phase or NewTest clears it.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// False while the player chooses the first group, true once FristMoveAfter has placed the
    /// first number and the second pick is expected.
    /// </summary>
    private bool m_clickState;
	/// <summary>
	/// While true, Update keeps the number panel above the last bird of the first group and showing
	/// its count.
	/// </summary>
	private bool m_IsRefurbish;
	/// <summary>
	/// True during the level 1 result step; input then goes to the select buttons and bird events
	/// are ignored.
	/// </summary>
	private bool m_IsSelectButton;
	/// <summary>
	/// Tablet only: whether the previewed second pick adds birds (true) or removes them (false), so
	/// the confirm button knows which chain to start.
	/// </summary>
	private bool m_IsAddClick;
    private VectorLine m_line;
    /// <summary>
    /// All lines drawn by the latest SetLine call; ClearLine destroys them before new ones are
    /// made.
    /// </summary>
    private List<VectorLine> m_listLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer that SetLine overwrites at index 0 and 1 before building each line, so it
    /// must keep exactly two entries.
    /// </summary>
    private List<Vector2> m_linePos = new List<Vector2>()
    {
        Vector2.zero,
        Vector2.zero
    };

	private bool m_IsSubEndSetLine;
	/// <summary>
	/// While true, Update redraws lines from each added bird's start dot to its end dot as the end
	/// dots move.
	/// </summary>
	private bool m_IsAddEndSetLine;
	/// <summary>
	/// While true, Update redraws lines for every bird in the final total, birds 0 to
	/// m_buttonSecondNum.
	/// </summary>
	private bool m_IsEndSetLine;
	/// <summary>
	/// Chooses where FailedEffect places the failure beacon; NewTest resets it to false.
	/// </summary>
	private bool m_IsEndNumber;
	// cached prefabs for destroy, Instantiate
	private GameObject m_GreenGroundPrefab;
	private GameObject m_BirdExpressionsFunctionGotPrefab;
	private GameObject m_BirdExpressionsBirdTargetPrefab;
	private GameObject m_BirdExpressionsSelectButtonPrefab;
	private GameObject m_BirdExpressionsNumPanelPrefab;
	private GameObject m_BirdExpressionsTargetTextPrefab;
	private GameObject m_BirdExpressionsTargetOperatorPrefab;
	private GameObject m_BirdExpressionsOutLineTextPrefab;
	private GameObject m_BirdExpressionsOutLineOperatorPrefab;
	private GameObject m_BirdExpressionsFillPrefab;


	// instantiated objects for Priority
	private GameObject m_GreenGround;
	/// <summary>
	/// Holds the goal dots; it stays at the origin, so the local positions given to its dots equal
	/// their world positions.
	/// </summary>
	private GameObject m_FunctionGot;
	private GameObject m_BirdTarget;
	private GameObject m_SelectButton;
	private GameObject m_SelectButtonManager;
	private GameObject m_NumPanel;
	private GameObject m_NumPanelText;
	private GameObject m_FristNumber;
	private GameObject m_SecondNumber;
	private GameObject m_EqualSign;
	private GameObject m_OutLineOperator;
	private GameObject m_Result;
	private GameObject m_Fill;
	/// <summary>
	/// Sprite built for the first number the player chose; it is parented to m_OperatorGroup and
	/// destroyed with it.
	/// </summary>
	private GameObject m_clickFristNumber;
	private GameObject m_clickSecondNumber;
	private GameObject m_clickOperator;
	private GameObject m_clickResult;
	/// <summary>
	/// Parent of the ten birds; created at the origin each exercise so that a world position given
	/// as localPosition lands at that world position, and destroying it removes every bird.
	/// </summary>
	private GameObject m_BirdTargetGroup;
	/// <summary>
	/// Parent of every expression sprite of the current exercise; level 1 moves it to make room for
	/// the select buttons, and ClearALLTarget destroys it with its children.
	/// </summary>
	private GameObject m_OperatorGroup;

	private List<Transform> m_selectButtonChildIst = new List<Transform>();
	/// <summary>
	/// The ten birds; a bird's list index equals the number in its name, which the input handlers
	/// parse.
	/// </summary>
	private List<GameObject> m_BirdTargetIst = new List<GameObject>();
	/// <summary>
	/// Start dots (child "Dot/1") of birds 0 to m_buttonSecondNum, used for the final total lines.
	/// </summary>
	private List<GameObject> m_BirdStartDotIst = new List<GameObject>();
	/// <summary>
	/// Matching end dots ("Dot/2"), which are moved to one point while the lines follow them.
	/// </summary>
	private List<GameObject> m_BirdEndDotIst = new List<GameObject>();
	/// <summary>
	/// Start and end dots of only the added birds, m_buttonFristNum+1 to m_buttonSecondNum; these
	/// stay empty when birds are removed.
	/// </summary>
	private List<GameObject> m_AddStartDotIst = new List<GameObject>();
	private List<GameObject> m_AddEndDotIst = new List<GameObject>();
	/// <summary>
	/// Children of the outline-text prefab; the child at index n is instantiated to show the value
	/// n.
	/// </summary>
	private List<GameObject> m_OutLineNumbersIst = new List<GameObject>();
	/// <summary>
	/// Children of the target-text prefab, indexed the same way and used for the numbers the player
	/// builds.
	/// </summary>
	private List<GameObject> m_NumbersIst = new List<GameObject>();


	/// <summary>
	/// Fixed slots of the expression, all at y 3.2: first number at x -1, operator at 0, second
	/// number at 1, equal sign at 2 and result at 3.
	/// </summary>
	private GameObject m_FristNumGoalDot;
	private GameObject m_SecondNumGoalDot;
	private GameObject m_OperatorGoalDot;
	private GameObject m_EqualSignGoalDot;
	private GameObject m_ResultGoalDot;
	/// <summary>
	/// Left end of the bird row at (-4.5, -2); bird k ends up at x -4.5 + k.
	/// </summary>
	private GameObject m_TargetGoalDot;
	private GameObject m_NumPanelGoalDot;

	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;


	// Use this for initialization
	void Start ()
    {
        // Order matters: LoadAssetBundle fills the prefab fields that InitAllfont and
        // InitBackGround use, InitBackGround creates the ground and m_FunctionGot read by
        // BuildSectionUI, and m_currentTest and the exercise arrays must be set before
        // BuildSectionUI indexes them.
        BuildCommonUI();
		m_currentTest = 0;
        LoadAssetBundle();
		InitAllfont ();
		InitBackGround ();
		InitGameVariables();
		BuildSectionUI();

    }

    void Update()
    {
        // Nothing is updated while the base class blocks the scene.
        if (!p_blocked)
        {
			// Runs every frame so the panel follows the first pick; e.g. m_buttonFristNum 2 passes
			// 3, putting the panel over bird index 2 with the text "3".
			if (m_IsRefurbish) {
					RefurbishNumPanel (m_buttonFristNum + 1);
			}
			// Lines are rebuilt each frame because SetLine clears and recreates them, which lets
			// them follow end dots that iTween is moving.
			if (m_IsEndSetLine) {
				SetLine (m_BirdStartDotIst, m_BirdEndDotIst, 0f, 0f);
			}
			if (m_IsSubEndSetLine) {
			}
			if (m_IsAddEndSetLine) {
				SetLine (m_AddStartDotIst, m_AddEndDotIst, 0f, 0f);
			}
		}
    }

	/// <summary>
	/// Moves the number panel horizontally over bird Int - 1 and writes Int as its text; a value of
	/// 0 or less leaves the panel as it is.
	/// </summary>
	private void RefurbishNumPanel(int Int)
	{
		if (Int > 0) {
			m_NumPanel.transform.position = new Vector3 (m_BirdTargetIst [Int - 1].transform.position.x, m_NumPanel.transform.position.y, 0);
			m_NumPanel.transform.Find ("Text").GetComponent<TextMesh> ().text =Int.ToString();
		}
	}

	/// <summary>
	/// Loads the asset bundle.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		// Each prefab is looked up by name in the bundle held by the base class; later steps only
		// instantiate or read these cached references.
		m_GreenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsGround");
		m_BirdExpressionsFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsFunctionGot");
		m_BirdExpressionsBirdTargetPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsBirdTarget");
		m_BirdExpressionsSelectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsSelectButton");
		m_BirdExpressionsNumPanelPrefab = p_assetBundle.LoadAsset<GameObject>("BirdExpressionsNumberPanel");
		m_BirdExpressionsTargetTextPrefab = p_assetBundle.LoadAsset<GameObject> ("BirdExpressionsTargetText");
		m_BirdExpressionsTargetOperatorPrefab = p_assetBundle.LoadAsset<GameObject> ("BirdExpressionsTargetOperator");
		m_BirdExpressionsOutLineTextPrefab = p_assetBundle.LoadAsset<GameObject> ("BirdExpressionsOutLineText");
		m_BirdExpressionsOutLineOperatorPrefab = p_assetBundle.LoadAsset<GameObject> ("BirdExpressionsOutLineOperator");
		m_BirdExpressionsFillPrefab = p_assetBundle.LoadAsset<GameObject> ("BirdExpressionsFill");

		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject> ("BG_0");
	}

	private void InitAllfont()
	{
		// Sets the font and its material on the prefab assets themselves, so every copy
		// instantiated afterwards already uses the default Chinese font.
		m_BirdExpressionsNumPanelPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_BirdExpressionsNumPanelPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;

		// Each child of ButtonManager is expected to have a "Text" child with a TextMesh.
		foreach (Transform n in m_BirdExpressionsSelectButtonPrefab.transform.Find ("ButtonManager")) {
			n.Find ("Text").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
			n.Find ("Text").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		}
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		// All seven exercises are generated at once; a first number is drawn again until it
		// differs from the previous exercise's.
		m_fristNumbers = new int[m_maxTest];
		m_secondNumbers = new int[m_maxTest];
		m_Operators = new int[m_maxTest];
		bool boolFirst = false;
		bool boolSecond = false;
		for (int i = 0; i < m_maxTest; i++) {
			boolFirst = true;
			while(boolFirst)
			{
				// Random.Range with int arguments excludes the maximum, so values run from 1 to 4.
				m_fristNumberTemp = Random.Range(1,5);
				if(i==0){
					m_fristNumbers[i] = m_fristNumberTemp;
					boolFirst = false;
				}
				else if(m_fristNumbers[i-1] != m_fristNumberTemp)
				{
					m_fristNumbers[i] = m_fristNumberTemp;
					boolFirst = false;
				}
			}
			// Every exercise is set to addition here, so the addition branch below is the one that
			// runs.
			m_Operators [i] = 1;

			if (m_Operators [i] == 1) {
				boolSecond = true;
				// Draws again until the sum is at most 5; a first number of 3 allows 1 or 2, and 4
				// allows only 1, so the loop always ends.
				while (boolSecond) {
					m_secondNumberTemp = Random.Range (1, 5);
					if (m_fristNumbers[i] + m_secondNumberTemp <= 5) {
						m_secondNumbers [i] = m_secondNumberTemp;
						boolSecond = false;
					}
				}
			} else if (m_Operators [i] == 2) {
				boolSecond = true;
				while (boolSecond) {
					m_secondNumberTemp = Random.Range (1, m_fristNumbers[i]);
					if (m_fristNumbers[i] - m_secondNumberTemp >= 0) {
						m_secondNumbers [i] = m_secondNumberTemp;
						boolSecond = false;
					}
				}
			}
		}
	}
	/// <summary>
	/// Copies the sprite of the background prefab onto the scene object named "Background" rather
	/// than instantiating the prefab.
	/// </summary>
	private void ChangeBackGround(GameObject BG)
	{
		m_BackGround = GameObject.Find ("Background");
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;
		// An optional "Top" child becomes a separate overlay at sorting order 90, drawn above the
		// scene content.
		if (BG.transform.Find ("Top") != null) {
			
			m_BackGroundTop = new GameObject ("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer> ();
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer> ().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Its local y is 6 minus half its height, so its top edge lies at 6 in the
			// background's space.
			m_BackGroundTop.transform.localPosition = new Vector3 (0, 6 - m_BackGroundTop.GetComponent<Renderer> ().bounds.extents.y , 0);
		}
		else
		{
			// Reached when the prefab has no "Top" child; only a log message is written.
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	private void InitBackGround()
	{
		ChangeBackGround (m_BackGroundPrefab);

		// 将顶部工具栏放在屏幕外
		float screenUpper = 6f;
		// The status bar's top edge is placed at screenUpper (6 units, the same top used by
		// ChangeBackGround) by subtracting its renderer's half height.
		p_statusBar.transform.position = new Vector3(0f, screenUpper - (p_statusBar.transform.Find("StatusBar").GetComponent<Renderer>().bounds.extents).y, 0f);

		// These lists are filled only here, once from Start, and NewTest does not clear them, so
		// they stay valid across exercises.
		foreach(Transform o in m_BirdExpressionsOutLineTextPrefab.transform)
		{
			m_OutLineNumbersIst.Add(o.gameObject);
		}

		foreach(Transform o in m_BirdExpressionsTargetTextPrefab.transform)
		{
			m_NumbersIst.Add(o.gameObject);
		}

		// 实例化场景中所有需要的物体
		m_GreenGround = Instantiate(m_GreenGroundPrefab);
		m_GreenGround.name = "GreenGround";
		// Stretched to 16 units wide and lifted by half its height so its bottom edge lies at -6.
		m_GreenGround.transform.localScale = new Vector3 (16,1,1);
		m_GreenGround.transform.position = new Vector3 (0,-screenUpper + m_GreenGround.GetComponent<Renderer>().bounds.extents.y,0);

		m_FunctionGot = Instantiate(m_BirdExpressionsFunctionGotPrefab);
		m_FunctionGot.name = "FunctionGotPrefab";
		// Kept at the origin because the goal dots' local positions are later read as world
		// positions.
		m_FunctionGot.transform.position = Vector3.zero;




	}

	/// <summary>
	/// Caches the goal dots on the first exercise only, then sets their positions on every call.
	/// </summary>
	private void InitPritAndAllDot()
	{
		if (m_currentTest == 0) {
			m_FristNumGoalDot = m_FunctionGot.transform.Find ("FristNumGoalDot").gameObject;
			m_SecondNumGoalDot = m_FunctionGot.transform.Find ("SecondNumGoalDot").gameObject;
			m_OperatorGoalDot = m_FunctionGot.transform.Find ("OperatorGoalDot").gameObject;
			m_EqualSignGoalDot = m_FunctionGot.transform.Find ("EqualSignGoalDot").gameObject;
			m_ResultGoalDot = m_FunctionGot.transform.Find ("ResultGoalDot").gameObject;
			m_TargetGoalDot = m_FunctionGot.transform.Find ("TargetGoalDot").gameObject;
			m_NumPanelGoalDot = m_FunctionGot.transform.Find ("NumPanelGoalDot").gameObject;
		}
		m_FristNumGoalDot.transform.localPosition = new Vector3 (-1, 3.2f, 0);
		m_SecondNumGoalDot.transform.localPosition = new Vector3 (1, 3.2f, 0);
		m_OperatorGoalDot.transform.localPosition = new Vector3 (0, 3.2f, 0);
		m_EqualSignGoalDot.transform.localPosition = new Vector3 (2, 3.2f, 0);
		m_ResultGoalDot.transform.localPosition = new Vector3 (3, 3.2f, 0);
		m_TargetGoalDot.transform.localPosition = new Vector3 (-4.5f, -2, 0);
		// Must follow the line above, since it reads the target dot's freshly set world x, which
		// is -4.5 while m_FunctionGot stays at the origin.
		m_NumPanelGoalDot.transform.localPosition = new Vector3 (m_TargetGoalDot.transform.position.x, 1, 0);
	}

	protected override void BuildSectionUI()
	{
		// Rotation is frozen and the collider set to 1 by 2 units before the player is hidden.
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);

		// The player stays hidden during the exercise, standing on the ground at x -7.5, and
		// Finish shows it again.
		p_player.gameObject.SetActive(false);
		p_player.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		p_player.transform.position = new Vector3(-7.5f, m_GreenGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		// Goal dots must be positioned before the groups and sprites that copy their positions.
		InitPritAndAllDot ();
		InitGroup ();
		InitBirdTarget ();
		InitOperator ();
		
		// The fill marker and select buttons exist only in level 1 and stay hidden until
		// MoveOperatorAndShowSelectButton.
		if (m_currentLevel == 1) {
			InitFill ();
			InitSelectButton ();
			m_SelectButton.SetActive (false);
		}

		InitPanel ();
	}

	/// <summary>
	/// Both groups start at the origin, so children given a world position as localPosition end up
	/// at that world position.
	/// </summary>
	private void InitGroup()
	{
		m_BirdTargetGroup = new GameObject ("BirdTargetGroup");
		m_BirdTargetGroup.transform.position = Vector3.zero;

		m_OperatorGroup = new GameObject ("OperatorGroup");
		m_OperatorGroup.transform.position = Vector3.zero;
	}


	// 初始化鸟的提示 并且给他安排位置
	private void InitBirdTarget()
	{
		// Ten birds named "0" to "9", each with an OnMouseAction component; all start at the
		// target dot, then ArrangeTarget spaces them 1 unit apart to the right, so bird k sits at
		// x -4.5 + k.
		for (int i = 0; i < 10; i++) {
			m_BirdTarget = Instantiate (m_BirdExpressionsBirdTargetPrefab);
			m_BirdTarget.name = i.ToString ();
			m_BirdTarget.transform.parent = m_BirdTargetGroup.transform;
			m_BirdTarget.transform.localPosition = m_TargetGoalDot.transform.position;
			m_BirdTarget.AddComponent<OnMouseAction> ();
			m_BirdTargetIst.Add(m_BirdTarget);
		}
		ArrangeTarget (m_BirdTargetIst, 1, 0, ArrangeType.OneRowRandomNumHorizontal);
	}

	private void InitSelectButton()
	{
		// Placed at (2.5, 3.7), above the expression row; InitAllfont has already set the fonts on
		// the prefab.
		m_SelectButton = Instantiate (m_BirdExpressionsSelectButtonPrefab);
		m_SelectButton.transform.position = new Vector3(2.5f,3.7f,0);
		m_SelectButton.name = "SelectButton";
		m_SelectButtonManager = m_SelectButton.transform.Find ("ButtonManager").gameObject;

		// Alpha is set to 0.5 with zero duration, then set back to 1 in the loop below before the
		// buttons are ever shown.
		foreach (Transform n in m_SelectButtonManager.transform) {
			iTween.ColorTo (n.gameObject, iTween.Hash ("a", 0.5f, "time", 0));
			n.transform.Find ("Text").GetComponent<SetSortingOrder> ().sortingOrder = 10;
			m_selectButtonChildIst.Add (n);
		}

		for (int i = 0; i < m_selectButtonChildIst.Count; i++) {
			iTween.ColorTo (m_selectButtonChildIst [i].gameObject, iTween.Hash ("a", 1, "time", 0));
		
			// A collider of 0.8 by 0.75 and an OnMouseAction component are added only when
			// missing, so a prefab that already has them keeps its own.
			if (m_selectButtonChildIst [i].GetComponent<BoxCollider2D> () == null) {
				
				m_selectButtonChildIst [i].gameObject.AddComponent<BoxCollider2D> ().size = new Vector2 (0.8f,0.75f);
			}
			if (m_selectButtonChildIst [i].GetComponent<OnMouseAction> () == null) {
				m_selectButtonChildIst [i].gameObject.AddComponent<OnMouseAction> ();
			}
		}
	}

	/// <summary>
	/// Puts the outline of the expected first number in the operator slot, prepares the outline
	/// second number and operator (hidden until FristMoveAfter), and adds the equal sign sprite
	/// whose "Equal" and "UnknownEqual" children later steps switch on.
	/// </summary>
	private void InitOperator()
	{
		// The expected value indexes m_OutLineNumbersIst directly, so the outline prefab needs a
		// child for every value up to 4.
		m_FristNumber =Instantiate  (m_OutLineNumbersIst[m_fristNumbers[m_currentTest]]);
		m_FristNumber.name = "FristNumber";
		m_FristNumber.transform.parent = m_OperatorGroup.transform;
		m_FristNumber.transform.localPosition = m_OperatorGoalDot.transform.position;
	
		m_SecondNumber = Instantiate  (m_OutLineNumbersIst[m_secondNumbers[m_currentTest]]);
		m_SecondNumber.name = "SecondNumber";
		m_SecondNumber.transform.parent= m_OperatorGroup.transform;
		m_SecondNumber.SetActive (false);

		m_OutLineOperator = Instantiate (m_BirdExpressionsOutLineOperatorPrefab);
		m_OutLineOperator.transform.parent = m_OperatorGroup.transform;
		// The outline operator is named "Add" or "Sub"; both second-number judges compare this
		// name with the name of the operator the player built.
		if (m_Operators[m_currentTest] == 1) {
			m_OutLineOperator.transform.Find ("Add").gameObject.SetActive (true);
			m_OutLineOperator.name = "Add";
			m_OutLineOperator.transform.localPosition = m_OperatorGoalDot.transform.position;
			m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
		} else if (m_Operators[m_currentTest] == 2) {
			m_OutLineOperator.transform.Find ("Sub").gameObject.SetActive (true);
			m_OutLineOperator.name = "Sub";
			m_OutLineOperator.transform.localPosition = m_OperatorGoalDot.transform.position;
			m_SecondNumber.transform.localPosition = m_SecondNumGoalDot.transform.position;
		
		}
		m_OutLineOperator.SetActive (false);

		m_EqualSign = Instantiate (m_BirdExpressionsTargetOperatorPrefab);
		m_EqualSign.name = "Equal";
		m_EqualSign.transform.parent = m_OperatorGroup.transform;
		m_EqualSign.transform.localPosition = m_EqualSignGoalDot.transform.position;


	}

	/// <summary>
	/// The fill marker sits in the result slot and is shown together with the select buttons in
	/// level 1.
	/// </summary>
	private void InitFill()
	{
		m_Fill = Instantiate (m_BirdExpressionsFillPrefab);
		m_Fill.name = "Fill";
		m_Fill.transform.parent = m_OperatorGroup.transform;
		m_Fill.transform.localPosition = m_ResultGoalDot.transform.position;
		m_Fill.SetActive (false);
	}

	/// <summary>
	/// The panel stays hidden until the first bird is hovered; its "Text" child shows the count
	/// while choosing.
	/// </summary>
	private void InitPanel()
	{
		m_NumPanel = Instantiate (m_BirdExpressionsNumPanelPrefab);
		m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
		m_NumPanel.SetActive (false);
		m_NumPanelText = m_NumPanel.transform.Find ("Text").gameObject;
	}
	/// <summary>
	/// Keeps the first item where it is and places each next item relative to the one before, so
	/// ten items with step 1 span 9 units; an empty list only logs an error.
	/// </summary>
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY,ArrangeType arrangeType)
	{
		if (Ist.Count > 0) {

			switch (arrangeType) {
			case ArrangeType.OneRowRandomNumHorizontal:
				for (int i = 1; i < Ist.Count; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * (new Vector3 (1, 0, 0));
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:
				for (int i = 1; i < Ist.Count; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * (new Vector3 (0, 1, 0));
				}
				break;
			}
		
		} else {
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}

	/// <summary>
	/// Draws a line from obj to each object in objList, adding the x offsets to each end; lines
	/// from the previous call are cleared first.
	/// </summary>
	private void SetLine(GameObject obj, List<GameObject> objList, float excursionObj, float excursionList)
	{
		ClearLine ();
		for (int i = 0; i < objList.Count; i++) {
			m_linePos [0] = new Vector2 (obj.transform.position.x + excursionObj, obj.transform.position.y);
			m_linePos [1] = new Vector2 (objList [i].transform.position.x + excursionList, objList [i].transform.position.y);
			m_line = new VectorLine ("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);

			// Draw vector
			m_line.drawTransform = this.transform;
			m_line.color = Color.black;
			m_line.Draw ();

			// Set line
			m_listLines.Add (m_line);
		}
		// If a canvas named "VectorCanvas" exists, it is switched to world space at sorting order
		// 10 so the lines draw among the sprites.
		if (GameObject.Find ("VectorCanvas")) {
			// Change value
			GameObject go = GameObject.Find ("VectorCanvas");
			go.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			go.GetComponent<Canvas> ().sortingLayerName = "Default";
			go.GetComponent<Canvas> ().sortingOrder = 10;
		}
	}

	/// <summary>
	/// Draws one line per index from targetList[i] to objList[i], adding the y offsets to each end;
	/// targetList must be at least as long as objList.
	/// </summary>
	private void SetLine(List<GameObject> targetList,List<GameObject> objList, float excursionObj, float excursionList)
	{
		ClearLine ();
		for (int i = 0; i < objList.Count; i++) {
			m_linePos [0] = new Vector2 (targetList[i].transform.position.x, targetList[i].transform.position.y + excursionObj);
			m_linePos [1] = new Vector2 (objList [i].transform.position.x, objList [i].transform.position.y+excursionList);
			m_line = new VectorLine ("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);

			// Draw vector
			m_line.drawTransform = this.transform;
			m_line.color = Color.black;
			m_line.Draw ();

			// Set line
			m_listLines.Add (m_line);
		}
		if (GameObject.Find ("VectorCanvas")) {
			// Change value
			GameObject go = GameObject.Find ("VectorCanvas");
			go.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			go.GetComponent<Canvas> ().sortingLayerName = "Default";
			go.GetComponent<Canvas> ().sortingOrder = 10;
		}
	}

	/// <summary>
	/// Passes the recorded lines to VectorLine.Destroy and empties the list, so the next SetLine
	/// starts with none.
	/// </summary>
	private void ClearLine()
	{
		for (int i = 0; i < m_listLines.Count; i++) {
		
			VectorLine.Destroy (m_listLines);
		}
		m_listLines.Clear ();
	}

	/// <summary>
	/// Ignored during an animation chain; otherwise marks the exercise as not passed and rebuilds
	/// it through NewTest without advancing m_currentTest.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (!m_duringAnimation) {
			ChangeiOSConfirmButton (false);

			m_currentTestIsCorrect = false;
			NewTest ();
		}
	}

	/// <summary>
	/// Tablet input: hovering ("enter") only previews a choice and turns the confirm button on, and
	/// pressing the confirm button commits it; a select button submits on release, after a press on
	/// that same button.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{

		switch (eventString) {
		case "enter":
			// Before the first pick the hovered bird becomes the candidate first group; after it,
			// the hovered bird is compared with m_buttonFristNum to preview adding or removing.
			if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton) {
				if (m_clickState) {
					// All highlights are cleared and the first group re-lit, so moving between
					// birds never leaves an old preview showing.
					for (int i = 0; i < m_BirdTargetIst.Count; i++) {
						m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (false);
						m_BirdTargetIst [i].transform.Find ("AddTarget").gameObject.SetActive (false);
						m_BirdTargetIst [i].transform.Find ("SubTarget").gameObject.SetActive (false);
					}
					for (int i = 0; i <= m_buttonFristNum; i++) {
						m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
					}
					// A bird right of the first group previews adding birds up to it; e.g. first 2
					// and bird "4" gives m_buttonSecondNum 4 and five birds in total.
					if (int.Parse (m_buttonName.name) > m_buttonFristNum) {
						m_IsAddClick = true;
						m_buttonSecondNum = int.Parse (m_buttonName.name);
						m_buttonNum = m_buttonSecondNum + 1;
						for (int i = m_buttonFristNum+1; i <= m_buttonSecondNum; i++) {
							m_BirdTargetIst [i].transform.Find ("AddTarget").gameObject.SetActive (true);
						}
					} else {
						// A bird inside the first group previews removing it and every bird after
						// it; e.g. first 3 and bird "2" sets m_buttonSecondNum 1, marks birds 2
						// and 3, and leaves two birds.
						m_IsAddClick = false;
						m_buttonSecondNum = int.Parse (m_buttonName.name)-1;
						m_buttonNum = m_buttonSecondNum + 1;
						for (int i = m_buttonSecondNum+1; i <= m_buttonFristNum; i++) {
							m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (false);
							m_BirdTargetIst [i].transform.Find ("SubTarget").gameObject.SetActive (true);
						}
					}
					ChangeiOSConfirmButton (true);
				} else {
					m_IsRefurbish = false;
					m_NumPanel.SetActive (false);
					for (int i = 0; i < m_BirdTargetIst.Count; i++) {
						m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (false);
					}
					m_buttonFristNum = int.Parse (m_buttonName.name);
					m_IsRefurbish = true;
					m_NumPanel.SetActive (true);
					for (int i = 0; i <= m_buttonFristNum; i++) {
						
						m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
					}
					ChangeiOSConfirmButton (true);
				}
			} 

			break;
		case "exit":
			// Leaving the pressed select button cancels the press: the record is cleared and every
			// button loses its rim and returns to grey.
			if (m_buttonName.transform.parent.name == "ButtonManager" && sender == m_IsSelectButtonClick) {
				m_IsSelectButtonClick = null;
				for (int i = 0; i < m_selectButtonChildIst.Count; i++) {
					m_selectButtonChildIst [i].transform.Find ("Rim").gameObject.SetActive (false);
					m_selectButtonChildIst [i].transform.Find ("Button").GetComponent<SpriteRenderer> ().color = new Color (0.8f, 0.8f, 0.8f, 1);
				}
			}
			break;
		case "down":
			// The confirm button commits whatever the last hover previewed, then turns itself off.
			if (sender == p_iOSConfirmButton) {
				if (!m_IsSelectButton) {
					if (m_clickState) {
						m_duringAnimation = true;
						// Removal: dots are collected first, then the marked birds lose their
						// arrows and highlight before MoveSubBirdTarget shrinks them.
						if (!m_IsAddClick) {
							AgainClickBird();
							for (int i = m_buttonSecondNum + 1; i <= m_buttonFristNum; i++) {
								m_BirdTargetIst [i].transform.Find ("SubTarget/Arrows").gameObject.SetActive (false);
								m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (false);
							}
							MoveSubBirdTarget();
						} else {
							// Addition: the added birds are highlighted, line drawing starts, and
							// their end dots move to a shared point.
							AgainClickBird();
							for (int i = m_buttonFristNum+1; i <= m_buttonSecondNum; i++) {
								m_BirdTargetIst [i].transform.Find ("AddTarget").gameObject.SetActive (false);
								m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
							}
							m_IsAddEndSetLine = true;
							MoveAddSetLineDot ();
						}
					} else {
						// First pick: birds 0 to m_buttonFristNum lose their idle look, the panel
						// fades out, and the first number sprite is produced from the panel's
						// position.
						m_duringAnimation = true;
						for (int i = 0; i <= m_buttonFristNum; i++) {
							m_BirdTargetIst [i].transform.Find ("Idle").gameObject.SetActive (false);
							m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
						}

						m_IsRefurbish = true;
						m_NumPanel.SetActive (true);
					
						iTween.ColorTo (m_NumPanel, iTween.Hash ("a", 0, "time", 0.5f));
						HideUnnecessaryBirdTarget ();
						ProduceFristNum ();
					}
				}
				ChangeiOSConfirmButton (false);
			} else if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton) {
				// A press on a select button only records it, reads its number and darkens it; the
				// choice is applied on "up".
				m_IsSelectButtonClick = sender;
				m_buttonNameNumberText = int.Parse (m_buttonName.transform.Find ("Text").GetComponent<TextMesh>().text);
				m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				m_buttonName.transform.Find ("Button").GetComponent<SpriteRenderer>().color = new Color (0.6f, 0.6f, 0.6f, 1);
			}
			break;
		case "up":
			// Submits only while a press on a select button is still recorded, so no "exit" came
			// in between.
			if (m_buttonName.transform.parent.name == "ButtonManager" && (m_IsSelectButtonClick != null) && m_IsSelectButton) {
				m_duringAnimation = true;

				ClickButton ();
				m_buttonName.transform.Find ("Rim").gameObject.SetActive (false);
				m_IsSelectButtonClick = null;
			}
			break;
		}
			
	}
	/// <summary>
	/// Common entry for mouse events: input is dropped during animation or while the scene is
	/// blocked, the redo button restarts the exercise, status bar items are ignored, and the rest
	/// goes to the tablet handler or to the desktop switch below.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		//Pause game while animating
        if (m_duringAnimation) {
			return;
		}

		// Parent's method
		base.MouseActions(sender, eventString);

		// Check scene blocking first
		if (p_blocked)
		{
			return;
		}

		// Redos current test
		if (sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}

		// Don't do anything if clicking the statusbarvc
		if ((sender.transform.parent == p_statusBar.transform))
			return;
		

		// Cache sender
		if(sender != p_iOSConfirmButton){

			// The confirm button is not cached, so m_buttonName keeps the bird or button touched
			// last.
			m_buttonName = sender;
		}

		// Desktop input follows the same phases as the tablet flow, except that hovering previews
		// and pressing the bird itself commits.
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {
			switch (eventString) {
			case "enter":
				if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton) {
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				}
				if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton) {
					if (m_clickState) {
						// Hover preview of the second pick: birds right of the first group are
						// marked for adding, and birds from the hovered one to the end of the
						// group are marked for removal.
						if (int.Parse (m_buttonName.name) > m_buttonFristNum) {
							for (int i = m_buttonFristNum+1; i <= int.Parse (m_buttonName.name); i++) {
								m_BirdTargetIst [i].transform.Find ("AddTarget").gameObject.SetActive (true);
							}
						} else {
							for (int i = int.Parse (m_buttonName.name); i <= m_buttonFristNum; i++) {
								m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (false);
								m_BirdTargetIst [i].transform.Find ("SubTarget").gameObject.SetActive (true);
							}
						}
					} else {
						// Hover before the first pick: the group is birds 0 to the hovered one,
						// and the panel starts following it through Update.
						m_buttonFristNum = int.Parse (m_buttonName.name);
						m_IsRefurbish = true;
						m_NumPanel.SetActive (true);
						for (int i = 0; i <= m_buttonFristNum; i++) {
							m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
						}
					}
				} 
		
				break;
			case "exit":
				if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton) {
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (false);
				}
				// Leaving a bird undoes its preview: after the first pick the first group is
				// re-lit alone; before it the panel is hidden, sent back to its goal dot and reset
				// to "0".
				if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton) {
					if (m_clickState) {
						for (int i = 0; i < m_BirdTargetIst.Count; i++) {
							m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (false);
							m_BirdTargetIst [i].transform.Find ("AddTarget").gameObject.SetActive (false);
							m_BirdTargetIst [i].transform.Find ("SubTarget").gameObject.SetActive (false);
						}
						for (int i = 0; i <= m_buttonFristNum; i++) {
							m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
						}
					} else {
						m_IsRefurbish = false;
						m_NumPanel.SetActive (false);
						m_NumPanel.transform.position = m_NumPanelGoalDot.transform.position;
						m_NumPanel.transform.Find ("Text").GetComponent<TextMesh>().text = 0.ToString();
						for (int i = 0; i < m_BirdTargetIst.Count; i++) {
							m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (false);
						}
					}
				}

				break;
			case "down":
				// Choosing a select button records its number and starts the result step straight
				// away.
				if (m_buttonName.transform.parent.name == "ButtonManager" && m_IsSelectButton) {
					m_duringAnimation = true;
					m_buttonNameNumberText = int.Parse (m_buttonName.transform.Find ("Text").GetComponent<TextMesh> ().text);
					ClickButton();
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (false);
				} 
				if (m_buttonName.transform.parent.name == "BirdTargetGroup" && !m_IsSelectButton) {
					if (m_clickState) {
						m_duringAnimation = true;
						// Pressing a bird at or left of the group's last bird removes birds; e.g.
						// first 3 and bird "1" sets m_buttonSecondNum 0, removes birds 1 to 3 and
						// leaves one bird.
						if (m_buttonFristNum >= int.Parse (m_buttonName.name)) {
							m_buttonSecondNum = int.Parse (m_buttonName.name)-1;
							m_buttonNum = m_buttonSecondNum + 1;
							AgainClickBird();
							for (int i = m_buttonSecondNum+1; i <= m_buttonFristNum; i++) {
								m_BirdTargetIst [i].transform.Find ("SubTarget/Arrows").gameObject.SetActive (false);
								m_BirdTargetIst [i].transform.Find ("SubTarget").gameObject.SetActive (true);
								m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (false);
							}
							MoveSubBirdTarget();
						} else {
							// Pressing a bird right of the group adds birds up to it, and
							// m_buttonNum becomes the new total.
							m_buttonSecondNum = int.Parse (m_buttonName.name);
							m_buttonNum = m_buttonSecondNum + 1;
							AgainClickBird();
							for (int i = m_buttonFristNum+1; i <= m_buttonSecondNum; i++) {
								m_BirdTargetIst [i].transform.Find ("AddTarget").gameObject.SetActive (false);
								m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
							}
							m_IsAddEndSetLine = true;
							MoveAddSetLineDot ();
						}
					} else {

						// Must be set before HideUnnecessaryBirdTarget and ProduceFristNum, which
						// both read it; RefurbishNumPanel runs once here so the panel is right
						// even without a preceding hover.
						m_buttonFristNum = int.Parse (m_buttonName.name);
						for (int i = 0; i <= m_buttonFristNum; i++) {
							m_BirdTargetIst [i].transform.Find ("Idle").gameObject.SetActive (false);
							m_BirdTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
						}
						RefurbishNumPanel (m_buttonFristNum + 1);
						m_IsRefurbish = true;
						m_NumPanel.SetActive (true);
					 
						iTween.ColorTo (m_NumPanel,iTween.Hash ("a", 0, "time", 0.5f));
						m_duringAnimation = true;
						HideUnnecessaryBirdTarget ();
						ProduceFristNum ();
					}
				}

				break;
			}
		}
	}

	/// <summary>
	/// Birds after the first group lose their idle look but stay active and clickable for the
	/// second pick.
	/// </summary>
	private void HideUnnecessaryBirdTarget()
	{
		for( int i = m_buttonFristNum+1;i<m_BirdTargetIst.Count;i++)
		{
			m_BirdTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Must run after m_buttonSecondNum is set. Collects dots of birds 0 to m_buttonSecondNum for
	/// the total lines and of birds m_buttonFristNum+1 to m_buttonSecondNum for the addition lines;
	/// when removing, the second range is empty. Only ClearALLTarget empties these lists.
	/// </summary>
	private void AgainClickBird()
	{
		for (int i = 0; i < m_buttonSecondNum+1; i++) {
			m_BirdStartDotIst.Add (m_BirdTargetIst [i].transform.Find ("Dot/1").gameObject);
			m_BirdEndDotIst.Add (m_BirdTargetIst [i].transform.Find ("Dot/2").gameObject);
		}
		for (int i = m_buttonFristNum+1; i < m_BirdTargetIst.Count; i++) {
			if (i <= m_buttonSecondNum) {
				m_AddStartDotIst.Add (m_BirdTargetIst [i].transform.Find ("Dot/1").gameObject);
				m_AddEndDotIst.Add (m_BirdTargetIst [i].transform.Find ("Dot/2").gameObject);
			}
			
		}
	}

	/// <summary>
	/// Stops the panel following, spawns the count sprite at the panel text, fades it in after 0.5
	/// s, and after 1 s moves it to 0.7 below the operator slot, where JudgeFristText runs.
	/// </summary>
	private void ProduceFristNum()
	{	
        m_IsRefurbish = false;
		m_clickFristNumber =Instantiate (m_NumbersIst[m_buttonFristNum+1],new Vector3( m_NumPanel.transform.Find ("Text").position.x,m_NumPanel.transform.Find ("Text").position.y,m_NumPanel.transform.Find ("Text").position.z),Quaternion.identity);
		m_clickFristNumber.transform.parent = m_OperatorGroup.transform;
		iTween.ColorFrom (m_clickFristNumber, iTween.Hash ("a", 0, "time", 0.5f, "delay", 0.5f));
		iTween.MoveTo (m_clickFristNumber, iTween.Hash ("position", new Vector3(m_OperatorGoalDot.transform.position.x, m_OperatorGoalDot.transform.position.y-0.7f, m_OperatorGoalDot.transform.position.z), "time", 1f, "delay", 1f,"oncomplete","JudgeFristText","oncompletetarget",this.gameObject));
	}

	/// <summary>
	/// The first group's size is m_buttonFristNum + 1; e.g. expected 3 with bird "2" picked is
	/// correct and slides into place, while a wrong number turns red and drops until its bottom
	/// edge is 0.2 below the ground's top, ending the exercise in Finish.
	/// </summary>
	private void JudgeFristText()
	{
		m_currentTestIsCorrect =  ((m_buttonFristNum + 1) == m_fristNumbers[m_currentTest]);
		if (m_currentTestIsCorrect) {
			iTween.MoveTo (m_clickFristNumber, iTween.Hash ("position", m_OperatorGoalDot.transform.position, "time", 1f, "delay", 0, "easetype", iTween.EaseType.easeInBack,"oncomplete","MoveFristText","oncompletetarget",this.gameObject));
		}
		else
		{
			m_clickFristNumber.GetComponent<SpriteRenderer>().color = Color.red;
			iTween.MoveTo (m_clickFristNumber, iTween.Hash ("position",new Vector3 (m_clickFristNumber.transform.position.x,m_GreenGround.GetComponent<Renderer>().bounds.max.y+m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y-0.2f,0) , "time", 1f, "delay",1f, "easetype", iTween.EaseType.easeInBack,"oncomplete","Finish","oncompletetarget",this.gameObject));
		}
	}

	private void MoveFristText()
	{
		// The outline placeholder is hidden and the built number, now green, slides to the
		// first-number slot.
		m_FristNumber.SetActive (false);
		m_clickFristNumber.GetComponent<SpriteRenderer> ().color = new Color32 (0, 153, 0, 255);
		iTween.MoveTo (m_clickFristNumber, iTween.Hash ("position", m_FristNumGoalDot.transform.position, "time", 0.5f, "delay", 0.5f, "easetype", "linear","oncomplete","FristMoveAfter","oncompletetarget",this.gameObject));
	
	}

	/// <summary>
	/// Ends the first phase: input is allowed again, the second pick is expected, and the outline
	/// second number and operator appear.
	/// </summary>
	private void FristMoveAfter()
	{
		m_duringAnimation = false;
		m_clickState = true;
		m_SecondNumber.SetActive (true);
		m_OutLineOperator.SetActive (true);
	}

	/// <summary>
	/// Point above the middle of the added birds: e.g. first 2 and second 4 gives x -4.5 + 3 + 0.5
	/// = -1.0, between birds 3 and 4 at -1.5 and -0.5. Only the last dot's tween calls
	/// ProduceSecondAddText, so it runs once.
	/// </summary>
	private void MoveAddSetLineDot()
	{
		m_tempPosition = new Vector3 (m_TargetGoalDot.transform.position.x + (m_buttonFristNum + 1) * 1f + (m_buttonSecondNum - m_buttonFristNum - 1) * 1f / 2f, m_BirdTargetIst [0].transform.Find ("Dot/1").position.y + 0.5f, 0);
		for (int i = 0; i < m_AddEndDotIst.Count; i++) {
			if (i == m_AddEndDotIst.Count-1) {
				iTween.MoveTo (m_AddEndDotIst [i], iTween.Hash ("position", m_tempPosition, "time", 1f, "delay", 0.5f, "easetype", "linear","oncomplete","ProduceSecondAddText","oncompletetarget",this.gameObject));
			}else{
				iTween.MoveTo (m_AddEndDotIst [i], iTween.Hash ("position", m_tempPosition, "time", 1f, "delay", 0.5f, "easetype", "linear"));
			}

		}


	}

	private void ProduceSecondAddText()
	{
		// Spawns the count of added birds, m_buttonSecondNum - m_buttonFristNum, 0.5 right of that
		// midpoint, and a black "Add" sign 0.5 left of it, both one unit above the dots;
		// MoveAddSecondText starts 0.5 s later.
		m_clickSecondNumber = GameObject.Instantiate(m_NumbersIst[m_buttonSecondNum-m_buttonFristNum]);
		m_clickSecondNumber.transform.position = new Vector3 (m_TargetGoalDot.transform.position.x+(m_buttonFristNum+1)*1f+(m_buttonSecondNum-m_buttonFristNum-1)*1/2f+0.5f,m_BirdTargetIst[0].transform.Find("Dot/1").position.y+1,0);
		m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
		m_clickOperator = Instantiate (m_BirdExpressionsTargetOperatorPrefab);
		m_clickOperator.transform.position = new Vector3 (m_TargetGoalDot.transform.position.x + (m_buttonFristNum + 1) * 1f + (m_buttonSecondNum - m_buttonFristNum - 1) * 1f / 2f - 0.5f, m_BirdTargetIst[0].transform.Find("Dot/1").position.y + 1, 0);
		m_clickOperator.transform.Find ("Add").GetComponent<SpriteRenderer>().color= new Color32 (0, 0, 0, 255);
		m_clickOperator.transform.Find ("Add").gameObject.SetActive (true);
		m_clickOperator.name = "Add";
		m_clickOperator.transform.parent = m_OperatorGroup.transform;
		Invoke ("MoveAddSecondText", 0.5f);
	}

	/// <summary>
	/// Line drawing stops and the lines are removed before the number and sign slide to 0.7 below
	/// their slots for judging.
	/// </summary>
	private void MoveAddSecondText()
	{
		m_IsAddEndSetLine = false;
		ClearLine ();
		iTween.MoveTo (m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y-0.7f, "time", 0.5f, "delay", 0.5f, "easetype", "linear","oncomplete","JudgeAddSecondText","oncompletetarget",this.gameObject));
		iTween.MoveTo (m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y-0.7f, "time", 0.5f, "delay", 0.5f, "easetype", "linear"));
	}

	private void JudgeAddSecondText()
	{
		// Correct only when the built operator's name matches the outline's and the count of added
		// birds equals the expected second number; a wrong answer turns both sprites red and drops
		// them before Finish.
		m_currentTestIsCorrect = (m_OutLineOperator.name == m_clickOperator.name) && (m_secondNumbers[m_currentTest] == (m_buttonSecondNum-m_buttonFristNum));
		if (m_currentTestIsCorrect) {
			iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y, "time", 1f,"delay",0.5f, "easetype", iTween.EaseType.easeInBack,"oncomplete","SecondMoveAfter","oncompletetarget",this.gameObject));
			iTween.MoveTo (m_clickOperator, iTween.Hash ("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1f,"delay",0.5f, "easetype", iTween.EaseType.easeInBack));
		}else
		{
			m_clickSecondNumber.GetComponent<SpriteRenderer>().color = Color.red;
			m_clickOperator.transform.Find ("Add").GetComponent<SpriteRenderer>().color = Color.red;
			iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("position", new Vector3(m_clickSecondNumber.transform.position.x,m_GreenGround.transform.position.y+m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y,0) ,"time",1f,"delay",1f,"easetype",iTween.EaseType.easeInBack,"oncomplete","Finish","oncompletetarget",this.gameObject));
			iTween.MoveTo (m_clickOperator,iTween.Hash("position",new Vector3(m_clickOperator.transform.position.x,m_GreenGround.transform.position.y+m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y,0),"time",1f,"delay",1f,"easetype",iTween.EaseType.easeInBack));
		}
	}

	/// <summary>
	/// After a correct second number the placeholders hide, the equal sign appears ("UnknownEqual"
	/// in level 1), both sprites turn green, and end dots moved for the addition lines return to
	/// their parent's origin before the total lines use them.
	/// </summary>
	private void SecondMoveAfter()
	{
		m_SecondNumber.SetActive (false);
		m_OutLineOperator.SetActive (false);
		if (m_currentLevel == 0) {
			m_EqualSign.transform.Find ("Equal").gameObject.SetActive (true);
		}else if (m_currentLevel == 1) {
			m_EqualSign.transform.Find ("UnknownEqual").gameObject.SetActive (true);
		}
		m_clickSecondNumber.GetComponent<SpriteRenderer> ().color = new Color32 (0, 153, 0, 255);
		m_clickOperator.transform.Find ("Add").GetComponent<SpriteRenderer> ().color = new Color32 (0, 153, 0, 255);

		for (int i = 0; i < m_BirdEndDotIst.Count; i++) {
			m_BirdEndDotIst[i].transform.localPosition = Vector3.zero;
		}
		// Level 0 goes straight to the total lines; level 1 first shifts the whole expression to
		// (-0.5, -0.8) and shows the select buttons after 1 s.
		if (m_currentLevel == 0) {
			Invoke ("MoveBirdSetLineDot", 0.5f);
		} else if (m_currentLevel == 1) {
			iTween.MoveTo (m_OperatorGroup, iTween.Hash ("position", new Vector3 (-0.5f, -0.8f, 0), "time", 0.5f, "delay", 0.5f, "easetype", "linear"));
			Invoke ("MoveOperatorAndShowSelectButton", 1f);
		}
	}

	/// <summary>
	/// Birds m_buttonSecondNum+1 to m_buttonFristNum shrink to nothing and drop to y 0 over 0.5 s,
	/// and ProduceSecondSubText starts 0.4 s later.
	/// </summary>
	private void MoveSubBirdTarget()
	{
		for (int i = m_buttonSecondNum+1; i < m_buttonFristNum+1; i++) {
			iTween.ScaleTo (m_BirdTargetIst [i], iTween.Hash ("scale", Vector3.zero, "time", 0.5f,"easeType",iTween.EaseType.easeInBack,"oncomplete","Hide","oncompleteparams",i,"oncompletetarget",this.gameObject));
			iTween.MoveTo (m_BirdTargetIst [i], iTween.Hash ("y", 0, "time", 0.5f, "easeType",iTween.EaseType.easeInBack, "oncomplete","Hide","oncompletetarget",this.gameObject));

		}

		Invoke ("ProduceSecondSubText", 0.4f);

	}
	private void HideSubBirdTarget(int I)
	{
	
		m_BirdTargetIst [I].gameObject.SetActive (false);

	}

	/// <summary>
	/// Spawns the count of removed birds, m_buttonFristNum - m_buttonSecondNum, above the last
	/// removed bird at x -4.5 + m_buttonFristNum, with a black "Sub" sign one unit to its left;
	/// e.g. first 3 and second 0 shows 3.
	/// </summary>
	private void ProduceSecondSubText()
	{
		m_clickSecondNumber = GameObject.Instantiate(m_NumbersIst[m_buttonFristNum-m_buttonSecondNum]);
		m_clickSecondNumber.transform.position = new Vector3 (m_TargetGoalDot.transform.position.x+(m_buttonFristNum)*1,m_TargetGoalDot.transform.position.y+0.8f,0);
		m_clickSecondNumber.transform.parent = m_OperatorGroup.transform;
		m_clickOperator = Instantiate (m_BirdExpressionsTargetOperatorPrefab);
		m_clickOperator.transform.position = new Vector3 (m_TargetGoalDot.transform.position.x + (m_buttonFristNum) * 1 -1, m_TargetGoalDot.transform.position.y + 0.8f, 0);
		m_clickOperator.transform.Find ("Sub").GetComponent<SpriteRenderer>().color= new Color32 (0, 0, 0, 255);
		m_clickOperator.transform.Find ("Sub").gameObject.SetActive (true);
		m_clickOperator.name = "Sub";
		m_clickOperator.transform.parent = m_OperatorGroup.transform;
		Invoke ("MoveSubSecondText", 0.5f);
	}

	/// <summary>
	/// Same motion as MoveAddSecondText, ending in JudgeSubSecondText; no lines are drawn on this
	/// path.
	/// </summary>
	private void MoveSubSecondText()
	{
		iTween.MoveTo (m_clickSecondNumber, iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y-0.7f, "time", 0.5f, "delay", 0.5f, "easetype", "linear","oncomplete","JudgeSubSecondText","oncompletetarget",this.gameObject));
		iTween.MoveTo (m_clickOperator, iTween.Hash("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y-0.7f, "time", 0.5f, "delay", 0.5f, "easetype", "linear"));
	}

	private void JudgeSubSecondText()
	{
		// Same test as the addition judge; when the exercise's outline operator is named "Add" the
		// names differ, so a removal is judged wrong.
		m_currentTestIsCorrect = (m_OutLineOperator.name == m_clickOperator.name) && (m_secondNumbers[m_currentTest] == (m_buttonSecondNum-m_buttonFristNum));
		if (m_currentTestIsCorrect) {
			iTween.MoveTo (m_clickSecondNumber,iTween.Hash("x", m_SecondNumGoalDot.transform.position.x, "y", m_SecondNumGoalDot.transform.position.y, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack,"oncomplete","SubSecondMoveAfter","oncompletetarget",this.gameObject));
			iTween.MoveTo (m_clickOperator, iTween.Hash ("x", m_OperatorGoalDot.transform.position.x, "y", m_OperatorGoalDot.transform.position.y, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack));
		}else
		{
			m_clickSecondNumber.GetComponent<SpriteRenderer>().color = Color.red;
			m_clickOperator.transform.Find ("Sub").GetComponent<SpriteRenderer>().color = Color.red;
			iTween.MoveTo (m_clickSecondNumber, iTween.Hash ("position", new Vector3(m_clickSecondNumber.transform.position.x,m_GreenGround.transform.position.y+m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y,0) ,"time",1f,"delay",1f,"easetype",iTween.EaseType.easeInBack,"oncomplete","Finish","oncompletetarget",this.gameObject));
			iTween.MoveTo (m_clickOperator,iTween.Hash("position",new Vector3(m_clickOperator.transform.position.x,m_GreenGround.transform.position.y+m_clickFristNumber.GetComponent<Renderer>().bounds.extents.y,0),"time",1f,"delay",1f,"easetype",iTween.EaseType.easeInBack));
			
		}
	}

	/// <summary>
	/// Mirrors SecondMoveAfter for the "Sub" sign, without resetting end dots, since none were
	/// moved on this path.
	/// </summary>
	private void SubSecondMoveAfter()
	{
		m_SecondNumber.SetActive (false);
		m_OutLineOperator.SetActive (false);
		if (m_currentLevel == 0) {
			m_EqualSign.transform.Find ("Equal").gameObject.SetActive (true);
		}else if (m_currentLevel == 1) {
			m_EqualSign.transform.Find ("UnknownEqual").gameObject.SetActive (true);
		}
		m_clickSecondNumber.GetComponent<SpriteRenderer> ().color = new Color32 (0, 153, 0, 255);
		m_clickOperator.transform.Find ("Sub").GetComponent<SpriteRenderer> ().color = new Color32 (0, 153, 0, 255);
		if (m_currentLevel == 0) {
			Invoke ("MoveBirdSetLineDot", 0.5f);
		} else if (m_currentLevel == 1) {
			iTween.MoveTo (m_OperatorGroup, iTween.Hash ("position", new Vector3 (-0.5f, -0.8f, 0), "time", 0.5f, "delay", 0.5f, "easetype", "linear"));
			Invoke ("MoveOperatorAndShowSelectButton", 1f);
		}
	}

	/// <summary>
	/// Level 1 result step: input is allowed again, and m_IsSelectButton routes the next clicks to
	/// the select buttons.
	/// </summary>
	private void MoveOperatorAndShowSelectButton()
	{
		m_duringAnimation = false;
		m_IsSelectButton = true;
		m_Fill.SetActive (true);
		m_SelectButton.SetActive (true);

	}

	/// <summary>
	/// Hides the choices and places the outline of the chosen value at the result dot's position
	/// inside the moved group, so it lands offset by the group's (-0.5, -0.8); the total lines
	/// start 0.5 s later.
	/// </summary>
	private void ClickButton()
	{
		m_Fill.SetActive (false);
		m_SelectButton.SetActive (false);
		m_Result = Instantiate(m_OutLineNumbersIst[m_buttonNameNumberText]);
		m_Result.name = "Result";
		m_Result.transform.parent = m_OperatorGroup.transform;
		m_Result.transform.localPosition = m_ResultGoalDot.transform.position;
		Invoke ("MoveBirdSetLineDot", 0.5f);
	}

	/// <summary>
	/// Starts the total lines and moves every end dot to the middle of birds 0 to
	/// m_buttonSecondNum; e.g. m_buttonNum 5 gives x -4.5 + 2 = -2.5. Only the last tween calls
	/// ProduceResultText.
	/// </summary>
	private void MoveBirdSetLineDot()
	{
		m_IsEndSetLine = true;
		m_tempPosition = new Vector3 (m_TargetGoalDot.transform.position.x + ( m_buttonNum - 1)* 1f / 2f, m_BirdTargetIst [0].transform.Find ("Dot/1").position.y + 0.5f, 0);
		for (int i = 0; i < m_BirdEndDotIst.Count; i++) {
			if (i == m_BirdEndDotIst.Count - 1) {
				iTween.MoveTo (m_BirdEndDotIst [i], iTween.Hash ("position", m_tempPosition, "time", 1f, "delay", 0.5f, "easetype", "linear", "oncomplete", "ProduceResultText", "oncompletetarget", this.gameObject));
			} else {
				iTween.MoveTo (m_BirdEndDotIst [i], iTween.Hash ("position", m_tempPosition, "time", 1f, "delay", 0.5f, "easetype", "linear"));
			}

		}
	}

	private void ProduceResultText()
	{
		// The total, m_buttonSecondNum + 1, is spawned in black one unit above the dots at that
		// middle point.
		m_clickResult = GameObject.Instantiate (m_NumbersIst [m_buttonSecondNum + 1]);
		m_clickResult.transform.position = new Vector3 (m_TargetGoalDot.transform.position.x+( m_buttonNum -1)* 1f / 2f,m_BirdTargetIst[0].transform.Find("Dot/1").position.y+1,0);
		m_clickResult.GetComponent<SpriteRenderer>().color = Color.black;
		m_clickResult.transform.parent = m_OperatorGroup.transform;
		Invoke ("MoveResultText",0.5f);
	}

	/// <summary>
	/// Lines stop and are removed; level 0 moves the total straight to the result slot, level 1
	/// moves it 0.7 below the chosen value to be judged.
	/// </summary>
	private void MoveResultText()
	{
		m_IsEndSetLine = false;
		ClearLine ();
	    if (m_currentLevel == 0) {
			
			iTween.MoveTo (m_clickResult, iTween.Hash ("position", new Vector3 (m_ResultGoalDot.transform.position.x, m_ResultGoalDot.transform.position.y, 0), "time", 1f, "delay", 0.5f, "easetype", "linear","oncomplete","ResultMoveAfter","oncompletetarget",this.gameObject));
		} else if (m_currentLevel == 1) {
			iTween.MoveTo (m_clickResult, iTween.Hash ("position", new Vector3 (m_Result.transform.position.x, m_Result.transform.position.y-0.7f, 0), "time", 1f, "delay", 0.5f, "easetype", "linear","oncomplete","JudgeResultText","oncompletetarget",this.gameObject));

		}
	}

	private void JudgeResultText()
	{
		// Correct when the chosen button's value equals the bird total; e.g. birds 0 to 4 remain
		// and 5 was chosen.
		m_currentTestIsCorrect = (m_buttonNameNumberText == (m_buttonSecondNum + 1));
		if (m_currentTestIsCorrect) {
			iTween.MoveTo (m_clickResult, iTween.Hash ("position", m_Result.transform.position, "time", 1f, "delay", 0, "easetype", iTween.EaseType.easeInBack,"oncomplete","ResultMoveAfter","oncompletetarget",this.gameObject));
		} else {
			m_clickResult.GetComponent<SpriteRenderer> ().color = Color.red;
			iTween.MoveTo (m_clickResult, iTween.Hash ("position", new Vector3(m_clickResult.transform.position.x,m_GreenGround.GetComponent<Renderer>().bounds.max.y+m_clickResult.GetComponent<Renderer>().bounds.extents.y-0.2f,0) , "time", 1f, "delay",1f, "easetype", iTween.EaseType.easeInBack,"oncomplete","Finish","oncompletetarget",this.gameObject));

		}
	
	}

	/// <summary>
	/// m_Result exists only in level 1; both levels end with the equal sign and total shown green
	/// and Finish called after 0.5 s.
	/// </summary>
	private void ResultMoveAfter()
	{

		if (m_Result != null) {
			m_Result.SetActive (false);
		}
		if (m_currentLevel == 0) {
			m_EqualSign.transform.Find ("Equal").GetComponent<SpriteRenderer> ().color = new Color32 (0, 153, 0, 255);
		} else if (m_currentLevel == 1) {
			m_EqualSign.transform.Find ("Equal").GetComponent<SpriteRenderer> ().color = new Color32 (0, 153, 0, 255);
			m_EqualSign.transform.Find ("Equal").gameObject.SetActive (true);
			m_EqualSign.transform.Find ("UnknownEqual").gameObject.SetActive (false);
		}
		m_clickResult.GetComponent<SpriteRenderer>().color = new Color32 (0, 153, 0, 255);
		Invoke ("Finish", 0.5f);
	}
	/// <summary>
	/// Shows the player again; on success m_currentTest moves on and progress is its share of
	/// m_maxTest, e.g. 3 / 7 ≈ 0.43 after the third pass, with the float cast avoiding integer
	/// division that would give 0.
	/// </summary>
	private void Finish()
	{
			p_player.SetActive (true);
			if (m_currentTestIsCorrect) {
				m_currentTest++;
				float progress = (float)m_currentTest / m_maxTest;

				// Play success particle effect & animation
				UpdatePlayerOnSuccess();

				// Update statusbar after n seconds
				UpdateStatusBarOnSuccess(progress);
		
			}
			else
			{
				UpdatePlayerOnSuccess();
				p_beaconMiddle.SetActive(true);
				FailedEffect();
				UpdateStatusBarOnFailure();
			}

	}

	/// <summary>
	/// Places the failure beacon at y 0, near the result slot when m_IsEndNumber is set, otherwise
	/// just left of the centre.
	/// </summary>
	private void FailedEffect()
	{
		if (m_IsEndNumber) {
			p_beaconMiddle.transform.position = new Vector3 (m_ResultGoalDot.transform.position.x-0.3f, 0, 0);
		} else {
			p_beaconMiddle.transform.position = new Vector3 (-0.3f, 0, 0);
		}
	}

	/// <summary>
	/// Destroys the per-exercise objects, and sprites parented to the two groups go with them; the
	/// dot and button lists are cleared because they refer to destroyed objects, while the ground,
	/// m_FunctionGot and the prefab-based number lists are kept.
	/// </summary>
	private void ClearALLTarget()
	{
		if (m_BirdTargetGroup != null) {
			Destroy (m_BirdTargetGroup);
		}
		if (m_OperatorGroup != null) {
			Destroy (m_OperatorGroup);
		}
		if (m_SelectButton != null) {
			Destroy (m_SelectButton);
		}
		if (m_NumPanel != null) {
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
    /// Game's read section.
    /// </summary>
    protected override void NewTest()
    {
		// Everything from the last exercise is destroyed before the flags reset, then
		// BuildSectionUI rebuilds for the current m_currentTest.
		ClearALLTarget ();
		// Reset booleans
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
        BuildSectionUI();
	
    }
}
