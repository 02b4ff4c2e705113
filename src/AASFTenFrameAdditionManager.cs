/*
 * Runs a ten-frame addition game: each question shows three numbers as partly filled ten-frames,
 * and the player clicks one of twenty bees to pick the total, keeping that many bees. Start loads
 * prefabs, rolls seven questions into m_Num, then builds the first question; NewTest tears it down
 * and rebuilds from m_Num[m_currentTest]. A click locks input through m_duringAnimation and starts
 * MoveRect, which packs the filled cells into consecutive cells, flies the kept bees onto them,
 * flags surplus bees or uncovered cells, and then calls Finish. Finish advances m_currentTest only
 * on a correct answer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AASFTenFrameAdditionManager : SectionManager
{
	// Variables that are initialized at runtime
	private GameObject m_parent;
	private GameObject m_iosClickObj;
	private int m_currentTest; // This manager uses multiple tests per instance.
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;		//Animation

	private int m_currentLevel;
	/// <summary>
	/// Seven questions, one row each, and every row holds three addends. Two of them always sum to
	/// 10 and the third is 1 to 5, so each total is 11 to 15.
	/// </summary>
	private int[][]  m_Num;
	/// <summary>
	/// True only while MoveRect is running its matching steps; Update animates the bees' wings only
	/// then.
	/// </summary>
	private bool m_paly;
	private List<GameObject> m_bee = new List<GameObject>();
	/// <summary>
	/// Every cell of every frame in creation order, ten per frame, so index 10 is cell "1" of the
	/// second frame. MoveRect uses this order to pack the filled markers.
	/// </summary>
	private List<GameObject> m_rect = new List<GameObject>();
	/// <summary>
	/// The filled-cell markers ("enter1" objects), one per unit of the addends. Its count is the
	/// correct total that the kept bees are compared against.
	/// </summary>
	private List<GameObject> m_clickRect = new List<GameObject>();
	private List<GameObject> m_textTip = new List<GameObject>();
	/// <summary>
	/// Frames hidden at levels above 2, where a number stands in for each frame until MoveRect
	/// reveals them; same index as m_textTip.
	/// </summary>
	private List<GameObject> m_hidRect = new List<GameObject>();
	private List<GameObject> m_signList = new List<GameObject>();
	private List<GameObject> m_rectList = new List<GameObject>();
	private GameObject m_BK;
	private GameObject m_beePrefab;
	private GameObject m_rectPrefab;
	private GameObject m_addPrefab;



	private int m_maxTest = 7;
	/// <summary>
	/// Direction of the wing cycle in PalyBee: true counts m_time down, false counts it up.
	/// </summary>
	private bool m_isEnd = true;
	private float m_time = 2f;

	// Use this for initialization
	void Start()
	{
		// Build the base UI from the prefabs
		//一定要先初始化公共UI，避免引用时会造成的空指针异常
		BuildCommonUI();

		// InitGameVariables reads m_BK, so the bundle must load first, and BuildSectionUI needs
		// m_Num from InitGameVariables.
		LoadAssetBundle();
		InitGameVariables();

		m_currentTest = 0;

		BuildSectionUI();
	}

	// Update is called once per frame
	void Update()
	{
		// No wing animation while the base class blocks play.
		if (p_blocked == false && m_paly == true) {
			PalyBee ();
		}
	}

	/// <summary>
	/// Loads the asset bundle.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Font m_defaultChineseFont = ResourceManager.Instance.defaultChineseFont;

		m_BK = p_assetBundle.LoadAsset<GameObject>("Section4_BG");
		m_beePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_bee");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_rect");
		m_addPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_add");
		m_addPrefab.GetComponent<TextMesh>().font = m_defaultChineseFont;
		m_addPrefab.GetComponent<MeshRenderer>().material = m_defaultChineseFont.material;

		// Edits the loaded prefab itself, so every frame instantiated later draws its fill marker
		// and error mark above the cell sprites.
		for (int i = 1; i <= 10; i++) {
			m_rectPrefab.transform.Find (i.ToString ()).Find ("enter1").GetComponent<SpriteRenderer> ().sortingOrder = 3;
			m_rectPrefab.transform.Find (i.ToString ()).Find ("error").GetComponent<SpriteRenderer> ().sortingOrder = 4;
		}
	}

	/// <summary>
	/// Initializes the game variables.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		m_Num = new int[m_maxTest][];
		for (int i = 0; i < m_maxTest; i++) {
			// Both branches set three entries per row.
			int j = 2;
			if (m_currentLevel == 0) {
				j = 3;
				m_Num [i] = new int[j];
				// Random.Range with ints excludes the maximum, so this gives 1 to 9 and its
				// partner 9 to 1.
				m_Num [i] [0] =  Random.Range (1, 10);
				m_Num [i] [1] = 10 - m_Num [i] [0];
				m_Num [i] [2] = Random.Range (1, 6);
			} else {
				j = 3;
				m_Num [i] = new int[j];
				// Picks which two of the three positions form the pair that makes ten: 0 and 1, 1
				// and 2, or 0 and 2.
				int n = Random.Range (0, 3);
				switch (n) {
				case 0:
					m_Num [i] [0] = Random.Range (1, 10);
					m_Num [i] [1] = 10 - m_Num [i] [0];
					m_Num [i] [2] = Random.Range (1, 6);
					break;
				case 1:
					m_Num[i][0] = Random.Range(1, 6);
					m_Num[i][1] = Random.Range(1, 10);
					m_Num[i][2] = 10 - m_Num[i][1];
					break;
				default:
					m_Num[i][0] = Random.Range(1, 10);
					m_Num[i][1] = Random.Range(1, 6);
					m_Num[i][2] = 10 - m_Num[i][0];
					break;
				}
			}
			// Rerolls this row when its last addend matches the previous row's, so no two
			// consecutive questions end with the same number.
			if (i > 0 && m_Num [i] [2] == m_Num [i - 1] [2]) {
				i--;
			}
		}

		// Needs a scene object named "Background" carrying a SpriteRenderer.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite =  m_BK.GetComponent<SpriteRenderer> ().sprite;

	}

	/// <summary>
	/// Builds the section UI.
	/// </summary>
	protected override void BuildSectionUI()
	{
		m_parent = new GameObject ("Parent");
		m_paly = false;
		m_isEnd = true;
		m_time = 2f;


		// Rows always have three entries, so frames and signs are drawn at 0.75 scale.
		float localScale = m_Num [m_currentTest].Length > 2 ? 0.75f : 1f;

		GameObject rect = null;
		GameObject signObj = null;

		for (int i = 0; i < m_Num[m_currentTest].Length; i++) {
			rect = GameObject.Instantiate (m_rectPrefab);
			rect.transform.SetParent (m_parent.transform);
			rect.transform.localScale = new Vector3 (localScale, localScale);

			signObj = GameObject.Instantiate (m_addPrefab);
			signObj.GetComponent<SetSortingOrder> ().sortingOrder = 1;
			signObj.transform.localScale = new Vector3 (localScale, localScale);
			signObj.transform.SetParent (m_parent.transform);

			if (m_Num [m_currentTest].Length == 2) {
				rect.transform.position = new Vector3 (-4f + i * 8f, 1.75f);
				signObj.transform.position = new Vector3 (-4f + i * 8 + 4f, 1.75f);
			} else if (m_Num [m_currentTest].Length == 3) {
				// With three frames this gives frames at x -5, 0 and 5 and plus signs midway at
				// -2.5 and 2.5, plus one at 7.5 that is hidden after the loop.
				rect.transform.position = new Vector3 (-5f + i * 5f, 1.75f);
				signObj.transform.position = new Vector3 (-5f + i * 5 + 2.5f, 1.75f);
			} else{
				rect.transform.position = new Vector3 (-6f + i * 4f, 1.75f);
				signObj.transform.position = new Vector3 (-6f + i * 4 + 2f, 1.75f);
			}

			for (int j = 1; j <= 10; j++) {
				m_rect.Add (rect.transform.Find (j.ToString ()).gameObject);
				// Cells 1 to n of a frame show their marker for addend n; e.g. 4 fills cells "1"
				// to "4".
				if (j <= m_Num [m_currentTest] [i]) {
					m_rect [m_rect.Count - 1].transform.Find ("enter1").gameObject.SetActive (true);
					m_clickRect.Add (m_rect [m_rect.Count - 1].transform.Find ("enter1").gameObject);
				}
			}

			// Above level 2 the frame is replaced by its number drawn with the plus-sign prefab,
			// so the player must add without counting cells.
			if (m_currentLevel > 2) {
				m_textTip.Add (GameObject.Instantiate (m_addPrefab));
				m_textTip [i].transform.position = rect.transform.position;
				m_textTip [i].transform.localScale = new Vector3 (localScale, localScale);
				m_textTip [i].transform.SetParent (m_parent.transform);
				m_textTip [i].GetComponent<TextMesh> ().text = m_Num [m_currentTest] [i].ToString ();
				rect.SetActive (false);
				m_hidRect.Add (rect);
			}
			m_rectList.Add (rect);
			m_signList.Add (signObj);
		}
		// Hides the plus sign after the last frame.
		signObj.SetActive (false);

		// Twenty bees named "1" to "20"; the name is the count a click selects. Layout is ten per
		// row, e.g. bee 14 (i = 13) sits at x = -5.85 + 3 * 1.3 = -1.95 and y = -2.8 - 1.3 = -4.1.
		for (int i = 0; i < 20; i++) {
			m_bee.Add (GameObject.Instantiate (m_beePrefab));
			m_bee [i].name = (i + 1).ToString ();
			m_bee [i].transform.position = new Vector3 (-5.85f + i % 10 * 1.3f, -2.8f - i / 10 * 1.3f);
			m_bee [i].transform.SetParent (m_parent.transform);
			// The collider and OnMouseAction make each bee a sender for MouseActions.
			m_bee [i].AddComponent<BoxCollider2D> ().size = new Vector2 (1.3f, 1.3f);
			m_bee [i].AddComponent<OnMouseAction> ();
		}

		// Set the buttons as appropriate for different devices.
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}
		// Add some variables to prepare for the first test.
		m_currentTestIsCorrect = true;
		p_player.transform.position = new Vector3 (-9f, -3.55f, 0f);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 100;
	}

	/// <summary>
	/// Overide ButtonManager MouseActions() to add Section Behaviors
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// End activity during animation
		if(m_duringAnimation == true)
		{
			// Drops every event, redo included, while a click's animation runs.
			return;
		}

		base.MouseActions(sender, eventString);

		if (p_blocked == true) {
			return;
		}

		// Redo rebuilds the same row of m_Num because m_currentTest is not advanced.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

		// Status bar buttons are left to the base class.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// On tablets a first tap only highlights, and the confirm button commits the last
		// highlighted bee through MouseDown.
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "enter" || eventString == "down") {
					if (m_iosClickObj) {
						MouseExit (m_iosClickObj);
					}
					MouseEnter (sender);
					m_iosClickObj = sender;
					ChangeiOSConfirmButton (true);

				}
			}
			if (sender == p_iOSConfirmButton) {
				if (eventString == "down") {
					MouseDown (m_iosClickObj);
					m_iosClickObj = null;
					ChangeiOSConfirmButton (false);
				}
			}
		} else {
			if(eventString == "enter") {
				MouseEnter (sender);
			}

			if(eventString == "exit") {
				MouseExit (sender);
			}

			if(eventString == "down") {
				MouseDown (sender);
			}
		}
	}

	void MouseEnter(GameObject sender) {
		// Highlights bees 1 to n for the bee named n, so hovering bee 13 previews a total of 13.
		int j = int.Parse (sender.name);
		for (int i = 0; i < j; i++) {
			m_bee [i].transform.Find ("enter").gameObject.SetActive (true);
		}	
	}

	void MouseExit(GameObject sender) {
		for (int i = 0; i < m_bee.Count; i++) {
			m_bee [i].transform.Find ("enter").gameObject.SetActive (false);
		}	
	}

	void MouseDown(GameObject sender) {
		// Locks input until NewTest clears the flag.
		m_duringAnimation = true;

		int j = int.Parse (sender.name);
		// Keeps bees 1 to n as non-clickable and destroys the rest. After Remove the next bee
		// shifts into slot i, so i is stepped back to visit it.
		for (int i = 0; i < m_bee.Count; i++) {
			if (i < j) {
				Object.Destroy (m_bee [i].GetComponent<BoxCollider2D> ());
				Object.Destroy (m_bee [i].GetComponent<OnMouseAction> ());
				m_bee [i].transform.Find ("enter").gameObject.SetActive (false);
			} else {
				Object.Destroy (m_bee [i]);
				m_bee.Remove (m_bee [i]);
				i--;
			}
		}
		StartCoroutine (MoveRect ());
	}

	/// <summary>
	/// Manages setting up and repeating tests for the section.
	/// </summary>
	protected override void NewTest()
	{
		// We need to destroy the old test and rebuild the list.
		Object.Destroy(m_parent);
		// Destroying m_parent removes all bees, frames and signs, but the lists still hold the
		// dead references until cleared here.
		m_bee.Clear();

		m_rect.Clear ();
		m_clickRect.Clear ();
		m_textTip.Clear ();
		m_hidRect.Clear ();
		m_rectList.Clear ();
		m_signList.Clear ();

		BuildSectionUI();
		// Cleared only after the new UI exists, so no click reaches a half-built question.
		m_duringAnimation = false;
	}

	void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		} 
		m_currentTestIsCorrect = false;
		NewTest();

	}

	// Final part of the Coroutine for wrong answers
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// Called at the end of a test, to test if the player has succeeded or failed.
	/// </summary>
	void Finish()
	{
		p_player.SetActive (true);
		// Increment the progress bar
		if(m_currentTestIsCorrect == true) {
			// Advances only on success, so a wrong answer replays the same question; e.g. after
			// the third correct question the bar shows 3/7 ≈ 0.43.
			m_currentTest++;
			float percent = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percent);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
		
	void PalyBee() {
		if (m_paly == true) {
			if (m_isEnd == true) {
				// m_time swings between about 0 and 3 at ten units per second, one full
				// down-and-up swing taking about 0.6 s.
				m_time -= Time.deltaTime * 10;
			} else {
				m_time += Time.deltaTime * 10;
			}
			for (int i = 0; i < m_bee.Count; i++) {
				// The integer part picks a wing frame: 2 shows "3", 1 shows "2", and 0 or a value
				// that has just passed 3 or dropped below 0 shows "1".
				if ((int)m_time % 3 == 2) {
					m_bee [i].transform.Find ("3").gameObject.SetActive (true);
					m_bee [i].transform.Find ("2").gameObject.SetActive (false);
					m_bee [i].transform.Find ("1").gameObject.SetActive (false);
				} else if ((int)m_time % 3 == 1) {
					m_bee [i].transform.Find ("3").gameObject.SetActive (false);
					m_bee [i].transform.Find ("2").gameObject.SetActive (true);
					m_bee [i].transform.Find ("1").gameObject.SetActive (false);
				} else {
					m_bee [i].transform.Find ("3").gameObject.SetActive (false);
					m_bee [i].transform.Find ("2").gameObject.SetActive (false);
					m_bee [i].transform.Find ("1").gameObject.SetActive (true);
				}
			}
			if (m_time > 3) {
				m_isEnd = true;
			}
			if (m_time < 0) {
				m_isEnd = false;
			}
		}
	}

	IEnumerator MoveRect() {
		// Above level 2 the hidden frames come back before packing starts.
		if (m_currentLevel > 2) {
			for (int i = 0; i < m_hidRect.Count; i++) {
				m_hidRect [i].SetActive (true);
				m_textTip [i].SetActive (false);
			}
			yield return new WaitForSeconds (0.5f);
		}
		// Marker i moves into cell i of the global order, so the filled cells pack from the first
		// frame onward; e.g. addends 6, 4, 3 fill frame one completely and three cells of frame
		// two.
		for (int i = 0; i < m_clickRect.Count; i++) {
			m_clickRect [i].transform.SetParent(m_rect [i].transform);
			m_clickRect [i].transform.localScale = new Vector3 (1f, 1f, 1f);
			iTween.MoveTo (m_clickRect [i], iTween.Hash("x", m_rect [i].transform.position.x, "y", m_rect [i].transform.position.y, "easeType", "linear", "time", 1));
		}
		yield return new WaitForSeconds (1.1f);
		// Wings flap from here until the answer is judged.
		m_paly = true;
		for (int i = 0; i < m_signList.Count; i++) {
			m_signList [i].SetActive (false);
		}
		// Keeps only as many frames as the packed total needs. With totals of 11 to 15 the middle
		// branch runs and places two full-size frames at x -2.5 and 2.5.
		if (m_clickRect.Count <= 10) {
			for (int i = 0; i < m_rectList.Count; i++) {
				if (i == 0) {
					iTween.ScaleTo (m_rectList [i], iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo (m_rectList [i], iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f));
				} else {
					m_rectList [i].SetActive (false);
				}
			}
			yield return new WaitForSeconds (0.55f);
		} else if (m_clickRect.Count <= 20) {
			for (int i = 0; i < m_rectList.Count; i++) {
				if (i < 2) {
					iTween.ScaleTo (m_rectList [i], iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5f));
					iTween.MoveTo (m_rectList [i], iTween.Hash("x", -2.5f + i * 10 * 0.5f , "easeType", "linear", "time", 0.5f));
				} else {
					m_rectList [i].SetActive (false);
				}
			}
			yield return new WaitForSeconds (0.55f);
		} else {
			for (int i = 0; i < m_rectList.Count; i++) {
				if (i < 3) {
					iTween.ScaleTo (m_rectList [i], iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5f));
				} else {
					m_rectList [i].SetActive (false);
				}
			}
			yield return new WaitForSeconds (0.55f);
		}

		// Fills the first full ten before matching the rest. The scale is 0.6 of the marker's
		// frame, found as marker, then cell, then frame.
		if (m_bee.Count > 10 && m_clickRect.Count > 10) {
			for (int i = 0; i < 10; i++) {
				iTween.ScaleTo (m_bee [i], iTween.Hash("x", m_clickRect [i].transform.parent.parent.localScale.x * 0.6f, "y",  m_clickRect [i].transform.parent.parent.localScale.y * 0.6f, "easeType", "linear", "time", 1));
				iTween.MoveTo (m_bee [i], iTween.Hash("x", m_clickRect [i].transform.position.x, "y", m_clickRect [i].transform.position.y, "easeType", "linear", "time", 1));
			}
			yield return new WaitForSeconds (1.1f);
		}

		List<GameObject> error = new List<GameObject>();
		// More or equal bees than cells: the bees past the cell count are the surplus and are
		// flagged.
		if (m_bee.Count >= m_clickRect.Count) {
			for (int i = 0; i < m_bee.Count; i++) {
				if (i < m_clickRect.Count) {
					iTween.ScaleTo (m_bee [i], iTween.Hash("x", m_clickRect [i].transform.parent.parent.localScale.x * 0.6f, "y",  m_clickRect [i].transform.parent.parent.localScale.y * 0.6f, "easeType", "linear", "time", 1));
					iTween.MoveTo (m_bee [i], iTween.Hash("x", m_clickRect [i].transform.position.x, "y", m_clickRect [i].transform.position.y, "easeType", "linear", "time", 1));
				} else {
					error.Add (m_bee [i]);
				}
			}
			yield return new WaitForSeconds (1.1f);
			if (error.Count > 0) {
				m_currentTestIsCorrect = false;
				// Flashes each surplus bee's error mark three times, 0.1 s on and 0.1 s off.
				for (int k = 0; k < 3; k++) {
					for (int i = 0; i < error.Count; i++) {
						error [i].transform.Find ("error").gameObject.SetActive (true);
					}
					yield return new WaitForSeconds (0.1f);
					for (int i = 0; i < error.Count; i++) {
						error [i].transform.Find ("error").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.1f);
				}
				// The middle beacon goes to the leftmost surplus bee.
				float tempX = error [0].transform.position.x;
				for (int i = 0; i < error.Count; i++) {
					if (tempX > error [i].transform.position.x) {
						tempX = error [i].transform.position.x;
					}
				}
				p_beaconMiddle.transform.position = new Vector3 (tempX, 0, 0);
			} else {
				m_currentTestIsCorrect = true;
			}
		} else {
			// Fewer bees than cells: every cell without a bee is flagged through the error mark of
			// the cell holding its marker.
			for (int i = 0; i < m_clickRect.Count; i++) {
				if (i < m_bee.Count) {
					iTween.ScaleTo (m_bee [i], iTween.Hash("x", m_clickRect [i].transform.parent.parent.localScale.x * 0.6f, "y",  m_clickRect [i].transform.parent.parent.localScale.y * 0.6f, "easeType", "linear", "time", 1));
					iTween.MoveTo (m_bee [i], iTween.Hash("x", m_clickRect [i].transform.position.x, "y", m_clickRect [i].transform.position.y, "easeType", "linear", "time", 1));
				} else {
					error.Add (m_clickRect [i]);
				}
			}
			yield return new WaitForSeconds (1.1f);
			if (error.Count > 0) {
				m_currentTestIsCorrect = false;
				for (int k = 0; k < 3; k++) {
					for (int i = 0; i < error.Count; i++) {
						error [i].transform.parent.Find ("error").gameObject.SetActive (true);
					}
					yield return new WaitForSeconds (0.1f);
					for (int i = 0; i < error.Count; i++) {
						error [i].transform.parent.Find ("error").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.1f);
				}
				float tempX = error [0].transform.position.x;
				List<float> tempY = new List<float> ();
				List<GameObject> errorLiset = new List<GameObject> ();

				for (int i = 0; i < error.Count; i++) {
					if (tempX > error [i].transform.position.x) {
						tempX = error [i].transform.position.x;
					}
					if (i > 0) {
						// Uncovered markers less than 1 unit apart in x are treated as one column:
						// they become children of the column's first marker, and tempY keeps the
						// column's lowest y.
						if (Mathf.Abs(error [i].transform.position.x - error [i - 1].transform.position.x) < 1) {
							error [i].transform.SetParent(errorLiset[errorLiset.Count - 1].transform);
							error [i].transform.localScale = new Vector3 (1f, 1f, 1f);
							if(tempY[tempY.Count - 1] > error [i].transform.position.y) {
								tempY[tempY.Count - 1] = error[i].transform.position.y;
							}
							continue;
						}
					}
					errorLiset.Add (error [i]);
					tempY.Add (error [i].transform.position.y);
				}
				for (int i = 0; i < errorLiset.Count; i++) {
					// Moves each column so its lowest marker's centre lands at y -5.1 plus half
					// the height of the marker at the same index in m_clickRect.
					iTween.MoveBy (errorLiset [i], iTween.Hash("y", -5.1f + m_clickRect [i].GetComponent<Renderer> ().bounds.size.y / 2 - tempY [i], "easeType", "linear", "time", 1));
				}
				yield return new WaitForSeconds (1.1f);
				p_beaconMiddle.transform.position = new Vector3 (tempX, 0, 0);
			} else {
				m_currentTestIsCorrect = true;
			}
		}
		// Stops the wing animation before the result is reported.
		m_paly = false;
		Finish ();

	}
}
