/*
 * Runs a round-based counting game. Each round spawns a set of targets, splits them into two
 * centred rows, and numbers each target as it is clicked or tapped, then flies it to a goal point.
 * Once every target has been taken, the targets gather in the middle and the result goes to the
 * base section. Start loads prefabs, fonts and scenery once, fills the per-round target counts,
 * then BuildSectionUI builds the first round; NewTest tears a round down and rebuilds it for the
 * current m_currentTest. Input goes through MouseActions into RightClickEvent and MoveTarget, and
 * the final MoveTarget sets off a timed chain of EndMove, InvokeFinish and Finish while
 * m_duringAnimation blocks input.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Uses SectionManager members such as p_assetBundle, p_player, p_statusBar, p_redo,
/// p_iOSConfirmButton and p_beaconMiddle, which are in use from Start onward, after BuildCommonUI.
/// </summary>
public class FruitCountingManager : SectionManager
{
	#region 游戏变量声明区
	//@#游戏最终结果个数最大值(相对个数)
	private int m_maxResult = 6;
	//@#游戏关卡总数
	private int m_maxTest = 8;
	//@#点击对象的对应GameObject
	private GameObject m_currentClickSendr;
	//@#是否能够连续点击对应GameObject
	private GameObject m_IsTouchClick;
	//@#选中对象与活动区域界限X轴
	private float m_TargetBorderX;
	//@#选中对象与活动区域界限Y轴
	private float m_TargetborderY;
	//@#选中物体大小
	private float m_TargetSize;
	//@#地面Y值，用来初始化物体在地面上
	private float m_GoundYValue;
	//@#最近一次单击到的待选择物体的上面的数字，用来安置数字框显示的值
	private float m_currentNumber;
	//@#物体个数的一半
	private int targetNumHalf;
	//@#是否合乎要求，单纯的测试代码
	private bool m_IsAccord = true;
	//@#当前第几关，用来初始化物体当前个数
	private int m_currentLevel;
	//@#当前第几关
	private int m_currentTest;
	//@#游戏进度
	private float percentage;
	//@#当前需要点击的小动物的数量
	private int m_selectedNum;
	//@#每关的随机个数
	private int[] m_objectNumbers;
	//@#记录随机数的数组
	private int m_objectNumbersTemp;
	//@#X值测试随机变量
	private float m_positionXTemp;
	//@#Y值测试随机变量
	private float m_positionYTemp;
	//@#描边，用来正确反馈
	private Color32 m_LineColor = new Color32(30, 32, 137, 255);
	//@#当前游戏木头人是否正确
	private bool m_currentTestIsCorrect;
	//@#正在播放动画
	private bool m_duringAnimation;
	#endregion

	#region 游戏预制和物体声明区
	//@#文字预制
	private GameObject m_TextMeshPrefab;
	//@#边界墙预制
	private GameObject m_WallPrefab;
	//@#地面预制
	private GameObject m_GroundPrefab;
	//@#提示物体延伸出来的点预制
	private GameObject m_FunctionGotPrefab;
	//@#目标预制
	private GameObject m_TargetPrefab;
	//@#数字框预制
	private GameObject m_NumberPanelPrefab;
	//@#笔预制
	private GameObject m_PencilPrefab;
	//@#目标结束动画的预制
	private GameObject m_TargetTweenPrefab;
	//@#地面
	private GameObject m_Ground;
	//@#文字
	private GameObject m_TextMesh;
	//@#目标
	private GameObject m_Target;
	//@#目标结束动画
	private GameObject m_TargetTween;
	//@#提示物体延伸出来的点
	private GameObject m_FunctionGot;
	//@#边界墙
	private GameObject m_Wall;
	//@#数字框
	private GameObject m_NumberPanel;
	//@#数字框的文字
	private GameObject m_NumberPanelText;
	//@#笔
	private GameObject m_Pencil;
	//@#目标群
	private GameObject m_TargetGroup;
	//@#结束地点的点
	private GameObject m_EndGoalDot;
	//@#一排的初始点
	private GameObject m_fixProduceARowDot;
	//@#两排上边的初始点
	private GameObject m_fixProduceTwoRowUpDot;
	//@#两排下边的初始点
	private GameObject m_fixProduceTwoRowDownDot;
	//@#两排上边的数量
	private List<GameObject> m_fixProduceTwoRowUpIst = new List<GameObject>();
	//@#两排下边的数量
	private List<GameObject> m_fixProduceTwoRowDownIst = new List<GameObject>();
	//@#目标列表
	private List<GameObject> m_TargetIst = new List<GameObject>();
	//@#目标排列列表
	private List<GameObject> m_TargetArrangeIst = new List<GameObject>();
	//@#目标结束动画列表
	private List<GameObject> m_TargetTweenIst = new List<GameObject>();
	//@#背景
	private GameObject m_BackGroundPrefab;
	/// <summary>
	/// This is the scene object named "Background"; ChangeBackGround looks it up by name and reuses
	/// it rather than creating one.
	/// </summary>
	private GameObject m_BackGround;
	/// <summary>
	/// Created only when the background prefab has a "Top" child; otherwise it stays null.
	/// </summary>
	private GameObject m_BackGroundTop;
	#endregion

	#region 游戏核心代码声明区
	//@#初始化构造
	private void Start()
	{
		// The order below matters: fonts are set on prefabs that LoadAssetBundle loads,
		// InitBackGround needs those prefabs, and BuildSectionUI reads m_objectNumbers, which
		// InitGameVariables fills.
		BuildCommonUI();
		m_currentTest = 0;
		LoadAssetBundle();
		InitAllfont();
		InitBackGround();
		InitGameVariables();
		BuildSectionUI();
	}

	// Update is called once per frame
	private void Update()
	{
	}

	protected override void LoadAssetBundle()
	{
		// Each name must exist in p_assetBundle, since the setup methods use these prefabs without
		// null checks.
		m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject> ("DotCount_TextMesh");
		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject> ("FruitCountingManagerFunctionGot");
		m_NumberPanelPrefab = p_assetBundle.LoadAsset<GameObject> ("FruitCountingManagerNumberPanel");
		m_GroundPrefab = p_assetBundle.LoadAsset<GameObject>("FruitCountingManagerFruitGround");
		m_TargetPrefab = p_assetBundle.LoadAsset<GameObject>("FruitCountingManagerTarget");
		m_TargetTweenPrefab = p_assetBundle.LoadAsset<GameObject>("FruitCountingManagerTargetTween");
		m_WallPrefab = p_assetBundle.LoadAsset<GameObject>("DotCount_Wall");
		m_PencilPrefab = p_assetBundle.LoadAsset<GameObject>("FruitCountingManagerPencil");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Ligature");
	}

	//@#初始化背景
	private void InitBackGround()
	{
		ChangeBackGround(m_BackGroundPrefab);
		float YValue = 6f;
		// Places the status bar so its top edge sits at y 6; a bar 1 unit tall (extents.y 0.5)
		// ends up centred at y 5.5.
		p_statusBar.transform.position = new Vector3(0, YValue - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0);
		//@#目标结束动画
		foreach(Transform child in m_TargetTweenPrefab.transform)
		{
			// The child sprites of the tween prefab, in hierarchy order, become the frames of
			// every target's end animation in InitTarget.
			m_TargetTweenIst.Add(child.gameObject);
		}
		//@#地反
		m_Ground = Instantiate(m_GroundPrefab);
		m_Ground.name = "Ground";
		// Puts the ground's bottom edge at y -6.
		m_Ground.transform.position = new Vector3(0, -6f+m_Ground.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
		//@#墙
		m_Wall = Instantiate(m_WallPrefab);
		m_Wall.name = "Wall";
		// The wall has to be placed after the ground, because it rests directly on the ground's
		// top edge.
		m_Wall.transform.position = new Vector3(0, 
			m_Ground.GetComponent<SpriteRenderer>().bounds.max.y
			+ m_Wall.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
		//@#提示点
		m_FunctionGot = Instantiate(m_FunctionGotPrefab);
		m_FunctionGot.name = "FunctionGot";
		// The marker positions set in InitPritAndAllDot are local to this object at the origin.
		m_FunctionGot.transform.position = Vector3.zero;
	}
		
	//@#初始化所有的字体
	private void InitAllfont()
	{
		//@#TexueMesh字体
		m_TextMeshPrefab.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		// Editing the prefabs rather than instances means every later Instantiate inherits the
		// font, so this must run after LoadAssetBundle and before any target or panel is created;
		// the renderer takes the font's own material to draw its glyphs.
		m_TextMeshPrefab.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		//@#目标字体
		m_TargetPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_TargetPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		//@#数字框字体
		m_NumberPanelPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_NumberPanelPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	//@#改变背景
	private void ChangeBackGround(GameObject BG)
	{
		//@#更换背景
		m_BackGround = GameObject.Find ("Background");
		// Only the sprite and sorting order change; the scene object keeps its own transform.
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;

		//@#在顶工具栏部分放上所亮图片
		if (BG.transform.Find ("Top") != null) {
			// An optional "Top" child supplies a strip drawn at sorting order 90, above the play
			// objects, for example the player at 20.
			m_BackGroundTop = new GameObject ("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer> ();
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer> ().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Pins the strip's top edge at local y 6: a strip 2 units tall has extents.y 1 and is
			// centred at 5.
			m_BackGroundTop.transform.localPosition = new Vector3 (0, 6 - m_BackGroundTop.GetComponent<Renderer> ().bounds.extents.y, 0);
		} else {
			Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	//@#初始化游戏变量
	protected override void InitGameVariables()
	{
		// Level 1 is the only level on which RightClickEvent shows the floating number panel.
		m_currentLevel = GameController.Instance.currentLevel;
		m_objectNumbers = new int[m_maxTest];
		bool flag = false;
		// Rounds 0 to 3 always have 2, 3, 4 and 5 targets; from round 4 on, the count is random.
		for (int i=0; i<m_maxTest; i++)
		{
			if (i < 4)
			{
				m_objectNumbers[i] = i + 2;
				continue;
			}
			flag = true;
			while (flag)
			{
				// Random.Range with int arguments excludes the upper bound, so with m_maxResult at
				// 6 the draw is 2 to 5. The loop redraws until the value differs from the previous
				// round, so after 5 it yields 2, 3 or 4.
				m_objectNumbersTemp = Random.Range(2, m_maxResult);
				if (m_objectNumbers[i-1] != m_objectNumbersTemp)
				{
					m_objectNumbers[i] = m_objectNumbersTemp;
					flag = false;
				}
			}
		}
	}
	//@#初始化提出的点和所有地点的点
	private void InitPritAndAllDot()
	{
		//@#如果是第一轮，点赋值只赋值一次
		if (m_currentTest == 0)
		{
			// The marker children are looked up on round 0 and cached; later rounds reuse them, so
			// they live under FunctionGot and are not destroyed with the targets.
			m_EndGoalDot = m_FunctionGot.transform.Find("EndGoalDot").gameObject;
			m_fixProduceARowDot = m_FunctionGot.transform.Find("FixProduceARowDot").gameObject;
			m_fixProduceTwoRowUpDot = m_FunctionGot.transform.Find("FixProduceTwoRowUpDot").gameObject;
			m_fixProduceTwoRowDownDot = m_FunctionGot.transform.Find("FixProduceTwoRowDownDot").gameObject;
		}
		//@#单排物体排列的地方
		m_fixProduceARowDot.transform.localPosition = new Vector3(0, 1, 0);
		//@#两排物体排列的地方
		m_fixProduceTwoRowUpDot.transform.localPosition = new Vector3(0, 3, 0);
		// The rows sit at y 3 and y -0.5; the goal set next at (6.5, 3.5) is where MoveTarget
		// flies each taken target.
		m_fixProduceTwoRowDownDot.transform.localPosition = new Vector3(0, -0.5f, 0);
		//@#结束操作区域
		m_EndGoalDot.transform.localPosition = new Vector3(6.5f, 3.5f, 0);
	}
	//@#构建游戏界面
	protected override void BuildSectionUI()
	{
		// Counts from InitGameVariables run from 2 to 5, so the size is 1; a count of 9 or more
		// would shrink targets to 0.7.
		if(m_objectNumbers[m_currentTest]<9)
		{
			m_TargetSize = 1f;
		}else{
			m_TargetSize = 0.7f;
		}
		//@#重新计算边界(划定调整范围)
		m_TargetborderY = 1f * m_TargetSize;
		// The calls below run in this order because InitTarget parents targets to the group that
		// InitGroup makes and reads the row markers that InitPritAndAllDot positions.
		m_TargetBorderX = 1f * m_TargetSize;
		//木头人初始化
		InitPlayer();
		//森林对象群组初始化
		InitGroup();
		//所有地点的初始化
		InitPritAndAllDot();
		//选中对象初始化
		InitTarget();
	}
	/// <summary>
	/// Hides the player for the round and stands it at x -8, its bottom 0.1 below the ground's
	/// centre line; Finish shows it again.
	/// </summary>
	private void InitPlayer()
	{
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1.0f, 2.0f);
		p_player.SetActive(false);
		p_player.transform.position = new Vector3(-8, m_Ground.transform.position.y+p_player.GetComponent<Renderer>().bounds.extents.y-0.1f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
	}
	/// <summary>
	/// A fresh parent at the origin is made each round; ClearALLTarget destroys the previous one,
	/// and every target with it.
	/// </summary>
	private void InitGroup()
	{
		m_TargetGroup = new GameObject("TargetGroup");
		m_TargetGroup.transform.position = Vector3.zero;
	}
	/// <summary>
	/// Builds m_objectNumbers[m_currentTest] targets named target0, target1 and so on, each scaled
	/// by m_TargetSize, then splits them into two rows and centres each row with spacing 2 *
	/// m_TargetSize.
	/// </summary>
	private void InitTarget()
	{
		//@#加载不同目标
		for(int i=0; i<m_objectNumbers[m_currentTest]; i++)
		{
			//@#初始化目标
			m_Target = Instantiate(m_TargetPrefab);
			m_Target.transform.parent = m_TargetGroup.transform;
			m_Target.transform.localScale = new Vector3(1*m_TargetSize, 1*m_TargetSize, 1*m_TargetSize);
			m_Target.transform.localPosition = Vector3.zero;
			m_Target.name ="target"+i;
			//@#为子物体添加组件
			m_Target.AddComponent<OnMouseAction>();
			//@#为物体的子物体设置结束动画
			m_Target.transform.Find("End").gameObject.AddComponent<SpriteAnimator>();
			// Each target gets its own SpriteAnimator on the End child, with one frame per
			// collected tween sprite, playing once at 8 frames per second; it stays disabled until
			// RightClickEvent turns it on.
			m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().sprites = new Sprite[m_TargetTweenIst.Count];
			for(int j=0; j<m_TargetTweenIst.Count; j++)
			{
				m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().sprites[j] = m_TargetTweenIst[j].GetComponent<SpriteRenderer>().sprite;
			}
			m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().framesPerSecond = 8;
			m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().totalCycles = 1;
			m_Target.transform.Find("End").gameObject.GetComponent<SpriteAnimator>().enableAnimation = false;
			//@#放入动物列表
			m_TargetIst.Add(m_Target);
		}
		//@#分类
		TargetArrangeClassify(m_TargetIst);
		//@#添加排序
		ArrangeTarget(m_fixProduceTwoRowUpIst, 2*m_TargetSize, true);
		// With five targets, the upper row gets two and the lower row three, each row centred on
		// its marker with targets two units apart.
		ArrangeTarget(m_fixProduceTwoRowDownIst, 2*m_TargetSize, true);
	}

	//@#将目标分组
	private void TargetArrangeClassify(List<GameObject> Ist)
	{
		// The first Count/2 targets (rounded down) go to the upper row and the rest to the lower,
		// so an odd count puts the extra one below.
		int IstCount = Ist.Count;
		targetNumHalf = IstCount/2;
		//@#分组
		for(int i=0;i<targetNumHalf; i++)
		{
			// Every target in a row is stacked on the row marker's world position; TargetGroup
			// sits at the origin, so this local position lands there, and ArrangeTarget spreads
			// them out from it.
			m_fixProduceTwoRowUpIst.Add(Ist[i]);
			//@#更改排序
			Ist[i].transform.localPosition = m_fixProduceTwoRowUpDot.transform.position;
		}
		for(int j=targetNumHalf; j<Ist.Count; j++)
		{
			m_fixProduceTwoRowDownIst.Add(Ist[j]);
			//@#更改排序
			Ist[j].transform.localPosition = m_fixProduceTwoRowDownDot.transform.position;
		}
	}

	//@#排列目标
	//@#参数（排列的物体集合，物体间的距离）
	private void ArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsAllTargetCentre)
	{
		//@#靠近左边或者右边
		if(Ist.Count > 0)
		{
			//@#靠左或者靠右
			if(!IsAllTargetCentre)
			{
				//@#初始化后的位置即为最后的位置
				for(int i=1; i<Ist.Count; i++)
				{
					// In left-aligned mode, each item goes Objdistance to the right of the one
					// before, and the first keeps its place.
					Ist[i].transform.position = Ist[i-1].transform.position + Objdistance*new Vector3(1, 0, 0);
				}
			}else{//@#靠近中间
				// Centred mode expects all items stacked at one point, as TargetArrangeClassify
				// leaves them, and offsets each from there; a single item stays where it is.
				if(Ist.Count==1)
					return;
				//@#偶数的话除去长度
				if(Ist.Count%2==0)
				{
					//@#偏移的距离，假如靠中则偏移为半个子物体本身和兄弟物体加起来的距离
					float offsetdistance = Objdistance/2;
					//@#首先排列左边的定位
					for(int i=Ist.Count/2-1; i>=0; i-- )
					{
						// For an even count, the two middle items move half a spacing to each side
						// and each further item one more spacing out; four items with spacing 2
						// end at -3, -1, 1 and 3 relative to the start.
						if(i == Ist.Count/2-1)
						{
							// It reads world position but writes localPosition; the two agree
							// while the parent TargetGroup is at the origin with unit scale.
							Ist[Ist.Count/2-1].transform.localPosition = 
								new Vector3(
									Ist[Ist.Count/2-1].transform.position.x-offsetdistance, 
									Ist[Ist.Count/2-1].transform.position.y, 
									Ist[Ist.Count/2-1].transform.position.z
								);
							offsetdistance+=Objdistance;
						}else{
							Ist[i].transform.localPosition = 
								new Vector3(
									Ist[i].transform.position.x-offsetdistance, 
									Ist[i].transform.position.y, 
									Ist[i].transform.position.z
								);
							offsetdistance+=Objdistance;
						}
					}
					//@#排列右边
					float offsetdistance2 = Objdistance/2;
					for(int i=Ist.Count/2; i<Ist.Count; i++)
					{
						if(i == Ist.Count/2)
						{
							Ist[Ist.Count/2].transform.localPosition = 
								new Vector3(
									Ist[Ist.Count/2].transform.position.x+offsetdistance2, 
									Ist[Ist.Count/2].transform.position.y, 
									Ist[Ist.Count/2].transform.position.z
								);
							offsetdistance2+=Objdistance;
						}else{
							Ist[i].transform.localPosition = 
								new Vector3(
									Ist[i].transform.position.x+offsetdistance2, 
									Ist[i].transform.position.y, 
									Ist[i].transform.position.z
								);
							offsetdistance2+=Objdistance;
						}
					}
				}else{//@#奇数的话除去子物体本身占的距离
					//@#偏移的距离，假如靠中则偏移为子物体本身加上兄弟物体加起来的距离
					float offsetdistance = Objdistance;
					//@#首先排列左边的定位
					for(int i=Ist.Count/2-1; i>=0; i-- )
					{
						// For an odd count, the middle item at index Count/2 is left in place and
						// the others step out one full spacing at a time; three items with spacing
						// 2 end at -2, 0 and 2.
						Ist[i].transform.localPosition = 
							new Vector3(
								Ist[i].transform.position.x-offsetdistance, 
								Ist[i].transform.position.y, 
								Ist[i].transform.position.z
							);
						offsetdistance+=Objdistance;
					}
					//@#排列右边
					float offsetdistance2 = Objdistance;
					for(int i=Ist.Count/2+1; i<Ist.Count; i++ )
					{
						Ist[i].transform.localPosition = 
							new Vector3(
								Ist[i].transform.position.x+offsetdistance2, 
								Ist[i].transform.position.y, 
								Ist[i].transform.position.z
							);
						offsetdistance2+=Objdistance;
					}
				}
			}
		}else{
			// An empty list is only logged; nothing is moved.
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
		}
	}
	//@#随机化测试目标
	private void RandomTarget(List<GameObject> Ist, float X_Interval, float Y_Interval)
	{
		//@#缓存所所有放过的X值和Y值
		float[] m_positionX = new float[Ist.Count];
		// Gives each item a random spot within x -6 to 6 and y -1 to 2.85, redrawing candidates
		// until one clears every spot already accepted; all items are moved only at the end.
		float[] m_positionY = new float[Ist.Count];
		bool m_flag = false;
		//@#对标循环
		for(int i=0; i<Ist.Count; i++)
		{
			m_flag = true;
			while(m_flag)
			{
				//@#重置游戏物体安置合法
				m_IsAccord = true;
				//@#X轴合法性
				bool isAccordX = true;
				//@#Y轴合法性
				bool isAccordY = true;
				//@#生成随机值
				m_positionXTemp = Random.Range(-6f, 6f);
				m_positionYTemp = Random.Range(-1f, 2.85f);

				if(i == 0)
				{
					m_positionX[i] = m_positionXTemp;
					m_positionY[i] = m_positionYTemp;
					m_flag = false;
				}
				else if(i > 0)
				{
					// isAccordX and isAccordY stay true only when the candidate lies within the
					// interval of spot j on that axis, and both true means the two overlap, so the
					// candidate is dropped. With intervals 1.5 and 1, a spot at (0, 0) rejects (1,
					// 0.5) but accepts (1, 2).
					for(int j=0; j<i; j++)
					{
						//@#如果当前X位置小于已经存在的值并且大于间隔，则合法
						if((m_positionX[j] + X_Interval < m_positionXTemp)||(m_positionX[j] - X_Interval > m_positionXTemp))
						{
							isAccordX = false;
						}

						//@#如果当前Y位置小于已经存在的值并且大于间隔，则合法
						if((m_positionY[j] + Y_Interval < m_positionYTemp)||(m_positionY[j] - Y_Interval > m_positionYTemp))
						{
							isAccordY = false;
						}
						//@#左右，上下的位置都不满足，则循环停止
						if(isAccordX && isAccordY)
						{
							m_IsAccord = false;
							break;
						}
						//@#重置测试参数
						isAccordX = true;
						// Both flags are reset before the next spot is checked, so a match on one
						// axis with one spot does not carry over to another.
						isAccordY = true;
					}
				}
				//@#XY安置位置合法，则产生新的随机参数
				if(m_IsAccord)
				{
					m_positionX[i] = m_positionXTemp;
					m_positionY[i] = m_positionYTemp;
					m_flag = false;
				}
			}
		}
		//@#安置物体的位置
		for(int i=0; i<Ist.Count; i++)
		{
			Ist[i].transform.position = new Vector3(m_positionX[i], m_positionY[i], 0);
		}
	}

	//@#重新开始
	private void RedoCurrentTest()
	{
		// Ignored while the end sequence runs; otherwise the round is rebuilt with the same
		// m_currentTest, and so the same target count.
		if(!m_duringAnimation)
		{
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();	
		}
	}
	//@#Ipad专用鼠标方法
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		// On a tablet, a target is counted when a touch that went down on it lifts, or when the
		// confirm button is pressed. m_IsTouchClick holds the target touched down, so sliding off
		// it (exit) cancels the count.
		switch(eventString)
		{
		//@#进入
		case "enter":
			break;
			//@#退出
		case "exit":
			//@#分析是主物体还是选项物体
			if(m_currentClickSendr.transform.parent.name == "TargetGroup")
			{
				//@#如果退出物体和最初点击的物体相等，退出物体默认为空
				if(sender == m_IsTouchClick)
				{
					m_IsTouchClick = null;
				}
				//@#线框开闭
				m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(false);
			}
			break;
			//@#点击物体按下鼠标
		case "down":
			//@#如果当前点击的是确定按钮
			if(sender == p_iOSConfirmButton)
			{
				// The confirm button counts and moves m_currentClickSendr, the last target
				// touched, because MouseActions never stores the button itself in that field.
				RightClickEvent();
				MoveTarget(m_currentClickSendr);
				ChangeiOSConfirmButton(false);
			}else if(m_currentClickSendr.transform.parent.name == "TargetGroup")
			{
				//@#初始化鼠标点击的物体
				m_IsTouchClick = sender;
				//@#画框
				m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(true);
			}
			break;
			//@#点击物体抬起鼠标
		case "up":
			// The m_IsTouchClick test uses Unity's object truth check, where null counts as false,
			// so an up that follows an exit from the same target does nothing.
			if(m_currentClickSendr.transform.parent.name == "TargetGroup" && m_IsTouchClick)
			{
				RightClickEvent();
				MoveTarget(m_currentClickSendr);
				//@#将点击物体设置为空，以便重复点击
				m_IsTouchClick = null;
			}
			break;
		}
	}
	//@#定义鼠标方法
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// No input is taken while the end animations run, redo included.
		if(m_duringAnimation)
		{
			return;
		}

		base.MouseActions(sender, eventString);

		if (p_blocked)
			return;
			
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		// Any sender parented to the status bar stops here, after redo has already been handled.
		if(sender.transform.parent==p_statusBar.transform)
		{
			return;
		}
		if(sender != p_iOSConfirmButton)
		{
			// Keeps the last sender other than the confirm button, so a later confirm press acts
			// on that target.
			m_currentClickSendr = sender;
		}
		//@#如果是Ipad则采用Ipad专用方法
		if(ResourceManager.Instance.isTablet == true)
		{
			iOSMouseActions(sender, eventString);
		}else
		{
			switch(eventString)
			{
				//@#进入
			case "enter":
				// Only objects under TargetGroup react; the parent-name check keeps other senders
				// from being highlighted or counted.
				if(m_currentClickSendr.transform.parent.name == "TargetGroup")
				{
					m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(true);
				}
				break;
				//@#退出
			case "exit":
				if(m_currentClickSendr.transform.parent.name == "TargetGroup")
				{
					m_currentClickSendr.transform.Find("Enter").gameObject.SetActive(false);
				}
				break;
				//@#点击物体按下鼠标
			case "down":
				// On desktop, a single press counts the target and sends it off at once.
				if(m_currentClickSendr.transform.parent.name == "TargetGroup")
				{
					RightClickEvent();
					MoveTarget(m_currentClickSendr);
				}
				break;
			}	
		}
	}
	//@#开始移动之前必须先做的操作
	private void Set_Start_MoveTarget(GameObject Obj, int AscendNum)
	{
		// Raises the Idle, End and Text renderers by 5 sorting steps per click number, so targets
		// taken later draw over earlier ones piled at the goal; the third click adds 15.
		Obj.transform.Find ("Idle").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find ("Idle").GetComponent<SpriteRenderer>().sortingOrder+AscendNum*5;
		Obj.transform.Find ("End").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find ("End").GetComponent<SpriteRenderer>().sortingOrder+AscendNum*5;
		Obj.transform.Find ("Text").GetComponent<Renderer> ().sortingOrder = Obj.transform.Find ("Text").GetComponent<Renderer> ().sortingOrder+AscendNum *5;
	}
	//@#在结束移动之后必须做的操作
	private void Set_End_MoveTarget(GameObject Obj)
	{
		Obj.transform.Find ("Idle").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find ("Idle").GetComponent<SpriteRenderer>().sortingOrder;
		Obj.transform.Find ("End").GetComponent<SpriteRenderer>().sortingOrder = Obj.transform.Find ("End").GetComponent<SpriteRenderer>().sortingOrder;
		Obj.transform.Find ("Text").GetComponent<Renderer> ().sortingOrder = Obj.transform.Find ("Text").GetComponent<Renderer> ().sortingOrder;
	}
	/// <summary>
	/// Records one count on m_currentClickSendr. It bumps m_selectedNum, which serves as both the
	/// label shown and the click order, marks the target as taken, and appends it to
	/// m_TargetArrangeIst for the final gather.
	/// </summary>
	private void RightClickEvent()
	{
		m_selectedNum++;
		//@#显示数字
		if(m_currentLevel == 1)
		{
			//@#改变文字
			m_currentClickSendr.transform.Find ("Panel").transform.Find ("Text").GetComponent <TextMesh>().text = m_selectedNum.ToString();
			//@#显示和隐藏
			if(m_currentClickSendr.transform.Find("Panel").gameObject.activeSelf)
			{
				// If the panel is still showing from an earlier click, a one-second fade restarts
				// from full alpha; in both branches Hide runs on completion with the panel as its
				// argument.
				iTween.ColorFrom(m_currentClickSendr.transform.Find("Panel").gameObject, 
					iTween.Hash("a",1,"time",1,"oncomplete","Hide","oncompleteparams",
					m_currentClickSendr.transform.Find("Panel").gameObject, "oncompletetarget", this.gameObject));
			}else{
				m_currentClickSendr.transform.Find ("Panel").gameObject.SetActive (true);
				// A hidden panel is switched on and faded to alpha 0 over one second, after which
				// Hide deactivates it.
				iTween.ColorTo(m_currentClickSendr.transform.Find("Panel").gameObject, 
					iTween.Hash("a",0,"time",1,"oncomplete","Hide","oncompleteparams",
					m_currentClickSendr.transform.Find("Panel").gameObject, "oncompletetarget", this.gameObject));
			}
		}

		// Switching the collider off and hiding Enter and Buttom marks the target as taken, while
		// the End animation plays once and Text shows its number.
		m_currentClickSendr.GetComponent<BoxCollider2D>().enabled = false;
		m_currentClickSendr.transform.Find ("End").GetComponent<SpriteAnimator>().enableAnimation = true;
		m_currentClickSendr.transform.Find ("Enter").gameObject.SetActive (false);
		m_currentClickSendr.transform.Find ("Buttom").gameObject.SetActive (false);
		m_currentClickSendr.transform.Find("Text").gameObject.SetActive(true);
		m_currentClickSendr.transform.Find("Text").GetComponent <TextMesh>().text = m_selectedNum.ToString();
		m_TargetArrangeIst.Add(m_currentClickSendr);
	}
	//@#隐藏对象
	private void Hide(GameObject Obj)
	{
		// Alpha is set back to 1 instantly after deactivating, so the panel starts opaque the next
		// time it appears.
		Obj.SetActive (false);
		iTween.ColorTo (Obj, iTween.Hash ("a", 1, "time", 0));
	}
	//@#开始移动对象
	//@#当前点击的对象
	private void MoveTarget(GameObject Obj)
	{
		//@#排序
		Set_Start_MoveTarget (Obj, m_selectedNum);
		// The move waits one second and then takes one second, so it ends 2 seconds after the
		// click; a random tilt of -20 to 20 degrees (int Range excludes 21) runs alongside it.
		iTween.MoveTo(Obj, iTween.Hash("position",m_EndGoalDot.transform.position,"time",1, "delay", 1f));
		//@#加上随机角度
		iTween.RotateTo(Obj, iTween.Hash("rotation",new Vector3(0, 0, Random.Range(-20, 21)),"time",1 , "delay", 1f));
		// When the count reaches the round's target number, the round is won. EndMove is scheduled
		// at 2.5 seconds, just after the move finishes, and m_duringAnimation blocks input until
		// NewTest clears it.
		if(m_selectedNum == m_objectNumbers[m_currentTest]){
			m_currentTestIsCorrect = true;
			this.Invoke("EndMove", 2.5f);
			m_duringAnimation = true;
		}
	}
	//@#结束移动
	private void EndMove()
	{
		// Every taken target gathers at (0, 1, 0) and grows to 1.5 times its scale, both over one
		// second after a 0.5-second delay with easeInBack. Only the last one carries the
		// InvokeFinish callback, so Finish runs once per round.
		for(int i=0; i<m_TargetArrangeIst.Count; i++)
		{
			if(i == m_TargetArrangeIst.Count-1)
			{
				iTween.MoveTo(m_TargetArrangeIst[i], iTween.Hash("position",new Vector3(0, 1, 0),"time",1, 
					"delay",0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
			}else{
				iTween.MoveTo(m_TargetArrangeIst[i], iTween.Hash("position",new Vector3(0, 1, 0),"time",1, 
					"delay",0.5f, "easetype", iTween.EaseType.easeInBack));
			}
			iTween.ScaleTo(m_TargetArrangeIst[i], iTween.Hash("scale",
				new Vector3(m_TargetArrangeIst[i].transform.localScale.x*1.5f, m_TargetArrangeIst[i].transform.localScale.y*1.5f, m_TargetArrangeIst[i].transform.localScale.z*1.5f)
				,"time",1, "delay",0.5f, "easetype", iTween.EaseType.easeInBack));
		}
	}
	//@#延迟执行移动之后的操作
	private void InvokeFinish()
	{
		// Finish follows half a second after the gather completes, about 4.5 seconds after the
		// final click.
		this.Invoke("Finish", 0.5f);
	}
	//@#移动之后的操作
	private void Finish()
	{
		//@#显示木头人并设置透明度
		p_player.SetActive (true);
		// On success, the round counter advances and the progress fraction goes to the status bar;
		// after the third round that is 3 / 8 = 0.375, and the next NewTest builds the round for
		// the advanced m_currentTest.
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			percentage = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		}else{
			// The other branch places p_beaconMiddle at the origin through FailedEffect and
			// reports failure to the status bar.
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}
	//@#失败的效果
	private void FailedEffect()
	{
		p_beaconMiddle.transform.position = new Vector3 (0, 0, 0);
	}
	//@#初始化游戏物体
	private void ClearALLTarget()
	{
		// Destroying TargetGroup removes every target parented to it; the lists are cleared too,
		// so the next round's split and gather start empty instead of holding destroyed objects.
		if(m_TargetGroup != null)
		{
			Destroy(m_TargetGroup);
		}
		//@#清除所有的缓存
		m_fixProduceTwoRowUpIst.Clear();
		m_fixProduceTwoRowDownIst.Clear();
		m_TargetIst.Clear();
		m_TargetArrangeIst.Clear();
	}
	//@#游戏界面初始化
	protected override void NewTest()
	{
		//@#初始化变量
		ClearALLTarget();
		// Per-round state is reset before the rebuild: m_selectedNum returns to 0 so numbering and
		// the win check start over, and m_duringAnimation is cleared so input is accepted again.
		m_duringAnimation = false;
		m_currentTestIsCorrect = false;
		m_selectedNum = 0;
		m_IsTouchClick = null;
		BuildSectionUI();
	}
	#endregion
}
