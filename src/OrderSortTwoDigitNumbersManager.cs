/*
 * Runs one ordering exercise in a Unity scene. For each of seven rounds it generates two or three
 * distinct two-digit numbers and shows them on walls stacked from bottom to top. The player swaps
 * neighbouring walls by clicking the arrows between them. Clicking the screw starts a long
 * coroutine that judges whether the walls read strictly ascending from the bottom slot upward.
 * Start must load the prefab and build numList before BuildSectionUI, which clones prefab children
 * and reads the current round's numbers. wallList, m_duringAnimation, isJump and o_y are shared by
 * the click handlers, the coroutines and Update, and Finish advances m_currentTest only on
 * success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * @brief 本节主要是通过构建地板墙，实现把墙托到黑洞上，与其上方挂的数进行大小的比较，大的数在黑洞左下方，小的数在右下方
 */
public class OrderSortTwoDigitNumbersManager : SectionManager
{
	/// <summary>
	/// Root of every object built for one round (bar background, hole, walls, screw, arrows), so
	/// destroying it in NewTest removes the whole round at once.
	/// </summary>
	private GameObject parentGo;
	private GameObject holeGo;					// 黑洞的Go
	private GameObject wallGo;					// 地板墙的Go
	private GameObject screwGo;					// 木板上方的螺丝的Go
	private int clickNum;						// 记录点击次数
	private bool isJump = false;				// 是否执行物体上下浮动动画
	/// <summary>
	/// Lower bound of the float in Update, shared by every object in jumpList. BuildSectionUI sets
	/// it to the screw's rest height -3.74, and StartAnimation rewrites it to the screw's height
	/// after each wall it crosses.
	/// </summary>
	private float o_y;
	/// <summary>
	/// Float amplitude, set to 1.2 each round; at 0.025 units per frame one full rise takes 48
	/// frames.
	/// </summary>
	private float hight;
	/// <summary>
	/// Cleared and refilled in BuildSectionUI; the only object ever added is the screw.
	/// </summary>
	private List<GameObject> jumpList;			// 保存需执行浮动的物体的List
	private List<GameObject> wallList;			// 存储地板墙的Go的List
	private List<int[]> numList;				// 存储地板墙上的数的List
	/// <summary>
	/// Parallel to jumpList: isUp[i] is the direction of jumpList[i], so the two must always be
	/// added to together.
	/// </summary>
	private List<bool> isUp;					// 执行物体浮动的方向
	/// <summary>
	/// One random flag per round, set only in InitGameVariables. True puts the screw on the left
	/// and lays the sorted walls out smallest-first from the left; false mirrors both. Correctness
	/// itself comes from the order of wallList, not from this flag.
	/// </summary>
	private bool[] isRight;						// 记录当前回合答案
	private int m_maxTest = 7;					// 测试最大值
	private int m_currentTest;					// 当前测试
	private bool m_currentTestIsCorrect;		// 当前测试是否正确
	private bool m_duringAnimation = false;		// 执行动画中
	
	/// <summary>
	/// Read from GameController in InitGameVariables; 0 and 1 give three walls and two arrows,
	/// while 2 and any other value give two walls and one arrow.
	/// </summary>
	private int m_currentLevel;				
	
	/// <summary>
	/// Object that last got an enter event (desktop) or down event (tablet); the tablet path needs
	/// it set before an up counts as a click, and NewTest clears it.
	/// </summary>
	private GameObject m_isDown;				// 哪个物体被按下
	private GameObject Section_Prefab;			// 本节声音
	private GameObject m_iOSConfirmButton;		// ios对勾按钮
	private GameObject m_confirmedResult;		// iOS点击确认后的结果
	
