/*
 * Runs a pattern-completion round: a rocket rises carrying a row of slots built by repeating one
 * randomly chosen pattern, and a tray of shuffled pieces slides in from the right for the player
 * to place. InitGameVariables picks the level's pattern set and the random choices for every test,
 * and BuildSectionUI builds the tray and the rocket. From there, iTween completion callbacks chain
 * MoveClick, MouseDown, judge, then MoveError or ContinueClick, then IsetRect and ToFinish. Levels
 * 0 and 1 ask for a single hidden slot; at higher levels the player fills slots left to right
 * until IsetRect fills the rest. m_duringAnimation gates input throughout, and
 * m_clickRectArray.Count serves as the index of the next slot to fill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/**
 *	Manager for Pattern Walkway
 *	class PatternWalkwayManager
 */

public class PatternWalkwayManager : SectionManager {

	//Components
	private GameObject m_rocket;
	/// <summary>
	/// Tray of shuffled pieces. Each numbered click slot is reparented under its piece, so a
	/// clicked slot's parent is the piece it belongs to.
	/// </summary>
	private GameObject m_clickRect;
	/// <summary>
	/// Row the slots line up on, carried by the rocket. Its child "1" is a bar whose x scale starts
	/// at 0 and is grown to full width in ToFinish.
	/// </summary>
	private GameObject m_inputRect;
	/// <summary>
	/// Used only on tablets: the slot pressed down and still highlighted, fired when the press is
	/// released.
	/// </summary>
	private GameObject m_clickObj;
	/// <summary>
	/// Tray piece whose copy is in flight. It is faded to half alpha on click and restored by
	/// ContinueClick or MoveError.
	/// </summary>
	private GameObject m_buton;
	/// <summary>
	/// Level prefab whose children are the patterns, looked up by the names held in m_rectIndex.
	/// </summary>
	private GameObject m_rectInset;
	/// <summary>
	/// Marker placed over the hidden slot at levels 0 and 1; destroyed in ToFinish.
	/// </summary>
	private GameObject m_tip;

	/// <summary>
	/// Copies that reached a slot, in slot order. Its Count is the index in m_hideRectArray of the
	/// next slot to fill.
	/// </summary>
	private List<GameObject> m_clickRectArray = new List<GameObject>();
	/// <summary>
	/// Slot row on the rocket, built by MoveClick() by repeating the pattern until it passes x = 5.
	/// A short piece takes two entries, stacked one above the other.
	/// </summary>
	private List<GameObject> m_hideRectArray = new List<GameObject>();

	/// <summary>
	/// Indexes m_rectIndex and m_setRectNum; advanced only in ToFinish when the test was not
	/// redone.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Cleared by RedoCurrentTest so that ToFinish neither advances the test nor reports success.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True while tweens run; MouseActions drops every event while it is set.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	/// <summary>
	/// Pattern number for each test.
	/// </summary>
	private int[] m_rectIndex;
	/// <summary>
	/// Index of the hidden slot for each test, used at levels 0 and 1.
	/// </summary>
	private int[] m_setRectNum;
	/// <summary>
	/// Number of placements per pattern period; the player must place twice this many before
	/// IsetRect takes over.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// While true, Update rebuilds the guide lines every frame.
	/// </summary>
	private bool m_isDrawLine;

	/// <summary>
	/// Tests per session, and the divisor for the status bar percentage.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Permutation that maps tray slots to pieces; reallocated in BuildSectionUI.
	/// </summary>
	private int[] m_clickRectIndex = new int[4];

	//Prefabs
	private GameObject m_BKPrefab;
	private GameObject m_BK1Prefab;
	private GameObject m_rocketPrefab;
	private GameObject m_clickPrefab;
	private GameObject m_click1Prefab;
	private GameObject m_inputPrefab;
	private GameObject m_rectLv0Prefab;
	private GameObject m_rectLv1Prefab;
	private GameObject m_rectLv2Prefab;
	private GameObject m_rectLv3Prefab;
	private GameObject m_rectLv4Prefab;
	private GameObject m_textPrefab;
	private GameObject m_tipPrefab;
	/// <summary>
	/// Alternative rocket sprite, swapped in for a non-male player.
	/// </summary>
	private GameObject m_huojian;

	/// <summary>
	/// Must run before InitGameVariables, which reads the level prefabs and the background prefabs
	/// loaded here.
	/// </summary>
	protected override void LoadAssetBundle() {
		//Prefabs
		m_BKPrefab = p_assetBundle.LoadAsset("bj2") as GameObject;
		m_rocketPrefab = p_assetBundle.LoadAsset("huojian") as GameObject;
		m_clickPrefab = p_assetBundle.LoadAsset("3_click") as GameObject;
		m_click1Prefab = p_assetBundle.LoadAsset("3_click1") as GameObject;
		m_inputPrefab = p_assetBundle.LoadAsset("3_input") as GameObject;
		m_rectLv0Prefab = p_assetBundle.LoadAsset("Lv1") as GameObject;
		m_rectLv1Prefab = p_assetBundle.LoadAsset("Lv2") as GameObject;
		m_rectLv2Prefab = p_assetBundle.LoadAsset("Lv3") as GameObject;
		m_rectLv3Prefab = p_assetBundle.LoadAsset("Lv4") as GameObject;
		m_rectLv4Prefab = p_assetBundle.LoadAsset("Lv5") as GameObject;

		m_textPrefab = p_assetBundle.LoadAsset("Text") as GameObject;
		m_BK1Prefab = p_assetBundle.LoadAsset("bj2_1") as GameObject;
		m_tipPrefab = p_assetBundle.LoadAsset("3_Tip") as GameObject;
		m_huojian = p_assetBundle.LoadAsset("huojian1") as GameObject;
	}
	/// <summary>
	/// The order matters. Prefabs must be loaded before InitGameVariables reads them, and
	/// m_currentTest must be 0 before BuildSectionUI indexes m_rectIndex with it.
	/// </summary>
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	//	Draw line
	void Update() {
		// The lines are destroyed and redrawn each frame so they follow the tweened pieces.
		// p_blocked pauses the drawing without clearing the flag.
		if (m_isDrawLine && !p_blocked) {
			drawBundleLines(m_lineDot1, m_lineDot2);
		}
	}

