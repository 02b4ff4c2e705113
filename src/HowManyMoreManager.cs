/*
 * Runs a balance-bridge counting exercise. Each of m_maxTest rounds puts two pans of stones on a
 * tilting bridge, and the player must make both pans hold the same number, either by adding stones
 * to a pan or, in one round type, by cutting stones from the heavier pan. Start loads the prefabs
 * and generates every round's counts up front; BuildSectionUI then builds the round at
 * m_currentTest, and StartBridgeType opens the bridge. MouseActions routes each click by the
 * clicked object's parent name and, on a commit, starts coroutines and iTween chains whose
 * callbacks change LeftTargetNum and RightTargetNum and re-tilt the bridge. Once both sides are
 * finished, the bridge closes, JudgeResult compares the counts and Finish reports the result,
 * while m_duringAnimation keeps input out during all of these timed chains.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// All round state lives in fields shared by the build methods, the input handlers and the iTween
/// or Invoke callbacks. Those callbacks are reached through method-name strings, so renaming a
/// method such as EndMoveInvoke_Left or ReviseOffset breaks its chain without a compile error.
/// </summary>
public class HowManyMoreManager : SectionManager {

	//通用变量

	//AI
	//控制前后环节的参数
	private GameObject m_buttonName;                         //将要操作的对象
	/// <summary>
	/// Count chosen by the player, parsed from the clicked object's name. Select stones are named 1
	/// to 10 and cancel buttons 0, so for them the number is how many stones move. For a basket
	/// stone it is the position, counting from 1, from which stones are cut.
	/// </summary>
	private int m_buttonClickNumber;                                            //确定点击的参数
	/// <summary>
	/// Stagger delay shared by both move coroutines. Each coroutine resets it to zero and adds 0.5
	/// s per stone, so stone i starts 0.5 × (i + 1) s after the coroutine's opening wait.
	/// </summary>
	private float m_delayTime;
	//判断Bridge指向的参数
	private int LeftTargetNum;
	private int RightTargetNum;
	//平板独自
	private bool m_IsLeftFinish;
	private bool m_IsRightFinish;
	
	//关卡
	private int m_currentLevel;
	private int m_currentTest;														//第几个练习题
	private bool m_currentTestIsCorrect;                                            //第几个练习题是否正确
	private int m_maxResult = 10;
	/// <summary>
	/// Rounds per session. It sizes the generated count arrays and is the denominator of the
	/// progress ratio passed to the status bar.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_duringAnimation;
	//关卡组
	private int[] m_LevelTypes;
	private int[] m_BasketNumbers_Left;
	private int[] m_BasketNumbers_Right;
	/// <summary>
	/// Scratch values for the random draws in InitGameVariables, kept only until a draw is
	/// accepted.
	/// </summary>
	private int m_TempBasketNumbers_Left;
	private int m_TempBasketNumbers_Right;


	//背景
	//目标的长宽
	private float m_targetBorderX;
	private float m_targetBorderY;


	//托盘与侧秤列表
	private List<GameObject> m_BasketIst_Left = new List<GameObject>();
	private List<GameObject> m_BasketIst_Right = new List<GameObject>();
	//平板石头列表
	private List<GameObject> m_SelectStoneIst = new List<GameObject>();
	private List<GameObject> m_SelectStoneIst_Left = new List<GameObject>();
	private List<GameObject> m_SelectStoneIst_Right = new List<GameObject>();
	//点列表
	private List<GameObject> m_BasketDotIst_Left = new List<GameObject>();
	private List<GameObject> m_BasketDotIst_Right = new List<GameObject>();
	/// <summary>
	/// Stones picked by the current commit that are about to move. For an add these are the first N
	/// select stones; for a cut they are the tail of the right pan.
	/// </summary>
	private List<GameObject> m_SelectRightIst = new List<GameObject>();

	private Color32 m_LineColor = new Color32(60,120,210,255);
	/// <summary>
	/// Basket tints: the translucent one marks a pan still waiting for input, and the opaque one
	/// marks a finished pan.
	/// </summary>
	private Color32 m_WaitSelectColor = new Color32(35,60,82,100);
	private Color32 m_FinishSelectColor = new Color32(35,60,82,255);


	//目标Prefab
	private GameObject m_BridgePrefab;
	private GameObject m_BasketPrefab;
	private GameObject m_CancelButtonPrefab;
	private GameObject m_FunctionGotPrefab;
	private GameObject m_ShovelPrefab;
	private GameObject m_StonePrefab;
	private GameObject m_IntervalPrefab;


	//目标对象
	private GameObject m_Bridge;
	private GameObject m_Bridge_Middle;
	private GameObject m_Bridge_Middle_LeftDot;
	private GameObject m_Bridge_Middle_RightDot;
	private GameObject m_Basket_Left;
	private GameObject m_Basket_Right;
	private GameObject m_FunctionGot;
	private GameObject m_CancelButton;
	private GameObject m_CancelButton_Left;
	private GameObject m_CancelButton_Right;
	private GameObject m_Shovel;
	private GameObject m_Stone;
	private GameObject m_Interval;
	/// <summary>
	/// Empty parents for the select stones and cancel buttons. MouseActions routes a click by
	/// matching these names, so the names given in InitGroup and the strings in the handlers must
	/// agree letter for letter.
	/// </summary>
	private GameObject m_SelectSroneGroup;											//父节点
	private GameObject m_SelectSroneGroup_Left;									    //父节点
	private GameObject m_SelectSroneGroup_Right;									//父节点


	private GameObject m_BridgeGoalDot;                                             //桥目标点
	//平板将要操作的目标点
	private GameObject m_SelectTargetGoalDot;
	/// <summary>
	/// Anchor points under m_FunctionGot. They are found on the first round and moved to fixed
	/// positions every round by InitPritAndAllDot.
	/// </summary>
	private GameObject m_LeftSelectTargetGoalDot;
	private GameObject m_RightSelectTargetGoalDot;
	private GameObject m_CutTargetGoalDot;                                          //切割目标点

	//背景Prefab
	private GameObject m_BackGroundPrefab;
	//背景变量
	private GameObject m_BackGround;
	/// <summary>
	/// Optional overlay made from the background prefab's Top child and drawn above the playfield.
	/// </summary>
	private GameObject m_BackGroundTop;

	/// <summary>
	/// Layouts for the arranging methods. Each method handles only its own subset; any other value
	/// falls through its switch and leaves positions unchanged.
	/// </summary>
	private enum ArrangeType{OneRowRandomNumHorizontal,OneRowRandomNumVertical,CentreArrangeHorizontal,CentreArrangeVertical,MoreRowFixedNumHorizontal,MoreRowFixedNumVertical};

	//游戏入口
	private void Start() {
		// Order matters here. The prefabs must be loaded before InitBackGround reads the stone
		// size and instantiates FunctionGot. InitGameVariables must fill the count arrays before
		// BuildSectionUI indexes them with m_currentTest, which is reset to 0 here.
		BuildCommonUI();
		
		m_currentTest = 0;
        LoadAssetBundle();
		InitAllfont();
		InitBackGround();
		InitGameVariables();
		BuildSectionUI();
	}
	//加载对象
	protected override void LoadAssetBundle() {

		// Each asset name must match the bundle exactly. A missing name leaves the field null, and
		// the first code that instantiates or reads it fails.
		m_BridgePrefab = p_assetBundle.LoadAsset<GameObject>("HowManyMoreManagerBridge");
		m_BasketPrefab = p_assetBundle.LoadAsset<GameObject>("HowManyMoreManagerBasket");
		m_CancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("HowManyMoreManagerCancelButton");
		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("HowManyMoreManagerFunctionGot");
		m_ShovelPrefab = p_assetBundle.LoadAsset<GameObject>("HowManyMoreManagerShovel");
		m_StonePrefab = p_assetBundle.LoadAsset<GameObject>("HowManyMoreManagerStone");
		m_IntervalPrefab = p_assetBundle.LoadAsset<GameObject> ("HowManyMoreManagerInterval");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject> ("BG_012002");
		
	}
	//初始化字体
	private void InitAllfont() {
	}
	//选择背景
	private void ChangeBackGround(GameObject BG) {
		
		// Reuses the scene object named Background rather than creating one. Only the sprite is
		// copied from the given prefab, and it is drawn at order 0, behind everything else.
		float position_y = p_statusBarTop;
		m_BackGround = GameObject.Find ("Background");
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;
		
		// When the prefab has a Top child, its sprite becomes a separate overlay at order 90,
		// parented to the background. The overlay's centre sits half its own height below
		// p_statusBarTop, so its top edge meets that line.
		if (BG.transform.Find ("Top") != null) {
			m_BackGroundTop = new GameObject ("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer> ();
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer> ().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			m_BackGroundTop.transform.localPosition = new Vector3 (0, position_y - m_BackGroundTop.GetComponent<Renderer> ().bounds.extents.y, 0);
		} else {
			Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
		}
		
	}
	//初始化场景背景和起点
	private void InitBackGround() {
		float position_y = p_statusBarTop;
		//背景
		//底图设置
		ChangeBackGround (m_BackGroundPrefab);
		//功能背景对象
		m_FunctionGot = Instantiate(m_FunctionGotPrefab);
		m_FunctionGot.name = "FunctionGot";
		m_FunctionGot.transform.position = Vector3.zero;
		//获取目标长宽方便计算
		m_targetBorderX = m_StonePrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.x;
		m_targetBorderY = m_StonePrefab.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.size.y;
	}
	//传参到leveldata脚本
	protected override void InitGameVariables() {

		//获取参数并初始化对象，大小为m_maxTest
		m_currentLevel = GameController.Instance.currentLevel;
		m_LevelTypes = new int[m_maxTest];
		m_BasketNumbers_Left = new int[m_maxTest];
		m_BasketNumbers_Right = new int[m_maxTest];
		//连续变量判断
		bool m_break_Left = false;
		bool m_break_Right = false;
		for(int i = 0;i < m_maxTest;i ++){
			if(m_currentLevel == 0){
				//0-6操作
				m_LevelTypes[i] = 0;
			}else if(m_currentLevel == 1){
				//1-10操作
				m_LevelTypes[i] = 1;
			}else if(m_currentLevel == 2){
				//大到小操作
				m_LevelTypes[i] = 2;
			}
			//左判断
			m_break_Left = true;
			// Left count: types 0 and 2 draw from 0 to 5 and type 1 from 0 to 10, because
			// Random.Range with int bounds excludes the upper bound. A draw equal to the previous
			// round's left count is redrawn, so neighbouring rounds never repeat it. For example,
			// after a left count of 3, a draw of 3 loops again and a draw of 2 is kept.
			while(m_break_Left){
				//大到小和常规加法（左侧，偏小）
				if(m_LevelTypes[i] == 0 || m_LevelTypes[i] == 2){
					m_TempBasketNumbers_Left = UnityEngine.Random.Range(0,6);
				}
				//常规加法（右侧，偏大）
				else if(m_LevelTypes[i] == 1){
					m_TempBasketNumbers_Left = UnityEngine.Random.Range(0,11);
				}
				if(i == 0){
					m_BasketNumbers_Left[i] = m_TempBasketNumbers_Left;
					m_break_Left = false;
				}
				//去重复
				else if(m_TempBasketNumbers_Left != m_BasketNumbers_Left[i - 1])
				{
					m_BasketNumbers_Left[i] = m_TempBasketNumbers_Left;
					m_break_Left = false;
				}
			}
			//右判断
			m_break_Right = true;
			// Right count: types 0 and 2 draw from left + 1 to 10, so the right pan always starts
			// heavier; with left 2 the range is 3 to 10. Type 1 draws from 0 to 10, so either pan
			// may be heavier. A draw equal to this round's left count or the previous round's
			// right count is redrawn, so the two pans never start balanced.
			while(m_break_Right){
				//大到小和常规加法（左侧，偏小）
				if(m_LevelTypes[i] == 0 || m_LevelTypes[i] == 2){
					m_TempBasketNumbers_Right = UnityEngine.Random.Range(m_BasketNumbers_Left[i] + 1,11);
				}
				//常规加法（右侧）
				else if(m_LevelTypes[i] == 1){
					m_TempBasketNumbers_Right = UnityEngine.Random.Range(0,11);
				}
				if(m_TempBasketNumbers_Right != m_BasketNumbers_Left[i]){
					if(i == 0){
						m_BasketNumbers_Right[i] = m_TempBasketNumbers_Right;
						m_break_Right = false;
					}
					//去重复
					else if(m_TempBasketNumbers_Right != m_BasketNumbers_Right[i - 1])
					{
						m_BasketNumbers_Right[i] = m_TempBasketNumbers_Right;
						m_break_Right = false;
					}
				}
			}
		}
	}
	//初始化点
	private void InitPritAndAllDot(){
		// The anchors are found by name only on the first round. Later rounds reuse the cached
		// references, which stay valid because FunctionGot is never destroyed.
		if (m_currentTest == 0) {
			m_BridgeGoalDot = m_FunctionGot.transform.Find("BridgeGoalDot").gameObject;
			m_SelectTargetGoalDot = m_FunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
			m_LeftSelectTargetGoalDot = m_FunctionGot.transform.Find ("LeftSelectTargetGoalDot").gameObject;
			m_RightSelectTargetGoalDot = m_FunctionGot.transform.Find ("RightSelectTargetGoalDot").gameObject;
			m_CutTargetGoalDot = m_FunctionGot.transform.Find ("CutTargetGoalDot").gameObject;
		}
		// Fixed world positions: the bridge above centre, the single select row low and to the
		// left, the two type-1 rows on either side of x = 0, and the cut row at the bottom centre.
		m_BridgeGoalDot.transform.position = new Vector3 (0, 2, 0);
		m_SelectTargetGoalDot.transform.position = new Vector3 (-4.5f,-5,0);
		m_LeftSelectTargetGoalDot.transform.position = new Vector3 (-6,-5,0);
		m_RightSelectTargetGoalDot.transform.position = new Vector3 (2,-5,0);
		m_CutTargetGoalDot.transform.position = new Vector3 (0,-5,0);
	}
	//初始化关卡UI
	protected override void BuildSectionUI() {
		//调用初始化player
		InitPlayer();
		//调用初始化点
		InitPritAndAllDot();
		//调用初始化父对象
		InitGroup();
		//调用初始化桥
		InitBridge();
		//经过测试，ref为第一个托盘
		//以大于为中心，全石头无操作，前面没有提示任何操作。只有最后一个可以操作去除。去除后，最后显示中央的电池。
		if(m_LevelTypes[m_currentTest] == 0){
			//调用生成托盘
			InitBasket(ref m_Basket_Left,m_Bridge_Middle_LeftDot,m_WaitSelectColor,m_BasketDotIst_Left);
			//调用生成托盘
			InitBasket(ref m_Basket_Right,m_Bridge_Middle_RightDot,m_FinishSelectColor,m_BasketDotIst_Right);
			//调用生成石头，子对象为托盘的Parent
			InitBasketStone(m_BasketNumbers_Left[m_currentTest],m_Basket_Left.transform.Find("Parent").gameObject,m_BasketIst_Left,m_BasketDotIst_Left,false);
			//调用生成石头
			InitBasketStone(m_BasketNumbers_Right[m_currentTest],m_Basket_Right.transform.Find("Parent").gameObject,m_BasketIst_Right,m_BasketDotIst_Right,false);
			//调用生成撤退按钮
			InitCancelButton(ref m_CancelButton,m_SelectSroneGroup,m_SelectTargetGoalDot);
			//动态调整参数后输出石头，给按钮添加脚本
			//显示数字小于十的石子，一个行且数量随机
			InitSelectStone(m_SelectSroneGroup,m_SelectStoneIst,m_SelectTargetGoalDot,0);
			// Type 0 only adds to the left pan, so the right side counts as finished from the
			// start and the first left commit can close the bridge.
			m_IsRightFinish = true;
		}
		//以小于为中心，全石头无操作。同时有两个操作按钮，最后只会显示一个。最后显示中央电池
		else if(m_LevelTypes[m_currentTest] == 1){
			//调用生成托盘
			InitBasket(ref m_Basket_Left,m_Bridge_Middle_LeftDot,m_WaitSelectColor,m_BasketDotIst_Left);
			//调用生成托盘
			InitBasket(ref m_Basket_Right,m_Bridge_Middle_RightDot,m_WaitSelectColor,m_BasketDotIst_Right);
			//调用生成石头
			InitBasketStone(m_BasketNumbers_Left[m_currentTest],m_Basket_Left.transform.Find("Parent").gameObject,m_BasketIst_Left,m_BasketDotIst_Left,false);
			//调用生成石头
			InitBasketStone(m_BasketNumbers_Right[m_currentTest],m_Basket_Right.transform.Find("Parent").gameObject,m_BasketIst_Right,m_BasketDotIst_Right,false);
			//调用生成撤退按钮
			InitCancelButton(ref m_CancelButton_Left,m_SelectSroneGroup_Left,m_LeftSelectTargetGoalDot);
			//顺序生成石头，给按钮添加脚本
			//最大值为10
			InitSelectStone(m_SelectSroneGroup_Left,m_SelectStoneIst_Left,m_LeftSelectTargetGoalDot,1);
			//调用生成撤退按钮
			InitCancelButton(ref m_CancelButton_Right,m_SelectSroneGroup_Right,m_RightSelectTargetGoalDot);
			//顺序生成石头，给按钮添加脚本
			//最大值为10
			InitSelectStone(m_SelectSroneGroup_Right,m_SelectStoneIst_Right,m_RightSelectTargetGoalDot,1);
			//初始化间隔条
			InitInterval();
		}
		//以大于为中心，会显示一个石头，全石头可操作。最后显示中央电池
		else if(m_LevelTypes[m_currentTest] == 2){
			//调用生成托盘
			InitBasket(ref m_Basket_Left,m_Bridge_Middle_LeftDot,m_FinishSelectColor,m_BasketDotIst_Left);
			//调用生成托盘
			InitBasket(ref m_Basket_Right,m_Bridge_Middle_RightDot,m_WaitSelectColor,m_BasketDotIst_Right);
			//调用生成石头
			InitBasketStone(m_BasketNumbers_Left[m_currentTest],m_Basket_Left.transform.Find("Parent").gameObject,m_BasketIst_Left,m_BasketDotIst_Left,false);
			//调用生成石头
			InitBasketStone(m_BasketNumbers_Right[m_currentTest],m_Basket_Right.transform.Find("Parent").gameObject,m_BasketIst_Right,m_BasketDotIst_Right,true);
			// Type 2 only cuts from the right pan, whose stones were made clickable just above, so
			// the left side starts finished.
			m_IsLeftFinish = true;
		}
		// Seeds the live counts and opens the bridge. It runs for every type once the round's
		// objects exist.
		StartBridgeType ();
	}
	//初始化物理属性和位置
	private void InitPlayer() {
		// The player is configured but kept hidden; Finish shows it after InvokeFinish has placed
		// it on the bridge.
		p_player.GetComponent<Rigidbody2D> ().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D> ().size = new Vector2 (1, 2);
		p_player.SetActive(false);
		p_player.transform.localScale = new Vector3 (0.8f,0.8f,0.8f);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 15;
	}
	//初始化父对象
	private void InitGroup(){
		// Fresh empty parents at the origin each round. Because they sit at the origin, a local
		// position set on a child equals its world position. The right group's name differs from
		// the other two in the case of one letter, and the handlers match that exact spelling.
		m_SelectSroneGroup_Left = new GameObject ("SelectSroneGroup_Left");
		m_SelectSroneGroup_Left.transform.position = Vector3.zero;
		m_SelectSroneGroup_Right = new GameObject ("SelectsroneGroup_Right");
		m_SelectSroneGroup_Right.transform.position = Vector3.zero;
		m_SelectSroneGroup = new GameObject ("SelectSroneGroup");
		m_SelectSroneGroup.transform.position = Vector3.zero;
	}
	//初始化桥
	private void InitBridge() {
		// The bridge appears at m_BridgeGoalDot, so InitPritAndAllDot must run first. Its Middle
		// part and the LeftDot and RightDot under it are cached, because the baskets hang from
		// those dots and the tilt rotates Middle.
		m_Bridge = Instantiate(m_BridgePrefab);
		m_Bridge.name = "Bridge";
		m_Bridge.transform.position = m_BridgeGoalDot.transform.position;
		m_Bridge_Middle = m_Bridge.transform.Find ("Middle").gameObject;
		m_Bridge_Middle_LeftDot = m_Bridge_Middle.transform.Find ("LeftDot").gameObject;
		m_Bridge_Middle_RightDot = m_Bridge_Middle.transform.Find ("RightDot").gameObject;
	}
	//初始化托盘
	private void InitBasket(ref GameObject m_Basket,GameObject Parent,Color32 color,List<GameObject> DotIst) {
		
		// m_Basket is passed by ref so the caller's field receives the new basket, which takes the
		// given parent's position. Every child of its Dot node is first moved to one common local
		// point and added to DotIst, then arranged from there.
		if(Parent)
		{
			//m_Basket实例化
			m_Basket = Instantiate(m_BasketPrefab);
			m_Basket.name = "Basket";
			//父对象为Middle的右小圆点
			m_Basket.transform.parent = Parent.transform;
			// The dots are then laid out in rows of 4, three quarters of a stone apart, with each
			// new row three quarters of a stone higher than the one before. With 6 dots, that
			// gives 4 in the bottom row and 2 above; the n-th stone of the pan later lands on dot
			// n.
			m_Basket.transform.localPosition = Vector3.zero;
			//获取子对象Dot并设置位置
			for(int i = 0;i < m_Basket.transform.Find("Dot").childCount;i++)
			{
				//设置子对象位置
				m_Basket.transform.Find("Dot").GetChild(i).localPosition = new Vector3(-m_targetBorderX * 1.5f * 0.75f,-4.85f,0);
				//添加点到列表
				DotIst.Add(m_Basket.transform.Find("Dot").GetChild(i).gameObject);
			}
			//调用排列  托盘上6个点，必须要分两列排列，后面的调整为更改Call的形式
			ArrangeTarget(DotIst,m_targetBorderX * 0.75f,m_targetBorderY * 0.75f,ArrangeType.MoreRowFixedNumHorizontal,DotIst.Count,4);
			//调用着色
			BasketColor(m_Basket,color);
		}else{
			Debug.LogError("目标父节点为空 ---" + Parent.name +"---");
		}
	}
	//托盘着色
	private void BasketColor(GameObject obj,Color32 color) {
		// Tints the back, front and pole sprites together; this is how a pan shows whether it
		// still waits for input.
		obj.transform.Find("Basket_Back").GetComponent<SpriteRenderer>().color = color;
		obj.transform.Find("Basket_Before").GetComponent<SpriteRenderer>().color = color;
		obj.transform.Find("Pole").GetComponent<SpriteRenderer>().color = color;
	}
	//初始化石头
	private void InitBasketStone(int Num,GameObject Parent,List<GameObject> Ist,List<GameObject> TargetDotIst,bool IsControl) {
		
		// Creates Num stones named 1 to Num on the first Num basket dots, so TargetDotIst must
		// hold at least Num entries. They show their Enter look. Only with IsControl (the right
		// pan in type 2) do they get OnMouseAction, the component this class attaches to every
		// clickable object. Their parent named Parent then routes clicks into the cut branch of
		// the handlers.
		for(int i = 0;i < Num;i ++){
			//实例化source
			m_Stone = Instantiate(m_StonePrefab);
			//设置数字
			m_Stone.name = (i+1).ToString();
			//父对象为托盘的Parent
			m_Stone.transform.parent = Parent.transform;
			//设置石头位置为点的位置
			m_Stone.transform.position = TargetDotIst[i].transform.position;
			//设置石头大小
			m_Stone.transform.localScale = new Vector3(0.75f,0.75f,0.75f);
			//设置选中石头为当前状态
			m_Stone.transform.Find("Enter").gameObject.SetActive(true);
			m_Stone.transform.Find("Idle").gameObject.SetActive(false);
			//AI控制版本
			if(IsControl){
				m_Stone.AddComponent<OnMouseAction>();
			}
			
			// List order matches dot order, which the cut code relies on when it takes stones from
			// index N−1 onward.
			Ist.Add(m_Stone);
		}
	}
	//初始化平板石头
	private void InitSelectStone(GameObject Parent,List<GameObject> Ist,GameObject Pos,int Arrange) {
		// Always makes ten stones named 1 to 10; on hover or click, the name is parsed to give how
		// many stones are chosen. All start at Pos and are then spread by ArrangeTarget from the
		// first stone's position.
		for(int i = 0;i < 10;i ++){
			//实例化source
			m_Stone = Instantiate(m_StonePrefab);
			m_Stone.name = (i+1) .ToString();
			//父对象为台秤的Parent
			m_Stone.transform.parent = Parent.transform;
			//设置石头位置为点的位置
			m_Stone.transform.localPosition = Pos.transform.position;
			m_Stone.AddComponent<OnMouseAction>();
			//设置选中石头为当前状态
			m_Stone.transform.Find("Enter").gameObject.SetActive(false);
			m_Stone.transform.Find("Idle").gameObject.SetActive(true);

			// Both layouts use a 1 × 0.6 collider; the single row shifts it 0.1 right, and the
			// two-row layout also shifts it 0.05 down.
			if(Arrange == 0){
				//重设碰撞体积
				m_Stone.GetComponent<BoxCollider2D> ().size = new Vector2 (1,0.6f);
				m_Stone.GetComponent<BoxCollider2D> ().offset = new Vector2 (0.1f,0);
			}else if(Arrange == 1){
				m_Stone.GetComponent<BoxCollider2D> ().size = new Vector2 (1,0.6f);
				m_Stone.GetComponent<BoxCollider2D> ().offset = new Vector2 (0.1f,-0.05f);
			}

			Ist.Add(m_Stone);
		}
		//排成一行数没有规律
		if(Arrange == 0){
			// Layout 0 is one row with one unit between stones, running right from Pos. Layout 1
			// is rows of 5, one unit apart, with the second row 0.6 below, so stones 1 to 5 sit on
			// top and 6 to 10 beneath them.
			ArrangeTarget(Ist,1f,0,ArrangeType.OneRowRandomNumHorizontal);
		}else if(Arrange == 1){
			ArrangeTarget(Ist,1f,-0.6f,ArrangeType.MoreRowFixedNumHorizontal,Ist.Count,5);
		}
	}
	//初始化撤退按钮
	private void InitCancelButton(ref GameObject Obj,GameObject Parent,GameObject Pos) {
		// Named 0, so choosing it parses to zero stones and commits the side without moving
		// anything. It sits one unit left of the first stone in the same group, so it routes
		// through the same branch as the stones.
		Obj = Instantiate(m_CancelButtonPrefab);
		Obj.name = "0";
		Obj.transform.parent = Parent.transform;
		Obj.transform.position = new Vector3(Pos.transform.position.x - 1f,Pos.transform.position.y,0);
		Obj.AddComponent<OnMouseAction>();
	}
	//初始化间隔条
	private void InitInterval() {
		// Divider at x 0, between the left type-1 row starting at x −6 and the right row starting
		// at x 2.
		m_Interval = Instantiate(m_IntervalPrefab);
		m_Interval.name = "Interval";
		m_Interval.transform.position = new Vector3(0,-4.9f,0);
		m_Interval.transform.localScale = Vector3.one;
	}
	//初始化铲子
	private void InitShovel() {
		// Creates the shovel; ClearALLTarget destroys it when present.
		m_Shovel = Instantiate(m_ShovelPrefab);
		m_Shovel.name = "Shovel";
	}
	//整体换父对象
	private void TransferParent(List<GameObject> obj,GameObject Target) {
		// Reparents every object in the list to Target; assigning Transform.parent keeps each
		// object's world position.
		for(int i = 0;i < obj.Count;i ++){
			obj[i].transform.parent = Target.transform;
		}
	}
	//判断方向
	private void GravityBalanceRotate(int LeftNum,int RightNum,float DelayTime) {
		// Tilt is 1.5 degrees per stone of difference, clamped to ±10 stones, so at most ±15
		// degrees. For example, left 3 and right 7 give −4, a target of −6 degrees. Running tweens
		// are stopped first so a new count replaces a tilt in progress, and both baskets are
		// turned back to z 0 while Middle tilts.
		int Sum = Mathf.Clamp(LeftNum - RightNum,-10,10);
		if(m_Bridge_Middle){
			iTween.Stop(m_Bridge_Middle);
			iTween.RotateTo(m_Bridge_Middle,iTween.Hash("z",Sum * 1.5f,"time",0.5f,"delay",DelayTime,"easetype",iTween.EaseType.easeOutCubic));
			if(m_Basket_Left){
				iTween.Stop(m_Basket_Left);
				iTween.RotateTo(m_Basket_Left,iTween.Hash("z",0,"time",0.5f,"delay",DelayTime,"easetype",iTween.EaseType.easeOutCubic));
			}else{
				Debug.LogError("不存在可控物体---" + "m_Basket_Left" + "---");
			}
			if(m_Basket_Right){
				iTween.Stop(m_Basket_Right);
				iTween.RotateTo(m_Basket_Right,iTween.Hash("z",0,"time",0.5f,"delay",DelayTime,"easetype",iTween.EaseType.easeOutCubic));
			}else{
				Debug.LogError("不存在可控物体---" + "m_Basket_Right" + "---");
			}
		}else{
			Debug.LogError("不存在可控物体---" + "m_Bridge_Middle" + "---");
		}
	}
	//开始时的桥分开
	private void StartBridgeType() {
		
		// Locks input while the two bridge halves slide 0.5 apart after a 1 s delay; the Right
		// tween's completion calls StartBridgeTypeAfter at about 2 s to unlock. The live counts
		// are seeded from this round's generated values. The tilt starts at 1.5 s, while the
		// halves are still moving.
		m_duringAnimation = true;
		
		float Time = 1;
		iTween.MoveBy(m_Bridge.transform.Find("Left").gameObject,iTween.Hash("x", -0.5f, "time", Time,"delay",1, "easetype", iTween.EaseType.easeOutCubic));
		iTween.MoveBy(m_Bridge.transform.Find("Right").gameObject,iTween.Hash("x", 0.5f, "time", Time,"delay",1, "easetype", iTween.EaseType.easeOutCubic,"oncomplete","StartBridgeTypeAfter","oncompletetarget",this.gameObject));
		
		LeftTargetNum = m_BasketNumbers_Left[m_currentTest];
		RightTargetNum = m_BasketNumbers_Right[m_currentTest];
		GravityBalanceRotate(LeftTargetNum,RightTargetNum,1.5f);
	}
	//开始结束后执行
	private void StartBridgeTypeAfter() {
		// Completion callback of the opening tween named in StartBridgeType; input is accepted
		// from here on.
		m_duringAnimation = false;
	}
	//结束时桥的动画
	private void EndBridgeType() {
		// Slides the halves back by the same 0.5 they opened, with no delay, closing the bridge
		// before the result is judged.
		float Time = 1;
		//桥两侧显示
		iTween.MoveBy(m_Bridge.transform.Find("Left").gameObject,iTween.Hash("x", 0.5f, "time", Time, "easetype", iTween.EaseType.easeOutCubic));
		iTween.MoveBy(m_Bridge.transform.Find("Right").gameObject,iTween.Hash("x", -0.5f, "time", Time, "easetype", iTween.EaseType.easeOutCubic));
	}
	//分组物体横向排列 Ist：物体列表；ObjdistanceX： 列表中每两个物体之间的距离；SeveralGroup：迭代几个时分组； GroupObjdistanceX ：分组后，额外增加的偏移。
	private void GroupArrangeTarget(List<GameObject> Ist,float ObjdistanceX,int SeveralGroup,float GroupObjdistanceX){
		// Chains positions rightward from the first item, which keeps its place, one ObjdistanceX
		// per step. Each index that is a multiple of SeveralGroup and above 1 gets
		// GroupObjdistanceX extra. With SeveralGroup 5, distance 1 and gap 0.5, items 1 to 4 each
		// sit 1 after the previous one, and item 5 sits 1.5 after item 4.
		if(Ist.Count > 0){
			for(int i = 1;i < Ist.Count;i ++){
				if(i == (i/SeveralGroup)*SeveralGroup && i > 1){
					Ist[i].transform.position = Ist[i - 1].transform.position + (GroupObjdistanceX + ObjdistanceX) * new Vector3(1,0,0);
				}else{
					Ist[i].transform.position = Ist[i - 1].transform.position + (ObjdistanceX) * new Vector3(1,0,0);
				}
			}
		}else{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	//物体的排列  各种排列 Ist：列表，ObjdistanceX：横向偏移距离，ObjdistanceY：纵向偏移距离，arrangeType：排列类型
	private void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType, int Sum, int Num){
		// Lays out rows (or columns) of Num, starting from the first item's current position; the
		// row count is Count / Num rounded up. Each outer pass places the first item of the next
		// row one cross step from the first item of the row before, then chains every later item
		// along the main axis. Later passes overwrite the tail, so with 10 items and Num 4 the
		// final rows hold items 0–3, 4–7 and 8–9.
		if(Ist.Count > 0){
			switch (arrangeType){
				// Vertical variant: columns of Num stacked by ObjdistanceY, with each new column
				// ObjdistanceX to the right.
				case ArrangeType.MoreRowFixedNumVertical:
					for(int i = 0;i < ((Ist.Count%Num)==0?(Ist.Count/Num):(Ist.Count/Num + 1));i ++){
						if(i*Num != 0){
							Ist[i*Num].transform.position = Ist[i*Num-Num].transform.position + (ObjdistanceX) * new Vector3(1,0,0);
						}
						for(int j = 1 + i * Num;j < Ist.Count;j ++){
							Ist[j].transform.position = Ist[j - 1].transform.position + (ObjdistanceY) * new Vector3(0,1,0);
						}
					}
					break;
				// Horizontal variant: rows of Num spaced by ObjdistanceX, with each new row
				// ObjdistanceY from the previous one (a negative value moves it down).
				case ArrangeType.MoreRowFixedNumHorizontal:
					for(int i = 0;i < ((Ist.Count%Num)==0?(Ist.Count/Num):(Ist.Count/Num + 1));i ++){
						if(i*Num != 0){
							Ist[i*Num].transform.position = Ist[i*Num-Num].transform.position + (ObjdistanceY) * new Vector3(0,1,0);
						}
						for(int j = 1 + i * Num;j < Ist.Count;j ++){
							Ist[j].transform.position = Ist[j - 1].transform.position + (ObjdistanceX) * new Vector3(1,0,0);
						}
					}
					break;
			}
		}else{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	//物体的排列  各种排列 Ist：列表，ObjdistanceX：横向偏移距离，ObjdistanceY：纵向偏移距离，arrangeType：排列类型
	private void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY,ArrangeType arrangeType) {
		// Single line: each item is placed one step from the item before it. The first item's
		// position is the anchor, and nothing wraps, whatever the count.
		if(Ist.Count > 0){
			switch (arrangeType){
				case ArrangeType.OneRowRandomNumHorizontal:
					for(int i = 1;i < Ist.Count;i ++){
						Ist[i].transform.position = Ist[i - 1].transform.position + (ObjdistanceX) * new Vector3(1,0,0);
					}
					break;
				case ArrangeType.OneRowRandomNumVertical:
					for(int i = 1;i < Ist.Count;i ++){
						Ist[i].transform.position = Ist[i - 1].transform.position + (ObjdistanceY) * new Vector3(0,1,0);
					}
					break;
			}
		}else{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	//左右均匀分布 Ist：物体列表；  Objdistance：每两个物体之间的距离；IsTween：是否进入动画范围；arrangeType：类型 CentreArrange
	private void CentreArrangeTarget(List<GameObject> Ist,float Objdistance,bool IsTween,ArrangeType arrangeType) {
		// Spreads items outward along one axis by moving each one by an offset from where it is,
		// rather than to a fixed spot, so the group ends up centred only if the items start
		// stacked together. With an even count, the two middle items move half a step each way and
		// the others one more step per index. Four items at 0 with step 1 end at −1.5, −0.5, 0.5
		// and 1.5. A single item is left as it is.
		if(Ist.Count > 0){
			switch (arrangeType){
				case ArrangeType.CentreArrangeHorizontal:
					if(Ist.Count == 1){
						return;
					}
					if(Ist.Count%2 == 0){
						float Designated_distance_L = Objdistance / 2;
						for(int i = Ist.Count / 2 - 1;i >= 0;i --){
							if(i == Ist.Count /2 - 1){
								if(IsTween){
									iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("x",Ist[Ist.Count/2-1].transform.position.x-Designated_distance_L,"time",1.0f,"easeType",iTween.EaseType.easeOutCubic));
								}else{
									Ist[Ist.Count/2-1].transform.localPosition = new Vector3(Ist[Ist.Count/2-1].transform.position.x-Designated_distance_L,Ist[Ist.Count/2-1].transform.position.y,Ist[Ist.Count/2-1].transform.position.z);
								}
								Designated_distance_L += Objdistance;
							}else{
								if(IsTween){
									iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x - Designated_distance_L,"easeType",iTween.EaseType.easeOutCubic,"time",1.0f));
								}else{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Designated_distance_L,Ist[i].transform.position.y,Ist[i].transform.position.z);
								}
								Designated_distance_L += Objdistance;
							}
						}
	
						float Designated_distance_R = Objdistance / 2;
						for(int i = Ist.Count / 2;i < Ist.Count;i ++){
							if(i == Ist.Count /2){
								if(IsTween){
									iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("x",Ist[Ist.Count/2].transform.position.x + Designated_distance_R,"easeType",iTween.EaseType.easeOutCubic,"time",1.0f));
								}else{
									Ist[Ist.Count/2].transform.localPosition = new Vector3(Ist[Ist.Count/2].transform.position.x + Designated_distance_R,Ist[Ist.Count/2].transform.position.y,Ist[Ist.Count/2].transform.position.z);
								}
								Designated_distance_R += Objdistance;
							}else{
								if(IsTween){
									iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x + Designated_distance_R,"easeType",iTween.EaseType.easeOutCubic,"time",1.0f));
								}else{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Designated_distance_R,Ist[i].transform.position.y,Ist[i].transform.position.z);
								}
								Designated_distance_R += Objdistance;
							}
						}
					}else{
						// Odd count: the middle item stays, and the items on either side are
						// offset by one, two and more steps. With IsTween, the target is measured
						// from this component's own transform position instead of the item's.
						float Designated_distance_L = Objdistance;
						for(int i = Ist.Count / 2 - 1;i >= 0;i --){
							if(IsTween){
								iTween.MoveTo(Ist[i],iTween.Hash("x",transform.position.x - Designated_distance_L,"easeType",iTween.EaseType.easeOutCubic,"time",1.0f));
							}else{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - Designated_distance_L,Ist[i].transform.position.y,Ist[i].transform.position.z);
							}
							Designated_distance_L += Objdistance;
						}
						float Designated_distance_R = Objdistance;
						for(int i = Ist.Count / 2 + 1;i < Ist.Count;i ++){
							if(IsTween){
								iTween.MoveTo(Ist[i],iTween.Hash("x",transform.position.x + Designated_distance_R,"easeType",iTween.EaseType.easeOutCubic,"time",1.0f));
							}else{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + Designated_distance_R,Ist[i].transform.position.y,Ist[i].transform.position.z);
							}
							Designated_distance_R += Objdistance;
						}
					}
					break;
				// The same spreading, along y.
				case ArrangeType.CentreArrangeVertical:
					if(Ist.Count == 1){
						return;
					}
					if(Ist.Count%2 == 0){
						float Designated_distance_L = Objdistance / 2;
						for(int i = Ist.Count / 2 - 1;i >= 0;i --){
							if(i == Ist.Count /2 - 1){
								if(IsTween){
									iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("y",Ist[Ist.Count/2-1].transform.position.y-Designated_distance_L,"time",1.0f,"easeType",iTween.EaseType.easeOutCubic));
								}else{
									Ist[Ist.Count/2-1].transform.localPosition = new Vector3(Ist[Ist.Count/2-1].transform.position.x,Ist[Ist.Count/2-1].transform.position.y-Designated_distance_L,Ist[Ist.Count/2-1].transform.position.z);
								}
								Designated_distance_L += Objdistance;
							}else{
								if(IsTween){
									iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y - Designated_distance_L,"easeType",iTween.EaseType.easeOutCubic,"time",1.0f));
								}else{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y - Designated_distance_L,Ist[i].transform.position.z);
								}
								Designated_distance_L += Objdistance;
							}
						}
						
						float Designated_distance_R = Objdistance / 2;
						for(int i = Ist.Count / 2;i < Ist.Count;i ++){
							if(i == Ist.Count /2){
								if(IsTween){
									iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("y",Ist[Ist.Count/2].transform.position.y + Designated_distance_R,"easeType",iTween.EaseType.easeOutCubic,"time",1.0f));
								}else{
									Ist[Ist.Count/2].transform.localPosition = new Vector3(Ist[Ist.Count/2].transform.position.x,Ist[Ist.Count/2].transform.position.y + Designated_distance_R,Ist[Ist.Count/2].transform.position.z);
								}
								Designated_distance_R += Objdistance;
							}else{
								if(IsTween){
									iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y + Designated_distance_R,"easeType",iTween.EaseType.easeOutCubic,"time",1.0f));
								}else{
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y + Designated_distance_R,Ist[i].transform.position.z);
								}
								Designated_distance_R += Objdistance;
							}
						}
					}else{
						float Designated_distance_L = Objdistance;
						for(int i = Ist.Count / 2 - 1;i >= 0;i --){
							if(IsTween){
								iTween.MoveTo(Ist[i],iTween.Hash("y",transform.position.y - Designated_distance_L,"easeType",iTween.EaseType.easeOutCubic,"time",1.0f));
							}else{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y - Designated_distance_L,Ist[i].transform.position.z);
							}
							Designated_distance_L += Objdistance;
						}
						float Designated_distance_R = Objdistance;
						for(int i = Ist.Count / 2 + 1;i < Ist.Count;i ++){
							if(IsTween){
								iTween.MoveTo(Ist[i],iTween.Hash("y",transform.position.y + Designated_distance_R,"easeType",iTween.EaseType.easeOutCubic,"time",1.0f));
							}else{
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y + Designated_distance_R,Ist[i].transform.position.z);
							}
							Designated_distance_R += Objdistance;
						}
					}
					break;
			}
		}else{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}
	//重做一轮
	private void RedoCurrentTest() {
		// Ignored while an animation runs, because NewTest destroys the objects that pending
		// tweens and Invoke callbacks still use. Otherwise the confirm button is hidden, the round
		// is marked not correct, and it is rebuilt with the same counts, since m_currentTest does
		// not change.
		if (!m_duringAnimation) {
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}
	//ios版本
	private void iOSMouseActions(GameObject sender,string eventString) {
		// The tablet flow has two steps. An enter event previews a choice and shows the confirm
		// button; a down event on that confirm button commits whatever m_buttonName last pointed
		// at. Down events on any other object do nothing here.
		switch (eventString) {
			case "enter":
				//射入时
				if(sender != p_iOSConfirmButton){
					// Cut preview: every stone in the right pan is reset, then stones from index
					// N−1 to the end are shown as cut. With 7 stones and stone 5 chosen, stones 5,
					// 6 and 7 are marked, leaving 4.
					if(m_buttonName.transform.parent.name == "Parent"){
						for(int i = m_BasketIst_Right.Count-1;i >= 0;i--){
							m_BasketIst_Right[i].transform.Find("Cut").gameObject.SetActive(false);
							m_BasketIst_Right[i].transform.Find("Enter").gameObject.SetActive(true);
						}
						m_buttonClickNumber = int.Parse(m_buttonName.name);
                        for (int i = m_BasketIst_Right.Count - 1; i >= m_buttonClickNumber - 1; i--) {
                            m_BasketIst_Right[i].transform.Find("Cut").gameObject.SetActive(true);
                            m_BasketIst_Right[i].transform.Find("Enter").gameObject.SetActive(false);
                        }
						ChangeiOSConfirmButton(true);
					}
                    // Single-row preview: all stone highlights and the cancel button's are
                    // cleared, then the chosen stone and every stone before it are lit, so
                    // choosing 4 lights stones 1 to 4.
                    if (m_buttonName.transform.parent.name == "SelectSroneGroup")
                    {
                        m_CancelButton.transform.Find("Enter").gameObject.SetActive(false);
                        m_CancelButton.transform.Find("Idle").gameObject.SetActive(true);
                        for (int i = 0; i < m_SelectStoneIst.Count; i++)
                        {
                            m_SelectStoneIst[i].transform.Find("Enter").gameObject.SetActive(false);
                            m_SelectStoneIst[i].transform.Find("Idle").gameObject.SetActive(true);
                        }
                        m_buttonClickNumber = int.Parse(m_buttonName.name);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                        for (int i = 0; i < m_buttonClickNumber; i++)
                        {
                            m_SelectStoneIst[i].transform.Find("Enter").gameObject.SetActive(true);
                            m_SelectStoneIst[i].transform.Find("Idle").gameObject.SetActive(false);
                        }
                        ChangeiOSConfirmButton(true);
                    }
                    // Type-1 left-row preview. Both rows are cleared first so only one side's
                    // choice shows at a time, but a row whose side is already finished keeps its
                    // committed look.
                    if (m_buttonName.transform.parent.name == "SelectSroneGroup_Left")
					{
						if(!m_IsLeftFinish){
	                        m_CancelButton_Left.transform.Find("Enter").gameObject.SetActive(false);
	                        m_CancelButton_Left.transform.Find("Idle").gameObject.SetActive(true);
	                        for (int i = 0; i < m_SelectStoneIst_Left.Count; i++)
	                        {
	                            m_SelectStoneIst_Left[i].transform.Find("Enter").gameObject.SetActive(false);
	                            m_SelectStoneIst_Left[i].transform.Find("Idle").gameObject.SetActive(true);
	                        }
						}
						if(!m_IsRightFinish){
	                        m_CancelButton_Right.transform.Find("Enter").gameObject.SetActive(false);
	                        m_CancelButton_Right.transform.Find("Idle").gameObject.SetActive(true);
	                        for (int i = 0; i < m_SelectStoneIst_Right.Count; i++)
	                        {
	                            m_SelectStoneIst_Right[i].transform.Find("Enter").gameObject.SetActive(false);
	                            m_SelectStoneIst_Right[i].transform.Find("Idle").gameObject.SetActive(true);
	                        }
						}
						
	                        m_buttonClickNumber = int.Parse(m_buttonName.name);
	                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
	                        m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
	                        for (int i = 0; i < m_buttonClickNumber; i++)
	                        {
	                            m_SelectStoneIst_Left[i].transform.Find("Enter").gameObject.SetActive(true);
	                            m_SelectStoneIst_Left[i].transform.Find("Idle").gameObject.SetActive(false);
	                        }
	                        ChangeiOSConfirmButton(true);
					}
                    // Mirror of the left-row preview, for the right row.
                    if (m_buttonName.transform.parent.name == "SelectsroneGroup_Right")
					{
						if(!m_IsLeftFinish){
	                        m_CancelButton_Left.transform.Find("Enter").gameObject.SetActive(false);
	                        m_CancelButton_Left.transform.Find("Idle").gameObject.SetActive(true);
	                        for (int i = 0; i < m_SelectStoneIst_Left.Count; i++)
	                        {
	                            m_SelectStoneIst_Left[i].transform.Find("Enter").gameObject.SetActive(false);
	                            m_SelectStoneIst_Left[i].transform.Find("Idle").gameObject.SetActive(true);
	                        }
						}
						if(!m_IsRightFinish){
	                        m_CancelButton_Right.transform.Find("Enter").gameObject.SetActive(false);
	                        m_CancelButton_Right.transform.Find("Idle").gameObject.SetActive(true);
	                        for (int i = 0; i < m_SelectStoneIst_Right.Count; i++)
	                        {
	                            m_SelectStoneIst_Right[i].transform.Find("Enter").gameObject.SetActive(false);
	                            m_SelectStoneIst_Right[i].transform.Find("Idle").gameObject.SetActive(true);
	                        }
						}
                        m_buttonClickNumber = int.Parse(m_buttonName.name);
                        m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
                        m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
                        for (int i = 0; i < m_buttonClickNumber; i++)
                        {
                            m_SelectStoneIst_Right[i].transform.Find("Enter").gameObject.SetActive(true);
                            m_SelectStoneIst_Right[i].transform.Find("Idle").gameObject.SetActive(false);
                        }
                        ChangeiOSConfirmButton(true);
					}
				}
				break;
			case "down":
				//点击后
				if(sender == p_iOSConfirmButton){
					// Cut commit: the chosen stones are collected from the last one backwards, so
					// m_SelectRightIst is in reverse order. The lock is set here because
					// ClickAndStartAICut starts tweens directly.
					if(m_buttonName.transform.parent.name == "Parent"){
						for(int i = m_BasketIst_Right.Count-1;i >= m_buttonClickNumber-1;i--){
							m_BasketIst_Right[i].transform.Find("Cut").gameObject.SetActive(true);
                            m_BasketIst_Right[i].transform.Find("Enter").gameObject.SetActive(false);
                            m_SelectRightIst.Add(m_BasketIst_Right[i]);
						}
						m_IsRightFinish = true;
						m_duringAnimation = true;
						BasketColor(m_Basket_Right,m_FinishSelectColor);
						ClickAndStartAICut();
					}
					if(m_buttonName.transform.parent.name == "SelectSroneGroup")
					{
						// Add commit: the cancel button shrinks away, HideUnnecessarySelectTarget
						// keeps the first N stones queued and hides the rest, and ClickAndStartAI
						// moves the kept stones onto the left pan.
						m_IsLeftFinish = true;
						iTween.ScaleTo(m_CancelButton,iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType",iTween.EaseType.punch,"oncomplete","Hide","oncompleteparams",m_CancelButton,"oncompletetarget",this.gameObject));
                        HideUnnecessarySelectTarget(m_SelectStoneIst);
                        BasketColor(m_Basket_Left,m_FinishSelectColor);
						ClickAndStartAI("Left");
					}
					if(m_buttonName.transform.parent.name == "SelectSroneGroup_Left")
					{
						m_IsLeftFinish = true;
						iTween.ScaleTo(m_CancelButton_Left,iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType",iTween.EaseType.punch,"oncomplete","Hide","oncompleteparams",m_CancelButton_Left,"oncompletetarget",this.gameObject));
                        HideUnnecessarySelectTarget(m_SelectStoneIst_Left);
						BasketColor(m_Basket_Left,m_FinishSelectColor);
						ClickAndStartAI("Left");
					}
					if(m_buttonName.transform.parent.name == "SelectsroneGroup_Right")
					{
						m_IsRightFinish = true;
						iTween.ScaleTo(m_CancelButton_Right,iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType",iTween.EaseType.punch,"oncomplete","Hide","oncompleteparams",m_CancelButton_Right,"oncompletetarget",this.gameObject));
                        HideUnnecessarySelectTarget(m_SelectStoneIst_Right);
                        BasketColor(m_Basket_Right,m_FinishSelectColor);
						ClickAndStartAI("Right");
					}
					// Hidden after the commit; the next enter preview shows it again.
					ChangeiOSConfirmButton(false);
				}
				break;
		}	
	}
	//鼠标相关的操作
	protected override void MouseActions(GameObject sender,string eventString) {
		// The lock check comes before the base handler, so while an animation runs, nothing,
		// including the base class, sees the event.
		if(m_duringAnimation){
			return;
		}
		base.MouseActions(sender,eventString);
		//播放音效过程中暂时不允许玩家操作
		if(p_blocked){
			return;
		}
		//点击重做，重做当前一轮
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
		// Objects inside the status bar stop here, after the redo check above.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// The confirm button is not stored, so the tablet commit still knows which object was
		// chosen.
		if(sender != p_iOSConfirmButton){
			//保存操作对象到全局变量
			m_buttonName = sender;
		}
		//ios版本
		if (ResourceManager.Instance.isTablet) {//isTablet
			iOSMouseActions(sender,eventString);
		}
		//PC版本
		else{
			//射入时
			switch (eventString) {
				// PC flow: hovering previews a choice, leaving undoes the preview, and a click
				// commits at once with no confirm step.
				case "enter":
					// Cut hover marks stones from index N−1 to the end without resetting the
					// others first; the exit event restores them all.
					if(m_buttonName.transform.parent.name == "Parent"){
						m_buttonClickNumber = int.Parse(m_buttonName.name);
						for(int i = m_BasketIst_Right.Count-1;i >= m_buttonClickNumber-1;i--){
							m_BasketIst_Right[i].transform.Find("Cut").gameObject.SetActive(true);
							m_BasketIst_Right[i].transform.Find("Enter").gameObject.SetActive(false);
						}
					}
					if(m_buttonName.transform.parent.name == "SelectSroneGroup"){
						m_buttonClickNumber = int.Parse(m_buttonName.name);
						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
						m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
						for(int i = 0;i < m_buttonClickNumber;i ++){
							m_SelectStoneIst[i].transform.Find("Enter").gameObject.SetActive(true);
							m_SelectStoneIst[i].transform.Find("Idle").gameObject.SetActive(false);
						}
					}
					if(m_buttonName.transform.parent.name == "SelectSroneGroup_Left")
					{
						m_buttonClickNumber = int.Parse(m_buttonName.name);
						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
						m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
						for(int i = 0;i < m_buttonClickNumber;i ++){
							m_SelectStoneIst_Left[i].transform.Find("Enter").gameObject.SetActive(true);
							m_SelectStoneIst_Left[i].transform.Find("Idle").gameObject.SetActive(false);
						}
					}
					if(m_buttonName.transform.parent.name == "SelectsroneGroup_Right")
					{
						m_buttonClickNumber = int.Parse(m_buttonName.name);
						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
						m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
						for(int i = 0;i < m_buttonClickNumber;i ++){
							m_SelectStoneIst_Right[i].transform.Find("Enter").gameObject.SetActive(true);
							m_SelectStoneIst_Right[i].transform.Find("Idle").gameObject.SetActive(false);
						}
					}
					break;
				case "exit":
					//退出时
					if(m_buttonName.transform.parent.name == "Parent"){
						for(int i = m_BasketIst_Right.Count-1;i >= 0;i--){
							m_BasketIst_Right[i].transform.Find("Cut").gameObject.SetActive(false);
							m_BasketIst_Right[i].transform.Find("Enter").gameObject.SetActive(true);
						}
					}
					if(m_buttonName.transform.parent.name == "SelectSroneGroup"){
						m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
						m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
						for(int i = 0;i < m_SelectStoneIst.Count;i ++){
							m_SelectStoneIst[i].transform.Find("Enter").gameObject.SetActive(false);
							m_SelectStoneIst[i].transform.Find("Idle").gameObject.SetActive(true);
						}
					}
					if(m_buttonName.transform.parent.name == "SelectSroneGroup_Left")
					{
						m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
						m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
						for(int i = 0;i < m_SelectStoneIst_Left.Count;i ++){
							m_SelectStoneIst_Left[i].transform.Find("Enter").gameObject.SetActive(false);
							m_SelectStoneIst_Left[i].transform.Find("Idle").gameObject.SetActive(true);
						}
					}
					if(m_buttonName.transform.parent.name == "SelectsroneGroup_Right")
					{
						m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
						m_buttonName.transform.Find("Idle").gameObject.SetActive(true);
						for(int i = 0;i < m_SelectStoneIst_Right.Count;i ++){
							m_SelectStoneIst_Right[i].transform.Find("Enter").gameObject.SetActive(false);
							m_SelectStoneIst_Right[i].transform.Find("Idle").gameObject.SetActive(true);
						}
					}
					break;
				case "down":
					//点击后
					//天平L操作  AI描述
					if(m_buttonName.transform.parent.name == "Parent"){
						//保存被点击的
						m_buttonClickNumber = int.Parse(m_buttonName.name);
						// The same cut commit as on tablets: stones from the last one back to
						// index N−1 are marked cut and queued, last first.
						for(int i = m_BasketIst_Right.Count-1;i >= m_buttonClickNumber-1;i--){
							m_BasketIst_Right[i].transform.Find("Cut").gameObject.SetActive(true);
							m_BasketIst_Right[i].transform.Find("Enter").gameObject.SetActive(false);
							m_SelectRightIst.Add(m_BasketIst_Right[i]);
						}
						m_IsRightFinish = true;
						m_duringAnimation = true;
						BasketColor(m_Basket_Right,m_FinishSelectColor);
						ClickAndStartAICut();
					}
					//判断被操作的父节点是Select
					if(m_buttonName.transform.parent.name == "SelectSroneGroup"){
						// The highlight is set again here, so the chosen stones show as selected
						// even without a prior enter event.
						m_buttonClickNumber = int.Parse(m_buttonName.name);
						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
						m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
						for(int i = 0;i < m_buttonClickNumber;i ++){
							m_SelectStoneIst[i].transform.Find("Enter").gameObject.SetActive(true);
							m_SelectStoneIst[i].transform.Find("Idle").gameObject.SetActive(false);
						}
						m_IsLeftFinish = true;
						iTween.ScaleTo(m_CancelButton,iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType",iTween.EaseType.punch,"oncomplete","Hide","oncompleteparams",m_CancelButton,"oncompletetarget",this.gameObject));
                        HideUnnecessarySelectTarget(m_SelectStoneIst);
                        BasketColor(m_Basket_Left,m_FinishSelectColor);
						ClickAndStartAI("Left");
					}
					if(m_buttonName.transform.parent.name == "SelectSroneGroup_Left")
					{
						m_buttonClickNumber = int.Parse(m_buttonName.name);
						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
						m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
						for(int i = 0;i < m_buttonClickNumber;i ++){
							m_SelectStoneIst_Left[i].transform.Find("Enter").gameObject.SetActive(true);
							m_SelectStoneIst_Left[i].transform.Find("Idle").gameObject.SetActive(false);
						}
						m_IsLeftFinish = true;
						iTween.ScaleTo(m_CancelButton_Left,iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType",iTween.EaseType.punch,"oncomplete","Hide","oncompleteparams",m_CancelButton_Left,"oncompletetarget",this.gameObject));
                        HideUnnecessarySelectTarget(m_SelectStoneIst_Left);
                        BasketColor(m_Basket_Left,m_FinishSelectColor);
						ClickAndStartAI("Left");
					}
					if(m_buttonName.transform.parent.name == "SelectsroneGroup_Right")
					{
						m_buttonClickNumber = int.Parse(m_buttonName.name);
						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
						m_buttonName.transform.Find("Idle").gameObject.SetActive(false);
						for(int i = 0;i < m_buttonClickNumber;i ++){
							m_SelectStoneIst_Right[i].transform.Find("Enter").gameObject.SetActive(true);
							m_SelectStoneIst_Right[i].transform.Find("Idle").gameObject.SetActive(false);
						}
						m_IsRightFinish = true;
						iTween.ScaleTo(m_CancelButton_Right,iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType",iTween.EaseType.punch,"oncomplete","Hide","oncompleteparams",m_CancelButton_Right,"oncompletetarget",this.gameObject));
                        HideUnnecessarySelectTarget(m_SelectStoneIst_Right);
                        BasketColor(m_Basket_Right,m_FinishSelectColor);
						ClickAndStartAI("Right");
					}
					break;
			}
		}
	}
	//刷新PanelRefurbishNum
	private void RefurbishNumPanel(int Int) {
		
	}
	//被选的保存
	private void HideUnnecessarySelectTarget(List<GameObject> Ist) {
		// Sets the lock, refills m_SelectRightIst with the first m_buttonClickNumber stones of the
		// list, and punch-scales the rest to zero before Hide deactivates them. Choosing the
		// cancel button (0) leaves the queue empty, which ClickAndStartAI treats as a side
		// finished with nothing to move.
		m_duringAnimation = true;

		m_SelectRightIst.Clear();
		for(int i = 0;i < m_buttonClickNumber;i ++){
			m_SelectRightIst.Add(Ist[i]);
		}
		for(int i = m_buttonClickNumber;i < Ist.Count;i ++){
			iTween.ScaleTo(Ist[i],iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType",iTween.EaseType.punch,"oncomplete","Hide","oncompleteparams",Ist[i],"oncompletetarget",this.gameObject));
		}
	}
	//悬浮对象消失
	private void Hide(GameObject I) {
		// Completion target for the shrink tweens; it receives the object through
		// oncompleteparams.
		I.SetActive(false);
	}
	//移动目标群到终点，平板被点击后
	System.Collections.IEnumerator MoveTargetCutList(List<GameObject> Ist,GameObject FinalDot,GameObject MoveChangeDot){
		//开始前等待
		yield return new WaitForSeconds(0.5f);
		//延迟时间初始化
		m_delayTime = 0;
		//移动间隔时间为0.5秒
		
		for(int i = 0;i < Ist.Count;i++){
			// After a 0.5 s wait, each cut stone in turn, 0.5 s apart, flies to the right basket's
			// MoveTargetDot. Its start callback, StartMoveInvoke, takes it off the pan count, and
			// the move's completion raises its draw order. It then lands in a row at the cut
			// anchor, stone i offset by i stone widths, and the punch scale's completion lowers
			// the draw order again.
			m_delayTime += 0.5f;
			iTween.MoveTo(Ist[i],iTween.Hash("position",MoveChangeDot.transform.Find("MoveTargetDot").position,"time",0.5f,"delay",m_delayTime,"easetype",iTween.EaseType.easeOutCubic,"onstart","StartMoveInvoke","onstartparams",Ist[i],"onstarttarget",this.gameObject,"oncomplete","Set_Start_Target","oncompleteparams",Ist[i],"oncompletetarget",this.gameObject));
			iTween.MoveTo(Ist[i],iTween.Hash("x",FinalDot.transform.position.x + i * m_targetBorderX,"y",FinalDot.transform.position.y,"time",0.5f,"delay",m_delayTime + 0.5f,"easetype",iTween.EaseType.easeOutCubic));
			iTween.ScaleTo(Ist[i],iTween.Hash("scale",Vector3.one,"time",0.5f,"delay",m_delayTime + 0.5f,"easetype",iTween.EaseType.punch,"oncomplete","Set_End_Target","oncompleteparams",Ist[i],"oncompletetarget",this.gameObject));
		}
	}
	//第几个返回函数，目标群移动到对应终点
	System.Collections.IEnumerator MoveTargetList(List<GameObject> Ist,List<GameObject> TargetIst,int offset,string Function,GameObject MoveChangeDot){
		//开始前等待
		yield return new WaitForSeconds(0.5f);
		//延迟时间初始化
		m_delayTime = 0;
		//移动间隔时间为0.5秒
		
		for(int i = 0;i < Ist.Count;i++){
			// After a 0.5 s wait, each stone in turn, 0.5 s apart, flies to the basket's
			// MoveTargetDot and then to dot i + offset of the pan. Offset is the pan's starting
			// count, so with 3 stones already there and 4 added, the new ones take dots 3 to 6,
			// and the dot list must be at least that long. The last move's completion calls the
			// named EndMoveInvoke method, which updates the count.
			m_delayTime += 0.5f;
			//每一轮都要重新获取锚点位置,因为是倒序播放的
			Set_Start_MoveTarget(Ist[i],50);
			iTween.MoveTo(Ist[i],iTween.Hash("position",MoveChangeDot.transform.Find("MoveTargetDot").position,"time",0.5f,"delay",m_delayTime,"easetype",iTween.EaseType.easeOutCubic));
			// The draw order raised above is lowered when this scale finishes, so each stone stays
			// on top only while it flies to the basket.
			iTween.ScaleTo(Ist[i],iTween.Hash("scale",new Vector3(0.75f,0.75f,0.75f),"time",0.5f,"delay",m_delayTime,"easetype",iTween.EaseType.punch,"oncomplete","Set_End_Target","oncompleteparams",Ist[i],"oncompletetarget",this.gameObject));
			
			iTween.MoveTo(Ist[i],iTween.Hash("x",TargetIst[i + offset].transform.position.x,"y",TargetIst[i + offset].transform.position.y,"time",0.5f,"delay",m_delayTime + 0.5f,"easetype",iTween.EaseType.easeOutCubic,"oncomplete",Function,"oncompleteparams",Ist[i],"oncompletetarget",this.gameObject));
		}
	}
	//物体开始移动锚点改变
	private void Set_Start_MoveTarget(GameObject Obj,int AscendNum) {
		// Raises both state sprites by AscendNum so a moving stone draws above the others. Every
		// raise must be matched by Set_End_MoveTarget with the same amount, or the stone keeps the
		// offset.
		Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder += AscendNum;
		Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder += AscendNum;
	}
	//物体移动结束，还原锚点
	private void Set_End_MoveTarget(GameObject Obj,int AscendNum) {
		Obj.transform.Find("Idle").GetComponent<SpriteRenderer>().sortingOrder -= AscendNum;
		Obj.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder -= AscendNum;
	}
	//目标物体开始改变锚点
	private void Set_Start_Target(GameObject Obj) {
		// Fixed-amount wrappers usable as iTween callbacks, which pass only a single argument.
		Set_Start_MoveTarget(Obj,50);
	}
	//目标物体锚点改变结束
	private void Set_End_Target(GameObject Obj) {
		Set_End_MoveTarget(Obj,50);
	}
	//左右操作结束。使其动起来
	private void ClickAndStartAI(string Str) {
		// Starts the add animation for the chosen side, passing that pan's dots and starting
		// count. An empty queue means the player chose zero stones. In that case the bridge closes
		// after 1 s if both sides are done; otherwise the lock is released for the other side.
		if(m_SelectRightIst.Count > 0){
			if(Str == "Left"){
                StartCoroutine(MoveTargetList(m_SelectRightIst, m_BasketDotIst_Left,m_BasketNumbers_Left[m_currentTest],"EndMoveInvoke_Left",m_Basket_Left));
			}else if(Str == "Right"){
                StartCoroutine(MoveTargetList(m_SelectRightIst, m_BasketDotIst_Right,m_BasketNumbers_Right[m_currentTest],"EndMoveInvoke_Right",m_Basket_Right));
			}
		}else{
			//可能是左边提前操作完后直接被调用的函数
			if(m_IsLeftFinish && m_IsRightFinish){
				Invoke("InokeEndBridgeType",1);
			}else{
				m_duringAnimation = false;
			}
		}
	}
	//移动物体到右边待命，配合第几个返回函数，判断哪端操作结束后方法
	private void EndMoveInvoke_Left(GameObject temp) {
		//托盘变化
		temp.transform.parent = m_Basket_Left.transform.Find("Parent");
		// Runs once per arriving stone. The stone joins the pan and loses its OnMouseAction, so it
		// no longer acts as a select stone, and all the pan's stones snap to their dots. The count
		// rises by one and the tilt follows at once. When the count reaches the starting count
		// plus the chosen number (3 + 4 = 7, say), ReviseOffset runs 0.5 s later.
		Destroy(temp.GetComponent<OnMouseAction>());
		m_BasketIst_Left.Add(temp);
		for(int i = 0;i < m_BasketIst_Left.Count;i ++){
			iTween.MoveTo(m_BasketIst_Left[i],iTween.Hash("position",m_BasketDotIst_Left[i].transform.position,"time",0.1f,"easetype",iTween.EaseType.easeOutCubic));
		}
		LeftTargetNum ++;
		GravityBalanceRotate(LeftTargetNum,RightTargetNum,0);
		if(LeftTargetNum == m_BasketNumbers_Left[m_currentTest] + m_buttonClickNumber){
			Invoke("ReviseOffset",0.5f);
		}
	}
    //移动物体到左边待命，配合第几个返回函数，判断哪端操作结束后方法
    private void EndMoveInvoke_Right(GameObject temp)
    {
        //托盘变化
        temp.transform.parent = m_Basket_Right.transform.Find("Parent");
        // Right-pan mirror of EndMoveInvoke_Left, used by type 1's right row.
        Destroy(temp.GetComponent<OnMouseAction>());
        m_BasketIst_Right.Add(temp);
        for (int i = 0; i < m_BasketIst_Right.Count; i++)
        {
            iTween.MoveTo(m_BasketIst_Right[i], iTween.Hash("position", m_BasketDotIst_Right[i].transform.position, "time", 0.1f, "easetype", iTween.EaseType.easeOutCubic));
        }
        RightTargetNum++;
        GravityBalanceRotate(LeftTargetNum, RightTargetNum, 0);
        if (RightTargetNum == m_BasketNumbers_Right[m_currentTest] + m_buttonClickNumber)
        {
            Invoke("ReviseOffset", 0.5f);
        }
    }
	//右侧操作结束
	private void ClickAndStartAICut() {
		// Runs the cut animation on the queued right-pan stones toward the cut anchor, using the
		// right basket's MoveTargetDot as the waypoint.
		StartCoroutine(MoveTargetCutList(m_SelectRightIst, m_CutTargetGoalDot,m_Basket_Right));
	}
	//正常操作移动
	private void StartMoveInvoke(GameObject temp) {
		// Start callback of each cut stone's first move: the stone leaves the pan for the right
		// select group, and the right count drops, re-tilting the bridge. The finish check relies
		// on stones from index N−1 onward being cut, which leaves N−1 behind. With 7 stones and
		// stone 5 chosen, the count goes 7, 6, 5, 4, and at 4 ReviseOffset runs 0.5 s later.
		temp.transform.parent = m_SelectSroneGroup_Right.transform;
		m_BasketIst_Left.Remove(temp);
		RightTargetNum --;
		GravityBalanceRotate(LeftTargetNum,RightTargetNum,0);
		if(RightTargetNum == m_buttonClickNumber-1){
			Invoke("ReviseOffset",0.5f);
		}
	}
	//复位
	private void ReviseOffset() {
		// Ends a move chain: the baskets are turned level and the left pan's stones snap to their
		// dots. Then either the bridge closes after 1 s, when both sides are finished, or the lock
		// is released so the other side can still be chosen.
		iTween.RotateTo(m_Basket_Left,iTween.Hash("z",0,"time",0.5f,"delay",0,"easetype",iTween.EaseType.easeOutCubic));
		iTween.RotateTo(m_Basket_Right,iTween.Hash("z",0,"time",0.5f,"delay",0,"easetype",iTween.EaseType.easeOutCubic));
		for(int i = 0;i < m_BasketIst_Left.Count;i ++){
			iTween.MoveTo(m_BasketIst_Left[i],iTween.Hash("position",m_BasketDotIst_Left[i].transform.position,"time",0.1f,"easetype",iTween.EaseType.easeOutCubic));
		}
		if(m_IsLeftFinish && m_IsRightFinish){
			Invoke("InokeEndBridgeType",1);
		}else{
			m_duringAnimation = false;
		}
	}
	//桥结束
	private void InokeEndBridgeType() {
		// Closes the bridge and judges one second later, after the 1 s closing tween.
		EndBridgeType();
		Invoke("JudgeResult",1);
	}
	//判断最终结果
	private void JudgeResult() {
		
		// Correct only when the live counts are equal. For example, left 3 plus 4 added against
		// right 7 passes, while adding 3 leaves 6 against 7 and fails.
		if(LeftTargetNum == RightTargetNum){
			m_currentTestIsCorrect = true;
			Invoke("FixScrew",0.5f);
		}else{
			m_currentTestIsCorrect = false;
			Invoke("FlickerScrew",0.5f);
		}
	}
	//这里做操作
	private void FixScrew() {
		// Turns both screws by −765 degrees, two full turns plus 45, over 1 s; InvokeFinish runs
		// once that second has passed.
		iTween.RotateAdd(m_Bridge_Middle.transform.Find("LeftScrew").gameObject,iTween.Hash("z", -765,"time",1,"delay",0,"easetype",iTween.EaseType.easeOutCubic));
		iTween.RotateAdd(m_Bridge_Middle.transform.Find("RightScrew").gameObject,iTween.Hash("z", -765,"time",1,"delay",0,"easetype",iTween.EaseType.easeOutCubic));
		Invoke("InvokeFinish",1);
	}
	//结果不相同的动画
	private void FlickerScrew() {
		// Turns both screws red and pulses them twice: up to 1.5 during 0–0.3 s, back during
		// 0.3–0.6, up during 0.6–0.9 and back during 0.9–1.2. Only the last right-screw tween
		// calls InvokeFinish, so the finish waits for the whole pulse.
		m_Bridge_Middle.transform.Find("LeftScrew").gameObject.GetComponent<SpriteRenderer>().color = Color.red;
		m_Bridge_Middle.transform.Find("RightScrew").gameObject.GetComponent<SpriteRenderer>().color = Color.red;
		iTween.ScaleTo(m_Bridge_Middle.transform.Find("LeftScrew").gameObject,iTween.Hash("scale", new Vector3(1.5f,1.5f,1.5f),"time",0.3f));
		iTween.ScaleTo(m_Bridge_Middle.transform.Find("RightScrew").gameObject,iTween.Hash("scale", new Vector3(1.5f,1.5f,1.5f),"time",0.3f));
		iTween.ScaleTo(m_Bridge_Middle.transform.Find("LeftScrew").gameObject,iTween.Hash("scale", Vector3.one,"time",0.3f,"delay",0.3f));
		iTween.ScaleTo(m_Bridge_Middle.transform.Find("RightScrew").gameObject,iTween.Hash("scale", Vector3.one,"time",0.3f,"delay",0.3f));
		iTween.ScaleTo(m_Bridge_Middle.transform.Find("LeftScrew").gameObject,iTween.Hash("scale", new Vector3(1.5f,1.5f,1.5f),"time",0.3f,"delay",0.6f));
		iTween.ScaleTo(m_Bridge_Middle.transform.Find("RightScrew").gameObject,iTween.Hash("scale", new Vector3(1.5f,1.5f,1.5f),"time",0.3f,"delay",0.6f));
		iTween.ScaleTo(m_Bridge_Middle.transform.Find("LeftScrew").gameObject,iTween.Hash("scale", Vector3.one,"time",0.3f,"delay",0.9f));
		iTween.ScaleTo(m_Bridge_Middle.transform.Find("RightScrew").gameObject,iTween.Hash("scale", Vector3.one,"time",0.3f,"delay",0.9f,"oncomplete","InvokeFinish","oncompletetarget",this.gameObject));
	}
	//设置player位置，为结束做准备
	private void InvokeFinish(){
		// Places the hidden player at x −8, standing on the left bridge half: its centre sits half
		// its own sprite height above the top of that half's bounds. Finish follows 0.5 s later.
		p_player.transform.position = new Vector3 (-8,m_Bridge.transform.Find ("Left").GetComponent<Renderer> ().bounds.max.y + p_player.GetComponent<SpriteRenderer> ().bounds.extents.y,0);
		Invoke ("Finish", 0.5f);
	}
	//结束
	private void Finish() {
		// The player is shown either way. On success the round index advances, and the progress
		// ratio is rounds done over m_maxTest, so the third correct round reports 3/7, about 0.43.
		// On failure m_currentTest is unchanged, so a later BuildSectionUI rebuilds the same
		// counts, and the middle beacon is shown at its failure position.
		p_player.SetActive(true);

		if (m_currentTestIsCorrect) {
			m_currentTest ++;
			//判断是否结束标杆
			float finishRatio = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (finishRatio);
		} else {
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}
	//失败动画，移动救生圈目标
	private void FailedEffect() {
		// Fixed spot left of centre for the failure beacon.
		p_beaconMiddle.transform.position = new Vector3 (-2.8f,0,0);
	}
	//清空所有操作对象
	private void ClearALLTarget() {
        // Destroying the bridge also removes both baskets and their stones. Destroying the three
        // groups removes the select stones and cancel buttons, including the cut stones that
        // StartMoveInvoke moved into the right group. FunctionGot and the background are kept.
        if (m_Bridge)
            Destroy(m_Bridge);
        if (m_Shovel)
            Destroy(m_Shovel);
        if (m_Interval)
            Destroy(m_Interval);
        if (m_SelectSroneGroup)
            Destroy(m_SelectSroneGroup);
        if (m_SelectSroneGroup_Left)
            Destroy(m_SelectSroneGroup_Left);
        if (m_SelectSroneGroup_Right)
            Destroy(m_SelectSroneGroup_Right);

		// The lists must be emptied because every Init method appends to them; stale entries would
		// point at destroyed objects and shift every index.
		m_BasketIst_Left.Clear ();
		m_BasketIst_Right.Clear ();
		m_SelectStoneIst.Clear ();
		m_SelectStoneIst_Left.Clear ();
		m_SelectStoneIst_Right.Clear ();
		m_BasketDotIst_Left.Clear ();
		m_BasketDotIst_Right.Clear ();
		m_SelectRightIst.Clear ();
	}
	//开始新的一轮
	protected override void NewTest() {

		//清空所有相关目标
		ClearALLTarget();

		// Flags and counts are reset before BuildSectionUI, because that build sets one finish
		// flag for types 0 and 2 and StartBridgeType reseeds the counts; resetting afterwards
		// would undo both.
		m_duringAnimation = false;
		m_IsLeftFinish = false;
		m_IsRightFinish = false;
		LeftTargetNum = 0;
		RightTargetNum = 0;
		m_delayTime = 0f;
		
		BuildSectionUI();
	}
}
