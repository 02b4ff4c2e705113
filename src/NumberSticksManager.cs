/*
 * Runs a counting round in which the sticks of a number are matched one to one against fences on
 * the ground. Start loads the prefabs, lays out the background, draws seven non-repeating number
 * indices and builds the first round. NewTest tears the round down and rebuilds it for
 * m_currentTest. Levels 0 to 3 show one target number and offer five fences, while level 4 shows a
 * fixed row of fences and six number buttons. A pick fills matched and surplus lists, then chains
 * of Invoke, coroutines and iTween oncomplete callbacks move the sticks and mark surplus items
 * before Finish reports the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NumberSticksManager : SectionManager
{
	private GameObject m_buttonName;//检测点击到的Ui的名字
	private GameObject m_receivebuttonName;//传递右框选中的Ui名字
	private GameObject m_receiveNumTarget;//目标数字
	private int m_maxResult = 10;//目标数量
	private int m_selectedNum;
	bool m_IsSelectButtonClick;//点击左边选择数量框
	/// <summary>
	/// Number of rounds: it sizes m_objectNumbers and divides m_currentTest in Finish to give
	/// progress.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Index of the tween package matched in the last InitFramesTween search; it keeps its previous
	/// value when no name matches.
	/// </summary>
	private int m_targetTweenIndex;
	private float m_targetBorderY;
	/// <summary>
	/// Stagger accumulator for ClickAndStartErrorAI; it grows 0.2 s per surplus item and is reset
	/// only in NewTest.
	/// </summary>
	private float m_errorelayMoveTime;
	/// <summary>
	/// Stagger accumulator for ClickAndStartAI; it grows 0.2 s per matched stick and is reset only
	/// in NewTest.
	/// </summary>
	private float m_delayMoveTime;
	private int m_currentLevel;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by ClickButton and ClickFence; MouseActions and RedoCurrentTest ignore input while it is
	/// true, and only NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;//判断时候正在进行操作
	/// <summary>
	/// Gates every fence hover and click; NewTest clears it and ClickLock sets it, either at once
	/// or after the number animation, depending on level.
	/// </summary>
	private bool m_IsfenceClick;
	/// <summary>
	/// One index into m_NumTargetPackageIst per round, with no index equal to the one before it.
	/// </summary>
	private int[] m_objectNumbers;//目标随机数组
	private int m_objectNumbersTemp;//目标随机缓存
	/// <summary>
	/// Number package that DelayShow revealed, kept so TempDelayHide can hide its digit 0.1 s
	/// later.
	/// </summary>
	private GameObject m_tempNumState;//类型状态缓存
	List<GameObject> m_buttonIst = new List<GameObject>();
	List<GameObject> m_fenceIst = new List<GameObject>();
	List<GameObject> m_tempTweenIst = new List<GameObject>();
	/// <summary>
	/// Children of the target package prefab; an index from m_objectNumbers picks one to
	/// instantiate.
	/// </summary>
	List<GameObject> m_NumTargetPackageIst = new List<GameObject>();
	/// <summary>
	/// Children of the tween package prefab; the one named after a target child plus "Tween"
	/// supplies that number's animation frames.
	/// </summary>
	List<GameObject> m_NumTargetTweenPackageIst = new List<GameObject>();
	/// <summary>
	/// Stroke children of the current number; their count is what the fences are compared with.
	/// </summary>
	List<GameObject> m_getStrokeIst = new List<GameObject>();
	/// <summary>
	/// Matched pairs: entry k of this list is moved onto the FenceManager of entry k of
	/// m_getSelectFenceCountIst.
	/// </summary>
	List<GameObject> m_getStrokeCountIst = new List<GameObject>();
	List<GameObject> m_getSelectFenceCountIst = new List<GameObject>();
	/// <summary>
	/// Surplus strokes or surplus fences of the current pick; the pick is correct only when this
	/// list stays empty.
	/// </summary>
	List<GameObject> m_errorCountIst = new List<GameObject>();
	private GameObject m_numberZeroPrefab;
	private GameObject m_greenGroundPrefab;
	private GameObject m_numberSticksButtonCancePrefab;
	private GameObject m_numberSticksButtonPrefab;
	private GameObject m_numberSticksFencePrefab;
	private GameObject m_numberSticksFunctionGotPrefab;
	private GameObject m_numberSticksNumTargetPackagePrefab;
	private GameObject m_numberSticksNumTargetTweenPackagePrefab;


	private GameObject m_numberZero;
	private GameObject m_greenGround;
	private GameObject m_numberSticksButtonCance;
	private GameObject m_numberSticksButton;
	private GameObject m_numberSticksFence;
	private GameObject m_numberSticksFunctionGot;
	private GameObject m_numberSticksNumTargetPackage;
	private GameObject m_numberSticksNumTargetTweenPackage;
	private GameObject m_buttonGroup;
	private GameObject m_fenceGroup;
	private GameObject m_selectButtonGoalDot;
	private GameObject m_selectFenceGoalDot;
	private GameObject m_numberGoalDot;
	private GameObject m_errorGoalDot;
	private Color32 m_ButtonRimColor = new Color32(15, 97, 145, 255);
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;
	private static Dictionary<string,int> cfa;

	private static Dictionary<string,int> cfb;
	// Use this for initialization
	void Start ()
	{
		// Order matters: prefabs must be loaded before InitBackGround reads them, and
		// InitBackGround must fill m_NumTargetPackageIst before InitGameVariables draws indices
		// from its count and before BuildSectionUI stands the player on m_greenGround.
		BuildCommonUI();
		m_currentTest = 0;
		LoadAssetBundle();
		InitBackGround();
		InitGameVariables ();
		BuildSectionUI ();
	}

	protected override void LoadAssetBundle()
	{
		m_numberZeroPrefab=p_assetBundle.LoadAsset<GameObject>("NumberZero");
		m_greenGroundPrefab=p_assetBundle.LoadAsset<GameObject>("NumberSticks_Ground");
		m_numberSticksButtonCancePrefab=p_assetBundle.LoadAsset<GameObject>("NumberSticks_ButtonCance");
		m_numberSticksButtonPrefab=p_assetBundle.LoadAsset<GameObject>("NumberSticks_Button");
		m_numberSticksFencePrefab=p_assetBundle.LoadAsset<GameObject>("NumberSticks_Fence");
		m_numberSticksFunctionGotPrefab=p_assetBundle.LoadAsset<GameObject>("NumberSticks_FunctionGot");
		m_numberSticksNumTargetPackagePrefab=p_assetBundle.LoadAsset<GameObject>("NumberSticks_NumTargetPackage");
		m_numberSticksNumTargetTweenPackagePrefab=p_assetBundle.LoadAsset<GameObject>("NumberSticks_NumTargetTweenPackage");
		m_BackGroundPrefab=p_assetBundle.LoadAsset<GameObject>("BG_13");
	}

	/// <summary>
	/// Copies the prefab's sprite onto the scene object named Background at sorting order 0 and,
	/// when the prefab has a Top child, adds a BackgroundTop overlay at order 90 so it draws over
	/// the round.
	/// </summary>
	private void ChangeBackGround(GameObject BG)
	{
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
		if(BG.transform.Find("Top") != null)
		{
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Puts the overlay's top edge at y = 6, the screen edge InitBackGround also uses; a
			// Top sprite with half-height 1 lands at local y 5.
			m_BackGroundTop.transform.localPosition = new Vector3 (0, 6 - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
		}
		else
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
	}
	private void InitBackGround()
	{
		//定义基本变量。常量

		float screenGapHeight = 6;

		ChangeBackGround(m_BackGroundPrefab);
		// The screen spans y -6 to 6 here: the status bar's top edge touches y = 6 and, below, the
		// ground's bottom edge touches y = -6.
		p_statusBar.transform.position = new Vector3(0, screenGapHeight - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);
		// These lists hold the prefab's children, not instances; they survive NewTest and are read
		// again each round.
		foreach(Transform t in m_numberSticksNumTargetPackagePrefab.transform)
		{
			m_NumTargetPackageIst.Add(t.gameObject);

		}
		//记录数字Tween
		foreach(Transform t in m_numberSticksNumTargetTweenPackagePrefab.transform)
		{
			m_NumTargetTweenPackageIst.Add(t.gameObject);
			
		}
		//加载草地
		m_greenGround = Instantiate (m_greenGroundPrefab);
		m_greenGround.name = "GreenGround"; 
		m_greenGround.transform.localScale = new Vector3(1,1,1);
		m_greenGround.transform.position = new Vector3 (0, - screenGapHeight + m_greenGround.GetComponent<Renderer>().bounds.extents.y, 0);
		//加载管理UI
		m_numberSticksFunctionGot = Instantiate (m_numberSticksFunctionGotPrefab);
		m_numberSticksFunctionGot.name = "NumberSticksFunctionGot";
		// The goal dots found in InitPritAndAllDot are children of this object, so their positions
		// follow it.
		m_numberSticksFunctionGot.transform.position = Vector3.zero;
		//记录提示框高度
		m_targetBorderY = m_numberSticksFencePrefab.transform.Find("FenceManager/Enter").GetComponent<SpriteRenderer>().bounds.size.y;

	}
	//初始化游戏变量
	protected override void InitGameVariables ()
	{
		//获取难度境界的每一关数字
		m_currentLevel = GameController.Instance.currentLevel;
		//获取目标数字随机放到预制体里面，
		m_objectNumbers=new int[m_maxTest];
		//判断条件
		bool breaker = false;
		//开始循环
		for(int i=0;i<m_maxTest;++i)
		{
			breaker=true;        //初始化每一个判断值，，让每一个都进入while循环一次
			while(breaker)
			{
				// Draws until the index differs from the previous round's; Random.Range with int
				// arguments excludes the upper bound, so five packages give 0 to 4 and a 3 drawn
				// after a 3 is retried. At least two packages are needed for any index after the
				// first to be accepted.
				m_objectNumbersTemp = Random.Range(0,m_NumTargetPackageIst.Count);
				if(i==0)                                  //如果是第零个直接放进数字
				{
					m_objectNumbers[i]=m_objectNumbersTemp;
					breaker = false;                      //然后判断值为假 循环结束
				}
				else                                      //如果不是第零个
				{
					if(m_objectNumbers[i-1]!=m_objectNumbersTemp)  //前面的一个数字不相等于当前数字
					{
						m_objectNumbers[i]=m_objectNumbersTemp;    //把这个数字放进数字预制体
						breaker = false;                           //然后判断值为假 循环结束
					}
				}
			}
		}
	}
	/// <summary>
	/// 初始化物件，物件点
	/// </summary>
	private void InitPritAndAllDot()
	{
		// The dot references are looked up only for the first round and reused afterwards, while
		// their local positions are reset on every build; the error dot is placed later by
		// ErrorDot.
		if(m_currentTest==0)
		{
			//获取固定物件点位UI
			m_selectButtonGoalDot=m_numberSticksFunctionGot.transform.Find("SelectButtonGoalDot").gameObject;
			m_selectFenceGoalDot=m_numberSticksFunctionGot.transform.Find("SelectFenceGoalDot").gameObject;
			m_numberGoalDot=m_numberSticksFunctionGot.transform.Find("NumberGoalDot").gameObject;
			m_errorGoalDot=m_numberSticksFunctionGot.transform.Find("ErrorGoalDot").gameObject;
		}
		//移动物件点位
		m_selectButtonGoalDot.transform.localPosition=new Vector3(-5,3.5f,0);
		m_selectFenceGoalDot.transform.localPosition=new Vector3(-3.75f,-2,0);
		m_numberGoalDot.transform.localPosition=new Vector3(0f,2.5f,0);
	}	
	/// <summary>
	/// 把数字包都生成一次，方便后面调用
	/// </summary>
	private void InitFramesTween()        //把数字方式也加工成按顺序动态展示的效果
	{

		// For each number package, finds the tween package named after it plus "Tween" and copies
		// its child sprites, in child order, into a SpriteAnimator on the package's Number child,
		// so every number instantiated later carries its own frame animation.
		for(int i = 0;i<m_NumTargetPackageIst.Count;i++)
		{
			//找到对应的数字动画包
			for(int j = 0;j<m_NumTargetTweenPackageIst.Count;j++)
			{
				// When no name matches, the index left over from an earlier package is used.
				if(m_NumTargetTweenPackageIst[j].name.Equals(m_NumTargetPackageIst[i].name+"Tween"))
				{
					m_targetTweenIndex = j;
				}
			}
			m_tempTweenIst.Clear();
			foreach(Transform t in m_NumTargetTweenPackageIst[m_targetTweenIndex].transform)
			{
				m_tempTweenIst.Add(t.gameObject);
			}
			//给数字加上帧动画
			GameObject number = m_NumTargetPackageIst[i].transform.Find("Number").gameObject;
			number.AddComponent<SpriteAnimator>();
			number.GetComponent<SpriteAnimator>().sprites = new Sprite[m_tempTweenIst.Count];
			for(int k = 0;k<m_tempTweenIst.Count;k++)
			{
				number.GetComponent<SpriteAnimator>().sprites[k] = m_tempTweenIst[k].GetComponent<SpriteRenderer>().sprite;
			}
		}
	}

	protected override void BuildSectionUI ()
	{
		// The player stays hidden until Finish and is placed at x -7.5, standing on the ground's
		// top edge with 0.2 of overlap.
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1,2);
		p_player.gameObject.SetActive(false);
		p_player.transform.position = new Vector3(-7.5f, m_greenGround.GetComponent<Renderer>().bounds.max.y + p_player.GetComponent<SpriteRenderer>().bounds.extents.y - 0.2f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		InitPritAndAllDot();
		InitFramesTween();
		// Levels 0 to 3 reveal the target number first and only then build fences, because
		// TargetHide does not touch fences there.
		if(m_currentLevel==0 || m_currentLevel==1 || m_currentLevel==2 || m_currentLevel==3)
		{
			InitNumTarget();
			TargetHide();
			InitFence();
		}
		else if(m_currentLevel==4)
		{
			// Level 4 needs its fences built before TargetHide, which hides the cancel button and
			// lights every fence.
			InitNumButton();
			InitFence();
			TargetHide();
		}
	}
	/// <summary>
	/// 生成目标数字
	/// </summary>
	private void InitNumTarget()
	{
		// The package for this round comes from m_objectNumbers[m_currentTest]; its Stroke
		// children become the stroke list the fences are counted against.
		m_numberSticksNumTargetPackage = Instantiate(m_NumTargetPackageIst[m_objectNumbers[m_currentTest]]);
		m_numberSticksNumTargetPackage.name = "NumTarget";
		m_numberSticksNumTargetPackage.transform.position = m_numberGoalDot.transform.position;
		m_numberSticksNumTargetPackage.transform.localScale = Vector3.one;
		foreach(Transform t in m_numberSticksNumTargetPackage.transform.Find("Stroke"))
		{
			m_getStrokeIst.Add(t.gameObject);
		}
	}
	/// <summary>
	/// 生成左边选择数量的按钮
	/// </summary>
	private void InitNumButton()
	{
		// Six buttons named 0 to 5, whose names the mouse handlers parse as the chosen count.
		// Button 0 holds the zero prefab and button i holds package i-1, each renamed NumTarget so
		// ClickButton can find it.
		m_buttonGroup = new GameObject("ButtonGroup");
		m_buttonGroup.transform.position = m_selectButtonGoalDot.transform.position;
		for(int i=0;i<6;i++)
		{
			m_numberSticksButton = Instantiate(m_numberSticksButtonPrefab);
			m_numberSticksButton.transform.parent = m_buttonGroup.transform;
			m_numberSticksButton.transform.localPosition = Vector3.zero;
			m_numberSticksButton.name = i.ToString();
			m_numberSticksButton.transform.Find("Rim").GetComponent<SpriteRenderer>().color = m_ButtonRimColor;
			GameObject button = m_numberSticksButton.transform.Find("Button").gameObject;
			// The collider is sized to the Button sprite's bounds, whether the prefab already had
			// one or not.
			if(m_numberSticksButton.GetComponent<BoxCollider2D>())
			{
				m_numberSticksButton.GetComponent<BoxCollider2D>().size = new Vector2(button.GetComponent<SpriteRenderer>().bounds.size.x, button.GetComponent<SpriteRenderer>().bounds.size.y);
			}
			else
			{
				m_numberSticksButton.AddComponent<BoxCollider2D>();
				m_numberSticksButton.GetComponent<BoxCollider2D>().size = new Vector2(button.GetComponent<SpriteRenderer>().bounds.size.x, button.GetComponent<SpriteRenderer>().bounds.size.y);
			}
			m_numberSticksButton.AddComponent<OnMouseAction>();
			if(i==0)
			{
				m_numberZero = Instantiate(m_numberZeroPrefab);
				m_numberZero.name = "NumTarget";
				m_numberZero.transform.parent = m_numberSticksButton.transform.Find("Number");
				m_numberZero.transform.localPosition = Vector3.zero;
				m_numberZero.transform.localScale = Vector3.one;
			}
			else
			{
				m_numberSticksNumTargetPackage = Instantiate(m_NumTargetPackageIst[i-1]);
				m_numberSticksNumTargetPackage.name = "NumTarget";
				m_numberSticksNumTargetPackage.transform.parent = m_numberSticksButton.transform.Find("Number");
				m_numberSticksNumTargetPackage.transform.localPosition = Vector3.zero;
				m_numberSticksNumTargetPackage.transform.localScale = Vector3.one;
			}
			m_buttonIst.Add(m_numberSticksButton);
		}
		// With spacing 2 the six buttons sit at x0, x0+2, up to x0+10 from the group's position.
		ArrangeTarget(m_buttonIst, 2);
	}
	/// <summary>
	/// 生成围栏
	/// </summary>
	private void InitFence()
	{
		// Index 0 is always the cancel button named 0 and fence i is named i, so a parsed name can
		// index m_fenceIst directly.
		m_fenceGroup = new GameObject("FenceGroup");
		m_fenceGroup.transform.position = m_selectFenceGoalDot.transform.position;
		m_numberSticksButtonCance = Instantiate(m_numberSticksButtonCancePrefab);
		m_numberSticksButtonCance.transform.parent = m_fenceGroup.transform;
		m_numberSticksButtonCance.transform.localPosition = Vector3.zero;
		m_numberSticksButtonCance.name = "0";
		m_numberSticksButtonCance.AddComponent<OnMouseAction>();
		m_fenceIst.Add(m_numberSticksButtonCance);
		if(m_currentLevel==4)
		{
			// Level 4 builds m_objectNumbers[m_currentTest]+1 fences, which sets the answer; e.g.
			// an index of 2 gives fences 1 to 3. Other levels offer five fences to choose from.
			for(int i=0;i<m_objectNumbers[m_currentTest]+1;i++)
			{
				m_numberSticksFence = Instantiate(m_numberSticksFencePrefab);
				m_numberSticksFence.transform.parent = m_fenceGroup.transform;
				m_numberSticksFence.transform.localPosition = Vector3.zero;
				m_numberSticksFence.name = (i+1).ToString();
				m_numberSticksFence.AddComponent<OnMouseAction>();
				m_fenceIst.Add(m_numberSticksFence);
			}
		}
		else
		{
			for(int i=0;i<5;i++)
			{
				m_numberSticksFence = Instantiate(m_numberSticksFencePrefab);
				m_numberSticksFence.transform.parent = m_fenceGroup.transform;
				m_numberSticksFence.transform.localPosition = Vector3.zero;
				m_numberSticksFence.name = (i+1).ToString();
				m_numberSticksFence.AddComponent<OnMouseAction>();
				m_fenceIst.Add(m_numberSticksFence);
			}
		}
		// ArrangeTarget offsets each item from the previous one's world position, so every item
		// must start at the group origin.
		ArrangeTarget(m_fenceIst, 1.5f);
	}
	/// <summary>
	/// 横向排列物件
	/// </summary>
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX)
	{
		// Item 0 keeps its position and item i moves to item i-1 plus the spacing along x; an
		// empty list only logs an error.
		if(Ist.Count > 0)
		{
			for(int i=1;i<Ist.Count;i++)
			{
				Ist[i].transform.position = Ist[i-1].transform.position + ObjdistanceX * new Vector3(1,0,0);
			}
		}
		else
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
	}
	/// <summary>
	/// 按难度隐藏目标数字
	/// </summary>
	private void TargetHide()
	{
		// Levels differ in what shows first: 0 shows only the sticks, 1 adds the baseplate, 2
		// shows only the digit and animates it after 1 s, and 3 shows only the digit. In levels 0,
		// 1 and 3 fences can be clicked at once.
		if(m_currentLevel==0)
		{
			m_numberSticksNumTargetPackage.transform.Find("Number").gameObject.SetActive(false);
			m_numberSticksNumTargetPackage.transform.Find("StrokeNum").gameObject.SetActive(false);
			m_numberSticksNumTargetPackage.transform.Find("Baseplate").gameObject.SetActive(false);
			for(int i=0;i<m_getStrokeIst.Count;i++)
			{
				m_getStrokeIst[i].SetActive(true);
			}
			ClickLock();
		}
		else if(m_currentLevel==1)
		{
			m_numberSticksNumTargetPackage.transform.Find("Number").gameObject.SetActive(false);
			m_numberSticksNumTargetPackage.transform.Find("StrokeNum").gameObject.SetActive(false);
			m_numberSticksNumTargetPackage.transform.Find("Baseplate").gameObject.SetActive(true);
			for(int i=0;i<m_getStrokeIst.Count;i++)
			{
				m_getStrokeIst[i].SetActive(true);
			}
			ClickLock();
		}
		else if(m_currentLevel==2)
		{
			m_numberSticksNumTargetPackage.transform.Find("Number").gameObject.SetActive(true);
			m_numberSticksNumTargetPackage.transform.Find("StrokeNum").gameObject.SetActive(false);
			m_numberSticksNumTargetPackage.transform.Find("Baseplate").gameObject.SetActive(false);
			for(int i=0;i<m_getStrokeIst.Count;i++)
			{
				m_getStrokeIst[i].SetActive(false);
			}
			// Fence clicks stay locked until DelayTween ends with ClickLock, 1 s after the
			// animation starts.
			Invoke("DelayTween", 1);
		}
		else if(m_currentLevel==3)
		{
			m_numberSticksNumTargetPackage.transform.Find("Number").gameObject.SetActive(true);
			m_numberSticksNumTargetPackage.transform.Find("StrokeNum").gameObject.SetActive(false);
			m_numberSticksNumTargetPackage.transform.Find("Baseplate").gameObject.SetActive(false);
			for(int i=0;i<m_getStrokeIst.Count;i++)
			{
				m_getStrokeIst[i].SetActive(false);
			}
			ClickLock();
		}
		else if(m_currentLevel==4)
		{
			// Level 4 hides the cancel button and lights every fence, showing the count the player
			// must match with a number button.
			m_fenceIst[0].SetActive(false);
			for(int i=1;i<m_fenceIst.Count;i++)
			{
				m_fenceIst[i].transform.Find("FenceManager/Enter").gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// 播放数字帧动画
	/// </summary>
	private void DelayTween()
	{
		// The level 4 path runs as the oncomplete of the number's move in TargetShow; other levels
		// reach it from TargetHide or TargetShow.
		if(m_currentLevel==4)
		{
			// A nonzero button plays its digit animation once at 8 fps, reveals the sticks after 1
			// s and starts stick placement after 1.5 s; button 0 has no animation and goes
			// straight to the error path.
			if(m_receiveNumTarget.transform.Find("Number") != null && m_selectedNum != 0)
			{
				m_receiveNumTarget.transform.Find("Number").GetComponent<SpriteAnimator>().framesPerSecond = 8;
				m_receiveNumTarget.transform.Find("Number").GetComponent<SpriteAnimator>().totalCycles = 1;
				m_receiveNumTarget.transform.Find("Number").GetComponent<SpriteAnimator>().enableAnimation = true;
				Invoke("FifthInvoke", 1.5f);
				Invoke("DelayShow", 1);
			}
			else if(m_receivebuttonName.name=="0")
			{
				Invoke("ErrorDot", 0.5f);
				Invoke("ErrorStartAI", 0.5f);
			}
		}
		else
		{
			// Plays the target digit once at 10 fps; fence input unlocks 1 s later.
			m_numberSticksNumTargetPackage.transform.Find("Number").GetComponent<SpriteAnimator>().framesPerSecond = 10;
			m_numberSticksNumTargetPackage.transform.Find("Number").GetComponent<SpriteAnimator>().totalCycles = 1;
			m_numberSticksNumTargetPackage.transform.Find("Number").GetComponent<SpriteAnimator>().enableAnimation = true;
			Invoke("ClickLock", 1);
		}
	}

	private void ClickLock()
	{
		m_IsfenceClick = true;
	}
	/// <summary>
	/// 显示木棒和底板
	/// </summary>
	private void DelayShow()
	{
		// Level 4 reveals the number the player moved up; other levels reveal the round's target
		// package.
		if(m_currentLevel==4)
		{
			m_tempNumState = m_receiveNumTarget;
		}
		else
		{
			m_tempNumState = m_numberSticksNumTargetPackage;
		}
		for(int i=0;i<m_getStrokeIst.Count;i++)
		{
			m_getStrokeIst[i].SetActive(true);
		}
		m_tempNumState.transform.Find("Baseplate").gameObject.SetActive(true);
		// The baseplate fades in from alpha 0 over 0.5 s; the digit and stroke count are hidden
		// 0.1 s later through m_tempNumState.
		iTween.ColorFrom(m_tempNumState.transform.Find("Baseplate").gameObject,iTween.Hash("a",0,"time",0.5f));
		Invoke("TempDelayHide", 0.1f);
	}

	private void TempDelayHide()
	{
		m_tempNumState.transform.Find("Number").gameObject.SetActive(false);
		m_tempNumState.transform.Find("StrokeNum").gameObject.SetActive(false);
	}

	private void RedoCurrentTest()
	{
		// Ignored while a pick is animating; otherwise the same round is rebuilt, since
		// m_currentTest is not advanced.
		if(!m_duringAnimation)
		{
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}

	/// <summary>
	/// Tablet input selects and then confirms: entering or pressing a fence previews the choice and
	/// shows the confirm button, and pressing confirm commits it through ClickFence. A number
	/// button commits on release only if the pointer has not left it since the press.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		switch(eventString)
		{
		case "enter":      //进入

			//选中围栏，等待确认
			if(sender != p_iOSConfirmButton && m_buttonName.transform.parent.name=="FenceGroup" && m_IsfenceClick)
			{
				m_selectedNum = int.Parse(m_buttonName.name);
				m_receivebuttonName = m_buttonName;
				m_numberSticksButtonCance.transform.Find("ButtonOn").gameObject.SetActive(false);
				for(int i=1;i<m_fenceIst.Count;i++)
				{
					m_fenceIst[i].transform.Find("FenceManager/Enter").gameObject.SetActive(false);
				}
				if(m_buttonName.name=="0")
				{
					m_buttonName.transform.Find("ButtonOn").gameObject.SetActive(true);
				}
				else
				{
					for(int i=1;i<=m_selectedNum;i++)
					{
						m_fenceIst[i].transform.Find("FenceManager/Enter").gameObject.SetActive(true);
					}
				}
				ChangeiOSConfirmButton(true);
			}
			break;

		case "exit":             //离开

			// Leaving a button clears m_IsSelectButtonClick, so the following up does nothing.
			if(m_buttonName.transform.parent.name=="ButtonGroup")
			{
				m_IsSelectButtonClick = false;
				for(int i=0;i<m_buttonIst.Count;i++)
				{
					m_buttonIst[i].transform.Find("Rim").gameObject.SetActive(false);
					m_buttonIst[i].transform.Find("Click").gameObject.SetActive(false);
				}
			}
			break;

		case "down":                   //按下

			// m_buttonName is not updated for the confirm button, so ClickFence acts on the fence
			// stored by the last preview.
			if(sender == p_iOSConfirmButton)
			{
				ClickFence();
				ChangeiOSConfirmButton(false);
			}
			else
			{
				if(m_buttonName.transform.parent.name=="FenceGroup" && m_IsfenceClick)
				{
					m_selectedNum = int.Parse(m_buttonName.name);
					m_receivebuttonName = m_buttonName;
					m_numberSticksButtonCance.transform.Find("ButtonOn").gameObject.SetActive(false);
					for(int i=1;i<m_fenceIst.Count;i++)
					{
						m_fenceIst[i].transform.Find("FenceManager/Enter").gameObject.SetActive(false);
					}
					if(m_buttonName.name=="0")
					{
						m_buttonName.transform.Find("ButtonOn").gameObject.SetActive(true);
					}
					else
					{
						for(int i=1;i<=m_selectedNum;i++)
						{
							m_fenceIst[i].transform.Find("FenceManager/Enter").gameObject.SetActive(true);
						}
					}
					ChangeiOSConfirmButton(true);
				}
				if(m_buttonName.transform.parent.name=="ButtonGroup")
				{
					//记录用户选择的类型
					m_IsSelectButtonClick = true;
					m_receivebuttonName = m_buttonName;
					m_selectedNum = int.Parse(m_receivebuttonName.name);
					m_receivebuttonName.transform.Find("Rim").gameObject.SetActive(true);
					m_receivebuttonName.transform.Find("Click").gameObject.SetActive(true);
				}
			}
			break;

		case "up":                   //抬起

			if(m_buttonName.transform.parent.name=="ButtonGroup" && m_IsSelectButtonClick)
			{
				ClickButton();
			}
			break;
		}
	}

		
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// While a pick animates, every event is dropped, including the redo button.
		if (m_duringAnimation) return;
		base.MouseActions(sender, eventString);
		if (p_blocked) return;

		if (sender == p_redo && eventString == "down") RedoCurrentTest();
		// Status bar children stop here, after redo has been handled.
		if (sender.transform.parent == p_statusBar.transform) return;
		//记录点击的物件
		if(sender !=p_iOSConfirmButton)
			m_buttonName = sender;

		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
		}
		else
		{
			//为方便管理两个switch合并
			switch(eventString)
			{
			case "enter":      //进入

				//按钮改变颜色为蓝色
				if(m_buttonName.transform.parent.name=="ButtonGroup")
				{
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					
				}
				//白色围栏亮起白色圆圈，伸出三个棒棒
				if(m_buttonName.transform.parent.name=="FenceGroup" && m_IsfenceClick)
				{
					if(m_buttonName.name=="0")                            //等于0 显示
					{	
						m_buttonName.transform.Find("ButtonOn").gameObject.SetActive(true);
					}
					else if(m_buttonName.name!="0")		    //大于0的话正常运作
					{	
						for(int i=1;i<=int.Parse(m_buttonName.name);i++)
						{
							//获取用户选择的数量
							m_fenceIst[i].transform.Find("FenceManager/Enter").gameObject.SetActive(true);
						}
					}
				}
				
				break;   
				
			case "exit":             //离开
				
				//围栏其他去掉白色圆圈并收回木棒
				//按钮改变颜色回到棕色
				if(m_buttonName.transform.parent.name=="ButtonGroup")
				{
					m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
				}
				//白色围栏关闭白色圆圈
				if(m_buttonName.transform.parent.name=="FenceGroup" && m_IsfenceClick)
				{
					if(m_buttonName.name=="0")                            //等于0 隐藏
					{	
						m_buttonName.transform.Find("ButtonOn").gameObject.SetActive(false);
					}
					else if(m_buttonName.name!="0")		    //不等于0的话正常运作
					{	
						// Leaving any numbered fence clears every fence highlight, including the
						// ones level 4 turned on.
						for(int i=1;i<m_fenceIst.Count;i++)
						{
							m_fenceIst[i].transform.Find("FenceManager/Enter").gameObject.SetActive(false);
						}
					}
				}
				break;
				
			case "down":                   //按下，如果与右面按钮匹配打开右面
				
				if(m_buttonName.transform.parent.name =="ButtonGroup")
				{
					//记录用户选择的类型
					m_receivebuttonName=m_buttonName;
					m_selectedNum=int.Parse(m_receivebuttonName.name);
					
					//触发点击
					ClickButton();
				}
				
				
				if(m_buttonName.transform.parent.name=="FenceGroup" && m_IsfenceClick)
				{
					//记录用户选择的数量
					m_selectedNum = int.Parse(m_buttonName.name);
					//记录用户点击的围栏
					m_receivebuttonName=m_buttonName;
					
					ClickFence();
				}
				
				break;   
			} 
		}
	}
/// <summary>
/// 点击按钮
/// </summary>
	private void ClickButton()
	{
		//记录将要播放动画的物件
		m_receiveNumTarget =m_receivebuttonName.transform.Find("Number/NumTarget").gameObject; 
		m_duringAnimation = true;
		Invoke("HideBtn" , 0.2f);
		//按钮一
		if(m_currentLevel==4)
		{
			Invoke("TargetShow" , 0.5f);
		}
	}
/// <summary>
/// 点击围栏
/// </summary>
	private void ClickFence()
	{
		//当传入的按钮为0 只隐藏该按钮
		if(m_receivebuttonName.name=="0")
		{
			m_receivebuttonName.gameObject.SetActive(false);
		}
		else if(m_receivebuttonName.name!="0")
		{
			m_fenceIst[0].gameObject.SetActive(false);
			//打开拦截的围栏和出现木棒，打开当前数字
			for(int i=1;i<=m_selectedNum ; i++)
			{
				//关闭拦截围栏
				m_fenceIst[i].transform.Find("FenceManager/Enter").gameObject.SetActive(false);
				//打开立着的围栏
				m_fenceIst[i].transform.Find("FenceManager/Click").gameObject.SetActive(true);
			}
		}

		// Levels 0 to 3 reveal the target number now, and HideUnnecessaryFenceTarget then builds
		// the tallies.
		if(m_currentLevel==0 || m_currentLevel==1 || m_currentLevel==2 || m_currentLevel==3)
		{
			TargetShow();
		}

		//调用一次隐藏函数

		HideUnnecessaryFenceTarget();

		//判断是否正确
		m_currentTestIsCorrect = m_errorCountIst.Count==0 ? true:false;//没有多余的物件即为正确

		m_duringAnimation = true;//动画播放中

		// 1.5 s after the pick, a correct count moves the matched sticks onto the fences. A wrong
		// count of 0 goes straight to the surplus animation. Any other wrong count places the
		// error dot and moves the matched sticks, and delayEnd then runs ErrorStartAI for the
		// rest.
		if(m_currentTestIsCorrect)
		{

			Invoke("InvokeStartAI" , 1.5f);
		}
		else
		{
			if(m_receivebuttonName.name=="0")
			{
				Invoke("ErrorDot" , 1.5f);
				Invoke("ErrorStartAI" , 1.5f);
			}
			else
			{
				Invoke("ErrorDot" , 1.5f);
				Invoke("InvokeStartAI" , 1.5f);
			}
		}
	}
	/// <summary>
	/// 打开目标数字
	/// </summary>
	private void TargetShow()
	{
		
		if(m_currentLevel==0)
		{
			m_numberSticksNumTargetPackage.transform.Find("Number").gameObject.SetActive(false);
			m_numberSticksNumTargetPackage.transform.Find("StrokeNum").gameObject.SetActive(false);
			m_numberSticksNumTargetPackage.transform.Find("Baseplate").gameObject.SetActive(true);
			iTween.ColorFrom(m_numberSticksNumTargetPackage.transform.Find("Baseplate").gameObject,iTween.Hash("a",0,"time",0.5f));
		}
		else if(m_currentLevel==1)
		{
			
		}
		else if(m_currentLevel==2)
		{
			DelayShow();
		}
		else if(m_currentLevel==3)
		{
			DelayTween();
			Invoke("DelayShow",1);
		}
		else if(m_currentLevel==4)
		{
			//父类为空，使数字与地板独立
			m_receiveNumTarget.transform.parent=null;
			m_receivebuttonName.SetActive(false);		
			//目标数字移动
			iTween.MoveTo(m_receiveNumTarget,iTween.Hash("position",m_numberGoalDot.transform.position,"time",1,"easeType",iTween.EaseType.easeInBack,"oncomplete","DelayTween","oncompletetarget",this.gameObject));
			//目标数字缩放
			iTween.ScaleTo(m_receiveNumTarget,iTween.Hash("scale",Vector3.one,"time",1,"easeType",iTween.EaseType.easeInBack));
		}
	}
	/// <summary>
	/// Level 4 tally, run 0.2 s after a button press: the fences are the answer and the chosen
	/// number's strokes are the guess.
	/// </summary>
	private void HideBtn()
	{
		foreach(Transform t in m_receiveNumTarget.transform.Find("Stroke"))
		{
			m_getStrokeIst.Add(t.gameObject);
		}

		for(int i=1;i<m_fenceIst.Count;i++)
		{
			m_fenceIst[i].transform.Find("FenceManager/Enter").gameObject.SetActive(false);
			m_fenceIst[i].transform.Find("FenceManager/Click").gameObject.SetActive(true);
		}

		// With a choice above the fence count, fence i pairs with stroke i-1 and the strokes from
		// index fence count onward are surplus; e.g. 3 fences and 5 strokes give pairs for fences
		// 1 to 3 and surplus strokes 3 and 4.
		if(m_selectedNum > m_fenceIst.Count-1)
		{
			for(int i=1;i<m_fenceIst.Count;i++)
			{
				m_getSelectFenceCountIst.Add(m_fenceIst[i]);
				m_getStrokeCountIst.Add(m_getStrokeIst[i-1]);
			}
			for(int i=m_fenceIst.Count-1;i<m_getStrokeIst.Count;i++)
			{
				m_errorCountIst.Add(m_getStrokeIst[i]);
			}
		}
		else if(m_selectedNum==0)
		{
			for(int i=1;i<m_fenceIst.Count;i++)
			{
				m_errorCountIst.Add(m_fenceIst[i]);
			}
		}
		else
		{
			// Otherwise each stroke pairs with the fence in the same position and the remaining
			// fences are surplus; e.g. 2 strokes and 4 fences leave fences 3 and 4.
			for(int i=1;i<=m_getStrokeIst.Count;i++)
			{
				m_getSelectFenceCountIst.Add(m_fenceIst[i]);
				m_getStrokeCountIst.Add(m_getStrokeIst[i-1]);
			}
			for(int i=m_getStrokeIst.Count+1;i<m_fenceIst.Count;i++)
			{
				m_errorCountIst.Add(m_fenceIst[i]);
			}
		}

		// Correct only when nothing is surplus; Finish and delayEnd read this flag.
		m_currentTestIsCorrect = m_errorCountIst.Count==0;

		//隐藏其他按钮，只保留选中的数字
		for(int i=0;i<m_buttonIst.Count;i++)
		{
			if(m_buttonIst[i] != m_receivebuttonName)
			{
				m_buttonIst[i].gameObject.SetActive(false);
			}
			else
			{
				m_buttonIst[i].transform.Find("Button").gameObject.SetActive(false);
				m_buttonIst[i].transform.Find("Click").gameObject.SetActive(false);
				m_buttonIst[i].transform.Find("Rim").gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// 统计匹配与多余的物件并隐藏没选中的围栏
	/// </summary>
	private void HideUnnecessaryFenceTarget()
	{
		// Levels 0 to 3 tally, where the strokes are the answer and the chosen fence count is the
		// guess. Choosing more fences than strokes pairs every stroke and marks the extra chosen
		// fences; e.g. 3 strokes and 5 fences mark fences 4 and 5.
		if(m_selectedNum > m_getStrokeIst.Count)
		{
			for(int i=1;i<=m_getStrokeIst.Count;i++)
			{
				m_getStrokeCountIst.Add(m_getStrokeIst[i-1]);
				m_getSelectFenceCountIst.Add(m_fenceIst[i]);
			}
			for(int i=m_getStrokeIst.Count+1;i<=m_selectedNum;i++)
			{
				m_errorCountIst.Add(m_fenceIst[i]);
			}
		}
		else
		{
			// Otherwise the first n strokes pair with fences 1 to n and the rest of the strokes
			// are surplus; e.g. 3 strokes and a choice of 1 mark strokes 1 and 2, and a choice of
			// 0 marks all three.
			for(int i=1;i<=m_selectedNum;i++)
			{
				m_getStrokeCountIst.Add(m_getStrokeIst[i-1]);
				m_getSelectFenceCountIst.Add(m_fenceIst[i]);
			}
			for(int i=m_selectedNum;i<m_getStrokeIst.Count;i++)
			{
				m_errorCountIst.Add(m_getStrokeIst[i]);
			}
		}

		// Fences beyond the choice shrink to zero over 0.5 s, and Hide then deactivates each one
		// by the index passed as oncompleteparams.
		for(int i=m_selectedNum+1;i<m_fenceIst.Count;i++)
		{
			iTween.ScaleTo(m_fenceIst[i],iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType",iTween.EaseType.easeInBack,"oncomplete","Hide","oncompleteparams",i,"oncompletetarget",this.gameObject));
		}
	}

	private void Hide(int I)
	{
		m_fenceIst[I].gameObject.SetActive(false);
	}

	/// <summary>
	/// Level 4 continuation, 1.5 s after the number animation starts; a wrong pick places the error
	/// dot first, and delayEnd runs ErrorStartAI once the last stick settles.
	/// </summary>
	private void FifthInvoke()
	{
		if(m_currentTestIsCorrect)
		{
			InvokeStartAI();
		}
		else
		{
			ErrorDot();
			InvokeStartAI();
		}
	}
	/// <summary>
	/// 设置错误物件的目标点
	/// </summary>
	private void ErrorDot()
	{
		// The error dot sits 1.5 right of the last matched fence, or at the fence group's x when
		// nothing matched, at the height of a fence standing on the ground; m_fenceIst[1] must
		// exist.
		if(m_getSelectFenceCountIst.Count > 0)
		{
			m_errorGoalDot.transform.position = new Vector3(m_getSelectFenceCountIst[m_getSelectFenceCountIst.Count-1].transform.position.x + 1.5f, m_greenGround.GetComponent<SpriteRenderer>().bounds.max.y + m_fenceIst[1].transform.Find("FenceManager/Enter").GetComponent<SpriteRenderer>().bounds.extents.y - 0.2f, 0);
		}
		else
		{
			m_errorGoalDot.transform.position = new Vector3(m_selectFenceGoalDot.transform.position.x, m_greenGround.GetComponent<SpriteRenderer>().bounds.max.y + m_fenceIst[1].transform.Find("FenceManager/Enter").GetComponent<SpriteRenderer>().bounds.extents.y - 0.2f, 0);
		}
	}

	private void ErrorStartAI()
	{
		// Level 4 compares the choice with the fence total, while other levels compare it with the
		// stroke total. Surplus strokes walk to the error dot one by one. Surplus fences show
		// their Error mark, pulse from scale 1.3, slide into a row at the error dot after 1 s, and
		// Finish runs 1.5 s after that starts. Equal counts do nothing here.
		if(m_currentLevel==4)
		{
			if(m_selectedNum > m_fenceIst.Count-1)
			{
				ClickAndStartErrorAI(m_errorCountIst, m_errorGoalDot);
			}
			else if(m_selectedNum < m_fenceIst.Count-1)
			{
				for(int i=0;i<m_errorCountIst.Count;i++)
				{
					m_errorCountIst[i].transform.Find("FenceManager/Error").gameObject.SetActive(true);
					iTween.ScaleFrom(m_errorCountIst[i],iTween.Hash("x",1.3f,"y",1.3f,"time",0.7f,"easetype",iTween.EaseType.easeInOutBack));
				}
				StartCoroutine(MoveTargetList(m_errorCountIst, m_errorGoalDot));
				Invoke("Finish", 1.5f);
			}
		}
		else
		{
			if(m_selectedNum < m_getStrokeIst.Count)
			{
				ClickAndStartErrorAI(m_errorCountIst, m_errorGoalDot);
			}
			else if(m_selectedNum > m_getStrokeIst.Count)
			{
				for(int i=0;i<m_errorCountIst.Count;i++)
				{
					m_errorCountIst[i].transform.Find("FenceManager/Error").gameObject.SetActive(true);
					iTween.ScaleFrom(m_errorCountIst[i],iTween.Hash("x",1.3f,"y",1.3f,"time",0.7f,"easetype",iTween.EaseType.easeInOutBack));
				}
				StartCoroutine(MoveTargetList(m_errorCountIst, m_errorGoalDot));
				Invoke("Finish", 1.5f);
			}
		}
	}

	private void InvokeStartAI()
	{
		ClickAndStartAI(m_getStrokeCountIst, m_getSelectFenceCountIst);
	}

	/// <summary>
	/// Waits 1 s, then lines the objects up from the goal: item i goes to goal x + 1.5 i at goal y
	/// over 1 s, e.g. three items at x, x+1.5 and x+3.
	/// </summary>
	private IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to)
	{
		yield return new WaitForSeconds(1);
		for(int i=0;i<Ist.Count;i++)
		{
			iTween.MoveTo(Ist[i],iTween.Hash("x",to.transform.position.x + i*1.5f,"y",to.transform.position.y,"time",1));
		}
	}
	/// <summary>
	/// 木棒依次移动到围栏上
	/// </summary>
	private void ClickAndStartAI(List<GameObject> Ist, List<GameObject> targetIst)
	{
		// Each stick starts 0.2 s later than the one before, counted on m_delayMoveTime, and turns
		// opaque white 0.2 s before it moves; it takes the position, local scale and rotation of
		// its fence's FenceManager. Only the last stick's rotation calls delayEnd, so an empty
		// list schedules nothing and delayEnd never runs.
		for(int i=0;i<Ist.Count;i++)
		{
			m_delayMoveTime += 0.2f;
			StartCoroutine(ColorChange(i, m_delayMoveTime - 0.2f));
			Transform fenceManager = targetIst[i].transform.Find("FenceManager");
			iTween.MoveTo(Ist[i],iTween.Hash("position",fenceManager.position,"time",1,"delay",m_delayMoveTime,"easeType",iTween.EaseType.easeOutBack));
			iTween.ScaleTo(Ist[i],iTween.Hash("scale",fenceManager.localScale,"time",1,"delay",m_delayMoveTime,"easeType",iTween.EaseType.easeOutBack));
			if(i < Ist.Count-1)
			{
				iTween.RotateTo(Ist[i],iTween.Hash("rotation",fenceManager.eulerAngles,"time",1,"delay",m_delayMoveTime,"easeType",iTween.EaseType.easeOutBack));
			}
			else
			{
				//最后一个完成后进入结算
				iTween.RotateTo(Ist[i],iTween.Hash("rotation",fenceManager.eulerAngles,"time",1,"delay",m_delayMoveTime,"easeType",iTween.EaseType.easeOutBack,"oncomplete","delayEnd","oncompletetarget",this.gameObject));
			}
		}
	}
	/// <summary>
	/// 多余的木棒依次移到错误点
	/// </summary>
	private void ClickAndStartErrorAI(List<GameObject> Ist, GameObject to)
	{
		// Uses the same 0.2 s stagger on m_errorelayMoveTime: each surplus stick shows its Error
		// child, moves to error dot x + 1.5 i at the fence row's height, and returns to unit scale
		// and zero rotation. Each rotation reports its index to ClickAndStartErrorAIAfter.
		for(int i=0;i<Ist.Count;i++)
		{
			m_errorelayMoveTime += 0.2f;
			StartCoroutine(ErrorChange(i, m_errorelayMoveTime - 0.2f));
			iTween.MoveTo(Ist[i],iTween.Hash("x",to.transform.position.x + i*1.5f,"y",m_selectFenceGoalDot.transform.position.y,"time",1,"delay",m_errorelayMoveTime,"easeType",iTween.EaseType.easeOutBack));
			iTween.ScaleTo(Ist[i],iTween.Hash("scale",Vector3.one,"time",1,"delay",m_errorelayMoveTime,"easeType",iTween.EaseType.easeOutBack));
			iTween.RotateTo(Ist[i],iTween.Hash("rotation",Vector3.zero,"time",1,"delay",m_errorelayMoveTime,"oncomplete","ClickAndStartErrorAIAfter","oncompleteparams",i,"oncompletetarget",this.gameObject));
		}
	}

	private void ClickAndStartErrorAIAfter(int I)
	{
		m_errorCountIst[I].transform.Find("Error").gameObject.SetActive(true);
		// Only the last index re-lines the list at the error dot after 1 s and ends the round 2.5
		// s later through ErrorDelayEnd.
		if(I >= m_errorCountIst.Count-1)
		{
			StartCoroutine(MoveTargetList(m_errorCountIst, m_errorGoalDot));
			Invoke("ErrorDelayEnd", 1.5f);
		}
	}

	private IEnumerator ErrorChange(int I, float time)
	{
		yield return new WaitForSeconds(time);
		// Strokes carry Error directly under them, while fences keep it under FenceManager.
		m_errorCountIst[I].transform.Find("Error").gameObject.SetActive(true);
	}

	private IEnumerator ColorChange(int I, float time)
	{
		yield return new WaitForSeconds(time);
		m_getStrokeCountIst[I].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
	}

	private void delayEnd()
	{
		// Reached after the last matched stick settles; a wrong pick still has surplus items to
		// show.
		if(m_currentTestIsCorrect)
		{
			Invoke("Finish", 1);
		}
		else
		{
			ErrorStartAI();
		}
	}

	private void ErrorDelayEnd()
	{
		Invoke("Finish", 1);
	}

	private void Finish()
	{
		p_player.SetActive(true);
		// Progress is rounds passed over m_maxTest, so a third success gives 3/7, about 0.43. A
		// failure keeps m_currentTest, shows the beacon at the error dot and reports failure.
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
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

	private void FailedEffect()
	{
		p_beaconMiddle.transform.position = m_errorGoalDot.transform.position;
	}
	/// <summary>
	/// 清除所有物件
	/// </summary>
	private void ClearALLTarget()
	{
		// Child buttons and fences are destroyed with their groups. The level 4 number was
		// detached from its button, so it is removed by its NumTarget name. The prefab-derived
		// lists are kept.
		if(m_buttonGroup != null)
			Destroy(m_buttonGroup);
		if(m_fenceGroup != null)
			Destroy(m_fenceGroup);
		if(m_numberZero != null)
			Destroy(m_numberZero);
		if(m_numberSticksNumTargetPackage != null)
			Destroy(m_numberSticksNumTargetPackage);
		if(GameObject.Find("NumTarget") != null)
			Destroy(GameObject.Find("NumTarget"));
		m_buttonIst.Clear();
		m_fenceIst.Clear();
		m_getStrokeIst.Clear();
		m_getStrokeCountIst.Clear();
		m_getSelectFenceCountIst.Clear();
		m_errorCountIst.Clear();
	}

	protected override void NewTest()
	{
		// Resets the per-round state and rebuilds for m_currentTest; the number draw from
		// InitGameVariables is reused, and m_IsSelectButtonClick starts true.
		ClearALLTarget();
		m_selectedNum = 0;
		m_errorelayMoveTime = 0;
		m_delayMoveTime = 0;
		m_IsfenceClick = false;
		m_duringAnimation = false;
		m_IsSelectButtonClick = true;
		BuildSectionUI();
	}
}
