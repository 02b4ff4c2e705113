/*
 * Runs a pattern-completion game over m_maxTest rounds. Each round, a rocket flies up carrying a
 * row built by repeating one pattern group from the level's prefab, and a panel of four choice
 * shapes slides in from the right. At levels 0 and 1 one row piece is hidden, and one correct
 * choice ends the round. At levels 2 and 3 the row starts as hidden slots that the player fills in
 * order, and IsetRect completes it. Each pick is cloned, flown to its target and checked by judge,
 * with iTween oncomplete callbacks named by string chaining the steps, while m_duringAnimation
 * blocks input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * Builds a pattern of shapes on the rocket that the player completes
 * by placing the matching shapes into the gaps
 */ 
public class APPatternWalkwayWithShapesManager : SectionManager {
	
	
	//Game Variables
	private GameObject m_rocket;
	/// <summary>
	/// Panel of four choice slots named "1" to "4". BuildSectionUI puts a shape copy over each
	/// slot, and IsetRect later finds those shapes in it by name.
	/// </summary>
	private GameObject m_clickRect;
	/// <summary>
	/// Attached to the rocket. Its y is the baseline the pattern row is laid on, and its child "1"
	/// is the bar that ToFinish fills from x scale 0.
	/// </summary>
	private GameObject m_inputRect;
	/// <summary>
	/// Tablet only: the slot pressed but not yet released, whose "enter" highlight is showing.
	/// </summary>
	private GameObject m_clickObj;
	/// <summary>
	/// The chosen choice shape, faded to half alpha while its clone is in flight and restored when
	/// the clone lands or returns. MoveClick() nulls it so the slide-in's ContinueClick only
	/// unblocks input.
	/// </summary>
	private GameObject m_buton;
	private GameObject m_tip;
	/// <summary>
	/// Level prefab whose children are pattern groups named by number. Each group's children are
	/// the shapes of one pattern.
	/// </summary>
	private GameObject m_rectInset;
	/// <summary>
	/// Index of the current round. It only advances in ToFinish after a round that was not redone.
	/// </summary>
	private int m_currentTest;
	private int m_maxTest = 7;
	/// <summary>
	/// Pattern group chosen for each round, by group name.
	/// </summary>
	int[] m_rectIndex;
	/// <summary>
	/// Row position of the hidden piece for each round, used at levels 0 and 1.
	/// </summary>
	int[] m_setRectNum;
	/// <summary>
	/// Indexes into the group's shape copies, chosen as distinct random picks, for which shape goes
	/// on each of the four choice slots.
	/// </summary>
	int[] m_clickRectIndex = new int[4];
	/// <summary>
	/// At levels 0 and 1, the whole visible row including the hidden gap piece. At levels 2 and 3,
	/// the shapes placed so far, so its Count is the index of the next target slot.
	/// </summary>
	List<GameObject> m_clickRectArray = new List<GameObject>();
	/// <summary>
	/// Levels 2 and 3 only: inactive copies of the row that mark where each placed shape must land.
	/// </summary>
	List<GameObject> m_hideRectArray = new List<GameObject>();
	/// <summary>
	/// Start position of the flying clone, where MoveError sends a wrong pick back.
	/// </summary>
	private Vector3 m_clickPos = new Vector3();
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores every event, including redo.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Number of placements in one pattern repeat. ContinueClick waits for twice this many before
	/// IsetRect fills the rest.
	/// </summary>
	private int m_clickNum;
	
	//Asset Bundle Variables
	private GameObject m_BKPrefab;
	/// <summary>
	/// InitGameVariables may replace this prefab's sprite, which then applies to every rocket
	/// instantiated afterwards.
	/// </summary>
	private GameObject m_rocketPrefab;
	private GameObject m_clickPrefab;
	private GameObject m_inputPrefab;
	private GameObject m_rectLv0Prefab;
	private GameObject m_rectLv1Prefab;
	private GameObject m_rectLv2Prefab;
	private GameObject m_rectLv3Prefab;
	private GameObject m_tipPrefab;
	private GameObject m_BKUp;
	private GameObject m_huojian;
	
	//Unity
	
	private void Start () {
		// The order matters: InitGameVariables reads the loaded prefabs, and BuildSectionUI
		// indexes m_rectIndex with m_currentTest.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		
		BuildSectionUI ();
	}
	private void Update () {
		
	}
	
