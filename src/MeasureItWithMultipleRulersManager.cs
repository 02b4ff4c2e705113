/*
 * Runs a measuring exercise built from addition. In each of m_maxTest rounds a target has to be
 * covered by two rulers whose lengths the child picks on number buttons, one world unit per ruler
 * cell. Start loads the prefabs, sets fonts and the background, draws every round's numbers up
 * front in InitGameVariables, and then builds the round in BuildSectionUI; NewTest tears the round
 * down and builds it again. A button pick starts a chain of iTween oncomplete callbacks: Hide,
 * InvokeAI, ShowRightText, ClickEvent, MoveText, AfterMoveDrawLine, CorrectOffset, ShowChild,
 * MoveSelectText, JudgText and Finish. m_currentLevel (0 to 3) decides which ruler is fixed and
 * which value the child chooses, and m_duringAnimation shuts out input until the next NewTest.
 */
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Levels as the code sets them up. Level 0 has a fixed gray addend ruler and the child picks the
/// augend. Level 1 has a fixed gray augend ruler and the child picks the addend. Level 2 needs two
/// picks on two yellow rulers, addend first. Level 3 needs a single pick whose value alone must
/// equal the target.
/// </summary>
public class MeasureItWithMultipleRulersManager : SectionManager {
	private GameObject m_buttonName;
	private float m_targetborderX;
	private float m_targetborderY;
	private GameObject m_IsClickButton;
	/// <summary>
	/// Value read from the first button picked. It becomes the addend, or at level 0 the augend.
	/// </summary>
	private int m_fristNumber;
	/// <summary>
	/// Value read from the second pick. Only level 2 sets m_IsAugEnd, so only level 2 fills this.
	/// </summary>
	private int m_secondNumber;
	private float m_AddendOffset;
	private float m_augendOffset;
	/// <summary>
	/// Numbers actually used in the sum. ClickAndStartAI sets them, ShowEqualResultText adds them
	/// up, and ShowChild compares them against m_objects. NewTest resets both to 0.
	/// </summary>
	private int m_AddselectedNum;
	private int m_AugselectedNum;
	/// <summary>
	/// Rounds per session. It sizes the per-round arrays and is the denominator of the progress
	/// fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentLevel;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Exclusive upper bound for Random.Range on ints, so target lengths never exceed 9.
	/// </summary>
	private int m_maxResult = 10;
	/// <summary>
	/// Per round, an index into m_RulerUnitTypeIst. It picks both the unit label and the group of
	/// target sprites for that unit.
	/// </summary>
	private int[] m_btnUnits;
	/// <summary>
	/// Per round, the target length in ruler cells. It is also the spacing between the dotted
	/// markers and the correct sum.
	/// </summary>
	private int[] m_objects;
	/// <summary>
	/// Per round addend. At level 0 it is the fixed gray ruler's length; at levels 2 and 3 it is
	/// also the top enabled button for level 2.
	/// </summary>
	private int[] m_addends;
	/// <summary>
	/// Per round augend. At level 0 it is fixed at 5 and gives the number of enabled buttons; at
	/// level 1 it is the fixed gray ruler's length.
	/// </summary>
	private int[] m_augends;
	/// <summary>
	/// Scratch values for the reroll loops in InitGameVariables. They are kept as fields but are
	/// only meaningful inside that method.
	/// </summary>
	private int rulerUnitTemp;
	private int augendTemp;
	private int addendTemp;
	private int objectTemp;
	/// <summary>
	/// The VectorLine drawn most recently. SetLine replaces it every frame while m_IsLine is set.
	/// </summary>
	private VectorLine m_line;
	private List<VectorLine> m_listLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer reused by SetLine. Index 0 is the start dot and index 1 the moving end dot.
	/// </summary>
	private List<Vector2> m_linePos = new List<Vector2>(){
		Vector2.zero,
		Vector2.zero
	};
	/// <summary>
	/// Set by the second pick at level 2. ShowEqualResultText and ClickEvent then treat level 2 the
	/// same as levels 0 and 1.
	/// </summary>
	private bool m_IsAccomplish;
	/// <summary>
	/// Tells the button handlers whether a pick goes into m_fristNumber (false) or m_secondNumber
	/// (true). Only level 2 sets it, after the first pick.
	/// </summary>
	private bool m_IsAugEnd;
	private bool m_IsLine;//画线bool
	private bool m_IsAdd;
	/// <summary>
	/// Set when the result animation starts and cleared only in NewTest. While it is set,
	/// MouseActions and RedoCurrentTest ignore input.
	/// </summary>
	private bool m_duringAnimation;//动画播放bool
	/// <summary>
	/// Locks picking after a button is pressed, so one press starts exactly one animation chain.
	/// Level 2 clears it after the first pick to allow the second.
	/// </summary>
	private bool m_IsTwoClick;//是否点击第二个按钮

	private GameObject m_RulersGroundPrefab;
	private GameObject m_DottedlinePrefab;
	private GameObject m_FunctionGotPrefab;
	private GameObject m_YellowRulerPrefab;
	private GameObject m_GrayRulerPrefab;
	private GameObject m_AddBracketPrefab;
	private GameObject m_SelectButtonPrefab;
	private GameObject m_FillPrefab;
	private GameObject m_TextMeshPrefab;
	private GameObject m_AddSignPrefab;
	private GameObject m_MeasureTargetPrefab;
	private GameObject m_MeasurePlatformPrefab;
	private GameObject m_dottedlineL;
	private GameObject m_dottedlineR;
	private GameObject m_FunctionGot;
	private GameObject m_SelectButton;
	private GameObject m_Arrows;
	private GameObject m_SelectButtonManager;
	private GameObject m_AddendRuler;
	private GameObject m_AugendRuler;
	private GameObject m_Fill;
	private GameObject m_MeasurePlatform;
	private GameObject m_MeasureTarget;
	private GameObject m_AddBracket;
	private GameObject m_FourShowTextMesh;
	private GameObject m_ResultTextMesh;
	private GameObject m_AddendTextMesh;
	private GameObject m_AugendTextMesh;
	private GameObject m_AddSign;
	private GameObject m_RightUnitText;
	private GameObject m_RightResultText;
	private GameObject m_SelectResultText;
	private GameObject m_RulersGround;
	private GameObject m_Dottedline;
	private GameObject m_AddendStratDotText;
	private GameObject m_augendStratDotText;
	private GameObject m_AddendrulerBackGround;
	private GameObject m_AugendrulerBackGround;
	private GameObject m_AddendRulerChild;//AddendRulerChild标尺每格的框
	private GameObject m_AddendRulerJag;//添加数的标尺每格
	private GameObject m_AugendRulerChild;
	private GameObject m_AugendRulerJag;
	/// <summary>
	/// Numeric value of the text that is flying to a ruler. AfterMoveDrawLine uses it as the number
	/// of units the line end travels.
	/// </summary>
	private int m_moveTextNum;
	private GameObject m_moveText;
	private GameObject m_moveTextTarget;
	private GameObject m_LineStartDot;
	private GameObject m_LineEndDot;

	private GameObject m_excessGroup;
	private GameObject m_excessGroupBelow;
	private GameObject m_AddendRulerGroup;
	private GameObject m_AugendRulerGroup;
	private GameObject m_TextGroup;
	/// <summary>
	/// Holds the two blank placeholders made in InitExtraDate. ClickAndStartAI hides them as slots
	/// are filled, and ClearALLTarget reads indices 0 and 1, so it expects exactly two.
	/// </summary>
	private List<GameObject> m_FillIst = new List<GameObject>();
	private List<Transform> m_SelectButtonChildIst = new List<Transform>();
	private List<Transform> m_AddendRulerChildIst = new List<Transform>();
	private List<Transform> m_AddendRulerJagIst = new List<Transform>();
	private List<Transform> m_AugendRulerChildIst = new List<Transform>();
	private List<Transform> m_AugendRulerJagIst = new List<Transform>();
	/// <summary>
	/// Unit labels indexed by m_btnUnits. InitBackGround fills them, and InitGameVariables needs
	/// their Count before any round is generated.
	/// </summary>
	private List<string> m_RulerUnitTypeIst = new List<string> ();
	/// <summary>
	/// One child of the target prefab per unit, in the same order as m_RulerUnitTypeIst. Each child
	/// holds the targets of every length for that unit.
	/// </summary>
	private List<GameObject> m_TargetTypeIst = new List<GameObject> ();
	/// <summary>
	/// Targets of the current round's unit. It is appended to by FindTargetTypeAndLength and
	/// emptied in ClearALLTarget, so it must be filled once per round.
	/// </summary>
	private List<GameObject> m_TargetLengthIst = new List<GameObject> ();

	private GameObject m_MoveGoalDot;
	private GameObject m_DottedLineGoalDot;
	private GameObject m_RulerGoalDot;
	private GameObject m_RulerSecondGoalDot;
	private GameObject m_PlatformGoalDot;
	private GameObject m_TargetGoalDot;
	private GameObject m_ButtonGoalDot;
	private GameObject m_WaitSelectGoalDot;
	private GameObject m_SelectButtonGoalDot;
	private GameObject m_ResultGoalDot;
	private GameObject m_ResultJudgeGoalDot;
	private GameObject m_dotEndGoal;

	/// <summary>
	/// Blue used for the line setting; the same RGB value also recolors the dotted markers and the
	/// correct answer when a result is shown.
	/// </summary>
	private Color32 m_SetLineColor = new Color32 (60, 120, 210, 255);
	private Color32 m_DottedLineColor = new Color32 (51, 51, 51, 255);
	private Color32 m_TextColor = new Color32 (51, 51, 51, 255);
	private Color32 m_ChangeDottedLineColor = new Color32 (60, 120, 210, 255);

	private GameObject m_BackGroundPrefab;
	private GameObject m_BackGround;
	private GameObject m_BackGroundTop;

	public MeasureItWithMultipleRulersManager () {
	}

	// Use this for initialization
	private void Start () {
		// The base UI has to exist first, because InitBackGround positions p_statusBar.
		BuildCommonUI ();
		m_currentTest = 0;
		// The prefabs must be loaded before InitAllfont edits them and before InitBackGround
		// instantiates them.
		LoadAssetBundle ();
		InitAllfont ();
		InitBackGround ();
		// Runs after InitBackGround because its random unit index is drawn over
		// m_RulerUnitTypeIst.Count, which is empty until then.
		InitGameVariables ();
		BuildSectionUI ();
	}
	
