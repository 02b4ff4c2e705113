/*
 * Runs one section of a Unity matching exercise. Each test shows two negative numbers written in
 * Chinese words on an upper row and three negative figures on a lower row, and the player links
 * each word to its figure. Start loads prefabs from the asset bundle, draws random numbers for all
 * seven tests up front, and builds both rows. Mouse or touch picks then alternate between an upper
 * and a lower target through m_ClickState, while Update redraws a Vectrosity line between each
 * picked pair. After the second pair, a chain of iTween callbacks and Invoke calls, named by
 * string, slides each pair to the centre, reveals the figure, compares the texts and ends the test
 * through Finish; NewTest tears the targets down and rebuilds them for the current test index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Holds all state for the section on one component. Besides direct calls, several private methods
/// are reached only by name, through Invoke or through iTween oncomplete messages sent to this
/// gameObject, so renaming them silently breaks the flow.
/// </summary>
public class NegativeNumberSaidMethodManager : SectionManager
{
    #region 生成物
    /// <summary>
    /// Most recent sender of a mouse event other than the iOS confirm button; every hover, press
    /// and release branch below reads its parent's name to tell an upper target from a lower one.
    /// </summary>
    [HideInInspector]
    private	GameObject			m_buttonName;
    /// <summary>
    /// Used only on tablets: holds the target pressed on "down" and is cleared on release or on
    /// leaving it, so "up" commits a pick only if a press was recorded.
    /// </summary>
    [HideInInspector]
    private	GameObject			m_IsClickButton;
    #endregion

    #region 变量声明

	[HideInInspector]
	private	int					m_maxResult = 10;		// result in each individual test
	/// <summary>
	/// Also sizes the per-test number arrays and is the divisor of the progress fraction in Finish.
	/// </summary>
	[HideInInspector]
	private	int					m_maxTest = 7;			// number of test performed in a section
	/// <summary>
	/// Only levels 0 and 1 set a number range in InitGameVariables.
	/// </summary>
	[HideInInspector]
	private	int					m_currentLevel;			// current level
	/// <summary>
	/// Index into m_SelectTexts. It is advanced only in Finish after a correct test, so a failed or
	/// redone test rebuilds with the same numbers.
	/// </summary>
	[HideInInspector]
	private	int					m_currentTest;			// current test
	/// <summary>
	/// Set true on each matched pair and false on a mismatch; since a mismatch ends the test at
	/// once, it is true at Finish only if both pairs matched.
	/// </summary>
	[HideInInspector]
	private	bool				m_currentTestIsCorrect;	// current test is correct or not
    /// <summary>
    /// Set when the resolving animation starts and cleared only by NewTest; while set, MouseActions
    /// ignores all input, including redo.
    /// </summary>
    [HideInInspector]
    private bool                m_duringAnimation;
    /// <summary>
    /// False while an upper pick is expected, true while a lower one is; each upper pick sets it
    /// and the first lower pick clears it, so picks go up, down, up, down.
    /// </summary>
    [HideInInspector]
    private bool                m_ClickState;
    /// <summary>
    /// Per test, three positive random numbers; the lower targets show them in this order as
    /// negative figures.
    /// </summary>
    [HideInInspector]
    private List<int>[]         m_SelectTexts;
    /// <summary>
    /// Per test, indices 0 to 2 into the matching m_SelectTexts list; the first two choose which
    /// numbers the upper targets spell out, so the remaining lower number has no partner unless it
    /// repeats one of them.
    /// </summary>
    [HideInInspector]
    private List<int>[]         m_SelectTextSort;
    /// <summary>
    /// Number of lower targets and the length of each per-test list; the upper row gets one fewer,
    /// so there are two pairs to match.
    /// </summary>
    private int                 SelectCount = 3;
    /// <summary>
    /// Bounds for the int overload of Random.Range, whose upper bound is exclusive: level 0 draws 1
    /// to 19 and level 1 draws 21 to 179.
    /// </summary>
    private int                 SelectRandomMin;
    private int                 SelectRandomMax;
    /// <summary>
    /// Index of the pair in the two Arrange lists that is currently being animated and judged: 0
    /// for the first pair, 1 for the second.
    /// </summary>
    private int                 m_FinishIndex;
    /// <summary>
    /// Per-character width factors, scaled by fontSize/100, used to size each target's collider to
    /// its visible text; the Chinese factor is the wider one.
    /// </summary>
    private float               m_FigureTextInterval = 0.55f;
    private float               m_ChineseTextInterval = 1.0f;
    private float               m_targetBorderX;
    private float               m_targetBorderY;

	#endregion

    #region 预设
    /// <summary>
    /// Assigned in the Inspector, but overwritten by LoadAssetBundle at Start.
    /// </summary>
    [SerializeField]
    private					GameObject	m_GroundPrefab;
    [SerializeField]
    private					GameObject	m_FunctionGotPrefab;
    [SerializeField]
    private                 GameObject  m_BlackboardPrefab;
    [SerializeField]
    private                 GameObject  m_SelectTextPrefab;
    #endregion

    #region  实例化
    /// <summary>
    /// Instantiated ground sprite; BuildSectionUI stands the player on it, and a wrongly paired
    /// lower target falls to 0.5 above its centre.
    /// </summary>
    [HideInInspector]
    private					GameObject	m_Ground;
    /// <summary>
    /// Holds the marker dots that fix where the blackboard and both rows go. ClearALLTarget does
    /// not destroy it, so dot references found on the first test stay valid.
    /// </summary>
    [HideInInspector]
    private					GameObject	m_FunctionGot;
    [HideInInspector]
    private                 GameObject  m_Blackboard;
    /// <summary>
    /// Scratch reference to the most recently instantiated target.
    /// </summary>
    [HideInInspector]
    private                 GameObject  m_SelectText;
    /// <summary>
    /// Targets in each row that have not been picked yet; a pick moves the target from this list to
    /// the matching Arrange list.
    /// </summary>
    [HideInInspector]
    private                 List<GameObject>   m_UpSelectTargetIst   = new List<GameObject>();
    [HideInInspector]
    private                 List<GameObject>   m_DownSelectTargetIst = new List<GameObject>();
    /// <summary>
    /// Picked targets in pick order; entry k of the upper list is paired with entry k of the lower
    /// list for lines, movement and judging.
    /// </summary>
    [HideInInspector]
    private                 List<GameObject>   m_UpArrangeTargetIst   = new List<GameObject>();
    [HideInInspector]
    private                 List<GameObject>   m_DownArrangeTargetIst = new List<GameObject>();
    /// <summary>
    /// Parents of each row's targets. Destroying them in ClearALLTarget removes every target at
    /// once, and their names are what the mouse handlers test to tell the rows apart.
    /// </summary>
    [HideInInspector]
    private                 GameObject         m_UpSelectGroup;
    [HideInInspector]
    private                 GameObject         m_DownSelectGroup; 
    #endregion

    #region 线
    [HideInInspector]
    private                 VectorLine          m_line;
    /// <summary>
    /// Lines for the first and second picked pair; SetLine empties a list before adding, so each
    /// holds at most the line drawn this frame.
    /// </summary>
    [HideInInspector]
    private                 List<VectorLine>    m_listLines    = new List<VectorLine>();
    [HideInInspector]
    private                 List<VectorLine>    m_listLinesTwo = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused by SetLine for each line's endpoints.
    /// </summary>
    private                 List<Vector2>       m_linePos      = new List<Vector2>() { Vector2.zero, Vector2.zero };
    /// <summary>
    /// Set once a pair's lower target is picked, telling Update to redraw that pair's line each
    /// frame so it follows the targets while they tween; cleared when the pair's figure is revealed
    /// or the test ends.
    /// </summary>
    private                 bool                m_IsOneLine;
    private                 bool                m_IsTwoLine;
    private                 Color32             m_LineColor    = new Color32(60, 166, 255, 255);
    #endregion

    #region 颜色
    /// <summary>
    /// White for idle, the enter color for hover or press, the right color once picked (the same as
    /// the line color), and the error color for a wrongly paired lower target.
    /// </summary>
    private                 Color32             m_TargetInitialColor  = new Color32(255,255,255,255);
    private                 Color32             m_TargetEnterColor    = new Color32(230,255,80,255);
    private                 Color32             m_TargetRightColor    = new Color32(60,166,255,255);
    private                 Color32             m_TargetErrorColor    = new Color32(255,81,81,255);
    #endregion

    #region 点
    /// <summary>
    /// Marker children of m_FunctionGot; their world positions place the blackboard and the first
    /// target of each row.
    /// </summary>
    [HideInInspector]
    private                 GameObject          m_BlackboardGoalDot;
    [HideInInspector]
    private                 GameObject          m_EndGaolDot;
    [HideInInspector]
    private                 GameObject          m_UpSelectGoalDot;
    [HideInInspector]
    private                 GameObject          m_DownSelectGoalDot;
    #endregion

    #region 背景实例化物体
    /// <summary>
    /// Background source loaded from the bundle; ChangeBackGround copies its sprite onto the
    /// scene's Background object.
    /// </summary>
    [HideInInspector]
    private                 GameObject          m_BackGroundPrefab;
    [HideInInspector]
    private					GameObject			m_BackGround;
    [HideInInspector]
    private					GameObject			m_BackGroundTop;	
    #endregion

    #region 枚举类型
    /// <summary>
    /// Layout modes. The two-argument ArrangeTarget handles the OneRow modes, the overload with a
    /// row size handles the MoreRow modes, and CentreArrangeTarget handles the Centre modes.
    /// </summary>
    private enum ArrangeType
    {
        OneRowRandomNumHorizontal,
        OneRowRandomNumVertical,
        CentreArrangeHorizontal,   
        CentreArrangeVertical,
        MoreRowFixedNumHorizontal,
        MoreRowFixedNumVertical
    };
    #endregion

    #region Unity消息方法

    /// <summary>
    /// Order matters: fonts are set on the prefab only after it is loaded, the ground must exist
    /// before BuildSectionUI stands the player on it, and the number lists must be drawn before the
    /// targets read them.
    /// </summary>
    void Start()
    {
        // 真正开始场景代码

		base.BuildCommonUI();				// build status bar, player, hint, etc. this is common for all sections

		m_currentTest = 0;					// first test, so number correctly answered is 0

		LoadAssetBundle();					// load prefab, textures, etc.

		InitAllfont();

		InitBackGround();					// initialize backgrond

		InitGameVariables();				// initialize game variables, etc.

		BuildSectionUI();					// build section specific Game Objects
    }

    /// <summary>
    /// While the section is not blocked, redraws the line for each pair whose flag is set, from the
    /// upper target's Dot child to the lower one's. By the time a flag is set, both Arrange lists
    /// already hold that index, since the flag follows the lower pick.
    /// </summary>
    void Update()
    {
        if(!p_blocked)
        {
            if(m_IsOneLine)
            {
                SetLine(m_UpArrangeTargetIst[0].transform.Find("Dot").gameObject,m_DownArrangeTargetIst[0].transform.Find("Dot").gameObject,m_listLines);
            }
            if(m_IsTwoLine)
            {
                SetLine(m_UpArrangeTargetIst[1].transform.Find("Dot").gameObject,m_DownArrangeTargetIst[1].transform.Find("Dot").gameObject,m_listLinesTwo);
            }
        }
    }

    #endregion

    #region 初始化
    /// <summary>
    /// Replaces the prefab references with assets from the section's bundle; a name missing from
    /// the bundle leaves its field null.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("NegativeNumberSaidMethodManagerGround");
        m_FunctionGotPrefab= p_assetBundle.LoadAsset<GameObject>("NegativeNumberSaidMethodManagerFunctionGot");
        m_BlackboardPrefab= p_assetBundle.LoadAsset<GameObject>("NegativeNumberSaidMethodManagerBlackboard");
	    m_SelectTextPrefab= p_assetBundle.LoadAsset<GameObject>("NegativeNumberSaidMethodManagerSelectText");
        m_BackGroundPrefab= p_assetBundle.LoadAsset<GameObject>("BG_060701");
    }

    /// <summary>
    /// Sets the Chinese font and its material on the prefab's two text children, so every target
    /// instantiated afterwards inherits them; it must run after LoadAssetBundle.
    /// </summary>
    private void InitAllfont()
    {
        //更改字体
		m_SelectTextPrefab.transform.Find("FigureText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_SelectTextPrefab.transform.Find("FigureText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		m_SelectTextPrefab.transform.Find("ChineseText").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_SelectTextPrefab.transform.Find("ChineseText").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

	/// <summary>
	/// Copies the sprite onto the scene's existing Background object at sorting order 0. If the
	/// source has a Top child, it also adds a BackgroundTop sprite at order 90 so the strip draws
	/// above the section's sprites.
	/// </summary>
	private void ChangeBackGround(GameObject BG)
	{
		float toolBarHeight = 6f;
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite	= BG.GetComponent<SpriteRenderer>().sprite;	// put chosen background onto background game object
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
		if (BG.transform.Find("Top") != null)
		{
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Places the strip so its upper edge sits at y 6 relative to Background: for a strip 2
			// units tall, extents.y is 1 and the local y is 5.
			m_BackGroundTop.transform.localPosition = new Vector3(0f, toolBarHeight- m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0f);
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

    private void InitBackGround()
    {
        float toolBarHeight = 6f;

		ChangeBackGround(m_BackGroundPrefab);
        m_Ground = Instantiate(m_GroundPrefab);
        m_Ground.name = "Ground";
        // Puts the ground's bottom edge at y -6 for a centred pivot: with extents.y 1.5, the
        // centre lands at -4.5.
        m_Ground.transform.position = new Vector3(0, -toolBarHeight + m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
        m_Ground.transform.localScale=Vector3.one;

        m_FunctionGot = Instantiate(m_FunctionGotPrefab);
        m_FunctionGot.name = "FunctionGot";
        // At the origin, the dots' local positions set in InitPritAndAllDot act as world positions
        // at unit scale.
        m_FunctionGot.transform.position=Vector3.zero;
    }

	/// <summary>
	/// Draws the numbers for every test at once, so a redone or failed test reuses the same
	/// numbers.
	/// </summary>
	protected override void InitGameVariables()
    {
        // initialize varieties etc.
        m_currentLevel = GameController.Instance.currentLevel;
        m_SelectTexts=new List<int>[m_maxTest];
        m_SelectTextSort=new List<int>[m_maxTest];

        if (m_currentLevel == 0)
        {
            SelectRandomMin = 1;
            SelectRandomMax = 20;
        }

        else if (m_currentLevel == 1)
        {
            SelectRandomMin = 21;
            SelectRandomMax = 180;
        }

        for (int i = 0; i < m_maxTest; i++)
        {
            m_SelectTexts[i]=new List<int>();
            // A draw is rejected only when it equals the value just added, so adjacent entries
            // differ while the first and third may match.
            while(m_SelectTexts[i].Count<SelectCount)
            {
                int num = UnityEngine.Random.Range(SelectRandomMin, SelectRandomMax);
                if(m_SelectTexts[i].Count==0)
                {
                   m_SelectTexts[i].Add(num);
                }
                else if(m_SelectTexts[i][m_SelectTexts[i].Count-1]!=num)
                {
                    m_SelectTexts[i].Add(num);
                }
            }

            m_SelectTextSort[i]=new List<int>() ;
            while(m_SelectTextSort[i].Count<SelectCount)
            {
                // Indices 0 to 2 under the same adjacent-only rule, so 2, 0, 2 is accepted;
                // InitUpSelectTarget reads only the first two.
                int num = UnityEngine.Random.Range(0, SelectCount);
                if(m_SelectTextSort[i].Count==0)
                {
                   m_SelectTextSort[i].Add(num);
                }
                else if(m_SelectTextSort[i][m_SelectTextSort[i].Count-1]!=num)
                {
                    m_SelectTextSort[i].Add(num);
                }
            }
        }
    }

    /// <summary>
    /// Finds the four dots only on test 0 and reuses the cached references afterwards, which relies
    /// on m_FunctionGot surviving NewTest; their local positions are reset on every build.
    /// </summary>
    private void InitPritAndAllDot()
    {
        if(m_currentTest==0)
        {
            m_BlackboardGoalDot  =m_FunctionGot.transform.Find("BlackboardGoalDot").gameObject;   //黑板目标点   
            m_EndGaolDot         =m_FunctionGot.transform.Find("EndGaolDot").gameObject;          //末尾点  
            m_UpSelectGoalDot    =m_FunctionGot.transform.Find("UpSelectGoalDot").gameObject;     //上选择目标点 
            m_DownSelectGoalDot  =m_FunctionGot.transform.Find("DownSelectGoalDot").gameObject;   //下选择目标点
        }

        m_BlackboardGoalDot.transform.localPosition=new Vector3(0,0,0);
        m_EndGaolDot.transform.localPosition=new Vector3(0,0,0);
        // With the spacings 5 and 4.5 used later, both rows come out centred on x 0: the upper row
        // at -2.5 and 2.5, the lower row at -4.5, 0 and 4.5.
        m_UpSelectGoalDot.transform.localPosition=new Vector3(-2.5f,2.0f,0);
        m_DownSelectGoalDot.transform.localPosition=new Vector3(-4.5f,-2.0f,0);
    }

    /// <summary>
    /// Runs from Start and from each NewTest. It hides the player, who is shown again only in
    /// Finish, and rebuilds the blackboard and both rows for m_currentTest.
    /// </summary>
    protected override void BuildSectionUI()
    {
        //进入下一环节的时候隐藏人物
        p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
        p_player.GetComponent<BoxCollider2D>().size = new Vector2(1f,2.85f);

        p_player.gameObject.SetActive(false);

        // Stands the player at x -8, at the ground's centre height plus half the player's own
        // height.
        p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

        InitPritAndAllDot();//设置点的位置

        InitGroup();//实例化两个group

        InitBlackboard();//实例化黑板

        InitUpSelectTarget(m_TargetInitialColor);//实例化Target 

        InitDownSelectTarget(m_TargetInitialColor);//实例化Target 
    }

    /// <summary>
    /// Creates fresh empty parents on each build; ClearALLTarget destroys the previous ones first.
    /// </summary>
    private void InitGroup()
    {
        m_UpSelectGroup=new GameObject("UpSelectGroup");
        m_UpSelectGroup.transform.position=Vector3.zero;

        m_DownSelectGroup=new GameObject("DownSelectGroup");
        m_DownSelectGroup.transform.position=Vector3.zero;
    }

    private void InitBlackboard()
    {
        m_Blackboard = Instantiate(m_BlackboardPrefab);
        m_Blackboard.name          ="Blackboard";
        m_Blackboard.transform.position=m_BlackboardGoalDot.transform.position;
    }

    /// <summary>
    /// Builds SelectCount-1 = 2 upper targets, each spelling a negative number in Chinese, with its
    /// figure text hidden until the reveal. Target k shows
    /// m_SelectTexts[test][m_SelectTextSort[test][k]]. Each name is its loop index, which
    /// InvokeUpClick uses to find the target in the list.
    /// </summary>
    private void InitUpSelectTarget(Color32 color)
    {
        for(int i=0;i<SelectCount-1;i++)
        {
            m_SelectText=Instantiate(m_SelectTextPrefab);
            m_SelectText.name=i.ToString();
            m_SelectText.transform.parent=m_UpSelectGroup.transform;
            // Every target starts on the dot's world position, applied as a local position under a
            // group at the origin; ArrangeTarget then spreads them out.
            m_SelectText.transform.localPosition=m_UpSelectGoalDot.transform.position;
            SetSelectTargetColor(m_SelectText,color);
            // The hidden figure text holds the same "-N" string as the lower targets, which is
            // what JudgeResult compares.
            m_SelectText.transform.Find("FigureText").GetComponent<TextMesh>().text=(-m_SelectTexts[m_currentTest][m_SelectTextSort[m_currentTest][i]]).ToString();
            m_SelectText.transform.Find("ChineseText").GetComponent<TextMesh>().text=SelectTargetConvert(m_SelectTexts[m_currentTest][m_SelectTextSort[m_currentTest][i]],true);
            // The Dot sits 0.6 below the upper text and 0.6 above the lower text, so each line
            // joins the facing edges.
            m_SelectText.transform.Find("Dot").transform.localPosition=new Vector3(0,-0.6f,0);
            m_SelectText.transform.Find("FigureText").gameObject.SetActive(false);
            // Collider width grows with text length: for 105 the text 负一百零五 has 5 characters, so
            // the width is 5 × 1.0 × fontSize/100, or 5 units at fontSize 100; the height is fixed
            // at 0.7.
            float chineseLength= SelectTargetConvert(m_SelectTexts[m_currentTest][m_SelectTextSort[m_currentTest][i]],true).Length*m_ChineseTextInterval*m_SelectText.transform.Find("ChineseText").GetComponent<TextMesh>().fontSize/100;
            m_SelectText.AddComponent<BoxCollider2D>().size=new Vector2(chineseLength,0.7f);
            m_SelectText.AddComponent<OnMouseAction>();
            m_UpSelectTargetIst.Add(m_SelectText);
        }
        ArrangeTarget(m_UpSelectTargetIst,5.0f,0,ArrangeType.OneRowRandomNumHorizontal);
    }

    /// <summary>
    /// Builds SelectCount = 3 lower targets showing every drawn number, in draw order, as a
    /// negative figure, with the Chinese text hidden.
    /// </summary>
    private void InitDownSelectTarget(Color32 color)
    {
        for(int i=0;i<SelectCount;i++)
        {
            m_SelectText=Instantiate(m_SelectTextPrefab);
            m_SelectText.name=i.ToString();
            m_SelectText.transform.parent=m_DownSelectGroup.transform;
            m_SelectText.transform.localPosition=m_DownSelectGoalDot.transform.position;
            SetSelectTargetColor(m_SelectText,color);
            m_SelectText.transform.Find("FigureText").GetComponent<TextMesh>().text=(-m_SelectTexts[m_currentTest][i]).ToString();
            m_SelectText.transform.Find("Dot").transform.localPosition=new Vector3(0,0.6f,0);
            m_SelectText.transform.Find("ChineseText").gameObject.SetActive(false);
            // For -15 the string has 3 characters, giving 3 × 0.55 × fontSize/100, about 1.65 at
            // fontSize 100.
            float figureLength=(-m_SelectTexts[m_currentTest][i]).ToString().Length*m_FigureTextInterval*m_SelectText.transform.Find("FigureText").GetComponent<TextMesh>().fontSize/100;
            m_SelectText.AddComponent<BoxCollider2D>().size=new Vector2(figureLength,1.0f);
            m_SelectText.AddComponent<OnMouseAction>();
            m_DownSelectTargetIst.Add(m_SelectText);
        }
        ArrangeTarget(m_DownSelectTargetIst,4.5f,0,ArrangeType.OneRowRandomNumHorizontal);
    }

    /// <summary>
    /// Tints both texts and the Dot, including the hidden text, so a target keeps one color when
    /// its text is swapped at the reveal.
    /// </summary>
    private void SetSelectTargetColor(GameObject obj,Color32 color)
    {
        obj.transform.Find("FigureText").GetComponent<TextMesh>().color=color;
        obj.transform.Find("ChineseText").GetComponent<TextMesh>().color=color;
        obj.transform.Find("Dot").GetComponent<SpriteRenderer>().color=color;
    }

    /// <summary>
    /// Spells a number from 0 to 999 in Chinese numerals, prefixed with 负 when IsMinus is set,
    /// since each digit goes through IntConvertString. Traces: 105 gives 一百零五, 120 gives 一百二十, 100
    /// gives 一百, 15 gives 一十五, and 7 gives 七.
    /// </summary>
    private string SelectTargetConvert(int Int,bool IsMinus)
    {
        int Hundred=Int/100;
        string HundredString=string.Empty;

        int Decade=Int%100/10;
        string DecadeString=string.Empty;

        int Radix=Int%100%10;
        string RadixString=string.Empty;

        string MinusString=string.Empty;

        if(IsMinus)
        {
            MinusString="负";
        }
        else
        {
            MinusString=string.Empty;
        }

        if(Hundred>0)
        {
            HundredString=IntConvertString(Hundred)+"百";
        }
        else
        {
            HundredString=string.Empty;
        }

        if(Decade>0)
        {
            DecadeString=IntConvertString(Decade)+"十";
        }
        else if(Decade==0&&Hundred>0)
        {
            DecadeString="零";
        }
        else
        {
            DecadeString=string.Empty;
        }

        if(Radix>0)
        {
            RadixString=IntConvertString(Radix);
        }
        else if(Radix==0)
        {
            RadixString=string.Empty;
            if(Decade==0)
            {
                DecadeString=string.Empty;
            }
        }
        return MinusString+HundredString+DecadeString+RadixString;
    }

    /// <summary>
    /// Maps a single digit from 0 to 9 to its Chinese numeral; any other value returns the empty
    /// string.
    /// </summary>
    private string IntConvertString(int Int)
    {
        string String=string.Empty;
        switch(Int)
        {
            case 0:
                String="零";
                break;
            case 1:
                String="一";
                break;
             case 2:
                String="二";
                break;
             case 3:
                String="三";
                break;
             case 4:
                String="四";
                break;
             case 5:
                String="五";
                break;
             case 6:
                String="六";
                break;
             case 7:
                String="七";
                break;
             case 8:
                String="八";
                break;
             case 9:
                String="九";
                break;
        }
        return String;
    }


    #endregion

    #region Action
    /// <summary>
    /// Chains items rightward from Ist[0]'s current position, ObjdistanceX apart, with an extra
    /// GroupObjdistanceX before each index above 1 that is a multiple of SeveralGroup. With
    /// SeveralGroup 3, spacing 1 and gap 0.5, items sit at 0, 1, 2, 3.5, 4.5, 5.5, 7. SeveralGroup
    /// must be nonzero because it divides i.
    /// </summary>
    private void GroupArrangeTarget(List<GameObject> Ist,float ObjdistanceX,int SeveralGroup,float GroupObjdistanceX)
    {
        if(Ist.Count>0)
        {
            for(int i=1;i<Ist.Count;i++)
            {
                // (i/SeveralGroup)*SeveralGroup equals i only when the integer division leaves no
                // remainder.
                if(i==(i/SeveralGroup)*SeveralGroup&&i>1)
                {
                    Ist[i].transform.position=Ist[i-1].transform.position+(GroupObjdistanceX+ObjdistanceX)*new Vector3(1,0,0);
                }
                else
                {
                    Ist[i].transform.position=Ist[i-1].transform.position+ObjdistanceX*new Vector3(1,0,0);
                }
            }
        }
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
        }
    }

    /// <summary>
    /// Lays items out in rows (Horizontal) or columns (Vertical) of Num items, starting from
    /// Ist[0]'s current position; the number of rows or columns is Count/Num rounded up, so Num
    /// must be nonzero.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType,int Sum,int Num)
    {
        if(Ist.Count>0)
        {
            switch(arrangeType)
            {
                // Columns: each column starts ObjdistanceX to the right of the previous column's
                // first item and runs upward by ObjdistanceY.
                case ArrangeType.MoreRowFixedNumVertical:
                    for(int i=0;i<((Ist.Count%Num)==0?(Ist.Count/Num):(Ist.Count/Num+1));i++)
                    {
                        if(i*Num!=0)
                        {
                            Ist[i*Num].transform.position=Ist[i*Num-Num].transform.position+ObjdistanceX*new Vector3(1,0,0);
                        }
                        for(int j=1+i*Num;j<Ist.Count;j++)
                        {
                            Ist[j].transform.position=Ist[j-1].transform.position+ObjdistanceY*new Vector3(0,1,0);
                        }
                    }
                    break;

                case ArrangeType.MoreRowFixedNumHorizontal:
                    // Each pass chains every item from the row start to the end of the list, and
                    // the next pass overwrites the later items. With 5 items and Num 2 the final
                    // rows are [0,1], [2,3] and [4], each row starting ObjdistanceY above the
                    // previous row's first item.
                    for(int i=0;i<((Ist.Count%Num)==0?(Ist.Count/Num):(Ist.Count/Num+1));i++)
                    {
                        if(i*Num!=0)
                        {
                            Ist[i*Num].transform.position=Ist[i*Num-Num].transform.position+ObjdistanceY*new Vector3(0,1,0);
                        }
                        for(int j=1+i*Num;j<Ist.Count;j++)
                        {
                            Ist[j].transform.position=Ist[j-1].transform.position+ObjdistanceX*new Vector3(1,0,0);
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
    /// Chains items from Ist[0]'s current position, rightward by ObjdistanceX or upward by
    /// ObjdistanceY; other ArrangeType values leave positions unchanged, and an empty list only
    /// logs an error.
    /// </summary>
    private void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType)
    {
        if(Ist.Count>0)
        {
            switch(arrangeType)
            {
                case ArrangeType.OneRowRandomNumHorizontal:
                    for(int i=1;i<Ist.Count;i++)
                    {
                        Ist[i].transform.position=Ist[i-1].transform.position+ObjdistanceX*new Vector3(1,0,0);
                    }
                    break;

                case ArrangeType.OneRowRandomNumVertical:
                    for(int i=1;i<Ist.Count;i++)
                    {
                        Ist[i].transform.position=Ist[i-1].transform.position+ObjdistanceY*new Vector3(0,1,0);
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
    /// Spreads items outward from their current positions along one axis, so items stacked on one
    /// point end up Objdistance apart and centred on it. For 4 items at distance 2, items 1 and 0
    /// move by -1 and -3, and items 2 and 3 by +1 and +3. For 3 items, item 1 stays and items 0 and
    /// 2 move by -2 and +2. With IsTween, each move takes 1 second, linearly.
    /// </summary>
    private void CentreArrangeTarget(List<GameObject> Ist,float Objdistance,bool IsTween,ArrangeType arrangeType)
    {
        if(Ist.Count>0)
        {
            switch(arrangeType)
            {
                case ArrangeType.CentreArrangeHorizontal:
                    // A single item needs no spreading.
                    if(Ist.Count==1)
                    {
                        return;
                    }
                    //偶数两边对称是正负0.5平移量5
                    if(Ist.Count%2==0)
                    {
                        float  MoveDistancePositive=Objdistance/2;
                        // Walks from the inner left item outward, so each step adds another
                        // Objdistance to the offset.
                        for(int i=Ist.Count/2-1;i>=0;i--)
                        {
                            if(i==Ist.Count/2-1)
                            {
                                if(IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("x",Ist[Ist.Count/2-1].transform.position.x-MoveDistancePositive,"time",1.0f,
                                                                                 "easeType",iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count/2-1].transform.localPosition=new Vector3(Ist[Ist.Count/2-1].transform.position.x-MoveDistancePositive,Ist[Ist.Count/2-1].transform.position.y,Ist[Ist.Count/2-1].transform.position.z);
                                }
                                MoveDistancePositive+=Objdistance;
                            }
                            else
                            {
                                if(IsTween)
                                {
                                    iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x-MoveDistancePositive,"easeType",iTween.EaseType.linear,"time",1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x-MoveDistancePositive,Ist[i].transform.position.y,Ist[i].transform.position.z);
                                }
                                MoveDistancePositive+=Objdistance;
                            }
                        }

                        float MoveDistanceNegative=Objdistance/2;
                        for(int i=Ist.Count/2;i<Ist.Count;i++)
                        {
                            if(i==Ist.Count/2)
                            {
                                if(IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("x",Ist[Ist.Count/2].transform.position.x+MoveDistanceNegative,"easeType",iTween.EaseType.linear,"time",1.0f));
                                }
                                else
                                {
                                    Ist[Ist.Count/2].transform.localPosition=new Vector3(Ist[Ist.Count/2].transform.position.x+MoveDistanceNegative,Ist[Ist.Count/2].transform.position.y,Ist[Ist.Count/2].transform.position.z);
                                }
                                MoveDistanceNegative+=Objdistance;
                            }
                            else
                            {
                                if(IsTween)
                                {
                                     iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x+MoveDistanceNegative,"easeType",iTween.EaseType.linear,"time",1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x+MoveDistanceNegative,Ist[i].transform.position.y,Ist[i].transform.position.z);
                                }
                                MoveDistanceNegative+=Objdistance;
                            }
                        }
                    }
                    //奇数是一边5一边10
                    else
                    {
                        // Odd case: the middle item Ist[Count/2] is not moved, and its nearest
                        // neighbours move a full Objdistance.
                        float  MoveDistancePositive=Objdistance;
                        for(int i=Ist.Count/2-1;i>=0;i--)
                        {
                            if(IsTween)
                            {
                                iTween.MoveTo(Ist[i],iTween.Hash("x",transform.position.x-MoveDistancePositive,"easeType",iTween.EaseType.linear,"time",1.0f));
                            }
                            else
                            {
                                 Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x-MoveDistancePositive,Ist[i].transform.position.y,Ist[i].transform.position.z);
                            }
                            MoveDistancePositive+=Objdistance;
                        }

                        float MoveDistanceNegative=Objdistance;
                        for(int i=Ist.Count/2+1;i<Ist.Count;i++)
                        {
                            if(IsTween)
                            {
                                iTween.MoveTo(Ist[i],iTween.Hash("x",transform.position.x+MoveDistanceNegative,"easeType",iTween.EaseType.linear,"time",1.0f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x+MoveDistanceNegative,Ist[i].transform.position.y,Ist[i].transform.position.z);
                            }
                            MoveDistanceNegative+=Objdistance;
                        }
                    }
                break;

                // Same scheme as the horizontal case but on the y axis, with the first half moving
                // down and the second half moving up.
                case ArrangeType.CentreArrangeVertical:
                     if(Ist.Count==1)
                    {
                        return;
                    }
                    //偶数两边对称是正负0.5平移量5
                    if(Ist.Count%2==0)
                    {
                        float  MoveDistancePositive=Objdistance/2;
                        for(int i=Ist.Count/2-1;i>=0;i--)
                        {
                            if(i==Ist.Count/2-1)
                            {
                                if(IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("y",Ist[Ist.Count/2-1].transform.position.y-MoveDistancePositive,"time",1.0f,
                                                                                 "easeType",iTween.EaseType.linear));
                                }
                                else
                                {
                                    Ist[Ist.Count/2-1].transform.localPosition=new Vector3(Ist[Ist.Count/2-1].transform.position.x,Ist[Ist.Count/2-1].transform.position.y-MoveDistancePositive,Ist[Ist.Count/2-1].transform.position.z);
                                }
                                MoveDistancePositive+=Objdistance;
                            }
                            else
                            {
                                if(IsTween)
                                {
                                    iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y-MoveDistancePositive,"easeType",iTween.EaseType.linear,"time",1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y-MoveDistancePositive,Ist[i].transform.position.z);
                                }
                                MoveDistancePositive+=Objdistance;
                            }
                        }

                        float MoveDistanceNegative=Objdistance/2;
                        for(int i=Ist.Count/2;i<Ist.Count;i++)
                        {
                            if(i==Ist.Count/2)
                            {
                                if(IsTween)
                                {
                                    iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("y",Ist[Ist.Count/2].transform.position.y+MoveDistanceNegative,"easeType",iTween.EaseType.linear,"time",1.0f));
                                }
                                else
                                {
                                    Ist[Ist.Count/2].transform.localPosition=new Vector3(Ist[Ist.Count/2].transform.position.x,Ist[Ist.Count/2].transform.position.y+MoveDistanceNegative,Ist[Ist.Count/2].transform.position.z);
                                }
                                MoveDistanceNegative+=Objdistance;
                            }
                            else
                            {
                                if(IsTween)
                                {
                                     iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y+MoveDistanceNegative,"easeType",iTween.EaseType.linear,"time",1.0f));
                                }
                                else
                                {
                                    Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y+MoveDistanceNegative,Ist[i].transform.position.z);
                                }
                                MoveDistanceNegative+=Objdistance;
                            }
                        }
                    }
                    //奇数是一边5一边10
                    else
                    {
                        float  MoveDistancePositive=Objdistance;
                        for(int i=Ist.Count/2-1;i>=0;i--)
                        {
                            if(IsTween)
                            {
                                iTween.MoveTo(Ist[i],iTween.Hash("y",transform.position.y-MoveDistancePositive,"easeType",iTween.EaseType.linear,"time",1.0f));
                            }
                            else
                            {
                                 Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y-MoveDistancePositive,Ist[i].transform.position.z);
                            }
                            MoveDistancePositive+=Objdistance;
                        }

                        float MoveDistanceNegative=Objdistance;
                        for(int i=Ist.Count/2+1;i<Ist.Count;i++)
                        {
                            if(IsTween)
                            {
                                iTween.MoveTo(Ist[i],iTween.Hash("y",transform.position.y+MoveDistanceNegative,"easeType",iTween.EaseType.linear,"time",1.0f));
                            }
                            else
                            {
                                Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y+MoveDistanceNegative,Ist[i].transform.position.z);
                            }
                            MoveDistanceNegative+=Objdistance;
                        }
                    }
                break;
            }
        }
        //传入的列表无效
        else
        {
            Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
        }
    }

    /// <summary>
    /// Replaces the line held in Ist with a new one joining the two objects' world positions;
    /// Update calls this every frame for each active pair, so the line tracks the moving targets.
    /// </summary>
    private void SetLine(GameObject obj,GameObject objTwo,List<VectorLine> Ist)
    {
        ClearLine(Ist);

        m_linePos[0]=new Vector2(obj.transform.position.x,obj.transform.position.y);
        m_linePos[1]=new Vector2(objTwo.transform.position.x,objTwo.transform.position.y);

        // Width 0.05, discrete segments between the two points and no texture; drawTransform ties
        // the line to this manager's transform.
        m_line=new VectorLine("line",m_linePos,null,0.05f,LineType.Discrete,Joins.Weld);
        m_line.drawTransform=transform;
        m_line.color=m_LineColor;
        m_line.Draw();

        Ist.Add(m_line);

        // Switches Vectrosity's canvas to world space, at order 10 on the Default sorting layer,
        // so the lines render in the scene alongside the sprites.
        if(GameObject.Find("VectorCanvas"))
        {
            GameObject VectorCanvas= GameObject.Find("VectorCanvas");
            VectorCanvas.GetComponent<Canvas>().renderMode=RenderMode.WorldSpace;
            VectorCanvas.GetComponent<Canvas>().sortingLayerName="Default";
            VectorCanvas.GetComponent<Canvas>().sortingOrder=10;
        }
    }

    /// <summary>
    /// Destroys the lines held in Ist through Vectrosity, then empties the list so the next SetLine
    /// starts from none.
    /// </summary>
    private void ClearLine(List<VectorLine> Ist)
    {
        for(int i=0;i<Ist.Count;i++)
        {
            VectorLine.Destroy(Ist);
        }
        Ist.Clear();
    }
	/// <summary>
	/// Rebuilds the current test from the same numbers unless an animation is running;
	/// m_currentTest is left unchanged.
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
     /// Touch version of picking. "down" highlights a target in the expected row and records it,
     /// "exit" drops the record and the highlight if the finger leaves that target, and "up"
     /// commits the pick only while a recorded press is pending. A "down" on the confirm button
     /// switches it off.
     /// </summary>
     private void iOSMouseActions(GameObject sender, string eventString)
    {
        switch (eventString)
        {
            case "enter":
                break;
            case "exit":
                if (sender != p_iOSConfirmButton)
                {
                    // Only the target that was pressed is reset, and only while its row is the
                    // expected one.
                    if (m_buttonName.transform.parent.name== "UpSelectGroup" && !m_ClickState&&m_IsClickButton==m_buttonName)
                    {
                        m_IsClickButton=null;
                        SetSelectTargetColor(m_buttonName, m_TargetInitialColor);
                    }
                    if (m_buttonName.transform.parent.name == "DownSelectGroup" && m_ClickState&& m_IsClickButton == m_buttonName)
                    {
                        m_IsClickButton = null;
                        SetSelectTargetColor(m_buttonName, m_TargetInitialColor);
                    }
                }
                break;
            case "down":
                if(sender==p_iOSConfirmButton)
                {
                    ChangeiOSConfirmButton(false);
                }
                else
                {
                    if (m_buttonName.transform.parent.name == "UpSelectGroup" && !m_ClickState)
                    {
                        m_IsClickButton=m_buttonName;
                        SetSelectTargetColor(m_buttonName, m_TargetEnterColor);
                    }
                    if (m_buttonName.transform.parent.name == "DownSelectGroup" && m_ClickState)
                    {
                        m_IsClickButton=m_buttonName;
                        SetSelectTargetColor(m_buttonName, m_TargetEnterColor);
                    }
                }
                break;
            case "up":
                if (sender != p_iOSConfirmButton)
                {
                     if (m_buttonName.transform.parent.name == "UpSelectGroup" && !m_ClickState && m_IsClickButton!=null)
                    {
                        m_IsClickButton=null;
                        SetSelectTargetColor(m_buttonName, m_TargetRightColor);
                        InvokeUpClick(m_buttonName);
                    }
                    if (m_buttonName.transform.parent.name == "DownSelectGroup" && m_ClickState&&m_IsClickButton!=null)
                    {
                        m_IsClickButton=null;
                        SetSelectTargetColor(m_buttonName, m_TargetRightColor);
                        InvokeDownClick(m_buttonName);
                    }
                }
                break;
        }

    }
	/// <summary>
	/// Entry point for mouse events. All input is dropped during the resolving animation, the base
	/// class handles common UI first, blocked input stops there, and children of the status bar
	/// never reach the target logic.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
    {
		if (m_duringAnimation)
			return;
		base.MouseActions(sender, eventString);

		if (p_blocked)
			return;

        //重做
		if (sender == p_redo && eventString == "down" && !m_duringAnimation)
		{
            RedoCurrentTest();
		}

		if (sender.transform.parent == p_statusBar.transform)
			return;

        // The confirm button never becomes m_buttonName, so the handlers below keep reading the
        // last target instead.
        if(sender!=p_iOSConfirmButton)
        { 
            m_buttonName=sender;
        }

		// Tablets pick on press and release; the desktop picks on "down" and highlights on hover.
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			switch (eventString)
			{
				// The hover highlight applies only to the expected row, and a picked target no
				// longer reacts because its collider is disabled.
				case "enter":
                    //进入的时候会有一个变色
                    if (m_buttonName.transform.parent.name == "UpSelectGroup" && !m_ClickState)
                    {
                        SetSelectTargetColor(m_buttonName, m_TargetEnterColor);
                    }
                    if (m_buttonName.transform.parent.name == "DownSelectGroup" && m_ClickState)
                    {
                        SetSelectTargetColor(m_buttonName, m_TargetEnterColor);
                    }
					break;
				case "exit":
                    //离开的时候恢复颜色
                    if (m_buttonName.transform.parent.name == "UpSelectGroup" && !m_ClickState)
                    {
                        SetSelectTargetColor(m_buttonName, m_TargetInitialColor);
                    }
                    if (m_buttonName.transform.parent.name == "DownSelectGroup" && m_ClickState)
                    {
                        SetSelectTargetColor(m_buttonName, m_TargetInitialColor);
                    }
					break;
				// A press picks at once: an upper target only while m_ClickState is false, a lower
				// one only while it is true.
				case "down":
                    if (m_buttonName.transform.parent.name == "UpSelectGroup" && !m_ClickState)
                    {
                        SetSelectTargetColor(m_buttonName, m_TargetRightColor);
                        InvokeUpClick(m_buttonName);
                    }
                    if (m_buttonName.transform.parent.name == "DownSelectGroup" && m_ClickState)
                    {
                        SetSelectTargetColor(m_buttonName, m_TargetRightColor);
                        InvokeDownClick(m_buttonName);
                    }
					break;
			}
		}
	}

    /// <summary>
    /// Starts the resolving phase: blocks input and fades every lower target still unpicked to
    /// alpha 0 over 0.5 s, after which Hide deactivates it.
    /// </summary>
    private void HideUnnecessaryTarget()
    {
        m_duringAnimation=true;
        for(int i=0;i<m_DownSelectTargetIst.Count;i++)
        {
            iTween.ColorTo(m_DownSelectTargetIst[i],iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_DownSelectTargetIst[i],"oncompletetarget",gameObject));
        }
    }

    /// <summary>
    /// Receives iTween oncomplete messages, which pass the faded object as the parameter.
    /// </summary>
    private void Hide(GameObject Obj)
    {
        Obj.SetActive(false);
    }
    /// <summary>
    /// Moves a picked upper target from the select list to the arrange list, disables its collider
    /// so it cannot be picked again, and switches to expecting a lower pick. Names are unique
    /// within a row, so at most one entry matches.
    /// </summary>
    private void InvokeUpClick(GameObject Obj)
    {
        Obj.GetComponent<BoxCollider2D>().enabled=false;
        m_UpArrangeTargetIst.Add(Obj);
        for(int i=0;i<m_UpSelectTargetIst.Count;i++)
        {
            if(m_UpSelectTargetIst[i].name.Equals(Obj.name))
            {
                m_UpSelectTargetIst.RemoveAt(i);
            }
        }
        m_ClickState=true;
    }

    /// <summary>
    /// Pairs the lower target with the upper one at the same index and turns on that pair's line.
    /// It then returns to upper picking or, after the second pair, hides the leftover lower target
    /// and starts animating pair 0.
    /// </summary>
    private void InvokeDownClick(GameObject Obj)
    {
        Obj.GetComponent<BoxCollider2D>().enabled=false;
        m_DownArrangeTargetIst.Add(Obj);
        for(int i=0;i<m_DownSelectTargetIst.Count;i++)
        {
            if(m_DownSelectTargetIst[i].name.Equals(Obj.name))
            {
                m_DownSelectTargetIst.RemoveAt(i);
            }
        }

        InvokeSetline(m_DownArrangeTargetIst.Count);

        // m_ClickState stays true here, and with m_duringAnimation now set, no further pick is
        // possible until NewTest.
        if(m_DownArrangeTargetIst.Count>=2)
        {
            HideUnnecessaryTarget();
            m_FinishIndex=0;
            MoveTarget();
        }
        else
        {
            m_ClickState=false;
        }
    }

    /// <summary>
    /// Turns on the line flag for the pair just completed, 1 for the first pair and 2 for the
    /// second; other counts do nothing.
    /// </summary>
    private void InvokeSetline(int Int)
    {
        if(Int==1)
        {
            m_IsOneLine=true;
        }
        else if(Int==2)
        {
            m_IsTwoLine=true;
        }
    }

    /// <summary>
    /// Slides pair m_FinishIndex to x 0, the upper target to y 0.6 and the lower to y -0.6, over 1
    /// s after a 0.5 s delay. Only the upper tween calls ChangeUpTarget, about 1.5 s after the
    /// start.
    /// </summary>
    private void MoveTarget()
    {
        iTween.MoveTo(m_UpArrangeTargetIst[m_FinishIndex],iTween.Hash("x",0,"y",0.6f,"time",1,"delay",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","ChangeUpTarget","oncompletetarget",gameObject));
        iTween.MoveTo(m_DownArrangeTargetIst[m_FinishIndex],iTween.Hash("x",0,"y",-0.6f,"time",1,"delay",0.5f,"easetype",iTween.EaseType.linear));
    }

    /// <summary>
    /// Cross-fades the upper target from its Chinese text to its figure text over 1 s and removes
    /// the pair's line. It fades both Dots out between 1.0 s and 1.5 s, then calls JudgeResult at
    /// 1.6 s, after the dots are gone.
    /// </summary>
    private void ChangeUpTarget()
    {
        iTween.ColorTo(m_UpArrangeTargetIst[m_FinishIndex].transform.Find("ChineseText").gameObject,iTween. Hash("a",0,"time",1.0f,"easetype",iTween.EaseType.linear,"oncomplete","Hide",
                                                                                                                 "oncompleteparams",m_UpArrangeTargetIst[m_FinishIndex].transform.Find("ChineseText").gameObject,"oncompletetarget",gameObject));   
        m_UpArrangeTargetIst[m_FinishIndex].transform.Find("FigureText").gameObject.SetActive(true);
        iTween.ColorFrom(m_UpArrangeTargetIst[m_FinishIndex].transform.Find("FigureText").gameObject,iTween.Hash("a",0,"time",1.0f,"easetype",iTween.EaseType.linear));

        // Clearing the flag stops Update from redrawing the line that is cleared next.
        if(m_FinishIndex==0)
        {
            m_IsOneLine=false;
            ClearLine(m_listLines);
        }
        else if(m_FinishIndex==1)
        {
             m_IsTwoLine=false;
             ClearLine(m_listLinesTwo);
        }
         
        iTween.ColorTo(m_UpArrangeTargetIst[m_FinishIndex].transform.Find("Dot").gameObject,iTween.Hash("a",0,"time",0.5f,"delay",1.0f,"easetype",iTween.EaseType.linear,
                                                                                                         "oncomplete","Hide","oncompleteparams",m_UpArrangeTargetIst[m_FinishIndex].transform.Find("Dot").gameObject,
                       "oncompletetarget",gameObject));
        iTween.ColorTo(m_DownArrangeTargetIst[m_FinishIndex].transform.Find("Dot").gameObject,iTween.Hash("a",0,"time",0.5f,"delay",1.0f,"easetype",iTween.EaseType.linear,
                                                                                                           "oncomplete","Hide","oncompleteparams",m_DownArrangeTargetIst[m_FinishIndex].transform.Find("Dot").gameObject,
         "oncompletetarget",gameObject));

        Invoke("JudgeResult",1.6f);
    }

    /// <summary>
    /// Both texts are "-N" strings from the same int formatting, so equal text means the player
    /// paired the same number.
    /// </summary>
    private void JudgeResult()
    {
        bool result=m_UpArrangeTargetIst[m_FinishIndex].transform.Find("FigureText").GetComponent<TextMesh>().text==m_DownArrangeTargetIst[m_FinishIndex].transform.Find("FigureText").GetComponent<TextMesh>().text;

        // Match: the two targets close to y 0 over 0.5 s after a 0.5 s delay, fade out between 1.5
        // s and 2.0 s, and Result runs at 2.1 s.
        if(result)
        {
            m_currentTestIsCorrect=true;
            iTween.MoveTo(m_UpArrangeTargetIst[m_FinishIndex],iTween.Hash("y",0,"time",0.5f,"delay",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","","oncompletetarget",gameObject));
            iTween.MoveTo(m_DownArrangeTargetIst[m_FinishIndex],iTween.Hash("y",0,"time",0.5f,"delay",0.5f,"easetype",iTween.EaseType.linear));

            iTween.ColorTo(m_UpArrangeTargetIst[m_FinishIndex],iTween.Hash("a",0,"time",0.5f,"delay",1.5f,"easetype",iTween.EaseType.linear,"oncomplete","Hide",
                                                                            "oncompleteparams",m_UpArrangeTargetIst[m_FinishIndex],"oncompletetarget",gameObject));
            iTween.ColorTo(m_DownArrangeTargetIst[m_FinishIndex],iTween.Hash("a",0,"time",0.5f,"delay",1.5f,"easetype",iTween.EaseType.linear,"oncomplete","Hide",
                                                                             "oncompleteparams",m_DownArrangeTargetIst[m_FinishIndex],"oncompletetarget",gameObject));

            Invoke("Result",2.1f);
        }
        else
        {
            // Mismatch: the lower target takes the error color and drops, easing back first, to
            // 0.5 above the ground's centre; InvokeFinish then ends the test without judging any
            // remaining pair.
            m_currentTestIsCorrect=false;
            SetSelectTargetColor(m_DownArrangeTargetIst[m_FinishIndex],m_TargetErrorColor);
            iTween.MoveTo(m_DownArrangeTargetIst[m_FinishIndex],iTween.Hash("y",m_Ground.transform.position.y+0.5f,"time",1.0f,"delay",0.5f,"easetype",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
        }
    }

    /// <summary>
    /// SelectCount-2 is 1, so after pair 0 this schedules pair 1 in 0.5 s, and after pair 1 it ends
    /// the test.
    /// </summary>
    private void Result()
    {
        if(m_FinishIndex<SelectCount-1-1)
        {
            m_FinishIndex++;
            Invoke("MoveTarget",0.5f);
        }
        else
        {
            InvokeFinish();
        }
    }

    /// <summary>
    /// Stops and removes any remaining lines, then calls Finish 0.5 s later.
    /// </summary>
    private void InvokeFinish()
    {
        m_IsOneLine=false;
        m_IsTwoLine=false;
        if(m_listLines.Count>0)
        {
            ClearLine(m_listLines);
        }
        if(m_listLinesTwo.Count>0)
        {
            ClearLine(m_listLinesTwo);
        }
        Invoke("Finish",0.5f);
    }

    /// <summary>
    /// Shows the player again and reports the outcome. Only a correct test advances m_currentTest,
    /// so progress after the third correct test is 3/7 ≈ 0.43.
    /// </summary>
    private void Finish()
    {
        p_player.SetActive(true);
        if(m_currentTestIsCorrect)
        {
            m_currentTest++;
            float progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            // The failure path also shows the middle beacon and places it through FailedEffect
            // before reporting failure to the status bar.
            UpdatePlayerOnSuccess();
            p_beaconMiddle.SetActive(true);
            FailedEffect();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// m_FinishIndex still points at the mismatched pair, since Result is not called on a mismatch.
    /// The beacon goes to y 0 and to minus half that lower figure's width: for -15 at fontSize 100,
    /// 3 × 0.55 / 2 gives x ≈ -0.83.
    /// </summary>
    private void FailedEffect()
    {
        float figureLength=-m_DownArrangeTargetIst[m_FinishIndex].transform.Find("FigureText").GetComponent<TextMesh>().text.Length*m_FigureTextInterval*m_DownArrangeTargetIst[m_FinishIndex].transform.Find("FigureText").GetComponent<TextMesh>().fontSize/100/2;
        p_beaconMiddle.transform.position=new Vector3(figureLength,0,0);
    }
    #endregion

    #region Methods

    /// <summary>
    /// Destroying the blackboard and both groups removes every target, because the targets are
    /// children of the groups; the lists are then only emptied, since their entries are those
    /// destroyed children.
    /// </summary>
    private void ClearALLTarget()
    {
        if(m_Blackboard!=null)
        {
           Destroy( m_Blackboard);
        }

        if(m_UpSelectGroup!=null)
        {
           Destroy( m_UpSelectGroup);
        }

        if(m_DownSelectGroup!=null)
        {
           Destroy( m_DownSelectGroup);
        }

        if(m_listLines.Count>0)
        {
            ClearLine(m_listLines);
        }

        if(m_listLinesTwo.Count>0)
        {
            ClearLine(m_listLinesTwo);
        }

        m_UpSelectTargetIst.Clear();
        m_DownSelectTargetIst.Clear();
        m_UpArrangeTargetIst.Clear();
        m_DownArrangeTargetIst.Clear();
    }

    /// <summary>
    /// Clears the old targets and resets every per-test flag, so the rebuilt test starts with input
    /// enabled and an upper pick expected. BuildSectionUI builds from m_currentTest, which only
    /// Finish advances.
    /// </summary>
    protected override void NewTest()
    {
        //清空对应的物体
        ClearALLTarget();

        m_IsClickButton=null;

        m_ClickState=false;

        m_FinishIndex=0;

        m_duringAnimation=false;

        m_IsOneLine=false;

        m_IsTwoLine=false;

        BuildSectionUI();
    }
    #endregion
}