	/// <summary>
	/// load assets from asset bundles
	/// </summary>
	protected override void LoadAssetBundle() {
		//load prefabs or other assets from the asset bundle
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("bj2");
		m_rocketPrefab = p_assetBundle.LoadAsset<GameObject>("huojian");
		m_clickPrefab = p_assetBundle.LoadAsset<GameObject>("3_click");
		m_inputPrefab = p_assetBundle.LoadAsset<GameObject>("3_input");
		m_rectLv0Prefab = p_assetBundle.LoadAsset<GameObject>("3_LV1");
		m_rectLv1Prefab = p_assetBundle.LoadAsset<GameObject>("3_LV2");
		m_rectLv2Prefab = p_assetBundle.LoadAsset<GameObject>("3_LV3");
		m_rectLv3Prefab = p_assetBundle.LoadAsset<GameObject>("3_LV4");
		m_tipPrefab = p_assetBundle.LoadAsset<GameObject>("3_Tip");
		m_BKUp = p_assetBundle.LoadAsset<GameObject>("bj2_1");
		// Alternate rocket art, swapped in when the player is not male.
		m_huojian = p_assetBundle.LoadAsset<GameObject>("huojian1");
	}
	
	/// <summary>
	/// Initialize game variables and card questions.
	/// </summary>
	protected override void InitGameVariables() {
		// Levels 0, 1 and 2 pick their own prefab; any other value falls to the last one.
		m_currentLevel = GameController.Instance.currentLevel;
		m_currentTestIsCorrect = true;
		m_duringAnimation = false;
		int n = 0;
		if (m_currentLevel == 0) {
			m_rectInset = m_rectLv0Prefab;
		} else if (m_currentLevel == 1) {
			m_rectInset = m_rectLv1Prefab;
		} else if (m_currentLevel == 2) {
			m_rectInset = m_rectLv2Prefab;
		} else {
			m_rectInset = m_rectLv3Prefab;
		}
		
		// Counts the groups in the level prefab.
		foreach (Transform a in m_rectInset.transform) {
			n++;
		}
		m_rectIndex = new int[m_maxTest];
		m_setRectNum = new int[m_maxTest];
		
		for (int i = 0; i < m_maxTest; i++) {
			// Integer Random.Range excludes its maximum, so only groups 1 to n - 1 can be drawn.
			m_rectIndex[i] = Random.Range(1, n);
			// Redraws when a round repeats the previous round's group, but only for rounds 1 to n
			// - 2. With n = 7, rounds 1 to 5 differ from their predecessor while round 6 may
			// repeat round 5. With n = 2 only group 1 exists, and this bound stops the redraw from
			// looping forever.
			if (i < n - 1 && i > 0 && i < n && m_rectIndex[i] == m_rectIndex[i - 1]) {
				i--;
			}
		}
		
		for (int j = 0; j < m_maxTest; j++) {
			m_setRectNum[j] = Random.Range(0,8);// Index of the shape left out of the pattern
			// Redraws so no two consecutive rounds hide the same row position.
			if (j > 0 && m_setRectNum[j] == m_setRectNum[j - 1]) {
				j--;
			}
		}
		
		// Swaps the scene background sprite and adds the upper strip at y 5.6.
		GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
		GameObject m_BKupDown = Instantiate(m_BKUp);
		m_BKupDown.transform.position = new Vector3(0, 5.6f);
		
		if (!ResourceManager.Instance.p_isMale) {
			// Changes the sprite on the prefab itself rather than an instance.
			m_rocketPrefab.GetComponent<SpriteRenderer>().sprite = m_huojian.GetComponent<SpriteRenderer>().sprite;
		}
	}
	
