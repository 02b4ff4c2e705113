/*
 * Runs one section of a shape game: the player picks one of three number buttons, and the section
 * builds that many pieces against a target object, checks whether the count fits, and reports
 * success or failure. Start loads prefabs, sets fonts, builds the background, draws random
 * parameters for all seven tests up front and builds the first test's UI. NewTest tears that UI
 * down and rebuilds it for the current test index. After a button press, control passes through a
 * chain of iTween oncomplete callbacks and Invoke calls, each naming the next method: HideBtn,
 * MoveCurrentNumberButton, MoveTarget, MoveTargetAfter, AgainMoveText, ProduceMeasureTarget, then
 * on through TargetJudge, ErrorJudge and ErrorDropOut to Finish. These steps share the per-test
 * piece and dot lists, m_currentTest and m_duringAnimation, so they rely on those values staying
 * put until Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// There should be one game object in your scene with this script attached.
/// This script will manage the entire section.
/// </summary>
public class ShapeNamesManager : SectionManager {

	
	#region Section-Specific Prefabs
	/// <summary>
	/// Each child is the angle sprite for one target group; InitBackGround copies them into
	/// m_ELASAngleIst, and InitSelectTarget picks one by group index.
	/// </summary>
	private GameObject m_ELASAnglePackagePrefab = null;
	/// <summary>
	/// Child i of this package becomes the button named i plus m_IndexOffset.
	/// </summary>
	private GameObject m_ELASNumberButtonPackagePrefab = null;//这是界面上NumberButton组合体
	/// <summary>
	/// A two-level package: each child is a target group and each grandchild is a type variant of
	/// it, flattened by InitBackGround into m_ELASTargetObjectIst[group][type].
	/// </summary>
	private GameObject m_ELASTargetObjectPackagePrefab = null;//这是界面上的物体，是一个组合体
	private GameObject m_ELASNumberPanelPrefab = null;
	
	private GameObject m_ELASCancelButtonPrefab = null;//拾取按钮+标准轮廓面片预设体
	/// <summary>
	/// Piece prefab for corner mode (m_CurrentType 1); InitSelectTarget hangs the group's angle
	/// sprite under its Target child.
	/// </summary>
	private GameObject m_ELASAngleButtonPrefab = null;
	/// <summary>
	/// Piece prefab for side mode (m_CurrentType 0), spawned rotated 90 degrees about z.
	/// </summary>
	private GameObject m_ELASSideButtonPrefab = null;
	/// <summary>
	/// Instantiated behind the target object as TargetBG at 1.1 scale; it slides left with the
	/// object and is then faded out.
	/// </summary>
	private GameObject m_ELASTargetButtonPrefab = null;//按钮ill效果的预设体
	private GameObject m_ELASelectTargetPanelPrefab = null;
	
	/// <summary>
	/// InitBackGround places this so its bottom edge sits at y -6.
	/// </summary>
	private GameObject m_ELASGroundPrefab = null;
	/// <summary>
	/// Holds the named goal-dot children that InitPritAndAllDot looks up; ClearALLTarget does not
	/// destroy it, so cached dot references survive across tests.
	/// </summary>
	private GameObject m_ELASFunctionGotPrefab = null;
	#endregion

	#region Section-Specific Fields
	//得到的生成四类组合物体,开始界面，结束界面，组合体列表
	private GameObject m_ELASTargetObject = null;
	/// <summary>
	/// The background instance shown behind the target object; it is moved and faded together with
	/// the object.
	/// </summary>
	private GameObject m_ELASTargetObjectBG = null;
	private GameObject m_ELASNumberButton = null;//这是界面上NumberButton组合体
	private GameObject m_ELASTargetButton = null;
	/// <summary>
	/// During InitSelectTarget's loop this holds only the most recently spawned piece; the full set
	/// is kept in m_SelectTargetIst.
	/// </summary>
	private GameObject m_SelectTarget = null;//选择按钮种类进度条1，边组合体种类进度条2
                                           //组合以及删除按钮
	private GameObject m_AngleTarget = null;//角度
	private GameObject m_ELASCancelButton = null;

	private GameObject m_ELASGround = null;//地面
	private GameObject m_ELASNumberPanel = null;
	private GameObject m_ELASNumberPanelText = null;
	private GameObject m_ELASelectTargetPanel = null;
	private GameObject m_ELASFunctionGot = null;

	/// <summary>
	/// Parent of every spawned piece. InitGroup creates it for each test and ClearALLTarget
	/// destroys it, which also removes the pieces under it; when too few pieces were chosen,
	/// ErrorDropOut moves it as a whole.
	/// </summary>
	private GameObject m_SelectTargetGroup = null;
	private GameObject m_TargetButtonGroup = null;
	/// <summary>
	/// Parent of the three number buttons; the mouse handlers recognise a button by checking that
	/// its parent is named "NumberButtonGroup".
	/// </summary>
	private GameObject m_NumberButtonGroup = null;

	/// <summary>
	/// Pieces for the current test in spawn order; this order decides which pieces count as right
	/// in Distinguish_Right_Error_Dot.
	/// </summary>
	private List<GameObject> m_SelectTargetIst = new List<GameObject>();
	private List<GameObject> m_NumberButtonIst = new List<GameObject>();
	/// <summary>
	/// Filled from the target object by ErgodicTargetDot: right pieces fly first to target dot i,
	/// then to close dot i, where index i pairs with right piece i.
	/// </summary>
	private List<GameObject> m_AllTargetDotIst = new List<GameObject>();
	private List<GameObject> m_AllCloseDotIst = new List<GameObject>();
	/// <summary>
	/// Right pieces are the first min(pieces, target dots) spawned pieces and error pieces are the
	/// rest; for example, 5 pieces with 4 target dots give 4 right and 1 error.
	/// </summary>
	private List<GameObject> m_RightTargetIst = new List<GameObject>();
	private List<GameObject> m_ErrorTargetIst = new List<GameObject>();

	private List<GameObject> m_ELASAngleIst = new List<GameObject>();
	/// <summary>
	/// Indexed [group][type] with a fixed 8 slots, so the package can supply at most eight groups;
	/// slots it does not fill stay null.
	/// </summary>
	private List<GameObject>[] m_ELASTargetObjectIst = new List<GameObject>[8];
	/// <summary>
	/// Button prefabs indexed 0 to 3, the range InitGameVariables draws button indices from.
	/// </summary>
	private List<GameObject> m_ELASNumberButtonIst = new List<GameObject>();

	//固定的点，用来得到其他物体的目标地点
	private GameObject m_TargetGoalDot = null;
	/// <summary>
	/// These dots are children of m_ELASFunctionGot, looked up once by name and repositioned for
	/// each test by InitPritAndAllDot; other methods read their world positions as destinations.
	/// </summary>
	private GameObject m_SelectTargetGoalDot = null;
	private GameObject m_NumberButtonGoalDot = null;
	private GameObject m_TargetButtonGoalDot = null;
	private GameObject m_PanelGoalDot = null;
	private GameObject m_NumberPanelGoalDot = null;
	private GameObject m_ErrorGoalDot = null;

	//表格类
	private VectorLine m_line;
	/// <summary>
	/// Lines drawn by the latest SetLine call, kept so ClearLine can remove them before the next
	/// redraw.
	/// </summary>
	private List<VectorLine> m_listLines = new List<VectorLine>();
	/// <summary>
	/// A two-point buffer reused for every line: index 0 is the start at the pressed button's
	/// number text and index 1 is the end at a piece.
	/// </summary>
	private List<Vector2> m_linePos = new List<Vector2> {Vector2.zero, Vector2.zero};
	/// <summary>
	/// Set by ProduceMeasureTarget and cleared by MoveToTargetRelativelyTargetDot; while it is
	/// true, Update redraws the lines each frame so they follow the moving pieces.
	/// </summary>
	private bool m_IsSetLine = false;
	
	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround = null;
	private GameObject m_BackGroundTop = null;
	//Side的Target模型长度
	private List<List<float>>[] m_SideLong = new List<List<float>>[2];
	/// <summary>
	/// Buttons per test. They are drawn as distinct values from 0 to 3, so this must stay at 4 or
	/// below, or the distinct-pick loop in InitGameVariables can never fill.
	/// </summary>
	private int m_buttonMax = 3;
	/// <summary>
	/// Added to a button index to form the button's name, which HideBtn parses as the piece count;
	/// index 1 gives a button named 4 and four pieces.
	/// </summary>
	private int m_IndexOffset = 3;
	private int m_maxResult = 10;
	/// <summary>
	/// Number of tests in the section; it sizes the per-test arrays and is the divisor for progress
	/// in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Read from GameController in InitGameVariables; it sets the group range and the rule for
	/// drawing the type.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// The test being played. Apart from the reset in Start, only Finish changes it, and only on a
	/// correct answer, so any rebuild before the next success reuses the same parameters.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Set true only in ErrorJudge when there are no error pieces; Finish reads it to choose
	/// between success and failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by a number-button press and cleared in NewTest; while it is set, MouseActions and
	/// RedoCurrentTest return early, so a second press cannot start another chain.
	/// </summary>
	private bool m_duringAnimation;

	//色彩变化的颜色
	private Color32 m_TargetChangeColor = new Color32 (137, 62, 27, 255);
	private Color32 m_TargetErrorColor = new Color32 (255, 90, 90, 255);

	//游戏过程变量
	private List<int>[] m_TargetIndex;
	/// <summary>
	/// For each test, the type variant of the chosen group; type 0 gives corner mode and any other
	/// type gives side mode.
	/// </summary>
	private int[] m_TargetTypeIndex;
	/// <summary>
	/// For each test, three distinct button indices from 0 to 3, one of which equals the target
	/// group.
	/// </summary>
	private List<int>[] m_NumberButtonIndex;//target属性暗示的类型，也是按钮回复原位后停靠的位置类型
	/// <summary>
	/// 0 means side mode and 1 means corner mode; set from m_TargetTypeIndex at the end of each
	/// pass in InitGameVariables.
	/// </summary>
	private int[] m_CurrentType;//选择target时的随机性，界面UI生成时被初始化
	/// <summary>
	/// Scratch value for the distinct-pick loops in InitGameVariables.
	/// </summary>
	private int m_TempTargetIndex;
	private int m_TempNumberButtonIndex;

	//点击当前物体
	private GameObject m_buttonName = null;
	/// <summary>
	/// The pressed number button; from HideBtn on, its texts are animated and its NumberText is
	/// where the lines start.
	/// </summary>
	private GameObject m_CurrentClickTarget = null;
	/// <summary>
	/// Parsed from the pressed button's name; it is the number of pieces ProduceMeasureTarget
	/// spawns.
	/// </summary>
	private int m_CurrentClickTargetNumber;
	/// <summary>
	/// Tablet path only: the number button currently held down, cleared when the pointer leaves it.
	/// </summary>
	private GameObject m_IsSelectButtonClick = null;//判定是否是Up状态
	#endregion
	
	#region Intialization Methods

	/// <summary>
	/// The call order matters: LoadAssetBundle fills the prefab fields that InitAllfont and
	/// InitBackGround read, InitBackGround fills the group lists that bound InitGameVariables' type
	/// draw, and BuildSectionUI needs the test arrays that InitGameVariables builds.
	/// </summary>
	void Start () {
		// Most sections will want to display the "tutorial" scene in a corner of the screen.
		BuildCommonUI();
		
		// Start by reseting any important variables
		m_currentTest = 0;

		// Load prefabs from assetBundle
		LoadAssetBundle();

		// Init allfont
		InitAllfont();

		// 初始化背景
		InitBackGround();

		// Init variables and starting values
		InitGameVariables();

		// Initializes the UI for the intended section
		// This is the method we will call everytime test needs to be generated with random variables
		BuildSectionUI();
	}

	/// <summary>
	/// While lines are enabled and input is not blocked, redraws one line from the pressed button's
	/// number text to each piece every frame.
	/// </summary>
	void Update ()
    {   // We would also want to not let the player interact when we are reloading the scene
		if(!p_blocked)
        {
            if (m_IsSetLine == true)
            {
				// Line ends differ by mode: side pieces use an end offset of (-0.5, 0) and corner
				// pieces (-0.5, -0.2); both start 0.5 to the right of the number text.
				if (m_CurrentType [m_currentTest] == 0) {
					SetLine (m_CurrentClickTarget.transform.Find ("Text/NumberText").gameObject, m_SelectTargetIst, 0.5f, 0f, -0.5f, 0f);
				} else {
					SetLine (m_CurrentClickTarget.transform.Find ("Text/NumberText").gameObject, m_SelectTargetIst, 0.5f, 0f, -0.5f, -0.2f);
				}
            }
		}
	}

	/// <summary>
	/// Loads each section prefab from p_assetBundle by name; every later init step reads these
	/// fields, so this must run first.
	/// </summary>
	protected override void LoadAssetBundle()
    {
		m_ELASGroundPrefab = p_assetBundle.LoadAsset<GameObject>("ELASGround");

		m_ELASAnglePackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASAnglePackage");

		m_ELASTargetObjectPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASMultilayerTargetObjectPackage");

		m_ELASNumberButtonPackagePrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberButtonPackage");

		m_ELASNumberPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASNumberPanel");

		m_ELASSideButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASSideButton");
		m_ELASTargetButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASTargetButton");

		m_ELASCancelButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASCancelButton");

		m_ELASAngleButtonPrefab = p_assetBundle.LoadAsset<GameObject>("ELASAngleButton");

		m_ELASFunctionGotPrefab = p_assetBundle.LoadAsset<GameObject>("ELASFunctionGot");

		m_ELASelectTargetPanelPrefab = p_assetBundle.LoadAsset<GameObject>("ELASelectTargetPanel");
		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject> ("BG_Huang");
	}

	/// <summary>
	/// Writes the default Chinese font and its material into the three TextMesh children of each
	/// button in the package prefab itself, so buttons instantiated later already carry them.
	/// </summary>
	private void InitAllfont(){
		for (int i = 0; i < m_ELASNumberButtonPackagePrefab.transform.childCount; i++) {
			m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find ("Text/NumberText").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
			m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find ("Text/TypeText").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
			m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find ("Text/BGText").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;

			m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find ("Text/NumberText").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
			m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find ("Text/TypeText").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
			m_ELASNumberButtonPackagePrefab.transform.GetChild(i).transform.Find ("Text/BGText").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		}
	}

	/// <summary>
	/// Fills the lookup that m_SideLong describes; for example, m_SideLong[0][1] holds 3.2, 3.2 and
	/// 4.2, the lengths for group 0, type 1.
	/// </summary>
	private void InitTargetSizeLong(){
		m_SideLong [0] = new List<List<float>>();
		m_SideLong [0].Add(new List<float> ());
		m_SideLong [0][0].Add (3.83f);
		m_SideLong [0][0].Add (3.83f);
		m_SideLong [0][0].Add (3.83f);
		m_SideLong [0].Add(new List<float> ());
		m_SideLong [0][1].Add (3.2f);
		m_SideLong [0][1].Add (3.2f);
		m_SideLong [0][1].Add (4.2f);
		m_SideLong [0].Add(new List<float> ());
		m_SideLong [0][2].Add (2.9f);
		m_SideLong [0][2].Add (3.2f);
		m_SideLong [0][2].Add (5f);
		m_SideLong [0].Add(new List<float> ());
		m_SideLong [0][3].Add (2.9f);
		m_SideLong [0][3].Add (3.6f);
		m_SideLong [0][3].Add (3.6f);
		m_SideLong [0].Add(new List<float> ());
		m_SideLong [0][4].Add (4f);
		m_SideLong [0][4].Add (2.3f);
		m_SideLong [0][4].Add (4.2f);

		m_SideLong [1] = new List<List<float>>();
		m_SideLong [1].Add(new List<float> ());
		m_SideLong [1][0].Add (3.31f);
		m_SideLong [1][0].Add (3.31f);
		m_SideLong [1][0].Add (3.31f);
		m_SideLong [1][0].Add (3.31f);
		m_SideLong [1].Add(new List<float> ());
		m_SideLong [1][1].Add (3.2f);
		m_SideLong [1][1].Add (2.3f);
		m_SideLong [1][1].Add (1.6f);
		m_SideLong [1][1].Add (2.3f);
		m_SideLong [1].Add(new List<float> ());
		m_SideLong [1][2].Add (3.2f);
		m_SideLong [1][2].Add (2.4f);
		m_SideLong [1][2].Add (3.2f);
		m_SideLong [1][2].Add (2.4f);
		m_SideLong [1].Add(new List<float> ());
		m_SideLong [1][3].Add (3.2f);
		m_SideLong [1][3].Add (2.2f);
		m_SideLong [1][3].Add (3.2f);
		m_SideLong [1][3].Add (2.2f);
		m_SideLong [1].Add(new List<float> ());
		m_SideLong [1][4].Add (3.2f);
		m_SideLong [1][4].Add (2.2f);
		m_SideLong [1][4].Add (1.6f);
		m_SideLong [1][4].Add (2.9f);
		m_SideLong [1].Add(new List<float> ());
		m_SideLong [1][5].Add (2.3f);
		m_SideLong [1][5].Add (2.3f);
		m_SideLong [1][5].Add (2.3f);
		m_SideLong [1][5].Add (2.3f);

	}

	//设置动态前景函数
	private void ChangeBackGround(GameObject BG)
	{   //服务器游戏镜头中从下到上是属于前景，Numbers游戏界面背景高度是四个单位长度,自适应背景图的宽度
		// Copies the prefab's sprite onto the scene's Background at sorting order 0; if the prefab
		// has a Top child, adds an overlay sprite at order 90 so it draws above section sprites of
		// lower order.
		float p_backgroundScale = 6f;   //服务器界面高度（-5，5）
		m_BackGround = GameObject.Find ("Background");
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		m_BackGround.GetComponent <SpriteRenderer>().sortingOrder = 0;
		if (BG.transform.Find ("Top") != null) {
			m_BackGroundTop = new GameObject ("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer> ();
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer> ().sprite;
			m_BackGroundTop.GetComponent <SpriteRenderer>().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;
			// Puts the overlay's top edge at local y 6; with a half height of 1, its centre goes
			// to 5.
			m_BackGroundTop.transform.localPosition = new Vector3 (0f, p_backgroundScale - m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y, 0f);
		} else {
			Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
		
	/// <summary>
	/// Copies the package prefabs' children into indexed lists, then instantiates the ground and
	/// the goal-dot holder; it must follow LoadAssetBundle and come before InitGameVariables, which
	/// reads m_ELASTargetObjectIst.
	/// </summary>
	private void InitBackGround(){
		float p_backgroundScale = 6f;   //服务器界面高度（-5，5）
		ChangeBackGround (m_BackGroundPrefab);
		InitTargetSizeLong ();
		for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++) {
			m_ELASAngleIst.Add (m_ELASAnglePackagePrefab.transform.GetChild (i).gameObject);
		}
		// Child i of the package becomes group i and its own children become that group's types.
		for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++) {
			m_ELASTargetObjectIst [i] = new List<GameObject> ();
			for (int j = 0; j < m_ELASTargetObjectPackagePrefab.transform.GetChild (i).childCount; j++) {
				m_ELASTargetObjectIst [i].Add (m_ELASTargetObjectPackagePrefab.transform.GetChild (i).GetChild (j).gameObject);
			}
		}
		for (int i = 0; i < m_ELASNumberButtonPackagePrefab.transform.childCount; i++) {
			m_ELASNumberButtonIst.Add (m_ELASNumberButtonPackagePrefab.transform.GetChild (i).gameObject);
		}

		//Instantiate ground
		m_ELASGround = Instantiate (m_ELASGroundPrefab);
		m_ELASGround.name = "Ground";
		// Rests the ground's bottom edge on y -6; with a half height of 1.5, its centre goes to
		// -4.5.
		m_ELASGround.transform.position = new Vector3 (0, -p_backgroundScale + m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y, 0);

		m_ELASFunctionGot = Instantiate (m_ELASFunctionGotPrefab);
		m_ELASFunctionGot.name = "ELASFunctionGot";
		// Placed at the origin; InitPritAndAllDot sets its dots' local positions relative to this
		// object.
		m_ELASFunctionGot.transform.position = Vector3.zero;

	}

	/// <summary>
	/// Draws parameters for all seven tests at once, so replaying a test reuses them. For each test
	/// it picks the target group, the type variant, three distinct button indices that include the
	/// group, and the resulting mode.
	/// </summary>
	protected override void InitGameVariables() 
    {   // Get Current Level form gameController
		m_currentLevel = GameController.Instance.currentLevel;

        m_TargetIndex = new List<int>[m_maxTest];
        m_TargetTypeIndex = new int[m_maxTest];
        m_NumberButtonIndex = new List<int>[m_maxTest];
		m_CurrentType = new int[m_maxTest];

        // 防止重复标记常量候选参数量
        bool IsRepeatPickTarget = false;
        bool IsRepeatPickNumberButton = false;

		for (int i = 0; i < m_maxTest; i++) {

			int m_numTarget;

			// Each test has one target, so the loop below keeps its first draw and ends after one
			// pass; the duplicate check matters only if this count grows.
			m_numTarget = 1;

			m_TargetIndex [i] = new List<int> ();

			while (m_TargetIndex [i].Count < m_numTarget) {
				// 生成物体候选参数
				if (m_currentLevel == 0) {
					// Integer Random.Range excludes its upper bound, so this yields 0 to 1 at
					// level 0 and 0 to 3 at other levels.
					m_TempTargetIndex = Random.Range (0, 2);
				} else {
					m_TempTargetIndex = Random.Range (0, 4);
				}


				if (m_TargetIndex [i].Count == 0) {
					m_TargetIndex [i].Add (m_TempTargetIndex);
				} else {
					IsRepeatPickTarget = false;
					for (int j = 0; j < m_TargetIndex [i].Count; j++) {
						if (m_TempTargetIndex == m_TargetIndex [i] [j]) {
							IsRepeatPickTarget = true;
							break;
						}
					}
					if (!IsRepeatPickTarget) {
						m_TargetIndex [i].Add (m_TempTargetIndex);
					}
				}

			}
            
			if (m_currentLevel == 0) {
				// At level 0 the type index starts at 1, so type 0 is never picked and every test
				// there is in side mode. At level 1 the type is always 0, so every test is in
				// corner mode. At levels 2 and 3 any of the group's types is drawn: side mode only in
				// groups 0 and 1, the only ones with a second type.
				m_TargetTypeIndex [i] = Random.Range (1, m_ELASTargetObjectIst [m_TargetIndex [i] [0]].Count);
			} else if (m_currentLevel == 1) {
				m_TargetTypeIndex [i] = Random.Range (0, 1);
			} else if (m_currentLevel == 2 || m_currentLevel == 3) {
				m_TargetTypeIndex [i] = Random.Range (0, m_ELASTargetObjectIst [m_TargetIndex [i] [0]].Count);
			}

			//生成按钮候选参数，并确保候选参数里有一个是物体候选参数
			m_NumberButtonIndex [i] = new List<int> ();
			// Keeps drawing until three distinct indices from 0 to 3 are held; duplicate draws are
			// discarded, so only the count of kept values ends the loop.
			while (m_NumberButtonIndex [i].Count < m_buttonMax) {
				// 生成物体候选参数
				m_TempNumberButtonIndex = Random.Range (0, 4);

				if (m_NumberButtonIndex [i].Count == 0) {
					m_NumberButtonIndex [i].Add (m_TempNumberButtonIndex);
				} else {
					IsRepeatPickNumberButton = false;
					for (int j = 0; j < m_NumberButtonIndex [i].Count; j++) {
						if (m_TempNumberButtonIndex == m_NumberButtonIndex [i] [j]) {
							IsRepeatPickNumberButton = true;
							break;
						}
					}
					if (!IsRepeatPickNumberButton) {
						m_NumberButtonIndex [i].Add (m_TempNumberButtonIndex);
					}
				}
			}

			// Checks whether the target group is among the drawn buttons, so the correct button is
			// always on offer.
			bool IsHaveTarget = false;
			for (int k = 0; k < m_NumberButtonIndex [i].Count; k++) {
				if (m_TargetIndex [i].Count > 0) {
					if (m_TargetIndex [i] [0] == m_NumberButtonIndex [i] [k]) {
						IsHaveTarget = true;
						break;
					}
				} else {
					Debug.LogError ("实例目标物体的列表为空，查看目标物体数据初始化");
				}
			}

			// If not, overwrites a random slot with the group; the three drawn values are distinct
			// and none equals the group, so they stay distinct. For example, buttons {0, 2, 3}
			// with group 1 and slot 2 become {0, 2, 1}.
			if (IsHaveTarget == false) {
				m_NumberButtonIndex [i] [Random.Range (0, m_buttonMax)] = m_TargetIndex [i] [0];
			}

			// This mode value later picks SideDot or AngleDot in ErgodicTargetDot, the piece
			// prefab in InitSelectTarget and the callback in MoveRightTargetList.
			if (m_TargetTypeIndex [i] == 0) {
				m_CurrentType [i] = 1;
			} else {
				m_CurrentType [i] = 0;
			}
            
		}
	}

	//其他只执行一遍的初始化位置
	private void InitPritAndAllDot(){
		// Looks the dots up by name only for test 0; later tests reuse the cached references,
		// which stay valid because m_ELASFunctionGot is not destroyed between tests.
		if (m_currentTest == 0) {
			m_TargetGoalDot = m_ELASFunctionGot.transform.Find ("TargetGoalDot").gameObject;
			m_SelectTargetGoalDot = m_ELASFunctionGot.transform.Find ("SelectTargetGoalDot").gameObject;
			m_NumberButtonGoalDot = m_ELASFunctionGot.transform.Find ("NumberButtonGoalDot").gameObject;
			m_TargetButtonGoalDot = m_ELASFunctionGot.transform.Find ("TargetButtonGoalDot").gameObject;
			m_PanelGoalDot = m_ELASFunctionGot.transform.Find ("PanelGoalDot").gameObject;
			m_NumberPanelGoalDot = m_ELASFunctionGot.transform.Find ("NumberPanelGoalDot").gameObject;
			m_ErrorGoalDot = m_ELASFunctionGot.transform.Find ("ErrorGoalDot").gameObject;
		}

		// Positions are reset for every test. The panel dot must be placed before the
		// select-target dot reads its y, and the select-target dot before the number-panel dot
		// reads it.
		m_TargetGoalDot.transform.localPosition = new Vector3 (3.5f, 1f, 0);
		m_PanelGoalDot.transform.localPosition = new Vector3(0f, -3f, 0f);
		m_SelectTargetGoalDot.transform.localPosition = new Vector3(-5f, m_PanelGoalDot.transform.position.y, 0f);
		m_NumberButtonGoalDot.transform.localPosition = new Vector3(-5, 3f, 0f);
		m_TargetButtonGoalDot.transform.localPosition = new Vector3(0f, 2f, 0f);
		m_NumberPanelGoalDot.transform.localPosition = new Vector3(m_SelectTargetGoalDot.transform.position.x, m_SelectTargetGoalDot.transform.position.y+0.3f, 0);
		m_ErrorGoalDot.transform.localPosition = new Vector3 (0f, 0f, 0f);
    }

	//初始化UI
	protected override void BuildSectionUI() {
		// Hides the player and parks it at x -8, at the ground's y plus its own half height, with
		// rotation frozen; Finish shows it again.
		p_player.GetComponent <Rigidbody2D>().freezeRotation = true;
		p_player.gameObject.SetActive (false);
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		p_player.transform.position = new Vector3(-8f, m_ELASGround.transform.position.y + p_player.GetComponent<Renderer>().bounds.extents.y, 0f);
		p_player.GetComponent <SpriteRenderer>().sortingOrder = 20;

		// This must run first so InitTarget and InitNumberButton can read the goal-dot positions;
		// InitGroup must come before InitNumberButton, which parents the buttons to the new group.
		InitPritAndAllDot();

		InitGroup();
		InitTarget();
		// Fills the dot lists from the new target object for the current mode.
		ErgodicTargetDot (m_ELASTargetObject, m_CurrentType [m_currentTest]);
		InitNumberButton ();
	}

	private void InitGroup(){
		// Fresh parents for this test's pieces and buttons; NewTest destroys the previous ones
		// first.
		m_SelectTargetGroup = new GameObject ("SelectButtonGroup");
		m_SelectTargetGroup.transform.position = new Vector3(0f, 0f, 0f);

		m_TargetButtonGroup = new GameObject ("TargetButtonGroup");
		m_TargetButtonGroup.transform.position = new Vector3(0f, 0f, 0f);

		m_NumberButtonGroup = new GameObject ("NumberButtonGroup");
		m_NumberButtonGroup.transform.position = new Vector3(0f, 0f, 0f);
	}

	private void InitTarget(){
		// Spawns type m_TargetTypeIndex of group m_TargetIndex[0] for the current test at the
		// target goal dot.
		m_ELASTargetObject = Instantiate (m_ELASTargetObjectIst [m_TargetIndex [m_currentTest] [0]] [m_TargetTypeIndex [m_currentTest]]);
		m_ELASTargetObject.name = "Target";
		m_ELASTargetObject.transform.position = m_TargetGoalDot.transform.position;

		m_ELASTargetObjectBG = Instantiate (m_ELASTargetButtonPrefab);
		m_ELASTargetObjectBG.name = "TargetBG";
		m_ELASTargetObjectBG.transform.position = m_TargetGoalDot.transform.position;
		m_ELASTargetObjectBG.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

	}

	//初始化表格用的目标DotArray
	private void ErgodicTargetDot(GameObject InitTarget, int StateType){
		// Both lists are cleared first so a rebuilt test never carries old dots over. Side mode
		// (0) reads SideDot and corner mode (1) reads AngleDot; any other value leaves both lists
		// empty.
		m_AllTargetDotIst.Clear ();
		m_AllCloseDotIst.Clear ();
		if (StateType == 0) {
			for (int j = 0; j < InitTarget.transform.Find ("SideDot/TargetDot").childCount; j++) {
				m_AllTargetDotIst.Add (InitTarget.transform.Find ("SideDot/TargetDot").GetChild (j).gameObject);
			}
			for (int j = 0; j < InitTarget.transform.Find ("SideDot/CloseDot").childCount; j++) {
				m_AllCloseDotIst.Add (InitTarget.transform.Find ("SideDot/CloseDot").GetChild (j).gameObject);
			}
		} else if ( StateType == 1) {
			for (int j = 0; j < InitTarget.transform.Find ("AngleDot/TargetDot").childCount; j++) {
				m_AllTargetDotIst.Add (InitTarget.transform.Find ("AngleDot/TargetDot").GetChild (j).gameObject);
			}
			for (int j = 0; j < InitTarget.transform.Find ("AngleDot/CloseDot").childCount; j++) {
				m_AllCloseDotIst.Add (InitTarget.transform.Find ("AngleDot/CloseDot").GetChild (j).gameObject);
			}
		}
	}

	private void InitSelectTargetPanel(){
		m_ELASelectTargetPanel = Instantiate (m_ELASelectTargetPanelPrefab);
		m_ELASelectTargetPanel.name = "ELASelectTargetPanel";
		m_ELASelectTargetPanel.transform.position = m_PanelGoalDot.transform.position;
	}

	/// <summary>
	/// Spawns TargetNum pieces at Pos under m_SelectTargetGroup, named 1 to TargetNum, then spreads
	/// them. StateArrange 1 shows each piece's Enter child instead of Idle and centres the pieces
	/// vertically with a tween; StateArrange 0 lays them out to the right without one.
	/// </summary>
	private void InitSelectTarget(int TargetNum, Vector3 Pos, int StateArrange){
		 float AngleHietghtHalf=0f;

		for (int i = 0; i < TargetNum; i++) {
			if (m_CurrentType [m_currentTest] == 0) {
				m_SelectTarget = Instantiate (m_ELASSideButtonPrefab);
				// Side pieces start turned 90 degrees about z; MoveRightTargetList later rotates
				// the right pieces to their dots' angles.
				m_SelectTarget.transform.localEulerAngles = new Vector3 (0f, 0f, 90f);
			} else if (m_CurrentType[m_currentTest]== 1) {
				m_SelectTarget = Instantiate (m_ELASAngleButtonPrefab);
				// Corner pieces carry the current group's angle sprite under their Target child.
				m_AngleTarget =  Instantiate (m_ELASAngleIst [m_TargetIndex [m_currentTest] [0]]);
				m_AngleTarget.name = "AngleTarget";
				m_AngleTarget.transform.parent = m_SelectTarget.transform.Find ("Target").transform;
				m_AngleTarget.transform.localPosition = Vector3.zero;
				AngleHietghtHalf = m_SelectTarget.transform.Find ("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
			}
			m_SelectTarget.name = (i+1).ToString ();
			m_SelectTarget.transform.parent = m_SelectTargetGroup.transform;
			m_SelectTarget.transform.localPosition = Pos;
			if (StateArrange == 1) {
				m_SelectTarget.transform.Find ("Enter").gameObject.SetActive (true);
				m_SelectTarget.transform.Find ("Idle").gameObject.SetActive (false);
			}

			m_SelectTargetIst.Add (m_SelectTarget);
		}

		if (StateArrange == 0) {
			// Horizontal layout: each piece sits one unit to the right of the previous one.
			ArrangeTarget (m_SelectTargetIst, 1f, 0f, ArrangeType.OneRowRandomNumHorizontal);
		} else if (StateArrange == 1) {
			CentreArrangeTarget (m_SelectTargetIst, 0.8f, true, ArrangeType.CentreArrangeVertical);
		}
	}

	/// <summary>
	/// Spawns the current test's three buttons and stacks them 2 units apart, downward from the
	/// number-button goal dot; with that dot at y 3, the buttons sit at y 3, 1 and -1.
	/// </summary>
	private void InitNumberButton(){
		for (int i = 0; i < m_buttonMax; i++) {
			m_ELASNumberButton = Instantiate (m_ELASNumberButtonIst [m_NumberButtonIndex [m_currentTest] [i]]);
			m_ELASNumberButton.name = (m_NumberButtonIndex [m_currentTest] [i] + m_IndexOffset).ToString ();
			m_ELASNumberButton.transform.parent = m_NumberButtonGroup.transform;
			m_ELASNumberButton.transform.localPosition = m_NumberButtonGoalDot.transform.position;

            /* Add Mouse Action */
            m_ELASNumberButton.AddComponent<OnMouseAction>();
            
    		m_NumberButtonIst.Add (m_ELASNumberButton);
		}
		ArrangeTarget (m_NumberButtonIst, 0, -2f, ArrangeType.OneRowRandomNumVertical);
	}

	//物体横、纵排序,对传入列表order是从左到右，从上到下，要注意排序方式
	private void ArrangeTarget(List<GameObject> Ist, float ObjdistanceX, float ObjdistanceY, ArrangeType arrangeType){
		if (Ist.Count > 0) {
			switch (arrangeType) {
			case ArrangeType.OneRowRandomNumHorizontal:
				for (int i = 1; i < Ist.Count; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceX * new Vector3 (1, 0, 0);
				}
				break;
			case ArrangeType.OneRowRandomNumVertical:
				for (int i = 1; i < Ist.Count; i++) {
					Ist [i].transform.position = Ist [i - 1].transform.position + ObjdistanceY * new Vector3 (0, 1, 0);
				}
				break;
			}
		} else {
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	//对物体横、纵排序，让其中心位置就是目前点的位置
	private void CentreArrangeTarget(List<GameObject> Ist, float Objdistance, bool IsTween, ArrangeType arrangeType){
		// Spreads objects that share one position so their centre stays at that position. Odd
		// counts keep the middle object still and move the others by whole spacings; even counts
		// move the two middle objects half a spacing each way, then further objects by whole
		// spacings outward. A single object is left alone.
		if (Ist.Count > 0) {
			switch (arrangeType) {
			case ArrangeType.CentreArrangeHorizontal:
				if (Ist.Count == 1) {
					return;
				}
				if (Ist.Count % 2 == 0) {
					float distance_1 = Objdistance / 2;
					// Lower half, walking outward from the middle: the first step is half a
					// spacing and each later one a full spacing more.
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						if (i == (Ist.Count / 2 - 1)) {
							// With IsTween the move is a one-second linear iTween on x only;
							// without it the local position is set at once from the current world
							// position.
							if (IsTween) {
								iTween.MoveTo (Ist[Ist.Count/2 -1], iTween.Hash ("x", Ist [Ist.Count / 2 - 1].transform.position.x - distance_1, "time", 1, "easeType", iTween.EaseType.linear));
							} else {
								Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x - distance_1, Ist [Ist.Count / 2 - 1].transform.position.y, Ist [Ist.Count / 2 - 1].transform.position.z);
							}
							distance_1 += Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist[i], iTween.Hash ("x", Ist [i].transform.position.x - distance_1, "easeType", iTween.EaseType.linear, "time", 1));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - distance_1, Ist [i].transform.position.y, Ist [i].transform.position.z);
							}
							distance_1 += Objdistance;
						}
					}

					float distance_2 = Objdistance / 2;
					for (int i = Ist.Count / 2; i < Ist.Count; i++) {
						if (i == Ist.Count / 2) {
							if (IsTween) {
								iTween.MoveTo (Ist[Ist.Count/2], iTween.Hash ("x", Ist [Ist.Count / 2].transform.position.x + distance_2, "easeType", iTween.EaseType.linear, "time", 1));
							} else {
								Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x + distance_2, Ist [Ist.Count / 2].transform.position.y, Ist [Ist.Count / 2].transform.position.z);
							}
							distance_2 += Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist[i], iTween.Hash ("x", Ist [i].transform.position.x + distance_2, "easeType", iTween.EaseType.linear, "time", 1));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + distance_2, Ist [i].transform.position.y, Ist [i].transform.position.z);
							}
							distance_2 += Objdistance;
						}
					}
				} else {
					// Odd count: index Count/2 is the middle and does not move; with three objects
					// and spacing 0.8, index 0 moves 0.8 left and index 2 moves 0.8 right.
					float distance_1 = Objdistance;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						if (IsTween) {
							iTween.MoveTo (Ist[i], iTween.Hash ("x", Ist [i].transform.position.x - distance_1, "easeType", iTween.EaseType.linear, "time", 1));
						} else {
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x - distance_1, Ist [i].transform.position.y, Ist [i].transform.position.z);
						}
						distance_1 += Objdistance;
					}

					float distance_2 = Objdistance;
					for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++) {
						if (IsTween) {
							iTween.MoveTo (Ist[i], iTween.Hash ("x", Ist [i].transform.position.x + distance_2, "easeType", iTween.EaseType.linear, "time", 1));
						} else {
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x + distance_2, Ist [i].transform.position.y, Ist [i].transform.position.z);
						}
						distance_2 += Objdistance;
					}
				}
				break;
			case ArrangeType.CentreArrangeVertical:
				if (Ist.Count == 1) {
					return;
				}
				if (Ist.Count % 2 == 0) {
					// For example, four objects at y 1.2 with spacing 0.8 end at 0.0, 0.8, 1.6 and
					// 2.4: indices 1 and 0 move down 0.4 and 1.2, and indices 2 and 3 move up 0.4
					// and 1.2.
					float distance_1 = Objdistance / 2;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						if (i == (Ist.Count / 2 - 1)) {
							if (IsTween) {
								iTween.MoveTo (Ist[Ist.Count/2 -1], iTween.Hash ("y", Ist [Ist.Count / 2 - 1].transform.position.y - distance_1, "time", 1, "easeType", iTween.EaseType.linear));
							} else {
								Ist [Ist.Count / 2 - 1].transform.localPosition = new Vector3 (Ist [Ist.Count / 2 - 1].transform.position.x, Ist [Ist.Count / 2 - 1].transform.position.y - distance_1, Ist [Ist.Count / 2 - 1].transform.position.z);
							}
							distance_1 += Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist[i], iTween.Hash ("y", Ist [i].transform.position.y - distance_1, "easeType", iTween.EaseType.linear, "time", 1));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - distance_1, Ist [i].transform.position.z);
							}
							distance_1 += Objdistance;
						}
					}

					float distance_2 = Objdistance / 2;
					for (int i = Ist.Count / 2; i < Ist.Count; i++) {
						if (i == Ist.Count / 2) {
							if (IsTween) {
								iTween.MoveTo (Ist[Ist.Count/2], iTween.Hash ("y", Ist [Ist.Count / 2].transform.position.y + distance_2, "easeType", iTween.EaseType.linear, "time", 1));
							} else {
								Ist [Ist.Count / 2].transform.localPosition = new Vector3 (Ist [Ist.Count / 2].transform.position.x, Ist [Ist.Count / 2].transform.position.y + distance_2, Ist [Ist.Count / 2].transform.position.z);
							}
							distance_2 += Objdistance;
						} else {
							if (IsTween) {
								iTween.MoveTo (Ist[i], iTween.Hash ("y", Ist [i].transform.position.y + distance_2, "easeType", iTween.EaseType.linear, "time", 1));
							} else {
								Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + distance_2, Ist [i].transform.position.z);
							}
							distance_2 += Objdistance;
						}
					}
				} else {
					// Odd count on y: with five objects and spacing 0.8, indices 1 and 0 move down
					// 0.8 and 1.6, indices 3 and 4 move up 0.8 and 1.6, and index 2 stays.
					float distance_1 = Objdistance;
					for (int i = Ist.Count / 2 - 1; i >= 0; i--) {
						if (IsTween) {
							iTween.MoveTo (Ist[i], iTween.Hash ("y", Ist [i].transform.position.y - distance_1, "easeType", iTween.EaseType.linear, "time", 1));
						} else {
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y - distance_1, Ist [i].transform.position.z);
						}
						distance_1 += Objdistance;
					}

					float distance_2 = Objdistance;
					for (int i = Ist.Count / 2 + 1; i < Ist.Count; i++) {
						if (IsTween) {
							iTween.MoveTo (Ist[i], iTween.Hash ("y", Ist [i].transform.position.y + distance_2, "easeType", iTween.EaseType.linear, "time", 1));
						} else {
							Ist [i].transform.localPosition = new Vector3 (Ist [i].transform.position.x, Ist [i].transform.position.y + distance_2, Ist [i].transform.position.z);
						}
						distance_2 += Objdistance;
					}
				}
				break;
			}
		} else {
			Debug.LogError ("传入操作列表不是有效的！！！长度为" + Ist.Count);
		}
	}

	//设置表格
	private void SetLine(GameObject obj, List<GameObject> objList, float OffsetX, float OffsetY, float OffsetRightX, float OffsetRightY){
		// Removes the previous lines first, so calling this every frame from Update keeps one line
		// per piece instead of piling them up.
		ClearLine (); 
		for (int k = 0; k < objList.Count; k++) {
			m_linePos [0] = new Vector2 (obj.transform.position.x + OffsetX, obj.transform.position.y + OffsetY);
			m_linePos [1] = new Vector2 (objList [k].transform.position.x + OffsetRightX, objList [k].transform.position.y + OffsetRightY);
		
			// Each line is a discrete segment 0.05 wide, drawn relative to this object's
			// transform.
			m_line = new VectorLine ("line", m_linePos, p_defaultMaterial, 0.05f, LineType.Discrete, Joins.Weld);
			m_line.drawTransform = this.transform;
			m_line.color = new Color32 (60, 120, 210, 255);
			m_line.Draw ();
			m_listLines.Add (m_line);
		}
		// Puts the VectorCanvas in world space at sorting order 6 on the Default layer so the
		// lines sort with the scene's sprites.
		if (GameObject.Find ("VectorCanvas")) {
			GameObject VectorCanvas = GameObject.Find ("VectorCanvas");
			VectorCanvas.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent<Canvas> ().sortingLayerName = "Default";
			VectorCanvas.GetComponent<Canvas> ().sortingOrder = 6;
		}
	}

	/// <summary>
	/// Destroys the lines held in m_listLines and empties the list.
	/// </summary>
	private void ClearLine() {
		for (int i = 0; i < m_listLines.Count; i++) {
			VectorLine.Destroy (m_listLines);
		}
		m_listLines.Clear ();
	}

	#endregion
	#region Game Logic Methods
	/// <summary>
	/// Ignored during the answer animation; otherwise clears the correct flag and rebuilds the same
	/// test index through NewTest.
	/// </summary>
	private void RedoCurrentTest()
	{
		if(m_duringAnimation){return;}
		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;
		NewTest();
	}

	#endregion
	#region MouseActions Methods
	//点击开始事件---------------------------------------------------------------iOS并且有界面 Turn
	private void iOSMouseActions (GameObject sender, string eventString){
		// Tablet input. A down on a number button marks it as held, lights its rim and, after 0.3
		// seconds, starts the same HideBtn chain as the desktop path; a down on the confirm button
		// turns that button off, and leaving the held button clears the mark and its rim.
		switch (eventString) {
		case "enter":
			break;
		case "exit":
			if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "NumberButtonGroup" && m_IsSelectButtonClick == m_buttonName) {
				m_IsSelectButtonClick = null;
				m_buttonName.transform.Find ("Rim").gameObject.SetActive(false);
			}
			break;
		case "down":
			if (sender == p_iOSConfirmButton) {
				ChangeiOSConfirmButton (false);
			} else {
				if (m_buttonName.transform.parent.name == "NumberButtonGroup") {
					m_IsSelectButtonClick = m_buttonName;
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				}

			}
			if (m_buttonName.transform.parent.name == "NumberButtonGroup") {
				m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				m_duringAnimation = true;
				Invoke ("HideBtn", 0.3f);
			}
			break;
		case "up":
			if (sender != p_iOSConfirmButton && m_buttonName.transform.parent.name == "NumberButtonGroup" && m_IsSelectButtonClick != null ) {
				m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				m_IsSelectButtonClick = null;
				m_duringAnimation = true;
				Invoke ("HideBtn", 0.3f);
			}
			break;
		}
	}

	//点击开始事件---------------------------------------------------------------Pc和Android有界面B Turn
	protected override void MouseActions (GameObject sender, string eventString) 
    {	
        // While an answer animation runs, all input is dropped before the base handler sees it.
        if(m_duringAnimation){return;}
        base.MouseActions(sender, eventString);
        
        if (p_blocked) {
			return;
		}

		// Redo reacts only to a down event.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

		// Status-bar buttons need nothing beyond the base handler.
		if (sender.transform.parent == p_statusBar.transform){
			return;
		}

		// The confirm button never replaces the remembered sender, so the last number button
		// touched stays known.
		if (sender != p_iOSConfirmButton) {
			m_buttonName = sender;
		}
        

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);

		} else {
			switch (eventString) {
			case "enter":
				// Hovering over a number button lights its Rim child, and leaving hides it.
				if (m_buttonName.transform.parent.name == "NumberButtonGroup") {
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
				}
			
				break;
			case "exit":
				if (m_buttonName.transform.parent.name == "NumberButtonGroup") {
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (false);
				}

				break;
			case "down":
				// A press locks input and, 0.3 seconds later, HideBtn starts the answer chain with
				// this button as the choice.
				if (m_buttonName.transform.parent.name == "NumberButtonGroup") {
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
					m_duringAnimation = true;
					Invoke ("HideBtn", 0.3f);
				}
				
				break;
			}
		}
	}
	#endregion

	#region Flow Methods
	//点击NumberButtonGroup数字按钮,执行隐藏界面其他部分功能
	private void HideBtn(){
		// Shrinks each unpressed button to zero over half a second, then deactivates it. The
		// pressed button loses its rim, records its name as the piece count and, after one second,
		// moves at speed 6 to the number-button goal dot before MoveCurrentNumberButton runs.
		for (int i = 0; i < m_NumberButtonIst.Count; i++) {
			if (m_NumberButtonIst [i] != m_buttonName) {
				iTween.ScaleTo (m_NumberButtonIst [i], iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "Hide", "oncompleteparams", m_NumberButtonIst [i], "oncompletetarget", this.gameObject));
			} else {
				m_CurrentClickTarget = m_NumberButtonIst [i];
				// Button names are an index plus m_IndexOffset, so this parse yields the piece
				// count; index 2 gives 5.
				m_CurrentClickTargetNumber = int.Parse (m_CurrentClickTarget.name);
				m_CurrentClickTarget.transform.Find ("Rim").gameObject.SetActive (false);
				iTween.MoveTo (m_CurrentClickTarget, iTween.Hash ("position", m_NumberButtonGoalDot.transform.position, "speed", 6, "delay", 1, "easeType", iTween.EaseType.linear, "oncomplete", "MoveCurrentNumberButton", "oncompleteparams", m_CurrentClickTarget, "oncompletetarget", this.gameObject));
			}	
		}
	}

	//缩小到完全不显示
	private void Hide(GameObject I){
		// Shared oncomplete target for buttons, sprites and backgrounds that have been shrunk or
		// faded out.
		I.SetActive (false);
	}
	//点击移动参考物体动态
	private void MoveCurrentNumberButton(GameObject I){
		// Fades out the pressed button's Idle sprite and deactivates it, then starts MoveTarget
		// one second later.
		iTween.ColorTo (I.transform.Find ("Idle").gameObject, iTween.Hash ("a", 0.0f, "time", 0.5f, "oncomplete", "Hide", "oncompleteparams", I.transform.Find ("Idle").gameObject, "oncompletetarget", this.gameObject));
		Invoke ("MoveTarget", 1f);
	}
	//移动当前物体的动态
	private void MoveTarget(){
		// Turns the button's texts blue and slides the target object and its background 2 units
		// left at speed 3.5 after half a second; only the object's tween carries the chain on.
		m_CurrentClickTarget.transform.Find ("Text/NumberText").GetComponent<TextMesh>().color = new Color32 (80, 166, 255, 255);
		m_CurrentClickTarget.transform.Find ("Text/TypeText").GetComponent<TextMesh>().color = new Color32 (80, 166, 255, 255);
		iTween.MoveBy (m_ELASTargetObject, iTween.Hash ("x", -2, "speed", 3.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "MoveTargetAfter", "oncompletetarget", this.gameObject));
		iTween.MoveBy (m_ELASTargetObjectBG, iTween.Hash ("x", -2, "speed", 3.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
	}
	//淡出目标背景
	private void MoveTargetAfter(){
		// Fades out the background, greys the type text and lifts the number text to y 1 before
		// AgainMoveText.
		iTween.ColorTo (m_ELASTargetObjectBG, iTween.Hash ("a", 0.0f, "time", 0.5f, "delay", 0.5f, "oncomplete", "Hide", "oncompleteparams", m_ELASTargetObjectBG, "oncompletetarget", this.gameObject));
		m_CurrentClickTarget.transform.Find ("Text/TypeText").GetComponent<TextMesh>().color = new Color32 (51, 51, 51, 255);
		//动态回到原先界面（按钮）
		iTween.MoveTo (m_CurrentClickTarget.transform.Find ("Text/NumberText").gameObject, iTween.Hash ("y", 1, "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "AgainMoveText", "oncompletetarget", this.gameObject));
	}

	private void AgainMoveText(){
		// Rewrites the number text with the button's name, swaps the text colours back and moves
		// the type text to (-3, 1, 0); a half-second wait then leads to ProduceMeasureTarget.
		m_CurrentClickTarget.transform.Find ("Text/NumberText").GetComponent<TextMesh>().text = m_CurrentClickTarget.name;
		m_CurrentClickTarget.transform.Find ("Text/NumberText").GetComponent<TextMesh>().color = new Color32 (51, 51, 51, 255);
		m_CurrentClickTarget.transform.Find ("Text/TypeText").GetComponent<TextMesh>().color = new Color32 (80, 166, 255, 255);
		iTween.MoveTo (m_CurrentClickTarget.transform.Find ("Text/TypeText").gameObject, iTween.Hash ("position", new Vector3(-3f, 1f, 0f), "time", 1, "delay", 1, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeProduceMeasureTarget", "oncompletetarget", this.gameObject));
	}

	private void InvokeProduceMeasureTarget(){
		Invoke ("ProduceMeasureTarget", 0.5f);
	}

	//产生测量物体
	private void ProduceMeasureTarget(){
		// Spawns one piece per unit of the button's number, centred vertically around (-3, 1.2) in
		// the select group, turns on the per-frame lines, splits right pieces from error pieces
		// and starts the coroutine that moves the right ones.
		m_CurrentClickTarget.transform.Find ("Text/TypeText").gameObject.SetActive (false);
		InitSelectTarget (m_CurrentClickTargetNumber, new Vector3(-3f, 1.2f, 0f), 1);

		//设置连线
		m_IsSetLine = true;

		Distinguish_Right_Error_Dot ();

		StartCoroutine (MoveToTargetRelativelyTargetDot ());
	}

	//区别正确和错误的次数
	private void Distinguish_Right_Error_Dot(){
		// Right pieces are the first ones up to the number of target dots, and the rest become
		// error pieces; with 3 pieces and 4 dots, all 3 are right and none is an error, which
		// TargetJudge then treats as too few.
		if (m_SelectTargetIst.Count <= m_AllTargetDotIst.Count) {
			for (int i = 0; i < m_SelectTargetIst.Count; i++) {
				m_RightTargetIst.Add (m_SelectTargetIst [i]);
			}

		} else {
			for (int i = 0; i < m_AllTargetDotIst.Count; i++) {
				m_RightTargetIst.Add (m_SelectTargetIst [i]);
			}
			for (int i = m_AllTargetDotIst.Count; i < m_SelectTargetIst.Count; i++) {
				m_ErrorTargetIst.Add (m_SelectTargetIst [i]);
			}
		}
	}

	//移动选择目标过去，做结束游戏的准备
	IEnumerator MoveToTargetRelativelyTargetDot(){

		// Shows the lines for one second, then removes them, fades the number text to alpha 0.2
		// and sends the right pieces to the target dots.
		yield return new WaitForSeconds (1f);

		m_IsSetLine = false;
		ClearLine ();
        iTween.ColorTo (m_CurrentClickTarget.transform.Find ("Text/NumberText").gameObject, iTween.Hash ("a", 0.2f, "time", 1, "delay", 0.5f));

		MoveRightTargetList (m_RightTargetIst, m_AllTargetDotIst, m_CurrentType [m_currentTest]);
	}

	/// <summary>
	/// Moves and rotates piece i to dot i over one second, each piece starting 0.1 seconds after
	/// the one before; with four pieces the last starts at 0.8 seconds. Only the last piece's tween
	/// calls the next step, chosen by mode, and targetIst must hold at least Ist.Count dots, which
	/// the split in Distinguish_Right_Error_Dot ensures.
	/// </summary>
	private void MoveRightTargetList(List<GameObject> Ist,List<GameObject> targetIst, int StateType){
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

	//显示移动完成后的相对正确选择物体，去区分对错
	private void ShowRelativelyTargetSide(){
		int StatePath = 0;
		// Group 0 reads the three-length rows of m_SideLong, and every other group reads the
		// four-length rows. Only side mode reaches this, so groups 0 and 1 at levels 0, 2 and 3 are
		// where it is used.
		if (m_TargetIndex [m_currentTest] [0] == 0) {
			StatePath = 0;
		} else {
			StatePath = 1;
		}
			
		// Stretches each right piece's Enter child along y to its m_SideLong length over one
		// second after a half-second delay; the row must hold at least as many entries as there
		// are right pieces. For example, group 0, type 1 gives 3.2, 3.2 and 4.2.
		for (int i = 0; i < m_RightTargetIst.Count; i++) {
			if (i == m_RightTargetIst.Count - 1) {
				iTween.ScaleTo (m_RightTargetIst [i].transform.Find ("Enter").gameObject, iTween.Hash ("y", m_SideLong [StatePath] [m_TargetTypeIndex [m_currentTest]] [i], "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
			} else {
				iTween.ScaleTo (m_RightTargetIst [i].transform.Find ("Enter").gameObject, iTween.Hash ("y", m_SideLong [StatePath] [m_TargetTypeIndex [m_currentTest]] [i], "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}	
	}

	//显示移动完成后的相对正确选择物体，去区分对错
	private void ShowRelativelyTargetAngle(){
		// Corner mode: fades out each piece's Enter sprite while its Target child, which holds the
		// angle sprite, fades in from transparent; the last piece's fade carries the chain on.
		for (int i = 0; i < m_RightTargetIst.Count; i++) {
			iTween.ColorTo (m_RightTargetIst [i].transform.Find ("Enter").gameObject, iTween.Hash ("a", 0f, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			m_RightTargetIst [i].transform.Find ("Target").gameObject.SetActive (true);
			if (i == m_RightTargetIst.Count - 1) {
				iTween.ColorFrom (m_RightTargetIst [i].transform.Find ("Target").gameObject, iTween.Hash ("a", 0.0f, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveToTargetRelativelyCloseDot", "oncompletetarget", this.gameObject));
			} else {
				iTween.ColorFrom (m_RightTargetIst [i].transform.Find ("Target").gameObject, iTween.Hash ("a", 0.0f, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
			}
		}	
	}

	//做出相对选择好正确物体的移动动态去区分对错
	private void MoveToTargetRelativelyCloseDot(){
		// Moves and rotates right piece i to close dot i in half a second, and the last one's
		// tween calls TargetJudge; because this indexes m_AllCloseDotIst by right-piece index,
		// there must be at least as many close dots as right pieces.
		for (int i = 0; i < m_RightTargetIst.Count; i++) {
			if (i == m_RightTargetIst.Count - 1) {
				iTween.MoveTo (m_RightTargetIst [i], iTween.Hash ("position", m_AllCloseDotIst [i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "TargetJudge", "oncompletetarget", this.gameObject));
			} else {
				iTween.MoveTo (m_RightTargetIst [i], iTween.Hash ("position", m_AllCloseDotIst [i].transform.position, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
			}
			iTween.RotateTo (m_RightTargetIst [i], iTween.Hash ("rotation", m_AllCloseDotIst [i].transform.eulerAngles, "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.linear));
		}
	}

	//正确个数判定 
	private void TargetJudge(){
		// Equal counts: shows the object's Target child, fades its Fill in and its Rim and the
		// pieces out, then checks for surplus pieces after 3.5 seconds. Fewer right pieces than
		// close dots: the right pieces flicker and ErrorDropOut drops the object.
		if (m_RightTargetIst.Count == m_AllCloseDotIst.Count) {
			// 颜色闭合
	        m_ELASTargetObject.transform.Find("Target").gameObject.SetActive (true);
	        iTween.ColorFrom (m_ELASTargetObject.transform.Find ("Target").gameObject, iTween.Hash ("a", 0, "time", 0.5f, "delay", 0.5f));
			m_ELASTargetObject.transform.Find ("Fill").gameObject.SetActive(true);
			iTween.ColorFrom (m_ELASTargetObject.transform.Find ("Fill").gameObject, iTween.Hash ("a", 0, "time", 1, "delay", 2, "easeType", iTween.EaseType.linear));
			iTween.ColorTo (m_ELASTargetObject.transform.Find ("Rim").gameObject, iTween.Hash ("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_ELASTargetObject.transform.Find ("Rim").gameObject, "oncompletetarget", this.gameObject));
			//颜色闭合的同时生成的闭合物体
			for (int i = 0; i < m_RightTargetIst.Count; i++) {
				iTween.ColorTo (m_RightTargetIst [i], iTween.Hash ("a", 0, "time", 0.5f, "delay", 1, "oncompete", "Hide", "oncompleteparams", m_RightTargetIst [i], "oncompletetarget", this.gameObject));
			}

			Invoke ("ErrorJudge", 3.5f);

		} else if (m_RightTargetIst.Count < m_AllCloseDotIst.Count) {

			if (m_CurrentType [m_currentTest] == 0) {
                StartCoroutine(ErrorFlicker(m_RightTargetIst, "Enter", 0.25f));
            } else if (m_CurrentType [m_currentTest] == 1) {
                StartCoroutine (ErrorFlicker (m_RightTargetIst, "Target/AngleTarget", 0.25f));
			}
		}
	}

	/// <summary>
	/// Surplus pieces flicker and fall; with none, the answer is marked correct and Finish runs
	/// half a second later.
	/// </summary>
	private void ErrorJudge(){
		if (m_ErrorTargetIst.Count > 0) {
			StartCoroutine (ErrorFlicker (m_ErrorTargetIst, "Enter", 0.25f));
		} else {
			m_currentTestIsCorrect = true;
			InvokeFinish ();
		}
	}

    /// <summary>
    /// Waits 1.5 seconds, then sets the sprite at Path on each piece to the error colour, the
    /// change colour and the error colour again, FlickerTime apart; with 0.25 this ends 2.25
    /// seconds after the start, and ErrorDropOut follows.
    /// </summary>
    IEnumerator ErrorFlicker(List<GameObject> Ist, string Path, float FlickerTime)
    {
        yield return new WaitForSeconds (1.5f);
        for (int i = 0; i < Ist.Count; i++) {
			Ist [i].transform.Find (Path).GetComponent<SpriteRenderer> ().color = m_TargetErrorColor;
		}
		yield return new WaitForSeconds (FlickerTime);

		for (int i = 0; i < Ist.Count; i++) {
			Ist [i].transform.Find (Path).GetComponent<SpriteRenderer> ().color = m_TargetChangeColor;
		}

        yield return new WaitForSeconds(FlickerTime);
		for (int i = 0; i < Ist.Count; i++) {
			Ist [i].transform.Find (Path).GetComponent<SpriteRenderer> ().color = m_TargetErrorColor;
		}

        yield return new WaitForSeconds(FlickerTime);

        ErrorDropOut(m_CurrentType[m_currentTest]);
    }

    /// <summary>
    /// Marks the answer wrong, drops whatever was wrong onto the ground and sets m_ErrorGoalDot,
    /// where FailedEffect later puts the beacon. The too-few case is checked first and drops the
    /// whole object and select group; otherwise the surplus pieces fall, handled by mode.
    /// </summary>
    private void ErrorDropOut(int type)
    {
        m_currentTestIsCorrect = false;
		if (m_RightTargetIst.Count < m_AllCloseDotIst.Count) {
			// The beacon spot is the left edge of the object's Target sprite, at y 0.
			m_ErrorGoalDot.transform.position = new Vector3 (m_ELASTargetObject.transform.Find ("Target").GetComponent<SpriteRenderer> ().bounds.min.x, 0f, 0f);
			// The object's centre drops to the ground's y plus the Target sprite's half height,
			// and the group drops one unit lower; the group's tween leads to InvokeFinish.
			float ELASTargetLocalPosY = m_ELASGround.transform.position.y + m_ELASTargetObject.transform.Find ("Target").GetComponent<SpriteRenderer> ().bounds.extents.y;
			iTween.MoveTo (m_ELASTargetObject, iTween.Hash ("y", ELASTargetLocalPosY, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo (m_SelectTargetGroup, iTween.Hash ("y", ELASTargetLocalPosY - 1f, "time", 1, "delay", 0.5f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
		} else if (type == 0) {

			// Side mode: the beacon x is -3.1 minus the first surplus piece's Enter half height.
			m_ErrorGoalDot.transform.position = new Vector3 (-3.1f - m_ErrorTargetIst [0].transform.Find ("Enter").GetComponent<SpriteRenderer> ().bounds.extents.y, 0f, 0f);
			// Piece i lands at this height plus 0.14 × i, so three pieces stack at offsets 0, 0.14
			// and 0.28; each starts 0.1 seconds after the one before, and only the last one's
			// tween calls InvokeFinish.
			float ELASErrorTargetLocalPosY = m_ELASGround.transform.position.y + m_ErrorTargetIst [0].transform.Find ("Enter").GetComponent<SpriteRenderer> ().bounds.extents.x;
			for (int i = 0; i < m_ErrorTargetIst.Count; i++) {

				if (i == 0) {
					if (i == m_ErrorTargetIst.Count - 1) {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ELASErrorTargetLocalPosY, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					} else {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ELASErrorTargetLocalPosY, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				} else {
					if (i == m_ErrorTargetIst.Count - 1) {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ELASErrorTargetLocalPosY + i * 0.14f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					} else {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ELASErrorTargetLocalPosY + i * 0.14f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				}
			}
		} else if (type == 1) {

			// Corner mode uses the Enter half width for the beacon, the full Enter height for the
			// landing y, and stacks pieces 0.18 apart.
			m_ErrorGoalDot.transform.position = new Vector3 (-3.1f - m_ErrorTargetIst [0].transform.Find ("Enter").GetComponent<SpriteRenderer> ().bounds.extents.x, 0f, 0f);
			float ELASErrorTargetLocalPosY = m_ELASGround.transform.position.y + m_ErrorTargetIst [0].transform.Find ("Enter").GetComponent<SpriteRenderer> ().bounds.size.y;
			for (int i = 0; i < m_ErrorTargetIst.Count; i++) {

				if (i == 0) {
					if (i == m_ErrorTargetIst.Count - 1) {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ELASErrorTargetLocalPosY, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					} else {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ELASErrorTargetLocalPosY, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				} else {
					if (i == m_ErrorTargetIst.Count - 1) {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ELASErrorTargetLocalPosY + i * 0.18f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", this.gameObject));
					} else {
						iTween.MoveTo (m_ErrorTargetIst [i], iTween.Hash ("y", ELASErrorTargetLocalPosY + i * 0.18f, "time", 1, "delay", 0.5f + i * 0.1f, "easeType", iTween.EaseType.easeInBack));
					}
				}
			}
		}
    }

	//------------------------------------------------游戏结束动画
	private void InvokeFinish(){
		// A half-second pause before Finish.
		Invoke ("Finish", 0.5f);
	}
		
	private void Finish()
	{
		// Shows the player again. A correct answer advances m_currentTest and reports progress as
		// tests done over m_maxTest, so after the third success it reports 3/7 ≈ 0.43; a wrong
		// answer keeps the test index, lights the middle beacon at m_ErrorGoalDot and reports
		// failure.
		p_player.SetActive (true);
		if(m_currentTestIsCorrect)
		{ 
			m_currentTest++;
			float t_percentOfSectionComplete = ((float)m_currentTest) / ((float)m_maxTest);
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(t_percentOfSectionComplete);
		}else{
			UpdatePlayerOnSuccess();
			p_beaconMiddle.SetActive(true);
			FailedEffect ();
			
			UpdateStatusBarOnFailure();
		}
	}

	private void FailedEffect(){
		// ErrorDropOut placed m_ErrorGoalDot for this answer.
		p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;
	}

	#endregion
	#region Helper Methods
	/// <summary>
	/// Destroys the target object, its background and the three groups, taking the pieces and
	/// buttons under them, and empties each per-test list so the next build starts empty.
	/// </summary>
	private void ClearALLTarget(){
		if (m_ELASTargetObjectBG != null) {
			Destroy (m_ELASTargetObjectBG);
		}
		if (m_ELASTargetObject != null) {
			Destroy (m_ELASTargetObject);
		}

		if (m_SelectTargetGroup != null) {
			Destroy (m_SelectTargetGroup);
		}

		if (m_TargetButtonGroup != null) {
			Destroy (m_TargetButtonGroup);
		}

		if (m_NumberButtonGroup != null) {
			Destroy (m_NumberButtonGroup);
		}

		m_SelectTargetIst.Clear ();
		m_NumberButtonIst.Clear ();
		m_AllTargetDotIst.Clear ();
		m_AllCloseDotIst.Clear ();
		m_RightTargetIst.Clear ();
		m_ErrorTargetIst.Clear ();
	}

	//刷新界面==去掉原有target，其他真个组里内容自动被删除了
	protected override void NewTest()
    {
		// The teardown must come before BuildSectionUI, which creates new groups and refills the
		// lists; the two flags are reset so the rebuilt test accepts input.
		ClearALLTarget ();

        m_duringAnimation = false;
        m_IsSelectButtonClick = null;
       
		BuildSectionUI ();
	}

	/// <summary>
	/// Layout modes: ArrangeTarget handles the two OneRow values and CentreArrangeTarget the two
	/// Centre values.
	/// </summary>
	private enum ArrangeType{
		OneRowRandomNumHorizontal,
		OneRowRandomNumVertical,
		CentreArrangeHorizontal,
		CentreArrangeVertical,
		MoreRowFixedNumHorizontal,
		MoreRowFixedNumVertical,
	}
    #endregion
}
