/*
 * Runs a run of seven Venn-diagram questions in which the player picks the card that matches the
 * one region switched on in a two- or three-circle diagram. Start loads the section prefab,
 * generates every question's answer and card contents up front in InitGameVariables, then
 * BuildSectionUI instantiates the diagram and a row of clickable cards for m_currentTest. Mouse or
 * touch events go through MouseActions to MouseEnter, MouseExit and MouseDown. A pick starts
 * StartAnimation, which flies the card to the target region, judges it, plays feedback and calls
 * Finish to update the player and status bar. NewTest destroys everything under parentGo and
 * rebuilds the current question from the stored arrays, while m_currentLevel (0, 1 or 2) selects
 * region sprites, shape groups or both on the cards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VennSpacePickShapeManager : SectionManager {
	#region Private Variables
	/// <summary>
	/// Root object created for each question; destroying it in NewTest removes downGo, upGo,
	/// groundGo and any card that StartAnimation reparented under it.
	/// </summary>
	private GameObject parentGo;
	/// <summary>
	/// Container for the card row; the cards hang under its "P_g" child.
	/// </summary>
	private GameObject upGo;
	/// <summary>
	/// Holds the diagram (child "Circle") and is slid to y = 2 after every pick.
	/// </summary>
	private GameObject downGo;
	/// <summary>
	/// Floor sprite; a wrong card is dropped onto its top edge.
	/// </summary>
	private GameObject groundGo;
	private bool isMove = false;
	private GameObject moveGo;
	private Vector3 o_p;
	/// <summary>
	/// Indexed by question; 2 for questions 0-2 and 3 for questions 3-6.
	/// </summary>
	private int[] circleTypeArr;//Circle type
	/// <summary>
	/// Region the player must match: 1-3 with two circles, 1-7 with three.
	/// </summary>
	private int[] rightNameArr;//Right name
	/// <summary>
	/// Per question, n distinct shape ids from 1-3, where entry k is the shape drawn for circle
	/// k+1.
	/// </summary>
	private List<int[]> shapeNameList;//each circle has n shapes.
	/// <summary>
	/// Per question, n+1 region ids shown as sprite cards, used by levels 0 and 2.
	/// </summary>
	private List<int[]> selectionList;
	/// <summary>
	/// Per question, n+1 region ids drawn as shape groups, used by levels 1 and 2.
	/// </summary>
	private List<int[]> shape_sList;
	/// <summary>
	/// Index into every per-question array; Finish advances it only after a correct pick.
	/// </summary>
	private int m_currentTest = 0;
	private bool m_currentTestIsCorrect = false;
	/// <summary>
	/// Set by StartAnimation and cleared only by BuildSectionUI; while it is true, MouseActions and
	/// RedoCurrentTest ignore all input.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Read once from GameController; it decides which arrays InitGameVariables fills and which
	/// card style BuildSectionUI builds.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// Card currently entered or pressed; a release counts as a pick only while this is non-null.
	/// </summary>
	private GameObject m_isDown;
	private GameObject Section_Prefab;
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;
	/// <summary>
	/// Number of questions; it sizes the answer arrays and is the denominator of the progress
	/// fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;
	#endregion

	#region Mono
	/// <summary>
	/// The order matters: LoadAssetBundle must set Section_Prefab, and InitGameVariables must fill
	/// the arrays, before BuildSectionUI reads both.
	/// </summary>
	void Start () {
		BuildCommonUI();
		
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	#endregion
	#region Build Scene	
	protected override void LoadAssetBundle(){
        // Every template used later (DownBg, UpBg, Ground, Circle_n, Sprite_n, Shape/…, OneUp) is
        // found by path under this one prefab.
        Section_Prefab = p_assetBundle.LoadAsset< GameObject >("Section1_Prefab");
    }

	/// <summary>
	/// Generates all seven questions in one pass, so a rebuild after a failure or a redo shows
	/// exactly the same question again.
	/// </summary>
	protected override void InitGameVariables(){

		m_currentLevel = GameController.Instance.currentLevel;
		circleTypeArr = new int[m_maxTest];
		rightNameArr = new int[m_maxTest];//Right name
		selectionList = new List<int[]>();//Selcetions of the level 0 or level 2
		shapeNameList = new List<int[]>();//Shapes in ball of level 1 or level 2
		shape_sList= new List<int[]>();//Shapeds in selection of level 1 or level 2
		
		for (int i=0; i<m_maxTest; i++) 
		{
			// Questions 0-2 use two circles and questions 3-6 use three.
			if (i < 3) {
				circleTypeArr [i] = 2;
			}else {
				circleTypeArr [i] = 3;
			}	
			if (circleTypeArr [i] == 2) {
				// The integer Random.Range excludes its upper bound, so (1, 4) yields 1-3 and (1,
				// 8) yields 1-7.
				rightNameArr [i] = Random.Range (1, 4);//Circle 2,name:1-3
			}else {
				rightNameArr [i] = Random.Range (1, 8);//Circle 3,name:1-7
			}

			// Card list for the sprite-card levels; slot 0 starts as the answer before the partial
			// shuffle below.
			if (m_currentLevel == 0 || m_currentLevel == 2) {
				int[] arrOne = new int[circleTypeArr [i] + 1];//2+1 or 3+1
				List<int> cloneList = new List<int> ();
				for (int j = 1; j <= circleTypeArr[i]*circleTypeArr[i]-(circleTypeArr[i]-1); j++) {//1-(2*2-(2-1))=3 or 1-(3*3-(3-1))=7
					cloneList.Add (j);
				}
				// The answer is taken out of the pool so no distractor can repeat it.
				cloneList.Remove (rightNameArr [i]);

				arrOne [0] = rightNameArr [i];
				// Level 0 draws n distinct distractors, removing each after it is drawn. Example
				// with two circles and answer 2: the pool is {1,3}, so arrOne becomes [2,1,3] or
				// [2,3,1].
				if(m_currentLevel == 0){
					for (int j = 1; j < circleTypeArr [i] + 1; j++) {
						arrOne [j] = cloneList [Random.Range (0, cloneList.Count)];
						cloneList.Remove (arrOne [j]);
					}
				}else{
					// Level 2 puts the answer in two slots and one distractor in the rest,
					// duplicated into slot 3 for three circles, e.g. [5,5,2,2]. The cards then
					// differ only by their shape group, which StartAnimation also checks.
					arrOne[1] = rightNameArr [i];
					arrOne[2] = cloneList[Random.Range (0, cloneList.Count)];
					if(arrOne.Length==4){
						arrOne[3] = arrOne[2];
					}
				}
				// Only slots 0 and 1 are swapped with a random slot at or after them, so this is a
				// partial shuffle and the last slot is moved only when one of those swaps hits it.
				for (int j = 0; j < 2; j++) {
					int rand = Random.Range (j, arrOne.Length);
					int tmp = arrOne [j];
					arrOne [j] = arrOne [rand];
					arrOne [rand] = tmp;
				}

				selectionList.Add (arrOne);
				arrOne = null;
				cloneList = null;
			}

			// Shape data for the shape levels: which shape marks each circle, and which regions
			// the shape-group cards show.
			if (m_currentLevel == 1 || m_currentLevel == 2) {
				List<int> shapeClone= new List<int> ();
				int[] shape = new int[circleTypeArr [i]];
				for (int j = 1; j <= 3; j++) {	
					shapeClone.Add (j);
				}
				// Draws n distinct shape ids from {1,2,3} without replacement; with three circles
				// all three appear in random order.
				for (int k = 0; k < circleTypeArr [i]; k++) {
					shape [k] = shapeClone [Random.Range (0, shapeClone.Count)];
					shapeClone.Remove (shape [k]);
				}
				shapeNameList.Add (shape);

				shapeClone = new List<int> ();
				int[] shape_s = new int[circleTypeArr [i] + 1];//2+1 or 3+1
				for (int j = 1; j <= circleTypeArr[i]*circleTypeArr[i]-(circleTypeArr[i]-1); j++) {//1-(2*2-(2-1))=3 or 1-(3*3-(3-1))=7
					shapeClone.Add (j);
				}
				shapeClone.Remove (rightNameArr [i]);
				// With three circles, region 7 is dropped from the distractor pool unless it is
				// the answer. The pool holds 6 after removing the answer, and 6 > 4 leaves at
				// least n distractors. With two circles the pool holds 2, the check fails, and 7
				// is not in the pool anyway.
				if (rightNameArr [i] != 7 && shapeClone.Count > (circleTypeArr [i] + 1)) {
					shapeClone.Remove (7);
				}
				// The answer goes first, followed by n distinct distractors, each removed from the
				// pool after it is drawn.
				shape_s [0] = rightNameArr [i];
				for (int j = 1; j < circleTypeArr [i] + 1; j++) {
					shape_s [j] = shapeClone [Random.Range (0, shapeClone.Count)];
					shapeClone.Remove (shape_s [j]);
				}
				for (int j = 0; j < 2; j++) {
					int rand = Random.Range (j, shape_s.Length);
					int tmp = shape_s [j];
					shape_s [j] = shape_s [rand];
					shape_s [rand] = tmp;
				}
				shape_sList.Add (shape_s);
				shape_s = null;
				shapeClone = null;
			}

			// Level 2 moves the answer in both arrays to the same random slot, so one card carries
			// both the correct region sprite and the correct shape group.
			if (m_currentLevel == 2) {
				int[] selection = selectionList [i];
				int[] shape_s = shape_sList [i];
				int position = Random.Range (0, circleTypeArr [i] + 1);
				for (int j = 0; j < circleTypeArr [i] + 1; j++) {
					// Each hit swaps the answer into slot `position`, and later hits on that slot
					// change nothing. Example: selection [5,2,5,2] with answer 5 and position 1
					// ends as [2,5,5,2].
					if (selection [j] == rightNameArr [i]) {
						selection [j] = selection [position];
						selection [position] = rightNameArr [i];
					}
					if (shape_s [j] == rightNameArr [i]) {
						shape_s [j] = shape_s [position];
						shape_s [position] = rightNameArr [i];
					}
					if (rightNameArr [i] != 7 && shape_s [j] == 7) {
						for (int k = 0; k < selection.Length; k++) {
							if (selection [k] < 4 || selection [k] > 6) {
								shape_s [j] = shape_s [k];
								shape_s [k] = 7;
								break;
							} 
						}
					}
				}
			}
		}
    }

	private void InitAllfont(){
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
	}
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
    }

    /// <summary>
    /// Builds the scene for m_currentTest from the pre-generated arrays. Clearing m_duringAnimation
    /// here is what re-enables input after each pick.
    /// </summary>
    protected override void BuildSectionUI(){

		//Initialize the player postion of this section
		p_player.transform.position = new Vector3(-9f, -3.04f, 0f);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset< Sprite >("Section1_Bg");

		m_duringAnimation = false;
		isMove = false;
		// Everything created below is parented (directly or indirectly) under this object so
		// NewTest can remove it with one Destroy.
		parentGo = new GameObject ("Parent");

		//DownGo
		downGo = Instantiate (Section_Prefab.transform.Find ("DownBg").gameObject);
		downGo.transform.parent = parentGo.transform;

		//UpGo
		upGo = Instantiate (Section_Prefab.transform.Find ("UpBg").gameObject);
		// Only upGo's role as a container for the card row under "P_g" is used here; its own
		// sprite and its Up/Down children are hidden.
		upGo.GetComponent<SpriteRenderer> ().enabled = false;
		upGo.transform.Find ("Up").gameObject.SetActive (false);
		upGo.transform.Find ("Down").gameObject.SetActive (false);
		upGo.transform.parent = parentGo.transform;

		//GroundGo
		groundGo = Instantiate (Section_Prefab.transform.Find ("Ground").gameObject);
		groundGo.transform.parent = parentGo.transform;

		//Merge from build level1 and level2
		int circleType = circleTypeArr [m_currentTest];
		int rightName = rightNameArr [m_currentTest];
		GameObject circle = Instantiate (Section_Prefab.transform.Find ("Circle_" + circleType).gameObject);
		circle.transform.name = "Circle";
		circle.transform.parent = downGo.transform;
		circle.transform.localPosition = Vector3.zero;
		// Only the answer region's child is switched on. The shapes placed below and
		// StartAnimation locate the target by this same numeric child name.
		circle.transform.Find (rightName + "").gameObject.SetActive (true);//make sure which one is right,open its canvas

		// The cards span x from -scale to +scale in n+1 equal slots: two circles give a slot width
		// of 14/3 ≈ 4.67, and three circles give 3.5.
		float scale = 7f;
		float timer = scale * 2 / (circleType + 1);

		int[] selection = null;
		int[] shapeName = null;
		int[] shape_s = null;
		//Level 2 or Level 1
		if (m_currentLevel != 0) {
			shapeName = shapeNameList [m_currentTest];
			shape_s = shape_sList [m_currentTest];
			//Initialize the shape on venncircle
			if (circleType == 3) {
				// Circle i's shape goes to its anchor "i/GameObject". For the circle whose number
				// equals the answer (only possible when the answer is 1-3), the else branch
				// instead clusters all three shapes around the centre anchor "7/GameObject".
				for(byte i=1;i<=3;i++){
					if(i!=rightName){
						//Shape
						GameObject ship = Instantiate (Section_Prefab.transform.Find ("Shape/" + (shapeName [i - 1]).ToString()).gameObject);
						Vector3 ship_pos = circle.transform.Find (i + "/GameObject").position;
						ship.transform.position = ship_pos;
						// All diagram shapes are parented under the answer region's child, the one
						// activated above.
						ship.transform.parent = circle.transform.Find (rightName + "");
					}else{
						GameObject target = circle.transform.Find ("7/GameObject").gameObject;
						GameObject ship1 = Instantiate (Section_Prefab.transform.Find ("Shape/" + (shapeName [0]).ToString()).gameObject);
						// Offsets of half the sprite size put shape 0 up-left, shape 1 up-right
						// and shape 2 below the anchor point.
						ship1.transform.position =new Vector3( target.transform.position.x - ship1.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2,
							target.transform.position.y + ship1.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);

						GameObject ship2 = Instantiate (Section_Prefab.transform.Find ("Shape/" + (shapeName [1]).ToString()).gameObject);
						ship2.transform.position =new Vector3( target.transform.position.x + ship2.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2,
							target.transform.position.y + ship2.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);


						GameObject ship3 = Instantiate (Section_Prefab.transform.Find ("Shape/" + (shapeName [2]).ToString()).gameObject);
						ship3.transform.position =new Vector3( target.transform.position.x,
							target.transform.position.y - ship3.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);

						target = circle.transform.Find (rightName + "").gameObject;

						ship1.transform.parent = target.transform;
						ship2.transform.parent = target.transform;
						ship3.transform.parent = target.transform;
					}
				}
			} else {
				// Two-circle version: the centre region is 3, and the two shapes are stacked above
				// and below its anchor.
				for(byte i=1;i<=2;i++){
					if(i!=rightName){
						//Shape
						GameObject ship = Instantiate (Section_Prefab.transform.Find ("Shape/" + (shapeName [i - 1]).ToString()).gameObject);
						Vector3 ship_pos = circle.transform.Find (i + "/GameObject").position;
						ship.transform.position = ship_pos;
						ship.transform.parent = circle.transform.Find (rightName + "");

					}else{
						GameObject target = circle.transform.Find ("3/GameObject").gameObject;
						GameObject ship1 = Instantiate (Section_Prefab.transform.Find ("Shape/" + (shapeName [0]).ToString()).gameObject);
						ship1.transform.position =new Vector3( target.transform.position.x,
							target.transform.position.y + ship1.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);

						GameObject ship3 = Instantiate (Section_Prefab.transform.Find ("Shape/" + (shapeName [1]).ToString()).gameObject);
						ship3.transform.position =new Vector3( target.transform.position.x,
							target.transform.position.y - ship3.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);

						target = circle.transform.Find (rightName + "").gameObject;

						ship1.transform.parent = target.transform;
						ship3.transform.parent = target.transform;
					}
				}
			}
		}
		//Level 0 or Level 2
		if (m_currentLevel != 1) {
			selection = selectionList [m_currentTest];
		}
		//Init sprite On upGo
		for (var i=0; i<circleType+1; i++) {
			
			// Slot centre: with three circles, i = 0..3 gives x = -5.25, -1.75, 1.75, 5.25.
			float name_x = -scale + (i + 0.5f) * timer;
			float name_y = upGo.transform.position.y;
			
			if(m_currentLevel==0){
				// The visible sprite is named after its region id. It then goes inside a "OneUp"
				// tile whose BoxCollider2D takes the clicks, because the sprite's own
				// PolygonCollider2D is disabled.
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Sprite_" + circleType + "/" + selection [i]).gameObject);
				go.transform.localScale= Section_Prefab.transform.Find ("Sprite_" + circleType).localScale;
				go.transform.name = selection [i].ToString ();
				go.transform.position = new Vector3 (                
					name_x,    
					name_y,    
					0.0F
				);
			
				go.AddComponent<OnMouseAction> ();
				go.transform.GetComponent<PolygonCollider2D> ().enabled = false;
			
				// The tile keeps the region id as its name, and StartAnimation compares that name
				// with the answer.
				GameObject goBack = Instantiate (Section_Prefab.transform.Find ("OneUp").gameObject);
				goBack.name = go.name;
				goBack.transform.position = go.transform.position;
				goBack.AddComponent<BoxCollider2D> ().size = new Vector2 (2.1f, 2.1f);
				goBack.AddComponent<OnMouseAction> ();
				goBack.transform.parent = upGo.transform.Find ("P_g");
				go.transform.parent = goBack.transform;
				// Renamed "SH" so StartAnimation can find "SH/Enter" under the tile.
				go.name = "SH";
			}
			// Level 1 cards show a shape group instead of a region sprite; an empty holder becomes
			// the tile's "SH" child and receives the shapes.
			if(m_currentLevel==1){
				int shpName=shape_s[i];
				GameObject empty = new GameObject (shpName.ToString ());
				//Used as mark(5,6,7) and moveGo in level1
				empty.transform.position = new Vector3 (                
					name_x,    
					name_y,    
					0.0F
				);
				GameObject goBack = Instantiate (Section_Prefab.transform.Find ("OneUp").gameObject);
				goBack.name = empty.name;
				goBack.transform.position = empty.transform.position;
				goBack.AddComponent<BoxCollider2D> ().size = new Vector2 (2.1f, 2.1f);
				goBack.AddComponent<OnMouseAction> ();
				goBack.transform.parent = upGo.transform.Find ("P_g");
				empty.transform.parent = goBack.transform;
				empty.name = "SH";
				//Create Shape
				if(circleType==3){
					// Region id to shapes: 1-3 draws that circle's single shape, 4 draws circles 1
					// and 2, 5 draws circles 2 and 3, 6 draws circles 1 and 3, and 7 draws all
					// three.
					if(shpName<=3){
						GameObject go = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[shpName - 1].ToString()).gameObject);
						go.transform.parent = empty.transform;
						go.transform.localPosition = Vector3.zero;
						SpriteRenderer render = go.transform.GetComponent<SpriteRenderer> ();
						// The sorting order is raised by one so the shape draws above the tile.
						render.sortingOrder = render.sortingOrder + 1;
					}else if(shpName<=6){
						int shp1,shp2;
						// Example: shpName 5 gives shp1 = 2 and shp2 = 3, while shpName 6 gives 1
						// and 3.
						if(shpName!=6){
							shp1=shpName-3;
							shp2=shpName-2;
						}else{
							shp1=shpName-5;
							shp2=shpName-3;
						}

						GameObject go = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[shp1 - 1].ToString()).gameObject);
						go.transform.position =new Vector3( empty.transform.position.x,
							empty.transform.position.y + go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
						go.transform.parent = empty.transform;
						SpriteRenderer render1 = go.transform.GetComponent<SpriteRenderer> ();
						render1.sortingOrder = render1.sortingOrder + 1;

						GameObject go1 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[shp2 - 1].ToString()).gameObject);
						go1.transform.position =new Vector3( empty.transform.position.x,
							empty.transform.position.y - go1.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
						go1.transform.parent = empty.transform;
						SpriteRenderer render2 = go1.transform.GetComponent<SpriteRenderer> ();
						render2.sortingOrder = render2.sortingOrder + 1;
					}else{
						GameObject go1 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[0].ToString()).gameObject);
						go1.transform.position =new Vector3( empty.transform.position.x - go1.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2,
							empty.transform.position.y + go1.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
						go1.transform.parent = empty.transform;
						SpriteRenderer render1 = go1.transform.GetComponent<SpriteRenderer> ();
						render1.sortingOrder = render1.sortingOrder + 1;

						GameObject go2 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[1].ToString()).gameObject);
						go2.transform.position =new Vector3( empty.transform.position.x + go2.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2,
							empty.transform.position.y + go2.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
						go2.transform.parent = empty.transform;
						SpriteRenderer render2 = go2.transform.GetComponent<SpriteRenderer> ();
						render2.sortingOrder = render2.sortingOrder + 1;

						GameObject go3 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[2].ToString()).gameObject);
						go3.transform.position =new Vector3( empty.transform.position.x,
							empty.transform.position.y - go3.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);

						SpriteRenderer render3 = go3.transform.GetComponent<SpriteRenderer> ();
						render3.sortingOrder = render3.sortingOrder + 1;
						go3.transform.parent = empty.transform;
					}
				}else{
					// With two circles, 1-2 draws one shape and 3 (the overlap) draws both.
					if(shpName<=2){
						GameObject go = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[shpName - 1].ToString()).gameObject);
						go.transform.parent = empty.transform;
						go.transform.localPosition = Vector3.zero;
						SpriteRenderer render = go.transform.GetComponent<SpriteRenderer> ();
						render.sortingOrder = render.sortingOrder + 1;
					}else{
						GameObject go1 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[0].ToString()).gameObject);
						go1.transform.position =new Vector3( empty.transform.position.x,
							empty.transform.position.y + go1.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
						go1.transform.parent = empty.transform;
						SpriteRenderer render1 = go1.transform.GetComponent<SpriteRenderer> ();
						render1.sortingOrder = render1.sortingOrder + 1;

						GameObject go2 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[1].ToString()).gameObject);
						go2.transform.position =new Vector3( empty.transform.position.x,
							empty.transform.position.y - go2.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
						go2.transform.parent = empty.transform;
						SpriteRenderer render2 = go2.transform.GetComponent<SpriteRenderer> ();
						render2.sortingOrder = render2.sortingOrder + 1;
					}
				}
				// The holder is enlarged here; StartAnimation later scales it to the reciprocal of
				// the card's scale.
				empty.transform.localScale = new Vector3(1.6f,1.6f,0f);
			}
			// Level 2 cards show the region sprite and overlay the shape group at that region's
			// position inside the sprite.
			if(m_currentLevel==2){
				GameObject go = Instantiate (Section_Prefab.transform.Find ("Sprite_" + circleType + "/" + selection [i]).gameObject);
				go.transform.localScale= Section_Prefab.transform.Find ("Sprite_" + circleType).localScale;
				go.transform.parent = upGo.transform.Find ("P_g");
				go.transform.name = selection [i].ToString ();
				go.transform.position = new Vector3 (                
					name_x,    
					name_y,    
					0.0F
				);

				go.AddComponent<OnMouseAction> ();
				SpriteRenderer render = go.transform.Find("Enter").GetComponent<SpriteRenderer> ();
				// "Enter" is the highlight StartAnimation turns on and flashes red; raising it by
				// 3 keeps it above the tile.
				render.sortingOrder = render.sortingOrder+3;
				go.transform.GetComponent<PolygonCollider2D> ().enabled = false;

				GameObject goBack = Instantiate (Section_Prefab.transform.Find ("OneUp").gameObject);
				goBack.name = go.name;
				goBack.transform.position = go.transform.position;
				goBack.AddComponent<BoxCollider2D> ().size = new Vector2 (2.1f, 2.1f);
				goBack.AddComponent<OnMouseAction> ();
				goBack.transform.parent = upGo.transform.Find ("P_g");
				go.transform.parent = goBack.transform;
				GameObject father = go;
				GameObject dot = new GameObject ("point");
				dot.transform.parent = father.transform;
				// Copies the anchor's local position from the live diagram child named after this
				// region, so the shape group lands where the region sits inside the sprite. This
				// has to run while the sprite still carries the region id as its name, before it
				// is renamed "SH".
				dot.transform.localPosition = downGo.transform.Find ("Circle/" + father.name + "/GameObject").localPosition;
				
				go.name = "SH";
				int shpName=shape_s[i];
				// Named with its shape-group id and appended last under the sprite.
				// StartAnimation's child-name check ends on this last child.
				GameObject empty = new GameObject (shpName.ToString ());
				empty.transform.position = dot.transform.position;
				if(circleType==3){
					if(shpName<=3){
						GameObject go1 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[shpName - 1].ToString()).gameObject);
						go1.transform.parent = empty.transform;
						go1.transform.localPosition = Vector3.zero;
						SpriteRenderer render1 = go1.transform.GetComponent<SpriteRenderer> ();
						// The shapes are raised by 3 to stay above the tile and the sprite.
						render1.sortingOrder = render1.sortingOrder + 3;
					}else if(shpName<=6){
						int shp1,shp2;
						if(shpName!=6){
							shp1=shpName-3;
							shp2=shpName-2;
						}else{
							shp1=shpName-5;
							shp2=shpName-3;
						}
						GameObject go1 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[shp1 - 1].ToString()).gameObject);
						go1.transform.position =new Vector3( empty.transform.position.x,
							empty.transform.position.y + go1.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
						go1.transform.parent = empty.transform;
						SpriteRenderer render1 = go1.transform.GetComponent<SpriteRenderer> ();
						render1.sortingOrder = render1.sortingOrder + 3;

						GameObject go2 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[shp2 - 1].ToString()).gameObject);
						go2.transform.position =new Vector3( empty.transform.position.x,
							empty.transform.position.y - go2.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
						go2.transform.parent = empty.transform;
						SpriteRenderer render2 = go2.transform.GetComponent<SpriteRenderer> ();
						render2.sortingOrder = render2.sortingOrder + 3;
					}else{
						GameObject go1 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[0].ToString()).gameObject);
						go1.transform.position =new Vector3( empty.transform.position.x - go1.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2,
							empty.transform.position.y + go1.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
						go1.transform.parent = empty.transform;
						SpriteRenderer render1 = go1.transform.GetComponent<SpriteRenderer> ();
						render1.sortingOrder = render1.sortingOrder + 3;

						GameObject go2 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[1].ToString()).gameObject);
						go2.transform.position =new Vector3( empty.transform.position.x + go2.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2,
							empty.transform.position.y + go2.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
						go2.transform.parent = empty.transform;
						SpriteRenderer render2 = go2.transform.GetComponent<SpriteRenderer> ();
						render2.sortingOrder = render2.sortingOrder + 3;

						GameObject go3 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[2].ToString()).gameObject);
						go3.transform.position =new Vector3( empty.transform.position.x,
							empty.transform.position.y - go3.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);

						SpriteRenderer render3 = go3.transform.GetComponent<SpriteRenderer> ();
						render3.sortingOrder = render3.sortingOrder + 3;
						go3.transform.parent = empty.transform;
					}
				}else{
					if(shpName<=2){
						GameObject go1 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[shpName - 1].ToString()).gameObject);
						go1.transform.parent = empty.transform;
						go1.transform.localPosition = Vector3.zero;
						SpriteRenderer render1 = go1.transform.GetComponent<SpriteRenderer> ();
						render1.sortingOrder = render1.sortingOrder + 3;
					}else{
						GameObject go1 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[0].ToString()).gameObject);
						go1.transform.position =new Vector3( empty.transform.position.x,
							empty.transform.position.y + go1.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
						go1.transform.parent = empty.transform;
						SpriteRenderer render1 = go1.transform.GetComponent<SpriteRenderer> ();
						render1.sortingOrder = render1.sortingOrder + 3;

						GameObject go2 = Instantiate (Section_Prefab.transform.Find ("Shape/" + shapeName[1].ToString()).gameObject);
						go2.transform.position =new Vector3( empty.transform.position.x,
							empty.transform.position.y - go2.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
						go2.transform.parent = empty.transform;
						SpriteRenderer render2 = go2.transform.GetComponent<SpriteRenderer> ();
						render2.sortingOrder = render2.sortingOrder + 3;
					}
				}
				empty.transform.parent = father.transform;
			}
		}
	}

    /// <summary>
    /// Touch flow: a press highlights the card, a release picks it only if a press is still
    /// recorded, and exit restores only the pressed card.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString) {
        if (eventString == "down") {
            //Highlight the gameobject when the player pressed it
            MouseEnter(sender);
        }
        if (eventString == "up" && m_isDown) {
            m_isDown = null;//Eventhough, the mouse is up, the enter state may be hold the m_isDown
            MouseDown(sender);
        }
        if (eventString == "exit") {
            if (sender == m_isDown) {
                MouseExit(sender);
            }
        }
    }

    /// <summary>
    /// Guards run in order: animation lock, base handling, the blocked flag, the redo button, and
    /// status-bar children (left to the base class). Only after these do card events reach the
    /// tablet or desktop handling.
    /// </summary>
    protected override void MouseActions (GameObject sender, string eventString) {
        if (m_duringAnimation) {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked) {
            return;
        }
        if (sender == p_redo) {
            if (eventString == "down") {
                RedoCurrentTest();
            }
        }
        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }
        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions(sender, eventString);
            return;
        }
		
		// Desktop flow: hovering highlights, releasing after a hover picks, and any other event
		// except "down" restores the card.
		if (eventString == "enter") {
			MouseEnter(sender);
		} else if (eventString == "up" && m_isDown) {
				MouseDown(sender);
		} else if(eventString != "down"){
			//If the MouseExit from the sprite having enter state or player has MouseDown before, go back to the original.
			MouseExit(sender);
		}
	}

	/// <summary>
	/// A pick only starts StartAnimation, which sets the lock that blocks further input.
	/// </summary>
	private void MouseDown(GameObject sender){
		isMove = false;
		Vector3 destination = downGo.transform.Find ("Circle/" + rightNameArr [m_currentTest]).position;
		StartCoroutine (StartAnimation (sender));
	}
	
	private void MouseExit(GameObject sender){
		m_isDown = null;
		// 1.42 is the resting card scale and 1.6 the highlighted one.
		sender.transform.localScale = new Vector3 (1.42f, 1.42f, 0f);
	}

	private void MouseEnter(GameObject sender){
        m_isDown = sender;
        moveGo = sender;
        sender.transform.localScale = new Vector3(1.6f,1.6f,0f);
    }
	
	/// <summary>
	/// Runs one pick to its end: shrink and detach the card, fly it to the target for 0.7 s, judge
	/// it, show success or a flashing failure, then call Finish.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender){
        m_duringAnimation = true;
        m_isDown = null;

        sender.transform.localScale = new Vector3(1.4f,1.4f,0f);
        // The card must leave upGo before upGo is deactivated below, or it would be hidden along
        // with the rest of the row.
        sender.transform.parent = parentGo.transform;

        sender.GetComponent<BoxCollider2D> ().enabled = false;
        upGo.SetActive(false);
        sender.transform.Find ("White").gameObject.SetActive(false);
        sender.transform.Find("Border").gameObject.SetActive(false);
		if(m_currentLevel!=1){
            //Highlight the spotlight
			sender.transform.Find ("SH/Enter").gameObject.SetActive (true);
		}else{
			// Level 1 hides the target region's anchor so the arriving shape group stands in its
			// place.
			downGo.transform.Find("Circle/"+rightNameArr [m_currentTest]+"/GameObject").gameObject.SetActive(false);
		}
		yield return new WaitForSeconds (0.5f);

		Vector3 arriveRect;
		if(m_currentLevel!=1){
			arriveRect=downGo.transform.Find ("Circle/"+rightNameArr [m_currentTest]).position;
		}else{
			arriveRect = downGo.transform.Find ("Circle/"+rightNameArr [m_currentTest] + "/GameObject").position;
        }

		iTween.MoveTo (sender, iTween.Hash ("position", arriveRect, "easeType", "Linear", "time", 0.7f));
		if(m_currentLevel==1){
		GameObject go=sender.transform.Find("SH").gameObject;
			// With a card scale of 1.4, SH scales to 1/1.4 ≈ 0.714, so card × SH comes to 1.0 on
			// arrival instead of 1.4 × 1.6.
			iTween.ScaleTo(go,
				iTween.Hash("x",1/sender.transform.localScale.x,"y",1/sender.transform.localScale.y,
				"easeType", "Linear", "time", 0.7f)
			);
		}
		// The one-second wait covers the 0.7 s move.
		yield return new WaitForSeconds (1.0f);

		bool isTrue=false;
		// Each child overwrites isTrue, so only the last child's result survives, and an empty SH
		// leaves it false. In level 2 the last child is the shape group appended in
		// BuildSectionUI, so isTrue means the shape-group id equals the card's region id.
		foreach(Transform child in sender.transform.Find("SH")){
            if (child.name == sender.name){
				isTrue=true;
            } else {
				isTrue=false;
			}
        }
		// Levels 0 and 1 have no separate shape check, so only the card's name decides.
		if (m_currentLevel < 2) {
			isTrue = true;
		}
        // The tile's name is its region id in levels 0 and 2, and its shape-group id in level 1.
        if (sender.name==rightNameArr[m_currentTest].ToString() && isTrue)
        {
			// Reparented into downGo so the card travels with the diagram as downGo slides to y =
			// 2.
			sender.transform.parent = downGo.transform;
            m_currentTestIsCorrect = true;
			iTween.MoveTo(downGo, iTween.Hash("y",2,"time", 0.5f,"easeType", "Linear"));
			yield return new WaitForSeconds(0.5f);
        }else{
            m_currentTestIsCorrect = false;
            if (m_currentLevel != 1)
            {
                // Flashes the highlight red three times with the original colour between, ending
                // red, over 1.0 s.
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
            }
            else
            {
                // Level 1 toggles the "False" child of each shape in the group on and off, ending
                // with it on.
                foreach (Transform child in sender.transform.Find("SH"))
                {
                    child.Find("False").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                foreach (Transform child in sender.transform.Find("SH"))
                {
                    child.Find("False").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
                foreach (Transform child in sender.transform.Find("SH"))
                {
                    child.Find("False").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                foreach (Transform child in sender.transform.Find("SH"))
                {
                    child.Find("False").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
                foreach (Transform child in sender.transform.Find("SH"))
                {
                    child.Find("False").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
            }
            // The card falls until its pivot reaches the ground sprite's top edge.
            iTween.MoveTo(sender, iTween.Hash("y",groundGo.transform.position.y + groundGo.GetComponent<SpriteRenderer>().bounds.size.y / 2,  "easeType", "Linear", "time", 0.7f));
            iTween.MoveTo (downGo, iTween.Hash("y",2,"time", 0.5f,"easeType", "Linear"));
			yield return new WaitForSeconds (1f);
			m_currentTestIsCorrect = false;
            if (m_currentLevel != 1)
            {
                // The beacon is placed at the left edge of the highlight sprite for levels 0 and
                // 2, or at the card's centre for level 1.
                p_beaconMiddle.transform.position = new Vector3(sender.transform.Find("SH/Enter").position.x - sender.transform.Find("SH/Enter").GetComponent<SpriteRenderer>().bounds.size.x / 2, 0, 0);
            }
            else {
                p_beaconMiddle.transform.position = new Vector3 (sender.transform.position.x, 0f, 0f);
            }
        }
        // m_duringAnimation is still true here; only the next BuildSectionUI clears it.
        Finish();
		
	}

	/// <summary>
	/// On success the question index advances before the progress fraction is computed, e.g. the
	/// third correct pick reports 3/7 ≈ 0.43. On failure m_currentTest is unchanged.
	/// </summary>
	private void Finish(){

		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float pct = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(pct);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
	
	/// <summary>
	/// Only forwards to the base implementation.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Rebuilds from the stored arrays: the same question after a failure, the next one after a
	/// success.
	/// </summary>
	protected override void NewTest(){
		//Destory the parent of whole this section and remove it.
		Destroy (parentGo);
		BuildSectionUI ();
	}
	
	/// <summary>
	/// Ignored while a pick is animating. Otherwise it clears the result and rebuilds the same
	/// question, with the same cards, from the pre-generated data.
	/// </summary>
	private void RedoCurrentTest(){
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


	#endregion
	
	#region Methods

	private void InitBarrier(){

	}


	#endregion
}
