/*
 * Runs a counting exercise on a 10×10 grid of numbered cells: the first cells of each test are
 * pre-filled, and the player fills one or two frames row by row by clicking the cell that ends
 * each group. InitGameVariables rolls group sizes, row counts and pre-filled counts for all seven
 * tests up front, and BuildSectionUI lays out the grid and first frame for m_currentTest. A click
 * copies the cells up to the clicked one and lifts them, then MoveR slides them into the frame and
 * checks the count. It branches to MoveDown, which stacks the row, or to MoveError, which shows
 * the mismatch; both end in ToFinish, while NewTest tears down everything under m_parent and
 * rebuilds. m_duringAnimation blocks input from a click until that chain unlocks it or a rebuild
 * happens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HundredsPitManager : SectionManager {

	/// <summary>
	/// Root of every object built for a test, so NewTest can remove them all with one Destroy.
	/// </summary>
	private GameObject m_parent;

	/// <summary>
	/// Current frame; its origin sits at the left end of its bottom bar, and MoveR and MoveDown
	/// place cells relative to it.
	/// </summary>
	private GameObject m_kuang; 
	private GameObject m_line;

	/// <summary>
	/// Tablet only: the cell currently previewed under the finger, committed on "up".
	/// </summary>
	private GameObject m_iosClickObj;
	/// <summary>
	/// Index into the per-test arrays; ToFinish advances it only on success, so a rebuild after
	/// failure repeats the same test.
	/// </summary>
	private int m_currentTest;
	
	private bool m_currentTestIsCorrect;

	private bool m_duringAnimation = false;

	/// <summary>
	/// Rolls up whether the frame count is one (levels 0 and 2) or two (level 1 and above 2), and
	/// whether group sizes are 5/10 or 3/9.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// Per test, the cells per row for frame 0 and frame 1; a 0 in slot 1 means there is no second
	/// frame.
	/// </summary>
	private int[][] m_Num;
	/// <summary>
	/// Per test, the number of rows each frame needs, matching slot for slot with m_Num.
	/// </summary>
	private int[][] m_Num1;
	/// <summary>
	/// Per test, how many leading grid cells start pre-filled and cannot be clicked.
	/// </summary>
	private int[] m_hide;

	/// <summary>
	/// Count of m_rect cells already taken in the current frame, which is also the index of the
	/// next free one; it is not reset between rows.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// Grid pitch: the cell sprite width less 0.025, used for every grid, frame and row offset.
	/// </summary>
	private float m_rectSizeX;
	/// <summary>
	/// Zero-based row being filled in the current frame.
	/// </summary>
	private int m_loop;

	/// <summary>
	/// Which frame is active, 0 or 1; used as the second index into m_Num and m_Num1.
	/// </summary>
	private int m_setKuangNum;
	/// <summary>
	/// Tablet only: whether the finger is down, so "enter" events extend the preview while
	/// dragging.
	/// </summary>
	private bool m_isDown;


	private GameObject m_BK;
	private GameObject m_rectPrefab;
	private GameObject m_kuangPrefab;
	private GameObject m_linePrefab;

	/// <summary>
	/// Clickable cells in grid order; m_rect[k] is named hide+k+1, which is how MouseDown maps a
	/// name back to an index.
	/// </summary>
	private List<GameObject> m_rect = new List<GameObject>();
	private List<GameObject> m_hideRect = new List<GameObject>();
	/// <summary>
	/// Clones forming the row in flight; emptied by MoveDown once a correct row is placed.
	/// </summary>
	private List<GameObject> m_clickRect = new List<GameObject>();

	private int m_maxTest = 7;

	/// <summary>
	/// LoadAssetBundle must run before InitGameVariables, which reads m_rectPrefab and m_BK.
	/// </summary>
	void Start ()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update ()
	{
	}
	
	#region ### SECTION MANAGEMENT START ###
	
	//METHOD BEGIN***************************************
	
	protected override void LoadAssetBundle ()
	{

		// The font is set on the prefabs rather than on each instance, so every cell and line
		// built later inherits it.
		Font typeFont = ResourceManager.Instance.defaultChineseFont;

		m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BK");

		m_kuangPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_kuang");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Rect");
		m_rectPrefab.transform.Find("text").GetComponent<TextMesh>().font = typeFont;
		m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = typeFont.material;

		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_line");
		m_linePrefab.transform.Find("text").GetComponent<TextMesh>().font = typeFont;
		m_linePrefab.transform.Find("text").GetComponent<MeshRenderer>().material = typeFont.material;
	}
	#endregion
	
	protected override void InitGameVariables ()
	{		
		// Every test's numbers are rolled here once per section, so redoing a test replays the
		// same numbers.
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		m_hide = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			m_Num [i] = new int[2];
			m_Num1 [i] = new int[2];
			if (m_currentLevel == 0 && i >= 2) {
				// Level 0 leaves the first two tests with nothing pre-filled; later tests get a
				// multiple of 5 from 0 to 30 (e.g. a roll of 17 gives 15).
				m_hide [i] = Random.Range (0, 31) / 5 * 5;
			}
			if (m_currentLevel > 0) {
				m_hide [i] = Random.Range (0, 51);
			}
			for (int j = 0; j < 2; j++) {
				if (m_currentLevel == 0) {
					if (j == 0) {
						if (i % 2 == 0) {
							m_Num [i] [j] = 5;
						} else {
							m_Num [i] [j] = 10;
						}
						// Rows are 3 to 9, since the upper bound of the int overload is exclusive.
						m_Num1 [i] [j] = Random.Range (3, 10);
						// Retries this slot until the frame fits in the free cells. Example: hide
						// 30 and width 10 leave 69 cells, so 8 rows (80) is rerolled and 6 rows
						// (60) is kept.
						if (m_Num [i] [j] * m_Num1 [i] [j] > 99 - m_hide [i]) {
							j--;
						}
					} else {
						m_Num [i] [j] = 0;
						m_Num1 [i] [j] = 0;
					}
				}
				else if (m_currentLevel == 1) {
					if (j == 0) {
						// Level 1 picks 5 or 10 at random for the first frame, and the second
						// frame takes the other value.
						if (Random.Range (0, 10) % 2 == 0) {
							m_Num [i] [j] = 5;
						} else {
							m_Num [i] [j] = 10;
						}
						m_Num1 [i] [j] = Random.Range (3, 10);
						if (m_Num [i] [j] * m_Num1 [i] [j] > 99 - m_hide [i]) {
							j--;
						}
					} else {
						if (m_Num [i] [j - 1] == 5) {
							m_Num [i] [j] = 10;
						} else {
							m_Num [i] [j] = 5;
						}  
						m_Num1 [i] [j] = Random.Range (3, 10);
						// Each frame is checked on its own against the free cells, not their sum.
						if (m_Num [i] [j] * m_Num1 [i] [j] > 99 - m_hide [i]) {
							j--;
						}
					}
				}
				else if (m_currentLevel == 2) {
					if (j == 0) {
						if (Random.Range (0, 10) % 2 == 0) {
							m_Num [i] [j] = 3;
						} else {
							m_Num [i] [j] = 9;
						}
						m_Num1 [i] [j] = Random.Range (3, 10);
						if (m_Num [i] [j] * m_Num1 [i] [j] > 99 - m_hide [i]) {
							j--;
						}
					} else {
						m_Num [i] [j] = 0;
						m_Num1 [i] [j] = 0;
					}
				}
				else {
					if (j == 0) {
						if (Random.Range (0, 10) % 2 == 0) {
							m_Num [i] [j] = 3;
						} else {
							m_Num [i] [j] = 9;
						}
						m_Num1 [i] [j] = Random.Range (3, 10);
						if (m_Num [i] [j] * m_Num1 [i] [j] > 99 - m_hide [i]) {
							j--;
						}
					} else {
						// Levels above 2 pair 3 and 9 the same way level 1 pairs 5 and 10.
						if (m_Num [i] [j - 1] == 3) {
							m_Num [i] [j] = 9;
						} else {
							m_Num [i] [j] = 3;
						}  
						m_Num1 [i] [j] = Random.Range (3, 10);         
						if (m_Num [i] [j] * m_Num1 [i] [j] > 99 - m_hide [i]) {
							j--;
						}
					} 
				}
			}
		}
		m_currentTestIsCorrect = true;

		// Needs m_rectPrefab, so LoadAssetBundle must already have run.
		m_rectSizeX = m_rectPrefab.transform.Find("index").GetComponent<SpriteRenderer>().bounds.size.x - 0.025f;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;

	}
	
	//METHOD BEGIN***************************************
	
	protected override void BuildSectionUI ()
	{
		#region --- Buildvisual presentation of test BEGIN ---
		
		m_parent = new GameObject ("Parent");


		// Per-test click state starts over; SetScene resets the same fields for the second frame.
		m_clickNum = 0;
		m_loop = 0;
		m_setKuangNum = 0;
		m_isDown = false;

		// Cell i sits at column i%10 and row i/10 from the top left; e.g. i=23 is at column 3, row
		// 2.
		for(int i=0; i<100; i++){
			// m_hideRect gains exactly one entry per earlier index here, so m_hideRect[i] is the
			// cell just added.
			if (m_hide [m_currentTest] > i) {
				m_hideRect.Add (Instantiate (m_rectPrefab));
				m_hideRect [i].name = (i + 1).ToString ();
				m_hideRect [i].transform.Find ("text").GetComponent<TextMesh> ().text = m_hideRect [i].name;
				m_hideRect [i].transform.position = new Vector3 (-7.5f + i % 10 * m_rectSizeX, 2.75f - i / 10 * m_rectSizeX);	
				m_hideRect [i].transform.Find ("down").gameObject.SetActive (true);
				m_hideRect [i].transform.SetParent (m_parent.transform);
				// Removing the collider and the OnMouseAction component keeps pre-filled cells
				// from raising mouse events.
				Destroy (m_hideRect [i].GetComponent<BoxCollider2D> ());
				Destroy (m_hideRect [i].GetComponent<OnMouseAction> ());
			} else {
				m_rect.Add (Instantiate (m_rectPrefab));
				m_rect [m_rect.Count - 1].name = (i + 1).ToString ();
				m_rect [m_rect.Count - 1].transform.Find ("text").GetComponent<TextMesh> ().text = m_rect [m_rect.Count - 1].name;
				m_rect [m_rect.Count - 1].transform.position = new Vector3 (-7.5f + i % 10 * m_rectSizeX, 2.75f - i / 10 * m_rectSizeX);
				m_rect [m_rect.Count - 1].transform.SetParent (m_parent.transform);
			}
		}

		m_kuang = Instantiate (m_kuangPrefab);
		// Frames wider than 10 cells start further left.
		m_kuang.transform.position = new Vector3(m_Num[m_currentTest][0]>10? -0.6f:0.2f,-3.5f);
		m_kuang.transform.SetParent(m_parent.transform);
		//Set Refurbish kuang
		m_kuang.transform.Find("down").localScale = new Vector3(m_rectSizeX*m_Num[m_currentTest][0]/m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x,1,1);
		m_kuang.transform.Find("L").localScale = new Vector3(1,m_rectSizeX*m_Num1[m_currentTest][0]/m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y,1);
		m_kuang.transform.Find("R").localScale = new Vector3(1,m_rectSizeX*m_Num1[m_currentTest][0]/m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y,1);

		// The side bars and corners are then pinned to the ends of the bottom bar so the frame
		// outlines its cell area.
		m_kuang.transform.Find("L").position = m_kuang.transform.Find("down").position;
		
		m_kuang.transform.Find("LD").position = m_kuang.transform.Find("down").position;
		m_kuang.transform.Find("LU").position = new Vector3(m_kuang.transform.Find("L").position.x,m_kuang.transform.Find("L").position.y+m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y);
		
		m_kuang.transform.Find("R").position = new Vector3(m_kuang.transform.Find("down").position.x+m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x,m_kuang.transform.Find("down").position.y);
		m_kuang.transform.Find("RD").position = new Vector3(m_kuang.transform.Find("down").position.x+m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x,m_kuang.transform.Find("down").position.y);
		m_kuang.transform.Find("RU").position = new Vector3(m_kuang.transform.Find("R").position.x,m_kuang.transform.Find("R").position.y+m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y);

		m_line = Instantiate (m_linePrefab);
		// The line above the frame is stretched to the bottom bar's width, centred over it at the
		// top of the sides, and labelled with the group size.
		float scaleNum = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x/m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		m_line.transform.Find("line").localScale = new Vector3(scaleNum,1,1);
		float X = m_kuang.transform.Find ("down").GetComponent<Renderer>().bounds.size.x/2+m_kuang.transform.Find ("down").position.x;
		float Y = m_kuang.transform.Find ("L").GetComponent<Renderer>().bounds.size.y + m_kuang.transform.Find ("down").position.y;
		m_line.transform.position = new Vector3 (X,Y);
		m_line.transform.Find("L").localPosition = new Vector3 (-m_line.transform.Find("line").GetComponent<Renderer> ().bounds.size.x / 2, 0);
		m_line.transform.Find("R").localPosition = new Vector3 (m_line.transform.Find("line").GetComponent<Renderer> ().bounds.size.x / 2, 0);
		m_line.transform.Find ("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][0] +"";
		// Parenting the line to the frame makes it move and fade with the frame.
		m_line.transform.SetParent(m_kuang.transform);

		m_currentTestIsCorrect = true;
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0);
		p_player.transform.position = new Vector3 (-8.6f, -1.7f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
		#endregion
	}

	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Input is dropped while a row is animating; MoveDown, ContinueClick or NewTest clear the
		// flag.
		if (m_duringAnimation == true) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked == true) {return;}
		
		if (sender == p_redo) {
			if (eventString == "down") {
				RedoCurrentTest ();
			}
		}

		// Status bar buttons are handled by the base class only and never reach the grid logic.
		if (sender.transform.parent == p_statusBar.transform) 
		{
			return;
		}

		if (p_blocked == true) {	return;}

		if (ResourceManager.Instance.isTablet) 
		{
			if (sender != p_iOSConfirmButton) {

				//The tablet behaviour MouseAction state machine.
				if (eventString == "enter" && m_isDown == true ||
				    eventString == "down") {
					m_isDown = true;

					if (m_iosClickObj) {
						MouseExit (sender);
					}

					MouseEnter(sender);
					m_iosClickObj = sender;
				}

				if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) {
					MouseExit (m_iosClickObj);
					m_iosClickObj = null;
				}

				if (eventString == "up" && m_iosClickObj) {
										
					m_isDown = false;
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
				}
			}
		} 
		else 
		{
			if (eventString == "enter") {
				MouseEnter(sender);
			}
			if (eventString == "exit") {
				MouseExit(sender);
			}
			if (eventString == "down") 
			{
				MouseDown(sender);
			}
		}
	}

	/// <summary>
	/// Leaves the gesture locked for the whole animation chain, then lets MoveR judge the row after
	/// the lift finishes.
	/// </summary>
	void MouseDown(GameObject sender){
		// Clicks on a cell that is already taken in this frame are ignored. Example: with 20
		// pre-filled and 7 taken, clicking "27" gives 27-20-7 = 0 and returns.
		if(int.Parse(sender.name) - m_hideRect.Count - m_clickNum <= 0){
			return;
		}
		m_duringAnimation = true;
		// Number of clickable cells up to and including the clicked one; e.g. hide 20 and clicking
		// "27" gives 7, so m_rect[0..6] form the row.
		int num = int.Parse(sender.name) - m_hideRect.Count;
		for(int i=m_clickNum;i<m_rect.Count;i++){
			if(i<num&& i>= m_clickNum){
				m_rect[i].transform.Find("enter").gameObject.SetActive (true);
				// The grid cell stays as a marked "used" cell, and a clone with no collider is
				// what travels into the frame.
				m_clickRect.Add(Instantiate(m_rect[i]));
				m_clickRect[m_clickRect.Count-1].transform.Find("enter").gameObject.SetActive (false);
				m_clickRect[m_clickRect.Count-1].transform.position = m_rect[i].transform.position;
				m_clickRect[m_clickRect.Count-1].transform.SetParent(m_parent.transform);
				Destroy(m_clickRect[m_clickRect.Count-1].GetComponent<BoxCollider2D>());
				Destroy(m_clickRect[m_clickRect.Count-1].GetComponent<OnMouseAction>());
				m_clickNum++;
				// The clicked cell gets a group-end marker: blue in the first frame, yellow in the
				// second.
				if(i == num - 1){
					m_rect[i].transform.Find("blue").gameObject.SetActive (true);
					if(m_setKuangNum == 1){
						m_rect[i].transform.Find("blue").gameObject.SetActive (false);
						m_rect[i].transform.Find("yellow").gameObject.SetActive (true);
					}
				}
			}else if(i > m_clickNum){
				m_rect[i].transform.Find("enter").gameObject.SetActive (false);
			}
		}
		for (int i=0; i<m_clickRect.Count; i++) {
			if(m_hideRect.Count > 0){
				// Up to 10 clones only rise, keeping their columns; longer runs that span rows are
				// also laid out side by side from the first cell's x.
				if(m_clickRect.Count <= 10){ 
					// Target height is 1.5 cells above the top grid row.
					iTween.MoveTo (m_clickRect [i], iTween.Hash ("y", m_hideRect[0].transform.position.y+m_rectSizeX*1.5f, "easeType", "linear", "time", 0.5f));
				} else {
					iTween.MoveTo (m_clickRect [i], iTween.Hash ("x", m_hideRect[0].transform.position.x + (i*m_rectSizeX), "y", m_hideRect[0].transform.position.y+m_rectSizeX*1.5f, "easeType", "linear", "time", 0.5f));
				}
			}else{
				if(m_clickRect.Count <= 10){ 
					iTween.MoveTo (m_clickRect [i], iTween.Hash ("y", m_rect[0].transform.position.y+m_rectSizeX*1.5f, "easeType", "linear", "time", 0.5f));
				} else {
					iTween.MoveTo (m_clickRect [i], iTween.Hash ("x", m_rect[0].transform.position.x + (i*m_rectSizeX), "y", m_rect[0].transform.position.y+m_rectSizeX*1.5f, "easeType", "linear", "time", 0.5f));
				}
			}
			iTween.ColorTo(m_clickRect[i].transform.Find("text").gameObject,iTween.Hash("a",0,"easeType", "linear", "time", 0.5f));
		}
		// Fires just after the 0.5 s lift ends.
		Invoke ("MoveR", 0.55f);
	}

	/// <summary>
	/// Previews the run of cells that a click here would take, from the next free cell up to this
	/// one.
	/// </summary>
	void MouseEnter(GameObject sender){
		int num = int.Parse(sender.name) - m_hideRect.Count;
		for(int i=m_clickNum;i<m_rect.Count;i++){
			if(i<num&& i>= m_clickNum){
				m_rect[i].transform.Find("enter").gameObject.SetActive (true);
			}else if(i>=num){
				m_rect[i].transform.Find("enter").gameObject.SetActive (false);
			}
		}
	}

	void MouseExit(GameObject sender){
		for(int i=0;i<m_rect.Count;i++){
			if(i>=m_clickNum){
				m_rect[i].transform.Find("enter").gameObject.SetActive (false);
			}
		}
	}
	/// <summary>
	/// NewTest rebuilds at the current m_currentTest, so the test only moves on after ToFinish has
	/// counted a success.
	/// </summary>
	protected override void NewTest ()
	{
		// Destroying the root removes grid cells, frames, lines and clones; the lists are cleared
		// since they would otherwise hold destroyed objects.
		Destroy (m_parent);
		m_rect.Clear ();
		m_hideRect.Clear ();
		m_clickRect.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
	}
	
	void RedoCurrentTest ()
	{
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton (false);
		}

		// A redo counts as a failed attempt and rebuilds the same test.
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	void UpdatePlayerOnFailure()
	{
		p_beaconMiddle.transform.position = new Vector3 (-1.1f, 0);
		base.UpdatePlayerOnFailure();
	}
	#region --- Prefab Changes & User Actions BEGIN ---
	void Finish ()
	{
		OnTestFinished ();
	}
	
	#endregion // --- Prefab Changes & User Actions END ---

	/// <summary>
	/// Slides the row right into the frame, with cell i centred in column i, and judges it: the row
	/// is correct only when its length equals the group size of the active frame.
	/// </summary>
	void MoveR(){
		for(int i=0;i<m_clickRect.Count;i++){
			iTween.MoveTo (m_clickRect [i], iTween.Hash ("x", m_kuang.transform.position.x+m_rectSizeX/2 + (i*m_rectSizeX), "easeType", "linear", "time", 0.5f));
		}
		if(m_clickRect.Count == m_Num[m_currentTest][m_setKuangNum]){
			m_currentTestIsCorrect = true;
		}else{
			m_currentTestIsCorrect = false;
		}
		if (m_currentTestIsCorrect) {
			StartCoroutine (MoveDown ());
		} else {
			StartCoroutine (MoveError ());
		}
	}

	/// <summary>
	/// The 0.55 s wait lets the slide into the frame finish first.
	/// </summary>
	IEnumerator MoveDown(){
		yield return new WaitForSeconds (0.55f);
		List<GameObject> tempList = new List<GameObject>();
		for (int i = 0; i < m_clickRect.Count; i++) {
			tempList.Add(m_clickRect[i]);
		}
		// Emptying m_clickRect lets the next click start a new row while these cells, now children
		// of the frame, drop to row m_loop.
		m_clickRect.Clear ();
		for(int i=0;i<tempList.Count;i++){
			tempList[i].transform.SetParent(m_kuang.transform);
			iTween.MoveTo (tempList[i], iTween.Hash ("y", m_kuang.transform.position.y+m_rectSizeX/3+(m_loop*m_rectSizeX), "easeType", "linear", "time", 0.5f));
		}
		// Example with 4 rows: rows 0 to 2 unlock input and wait for the next click; after row 3
		// the frame is full and play moves on without unlocking.
		if (m_loop < m_Num1 [m_currentTest] [m_setKuangNum] - 1) {
			m_duringAnimation = false;
			m_loop++;
		} else {
			yield return new WaitForSeconds (0.5f);
			// Input stays locked here; SetScene unlocks it through ContinueClick, and the finish
			// path leads to a rebuild.
			if(m_Num[m_currentTest][1]>0&&m_setKuangNum<1){
				SetScene();
			}else{
				StartCoroutine (ToFinish());
			}
		}
	}

	/// <summary>
	/// Shows why the row was wrong, then always scores the test as failed.
	/// </summary>
	IEnumerator MoveError(){
		yield return new WaitForSeconds (0.55f);
		// Too long: the row is raised above the frame's line, and every cell past the group size
		// is marked red2.
		if (m_clickRect.Count > m_Num [m_currentTest] [m_setKuangNum]) {
			for (int i = 0; i < m_clickRect.Count; i++) {
				iTween.MoveTo (m_clickRect [i], iTween.Hash ("y", m_line.transform.position.y+m_rectSizeX, "easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.55f);
			for (int i = 0; i < m_clickRect.Count; i++) {
				if(i >= m_Num[m_currentTest][m_setKuangNum]){
					m_clickRect[i].transform.Find ("red2").gameObject.SetActive(true);
				}
			}
		} else {
			// Too short: the row drops into place, and red1 placeholders without index or number
			// are appended to its right until it reaches the group size. Example: size 5 with 3
			// clicked adds cells 3 and 4.
			for (int i = 0; i < m_clickRect.Count; i++) {
				iTween.MoveTo (m_clickRect [i], iTween.Hash ("y", m_kuang.transform.position.y+m_rectSizeX/2+(m_loop*m_rectSizeX), "easeType", "linear", "time", 0.5f));

			}
			yield return new WaitForSeconds (0.55f);
			for (int i = 0; i < m_Num[m_currentTest][m_setKuangNum]; i++) {
				if(i > m_clickRect.Count - 1){
					m_clickRect.Add(Instantiate(m_rectPrefab));
					m_clickRect[m_clickRect.Count-1].transform.SetParent(m_parent.transform);
					// At least one clone exists here because MouseDown never starts a row of zero
					// cells.
					m_clickRect[m_clickRect.Count-1].transform.position = new Vector3(m_clickRect[m_clickRect.Count-2].transform.position.x+m_rectSizeX,m_clickRect[m_clickRect.Count-2].transform.position.y);
					m_clickRect[m_clickRect.Count-1].transform.Find("red1").gameObject.SetActive(true);
					m_clickRect[m_clickRect.Count-1].transform.Find("index").gameObject.SetActive(false);
					m_clickRect[m_clickRect.Count-1].transform.Find("text").gameObject.SetActive(false);
				}
			}
		}
		StartCoroutine (ToFinish());
	}

	IEnumerator ToFinish(){
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress is the share of the seven tests passed; e.g. the third success gives 3/7,
			// about 0.43.
			float percentage = (float)m_currentTest / (float)m_maxTest;
			UpdateStatusBarOnSuccess (percentage);
		} else {
			UpdateStatusBarOnFailure ();
		}
		// Holds the result on screen for 2 s before handing off.
		yield return new WaitForSeconds(2);

		Finish ();
	}

	/// <summary>
	/// Opens the second frame: counters restart, and clicks begin again from the first clickable
	/// cell.
	/// </summary>
	void SetScene(){
		m_clickNum = 0;
		m_loop = 0;
		m_setKuangNum = 1;
		GameObject tempKuang = m_kuang;
		m_kuang = Instantiate (m_kuangPrefab);
		// The frame is built at x=1 so its parts and line are laid out at that spot; the whole
		// frame, line included, is then moved to x=9 and slides in from there.
		m_kuang.transform.position = new Vector3(1,-3.5f);
		m_kuang.transform.SetParent(m_parent.transform);
		// Set Refurbish kuang
		m_kuang.transform.Find("down").localScale = new Vector3(m_rectSizeX*m_Num[m_currentTest][1]/m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x,1,1);
		m_kuang.transform.Find("L").localScale = new Vector3(1,m_rectSizeX*m_Num1[m_currentTest][1]/m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y,1);
		m_kuang.transform.Find("R").localScale = new Vector3(1,m_rectSizeX*m_Num1[m_currentTest][1]/m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y,1);
		
		m_kuang.transform.Find("L").position = m_kuang.transform.Find("down").position;
		
		m_kuang.transform.Find("LD").position = m_kuang.transform.Find("down").position;
		m_kuang.transform.Find("LU").position = new Vector3(m_kuang.transform.Find("L").position.x,m_kuang.transform.Find("L").position.y+m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y);
		
		m_kuang.transform.Find("R").position = new Vector3(m_kuang.transform.Find("down").position.x+m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x,m_kuang.transform.Find("down").position.y);
		m_kuang.transform.Find("RD").position = new Vector3(m_kuang.transform.Find("down").position.x+m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x,m_kuang.transform.Find("down").position.y);
		m_kuang.transform.Find("RU").position = new Vector3(m_kuang.transform.Find("R").position.x,m_kuang.transform.Find("R").position.y+m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y);
		// Set Refurbish line
		m_line = Instantiate (m_linePrefab);
		float scaleNum = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x/m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		m_line.transform.Find("line").localScale = new Vector3(scaleNum,1,1);
		float X = m_kuang.transform.Find ("down").GetComponent<Renderer>().bounds.size.x/2+m_kuang.transform.Find ("down").position.x;
		float Y = m_kuang.transform.Find ("L").GetComponent<Renderer>().bounds.size.y + m_kuang.transform.Find ("down").position.y;
		m_line.transform.position = new Vector3 (X, Y);
		m_line.transform.Find("L").localPosition = new Vector3 (-m_line.transform.Find("line").GetComponent<Renderer> ().bounds.size.x / 2, 0);
		m_line.transform.Find("R").localPosition = new Vector3 (m_line.transform.Find("line").GetComponent<Renderer> ().bounds.size.x / 2, 0);
		m_line.transform.Find ("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][1] +"";
		m_line.transform.SetParent(m_kuang.transform);

		m_kuang.transform.position = new Vector3(9,-3.5f);
		// Every clickable cell is shown as used, and a blue marker is set at each group end from
		// the first frame (every m_Num[0]th cell) to help count the second one.
		for(int i=0;i<m_rect.Count;i++){
			m_rect[i].transform.Find("enter").gameObject.SetActive (true);
			if(i > 0 && (i + 1) % m_Num [m_currentTest] [0] == 0){
				m_rect[i].transform.Find("blue").gameObject.SetActive (true);
			}
		}
		// The old frame fades out while the new one slides to its x; input reopens through
		// ContinueClick just after the 0.5 s tweens.
		iTween.ColorTo(tempKuang,iTween.Hash("a",0,"easeType", "linear", "time", 0.5f));
		iTween.MoveTo (m_kuang, iTween.Hash ("x", tempKuang.transform.position.x, "easeType", "linear", "time", 0.5f));
		Invoke ("ContinueClick", 0.55f);
	}

	void ContinueClick(){
		m_duringAnimation = false;
	}
}
