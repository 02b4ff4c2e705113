/*
 * Runs a Unity fraction-subtraction exercise: at startup it loads prefabs from the section asset
 * bundle, generates random minuend and subtrahend piece counts for every problem of the current
 * level, then builds the scene for the current problem from shared fields and group objects. The
 * player picks a denominator from select buttons (levels 0 and 1) and then a piece count from a
 * grid, or only the count at level 2. The picked pieces fly to a frame, and a chain of iTween and
 * Invoke callbacks (SetSelectTargetMoveAfter, Minudnd, TwoMove, ThreeMove, MoveEnd, JudgeResult,
 * ShowFloor, InvokeFinish, Finish) animates the subtraction and grades the answer.
 * m_duringAnimation blocks mouse input while that chain runs, and NewTest destroys the per-problem
 * groups and lists before building again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vectrosity;

public class CrankPiesSubtractionManager : SectionManager {
	// Array variables
	private int[] m_DenominatorNumbers;
	/// <summary>
	/// Per-problem arrays indexed by m_currentTest: the minuend split into whole units and a
	/// leftover numerator in m_DenominatorNumbers pieces, filled by InitGameVariables from
	/// FristRandom.
	/// </summary>
	private int[] m_NumeratorNumbers;
	private int[] m_IntegerTextNumbers;
	/// <summary>
	/// Same split for the subtrahend, measured in its own denominator, which is half the minuend's
	/// when m_IsMultiple is 2.
	/// </summary>
	private int[] m_SecondDenominatorNumbers;
	private int[] m_SecondNumeratorNumbers;
	private int[] m_SecondIntegerTextNumbers;
	// Temporary denominator
	private int m_TempDenominatorNumbers;
	/// <summary>
	/// Total minuend size per problem, counted in pieces of m_DenominatorNumbers; 9 with
	/// denominator 4 is 2 and 1/4.
	/// </summary>
	private int[] FristRandom;
	/// <summary>
	/// Total subtrahend size per problem, counted in pieces of m_SecondDenominatorNumbers; kept so
	/// that SecondRandom times m_IsMultiple is below FristRandom.
	/// </summary>
	private int[] SecondRandom;
	/// <summary>
	/// How many minuend pieces one subtrahend piece is worth: 1 at levels 0 and 1 (same
	/// denominator), 2 at level 2 (subtrahend denominator is half).
	/// </summary>
	private int[] m_IsMultiple;
	/// <summary>
	/// Count of denominator choices on the select buttons and the first denominator offered; the
	/// buttons show StartIndex, StartIndex+1, ... in order.
	/// </summary>
	private int[] m_SelectButtonNum;
	private int[] m_SelectButtonStartIndex;
	// Number in button
	private int m_CurrentNumber;
	/// <summary>
	/// Denominator the player chose, parsed from the select button's name; with m_CurrentNumber,
	/// the count parsed from a grid cell's name, it is the answer JudgeResult checks.
	/// </summary>
	private int m_CurrentDenominator;
	// Count of finished moves
	private int EndIvoke;
	// Game states
	private int m_maxResult = 10;
    /// <summary>
    /// Number of problems generated per session and the divisor of the progress value in Finish.
    /// </summary>
    private int m_maxTest = 7;
	private int m_currentLevel;
    private int m_currentTest;
	/// <summary>
	/// Set by JudgeResult and read by Finish to decide whether m_currentTest advances.
	/// </summary>
	private bool m_currentTestIsCorrect;
	// during animation
	private bool m_duringAnimation;

	//Event-related variables
	private GameObject m_buttonName;
	private GameObject m_SelectClickButton;

    // Prefabs
	//Group
    private GameObject m_GroundPrefab;
	private GameObject m_FunctionGotPrefab;
	private GameObject m_TargetPackagePrefab;
    private GameObject m_FloorPrefab;
    private GameObject m_FractionNumberPrefab;
    private GameObject m_TargetFramePrefab;
    private GameObject m_SelectButtonPrefab;
	private GameObject m_NumberPanelPrefab;
    private GameObject m_MovePosPrefab;
	private GameObject m_TextMeshPrefab;
	//Instantiated objects
    private GameObject m_Ground;
	private GameObject m_FunctionGot;
	private GameObject m_Target;
    private GameObject m_Floor;
	private GameObject m_FloorLeft;
	private GameObject m_FloorRight;
    private GameObject m_FractionNumber;
	private GameObject m_SecondFractionNumber;
	private GameObject m_SignText;
	private GameObject m_FractionNumber_IntegerText;
	private GameObject m_FractionNumber_Fraction;
		private GameObject m_FractionNumber_Line;
		private GameObject m_FractionNumber_NumeratorText;
		private GameObject m_FractionNumber_DenominatorText;
	private GameObject m_TargetFrame;
    private GameObject m_SelectButton;
	private GameObject m_SelectButtonSide;
	private GameObject m_MovePos;
	/// <summary>
	/// Faint outlines showing the slots of the leftover fraction above each stack; created only
	/// when that operand has a nonzero numerator, so both can stay null.
	/// </summary>
	private GameObject m_FristSelectTarget;
	private GameObject m_SecondSelectTarget;
	//Groups
	private GameObject m_SelectButtonGroup;
	private GameObject m_SelectTargetGroup;
	private GameObject m_TargetGroup;
	private GameObject m_MovePosGroup;
	private GameObject m_NumberGroup;
	/// <summary>
	/// Last point created by InitTargetPos; the list m_TargetPosIst holds them all.
	/// </summary>
	private GameObject m_TargetPos;
	//Orientation
	private GameObject m_SelectButtonGoalDot;
	private GameObject m_InitSelectTargetGoalDot;
	private GameObject m_SelectTargetMoveGoalDot;
	private GameObject m_FristTargetGoalDot;
	private GameObject m_FristTargetTextGoalDot;
	private GameObject m_SecondTargetGoalDot;
	private GameObject m_SecondTargetTextGoalDot;
	private GameObject m_SignTextGoalDot;
	private GameObject m_AugTargetGoalDot;
	private GameObject m_MinuTargetGoalDot;
	//List
	private List<GameObject> m_TargetTypeIst=new List<GameObject>();
	/// <summary>
	/// Shared scratch list reused by every InitSelectButton call, so after any call it holds only
	/// the last button's marks.
	/// </summary>
	private List<GameObject> m_SelectButtonSideIst=new List<GameObject>();
    private List<GameObject> m_SelectButtonIst=new List<GameObject>();
    /// <summary>
    /// Grid cells built by InitSelectTarget, in creation order; cell i is named i+1, so
    /// highlighting the first N entries shows a pick of N pieces.
    /// </summary>
    private List<GameObject> m_InitSelectButtonTargetIst=new List<GameObject>();
    /// <summary>
    /// Pieces taken out of the first m_CurrentNumber grid cells when the pick is confirmed; these
    /// move to the frame and measure the player's stack in ShowFloor.
    /// </summary>
    private List<GameObject> m_InitSelectTargetIst=new List<GameObject>();
    /// <summary>
    /// Minuend pieces, one per piece of FristRandom, stacked upward from the first goal dot; the
    /// lowest entries are the ones removed by the subtraction animation.
    /// </summary>
    private List<GameObject> m_TargetIst=new List<GameObject>();
    private List<GameObject> m_SecondTargetIst=new List<GameObject>();
    /// <summary>
    /// Destination points for the picked pieces, matched by index to m_InitSelectTargetIst in
    /// MoveTargetList.
    /// </summary>
    private List<GameObject> m_TargetPosIst=new List<GameObject>();
	/// <summary>
	/// Whole-unit pieces drawn over each stack when the operand has an integer part.
	/// </summary>
	private List<GameObject> m_FristIntegerTargetIst=new List<GameObject>();
	private List<GameObject> m_SecondIntegerTargetIst=new List<GameObject>();
	//CG
    private GameObject m_BackGroundPrefab;
    private GameObject m_BackGround;
    private GameObject m_BackGroundTop;
	// variables
	private float m_targetBorderX;
	/// <summary>
	/// Width and height of the select button's ButtonTarget sprite in world units, measured once
	/// from the prefab and used as the spacing and offset unit for frames, stacks and animation
	/// targets.
	/// </summary>
	private float m_targetBorderY;
	/// <summary>
	/// iTween speed in world units per second, so move duration grows with distance.
	/// </summary>
	private float m_MinuendMoveSpeed=4.0f;
	private float m_targetPosX;
	private float m_targetPosY;
	//font
	private float m_CurrentTextInterval;
	private int m_TextFontSize=80;
	/// <summary>
	/// Multiplied by m_TextFontSize/100 in InitBackGround: 0.55*80/100 gives 0.44 world units for
	/// m_CurrentTextInterval.
	/// </summary>
	private float m_TextInterval=0.55f;
	//PrimaryColor
	private Color32 m_BlackInitialColor=new Color32(51,51,51,255);
	private Color32 m_LineColor=new Color32(60,120,210,255);
	private Color32 m_SelectButtonColor=new Color32(255,220,107,255);
	private Color32 m_TargetColor=new Color32(91,233,97,255);
	private Color32 m_MinuTargetColor=new Color32(255,107,107,255);
	//Mouse
	private GameObject m_IsSelectButtonClick;
	//operation Arrangement
	private enum ArrangeType {
		/// <summary>
		/// Layouts the arrange helpers understand; each helper handles only the cases in its own
		/// switch and ignores the rest.
		/// </summary>
		OneRowRandomNumHorizontal,
		OneRowRandomNumVertical,
		CentreArrangeHorizontal,
		CentreArrangeVertical,
		MoreRowFixedNumHorizontal,
		MoreRowFixedNumVertical
	}
	// Use this for initialization
	void Start () {
		// Order matters: prefabs must be loaded before fonts and background use them, and the
		// per-problem arrays and m_currentTest must exist before BuildSectionUI reads them.
		BuildCommonUI ();
		m_currentTest = 0;
		LoadAssetBundle ();
		InitAllfont ();
		InitBackGround ();
		InitGameVariables ();
		BuildSectionUI ();
	}
	// Update is called once per frame
	void Update () {
	}
	// Loding prefab
	protected override void LoadAssetBundle ()
	{
		// Every prefab comes from p_assetBundle by name; a missing asset leaves the field null and
		// the first use throws.
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject> ("MNWVMCrankPiesManagerGround");
		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerFunctionGot");
		m_TargetPackagePrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerTargetPackage");
		m_FloorPrefab = p_assetBundle.LoadAsset<GameObject> ("MNWVMCrankPiesManagerFloor");
        m_FractionNumberPrefab = p_assetBundle.LoadAsset<GameObject> ("MNWVMCrankPiesManagerFractionNumber");
        m_TargetFramePrefab = p_assetBundle.LoadAsset<GameObject> ("MNWVMCrankPiesManagerTargetFrame");
        m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("MNWVMCrankPiesManagerSelectButton");
		m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerNumberPanel");
        m_MovePosPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerMovePos");
		m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject>("MNWVMCrankPiesManagerTextMesh");
        m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject> ("BG_041002");
    }

	//Initialize all text
	void InitAllfont(){
		// Edits the loaded prefab objects themselves, so every later Instantiate of the text and
		// fraction prefabs already carries the font, material and size.
		m_TextMeshPrefab.GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;
		m_TextMeshPrefab.GetComponent<MeshRenderer>().material =ResourceManager.Instance.defaultChineseFont.material;
		m_TextMeshPrefab.GetComponent<TextMesh>().fontSize=m_TextFontSize;

		m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;
		m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<MeshRenderer>().material =ResourceManager.Instance.defaultChineseFont.material;
		m_FractionNumberPrefab.transform.Find("IntegerText").GetComponent<TextMesh>().fontSize=m_TextFontSize;

		m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;
		m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<MeshRenderer>().material =ResourceManager.Instance.defaultChineseFont.material;
		m_FractionNumberPrefab.transform.Find("Fraction/NumeratorText").GetComponent<TextMesh>().fontSize=m_TextFontSize;

		m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;
		m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<MeshRenderer>().material =ResourceManager.Instance.defaultChineseFont.material;
		m_FractionNumberPrefab.transform.Find("Fraction/DenominatorText").GetComponent<TextMesh>().fontSize=m_TextFontSize;
	}

	//Background change
	void ChangeBackGround(GameObject BG){
        // Copies the sprite onto the scene's existing Background object instead of spawning a new
        // one; sorting order 0 keeps it behind everything.
        m_BackGround = GameObject.Find("Background");
        m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
        m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
		//Determine if it contains Top object
		if(BG.transform.Find("Top")!=null){
			// An optional Top child becomes a separate sprite at sorting order 90, drawn over the
			// play objects.
			m_BackGroundTop=new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite=BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder=90;
			m_BackGroundTop.transform.parent=m_BackGround.transform;
			// Local y of 6 minus half its height puts the overlay's upper edge at y 6 under the
			// background.
			m_BackGroundTop.transform.localPosition=new Vector3(0,6-m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y,0);
		}else{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
    }
	//Initialization fixed content
	void InitBackGround(){
		// Half the view height used for placement; the ground is lifted by half its rendered
		// height so its lower edge sits at y -6.
		float HalfY=6f;
        //Initialization background
        ChangeBackGround(m_BackGroundPrefab);

		// Base text spacing used by InitFractionTextComposing; with the defaults it is 0.44.
		m_CurrentTextInterval=m_TextInterval*(float)m_TextFontSize/100;

		//Put='single object' target into target type list
		foreach(Transform Item in m_TargetPackagePrefab.transform){
			// Child order of the package prefab becomes the index InitTarget uses, so child k must
			// be the piece for denominator k and child 1 a whole unit.
			m_TargetTypeIst.Add(Item.gameObject);
		}

		m_Ground=Instantiate(m_GroundPrefab);
		m_Ground.name="GreenGround";
		m_Ground.transform.localScale=new Vector3(1,1,1);
		// Lifts the ground by half its bounds height above y -6, and ground bounds.max.y later
		// sets the goal dots' height.
		m_Ground.transform.position=new Vector3(0,-HalfY+m_Ground.GetComponent<Renderer>().bounds.extents.y,0);

		m_FunctionGot=Instantiate(m_FunctionGotPrefab);
		m_FunctionGot.name="FunctionGot";
		m_FunctionGot.transform.position=Vector3.zero;

		// Measured on the prefab so the size is known before any button is spawned.
		m_targetBorderX=m_SelectButtonPrefab.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().bounds.size.x;
		m_targetBorderY=m_SelectButtonPrefab.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().bounds.size.y;
	}
	//Initializes the minuend and subtrahend variables and their storage containers
	protected override void InitGameVariables ()
	{
		// Builds all m_maxTest problems up front so redo and later problems reuse them; the level
		// comes from GameController.
		m_currentLevel=GameController.Instance.currentLevel;
		FristRandom=new int[m_maxTest];
		SecondRandom=new int[m_maxTest];
		m_IsMultiple=new int[m_maxTest];
		m_SelectButtonNum=new int[m_maxTest];
		m_SelectButtonStartIndex=new int[m_maxTest];
		m_DenominatorNumbers=new int[m_maxTest];
		m_NumeratorNumbers=new int[m_maxTest];
		m_IntegerTextNumbers=new int[m_maxTest];
		m_SecondDenominatorNumbers=new int[m_maxTest];
		m_SecondNumeratorNumbers=new int[m_maxTest];
		m_SecondIntegerTextNumbers=new int[m_maxTest];
		bool m_temp1=false;
		bool m_temp2=false;
		int m_temp=0;
		// Each pass fills index i of every per-problem array: factor, button range, denominator,
		// minuend, then subtrahend.
		for(int i=0;i<m_maxTest;i++){
			// Level 2 is the mixed-denominator level; only levels 0 to 2 set a factor and a button
			// range.
			if(m_currentLevel==2){
				m_IsMultiple[i]=2;
			}else if(m_currentLevel==0||m_currentLevel==1){
				m_IsMultiple[i]=1;
			}
			// Level 0 offers denominators 2 to 4, level 1 offers 5 to 7, level 2 lays out 5
			// buttons from 4.
			if(m_currentLevel==0){
				m_SelectButtonNum[i]=3;
				m_SelectButtonStartIndex[i]=2;
			}else if(m_currentLevel==1){
				m_SelectButtonNum[i]=3;
				m_SelectButtonStartIndex[i]=5;
			}else if(m_currentLevel==2){
				m_SelectButtonNum[i]=5;
				m_SelectButtonStartIndex[i]=4;
			}else {
				Debug.LogError("超出当前游戏设定挂卡");
			}
			m_temp1=true;
			// Redraws until the denominator differs from the previous problem's, so two problems
			// in a row never share one; the first problem takes any draw.
			while (m_temp1) {
				if(m_IsMultiple[i]==1){
					// Random.Range on ints excludes the upper bound, so level 0 draws 2, 3 or 4.
					m_TempDenominatorNumbers=UnityEngine.Random.Range(m_SelectButtonStartIndex[i],m_SelectButtonStartIndex[i]+m_SelectButtonNum[i]);
				}else if(m_IsMultiple[i]==2){
					// Draws 4 to 9 and rounds odd values down, so the denominator is 4, 6 or 8 and
					// halves evenly for the subtrahend.
					int tempA=UnityEngine.Random.Range(4,10);
					m_TempDenominatorNumbers=tempA%2==0?tempA:tempA-1;
				}
				if(i==0){
					m_DenominatorNumbers[i]=m_TempDenominatorNumbers;
					m_temp1=false;
				}else{
					if(m_TempDenominatorNumbers!=m_DenominatorNumbers[i-1]){
						m_DenominatorNumbers[i]=m_TempDenominatorNumbers;
						m_temp1=false;
					}
				}
			}
			if(m_IsMultiple[i]==1){
				// Minuend between 2 and 3d-1 pieces (3 to 3d-1 at level 2), so it is below three
				// wholes; for d 4 it is 2 to 11.
				FristRandom[i]=UnityEngine.Random.Range(2,m_DenominatorNumbers[i]*3);
			}else if(m_IsMultiple[i]==2){
				FristRandom[i]=UnityEngine.Random.Range(3,m_DenominatorNumbers[i]*3);
			}
			// Integer division and remainder give the mixed number: 9 pieces of quarters gives
			// integer 2, numerator 1.
			m_IntegerTextNumbers[i]=FristRandom[i]/m_DenominatorNumbers[i];
			m_NumeratorNumbers[i]=FristRandom[i]%m_DenominatorNumbers[i];
			m_temp2=true;
			// Draws until the subtrahend, scaled to minuend pieces, is strictly smaller, so the
			// difference is at least one piece.
			while (m_temp2) {
				if(m_IsMultiple[i]==1){
					// With d 4 and minuend 9 the draw is 1 to 6, and only 1 to 8 passes the check
					// below, so every draw here is kept.
					m_temp=UnityEngine.Random.Range(1,m_DenominatorNumbers[i]*4-FristRandom[i]);
				}else if(m_IsMultiple[i]==2){
					// Level 2 halves the range because each subtrahend piece counts twice: d 6 and
					// minuend 9 draw 1 to 6, and only 1 to 4 pass since 2*4 is below 9.
					m_temp=UnityEngine.Random.Range(1,(m_DenominatorNumbers[i]*4-FristRandom[i])/2);
				}
				if(m_temp*m_IsMultiple[i]<FristRandom[i]){
					SecondRandom[i]=m_temp;m_temp2=false;
				}else if(FristRandom[i]==1){
					Debug.Log("hahaha");m_temp2=false;
				}
			}
			// Level 2 uses half the denominator so one subtrahend piece equals two minuend pieces,
			// as in 1/3 being 2/6.
			if(m_IsMultiple[i]==1){
				m_SecondDenominatorNumbers[i]=m_DenominatorNumbers[i];
			}else if(m_IsMultiple[i]==2){
				m_SecondDenominatorNumbers[i]=m_DenominatorNumbers[i]/2;
			}
			// Same split as the minuend: 4 thirds gives integer 1, numerator 1.
			m_SecondIntegerTextNumbers[i]=SecondRandom[i]/m_SecondDenominatorNumbers[i];
			m_SecondNumeratorNumbers[i]=SecondRandom[i]%m_SecondDenominatorNumbers[i];
			
		}
	}
	//Prit point and other variables that are not allowed to affect the original size and size ratio of the prefab. This method is independent of InitGameVariable
	void InitPritAndAllDot(){
		// The dots are children of m_FunctionGot, which ClearALLTarget keeps, so they are looked
		// up once on the first problem and only moved on later ones.
		if(m_currentTest==0){
			m_SelectButtonGoalDot=m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
			m_InitSelectTargetGoalDot=m_FunctionGot.transform.Find("InitSelectTargetGoalDot").gameObject;
			m_SelectTargetMoveGoalDot=m_FunctionGot.transform.Find("SelectTargetMoveGoalDot").gameObject;
			m_FristTargetGoalDot=m_FunctionGot.transform.Find("FristTargetGoalDot").gameObject;
			m_SecondTargetGoalDot=m_FunctionGot.transform.Find("SecondTargetGoalDot").gameObject;
			m_FristTargetTextGoalDot=m_FunctionGot.transform.Find("FristTargetTextGoalDot").gameObject;
			m_SignTextGoalDot=m_FunctionGot.transform.Find("SignTextGoalDot").gameObject;
			m_SecondTargetTextGoalDot=m_FunctionGot.transform.Find("SecondTargetTextGoalDot").gameObject;
		}
		// Layout anchors: buttons at (0,1), grid at (0,-0.2), picked-piece frame at x 4, minuend
		// at x -4 and subtrahend at x -1, the last three on top of the ground.
		m_SelectButtonGoalDot.transform.position=new Vector3(0,1,0);
		m_InitSelectTargetGoalDot.transform.position=new Vector3(0,-0.2f,0);
		m_SelectTargetMoveGoalDot.transform.position=new Vector3(4.0f,m_Ground.GetComponent<Renderer>().bounds.max.y,0);
		m_FristTargetGoalDot.transform.position=new Vector3(-4.0f,m_Ground.GetComponent<Renderer>().bounds.max.y,0);
		m_SecondTargetGoalDot.transform.position=new Vector3(-1.0f,m_Ground.GetComponent<Renderer>().bounds.max.y,0);
		m_SignTextGoalDot.transform.position=new Vector3(-2.5f,-4.0f,0);
	}
	//Start the main initialization
	protected override void BuildSectionUI(){
		// Builds one problem: player, anchors and groups first, since the later steps parent into
		// the groups and place at the anchors.
		InitPlayer();
		InitPritAndAllDot();
		InitGroup();
		// Levels 0 and 1 start with denominator buttons and reach the grid through
		// ClickInitSelectNumerator; level 2 skips to a grid using the problem's own denominator.
		if(m_currentLevel==0||m_currentLevel==1){
			InitAllSelectButton();
		}else if(m_currentLevel==2){
			// Level 2 builds the grid here with the same fade as ClickInitSelectNumerator.
			InitSelectTarget(m_DenominatorNumbers[m_currentTest]);
			for(int i=0;i<m_InitSelectButtonTargetIst.Count;i++){
				if(i==m_InitSelectButtonTargetIst.Count-1){
					// Only the last cell's fade calls AllowClick; all fades last 0.5 s, so this
					// also marks the end of the others.
					iTween.ColorFrom(m_InitSelectButtonTargetIst[i],iTween.Hash("a",0,"time",0.5f,"oncomplete","AllowClick","oncompletetarget",gameObject));
				}else{
					iTween.ColorFrom(m_InitSelectButtonTargetIst[i],iTween.Hash("a",0,"time",0.5f));
				}
				// Cell background and marks drop to alpha 0.3 at once so the piece inside stands
				// out.
				iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("ButtonTarget").gameObject,iTween.Hash("a",0.3f,"time",0));
				iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("MarkSide").gameObject,iTween.Hash("a",0.3f,"time",0));
			}
		}
		InitFristTarget();
		InitSignText(ref m_SignText,m_SignTextGoalDot.transform.position,"-");
		InitSecondTarget();
		InitTargetFrame();
		InitFloor();
	}
	//初始化玩家参数
	void InitPlayer(){
		// The player stays hidden until Finish shows it on the floor.
		p_player.GetComponent<Rigidbody2D>().freezeRotation=true;
		p_player.GetComponent<BoxCollider2D>().size=new Vector2(1.0f,2.0f);
		p_player.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		p_player.gameObject.SetActive(false);
		p_player.GetComponent<SpriteRenderer>().sortingOrder=20;
	}
	//Group Initialization
	void InitGroup(){
		// Each problem's objects are parented under these groups so ClearALLTarget can remove them
		// with one Destroy each.
		m_SelectButtonGroup=new GameObject("SelectButtonGroup");
		m_SelectButtonGroup.transform.position=Vector3.zero;
		(m_SelectTargetGroup=new GameObject("SelectTargetGroup")).transform.position=new Vector3(0,0,0);
		(m_TargetGroup=new GameObject("TargetGroup")).transform.position=new Vector3(0,0,0);
		(m_MovePosGroup=new GameObject("MovePosGroup")).transform.position=new Vector3(0,0,0);
		(m_NumberGroup=new GameObject("NumberGroup")).transform.position=new Vector3(0,0,0);
	}
	//初始化所有选择按钮
	void InitAllSelectButton(){
		// One button per offered denominator, all spawned at the same anchor and spread out
		// afterwards.
		for(int i=0;i<m_SelectButtonNum[m_currentTest];i++){
			InitSelectButton(ref m_SelectButton,m_SelectButtonStartIndex[m_currentTest]+i,m_SelectButtonGoalDot.transform.position);
			// The name carries the denominator, which the mouse handlers read back with int.Parse.
			m_SelectButton.name=(m_SelectButtonStartIndex[m_currentTest]+i).ToString();
			m_SelectButton.transform.parent=m_SelectButtonGroup.transform;
			m_SelectButton.AddComponent<OnMouseAction>();
			m_SelectButtonIst.Add(m_SelectButton);
		}
		// Spreads the stacked buttons around their shared start without tweening: 3 buttons at x 0
		// with spacing 2 end at -2, 0 and 2.
		CentreArrangeTarget(m_SelectButtonIst,2.0f,false,ArrangeType.CentreArrangeHorizontal);
	}
	//Initializing a single selection button
	void InitSelectButton(ref GameObject Obj,int Denominator,Vector3 Pos){
		// Builds a button whose MarkSide shows Denominator slots; the MarkSide prefab must have at
		// least Denominator children or GetChild throws.
		m_SelectButtonSideIst.Clear();
		Obj=Instantiate(m_SelectButtonPrefab);
		Obj.transform.position=Pos;
		m_SelectButtonSide=Obj.transform.Find("MarkSide").gameObject;
		// Moves the marks down by half the border width so the stack of slots starts near the
		// button's base.
		m_SelectButtonSide.transform.localPosition=new Vector3(0,-m_targetBorderX/2,0);
		// Turns on only the first Denominator marks; the rest stay inactive, which the hover code
		// relies on when it recolors only active marks.
		for(int i=0;i<Denominator;i++){
			m_SelectButtonSide.transform.GetChild(i).gameObject.SetActive(true);	
			m_SelectButtonSideIst.Add(m_SelectButtonSide.transform.GetChild(i).gameObject);
		}
		// Stacks the marks upward, each border height divided by Denominator apart, so 4 marks
		// split the border into quarters.
		ArrangeFixedNumberTarget(m_SelectButtonSideIst,m_targetBorderX,m_targetBorderY/Denominator,ArrangeType.OneRowRandomNumVertical,Denominator);
	}
	//Initialize all selectable targets
	void InitSelectTarget(int Denominator){
		// Starts half a row left of the anchor so a row of Denominator cells 1.5 apart is
		// centered; for 4 the first cell is 2.25 left.
		Vector3 IstInVector3=new Vector3(m_InitSelectTargetGoalDot.transform.position.x-(Denominator-1)/2f*1.5f,m_InitSelectTargetGoalDot.transform.position.y,0);
		// Offers four wholes' worth of cells, one piece each, so the pick is 1 to 4*Denominator
		// pieces.
		for(int i=0;i<Denominator*4;i++){
			InitSelectButton(ref m_SelectButton,Denominator,IstInVector3);
			// Names run from 1 so a cell's name is the number of pieces picked when it is chosen.
			m_SelectButton.name=(i+1).ToString();
			m_SelectButton.transform.parent=m_SelectTargetGroup.transform;
			// Square collider for hit testing; the 0.12 offset shifts it up and right.
			m_SelectButton.GetComponent<BoxCollider2D>().size=new Vector2(1.5f,1.5f);
			m_SelectButton.GetComponent<BoxCollider2D>().offset=new Vector2(0.12f,0.12f);
			m_SelectButton.AddComponent<OnMouseAction>();
			// Each cell holds one piece of the chosen type under its CurrentTarget child, and
			// HideUnnecessarySelectTarget later detaches those pieces.
			InitTarget(ref m_Target,m_SelectButton.transform.Find("CurrentTarget").gameObject,Denominator);
			m_Target.transform.localPosition=new Vector3(0,-m_targetBorderX/2,0);
			m_Target.name="Target";
			m_InitSelectButtonTargetIst.Add(m_SelectButton);

		}
		// Lays the cells out as rows of Denominator cells 1.5 apart, rows stacked upward; 16 cells
		// for denominator 4 make 4 rows.
		ArrangeTarget(m_InitSelectButtonTargetIst,1.5f,1.5f,ArrangeType.MoreRowFixedNumHorizontal,m_InitSelectButtonTargetIst.Count,Denominator);
	}
	//初始化对应Index分母类型的目标物体
	void InitTarget(ref GameObject Obj,GameObject Panent,int Denominator){
		// Denominator is an index into m_TargetTypeIst, so it must be below the package's child
		// count.
		Obj = Instantiate(m_TargetTypeIst[Denominator]);
		InitTargetSide(Obj);
		Obj.transform.parent=Panent.transform;
	}
	//初始化目标物体成员
	void InitTargetSide(GameObject Obj){
		// Only pieces whose prefab has these children get their local positions set; a missing
		// child is skipped.
		if(Obj.transform.Find("Top")){
			Obj.transform.Find("Top").transform.localPosition=new Vector3(0,1.0f,0);
		}
		if(Obj.transform.Find("Buttom")){
			Obj.transform.Find("Buttom").transform.localPosition=new Vector3(0,0,0);
		}
	}
	//初始化分数显示
	void InitFraction(ref GameObject Obj,GameObject Panent, Vector3 Pos,int Denominator,int Numerator,int Integer){
		// Builds a mixed-number label under Panent and fills its texts.
		Obj=Instantiate(m_FractionNumberPrefab);
		Obj.name="FractionText";
		Obj.transform.parent=Panent.transform;
		Obj.transform.localPosition=Pos;

		m_FractionNumber_IntegerText=Obj.transform.Find("IntegerText").gameObject;
		m_FractionNumber_Fraction=Obj.transform.Find("Fraction").gameObject;
		m_FractionNumber_Line=m_FractionNumber_Fraction.transform.Find("Line").gameObject;
		m_FractionNumber_NumeratorText=m_FractionNumber_Fraction.transform.Find("NumeratorText").gameObject;
		m_FractionNumber_DenominatorText=m_FractionNumber_Fraction.transform.Find("DenominatorText").gameObject;
		//Corresponding group value
		if(Integer>0){
			// A zero integer or numerator gets no text so it is not shown as 0; the denominator
			// text is always set.
			m_FractionNumber_IntegerText.GetComponent<TextMesh>().text=Integer.ToString();
		}else{
			m_FractionNumber_IntegerText.GetComponent<TextMesh>().text=null;
		}
		if(Numerator>0){
			m_FractionNumber_NumeratorText.GetComponent<TextMesh>().text=Numerator.ToString();
		}else{
			m_FractionNumber_NumeratorText.GetComponent<TextMesh>().text=null;
		}
		m_FractionNumber_DenominatorText.GetComponent<TextMesh>().text=Denominator.ToString();
		//Cases of different combinations
		InitFractionTextComposing(Denominator,Numerator,Integer);
	}
	//Initialize the combination of grades
	void InitFractionTextComposing(int Denominator,int Numerator,int Integer){
		// Shifts the integer and fraction apart by steps of a quarter of m_CurrentTextInterval
		// (0.11 with the defaults), more steps for wider numbers.
		int tempSwitchIndex=0;
		float CurrentTextInterval=m_CurrentTextInterval/2.0f/2.0f;
		//各种情况 已知 tempSwitchIndex=0 相同只做偏移量
		if(Integer>0){ //有整数
			if(Numerator>0){ //有分子
				//判断整数部分
				if(Integer>9){ //大于9
					// One step for a one-digit integer, two for more digits.
					tempSwitchIndex=2;
				}else{ //小于9
					tempSwitchIndex=1;
				}
				//判断分母 分子部分
				if(Denominator>9||Numerator>9){ //有一个或者一个以上数字大于两位数
					// Adds two more steps and a double-width bar when a fraction number has two
					// digits, else one step and a single-width bar.
					tempSwitchIndex+=2;
					m_FractionNumber_Line.transform.localScale=new Vector3(m_CurrentTextInterval*2*10,1,1);
				}else{ //两个数字都小于两位数
					tempSwitchIndex++;
					m_FractionNumber_Line.transform.localScale=new Vector3(m_CurrentTextInterval*10,1,1);
				}
				//修改整数文本的位置
				m_FractionNumber_NumeratorText.transform.localPosition=new Vector3(0, m_TextFontSize/100f/2,0);
				// Numerator and denominator sit half the font size, in hundredths, above and below
				// the bar: 80 gives plus and minus 0.4.
				m_FractionNumber_DenominatorText.transform.localPosition=new Vector3(0, -m_TextFontSize/100f/2,0);
				// Example: integer 2, fraction 1/4 gives 2 steps, so the integer is 0.22 left and
				// the fraction 0.22 right of center.
				m_FractionNumber_IntegerText.transform.localPosition=new Vector3(-CurrentTextInterval*tempSwitchIndex,0,0);
				m_FractionNumber_Fraction.transform.localPosition=new Vector3(CurrentTextInterval*tempSwitchIndex,0,0);
				
			}else{ //没有分子
				// A whole number hides the fraction and centers the integer.
				m_FractionNumber_Fraction.SetActive(false);
				m_FractionNumber_IntegerText.transform.localPosition=Vector3.zero;
			}
		}else{ //没有整数
			// A proper fraction hides the integer and centers the fraction.
			m_FractionNumber_IntegerText.SetActive(false);
			if(Denominator>9||Numerator>9){ //有一个或者一个以上数字大于两位数
				m_FractionNumber_Line.transform.localScale=new Vector3(m_CurrentTextInterval*2*10,1,1);
			}else{ //两个数字都小于两位数
				m_FractionNumber_Line.transform.localScale=new Vector3(m_CurrentTextInterval*10,1,1);
			}
			//修改整数文本的位置
			m_FractionNumber_NumeratorText.transform.localPosition=new Vector3(0, m_TextFontSize/100f/2,0);
			m_FractionNumber_DenominatorText.transform.localPosition=new Vector3(0, -m_TextFontSize/100f/2,0);
			m_FractionNumber_Fraction.transform.localPosition=Vector3.zero;
		}
		
	}
	//Initialize box
	void InitTargetFrame(){
		// Frame at the destination of the picked pieces; HideUnnecessarySelectTarget tints it and
		// Minudnd hides it.
		m_TargetFrame=Instantiate(m_TargetFramePrefab);
		m_TargetFrame.name="TargetFrame";
		m_TargetFrame.transform.position=m_SelectTargetMoveGoalDot.transform.position;
	}
	//Initialize tracking surface
	void InitFloor(){
		// Left and Right children are cached for ShowFloor, and the floor stays inactive until
		// then.
		m_Floor=Instantiate(m_FloorPrefab);
		m_Floor.name="Floor";
		m_Floor.transform.position=Vector3.zero;
		m_FloorLeft=m_Floor.transform.Find("Left").gameObject;
		m_FloorRight=m_Floor.transform.Find("Right").gameObject;
		m_Floor.SetActive(false);
	}
	//Initialize symbol mark
	void InitSignText(ref GameObject TextTarget,Vector3 TextPos,string TextNum){
		// Used for the minus sign, which SetSelectTargetMoveAfter fades out to start the
		// subtraction.
		TextTarget=Instantiate(m_TextMeshPrefab);
		TextTarget.name="TextTarget";
		TextTarget.transform.parent=m_NumberGroup.transform;
		TextTarget.transform.position=TextPos;
		TextTarget.GetComponent<TextMesh>().text=TextNum.ToString();
	}
	//Initialize some points
	void InitTargetPos(List<GameObject> Ist,int Numbers,float SizeY,Vector3 Pos){
		// Creates Numbers points at Pos and stacks them upward SizeY apart; zero points leaves the
		// list empty and the arrange call logs an error.
		for(int i=0;i<Numbers;i++){
			m_TargetPos=Instantiate(m_MovePosPrefab);
			m_TargetPos.name="TargetPos";
			m_TargetPos.transform.parent=m_MovePosGroup.transform;
			m_TargetPos.transform.position=Pos;
			Ist.Add(m_TargetPos);
		}
		ArrangeTarget(Ist,0,SizeY,ArrangeType.OneRowRandomNumVertical);
	}
	//Initialize the moving point
	void InitMoveDot(List<GameObject> Ist,int Number,Vector3 Pos){
		// Creates Number points at the same Pos under the move group without arranging them.
		for(int i=0;i<Number;i++){
			m_MovePos=Instantiate(m_MovePosPrefab);
			m_MovePos.name="MoveDot";
			m_MovePos.transform.parent=m_MovePosGroup.transform;
			m_MovePos.transform.position=Pos;
			Ist.Add(m_MovePos);
		}
	}
	//Initialize the first target
	void InitFristTarget(){
		// Builds the minuend stack: whole units if any, then every piece, then the numerator
		// outline.
		Vector3 tempV3;
		//If the integer part has numbers, instantiate it
		if(m_IntegerTextNumbers[m_currentTest]>0){
			// Whole units use piece type 1 and are raised two sorting layers so they draw above
			// the pieces starting at the same spot.
			for(int i=0;i<m_IntegerTextNumbers[m_currentTest];i++){
				InitTarget(ref m_Target,m_TargetGroup,1);
				Set_Start_MoveTarget(m_Target,2);
				//Initialization revision content
				m_Target.GetComponent<SpriteRenderer>().color=m_TargetColor;
				m_Target.transform.position=m_FristTargetGoalDot.transform.position;
				m_Target.SetActive(true);
				m_FristIntegerTargetIst.Add(m_Target);
			}
			ArrangeTarget(m_FristIntegerTargetIst,0,m_Target.GetComponent<SpriteRenderer>().bounds.size.y,ArrangeType.OneRowRandomNumVertical);
		}
		// Creates integer*d+numerator pieces, which equals FristRandom: 2 and 1/4 gives 9 quarter
		// pieces.
		for(int i=0;i<m_IntegerTextNumbers[m_currentTest]*m_DenominatorNumbers[m_currentTest]+m_NumeratorNumbers[m_currentTest];i++){
			InitTarget(ref m_Target,m_TargetGroup,m_DenominatorNumbers[m_currentTest]);
			//Initialization revision content
			m_Target.GetComponent<SpriteRenderer>().color=m_TargetColor;
			m_Target.transform.position=m_FristTargetGoalDot.transform.position;
			m_Target.SetActive(true);
			m_TargetIst.Add(m_Target);
		}
		// Stacks the pieces upward by a piece's height; FristRandom is at least 2, so m_Target
		// here is a piece from this loop.
		ArrangeTarget(m_TargetIst,0,m_Target.GetComponent<SpriteRenderer>().bounds.size.y,ArrangeType.OneRowRandomNumVertical);

		//Initialize the chosen object of the group
		if(m_NumeratorNumbers[m_currentTest]>0){
			//By judging whether the integer part has an effect on the position of the group
			if(m_IntegerTextNumbers[m_currentTest]>0){
				// With whole units, the outline goes 1.5 border heights above the last one, above
				// the whole-unit stack.
				tempV3=new Vector3(m_FristIntegerTargetIst[m_IntegerTextNumbers[m_currentTest]-1].transform.position.x,m_FristIntegerTargetIst[m_IntegerTextNumbers[m_currentTest]-1].transform.position.y+m_targetBorderY*1.5f,0);
			}else{
				// Without whole units, the outline sits half a border height above the goal dot.
				tempV3=new Vector3(m_FristTargetGoalDot.transform.position.x,m_FristTargetGoalDot.transform.position.y+m_targetBorderY/2,0);
			}
			InitSelectButton(ref m_FristSelectTarget,m_DenominatorNumbers[m_currentTest],tempV3);
			m_FristSelectTarget.transform.parent=m_TargetGroup.transform;
			// The outline fades to alpha 0.3 so it reads as a faint guide.
			iTween.ColorTo(m_FristSelectTarget,iTween.Hash("a",0.3f,"time",0.5f));
			m_FristSelectTarget.SetActive(true);
		}
	}
	//Initialize the second target
	void InitSecondTarget(){
		// Same as InitFristTarget for the subtrahend, in its own denominator, colored with
		// m_MinuTargetColor and placed at the second goal dot.
		Vector3 tempV3;
		//If the integer part has numbers, instantiate it
		if(m_SecondIntegerTextNumbers[m_currentTest]>0){
			for(int i=0;i<m_SecondIntegerTextNumbers[m_currentTest];i++){
				InitTarget(ref m_Target,m_TargetGroup,1);
				Set_Start_MoveTarget(m_Target,2);
				//Initialization revision content
				m_Target.GetComponent<SpriteRenderer>().color=m_MinuTargetColor;
				m_Target.transform.position=m_SecondTargetGoalDot.transform.position;
				m_Target.SetActive(true);
				m_SecondIntegerTargetIst.Add(m_Target);
			}
			ArrangeTarget(m_SecondIntegerTargetIst,0,m_Target.GetComponent<SpriteRenderer>().bounds.size.y,ArrangeType.OneRowRandomNumVertical);
		}
		// SecondRandom is at least 1, so this makes at least one piece and the arrange below
		// always has an m_Target.
		for(int i=0;i<m_SecondIntegerTextNumbers[m_currentTest]*m_SecondDenominatorNumbers[m_currentTest]+m_SecondNumeratorNumbers[m_currentTest];i++){
			InitTarget(ref m_Target,m_TargetGroup,m_SecondDenominatorNumbers[m_currentTest]);
			//Initialization revision content
			m_Target.GetComponent<SpriteRenderer>().color=m_MinuTargetColor;
			m_Target.transform.position=m_SecondTargetGoalDot.transform.position;
			m_Target.SetActive(true);
			m_SecondTargetIst.Add(m_Target);
		}
		ArrangeTarget(m_SecondTargetIst,0,m_Target.GetComponent<SpriteRenderer>().bounds.size.y,ArrangeType.OneRowRandomNumVertical);

		//Initialize the chosen object of the group
		if(m_SecondNumeratorNumbers[m_currentTest]>0){
			//By judging whether the integer part has an effect on the position of the group
			if(m_SecondIntegerTextNumbers[m_currentTest]>0){
				tempV3=new Vector3(m_SecondIntegerTargetIst[m_SecondIntegerTextNumbers[m_currentTest]-1].transform.position.x,m_SecondIntegerTargetIst[m_SecondIntegerTextNumbers[m_currentTest]-1].transform.position.y+m_targetBorderY*1.5f,0);
			}else{
				tempV3=new Vector3(m_SecondTargetGoalDot.transform.position.x,m_SecondTargetGoalDot.transform.position.y+m_targetBorderY/2,0);
			}
			InitSelectButton(ref m_SecondSelectTarget,m_SecondDenominatorNumbers[m_currentTest],tempV3);
			m_SecondSelectTarget.transform.parent=m_TargetGroup.transform;
			iTween.ColorTo(m_SecondSelectTarget,iTween.Hash("a",0.3f,"time",0.5f));
			m_SecondSelectTarget.SetActive(true);
		}
	}

	//Arrangement function
	void ArrangeFixedNumberTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType,int FixedNum){
		// Lays out only the first FixedNum items from item 0's position, so FixedNum must not
		// exceed Count; the other layout types do nothing here.
		if(Ist.Count>0){
			switch(arrangeType){
			case ArrangeType.OneRowRandomNumHorizontal:{
					for(int i=1;i<FixedNum;i++){
						Ist[i].transform.position=Ist[i-1].transform.position+ObjdistanceX*new Vector3(1,0,0);
					}
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:{
					for(int i=1;i<FixedNum;i++){
						Ist[i].transform.position=Ist[i-1].transform.position+ObjdistanceY*new Vector3(0,1,0);
					}
				}
				break;
			}
		}
	}
	/// <summary>
	/// Lays items left to right ObjdistanceX apart and adds GroupObjdistanceX before every index
	/// that is a multiple of SeveralGroup after 1.
	/// </summary>
	void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX){
		if(Ist.Count>0){
			for(int i=1;i<Ist.Count;i++){
				// i equals i/SeveralGroup*SeveralGroup only when SeveralGroup divides i; with 3
				// the extra gap comes before items 3 and 6, and a SeveralGroup of 0 throws on the
				// integer division.
				if(i==i/SeveralGroup*SeveralGroup&&i>1){
					Ist[i].transform.position=Ist[i-1].transform.position+(GroupObjdistanceX+ObjdistanceX)*new Vector3(1,0,0);
				}else{
					Ist[i].transform.position=Ist[i-1].transform.position+ObjdistanceX*new Vector3(1,0,0);
				}
			}
		}else{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	/// <summary>
	/// Grid layout with Num items per line; Sum is not read.
	/// </summary>
	void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX,float ObjdistanceY, ArrangeType arrangeType,int Sum,int Num){
		if(Ist.Count>0){
			switch(arrangeType){
			case ArrangeType.MoreRowFixedNumVertical:{
					int j=0;
					// Runs once per line, rounding up: 10 items in lines of 4 make 3 passes.
					while(j<(Ist.Count%Num==0?Ist.Count/Num:(Ist.Count/Num+1))){
						if((j*Num)!=0){
							Ist[j*Num].transform.position=Ist[j*Num-Num].transform.position+ObjdistanceX*new Vector3(1,0,0);
						}
						// Each pass lays every remaining item out along one line, and the next
						// pass moves its own line's first item and redraws from there, so only the
						// last pass's tail stays; the result is a full grid.
						for(int k=1+j*Num;k<Ist.Count;k++){
							Ist[k].transform.position=Ist[k-1].transform.position+ObjdistanceY*new Vector3(0,1,0);
						}
						j++;
					}
				}
				break;
			case ArrangeType.MoreRowFixedNumHorizontal:{
					int j=0;
					// Same as the vertical case with the axes swapped: lines run along x and each
					// new line starts ObjdistanceY above the previous line's first item.
					while(j<(Ist.Count%Num==0?Ist.Count/Num:(Ist.Count/Num+1))){
						if((j*Num)!=0){
							Ist[j*Num].transform.position=Ist[j*Num-Num].transform.position+ObjdistanceY*new Vector3(0,1,0);
						}
						for(int k=1+j*Num;k<Ist.Count;k++){
							Ist[k].transform.position=Ist[k-1].transform.position+ObjdistanceX*new Vector3(1,0,0);
						}
						j++;
					}
				}
				break;
			}
		}else{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	/// <summary>
	/// Places items in one line starting from item 0's current position, each spaced from the one
	/// before; an empty list logs an error.
	/// </summary>
	void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType){
		if(Ist.Count>0){
			switch(arrangeType){
			case ArrangeType.OneRowRandomNumHorizontal:{
					for(int i=1;i<Ist.Count;i++){
						Ist[i].transform.position=Ist[i-1].transform.position+ObjdistanceX*new Vector3(1,0,0);
					}
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:{
					for(int i=1;i<Ist.Count;i++){
						Ist[i].transform.position=Ist[i-1].transform.position+ObjdistanceY*new Vector3(0,1,0);
					}
				}
				break;
			}
		}else{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	/// <summary>
	/// Spreads items about their current position by Objdistance; it adds offsets to each item's
	/// own x or y, so items starting at one point end centered on it.
	/// </summary>
	void CentreArrangeTarget(List<GameObject> Ist,float Objdistance,bool IsTween,ArrangeType arrangeType){
		if(Ist.Count>0){
			switch(arrangeType){
			case ArrangeType.CentreArrangeHorizontal:{
					//A single item needs no arranging
					if(Ist.Count==1){return;}
					//Even
					if(Ist.Count%2==0){
						//Left side sets coordinates
						float InitialPosition=Objdistance/2.0f;
						// Even count: the two middle items go half a step out each way, and each
						// further item one more step: 4 items from x 0 spaced 2 end at -3, -1, 1
						// and 3.
						for(int i=Ist.Count/2-1;i>=0;i--){
							if(i==(Ist.Count/2-1)){
								if(IsTween){
									iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("x",Ist[Ist.Count/2-1].transform.position.x-InitialPosition,"time",1.0f,"easeType",iTween.EaseType.linear));
								}else{
									// Writes the new world x into localPosition, which matches
									// world space only while the parent sits at the origin, as
									// SelectButtonGroup does.
									Ist[Ist.Count/2-1].transform.localPosition=new Vector3(Ist[Ist.Count/2-1].transform.position.x-InitialPosition,Ist[Ist.Count/2-1].transform.position.y,Ist[Ist.Count/2-1].transform.position.z);
								}
								InitialPosition+=Objdistance;
							}else{
								if(IsTween){
									iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x-InitialPosition,"easeType",iTween.EaseType.linear,"time",1.0f));
								}else{
									Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x-InitialPosition,Ist[i].transform.position.y,Ist[i].transform.position.z);
								}
								InitialPosition+=Objdistance;
							}
						}
						//Right side sets the coordinates
						float InitialPosition1=Objdistance/2.0f;
						// Right half mirrors the left, going outward from index Count/2.
						for(int i=Ist.Count/2;i<Ist.Count;i++){
							if(i==(Ist.Count/2)){
								if(IsTween){
									iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("x",Ist[Ist.Count/2].transform.position.x+InitialPosition1,"easeType",iTween.EaseType.linear,"time",1.0f));
								}else{
									Ist[Ist.Count/2].transform.localPosition=new Vector3(Ist[Ist.Count/2].transform.position.x+InitialPosition1,Ist[Ist.Count/2].transform.position.y,Ist[Ist.Count/2].transform.position.z);
								}
								InitialPosition1+=Objdistance;
							}else{
								if(IsTween){
									iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x+InitialPosition1,"easeType",iTween.EaseType.linear,"time",1.0f));
								}else{
									Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x+InitialPosition1,Ist[i].transform.position.y,Ist[i].transform.position.z);
								}
								InitialPosition1+=Objdistance;
							}
						}
					}else{//Odd number
						//Left side settings
						float InitlialPosition=Objdistance;
						// Odd count: the middle item stays and the others go out by whole steps: 3
						// items end at -2, 0 and 2 for spacing 2.
						for(int i=Ist.Count/2-1;i>=0;i--){
							if(IsTween){
								// In this tweened odd case the offsets are measured from this
								// manager's own position rather than from each item.
								iTween.MoveTo(Ist[i],iTween.Hash("x",this.transform.position.x-InitlialPosition,"easeType",iTween.EaseType.linear,"time",1.0f));
							}else{
								Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x-InitlialPosition,Ist[i].transform.position.y,Ist[i].transform.position.z);
							}
							InitlialPosition+=Objdistance;
						}
						//Right side setting
						float InitialPosition1=Objdistance;
						for(int i=Ist.Count/2+1;i<Ist.Count;i++){
							if(IsTween){
								iTween.MoveTo(Ist[i],iTween.Hash("x",this.transform.position.x+InitialPosition1,"easeType",iTween.EaseType.linear,"time",1.0f));
							}else{
								Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x+InitialPosition1,Ist[i].transform.position.y,Ist[i].transform.position.z);
							}
							InitialPosition1+=Objdistance;
						}
					}
				}
				break;
			case ArrangeType.CentreArrangeVertical:{
					//A single item needs no arranging
					if(Ist.Count==1){return;}
					//Even
					if(Ist.Count%2==0){
						//Lower side sets coordinates
						float InitialPosition=Objdistance/2.0f;
						for(int i=Ist.Count/2-1;i>=0;i--){
							if(i==(Ist.Count/2-1)){
								if(IsTween){
									iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("y",Ist[Ist.Count/2-1].transform.position.y-InitialPosition,"time",1.0f,"easeType",iTween.EaseType.linear));
								}else{
									Ist[Ist.Count/2-1].transform.localPosition=new Vector3(Ist[Ist.Count/2-1].transform.position.x,Ist[Ist.Count/2-1].transform.position.y-InitialPosition,Ist[Ist.Count/2-1].transform.position.z);
								}
								InitialPosition+=Objdistance;
							}else{
								if(IsTween){
									iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y-InitialPosition,"easeType",iTween.EaseType.linear,"time",1.0f));
								}else{
									Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y-InitialPosition,Ist[i].transform.position.z);
								}
								InitialPosition+=Objdistance;
							}
						}
						//Upper side sets the coordinates
						float InitialPosition1=Objdistance/2.0f;
						for(int i=Ist.Count/2;i<Ist.Count;i++){
							if(i==(Ist.Count/2)){
								if(IsTween){
									iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("y",Ist[Ist.Count/2].transform.position.y+InitialPosition1,"easeType",iTween.EaseType.linear,"time",1.0f));
								}else{
									Ist[Ist.Count/2].transform.localPosition=new Vector3(Ist[Ist.Count/2].transform.position.x,Ist[Ist.Count/2].transform.position.y+InitialPosition1,Ist[Ist.Count/2].transform.position.z);
								}
								InitialPosition1+=Objdistance;
							}else{
								if(IsTween){
									iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y+InitialPosition1,"easeType",iTween.EaseType.linear,"time",1.0f));
								}else{
									Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y+InitialPosition1,Ist[i].transform.position.z);
								}
								InitialPosition1+=Objdistance;
							}
						}
					}else{//Odd number
						//Lower side settings
						float InitlialPosition=Objdistance;
						for(int i=Ist.Count/2-1;i>=0;i--){
							if(IsTween){
								iTween.MoveTo(Ist[i],iTween.Hash("y",this.transform.position.y-InitlialPosition,"easeType",iTween.EaseType.linear,"time",1.0f));
							}else{
								Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y-InitlialPosition,Ist[i].transform.position.z);
							}
							InitlialPosition+=Objdistance;
						}
						//Upper side setting
						float InitialPosition1=Objdistance;
						for(int i=Ist.Count/2+1;i<Ist.Count;i++){
							if(IsTween){
								iTween.MoveTo(Ist[i],iTween.Hash("y",this.transform.position.y+InitialPosition1,"easeType",iTween.EaseType.linear,"time",1.0f));
							}else{
								Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y+InitialPosition1,Ist[i].transform.position.z);
							}
							InitialPosition1+=Objdistance;
						}
					}
				}
				break;
			}
		}else{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	//Redo the current problem using the base class overload
	void RedoCurrentTest(){
		// Ignored while an animation runs, so the callback chain is not cut off halfway.
		if(m_duringAnimation){
			return;
		}
		// Hides the confirm button and clears the result before NewTest rebuilds the same problem,
		// since m_currentTest is unchanged.
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect=false;
		NewTest();
	}
	//Mouse events
	void iOSMouseActions(GameObject sender,string eventString){
		// Tablet input: hovering a grid cell previews the pick and shows the confirm button, and
		// pressing confirm commits; a select button commits on release while still pressed.
		switch(eventString){
		case "enter":{
				// Resets every cell to white first, then highlights cells 1 to N, so the preview
				// follows the finger without leftover color.
				if(m_buttonName.transform.parent.name=="SelectTargetGroup"){
					for(int i=0;i<m_InitSelectButtonTargetIst.Count;i++){
						m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color=Color.white;
					}
					m_CurrentNumber=int.Parse(m_buttonName.name);
					for(int i=0;i<m_CurrentNumber;i++){
						m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color=m_SelectButtonColor;
					}
					// The confirm button appears only after a cell has been previewed, so
					// m_CurrentNumber is set when it is pressed.
					ChangeiOSConfirmButton(true);
				}
			}
			break;
		case "exit":{
				//Leaving a pressed selection button resets all selection buttons
				if(m_buttonName.transform.parent.name=="SelectButtonGroup"){
					// Only a drag off the button that is being pressed cancels; all buttons return
					// to their idle look.
					if(m_IsSelectButtonClick==m_buttonName){
						m_IsSelectButtonClick=null;
						for(int i=0;i<m_SelectButtonIst.Count;i++){
							m_SelectButtonIst[i].transform.Find("Rim").gameObject.SetActive(false);
							m_SelectButtonIst[i].transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color=Color.white;
							for(int j=0;j<m_SelectButtonIst[i].transform.Find("MarkSide").childCount;j++){
								if(m_SelectButtonIst[i].transform.Find("MarkSide").GetChild(j).gameObject.activeSelf){
									m_SelectButtonIst[i].transform.Find("MarkSide").GetChild(j).GetComponent<SpriteRenderer>().color=Color.black;
								}
							}
						}
					}
				}
			}
			break;
		case "down":{
				// Confirm commits the preview: pieces detach at 0.2 s and start moving at 1.0 s,
				// and the lock stays until NewTest.
				if(sender== p_iOSConfirmButton){
					for(int i=0;i<m_CurrentNumber;i++){
						m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color=m_SelectButtonColor;
					}
					// Sets the lock before the delayed calls so no other input can change
					// m_CurrentNumber in between.
					m_duringAnimation=true;
					Invoke("HideUnnecessarySelectTarget",0.2f);
					Invoke("MoveSelectTarget",1.0f);
					ChangeiOSConfirmButton(false);
				}else if(m_buttonName.transform.parent.name=="SelectButtonGroup"){
					// Remembers which button is pressed so that up and exit can tell a real press.
					m_IsSelectButtonClick=m_buttonName;
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color=m_SelectButtonColor;
					for(int i=0;i<m_buttonName.transform.Find("MarkSide").childCount;i++){
						if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
							m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color=m_LineColor;
						}
					}

					m_CurrentDenominator=int.Parse(m_buttonName.name);
				}
			}
			break;
		case "up":{
				if(m_buttonName.transform.parent.name=="SelectButtonGroup"){
					// Unity's object truth test: a release counts only after a down on a select
					// button set m_IsSelectButtonClick.
					if(m_IsSelectButtonClick){
						m_IsSelectButtonClick=null;
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
						m_CurrentDenominator=int.Parse(m_buttonName.name);
						for(int i=0;i<m_buttonName.transform.Find("MarkSide").childCount;i++){
							if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
								m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color=Color.black;
							}
						}
						m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color=new Color32(210,210,210,255);
						// Locks input; the buttons fade out at 0.5 s and the grid appears at 1 s,
						// and its fade unlocks input through AllowClick.
						m_duringAnimation=true;
						Invoke("HideSelectButton",0.5f);
						Invoke("ClickInitSelectNumerator",1);
					}
				}
			}
			break;
		}
	}
	//Mouse event handling
	protected override void MouseActions(GameObject sender,string eventString) {
		// All input is dropped during animations, including the status bar, until AllowClick or
		// NewTest clears the flag.
		if (m_duringAnimation){
			return;
		}
		// The base handler runs first and may set p_blocked, which stops the section's own
		// handling.
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		// Status-bar controls were already handled by the base class, so they skip the game logic.
		if(sender.transform.parent==p_statusBar.transform){
			return;
		}
		// The confirm button never replaces m_buttonName, so after it is pressed m_buttonName
		// still holds the last game object touched.
		if(sender!=p_iOSConfirmButton){
			m_buttonName=sender;
		}
		// Tablets use the preview-and-confirm flow; otherwise hover shows the choice and a press
		// commits at once.
		if(ResourceManager.Instance.isTablet){
			iOSMouseActions(sender,eventString);
		}else{
			switch(eventString){
			case "enter":{
					//Select button list object approach
					if(m_buttonName.transform.parent.name=="SelectButtonGroup"){
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
						m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color=m_SelectButtonColor;
						for(int i=0;i<m_buttonName.transform.Find("MarkSide").childCount;i++){
							if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
								m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color=m_LineColor;
							}
						}
						m_CurrentDenominator=int.Parse(m_buttonName.name);
					}
					// On desktop, hovering a cell colors cells 1 to N without first clearing, and
					// leaving a cell clears them all.
					if(m_buttonName.transform.parent.name=="SelectTargetGroup"){
						m_CurrentNumber=int.Parse(m_buttonName.name);
						for(int i=0;i<m_CurrentNumber;i++){
							m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color=m_SelectButtonColor;
						}
					}
				}
				break;
			case "exit":{
					if(m_buttonName.transform.parent.name=="SelectButtonGroup"){
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
						m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color=Color.white;
						for(int i=0;i<m_buttonName.transform.Find("MarkSide").childCount;i++){
							if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
								m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color=Color.black;
							}
						}
					}
					if(m_buttonName.transform.parent.name=="SelectTargetGroup"){
						for(int i=0;i<m_InitSelectButtonTargetIst.Count;i++){
							m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color=Color.white;
						}
					}
			}
			break;
		case "down":{
				// A press on a select button commits that denominator with the same lock and
				// timing as the tablet release.
				if(m_buttonName.transform.parent.name=="SelectButtonGroup"){
					m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
					m_CurrentDenominator=int.Parse(m_buttonName.name);
					for(int i=0;i<m_buttonName.transform.Find("MarkSide").childCount;i++){
						if(m_buttonName.transform.Find("MarkSide").GetChild(i).gameObject.activeSelf){
							m_buttonName.transform.Find("MarkSide").GetChild(i).GetComponent<SpriteRenderer>().color=Color.black;
						}
					}
					m_buttonName.transform.Find("ButtonTarget").GetComponent<SpriteRenderer>().color=new Color32(210,210,210,255);
					m_duringAnimation=true;
					Invoke("HideSelectButton",0.5f);
					Invoke("ClickInitSelectNumerator",1);
				}
				// A press on a cell commits directly without a confirm button; pieces detach at
				// 0.5 s, still before the 1.0 s move that reads them.
				if(m_buttonName.transform.parent.name=="SelectTargetGroup"){
					m_CurrentNumber=int.Parse(m_buttonName.name);
					for(int i=0;i<m_CurrentNumber;i++){
						m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").GetComponent<SpriteRenderer>().color=m_SelectButtonColor;
					}

					// The lock holds through the whole subtraction chain; only NewTest clears it
					// after this point.
					m_duringAnimation=true;
					Invoke("HideUnnecessarySelectTarget",0.5f);
					Invoke("MoveSelectTarget",1.0f);
				}
			}
			break;
		}
		}
	}
	//Set the depth before a certain time point before an exercise completes the animation.
	void Set_Start_MoveTarget(GameObject Obj,int AscendNum){
		//Icon Background Layer
		if(Obj.GetComponent<SpriteRenderer>()){Obj.GetComponent<SpriteRenderer>().sortingOrder=Obj.GetComponent<SpriteRenderer>().sortingOrder+AscendNum;}
		//Icon border
		if(Obj.transform.Find("Top").GetComponent<SpriteRenderer>()){Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder=Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder+AscendNum;}
		// Raises the piece and its Top and Buttom sprites by AscendNum; both children must exist
		// or Find returns null and the call throws. Set_End_MoveTarget with the same amount undoes
		// it.
		if(Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>()){Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder=Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder+AscendNum;}
	}
	//Set the depth after a certain time after an exercise has completed the animation
	void Set_End_MoveTarget(GameObject Obj,int AscendNum){
		//Icon Background Layer
		if(Obj.GetComponent<SpriteRenderer>()){Obj.GetComponent<SpriteRenderer>().sortingOrder=Obj.GetComponent<SpriteRenderer>().sortingOrder-AscendNum;}
		//Icon border
		if(Obj.transform.Find("Top").GetComponent<SpriteRenderer>()){Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder=Obj.transform.Find("Top").GetComponent<SpriteRenderer>().sortingOrder-AscendNum;}
		// Lowers the same three sprites by AscendNum; the value must match the earlier raise or
		// the piece ends on a different layer.
		if(Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>()){Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder=Obj.transform.Find("Buttom").GetComponent<SpriteRenderer>().sortingOrder-AscendNum;}
	}
	//Dot movement method
	void MoveLineDotList(List<GameObject> Ist,List<GameObject> targetIst,float OffsetX,float OffsetY,string MethodName){
		// Moves each item to the matching target plus an offset; targetIst must be at least as
		// long as Ist.
		float Delay = 0;
		for(int i=0;i<Ist.Count;i++){
			// Every move gets the same 0.5 s delay and 0.5 s time, so the last item's callback
			// fires with the others finishing.
			Delay=0.5f;
			if(i==Ist.Count-1){
				iTween.MoveTo(Ist[i],iTween.Hash("position",new Vector3(targetIst[i].transform.position.x+OffsetX,targetIst[i].transform.position.y+OffsetY,0),"time",0.5f,"delay",Delay,"easetype",iTween.EaseType.linear,"oncomplete",MethodName,"oncompletetarget",gameObject));
			}else{
				iTween.MoveTo(Ist[i],iTween.Hash("position",new Vector3(targetIst[i].transform.position.x+OffsetX,targetIst[i].transform.position.y+OffsetY,0),"time",0.5f,"delay",Delay,"easetype",iTween.EaseType.linear));
			}
		}
	}
	//Target movement method
	void MoveTargetList(List<GameObject> Ist,List<GameObject> targetIst){
		float Delay = 0;
		for(int i=0;i<Ist.Count;i++){
			Delay+=0.1f;
			// Raises earlier pieces higher during the flight: with 3 pieces they get +15, +10 and
			// +5, so they draw over later ones.
			Set_Start_MoveTarget(Ist[i],Ist.Count*5-i*5);
			// Delays step up by 0.1 s and all moves take 1 s, so pieces arrive in index order and
			// the last index arrives last, which SetSelectTargetMoveAfter relies on.
			iTween.MoveTo(Ist[i],iTween.Hash("position",new Vector3(targetIst[i].transform.position.x,targetIst[i].transform.position.y,0),"time",1,"delay",Delay,"easetype",iTween.EaseType.linear,"oncomplete","SetSelectTargetMoveAfter","oncompleteparams",i,"oncompletetarget",gameObject));
		}
	}
	//Hide the select button
	void HideSelectButton(){
		// Fades each button out, then Hide deactivates it; the button objects stay in
		// m_SelectButtonIst until ClearALLTarget.
		for(int i=0;i<m_SelectButtonIst.Count;i++){
			iTween.ColorTo(m_SelectButtonIst[i],iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_SelectButtonIst[i],"oncompletetarget",gameObject));
		}
	}
	//Hide one of the selection buttons
	void Hide(GameObject Obj){
		// iTween oncomplete target that deactivates the object it is passed.
		Obj.SetActive(false);
	}
	//Pop out another designated button
	void ClickInitSelectNumerator(){
		// Builds the grid from the chosen denominator, so the pieces on offer match the player's
		// choice.
		InitSelectTarget(m_CurrentDenominator);
		for(int i=0;i<m_InitSelectButtonTargetIst.Count;i++){
			// Same fade as level 2 in BuildSectionUI; the last cell's fade calls AllowClick to
			// unlock input.
			if(i==m_InitSelectButtonTargetIst.Count-1){
				iTween.ColorFrom(m_InitSelectButtonTargetIst[i],iTween.Hash("a",0,"time",0.5f,"oncomplete","AllowClick","oncompletetarget",gameObject));
			}else{
				iTween.ColorFrom(m_InitSelectButtonTargetIst[i],iTween.Hash("a",0,"time",0.5f));
			}
			iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("ButtonTarget").gameObject,iTween.Hash("a",0.3f,"time",0));
			iTween.ColorTo(m_InitSelectButtonTargetIst[i].transform.Find("MarkSide").gameObject,iTween.Hash("a",0.3f,"time",0));
		}
	}
	//Allow click
	void AllowClick(){
		// Ends the input lock set when a denominator or pick was committed.
		m_duringAnimation=false;
	}
	//hide invalid target
	void HideUnnecessarySelectTarget(){
		// Pulls the pieces out of cells 1 to m_CurrentNumber and reparents them to TargetGroup, so
		// fading and hiding the cells below leaves them visible and ClearALLTarget still removes
		// them.
		for(int i=0;i<m_CurrentNumber;i++){
			m_InitSelectTargetIst.Add(m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").gameObject);
			m_InitSelectButtonTargetIst[i].transform.Find("CurrentTarget/Target").parent=m_TargetGroup.transform;
		}
		for(int i=0;i<m_InitSelectButtonTargetIst.Count;i++){
			iTween.ColorTo(m_InitSelectButtonTargetIst[i],iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_InitSelectButtonTargetIst[i],"oncompletetarget",gameObject));
		}
		// Tints the frame to the selection color to show where the pieces will land.
		m_TargetFrame.GetComponent<SpriteRenderer>().color=m_SelectButtonColor;
	}
	//Target movement
	void MoveSelectTarget(){
		float j;
		// Reads the first detached piece, so HideUnnecessarySelectTarget must have run first; the
		// 0.2 s or 0.5 s delay before this 1.0 s call keeps that order.
		j=m_InitSelectTargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y;
		// One destination per picked piece, stacked upward from the frame by piece height, so the
		// pieces form a column there.
		InitTargetPos(m_TargetPosIst,m_CurrentNumber,j,m_SelectTargetMoveGoalDot.transform.position);
		MoveTargetList(m_InitSelectTargetIst,m_TargetPosIst);
		
	}
	//Target movement---Small game settings
	void SetSelectTargetMoveAfter(int I){
		// Undoes the raise from MoveTargetList with the same formula and index.
		Set_End_MoveTarget(m_InitSelectTargetIst[I],m_InitSelectTargetIst.Count*5-I*5);
		// The last index arrives last, so its arrival fades the minus sign and then starts
		// Minudnd.
		if(I==m_InitSelectTargetIst.Count-1){
			iTween.ColorTo(m_SignText,iTween.Hash("a",0,"time",1f,"oncomplete","Minudnd","oncompletetarget",gameObject));
		}
	}
	//Start the subtraction animation
	void Minudnd(){
		//Hide Unnecessary Will Use Item
		if(m_FristSelectTarget){m_FristSelectTarget.SetActive(false);}
		// Hides the guides, which are null when that operand had no numerator; the frame goes too.
		if(m_SecondSelectTarget){m_SecondSelectTarget.SetActive(false);}
		if(m_TargetFrame){m_TargetFrame.SetActive(false);}
		//Display the required items to be used
		for(int i=0;i<m_TargetIst.Count;i++){
			// Makes sure every piece is active before the pieces move.
			m_TargetIst[i].SetActive(true);
		}
		for(int i=0;i<m_SecondTargetIst.Count;i++){
			m_SecondTargetIst[i].SetActive(true);
		}
		//Hide an integer and two animations respectively
		for(int i=0;i<m_FristIntegerTargetIst.Count;i++){
			// Fades out the minuend's whole-unit covers to show the single pieces beneath, then
			// deactivates them.
			iTween.ColorTo(m_FristIntegerTargetIst[i],iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_FristIntegerTargetIst[i],"oncompletetarget",gameObject));
		}
		for(int i=0;i<m_SecondTargetIst.Count;i++){
			if(i==m_SecondTargetIst.Count-1){
				// Slides every subtrahend piece to one border width right of the minuend column
				// after 0.5 s; only the last piece's arrival calls TwoMove.
				iTween.MoveTo(m_SecondTargetIst[i],iTween.Hash("x",m_FristTargetGoalDot.transform.position.x+m_targetBorderX,"speed",m_MinuendMoveSpeed,"delay",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","TwoMove","oncompletetarget",gameObject));
			}else{
				iTween.MoveTo(m_SecondTargetIst[i],iTween.Hash("x",m_FristTargetGoalDot.transform.position.x+m_targetBorderX,"speed",m_MinuendMoveSpeed,"delay",0.5f,"easetype",iTween.EaseType.linear));
			}
		}
		for(int i=0;i<m_SecondIntegerTargetIst.Count;i++){
			// Whole-unit covers of the subtrahend travel with its pieces, with no callback of
			// their own.
			iTween.MoveTo(m_SecondIntegerTargetIst[i],iTween.Hash("x",m_FristTargetGoalDot.transform.position.x+m_targetBorderX,"speed",m_MinuendMoveSpeed,"delay",0.5f,"easetype",iTween.EaseType.linear));
		}
	}
	//Subtraction animation, second step
	void TwoMove(){
		// The subtrahend passes over the minuend to one border width left of it.
		for(int i=0;i<m_SecondTargetIst.Count;i++){
			iTween.MoveTo(m_SecondTargetIst[i],iTween.Hash("x",m_FristTargetGoalDot.transform.position.x-m_targetBorderX,"speed",m_MinuendMoveSpeed,"easetype",iTween.EaseType.linear));
		}
		for(int i=0;i<m_SecondIntegerTargetIst.Count;i++){
			iTween.MoveTo(m_SecondIntegerTargetIst[i],iTween.Hash("x",m_FristTargetGoalDot.transform.position.x-m_targetBorderX,"speed",m_MinuendMoveSpeed,"easetype",iTween.EaseType.linear));
		}
		// Takes the SecondTargetIst.Count*m_IsMultiple lowest minuend pieces along, two per
		// subtrahend piece at level 2; the draw in InitGameVariables keeps this below
		// m_TargetIst.Count, so indexing is in range.
		for(int i=0;i<m_SecondTargetIst.Count*m_IsMultiple[m_currentTest];i++){
			if(i==m_SecondTargetIst.Count*m_IsMultiple[m_currentTest]-1){
				iTween.MoveTo(m_TargetIst[i],iTween.Hash("x",m_FristTargetGoalDot.transform.position.x-m_targetBorderX*2,"speed",m_MinuendMoveSpeed,"easetype",iTween.EaseType.linear,"oncomplete","ThreeMove","oncompletetarget",gameObject));
			}else{	
				iTween.MoveTo(m_TargetIst[i],iTween.Hash("x",m_FristTargetGoalDot.transform.position.x-m_targetBorderX*2,"speed",m_MinuendMoveSpeed,"easetype",iTween.EaseType.linear));
			}
		}
	}
	//Subtraction animation, third step
	void ThreeMove(){
		// Counter reset before the two completion callbacks below, so MoveEnd sees exactly 2 for
		// this problem.
		EndIvoke=0;
		for(int i=0;i<m_SecondTargetIst.Count;i++){
			// Pushes the subtrahend out to x -8 minus one border width.
			iTween.MoveTo(m_SecondTargetIst[i],iTween.Hash("x",-8.0f-m_targetBorderX,"speed",m_MinuendMoveSpeed,"easetype",iTween.EaseType.linear));
		}
		for(int i=0;i<m_SecondIntegerTargetIst.Count;i++){
			iTween.MoveTo(m_SecondIntegerTargetIst[i],iTween.Hash("x",-8.0f-m_targetBorderX,"speed",m_MinuendMoveSpeed,"easetype",iTween.EaseType.linear));
		}
		// Removed minuend pieces follow to x -8 minus two border widths, and the last one reports
		// to MoveEnd.
		for(int i=0;i<m_SecondTargetIst.Count*m_IsMultiple[m_currentTest];i++){
			if(i==m_SecondTargetIst.Count*m_IsMultiple[m_currentTest]-1){
				iTween.MoveTo(m_TargetIst[i],iTween.Hash("x",-8.0f-m_targetBorderX*2,"speed",m_MinuendMoveSpeed,"easetype",iTween.EaseType.linear,"oncomplete","MoveEnd","oncompleteparams",1,"oncompletetarget",gameObject));
			}else{
				iTween.MoveTo(m_TargetIst[i],iTween.Hash("x",-8.0f-m_targetBorderX*2,"speed",m_MinuendMoveSpeed,"easetype",iTween.EaseType.linear));
			}
		}
		// Remaining pieces drop to close the gap: index i goes to the goal y plus (i minus
		// removed) piece heights, so 9 pieces with 3 removed put piece 3 at the base.
		for(int i=m_SecondTargetIst.Count*m_IsMultiple[m_currentTest];i<m_TargetIst.Count;i++){
			if(i==m_TargetIst.Count-1){
				// At least one piece always remains, so this second MoveEnd call always comes.
				iTween.MoveTo(m_TargetIst[i],iTween.Hash("y",m_FristTargetGoalDot.transform.position.y+(i-m_SecondTargetIst.Count*m_IsMultiple[m_currentTest])*m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y,"speed",m_MinuendMoveSpeed,"easetype",iTween.EaseType.linear,"oncomplete","MoveEnd","oncompleteparams",1,"oncompletetarget",gameObject));
			}else{
				iTween.MoveTo(m_TargetIst[i],iTween.Hash("y",m_FristTargetGoalDot.transform.position.y+(i-m_SecondTargetIst.Count*m_IsMultiple[m_currentTest])*m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y,"speed",m_MinuendMoveSpeed,"easetype",iTween.EaseType.linear));
			}
		}
	}
	//Counts finished moves and judges once both are done
	void MoveEnd(int I){
		// Adds 1 for each finished group and grades once both have finished.
		EndIvoke+=I;
		if(EndIvoke==2){
			Invoke("JudgeResult",0.5f);
		}
	}
	//Judgment result
	void JudgeResult(){
		int tempNum=0;
		// Chooses the denominator that sizes the player's pieces: the denominator they chose at
		// levels 0 and 1, the problem's own at level 2, where the grid uses it.
		if(m_IsMultiple[m_currentTest]==1){
			tempNum=m_CurrentDenominator;
		}else if(m_IsMultiple[m_currentTest]==2){
			tempNum=m_DenominatorNumbers[m_currentTest];
		}			
		// Compares the true difference with the pick by cross-multiplying: d 4, minuend 9,
		// subtrahend 3 leaves 6/4, and picking 3 halves passes since 6*2 equals 3*4. At level 2
		// the pick must equal FristRandom minus twice SecondRandom.
		bool tempB=(FristRandom[m_currentTest]-SecondRandom[m_currentTest]*m_IsMultiple[m_currentTest])*tempNum==m_CurrentNumber*m_DenominatorNumbers[m_currentTest]?true:false;
		if(tempB){
			//Correct
			m_currentTestIsCorrect=true;
		}else{
			//Incorrect
			m_currentTestIsCorrect=false;
		}
		ShowFloor();
	}
	//The way to show the floor
	void ShowFloor(){
		// Height of the remaining minuend stack: piece height times the pieces left after removing
		// SecondTargetIst.Count*m_IsMultiple.
		float showW=m_TargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y*(m_TargetIst.Count-m_SecondTargetIst.Count*m_IsMultiple[m_currentTest]);
		// Height of the player's stack of picked pieces at the frame.
		float floorW=m_InitSelectTargetIst[0].GetComponent<SpriteRenderer>().bounds.size.y*(m_InitSelectTargetIst.Count);
		m_FloorLeft.transform.position=new Vector3(m_FristTargetGoalDot.transform.position.x,m_FristTargetGoalDot.transform.position.y,0);
		m_FloorRight.transform.position=new Vector3(m_SelectTargetMoveGoalDot.transform.position.x,m_SelectTargetMoveGoalDot.transform.position.y,0);
		// Both halves rise at the same speed, so the taller one finishes last and carries the
		// InvokeFinish callback; equal heights give it to the right half.
		if(showW>floorW){
			iTween.MoveBy(m_FloorLeft,iTween.Hash("y",showW,"speed",2,"delay",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
			iTween.MoveBy(m_FloorRight,iTween.Hash("y",floorW,"speed",2,"delay",0.5f,"easetype",iTween.EaseType.linear));
		}else{
			iTween.MoveBy(m_FloorLeft,iTween.Hash("y",showW,"speed",2,"delay",0.5f,"easetype",iTween.EaseType.linear));
			iTween.MoveBy(m_FloorRight,iTween.Hash("y",floorW,"speed",2,"delay",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
		}
		m_Floor.SetActive(true);
		iTween.ColorFrom(m_Floor,iTween.Hash("a",0,"time",0.5));
	}
	//The game is about to end
	void InvokeFinish(){
		//Set the initial position of the character
		p_player.transform.position=new Vector3(-8.0f,m_FloorLeft.GetComponent<SpriteRenderer>().bounds.max.y+p_player.GetComponent<Renderer>().bounds.extents.y-0.05f,0);
		// The player is placed at x -8 on top of the left floor half first, then shown half a
		// second later in Finish.
		Invoke("Finish",0.5f);
	}
	//End of game module
	void Finish(){
		// Shows the player whatever the result.
		p_player.SetActive(true);
		if(m_currentTestIsCorrect){
			m_currentTest++;
			//Update progress bar
			float progress = (float)m_currentTest/(float)m_maxTest;
			// Only a correct answer advances m_currentTest, so progress after the first correct
			// problem is 1/7.
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}else{
			// A wrong answer keeps m_currentTest, shows the middle beacon and reports failure to
			// the status bar.
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}
	//Show failed effect
	void FailedEffect(){
		// Places the failure beacon at x 0.5 on the center line.
		p_beaconMiddle.transform.position=new Vector3(0.5f,0,0);
	}
	//Clear all target items
	void ClearALLTarget(){
		// Destroying a group also destroys its children, including pieces reparented into
		// TargetGroup; ground, background and the dot holder are kept between problems.
		if(m_SelectButtonGroup!=null){
			Destroy(m_SelectButtonGroup);
		}
		if(m_SelectTargetGroup!=null){
			Destroy(m_SelectTargetGroup);
		}
		if(m_TargetGroup!=null){
			Destroy(m_TargetGroup);
		}
		if(m_MovePosGroup!=null){
			Destroy(m_MovePosGroup);
		}
		if(m_NumberGroup!=null){
			Destroy(m_NumberGroup);
		}
		if(m_Floor!=null){
			Destroy(m_Floor);
		}
		if(m_FractionNumber!=null){
			Destroy(m_FractionNumber);
		}
		if(m_TargetFrame!=null){
			Destroy(m_TargetFrame);
		}
		if(m_SignText!=null){
			Destroy(m_SignText);
		}
		
		// Lists are cleared because their entries now point to destroyed objects and the next
		// build appends to them.
		m_SelectButtonIst.Clear();
		m_InitSelectButtonTargetIst.Clear();
		m_InitSelectTargetIst.Clear();
		m_TargetIst.Clear();
		m_TargetPosIst.Clear();
		m_FristIntegerTargetIst.Clear();
		m_SecondTargetIst.Clear();
		m_SecondIntegerTargetIst.Clear();
	}
	//Clear and rebuild the body of the problem
	protected override void NewTest (){
		// Clears the old problem, unlocks input and drops any held button state before building
		// the problem at m_currentTest.
		ClearALLTarget();
		m_duringAnimation=false;
		m_IsSelectButtonClick = null;
		BuildSectionUI();
	}
}
