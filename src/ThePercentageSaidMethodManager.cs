/*
 * Runs a percentage-matching game of seven rounds on top of SectionManager. Each round shows a
 * target value in one form: a Chinese percent phrase, or digits with a percent sign. Four flip
 * buttons standing on platforms offer values in the other form. Start loads the prefabs, applies
 * the default Chinese font, sets up the background, draws every round's numbers up front and
 * builds round 0, while NewTest destroys the round's objects and rebuilds them for m_currentTest.
 * A press on a button sets m_duringAnimation, flips the other buttons and spawns a copy of the
 * chosen value, then iTween oncomplete callbacks and Invoke delays chain through JudgeResult to
 * Finish, which advances m_currentTest only after a correct answer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The per-round arrays are filled once in InitGameVariables, so redoing a round rebuilds it with
/// the same four numbers and the same correct index.
/// </summary>
public class ThePercentageSaidMethodManager : SectionManager
{

	/// <summary>
	/// Sets the length of m_SelectTexts, m_RightIndex and m_LevelTypes, and is the divisor of the
	/// progress value passed to the status bar in Finish.
	/// </summary>
	private int m_maxTest = 7;//任务轮数
	/// <summary>
	/// The button and platform loops use a literal 4 rather than this field, and each loop index
	/// reads m_SelectTexts for the round, so this value must stay at least 4.
	/// </summary>
	private int SelectCount = 4;//每轮选项数量
	/// <summary>
	/// Set from the sender of every mouse event except the confirm button, so it names the last
	/// button hovered or pressed; the selection, flip and text placement code all read it.
	/// </summary>
	private GameObject m_buttonName;//当前检测的物体
	/// <summary>
	/// Parsed from the chosen button's name, which InitSelect*Button sets to its loop index, so it
	/// indexes the round's list in m_SelectTexts.
	/// </summary>
	private int m_buttonIndex;//当前受击中的按钮在数据集中数据位置
	/// <summary>
	/// Only the tablet path uses this: a press stores the button, leaving it clears the button, and
	/// a release counts as a choice only while it is still set.
	/// </summary>
	private GameObject m_IsClickButton;//由于手机的拖拉机制，需要添加表示主体注视的按钮；
	private int m_currentLevel;//监视游戏总难度
	private int m_currentTest;//监视当前轮数
	/// <summary>
	/// Decides in Finish whether the round counter advances; RedoCurrentTest resets it to false.
	/// </summary>
	private bool m_currentTestIsCorrect;//监视当前任务是否完成
	/// <summary>
	/// While true, MouseActions and RedoCurrentTest return at once; it is set when a choice starts
	/// and cleared only in NewTest.
	/// </summary>
	private bool m_duringAnimation;//监视操作时间，防止误操作
	/// <summary>
	/// One list per round holding SelectCount values drawn from the range SelectRandomMin to
	/// SelectRandomMax.
	/// </summary>
	private List<int>[] m_SelectTexts;	//每轮数字集合
	/// <summary>
	/// Index 0 to SelectCount - 1 into that round's list, giving the value the target displays.
	/// </summary>
	private int[] m_RightIndex;//每轮正确数字拉取标识集合
	private int[] m_LevelTypes;//每轮难度类型集合
 
	/// <summary>
	/// Random.Range with int arguments excludes the maximum, so with 10 and 100 every value is a
	/// two-digit number from 10 to 99.
	/// </summary>
	private int SelectRandomMin ;// 随机选择数字的最小范围
	private int SelectRandomMax ;// 随机选择数字的最大范围

	/// <summary>
	/// Set by InitRightText (50 for Chinese targets, 80 for digit targets) and reused by
	/// ProduceSelectText and FailedEffect. It is divided by 100 to scale the spacing constants
	/// below.
	/// </summary>
	private int m_CurrentTextSize;//当前指引目标文字的尺寸
	/// <summary>
	/// The layout code multiplies each of these spacing constants by m_CurrentTextSize / 100, so
	/// they are spacings at font size 100.
	/// </summary>
	private float m_FigureTextInterval = 0.55f;//数字类型时数字之间距离
	private float m_ChineseTextInterval = 1f;//汉字类型时汉字之间距离
	private float m_PercentSignInterval = 0.88f;//百分号之间包含字符的尺寸；
	private float m_targetBorderX;//目标应被设定的横向尺寸
	private float m_targetBorderY;//目标应被设定的纵向尺寸

	// 操作列表内物体的排列方式
	private enum ArrangeType
	{
		
		OneRowRandomNumHorizontal,//任意个数的横向排列		
		
		OneRowRandomNumVertical,//任意个数的纵向排列		
		
		CentreArrangeHorizontal,//中心横向排列两端对称		
		
		CentreArrangeVertical,//中心纵向排列两端对称		
		
		MoreRowFixedNumHorizontal,//固定个数的横向排列		

		MoreRowFixedNumVertical,//固定个数的纵向排列		
	}


	//预制物件变量
	private GameObject m_GroundPrefab;
	private GameObject m_FunctionGotPrefab;
	private GameObject m_SelectNumberButtonPrefab;
	private GameObject m_SelectTextButtonPrefab;
	private GameObject m_TargetPanelPrefab;
	private GameObject m_PlatformPrefab;
	private GameObject m_TextMeshPrefab;
	private GameObject m_Ground;
	private GameObject m_FunctionGot;
	private GameObject m_SelectNumberButton;
	private GameObject m_SelectTextButton;
	private GameObject m_TargetPanel;
	private GameObject m_TargetPanelStar;
	private GameObject m_Platform;
	private GameObject m_InitialText;
	private GameObject m_InitialTextSign;
	private GameObject m_SelectText;
	private GameObject m_SelectTextSign;
	private GameObject m_SelectButtonGroup;
	private GameObject m_PlatformGroup;
	private GameObject m_TextGroup;
	private GameObject m_TragetPanelGoalDot;
	private GameObject m_PlatformGoalDot;
	private GameObject m_SelectButtonGoalDot;
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;

	//集合变量
	List<GameObject> m_SelectButtonIst = new List<GameObject> ();
	List<GameObject> m_PlatformIst = new List<GameObject> ();


	//颜色参数
	private Color32 m_TargetInitialColor = new Color32(51,51,51,255);
	private Color32 m_TargetRightColor = new Color32(60,166,255,255);
	private Color32 m_TargetErrorColor = new Color32(255,81,81,255);


	/// <summary>
	/// Order matters here: the prefabs must be loaded before InitAllfont changes them, and the
	/// ground and FunctionGot objects must exist before BuildSectionUI reads them.
	/// InitGameVariables must also run before BuildSectionUI, since it fills m_LevelTypes.
	/// </summary>
	void Start()
	{
		
        BuildCommonUI();
        m_currentTest = 0;
	

		LoadAssetBundle ();
		InitAllfont();
		InitBackGround ();
        InitGameVariables();
        BuildSectionUI();


	}


	void Update()
	{

    }
    
    
	/// <summary>
	/// 读取AB包
	/// </summary>
    protected override void LoadAssetBundle()
    {

		// p_assetBundle comes from the base class, and each name must match an asset in it, or the
		// later GetComponent and Find calls on the prefab fail.
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("ThePercentageSaidMethodManagerGround");
		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ThePercentageSaidMethodManagerFunctionGot");
		m_SelectNumberButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ThePercentageSaidMethodManagerSelectNumberButton");
		m_SelectTextButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ThePercentageSaidMethodManagerSelectTextButton");
		m_TargetPanelPrefab	= p_assetBundle.LoadAsset<GameObject>("ThePercentageSaidMethodManagerPanel");
		m_PlatformPrefab	= p_assetBundle.LoadAsset<GameObject>("ThePercentageSaidMethodManagerPlatform");
		m_TextMeshPrefab	= p_assetBundle.LoadAsset<GameObject>("ThePercentageSaidMethodManagerTextMesh");


		m_BackGroundPrefab	= p_assetBundle.LoadAsset<GameObject>("BG_060901");


    }

	/// <summary>
	/// Sets the font and material on the loaded prefab assets themselves, so every later
	/// Instantiate of the text prefab or the two button prefabs inherits the Chinese font.
	/// </summary>
	void InitAllfont(){
		
		
	
		m_TextMeshPrefab.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_TextMeshPrefab.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

		
		m_SelectNumberButtonPrefab.transform.Find ("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_SelectNumberButtonPrefab.transform.Find ("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		
		m_SelectTextButtonPrefab.transform.Find ("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_SelectTextButtonPrefab.transform.Find ("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	
	}
	/// <summary>
	/// Reuses the scene object named Background and copies only the sprite from the given prefab.
	/// If the prefab has a child named Top, it also creates a separate sprite drawn at sorting
	/// order 90, above the gameplay sprites.
	/// </summary>
	void ChangeBackGround(GameObject BG){
		
		m_BackGround = GameObject.Find ("Background");
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;
		if(BG.transform.Find ("Top") !=null){
		m_BackGroundTop = new GameObject ("BackgroundTop");
		m_BackGroundTop.AddComponent<SpriteRenderer>();
		m_BackGroundTop .GetComponent<SpriteRenderer> ().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer> ().sprite;
		m_BackGroundTop .GetComponent<SpriteRenderer> ().sortingOrder = 90;
		m_BackGroundTop.transform.parent = m_BackGround.transform;
		// Places the top sprite so that its upper edge sits at local y = 6: its centre goes down
		// by half its height from there.
		m_BackGroundTop.transform.localPosition = new Vector3 (0, 6 - m_BackGroundTop.GetComponent<Renderer> ().bounds.extents.y,0);
		}else{
			Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
		}
		
	}
	
	/// <summary>
	/// Places the ground sprite with its bottom edge at y = -6 (centre at -6 plus half its height).
	/// FunctionGot sits at the origin, and its child marker objects give the layout anchors used in
	/// InitPritAndAllDot.
	/// </summary>
	void InitBackGround(){
		//切换背景
		ChangeBackGround(m_BackGroundPrefab);
		//生成background、bar
		m_Ground=Instantiate(m_GroundPrefab);
		
		m_Ground.name="Ground";
		
		m_Ground.transform.position = new Vector3 (0,-6+m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y,0);
		m_Ground.transform.localScale=Vector3.one;
		
		m_FunctionGot=Instantiate(m_FunctionGotPrefab);
		
		m_FunctionGot.name="FunctionGot";
		
		m_FunctionGot.transform.position = Vector3.zero;
		}
    /// <summary>
    /// 初始化游戏变量
    /// </summary>
    protected override void InitGameVariables()
    {
        // Only levels 0 and 1 set a type; for any other level the array keeps its default of 0, so
        // those levels play as type 0.
        m_currentLevel = GameController.Instance.currentLevel;
		m_SelectTexts = new List<int> [m_maxTest];
		m_RightIndex = new int [m_maxTest];
		m_LevelTypes = new int [m_maxTest];

		SelectRandomMin = 10;//基础的随机数值设置：100以内的数字
		SelectRandomMax = 100;//基础的随机数值设置：100以内的数字

		for (int i = 0; i < m_maxTest; i++) {
			if(m_currentLevel == 0){
				
				m_LevelTypes [i] = 0;
				
			}else if(m_currentLevel == 1){
				
				m_LevelTypes [i] = 1;
			}

			
			// The loop rejects a draw only when it equals the value added just before it, so
			// repeats that are not next to each other can still appear. The correct index for the
			// round is then drawn from 0 to SelectCount - 1.
			m_SelectTexts [i]=new List<int>();
			while (m_SelectTexts [i].Count < SelectCount) {
				int RandomInt = Random.Range (SelectRandomMin, SelectRandomMax);
				if(m_SelectTexts [i].Count == 0){
					m_SelectTexts [i].Add (RandomInt);
				}else{
					if(m_SelectTexts [i][m_SelectTexts [i].Count-1] != RandomInt ){
						m_SelectTexts [i].Add (RandomInt);
					}
				}
			}
			
			//每一轮给与正确答案的索引
			m_RightIndex [i] = Random.Range (0, SelectCount);
			
		}

    }

	/// <summary>
	/// 初始化全局gameObjet变量：GoalDot
	/// </summary>
	void InitPritAndAllDot(){

		// The anchor lookups run only on round 0, and later rounds reuse the same objects, which
		// survive because FunctionGot is never destroyed by ClearALLTarget.
		if(m_currentTest == 0){

			m_TragetPanelGoalDot = m_FunctionGot.transform.Find("TragetPanelGoalDot").gameObject;
			
			m_PlatformGoalDot = m_FunctionGot.transform.Find("PlatformGoalDot").gameObject;
			
			m_SelectButtonGoalDot = m_FunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
		}

		// Anchor layout: the target panel sits at local (0, 3); the first platform sits at x = -6,
		// 0.1 below the ground sprite's top edge. The first button rests 1 unit above that, plus
		// half the height of the button's Idle sprite, so its lower edge clears the platform by 1.
		m_TragetPanelGoalDot.transform.localPosition = new Vector3 (0,3,0);

		m_PlatformGoalDot.transform.localPosition = new Vector3 (-6,m_Ground.GetComponent<SpriteRenderer>().bounds.max.y-0.10f,0);

		m_SelectButtonGoalDot.transform.localPosition = new Vector3 (-6,m_PlatformGoalDot.transform.position.y + 1 + m_SelectNumberButtonPrefab.transform.Find ("Idle").GetComponent<SpriteRenderer>().bounds.extents.y,0);

	}

	/** 搭建游戏UI
	 * 主要目标：
	 * 生成平台
	 * 生成选择数字的按钮
	 * 生成目标值的容器
	  */
    protected override void BuildSectionUI()
    {
	
		// The player is hidden while the round is played and shown again in Finish; it is placed
		// at x = -8, standing on the ground's centre height.
		p_player.GetComponent<Rigidbody2D> ().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D> ().size = new Vector2 (1, 2.85f);

		// Anchors are set before anything is built because InitPanel, InitPlatform, InitRightText
		// and the button builders all copy anchor positions. The groups must exist before children
		// are parented to them.
		p_player.gameObject.SetActive (false);
		p_player.transform.position = new Vector3 (-8, m_Ground.transform.position.y + p_player.GetComponent<Renderer> ().bounds.extents.y, 0);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 20;


		//生成全局控制的坐标点
		InitPritAndAllDot ();

		//生成集合容器
		InitGroup ();

		//生成每一轮的容器，按钮和平台
		InitPanel();
		// Which button builder runs depends on the round's level type: type 0 targets are Chinese,
		// so the buttons show digits; type 1 targets are digits, so the buttons show Chinese
		// phrases.
		InitPlatform ();

		//生成对应正确的数字
		InitRightText ();

		//随机拉取按钮库的每一轮数据并排列
		if(m_LevelTypes [m_currentTest] == 0){
			
			InitSelectNumberButton();

			}
		else if(m_LevelTypes [m_currentTest] == 1){
			
			InitSelectTextButton();

			}
		

    }
		
	/// <summary>
	/// Each round's objects are parented under these three empty objects, so ClearALLTarget can
	/// remove a whole round by destroying the three parents and the panel.
	/// </summary>
	void InitGroup(){
		
		m_SelectButtonGroup = new GameObject ("SelectButtonGroup");
		m_SelectButtonGroup.transform.position = Vector3.zero;
		
		m_PlatformGroup = new GameObject ("PlatformGroup");
		m_PlatformGroup.transform.position = Vector3.zero;
		
		m_TextGroup = new GameObject ("TextGroup");
		m_TextGroup.transform.position = Vector3.zero;

	}

	void InitPanel(){
		m_TargetPanel = Instantiate (m_TargetPanelPrefab);
		m_TargetPanel.name = "TargetPanel";
		m_TargetPanel.transform.position = m_TragetPanelGoalDot.transform.position;

		// The Star child starts hidden and is shown only in MoveSignEnd after a correct answer.
		m_TargetPanelStar = m_TargetPanel.transform.Find ("Star").gameObject;

	}

	/// <summary>
	/// All four platforms start on the platform anchor, and ArrangeTarget then chains them 4 units
	/// apart: x = -6, -2, 2 and 6 when FunctionGot is at the origin.
	/// </summary>
	void InitPlatform(){

		for (int i = 0; i < 4; i++) {
			
		m_Platform = Instantiate (m_PlatformPrefab);
		m_Platform.name = "Platform";
			
		m_Platform.transform.parent = m_PlatformGroup.transform;
		m_Platform.transform.position = m_PlatformGoalDot.transform.position;
	
		m_PlatformIst.Add (m_Platform);
		}
		
		ArrangeTarget (m_PlatformIst, 4f, 0f, ArrangeType.OneRowRandomNumHorizontal);
	}
	
	void InitSelectNumberButton(){
		// Each button is named by its index so that MouseActions can recover the matching value
		// with int.Parse; the buttons take the same 4-unit spacing as the platforms and so sit one
		// above each.
		for (int i = 0; i < 4; i++) {
			
		m_SelectNumberButton = Instantiate (m_SelectNumberButtonPrefab);
		m_SelectNumberButton.name = i.ToString();
			
			m_SelectNumberButton.transform.parent = m_SelectButtonGroup.transform;
			m_SelectNumberButton.transform.position = m_SelectButtonGoalDot.transform.position;

			

			m_SelectNumberButton.transform.Find ("Text").GetComponent<TextMesh>().text = m_SelectTexts [m_currentTest][i]+"%";
			// OnMouseAction is added to each button to report its mouse events; the base class is
			// expected to route them to MouseActions.
			m_SelectNumberButton.gameObject.AddComponent<OnMouseAction>();
			
			m_SelectButtonIst.Add (m_SelectNumberButton);
		}
		
		ArrangeTarget (m_SelectButtonIst, 4f, 0f, ArrangeType.OneRowRandomNumHorizontal);
		
	}
	
	/// <summary>
	/// Same layout as the number buttons, but the label is the full Chinese phrase with the percent
	/// prefix, for example 45 becomes 百分之四十五.
	/// </summary>
	void InitSelectTextButton(){
		for (int i = 0; i < 4; i++) {
			
			m_SelectTextButton = Instantiate (m_SelectTextButtonPrefab);
			m_SelectTextButton.name = i.ToString();
			m_SelectTextButton.transform.parent = m_SelectButtonGroup.transform;
			m_SelectTextButton.transform.position = m_SelectButtonGoalDot.transform.position;

			

			m_SelectTextButton.transform.Find ("Text").GetComponent<TextMesh>().text = SelectTargetConvert(m_SelectTexts [m_currentTest][i],true);
			m_SelectTextButton.gameObject.AddComponent<OnMouseAction>();
			
			m_SelectButtonIst.Add (m_SelectTextButton);
		}
		
		ArrangeTarget (m_SelectButtonIst, 4f, 0f, ArrangeType.OneRowRandomNumHorizontal);
		
	}
	
	/// <summary>
	/// 生成目标文字
	/// </summary>
	void InitRightText(){
		
		
		
		// Type 0 writes the target in Chinese at size 50, with the number to the right of the
		// anchor and the three-character percent prefix to the left. With a 0.5 scale and "四十五"
		// (length 3), the number goes to anchor.x + 1 * 0.5 * 3 / 2 = +0.75 and the prefix to
		// anchor.x - 0.75.
		if (m_LevelTypes [m_currentTest] == 0) {
			
			m_CurrentTextSize = 50;
			 string RandomNumberToString = SelectTargetConvert(m_SelectTexts [m_currentTest] [m_RightIndex [m_currentTest]],false);
			 Vector3 InitTextPos = new Vector3 (m_TragetPanelGoalDot.transform.position.x + m_ChineseTextInterval* (m_CurrentTextSize / 100f) * RandomNumberToString.Length/2, m_TragetPanelGoalDot.transform.position.y, 0);
			 Vector3 InitTextSignPos = new Vector3 (m_TragetPanelGoalDot.transform.position.x - m_ChineseTextInterval * (m_CurrentTextSize / 100f) * 3/2, m_TragetPanelGoalDot.transform.position.y, 0);

			 InitTargetText (ref m_InitialText, InitTextPos, RandomNumberToString, m_TargetInitialColor);
			 InitTargetText (ref m_InitialTextSign, InitTextSignPos, "百分之", m_TargetInitialColor);
			
			m_InitialText.GetComponent <TextMesh>().fontSize = m_CurrentTextSize;
			m_InitialTextSign.GetComponent <TextMesh>().fontSize = m_CurrentTextSize;

		}else if(m_LevelTypes [m_currentTest] == 1){
			
			// Type 1 writes digits at size 80 (scale 0.8). For a two-digit value the number sits
			// at anchor.x - 0.88 * 0.8 / 2 = -0.352. The percent sign sits at -0.352 + (2 / 2) *
			// 0.55 * 0.8 + 0.352 = +0.44.
			m_CurrentTextSize = 80;
			string RandomNumberToString = m_SelectTexts [m_currentTest] [m_RightIndex [m_currentTest]].ToString();
			Vector3 InitTextPos = new Vector3 (m_TragetPanelGoalDot.transform.position.x - m_PercentSignInterval * (m_CurrentTextSize / 100f)/2, m_TragetPanelGoalDot.transform.position.y, 0);
			Vector3 InitTextSignPos = new Vector3 (InitTextPos.x + ((RandomNumberToString.Length)/2f) * m_FigureTextInterval  * (m_CurrentTextSize / 100f) + m_PercentSignInterval * (m_CurrentTextSize / 100f)/2 , m_TragetPanelGoalDot.transform.position.y, 0);
			
			InitTargetText (ref m_InitialText, InitTextPos, RandomNumberToString, m_TargetInitialColor);
			InitTargetText (ref m_InitialTextSign, InitTextSignPos, "%", m_TargetInitialColor);
			
			m_InitialText.GetComponent <TextMesh>().fontSize = m_CurrentTextSize;
			m_InitialTextSign.GetComponent <TextMesh>().fontSize = m_CurrentTextSize;

		}
	
		
		}

	/// <summary>
	///封装生成目标问题文字
	/// </summary>
	void InitTargetText(ref GameObject TextTarget, Vector3 TextPos, string TextNum, Color32 color){

		// The created object is returned through the ref argument, so callers keep handles such as
		// m_InitialText for later moves, recolours and hiding; parenting it to m_TextGroup makes
		// ClearALLTarget remove it.
		TextTarget = Instantiate (m_TextMeshPrefab);
		TextTarget.name = "TextTarget";
		TextTarget.transform.parent = m_TextGroup.transform;
		TextTarget.transform.position = TextPos;
		TextTarget.GetComponent<TextMesh> ().text = TextNum.ToString ();
		TextTarget.GetComponent <TextMesh>().color = color;
	}

	/// <summary>
	/// 转换数字到汉字,并使用编辑规范的表达式；
	/// </summary>
	/// <returns>The to chinese.</returns>
	/// <param name="Int">Int.</param>
	string SelectTargetConvert(int Int, bool IsSign){
		//规定为随机数，那么在当前模块随机数为两个个位数，两个十位数，百位数字为0.
	
		int nBai = Int / 100;//当前数据产生的数据
		// Splits the value into hundreds, tens and units digits, converts each nonzero digit with
		// IntConvertString, and adds the Chinese unit words for hundred and ten.
		string sBai = string.Empty;//当前数据换算后的汉字

		int nShi = Int % 100 / 10;//当前数据产生的数据
		string sShi = string.Empty;//当前数据换算后的汉字

		int nGe = Int % 100 % 10;//初试数据产生的数据
		string sGe = string.Empty;//当前数据换算后的汉字

		string sPercentSign = string.Empty;//中文的前置百分号


		if (IsSign) {
			sPercentSign = "百分之";
			}else{
				sPercentSign = string.Empty;
				}
	
		if (nBai > 0) {
			
			sBai = IntConvertString (nBai) + "百";
		
		}else{

			sBai = string.Empty;
		}

		// A zero tens digit becomes "零" only when there is a hundreds digit; when the units digit
		// is also zero, the tens part is cleared again further down.
		if (nShi > 0) {
			
			sShi = IntConvertString (nShi) + "十";
			
		} else if (nShi == 0 && nBai > 0) {

			sShi = "零";
			
		} else {
			
			sShi = string.Empty;
		}
		
		// Worked examples: 45 gives 四十五, 40 keeps the tens part and gives 四十, 105 gives 一百零五 and
		// 100 gives 一百. With IsSign the 百分之 prefix is put in front.
		if (nGe > 0) {
			
			sGe = IntConvertString (nGe);
			
		} else if (nGe == 0) {
			
			sGe = string.Empty;

			if(nShi ==0){

				sShi = string.Empty;

			}

		}

		return sPercentSign + sBai + sShi + sGe ;//输出值为百分号+百位+十位+个位

	}

	/// <summary>
	/// 添加一个数字到汉字的转换：根据分离表达式后获得的字符进行逐个转换，
	/// </summary>
	/// <returns>The convert string.</returns>
	/// <param name="Int">Int.</param>
	string IntConvertString(int Int){
		
		string IntToString = string.Empty;
		
		// Only digits 0 to 9 have a case; any other value returns the empty string.
		switch(Int){
			
		case 0 : IntToString = "零"; break;
			
		case 1 : IntToString = "一"; break;
			
		case 2 : IntToString = "二"; break;
			
		case 3 : IntToString = "三"; break;
			
		case 4 : IntToString = "四"; break;
			
		case 5 : IntToString = "五"; break;
			
		case 6 : IntToString = "六"; break;
			
		case 7 : IntToString = "七"; break;
			
		case 8 : IntToString = "八"; break;
			
		case 9 : IntToString = "九"; break;
			
		}
		
		return IntToString;
	}
	
	/** 物体排列1.0：按固定间隔横向排列，每排满SeveralGroup的倍数时额外加上组间距
	 * 
	 * Ist ： 需要进行排列的GameObject集合
	 * 
	 * ObjdistanceX：进行排列的两物体之间的间距
	 * 
	 * SeveralGroup：进行排列的物体如果能排至此数字的倍数则进行多余排列的问题
	 * 
	 * GroupObjdistanceX：如果需要排列至此数字的倍数，则将排列的此group为一组与其他组之间进行分隔的数值
	  */
	void GroupArrangeTarget(List<GameObject> Ist, float ObjdistanceX, int SeveralGroup, float GroupObjdistanceX){
		// Chains positions from element 0 along +x, so element 0 must already be placed. An empty
		// list only logs an error, and a SeveralGroup of 0 divides by zero once the list has two
		// or more items.
		if (Ist.Count > 0) {
			
			for (int i = 1; i < Ist.Count; i++) {
				
				// True when i is a multiple of SeveralGroup other than 1. With SeveralGroup 3, a
				// spacing of 1 and a group gap of 0.5, the x values run 0, 1, 2, 3.5, 4.5, 5.5, 7.
				if(i == i/SeveralGroup*SeveralGroup && i > 1){
					
					Ist[i].transform.position = Ist[i-1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1,0,0);
					
				}else{
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
				}
				
			}
			
		} else {
			
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	
	/** 物体排列2.0：多行（或多列）排列，每行（列）固定Num个物体；
	  * 
	  * Ist ： 需要进行排列的GameObject集合
	  * 
	  * ObjdistanceX：横向上两物体之间的间距
	  * 
	  * ObjdistanceY：纵向上两物体之间的间距
	  * 
	  * arrangeType：以不同的arrangeType来进行不同的排列轴向（多行固定个数的横向排列即当前void排列的方向为x，以及多行固定个数的纵向排列即当前void排列的方向为y）
	  * 
	  * Num：当进行不同的arrangeType选择的时候，如何进行不同方向上的固定个数选择
	   */
	void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType, int Sum, int Num){

		// Num must not be 0, since the row count divides by it.
		if (Ist.Count > 0) {
			
			switch(arrangeType){
				
			// The loop runs once per column, ceil(Count / Num) times. Each pass places the
			// column's first item ObjdistanceX right of the previous column's first item, then
			// chains every later item upward by ObjdistanceY; later passes overwrite the items of
			// later columns.
			case ArrangeType.MoreRowFixedNumVertical:
				
				//放置物体:先对单独的操作进行放置
				
				for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1 ); i++) {
					
					if (i * Num != 0) {
						//横向距离
						Ist [i * Num].transform.position = Ist [i * Num - Num].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
						
					}
					//纵向距离
					for (int j = 1 + i * Num; j < Ist.Count; j++) {
						
						Ist [j].transform.position = Ist [j - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
						
						
					}
					
					
					
					
				} 
				
				
				break;
				
			// Same scheme with the axes swapped. With 5 items, Num 2 and spacings X and Y, the
			// final positions are (0,0), (X,0), (0,Y), (X,Y), (0,2Y) relative to item 0, because
			// pass i = 1 rewrites items 2 to 4 and pass i = 2 rewrites item 4.
			case ArrangeType.MoreRowFixedNumHorizontal:
				
				//放置物体:对单独的操作进行放置
				
				for (int i = 0; i < (Ist.Count % Num == 0 ? Ist.Count / Num : Ist.Count / Num + 1 ); i++) {
					
					if (i * Num != 0) {
					//纵向距离
						Ist [i *  Num].transform.position = Ist[i * Num - Num].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
						
					}
					//横向距离
					for (int j = 1 + i * Num; j < Ist.Count; j++) {
						
						Ist [j].transform.position = Ist [j - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
						
						
					}
					
					
				

				} 

				break;

			default : break;
			}
			
			
		} else {
			
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
		
	}
	
	/** 物体排列3.0：一行（或一列）任意个数的物体按固定间隔排列；
	  * 
	  * Ist ： 需要进行排列的GameObject集合
	  * 
	  * ObjdistanceX：横向排列时两物体之间的间距
	  * 
	  * ObjdistanceY：纵向排列时两物体之间的间距
	  * 
	  * arrangeType：以不同的arrangeType来进行不同的排列轴向（一行横向排列）（一列纵向排列）
	   */
	void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType){
		
		// Only the two one-row types are handled, and other types fall to the empty default. Each
		// item is placed one spacing past the item before it, so item 0 is the fixed start and the
		// result does not depend on where the other items began.
		if (Ist.Count > 0) {
			
			switch(arrangeType){
				
			case ArrangeType.OneRowRandomNumVertical:
				//放置物体:先对单独的操作进行放置
				
				for (int i = 1; i < Ist.Count; i++) {
					
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
					
				} 
				
				
				break;
				
			case ArrangeType.OneRowRandomNumHorizontal:
				//放置物体:对单独的操作进行放置
				
				
				for (int i = 1; i < Ist.Count; i++) {
					
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
					
					
				}
				
				break;
				
			default : break;
			}
			
			
		} else {
			
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
		
	}
	
	/** 物体排列4.0：从中心点为中线（IsTween可进行tween移动）向两端排列
	 * 
	 * Ist ： 需要进行排列的GameObject集合
	 * 
	 * Objdistance：在当前排列轴向，进行排列的两物体之间的间距
	 * 
	 * IsTween：是否是使用tween进行物体位置的移动
	 * 
	 * arrangeType：以不同的arrangeType来进行两对物体横向（中心横向排列两端对称）与纵向（中心纵向排列两端对称）不同的排列方式
	  */
	void CentreArrangeTarget(List<GameObject> Ist,float Objdistance, bool IsTween ,ArrangeType arrangeType){
		
		// Moves items out from wherever they currently stand, so it gives a centred spread only
		// when they start at the same point. Without tween, it writes world x and y values into
		// localPosition.
		if (Ist.Count > 0) {
			
			switch (arrangeType) {
				
			case ArrangeType.CentreArrangeHorizontal:
				
				// A single item is already centred, and this return skips the rest of the method.
				if(Ist.Count == 1){
					return;
				}
				
				// Even count: the middle pair moves half a spacing out each way, and each step
				// outward adds one full spacing. With 4 items and spacing 2, the x offsets are -3,
				// -1, +1 and +3.
				if (Ist.Count % 2 == 0) {//排列物体当数量为偶数的时候
					
					float Distance = Objdistance / 2;//每排列都将加之于Distance
					
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						
						if (i == Ist.Count / 2 - 1) {//第一个物体的生成位置纠正
							if(IsTween){
								iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("x", Ist[Ist.Count/2-1].transform.position.x - Distance, "time", 1f, "easeType", iTween.EaseType.linear));
							}else{
								Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x - Distance, Ist [Ist.Count / 2 - 1].transform.position.y, Ist [Ist.Count / 2 - 1].transform.position.z);
							}
							Distance += Objdistance;
						} else {
							if(IsTween){
								iTween.MoveTo(Ist[i],iTween.Hash("x", Ist[i].transform.position.x - Distance, "easeType", iTween.EaseType.linear, "time", 1f));
							}else{
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - Distance, Ist [i].transform.position.y, Ist [i].transform.position.z);
							}
							Distance += Objdistance;
						}
						
					}
					
					float Distance2 = Objdistance / 2;//每排列都将加之于Distance2
					
					for (int i = Ist.Count / 2; i < Ist.Count; i++) {
						
						if (i == Ist.Count / 2) {//第一个物体的生成位置纠正
							if(IsTween){
								iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("x", Ist[Ist.Count/2].transform.position.x + Distance2, "easeType", iTween.EaseType.linear, "time", 1f));
							}else{
								Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x + Distance2, Ist [Ist.Count / 2].transform.position.y, Ist [Ist.Count / 2].transform.position.z);
							}							
							Distance2 += Objdistance;
						} else {
							if(IsTween){
								iTween.MoveTo(Ist[i],iTween.Hash("x", Ist[i].transform.position.x + Distance2, "easeType", iTween.EaseType.linear, "time", 1f));
							}else{
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + Distance2, Ist [i].transform.position.y, Ist [i].transform.position.z);
							}	
							Distance2 += Objdistance;
						}
						
					}
				} else {//排列物体当数量为奇数的时候
					// Odd count: the middle item, index Count / 2, is not moved, and the others go
					// out one spacing per step. Without tween they move from their own x; with
					// tween the target x is measured from this manager's own transform.
					float a = Objdistance;
					
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						
						if(IsTween){
							iTween.MoveTo(Ist[i],iTween.Hash("x", transform.position.x - a, "easeType", iTween.EaseType.linear, "time", 1f));
						}else{
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - a, Ist [i].transform.position.y, Ist [i].transform.position.z);
						}
						a += Objdistance;
					}
					
					float b = Objdistance;
					
					for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++) {
						
						if(IsTween){
							iTween.MoveTo(Ist[i],iTween.Hash("x", transform.position.x + b, "easeType", iTween.EaseType.linear, "time", 1f));
						}else{
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + b, Ist [i].transform.position.y, Ist [i].transform.position.z);
						}
						b += Objdistance;
					}	
					
				}
				
				break;
				
				
			// Vertical twin of the horizontal case, applying the same offsets to y.
			case ArrangeType.CentreArrangeVertical:
				
				if(Ist.Count == 1){
					return;
				}
				
				if (Ist.Count % 2 == 0) {//排列物体当数量为偶数的时候
					
					float Distance = Objdistance / 2;//每排列都将加之于Distance
					
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						
						if (i == Ist.Count / 2 - 1) {//第一个物体的生成位置纠正
							if(IsTween){
								iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("y", Ist[Ist.Count/2-1].transform.position.y - Distance, "time", 1f, "easeType", iTween.EaseType.linear));
							}else{
								Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x, Ist [Ist.Count / 2 - 1].transform.position.y - Distance, Ist [Ist.Count / 2 - 1].transform.position.z);
							}
							Distance += Objdistance;
						} else {
							if(IsTween){
								iTween.MoveTo(Ist[i],iTween.Hash("y", Ist[i].transform.position.y - Distance, "easeType", iTween.EaseType.linear, "time", 1f));
							}else{
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - Distance, Ist [i].transform.position.z);
							}
							Distance += Objdistance;
						}
						
					}
					
					float Distance2 = Objdistance / 2;//每排列都将加之于Distance2
					
					for (int i = Ist.Count / 2; i < Ist.Count; i++) {
						
						if (i == Ist.Count / 2) {//第一个物体的生成位置纠正
							
							if(IsTween){
								iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("y", Ist[Ist.Count/2].transform.position.y + Distance2, "easeType", iTween.EaseType.linear, "time", 1f));
							}else{
								Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x, Ist [Ist.Count / 2].transform.position.y + Distance2, Ist [Ist.Count / 2].transform.position.z);
							}
							Distance2 += Objdistance;
						} else {
							
							if(IsTween){
								iTween.MoveTo(Ist[i],iTween.Hash("y", Ist[i].transform.position.y + Distance2, "easeType", iTween.EaseType.linear, "time", 1f));
							}else{
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + Distance2, Ist [i].transform.position.z);
							}
							Distance2 += Objdistance;
						}
						
					}
				} else {//排列物体当数量为奇数的时候
					float a = Objdistance;
					
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						
						if(IsTween){
							iTween.MoveTo(Ist[i],iTween.Hash("y", transform.position.y - a, "easeType", iTween.EaseType.linear, "time", 1f));
						}else{
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - a, Ist [i].transform.position.z);
						}
						a += Objdistance;
					}
					
					float b = Objdistance;
					
					for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++) {
						
						if(IsTween){
							iTween.MoveTo(Ist[i],iTween.Hash("y", transform.position.y + b, "easeType", iTween.EaseType.linear, "time", 1f));
						}else{
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + b, Ist [i].transform.position.z);
						}
						b += Objdistance;
					}
					
				}
				
				break;
				
			default : break;
			}
			
			
			
			
			
		} else {
			
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
		
	}

	/// <summary>
	/// Rebuilds the current round from its stored numbers; ignored while a choice is animating.
	/// </summary>
	void RedoCurrentTest(){
		if (m_duringAnimation)
				return;
		
		ChangeiOSConfirmButton (false);

		// Cleared here because Finish reads this flag, and a redo must not carry over a correct
		// result from the abandoned attempt.
		m_currentTestIsCorrect = false;
		
		NewTest ();
		}
	/// <summary>
	/// ipad作品使用的鼠标操作交互
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	void iOSMouseActions(GameObject sender, string eventString){
		switch(eventString)
		{	
		case "enter":
				break;
			
		case "exit":
			
			// Leaving the pressed button clears the pending press and its highlight, so releasing
			// somewhere else makes no choice.
			if(sender != p_iOSConfirmButton){
				if(m_buttonName.transform.parent.name == "SelectButtonGroup"){
					if(m_IsClickButton == m_buttonName){
						m_IsClickButton = null;
						m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
						}
				}
				}
			break;
			
		// A press only marks and highlights a select button, and the choice waits for the release.
		case "down":
			if(sender == p_iOSConfirmButton){
				//不是按钮的行为进行判断
				}else{
					if(m_buttonName.transform.parent.name == "SelectButtonGroup"){
						
					m_IsClickButton = m_buttonName ;
					m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
					
			}
			}
					
			
			break;
			
		case "up":
			
			if(sender != p_iOSConfirmButton){
				if(m_buttonName.transform.parent.name == "SelectButtonGroup"){
					// Tablet and desktop run the same choice steps here, but the tablet path acts
					// on release only while a press is still pending.
					if(m_IsClickButton){
						m_IsClickButton = null;
						
						// Set before anything else so that all further mouse input is ignored
						// until NewTest clears it.
						m_duringAnimation = true;
						
						m_buttonIndex = int.Parse (m_buttonName.name);
						
						TurnUnnecessaryTarget();// 选中转回，其他的左右转回
						
						// MoveText reads m_SelectText and m_SelectTextSign, which
						// ProduceSelectText creates, so both are scheduled after the 0.5 s the
						// other buttons take to turn away.
						Invoke ("ProduceSelectText", 0.5f);
						
						Invoke ("MoveText", 0.5f);
						
						
					}
				}
			}
			
			break;
		}

	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Checked before the base handler runs, so during a choice not even the base class
		// receives the event.
		if (m_duringAnimation)
						return;

				base.MouseActions (sender, eventString);
				
				if (p_blocked)
						return;
			
			// The redo button reacts on press; status bar children are then filtered out so that
			// they never become m_buttonName.
			if(sender == p_redo && eventString =="down"){
			RedoCurrentTest();
			}
			
			if(sender.transform.parent == p_statusBar.transform)
				return;
			
			if(sender != p_iOSConfirmButton){
				m_buttonName = sender;
			}


		// ResourceManager.Instance.isTablet chooses the press-then-release flow; otherwise hover
		// shows the Enter highlight and a press chooses at once.
		if(ResourceManager.Instance.isTablet){
				iOSMouseActions(sender,eventString);
				}else{
				switch (eventString) {


	    	case "enter":
		   		if(m_buttonName.transform.parent.name == "SelectButtonGroup"){
		   			m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
		   		}
				break;
			
			
		case "exit":
			if(m_buttonName.transform.parent.name == "SelectButtonGroup"){
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (false);
			}
			break;

				case "down":
					if(m_buttonName.transform.parent.name == "SelectButtonGroup"){
				
						// The same choice sequence as the tablet release branch, starting on the
						// press itself.
						m_duringAnimation = true;

						m_buttonIndex = int.Parse (m_buttonName.name); // 选中转回，其他的左右转回

						TurnUnnecessaryTarget();
	
						Invoke ("ProduceSelectText", 0.5f);

						Invoke ("MoveText", 0.5f);
			
						}
						break;

		}

	}
		
	}

	/// <summary>
	///按钮组选中的隐藏其他物体的操作
	/// </summary>
	void TurnUnnecessaryTarget(){
		// Every button except the chosen one is sent through a 90-degree x turn that ends in
		// AnginTurnUnnecessary. The chosen one switches to its Enter look and fades its label to
		// 40% alpha over 1 second.
		for(int i = 0; i< m_SelectButtonIst.Count;i++){
			if(m_SelectButtonIst[i] != m_buttonName){
				iTween.RotateAdd(m_SelectButtonIst[i],iTween.Hash("x",-90,"time",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","AnginTurnUnnecessary","oncompleteparams",m_SelectButtonIst[i],"oncompletetarget",gameObject));
			}else{
				m_buttonName.transform.Find ("Idle").gameObject.SetActive (false);
				m_buttonName.transform.Find ("Enter").gameObject.SetActive (true);
				//产生文字和符号之间的agular值的tween效果
				iTween.ColorTo(m_buttonName.transform.Find("Text").gameObject,iTween.Hash("a",0.4f,"time",1,"easetype",iTween.EaseType.linear));
			}
		}
	}

	/// <summary>
	/// 物体翻转的第二应变响应方法--选中的物体翻转动画最终状态的各种情况
	/// </summary>
	/// <param name="obj">Object.</param>
	void AnginTurnUnnecessary(GameObject obj){

		// Called at the half-way point of the flip, when the button is edge-on. It swaps the Idle
		// look and label for the End look, then turns the button 90 degrees back.
		obj.transform.Find ("Idle").gameObject.SetActive (false);
		obj.transform.Find ("Text").gameObject.SetActive (false);
		
		obj.transform.Find ("End").gameObject.SetActive (true);
		
		iTween.RotateAdd(obj,iTween.Hash("x",90,"time",0.5f,"easetype",iTween.EaseType.linear,"oncomplete",string.Empty,"oncompletetarget",gameObject));
		
		}

	/// <summary>
	/// 按钮组选中后的数字显示
	/// </summary>
	void ProduceSelectText(){

		// Builds a second copy of the chosen value at the chosen button. It uses the same form and
		// offsets as the target so the two copies line up later, with m_CurrentTextSize from
		// InitRightText.
		if (m_LevelTypes [m_currentTest] == 0) {

			string RandomNumberToString = SelectTargetConvert(m_SelectTexts [m_currentTest] [m_buttonIndex],false);
			Vector3 InitTextPos = new Vector3 (m_buttonName.transform.position.x + m_ChineseTextInterval* (m_CurrentTextSize / 100f) * RandomNumberToString.Length/2, m_buttonName.transform.position.y, 0);
			Vector3 InitTextSignPos = new Vector3 (m_buttonName.transform.position.x - m_ChineseTextInterval * (m_CurrentTextSize / 100f) * 3/2, m_buttonName.transform.position.y, 0);

			InitTargetText (ref m_SelectText, InitTextPos, RandomNumberToString, m_TargetInitialColor);		
			InitTargetText (ref m_SelectTextSign, InitTextSignPos, "百分之", m_TargetInitialColor);
			
			m_SelectText.GetComponent <TextMesh>().fontSize = m_CurrentTextSize;
			m_SelectTextSign.GetComponent <TextMesh>().fontSize = m_CurrentTextSize;

			// The text prefab must carry a SetSortingOrder component; the copy gets 7 here and 20
			// in JudgeResult.
			m_SelectText.GetComponent <SetSortingOrder>().sortingOrder = 7;
			m_SelectTextSign.GetComponent <SetSortingOrder>().sortingOrder = 7;

		}else if(m_LevelTypes [m_currentTest] == 1){

		
			string RandomNumberToString = m_SelectTexts [m_currentTest] [m_buttonIndex].ToString();
			Vector3 InitTextPos = new Vector3 (m_buttonName.transform.position.x - m_PercentSignInterval * ( m_CurrentTextSize / 100f)/2, m_buttonName.transform.position.y, 0);
			Vector3 InitTextSignPos = new Vector3 (InitTextPos.x + ((RandomNumberToString.Length)/2f) * m_FigureTextInterval * (m_CurrentTextSize / 100f) + m_PercentSignInterval * (m_CurrentTextSize / 100f)/2 , m_buttonName.transform.position.y, 0);
				
			InitTargetText (ref m_SelectText, InitTextPos, RandomNumberToString, m_TargetInitialColor);
			InitTargetText (ref m_SelectTextSign, InitTextSignPos, "%", m_TargetInitialColor);
			
			m_SelectText.GetComponent <TextMesh>().fontSize = m_CurrentTextSize;
			m_SelectTextSign.GetComponent <TextMesh>().fontSize = m_CurrentTextSize;
			
			m_SelectText.GetComponent <SetSortingOrder>().sortingOrder = 7;
			m_SelectTextSign.GetComponent <SetSortingOrder>().sortingOrder = 7;
			
		}
		

	}

	/// <summary>
	/// 选中文字之后的处理
	/// </summary>
	void MoveText(){

		// fontSize / 100 is 0.5 for Chinese rounds and 0.8 for digit rounds, and places the copy
		// that far below the target.
		float FontSize = m_SelectText.GetComponent<TextMesh>().fontSize / 100f;

		// Both parts travel for 1 second after a 0.5 s delay while growing from zero scale. Only
		// the sign's scale tween has an oncomplete, and it starts JudgeResult.
		iTween.MoveTo(m_SelectText,iTween.Hash("position",new Vector3(m_InitialText.transform.position.x,m_InitialText.transform.position.y-FontSize,0),"time",1,"delay",0.5f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(m_SelectTextSign,iTween.Hash("position",new Vector3(m_InitialTextSign.transform.position.x,m_InitialTextSign.transform.position.y-FontSize,0),"time",1,"delay",0.5f,"easetype",iTween.EaseType.linear));
		iTween.ScaleFrom(m_SelectText,iTween.Hash("scale",Vector3.zero,"time",1,"delay",0.5f,"easetype",iTween.EaseType.linear));
		iTween.ScaleFrom(m_SelectTextSign,iTween.Hash("scale",Vector3.zero,"time",1,"delay",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","JudgeResult","oncompletetarget",gameObject));

		
	}

	/// <summary>
	/// 判断每轮测试是否正确
	/// </summary>
	void  JudgeResult(){

		// Compares values rather than indices, so a button whose value repeats the correct value
		// also counts as correct.
		bool value = m_SelectTexts [m_currentTest] [m_buttonIndex] == m_SelectTexts [m_currentTest] [m_RightIndex [m_currentTest]] ? true : false;

		m_SelectText.GetComponent<Renderer> ().sortingOrder = 20;
		m_SelectTextSign.GetComponent<Renderer> ().sortingOrder = 20;

		if (value) {
						
			m_currentTestIsCorrect = true;

			// Correct path: after 1 s the number slides onto the target, then MoveResultSign moves
			// the sign, MoveSignEnd shows the star, and HideTargetPanelStar fades it out and calls
			// InvokeFinish.
			iTween.MoveTo(m_SelectText,iTween.Hash("position",new Vector3(m_InitialText.transform.position.x,m_InitialText.transform.position.y,0),"time",0.5f,"delay",1f,"easetype",iTween.EaseType.linear,"oncomplete","MoveResultSign","oncompletetarget",gameObject));
			

		} else {

				m_currentTestIsCorrect = false;

				// Wrong path: both parts turn the error colour and drop to half a font height
				// above the ground centre with easeInBack; the sign's oncomplete goes straight to
				// InvokeFinish.
				m_SelectText.GetComponent <TextMesh>().color = m_TargetErrorColor;
				m_SelectTextSign.GetComponent <TextMesh>().color = m_TargetErrorColor;

				float FontSize = m_SelectText.GetComponent<TextMesh>().fontSize / 100f;



				iTween.MoveTo(m_SelectText,iTween.Hash("y",m_Ground.transform.position.y + FontSize/2,"time",1,"delay",0.5f,"easetype",iTween.EaseType.easeInBack));
				iTween.MoveTo(m_SelectTextSign,iTween.Hash("y",m_Ground.transform.position.y + FontSize/2,"time",1,"delay",0.5f,"easetype",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",gameObject));

			}
	}

	/// <summary>
	/// 验证正确后，让结果符号与目标符号进行对齐操作的接续
	/// </summary>
	void MoveResultSign(){

		 // The copy now covers the target number, so the original is hidden and the copy takes the
		 // correct colour.
		 m_InitialText .SetActive(false);

		m_SelectText.GetComponent <TextMesh>().color = m_TargetRightColor;

		iTween.MoveTo(m_SelectTextSign,iTween.Hash("position",new Vector3(m_InitialTextSign.transform.position.x,m_InitialTextSign.transform.position.y,0),"time",0.5f,"delay",1f,"easetype",iTween.EaseType.linear,"oncomplete","MoveSignEnd","oncompletetarget",gameObject));


			}

	/// <summary>
	/// 目标出现climax时刻----启动m_TargetPanelStar.SetActive (true);时对应的设置方法
	/// </summary>
	void MoveSignEnd(){

		m_SelectTextSign.GetComponent <TextMesh>().color = m_TargetRightColor;
		m_InitialTextSign.SetActive (false);

		m_TargetPanelStar.SetActive (true);

		// The star grows from zero with easeOutBack over 0.2 s after a 0.5 s delay, before
		// HideTargetPanelStar fades it.
		iTween.ScaleFrom(m_TargetPanelStar,iTween.Hash("scale",Vector3.zero,"time",0.2f,"delay",0.5f,"easetype",iTween.EaseType.easeOutBack,"oncomplete","HideTargetPanelStar","oncompletetarget",gameObject));
		
		}

	/// <summary>
	/// 最后目标实现后star从小变大可见，最终隐藏
	/// </summary>
	void HideTargetPanelStar(){
		// The fade ends in InvokeFinish, so both result paths reach Finish through the same 0.5 s
		// Invoke.
		iTween.ColorTo(m_TargetPanelStar,iTween.Hash("a",0,"time",1,"easetype",iTween.EaseType.linear,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
		
		}
	/// <summary>
	/// 确认对错后的第一个访问方法
	/// </summary>
	void InvokeFinish(){
		Invoke ("Finish",0.5f);
	}

	/// <summary>
	/// 第二阶段总调度方法
	/// </summary>
	void Finish(){

		
		p_player.SetActive (true);
	
		// The round counter goes up only after a correct answer. For example, the first correct
		// round gives progress 1 / 7, about 0.143, and the seventh gives 1.
		if (m_currentTestIsCorrect) {
			
			m_currentTest++;
			
			float progress = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			
			UpdateStatusBarOnSuccess(progress);
			
			
		} else {
			
			// The failure path calls the same player update as a correct answer, then shows the
			// base class beacon at a point set by FailedEffect.
			UpdatePlayerOnSuccess();
			
			p_beaconMiddle.SetActive(true);
			
			FailedEffect();
			
			UpdateStatusBarOnFailure();
		}
			
	}
	/// <summary>
	/// 确认错误后的第二阶段的二次判断方法
	/// </summary>
	void FailedEffect(){
		// m_currentTest was not increased on failure, so this reads the failed round's type. Type
		// 0 puts the beacon 0.75 (at size 50) left of the prefix text, type 1 at the target
		// number, both at y = 0.
		if (m_LevelTypes [m_currentTest] == 0) {
			p_beaconMiddle.transform.position = new Vector3 (m_InitialTextSign.transform.position.x - m_ChineseTextInterval * (m_CurrentTextSize / 100f) * 3 / 2, 0, 0);

		} else if (m_LevelTypes [m_currentTest] == 1) {
			
			p_beaconMiddle.transform.position = new Vector3 (m_InitialText.transform.position.x, 0, 0);
		}
		
		}
	
	/// <summary>
	/// 清理所有的GameObject物体
	/// </summary>
	void ClearALLTarget(){
		// Platforms, buttons and texts are children of the three groups, so destroying the groups
		// removes them too. The lists are cleared because the builders append to them and
		// ArrangeTarget chains from index 0, so otherwise the destroyed objects would stay at the
		// front.
		if(m_TargetPanel != null){
		
			Destroy(m_TargetPanel);
		
		}
		
		if(m_SelectButtonGroup != null){
			
			Destroy(m_SelectButtonGroup);
			
		}
		
		if(m_PlatformGroup != null){
			
			Destroy(m_PlatformGroup);
			
		}
		
		if(m_TextGroup != null){
			
			Destroy(m_TextGroup);
			
		}
		
		m_PlatformIst.Clear();
		
		m_SelectButtonIst.Clear();
		
		
	}
	/// <summary>
	/// 进入下一轮：在此轮进行初始化
	/// </summary>
    protected override void NewTest()
    {
		// Resets the per-round input state before BuildSectionUI builds the round that
		// m_currentTest now points at; because m_duringAnimation is cleared here, input resumes
		// only after the rebuild.
		ClearALLTarget ();
		m_duringAnimation = false;
		m_IsClickButton = null;
		m_CurrentTextSize = 0;  
		BuildSectionUI (); 
    }
}
