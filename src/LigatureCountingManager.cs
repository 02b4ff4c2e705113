/*
 * Runs one counting mini-game section in which the player clicks scattered sprite targets one by
 * one to count them. InitGameVariables plans eight tests up front, choosing for each a target
 * count, a sprite type and a row order. BuildSectionUI then spawns the line, machine, targets and
 * box for the current test. Mouse or touch events flow through MouseActions into RightClickEvent
 * or ErrorClickEvent, which share m_currentClickSendr and the arrange lists. Once the click count
 * reaches the target count, a chain of Invoke calls and iTween callbacks packs the targets into
 * the box, rolls the conveyor and ends in Finish. NewTest tears the scene down and rebuilds it for
 * the next or repeated test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
public class LigatureCountingManager : SectionManager {
	#region Enumeration_Variable
	/// <summary>
	/// Name of the last target whose click was handled. BuildSectionUI resets it to a single space,
	/// and because names are compared, clicking the same target twice in a row is ignored.
	/// </summary>
	private string m_buttonName;//当前点击的按钮名
	private GameObject m_currentClickSendr;//当前点击的区域
	private Vector3 m_m_currentClickSendrPos;//当前点击的区域的位置
	private GameObject m_BoxGoalDot;//盒子目标点
	private GameObject m_EndGoalDot;//最终完成目标点
	private GameObject m_ErrorGoalDot;//多余对象目标点
	private GameObject m_fixProduceARowDot;//固定一排的点
	private GameObject m_fixProduceTwoRowUpDot;//固定两排上排的点
	private GameObject m_fixProduceTwoRowDownDot;//固定两排下排的点
	private GameObject m_target;//目标预制体
	private GameObject m_targetGroup;//目标组
	/// <summary>
	/// Touch only: the target that received "down". An "up" counts only while this is non-null, and
	/// it is cleared when the finger leaves that same target or after the release is handled.
	/// </summary>
	private GameObject m_IsTouchClick;//记录上一次点击

	private List<GameObject> m_fixProduceTwoRowUpIst;//两排上排的列表
	private List<GameObject> m_fixProduceTwoRowDownIst;//两排下排的列表
	private List<GameObject> m_targetIst;//目标的列表
	private List<GameObject> m_targetTypeIst;//目标对象的类型列表
	/// <summary>
	/// Targets picked for the first time, in click order. These are packed into the box, and their
	/// count decides whether the test is correct.
	/// </summary>
	private List<GameObject> m_targetArrangeIst;//放置目标操作列表
	/// <summary>
	/// Every handled click in order, repeats included. It supplies the points for the final segment
	/// drawing.
	/// </summary>
	private List<GameObject> m_targetArrangeLineIst;//包括取消的操作的列表
	/// <summary>
	/// For each repeat click, the index in m_targetArrangeIst where that target was first picked,
	/// as found by JudgeRepeatClick.
	/// </summary>
	private List<int> m_ErrorIst;//操作失误的对象在操作列表的Bool
	/// <summary>
	/// Targets still active after packing. InvokeFinish fills this only when repeat clicks
	/// occurred.
	/// </summary>
	private List<GameObject> m_SurplusTarget;//剩余对象列表

	private float m_targetBorderX;//目标边界X值;
	private float m_targetborderY;//目标边界Y值
	private float m_targetSize;//目标对象大小
	private float m_GoundYValue;//地平线高度
	private float m_currentNumber;//当前测试所得数字

	private int targetNumHalf;//排序的一半
	private int m_maxResult;//最终结果不会大于这个数————索引号
	private int m_maxTest;//最大测试数

	private int m_currentLevel;//当前等级
	private int m_currentTest;//当前题目ID

	private float percentage;

	private int m_selectedNum;//记录当前选择个数
	/// <summary>
	/// Index in m_targetArrangeIst of the last earlier pick that matched the current target. It is
	/// only meaningful while m_IsTwoClick is true.
	/// </summary>
	private int m_IsTwoClickNum;//连续点击将其赋予相应的ID
	private int[] m_invertedOrder;//顺序
	private int[] m_objectNumbers;//目标个数集合
	private int[] m_spirits;//精灵个数集合
	private int m_objectNumbersTemp;//精灵个数临时变量
	private int m_spiritsTemp;//精灵集合临时变量
	private float m_positionXTemp;//X轴临时变量
	private float m_positionYTemp;//Y轴临时变量
	/// <summary>
	/// Set per test from m_invertedOrder. When true, TargetArrangeClassify puts the first half of
	/// the targets in the lower row instead of the upper.
	/// </summary>
	private bool m_IsInvertedOrder;//true为uBxD；false为 BDux;
	private bool m_currentTestIsCorrect;//记录当前的题目是否正确
	private bool m_duringAnimation;//是否还在动画中
	private bool m_IsAccord;//符合条件
	private bool m_IsTwoClick;//判断是否连续点击
	private bool m_IsAllLine;//进行中可以画线
	private bool m_IsLine;//是否可以画线
	private bool m_addLine;//点是否添加完毕
	private bool m_IsAdd;//是否添加完成
	private bool m_IsEndLien;//结束画线
	private bool m_IsiosSetLine;//判断是否设置Line
	private bool m_IsiosAddline;//判断是否能够添加Line点

	//画线相关属性
	private int m_linePosCound;//储存画线点一共要多少个
	private VectorLine m_line;//所画的线
	private List<VectorLine> m_listLines;//多样性画线用的List
	/// <summary>
	/// Two-element point buffer that SetLineTwoDot and SetLineAllDot overwrite for each segment.
	/// </summary>
	private List<Vector2> m_linePos;//画线的管理类
	private Vector3 moveDotV3;//点开始移动的点 
	private List<GameObject> m_LinePictureIst;//画线图片
	private float m_FixLineLength;//固定线段长度
	private float m_CurrentLineLength;//当前线段长度
	private float m_RotateAngle;//旋转角度
	private Color32 m_LineColor;//线颜色
	#region PreFab
	//内存中的预设
	private GameObject m_textMeshPrefab;
	private GameObject m_WallPrefab;
	private GameObject m_dotCountFunctionGotPrefab;
	private GameObject m_dotCountTexturesPrefab;//目标个数的纹理数组
	private GameObject m_BoxPrefab;
	private GameObject m_BoxTweenPrefab;//补间动画
	private GameObject m_MachinePrefab;
	private List<GameObject> m_BoxTweenIst;//补间动画集
	#endregion
	//游戏中的实体
	private GameObject m_dotCountFunctionGot;//功能实体 Dot
	private GameObject m_dotCountTextures;//纹理集合 Target
	private GameObject m_targetText;//数字
	private GameObject m_Wall;//墙壁
	private GameObject m_Box;//盒子
	private GameObject m_Machine;//机器
	private GameObject m_Machine_Wheel;//机器轮盘
	private GameObject m_Machine_Conveyor;//机器传送带
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;
	#endregion
	#region MONOBehaviorFunctions
	public LigatureCountingManager() {
		m_fixProduceTwoRowUpIst = new List<GameObject>();
		m_fixProduceTwoRowDownIst = new List<GameObject>();
		m_targetIst = new List<GameObject>();
		m_targetTypeIst = new List<GameObject>();
		m_targetArrangeIst = new List<GameObject>();
		m_targetArrangeLineIst = new List<GameObject>();
		m_ErrorIst = new List<int>();
		m_SurplusTarget = new List<GameObject>();
		// Used as the exclusive upper bound of the int Random.Range, so random counts land between
		// 2 and 5.
		m_maxResult = 6;
		// Number of tests. It sizes the per-test arrays and is the divisor for percentage.
		m_maxTest = 8;
		m_IsAccord = true;
		m_IsAllLine = true;
		m_IsLine = true;

		m_listLines = new List<VectorLine>();
		m_linePos = new List<Vector2>();
		// Two entries are preloaded so that indexes [0] and [1] can be assigned directly when
		// segments are built.
		m_linePos.Add(Vector2.zero);
		m_linePos.Add(Vector2.zero);
		m_LinePictureIst = new List<GameObject>();
		m_LineColor = new Color32(30, 32, 137, 255);
		m_BoxTweenIst = new List<GameObject>();
	}
	/// <summary>
	/// Order matters: LoadAssetBundle fills the prefabs used by InitAllfont and InitBackGround,
	/// InitBackGround fills m_targetTypeIst, which InitGameVariables needs for sprite picks, and
	/// BuildSectionUI needs the planned counts.
	/// </summary>
	void Start() {
		base.BuildCommonUI();
		m_currentTest = 0;
		LoadAssetBundle();
		InitAllfont ();
		InitBackGround();
		InitGameVariables();
		BuildSectionUI();
	}
	/// <summary>
	/// Each frame while the section is not blocked, level 0 drags a rubber-band polyline from the
	/// last clicked target to the cursor. After the count completes, the frame redraws straight
	/// segments through every click instead.
	/// </summary>
	void Update() {
		#region 设置主体画线
		if (!p_blocked) {
			if (m_currentLevel == 0 && m_IsLine && !m_IsEndLien && m_IsAllLine && !p_blocked) {
				// moveDotV3 only follows the cursor while its world y is strictly between -6 and
				// 5; outside that band the end of the line stays where it last was.
				if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y >= 5f || Camera.main.ScreenToWorldPoint(Input.mousePosition).y <= -6f) {
					moveDotV3 = moveDotV3;
				} else {
					moveDotV3 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				}

                if (ResourceManager.Instance.isTablet) {
                    // Click handling is done here once m_IsAdd is set by a click. The new target
                    // position is appended, and the previous floating end, now at Count-2, is
                    // pinned to the same position. On the first click a zero point is added as the
                    // floating end. Example with 3 targets (m_linePosCound 4): the counts after
                    // each click go 2, 3, 4, and at 4 m_addLine stops further additions.
                    if (m_IsAdd && !m_addLine) {
                        //将当前点击Append到画线的管理类
                        m_line.points2.Add((Vector2)m_m_currentClickSendrPos);
                        //点击的时候，将画线的管理类的倒数第二个元素赋予应该设置的值
                        if (m_line.points2.Count >= 2) {
                            m_line.points2[m_line.points2.Count - 2] = (Vector2)m_m_currentClickSendrPos;
                        }
                        //当点击第一个点的时候，一个元素不能画线所以纳尼一个多余的点，
                        if (m_line.points2.Count == 1) {
                            m_line.points2.Add(Vector2.zero);
                        } else if (m_line.points2.Count >= m_linePosCound) {
                            m_addLine = true;
                        }
                        m_IsAdd = false;
                        m_IsiosAddline = false;
                    }
                } else {
                    // The desktop path does the same work as the touch path, but only in a frame
                    // where the left button was pressed.
                    if ((Input.GetMouseButtonDown(0) && (m_IsAdd && !m_addLine))) {
                        m_line.points2.Add((Vector2)m_m_currentClickSendrPos);
                        if (m_line.points2.Count >= 2) {
                            m_line.points2[m_line.points2.Count - 2] = (Vector2)m_m_currentClickSendrPos;
                        }
                        if (m_line.points2.Count == 1) {
                            m_line.points2.Add(Vector2.zero);
                        } else if (m_line.points2.Count >= m_linePosCound) {
                            m_addLine = true;
                        }
                        m_IsAdd = false;
                    }
                }

				// The last point always tracks moveDotV3, which makes the line stretch from the
				// last pinned target to the cursor.
				if (m_line.points2.Count >= 2) {
					m_line.points2[m_line.points2.Count - 1] = (Vector2)moveDotV3;
					m_line.Draw();
				}
				// Forces the line canvas into camera space at sorting order 20 so it draws over
				// the scene sprites.
				if (GameObject.Find ("VectorCanvas")) {
					//告诉画线预设继续画此线段的位置以保证转场状态下画出的所有线段相对位置相同

					var a = GameObject.Find ("VectorCanvas");
					a.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
					a.GetComponent<Canvas> ().sortingLayerName = "Default";
					a.GetComponent<Canvas> ().sortingOrder = 20;
				}
			}
			// m_IsEndLien is set by CorrectLine. While it stays set, segments through
			// m_targetArrangeLineIst are rebuilt every frame, at any level, until ClickComplete
			// clears it one second later.
			if (m_IsEndLien) {
				m_IsAllLine = false;
				SetLineAllDot (m_targetArrangeLineIst);
			}
		}
		#endregion
	}
	#endregion
	#region Init
	/// <summary>
	/// Loads every prefab this section instantiates by its asset name from the base class bundle.
	/// It must run before any Init method.
	/// </summary>
	protected override void LoadAssetBundle() {
		m_textMeshPrefab = p_assetBundle.LoadAsset("DotCount_TextMesh") as GameObject;
		m_dotCountFunctionGotPrefab = p_assetBundle.LoadAsset("DotCount_FunctionGot") as GameObject;
		m_dotCountTexturesPrefab = p_assetBundle.LoadAsset("DotCount_Textures") as GameObject;

		m_MachinePrefab = p_assetBundle.LoadAsset("DotCount_Machine") as GameObject;
		m_BoxPrefab = p_assetBundle.LoadAsset("DotCount_Box") as GameObject;
		m_BoxTweenPrefab = p_assetBundle.LoadAsset("DotCount_BoxTween") as GameObject;

		m_WallPrefab = p_assetBundle.LoadAsset("DotCount_Wall") as GameObject;
		m_BackGroundPrefab = p_assetBundle.LoadAsset("BG_Ligature") as GameObject;



	}

	/// <summary>
	/// Assigns the shared Chinese font and its material to the number prefab and to the box label,
	/// so every instance created later inherits them.
	/// </summary>
	void InitAllfont(){
		m_textMeshPrefab.GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;
		m_textMeshPrefab. GetComponent<MeshRenderer>().material=ResourceManager.Instance.defaultChineseFont.material;
		m_BoxPrefab.transform.Find("Panel/Text").GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;
		m_BoxPrefab.transform.Find("Panel/Text").GetComponent<MeshRenderer>().material=ResourceManager.Instance.defaultChineseFont.material;
	}
	/// <summary>
	/// Copies the prefab's sprite onto the scene object named "Background". If the prefab has a
	/// "Top" child, a second sprite at sorting order 90 is layered over the scene.
	/// </summary>
	void ChangeBackGround(GameObject BG)
	{
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
		if (BG.transform.Find("Top") != null)
		{
			m_BackGroundTop = new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Local y of 6 minus the half height puts the top sprite's upper edge at y 6, the same
			// edge used for the status bar.
			m_BackGroundTop.transform.localPosition = new Vector3(0, 6f - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	void InitBackGround()
	{
		ChangeBackGround(m_BackGroundPrefab);
		float statusBarYValue = 6f;
		// Places the status bar so its top edge sits at y 6.
		p_statusBar.transform.position = new Vector3(0f, statusBarYValue - p_statusBar.GetComponent<Renderer>().bounds.extents.y, 0f);
		// Each child of the textures prefab is one selectable target sprite type. m_spirits stores
		// indexes into this list.
		foreach (Transform target in m_dotCountTexturesPrefab.transform)
		{
			m_targetTypeIst.Add(target.gameObject);
		}
		// The children of the tween prefab supply the box-closing animation frames, in child
		// order.
		foreach (Transform move in m_BoxTweenPrefab.transform)
		{
			m_BoxTweenIst.Add(move.gameObject);
		}
		// The wall and the dot container are created once here. ClearALLTarget does not destroy
		// them, so they persist across tests.
		m_Wall = Instantiate(m_WallPrefab);
		m_Wall.name = "Wall";
		m_Wall.transform.position = new Vector3(0, -3, 0);
		m_dotCountFunctionGot = Instantiate(m_dotCountFunctionGotPrefab);
		m_dotCountFunctionGot.name = "DotCountFunctionGot";
		m_dotCountFunctionGot.transform.position = Vector3.zero;
	}
	/// <summary>
	/// Plans all eight tests at once from the current level. Tests 0 to 3 get fixed counts 2, 3, 4,
	/// 5, later tests get a random count from 2 to 5, and every test gets a random sprite type and
	/// a 0 or 1 row order.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_objectNumbers = new int[m_maxTest];
		m_spirits = new int[m_maxTest];
		m_invertedOrder = new int[m_maxTest];
		bool a = false;
		bool b = false;
		for (int m_ObjectId = 0; m_ObjectId < m_maxTest; m_ObjectId++) {//目标集合随机数
			// Example: tests 0 to 3 get 2, 3, 4, 5, so the first four tests grow steadily.
			if (m_ObjectId < 4) {//确保开始的个数是从低到高，结果不断提高
				m_objectNumbers[m_ObjectId] = m_ObjectId + 2;//从下标0开始计算，下标最小就是2
			} else {
				a = true;
				while (a) {
					// The draw is retried until it differs from the previous test's count, so two
					// neighbouring random tests never share a count.
					m_objectNumbersTemp = Random.Range(2, m_maxResult);
					if (m_objectNumbers[m_ObjectId - 1] != m_objectNumbersTemp) {
						m_objectNumbers[m_ObjectId] = m_objectNumbersTemp;
						a = false;
					}
				}
			}
			b = true;
			// The sprite type is redrawn until it differs from the previous test's type. Test 0
			// takes its first draw.
			while (b) {
				m_spiritsTemp = Random.Range(0, m_targetTypeIst.Count);
				if (m_ObjectId == 0) {
					m_spirits[m_ObjectId] = m_spiritsTemp;
					b = false;
				} else if (m_ObjectId > 0) {
					if (m_spirits[m_ObjectId - 1] != m_spiritsTemp) {
						m_spirits[m_ObjectId] = m_spiritsTemp;
						b = false;
					}
				}
			}

			// Random.Range with ints excludes the upper bound, so this yields 0 or 1.
			m_invertedOrder[m_ObjectId] = Random.Range(0, 2);//随机产生两个数
		}
	}

	/// <summary>
	/// Sets the row-order flag for the current test and moves the anchor dots to their fixed local
	/// positions. The anchors are looked up by name only on test 0, and later tests reuse the
	/// cached references.
	/// </summary>
	void InitPritAndAllDot() {
		m_currentNumber = m_objectNumbers [m_currentTest];

		if (m_invertedOrder[m_currentTest] == 1) {
			m_IsInvertedOrder = true;
		} else {
			m_IsInvertedOrder = false;
		}
		if (m_currentTest == 0) {
			m_BoxGoalDot = m_dotCountFunctionGot.transform.Find("BoxGoalDot").gameObject;
			m_EndGoalDot = m_dotCountFunctionGot.transform.Find("EndGoalDot").gameObject;
			m_ErrorGoalDot = m_dotCountFunctionGot.transform.Find("ErrorGoalDot").gameObject;
			m_fixProduceARowDot = m_dotCountFunctionGot.transform.Find("FixProduceARowDot").gameObject;
			m_fixProduceTwoRowUpDot = m_dotCountFunctionGot.transform.Find("FixProduceTwoRowUpDot").gameObject;
			m_fixProduceTwoRowDownDot = m_dotCountFunctionGot.transform.Find("FixProduceTwoRowDownDot").gameObject;

		}
		// The box sits at local (0, -4.8), and the upper and lower row anchors sit at y 3 and
		// -0.5.
		m_BoxGoalDot.transform.localPosition = new Vector3 (0, -4.8f, 0);
		m_ErrorGoalDot.transform.localPosition = new Vector3 (-2, -4.8f, 0);
		m_fixProduceARowDot.transform.localPosition = new Vector3 (0, 1, 0);
		m_fixProduceTwoRowUpDot.transform.localPosition = new Vector3 (0, 3, 0);
		m_fixProduceTwoRowDownDot.transform.localPosition = new Vector3 (0, -0.5f, 0);


	}

	/// <summary>
	/// Builds one test in dependency order. The line needs the target count, the player is placed
	/// on the conveyor InitMachine creates, the targets need the group and anchors, and the box is
	/// placed at the box anchor.
	/// </summary>
	protected override void BuildSectionUI() {
		float statusBarYValue = 6f;//屏幕最边界
		m_targetSize = 1.0f;
		m_targetborderY = 1.0f * m_targetSize;
		m_targetBorderX = 1.0f * m_targetSize;
		m_buttonName = " ";

		#region 画线
		// SetLine replaces any previous line with an empty one sized for this test.
		SetLine();
		#endregion


		#region 启动舞台
		//玩家
		InitMachine();
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;//玩家不可转
		p_player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);//玩家大小
		p_player.gameObject.SetActive(false);
		// Stands the player on the conveyor at x -7.5, 0.1 below its resting height. It stays
		// hidden until Finish activates it.
		p_player.transform.position = new Vector3(-7.5f, m_Machine_Conveyor.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y - 0.1f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		#endregion

		InitGroup();
		InitPritAndAllDot();
		InitTarget();
		InitBox();
	}

	void InitGroup() {
		m_targetGroup = new GameObject("TargetGroup");
		m_targetGroup.transform.position = Vector3.zero;
	}
	/// <summary>
	/// Spawns one instance of the test's sprite type per target, each parented under TargetGroup.
	/// The name "target" plus its index is what click handling compares, and the number text is
	/// added under "Panel" named "Text", which is where RightClickEvent writes.
	/// </summary>
	void InitTarget() {
		for (int m_targetId = 0; m_targetId < m_objectNumbers[m_currentTest]; m_targetId++) {
			m_target = Instantiate(m_targetTypeIst[m_spirits[m_currentTest]]);
			m_target.transform.parent = m_targetGroup.transform;
			m_target.transform.localScale = new Vector3(1.0f * m_targetSize, 1.0f * m_targetSize, 1.0f * m_targetSize);
			m_target.transform.localPosition = Vector3.zero;
			m_target.name = "target" + m_targetId;
			m_target.AddComponent<OnMouseAction>();
			m_targetIst.Add(m_target);
			m_targetText = Instantiate(m_textMeshPrefab);
			m_targetText.transform.parent = m_target.transform.Find("Panel");
			m_targetText.GetComponent<TextMesh> ().fontSize = 45;
			m_targetText.GetComponent<SetSortingOrder>().sortingOrder=26;
			m_targetText.transform.localPosition = Vector3.zero;
			m_targetText.name = "Text";
		}
		InitTatgetArrange();
	}

	/// <summary>
	/// Level 0 always scatters the targets randomly. Level 1 uses two centred rows while percentage
	/// is below 0.5, which is the first four tests since percentage only rises on success, and
	/// scatters them after that.
	/// </summary>
	void InitTatgetArrange() {
		if (m_currentLevel == 0) {
			RandomTarget(m_targetIst, m_targetBorderX + 0.5f, m_targetborderY + 0.5f);
		
		}
		else if (m_currentLevel == 1)
		{
			if (percentage < 0.5f)
			{
				TargetArrangeClassify(m_targetIst, m_IsInvertedOrder);
				ArrangeTarget(m_fixProduceTwoRowUpIst, 3, true);
				ArrangeTarget(m_fixProduceTwoRowDownIst, 3, true);
	
			}
			else
			{
				RandomTarget(m_targetIst, m_targetBorderX + 0.5f, m_targetborderY + 0.5f);
			}
		}
	}
	/// <summary>
	/// Builds the machine and caches its wheel and conveyor children. Its y is -6 plus the wheel's
	/// half height, which rests the wheel on the bottom edge.
	/// </summary>
	void InitMachine() {
		m_Machine = Instantiate(m_MachinePrefab);
		m_Machine.name = "Machine";
		m_Machine_Wheel = m_Machine.transform.Find("Wheel").gameObject;
		m_Machine_Conveyor = m_Machine.transform.Find("Conveyor").gameObject;
		m_Machine.transform.position = new Vector3(0, -6f + m_Machine_Wheel.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
	}
	/// <summary>
	/// Gives the box's "Target" child a SpriteAnimator holding the tween frames at 8 fps for one
	/// cycle. It stays disabled until CloseBox turns it on.
	/// </summary>
	void InitBox() {
		m_Box = Instantiate(m_BoxPrefab);
		m_Box.name = "Box";
		m_Box.transform.position = m_BoxGoalDot.transform.position;
		m_Box.transform.Find("Target").gameObject.AddComponent<SpriteAnimator>();
		m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().sprites = new Sprite[m_BoxTweenIst.Count];
		for (int a = 0; a < m_BoxTweenIst.Count; a++)
		{
			m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().sprites[a] = m_BoxTweenIst[a].GetComponent<SpriteRenderer>().sprite;
		}
		m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().framesPerSecond = 8;
		m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().totalCycles = 1;
		m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().enableAnimation = false;
	}
	#region Initial_Ope
	/// <summary>
	/// Splits the list at Count/2 into the two row lists and stacks each half on its anchor's
	/// position. Example: 5 targets give a half of 2, so without inversion 2 go up and 3 go down,
	/// and with inversion 2 go down and 3 go up.
	/// </summary>
	void TargetArrangeClassify(List<GameObject> Ist,bool IsBool) {
		int targetNum = Ist.Count;//列表个数
		targetNumHalf = targetNum / 2;//两排的话按中线划分
		if (IsBool == false) {
			for (int fixProduceTwoRowUp = 0; fixProduceTwoRowUp < targetNumHalf; fixProduceTwoRowUp++) {
				m_fixProduceTwoRowUpIst.Add(Ist[fixProduceTwoRowUp]);
				Ist[fixProduceTwoRowUp].transform.localPosition = m_fixProduceTwoRowUpDot.transform.position;
			}
			for (int fixProduceTwoRowDown = targetNumHalf; fixProduceTwoRowDown < Ist.Count; fixProduceTwoRowDown++) {
				m_fixProduceTwoRowDownIst.Add(Ist[fixProduceTwoRowDown]);
				Ist[fixProduceTwoRowDown].transform.localPosition = m_fixProduceTwoRowDownDot.transform.position;
			}

		} else {
			for (int fixProduceTwoRowDown = 0; fixProduceTwoRowDown < targetNumHalf; fixProduceTwoRowDown++) {
				m_fixProduceTwoRowDownIst.Add(Ist[fixProduceTwoRowDown]);
				Ist[fixProduceTwoRowDown].transform.localPosition = m_fixProduceTwoRowDownDot.transform.position;
			}
			for (int fixProduceTwoRowUp = targetNumHalf; fixProduceTwoRowUp < Ist.Count; fixProduceTwoRowUp++) {
				m_fixProduceTwoRowUpIst.Add(Ist[fixProduceTwoRowUp]);
				Ist[fixProduceTwoRowUp].transform.localPosition = m_fixProduceTwoRowUpDot.transform.position;
			}
		}
	}
	/// <summary>
	/// Spreads a stack of targets horizontally by Objdistance. In chain mode each target sits one
	/// step right of the previous one. In centre mode the targets are spread symmetrically about
	/// their shared x. It reads world x and writes local position, so the offsets match only while
	/// TargetGroup stays at the origin.
	/// </summary>
	void ArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsAllTargetCentre) {
		if (Ist.Count > 0) {
			if (IsAllTargetCentre == false) {
				for (int a = 1; a < Ist.Count; a++) {
					Ist[a].transform.position = Ist[a - 1].transform.position + Objdistance * new Vector3(1.0f, 0, 0);
				}
			} else {
				// A single target stays on its anchor, and an empty list falls through to the
				// error log.
				if (Ist.Count == 1) {
					return;
				} else if (Ist.Count % 2 == 0) {
					float objdistanceHalf = Objdistance / 2;
					for (int a = Ist.Count / 2 - 1; a >= 0; a--) {
						if (a == Ist.Count / 2 - 1) {
							Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - objdistanceHalf, Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
							objdistanceHalf += Objdistance;
						} else {
							Ist[a].transform.localPosition = new Vector3(Ist[a].transform.position.x - objdistanceHalf, Ist[a].transform.position.y, Ist[a].transform.position.z);
							objdistanceHalf += Objdistance;
						
						}
					}
					float objdistanceHalf2 = Objdistance / 2;
					for (int b = Ist.Count / 2; b < Ist.Count; b++) {
						if (b == Ist.Count / 2) {
							Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + objdistanceHalf2, Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
							objdistanceHalf2 += Objdistance;
						} else {
							Ist[b].transform.localPosition = new Vector3(Ist[b].transform.position.x + objdistanceHalf2, Ist[b].transform.position.y, Ist[b].transform.position.z);
							objdistanceHalf2 += Objdistance;
						}
					}
				} else {

					// With an odd count the middle index Count/2 stays put. For 3 items at
					// distance 3, index 0 moves left by 3 and index 2 moves right by 3.
					float objdistance = Objdistance;
					for (int a = Ist.Count / 2 - 1; a >= 0; a--) {
						Ist[a].transform.localPosition = new Vector3(Ist[a].transform.position.x - objdistance, Ist[a].transform.position.y, Ist[a].transform.position.z);
						objdistance += Objdistance;
					}
					float objdistance2 = Objdistance;
					for (int a = Ist.Count / 2 + 1; a < Ist.Count; a++) {
						Ist[a].transform.localPosition = new Vector3(Ist[a].transform.position.x + objdistance2, Ist[a].transform.position.y, Ist[a].transform.position.z);
						objdistance2 += Objdistance;
					}

				}
			}
		} else {
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}


	}

	/// <summary>
	/// Places targets by rejection sampling inside x in [-6, 6) and y in [-1, 2.85). A candidate is
	/// rejected only when it is within the interval of some earlier point on both axes at once, and
	/// the draw is repeated until it is accepted.
	/// </summary>
	void RandomTarget(List<GameObject> Ist, float X_Interval, float Y_Interval) {
		float[] xValueIst = new float[Ist.Count];
		float[] YValueIst = new float[Ist.Count];
		bool IsRepeat = false;
		for (int a = 0; a < Ist.Count; a++) {//确定所有数之间不发生碰撞
			IsRepeat = true;//是否重复
			while (IsRepeat) {
				m_IsAccord = true;//是否可取
				bool IsGoalX = true;//X轴数值到达
				bool IsGoalY = true;//Y轴数值到达
				m_positionXTemp = Random.Range(-6f, 6f);//X轴的数值
				m_positionYTemp = Random.Range(-1f, 2.85f);//Y轴上方边界3f，取整上方2f，去整下方-1f
				if (a == 0) {//一个的时候因为没有东西作比较直接生成即可
					xValueIst [a] = m_positionXTemp;
					YValueIst [a] = m_positionYTemp;
					IsRepeat = false;//第一个生成完确保数不重复
				} else if (a > 0) {
					//这里需要注意的是，必须满足两个条件满足其一即为可取
					for (int b = 0; b < a; b++) {
						// Overlap on an axis means the earlier value minus the interval is at most
						// the candidate and the candidate is at most the earlier value plus the
						// interval. With an interval of 1.5 and an earlier point at (0, 0), (1, 1)
						// overlaps on both axes and is rejected, while (2, 0.5) is clear on x and
						// is kept.
						if (!(xValueIst [b] + X_Interval < m_positionXTemp) && !(xValueIst [b] - X_Interval > m_positionXTemp)) {
							IsGoalX = false;//X轴上重叠
						}
						if (!(YValueIst [b] + Y_Interval < m_positionYTemp) && !(YValueIst [b] - Y_Interval > m_positionYTemp)) {
							IsGoalY = false;
						}
						//符合条件否则不符合
						if (IsGoalX == false && IsGoalY == false) {
							m_IsAccord = false;
							break;
						} else {
							IsGoalX = true;
							IsGoalY = true;
						}
					}
				}
				// Index 0 is always accepted, because the comparison loop does not run for it and
				// m_IsAccord stays true.
				if (m_IsAccord) {
					xValueIst [a] = m_positionXTemp;
					YValueIst [a] = m_positionYTemp;
					IsRepeat = false;//确保数不重复
				}
			}
		}
		//将生成的值赋予相应的位置
		for (int a = 0; a < Ist.Count; a++) {
			Ist[a].transform.position = new Vector3(xValueIst[a], YValueIst[a], 0);
		}
	}
	#endregion

	/// <summary>
	/// Target count plus one is the number of points Update collects before m_addLine stops further
	/// clicks from being added.
	/// </summary>
	void SetLine() {
		m_linePosCound = m_objectNumbers[m_currentTest] + 1;
		// The old line is destroyed through the ref before a fresh continuous line with an empty
		// point list is created.
		VectorLine.Destroy(ref m_line);
		m_line = new VectorLine("line", new List<Vector2>(), p_defaultMaterial, 0.05f, LineType.Continuous, Joins.Fill);
		m_line.color = m_LineColor;
		m_line.drawTransform = this.transform;
	}

	/// <summary>
	/// Draws one discrete segment between the last two objects, so the list needs at least two
	/// entries. It replaces every segment held in m_listLines.
	/// </summary>
	void SetLineTwoDot(List<GameObject> objList) {
		ClearLine();
		m_linePos[0] = new Vector2(objList[objList.Count - 2].transform.position.x, objList[objList.Count - 2].transform.position.y);
		m_linePos[1] = new Vector2(objList[objList.Count - 1].transform.position.x, objList[objList.Count - 1].transform.position.y);
		m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
		m_line.drawTransform = this.transform;
		m_line.color = m_LineColor;
		m_line.Draw();
		m_listLines.Add(m_line);
		if (GameObject.Find("VectorCanvas")) {
			var a = GameObject.Find("VectorCanvas");
			a.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
			a.GetComponent<Canvas>().sortingLayerName = "Default";
			a.GetComponent<Canvas>().sortingOrder = 20;
		}
	}

	/// <summary>
	/// Clears the old segments, then draws one discrete segment per consecutive pair. For n objects
	/// that is n-1 segments, and each one is tracked in m_listLines so ClearLine can remove it.
	/// </summary>
	void SetLineAllDot(List<GameObject> objList) {
		ClearLine();
		for (int a = 1; a < objList.Count; a++) {
			m_linePos[0] = new Vector2(objList[a - 1].transform.position.x, objList[a - 1].transform.position.y);
			m_linePos[1] = new Vector2(objList[a].transform.position.x, objList[a].transform.position.y);
			m_line = new VectorLine("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
			m_line.drawTransform = this.transform;
			m_line.color = m_LineColor;
			m_line.Draw();
			m_listLines.Add(m_line);
		}
		if (GameObject.Find("VectorCanvas")) {
			var a = GameObject.Find("VectorCanvas");
			a.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
			a.GetComponent<Canvas>().sortingLayerName = "Default";
			a.GetComponent<Canvas>().sortingOrder = 20;
		}
	}

	/// <summary>
	/// Destroys every segment line built from the list, then empties the list so it can be reused.
	/// </summary>
	void ClearLine() {
		VectorLine.Destroy(m_listLines);
		m_listLines.Clear();
	}
	#endregion
	#region Button
	/// <summary>
	/// Ignored while the packing animation runs. Otherwise it marks the test as not correct and
	/// rebuilds it through NewTest.
	/// </summary>
	void RedoCurrentTest() {
		if (!m_duringAnimation) {
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}
	#endregion
	#region OnMouseActions


	/// <summary>
	/// Touch flow: "down" highlights the target and remembers it, "exit" from that same target
	/// cancels, and "up" counts the pick only if the press is still remembered. That way a finger
	/// dragged off a target does not select it.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString) {
		switch (eventString) {
		case "enter":
			//在拖线的过程中，用停留的方式选择物体将会出问题
			break;
		case "exit":
			// The rim is only toggled on targets in TargetGroup whose "Target" child is active.
			if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find("Target").gameObject.activeSelf) {
				if (sender == m_IsTouchClick) {
					m_IsTouchClick = null;
				}
				m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
			}
			break;
		// A confirm-button press is skipped here. MouseActions also leaves m_currentClickSendr
		// unchanged for it.
		case "down":
			if (sender == p_iOSConfirmButton) {
				break;
			} else {
				m_IsTwoClick = false;
				if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find("Target").gameObject.activeSelf) {
					m_IsTouchClick = sender;
					m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(true);
				}
			}


			break;
		case "up":
			if (m_currentClickSendr.transform.parent.name == "TargetGroup") {
				// Same pick logic as the desktop "down" case. It also needs a remembered press,
				// and it clears that press afterwards.
				if (m_buttonName != m_currentClickSendr.name && m_IsTouchClick != null) {
					JudgeRepeatClick();
					if (!m_IsTwoClick) {
						RightClickEvent();
					} else {
						ErrorClickEvent();
					}
					m_buttonName = m_currentClickSendr.name;
					if (m_selectedNum == m_objectNumbers[m_currentTest]) {
						EndClickEvent();
						if (m_currentLevel == 1) {
							ShowBackdrop();
						}
						m_duringAnimation = true;
					}
					m_IsTouchClick = null;
				}
			}
			break;
		}
	}
	/// <summary>
	/// Shared click entry. Input is ignored during animation, then the base class handles it, then
	/// it stops if the section is blocked or the sender is a status-bar child. After that the
	/// sender and its position are recorded, and the event is routed to the touch or the desktop
	/// handler.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation) {
			return;
		}

		base.MouseActions(sender, eventString);

		if (p_blocked) {
			return;
		}
		if ((sender == p_redo) && (eventString == "down")) {
			RedoCurrentTest();
		}

		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// Skipping the confirm button keeps the last target as the current sender, and keeps its
		// position as the line point.
		if (sender != p_iOSConfirmButton) {
			m_currentClickSendr = sender;
			m_m_currentClickSendrPos = sender.transform.position;
		}
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
			return;

		} else {
			switch (eventString) {
			// Entering a target resets the repeat flag before any "down" on it is judged.
			case "enter":
				m_IsTwoClick = false;
				if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find("Target").gameObject.activeSelf) {
					m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(true);
				}
				break;
			case "exit":
				if (m_currentClickSendr.transform.parent.name == "TargetGroup" && m_currentClickSendr.transform.Find("Target").gameObject.activeSelf) {
					m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
				}
				break;
			case "down":
				if (m_currentClickSendr.transform.parent.name == "TargetGroup") {
					// Clicking the same target twice in a row does nothing. A target that was
					// picked earlier but not just before counts as a repeat.
					if (m_buttonName != m_currentClickSendr.name) {
						JudgeRepeatClick();
						if (!m_IsTwoClick) {
							RightClickEvent();
						} else {
							ErrorClickEvent();
						}
						m_buttonName = m_currentClickSendr.name;
						// Repeats still raise m_selectedNum, so a repeat ends the test early. The
						// arranged count then falls short of the target count, and InvokeFinish
						// marks the test incorrect.
						if (m_selectedNum == m_objectNumbers[m_currentTest]) {
							EndClickEvent();
						

							if (m_currentLevel == 1) {
								ShowBackdrop();
							} 
							m_duringAnimation = true;
						}
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Scans the picks for a name match and sets the repeat flag and index. With several matches
	/// the last index wins.
	/// </summary>
	void JudgeRepeatClick() {
		for (int a = 0; a < m_targetArrangeIst.Count; a++) {
			if (m_currentClickSendr.name == m_targetArrangeIst[a].name) {
				m_IsTwoClick = true;
				m_IsTwoClickNum = a;

			}
		}
	}

	/// <summary>
	/// Marks a first-time pick. Level 0 shows its Target and Dot children; level 1 writes the
	/// running count into its Panel text and tweens the panel's alpha. Either way the target is
	/// added to both lists, and m_IsAdd lets Update extend the line.
	/// </summary>
	void RightClickEvent() {
		if (m_currentLevel == 0) {
			m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
			m_currentClickSendr.transform.Find("Target").gameObject.SetActive(true);
			m_currentClickSendr.transform.Find("Dot").gameObject.SetActive(true);
			m_selectedNum++;

		} else if (m_currentLevel == 1) {
			m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
			m_selectedNum++;
			m_currentClickSendr.transform.Find("Panel").transform.Find("Text").GetComponent<TextMesh>().text = m_selectedNum.ToString();
			// A panel that is already visible is faded from alpha 1; a hidden one is activated and
			// then tweened toward alpha 0 over one second.
			if (m_currentClickSendr.transform.Find("Panel").gameObject.activeSelf) {
				iTween.ColorFrom(m_currentClickSendr.transform.Find("Panel").gameObject, iTween.Hash("a", 1, "time", 1));
			} else {
				m_currentClickSendr.transform.Find("Panel").gameObject.SetActive(true);
				iTween.ColorTo(m_currentClickSendr.transform.Find("Panel").gameObject, iTween.Hash("a", 0, "time", 1));
			}
		}
		m_targetArrangeIst.Add(m_currentClickSendr);
		m_targetArrangeLineIst.Add(m_currentClickSendr);
		m_IsAdd = true;//画线部分允许添加
	}
	/// <summary>
	/// Marks a repeat pick with the same count and panel handling as a first pick. The repeat is
	/// recorded in m_ErrorIst and added to the line list, but not to m_targetArrangeIst, so it is
	/// never packed.
	/// </summary>
	void ErrorClickEvent() {
		if (m_currentLevel == 0) {
			m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);//外圈虚线
			m_currentClickSendr.transform.Find("Error").gameObject.SetActive(true);//失败
			m_selectedNum++;
		} else if (m_currentLevel == 1) {
			m_currentClickSendr.transform.Find("Rim").gameObject.SetActive(false);
			m_selectedNum++;
			m_currentClickSendr.transform.Find("Panel").transform.Find("Text").GetComponent<TextMesh>().text = m_selectedNum.ToString();
			if (m_currentClickSendr.transform.Find("Panel").gameObject.activeSelf) {
				iTween.ColorFrom(m_currentClickSendr.transform.Find("Panel").gameObject, iTween.Hash("a", 1, "time", 1));
			} else {
				m_currentClickSendr.transform.Find("Panel").gameObject.SetActive(true);
				iTween.ColorTo(m_currentClickSendr.transform.Find("Panel").gameObject, iTween.Hash("a", 0, "time", 1));
			}
		}
		m_ErrorIst.Add(m_IsTwoClickNum);
		m_targetArrangeLineIst.Add(m_currentClickSendr);
		m_IsAdd = true;

	}

	/// <summary>
	/// Stops line extension and switches Update to drawing fixed segments. One second later
	/// ClickComplete starts packing.
	/// </summary>
	void EndClickEvent() {
		//设置画线相关
		m_IsAdd = false;
		CorrectLine();
		Invoke("ClickComplete", 1);
	}

	/// <summary>
	/// Level 1 only: reveals every pick's Target and Dot. Indexes listed in m_ErrorIst get Error
	/// instead. Example: clicks A, B, A give arrange [A, B] and errors [0], so A shows Error.
	/// </summary>
	void ShowBackdrop() {
		for (int a = 0; a < m_targetArrangeIst.Count; a++) {
			m_targetArrangeIst[a].transform.Find("Target").gameObject.SetActive(true);
			m_targetArrangeIst[a].transform.Find("Dot").gameObject.SetActive(true);
			for (int c = 0; c < m_ErrorIst.Count; c++) {
				if (a == m_ErrorIst[c]) {
					m_targetArrangeIst[a].transform.Find("Target").gameObject.SetActive(false);
					m_targetArrangeIst[a].transform.Find("Error").gameObject.SetActive(true);
				}
			}

		}
	}
	/// <summary>
	/// Setting m_IsEndLien before the rubber-band line is destroyed lets the next Update redraw the
	/// picks as fixed segments.
	/// </summary>
	void CorrectLine() {
		m_IsEndLien = true;
		m_IsLine = false;
		m_line.points2.Clear();
		VectorLine.Destroy(ref m_line);
	}
	/// <summary>
	/// Removes the segments and bubbles, then starts moving the picks into the box's "Dot" child.
	/// </summary>
	void ClickComplete() {
		m_IsEndLien = false;
		ClearLine();
		for (int a = 0; a < m_targetArrangeIst.Count; a++) {
			m_targetArrangeIst[a].transform.Find("Bubble").gameObject.SetActive(false);
			m_targetArrangeIst[a].transform.Find("Dot").gameObject.SetActive(false);
		}

		StartCoroutine(MoveTargetList(m_targetArrangeIst, m_Box.transform.Find("Dot").gameObject, true));

	}

	/// <summary>
	/// After one second, each target is tweened to the target object. In random mode target index a
	/// takes 0.5 + 0.1·a seconds, for example 0.5 s, 0.6 s and 0.7 s for three targets, so the last
	/// target arrives last, and each completion calls HideTarget with its index.
	/// </summary>
	IEnumerator MoveTargetList(List<GameObject> Ist, GameObject to, bool IsRandom) {
		yield return new WaitForSeconds(1f);
		for (int a = 0; a < Ist.Count; a++) {
			if (IsRandom) {
				iTween.MoveTo(Ist[a], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y, "time", 0.5f + 0.1f * a, "easetype", iTween.EaseType.spring, "oncomplete", "HideTarget", "oncompleteparams", a, "oncompletetarget", gameObject));
			} else {
				iTween.MoveTo(Ist[a], iTween.Hash("x", to.transform.position.x, "y", to.transform.position.y, "time", 1));
			}
		}
	}
	/// <summary>
	/// Hides each arrived target. Because the last index has the longest tween, its arrival
	/// schedules CloseBox half a second later.
	/// </summary>
	void HideTarget(int Obj) {
		m_targetArrangeIst[Obj].SetActive(false);
		if (Obj == m_targetArrangeIst.Count - 1) {
			Invoke("CloseBox", 0.5f);
		}
	}


	/// <summary>
	/// Plays the box-closing frames, then starts the conveyor one second later.
	/// </summary>
	void CloseBox() {
		m_Box.transform.Find("Target").gameObject.GetComponent<SpriteAnimator>().enableAnimation = true;
		Invoke("MoveMachine", 1);
	}
	void MoveMachine() {

		m_Box.transform.Find("Panel").gameObject.SetActive(true);
		// The label shows picks minus repeats, which equals the number of targets packed.
		m_Box.transform.Find("Panel/Text").GetComponent<TextMesh>().text = (m_selectedNum-m_ErrorIst.Count).ToString();
		// The conveyor, the packed targets and the box all slide 11 units right with the same
		// speed and delay so they move together. Only the box tween reports completion.
		iTween.MoveBy(m_Machine_Conveyor, iTween.Hash("x", 11, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.spring));
		for (int a = 0; a < m_targetArrangeIst.Count; a++) {
			iTween.MoveBy(m_targetArrangeIst[a], iTween.Hash("x", 11, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.spring));
		}
		iTween.MoveBy(m_Box, iTween.Hash("x", 11, "speed", 4, "delay", 0.5f, "easetype", iTween.EaseType.spring, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));



	}
	void InvokeFinish() {
		// The test is correct only when every target was packed. Because any repeat ends the test
		// early, this is true exactly when no repeat occurred.
		m_currentTestIsCorrect = m_objectNumbers[m_currentTest] == m_targetArrangeIst.Count;
		if (m_ErrorIst.Count > 0) {
			SurplusTarget();
			for (int a = 0; a < m_SurplusTarget.Count; a++) {
				m_SurplusTarget[a].transform.Find("Bubble").gameObject.SetActive(false);
				// Drops each leftover target onto the conveyor surface, which is the conveyor y
				// plus the target sprite's half height. Finish waits 2 seconds when leftovers
				// exist and 0.5 seconds otherwise.
				iTween.MoveTo(m_SurplusTarget[a], iTween.Hash("y", m_Machine_Conveyor.transform.position.y + m_SurplusTarget[a].transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.spring));
			}
			Invoke("Finish", 2);
		} else {
			Invoke("Finish", 0.5f);
		}
	}

	/// <summary>
	/// Collects the targets still active, meaning those not hidden by HideTarget.
	/// </summary>
	void SurplusTarget() {
		for (int a = 0; a < m_targetIst.Count; a++) {
			if (m_targetIst[a].activeSelf) {
				m_SurplusTarget.Add(m_targetIst[a]);
			}
		}
	}

	/// <summary>
	/// Sorts the list in place by ascending x with pairwise swaps and returns the leftmost object.
	/// The caller's list order changes.
	/// </summary>
	GameObject ErrorIstSort(List<GameObject> Ist) {

		for (int a = 0; a < Ist.Count; a++) {
			for (int b = a; b < Ist.Count; b++) {
				if (Ist[a].transform.position.x > Ist[b].transform.position.x) {
					GameObject temp = Ist[a];
					Ist[a] = Ist[b];
					Ist[b] = temp;
				}
			}
		}

		return Ist[0];
	}
	/// <summary>
	/// On success, advances to the next test and updates percentage, which later selects scatter
	/// instead of rows on level 1. On failure, shows the beacon and reports the failure. Both
	/// branches reveal the player.
	/// </summary>
	void Finish() {
		m_IsEndLien = false;
		ClearLine();
		p_player.SetActive(true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			percentage = ((float)m_currentTest / (float)m_maxTest);
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		} else {
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}
	void FailedEffect() {
		if (m_ErrorIst.Count > 0) {
			// The beacon takes the x of the leftmost leftover target and this object's y and z.
			p_beaconMiddle.transform.position = new Vector3(ErrorIstSort(m_SurplusTarget).transform.position.x, transform.position.y, transform.position.z);

		} else {
			p_beaconMiddle.transform.position = new Vector3(0, 0, 0);
		}
	}
	/// <summary>
	/// Destroys the per-test box, machine and target group, along with the group's targets, and
	/// empties every per-test list. The wall and the anchor container are left in place.
	/// </summary>
	void ClearALLTarget() {
		if (m_Box != null) {
			Destroy(m_Box);
		}
		if (m_Machine != null) {
			Destroy(m_Machine);
		}
		if (m_targetGroup != null) {
			Destroy(m_targetGroup);
		}

		m_LinePictureIst.Clear();
		m_fixProduceTwoRowUpIst.Clear();
		m_fixProduceTwoRowDownIst.Clear();
		m_targetIst.Clear();
		m_targetArrangeIst.Clear();
		m_targetArrangeLineIst.Clear();
		m_ErrorIst.Clear();
		m_SurplusTarget.Clear();

	}
	/// <summary>
	/// Resets the click and line flags and counters that BuildSectionUI does not set, then rebuilds
	/// the current test index.
	/// </summary>
	protected override void NewTest() {
		ClearALLTarget();
		m_duringAnimation = false;
		m_addLine = false;
		m_IsAllLine = true;
		m_IsLine = true;
		m_IsAdd = false;
		m_IsiosAddline = false;
		m_IsiosSetLine = false;
		m_selectedNum = 0;
		m_IsTwoClickNum = 0;
		m_IsTouchClick = null;
		BuildSectionUI();
	}
	#endregion
}
