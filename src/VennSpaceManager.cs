/*
 * Runs a Venn-diagram exercise of seven tests. InitGameVariables draws every test's random answer
 * and choice layout once. BuildSectionUI turns the current test's data into a diagram under downGo
 * and a row of choices under upGo, all beneath one root object. MouseActions routes pointer events
 * to MouseEnter, MouseDown and MouseExit, which share moveGo, o_p, m_isDown and isMove with the
 * drag loop in Update. Choices are dragged at levels 0-2 and clicked at level 3. A hit starts
 * StartAnimation, which blocks input and ends in Finish; NewTest and RedoCurrentTest destroy the
 * root and rebuild it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Keeps per-test data in parallel collections indexed by m_currentTest. Every scene object of a
/// test hangs under parentGo, so one Destroy clears the whole test.
/// </summary>
public class VennSpaceManager : SectionManager {
	/// <summary>
	/// Root of everything built for the current test. NewTest destroys it and BuildSectionUI
	/// creates a fresh one.
	/// </summary>
	GameObject parentGo;
	/// <summary>
	/// Instance of the prefab's UpBg, which holds the row of choices. It is deactivated once a
	/// choice lands, so only the diagram stays on screen.
	/// </summary>
	GameObject upGo;
	/// <summary>
	/// Instance of DownBg, which holds the diagram under a child named Circle. MouseDown and
	/// StartAnimation reach its regions through paths such as Circle/2 and Circle/2/GameObject.
	/// </summary>
	GameObject downGo;
	GameObject groundGo;
	/// <summary>
	/// True once Update has moved the grabbed object during the current press. While it is set,
	/// MouseEnter and MouseExit leave the grab alone; MouseDown clears it on drop.
	/// </summary>
	bool isMove = false;
	/// <summary>
	/// Object armed by MouseEnter, moved by Update and judged by MouseDown.
	/// </summary>
	GameObject moveGo;
	/// <summary>
	/// Number of tests in a session. It sizes the per-test arrays and is the denominator of the
	/// progress fraction in Finish.
	/// </summary>
	int m_maxTest = 7;
	/// <summary>
	/// Position moveGo had when it was grabbed; a missed drop sends it back here.
	/// </summary>
	Vector3 o_p;
	/// <summary>
	/// Number of circles in each test's diagram. It selects the Circle_n and Sprite_n templates and
	/// gives the region count n*n-(n-1).
	/// </summary>
	int[] circleTypeArr;
	/// <summary>
	/// Answer region number for each test, compared with the names of the choice objects.
	/// </summary>
	int[] rightNameArr;
	/// <summary>
	/// For each test, the Shape template index drawn in each circle: entry i-1 belongs to circle i.
	/// </summary>
	List<int []> shapeNameList;
	/// <summary>
	/// For each test, the region number shown in each choice slot (levels 0, 2 and 3).
	/// </summary>
	List<int[]> selectionList;
	/// <summary>
	/// For each test, the region whose shape set each choice slot carries (levels 1, 2 and 3).
	/// </summary>
	List<int[]> shape_sList;
	int m_currentTest;
	/// <summary>
	/// Result of the current attempt, read by Finish.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by StartAnimation. MouseActions and RedoCurrentTest ignore input while it is set, and
	/// only BuildSectionUI clears it.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;
	/// <summary>
	/// A choice is armed for a drop or click. MouseEnter sets it; MouseExit and StartAnimation
	/// clear it. Update drags and desktop "up" events act only while it is set.
	/// </summary>
	bool m_isDown;
	/// <summary>
	/// Last object MouseEnter saw. On tablets, "up" and "exit" act only on this same object.
	/// </summary>
	GameObject m_obj;
	GameObject Section_Prefab;
	GameObject m_iOSConfirmButton;
	/// <summary>
	/// When set, RedoCurrentTest calls MouseExit on it before rebuilding.
	/// </summary>
	GameObject m_confirmedResult;
	// Use this for initialization
	void Start () {
        // BuildSectionUI reads Section_Prefab from LoadAssetBundle and the arrays from
        // InitGameVariables, and indexes them by m_currentTest. These calls must keep this order,
        // with the index reset before the build.
        BuildCommonUI ();
		LoadAssetBundle ();
        InitAllfont();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	// Update is called once per frame
	void Update () {
		// Dragging exists only at levels 0-2 and while the base class leaves p_blocked false;
		// level 3 choices are clicked instead.
		if (m_currentLevel < 3 && p_blocked == false) {
			if (m_isDown && Input.GetMouseButton (0)) {
				// The Vector3 world point converts to Vector2 and drops z, so the dragged object
				// is kept at z 0.
				Vector2 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				float x = pos.x;
				float y = pos.y;
				// Pointer positions outside this world box are ignored, so the object stays at the
				// last in-box point instead of leaving the play area.
				if (x > -7 && x < 7 && y > -5 && y < 4) {
					moveGo.transform.position = new Vector3 (x, y, 0f);
					// While dragged, a level 1 card drops from its 1.6 row scale to 1, and a level
					// 2 piece goes from its 1.6 hover size back to 1.4. Level 0 keeps its scale.
					if (m_currentLevel == 1) {
						moveGo.transform.localScale = Vector3.one;
					} else if (m_currentLevel == 2) {
						moveGo.transform.localScale = new Vector3 (1.4f, 1.4f, 0);
					}
					isMove = true;
				}
			} else if (m_isDown && !Input.GetMouseButton (0) && isMove && moveGo) {
				MouseDown (moveGo);
			}
		}
	}

	protected override void LoadAssetBundle() {
		// Section5_Prefab is a container of templates. BuildSectionUI instantiates its children by
		// path, such as DownBg, UpBg, Ground, Circle_n, Sprite_n/k, Shape/k and OneUp.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section5_Prefab");
	}


    /// <summary>
    /// Draws all random data for the m_maxTest tests once, so redoing a test rebuilds the same
    /// layout. Level 0 fills only selectionList, level 1 only shapeNameList and shape_sList, and
    /// levels 2 and 3 fill all three.
    /// </summary>
    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;
		circleTypeArr = new int[m_maxTest];
		rightNameArr = new int[m_maxTest];
		selectionList = new List<int[]>();
		shapeNameList = new List<int[]>();
		shape_sList = new List<int[]>();
		for (int i = 0; i < m_maxTest ; i++) {
			// Every test is given two circles, so the answer is one of regions 1-3, since
			// n*n-(n-1) = 3 for n = 2. The else branch and the region-7 cases below only come into
			// play with three circles.
			circleTypeArr [i] = 2;
			if (circleTypeArr [i] == 2) {
				rightNameArr [i] = UnityEngine.Random.Range (1, 4);// 1 ~ 3
			} else {
				rightNameArr [i] = UnityEngine.Random.Range (1, 8);// 1 ~ 7
			}

			//----create moveObject ----
			if (m_currentLevel == 0 || m_currentLevel == 2 || m_currentLevel == 3) {
				// One choice slot per circle plus one, so two circles give three slots.
				int[] circleNumArr = new int[circleTypeArr [i] + 1];
				List<int> circleNumlist = new List<int> ();
				// Candidate regions run from 1 to n*n-(n-1), which is 1, 2, 3 for two circles.
				for (int j = 1; j <= circleTypeArr [i] * circleTypeArr [i] - (circleTypeArr [i] - 1); j++) {
					circleNumlist.Add (j);
				}
				circleNumlist.Remove (rightNameArr [i]);
				// Slot 0 starts as the answer, so the answer is always among the choices.
				circleNumArr [0] = rightNameArr [i];
				if (m_currentLevel == 0) {
					// Level 0 fills the other slots with distinct wrong regions; for example,
					// answer 2 gives [2,1,3] or [2,3,1].
					for (int j = 1; j < circleTypeArr [i] + 1; j++) {
						circleNumArr [j] = circleNumlist [Random.Range (0, circleNumlist.Count)];
						circleNumlist.Remove (circleNumArr [j]);
					}
				} else {
					// Levels 2 and 3 show the answer region twice plus one wrong region; for
					// example, answer 2 with wrong region 3 gives [2,2,3]. Only one answer copy
					// later receives the matching shapes, so the region number alone does not
					// decide.
					circleNumArr [1] = rightNameArr [i];
					circleNumArr [2] = circleNumlist [Random.Range (0, circleNumlist.Count)];
					if (circleNumArr.Length == 4) {// form 3 circle
						circleNumArr [3] = circleNumArr [2];
					}
				}
				// Partial shuffle: slots 0 and 1 each swap with a random slot at or after them.
				// For example, [2,1,3] with picks 2 then 1 becomes [3,1,2].
				for (int j = 0; j < 2; j++) {
					int index = Random.Range (j, circleNumArr.Length);
					int tempNum = circleNumArr [j];
					circleNumArr [j] = circleNumArr [index];
					circleNumArr [index] = tempNum;
				}
				selectionList.Add (circleNumArr);
				circleNumArr = null;
				circleNumlist = null;
			}
			//------create shape----
			if (m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 3) {
				List<int> shapeIndex1 = new List<int> ();
				// First array: a distinct Shape template index from 1-3 for each circle, stored in
				// shapeNameList.
				int[] shapeNum = new int[circleTypeArr [i]];
				for (int j = 1; j <= 3; j++) {// set shape index
					shapeIndex1.Add (j);
				}
				for (int j = 0; j < circleTypeArr [i]; j++) {
					shapeNum [j] = shapeIndex1 [Random.Range (0, shapeIndex1.Count)];
					shapeIndex1.Remove (shapeNum [j]);
				}
				shapeNameList.Add (shapeNum);// create shape
				shapeIndex1 = new List<int> ();
				// Second array: one entry per choice slot. Each entry is a region number that
				// stands for the set of circle shapes that region contains.
				shapeNum = new int[circleTypeArr [i]+1];
				for (int j = 1; j <= circleTypeArr [i] * circleTypeArr [i] - (circleTypeArr [i] - 1); j++) {
					shapeIndex1.Add (j);
				}

				shapeIndex1.Remove (rightNameArr [i]);
				// With three circles, six candidates remain after removing the answer, so region 7
				// (all three shapes) is dropped unless it is the answer. With two circles only two
				// remain and nothing is removed.
				if(rightNameArr[i] != 7 && shapeIndex1.Count > 3){//if form 3 circle setting
					shapeIndex1.Remove (7);
				}
				shapeNum [0] = rightNameArr [i];
				// Fills the remaining slots with distinct non-answer regions, then applies the
				// same two-step partial shuffle as above.
				for (int j = 1; j < circleTypeArr [i]+1; j++) {
					shapeNum [j] = shapeIndex1 [Random.Range (0, shapeIndex1.Count)];
					shapeIndex1.Remove (shapeNum [j]);
				}
				for (int j = 0; j < 2; j++) {
					int index = Random.Range (j, shapeNum.Length);
					int tempNum = shapeNum [j];
					shapeNum [j] = shapeNum [index];
					shapeNum [index] = tempNum;
				}
				shape_sList.Add (shapeNum);// create selection shape
				shapeNum = null;
				shapeIndex1 = null;
			}
			if (m_currentLevel == 2 || m_currentLevel == 3) {//判斷是不是要正確的答案
				// These are the same array objects stored in the lists, so the swaps below change
				// selectionList and shape_sList in place.
				int[] circleNumArr = selectionList [i];
				int[] shapeNum = shape_sList [i];
				// ramNum picks one slot, from 0 to n, into which both the answer region and the
				// answer shape set are swapped.
				int ramNum = Random.Range (0, circleTypeArr [i] + 1);
				for (int j = 0; j < circleTypeArr [i] + 1; j++) {
					// Each answer value met is swapped into slot ramNum. For example, [2,2,3] with
					// ramNum 2 becomes [3,2,2], and shape sets [1,2,3] become [1,3,2]. Slot 2 then
					// pairs region 2 with shape set 2, while slot 1 shows region 2 with set 3.
					if (circleNumArr [j] == rightNameArr [i]) {
						circleNumArr [j] = circleNumArr [ramNum];
						circleNumArr [ramNum] = rightNameArr [i];
					}
					if (shapeNum [j] == rightNameArr [i]) {
						shapeNum [j] = shapeNum [ramNum];
						shapeNum [ramNum] = rightNameArr [i];
					}
					// Only reachable with three circles: a slot holding shape set 7 trades places
					// with the first slot whose region lies outside 4-6.
					if (rightNameArr [i] != 7 && shapeNum [j] == 7) {
						for (int k = 0; k < circleNumArr.Length; k++) {
							if (circleNumArr [k] < 4 || circleNumArr [k] > 6) {
								shapeNum [j] = shapeNum [k];
								shapeNum [k] = 7;
								break;
							}
						}
					}
				}
			}
		}

	}

	void InitAllfont () {
        Font font = ResourceManager.Instance.defaultChineseFont;
    }


    void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {

    }


	/// <summary>
	/// Builds one test's scene from its per-test data: the background, the diagram with shapes in
	/// its circles, and one choice object per slot along upGo's row. Resetting the flags here is
	/// what re-enables input after StartAnimation.
	/// </summary>
	protected override void BuildSectionUI() {
		p_player.transform.position = new Vector3 (-9f, -3.04f, 0);
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("Section5_Bg");
		m_duringAnimation = false;
		isMove = false;
		parentGo = new GameObject ("Parent");
		downGo = GameObject.Instantiate (Section_Prefab.transform.Find ("DownBg").gameObject);
		downGo.transform.parent = parentGo.transform;
		upGo = GameObject.Instantiate (Section_Prefab.transform.Find ("UpBg").gameObject);
		upGo.transform.parent = parentGo.transform;
		// Level 3 hides the row's background and its Up/Down parts but keeps upGo active, because
		// the choices still live under its P_g child.
		if (m_currentLevel > 2) {
			upGo.GetComponent<SpriteRenderer> ().enabled = false;
			upGo.transform.Find ("Up").gameObject.SetActive (false);
			upGo.transform.Find ("Down").gameObject.SetActive (false);
		}
		groundGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Ground").gameObject);
		groundGo.transform.parent = parentGo.transform;
		int circleType = circleTypeArr [m_currentTest],rightNum = rightNameArr[m_currentTest];
		// Renamed Circle so that this class's lookups such as Circle/2 resolve. Each numbered
		// child is a region, with an anchor child named GameObject.
		GameObject vennCircle = GameObject.Instantiate (Section_Prefab.transform.Find ("Circle_" + circleType).gameObject);
		vennCircle.transform.name = "Circle";
		vennCircle.transform.parent = downGo.transform;

		vennCircle.transform.localPosition = Vector3.zero;
		// Shows the answer region's child, marking which region the player must fill.
		vennCircle.transform.Find (rightNum.ToString()).gameObject.SetActive (true);
		float u_half = 6.3f;
		// Slot width across a 12.6-unit row. Two circles give a width of 4.2, so the loop below
		// centres the three slots at x -4.2, 0 and 4.2.
		float el = u_half*2 / (circleType + 1);
		int[] circleNumArr=null;
		int[] shapeNameArr=null;
		int[] shapeNumArr = null;
		if(m_currentLevel != 0){
		
			shapeNameArr = shapeNameList [m_currentTest];
			shapeNumArr = shape_sList [m_currentTest];
			// Draws each circle's shape inside the diagram, with every shape parented to the
			// answer region object. A circle that is not the answer gets its shape at its own
			// anchor i/GameObject. The answer circle's turn instead stacks all circles' shapes
			// around the centre region's anchor: 7 for three circles, 3 for two.
			if(circleType == 3){
				for(int i=1;i<=3;i++){
					if(i != rightNum){
						GameObject shape = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeNameArr[i-1]).gameObject);
						Vector3 pos = vennCircle.transform.Find( (i).ToString()+"/GameObject").position;
						shape.transform.position = pos;
						shape.transform.parent = vennCircle.transform.Find(rightNum.ToString());
					}else{
						GameObject chneter = vennCircle.transform.Find("7/GameObject").gameObject;
						GameObject second = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeNameArr[0]).gameObject);
						// Offsetting by half the sprite bounds places the three shapes up-left,
						// up-right and below the anchor without overlapping.
						second.transform.position = new Vector3(chneter.transform.position.x - second.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,
						                                        chneter.transform.position.y + second.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						GameObject third = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeNameArr[1]).gameObject);
						third.transform.position = new Vector3(chneter.transform.position.x + third.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,
						                                       chneter.transform.position.y + third.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						GameObject forth = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeNameArr[2]).gameObject);
						forth.transform.position = new Vector3(chneter.transform.position.x,
						                                       chneter.transform.position.y - forth.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						chneter = vennCircle.transform.Find( (rightNum).ToString()).gameObject;
						second.transform.parent = chneter.transform;
						third.transform.parent = chneter.transform;
						forth.transform.parent = chneter.transform;
					}
				}
			}else{
				for(int i=1;i<=2;i++){
					if(i != rightNum){
						GameObject shape = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeNameArr[i-1]).gameObject);
						Vector3 pos = vennCircle.transform.Find( (i).ToString()+"/GameObject").position;
						shape.transform.position = pos;
						shape.transform.parent = vennCircle.transform.Find(rightNum.ToString());
					}else{
						GameObject chneter = vennCircle.transform.Find("3/GameObject").gameObject;
						GameObject second = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeNameArr[0]).gameObject);
						// One shape sits half its height above the centre anchor and the other
						// half its height below.
						second.transform.position = new Vector3(chneter.transform.position.x,
						                                        chneter.transform.position.y + second.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						GameObject third = GameObject.Instantiate(Section_Prefab.transform.Find("Shape/"+shapeNameArr[1]).gameObject);
						third.transform.position = new Vector3(chneter.transform.position.x,
						                                       chneter.transform.position.y - third.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						chneter = vennCircle.transform.Find( (rightNum).ToString()).gameObject;
						second.transform.parent = chneter.transform;
						third.transform.parent = chneter.transform;
					}
				}
			}
		}
		// Level 1 shows shape cards only, so it never reads selectionList.
		if (m_currentLevel != 1) {
			circleNumArr = selectionList [m_currentTest];
		}
		for (int j = 0; j < circleType + 1; j++) {
			float positionX = -u_half + (j + 0.5f) * el;
			float positionY = upGo.transform.position.y;
			GameObject go;
			// Level 0: each slot is a copy of the region sprite Sprite_n/k, named k so MouseDown
			// can compare the name with the answer.
			if (m_currentLevel == 0) {
				go = GameObject.Instantiate (Section_Prefab.transform.Find ("Sprite_" + circleType.ToString() + "/" + circleNumArr [j].ToString ()).gameObject);
				// Copying a child template leaves the container's scale behind, so the container's
				// localScale is applied explicitly.
				go.transform.localScale = Section_Prefab.transform.Find ("Sprite_" + circleType.ToString()).localScale;
				go.transform.parent = upGo.transform;
				go.transform.name = circleNumArr [j].ToString ();
				go.transform.position = new Vector3 (positionX, positionY, 0f);
				OnMouseAction m_mouseAction = go.AddComponent<OnMouseAction> ();
			}else if (m_currentLevel == 1) {
				// Level 1: each slot is an empty object named by its shape-set number, holding
				// that region's shape sprites, with a box collider sized to the group.
				int shapeNum = shapeNumArr [j];
				go = new GameObject (shapeNum.ToString());
				
				go.transform.position = new Vector3 (positionX, positionY, 0f);
				if (circleType == 3) {
					if (shapeNum <= 3) {
						GameObject shape = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr [shapeNum - 1]).gameObject);
						shape.transform.parent = go.transform;
						shape.transform.localPosition = Vector3.zero;
						go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f,0.5f);
						go.AddComponent<OnMouseAction>();
						SpriteRenderer sr = shape.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 1;
					} else if (shapeNum <= 6) {
						int shapeNum1,shapeNum2;
						// Three circles: sets 4 and 5 use circles shapeNum-3 and shapeNum-2, so 4
						// gives 1 and 2 and 5 gives 2 and 3. Set 6 uses 6-5 and 6-3, which are
						// circles 1 and 3.
						if(shapeNum != 6){
							shapeNum1 = shapeNum - 3;
							shapeNum2 = shapeNum -2;
						}else{
							shapeNum1 = shapeNum-5;
							shapeNum2 = shapeNum-3;
						}
						GameObject second = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[shapeNum1-1]).gameObject);
						second.transform.position = new Vector3 (go.transform.position.x
						                                         , go.transform.position.y + second.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						second.transform.parent = go.transform;
						SpriteRenderer sr = second.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 1;
						GameObject forth = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[shapeNum2-1]).gameObject);
						forth.transform.position = new Vector3 (go.transform.position.x
						                                        , go.transform.position.y - forth.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						forth.transform.parent = go.transform;
						sr = forth.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 1;
						go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f,1f);
						go.AddComponent<OnMouseAction>();
					} else {
						GameObject first = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[0]).gameObject);
						first.transform.position = new Vector3 (go.transform.position.x - first.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
						                                        , go.transform.position.y + first.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						first.transform.parent = go.transform;
						SpriteRenderer sr = first.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 1;
						GameObject second = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[1]).gameObject);
						second.transform.position = new Vector3 (go.transform.position.x + second.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
						                                         , go.transform.position.y + second.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						second.transform.parent = go.transform;
						sr = second.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 1;
						GameObject third = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[2]).gameObject);
						third.transform.position = new Vector3 (go.transform.position.x
						                                        , go.transform.position.y - third.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						                                        
						sr = third.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 1;

						third.transform.parent = go.transform;
						go.AddComponent<BoxCollider2D>().size = new Vector2(1f,1f);
						go.AddComponent<OnMouseAction>();
					}
				} else {
					// Two circles: sets 1 and 2 show that circle's shape alone. Set 3, the
					// overlap, stacks both shapes vertically and gets a taller 0.5 by 1 collider.
					if (shapeNum <= 2) {
						GameObject shape = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[shapeNum-1]).gameObject);
						shape.transform.parent = go.transform;
						shape.transform.localPosition = Vector3.zero;
						SpriteRenderer sr = shape.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 1;
						go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f,0.5f);
						go.AddComponent<OnMouseAction>();
					} else {
						GameObject first = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[0]).gameObject);
						first.transform.position = new Vector3 (go.transform.position.x
						                                        , go.transform.position.y + first.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);

						first.transform.parent = go.transform;
						SpriteRenderer sr = first.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 1;
						GameObject second = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[1]).gameObject);
						second.transform.position = new Vector3 (go.transform.position.x
						                                         , go.transform.position.y - second.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						second.transform.parent = go.transform;
						sr = second.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 1;
						go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f,1f);
						go.AddComponent<OnMouseAction>();
					}
				}
				// Cards sit under upGo's P_g at scale 1.6. MouseEnter enlarges a card to 2 and
				// MouseExit returns it to 1.6.
				go.transform.parent = upGo.transform.Find("P_g");
				go.transform.localScale = new Vector3(1.6f,1.6f,0);
			}else if(m_currentLevel == 2){
				// Level 2: a region piece as in level 0 but under P_g, carrying the shape set of
				// the same slot. A piece is right only if both its region and its shapes match the
				// answer.
				go = GameObject.Instantiate (Section_Prefab.transform.Find ("Sprite_" + circleType.ToString() + "/" + circleNumArr [j].ToString ()).gameObject);
				go.transform.localScale = Section_Prefab.transform.Find ("Sprite_" + circleType.ToString()).localScale;
				go.transform.parent = upGo.transform.Find("P_g");
				go.transform.name = circleNumArr [j].ToString ();
				go.transform.position = new Vector3 (positionX, positionY, 0f);
				OnMouseAction m_mouseAction = go.AddComponent<OnMouseAction> ();
				// Enter's sorting order is raised by three, the same offset given to the attached
				// shapes below.
				SpriteRenderer s_child_sr  = go.transform.Find("Enter").GetComponent<SpriteRenderer>();
				s_child_sr.sortingOrder += 3;
				GameObject nextGO = go;
				GameObject point = new GameObject("point");
				point.transform.parent = nextGO.transform;
				// The point child takes the local offset the matching region's anchor has inside
				// the diagram, so the attached shapes sit on the piece where that region's
				// contents appear.
				point.transform.localPosition = downGo.transform.Find ("Circle/" + nextGO.transform.name + "/GameObject").localPosition;
				//下面放入需要對應的圖形
				int shapeNum = shapeNumArr [j];
				// The shape group is named by its shape-set number and becomes the piece's last
				// child. MouseDown compares that name with the piece's name.
				go = new GameObject (shapeNum.ToString());
				
				go.transform.position = point.transform.position;


				if(circleType == 3){
					if (shapeNum <= 3) {
						GameObject shape = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr [shapeNum - 1]).gameObject);
						shape.transform.parent = go.transform;
						shape.transform.localPosition = Vector3.zero;
						SpriteRenderer sr = shape.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
					} else if (shapeNum <= 6) {
						int shapeNum1,shapeNum2;
						if(shapeNum != 6){
							shapeNum1 = shapeNum - 3;
							shapeNum2 = shapeNum -2;
						}else{
							shapeNum1 = shapeNum-5;
							shapeNum2 = shapeNum-3;
						}
						GameObject second = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[shapeNum1-1]).gameObject);
						second.transform.position = new Vector3 (go.transform.position.x
						                                         , go.transform.position.y + second.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						second.transform.parent = go.transform;
						SpriteRenderer sr = second.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
						GameObject forth = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[shapeNum2-1]).gameObject);
						forth.transform.position = new Vector3 (go.transform.position.x
						                                        , go.transform.position.y - forth.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						forth.transform.parent = go.transform;
						sr = forth.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
					} else {
						GameObject first = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[0]).gameObject);
						first.transform.position = new Vector3 (go.transform.position.x - first.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
						                                        , go.transform.position.y + first.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						first.transform.parent = go.transform;
						SpriteRenderer sr = first.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
						GameObject second = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[1]).gameObject);
						second.transform.position = new Vector3 (go.transform.position.x + second.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
						                                         , go.transform.position.y + second.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						second.transform.parent = go.transform;
						sr = second.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
						GameObject third = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[2]).gameObject);
						third.transform.position = new Vector3 (go.transform.position.x
						                                        , go.transform.position.y - third.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						sr = third.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;

						third.transform.parent = go.transform;
					}
				}else{
					if (shapeNum <= 2) {
						GameObject shape = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[shapeNum-1]).gameObject);
						shape.transform.parent = go.transform;
						shape.transform.localPosition = Vector3.zero;
						SpriteRenderer sr = shape.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
					} else {
						GameObject first = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[0]).gameObject);
						first.transform.position = new Vector3 (go.transform.position.x
						                                        , go.transform.position.y + first.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						first.transform.parent = go.transform;
						SpriteRenderer sr = first.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
						GameObject second = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[1]).gameObject);
						second.transform.position = new Vector3 (go.transform.position.x
						                                         , go.transform.position.y - second.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						second.transform.parent = go.transform;
						sr = second.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
					}
				}
				go.transform.parent = nextGO.transform;
			} else if (m_currentLevel == 3) {
				// Level 3: the region piece, with its own polygon collider disabled, is wrapped in
				// a copy of OneUp. The wrapper carries the region name, a 2.1 box collider and the
				// mouse component.
				go = GameObject.Instantiate (Section_Prefab.transform.Find ("Sprite_" + circleType.ToString() + "/" + circleNumArr [j].ToString ()).gameObject);
				go.transform.localScale = Section_Prefab.transform.Find ("Sprite_" + circleType.ToString()).localScale;
				go.transform.parent = upGo.transform.Find("P_g");
				go.transform.name = circleNumArr [j].ToString ();
				go.transform.position = new Vector3 (positionX, positionY, 0f);
				OnMouseAction m_mouseAction = go.AddComponent<OnMouseAction> ();
				SpriteRenderer s_child_sr  = go.transform.Find("Enter").GetComponent<SpriteRenderer>();
				s_child_sr.sortingOrder += 3;
				go.transform.GetComponent<PolygonCollider2D>().enabled = false;
				GameObject c_go = GameObject.Instantiate(Section_Prefab.transform.Find("OneUp").gameObject);
				c_go.transform.name = go.transform.name;
				c_go.transform.position = go.transform.position;
				c_go.AddComponent<BoxCollider2D>().size = new Vector2(2.1f,2.1f);
				c_go.AddComponent<OnMouseAction>();
				c_go.transform.parent = upGo.transform.Find("P_g");

				go.transform.parent = c_go.transform;
				GameObject nextGO = go;
				GameObject point = new GameObject("point");
				point.transform.parent = nextGO.transform;
				point.transform.localPosition = downGo.transform.Find ("Circle/" + nextGO.transform.name + "/GameObject").localPosition;
				// Renamed SH only after its region name was used for the anchor lookup.
				// StartAnimation reaches the piece as SH and its highlight as SH/Enter.
				go.transform.name = "SH";
				//下面放入需要對應的圖形
				int shapeNum = shapeNumArr [j];
				go = new GameObject (shapeNum.ToString());
				
				go.transform.position = point.transform.position;
				
				
				// Same shape-set layout as level 2, attached under the SH piece.
				if(circleType == 3){
					if (shapeNum <= 3) {
						GameObject shape = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr [shapeNum - 1]).gameObject);
						shape.transform.parent = go.transform;
						shape.transform.localPosition = Vector3.zero;
						SpriteRenderer sr = shape.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
					} else if (shapeNum <= 6) {
						int shapeNum1,shapeNum2;
						if(shapeNum != 6){
							shapeNum1 = shapeNum - 3;
							shapeNum2 = shapeNum -2;
						}else{
							shapeNum1 = shapeNum-5;
							shapeNum2 = shapeNum-3;
						}
						GameObject shapeGO = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[shapeNum1-1]).gameObject);
						shapeGO.transform.position = new Vector3 (go.transform.position.x
						                                         , go.transform.position.y + shapeGO.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						shapeGO.transform.parent = go.transform;
						SpriteRenderer sr = shapeGO.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
						GameObject shapeGO1 = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[shapeNum2-1]).gameObject);
						shapeGO1.transform.position = new Vector3 (go.transform.position.x
						                                        , go.transform.position.y - shapeGO1.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						shapeGO1.transform.parent = go.transform;
						sr = shapeGO1.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
					} else {
						GameObject first = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[0]).gameObject);
						first.transform.position = new Vector3 (go.transform.position.x - first.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
						                                        , go.transform.position.y + first.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						first.transform.parent = go.transform;
						SpriteRenderer sr = first.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
						GameObject second = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[1]).gameObject);
						second.transform.position = new Vector3 (go.transform.position.x + second.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
						                                         , go.transform.position.y + second.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						second.transform.parent = go.transform;
						sr = second.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
						GameObject third = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[2]).gameObject);
						third.transform.position = new Vector3 (go.transform.position.x
						                                        , go.transform.position.y - third.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						sr = third.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
						
						third.transform.parent = go.transform;
					}
				}else{
					if (shapeNum <= 2) {
						GameObject shape = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[shapeNum-1]).gameObject);
						shape.transform.parent = go.transform;
						shape.transform.localPosition = Vector3.zero;
						SpriteRenderer sr = shape.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
					} else {
						GameObject first = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[0]).gameObject);
						first.transform.position = new Vector3 (go.transform.position.x
						                                        , go.transform.position.y + first.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						first.transform.parent = go.transform;
						SpriteRenderer sr = first.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
						GameObject second = GameObject.Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeNameArr[1]).gameObject);
						second.transform.position = new Vector3 (go.transform.position.x
						                                         , go.transform.position.y - second.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
						second.transform.parent = go.transform;
						sr = second.transform.GetComponent<SpriteRenderer>();
						sr.sortingOrder += 3;
					}
				}
				go.transform.parent = nextGO.transform;
			}
		}
	}
    /// <summary>
    /// A touch "down" both enters and arms the object. "up" and "exit" act only on the object the
    /// touch went down on, so lifting a finger over a different object does nothing.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString) {
        if (eventString == "down") {
            MouseEnter(sender);
        }
        if (eventString == "up" && m_obj == sender) {
            MouseDown(sender);
        }
        if (eventString == "exit" && m_obj == sender) {
            MouseExit(sender);
        }
    }

    /// <summary>
    /// Order matters: an animation swallows every event, the base class sees the rest first and may
    /// set p_blocked, the redo button acts on press, and status-bar children get no game handling.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
        if (m_duringAnimation)
            return;

        base.MouseActions(sender, eventString);

        if(p_blocked)
            return;

        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform)
            return;

        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions(sender, eventString);
        } else if (eventString == "enter") {
            MouseEnter(sender);
        } else if (eventString == "up" && m_isDown) {
            MouseDown(sender);
        } else if (eventString != "down") {
            MouseExit(sender);
        }

    }
	/// <summary>
	/// Judges a drop at levels 0-2 or a click at level 3. A hit snaps moveGo onto the answer target
	/// and starts StartAnimation; a miss hides the highlight and sends moveGo back to o_p.
	/// </summary>
	void MouseDown(GameObject sender) {
		if (m_currentLevel < 3) {

			isMove = false;
			Vector3 arriveRect = downGo.transform.Find ("Circle/" + rightNameArr [m_currentTest].ToString ()).position;
			if (m_currentLevel == 0) {
				Vector3 moveV = moveGo.transform.position;
				// Level 0 hit test: the piece's centre must lie within one full sprite width and
				// height of the answer region, and its name must equal the answer. For example, a
				// 2-unit-wide piece may land up to 2 units left or right of the region.
				float parameter = Mathf.Abs (moveV.x - arriveRect.x);
				Vector3 scale = moveGo.transform.GetComponent<SpriteRenderer> ().bounds.size;
				if (parameter <= scale.x) {
					moveV = moveGo.transform.position;
					parameter = Mathf.Abs (moveV.y - arriveRect.y);
					scale = moveGo.transform.GetComponent<SpriteRenderer> ().bounds.size;
					if (parameter <= scale.y && moveGo.transform.name == rightNameArr [m_currentTest].ToString ()) {
						moveGo.transform.position = arriveRect;
						sender.transform.Find ("Enter").gameObject.SetActive (false);
						StartCoroutine (StartAnimation (sender));
					}else {
						sender.transform.Find ("Enter").gameObject.SetActive (false);
						moveGo.transform.position = o_p;
					}
				}else {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					moveGo.transform.position = o_p;
				}

			}else if (m_currentLevel == 1) {
				// Level 1 aims at the region's anchor with a fixed 0.5-unit tolerance on each
				// axis. On a hit the card snaps there and the anchor object is deactivated.
				arriveRect = downGo.transform.Find ("Circle/" + rightNameArr [m_currentTest].ToString () + "/GameObject").position;
				Vector3 moveV = moveGo.transform.position;
				if (Mathf.Abs (moveV.x - arriveRect.x) <= 0.5f) {
					moveV = moveGo.transform.position;
					if (Mathf.Abs (moveV.y - arriveRect.y) <= 0.5f && moveGo.transform.name == rightNameArr [m_currentTest].ToString ()) {
						moveGo.transform.position = arriveRect;
						downGo.transform.Find ("Circle/" + rightNameArr [m_currentTest].ToString () + "/GameObject").gameObject.SetActive (false);

						StartCoroutine (StartAnimation (sender));
	
					} else {
						moveGo.transform.position = o_p;
					}
				} else {
					moveGo.transform.position = o_p;
				}
			} else {
				bool isTrue = false;
				// Level 2 also requires the shapes to match. isTrue is overwritten for each child,
				// so only the last child counts: the shape group BuildSectionUI attached last,
				// named by its shape-set number.
				foreach (Transform child in moveGo.transform) {
					if (child.name == moveGo.transform.name) {
						isTrue = true;
					}else{
						isTrue = false;
					}
				}
				if (Mathf.Abs (moveGo.transform.position.x - arriveRect.x) <= moveGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x) {
					if (Mathf.Abs (moveGo.transform.position.y - arriveRect.y) <= moveGo.transform.GetComponent<SpriteRenderer> ().bounds.size.y && moveGo.transform.name == rightNameArr [m_currentTest].ToString () && isTrue == true) {
						moveGo.transform.position = arriveRect;
						sender.transform.Find ("Enter").gameObject.SetActive (false);
						StartCoroutine (StartAnimation (sender));
					}else {
						sender.transform.Find ("Enter").gameObject.SetActive (false);
						moveGo.transform.position = o_p;
					}
				}else {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					moveGo.transform.position = o_p;
				}
			}
		} else {
			isMove = false;
			Vector3 arriveRect = downGo.transform.Find ("Circle/" + rightNameArr [m_currentTest].ToString ()).position;
			StartCoroutine (StartAnimation (sender));
		}



	}
	
	/// <summary>
	/// Undoes MouseEnter's hover state, unless a drag is under way (isMove), in which case the grab
	/// survives the pointer leaving.
	/// </summary>
	void MouseExit (GameObject sender) {
		if (m_currentLevel < 3) {
			if (!isMove) {
				m_isDown = false;
				if (m_currentLevel == 0 ) {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
				} else if (m_currentLevel == 1) {
					sender.transform.localScale = new Vector3 (1.6f, 1.6f, 0);
				} else{
					// Level 2 restores the highlight to order 8 and the shapes to order 9, below
					// the 10 and 11 used while hovered.
					sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 8;
					foreach(Transform child in sender.transform){
						if(child.name != "Enter" && child.name != "point"){
							// The shape sprites are grandchildren of the piece, under its shape
							// group; Enter and point are skipped.
							foreach(Transform grandC in child){
							grandC.GetComponent<SpriteRenderer>().sortingOrder = 9;
							}
						}
					}
					sender.transform.localScale = new Vector3 (1.4f, 1.4f, 0);
					sender.transform.Find ("Enter").gameObject.SetActive (false);

				}
			}
		} else {
			// A level 3 wrapper returns to scale 1.42 and is disarmed regardless of isMove.
			m_isDown = false;
			sender.transform.localScale = new Vector3 (1.42f, 1.42f, 0);
			
		}
		// Clearing m_obj makes a later tablet "up" or "exit" on this object do nothing until it is
		// entered again.
		m_obj = null;

	}
	
	/// <summary>
	/// Arms sender as the object to move or select, and records its start position in o_p for a
	/// failed drop. During a drag, a new hover neither steals the grab nor changes visuals, though
	/// m_obj still updates.
	/// </summary>
	void MouseEnter (GameObject sender) {
		m_obj = sender;
		if (m_currentLevel < 3) {
			if (!isMove) {
				m_isDown = true;
				moveGo = sender;
				o_p = moveGo.transform.position;

				if (m_currentLevel == 0) {
					sender.transform.Find ("Enter").gameObject.SetActive (true);
				} else if (m_currentLevel == 1) {
					sender.transform.localScale = new Vector3 (2f, 2f, 0);
				} else{

					// A hovered level 2 piece is raised to orders 10 and 11, above the 8 and 9
					// that MouseExit restores on other pieces.
					sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 10;
					foreach(Transform child in sender.transform){
						if(child.name != "Enter" && child.name != "point"){
							foreach(Transform grandC in child){
								grandC.GetComponent<SpriteRenderer>().sortingOrder = 11;
							}
						}
					}
					sender.transform.localScale = new Vector3 (1.6f, 1.6f, 0);
					sender.transform.Find ("Enter").gameObject.SetActive (true);
				}
			}
		} else {
			m_isDown = true;
			moveGo = sender;
			sender.transform.localScale = new Vector3 (1.6f, 1.6f, 0);
		}
	}

    /// <summary>
    /// Coroutine that plays the outcome and then calls Finish. It sets m_duringAnimation at once
    /// and leaves it set, so input stays blocked until BuildSectionUI runs again. Levels 0-2 only
    /// reach it after MouseDown confirmed a hit and always record success; level 3 is judged here.
    /// </summary>
    IEnumerator StartAnimation(GameObject sender) {

        m_duringAnimation = true;
        if (m_currentLevel < 3) {
            m_isDown = false;
            if (m_currentLevel != 1) {
                sender.transform.Find("Enter").gameObject.SetActive(true);
            }
            // Reparenting to downGo keeps the placed object visible when upGo is deactivated, and
            // makes it ride along when downGo slides.
            sender.transform.parent = downGo.transform;
            

            yield return new WaitForSeconds(0.5f);
            upGo.SetActive(false);            
            // Slides the diagram to y 2 over 0.5 s; the wait that follows matches that duration.
            iTween.MoveTo(downGo, iTween.Hash("y", 2, "time", 0.5f, "easeType", "Linear"));
            yield return new WaitForSeconds(0.5f);
            m_currentTestIsCorrect = true;
        } else {
            m_isDown = false;
            // Level 3: the wrapper is shrunk and moved under parentGo so it outlives the hiding of
            // upGo. Its collider is disabled so it cannot be clicked again.
            sender.transform.localScale = new Vector3(1.4f, 1.4f, 0);
            sender.transform.parent = parentGo.transform;
            sender.GetComponent<BoxCollider2D>().enabled = false;
            upGo.SetActive(false);
            // White and Border are direct children of the OneUp wrapper; hiding them leaves only
            // the region piece and its shapes.
            sender.transform.Find("White").gameObject.SetActive(false);
            sender.transform.Find("Border").gameObject.SetActive(false);

            if (m_currentLevel != 1) {
                sender.transform.Find("SH/Enter").gameObject.SetActive(true);
            } else {
                downGo.transform.Find("Circle/" + rightNameArr[m_currentTest].ToString() + "/GameObject").gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.5f);

            Vector3 arriveRect;
            if (m_currentLevel != 1)
                arriveRect = downGo.transform.Find("Circle/" + rightNameArr[m_currentTest].ToString()).position;
            else
                arriveRect = downGo.transform.Find("Circle/" + rightNameArr[m_currentTest].ToString() + "/GameObject").position;

            // Glides to the answer region over 0.7 s; the 1 s wait below lets the move finish
            // before judging.
            iTween.MoveTo(sender, iTween.Hash("position", arriveRect, "easeType", "Linear", "time", 0.7f));

            if (m_currentLevel == 1) {
                iTween.ScaleTo(sender.transform.Find("SH").gameObject, iTween.Hash("x", 1f/sender.transform.localScale.x, "y", 1f/sender.transform.localScale.y, "easeType", "Linear", "time", 0.7f));
            }
            yield return new WaitForSeconds(1f);
            // Same last-child check as in MouseDown. The shape group is the last child of SH, so
            // isTrue says whether its shape-set number equals the wrapper's region number.
            bool isTrue = false;
            foreach (Transform child in sender.transform.Find("SH")) {
                if (child.name == sender.name) {
                    isTrue = true;
                } else {
                    isTrue = false;
                }
            }
            if(m_currentLevel < 2){
                isTrue = true;
            }
            // Right only when both the region name and the shape set match the answer. A correct
            // piece joins downGo and slides up with the diagram.
            if (sender.name == rightNameArr[m_currentTest].ToString() && isTrue == true) {
                sender.transform.parent = downGo.transform;
                m_currentTestIsCorrect = true;
                iTween.MoveTo(downGo, iTween.Hash("y", 2, "time", 0.5f, "easeType", "Linear"));
                yield return new WaitForSeconds(0.5f);
            } else {
                // Wrong: the highlight flashes red three times at 0.2 s steps and ends red. The
                // piece then drops to the ground's top edge (ground y plus half its height) while
                // the diagram slides away.
                m_currentTestIsCorrect = false;
                if (m_currentLevel != 1) {
                    Vector4 o_color = sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().color;

                    sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().color = Color.red;
                    yield return new WaitForSeconds(0.2f);
                    sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().color = o_color;
                    yield return new WaitForSeconds(0.2f);
                    sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().color = Color.red;
                    yield return new WaitForSeconds(0.2f);
                    sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().color = o_color;
                    yield return new WaitForSeconds(0.2f);
                    sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().color = Color.red;
                    yield return new WaitForSeconds(0.2f);

                } else {
                    foreach(Transform child in sender.transform.Find("SH")){
                        child.Find("False").gameObject.SetActive(true);
                    }
                    yield return new WaitForSeconds(0.2f);
                    foreach(Transform child in sender.transform.Find("SH")){
                        child.Find("False").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.2f);
                    foreach(Transform child in sender.transform.Find("SH")){
                        child.Find("False").gameObject.SetActive(true);
                    }
                    yield return new WaitForSeconds(0.2f);
                    foreach(Transform child in sender.transform.Find("SH")){
                        child.Find("False").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.2f);
                    foreach(Transform child in sender.transform.Find("SH")){
                        child.Find("False").gameObject.SetActive(true);
                    }
                    yield return new WaitForSeconds(0.2f);
                }

                iTween.MoveTo(sender, iTween.Hash("y", groundGo.transform.position.y + groundGo.GetComponent<SpriteRenderer>().bounds.size.y / 2, "easeType", "Linear", "time", 0.7f));
                iTween.MoveTo(downGo, iTween.Hash("y", 2, "time", 0.5f, "easeType", "Linear"));
                yield return new WaitForSeconds(1f);
                m_currentTestIsCorrect = false;
                if (m_currentLevel != 1) {
                    // p_beaconMiddle is placed at the x of the fallen piece's left highlight edge,
                    // at y 0.
                    p_beaconMiddle.transform.position = new Vector3(sender.transform.Find("SH/Enter").position.x - sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().bounds.size.x/2, 0, 0);
                } else {
                    p_beaconMiddle.transform.position = new Vector3(sender.transform.position.x, 0, 0);
                }

            }
        }
        // Reached for every level and outcome once the animation ends.
        Finish();

    }

	/// <summary>
	/// Only a correct answer advances m_currentTest, and progress is the share of tests passed: the
	/// first success gives 1/7 ≈ 0.143 and the seventh gives 1.0. A failure leaves the index
	/// unchanged, so a rebuild repeats the same test.
	/// </summary>
	void Finish() {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float parameter = m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (parameter);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure () {
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
		
	}
	
	void UpdatePlayerOnFailure () {
        base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Destroying parentGo removes every object of the previous test, including pieces reparented
	/// under downGo or parentGo. The rebuild then uses the current m_currentTest.
	/// </summary>
	protected override void NewTest() {
        Destroy(parentGo);
        BuildSectionUI();
	}


	/// <summary>
	/// Ignored during an animation. Because the random data was fixed in InitGameVariables and the
	/// index does not change, this rebuilds the very same test after turning the confirm button
	/// off.
	/// </summary>
	void RedoCurrentTest() {
		if (m_duringAnimation)
			return;
		if (m_confirmedResult) {
			MouseExit (m_confirmedResult);
		}

        ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	void InitBarrier() {

	}
}
