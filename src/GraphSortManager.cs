/*
 * Runs a seven-test sorting game in which numbered walls, each showing its value as stars, must be
 * put in rising order from bottom to top so a screw can climb them, grow and reach a hole.
 * InitGameVariables draws every test's random values and direction up front. BuildSectionUI then
 * builds one test under a single parent object: on levels below 3 the walls are stacked and
 * swapped with arrow buttons, and from level 3 a line graph appears whose circles are clicked in
 * order. Mouse or touch events pass through MouseActions to MouseDown, which starts MoveAnimation
 * for a swap or StartAnimation for the check. StartAnimation plays a success or failure sequence
 * and ends in Finish, which reports to the SectionManager base, and NewTest tears the parent down
 * and rebuilds it. m_duringAnimation holds back input while these coroutines run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class GraphSortManager : SectionManager {

	/// <summary>
	/// Root for everything built for one test (bar background, hole, walls, arrows, graph, screw),
	/// so NewTest can clear the whole test with a single Destroy.
	/// </summary>
	GameObject parentGo;

	//The root parent node
	GameObject holeGo;
	GameObject wallGo;
	GameObject screwGo;

	//Every time the sers drag the wall's number
	int clickNum;
	/// <summary>
	/// Objects that bob in Update, paired by index with isUp; the screw is the only object added in
	/// this code.
	/// </summary>
	List<GameObject> jumpList = new List<GameObject> ();
	List<GameObject> wallList = new List<GameObject> ();
	/// <summary>
	/// One entry per test, filled once in InitGameVariables: two distinct values from 1 to 10 on
	/// levels 0 and 3, three on other levels. A redo reuses the same entry.
	/// </summary>
	List<int[]> numList;
	/// <summary>
	/// Bob direction for each jumpList entry; true moves the object up 0.025 per frame.
	/// </summary>
	List<bool> isUp;
	/// <summary>
	/// Enables bobbing; BuildSectionUI sets it last, and StartAnimation clears it before it takes
	/// over the screw's motion.
	/// </summary>
	bool isJump;
	/// <summary>
	/// Lower bound of the bob, and the height the screw is snapped to before each climb; it starts
	/// at -3.74 and is raised to the screw's new y after each growth step.
	/// </summary>
	float o_y;
	/// <summary>
	/// Bob amplitude: with o_y at -3.74 and hight at 1.2, the screw moves between -3.74 and -2.54.
	/// </summary>
	float hight;
	/// <summary>
	/// Wall values in the order the circles are clicked on graph levels; index 0 becomes the lowest
	/// wall, so the click order is what gets judged.
	/// </summary>
	int[] wallNumArr;

	//All 7 tests
	bool[] isRight;
	/// <summary>
	/// Number of tests per section, and the divisor for progress in Finish.
	/// </summary>
	int m_maxTest = 7;
	/// <summary>
	/// Index into numList and isRight; only a correct answer in Finish advances it.
	/// </summary>
	int m_currentTest;
	/// <summary>
	/// Result passed from StartAnimation to Finish.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions drops all input and RedoCurrentTest does nothing; BuildSectionUI
	/// clears it for each new test.
	/// </summary>
	bool m_duringAnimation;

	//Vectrosity
	Vector2[] linePoints = {Vector2.zero, Vector2.zero};
	/// <summary>
	/// Segments made by drawBundleLines, kept so they can be destroyed before a redraw or when the
	/// graph gives way to walls.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	VectorLine line;
	/// <summary>
	/// Set once the Vectrosity canvas has been switched to world space, so that setup runs only
	/// once.
	/// </summary>
	bool draw;

	int m_currentLevel;
	/// <summary>
	/// Object under the pointer or finger. MouseEnter sets it, and MouseExit and NewTest clear it;
	/// on tablets a release acts only while it is set.
	/// </summary>
	GameObject m_isDown;
	//Prefabs
	GameObject Section_Prefab;

	//iOS part
	GameObject m_iOSConfirmButton;
	GameObject m_confirmedResult;

	void Start()
	{
		BuildCommonUI (); //Base

		LoadAssetBundle ();
		InitAllfont ();
		// Test data must exist before BuildSectionUI, because BuildSectionUI indexes numList and
		// isRight with m_currentTest.
		InitGameVariables ();

		m_currentTest = 0;

		BuildSectionUI ();
	}

	/// <summary>
	/// Moves each bobbing object 0.025 units per frame, so the speed follows the frame rate, and
	/// flips its direction at o_y and o_y + hight. Bobbing pauses while the base reports p_blocked.
	/// </summary>
	void Update () {
		if (isJump && !p_blocked) {
			for (int i=0;i<jumpList.Count;i++) {
				GameObject go = jumpList[i];
				if (isUp[i]) {
					go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y+0.025f, 0);
				} else {
					go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y-0.025f, 0);
				}
				float y = go.transform.position.y;
				if (y >= o_y+hight) {
					isUp[i] = false;
				} else if (y <= o_y) {
					isUp[i] = true;
				}
			}
		}

	}
		
	//SectionManager will actually call this in Awake when this game starts
	//If we call this above (in BuildSectionUI), it will just get a null bundle
	protected override void LoadAssetBundle ()
	{
		// Section_Prefab works as a container: BuildSectionUI and StartAnimation clone its
		// children BarBg, Hole, Wall, Screw, Arrow, Rect and Circle by name.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_Prefab");
	}
		
	/// <summary>
	/// Builds all seven tests at once. Each test gets a direction from Random.Range(0, 2), which
	/// yields 0 or 1, and values drawn without replacement from a pool of 1 to 10. For example, it
	/// picks 4, removes it, then picks from the nine values left.
	/// </summary>
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		numList = new List<int[]> ();
		//Corresponding to 7 tests, ture means it's top-->small, false means it's bottom-->big
		isRight = new bool[m_maxTest];

		for (int i = 0; i < m_maxTest; i++) {
			// Levels 0 and 3 are two-wall tests; every other level uses three walls.
			if (m_currentLevel == 0 || m_currentLevel == 3) {
				int isR = Random.Range (0, 2);
				if (isR == 1) {
					isRight [i] = true;
				} else {
					isRight [i] = false;
				}

				//Two numbers of walls
				List<int> list = new List<int>();
				int[] nums = new int[2];
				for(int j=1;j<=10;j++){
					list.Add(j);
				}
				nums[0] = list[Random.Range(0,list.Count)];
				// Removing the first pick keeps the values distinct, so the strict comparisons in
				// StartAnimation never meet a tie.
				list.Remove(nums[0]);
				nums[1] = list[Random.Range(0,list.Count)];

				numList.Add(nums);
			} else {
				int isR = Random.Range (0, 2);
				if (isR == 1) {
					isRight [i] = true;
				} else {
					isRight [i] = false;
				}
					
				//Three numbers of walls
				List<int> list = new List<int>();
				int[] nums = new int[3];
				for(int j=1;j<=10;j++){
					list.Add(j);
				}
				nums[0] = list[Random.Range(0,list.Count)];
				list.Remove(nums[0]);
				nums[1] = list[Random.Range(0,list.Count)];
				// The second removal leaves eight values for the third pick, so all three differ.
				list.Remove(nums[1]);
				nums[2] = list[Random.Range(0,list.Count)];

				numList.Add(nums);
			}
		}
	}
		
	void InitAllfont(){
		Font font = ResourceManager.Instance.defaultChineseFont;
	}

	void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}

	/// <summary>
	/// Builds one test from numList[m_currentTest] and isRight[m_currentTest]. It also resets the
	/// per-test flags, lists and clickNum, which lets NewTest call it again after destroying
	/// parentGo.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		p_player.transform.position = new Vector3 (-9f, -3.04f, 0f);
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite>("Section3_Bg");
		m_duringAnimation = false;
		isJump = false;
		isUp = new List<bool> ();
		jumpList = new List<GameObject> ();
		wallList = new List<GameObject> ();
		hight = 1.2f;
		clickNum = 0;


		//Init Parent Node
		parentGo = new GameObject ("Parent");
		GameObject vectorGo = GameObject.Instantiate (Section_Prefab.transform.Find ("BarBg").gameObject);
		vectorGo.transform.parent = parentGo.transform;

		//Init Hole
		holeGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Hole").gameObject);
		holeGo.transform.parent = parentGo.transform;

		//Init Walls
		int[] numArr = numList [m_currentTest];
		wallNumArr = new int[numArr.Length];
		// Walls exist from the start only below level 3; graph levels build them later in
		// StartAnimation, from the click order.
		if (m_currentLevel < 3) {
			for (int i = 0; i < numArr.Length; i++) {
				GameObject go = GameObject.Instantiate (Section_Prefab.transform.Find ("Wall").gameObject);
				// The wall's name is its value as text; StartAnimation parses it back with
				// int.Parse for every comparison and growth step, so it must stay numeric.
				go.name = numArr [i].ToString();
				// Turns on stars 1 to N to show the value; a value of 7 lights Star/1 through
				// Star/7.
				for (int j = 1; j <= numArr [i]; j++) {
					go.transform.Find ("Star/" + j.ToString ()).gameObject.SetActive (true);
				}

				float x = 0;
				// Stacks the walls two units apart by index, at y = -1, 1 and 3, so wallList runs
				// from bottom to top. MoveAnimation keeps that order when walls swap.
				float y = -1 + i * 2;
				if (m_currentLevel == 0 || m_currentLevel == 3) {
					x = 0;
				}
				go.transform.position = new Vector3 (x, y, 0);
				go.transform.parent = parentGo.transform;
				wallList.Add (go);
			}
		}
			
		// Named "Screw" so that MouseDown can recognise it and StartAnimation can find it under
		// parentGo on graph levels.
		GameObject screwGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Screw").gameObject);
		screwGo.name = "Screw";
			
		screwGo.transform.parent = parentGo.transform;

		// The screw starts half-transparent; MouseEnter brings the head and foot to full opacity,
		// and MouseExit sets them back to 0.5.
		screwGo.transform.Find ("Head").GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.5f);
		screwGo.transform.Find ("Foot").GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.5f);

		// The screw is clickable only on wall levels; on graph levels the run starts from the last
		// circle click instead.
		if (m_currentLevel < 3) {
			screwGo.AddComponent<BoxCollider2D> ();
			screwGo.AddComponent<OnMouseAction> ();
		}
			
		//Init Screw
		if (isRight [m_currentTest]) {
			// The screw starts on the side isRight picks: x = -6.8 when true, 6.8 when false.
			// StartAnimation later puts the smallest wall nearest this side.
			screwGo.transform.position = new Vector3 (-6.8f, -3.74f, 0f);
		} else {
			screwGo.transform.position = new Vector3 (6.8f, -3.74f, 0f);
		}
		jumpList.Add (screwGo);
		// The bob baseline matches the screw's starting y.
		o_y =  -3.74f;
		isUp.Add (true);

		if (m_currentLevel < 3) {
			//Init Two Direction Arrows between walls
			GameObject arrow_0_1 = GameObject.Instantiate (Section_Prefab.transform.Find ("Arrow").gameObject);
			// The arrow sits at x = 4.7, halfway between the two walls' heights; for walls at -1
			// and 1 that is y = 0.
			arrow_0_1.transform.position = new Vector3 (4.7f, (wallList [0].transform.position.y + wallList [1].transform.position.y) / 2, 0);
			arrow_0_1.transform.parent = parentGo.transform;
			// The name holds the two wallList indices this arrow swaps, and MoveAnimation splits
			// it on '_': "0_1" swaps the bottom and middle walls, "1_2" the middle and top.
			arrow_0_1.name = "0_1";

			// Levels 1 and 2 have a third wall, so they need the second arrow.
			if (m_currentLevel > 0) {
				GameObject arrow_1_2 = GameObject.Instantiate (Section_Prefab.transform.Find ("Arrow").gameObject);
				arrow_1_2.transform.position = new Vector3 (4.7f, (wallList [1].transform.position.y + wallList [2].transform.position.y) / 2, 0);
				arrow_1_2.transform.parent = parentGo.transform;
				arrow_1_2.name = "1_2";
			}
		} else {
			// Graph levels: the values become circles on a polyline inside Rect, and the player
			// picks them in the order they should stand.
			GameObject rect = GameObject.Instantiate (Section_Prefab.transform.Find ("Rect").gameObject);
			rect.name = "Rect";
			rect.transform.position = new Vector3 (0.27f, 2f, 0f);
			rect.transform.parent = parentGo.transform;

			//The params of discuss rectangle
			Vector3 o = rect.transform.Find ("o").position;
			// The graph spans four x steps and ten y steps from its child o, so point i+1 sits in
			// column i+1 and a value n sits n tenths up. If x_max is 4 units right of o, x_step is
			// 1.
			float x_step = (rect.transform.Find ("x_max").position.x - o.x) / 4;
			float y_step = (rect.transform.Find ("y_max").position.y - o.y) / 10;

			//The random points
			List<Vector3> vector = new List<Vector3> ();
			// The point list starts at the origin so the polyline begins at the corner;
			// drawBundleLines reads five points, this one plus four columns.
			vector.Add (o);
			for (int i = 0; i < 4; i++) {
				// Level 3 plots its two values as clickable circles and the other graph levels
				// plot three. The columns left over get a point at a random height, where
				// Random.Range(1, 10) on ints yields 1 to 9.
				if (m_currentLevel == 3) {
					if (i < 2) {
						GameObject circleGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Circle").gameObject);
						circleGo.transform.position = new Vector3 (o.x+(i+1) * x_step, o.y+numArr[i]*y_step, 0);
						circleGo.transform.parent = rect.transform;
						circleGo.AddComponent<BoxCollider2D> ();
						circleGo.AddComponent<OnMouseAction> ();
						// The circle's name carries its value, which MouseDown copies into
						// wallNumArr when it is clicked.
						circleGo.name = numArr[i].ToString();
						vector.Add (circleGo.transform.position);
					} else {
						vector.Add (new Vector3 (o.x + (i + 1) * x_step, o.y + Random.Range(1,10)*y_step, 0));
					}
				} else {
					if (i < 3) {
						GameObject circleGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Circle").gameObject);
						circleGo.transform.position = new Vector3 (o.x+(i+1) * x_step, o.y+numArr[i]*y_step, 0);
						circleGo.transform.parent = rect.transform;
						circleGo.AddComponent<BoxCollider2D> ();
						circleGo.AddComponent<OnMouseAction> ();
						circleGo.name = numArr[i].ToString();
						vector.Add (circleGo.transform.position);
					} else {
						vector.Add (new Vector3 (o.x + (i + 1) * x_step, o.y + Random.Range(1,10)*y_step, 0));
					}
				}

			}
			drawBundleLines (vector);
		}

		// Bobbing begins only once the whole test is in place.
		isJump = true;
	}
		
	/// <summary>
	/// Touch flow: a press highlights and records the object, the release performs the click action
	/// while an object is recorded, and leaving the recorded object clears it. The action therefore
	/// fires on release rather than on press.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if (eventString == "down") {
			MouseEnter (sender);
		}
		if (eventString == "up" && m_isDown) {
			MouseDown (sender);
		}

		if (eventString == "exit" && sender == m_isDown) {
			MouseExit (sender);
		}
	}

	/// <summary>
	/// Input is dropped during animations before the base sees it. The base handler runs next and
	/// may set p_blocked, which stops everything after it.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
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

		// Status bar children are left to the base, so they skip this game's own hover and click
		// handling.
		if (sender.transform.parent == p_statusBar.transform)
			return;

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else if (eventString == "enter") {
			MouseEnter (sender);
		} else if (eventString == "down") {
			MouseDown (sender);
		} else if (eventString == "up") {

		} else {
			MouseExit (sender);
		}
	}

	/// <summary>
	/// Dispatches by what was hit. The screw starts the check, a circle inside Rect records one
	/// step of the click order, and anything else is treated as an arrow and swaps walls. clickNum
	/// counts every call and is reset for each test in BuildSectionUI.
	/// </summary>
	void MouseDown(GameObject sender){
		
		clickNum++;
		if (sender.name == "Screw") {
			StartCoroutine (StartAnimation (sender));
		} else if (sender.transform.parent.name == "Rect") {
			sender.transform.Find ("Num").GetComponent<TextMesh> ().text = clickNum.ToString ();
			sender.transform.GetComponent<BoxCollider2D> ().enabled = false;
			sender.transform.GetComponent<SpriteRenderer> ().color = sender.transform.Find ("Enter").GetComponent<SpriteRenderer> ().color;
			wallNumArr [clickNum - 1] = int.Parse (sender.name);
			// The run starts on the last circle: the second one on level 3, the third one above
			// level 3.
			if (m_currentLevel == 3 && clickNum == 2) {
				StartCoroutine (StartAnimation (sender));
			} else if (m_currentLevel > 3 && clickNum == 3) {
				StartCoroutine (StartAnimation (sender));
			}
		} else {
			StartCoroutine (MoveAnimation (sender));
		}
	}

	/// <summary>
	/// Undoes MouseEnter. It hides the Enter highlight child, or for the screw returns the head and
	/// foot to half alpha, and it forgets m_isDown.
	/// </summary>
	void MouseExit(GameObject sender){
		m_isDown = null;
		if (sender.name != "Screw") {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
		} else if (sender.transform.parent.name == "Rect") {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
		} else {
			sender.transform.Find ("Head").GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.5f);
			sender.transform.Find ("Foot").GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.5f);
		}
	}

	/// <summary>
	/// Records the object for the touch flow and highlights it: other objects show their Enter
	/// child, and the screw goes fully opaque.
	/// </summary>
	void MouseEnter(GameObject sender){
		m_isDown = sender;
		if (sender.name != "Screw") {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
		} else if (sender.transform.parent.name == "Rect") {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
		} else {
			sender.transform.Find ("Head").GetComponent<SpriteRenderer> ().color = Vector4.one;
			sender.transform.Find ("Foot").GetComponent<SpriteRenderer> ().color = Vector4.one;
		}
	}

	//Vectrosity draws line
	void drawBundleLines(List<Vector3> array){
		// Draws the graph as four segments joining array[0] to array[4] in order, each its own
		// VectorLine with width 0.05 and colour (214, 149, 66) over 255, after emptying ListLines.
		// The shared linePoints array is refilled for each segment.
		for(int i=0; i<ListLines.Count; ++i)
			VectorLine.Destroy(ListLines);
		ListLines.Clear();

		for (int i = 0; i < 4; i++) {
			linePoints [0] = new Vector2 (array [i].x, array [i].y);
			linePoints [1] = new Vector2 (array [i + 1].x, array [i + 1].y);
			line = new VectorLine("Line", linePoints, null, 0.05f);
			line.SetColor(new Vector4(214f/255,149f/255,66f/255,255f/255));
			line.Draw();
			ListLines.Add(line);
		}

		// The first time a VectorCanvas exists, it is switched to world space with sorting order
		// 2, so the lines are placed in world coordinates like the sprites; draw stops this from
		// repeating.
		if(GameObject.Find("VectorCanvas") && !draw){
			draw = true;
			GameObject vector = GameObject.Find("VectorCanvas");
			vector.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			vector.GetComponent<Canvas>().sortingOrder = 2;
		}
	}

	/// <summary>
	/// Removes the graph's segments; StartAnimation calls it when the walls replace the graph.
	/// </summary>
	void DestroyLine(){
		for(int i=0; i<ListLines.Count; ++i)
			VectorLine.Destroy(ListLines);
		ListLines.Clear();
	}


	/// <summary>
	/// Swaps the two walls named by the arrow. Both slide to their midpoint height at x = -2 and 2,
	/// then each moves to the other's old position, taking 0.5 s per stage. For "0_1" with walls at
	/// -1 and 1 they meet at y = 0. The wallList entries are swapped afterwards so each index still
	/// matches its height.
	/// </summary>
	IEnumerator MoveAnimation(GameObject sender){
		// Clears the arrow's highlight and m_isDown before input is locked.
		MouseExit (sender);
		m_duringAnimation = true;
		string[] nameArr = sender.name.Split ('_');
		int n1 = int.Parse (nameArr [0]);
		Vector3 p1 = wallList [n1].transform.position;
		int n2 = int.Parse (nameArr [1]);
		Vector3 p2 = wallList [n2].transform.position;
		//Very interesting, I use iTween.Hash("position",p2) to update not just position values, but y value with hardcode
		iTween.MoveTo (wallList [n1], iTween.Hash ("x", -2, "y", (p2.y + p1.y) / 2, "easeType", "Linear", "time", 0.5f));
		iTween.MoveTo (wallList [n2], iTween.Hash ("x", 2, "y", (p2.y + p1.y) / 2, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (wallList [n1], iTween.Hash ("position", p2, "easeType", "Linear", "time", 0.5f));
		iTween.MoveTo (wallList [n2], iTween.Hash ("position", p1, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds (0.5f);
		GameObject go = wallList [n1];
		wallList [n1] = wallList [n2];
		wallList [n2] = go;
		m_duringAnimation = false;
	}

	/// <summary>
	/// Runs the check for the current test and plays its outcome, and every branch ends in Finish.
	/// Graph levels first turn the click order into walls. The walls are then spread sideways by
	/// value, and wallList order from bottom to top is judged: a strictly rising order succeeds.
	/// </summary>
	IEnumerator StartAnimation(GameObject sender){
		m_duringAnimation = true;

		// Stops the clicked object from starting a second run.
		sender.transform.GetComponent<BoxCollider2D> ().enabled = false;

		bool _isRight = isRight [m_currentTest];
		GameObject moveGo = sender;

		// Graph levels: sender is the last circle, so the screw is found by name and made opaque.
		// The lines and graph are removed, and walls are built from wallNumArr in click order at
		// the same heights BuildSectionUI uses.
		if (m_currentLevel > 2) {
			moveGo = parentGo.transform.Find ("Screw").gameObject;

			yield return new WaitForSeconds (0.5f);
			moveGo.transform.Find ("Head").GetComponent<SpriteRenderer> ().color = Vector4.one;
			moveGo.transform.Find ("Foot").GetComponent<SpriteRenderer> ().color = Vector4.one;


			DestroyLine ();
			parentGo.transform.Find ("Rect").gameObject.SetActive (false);
			for (int i = 0; i < wallNumArr.Length; i++) {
				GameObject go = GameObject.Instantiate (Section_Prefab.transform.Find ("Wall").gameObject);
				go.name = wallNumArr [i].ToString();
				for (int j = 1; j <= wallNumArr [i]; j++) {
					go.transform.Find ("Star/" + j.ToString ()).gameObject.SetActive (true);
				}

				float x = 0;
				float y = -1 + i * 2;
				if (m_currentLevel == 0 || m_currentLevel == 3) {
					x = 0;
				}
				go.transform.position = new Vector3 (x, y, 0);
				go.transform.parent = parentGo.transform;
				wallList.Add (go);
			}

			yield return new WaitForSeconds (0.5f);
		}

		// Two walls: whatever the vertical order, the smaller value ends on the screw's side, at x
		// = -3 when isRight and at x = 3 otherwise. Bottom 7 and top 3 with isRight put 7 at x = 3
		// and 3 at x = -3.
		if (m_currentLevel == 0 || m_currentLevel == 3) {

			if (m_currentLevel < 3) {
				parentGo.transform.Find ("0_1").gameObject.SetActive (false);
			}
			if (int.Parse (wallList [0].name) < int.Parse (wallList [1].name) && _isRight || int.Parse (wallList [0].name) > int.Parse (wallList [1].name) && !_isRight) {
				iTween.MoveTo (wallList [0], iTween.Hash ("x", -3f, "easeType", "Linear", "time", 0.5f));
				iTween.MoveTo (wallList [1], iTween.Hash ("x", 3f, "easeType", "Linear", "time", 0.5f));
			} else {
				iTween.MoveTo (wallList [0], iTween.Hash ("x", 3f, "easeType", "Linear", "time", 0.5f));
				iTween.MoveTo (wallList [1], iTween.Hash ("x", -3f, "easeType", "Linear", "time", 0.5f));
			}
			// The 0.55 s wait lets the 0.5 s spreads finish before the outcome plays.
			yield return new WaitForSeconds (0.55f);
		} else {
			if (m_currentLevel < 3) {
				parentGo.transform.Find ("0_1").gameObject.SetActive (false);
				parentGo.transform.Find ("1_2").gameObject.SetActive (false);
			}
			// Three walls: a copy is sorted by value with pairwise exchanges, so wallList itself
			// keeps its vertical order.
			List<GameObject> s_b = new List<GameObject>();
			for(int i=0;i<wallList.Count;i++){
				s_b.Add (wallList [i]);
			}

			for (int i = 0; i < s_b.Count-1; i++) {
				for (int j = i + 1; j < s_b.Count; j++) {
					if (int.Parse (s_b [i].name) > int.Parse (s_b [j].name)) {
						GameObject go = s_b [i];
						s_b [i] = s_b [j];
						s_b [j] = go;
					}
				}
			}
			// The sorted copy is laid out at -3.5, 0 and 3.5 when isRight and mirrored otherwise,
			// with the smallest nearest the screw.
			if (_isRight) {
				for (int i = 0; i < s_b.Count; i++) {
					iTween.MoveTo (s_b [i], iTween.Hash ("x", -3.5f +i*3.5f, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.55f);
			} else {
				for (int i = 0; i < s_b.Count; i++) {
					iTween.MoveTo (s_b [i], iTween.Hash ("x", 3.5f - i*3.5f, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.55f);
			}
		}


		//Animation success.Happy nad general animation////////////////////////////
		moveGo.transform.Find("Happy").gameObject.SetActive(true);
		// Two-wall outcome: success needs the bottom wall to hold the smaller value. allNum is the
		// total of both values and sets each wall's share of the growth.
		if (m_currentLevel == 0 || m_currentLevel == 3) {
			int allNum = numList [m_currentTest] [0] + numList [m_currentTest] [1];
			if (int.Parse(wallList [0].name) < int.Parse(wallList [1].name)) {
				// For each wall from bottom to top, the screw snaps to o_y, hops onto the near
				// edge, crosses in four quarter hops while star pairs disappear, wobbles and then
				// grows.
				for (int k = 0; k < 2; k++) {
					isJump = false;
					GameObject shrinkGo = moveGo;
					// Bobbing stops and y is reset to o_y, so each climb starts from a known
					// height.
					shrinkGo.transform.position = new Vector3 (shrinkGo.transform.position.x, o_y, 0);
					float y = wallList [k].transform.position.y + shrinkGo.GetComponent<SpriteRenderer> ().bounds.size.y / 2;
					float x;
					float distance;
					float next_x;
					if (_isRight) {
						// x is the wall's near edge inset by 0.4 per unit of screw scale, and
						// distance is the signed run to the far edge, 3.2 - 0.8 * scale: 2.4 at
						// scale 1, negative when crossing from right to left. next_x is a take-off
						// point 0.5 outside the edge.
						x = wallList [k].transform.position.x - 1.6f + 0.4f*shrinkGo.transform.localScale.x;
						distance = wallList [k].transform.position.x + 1.6f -0.4f*shrinkGo.transform.localScale.x - (wallList [k].transform.position.x - 1.6f + 0.4f*shrinkGo.transform.localScale.x);
						next_x = x - 0.5f;
					} else {
						x = wallList [k].transform.position.x +1.6f - 0.4f*shrinkGo.transform.localScale.x;
						distance =  wallList [k].transform.position.x - 1.6f + 0.4f*shrinkGo.transform.localScale.x - (wallList [k].transform.position.x +1.6f - 0.4f*shrinkGo.transform.localScale.x);
						next_x = x + 0.5f;
					}

					iTween.MoveTo (shrinkGo, iTween.Hash ("x", next_x, "y", y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x, "y", y, "easeType", "Linear", "time", 0.3f));
					yield return new WaitForSeconds (0.3f);
					// Stars vanish in pairs, 1 with 6 up to 5 with 10, starting from the entry
					// side: 1 and 6 first when isRight, 5 and 10 first otherwise.
					if (_isRight) {
						wallList [k].transform.Find ("Star/1").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/6").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/5").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/10").gameObject.SetActive (false);
					}
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x + distance / 4, "y", shrinkGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
					// Each pair disappears 0.2 s into its hop, and 0.31 s more passes before the
					// next hop, so each step lasts 0.51 s against a 0.5 s tween.
					yield return new WaitForSeconds (0.2f);
					if (_isRight) {
						wallList [k].transform.Find ("Star/2").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/7").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/4").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/9").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.31f);
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x + distance / 2, "y", shrinkGo.transform.position.y - 0.5, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.2f);
					if (_isRight) {
						wallList [k].transform.Find ("Star/3").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/8").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/3").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/8").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.31f);
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x + distance / 4 * 3f, "y", shrinkGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.2f);
					if (_isRight) {
						wallList [k].transform.Find ("Star/4").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/9").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/2").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/7").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.31f);
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x + distance, "y", shrinkGo.transform.position.y - 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.2f);
					if (_isRight) {
						wallList [k].transform.Find ("Star/5").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/10").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/1").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/6").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.31f);
					// Wobbles ±5 degrees four times for 0.1 s each, then levels out.
					shrinkGo.transform.eulerAngles = new Vector3 (0, 0, 5);
					yield return new WaitForSeconds (0.1f);
					shrinkGo.transform.eulerAngles = new Vector3 (0, 0, -5);
					yield return new WaitForSeconds (0.1f);
					shrinkGo.transform.eulerAngles = new Vector3 (0, 0, 5);
					yield return new WaitForSeconds (0.1f);
					shrinkGo.transform.eulerAngles = new Vector3 (0, 0, -5);
					yield return new WaitForSeconds (0.1f);
					shrinkGo.transform.eulerAngles = Vector3.zero;

					// Growth pivots on a temporary parent placed at the screw's foot, half the
					// sprite height below its centre, so scaling keeps the foot on the wall.
					GameObject tempGo = new GameObject ("p");
					tempGo.transform.position = new Vector3 (shrinkGo.transform.position.x, shrinkGo.transform.position.y - shrinkGo.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
					tempGo.transform.localScale = shrinkGo.transform.localScale;
					shrinkGo.transform.parent = tempGo.transform;
					// Each wall adds value / allNum * 0.7 to the scale. For walls 3 and 7, allNum
					// is 10, so the scale grows by 0.21 and then 0.49, 0.7 in all.
					iTween.ScaleTo (tempGo, iTween.Hash ("x", tempGo.transform.localScale.x + (float)int.Parse (wallList [k].name) / (float)allNum * 0.7f, "y", tempGo.transform.localScale.y + (float)int.Parse (wallList [k].name) / (float)allNum * 0.7f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);

					// After the last wall the pivot scale is set to 1.7, which equals start + 0.7
					// for a screw that starts at scale 1.
					if (k == 1) {
						tempGo.transform.localScale = new Vector3 (1.7f, 1.7f, 0);
					}
					// The screw must leave the pivot before Destroy(tempGo), or it would be
					// destroyed with it; o_y then records the new height for the next climb.
					shrinkGo.transform.parent = parentGo.transform;
					o_y = shrinkGo.transform.position.y;
					Destroy (tempGo);
				}

				//Animation about screw go hole
				float next_y =  -4.62f + moveGo.GetComponent<SpriteRenderer> ().bounds.size.y / 2;
				// Hole run: the screw lands at ground height -4.62 plus half its height at x =
				// ±6.5, opposite its start, hops to the hole's x, then sinks one full height.
				float next_x_1 = 0;
				if (_isRight) {
					next_x_1 = 6.5f;
				} else {
					next_x_1 = -6.5f;
				}

				iTween.MoveTo (moveGo, iTween.Hash ("x", next_x_1 - 0.3f, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.3f));
				yield return new WaitForSeconds (0.3f);
				iTween.MoveTo (moveGo, iTween.Hash ("x", next_x_1, "y", next_y, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.55f);
				float x_step_eachAni = 0;
				// Both directions use the same step, a quarter of the gap to the hole, so after
				// four hops x equals the hole's x. With the screw at 6.5 and the hole at 2.5, the
				// step is -1.
				if (_isRight) {
					x_step_eachAni = (moveGo.transform.position.x-holeGo.transform.position.x) / -4;
				} else {
					x_step_eachAni = (moveGo.transform.position.x-holeGo.transform.position.x) / -4;
				}
				for (int i = 1; i <= 4; i++) {
					// i % 2 lifts the odd hops by 0.5, so the screw bounces and is back on the
					// ground after the even ones.
					iTween.MoveTo (moveGo, iTween.Hash ("x", next_x_1+ i*x_step_eachAni, "y", next_y + i % 2 * 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.52f);
				}
				next_y = -4.62f - moveGo.GetComponent<SpriteRenderer> ().bounds.size.y / 2;
				iTween.MoveTo (moveGo, iTween.Hash ("y", next_y + 0.02f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);

				// The screw reached the hole, so the test counts as correct.
				m_currentTestIsCorrect = true;
				Finish ();
			} else {

				// Failure: the screw jumps at the hole from where it bobs, in six hops of a sixth
				// of the gap each. The first two add dis (0.4, signed by isRight) per hop and rise
				// 3 then drop back. Later hops shrink the extra by 0.5 dis each, so the sixth
				// lands exactly on the hole's x. The screw then turns sad and falls to y = -7.
				isJump = false;
				float x_step_eachAni = (moveGo.transform.position.x-holeGo.transform.position.x) / -6;
				moveGo.transform.position = new Vector3 (moveGo.transform.position.x, o_y, 0);
				float next_x_1 = moveGo.transform.position.x;
				float next_y = moveGo.transform.position.y;
				float dis = 0;
				if (_isRight) {
					dis = 0.4f;
				} else {
					dis = -0.4f;
				}
				for (int i = 1; i <= 6; i++) {
					if (i <= 2) {
						iTween.MoveTo (moveGo, iTween.Hash ("x", next_x_1 + i * (x_step_eachAni + dis), "y", next_y + i % 2 * 3f, "easeType", "Linear", "time", 0.5f));
					} else {
						iTween.MoveTo (moveGo, iTween.Hash ("x", next_x_1 + i * x_step_eachAni +dis*2/4*(6-i), "y", next_y + i % 2 * 0.5f, "easeType", "Linear", "time", 0.5f));
					}
					yield return new WaitForSeconds (0.52f);
				}
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds (0.5f);
				iTween.MoveTo (moveGo, iTween.Hash ("y", - 7, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				m_currentTestIsCorrect = false;
				Finish ();
			}
		} else {
			int allNum = numList [m_currentTest] [0] + numList [m_currentTest] [1] + numList [m_currentTest] [2];
			// Three-wall outcome: allNum sums all three values, and success needs bottom < middle
			// < top.
			if (int.Parse(wallList [0].name) < int.Parse(wallList [1].name) && int.Parse(wallList [1].name) < int.Parse(wallList [2].name)) {
				// The same climb as the two-wall case over three walls; the pivot is set to 1.7
				// after the third wall.
				for (int k = 0; k < 3; k++) {
					isJump = false;
					GameObject shrinkGo = moveGo;
					shrinkGo.transform.position = new Vector3 (shrinkGo.transform.position.x, o_y, 0);
					float y = wallList [k].transform.position.y + shrinkGo.GetComponent<SpriteRenderer> ().bounds.size.y / 2;
					float x;
					float distance;
					float next_x;
					if (_isRight) {
						x = wallList [k].transform.position.x - 1.6f + 0.4f*shrinkGo.transform.localScale.x;
						distance = wallList [k].transform.position.x + 1.6f -0.4f*shrinkGo.transform.localScale.x - (wallList [k].transform.position.x - 1.6f + 0.4f*shrinkGo.transform.localScale.x);
						next_x = x - 0.5f;
					} else {
						x = wallList [k].transform.position.x + 1.6f - 0.4f*shrinkGo.transform.localScale.x;
						distance =  wallList [k].transform.position.x - 1.6f + 0.4f*shrinkGo.transform.localScale.x - (wallList [k].transform.position.x + 1.6f - 0.4f*shrinkGo.transform.localScale.x);
						next_x = x + 0.5f;
					}

					iTween.MoveTo (shrinkGo, iTween.Hash ("x", next_x, "y", y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x, "y", y, "easeType", "Linear", "time", 0.3f));
					yield return new WaitForSeconds (0.3f);
					if (_isRight) {
						wallList [k].transform.Find ("Star/1").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/6").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/5").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/10").gameObject.SetActive (false);
					}
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x + distance / 4, "y", shrinkGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.2f);
					if (_isRight) {
						wallList [k].transform.Find ("Star/2").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/7").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/4").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/9").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.31f);
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x + distance / 2, "y", shrinkGo.transform.position.y - 0.5, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.2f);
					if (_isRight) {
						wallList [k].transform.Find ("Star/3").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/8").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/3").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/8").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.31f);
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x + distance / 4 * 3f, "y", shrinkGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.2f);
					if (_isRight) {
						wallList [k].transform.Find ("Star/4").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/9").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/2").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/7").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.31f);
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x + distance, "y", shrinkGo.transform.position.y - 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.2f);
					if (_isRight) {
						wallList [k].transform.Find ("Star/5").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/10").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/1").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/6").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.31f);
					shrinkGo.transform.eulerAngles = new Vector3 (0, 0, 5);
					yield return new WaitForSeconds (0.1f);
					shrinkGo.transform.eulerAngles = new Vector3 (0, 0, -5);
					yield return new WaitForSeconds (0.1f);
					shrinkGo.transform.eulerAngles = new Vector3 (0, 0, 5);
					yield return new WaitForSeconds (0.1f);
					shrinkGo.transform.eulerAngles = new Vector3 (0, 0, -5);
					yield return new WaitForSeconds (0.1f);
					shrinkGo.transform.eulerAngles = Vector3.zero;

					GameObject tempGo = new GameObject ("p");
					tempGo.transform.position = new Vector3 (shrinkGo.transform.position.x, shrinkGo.transform.position.y - shrinkGo.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
					tempGo.transform.localScale = shrinkGo.transform.localScale;
					shrinkGo.transform.parent = tempGo.transform;
					iTween.ScaleTo (tempGo, iTween.Hash ("x", tempGo.transform.localScale.x + (float)int.Parse (wallList [k].name) / (float)allNum * 0.7f, "y", tempGo.transform.localScale.y + (float)int.Parse (wallList [k].name) / (float)allNum * 0.7f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);

					if (k == 2) {
						tempGo.transform.localScale = new Vector3 (1.7f, 1.7f, 0);
					}
					shrinkGo.transform.parent = parentGo.transform;
					o_y = shrinkGo.transform.position.y;
					Destroy (tempGo);
				}

				//Animation about screw go hole
				float next_y =  -4.62f + moveGo.GetComponent<SpriteRenderer> ().bounds.size.y / 2;
				// The same hole run as the two-wall case, landing at x = ±6.3.
				float next_x_1 = 0;
				if (_isRight) {
					next_x_1 = 6.3f;
				} else {
					next_x_1 = -6.3f;
				}
				iTween.MoveTo (moveGo, iTween.Hash ("x", next_x_1 - 0.3f, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.3f));
				yield return new WaitForSeconds (0.3f);
				iTween.MoveTo (moveGo, iTween.Hash ("x", next_x_1, "y", next_y, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.55f);
				float x_step_eachAni = 0;
				if (_isRight) {
					x_step_eachAni = (moveGo.transform.position.x-holeGo.transform.position.x) / -4;
				} else {
					x_step_eachAni = (moveGo.transform.position.x-holeGo.transform.position.x) / -4;
				}

				for (int i = 1; i <= 4; i++) {
					iTween.MoveTo (moveGo, iTween.Hash ("x", next_x_1+ i*x_step_eachAni, "y", next_y + i % 2 * 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.52f);
				}
				next_y = -4.62f - moveGo.GetComponent<SpriteRenderer> ().bounds.size.y / 2;
				iTween.MoveTo (moveGo, iTween.Hash ("y", next_y + 0.02f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);

				m_currentTestIsCorrect = true;
				Finish ();
			} else if (int.Parse(wallList [0].name) < int.Parse(wallList [1].name) && int.Parse(wallList [2].name) < int.Parse(wallList [1].name) && int.Parse(wallList [0].name) < int.Parse(wallList [2].name)) {
				// The loop runs once, for wallList[0] only.
				for (int k = 0; k < 1; k++) {
					isJump = false;
					GameObject shrinkGo = moveGo;
					shrinkGo.transform.position = new Vector3 (shrinkGo.transform.position.x, o_y, 0);
					float y = wallList [k].transform.position.y + shrinkGo.GetComponent<SpriteRenderer> ().bounds.size.y / 2;
					float x;
					float distance;
					float next_x;
					if (_isRight) {
						x = wallList [k].transform.position.x - 1.6f + 0.4f*shrinkGo.transform.localScale.x;
						distance = wallList [k].transform.position.x + 1.6f -0.4f*shrinkGo.transform.localScale.x - (wallList [k].transform.position.x - 1.6f + 0.4f*shrinkGo.transform.localScale.x);
						next_x = x - 0.5f;
					} else {
						x = wallList [k].transform.position.x + 1.6f - 0.4f*shrinkGo.transform.localScale.x;
						distance =  wallList [k].transform.position.x - 1.6f + 0.4f*shrinkGo.transform.localScale.x - (wallList [k].transform.position.x + 1.6f - 0.4f*shrinkGo.transform.localScale.x);
						next_x = x + 0.5f;
					}

					iTween.MoveTo (shrinkGo, iTween.Hash ("x", next_x, "y", y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x, "y", y, "easeType", "Linear", "time", 0.3f));
					yield return new WaitForSeconds (0.3f);
					if (_isRight) {
						wallList [k].transform.Find ("Star/1").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/6").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/5").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/10").gameObject.SetActive (false);
					}
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x + distance / 4, "y", shrinkGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.2f);
					if (_isRight) {
						wallList [k].transform.Find ("Star/2").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/7").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/4").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/9").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.31f);
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x + distance / 2, "y", shrinkGo.transform.position.y - 0.5, "easeType", iTween.EaseType.linear, "time", 0.5f));
					yield return new WaitForSeconds (0.2f);
					if (_isRight) {
						wallList [k].transform.Find ("Star/3").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/8").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/3").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/8").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.31f);
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x + distance / 4 * 3f, "y", shrinkGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.2f);
					if (_isRight) {
						wallList [k].transform.Find ("Star/4").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/9").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/2").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/7").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.31f);
					iTween.MoveTo (shrinkGo, iTween.Hash ("x", x + distance, "y", shrinkGo.transform.position.y - 0.5f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.2f);
					if (_isRight) {
						wallList [k].transform.Find ("Star/5").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/10").gameObject.SetActive (false);
					} else {
						wallList [k].transform.Find ("Star/1").gameObject.SetActive (false);
						wallList [k].transform.Find ("Star/6").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.31f);
					shrinkGo.transform.eulerAngles = new Vector3 (0, 0, 5);
					yield return new WaitForSeconds (0.1f);
					shrinkGo.transform.eulerAngles = new Vector3 (0, 0, -5);
					yield return new WaitForSeconds (0.1f);
					shrinkGo.transform.eulerAngles = new Vector3 (0, 0, 5);
					yield return new WaitForSeconds (0.1f);
					shrinkGo.transform.eulerAngles = new Vector3 (0, 0, -5);
					yield return new WaitForSeconds (0.1f);
					shrinkGo.transform.eulerAngles = Vector3.zero;

					GameObject tempGo = new GameObject ("p");
					tempGo.transform.position = new Vector3 (shrinkGo.transform.position.x, shrinkGo.transform.position.y - shrinkGo.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
					tempGo.transform.localScale = shrinkGo.transform.localScale;
					shrinkGo.transform.parent = tempGo.transform;
					iTween.ScaleTo (tempGo, iTween.Hash ("x", tempGo.transform.localScale.x + (float)int.Parse (wallList [k].name) / (float)allNum * 0.7f, "y", tempGo.transform.localScale.y + (float)int.Parse (wallList [k].name) / (float)allNum * 0.7f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);

					if (k == 2) {
						tempGo.transform.localScale = new Vector3 (1.7f, 1.7f, 0);
					}
					shrinkGo.transform.parent = parentGo.transform;
					o_y = shrinkGo.transform.position.y;
					Destroy (tempGo);
				}
				iTween.MoveTo (moveGo, iTween.Hash ("x", 0, "y", moveGo.transform.position.y + 1f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds (0.5f);
				iTween.MoveTo (moveGo, iTween.Hash ("y", - 7, "easeType", "Linear", "time", 0.8f));
				yield return new WaitForSeconds (0.8f);
				m_currentTestIsCorrect = false;
				Finish ();
			} else{

				// Any other order fails with the same six-hop jump as the two-wall failure.
				isJump = false;
				float x_step_eachAni = (moveGo.transform.position.x-holeGo.transform.position.x) / -6;
				moveGo.transform.position = new Vector3 (moveGo.transform.position.x, o_y, 0);
				float next_x_1 = moveGo.transform.position.x;
				float next_y = moveGo.transform.position.y;
				float dis = 0;
				if (_isRight) {
					dis = 0.4f;
				} else {
					dis = -0.4f;
				}
				for (int i = 1; i <= 6; i++) {
					if (i <= 2) {
						iTween.MoveTo (moveGo, iTween.Hash ("x", next_x_1 + i * (x_step_eachAni + dis), "y", next_y + i % 2 * 3f, "easeType", "Linear", "time", 0.5f));
					} else {
						iTween.MoveTo (moveGo, iTween.Hash ("x", next_x_1 + i * x_step_eachAni +dis*2/4*(6-i), "y", next_y + i % 2 * 0.5f, "easeType", "Linear", "time", 0.5f));
					}
					yield return new WaitForSeconds (0.52f);
				}
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds (0.5f);
				iTween.MoveTo (moveGo, iTween.Hash ("y", - 7, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				m_currentTestIsCorrect = false;
				Finish ();
			}
		}
	}

	/// <summary>
	/// Hands the outcome to the base. Success advances m_currentTest and reports progress as tests
	/// done over seven, about 0.43 after the third. Failure leaves the index unchanged, so a
	/// rebuild replays the same numbers.
	/// </summary>
	void Finish () {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float percentage = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (percentage);

		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	IEnumerator WaitOnFailure () {
		yield return new WaitForSeconds (1.0f);
		OnTestFinished ();
	}

	/// <summary>
	/// Passes straight to the SectionManager implementation; Finish calls this after a wrong
	/// answer.
	/// </summary>
	void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// Clears m_isDown so a touch release cannot act on an object from the destroyed test, removes
	/// the whole test with parentGo and rebuilds the current index. The data is not drawn again
	/// here; only InitGameVariables draws it.
	/// </summary>
	protected override void NewTest () {
		m_isDown = null;
		Destroy (parentGo);

		BuildSectionUI ();
	}

	/// <summary>
	/// Ignored during an animation. Otherwise the test is marked not correct and rebuilt with its
	/// stored numbers and direction.
	/// </summary>
	void RedoCurrentTest () {
		if (m_duringAnimation) {
			return;
		}

		m_currentTestIsCorrect = false;
		NewTest ();
	}

	void InitBarrier () {
	}
}
