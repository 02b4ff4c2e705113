/*
 * Runs a shape-matching exercise of seven tests. Each test shows a brown reference shape, a hidden
 * row of 3 to 6 pieces and a row of shape buttons, and the player picks the button whose shape
 * should take the pieces by side or corner count. InitGameVariables draws all seven tests up
 * front, BuildSectionUI builds one test from those arrays, and NewTest tears it down and rebuilds
 * it for the current m_currentTest. A pick starts a chain of timed iTween oncomplete callbacks and
 * Invoke calls that lays the pieces on the chosen shape's dots, then on its close dots, and judges
 * the fit. Too few pieces or leftover pieces end in a red flicker and a drop to the ground, while
 * an exact fit advances m_currentTest and the status bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Vectrosity;

/// <summary>
/// Plugs into SectionManager by overriding LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest; the p_ members it uses (player, status bar, redo, beacon, confirm
/// button, asset bundle) are not declared here and come from the base class.
/// </summary>
public class SDFindThePairManager :SectionManager {

	/// <summary>
	/// Last object that sent a mouse event, other than the iOS confirm button; after a pick it is
	/// the chosen shape button.
	/// </summary>
	private GameObject m_buttonName;
	private GameObject m_CurrentClickTarget;
	private int m_buttonNumber;
	private int m_CurrentClickTargetNumber;
	/// <summary>
	/// On tablets, the shape button pressed down and not yet released; an exit from that button
	/// clears it and cancels the pick.
	/// </summary>
	private GameObject m_IsSelectButtonClick;
	/// <summary>
	/// Only OneRowRandomNumHorizontal, OneRowRandomNumVertical, CentreArrangeHorizontal and
	/// CentreArrangeVertical are handled by the two arrange methods; any other value falls through
	/// their switches and moves nothing.
	/// </summary>
	private enum ArrangeType{
		OneRowRandomNumHorizontal,OneRowRandomNumVertical,CentreArrangeHorizontal,CentreArrangeVertical,MoreRowFixedNumHorizontal,MoreRowFixedNumVertical
	};
	/// <summary>
	/// Y scale given to each side piece's Enter sprite, indexed by m_FinalTarget (target dot count
	/// minus 3), so the chosen shape needs 3 to 10 target dots; a shape with 5 dots uses index 2,
	/// scale 2.34.
	/// </summary>
	private float[] m_SideLong = new float[]{3.83f,3.31f,2.34f,2.1f,1.79f,1.66f,1.5f,1.42f};
	/// <summary>
	/// Zero-based test counter that indexes every per-test array; only Finish increments it, and
	/// only after a correct answer.
	/// </summary>
	private int m_currentLevel;
	private int m_currentTest;
	private int m_IndexOffset = 3;
	private int m_maxResult = 10;
	private int m_maxTest = 7;
	/// <summary>
	/// Set true only by ErrorJudge when no leftover pieces exist; Finish reads it to pick the
	/// success or failure path.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True from the moment a shape button is committed until NewTest resets it; while set,
	/// MouseActions returns at once and RedoCurrentTest does nothing.
	/// </summary>
	private bool m_duringAnimation = false;
	/// <summary>
	/// While true and the section is not blocked, Update moves the number panel every frame.
	/// </summary>
	private bool m_IsRefurbish = false;
	/// <summary>
	/// Per test, TempTargetNum distinct shape indexes in 0..3 in random order; index k pairs with
	/// the number k+3, which becomes a button name or a piece count.
	/// </summary>
	private List<int>[] m_SelectTargetIndex;
	/// <summary>
	/// Per test, a position inside m_SelectTargetIndex[test]; the index found there picks the
	/// contrast group and sets the piece count.
	/// </summary>
	private int[] m_ContrastTargetIndex;
	/// <summary>
	/// Per test, which variant inside the chosen contrast group gets instantiated.
	/// </summary>
	private int[] m_ContrastTargetTypeIndex;
	/// <summary>
	/// Per test, a random position in m_SelectTargetIndex[test] that differs from the position
	/// drawn for the previous test.
	/// </summary>
	private int[] m_CurrentIndex;
	private int[] m_CurrentType;		//0为边数  1为角数
	private int m_TempTargetIndex;
	private int m_TempCurrentIndex;
	/// <summary>
	/// Number of shape buttons per test: 3 for levels 0 and 1, 4 for levels 2 to 4.
	/// InitGameVariables sets it and InitTargetButton reuses it.
	/// </summary>
	private int TempTargetNum;
	/// <summary>
	/// Target dot count of the chosen shape minus 3; it indexes both m_SideLong and m_ELASAngleIst.
	/// </summary>
	private int m_FinalTarget;
	/// <summary>
	/// Brown given to the reference shape, and the colour ErrorFlicker switches back to between red
	/// flashes.
	/// </summary>
	private Color32 m_TargetChangeColor = new Color32(137,62,27,255);
	private Color32 m_TargetErrorColor = new Color32(255,90,90,255);
	private GameObject m_ELASAnglePackagePrefab;
	private GameObject m_ELASTargetObjectPackagePrefab;
	private GameObject m_ELASContrastTargetObjectPackagePrefab;
	private GameObject m_ELASNumberPanelPrefab;
	private GameObject m_ELASCancelButtonPrefab;		//取消的图标
	private GameObject m_ELASAngleButtonPrefab;
	private GameObject m_ELASSideButtonPrefab;
	private GameObject m_ELASTargetButtonPrefab;
	private GameObject m_ELASelectTargetPanelPrefab;
	private GameObject m_ELASGroundPrefab;
	private GameObject m_ELASFunctionGotPrefab;
	private GameObject m_TopPanelTargetPrefab;
	private GameObject m_ELASTargetObject;
	private GameObject m_ELASContrastTargetObject;
	private GameObject m_ELASTargetButton;
	private GameObject m_SelectTarget;
	private GameObject m_AngleTarget;
	private GameObject m_ELASCancelButton;
	private GameObject m_ELASGround;
	private GameObject m_ELASNumberPanel;
	private GameObject m_ELASNumberPanelText;
	private GameObject m_ELASelectTargetPanel;
	private GameObject m_ELASFunctionGot;
	private GameObject m_TopPanelTarget;
	private GameObject m_SelectTargetGroup;		//放置所有选择图片的父物体
	private GameObject m_TargetButtonGroup;
	private GameObject m_TargetGoalDot;				//用于确定此目标的最终位置
	private GameObject m_SelectTargetGoalDot;		//用于确定玩家选择目标最终的位置
	private GameObject m_NumberButtonGoalDot;		//选择数字时，数字最终到达此目标位置
	private GameObject m_TargetButtonGoalDot;		//用于确定派出的目标最终位置
	private GameObject m_PanelGoalDot;				//用于确定前置面板的位置
	private GameObject m_NumberPanelGoalDot;		//用于记录数字面板的位置
	private GameObject m_ErrorGoalDot;				//确定目标掉落的极限位置
	private GameObject m_TopPanelGoalDot;				//确定顶部面板位置
	/// <summary>
	/// Pieces of the current test in creation order, named 1..n; Distinguish_Right_Error_Dot splits
	/// them by this order.
	/// </summary>
	private List<GameObject> m_SelectTargetIst = new List<GameObject>();
	private List<GameObject> m_TargetButtonIst = new List<GameObject>();
	/// <summary>
	/// Filled by ErgodicTargetDot from the chosen shape; piece i of m_RightTargetIst goes to entry
	/// i of this list and then to entry i of m_AllCloseDotIst.
	/// </summary>
	private List<GameObject> m_AllTargetDotIst = new List<GameObject>();
	private List<GameObject> m_AllCloseDotIst = new List<GameObject>();
	/// <summary>
	/// Pieces that fit, the first min(piece count, target dot count) of m_SelectTargetIst.
	/// </summary>
	private List<GameObject> m_RightTargetIst = new List<GameObject>();
	/// <summary>
	/// Pieces beyond the target dot count; they flicker and drop in ErrorDropOut.
	/// </summary>
	private List<GameObject> m_ErrorTargetIst = new List<GameObject>();
	/// <summary>
	/// Template lists read once from package prefab children in InitBackGround and kept for the
	/// whole section.
	/// </summary>
	private List<GameObject> m_ELASAngleIst = new List<GameObject>();
	private List<GameObject> m_ELASTargetObjectIst = new List<GameObject>();
	/// <summary>
	/// One list per child of the contrast package, so that package may hold at most 8 children.
	/// </summary>
	private List<GameObject>[] m_ELASContrastTargetObjectIst = new List<GameObject>[8];

	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;

	/// <summary>
	/// LoadAssetBundle must run before InitAllfont and InitBackGround because both read the loaded
	/// prefabs, and InitGameVariables must run before BuildSectionUI, which indexes the per-test
	/// arrays with m_currentTest.
	/// </summary>
	void Start () {
		BuildCommonUI ();
		//------------must set this variable here------------
		m_currentTest = 0;

		//初始化需要程序加载的资源
		LoadAssetBundle ();
		//初始化字体（给通过程序动态生成的物体）
		InitAllfont();
		//初始化背景(动态生成的图片一定要在预设体初始化之前初始化，不然背景会在内容之上)
		InitBackGround();
		//初始化游戏变量（坐标点，随机数生成，物体命名）
		InitGameVariables ();
		//SDFindThePair这个环节预设体组装
		BuildSectionUI ();
	}

	/// <summary>
	/// The number panel follows the current piece count only while m_IsRefurbish is set and the
	/// base class does not block the section.
	/// </summary>
	void Update () {
		if (!p_blocked) {
			if (m_IsRefurbish) {
				RefurbishNumPanel(m_buttonNumber);
			}
		}
	}

	/// <summary>
	/// A positive Int puts the panel 0.5 above piece number Int, list index Int-1, and shows Int;
	/// Int 3 uses m_SelectTargetIst[2]. So Int must not exceed the piece count. Zero or a negative
	/// value parks the panel over the cancel button instead.
	/// </summary>
	private void RefurbishNumPanel(int Int){
			if (Int > 0) {
				m_ELASNumberPanel.transform.position = new Vector3 (m_SelectTargetIst[Int-1].transform.position.x, m_SelectTargetIst[Int-1].transform.position.y + 0.5f, 0);
				m_ELASNumberPanelText.GetComponent<TextMesh> ().text = Int.ToString ();
			} else {
				//这里面值设置为m_ELASCancelButton.transform.position.y + 0.5f的原因在于需要将带有00的图片提前显示出来，然后等到选择框发生变化之后隐藏掉00的物体，而显示需要的
				m_ELASNumberPanel.transform.position = new Vector3 (m_ELASCancelButton.transform.position.x, m_ELASCancelButton.transform.position.y + 0.5f, 0);
				m_ELASNumberPanelText.GetComponent<TextMesh> ().text = Int.ToString();
			}
	}

	/// <summary>
	/// Each prefab is looked up by its asset name in the bundle; a name that is not found leaves
	/// its field null, and every later Instantiate of it fails.
	/// </summary>
	protected override void LoadAssetBundle() {
		m_ELASGroundPrefab = p_assetBundle.LoadAsset<GameObject>("ELASGround");
		m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASAnglePackage");
		m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetObjectPackage");
		m_ELASContrastTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASContrastTargetObjectPackage");
		m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberPanel");
		m_ELASSideButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASSideButton");
		m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetButton");
		m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASCancelButton");
		m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASAngleButton");
		m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ELASFunctionGot");
		m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASelectTargetPanel");
		m_TopPanelTargetPrefab = p_assetBundle.LoadAsset<GameObject>("TopPanelTarget");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Huang");
	}

	/// <summary>
	/// Changes the prefab templates themselves, so every TextMesh later instantiated from them uses
	/// the default Chinese font; the MeshRenderer gets that font's own material to match it.
	/// </summary>
	private void InitAllfont(){
		m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh> ().font=ResourceManager.Instance.defaultChineseFont;
		m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer> ().material=ResourceManager.Instance.defaultChineseFont.material;
		m_TopPanelTargetPrefab.transform.Find("Text").GetComponent<TextMesh> ().font=ResourceManager.Instance.defaultChineseFont;
		m_TopPanelTargetPrefab.transform.Find("Text").GetComponent<MeshRenderer> ().material=ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Reuses the scene object named Background and gives it BG's sprite at sorting order 0. If BG
	/// has a Top child, a BackgroundTop overlay is added at sorting order 90, above the player's
	/// 20, with its top edge at local y 6: an overlay with extents.y 0.8 sits at 6 - 0.8 = 5.2.
	/// </summary>
	private void ChangeBackGround(GameObject BG){
		float num = 6;
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;
		if (BG.transform.Find ("Top") != null) {
			m_BackGroundTop = new GameObject ("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer> ();
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer> ().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			m_BackGroundTop.transform.localPosition = new Vector3 (0, num - m_BackGroundTop.GetComponent<Renderer> ().bounds.extents.y,0);
		} else {
			Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	/// <summary>
	/// Fills the template lists from the package children; the contrast package is read two levels
	/// deep, each child becoming a list of its own children. The ground is then placed with its
	/// bottom edge at y -6, so a ground with extents.y 1.5 is centred at -4.5. The ground, the
	/// goal-dot holder and the background survive every NewTest.
	/// </summary>
	private void InitBackGround(){
		float num = 6;
		ChangeBackGround (m_BackGroundPrefab);
		for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++) {
			m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild (i).gameObject);
		}
		for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++) {
			m_ELASTargetObjectIst.Add(m_ELASTargetObjectPackagePrefab.transform.GetChild (i).gameObject);
		}
		for (int i = 0; i < m_ELASContrastTargetObjectPackagePrefab.transform.childCount; i++) {
			m_ELASContrastTargetObjectIst [i] = new List<GameObject> ();
			for (int k = 0; k < m_ELASContrastTargetObjectPackagePrefab.transform.GetChild (i).childCount; k++) {
				m_ELASContrastTargetObjectIst [i].Add (m_ELASContrastTargetObjectPackagePrefab.transform.GetChild (i).GetChild (k).gameObject);
			}
		}
		//一次性生成需要加载的游戏背景，游戏目标列表，对比目标预设体列表
		m_ELASGround = Instantiate (m_ELASGroundPrefab);
		m_ELASGround.name = "Ground";
		m_ELASGround.transform.position = new Vector3 (0, -num + m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
		m_ELASFunctionGot = Instantiate (m_ELASFunctionGotPrefab);
		m_ELASFunctionGot.name = "ELASFunctionGot";
		m_ELASFunctionGot.transform.position = Vector3.zero;
	}

	/// <summary>
	/// Draws the data for all seven tests at once, so a redo or a failed test replays the same
	/// draw, because m_currentTest does not change then.
	/// </summary>
	protected override void InitGameVariables() {
		//一次性读取当前关卡标
		m_currentLevel = GameController.Instance.currentLevel;
		//游戏有7次测试，将生成的二维数组赋值为7
		m_ContrastTargetIndex = new int[m_maxTest];
		m_ContrastTargetTypeIndex = new int[m_maxTest];
		m_SelectTargetIndex = new List<int>[m_maxTest];
		m_CurrentIndex = new int[m_maxTest];
		m_CurrentType = new int[m_maxTest];
		bool i = false;
		bool j = false;
		for (int o = 0; o < m_maxTest; o++) {
			//边数上需求要求生成的有效图形保持在0-8之间，并且对应的选择图为3-6数字图
			//角数上需求要求生成的有效图形保持在3-9之间，并且对应的选择图为3-6数字图
			if (m_currentLevel == 0 || m_currentLevel == 1) {
				TempTargetNum = 3;
			} else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4) {
				TempTargetNum = 4;
			}
			//单次生成数据点
			m_SelectTargetIndex [o] = new List<int> ();
			// Rejection sampling: it draws from 0..3 and keeps only new values until TempTargetNum
			// distinct ones exist. With 4 needed the list becomes a permutation such as [2,0,3,1];
			// with 3 needed one value is left out. Only four values exist, so TempTargetNum above
			// 4 would loop forever.
			while (m_SelectTargetIndex [o].Count < TempTargetNum) {
				m_TempTargetIndex = UnityEngine.Random.Range (0, 4);
				if (m_SelectTargetIndex [o].Count == 0) {
					m_SelectTargetIndex [o].Add (m_TempTargetIndex);
				} else {
					i = false;
					for (int k = 0; k < m_SelectTargetIndex [o].Count; k++) {
						if (m_TempTargetIndex == m_SelectTargetIndex [o] [k]) {
							i = true;
							break;
						}
					}
					if (!i) {
						m_SelectTargetIndex [o].Add (m_TempTargetIndex);
					}
				}
			}
			//生成初始显示数,从上面的数点随机中抽选出一个
			if (m_SelectTargetIndex [o].Count > 1) {
				j = true;
				while (j) {
					m_TempCurrentIndex = UnityEngine.Random.Range (0, m_SelectTargetIndex [o].Count);
					if (o == 0) {
						m_CurrentIndex [o] = m_TempCurrentIndex;
						j = false;
					} else if (m_CurrentIndex [o - 1] != m_TempCurrentIndex) {
						m_CurrentIndex [o] = m_TempCurrentIndex;
						j = false;
					}
				}
			}
			//从初始数据点中生成将要出现的对比物体的大小及种类
			m_ContrastTargetIndex [o] = UnityEngine.Random.Range (0, m_SelectTargetIndex [o].Count);
			m_ContrastTargetTypeIndex [o] = UnityEngine.Random.Range (0, m_ELASContrastTargetObjectIst [m_SelectTargetIndex [o] [m_ContrastTargetIndex [o]]].Count);
			// Type 0 asks for sides and type 1 for corners: levels 0 and 1 always use sides,
			// levels 2 and 3 always use corners, and any other level draws one at random for each
			// test.
			if (m_currentLevel == 0 || m_currentLevel == 1) {
				m_CurrentType [o] = 0;
			} else if (m_currentLevel == 2 || m_currentLevel == 3) {
				m_CurrentType [o] = 1;
			} else {
				m_CurrentType [o] = UnityEngine.Random.Range (0, 2);
			}
		}
	}

	/// <summary>
	/// The goal dots are looked up only on the first test. The holder object persists across
	/// NewTest, so later tests reuse the cached references and just reset positions.
	/// </summary>
	private void InitPritAndAllDot(){
		if (m_currentTest == 0) {
			m_TargetGoalDot = m_ELASFunctionGot.transform.Find ("TargetGoalDot").gameObject;
			m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find ("SelectTargetGoalDot").gameObject;
			m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find ("TargetButtonGoalDot").gameObject;
			m_PanelGoalDot = m_ELASFunctionGot.transform.Find ("PanelGoalDot").gameObject;
			m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find ("NumberPanelGoalDot").gameObject;
			m_ErrorGoalDot = m_ELASFunctionGot.transform.Find ("ErrorGoalDot").gameObject;
			m_TopPanelGoalDot = m_ELASFunctionGot.transform.Find ("TopPanelGoalDot").gameObject;
		}
		m_TargetGoalDot.transform.localPosition	= new Vector3 (0, 2, 0);
		m_PanelGoalDot.transform.localPosition		= new Vector3 (0, -3, 0);
		// Reads the panel dot's world y, so the panel dot must be placed first; the number panel
		// dot in turn reads this dot, two lines down.
		m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5, m_PanelGoalDot.transform.position.y, 0);
		m_TopPanelGoalDot.transform.localPosition	= new Vector3 (0, 4.3f, 0);
		m_TargetButtonGoalDot.transform.localPosition = new Vector3(0, 1f, 0);
		m_NumberPanelGoalDot.transform.localPosition	= new Vector3 (m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + 0.3f, 0);
		m_ErrorGoalDot.transform.localPosition		= Vector3.zero;
	}

	/// <summary>
	/// Builds one test from the per-test arrays at m_currentTest and runs again on every NewTest.
	/// The player is hidden until Finish shows it, scaled to 0.8 and stood on the ground at x -8,
	/// with its base at ground y plus half its height.
	/// </summary>
	protected override void BuildSectionUI() {
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.gameObject.SetActive(false);
		p_player.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		p_player.transform.position = new Vector3 (-8, m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 20;
		InitPritAndAllDot ();
		InitGroup ();
		InitSelectTargetPanel ();
		InitTargetButton ();
		// The piece count is the contrast shape's index plus 3, and the pieces are built without
		// mouse handlers. They stay inactive until ShowSelectTarget turns them on after a pick.
		InitSelectTarget (m_SelectTargetIndex [m_currentTest] [m_ContrastTargetIndex [m_currentTest]] + 3, m_SelectTargetGoalDot, false);
		for (int i = 0; i < m_SelectTargetIst.Count; i++) {
			m_SelectTargetIst [i].SetActive (false);
		}
		InitContrastTarget ();
		InitTopPanel ();
	}

	/// <summary>
	/// Both parents sit at the origin, so children placed by localPosition from world coordinates
	/// land on those coordinates. The mouse handlers recognise a shape button by its parent being
	/// named TargetButtonGroup.
	/// </summary>
	private void InitGroup(){
		m_SelectTargetGroup = new GameObject ("SelectButtonGroup");
		m_SelectTargetGroup.transform.position = Vector3.zero;
		m_TargetButtonGroup = new GameObject ("TargetButtonGroup");
		m_TargetButtonGroup.transform.position = Vector3.zero;
	}

	//Index 目标类型
	private void InitTarget(int Index){
		//生成需要比较的目标
		m_ELASTargetObject = Instantiate (m_ELASTargetObjectIst [Index]);
		m_ELASTargetObject.name = "CurrentTarget";
		m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
	}

	/// <summary>
	/// Clears both dot lists and refills them from the SideDot children for type 0 or the AngleDot
	/// children for type 1. Any other type leaves both lists empty. Child order sets which piece
	/// goes to which dot.
	/// </summary>
	private void ErgodicTargetDot(GameObject InitTarget,int StateType){
		m_AllTargetDotIst.Clear ();
		m_AllCloseDotIst.Clear ();
		if (StateType == 0) {
			for (int i = 0; i < InitTarget.transform.Find ("SideDot/TargetDot").childCount; i++) {
				m_AllTargetDotIst.Add (InitTarget.transform.Find ("SideDot/TargetDot").GetChild (i).gameObject);
			}
			for (int i = 0; i < InitTarget.transform.Find ("SideDot/CloseDot").childCount; i++) {
				m_AllCloseDotIst.Add (InitTarget.transform.Find ("SideDot/CloseDot").GetChild (i).gameObject);
			}
		} else if (StateType == 1) {
			for (int i = 0; i < InitTarget.transform.Find ("AngleDot/TargetDot").childCount; i++) {
				m_AllTargetDotIst.Add (InitTarget.transform.Find ("AngleDot/TargetDot").GetChild (i).gameObject);
			}
			for (int i = 0; i < InitTarget.transform.Find ("AngleDot/CloseDot").childCount; i++) {
				m_AllCloseDotIst.Add (InitTarget.transform.Find ("AngleDot/CloseDot").GetChild (i).gameObject);
			}
		}
	}

	private void InitSelectTargetPanel(){
		m_ELASelectTargetPanel = Instantiate (m_ELASelectTargetPanelPrefab);
		m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
		m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
	}

	/// <summary>
	/// The variant is picked by the three per-test values: the group from the contrast position in
	/// m_SelectTargetIndex, the variant from m_ContrastTargetTypeIndex.
	/// </summary>
	private void InitContrastTarget(){
		//这四组数据必须固定，否则生成的目标会各有差异，在后面的控制坐标的方法中会出问题
		m_ELASContrastTargetObject = Instantiate (m_ELASContrastTargetObjectIst[m_SelectTargetIndex[m_currentTest][m_ContrastTargetIndex[m_currentTest]]][m_ContrastTargetTypeIndex[m_currentTest]]);
		m_ELASContrastTargetObject.name = "ContrastTarget";
		m_ELASContrastTargetObject.transform.position = m_PanelGoalDot.transform.position;
		//预设体生成时的大小比较大，故需要对其进行缩放，并且暂时先固定为0.8f
		m_ELASContrastTargetObject.transform.localScale = new Vector3 (0.8f, 0.8f,0.8f);
		//预设体生成后变为棕色
		m_ELASContrastTargetObject.GetComponent<SpriteRenderer>().color = m_TargetChangeColor;
	}

	//TargetNum为需要生成的选项图形数量
	//Pos 为该系列图形的坐标位置
	private void InitSelectTarget(int TargetNum, GameObject Pos, bool IsSelect){
		m_ELASCancelButton = Instantiate (m_ELASCancelButtonPrefab);
		m_ELASCancelButton.name = "0";
		m_ELASCancelButton.transform.parent = m_SelectTargetGroup.transform;
		m_ELASCancelButton.transform.localPosition = Pos.transform.position;
		m_ELASCancelButton.AddComponent<OnMouseAction> ();
		for (int i = 0; i < TargetNum; i++) {
			if (m_CurrentType [m_currentTest] == 0) {
				m_SelectTarget = Instantiate (m_ELASSideButtonPrefab);
			} else if (m_CurrentType [m_currentTest] == 1) {
				m_SelectTarget = Instantiate (m_ELASAngleButtonPrefab);
			}
			m_SelectTarget.name = (i + 1).ToString();
			m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
			//现将对应的选项图片放到指定目标点
			m_SelectTarget.transform.localPosition	= new Vector3 (Pos.transform.position.x+1, Pos.transform.position.y, Pos.transform.position.z);
			//生成当前预制体是否有触摸功能
			if (IsSelect) {
				m_SelectTarget.AddComponent<OnMouseAction> ();
			} 
			//当没有选中时，将取消按钮隐藏掉
			else {
				m_ELASCancelButton.SetActive (false);
				m_SelectTarget.transform.Find ("Enter").gameObject.SetActive (true);
				m_SelectTarget.transform.Find ("Idle").gameObject.SetActive (false);
			}
			m_SelectTargetIst.Add (m_SelectTarget);
		}
		//排列需要显示的物体
		ArrangeTarget (m_SelectTargetIst, 1, 0, ArrangeType.OneRowRandomNumHorizontal);
		// Angle pieces are lifted by half the height of the last piece's Idle sprite; every piece
		// is assumed to share that height.
		if (m_CurrentType [m_currentTest] == 1) {
			float num = m_SelectTarget.transform.Find ("Idle").GetComponent<SpriteRenderer> ().bounds.extents.y;
			for (int i = 0; i < m_SelectTargetIst.Count; i++) {
				m_SelectTargetIst [i].transform.position = new Vector3 (m_SelectTargetIst [i].transform.position.x, m_SelectTargetIst [i].transform.position.y + num, 0);
			}
		}
	}

	/// <summary>
	/// Puts one copy of the angle template at Index under the Target child of each of the first Num
	/// objects in Parent; Parent needs at least Num entries.
	/// </summary>
	private void InitAngle(int Index,int Num,List<GameObject> Parent){
		for (int i = 0; i < Num; i++) {
			m_AngleTarget = Instantiate (m_ELASAngleIst [Index]);
			m_AngleTarget.name = "AngleTarget";
			m_AngleTarget.transform.parent = Parent [i].transform.Find ("Target").transform;
			m_AngleTarget.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Makes one button per shape index of the test, each holding that shape, and names it index+3
	/// so HideBtn can parse the number back. All start at the button goal dot and are then spread 4
	/// units apart around it.
	/// </summary>
	private void InitTargetButton(){
		for (int i = 0; i < TempTargetNum; i++) {
			m_ELASTargetButton = Instantiate (m_ELASTargetButtonPrefab);
			//将当前Target显示到Button上
			InitTarget (m_SelectTargetIndex[m_currentTest][i]);
			m_ELASTargetObject.transform.parent = m_ELASTargetButton.transform.Find("Target");
			m_ELASTargetObject.transform.localPosition = Vector3.zero;
			m_ELASTargetButton.name = (m_SelectTargetIndex [m_currentTest][i]+3).ToString ();
			m_ELASTargetButton.transform.parent = m_TargetButtonGroup.transform;
			m_ELASTargetButton.transform.localScale = new Vector3 (0.8f, 0.8f,0.8f);
			m_ELASTargetButton.transform.localPosition = m_TargetButtonGoalDot.transform.position;
			//将脚本绑定到当前物体
			m_ELASTargetButton.AddComponent<OnMouseAction> ();
			m_TargetButtonIst.Add (m_ELASTargetButton);
		}
		CentreArrangeTarget (m_TargetButtonIst, 4, false, ArrangeType.CentreArrangeHorizontal);
	}

	/// <summary>
	/// Places the number panel at its goal dot and caches its Text child for RefurbishNumPanel.
	/// </summary>
	private void InitNumberPanel(){
		m_ELASNumberPanel = Instantiate (m_ELASNumberPanelPrefab);
		m_ELASNumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
		//获取到显示数字的物体
		m_ELASNumberPanelText = m_ELASNumberPanel.transform.Find ("Text").gameObject;
	}

	/// <summary>
	/// The prompt text depends on the test's type, sides for 0 and corners for 1; for any other
	/// type the text is left as in the prefab.
	/// </summary>
	private void InitTopPanel(){
		m_TopPanelTarget = Instantiate (m_TopPanelTargetPrefab);
		m_TopPanelTarget.name = "TopPanelTarget";
		m_TopPanelTarget.transform.position = m_TopPanelGoalDot.transform.position;
		m_TopPanelTarget.transform.Find ("Panel").GetComponent<SpriteRenderer> ().color = new Color32 (248, 194, 100, 255);
		if (m_CurrentType [m_currentTest] == 0) {
			m_TopPanelTarget.transform.Find ("Text").GetComponent<TextMesh> ().text = "选择相同边数的图形";
		} else if (m_CurrentType [m_currentTest] == 1) {
			m_TopPanelTarget.transform.Find ("Text").GetComponent<TextMesh> ().text = "选择相同角数的图形";
		}
	}

	//排列策略类，Ist传入需要排列的物体列表，ObjdistanceX为水平物体距离，ObjdistanceY为竖直物体距离，arrangeType用于区分单行不固定数物体排列和多行固定数物体排列
	private void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType){
		if (Ist.Count > 0) {
			switch (arrangeType) {
			//按行排列（水平方向）
			case ArrangeType.OneRowRandomNumHorizontal:
				for (int i = 1; i < Ist.Count; i++) {
					Ist [i].transform.position = Ist [i-1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
				}
				break;
			//按列排列（垂直方向）
			case ArrangeType.OneRowRandomNumVertical:
				for (int i = 1; i < Ist.Count; i++) {
					Ist [i].transform.position = Ist [i-1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
				}
				break;
			}
		}
		else{
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	/// <summary>
	/// Spreads items that share one starting point symmetrically around it, instantly or by a 1 s
	/// linear tween. For an even count the inner pair moves out by half the spacing and each
	/// further item by one more spacing: four items at x 0 with spacing 4 end at -6, -2, 2, 6. For
	/// an odd count the middle item stays and the others move by whole spacings: three items end at
	/// -4, 0, 4. A single item is left alone.
	/// </summary>
	private void CentreArrangeTarget(List<GameObject> Ist,float Objdistance,bool IsTween,ArrangeType arrangeType){
		if (Ist.Count > 0) {
			switch (arrangeType) {
				case ArrangeType.CentreArrangeHorizontal:
				if (Ist.Count == 1) {
					return;
				}
				if (Ist.Count % 2 == 0) {
					float num = Objdistance / 2;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						//将中心向左向右移动，需要对数据特殊处理
						if (i == Ist.Count / 2 - 1) {
							//Tween模式
							if (IsTween) {
								iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("x",Ist[Ist.Count/2-1].transform.position.x-num,"time",1f,"easeType",iTween.EaseType.linear));
							}
							//固定模式
							else{
								// Sets localPosition from world coordinates, which lands correctly
								// because the button group sits at the origin.
								Ist[Ist.Count/2-1].transform.localPosition = new Vector3(Ist[Ist.Count/2-1].transform.position.x - num, Ist[Ist.Count/2-1].transform.position.y, Ist[Ist.Count/2-1].transform.position.z);
							}
							num += Objdistance;
						} else {
							//Tween模式
							if (IsTween) {
								iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x - num,"easeType",iTween.EaseType.linear,"time",1f));
							}
							//固定模式
							else{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - num, Ist[i].transform.position.y, Ist[i].transform.position.z);
							}
							num += Objdistance;
						}
					}
					float _num = Objdistance / 2;
					for (int i = Ist.Count/2 ; i < Ist.Count; i++) {
						if (i == Ist.Count/2) {
							if (IsTween) {
								iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("x",Ist[Ist.Count/2].transform.position.x + _num,"easeType",iTween.EaseType.linear,"time",1f));
							} else {
								Ist[Ist.Count/2].transform.localPosition = new Vector3(Ist[Ist.Count/2].transform.position.x + _num, Ist[Ist.Count/2].transform.position.y, Ist[Ist.Count/2].transform.position.z);
							}
							_num += Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x + _num,"easeType",iTween.EaseType.linear,"time",1f));
							} else {
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + _num, Ist[i].transform.position.y, Ist[i].transform.position.z);
							}
							_num += Objdistance;
						}
					}
				} else {
					float num = Objdistance;
					for (int i = Ist.Count/2-1; i >=0 ; i--) {
						if (IsTween) {
							// In tween mode with an odd count, the offsets start from this
							// manager's own x rather than from the item's x.
							iTween.MoveTo(Ist[i],iTween.Hash("x",this.transform.position.x-num,"easeType",iTween.EaseType.linear,"time",1f));
						} else {
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - num, Ist[i].transform.position.y, Ist[i].transform.position.z);
						}
						num += Objdistance;
					}
					float _num = Objdistance;
					for (int i = Ist.Count/2+1; i < Ist.Count; i++) {
						if (IsTween) {
							iTween.MoveTo(Ist[i],iTween.Hash("x",this.transform.position.x+_num,"easeType",iTween.EaseType.linear,"time",1f));
						} else {
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + _num, Ist[i].transform.position.y, Ist[i].transform.position.z);
						}
						_num += Objdistance;
					}
				}
				break;
				// Same spreading as the horizontal case, applied to y.
				case ArrangeType.CentreArrangeVertical:
				if (Ist.Count == 1) {
					return;
				}
				if (Ist.Count % 2 == 0) {
					float num = Objdistance / 2;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						//将中心向左向右移动，需要对数据特殊处理
						if (i == Ist.Count / 2 - 1) {
							//Tween模式
							if (IsTween) {
								iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("y",Ist[Ist.Count/2-1].transform.position.y-num,"time",1f,"easeType",iTween.EaseType.linear));
							}
							//固定模式
							else{
								Ist[Ist.Count/2-1].transform.localPosition = new Vector3(Ist[Ist.Count/2-1].transform.position.x, Ist[Ist.Count/2-1].transform.position.y-num, Ist[Ist.Count/2-1].transform.position.z);
							}
							num += Objdistance;
						} else {
							//Tween模式
							if (IsTween) {
								iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y - num,"easeType",iTween.EaseType.linear,"time",1f));
							}
							//固定模式
							else{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - num, Ist[i].transform.position.z);
							}
							num += Objdistance;
						}
					}
					float _num = Objdistance / 2;
					for (int i = Ist.Count/2 ; i < Ist.Count; i++) {
						if (i == Ist.Count/2) {
							if (IsTween) {
								iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("y",Ist[Ist.Count/2].transform.position.y + _num,"easeType",iTween.EaseType.linear,"time",1f));
							} else {
								Ist[Ist.Count/2].transform.localPosition = new Vector3(Ist[Ist.Count/2].transform.position.x, Ist[Ist.Count/2].transform.position.y + _num, Ist[Ist.Count/2].transform.position.z);
							}
							_num += Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y + _num,"easeType",iTween.EaseType.linear,"time",1f));
							} else {
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + _num, Ist[i].transform.position.z );
							}
							_num += Objdistance;
						}
					}
				} else {
					float num = Objdistance;
					for (int i = Ist.Count/2-1; i >=0 ; i--) {
						if (IsTween) {
							iTween.MoveTo(Ist[i],iTween.Hash("y",this.transform.position.y-num,"easeType",iTween.EaseType.linear,"time",1f));
						} else {
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y - num, Ist[i].transform.position.z);
						}
						num += Objdistance;
					}
					float _num = Objdistance;
					for (int i = Ist.Count/2+1; i < Ist.Count; i++) {
						if (IsTween) {
							iTween.MoveTo(Ist[i],iTween.Hash("y",this.transform.position.y+_num,"easeType",iTween.EaseType.linear,"time",1f));
						} else {
							Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x, Ist[i].transform.position.y + _num, Ist[i].transform.position.z);
						}
						_num += Objdistance;
					}
				}
				break;
			}
		}
		else{
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	/// <summary>
	/// Ignored while a pick is animating. Otherwise the test is marked not correct and rebuilt with
	/// the same drawn data, since m_currentTest stays the same.
	/// </summary>
	private void RedoCurrentTest() {
		if (!m_duringAnimation) {
			ChangeiOSConfirmButton (false);
			m_currentTestIsCorrect = false;
			NewTest ();
		}
	}

	/// <summary>
	/// Tablet input needs two steps: a down on a shape button marks it and shows its rim, and an up
	/// while it is still marked commits the pick. An exit from the marked button in between cancels
	/// it and hides every rim. The pick shows the pieces and, after 1.5 s, runs HideBtn.
	/// </summary>
	void iOSMouseActions (GameObject sender, string eventString) {
		switch (eventString) {
		case "enter":
			break;

		case "exit":
			if (m_buttonName.transform.parent.name == "TargetButtonGroup" && m_IsSelectButtonClick == m_buttonName) {
				m_IsSelectButtonClick = null;
				for (int i = 0; i < m_TargetButtonIst.Count; i++) {
					m_TargetButtonIst [i].transform.Find ("Rim").gameObject.SetActive(false);
				}
			}
			break;

		case "down":
			if (sender == p_iOSConfirmButton) {
				ChangeiOSConfirmButton (false);
			} else if (m_buttonName.transform.parent.name == "TargetButtonGroup") {
				m_IsSelectButtonClick = m_buttonName;
				m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
			}
			break;

		case "up":
			if (m_buttonName.transform.parent.name == "TargetButtonGroup" && m_IsSelectButtonClick != null) {
				m_IsSelectButtonClick = null;
				m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				m_duringAnimation = true;
				ShowSelectTarget ();
				Invoke ("HideBtn", 1.5f);
			}
			break;
		}
	}

	/// <summary>
	/// Input is dropped entirely while a pick is animating, and after the base handler if the
	/// section is blocked. The redo button is handled on down; status bar children go no further.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);

		if (p_blocked) {
			return;
		}
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// The confirm button is not stored as m_buttonName, so the last shape button pressed stays
		// current.
		if (sender != p_iOSConfirmButton) {
			m_buttonName = sender;
		}
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {
			switch (eventString) {
			// On desktop, hovering shows a button's rim, leaving hides it, and a single down
			// commits the pick at once.
			case "enter":
				if (m_buttonName.transform.parent.name == "TargetButtonGroup") {
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				}
				break;
			case "exit":
				if (m_buttonName.transform.parent.name == "TargetButtonGroup") {
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (false);
				}
				break;
			case "down":
				if (m_buttonName.transform.parent.name == "TargetButtonGroup") {
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
					m_duringAnimation = true;
					ShowSelectTarget ();
					Invoke ("HideBtn", 1.5f);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Shrinks every piece from index m_buttonNumber on to zero over 0.5 s and then deactivates it
	/// through Hide.
	/// </summary>
	private void HideUnnecessaryTarget(){
		for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++) {
			iTween.ScaleTo (m_SelectTargetIst [i], iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst [i], "oncompletetarget", this.gameObject));
		}
	}

	/// <summary>
	/// Shrinks and hides every shape button except the chosen one. The chosen button's name becomes
	/// m_CurrentClickTargetNumber, its rim goes off, and it glides to x 0 at speed 6 after a 1 s
	/// delay before MoveCurrentNumberButton runs; if it is already at x 0, that method runs at
	/// once.
	/// </summary>
	private void HideBtn(){
		for (int i = 0; i < m_TargetButtonIst.Count; i++) {
			if (m_TargetButtonIst [i] != m_buttonName) {
				iTween.ScaleTo (m_TargetButtonIst [i], iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_TargetButtonIst [i], "oncompletetarget", this.gameObject));
			} else {
				m_CurrentClickTarget = m_TargetButtonIst [i];
				m_CurrentClickTargetNumber = int.Parse (m_CurrentClickTarget.name);
				m_CurrentClickTarget.transform.Find ("Rim").gameObject.SetActive (false);
				if (m_CurrentClickTarget.transform.position.x != 0) {
					iTween.MoveTo (m_CurrentClickTarget, iTween.Hash ("x", 0, "speed", 6, "delay", 1, "easeType", iTween.EaseType.linear, "oncomplete", "MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget, "oncompletetarget", this.gameObject));
				} else {
					MoveCurrentNumberButton (m_CurrentClickTarget);
				}
			}
		}
	}

	//使得按键所对应的选择目标出现
	private void ShowSelectTarget(){
		for (int i = 0; i < m_SelectTargetIst.Count; i++) {
			m_SelectTargetIst [i].SetActive (true);
			iTween.ColorFrom (m_SelectTargetIst [i], iTween.Hash ("a", 0, "time", 0.5f,"delay",0.5));
		}
		iTween.ColorTo (m_ELASContrastTargetObject, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASContrastTargetObject, "oncompletetarget", this.gameObject));

	}

	/// <summary>
	/// Target of iTween oncomplete callbacks, which pass the object to deactivate as
	/// oncompleteparams.
	/// </summary>
	private void Hide(GameObject I){
		I.SetActive (false);
	}

	//用来记录按键物体到达最终目标点
	private void MoveCurrentNumberButton(GameObject I){
		iTween.ScaleTo (I, iTween.Hash ("scale", Vector3.one, "time", 0.5f,"delay",0.5f,"easetype",iTween.EaseType.easeInBack));
		iTween.ColorTo (I.transform.Find("Idle").gameObject, iTween.Hash ("a", 0, "time", 0.5f,"delay",0.5f,"oncomplete","Hide","oncompleteparams",I.transform.Find("Idle").gameObject,"oncompletetarget",this.gameObject));
		Invoke ("HideSelectTargetPanelAndMoveTarget", 1);
	}

	/// <summary>
	/// Switches m_ELASTargetObject to the shape inside the chosen button and reads its dots for the
	/// test's type. Every piece gets an angle icon from template m_FinalTarget. With 4 pieces and a
	/// 5-dot shape, m_FinalTarget is 2 and all 4 pieces get template 2 before being split into
	/// fitting and leftover ones.
	/// </summary>
	private void HideSelectTargetPanelAndMoveTarget(){
		iTween.ColorTo (m_ELASelectTargetPanel, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
		m_ELASTargetObject = m_CurrentClickTarget.transform.Find ("Target/CurrentTarget").gameObject;
		ErgodicTargetDot (m_ELASTargetObject,m_CurrentType [m_currentTest]);
		m_buttonNumber = m_SelectTargetIst.Count;
		m_FinalTarget = m_AllTargetDotIst.Count - 3;
		InitAngle (m_FinalTarget, m_buttonNumber, m_SelectTargetIst);
		Distinguish_Right_Error_Dot ();
		StartCoroutine (MoveToTargetRelativelyTargetDot());
	}

	/// <summary>
	/// Pieces fill dots in order. With 5 pieces and 4 dots, the first 4 fit and the 5th is
	/// leftover; with 3 pieces and 4 dots, all 3 fit and none is leftover. The lists are only
	/// appended to here and are emptied in ClearALLTarget.
	/// </summary>
	private void Distinguish_Right_Error_Dot(){
		if (m_buttonNumber <= m_AllTargetDotIst.Count) {
			for (int i = 0; i < m_buttonNumber; i++) {
				m_RightTargetIst.Add (m_SelectTargetIst [i]);
			}
		}
		else {
			for (int i = 0; i < m_AllTargetDotIst.Count; i++) {
				m_RightTargetIst.Add (m_SelectTargetIst [i]);
			}
			for (int i = m_AllTargetDotIst.Count; i <m_buttonNumber ; i++) {
				m_ErrorTargetIst.Add (m_SelectTargetIst [i]);
			}
		}
	}

	/// <summary>
	/// Waits 1 s before moving the fitting pieces to the target dots.
	/// </summary>
	IEnumerator MoveToTargetRelativelyTargetDot(){
		yield return new WaitForSeconds (1);
		MoveRightTargetList (m_RightTargetIst,m_AllTargetDotIst,m_CurrentType[m_currentTest]);
	}

	/// <summary>
	/// Moves and rotates piece i onto dot i over 1 s, each piece starting 0.1 s after the one
	/// before and the first at 0.5 s. targetIst needs at least as many entries as Ist. Only the
	/// last piece's move has a callback, so the reveal starts once the latest-starting piece has
	/// arrived.
	/// </summary>
	private void MoveRightTargetList(List<GameObject> Ist,List<GameObject> targetIst,int StateType){
		for (int i = 0; i < Ist.Count; i++) {
			if (i == Ist.Count - 1) {
				if (StateType == 0) {
					iTween.MoveTo (Ist [i], iTween.Hash ("position", targetIst [i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetSide", "oncompletetarget", this.gameObject));
				} else if (StateType == 1) {
					iTween.MoveTo (Ist [i], iTween.Hash ("position", targetIst [i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetAngle", "oncompletetarget", this.gameObject));
				}
			} else {
				iTween.MoveTo (Ist [i], iTween.Hash ("position", targetIst [i].transform.position, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
			}
			iTween.RotateTo (Ist [i], iTween.Hash ("rotation", targetIst [i].transform.eulerAngles, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// Stretches each side piece's Enter sprite along y to the length for this shape. The last
	/// piece's tween triggers the move to the close dots.
	/// </summary>
	private void ShowRelativelyTargetSide(){
		for (int i = 0; i < m_RightTargetIst.Count; i++) {
			if (i == m_RightTargetIst.Count - 1) {
				iTween.ScaleTo (m_RightTargetIst [i].transform.Find ("Enter").gameObject, iTween.Hash ("y",m_SideLong[m_FinalTarget],  "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
			} else {
				iTween.ScaleTo (m_RightTargetIst [i].transform.Find ("Enter").gameObject, iTween.Hash ("y",m_SideLong[m_FinalTarget],  "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}

	/// <summary>
	/// Fades each angle piece's Enter sprite out and fades its Target child in; the last piece's
	/// fade triggers the move to the close dots.
	/// </summary>
	private void ShowRelativelyTargetAngle(){
		for (int i = 0; i < m_RightTargetIst.Count; i++) {
			iTween.ColorTo (m_RightTargetIst [i].transform.Find ("Enter").gameObject, iTween.Hash ("a", 0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			m_RightTargetIst [i].transform.Find ("Target").gameObject.SetActive (true);
			if (i == m_RightTargetIst.Count - 1) {
				iTween.ColorFrom (m_RightTargetIst [i].transform.Find ("Target").gameObject, iTween.Hash ("a",0, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear,"oncomplete","MoveToTargetRelativelyCloseDot","oncompletetarget",this.gameObject));
			} else {
				iTween.ColorFrom (m_RightTargetIst [i].transform.Find ("Target").gameObject, iTween.Hash ("a",0,  "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}
	}

	/// <summary>
	/// Moves and rotates piece i onto close dot i over 0.5 s after 0.5 s, so the close dot list
	/// needs at least as many entries as the fitting pieces. The last piece's move calls
	/// TargetJudge with the test's type.
	/// </summary>
	private void MoveToTargetRelativelyCloseDot(){
		for (int i = 0; i < m_RightTargetIst.Count; i++) {
			if (i == m_RightTargetIst.Count - 1) {
				iTween.MoveTo (m_RightTargetIst [i], iTween.Hash ("position", m_AllCloseDotIst [i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "TargetJudge", "oncompleteparams",m_CurrentType [m_currentTest], "oncompletetarget", this.gameObject));
			} else {
				iTween.MoveTo (m_RightTargetIst [i], iTween.Hash ("position", m_AllCloseDotIst [i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
			}
			iTween.RotateTo (m_RightTargetIst [i], iTween.Hash ("rotation", m_AllCloseDotIst [i].transform.eulerAngles, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// If the fitting pieces match the close dots in number, the chosen shape shows its Target and
	/// Fill, drops its Rim and the pieces fade out, and ErrorJudge runs 3.5 s later to check for
	/// leftovers. If there are fewer pieces, they flicker: the Enter sprite for sides, the angle
	/// icon for corners.
	/// </summary>
	private void TargetJudge(int StateType){
		if (m_RightTargetIst.Count == m_AllCloseDotIst.Count) {
			m_ELASTargetObject.transform.Find ("Target").gameObject.SetActive (true);
			iTween.ColorFrom (m_ELASTargetObject.transform.Find ("Target").gameObject, iTween.Hash ("a",0, "time",0.5f, "delay",0.5f));
			m_ELASTargetObject.transform.Find ("Fill").gameObject.SetActive (true);
			iTween.ColorFrom (m_ELASTargetObject.transform.Find ("Fill").gameObject, iTween.Hash ("a",0,  "time", 1f, "delay", 2,"easeType",iTween.EaseType.linear));
			iTween.ColorTo (m_ELASTargetObject.transform.Find("Rim").gameObject,iTween.Hash("a",0,"time",0.5f,"delay",1,"oncomplete","Hide","oncompleteparams",m_ELASTargetObject.transform.Find("Rim").gameObject,"oncompletetarget",this.gameObject));
			for (int i = 0; i < m_RightTargetIst.Count; i++) {
				iTween.ColorTo (m_RightTargetIst [i], iTween.Hash ("a", 0, "time", 0.5f,"delay",1, "oncomplete", "Hide", "oncompleteparams",m_RightTargetIst[i] , "oncompletetarget", this.gameObject));
			}
			Invoke ("ErrorJudge", 3.5f);
		}
		else if (m_RightTargetIst.Count < m_AllCloseDotIst.Count){
			if (StateType == 0) {
				StartCoroutine (ErrorFlicker (m_RightTargetIst, "Enter",0.25f));
			} else if (StateType == 1) {
				StartCoroutine (ErrorFlicker (m_RightTargetIst, "Target/AngleTarget",0.25f));
			}
		}
	}

	/// <summary>
	/// Leftover pieces flicker and drop, which fails the test. With none, the test is marked
	/// correct and finishes.
	/// </summary>
	private void ErrorJudge(){
		if (m_ErrorTargetIst.Count > 0) {
			StartCoroutine (ErrorFlicker (m_ErrorTargetIst, "Enter",0.25f));
		} else {
			m_currentTestIsCorrect = true;
			InvokeFinish ();
		}
	}

	/// <summary>
	/// Waits 1.5 s, then flashes the sprite at Path red, brown, red at FlickerTime spacing, leaving
	/// it red; with 0.25 s the flicker ends 2.25 s after the start and the drop begins.
	/// </summary>
	IEnumerator ErrorFlicker(List<GameObject> Ist,string Path,float FlickerTime){
		yield return new WaitForSeconds (1.5f);
		for (int i = 0; i < Ist.Count; i++) {
			Ist [i].transform.Find (Path).GetComponent<SpriteRenderer> ().color = m_TargetErrorColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		for (int i = 0; i < Ist.Count; i++) {
			Ist [i].transform.Find (Path).GetComponent<SpriteRenderer> ().color = m_TargetChangeColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		for (int i = 0; i < Ist.Count; i++) {
			Ist [i].transform.Find (Path).GetComponent<SpriteRenderer> ().color = m_TargetErrorColor;
		}
		yield return new WaitForSeconds (FlickerTime);
		ErrorDropOut (m_CurrentType [m_currentTest]);
	}

	/// <summary>
	/// Marks the test failed and sets the point where the failure beacon appears. With too few
	/// pieces, the chosen shape drops until its Target sprite rests on the ground, and the piece
	/// group follows by the offset computed here. Otherwise the leftover pieces fall, staggered by
	/// 0.1 s. Side pieces stop at half the first leftover's Enter height above the ground and angle
	/// pieces at its full height.
	/// </summary>
	private void ErrorDropOut(int type){
		m_currentTestIsCorrect = false;
		if (m_RightTargetIst.Count < m_AllCloseDotIst.Count) {
			m_ErrorGoalDot.transform.position = new Vector3 (m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x, 0, 0);
			float num = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;
			iTween.MoveTo (m_ELASTargetObject, iTween.Hash ("y", num, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo (m_SelectTargetGroup, iTween.Hash ("y", num - m_TargetGoalDot.transform.position.y + 1, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
		} else if(type == 0){
			// This branch and the next read m_ErrorTargetIst[0], so they need at least one
			// leftover piece.
			m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
			float num = m_ELASGround.transform.position.y + m_ErrorTargetIst [0].transform.Find ("Enter").GetComponent<SpriteRenderer> ().bounds.extents.y;
			for (int i = 0; i < m_ErrorTargetIst.Count; i++) {
				if (i == 0) {
					if (i == m_ErrorTargetIst.Count - 1) {
						// Only the last falling piece calls InvokeFinish, so Finish runs once even
						// when a single piece falls.
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", num , "time", 1, "delay", 0.5f+i*0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					} else {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", num , "time", 1, "delay", 0.5f+i*0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				} else {
					if (i == m_ErrorTargetIst.Count - 1) {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", num , "time", 1, "delay", 0.5f+i*0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					} else {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", num , "time", 1, "delay", 0.5f+i*0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				}
			}
		} else if (type == 1) {
			m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
			float num = m_ELASGround.transform.position.y + m_ErrorTargetIst [0].transform.Find ("Enter").GetComponent<SpriteRenderer> ().bounds.size.y;
			for (int i = 0; i < m_ErrorTargetIst.Count; i++) {
				if (i == 0) {
					if (i == m_ErrorTargetIst.Count - 1) {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", num , "time", 1, "delay", 0.5f+i*0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					} else {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", num , "time", 1, "delay", 0.5f+i*0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				} else {
					if (i == m_ErrorTargetIst.Count - 1) {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", num , "time", 1, "delay", 0.5f+i*0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					} else {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", num , "time", 1, "delay", 0.5f+i*0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				}
			}
		}
	}

	/// <summary>
	/// Gives the last animation 0.5 s to settle before Finish.
	/// </summary>
	private void InvokeFinish(){
		Invoke ("Finish", 0.5f);
	}

	/// <summary>
	/// Shows the player again. On success the counter advances and the progress becomes
	/// m_currentTest/7, so after the third correct test it is 3/7, about 0.43. On failure the
	/// beacon is shown at the drop point and the failure status runs; m_currentTest stays, so the
	/// next build replays the same test.
	/// </summary>
	private void Finish() {
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float statusProgress = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (statusProgress);
		} else {
			UpdatePlayerOnSuccess ();
			p_beaconMiddle.SetActive (true);
			FailedEffect ();
			UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Uses the point ErrorDropOut stored, so it must run after that method.
	/// </summary>
	private void FailedEffect() {
		p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
	}

	/// <summary>
	/// Destroys every per-test object and empties every per-test list. Destroying the two groups
	/// also removes the pieces, the cancel button and the shape buttons under them. The background,
	/// ground and goal-dot holder are kept.
	/// </summary>
	private void ClearALLTarget(){
		if (m_ELASTargetObject != null) {
			GameObject.Destroy (m_ELASTargetObject);
		}
		if (m_SelectTargetGroup != null) {
			GameObject.Destroy (m_SelectTargetGroup);
		}
		if (m_TargetButtonGroup != null) {
			GameObject.Destroy (m_TargetButtonGroup);
		}
		if (m_ELASNumberPanel != null) {
			GameObject.Destroy (m_ELASNumberPanel);
		}
		if (m_ELASelectTargetPanel != null) {
			GameObject.Destroy (m_ELASelectTargetPanel);
		}
		if (m_ELASContrastTargetObject != null) {
			GameObject.Destroy (m_ELASContrastTargetObject);
		}
		if (m_TopPanelTarget != null) {
			Destroy (m_TopPanelTarget);
		}
		m_SelectTargetIst.Clear ();
		m_AllTargetDotIst.Clear ();
		m_AllCloseDotIst.Clear ();
		m_RightTargetIst.Clear ();
		m_ErrorTargetIst.Clear ();
		m_TargetButtonIst.Clear ();
	}

	/// <summary>
	/// Clears the old test, reopens input and builds the test at the current m_currentTest.
	/// </summary>
	protected override void NewTest() {
		ClearALLTarget ();
		m_duringAnimation = false;
		m_IsSelectButtonClick = null;
		BuildSectionUI ();
	}
}
