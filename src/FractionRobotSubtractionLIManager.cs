using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Overrides the SectionManager steps LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest, and keeps all per-test scene state in the fields below.
/// </summary>
public class FractionRobotSubtractionLIManager : SectionManager {

	////////////////////////////////////////////////////////////////////////////////
	// Private variables 
	////////////////////////////////////////////////////////////////////////////////

	//Scene loading
	private MeshFilter m_meshFilter;
	/// <summary>
	/// Reused while building: first for each answer circle container, then for each invisible hover
	/// collider object.
	/// </summary>
	private GameObject m_circle;
	/// <summary>
	/// The red circle container being built. After the loop it holds the last one, whose sprite
	/// texture also supplies the faded backdrop slices of the yellow circles.
	/// </summary>
	private GameObject m_redCircle;
	/// <summary>
	/// The yellow circle container being built. After the loop it is the last yellow circle, which
	/// ZeroAnimation hides.
	/// </summary>
	private GameObject m_yellowCircle;
	/// <summary>
	/// A new CircleMesh is created for every slice or border piece before its mesh is generated.
	/// </summary>
	private CircleMesh m_circleMesh;
	/// <summary>
	/// Holds the slice or border piece instantiated most recently. Each creation overwrites it once
	/// the previous one has been stored in a list or parented.
	/// </summary>
	private GameObject m_drawCircle;
	/// <summary>
	/// Border line instances. Each division gets a Line0 and a Line1, parented to its circle or
	/// slice.
	/// </summary>
	private GameObject m_line;
	/// <summary>
	/// The minus sign between the two fractions. MoveNumAnimation lifts it by 1.5 and lowers it
	/// again, and the answer coroutines slide it to x = 2 and fade it out.
	/// </summary>
	private GameObject m_subSign;
	/// <summary>
	/// Hidden as soon as an answer is committed.
	/// </summary>
	private GameObject m_equalSign;
	/// <summary>
	/// Answer label. Its Up text shows the hovered slice count and Down shows m_SepNum, and the
	/// Zero child replaces the fraction while the zero button is hovered.
	/// </summary>
	private GameObject m_Num;
	/// <summary>
	/// The zero answer button. Its Bg child is shown only while the button is hovered or tapped.
	/// </summary>
	private GameObject m_button;
	/// <summary>
	/// Created when a slice answer is animated. The moved red slices and the legs are parented to
	/// it, and Update bounces it once m_controlUpdate is set.
	/// </summary>
	private GameObject m_parent;
	/// <summary>
	/// Parents of the red and yellow circles. Both stay inactive until MoveNumAnimation reveals
	/// them.
	/// </summary>
	private GameObject m_redParent;
	/// <summary>
	/// Placed at (2, 1.4), the x that the minus sign slides to before it fades.
	/// </summary>
	private GameObject m_yellowParent;
	private GameObject m_circleParent;
	/// <summary>
	/// Leg instance, one per answer circle in use, each with a RightLeg child that can be hidden.
	/// </summary>
	private GameObject m_leg;
	private GameObject m_subBorder;
	/// <summary>
	/// Border line added to a border piece in the answer coroutines.
	/// </summary>
	private GameObject m_subLine;
	/// <summary>
	/// Labels for the red fraction (left, x = -4) and the yellow fraction (right, x = 4). Each is
	/// an instance of m_NumPrefab.
	/// </summary>
	private GameObject m_numLeft;
	private GameObject m_numRight;

	/// <summary>
	/// On tablets, the slice or zero button the player tapped last. A confirm press commits only
	/// while its target still matches this field, and committing sets it back to null.
	/// </summary>
	private GameObject m_clickObj;

	/// <summary>
	/// Loaded once in LoadAssetBundle and placed on the scene object named Background.
	/// </summary>
	private Sprite m_BGPrefab;
	/// <summary>
	/// Circle prefab. Its instances act as containers with their SpriteRenderer turned off, and its
	/// sprite texture and renderer bounds drive slice textures and circle spacing.
	/// </summary>
	private GameObject m_circlePrefab;
	/// <summary>
	/// For the red and yellow circle prefabs only the sprite texture is read, to colour the
	/// generated slice meshes.
	/// </summary>
	private GameObject m_redCirclePrefab;
	private GameObject m_yellowCirclePrefab;
	/// <summary>
	/// Instantiated for every slice. Its MeshFilter receives a CircleMesh sector, and its
	/// MeshRenderer material is given a texture, shader and colour.
	/// </summary>
	private GameObject m_drawCirclePrefab;
	private GameObject m_linePrefab;
	private GameObject m_subSignPrefab;
	private GameObject m_equalSignPrefab;
	/// <summary>
	/// Fraction label prefab with Up, Line, Down and Zero text children. LoadFont changes their
	/// fonts on the prefab itself, so every later instance inherits them.
	/// </summary>
	private GameObject m_NumPrefab;
	private GameObject m_buttonPrefab;
	/// <summary>
	/// Leg prefab. MoveWaterMelon looks up its RightLeg child by name.
	/// </summary>
	private GameObject m_legPrefab;
	/// <summary>
	/// Only its sprite texture is used, on the border pieces the answer coroutines build over the
	/// yellow slices.
	/// </summary>
	private GameObject m_subBorderPrefab;
	private GameObject m_subLinePrefab;

	//Test Logic
	private int m_currentTest;
	/// <summary>
	/// Set by the answer coroutines and read by Finish; RedoCurrentTest clears it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True from a committed answer until NewTest. While it is set, MouseActions returns before
	/// handling any event.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Level 0 to 4, read from GameController. It selects both the generation rules and the way the
	/// labels are written.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// How many answer circles beyond the first are open through hovering. NewTest resets it to 0.
	/// </summary>
	private int m_index;
	/// <summary>
	/// Set when a slice in an earlier answer circle is hovered while a later circle is open. The
	/// next event from that slice then closes the later circles.
	/// </summary>
	private bool m_nextCirle;
	/// <summary>
	/// Coloured red slices in build order: first circle, then second, then third. The answer
	/// coroutines treat the end of the list as the part taken away.
	/// </summary>
	private List<GameObject> m_redList = new List<GameObject>();
	/// <summary>
	/// Coloured yellow slices. Their count is the number of red slices removed.
	/// </summary>
	private List<GameObject> m_yellowList = new List<GameObject>();
	/// <summary>
	/// Every slice of all three answer circles, m_SepNum per circle, so the slice at index i stands
	/// for an answer of i + 1.
	/// </summary>
	private List<GameObject> m_whiteList = new List<GameObject>();
	/// <summary>
	/// The three answer circle containers, indexed by circle.
	/// </summary>
	private List<GameObject> m_circleList = new List<GameObject>();
	/// <summary>
	/// Faded backdrop slices of the red circles, m_SepNum per circle, so index c * m_SepNum is the
	/// first slice of circle c.
	/// </summary>
	private List<GameObject> m_redCircleList = new List<GameObject>();
	private List<GameObject> m_allList = new List<GameObject>();
	/// <summary>
	/// Border pieces built by ZeroAnimation or MoveWaterMelon, one per yellow slice.
	/// </summary>
	private List<GameObject> m_subList = new List<GameObject>();
	/// <summary>
	/// Faded backdrop slices of the yellow circles, laid out like m_redCircleList.
	/// </summary>
	private List<GameObject> m_yellowCircleList = new List<GameObject>();
	/// <summary>
	/// Yellow circle containers, hidden together in MoveWaterMelon.
	/// </summary>
	private List<GameObject> m_yellowCircleList0 = new List<GameObject>();
	/// <summary>
	/// Hover colliders over answer circles 1 and 2. They are destroyed when an answer is committed.
	/// </summary>
	private List<GameObject> m_colliderList = new List<GameObject>();
	/// <summary>
	/// Helper line start objects. Entry i pairs with m_lineEndPos[i], and drawBundleLines reads
	/// both lists while m_isDrawLine is set.
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject>();
	private List<GameObject> m_lineEndPos = new List<GameObject>();
	/// <summary>
	/// Per-test arrays of length m_maxTest, filled by InitGameVariables: parts per circle, red
	/// slice count and yellow slice count.
	/// </summary>
	private int[] m_randomSepNum;
	private int[] m_randomRedNum;
	private int[] m_randomYellowNum;
	/// <summary>
	/// Used at level 4 only. Its parity picks which of the two labels is shown scaled up.
	/// </summary>
	private int[] m_swapNum;
	/// <summary>
	/// Turns on the bounce in Update. It is set once the correct pie has its Rigidbody2D and
	/// cleared in NewTest.
	/// </summary>
	private bool m_controlUpdate;
	/// <summary>
	/// Number of red circles per test (up to three); the yellow count in the next field goes up to
	/// two.
	/// </summary>
	private int[] m_circleNum;
	private int[] m_yellowCircleNum;
	/// <summary>
	/// Used at levels 2 to 4 only: a value from 0 to 9 whose remainders pick the parts, the circle
	/// layout or the reduced form.
	/// </summary>
	private int[] m_randomNum;
	/// <summary>
	/// Parts per circle for the test on screen. BuildSectionUI writes it, and MouseActions and
	/// every animation read it.
	/// </summary>
	private int m_SepNum;
	/// <summary>
	/// Red and yellow slices drawn on the first circle, capped at m_SepNum. The rest spill into
	/// later circles.
	/// </summary>
	private int m_tempRed;
	private int m_tempYellow;
	/// <summary>
	/// Denominators shown on the left and right labels. They also set how many border lines each
	/// circle gets and how many helper lines start from the denominator.
	/// </summary>
	private int m_tempRedLine;
	private int m_tempYellowLine;
	/// <summary>
	/// Numerators shown on the labels. MoveNumAnimation draws one helper line per unit.
	/// </summary>
	private int m_upRedNum;
	private int m_upYellowNum;
	/// <summary>
	/// Tests per round. It is also the divisor of the progress fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// While true, Update redraws the helper lines each frame; when false, Update removes the
	/// VectorCanvas.
	/// </summary>
	private bool m_isDrawLine;
	/// <summary>
	/// Set on commit and cleared in NewTest. While it is set, redo and the return, info and gold
	/// buttons do nothing.
	/// </summary>
	private bool m_controlRedo;
	/// <summary>
	/// Tablet only: the index of the last tapped slice, so that its highlight over slices 0 to
	/// m_mousePos can be cleared on the next hover.
	/// </summary>
	private int m_mousePos;
	/// <summary>
	/// Vectrosity lines drawn in the latest drawBundleLines call. They are destroyed at the start
	/// of the next call.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer reused for each helper line.
	/// </summary>
	private Vector2[] linePoints = new Vector2[2]{Vector2.zero,Vector2.zero};
	private List<VectorLine> ListLines1 = new List<VectorLine>();
	private Vector2[] linePoints1 = new Vector2[2]{Vector2.zero,Vector2.zero};
	/// <summary>
	/// Latch for the bounce in Update. It is true from a landing until the parent rises above y = 0
	/// again.
	/// </summary>
	bool isTrue;

	private VectorLine line;
	private VectorLine line1;