	// Use this for initialization
	/** @brief Unity主要入口函数之一，GameObject初始化前包括：构建背景、语音和状态栏、初始化游戏变量、调用BuildSectionUI() */
	void Start ()
	{	
		// 构建一次性UI
		BuildCommonUI();
		
		// Order matters: BuildSectionUI clones children of Section_Prefab and indexes numList by
		// m_currentTest, so both must exist before it runs.
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		
		// 初始化当前测试
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	/** @brief Unity主要入口函数之一，GameObject初始化后包括：更新游戏逻辑 */
	void Update ()
	{
		// 是否执行上下浮动动画
		if(isJump && !p_blocked)
		{
			// Each frame moves every floating object 0.025 up or down, flipping direction at o_y
			// and o_y + hight; with o_y at -3.74 the screw bounces between -3.74 and -2.54.
			for(int i = 0; i < jumpList.Count; i ++)
			{
				GameObject script = jumpList[i];
				if(isUp[i])		// 方向向上
				{
					script.transform.position = new Vector3(script.transform.position.x, script.transform.position.y + 0.025f, 0);
				}
				else			// 方向向下
				{
					script.transform.position = new Vector3(script.transform.position.x, script.transform.position.y - 0.025f, 0);
				}
				float new_y = script.transform.position.y;
				// The bound is checked after the move, so one step can overshoot the top or bottom
				// by up to 0.025 before turning.
				if(new_y >= o_y + hight)		// 位置大于设定值
				{
					isUp[i] = false;
				}
				else if(new_y <= o_y)
				{
					isUp[i] = true;
				}
			}
		}
	}
	
	/** @brief 加载本节的资源 */
	protected override void LoadAssetBundle()
	{
		// Every object the section builds is a clone of a named child of this one prefab (BarBg,
		// Hole, Wall, Screw, Arrow, Star1).
		Section_Prefab = p_assetBundle.LoadAsset("Section2_Prefab") as GameObject;
	}
	
	/** @brief 入口函数之一，用于根据需要初始化本节的变量 */
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		numList = new List<int[]>();				// 初始化存储地板墙上的数的List	
		isRight = new bool[m_maxTest];				// 初始化当前回合答案
		// All seven rounds are built up front, so a retried round reuses both its numbers and its
		// isRight flag.
		for(int i = 0; i < m_maxTest; i ++)			// 构造当前回合正确答案和地板墙上的数
		{
			// 确定当前地板墙正确顺序
			int _num = UnityEngine.Random.Range(0, 2);
			if(_num == 1)
			{
				isRight[i] = true;
			}
			else
			{
				isRight[i] = false;
			}
			
			List<int> s_a = new List<int>();
			// 盒子上的数
			int[] _a;
			if(m_currentLevel == 0)		// 一级关，有三个整十数
			{
				_a = new int[3];
				// Tens digits 2 to 8, since the loop stops before 9.
				for(int j = 2; j < 9; j ++)
				{
					s_a.Add(j);
				}
				_a[0] = s_a[UnityEngine.Random.Range(0, s_a.Count)] * 10;		// 20 - 80之间随机
				// _a[1] is one ten above or below _a[0], and _a[2] adds 1 to 9 units to _a[1], so
				// the three are always distinct. For example 40 becomes 40, 50, 53, and the coin
				// flip below may swap the last two to give 40, 53, 50. Values span 10 to 99.
				int n = UnityEngine.Random.Range(0, 2);
				if(n == 0)		// 减
				{
					_a[1] = _a[0] - 10;
				}
				else			// 加
				{
					_a[1] = _a[0] + 10;
				}
				_a[2] = _a[1] + UnityEngine.Random.Range(1, 10);
				// 两数之间随机
				n = UnityEngine.Random.Range(0, 2);
				if(n == 1)
				{
					n = _a[2];
					_a[2] = _a[1];
					_a[1] = n;
				}
			}
			else if(m_currentLevel == 1)	// 二级关，有三个带个位的数
			{
				_a = new int[3];
				for(int j = 2; j < 9; j ++)
				{
					s_a.Add(j);
				}
				// Two different tens digits from 2 to 8, since the first is removed from s_a
				// before the second is drawn. The third number adds 1 to 9 units to one of them,
				// e.g. 30, 70, 35. No two can be equal, because only the third has a nonzero units
				// digit.
				_a[0] = s_a[UnityEngine.Random.Range(0, s_a.Count)];
				s_a.Remove(_a[0]);
				_a[0] *= 10;
				_a[1] = s_a[UnityEngine.Random.Range(0, s_a.Count)] * 10;
				int n = UnityEngine.Random.Range(0, 2);
				if(n == 0)
				{
					_a[2] = _a[0] + UnityEngine.Random.Range(1, 10);
				}
				else
				{
					_a[2] = _a[1] + UnityEngine.Random.Range(1, 10);
				}
			}
			else if(m_currentLevel == 2)	// 三级关，个位数相同的两个数
			{
				_a = new int[2];
				// One shared units digit 0 to 9 and two different tens digits 1 to 9; e.g. units 6
				// with tens 4 and 7 gives 46 and 76. The differing tens digits keep the pair
				// distinct, which the strict comparisons in StartAnimation rely on.
				int num = UnityEngine.Random.Range(0, 10);
				for(int j = 1; j < 10; j ++)
				{
					s_a.Add(j);
				}
				_a[0] = s_a[UnityEngine.Random.Range(0, s_a.Count)];
				s_a.Remove(_a[0]);
				_a[0] = _a[0] * 10 + num;
				_a[1] = s_a[UnityEngine.Random.Range(0, s_a.Count)] * 10 + num;
			}
			else							// 四级关，不同的两个数
			{
				_a = new int[2];
				for(int j = 1; j < 10; j ++)
				{
					s_a.Add(j);
				}
				_a[0] = s_a[UnityEngine.Random.Range(0, s_a.Count)];
				s_a.Remove(_a[0]);
				// Distinct tens digits with independent units digits, e.g. 4 and 7 with units 2
				// and 9 give 42 and 79, so the tens digit alone decides which is larger.
				_a[0] = _a[0] * 10 + UnityEngine.Random.Range(0, 10);
				_a[1] = s_a[UnityEngine.Random.Range(0, s_a.Count)] * 10 + UnityEngine.Random.Range(0, 10);
			}
			
			// numList[i] holds round i's numbers in the bottom-to-top order in which they are
			// first shown.
			numList.Add(_a);
		}
	}
	
	/** @brief 加载字体 */
	private void InitAllfont()
	{
		Font _defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
	}
	
