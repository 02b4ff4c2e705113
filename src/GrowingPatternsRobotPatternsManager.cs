/*
 * Runs a pattern-growing puzzle on a 100-column by 10-row grid of tiles. One SetScene method,
 * picked by the current level, shows the first figures of a growing sequence as given and stores
 * the next figures as answer steps. The player toggles tiles into m_clickObjArray through
 * MouseActions and MouseDown, then presses m_go, which calls judge to compare the selection with
 * m_correctRectArray[m_clickNum-1]. A correct step slides m_parent left with iTween, and
 * ContinueClick then preselects the part of the next figure already known; a wrong step marks the
 * errors and runs MoveRenTou. Finish reports the result after the last passing step or after the
 * failure animation, and m_duringAnimation blocks input in between.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
public class GrowingPatternsRobotPatternsManager : SectionManager {
	private GameObject m_parent;
	private GameObject m_clickObj;
	private GameObject m_renTou;
	private GameObject m_go;
	/// <summary>
	/// Number of tests passed on this level; SetScene3 reads it to pick the diagonal direction and
	/// Finish uses it for progress.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True from the press on m_go until ContinueClick or NewTest clears it; while set,
	/// MouseActions ignores every event.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Tests per level; InitGameVariables replaces the 7 with 2 for level 2 and 1 for every other
	/// level.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Steps judged since the last build. judge increments it before use, so
	/// m_correctRectArray[m_clickNum-1] is the step being checked and, in ContinueClick,
	/// m_correctRectArray[m_clickNum] is the next one.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// On tablets, set by the first press so that dragging onto a tile ("enter") also makes it the
	/// candidate; only BuildSectionUI resets it.
	/// </summary>
	private bool m_OnClick;
	private GameObject m_BKPrefab;
	private GameObject m_rect1Prefab;
	private GameObject m_rect2Prefab;
	private GameObject m_RenTouPrefab;
	private GameObject m_goPrefab;
	/// <summary>
	/// Currently selected tiles in selection order; Update parks m_renTou on the last entry.
	/// </summary>
	private List<GameObject> m_clickObjArray = new List<GameObject>();
	/// <summary>
	/// One list per answer step, each holding the full figure that the selection must equal.
	/// </summary>
	private List<List<GameObject>> m_correctRectArray = new List<List<GameObject>>();
	/// <summary>
	/// judge fills m_error1 with selected tiles outside the answer and m_error2 with answer tiles
	/// left unselected; NewTest clears both.
	/// </summary>
	private List<GameObject> m_error1 = new List<GameObject>();
	private List<GameObject> m_error2 = new List<GameObject>();
	/// <summary>
	/// Filled only by SetScene4 to SetScene6: one list per answer step holding that figure minus
	/// its newest tiles, used for preselection instead of a prefix of m_correctRectArray.
	/// </summary>
	private List<List<GameObject>> m_lv4 = new List<List<GameObject>>();



	/// <summary>
	/// LoadAssetBundle must run before InitGameVariables, which copies the sprite of m_BKPrefab
	/// onto the background. m_currentTest must be set before BuildSectionUI because SetScene3 reads
	/// it.
	/// </summary>
	void Start () {
		BuildCommonUI();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
	

	void Update () {
		// While the test is live, m_renTou follows the pointer with its "yingzi" child hidden when
		// nothing is selected. Otherwise it sits on the most recently selected tile with "yingzi"
		// shown.
		if (m_currentTestIsCorrect && !p_blocked) {
			if (m_clickObjArray.Count < 1) {			
				m_renTou.transform.Find ("yingzi").gameObject.SetActive (false);
				// The z of 10 is the distance from the camera at which ScreenToWorldPoint places
				// the point.
				m_renTou.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
			} else {
				m_renTou.transform.position = m_clickObjArray [m_clickObjArray.Count-1].transform.position;
				m_renTou.transform.Find ("yingzi").gameObject.SetActive (true);
			} 
		}

	}

	protected override void LoadAssetBundle () {
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_bg");
		m_rect1Prefab = p_assetBundle.LoadAsset<GameObject> ("Section1_rect1");
		m_rect2Prefab = p_assetBundle.LoadAsset<GameObject> ("Section1_rect2");
		m_RenTouPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_zw");
		m_goPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_button");
	}
	
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_duringAnimation = false;
		// Level 2 runs two tests: SetScene3 draws falling diagonals when m_currentTest is 0 and
		// rising ones when it is 1.
		if (m_currentLevel == 2) {
			m_maxTest = 2;
		} else {
			m_maxTest = 1;
		}
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BKPrefab.GetComponent<SpriteRenderer> ().sprite;
	}
	
	protected override void BuildSectionUI() {
		// Everything built here hangs under m_parent, so NewTest can drop the whole scene with one
		// Destroy, and the slide in judge moves the tiles, m_renTou and m_go together.
		m_parent = new GameObject ("Parent");

		m_renTou = Instantiate (m_RenTouPrefab);
		m_renTou.transform.position = Vector3.zero;
		m_renTou.transform.SetParent (m_parent.transform);

		m_go = Instantiate (m_goPrefab);
		// m_go starts hidden and half transparent. MouseDown shows it once a tile is selected, and
		// MouseEnetr makes it opaque on hover.
		m_go.transform.position = new Vector3 (-7, -5.4f, 0);
		m_go.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
		m_go.transform.SetParent (m_parent.transform);
		m_go.SetActive (false);

		m_clickNum = 0;
		m_OnClick = false;
		GameObject go;
		// Builds 1000 tiles named by index i, with column i / 10 and row i % 10, so the SetScene
		// methods find a tile by name as column*10+row. Example: i = 71 is column 7, row 1, at x =
		// -7.55 + 7*0.9 = -1.25 and y = -4.35 + 0.9 = -3.45.
		for (int i = 0; i < 1000; i++) {
			// The prefab flips with both column parity and row parity, giving a checkerboard:
			// column 0 row 0 uses rect1, column 1 row 0 uses rect2, and column 1 row 1 uses rect1.
			if (i / 10 % 2 == 0) {
				if (i % 2 == 0) {
					go=Instantiate (m_rect1Prefab);
				} else {
					go=Instantiate (m_rect2Prefab);
				}
			}else{
				if (i % 2 == 0) {
					go=Instantiate (m_rect2Prefab);
				} else {
					go=Instantiate (m_rect1Prefab);
				}
			}

			go.transform.position = new Vector3 (-7.55f + (i / 10) * 0.9f, -4.35f + i % 10 * 0.9f, 0);
			go.name = i.ToString ();
			go.transform.SetParent (m_parent.transform);
			go.AddComponent<OnMouseAction> ();

		}
		if (m_currentLevel == 0) {
			SetScene1 ();
		}
		if (m_currentLevel == 1) {
			SetScene2 ();
		}
		if (m_currentLevel == 2) {
			SetScene3 ();
		}
		if (m_currentLevel == 3) {
			SetScene4 ();
		}







		// Set to true here so that Update tracks the pointer again after every rebuild.
		m_currentTestIsCorrect = true;
		ChangeiOSConfirmButton (false);
		p_player.transform.position = new Vector3 (-9, -4.5f, 0);
		p_player.transform.localScale = new Vector3 (0.75f, 0.75f);
	}
	
	protected override void MouseActions(GameObject sender, string eventString) {
		// m_duringAnimation is checked before anything else, so not even the base handling runs
		// while a judgement or slide is in progress.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);
		if (p_blocked) {
			return;
		}

		if (sender == p_redo && eventString == "down") {			
			RedoCurrentTest();
		}

		// Status bar children get only the base handling.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		if (p_blocked) {
			return;
		}

		// The slides in judge carry tiles past x = -8, after which they stop responding; p_player,
		// placed at x = -9, is also excluded.
		if (sender.transform.position.x < -8 || sender.transform.position.x > 8) {
			return;
		}

		// On tablets, selection is drag based. A press, or a drag into a tile after the first
		// press, makes that tile the candidate m_clickObj with the hover look; leaving it clears
		// the candidate, and lifting the finger commits it through MouseDown. Desktops map enter,
		// exit and down straight to hover, unhover and toggle.
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				if ((eventString=="enter"&&m_OnClick)||eventString=="down") {
					m_OnClick = true;
					// Only one candidate exists at a time, so the previous one gets its normal
					// look back before the new one is highlighted.
					if (m_clickObj!=null) {
						MouseExit (m_clickObj);
					}
					m_clickObj = sender;
					MouseEnetr (sender);
				}
				if (eventString=="exit"&&m_clickObj==sender) {
					MouseExit (m_clickObj);
					m_clickObj = null;
				}
				if (eventString=="up" && m_clickObj!=null) {
					MouseDown (m_clickObj);
					m_clickObj = null;
				}
			}
		} else {
			if (eventString=="enter") {
				MouseEnetr (sender);
			}
			if (eventString=="exit") {
				MouseExit (sender);
			}
			if (eventString=="down") {
				MouseDown (sender);
			}
		}
			
	}

	private void MouseDown(GameObject sender){
		// A press on a tile toggles its membership in m_clickObjArray and its "enter" highlight; a
		// press on m_go locks input and judges instead.
		if (sender != m_go) {
			bool flag = false;
			// The toggle keeps each tile in the list at most once, so this loop removes at most
			// one entry.
			for (int i = 0; i < m_clickObjArray.Count; i++) {
				if (sender == m_clickObjArray [i]) {
					flag = true;
					m_clickObjArray.Remove (m_clickObjArray [i]);
				}
			}
			if (flag) {
				sender.transform.Find ("enter").gameObject.SetActive (false);
			} else {
				sender.transform.Find ("enter").gameObject.SetActive (true);
				m_clickObjArray.Add (sender);
			}
			// m_go is offered only while at least one tile is selected.
			if (m_clickObjArray.Count > 0) {
				m_go.SetActive (true);
			} else {
				m_go.SetActive (false);
			}
		} else {
			MouseExit (sender);
			sender.SetActive (false);
			// Stays true until ContinueClick or NewTest clears it.
			m_duringAnimation = true;
			judge ();
		}
	}

	private void MouseEnetr(GameObject sender){
		// Hover previews the state a click would produce: an unselected tile lights its "enter"
		// child and a selected one hides it. Example: hovering a preselected tile makes it look
		// deselected.
		if (sender == m_go) {
			m_go.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
		} else {
			bool flag = false;
			for (int i = 0; i < m_clickObjArray.Count; i++) {
				if (sender == m_clickObjArray [i]) {
					flag = true;
				}
			}
			if (flag) {
				sender.transform.Find ("enter").gameObject.SetActive (false);
			} else {
				sender.transform.Find ("enter").gameObject.SetActive (true);
			} 
		}	
	}

	private void MouseExit(GameObject sender){
		// Restores the real state after hover: selected tiles show "enter" and the others hide it.
		if (sender == m_go) {
			m_go.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
		} else {
			bool flag = false;
			for (int i = 0; i < m_clickObjArray.Count; i++) {
				if (sender == m_clickObjArray [i]) {
					flag = true;
				}
			}
			if (flag) {
				sender.transform.Find ("enter").gameObject.SetActive (true);
			} else {
				sender.transform.Find ("enter").gameObject.SetActive (false);
			} 
		}
	}


	// You might need to redefine this function in some subclasses
	protected override void NewTest() {
		
		// Destroying m_parent removes every tile along with m_renTou and m_go. The lists are
		// cleared because they still point at those objects. BuildSectionUI then resets
		// m_clickNum, m_OnClick and m_currentTestIsCorrect.
		Destroy (m_parent);
		m_clickObjArray.Clear ();
		m_correctRectArray.Clear ();
		m_error1.Clear ();
		m_error2.Clear ();
		m_lv4.Clear ();





		BuildSectionUI();
		// Input unlocks only after the new scene exists.
		m_duringAnimation = false;

	}
	
	private void RedoCurrentTest() {
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	private void Finish() {
		// Reached either straight from judge when the last step passes, or from the end of the
		// fall in MoveRenTou. On success, progress is m_currentTest/m_maxTest: level 2 reports 1/2
		// = 0.5 after its first test, and the other levels report 1/1 = 1. Failure leaves
		// m_currentTest unchanged.
		p_player.SetActive(true);
		if (m_currentTestIsCorrect) {
			m_currentTest ++;
			float statusBarValue = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(statusBarValue);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	private void SetScene1(){
		// Figure i is a vertical bar of i+1 tiles in column 1+2i, rows 1 to i+1; for example, name
		// 10 + 3*20 + 0 + 1 = 71 is column 7, row 1. Bars 0 to 2 are shown as given and lose their
		// collider and OnMouseAction so they can't be clicked. Bars 3 to 5 become the three answer
		// steps.
		for (int i = 0; i < 6; i++) {
			if (i >= 3) {
				m_correctRectArray.Add (new List<GameObject>());
			}

			for (int j = 0; j <=i; j++) {
				if (i < 3) {
					
					m_parent.transform.Find ((10 + i * 2 * 10 + j + 1).ToString()).Find ("enter").gameObject.SetActive (true);
					Destroy ( m_parent.transform.Find ((10 + i * 2 * 10 + j + 1).ToString()).GetComponent<BoxCollider2D> ());
					Destroy ( m_parent.transform.Find ((10 + i * 2 * 10 + j + 1).ToString()).GetComponent<OnMouseAction> ());

				} else {						
					m_correctRectArray [m_correctRectArray.Count - 1].Add (m_parent.transform.Find ((10 + i * 2 * 10 + j + 1).ToString ()).gameObject);
				}
			}
		}
		// The first step starts with three of the 4-tile bar's tiles selected, so only its top
		// tile is missing.
		m_correctRectArray [0] [0].transform.Find ("enter").gameObject.SetActive (true);
		m_correctRectArray [0] [1].transform.Find ("enter").gameObject.SetActive (true);
		m_correctRectArray [0] [2].transform.Find ("enter").gameObject.SetActive (true);
		m_clickObjArray.Add (m_correctRectArray [0] [0]);
		m_clickObjArray.Add (m_correctRectArray [0] [1]);
		m_clickObjArray.Add (m_correctRectArray [0] [2]);


	}
	private void SetScene2(){
		// num runs 1, 3, 6, 10, 15, 21, so figure i is a horizontal run of i+1 tiles in row 1
		// starting at column num, with one empty column before the next. For example, figure 3
		// fills columns 10 to 13 (names 101 to 131). Figures 0 to 2 are given and 3 to 5 are
		// answers.
		int num = 0;
		for (int i = 0; i < 6; i++) {
			num = num + 1 + i;
			if (i >= 3) {
				m_correctRectArray.Add (new List<GameObject>());
			}
			for (int j = 0; j <=i; j++) {
				if (i < 3) {
					m_parent.transform.Find ((num * 10 + j * 10 + 1).ToString()).Find ("enter").gameObject.SetActive (true);
					Destroy ( m_parent.transform.Find ((num * 10 + j * 10 + 1).ToString()).GetComponent<BoxCollider2D> ());
					Destroy ( m_parent.transform.Find ((num * 10 + j * 10 + 1).ToString()).GetComponent<OnMouseAction> ());

				} else {
					m_correctRectArray [m_correctRectArray.Count - 1].Add (m_parent.transform.Find ((num * 10 + j * 10 + 1).ToString ()).gameObject);
				}
			}
		}
		m_correctRectArray [0] [0].transform.Find ("enter").gameObject.SetActive (true);
		m_correctRectArray [0] [1].transform.Find ("enter").gameObject.SetActive (true);
		m_correctRectArray [0] [2].transform.Find ("enter").gameObject.SetActive (true);
		m_clickObjArray.Add (m_correctRectArray [0] [0]);
		m_clickObjArray.Add (m_correctRectArray [0] [1]);
		m_clickObjArray.Add (m_correctRectArray [0] [2]);
	}
	private void SetScene3(){
		// Uses the same columns as SetScene2, but the row moves by one per column, so each figure
		// is a diagonal: row 1+j (rising) when m_currentTest is 1, and row 8-j (falling)
		// otherwise. Example: figure 3 of the falling form uses names 108, 117, 126 and 135.
		int num = 0;
		if (m_currentTest == 1) {
			for (int i = 0; i < 6; i++) {
				if (i >= 3) {
					m_correctRectArray.Add (new List<GameObject>());
				}
				num = num + 1 + i;
				for (int j = 0; j <= i; j++) {
					if (i < 3) {
						m_parent.transform.Find ((num * 10 + j * 10 + 1 + j).ToString()).Find ("enter").gameObject.SetActive (true);
						Destroy ( m_parent.transform.Find ((num * 10 + j * 10 + 1 + j).ToString()).GetComponent<BoxCollider2D> ());
						Destroy ( m_parent.transform.Find ((num * 10 + j * 10 + 1 + j).ToString()).GetComponent<OnMouseAction> ());

					} else {
						m_correctRectArray [m_correctRectArray.Count - 1].Add (m_parent.transform.Find ((num * 10 + j * 10 + 1 + j).ToString ()).gameObject);
					}
				}
			}
		} else {
			for (int i = 0; i < 6; i++) {
				num = num + 1 + i;
				if (i >= 3) {
					m_correctRectArray.Add (new List<GameObject>());
				}
				for (int j = 0; j <= i; j++) {
					if (i < 3) {
						m_parent.transform.Find ((num * 10 + j * 10 + 8 - j).ToString()).Find ("enter").gameObject.SetActive (true);
						Destroy ( m_parent.transform.Find ((num * 10 + j * 10 + 8 - j).ToString()).GetComponent<BoxCollider2D> ());
						Destroy ( m_parent.transform.Find ((num * 10 + j * 10 + 8 - j).ToString()).GetComponent<OnMouseAction> ());

					} else {
						m_correctRectArray [m_correctRectArray.Count - 1].Add (m_parent.transform.Find ((num * 10 + j * 10 + 8 - j).ToString ()).gameObject);
					}
				}
			}
		}

		// The first three tiles of the 4-tile diagonal are preselected.
		m_correctRectArray [0] [0].transform.Find ("enter").gameObject.SetActive (true);
		m_correctRectArray [0] [1].transform.Find ("enter").gameObject.SetActive (true);
		m_correctRectArray [0] [2].transform.Find ("enter").gameObject.SetActive (true);
		m_clickObjArray.Add (m_correctRectArray [0] [0]);
		m_clickObjArray.Add (m_correctRectArray [0] [1]);
		m_clickObjArray.Add (m_correctRectArray [0] [2]);
	}
	private void SetScene4(){
		// Figure i is a plus sign centred on row 4: a horizontal bar of 2i+3 tiles from column num
		// (0, 4, 10, 18) and, at its middle column, i+1 tiles above and below. Plus signs 0 and 1
		// are given; 2 and 3 are answers.
		int num = 0;
		for (int i = 0; i < 4; i++) {
			if (i == 0) {
				num = 0;
			} else {
				num = num + 4 + (i - 1) * 2;
			}

			if (i >= 2) {
				m_correctRectArray.Add (new List<GameObject>());
				m_lv4.Add (new List<GameObject>());
			}
			for (int j = 0; j <= i * 2 + 2; j++) {
				if (i < 2) {
					m_parent.transform.Find ((num * 10 + j * 10 + 4).ToString()).Find ("enter").gameObject.SetActive (true);
					Destroy ( m_parent.transform.Find ((num * 10 + j * 10 + 4).ToString()).GetComponent<BoxCollider2D> ());
					Destroy ( m_parent.transform.Find ((num * 10 + j * 10 + 4).ToString()).GetComponent<OnMouseAction> ());

				} else {
					m_correctRectArray [m_correctRectArray.Count - 1].Add (m_parent.transform.Find ((num * 10 + j * 10 + 4).ToString ()).gameObject);
					// m_lv4 gets each answer without its four tips, which is the previous plus
					// moved into place. Example: for i = 2 the bar covers columns 10 to 16, and
					// m_lv4 keeps columns 11 to 15 plus rows 2, 3, 5 and 6 of column 13.
					if (j > 0 && j < i * 2 + 3 - 1) {
						m_lv4 [m_lv4.Count - 1].Add (m_parent.transform.Find ((num * 10 + j * 10 + 4).ToString ()).gameObject);
					}
				}

				// Integer division finds the middle of the odd-length bar: for i = 1, 5 / 2 = 2,
				// the third of five tiles.
				if (j == (i * 2 + 3) / 2) {
					for (int k = 1; k <= (i * 2 + 2) / 2; k++) {
						if (i < 2) {
							m_parent.transform.Find ((num * 10 + j * 10 + 4 + k).ToString ()).Find ("enter").gameObject.SetActive (true);
							Destroy ( m_parent.transform.Find ((num * 10 + j * 10 + 4 + k).ToString()).GetComponent<BoxCollider2D> ());
							Destroy ( m_parent.transform.Find ((num * 10 + j * 10 + 4 + k).ToString()).GetComponent<OnMouseAction> ());
							m_parent.transform.Find ((num * 10 + j * 10 + 4 - k).ToString ()).Find ("enter").gameObject.SetActive (true);
							Destroy ( m_parent.transform.Find ((num * 10 + j * 10 + 4 - k).ToString()).GetComponent<BoxCollider2D> ());
							Destroy ( m_parent.transform.Find ((num * 10 + j * 10 + 4 - k).ToString()).GetComponent<OnMouseAction> ());
						} else {
							m_correctRectArray [m_correctRectArray.Count - 1].Add (m_parent.transform.Find ((num * 10 + j * 10 + 4 + k).ToString ()).gameObject);
							m_correctRectArray [m_correctRectArray.Count - 1].Add (m_parent.transform.Find ((num * 10 + j * 10 + 4 - k).ToString ()).gameObject);
							if (k < (i * 2 + 2) / 2) {
								m_lv4 [m_lv4.Count - 1].Add (m_parent.transform.Find ((num * 10 + j * 10 + 4 + k).ToString ()).gameObject);
								m_lv4 [m_lv4.Count - 1].Add (m_parent.transform.Find ((num * 10 + j * 10 + 4 - k).ToString ()).gameObject);
							}
						}

					}
				}
			}
		}
		// Step one begins with the inner part of plus 2 selected, so the player adds only the four
		// tips.
		for (int e = 0; e < m_lv4[0].Count;e++){			
			m_lv4[0][e].transform.Find ("enter").gameObject.SetActive (true);
			m_clickObjArray.Add (m_lv4[0][e]);
		}
	}

	private void SetScene5(){
		// Figure i is an X over 2(i+1) columns from column num (0, 3, 8, 15, 24): one diagonal
		// rises from row 4-i and the other falls from row 5+i, so figure 0 is a 2x2 block. Figures
		// 0 and 1 are given, and 2 to 4 are answers; m_lv4 holds each answer without its first and
		// last column.
		int num = 0;
		for (int i = 0; i < 5; i++) {
			if (i == 0) {
				num = 0;
			} else {
				num = num + 3 + (i - 1) * 2;
			}

			if (i >= 2) {
				m_correctRectArray.Add (new List<GameObject>());
				m_lv4.Add (new List<GameObject>());
			}
			for (int j = 0; j <(i+1)*2; j++) {
				if (i < 2) {
					m_parent.transform.Find ((num * 10 + 4 - i + j * 10 + j).ToString()).Find ("enter").gameObject.SetActive (true);
					Destroy ( m_parent.transform.Find ((num * 10 + 4 - i + j * 10 + j).ToString()).GetComponent<BoxCollider2D> ());
					Destroy ( m_parent.transform.Find ((num * 10 + 4 - i + j * 10 + j).ToString()).GetComponent<OnMouseAction> ());
					m_parent.transform.Find ((num * 10 + 5 + i + j * 10 -j).ToString()).Find ("enter").gameObject.SetActive (true);
					Destroy ( m_parent.transform.Find ((num * 10 + 5 + i + j * 10 -j).ToString()).GetComponent<BoxCollider2D> ());
					Destroy ( m_parent.transform.Find ((num * 10 + 5 + i + j * 10 -j).ToString()).GetComponent<OnMouseAction> ());

				} else {
					m_correctRectArray [m_correctRectArray.Count - 1].Add (m_parent.transform.Find ((num * 10 + 4 - i + j * 10 + j).ToString ()).gameObject);
					m_correctRectArray [m_correctRectArray.Count - 1].Add (m_parent.transform.Find ((num * 10 + 5 + i + j * 10 -j).ToString ()).gameObject);
					if (j != 0 && j != (i + 1) * 2-1) {
						m_lv4 [m_lv4.Count - 1].Add (m_parent.transform.Find ((num * 10 + 4 - i + j * 10 + j).ToString ()).gameObject);
						m_lv4 [m_lv4.Count - 1].Add (m_parent.transform.Find ((num * 10 + 5 + i + j * 10 -j).ToString ()).gameObject);
					}
				}

			}
		}
		for (int k = 0; k < m_lv4[0].Count;k++){			
			m_lv4[0][k].transform.Find ("enter").gameObject.SetActive (true);
			m_clickObjArray.Add (m_lv4[0][k]);
		}
	}

	private void SetScene6(){
		// Figure i is a staircase over columns num to num+i, with num as in SetScene2, where
		// column num+j fills rows 0 to j. Figures 0 to 2 are given and 3 to 5 are answers; m_lv4
		// keeps each answer without its tallest column (i > j).
		int num = 0;
		for (int i = 0; i < 6; i++) {
			num = num + 1 + i;
			if (i > 2) {
				m_correctRectArray.Add (new List<GameObject>());
				m_lv4.Add (new List<GameObject>());
			}
			for (int j = 0; j <= i; j++) {
				for (int k = 0; k <= j; k++) {
					if (i < 3) {
						m_parent.transform.Find ((num * 10 + j * 10 + k).ToString()).Find ("enter").gameObject.SetActive (true);
						Destroy ( m_parent.transform.Find ((num * 10 + j * 10 + k).ToString()).GetComponent<BoxCollider2D> ());
						Destroy ( m_parent.transform.Find ((num * 10 + j * 10 + k).ToString()).GetComponent<OnMouseAction> ());

					} else {
						m_correctRectArray [m_correctRectArray.Count - 1].Add (m_parent.transform.Find ((num * 10 + j * 10 + k).ToString ()).gameObject);
						if (i > j) {
							m_lv4 [m_lv4.Count - 1].Add (m_parent.transform.Find ((num * 10 + j * 10 + k).ToString ()).gameObject);
						}
					}
				}
			}
		}

		for (int l = 0; l < m_lv4[0].Count;l++){			
			m_lv4[0][l].transform.Find ("enter").gameObject.SetActive (true);
			m_clickObjArray.Add (m_lv4[0][l]);
		}
	}
	private void judge(){
		// Incremented first, so the step checked is m_correctRectArray[m_clickNum-1].
		m_clickNum++;
		bool flag = false;
		for (int i = 0; i < m_clickObjArray.Count; i++) {
			flag = false;
			for (int j = 0; j < m_correctRectArray [m_clickNum-1].Count; j++) {
				if (m_correctRectArray [m_clickNum-1][j] == m_clickObjArray [i]) {
					flag = true;
				}
			}
			if (!flag) {
				// A selected tile that is not in the answer is marked with "redD".
				m_error1.Add (m_clickObjArray [i]);
			}
		}
		for (int i = 0; i < m_correctRectArray[m_clickNum-1].Count; i++) {
			flag = false;
			for (int j = 0; j < m_clickObjArray.Count; j++) {
				if (m_correctRectArray[m_clickNum-1] [i] == m_clickObjArray [j]) {
					flag = true;
				}
			}
			if (!flag) {
				// An answer tile the player missed is marked with "redX".
				m_error2.Add (m_correctRectArray[m_clickNum-1] [i]);
			}
		}

		for (int i = 0; i < m_error1.Count; i++) {
			m_error1[i].transform.Find ("redD").gameObject.SetActive (true);
		}
		for (int i = 0; i < m_error2.Count; i++) {
			m_error2[i].transform.Find ("redX").gameObject.SetActive (true);
		}

		// Any error fails the whole test. m_renTou swaps its sprite for its "enter" child, and
		// MoveRenTou ends in Finish; the false flag also stops Update from moving m_renTou.
		if (m_error1.Count > 0 || m_error2.Count > 0) {
			m_currentTestIsCorrect = false;
			m_renTou.transform.Find ("enter").gameObject.SetActive (true);
			m_renTou.GetComponent<SpriteRenderer> ().enabled = false;
			StartCoroutine (MoveRenTou ());
		} else {
			m_currentTestIsCorrect = true;
			// When m_clickNum equals the number of answer steps, the last figure has passed.
			if (m_correctRectArray.Count == m_clickNum) {
				Finish ();
			} else {
				// With no errors the selection equals the answer, so max - min is the figure's
				// width. Sliding left by width + 1.8 (two tile spacings) matches the gap between
				// figures on levels 0 to 2. Example from SetScene2: figure 3 spans columns 10 to
				// 13, 2.7 + 1.8 = 4.5 is five columns, and figure 4 starts at column 15. Level 3
				// slides one more column.
				float max = m_clickObjArray [0].transform.position.x;
				float min = m_clickObjArray [0].transform.position.x;
				for (int i = 0; i < m_clickObjArray.Count; i++) {
					if (m_clickObjArray [i].transform.position.x > max) {
						max = m_clickObjArray [i].transform.position.x;
					}
					if (m_clickObjArray [i].transform.position.x < min) {
						min = m_clickObjArray [i].transform.position.x;
					}
					// Solved tiles lose their collider and OnMouseAction so they stay fixed.
					Destroy (m_clickObjArray [i].GetComponent<BoxCollider2D> ());
					Destroy (m_clickObjArray [i].GetComponent<OnMouseAction> ());
				}
				
				if (m_currentLevel != 3) {
					// ContinueClick runs when the 0.5 s slide ends; input stays locked until then.
					iTween.MoveBy (m_parent, iTween.Hash ("x", -(max - min + 1.8f), "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
				} else {
					iTween.MoveBy (m_parent, iTween.Hash ("x", -(max - min + 1.8f)-0.9f, "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
				}


			}
		}
	}

	private void ContinueClick(){
		// m_go is a child of m_parent and moved with the slide, so it is put back at its world
		// position. m_clickNum now indexes the next step.
		m_go.SetActive (true);
		m_go.transform.position = new Vector3 (-7, -5.4f, 0);
		m_go.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
		m_duringAnimation = false;
		if (m_currentLevel != 3) {
			// Levels 0 to 2 preselect as many leading tiles of the next figure as the solved one
			// had, leaving only the newly grown tiles. For example, after a 4-tile figure in
			// SetScene2, four of the next figure's five tiles are selected. Level 3 preselects the
			// stored inner part from m_lv4.
			int num = m_clickObjArray.Count;
			m_clickObjArray.Clear ();
			for (int i = 0; i < num; i++) {
				m_correctRectArray [m_clickNum] [i].transform.Find ("enter").gameObject.SetActive (true);
				m_clickObjArray.Add (m_correctRectArray [m_clickNum] [i]);
			}
		} else {
			m_clickObjArray.Clear ();
			for (int i = 0; i <m_lv4[m_clickNum].Count;i++){			
				m_lv4[m_clickNum][i].transform.Find ("enter").gameObject.SetActive (true);
				m_clickObjArray.Add (m_lv4[m_clickNum][i]);
			}	
		}



	}

	private IEnumerator MoveRenTou()
	{
		// Five half-second swings of the "enter" child to +25, -25, +25, -25 and +25 degrees, each
		// followed by a 0.55 s wait so the next tween starts after the previous one ends. The
		// beacon is then placed at m_renTou's x, and m_renTou drops to y = -5.2, calling Finish
		// when the drop completes, about 3.25 s after the start.
		for (int i = 0; i < 5; i++) {
			if (i % 2 == 0) {
				iTween.RotateTo (m_renTou.transform.Find ("enter").gameObject, iTween.Hash ("z", 25f , "easeType", "linear", "time", 0.5f));
			} else {
				iTween.RotateTo (m_renTou.transform.Find ("enter").gameObject, iTween.Hash ("z", -25f , "easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.55f);		
		}

		p_beaconMiddle.transform.position = new Vector3 (m_renTou.transform.position.x, 0, 0);
		iTween.MoveTo (m_renTou, iTween.Hash ("y", -5.2f, "easeType", "linear", "time", 0.5f,"oncomplete", "Finish", "onCompleteTarget", gameObject));

	}


}
