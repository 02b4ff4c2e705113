/*
 * Runs a number-line aiming game: each test shows a target number, the player drags to aim a
 * cannon at the number line, then fires. InitGameVariables picks one target per test.
 * BuildSectionUI builds the cannon, number line, label and bomb marker under a single parent
 * object. iOSMove runs every unblocked frame and turns the pointer into a landing point on the
 * line. Firing starts the StartAnimation coroutine, which draws unit squares up to the true
 * position, judges the hit and either rebuilds for another round or calls Finish. NewTest and
 * RedoCurrentTest tear everything down and rebuild it from the saved target values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MissingTickMarksManager : SectionManager {

	/// <summary>
	/// Per-test objects are parented to parentGo so that a single Destroy removes them all, except
	/// for markers that are deliberately detached first.
	/// </summary>
	private GameObject cannonGo, groundGo, bombGo, numBorderGo, numGo, numberLineGo, parentGo, decimalGo;
	/// <summary>
	/// NumBorder markers from earlier rounds of the current test; they are kept across rebuilds at
	/// levels 3 and up.
	/// </summary>
	private List<GameObject> borderList = new List<GameObject>();
	/// <summary>
	/// Count of correct hits in the current test; it also sets how far each new marker's line hangs
	/// down.
	/// </summary>
	private int clickNum = 0;
	/// <summary>
	/// Landing point on the number line (y = 0), set while aiming and used as the bomb's flight
	/// target.
	/// </summary>
	private Vector3 p_bomb = Vector3.zero;
	/// <summary>
	/// Current target per test; at levels 3 and up it is changed in place between rounds.
	/// </summary>
	private float[] numArr;
	/// <summary>
	/// Untouched copy of the generated targets, used by NewTest to undo the changes made between
	/// rounds.
	/// </summary>
	private float[] m_initialNumArr;
	/// <summary>
	/// Only filled at levels 3 and up; it stays null for lower levels, where it is never read.
	/// </summary>
	private string[] typeArr;
	private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True while firing or lines are shown; it blocks aiming and input until BuildSectionUI resets
	/// it.
	/// </summary>
	private bool m_duringAnimation;

	//This variable is use to save the value of section level retrieved from GameController
	private int m_currentLevel; 
	
	private GameObject Section4_Prefab;
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;

	private Vectrosity.VectorLine line;
	private List<Vectrosity.VectorLine> ListLines = new List<Vectrosity.VectorLine>();
	private Vector2[] linePoints = new Vector2[]{Vector2.zero, Vector2.zero};
	/// <summary>
	/// Guards the VectorCanvas setup so it runs once per drawing cycle; DestroyLines clears it.
	/// </summary>
	private bool draw = false;

	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

    void Update () {
        if (!p_blocked) {
			iOSMove();	
        }
	}

	protected override void LoadAssetBundle () {

		Section4_Prefab = p_assetBundle.LoadAsset<GameObject>("Section5_Prefab");
	}

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so level 0 yields 1..9, levels 1
	/// and 2 yield 1..19 and levels 3 and up yield 2..18. The 2..18 range keeps every value
	/// reachable by the later adjustments (up to +2 or down to -2) inside 0..20.
	/// </summary>
	protected override void InitGameVariables () {

		m_currentLevel = GameController.Instance.currentLevel;

		numArr = new float[m_maxTest];
		typeArr = new string[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0) {
				numArr [i] = Random.Range(1, 10);
			} else {
				numArr [i] = Random.Range(1, 20);
				if (m_currentLevel >= 3) {
					numArr [i] = Random.Range(2, 19);
					// rd is 1, 2 or 3, giving one of three round patterns with equal chance.
					int rd = Random.Range (1, 4);
					if (rd == 1) {
						typeArr [i] = "Left";
					} else if (rd == 2) {
						typeArr [i] = "Right";
					} else {
						typeArr [i] = "Middle";
					}
				}
			}
		}
		m_initialNumArr = (float[])numArr.Clone();
	}
	
	private void InitAllfont() {

	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {

	}
    

	/// <summary>
	/// Also called again between rounds; it resets clickNum and m_duringAnimation, so callers that
	/// need the hit count must save it first.
	/// </summary>
	protected override void BuildSectionUI() {
		//Initialize player stickman
		p_player.transform.position = new Vector3(-9f, 0.89f, 0.0f);

		//Initialize background
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("section5_Bg");

		m_duringAnimation = false;

		clickNum = 0;
		p_bomb = Vector3.zero;

		parentGo = new GameObject("Parent");

		cannonGo = Instantiate(Section4_Prefab.transform.Find("Cannon").gameObject);
		cannonGo.transform.position = new Vector3 (0, -5.46f, 0);
		cannonGo.transform.parent = parentGo.transform;
		cannonGo.transform.Find ("Up/FullLine").gameObject.SetActive (true);
		cannonGo.transform.Find ("Up/GameObject").GetComponent<BoxCollider2D> ().enabled = true;
		foreach (Transform child in cannonGo.transform.Find("Up/GameObject")) {
			child.gameObject.SetActive (false);
		}

		numberLineGo = Instantiate (Section4_Prefab.transform.Find ("NumberLine").gameObject);
		numberLineGo.transform.position = Vector3.zero;
		numberLineGo.transform.parent = parentGo.transform;

		// Removes intermediate ticks 1..9 from the prefab so that only the labels added below for
		// the current level remain between "0" and the end tick.
		for (int i = 1; i < 10; i++) {
			Destroy (numberLineGo.transform.Find (i.ToString ()).gameObject);
		}

		if (m_currentLevel == 0) {
			GameObject goMid = Instantiate (numberLineGo.transform.Find ("0").gameObject);
			goMid.name = "5";
			goMid.transform.Find ("Num").GetComponent<TextMesh> ().text = goMid.name;
			// Places "5" at 2/4 of the 0-to-10 distance, which is the midpoint.
			goMid.transform.position = new Vector3 (numberLineGo.transform.Find ("0").position.x + Vector3.Distance (numberLineGo.transform.Find ("0").position, numberLineGo.transform.Find ("10").position) / 4 * 2, numberLineGo.transform.Find ("0").position.y, 0);
			goMid.transform.parent = numberLineGo.transform;
			goMid.transform.localScale = numberLineGo.transform.Find ("0").localScale;
		} else if (m_currentLevel == 1) {
			// From level 1 up, the end tick becomes 20. Level 1 adds 5, 10 and 15 at quarters; for
			// example i = 3 puts 15 at 3/4 of the span.
			numberLineGo.transform.Find ("10").name = "20";
			numberLineGo.transform.Find ("20/Num").GetComponent<TextMesh> ().text = "20";
			for (int i = 1; i <= 3; i++) {
				GameObject goMid = Instantiate (numberLineGo.transform.Find ("0").gameObject);
				goMid.name = (i * 5).ToString ();
				goMid.transform.Find ("Num").GetComponent<TextMesh> ().text = goMid.name;
				goMid.transform.position = new Vector3 (numberLineGo.transform.Find ("0").position.x + Vector3.Distance (numberLineGo.transform.Find ("0").position, numberLineGo.transform.Find ("20").position) / 4 * i, numberLineGo.transform.Find ("0").position.y, 0);
				goMid.transform.parent = numberLineGo.transform;
				goMid.transform.localScale = numberLineGo.transform.Find ("0").localScale;
			}
		} else if (m_currentLevel >= 2) {
			numberLineGo.transform.Find ("10").name = "20";
			numberLineGo.transform.Find ("20/Num").GetComponent<TextMesh> ().text = "20";
			GameObject goMid = Instantiate (numberLineGo.transform.Find ("0").gameObject);
			goMid.name = "10";
			goMid.transform.Find ("Num").GetComponent<TextMesh> ().text = goMid.name;
			goMid.transform.position = new Vector3 (numberLineGo.transform.Find ("0").position.x + Vector3.Distance (numberLineGo.transform.Find ("0").position, numberLineGo.transform.Find ("20").position) / 4 * 2, numberLineGo.transform.Find ("0").position.y, 0);
			goMid.transform.parent = numberLineGo.transform;
			goMid.transform.localScale = numberLineGo.transform.Find ("0").localScale;
		}
		numberLineGo.transform.parent = parentGo.transform;

		numGo = Instantiate(Section4_Prefab.transform.Find("Num").gameObject);
		numGo.GetComponent<TextMesh> ().text = numArr [m_currentTest].ToString();
		numGo.transform.position = new Vector3 (0, 3.25f, 0);
		numGo.transform.parent = parentGo.transform;

		bombGo = Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
		// Half alpha marks the bomb as an aiming preview; StartAnimation makes it opaque.
		bombGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1,1,1,0.5f);
		bombGo.transform.position = Vector3.zero;
		bombGo.transform.parent = parentGo.transform;
		if (m_currentLevel == 0 || m_currentLevel == 2) {
			bombGo.transform.localScale = new Vector3 (2, 2, 0);
		} else {
			bombGo.transform.localScale = new Vector3 (1.5f, 1.5f, 0);
		}

		for (int i = 0; i < 5; i++) {
			cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Treats the barrel as a line y = kx + b through the cannon's "Up" point and the pointer, with
	/// -b/k as the point where it crosses y = 0. For example, with Up at (0,-5) and the pointer at
	/// (2,0): k = 2.5, b = -5, so the bomb sits at x = 2.
	/// </summary>
	private void iOSMove() {

		Vector2 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		float x = pos.x;
		float y = pos.y;

		if (Input.GetMouseButton (0) && !m_duringAnimation) {
			if (y < 5 && y > -5) {
				Vector3 posCannon = cannonGo.transform.Find ("Up").position;
				Vector3 posMouse = new Vector3 (x, y, 0);
				float k;
				if (x != 0) {
					k = (posCannon.y - posMouse.y) / (posCannon.x - posMouse.x);	
				} else {
					k = 0;
				}
				float b = posCannon.y - posCannon.x * k;
				// Aims that would land beyond the visible line are pinned to the nearer end, -7.5
				// for leftward (negative) slopes and 7.5 otherwise, and k and b are recomputed.
				if (-b / k < -7.5f || -b / k > 7.5f) {
					if (k < 0) {
						posMouse = new Vector3 (-7.5f, 0, 0);
					} else {
						posMouse = new Vector3 (7.5f, 0, 0);
					}
					k = (posCannon.y - posMouse.y) / (posCannon.x - posMouse.x);
					b = posCannon.y - posCannon.x * k;
				}
		
				p_bomb = new Vector3 (-b / k, 0, 0);
				bombGo.transform.position = p_bomb;

				float angle;
				// Rotates the barrel away from vertical. For k = 2.5, atan is about 68.2°, so the
				// angle is about -21.8°, a tilt to the right.
				if (k < 0) {
					angle = Mathf.Atan(k) * 180 / 3.1415926f + 90;
				} else if (k > 0) {
					angle = Mathf.Atan(k) * 180 / 3.1415926f - 90;	
				} else {
					angle = 0;
				}
				cannonGo.transform.Find("Up").eulerAngles = new Vector3(0, 0, angle);
				
				// Shows only the dotted-aim segments whose far end lies before the bomb's near
				// edge, so the aim line stops at the bomb. This expects children "0" to "13" under
				// Up/FullLine.
				for (int i = 0; i < 14; i++) {
					float distanceCannon = Vector3.Distance(cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).position, posCannon) + cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).GetComponent<Renderer> ().bounds.size.y / 2;
					float distanceBomb = Vector3.Distance(bombGo.transform.position, posCannon) - bombGo.transform.GetComponent<Renderer> ().bounds.size.y / 2;
					if (distanceCannon < distanceBomb) {
						cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (true);
					} else {
						cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (false);
					}
				}
				ChangeiOSConfirmButton (true);
			}
		}
	}

	/// <summary>
	/// On tablets, entering a target only selects it and shows the confirm button; pressing the
	/// confirm button acts as pressing the cannon's Up/GameObject, which fires.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString) {
		if (sender != p_iOSConfirmButton) {
			if (eventString == "enter") {
				if (m_confirmedResult) {
					MouseExit (m_confirmedResult);
				}
				MouseEnter (sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton (true);
			}
			if (eventString == "down") {
				m_confirmedResult = sender;
			}
			return;
		}

		if (sender == p_iOSConfirmButton) {
			switch (eventString) {
			case "down": 
				m_confirmedResult = cannonGo.transform.Find ("Up/GameObject").gameObject;
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);
				break;		
			}
		}
	}

	protected override void MouseActions(GameObject sender, string eventString) {

		if (m_duringAnimation) { return; };

		base.MouseActions(sender, eventString);

		if (p_blocked) return;

		if (sender == p_redo) {

			if (eventString == "down") {

				RedoCurrentTest();
			}
		}

		// Status-bar children are handled by the base class only and go no further.
		if (sender.transform.parent == p_statusBar.transform) return;

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {
			if (eventString == "enter") {
				MouseEnter (sender);
			} else if (eventString == "down") {
				MouseDown (sender);
			} else {
				MouseExit (sender);
			}
		}
	}

	private void MouseDown(GameObject sender) {

		// Fires only for a sender whose grandparent is the cannon, such as Up/GameObject.
		if (sender.transform.parent.parent == cannonGo.transform) {
			StartCoroutine (StartAnimation ());
		}
	}

	private void MouseExit(GameObject sender) {
	}

	private void MouseEnter(GameObject sender) {

	}
	

	/// <summary>
	/// Draws one line from just below the number label to the top centre of each of the first num
	/// squares. The lines are removed 0.7 seconds later by DestroyLines.
	/// </summary>
	private void drawBundleLines(List<GameObject> array, GameObject go, int num) {
		for (int i = 0; i < ListLines.Count; i++) {
			Vectrosity.VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();
		for (int i = 0; i < num; i++) {
			linePoints [0] = new Vector2 (go.transform.position.x, go.transform.position.y - 0.4f);
			linePoints [1] = new Vector2 (array [i].transform.position.x, array [i].transform.position.y + array [i].transform.Find ("GameObject").GetComponent<SpriteRenderer> ().bounds.size.y / 2);
			line = new Vectrosity.VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor (new Vector4 (0.4745098f, 0.6470588f, 0.6235294f, 1));
			line.Draw ();
			ListLines.Add (line);
		}

		if (GameObject.Find ("VectorCanvas") && !draw) {
			draw = true;
			var vectorCanvas = GameObject.Find ("VectorCanvas");
			// Switches Vectrosity's canvas to world space with sorting order 2 so that the lines
			// sit in the scene with the sprites.
			vectorCanvas.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			vectorCanvas.GetComponent<Canvas>().sortingOrder = 2;
		}
		StartCoroutine (DestroyLines ());
	}

	private IEnumerator DestroyLines() {
		m_duringAnimation = true;
		yield return new WaitForSeconds (0.7f);
		draw = false;
		Vectrosity.VectorLine.Destroy(ListLines);
	}

	/// <summary>
	/// Order matters: the barrel squash and recoil, then the bomb's flight, then the squares, then
	/// the verdict. Each wait matches the preceding tween's duration.
	/// </summary>
	private IEnumerator StartAnimation() {
		m_duringAnimation = true;
		bombGo.transform.position = cannonGo.transform.Find ("Up/FullLine/0").position;
		bombGo.SetActive (false);
		cannonGo.transform.Find ("Up/FullLine").gameObject.SetActive (false);
		bombGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1,1,1,1);
		iTween.ScaleTo (cannonGo.transform.Find ("Up").gameObject, iTween.Hash ("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
		yield return new WaitForSeconds (0.3f);
		iTween.ScaleTo (cannonGo.transform.Find ("Up").gameObject, iTween.Hash ("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
		yield return new WaitForSeconds (0.2f);
		bombGo.SetActive (true);
		iTween.MoveTo (bombGo, iTween.Hash ("position", p_bomb, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (numGo, iTween.Hash ("x", 0, "y", 2, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds (0.5f);

		//drawSquare
		List<GameObject> squareList = new List<GameObject>();
		// Every level spans 15 world units from -7.5: 10 units × 1.5 at level 0 and 20 units ×
		// 0.75 otherwise. So value n sits at x = -7.5 + n·distance; for example, n = 4 at level 0
		// gives x = -1.5.
		float distance = 0;
		int num = (int)numArr[m_currentTest];
		if (m_currentLevel == 0) {
			distance = 1.5f;
		} else {
			distance = 0.75f;
		}
		for (int i = 0; i < num; i++) {
			GameObject go = Instantiate(Section4_Prefab.transform.Find ("Square").gameObject);
			// Scales the square so that its width equals exactly one unit of the number line.
			go.transform.localScale = new Vector3 (distance / go.transform.Find ("GameObject").GetComponent<Renderer> ().bounds.size.x, 1, 1);
			go.transform.position = new Vector3 (-7.5f + (i + 0.5f) * distance, numberLineGo.transform.position.y + go.transform.Find ("GameObject").GetComponent<Renderer> ().bounds.size.y / 2, 0);
			squareList.Add(go);
		}

		//drawBundleLine
		drawBundleLines (squareList, numGo, num);

		numBorderGo = Instantiate (Section4_Prefab.transform.Find ("NumBorder").gameObject);
		// Marks the target's true position; z = 1 places it behind objects at z = 0.
		numBorderGo.transform.position = new Vector3(-7.5f + distance * num, numberLineGo.transform.position.y, 1f);
		numBorderGo.transform.parent = parentGo.transform;
		numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = num.ToString ();
		// Each extra hit lengthens the line (scale y = clickNum + 2) and lowers it, so markers
		// from later rounds hang below earlier ones instead of overlapping them.
		numBorderGo.transform.Find ("Line").position = new Vector3 (numBorderGo.transform.Find ("Line").position.x, numBorderGo.transform.Find ("Line").position.y - numBorderGo.transform.Find ("Line").GetComponent<SpriteRenderer> ().bounds.size.y / 2 * (clickNum + 1), 0);
		numBorderGo.transform.Find ("Line").localScale = new Vector3 (1, (clickNum + 2), 0);
		numBorderGo.transform.Find ("Box").position = new Vector3 (numBorderGo.transform.Find ("Box").position.x, numBorderGo.transform.Find ("Line").position.y - numBorderGo.transform.Find ("Box").GetComponent<Renderer> ().bounds.size.y / 2 - numBorderGo.transform.Find ("Line").GetComponent<Renderer> ().bounds.size.y / 2, 0);
		numBorderGo.transform.Find ("Num").position = numBorderGo.transform.Find ("Box").position;
		borderList.Add (numBorderGo);

		yield return new WaitForSeconds (0.8f);
		foreach (GameObject go in squareList) {
			Destroy(go);
		}
		numGo.SetActive(false);

		// Counts as a hit when the true position falls within the bomb's horizontal extent, with
		// the right edge trimmed by 0.09 times the bomb's scale.
		if (-7.5f + num * distance <= bombGo.transform.position.x + bombGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2 - 0.09f * bombGo.transform.localScale.x
			&& -7.5f + num * distance >= bombGo.transform.position.x - bombGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2) {
			m_currentTestIsCorrect = true;
		} else {
			m_currentTestIsCorrect = false;
		}

		if (m_currentTestIsCorrect) {
			clickNum++;
			// Saved because BuildSectionUI resets clickNum to 0.
			int cNum = clickNum;
			bombGo.transform.Find ("Explode").gameObject.SetActive (true);
			yield return new WaitForSeconds (0.5f);
			bombGo.transform.Find ("Explode").gameObject.SetActive (false);
			bombGo.transform.GetComponent<SpriteRenderer> ().sprite = bombGo.transform.Find ("Explode").GetComponent<SpriteRenderer> ().sprite;
			bombGo.transform.localScale = Vector3.one;
			iTween.ScaleTo (bombGo, iTween.Hash ("x", 2f, "y", 2f, "easeType", "Linear", "time", 0.5f));
			iTween.ColorTo (bombGo, iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			bombGo.SetActive(false);
			// At levels 3 and up a test needs three hits, because rounds continue while clickNum
			// is 1 or 2. For target 7: Left gives 7, 8, 9; Right gives 7, 6, 5; Middle gives 7, 8,
			// 6.
			if (m_currentLevel >= 3 && clickNum <= 2) {
				// Markers are unparented so that destroying parentGo keeps them; they are
				// reattached to the new parent after the rebuild.
				foreach (GameObject go in borderList) {
					go.transform.parent = null;
				}

				if (typeArr [m_currentTest] == "Left") {
					numArr [m_currentTest] += 1;
				} else if (typeArr [m_currentTest] == "Right") {
					numArr [m_currentTest] -= 1;
				} else if (clickNum == 1) {
					numArr [m_currentTest] += 1;
				} else {
					numArr [m_currentTest] -= 2;
				}

				Destroy (parentGo);
				BuildSectionUI ();
				foreach (GameObject go in borderList) {
					go.transform.parent = parentGo.transform;
				}
				clickNum = cNum;
			} else {
				yield return new WaitForSeconds (1f);
				Finish ();
			}
		} else {
			// A miss drops the bomb onto the spawned ground; m_duringAnimation stays true until
			// the next rebuild.
			groundGo = Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
			groundGo.transform.parent = parentGo.transform;
			iTween.MoveTo (bombGo, iTween.Hash ("y", groundGo.transform.position.y + bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			yield return new WaitForSeconds(1f);
			Finish ();
		} 
	}

	/// <summary>
	/// On success it advances m_currentTest and reports the fraction of tests done; for example,
	/// after the 3rd of 7 the progress is about 0.43.
	/// </summary>
	private void Finish() { 
		if (m_currentTestIsCorrect) {
			p_player.transform.position = p_beaconRight.transform.position;
			m_currentTest++;
			float progress = m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		} else {
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Waits one second, then reports the test as finished to the base class.
	/// </summary>
	private IEnumerator WaitOnFailure() { 
		yield return new WaitForSeconds(1f);
		OnTestFinished ();
	}

	
	/// <summary>
	/// Passes straight to the base class implementation.
	/// </summary>
	private void UpdatePlayerOnFailure() {		
		base.UpdatePlayerOnFailure ();
		
	}

	/// <summary>
	/// Restores this test's target from the initial copy, because rounds at levels 3 and up change
	/// numArr in place. Clearing borderList drops markers already destroyed with parentGo.
	/// </summary>
	protected override void NewTest () {
		Destroy(parentGo);
		borderList = new List<GameObject>();
		numArr [m_currentTest] = m_initialNumArr [m_currentTest];
		BuildSectionUI();
	}

	/// <summary>
	/// Ignored during animation; otherwise it clears hover and the confirm button, then rebuilds
	/// the same test.
	/// </summary>
	private void RedoCurrentTest() { 
		if (m_duringAnimation) { return; };

		if (m_confirmedResult) { 
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);

		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void InitBarrier() {
	}
}