	private void Update () {
		// While the base class blocks input, neither the line redraw nor the ruler clamp runs.
		if (p_blocked) {
			return;
		}
		if (m_IsLine) {
			// Rebuilds the line every frame so that it follows m_LineEndDot while iTween moves
			// that dot.
			SetLine (m_LineStartDot, m_LineEndDot);
		}
		// Keeps each draggable ruler inside its horizontal range after any drag this frame.
		RulerClamp ();
	}

	protected override void LoadAssetBundle () {
		// Asset names must match entries in the bundle the base class supplies as p_assetBundle. A
		// missing name leaves the field null and fails later, at first use.
		m_AddSignPrefab = p_assetBundle.LoadAsset<GameObject> ("Add");
		m_FunctionGotPrefab = p_assetBundle.LoadAsset<GameObject> ("RulersFunctionGot");
		m_YellowRulerPrefab = p_assetBundle.LoadAsset<GameObject> ("YellowRuler");
		m_GrayRulerPrefab = p_assetBundle.LoadAsset<GameObject> ("GrayRuler");
		m_AddBracketPrefab = p_assetBundle.LoadAsset<GameObject> ("AddBracket");
		m_SelectButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("SelectButton");
		m_FillPrefab = p_assetBundle.LoadAsset<GameObject> ("Fill");
		m_TextMeshPrefab = p_assetBundle.LoadAsset<GameObject> ("RulerTextMesh");
		m_MeasurePlatformPrefab = p_assetBundle.LoadAsset<GameObject> ("MeasurePlatform");
		m_MeasureTargetPrefab = p_assetBundle.LoadAsset<GameObject> ("MeasureTarget");
		m_DottedlinePrefab = p_assetBundle.LoadAsset<GameObject> ("Dottedline");
		m_RulersGroundPrefab = p_assetBundle.LoadAsset<GameObject> ("RulersGround");

		m_BackGroundPrefab = p_assetBundle.LoadAsset<GameObject> ("BG_3");
	}