	////////////////////////////////////////////////////////////////////////////////
	// Unity default functions
	////////////////////////////////////////////////////////////////////////////////
	void Start()
	{
		// Order matters here. LoadFont edits m_NumPrefab, which LoadAssetBundle sets, and
		// BuildSectionUI reads the test arrays that InitGameVariables fills as well as
		// m_currentTest, which is set to 0 just before it.
		BuildCommonUI(); 
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update()
	{
		// Nothing bounces or draws while the scene is blocked.
		if (!p_blocked) {
			if (m_controlUpdate) {
				// The parent bounces each time it falls to or below y = 0. isTrue makes sure only
				// one push is applied per landing, and it is reset once the parent rises above
				// zero again.
				if (m_parent.transform.position.y > 0) {
					isTrue = false;
				}
				if (m_parent.transform.position.y <= 0 && !isTrue) {
					isTrue = true;
					// Each landing resets the horizontal speed to 3 and adds an upward force of
					// 200, so the pie hops forward.
					m_parent.GetComponent<Rigidbody2D> ().velocity = new Vector2 (3, 0);
					m_parent.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, 200));
				}
			}
			// Helper lines are redrawn every frame while they are shown, so they follow the
			// tweened start points. Once they are off, the VectorCanvas is destroyed to remove the
			// lines that were left.
			if (m_isDrawLine) {
				drawBundleLines (m_lineStartPos, m_lineEndPos);
			} else {
				if (GameObject.Find ("VectorCanvas")) {
					Destroy (GameObject.Find ("VectorCanvas"));
				}
			}
		}
	}


	////////////////////////////////////////////////////////////////////////////////
	// Scene Loading
	////////////////////////////////////////////////////////////////////////////////

	protected override void LoadAssetBundle ()
	{
		// Prefabs are loaded by name once per scene. Instantiate and the texture lookups below use
		// these fields directly.
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("BG_section1");
		m_drawCirclePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_DrawCircle");
		m_circlePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_Circle");
		m_redCirclePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_RedCircle");
		m_yellowCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_YellowCircle");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_Line");
		m_subSignPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_SubSign");
		m_equalSignPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_EqualSign");
		m_NumPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_Num");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_Button");
		m_legPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_Leg");
		m_subBorderPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_SubBorder");
		m_subLinePrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_SubLine");
	}


	protected void LoadFont()
	{
		// The font's material is also put on each MeshRenderer, because a TextMesh draws with its
		// renderer's material.
		var defaultFont = ResourceManager.Instance.defaultChineseFont;
		var tempNumUp = m_NumPrefab.transform.Find ("Up");
		tempNumUp.GetComponent<TextMesh> ().font = defaultFont;
		tempNumUp.GetComponent<MeshRenderer> ().material = defaultFont.material;
		var tempNumLine = m_NumPrefab.transform.Find ("Line");
		tempNumLine.GetComponent<TextMesh> ().font = defaultFont;
		tempNumLine.GetComponent<MeshRenderer> ().material = defaultFont.material;
		var tempNumDown = m_NumPrefab.transform.Find ("Down");
		tempNumDown.GetComponent<TextMesh> ().font = defaultFont;
		tempNumDown.GetComponent<MeshRenderer> ().material = defaultFont.material;
		var tempZero = m_NumPrefab.transform.Find ("Zero");
		tempZero.GetComponent<TextMesh> ().font = defaultFont;
		tempZero.GetComponent<MeshRenderer> ().material = defaultFont.material;
	}

	////////////////////////////////////////////////////////////////////////////////
	// Test logic
	////////////////////////////////////////////////////////////////////////////////

	protected override void InitGameVariables()
	{
		// Every test in the round is generated here, before any UI is built. Each level draws
		// parts per circle (m_randomSepNum), a red count and a yellow count, and the circle counts
		// for each colour.
		m_currentLevel = GameController.Instance.currentLevel;
		// All arrays are sized m_maxTest and indexed by test number.
		m_randomSepNum = new int[m_maxTest];
		m_randomRedNum = new int[m_maxTest];
		m_randomYellowNum = new int[m_maxTest];
		m_randomNum = new int[m_maxTest];
		m_circleNum = new int[m_maxTest];
		m_yellowCircleNum = new int[m_maxTest];
		m_swapNum = new int[m_maxTest];
		// A rejected test decrements i at the end of the loop body, so the same index is generated
		// again until it passes.
		for (int i=0;i<m_maxTest;i++) {
			// Levels 0 and 1 always use one red and one yellow circle.
			if (m_currentLevel == 0) {
				m_circleNum [i] = 1;
				m_yellowCircleNum [i] = 1;
				// Random.Range with ints excludes the upper bound, so the parts here are 2 or 3.
				m_randomSepNum [i] = Random.Range (2, 4);
				// With two parts, red is always 2 and yellow is always 1, so the subtraction is
				// never negative. The retry loop would need red > yellow, and with two parts that
				// holds only for this one pair.
				if (m_randomSepNum[i] == 2) {
					m_randomRedNum [i] = 2;
					m_randomYellowNum [i] = 1;
				} else {
					// Example with three parts: red and yellow each fall in 1 to 3, and a draw
					// such as red 3 and yellow 1 ends the loop.
					m_randomRedNum [i] = Random.Range (1, m_randomSepNum [i] + 1);
					m_randomYellowNum [i] = Random.Range (1, m_randomSepNum [i] + 1);
					// The counts are redrawn until red is strictly greater than yellow, so the
					// difference is at least one slice.
					while (m_randomRedNum [i] <= m_randomYellowNum [i]) {
						m_randomRedNum [i] = Random.Range (1, m_randomSepNum [i] + 1);
						m_randomYellowNum [i] = Random.Range (1, m_randomSepNum [i] + 1);
					}
				}

			} else if (m_currentLevel == 1) {
				m_circleNum [i] = 1;
				m_yellowCircleNum [i] = 1;
				// m_temp runs from 0 to 9, so the remainders 0, 1 and 2 occur 4, 3 and 3 times.
				// Halves therefore come up with a chance of 4 in 10, and thirds and sixths with 3
				// in 10 each.
				int m_temp = Random.Range (0, 10);
				if (m_temp % 3 == 0) {
					m_randomSepNum [i] = 2;
				} else if (m_temp % 3 == 1) {
					m_randomSepNum [i] = 3;
				} else  if (m_temp % 3 == 2) {
					m_randomSepNum [i] = 6;
				}
				if (m_randomSepNum[i] == 2) {
					m_randomRedNum [i] = 2;
					m_randomYellowNum [i] = 1;
				} else {
					m_randomRedNum [i] = Random.Range (1, m_randomSepNum [i] + 1);
					m_randomYellowNum [i] = Random.Range (1, m_randomSepNum [i] + 1);
					while (m_randomRedNum [i] <= m_randomYellowNum [i]) {
						m_randomRedNum [i] = Random.Range (1, m_randomSepNum [i] + 1);
						m_randomYellowNum [i] = Random.Range (1, m_randomSepNum [i] + 1);
					}
				}

			} else if (m_currentLevel == 2) {
				// The parity of m_randomNum later picks one or two yellow circles when red needs
				// three circles.
				m_randomNum [i] = Random.Range (0, 10);
				int m_temp = Random.Range (0, 10);
				if (m_temp % 3 == 0) {
					m_randomSepNum [i] = 2;
					// Red takes 3 to 6 halves. Red up to 4 fits in two circles; 5 or 6 needs three
					// circles.
					m_randomRedNum [i] = Random.Range (3, 7);
					if (m_randomRedNum [i] > 2 && m_randomRedNum [i] < 5) {
						m_circleNum [i] = 2;
						m_yellowCircleNum [i] = 1;
						// With two red circles, yellow stays within one circle: 1 or 2 halves
						// here.
						m_randomYellowNum [i] = Random.Range (1, 3);
					} else if (m_randomRedNum [i] > 4) {
						m_circleNum [i] = 3;
						if (m_randomNum [i] % 2 == 0) {
							m_yellowCircleNum [i] = 1;
							m_randomYellowNum [i] = Random.Range (1, 3);
						} else {
							m_yellowCircleNum [i] = 2;
							// With two yellow circles, yellow takes 3 or 4 halves, so the second
							// yellow circle holds 1 or 2 of them.
							m_randomYellowNum [i] = Random.Range (3, 5);
						}
					}
				} else if (m_temp % 3 == 1) {
					m_randomSepNum [i] = 3;
					// Red takes 4 to 9 thirds. Red up to 6 fits in two circles; 7 to 9 needs three
					// circles.
					m_randomRedNum [i] = Random.Range (4, 10);
					if (m_randomRedNum [i] > 3 && m_randomRedNum [i] < 7) {
						m_circleNum [i] = 2;
						m_yellowCircleNum [i] = 1;
						m_randomYellowNum [i] = Random.Range (1, 4);
					} else if (m_randomRedNum [i] > 6) {
						m_circleNum [i] = 3;
						if (m_randomNum [i] % 2 == 0) {
							m_yellowCircleNum [i] = 1;
							m_randomYellowNum [i] = Random.Range (1, 4);
						} else {
							m_yellowCircleNum [i] = 2;
							m_randomYellowNum [i] = Random.Range (4, 7);
						}
					}
				} else {
					m_randomSepNum [i] = 6;
					// Red takes 7 to 18 sixths. Red up to 12 fits in two circles; 13 to 18 needs
					// three circles.
					m_randomRedNum [i] = Random.Range (7, 19);
					if (m_randomRedNum [i] > 6 && m_randomRedNum [i] < 13) {
						m_circleNum [i] = 2;
						m_yellowCircleNum [i] = 1;
						m_randomYellowNum [i] = Random.Range (1, 7);
					} else if (m_randomRedNum [i] > 12) {
						m_circleNum [i] = 3;
						if (m_randomNum [i] % 2 == 0) {
							m_yellowCircleNum [i] = 1;
							m_randomYellowNum [i] = Random.Range (1, 7);
						} else {
							m_yellowCircleNum [i] = 2;
							m_randomYellowNum [i] = Random.Range (7, 13);
						}
					}
				}
			} else if (m_currentLevel == 3) {
				m_circleNum [i] = 1;
				m_yellowCircleNum [i] = 1;
				m_randomNum [i] = Random.Range (0, 10);
				m_randomSepNum [i] = 6;
				// Level 3 always uses sixths on the circles. m_randomNum % 4 chooses which
				// fraction is shown in reduced form: for 0 and 1, red or yellow is even so it
				// shows as thirds; for 2 and 3, it is 3 so it shows as halves.
				if (m_randomNum [i] % 4 == 0) {
					// Random.Range(1, 3) gives 1 or 2, so red is 2 or 4 sixths here while yellow
					// is anything from 1 to 5.
					m_randomRedNum [i] = Random.Range (1, 3) * 2;
					m_randomYellowNum [i] = Random.Range (1, m_randomSepNum [i]);
				} else if (m_randomNum [i] % 4 == 1) {
					m_randomRedNum [i] = Random.Range (1, m_randomSepNum [i]);
					m_randomYellowNum [i] = Random.Range (1, 3) * 2;
				} else if (m_randomNum [i] % 4 == 2) {
					// Random.Range(1, 2) can only return 1, so red is always 3 in this case, and
					// yellow is likewise always 3 in the last case.
					m_randomRedNum [i] = Random.Range (1, 2) * 3;
					m_randomYellowNum [i] = Random.Range (1, m_randomSepNum [i]);
				} else {
					m_randomRedNum [i] = Random.Range (1, m_randomSepNum [i]);
					m_randomYellowNum [i] = Random.Range (1, 2) * 3;
				}
				// This redraws until red is at least yellow, so the result can be zero here but is
				// never negative.
				while (m_randomRedNum [i] - m_randomYellowNum [i] < 0) {
					if (m_randomNum [i] % 4 == 0) {
						m_randomRedNum [i] = Random.Range (1, 3) * 2;
						m_randomYellowNum [i] = Random.Range (1, m_randomSepNum [i]);
					} else if (m_randomNum [i] % 4 == 1) {
						m_randomRedNum [i] = Random.Range (1, m_randomSepNum [i]);
						m_randomYellowNum [i] = Random.Range (1, 3) * 2;
					} else if (m_randomNum [i] % 4 == 2) {
						m_randomRedNum [i] = Random.Range (1, 2) * 3;
						m_randomYellowNum [i] = Random.Range (1, m_randomSepNum [i]);
					} else {
						m_randomRedNum [i] = Random.Range (1, m_randomSepNum [i]);
						m_randomYellowNum [i] = Random.Range (1, 2) * 3;
					}
				}
			} else if (m_currentLevel == 4) {
				// Level 4 maps m_randomNum % 3 differently from level 2: 0 gives thirds, 1 gives
				// halves and 2 gives sixths. The parity of the same value picks the yellow circle
				// count.
				m_randomNum [i] = Random.Range (0, 10);
				m_swapNum [i] = Random.Range (0, 10);
				if (m_randomNum [i] % 3 == 0) {
					m_randomSepNum [i] = 3;
					m_randomRedNum [i] = Random.Range (4, 10);
					if (m_randomRedNum [i] > 3 && m_randomRedNum [i] < 7) {
						m_circleNum [i] = 2;
						m_yellowCircleNum [i] = 1;
						m_randomYellowNum [i] = Random.Range (1, 4);
					} else if (m_randomRedNum [i] > 6) {
						m_circleNum [i] = 3;
						if (m_randomNum [i] % 2 == 0) {
							m_yellowCircleNum [i] = 1;
							m_randomYellowNum [i] = Random.Range (1, 4);
						} else {
							m_yellowCircleNum [i] = 2;
							m_randomYellowNum [i] = Random.Range (4, 7);
						}
					}
				} else if (m_randomNum [i] % 3 == 1) {
					m_randomSepNum [i] = 2;
					m_randomRedNum [i] = Random.Range (3, 7);
					if (m_randomRedNum [i] > 2 && m_randomRedNum [i] < 5) {
						m_circleNum [i] = 2;
						m_yellowCircleNum [i] = 1;
						m_randomYellowNum [i] = Random.Range (1, 3);
					} else if (m_randomRedNum [i] > 4) {
						m_circleNum [i] = 3;
						if (m_randomNum [i] % 2 == 0) {
							m_yellowCircleNum [i] = 1;
							m_randomYellowNum [i] = Random.Range (1, 3);
						} else {
							m_yellowCircleNum [i] = 2;
							m_randomYellowNum [i] = Random.Range (3, 5);
						}
					}
				} else {
					m_randomSepNum [i] = 6;
					m_randomRedNum [i] = Random.Range (7, 19);
					// With sixths, an even m_randomNum makes yellow a multiple of 2 and an odd one
					// makes it a multiple of 3, so the right fraction reduces to thirds or halves.
					// The nested % 2 test inside repeats the outer one, so its odd branch is never
					// taken here.
					if (m_randomNum [i] % 2 == 0) {
						if (m_randomRedNum [i] > 6 && m_randomRedNum [i] < 13) {
							m_circleNum [i] = 2;
							m_yellowCircleNum [i] = 1;
							// Yellow here is 2, 4 or 6 sixths, all multiples of 2.
							m_randomYellowNum [i] = Random.Range (1, 4)*2;
						} else if (m_randomRedNum [i] > 12) {
							m_circleNum [i] = 3;
							if (m_randomNum [i] % 2 == 0) {
								m_yellowCircleNum [i] = 1;
								m_randomYellowNum [i] = Random.Range (1, 4)*2;
							} else {
								m_yellowCircleNum [i] = 2;
								m_randomYellowNum [i] = Random.Range (4, 7)*2;
							}
						}
					} else {
						if (m_randomRedNum [i] > 6 && m_randomRedNum [i] < 13) {
							m_circleNum [i] = 2;
							m_yellowCircleNum [i] = 1;
							// Yellow here is 3 or 6 sixths, both multiples of 3.
							m_randomYellowNum [i] = Random.Range (1, 3)*3;
						} else if (m_randomRedNum [i] > 12) {
							m_circleNum [i] = 3;
							if (m_randomNum [i] % 2 == 0) {
								m_yellowCircleNum [i] = 1;
								m_randomYellowNum [i] = Random.Range (1, 3)*3;
							} else {
								m_yellowCircleNum [i] = 2;
								m_randomYellowNum [i] = Random.Range (3, 5) * 3;
							}
						}
					}
				}
			}
			// A generated test is redone (i-- repeats this index) when it equals the previous test
			// exactly, when (red + yellow) / parts exceeds 3, or when no red circle count was set.
			// Because && binds tighter than ||, the size and zero-circle checks also apply to the
			// first test, where i is 0. Example: parts 2, red 6, yellow 4 gives 10 / 2 = 5 > 3, so
			// it is redrawn.
			if (i!=0 && (m_randomSepNum[i]==m_randomSepNum[i-1] && m_randomRedNum[i]==m_randomRedNum[i-1] && m_randomYellowNum[i]==m_randomYellowNum[i-1]) || ((m_randomRedNum[i] + m_randomYellowNum[i]) * 1.0f / m_randomSepNum[i]>3 ||m_circleNum[i] == 0)) {
				i--;
			}
		}
	}

	protected override void BuildSectionUI()
	{
		// Each test starts with the tablet confirm button hidden. It appears only after a slice or
		// the zero button is tapped.
		ChangeiOSConfirmButton (false);
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer>().sprite= m_BGPrefab;
		// The player figure is moved to y = -3.3, on the answer row.
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.3f, 0);
		m_subSign = Instantiate (m_subSignPrefab);
		m_subSign.name = "AddSign";
		m_subSign.transform.position = new Vector3(0f,1.4f,0);
		m_equalSign = Instantiate (m_equalSignPrefab);
		m_equalSign.name = "EqualSign";
		m_equalSign.transform.position = new Vector3(-3f,-3,0);
		m_redParent = new GameObject ("RedParent");
		// One red container is built per red circle of this test. Each iteration also recomputes
		// the label numbers, which come out the same every time.
		for (int i = 0; i < m_circleNum[m_currentTest]; i++) {
			m_redCircle = Instantiate (m_circlePrefab);
			m_redCircle.name = "RedCircle";
			m_redCircle.GetComponent<SpriteRenderer> ().enabled = false;
			// Below level 3, the label shows the plain counts. m_tempRed limits the red slices
			// drawn on the first circle to one full circle.
			if (m_currentLevel < 3) {
				m_SepNum = m_randomSepNum [m_currentTest];
				m_tempRedLine = m_SepNum;
				if (m_randomRedNum [m_currentTest] >= m_randomSepNum [m_currentTest]) {
					m_tempRed = m_SepNum;
				} else {
					m_tempRed = m_randomRedNum [m_currentTest];
				}
				// The numerator is the full red count, not the capped one. For example, halves
				// with red 5 draw 2 slices on the first circle yet show the label 5/2.
				m_upRedNum = m_randomRedNum [m_currentTest];
			} else if (m_currentLevel == 3) {
				m_SepNum = m_randomSepNum [m_currentTest];
				if (m_randomRedNum [m_currentTest] >= m_randomSepNum [m_currentTest]) {
					m_tempRed = m_SepNum;
				} else {
					m_tempRed = m_randomRedNum [m_currentTest];
				}
				// The label denominator (m_tempRedLine) and numerator are divided by 2 or 3 to
				// show the reduced fraction. Example: sixths with red 4 and case 0 show 2/3.
				if (m_randomNum [m_currentTest] % 4 == 0) {
					m_tempRedLine = m_SepNum / 2;
					m_upRedNum = m_tempRed / 2; 
				} else if (m_randomNum [m_currentTest] % 4 == 1) {
					m_tempRedLine = m_SepNum;
					m_upRedNum = m_tempRed; 
				} else if (m_randomNum [m_currentTest] % 4 == 2) {
					// Example: red 3 sixths in case 2 gives m_tempRedLine 2 and a numerator of 1,
					// shown as 1/2.
					m_tempRedLine = m_SepNum / 3;
					m_upRedNum = m_tempRed / 3; 
				} else {
					m_tempRedLine = m_SepNum;
					m_upRedNum = m_tempRed;
				}
			} else if (m_currentLevel == 4) {
				if (m_randomNum [m_currentTest] % 3 == 0) {
					m_SepNum = m_randomSepNum [m_currentTest];
					if (m_randomRedNum [m_currentTest] >= m_randomSepNum [m_currentTest]) {
						m_tempRed = m_SepNum; 
					} else {
						m_tempRed = m_randomRedNum [m_currentTest]; 
					}
					// Level 4 scales the label up instead. Example: thirds with an even swap value
					// show red 2 as 4/6, so the two labels need the same common denominator.
					if (m_swapNum [m_currentTest] % 2 == 0) {
						m_tempRedLine = m_SepNum * 2;
						m_upRedNum = m_randomRedNum [m_currentTest] * 2; 
					} else {
						m_tempRedLine = m_SepNum;
						m_upRedNum = m_randomRedNum [m_currentTest];
					}
				} else if (m_randomNum [m_currentTest] % 3 == 1) {
					m_SepNum = m_randomSepNum [m_currentTest];
					if (m_randomRedNum [m_currentTest] >= m_randomSepNum [m_currentTest]) {
						m_tempRed = m_SepNum; 
					} else {
						m_tempRed = m_randomRedNum [m_currentTest]; 
					}
					if (m_swapNum [m_currentTest] % 2 == 0) {
						m_tempRedLine = m_SepNum * 3;
						m_upRedNum = m_randomRedNum [m_currentTest] * 3; 
					} else {
						m_tempRedLine = m_SepNum;
						m_upRedNum = m_randomRedNum [m_currentTest];
					}
				} else {
					m_SepNum = m_randomSepNum [m_currentTest];
					if (m_randomRedNum [m_currentTest] >= m_randomSepNum [m_currentTest]) {
						m_tempRed = m_SepNum;
					} else {
						m_tempRed = m_randomRedNum [m_currentTest];
					}
					// With sixths at level 4, the red label keeps sixths and only the yellow label
					// is reduced.
					m_tempRedLine = m_SepNum;
					m_upRedNum = m_randomRedNum [m_currentTest]; 
				}
			}
			// Backdrop slices cover the whole circle at half alpha (127) and sorting order 3,
			// under the coloured slices at order 4.
			for (int j = 0; j < m_SepNum; j++) {
				m_circleMesh = new CircleMesh ();
				m_drawCircle = Instantiate (m_drawCirclePrefab);
				// Names follow one rule: the last CreateMesh angle equals name - 90 - 360 / parts,
				// for every slice and border piece built in this class. Example: thirds with j = 1
				// give the name -120 and the angle -330. Turning a piece by the difference of two
				// names therefore lays its sector over the other one.
				m_drawCircle.name = (-(360 / m_SepNum) * j).ToString ();
				// The texture comes from the container's own sprite, which is the circle prefab's
				// sprite.
				m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_redCircle.GetComponent<SpriteRenderer> ().sprite.texture;
				m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
				m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
				m_drawCircle.GetComponent<Renderer> ().sortingOrder = 3;
				// Each slice is a sector of 360 / parts degrees, turned clockwise from the top
				// (-90). The name holds its negative start angle, which is later parsed to work
				// out rotations.
				m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0, 360 / m_SepNum, -90 - (j + 1) * (360 / m_SepNum));
				m_drawCircle.GetComponent<MeshRenderer> ().material.SetColor("_MainColor",new Color32(255,255,255,127));
				m_drawCircle.transform.SetParent (m_redCircle.transform);
				m_redCircleList.Add (m_drawCircle);

			}
			// Coloured red slices: the first circle gets m_tempRed of them.
			if (i == 0) {
				for (int k = 0; k < m_tempRed; k++) {
					m_circleMesh = new CircleMesh ();
					m_drawCircle = Instantiate (m_drawCirclePrefab);
					m_drawCircle.name = (-(360 / m_SepNum) * k).ToString ();
					m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_redCirclePrefab.GetComponent<SpriteRenderer> ().sprite.texture;
					m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
					m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
					m_drawCircle.GetComponent<Renderer> ().sortingOrder = 4;
					m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0, 360 / m_SepNum, -90 - (k + 1) * (360 / m_SepNum));
					m_drawCircle.transform.SetParent (m_redCircle.transform);
					m_redList.Add (m_drawCircle);
				}
			} else if (i == 1) {
				int m_tempNum = 0;
				// On the second circle, red is capped at one more full circle. The rest goes to
				// the third circle at i == 2, as red - 2 * m_tempRed.
				if (m_randomRedNum [m_currentTest] > 2 * m_tempRed) {
					// Example: halves with red 5 and m_tempRed 2 give 2 slices on the second
					// circle (5 > 4) and 1 on the third. Red 3 gives 3 - 2 = 1 on the second
					// circle.
					m_tempNum = m_tempRed;
				} else {
					m_tempNum = (m_randomRedNum [m_currentTest] - m_tempRed);
				}
				for (int k = 0; k < m_tempNum; k++) {
					m_circleMesh = new CircleMesh ();
					m_drawCircle = Instantiate (m_drawCirclePrefab);
					// The k - m_SepNum shift moves the angle by a full turn. That gives later
					// circles distinct names, and parsing them back yields the same direction.
					m_drawCircle.name = (-(360 / m_SepNum) * (k - m_SepNum)).ToString ();
					m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_redCirclePrefab.GetComponent<SpriteRenderer> ().sprite.texture;
					m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
					m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
					m_drawCircle.GetComponent<Renderer> ().sortingOrder = 4;
					// Example: thirds with k = 0 on the second circle give the name 360 and the
					// angle -90 - (1 - 3) * 120 = 150, which points the same way as -210 on the
					// first circle.
					m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0, 360 / m_SepNum, -90 - (k + 1 - m_SepNum) * (360 / m_SepNum));
					m_drawCircle.transform.SetParent (m_redCircle.transform);
					m_redList.Add (m_drawCircle);
				}
			} else if (i == 2) {
				// The third circle takes what is left after two full circles.
				for (int k = 0; k < m_randomRedNum [m_currentTest] - 2 * m_tempRed; k++) {
					m_circleMesh = new CircleMesh ();
					m_drawCircle = Instantiate (m_drawCirclePrefab);
					m_drawCircle.name = (-(360 / m_SepNum) * (k - m_SepNum)).ToString ();
					m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_redCirclePrefab.GetComponent<SpriteRenderer> ().sprite.texture;
					m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
					m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
					m_drawCircle.GetComponent<Renderer> ().sortingOrder = 4;
					m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0, 360 / m_SepNum, -90 - (k + 1 - m_SepNum) * (360 / m_SepNum));
					m_drawCircle.transform.SetParent (m_redCircle.transform);
					m_redList.Add (m_drawCircle);
				}
			}
			for (int j = 0; j < m_tempRedLine; j++) {
				for (int k = 0; k < 2; k++) {
					m_line = Instantiate (m_linePrefab);
					m_line.name = "Line" + k.ToString ();
					// Each division gets two border lines rotated by the label's denominator, so
					// the drawn lines match the shown fraction and not the slice count.
					m_line.transform.localEulerAngles = new Vector3 (0, 0, -90 - (j + k) * (360 / m_tempRedLine));
					m_line.transform.SetParent (m_redCircle.transform);
				}
			}
			if (i < 2) {
				// The first two red circles sit side by side and a third one is stacked above
				// them.
				m_redCircle.transform.position = new Vector3 (i * (m_redCircle.GetComponent<Renderer> ().bounds.size.x+0.5f), 0, 0);
			} else {
				// The third circle sits at x = 0, one circle height plus 0.03 above the first.
				m_redCircle.transform.position = new Vector3 (0, m_redCircle.GetComponent<Renderer> ().bounds.size.y + 0.03f, 0);
			}
			m_redCircle.transform.SetParent (m_redParent.transform);
		}
		// Red circles are laid out relative to this parent, which is then placed to the left of
		// the minus sign.
		m_redParent.transform.position = new Vector3 (-5.25f, 1.4f, 0);
		m_yellowParent = new GameObject ("YellowParent");
		for (int i = 0; i < m_yellowCircleNum[m_currentTest]; i++) {
			m_yellowCircle = Instantiate (m_circlePrefab);
			m_yellowCircle.name = "YellowCircle";
			m_yellowCircle.GetComponent<SpriteRenderer> ().enabled = false;
			// Yellow label values mirror the red ones. Where the red label is reduced or scaled,
			// the yellow side takes the opposite case.
			if (m_currentLevel < 3) {
				m_SepNum = m_randomSepNum [m_currentTest];
				m_tempYellowLine = m_SepNum;
				if (m_randomYellowNum [m_currentTest] >= m_randomSepNum [m_currentTest]) {
					m_tempYellow = m_randomSepNum [m_currentTest];
				} else {
					m_tempYellow = m_randomYellowNum [m_currentTest];
				}
				m_upYellowNum = m_randomYellowNum [m_currentTest];
			} else if (m_currentLevel == 3) {
				m_SepNum = m_randomSepNum [m_currentTest];
				if (m_randomYellowNum [m_currentTest] >= m_randomSepNum [m_currentTest]) {
					m_tempYellow = m_randomSepNum [m_currentTest];
				} else {
					m_tempYellow = m_randomYellowNum [m_currentTest];
				}
				// Level 3 reduces yellow in cases 1 and 3 and keeps sixths in cases 0 and 2, the
				// reverse of the red side, so exactly one label is reduced. Example: case 1 with
				// yellow 4 shows 2/3.
				if (m_randomNum [m_currentTest] % 4 == 0) {
					m_tempYellowLine = m_SepNum;
					m_upYellowNum = m_tempYellow;
				} else if (m_randomNum [m_currentTest] % 4 == 1) {
					m_tempYellowLine = m_SepNum / 2;
					m_upYellowNum = m_tempYellow / 2;
				} else if (m_randomNum [m_currentTest] % 4 == 2) {
					m_tempYellowLine = m_SepNum;
					m_upYellowNum = m_tempYellow;
				} else {
					m_tempYellowLine = m_SepNum / 3;
					m_upYellowNum = m_tempYellow / 3;
				}
			} else if (m_currentLevel == 4) {
				if (m_randomNum [m_currentTest] % 3 == 0) {
					m_SepNum = m_randomSepNum [m_currentTest];
					if (m_randomYellowNum [m_currentTest] >= m_randomSepNum [m_currentTest]) {
						m_tempYellow = m_SepNum;
					} else {
						m_tempYellow = m_randomYellowNum [m_currentTest]; 
					}
					// Yellow is scaled when the swap value is odd, the reverse of the red side. So
					// one label is always turned into sixths and the other keeps the plain thirds
					// or halves.
					if (m_swapNum [m_currentTest] % 2 == 0) {
						m_tempYellowLine = m_SepNum;
						m_upYellowNum = m_randomYellowNum [m_currentTest];
					} else {
						m_tempYellowLine = m_SepNum * 2;
						m_upYellowNum = m_randomYellowNum [m_currentTest] * 2;
					}
				} else if (m_randomNum [m_currentTest] % 3 == 1) {
					m_SepNum = m_randomSepNum [m_currentTest];
					if (m_randomYellowNum [m_currentTest] >= m_randomSepNum [m_currentTest]) {
						m_tempYellow = m_SepNum;
					} else {
						m_tempYellow = m_randomYellowNum [m_currentTest]; 
					}
					if (m_swapNum [m_currentTest] % 2 == 0) {
						m_tempYellowLine = m_SepNum;
						m_upYellowNum = m_randomYellowNum [m_currentTest];
					} else {
						m_tempYellowLine = m_SepNum * 3;
						m_upYellowNum = m_randomYellowNum [m_currentTest] * 3;
					}
				}else if (m_randomNum [m_currentTest] % 2 == 0) {
					m_SepNum = m_randomSepNum [m_currentTest];
					if (m_randomYellowNum [m_currentTest] >= m_randomSepNum [m_currentTest]) {
						m_tempYellow = m_SepNum;
					} else {
						m_tempYellow = m_randomYellowNum [m_currentTest]; 
					}
					m_tempYellowLine = m_SepNum / 2;
					m_upYellowNum = m_randomYellowNum [m_currentTest] / 2; 
				} else {
					m_SepNum = m_randomSepNum [m_currentTest];
					if (m_randomYellowNum [m_currentTest] >= m_randomSepNum [m_currentTest]) {
						m_tempYellow = m_SepNum;
					} else {
						m_tempYellow = m_randomYellowNum [m_currentTest]; 
					}
					m_tempYellowLine = m_SepNum / 3;
					m_upYellowNum = m_randomYellowNum [m_currentTest] / 3;
				}
			}
			for (int j = 0; j < m_SepNum; j++) {
				m_circleMesh = new CircleMesh ();
				m_drawCircle = Instantiate (m_drawCirclePrefab);
				m_drawCircle.name = (-(360 / m_SepNum) * j).ToString ();
				// Yellow backdrops use the sprite texture of the last red container, which comes
				// from the same circle prefab.
				m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_redCircle.GetComponent<SpriteRenderer> ().sprite.texture;
				m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
				m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
				m_drawCircle.GetComponent<Renderer> ().sortingOrder = 3;
				m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0, 360 / m_SepNum, -90 - (j + 1) * (360 / m_SepNum));
				m_drawCircle.GetComponent<MeshRenderer> ().material.SetColor("_MainColor",new Color32(255,255,255,127));
				m_drawCircle.transform.SetParent (m_yellowCircle.transform);
				m_yellowCircleList.Add (m_drawCircle);
			}
			// Coloured yellow slices: m_tempYellow of them go on the first circle, and the second
			// circle, when there is one, takes the remainder.
			if (i == 0) {
				for (int k = 0; k < m_tempYellow; k++) {
					m_circleMesh = new CircleMesh ();
					m_drawCircle = Instantiate (m_drawCirclePrefab);
					m_drawCircle.name = (-(360 / m_SepNum) * k).ToString ();
					m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_yellowCirclePrefab.GetComponent<SpriteRenderer> ().sprite.texture;
					m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
					m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
					m_drawCircle.GetComponent<Renderer> ().sortingOrder = 4;
					m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0, 360 / m_SepNum, -90 - (k + 1) * (360 / m_SepNum));
					m_drawCircle.transform.SetParent (m_yellowCircle.transform);
					m_yellowList.Add (m_drawCircle);
				}
			} else {
				// Example: thirds with yellow 5 put 3 slices on the first circle and 2 on the
				// second.
				for (int k = 0; k < m_randomYellowNum [m_currentTest] - m_tempYellow; k++) {
					m_circleMesh = new CircleMesh ();
					m_drawCircle = Instantiate (m_drawCirclePrefab);
					m_drawCircle.name = (-(360 / m_SepNum) * (k - m_SepNum)).ToString ();
					m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_yellowCirclePrefab.GetComponent<SpriteRenderer> ().sprite.texture;
					m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
					m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
					m_drawCircle.GetComponent<Renderer> ().sortingOrder = 4;
					m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0, 360 / m_SepNum, -90 - (k + 1 - m_SepNum) * (360 / m_SepNum));
					m_drawCircle.transform.SetParent (m_yellowCircle.transform);
					m_yellowList.Add (m_drawCircle);
				}
			}
			for (int j = 0; j < m_tempYellowLine; j++) {
				for (int k = 0; k < 2; k++) {
					m_line = Instantiate (m_linePrefab);
					m_line.name = "Line" + k.ToString ();
					m_line.transform.localEulerAngles = new Vector3 (0, 0, -90 - (j + k) * (360 / m_tempYellowLine));
					m_line.transform.SetParent (m_yellowCircle.transform);
				}
			}
			// Yellow circles are only placed side by side, because generation never gives more
			// than two of them.
			m_yellowCircle.transform.position = new Vector3 (i * (m_yellowCircle.GetComponent<Renderer> ().bounds.size.x + 0.5f), 0, 0);
			m_yellowCircle.transform.SetParent (m_yellowParent.transform);
			m_yellowCircleList0.Add (m_yellowCircle);
		}
		m_yellowParent.transform.position = new Vector3 (2, 1.4f, 0);

		// Three answer circles are always built, and only the first one is active. The second half
		// of the slices is built counter-clockwise, so the slice index order moves around the
		// circle symmetrically from the top.
		for (int i = 0; i < 3; i++) {
			
			m_circle = Instantiate (m_circlePrefab);
			m_circle.GetComponent<SpriteRenderer> ().enabled = false;
			m_circle.name = i.ToString();
			int m_tempLineNum = 1;
			// Level 3 answers always use sixths and the other levels use the test's parts, so
			// m_SepNum ends up as the answer circles' part count.
			if (m_currentLevel < 3) {
				m_SepNum = m_randomSepNum [m_currentTest];
				m_tempLineNum = m_SepNum;
			} else if (m_currentLevel == 3) {
				m_SepNum = 6;
				m_tempLineNum = m_SepNum;
			} else if (m_currentLevel == 4) {
				m_SepNum = m_randomSepNum [m_currentTest];
				m_tempLineNum = m_SepNum;
			}
			for (int j = 0; j < m_SepNum; j++) {
				m_circleMesh = new CircleMesh ();
				m_drawCircle = Instantiate (m_drawCirclePrefab);
				// Example with sixths: slices 0, 1 and 2 are named 0, -60 and -120, and slices 3,
				// 4 and 5 are named -300, -240 and -180. Their CreateMesh angles are -150, -210
				// and -270, then -450, -390 and -330.
				if (j < m_SepNum / 2) {
					m_drawCircle.name = (-(360 / m_SepNum) * j).ToString ();
				} else {
					m_drawCircle.name = (-(360 / m_SepNum) * (m_SepNum - 1) + (360 / m_SepNum) * (j - m_SepNum / 2)).ToString ();
				}
				m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_circle.GetComponent<SpriteRenderer> ().sprite.texture;
				m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
				m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
				m_drawCircle.GetComponent<Renderer> ().sortingOrder = 4;
				if (j < m_SepNum / 2) {
					m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0, 360 / m_SepNum, -90 - (j + 1) * (360 / m_SepNum));
				} else if (j >= m_SepNum / 2) {
					m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.35f, 50, 0, 360 / m_SepNum, -90 - (m_SepNum - (j - m_SepNum / 2)) * (360 / m_SepNum));
				}
				// The MeshCollider and OnMouseAction make each answer slice a sender in
				// MouseActions, which finds it by comparing the sender with the entries of
				// m_whiteList.
				m_drawCircle.AddComponent<MeshCollider> ();
				m_drawCircle.AddComponent<OnMouseAction> ();
				m_drawCircle.transform.SetParent (m_circle.transform);
				m_drawCircle.GetComponent<MeshRenderer> ().material.SetColor ("_MainColor", new Color32 (255, 255, 255, 127));
				// Slices are added circle by circle, so circle i's slices start at index i *
				// m_SepNum.
				m_whiteList.Add (m_drawCircle);
			}
			for (int j = 0; j < m_tempLineNum; j++) {
				for (int k = 0; k < 2; k++) {
					m_line = Instantiate (m_linePrefab);
					m_line.name = "Line" + k.ToString ();
					if (j < m_tempLineNum / 2) {
						m_line.transform.localEulerAngles = new Vector3 (0, 0, -90 - (j + k) * (360 / m_tempLineNum));
					} else {
						m_line.transform.localEulerAngles = new Vector3 (0, 0, -90 - (m_tempLineNum - (j + k - m_tempLineNum / 2)) * (360 / m_tempLineNum));
					}
					// The lines are attached to slices by index i * count + j. This assumes each
					// circle added exactly m_tempLineNum slices to m_whiteList.
					m_line.transform.SetParent (m_whiteList [i * m_tempLineNum + j].transform);
				}
			}
			if (i != 0) {
				m_circle.SetActive (false);
			}
			// Answer circles start at x = -1 on the row y = -3, spaced by the circle width plus
			// 0.5.
			m_circle.transform.position = new Vector3 (-1 + i * (m_circle.GetComponent<Renderer> ().bounds.size.x + 0.5f), -3, 0);
			m_circleList.Add (m_circle);
		}
		// Invisible box colliders over circles 1 and 2 let hovering reopen those circles, which
		// start out hidden.
		for (int i = 1; i < m_circleList.Count; i++) {
			m_circle = Instantiate (m_circlePrefab);
			m_circle.name = i.ToString ();
			m_circle.GetComponent<SpriteRenderer> ().enabled = false;
			m_circle.transform.position = m_circleList [i].transform.position;
			// The 3 by 2.54 box covers the area of a hidden circle, so hovering where that circle
			// will appear reopens it.
			m_circle.AddComponent<BoxCollider2D> ().size = new Vector2 (3, 2.54f);
			m_circle.AddComponent<OnMouseAction> ();
			m_colliderList.Add (m_circle);
		}
		// Coloured slices and both parents stay hidden until MoveNumAnimation reveals them step by
		// step.
		for (int i = 0; i < m_redList.Count; i++) {
			m_redList [i].SetActive (false);
		}
		for (int i = 0; i < m_yellowList.Count; i++) {
			m_yellowList [i].SetActive (false);
		}
		m_redParent.SetActive (false);
		m_yellowParent.SetActive (false);

		m_numLeft = Instantiate (m_NumPrefab);
		m_numLeft.name = "NumLeft";
		m_numLeft.transform.position = new Vector3(-4,1.4f,0);
		// The label texts use the values left by the last loop iteration.
		m_numLeft.transform.Find ("Up").GetComponent<TextMesh>().text = m_upRedNum.ToString ();
		m_numLeft.transform.Find ("Down").GetComponent<TextMesh>().text = m_tempRedLine.ToString ();

		m_numLeft.transform.Find ("Up").GetComponent<TextMesh> ().fontSize = 150;
		m_numLeft.transform.Find ("Down").GetComponent<TextMesh> ().fontSize = 150;
		m_numLeft.transform.Find("Up").localPosition = new Vector3 (0,0.35f, 0);
		m_numLeft.transform.Find("Down").localPosition = new Vector3 (0,  -0.35f, 0);
		m_numRight = Instantiate (m_NumPrefab);
		m_numRight.name = "NumRight";
		m_numRight.transform.position = new Vector3(4,1.4f,0);
		m_numRight.transform.Find ("Up").GetComponent<TextMesh>().text = m_upYellowNum.ToString();
		m_numRight.transform.Find ("Down").GetComponent<TextMesh>().text = m_tempYellowLine.ToString();

		m_numRight.transform.Find ("Up").GetComponent<TextMesh> ().fontSize = 150;
		m_numRight.transform.Find ("Down").GetComponent<TextMesh> ().fontSize = 150;
		m_numRight.transform.Find("Up").localPosition = new Vector3(0, 0.35f,0);
		m_numRight.transform.Find("Down").localPosition = new Vector3 (0, -0.35f,  0);
		m_Num = Instantiate (m_NumPrefab);
		m_Num.name = "Num";
		// m_Num starts hidden at (-1, -1), above the first answer circle.
		m_Num.transform.position = new Vector3(-1,-1,0);
		// The answer label's denominator is the slice count of the answer circles, so the player
		// only picks the numerator.
		m_Num.transform.Find ("Down").GetComponent<TextMesh>().text = m_SepNum.ToString();
		m_Num.SetActive (false);
		m_button = Instantiate (m_buttonPrefab);
		m_button.name = "Button";
		m_button.transform.position = new Vector3(-1,-4.89f,0);
		// The BoxCollider2D and OnMouseAction let the button send enter, exit and down events to
		// MouseActions.
		m_button.AddComponent<BoxCollider2D> ();
		m_button.AddComponent<OnMouseAction> ();
	}
		
	/// <summary>
	/// Each event is checked in turn against the redo button, every answer slice, the zero button
	/// and every hover collider, so more than one branch can act on the same event.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is ignored while the answer animation runs. Redo stays locked through
		// m_controlRedo until NewTest clears it.
		if (m_duringAnimation) {
			return;
		}
		// While an answer is being judged, the return, info and gold buttons are ignored before
		// the base class sees them.
		if (m_controlRedo) {
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
				return;
			}
		}

		base.MouseActions(sender, eventString);

		if (p_blocked)
			return;


		// Redo works only before an answer is committed.
		if (sender == p_redo && eventString == "down" && !m_controlRedo) {
			RedoCurrentTest();
		}

		for (int i = 0; i < m_whiteList.Count; i++) {
			if (sender == m_whiteList[i] && eventString == "enter") {
				if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) {
					// A pending tablet tap leaves its highlight on, so slices 0 to m_mousePos and
					// the label are cleared before the new hover is shown.
					if (m_clickObj != null) {
						for (int j = 0; j <= m_mousePos; j++) {
							m_whiteList [j].GetComponent<MeshRenderer> ().material.SetColor ("_MainColor", new Color32 (255, 255, 255, 127));
						}
						m_Num.SetActive (false);
					}
					// Hovering a slice switches the answer label from the zero form back to the
					// fraction form.
					m_button.transform.Find ("Bg").gameObject.SetActive (false);
					m_Num.transform.Find ("Up").gameObject.SetActive (true);
					m_Num.transform.Find ("Line").gameObject.SetActive (true);
					m_Num.transform.Find ("Down").gameObject.SetActive (true);
					m_Num.transform.Find ("Zero").gameObject.SetActive (false);
					m_Num.SetActive (false);
					// Example with thirds: hovering slice 4 lights slices 0 to 4 across two
					// circles, shows 5 as the numerator and places the label over circle 1.
					for (int j = 0; j <= i; j++) {
						m_whiteList [j].GetComponent<MeshRenderer> ().material.SetColor ("_MainColor", new Color32 (255, 255, 255, 255));
					}
					m_Num.SetActive (true);
					m_Num.transform.Find ("Up").GetComponent<TextMesh> ().text = (i + 1).ToString ();
					if (i < m_SepNum) {
						m_Num.transform.position = new Vector3 (m_circleList [0].transform.position.x, -1, 0);
					} else if (i > m_SepNum - 1 && i < m_SepNum * 2) {
						m_Num.transform.position = new Vector3 (m_circleList [1].transform.position.x, -1, 0);
					} else {
						m_Num.transform.position = new Vector3 (m_circleList [2].transform.position.x, -1, 0);
					}
					// Hovering over the last slice of a circle opens the next circle, so that
					// answers above one whole can be picked. m_index records how many extra
					// circles are open, and it only moves forward when this circle is the newest
					// one.
					if ((i + 1) % m_SepNum == 0) {
						if (m_index == i / m_SepNum) {
							m_index++;
						}
						if (m_index < m_circleList.Count) {
							m_circleList [m_index].SetActive (true);
						}
					} else if (i / m_SepNum < m_index && (i + 1) % m_SepNum != 0) {
						m_nextCirle = true;	
					}
					if (ResourceManager.Instance.isTablet) {
						// A tablet tap only remembers the slice and shows the confirm button.
						m_mousePos = i;
						m_clickObj = sender;
						ChangeiOSConfirmButton (true);
					}
				}
			}
			if (sender == m_whiteList [i] && eventString == "exit" && !ResourceManager.Instance.isTablet) {
					// A mouse exit dims every slice up to this one and hides the label.
					for (int j = 0; j <= i; j++) {
						m_whiteList [j].GetComponent<MeshRenderer> ().material.SetColor ("_MainColor", new Color32 (255, 255, 255, 127));
					}
					m_Num.SetActive (false);
					if (ResourceManager.Instance.isTablet) {
						m_clickObj = sender;
						ChangeiOSConfirmButton (false);
					}	
			}
			// This runs for any event from this slice while the flag is set. It hides every circle
			// after this slice's circle and moves m_index back one step.
			if (sender == m_whiteList [i] && m_nextCirle) {
				m_nextCirle = false;
				for (int j = i / m_SepNum + 1; j < m_circleList.Count; j++) {
					m_circleList [j].SetActive (false);
				}
				m_index--;
			}
			// On tablets, a tap only selects a slice. The choice is committed when the confirm
			// button is pressed while that slice is still stored in m_clickObj.
			if ((sender == m_whiteList [i] && eventString == "down" && !ResourceManager.Instance.isTablet) || eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj == m_whiteList [i]) {
				if (ResourceManager.Instance.isTablet) {
					// The confirm button is swapped for the stored slice, and i already matches
					// that slice, so both input paths continue the same way.
					sender = m_clickObj;
					m_clickObj = null;
					ChangeiOSConfirmButton (false);
				}
				m_duringAnimation = true;
				m_controlRedo = true;
				m_button.SetActive (false);
				m_Num.SetActive (false);
				m_equalSign.SetActive (false);
				// Slices after the chosen one are hidden, so only the chosen count stays in view
				// during the animation.
				for (int j = i + 1; j < m_whiteList.Count; j++) {
					m_whiteList [j].SetActive (false);
				}
				// The hover colliders are destroyed before the animation starts, so hovering
				// cannot reopen circles while it plays.
				for (int j = 0; j < m_colliderList.Count; j++) {
					Destroy (m_colliderList [j]);
				}
				m_colliderList.Clear ();
				// The slice index is passed on; the answer it stands for is i + 1.
				StartCoroutine (MoveNumAnimation (i));
			}
		}
		if (sender == m_button && eventString == "enter") {
			if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) {
				if (m_clickObj != null) {
					for (int j = 0; j <= m_mousePos; j++) {
						m_whiteList [j].GetComponent<MeshRenderer> ().material.SetColor ("_MainColor", new Color32 (255, 255, 255, 127));
					}
					m_Num.SetActive (false);
				}
				m_Num.SetActive (true);
				m_Num.transform.position = new Vector3(-1,-1,0);
				// Hovering the zero button shows the Zero text over the first circle and closes
				// circles 1 and 2.
				sender.transform.Find ("Bg").gameObject.SetActive (true);
				m_Num.transform.Find ("Up").gameObject.SetActive (false);
				m_Num.transform.Find ("Line").gameObject.SetActive (false);
				m_Num.transform.Find ("Down").gameObject.SetActive (false);
				m_Num.transform.Find ("Zero").gameObject.SetActive (true);
				for (int i = 1; i < m_circleList.Count; i++) {
					m_circleList [i].SetActive (false);
				}
				if (ResourceManager.Instance.isTablet) {
					m_clickObj = sender;
					ChangeiOSConfirmButton (true);
				}
			}
		}
		if (sender == m_button && eventString == "exit" && !ResourceManager.Instance.isTablet) {
			sender.transform.Find ("Bg").gameObject.SetActive (false);
			m_Num.transform.Find ("Up").gameObject.SetActive (true);
			m_Num.transform.Find ("Line").gameObject.SetActive (true);
			m_Num.transform.Find ("Down").gameObject.SetActive (true);
			m_Num.transform.Find ("Zero").gameObject.SetActive (false);
			m_Num.SetActive (false);
			if (ResourceManager.Instance.isTablet) {
				m_clickObj = sender;
				ChangeiOSConfirmButton (false);
			}
		}
		// Choosing the zero button starts the same animation with -1, which MoveNumAnimation hands
		// on to ZeroAnimation.
		if ((sender == m_button && eventString == "down" && !ResourceManager.Instance.isTablet) || eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj == m_button) {
			if (ResourceManager.Instance.isTablet) {
				sender = m_clickObj;
				m_clickObj = null;
				ChangeiOSConfirmButton (false);
			}
			m_duringAnimation = true;
			m_controlRedo = true;
			// The first answer circle is hidden as well, since a zero answer covers no slices.
			m_circleList [0].SetActive (false);
			m_button.SetActive (false);
			m_Num.SetActive (false);
			m_equalSign.SetActive (false);
			for (int j = 0; j < m_colliderList.Count; j++) {
				Destroy (m_colliderList [j]);
			}
			m_colliderList.Clear ();
			StartCoroutine (MoveNumAnimation (-1));
		}
		for (int i = 0; i < m_colliderList.Count; i++) {
			if (sender == m_colliderList [i]) {
				if (eventString == "enter" && (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)) {
					// The collider's name holds its circle index, set from the loop counter when
					// it was built. That index is parsed back here to open every circle up to it.
					for (int j = 1; j <= int.Parse (sender.name); j++) {
						m_circleList [j].SetActive (true);
					}
					m_Num.SetActive (true);
					// m_index follows the collider's circle, so hovering slices inside it
					// continues counting from there.
					m_index = int.Parse (sender.name);
				}
				if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
					// Leaving a collider closes both extra circles and dims every answer slice.
					for (int j = 1; j <= 2; j++) {
						m_circleList [j].SetActive (false);
					}
					for (int j = 0; j < m_whiteList.Count; j++) {
						m_whiteList [j].GetComponent<MeshRenderer> ().material.SetColor ("_MainColor", new Color32 (255, 255, 255, 127));
					}
					m_Num.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Marks the test as failed and rebuilds it. m_currentTest is unchanged, so the same generated
	/// numbers come back.
	/// </summary>
	private void RedoCurrentTest()
	{	
		m_currentTestIsCorrect = false;
		NewTest();	
	}

	protected override void NewTest()
	{
		// Destroying the parents and answer containers also removes the slices, lines, legs and
		// border pieces parented under them, so the lists below only need clearing.
		Destroy (m_parent);
		Destroy (m_redParent);
		Destroy (m_yellowParent);
		Destroy (m_subSign);
		Destroy (m_equalSign);
		Destroy (m_Num);
		Destroy (m_button);
		Destroy (m_numLeft);
		Destroy (m_numRight);
		for (int i=0;i<m_circleList.Count;i++) {
			Destroy (m_circleList [i]);
		}
		for (int i=0;i<m_colliderList.Count;i++) {
			Destroy (m_colliderList [i]);
		}
		m_colliderList.Clear ();
		m_allList.Clear ();
		m_circleList.Clear ();
		m_redList.Clear ();
		m_yellowList.Clear ();
		m_whiteList.Clear ();
		m_subList.Clear ();
		m_yellowCircleList.Clear ();
		m_redCircleList.Clear ();
		m_yellowCircleList0.Clear ();
		// m_controlUpdate is cleared before the rebuild, so Update does not push the old parent
		// that was destroyed above.
		m_controlUpdate = false;
		BuildSectionUI();	
		// Input and the circle counter are reset only after the rebuild, when only circle 0 is
		// open.
		m_duringAnimation = false;
		m_index = 0;
		m_controlRedo = false;
	}
		
	private void UpdatePlayerOnFailure()
	{       
		base.UpdatePlayerOnFailure();
	}
		
	private void Finish()
	{
		// m_currentTest moves on only after a correct answer, so a failed test keeps its index,
		// and NewTest builds that index again.
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;

			// Progress is the share of tests passed. Example: 3 correct out of 7 gives about 0.43.
			float percentComplete = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentComplete);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}



	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}

	/// <summary>
	/// Takes the chosen slice index, or -1, through a fixed sequence. The left label is explained
	/// by its denominator and then its numerator while the red pies appear, the minus sign lifts,
	/// the right label and the yellow pies follow, the sign comes back down, and one answer
	/// coroutine starts. Most waits run just past the tween before them.
	/// </summary>
	IEnumerator MoveNumAnimation(int temp){
		yield return new WaitForSeconds (0.5f);
		// The left label slides from x = -4 to -7.5 over 0.8 s.
		iTween.MoveTo (m_numLeft, iTween.Hash("x",-7.5f,"time",0.8f,"EaseType","linear"));
		yield return new WaitForSeconds (0.8f);
		m_numLeft.transform.Find ("Down").GetComponent<TextMesh>().color = Color.blue;
		// One helper line is made per denominator division. Its start points are tweened from the
		// label out to points on the pie, and Update draws them until m_isDrawLine is turned off.
		for (int i=0;i<m_tempRedLine;i++) {
			GameObject m_temp = new GameObject (i.ToString ());
			// Each start object begins 0.25 to the right of the Down text, the same offset that
			// drawBundleLines adds to the end point. Each line therefore starts with zero length
			// and grows as its start is tweened.
			m_temp.transform.position = new Vector3 (m_numLeft.transform.Find ("Down").position.x + 0.25f, m_numLeft.transform.Find ("Down").position.y, 0);
			m_lineStartPos.Add (m_temp);
		}
		for (int i=0;i<m_lineStartPos.Count;i++) {
			// Every line ends on the Down text object itself.
			m_lineEndPos.Add (m_numLeft.transform.Find ("Down").gameObject);
		}
		m_isDrawLine = true;
		for (int i=0;i<m_lineStartPos.Count;i++) {
			// Targets for a denominator of 6: i % 6 below 3 goes to x - 0.585 with y offsets of
			// -0.585, 0 and +0.585, and the rest go to x + 0.585 with the same offsets.
			if (m_tempRedLine == 6) {
				if (i % m_tempRedLine < m_tempRedLine / 2) {
					// The index i / denominator * parts picks the first slice of the matching
					// circle, so that each group of helper lines goes to its own circle.
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_redCircleList [i / m_tempRedLine * m_SepNum].transform.position.x - 0.585f, "y", m_redCircleList [i / m_tempRedLine * m_SepNum].transform.position.y + (i % m_tempRedLine - 1) * 1.17f * 0.5f, "time", 0.5f, "EaseType", "linear"));
				} else {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_redCircleList [i / m_tempRedLine * m_SepNum].transform.position.x + 0.585f, "y", m_redCircleList [i / m_tempRedLine * m_SepNum].transform.position.y + ((i - m_tempRedLine / 2) % m_tempRedLine - 1) * 1.17f * 0.5f, "time", 0.5f, "EaseType", "linear"));
				}
			} else if (m_tempRedLine == 3) {
				// Targets for a denominator of 3: remainder 0 goes to the left (-0.5 width, -0.3
				// height), remainder 2 to the top (+0.3 height) and remainder 1 to the lower right
				// (+0.3 width, -0.3 height).
				if (i % m_tempRedLine < m_tempRedLine / 2) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_redCircleList [i / m_tempRedLine * m_SepNum].transform.position.x - m_redCircleList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_redCircleList [i / m_tempRedLine * m_SepNum].transform.position.y - m_redCircleList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.3f, "time", 0.5f, "EaseType", "linear"));
				} else if (i % m_tempRedLine > m_tempRedLine / 2) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_redCircleList [i / m_tempRedLine * m_SepNum].transform.position.x, "y", m_redCircleList [i / m_tempRedLine * m_SepNum].transform.position.y + ((i - m_tempRedLine / 2) % m_tempRedLine) * m_redCircleList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.3f, "time", 0.5f, "EaseType", "linear"));
				} else {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_redCircleList [i / m_tempRedLine * m_SepNum].transform.position.x + m_redCircleList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.3f, "y", m_redCircleList [i / m_tempRedLine * m_SepNum].transform.position.y - m_redCircleList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.3f, "time", 0.5f, "EaseType", "linear"));
				}
			} else if (m_tempRedLine == 2) {
				// Targets for a denominator of 2: both lines stay at the circle's own height,
				// remainder 0 on the left edge and remainder 1 on the right edge.
				if (i % m_tempRedLine < m_tempRedLine / 2) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_redCircleList [i / m_tempRedLine * m_SepNum].transform.position.x - m_redCircleList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_redCircleList [i / m_tempRedLine * m_SepNum].transform.position.y + (i) % m_tempRedLine * m_redCircleList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.5f, "time", 0.5f, "EaseType", "linear"));
				} else {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_redCircleList [i / m_tempRedLine * m_SepNum].transform.position.x + m_redCircleList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_redCircleList [i / m_tempRedLine * m_SepNum].transform.position.y + ((i - m_tempRedLine / 2) % m_tempRedLine) * m_redCircleList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.5f, "time", 0.5f, "EaseType", "linear"));
				}
			}
		}
		yield return new WaitForSeconds (0.55f);
		// The red circle backdrops appear once the helper lines reach them.
		m_redParent.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		// Clearing the flag lets the next Update remove the VectorCanvas. The start objects are
		// destroyed and both lists emptied, so the numerator pass starts from nothing.
		m_isDrawLine = false;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		m_numLeft.transform.Find ("Down").GetComponent<TextMesh>().color = Color.gray ;
		// Attention moves from the denominator to the numerator.
		m_numLeft.transform.Find ("Up").GetComponent<TextMesh>().color = Color.blue ;
		// One line per numerator unit, aimed at the coloured red slices. Example: halves with red
		// 5 aim at m_redList indices 0, 0, 2, 2 and 4, the first slice of each group of two.
		for (int i=0;i<m_upRedNum;i++) {
			GameObject m_temp = new GameObject (i.ToString ());
			m_temp.transform.position = new Vector3 (m_numLeft.transform.Find ("Up").position.x + 0.25f, m_numLeft.transform.Find ("Up").position.y, 0);
			m_lineStartPos.Add (m_temp);
		}
		for (int i=0;i<m_lineStartPos.Count;i++) {
			m_lineEndPos.Add (m_numLeft.transform.Find ("Up").gameObject);
		}
		m_isDrawLine = true;
		for (int i=0;i<m_lineStartPos.Count;i++) {
			if (m_tempRedLine == 6) {
				if (i % m_tempRedLine < m_tempRedLine / 2) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_redList [i / m_tempRedLine * m_SepNum].transform.position.x - 0.585f, "y", m_redList [i / m_tempRedLine * m_SepNum].transform.position.y + (i % m_tempRedLine - 1) * 1.17f * 0.5f, "time", 0.5f, "EaseType", "linear"));
				} else {
					// Right-hand numerator targets run from top to bottom: -(i - 3) % 6 + 1 gives
					// steps of +1, 0 and -1 for i = 3, 4 and 5, while the left side runs from
					// bottom to top.
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_redList [i / m_tempRedLine * m_SepNum].transform.position.x + 0.585f, "y", m_redList [i / m_tempRedLine * m_SepNum].transform.position.y + (-(i - m_tempRedLine / 2) % m_tempRedLine + 1) * 1.17f * 0.5f, "time", 0.5f, "EaseType", "linear"));
				}
			} else if (m_tempRedLine == 3) {
				if (i % m_tempRedLine < m_tempRedLine / 2) {
					// Numerator order for thirds: remainder 0 goes to the lower left, 1 to the top
					// and 2 to the lower right, which differs from the denominator pass.
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_redList [i / m_tempRedLine * m_SepNum].transform.position.x - m_redList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_redList [i / m_tempRedLine * m_SepNum].transform.position.y - m_redList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.3f, "time", 0.5f, "EaseType", "linear"));
				} else if (i % m_tempRedLine > m_tempRedLine / 2) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_redList [i / m_tempRedLine * m_SepNum].transform.position.x + m_redList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.3f, "y", m_redList [i / m_tempRedLine * m_SepNum].transform.position.y - m_redList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.3f, "time", 0.5f, "EaseType", "linear"));
				} else {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_redList [i / m_tempRedLine * m_SepNum].transform.position.x, "y", m_redList [i / m_tempRedLine * m_SepNum].transform.position.y + (m_redList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.3f), "time", 0.5f, "EaseType", "linear"));
				}
			} else if (m_tempRedLine == 2) {
				if (i % m_tempRedLine < m_tempRedLine / 2) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_redList [i / m_tempRedLine * m_SepNum].transform.position.x - m_redList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_redList [i / m_tempRedLine * m_SepNum].transform.position.y + (i) % m_tempRedLine * m_redList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.5f, "time", 0.5f, "EaseType", "linear"));
				} else {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_redList [i / m_tempRedLine * m_SepNum].transform.position.x + m_redList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_redList [i / m_tempRedLine * m_SepNum].transform.position.y + ((i - m_tempRedLine / 2) % m_tempRedLine) * m_redList [i / m_tempRedLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.5f, "time", 0.5f, "EaseType", "linear"));
				}
			}
		}
		yield return new WaitForSeconds (0.55f);
		// The coloured red slices appear as the numerator lines arrive.
		for (int i = 0; i < m_redList.Count; i++) {
			m_redList [i].SetActive (true);
		}
		yield return new WaitForSeconds (0.3f);
		m_isDrawLine = false;
		// The left label is hidden once both of its parts have been explained.
		m_numLeft.SetActive (false);
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		// The minus sign lifts by 1.5 while the right label slides from x = 4 to 0 in its place.
		iTween.MoveTo (m_subSign, iTween.Hash ("y", m_subSign.transform.position.y + 1.5f, "time", 0.5f, "EaseType", "linear"));
		iTween.MoveTo (m_numRight, iTween.Hash ("x", 0, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.8f);
		m_numRight.transform.Find ("Down").GetComponent<TextMesh>().color = Color.blue;
		// The same two passes are made for the yellow label, aimed at m_yellowCircleList and then
		// at m_yellowList.
		for (int i=0;i<m_tempYellowLine;i++) {
			GameObject m_temp = new GameObject (i.ToString ());
			m_temp.transform.position = new Vector3 (m_numRight.transform.Find ("Down").position.x + 0.25f, m_numRight.transform.Find ("Down").position.y, 0);
			m_lineStartPos.Add (m_temp);
		}
		for (int i=0;i<m_lineStartPos.Count;i++) {
			m_lineEndPos.Add (m_numRight.transform.Find ("Down").gameObject);
		}
		m_isDrawLine = true;
		for (int i=0;i<m_lineStartPos.Count;i++) {
			if (m_tempYellowLine == 6) {
				if (i % m_tempYellowLine < m_tempYellowLine / 2) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_yellowCircleList [i / m_tempYellowLine * m_SepNum].transform.position.x - 0.585f, "y", m_yellowCircleList [i / m_tempYellowLine * m_SepNum].transform.position.y + (i % m_tempYellowLine - 1) * 1.17f * 0.5f, "time", 0.5f, "EaseType", "linear"));
				} else {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_yellowCircleList [i / m_tempYellowLine * m_SepNum].transform.position.x + 0.585f, "y", m_yellowCircleList [i / m_tempYellowLine * m_SepNum].transform.position.y + ((i - m_tempYellowLine / 2) % m_tempYellowLine - 1) * 1.17f * 0.5f, "time", 0.5f, "EaseType", "linear"));
				}
			} else if (m_tempYellowLine == 3) {
				if (i % m_tempYellowLine < m_tempYellowLine / 2) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_yellowCircleList [i / m_tempYellowLine * m_SepNum].transform.position.x - m_yellowCircleList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_yellowCircleList [i / m_tempYellowLine * m_SepNum].transform.position.y - m_yellowCircleList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.3f, "time", 0.5f, "EaseType", "linear"));
				} else if (i % m_tempYellowLine > m_tempYellowLine / 2) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_yellowCircleList [i / m_tempYellowLine * m_SepNum].transform.position.x, "y", m_yellowCircleList [i / m_tempYellowLine * m_SepNum].transform.position.y + ((i - m_tempYellowLine / 2) % m_tempYellowLine) * m_yellowCircleList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.3f, "time", 0.5f, "EaseType", "linear"));
				} else {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_yellowCircleList [i / m_tempYellowLine * m_SepNum].transform.position.x + m_yellowCircleList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.3f, "y", m_yellowCircleList [i / m_tempYellowLine * m_SepNum].transform.position.y - m_yellowCircleList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.3f, "time", 0.5f, "EaseType", "linear"));
				}
			} else if (m_tempYellowLine == 2) {
				if (i % m_tempYellowLine < m_tempYellowLine / 2) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_yellowCircleList [i / m_tempYellowLine * m_SepNum].transform.position.x - m_yellowCircleList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_yellowCircleList [i / m_tempYellowLine * m_SepNum].transform.position.y + (i) % m_tempYellowLine * m_yellowCircleList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.5f, "time", 0.5f, "EaseType", "linear"));
				} else {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_yellowCircleList [i / m_tempYellowLine * m_SepNum].transform.position.x + m_yellowCircleList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_yellowCircleList [i / m_tempYellowLine * m_SepNum].transform.position.y + ((i - m_tempYellowLine / 2) % m_tempYellowLine) * m_yellowCircleList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.5f, "time", 0.5f, "EaseType", "linear"));
				}
			}
		}
		yield return new WaitForSeconds (0.55f);
		m_yellowParent.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		m_isDrawLine = false;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		m_numRight.transform.Find ("Down").GetComponent<TextMesh>().color = Color.gray ;
		m_numRight.transform.Find ("Up").GetComponent<TextMesh>().color = Color.blue ;
		for (int i=0;i<m_upYellowNum;i++) {
			GameObject m_temp = new GameObject (i.ToString ());
			m_temp.transform.position = new Vector3 (m_numRight.transform.Find ("Up").position.x + 0.25f, m_numRight.transform.Find ("Up").position.y, 0);
			m_lineStartPos.Add (m_temp);
		}
		for (int i=0;i<m_lineStartPos.Count;i++) {
			m_lineEndPos.Add (m_numRight.transform.Find ("Up").gameObject);
		}
		m_isDrawLine = true;
		for (int i=0;i<m_lineStartPos.Count;i++) {
			if (m_tempYellowLine == 6) {
				if (i % m_tempYellowLine < m_tempYellowLine / 2) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_yellowList [i / m_tempYellowLine * m_SepNum].transform.position.x - 0.585f, "y", m_yellowList [i / m_tempYellowLine * m_SepNum].transform.position.y + (i % m_tempYellowLine - 1) * 1.17f * 0.5f, "time", 0.5f, "EaseType", "linear"));
				} else {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_yellowList [i / m_tempYellowLine * m_SepNum].transform.position.x + 0.585f, "y", m_yellowList [i / m_tempYellowLine * m_SepNum].transform.position.y + (-(i - m_tempYellowLine / 2) % m_tempYellowLine + 1) * 1.17f * 0.5f, "time", 0.5f, "EaseType", "linear"));
				}
			} else if (m_tempYellowLine == 3) {
				if (i % m_tempYellowLine < m_tempYellowLine / 2) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_yellowList [i / m_tempYellowLine * m_SepNum].transform.position.x - m_yellowList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_yellowList [i / m_tempYellowLine * m_SepNum].transform.position.y - m_yellowList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.3f, "time", 0.5f, "EaseType", "linear"));
				} else if (i % m_tempYellowLine > m_tempYellowLine / 2) {
					// This is the same lower-right point as on the red side, written as a
					// subtraction.
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_yellowList [i / m_tempYellowLine * m_SepNum].transform.position.x + m_yellowList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.3f, "y", m_yellowList [i / m_tempYellowLine * m_SepNum].transform.position.y - ((i - m_tempYellowLine / 2) % m_tempYellowLine) * m_yellowList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.3f, "time", 0.5f, "EaseType", "linear"));
				} else {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_yellowList [i / m_tempYellowLine * m_SepNum].transform.position.x, "y", m_yellowList [i / m_tempYellowLine * m_SepNum].transform.position.y + (m_yellowList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.3f), "time", 0.5f, "EaseType", "linear"));
				}
			} else if (m_tempYellowLine == 2) {
				if (i % m_tempYellowLine < m_tempYellowLine / 2) {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_yellowList [i / m_tempYellowLine * m_SepNum].transform.position.x - m_yellowList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_yellowList [i / m_tempYellowLine * m_SepNum].transform.position.y + (i) % m_tempYellowLine*m_yellowList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.5f, "time", 0.5f, "EaseType", "linear"));
				} else {
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_yellowList [i / m_tempYellowLine * m_SepNum].transform.position.x + m_yellowList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_yellowList [i / m_tempYellowLine * m_SepNum].transform.position.y + ((i - m_tempYellowLine / 2) % m_tempYellowLine) * m_yellowList [i / m_tempYellowLine * m_SepNum].GetComponent<Renderer> ().bounds.size.y * 0.5f, "time", 0.5f, "EaseType", "linear"));
				}
			}
		}
		yield return new WaitForSeconds (0.55f);
		for (int i = 0; i < m_yellowList.Count; i++) {
			m_yellowList [i].SetActive (true);
		}
		yield return new WaitForSeconds (0.3f);
		m_isDrawLine = false;
		m_numRight.SetActive (false);
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		// The minus sign returns to y = 1.4 before the answer step moves it sideways.
		iTween.MoveTo (m_subSign, iTween.Hash ("y", m_subSign.transform.position.y - 1.5f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.55f);

		if (temp == -1) {
			StartCoroutine (ZeroAnimation ());
		} else {
			StartCoroutine (MoveWaterMelon (temp));
		}
	}


	/// <summary>
	/// Judges the zero answer. One border piece per yellow slice flies onto the last red slices,
	/// both disappear, and the test is right only if no red slice remains.
	/// </summary>
	IEnumerator ZeroAnimation(){
		// The minus sign slides to x = 2, where the yellow parent sits, and then fades to alpha 0.
		iTween.MoveTo (m_subSign, iTween.Hash ("x", 2, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.5f);
		iTween.ColorTo (m_subSign, iTween.Hash ("a",0, "time", 0.5f, "EaseType", "linear"));
		for (int i=0;i<m_yellowList.Count;i++) {
			m_circleMesh = new CircleMesh ();
			m_drawCircle = Instantiate (m_drawCirclePrefab);
			// Border pieces are built in place under the yellow parent at local zero, one per
			// yellow slice, named by the same angle rule as the slices.
			m_drawCircle.name = (-(360 / m_SepNum) * i).ToString ();
			m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_subBorderPrefab.GetComponent<SpriteRenderer> ().sprite.texture;
			m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
			m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
			m_drawCircle.GetComponent<Renderer> ().sortingOrder = 5;
			// The first CreateMesh value is 1.4 here against 1.35 for every slice, so each border
			// piece is drawn a little larger than the slice it covers.
			m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.4f, 50, 0, 360 / m_SepNum, -90 - (i + 1) * (360 / m_SepNum));
			m_drawCircle.transform.SetParent (m_yellowParent.transform);
			m_drawCircle.transform.localPosition = Vector3.zero;
			m_subList.Add (m_drawCircle);
		}
		// Below level 4 the border lines match the slices. At level 4 each piece is split into 2
		// or 3 parts, so it matches the scaled-up label denominator.
		if (m_currentLevel < 4) {
			for (int i = 0; i < m_subList.Count; i++) {
				for (int j = 0; j < 2; j++) {
					m_subLine = Instantiate (m_subLinePrefab);
					m_subLine.name = "SubLine" + j.ToString ();
					m_subLine.transform.localEulerAngles = new Vector3 (0, 0, -90 - (i + j) * (360 / m_SepNum));
					m_subLine.transform.SetParent (m_subList [i].transform);
					m_subLine.transform.localPosition = Vector3.zero;
				}
			}
		} else {
			// Example: thirds are split into 6 border divisions of 360 / 6 = 60 degrees, two per
			// piece, with division i parented to piece i / 2.
			if (m_randomNum [m_currentTest] % 3 == 0) {

				for (int i = 0; i < m_subList.Count * 2; i++) {
					for (int j = 0; j < 2; j++) {
						m_subLine = Instantiate (m_subLinePrefab);
						m_subLine.name = "SubLine" + j.ToString ();
						m_subLine.transform.localEulerAngles = new Vector3 (0, 0, -90 - (i + j) * (360 / (m_SepNum * 2)));
						m_subLine.transform.SetParent (m_subList [i / 2].transform);
						m_subLine.transform.localPosition = Vector3.zero;
					}
				}
			} else if (m_randomNum [m_currentTest] % 3 == 1) {
				// Halves are split into 6 divisions of 60 degrees, three per piece.
				for (int i = 0; i < m_subList.Count * 3; i++) {
					for (int j = 0; j < 2; j++) {
						m_subLine = Instantiate (m_subLinePrefab);
						m_subLine.name = "SubLine" + j.ToString ();
						m_subLine.transform.localEulerAngles = new Vector3 (0, 0, -90 - (i + j) * (360 / (m_SepNum * 3)));
						m_subLine.transform.SetParent (m_subList [i / 3].transform);
						m_subLine.transform.localPosition = Vector3.zero;
					}
				}
			}
		}
		// Hides the yellow circle held in m_yellowCircle, so the border pieces stand in for it.
		m_yellowCircle.SetActive (false);
		yield return new WaitForSeconds (0.3f);
		for (int i = 0; i < m_subList.Count; i++) {
			// Each border piece flies onto the last red slices. Its rotation is the difference of
			// the angles stored in the names, so it lines up with the red slice it covers.
			iTween.MoveTo (m_subList [i], iTween.Hash ("position", m_redList [m_redList.Count - m_subList.Count + i].transform.position, "time", 0.8f, "EaseType", "linear"));
			// Example with thirds: a piece named 0 flying onto a red slice named -120 turns to z =
			// -120.
			iTween.RotateTo (m_subList [i], iTween.Hash ("z", int.Parse (m_redList [m_redList.Count - m_subList.Count + i].name) - int.Parse (m_subList [i].name), "time", 0.8f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds (0.85f);
		// The pieces and the red slices they covered are hidden together, which shows the slices
		// being taken away.
		for (int i = 0; i < m_subList.Count; i++) {
			m_subList [i].SetActive (false);
		}
		for (int i = m_redList.Count - m_subList.Count; i < m_redList.Count; i++) {
			m_redList [i].SetActive (false);
		}
		// tempRed keeps the red count from before removal, because the checks below compare the
		// original red count with the yellow count.
		int tempRed = m_redList.Count;
		// This removes exactly m_subList.Count items from the end, always taking the current last
		// entry.
		for (int i = tempRed - m_subList.Count; i < tempRed; i++) {
			m_redList.Remove (m_redList [m_redList.Count - 1]);
		}
		yield return new WaitForSeconds (0.5f);
		// When the zero button was chosen, the answer is right only if every red slice was
		// removed.
		if (tempRed - m_yellowList.Count == 0) {
			m_redParent.SetActive (false);
			yield return new WaitForSeconds (0.5f);
			m_currentTestIsCorrect = true;
			Finish();
		} else {
			// Leftover red slices drop to y = -3.5 over one second.
			for (int i = 0; i < m_redList.Count; i++) {
				iTween.MoveTo (m_redList [i], iTween.Hash ("y", -3.5f, "time", 1f, "EaseType", "linear"));

			}
			// The beacon is placed near the first red slice that is left, so the failure feedback
			// points at the leftover.
			p_beaconMiddle.transform.position = new Vector3 (m_redList [0].transform.position.x - 0.5f, 0, 0);
			yield return new WaitForSeconds (1f);
			m_currentTestIsCorrect = false;
			Finish();
		}
	}

	/// <summary>
	/// Judges a slice answer, where temp is the chosen index. Border pieces start on the yellow
	/// slices, fly onto the last red slices and remove them, and then the red slices that are left
	/// are moved onto the answer circles and compared with temp + 1.
	/// </summary>
	IEnumerator MoveWaterMelon(int temp){
		iTween.MoveTo (m_subSign, iTween.Hash ("x", 2, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.5f);
		iTween.ColorTo (m_subSign, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));
		// Slices at or beyond the part count belong to the second yellow circle. They use the
		// angles shifted by one full turn so that the names match that circle's slices.
		for (int i=0;i<m_yellowList.Count;i++) {
			if (i < m_SepNum) {
				m_circleMesh = new CircleMesh ();
				m_drawCircle = Instantiate (m_drawCirclePrefab);
				m_drawCircle.name = (-(360 / m_SepNum) * i).ToString ();
				m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_subBorderPrefab.GetComponent<SpriteRenderer> ().sprite.texture;
				m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
				m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
				m_drawCircle.GetComponent<Renderer> ().sortingOrder = 5;
				m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.4f, 50, 0, 360 / m_SepNum, -90 - (i + 1) * (360 / m_SepNum));
				// Parenting to the yellow slice with a local position of zero puts the piece
				// exactly where that slice is.
				m_drawCircle.transform.SetParent (m_yellowList [i].transform);
				m_drawCircle.transform.localPosition = Vector3.zero;
			} else {
				m_circleMesh = new CircleMesh ();
				m_drawCircle = Instantiate (m_drawCirclePrefab);
				m_drawCircle.name = (-(360 / m_SepNum) * (i - m_SepNum)).ToString ();
				m_drawCircle.GetComponent<MeshRenderer> ().material.mainTexture = m_subBorderPrefab.GetComponent<SpriteRenderer> ().sprite.texture;
				m_drawCircle.GetComponent<MeshRenderer> ().material.shader = Shader.Find ("Unlit/UnlitTransparent");
				m_drawCircle.GetComponent<MeshRenderer> ().material.renderQueue = 1000001;
				m_drawCircle.GetComponent<Renderer> ().sortingOrder = 5;
				m_drawCircle.GetComponent<MeshFilter> ().mesh = m_circleMesh.CreateMesh (1.4f, 50, 0, 360 / m_SepNum, -90 - (i - m_SepNum + 1) * (360 / m_SepNum));
				m_drawCircle.transform.SetParent (m_yellowList [i].transform);
				m_drawCircle.transform.localPosition = Vector3.zero;
			}
			m_subList.Add (m_drawCircle);
		}
		if (m_currentLevel < 4) {
			for (int i = 0; i < m_subList.Count; i++) {
				for (int j = 0; j < 2; j++) {
					m_subLine = Instantiate (m_subLinePrefab);
					m_subLine.name = "SubLine" + j.ToString ();
					m_subLine.transform.localEulerAngles = new Vector3 (0, 0, -90 - (i + j) * (360 / m_SepNum));
					m_subLine.transform.SetParent (m_subList [i].transform);
					m_subLine.transform.localPosition = Vector3.zero;
				}
			}
		} else {
			if (m_randomNum [m_currentTest] % 3 == 0) {

				for (int i = 0; i < m_subList.Count * 2; i++) {
					for (int j = 0; j < 2; j++) {
						m_subLine = Instantiate (m_subLinePrefab);
						m_subLine.name = "SubLine" + j.ToString ();
						m_subLine.transform.localEulerAngles = new Vector3 (0, 0, -90 - (i + j) * (360 / (m_SepNum * 2)));
						m_subLine.transform.SetParent (m_subList [i / 2].transform);
						m_subLine.transform.localPosition = Vector3.zero;
					}
				}
			} else if (m_randomNum [m_currentTest] % 3 == 1) {
				for (int i = 0; i < m_subList.Count * 3; i++) {
					for (int j = 0; j < 2; j++) {
						m_subLine = Instantiate (m_subLinePrefab);
						m_subLine.name = "SubLine" + j.ToString ();
						m_subLine.transform.localEulerAngles = new Vector3 (0, 0, -90 - (i + j) * (360 / (m_SepNum * 3)));
						m_subLine.transform.SetParent (m_subList [i / 3].transform);
						m_subLine.transform.localPosition = Vector3.zero;
					}
				}
			} 
		}
		// The border pieces are moved under the yellow parent before the yellow circles are
		// hidden, so they stay visible for the flight onto red.
		for (int i = 0; i < m_subList.Count; i++) {
			// SetParent keeps the world position by default, so the pieces stay over the yellow
			// slices after moving under the yellow parent.
			m_subList [i].transform.SetParent (m_yellowParent.transform);
		}
		for (int i = 0; i < m_yellowCircleList0.Count; i++) {
			m_yellowCircleList0 [i].SetActive (false);
		}
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < m_subList.Count; i++) {
			// Piece i lands on red slice Count - pieces + i, so the last red slices in build order
			// are the ones covered.
			iTween.MoveTo (m_subList [i], iTween.Hash ("position", m_redList [m_redList.Count - m_subList.Count + i].transform.position, "time", 0.8f, "EaseType", "linear"));
			iTween.RotateTo (m_subList [i], iTween.Hash ("z", int.Parse (m_redList [m_redList.Count - m_subList.Count + i].name) - int.Parse (m_subList [i].name), "time", 0.8f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds (0.85f);
		for (int i = 0; i < m_subList.Count; i++) {
			m_subList [i].SetActive (false);
		}
		for (int i = m_redList.Count - m_subList.Count; i < m_redList.Count; i++) {
			m_redList [i].SetActive (false);
		}
		int tempRed = m_redList.Count;
		for (int i = tempRed - m_subList.Count; i < tempRed; i++) {
			// Example: 5 red and 2 yellow remove two entries, leaving indices 0 to 2.
			m_redList.Remove (m_redList [m_redList.Count - 1]);
		}
		yield return new WaitForSeconds (0.3f);
		// temp is the zero-based index of the chosen slice, so temp + 1 is the player's answer.
		// tempRed - yellow count is the true difference in slices. Equal means correct; larger and
		// smaller each get their own failure animation.
		if (temp + 1 == tempRed - m_yellowList.Count) {
			// The leftover red slices are moved onto the chosen answer slices and attached to a
			// new parent. That parent gets legs and a Rigidbody2D, and Update then sends it
			// walking and bouncing.
			m_parent = new GameObject ("Parent");
			for (int i = 0; i < m_redList.Count; i++) {
				m_redList [i].GetComponent<Renderer> ().sortingOrder = 6;
				// Red slice i moves onto answer slice i and turns by the difference of their
				// names. Example with sixths: red slice 3, named -180, moving onto answer slice 3,
				// named -300, turns by -120. That takes its CreateMesh angle from -330 to -450,
				// the angle of answer slice 3.
				iTween.MoveTo (m_redList [i], iTween.Hash ("position", m_whiteList [i].transform.position, "time", 0.8f, "EaseType", "linear"));
				iTween.RotateTo (m_redList [i], iTween.Hash ("z", int.Parse (m_whiteList [i].name) - int.Parse (m_redList [i].name), "time", 0.8f, "EaseType", "linear"));
				// Parenting happens while the tween runs, so the slices move with m_parent from
				// here on.
				m_redList [i].transform.SetParent (m_parent.transform);
			}
			yield return new WaitForSeconds (0.85f);
			for (int i = 0; i < m_redList.Count; i++) {
				m_redList [i].GetComponent<Renderer> ().sortingOrder = 4;
			}
			m_redParent.SetActive (false);
			// One leg per answer circle in use: temp / parts + 1. Example: thirds with temp 4 give
			// two legs, under circles 0 and 1.
			for (int i = 0; i < (temp / m_SepNum + 1); i++) {
				m_leg = Instantiate (m_legPrefab);
				m_leg.name = "Leg" + i.ToString ();
				m_leg.transform.position = new Vector3 (m_circleList [i].transform.position.x, -3, 0);
				m_leg.transform.SetParent (m_parent.transform);
				// The right leg is hidden on the last leg when the chosen count ends in the first
				// half of a circle. Example: parts 6, temp 7 gives (8 % 6) - 3 = -1 <= 0 and 8 / 6
				// = 1, so leg 1 has no right leg.
				if ((temp + 1) % m_SepNum - m_SepNum / 2 <= 0 && i == (temp + 1) / m_SepNum) {
					m_leg.transform.Find ("RightLeg").gameObject.SetActive (false);
				}
			}
			// The answer circles are hidden, leaving only the red slices standing on legs.
			for (int i = 0; i < m_circleList.Count; i++) {
				m_circleList [i].SetActive (false);
			}
			yield return new WaitForSeconds (0.3f);
			// The box collider is a trigger and Rigidbody2D uses gravity by default, so the pie
			// falls. Update pushes it up on each landing, and the sideways speed of 3 carries it
			// along.
			m_parent.AddComponent<BoxCollider2D> ();
			m_parent.AddComponent<Rigidbody2D> ();
			m_parent.GetComponent<BoxCollider2D> ().isTrigger = true;
			m_controlUpdate = true;
			m_parent.GetComponent<Rigidbody2D> ().velocity = new Vector2 (3, 0);
			m_currentTestIsCorrect = true;
			// Finish is called while the pie keeps walking.
			Finish ();
		} else if (temp + 1 > tempRed - m_yellowList.Count) {
			// Answer too large: every leftover red slice fits on the chosen slices, and the answer
			// circles stay visible so the empty surplus slices can be seen.
			m_parent = new GameObject ("Parent");
			for (int i = 0; i < m_redList.Count; i++) {
				m_redList [i].GetComponent<Renderer> ().sortingOrder = 6;
				iTween.MoveTo (m_redList [i], iTween.Hash ("position", m_whiteList [i].transform.position, "time", 0.8f, "EaseType", "linear"));
				iTween.RotateTo (m_redList [i], iTween.Hash ("z", int.Parse (m_whiteList [i].name) - int.Parse (m_redList [i].name), "time", 0.8f, "EaseType", "linear"));
				m_redList [i].transform.SetParent (m_parent.transform);
			}
			yield return new WaitForSeconds (0.85f);
			m_redParent.SetActive (false);
			for (int i = 0; i < (temp / m_SepNum + 1); i++) {
				m_leg = Instantiate (m_legPrefab);
				m_leg.name = "Leg" + i.ToString ();
				m_leg.transform.position = new Vector3 (m_circleList [i].transform.position.x, -3, 0);
				m_leg.transform.SetParent (m_parent.transform);
				if ((temp + 1) % m_SepNum - m_SepNum / 2 <= 0 && i == (temp + 1) / m_SepNum) {
					m_leg.transform.Find ("RightLeg").gameObject.SetActive (false);
				}
			}
			for (int i = 0; i < m_redList.Count; i++) {
				m_redList [i].GetComponent<Renderer> ().sortingOrder = 4;
			}
			yield return new WaitForSeconds (0.3f);
			// When the answer is too large, the extra picked slices blink twice so the surplus can
			// be seen.
			for (int i = m_redList.Count; i < temp + 1; i++) {
				m_whiteList [i].SetActive (false);
			}
			yield return new WaitForSeconds (0.3f);
			for (int i = m_redList.Count; i < temp + 1; i++) {
				m_whiteList [i].SetActive (true);
			}
			yield return new WaitForSeconds (0.3f);
			for (int i = m_redList.Count; i < temp + 1; i++) {
				m_whiteList [i].SetActive (false);
			}
			yield return new WaitForSeconds (0.3f);
			for (int i = m_redList.Count; i < temp + 1; i++) {
				m_whiteList [i].SetActive (true);
			}
			yield return new WaitForSeconds (0.3f);
			m_currentTestIsCorrect = false;
			// For an answer that is too large, the beacon goes to x = -2.
			p_beaconMiddle.transform.position = new Vector3 (-2,0,0);
			Finish ();
		} else if (temp + 1 < tempRed - m_yellowList.Count) {
			m_parent = new GameObject ("Parent");
			// Answer too small: only temp + 1 slices move, taken from the end of m_redList.
			for (int i = 0; i < (temp + 1); i++) {
				m_redList [i].GetComponent<Renderer> ().sortingOrder = 6;
				// When the answer is too small, only the chosen number of red slices move over,
				// taken from the end of the list. The others drop away below.
				iTween.MoveTo (m_redList [m_redList.Count-1-i], iTween.Hash ("position", m_whiteList [i].transform.position, "time", 0.8f, "EaseType", "linear"));
				iTween.RotateTo (m_redList [m_redList.Count-1-i], iTween.Hash ("z", int.Parse (m_whiteList [i].name) - int.Parse (m_redList [m_redList.Count-1-i].name), "time", 0.8f, "EaseType", "linear"));
				m_redList [m_redList.Count-1-i].transform.SetParent (m_parent.transform);
			}
			yield return new WaitForSeconds (0.85f);
			for (int i = 0; i < (temp / m_SepNum + 1); i++) {
				m_leg = Instantiate (m_legPrefab);
				m_leg.name = "Leg" + i.ToString ();
				m_leg.transform.position = new Vector3 (m_circleList [i].transform.position.x, -3, 0);
				m_leg.transform.SetParent (m_parent.transform);
				if ((temp + 1) % m_SepNum - m_SepNum / 2 <= 0 && i == (temp + 1) / m_SepNum) {
					m_leg.transform.Find ("RightLeg").gameObject.SetActive (false);
				}
			}
			for (int i = 0; i < m_circleList.Count; i++) {
				m_circleList [i].SetActive (false);
			}
			yield return new WaitForSeconds (0.3f);
			// Example: 5 leftover red slices and an answer of 2 drop the slices at indices 2, 1
			// and 0.
			for (int i = (temp + 1); i < m_redList.Count; i++) {
				iTween.MoveTo (m_redList[m_redList.Count-1-i], iTween.Hash ("y", -3.5f, "time", 1f, "EaseType", "linear"));
			}

			yield return new WaitForSeconds (1f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (m_redList [0].transform.position.x - 0.5f,0,0);
			Finish (); 
		}
	}

	/// <summary>
	/// Draws a straight line from each start object to the matching end object, ending 0.25 to its
	/// right. tempEnd needs at least as many entries as tempStart.
	/// </summary>
	void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd){
		// The old lines are destroyed each call, because every frame draws a new set from the
		// current positions.
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		for (int i = 0; i < tempStart.Count; i++) {
			linePoints[0] = new Vector2(tempStart[i].transform.position.x,tempStart[i].transform.position.y);
			linePoints[1] = new Vector2(tempEnd[i].transform.position.x + 0.25f,tempEnd[i].transform.position.y);
			// Each line is 0.05 wide, has no texture and is coloured blue.
			line = new VectorLine("Line",linePoints,null,0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}
		// The VectorCanvas is switched to world space and order 15 once, so the lines draw above
		// the sprites. The check on sortingOrder skips this step when it was already done.
		if (GameObject.Find ("VectorCanvas") && GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder < 15) {
			GameObject canvasObj = GameObject.Find ("VectorCanvas");
			canvasObj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			canvasObj.GetComponent<Canvas>().sortingOrder = 15;
		}
	}
}
