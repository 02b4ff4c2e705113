/*
 * Runs a seven-test drag-and-drop exercise on a two- or three-circle Venn diagram, for one of
 * three levels read from GameController. InitGameVariables draws every test's random content once:
 * circle count, target region, option labels and shape ids. BuildSectionUI then builds the test at
 * m_currentTest under a single Parent object, so NewTest and RedoCurrentTest can discard it with
 * one Destroy and rebuild it. MouseActions routes input to MouseEnter, which picks an option up;
 * Update drags it, and MouseDown judges where it was dropped. A correct drop runs StartAnimation,
 * which locks input through m_duringAnimation, slides the diagram and calls Finish to advance the
 * test counter and report progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Fills in the SectionManager hooks for asset loading, variable setup, UI building, input handling
/// and NewTest. Every test reads the per-test fields below through m_currentTest.
/// </summary>
public class ODVennSpaceManager : SectionManager
{
	/// <summary>
	/// parentGo owns everything built for one test. downGo carries the circle diagram that options
	/// are dropped onto, and upGo carries the draggable options, so hiding upGo after a correct
	/// drop leaves only the diagram.
	/// </summary>
	private GameObject 
		parentGo,
		upGo,
		downGo,
		groundGo;

	/// <summary>
	/// Set once Update has moved the held object during a press. While it is set, MouseEnter and
	/// MouseExit do nothing, so the dragged item cannot be swapped or reset mid-drag; MouseDown
	/// clears it.
	/// </summary>
	private bool isMove = false;
	/// <summary>
	/// The object being dragged, recorded by MouseEnter.
	/// </summary>
	private GameObject moveGo;
	/// <summary>
	/// Position of moveGo when it was picked up. Every wrong or missed drop in MouseDown puts
	/// moveGo back here.
	/// </summary>
	private Vector3 o_p;

	/// <summary>
	/// Per-test arrays of length m_maxTest: the number of circles (2 or 3) and the region id that
	/// must be filled. Region ids are 1..3 for two circles and 1..7 for three, and they match the
	/// child names under the circle prefab.
	/// </summary>
	private int[]
		circleTypeArr,
		rightNameArr;

	/// <summary>
	/// One entry per test, filled only for the levels that use them. shapeNameList gives each
	/// circle a shape prefab id (levels 1 and 2). selectionList holds the region labels of the
	/// draggable sprites (levels 0 and 2). shape_sList holds the region each draggable shape group
	/// depicts (levels 1 and 2).
	/// </summary>
	private List<int[]>
		shapeNameList,//形狀名稱
		selectionList,
		shape_sList;

	/// <summary>
	/// Index of the test being shown. Finish advances it, and BuildSectionUI indexes every per-test
	/// array with it, so it must be below m_maxTest whenever the scene is built.
	/// </summary>
	private int m_currentTest = 0;
	/// <summary>
	/// m_duringAnimation is set by StartAnimation and cleared only by BuildSectionUI. While it is
	/// true, MouseActions and RedoCurrentTest ignore input.
	/// </summary>
	private bool
		m_currentTestIsCorrect,
		m_duringAnimation;
	private int
		m_currentLevel;
	/// <summary>
	/// m_isDown holds the object picked up by MouseEnter, and Update drags only while it is
	/// non-null. It is cleared on release, on exit, when the animation starts and after NewTest.
	/// </summary>
	private GameObject Section_Prefab,
		m_isDown;//按下的物體

	// iOS Confirm button
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;
	/// <summary>
	/// Number of tests in a run. It sizes the per-test arrays and is the denominator of the
	/// progress fraction in Finish.
	/// </summary>
	private const int m_maxTest = 7;

	void Start ()
	{
		// The steps must run in this order. The asset bundle must be loaded before BuildSectionUI
		// uses Section_Prefab, and InitGameVariables must fill the per-test arrays before
		// BuildSectionUI indexes them.
		BuildCommonUI ();

		LoadAssetBundle ();
		InitAllfont ();

		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	/// <summary>
	/// While the button is down, moves the held object to the pointer every frame. Once the object
	/// has actually moved, the release is handed to MouseDown for judging.
	/// </summary>
	void Update ()
	{
		if (!p_blocked) {
			if (m_isDown != null && Input.GetMouseButton (0)) {
				Vector2 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);//抓出拖曳物體的座標
				float posX = pos.x;
				float posY = pos.y;

				// Pointer positions outside x in (-7, 7) or y in (-5, 4) world units are ignored.
				// The object stays at its last in-range spot, and a press that never enters this
				// box leaves isMove false, so Update does not judge its release.
				if (posX > -7 && posX < 7 && posY > -5 && posY < 4) {
					moveGo.transform.position = new Vector3 (posX, posY, 0);
					// While dragging, level 1 items shrink to scale 1 from their resting 1.6, and
					// level 2 items are set to 1.4. Level 0 items keep their scale.
					if (m_currentLevel == 1) {
						moveGo.transform.localScale = Vector3.one;
					} else if (m_currentLevel == 2) {
						moveGo.transform.localScale = new Vector3 (1.4f, 1.4f, 0f);
					}

					isMove = true;
				}
			} else if (m_isDown != null && !Input.GetMouseButton (0) && isMove) {
				// MouseDown resets isMove, so this branch fires once per release even though
				// m_isDown stays set on this path.
				if (moveGo != null) {
					MouseDown (moveGo);
				}
			}
		}
	}

	protected override void LoadAssetBundle ()
	{
		// Section_Prefab is only a template. BuildSectionUI instantiates copies of its named
		// children: DownBg, UpBg, Ground, Circle_n, Sprite_n and Shape/<id>.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section1_Prefab");
	}

	/// <summary>
	/// Draws the random content for all tests up front, so rebuilding a test reproduces the same
	/// layout instead of rolling new values.
	/// </summary>
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		circleTypeArr = new int[m_maxTest];
		rightNameArr = new int[m_maxTest];
		selectionList = new List<int[]> ();
		shapeNameList = new List<int[]> ();
		shape_sList = new List<int[]> ();

		for (int i = 0; i < m_maxTest; i++) {
			// Tests 0-2 use two circles and tests 3-6 use three.
			if (i < 3) {
				circleTypeArr [i] = 2;
			} else {
				circleTypeArr [i] = 3;
			}

			if (circleTypeArr [i] == 2) {
				// The int overload of Random.Range excludes its upper bound. Two circles therefore
				// give a target of 1..3 and three circles 1..7, which covers every region of each
				// diagram.
				rightNameArr [i] = Random.Range (1, 4);
			} else {
				rightNameArr [i] = Random.Range (1, 8);
			}

			// Levels 0 and 2 build the labels for the draggable region sprites: n+1 entries for n
			// circles, with the target written first.
			if (m_currentLevel == 0 || m_currentLevel == 2) {
				int[] t_selectionArr = new int[circleTypeArr [i] + 1];
				List<int> t_notTarget = new List<int> ();
				// n*n-(n-1) is the region count: 4-1=3 for two circles and 9-2=7 for three.
				// Removing the target afterwards leaves only wrong regions to draw from.
				for (int j = 1; j <= circleTypeArr[i] * circleTypeArr[i] - (circleTypeArr[i] - 1); j++) {
					t_notTarget.Add (j);
				}
				t_notTarget.Remove (rightNameArr [i]);

				t_selectionArr [0] = rightNameArr [i];
				// Level 0 fills the other n slots with distinct wrong regions, so exactly one
				// option carries the target. For example, three circles with target 5 give {5,
				// then three different picks from 1,2,3,4,6,7}.
				if (m_currentLevel == 0) {
					for (int j = 1; j < circleTypeArr[i] + 1; j++) {
						t_selectionArr [j] = t_notTarget [Random.Range (0, t_notTarget.Count)];
						t_notTarget.Remove (t_selectionArr [j]);
					}
				} else {
					// Level 2 uses two copies of the target and one wrong region, which is copied
					// into slot 3 when there are three circles. For example, target 2 with two
					// circles gives {2, 2, w}.
					t_selectionArr [1] = rightNameArr [i];
					t_selectionArr [2] = t_notTarget [Random.Range (0, t_notTarget.Count)];
					if (t_selectionArr.Length == 4) {
						t_selectionArr [3] = t_selectionArr [2];
					}
				}
				// Swaps slot 0, then slot 1, with a random slot at or after it, so the target does
				// not always sit first. Slots after 1 move only when they are picked as a swap
				// partner.
				for (int j = 0; j < 2; j++) {
					var seed = Random.Range (j, t_selectionArr.Length);
					var temp = t_selectionArr [j];
					t_selectionArr [j] = t_selectionArr [seed];
					t_selectionArr [seed] = temp;
				}
				selectionList.Add (t_selectionArr);

				t_selectionArr = null;
				t_notTarget = null;
			}

			// Levels 1 and 2 also need shape graphics. Each circle gets its own shape id, drawn
			// without repeats from 1..3; for example, two circles might get {3, 1}.
			if (m_currentLevel == 1 || m_currentLevel == 2) {
				List<int> t_shape = new List<int> ();
				int[] t_shapeArr = new int[circleTypeArr[i]];

				for (int j = 1; j <= 3; j++) {
					t_shape.Add (j);
				}

				for (int j = 0; j < circleTypeArr[i]; j++) {
					t_shapeArr [j] = t_shape [Random.Range (0, t_shape.Count)];
					t_shape.Remove (t_shapeArr [j]);
				}
				shapeNameList.Add (t_shapeArr);

				// A second array lists the regions shown as draggable shape groups. It is built
				// like the level 0 labels: the target first, then n distinct wrong regions.
				t_shape = new List<int> ();
				t_shapeArr = new int[circleTypeArr[i] + 1];
				for (int j = 1; j <= circleTypeArr [i] * circleTypeArr [i] - (circleTypeArr [i] - 1); j++) {
					t_shape.Add (j);
				}
				t_shape.Remove (rightNameArr [i]);
				// With three circles the wrong-region pool has six entries, so region 7 is removed
				// whenever it is not the target and the three picks come from the remaining five.
				// With two circles the pool has two entries and nothing is removed.
				if (rightNameArr [i] != 7 && t_shape.Count > 3) {
					t_shape.Remove (7);
				}
				t_shapeArr [0] = rightNameArr [i];
				for (int j = 1; j < circleTypeArr[i] + 1; j++) {
					t_shapeArr [j] = t_shape [Random.Range (0, t_shape.Count)];
					t_shape.Remove (t_shapeArr [j]);
				}

				// Same two-step swap as for the labels, applied to the shape-group regions.
				for (int j = 0; j < 2; j++) {
					var seed = Random.Range (j, t_shapeArr.Length);
					var temp = t_shapeArr [j];
					t_shapeArr [j] = t_shapeArr [seed];
					t_shapeArr [seed] = temp;
				}
				shape_sList.Add (t_shapeArr);

				t_shapeArr = null;
				t_shape = null;
			}

			// Level 2 shows each labelled sprite together with the shape group at the same index.
			// The target is therefore moved to one shared random index, makeSeed, in the range
			// 0..n in both arrays.
			if (m_currentLevel == 2) {
				int[] t_selectionArr = selectionList [i];
				int[] t_shape_sArr = shape_sList [i];
				int makeSeed = Random.Range (0, circleTypeArr [i] + 1);

				for (int j = 0; j < circleTypeArr [i] + 1; j++) {
					// Each time slot j holds the target, it is swapped with slot makeSeed. After
					// the first such swap makeSeed holds the target, and any later swap exchanges
					// a target with a target, so both arrays end with a target at makeSeed.
					if (t_selectionArr [j] == rightNameArr [i]) {
						t_selectionArr [j] = t_selectionArr [makeSeed];
						t_selectionArr [makeSeed] = rightNameArr [i];
					}
					if (t_shape_sArr [j] == rightNameArr [i]) {
						t_shape_sArr [j] = t_shape_sArr [makeSeed];
						t_shape_sArr [makeSeed] = rightNameArr [i];
					}
					if (rightNameArr [i] != 7 && t_shape_sArr [j] == 7) {
						for (int k = 0; k < t_selectionArr.Length; k++) {
							if (t_selectionArr [k] < 4 || t_selectionArr [k] > 6) {
								t_shape_sArr [j] = t_shape_sArr [k];
								t_shape_sArr [k] = 7;
								break;
							}
						}
					}
				}
			}
		}
	}

	private void InitAllfont ()
	{
		Font defaultFont = ResourceManager.Instance.defaultChineseFont;
	}

	private void InitiOSConfirmButton (Vector3 pos, Vector3 scale)
	{
	}

	#region implemented abstract members of SectionManager

	/// <summary>
	/// Builds the scene for m_currentTest from the precomputed arrays and resets the animation and
	/// drag flags. Everything created here hangs below parentGo, directly or through upGo and
	/// downGo.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		p_player.transform.position = new Vector3 (-9, -3.04f, 0);
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("Section1_Bg");//背景圖片

		m_duringAnimation = false;
		isMove = false;
		parentGo = new GameObject ("Parent");

		// DownBg, UpBg and Ground are copied from the prefab each time, so each rebuild starts
		// from unmodified backgrounds.
		downGo = Instantiate (Section_Prefab.transform.Find ("DownBg").gameObject);
		downGo.transform.parent = parentGo.transform;
		upGo = Instantiate (Section_Prefab.transform.Find ("UpBg").gameObject);
		upGo.transform.parent = parentGo.transform;
		groundGo = Instantiate (Section_Prefab.transform.Find ("Ground").gameObject);//地板圖片
		groundGo.transform.parent = parentGo.transform;

		int c_typeSeed = circleTypeArr [m_currentTest];//圓圈數
		int c_nameSeed = rightNameArr [m_currentTest];

		// Circle_2 or Circle_3 supplies the diagram. Its children are named by region id, each has
		// a GameObject child used as an anchor, and only the target region's child is activated
		// here.
		GameObject circleGo = Instantiate (Section_Prefab.transform.Find ("Circle_" + c_typeSeed.ToString ()).gameObject);
		circleGo.transform.name = "Circle";
		circleGo.transform.parent = downGo.transform;
		circleGo.transform.localPosition = Vector3.zero;

		circleGo.transform.Find (c_nameSeed.ToString ()).gameObject.SetActive (true);

		// Options share a total width of 2*6.3 = 12.6 split into n+1 equal slots, each placed at
		// its slot centre. Two circles give a slot width of 4.2 and x = -4.2, 0, 4.2; three
		// circles give 3.15 and x = -4.725, -1.575, 1.575, 4.725.
		float t_posX = 6.3f;
		float t_diameter = t_posX * 2 / (c_typeSeed + 1);

		int[] t_selectionArr = null;
		int[] t_shapeArr = null;
		int[] t_shapeArr_s = null;

		// Levels 1 and 2 draw each circle's shape inside the diagram, each at its own circle's
		// anchor. When the target is a single-circle region, that circle instead shows every shape
		// clustered at the centre anchor (7 for three circles, 3 for two). All of these shapes are
		// parented to the target region's child.
		if (m_currentLevel != 0) {
			t_shapeArr = shapeNameList [m_currentTest];
			t_shapeArr_s = shape_sList [m_currentTest];
			//生成正解
			if (c_typeSeed == 3) {
				for (int i = 1; i <= 3; i++) {
					if (i != c_nameSeed) {
						GameObject shapeGo = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [i - 1].ToString ()).gameObject);
						var t_pos = circleGo.transform.Find (i.ToString () + "/GameObject").position;
						shapeGo.transform.position = t_pos;
						shapeGo.transform.parent = circleGo.transform.Find (c_nameSeed.ToString ());
					} else {
						GameObject tempGo = circleGo.transform.Find ("7/GameObject").gameObject;
						GameObject shapeGo_1 = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [0].ToString ()).gameObject);
						// Each shape is offset by half its own sprite width or height, which
						// places the three shapes up-left, up-right and below the centre anchor.
						shapeGo_1.transform.position = new Vector3 (tempGo.transform.position.x - shapeGo_1.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2, tempGo.transform.position.y + shapeGo_1.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						GameObject shapeGo_2 = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [1].ToString ()).gameObject);
						shapeGo_2.transform.position = new Vector3 (tempGo.transform.position.x + shapeGo_2.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2, tempGo.transform.position.y + shapeGo_2.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						GameObject shapeGo_3 = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [2].ToString ()).gameObject);
						shapeGo_3.transform.position = new Vector3 (tempGo.transform.position.x, tempGo.transform.position.y - shapeGo_3.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);

						tempGo = circleGo.transform.Find (c_nameSeed.ToString ()).gameObject;
						shapeGo_1.transform.parent = tempGo.transform;
						shapeGo_2.transform.parent = tempGo.transform;
						shapeGo_3.transform.parent = tempGo.transform;
					}
				}
			} else {
				for (int i = 1; i <= 2; i++) {
					if (i != c_nameSeed) {
						GameObject shapeGo = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [i - 1].ToString ()).gameObject);
						var t_pos = circleGo.transform.Find (i.ToString () + "/GameObject").position;
						shapeGo.transform.position = t_pos;
						shapeGo.transform.parent = circleGo.transform.Find (c_nameSeed.ToString ());
					} else {
						GameObject tempGo = circleGo.transform.Find ("3/GameObject").gameObject;
						GameObject shapeGo_1 = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [0].ToString ()).gameObject);
						// With two circles, the two shapes are stacked above and below the centre
						// anchor by half their heights.
						shapeGo_1.transform.position = new Vector3 (tempGo.transform.position.x, tempGo.transform.position.y + shapeGo_1.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						GameObject shapeGo_2 = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [1].ToString ()).gameObject);
						shapeGo_2.transform.position = new Vector3 (tempGo.transform.position.x, tempGo.transform.position.y - shapeGo_2.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);

						tempGo = circleGo.transform.Find (c_nameSeed.ToString ()).gameObject;
						shapeGo_1.transform.parent = tempGo.transform;
						shapeGo_2.transform.parent = tempGo.transform;
					}
				}
			}
		}

		//生成選項
		if (m_currentLevel != 1) {
			// Level 1 has no label list, so t_selectionArr stays null. Only the level 1 branch
			// runs in that case, and it does not read t_selectionArr.
			t_selectionArr = selectionList [m_currentTest];
		}
		// Builds one draggable option per slot, n+1 in total, differently for each level. Every
		// option gets an OnMouseAction component.
		for (int i = 0; i < c_typeSeed + 1; i++) {
			float t_posY = upGo.transform.position.y;
			GameObject goldGo;
			if (m_currentLevel == 0) {
				// Level 0 options are region sprites from Sprite_n, renamed to their region id so
				// MouseDown can compare the name with the target.
				goldGo = Instantiate (Section_Prefab.transform.Find ("Sprite_" + c_typeSeed.ToString () + "/" 
					+ t_selectionArr [i].ToString ()).gameObject);
				goldGo.transform.localScale = Section_Prefab.transform.Find ("Sprite_" + c_typeSeed.ToString ()).localScale;
				goldGo.transform.parent = upGo.transform;
				goldGo.transform.name = t_selectionArr [i].ToString ();
				goldGo.transform.position = new Vector3 (-t_posX + (i + 0.5f) * t_diameter, t_posY, 0);
				goldGo.AddComponent<OnMouseAction> ();
			}

			// Level 1 options are empty holders named by region id and filled with the shapes that
			// region contains. For three circles, ids 1..3 show one shape, 4..6 show two and 7
			// shows all three; for two circles, 1..2 show one and 3 shows both.
			if (m_currentLevel == 1) {
				int v_shapeOrder = t_shapeArr_s [i];
				goldGo = new GameObject (v_shapeOrder.ToString ());
				goldGo.transform.position = new Vector3 (-t_posX + (i + 0.5f) * t_diameter, t_posY, 0);

				if (c_typeSeed == 3) {
					if (v_shapeOrder <= 3) {
						GameObject shapeGo = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [v_shapeOrder - 1].ToString ()).gameObject);
						shapeGo.transform.parent = goldGo.transform;
						shapeGo.transform.localPosition = Vector3.zero;
						// The holder has no sprite of its own, so it gets a BoxCollider2D sized to
						// its contents: 0.5x0.5 for one shape, 0.5x1 for a stacked pair and 1x1
						// for three shapes.
						goldGo.AddComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 0.5f);
						goldGo.AddComponent<OnMouseAction> ();

						SpriteRenderer l_spriteRenerer = shapeGo.transform.GetComponent<SpriteRenderer> ();
						// Raising sortingOrder by one draws the shape above sprites left at the
						// prefab's original order.
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 1;
					} else if (v_shapeOrder <= 6) {
						int v_upShapeOrder;
						int v_downShapeOrder;

						// Sets the stacked pair for ids 4..6: 4 puts circle 1 over circle 2, 5
						// puts 2 over 3, and 6 puts 1 over 3 (6-5=1 and 6-3=3).
						if (v_shapeOrder != 6) {
							v_upShapeOrder = v_shapeOrder - 3;
							v_downShapeOrder = v_shapeOrder - 2;
						} else {
							v_upShapeOrder = v_shapeOrder - 5;
							v_downShapeOrder = v_shapeOrder - 3;
						}

						GameObject shapeGo = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [v_upShapeOrder - 1].ToString ()).gameObject);
						shapeGo.transform.position = new Vector3 (goldGo.transform.position.x, goldGo.transform.position.y + shapeGo.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						shapeGo.transform.parent = goldGo.transform;
						SpriteRenderer l_spriteRenerer = shapeGo.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 1;

						GameObject shapeGo2 = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [v_downShapeOrder - 1].ToString ()).gameObject);
						shapeGo2.transform.position = new Vector3 (goldGo.transform.position.x, goldGo.transform.position.y - shapeGo2.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						shapeGo2.transform.parent = goldGo.transform;

						l_spriteRenerer = shapeGo2.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 1;

						goldGo.AddComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 1f);
						goldGo.AddComponent<OnMouseAction> ();
					} else {
						GameObject shapeGo = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [0].ToString ()).gameObject);
						shapeGo.transform.position = new Vector3 (goldGo.transform.position.x - shapeGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2, goldGo.transform.position.y + shapeGo.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						shapeGo.transform.parent = goldGo.transform;
						SpriteRenderer l_spriteRenerer = shapeGo.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 1;

						GameObject shapeGo2 = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [1].ToString ()).gameObject);
						shapeGo2.transform.position = new Vector3 (goldGo.transform.position.x + shapeGo2.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2, goldGo.transform.position.y + shapeGo2.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						shapeGo2.transform.parent = goldGo.transform;
						l_spriteRenerer = shapeGo2.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 1;

						GameObject shapeGo3 = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [2].ToString ()).gameObject);
						shapeGo3.transform.position = new Vector3 (goldGo.transform.position.x, goldGo.transform.position.y - shapeGo3.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);

						l_spriteRenerer = shapeGo3.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 1;

						shapeGo3.transform.parent = goldGo.transform;
						goldGo.AddComponent<BoxCollider2D> ().size = new Vector2 (1f, 1f);
						goldGo.AddComponent<OnMouseAction> ();
					}
				} else {
					if (v_shapeOrder <= 2) {
						GameObject shapeGo = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [v_shapeOrder - 1].ToString ()).gameObject);
						shapeGo.transform.parent = goldGo.transform;
						shapeGo.transform.localPosition = Vector3.zero;
						SpriteRenderer l_spriteRenerer = shapeGo.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 1;

						goldGo.AddComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 0.5f);
						goldGo.AddComponent<OnMouseAction> ();
					} else {
						GameObject shapeGo = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [0].ToString ()).gameObject);
						shapeGo.transform.position = new Vector3 (goldGo.transform.position.x, goldGo.transform.position.y + shapeGo.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						shapeGo.transform.parent = goldGo.transform;
						SpriteRenderer l_spriteRenerer = shapeGo.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 1;

						GameObject shapeGo2 = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [1].ToString ()).gameObject);
						shapeGo2.transform.position = new Vector3 (goldGo.transform.position.x, goldGo.transform.position.y - shapeGo2.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						shapeGo2.transform.parent = goldGo.transform;

						l_spriteRenerer = shapeGo2.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 1;

						goldGo.AddComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 1f);
						goldGo.AddComponent<OnMouseAction> ();
					}
				}

				// P_g under upGo holds the level 1 options. 1.6 is their resting scale, which
				// MouseExit restores and MouseEnter raises to 2.
				goldGo.transform.parent = upGo.transform.Find ("P_g");
				goldGo.transform.localScale = new Vector3 (1.6f, 1.6f, 0);
			}

			if (m_currentLevel == 2) {
				// Level 2 combines a labelled region sprite with a shape group placed at the
				// sprite's "point" child. That child copies the local offset of the matching
				// region's anchor within its region.
				goldGo = Instantiate (Section_Prefab.transform.Find ("Sprite_" + c_typeSeed.ToString ()
					+ "/" + t_selectionArr [i].ToString ()).gameObject);
				goldGo.transform.localScale = Section_Prefab.transform.Find ("Sprite_" + c_typeSeed.ToString ()).localScale;
				goldGo.transform.parent = upGo.transform.Find ("P_g");
				goldGo.transform.name = t_selectionArr [i].ToString ();
				goldGo.transform.position = new Vector3 (-t_posX + (i + 0.5f) * t_diameter, t_posY, 0);
				goldGo.AddComponent<OnMouseAction> ();
				SpriteRenderer l_enterRenderer = goldGo.transform.Find ("Enter").GetComponent<SpriteRenderer> ();
				// Enter and the shapes get +3 here so they sit above the sprite. MouseEnter and
				// MouseExit later overwrite these with fixed orders: 10/11 on hover and 8/9 at
				// rest.
				l_enterRenderer.sortingOrder = l_enterRenderer.sortingOrder + 3;

				GameObject selectionGo = goldGo;

				GameObject childGo = new GameObject ("point");
				childGo.transform.parent = selectionGo.transform;
				childGo.transform.localPosition = downGo.transform.Find ("Circle/" + selectionGo.transform.name + "/GameObject").localPosition;

				// The group is named by its own region id from shape_sList. InitGameVariables put
				// the target at the same index in both arrays, so at least one sprite carries a
				// matching group.
				int v_shapeOrder = t_shapeArr_s [i];
				goldGo = new GameObject (v_shapeOrder.ToString ());
				goldGo.transform.position = childGo.transform.position;

				if (c_typeSeed == 3) {
					if (v_shapeOrder <= 3) {
						GameObject shapeGo = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [v_shapeOrder - 1].ToString ()).gameObject);
						shapeGo.transform.parent = goldGo.transform;
						shapeGo.transform.localPosition = Vector3.zero;
						SpriteRenderer l_spriteRenerer = shapeGo.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 3;
					} else if (v_shapeOrder <= 6) {
						int v_upShapeOrder;
						int v_downShapeOrder;

						if (v_shapeOrder != 6) {
							v_upShapeOrder = v_shapeOrder - 3;
							v_downShapeOrder = v_shapeOrder - 2;
						} else {
							v_upShapeOrder = v_shapeOrder - 5;
							v_downShapeOrder = v_shapeOrder - 3;
						}

						GameObject shapeGo = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [v_upShapeOrder - 1].ToString ()).gameObject);
						shapeGo.transform.position = new Vector3 (goldGo.transform.position.x, goldGo.transform.position.y + shapeGo.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						shapeGo.transform.parent = goldGo.transform;
						SpriteRenderer l_spriteRenerer = shapeGo.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 3;

						GameObject shapeGo2 = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [v_downShapeOrder - 1].ToString ()).gameObject);
						shapeGo2.transform.position = new Vector3 (goldGo.transform.position.x, goldGo.transform.position.y - shapeGo2.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						shapeGo2.transform.parent = goldGo.transform;

						l_spriteRenerer = shapeGo2.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 3;
					} else {
						GameObject shapeGo = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [0].ToString ()).gameObject);
						shapeGo.transform.position = new Vector3 (goldGo.transform.position.x - shapeGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2, goldGo.transform.position.y + shapeGo.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						shapeGo.transform.parent = goldGo.transform;
						SpriteRenderer l_spriteRenerer = shapeGo.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 3;

						GameObject shapeGo2 = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [1].ToString ()).gameObject);
						shapeGo2.transform.position = new Vector3 (goldGo.transform.position.x + shapeGo2.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2, goldGo.transform.position.y + shapeGo2.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						shapeGo2.transform.parent = goldGo.transform;

						l_spriteRenerer = shapeGo2.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 3;

						GameObject shapeGo3 = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [2].ToString ()).gameObject);
						shapeGo3.transform.position = new Vector3 (goldGo.transform.position.x, goldGo.transform.position.y - shapeGo3.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						l_spriteRenerer = shapeGo3.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 3;

						shapeGo3.transform.parent = goldGo.transform;
					}
				} else {
					if (v_shapeOrder <= 2) {
						GameObject shapeGo = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [v_shapeOrder - 1].ToString ()).gameObject);
						shapeGo.transform.parent = goldGo.transform;
						shapeGo.transform.localPosition = Vector3.zero;
						SpriteRenderer l_spriteRenerer = shapeGo.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 3;
					} else {
						GameObject shapeGo = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [0].ToString ()).gameObject);
						shapeGo.transform.position = new Vector3 (goldGo.transform.position.x, goldGo.transform.position.y + shapeGo.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						shapeGo.transform.parent = goldGo.transform;
						SpriteRenderer l_spriteRenerer = shapeGo.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 3;

						GameObject shapeGo2 = Instantiate (Section_Prefab.transform.Find ("Shape/" + t_shapeArr [1].ToString ()).gameObject);
						shapeGo2.transform.position = new Vector3 (goldGo.transform.position.x, goldGo.transform.position.y - shapeGo2.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
						shapeGo2.transform.parent = goldGo.transform;

						l_spriteRenerer = shapeGo2.transform.GetComponent<SpriteRenderer> ();
						l_spriteRenerer.sortingOrder = l_spriteRenerer.sortingOrder + 3;
					}
				}

				// The group is parented last, which makes it the sprite's final child; MouseDown
				// depends on this when it reads child names.
				goldGo.transform.parent = selectionGo.transform;
			}
		}
	}

	/// <summary>
	/// Handles tablet input. Touching down picks an option up, releasing while holding judges the
	/// drop and clears the hold, and an exit from the held object resets it.
	/// </summary>
	private void iOSMouseActions (GameObject sender, string eventString)
	{
		if (eventString == "down") {
			MouseEnter (sender);
		}
		if (eventString == "up" && m_isDown != null) {
			MouseDown (sender);
			m_isDown = null;
		}
		if (eventString == "exit" && sender == m_isDown) {
			MouseExit (sender);
		}
	}
		
	/// <summary>
	/// Entry point for input events. The checks run in order: animation lock, base handling, the
	/// p_blocked check, the redo button and status-bar children, then dispatch by device type.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		if (m_duringAnimation) {
			return;
		}

		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		if (ResourceManager.Instance.isTablet == true)
		{
			iOSMouseActions (sender, eventString);
		}
		else
		{
			// On desktop, hovering an option ("enter") already takes hold of it, so pressing and
			// dragging moves the option hovered last. Any event other than enter, up or down
			// resets the hovered option.
			if (eventString == "enter")
			{
				MouseEnter (sender);
			}
			else if (eventString == "up" && m_isDown != null)
			{
				MouseDown (sender);
				m_isDown = null;
			}
			else if (eventString != "down")
			{
				MouseExit (sender);
			}
		}
	}

	/// <summary>
	/// Judges a drop by comparing moveGo's position with the target region in the diagram. A hit
	/// with the right item snaps it into place and starts StartAnimation; anything else sends
	/// moveGo back to o_p. Finish is never called from this method.
	/// </summary>
	private void MouseDown (GameObject sender)
	{
		isMove = false;
		Vector3 t_rightPos = downGo.transform.Find ("Circle/" + rightNameArr [m_currentTest].ToString ()).position;
		bool isRight;
		if (m_currentLevel == 0) {
			Vector3 t_p = moveGo.transform.position;
			// Level 0 uses the dragged sprite's own bounds as the tolerance. For example, a sprite
			// 1.2 units wide counts if it lands within 1.2 to either side of the region's
			// position.
			if (Mathf.Abs(t_p.x - t_rightPos.x) <= moveGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x) {
				var t_p2 = moveGo.transform.position;
				if (Mathf.Abs(t_p2.y - t_rightPos.y) <= moveGo.transform.GetComponent<SpriteRenderer> ().bounds.size.y) {
					if (moveGo.transform.name == rightNameArr [m_currentTest].ToString ()) {
						moveGo.transform.position = t_rightPos;
						sender.transform.Find ("Enter").gameObject.SetActive (false);
						StartCoroutine (StartAnimation (sender));
					} else {
						sender.transform.Find ("Enter").gameObject.SetActive (false);
						moveGo.transform.position = o_p;
					}
				}else {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					moveGo.transform.position = o_p;
				}
			}else {
				sender.transform.Find ("Enter").gameObject.SetActive (false);
				moveGo.transform.position = o_p;
			}
		} else if (m_currentLevel == 1) {
			// Level 1 aims at the region's anchor with a fixed tolerance of 0.5 on each axis, and
			// the anchor is deactivated once the right group lands on it.
			t_rightPos = downGo.transform.Find ("Circle/" + rightNameArr [m_currentTest].ToString () + "/GameObject").position;
			var t_p = moveGo.transform.position;
			if (Mathf.Abs(t_p.x - t_rightPos.x) <= 0.5f) {
				var t_p2 = moveGo.transform.position;
				if (Mathf.Abs(t_p2.y - t_rightPos.y) <= 0.5f) {
					if (moveGo.transform.name == rightNameArr [m_currentTest].ToString ()) {
						moveGo.transform.position = t_rightPos;
						downGo.transform.Find ("Circle/" + rightNameArr [m_currentTest].ToString () + "/GameObject").gameObject.SetActive (false);
						StartCoroutine (StartAnimation (sender));
					} else {
						moveGo.transform.position = o_p;
					}
				}else {
					moveGo.transform.position = o_p;
				}
			}else {
				moveGo.transform.position = o_p;
			}
		} else {
			// The loop keeps only the last child's result. BuildSectionUI parents the shape group
			// last, so isRight ends true only when the group's region id equals the sprite's
			// label.
			isRight = false;
			foreach (Transform child in moveGo.transform) {
				if (child.transform.name == moveGo.transform.name) {
					isRight = true;
				} else {
					isRight = false;
				}
			}
			if (Mathf.Abs (moveGo.transform.position.x - t_rightPos.x) <= moveGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x) {
				if (Mathf.Abs (moveGo.transform.position.y - t_rightPos.y) <= moveGo.transform.GetComponent<SpriteRenderer> ().bounds.size.y) {
					// Level 2 requires both the label and the shape group to name the target
					// region.
					if (moveGo.transform.name == rightNameArr [m_currentTest].ToString () && isRight) {
						moveGo.transform.position = t_rightPos;
						sender.transform.Find ("Enter").gameObject.SetActive (false);
						StartCoroutine (StartAnimation (sender));
					} else {
						sender.transform.Find ("Enter").gameObject.SetActive (false);
						moveGo.transform.position = o_p;
					}
				} else {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					moveGo.transform.position = o_p;
				}
			} else {
				sender.transform.Find ("Enter").gameObject.SetActive (false);
				moveGo.transform.position = o_p;
			}
		}
	}

	/// <summary>
	/// Releases the hold and restores the resting look unless a drag is running. Level 0 hides
	/// Enter, level 1 returns to scale 1.6, and level 2 returns to scale 1.4 with Enter at order 8
	/// and shapes at 9.
	/// </summary>
	private void MouseExit (GameObject sender)
	{
		if (!isMove) {
			m_isDown = null;
			if (m_currentLevel == 0) {
				sender.transform.Find ("Enter").gameObject.SetActive (false);
			} else if (m_currentLevel == 1) {
				sender.transform.localScale = new Vector3 (1.6f, 1.6f, 0f);
			} else {
				sender.transform.Find ("Enter").GetComponent<SpriteRenderer> ().sortingOrder = 8;
				foreach (Transform child in sender.transform) {
					if (child.name != "Enter" && child.name != "point") {
						foreach (Transform child2 in child) {
							child2.GetComponent<SpriteRenderer> ().sortingOrder = 9;
						}
					}
				}
				sender.transform.localScale = new Vector3 (1.4f, 1.4f, 0f);
				sender.transform.Find ("Enter").gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Takes hold of sender unless a drag is running, and records its start position for MouseDown
	/// to return it to. It also shows the hover look: Enter on for level 0, scale 2 for level 1,
	/// and for level 2 scale 1.6 with Enter at order 10 and shapes at 11.
	/// </summary>
	private void MouseEnter (GameObject sender)
	{
		if (!isMove) {
			m_isDown = sender;
			moveGo = sender;
			o_p = moveGo.transform.position;
			if (m_currentLevel == 0) {
				sender.transform.Find ("Enter").gameObject.SetActive (true);
			} else if (m_currentLevel == 1) {
				sender.transform.localScale = new Vector3 (2f, 2f, 0);
			} else {
				sender.transform.Find ("Enter").GetComponent<SpriteRenderer> ().sortingOrder = 10;
				foreach (Transform child in sender.transform) {
					if (child.name != "Enter" && child.name != "point") {
						foreach (Transform child2 in child) {
							child2.GetComponent<SpriteRenderer> ().sortingOrder = 11;
						}
					}
				}
				sender.transform.localScale = new Vector3 (1.6f, 1.6f, 0f);
				sender.transform.Find ("Enter").gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Runs for about one second after a correct drop. Moving sender under downGo keeps it visible
	/// when upGo is hidden, and carries it along as downGo slides to y = 2.
	/// </summary>
	private IEnumerator StartAnimation (GameObject sender)
	{
		m_duringAnimation = true;
		m_isDown = null;

		if (m_currentLevel != 1) {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
		}
		sender.transform.parent = downGo.transform;

		yield return new WaitForSeconds (0.5f);
		upGo.SetActive (false);
		iTween.MoveTo (downGo, iTween.Hash ("y", 2, "time", 0.5f, "easeType", "Linear"));
		yield return new WaitForSeconds (0.5f);
		// This success path is the only place in this class that sets m_currentTestIsCorrect to
		// true before calling Finish.
		m_currentTestIsCorrect = true;
		Finish ();
	}

	/// <summary>
	/// On success, advances m_currentTest and reports progress as a fraction of m_maxTest; after
	/// the third test this is 3/7 ≈ 0.43. Otherwise it reports failure without advancing.
	/// </summary>
	private void Finish ()
	{
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float t_testPercentage = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (t_testPercentage);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	private IEnumerator WaitOnFailure ()
	{
		yield return new WaitForSeconds (1);
		OnTestFinished ();
	}

	private void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// Destroys parentGo, which removes everything built for the previous test, including options
	/// that StartAnimation moved under downGo. It then builds the test at m_currentTest.
	/// </summary>
	protected override void NewTest ()
	{
		Destroy (parentGo);
		BuildSectionUI ();

		// Cleared so Update stops dragging an object from the destroyed scene.
		m_isDown = null;
	}

	/// <summary>
	/// Restarts the same test: m_currentTest is unchanged and the precomputed arrays are reused, so
	/// the diagram and options come back exactly as before.
	/// </summary>
	private void RedoCurrentTest ()
	{
		if (m_duringAnimation) {
			return;
		}

		if (m_confirmedResult) {
			MouseExit (m_confirmedResult);
		}

		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	private void InitBarrier ()
	{
	}
}
	#endregion