	/// <summary>
	/// Sets the per-session state: which pattern set is used, which pattern each test shows, and
	/// which slot is hidden in each test.
	/// </summary>
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;

		m_currentTestIsCorrect = true;
		m_duringAnimation = false;

		int max = 0;
		// Levels 0 to 3 each have their own prefab; any other level value falls through to Lv5.
		if (m_currentLevel == 0) {
			m_rectInset = m_rectLv0Prefab;
		} else if (m_currentLevel == 1) {
			m_rectInset = m_rectLv1Prefab;
		} else if (m_currentLevel == 2) {
			m_rectInset = m_rectLv2Prefab;
		} else if (m_currentLevel == 3) {
			m_rectInset = m_rectLv3Prefab;
		} else {
			m_rectInset = m_rectLv4Prefab;
		}

		// max ends up as the number of patterns in the chosen set.
		foreach (Transform rect in m_rectInset.transform) {
			max++;
		}

		m_rectIndex = new int[m_maxTest];
		m_setRectNum = new int[m_maxTest];
		// Random.Range with ints excludes the upper bound, so each pick lies in 1..max. While i <
		// max, a repeat of an earlier pick rewinds i so it is drawn again. With max = 3, tests 0
		// to 2 therefore form a permutation of 1..3, and tests 3 to 6 may repeat patterns.
		for (int i = 0; i < m_maxTest; i++) {
			m_rectIndex[i] = Random.Range(1, max+1);

			if(i < max) {
				bool same = false;
				for (int j = 0; j < i; j++) {
					if (m_rectIndex[j] == m_rectIndex[i]) {
						same = true;
					}
				}
				
				if (same) {
					i--;
				}
			}
		}

		// Hidden slot index in 0..7 for each test. A redraw happens only when it equals the
		// previous test's value, so 2,5,2 can occur but 2,2 cannot.
		for (int i = 0; i < m_maxTest; i++) {
			m_setRectNum[i] = Random.Range(0, 8);

			if (i > 0 && m_setRectNum[i] == m_setRectNum[i-1]) {
				i--;
			}
		}

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
		
		// Overlay drawn at sorting order 99 and placed at y = 5.6.
		GameObject BK1 = Instantiate(m_BK1Prefab);
		BK1.GetComponent<SpriteRenderer>().sortingOrder = 99;
		
		BK1.transform.position = new Vector3(0f, 5.6f, 0f);

