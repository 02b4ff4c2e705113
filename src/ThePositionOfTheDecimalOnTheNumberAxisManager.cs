/*
 * Runs a decimal number-line cannon exercise: each test shows a target decimal, the player aims a
 * cannon at a point on the axis and fires, and the shot counts as correct if the hit point's name
 * matches the number. Start loads the prefab bundle, rolls the target numbers and builds the
 * scene, with every piece parented under one root object so that NewTest can destroy and rebuild
 * it. Pointer events pass through MouseActions to MouseEnter, which aims the cannon, and
 * MouseDown, which fires or pages the axis. Each coroutine sets m_duringAnimation so that input
 * and redo are ignored while it runs. Finish hands the result to the base class's player and
 * status-bar updates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class ThePositionOfTheDecimalOnTheNumberAxisManager : SectionManager
{

	GameObject cannonGo;
	GameObject groundGo;
	GameObject bombGo;
	GameObject numGo;

	GameObject numberLineGo;
	GameObject parentGo;
	GameObject pageGo;

	bool isMove = false;

	int clickNum = 0;
	Vector3 p_bomb = Vector3.zero;

	/// <summary>
	/// Number of tests in the section; progress after a correct answer is m_currentTest divided by
	/// this, so 3 passes give 3/7.
	/// </summary>
	int m_maxTest = 7;
	float[] numArr;
	/// <summary>
	/// Filled with 1 for every test, so the index m_currentTest * typeArr[m_currentTest] + clickNum
	/// used in BuildSectionUI reduces to m_currentTest while clickNum is 0.
	/// </summary>
	int[] typeArr;
	List<int[]> buttonNumList;

	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Set while a coroutine is animating; MouseActions and RedoCurrentTest return early while it
	/// is true.
	/// </summary>
	bool m_duringAnimation;

	int m_currentLevel;

	/// <summary>
	/// Object the pointer last entered; on tablets an "up" or "exit" only acts when it is still the
	/// same object.
	/// </summary>
	GameObject m_obj;

	GameObject selectButtonGo;

	GameObject Section4_Prefab;

	GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tablet answer picked by enter or down and waiting for the confirm button before it is fired
	/// at.
	/// </summary>
	GameObject m_confirmedResult;

	List<VectorLine> ListLines = new List<VectorLine>();

	enum chineseText
	{
		个位=1,
		十位=2,
		百位=3,
		千位=4

	}
	
	/// <summary>
	/// Reused start and end points for each segment that drawBundleLines creates.
	/// </summary>
	Vector2[] linePoints = {
		Vector2.zero,
		Vector2.zero
	};
	
	VectorLine line;
	bool draw = false;
	/// <summary>
	/// Order matters: BuildSectionUI reads Section4_Prefab from LoadAssetBundle and indexes numArr
	/// from InitGameVariables at m_currentTest, so all three must run first.
	/// </summary>
	void Start () {

		BuildCommonUI ();

		LoadAssetBundle ();
		InitAllfont ();
		InitGameVariables ();

		m_currentTest = 0;
		// assign gui elements

		BuildSectionUI ();



	}

	void Update()
	{
	}

	protected override void LoadAssetBundle ()
	{
		// All scene pieces are cloned from children of this one prefab, so every later Find path
		// depends on its hierarchy.
		Section4_Prefab = (GameObject)p_assetBundle.LoadAsset ("Section2_Prefab");
	}
	
	protected override void InitGameVariables ()
	{
		// randomize check 
		m_currentLevel = GameController.Instance.currentLevel;
		typeArr = new int[m_maxTest];
		numArr = new float[m_maxTest];
		buttonNumList = new List<int[]> ();
		for (int i=0; i< m_maxTest; i++) {
			typeArr [i] = 1;
			// Random.Range with ints excludes the upper bound, so the roll is 0 to 99.
			int a = Random.Range (1, 11);
			if(m_currentLevel==0)
			{
				// Level 0 targets are tenths from 0.0 to 9.9; a roll of 37 gives 3.7. Level 1
				// gives hundredths, so 37 becomes 0.37. Any other level leaves the entries at 0.
				numArr[i]=Random.Range(0,100)*0.1f;
			}
			else if(m_currentLevel==1)
			{
				numArr[i]=Random.Range(0,100)*0.01f;
			}
			
		}
	}

	void InitAllfont ()
	{




	}

	void InitiOSConfirmButton(Vector3 pos,Vector3 scale)
	{

	}

	protected override void BuildSectionUI ()
	{
		// Runs on first build and again on every NewTest, so it also resets the aim state and
		// placement of each piece.
		p_player.transform.position = new Vector3 (-9, -3.7f, 0);
		m_duringAnimation = false;
		
		var background = GameObject.Find ("Background");
		background.GetComponent<SpriteRenderer> ().sprite = (Sprite)p_assetBundle.LoadAsset ("section2_Bg");

		clickNum = 0;
		p_bomb = Vector3.zero;

		parentGo = new GameObject ("Parent");

		//draw cannon
		cannonGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("Cannon").gameObject);
		cannonGo.transform.position = new Vector3 (0, -5.9f, 0);

		cannonGo.transform.parent = parentGo.transform;
		cannonGo.transform.Find ("Up/FullLine").gameObject.SetActive (true);
		// The cannon's other aim-line children are hidden so only the FullLine segments show the
		// aim.
		foreach (Transform line in cannonGo.transform.Find("Up/GameObject")) {
			line.gameObject.SetActive (false);
		}

		//draw number line
		numberLineGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("NumberLine").gameObject);
		numberLineGo.transform.position = Vector3.zero;
		numberLineGo.transform.parent = parentGo.transform;

		foreach (Transform line in numberLineGo.transform) {
			// Each tick child is named by its index, and the label divides that index by
			// 10^(level+1): tick "7" shows 0.7 at level 0 and 0.07 at level 1. Ticks 0 to 10
			// therefore span one page of width 1 or 0.1.
			line.Find ("Num").GetComponent<TextMesh> ().text = float.Parse (line.name) / (int)Mathf.Pow (10, m_currentLevel + 1) + string.Empty;
		}

		GameObject go = GameObject.Instantiate (Section4_Prefab.transform.Find ("Collider").gameObject);
		go.name = "Collider";
		go.transform.position = numberLineGo.transform.position;
		go.transform.parent = parentGo.transform;
		foreach (Transform line in go.transform) {
			// Collider children are renamed to the same values as the labels, because
			// StartAnimation compares the hit collider's name with the target number's string.
			line.name = float.Parse (line.name) / (int)Mathf.Pow (10, m_currentLevel + 1) + string.Empty;
		}

		selectButtonGo = new GameObject ("SelectButton");

		selectButtonGo.transform.parent = parentGo.transform;

		numGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("NumBorder").gameObject);
		// Formatting with two decimals and parsing back removes float noise and trailing zeros:
		// 3.7000001 becomes "3.70" and then "3.7".
		string p = string.Format ("{0:F}", numArr [m_currentTest * typeArr [m_currentTest] + clickNum]);
	
		p = float.Parse (p).ToString ();
		numGo.transform.Find ("Num").GetComponent<TextMesh> ().text = p;
		numGo.transform.Find ("Num").GetComponent<TextMesh> ().characterSize = 0.1f;


		numGo.transform.position = new Vector3 (0, 4f, 0);
		numGo.transform.parent = parentGo.transform;


		//draw bomb
		bombGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("Bomb").gameObject);
		// Half-transparent bomb marks the aim point; the firing coroutines make it opaque.
		bombGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.5f);
		bombGo.transform.position = Vector3.zero;
		bombGo.transform.parent = parentGo.transform;

		// Shows the first eight aim segments before any aiming has happened.
		for (int i=0; i<8; i++) {
			
			cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (true);
		}
		
		
	

		//draw page
		pageGo = GameObject.Instantiate (Section4_Prefab.transform.Find ("Page").gameObject);
		pageGo.transform.parent = parentGo.transform;
		pageGo.transform.position = new Vector3 (0, 2f, 0);
		// The axis starts at 0, so there is no page to the left.
		pageGo.transform.Find ("Left").gameObject.SetActive (false);
	}

	/// <summary>
	/// Aims from the raw pointer while the button is held: it takes the line from the cannon's "Up"
	/// pivot through the pointer and intersects it with y = 0 at x = -q / slope. When that point
	/// falls beyond ±7.5, the aim is pinned to the axis end on the side given by the slope's sign.
	/// </summary>
	void iOSMove()
	{

		var hitPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		float x = hitPosition.x;
		float y = hitPosition.y;
		// Only reacts inside the vertical band -5 < y < 5 and never during an animation.
		if (Input.GetMouseButton (0) && !m_duringAnimation && y < 5 && y > -5) {
		
			Vector3 point0 = cannonGo.transform.Find ("Up").position;
			Vector3 point1 = new Vector3 (x, y, 0);
			float slope= 0f;
			if(x!=0)
				slope = (point0.y - point1.y) / (point0.x - point1.x);
			else 
				slope =0f;

			// q is the line's y-intercept, taken from y = slope·x + q through the pivot.
			float q = point0.y - point0.x * slope;
		
			if ((0 - q) / slope < -7.5f || (0 - q) / slope > 7.5f) {
				
				if(slope<0)
				point1 = new Vector3(-7.5f,0,0);
				else
				point1 = new Vector3(7.5f,0f,0f);
				slope= (point0.y - point1.y) / (point0.x - point1.x);
				
				q = point0.y - point0.x * slope;
				
			}
			p_bomb = new Vector3 ((0 - q) / slope, 0, 0);

			bombGo.transform.position = p_bomb;
			
			// cannon rotate right
			float r_z = 0f;
			// Atan gives the line's angle from horizontal; adding or subtracting 90 turns the
			// barrel from vertical to that line. For a slope of -1, -45 + 90 gives 45 degrees.
			if(slope<0)
					r_z = Mathf.Atan (slope) * 180 / Mathf.PI + 90;
		else if(slope>0)
					r_z = Mathf.Atan (slope) * 180 / Mathf.PI - 90;
		else
				r_z=0;
		
			cannonGo.transform.Find ("Up").eulerAngles = new Vector3 (0, 0, r_z);

			// Shows each of the 20 aim segments only when its far end is closer to the pivot than
			// the bomb's near edge, so the dotted line stops at the marker.
			for (int i=0; i<20; i++) {
				float dis_gun = Vector3.Distance (cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).position, point0) + cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).GetComponent<Renderer> ().bounds.size.y / 2;
				float dis_bomb = Vector3.Distance (bombGo.transform.position, point0) - bombGo.transform.GetComponent<Renderer> ().bounds.size.y / 2;
			
				if (dis_gun < dis_bomb)
					cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (true);
				else
					cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Tablet input has two modes. Arrows and select buttons highlight on down and act on an "up"
	/// over the same object. Axis colliders become the pending answer on enter or down and enable
	/// the confirm button, and pressing that button fires at the pending answer.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if (sender.name ==  "Left" || sender.name == "Right" ||
		    sender.transform.parent == selectButtonGo.transform) {
						if (eventString == "down") {
								MouseEnter (sender);
						}
		
						if (eventString == "up") {
								if (m_obj == sender) {
										MouseDown (sender);
										m_obj = null;
								} 
						}

						if (eventString == "exit") {
								if (m_obj == sender) {
										MouseExit (sender);
								}
						}
				} else {

			if(sender != p_iOSConfirmButton)
			{
				if (eventString == "enter") {

					// Clears the highlight of the previous pending answer before a new one
					// replaces it.
					if (m_confirmedResult)
						MouseExit (m_confirmedResult);


					MouseEnter (sender);
					m_confirmedResult = sender;
					ChangeiOSConfirmButton(true);


				}

				if (eventString == "down") {
						
					MouseEnter (sender);
					m_confirmedResult = sender;
					ChangeiOSConfirmButton(true);
				}
			}

			if(sender == p_iOSConfirmButton)
			{
				if (eventString == "down") {
					
					MouseDown (m_confirmedResult);

					ChangeiOSConfirmButton(false);
				}
			}

				}


		
	}


	/// <summary>
	/// The base class handles the event first and may set p_blocked, which stops all section
	/// handling. Events from status-bar children are ignored after the redo check.
	/// </summary>
	protected override void MouseActions( GameObject sender, string eventString)
	{
		if (m_duringAnimation)
						return;
		base.MouseActions (sender, eventString);
		if (p_blocked)
			return;

		if (sender == p_redo && eventString == "down") {

			RedoCurrentTest();
		}

		if (sender.transform.parent == p_statusBar.transform)
						return;

		 if (ResourceManager.Instance.isTablet) {

			iOSMouseActions(sender,eventString);
		
			
		} else {
			
			// On desktop, hovering aims, clicking fires, and any other event clears the hover.
			if (eventString == "enter") {
				MouseEnter (sender);
			} else if (eventString == "down") {
				MouseDown (sender);
			} else {
				
				MouseExit (sender);
				
				
			}

		}
		}


	/// <summary>
	/// Arrow buttons page the axis; any other object is treated as a firing target.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		if(sender.name==  "Left" || sender.name== "Right")
		{
			StartCoroutine(MoveNumberLine(sender));
		}
		else{
		StartCoroutine (StartAnimation (sender));
		}
	}

	void MouseExit(GameObject sender)
	{
		m_obj = null;
		if(sender.name== "Left" || sender.name== "Right")
		{
		sender.transform.Find ("Enter").gameObject.SetActive (false);
		}
		else if (sender.transform.parent == selectButtonGo.transform) {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
				}
	}

	/// <summary>
	/// Arrows and select buttons only get a highlight. Any other object moves the bomb marker to
	/// its position and turns the cannon toward it, using the same angle and segment rules as
	/// iOSMove.
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		m_obj = sender;
		if(sender.name== "Left" || sender.name== "Right")
		{
			sender.transform.Find("Enter").gameObject.SetActive (true);
		}
		
		else if (sender.transform.parent == selectButtonGo.transform) {
			sender.transform.Find("Enter").gameObject.SetActive (true);
		
	} else {
		p_bomb = sender.transform.position;
		
		bombGo.transform.position = p_bomb;
		
		// cannon rotate right
	
		
		Vector3 point0 = cannonGo.transform.Find ("Up").position;
		Vector3 point1 = bombGo.transform.position;
		
		float slope = (point0.y - point1.y) / (point0.x - point1.x);
		float r_z=0f;
		if(slope<0)
				r_z = Mathf.Atan (slope) * 180 / Mathf.PI + 90;
	else if(slope>0)
				r_z = Mathf.Atan (slope) * 180 / Mathf.PI - 90;
		else
			r_z=0;

		cannonGo.transform.Find ("Up").eulerAngles = new Vector3 (0, 0, r_z);

		for (int i=0; i<20; i++) {
			float dis_gun = Vector3.Distance (cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).position, point0) + cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).GetComponent<Renderer> ().bounds.size.y / 2;
			float dis_bomb = Vector3.Distance (bombGo.transform.position, point0) - bombGo.transform.GetComponent<Renderer> ().bounds.size.y / 2;
			
			if (dis_gun < dis_bomb)
				cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (true);
			else
				cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (false);
		}
	}
}
		
		/// <summary>
		/// Draws one line from just below go to the top of each array element with index from num1
		/// up to num; at level above 1 with num1 of 0, the end x is fixed at -7.6. Earlier lines
		/// are removed first, and DestroyLines clears the new ones after 0.7 seconds.
		/// </summary>
		void drawBundleLines(List<GameObject> array, GameObject go, int num, int num1) {
		
		for (int i=0; i<ListLines.Count; i++) {
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();
		for (int i=num1; i<num; i++) {
			linePoints [0] = new Vector2 (go.transform.position.x, go.transform.position.y-0.4f);
				if (m_currentLevel > 1 && num1 == 0)
						linePoints [1] = new Vector2 (-7.6f, array [i].transform.position.y + array [i].transform.Find ("GameObject").GetComponent<SpriteRenderer> ().bounds.size.y / 2);
				else
						linePoints [1] = new Vector2 (array [i].transform.position.x, array [i].transform.position.y + array [i].transform.Find ("GameObject").GetComponent<SpriteRenderer> ().bounds.size.y / 2);
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor (new Vector4 (0.4745098f,0.64705884f,0.62352943f,1));
			line.Draw ();
			ListLines.Add (line);
		}
		
			// The VectorCanvas is switched to world space with sorting order 2 so the lines draw
			// among the sprites; the draw flag limits this to once until DestroyLines resets it.
			if (GameObject.Find ("VectorCanvas") && !draw) {
			draw = true;
			GameObject cvshell = GameObject.Find ("VectorCanvas");
			cvshell.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
				cvshell.GetComponent<Canvas> ().sortingOrder = 2;
		}
		StartCoroutine (DestroyLines ());
	}

	IEnumerator DestroyLines() {
		m_duringAnimation = true;
		yield return new WaitForSeconds (0.7f);
		draw = false;
		VectorLine.Destroy (ListLines);
	}
	
	
		/// <summary>
		/// Fires at the tick whose label text equals the current target's ToString, with the same
		/// recoil and flight as StartAnimation, then lowers the cannon and hides every tick label
		/// except ticks 4 to 6. If no label matches, p_bomb keeps its earlier value.
		/// </summary>
		IEnumerator CannonMove()
		{
		
		
		m_duringAnimation = true;
		foreach (Transform line in numberLineGo.transform) {
			if (line.Find ("Num").GetComponent<TextMesh> ().text == numArr [m_currentTest].ToString ()) {
				p_bomb = line.position;
				break;
			}
		}

		bombGo.SetActive (false);
		cannonGo.transform.Find ("Up/FullLine").gameObject.SetActive (false);
		bombGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 1);
		
		Vector3 point0 = cannonGo.transform.Find ("Up").position;
		Vector3 point1 = p_bomb;
		
		float slope = (point0.y - point1.y) / (point0.x - point1.x);
		
		float r_z = 0;
		if (slope < 0)
			r_z = Mathf.Atan (slope) * 180 / Mathf.PI + 90 ;
		else if (slope > 0) {
			r_z = Mathf.Atan (slope) * 180 / Mathf.PI - 90 ;
		}
		else if (slope==0) {
			r_z=0;
		}
		
		

		// The 0.7 second wait leaves time for this 0.5 second turn before the shot starts.
		iTween.RotateTo (cannonGo.transform.Find ("Up").gameObject, 
		                 iTween.Hash ("z", r_z,
		             "easeType", "Linear",
		             "time", 0.5f));
		
		yield return new WaitForSeconds (0.7f);
	
		bombGo.transform.position = cannonGo.transform.Find ("Up/FullLine/0").position;
		// Recoil squashes the barrel to 1.2 by 0.8 and then restores it; the waits match each
		// tween's time.
		iTween.ScaleTo(cannonGo.transform.Find ("Up").gameObject, 
		               iTween.Hash("x", 1.2f,
		            "y", 0.8f,
		            "easeType", "Linear",
		            "time", 0.3f));
		yield return new WaitForSeconds(0.3f);
		iTween.ScaleTo(cannonGo.transform.Find ("Up").gameObject, 
		               iTween.Hash("x", 1f,
		            "y", 1f,
		            "easeType", "Linear",
		            "time", 0.2f));
		yield return new WaitForSeconds(0.2f);
		bombGo.SetActive (true);

		iTween.MoveTo (bombGo, iTween.Hash ("position", p_bomb,
		                                "easeType", "Linear",
		                                    "time", 0.5f));
		yield return new WaitForSeconds (0.5f);
			
		iTween.MoveTo (cannonGo, iTween.Hash ("y", cannonGo.transform.position.y - 3f,
		                                  "easeType", "Linear",
		                                      "time", 0.5f));
		
		yield return new WaitForSeconds(0.5f);

		for (int i=0; i<=10; i++) {
			if(i<4 || i>6)
			numberLineGo.transform.Find(i.ToString()+"/Num").gameObject.SetActive(false);
		}
		m_duringAnimation = false;

	}
		

	/// <summary>
	/// Pages the axis by cloning it one page width (15 units) to the requested side, shifting the
	/// clone's labels and the colliders' names by one page value, and sliding both copies by 15
	/// units over one second. After that the old axis is destroyed and the clone takes its place
	/// under the root.
	/// </summary>
	IEnumerator MoveNumberLine(GameObject sender)
	{
		m_duringAnimation = true;

		sender.transform.Find ("Enter").gameObject.SetActive (false);
		
		int p_n = 0;
		float n_n = 0f;
		GameObject go = GameObject.Instantiate (numberLineGo);
		if (sender.name == "Left") {
		    p_n = -15;
			// A page is 1 at level 0 and 0.1 at level 1, matching the label span set in
			// BuildSectionUI.
			n_n=-1f/(int)Mathf.Pow(10,m_currentLevel);
			go.transform.position =new Vector3( numberLineGo.transform.position.x + p_n, numberLineGo.transform.position.y, 0);
				} else {
			p_n = 15;
			n_n=1f/(int)Mathf.Pow(10,m_currentLevel);
			go.transform.position = new Vector3(numberLineGo.transform.position.x + p_n, numberLineGo.transform.position.y, 0);
		}
		
		foreach (Transform line in go.transform) {
			TextMesh text=line.Find ("Num").GetComponent<TextMesh> ();

			// Decimal arithmetic keeps labels exact: at level 1, "0.03" plus 0.1 gives "0.13"
			// without float residue.
			decimal  a=decimal.Parse(line.Find ("Num").GetComponent<TextMesh> ().text)+(decimal)n_n;
				text.text = a.ToString();
		}
		// The colliders stay in place and only their names change, so a hit after paging reports
		// the value now shown at that spot.
		foreach (Transform line in parentGo.transform.Find("Collider")) {
			Transform tr=line;
			decimal c=decimal.Parse (line.name)+(decimal)n_n;
			tr.name =c.ToString();
		}


		
		iTween.MoveTo (go, 
		               iTween.Hash (
			"x", go.transform.position.x - p_n,
			"time", 1f));
		

		
		iTween.MoveTo (numberLineGo, 
		               iTween.Hash (
			"x", numberLineGo.transform.position.x - p_n,
			"time", 1f));
		
		yield return new WaitForSeconds (1.2f);
		// Hides the right arrow once the rightmost label reaches the top of the target range (10
		// at level 0, 1 at level 1), and hides the left arrow when the leftmost label is 0 or
		// below.
		if (float.Parse (go.transform.Find ("10/Num").GetComponent<TextMesh> ().text) >= 10/(Mathf.Pow(10,m_currentLevel))) {
				pageGo.transform.Find ("Right").gameObject.SetActive (false);
		} else {
				pageGo.transform.Find ("Right").gameObject.SetActive (true);
		}
		if (float.Parse (go.transform.Find("0/Num").GetComponent<TextMesh> ().text) <= 0) {
			pageGo.transform.Find ("Left").gameObject.SetActive (false);
		} else {
			pageGo.transform.Find ("Left").gameObject.SetActive (true);
		}
		
		
		Destroy (numberLineGo);
		numberLineGo = go;
		numberLineGo.transform.parent = parentGo.transform;
		m_duringAnimation = false;
	}

	/// <summary>
	/// Fires the bomb at p_bomb, the last aimed point, then flies the target number to the bomb and
	/// judges the answer by comparing the clicked object's name with that number's string.
	/// </summary>
	IEnumerator StartAnimation( GameObject sender)
	{

		m_duringAnimation = true;

		bombGo.transform.position = cannonGo.transform.Find ("Up/FullLine/0").position;
		bombGo.SetActive (false);
		cannonGo.transform.Find ("Up/FullLine").gameObject.SetActive (false);

		bombGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 1);
		iTween.ScaleTo(cannonGo.transform.Find ("Up").gameObject, 
		               iTween.Hash("x", 1.2f,
		            "y", 0.8f,
		            "easeType", "Linear",
		            "time", 0.3f));
		yield return new WaitForSeconds(0.3f);
		iTween.ScaleTo(cannonGo.transform.Find ("Up").gameObject, 
		               iTween.Hash("x", 1f,
		            "y", 1f,
		            "easeType", "Linear",
		            "time", 0.2f));
		yield return new WaitForSeconds(0.2f);
		bombGo.SetActive (true);
		iTween.MoveTo (bombGo, iTween.Hash ("position", p_bomb,
		                                    "easeType", "Linear",
		                                    "time", 0.5f));
		yield return new WaitForSeconds (0.5f);
		
		iTween.MoveTo (cannonGo, iTween.Hash ("y", cannonGo.transform.position.y - 3f,
		                                      "easeType", "Linear",
		                                      "time", 0.5f));
		numGo.GetComponent<SpriteRenderer> ().enabled = false;
	
		// The number is read back from its label so the comparison uses the same text the player
		// saw.
		float num_right=float.Parse(numGo.transform.Find ("Num").GetComponent<TextMesh> ().text);
		iTween.MoveTo (numGo.transform.Find ("Num").gameObject, 
		               iTween.Hash ("x", bombGo.transform.position.x,
		            "y", bombGo.transform.position.y + 0.7f,
		            "easeType", "Linear",
		            "time", 0.5f));
		
		iTween.ScaleTo(numGo.transform.Find ("Num").gameObject, 
		               iTween.Hash("x", 0.5f,
		            "y", 0.5f,
		            "easeType", "Linear",
		            "time", 0.5f));
		yield return new WaitForSeconds (0.5f+0.2f);
		
	
		// For example, a target of 0.3 matches only the collider renamed "0.3".
		if (sender.name == num_right.ToString ()) {
			m_currentTestIsCorrect = true;
		} else {
			m_currentTestIsCorrect = false;
		}
		
		if (m_currentTestIsCorrect) {
			Vector3 firework_vec = Vector3.zero;
			// On success the number moves to the axis label with the same text and is recolored
			// before Finish.
			foreach (Transform line in numberLineGo.transform) {
				if (line.Find ("Num").GetComponent<TextMesh> ().text == num_right.ToString ()) {
					firework_vec = line.Find ("Num").position;
					break;
				}
			}
			iTween.MoveTo (numGo.transform.Find ("Num").gameObject,iTween.Hash("position",firework_vec,
		                                                                   "easeType", "Linear",
		                                                                   "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			
			
			
			
			numGo.transform.Find ("Num").GetComponent<TextMesh> ().color = new Vector4 (0.39215687f, 0.24705882f, 0.62352943f, 1);
			
			
			yield return new WaitForSeconds (0.5f);
			Finish ();
			
			
			
			
		} else {
			
			iTween.MoveTo (numGo.transform.Find ("Num").gameObject,
			               iTween.Hash ("y", -5.1f,
			             "easeType", "Linear", 
			             "time", 1f));
		
			yield return new WaitForSeconds(1f);
		
			// On a miss the number drops to y = -5.1, and the middle beacon is placed at its x on
			// the axis.
			p_beaconMiddle.transform.position = new Vector3 (numGo.transform.Find ("Num").position.x, 0f, 0f);
		
		
		
			Finish ();
		}
	}


	/// <summary>
	/// Only a correct answer advances m_currentTest, so after a miss the same target is used again.
	/// </summary>
	void Finish ()
	{
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			
			float progress = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess (progress);
			} else {
			
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure ();

			}

	}
	
	/// <summary>
	/// Waits one second, then hands control to the base class's OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}

	void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();	
	
	}

	/// <summary>
	/// Destroying the root removes the cannon, axis, colliders, bomb, number and page arrows
	/// together, including a paged axis clone, so BuildSectionUI can recreate them for
	/// m_currentTest.
	/// </summary>
	protected override void NewTest ()
	{
		Destroy (parentGo);
		
		BuildSectionUI ();
	}

	/// <summary>
	/// Resets the tablet selection and confirm button, then rebuilds the current test without
	/// changing m_currentTest. It does nothing during an animation.
	/// </summary>
	void RedoCurrentTest ()
	{
			if(m_duringAnimation)
			return;
			
		if (m_confirmedResult)
			MouseExit (m_confirmedResult);
			
			
			ChangeiOSConfirmButton(false);

		
		m_currentTestIsCorrect = false;
		NewTest ();

	}


	void InitBarrier()
	{


	}

}
