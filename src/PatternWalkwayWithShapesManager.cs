/*
 * Runs a seven-test pattern game in which a rocket carries a row of alternating left and right
 * tiles, and the player completes the row by picking from four choice tiles. Start loads the
 * prefabs, pre-rolls random tile indices for every test and builds the first test. Each test then
 * runs as a chain of iTween completion callbacks and coroutines: the rocket rises, the choice
 * panel slides in, a pick clones the chosen tile and moves it to the row, judge accepts it or
 * bounces it back, and ToFinish flies the rocket away and reports the result. m_duringAnimation is
 * shared across this chain, and MouseActions ignores input while it is set. Level 0 asks for one
 * missing tile; higher levels ask for the first four tiles in alternating order, after which the
 * rest fill in automatically.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PatternWalkwayWithShapesManager : SectionManager {

	/// <summary>
	/// Rocket for the current test; the input bar, the row tiles and the tip are parented to it, so
	/// destroying it in NewTest removes them all.
	/// </summary>
	private GameObject m_rocket;
	/// <summary>
	/// Choice panel holding four choice tiles, each carrying one clickable slot object.
	/// </summary>
	private GameObject m_clickRect;

	/// <summary>
	/// Input bar on the rocket; its child "1" is a fill scaled in x from 0 to 1.01 when the test
	/// completes.
	/// </summary>
	private GameObject m_inputRect;

	/// <summary>
	/// On tablets, the slot pressed down and highlighted, waiting for release to commit the pick.
	/// </summary>
	private GameObject m_clickObj;
	/// <summary>
	/// Source tile of the latest pick, dimmed while its clone moves; MoveClick() nulls it so
	/// ContinueClick can tell its two callers apart.
	/// </summary>
	private GameObject m_buton;
    private GameObject m_tip;

	/// <summary>
	/// Index into the per-test arrays; it advances only on success.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Cleared by a redo: it keeps BuildSectionUI's previous tile layout and makes Finish report a
	/// failure.
	/// </summary>
	private bool m_currentTestIsCorrect;

	private bool m_duringAnimation;

	private int m_currentLevel;
	/// <summary>
	/// Per test: the child name (1..13) of the correct left and right tiles, two distinct error
	/// tile names (1..12), and the level 0 gap position (0..7).
	/// </summary>
	private int[] m_rectIndex;
	private List<GameObject> m_clickRectArray = new List<GameObject>();
	private int[][] m_ErrorRectIndex;
	private int[] m_setRectNum;

	private GameObject m_BKPrefab;
	private GameObject m_BK1Prefab;
	private GameObject m_huojian;
	private GameObject m_rocketPrefab;
	private GameObject m_clickPrefab;
	private GameObject m_inputPrefab;
	private GameObject m_errorRectPrefab;
	private GameObject m_leftRectPrefab;
	private GameObject m_rightRectPrefab;
    private GameObject m_tipPrefab;

	private int m_maxTest = 7;
	/// <summary>
	/// A permutation of 0..3; entry i-1 gives which of the four built tiles sits in slot i.
	/// </summary>
	public int[] m_clickRectIndex = new int[4];
	
	/// <summary>
	/// Start position of the picked clone, used by MoveError to send it back.
	/// </summary>
	Vector3 m_clickPos = new Vector3();

	

	/// <summary>
	/// Assets must load before InitGameVariables, which reads m_BKPrefab and m_BK1Prefab.
	/// </summary>
	void Start () {
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}


	void Update () {
	
	}
	
	
	protected override void LoadAssetBundle () {

		m_BKPrefab = p_assetBundle.LoadAsset<GameObject> ("bj2");

		m_rocketPrefab = p_assetBundle.LoadAsset<GameObject> ("huojian");

		m_clickPrefab = p_assetBundle.LoadAsset<GameObject> ("3_click");

		m_inputPrefab = p_assetBundle.LoadAsset<GameObject> ("3_input");
		m_errorRectPrefab = p_assetBundle.LoadAsset<GameObject> ("3_Error");
		m_leftRectPrefab = p_assetBundle.LoadAsset<GameObject> ("3_L");
		m_rightRectPrefab = p_assetBundle.LoadAsset<GameObject> ("3_R");
		m_tipPrefab = p_assetBundle.LoadAsset<GameObject> ("3_Tip");

		m_BK1Prefab = p_assetBundle.LoadAsset<GameObject> ("bj2_1"); 

		m_huojian = p_assetBundle.LoadAsset<GameObject> ("huojian");

	}

	protected override void InitGameVariables () {
		m_currentLevel = GameController.Instance.currentLevel;

		m_currentTestIsCorrect = true;
		
		m_duringAnimation = false;

		m_rectIndex = new int[m_maxTest];
		m_ErrorRectIndex = new int[m_maxTest][];
		m_setRectNum = new  int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) 
		{
			// Integer Range excludes the upper bound, giving 1..13; i-- redraws when a value
			// equals the previous test's, e.g. 5 then 5.
			m_rectIndex[i] = UnityEngine.Random.Range(1, 14);
			m_ErrorRectIndex [i] = new int[2];
			for (int j = 0; j < 2; j++) 
			{
				// On a duplicate, j-- makes the loop redraw the same entry, so the two error names
				// always differ.
				m_ErrorRectIndex [i] [j] = UnityEngine.Random.Range (1, 13);
				for(int k = j - 1; k >= 0; k--)
				{
					if( m_ErrorRectIndex [i] [k] == m_ErrorRectIndex [i] [j])
					{
						j--;
					}
				}
			}
			if( i > 0 && m_rectIndex[i] == m_rectIndex[i-1])
				i--;
		}
		for (int i = 0; i < m_maxTest; i++) 
		{
			// Gap position 0..7, redrawn like above so consecutive tests differ.
			m_setRectNum [i] = UnityEngine.Random.Range (0, 8);
			if( i > 0 && m_setRectNum[i] == m_setRectNum[i-1])
				i--;
		}

		GameObject.Find("Background").GetComponent<SpriteRenderer> ().sprite = m_BKPrefab.GetComponent<SpriteRenderer> ().sprite;//通过代码换背景
		GameObject pic1 = GameObject.Instantiate (m_BK1Prefab);
		pic1.transform.position = new Vector3(0, 5.6f);

		// Assigning to the loaded prefab's renderer means every later Instantiate of the rocket
		// shows this sprite.
		if (ResourceManager.Instance.p_isMale) {

		} else {
			m_rocketPrefab.GetComponent<SpriteRenderer> ().sprite = m_huojian.GetComponent<SpriteRenderer> ().sprite;
		}
	}

	protected override void BuildSectionUI () {
		m_duringAnimation = true;

		// Names "1" and "2" mark the correct left and right tiles and "3", "4" the errors; judge
		// compares clones by these names.
		List<GameObject> firstClickRectArray = new List<GameObject> ();
		firstClickRectArray.Add (GameObject.Instantiate (m_leftRectPrefab.transform.Find (m_rectIndex [m_currentTest].ToString ()).gameObject));
		firstClickRectArray [0].name = "1";
		firstClickRectArray.Add (GameObject.Instantiate (m_rightRectPrefab.transform.Find (m_rectIndex [m_currentTest].ToString ()).gameObject));
		firstClickRectArray [1].name = "2";
		firstClickRectArray.Add (GameObject.Instantiate (m_errorRectPrefab.transform.Find (m_ErrorRectIndex [m_currentTest] [0].ToString ()).gameObject));
		firstClickRectArray [2].name = "3";
		firstClickRectArray.Add (GameObject.Instantiate (m_errorRectPrefab.transform.Find (m_ErrorRectIndex [m_currentTest] [1].ToString ()).gameObject));
		firstClickRectArray [3].name = "4";
	
		// Only reshuffle when the last try was not a redo, so a redo shows the same layout.
		if (m_currentTestIsCorrect) {
			for (int i = 0; i < 4; i++) 
			{
				// On a repeat, i-- redraws that entry, e.g. draws 2, 0, 2 redraw the third.
				m_clickRectIndex[i] = UnityEngine.Random.Range(0, 4);
				for (int j = 0; j < i; j++) 
				{
					if( m_clickRectIndex[i] == m_clickRectIndex[j])
					{
						i --;
					}
				}
			}
		}
		m_rocket = GameObject.Instantiate (m_rocketPrefab);
		
		m_clickRect = GameObject.Instantiate (m_clickPrefab);
		// Collider and OnMouseAction make each slot clickable; reparenting the slot under its tile
		// makes sender.transform.parent in MouseActions the tile, and the tile goes under the
		// panel so the panel moves as one.
		for(int i = 1 ; i < 5; i++ )
		{
			m_clickRect.transform.Find(i.ToString()).gameObject.AddComponent<BoxCollider2D>();
			m_clickRect.transform.Find(i.ToString()).gameObject.AddComponent<OnMouseAction>();
			firstClickRectArray[m_clickRectIndex[i-1]].transform.position = new Vector3(m_clickRect.transform.Find(i.ToString()).position.x - firstClickRectArray[m_clickRectIndex[i-1]].GetComponent<Renderer>().bounds.size.x/2, m_clickRect.transform.Find(i.ToString()).position.y);
			m_clickRect.transform.Find(i.ToString()).SetParent(firstClickRectArray[m_clickRectIndex[i-1]].transform);
			firstClickRectArray[m_clickRectIndex[i-1]].transform.SetParent(m_clickRect.transform);

		}
		m_inputRect = GameObject.Instantiate (m_inputPrefab);
		// Fill starts hidden at zero width.
		m_inputRect.transform.Find ("1").localScale = new Vector3 (0, 1.01f, 1);
		m_inputRect.transform.SetParent (m_rocket.transform);
		m_inputRect.transform.localPosition = new Vector3 (0.15f, -5.88f, 0);


		// Rocket starts below the screen and the panel off to the right; both tween into view.
		m_rocket.transform.position = new Vector3 (0f, -18f);
		m_clickRect.transform.position = new Vector3 (16f, m_clickRect.transform.position.y);

		// Reset after the shuffle check; RedoCurrentTest clears it again afterwards.
		m_currentTestIsCorrect = true;

		ChangeiOSConfirmButton (false);
		
		m_clickObj = null;

		p_player.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		p_player.transform.position = new Vector3 (9f, -4.1f, 0f);
		p_player.SetActive (false);
		// After this 1s rise, MoveClick slides the panel in and, at level 0, builds the row.
		iTween.MoveTo (m_rocket, iTween.Hash ("y", 7.2f, "easeType", "linear", "time", 1f, 
		                                     "oncomplete", "MoveClick", "onCompleteTarget", gameObject));
	}

	// Mouse Action.
	protected override void MouseActions (GameObject sender, string eventString) {
		// Blocks new picks while a pick or scene tween is still in flight.
		if (m_duringAnimation){
			return;
		}
		base.MouseActions (sender, eventString);

		if (p_blocked) {
			return;
		}
		
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		
		// Status bar buttons have no tile parent or "enter" child, so they stop here.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		if (ResourceManager.Instance.isTablet) {
			// Tablet
			
			if (sender != p_iOSConfirmButton) {
				
				
				// Down selects and highlights, moving the highlight off any earlier slot; exit off
				// the selected slot cancels; up commits it.
				if (eventString == "down") {
					if (m_clickObj) {
						m_clickObj.transform.Find ("enter").gameObject.SetActive (false);
					}
					
					sender.transform.Find ("enter").gameObject.SetActive (true);
					m_clickObj = sender;
				}
				
				if (eventString == "exit" && m_clickObj && sender == m_clickObj) {
					m_clickObj.transform.Find ("enter").gameObject.SetActive (false);
					m_clickObj = null;
					
				}
				
				if (eventString == "up" && m_clickObj ) {

					m_duringAnimation = true;
					
					m_clickObj.transform.Find ("enter").gameObject.SetActive (false);
					// The tile and its children take the rocket's material; the clone made next
					// copies it.
					m_clickObj.transform.parent.GetComponent<SpriteRenderer> ().material = m_rocket.GetComponent<SpriteRenderer> ().material;
					foreach(Transform child in m_clickObj.transform.parent)
					{
						child.GetComponent<SpriteRenderer>().material = m_rocket.GetComponent<SpriteRenderer>().material;
					}
					// The clone keeps the tile's name so judge can read its kind; its copy of the
					// slot is destroyed, taking the collider and OnMouseAction with it.
					GameObject dragObj = GameObject.Instantiate (m_clickObj.transform.parent.gameObject);
					dragObj.name = m_clickObj.transform.parent.name;
					Destroy(dragObj.transform.Find(m_clickObj.name).gameObject);
					dragObj.transform.position = m_clickObj.transform.parent.position;
					
					m_clickPos = dragObj.transform.position;
					
					m_buton = null;
					m_buton = m_clickObj.transform.parent.gameObject;
					// Dims the source tile to half alpha until the pick is resolved.
					iTween.ColorTo(m_buton, iTween.Hash("a", 0.5f, "easeType", "linear", "time", 0.1f));
					m_clickObj = null;

					
					
					MoveClick (dragObj);
				}
				
			}
			
		} else {
			// Non-tablet.
			if (eventString == "enter") {
				sender.transform.Find("enter").gameObject.SetActive(true);
			}
			
			if (eventString == "exit") {
				sender.transform.Find("enter").gameObject.SetActive(false);
			}
			
			// Without a tablet, down commits at once, the same steps as the tablet's up.
			if (eventString == "down") {

				m_duringAnimation = true;
				
				sender.transform.Find("enter").gameObject.SetActive(false);
			
				sender.transform.parent.GetComponent<SpriteRenderer>().material = m_rocket.GetComponent<SpriteRenderer>().material;
				foreach(Transform child in sender.transform.parent)
				{
					child.GetComponent<SpriteRenderer>().material = m_rocket.GetComponent<SpriteRenderer>().material;
				}
				GameObject dragObj = GameObject.Instantiate(sender.transform.parent.gameObject);
				dragObj.name = sender.transform.parent.name;
				Destroy(dragObj.transform.Find(sender.name).gameObject);
				dragObj.transform.position = sender.transform.parent.position;
				
				m_clickPos = dragObj.transform.position;

				m_buton = null;
				m_buton = sender.transform.parent.gameObject;
				iTween.ColorTo(m_buton, iTween.Hash("a", 0.5f, "easeType", "linear", "time", 0.1f));

				MoveClick (dragObj);
			}
		}
	}


	/// <summary>
	/// Clearing the list lets both MoveClick paths start from an empty row.
	/// </summary>
	protected override void NewTest () {
		Destroy(m_rocket);
		if (m_clickRect)
			Destroy (m_clickRect);
		m_clickRectArray.Clear ();
		m_duringAnimation = false;

		BuildSectionUI ();
	}

	
	/// <summary>
	/// Cleared before NewTest to keep the layout; BuildSectionUI sets it true, so it is cleared
	/// again, and ToFinish then won't advance the test.
	/// </summary>
	private void RedoCurrentTest () {
		m_currentTestIsCorrect = false;
		NewTest ();
		m_currentTestIsCorrect = false;
	}

	private void Finish () {
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			UpdatePlayerOnSuccess ();
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Called when the rocket lands; with m_buton null, ContinueClick just re-enables input.
	/// </summary>
	private void MoveClick()
	{
		m_buton = null;
		iTween.MoveTo(m_clickRect, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f, 
		                                      "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
		
		// Level 0 row: eight tiles, even indices left ("1"), odd right ("2"), edge to edge from
		// x=-6.45; Count-2 is the previous tile because the new one is already at Count-1.
		if(m_currentLevel == 0)
		{
			for(int i = 0; i < 8; i ++)
			{
				if(i % 2 == 0)
				{
					m_clickRectArray.Add (GameObject.Instantiate (m_leftRectPrefab.transform.Find (m_rectIndex [m_currentTest].ToString ()).gameObject));
					m_clickRectArray [i].name = "1";
				}
				
				else
				{
					m_clickRectArray.Add (GameObject.Instantiate (m_rightRectPrefab.transform.Find (m_rectIndex [m_currentTest].ToString ()).gameObject));
					m_clickRectArray [i].name = "2";
				}
				
				if(i == 0)
				{
					m_clickRectArray[i].transform.position = new Vector3(-6.45f, m_inputRect.transform.position.y);
				}
				else {
					m_clickRectArray[i].transform.position = new Vector3(m_clickRectArray[m_clickRectArray.Count - 2].transform.position.x + m_clickRectArray[m_clickRectArray.Count - 2].GetComponent<Renderer>().bounds.size.x, m_inputRect.transform.position.y);
				}
				
				//R for correct tile
				if(m_setRectNum[m_currentTest] == i){

                    // The tip sits centred above the gap tile, which is then hidden; e.g.
                    // m_setRectNum 3 hides the fourth tile, a right half.
                    m_tip = GameObject.Instantiate(m_tipPrefab);
                    m_tip.transform.SetParent(m_rocket.transform);

                    m_tip.transform.position = new Vector3(m_clickRectArray[i].transform.position.x + m_clickRectArray[i].GetComponent<Renderer>().bounds.size.x/2,
                        m_clickRectArray[i].transform.position.y + m_clickRectArray[i].GetComponent<Renderer>().bounds.size.y, 0);


					

					m_clickRectArray[i].SetActive(false);
				}	
				m_clickRectArray [i].transform.SetParent (m_rocket.transform);
			}
		}
	}
	/// <summary>
	/// The clone moves for 0.5s; the second tween has no target values and acts as a 0.55s timer
	/// that calls judge with the clone.
	/// </summary>
	private void MoveClick(GameObject sender)
	{
		if(m_currentLevel > 0)
		{
			if(m_clickRectArray.Count <= 0 )
			{
				iTween.MoveTo(sender, iTween.Hash("x", -6.25f, "y", m_inputRect.transform.position.y, "easeType", "linear", "time", 0.5f));
			}
			else
			{
				// Next clone lands 0.2 past the last placed tile's right edge; judge closes that
				// gap on success.
				iTween.MoveTo(sender, iTween.Hash("x", m_clickRectArray[m_clickRectArray.Count - 1].transform.position.x + m_clickRectArray[m_clickRectArray.Count - 1].GetComponent<Renderer>().bounds.size.x + 0.2f, "y", m_inputRect.transform.position.y, "easeType", "linear", "time", 0.5f));
			}
			iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.55f, 
			                                      "oncomplete", "judge", "onCompleteTarget", gameObject, "oncompleteparams", sender));
		}
		else
		{

			// Level 0 aims the clone at the hidden tile's x.
			iTween.MoveTo(sender, iTween.Hash("x", m_clickRectArray[m_setRectNum[m_currentTest]].transform.position.x, "y", m_inputRect.transform.position.y, "easeType", "linear", "time", 0.5f));

			iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.55f, 
			                                      "oncomplete", "judge", "onCompleteTarget", gameObject, "oncompleteparams", sender));

		}

	}

	private void judge(GameObject sender)
	{
		if(m_currentLevel > 0)
		{
			// Expected kind alternates: with 0 or 2 tiles placed it needs "1", with 1 or 3 it
			// needs "2"; error tiles never match.
			if(m_clickRectArray.Count % 2 == 0 && sender.name == "1" || m_clickRectArray.Count % 2 == 1 && sender.name == "2"){
				iTween.MoveTo(sender, iTween.Hash("x", sender.transform.position.x - 0.2f, "easeType", "linear", "time", 0.25f));
				m_clickRectArray.Add(sender);
				
				m_clickRectArray[m_clickRectArray.Count - 1].transform.SetParent(m_rocket.transform);
				// ContinueClick hands over to IsetRect once four tiles are down.
				if(m_clickRectArray.Count < 8){
					iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.55f, 
				                                      	"oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
				}else{
					iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.55f, 
				                                      	"oncomplete", "ToFinish", "onCompleteTarget", gameObject));
				}
			} else {
				// A wrong pick does not clear m_currentTestIsCorrect; it slides left, then
				// MoveError returns it.
				iTween.MoveTo(sender, iTween.Hash("x", sender.transform.position.x - 0.4f, "easeType", "linear", "time", 0.25f));
				
				iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.55f, 
				                                      "oncomplete", "MoveError", "onCompleteTarget", gameObject, "oncompleteparams", sender));
			}

		}
		else
		{
			// Compared by name with the hidden tile, so either correct left or right tile matching
			// it is accepted.
			if(sender.name == m_clickRectArray[m_setRectNum[m_currentTest]].name)
			{
				sender.transform.parent = m_rocket.transform;
				iTween.ColorTo(m_buton, iTween.Hash("a", 1f, "easeType", "linear", "time", 0.1f
				                                    , "oncomplete", "ToFinish", "onCompleteTarget", gameObject));
			}
			else
			{
				iTween.MoveTo(sender, iTween.Hash("x", sender.transform.position.x - 0.2f, "easeType", "linear", "time", 0.25f));
				
				iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.55f, 
				                                      "oncomplete", "MoveError", "onCompleteTarget", gameObject, "oncompleteparams", sender));
			}
		}
	}

	/// <summary>
	/// Each wait outlasts its tween, so the nudge and the return finish before the clone is
	/// destroyed and input reopens.
	/// </summary>
	IEnumerator MoveError(GameObject sender)
	{

		iTween.MoveTo(sender, iTween.Hash("x", sender.transform.position.x + 0.2f, "easeType", "linear", "time", 0.25f));
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(sender, iTween.Hash("x", m_clickPos.x, "y", m_clickPos.y, "easeType", "linear", "time", 0.5f));
		yield return new WaitForSeconds(0.55f);
		
		iTween.ColorTo(m_buton, iTween.Hash("a", 1f, "easeType", "linear", "time", 0.1f));
		
		Destroy (sender);
		
		m_duringAnimation = false;
	}

	/// <summary>
	/// Reached from the panel slide-in (m_buton null) or from an accepted level&gt;0 placement.
	/// </summary>
	private void ContinueClick()
	{
		if(m_buton) {
			iTween.ColorTo(m_buton, iTween.Hash("a", 1f, "easeType", "linear", "time", 0.1f));
			// From four placed tiles, input stays blocked and IsetRect completes the row.
			if(m_clickRectArray.Count < 4){
				m_duringAnimation = false;
			}
			else{
				StartCoroutine(IsetRect());
			}
		}
		else
		{
			m_duringAnimation = false;
		}

	}
	/// <summary>
	/// Each 1.05s wait outlasts its 1s tween so the steps play one after another.
	/// </summary>
	IEnumerator ToFinish()
	{
		m_inputRect.transform.Find("1").gameObject.SetActive(true);

        if (m_tip)
        {
            Destroy(m_tip);
        }


		iTween.ScaleTo(m_inputRect.transform.Find ("1").gameObject, iTween.Hash("x", 1.01f, "easeType", "linear", "time", 1f));
		iTween.ColorTo(m_clickRect, iTween.Hash("a", 0f, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds(1.05f);
		
		Destroy (m_clickRect);
		iTween.ScaleTo(m_rocket, iTween.Hash("x", 0.25f, "y", 0.25f, "easeType", "linear", "time", 1f));
		iTween.MoveTo(m_rocket, iTween.Hash("x", 0f , "y", 0f, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds(1.05f);
		
		
		
		iTween.MoveTo(m_rocket, iTween.Hash("y", 10f , "easeType", "linear", "time", 1f));

		// A redone test is not counted; Finish reports it as a failure and the same test comes back.
		if (m_currentTestIsCorrect) {
			m_currentTest++;

			// E.g. after the third success, 3/7 gives about 0.43.
			float percentage = (float)m_currentTest / (float)m_maxTest;
			
			UpdateStatusBarOnSuccess (percentage); 
		}
		
		yield return new WaitForSeconds(1.05f);
		
		Finish ();
	}
	
	IEnumerator IsetRect()
	{
		// Each pass clones the first two placed tiles (a left-right pair), starts them at the
		// panel tile of the same name and moves them to the row end, T2 after T1's width; from
		// four placed, two passes reach eight.
		while(m_clickRectArray.Count < 8){
			GameObject T1 = GameObject.Instantiate(m_clickRectArray[0]);
			T1.transform.localScale = new Vector3(1, 1, 1);
			T1.transform.position = m_clickRect.transform.Find(m_clickRectArray[0].name).position;
			GameObject T2 = GameObject.Instantiate(m_clickRectArray[1]);
			T2.transform.localScale = new Vector3(1, 1, 1);
			T2.transform.position = m_clickRect.transform.Find(m_clickRectArray[1].name).position;


			iTween.MoveTo(T1, iTween.Hash("x",m_clickRectArray[m_clickRectArray.Count - 1].transform.position.x + m_clickRectArray[m_clickRectArray.Count - 1].GetComponent<Renderer>().bounds.size.x, "y", m_inputRect.transform.position.y, "easeType", "linear", "time", 1f));
			iTween.MoveTo(T2, iTween.Hash("x", m_clickRectArray[m_clickRectArray.Count - 1].transform.position.x + m_clickRectArray[m_clickRectArray.Count - 1].GetComponent<Renderer>().bounds.size.x + T1.GetComponent<Renderer>().bounds.size.x, "y", m_inputRect.transform.position.y, "easeType", "linear", "time", 1f));
			yield return new WaitForSeconds(1.05f);

			// Added only after the move, so the next pass measures the row end from these tiles.
			m_clickRectArray.Add(T1);
			m_clickRectArray.Add(T2);
			T1.transform.SetParent(m_rocket.transform);
			T2.transform.SetParent(m_rocket.transform);
		}

		StartCoroutine (ToFinish ());
	}


}
