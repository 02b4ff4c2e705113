/*
 * Runs a geometry exercise in two levels. At level 0, one shape is shown as a text prefab, and the
 * player picks how many side or angle pieces to use (0 through 10). At level 1, the number of
 * pieces is fixed, and the player picks one of three labelled shapes. Start loads the prefabs,
 * lays out the background and ground, and pre-rolls seven tests of random shape indices plus a
 * side-or-angle type; BuildSectionUI then builds the current test. Mouse events commit the choice,
 * and a chain of iTween callbacks, Invoke calls and coroutines moves the pieces onto the shape's
 * dots and judges the count. Finish reports the result, and NewTest clears the scene and rebuilds
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Per-test state lives in the parallel arrays m_TargetIndex, m_CurrentIndex and m_CurrentType, all
/// indexed by m_currentTest. m_duringAnimation is set when a choice is committed and makes
/// MouseActions ignore all input until NewTest clears it.
/// </summary>
public class SAPPickGeometricShapes2DLIManager : SectionManager {

	//指针点击方形预置体
	private GameObject m_ELASAnglePackagePrefab;
	//当前目标物
	private GameObject m_ELASTargetObjectPackagePrefab;
	//倍数提示框
	private GameObject m_ELASNumberPanelPrefab;
	//取消按钮
	private GameObject m_ELASCancelButtonPrefab;
	//角的按钮
	private GameObject m_ELASAngleButtonPrefab;
	//边的按钮
	private GameObject m_ELASSideButtonPrefab;
	//带文字按钮
	private GameObject m_ELASTargetButtonPrefab;
	//选取板预置体
	private GameObject m_ELASelectTargetPanelPrefab;
	//地面预置体
	private GameObject m_ELASGroundPrefab;
	//Goal预置体
	private GameObject m_ELASFunctionGotPrefab;
	//数字按钮预置体
	private GameObject m_ELASNumberButtonTextPackagePrefab;

	//当前选择目标 instantiate
	private GameObject m_ELASTargetObject;
	//当前选择目标的文本显示 instantiate
	private GameObject m_ELASTargetButton;
	//选取阵列按钮 instantiate
	private GameObject m_SelectTarget;
	//角的小方形 instantiate
	private GameObject m_AngleTarget;
	//取消按钮 instantiate
	private GameObject m_ELASCancelButton;
	//地面 instantiate
	private GameObject m_ELASGround;
	//提示框 instantiate
	private GameObject m_ELASNumberPanel;
	//提示框数字
	private GameObject m_ELASNumberPanelText;
	//按钮板 instantiate
	private GameObject m_ELASelectTargetPanel;
	//Goal instantiate
	private GameObject m_ELASFunctionGot;
	//按钮文本 instantiate
	private GameObject m_TargetText;
	//阵列按钮父级
	private GameObject m_SelectTargetGroup;
	//文本按钮父级
	private GameObject m_TargetButtonGroup;

	//目标的Goal
	private GameObject m_TargetGoalDot;
	//表达Selectbutton的Goal点
	private GameObject m_SelectTargetGoalDot;
	//表达数字按钮的Goal
	private GameObject m_NumberButtonGoalDot;
	//表达目标按钮
	private GameObject m_TargetButtonGoalDot;
	//表达提示框的Goal点
	private GameObject m_PanelGoalDot;
	//表达提示框的Goal点
	private GameObject m_NumberPanelGoalDot;
	//表达错误的Goal点
	private GameObject m_ErrorGoalDot;

	//选取目标阵列
	List<GameObject> m_SelectTargetIst = new List<GameObject>();
	//目标按钮阵列
	List<GameObject> m_TargetButtonIst = new List<GameObject>();
	//全部目标的Dot
	List<GameObject> m_AllTargetDotIst = new List<GameObject>();
	//全部的关闭Dot
	List<GameObject> m_AllCloseDotIst = new List<GameObject>();
	//正确数量的SelectButton
	List<GameObject> m_RightTargetIst = new List<GameObject>();
	//错误数量的SelectButton
	List<GameObject> m_ErrorTargetIst = new List<GameObject>();
	//角阵列
	List <GameObject> m_ELASAngleIst = new List<GameObject>();
	//目标阵列
	List <GameObject> m_ELASTargetObjectIst = new List <GameObject>();
	//数字按钮阵列
	List <GameObject> m_m_ELASNumberButtonTextIst = new List <GameObject> ();
	
	//当前关卡
	private int m_currentLevel;
	//当前小题
	private int m_currentTest;
	//当前大题的结果，是否正确
	private bool m_currentTestIsCorrect;

	//当前按钮名称
	private GameObject m_buttonName;
	//当前点击按钮名称
	private GameObject m_CurrentClickTarget;
	//当前选择按钮
	private int m_buttonNumber;
	//当前选择的按钮
	private int m_CurrentClickTargetNumber;

	//播放动画中
	private bool m_duringAnimation;
	//当前可以点击的按钮
	private GameObject m_IsClickButton;
	
	//本此刷新推值中
	private bool m_IsRefurbish;

	//目标组索引
	private List<int>[] m_TargetIndex;
	//当前TargetIndex
	private int[] m_CurrentIndex;
	//状态Type
	private int[] m_CurrentType;

	//目标个数
	private int m_maxResult = 10;
	//最大操作次数
	private int m_maxTest = 7;

	//当前随机目标
	private int m_TempTargetIndex;
	//当前随机Current
	private int m_TempCurrentIndex;
	//判断是不是符合当前条件
	private int TempTargetNum;

	//提示文本间隔
	private int m_IndexOffset = 3;

	//偏移量
	private float[] m_SideLong = new float[]{3.83f, 3.31f, 2.34f, 2.1f, 1.79f, 1.66f, 1.5f, 1.42f};

	//目标改变
	private Color32 m_TargetChangeColor = new Color32(0x89,0x3e,0x1b,0xff);
	//目标错误
	private Color32 m_TargetErrorColor = new Color32(0xff,0x5a,0x5a,0xff);
	/// <summary>
	/// Only OneRowRandomNumHorizontal/Vertical are handled by ArrangeTarget and only
	/// CentreArrangeHorizontal/Vertical by CentreArrangeTarget; every other value falls to the
	/// default branch and leaves the objects where they are.
	/// </summary>
	private enum ArrangeType{ OneRowRandomNumHorizontal, OneRowRandomNumVertical,CentreArrangeHorizontal,CentreArrangeVertical,MoreRowFixedNumHorizontal,MoreRowFixedNumVertical }


	//最终目标
	private int m_FinalTarget;
	//背景
	private GameObject m_BackGroundPrefab;
	/// <summary>
	/// Not instantiated here: ChangeBackGround looks it up by the scene name "Background" and only
	/// swaps its sprite.
	/// </summary>
	private GameObject m_BackGround;
	/// <summary>
	/// Created only when the background prefab has a "Top" child; it is parented to m_BackGround,
	/// so it survives NewTest, which never destroys it.
	/// </summary>
	private GameObject m_BackGroundTop;
	/// <summary>
	/// The per-test arrays are sized in InitGameVariables, and m_currentTest indexes them, so
	/// m_currentTest must be reset to 0 before BuildSectionUI first runs.
	/// </summary>
	void Start() {
		//生成底层格式；
		BuildCommonUI();
		//当前小题
		m_currentTest = 0;
		// Order matters: InitAllfont and InitBackGround read the prefabs loaded here, and
		// InitGameVariables draws indices from m_ELASTargetObjectIst, which InitBackGround fills.
		LoadAssetBundle ();
		InitAllfont();
		InitBackGround ();
		InitGameVariables ();
		BuildSectionUI ();
	}
	//提示操作
	private void Update(){
		// While a select button is hovered, the number panel is repositioned and relabelled every
		// frame for m_buttonNumber; the exit handler clears m_IsRefurbish to stop this.
		if(m_IsRefurbish && !p_blocked){
			RefurbishNumPanel(m_buttonNumber);
		}
	}
	//刷新提示框位置和数字
	private void RefurbishNumPanel(int Int){
		// The panel floats 0.5 units above the last highlighted button. For example, Int = 3 uses
		// m_SelectTargetIst[2], the button named "3", and shows "3". Int = 0 means the cancel
		// button is hovered, so the panel sits above it instead.
		if(Int > 0){
			m_ELASNumberPanel.transform.position = new Vector3(m_SelectTargetIst[Int - 1].transform.position.x, m_SelectTargetIst[Int - 1].transform.position.y + 0.5f, 0f);
			m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
		}else{
			m_ELASNumberPanel.transform.position = new Vector3(m_ELASCancelButton.transform.position.x, m_ELASCancelButton.transform.position.y + 0.5f, 0f);
			m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
		}
	}
	/// <summary>
	/// Each name must match an asset in p_assetBundle; a missing one leaves its field null and
	/// fails later, at the first Instantiate or Find on it.
	/// </summary>
	protected override void LoadAssetBundle() {
		m_ELASGroundPrefab = p_assetBundle.LoadAsset<GameObject>("ELASGround");
		m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASAnglePackage");
		m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetObjectPackage");
		m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberPanel");
		m_ELASSideButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASSideButton");
		m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetButton");
		m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASCancelButton");
		m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASAngleButton");
		m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ELASFunctionGot");
		m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASelectTargetPanel");
		m_ELASNumberButtonTextPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberButtonTextPackage");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Huang");
	}
	private void InitAllfont(){
		// Fonts are set on the prefab assets, not on instances, so every object later instantiated
		// from them already carries the default Chinese font and its material.
		m_ELASNumberPanelPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_ELASNumberPanelPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		// Every child of the number-text package must have NumberText, TypeText and BGText
		// children, or Find returns null here.
		for (int i = 0; i < m_ELASNumberButtonTextPackagePrefab.transform.childCount; i++) {
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find ("NumberText").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find ("TypeText").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find ("BGText").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find ("NumberText").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find ("TypeText").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find ("BGText").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;

		}
	}

	private void ChangeBackGround(GameObject BG){
		float width = 6f;
		// The scene must already contain an object named "Background" with a SpriteRenderer; only
		// its sprite and sorting order are replaced.
		m_BackGround  = (GameObject.Find("Background"));
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
		// The top overlay is drawn at sortingOrder 90, above the background's 0 and the player's
		// 20.
		if(BG.transform.Find("Top")!= null){
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// The local y of 6 minus the sprite's half-height puts the overlay's top edge at 6;
			// for a half-height of 0.5, its centre sits at 5.5.
			m_BackGroundTop.transform.localPosition = new Vector3(0,width - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y,0);
		}else{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}

	}

	private void InitBackGround(){
		float width = 6f;
		ChangeBackGround (m_BackGroundPrefab);
		// The three lists hold prefab children, not instances, in hierarchy order. The same index
		// picks a shape in m_ELASTargetObjectIst and its text in m_m_ELASNumberButtonTextIst, so
		// both packages must list shapes in matching order.
		for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount ; i++) {
			m_ELASAngleIst.Add (m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
		}
		for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++) {
			m_ELASTargetObjectIst.Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).gameObject);
		}
		for (int i = 0; i < m_ELASNumberButtonTextPackagePrefab.transform.childCount; i++) {
			m_m_ELASNumberButtonTextIst.Add(m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).gameObject);
		}
		m_ELASGround = Instantiate (m_ELASGroundPrefab);
		m_ELASGround.name = "Ground";
		// Placing the centre at -6 plus the sprite's half-height puts the ground's bottom edge at
		// y = -6.
		m_ELASGround.transform.position = new Vector3 (0f, - width + m_ELASGround.GetComponent <SpriteRenderer> ().bounds.extents.y, 0f);
		// The goal-dot container sits at the origin, so the dots' local positions set in
		// InitPritAndAllDot equal their world positions.
		m_ELASFunctionGot = Instantiate (m_ELASFunctionGotPrefab);
		m_ELASFunctionGot.name = "ELASFunctionGot";
		m_ELASFunctionGot.transform.position = Vector3.zero;
	}

	protected override void InitGameVariables() {
		// Pre-rolls every test at once, so a redo replays the same shapes and type; m_currentTest
		// only advances on success.
		m_currentLevel = GameController.Instance.currentLevel;
		m_TargetIndex = new List<int>[m_maxTest];
		m_CurrentIndex = new int[m_maxTest];
		m_CurrentType = new int[m_maxTest];
		bool IsSameNum = false;
		bool IsTrue = false;
		for(int j = 0;j < m_maxTest;j++){
			// Level 0 uses one shape per test, level 1 uses three.
			if(m_currentLevel == 0){
				TempTargetNum = 1;
			}else if (m_currentLevel == 1){
				TempTargetNum = 3;
			}
			m_TargetIndex[j] = new List<int>();
			// Rejection sampling: random indices are drawn until TempTargetNum distinct ones are
			// collected. The package must therefore hold at least that many shapes, or the loop
			// never ends.
			while(m_TargetIndex[j].Count < TempTargetNum){
				m_TempTargetIndex = Random.Range(0,m_ELASTargetObjectIst.Count);
				if(m_TargetIndex[j].Count == 0){
					m_TargetIndex[j].Add(m_TempTargetIndex);
				}else {
					IsSameNum = false;
					for(int t = 0;t<m_TargetIndex[j].Count;t++){
						if(m_TempTargetIndex == m_TargetIndex[j][t]){
							IsSameNum = true;
							break;
						}
					}
					if(IsSameNum == false){
						m_TargetIndex[j].Add(m_TempTargetIndex);
					}
				}
			}
			// m_CurrentIndex[j] is a position within m_TargetIndex[j], not a shape index, and it
			// differs from the previous test's position. For example, if test 0 chose position 2,
			// test 1 redraws until it gets 0 or 1. With a single shape, the entry stays 0.
			if(m_TargetIndex[j].Count > 1){
				IsTrue = true;
				while(IsTrue){
					m_TempCurrentIndex = Random.Range(0,m_TargetIndex[j].Count);
					if(j == 0){
						m_CurrentIndex[j] = m_TempCurrentIndex;
						IsTrue = false;
					}else {
						if(m_CurrentIndex[j - 1] != m_TempCurrentIndex){
							m_CurrentIndex[j] = m_TempCurrentIndex;
							IsTrue = false;
						}
					}
				}
			}
			// Random.Range with int bounds excludes the upper bound, so the type is 0 (side
			// pieces) or 1 (angle pieces).
			m_CurrentType[j] = Random.Range(0,2);
		}
	}
	private void InitPritAndAllDot(){
		// The dots are looked up by name only on the first test and cached; later rebuilds reuse
		// the references, because the goal-dot container is never destroyed.
		if(m_currentTest == 0){
			m_TargetGoalDot = m_ELASFunctionGot.transform.Find ("TargetGoalDot").gameObject;
			m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find ("SelectTargetGoalDot").gameObject;
			m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find ("TargetButtonGoalDot").gameObject;
			m_PanelGoalDot = m_ELASFunctionGot.transform.Find ("PanelGoalDot").gameObject;
			m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find ("NumberPanelGoalDot").gameObject;
			m_ErrorGoalDot = m_ELASFunctionGot.transform.Find ("ErrorGoalDot").gameObject;
		}
		// The positions are reset on every build. The panel dot must be placed before the select
		// dot, and the select dot before the number-panel dot, because each reads the previous
		// one's position.
		m_TargetGoalDot.transform.localPosition = new Vector3(0,2,0);
		m_PanelGoalDot.transform.localPosition = new Vector3(0,-3,0);
		// Since the container is at the origin, this gives (-5, -3); the number-panel dot then
		// lands at (-5, -2.7).
		m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5,m_PanelGoalDot.transform.position.y,0);
		m_TargetButtonGoalDot.transform.localPosition = new Vector3(0,2,0);
		m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x,m_SelectTargetGoalDot.transform.position.y + 0.3f,0);
		m_ErrorGoalDot.transform.localPosition = Vector3.zero;
	}

	//导演
	protected override void BuildSectionUI() {
		//设定主角
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		// The player stays hidden until Finish activates it; it is scaled to 0.8 and placed at x =
		// -8 with its half-height above the ground's centre line.
		p_player.gameObject.SetActive(false);
		p_player.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		// Uses the renderer's bounds, so this depends on the scale set just above.
		p_player.transform.position = new Vector3 (-8f,m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 20;
		//相关的DotIst
		InitPritAndAllDot ();
		//SelectTargetGroup
		InitGroup ();
		//标签板
		InitSelectTargetPanel ();
		// At level 0, the shape is known, and the player picks a count. The shape object is hidden
		// and only its text is shown; its side or angle dots are read now, and 10 selectable
		// buttons plus cancel are built.
		if (m_currentLevel == 0) {
			InitTarget(m_TargetIndex[m_currentTest][0]);
			m_ELASTargetObject.SetActive(false);
			InitButtonText(m_TargetIndex[m_currentTest][0]);
			ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);
			// IsSelect true attaches OnMouseAction to every button, so hover and click events
			// reach MouseActions.
			InitSelectTarget (10,m_SelectTargetGoalDot,true);
			InitNumberPanel();
			m_ELASNumberPanel.SetActive(false);
		}else if (m_currentLevel == 1) {
			// At level 1, three labelled shape buttons are offered, and the count is fixed.
			InitTargetButton ();
			// The number of pieces is the chosen shape's index plus 3, which is the same value
			// InitTargetButton writes into that shape's button name.
			InitSelectTarget (m_TargetIndex [m_currentTest] [m_CurrentIndex [m_currentTest]] + 3, m_SelectTargetGoalDot,false);
		}
	}

	//-----------------------初始化----------------------------
	//建立选择按钮层和目标按钮成
	private void InitGroup(){
		//创建组赋值给selectButtonGroup
		m_SelectTargetGroup = new GameObject ("SelectButtonGroup");
		//赋值坐标
		m_SelectTargetGroup.transform.position = Vector3.zero;
		// MouseActions tells buttons apart by the names of these two parents, so renaming either
		// group breaks input handling.
		m_TargetButtonGroup = new GameObject ("TargetButtonGroup");
		m_TargetButtonGroup.transform.position = Vector3.zero;
	}
	//当前操作目标
	private void InitTarget(int Index){
		//当前指针管卡目标
		m_ELASTargetObject = Instantiate(m_ELASTargetObjectIst[Index]);
		// HideBtn later finds this object through the path "Target/CurrentTarget", so the name
		// must stay as is.
		m_ELASTargetObject.name = "CurrentTarget";
		m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
	}
	//遍历目标下的点
	private void ErgodicTargetDot(GameObject InitTarget,int StateType){
		// Both lists are rebuilt from the shape's SideDot or AngleDot subtree; any type other than
		// 0 or 1 leaves them empty.
		m_AllTargetDotIst.Clear();
		m_AllCloseDotIst.Clear();
		// Hierarchy order is significant: piece i is later sent to TargetDot i and then to
		// CloseDot i, so both dot groups must be ordered to match.
		if(StateType == 0){
			for(int i = 0; i < InitTarget.transform.Find ("SideDot/TargetDot").childCount; i++){
				m_AllTargetDotIst.Add(InitTarget.transform.Find ("SideDot/TargetDot").GetChild(i).gameObject);
			}
			for(int i = 0; i < InitTarget.transform.Find ("SideDot/CloseDot").childCount;i++){
				m_AllCloseDotIst.Add(InitTarget.transform.Find ("SideDot/CloseDot").GetChild(i).gameObject);
			}
		}else if (StateType == 1){
			for(int i = 0; i < InitTarget.transform.Find ("AngleDot/TargetDot").childCount; i++){
				m_AllTargetDotIst.Add(InitTarget.transform.Find ("AngleDot/TargetDot").GetChild(i).gameObject);
			}
			for(int i = 0; i < InitTarget.transform.Find ("AngleDot/CloseDot").childCount;i++){
				m_AllCloseDotIst.Add(InitTarget.transform.Find ("AngleDot/CloseDot").GetChild(i).gameObject);
			}
		}
	}
	//创建一个按钮板
	private void InitSelectTargetPanel(){
		// A single instance is created per test; HideSelectTargetPanelAndMoveTarget or the
		// zero-count path fades it out with iTween.
		m_ELASelectTargetPanel = Instantiate(m_ELASelectTargetPanelPrefab);
		m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
		m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
	}
	//创建cancelbutton 并调用arrangeTarget造出选择按钮阵列 m_SelectTargetGroup层坐标只会是（0，0，0）默认作为父级
	private void InitSelectTarget(int TargetNum, GameObject Pos, bool IsSelect){
		//创建一个取消按钮，命名为0 ，赋值给m_SelectTargetGroup父级，添加控件onmouseaciton
		m_ELASCancelButton = Instantiate (m_ELASCancelButtonPrefab);
		// The name "0" is parsed by int.Parse in the mouse handlers, so hovering or clicking
		// cancel means choosing zero pieces.
		m_ELASCancelButton.name = "0";
		m_ELASCancelButton.transform.parent = m_SelectTargetGroup.transform;
		m_ELASCancelButton.transform.localPosition = Pos.transform.position;
		m_ELASCancelButton.AddComponent<OnMouseAction>();
		//生成各种按钮，并赋值给m_SelectTargetGroup父级，添加控件onmouseaciton
		for(int i=0;i<TargetNum;i++){
			// Type 0 builds side-button prefabs, type 1 angle-button prefabs; m_SelectTarget keeps
			// the last one created.
			if(m_CurrentType[m_currentTest] == 0){
				m_SelectTarget = Instantiate(m_ELASSideButtonPrefab);
			}else if(m_CurrentType[m_currentTest] == 1){
				m_SelectTarget = Instantiate(m_ELASAngleButtonPrefab);
			}
			// The names run from "1" to TargetNum, so a button's name is also the count of pieces
			// from the first button up to it, inclusive.
			m_SelectTarget.name = (i+1).ToString ();
			m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
			// The group sits at the origin, so local and world coordinates agree. All buttons
			// start one unit right of the cancel button, and ArrangeTarget then spreads them out.
			m_SelectTarget.transform.localPosition= new Vector3(Pos.transform.position.x + 1f,Pos.transform.position.y,Pos.transform.position.z);
			
			//添加控件
			if (IsSelect == true) {
				// Only selectable buttons receive mouse events.
				m_SelectTarget.AddComponent<OnMouseAction>();
			}else{
				// At level 1, the cancel button is hidden, and every piece is pre-shown in its
				// Enter state, because the count is fixed.
				m_ELASCancelButton.SetActive(false);
				m_SelectTarget.transform.Find("Enter").gameObject.SetActive(true);
				m_SelectTarget.transform.Find("Idle").gameObject.SetActive(false);
			}
			//所有按钮加到m_SelectTargetIst
			m_SelectTargetIst.Add (m_SelectTarget);
		}
		//排布阵列
		ArrangeTarget(m_SelectTargetIst, 1f, 0f, ArrangeType.OneRowRandomNumHorizontal);
		// Angle buttons are raised by half the height of the last button's Idle sprite, so all of
		// them share the same offset.
		if(m_CurrentType[m_currentTest] == 1){
			// For example, an extent of 0.4 lifts every button from y = -3 to y = -2.6.
			float a = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
			for(int i = 0;i < m_SelectTargetIst.Count;i++){
				m_SelectTargetIst[i].transform.position  = new Vector3(m_SelectTargetIst[i].transform.position.x,m_SelectTargetIst[i].transform.position.y + a,0);
			}
		}
	}
	//生成目标角阵列
	private void InitAngle(int Index, int Num, List<GameObject> Parent){
		// Puts one copy of the angle sprite Index under each of the first Num parents' "Target"
		// child, so Parent must hold at least Num items.
		for(int i = 0;i<Num;i++){
			m_AngleTarget = Instantiate(m_ELASAngleIst[Index]);
			m_AngleTarget.name = "AngleTarget";
			m_AngleTarget.transform.parent = Parent[i].transform.Find("Target").transform;
			m_AngleTarget.transform.localPosition = Vector3.zero;
		}
	}
	//触发创建button文本 数字button文本 
	private void InitTargetButton(){
		// A fixed count of three, matching the three shapes rolled per test at level 1.
		for(int i=0;i<3;i++){
			m_ELASTargetButton = Instantiate(m_ELASTargetButtonPrefab);
			// InitTarget and InitButtonText overwrite m_ELASTargetObject and m_TargetText on every
			// pass, so after the loop they refer to the third button's objects.
			InitTarget(m_TargetIndex[m_currentTest][i]);
			m_ELASTargetObject.transform.parent = m_ELASTargetButton.transform.Find("Target");
			m_ELASTargetObject.transform.localPosition = Vector3.zero;
			m_ELASTargetObject.SetActive(false);
			InitButtonText (m_TargetIndex [m_currentTest] [i]);
			m_TargetText.transform.parent = m_ELASTargetButton.transform.Find ("Text");
			m_TargetText.transform.localPosition = Vector3.zero;
			// The name is the shape index plus 3; HideBtn parses it back into
			// m_CurrentClickTargetNumber.
			m_ELASTargetButton.name = (m_TargetIndex[m_currentTest][i] + 3).ToString ();
			m_ELASTargetButton.transform.parent = m_TargetButtonGroup.transform;
			// All three buttons start at (0, 2) and are then spread out by CentreArrangeTarget.
			m_ELASTargetButton.transform.localPosition = m_TargetButtonGoalDot.transform.position;
			m_ELASTargetButton.AddComponent<OnMouseAction> ();
			m_TargetButtonIst.Add(m_ELASTargetButton);
		}
		// Three buttons with a spacing of 5 and no tween: the middle one stays, index 0 moves to x
		// = -5 and index 2 to x = 5.
		CentreArrangeTarget (m_TargetButtonIst, 5f, false, ArrangeType.CentreArrangeHorizontal);
	}
	//生成大文本
	private void InitButtonText(int Index){
		// Uses the same index as InitTarget, so the text matches the shape.
		m_TargetText = Instantiate(m_m_ELASNumberButtonTextIst[Index]);
		m_TargetText.name = "TargetText";
		m_TargetText.transform.position = m_TargetGoalDot.transform.position;
	}
	//创建一个提示框
	private void InitNumberPanel() {
		// Only level 0 creates the panel; at level 1 it stays null, and the select buttons there
		// have no mouse handler that would reach it.
		m_ELASNumberPanel = Instantiate (m_ELASNumberPanelPrefab);
		m_ELASNumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
		m_ELASNumberPanelText = m_ELASNumberPanel.transform.Find ("Text").gameObject;
	}

//阵列
//队=================================列表排布方法=================================
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType){
		// Chains positions: the first item stays, and each later item is placed one step past the
		// previous one along x or y.
		if (Ist.Count > 0) { switch (arrangeType) {
			case ArrangeType.OneRowRandomNumHorizontal: 
				// For example, with a step of 1 and a first item at x = -4, ten items end up at x
				// = -4 through 5.
				for(int i = 1;i<Ist.Count;i++){
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:
				for(int i = 1;i < Ist.Count;i++){
					Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceY *new Vector3(0,1,0);
				}
				break;
			default: 
				break;
			}
		} else {
			// An empty list is only logged, and nothing moves.
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance,bool IsTween, ArrangeType arrangeType){
		// Spreads items symmetrically around their current coordinate, which assumes they all
		// start at the same spot; a single item is left alone.
		if (Ist.Count > 0) { switch (arrangeType) {
			case ArrangeType.CentreArrangeHorizontal: 
				if (Ist.Count == 1) {
					return;
				}
				// Even count: the two middle items move half a step each way, and each further
				// pair moves one more step. For example, four items with a spacing of 5 get
				// offsets of -7.5, -2.5, 2.5 and 7.5.
				if (Ist.Count % 2 == 0) {
					float cacheObjdistance = Objdistance/2f;
					for(int i = Ist.Count/2 - 1;i >= 0;i--){
						if (i == Ist.Count/2 - 1) {
							if(IsTween == true){
								iTween.MoveTo(Ist[Ist.Count/2 - 1],iTween.Hash("x",Ist[Ist.Count/2 - 1].transform.position.x - cacheObjdistance,"time",1f,"easeType", iTween.EaseType.linear));
							}else{
								// Writes a world coordinate into localPosition, which gives the
								// intended result only while the parent group sits at the origin.
								Ist[Ist.Count/2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count/2 - 1].transform.position.x - cacheObjdistance ,Ist[Ist.Count/2 - 1].transform.position.y,Ist[Ist.Count/2 - 1].transform.position.z);
							}
							cacheObjdistance += Objdistance;
							continue;
						}else{
							if(IsTween == true){
								iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x - cacheObjdistance,"easeType", iTween.EaseType.linear,"time",1f));
							}else{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - cacheObjdistance,Ist[i].transform.position.y,Ist[i].transform.position.z);
							}
							cacheObjdistance += Objdistance;
						}
					}
					float cacheObjdistance2 = Objdistance/2f;
					for(int i = Ist.Count/2;i < Ist.Count;i++){
						if(i == Ist.Count/2){
							if(IsTween == true){
								iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("x",Ist[Ist.Count/2].transform.position.x + cacheObjdistance2,"easeType", iTween.EaseType.linear, "time", 1f));
							}else{
								Ist[Ist.Count/2].transform.localPosition = new Vector3(Ist[Ist.Count/2].transform.position.x + cacheObjdistance2,Ist[Ist.Count/2].transform.position.y,Ist[Ist.Count/2].transform.position.z);
							}
							cacheObjdistance2 += Objdistance;
							continue;
						}else{
							if(IsTween == true){
								iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x + cacheObjdistance2,"easeType", iTween.EaseType.linear, "time", 1f));
							}else{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + cacheObjdistance2,Ist[i].transform.position.y,Ist[i].transform.position.z);
							}
							cacheObjdistance2 += Objdistance;
						}
					}
				}else {
					// Odd count: the middle item, at index Count/2, stays put, and the others move
					// by multiples of the spacing, for example -5, 0 and 5 for three items.
					float cacheObjdistance = Objdistance;
					for(int i = Ist.Count/2 - 1;i >= 0;i--){
						if(IsTween == true){
							// In the tween path, the new x is measured from this manager's own
							// transform, not from the item's position.
							iTween.MoveTo(Ist[i],iTween.Hash("x",this.transform.position.x - cacheObjdistance,"easeType", iTween.EaseType.linear, "time", 1f));
						}else{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - cacheObjdistance,Ist[i].transform.position.y,Ist[i].transform.position.z);
						}
						cacheObjdistance += Objdistance;
					}
					float cacheObjdistance2 = Objdistance;
					for(int i = Ist.Count/2 + 1;i < Ist.Count;i++){
						if(IsTween == true){
							iTween.MoveTo(Ist[i],iTween.Hash("x",this.transform.position.x + cacheObjdistance2,"easeType", iTween.EaseType.linear, "time", 1f));
						}else{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + cacheObjdistance2,Ist[i].transform.position.y,Ist[i].transform.position.z);
						}
						cacheObjdistance2 += Objdistance;
					}
				}
				break;
			// Same scheme as the horizontal case, applied to y.
			case ArrangeType.CentreArrangeVertical:
				if (Ist.Count == 1) {
					return;
				}
				if (Ist.Count % 2 == 0) {
					float cacheObjdistance = Objdistance/2f;
					for(int i = Ist.Count/2 - 1;i >= 0;i--){
						if (i == Ist.Count/2 - 1) {
							if(IsTween == true){
								iTween.MoveTo(Ist[Ist.Count/2 - 1],iTween.Hash("y",Ist[Ist.Count/2 - 1].transform.position.y - cacheObjdistance,"time",1f ,"easeType", iTween.EaseType.linear));
							}else{
								Ist[Ist.Count/2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count/2 - 1].transform.position.x,Ist[Ist.Count/2 - 1].transform.position.y - cacheObjdistance ,Ist[Ist.Count/2 - 1].transform.position.z);
							}
							cacheObjdistance += Objdistance;
							continue;
						}else{
							if(IsTween == true){
								iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y - cacheObjdistance,"easeType", iTween.EaseType.linear, "time", 1f));
							}else{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y - cacheObjdistance,Ist[i].transform.position.z);
							}
							cacheObjdistance += Objdistance;
						}
					}
					float cacheObjdistance2 = Objdistance/2f;
					for(int i = Ist.Count/2;i < Ist.Count;i++){
						if(i == Ist.Count/2){
							if(IsTween == true){
								iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("y",Ist[Ist.Count/2].transform.position.y + cacheObjdistance2,"easeType", iTween.EaseType.linear, "time", 1f));
							}else{
								Ist[Ist.Count/2].transform.localPosition = new Vector3(Ist[Ist.Count/2].transform.position.x,Ist[Ist.Count/2].transform.position.y + cacheObjdistance2,Ist[Ist.Count/2].transform.position.z);
							}
							cacheObjdistance2 += Objdistance;
							continue;
						}else{
							if(IsTween == true){
								iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y + cacheObjdistance2,"easeType", iTween.EaseType.linear, "time", 1f));
							}else{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y + cacheObjdistance2,Ist[i].transform.position.z);
							}
							cacheObjdistance2 += Objdistance;
						}
					}
				}else {
					float cacheObjdistance = Objdistance;
					for(int i = Ist.Count/2 - 1;i >= 0;i--){
						if(IsTween == true){
							iTween.MoveTo(Ist[i],iTween.Hash("y",this.transform.position.y - cacheObjdistance,"easeType", iTween.EaseType.linear, "time", 1f));
						}else{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y - cacheObjdistance,Ist[i].transform.position.z);
						}
						cacheObjdistance += Objdistance;
					}
					float cacheObjdistance2 = Objdistance;
					for(int i = Ist.Count/2 + 1;i < Ist.Count;i++){
						if(IsTween == true){
							iTween.MoveTo(Ist[i],iTween.Hash("y",this.transform.position.y + cacheObjdistance2,"easeType", iTween.EaseType.linear, "time", 1f));
						}else{
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y + cacheObjdistance2,Ist[i].transform.position.z);
						}
						cacheObjdistance2 += Objdistance;
					}
				}
				break;
			default: 
				break;
			}
		} else {
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	/// <summary>
	/// Ignored while an animation chain runs. Otherwise the current test is marked wrong and fully
	/// rebuilt with the same pre-rolled data.
	/// </summary>
	private void RedoCurrentTest() {
		if (!m_duringAnimation) {
			ChangeiOSConfirmButton (false);
			m_currentTestIsCorrect = false;
			NewTest ();
		}
	}

	/// <summary>
	/// The tablet path has no hover, so a first touch highlights, and a second action confirms: on
	/// select buttons through the confirm button, on shape buttons through a matching down and up.
	/// </summary>
	private void iOSMouseActions(GameObject sender,string eventString){
		switch (eventString) {
		case "enter":
			// The highlight is reset first, then buttons 1 through the hovered number are lit and
			// the panel is shown. ChangeiOSConfirmButton(true) then makes the confirm step
			// available.
			if(m_buttonName.transform.parent.name == "SelectButtonGroup"){
				//指为当前指针管卡负责推指
				m_buttonNumber = int.Parse(m_buttonName.name);
				//重置控制值
				m_IsRefurbish = false;
				m_ELASNumberPanel.SetActive(false);
				m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
				m_ELASCancelButton.transform.Find("Enter").gameObject.SetActive(false);
				//重置所有控制值
				for(int i = 0;i<m_SelectTargetIst.Count;i++){
					m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				//刷新控制值
				m_IsRefurbish = true;
				m_ELASNumberPanel.SetActive(true);
				m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
				//进行操作
				for(int i = 0;i<m_buttonNumber;i++){
					m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				ChangeiOSConfirmButton(true);
			}
			break;
		case "exit":
			// Leaving a pressed shape button before releasing cancels the press.
			if(sender != p_iOSConfirmButton){
				if(m_buttonName.transform.parent.name == "TargetButtonGroup"){
					if (m_IsClickButton == m_buttonName) {
						m_IsClickButton = null;
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
					}
				}
			}
			break;
		case "down":
			// The confirm button never becomes m_buttonName, so the count committed here is the
			// one from the last touched select button.
			if (sender == p_iOSConfirmButton) {
				// The commit places the panel, starts fading it, shows the shape, fades its text
				// and locks the chosen pieces into their Enter state.
				RefurbishNumPanel(m_buttonNumber);
				m_ELASNumberPanel.SetActive (true);
				//---------------------点击按钮淡出----------------------------
				//提示板
				iTween.ColorTo (m_ELASNumberPanel, iTween.Hash ("a", 0, "time", 0.5f));
				//当前物体
				m_ELASTargetObject.SetActive (true);
				iTween.ColorTo (m_TargetText, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_TargetText, "oncompletetarget", this.gameObject));
				//取消按钮
				m_ELASCancelButton.SetActive (false);
				for (int i = 0; i < m_buttonNumber; i++) {
					m_SelectTargetIst [i].transform.Find ("Enter").gameObject.SetActive (true);
					m_SelectTargetIst [i].transform.Find ("Idle").gameObject.SetActive (false);
				}
				// Blocks further input until NewTest clears the flag.
				m_duringAnimation = true;
				// Unchosen buttons shrink away; with a count of 0, all of them do.
				HideUnnecessaryTarget ();
				// Zero pieces skips the placement chain and goes straight to the dropping-out
				// failure.
				if (m_buttonNumber == 0) {
					iTween.ColorTo (m_ELASelectTargetPanel, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
					ErrorDropOut (m_CurrentType [m_currentTest]);
				} else {
					HideSelectTargetPanelAndMoveTarget ();
				}
				ChangeiOSConfirmButton(false);
			} else {
				// A down on a shape button only arms it; the actual choice happens on up.
				if (m_buttonName.transform.parent.name == "TargetButtonGroup") {
					m_IsClickButton = m_buttonName;
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				}
			}
			break;
		case "up":
			// The up must follow a down on a button and no exit in between. The choice then runs
			// HideBtn after 0.3 s, by method name through Invoke.
			if(sender != p_iOSConfirmButton){
				if (m_buttonName.transform.parent.name == "TargetButtonGroup") {
					if (m_IsClickButton != null) {
						m_IsClickButton = null;
						m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
						m_duringAnimation = true;
						Invoke ("HideBtn", 0.3f);
					}
				}
			}
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Input is dropped entirely while m_duringAnimation is set, before even the base handler runs.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation)
			return;
		//OnMouseActions
		base.MouseActions(sender, eventString);
		// The base handler runs first, so p_blocked is checked after it.
		if (p_blocked) {
			return;
		}
		//重置键
		if (sender == p_redo && eventString == "down") {
			// Redo is checked before the status-bar early return below.
			if (!m_duringAnimation) {
				RedoCurrentTest ();
			}
		}
		//如果触发者是btntop 则 同意执行
		if (sender.transform.parent == p_statusBar.transform) {
			// Status-bar objects are handled only by the base class and the redo check above.
			return;
		}else{
			// The confirm button is excluded so that m_buttonName keeps the last select or shape
			// button.
			if(sender != p_iOSConfirmButton){
				m_buttonName = sender;
			}
		}
		// Tablets take the two-step path; other platforms react directly to hover and click.
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender,eventString);
		}else{
			switch (eventString) {
			case "enter":
				// On hover, the rim is shown on a shape button; exit hides it again.
				if(m_buttonName.transform.parent.name == "TargetButtonGroup"){
					//显示特效
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
				}
				// Hovering a select button previews the count: buttons 1 through N light up, and
				// Update keeps the panel over button N.
				if(m_buttonName.transform.parent.name == "SelectButtonGroup"){
					//指为当前指针管卡负责推指
					m_buttonNumber = int.Parse(m_buttonName.name);
					//刷新控制值
					m_IsRefurbish = true;
					m_ELASNumberPanel.SetActive(true);
					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
					//进行操作
					for(int i = 0;i<m_buttonNumber;i++){
						// The loop includes index 0, so even hovering button "1" lights the first
						// piece; for cancel ("0"), only the cancel button's own Enter is lit.
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					}
				}
				break;
			case "exit":
				// Exit undoes the hover preview on every select button, not only on the one just
				// left.
				if(m_buttonName.transform.parent.name == "TargetButtonGroup"){
					m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
				}
				// Exit parses the name again; m_buttonNumber then holds the count of the button
				// just left.
				if(m_buttonName.transform.parent.name == "SelectButtonGroup"){
					//指为当前指针管卡负责推指
					m_buttonNumber = int.Parse(m_buttonName.name);
					//重置控制值
					m_IsRefurbish = false;
					m_ELASNumberPanel.SetActive(false);
					m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
					//重置所有控制值
					for(int i = 0;i<m_SelectTargetIst.Count;i++){
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
					}
				}
				break;
			case "down":
				//下
				if(m_buttonName.transform.parent.name == "TargetButtonGroup"){
					// Clicking a shape button is final on desktop: input is locked, and HideBtn
					// runs 0.3 s later.
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					m_duringAnimation = true;
					Invoke ("HideBtn", 0.3f);
				}
				// Clicking a select button commits its count, following the same sequence as the
				// tablet confirm path.
				if(m_buttonName.transform.parent.name == "SelectButtonGroup"){
					m_buttonNumber = int.Parse(m_buttonName.name);
					RefurbishNumPanel(m_buttonNumber);
					m_ELASNumberPanel.SetActive(true);
					//--------------------点击按钮淡出----------------------------
					//提示板
					iTween.ColorTo(m_ELASNumberPanel,iTween.Hash("a",0,"time",0.5f));
					//当前物体
					m_ELASTargetObject.SetActive(true);
					// The text fades to alpha 0, and iTween then calls Hide by name to deactivate
					// it.
					iTween.ColorTo(m_TargetText,iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_TargetText, "oncompletetarget", this.gameObject));
					//取消按钮
					m_ELASCancelButton.SetActive(false);
					for(int i = 0;i < m_buttonNumber;i++){
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
					}
					// Set before the branching below, so both the zero and non-zero paths run with
					// input locked.
					m_duringAnimation = true;
					// Scales away buttons from index m_buttonNumber on; the kept ones are indices
					// 0 through N-1.
					HideUnnecessaryTarget();
					// Count 0: the select panel fades out and, with no pieces placed, ErrorDropOut
					// takes its first branch whenever the shape has any close dots.
					if(m_buttonNumber == 0){
						iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f,"oncomplete","Hide","oncompleteparams",m_ELASelectTargetPanel,"oncompletetarget",this.gameObject));
						ErrorDropOut(m_CurrentType[m_currentTest]);
					}else{
						HideSelectTargetPanelAndMoveTarget();
					}
				}
				break;
			default: break;
			}
		}
	}
	private void HideUnnecessaryTarget(){
		// Each shrink ends in Hide, so the unchosen buttons become inactive rather than destroyed;
		// ClearALLTarget destroys them with their group.
		for(int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++) {
			iTween.ScaleTo(m_SelectTargetIst[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f,"easeType",iTween.EaseType.easeInBack,"oncomplete","Hide","oncompleteparams",m_SelectTargetIst[i],"oncompletetarget",this.gameObject));
		}
	}
	private void HideBtn(){
		// Every button other than m_buttonName shrinks away. The chosen one reveals its hidden
		// shape, fades its text and drops its rim.
		for (int j = 0; j < m_TargetButtonIst.Count; j++) {
			if(m_TargetButtonIst[j] != m_buttonName){
				iTween.ScaleTo(m_TargetButtonIst[j],iTween.Hash("scale", Vector3.zero, "time", 0.5f,"easeType",iTween.EaseType.easeInBack,"oncomplete","Hide","oncompleteparams",m_TargetButtonIst[j],"oncompletetarget",this.gameObject));
			}else{
				// From here on, the clicked button's object is used in place of the shape built
				// last.
				m_CurrentClickTarget = m_TargetButtonIst[j];
				m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject.SetActive(true);
				iTween.ColorTo(m_CurrentClickTarget.transform.Find("Text/TargetText").gameObject, iTween.Hash("a", 0, "time", 0.5f,"oncomplete","Hide","oncompleteparams",m_TargetText,"oncompletetarget",this.gameObject));
				// The number is the shape index plus 3, taken from the name written in
				// InitTargetButton.
				m_CurrentClickTargetNumber = int.Parse(m_CurrentClickTarget.name);
				m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);
				// A side button first slides to x = 0 at speed 6 after a 1 s delay; the middle
				// button is already at 0 and continues at once.
				if(m_CurrentClickTarget.transform.position.x != 0f){
					iTween.MoveTo(m_CurrentClickTarget,iTween.Hash("x", 0, "speed", 6,"delay",1,"easeType",iTween.EaseType.linear,"oncomplete","MoveCurrentNumberButton","oncompleteparams",m_CurrentClickTarget,"oncompletetarget",this.gameObject));
				}else{
					MoveCurrentNumberButton(m_CurrentClickTarget);
				}
			}
		}
	}
	//Invoke 目标显示
	private void ShowTarget(){
		// Reactivates the current shape.
		m_ELASTargetObject.SetActive(true);
	}
	//当前对象取消动画
	private void Hide(GameObject I){
		// The callback target for iTween's oncomplete, which passes the faded object as
		// oncompleteparams; the object is deactivated, not destroyed.
		I.SetActive(false);
	}
	private void MoveCurrentNumberButton(GameObject I){
		// Fades the button's Idle child after 0.5 s, then hides it.
		iTween.ColorTo(I.transform.Find("Idle").gameObject, iTween.Hash("a", 0, "time", 0.5f,"delay",0.5f,"oncomplete","Hide","oncompleteparams",I.transform.Find("Idle").gameObject,"oncompletetarget",this.gameObject));
		// The placement chain starts 1 s later, again by method name.
		Invoke("HideSelectTargetPanelAndMoveTarget",1f);
	}
	//@1"即相关判断"
	private void HideSelectTargetPanelAndMoveTarget(){
		//隐藏选择面板
		iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f,"oncomplete","Hide","oncompleteparams",m_ELASelectTargetPanel,"oncompletetarget",this.gameObject));
		//如果是关卡1 就是选择的目标标签
		if (m_currentLevel == 1) {
			//赋值选取的目标
			m_ELASTargetObject = m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject;
			//赋值当前选择的目标dot
			ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);
			//button个数
			m_buttonNumber = m_SelectTargetIst.Count;
		}
		//生成目标下面的目标物
		m_FinalTarget = m_AllTargetDotIst.Count - 3;
		// For example, a shape with 5 target dots gives m_FinalTarget = 2; that value picks the
		// angle sprite and the stretch length m_SideLong[2] = 2.34. The 8-entry table covers dot
		// counts 3 through 10. At level 1, m_buttonNumber was just set to all pre-shown pieces.
		InitAngle (m_FinalTarget,m_buttonNumber,m_SelectTargetIst);
		//筛选操作到的物体和并没有到的物体
		Distinguish_Right_Error_Dot ();
		//移压物体与dot相对重合
		StartCoroutine (MoveToTargetRelativelyTargetDot());
	}

	//筛选
	private void Distinguish_Right_Error_Dot(){
		// The first min(count, dots) pieces are right, and any beyond the dot count are errors.
		// For example, 4 dots and 6 pieces give right = indices 0–3 and error = indices 4 and 5.
		// The lists accumulate until ClearALLTarget empties them.
		if(m_buttonNumber <= m_AllTargetDotIst.Count){
			for (int i = 0; i < m_buttonNumber ; i++) {
				m_RightTargetIst.Add(m_SelectTargetIst[i]);
			}
		}else{
			for(int i = 0; i < m_AllTargetDotIst.Count;i++){
				m_RightTargetIst.Add(m_SelectTargetIst[i]);
			}
			for(int i = m_AllTargetDotIst.Count; i < m_buttonNumber ; i++){
				m_ErrorTargetIst.Add(m_SelectTargetIst[i]);
			}
		}
	}

	//判断阶段
	private IEnumerator MoveToTargetRelativelyTargetDot(){
		// Waits 1 s so the panel fade and the button shrinks can play first.
		yield return new WaitForSeconds(1.0f);
		MoveRightTargetList(m_RightTargetIst,m_AllTargetDotIst,m_CurrentType[m_currentTest]);
	}

	private void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst,int StateType){
		// Piece i moves and rotates onto TargetDot i over 1 s with a delay of 0.5 + 0.1·i s, so
		// the last piece finishes last and alone triggers the next step.
		for(int i = 0;i < Ist.Count;i++){
			// Only the last piece carries the oncomplete callback, chosen by type: side stretch or
			// angle reveal.
			if(i == Ist.Count-1){
				if(StateType == 0){
					iTween.MoveTo(Ist[i],iTween.Hash("position",targetIst[i].transform.position,"time",1,"delay",0.5f + i*0.1f,"easeType",iTween.EaseType.linear,"oncomplete","ShowRelativelyTargetSide", "oncompletetarget", this.gameObject));
				}else if(StateType == 1){
					iTween.MoveTo(Ist[i],iTween.Hash("position",targetIst[i].transform.position,"time",1,"delay",0.5f + i*0.1f,"easeType",iTween.EaseType.linear,"oncomplete","ShowRelativelyTargetAngle", "oncompletetarget", this.gameObject));
				}
			}else{
				iTween.MoveTo(Ist[i],iTween.Hash("position",targetIst[i].transform.position,"time",1,"delay",0.5f + i*0.1f,"easeType",iTween.EaseType.linear));
			}
			// The rotation matches the dot, so each piece is aligned with the shape's side or
			// corner.
			iTween.RotateTo(Ist[i],iTween.Hash("rotation",targetIst[i].transform.eulerAngles,"time",1,"delay",0.5f + i*0.1f,"easeType",iTween.EaseType.linear));
		}
	}
	//判断阶段拉伸 
	private void ShowRelativelyTargetSide(){
		// Each placed side piece's Enter sprite is stretched in y to m_SideLong[m_FinalTarget]
		// over 1 s.
		for(int i = 0;i < m_RightTargetIst.Count;i++){
			if(i == m_RightTargetIst.Count - 1){
				// All pieces share the same timing, so the last one's callback fires when the
				// whole group is done.
				iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1f,"delay",0.5f,"easetype",iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
			}else{
				iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1f,"delay",0.5f,"easetype",iTween.EaseType.linear));
			}
		}
	}
	private void ShowRelativelyTargetAngle(){
		// The green Enter part fades out while the Target child, holding the angle copy from
		// InitAngle, fades in from alpha 0.
		for(int i = 0;i < m_RightTargetIst.Count;i++){
			//将绿色部分渐隐
			iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("a", 0, "time", 1f,"delay",0.5f,"easetype",iTween.EaseType.linear));
			// The Target child must be active before ColorFrom, or the fade-in would not be
			// visible.
			m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
			if(i == m_RightTargetIst.Count - 1){
				iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1f,"delay",0.5f,"easetype",iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
			}else{
				iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 1f,"delay",0.5f,"easetype",iTween.EaseType.linear));
			}
		}
	}
	//使目标物体与当前虚线相对应
	private void MoveToTargetRelativelyCloseDot(){
		// Moves right piece i onto CloseDot i over 0.5 s after 0.5 s, so CloseDot must have at
		// least as many entries as there are right pieces.
		for(int i = 0; i < m_RightTargetIst.Count; i++){
			if(i == m_RightTargetIst.Count - 1){
				// The callback passes the current type to TargetJudge through oncompleteparams.
				iTween.MoveTo(m_RightTargetIst[i],iTween.Hash("position",m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f,"easeType", iTween.EaseType.linear,"oncomplete","TargetJudge","oncompleteparams", m_CurrentType[m_currentTest],"oncompletetarget", this.gameObject));
			}else{
				iTween.MoveTo(m_RightTargetIst[i],iTween.Hash("position",m_AllCloseDotIst[i].transform.position, "time", 0.5f, "delay", 0.5f,"easeType", iTween.EaseType.linear));
			}
			iTween.RotateTo(m_RightTargetIst[i],iTween.Hash("rotation", m_AllCloseDotIst[i].transform.eulerAngles,"time", 0.5f,"delay", 0.5f,"easeType",iTween.EaseType.linear));
		}
	}
	//判断当前结果
	private void TargetJudge(int StateType){
		// Success requires the placed count to equal the close-dot count. Equal counts show the
		// shape's outline, fill it in and fade the pieces out, then ErrorJudge runs 3.5 s later to
		// check for extra pieces.
		if(m_RightTargetIst.Count == m_AllCloseDotIst.Count){
			//使目标显示 由空虚逐渐变为空壳
			m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
			// ColorFrom animates from alpha 0 up to the sprite's current colour, which produces a
			// fade-in.
			iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f));
			//使目标物体壳戳晃动
			m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
			iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject,iTween.Hash("a",0,"time",1.0f,"delay",2,"easeType", iTween.EaseType.linear));
			iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time",0.5f,"delay",1,"oncompete","Hide","oncompleteparams",m_ELASTargetObject.transform.Find("Rim").gameObject,"oncompletetarget",this.gameObject));
			//使按钮点消失
			for(int i=0;i < m_RightTargetIst.Count;i++){
				iTween.ColorTo(m_RightTargetIst[i], iTween.Hash("a", 0,"time",0.5f, "delay", 1,"oncompete","Hide","oncompleteparams",m_RightTargetIst[i], "oncompletetarget", this.gameObject));
			}
			// Invoked by method name; renaming ErrorJudge breaks this.
			Invoke ("ErrorJudge", 3.5f);
		}else if(m_RightTargetIst.Count < m_AllCloseDotIst.Count){
			// Too few pieces: the placed ones flicker (their Enter sprite for sides, their
			// AngleTarget for angles), then ErrorDropOut runs.
			if(StateType == 0){
				StartCoroutine (ErrorFlicker(m_RightTargetIst, "Enter" , 0.25f));
			}else if(StateType == 1){
				StartCoroutine (ErrorFlicker(m_RightTargetIst, "Target/AngleTarget", 0.25f));
			}
		}
	}
	//如果正确
	private void ErrorJudge(){
		// Extra pieces beyond the dot count make the answer wrong even though the shape was
		// filled; only a run with no extras is marked correct.
		if(m_ErrorTargetIst.Count>0){
			StartCoroutine (ErrorFlicker (m_ErrorTargetIst, "Enter", 0.25f));
		}else{
			m_currentTestIsCorrect = true;
			InvokeFinish();
		}
	}
	//闪烁函数 list dot dot 频闪时间
	private IEnumerator ErrorFlicker(List<GameObject> Ist, string Path, float FlickerTime){
		// Total time is 1.5 s plus three times FlickerTime; with 0.25 s, that makes 2.25 s before
		// ErrorDropOut. The sequence goes error colour, change colour, error colour.
		yield return new WaitForSeconds (1.5f);
		for (int i = 0; i < Ist.Count; i++) {
			Ist[i].transform.Find(Path).GetComponent <SpriteRenderer> ().color = m_TargetErrorColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		for (int i = 0; i < Ist.Count; i++) {
			Ist[i].transform.Find(Path).GetComponent <SpriteRenderer> ().color = m_TargetChangeColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		for (int i = 0; i < Ist.Count; i++) {
			Ist[i].transform.Find(Path).GetComponent <SpriteRenderer> ().color = m_TargetErrorColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		// The drop type is read from the current test, not passed in by the caller.
		ErrorDropOut (m_CurrentType[m_currentTest]);
	}
	//根据错误等级掉出操作列表
	private void ErrorDropOut (int type){
		// Every path here marks the test wrong. The first branch, for too few pieces, drops the
		// shape and the whole select group; otherwise only the extra pieces fall. The error dot
		// marks where the failure beacon will appear.
		m_currentTestIsCorrect = false;
		//如果在目标数量内操作
		if (m_RightTargetIst.Count < m_AllCloseDotIst.Count) {
			//goaldot指向当前操作到那里的
			m_ErrorGoalDot.transform.position = new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent <SpriteRenderer> ().bounds.min.x,0f,0f);
			//高度指的是高度上移位置
			float Ystep = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent <SpriteRenderer> ().bounds.extents.y;
			//当前目标物件
			iTween.MoveTo(m_ELASTargetObject,iTween.Hash("y", Ystep, "time", 1f,"delay",0.5f,"easeType",iTween.EaseType.easeInBack));
			// The group started at y = 0 and the shape at the target dot's y, so both fall by the
			// same distance. For example, with the dot at 2 and Ystep = -4, the shape goes to -4
			// and the group to -6.
			iTween.MoveTo(m_SelectTargetGroup,iTween.Hash("y", Ystep - m_TargetGoalDot.transform.position.y, "time", 1f,"delay",0.5f,"easeType",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",this.gameObject));
		}else if (type == 0) {
			// Reached only when there are extra pieces, so m_ErrorTargetIst[0] exists. For side
			// pieces, each falls until its centre is half its Enter height above the ground's
			// centre.
			m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
			// Every extra piece falls to the same Ystep, taken from the first one's sprite.
			float Ystep = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent <SpriteRenderer> ().bounds.extents.y;
			for (int i = 0; i < m_ErrorTargetIst.Count; i++) {
				if (i == 0) {
					if (i == m_ErrorTargetIst.Count-1) {
						// The stagger is 0.1 s per piece, and only the last one triggers
						// InvokeFinish.
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y", Ystep, "time", 1f,"delay",0.5f + i*0.1f,"easeType",iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					}else{
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y", Ystep, "time", 1f,"delay",0.5f + i*0.1f,"easeType",iTween.EaseType.easeInBack));
					}
				}else {
					if(i == m_ErrorTargetIst.Count-1){
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y", Ystep, "time", 1f,"delay",0.5f + i*0.1f,"easeType",iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					}else{
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y", Ystep, "time", 1f,"delay",0.5f + i*0.1f,"easeType",iTween.EaseType.easeInBack));
					}
				}
			}
		}else if (type == 1){
			m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
			// For angle pieces, the full Enter height is used instead of half.
			float Ystep = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent <SpriteRenderer> ().bounds.size.y;
			for (int i = 0; i < m_ErrorTargetIst.Count; i++) {
				if (i == 0) {
					if (i == m_ErrorTargetIst.Count-1) {
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y", Ystep, "time", 1f,"delay",0.5f + i*0.1f,"easeType",iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					}else{
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y", Ystep, "time", 1f,"delay",0.5f + i*0.1f,"easeType",iTween.EaseType.easeInBack));
					}
				}else {
					if(i == m_ErrorTargetIst.Count-1){
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y", Ystep, "time", 1f,"delay",0.5f + i*0.1f,"easeType",iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					}else{
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y", Ystep, "time", 1f,"delay",0.5f + i*0.1f,"easeType",iTween.EaseType.easeInBack));
					}
				}
			}
		}
	}

	//invoke时间
	private void InvokeFinish(){
		// A 0.5 s pause, by method name, before the result is reported.
		Invoke ("Finish", 0.5f);
	}
	//完成按钮
	private void Finish(){
		// Both outcomes call UpdatePlayerOnSuccess; failure additionally shows p_beaconMiddle at
		// the error dot and calls UpdateStatusBarOnFailure.
		p_player.SetActive(true);
		//如果正确
		if (m_currentTestIsCorrect) {
			// Only success advances the test index, so a failed test is rebuilt from the same
			// pre-rolled data.
			m_currentTest++;
			// For example, after the third success, progress is 3/7 ≈ 0.43.
			float percentComplete = (float) m_currentTest/(float) m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess (percentComplete);
		}else{
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true); 
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}
	//失败之后特效
	private void FailedEffect(){
		// The error dot was placed by ErrorDropOut at the shape's left edge or at the first extra
		// piece.
		p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
	}
	//清空目标
	private void ClearALLTarget() {
		//清除当前
		if (m_ELASTargetObject != null) {
			// At level 1, this object lives inside a shape button and would also go with the
			// TargetButtonGroup below; the null checks cover objects a level never created.
			Destroy (m_ELASTargetObject);
		}
		
		if (m_TargetText != null) {
			Destroy (m_TargetText);
		}
		
		if (m_SelectTargetGroup != null) {
			// Destroying the group also destroys its children, the cancel button and every select
			// button with them.
			Destroy (m_SelectTargetGroup);
		}
		
		if (m_TargetButtonGroup != null) {
			Destroy(m_TargetButtonGroup);
		}
		//清除提示框
		if(m_ELASNumberPanel != null){
			Destroy(m_ELASNumberPanel);
		}
		
		if(m_ELASelectTargetPanel != null){
			Destroy(m_ELASelectTargetPanel);
		}
		//清除管理列表
		m_SelectTargetIst.Clear ();
		// The lists are cleared so that the next build and Distinguish_Right_Error_Dot start from
		// empty; otherwise the right and error lists would keep the previous test's pieces.
		m_AllTargetDotIst.Clear ();
		m_AllCloseDotIst.Clear ();
		m_RightTargetIst.Clear ();
		m_ErrorTargetIst.Clear ();
		m_TargetButtonIst.Clear ();
	}
	//NewTest的所有内容
	protected override void NewTest() {
		// Ground, background and the goal-dot container persist; only per-test objects are removed
		// before the rebuild.
		ClearALLTarget();
		// Unlocks input for the rebuilt test and forgets any armed tablet press.
		m_duringAnimation = false;
		m_IsClickButton = null;
		BuildSectionUI();
	}
}
