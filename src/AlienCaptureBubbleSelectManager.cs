/*
 * Runs a counting exercise of seven tests. Each test draws a target number for the current level,
 * scatters that many balls (loose, or packed in tubes of ten) over the lower screen, and lets the
 * player type the count on an on-screen keypad. In level 1 the player can first bundle loose balls
 * ten at a time with a tens button, and those tubes are kept in tens_RightList for the check. Once
 * enough digits are typed, StartAnimation builds answer tubes for the typed number, pours the real
 * pieces into them, flags surplus or missing balls, and Finish reports the result to the
 * SectionManager base. Start must run InitGameVariables before BuildSectionUI because the UI reads
 * numArr and typeArr at m_currentTest. Every object of a test hangs under parentGo so NewTest can
 * destroy and rebuild it, and m_duringAnimation, shared by the coroutines and the input handlers,
 * drops input while an animation runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // needed to use list


/// <summary>
/// Section controller; p_player, p_assetBundle, the beacons, the status bar, the redo and confirm
/// buttons and the Update/Build helpers it uses are inherited from SectionManager, not declared
/// here.
/// </summary>
public class AlienCaptureBubbleSelectManager : SectionManager {
	/// <summary>
	/// Root of every object built for one test, so NewTest can clear the board with a single
	/// Destroy before BuildSectionUI builds the next one.
	/// </summary>
	private GameObject parentGo;

	// +-
	private GameObject buttonGo;

	// ball
	private GameObject allBallGo;

	// ten
	private GameObject tubeGo;
	private GameObject numBorderGo;
	/// <summary>
	/// Level-1 panel holding the tens button. It is instantiated on every level and only hidden on
	/// the others, so the parent comparisons in the mouse handlers have an object to compare
	/// against.
	/// </summary>
	private GameObject whiteBgGo;

	// keyboard
	private GameObject keyboardGo;
	/// <summary>
	/// Answer display with digit slots named "1" and "2", each holding Num, White and Gray
	/// children; clickNum picks the slot the keypad writes to.
	/// </summary>
	private GameObject numberGo;
	/// <summary>
	/// Digits typed so far, 0 to 2; it doubles as the name of the last filled slot.
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Tubes filled by OneChangeToTen, in order: the tube at index i holds the balls named i*10+1
	/// to (i+1)*10.
	/// </summary>
	private List<GameObject> tens_RightList;
	/// <summary>
	/// Written by StartAnimation on a wrong answer; when false, Finish moves the player to a beacon
	/// instead of leaving it where StartAnimation placed it.
	/// </summary>
	private bool isMove;


	/// <summary>
	/// Target per test, filled by InitGameVariables. typeArr says how it is laid out: "One" as
	/// loose balls only, "Ten" as tubes of ten plus n%10 loose balls.
	/// </summary>
	private int[] numArr;
	private string[] typeArr;
	/// <summary>
	/// Number of tests; Finish reports progress as m_currentTest / m_maxTest, so after the third
	/// success it is 3/7.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentTest;


	/// <summary>
	/// Result of the last check, written by StartAnimation and read by Finish.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// True while a coroutine animates; MouseActions and RedoCurrentTest ignore input while it is
	/// set.
	/// </summary>
	bool m_duringAnimation;

	/// <summary>
	/// Copied from GameController when the section starts; levels 0 and 1 have their own rules, and
	/// every other value shares a third set.
	/// </summary>
	int m_currentLevel;

	// hover
	GameObject m_obj;


	// prefab
	private GameObject Section_Prefab;


	// =============================================================
	// 		iPad
	// =============================================================

	GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tablet flow: the object picked by an "enter" or "down" event, acted on only when the confirm
	/// button is pressed.
	/// </summary>
	GameObject m_confirmedResult;


	// linedraw
	Vectrosity.VectorLine line;
	/// <summary>
	/// Lines drawn by drawBundleLines, kept so the next draw or DestroyLines can remove them.
	/// </summary>
	List<Vectrosity.VectorLine> ListLines = new List<Vectrosity.VectorLine> ();
	/// <summary>
	/// Two-point buffer reused for each line's start and end.
	/// </summary>
	Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
	/// <summary>
	/// Set once VectorCanvas has been switched to world space; DestroyLines clears it so the next
	/// draw sets up the canvas again.
	/// </summary>
	bool draw;


	// ===============================================================
	// Initialization
	// ===============================================================

	// Use this for initialization
	void Start() {
		BuildCommonUI ();

		LoadAssetBundle ();
		InitAllfont ();
		// Must come before BuildSectionUI, which indexes numArr and typeArr.
		InitGameVariables ();

		// Tests start at index 0; Finish advances it only on success, so a failed test is rebuilt
		// with the same number.
		m_currentTest = 0;

		BuildSectionUI ();
	}

	// Update is called once per frame
	void Update() {}



	protected override void LoadAssetBundle() {
		// Every object in the section is cloned from children of this prefab, so its child names
		// must match the Find paths used below.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Prefab");
	}

	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;

		numArr = new int[m_maxTest];
		typeArr = new string[m_maxTest];
		// Random.Range with ints excludes the upper bound: level 0 gives 1 to 9, level 1 gives 10
		// to 90, and other levels give 10, 20 ... 90.
		for (int i=0; i<m_maxTest; i++) {
			// From level 0 to level 2, the numbers are 1~9, 10 ~ 90, and then mutiples of 10.
			if (m_currentLevel == 0) {
				numArr [i] = Random.Range (1, 10);
				// Level-0 numbers are typed "Ten" but stay below 10, so BuildSectionUI makes zero
				// tubes and n%10 loose balls for them.
				typeArr [i] = "Ten";
			}
			else if (m_currentLevel == 1) {
				numArr [i] = Random.Range (10, 91);
				typeArr [i] = "One";
			}
			else {
				numArr [i] = (Random.Range (1, 10) * 10);
				typeArr [i] = "Ten";
			}

			// Redraws until the number differs from the previous test's, so two tests in a row
			// never share a target; tests further apart still can.
			if (i > 0) {
				while (numArr [i] == numArr [i - 1]) {
					if (m_currentLevel == 0) {
						numArr [i] = Random.Range (1, 10);
						typeArr [i] = "Ten";
					} else if (m_currentLevel == 1) {
						numArr [i] = Random.Range (10, 91);
						typeArr [i] = "One";
					} else {
						numArr [i] = (Random.Range (1, 10) * 10);
						typeArr [i] = "Ten";
					}
				}
			}
		}
	}

	void InitAllfont() {
		Font mFont = ResourceManager.Instance.defaultChineseFont;
	}

	void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {}





	// ===============================================================
	// UI Building
	// ===============================================================

	protected override void BuildSectionUI() {
		// Puts the player back at the left edge for each new test; sorting order 99 keeps it in
		// front of lower-ordered sprites such as the tube balls (order 8).
		p_player.transform.position = new Vector3 (-9.0f, -3.04f, 0.0f);
		p_player.transform.GetComponent<SpriteRenderer> ().sortingOrder = 99;

		// changed background if is belonged section3 
		if (m_currentLevel == 1) {
			// Level 1 uses the Section3 background; every other level uses Section2.
			GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("Section3_Bg");
		} else {
			GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("Section2_Bg");
		}


		// BuildSectionUI runs again for each new or redone test, so per-test state is reset here
		// and not in Start.
		m_duringAnimation = false;
		clickNum = 0;
		m_obj = null;
		tens_RightList = new List<GameObject> ();
		isMove = true;

		parentGo = new GameObject ("Parent");


		// bar
		GameObject barBg = GameObject.Instantiate (Section_Prefab.transform.Find ("BarBg").gameObject);
		if (m_currentLevel == 1) {
			barBg.transform.GetComponent <SpriteRenderer>().sprite = Section_Prefab.transform.Find ("Sprite_BarBg").GetComponent <SpriteRenderer>().sprite;
		}
		barBg.transform.position = new Vector3 (0.0f, 5.625f, 0.0f);
		barBg.name = "BarBg";
		barBg.transform.parent = parentGo.transform;

		// Level2 changed: openning together
		whiteBgGo = GameObject.Instantiate (Section_Prefab.transform.Find ("WhiteBg").gameObject);
		whiteBgGo.SetActive (false);
		if (m_currentLevel == 1) {
			whiteBgGo.SetActive (true);
			whiteBgGo.transform.position = new Vector3 (4.9f, 2.25f, 0.0f);
			whiteBgGo.transform.parent = parentGo.transform;

			// The tens button is a shrunk Tube clone. Its balls' colliders are turned off and one
			// collider is added to the tube, so a click hits the tube itself, and its parent
			// (whiteBgGo) routes it to OneChangeToTen.
			GameObject tubeGo1 = GameObject.Instantiate (Section_Prefab.transform.Find ("Tube").gameObject);
			tubeGo1.name = "Tens_Button";
			for (int i=1; i<=10; i++) {
				tubeGo1.transform.Find ("Ball/" + (i).ToString ()).GetComponent <BoxCollider2D>().enabled = false;
			}
			tubeGo1.AddComponent <BoxCollider2D>();
			tubeGo1.AddComponent <OnMouseAction>();
			tubeGo1.transform.localScale = new Vector3 (0.45f, 0.45f, 0.0f);
			tubeGo1.transform.position = new Vector3 (7.6f, 1.0f, 0.0f);
			tubeGo1.transform.Find ("Body/Left").localScale = new Vector3 (1.5f, 1.0f, 1.0f);
			tubeGo1.transform.Find ("Body/Right").localScale = new Vector3 (1.5f, 1.0f, 1.0f);
			tubeGo1.transform.Find ("TextPic").gameObject.SetActive (true);
			tubeGo1.transform.parent = whiteBgGo.transform;
		}


		// number
		numberGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Number").gameObject);
		// Level 1 shifts the display left to leave room for the panel on the right.
		if (m_currentLevel == 1) {
			numberGo.transform.position = new Vector3 (-2.0f, 2.3f, 0.0f);
		} else {
			numberGo.transform.position = new Vector3 (0.0f, 2.3f, 0.0f);
		}
		numberGo.transform.parent = parentGo.transform;

		// Keyboard
		keyboardGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Keyboard").gameObject);
		// The keypad sits just under the slot being typed into; MouseDown moves it as the slot
		// changes.
		keyboardGo.transform.position = new Vector3 (numberGo.transform.Find ("1").position.x - 0.1f, 1.1f, 0.0f);
		keyboardGo.transform.parent = parentGo.transform;
		// level1 changed 0 and 10
		if (m_currentLevel == 0) {
			numberGo.transform.Find ("2").gameObject.SetActive (false);
			numberGo.transform.Find ("Chinese").gameObject.SetActive (false);
			numberGo.GetComponent <SpriteRenderer>().enabled = false;
			keyboardGo.transform.Find ("0").GetComponent <BoxCollider2D>().enabled = false;
			keyboardGo.transform.Find ("0").GetComponent <SpriteRenderer>().color = new Vector4 (1.0f, 1.0f, 1.0f, 0.392156862745098f);
			keyboardGo.transform.Find ("0/Num").GetComponent <TextMesh>().color = new Vector4 (0.0f, 0.0f, 0.0f, 0.392156862745098f);
		}
		// The balls.
		allBallGo = new GameObject ("AllBall");
		allBallGo.transform.parent = parentGo.transform;
		List<GameObject> ballList = new List<GameObject> ();

		// Loose balls are named 1 to n; the animations later find them by these names.
		if (typeArr[m_currentTest] == "One") {
			for (int i=0; i<numArr[m_currentTest]; i++) {
				GameObject ballGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Ball").gameObject);
				ballGo.transform.parent = allBallGo.transform;
				ballGo.name = (i + 1).ToString();
				ballList.Add (ballGo);
			}
		} else {
			// Initialize the tubes: there will be n/10.
			for (int i=0; i<numArr[m_currentTest]/10; i++) {
				GameObject tubeGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Tube").gameObject);
				tubeGo.transform.Find ("TextPic").gameObject.SetActive (true);
				// Initialize the balls: there will be 10.
				for (int t=1; t<=10; t++) {
					GameObject ballGo = tubeGo.transform.Find ("Ball/" + (t).ToString ()).gameObject;
					ballGo.transform.GetComponent <BoxCollider2D>().enabled = false;
					ballGo.transform.GetComponent <SpriteRenderer>().sprite = Section_Prefab.transform.Find ("Sprite_Ball").GetComponent <SpriteRenderer>().sprite;
					ballGo.transform.GetComponent <SpriteRenderer>().sortingOrder = 8;
				}
				tubeGo.transform.parent = allBallGo.transform;
				tubeGo.name = ((i + 1) * 10).ToString();
				ballList.Add (tubeGo);
			}

			// Initialize the ones ball.
			for (int i=0; i<numArr[m_currentTest]%10; i++) {
				GameObject ballGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Ball").gameObject);
				ballGo.transform.parent = allBallGo.transform;
				ballGo.name = (i + 1).ToString();
				ballList.Add (ballGo);
			}
		}
		// Scatters every piece over x -7 to 7 and y -6 to -0.6 without overlap.
		RandomTarget (ballList, new Vector2 (-7.0f, 7.0f), new Vector2 (-6.0f, -0.6f));
	}


	// ================================================================
	// 		Generate Random Position In List
	// ================================================================

	void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y) {
		// record the x,y coordinates of object
		float[] tmp_arr_x = new float[Ist.Count];
		// Chosen positions, indexed like Ist; a slot is written only after its candidate passes
		// the overlap test, and all are applied together at the end.
		float[] tmp_arr_y = new float[Ist.Count];
		// record whether the position has to be chosen again
		bool tmp_b = false;
		// record whether random x and y are clear of a previous object
		bool tmp_b_x = true;
		bool tmp_b_y = true;
		// record random x and y used in while
		float s_x = 0.0f;
		float s_y = 0.0f;
		// random position's range
		Vector2 tmp_v2_s_x = new Vector2 (0.0f, 0.0f);
		Vector2 tmp_v2_s_y = new Vector2 (0.0f, 0.0f);

		for (int i=0; i<Ist.Count; i++) {
			// Narrows the x range by half the object's width on each side so it stays fully
			// inside; on y only the bottom is raised by half its height.
			tmp_v2_s_x = new Vector2 (Pos_x.x + (Ist [i].GetComponent <Renderer> ().bounds.size.x)/2.0f, Pos_x.y - (Ist [i].GetComponent <Renderer> ().bounds.size.x)/2.0f);

			tmp_v2_s_y = new Vector2 (Pos_y.x + (Ist [i].GetComponent <Renderer> ().bounds.size.y) / 2.0f, Pos_y.y);

			// Tubes (names of 10 or more in a "Ten" test) are held to a thin band near y -3.6;
			// names are numeric here, so int.Parse succeeds.
			if (int.Parse(Ist[i].name) >= 10 && typeArr[m_currentTest] == "Ten") {
				tmp_v2_s_y = new Vector2 (-3.55f, -3.6f);

			}

			// make sure the new position does not overlap a previous one in both x and y, otherwise try again
			tmp_b = true;
			// Rejection sampling: candidates are drawn until one is clear of every earlier
			// position. There is no cap on attempts, so the loop repeats until a free spot comes
			// up.
			while (tmp_b) {
				tmp_b = false;
				tmp_b_x = true;
				tmp_b_y = true;

				// random position
				s_x = Random.Range (tmp_v2_s_x.x, tmp_v2_s_x.y);
				s_y = Random.Range (tmp_v2_s_y.x, tmp_v2_s_y.y);

				// first object, record and exit
				if (i == 0) {
					tmp_arr_x [i] = s_x;
					tmp_arr_y [i] = s_y;
				} else if (i > 0) {
					// compare with every record
					for (int t=0; t<i; t++) {
						// find out bigger size from two object, for compare use
						float tmp_v2_x;
						// The larger of the two widths sets the spacing on x, and the larger of
						// the two heights sets it on y.
						if (Ist [i].GetComponent <Renderer> ().bounds.size.x >= Ist [t].GetComponent <Renderer> ().bounds.size.x) {
							tmp_v2_x = Ist [i].GetComponent <Renderer> ().bounds.size.x;
						} else {
							tmp_v2_x = Ist [t].GetComponent <Renderer> ().bounds.size.x;
						}

						float tmp_v2_y; 
						if (Ist [i].GetComponent <Renderer> ().bounds.size.y >= Ist [t].GetComponent <Renderer> ().bounds.size.y) {
							tmp_v2_y = Ist [i].GetComponent <Renderer> ().bounds.size.y;
						} else {
							tmp_v2_y = Ist [t].GetComponent <Renderer> ().bounds.size.y;
						}

						// check whether x and y overlap the record
						if (!(tmp_arr_x [t] + tmp_v2_x + 0.2f < s_x) && !(tmp_arr_x [t] - tmp_v2_x - 0.2f > s_x)) {
							tmp_b_x = false;
						} 
						if (!(tmp_arr_y [t] + tmp_v2_y + 0.2f < s_y) && !(tmp_arr_y [t] - tmp_v2_y - 0.2f > s_y)) {
							tmp_b_y = false;
						} 

						// if both x and y overlap, start again
						if (tmp_b_x == false && tmp_b_y == false) {
							tmp_b = true;
							break;
						}
						// everytime start compare should reset tmp_b_x is true and tmp_b_y is true
						tmp_b_x = true;
						tmp_b_y = true;
					}
				} 
				// if position is ok, record this position
				if (!tmp_b) {
					tmp_arr_x [i] = s_x;
					tmp_arr_y [i] = s_y;
				}
			}

		}

		// Positions are set only after all are chosen; the bounds read above supply sizes, not
		// positions.
		for (int i=0; i<Ist.Count; i++) {
			Ist [i].transform.position = new Vector3 (tmp_arr_x [i], tmp_arr_y [i], 0.0f);
		}
	}





	// ===============================================================
	// Mouse Actions
	// ===============================================================

	void iOSMouseActions(GameObject sender, string eventString) {
		// Balls, keys and the tens button act on a tap. "down" marks the object as hovered, and
		// "up" fires it only if it is still the hovered one (m_obj), so an "exit" after sliding
		// off cancels the tap.
		if (sender.transform.parent == allBallGo.transform || sender.transform.parent == keyboardGo.transform 
			|| sender.transform.parent == whiteBgGo.transform) {

			if (eventString == "down") {
				MouseEnter (sender);
			}
			if (eventString == "up" && m_obj == sender) {
				MouseDown (sender);
				MouseExit (sender);
			}
			if (eventString == "exit" && m_obj == sender) {
				MouseExit (sender);
			}
		}

		else {
			// Any other object is picked on "enter" or "down" and acted on only when the confirm
			// button is pressed; entering a new object unhighlights the previous pick.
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
			} 
			// Confirm acts on the stored pick, then switches the confirm button off again.
			if (sender == p_iOSConfirmButton && eventString == "down") {
				MouseDown (m_confirmedResult);
				ChangeiOSConfirmButton (false);
			}

		}
	}


	protected override void MouseActions(GameObject sender, string eventString) {
		// Input is dropped entirely while an animation runs, before the base class sees it.
		if (m_duringAnimation) {
			return;
		}

		base.MouseActions (sender, eventString);
		// p_blocked is read after base handling, so the base decides whether the section may react
		// to this event.
		if (p_blocked) {
			return;
		}
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

		// Status-bar children are left to the base class.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// Tablets use the tap/confirm flow. On desktop, enter highlights, down acts, and every
		// other event except "up" unhighlights.
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else if (eventString == "enter") {
			MouseEnter (sender);
		} else if (eventString == "down") {
			MouseDown (sender);
		} else if (eventString != "up") {
			MouseExit (sender);
		}
	}





	private void MouseDown(GameObject sender) {
		if (sender.transform.parent == keyboardGo.transform) {
			if (sender.name != "Back") {
				// clickNum advances first, so the key writes into slot clickNum: the first key
				// fills slot "1".
				clickNum = clickNum + 1;
				numberGo.transform.Find (clickNum.ToString () + "/Num").GetComponent <TextMesh> ().text = sender.name;
				numberGo.transform.Find (clickNum.ToString () + "/White").gameObject.SetActive (false);
				// level1 changed
				if (clickNum < 2) {
					numberGo.transform.Find ((clickNum+1).ToString () + "/Gray").gameObject.SetActive (false);
					numberGo.transform.Find ((clickNum+1).ToString () + "/White").gameObject.SetActive (true);
					keyboardGo.transform.position = new Vector3 (numberGo.transform.Find ((clickNum+1).ToString ()).position.x - 0.1f, keyboardGo.transform.position.y, 0.0f);

					// A leading 0 disables the 0 key for the second digit, so "00" cannot be typed
					// and, together with level 0's disabled 0 key, the answer is never 0.
					if (sender.name == "0") {
						keyboardGo.transform.Find ("0").GetComponent <BoxCollider2D>().enabled = false;
						keyboardGo.transform.Find ("0").GetComponent <SpriteRenderer>().color = new Vector4 (1.0f, 1.0f, 1.0f, 0.392156862745098f);
						keyboardGo.transform.Find ("0/Num").GetComponent <TextMesh>().color = new Vector4 (0.0f, 0.0f, 0.0f, 0.392156862745098f);
					}
				}
			} else {
				// Back with nothing typed does nothing. Example: with "4" typed (clickNum 1), slot
				// "1" is cleared and made white, slot "2" goes gray, the keypad moves back under
				// slot "1", the 0 key comes back, and clickNum drops to 0.
				if (clickNum > 0) {
					numberGo.transform.Find (clickNum.ToString () + "/Num").GetComponent <TextMesh> ().text = null;
					numberGo.transform.Find (clickNum.ToString () + "/White").gameObject.SetActive (true);
					keyboardGo.transform.position = new Vector3 (numberGo.transform.Find (clickNum.ToString ()).position.x - 0.1f, keyboardGo.transform.position.y, 0.0f);

					numberGo.transform.Find ((clickNum+1).ToString () + "/Gray").gameObject.SetActive (true);
					numberGo.transform.Find ((clickNum+1).ToString () + "/White").gameObject.SetActive (false);

					// Enable the "0" again.
					keyboardGo.transform.Find ("0").GetComponent <BoxCollider2D>().enabled = true;
					keyboardGo.transform.Find ("0").GetComponent <SpriteRenderer>().color = new Vector4 (1.0f, 1.0f, 1.0f, 1.0f);
					keyboardGo.transform.Find ("0/Num").GetComponent <TextMesh>().color = new Vector4 (0.0f, 0.0f, 0.0f, 1.0f);

					clickNum = clickNum - 1;
				}
			}
			// The check starts as soon as the answer is complete: one digit in level 0, two in the
			// others.
			if ((clickNum == 2 && m_currentLevel != 0) || (clickNum == 1 && m_currentLevel == 0)) {
				StartCoroutine (StartAnimation (sender));
			}
		} else if (sender.transform.parent == allBallGo.transform) {
			// A clicked ball or tube shows its Enter highlight and loses its collider, so it can
			// be marked only once per test.
			sender.transform.Find ("Enter").gameObject.SetActive (true);
			sender.transform.GetComponent <BoxCollider2D>().enabled = false;
		} else if (sender.transform.parent == whiteBgGo.transform) {
			// A click on the tens button bundles the next ten loose balls.
			StartCoroutine (OneChangeToTen (sender));
		}
	}

	/// <summary>
	/// Clears the hover record for any object, then undoes MouseEnter's highlight on keys and the
	/// tens button.
	/// </summary>
	private void MouseExit(GameObject sender) {
		m_obj = null;
		if (sender.transform.parent == keyboardGo.transform) {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
			sender.GetComponent <SpriteRenderer> ().enabled = true;
			if (sender.name == "Back") {
				sender.transform.Find ("Pic").GetComponent <SpriteRenderer> ().color = Vector4.one;
			}
		} else if (sender.transform.parent == whiteBgGo.transform) {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Records the hovered object for the tablet "up" and "exit" checks; keys swap their sprite for
	/// the Enter child, and the Back icon is tinted.
	/// </summary>
	private void MouseEnter(GameObject sender) {
		m_obj = sender;
		if (sender.transform.parent == keyboardGo.transform) {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
			sender.GetComponent <SpriteRenderer> ().enabled = false;
			if (sender.name == "Back") {
				sender.transform.Find ("Pic").GetComponent <SpriteRenderer> ().color = new Vector4 (0.0f / 255.0f, 105.0f / 255.0f, 184.0f / 255.0f, 1.0f);
			}
		} else if (sender.transform.parent == whiteBgGo.transform) {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Bundles the next ten loose balls into a new tube. With num tubes already filled, the next
	/// group is balls num*10+1 to (num+1)*10. Example: target 34 with 0 tubes moves balls 1 to 10
	/// in and adds the tube to tens_RightList; with 3 tubes, 34 &lt; 40, so balls 31 to 34 go in,
	/// the empty slots blink, and they are sent back.
	/// </summary>
	IEnumerator OneChangeToTen(GameObject sender) {
		m_duringAnimation = true;
		MouseExit (sender);

		int num = tens_RightList.Count;
		int y_num = 0;
		List<Vector3> p_List = null;
		List<GameObject> g_List = null;
		// Too few balls left for a full ten, so where each ball started is recorded in order to
		// return it.
		if (numArr [m_currentTest] < (num + 1) * 10) {
			y_num = numArr [m_currentTest];

			p_List = new List<Vector3> ();
			g_List = new List<GameObject> ();
		} else {
			y_num = (num + 1) * 10;
		}

		// The new tube is a copy of the tens button, parented to parentGo so NewTest removes it.
		GameObject go = GameObject.Instantiate (sender);
		go.transform.parent = parentGo.transform;
		go.GetComponent <BoxCollider2D> ().enabled = false;
		go.transform.position = sender.transform.position;

		for (int i=num*10+1; i<=y_num; i++) {
			GameObject gg = allBallGo.transform.Find (i.ToString ()).gameObject;
			if (p_List != null) {
				p_List.Add (gg.transform.position);
			}
			if (g_List != null) {
				g_List.Add (gg);
			}
			gg.transform.Find ("Enter").gameObject.SetActive (false);
			gg.GetComponent <BoxCollider2D> ().enabled = false;
			gg.transform.GetComponent <SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Sprite_Ball").GetComponent <SpriteRenderer> ().sprite;
			// Maps a ball number to its slot 1 to 10: ball 20 goes to slot 10.
			int t = i % 10;
			if (t == 0) {
				t = 10;
			}
			// First hop: above its slot (+2.1) and shrunk to the tube's 0.45 scale; the second hop
			// below drops it into place.
			iTween.MoveTo (gg, iTween.Hash ("x", sender.transform.position.x, "y", sender.transform.Find ("Ball/" + t.ToString()).position.y + 2.1f, "easeType", "Linear", "time", 0.5f));
			iTween.ScaleTo (gg, iTween.Hash ("x", 0.45f, "y", 0.45f, "easeType", "Linear", "time", 0.5f));
		}

		yield return new WaitForSeconds (0.7f);
		for (int i = num * 10+1; i <= y_num; i++) {
			GameObject gg = allBallGo.transform.Find (i.ToString ()).gameObject;
			// Once the ball is under the 0.45-scaled tube, a local scale of 1 keeps it the same
			// on-screen size.
			gg.transform.parent = go.transform;
			gg.transform.localScale = Vector3.one;
			int t = i % 10;
			if (t == 0) {
				t = 10;
			}
			iTween.MoveTo (gg, iTween.Hash ("y", sender.transform.Find ("Ball/" + t.ToString()).position.y, "easeType", "Linear", "time", 0.5f));
		}

		yield return new WaitForSeconds (0.7f);
		if (numArr [m_currentTest] < (num + 1) * 10) {
			// wrong blink
			for (int q = 0; q < 4; q++) {
				// Even passes show the False markers and odd passes hide them, so they flash twice
				// and end hidden.
				bool isAppear = false;
				if (q % 2 == 0) {
					isAppear = true;
				}
				else {
					isAppear = false;
				}

				// Only the slots left empty, target%10+1 to 10, are marked: target 34 marks slots
				// 5 to 10.
				for (int i = numArr [m_currentTest] % 10 + 1; i <= 10; i++) {
					go.transform.Find ("Ball/" + i.ToString () + "/False").gameObject.SetActive (isAppear);
				}
				yield return new WaitForSeconds (0.2f);
			}


			// The short group is lifted out, reparented to allBallGo, moved back to its saved
			// positions and given its loose-ball sprite again.
			for (int i = 0; i < g_List.Count; i++) {
				iTween.MoveTo (g_List [i], iTween.Hash ("y", g_List [i].transform.position.y + 2.1f, "easeType", "Linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.7f);

			for (int i = 0; i < g_List.Count; i++) {
				g_List [i].transform.parent = allBallGo.transform;
				g_List [i].transform.localScale = new Vector3 (0.45f, 0.45f, 0.0f);
				iTween.MoveTo (g_List [i], iTween.Hash ("position", p_List [i], "easeType", "Linear", "time", 0.5f));
				iTween.ScaleTo (g_List [i], iTween.Hash ("x", 1.0f, "y", 1, "easeType", "Linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);

			for (int i = 0; i < g_List.Count; i++) {
				g_List [i].GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find ("Ball").GetComponent <SpriteRenderer> ().sprite;
			}
		} else {
			// Filled tubes are laid out five per row, 0.8 apart, with rows 2.2 apart: the first at
			// (3.3, 1.1), the seventh (num 6) at (4.1, 3.3).
			float g_x = 3.3f + (num%5)*0.8f;
			float g_y = 1.1f + (num/5)*2.2f;
			iTween.MoveTo (go, iTween.Hash ("x", g_x, "y", g_y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);


			// Added only when full, so tens_RightList.Count*10 is the number of balls bundled.
			tens_RightList.Add (go);
		}

		m_duringAnimation = false;
	}

	/// <summary>
	/// Replaces any drawn lines with one line from go to each of the first length objects in array:
	/// from above go to below each object when isBig, otherwise from go's left to each object's
	/// right edge.
	/// </summary>
	void drawBundleLines(List<GameObject> array, GameObject go, int length, bool isBig) {
		// remove previous lines
		for (int i = 0; i < ListLines.Count; i++) {
			Vectrosity.VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();

		for (int i = 0; i < length; i++) {
			if (isBig == true) {
				linePoints [0] = new Vector2 (go.transform.position.x, go.transform.position.y + 0.3f);
				linePoints [1] = new Vector2 (array [i].transform.position.x, array [i].transform.position.y - 2.3f);
			} else {
				linePoints [0] = new Vector2 (go.transform.position.x - 0.3f, go.transform.position.y);
				linePoints [1] = new Vector2 (array [i].transform.position.x + array[i].transform.GetComponent <SpriteRenderer>().bounds.size.x/2.0f, array [i].transform.position.y);
			}

			line = new Vectrosity.VectorLine ("Line", linePoints, (Material)null, 0.05f);
			line.SetColor (new Vector4 (255.0f / 255.0f, 197.0f / 255.0f, 45.0f / 255.0f, 1.0f));
			line.Draw ();
			ListLines.Add (line);
		}

		// The VectorCanvas is switched to world space only once, guarded by draw.
		if (GameObject.Find ("VectorCanvas") && !draw) {
			draw = true;
			GameObject VectorCanvas = GameObject.Find ("VectorCanvas");
			VectorCanvas.GetComponent <Canvas> ().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent <Canvas> ().sortingOrder = 2;
		}		
	}

	void DestroyLines() {
		// Clearing draw makes the next drawBundleLines set up the canvas again.
		draw = false;
		Vectrosity.VectorLine.Destroy (ListLines);
	}


	/// <summary>
	/// Checks the typed answer by building answer tubes for it and pouring the real pieces in, then
	/// calls Finish.
	/// </summary>
	IEnumerator  StartAnimation(GameObject sender) {
		// Stays set through Finish; only BuildSectionUI clears it, so input stays locked until the
		// next test is built.
		m_duringAnimation = true;
		// Digits are joined as text, so "4" and "7" give 47; level 0 reads slot "1" alone.
		int s_num = int.Parse (numberGo.transform.Find ("1/Num").GetComponent <TextMesh> ().text + numberGo.transform.Find ("2/Num").GetComponent <TextMesh> ().text);
		// level1.5 changed, width one only has one bit
		if (m_currentLevel == 0) {
			s_num = int.Parse (numberGo.transform.Find ("1/Num").GetComponent <TextMesh> ().text);
		}
		int right_num = numArr [m_currentTest];

		int oneBallNum;
		// Loose-ball count: all of them in a "One" test, only the ones digit in a "Ten" test.
		if (typeArr [m_currentTest] == "One") {
			oneBallNum = right_num;
		} else {
			oneBallNum = right_num % 10;
		}

		// Loose balls not yet bundled lose their highlight and collider so they cannot be marked
		// during the check.
		for (int i = tens_RightList.Count * 10 + 1; i <= oneBallNum; i++) {
			allBallGo.transform.Find (i.ToString () + "/Enter").gameObject.SetActive (false);
			allBallGo.transform.Find (i.ToString ()).GetComponent <BoxCollider2D> ().enabled = false;
		}

		keyboardGo.SetActive (false);
		numberGo.transform.Find ("Chinese").gameObject.SetActive (false);
		numberGo.GetComponent <SpriteRenderer> ().enabled = false;

		// The balls...
		tubeGo = new GameObject ("AllTube");
		tubeGo.transform.parent = parentGo.transform;

		// Answer tubes needed for s_num, rounded up: 47 gives 5, 40 gives 4.
		int h_num = (s_num - 1) / 10 + 1;
		float half = 1.0f * h_num / 2.0f;
		float distance = (half * 2.0f) / (h_num + 1);

		// Outside level 1 the tubes are spaced 1.5 wide and centered: for 47, half is 3.75 and
		// distance 1.25, so the tubes sit at x -2.5 to 2.5.
		if (m_currentLevel != 1) {
			h_num = (s_num - 1) / 10 + 1;
			half = 1.5f * h_num / 2.0f;
			distance = (half * 2.0f) / (h_num + 1);
		}

		for (int i = 1; i <= h_num; i++) {
			GameObject gg = GameObject.Instantiate (Section_Prefab.transform.Find ("Tube").gameObject);
			// The last tube of a number not ending in 0 is shortened to its ones digit: for 47 the
			// body is scaled to 0.7, the cap moved onto it and slots 8 to 10 hidden.
			if (s_num % 10 != 0 && i == h_num) {
				gg.transform.Find ("Body").localScale = new Vector3 (1.0f, (s_num % 10) * 0.1f, 0.0f);
				gg.transform.Find ("Up").position = new Vector3 (gg.transform.Find ("Up").position.x, 
					gg.transform.Find ("Body/Left").position.y + gg.transform.Find ("Body/Left").GetComponent <SpriteRenderer> ().bounds.size.y/2.0f, 0.0f);
				for (int k = s_num % 10 + 1; k <= 10; k++) {
					gg.transform.Find ("Ball/" + k.ToString ()).gameObject.SetActive (false);
				}
			}

			// Answer slots show their Enter child and take no clicks.
			foreach (Transform child in gg.transform.Find ("Ball")) {
				child.GetComponent <BoxCollider2D> ().enabled = false;
				child.Find ("Enter").gameObject.SetActive (true);
			}
			gg.name = i.ToString ();
			// Level 1 shifts the row left by the tens count; s_num/10 is integer division, so 47
			// gives 4 and a 2.0 shift.
			gg.transform.position = new Vector3 (-2.5f - s_num / 10 * 0.5f + distance * i, 2.2f, 0.0f);
			if (m_currentLevel != 1) {
				gg.transform.position = new Vector3 (-half + distance * i, 2.2f, 0.0f);
			}
			gg.transform.parent = tubeGo.transform;
			// Tubes start hidden and are revealed as the digits fly to them.
			gg.SetActive (false);
		}

		// Two digits: the tens value, shown as "40" for 47, flies to tube 1 and reveals the full
		// tubes; the ones digit flies to the short tube, or fades into the last full tube when it
		// is 0.
		if (s_num >= 10) {
			iTween.MoveTo (numberGo, iTween.Hash ("y", 4.85f, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.7f);

			GameObject tens = GameObject.Instantiate (numberGo.transform.Find ("1/Num").gameObject);
			tens.transform.position = numberGo.transform.Find ("1/Num").position;
			tens.transform.GetComponent <TextMesh>().text = "  " + (s_num/10*10).ToString();
			tens.transform.GetComponent <TextMesh> ().color = new Vector4 (54.0f / 255.0f, 180.0f / 255.0f, 187.0f / 255.0f, 255.0f / 255.0f);
			numberGo.transform.Find ("1/Num").GetComponent <TextMesh> ().color = Color.gray;
			iTween.MoveTo (tens, iTween.Hash ("x", tubeGo.transform.Find ("1").transform.position.x, "y", tubeGo.transform.Find ("1").transform.position.y, "easeType", "Linear", "time", 0.8f));
			yield return new WaitForSeconds (0.8f);
			Destroy (tens);
			for (int i=1; i<=s_num/10; i++) {
				tubeGo.transform.Find (i.ToString ()).gameObject.SetActive (true);
			}

			GameObject ones = GameObject.Instantiate (numberGo.transform.Find ("2/Num").gameObject);
			ones.transform.position = numberGo.transform.Find ("2/Num").position;
			ones.transform.GetComponent <TextMesh>().text = (s_num%10).ToString ();
			ones.transform.GetComponent <TextMesh> ().color = new Vector4 (54.0f / 255.0f, 180.0f / 255.0f, 187.0f / 255.0f, 255.0f / 255.0f);
			numberGo.transform.Find ("2/Num").GetComponent <TextMesh> ().color = Color.gray;
			if (s_num % 10 != 0) {
				iTween.MoveTo (ones, iTween.Hash ("x", tubeGo.transform.Find ((s_num / 10 + 1).ToString ()).transform.position.x, "y", tubeGo.transform.Find ((s_num / 10 + 1).ToString ()).transform.position.y, "easeType", "Linear", "time", 0.8f));
			} else {
				iTween.ColorTo (ones, iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));
				iTween.MoveTo (ones, iTween.Hash ("x", tubeGo.transform.Find ((s_num / 10).ToString ()).transform.position.x, "y", tubeGo.transform.Find ((s_num / 10).ToString ()).transform.position.y, "easeType", "Linear", "time", 0.8f));
			}
			yield return new WaitForSeconds (0.8f);
			Destroy (ones);
			if (s_num % 10 != 0) {
				tubeGo.transform.Find ((s_num / 10 + 1).ToString ()).gameObject.SetActive (true);
			}
		} else {
			// One digit: the display itself flies to tube 1 and the tube appears.
			iTween.MoveTo (numberGo, iTween.Hash ("x", tubeGo.transform.Find ("1").transform.position.x, "y", tubeGo.transform.Find ("1").transform.position.y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);

			numberGo.SetActive (false);
			tubeGo.transform.Find ("1").gameObject.SetActive (true);
		}

		numberGo.SetActive (false);

		// one ball filled in, the number must be 10~90
		if (typeArr [m_currentTest] == "One") {
			int n_m;
			// n_m is how many bundled tubes serve as answer tubes: the lesser of the bundled count
			// and the tubes the answer needs. Example: 3 bundled with answer 15 gives 2.
			if (tens_RightList.Count > (s_num - 1) / 10 + 1) {
				n_m = (s_num - 1) / 10 + 1;
			} else {
				n_m = tens_RightList.Count;
			}
			for (int i = 0; i < n_m; i++) {
				iTween.ScaleTo (tens_RightList [i], iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
				iTween.MoveTo (tens_RightList [i], iTween.Hash ("position", tubeGo.transform.Find ((i + 1).ToString ()).position, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.6f);
			}

			int move_num;
			// When the answer is short, one ball past it is poured too, so it has no slot and is
			// shown falling out. Example: answer 32, target 40 pours up to ball 33.
			if (s_num >= right_num) {
				move_num = right_num;
			} else {
				move_num = s_num + 1;
			}

			int m_num = 0;
			// Bundled balls are already in place, so pouring starts after them.
			for (int i = tens_RightList.Count * 10 + 1; i <= move_num; i++) {
				GameObject gg = allBallGo.transform.Find (i.ToString ()).gameObject;
				gg.GetComponent <SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Sprite_Ball").GetComponent <SpriteRenderer> ().sprite;
				gg.GetComponent <SpriteRenderer> ().sortingOrder += 5;
				int t = (i - 1) / 10 + 1;
				int o = i % 10;
				if (o == 0) {
					o = 10;
				}

				m_num += 1;
				float time;
				float speed;

				// After the first ten, each ball is poured faster.
				if (m_num > 10) {
					time = 0.2f;
					speed = 15.0f;
				}
				else {
					time = 0.5f;
					speed = 5.0f;
				}

				// When a short answer is a multiple of ten, the extra ball's tube does not exist
				// (30 builds tubes 1 to 3, ball 31 points at 4), so it lands on top of tube t-1,
				// above slot 10.
				if (s_num % 10 == 0 && s_num < right_num && i == move_num) {
					iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.x, "y", 
						tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.y + 0.3f, "easeType", "Linear", "time", time));				
					yield return new WaitForSeconds (time);
					gg.transform.position = new Vector3 (tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.x, tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.y + 0.455f, 0.0f);
					gg.GetComponent <SpriteRenderer>().sortingOrder -= 5;
					iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find ((t - 1).ToString () + "/Ball/10").position.x, "y", 
						tubeGo.transform.Find ((t - 1).ToString () + "/Ball/10").position.y + 0.455f, "easeType", "Linear", "speed", speed));
				} else {
					iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find (t.ToString () + "/Up").position.x, "y", 
						tubeGo.transform.Find (t.ToString () + "/Up").position.y + 0.3f, "easeType", "Linear", "time", time));
					yield return new WaitForSeconds (time);
					gg.transform.position = new Vector3 (tubeGo.transform.Find (t.ToString () + "/Up").position.x, tubeGo.transform.Find (t.ToString () + "/Up").position.y + 0.3f, 0.0f);
					gg.GetComponent <SpriteRenderer>().sortingOrder -= 5;
					iTween.MoveTo (gg, iTween.Hash ("position", tubeGo.transform.Find (t.ToString () + "/Ball/" + o.ToString ()).position, "easeType", "Linear", "speed", speed));
				}
			}

			yield return new WaitForSeconds (1.0f);

			// Too many: the slots past the real count, move_num+1 to s_num, flash their False
			// markers.
			if (s_num > right_num) {
				// fill in too much
				isMove = false;
				m_currentTestIsCorrect = false;

				for (int q = 0; q < 4; q++) {
					bool appearFalse = false;
					if (q % 2 == 0) {
						appearFalse = true;
					}
					else {
						appearFalse = false;
					}

					for (int i = move_num + 1; i <= s_num; i++) {
						int t = (i - 1) / 10 + 1;
						int o = i % 10;
						if (o == 0) {
							o = 10;
						}
						tubeGo.transform.Find (t.ToString () + "/Ball/" + o.ToString () + "/False").gameObject.SetActive (appearFalse);
					}
					yield return new WaitForSeconds (0.2f);
				}
			} 
			else if (s_num < right_num) {
				// Answer not below what was bundled: the extra ball blinks red, tips over and
				// drops to y -3, and the player and middle beacon are lined up with the left-most
				// ball still to count.
				if (s_num / 10 >= tens_RightList.Count) {
					// not filled in ten ball yet
					isMove = true;
					m_currentTestIsCorrect = false;

					GameObject change_ball = allBallGo.transform.Find (move_num.ToString ()).gameObject;
					for (int q = 0; q < 4; q++) {
						if (q % 2 == 0) {
							change_ball.GetComponent <SpriteRenderer>().color = Color.red;
						}
						else {
							change_ball.GetComponent <SpriteRenderer>().color = Color.white;
						}
						yield return new WaitForSeconds (0.2f);
					}
					iTween.RotateTo (change_ball, iTween.Hash ("z", 90, "easeType", "Linear", "time", 0.5f));
					iTween.MoveTo (change_ball, iTween.Hash ("x", change_ball.transform.position.x - 0.37f, "y", change_ball.transform.position.y - 0.1f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					iTween.MoveTo (change_ball, iTween.Hash ("x", change_ball.transform.position.x - 0.5f, "y", -3.0f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);

					change_ball.GetComponent <SpriteRenderer>().sprite = Section_Prefab.transform.Find ("Ball").GetComponent <SpriteRenderer>().sprite;
					change_ball.transform.eulerAngles = Vector3.zero;
					Vector3 mostLeft_p = change_ball.transform.position;
					for (int i = s_num + 1; i <= right_num; i++) {
						if (mostLeft_p.x > allBallGo.transform.Find (i.ToString ()).position.x) {
							mostLeft_p = allBallGo.transform.Find (i.ToString ()).position;
						}
					}
					p_player.transform.position = new Vector3 (-9.0f, mostLeft_p.y - Section_Prefab.transform.Find ("Sprite_Ball").GetComponent <SpriteRenderer>().bounds.size.y/2.0f + p_player.GetComponent <SpriteRenderer>().bounds.size.y/2.0f, 0.0f);
					p_beaconMiddle.transform.position = new Vector3 (mostLeft_p.x, 0.0f, 0.0f);
				}
				else {
					// filled in ten ball
					if (s_num % 10 != 0) {
						for (int q = 0; q < 4; q++) {
							Vector4 g_color;
							if (q % 2 == 0) {
								g_color = Color.red;
							}
							else {
								g_color = Vector4.one;
							}

							for (int i = s_num + 1; i <= (s_num / 10 + 1) * 10; i++) {
								tens_RightList [n_m - 1].transform.Find (i.ToString ()).GetComponent <SpriteRenderer> ().color = g_color;
							}
							yield return new WaitForSeconds (0.2f);
						}
					}

					// Bundled tubes the answer does not use drop back to the floor at random
					// spots, their parts given sorting orders 9 and 10.
					for (int i = n_m; i < tens_RightList.Count; i++) {
						// the one has been full.
						tens_RightList [i].transform.Find ("Body/Left").GetComponent <SpriteRenderer> ().sortingOrder = 10;
						tens_RightList [i].transform.Find ("Body/Right").GetComponent <SpriteRenderer> ().sortingOrder = 10;
						tens_RightList [i].transform.Find ("Down").GetComponent <SpriteRenderer> ().sortingOrder = 9;
						for (int j = i * 10 + 1; j <= (i + 1) * 10; j++) {
							tens_RightList [i].transform.Find (j.ToString ()).GetComponent <SpriteRenderer> ().sortingOrder = 9;
							if (j == i * 10 + 1) {
								tens_RightList [i].transform.Find (j.ToString ()).GetComponent <SpriteRenderer> ().sortingOrder = 10;
							}
						}

						iTween.MoveTo (tens_RightList [i], iTween.Hash ("x", -4.0f + (i - n_m) + 1.0f * Random.Range (0.6f, 1.0f), "y", Random.Range (-3.6f, -2.5f), "easeType", "Linear", "time", 0.5f));
						iTween.ScaleTo (tens_RightList [i], iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
					}


					yield return new WaitForSeconds (0.5f);

					// Finds the left-most piece still to count among the remaining loose balls and
					// the returned tubes; isLarge records whether it is a tube, which sets the
					// player's height.
					bool isLarge = true;
					Vector3 mostLeft_p = Vector3.zero;
					if (tens_RightList.Count > n_m) {
						mostLeft_p = tens_RightList [n_m].transform.position;
					} else if (tens_RightList.Count * 10 < right_num) {
						mostLeft_p = allBallGo.transform.Find ((tens_RightList.Count * 10 + 1).ToString ()).position;
						isLarge = false;
					}
					for (int i = tens_RightList.Count * 10 + 1; i <= right_num; i++) {
						if (mostLeft_p.x > allBallGo.transform.Find (i.ToString ()).position.x) {
							mostLeft_p = allBallGo.transform.Find (i.ToString ()).position;
							isLarge = false;
						}
					}
					for (int i = n_m; i < tens_RightList.Count; i++) {
						if (mostLeft_p.x > tens_RightList [i].transform.position.x) {
							mostLeft_p = tens_RightList [i].transform.position;
							isLarge = true;
						}
					}

					if (isLarge) {
						p_player.transform.position = new Vector3 (-9.0f, mostLeft_p.y - 0.7f, 0.0f);
					} else {
						p_player.transform.position = new Vector3 (-9.0f, mostLeft_p.y - Section_Prefab.transform.Find ("Sprite_Ball").GetComponent <SpriteRenderer> ().bounds.size.y/2.0f + p_player.GetComponent <SpriteRenderer> ().bounds.size.y/2.0f, 0.0f);
					}
					p_beaconMiddle.transform.position = new Vector3 (mostLeft_p.x, 0.0f, 0.0f);
				}
			}
			else {
				// the right level
				m_currentTestIsCorrect = true;
			}
		}
		// The Ten ball filled in. the number == m1*10 + m2
		else if (typeArr [m_currentTest] == "Ten") {
			// Number of floor tubes (named 10, 20 ...) moved into answer tubes. Example: answer
			// 25, target 47 gives 3, so tube "30" lands in the short third tube; answer 43 gives
			// 4; any answer at or over the target moves all target/10.
			int move_num;
			if (s_num >= right_num) {
				if (right_num % 10 == 0) {
					move_num = (right_num - 1) / 10 + 1;
				}
				else {
					move_num = (right_num - 1) / 10;
				}
			} else if (right_num / 10 > s_num / 10) {
				move_num = (s_num - 1) / 10 + 1;
			} else if (right_num / 10 == s_num / 10 && s_num % 10 == 0) {
				move_num = (s_num - 1) / 10 + 1;
			} else {
				move_num = (s_num - 1) / 10;
			}

			for (int i = 1; i <= move_num; i++) {
				GameObject gg_B = allBallGo.transform.Find ((i * 10).ToString ()).gameObject;
				iTween.MoveTo (gg_B, iTween.Hash ("position", tubeGo.transform.Find (i.ToString ()).transform.position, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.3f);
			}

			yield return new WaitForSeconds (0.7f);
			// Same or more tens than the target: loose balls are poured into the target's last
			// tube t. Example: answer 52, target 47 pours 7; answer 43, target 47 pours 4, one
			// past the answer.
			if (right_num / 10 <= s_num / 10) {
				if (right_num <= s_num) {
					move_num = right_num % 10;
				} else {
					move_num = (s_num % 10) + 1;
				}

				for (int i = 1; i <= move_num; i++) {
					GameObject gg = allBallGo.transform.Find (i.ToString ()).gameObject;
					gg.GetComponent <SpriteRenderer>().sprite = Section_Prefab.transform.Find ("Sprite_Ball").GetComponent <SpriteRenderer> ().sprite;
					gg.GetComponent <SpriteRenderer>().sortingOrder += 5;
					int t = (right_num - 1) / 10 + 1;
					int o = i % 10;
					if (0 == o) {
						o = 10;
					}

					// Short answer ending in 0, e.g. 40 against 43: tube 5 does not exist, so ball
					// 1 lands on top of tube 4.
					if (s_num % 10 == 0 && s_num < right_num && i == move_num) {
						iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.x, "y", 
							tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));		
						yield return new WaitForSeconds (0.5f);
						gg.transform.position = new Vector3 (tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.x, tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.y + 0.455f, 0.0f);
						gg.GetComponent <SpriteRenderer>().sortingOrder -= 5;
						iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find ((t - 1).ToString () + "/Ball/" + (10).ToString ()).position.x, "y", 
							tubeGo.transform.Find ((t - 1).ToString () + "/Ball/" + (10).ToString ()).position.y + 0.455f, "easeType", "Linear", "speed", 5.0f));
					} else {
						iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find (t.ToString () + "/Up").position.x, "y", 
							tubeGo.transform.Find (t.ToString () + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
						yield return new WaitForSeconds (0.5f);
						gg.transform.position = new Vector3 (tubeGo.transform.Find (t.ToString () + "/Up").position.x, tubeGo.transform.Find (t.ToString () + "/Up").position.y + 0.3f, 0.0f);
						gg.GetComponent <SpriteRenderer>().sortingOrder -= 5;
						iTween.MoveTo (gg, iTween.Hash ("position", tubeGo.transform.Find (t.ToString () + "/Ball/" + o.ToString ()).position, "easeType", "Linear", "speed", 5.0f));
					}
				}

				yield return new WaitForSeconds (1.0f);
				// right number <= s_num
				if (s_num > right_num) {
					// fill in too much
					isMove = false;
					m_currentTestIsCorrect = false;

					for (int q = 0; q < 4; q++) {
						bool appearFalse = false;
						if (q % 2 == 0) {
							appearFalse = true;
						}
						else {
							appearFalse = false;
						}

						// Flashes the slots past the target, from right_num+1 to s_num.
						for (int i = right_num + 1; i <= s_num; i++) {
							int t = (i - 1) / 10 + 1;
							int o = i % 10;
							if (o == 0) {
								o = 10;
							}
							tubeGo.transform.Find (t.ToString () + "/Ball/" + o.ToString () + "/False").gameObject.SetActive (appearFalse);
						}
						yield return new WaitForSeconds (0.2f);
					}
				} else if (s_num < right_num) {
					// fill in not enough
					isMove = true;
					m_currentTestIsCorrect = false;

					// The loose ball named move_num is the extra one: answer 43, target 47 gives
					// ball "4".
					GameObject change_ball = allBallGo.transform.Find (move_num.ToString ()).gameObject;
					for (int q = 0; q < 4; q++) {
						if (q % 2 == 0) {
							change_ball.GetComponent <SpriteRenderer>().color = Color.red;
						}
						else {
							change_ball.GetComponent <SpriteRenderer>().color = Color.white;
						}
						yield return new WaitForSeconds (0.2f);
					}
					iTween.RotateTo (change_ball, iTween.Hash ("z", 90, "easeType", "Linear", "time", 0.5f));
					iTween.MoveTo (change_ball, iTween.Hash ("x", change_ball.transform.position.x - 0.37f, "y", change_ball.transform.position.y - 0.1f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					iTween.MoveTo (change_ball, iTween.Hash ("x", change_ball.transform.position.x - 0.5f, "y", -3.0f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);

					change_ball.GetComponent <SpriteRenderer>().sprite = Section_Prefab.transform.Find ("Ball").GetComponent <SpriteRenderer>().sprite;
					change_ball.transform.eulerAngles = Vector3.zero;
					Vector3 mostLeft_p = change_ball.transform.position;
					for (int i = (s_num % 10) + 1; i <= right_num % 10; i++) {
						if (mostLeft_p.x > allBallGo.transform.Find (i.ToString ()).position.x) {
							mostLeft_p = allBallGo.transform.Find (i.ToString ()).position;
						}
					}

					p_player.transform.position = new Vector3 (-9.0f, mostLeft_p.y + p_player.GetComponent <SpriteRenderer>().bounds.size.y/2.0f, 0.0f);
					p_beaconMiddle.transform.position = new Vector3 (mostLeft_p.x, 0.0f, 0.0f);
				}
				else {
					m_currentTestIsCorrect = true;
				}
			} else {
				// right number > s_num
				m_currentTestIsCorrect = false;
				// The floor tube move_num*10 now sits in a short answer tube, and its slots past
				// the ones digit blink: answer 25, target 47 blinks slots 6 to 10 of tube "30".
				if (s_num % 10 != 0) {
					for (int q = 0; q < 4; q++) {
						for (int i = (s_num % 10) + 1; i <= 10; i++) {
							if (q % 2 == 0) {
								allBallGo.transform.Find ((move_num * 10).ToString () + "/Ball/" + i.ToString ()).GetComponent <SpriteRenderer> ().color = Color.red;
							}
							else {
								allBallGo.transform.Find ((move_num * 10).ToString () + "/Ball/" + i.ToString ()).GetComponent <SpriteRenderer> ().color = Color.white;
							}
						}
						yield return new WaitForSeconds (0.2f);
					}
				}

				// Target a multiple of ten with the answer in the decade below it, e.g. 40 and 35:
				// isMove is cleared and the player is not placed here.
				if (right_num % 10 == 0 && right_num / 10 - 1 == s_num / 10 && s_num % 10 != 0) {
					// do not move
					isMove = false;
				} else {
					isMove = true;
					// Starts at x 8 so any piece to its left replaces it. Unmoved tubes start at
					// (s_num-1)/10+2: answer 25, target 47 checks tube "40".
					Vector3 mostLeft_p = new Vector3 (8.0f, 0.0f, 0.0f);
					bool isLarge = false;
					for (int i = 1; i <= right_num % 10; i++) {
						if (mostLeft_p.x > allBallGo.transform.Find (i.ToString ()).position.x) {
							mostLeft_p = allBallGo.transform.Find (i.ToString ()).position;
						}
					}
					for (int i = (s_num - 1) / 10 + 2; i <= right_num / 10; i++) {
						if (mostLeft_p.x > allBallGo.transform.Find ((i * 10).ToString ()).position.x) {
							mostLeft_p = allBallGo.transform.Find ((i * 10).ToString ()).position;
							isLarge = true;
						}
					}
					if (isLarge) {
						p_player.transform.position = new Vector3 (-9.0f, mostLeft_p.y - 0.5f, 0.0f);
					} else {
						p_player.transform.position = new Vector3 (-9.0f, mostLeft_p.y - Section_Prefab.transform.Find ("Sprite_Ball").GetComponent <SpriteRenderer> ().bounds.size.y/2.0f + p_player.GetComponent <SpriteRenderer> ().bounds.size.y/2.0f, 0.0f);
					}
					p_beaconMiddle.transform.position = new Vector3 (mostLeft_p.x, 0.0f, 0.0f);
				}
			}
		}

		yield return new WaitForSeconds (0.5f);
		// Any mismatch counts as a failure whichever branch ran above.
		if (s_num != right_num) {
			m_currentTestIsCorrect = false;
		}

		Finish ();
	}

	private void Finish() {
		// Success moves to the next number and reports progress, e.g. 3/7 after the third; failure
		// keeps m_currentTest, so the same number comes back.
		if (m_currentTestIsCorrect) {
			m_currentTest += 1;
			float currentProgress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (currentProgress);
		} else {

			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();

			// When isMove was cleared, the player ends at p_beaconLeft's position.
			if (!isMove) {
				p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}
		}
	}


	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1);

		OnTestFinished();
	}

	/// <summary>
	/// Hides the base method and forwards to it.
	/// </summary>
	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure ();
	}



	/// <summary>
	/// Destroys every object of the current test and rebuilds from numArr at m_currentTest; the new
	/// objects are created right away, while Unity removes the old ones at the end of the frame.
	/// </summary>
	protected override void NewTest()
	{
		Destroy (parentGo);
		BuildSectionUI ();
	}

	/// <summary>
	/// Rebuilds the current test with the same number but new positions, ignored during animations;
	/// any tablet pick is unhighlighted and the confirm button is switched off first.
	/// </summary>
	private void RedoCurrentTest() {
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

	void InitBarrier() {

	}
}
