/*
 * Runs a shape-counting mini game over seven rounds. On level 0 the player picks how many sides or
 * angles a shape has by choosing a count of buttons; on level 1 the player picks which of three
 * shapes matches a fixed row of lit buttons. Start loads prefabs from the asset bundle and draws
 * every round's shapes and side-or-angle mode up front, and BuildSectionUI builds one round from
 * those arrays, indexed by m_currentTest. Mouse or tablet events go through MouseActions into a
 * chain of iTween callbacks, coroutines and Invoke calls that name methods by string: chosen
 * buttons fly onto the shape's dots, are checked against the dot counts, and then either fill the
 * shape or flicker and fall. Finish reports the result to the base SectionManager, and NewTest
 * clears the round and rebuilds it, with m_duringAnimation locking input in between.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Members with the p_ prefix (asset bundle, player, blocked flag, status bar, redo, confirm and
/// beacon) are inherited from SectionManager. The scene must contain a sprite object named
/// Background, which ChangeBackGround reskins.
/// </summary>
public class SAPPickGeometricShapes2DManager : SectionManager
{
	//按键对象
	private GameObject m_buttonName;
	//当前点击对距离大于0小于10的目标物体
	private GameObject m_CurrentClickTarget;
	//按键对象的数字
	private int m_buttonNumber;
	//当前点击对距离大于0小于10的目标物体的数字
	private int m_CurrentClickTargetNumber;
	//当前按键对象
	private GameObject m_IsClickButton;
	//刷新标记
	private bool m_IsRefurbish = false;
	//选择目标物体的边数和角度加的偏移index
	private int m_IndexOffset = 3;
	//总结果
	private int m_maxResult = 10;
	//总测试数
	private int m_maxTest = 7;
	//关卡
	private int m_currentLevel;
	//测试数
	private int m_currentTest;
	//是否正确的标记
	private bool m_currentTestIsCorrect = false;
	//正确目标颜色
	private Color32 m_TargetChangeColor = new Color32(137, 62, 27, 255);
	//错误目标颜色
	private Color32 m_TargetErrorColor = new Color32(255, 90, 90, 255);
	//播放动画的时候会置true，阻止玩家操作游戏
	private bool m_duringAnimation = false;
	//生成选择目标的数组index做检测，防止数据重复
	private int TempTargetNum = 0;
	//用于创建出目标物的数组index做检测，防止数据重复
	private int m_TempTargetIndex = 0;
	//和前后两个index做检测，防止index的数据重复(选择的问题图由前一个生产)
	private int m_TempCurrentIndex = 0;
	//创建出来的目标物index决定正方体和斜方柱的生产准备
	private int m_FinalTarget = 0;
	//用于存放创建中要选择的目标物体列表list的index
	private List<int>[] m_TargetIndex;
	//根据m_TargetIndex->m_TargetIndex[x]当前目标物索引决定
	private int[] m_CurrentIndex;
	//当前状态类型决定,0是side侧边目标文件夹，1是angle角度目标文件夹
	private int[] m_CurrentType;
	//角度预制体
	private GameObject m_ELASAnglePackagePrefab;
	//目标物预制体
	private GameObject m_ELASTargetObjectPackagePrefab;
	//数字背景板预制体
	private GameObject m_ELASNumberPanelPrefab;
	//取消按钮预制体
	private GameObject m_ELASCancelButtonPrefab;
	//选择目标按钮预制体
	private GameObject m_ELASAngleButtonPrefab;
	/// <summary>
	/// Select-button prefab for rounds whose mode is 0 (sides). Mode 1 uses m_ELASAngleButtonPrefab
	/// instead.
	/// </summary>
	private GameObject m_ELASSideButtonPrefab;
	/// <summary>
	/// Prefab for the three clickable shape buttons of level 1. Each one needs Target, Rim and Idle
	/// children, because the handlers find them by name.
	/// </summary>
	private GameObject m_ELASTargetButtonPrefab;
	/// <summary>
	/// Backing panel placed at m_PanelGoalDot behind the select row. It is faded out when an answer
	/// is committed.
	/// </summary>
	private GameObject m_ELASelectTargetPanelPrefab;
	/// <summary>
	/// Floor sprite created once. Its y is the reference for the player's spawn height and for how
	/// far failed pieces fall in ErrorDropOut.
	/// </summary>
	private GameObject m_ELASGroundPrefab;
	/// <summary>
	/// Holder instantiated once at the origin. Its named children are the goal dots looked up in
	/// InitPritAndAllDot, and ClearALLTarget does not destroy it.
	/// </summary>
	private GameObject m_ELASFunctionGotPrefab;

	//创建出来要进行操作的目标物体
	private GameObject m_ELASTargetObject;
	//创建出来的目标按钮物
	private GameObject m_ELASTargetButton;
	//创建出来的选择按钮物体
	private GameObject m_SelectTarget;
	//创建出来的斜方柱角度目标物
	private GameObject m_AngleTarget;
	//创建出来的取消按钮
	private GameObject m_ELASCancelButton;
	//创建出来的底边物体
	private GameObject m_ELASGround;
	//创建出来的数字背景板
	private GameObject m_ELASNumberPanel;
	//创建出来的数字背景板上的文字
	private GameObject m_ELASNumberPanelText;
	//创建出来的选择目标背景板
	private GameObject m_ELASelectTargetPanel;
	//创建出来的成绩
	private GameObject m_ELASFunctionGot;

	//选择目标按钮的集合物体
	private GameObject m_SelectTargetGroup;
	//目标按钮的集合物体
	private GameObject m_TargetButtonGroup;
	//场景中分布的位置点
	private GameObject m_TargetGoalDot;
	/// <summary>
	/// These goal dots are children of m_ELASFunctionGot and are repositioned every round. Because
	/// that holder sits at the origin, their local and world positions are the same, so the code
	/// can mix position and localPosition freely.
	/// </summary>
	private GameObject m_SelectTargetGoalDot;
	private GameObject m_NumberButtonGoalDot;
	private GameObject m_TargetButtonGoalDot;
	private GameObject m_PanelGoalDot;
	private GameObject m_NumberPanelGoalDot;
	/// <summary>
	/// ErrorDropOut moves this dot to where a failure happened, so FailedEffect can put the beacon
	/// there.
	/// </summary>
	private GameObject m_ErrorGoalDot;
	//背景预制体
	private GameObject m_BackGroundPrefab;
	//场景中的背景
	private GameObject m_BackGround;
	//背景的顶部遮挡
	private GameObject m_BackGroundTop;

	//设置边正方体样式图的单位身位距离图像的差值
	private float[] m_SideLong = new float[] { 3.83f, 3.31f, 2.34f, 2.1f, 1.79f, 1.66f, 1.5f, 1.42f };
	//创建出来的选择目标的按钮Ist
	private List<GameObject> m_SelectTargetIst = new List<GameObject>();
	//创建出来的按钮目标按钮
	private List<GameObject> m_TargetButtonIst = new List<GameObject>();
	//创建出来的目标物上所有的Target点
	private List<GameObject> m_AllTargetDotIst = new List<GameObject>();
	//创建出来的目标物上所有的Clost点
	private List<GameObject> m_AllCloseDotIst = new List<GameObject>();
	//创建出来的正确目标物数量
	private List<GameObject> m_RightTargetIst = new List<GameObject>();
	//创建出来的错误目标物数量
	private List<GameObject> m_ErrorTargetIst = new List<GameObject>();
	//存放角度预制体的Ist
	private List<GameObject> m_ELASAngleIst = new List<GameObject>();
	//存放目标物预制体的Ist
	private List<GameObject> m_ELASTargetObjectIst = new List<GameObject>();



	/// <summary>
	/// CentreArrangeTarget移动目标物类型的枚举定义
	/// </summary>
	private enum ArrangeType
	{
		/// <summary>
		/// ArrangeTarget handles only the two OneRow values and CentreArrangeTarget only the two
		/// Centre values. Any other value matches no switch case and leaves positions unchanged.
		/// </summary>
		OneRowRandomNumHorizontal,//一行任意数目横向移动
		OneRowRandomNumVertical,//一行任意数目纵向移动
		CentreArrangeHorizontal,//中心分布横向移动
		CentreArrangeVertical,//中心分布纵向移动
		MoreRowFixedNumHorizontal,//多行固定数目横向移动
		MoreRowFixedNumVertical//多行固定数目竖向移动
	}

	#region Monobehaviours


	/// <summary>
	/// The call order here matters, because each step reads fields that an earlier step assigns.
	/// </summary>
	private void Start()
	{
		base.BuildCommonUI();
		m_currentTest = 0;
		// Must run before InitAllfont and InitBackGround, since both read the prefab fields
		// assigned here.
		LoadAssetBundle();
		InitAllfont();
		InitBackGround();
		// Draws indices over m_ELASTargetObjectIst.Count, so it must come after InitBackGround has
		// filled that list.
		InitGameVariables();
		// Needs the ground from InitBackGround (for the player's height) and the per-round arrays
		// from InitGameVariables.
		BuildSectionUI();
	}


	/// <summary>
	/// While a select button is hovered or chosen (m_IsRefurbish), the number panel is re-placed
	/// every frame so it keeps following its button.
	/// </summary>
	private void Update()
	{
		if (m_IsRefurbish && !p_blocked)
		{
			RefurbishNumPanel(m_buttonNumber);
		}
	}
	#endregion

	//数字板跟随按钮，显示当前选择的数目
	private void RefurbishNumPanel(int Int)
	{
		// Int is a select button's name, so button Int sits at list index Int - 1; 0 means the
		// cancel button. Example: Int 4 puts the panel 0.5 above m_SelectTargetIst[3] and shows
		// "4".
		if (Int > 0)
		{
			m_ELASNumberPanel.transform.position = new Vector3(
			m_SelectTargetIst[Int - 1].transform.position.x,
			m_SelectTargetIst[Int - 1].transform.position.y + 0.5f,
			0);
			m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
		}
		else
		{
			m_ELASNumberPanel.transform.position = new Vector3(
				m_ELASCancelButton.transform.position.x,
				m_ELASCancelButton.transform.position.y + 0.5f,
				0);
			m_ELASNumberPanelText.GetComponent<TextMesh>().text = Int.ToString();
		}
	}

	/// <summary>
	/// Loads the asset bundle.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		// Each name must exist in the bundle. LoadAsset returns null for a missing name, which
		// would leave the field null for the later Instantiate calls.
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
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BG_Huang");
	}

	private void InitAllfont()
	{
		// Changes the prefab asset itself, so every number panel instantiated afterwards already
		// carries this font and its material.
		m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	private void ChangeBackGround(GameObject BG)
	{
		// BGMaxY is the world y used as the top edge. InitBackGround uses the same 6 as the bottom
		// edge (-6) for the floor.
		float BGMaxY = 6;
		// Only the sprite and sorting order of the existing scene object change; the object itself
		// is reused.
		m_BackGround = GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite = BG.GetComponent<SpriteRenderer>().sprite;
		//修正游戏内传送的背景板的排序遮挡层级
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder = 0;
		//修正所有背景图需要重新修正顶部遮挡，并且摆放层级为90
		if (BG.transform.Find("Top") != null)
		{
			// The top strip is drawn at sorting order 90, above the game pieces; the player, for
			// comparison, is set to 20 in BuildSectionUI.
			m_BackGroundTop = new GameObject("BackgroundTop");
			//不是所有的背景都会有顶部遮挡子图，有的话就生成并且寻找真正的背景图做为父物体
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			// The strip is parented to the background and given local y = 6 minus its half-height,
			// so its upper edge meets y 6. Example: a strip 2 units tall gets local y 5.
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite = BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			//修正顶部遮罩的层级为90
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder = 90;
			//将顶部遮挡层级当作真正背景的子物体
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			//设置顶部遮挡的位置，棉鞋半屏的上边缘进行修正，位置在上半屏就自适应了
			m_BackGroundTop.transform.localPosition = new Vector3(0, BGMaxY - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0);
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}

	private void InitBackGround()
	{
		// Same edge constant as in ChangeBackGround, mirrored here for the bottom of the view.
		float BGMaxY = 6;
		ChangeBackGround(m_BackGroundPrefab);

		// These lists hold the package prefabs' own child objects, and later code instantiates
		// from them. Their child order defines the indices that InitGameVariables draws and that
		// InitAngle uses.
		for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++)
		{
			//将角度预制体加入list集合
			m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
		}
		// Index i in this list is the shape id stored in m_TargetIndex. In level 1, the button for
		// shape i is named i + 3.
		for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++)
		{
			//将目标物预制体加入list集合
			m_ELASTargetObjectIst.Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).gameObject);
		}

		//生成不会移动的底边
		m_ELASGround = Instantiate(m_ELASGroundPrefab);
		m_ELASGround.name = "Ground";
		// Aligns the floor's bottom edge with y -6. Example: a floor 1 unit tall is centred at y
		// -5.5.
		m_ELASGround.transform.position = new Vector3(0, -BGMaxY + m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0);
		//生成完成时的效果
		m_ELASFunctionGot = Instantiate(m_ELASFunctionGotPrefab);
		m_ELASFunctionGot.name = "ELASFunctionGot";
		// Kept at the origin so the goal dots under it share world and local coordinates.
		m_ELASFunctionGot.transform.position = Vector3.zero;
	}

	/// <summary>
	/// Inits the game variables.
	/// </summary>
	protected override void InitGameVariables()
	{
		//获取当前环节id
		m_currentLevel = GameController.Instance.currentLevel;
		// All seven rounds are drawn here, in one pass. Redoing or failing a round therefore
		// rebuilds the same shapes and mode.
		m_TargetIndex = new List<int>[m_maxTest];
		m_CurrentIndex = new int[m_maxTest];
		m_CurrentType = new int[m_maxTest];
		bool IsRepetition = false;
		bool IsIdentical = false;
		// Besides the shape ids, each round gets m_CurrentType. The integer Random.Range excludes
		// its upper bound, so the mode is 0 (sides) or 1 (angles).
		for (int j = 0; j < m_maxTest; j++)
		{
			// Level 0 draws one shape per round and level 1 draws three. For any other level,
			// TempTargetNum keeps its earlier value (0 before the first round), so the round's
			// list stays empty.
			if (m_currentLevel == 0)
			{
				TempTargetNum = 1;
			}
			else if (m_currentLevel == 1)
			{
				TempTargetNum = 3;
			}
			//每次循环都创建出列表，用来处理目标物的数量
			m_TargetIndex[j] = new List<int>();
			// Redraws until TempTargetNum distinct indices are held, so the package needs at least
			// that many children for this loop to end. Example with 5 shapes and draws 2, 2, 4, 0:
			// the list becomes [2, 4, 0].
			while (m_TargetIndex[j].Count < TempTargetNum)
			{
				//随机抽取目标物的index
				m_TempTargetIndex = Random.Range(0, m_ELASTargetObjectIst.Count);
				//如果任意选取目标物体的列表的数目是0的话
				if (m_TargetIndex[j].Count == 0)
				{
					//将随机生成的目标物index添加到选择目标物体的列表中
					m_TargetIndex[j].Add(m_TempTargetIndex);
				}
				else
				{
					//否则将与目标物的列表做检测，确保每个保存进目标物列表的index是不同的
					IsRepetition = false;
					for (int n = 0; n < m_TargetIndex[j].Count; n++)
					{
						//任意生成的index和目标物列表内的index如果一样则进行跳出循环
						if (m_TempTargetIndex == m_TargetIndex[j][n])
						{
							IsRepetition = true;
							break;
						}
					}
					//如果已经跳出循环index不会相同，则可以添加到目标物列表中
					if (!IsRepetition)
					{
						m_TargetIndex[j].Add(m_TempTargetIndex);
					}
				}
			}

			// Only level 1 has more than one candidate. Level 0 leaves m_CurrentIndex[j] at its
			// default 0, which is the single entry.
			if (m_TargetIndex[j].Count > 1)
			{
				//如果当前选择目标物体的列表的数目大于1,将它和上一个index做检查，确保选择目标列表的index和上一个index不同
				IsIdentical = true;
				while (IsIdentical)
				{
					// Picks which of the three shapes is the question, redrawing until its list
					// position differs from the previous round's; the first round accepts any. The
					// comparison is between list positions, not shape ids.
					m_TempCurrentIndex = Random.Range(0, m_TargetIndex[j].Count);
					//如果是第一个题目不存在重复问题
					if (j == 0)
					{
						m_CurrentIndex[j] = m_TempCurrentIndex;
						IsIdentical = false;
					}
					else
					{
						//如果和index和上一个一样则要重新生成index，否则将index保存进数组中
						if (m_CurrentIndex[j - 1] != m_TempCurrentIndex)
						{
							m_CurrentIndex[j] = m_TempCurrentIndex;
							IsIdentical = false;
						}
					}
				}
			}

			//随机获取当前状态类型
			m_CurrentType[j] = Random.Range(0, 2);
		}
	}

	//初始化中间对象的位置
	private void InitPritAndAllDot()
	{
		//初始化出来场上所有的点
		if (m_currentTest == 0)
		{
			// The lookups run only while m_currentTest is 0. Later rounds reuse the cached
			// references, since the holder outlives ClearALLTarget.
			m_TargetGoalDot = m_ELASFunctionGot.transform.Find("TargetGoalDot").gameObject;
			m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
			m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find("TargetButtonGoalDot").gameObject;
			m_PanelGoalDot = m_ELASFunctionGot.transform.Find("PanelGoalDot").gameObject;
			m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
			m_ErrorGoalDot = m_ELASFunctionGot.transform.Find("ErrorGoalDot").gameObject;
		}

		// The order of these assignments matters: the select dot copies the panel dot's y, and the
		// number-panel dot copies the select dot. The result is a select row starting at (-5, -3)
		// and the number panel at (-5, -2.7).
		m_TargetGoalDot.transform.localPosition = new Vector3(0, 2, 0);
		m_PanelGoalDot.transform.localPosition = new Vector3(0, -3, 0);
		m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5, m_PanelGoalDot.transform.position.y, 0);
		m_TargetButtonGoalDot.transform.localPosition = new Vector3(0, 2, 0);
		m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y + 0.3f, 0);
		m_ErrorGoalDot.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// 测试的动态生成小游戏构建
	/// </summary>
	protected override void BuildSectionUI()
	{
		// The player is hidden for the whole round and shown again by Finish. It is parked at x
		// -8, with its centre half its own height above the floor's centre.
		p_player.GetComponent<Rigidbody2D>().freezeRotation = true;
		p_player.gameObject.SetActive(false);
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		p_player.transform.position = new Vector3(
			-8, m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		//生成场景中分布的物体点
		InitPritAndAllDot();
		//生成一个总的目标物体的层级，包含选择目标和加减目标按钮的集合
		InitGroup();
		//生成选择目标的背景板
		InitSelectTargetPanel();
		//根据当前关卡的难度不同，创建不同的方式解决问题
		if (m_currentLevel == 0)
		{
			// Level 0 builds one shape from the round's single index, loads its dots for the
			// round's mode, and then makes ten clickable numbered select buttons plus a cancel
			// button. Level 1 instead builds three shape buttons and a display-only select row.
			// That row's length is the question shape's index plus m_IndexOffset; for example,
			// index 2 gives 5 buttons.
			InitTarget(m_TargetIndex[m_currentTest][0]);
			ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);
			//生成可点击的选择目标按钮
			InitSelectTarget(10, m_SelectTargetGoalDot, true);
			//初始化数字板上需要显示的文字
			InitNumberPanel();
			// The number panel exists only in level 0. It stays hidden until a select button is
			// hovered or tapped.
			m_ELASNumberPanel.SetActive(false);
		}
		else if (m_currentLevel == 1)
		{
			//生成三个按钮
			InitTargetButton();
			//随机生成数目的选择目标按钮
			InitSelectTarget(m_TargetIndex[m_currentTest][m_CurrentIndex[m_currentTest]] + m_IndexOffset, m_SelectTargetGoalDot, false);
		}

	}
	//生成一个总的目标物体的层级，包含选择目标和加减目标按钮的集合
	private void InitGroup()
	{
		// The names SelectButtonGroup and TargetButtonGroup are what the mouse handlers compare
		// parent names against to tell button kinds apart. Both roots sit at the origin, so
		// children can be given world positions as local positions.
		m_SelectTargetGroup = new GameObject("SelectButtonGroup");
		m_SelectTargetGroup.transform.position = Vector3.zero;
		m_TargetButtonGroup = new GameObject("TargetButtonGroup");
		m_TargetButtonGroup.transform.position = Vector3.zero;
	}

	//根据预制体生成目标物
	private void InitTarget(int Index)
	{
		// The name CurrentTarget is looked up again as Target/CurrentTarget when a level 1 shape
		// button is chosen.
		m_ELASTargetObject = Instantiate(m_ELASTargetObjectIst[Index]);
		m_ELASTargetObject.name = "CurrentTarget";
		m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;
	}

	//菜单对目标物生产的过程中上面的0点进行遍历
	private void ErgodicTargetDot(GameObject InitTarget, int StateType)
	{
		//每次生成的时候要清楚对比列表，防止冗余
		m_AllTargetDotIst.Clear();
		m_AllCloseDotIst.Clear();
		// Mode 0 reads the SideDot children and mode 1 the AngleDot children; any other value
		// leaves both lists empty. The i-th TargetDot and i-th CloseDot are paired with the i-th
		// correct button, so child order in the shape prefab decides where each button lands.
		if (StateType == 0)
		{
			for (int i = 0; i < InitTarget.transform.Find("SideDot/TargetDot").childCount; i++)
			{
				//将当前目标物体的边的重新对比Target顶点加入存放Target顶点的列表中
				m_AllTargetDotIst.Add(InitTarget.transform.Find("SideDot/TargetDot").GetChild(i).gameObject);
			}
			for (int i = 0; i < InitTarget.transform.Find("SideDot/CloseDot").childCount; i++)
			{
				//将当前目标物体的边的重新对比Closet顶点加入存放Closet顶点的列表中
				m_AllCloseDotIst.Add(InitTarget.transform.Find("SideDot/CloseDot").GetChild(i).gameObject);
			}
		}
		else if (StateType == 1)
		{
			for (int i = 0; i < InitTarget.transform.Find("AngleDot/TargetDot").childCount; i++)
			{
				//将当前目标物体的角度的重新对比Target顶点加入存放Target顶点的列表中
				m_AllTargetDotIst.Add(InitTarget.transform.Find("AngleDot/TargetDot").GetChild(i).gameObject);
			}
			for (int i = 0; i < InitTarget.transform.Find("AngleDot/CloseDot").childCount; i++)
			{
				//将当前目标物体的角度的重新对比Closet顶点加入存放Closet顶点的列表中
				m_AllCloseDotIst.Add(InitTarget.transform.Find("AngleDot/CloseDot").GetChild(i).gameObject);
			}
		}
	}

	#region 预制体的生成封装方法
	//生成选择目标的背景板
	private void InitSelectTargetPanel()
	{
		m_ELASelectTargetPanel = Instantiate(m_ELASelectTargetPanelPrefab);
		m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
		// Uses the panel dot, which InitPritAndAllDot has just set to (0, -3).
		m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
	}
	//生成选择目标集合的方法
	private void InitSelectTarget(int TargetNum, GameObject Pos, bool IsSelect)
	{
		//生成选择目标的取消按钮
		m_ELASCancelButton = Instantiate(m_ELASCancelButtonPrefab);
		// Named 0 so that int.Parse in the mouse handlers reads a click on it as a choice of zero.
		// When IsSelect is false (level 1), this button is hidden, and the numbered buttons get no
		// OnMouseAction; they start with Enter shown and Idle hidden, so the row only displays the
		// count.
		m_ELASCancelButton.name = 0.ToString();
		// Parenting to the select group lets the mouse handlers recognise the button. It also lets
		// ErrorDropOut drop the whole row by moving the group.
		m_ELASCancelButton.transform.parent = m_SelectTargetGroup.transform;
		// Each numbered button is first placed at Pos.x + 1, and ArrangeTarget then steps each one
		// 1 unit right of the one before. With Pos at (-5, -3) and ten buttons, the cancel button
		// sits at x -5 and buttons 1 to 10 at x -4 to 5.
		m_ELASCancelButton.transform.localPosition = Pos.transform.position;
		//对取消按钮进行移动响应
		m_ELASCancelButton.AddComponent<OnMouseAction>();
		//用于当加减按钮生成之后根据间距X移动按钮
		float ObjdistanceX = 0;
		//以选择目标按钮为中心点，生成选择目标按钮集合
		for (int i = 0; i < TargetNum; i++)
		{
			//如果当前是侧边状态选择侧边选择按钮
			if (m_CurrentType[m_currentTest] == 0)
			{
				// Buttons are named 1..TargetNum, and that name is the count a click selects. Both
				// button prefabs need Enter, Idle and Target children, because InitAngle and the
				// handlers find them by name.
				m_SelectTarget = Instantiate(m_ELASSideButtonPrefab);
			}
			//如果当前是角度状态选择角度选择按钮
			else if (m_CurrentType[m_currentTest] == 1)
			{
				// After arranging, angle-mode buttons are all raised by the half-height of the
				// last created button's Idle sprite, so the whole row rises by one shared amount.
				m_SelectTarget = Instantiate(m_ELASAngleButtonPrefab);
			}
			//设置名字为预制体的数字> eg:3
			m_SelectTarget.name = (i + 1).ToString();
			//将生成的按钮放在按钮集合的游戏物体下面
			m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
			//设置生成的按钮位置替换
			m_SelectTarget.transform.localPosition = new Vector3(Pos.transform.position.x + 1, Pos.transform.position.y, Pos.transform.position.z);
			//IsSelect这个布尔是判断是否需要读取选择按钮，第一个关卡随机选择按钮数目，第二个关卡是选择随机目标物体
			if (IsSelect)
			{
				//对生成的选择按钮进行点击添加脚本，让外部实现点击监听
				m_SelectTarget.AddComponent<OnMouseAction>();
			}
			else
			{
				//如果不是第一关，隐藏掉边缘的取消按钮
				m_ELASCancelButton.SetActive(false);
				//选择目标的按钮默认显示绿色按钮
				m_SelectTarget.transform.Find("Enter").gameObject.SetActive(true);
				//选择目标的按钮默认不显示黄色按钮
				m_SelectTarget.transform.Find("Idle").gameObject.SetActive(false);
			}
			//将生成的选择按钮保存在选择目标按钮的列表集合中
			m_SelectTargetIst.Add(m_SelectTarget);
		}
		//以一行随机目标物数目的横向方式摆放选择按钮
		ArrangeTarget(m_SelectTargetIst, 1f, 0f, ArrangeType.OneRowRandomNumHorizontal);
		//如果当前是角度状态由于与生产目标物的斜方柱的点不同，所有再摆放完之后重新调整高度
		if (m_CurrentType[m_currentTest] == 1)
		{
			//获取按钮中的图例y轴的长度
			float ObjdistanceY = m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
			//用于重新调整所有选择按钮
			for (int i = 0; i < m_SelectTargetIst.Count; i++)
			{
				//为了将51-位置的角度统一成对应目标物体向下，统一为地气y值的1.21替换为按钮图例的y轴中心长度
				m_SelectTargetIst[i].transform.position = new Vector3(m_SelectTargetIst[i].transform.position.x, m_SelectTargetIst[i].transform.position.y + ObjdistanceY, 0);
			}
		}
	}
	//生成斜方柱的角度目标
	private void InitAngle(int Index, int Num, List<GameObject> Parent)
	{
		// Index is m_FinalTarget (target-dot count minus 3), so angle prefab k belongs to shapes
		// with k + 3 dots. Num must not exceed Parent.Count. Each instance is named AngleTarget
		// and sits under the button's Target child, where ErrorFlicker finds it as
		// Target/AngleTarget.
		for (int i = 0; i < Num; i++)
		{
			m_AngleTarget = Instantiate(m_ELASAngleIst[Index]);
			m_AngleTarget.name = "AngleTarget";
			m_AngleTarget.transform.parent = Parent[i].transform.Find("Target").transform;
			m_AngleTarget.transform.localPosition = Vector3.zero;
		}
	}
	//生成按钮集合的方法
	private void InitTargetButton()
	{
		for (int i = 0; i < 3; i++)
		{
			// All three buttons start at the button dot (x 0). CentreArrangeTarget with spacing 5
			// then keeps the middle one and moves the outer ones to x -5 and x 5.
			m_ELASTargetButton = Instantiate(m_ELASTargetButtonPrefab);

			//当读取按钮当前目标的时候将随机的目标Index传入
			InitTarget(m_TargetIndex[m_currentTest][i]);
			//当读取预制体的图案在吧创建的主角存放为按钮图案的子物体，作为现象
			m_ELASTargetObject.transform.parent = m_ELASTargetButton.transform.Find("Target");
			m_ELASTargetObject.transform.localPosition = Vector3.zero;
			//重新修正按钮名字，让点击效果可以读取当前对象随机的index + 偏移量3，作为和选择目标按钮同步的index存在
			m_ELASTargetButton.name = (m_TargetIndex[m_currentTest][i] + 3).ToString();
			m_ELASTargetButton.transform.parent = m_TargetButtonGroup.transform;
			//设置按钮的位置为选择位置
			m_ELASTargetButton.transform.localPosition = m_TargetButtonGoalDot.transform.position;
			//添加点击脚本进行监听，将事件委托给外部处理
			m_ELASTargetButton.AddComponent<OnMouseAction>();
			//将按钮加入到目标的按钮列表集合
			m_TargetButtonIst.Add(m_ELASTargetButton);
		}
		//以中心分布的方式摆放三个按钮
		CentreArrangeTarget(m_TargetButtonIst, 5, false, ArrangeType.CentreArrangeHorizontal);
	}
	//初始化数字背景板的方法
	private void InitNumberPanel()
	{
		m_ELASNumberPanel = Instantiate(m_ELASNumberPanelPrefab);
		m_ELASNumberPanel.transform.position = m_NumberPanelGoalDot.transform.position;
		// The text child is cached so RefurbishNumPanel can rewrite it every frame.
		m_ELASNumberPanelText = m_ELASNumberPanel.transform.Find("Text").gameObject;
	}
	#endregion

	/// <summary>
	/// 摆放目标物体的方法
	/// </summary>
	/// <param name="Ist">要操作的按钮或者选择目标的Ist集合</param>
	/// <param name="ObjdistanceX">物体之间的X轴距离</param>
	/// <param name="ObjdistanceY">物体之间的Y轴距离</param>
	/// <param name="arrangeType">Arrange类型.</param>
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType)
	{
		//确保传入的列表集合长度大于0防止一个物体的方式
		if (Ist.Count > 0)
		{
			// Each item after the first is placed one step from the previous item's current world
			// position; the first item is the anchor and keeps its place. Example with step 1
			// starting at x -4: -4, -3, -2.
			switch (arrangeType)
			{
				case ArrangeType.OneRowRandomNumHorizontal:
					for (int i = 1; i < Ist.Count; i++)
					{
						//第一个物体不增加，例如两个目标（0，2）第二个目标物体（位置+（1.5，0，0）=）相对于第一个物体 (0-0),(2-0.5)
						Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceX * new Vector3(1, 0, 0);
					}
					break;
				case ArrangeType.OneRowRandomNumVertical:
					for (int i = 1; i < Ist.Count; i++)
					{
						//第一个物体不增加，例如两个目标（0，1）第二个目标物体（位置+（1.5，0，0）=）相对于第一个物体	（0，0）,（1.5-1，0）
						Ist[i].transform.position = Ist[i - 1].transform.position + ObjdistanceY * new Vector3(0, 1, 0);
					}
					break;
			}
		}
		else
		{
			// An empty list only logs an error and moves nothing.
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	/// <summary>
	/// 以中心分布摆放目标物体的方法（目标调用，通过判断skip决定不同关卡的摆放数目个数）
	/// </summary>
	/// <param name="Ist">要操作的按钮或者选择目标的Ist集合</param>
	/// <param name="Objdistance">物体之间的XY轴距离</param>
	/// <param name="IsTween">是否采用iTween或是采用SetActive布尔类型.</param>
	/// <param name="arrangeType">Arrange类型.</param>
	private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType)
	{
		//确保传入的列表集合长度大于0防止一个物体的方式
		if (Ist.Count > 0)
		{
			switch (arrangeType)
			{
				// Spreads the items symmetrically about their current x, and a single item returns
				// at once. For an even count, the two middle items shift by half a step and each
				// further item by one more step: count 4 with spacing 2 gives offsets -3, -1, +1,
				// +3 for indices 0 to 3. For an odd count, the middle item stays and the others
				// shift by whole steps: count 3 with spacing 5 gives -5, 0, +5.
				case ArrangeType.CentreArrangeHorizontal:
					//如果当前测试按钮的长度大于1，继续进行下面的处理
					if (Ist.Count == 1)
					{
						return;
					}

					//确保中心位置左右对称
					if (Ist.Count % 2 == 0)
					{
						//渐变增加偏移量
						float ObjectOffsiteNum = Objdistance / 2;
						//以X的-坐标开始处理
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							//第一个物体要移动，并且让随后的物体总偏移量增加一个物体的仿佛亮  Distance + (（Distance/2）引起整数物体中心点）
							if (i == Ist.Count / 2 - 1)
							{
								if (IsTween)
								{
									// Tweened moves change only x, linearly over one second.
									// Non-tweened moves write localPosition from the item's world
									// position, which matches while the parent sits at the origin.
									iTween.MoveTo(Ist[Ist.Count / 2 - 1],
								iTween.Hash("x", Ist[Ist.Count / 2 - 1].transform.position.x - ObjectOffsiteNum,
								"time", 1,
								"easeType", iTween.EaseType.linear));
								}
								else
								{
									Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(Ist[Ist.Count / 2 - 1].transform.position.x - ObjectOffsiteNum,
									Ist[Ist.Count / 2 - 1].transform.position.y, Ist[Ist.Count / 2 - 1].transform.position.z);
								}
								//执行完毕增加距离
								ObjectOffsiteNum = ObjectOffsiteNum + Objdistance;
							}
							else
							{

								if (IsTween)
								{
									iTween.MoveTo(Ist[i],
									iTween.Hash("x", Ist[i].transform.position.x - ObjectOffsiteNum,
									"easeType", iTween.EaseType.linear,
									"time", 1));
								}
								else
								{
									//否则每个都增加自己的偏移量 Distance + (（Distance/2）引起整数物体中心点）Distance
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - ObjectOffsiteNum,
									Ist[i].transform.position.y, Ist[i].transform.position.z);
								}
								ObjectOffsiteNum = ObjectOffsiteNum + Objdistance;
							}
						}

						//渐变增加偏移量
						float ObjectOffsiteNumMax = Objdistance / 2;
						//以X的+坐标开始处理
						for (int i = Ist.Count / 2; i < Ist.Count; i++)
						{
							//第一个物体要移动，并且让随后的物体总偏移量增加一个物体的仿佛亮  Distance + (（Distance/2）引起整数物体中心点）
							if (i == Ist.Count / 2)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2],
									iTween.Hash("x", Ist[Ist.Count / 2].transform.position.x + ObjectOffsiteNumMax,
									"easeType", iTween.EaseType.linear, "time", 1));
								}
								else
								{
									Ist[Ist.Count / 2].transform.localPosition = new Vector3(Ist[Ist.Count / 2].transform.position.x + ObjectOffsiteNumMax,
										Ist[Ist.Count / 2].transform.position.y, Ist[Ist.Count / 2].transform.position.z);
								}
								//执行完毕增加距离
								ObjectOffsiteNumMax = ObjectOffsiteNumMax + Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i],
									iTween.Hash("x", Ist[i].transform.position.x + ObjectOffsiteNumMax,
									"easeType", iTween.EaseType.linear, "time", 1));
								}
								else
								{
									//否则每个都增加自己的偏移量 Distance + (（Distance/2）引起整数物体中心点）Distance
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + ObjectOffsiteNumMax,
											Ist[i].transform.position.y, Ist[i].transform.position.z);
								}
								ObjectOffsiteNumMax = ObjectOffsiteNumMax + Objdistance;
							}
						}
					}
					else
					{
						//渐变增加偏移量(如果是奇数的话最中间的就不会是有效距离Objdistance)
						float ObjectOffsiteNum = Objdistance;
						//以X的-坐标开始处理
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if (IsTween)
							{
								// In this odd-count tweened branch, the target x is measured from
								// this component's own position rather than from the item's
								// current x as in the other branches.
								iTween.MoveTo(Ist[i],
							iTween.Hash("x", this.transform.position.x - ObjectOffsiteNum,
							"easeType", iTween.EaseType.linear, "time", 1));
							}
							else
							{
								//否则每个都增加自己的偏移量 Distance + (（Distance/2）引起整数物体中心点）Distance
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x - ObjectOffsiteNum,
										Ist[i].transform.position.y, Ist[i].transform.position.z);
							}
							ObjectOffsiteNum = ObjectOffsiteNum + Objdistance;
						}

						//渐变增加偏移量(如果是奇数的话最中间的就不会是有效距离Objdistance)
						float ObjectOffsiteNumMax = Objdistance;
						//以X的+坐标开始处理
						for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i],
							iTween.Hash("x", this.transform.position.x + ObjectOffsiteNumMax,
							"easeType", iTween.EaseType.linear, "time", 1));
							}
							else
							{
								//否则每个都增加自己的偏移量 Distance + (（Distance/2）引起整数物体中心点）Distance
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x + ObjectOffsiteNumMax,
										Ist[i].transform.position.y, Ist[i].transform.position.z);
							}
							ObjectOffsiteNumMax = ObjectOffsiteNumMax + Objdistance;
						}
					}


					break;
				// The vertical type repeats the horizontal logic on y, with the same offsets.
				case ArrangeType.CentreArrangeVertical:
					//如果当前测试按钮的长度大于1，继续进行下面的处理
					if (Ist.Count == 1)
					{
						return;
					}
					//确保中心位置左右对称
					if (Ist.Count % 2 == 0)
					{
						//渐变增加偏移量
						float ObjectOffsiteNum = Objdistance / 2;
						//以Y的-坐标开始处理
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							//第一个物体要移动，并且让随后的物体总偏移量增加一个物体的仿佛亮  Distance + (（Distance/2）引起整数物体中心点）
							if (i == Ist.Count / 2 - 1)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2 - 1],
								iTween.Hash("y", Ist[Ist.Count / 2 - 1].transform.position.y - ObjectOffsiteNum,
								"time", 1,
								"easeType", iTween.EaseType.linear));
								}
								else
								{
									Ist[Ist.Count / 2 - 1].transform.localPosition = new Vector3(
									Ist[Ist.Count / 2 - 1].transform.position.x,
									Ist[Ist.Count / 2 - 1].transform.position.y - ObjectOffsiteNum, Ist[Ist.Count / 2 - 1].transform.position.z);
								}
								//执行完毕增加距离
								ObjectOffsiteNum = ObjectOffsiteNum + Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i],
								iTween.Hash("y", Ist[i].transform.position.y - ObjectOffsiteNum,
								"easeType", iTween.EaseType.linear,
								"time", 1));
								}
								else
								{
									//否则每个都增加自己的偏移量 Distance + (（Distance/2）引起整数物体中心点）Distance
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
								Ist[i].transform.position.y - ObjectOffsiteNum, Ist[i].transform.position.z);
								}
								ObjectOffsiteNum = ObjectOffsiteNum + Objdistance;
							}
						}

						//渐变增加偏移量
						float ObjectOffsiteNumMax = Objdistance / 2;
						//以Y的+坐标开始处理
						for (int i = Ist.Count / 2; i < Ist.Count; i++)
						{
							//第一个物体要移动，并且让随后的物体总偏移量增加一个物体的仿佛亮  Distance + (（Distance/2）引起整数物体中心点）
							if (i == Ist.Count / 2)
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[Ist.Count / 2],
									iTween.Hash("y", Ist[Ist.Count / 2].transform.position.y + ObjectOffsiteNumMax,
									"easeType", iTween.EaseType.linear, "time", 1));
								}
								else
								{
									Ist[Ist.Count / 2].transform.localPosition = new Vector3(
									Ist[Ist.Count / 2].transform.position.x, Ist[Ist.Count / 2].transform.position.y + ObjectOffsiteNumMax, Ist[Ist.Count / 2].transform.position.z);
								}
								//执行完毕增加距离
								ObjectOffsiteNumMax = ObjectOffsiteNumMax + Objdistance;
							}
							else
							{
								if (IsTween)
								{
									iTween.MoveTo(Ist[i],
								iTween.Hash("y", Ist[i].transform.position.y + ObjectOffsiteNumMax,
								"easeType", iTween.EaseType.linear, "time", 1));
								}
								else
								{
									//否则每个都增加自己的偏移量 Distance + (（Distance/2）引起整数物体中心点）Distance
									Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
								Ist[i].transform.position.y + ObjectOffsiteNumMax, Ist[i].transform.position.z);
								}
								ObjectOffsiteNumMax = ObjectOffsiteNumMax + Objdistance;
							}
						}
					}
					else
					{
						//渐变增加偏移量(如果是奇数的话最中间的就不会是有效距离Objdistance)
						float ObjectOffsiteNum = Objdistance;
						//以Y的-坐标开始处理
						for (int i = Ist.Count / 2 - 1; i >= 0; i--)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i],
							    iTween.Hash("y", this.transform.position.y - ObjectOffsiteNum,
							    "easeType", iTween.EaseType.linear, "time", 1));
							}
							else
							{
								//否则每个都增加自己的偏移量 Distance + (（Distance/2）引起整数物体中心点）Distance
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
								Ist[i].transform.position.y - ObjectOffsiteNum, Ist[i].transform.position.z);
							}
							ObjectOffsiteNum = ObjectOffsiteNum + Objdistance;
						}

						//渐变增加偏移量(如果是奇数的话最中间的就不会是有效距离Objdistance)
						float ObjectOffsiteNumMax = Objdistance;
						//以Y的+坐标开始处理
						for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++)
						{
							if (IsTween)
							{
								iTween.MoveTo(Ist[i],
							iTween.Hash("y", this.transform.position.y + ObjectOffsiteNumMax,
							"easeType", iTween.EaseType.linear, "time", 1));
							}
							else
							{
								//否则每个都增加自己的偏移量 Distance + (（Distance/2）引起整数物体中心点）Distance
								Ist[i].transform.localPosition = new Vector3(Ist[i].transform.position.x,
								Ist[i].transform.position.y + ObjectOffsiteNumMax, Ist[i].transform.position.z);
							}
							ObjectOffsiteNumMax = ObjectOffsiteNumMax + Objdistance;
						}
					}


					break;
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	/// <summary>
	/// Redoes the current test.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (!m_duringAnimation)
		{
			// Hides the confirm button, clears the result and rebuilds at the same m_currentTest,
			// so the same pre-drawn shape and mode come back.
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest();
		}
	}

	/// <summary>
	/// The iOS mouse event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		// In the tablet flow, a tap (enter) on a select button only previews its count and enables
		// the confirm button; a down on the confirm button commits it. For shape buttons, a down
		// followed by an up commits, while an exit in between cancels through m_IsClickButton.
		switch (eventString)
		{
			case "enter":
				//如果父物体名称是选择按钮
				if (m_buttonName.transform.parent.name == "SelectButtonGroup")
				{
					//按钮对应的名字就是选择按钮对应的数字
					m_buttonNumber = int.Parse(m_buttonName.name);
					//隐藏数字背景板
					m_IsRefurbish = false;
					// The previous preview is switched off first, so a new tap replaces the old
					// highlights instead of adding to them.
					m_ELASNumberPanel.SetActive(false);
					//进入生日按钮的显示key关闭
					m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
					//边缘取消按钮的显示key关闭
					m_ELASCancelButton.transform.Find("Enter").gameObject.SetActive(false);
					//所有选择目标的按钮的显示key关闭
					for (int i = 0; i < m_SelectTargetIst.Count; i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
					}


					//播放数字背景板
					m_IsRefurbish = true;
					m_ELASNumberPanel.SetActive(true);
					//进入生日按钮的显示key开启
					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
					//按钮显示出来后按钮一下亮所有的选择目标
					for (int i = 0; i < m_buttonNumber; i++)
					{
						// Lights buttons 1..n. Tapping button 3 lights list indices 0 to 2;
						// tapping the cancel button (0) lights none.
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					}
					ChangeiOSConfirmButton(true);
				}
				break;
			case "exit":
				// An exit from the confirm button is ignored. An exit from a shape button cancels
				// the press only if that button was the one pressed.
				if (sender != p_iOSConfirmButton)
				{
					if (m_buttonName.transform.parent.name == "TargetButtonGroup")
					{
						if (m_IsClickButton == m_buttonName)
						{
							m_IsClickButton = null;
							m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
						}
					}
				}
				break;
			case "down":
				// The committed answer is m_buttonNumber from the last tapped select button.
				if (sender == p_iOSConfirmButton)
				{
					//播放数字背景板
					RefurbishNumPanel(m_buttonNumber);
					m_ELASNumberPanel.SetActive(true);
					iTween.ColorTo(m_ELASNumberPanel, iTween.Hash("a", 0, "time", 0.5f));

					//边缘取消按钮的显示key关闭
					m_ELASCancelButton.SetActive(false);
					//当前选择几个选择目标的按钮显示出灰色，并且关闭上面绿色的显示key
					for (int i = 0; i < m_buttonNumber; i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
					}
					//正在播放动态的true
					m_duringAnimation = true;
					// Shrinks the buttons above the chosen count. A count of 0 skips the fly-in
					// and goes straight to the falling failure, since nothing is placed on the
					// shape; any other count starts the judging chain.
					HideUnnecessaryTarget();
					//如果按钮显示选择0那么调用Error方式的掉落方式
					if (m_buttonNumber == 0)
					{
						//背景面板淡出
						iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
						//调用Error掉落方式传入之前生成的方式
						ErrorDropOut(m_CurrentType[m_currentTest]);
					}
					else
					{
						//如果是其他按钮的显示选择摆放调整的方式
						HideSelectTargetPanelAndMoveTarget();
					}
					//关闭主程序的确定按钮调用方式
					ChangeiOSConfirmButton(false);
				}
				else
				{
					//如果是目标还按钮集合的父物体名称
					if (m_buttonName.transform.parent.name == "TargetButtonGroup")
					{
						//当前处理的按钮，并且启动黄色显示
						m_IsClickButton = m_buttonName;
						// Records which shape button was pressed, so the matching up can commit
						// it.
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					}
				}
				break;
			case "up":
				if (sender != p_iOSConfirmButton)
				{
					if (m_buttonName.transform.parent.name == "TargetButtonGroup")
					{
						if (m_IsClickButton != null)
						{
							// The up commits only if exit has not cleared m_IsClickButton. Input
							// is locked before HideBtn runs 0.3 s later.
							m_IsClickButton = null;
							//因为key属性的原因导致点击黄色按钮带点击效果，避免无法停止，在生产一遍
							m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
							//播放动态标记
							m_duringAnimation = true;
							//不是选择按钮的按钮的隐藏处理，第三个参数0.3f是ios上灵敏度有问题需要和原本的0.3f延长调用时间
							Invoke("HideBtn", 0.3f);
						}
					}
				}
				break;
		}
	}

	/// <summary>
	/// 主event响应方法
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		//如果动画正在播放处理的方法不响应鼠标事件
		if (m_duringAnimation)
		{
			// While an animation chain runs, every event is dropped, including redo.
			return;
		}
		//调用母类方法
		base.MouseActions(sender, eventString);
		//如果母类设置被阻挡也返回
		if (p_blocked)
		{
			return;
		}

		//重做当前题目
		if (sender == p_redo && eventString == "down" && ! m_duringAnimation)
		{
			RedoCurrentTest();
		}

		if (sender.transform.parent == p_statusBar.transform)
		{
			// Clicks on status bar buttons are left to the base class.
			return;
		}

		if (sender != p_iOSConfirmButton)
		{
			// The confirm button is not stored, so m_buttonName keeps the last chosen button for
			// when confirm is pressed.
			m_buttonName = sender;
		}

		// Tablets use the preview-and-confirm flow; other devices commit directly on a click.
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			switch (eventString)
			{
				// Hover previews the choice. A shape button shows its Rim; a select button sets
				// the count, starts the per-frame panel tracking in Update, and lights buttons
				// 1..n.
				case "enter":
					if (m_buttonName.transform.parent.name == "TargetButtonGroup")
					{
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					}
					if (m_buttonName.transform.parent.name == "SelectButtonGroup")
					{
						m_buttonNumber = int.Parse(m_buttonName.name);
						m_IsRefurbish = true;
						m_ELASNumberPanel.SetActive(true);
						m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
						for (int i = 0; i < m_buttonNumber; i++)
						{
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						}
					}
					break;
				// Undoes the hover preview: tracking stops, the panel hides, and every select
				// button's Enter sprite is switched off.
				case "exit":
					if (m_buttonName.transform.parent.name == "TargetButtonGroup")
					{
						m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
					}
					if (m_buttonName.transform.parent.name == "SelectButtonGroup")
					{
						m_buttonNumber = int.Parse(m_buttonName.name);
						m_IsRefurbish = false;
						m_ELASNumberPanel.SetActive(false);
						m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
						for (int i = 0; i < m_SelectTargetIst.Count; i++)
						{
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
						}
					}
					break;
				// A click on a shape button commits it after 0.3 s. A click on a select button
				// commits its count at once, with the same steps as the tablet confirm.
				case "down":
					if (m_buttonName.transform.parent.name == "TargetButtonGroup")
					{
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
						//播放动态标记
						m_duringAnimation = true;
						//不是选择按钮的按钮的隐藏处理
						Invoke("HideBtn", 0.3f);
					}
					if (m_buttonName.transform.parent.name == "SelectButtonGroup")
					{
						m_buttonNumber = int.Parse(m_buttonName.name);
						//播放数字背景板
						RefurbishNumPanel(m_buttonNumber);
						m_ELASNumberPanel.SetActive(true);
						// The panel is shown and faded to alpha 0 over half a second. Update keeps
						// moving it while m_IsRefurbish stays true.
						iTween.ColorTo(m_ELASNumberPanel, iTween.Hash("a", 0, "time", 0.5f));

						//边缘取消按钮的显示key关闭
						m_ELASCancelButton.SetActive(false);
						//当前选择几个选择目标的按钮显示出灰色，并且关闭上面绿色的显示key
						for (int i = 0; i < m_buttonNumber; i++)
						{
							m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
							m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
						}
						//正在播放动态的true
						m_duringAnimation = true;
						HideUnnecessaryTarget();
						// Choosing the cancel button (0) fades the panel and drops the shape
						// without any judging.
						if (m_buttonNumber == 0)
						{
							//背景面板淡出
							iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
							//调用Error掉落方式传入之前生成的方式
							ErrorDropOut(m_CurrentType[m_currentTest]);
						}
						else
						{
							HideSelectTargetPanelAndMoveTarget();
						}
					}
					break;
			}
		}
	}

	/// <summary>
	/// Hides the unnecessary target.
	/// </summary>
	private void HideUnnecessaryTarget()
	{
		// Starts at index m_buttonNumber, the first button numbered above the choice. Choosing 4
		// of 10 shrinks buttons 5 to 10 (indices 4 to 9) and then deactivates them through Hide.
		for (int i = m_buttonNumber; i < m_SelectTargetIst.Count; i++)
		{
			iTween.ScaleTo(m_SelectTargetIst[i],
				iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack,
							"oncomplete", "Hide", "oncompleteparams", m_SelectTargetIst[i], "oncompletetarget", this.gameObject));
		}
	}
	/// <summary>
	/// 隐藏目标物体按钮下的num按钮
	/// </summary>
	private void HideBtn()
	{
		// Runs 0.3 s after a shape button is committed. Every other shape button shrinks away. The
		// chosen one loses its rim and slides to x 0 at speed 6 after a 1 s delay, then calls
		// MoveCurrentNumberButton; if it is already at x 0 (the middle button), it calls it
		// directly.
		for (int i = 0; i < m_TargetButtonIst.Count; i++)
		{
			// m_buttonName still holds the committed button, because input stays locked during the
			// delay.
			if (m_TargetButtonIst[i] != m_buttonName)
			{
				iTween.ScaleTo(m_TargetButtonIst[i],
				iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack,
							"oncomplete", "Hide", "oncompleteparams", m_TargetButtonIst[i], "oncompletetarget", this.gameObject));
			}
			else
			{
				//将当前点击对象赋值给当前点击目标的按钮
				m_CurrentClickTarget = m_TargetButtonIst[i];
				m_CurrentClickTargetNumber = int.Parse(m_CurrentClickTarget.name);
				//隐藏黄边
				m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);
				//当前按钮位置不为0的话那么移动为0
				if (m_CurrentClickTarget.transform.position.x != 0)
				{
					iTween.MoveTo(m_CurrentClickTarget,
							  iTween.Hash("x", 0, "speed", 6, "delay", 1, "easeType", iTween.EaseType.linear,
										  "oncomplete", "MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget,
										  "oncompletetarget", this.gameObject));
				}
				else
				{
					MoveCurrentNumberButton(m_CurrentClickTarget);
				}
			}
		}
	}

	/// <summary>
	/// 隐藏掉这个物体
	/// </summary>
	/// <param name="I">I the index.</param>
	private void Hide(GameObject I)
	{
		// Used as an iTween oncomplete target. iTween finds it by the string "Hide" on this
		// component's GameObject, so renaming it breaks those callbacks.
		I.SetActive(false);
	}
	/// <summary>
	/// 移动当前点击数目的按钮
	/// </summary>
	/// <param name="I">I the index.</param>
	private void MoveCurrentNumberButton(GameObject I)
	{
		//淡出黄色边框按钮
		iTween.ColorTo(I.transform.Find("Idle").gameObject,
							  iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", I.transform.Find("Idle").gameObject, "oncompletetarget", this.gameObject));
		// The Idle sprite fades out between 0.5 s and 1 s and is then hidden. Invoke calls the
		// next step by name at 1 s.
		Invoke("HideSelectTargetPanelAndMoveTarget", 1);
	}

	/// <summary>
	/// Hides the select target panel and move target.
	/// </summary>
	private void HideSelectTargetPanelAndMoveTarget()
	{
		//背景面板淡出
		iTween.ColorTo(m_ELASelectTargetPanel, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASelectTargetPanel, "oncompletetarget", this.gameObject));
		//如果该停播的环节是第二关的话
		if (m_currentLevel == 1)
		{
			//将第二个环节选中的目标角色重新传入第一个环节的方式
			m_ELASTargetObject = m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject;
			//如果是第二个环节，将生成的目标物体重新绑定到处理方式中
			ErgodicTargetDot(m_ELASTargetObject, m_CurrentType[m_currentTest]);
			//将按钮的显示数目替换为所有按钮（避免选择4，10必须点击10按钮）
			m_buttonNumber = m_SelectTargetIst.Count;
		}
		//将第一个行动替换为以总的选中目标点集合数目大的为真正显示的方式
		m_FinalTarget = m_AllTargetDotIst.Count - 3;
		//将选择目标按钮和目标的角度对比显示出来
		InitAngle(m_FinalTarget, m_buttonNumber, m_SelectTargetIst);
		//加载完所有方法之后将判定动作来处理 个数不同，位置不同，或个数和位置都对
		Distinguish_Right_Error_Dot();
		// By now the panel fade has started. In level 1, the chosen button's shape has become the
		// judged shape, and the count has been set to the full select row. m_FinalTarget
		// (target-dot count minus 3) indexes both m_ELASAngleIst and m_SideLong, so 5 dots gives 2
		// and a side stretch of 2.34, and the 8-entry table covers dot counts 3 to 10. Angles are
		// created for every chosen button before they are split into right and wrong.
		StartCoroutine(MoveToTargetRelativelyTargetDot());
	}

	/// <summary>
	/// 区分正确枚错误的方法
	/// </summary>
	private void Distinguish_Right_Error_Dot()
	{
		//如果选择的数目小于内部点的数目，说明至少是正确的，将正误个数记录下来
		if (m_buttonNumber <= m_AllTargetDotIst.Count)
		{
			// Buttons are taken in order. The first min(count, dots) go to m_RightTargetIst, and
			// any beyond the dot count go to m_ErrorTargetIst. With 7 dots, choosing 5 gives 5
			// right and none wrong (too few, caught in TargetJudge); choosing 9 gives 7 right,
			// with buttons 8 and 9 wrong.
			for (int i = 0; i < m_buttonNumber; i++)
			{
				m_RightTargetIst.Add(m_SelectTargetIst[i]);
			}
		}
		else //否则的话就记录下正确的数目，及错误的数目
		{
			//记录正确的数目
			for (int i = 0; i < m_AllTargetDotIst.Count; i++)
			{
				m_RightTargetIst.Add(m_SelectTargetIst[i]);
			}
			//记录错误的数目
			for (int i = m_AllTargetDotIst.Count; i < m_buttonNumber; i++)
			{
				m_ErrorTargetIst.Add(m_SelectTargetIst[i]);
			}
		}
	}
	/// <summary>
	/// 移动正确按钮到目标物上
	/// </summary>
	/// <returns>The to target relatively target dot.</returns>
	private IEnumerator MoveToTargetRelativelyTargetDot()
	{
		// The 1 s wait lets the 0.5 s panel fade and button shrink finish before the fly-in
		// starts.
		yield return new WaitForSeconds(1);
		MoveRightTargetList(m_RightTargetIst, m_AllTargetDotIst, m_CurrentType[m_currentTest]);
	}

	/// <summary>
	/// 移动正确按钮的位置到相对的目标物体点上
	/// </summary>
	/// <param name="Ist">Ist.</param>
	/// <param name="targetIst">Target ist.</param>
	/// <param name="StateType">State type.</param>
	private void MoveRightTargetList(List<GameObject> Ist, List<GameObject> targetIst, int StateType)
	{
		//isTween移动vector3数据，将按钮的position移动到 targetDot当前对应点上
		for (int i = 0; i < Ist.Count; i++)
		{
			//处理最后一个摆放要和方式的关联性,确保最后一个物体的时候可以和方式绑定显示对应land图像（侧边状态和角度状态）
			if (i == Ist.Count - 1)
			{
				// Button i flies to target dot i and takes that dot's rotation over 1 s, starting
				// after 0.5 + 0.1·i s (3 buttons: 0.5, 0.6, 0.7). The last button therefore
				// finishes last, and only its tween carries the callback, which is chosen by mode.
				if (StateType == 0)
				{
					iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetSide", "oncompletetarget", this.gameObject));
				}
				else if (StateType == 1)
				{
					iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.linear, "oncomplete", "ShowRelativelyTargetAngle", "oncompletetarget", this.gameObject));
				}
			}
			else
			{
				iTween.MoveTo(Ist[i], iTween.Hash("position", targetIst[i].transform.position, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.linear));
			}
			iTween.RotateTo(Ist[i], iTween.Hash("rotation", targetIst[i].transform.eulerAngles, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// 为每个对的目标物显示出平滑过渡的侧边状态，目标物集合是掌管动作的最后一个
	/// </summary>
	private void ShowRelativelyTargetSide()
	{
		for (int i = 0; i < m_RightTargetIst.Count; i++)
		{
			//等按钮移动完点集合开始上升
			if (i == m_RightTargetIst.Count - 1)
			{
				// In side mode, each right button's Enter sprite is stretched on y to the
				// m_SideLong value for this dot count, for example 3.83 for a 3-dot shape. All
				// stretches start together, and the last one's oncomplete continues the chain.
				iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject,
								  iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1, "delay", 0.5, "easetype", iTween.EaseType.linear,
											  "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
			}
			else
			{
				iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject,
						  iTween.Hash("y", m_SideLong[m_FinalTarget], "time", 1, "delay", 0.5, "easetype", iTween.EaseType.linear));
			}

		}
	}
	/// <summary>
	/// 为每个对的目标物显示出平滑过渡的角度状态，目标物集合是掌管动作的最后一个
	/// </summary>
	private void ShowRelativelyTargetAngle()
	{
		// In angle mode, Enter fades out while the Target child, which holds the AngleTarget from
		// InitAngle, is activated and faded in from alpha 0. The last button's fade-in continues
		// the chain.
		for (int i = 0; i < m_RightTargetIst.Count; i++)
		{
			//按钮的enter的按钮进行颜色淡出处理
			iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject, iTween.Hash("a", 0, "time", 1, "delay", 0.5, "easetype", iTween.EaseType.linear));
			//显示目标物体
			m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
			//等按钮移动完点集合开始上升
			if (i == m_RightTargetIst.Count - 1)
			{
				iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject,
								  iTween.Hash("a", 0, "time", 1, "delay", 0.5, "easetype", iTween.EaseType.linear,
											  "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
			}
			else
			{
				iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject,
						  iTween.Hash("a", 0, "time", 1, "delay", 0.5, "easetype", iTween.EaseType.linear));
			}

		}
	}
	/// <summary>
	/// 移动到匹配的目标物工具类方法
	/// </summary>
	private void MoveToTargetRelativelyCloseDot()
	{
		// In the second move, right button i goes to close dot i over 0.5 s after a 0.5 s delay,
		// so the close-dot list must be at least as long as the right list. The last callback
		// passes the round's mode to TargetJudge through oncompleteparams.
		for (int i = 0; i < m_RightTargetIst.Count; i++)
		{
			//等按钮移动完点集合开始上升
			if (i == m_RightTargetIst.Count - 1)
			{
				iTween.MoveTo(m_RightTargetIst[i],
							  iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5, "delay", 0.5, "easeType", iTween.EaseType.linear,
										  "oncomplete", "TargetJudge", "oncompleteparams", m_CurrentType[m_currentTest], "oncompletetarget", this.gameObject));
			}
			else
			{
				iTween.MoveTo(m_RightTargetIst[i],
							  iTween.Hash("position", m_AllCloseDotIst[i].transform.position, "time", 0.5, "delay", 0.5, "easeType", iTween.EaseType.linear));
			}
			iTween.RotateTo(m_RightTargetIst[i], iTween.Hash("rotation", m_AllCloseDotIst[i].transform.eulerAngles, "time", 0.5, "delay", 0.5, "easeType", iTween.EaseType.linear));
		}
	}
	/// <summary>
	/// 对匹配的按钮进行判定动作
	/// </summary>
	/// <param name="StateType">State type.</param>
	private void TargetJudge(int StateType)
	{
		// A full match needs the right count to equal the close-dot count. The shape's Target and
		// Fill are then revealed (Fill starts after 2 s), and ErrorJudge runs 3.5 s later to check
		// for extra buttons. Fewer right buttons means too few were chosen: they flicker and then
		// ErrorDropOut runs.
		if (m_RightTargetIst.Count == m_AllCloseDotIst.Count)
		{
			//显示目标物体
			m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
			//进入读条 属性变换为灰色
			iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject, iTween.Hash("a", 0, "time", 0.5, "delay", 0.5));
			//进入读条 属性变换为绿色
			m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
			iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject, iTween.Hash("a", 0, "time", 1f, "delay", 2, "easeType", iTween.EaseType.linear));
			//黄色边框属性变换淡出
			iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject, iTween.Hash("a", 0, "time", 0.5, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_ELASTargetObject.transform.Find("Rim").gameObject, "oncompletetarget", this.gameObject));
			//将摆放的所有按钮淡出
			for (int i = 0; i < m_RightTargetIst.Count; i++)
			{
				//等按钮移动完点集合开始上升
				iTween.ColorTo(m_RightTargetIst[i],
							  iTween.Hash("a", 0, "time", 0.5, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_RightTargetIst[i], "oncompletetarget", this.gameObject));
			}
			//调用错误判别方式
			Invoke("ErrorJudge", 3.5f);
		}
		//错误的按钮数目
		else if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
		{
			//如果是侧边状态的方式
			if (StateType == 0)
			{
				// The flickered sprite is the one visible in each mode: the stretched Enter sprite
				// for sides, the AngleTarget for angles.
				StartCoroutine(ErrorFlicker(m_RightTargetIst, "Enter", 0.25f));
			}
			//如果是角度状态的方式
			else if (StateType == 1)
			{
				StartCoroutine(ErrorFlicker(m_RightTargetIst, "Target/AngleTarget", 0.25f));
			}
		}
	}
	/// <summary>
	/// 错误判定动作的方式
	/// </summary>
	private void ErrorJudge()
	{
		// Reached only after a full match. Extra buttons beyond the dot count still make the round
		// a failure; otherwise the round is marked correct and finished.
		if (m_ErrorTargetIst.Count > 0)
		{
			StartCoroutine(ErrorFlicker(m_ErrorTargetIst, "Enter", 0.25f));
		}
		else
		{
			m_currentTestIsCorrect = true;
			InvokeFinish();
		}
	}
	/// <summary>
	/// 处理错误效果的协程方法
	/// </summary>
	/// <returns>The flicker.</returns>
	/// <param name="Ist">Ist.</param>
	/// <param name="Path">Path.</param>
	/// <param name="FlickerTime">Flicker time.</param>
	private IEnumerator ErrorFlicker(List<GameObject> Ist, string Path, float FlickerTime)
	{
		// After 1.5 s, the sprites at Path switch to the error colour, back to the normal colour,
		// and to the error colour again, with FlickerTime between each change (0.25 s gives 2.25 s
		// in total). They are left in the error colour when ErrorDropOut starts.
		yield return new WaitForSeconds(1.5f);
		for (int i = 0; i < Ist.Count; i++)
		{
			Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
		}
		yield return new WaitForSeconds(FlickerTime);
		for (int i = 0; i < Ist.Count; i++)
		{
			Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetChangeColor;
		}
		yield return new WaitForSeconds(FlickerTime);
		for (int i = 0; i < Ist.Count; i++)
		{
			Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color = m_TargetErrorColor;
		}
		yield return new WaitForSeconds(FlickerTime);
		ErrorDropOut(m_CurrentType[m_currentTest]);
	}

	/// <summary>
	/// 错误掉落的方式
	/// </summary>
	/// <param name="type"></param>
	private void ErrorDropOut(int type)
	{
		// Every path through here marks the round as failed. InvokeFinish is reached from the last
		// tween's oncomplete.
		m_currentTestIsCorrect = false;
		//如果选择按钮小于目标点数目
		if (m_RightTargetIst.Count < m_AllCloseDotIst.Count)
		{
			//计算面板中心坐标点为按钮的左侧,相对于地面的偏移量，为了对齐
			m_ErrorGoalDot.transform.position = new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x, 0, 0);
			// When too few were chosen (including 0), the beacon spot becomes the shape's left
			// edge at y 0, and the shape falls until its centre is half its height above the
			// floor's centre. The select group starts 2 below the shape (group at 0, shape at
			// target-dot y 2), so it is sent to MoveYPos minus that y and falls the same distance.
			float MoveYPos = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;
			iTween.MoveTo(m_ELASTargetObject, iTween.Hash("y", MoveYPos, "time", 1, "delay", 0.5, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(m_SelectTargetGroup, iTween.Hash("y", MoveYPos - m_TargetGoalDot.transform.position.y, "time", 1, "delay", 0.5, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
		}
		//如果是侧边状态的方式
		else if (type == 0)
		{
			//错误位置点设置为第一个错误按钮的位置
			m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
			// When too many were chosen in side mode, the beacon spot is the first wrong button.
			// Every wrong button drops to the floor's y plus that first button's Enter
			// half-height, staggered by 0.1 s, and the last one finishes the round.
			float MoveYPos = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y;

			for (int i = 0; i < m_ErrorTargetIst.Count; i++)
			{
				if (i == 0)
				{
					if (i == m_ErrorTargetIst.Count - 1)
					{
						iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MoveYPos, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					}
					else
					{
						iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MoveYPos, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack));
					}
				}
				else
				{
					if (i == m_ErrorTargetIst.Count - 1)
					{
						iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MoveYPos, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					}
					else
					{
						iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MoveYPos, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack));
					}
				}
			}
		}
		//如果是角度状态的方式
		else if (type == 1)
		{
			//错误位置点设置为第一个错误按钮的位置
			m_ErrorGoalDot.transform.position = m_ErrorTargetIst[0].transform.position;
			// Angle mode drops the same way, but offsets by the full Enter height instead of half
			// of it.
			float MoveYPos = m_ELASGround.transform.position.y + m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;

			for (int i = 0; i < m_ErrorTargetIst.Count; i++)
			{
				if (i == 0)
				{
					if (i == m_ErrorTargetIst.Count - 1)
					{
						iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MoveYPos, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					}
					else
					{
						iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MoveYPos, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack));
					}
				}
				else
				{
					if (i == m_ErrorTargetIst.Count - 1)
					{
						iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MoveYPos, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					}
					else
					{
						iTween.MoveTo(m_ErrorTargetIst[i], iTween.Hash("y", MoveYPos, "time", 1, "delay", 0.5 + i * 0.1, "easeType", iTween.EaseType.easeInBack));
					}
				}
			}
		}
	}

	//Invoke调用Finish方法
	private void InvokeFinish()
	{
		// Called by name from tween callbacks; it adds a 0.5 s pause before Finish.
		Invoke("Finish", 0.5f);
	}

	/// <summary>
	/// 完成环节方法
	/// </summary>
	private void Finish()
	{
		//打开场景中的人物
		p_player.SetActive(true);

		//如果是正确的话（方式是正确生成图像完毕对，并且选择按钮数目可以生成）
		if (m_currentTestIsCorrect)
		{
			// Only a correct round advances. Progress is rounds done over seven, so the third
			// success gives 3/7 ≈ 0.43.
			m_currentTest++;
			float statusBarProgress = (float)(m_currentTest) / (float)(m_maxTest);
			//角色更新继续
			UpdatePlayerOnSuccess();
			//头部进度条同步跳转
			UpdateStatusBarOnSuccess(statusBarProgress);
		}
		else
		{
			// The player update runs in both branches. A failure keeps m_currentTest, so a later
			// NewTest rebuilds the same pre-drawn round, and the beacon is shown at
			// m_ErrorGoalDot.
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			UpdateStatusBarOnFailure();
		}
	}

	//失败的动作方法
	private void FailedEffect()
	{
		// m_ErrorGoalDot was last set by ErrorDropOut, either to the shape's left edge or to the
		// first wrong button.
		p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
	}

	//清除所有的物体
	private void ClearALLTarget()
	{
		// Destroys only per-round objects; the floor, background and goal-dot holder persist.
		// Destroying the groups removes their buttons as well, and in level 1 m_ELASTargetObject
		// is a child of a shape button.
		if (m_ELASTargetObject != null)
		{
			Destroy(m_ELASTargetObject);
		}
		if (m_SelectTargetGroup != null)
		{
			Destroy(m_SelectTargetGroup);
		}
		if (m_TargetButtonGroup != null)
		{
			Destroy(m_TargetButtonGroup);
		}
		if (m_ELASNumberPanel != null)
		{
			Destroy(m_ELASNumberPanel);
		}
		if (m_ELASelectTargetPanel != null)
		{
			Destroy(m_ELASelectTargetPanel);
		}
		//清空集合
		m_SelectTargetIst.Clear();
		// The Init methods append to these lists. Without clearing them, destroyed buttons would
		// remain at the front of m_SelectTargetIst, and indexing by button number would reach
		// them.
		m_AllTargetDotIst.Clear();
		m_AllCloseDotIst.Clear();
		m_RightTargetIst.Clear();
		m_ErrorTargetIst.Clear();
		m_TargetButtonIst.Clear();
	}

	/// <summary>
	/// 新环节方法
	/// </summary>
	protected override void NewTest()
	{
		// m_duringAnimation must be cleared before BuildSectionUI so that the new round accepts
		// clicks.
		ClearALLTarget();
		//动画播放取消重新注释
		m_duringAnimation = false;
		BuildSectionUI();
	}
}
