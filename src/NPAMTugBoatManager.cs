/*
 * Runs a boat-balancing exercise over a fixed set of rounds. InitGameVariables draws every round
 * in advance: for each row, a boat total, its left/right split and a bridge slot that no other row
 * in that round uses. BuildSectionUI instantiates the current round's boats under one left and one
 * right parent per row, then sorts them into the working lists that MouseDown, MouseEnter and
 * ChangeBoatDirection read and change as boats are moved across. A penguin press merges all rows
 * and compares the two side totals. Equal totals lead through PrepareBoatPull to CorrectAnimation,
 * which advances the round and slides the ground. Unequal totals slide the bridge and run
 * ErrorAnimation, after which NewTest rebuilds the same round. The flags m_down, m_controlRodo and
 * m_duringAnimation gate input across these timed, callback-driven steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives one section of the bridge-balancing exercise: it builds up to five rows of boats per
/// round, moves a boat to the other side when it is clicked, and checks the balance when the
/// penguin is pressed. Each row has a left parent and a right parent, and a boat's parent tells
/// which side it is on.
/// </summary>
public class NPAMTugBoatManager : SectionManager {

	/// <summary>
	/// Created once in the first BuildSectionUI and kept for the whole run. Its children "0" and
	/// "1" are two ground variants, each with a "Bridge" that holds numbered slots; each slot has
	/// Point0 and Point1 children that the rows attach to.
	/// </summary>
	private GameObject m_ground;
	/// <summary>
	/// Reassigned on every Instantiate in the build loops. After a build it refers only to the last
	/// boat created, so it does not track any one boat.
	/// </summary>
	private GameObject m_boat;
	/// <summary>
	/// The most recent ghost from MouseEnter. Every ghost is also added to a per-row grey list, and
	/// the cleanup code destroys ghosts through those lists.
	/// </summary>
	private GameObject m_greyBoat;
	/// <summary>
	/// MouseActions recognises a penguin press by the sender's parent being this object, so the
	/// clickable part is a child of the penguin. BuildSectionUI replaces the penguin only when the
	/// previous round was not answered correctly.
	/// </summary>
	private GameObject m_penguin;
	/// <summary>
	/// Parents of the main row, which is built at every level and test. MouseActions and MouseDown
	/// decide a boat's row and side only by comparing its parent against these objects.
	/// </summary>
	private GameObject m_boatLeftParent;
	private GameObject m_boatRightParent;
	/// <summary>
	/// Row 1 parents. They are assigned only at levels 1 and 2, and at level 0 from test 2 onward,
	/// matching the build condition in BuildSectionUI.
	/// </summary>
	private GameObject m_boatLeftParent1;
	private GameObject m_boatRightParent1;
	/// <summary>
	/// Row 2 parents, assigned only at levels 1 and 2.
	/// </summary>
	private GameObject m_boatLeftParent2;
	private GameObject m_boatRightParent2;
	/// <summary>
	/// Row 3 parents, assigned at level 1 from test 4 onward and at level 2 on every test.
	/// </summary>
	private GameObject m_boatLeftParent3;
	private GameObject m_boatRightParent3;
	/// <summary>
	/// Row 4 parents, assigned only at level 2.
	/// </summary>
	private GameObject m_boatLeftParent4;
	private GameObject m_boatRightParent4;
	/// <summary>
	/// A fresh instance is created on each BuildSectionUI call. Callers destroy the previous one
	/// before rebuilding, so only one exists at a time.
	/// </summary>
	private GameObject m_bgForMenu;

	//Prefabs
	private GameObject m_groundPrefab;
	/// <summary>
	/// LoadAssetBundle fills these from p_assetBundle by asset name. Start calls it before
	/// InitGameVariables, which needs m_boatPrefab to measure the boat width, so that call order is
	/// required.
	/// </summary>
	private GameObject m_boatPrefab;
	private GameObject m_greyBoatPrefab;
	private GameObject m_penguinPrefab;
	private Sprite m_BGPrefab;
	private GameObject m_bgForMenuPrefab;

	//Controls
	private List<GameObject> m_leftBoatList = new List<GameObject>(); //获取左侧船只
	/// <summary>
	/// Holds the main row's boats, ordered from the bridge outward, so index 0 is the boat tied to
	/// the bridge and each boat's name equals its index. The left list above works the same way.
	/// When the penguin is pressed, rows 1 to 4 are appended, so both lists then hold whole-side
	/// totals for the comparison and for cleanup in NewTest.
	/// </summary>
	private List<GameObject> m_rightBoatList = new List<GameObject>(); //获取右侧船只

	/// <summary>
	/// Sizes every per-round array. Finish divides by it to get the progress fraction.
	/// CorrectAnimation compares m_currentTest against the literal values 6 and 7 instead of this
	/// field.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Index of the round being shown. Only Finish changes it, incrementing it on a correct answer.
	/// After a wrong answer the same index is rebuilt.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// CorrectAnimation sets it true. ErrorAnimation and RedoCurrentTest set it false. Finish reads
	/// it to choose success or failure, and BuildSectionUI reads it to decide whether a new penguin
	/// is needed.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores every event, including status bar buttons. It is set during
	/// the transition to the next round and cleared by MoveToUp or NewTest.
	/// </summary>
	private bool m_duringAnimation;

	/// <summary>
	/// Copied once from GameController when the rounds are generated, and expected to be 0, 1 or 2.
	/// Level 0 shows the main row and adds row 1 from test 2. Level 1 shows rows main to 2 and adds
	/// row 3 from test 4. Level 2 shows all five rows.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// Temporary holder that MoveToUp uses to swap the positions of the two ground variants.
	/// </summary>
	private Vector3 m_groundPos;

	//随机数
	private int[] m_randomSumNum;
	/// <summary>
	/// Per-row, per-round boat counts, indexed by round. For every row, left equals the row total
	/// minus right, so a row can be balanced only when its total is even.
	/// </summary>
	private int[] m_randomRightNum;
	private int[] m_randomLeftNum;
	private int[] m_randomSumNum1;
	private int[] m_randomRightNum1;
	private int[] m_randomLeftNum1;
	private int[] m_randomSumNum2;
	private int[] m_randomRightNum2;
	private int[] m_randomLeftNum2;
	private int[] m_randomSumNum3;
	private int[] m_randomRightNum3;
	private int[] m_randomLeftNum3;
	private int[] m_randomSumNum4;
	private int[] m_randomRightNum4;
	private int[] m_randomLeftNum4;
	/// <summary>
	/// Bridge slot, 0 to 4, for each row and round. The slot number is converted to a string to
	/// find the matching child under "Bridge". Rows in the same round are kept on different slots.
	/// </summary>
	private int[] m_randomBoatPos;
	private int[] m_randomBoatPos1;
	private int[] m_randomBoatPos2;
	private int[] m_randomBoatPos3;
	private int[] m_randomBoatPos4;
	private int[] m_randomNum1;
	private int[] m_randomNum2;
	private int[] m_randomNum3;
	private int[] m_randomNum4;
	private int[] m_randomNum5;

	/// <summary>
	/// Measured from the prefab's renderer before any boat exists. Every slot position uses a step
	/// of this width plus 0.05.
	/// </summary>
	private float m_boatWidth;
	/// <summary>
	/// True from the moment a boat is clicked until ChangeBoatDirection runs at the end of its
	/// move, or until NewTest runs. While true, boat and penguin presses are ignored and MouseExit
	/// keeps the ghosts.
	/// </summary>
	private bool m_down;
	private bool m_objectActive;
	private bool m_objectActive1;

	/// <summary>
	/// Which ground variant, "0" or "1", each round uses. It also selects which staging lists
	/// BuildSectionUI fills.
	/// </summary>
	private int[] m_bgNum;

	/// <summary>
	/// MouseActions sets it on every accepted boat click and on every penguin press.
	/// ChangeBoatDirection, MoveToUp and NewTest clear it.
	/// </summary>
	private bool m_controlRodo;

	//IOS用事件
	private GameObject m_iosObj;
	private GameObject m_confirmedResult;

	/// <summary>
	/// The order matters. The bundle is loaded before InitGameVariables reads the boat prefab, and
	/// InitGameVariables fills the arrays that BuildSectionUI indexes. m_currentTest is set to 0
	/// before the first build.
	/// </summary>
	void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update ()
	{

	}

	/// <summary>
	/// Each asset is looked up by its exact name in p_assetBundle, so these strings must match the
	/// bundle's asset names.
	/// </summary>
	protected override void LoadAssetBundle() {
		m_groundPrefab = p_assetBundle.LoadAsset<GameObject>("TugBoatBG");
		m_boatPrefab = p_assetBundle.LoadAsset<GameObject>("Boat");
		m_greyBoatPrefab = p_assetBundle.LoadAsset<GameObject>("GreyBoat");
		m_penguinPrefab = p_assetBundle.LoadAsset<GameObject>("Penguin");
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
	}

	protected void LoadFont() {
		Font myFont = ResourceManager.Instance.defaultChineseFont;
	}

	/// <summary>
	/// Generates every round in advance. Each row's total is 2 or 4, and the total is split at
	/// random between right and left. Each row gets its own bridge slot from 0 to 4, and the loops
	/// redraw until no two rows share a slot.
	/// </summary>
	protected override void InitGameVariables() {
		// The level is cached here, and every later level check reads this copy rather than asking
		// GameController again.
		m_currentLevel = GameController.Instance.currentLevel;
		// Uses renderer bounds, so this is the boat's world width as the prefab stands. Every
		// boat, ghost and target position in this class is spaced by this width plus 0.05.
		m_boatWidth = m_boatPrefab.GetComponent<Renderer> ().bounds.size.x;
		
		// Arrays for all five rows are allocated at every level. Rows not generated for a level
		// keep their default zeros, and BuildSectionUI skips those rows by the same level
		// conditions.
		m_randomSumNum = new int[m_maxTest];
		m_randomRightNum = new int[m_maxTest];
		m_randomLeftNum = new int[m_maxTest];

		m_randomSumNum1 = new int[m_maxTest];
		m_randomRightNum1 = new int[m_maxTest];
		m_randomLeftNum1 = new int[m_maxTest];

		m_randomSumNum2 = new int[m_maxTest];
		m_randomRightNum2 = new int[m_maxTest];
		m_randomLeftNum2 = new int[m_maxTest];

		m_randomSumNum3 = new int[m_maxTest];
		m_randomRightNum3 = new int[m_maxTest];
		m_randomLeftNum3 = new int[m_maxTest];

		m_randomSumNum4 = new int[m_maxTest];
		m_randomRightNum4 = new int[m_maxTest];
		m_randomLeftNum4 = new int[m_maxTest];

		m_randomBoatPos = new int[m_maxTest];
		m_randomBoatPos1 = new int[m_maxTest];
		m_randomBoatPos2 = new int[m_maxTest];
		m_randomBoatPos3 = new int[m_maxTest];
		m_randomBoatPos4 = new int[m_maxTest];

		// One ground variant entry per round, filled at the end of each loop pass.
		m_bgNum = new int[m_maxTest];

		// Generates each round independently. Level 0 fills only the main row and row 1, and
		// levels 1 and 2 fill three to five rows.
		for (int a = 0; a < m_maxTest; a++) {
			
			// Level 0: tests 2 to 5 use a total of 2, and the others use 4. For tests 0 and 1 the
			// split is redrawn until it is unbalanced, so the first rounds never start already
			// solved.
			if (m_currentLevel == 0) {
				if (a < 6 && a > 1) {
					m_randomSumNum [a] = 2;
				} else {
					m_randomSumNum [a] = 4;
				}
				// Integer Random.Range excludes its upper bound, so right is drawn from 0 to the
				// total inclusive. For example, a total of 4 and a draw of 1 give right 1 and left
				// 3.
				m_randomRightNum [a] = Random.Range (0, m_randomSumNum [a] + 1);
				m_randomLeftNum [a] = m_randomSumNum [a] - m_randomRightNum [a];
				// Slots are 0 to 4. Later rows redraw until they avoid this one.
				m_randomBoatPos [a] = Random.Range (0, 5);
				while (m_randomLeftNum [a] == m_randomRightNum [a] && a < 2) {
					m_randomRightNum [a] = Random.Range (0, m_randomSumNum [a] + 1);
					m_randomLeftNum [a] = m_randomSumNum [a] - m_randomRightNum [a];
				}

				if (a < 6 && a > 1) {
					m_randomSumNum1 [a] = 2;
				} else {
					m_randomSumNum1 [a] = 4;
				}
				m_randomRightNum1 [a] = Random.Range (0, m_randomSumNum1 [a] + 1);
				m_randomLeftNum1 [a] = m_randomSumNum1 [a] - m_randomRightNum1 [a];
				m_randomBoatPos1 [a] = Random.Range (0, 5);
				// Redraws row 1's slot until it differs from the main row's. For example, if both
				// draw 3, row 1 draws again until it gets something else.
				while (m_randomBoatPos [a] == m_randomBoatPos1 [a]) {
					m_randomBoatPos1 [a] = Random.Range (0, 5);
				}
				while(m_randomLeftNum1 [a] == m_randomRightNum1 [a] && a < 2) {
					m_randomRightNum1 [a] = Random.Range (0, m_randomSumNum1 [a] + 1);
					m_randomLeftNum1 [a] = m_randomSumNum1 [a] - m_randomRightNum1 [a];
				}
			} else if (m_currentLevel == 1 || m_currentLevel == 2) {
				// Random.Range(1, 3) returns 1 or 2 for integers, so the total is 2 or 4 and an
				// even split is always possible.
				m_randomSumNum [a] = Random.Range (1, 3) * 2;
				// Same split as level 0. Any total of 2 or 4 can come out balanced, and a balanced
				// split such as 2 and 2 is allowed here because only level 0 rejects balanced
				// starts.
				m_randomRightNum [a] = Random.Range (0, m_randomSumNum [a] + 1);
				m_randomLeftNum [a] = m_randomSumNum [a] - m_randomRightNum [a];
				m_randomBoatPos [a] = Random.Range (0, 5);

				m_randomSumNum1 [a] = Random.Range (1, 3) * 2;
				m_randomRightNum1 [a] = Random.Range (0, m_randomSumNum1 [a] + 1);
				m_randomLeftNum1 [a] = m_randomSumNum1 [a] - m_randomRightNum1 [a];
				m_randomBoatPos1 [a] = Random.Range (0, 5);
				// Row 1 avoids the main row's slot.
				while (m_randomBoatPos [a] == m_randomBoatPos1 [a]) {
					m_randomBoatPos1 [a] = Random.Range (0, 5);
				}

				m_randomSumNum2 [a] = Random.Range (1, 3) * 2;
				m_randomRightNum2 [a] = Random.Range (0, m_randomSumNum2 [a] + 1);
				m_randomLeftNum2 [a] = m_randomSumNum2 [a] - m_randomRightNum2 [a];
				m_randomBoatPos2 [a] = Random.Range (0, 5);
				// Row 2 must avoid both earlier slots, so three of the five values remain valid.
				while(m_randomBoatPos1 [a] == m_randomBoatPos2 [a] || m_randomBoatPos [a] == m_randomBoatPos2 [a]) {
					m_randomBoatPos2 [a] = Random.Range (0, 5);
				}

				// The third extra row is used at level 1 from test 4 and at level 2 on every test.
				// The fourth extra row is used only at level 2.
				if (m_currentLevel == 1 && a > 3 || m_currentLevel == 2) {
					m_randomSumNum3 [a] = Random.Range (1, 3) * 2;
					m_randomRightNum3 [a] = Random.Range (0, m_randomSumNum3 [a] + 1);
					m_randomLeftNum3 [a] = m_randomSumNum3 [a] - m_randomRightNum3 [a];
					m_randomBoatPos3 [a] = Random.Range (0, 5);
					// Row 3 must avoid three taken slots, leaving two valid values out of five.
					while(m_randomBoatPos1 [a] == m_randomBoatPos3 [a] || m_randomBoatPos [a] == m_randomBoatPos3 [a] || m_randomBoatPos2 [a] == m_randomBoatPos3 [a]) {
						m_randomBoatPos3 [a] = Random.Range (0, 5);
					}
				}

				if (m_currentLevel == 2) {
					m_randomSumNum4 [a] = Random.Range (1, 3) * 2;
					m_randomRightNum4 [a] = Random.Range (0, m_randomSumNum4 [a] + 1);
					m_randomLeftNum4 [a] = m_randomSumNum4 [a] - m_randomRightNum4 [a];
					m_randomBoatPos4 [a] = Random.Range (0, 5);
					// At level 2, row 4 has exactly one free slot out of five. Each draw then
					// succeeds with probability 1/5, so the loop takes five draws on average, and
					// it ends because a free slot always remains.
					while(m_randomBoatPos1 [a] == m_randomBoatPos4 [a] || m_randomBoatPos [a] == m_randomBoatPos4 [a] || m_randomBoatPos2 [a] == m_randomBoatPos4 [a] || m_randomBoatPos3 [a] == m_randomBoatPos4 [a]) {
						m_randomBoatPos4 [a] = Random.Range (0, 5);
					}
				}
			}
			// Even tests use ground variant "0" and odd tests use "1", so one variant can slide in
			// while the other is shown.
			if (a % 2 == 0) {
				m_bgNum [a] = 0;
			} else {
				m_bgNum [a] = 1;
			}
		}
	}

	/// <summary>
	/// Builds one round. It places each row's boats outward from x = ±1.5 with a gap of width+0.05
	/// between them, and fills the per-row lists. The left boats are rotated 180 degrees so they
	/// face the bridge.
	/// </summary>
	protected override void BuildSectionUI(){
		// Looks up the scene object named "Background" on every build and sets its sprite from the
		// bundle.
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
		// Each build creates its own BgForMenu instance. NewTest and CorrectAnimation destroy the
		// old one first.
		m_bgForMenu = Instantiate (m_bgForMenuPrefab);
		m_bgForMenu.name = "BgForMenu";

		ChangeiOSConfirmButton (false);

		#region 背景
		p_player.transform.position = new Vector3 (p_player.transform.position.x, p_statusBar.transform.position.x + .5f, 0);
		// The ground is created only on the first build. Later rounds reuse it and switch variants
		// through m_bgNum and the position swap in MoveToUp.
		if (m_ground == null) {
			m_ground = Instantiate (m_groundPrefab);
			m_ground.name = "Ground";
		}
		// The penguin is only created again after a wrong or restarted round. After a correct
		// answer the same penguin is kept.
		if (!m_currentTestIsCorrect) {
			m_penguin = Instantiate (m_penguinPrefab);
			m_penguin.name = "Penguin";
			// Places the new penguin 0.85 below the prefab's own y.
			m_penguin.transform.position = new Vector3 (m_penguin.transform.position.x, m_penguin.transform.position.y - .85f, 0);
		}

		#endregion

		#region 生成左边船只
		// A new parent is created for every build. Old parents are destroyed by NewTest, or by
		// MoveToUp through the finished round's boats.
		m_boatLeftParent = new GameObject ("BoatLeftParent");
		// Loops over the pre-drawn left count for this round. A count of 0 creates no boats, and
		// the bridge point stays inactive.
		for (int a = 0; a < m_randomLeftNum [m_currentTest]; a++) {
			m_boat = Instantiate (m_boatPrefab);
			// The name is the boat's index on its side. MouseDown parses it back to find which
			// boats are behind the clicked one.
			m_boat.name = a.ToString ();
			m_boat.transform.localEulerAngles = new Vector3 (0, 0, 180);
			// The y position comes from the Point1 transform of the row's bridge slot, so all
			// boats in one row sit on the same line.
			m_boat.transform.position = new Vector3 (-1.5f - a * (m_boatWidth + .05f), m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point1").position.y, 0);
			// The first boat ties to the bridge point and every boat after it shows its own
			// anchor. Later code relies on index 0 being the boat nearest the bridge.
			if (a == 0) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
			} else {
				m_boat.transform.Find ("Anchor").gameObject.SetActive (true);
			}
			// The parent is the only marker of row and side that the input code checks.
			m_boat.transform.SetParent (m_boatLeftParent.transform);
			// Staging list chosen by ground variant. Both staging lists are copied into the
			// working lists at the end of this method.
			if (m_bgNum [m_currentTest] == 0) {
				m_leftBoatList1.Add (m_boat);
			} else {
				m_leftBoatList2.Add (m_boat);
			}
		}
		// Row 1 is built under the same condition that gates its handling in MouseActions,
		// MouseDown and the animations.
		if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
			m_boatLeftParent1 = new GameObject ("BoatLeftParent1");
			// Same placement as the main row, but at row 1's slot, so it gets its own y from that
			// slot's Point1.
			for (int b = 0; b < m_randomLeftNum1 [m_currentTest]; b++) {
				m_boat = Instantiate (m_boatPrefab);
				m_boat.name = b.ToString ();
				m_boat.transform.localEulerAngles = new Vector3 (0, 0, 180);
				m_boat.transform.position = new Vector3 (-1.5f - b * (m_boatWidth + .05f), m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point1").position.y, 0);
				if (b == 0) {
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
				} else {
					m_boat.transform.Find ("Anchor").gameObject.SetActive (true);
				}
				m_boat.transform.SetParent (m_boatLeftParent1.transform);
				if (m_bgNum [m_currentTest] == 0) {
					// Row 1 staging lists for variant 0 and variant 1.
					m_leftBoatList11.Add (m_boat);
				} else {
					m_leftBoatList21.Add (m_boat);
				}
			}
		}
			
		// Rows 2 to 4 exist only at levels 1 and 2, so they are nested under this check.
		if (m_currentLevel == 1 || m_currentLevel == 2) {
			m_boatLeftParent2 = new GameObject ("BoatLeftParent2");
			for (int c = 0; c < m_randomLeftNum2 [m_currentTest]; c++) {
				m_boat = Instantiate (m_boatPrefab);
				m_boat.name = c.ToString ();
				m_boat.transform.localEulerAngles = new Vector3 (0, 0, 180);
				m_boat.transform.position = new Vector3 (-1.5f - c * (m_boatWidth + .05f), m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point1").position.y, 0);
				if (c == 0) {
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
				} else {
					m_boat.transform.Find ("Anchor").gameObject.SetActive (true);
				}
				m_boat.transform.SetParent (m_boatLeftParent2.transform);
				if (m_bgNum [m_currentTest] == 0) {
					m_leftBoatList12.Add (m_boat);
				} else {
					m_leftBoatList22.Add (m_boat);
				}
			}

			// Row 3 appears at level 1 only from test 4, so the early level 1 rounds have three
			// rows.
			if (m_currentLevel == 1 && m_currentTest > 3 || m_currentLevel == 2) {
				m_boatLeftParent3 = new GameObject ("BoatLeftParent3");
				for (int d = 0; d < m_randomLeftNum3 [m_currentTest]; d++) {
					m_boat = Instantiate (m_boatPrefab);
					m_boat.name = d.ToString ();
					m_boat.transform.localEulerAngles = new Vector3 (0, 0, 180);
					m_boat.transform.position = new Vector3 (-1.5f - d * (m_boatWidth + .05f), m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point1").position.y, 0);
					if (d == 0) {
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
					} else {
						m_boat.transform.Find ("Anchor").gameObject.SetActive (true);
					}
					m_boat.transform.SetParent (m_boatLeftParent3.transform);
					if (m_bgNum [m_currentTest] == 0) {
						m_leftBoatList13.Add (m_boat);
					} else {
						m_leftBoatList23.Add (m_boat);
					}
				}
			}
			// Row 4 appears only at level 2, giving five rows per round.
			if (m_currentLevel == 2) {
				m_boatLeftParent4 = new GameObject ("BoatLeftParent4");
				for (int e = 0; e < m_randomLeftNum4 [m_currentTest]; e++) {
					m_boat = Instantiate (m_boatPrefab);
					m_boat.name = e.ToString ();
					m_boat.transform.localEulerAngles = new Vector3 (0, 0, 180);
					m_boat.transform.position = new Vector3 (-1.5f - e * (m_boatWidth + .05f), m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point1").position.y, 0);
					if (e == 0) {
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
					} else {
						m_boat.transform.Find ("Anchor").gameObject.SetActive (true);
					}
					m_boat.transform.SetParent (m_boatLeftParent4.transform);
					if (m_bgNum [m_currentTest] == 0) {
						m_leftBoatList14.Add (m_boat);
					} else {
						m_leftBoatList24.Add (m_boat);
					}
				}
			}
		}
		#endregion

		#region 生成右边船只
		// The right side mirrors the left. Boats face 0 degrees, step outward from +1.5, and take
		// y from the slot's Point0 instead of Point1.
		m_boatRightParent = new GameObject ("BoatRightParent");
		for (int f = 0; f < m_randomRightNum [m_currentTest]; f++) {
			m_boat = Instantiate (m_boatPrefab);
			m_boat.name = f.ToString ();
			m_boat.transform.localEulerAngles = new Vector3 (0, 0, 0);
			// With a width of 1, right boats 0, 1 and 2 sit at 1.5, 2.55 and 3.6.
			m_boat.transform.position = new Vector3 (1.5f + f * (m_boatWidth + .05f), m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point0").position.y, 0);
			if (f == 0) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (true);
			} else {
				m_boat.transform.Find ("Anchor").gameObject.SetActive (true);
			}
			m_boat.transform.SetParent (m_boatRightParent.transform);
			if (m_bgNum [m_currentTest] == 0) {
				m_rightBoatList1.Add (m_boat);
			} else {
				m_rightBoatList2.Add (m_boat);
			}
		}
		// Row 1 on the right, under the same condition as its left half, so both halves of a row
		// always exist together.
		if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
			m_boatRightParent1 = new GameObject ("BoatRightParent1");
			for (int g = 0; g < m_randomRightNum1 [m_currentTest]; g++) {
				m_boat = Instantiate (m_boatPrefab);
				m_boat.name = g.ToString ();
				m_boat.transform.localEulerAngles = new Vector3 (0, 0, 0);
				m_boat.transform.position = new Vector3 (1.5f + g * (m_boatWidth + .05f), m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point0").position.y, 0);
				if (g == 0) {
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (true);
				} else {
					m_boat.transform.Find ("Anchor").gameObject.SetActive (true);
				}
				m_boat.transform.SetParent (m_boatRightParent1.transform);
				if (m_bgNum [m_currentTest] == 0) {
					m_rightBoatList11.Add (m_boat);
				} else {
					m_rightBoatList21.Add (m_boat);
				}
			}
		}
			
		// Rows 2 to 4 on the right, using the same conditions as the left-side blocks.
		if (m_currentLevel == 1 || m_currentLevel == 2) {
			m_boatRightParent2 = new GameObject ("BoatRightParent2");
			for (int h = 0; h < m_randomRightNum2 [m_currentTest]; h++) {
				m_boat = Instantiate (m_boatPrefab);
				m_boat.name = h.ToString ();
				m_boat.transform.localEulerAngles = new Vector3 (0, 0, 0);
				m_boat.transform.position = new Vector3 (1.5f + h * (m_boatWidth + .05f), m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point0").position.y, 0);
				if (h == 0) {
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (true);
				} else {
					m_boat.transform.Find ("Anchor").gameObject.SetActive (true);
				}
				m_boat.transform.SetParent (m_boatRightParent2.transform);
				if (m_bgNum [m_currentTest] == 0) {
					m_rightBoatList12.Add (m_boat);
				} else {
					m_rightBoatList22.Add (m_boat);
				}
			}

			// Row 3 on the right, at level 1 from test 4 and at every level 2 test.
			if (m_currentLevel == 1 && m_currentTest > 3 || m_currentLevel == 2) {
				m_boatRightParent3 = new GameObject ("BoatRightParent3");
				for (int i = 0; i < m_randomRightNum3 [m_currentTest]; i++) {
					m_boat = Instantiate (m_boatPrefab);
					m_boat.name = i.ToString ();
					m_boat.transform.localEulerAngles = new Vector3 (0, 0, 0);
					m_boat.transform.position = new Vector3 (1.5f + i * (m_boatWidth + .05f), m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point0").position.y, 0);
					if (i == 0) {
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (true);
					} else {
						m_boat.transform.Find ("Anchor").gameObject.SetActive (true);
					}
					m_boat.transform.SetParent (m_boatRightParent3.transform);
					if (m_bgNum [m_currentTest] == 0) {
						m_rightBoatList13.Add (m_boat);
					} else {
						m_rightBoatList23.Add (m_boat);
					}
				}
			}
			// Row 4 on the right, level 2 only.
			if (m_currentLevel == 2) {
				m_boatRightParent4 = new GameObject ("BoatRightParent4");
				for (int k = 0; k < m_randomRightNum4 [m_currentTest]; k++) {
					m_boat = Instantiate (m_boatPrefab);
					m_boat.name = k.ToString ();
					m_boat.transform.localEulerAngles = new Vector3 (0, 0, 0);
					m_boat.transform.position = new Vector3 (1.5f + k * (m_boatWidth + .05f), m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point0").position.y, 0);
					if (k == 0) {
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (true);
					} else {
						m_boat.transform.Find ("Anchor").gameObject.SetActive (true);
					}
					m_boat.transform.SetParent (m_boatRightParent4.transform);
					if (m_bgNum [m_currentTest] == 0) {
						m_rightBoatList14.Add (m_boat);
					} else {
						m_rightBoatList24.Add (m_boat);
					}
				}
			}
		}
		#endregion

		#region 把每一级的船只存到相对应的list里面
		// Sorts the boats built this round into the lists used during play, based on the ground
		// variant. The main row goes into the left and right lists and the prepare lists. Row 1
		// goes into list 0, and rows 2 to 4 go into prepare lists 1 to 3.
		if (m_bgNum [m_currentTest] == 0) {
			// The same GameObject references go into both the working list and the prepare list.
			// MouseDown therefore updates both lists for the main row so they stay in step.
			for (int m = 0; m < m_leftBoatList1.Count; m++) {
				m_leftBoatList.Add (m_leftBoatList1 [m]);
				m_prepareLeftBoatList.Add (m_leftBoatList1 [m]);
			}
			for (int n = 0; n < m_rightBoatList1.Count; n++) {
				m_rightBoatList.Add (m_rightBoatList1 [n]);
				m_prepareRightBoatList.Add (m_rightBoatList1 [n]);
			}

			// Row 1 gets only working lists, m_leftBoatList0 and m_rightBoatList0. It has no
			// prepare list.
			for (int p = 0; p < m_leftBoatList11.Count; p++) {
				m_leftBoatList0.Add (m_leftBoatList11 [p]);
			}
			for (int q = 0; q < m_rightBoatList11.Count; q++) {
				m_rightBoatList0.Add (m_rightBoatList11 [q]);
			}

			// Rows 2 to 4 use only prepare lists, numbered one lower than the row: row 2 uses list
			// 1, row 3 uses list 2, and row 4 uses list 3.
			for (int r = 0; r < m_leftBoatList12.Count; r++) {
				m_prepareLeftBoatList1.Add (m_leftBoatList12 [r]);
			}
			for (int s = 0; s < m_rightBoatList12.Count; s++) {
				m_prepareRightBoatList1.Add (m_rightBoatList12 [s]);
			}

			for (int t = 0; t < m_leftBoatList13.Count; t++) {
				m_prepareLeftBoatList2.Add (m_leftBoatList13 [t]);
			}
			for (int w = 0; w < m_rightBoatList13.Count; w++) {
				m_prepareRightBoatList2.Add (m_rightBoatList13 [w]);
			}

			for (int x = 0; x < m_leftBoatList14.Count; x++) {
				m_prepareLeftBoatList3.Add (m_leftBoatList14 [x]);
			}
			for (int y = 0; y < m_rightBoatList14.Count; y++) {
				m_prepareRightBoatList3.Add (m_rightBoatList14 [y]);
			}
		} else {
			// The variant 1 path fills the same destination lists from the variant 1 staging
			// lists, so the code after this point does not depend on the variant.
			for (int z = 0; z < m_leftBoatList2.Count; z++) {
				m_leftBoatList.Add (m_leftBoatList2 [z]);
				m_prepareLeftBoatList.Add (m_leftBoatList2 [z]);
			}
			for (int am = 0; am < m_rightBoatList2.Count; am++) {
				m_rightBoatList.Add (m_rightBoatList2 [am]);
				m_prepareRightBoatList.Add (m_rightBoatList2 [am]);
			}

			for (int @as = 0; @as < m_leftBoatList21.Count; @as++) {
				m_leftBoatList0.Add (m_leftBoatList21 [@as]);
			}
			for (int bl = 0; bl < m_rightBoatList21.Count; bl++) {
				m_rightBoatList0.Add (m_rightBoatList21 [bl]);
			}

			for (int by = 0; by < m_leftBoatList22.Count; by++) {
				m_prepareLeftBoatList1.Add (m_leftBoatList22 [by]);
			}
			for (int @do = 0; @do < m_rightBoatList22.Count; @do++) {
				m_prepareRightBoatList1.Add (m_rightBoatList22 [@do]);
			}

			for (int gg = 0; gg < m_leftBoatList23.Count; gg++) {
				m_prepareLeftBoatList2.Add (m_leftBoatList23 [gg]);
			}
			for (int go = 0; go < m_rightBoatList23.Count; go++) {
				m_prepareRightBoatList2.Add (m_rightBoatList23 [go]);
			}

			for (int @if = 0; @if < m_leftBoatList24.Count; @if++) {
				m_prepareLeftBoatList3.Add (m_leftBoatList24 [@if]);
			}
			for (int @in = 0; @in < m_rightBoatList24.Count; @in++) {
				m_prepareRightBoatList3.Add (m_rightBoatList24 [@in]);
			}
		}
		#endregion
	}

	/// <summary>
	/// Row 1 working lists. Like the main row, they are ordered from the bridge outward, with names
	/// equal to indices.
	/// </summary>
	private List<GameObject> m_leftBoatList0 = new List<GameObject>();
	private List<GameObject> m_rightBoatList0 = new List<GameObject>();
	/// <summary>
	/// Main row staging lists, suffix 1 for ground variant 0 and suffix 2 for variant 1. Only
	/// BuildSectionUI fills them.
	/// </summary>
	private List<GameObject> m_leftBoatList1 = new List<GameObject>();
	private List<GameObject> m_rightBoatList1 = new List<GameObject>();
	private List<GameObject> m_leftBoatList2 = new List<GameObject>();
	private List<GameObject> m_rightBoatList2 = new List<GameObject>();
	/// <summary>
	/// The finished round's boats, copied here by CorrectAnimation. MoveToUp destroys their parents
	/// and then clears these lists.
	/// </summary>
	private List<GameObject> m_leftBoatList3 = new List<GameObject>();
	private List<GameObject> m_rightBoatList3 = new List<GameObject>();
	/// <summary>
	/// Staging lists for rows 1 to 4 on ground variant 0. The second digit is the row number.
	/// </summary>
	private List<GameObject> m_leftBoatList11 = new List<GameObject>();
	private List<GameObject> m_rightBoatList11 = new List<GameObject>();
	private List<GameObject> m_leftBoatList12 = new List<GameObject>();
	private List<GameObject> m_rightBoatList12 = new List<GameObject>();
	private List<GameObject> m_leftBoatList13 = new List<GameObject>();
	private List<GameObject> m_rightBoatList13 = new List<GameObject>();
	private List<GameObject> m_leftBoatList14 = new List<GameObject>();
	private List<GameObject> m_rightBoatList14 = new List<GameObject>();
	/// <summary>
	/// Staging lists for rows 1 to 4 on ground variant 1.
	/// </summary>
	private List<GameObject> m_leftBoatList21 = new List<GameObject>();
	private List<GameObject> m_rightBoatList21 = new List<GameObject>();
	private List<GameObject> m_leftBoatList22 = new List<GameObject>();
	private List<GameObject> m_rightBoatList22 = new List<GameObject>();
	private List<GameObject> m_leftBoatList23 = new List<GameObject>();
	private List<GameObject> m_rightBoatList23 = new List<GameObject>();
	private List<GameObject> m_leftBoatList24 = new List<GameObject>();
	private List<GameObject> m_rightBoatList24 = new List<GameObject>();
	private List<GameObject> m_leftBoatList31 = new List<GameObject>();
	private List<GameObject> m_rightBoatList31 = new List<GameObject>();
	private List<GameObject> m_leftBoatList32 = new List<GameObject>();
	private List<GameObject> m_rightBoatList32 = new List<GameObject>();
	/// <summary>
	/// Ghost boats per row, in the order MouseEnter created them. They are destroyed on exit, after
	/// a move, on a penguin press or in NewTest, and cleared only by NewTest.
	/// </summary>
	private List<GameObject> m_greyBoatList = new List<GameObject>();
	private List<GameObject> m_greyBoatList1 = new List<GameObject>();
	private List<GameObject> m_greyBoatList2 = new List<GameObject>();
	private List<GameObject> m_greyBoatList3 = new List<GameObject>();
	private List<GameObject> m_greyBoatList4 = new List<GameObject>();

	/// <summary>
	/// Main row prepare lists. They stay limited to the main row even after the penguin press
	/// appends other rows to the working lists, which lets PrepareBoatPull test the main row alone.
	/// </summary>
	private List<GameObject> m_prepareLeftBoatList = new List<GameObject>();
	private List<GameObject> m_prepareRightBoatList = new List<GameObject>();
	/// <summary>
	/// Prepare lists for rows 2, 3 and 4 respectively.
	/// </summary>
	private List<GameObject> m_prepareLeftBoatList1 = new List<GameObject>();
	private List<GameObject> m_prepareRightBoatList1 = new List<GameObject>();
	private List<GameObject> m_prepareLeftBoatList2 = new List<GameObject>();
	private List<GameObject> m_prepareRightBoatList2 = new List<GameObject>();
	private List<GameObject> m_prepareLeftBoatList3 = new List<GameObject>();
	private List<GameObject> m_prepareRightBoatList3 = new List<GameObject>();

	/// <summary>
	/// Queue of surplus boats that PrepareBoatPull collects and then consumes from the front.
	/// </summary>
	private List<GameObject> m_MoreBoatList = new List<GameObject>();

	/// <summary>
	/// Handles input from the base class. Tablets use down to show the highlight and up to confirm.
	/// Other devices act on down alone. m_controlRodo stays set from the click until the move ends,
	/// and while it is set the redo and menu buttons are blocked.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		// This check runs before the base class sees the event, so during a transition even menu
		// buttons do nothing.
		if (m_duringAnimation) {
			return;
		}

		// Only the return, info and gold buttons are blocked here. Other senders, including the
		// redo button, still reach the base handler.
		if (m_controlRodo) {
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
				return;
			}
		}

		// The base class may set p_blocked, and then nothing below runs for this event.
		base.MouseActions(sender, eventString);
		if (p_blocked)
			return;
		// Redo is only accepted when no move or check is in progress.
		if(sender==p_redo && eventString=="down" && !m_controlRodo){
			RedoCurrentTest();
		}

		// Status bar children are handled only by the base class. They are never boats or the
		// penguin.
		if(sender.transform.parent==p_statusBar.transform){
			return;
		}

		#region 获取船只和给船都加上tag
		// Checks whether the sender belongs to any boat parent that exists at the current level
		// and test. Parents for rows that are not shown are never created, so each comparison is
		// guarded by the same level condition that was used to build that row.
		if (sender.transform.parent == m_boatLeftParent.transform || sender.transform.parent == m_boatRightParent.transform || ((m_currentLevel != 0 || (m_currentLevel == 0 && m_currentTest > 1)) && (sender.transform.parent == m_boatLeftParent1.transform || sender.transform.parent == m_boatRightParent1.transform || (m_currentLevel != 0 && sender.transform.parent == m_boatRightParent2.transform) || (m_currentLevel != 0 && sender.transform.parent == m_boatLeftParent2.transform) || ((m_currentLevel == 1 && m_currentTest > 3 || m_currentLevel == 2) && sender.transform.parent == m_boatRightParent3.transform) || ((m_currentLevel == 1 && m_currentTest > 3 || m_currentLevel == 2) && sender.transform.parent == m_boatLeftParent3.transform))) || ((m_currentLevel == 2 && (sender.transform.parent == m_boatRightParent4.transform || (m_currentLevel == 2 && sender.transform.parent == m_boatLeftParent4.transform))))) {
			// With a mouse, hovering shows the highlight and ghost. On tablets there is no hover,
			// so the same preview is shown on the down event instead.
			if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
				MouseEnter (sender);
			}
			// Exit hides the highlight on both input types. On tablets it also clears m_iosObj,
			// which cancels a pending press so a later up event does nothing.
			if (eventString == "exit") {
				MouseExit (sender);
				if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
					m_iosObj = null;
				}
			}
			if (ResourceManager.Instance.isTablet) {
				// A tablet down event only previews and records the target. The boat moves on the
				// matching up event.
				if (eventString == "down" && !m_down) {
					MouseEnter (sender);
					m_iosObj = sender;
				}
				if (eventString == "up" && !m_down) {
					// On tablets the press only counts if the finger is still on the same object.
					// An exit event clears m_iosObj.
					if (m_iosObj) {
						m_controlRodo = true;
						MouseDown (sender);
					}
				}
			} else {
				// With a mouse, the down event moves the boat at once. The !m_down check refuses a
				// second boat while the first is still travelling.
				if (eventString == "down" && !m_down) {
					m_controlRodo = true;
					MouseDown (sender);
				}
			}
		}

		#endregion

		#region 企鹅
		// The penguin's child object is the sender, so its parent is compared with the penguin.
		if (sender.transform.parent == m_penguin.transform) {

			//鼠标进入企鹅出现按钮
			if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
				sender.transform.Find ("Button").gameObject.SetActive (true);
			}
			//鼠标退出企鹅隐藏按钮
			if (eventString == "exit") {
				// Hides the child "Button" when the pointer leaves.
				sender.transform.Find ("Button").gameObject.SetActive (false);
				if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
					m_iosObj = null;
				}
			}
			if (ResourceManager.Instance.isTablet) {
				//鼠标进入企鹅出现按钮
				if (eventString == "down" && !m_down) {
					sender.transform.Find ("Button").gameObject.SetActive (true);
					m_iosObj = sender;
				}
				// A tablet press on the penguin counts only on up, and only if m_iosObj is still
				// set from the down event.
				if (eventString == "up" && !m_down) {
					if (m_iosObj) {
						m_controlRodo = true;
						#region 仍然沿用PC版逻辑
						// Merges every row into m_leftBoatList and m_rightBoatList. The test is
						// whether the overall totals on each side are equal. Each row's balance is
						// checked afterwards in PrepareBoatPull.
						for (int a = 0; a < m_leftBoatList0.Count; a++) {
							m_leftBoatList.Add (m_leftBoatList0 [a]);
						}
						for (int b = 0; b < m_rightBoatList0.Count; b++) {
							m_rightBoatList.Add (m_rightBoatList0 [b]);
						}
						for (int c = 0; c < m_prepareLeftBoatList1.Count; c++) {
							m_leftBoatList.Add (m_prepareLeftBoatList1 [c]);
						}
						for (int d = 0; d < m_prepareRightBoatList1.Count; d++) {
							m_rightBoatList.Add (m_prepareRightBoatList1 [d]);
						}
						for (int e = 0; e < m_prepareLeftBoatList2.Count; e++) {
							m_leftBoatList.Add (m_prepareLeftBoatList2 [e]);
						}
						for (int f = 0; f < m_prepareRightBoatList2.Count; f++) {
							m_rightBoatList.Add (m_prepareRightBoatList2 [f]);
						}
						for (int g = 0; g < m_prepareLeftBoatList3.Count; g++) {
							m_leftBoatList.Add (m_prepareLeftBoatList3 [g]);
						}
						for (int h = 0; h < m_prepareRightBoatList3.Count; h++) {
							m_rightBoatList.Add (m_prepareRightBoatList3 [h]);
						}

						// Hides the penguin button and disables the boat colliders, so no boat can
						// be moved while the result is playing.
						sender.SetActive (false);
						for (int i = 0; i < m_leftBoatList.Count; i++) {
							m_leftBoatList [i].GetComponent<BoxCollider2D> ().enabled = false;
						}
						for (int k = 0; k < m_rightBoatList.Count; k++) {
							m_rightBoatList [k].GetComponent<BoxCollider2D> ().enabled = false;
						}


						// Ghosts are destroyed before the result animation, so none remain
						// visible. Their lists keep the destroyed references until NewTest clears
						// them.
						for (int m = 0; m < m_greyBoatList.Count; m++) {
							Destroy (m_greyBoatList [m]);
						}
						for (int n = 0; n < m_greyBoatList1.Count; n++) {
							Destroy (m_greyBoatList1 [n]);
						}
						for (int p = 0; p < m_greyBoatList2.Count; p++) {
							Destroy (m_greyBoatList2 [p]);
						}
						for (int q = 0; q < m_greyBoatList3.Count; q++) {
							Destroy (m_greyBoatList3 [q]);
						}
						for (int r = 0; r < m_greyBoatList4.Count; r++) {
							Destroy (m_greyBoatList4 [r]);
						}

						// If the totals are equal, the rows change from Line to BeeLine and each
						// row is checked. If they are unequal, the extra boats show Error and
						// everything slides 15 toward the heavier side before ErrorAnimation runs.
						if (m_leftBoatList.Count == m_rightBoatList.Count) {
							// Opens a gap of 0.1 on each side of the bridge before PrepareBoatPull
							// and CorrectAnimation run.
							for (int s = 0; s < m_leftBoatList.Count; s++) {
								m_leftBoatList [s].transform.position = new Vector3 (m_leftBoatList [s].transform.position.x - 0.1f, m_leftBoatList [s].transform.position.y, 0);
							}
							for (int t = 0; t < m_rightBoatList.Count; t++) {
								m_rightBoatList [t].transform.position = new Vector3 (m_rightBoatList [t].transform.position.x + 0.1f, m_rightBoatList [t].transform.position.y, 0);
							}
							// For the main row's slot, hides Line and shows BeeLine. MoveToUp
							// switches them back for the next use of this slot.
							m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (false);
							m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (true);
							m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (false);
							m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (true);
							// The same Line-to-BeeLine switch for the slots held in the row 1 to 4
							// arrays.
							if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (false);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (true);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (false);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (true);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (false);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (true);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (false);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (true);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (false);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (true);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (false);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (true);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (false);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (true);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (false);
								m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (true);
							}
							// Runs as a coroutine, because the surplus-boat branch waits between
							// moves.
							StartCoroutine (PrepareBoatPull ());
						} else if (m_leftBoatList.Count > m_rightBoatList.Count) {
							// Only the boats past the lighter side's count are marked with Error.
							// For example, with 3 on the left and 1 on the right, the boats at
							// indices 1 and 2 are marked.
							for (int w = m_prepareRightBoatList.Count; w < m_prepareLeftBoatList.Count; w++) {
								m_prepareLeftBoatList [w].transform.Find ("Error").gameObject.SetActive (true);
							}
							// Row 1 surplus on the left is marked the same way, from the right
							// count up to the left count.
							for (int x = m_rightBoatList0.Count; x < m_leftBoatList0.Count; x++) {
								m_leftBoatList0 [x].transform.Find ("Error").gameObject.SetActive (true);
							}
							for (int y = m_prepareRightBoatList1.Count; y < m_prepareLeftBoatList1.Count; y++) {
								m_prepareLeftBoatList1 [y].transform.Find ("Error").gameObject.SetActive (true);
							}
							for (int z = m_prepareRightBoatList2.Count; z < m_prepareLeftBoatList2.Count; z++) {
								m_prepareLeftBoatList2 [z].transform.Find ("Error").gameObject.SetActive (true);
							}
							for (int am = m_prepareRightBoatList3.Count; am < m_prepareLeftBoatList3.Count; am++) {
								m_prepareLeftBoatList3 [am].transform.Find ("Error").gameObject.SetActive (true);
							}
							// All boats and the bridge slide 15 toward the heavier side over 2
							// seconds. Only the bridge tween names ErrorAnimation as its
							// oncomplete, so the callback runs once for the whole group.
							for (int @as = 0; @as < m_leftBoatList.Count; @as++) {
								iTween.MoveTo (m_leftBoatList [@as], iTween.Hash ("x", m_leftBoatList [@as].transform.position.x - 15f, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
							}
							for (int bl = 0; bl < m_rightBoatList.Count; bl++) {
								iTween.MoveTo (m_rightBoatList [bl], iTween.Hash ("x", m_rightBoatList [bl].transform.position.x - 15f, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
							}
							// iTween calls ErrorAnimation by name on this object when the bridge
							// arrives. NewTest later moves the bridge back by 15.
							iTween.MoveTo (m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").gameObject, iTween.Hash ("x", m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").position.x - 15f, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "ErrorAnimation", "oncompletetarget", this.gameObject));
						} else {
							// Right-heavy case. The surplus right boats are marked with Error, and
							// everything slides +15 instead of -15.
							for (int by = m_prepareLeftBoatList.Count; by < m_prepareRightBoatList.Count; by++) {
								m_prepareRightBoatList [by].transform.Find ("Error").gameObject.SetActive (true);
							}
							for (int @do = m_leftBoatList0.Count; @do < m_rightBoatList0.Count; @do++) {
								m_rightBoatList0 [@do].transform.Find ("Error").gameObject.SetActive (true);
							}
							for (int gg = m_prepareLeftBoatList1.Count; gg < m_prepareRightBoatList1.Count; gg++) {
								m_prepareRightBoatList1 [gg].transform.Find ("Error").gameObject.SetActive (true);
							}
							for (int go = m_prepareLeftBoatList2.Count; go < m_prepareRightBoatList2.Count; go++) {
								m_prepareRightBoatList2 [go].transform.Find ("Error").gameObject.SetActive (true);
							}
							for (int @if = m_prepareLeftBoatList3.Count; @if < m_prepareRightBoatList3.Count; @if++) {
								m_prepareRightBoatList3 [@if].transform.Find ("Error").gameObject.SetActive (true);
							}
							for (int @in = 0; @in < m_leftBoatList.Count; @in++) {
								iTween.MoveTo (m_leftBoatList [@in], iTween.Hash ("x", m_leftBoatList [@in].transform.position.x + 15f, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
							}
							for (int @is = 0; @is < m_rightBoatList.Count; @is++) {
								iTween.MoveTo (m_rightBoatList [@is], iTween.Hash ("x", m_rightBoatList [@is].transform.position.x + 15f, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
							}
							iTween.MoveTo (m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").gameObject, iTween.Hash ("x", m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").position.x + 15f, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "ErrorAnimation", "oncompletetarget", this.gameObject));
						}
						#endregion
					}
				}
			}
			else if (eventString == "down" && !m_down) {
				// The mouse path does the same work as the tablet up path, on a single down event.
				m_controlRodo = true;
				#region 仍然沿用PC版逻辑
				for (int js = 0; js < m_leftBoatList0.Count; js++) {
					m_leftBoatList.Add (m_leftBoatList0 [js]);
				}
				for (int on = 0; on < m_rightBoatList0.Count; on++) {
					m_rightBoatList.Add (m_rightBoatList0 [on]);
				}
				for (int @or = 0; @or < m_prepareLeftBoatList1.Count; @or++) {
					m_leftBoatList.Add (m_prepareLeftBoatList1 [@or]);
				}
				for (int pm = 0; pm < m_prepareRightBoatList1.Count; pm++) {
					m_rightBoatList.Add (m_prepareRightBoatList1 [pm]);
				}
				for (int to = 0; to < m_prepareLeftBoatList2.Count; to++) {
					m_leftBoatList.Add (m_prepareLeftBoatList2 [to]);
				}
				for (int tp = 0; tp < m_prepareRightBoatList2.Count; tp++) {
					m_rightBoatList.Add (m_prepareRightBoatList2 [tp]);
				}
				for (int @add = 0; @add < m_prepareLeftBoatList3.Count; @add++) {
					m_leftBoatList.Add (m_prepareLeftBoatList3 [@add]);
				}
				for (int @and = 0; @and < m_prepareRightBoatList3.Count; @and++) {
					m_rightBoatList.Add (m_prepareRightBoatList3 [@and]);
				}

				// Hiding the penguin's child and disabling every boat collider stops further
				// clicks until the round is rebuilt.
				sender.SetActive (false);
				for (int cam = 0; cam < m_leftBoatList.Count; cam++) {
					m_leftBoatList [cam].GetComponent<BoxCollider2D> ().enabled = false;
				}
				for (int dir = 0; dir < m_rightBoatList.Count; dir++) {
					m_rightBoatList [dir].GetComponent<BoxCollider2D> ().enabled = false;
				}


				for (int dot = 0; dot < m_greyBoatList.Count; dot++) {
					Destroy (m_greyBoatList [dot]);
				}
				for (int @for = 0; @for < m_greyBoatList1.Count; @for++) {
					Destroy (m_greyBoatList1 [@for]);
				}
				for (int @get = 0; @get < m_greyBoatList2.Count; @get++) {
					Destroy (m_greyBoatList2 [@get]);
				}
				for (int @int = 0; @int < m_greyBoatList3.Count; @int++) {
					Destroy (m_greyBoatList3 [@int]);
				}
				for (int let = 0; let < m_greyBoatList4.Count; let++) {
					Destroy (m_greyBoatList4 [let]);
				}

				// The same total-count comparison as the tablet path: equal totals go to
				// PrepareBoatPull, and unequal totals slide the bridge.
				if (m_leftBoatList.Count == m_rightBoatList.Count) {
					for (int lin = 0; lin < m_leftBoatList.Count; lin++) {
						m_leftBoatList [lin].transform.position = new Vector3 (m_leftBoatList [lin].transform.position.x - 0.1f, m_leftBoatList [lin].transform.position.y, 0);
					}
					for (int lis = 0; lis < m_rightBoatList.Count; lis++) {
						m_rightBoatList [lis].transform.position = new Vector3 (m_rightBoatList [lis].transform.position.x + 0.1f, m_rightBoatList [lis].transform.position.y, 0);
					}
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (false);
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (true);
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (false);
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (true);
					if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (false);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (true);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (false);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (true);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (false);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (true);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (false);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (true);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (false);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (true);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (false);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (true);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (false);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (true);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (false);
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (true);
					}
					// Starts the per-row check and the correct-answer sequence.
					StartCoroutine (PrepareBoatPull ());
				}
				else if (m_leftBoatList.Count > m_rightBoatList.Count) {
					// Left-heavy case. The extra boats on each row are marked with Error before
					// the slide left.
					for (int mat = m_prepareRightBoatList.Count; mat < m_prepareLeftBoatList.Count; mat++) {
						m_prepareLeftBoatList [mat].transform.Find ("Error").gameObject.SetActive (true);
					}
					for (int nam = m_rightBoatList0.Count; nam < m_leftBoatList0.Count; nam++) {
						m_leftBoatList0 [nam].transform.Find ("Error").gameObject.SetActive (true);
					}
					for (int @new = m_prepareRightBoatList1.Count; @new < m_prepareLeftBoatList1.Count; @new++) {
						m_prepareLeftBoatList1 [@new].transform.Find ("Error").gameObject.SetActive (true);
					}
					for (int @not = m_prepareRightBoatList2.Count; @not < m_prepareLeftBoatList2.Count; @not++) {
						m_prepareLeftBoatList2 [@not].transform.Find ("Error").gameObject.SetActive (true);
					}
					for (int now = m_prepareRightBoatList3.Count; now < m_prepareLeftBoatList3.Count; now++) {
						m_prepareLeftBoatList3 [now].transform.Find ("Error").gameObject.SetActive (true);
					}
					for (int num = 0; num < m_leftBoatList.Count; num++) {
						iTween.MoveTo (m_leftBoatList [num], iTween.Hash ("x", m_leftBoatList [num].transform.position.x - 15f, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
					}
					for (int obj = 0; obj < m_rightBoatList.Count; obj++) {
						iTween.MoveTo (m_rightBoatList [obj], iTween.Hash ("x", m_rightBoatList [obj].transform.position.x - 15f, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
					}
					iTween.MoveTo (m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").gameObject, iTween.Hash ("x", m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").position.x - 15f, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "ErrorAnimation", "oncompletetarget", this.gameObject));
				} else {
					// Right-heavy case. The extra right boats on each row are marked with Error
					// before the slide right.
					for (int @out = m_prepareLeftBoatList.Count; @out < m_prepareRightBoatList.Count; @out++) {
						m_prepareRightBoatList [@out].transform.Find ("Error").gameObject.SetActive (true);
					}
					for (int pos = m_leftBoatList0.Count; pos < m_rightBoatList0.Count; pos++) {
						m_rightBoatList0 [pos].transform.Find ("Error").gameObject.SetActive (true);
					}
					for (int qua = m_prepareLeftBoatList1.Count; qua < m_prepareRightBoatList1.Count; qua++) {
						m_prepareRightBoatList1 [qua].transform.Find ("Error").gameObject.SetActive (true);
					}
					for (int @ref = m_prepareLeftBoatList2.Count; @ref < m_prepareRightBoatList2.Count; @ref++) {
						m_prepareRightBoatList2 [@ref].transform.Find ("Error").gameObject.SetActive (true);
					}
					for (int @set = m_prepareLeftBoatList3.Count; @set < m_prepareRightBoatList3.Count; @set++) {
						m_prepareRightBoatList3 [@set].transform.Find ("Error").gameObject.SetActive (true);
					}
					for (int src = 0; src < m_leftBoatList.Count; src++) {
						iTween.MoveTo (m_leftBoatList [src], iTween.Hash ("x", m_leftBoatList [src].transform.position.x + 15f, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
					}
					for (int str = 0; str < m_rightBoatList.Count; str++) {
						iTween.MoveTo (m_rightBoatList [str], iTween.Hash ("x", m_rightBoatList [str].transform.position.x + 15f, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
					}
					iTween.MoveTo (m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").gameObject, iTween.Hash ("x", m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").position.x + 15f, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "ErrorAnimation", "oncompletetarget", this.gameObject));
				}
				#endregion
			}
		}
		#endregion
	}

	/// <summary>
	/// Moves the clicked boat to the other side of its row. A boat's name is its index within its
	/// side, so int.Parse on the name relies on that naming. The boats behind it move up one slot
	/// and their names are decreased by one to keep the names in step with the indices.
	/// </summary>
	private void MouseDown(GameObject sender){
		// The clicked boat's index on its side. It is read here because the branches below
		// overwrite the name with the boat's new index.
		int x = int.Parse (sender.name);
		// Setting m_down blocks further clicks until ChangeBoatDirection clears it at the end of
		// the move.
		m_down = true;
		// Hides the hover highlight, since the boat is about to leave.
		sender.transform.Find ("Enter").gameObject.SetActive (false);
		#region 船左半段
		// Each row's left and right branches are mutually exclusive. After a branch reparents the
		// sender, no later block matches it, because each block tests only its own row's parents.
		if (sender.transform.parent == m_boatLeftParent.transform) {
			// The moved boat becomes the last slot on its new side. Its name is set to its new
			// index before it is added to the list.
			sender.name = m_rightBoatList.Count.ToString ();
			// The main row is held in both the working and prepare lists, so both pairs are
			// updated to keep the counts equal.
			m_rightBoatList.Add (sender);
			m_leftBoatList.Remove (sender);

			m_prepareRightBoatList.Add (sender);
			m_prepareLeftBoatList.Remove (sender);

			// Raised to 10 while travelling so the boat draws above the others.
			// ChangeBoatDirection sets it back to 5.
			sender.GetComponent<SpriteRenderer>().sortingOrder = 10;
			// Reparenting happens now, so ChangeBoatDirection sees the new side when the tween
			// completes and can turn the boat to face it.
			sender.transform.SetParent (m_boatRightParent.transform);

			// Once a side has no boats left, its bridge point is hidden, because there is no front
			// boat to tie to it.
			if (m_leftBoatList.Count == 0) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (false);
			}
			// The target slot is 1.5 + (count-1)*(width+0.05). With width 1 and three boats now on
			// the right, the target is 1.5 + 2*1.05 = 3.6.
			iTween.MoveTo (sender, iTween.Hash ("x", 1.5f + (m_rightBoatList.Count - 1) * (m_boatWidth + .05f), "time", 1f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "ChangeBoatDirection", "oncompletetarget", this.gameObject, "oncompleteparams", sender));

			// Only the boats that were behind the clicked one, from index x onward, move one slot
			// toward the bridge.
			for (int a = x; a < m_leftBoatList.Count; a++) {
				m_leftBoatList [a].transform.Find ("LeftShadow").gameObject.SetActive (true);
				m_leftBoatList [a].name = (int.Parse (m_leftBoatList [a].name) - 1).ToString ();
				// Moves each boat behind the removed one by one step toward the bridge, relative
				// to its current x, so it fills the gap. LeftShadow shows during the slide, and
				// ChangeBoatDirection hides it again.
				iTween.MoveTo (m_leftBoatList [a], iTween.Hash ("x", m_leftBoatList [a].transform.position.x + (m_boatWidth + .05f), "time", 1f, "EaseType", iTween.EaseType.easeInOutQuad));
			}

		} else if (sender.transform.parent == m_boatRightParent.transform) {
			#region 船右半段
			// Moving right to left, the boat's new name is the left count before it is added. With
			// 2 boats already on the left, it becomes "2" and heads for -1.5 - 2*(width+0.05).
			sender.name = m_leftBoatList.Count.ToString ();
			m_leftBoatList.Add (sender);
			m_rightBoatList.Remove (sender);

			m_prepareLeftBoatList.Add (sender);
			m_prepareRightBoatList.Remove (sender);

			sender.GetComponent<SpriteRenderer>().sortingOrder = 10;
			sender.transform.SetParent (m_boatLeftParent.transform);

			if (m_rightBoatList.Count == 0) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (false);
			}
			// The target is taken after the boat has been added, so Count - 1 is its own index on
			// the left.
			iTween.MoveTo (sender, iTween.Hash ("x", -1.5f - (m_leftBoatList.Count - 1) * (m_boatWidth + .05f), "time", 1f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "ChangeBoatDirection", "oncompletetarget", this.gameObject, "oncompleteparams", sender));

			// Right boats behind the clicked one slide one step toward the bridge and have their
			// names decreased by one.
			for (int b = x; b < m_rightBoatList.Count; b++) {
				m_rightBoatList [b].transform.Find ("RightShadow").gameObject.SetActive (true);
				m_rightBoatList [b].name = (int.Parse (m_rightBoatList [b].name) - 1).ToString ();
				iTween.MoveTo (m_rightBoatList [b], iTween.Hash ("x", m_rightBoatList [b].transform.position.x - (m_boatWidth + .05f), "time", 1f, "EaseType", iTween.EaseType.easeInOutQuad));
			}
			#endregion
		}
		#endregion
		// Row 1 is handled only where it was built. It updates only m_leftBoatList0 and
		// m_rightBoatList0, because row 1 has no prepare lists.
		if ((m_currentLevel != 0 || (m_currentLevel == 0 && m_currentTest > 1))) {
			#region 船左边一轮左半段
			if (sender.transform.parent == m_boatLeftParent1.transform) {
				// New index on the right for a row 1 boat moving from left to right.
				sender.name = m_rightBoatList0.Count.ToString ();
				m_rightBoatList0.Add (sender);
				m_leftBoatList0.Remove (sender);

				sender.GetComponent<SpriteRenderer>().sortingOrder = 10;
				sender.transform.SetParent (m_boatRightParent1.transform);

				if (m_leftBoatList0.Count == 0) {
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (false);
				}
				// Same target formula as the main row. Row 1's boats keep their own y, because
				// only x is tweened.
				iTween.MoveTo (sender, iTween.Hash ("x", 1.5f + (m_rightBoatList0.Count - 1) * (m_boatWidth + .05f), "time", 1f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "ChangeBoatDirection", "oncompletetarget", this.gameObject, "oncompleteparams", sender));
				for (int a = x; a < m_leftBoatList0.Count; a++) {
					m_leftBoatList0 [a].transform.Find ("LeftShadow").gameObject.SetActive (true);
					m_leftBoatList0 [a].name = (int.Parse (m_leftBoatList0 [a].name) - 1).ToString ();
					iTween.MoveTo (m_leftBoatList0 [a], iTween.Hash ("x", m_leftBoatList0 [a].transform.position.x + (m_boatWidth + .05f), "time", 1f, "EaseType", iTween.EaseType.easeInOutQuad));
				}
			} else if (sender.transform.parent == m_boatRightParent1.transform) {
				#endregion

				#region 船左边一轮右半段
				// Row 1 right-to-left move. The boat takes the next index on the left of row 1.
				sender.name = m_leftBoatList0.Count.ToString ();
				m_leftBoatList0.Add (sender);
				m_rightBoatList0.Remove (sender);

				sender.GetComponent<SpriteRenderer>().sortingOrder = 10;
				sender.transform.SetParent (m_boatLeftParent1.transform);

				if (m_rightBoatList0.Count == 0) {
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (false);
				}
				iTween.MoveTo (sender, iTween.Hash ("x", -1.5f - (m_leftBoatList0.Count - 1) * (m_boatWidth + .05f), "time", 1.0f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "ChangeBoatDirection", "oncompletetarget", this.gameObject, "oncompleteparams", sender));

				for (int b = x; b < m_rightBoatList0.Count; b++) {
					m_rightBoatList0 [b].transform.Find ("RightShadow").gameObject.SetActive (true);
					m_rightBoatList0 [b].name = (int.Parse (m_rightBoatList0 [b].name) - 1).ToString ();
					iTween.MoveTo (m_rightBoatList0 [b], iTween.Hash ("x", m_rightBoatList0 [b].transform.position.x - (m_boatWidth + .05f), "time", 1f, "EaseType", iTween.EaseType.easeInOutQuad));
				}
				#endregion
			}
		}
		#region 船左边二轮左半段
		// Row 2 uses prepare list 1 as its only storage.
		if (m_currentLevel != 0) {
			if (sender.transform.parent == m_boatLeftParent2.transform) {
				// The boat's new index on row 2's right side is the current count of prepare list
				// 1 on the right.
				sender.name = m_prepareRightBoatList1.Count.ToString ();
				m_prepareRightBoatList1.Add (sender);
				m_prepareLeftBoatList1.Remove (sender);

				sender.GetComponent<SpriteRenderer>().sortingOrder = 10;
				sender.transform.SetParent (m_boatRightParent2.transform);

				if (m_prepareLeftBoatList1.Count == 0) {
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (false);
				}
				iTween.MoveTo (sender, iTween.Hash ("x", 1.5f + (m_prepareRightBoatList1.Count - 1) * (m_boatWidth + .05f), "time", 1.0f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "ChangeBoatDirection", "oncompletetarget", this.gameObject, "oncompleteparams", sender));
				for (int c = x; c < m_prepareLeftBoatList1.Count; c++) {
					m_prepareLeftBoatList1 [c].transform.Find ("LeftShadow").gameObject.SetActive (true);
					m_prepareLeftBoatList1 [c].name = (int.Parse (m_prepareLeftBoatList1 [c].name) - 1).ToString ();
					iTween.MoveTo (m_prepareLeftBoatList1 [c], iTween.Hash ("x", m_prepareLeftBoatList1 [c].transform.position.x + (m_boatWidth + .05f), "time", 1f, "EaseType", iTween.EaseType.easeInOutQuad));
				}
			} else if (sender.transform.parent == m_boatRightParent2.transform) {
				#endregion

				#region 船左边二轮右半段
				sender.name = m_prepareLeftBoatList1.Count.ToString ();
				m_prepareLeftBoatList1.Add (sender);
				m_prepareRightBoatList1.Remove (sender);

				sender.GetComponent<SpriteRenderer>().sortingOrder = 10;
				sender.transform.SetParent (m_boatLeftParent2.transform);

				if (m_prepareRightBoatList1.Count == 0) {
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (false);
				}
				iTween.MoveTo (sender, iTween.Hash ("x", -1.5f - (m_prepareLeftBoatList1.Count - 1) * (m_boatWidth + .05f), "time", 1.0f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "ChangeBoatDirection", "oncompletetarget", this.gameObject, "oncompleteparams", sender));

				for (int c = x; c < m_prepareRightBoatList1.Count; c++) {
					m_prepareRightBoatList1 [c].transform.Find ("RightShadow").gameObject.SetActive (true);
					m_prepareRightBoatList1 [c].name = (int.Parse (m_prepareRightBoatList1 [c].name) - 1).ToString ();
					iTween.MoveTo (m_prepareRightBoatList1 [c], iTween.Hash ("x", m_prepareRightBoatList1 [c].transform.position.x - (m_boatWidth + .05f), "time", 1f, "EaseType", iTween.EaseType.easeInOutQuad));
				}
			}
		}
		#endregion

		#region 船左边三轮左半段
		// Row 3 uses prepare list 2, under the same level and test condition used to build it.
		if (m_currentLevel != 0) {
			if (m_currentLevel == 1 && m_currentTest > 3 || m_currentLevel == 2) {
				if (sender.transform.parent == m_boatLeftParent3.transform) {
					// The new index on row 3's right side.
					sender.name = m_prepareRightBoatList2.Count.ToString ();
					m_prepareRightBoatList2.Add (sender);
					m_prepareLeftBoatList2.Remove (sender);

					sender.GetComponent<SpriteRenderer>().sortingOrder = 10;
					sender.transform.SetParent (m_boatRightParent3.transform);

					if (m_prepareLeftBoatList2.Count == 0) {
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (false);
					}
					iTween.MoveTo (sender, iTween.Hash ("x", 1.5f + (m_prepareRightBoatList2.Count - 1) * (m_boatWidth + .05f), "time", 1.0f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "ChangeBoatDirection", "oncompletetarget", this.gameObject, "oncompleteparams", sender));
					for (int c = x; c < m_prepareLeftBoatList2.Count; c++) {
						m_prepareLeftBoatList2 [c].transform.Find ("LeftShadow").gameObject.SetActive (true);
						m_prepareLeftBoatList2 [c].name = (int.Parse (m_prepareLeftBoatList2 [c].name) - 1).ToString ();
						iTween.MoveTo (m_prepareLeftBoatList2 [c], iTween.Hash ("x", m_prepareLeftBoatList2 [c].transform.position.x + (m_boatWidth + .05f), "time", 1f, "EaseType", iTween.EaseType.easeInOutQuad));
					}
				} else if (sender.transform.parent == m_boatRightParent3.transform) {
					#endregion

					#region 船左边三轮右半段
					sender.name = m_prepareLeftBoatList2.Count.ToString ();

					m_prepareLeftBoatList2.Add (sender);
					m_prepareRightBoatList2.Remove (sender);

					sender.GetComponent<SpriteRenderer>().sortingOrder = 10;
					sender.transform.SetParent (m_boatLeftParent3.transform);

					if (m_prepareRightBoatList2.Count == 0) {
						m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (false);
					}
					iTween.MoveTo (sender, iTween.Hash ("x", -1.5f - (m_prepareLeftBoatList2.Count - 1) * (m_boatWidth + .05f), "time", 1.0f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "ChangeBoatDirection", "oncompletetarget", this.gameObject, "oncompleteparams", sender));

					for (int c = x; c < m_prepareRightBoatList2.Count; c++) {
						m_prepareRightBoatList2 [c].transform.Find ("RightShadow").gameObject.SetActive (true);
						m_prepareRightBoatList2 [c].name = (int.Parse (m_prepareRightBoatList2 [c].name) - 1).ToString ();
						iTween.MoveTo (m_prepareRightBoatList2 [c], iTween.Hash ("x", m_prepareRightBoatList2 [c].transform.position.x - (m_boatWidth + .05f), "time", 1f, "EaseType", iTween.EaseType.easeInOutQuad));
					}
				}
			}
			#endregion
		}
		#region 船左边四轮左半段
		// Row 4 uses prepare list 3, level 2 only. The level test is combined with the parent test
		// because row 4's parents exist only there.
		if (m_currentLevel == 2 && sender.transform.parent == m_boatLeftParent4.transform) {
			sender.name = m_prepareRightBoatList3.Count.ToString ();
			m_prepareRightBoatList3.Add (sender);
			m_prepareLeftBoatList3.Remove (sender);

			sender.GetComponent<SpriteRenderer>().sortingOrder = 10;
			sender.transform.SetParent (m_boatRightParent4.transform);

			if (m_prepareLeftBoatList3.Count == 0) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (false);
			}
			iTween.MoveTo (sender, iTween.Hash ("x", 1.5f + (m_prepareRightBoatList3.Count - 1) * (m_boatWidth + .05f), "time", 1.0f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "ChangeBoatDirection", "oncompletetarget", this.gameObject, "oncompleteparams", sender));

			for (int c = x; c < m_prepareLeftBoatList3.Count; c++) {
				m_prepareLeftBoatList3 [c].transform.Find ("LeftShadow").gameObject.SetActive (true);
				m_prepareLeftBoatList3 [c].name = (int.Parse (m_prepareLeftBoatList3 [c].name) - 1).ToString ();
				iTween.MoveTo (m_prepareLeftBoatList3 [c], iTween.Hash ("x", m_prepareLeftBoatList3 [c].transform.position.x + (m_boatWidth + .05f), "time", 1f, "EaseType", iTween.EaseType.easeInOutQuad));
			}
		} else if (m_currentLevel == 2 && sender.transform.parent == m_boatRightParent4.transform) {
			#endregion

			#region 船左边四轮右半段
			// Row 4 right to left. The boat takes the next left index in prepare list 3.
			sender.name = m_prepareLeftBoatList3.Count.ToString ();
			m_prepareLeftBoatList3.Add (sender);
			m_prepareRightBoatList3.Remove (sender);

			sender.GetComponent<SpriteRenderer>().sortingOrder = 10;
			sender.transform.SetParent (m_boatLeftParent4.transform);

			if (m_prepareRightBoatList3.Count == 0) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (false);
			}
			iTween.MoveTo (sender, iTween.Hash ("x", -1.5f - (m_prepareLeftBoatList3.Count - 1) * (m_boatWidth + .05f), "time", 1.0f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "ChangeBoatDirection", "oncompletetarget", this.gameObject, "oncompleteparams", sender));

			for (int c = x; c < m_prepareRightBoatList3.Count; c++) {
				m_prepareRightBoatList3 [c].transform.Find ("RightShadow").gameObject.SetActive (true);
				m_prepareRightBoatList3 [c].name = (int.Parse (m_prepareRightBoatList3 [c].name) - 1).ToString ();
				iTween.MoveTo (m_prepareRightBoatList3 [c], iTween.Hash ("x", m_prepareRightBoatList3 [c].transform.position.x - (m_boatWidth + .05f), "time", 1f, "EaseType", iTween.EaseType.easeInOutQuad));
			}
		}
		#endregion
	}

	/// <summary>
	/// Shows where a hovered boat would end up by placing a grey ghost boat in the next free slot
	/// on the opposite side. When that side is empty, the ghost sits at ±1.5 at the hovered row's
	/// height.
	/// </summary>
	private void MouseEnter(GameObject sender){
		// Shows the boat's highlight child.
		sender.transform.Find ("Enter").gameObject.SetActive (true);
		#region 鼠标移到左边
		if (sender.transform.parent == m_boatLeftParent.transform) {
			// Each hover creates one ghost. On a mouse, repeated enter and exit cycles create and
			// destroy one ghost each time.
			m_greyBoat = Instantiate (m_greyBoatPrefab);
			if (m_rightBoatList.Count != 0) {
				// The ghost goes one step beyond the last right boat. With 2 boats there and a
				// width of 1, x = 1.5 + 2*1.05 = 3.6, at the last boat's y.
				m_greyBoat.transform.position = new Vector3 (1.5f + (m_rightBoatList.Count) * (m_boatWidth + .05f), m_rightBoatList [m_rightBoatList.Count - 1].transform.position.y, 0);
			} else {
				// When the right side is empty, the ghost sits at the first slot and takes the
				// hovered row's height from the left boat at index 0.
				m_greyBoat.transform.position = new Vector3 (1.5f, m_leftBoatList [0].transform.position.y, 0);
			}
			m_greyBoatList.Add (m_greyBoat);
		}
		#endregion

		#region 鼠标移到右边
		else if (sender.transform.parent == m_boatRightParent.transform) {
			m_greyBoat = Instantiate (m_greyBoatPrefab);
			// Rotated to match the left-facing boats, because the hovered boat would end up on the
			// left.
			m_greyBoat.transform.localEulerAngles = new Vector3 (0, 0, 180);
			if (m_leftBoatList.Count != 0) {
				// Mirror of the right-side case. With 1 left boat and a width of 1, the ghost goes
				// to -1.5 - 1.05 = -2.55.
				m_greyBoat.transform.position = new Vector3 (-1.5f - (m_leftBoatList.Count) * (m_boatWidth + .05f), m_leftBoatList [m_leftBoatList.Count - 1].transform.position.y, 0);
			} else {
				m_greyBoat.transform.position = new Vector3 (-1.5f, m_rightBoatList [0].transform.position.y, 0);
			}
			m_greyBoatList.Add (m_greyBoat);
		}
		#endregion

		#region 鼠标移到左边一轮
		// Ghosts for row 1 use m_leftBoatList0 and m_rightBoatList0 and go into m_greyBoatList1.
		if (m_currentLevel != 0 || (m_currentLevel == 0 && m_currentTest > 1)) {
			if (sender.transform.parent == m_boatLeftParent1.transform) {
				m_greyBoat = Instantiate (m_greyBoatPrefab);
				if (m_rightBoatList0.Count != 0) {
					m_greyBoat.transform.position = new Vector3 (1.5f + (m_rightBoatList0.Count) * (m_boatWidth + .05f), m_rightBoatList0 [m_rightBoatList0.Count - 1].transform.position.y, 0);
				} else {
					m_greyBoat.transform.position = new Vector3 (1.5f, m_leftBoatList0 [0].transform.position.y, 0);
				}
				m_greyBoatList1.Add (m_greyBoat);
			}
			#endregion

			#region 鼠标移到右边一轮
			else if (sender.transform.parent == m_boatRightParent1.transform) {
				m_greyBoat = Instantiate (m_greyBoatPrefab);
				m_greyBoat.transform.localEulerAngles = new Vector3 (0, 0, 180);
				if (m_leftBoatList0.Count != 0) {
					m_greyBoat.transform.position = new Vector3 (-1.5f - (m_leftBoatList0.Count) * (m_boatWidth + .05f), m_leftBoatList0 [m_leftBoatList0.Count - 1].transform.position.y, 0);
				} else {
					m_greyBoat.transform.position = new Vector3 (-1.5f, m_rightBoatList0 [0].transform.position.y, 0);
				}
				m_greyBoatList1.Add (m_greyBoat);
			}
		}
		#endregion

		#region 二轮
		// Ghosts for row 2 use prepare list 1 and go into m_greyBoatList2.
		if (m_currentLevel != 0) {
			if (sender.transform.parent == m_boatLeftParent2.transform) {
				m_greyBoat = Instantiate (m_greyBoatPrefab);
				if (m_prepareRightBoatList1.Count != 0) {
					m_greyBoat.transform.position = new Vector3 (1.5f + (m_prepareRightBoatList1.Count) * (m_boatWidth + .05f), m_prepareRightBoatList1 [m_prepareRightBoatList1.Count - 1].transform.position.y, 0);
				} else {
					m_greyBoat.transform.position = new Vector3 (1.5f, m_prepareLeftBoatList1 [0].transform.position.y, 0);
				}
				m_greyBoatList2.Add (m_greyBoat);
			}
			//在该页面鼠标移到右边
			else if (sender.transform.parent == m_boatRightParent2.transform) {
				m_greyBoat = Instantiate (m_greyBoatPrefab);
				m_greyBoat.transform.localEulerAngles = new Vector3 (0, 0, 180);
				if (m_prepareLeftBoatList1.Count != 0) {
					m_greyBoat.transform.position = new Vector3 (-1.5f - (m_prepareLeftBoatList1.Count) * (m_boatWidth + .05f), m_prepareLeftBoatList1 [m_prepareLeftBoatList1.Count - 1].transform.position.y, 0);
				} else {
					m_greyBoat.transform.position = new Vector3 (-1.5f, m_prepareRightBoatList1 [0].transform.position.y, 0);
				}
				m_greyBoatList2.Add (m_greyBoat);
			}
		}
		#endregion

		#region 船只三轮
		// Ghosts for row 3 use prepare list 2 and go into m_greyBoatList3.
		if (m_currentLevel == 1 && m_currentTest > 3 || m_currentLevel == 2) {
			if (sender.transform.parent == m_boatLeftParent3.transform) {
				m_greyBoat = Instantiate (m_greyBoatPrefab);
				if (m_prepareRightBoatList2.Count != 0) {
					m_greyBoat.transform.position = new Vector3 (1.5f + (m_prepareRightBoatList2.Count) * (m_boatWidth + .05f), m_prepareRightBoatList2 [m_prepareRightBoatList2.Count - 1].transform.position.y, 0);
				} else {
					m_greyBoat.transform.position = new Vector3 (1.5f, m_prepareLeftBoatList2 [0].transform.position.y, 0);
				}
				m_greyBoatList3.Add (m_greyBoat);
			}
			//在该页面鼠标移到右边
			else if (sender.transform.parent == m_boatRightParent3.transform) {
				m_greyBoat = Instantiate (m_greyBoatPrefab);
				m_greyBoat.transform.localEulerAngles = new Vector3 (0, 0, 180);
				if (m_prepareLeftBoatList2.Count != 0) {
					m_greyBoat.transform.position = new Vector3 (-1.5f - (m_prepareLeftBoatList2.Count) * (m_boatWidth + .05f), m_prepareLeftBoatList2 [m_prepareLeftBoatList2.Count - 1].transform.position.y, 0);
				} else {
					m_greyBoat.transform.position = new Vector3 (-1.5f, m_prepareRightBoatList2 [0].transform.position.y, 0);
				}
				m_greyBoatList3.Add (m_greyBoat);
			}
		}
		#endregion

		#region 四轮
		// Ghosts for row 4 use prepare list 3 and go into m_greyBoatList4.
		if (m_currentLevel == 2) {
			if (sender.transform.parent == m_boatLeftParent4.transform) {
				m_greyBoat = Instantiate (m_greyBoatPrefab);
				if (m_prepareRightBoatList3.Count != 0) {
					m_greyBoat.transform.position = new Vector3 (1.5f + (m_prepareRightBoatList3.Count) * (m_boatWidth + .05f), m_prepareRightBoatList3 [m_prepareRightBoatList3.Count - 1].transform.position.y, 0);
				} else {
					m_greyBoat.transform.position = new Vector3 (1.5f, m_prepareLeftBoatList3 [0].transform.position.y, 0);
				}
				m_greyBoatList4.Add (m_greyBoat);
			} else if (sender.transform.parent == m_boatRightParent4.transform) {
				m_greyBoat = Instantiate (m_greyBoatPrefab);
				m_greyBoat.transform.localEulerAngles = new Vector3 (0, 0, 180);
				if (m_prepareLeftBoatList3.Count != 0) {
					m_greyBoat.transform.position = new Vector3 (-1.5f - (m_prepareLeftBoatList3.Count) * (m_boatWidth + .05f), m_prepareLeftBoatList3 [m_prepareLeftBoatList3.Count - 1].transform.position.y, 0);
				} else {
					m_greyBoat.transform.position = new Vector3 (-1.5f, m_prepareRightBoatList3 [0].transform.position.y, 0);
				}
				m_greyBoatList4.Add (m_greyBoat);
			}
		}
		#endregion

	}

	/// <summary>
	/// While a move is in progress, m_down keeps the ghosts so that ChangeBoatDirection can remove
	/// them itself.
	/// </summary>
	private void MouseExit(GameObject sender){
		// The highlight is always hidden. Whether the ghosts are destroyed depends on m_down.
		sender.transform.Find ("Enter").gameObject.SetActive (false);
		if (!m_down) {
			// The lists are not cleared here, so they keep references to destroyed ghosts until
			// NewTest clears them.
			for (int a = 0; a < m_greyBoatList.Count; a++) {
				Destroy (m_greyBoatList [a]);
			}
			for (int b = 0; b < m_greyBoatList1.Count; b++) {
				Destroy (m_greyBoatList1 [b]);
			}
			for (int c = 0; c < m_greyBoatList2.Count; c++) {
				Destroy (m_greyBoatList2 [c]);
			}
			for (int d = 0; d < m_greyBoatList3.Count; d++) {
				Destroy (m_greyBoatList3 [d]);
			}
			for (int e = 0; e < m_greyBoatList4.Count; e++) {
				Destroy (m_greyBoatList4 [e]);
			}
		}
	}

	/// <summary>
	/// Tears down the current round and builds it again for the same m_currentTest. It destroys the
	/// boat parents, hides the bridge points, and clears every list before calling BuildSectionUI.
	/// </summary>
	protected override void NewTest() {
		//删除重建
		Destroy (m_boat);
		// Removes the menu background and the last ghost before the rebuild creates new ones.
		Destroy (m_bgForMenu);
		Destroy (m_greyBoat);
		Destroy (m_penguin);
		// Destroying a parent also destroys the boats under it, so every row's boats go with these
		// calls.
		Destroy (m_boatLeftParent);
		Destroy (m_boatLeftParent1);
		Destroy (m_boatRightParent);
		Destroy (m_boatRightParent1);
		Destroy (m_boatLeftParent2);
		Destroy (m_boatRightParent2);
		Destroy (m_boatLeftParent3);
		Destroy (m_boatRightParent3);
		Destroy (m_boatLeftParent4);
		Destroy (m_boatRightParent4);

		// Hides the main row's bridge points. BuildSectionUI turns on only the points it needs for
		// the rebuilt round.
		m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString ()).Find ("Point0").gameObject.SetActive (false);
		m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString ()).Find ("Point1").gameObject.SetActive (false);
		// Hides the points at the slots held in the row 1 to 4 arrays, under the row 1 condition.
		if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
			m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString ()).Find ("Point0").gameObject.SetActive (false);
			m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString ()).Find ("Point1").gameObject.SetActive (false);
			m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString ()).Find ("Point0").gameObject.SetActive (false);
			m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString ()).Find ("Point1").gameObject.SetActive (false);
			m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString ()).Find ("Point0").gameObject.SetActive (false);
			m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString ()).Find ("Point1").gameObject.SetActive (false);
			m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString ()).Find ("Point0").gameObject.SetActive (false);
			m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString ()).Find ("Point1").gameObject.SetActive (false);
		}

		// If the bridge was slid off centre by the error animation, it is moved back by 15 in the
		// opposite direction. The direction comes from the left and right counts, which are still
		// set at this point.
		if (m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").position.x != 0) {
			if (m_leftBoatList.Count > m_rightBoatList.Count) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").position.x + 15, m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").position.y, 0);
			} else {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").position.x - 15, m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").position.y, 0);
			}
		}
			
		// Also destroys the boats through the merged working lists, which after a penguin press
		// hold every row's boats.
		for (int a = 0; a < m_leftBoatList.Count ; a++) {
			Destroy (m_leftBoatList [a]);
		}
		for (int b = 0; b < m_rightBoatList.Count; b++) {
			Destroy (m_rightBoatList [b]);
		}
		for (int c = 0; c < m_greyBoatList.Count; c++) {
			Destroy (m_greyBoatList [c]);
		}
		for (int d = 0; d < m_greyBoatList1.Count; d++) {
			Destroy (m_greyBoatList1 [d]);
		}
		for (int e = 0; e < m_greyBoatList2.Count; e++) {
			Destroy (m_greyBoatList2 [e]);
		}
		for (int f = 0; f < m_greyBoatList3.Count; f++) {
			Destroy (m_greyBoatList3 [f]);
		}
		for (int g = 0; g < m_greyBoatList4.Count; g++) {
			Destroy (m_greyBoatList4 [g]);
		}

		// Every list is emptied before the rebuild, because BuildSectionUI only appends. Without
		// this, the new counts would include the destroyed boats.
		m_leftBoatList1.Clear ();
		m_leftBoatList2.Clear ();
		m_leftBoatList3.Clear ();
		m_rightBoatList1.Clear ();
		m_rightBoatList2.Clear ();
		m_rightBoatList3.Clear ();

		// These lists are read above to choose the bridge shift direction, so they are cleared
		// only after that step.
		m_leftBoatList.Clear ();
		m_rightBoatList.Clear ();
		m_greyBoatList.Clear ();

		m_leftBoatList11.Clear ();
		m_leftBoatList21.Clear ();
		m_leftBoatList12.Clear ();
		m_leftBoatList22.Clear ();
		m_leftBoatList31.Clear ();
		m_rightBoatList11.Clear ();
		m_rightBoatList21.Clear ();
		m_rightBoatList12.Clear ();
		m_rightBoatList22.Clear ();
		m_leftBoatList13.Clear ();
		m_rightBoatList13.Clear ();
		m_leftBoatList23.Clear ();
		m_rightBoatList23.Clear ();
		m_leftBoatList14.Clear ();
		m_rightBoatList14.Clear ();
		m_leftBoatList24.Clear ();
		m_rightBoatList24.Clear ();
		m_rightBoatList31.Clear ();
		m_leftBoatList0.Clear ();
		m_rightBoatList0.Clear ();
		m_greyBoatList1.Clear ();
		m_greyBoatList2.Clear ();
		m_greyBoatList3.Clear ();
		m_greyBoatList4.Clear ();

		// Prepare lists and the surplus queue are cleared as well.
		m_prepareLeftBoatList.Clear ();
		m_prepareRightBoatList.Clear ();
		m_prepareLeftBoatList1.Clear ();
		m_prepareRightBoatList1.Clear ();
		m_prepareLeftBoatList2.Clear ();
		m_prepareRightBoatList2.Clear ();
		m_prepareLeftBoatList3.Clear ();
		m_prepareRightBoatList3.Clear ();
		m_MoreBoatList.Clear ();

		// BuildSectionUI runs before the flags are reset, so a new round cannot be clicked until
		// the reset below.
		BuildSectionUI ();
		// Input opens only after the new round is fully built.
		m_duringAnimation = false;
		m_down = false;
		m_controlRodo = false;
	}

	/// <summary>
	/// Restart requested from the redo button. Because m_currentTestIsCorrect is set to false,
	/// BuildSectionUI creates a new penguin.
	/// </summary>
	private void RedoCurrentTest(){
		// Marks the round as not correct before the rebuild, so the old penguin is destroyed and
		// replaced.
		m_currentTestIsCorrect = false;
		// Runs the full teardown and rebuild for the same m_currentTest.
		NewTest ();
		// After NewTest the lists are empty, so the else branch always runs here. The bridge is
		// then shifted by +15 if it is still off centre.
		if (m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").position.x != 0) {
			if (m_leftBoatList.Count > m_rightBoatList.Count) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").position.x - 15, m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").position.y, 0);
			} else {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").position.x + 15, m_ground.transform.Find (m_bgNum [m_currentTest].ToString ()).Find ("Bridge").position.y, 0);
			}
		}
	}

	/// <summary>
	/// Finish calls this on a wrong answer, and it forwards to the base implementation.
	/// </summary>
	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// CorrectAnimation calls this directly, and ErrorAnimation's penguin tween calls it as its
	/// oncomplete.
	/// </summary>
	private void Finish() {
		// Hides the player object at the end of every round, whatever the result.
		p_player.SetActive(false);
		if (m_currentTestIsCorrect) {
			// Only a correct answer advances the round. After a wrong one, the same index is
			// rebuilt.
			m_currentTest++;
			// Progress fraction for the status bar. After the third correct round, m_currentTest
			// is 3 and the fraction is 3/7, about 0.43.
			float testNum = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(testNum);
		} else {
			// Failure path: base player and status bar updates only, with no change to
			// m_currentTest.
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}

	/// <summary>
	/// After an even total count, checks each row that is shown on its own. If every row is
	/// balanced, the round is correct. If not, the surplus boats on each row are collected into
	/// m_MoreBoatList and their anchor or bridge point is hidden before they are moved.
	/// CorrectAnimation still runs at the end.
	/// </summary>
	private IEnumerator PrepareBoatPull() {
		// Level 0 rounds 0 and 1 have only the main row, so equal totals already mean that row is
		// balanced, and they go straight to CorrectAnimation.
		if ((m_currentLevel == 0 && m_currentTest > 1) || m_currentLevel == 1 || m_currentLevel == 2) {
			// The number of rows compared depends on the level. Level 0 from test 2 compares two
			// rows, level 1 compares four, and level 2 compares five.
			if ((m_currentLevel == 0 && m_currentTest > 1) && m_prepareLeftBoatList.Count == m_prepareRightBoatList.Count && m_leftBoatList0.Count == m_rightBoatList0.Count || (m_currentLevel == 1 && m_prepareLeftBoatList.Count == m_prepareRightBoatList.Count && m_leftBoatList0.Count == m_rightBoatList0.Count && m_prepareLeftBoatList1.Count == m_prepareRightBoatList1.Count && m_prepareLeftBoatList2.Count == m_prepareRightBoatList2.Count) || (m_currentLevel == 2 && m_prepareLeftBoatList.Count == m_prepareRightBoatList.Count && m_leftBoatList0.Count == m_rightBoatList0.Count && m_prepareLeftBoatList1.Count == m_prepareRightBoatList1.Count && m_prepareLeftBoatList2.Count == m_prepareRightBoatList2.Count && m_prepareLeftBoatList3.Count == m_prepareRightBoatList3.Count)) {
				// The coroutine ends here, and CorrectAnimation takes over.
				StartCoroutine (CorrectAnimation ());
			} else {
				// A negative difference means the left side has extra boats. The boats from index
				// rightCount up to leftCount are the surplus, because the boats are stored in
				// their order along the row.
				if (m_prepareRightBoatList.Count - m_prepareLeftBoatList.Count < 0) {
					// Collects the left-heavy surpluses of each row in the order main, 1, 2, 3, 4,
					// so m_MoreBoatList holds them in that order.
					for (int a = m_prepareRightBoatList.Count; a < m_prepareLeftBoatList.Count; a++) {
						m_MoreBoatList.Add (m_prepareLeftBoatList [a]);
					}
					// The same index range as the collection loop, now hiding the tie of each
					// surplus boat before it moves.
					for (int b = m_prepareRightBoatList.Count; b < m_prepareLeftBoatList.Count; b++) {
						// Index 0 is the boat nearest the bridge. It is tied to the bridge point
						// instead of to its own anchor, so the point is hidden rather than an
						// anchor.
						if (b == 0) {
							m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (false);
						} else {
							m_prepareLeftBoatList [b].transform.Find ("Anchor").gameObject.SetActive (false);
						}
					}
				}
				// Row 1 surplus on the left, from index right count up to left count.
				if (m_rightBoatList0.Count - m_leftBoatList0.Count < 0) {
					for (int c = m_rightBoatList0.Count; c < m_leftBoatList0.Count; c++) {
						m_MoreBoatList.Add (m_leftBoatList0 [c]);
					}
					for (int d = m_rightBoatList0.Count; d < m_leftBoatList0.Count; d++) {
						if (d == 0) {
							m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (false);
						} else {
							m_leftBoatList0 [d].transform.Find ("Anchor").gameObject.SetActive (false);
						}
					}
				}
				// Row 2 surplus on the left, from prepare list 1.
				if (m_prepareRightBoatList1.Count - m_prepareLeftBoatList1.Count < 0) {
					for (int e = m_prepareRightBoatList1.Count; e < m_prepareLeftBoatList1.Count; e++) {
						m_MoreBoatList.Add (m_prepareLeftBoatList1 [e]);
					}
					for (int f = m_prepareRightBoatList1.Count; f < m_prepareLeftBoatList1.Count; f++) {
						if (f == 0) {
							m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (false);
						} else {
							m_prepareLeftBoatList1 [f].transform.Find ("Anchor").gameObject.SetActive (false);
						}
					}
				}
				if (m_prepareRightBoatList2.Count - m_prepareLeftBoatList2.Count < 0) {
					for (int g = m_prepareRightBoatList2.Count; g < m_prepareLeftBoatList2.Count; g++) {
						m_MoreBoatList.Add (m_prepareLeftBoatList2 [g]);
					}
					for (int h = m_prepareRightBoatList2.Count; h < m_prepareLeftBoatList2.Count; h++) {
						if (h == 0) {
							m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (false);
						} else {
							m_prepareLeftBoatList2 [h].transform.Find ("Anchor").gameObject.SetActive (false);
						}
					}
				}
				if (m_prepareRightBoatList3.Count - m_prepareLeftBoatList3.Count < 0) {
					for (int l = m_prepareRightBoatList3.Count; l < m_prepareLeftBoatList3.Count; l++) {
						m_MoreBoatList.Add (m_prepareLeftBoatList3 [l]);
					}
					for (int w = m_prepareRightBoatList3.Count; w < m_prepareLeftBoatList3.Count; w++) {
						if (w == 0) {
							m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (false);
						} else {
							m_prepareLeftBoatList3 [w].transform.Find ("Anchor").gameObject.SetActive (false);
						}
					}
				}
				// This moves surplus boats to the left, so it depends on boats added to
				// m_MoreBoatList earlier in the same order. Once the moves are done, that many
				// entries are removed from the front so the next row starts at index 0.
				if (m_prepareRightBoatList.Count - m_prepareLeftBoatList.Count > 0) {
					// One iteration per surplus unit on this row. Each iteration tweens the boat
					// at the same queue index t for 0.5 seconds to the row's Point1 height.
					for (int t = 0; t < m_prepareRightBoatList.Count - m_prepareLeftBoatList.Count; t++) {
						// The target x follows the same spacing used to place boats, plus a 0.1
						// offset. For example, with a boat width of 1, two boats already on the
						// left and t=0, the target is -1.5 - 2*1.05 - 0.1 = -3.7.
						iTween.MoveTo (m_MoreBoatList [t], iTween.Hash ("x", -1.5f - (m_prepareLeftBoatList.Count + t) * (m_boatWidth + .05f) - 0.1f, "y", m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point1").position.y, "time", .5f, "EaseType", iTween.EaseType.easeInOutQuad));
						// Only the last iteration waits, so all of the row's tweens run together
						// and the coroutine pauses once per row.
						if (t == m_prepareRightBoatList.Count - m_prepareLeftBoatList.Count - 1) {
							// The 0.5 s wait matches the move time, so the anchors only appear
							// after the boats have arrived.
							yield return new WaitForSeconds (.5f);
							for (int y = 0; y < m_prepareRightBoatList.Count - m_prepareLeftBoatList.Count; y++) {
								// With no left boats, the first arriving boat is the one nearest
								// the bridge, so the bridge point is shown instead of an anchor.
								if (m_prepareLeftBoatList.Count == 0 && y == 0) {
									m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
								} else {
									m_MoreBoatList [y].transform.Find ("Anchor").gameObject.SetActive (true);
								}

							}
							// Short pauses around the queue trimming keep each row's steps in
							// separate frames.
							yield return new WaitForSeconds (.025f);
							for (int y = 0; y < m_prepareRightBoatList.Count - m_prepareLeftBoatList.Count; y++) {
								// Always removes index 0, so after this row's count of removals
								// the next row's boats are at the front of the queue.
								m_MoreBoatList.Remove (m_MoreBoatList [0]);
							}
							yield return new WaitForSeconds (.025f);
						}

					}
				}
				// Same pattern for row 1, using row 1's counts and slot m_randomBoatPos1.
				if (m_rightBoatList0.Count - m_leftBoatList0.Count > 0) {
					for (int t = 0; t < m_rightBoatList0.Count - m_leftBoatList0.Count; t++) {
						iTween.MoveTo (m_MoreBoatList [t], iTween.Hash ("x", -1.5f - (m_leftBoatList0.Count + t) * (m_boatWidth + .05f) - 0.1f, "y", m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point1").position.y, "time", .5f, "EaseType", iTween.EaseType.easeInOutQuad));
						if (t == m_rightBoatList0.Count - m_leftBoatList0.Count - 1) {
							yield return new WaitForSeconds (.5f);
							for (int y = 0; y < m_rightBoatList0.Count - m_leftBoatList0.Count; y++) {
								if (m_leftBoatList0.Count == 0 && y == 0) {
									m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
								} else {
									m_MoreBoatList [y].transform.Find ("Anchor").gameObject.SetActive (true);
								}

							}
							yield return new WaitForSeconds (.025f);
							for (int y = 0; y < m_rightBoatList0.Count - m_leftBoatList0.Count; y++) {
								m_MoreBoatList.Remove (m_MoreBoatList [0]);
							}
							yield return new WaitForSeconds (.025f);
						}

					}
				}
				// Same pattern for row 2, using prepare list 1 and slot m_randomBoatPos2.
				if (m_prepareRightBoatList1.Count - m_prepareLeftBoatList1.Count > 0) {
					for (int t = 0; t < m_prepareRightBoatList1.Count - m_prepareLeftBoatList1.Count; t++) {
						iTween.MoveTo (m_MoreBoatList [t], iTween.Hash ("x", -1.5f - (m_prepareLeftBoatList1.Count + t) * (m_boatWidth + .05f) - 0.1f, "y", m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point1").position.y, "time", .5f, "EaseType", iTween.EaseType.easeInOutQuad));
						if (t == m_prepareRightBoatList1.Count - m_prepareLeftBoatList1.Count - 1) {
							yield return new WaitForSeconds (.5f);
							for (int y = 0; y < m_prepareRightBoatList1.Count - m_prepareLeftBoatList1.Count; y++) {
								if (m_prepareLeftBoatList1.Count == 0 && y == 0) {
									m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
								} else {
									m_MoreBoatList [y].transform.Find ("Anchor").gameObject.SetActive (true);
								}

							}
							yield return new WaitForSeconds (.025f);
							for (int y = 0; y < m_prepareRightBoatList1.Count - m_prepareLeftBoatList1.Count; y++) {
								m_MoreBoatList.Remove (m_MoreBoatList [0]);
							}
							yield return new WaitForSeconds (.025f);
						}
					}
				}
				// Same pattern for row 3, using prepare list 2 and slot m_randomBoatPos3.
				if (m_prepareRightBoatList2.Count - m_prepareLeftBoatList2.Count > 0) {
					for (int t = 0; t < m_prepareRightBoatList2.Count - m_prepareLeftBoatList2.Count; t++) {
						iTween.MoveTo (m_MoreBoatList [t], iTween.Hash ("x", -1.5f - (m_prepareLeftBoatList2.Count + t) * (m_boatWidth + .05f) - 0.1f, "y", m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point1").position.y, "time", .5f, "EaseType", iTween.EaseType.easeInOutQuad));
						if (t == m_prepareRightBoatList2.Count - m_prepareLeftBoatList2.Count - 1) {
							yield return new WaitForSeconds (.5f);
							for (int y = 0; y < m_prepareRightBoatList2.Count - m_prepareLeftBoatList2.Count; y++) {
								if (m_prepareLeftBoatList2.Count == 0 && y == 0) {
									m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
								} else {
									m_MoreBoatList [y].transform.Find ("Anchor").gameObject.SetActive (true);
								}

							}
							yield return new WaitForSeconds (.025f);
							for (int y = 0; y < m_prepareRightBoatList2.Count - m_prepareLeftBoatList2.Count; y++) {
								m_MoreBoatList.Remove (m_MoreBoatList [0]);
							}
							yield return new WaitForSeconds (.025f);
						}
					}
				}
				// Same pattern for row 4, using prepare list 3 and slot m_randomBoatPos4.
				if (m_prepareRightBoatList3.Count - m_prepareLeftBoatList3.Count > 0) {
					for (int t = 0; t < m_prepareRightBoatList3.Count - m_prepareLeftBoatList3.Count; t++) {
						iTween.MoveTo (m_MoreBoatList [t], iTween.Hash ("x", -1.5f - (m_prepareLeftBoatList3.Count + t) * (m_boatWidth + .05f) - 0.1f, "y", m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point1").position.y, "time", .5f, "EaseType", iTween.EaseType.easeInOutQuad));
						if (t == m_prepareRightBoatList3.Count - m_prepareLeftBoatList3.Count - 1) {
							yield return new WaitForSeconds (.5f);
							for (int y = 0; y < m_prepareRightBoatList3.Count - m_prepareLeftBoatList3.Count; y++) {
								if (m_prepareLeftBoatList3.Count == 0 && y == 0) {
									m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
								} else {
									m_MoreBoatList [y].transform.Find ("Anchor").gameObject.SetActive (true);
								}

							}
							yield return new WaitForSeconds (.025f);
							for (int y = 0; y < m_prepareRightBoatList3.Count - m_prepareLeftBoatList3.Count; y++) {
								m_MoreBoatList.Remove (m_MoreBoatList [0]);
							}
							yield return new WaitForSeconds (.025f);
						}
					}
				}

				StartCoroutine (CorrectAnimation ());
			}
		} else if (m_currentLevel == 0 && m_currentTest < 2) {
			// Level 0, rounds 0 and 1: a single row whose totals were already found equal.
			StartCoroutine (CorrectAnimation ());
		}
	}

	/// <summary>
	/// This runs as the iTween oncomplete after the ground has slid down. m_currentTest has already
	/// been increased by Finish, so index m_currentTest-1 refers to the round that has just been
	/// played.
	/// </summary>
	private void MoveToUp(){
		#region 主要是向上移动
		// Uses the same OpenBirdge width source as CorrectAnimation, so the undo below matches the
		// shift that was applied.
		float bridgeWidth = m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find ("OpenBirdge").GetComponent<Renderer> ().bounds.size.x;
		// Swaps the world positions of the two ground variants "0" and "1". Together with m_bgNum
		// alternating 0 and 1, this lets the next round use the other variant.
		m_groundPos = m_ground.transform.Find ("0").position;
		m_ground.transform.Find ("0").position = m_ground.transform.Find ("1").position;
		m_ground.transform.Find ("1").position = m_groundPos;
		// Resetting the ground to the origin cancels its 16-unit slide down. On screen, only the
		// swapped child positions change.
		m_ground.transform.position = Vector3.zero;
		// Shows the penguin's Button child and hides the nested Button inside it.
		m_penguin.transform.Find ("Button").gameObject.SetActive (true);
		m_penguin.transform.Find ("Button").Find ("Button").gameObject.SetActive (false);
		// Hides the finished round's main-row bridge points and restores Line over BeeLine,
		// undoing the switch made when the penguin was pressed.
		m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point0").gameObject.SetActive (false);
		m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
		m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (true);
		m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (false);
		m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (true);
		m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (false);

		m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
		m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
		// Brings back the closed bridge sprite and hides the open one, undoing CorrectAnimation's
		// swap.
		m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").GetComponent<SpriteRenderer> ().enabled = true;
		m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find ("OpenBirdge").gameObject.SetActive (false);
		// Undoes the half-bridge-width shift that CorrectAnimation applied to the bridge points,
		// so the same points can be used again two rounds later. The exact float comparison with
		// 0.02 and -0.02 decides whether the undo is applied.
		if (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point0").position.x != .02f) {
			// With a bridge width of 2, CorrectAnimation moved Point0 by +(1 - 0.07) = +0.93, and
			// this moves it back by -0.93.
			m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point0").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point0").position.x - 0.5f * bridgeWidth + 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point0").position.y, 0);
		}
		// Point1 was moved by -0.93 in that example, so it moves back by +0.93.
		if (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point1").position.x != -.02f) {
			m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point1").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point1").position.x + 0.5f * bridgeWidth - 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest - 1].ToString()).Find ("Point1").position.y, 0);
		}
		// This condition is evaluated with the already incremented m_currentTest, while the
		// indices inside use m_currentTest - 1.
		if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
			m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point0").gameObject.SetActive (false);
			m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
			m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (true);
			m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (false);
			m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (true);
			m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (false);
			m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
			m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
			if (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point0").position.x != .02f) {
				m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point0").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point0").position.x - 0.5f * bridgeWidth + 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point0").position.y, 0);
			}
			if (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point1").position.x != -.02f) {
				m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point1").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point1").position.x + 0.5f * bridgeWidth - 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest - 1].ToString()).Find ("Point1").position.y, 0);
			}

			// Same reset for row 2's slot at levels 1 and 2.
			if (m_currentLevel == 1 || m_currentLevel == 2) {
				m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point0").gameObject.SetActive (false);
				m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
				m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (true);
				m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (false);
				m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (true);
				m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (false);
				m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
				m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
				if (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point0").position.x != .02f) {
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point0").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point0").position.x - 0.5f * bridgeWidth + 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point0").position.y, 0);
				}
				if (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point1").position.x != -.02f) {
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point1").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point1").position.x + 0.5f * bridgeWidth - 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest - 1].ToString()).Find ("Point1").position.y, 0);
				}

				// Same reset for row 3's slot. The test condition also uses the incremented
				// m_currentTest.
				if (m_currentLevel == 1 && m_currentTest > 3 || m_currentLevel == 2) {
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point0").gameObject.SetActive (false);
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (true);
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (false);
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (true);
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (false);
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
					if (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point0").position.x != .02f) {
						m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point0").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point0").position.x - 0.5f * bridgeWidth + 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point0").position.y, 0);
					}
					if (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point1").position.x != -.02f) {
						m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point1").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point1").position.x + 0.5f * bridgeWidth - 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest - 1].ToString()).Find ("Point1").position.y, 0);
					}
				}


				// Same reset for row 4's slot at level 2.
				if (m_currentLevel == 2) {
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point0").gameObject.SetActive (false);
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point0").Find ("Line").gameObject.SetActive (true);
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point0").Find ("BeeLine").gameObject.SetActive (false);
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point1").Find ("Line").gameObject.SetActive (true);
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point1").Find ("BeeLine").gameObject.SetActive (false);
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
					m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point1").gameObject.SetActive (false);
					if (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point0").position.x != .02f) {
						m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point0").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point0").position.x - 0.5f * bridgeWidth + 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point0").position.y, 0);
					}
					if (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point1").position.x != -.02f) {
						m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point1").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point1").position.x + 0.5f * bridgeWidth - 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest - 1].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest - 1].ToString()).Find ("Point1").position.y, 0);
					}
				}
			}
		}
		#endregion

		#region 销毁最后2对船只
		// m_leftBoatList3 and m_rightBoatList3 hold the boats of the finished round, which
		// CorrectAnimation kept. Destroying the parents of the first and last entries removes
		// those boat groups. Line 1730 indexes the right list using the left list's count, so it
		// relies on both counts being equal, which is true after a correct answer.
		Destroy (m_leftBoatList3 [0].transform.parent.gameObject);
		Destroy (m_rightBoatList3 [0].transform.parent.gameObject);
		Destroy (m_leftBoatList3 [m_leftBoatList3.Count - 1].transform.parent.gameObject);
		Destroy (m_rightBoatList3 [m_leftBoatList3.Count - 1].transform.parent.gameObject);

		// Emptied so the next CorrectAnimation starts collecting from zero.
		m_leftBoatList3.Clear ();
		m_rightBoatList3.Clear ();
		#endregion

		// Input reopens here. CorrectAnimation has already built the next round.
		m_duringAnimation = false;
		m_controlRodo = false;
	}
			
	/// <summary>
	/// This runs as the iTween oncomplete once a moved boat arrives. It faces the boat toward its
	/// new side, sets the bridge point or the boat's anchor, clears the shadows, and removes the
	/// ghost boats that were kept while it moved.
	/// </summary>
	private void ChangeBoatDirection(GameObject sender){
		// Clearing this first reopens the redo and menu buttons as soon as a move finishes.
		m_controlRodo = false;
		// x and y count the hovered boats, but they are not read after being counted.
		int x = 0, y = 0;
		#region 船只左半段从灰色半透明转换
		// Faces the boat by its new parent: 180 degrees on the left and 0 on the right, as in
		// BuildSectionUI.
		if (sender.transform.parent == m_boatLeftParent.transform) {
			sender.transform.localEulerAngles = new Vector3 (0, 0, 180);
		}
		#endregion

		#region 船只右半段从灰色半透明转换
		else if (sender.transform.parent == m_boatRightParent.transform) {
			sender.transform.localEulerAngles = new Vector3 (0, 0, 0);
		}
		#endregion

		// The same orientation fix for rows 1 to 4, each under its own build condition.
		if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
			#region 船只左半段从灰色半透明转换
			if (sender.transform.parent == m_boatLeftParent1.transform) {
				sender.transform.localEulerAngles = new Vector3 (0, 0, 180);
			}
			#endregion

			#region 船只右半段从灰色半透明转换
			else if (sender.transform.parent == m_boatRightParent1.transform) {
				sender.transform.localEulerAngles = new Vector3 (0, 0, 0);
			}
			#endregion
			#region 船只左半段从灰色半透明转换
			if (m_currentLevel != 0) {
				if (sender.transform.parent == m_boatLeftParent2.transform) {
					sender.transform.localEulerAngles = new Vector3 (0, 0, 180);
				}
				#endregion

				#region 船只右半段从灰色半透明转换
				else if (sender.transform.parent == m_boatRightParent2.transform) {
					sender.transform.localEulerAngles = new Vector3 (0, 0, 0);
				}
				#endregion
			}
			#region 船只左半段从灰色半透明转换
			if (m_currentLevel == 1 && m_currentTest > 3 || m_currentLevel == 2) {
				if (sender.transform.parent == m_boatLeftParent3.transform) {
					sender.transform.localEulerAngles = new Vector3 (0, 0, 180);
				}
				#endregion

				#region 船只右半段从灰色半透明转换
				else if (sender.transform.parent == m_boatRightParent3.transform) {
					sender.transform.localEulerAngles = new Vector3 (0, 0, 0);
				}
			}
			#endregion
			#region 船只左半段从灰色半透明转换
			if (m_currentLevel == 2 && sender.transform.parent == m_boatLeftParent4.transform) {
				sender.transform.localEulerAngles = new Vector3 (0, 0, 180);
			}
			#endregion

			#region 船只右半段从灰色半透明转换
			else if (m_currentLevel == 2 && sender.transform.parent == m_boatRightParent4.transform) {
				sender.transform.localEulerAngles = new Vector3 (0, 0, 0);
			}
			#endregion
		}


		#region 对船只加相应的tag
		// A count of 1 means this boat is the only one on that side, so it connects to the bridge
		// point instead of using its own anchor.
		if (m_leftBoatList.Count == 1) {
			m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
		} else {
			// Several branches below may turn the sender's anchor on again. The loops further down
			// then turn it off if the sender is at index 0 on its side.
			sender.transform.Find ("Anchor").gameObject.SetActive (true);
		}
		// These checks run whatever row the sender is in. Any row whose left count is exactly 1
		// gets its bridge point shown, and otherwise the sender's anchor is shown.
		if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
			if (m_leftBoatList0.Count == 1) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
			} else {
				sender.transform.Find ("Anchor").gameObject.SetActive (true);
			}
			if (m_prepareLeftBoatList1.Count == 1) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
			} else {
				sender.transform.Find ("Anchor").gameObject.SetActive (true);
			}
			if (m_prepareLeftBoatList2.Count == 1) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
			} else {
				sender.transform.Find ("Anchor").gameObject.SetActive (true);
			}
			if (m_prepareLeftBoatList3.Count == 1) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point1").gameObject.SetActive (true);
			} else {
				sender.transform.Find ("Anchor").gameObject.SetActive (true);
			}
		}
		// The right-side checks work like the left ones, using Point0 for the bridge tie.
		if (m_rightBoatList.Count == 1) {
			m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (true);
		} else {
			sender.transform.Find ("Anchor").gameObject.SetActive (true);
		}
		if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
			if (m_rightBoatList0.Count == 1) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (true);

			} else {
				sender.transform.Find ("Anchor").gameObject.SetActive (true);
			}
			if (m_prepareRightBoatList1.Count == 1) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (true);
			} else {
				sender.transform.Find ("Anchor").gameObject.SetActive (true);
			}
			if (m_prepareRightBoatList2.Count == 1) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (true);
			} else {
				sender.transform.Find ("Anchor").gameObject.SetActive (true);
			}
			if (m_prepareRightBoatList3.Count == 1) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point0").gameObject.SetActive (true);
			} else {
				sender.transform.Find ("Anchor").gameObject.SetActive (true);
			}
		}
		#endregion

		#region 隐藏船只阴影部分
		// Hides both shadows on every main-row left boat and keeps index 0's anchor off. That boat
		// uses the bridge point instead.
		for (int c = 0; c < m_leftBoatList.Count; c++) {
			m_leftBoatList [c].transform.Find ("LeftShadow").gameObject.SetActive (false);
			m_leftBoatList [c].transform.Find ("RightShadow").gameObject.SetActive (false);
			// The front boat, at index 0, never shows an anchor because the bridge point takes its
			// place.
			m_leftBoatList [0].transform.Find ("Anchor").gameObject.SetActive (false);
			if (m_leftBoatList [c].transform.Find ("Enter").gameObject.activeSelf) {
				x = x + 1;
			}
		}
		// The same shadow and anchor reset for rows 1 to 4 on the left.
		if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
			for (int c = 0; c < m_leftBoatList0.Count; c++) {
				m_leftBoatList0 [c].transform.Find ("LeftShadow").gameObject.SetActive (false);
				m_leftBoatList0 [c].transform.Find ("RightShadow").gameObject.SetActive (false);
				m_leftBoatList0 [0].transform.Find ("Anchor").gameObject.SetActive (false);
				if (m_leftBoatList0 [c].transform.Find ("Enter").gameObject.activeSelf) {
					y = y + 1;
				}
			}
			for (int c = 0; c < m_prepareLeftBoatList1.Count; c++) {
				m_prepareLeftBoatList1 [c].transform.Find ("LeftShadow").gameObject.SetActive (false);
				m_prepareLeftBoatList1 [c].transform.Find ("RightShadow").gameObject.SetActive (false);
				m_prepareLeftBoatList1 [0].transform.Find ("Anchor").gameObject.SetActive (false);
			}

			for (int c = 0; c < m_prepareLeftBoatList2.Count; c++) {
				m_prepareLeftBoatList2 [c].transform.Find ("LeftShadow").gameObject.SetActive (false);
				m_prepareLeftBoatList2 [c].transform.Find ("RightShadow").gameObject.SetActive (false);
				m_prepareLeftBoatList2 [0].transform.Find ("Anchor").gameObject.SetActive (false);
			}
			for (int c = 0; c < m_prepareLeftBoatList3.Count; c++) {
				m_prepareLeftBoatList3 [c].transform.Find ("LeftShadow").gameObject.SetActive (false);
				m_prepareLeftBoatList3 [c].transform.Find ("RightShadow").gameObject.SetActive (false);
				m_prepareLeftBoatList3 [0].transform.Find ("Anchor").gameObject.SetActive (false);

			}
		}
		// The same reset for the main row's right boats.
		for (int d = 0; d < m_rightBoatList.Count; d++) {
			m_rightBoatList [d].transform.Find ("LeftShadow").gameObject.SetActive (false);
			m_rightBoatList [d].transform.Find ("RightShadow").gameObject.SetActive (false);
			m_rightBoatList [0].transform.Find ("Anchor").gameObject.SetActive (false);
			if (m_rightBoatList [d].transform.Find ("Enter").gameObject.activeSelf) {
				x = x + 1;
			}
		}
		if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
			for (int d = 0; d < m_rightBoatList0.Count; d++) {
				m_rightBoatList0 [d].transform.Find ("LeftShadow").gameObject.SetActive (false);
				m_rightBoatList0 [d].transform.Find ("RightShadow").gameObject.SetActive (false);
				m_rightBoatList0 [0].transform.Find ("Anchor").gameObject.SetActive (false);
				if (m_rightBoatList0 [d].transform.Find ("Enter").gameObject.activeSelf) {
					y = y + 1;
				}
			}
			for (int d = 0; d < m_prepareRightBoatList1.Count; d++) {
				m_prepareRightBoatList1 [d].transform.Find ("LeftShadow").gameObject.SetActive (false);
				m_prepareRightBoatList1 [d].transform.Find ("RightShadow").gameObject.SetActive (false);
				m_prepareRightBoatList1 [0].transform.Find ("Anchor").gameObject.SetActive (false);
			}

			for (int d = 0; d < m_prepareRightBoatList2.Count; d++) {
				m_prepareRightBoatList2 [d].transform.Find ("LeftShadow").gameObject.SetActive (false);
				m_prepareRightBoatList2 [d].transform.Find ("RightShadow").gameObject.SetActive (false);
				m_prepareRightBoatList2 [0].transform.Find ("Anchor").gameObject.SetActive (false);
			}
			for (int d = 0; d < m_prepareRightBoatList3.Count; d++) {
				m_prepareRightBoatList3 [d].transform.Find ("LeftShadow").gameObject.SetActive (false);
				m_prepareRightBoatList3 [d].transform.Find ("RightShadow").gameObject.SetActive (false);
				m_prepareRightBoatList3 [0].transform.Find ("Anchor").gameObject.SetActive (false);
			}
		}

		#endregion

		#region 销毁灰色船只
		// Destroys every ghost boat except the last one. The last one is removed below, after
		// m_down is cleared.
		for (int e = 0; e < m_greyBoatList.Count - 1; e++) {
			Destroy (m_greyBoatList [e]);
		}
		if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
			for (int e = 0; e < m_greyBoatList1.Count - 1; e++) {
				Destroy (m_greyBoatList1 [e]);
			}
			for (int e = 0; e < m_greyBoatList2.Count - 1; e++) {
				Destroy (m_greyBoatList2 [e]);
			}
			for (int e = 0; e < m_greyBoatList3.Count - 1; e++) {
				Destroy (m_greyBoatList3 [e]);
			}
			for (int e = 0; e < m_greyBoatList4.Count - 1; e++) {
				Destroy (m_greyBoatList4 [e]);
			}
		}
		#endregion

		#region 调整层级
		// Restores the normal draw order after the boost to 10 in MouseDown.
		sender.GetComponent<SpriteRenderer>().sortingOrder = 5;
		#endregion

		// Clearing m_down allows clicks on boats again. While it is set, MouseActions ignores both
		// down and up events on boats.
		m_down = false;
		// Destroys the first ghost of each list, once m_down is false.
		if (m_greyBoatList.Count > 0) {
			Destroy (m_greyBoatList [0]);
		}
		// The same first-ghost removal for rows 1 to 4.
		if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
			if (m_greyBoatList1.Count > 0) {
				Destroy (m_greyBoatList1 [0]);
			}
			if (m_greyBoatList2.Count > 0) {
				Destroy (m_greyBoatList2 [0]);
			}
			if (m_greyBoatList3.Count > 0) {
				Destroy (m_greyBoatList3 [0]);
			}
			if (m_greyBoatList4.Count > 0) {
				Destroy (m_greyBoatList4 [0]);
			}
		}

	}

	/// <summary>
	/// Plays the correct-answer animation. The boats jostle by 0.05 and then the bridge opens. Each
	/// boat and bridge point is shifted outward by half the open bridge's width minus 0.07.
	/// </summary>
	private IEnumerator CorrectAnimation(){
		// Set before anything else, so Finish counts a success and BuildSectionUI keeps the same
		// penguin for the next round.
		m_currentTestIsCorrect = true;

		// The open bridge's width, read once and reused for every boat and bridge point shifted
		// below.
		float m_birdgeWidth = m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find ("OpenBirdge").GetComponent<Renderer> ().bounds.size.x;
		// The jostle shifts +0.05 and then -0.05 half a second apart, so the net change is zero. A
		// boat at -1.6 goes to -1.55 and back to -1.6.
		yield return new WaitForSeconds(.5f);
		// After the penguin press, m_leftBoatList holds every row's left boats, so all rows jostle
		// together.
		for (int a = 0; a < m_leftBoatList.Count; a++) {
			m_leftBoatList [a].transform.position = new Vector3 (m_leftBoatList [a].transform.position.x + .05f, m_leftBoatList [a].transform.position.y, 0);
			// Keeps the boats of this round in m_leftBoatList3 and m_rightBoatList3, so MoveToUp
			// can still destroy them after the lists below are cleared.
			m_leftBoatList3.Add (m_leftBoatList [a]);
		}
		for (int b = 0; b < m_rightBoatList.Count; b++) {
			m_rightBoatList [b].transform.position = new Vector3 (m_rightBoatList [b].transform.position.x - .05f, m_rightBoatList [b].transform.position.y, 0);
			m_rightBoatList3.Add (m_rightBoatList [b]);
		}

		// Reverses the first jostle step.
		yield return new WaitForSeconds(.5f);
		for (int c = 0; c < m_leftBoatList.Count; c++) {
			m_leftBoatList [c].transform.position = new Vector3 (m_leftBoatList [c].transform.position.x - .05f, m_leftBoatList [c].transform.position.y, 0);
		}
		for (int d = 0; d < m_rightBoatList.Count; d++) {
			m_rightBoatList [d].transform.position = new Vector3 (m_rightBoatList [d].transform.position.x + .05f, m_rightBoatList [d].transform.position.y, 0);
		}

		// A short pause, then the bridge opens.
		yield return new WaitForSeconds (.4f);
		// The closed bridge's sprite renderer is turned off and the OpenBirdge child is shown.
		// MoveToUp reverses both.
		m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").GetComponent<SpriteRenderer> ().enabled = false;
		m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find ("OpenBirdge").gameObject.SetActive (true);
		// Left boats move outward by half the open width minus 0.07. With a width of 2, each moves
		// -0.93.
		for (int e = 0; e < m_leftBoatList.Count; e++) {
			m_leftBoatList [e].transform.position = new Vector3 (m_leftBoatList [e].transform.position.x - m_birdgeWidth * 0.5f + 0.07f, m_leftBoatList [e].transform.position.y, 0);
		}
		// Right boats move outward by the same amount in the positive direction.
		for (int f = 0; f < m_rightBoatList.Count; f++) {
			m_rightBoatList [f].transform.position = new Vector3 (m_rightBoatList [f].transform.position.x + m_birdgeWidth * 0.5f - 0.07f, m_rightBoatList [f].transform.position.y, 0);
		}
		// The bridge points move with the boats, so the ties stay attached. MoveToUp reverses
		// this.
		m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point0").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point0").position.x + 0.5f * m_birdgeWidth - 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point0").position.y, 0);
		m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point1").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point1").position.x - 0.5f * m_birdgeWidth + 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos [m_currentTest].ToString()).Find ("Point1").position.y, 0);
		// The same point shift for the slots of rows 1 to 4, under each row's build condition.
		if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
			m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point0").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point0").position.x + 0.5f * m_birdgeWidth - 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point0").position.y, 0);
			m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point1").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point1").position.x - 0.5f * m_birdgeWidth + 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos1 [m_currentTest].ToString()).Find ("Point1").position.y, 0);

			if (m_currentLevel == 1 || m_currentLevel == 2) {
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point0").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point0").position.x + 0.5f * m_birdgeWidth - 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point0").position.y, 0);
				m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point1").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point1").position.x - 0.5f * m_birdgeWidth + 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos2 [m_currentTest].ToString()).Find ("Point1").position.y, 0);

				if (m_currentLevel == 1 && m_currentTest > 3 || m_currentLevel == 2) {
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point0").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point0").position.x + 0.5f * m_birdgeWidth - 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point0").position.y, 0);
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point1").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point1").position.x - 0.5f * m_birdgeWidth + 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos3 [m_currentTest].ToString()).Find ("Point1").position.y, 0);
				}


				if (m_currentLevel == 2) {
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point0").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point0").position.x + 0.5f * m_birdgeWidth - 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point0").position.y, 0);
					m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point1").position = new Vector3 (m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point1").position.x - 0.5f * m_birdgeWidth + 0.07f, m_ground.transform.Find (m_bgNum [m_currentTest].ToString()).Find ("Bridge").Find (m_randomBoatPos4 [m_currentTest].ToString()).Find ("Point1").position.y, 0);
				}
			}
		}
		// Gives the opened bridge half a second before the penguin rises.
		yield return new WaitForSeconds(.5f);
		// The last test uses a higher lift of 12 instead of 10. On the last test the penguin is
		// not brought back down afterwards.
		if (m_currentTest < 6) {
			iTween.MoveTo (m_penguin, iTween.Hash ("y", m_penguin.transform.position.y + 10, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
		} else {
			iTween.MoveTo (m_penguin, iTween.Hash ("y", m_penguin.transform.position.y + 12, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
		}
		// Finish increases m_currentTest, so from here on the code refers to the next round. The
		// value 7 below equals m_maxTest.
		Finish ();
		// The check uses the incremented m_currentTest. If more rounds remain, the next one is
		// built and scrolled in, and otherwise the final sequence runs.
		if (m_currentTest < 7) {
			// Blocks all input until MoveToUp or NewTest clears this.
			m_duringAnimation = true;

			#region 动画结束后清空数组
			// The working lists are emptied so BuildSectionUI can refill them. The finished boats
			// remain reachable only through m_leftBoatList3 and m_rightBoatList3.
			m_prepareLeftBoatList.Clear ();
			m_prepareRightBoatList.Clear ();
			m_prepareLeftBoatList1.Clear ();
			m_prepareRightBoatList1.Clear ();
			m_prepareLeftBoatList2.Clear ();
			m_prepareRightBoatList2.Clear ();
			m_prepareLeftBoatList3.Clear ();
			m_prepareRightBoatList3.Clear ();
			m_leftBoatList.Clear ();
			m_rightBoatList.Clear ();
			m_leftBoatList1.Clear ();
			m_rightBoatList1.Clear ();
			m_leftBoatList2.Clear ();
			m_rightBoatList2.Clear ();
			m_leftBoatList0.Clear ();
			m_rightBoatList0.Clear ();
			m_leftBoatList11.Clear ();
			m_rightBoatList11.Clear ();
			m_leftBoatList21.Clear ();
			m_rightBoatList21.Clear ();
			m_leftBoatList12.Clear ();
			m_rightBoatList12.Clear ();
			m_leftBoatList22.Clear ();
			m_rightBoatList22.Clear ();
			m_leftBoatList13.Clear ();
			m_rightBoatList13.Clear ();
			m_leftBoatList23.Clear ();
			m_rightBoatList23.Clear ();
			m_leftBoatList14.Clear ();
			m_rightBoatList14.Clear ();
			m_leftBoatList24.Clear ();
			m_rightBoatList24.Clear ();
			m_MoreBoatList.Clear ();

			#region 删除重建
			// BuildSectionUI creates a new BgForMenu, so the old one is removed first.
			Destroy (m_bgForMenu);
			// Builds the next round while the old one is still on screen. m_penguin is kept,
			// because m_currentTestIsCorrect is true and BuildSectionUI therefore does not create
			// a new one.
			BuildSectionUI ();
			// 2.1 seconds is slightly longer than the 2-second penguin lift, so the lift has
			// finished before the penguin comes back down.
			yield return new WaitForSeconds(2.1f);
			#endregion
			// Brings the penguin back down by the 10 it rose.
			iTween.MoveTo (m_penguin, iTween.Hash ("y", m_penguin.transform.position.y - 10, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
			// Slides the ground down by 16 over 2 s. MoveToUp runs when this finishes.
			iTween.MoveTo (m_ground, iTween.Hash ("y", m_ground.transform.position.y - 16, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "MoveToUp", "oncompletetarget", this.gameObject));

			// The lists now hold the new round's boats. They slide down with the ground by the
			// same 16 over the same 2 seconds, so their position relative to the ground does not
			// change.
			for (int a = 0; a < m_leftBoatList.Count; a++) {
				iTween.MoveTo (m_leftBoatList [a], iTween.Hash ("y", m_leftBoatList [a].transform.position.y - 16, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
			}
			for (int b = 0; b < m_rightBoatList.Count; b++) {
				iTween.MoveTo (m_rightBoatList [b], iTween.Hash ("y", m_rightBoatList [b].transform.position.y - 16, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
			}
			// Row 1 to 4 boats of the new round slide down by the same 16.
			if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 0 && m_currentTest > 1)) {
				for (int c = 0; c < m_leftBoatList0.Count; c++) {
					iTween.MoveTo (m_leftBoatList0 [c], iTween.Hash ("y", m_leftBoatList0 [c].transform.position.y - 16, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
				}
				for (int d = 0; d < m_rightBoatList0.Count; d++) {
					iTween.MoveTo (m_rightBoatList0 [d], iTween.Hash ("y", m_rightBoatList0 [d].transform.position.y - 16, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
				}
				for (int e = 0; e < m_prepareLeftBoatList1.Count; e++) {
					iTween.MoveTo (m_prepareLeftBoatList1 [e], iTween.Hash ("y", m_prepareLeftBoatList1 [e].transform.position.y - 16, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
				}
				for (int f = 0; f < m_prepareRightBoatList1.Count; f++) {
					iTween.MoveTo (m_prepareRightBoatList1 [f], iTween.Hash ("y", m_prepareRightBoatList1 [f].transform.position.y - 16, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
				}

				for (int g = 0; g < m_prepareLeftBoatList2.Count; g++) {
					iTween.MoveTo (m_prepareLeftBoatList2 [g], iTween.Hash ("y", m_prepareLeftBoatList2 [g].transform.position.y - 16, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
				}
				for (int h = 0; h < m_prepareRightBoatList2.Count; h++) {
					iTween.MoveTo (m_prepareRightBoatList2 [h], iTween.Hash ("y", m_prepareRightBoatList2 [h].transform.position.y - 16, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
				}
				for (int l = 0; l < m_prepareLeftBoatList3.Count; l++) {
					iTween.MoveTo (m_prepareLeftBoatList3 [l], iTween.Hash ("y", m_prepareLeftBoatList3 [l].transform.position.y - 16, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
				}
				for (int w = 0; w < m_prepareRightBoatList3.Count; w++) {
					iTween.MoveTo (m_prepareRightBoatList3 [w], iTween.Hash ("y", m_prepareRightBoatList3 [w].transform.position.y - 16, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
				}
			}
			// The finished round's boats slide down too, and MoveToUp destroys them afterward.
			for (int t = 0; t < m_leftBoatList3.Count; t++) {
				iTween.MoveTo (m_leftBoatList3 [t], iTween.Hash ("y", m_leftBoatList3 [t].transform.position.y - 16, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
			}
			for (int u = 0; u < m_rightBoatList3.Count; u++) {
				iTween.MoveTo (m_rightBoatList3 [u], iTween.Hash ("y", m_rightBoatList3 [u].transform.position.y - 16, "time", 2f, "EaseType", iTween.EaseType.easeInOutQuad));
			}
			#endregion
		} else {
			// Final round. The penguin gets a 2D collider and a rigidbody with gravity scale 0, so
			// gravity does not pull it.
			m_penguin.AddComponent<BoxCollider2D> ();
			m_penguin.AddComponent<Rigidbody2D> ().gravityScale = 0;
			// Turns the right beacon 90 degrees and places it at a fixed world point, (0, 6.5).
			p_beaconRight.transform.localEulerAngles = new Vector3 (0, 0, 90);
			p_beaconRight.transform.position = new Vector3 (0, 6.5f, 0);
		}
	}

	/// <summary>
	/// Starts as the oncomplete of the bridge slide when the counts are unbalanced. It lifts the
	/// penguin, and Finish is called when that lift completes. It then flips the penguin and lets
	/// it drop.
	/// </summary>
	private IEnumerator ErrorAnimation(){

		// Set at the start, so the Finish call from the tween below takes the failure path.
		m_currentTestIsCorrect = false;
		// The penguin lifts 1.5 over 0.5 seconds, and iTween calls Finish by name on this object
		// when the lift ends.
		iTween.MoveTo (m_penguin, iTween.Hash ("y", m_penguin.transform.position.y + 1.5f, "time", .5f, "EaseType", iTween.EaseType.easeInOutQuad, "oncomplete", "Finish", "oncompletetarget", this.gameObject));
		// Waits 0.6 seconds, just past the 0.5-second lift, so the flip happens after Finish has
		// run.
		yield return new WaitForSeconds(.6f);
		// Hides the middle beacon for the failure display.
		p_beaconMiddle.SetActive (false);
		// Turns the penguin upside down.
		m_penguin.transform.localEulerAngles = new Vector3 (0, 0, 180);
		// These component additions are not undone here. The penguin is destroyed and created
		// again through NewTest.
		m_penguin.AddComponent<BoxCollider2D> ();
		m_penguin.AddComponent<Rigidbody2D> ().gravityScale = 0;
		// Moves the left beacon to a fixed position that is not relative to any object.
		p_beaconLeft.transform.localEulerAngles = new Vector3 (0, 0, 90);
		p_beaconLeft.transform.position = new Vector3 (0, -8f, 0);
		// Drops the penguin 5 over 1 second. Combined with the 1.5 lift, it ends 3.5 below where
		// it started.
		iTween.MoveTo (m_penguin, iTween.Hash ("y", m_penguin.transform.position.y - 5f, "time", 1f, "EaseType", iTween.EaseType.easeInOutQuad));

	}


}