	/** @brief 构建iOSConfirmButton，在iOS版使用 */
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}
	
	/** @brief 构建本节修改的UI */
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3(-9, -3.04f, 0);
		
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset("Section2_Bg") as Sprite;
		// Resets the per-round state; this also runs from NewTest, so every list is recreated
		// rather than appended to.
		m_duringAnimation = false;
		isJump = false;
		isUp = new List<bool>();
		jumpList = new List<GameObject>();
		wallList = new List<GameObject>();
		hight = 1.2f;										// 设置跳动高度
		clickNum = 0;										// 点击次数
		
		parentGo = new GameObject("Parent");
		
		// 木板的背景
		GameObject barBg = Object.Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
		barBg.transform.parent = parentGo.transform;
		
		/**
		 * 3个方块，1个黑洞，1个螺丝，方块上写数，随机一种正确顺序
		 */
		// 黑洞
		holeGo = Object.Instantiate(Section_Prefab.transform.Find("Hole").gameObject);
		holeGo.transform.parent = parentGo.transform;
		
		// 地板墙上的数
		int[] _num = numList[m_currentTest];
		for(int i = 0; i < _num.Length; i ++)
		{
			GameObject go1 = Object.Instantiate(Section_Prefab.transform.Find("Wall").gameObject);			// 地板墙
			go1.name = _num[i].ToString();
			go1.transform.Find("Num").GetComponent<TextMesh>().text = _num[i].ToString();				// 地板墙上的数显示在Num中
			float x = 0;
			// Slots are 2 units apart from the bottom: wall 0 at y -1, wall 1 at y 1, wall 2 at y
			// 3. The wallList index is the slot, and each wall is named by its number so later
			// code can parse the value back from the name.
			float y = -1 + i * 2;
			go1.transform.position = new Vector3(x, y, 0);
			go1.transform.parent = parentGo.transform;
			
			wallList.Add(go1);
		}
		
		// 螺丝
		GameObject screwGo = Object.Instantiate(Section_Prefab.transform.Find("Screw").gameObject);
		screwGo.name = "Screw";
		screwGo.transform.parent = parentGo.transform;
		// Half alpha marks the screw as not hovered; MouseEnter sets full alpha and MouseExit
		// restores this value.
		screwGo.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);			// 螺帽颜色淡化
		screwGo.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);			// 螺丝颜色淡化
		// 添加二维碰撞器
		screwGo.AddComponent<BoxCollider2D>();
		// 添加鼠标交互脚本
		screwGo.AddComponent<OnMouseAction>();
		
		// isRight true puts the screw at the left edge and false at the right; both use the height
		// -3.74 that o_y is set to, so the float starts from the rest height.
		if(isRight[m_currentTest])		// 当前回合
		{
			screwGo.transform.position = new Vector3(-6.8f, -3.74f, 0);
		}
		else
		{
			screwGo.transform.position = new Vector3(6.8f, -3.74f, 0);
		}
		jumpList.Add(screwGo);
		o_y = -3.74f;
		isUp.Add(true);
		
		// 箭头
		GameObject arrow1 = Object.Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
		// The arrow sits midway between the two walls it swaps (y 0 for slots at -1 and 1), and
		// its name lists the two wallList indices that MoveAnimation parses.
		arrow1.transform.position = new Vector3(4.7f, (wallList[0].transform.position.y + wallList[1].transform.position.y) / 2, 0);
		arrow1.transform.parent = parentGo.transform;
		arrow1.name = "0_1";									// 箭头的名字规定：“当前墙号_旁边墙号”
		
		if(m_currentLevel < 2)		// 如果是整十数，会有两个箭头，个位数相同和不同都只有一个箭头
		{
			GameObject arrow2 = Object.Instantiate(Section_Prefab.transform.Find("Arrow").gameObject); 
			arrow2.transform.position = new Vector3(4.7f, (wallList[1].transform.position.y + wallList[2].transform.position.y) / 2, 0);
			arrow2.transform.parent = parentGo.transform;
			arrow2.name = "1_2";
		}
		// The float starts only once the screw and its isUp entry are in place.
		isJump = true;
	}
	
	/** @brief iOS版中处理Button事件 */
	void iOSMouseActions(GameObject sender, string eventString)
	{
		// Tablet mapping: down highlights and remembers the object, up acts as the click only if
		// something was remembered, and exit unhighlights and forgets only the remembered object.
		if(eventString == "down")
			MouseEnter(sender);
		// The click goes to the sender of this up event, which need not be the object remembered
		// on down.
		if(eventString == "up" && m_isDown)
			MouseDown(sender);
		if(eventString == "exit" && m_isDown == sender)
		{
			MouseExit(sender);
			m_isDown = null;
		}
	}
	
	/** @brief 处理所有的button事件 */
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// All input, including base handling and redo, is dropped while a coroutine is running.
		if(m_duringAnimation)
			return;
		
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
			return;
		
		// 点击重做按钮
		if(sender == p_redo && eventString == "down")
			RedoCurrentTest();
		
		// Status bar buttons get only the base handling and redo above.
		if(sender.transform.parent == p_statusBar.transform)
			return;
		
		// Desktop: enter highlights, down clicks, up is ignored, and any other event unhighlights.
		if(ResourceManager.Instance.isTablet)
			iOSMouseActions(sender, eventString);
		else if(eventString == "enter")
			MouseEnter(sender);
		else if(eventString == "down")
			MouseDown(sender);
		else if(eventString == "up")
		{}
		else
			MouseExit(sender);
	}
	
	/** @brief 鼠标点击事件 */
	private void MouseDown(GameObject sender)
	{
		clickNum ++;
		// Only the screw is named Screw; any other sender is treated as an arrow whose name holds
		// two wall indices.
		if(sender.name == "Screw")
		{
			StartCoroutine(StartAnimation(sender));
		}
		else
		{
			StartCoroutine(MoveAnimation(sender));
		}
	}
	
	/** @brief 鼠标移除事件 */
	private void MouseExit(GameObject sender)
	{
		// Non-screw targets show hover through an Enter child, and the screw shows it through
		// alpha.
		if(sender.name != "Screw")
		{
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
		else
		{
			sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
			sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
		}
	}
	
	/** @brief 鼠标进入事件 */
	private void MouseEnter(GameObject sender)
	{
		m_isDown = sender;
		if(sender.name != "Screw")
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
		else
		{
			sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = Vector4.one;
			sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = Vector4.one;
		}
	}
	
	/** @brief 移动动画 */
	IEnumerator MoveAnimation(GameObject sender)
	{
		// Clears the hover first, then locks input so no second swap or screw click can start
		// mid-move.
		MouseExit(sender);
		m_duringAnimation = true;
		string[] nameArr = sender.name.Split('_');
		int first = int.Parse(nameArr[0]);
		Vector3 p1 = wallList[first].transform.position;
		int second = int.Parse(nameArr[1]);
		Vector3 p2 = wallList[second].transform.position;
		// Both walls first slide sideways to the shared midpoint height (x -2 and 2), then each
		// takes the other's original position; arrow 0_1 swaps the walls at y -1 and 1 by way of y
		// 0. Each leg lasts 0.5 s, and the waits match.
		iTween.MoveTo(wallList[first], iTween.Hash("x", -2, "y", (p2.y + p1.y) / 2, "easeType", "Linear", "time", 0.5f));
		iTween.MoveTo(wallList[second], iTween.Hash("x", 2, "y", (p2.y + p1.y) / 2, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(wallList[first], iTween.Hash("position", p2, "easeType", "Linear", "time", 0.5f));
		iTween.MoveTo(wallList[second], iTween.Hash("position", p1, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		// Swapping the list entries keeps wallList[i] equal to the wall now in slot i, which the
		// order check in StartAnimation depends on; the arrows stay put, so 0_1 always swaps
		// whatever occupies slots 0 and 1.
		GameObject go = wallList[first];
		wallList[first] = wallList[second];
		wallList[second] = go;
		m_duringAnimation = false;
	}
	
	/** @brief 木板掉下动画 */
	IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;
		// Disabling the collider and hiding the arrows stops a second screw click or any swap once
		// judging has begun. m_duringAnimation is not cleared in this coroutine, so input stays
		// locked until BuildSectionUI rebuilds the round.
		sender.transform.GetComponent<BoxCollider2D>().enabled = false;
		bool _isRight = isRight[m_currentTest];
		GameObject moveGo = sender;
		
		parentGo.transform.Find("0_1").gameObject.SetActive(false);
		if (m_currentLevel < 2) {
			parentGo.transform.Find("1_2").gameObject.SetActive(false);
		}
		
		List<GameObject> s_b = new List<GameObject>();
		int[] _num = numList[m_currentTest];
		for(int i = 0; i < _num.Length; i ++)
		{
			GameObject gg = wallList[i];										// 构造地板墙
			gg.transform.Find("Num").gameObject.SetActive(false);				// 去掉“地板墙上的数”
			
			// The number is read back from the wall's name. Tens become whole star groups Star/1
			// to Star/(tens), and a nonzero units digit replaces the next group with a Star1 clone
			// showing that many units. For 47, Star/1 to Star/4 show, and Star/5 is replaced by a
			// clone named 5 with children 1 to 7 active.
			int num = int.Parse(wallList[i].name);								// 地板墙上的数进行拆分，构造numList[m_currentTest]，停留在地板墙上
			if(num < 10)
			{
				for(int j = 1; j <= num; j ++)
				{
					gg.transform.Find("Star/" + j).gameObject.SetActive(true);
				}
			}
			else
			{
				for(int j = 1; j <= (num / 10); j ++)
				{
					gg.transform.Find("Star/" + j).gameObject.SetActive(true);
				}
				if(num % 10 != 0)
				{
					GameObject go1 = Object.Instantiate(Section_Prefab.transform.Find("Star1").gameObject);
					go1.transform.name = (num / 10 + 1).ToString();
					go1.transform.position = gg.transform.Find("Star/" + (num / 10 + 1)).position;
					
					// Giving the clone the old group's name and position lets later lookups such
					// as Star/5 reach it once the destroyed group is gone.
					Object.Destroy(gg.transform.Find("Star/" + (num / 10 + 1)).gameObject);
					go1.transform.parent = gg.transform.Find("Star");
					for(int j = 1; j <= (num % 10); j ++)
					{
						go1.transform.Find(j.ToString()).gameObject.SetActive(true);
					}
				}
			}
		}
		yield return new WaitForSeconds(0.5f);
		
		// 将wallList复制给s_b，进行数的从小到大排序（和检查正确性顺序互不干扰）
		for(int i = 0; i < wallList.Count; i ++)
		{
			s_b.Add(wallList[i]);
		}
		// Exchange sort of the copy by parsed value, ascending; wallList itself keeps slot order
		// for the check below.
		for(int i = 0; i < s_b.Count - 1; i ++)
		{
			for(int j = i + 1; j < s_b.Count; j ++)
			{
				if(int.Parse(s_b[i].name) > int.Parse(s_b[j].name))
				{
					GameObject go = s_b[i];
					s_b[i] = s_b[j];
					s_b[j] = go;
				}
			}
		}
		
		// Only x changes. With isRight, the smallest wall goes nearest the left-hand screw (x
		// -3.5, 0, 3.5 for three walls; -3 and 3 for two); otherwise the layout is mirrored.
		if(_isRight)		// 当前数顺序为正确顺序，从小到大排序
		{
			for(int i = 0; i < s_b.Count; i ++)
			{
				if(m_currentLevel < 2)	// 整十数，箭头较多，排列较紧密
				{
					iTween.MoveTo(s_b[i], iTween.Hash("x", -3.5f + i * 3.5f, "easeType", "Linear", "time", 0.5f));
				}
				else 					// 非整十数
				{
					iTween.MoveTo(s_b[i], iTween.Hash("x", -3 + i * 6, "easeType", "Linear", "time", 0.5f));
				}
			}
			yield return new WaitForSeconds(0.55f);
		}
		else				// 当前数顺序为错误顺序
		{
			for(int i = 0; i < s_b.Count; i ++)
			{
				if(m_currentLevel < 2)	// 整十数的箭头较多，排列较紧密
				{
					iTween.MoveTo(s_b[i], iTween.Hash("x", 3.5f - i * 3.5f, "easeType", "Linear", "time", 0.5f));
				}
				else 					// 非整十数
				{
					iTween.MoveTo(s_b[i], iTween.Hash("x", 3 - i * 6, "easeType", "Linear", "time", 0.5f));
				}
			}
			yield return new WaitForSeconds(0.55f);
		}
		// 地板墙上数顺序判断完成
		moveGo.transform.Find("Happy").gameObject.SetActive(true);			// 螺丝笑脸出现
		
		int allNum;															// 当前地板墙上的数之和
				
		// The verdict depends only on slot order: walls must be strictly ascending from slot 0
		// upward.
		if(m_currentLevel < 2)			// 当前为整十数的情况
		{
			// The sum of the round's numbers sets how much each wall makes the screw grow.
			allNum = numList[m_currentTest][0] + numList[m_currentTest][1] + numList[m_currentTest][2];
			
			if(int.Parse(wallList[0].name) < int.Parse(wallList[1].name) && int.Parse(wallList[1].name) < int.Parse(wallList[2].name))	// 打招呼顺序为正确顺序
			{
				// The screw crosses each wall in turn, starting from the bottom slot.
				for(int i = 0; i < 3; i ++)
				{
					isJump = false;		// 停止螺丝上下跳动，为放在最上方稳定
					moveGo.transform.position = new Vector3(moveGo.transform.position.x, o_y, 0);
					// This height rests the screw's bottom edge on the wall's centre line.
					float y = wallList[i].transform.position.y + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
					float x = 0;					// 螺丝最终X轴位置
					float distance = 0;				
					float x1 = 0;
					if(_isRight)					// 当前顺序为从小到大
					{
						// With screw scale s, the walk starts at wallX - 1.6 + 0.4s and covers 3.2
						// - 0.8s; s = 1 gives a start at wallX - 1.2 and a length of 2.4, in
						// quarter steps to wallX + 1.2. The mirrored case starts on the right with
						// a negative distance, and x1 approaches from 0.5 further out.
						x = wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x;
						distance = wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x - (wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x);
						x1 = x - 0.5f;
					}
					else							// 当前顺序为从大到小
					{
						x = wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x;
						distance = wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x - (wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x);
						x1 = x + 0.5f;
					}
					
					// 螺钉动，木板载着星星跟着抬起
					iTween.MoveTo(moveGo, iTween.Hash("x", x1, "y", y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					// 螺丝顶着木板过中心，并取消木板上方颜色
					iTween.MoveTo(moveGo, iTween.Hash("x", x, "y", y, "easeType", "Linear", "time", 0.3f));
					yield return new WaitForSeconds(0.3f);
					// Each step hides one pair of stars n and n+5: pair 1 and 6 first when walking
					// right, pair 5 and 10 first when walking left, with 3 and 8 in the middle
					// either way.
					if(_isRight)					// 当前顺序为从小到大
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					else							// 当前顺序为从大到小
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					iTween.MoveTo(moveGo, iTween.Hash("x", x + distance / 4, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
					// Each pair hides 0.2 s into a 0.5 s hop, and the next hop starts 0.51 s after
					// the previous one.
					yield return new WaitForSeconds(0.2f);
					if(_isRight)					// 当前顺序为从小到大
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					else							// 当前顺序为从大到小
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash("x", x + distance / 2, "y", moveGo.transform.position.y - 0.5, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.2f);
					if(_isRight)					// 当前顺序为从小到大
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					else							// 当前顺序为从大到小
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash("x", x + distance / 4 * 3, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.2f);
					if(_isRight)					// 当前顺序为从小到大
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					else							// 当前顺序为从大到小
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash("x", x + distance, "y", moveGo.transform.position.y - 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.2f);
					if(_isRight)					// 当前顺序为从小到大
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					else							// 当前顺序为从大到小
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					// Four tilts of plus and minus 5 degrees, 0.1 s apart, before the screw is set
					// upright again.
					moveGo.transform.eulerAngles = new Vector3(0, 0, 5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0, 0, -5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0, 0, 5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0, 0, -5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = Vector3.zero;
					
					// 构造图形
					GameObject go = new GameObject("p");
					go.transform.position = new Vector3(moveGo.transform.position.x, moveGo.transform.position.y - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
					go.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = go.transform;
					iTween.ScaleTo(go, iTween.Hash("x", go.transform.localScale.x + int.Parse(wallList[i].name) / (float)allNum * 0.7f, "y", go.transform.localScale.y + int.Parse(wallList[i].name) / (float)allNum * 0.7f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					// 最后调整大小
					if(i == 2)
					{
						go.transform.localScale = new Vector3(1.7f, 1.7f, 0);
					}
					// Re-parenting before p is destroyed keeps the screw alive at its new world
					// scale, and o_y records its height so the next wall's pass starts from there.
					moveGo.transform.parent = parentGo.transform;
					o_y = moveGo.transform.position.y;
					Destroy(go);
					
				}
				// 从木板上掉下
				float y2 = -4.62f + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;	// 掉下后螺丝的最上方高度
				float x2 = 0;			// 后面的x轴位置
				if(_isRight)
				{
					x2 = 6.3f;
				}
				else
				{
					x2 = -6.3f;
				}
				iTween.MoveTo(moveGo, iTween.Hash("x", x2 - 0.3f, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.3f));			// 向下
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(moveGo, iTween.Hash("x", x2, "y", y2, "easeType", "Linear", "time", 0.5f));			// 向下
				yield return new WaitForSeconds(0.55f);
				// A quarter of the remaining gap, so four hops land on the hole's x; if the hole
				// is at x 0, hops from 6.3 step by -1.575, lifting 0.5 on odd hops.
				float distance1 = 0;				// 螺丝滑入黑洞时的x位移量
				if(_isRight)
				{
					distance1 = (moveGo.transform.position.x - holeGo.transform.position.x) / -4;
				}
				else
				{
					distance1 = (moveGo.transform.position.x - holeGo.transform.position.x) / -4;
				}
				for(int i = 1; i <= 4; i ++)
				{
					// 螺丝向黑洞进行移动
					iTween.MoveTo(moveGo, iTween.Hash("x", x2 + i * distance1, "y", y2 + i % 2 * 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.52f);
				}
				// 螺丝掉进黑洞
				y2 = -4.62f - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
				iTween.MoveTo(moveGo, iTween.Hash("y", y2 + 0.02f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_currentTestIsCorrect = true;		// 当前回合正确性为true
				Finish();							// 结束
			}
			else if(int.Parse(wallList[0].name) < int.Parse(wallList[1].name) && int.Parse(wallList[2].name) < int.Parse(wallList[1].name) && int.Parse(wallList[0].name) < int.Parse(wallList[2].name))
			{	// 避免顺序正确性为第二、三个小于第一个，且第一个小于第三个（没有处理完而盲选的特殊情况）
				// This order (bottom wall smallest, top wall in the middle) gets a partial run:
				// the screw crosses only the bottom wall, rises to x 0, turns sad and falls to y
				// -7, and the round is judged wrong.
				for(int i = 0; i < 1; i ++)
				{
					isJump = false;
					moveGo.transform.position = new Vector3(moveGo.transform.position.x, o_y, 0);
					float y = wallList[i].transform.position.y + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
					float x = 0;
					float distance = 0;
					float x1 = 0;
					if(_isRight)
					{
						x = wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x;
						distance = wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x - (wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x);
						x1 = x - 0.5f;
					}
					else
					{
						x = wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x;
						distance = wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x - (wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x);
						x1 = x + 0.5f;
					}
					iTween.MoveTo(moveGo, iTween.Hash("x", x1, "y", y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo, iTween.Hash("x", x, "y", y, "easeType", "Linear", "time", 0.3f));
					yield return new WaitForSeconds(0.3f);
					if(_isRight)
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					iTween.MoveTo(moveGo, iTween.Hash("x", x + distance / 4, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.2f);
					if(_isRight)
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash("x", x + distance / 2, "y", moveGo.transform.position.y - 0.5, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.2f);
					if(_isRight)
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash("x", x + distance / 4 * 3, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.2f);
					if(_isRight)
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash("x", x + distance, "y", moveGo.transform.position.y - 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.2f);
					if(_isRight)
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					moveGo.transform.eulerAngles = new Vector3(0, 0, 5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0, 0, -5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0, 0, 5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0, 0, -5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = Vector3.zero;
					
					// 构造图形
					GameObject go = new GameObject("p");
					go.transform.position = new Vector3(moveGo.transform.position.x, moveGo.transform.position.y - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
					go.transform.localScale = moveGo.transform.localScale;				// 重合构造图形
					moveGo.transform.parent = go.transform;
					iTween.ScaleTo(go, iTween.Hash("x", go.transform.localScale.x + int.Parse(wallList[i].name) / (float)allNum * 0.7f, "y", go.transform.localScale.y + int.Parse(wallList[i].name) / (float)allNum * 0.7f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					// 最后调整大小
					if(i == 2)
					{
						go.transform.localScale = new Vector3(1.7f, 1.7f, 0);
					}
					moveGo.transform.parent = parentGo.transform;
					o_y = moveGo.transform.position.y;
					Destroy(go);
				}
				iTween.MoveTo(moveGo, iTween.Hash("x", 0, "y", moveGo.transform.position.y + 1, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(moveGo, iTween.Hash("y", -7, "easeType", "Linear", "time", 0.8f));
				yield return new WaitForSeconds(0.8f);
				m_currentTestIsCorrect = false;
				Finish();
			}
			else
			{
				// Any other order: no wall is crossed. The screw makes six hops toward the hole.
				// The first two are high (+3 on odd hops) and pushed an extra 0.4 per hop; in the
				// last four that offset shrinks to zero, so the sixth hop lands on the hole's x
				// before the sad face and the fall.
				isJump = false;
				float distance = (moveGo.transform.position.x - holeGo.transform.position.x) / -6;
				moveGo.transform.position = new Vector3(moveGo.transform.position.x, o_y, 0);
				float x = moveGo.transform.position.x;
				float y = moveGo.transform.position.y;
				float width = 0; 
				if(_isRight)
				{
					width = 0.4f;
				}
				else
				{
					width = -0.4f;
				}
				for(int i = 1; i <= 6; i ++)
				{
					if(i <= 2)
					{
						iTween.MoveTo(moveGo, iTween.Hash("x", x + i * (distance + width), "y", y + i % 2 * 3, "easeType", "Linear", "time", 0.5f));
					}
					else
					{
						iTween.MoveTo(moveGo, iTween.Hash("x", x + i * distance + width * 2 / 4 * (6 - i), "y", y + i % 2 * 0.5f, "easeType", "Linear", "time", 0.5f));
					}
					yield return new WaitForSeconds(0.52f);
				}
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(moveGo, iTween.Hash("y", -7, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_currentTestIsCorrect = false;
				Finish();
			}
		}
		else		// 三、四级关，数由两个构成时
		{
			// Two-wall levels: the pair's sum scales the growth, and the round is correct only if
			// the bottom wall holds the smaller number.
			allNum = numList[m_currentTest][0] + numList[m_currentTest][1];
			if(int.Parse(wallList[0].name) < int.Parse(wallList[1].name))		// 顺序正确
			{
				// Same wall crossing as the three-wall case, but over two walls, ending at x 6.5
				// or -6.5 before the four hops into the hole.
				for(int i = 0; i < 2; i ++)
				{
					isJump = false;
					moveGo.transform.position = new Vector3(moveGo.transform.position.x, o_y, 0);
					float y = wallList[i].transform.position.y + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
					float x = 0;
					float distance = 0;
					float x1 = 0;
					if(_isRight)
					{
						x = wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x;
						distance = wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x - (wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x);
						x1 = x - 0.5f;
					}
					else
					{
						x = wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x;
						distance = wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x - (wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x);
						x1 = x + 0.5f;
					}
					iTween.MoveTo(moveGo, iTween.Hash("x", x1, "y", y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo, iTween.Hash("x", x, "y", y, "easeType", "Linear", "time", 0.3f));
					yield return new WaitForSeconds(0.3f);
					if(_isRight)
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					iTween.MoveTo(moveGo, iTween.Hash("x", x + distance / 4, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.2f);
					if(_isRight)
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash("x", x + distance / 2, "y", moveGo.transform.position.y - 0.5, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.2f);
					if(_isRight)
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash("x", x + distance / 4 * 3, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.2f);
					if(_isRight)
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash("x", x + distance, "y", moveGo.transform.position.y - 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.2f);
					if(_isRight)
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					moveGo.transform.eulerAngles = new Vector3(0, 0, 5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0, 0, -5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0, 0, 5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0, 0, -5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = Vector3.zero;
					GameObject go = new GameObject("p");
					go.transform.position = new Vector3(moveGo.transform.position.x, moveGo.transform.position.y - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
					go.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = go.transform;
					iTween.ScaleTo(go, iTween.Hash("x", go.transform.localScale.x + int.Parse(wallList[i].name) / (float)allNum * 0.7f, "y", go.transform.localScale.y + int.Parse(wallList[i].name) / (float)allNum * 0.7f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					if(i == 1)
					{
						go.transform.localScale = new Vector3(1.7f, 1.7f, 0);
					}
					moveGo.transform.parent = parentGo.transform;
					o_y = moveGo.transform.position.y;
					Destroy(go);
				}
				// 从木板上掉下来
				float y2 = -4.62f + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
				float x2 = 0;
				if(_isRight)
				{
					x2 = 6.5f;
				}
				else
				{
					x2 = -6.5f;
				}
				iTween.MoveTo(moveGo, iTween.Hash("x", x2 - 0.3f, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.3f));
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(moveGo, iTween.Hash("x", x2, "y", y2, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.55f);
				float distance1 = 0;
				if(_isRight)
				{
					distance1 = (moveGo.transform.position.x - holeGo.transform.position.x) / - 4;
				}
				else
				{
					distance1 = (moveGo.transform.position.x - holeGo.transform.position.x) / - 4;
				}
				for(int i = 1; i <= 4; i ++)
				{
					iTween.MoveTo(moveGo, iTween.Hash("x", x2 + i * distance1, "y", y2 + i % 2 * 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.52f);
				}
				y2 = -4.62f - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
				iTween.MoveTo(moveGo, iTween.Hash("y", y2 + 0.02f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_currentTestIsCorrect = true;		// 顺序正确
				Finish();
			}
			else
			{
				// Wrong order: the same six-hop miss and fall as in the three-wall case.
				isJump = false;
				float distance = (moveGo.transform.position.x - holeGo.transform.position.x) / -6;
				moveGo.transform.position = new Vector3(moveGo.transform.position.x, o_y, 0);
				float x = moveGo.transform.position.x;
				float y = moveGo.transform.position.y;
				float width = 0; 
				if(_isRight)
				{
					width = 0.4f;
				}
				else
				{
					width = -0.4f;
				}
				for(int i = 1; i <= 6; i ++)
				{
					if(i <= 2)
					{
						iTween.MoveTo(moveGo, iTween.Hash("x", x + i * (distance + width), "y", y + i % 2 * 3, "easeType", "Linear", "time", 0.5f));
					}
					else
					{
						iTween.MoveTo(moveGo, iTween.Hash("x", x + i * distance + width * 2 / 4 * (6 - i), "y", y + i % 2 * 0.5f, "easeType", "Linear", "time", 0.5f));
					}
					yield return new WaitForSeconds(0.52f);
				}
				
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(moveGo, iTween.Hash("y", -7, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_currentTestIsCorrect = false;
				Finish();
			}
		}
	}
	
	/** @brief 当前测试结束 */
	private void Finish()
	{
		// Only a correct round advances m_currentTest. Progress is the fraction of rounds done,
		// e.g. 3/7 ≈ 0.43 after the third success. A wrong round keeps the index, so the rebuilt
		// round shows the same numbers.
		if(m_currentTestIsCorrect)
		{
			// 下一测试
			m_currentTest++;	
			// 计算进度条进度
			float progress = (float)m_currentTest / m_maxTest;
			// 玩家正确
			UpdatePlayerOnSuccess();
			// 更新进度条
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			// 玩家出错
			UpdatePlayerOnFailure();
			// 更新进度条
			UpdateStatusBarOnFailure();
		}
	}
	
	/** @brief 当前测试不正确 */
	IEnumerator WaitOnFailure()
	{	
		// 一秒后清空当前测试
		yield return new WaitForSeconds(1.0f);
		// Hands the end of the round to the base class one second after a failure.
		OnTestFinished();
	}
	
	/** @brief 当前测试不正确，玩家出错 */
	private void UpdatePlayerOnFailure()
	{
		// 播放玩家出错对话
		base.UpdatePlayerOnFailure();
	}	
	
	/** @brief 新建测试 */
	protected override void NewTest()
	{
		// Destroying parentGo removes every object of the round. Unity destroys it only after the
		// current frame, but BuildSectionUI assigns a fresh parentGo, so later lookups such as the
		// arrows reach the new objects.
		Destroy(parentGo);
		
		m_isDown = null;
		BuildSectionUI();
	}
	
	/** @brief 当前测试动画完成之后进入下一测试前重做 */
	private void RedoCurrentTest()
	{
		if(m_duringAnimation)
			return;
		
		// Pacify the first mouseexit in iOS
		if(m_confirmedResult)
			MouseExit(m_confirmedResult);
		
		ChangeiOSConfirmButton(false);
		
		// Marks the round as not correct; Finish is not called, so neither progress nor the
		// player's reaction changes, and the rebuilt round discards any wall swaps.
		m_currentTestIsCorrect = false;
		// 调用本节的NewTest()方法
		NewTest();
	}
	
	/** @brief 关于规矩相关的可交互UI可在此函数中定制 */
	private void InitBarrier()
	{
	}
}