	private void InitAllfont () {
		// Changes the prefab assets themselves, so every later Instantiate inherits the font,
		// material and sorting order without setting them per instance.
		m_TextMeshPrefab.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_TextMeshPrefab.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		m_TextMeshPrefab.GetComponent<SetSortingOrder> ().sortingOrder = 10;

		// Every number button under ButtonManager needs the font on its Number child. The child
		// lookups expect that exact hierarchy.
		foreach (Transform child in m_SelectButtonPrefab.transform.Find("ButtonManager")) {
			child.Find ("Number").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
			child.Find ("Number").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		}
		m_YellowRulerPrefab.transform.Find ("StartDotText").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_YellowRulerPrefab.transform.Find ("StartDotText").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;

		m_GrayRulerPrefab.transform.Find ("StartDotText").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_GrayRulerPrefab.transform.Find ("StartDotText").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;

		m_AddBracketPrefab.transform.Find ("AddendText").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_AddBracketPrefab.transform.Find ("AddendText").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;

		m_AddBracketPrefab.transform.Find ("AugendText").GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_AddBracketPrefab.transform.Find ("AugendText").GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	/// <summary>
	/// 更换背景的方法
	/// </summary>
	private void ChangeBackGround (GameObject BG) {
		// Reuses the scene's existing Background object and only swaps its sprite; the lookup
		// needs an object with that exact name in the scene.
		m_BackGround = GameObject.Find ("Background");
		m_BackGround.GetComponent<SpriteRenderer> ().sprite = BG.GetComponent<SpriteRenderer> ().sprite;
		m_BackGround.GetComponent<SpriteRenderer> ().sortingOrder = 0;
		// An optional Top child in the background prefab becomes an overlay at sorting order 90,
		// placed so its top edge sits at y = 6.
		if (BG.transform.Find ("Top") != null) {
			m_BackGroundTop = new GameObject ("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer> ();
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sprite = BG.transform.Find ("Top").GetComponent<SpriteRenderer> ().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer> ().sortingOrder = 90;
			m_BackGroundTop.transform.parent = m_BackGround.transform;

			// Subtracting the half height puts the sprite's top edge at local y 6 rather than its
			// center.
			m_BackGroundTop.transform.localPosition = new Vector3 (0, 6 - m_BackGroundTop.GetComponent<Renderer> ().bounds.extents.y, 0);
		} else {
			Debug.Log ("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	/// <summary>
	/// 初始化背景
	/// </summary>
	private void InitBackGround () {

		//更换背景
		ChangeBackGround (m_BackGroundPrefab);

		float statusPadding = 6;

		// Same top-edge placement as the background overlay: the status bar's top sits at y = 6.
		p_statusBar.transform.position = new Vector3 (0, statusPadding - p_statusBar.GetComponent<Renderer> ().bounds.extents.y, 0);

		// Collects one child per unit. Their order must match the unit labels added below, because
		// m_btnUnits indexes both.
		foreach (Transform child in m_MeasureTargetPrefab.transform) {
			m_TargetTypeIst.Add (child.gameObject);
		}
		m_RulersGround = Instantiate (m_RulersGroundPrefab);
		m_RulersGround.name = "RulersGround";
		// Scaling by 16 on x stretches the ground strip, and its bottom edge is then set at y =
		// -6.
		m_RulersGround.transform.localScale = new Vector3 (16, 1, 1);
		m_RulersGround.transform.position = new Vector3 (0, -6 + m_RulersGround.GetComponent<SpriteRenderer> ().bounds.extents.y, 0);


		//已得
		m_FunctionGot = Instantiate (m_FunctionGotPrefab);
		m_FunctionGot.name = "FunctionGot";
		m_FunctionGot.transform.position = Vector3.zero;
		// Width and height of one yellow ruler cell, measured from the prefab.
		m_targetborderX = m_YellowRulerPrefab.transform.Find ("YellowRulerChild/1").GetComponent<SpriteRenderer> ().bounds.size.x;
		m_targetborderY = m_YellowRulerPrefab.transform.Find ("YellowRulerChild/1").GetComponent<SpriteRenderer> ().bounds.size.y;

		// Unit labels shown on the rulers and after the correct answer. The list order must match
		// the children of the target prefab.
		m_RulerUnitTypeIst.Add ("厘米");
		m_RulerUnitTypeIst.Add ("寸");
		m_RulerUnitTypeIst.Add ("分米");
		m_RulerUnitTypeIst.Add ("尺");
		m_RulerUnitTypeIst.Add ("米");
	}
	/// <summary>
	/// 对每关的参数初始化
	/// </summary>
	protected override void InitGameVariables () {
		m_currentLevel = GameController.Instance.currentLevel;
		// All rounds are generated at once, so a redo or a new round reuses the same numbers for
		// the same m_currentTest.
		m_objects = new int[m_maxTest];
		m_addends = new int[m_maxTest];
		m_augends = new int[m_maxTest];
		m_btnUnits = new int[m_maxTest];
		bool bl1 = false;
		bool bl2 = false;
		bool bl3 = false;
		bool bl4 = false;
		//第一关按1,2,3,4分类
		for (int levelTestIndex = 0; levelTestIndex < m_maxTest; levelTestIndex++) {
			bl1 = true;
			while (bl1) {
				// Rerolls the unit until it differs from the previous round's unit. Round 0 takes
				// the first draw.
				rulerUnitTemp = Random.Range (0, m_RulerUnitTypeIst.Count);
				if (levelTestIndex == 0) {
					m_btnUnits [levelTestIndex] = rulerUnitTemp;
					bl1 = false;
				} else if (levelTestIndex > 0 && m_btnUnits [levelTestIndex - 1] != rulerUnitTemp) {
					m_btnUnits [levelTestIndex] = rulerUnitTemp;
					bl1 = false;
				}

			}
			
			bl4 = true;
			while (bl4) {
				// With m_maxTest 7, 7 / 2 is 3 in integer division. Rounds 0 to 2 draw target
				// lengths 3 to 9, and rounds 3 to 6 draw 5 to 9. Each length must differ from the
				// previous round's.
				if (levelTestIndex < m_maxTest / 2) {
					objectTemp = Random.Range (3, m_maxResult);
				} else if (levelTestIndex >= m_maxTest / 2) {
					objectTemp = Random.Range (5, m_maxResult);
				}
				
				if (levelTestIndex == 0) {
					m_objects [levelTestIndex] = objectTemp;
					bl4 = false;
				} else if (levelTestIndex > 0 && m_objects [levelTestIndex - 1] != objectTemp) {
					m_objects [levelTestIndex] = objectTemp;
					bl4 = false;
				}
			}
			
			if (m_currentLevel == 0) {
				bl2 = true;
				while (bl2) {
					// Level 0 addend, with an exclusive upper bound so the addend is always
					// smaller than the target. A target of 5 or less gives 1 to target-1; a larger
					// target gives 4 to target-1. The retry compares the draw with the previous
					// round's target length, not with its addend.
					if (m_objects [levelTestIndex] <= 5) {
						addendTemp = Random.Range (1, m_objects [levelTestIndex]);
					} else if (m_objects [levelTestIndex] > 5) {
						addendTemp = Random.Range (4, m_objects [levelTestIndex]);
					}
					
					if (levelTestIndex == 0) {
						m_addends [levelTestIndex] = addendTemp;
						bl2 = false;
					} else if (levelTestIndex > 0 && m_objects [levelTestIndex - 1] != addendTemp) {
						m_addends [levelTestIndex] = addendTemp;
						bl2 = false;
					}
				}
			} else if (m_currentLevel == 1) {
				// Level 1 fixes the addend at 5, so the addend ruler is a 5-cell yellow ruler and
				// buttons 1 to 5 are enabled.
				m_addends [levelTestIndex] = 5;
			} else if (m_currentLevel == 2 || m_currentLevel == 3) {
				// Levels 2 and 3 draw an addend just over half the target. For a target of 8 this
				// is Random.Range(5, 8), so 5, 6 or 7. The augend below copies it.
				m_addends [levelTestIndex] = Random.Range (m_objects [levelTestIndex] / 2 + 1, m_objects [levelTestIndex]);
			}
			
			if (m_currentLevel == 0) {
				m_augends [levelTestIndex] = 5;
			} else if (m_currentLevel == 1) {
				bl3 = true;
				while (bl3) {
					if (m_objects [levelTestIndex] <= 5) {
						// Level 1 augend, drawn like the level 0 addend and retried against the
						// previous round's target length.
						augendTemp = Random.Range (1, m_objects [levelTestIndex]);
					} else if (m_objects [levelTestIndex] > 5) {
						augendTemp = Random.Range (4, m_objects [levelTestIndex]);
					}
					
					if (levelTestIndex == 0) {
						m_augends [levelTestIndex] = augendTemp;
						bl3 = false;
					} else if (levelTestIndex > 0 && m_objects [levelTestIndex - 1] != augendTemp) {
						m_augends [levelTestIndex] = augendTemp;
						bl3 = false;
					}
				}
			} else if (m_currentLevel == 2 || m_currentLevel == 3) {
				m_augends [levelTestIndex] = m_addends [levelTestIndex];
			}
		}
	}
	/// <summary>
	/// 不同关卡下的提示点
	/// </summary>
	private void InitPritAndAllDot () {
		// The anchors are looked up only when m_currentTest is 0, because m_FunctionGot persists;
		// later rounds reuse the cached references. Their positions are reset every call.
		if (m_currentTest == 0) {
			m_MoveGoalDot = m_FunctionGot.transform.Find ("MoveGoalDot").gameObject;
			m_DottedLineGoalDot = m_FunctionGot.transform.Find ("DottedLineGoalDot").gameObject;
			m_RulerGoalDot = m_FunctionGot.transform.Find ("RulerGoalDot").gameObject;
			m_RulerSecondGoalDot = m_FunctionGot.transform.Find ("RulerSecondGoalDot").gameObject;
			m_PlatformGoalDot = m_FunctionGot.transform.Find ("PlatformGoalDot").gameObject;
			m_TargetGoalDot = m_FunctionGot.transform.Find ("TargetGoalDot").gameObject;
			m_ButtonGoalDot = m_FunctionGot.transform.Find ("ButtonGoalDot").gameObject;
			m_WaitSelectGoalDot = m_FunctionGot.transform.Find ("WaitSelectGoalDot").gameObject;
			m_SelectButtonGoalDot = m_FunctionGot.transform.Find ("SelectButtonGoalDot").gameObject;
			m_ResultGoalDot = m_FunctionGot.transform.Find ("ResultGoalDot").gameObject;
			m_ResultJudgeGoalDot = m_FunctionGot.transform.Find ("ResultJudgeGoalDot").gameObject;
		}
		// Local offsets inside m_FunctionGot lay out the rows from bottom to top: dotted line at
		// -4.5, second ruler row at -4, first ruler row at -2.5, platform and target near -1.5,
		// result row from 1.2 to 1.8, and button rows above 3.
		m_DottedLineGoalDot.transform.localPosition = new Vector3 (0, -4.5f, 0);
		m_RulerGoalDot.transform.localPosition = new Vector3 (0, -2.5f, 0);
		m_RulerSecondGoalDot.transform.localPosition = new Vector3 (0, -4, 0);
		m_PlatformGoalDot.transform.localPosition = new Vector3 (0, -1.5f, 0);
		m_TargetGoalDot.transform.localPosition = new Vector3 (0, -1.35f, 0);
		m_ButtonGoalDot.transform.localPosition = new Vector3 (0, 3.5f, 0);
		m_WaitSelectGoalDot.transform.localPosition = new Vector3 (0, 3, 0);
		m_SelectButtonGoalDot.transform.localPosition = new Vector3 (0, 4.5f, 0);
		m_ResultGoalDot.transform.localPosition = new Vector3 (0, 1.2f, 0);
		m_ResultJudgeGoalDot.transform.localPosition = new Vector3 (0, 1.8f, 0);
	}
	/// <summary>
	/// 建立每关的UI界面
	/// </summary>
	protected override void BuildSectionUI () {
		// The player stays hidden during a round and is placed at x -7.5, standing on the top edge
		// of m_RulersGround. Finish shows it.
		p_player.GetComponent<Rigidbody2D> ().freezeRotation = true;
		p_player.GetComponent<BoxCollider2D> ().size = new Vector2 (1, 2.85f);
		p_player.SetActive (false);
		p_player.transform.position = new Vector3 (-7.5f, m_RulersGround.transform.position.y + p_player.GetComponent<Renderer> ().bounds.extents.y, 0);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 20;
		// The order matters. Anchors are positioned first, because the groups, dotted line,
		// platform, target and rulers read their positions. The dotted line comes before the
		// rulers, because the gray ruler is aligned to its markers. InitGroup must run before
		// InitTargetText, which parents to m_TextGroup.
		InitPritAndAllDot ();
		InitGroup ();
		InitDottedline ();
		InitPlatform ();
		InitTraget ();
		InitAddEndRuler ();
		InitAugEndRuler ();
		InitSelectButton ();
		InitExtraDate ();

		// The correct unit label sits just right of ResultGoalDot and the correct number on it.
		// Both stay hidden until ShowRightText fades them in.
		InitTargetText (ref m_RightUnitText, m_ResultGoalDot.transform.position + new Vector3 (0.95f, -0.05f, 0), m_RulerUnitTypeIst [m_btnUnits [m_currentTest]], new Color32 (51, 51, 51, 255));
		m_RightUnitText.SetActive (false);
		m_RightUnitText.GetComponent<TextMesh> ().fontSize = 45;
		InitTargetText (ref m_RightResultText, m_ResultGoalDot.transform.position, m_objects [m_currentTest].ToString (), new Color32 (51, 51, 51, 255));
		m_RightResultText.SetActive (false);
	}

	/// <summary>
	/// 初始化存放标尺的父容器
	/// </summary>
	private void InitGroup () {
		// At level 1 the addend is the draggable ruler on the lower row, so the two groups swap
		// rows. Each group starts at its own ruler's row, and ShowChild later lifts one of them to
		// the upper row.
		if (m_currentLevel == 1) {
			m_AddendRulerGroup = new GameObject ("AddendRulerGroup");
			m_AddendRulerGroup.transform.position = m_RulerSecondGoalDot.transform.position;
			m_AugendRulerGroup = new GameObject ("AugendRulerGroup");
			m_AugendRulerGroup.transform.position = m_RulerGoalDot.transform.position;
		} else {
			m_AddendRulerGroup = new GameObject ("AddendRulerGroup");
			m_AddendRulerGroup.transform.position = m_RulerGoalDot.transform.position;
			m_AugendRulerGroup = new GameObject ("AugendRulerGroup");
			m_AugendRulerGroup.transform.position = m_RulerSecondGoalDot.transform.position;
		}
		// Cells past the target length are moved here in ShowChild. This group is never moved, so
		// those cells stay where they were.
		m_excessGroup = new GameObject ("ExcessGroup");
		m_excessGroup.transform.position = Vector3.zero;
		m_excessGroupBelow = new GameObject ("ExcessGroupBelow");
		m_excessGroupBelow.transform.position = Vector3.zero;
		m_TextGroup = new GameObject ("TextGroup");
		m_TextGroup.transform.position = Vector3.zero;
	}
	/// <summary>
	/// 从7个目标中按值取出来，父物体是按单位分类的
	/// </summary>
	private GameObject FindTargetTypeAndLength () {
		// Collects the targets of this round's unit in child order. Index target-2 then picks the
		// one whose length matches, so a target of 5 takes child 3.
		foreach (Transform child in m_TargetTypeIst[m_btnUnits[m_currentTest]].transform) {
			m_TargetLengthIst.Add (child.gameObject);
		}
		return m_TargetLengthIst [m_objects [m_currentTest] - 2];
	}
	/// <summary>
	/// 初始化小朋友要测量的目标 
	/// </summary>
	private void InitTraget () {
		// The chosen target is copied from inside the prefab and placed on TargetGoalDot above the
		// platform.
		m_MeasureTarget = Instantiate (FindTargetTypeAndLength ());
		m_MeasureTarget.name = "MeasureTarget";
		m_MeasureTarget.transform.position = m_TargetGoalDot.transform.position;
	}
	/// <summary>
	/// 初始化虚线，固定长度
	/// </summary>
	private void InitDottedline () {
		m_Dottedline = Instantiate (m_DottedlinePrefab);
		m_Dottedline.transform.position = m_DottedLineGoalDot.transform.position;
		m_Dottedline.name = "Dottedline";

		m_dottedlineR = m_Dottedline.transform.Find ("dottedlineR").gameObject;
		m_dottedlineL = m_Dottedline.transform.Find ("dottedlineL").gameObject;

		// The markers sit target/2 to each side of the anchor, so they are exactly target units
		// apart. A target of 7 puts them at -3.5 and +3.5.
		m_dottedlineL.transform.localPosition = new Vector3 (-m_objects[m_currentTest] / 2f, 0, 0);
		m_dottedlineR.transform.localPosition = new Vector3 (m_objects[m_currentTest] / 2f, 0, 0);

		m_dottedlineL.GetComponent<SpriteRenderer> ().color = m_DottedLineColor;
		m_dottedlineR.GetComponent<SpriteRenderer> ().color = m_DottedLineColor;
	}
	/// <summary>
	/// 初始化标尺所站的平台
	/// </summary>
	private void InitPlatform () {
		m_MeasurePlatform = Instantiate (m_MeasurePlatformPrefab);
		m_MeasurePlatform.name = "MeasurePlatform";
		m_MeasurePlatform.transform.position = m_PlatformGoalDot.transform.position;
	}
	/// <summary>
	/// 初始化加数的标尺
	/// </summary>
	private void InitAddEndRuler () {
		//加数的标尺初始化
		if (m_currentLevel == 0) {
			// Level 0: the addend ruler is gray and fixed. Position = marker x + half width - 0.5,
			// the same alignment CorrectOffset later uses, so the ruler's origin lines up with the
			// left marker.
			m_AddendRuler = Instantiate (m_GrayRulerPrefab);
			m_AddendRulerChild = m_AddendRuler.transform.Find ("GrayRulerChild").gameObject;
			m_AddendRulerJag = m_AddendRuler.transform.Find ("GrayRulerJag").gameObject;
			m_AddendRuler.transform.position = new Vector3 (m_dottedlineL.transform.position.x + m_AddendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - 0.5f, m_RulerGoalDot.transform.position.y, 0);

		} else if (m_currentLevel == 1) {
			m_AddendRuler = Instantiate (m_YellowRulerPrefab);
			// A draggable yellow ruler spawns at a random integer x from 0 to 9 on the lower row.
			// RulerClamp then pulls it into range.
			m_AddendRuler.transform.position = new Vector3 (Random.Range (0, 10), m_RulerSecondGoalDot.transform.position.y, 0);
			string ukualong;
			// The drag component is a type named Measurement_MouseMove. It comes either from an
			// assembly stored as a TextAsset named after the current unit, or by name from the
			// types already loaded.
			if (ResourceManager.Instance.loadFromAssembly) {
				ukualong = ResourceManager.Instance.allUnits [ResourceManager.Instance.grade] [GameController.Instance.currentUnit].unitName;
				TextAsset ukualongAsset = p_assetBundle.LoadAsset<TextAsset>(ukualong);
				Assembly ukualongAssem = Assembly.Load(ukualongAsset.bytes);
				m_AddendRuler.AddComponent (ukualongAssem.GetType ("Measurement_MouseMove"));
			} else {
				m_AddendRuler.AddComponent (System.Type.GetType ("Measurement_MouseMove"));
			}
			// Min and Max give the component a band of 0.58 above and below the ruler's spawn
			// height.
			m_AddendRuler.GetComponent<Measurement_MouseMove> ().Min = m_AddendRuler.transform.position.y - 0.58f;
			m_AddendRuler.GetComponent<Measurement_MouseMove> ().Max = m_AddendRuler.transform.position.y + 0.58f;

			m_AddendRulerChild = m_AddendRuler.transform.Find ("YellowRulerChild").gameObject;
			m_AddendRulerJag = m_AddendRuler.transform.Find ("YellowRulerJag").gameObject;

		} else if (m_currentLevel == 2 || m_currentLevel == 3) {
			m_AddendRuler = Instantiate (m_YellowRulerPrefab);
			m_AddendRuler.transform.position = new Vector3 (Random.Range (0, 10), m_RulerGoalDot.transform.position.y, 0);
			string ukualong;
			if (ResourceManager.Instance.loadFromAssembly) {
				ukualong = ResourceManager.Instance.allUnits [ResourceManager.Instance.grade] [GameController.Instance.currentUnit].unitName;
				TextAsset ukualongAsset = p_assetBundle.LoadAsset<TextAsset>(ukualong);
				Assembly ukualongAssem = Assembly.Load(ukualongAsset.bytes);
				m_AddendRuler.AddComponent (ukualongAssem.GetType ("Measurement_MouseMove"));
			} else {
				m_AddendRuler.AddComponent (System.Type.GetType ("Measurement_MouseMove"));
			}
			m_AddendRuler.GetComponent<Measurement_MouseMove> ().Min = m_AddendRuler.transform.position.y - 0.58f;
			m_AddendRuler.GetComponent<Measurement_MouseMove> ().Max = m_AddendRuler.transform.position.y + 0.58f;

			m_AddendRulerChild = m_AddendRuler.transform.Find ("YellowRulerChild").gameObject;
			m_AddendRulerJag = m_AddendRuler.transform.Find ("YellowRulerJag").gameObject;
		}
		m_AddendRuler.name = "AddendRuler";
		// Half the background width minus 0.5. CorrectOffset adds this to the left marker x to
		// line the ruler's origin up with it.
		m_AddendOffset = m_AddendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - 0.5f;
		foreach (Transform child in m_AddendRulerChild.transform) {
			m_AddendRulerChildIst.Add (child);
		}
		foreach (Transform child in m_AddendRulerJag.transform) {
			m_AddendRulerJagIst.Add (child);
		}
		m_AddendStratDotText = m_AddendRuler.transform.Find ("StartDotText").gameObject;
		m_AddendStratDotText.GetComponent<TextMesh> ().text = m_RulerUnitTypeIst [m_btnUnits [m_currentTest]];
		// Jag child addend-1 is the marking for a length of addend cells. It is switched on to
		// show how far this ruler is meant to reach.
		m_AddendrulerBackGround = m_AddendRulerJagIst [m_addends [m_currentTest] - 1].gameObject;
		m_AddendrulerBackGround.SetActive (true);
	}
	/// <summary>
	/// 另一个加数的标尺
	/// </summary>
	private void InitAugEndRuler () {
		//另一个加数的标尺初始化
		if (m_currentLevel == 0) {
			m_AugendRuler = Instantiate (m_YellowRulerPrefab);
			m_AugendRuler.transform.position = new Vector3 (Random.Range (0, 10), m_RulerSecondGoalDot.transform.position.y, 0);
			string ukualong;
			if (ResourceManager.Instance.loadFromAssembly) {
				ukualong = ResourceManager.Instance.allUnits [ResourceManager.Instance.grade] [GameController.Instance.currentUnit].unitName;
				TextAsset ukualongAsset = p_assetBundle.LoadAsset<TextAsset>(ukualong);
				Assembly ukualongAssem = Assembly.Load(ukualongAsset.bytes);
				m_AugendRuler.AddComponent (ukualongAssem.GetType ("Measurement_MouseMove"));
			} else {
				m_AugendRuler.AddComponent (System.Type.GetType ("Measurement_MouseMove"));
			}
			m_AugendRuler.GetComponent<Measurement_MouseMove> ().Min = m_AugendRuler.transform.position.y - 0.58f;
			m_AugendRuler.GetComponent<Measurement_MouseMove> ().Max = m_AugendRuler.transform.position.y + 0.58f;
			m_AugendRulerChild = m_AugendRuler.transform.Find ("YellowRulerChild").gameObject;
			m_AugendRulerJag = m_AugendRuler.transform.Find ("YellowRulerJag").gameObject;
		} else if (m_currentLevel == 1) {
			m_AugendRuler = Instantiate (m_GrayRulerPrefab);
			m_AugendRulerChild = m_AugendRuler.transform.Find ("GrayRulerChild").gameObject;
			m_AugendRulerJag = m_AugendRuler.transform.Find ("GrayRulerJag").gameObject;

			// Level 1: the gray augend ruler is fixed with its origin augend units left of the
			// right marker, so its augend cells end on the right marker. For a target of 8 (right
			// marker at +4) and an augend of 3, the origin sits at +1.
			m_AugendRuler.transform.position = new Vector3 (m_dottedlineR.transform.position.x + m_AugendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - 0.5f - m_augends [m_currentTest] * 1, m_RulerGoalDot.transform.position.y, 0);

		} else if (m_currentLevel == 2 || m_currentLevel == 3) {
			m_AugendRuler = Instantiate (m_YellowRulerPrefab);
			m_AugendRuler.transform.position = new Vector3 (Random.Range (0, 10), m_RulerSecondGoalDot.transform.position.y, 0);
			string ukualong;
			if (ResourceManager.Instance.loadFromAssembly) {
				ukualong = ResourceManager.Instance.allUnits [ResourceManager.Instance.grade] [GameController.Instance.currentUnit].unitName;
				TextAsset ukualongAsset = p_assetBundle.LoadAsset<TextAsset>(ukualong);
				Assembly ukualongAssem = Assembly.Load(ukualongAsset.bytes);
				m_AugendRuler.AddComponent (ukualongAssem.GetType ("Measurement_MouseMove"));
			} else {
				m_AugendRuler.AddComponent (System.Type.GetType ("Measurement_MouseMove"));
			}
			m_AugendRuler.GetComponent<Measurement_MouseMove> ().Min = m_AugendRuler.transform.position.y - 0.58f;
			m_AugendRuler.GetComponent<Measurement_MouseMove> ().Max = m_AugendRuler.transform.position.y + 0.58f;

			m_AugendRulerChild = m_AugendRuler.transform.Find ("YellowRulerChild").gameObject;
			m_AugendRulerJag = m_AugendRuler.transform.Find ("YellowRulerJag").gameObject;
		}
		m_AugendRuler.name = "AugendRuler";
		m_augendOffset = m_AugendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - 0.5f;
		m_augendStratDotText = m_AugendRuler.transform.Find ("StartDotText").gameObject;
		m_augendStratDotText.GetComponent<TextMesh> ().text = m_RulerUnitTypeIst [m_btnUnits [m_currentTest]];
		foreach (Transform child in m_AugendRulerChild.transform) {
			m_AugendRulerChildIst.Add (child);
		}
		foreach (Transform child in m_AugendRulerJag.transform) {
			m_AugendRulerJagIst.Add (child);
		}
		// Same as the addend ruler: jag augend-1 marks the augend length.
		m_AugendrulerBackGround = m_AugendRulerJagIst [m_augends [m_currentTest] - 1].gameObject;
		m_AugendrulerBackGround.SetActive (true);
	}
	/// <summary>
	/// 初始化选择取的部件
	/// </summary>
	private void InitSelectButton () {

		//选择部件UI初始化
		if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2) {
			// Levels 0 to 2 show the bracket equation with its two slots, fading it in from
			// transparent over 0.5 s. Level 3 has no bracket and shows a single text instead.
			m_AddBracket = Instantiate (m_AddBracketPrefab);
			m_AddBracket.transform.position = m_WaitSelectGoalDot.transform.position;
			m_AddBracket.name = "Bracket";
			iTween.ColorFrom (m_AddBracket, iTween.Hash ("a", 0, "time", 0.5f));
		} else {
			m_FourShowTextMesh = Instantiate (m_TextMeshPrefab);
			m_FourShowTextMesh.SetActive (false);
			m_FourShowTextMesh.transform.position = m_WaitSelectGoalDot.transform.position;
			m_FourShowTextMesh.name = "FourTextMesh";
		}
		// The fixed value is written into its slot now; the chosen value is written in
		// ClickAndStartAI.
		if (m_currentLevel == 0) {
			m_AddBracket.transform.Find ("AddendText").GetComponent<TextMesh> ().text = m_addends [m_currentTest].ToString ();
		} else if (m_currentLevel == 1) {
			m_AddBracket.transform.Find ("AugendText").GetComponent<TextMesh> ().text = m_augends [m_currentTest].ToString ();
		}

		m_SelectButton = Instantiate (m_SelectButtonPrefab);
		m_SelectButton.transform.position = m_SelectButtonGoalDot.transform.position;
		m_SelectButton.name = "SelectButton";
		m_Arrows = m_SelectButton.transform.Find ("Arrows").gameObject;
		m_SelectButtonManager = m_SelectButton.transform.Find ("ButtonManager").gameObject;
		// Every button starts at half alpha. Only those enabled below reach full alpha and get a
		// collider and OnMouseAction.
		foreach (Transform child in m_SelectButtonManager.transform) {
			iTween.ColorTo (child.gameObject, iTween.Hash ("a", 0.5f, "time", 0));
			child.transform.Find ("Number").GetComponent<SetSortingOrder> ().sortingOrder = 10;
			m_SelectButtonChildIst.Add (child);
		}
		// Index 0 is never enabled. Level 0 enables buttons 1 to augend (5); levels 1 and 2 enable
		// 1 to addend; level 3 enables every button from index 1. The arrow is moved toward the
		// slot being filled.
		if (m_currentLevel == 0) {
			m_Arrows.transform.localPosition = new Vector3 (1, -0.5f, 0);
			for (int i = 1; i <= m_augends[m_currentTest]; i++) {
				iTween.ColorTo (m_SelectButtonChildIst[i].gameObject, iTween.Hash ("a", 1, "time", 0));
				// The null checks keep from adding a second collider or handler when the prefab
				// already has one.
				if (m_SelectButtonChildIst [i].GetComponent<BoxCollider2D> () == null) {
					m_SelectButtonChildIst [i].gameObject.AddComponent<BoxCollider2D> ().size = new Vector2 (0.75f, 0.75f);
				}
				if (m_SelectButtonChildIst [i].GetComponent<OnMouseAction> () == null) {
					m_SelectButtonChildIst [i].gameObject.AddComponent<OnMouseAction> ();
				}
			}
		} else if (m_currentLevel == 1) {
			m_Arrows.transform.localPosition = new Vector3 (-1, -0.5f, 0);
			for (int i = 1; i <= m_addends[m_currentTest]; i++) {
				iTween.ColorTo (m_SelectButtonChildIst[i].gameObject, iTween.Hash ("a", 1, "time", 0));
				if (m_SelectButtonChildIst [i].GetComponent<BoxCollider2D> () == null) {
					m_SelectButtonChildIst [i].gameObject.AddComponent<BoxCollider2D> ().size = new Vector2 (0.75f, 0.75f);
				}
				if (m_SelectButtonChildIst [i].GetComponent<OnMouseAction> () == null) {
					m_SelectButtonChildIst [i].gameObject.AddComponent<OnMouseAction> ();
				}
			}
		} else if (m_currentLevel == 3) {
			m_Arrows.transform.localPosition = new Vector3 (0, -0.5f, 0);
			for (int i = 1; i < m_SelectButtonChildIst.Count; i++) {
				iTween.ColorTo (m_SelectButtonChildIst[i].gameObject, iTween.Hash ("a", 1, "time", 0));
				if (m_SelectButtonChildIst [i].GetComponent<BoxCollider2D> () == null) {
					m_SelectButtonChildIst [i].gameObject.AddComponent<BoxCollider2D> ().size = new Vector2 (0.75f, 0.75f);
				}
				if (m_SelectButtonChildIst [i].GetComponent<OnMouseAction> () == null) {
					m_SelectButtonChildIst [i].gameObject.AddComponent<OnMouseAction> ();
				}
			}
		} else if (m_currentLevel == 2) {
			m_Arrows.transform.localPosition = new Vector3 (-1, -0.5f, 0);
			for (int i = 1; i <= m_addends[m_currentTest]; i++) {
				iTween.ColorTo (m_SelectButtonChildIst[i].gameObject, iTween.Hash ("a", 1, "time", 0));
				if (m_SelectButtonChildIst [i].GetComponent<BoxCollider2D> () == null) {
					m_SelectButtonChildIst [i].gameObject.AddComponent<BoxCollider2D> ().size = new Vector2 (0.75f, 0.75f);
				} else {
					m_SelectButtonChildIst [i].GetComponent<BoxCollider2D> ().enabled = true;
				}
				if (m_SelectButtonChildIst [i].GetComponent<OnMouseAction> () == null) {
					m_SelectButtonChildIst [i].gameObject.AddComponent<OnMouseAction> ();
				} else {
					m_SelectButtonChildIst [i].GetComponent<OnMouseAction> ().enabled = true;
				}
			}
		}
	}
	/// <summary>
	/// 初始化留白
	/// </summary>
	private void InitExtraDate () {
		// Two blank placeholders are attached to the bracket. Levels 0 and 1 stack both on the
		// slot to fill (+1 or -1), and level 2 puts one on each slot. Level 3 has no bracket, so
		// its local position acts as a world position.
		for (int i = 0; i < 2; i++) {
			m_Fill = Instantiate (m_FillPrefab);
			m_FillIst.Add (m_Fill);
			if (m_AddBracket != null) {
				m_Fill.transform.parent = m_AddBracket.transform;
			}
			if (m_currentLevel == 0) {
				m_FillIst [i].transform.localPosition = new Vector3 (1, 0, 0);
			} else if (m_currentLevel == 1) {
				m_FillIst [i].transform.localPosition = new Vector3 (-1, 0, 0);
			} else if (m_currentLevel == 2) {
				if (i == 0) {
					m_FillIst [i].transform.localPosition = new Vector3 (-1, 0, 0);
				} else {
					m_FillIst [i].transform.localPosition = new Vector3 (1, 0, 0);
				}
			} else if (m_currentLevel == 3) {
				m_FillIst [i].transform.localPosition = new Vector3 (0, m_WaitSelectGoalDot.transform.position.y, 0);
			}
		}

		if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 2) {
			// Hidden copies of the two operands, at the bracket's slot x-1 and x+1, with the
			// result at x+4. MoveText later flies them to the rulers.
			m_AddendTextMesh = Instantiate (m_TextMeshPrefab);
			m_AddendTextMesh.GetComponent<TextMesh> ().color = m_TextColor;
			m_AddendTextMesh.SetActive (false);
			m_AddendTextMesh.name = "MoveAddendText";
			m_AddendTextMesh.transform.position = new Vector3 (-1 + m_AddBracket.transform.position.x, m_AddBracket.transform.position.y, m_AddBracket.transform.position.z);
			if (m_currentLevel == 0) {
				m_AddendTextMesh.GetComponent<TextMesh> ().text = m_addends[m_currentTest].ToString ();
			}
			m_AugendTextMesh = Instantiate (m_TextMeshPrefab);
			m_AugendTextMesh.GetComponent<TextMesh> ().color = m_TextColor;
			m_AugendTextMesh.SetActive (false);
			m_AugendTextMesh.name = "MoveAugendText";
			m_AugendTextMesh.transform.position = new Vector3 (1 + m_AddBracket.transform.position.x, m_AddBracket.transform.position.y, m_AddBracket.transform.position.z);
			if (m_currentLevel == 1) {
				m_AugendTextMesh.GetComponent<TextMesh> ().text = m_augends [m_currentTest].ToString ();
			}

			m_AddSign = Instantiate (m_AddSignPrefab);
			m_AddSign.GetComponent<SpriteRenderer> ().color = m_TextColor;
			// The plus sign is a child of the augend text, so it shows, moves and is destroyed
			// with that text; local -1 puts it at the bracket's center.
			m_AddSign.transform.parent = m_AugendTextMesh.transform;
			m_AddSign.transform.localPosition = new Vector3 (-1, 0, 0);

			m_ResultTextMesh = Instantiate (m_TextMeshPrefab);
			m_ResultTextMesh.GetComponent<TextMesh> ().color = new Color (0.22f, 0.47f, 0.82f, 1);
			m_ResultTextMesh.SetActive (false);
			m_ResultTextMesh.name = "MoveResultText";
			m_ResultTextMesh.transform.position = new Vector3 (4 + m_AddBracket.transform.position.x,  m_AddBracket.transform.position.y, m_AddBracket.transform.position.z);
		} else if (m_currentLevel == 3) {
			m_AddendTextMesh = Instantiate (m_TextMeshPrefab);
			m_AddendTextMesh.GetComponent<TextMesh> ().color = m_TextColor;
			m_AddendTextMesh.SetActive (false);
			m_AddendTextMesh.name = "MoveAddendText";
			m_AddendTextMesh.transform.position = new Vector3 (0, m_WaitSelectGoalDot.transform.position.y, 0);

			m_ResultTextMesh = Instantiate (m_TextMeshPrefab);
			m_ResultTextMesh.GetComponent<TextMesh> ().color = new Color (0.22f, 0.47f, 0.82f, 1);
			m_ResultTextMesh.SetActive (false);
			m_ResultTextMesh.name = "MoveResultText";
			m_ResultTextMesh.transform.position = new Vector3 (0, m_WaitSelectGoalDot.transform.position.y, 0);
		}
	}
	/// <summary>
	/// 初始化目标数字的提示
	/// </summary>
	private void InitTargetText (ref GameObject TextTarget, Vector3 TextPos, string TextNum, Color32 color) {
		// Writes the new object through ref so the caller's field holds it. Parenting to
		// m_TextGroup means ClearALLTarget destroys these texts along with the group.
		TextTarget = Instantiate (m_TextMeshPrefab);
		TextTarget.name = "TextTarget";
		TextTarget.transform.parent = m_TextGroup.transform;
		TextTarget.transform.position = TextPos;
		TextTarget.GetComponent<TextMesh> ().text = TextNum.ToString ();
		TextTarget.GetComponent<TextMesh> ().color = color;
	}
	/// <summary>
	/// 标尺的移动范围！！
	/// </summary>
	private void RulerClamp () {
		// Only the draggable rulers are clamped each frame: the augend at level 0, the addend at
		// level 1, and both at levels 2 and 3. The minimum is -8 + half width - value; the maximum
		// is 8 + the addend ruler's half width - 1, used for both rulers.
		if (m_currentLevel == 0) {
			m_AugendRuler.transform.position = new Vector3 (Mathf.Clamp (m_AugendRuler.transform.position.x, -8.0f + m_AugendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - m_augends [m_currentTest] * 1, 8.0f + m_AddendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - 1), m_AugendRuler.transform.position.y, 0);
		} else if (m_currentLevel == 1) {
			m_AddendRuler.transform.position = new Vector3 (Mathf.Clamp (m_AddendRuler.transform.position.x, -8.0f + m_AddendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - m_addends [m_currentTest] * 1, 8.0f + m_AddendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - 1), m_AddendRuler.transform.position.y, 0);
		} else if (m_currentLevel == 2) {
			m_AugendRuler.transform.position = new Vector3 (Mathf.Clamp (m_AugendRuler.transform.position.x, -8.0f + m_AugendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - m_augends [m_currentTest] * 1, 8.0f + m_AddendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - 1), m_AugendRuler.transform.position.y, 0);
			m_AddendRuler.transform.position = new Vector3 (Mathf.Clamp (m_AddendRuler.transform.position.x, -8.0f + m_AddendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - m_addends [m_currentTest] * 1, 8.0f + m_AddendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - 1), m_AddendRuler.transform.position.y, 0);
		} else if (m_currentLevel == 3) {
			m_AugendRuler.transform.position = new Vector3 (Mathf.Clamp (m_AugendRuler.transform.position.x, -8.0f + m_AugendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - m_augends [m_currentTest] * 1, 8.0f + m_AddendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - 1), m_AugendRuler.transform.position.y, 0);
			m_AddendRuler.transform.position = new Vector3 (Mathf.Clamp (m_AddendRuler.transform.position.x, -8.0f + m_AddendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - m_addends [m_currentTest] * 1, 8.0f + m_AddendRuler.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.extents.x - 1), m_AddendRuler.transform.position.y, 0);
		}
	}
	/// <summary>
	/// 画线的方法
	/// </summary>
	private void SetLine (GameObject startObj, GameObject targetObj) {
		// Each call clears the previous line before making a new one, so only one line exists at a
		// time even though this runs every frame.
		ClearLine ();
		
		m_linePos [0] = new Vector2 (startObj.transform.position.x, startObj.transform.position.y);
		m_linePos [1] = new Vector2 (targetObj.transform.position.x, targetObj.transform.position.y);
		
		// A discrete two-point segment 0.08 wide, drawn relative to this object's transform.
		m_line = new VectorLine ("line", m_linePos, p_defaultMaterial, 0.08f, LineType.Discrete, Joins.Weld);
		m_line.drawTransform = transform;
		m_line.color = new Color32(51, 51, 51, 255);
		m_line.Draw ();
		m_listLines.Add (m_line);
		// Vectrosity's canvas is switched to world space with sorting order 6, so the line sorts
		// among the sprites rather than drawing on top of everything.
		if (GameObject.Find ("VectorCanvas")) {
			GameObject vectorCanvas = GameObject.Find ("VectorCanvas");
			vectorCanvas.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			vectorCanvas.GetComponent<Canvas> ().sortingLayerName = "Default";
			vectorCanvas.GetComponent<Canvas> ().sortingOrder = 6;
		}
	}
	/// <summary>
	/// 清理划线效果
	/// </summary>
	private void ClearLine () {
		// Destroys the tracked lines and then clears the list, leaving it empty for the next
		// SetLine.
		for (int i = 0; i < m_listLines.Count; i++) {
			Vectrosity.VectorLine.Destroy (m_listLines);
		}
		m_listLines.Clear ();
	}
	/// <summary>
	/// 重做当前这个题
	/// </summary>
	private void RedoCurrentTest () {
		// No redo while the result chain runs, because the chain still refers to objects that
		// NewTest would destroy.
		if (m_duringAnimation) {
			return;
		}
		m_currentTestIsCorrect = false;
		NewTest ();
		ChangeiOSConfirmButton (false);
	}
	/// <summary>
	/// ios系统下的点击事件
	/// </summary>
	private void iOSMouseActions (GameObject sender, string eventString) {
		switch (eventString) {
		case "enter":
			break;
		case "exit":
				if (sender != p_iOSConfirmButton && sender.transform.parent.name == "ButtonManager" && m_IsClickButton == sender) {
					m_IsClickButton = null;
					sender.transform.Find ("Rim").gameObject.SetActive (false);
				}
			break;
		case "down":
			if (sender == p_iOSConfirmButton) {
				ChangeiOSConfirmButton (false);
			} else if (sender.transform.parent.name == "ButtonManager") {
				m_IsClickButton = sender;
				sender.transform.Find ("Rim").gameObject.SetActive (true);
			}
			break;
		case "up":
			if (sender != p_iOSConfirmButton && sender.transform.parent.name == "ButtonManager") {
				if (!m_IsTwoClick && m_IsClickButton) {
					m_IsClickButton = null;
					m_buttonName = sender;
					if (!m_IsAugEnd) {
						// The digit shown on the button is the value picked, so the Number text
						// must hold an integer or int.Parse throws.
						m_fristNumber = int.Parse (m_buttonName.transform.Find ("Number").GetComponent<TextMesh> ().text);
					} else {
						m_secondNumber = int.Parse (m_buttonName.transform.Find ("Number").GetComponent<TextMesh> ().text);
					}
					m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
					// Greys the button over 0.2 s; Hide then continues the chain.
					iTween.ColorTo (m_buttonName.transform.Find ("Button").gameObject, iTween.Hash ("color", new Color (0.8f, 0.8f, 0.8f, 1), "time", 0.2f, "oncomplete", "Hide", "onCompleteTarget", gameObject));
					m_IsTwoClick = true;
				}
			}
			break;
		}
	}
	/// <summary>
	/// 监听鼠标事件
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString) {
		// Input is dropped while the result chain runs, before the base handler sees it.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		//从撤销按钮上监听Down事件
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {
			switch (eventString) {
			case "enter":
				// On desktop, hovering toggles the highlight rim and a single press commits the
				// pick at once.
				if (sender.transform.parent.name == "ButtonManager") {
					sender.transform.Find ("Rim").gameObject.SetActive (true);
				}
				break;
			case "exit":
				if (sender.transform.parent.name == "ButtonManager") {
					sender.transform.Find ("Rim").gameObject.SetActive (false);
				}
				break;
			case "down":
				if (sender.transform.parent.name == "ButtonManager") {
					if (!m_IsTwoClick) {
						m_buttonName = sender;
						if (!m_IsAugEnd) {
							m_fristNumber = int.Parse (m_buttonName.transform.Find ("Number").GetComponent<TextMesh> ().text);
						} else {
							m_secondNumber = int.Parse (m_buttonName.transform.Find ("Number").GetComponent<TextMesh> ().text);
						}
						m_buttonName.transform.Find ("Rim").gameObject.SetActive (true);
						iTween.ColorTo (m_buttonName.transform.Find ("Button").gameObject, iTween.Hash ("color", new Color (0.8f, 0.8f, 0.8f, 1), "time", 0.2f, "oncomplete", "Hide", "onCompleteTarget", gameObject));
						m_IsTwoClick = true;
					}
				}
				break;
			}
		}
	}
	/// <summary>
	/// 点击后的缩小效果Hide
	/// </summary>
	private void Hide () {
		// Brings the button back to white over 0.2 s, then InvokeAI.
		iTween.ColorTo (m_buttonName.transform.Find ("Button").gameObject, iTween.Hash ("color", new Color (1, 1, 1, 1), "time", 0.2f, "oncomplete", "InvokeAI", "onCompleteTarget", gameObject));
	}
	/// <summary>
	/// 调用别的Ai方法
	/// </summary>
	private void InvokeAI () {
		m_buttonName.transform.Find ("Rim").gameObject.SetActive (false);
		// The button is left grey afterward, as a sign that it has already been used.
		m_buttonName.transform.Find ("Button").GetComponent<SpriteRenderer> ().color = new Color (0.8f, 0.8f, 0.8f, 1);
		ClickAndStartAI ();
		ShowEqualResultText ();
	}
	/// <summary>
	/// 点击按钮后的操作
	/// </summary>
	private void ClickAndStartAI () {
		// Each level writes the picked value into the open slot and disables dragging on the ruler
		// it belongs to. The placeholders are hidden and the button panel is removed when no pick
		// is left.
		if (m_currentLevel == 0) {
			m_SelectButton.SetActive (false);
			m_AugendRuler.GetComponent<Measurement_MouseMove> ().enabled = false;
			m_AddBracket.transform.Find ("AugendText").GetComponent<TextMesh> ().text = m_fristNumber.ToString ();
			m_AugendTextMesh.GetComponent<TextMesh> ().text = m_fristNumber.ToString ();
			m_AddselectedNum = m_addends [m_currentTest];
			m_AugselectedNum = m_fristNumber;
			m_FillIst [0].SetActive (false);
			m_FillIst [1].SetActive (false);
			
		} else if (m_currentLevel == 1) {
			m_SelectButton.SetActive (false);
			m_AddendRuler.GetComponent<Measurement_MouseMove> ().enabled = false;
			m_AddBracket.transform.Find ("AddendText").GetComponent<TextMesh> ().text = m_fristNumber.ToString ();
			m_AddendTextMesh.GetComponent<TextMesh> ().text = m_fristNumber.ToString ();
			m_AddselectedNum = m_fristNumber;
			m_AugselectedNum = m_augends [m_currentTest];
			m_FillIst [0].SetActive (false);
			m_FillIst [1].SetActive (false);
		} else if (m_currentLevel == 2) {
			// Level 2 needs two passes. The first pick fills the addend and unlocks picking for
			// the augend. The second fills the augend and sets m_IsAccomplish, which lets the
			// animation start.
			if (!m_IsAugEnd) {
				m_AddendRuler.GetComponent<Measurement_MouseMove> ().enabled = false;
				m_AddBracket.transform.Find ("AddendText").GetComponent<TextMesh> ().text = m_fristNumber.ToString ();
				m_AddendTextMesh.GetComponent<TextMesh> ().text = m_fristNumber.ToString ();
				m_AddselectedNum = m_fristNumber;
				m_FillIst [0].SetActive (false);
				m_IsAugEnd = true;
				m_IsTwoClick = false;
			} else {
				m_SelectButton.SetActive (false);
				m_AugendRuler.GetComponent<Measurement_MouseMove> ().enabled = false;
				m_AddBracket.transform.Find ("AugendText").GetComponent<TextMesh> ().text = m_secondNumber.ToString ();
				m_AugendTextMesh.GetComponent<TextMesh> ().text = m_secondNumber.ToString ();
				m_AugselectedNum = m_secondNumber;
				m_FillIst [1].SetActive (false);
				m_IsAccomplish = true;
			}
		} else if (m_currentLevel == 3) {
			// Level 3 uses only the addend ruler: the augend ruler fades, and the augend counts as
			// 0, so the sum equals the pick.
			m_AddendRuler.GetComponent<Measurement_MouseMove> ().enabled = false;
			iTween.ColorTo (m_AugendRuler, iTween.Hash ("a", 0.1f, "time", 0.2f));
			m_AddendrulerBackGround.SetActive (false);
			m_AddendRuler.transform.Find ("RulerBackGround").gameObject.SetActive (true);

			m_AddendTextMesh.GetComponent<TextMesh> ().text = m_fristNumber.ToString ();
			m_AddselectedNum = m_fristNumber;
			m_AugselectedNum = 0;
			m_SelectButton.SetActive (false);
			m_FillIst [0].SetActive (false);
			m_FillIst [1].SetActive (false);
			m_FourShowTextMesh.GetComponent<TextMesh> ().text = m_fristNumber.ToString ();
			m_FourShowTextMesh.SetActive (true);
		}
	}
	/// <summary>
	/// 点击后显示等号后面结果
	/// </summary>
	private void ShowEqualResultText () {
		// The first level 2 pick matches neither branch, so nothing animates until the second
		// pick. Setting m_duringAnimation here blocks input until NewTest.
		if (m_currentLevel == 0 || m_currentLevel == 1 || m_IsAccomplish) {
			m_duringAnimation = true;
			m_AddBracket.transform.Find ("EqualSign").gameObject.SetActive (true);
			m_AddBracket.transform.Find ("ResultText").gameObject.SetActive (true);
			// The shown sum is the picked values added together, right or wrong. For an addend of
			// 6 and a pick of 3 it shows 9.
			m_AddBracket.transform.Find ("ResultText").GetComponent<TextMesh> ().text = (m_AddselectedNum + m_AugselectedNum).ToString ();
			m_ResultTextMesh.GetComponent<TextMesh> ().text = (m_AddselectedNum + m_AugselectedNum).ToString ();
			// The sum fades in over 1 s before the correct answer is revealed.
			iTween.ColorFrom (m_AddBracket.transform.Find ("ResultText").gameObject, iTween.Hash ("a", 0, "time", 1, "oncomplete", "ShowRightText", "oncompletetarget", gameObject));
		} else if (m_currentLevel == 3) {
			m_duringAnimation = true;
			m_ResultTextMesh.GetComponent<TextMesh> ().text = (m_AddselectedNum + m_AugselectedNum).ToString ();
			ShowRightText ();
		}
	}
	/// <summary>
	/// 结果相加后显示正确结果
	/// </summary>
	private void ShowRightText () {
		// Reveals the correct length: the markers turn blue and the correct number and unit fade
		// in over 1 s; ClickEvent follows.
		m_dottedlineL.GetComponent<SpriteRenderer> ().color = m_ChangeDottedLineColor;
		m_dottedlineR.GetComponent<SpriteRenderer> ().color = m_ChangeDottedLineColor;
		m_RightResultText.SetActive (true);
		m_RightUnitText.SetActive (true);
		iTween.ColorFrom (m_RightResultText, iTween.Hash ("a", 0, "time", 1, "easetype", iTween.EaseType.linear));
		iTween.ColorFrom (m_RightUnitText, iTween.Hash ("a", 0, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "ClickEvent", "oncompletetarget", gameObject));
	}
	/// <summary>
	/// 颜色变化后触发点击事件
	/// </summary>
	private void ClickEvent () {
		if (m_currentLevel == 0 || m_currentLevel == 1 || m_IsAccomplish) {
			// Dims the equation to 0.2 alpha, then starts moving the operands to their rulers.
			iTween.ColorTo (m_AddBracket, iTween.Hash ("a", 0.2f, "time", 0.5f, "oncomplete", "AddStartMove", "onCompleteTarget", gameObject));
		} else if (m_currentLevel == 3) {
			iTween.ColorTo (m_FourShowTextMesh, iTween.Hash ("a", 0.2f, "time", 1f, "oncomplete", "AddStartMove", "onCompleteTarget", gameObject));
		}
	}
	/// <summary>
	/// 加数开始移动
	/// </summary>
	private void AddStartMove () {
		// The addend goes first. The augend ruler is dimmed so attention rests on the addend
		// ruler.
		MoveText (m_AddendTextMesh, m_AddendRuler);
		iTween.ColorTo (m_AugendRuler, iTween.Hash ("a", 0.1f, "time", 0.2f));
	}
	/// <summary>
	/// 另一个加数开始移动
	/// </summary>
	private void AugStartMove () {
		// Called from ShowChild after the addend is done: the augend ruler is made fully visible
		// and the addend ruler dimmed.
		iTween.ColorTo (m_AugendRuler, iTween.Hash ("a", 1f, "time", 0.2f));
		iTween.ColorTo (m_AddendRuler, iTween.Hash ("a", 0.1f, "time", 0.2f));
		MoveText (m_AugendTextMesh, m_AugendRuler);
	}
	/// <summary>
	/// 操作元素移动到指定的入口位置
	/// </summary>
	private void MoveText (GameObject number, GameObject target) {
		m_moveText = number;
		// The text must hold an integer; its value later sets how far the line extends.
		m_moveTextNum = int.Parse (m_moveText.GetComponent<TextMesh> ().text);
		m_moveTextTarget = target;
		m_LineStartDot = target.transform.Find ("LineStartDot").gameObject;
		m_LineEndDot = target.transform.Find ("LineEndDot").gameObject;

		m_moveText.SetActive (true);
		// After 0.5 s the text moves over 0.5 s to a point 0.7 above the ruler's start dot.
		iTween.MoveTo (m_moveText, iTween.Hash ("x", m_LineStartDot.transform.position.x, "y", m_LineStartDot.transform.position.y + 0.7f, "delay", 0.5f, "time", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "AfterMoveDrawLine", "onCompleteTarget", gameObject));
	}
	/// <summary>
	/// 链接操作元素到原点，开始划线
	/// </summary>
	private void AfterMoveDrawLine () {
		// Parenting the text to the end dot carries it along as the line grows.
		m_moveText.transform.parent = m_LineEndDot.transform;
		m_LineStartDot.SetActive (true);
		m_LineEndDot.SetActive (true);
		m_IsLine = true;
		// m_IsLine makes Update redraw the line each frame while the end dot moves right by the
		// value at 4 units per second. A value of 6 covers 6 units in 1.5 s.
		iTween.MoveTo (m_LineEndDot, iTween.Hash ("x", m_LineEndDot.transform.position.x + m_moveTextNum * 1f, "easeType", iTween.EaseType.linear, "delay", 0.5f, "speed", 4f, "oncomplete", "CorrectOffset", "onCompleteTarget", gameObject));
	}
	/// <summary>
	/// 停止划线移动后的一些动画指令，关于标尺的移动和隐藏
	/// </summary>
	private void CorrectOffset () {
		m_moveText.transform.parent = null;
		iTween.ColorTo (m_moveText, iTween.Hash ("a", 0f, "time", 0.5f));

		// Both dots drop to the top edge of the ruler background, so the line rests on the ruler.
		iTween.MoveTo (m_LineStartDot, iTween.Hash ("y", m_moveTextTarget.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.max.y, "time", 0.5f));
		iTween.MoveTo (m_LineEndDot, iTween.Hash ("y", m_moveTextTarget.transform.Find ("RulerBackGround").GetComponent<Renderer> ().bounds.max.y, "time", 0.5f));
		if (m_moveTextTarget == m_AddendRuler) {
			// The addend ruler slides until its origin meets the left marker.
			iTween.MoveTo (m_moveTextTarget, iTween.Hash ("x", m_dottedlineL.transform.position.x + m_AddendOffset, "delay", 0.5f, "easeType", iTween.EaseType.linear, "time", 1, "oncomplete", "ShowChild", "onCompleteTarget", gameObject));
		} else if (m_moveTextTarget == m_AugendRuler) {
			if (m_currentLevel == 0) {
				// The augend ruler's origin goes to the left marker plus the addend. With the left
				// marker at -4 and an addend of 5 it lands at +1 (plus offset), right after the
				// addend cells. Level 1 takes the addend from m_AddselectedNum; levels 0 and 2
				// read it from the addend text.
				iTween.MoveTo (m_moveTextTarget, iTween.Hash ("x", m_dottedlineL.transform.position.x + int.Parse (m_AddendTextMesh.GetComponent<TextMesh> ().text) * 1f + m_augendOffset, "delay", 0.5f, "easeType", iTween.EaseType.linear, "time", 1, "oncomplete", "ShowChild", "onCompleteTarget", gameObject));
			} else if (m_currentLevel == 1) {
				iTween.MoveTo (m_moveTextTarget, iTween.Hash ("x", m_dottedlineL.transform.position.x + m_AddselectedNum * 1f + m_augendOffset, "delay", 0.5f, "easeType", iTween.EaseType.linear, "time", 1, "oncomplete", "ShowChild", "onCompleteTarget", gameObject));
			} else if (m_currentLevel == 2) {
				iTween.MoveTo (m_moveTextTarget, iTween.Hash ("x", m_dottedlineL.transform.position.x + int.Parse (m_AddendTextMesh.GetComponent<TextMesh> ().text) * 1f + m_augendOffset, "delay", 0.5f, "easeType", iTween.EaseType.linear, "time", 1, "oncomplete", "ShowChild", "onCompleteTarget", gameObject));
			}
		}
	}
	/// <summary>
	/// 标尺据始点移动后显示标尺内容
	/// </summary>
	private void ShowChild () {
		if (m_currentLevel == 0) {
			// Correct means the two values add up to the target. At level 0, a target of 8 with an
			// addend of 6 needs a pick of 2; at level 3 the single pick must equal the target.
			m_currentTestIsCorrect = m_objects [m_currentTest] == m_AugselectedNum + m_addends [m_currentTest];
		} else if (m_currentLevel == 1) {
			m_currentTestIsCorrect = m_objects [m_currentTest] == m_AddselectedNum + m_augends [m_currentTest];
		} else if (m_currentLevel == 2) {
			m_currentTestIsCorrect = m_objects [m_currentTest] == m_AddselectedNum + m_AugselectedNum;
		} else if (m_currentLevel == 3) {
			m_currentTestIsCorrect = m_objects [m_currentTest] == m_AddselectedNum;
		}

		// When the addend ruler arrives, its helpers are hidden, the line stops and its jag dims.
		// The first N cells are shown and reparented into the addend group, where they keep their
		// world positions.
		if (m_moveTextTarget == m_AddendRuler) {
			m_AddendStratDotText.SetActive (false);
			m_LineStartDot.SetActive (false);
			m_LineEndDot.SetActive (false);
			m_IsLine = false;
			ClearLine ();
			iTween.ColorTo (m_AddendrulerBackGround, iTween.Hash ("a", 0.1f, "time", 0.2f));
			if (m_currentLevel == 0) {
				for (int i = 0; i < m_addends[m_currentTest]; i++) {
					m_AddendRulerChildIst [i].gameObject.SetActive (true);
					m_AddendRulerChildIst [i].parent = m_AddendRulerGroup.transform;
				}
				// Levels 0 to 2 go on to the augend; level 3 has no augend step and goes straight
				// to the result after 0.5 s.
				AugStartMove ();
			} else if (m_currentLevel == 1) {
				for (int i = 0; i < m_AddselectedNum; i++) {
					m_AddendRulerChildIst [i].gameObject.SetActive (true);
					m_AddendRulerChildIst [i].parent = m_AddendRulerGroup.transform;
				}
				AugStartMove ();
			} else if (m_currentLevel == 2) {
				for (int i = 0; i < m_AddselectedNum; i++) {
					m_AddendRulerChildIst [i].gameObject.SetActive (true);
					m_AddendRulerChildIst [i].parent = m_AddendRulerGroup.transform;
				}
				AugStartMove ();
			} else if (m_currentLevel == 3) {
				for (int i = 0; i < m_AddselectedNum; i++) {
					m_AddendRulerChildIst [i].gameObject.SetActive (true);
					m_AddendRulerChildIst [i].parent = m_AddendRulerGroup.transform;
				}
				iTween.ColorTo (m_AddendRuler, iTween.Hash ("a", 0.1f, "time", 0.2f));
				m_AugendRuler.SetActive (false);
				Invoke ("MoveSelectText", 0.5f);
			}
		} else if (m_moveTextTarget == m_AugendRuler) {
			m_augendStratDotText.SetActive (false);
			m_LineStartDot.SetActive (false);
			m_LineEndDot.SetActive (false);
			m_IsLine = false;
			ClearLine ();
			iTween.ColorTo (m_AugendrulerBackGround, iTween.Hash ("a", 0.1f, "time", 0.2f));
			if (m_currentLevel == 0) {
				// Shows the picked augend cells in the group, then moves cells past the target
				// length into m_excessGroup.
				for (int i = 0; i < m_AugselectedNum; i++) {
					m_AugendRulerChildIst [i].gameObject.SetActive (true);
					m_AugendRulerChildIst [i].parent = m_AugendRulerGroup.transform;
				}
				// Each pass moves the cell at index target-addend and removes it, so the next cell
				// shifts into that index. The loop runs picked-(target-addend) times. With target
				// 8, addend 6 and a pick of 4, the fixed index is 2 and two passes move the 3rd
				// and 4th cells; a pick of 2 or fewer moves nothing.
				for (int i = m_AugselectedNum, j = m_objects [m_currentTest] - m_addends [m_currentTest]; j < i; j++) {
					m_AugendRulerChildIst [m_objects [m_currentTest] - m_addends [m_currentTest]].transform.SetParent(m_excessGroup.transform);
					if (m_AugendRulerChildIst [m_objects [m_currentTest] - m_addends [m_currentTest]] != null) {
						m_AugendRulerChildIst.RemoveAt (m_objects [m_currentTest] - m_addends [m_currentTest]);
					}
				}
			} else if (m_currentLevel == 1) {
				// Level 1 always shows all fixed augend cells.
				for (int i1 = 0; i1 < m_augends[m_currentTest]; i1++) {
					m_AugendRulerChildIst [i1].gameObject.SetActive (true);
					m_AugendRulerChildIst [i1].parent = m_AugendRulerGroup.transform;
				}
				int kla = m_augends [m_currentTest];
				// When the picked addend is short of the target, cells from index target-pick on
				// are cut. Target 7, augend 3 and pick 5 cut one cell, at index 2. When the pick
				// reaches the target, every augend cell is moved to the excess group.
				if (m_objects [m_currentTest] > m_AddselectedNum) {
					for (int i2 = m_objects [m_currentTest] - m_AddselectedNum; i2 < kla; i2++) {
						m_AugendRulerChildIst [m_objects [m_currentTest] - m_AddselectedNum].transform.SetParent (m_excessGroup.transform);
						if (m_AugendRulerChildIst [m_objects [m_currentTest] - m_AddselectedNum] != null) {
							m_AugendRulerChildIst.RemoveAt (m_objects [m_currentTest] - m_AddselectedNum);
						}
					}
				} else {
					for (int i2 = 0; i2 < kla; i2++) {
						m_AugendRulerChildIst [0].transform.SetParent (m_excessGroup.transform);
						if (m_AugendRulerChildIst [0] != null) {
							m_AugendRulerChildIst.RemoveAt (0);
						}
					}
				}
			} else if (m_currentLevel == 2) {
				for (int i = 0; i < m_AugselectedNum; i++) {
					m_AugendRulerChildIst [i].gameObject.SetActive (true);
					m_AugendRulerChildIst [i].parent = m_AugendRulerGroup.transform;
				}
				// Same cutting for level 2, except that <= runs one extra pass:
				// picked-(target-addend)+1 passes, all at index target-addend.
				for (int i = m_AugselectedNum, j = m_objects [m_currentTest] - m_AddselectedNum; j <= i; j++) {
					m_AugendRulerChildIst [m_objects [m_currentTest] - m_AddselectedNum].transform.SetParent(m_excessGroup.transform);
					if (m_AugendRulerChildIst [m_objects [m_currentTest] - m_AddselectedNum] != null) {
						m_AugendRulerChildIst.RemoveAt (m_objects [m_currentTest] - m_AddselectedNum);
					}
				}
			}
			// The group still on the lower row rises to RulerGoalDot's row so that both lengths
			// sit end to end. At level 1 that is the addend group; otherwise the augend group.
			if (m_currentLevel == 1) {
				iTween.MoveTo (m_AddendRulerGroup, iTween.Hash ("y", m_RulerGoalDot.transform.position.y, "delay", 0.5f, "easeType", iTween.EaseType.linear, "time", 0.5f, "oncomplete", "MoveSelectText", "onCompleteTarget", gameObject));
			} else {
				iTween.MoveTo (m_AugendRulerGroup, iTween.Hash ("y", m_RulerGoalDot.transform.position.y, "delay", 0.5f, "easeType", iTween.EaseType.linear, "time", 0.5f, "oncomplete", "MoveSelectText", "onCompleteTarget", gameObject));
			}
		}
	}
	/// <summary>
	/// 下落的判断text移动事件
	/// </summary>
	private void MoveSelectText () {
		m_ResultTextMesh.SetActive (true);
		// The shown sum moves to the judging point over 1 s before the verdict.
		iTween.MoveTo (m_ResultTextMesh, iTween.Hash ("position", m_ResultJudgeGoalDot.transform.position, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "JudgText", "oncompletetarget", gameObject));
	}
	/// <summary>
	/// ResultText判断的事件
	/// </summary>
	private void JudgText () {
		// A right answer flies onto the correct-answer spot, overshooting back first because of
		// easeInBack. A wrong one turns red and falls to the ground top.
		if (m_currentTestIsCorrect) {
			iTween.MoveTo (m_ResultTextMesh, iTween.Hash ("position", m_ResultGoalDot.transform.position, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "RightResult", "oncompletetarget", gameObject));
		} else {
			m_ResultTextMesh.GetComponent<TextMesh> ().color = Color.red;
			m_ResultTextMesh.GetComponent<Renderer> ().sortingOrder = 20;
			iTween.MoveTo (m_ResultTextMesh, iTween.Hash ("y", m_RulersGround.transform.position.y + m_ResultTextMesh.GetComponent<Renderer> ().bounds.extents.y, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "InvokeFinish", "oncompletetarget", gameObject));
		}
	}
	/// <summary>
	/// 判断正确结果
	/// </summary>
	private void RightResult () {
		// The moving sum is hidden because it now covers the correct answer, which turns blue.
		m_ResultTextMesh.SetActive (false);
		m_RightResultText.GetComponent<TextMesh> ().color = m_ChangeDottedLineColor;
		m_RightUnitText.GetComponent<TextMesh> ().color = m_ChangeDottedLineColor;
		InvokeFinish ();
	}
	/// <summary>
	/// 0.5秒后调用Finish
	/// </summary>
	private void InvokeFinish () {
		Invoke ("Finish", 0.5f);
	}

	/// <summary>
	/// 调用判断是否正确的方法！！！！！！
	/// </summary>
	private void Finish () {
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			// Only a correct round advances m_currentTest, so the next BuildSectionUI uses the
			// next round's numbers. Progress is rounds done over m_maxTest, for example 3/7 after
			// three correct rounds.
			m_currentTest++;
			float fraction = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (fraction);
		} else {
			// A wrong round keeps the same index and makes p_beaconMiddle visible through
			// FailedEffect.
			UpdatePlayerOnSuccess ();
			p_beaconMiddle.SetActive (true);
			FailedEffect ();
			UpdateStatusBarOnFailure ();
		}
	}
	/// <summary>
	/// 答错了的特效
	/// </summary>
	private void FailedEffect () {
		p_beaconMiddle.transform.position = Vector3.zero;
	}
	/// <summary>
	/// 摧毁这关的所有子物体和父物体
	/// </summary>
	private void ClearALLTarget () {
		// Destroys every per-round object; the right-answer texts go with m_TextGroup.
		// m_FunctionGot and the background persist across rounds.
		if (m_AddendRulerGroup != null) {
			Destroy (m_AddendRulerGroup);
		}
		if (m_AugendRulerGroup != null) {
			Destroy (m_AugendRulerGroup);
		}
		if (m_excessGroup != null) {
			Destroy (m_excessGroup);
		}
		if (m_AddendRuler != null) {
			Destroy (m_AddendRuler);
		}
		if (m_AugendRuler != null) {
			Destroy (m_AugendRuler);
		}
		if (m_AddendTextMesh != null) {
			Destroy (m_AddendTextMesh);
		}
		if (m_AugendTextMesh != null) {
			Destroy (m_AugendTextMesh);
		}
		if (m_AddSign != null) {
			Destroy (m_AddSign);
		}
		if (m_excessGroupBelow != null) {
			Destroy (m_excessGroupBelow);
		}
		if (m_FourShowTextMesh != null) {
			Destroy (m_FourShowTextMesh);
		}
		// Indexing 0 and 1 expects the two placeholders that InitExtraDate adds in each build.
		if (m_FillIst [0] != null) {
			Destroy (m_FillIst [0]);
		}
		if (m_FillIst [1] != null) {
			Destroy (m_FillIst [1]);
		}
		if (m_Dottedline != null) {
			Destroy (m_Dottedline);
		}
		if (m_SelectButton != null) {
			Destroy (m_SelectButton);
		}
		if (m_MeasurePlatform != null) {
			Destroy (m_MeasurePlatform);
		}
		if (m_TextGroup != null) {
			Destroy (m_TextGroup);
		}
		if (m_MeasureTarget != null) {
			Destroy (m_MeasureTarget);
		}
		if (m_AddBracket != null) {
			Destroy (m_AddBracket);
		}
		if (m_ResultTextMesh != null) {
			Destroy (m_ResultTextMesh);
		}
		// The lists are emptied so that the next build's index lookups start at 0 and do not reach
		// cells of destroyed rulers.
		m_FillIst.Clear ();
		m_AddendRulerChildIst.Clear ();
		m_AddendRulerJagIst.Clear ();
		m_AugendRulerChildIst.Clear ();
		m_AugendRulerJagIst.Clear ();
		m_SelectButtonChildIst.Clear ();
		m_TargetLengthIst.Clear ();
	}
	/// <summary>
	/// 开始摧毁后的一些状态初始化
	/// </summary>
	protected override void NewTest () {
		// Teardown comes first. The flags are then reset so picking starts again at the addend
		// with input unlocked, and BuildSectionUI builds round m_currentTest.
		ClearALLTarget ();
		m_AddselectedNum = 0;
		m_AugselectedNum = 0;
		if (m_AddBracket != null) {
			m_AddBracket.transform.Find ("AddendText").GetComponent<TextMesh> ().text = null;
			m_AddBracket.transform.Find ("AugendText").GetComponent<TextMesh> ().text = null;

		}
		p_player.SetActive (false);
		m_duringAnimation = false;
		m_IsAugEnd = false;
		m_IsAccomplish = false;
		m_IsTwoClick = false;
		BuildSectionUI ();
	}
}