	/// <summary>
	/// Builds the UI for the specific section
	/// </summary>
	protected override void BuildSectionUI() {
		// Input stays blocked until the choice panel has slid in.
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		bool m_speciel = false;
		int i = 0;
		m_clickNum = 0;
		List<GameObject> m_buttonArray = new List<GameObject>();
		// The group is looked up by its numeric name, and every child is copied as a candidate
		// choice.
		foreach (Transform child in m_rectInset.transform.Find(m_rectIndex[m_currentTest].ToString())) {
			m_buttonArray.Add (Instantiate(child.gameObject));
			m_buttonArray[m_buttonArray.Count-1].name = child.name;
			i ++;
			// A child counts as a pattern piece only if its name is "<group>-<position>" with
			// position equal to its place among the group's children. For group 3, the first child
			// must be "3-1" and the second "3-2".
			if (child.name == m_rectIndex[m_currentTest].ToString() + "-" + i.ToString()) {
				m_clickNum ++;
				Bounds m_boundsSize = child.GetComponent<Renderer>().bounds;
				Vector3 m_lvSize = m_boundsSize.size;
				// Pieces shorter than one unit are laid in half-height rows, and each one flips
				// this flag.
				if( m_lvSize.y < 1f) {
					m_speciel = ! m_speciel;
				}
			}
		}
		// An odd number of short pieces adds one placement. Three pieces with one short give
		// m_clickNum 4; with two short they give 3.
		if (m_speciel) {
			m_clickNum ++;
		}
		
		// Always true here, since it was set just above. Each pick is redrawn until it differs
		// from all earlier picks.
		if (m_currentTestIsCorrect) {
			for (int a = 0; a < m_buttonArray.Count; a ++) {
				m_clickRectIndex[a] = Random.Range(0, m_buttonArray.Count);
				for (int b = 0; b < a; b ++ ) {
					if (m_clickRectIndex[a] == m_clickRectIndex[b]) {
						a --;
					}
				}
			}
		}
		
		m_rocket = Instantiate(m_rocketPrefab);
		
		m_clickRect = Instantiate(m_clickPrefab);
		
		// Each slot gets a collider and OnMouseAction so it reports mouse events to MouseActions.
		// The slot is then made a child of the shape it carries, which is why MouseActions treats
		// sender.transform.parent as the chosen shape.
		for (int j = 1; j < 5; j ++) {
			
			m_clickRect.transform.Find(j.ToString()).gameObject.AddComponent<BoxCollider2D>();
			m_clickRect.transform.Find(j.ToString()).gameObject.AddComponent <OnMouseAction> ();
			// Shifts the shape half its own width left of the slot's x.
			m_buttonArray[m_clickRectIndex[j-1]].transform.position = new Vector3(m_clickRect.transform.Find(j.ToString()).position.x - m_buttonArray[m_clickRectIndex[j-1]].GetComponent<Renderer>().bounds.size.x / 2, m_clickRect.transform.Find(j.ToString()).position.y);
			m_clickRect.transform.Find(j.ToString()).SetParent(m_buttonArray[m_clickRectIndex[j-1]].transform);
			m_buttonArray[m_clickRectIndex[j-1]].transform.SetParent(m_clickRect.transform);
		}
		
		m_inputRect = Instantiate(m_inputPrefab);
		// Zero x scale hides the bar until ToFinish grows it.
		m_inputRect.transform.Find("1").localScale = new Vector3(0.0f, 1.01f, 1);
		
		m_inputRect.transform.SetParent(m_rocket.transform);
		
		// Rocket starts below the screen and the panel to the right; both are tweened into view.
		m_rocket.transform.position = new Vector3(0f, -18f);
		m_clickRect.transform.position = new Vector3(16f, m_clickRect.transform.position.y);
		m_currentTestIsCorrect = true;
		ChangeiOSConfirmButton(false);
		m_clickObj = null;
		
		// The player is resized, placed and hidden until Finish shows it again.
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		p_player.transform.position = new Vector3(8.5f, -4.1f, 0f);
		p_player.SetActive(false);
		// After the 1 s rise, iTween calls MoveClick by name with no argument. Renaming any method
		// used in these callback strings breaks the chain without a compile error.
		iTween.MoveTo(m_rocket, iTween.Hash("y", 7.2f, "easeType", "linear", "time", 1f, 
		                                    "oncomplete", "MoveClick", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Mouse actions specific to game controls
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);
		if (p_blocked) {
			return;
		}
		
		// Redo is checked before the status-bar filter, so the redo button keeps working.
		if ((sender == p_redo) && eventString == "down") {
			RedoCurrentTest();
		}
		
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		// Tablets select on press and commit on release, and sliding off the pressed slot cancels.
		// Desktop commits on press, with hover highlighting.
		if (ResourceManager.Instance.isTablet == true) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "down") {
					if (m_clickObj) {
						m_clickObj.transform.Find("enter").gameObject.SetActive(false);
					}
					sender.transform.Find("enter").gameObject.SetActive(true);
					m_clickObj = sender;
				}
				// Only clears the selection when leaving the slot that is selected.
				if (eventString == "exit" && m_clickObj && sender == m_clickObj){
					m_clickObj.transform.Find("enter").gameObject.SetActive(false);
					m_clickObj = null;
				}
				if (eventString == "up" && m_clickObj) {
					m_duringAnimation = true;
					m_clickObj.transform.Find("enter").gameObject.SetActive(false);
					
					// The shape and its parts take the rocket's material before being cloned, so
					// the clone carries the same material.
					m_clickObj.transform.parent.GetComponent<SpriteRenderer>().material = m_rocket.GetComponent<SpriteRenderer>().material;
					foreach (Transform Parts in m_clickObj.transform.parent) {
						Parts.GetComponent<SpriteRenderer>().material = m_rocket.GetComponent<SpriteRenderer>().material;
					}
					
					// The clone flies to the target while the original stays in the panel.
					GameObject m_buttonDown = Instantiate(m_clickObj.transform.parent.gameObject);
					
					m_buttonDown.name = m_clickObj.transform.parent.name;
					
					// Removes the clone's copy of the slot, so the clone has no collider or mouse
					// handler and cannot be clicked.
					Destroy(m_buttonDown.transform.Find(m_clickObj.name).gameObject);
					
					m_buttonDown.transform.position = m_clickObj.transform.parent.position;
					m_clickPos = m_buttonDown.transform.position;
					SpriteRenderer m_SPR = m_buttonDown.GetComponent<SpriteRenderer>();
					// Raising the sorting order by one draws the clone over the original during
					// its flight.
					m_SPR.sortingOrder = m_SPR.sortingOrder + 1;
					foreach (Transform Parts in m_buttonDown.transform) {
						SpriteRenderer m_SPParts = Parts.GetComponent<SpriteRenderer>();
						m_SPParts.sortingOrder = m_SPParts.sortingOrder + 1;
					}
					m_buton = null;
					m_buton = m_clickObj.transform.parent.gameObject;
					// The original fades to half alpha to show it is in use, and is restored in
					// judge, MoveError or ContinueClick.
					iTween.ColorTo(m_buton, iTween.Hash("a",0.5f,"easeType", "linear","time", 0.1f));
					m_clickObj = null;
					
					MoveClick(m_buttonDown);
				}
			}
		} else {
			if (eventString == "enter") {
				sender.transform.Find("enter").gameObject.SetActive(true);
			}
			if (eventString == "exit"){
				sender.transform.Find("enter").gameObject.SetActive(false);
			}
			
			// Same commit as the tablet release path, driven by the pressed slot itself.
			if (eventString == "down") {
				
				m_duringAnimation = true;
				sender.transform.Find("enter").gameObject.SetActive(false);
				
				sender.transform.parent.GetComponent<SpriteRenderer>().material = m_rocket.GetComponent<SpriteRenderer>().material;
				foreach (Transform Parts in sender.transform.parent) {
					Parts.GetComponent<SpriteRenderer>().material = m_rocket.GetComponent<SpriteRenderer>().material;
				}
				
				GameObject m_buttonDown = Instantiate(sender.transform.parent.gameObject);
				
				m_buttonDown.name = sender.transform.parent.name;
				
				Destroy(m_buttonDown.transform.Find(sender.name).gameObject);
				
				m_buttonDown.transform.position = sender.transform.parent.position;
				SpriteRenderer m_SPR = m_buttonDown.GetComponent<SpriteRenderer>();
				m_SPR.sortingOrder = m_SPR.sortingOrder + 1;
				foreach (Transform Parts in m_buttonDown.transform) {
					SpriteRenderer m_SPParts = Parts.GetComponent<SpriteRenderer>();
					m_SPParts.sortingOrder = m_SPParts.sortingOrder + 1;
				}
				m_clickPos = m_buttonDown.transform.position;
				m_buton = null;
				m_buton = sender.transform.parent.gameObject;
				iTween.ColorTo(m_buton, iTween.Hash("a",0.5f,"easeType", "linear","time", 0.1f));
				
				MoveClick(m_buttonDown);
			}
		}
	}
	
	/// <summary>
	/// Creates a new test.
	/// </summary>
	protected override void NewTest() {
		// Destroying the rocket also removes everything parented to it: row pieces, hidden slots,
		// placed clones, tip and bar.
		Destroy(m_rocket);
		if (m_clickRect) {
			Destroy(m_clickRect);
		}
		// The lists only held objects that were destroyed above, so they are emptied before the
		// rebuild.
		m_clickRectArray.Clear();
		m_hideRectArray.Clear();
		m_duringAnimation = false;
		BuildSectionUI();	
	}
	
	/// <summary>
	/// Called to redo current test.
	/// </summary>
	private void RedoCurrentTest() {
		// BuildSectionUI resets the flag to true, so it is set false again after the rebuild. That
		// way Finish reports this round as a failure.
		m_currentTestIsCorrect = false;
		NewTest();
		m_currentTestIsCorrect = false;
	}
	
	/// <summary>
	/// Finish the section
	/// </summary>
	private void Finish() {
		p_player.SetActive(true);
		if (m_currentTestIsCorrect) {
			UpdatePlayerOnSuccess();
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure ();
		}
	}
	
	/// <summary>
	/// Slide in the choices and lay out the pattern on the rocket.
	/// </summary>
	private void MoveClick() {
		// With m_buton null, the ContinueClick that follows the slide-in only re-enables input.
		m_buton = null;
		iTween.MoveTo(m_clickRect, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f, 
		                                   "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
		int i;
		Vector3 sizeRocket;
		Bounds sizeObj;
		
		// Levels 0 and 1 build a visible row, then hide one piece of it.
		if (m_currentLevel < 2) {
			// Each pass appends one full repeat of the group, starting at x -6.45 with each piece
			// placed after the previous one's width, until the last piece reaches x 5.
			while (m_clickRectArray.Count < 1 || m_clickRectArray[m_clickRectArray.Count-1].transform.position.x < 5f ) {
				int j = 0;
				foreach (Transform child in m_rectInset.transform.Find(m_rectIndex[m_currentTest].ToString())) {
					j ++;
					if (child.name == m_rectIndex[m_currentTest].ToString() + "-" + j.ToString()) {
						m_clickRectArray.Add(Instantiate(child.gameObject));
						m_clickRectArray[m_clickRectArray.Count - 1].name = child.name;
						m_clickRectArray[m_clickRectArray.Count - 1].transform.SetParent(m_rocket.transform);
						
						
						Bounds m_boundsSize = m_clickRectArray[m_clickRectArray.Count - 1].GetComponent<Renderer>().bounds;
						Vector3 m_lvSize = m_boundsSize.size;
						// Short pieces sit just below the baseline.
						if( m_lvSize.y < 1f) {
							if (m_clickRectArray.Count == 1) {
								m_clickRectArray[m_clickRectArray.Count-1].transform.position = new Vector3(-6.45f, m_inputRect.transform.position.y - m_clickRectArray[m_clickRectArray.Count-1].GetComponent<Renderer>().bounds.size.y/2);
							} else {
								m_clickRectArray[m_clickRectArray.Count-1].transform.position = new Vector3(m_clickRectArray[m_clickRectArray.Count-2].transform.position.x + m_clickRectArray[m_clickRectArray.Count-2].GetComponent<Renderer>().bounds.size.x, m_inputRect.transform.position.y - m_clickRectArray[m_clickRectArray.Count-1].GetComponent<Renderer>().bounds.size.y/2);
							}
							
							// At level 0, except group 6, each short piece gets a twin stacked
							// above it at the same x.
							if (m_currentLevel == 0 && m_rectIndex[m_currentTest] != 6) {
								m_clickRectArray.Add(Instantiate(child.gameObject));
								m_clickRectArray[m_clickRectArray.Count - 1].name = child.name;
								m_clickRectArray[m_clickRectArray.Count - 1].transform.SetParent(m_rocket.transform);
								
								m_clickRectArray[m_clickRectArray.Count-1].transform.position = new Vector3(m_clickRectArray[m_clickRectArray.Count-2].transform.position.x, m_inputRect.transform.position.y + m_clickRectArray[m_clickRectArray.Count-1].GetComponent<Renderer>().bounds.size.y/2);
							} else if (m_currentLevel == 0 && m_clickRectArray.Count % 4 == 0) {
								m_clickRectArray[m_clickRectArray.Count-1].transform.position = new Vector3(m_clickRectArray[m_clickRectArray.Count-2].transform.position.x, m_inputRect.transform.position.y + m_clickRectArray[m_clickRectArray.Count-1].GetComponent<Renderer>().bounds.size.y/2);
							}
						} else {
							// Full-height pieces are centred on the baseline.
							if (m_clickRectArray.Count == 1) {
								m_clickRectArray[m_clickRectArray.Count-1].transform.position = new Vector3(-6.45f, m_inputRect.transform.position.y );
							} else {
								m_clickRectArray[m_clickRectArray.Count-1].transform.position = new Vector3(m_clickRectArray[m_clickRectArray.Count-2].transform.position.x + m_clickRectArray[m_clickRectArray.Count-2].GetComponent<Renderer>().bounds.size.x, m_inputRect.transform.position.y );
							}
						}
					}
				}
			}
			for (i = 0;i < m_clickRectArray.Count;i ++) {
				// Only the piece at the round's hidden position is hidden. If the row is shorter
				// than that position, no piece is hidden and no tip appears.
				if (m_setRectNum[m_currentTest] == i) {
					m_tip = Instantiate(m_tipPrefab);
					m_tip.transform.SetParent(m_rocket.transform);
					m_tip.transform.position = new Vector3(m_clickRectArray[i].transform.position.x + m_clickRectArray[i].GetComponent<Renderer>().bounds.size.x/2, m_clickRectArray[i].transform.position.y + m_clickRectArray[i].GetComponent<Renderer>().bounds.size.y , 0);
					// A tip that would sit below y 3 is flipped and set at y 0.4; otherwise it is
					// set at y 3.4.
					if(m_tip.transform.position.y < 3) {
						m_tip.transform.eulerAngles = new Vector3(0, 0, 180);
						m_tip.transform.position = new Vector3(m_tip.transform.position.x, 0.4f, 0);
					} else {
						m_tip.transform.position = new Vector3(m_tip.transform.position.x, 3.4f, 0);
					}
					m_clickRectArray[i].SetActive(false);
				}
			}
		} else {
			// Levels 2 and 3 lay out the same row, but as inactive target slots that the player
			// fills.
			while (m_hideRectArray.Count < 1 || m_hideRectArray[m_hideRectArray.Count-1].transform.position.x < 5f ) {
				
				
				int k = 0;
				foreach (Transform child in m_rectInset.transform.Find(m_rectIndex[m_currentTest].ToString())) {
					k ++;
					if (child.name == m_rectIndex[m_currentTest].ToString() + "-" + k.ToString()) {
						m_hideRectArray.Add(Instantiate(child.gameObject));
						m_hideRectArray[m_hideRectArray.Count - 1].name = child.name;
						m_hideRectArray[m_hideRectArray.Count - 1].transform.SetParent(m_rocket.transform);
						m_hideRectArray[m_hideRectArray.Count - 1].SetActive(false);
						
						sizeObj = m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<Renderer>().bounds;
						sizeRocket = sizeObj.size;
						
						if(sizeRocket.y < 1f) {
							if (m_hideRectArray.Count == 1) {
								m_hideRectArray[m_hideRectArray.Count-1].transform.position = new Vector3(-6.45f, m_inputRect.transform.position.y - m_hideRectArray[m_hideRectArray.Count-1].GetComponent<Renderer>().bounds.size.y/2);
							} else {
								m_hideRectArray[m_hideRectArray.Count-1].transform.position = new Vector3(m_hideRectArray[m_hideRectArray.Count-2].transform.position.x + m_hideRectArray[m_hideRectArray.Count-2].GetComponent<Renderer>().bounds.size.x, m_inputRect.transform.position.y - m_hideRectArray[m_hideRectArray.Count-1].GetComponent<Renderer>().bounds.size.y/2);
							}
							
							// At level 2, short pieces are paired as at level 0, except in groups
							// 6 and 4.
							if (m_currentLevel == 2 && m_rectIndex[m_currentTest] != 6 && m_rectIndex[m_currentTest] != 4) {
								m_hideRectArray.Add(Instantiate(child.gameObject));
								m_hideRectArray[m_hideRectArray.Count - 1].name = child.name;
								m_hideRectArray[m_hideRectArray.Count - 1].transform.SetParent(m_rocket.transform);
								m_hideRectArray[m_hideRectArray.Count - 1].SetActive(false);
								m_hideRectArray[m_hideRectArray.Count-1].transform.position = new Vector3(m_hideRectArray[m_hideRectArray.Count-2].transform.position.x, m_inputRect.transform.position.y + m_hideRectArray[m_hideRectArray.Count-1].GetComponent<Renderer>().bounds.size.y/2);
							} else if (m_currentLevel == 2) {
								// Group 6 lifts at Count 4, 8, 12. Group 4 lifts where Count % 3
								// equals Count / 3 - 1, which holds at Count 3 (0 = 0), 7 (1 = 1)
								// and 11 (2 = 2) but not at 15 (0 vs 4).
								if (m_hideRectArray.Count % 4 == 0 && m_rectIndex[m_currentTest] == 6 || m_hideRectArray.Count % 3 == m_hideRectArray.Count / 3 - 1 && m_rectIndex[m_currentTest] == 4) {
									m_hideRectArray[m_hideRectArray.Count-1].transform.position = new Vector3(m_hideRectArray[m_hideRectArray.Count-2].transform.position.x, m_inputRect.transform.position.y + m_hideRectArray[m_hideRectArray.Count-1].GetComponent<Renderer>().bounds.size.y/2);
								}
							}
							
							// At level 3, short pieces are paired except in groups 2 and 5.
							if (m_currentLevel == 3 && m_rectIndex[m_currentTest] != 2 && m_rectIndex[m_currentTest] != 5) {
								m_hideRectArray.Add(Instantiate(child.gameObject));
								m_hideRectArray[m_hideRectArray.Count - 1].name = child.name;
								m_hideRectArray[m_hideRectArray.Count - 1].transform.SetParent(m_rocket.transform);
								m_hideRectArray[m_hideRectArray.Count - 1].SetActive(false);
								m_hideRectArray[m_hideRectArray.Count-1].transform.position = new Vector3(m_hideRectArray[m_hideRectArray.Count-2].transform.position.x, m_inputRect.transform.position.y + m_hideRectArray[m_hideRectArray.Count-1].GetComponent<Renderer>().bounds.size.y/2);
							} else if (m_currentLevel == 3) {
								// Group 2 lifts at Count 3, 6, 9, and group 5 uses the same rule
								// as group 4 above.
								if (m_hideRectArray.Count % 3 == 0 && m_rectIndex[m_currentTest] == 2 || m_hideRectArray.Count % 3 == m_hideRectArray.Count / 3 - 1 && m_rectIndex[m_currentTest] == 5) {
									m_hideRectArray[m_hideRectArray.Count-1].transform.position = new Vector3(m_hideRectArray[m_hideRectArray.Count-2].transform.position.x, m_inputRect.transform.position.y + m_hideRectArray[m_hideRectArray.Count-1].GetComponent<Renderer>().bounds.size.y/2);
								}
							}
						} else {
							if (m_hideRectArray.Count == 1) {
								m_hideRectArray[m_hideRectArray.Count-1].transform.position = new Vector3(-6.45f, m_inputRect.transform.position.y);
							} else {
								m_hideRectArray[m_hideRectArray.Count-1].transform.position = new Vector3(m_hideRectArray[m_hideRectArray.Count-2].transform.position.x + m_hideRectArray[m_hideRectArray.Count-2].GetComponent<Renderer>().bounds.size.x, m_inputRect.transform.position.y );
							}
						}
					}
				}
			}	
		}
	}
	
	/// <summary>
	/// Move the selected shape to its place on the rocket.
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void MoveClick(GameObject sender) {
		
		// The target is the next unfilled slot, m_clickRectArray.Count, overshot by 0.2 so judge
		// can settle the shape back into place.
		if (m_currentLevel > 1) {
			iTween.MoveTo(sender, iTween.Hash("x", m_hideRectArray[m_clickRectArray.Count].transform.position.x + 0.2f, "y", m_hideRectArray[m_clickRectArray.Count].transform.position.y, "easeType", "linear", "time", 0.5f));
			// This tween has no coordinates on this object and acts as a 0.55 s timer that then
			// passes the clone to judge.
			iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.55f,
			                                      "oncomplete", "judge", "onCompleteTarget", gameObject,
			                                      "oncompleteparams", sender));
		} else {
			// At levels 0 and 1 the clone always flies to the hidden gap piece.
			iTween.MoveTo(sender, iTween.Hash("x", m_clickRectArray[m_setRectNum[m_currentTest]].transform.position.x, "y", m_clickRectArray[m_setRectNum[m_currentTest]].transform.position.y , "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.55f,
			                                      "oncomplete", "judge", "onCompleteTarget", gameObject,
			                                      "oncompleteparams", sender));
		}
	}
	
	/// <summary>
	/// Judge selected rect
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void judge(GameObject sender) {
		if (m_currentLevel > 1) {
			// Picks are matched by name. A shape keeps its pattern piece name through every copy,
			// so the name says which piece it is.
			if (sender.name == m_hideRectArray[m_clickRectArray.Count].name) {
				iTween.MoveTo(sender, iTween.Hash("x", sender.transform.position.x - 0.2f, "easeType", "linear", "time", 0.25f));
				// A correct clone stays on the rocket and raises Count, so the next pick targets
				// the following slot.
				m_clickRectArray.Add(sender);
				m_clickRectArray[m_clickRectArray.Count-1].transform.SetParent(m_rocket.transform);
				iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.55f,
				                                      "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
			} else {
				// A wrong pick moves 0.4 left, and MoveError then moves it 0.2 right and back to
				// its start, which gives a shake. A wrong pick never marks the round as failed.
				iTween.MoveTo(sender, iTween.Hash("x", sender.transform.position.x - 0.4f, "easeType", "linear", "time", 0.25f));
				iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.55f,
				                                      "oncomplete", "MoveError", "onCompleteTarget", gameObject, "oncompleteparams", sender));
			}
		} else {
			if (sender.name == m_clickRectArray[m_setRectNum[m_currentTest]].name) {
				// A correct clone stays on the rocket. ToFinish starts once the original's alpha
				// is restored.
				sender.transform.parent = m_rocket.transform;
				iTween.ColorTo(m_buton, iTween.Hash("a",1f,"easeType", "linear","time", 0.1f, 
				                                    "oncomplete", "ToFinish", "onCompleteTarget", gameObject));
			} else {
				iTween.MoveTo(sender, iTween.Hash("x", sender.transform.position.x - 0.2f, "easeType", "linear", "time", 0.25f));
				iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.55f,
				                                      "oncomplete", "MoveError", "onCompleteTarget", gameObject,
				                                      "oncompleteparams", sender));
			}
		}
	}
	
	/// <summary>
	/// Error 
	/// </summary>
	private IEnumerator MoveError(GameObject sender) {
		iTween.MoveTo(sender, iTween.Hash("x", sender.transform.position.x + 0.2f, "easeType", "linear", "time", 0.25f));
		// Each wait is slightly longer than the tween before it, so the moves do not overlap.
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(sender, iTween.Hash("x", m_clickPos.x, "y", m_clickPos.y, "easeType", "linear", "time", 0.5f));
		yield return new WaitForSeconds(0.55f);
		iTween.ColorTo(m_buton, iTween.Hash("a",1f,"easeType", "linear","time", 0.1f));
		// Input is re-enabled only after the clone is gone.
		Destroy(sender);
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Continue Click
	/// </summary>
	private IEnumerator ContinueClick() {
		// m_buton is null only after the initial slide-in.
		if (m_buton) {
			iTween.ColorTo(m_buton, iTween.Hash("a",1f,"easeType", "linear","time", 0.1f));
			// Once twice m_clickNum shapes are placed, IsetRect fills the rest of the row. With
			// m_clickNum 4, the player places eight.
			if (m_clickRectArray.Count < m_clickNum*2) {
				yield return new WaitForSeconds(0.15f);
				m_duringAnimation = false;
			} else {
				StartCoroutine(IsetRect());
			}
		} else {
			m_duringAnimation = false;
		}
	}
	
	/// <summary>
	/// Rocket to finish
	/// </summary>
	private IEnumerator ToFinish() {
		// The rocket's bar grows to full width over one second while the choice panel fades out.
		m_inputRect.transform.Find("1").gameObject.SetActive(true);
		
		if (m_tip) {
			Destroy(m_tip);
		}
		iTween.ScaleTo(m_inputRect.transform.Find("1").gameObject, iTween.Hash("x", 1.01f, "easeType", "linear", "time", 1f));
		iTween.ColorTo(m_clickRect, iTween.Hash("a",0f,"easeType", "linear","time", 1f));
		yield return new WaitForSeconds(1.05f);
		// The panel and the row pieces in the list are destroyed once the fade ends.
		Destroy(m_clickRect);
		for (int i = 0; i < m_clickRectArray.Count; i++) {
			Destroy(m_clickRectArray[i]);
		}
		m_clickRectArray.Clear();
		// The rocket shrinks to a quarter size and moves to the centre before the progress update.
		iTween.ScaleTo(m_rocket, iTween.Hash("x", 0.25f, "y", 0.25f, "easeType", "linear", "time", 1f));
		iTween.MoveTo(m_rocket, iTween.Hash("x", 0f, "y", 0f, "easeType", "linear", "time", 1f));
		
		// Progress is tests done over m_maxTest. For example, after the third correct test it is 3
		// / 7 ≈ 0.43. A redone test is not counted; Finish reports it as a failure and the same
		// test comes back.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float percentage = (float)m_currentTest / (float)m_maxTest;
			UpdateStatusBarOnSuccess(percentage);
		}
		yield return new WaitForSeconds(1.05f);
		// The rocket leaves upward, and Finish runs once the move ends.
		iTween.MoveTo(m_rocket, iTween.Hash("y", 10f, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds(1.05f);
		Finish ();
	}
	
	/// <summary>
	/// Repeat the placed shapes until the pattern row is full
	/// </summary>
	private IEnumerator IsetRect() {
		// Each batch copies the first m_clickNum placed shapes, which is one pattern repeat, and
		// flies each copy to the next hidden slot. Batches follow every 1.05 s until the last
		// placed shape reaches x 5.
		while (m_clickRectArray[m_clickRectArray.Count-1].transform.position.x < 5f) {
			for (int j = 0; j < m_clickNum; j++) {
				m_clickRectArray.Add(Instantiate(m_clickRectArray[j]));
				m_clickRectArray[m_clickRectArray.Count-1].transform.localScale = new Vector3 (1, 1, 1);
				m_clickRectArray[m_clickRectArray.Count-1].transform.SetParent(m_rocket.transform);
				// Each copy starts at the choice shape that shares its name, found among the
				// panel's direct children.
				m_clickRectArray[m_clickRectArray.Count-1].transform.position = m_clickRect.transform.Find(m_clickRectArray[j].name).position;
				iTween.MoveTo(m_clickRectArray[m_clickRectArray.Count-1], iTween.Hash("x", m_hideRectArray[m_clickRectArray.Count-1].transform.position.x, "y", m_hideRectArray[m_clickRectArray.Count-1].transform.position.y, "easeType", "linear", "time", 1f));
			}
			yield return new WaitForSeconds(1.05f);
		}
		StartCoroutine(ToFinish());
	}
}