		if (!ResourceManager.Instance.p_isMale) {
			// This changes the sprite on the loaded prefab itself, so every later Instantiate of
			// the rocket uses it.
			m_rocketPrefab.GetComponent<SpriteRenderer>().sprite = m_huojian.GetComponent<SpriteRenderer>().sprite;
		}
	}


	/// <summary>
	/// Builds one test. It clones the pattern's pieces into a shuffled tray, puts the tray
	/// off-screen right, and lifts the rocket from below. The rocket's arrival starts MoveClick().
	/// </summary>
	protected override void BuildSectionUI(){
		m_currentTestIsCorrect = true;
		// Input stays off until ContinueClick runs after the tray has slid in.
		m_duringAnimation = true;

		m_isDrawLine = false;

		bool even = false;
		int max = 0;
		m_clickNum = 0;
		List<GameObject> randomRect = new List<GameObject>();
		// Clone each piece of the current pattern; randomRect keeps them in child order.
		foreach (Transform rect in m_rectInset.transform.Find(m_rectIndex[m_currentTest].ToString())) {
			randomRect.Add(Instantiate(rect.gameObject));

			// At level 4 a piece becomes a number sprite named after its 1-based position and
			// tinted with the colour of the piece's T marker. The piece clone itself is destroyed.
			if (m_currentLevel == 4) {
				GameObject text = Instantiate(m_textPrefab.transform.Find(randomRect.Count.ToString()).gameObject);
				text.GetComponent<SpriteRenderer>().color = randomRect[randomRect.Count-1].transform.Find("T").GetComponent<SpriteRenderer>().color;

				Destroy(randomRect[randomRect.Count-1]);

				randomRect[randomRect.Count-1] = text;
			}else if (m_currentLevel > 1) {
				randomRect[randomRect.Count-1].transform.Find("T").GetComponent<SpriteRenderer>().enabled = false;
				randomRect[randomRect.Count-1].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().color = Color.black;
				randomRect[randomRect.Count-1].transform.Find("T").gameObject.SetActive(false);

			}
			// The clone keeps the pattern child's name, because judge and IsetRect match pieces by
			// name.
			randomRect[randomRect.Count-1].name = rect.name;

			max++;
			// Counts children named "<pattern>-<position>". Each such child that is shorter than 1
			// unit toggles even, so an odd number of short ones adds one more. Example: three
			// matching children with one short gives m_clickNum = 3 + 1 = 4; with two short ones
			// it stays 3.
			if (rect.name == m_rectIndex[m_currentTest].ToString() + "-" + max.ToString()) {
				m_clickNum++;
				if (rect.GetComponent<Renderer>().bounds.size.y < 1f) {
					even = !even;
				}
			}
		}

		if (even) {
			m_clickNum++;
		}

		// Fewer than 6 pieces use the five-slot tray, otherwise the six-slot tray. The tray prefab
		// must have children named "1" up to max.
		if (max < 6) {
			m_clickRectIndex = new int[5];
		} else {
			m_clickRectIndex = new int[6];
		}

		if (m_currentTestIsCorrect) {
			// Rejection shuffle: draw an index and retry on a duplicate. This leaves a permutation
			// of 0..Count-1 in m_clickRectIndex.
			for (int i = 0; i < randomRect.Count; i++) {
				m_clickRectIndex[i] = Random.Range(0, randomRect.Count);

				for (int j = 0; j < i; j++) {
					
					if (m_clickRectIndex[i] == m_clickRectIndex[j]) {
						i--;
					}
				}
			}
		}

		m_rocket = Instantiate(m_rocketPrefab);

		if(max < 6) {
			m_clickRect = Instantiate(m_clickPrefab);
		} else {
			m_clickRect = Instantiate(m_click1Prefab);
		}
		// For each tray slot i (1-based), make it clickable and place piece m_clickRectIndex[i-1]
		// on it.
		for (int i = 1; i < max + 1; i++) {
			m_clickRect.transform.Find(i.ToString()).gameObject.AddComponent<BoxCollider2D>();
			m_clickRect.transform.Find(i.ToString()).gameObject.AddComponent<OnMouseAction>();

			// Below level 4 the piece is shifted left by its T marker's local x, so the marker
			// sits over the slot.
			if (m_currentLevel < 4) {
				randomRect[m_clickRectIndex[i-1]].transform.position = new Vector3(m_clickRect.transform.Find(i.ToString()).position.x - randomRect[m_clickRectIndex[i-1]].transform.Find("T").localPosition.x,
			                                                                   m_clickRect.transform.Find(i.ToString()).position.y);
			} else {
				randomRect[m_clickRectIndex[i-1]].transform.position = new Vector3(m_clickRect.transform.Find(i.ToString()).position.x,
				                                                                   m_clickRect.transform.Find(i.ToString()).position.y);
			}

			// The slot goes under the piece first and the piece under the tray second. MouseDown
			// relies on the clicked slot's parent being the piece.
			m_clickRect.transform.Find(i.ToString()).SetParent(randomRect[m_clickRectIndex[i-1]].transform);

			randomRect[m_clickRectIndex[i-1]].transform.SetParent(m_clickRect.transform);
		}

		m_inputRect = Instantiate(m_inputPrefab);
		// The bar starts at zero width.
		m_inputRect.transform.Find("1").localScale = new Vector3(0f, 1.01f, 1f);
		m_inputRect.transform.SetParent(m_rocket.transform);

		// The rocket starts below the screen and the tray starts at x = 16. MoveClick() slides the
		// tray to x = 0.
		m_rocket.transform.position = new Vector3(0f, -18f);

		m_clickRect.transform.position = new Vector3(16f, m_clickRect.transform.position.y);

		m_currentTestIsCorrect = true;

		ChangeiOSConfirmButton(false);

		m_clickObj = null;

		// The player stays hidden until Finish.
		p_player.transform.localScale = new Vector3(0.7f,0.7f,1f);
		p_player.transform.position = new Vector3(8.5f, -4.1f, 0);
		p_player.SetActive(false);

		// After the 1 s rise, the no-argument MoveClick builds the slot row and brings in the
		// tray.
		iTween.MoveTo(m_rocket, iTween.Hash("y", 7.2f, "easeType", "linear", "time", 1f
		                                    , "oncomplete", "MoveClick", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Routes pointer events from the tray slots. Tablets use press-and-release with cancellation;
	/// other devices use hover highlighting and fire on press.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		// The check comes before the base handler, so redo and the status bar are also ignored
		// during animation.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);
		if (p_blocked){ return; }
		
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
		
		// Status bar children are left to the base handler.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		// On tablets, down highlights a slot and remembers it, and exit over that slot cancels it.
		// Up fires MouseDown on the remembered slot, so a press dragged off the slot does nothing.
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "down") {
					if (m_clickObj) {
						m_clickObj.transform.Find("enter").gameObject.SetActive(false);
					}
					sender.transform.Find("enter").gameObject.SetActive(true);
					m_clickObj = sender;
				}

				if (eventString == "exit" && m_clickObj == sender) {
					m_clickObj.transform.Find("enter").gameObject.SetActive(false);
					m_clickObj = null;
				}

				if (eventString == "up" && m_clickObj) {
					MouseDown(m_clickObj);
					m_clickObj= null;
				}
			}
		} else {
			
			// Each slot's "enter" child is its highlight.
			if (eventString == "enter") {
				sender.transform.Find("enter").gameObject.SetActive(true);
			}
			if (eventString == "exit") {
				sender.transform.Find("enter").gameObject.SetActive(false);
			}
			if (eventString == "down") {
				MouseDown(sender);
			}
		}
		
	}

	/// <summary>
	/// Parallel lists: for each index, the object a guide line starts at and the object it ends at.
	/// </summary>
	private List<GameObject> m_lineDot1 = new List<GameObject>();
	private List<GameObject> m_lineDot2 = new List<GameObject>();
	/// <summary>
	/// Lines from the previous draw, destroyed before each redraw.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer reused for every line.
	/// </summary>
	Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
	VectorLine line;

	/// <summary>
	/// Starts a placement. A copy of the clicked piece is made under the rocket and sent by
	/// MoveClick(GameObject) toward the next slot, while the tray piece stays behind at half alpha.
	/// </summary>
	void MouseDown(GameObject sender) {
		m_duringAnimation = true;
		sender.transform.Find("enter").gameObject.SetActive(false);
		// The piece and all its children take the rocket's material before being copied.
		sender.transform.parent.GetComponent<SpriteRenderer>().material = m_rocket.GetComponent<SpriteRenderer>().material;
		
		foreach (Transform t in sender.transform.parent) {
			t.GetComponent<SpriteRenderer>().material = m_rocket.GetComponent<SpriteRenderer>().material;
		}

		GameObject r = Instantiate(sender.transform.parent.gameObject);
		r.name = sender.transform.parent.name;
		r.transform.SetParent(m_rocket.transform);
		// Removing the slot child leaves the flying copy without a click target.
		Destroy(r.transform.Find(sender.name).gameObject);
		r.transform.position = sender.transform.parent.position;
		SpriteRenderer renR = r.GetComponent<SpriteRenderer>();
		// Sorting order goes up by one on the copy and its children, so they draw above the tray
		// piece.
		renR.sortingOrder = renR.sortingOrder + 1;
		foreach (Transform tr in r.transform) {
			SpriteRenderer renTr = tr.GetComponent<SpriteRenderer>();
			renTr.sortingOrder = renTr.sortingOrder + 1;
		}

		// At levels 2 and 3, both the tray piece and the copy show their T marker. Both take the
		// marker sprites of the next target slot.
		if (m_currentLevel > 1 && m_currentLevel < 4) {
			sender.transform.parent.Find("T").gameObject.SetActive(true);
			SpriteRenderer rens = r.transform.Find("T").Find("T").GetComponent<SpriteRenderer>();
			rens.sortingOrder = rens.sortingOrder + 1;
			
			r.transform.Find("T").gameObject.SetActive(true);
			r.transform.Find("T").Find("T").GetComponent<SpriteRenderer>().sprite = m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().sprite;
			r.transform.Find("T").GetComponent<SpriteRenderer>().sprite = m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<SpriteRenderer>().sprite;
			
			sender.transform.parent.Find("T").Find("T").GetComponent<SpriteRenderer>().sprite = m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().sprite;
			sender.transform.parent.Find("T").GetComponent<SpriteRenderer>().sprite = m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<SpriteRenderer>().sprite;
		}

		// Return point that MoveError sends a wrong copy back to.
		m_clickPos = r.transform.position;
		m_buton = null;
		m_buton = sender.transform.parent.gameObject;
		iTween.ColorTo(m_buton, iTween.Hash("a", 0.5f, "easeType", "linear", "time", 0.1f
		                                    ));

		MoveClick(r);
	}
	
	/// <summary>
	/// Destroying the rocket also removes everything parented to it: the slot row, the input bar,
	/// placed copies and the tip. The tray is destroyed separately.
	/// </summary>
	protected override void NewTest() {
		Destroy(m_rocket);
		
		if (m_clickRect) {
			Destroy(m_clickRect);
		}
		m_clickRectArray.Clear();
		m_hideRectArray.Clear();

		// BuildSectionUI sets this back to true at once, until the tray has arrived.
		m_duringAnimation = false;

		BuildSectionUI();

	}

	void RedoCurrentTest() {
		NewTest();
		// This must come after NewTest, because BuildSectionUI resets the flag to true.
		m_currentTestIsCorrect = false;
	}
	
	/// <summary>
	/// Runs at the end of ToFinish; the base class decides what follows.
	/// </summary>
	void Finish() {
		p_player.SetActive(true);
		
		if (m_currentTestIsCorrect) {
			UpdatePlayerOnSuccess();
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// World position the copy started from, set in MouseDown.
	/// </summary>
	private Vector3 m_clickPos;
	
	/// <summary>
	/// Slides the tray in and builds the slot row on the rocket. At levels 0 and 1 it also hides
	/// the chosen slot under a tip.
	/// </summary>
	void MoveClick() {
		// With m_buton null, ContinueClick only re-enables input when the tray arrives.
		m_buton = null;
		iTween.MoveTo(m_clickRect, iTween.Hash("x", 0,
		                                      "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick",  "onCompleteTarget", gameObject));
		// Appends whole pattern periods while the row is empty or its last slot is left of x = 5.
		// Only children whose names match their position are added.
		while (m_hideRectArray.Count < 1 || m_hideRectArray[m_hideRectArray.Count-1].transform.position.x < 5) {
			int max = 0;
			foreach (Transform rect in m_rectInset.transform.Find(m_rectIndex[m_currentTest].ToString())) {
				max++;
				if (rect.name == m_rectIndex[m_currentTest].ToString() + "-" + max.ToString()) {
					m_hideRectArray.Add(Instantiate(rect.gameObject));
					m_hideRectArray[m_hideRectArray.Count - 1].name = rect.name;
					m_hideRectArray[m_hideRectArray.Count - 1].transform.SetParent(m_rocket.transform);

					// Count-1 is the index of the slot just added. It is hidden at levels above 1,
					// or when it is the test's chosen slot.
					if (m_currentLevel > 1 || m_setRectNum[m_currentTest] == m_hideRectArray.Count - 1) {
						m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
						
						foreach (Transform child in m_hideRectArray[m_hideRectArray.Count - 1].transform) {
							child.GetComponent<SpriteRenderer>().enabled = false;
						}
					}

					if (m_currentLevel > 1) {
						m_hideRectArray[m_hideRectArray.Count - 1].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().color = Color.gray;
					}
					
					// A short piece gets two copies at the same x: this one centred half its
					// height below the input line, the next one half its height above.
					if (m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<Renderer>().bounds.size.y < 1f) {

						// This square is 1st square => position is equal -6.45
						if (m_hideRectArray.Count == 1) {
							m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(-6.45f, m_inputRect.transform.position.y - m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<Renderer>().bounds.size.y / 2f);
						} else {
							// Following squares => position = previous + previous.width
							m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(m_hideRectArray[m_hideRectArray.Count - 2].transform.position.x
							                                                                            + m_hideRectArray[m_hideRectArray.Count - 2].GetComponent<Renderer>().bounds.size.x
							                                                                            , m_inputRect.transform.position.y - m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<Renderer>().bounds.size.y / 2f);
						}
						
						// Second copy of the short piece, added as the next slot.
						m_hideRectArray.Add(Instantiate(rect.gameObject));
						m_hideRectArray[m_hideRectArray.Count - 1].name = rect.name;
						m_hideRectArray[m_hideRectArray.Count - 1].transform.SetParent(m_rocket.transform);
						

						if (m_currentLevel > 1 || m_setRectNum[m_currentTest] == m_hideRectArray.Count - 1) {
							m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<SpriteRenderer>().enabled = false;
							
							foreach (Transform child in m_hideRectArray[m_hideRectArray.Count - 1].transform) {
								child.GetComponent<SpriteRenderer>().enabled = false;
							}
						}
						if (m_currentLevel > 1) {
							m_hideRectArray[m_hideRectArray.Count - 1].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().color = Color.gray;
						}

						// Example: with height 0.8 and the input line at y = 7.2, the lower copy
						// sits at 6.8 and this one at 7.6.
						m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(m_hideRectArray[m_hideRectArray.Count - 2].transform.position.x
						                                                                            , m_inputRect.transform.position.y + m_hideRectArray[m_hideRectArray.Count - 1].GetComponent<Renderer>().bounds.size.y / 2f);
					} else {
						// Taller pieces sit on the input line, each one shifted right by the
						// previous slot's width. For example, a first slot at -6.45 that is 2 wide
						// puts the next at -4.45.
						if (m_hideRectArray.Count == 1) {
							m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(-6.45f, m_inputRect.transform.position.y);
						}else {
							m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(m_hideRectArray[m_hideRectArray.Count - 2].transform.position.x
							                                                                            + m_hideRectArray[m_hideRectArray.Count - 2].GetComponent<Renderer>().bounds.size.x
							                                                                            , m_inputRect.transform.position.y);
						}

					}
				}
			}
		}

		// At levels 0 and 1, the tip goes at the top centre of the hidden slot, and that slot is
		// deactivated. No tip appears if the index is past the end of the row.
		if (m_currentLevel < 2) {
			for (int i = 0; i < m_hideRectArray.Count; i++) {
				if (m_setRectNum[m_currentTest] == i) {
					
					m_tip = Instantiate(m_tipPrefab);
					m_tip.transform.SetParent(m_rocket.transform);
					
					m_tip.transform.position = new Vector3(m_hideRectArray[i].transform.position.x + m_hideRectArray[i].GetComponent<Renderer>().bounds.size.x / 2f,
					                                       m_hideRectArray[i].transform.position.y + m_hideRectArray[i].GetComponent<Renderer>().bounds.size.y, 0);
					
					m_hideRectArray[i].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Moves a clicked copy toward its slot, then schedules judge. Above level 1 the target is
	/// m_hideRectArray[m_clickRectArray.Count]; at levels 0 and 1 it is the single hidden slot.
	/// </summary>
	void MoveClick(GameObject sender) {
		// The copy stops 2 units below the slot; judge then lifts it into place.
		if (m_currentLevel > 1 && m_currentLevel < 4) {
			m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<SpriteRenderer>().enabled = true;
			m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<SpriteRenderer>().color = Color.black;
			m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").gameObject.SetActive(false);

			iTween.MoveTo(sender, iTween.Hash("x", m_hideRectArray[m_clickRectArray.Count].transform.position.x,
			                                  "y", m_hideRectArray[m_clickRectArray.Count].transform.position.y - 2,
			                                  "easeType", "linear", "time", 0.5f));

		} else if (m_currentLevel >= 4) {
			m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<SpriteRenderer>().enabled = true;
			m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").gameObject.SetActive(false);
			m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<SpriteRenderer>().color = sender.GetComponent<SpriteRenderer>().color;
			m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").gameObject.SetActive(false);
			m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().color = sender.GetComponent<SpriteRenderer>().color;

			// The copy is scaled so its bounds match the slot's T marker. For example, a T 1.2
			// wide and a copy 0.6 wide give an x scale of 2.
			float ScaleX = m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<Renderer>().bounds.size.x/sender.GetComponent<Renderer>().bounds.size.x;
			float ScaleY = m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<Renderer>().bounds.size.y/sender.GetComponent<Renderer>().bounds.size.y;
			iTween.ScaleTo(sender, iTween.Hash("x", ScaleX, "y", ScaleY, 
			                                   "easeType", "linear", "time", 0.5f));

			iTween.MoveTo(sender, iTween.Hash("x", m_hideRectArray[m_clickRectArray.Count].transform.Find("T").position.x,
			                                  "y", m_hideRectArray[m_clickRectArray.Count].transform.Find("T").position.y - m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<Renderer>().bounds.size.y,
			                                  "easeType", "linear", "time", 0.5f));
		}else {

			iTween.MoveTo(sender, iTween.Hash("x", m_hideRectArray[m_setRectNum[m_currentTest]].transform.position.x,
			                                  "y", m_hideRectArray[m_setRectNum[m_currentTest]].transform.position.y,
			                                  "easeType", "linear", "time", 0.5f));
		}
		// With no position values, this MoveTo only schedules judge after 0.55 s, just after the
		// 0.5 s moves finish, and passes the copy along.
		iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.55f, "oncomplete", "judge",
		                                      "onCompleteTarget", gameObject, "oncompleteparams", sender));

	}

	/// <summary>
	/// Compares the copy's name with its target slot. A match goes on to ContinueClick (levels 2
	/// and up) or ToFinish (levels 0 and 1); a mismatch nudges the copy left and schedules
	/// MoveError.
	/// </summary>
	IEnumerator judge(GameObject sender) {
		if (m_currentLevel >= 4) {
			if (sender.name == m_hideRectArray[m_clickRectArray.Count].name) {

				iTween.MoveTo(sender, iTween.Hash("y", sender.transform.position.y + m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<Renderer>().bounds.size.y, 
				                                  "easeType", "linear", "time", 0.25f));
				// After the Add, Count-1 indexes the slot that was just filled.
				m_clickRectArray.Add(sender);
				
				m_clickRectArray[m_clickRectArray.Count - 1].transform.SetParent(m_rocket.transform);
				yield return new WaitForSeconds(0.3f);
				m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").GetComponent<SpriteRenderer>().enabled = false;

				iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.1f, "oncomplete", "ContinueClick",
				                                      "onCompleteTarget", gameObject));
			} else {
				iTween.MoveTo(sender, iTween.Hash("x", sender.transform.position.x - 0.2f,
				                                  "easeType", "linear", "time", 0.25f));
				iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.55f, "oncomplete", "MoveError",
				                                      "onCompleteTarget", gameObject, "oncompleteparams", sender));
			}
		} else if (m_currentLevel > 1) {
			// At levels 2 and 3, a guide line links the copy to the slot marker while the copy's T
			// child glides into the slot. The T child is then reparented to the rocket so it stays
			// there.
			GameObject T = sender.transform.Find("T").gameObject;
			m_lineDot1.Add(sender);
			m_lineDot2.Add(m_hideRectArray[m_clickRectArray.Count].transform.Find("T").gameObject);
			m_isDrawLine = true;
			
			iTween.MoveTo(T, iTween.Hash("x", m_hideRectArray[m_clickRectArray.Count].transform.Find("T").transform.position.x,
			                             "y", m_hideRectArray[m_clickRectArray.Count].transform.Find("T").transform.position.y,
			                             "easeType", "linear", "time", 0.25f));
			yield return new WaitForSeconds(0.3f);
			
			T.transform.SetParent(m_rocket.transform);
			
			// Lifts the copy from 2 below the slot back up to the slot.
			iTween.MoveTo(sender, iTween.Hash("y", sender.transform.position.y + 2,
			                                  "easeType", "linear", "time", 0.25f));
			yield return new WaitForSeconds(0.3f);
			
			m_isDrawLine = false;
			m_lineDot1.Clear();
			m_lineDot2.Clear();
			for (int i = 0; i < ListLines.Count; i++) {
				VectorLine.Destroy(ListLines);
			}
			ListLines.Clear();
			
			if (sender.name == m_hideRectArray[m_clickRectArray.Count].name) {
				m_clickRectArray.Add(sender);
				m_clickRectArray[m_clickRectArray.Count - 1].transform.SetParent(m_rocket.transform);
				// On a match the slot is deactivated, and the placed copy stands in for it.
				m_hideRectArray[m_clickRectArray.Count - 1].SetActive(false);
				iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.1f, "oncomplete", "ContinueClick",
				                                      "onCompleteTarget", gameObject));
			}else {
				// On a mismatch, the slot's inner marker is restored and the moved T is removed
				// before the copy goes back.
				m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").gameObject.SetActive(true);
				m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().color = Color.black;
				
				m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<SpriteRenderer>().enabled = false;
				
				Destroy(T);
				
				iTween.MoveTo(sender, iTween.Hash("x", sender.transform.position.x - 0.2f,
				                                  "easeType", "linear", "time", 0.25f));
				iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.25f, "oncomplete", "MoveError",
				                                      "onCompleteTarget", gameObject, "oncompleteparams", sender));
			}
		}
		else if(sender.name == m_hideRectArray[m_setRectNum[m_currentTest]].name) {
			// At levels 0 and 1, one correct piece ends the test.
			sender.transform.parent = m_rocket.transform;
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.1f, "oncomplete", "ToFinish", "onCompleteTarget", gameObject));
		} else {
			iTween.MoveTo(sender, iTween.Hash("x", sender.transform.position.x - 0.2f,
			                                  "easeType", "linear", "time", 0.25f));
			iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear", "time", 0.55f, "oncomplete", "MoveError",
			                                      "onCompleteTarget", gameObject, "oncompleteparams", sender));
		}
	}

	/// <summary>
	/// Shakes a wrong copy, returns it to m_clickPos, restores the tray piece's alpha, destroys the
	/// copy, and resets the slot's markers. It ends by re-enabling input.
	/// </summary>
	IEnumerator MoveError(GameObject sender) {
		if (m_currentLevel <= 1) {
			iTween.MoveTo(sender, iTween.Hash("x", sender.transform.position.x + 0.2f,
			                                  "easeType", "linear", "time", 0.25f));

			yield return new WaitForSeconds(0.3f);

			iTween.MoveTo(sender, iTween.Hash("x", m_clickPos.x, "y", m_clickPos.y,
				                              "easeType", "linear", "time", 0.5f));
		
			iTween.ColorTo(m_buton, iTween.Hash("a", 1f, "easeType", "linear", "time", 0.1f
			                                    ));
			yield return new WaitForSeconds(0.5f);
			Destroy(sender);
		} else {
			// Five moves of 0.2, alternating and starting to the right. Against judge's left
			// nudge, the net +0.2 brings the copy back to where it stood before.
			for (int i = 0; i < 5; i++) {
				if (i % 2 == 0) {
					iTween.MoveTo(sender, iTween.Hash("x", sender.transform.position.x + 0.2f,
					                                  "easeType", "linear", "time", 0.15f));
				}else {
					iTween.MoveTo(sender, iTween.Hash("x", sender.transform.position.x - 0.2f,
					                                  "easeType", "linear", "time", 0.15f));
				}

				yield return new WaitForSeconds(0.2f);
			}
			// Undoes the level 4 scale-to-slot.
			iTween.ScaleTo(sender, iTween.Hash("x", 1f, "y", 1f, 
			                                   "easeType", "linear", "time", 0.5f));

			iTween.MoveTo(sender, iTween.Hash("x", m_clickPos.x, "y", m_clickPos.y,
			                                  "easeType", "linear", "time", 0.5f));

			yield return new WaitForSeconds(0.55f);

			iTween.ColorTo(m_buton, iTween.Hash("a", 1f, "easeType", "linear", "time", 0.1f
			                                    ));
			Destroy(sender);

			// At level 4, the slot marker returns to its gray, unfilled look.
			if (m_currentLevel >= 4) {
				m_hideRectArray[m_clickRectArray.Count].transform.Find("T").GetComponent<SpriteRenderer>().enabled = false;
				m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().color = Color.gray;
				m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.15f);

			}else {
				yield return new WaitForSeconds(0.15f);
				// At levels 2 and 3, this hides the T marker that MouseDown activated on the tray
				// piece.
				m_buton.transform.Find("T").gameObject.SetActive(false);
				m_hideRectArray[m_clickRectArray.Count].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().color = Color.gray;
			}

		}

		m_duringAnimation = false;


	}

	/// <summary>
	/// Reached both when the tray arrives (m_buton is null) and after a correct placement at levels
	/// 2 and up.
	/// </summary>
	IEnumerator ContinueClick() {
		if (m_buton) {

			iTween.ColorTo(m_buton, iTween.Hash("a", 1f, "easeType", "linear", "time", 0.1f));
			// Example: with m_clickNum = 3, the player places six pieces, then IsetRect fills the
			// rest.
			if (m_clickRectArray.Count < m_clickNum * 2) {
				yield return new WaitForSeconds(0.11f);
				m_duringAnimation = false;
			} else {
				StartCoroutine(IsetRect());
			}
		} else {
			m_duringAnimation = false;
		}
	}

	/// <summary>
	/// Plays the end of a test: the bar fills, the tray fades and everything on the rocket except
	/// the bar is removed. The rocket then shrinks, centres and flies off before Finish.
	/// </summary>
	IEnumerator ToFinish() {
		Destroy(m_tip);
		m_inputRect.transform.Find("1").gameObject.SetActive(true);
		iTween.ScaleTo(m_inputRect.transform.Find("1").gameObject, iTween.Hash("x", 1.01f, 
		                                                                        "easeType", "linear", "time", 1f));

		iTween.ColorTo(m_clickRect, iTween.Hash("a", 0f, 
		                                        "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds(1.05f);
		Destroy(m_clickRect);
		for (int i = 0; i < m_clickRectArray.Count; i++) {
			Destroy(m_clickRectArray[i]);
		}
		m_clickRectArray.Clear();
		for (int i = 0; i < m_hideRectArray.Count; i++) {
			Destroy(m_hideRectArray[i]);
		}
		m_hideRectArray.Clear();

		// Removes the T markers that judge and IsetRect reparented onto the rocket.
		foreach (Transform T in m_rocket.transform) {
			if(T.gameObject.name == "T") {
				Destroy(T.gameObject);
			}
		}
		iTween.ScaleTo(m_rocket, iTween.Hash("x", 0.25f, "y", 0.25f,
		                                     "easeType", "linear", "time", 1f));

		iTween.MoveTo(m_rocket, iTween.Hash("x", 0f, "y", 0f, 
		                                    "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds(1.05f);
		iTween.MoveTo(m_rocket, iTween.Hash("y", 10f, 
		                                    "easeType", "linear", "time", 1f));

		// A redone test is not counted; Finish reports it as a failure and the same test comes back.
		if (m_currentTestIsCorrect) {
			m_currentTest ++;

			// For example, after the third counted test the bar shows 3/7, about 0.43.
			float percentage = (float)m_currentTest/(float)m_maxTest;
			UpdateStatusBarOnSuccess(percentage);
		}
		yield return new WaitForSeconds(1.05f);
		Finish();
	}

	/// <summary>
	/// Auto-fills the remaining slots by repeating the player's first m_clickNum placements, one
	/// pattern period per pass, then calls ToFinish.
	/// </summary>
	IEnumerator IsetRect() {
		const float time = 1f;

		// Repeats until the last copy is past x = 5 and every slot has a copy.
		while (m_clickRectArray[m_clickRectArray.Count-1].transform.position.x < 5
			|| m_clickRectArray.Count < m_hideRectArray.Count) {

			// Pass entry i reuses placement i: its name picks the tray position the new copy
			// starts from.
			for (int i = 0; i < m_clickNum; i++) {
				if (m_currentLevel < 4) {
					// Below level 4, the copy is cloned from the target slot itself and made
					// visible, except for its "T" children.
					m_clickRectArray.Add(Instantiate(m_hideRectArray[m_clickRectArray.Count]));
					m_clickRectArray[m_clickRectArray.Count - 1].gameObject.SetActive(true);
					m_clickRectArray[m_clickRectArray.Count - 1].GetComponent<SpriteRenderer>().enabled = true;
					foreach (Transform child in m_clickRectArray[m_clickRectArray.Count - 1].transform) {
						if (child.gameObject.name != "T")
							child.GetComponent<SpriteRenderer>().enabled = true;
					}
				}else {
					// At level 4, the i-th placed copy is cloned instead.
					m_clickRectArray.Add(Instantiate(m_clickRectArray[i]));

				}
				m_clickRectArray[m_clickRectArray.Count - 1].transform.localScale = new Vector3(1f, 1f, 1f);
				m_clickRectArray[m_clickRectArray.Count - 1].transform.SetParent(m_rocket.transform);

				m_clickRectArray[m_clickRectArray.Count - 1].transform.position =  m_clickRect.transform.Find(m_clickRectArray[i].name).position;
				

				// At level 4, each copy is scaled and moved straight onto its slot's T marker over
				// the same time.
				if (m_currentLevel > 3) {
					m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").GetComponent<SpriteRenderer>().enabled = true;
					m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").Find("T").gameObject.SetActive(false);
					
					m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").GetComponent<SpriteRenderer>().color = m_clickRectArray[m_clickRectArray.Count - 1].GetComponent<SpriteRenderer>().color;
					m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").Find("T").gameObject.SetActive(false);
					m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().color = m_clickRectArray[m_clickRectArray.Count - 1].GetComponent<SpriteRenderer>().color;
					
					
					float ScX = m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").GetComponent<Renderer>().bounds.size.x/m_clickRectArray[m_clickRectArray.Count - 1].GetComponent<Renderer>().bounds.size.x;

					float ScY = m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").GetComponent<Renderer>().bounds.size.y/m_clickRectArray[m_clickRectArray.Count - 1].GetComponent<Renderer>().bounds.size.y;
					iTween.ScaleTo(m_clickRectArray[m_clickRectArray.Count - 1], iTween.Hash("x", ScX, "y", ScY,
					                                                                         "easeType", "linear", "time", time));
					iTween.MoveTo(m_clickRectArray[m_clickRectArray.Count - 1], iTween.Hash("x", m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").position.x,
					                                                                        "y", m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").position.y,
					                                                                        "easeType", "linear", "time", time));;
				}else {
					// Below level 4, each copy stops 2 below its slot and is linked to it by a
					// guide line, as in judge.
					m_lineDot1.Add(m_clickRectArray[m_clickRectArray.Count-1]);
					m_lineDot2.Add(m_hideRectArray[m_clickRectArray.Count-1]);
					m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").GetComponent<SpriteRenderer>().enabled = true;
					m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").Find("T").gameObject.SetActive(false);
					
					m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").GetComponent<SpriteRenderer>().color = Color.black;
					m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").Find("T").gameObject.SetActive(false);
					m_hideRectArray[m_clickRectArray.Count - 1].transform.Find("T").Find("T").GetComponent<SpriteRenderer>().color = Color.black;
					
					m_clickRectArray[m_clickRectArray.Count - 1].transform.Find("T").GetComponent<SpriteRenderer>().enabled = false;
					m_clickRectArray[m_clickRectArray.Count - 1].transform.Find("T").transform.Find("T").gameObject.SetActive(true);
					m_clickRectArray[m_clickRectArray.Count - 1].transform.Find("T").transform.Find("T").GetComponent<SpriteRenderer>().color = Color.black;
					
					
					
					iTween.MoveTo(m_clickRectArray[m_clickRectArray.Count - 1], iTween.Hash("x", m_hideRectArray[m_clickRectArray.Count - 1].transform.position.x,
					                                                                        "y", m_hideRectArray[m_clickRectArray.Count - 1].transform.position.y - 2,
					                                                                        "easeType", "linear", "time", time));


				}
			}
			
			yield return new WaitForSeconds(time + 0.05f);

			// At level 4, the slot markers are hidden once the copies are over them.
			if(m_currentLevel > 3) {
				for (int i = 0; i < m_clickRectArray.Count; i++) {
					m_hideRectArray[i].transform.Find("T").GetComponent<SpriteRenderer>().enabled = false;
				}

			} else {
				// The copies' T children glide into the slots and stay on the rocket. The copies
				// are then lifted into place and the slots deactivated.
				m_isDrawLine = true;
				
				for (int i = 0; i < m_lineDot1.Count; i++) {
					iTween.MoveTo(m_lineDot1[i].transform.Find("T").gameObject, iTween.Hash("x", m_lineDot2[i].transform.Find("T").transform.position.x,
					                                                                        "y", m_lineDot2[i].transform.Find("T").transform.position.y,
					                                                                        "easeType", "linear", "time", 0.25f));
				}
				
				yield return new WaitForSeconds(0.3f);
				
				for (int i = 0; i < m_lineDot1.Count; i++) {
					m_lineDot1[i].transform.Find("T").SetParent(m_rocket.transform);
					
					iTween.MoveTo(m_lineDot1[i], iTween.Hash("y", m_lineDot1[i].transform.position.y + 2,
					                                         "easeType", "linear", "time", 0.25f));
				}
				yield return new WaitForSeconds(0.3f);
				for (int i = 0; i < m_lineDot2.Count; i++) {
					m_lineDot2[i].SetActive(false);
				}
				m_isDrawLine = false; 
				m_lineDot1.Clear();
				m_lineDot2.Clear();
				for (int i = 0; i < ListLines.Count; i++) {
					VectorLine.Destroy(ListLines);
				}
				ListLines.Clear();
			}
		}

		// At level 4, the full slot row is shown again and the copies turned white before
		// finishing.
		if (m_currentLevel > 3) {
			yield return new WaitForSeconds(1.05f);
			
			for (int i = 0; i < m_hideRectArray.Count; i++) {
				m_hideRectArray[i].GetComponent<SpriteRenderer>().enabled = true;
				m_clickRectArray[i].GetComponent<SpriteRenderer>().color = Color.white;
				foreach (Transform child in m_hideRectArray[i].transform) {
					child.GetComponent<SpriteRenderer>().enabled = true;
				}
			}
			
			yield return new WaitForSeconds(0.5f);
		}
		StartCoroutine(ToFinish());
	}

	/// <summary>
	/// Replaces all guide lines with one vertical blue line per pair in the two lists.
	/// </summary>
	private void drawBundleLines(List<GameObject> t1, List<GameObject> t2) {
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		for (int i = 0; i < t1.Count; i++) {

			// The line stands at the x of t2's T child and runs from t1's y to t2's y.
			float dot = t2[i].transform.Find("T").position.x;
			linePoints[0] = new Vector2(dot, t1[i].transform.position.y);
			linePoints[1] = new Vector2(dot, t2[i].transform.position.y);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}

		// The sortingOrder < 10 test means the canvas found as "VectorCanvas" is switched to world
		// space and order 10 only once.
		if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 10) {
			GameObject vectorCanvas = GameObject.Find("VectorCanvas");
			vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			vectorCanvas.GetComponent<Canvas>().sortingOrder = 10;
		}
	}
}
