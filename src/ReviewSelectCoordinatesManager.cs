/*
 * Runs a grid-coordinate exercise with m_maxTest tests. InitGameVariables generates every test in
 * advance: a start cell, one or two diagonal direction pairs, step counts, and the end cell each
 * move reaches. The per-test arrays are all indexed by m_currentTest. BuildSectionUI builds a
 * 10×10 clickable grid once and shows the current test as tip text; each test's dots, lines and
 * labels live under a throwaway parent that NewTest destroys. Input flows through MouseActions
 * into MouseEnter, which moves a preview dot, and MouseDown, which commits an answer and starts a
 * coroutine that animates the correct path, compares cell names, and calls Finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReviewSelectCoordinatesManager : SectionManager {
	/// <summary>
	/// m_parent is recreated by every BuildSectionUI and holds all per-test objects, so destroying
	/// it clears them. m_kuang, the grid, is not parented to it and survives across tests.
	/// </summary>
	private GameObject m_parent,m_moveObj,m_tips,m_kuang;
	/// <summary>
	/// Cell highlighted on a tablet and waiting for the confirm button; null when nothing is
	/// pending.
	/// </summary>
	private GameObject m_iosClickObj;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions drops every event. It is set when an answer is committed or a start
    /// animation runs, and cleared by ContinueClick and NewTest.
    /// </summary>
    private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Per-test data, outer index is the test: m_Num holds the step count per leg, m_tipsNum the
	/// start cell (x, y), m_direction one or two direction pairs (codes 0 to 3), and m_endDot the
	/// first leg's end at [0],[1] and the second leg's end at [2],[3].
	/// </summary>
	private int[][] m_Num,m_tipsNum,m_direction,m_endDot;
	private GameObject m_BK,m_BK_1,m_tipsPrefab,m_tips2Prefab,m_KuangPrefab,m_dotPrefab,m_linePrefab;
	/// <summary>
	/// Answer dots, one per answer the level expects (one at level 0, two above), plus rubber-band
	/// lines leading to them at levels above 1; both are children of m_parent.
	/// </summary>
	private List<GameObject> m_inputDot = new List<GameObject>();
	private List<GameObject> m_inputLine = new List<GameObject>();

	private int m_maxTest = 7; // This variable declares how many tests there are for the section.

	/// <summary>
	/// LoadAssetBundle must run before InitGameVariables, which reads m_BK and m_BK_1. Both must
	/// precede BuildSectionUI, which instantiates the prefabs and reads the arrays at index
	/// m_currentTest.
	/// </summary>
	private void Start () {
        // This function builds the common User Interface seen in each section.
        BuildCommonUI();

		// This function will load the necessary art assets from the Asset Bundle file loaded previously.
        LoadAssetBundle();

        // This function will initialize all of the game variables.
        InitGameVariables();

        // This initializes the currentTest variable to 0.
        m_currentTest = 0;

        // This function builds the specific User Interface for the section.
        BuildSectionUI();
	}
	
	// Update is called once per frame
	private void Update () {
	}

    // This function loads up all of the art assets needed for the section by accessing the Asset Bundle that was
    // sent from the Section Selector
    protected override void LoadAssetBundle()
	{
        // Fonts are set on the prefabs themselves before any Instantiate, so every clone made
        // later inherits them.
        Font CHFont = ResourceManager.Instance.defaultChineseFont;

		m_BK = p_assetBundle.LoadAsset<GameObject> ("Section_BG_0");
		m_BK_1 = p_assetBundle.LoadAsset<GameObject> ("Section_BG_1");
        m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_tips1");
        m_KuangPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_grid");
		// Each prefab needs children named "1" to "9", and the grid also needs them under "D" and
		// "U"; SetFont dereferences whatever Find returns.
		for (int i = 1; i <= 9; i++) {
			SetFont(m_tipsPrefab.transform.Find(i.ToString()),CHFont);
			SetFont(m_KuangPrefab.transform.Find("D").Find(i.ToString()),CHFont);
			SetFont(m_KuangPrefab.transform.Find("U").Find(i.ToString()),CHFont);
		}
		SetFont(m_KuangPrefab.transform.Find("text"),CHFont);
		SetFont(m_KuangPrefab.transform.Find("text1"),CHFont);
		SetFont(m_KuangPrefab.transform.Find("D"),CHFont);
		m_dotPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_dot");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_line");
		m_tips2Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_tips2");
		// The second tips prefab has eleven numbered text children.
		for (int i = 1; i <= 11; i++) {
			SetFont(m_tips2Prefab.transform.Find(i.ToString()),CHFont);
		}
    }

	/// <summary>
	/// Sets both the TextMesh font and the renderer's material, because a TextMesh draws its glyphs
	/// from the font material's texture.
	/// </summary>
	private void SetFont(Transform obj ,Font font){
		obj.GetComponent<TextMesh> ().font = font;
		obj.GetComponent<MeshRenderer> ().material = font.material;
	}

    // This function will initialize all of the game variable including all sprites and prefab resources used
    // as well as loading some prefab resources into the scene.
    protected override void InitGameVariables()
	{
		// Level 0 asks for one diagonal move from a random start; any higher level asks for two
		// moves starting at cell 0,0.
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest][];
		m_tipsNum = new int[m_maxTest][];
		m_direction = new int[m_maxTest][];
		m_endDot = new int[m_maxTest][];
		for (int i = 0; i < m_maxTest; i++) {
			m_tipsNum [i] = new int[2];
			m_endDot [i] = new int[4];
			if (m_currentLevel == 0) {
				m_Num [i] = new int[1];
				m_direction [i] = new int[2];
				// GetDirection names the codes as 0 东, 1 南, 2 西, 3 北. The second code is always a
				// neighbour of the first (first ±1 mod 4), so each pair describes a diagonal.
				m_direction [i] [0] = Random.Range (0, 4);
				// A roll in 0..9 picks either neighbour with equal odds.
				int rand = Random.Range (0, 10);
				switch (m_direction [i] [0]) {
				case 0:
					if (rand < 5) {
						m_direction [i] [1] = 3;
					} else {
						m_direction [i] [1] = 1;
					}
					break;
				case 1:
					if (rand < 5) {
						m_direction [i] [1] = 0;
					} else {
						m_direction [i] [1] = 2;
					}
					break;
				case 2:
					if (rand < 5) {
						m_direction [i] [1] = 1;
					} else {
						m_direction [i] [1] = 3;
					}
					break;
				case 3:
					if (rand < 5) {
						m_direction [i] [1] = 2;
					} else {
						m_direction [i] [1] = 0;
					}
					break;
				}
				int dotX = 0;
				int dotY = 0;
				// Rerolls the start (0..9 per axis) and the step count (1..8) until the end lands
				// in 0..8 on both axes. x grows when either code is 0 and shrinks otherwise; y
				// grows when either code is 3. Example: start (4,5), step 3, pair (0,1) gives end
				// (7,2).
				do{
					m_tipsNum [i] [0] = Random.Range (0, 10);
					m_tipsNum [i] [1] = Random.Range (0, 10);
					m_Num [i] [0] = Random.Range (1, 9);
					if (m_direction [i] [0] == 0 || m_direction [i] [1] == 0) {
						dotX = m_tipsNum [i] [0] + m_Num [i] [0];
					} else {
						dotX = m_tipsNum [i] [0] - m_Num [i] [0];
					}
					if (m_direction[i] [0] == 3 || m_direction[i] [1] == 3) {
						dotY = m_tipsNum[i][1] + m_Num[i][0];
					} else {
						dotY = m_tipsNum[i][1] - m_Num[i][0];
					}
					m_endDot [i] [0] = dotX;
					m_endDot [i] [1] = dotY;
				}while(dotX < 0 || dotX >= 9 || dotY < 0 || dotY >= 9);
			} else {
				// Two legs: Num[0] steps for the first and Num[1] for the second.
				m_Num [i] = new int[2];
				m_direction [i] = new int[4];
				m_direction [i] [0] = Random.Range (0, 4);
				m_direction [i] [2] = Random.Range (0, 4);
				// Whichever branch runs, the first leg heads north-east as (0,3) or (3,0). Only
				// the order differs, which changes the tip text but not the path.
				int oneFour = Random.Range (0, 10);
				if (oneFour < 5) {
					m_direction [i] [0] = 0;
					m_direction [i] [1] = 3;
				} else {
					m_direction [i] [0] = 3;
					m_direction [i] [1] = 0;
				}
				// A fresh 0..9 roll picks which neighbour of m_direction[i][2] completes the
				// second leg's pair, as in level 0.
				oneFour = Random.Range (0, 10);
				switch (m_direction [i] [2]) {
				case 0:
					if (oneFour < 5) {
						m_direction [i] [3] = 3;
					} else {
						m_direction [i] [3] = 1;
					}
					break;
				case 1:
					if (oneFour < 5) {
						m_direction [i] [3] = 0;
					} else {
						m_direction [i] [3] = 2;
					}
					break;
				case 2:
					if (oneFour < 5) {
						m_direction [i] [3] = 1;
					} else {
						m_direction [i] [3] = 3;
					}
					break;
				case 3:
					if (oneFour < 5) {
						m_direction [i] [3] = 2;
					} else {
						m_direction [i] [3] = 0;
					}
					break;
				}
				int dotX = 0;
				int dotY = 0;
				// The outer loop rerolls the legs until the second leg ends on the grid; the start
				// stays at 0,0.
				do{
					m_tipsNum [i] [0] = 0;
					m_tipsNum [i] [1] = 0;
					m_Num [i] [1] = Random.Range (1, 9);
					// From 0,0 heading north-east, the first leg ends at (Num[0], Num[0]), which
					// is within 1..8, so this inner loop exits on its first pass.
					do{
						m_Num [i] [0] = Random.Range (1, 9);
						if (m_direction [i] [0] == 0 || m_direction [i] [1] == 0) {
							dotX = m_tipsNum [i] [0] + m_Num [i] [0];
						} else {
							dotX = m_tipsNum [i] [0] - m_Num [i] [0];
						}
						if (m_direction [i] [0] == 3 || m_direction [i] [1] == 3) {
							dotY = m_tipsNum [i] [1] + m_Num [i] [0];
						} else {
							dotY = m_tipsNum [i] [1] - m_Num [i] [0];
						}
						m_endDot [i] [0] = dotX;
						m_endDot [i] [1] = dotY;
					}while(dotX < 0 || dotX >= 9 || dotY < 0 || dotY >= 9);
					// The second leg continues from the first leg's end. Example: Num[0]=3 ends
					// leg one at (3,3); pair (1,2) with Num[1]=2 then gives (1,1), stored in
					// m_endDot[i][2] and [3].
					if (m_direction [i] [2] == 0 || m_direction [i] [3] == 0) {
						dotX += m_Num [i] [1];
					} else {
						dotX -= m_Num [i] [1];
					}
					if (m_direction [i] [2] == 3 || m_direction [i] [3] == 3) {
						dotY += m_Num [i] [1];
					} else {
						dotY -= m_Num [i] [1];
					}
					m_endDot [i] [2] = dotX;
					m_endDot [i] [3] = dotY;
				}while(dotX < 0 || dotX >= 9 || dotY < 0 || dotY >= 9);
			}
		}
		// Copies this section's background sprite into the scene's existing Background object and
		// adds a second background piece higher up.
		GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		GameObject background1 = Instantiate(m_BK_1);
		background1.transform.position = new Vector3 (0f, 5.6f, 0f);
	}

	// This function will draw all of the elements to the UI on scene start.
    protected override void BuildSectionUI()
	{
		// Fresh container for this test's objects; NewTest destroys the previous one before
		// calling back here.
		m_parent = new GameObject ("Parent");
		// The grid is built only on the first call; later calls take the else branch and reset it.
		if (!m_kuang) {
			m_kuang = Instantiate (m_KuangPrefab);
			m_kuang.transform.position = new Vector3 (-3.59f, -3f);
			// Above level 0 the grid shows the car and a note about the grid's scale.
			if (m_currentLevel > 0) {
				m_kuang.transform.Find ("car").gameObject.SetActive (true);
				m_kuang.transform.Find ("text1").GetComponent<TextMesh> ().text = "注：小正方形的对角线长位1km";
			}
			for (int i = 0; i < 10; i++) {
				for (int j = 0; j < 10; j++) {
					// Cells are named "x,y", with j the column and i the row, which matches the
					// answer strings built from m_endDot. Cell 0,0 comes from the prefab and gets
					// OnMouseAction first, so every other cell cloned from it inherits that
					// component; cells sit 0.72 units apart.
					if (i == 0 && j == 0) {
						m_kuang.transform.Find (j + "," + i).gameObject.AddComponent<OnMouseAction> ();
					} else {
						GameObject temp = Instantiate (m_kuang.transform.Find (0 + "," + 0).gameObject);
						temp.transform.SetParent (m_kuang.transform);
						temp.name = j + "," + i;
						temp.transform.localPosition = new Vector3 (j * 0.72f, i * 0.72f);
					}
				}
			}
		} else {
			// Returns the car to local position (-0.73, 0), since the coroutines move it beside
			// each reached cell. All 100 cells also get their colliders and handlers back, because
			// MouseDown disables the clicked cell's collider.
			if (m_currentLevel > 0) {
				m_kuang.transform.Find ("car").transform.localPosition = new Vector3 (-0.73f, 0);
			}
			for (int i = 0; i < 10; i++) {
				for (int j = 0; j < 10; j++) {
					m_kuang.transform.Find (j + "," + i).gameObject.GetComponent<BoxCollider2D> ().enabled = true;
					m_kuang.transform.Find (j + "," + i).gameObject.GetComponent<OnMouseAction> ().enabled = true;
				}
			}
		}
		if (m_currentLevel == 0) {
			SetSceneLv1 ();
		} else {
			SetSceneLv2 ();
		}
		// Each test starts presumed correct; the check coroutines overwrite this with the
		// comparison result before Finish reads it.
		m_currentTestIsCorrect = true;
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0f);
		p_player.transform.position = new Vector3 (-9f, -4.7f, 0f);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 100;
    }

    // This function will execute an action whenever a mouse events occurs depending on the specific interaction
    // specified for the specified game object.
    protected override void MouseActions(GameObject sender, string eventString)
	{
        // Dropping events during animations keeps the player from committing another answer
        // mid-sequence.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
		if (p_blocked) {
			return;
		}
		// The following code responds to a button down event for the replay button.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

		// This code prevents button events for the status bar from occurring.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// This code checks if the game is running on a tablet, as touch screens have no concept of rollover events.
		if (ResourceManager.Instance.isTablet) {
			// If the user has pressed anywhere but the iOS confirm button, this will act as a check so that the user
			// is able to change their mind on which object they would like to select.
			if (sender != p_iOSConfirmButton) {
				// On tablets, selection takes two steps. Any enter or down on a non-confirm object
				// only moves the highlight; the answer commits when the confirm button is pressed.
				if (eventString == "enter" || eventString == "down") {
					// This resets the previous clicked object to it's unselected state.
					if (m_iosClickObj) {
						MouseExit (m_iosClickObj);
					}

					// The following updates the currently highlighted object and changes the visuals.
					m_iosClickObj = sender;
					MouseEnter (m_iosClickObj);
					ChangeiOSConfirmButton (true);
				}
			}

			// If the confirmation button has been pressed, then check the currently selected object to see if that is 
			// the correct answer.
			if (eventString == "down" && sender == p_iOSConfirmButton && m_iosClickObj != null) {
				// Clears the pending cell so that a second press of confirm does nothing.
				MouseDown (m_iosClickObj);
				m_iosClickObj = null;
				ChangeiOSConfirmButton (false);
			}
		} else {
			if (eventString == "enter") {
				MouseEnter (sender);
			}

			if (eventString == "exit") {
				MouseExit (sender);
			}

			// A desktop click first runs MouseEnter, so the answer dot exists and sits on the
			// clicked cell before MouseDown reads it.
			if (eventString == "down") {
				MouseEnter (sender);
				MouseDown (sender);
			}
		}
    }

	/// <summary>
	/// Moves the last dot in m_inputDot onto the hovered object and names it after that object, so
	/// the dot's name becomes the "x,y" answer the coroutines compare. The first dot is created
	/// lazily on the first hover.
	/// </summary>
	private void MouseEnter(GameObject sender){
		if(m_inputDot.Count == 0){
			m_inputDot.Add (Instantiate (m_dotPrefab));
			m_inputDot [m_inputDot.Count - 1].transform.SetParent (m_parent.transform);
			m_inputDot [m_inputDot.Count - 1].transform.Find ("enter").gameObject.SetActive(true);
		}
		m_inputDot[m_inputDot.Count-1].name = sender.name;
		m_inputDot [m_inputDot.Count - 1].transform.position = sender.transform.position;
		if (m_currentLevel > 1) {
			// Above level 1 each dot gets a trailing line. A new line is added when a dot has none
			// yet, anchored at cell 0,0 for the first leg and at the previous dot for the second.
			if (m_inputLine.Count < m_inputDot.Count) {
				m_inputLine.Add(Instantiate (m_linePrefab));
				m_inputLine[m_inputLine.Count-1].transform.SetParent (m_parent.transform);
				if (m_inputLine.Count == 1) {
					m_inputLine [m_inputLine.Count - 1].transform.position = m_kuang.transform.Find ("0,0").position;
				} else {
					m_inputLine [m_inputLine.Count - 1].transform.position = m_inputDot [m_inputDot.Count - 2].transform.position;
				}
			}
			// Scale and rotation are reset first because Renderer.bounds is a world-space box;
			// measuring a rotated or stretched sprite would give the wrong unit width.
			m_inputLine [m_inputLine.Count - 1].transform.Find ("line").localScale = new Vector3 (1, 1, 1);
			m_inputLine [m_inputLine.Count - 1].transform.Find ("line").eulerAngles = new Vector3 (0, 0, 0);
			// Dis is the x-scale that stretches the sprite from its anchor to the dot. For
			// example, a distance of 2.16 over a sprite 0.72 wide gives 3.
			float Dis = Vector3.Distance (m_inputDot [m_inputDot.Count - 1].transform.position, m_inputLine [m_inputLine.Count - 1].transform.position) / m_inputLine [m_inputLine.Count - 1].transform.Find ("line").GetComponent<Renderer> ().bounds.size.x;
			Vector2 dir = m_inputDot [m_inputDot.Count - 1].transform.position - m_inputLine [m_inputLine.Count - 1].transform.position;
			dir.Normalize ();
			// Angle from anchor to dot in degrees. Atan2 covers all quadrants, so a dot down-left
			// of the anchor gives about -135.
			float rot_z = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;
			m_inputLine [m_inputLine.Count - 1].transform.Find ("line").transform.rotation = Quaternion.Euler (0f, 0f, rot_z);
			m_inputLine [m_inputLine.Count - 1].transform.Find ("line").localScale = new Vector3 (Dis, 1, 1);
		}
	}

	private void MouseExit(GameObject sender){
		
	}

	/// <summary>
	/// Disabling the clicked cell's collider stops it being committed twice in one test. This needs
	/// at least one dot in m_inputDot, which MouseEnter provides on both input paths.
	/// </summary>
	private void MouseDown(GameObject sender){
		sender.GetComponent<BoxCollider2D>().enabled = false;
		if (m_currentLevel == 0) {
            m_duringAnimation = true;
			m_inputDot [m_inputDot.Count - 1].name = sender.name;
			m_inputDot [m_inputDot.Count - 1].transform.position = sender.transform.position;
			m_inputDot[m_inputDot.Count-1].transform.SetParent(m_parent.transform);
			StartCoroutine (Lv0MoveObj(sender));
		} else {
			m_inputDot [m_inputDot.Count - 1].name = sender.name;
			m_inputDot [m_inputDot.Count - 1].transform.position = sender.transform.position;
			// Above level 0 two answers are needed. The first click pins dot 0 and spawns dot 1 on
			// the same cell for the next hover to move; the second click, with two dots present,
			// locks input and plays the check.
			if (m_inputDot.Count == 1) {
				m_inputDot.Add (Instantiate (m_dotPrefab));
				m_inputDot [m_inputDot.Count - 1].transform.SetParent (m_parent.transform);
				m_inputDot [m_inputDot.Count - 1].transform.Find ("enter").gameObject.SetActive (true);
				m_inputDot [m_inputDot.Count - 1].name = sender.name;
				m_inputDot [m_inputDot.Count - 1].transform.position = sender.transform.position;
			} else {
                m_duringAnimation = true;
                StartCoroutine(Lv1MoveObj(sender));
			}
		}
	}

    // This function will reset all variables used in one test to their original state to prepare for the next test.
    protected override void NewTest()
	{
		// Destroying the container removes every dot, line and label parented to it. The lists are
		// then cleared of those dead references before BuildSectionUI refills them.
		Destroy (m_parent);
		m_inputDot.Clear ();
		m_inputLine.Clear ();
		m_duringAnimation = false;
        BuildSectionUI();
    }

    // This function will reset all of the variables for one test back to the original state and generate a new problem on the same level.
    private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
		// NewTest rebuilds for the same m_currentTest, so the retry shows the same values
		// generated in InitGameVariables, and BuildSectionUI then sets this flag back to true.
		m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Called at the end of each check. Only a correct answer advances m_currentTest; progress is
    /// the fraction done, e.g. 3 of 7 gives about 0.43.
    /// </summary>
    private void Finish()
	{
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
		} else {
			// Level 0 reports failure here. Higher levels have already called
			// UpdateStatusBarOnFailure in their coroutines, so they only end the test.
			if (m_currentLevel == 0) {
				UpdatePlayerOnFailure ();
			    UpdateStatusBarOnFailure();
			} else {
				OnTestFinished ();
			}
		}
	}

	private void SetSceneLv1(){
		m_tips = Instantiate (m_tipsPrefab);
		m_tips.transform.position = new Vector3 (0f, 4f);
		m_tips.transform.SetParent (m_parent.transform);
		// Tip 2 holds the start as "x,y", the same format as cell names, so later code can Find
		// the start cell by this text.
		m_tips.transform.Find ("2").GetComponent<TextMesh> ().text = m_tipsNum [m_currentTest] [0].ToString() + "," + m_tipsNum [m_currentTest] [1].ToString();
		m_tips.transform.Find ("4").GetComponent<TextMesh> ().text = GetDirection (m_direction [m_currentTest] [0], m_direction [m_currentTest] [1]);
		// A "0" is appended to the step count, so 3 steps displays as 30.
		m_tips.transform.Find ("6").GetComponent<TextMesh> ().text = m_Num [m_currentTest] [0].ToString() + "0";
	}

	private void SetSceneLv2(){
		m_tips = Instantiate (m_tips2Prefab);
		m_tips.transform.position = new Vector3 (0.5f, 4.6f);
		m_tips.transform.SetParent (m_parent.transform);
		m_tips.transform.Find ("2").GetComponent<TextMesh> ().text = m_tipsNum [m_currentTest] [0].ToString() + "," + m_tipsNum [m_currentTest] [1].ToString();
		m_tips.transform.Find ("4").GetComponent<TextMesh> ().text = GetDirection (m_direction [m_currentTest] [0], m_direction [m_currentTest] [1]);
		m_tips.transform.Find ("6").GetComponent<TextMesh> ().text = m_Num [m_currentTest] [0].ToString() + "km,";
		m_tips.transform.Find ("8").GetComponent<TextMesh> ().text = GetDirection (m_direction [m_currentTest] [2], m_direction [m_currentTest] [3]);
		m_tips.transform.Find ("10").GetComponent<TextMesh> ().text = m_Num [m_currentTest] [1].ToString() + "km,";
		// Above level 1 the start label moves onto the grid right away and input stays locked
		// until ContinueClick; at level 1 Lv1MoveObj does this move instead.
		if (m_currentLevel > 1) {
            m_duringAnimation = true;
            m_moveObj = Instantiate (m_tips.transform.Find ("2").gameObject);
			m_moveObj.transform.SetParent (m_parent.transform);
			m_moveObj.transform.position = m_tips.transform.Find ("2").position;
			m_tips.transform.Find ("2").GetComponent<TextMesh> ().color = Color.gray;
			string str = m_tips.transform.Find ("2").GetComponent<TextMesh> ().text;
			// The label stops 0.4 above the start cell, or below it when the end lies higher, to
			// keep it off the path. Here the start y is 0 and the first leg ends at y ≥ 1, so it
			// goes below.
			float yy = 0.4f;
			if (m_tipsNum [m_currentTest] [1] < m_endDot [m_currentTest] [1]) {
				yy = -0.4f;
			}
            // iTween sends ContinueClick to this object when the move finishes.
            iTween.MoveTo(m_moveObj, iTween.Hash("x", m_kuang.transform.Find(str).position.x, "y", m_kuang.transform.Find(str).position.y + yy, "easeType", "linear", "time", 1, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
		}
	}

	/// <summary>
	/// Places a dot on the start cell named by tip 2's text and unlocks input.
	/// </summary>
	private void ContinueClick(){
		GameObject temp = Instantiate(m_dotPrefab);
		temp.transform.position = m_kuang.transform.Find(m_tips.transform.Find("2").GetComponent<TextMesh>().text).position;
		temp.transform.SetParent (m_parent.transform);
		m_duringAnimation = false;
	}

	/// <summary>
	/// Level 0 check. It shows the player's answer, animates the start label, draws the correct
	/// diagonal, then compares coordinate strings. Each wait matches the preceding tween's time so
	/// steps run in sequence.
	/// </summary>
	IEnumerator Lv0MoveObj(GameObject sender){
		// A clone of the start label, reused as a blue copy of the player's answer above the
		// chosen cell.
		GameObject InpuDotText = Instantiate (m_tips.transform.Find ("2").gameObject);
		InpuDotText.transform.position = new Vector3 (m_inputDot [0].transform.position.x, m_inputDot [0].transform.position.y + 0.4f);
		InpuDotText.GetComponent<TextMesh> ().text = m_inputDot [0].name;
		InpuDotText.GetComponent<TextMesh> ().color = Color.blue;
		InpuDotText.transform.SetParent (m_parent.transform);

		m_moveObj = Instantiate (m_tips.transform.Find ("2").gameObject);
		m_moveObj.transform.SetParent (m_parent.transform);
		m_moveObj.transform.position = m_tips.transform.Find ("2").position;
		m_tips.transform.Find ("2").GetComponent<TextMesh> ().color = Color.gray;
		string str = m_tips.transform.Find ("2").GetComponent<TextMesh> ().text;
		float yy = 0.4f;
		if (m_tipsNum [m_currentTest] [1] < m_endDot [m_currentTest] [1]) {
			yy = -0.4f;
		}
        iTween.MoveTo(m_moveObj, iTween.Hash("x", m_kuang.transform.Find(str).position.x, "y", m_kuang.transform.Find(str).position.y + yy, "easeType", "linear", "time", 1));

        yield return new WaitForSeconds(1.0f);

        GameObject TempDot = Instantiate(m_dotPrefab);
        TempDot.transform.position = m_kuang.transform.Find(str).position;
        TempDot.transform.SetParent(m_parent.transform);

        // 画线
        GameObject TempLine = Instantiate(m_linePrefab);
        TempLine.transform.position = m_kuang.transform.Find(str).position;
        TempLine.transform.SetParent(m_parent.transform);

        // The first code sets the base angle: 0→0°, 1→-90°, 2→-180°, 3→-270°. It then turns 45°
        // toward the second code, subtracting when the second is the next code (or 3 then 0) and
        // adding otherwise. Example: (0,1) gives -45°, pointing down-right; (3,0) gives -315°,
        // pointing up-right.
        float Rot = 0.0f;
        Rot = m_direction[m_currentTest][0] * -90f;
		if (m_direction[m_currentTest][1] - m_direction[m_currentTest][0] == 1 || (m_direction [m_currentTest][1] == 0 && m_direction [m_currentTest][0] == 3)) {
            Rot -= 45;
        }
        else
        {
            Rot += 45f;
        }
        TempLine.transform.Find("line").localScale = new Vector3(1.0f, 1.0f, 1.0f);
        float Dis = Vector3.Distance(TempDot.transform.position, m_kuang.transform.Find(m_endDot[m_currentTest][0].ToString() + "," + m_endDot[m_currentTest][1].ToString()).position) / TempLine.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
        TempLine.transform.Find("line").eulerAngles = new Vector3(0, 0, Rot);

		// js picks one of eight line children as (first+1)*2, minus one when the first code
		// follows the second (or 0 follows 3). The eight valid pairs map to 1..8 without repeats,
		// e.g. (0,1)→2, (0,3)→1, (1,0)→3.
		int js;
		js = (m_direction[m_currentTest][0] + 1) * 2;
		if (m_direction[m_currentTest][0] - m_direction[m_currentTest][1] == 1 || (m_direction [m_currentTest][0] == 0 && m_direction [m_currentTest][1] == 3)) {
			js--;
        }
        TempLine.transform.Find(js.ToString()).gameObject.SetActive(true);
        TempLine.transform.Find("text" + js.ToString()).gameObject.SetActive(true);

        // Stretches the line from start to end over 0.5 s, using the unit width measured after the
        // reset above.
        iTween.ScaleTo(TempLine.transform.Find("line").gameObject, iTween.Hash("x", Dis, "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);

        // 终点处小球
        GameObject EndDot = Instantiate(m_dotPrefab);
        EndDot.transform.position = m_kuang.transform.Find(m_endDot[m_currentTest][0].ToString() + "," + m_endDot[m_currentTest][1].ToString()).position;
        EndDot.transform.SetParent(m_parent.transform);
        EndDot.transform.Find("tips").gameObject.SetActive(true);


        // 将玩家输入的答案和正确的答案展示出来
        m_moveObj = Instantiate(m_tips.transform.Find("2").gameObject);
        m_moveObj.transform.position = new Vector3(EndDot.transform.position.x, EndDot.transform.position.y + 0.4f);
        m_moveObj.GetComponent<TextMesh>().text = m_endDot[m_currentTest][0].ToString() + "," + m_endDot[m_currentTest][1].ToString();
        m_moveObj.GetComponent<TextMesh>().color = Color.green;
        m_moveObj.transform.SetParent(m_parent.transform);
		iTween.MoveTo(m_moveObj, iTween.Hash("x", m_tips.transform.Find("8").position.x , "y",  m_tips.transform.Find("8").position.y , "easeType", "linear", "time", 1.5f));
		yield return new WaitForSeconds(2.0f);
		// Lifts the chosen dot's highlight above the dots and line drawn since.
		m_inputDot [0].transform.Find ("enter").GetComponent<SpriteRenderer> ().sortingOrder += 2;
        iTween.MoveTo(InpuDotText, iTween.Hash("x", m_tips.transform.Find("8").position.x, "y", m_tips.transform.Find("8").position.y - 0.4f, "easeType", "linear", "time", 1.5f));
        yield return new WaitForSeconds(1.5f);
        // The answer is correct only when the player's "x,y" string equals the computed end
        // exactly.
        if (m_moveObj.GetComponent<TextMesh>().text == InpuDotText.GetComponent<TextMesh>().text)
        {
            m_currentTestIsCorrect = true;
            iTween.MoveTo(InpuDotText, iTween.Hash("x", m_tips.transform.Find("8").position.x, "y", m_tips.transform.Find("8").position.y, "easeType", "linear", "time", 0.2f));
            yield return new WaitForSeconds(0.3f);
            Destroy(m_moveObj);
            InpuDotText.GetComponent<TextMesh>().color = new Color32(0, 100, 0, 255);
        }
        else
        {
            // Flashes the wrong answer three times (0.6 s), moves p_beaconMiddle to its x, then
            // drops the label off-screen.
            m_currentTestIsCorrect = false;
            for (int i = 0; i < 3; i++)
			{
				InpuDotText.GetComponent<TextMesh>().color = Color.blue;
                yield return new WaitForSeconds(0.1f);
				InpuDotText.GetComponent<TextMesh>().color = Color.red;
                yield return new WaitForSeconds(0.1f);
            }
            p_beaconMiddle.transform.position = new Vector3(InpuDotText.transform.position.x, 0);
            iTween.MoveTo(InpuDotText, iTween.Hash("y", -5.5f, "easeType", "linear", "time", 1f));
            yield return new WaitForSeconds(1f);
        }
        Finish();
    }

	/// <summary>
	/// Checks the first leg above level 0. At level 1 the start label animates here; above level 1,
	/// SetSceneLv2 has already done it.
	/// </summary>
	IEnumerator Lv1MoveObj(GameObject sender){
		string str = m_tips.transform.Find ("2").GetComponent<TextMesh> ().text;
		if (m_currentLevel < 2) {
			m_moveObj = Instantiate (m_tips.transform.Find ("2").gameObject);
			m_moveObj.transform.SetParent (m_parent.transform);
			m_moveObj.transform.position = m_tips.transform.Find ("2").position;
			m_tips.transform.Find ("2").GetComponent<TextMesh> ().color = Color.gray;
			float yy = 0.4f;
			if (m_tipsNum [m_currentTest] [1] < m_endDot [m_currentTest] [1]) {
				yy = -0.4f;
			}
            iTween.MoveTo(m_moveObj, iTween.Hash("x", m_kuang.transform.Find(str).position.x, "y", m_kuang.transform.Find(str).position.y + yy, "easeType", "linear", "time", 1));
			yield return new WaitForSeconds(1.0f);
		}
		GameObject TempDot = Instantiate(m_dotPrefab);
		TempDot.transform.position = m_kuang.transform.Find(str).position;
		TempDot.transform.SetParent(m_parent.transform);

		// 画线
		GameObject TempLine = Instantiate(m_linePrefab);
		TempLine.transform.position = m_kuang.transform.Find(str).position;
		TempLine.transform.SetParent(m_parent.transform);
		TempLine.transform.Find ("line").GetComponent<SpriteRenderer> ().sortingOrder += 1;
		// The leg line takes the dot's colour and draws one order above its default.
		TempLine.transform.Find ("line").GetComponent<SpriteRenderer> ().color = TempDot.GetComponent<SpriteRenderer> ().color;

		float Rot = 0.0f;
		Rot = m_direction[m_currentTest][0] * -90f;
		if (m_direction[m_currentTest][1] - m_direction[m_currentTest][0] == 1 || (m_direction [m_currentTest][1] == 0 && m_direction [m_currentTest][0] == 3)) {
			Rot -= 45;
		}
		else
		{
			Rot += 45f;
		}
		TempLine.transform.Find("line").localScale = new Vector3(1.0f, 1.0f, 1.0f);
		float Dis = Vector3.Distance(TempDot.transform.position, m_kuang.transform.Find(m_endDot[m_currentTest][0].ToString() + "," + m_endDot[m_currentTest][1].ToString()).position) / TempLine.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		TempLine.transform.Find("line").eulerAngles = new Vector3(0, 0, Rot);

		int js;
		js = (m_direction[m_currentTest][0] + 1) * 2;
		if (m_direction[m_currentTest][0] - m_direction[m_currentTest][1] == 1 || (m_direction [m_currentTest][0] == 0 && m_direction [m_currentTest][1] == 3)) {
			js--;
		}
		TempLine.transform.Find(js.ToString()).gameObject.SetActive(true);
		TempLine.transform.Find("text" + js.ToString()).gameObject.SetActive(true);

        iTween.ScaleTo(TempLine.transform.Find("line").gameObject, iTween.Hash("x", Dis, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds(1.0f);

		// 终点处小球
		GameObject EndDot = Instantiate(m_dotPrefab);
		EndDot.transform.position = m_kuang.transform.Find(m_endDot[m_currentTest][0].ToString() + "," + m_endDot[m_currentTest][1].ToString()).position;
		// The end dot is named like a cell, so it compares directly with the answer dot and lets
		// Lv1MoveObj1 Find its cell.
		EndDot.name = m_endDot [m_currentTest] [0].ToString () + "," + m_endDot [m_currentTest] [1].ToString ();
		EndDot.transform.SetParent(m_parent.transform);
		EndDot.transform.Find("tips").gameObject.SetActive(true);
		// On a match the car drives to the end cell and a new coroutine checks the second leg. On
		// a miss the test ends here and the second answer is never checked.
		if (EndDot.name == m_inputDot [0].name) {
			m_currentTestIsCorrect = true;
			iTween.MoveTo (m_kuang.transform.Find ("car").gameObject, iTween.Hash ("x", EndDot.transform.position.x - 0.73f, "y", EndDot.transform.position.y, "easeType", "linear", "time", 1f));
			yield return new WaitForSeconds (1.0f);
			StartCoroutine (Lv1MoveObj1 (EndDot));
		} else {
			m_currentTestIsCorrect = false;
			for (int i = 0; i < 3; i++) {
				m_inputDot [0].transform.Find ("enter").GetComponent<SpriteRenderer> ().color = new Color32 (69, 155, 255, 255);
                yield return new WaitForSeconds (0.1f);
				m_inputDot [0].transform.Find ("enter").GetComponent<SpriteRenderer> ().color = Color.red;
                yield return new WaitForSeconds (0.1f);
			}
			UpdateStatusBarOnFailure ();
			yield return new WaitForSeconds (2f);
			Finish ();
		}
	}
	/// <summary>
	/// Same drawing and check as Lv1MoveObj, but for the second leg: directions [2],[3], from
	/// _endDot to m_endDot[2],[3], compared against the second answer dot.
	/// </summary>
	IEnumerator Lv1MoveObj1(GameObject _endDot){
		string str = _endDot.name;
		GameObject TempDot = _endDot;

		// 画线
		GameObject TempLine = Instantiate(m_linePrefab);
		TempLine.transform.position = m_kuang.transform.Find(str).position;
		TempLine.transform.SetParent(m_parent.transform);
		TempLine.transform.Find ("line").GetComponent<SpriteRenderer> ().sortingOrder += 2;
		// This line matches the end dot's tips colour and sorts above the first leg's line.
		TempLine.transform.Find ("line").GetComponent<SpriteRenderer> ().color = TempDot.transform.Find ("tips").GetComponent<SpriteRenderer> ().color;
		float Rot = 0.0f;
		Rot = m_direction[m_currentTest][2] * -90f;
		if (m_direction[m_currentTest][3] - m_direction[m_currentTest][2] == 1 || (m_direction [m_currentTest][3] == 0 && m_direction [m_currentTest][2] == 3)) {
			Rot -= 45;
		}
		else
		{
			Rot += 45f;
		}
		TempLine.transform.Find("line").localScale = new Vector3(1.0f, 1.0f, 1.0f);
		float Dis = Vector3.Distance(TempDot.transform.position, m_kuang.transform.Find(m_endDot[m_currentTest][2].ToString() + "," + m_endDot[m_currentTest][3].ToString()).position) / TempLine.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		TempLine.transform.Find("line").eulerAngles = new Vector3(0, 0, Rot);

		int js;
		js = (m_direction[m_currentTest][2] + 1) * 2;
		if (m_direction[m_currentTest][2] - m_direction[m_currentTest][3] == 1 || (m_direction [m_currentTest][2] == 0 && m_direction [m_currentTest][3] == 3)) {
			js--;
		}
		TempLine.transform.Find(js.ToString()).gameObject.SetActive(true);
		TempLine.transform.Find("text" + js.ToString()).gameObject.SetActive(true);

        iTween.ScaleTo(TempLine.transform.Find("line").gameObject, iTween.Hash("x", Dis, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds(1.0f);

		// 终点处小球
		GameObject EndDot = Instantiate(m_dotPrefab);
		EndDot.transform.position = m_kuang.transform.Find(m_endDot[m_currentTest][2].ToString() + "," + m_endDot[m_currentTest][3].ToString()).position;
		EndDot.name = m_endDot [m_currentTest] [2].ToString () + "," + m_endDot [m_currentTest] [3].ToString ();
		EndDot.transform.SetParent(m_parent.transform);
		EndDot.transform.Find("tips").gameObject.SetActive(true);
		if (EndDot.name == m_inputDot [1].name) {
			m_currentTestIsCorrect = true;
			iTween.MoveTo (m_kuang.transform.Find ("car").gameObject, iTween.Hash ("x", EndDot.transform.position.x - 0.73f, "y", EndDot.transform.position.y, "easeType", "linear", "time", 1f));
			yield return new WaitForSeconds (1.0f);
			Finish ();
		} else {
			m_currentTestIsCorrect = false;
			for (int i = 0; i < 3; i++) {
				m_inputDot [1].transform.Find ("enter").GetComponent<SpriteRenderer> ().color = new Color32 (69, 155, 255, 255);
				yield return new WaitForSeconds (0.1f);
				m_inputDot [1].transform.Find ("enter").GetComponent<SpriteRenderer> ().color = Color.red;
				yield return new WaitForSeconds (0.1f);
			}
			UpdateStatusBarOnFailure ();
			yield return new WaitForSeconds (2f);
			Finish ();
		}
	}

	/// <summary>
	/// Builds tip text as the first code's name, "偏", then the second code's name; e.g. (0,1) gives
	/// "东偏南". An out-of-range first code gives "error" followed by the rest, while an out-of-range
	/// second code replaces the whole string with "error".
	/// </summary>
	private string GetDirection(int T,int T1){
		string Now = string.Empty;
		switch (T) {
		case 0:
			Now = "东";
			break;
		case 1:
			Now = "南";
			break;
		case 2:
			Now = "西";
			break;
		case 3:
			Now = "北";
			break;
		default:
			Now = "error";
			break;
		}
		Now += "偏";
		switch (T1) {
		case 0:
			Now += "东";
			break;
		case 1:
			Now += "南";
			break;
		case 2:
			Now += "西";
			break;
		case 3:
			Now += "北";
			break;
		default:
			Now = "error";
			break;
		}
		return Now;
	}
}
