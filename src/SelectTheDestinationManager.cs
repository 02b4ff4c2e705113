/*
 * Runs a grid route puzzle: seven tests of six-step direction sequences are generated up front,
 * and each test draws a 10×10 tile grid with the true route and three decoy routes outlined from
 * tile "45", plus six direction buttons. The player picks a destination tile, and MouseDown locks
 * the grid and starts a chain in which Loop and the MoveRect1 coroutine slide each button along
 * the route in turn. MoveRect1 then walks m_play over the path and compares its last tile with the
 * picked one. Finish reports success or failure to the base SectionManager, and NewTest destroys
 * everything under m_parent and rebuilds from m_currentTest. m_duringAnimation blocks input from
 * the pick until NewTest runs.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class SelectTheDestinationManager : SectionManager {

	/// <summary>
	/// Root of every per-test object; destroying it in NewTest removes tiles, buttons, outlines,
	/// m_play and the marker together.
	/// </summary>
	GameObject m_parent;
	GameObject m_BKL;
	/// <summary>
	/// Instance of m_HongQiPrefab placed on the tile the player picked; its parent's name is the
	/// chosen tile number.
	/// </summary>
	GameObject m_MuBiao;
    GameObject m_play;
	/// <summary>
	/// Direction button currently being tweened by MoveRect1.
	/// </summary>
	GameObject m_moveRect;
	/// <summary>
	/// On tablets, the object highlighted by the last enter or down event, waiting for the confirm
	/// button; null when none.
	/// </summary>
	GameObject m_iosClickObj;

    int m_currentTest;
	/// <summary>
	/// Set true by each BuildSectionUI, cleared by a redo or a wrong destination, and read by
	/// Finish.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Set on a pick and cleared only by NewTest; while set, MouseActions ignores all input.
	/// </summary>
	bool m_duringAnimation;

	int m_currentLevel;
	/// <summary>
	/// m_Num[test][step] holds the true route's six directions: 1 up (tile name +1), 2 left (−10),
	/// 3 right (+10), 4 down (−1).
	/// </summary>
	int[][] m_Num;
	/// <summary>
	/// Decoy routes; at every step m_Num and the three decoys hold four different directions.
	/// </summary>
	int[][] m_Num1;
	int[][] m_Num2;
	int[][] m_Num3;
	int m_maxTest = 7;
	float m_rectSize;

    /// <summary>
    /// All 100 tiles in creation order, column by column.
    /// </summary>
    List<GameObject> m_rect = new List<GameObject>();
	List<GameObject> m_Button = new List<GameObject>();
    /// <summary>
    /// Tile 45 followed by the six tiles reached by m_Num for the current test.
    /// </summary>
    List<GameObject> m_path = new List<GameObject>();
	/// <summary>
	/// The six direction buttons in step order; MoveRect1 moves them one by one.
	/// </summary>
	List<GameObject> m_clickButton = new List<GameObject>();

	/// <summary>
	/// Index of the step being animated; it also indexes m_path for that step's starting tile.
	/// </summary>
	int m_clickNum;

	GameObject m_BK;
	GameObject m_rectPrefab;
	GameObject m_BKLPrefab;
	GameObject m_playPrefab;
	GameObject m_LuPrefab;
	GameObject m_HongQiPrefab;
	GameObject m_directionPrefab;

	// Use this for initialization
	void Start() {
		
		BuildCommonUI ();

		// LoadAssetBundle must run before InitGameVariables, which reads m_rectPrefab and m_BK.
		LoadAssetBundle ();
		InitGameVariables ();

		// Reset before BuildSectionUI, which indexes the route arrays with it.
		m_currentTest = 0;
		BuildSectionUI ();

	}
	
	// Update is called once per frame
	void Update() {
		
	}
		
	protected override void LoadAssetBundle(){
		m_BK = p_assetBundle.LoadAsset<GameObject> ("SC_BK");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject> ("SC_rect");
		m_BKLPrefab = p_assetBundle.LoadAsset<GameObject> ("SC_BKL");
		m_playPrefab = p_assetBundle.LoadAsset<GameObject> ("SC_play");
		m_LuPrefab = p_assetBundle.LoadAsset<GameObject> ("SC_Lu");
		m_HongQiPrefab = p_assetBundle.LoadAsset<GameObject> ("SC_HQ");
		m_directionPrefab = p_assetBundle.LoadAsset<GameObject> ("SC_1234");
	}

    /// <summary>
    /// Generates all seven tests at once, then measures tile spacing and places the background.
    /// </summary>
    protected override void InitGameVariables(){
		
		m_currentLevel = GameController.Instance.currentLevel;

		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		m_Num2 = new int[m_maxTest][];
		m_Num3 = new int[m_maxTest][];

		for (int i = 0; i < m_maxTest; i++) {
			m_Num [i] = new int[6];
			m_Num1 [i] = new int[6];
			m_Num2 [i] = new int[6];
			m_Num3 [i] = new int[6];

			// Random.Range with int arguments excludes the upper bound, so Big is 1 or 2.
			int Big = UnityEngine.Random.Range (1, 3); 
			switch (Big) {
			case 0:
				int randomDirection = UnityEngine.Random.Range (1, 5);

				for (int j = 0; j < 6; j++) {
					m_Num [i] [j] = randomDirection;
				}
				break;
			case 1:
				// Any value 0–9; only its parity matters, deciding whether the alternation starts
				// with the first or second direction.
				int doesItStartWithZero = UnityEngine.Random.Range (0, 10);
				// Case 1 alternates two directions, e.g. pair 1,2 with an even start gives
				// 1,2,1,2,1,2: three up and three left.
				switch (UnityEngine.Random.Range (1, 5)) {
				case 1:
					for (int j = 0; j < 6; j++) {
						if ((j + doesItStartWithZero) % 2 == 0) {
							m_Num [i] [j] = 1;
						} else {
							m_Num [i] [j] = 2;
						}
					}
					break;
				case 2:
					for (int j = 0; j < 6; j++) {
						if ((j + doesItStartWithZero) % 2 == 0) {
							m_Num[i][j] = 3;
						} else {
							m_Num[i][j] = 4;
						}
					}
					break;
				case 3:
					for (int j = 0; j < 6; j++) {
						if ((j + doesItStartWithZero) % 2 == 0) {
							m_Num[i][j] = 1;
						} else {
							m_Num[i][j] = 3;
						}
					}
					break;
				case 4:
					for (int j = 0; j < 6; j++) {
						if ((j + doesItStartWithZero) % 2 == 0) {
							m_Num[i][j] = 2;
						} else {
							m_Num[i][j] = 4;
						}
					}
					break;
				default:
					break;
				}
				break;
			case 2:
				// Case 2 repeats a three-step unit with the odd direction at steps 2 and 5; its
				// case 0 gives 2,2,1,2,2,1, ending four left and two up from the start.
				switch (UnityEngine.Random.Range (0, 8)) {
				case 0:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num[i][j] = 1;
						} else {
							m_Num[i][j] = 2;
						}
					}
					break;
				case 1:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num[i][j] = 3;
						} else {
							m_Num[i][j] = 1;
						}
					}
					break;
				case 2:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num[i][j] = 2;
						} else {
							m_Num[i][j] = 1;
						}
					}
					break;
				case 3:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num[i][j] = 1;
						} else {
							m_Num[i][j] = 3;
						}
					}
					break;
				case 4:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num[i][j] = 4;
						} else {
							m_Num[i][j] = 3;
						}
					}
					break;
				case 5:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num[i][j] = 3;
						} else {
							m_Num[i][j] = 4;
						}
					}
					break;
				case 6:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num[i][j] = 4;
						} else {
							m_Num[i][j] = 2;
						}
					}
					break;
				case 7:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2) {
							m_Num[i][j] = 2;
						} else {
							m_Num[i][j] = 4;
						}
					}
					break;
				default:
					break;
				}
				break;
			default:
				break;
			}
			// Each true direction maps to three others, so every step holds all four directions
			// across m_Num, m_Num1, m_Num2 and m_Num3; for 1 the decoys get 2, 4 and 3. Each
			// mapping is one-to-one, so the decoys keep the same alternating or three-step
			// pattern.
			for (int j = 0; j < 6; j++) {
				if (m_Num[i][j]==1) {
					m_Num1[i][j]=2;
					m_Num2[i][j]=4;
					m_Num3[i][j]=3;
				}
				if (m_Num[i][j]==2) {
					m_Num1[i][j]=4;
					m_Num2[i][j]=3;
					m_Num3[i][j]=1;
				}
				if (m_Num[i][j]==3) {
					m_Num1[i][j]=1;
					m_Num2[i][j]=2;
					m_Num3[i][j]=4;
				}
				if (m_Num[i][j]==4) {
					m_Num1[i][j]=3;
					m_Num2[i][j]=1;
					m_Num3[i][j]=2;
				}
			} 
			//防止题目重复
			if (i > 0 && m_Num [i] [0] == m_Num [i - 1] [0] && m_Num [i] [1] == m_Num [i - 1] [1] && 
                m_Num [i] [2] == m_Num [i - 1] [2] && m_Num [i] [3] == m_Num [i - 1] [3]) {
				// Only the first four steps are compared with the previous test; on a match the
				// index steps back so the loop regenerates this test, reallocating its arrays.
				i--;
			}
		}
        // Spacing is the tile's rendered width less 0.02, so adjacent tiles overlap slightly.
        m_rectSize = m_rectPrefab.GetComponent<Renderer>().bounds.size.x - 0.02f;

		// The background is not parented to m_parent, so NewTest's Destroy leaves it in place.
		GameObject BK = Object.Instantiate(m_BK);
		BK.transform.position = new Vector3(0, 0, 0);
	}

	protected override void BuildSectionUI() {

        m_parent = new GameObject("Parent");

		m_BKL = Object.Instantiate (m_BKLPrefab);
		m_BKL.transform.position = new Vector3 (-6.4f, 0f, 0f);
        m_BKL.transform.SetParent(m_parent.transform);
        
        // Outer j is the column (x), inner i the row (y); name = j*10+i+1, so column 4 row 4 is
        // "45", +1 is one row up and +10 one column right.
        for (int j = 0; j < 10; j++) {
			for (int i = 0; i < 10; i++) {
				//生成小块儿
				m_rect.Add(Object.Instantiate(m_rectPrefab));
				m_rect [m_rect.Count - 1].name = (j*10+i+1).ToString();
				m_rect[m_rect.Count - 1].transform.position = new Vector3(-2.95f + j*m_rectSize, -5.35f + i*m_rectSize, 0);
                m_rect[m_rect.Count - 1].transform.SetParent(m_parent.transform);
				//最后有壁
				if (j < 9 && i < 9) {
					// Columns and rows 0–8 get a collider and OnMouseAction; these are the tiles
					// MouseDown later strips.
					m_rect[m_rect.Count - 1].AddComponent<BoxCollider2D>();
					m_rect [m_rect.Count - 1].AddComponent<OnMouseAction>();
				}

				// The last column and row stay unclickable and are tinted translucent black.
				if (j == 9 || i == 9) {
					m_rect[m_rect.Count - 1].GetComponent<SpriteRenderer>().color = new Color(0,0,0,0.25f); 
				}
			}
		}
       
		//生成Play
		m_play = Object.Instantiate(m_playPrefab);
		m_play.transform.SetParent (m_parent.transform);
		// Every route starts at tile 45; the case 1 and case 2 patterns shift at most four tiles
		// in one direction, so routes stay inside columns and rows 0–8.
		m_play.transform.position = m_parent.transform.Find ("45").transform.position;
		m_path.Add (m_parent.transform.Find ("45").gameObject);
		//生成路径
		for (int i = 0; i < 6; i++) {

			// Each step finds the neighbour tile by name under m_parent, so it relies on the
			// naming scheme above.
			int name = int.Parse(m_path [i].name);

			if (m_Num [m_currentTest] [i] == 1) {

				m_path.Add (m_parent.transform.Find ("" + (name + 1) + "").gameObject);
			} else if (m_Num [m_currentTest] [i] == 2) {

				m_path.Add (m_parent.transform.Find ("" + (name - 10) + "").gameObject);
			} else if (m_Num [m_currentTest] [i] == 3) {

				m_path.Add (m_parent.transform.Find ("" + (name + 10) + "").gameObject);
			} else {

				m_path.Add (m_parent.transform.Find ("" + (name - 1) + "").gameObject);
			}



		}
		//生成按钮
		GameObject button = null;

		// Buttons stack at x −6.4 from y 3.25 downward in 1.4 steps, the sixth at −3.75.
		for (int i = 1; i <= 6; i++) {
			button = Object.Instantiate (m_directionPrefab);
			button.transform.position = new Vector3 (-6.4f, 3.25f-(i-1)*1.4f, 0);
			button.transform.SetParent(m_parent.transform);

			// Activates the child named by the direction digit; the name set below (U, L, R or D)
			// is what MoveRect1 reads to choose its move.
			button.transform.Find (""+m_Num [m_currentTest] [i - 1]+"").gameObject.SetActive (true);

			if (m_Num [m_currentTest] [i - 1] == 1) {
				button.name = "U";
			} else if(m_Num [m_currentTest] [i - 1] == 2) {
				button.name = "L";
			} else if(m_Num [m_currentTest] [i - 1] == 3) {
				button.name = "R";
			} else{
				button.name = "D";
			}



			m_clickButton.Add(button);
		}
        		
		SetLine (m_Num [m_currentTest]);

		//Lus' Ways
		List<GameObject> l1 = new List<GameObject>();
		List<GameObject> l2 = new List<GameObject>();
		List<GameObject> l3 = new List<GameObject>();

		// The decoys start at tile 45 like the true route, so their outlines may share tiles with
		// it.
		l1.Add (m_path[0]);
		l2.Add (m_path[0]);
		l3.Add (m_path[0]);

		for (int i = 0; i < 6; i++) {

			int name1 = int.Parse(l1 [i].name);
			int name2 = int.Parse(l2 [i].name);
			int name3 = int.Parse(l3 [i].name);

			if (m_Num1 [m_currentTest] [i] == 1) {
				l1.Add (m_parent.transform.Find ("" + (name1 + 1) + "").gameObject);
			} else if (m_Num1 [m_currentTest] [i] == 2) {
				l1.Add (m_parent.transform.Find ("" + (name1 - 10) + "").gameObject);
			} else if (m_Num1 [m_currentTest] [i] == 3) {
				l1.Add (m_parent.transform.Find ("" + (name1 + 10) + "").gameObject);
			} else{
				l1.Add (m_parent.transform.Find ("" + (name1 - 1) + "").gameObject);
			}

			if (m_Num2 [m_currentTest] [i] == 1) {
				l2.Add (m_parent.transform.Find ("" + (name2 + 1) + "").gameObject);
			} else if (m_Num2 [m_currentTest] [i] == 2) {
				l2.Add (m_parent.transform.Find ("" + (name2 - 10) + "").gameObject);
			} else if (m_Num2 [m_currentTest] [i] == 3) {
				l2.Add (m_parent.transform.Find ("" + (name2 + 10) + "").gameObject);
			} else{
				l2.Add (m_parent.transform.Find ("" + (name2 - 1) + "").gameObject);
			}

			if (m_Num3 [m_currentTest] [i] == 1) {
				l3.Add (m_parent.transform.Find ("" + (name3 + 1) + "").gameObject);
			} else if (m_Num3 [m_currentTest] [i] == 2) {
				l3.Add (m_parent.transform.Find ("" + (name3 - 10) + "").gameObject);
			} else if (m_Num3 [m_currentTest] [i] == 3) {
				l3.Add (m_parent.transform.Find ("" + (name3 + 10) + "").gameObject);
			} else{
				l3.Add (m_parent.transform.Find ("" + (name3 - 1) + "").gameObject);
			}
		}
		
		SetLine (m_Num1 [m_currentTest], l1);
		SetLine (m_Num2 [m_currentTest], l2);
		SetLine (m_Num3 [m_currentTest], l3);

		// Clears any tablet selection left from the previous test and hides the confirm button.
		m_iosClickObj = null;
		ChangeiOSConfirmButton (false);

		GameObject obj = Object.Instantiate(m_LuPrefab);
		obj.transform.position = new Vector3(0f, -7.55f);
        obj.transform.SetParent(m_parent.transform);
        // Each fresh build starts as correct; RedoCurrentTest clears this afterwards.
        m_currentTestIsCorrect = true;
		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0.0f);
		p_player.transform.position = new Vector3 (-9f, -4.7f, 0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    protected override void MouseActions(GameObject sender, string eventString){

		// Input is dropped while a pick is animating, before the base class sees it.
		if (m_duringAnimation) {
			return;
		}

        base.MouseActions(sender, eventString);

		if (p_blocked) {
			return;
		}

        if (sender == p_redo && eventString == "down" && !m_duringAnimation) {
			RedoCurrentTest ();
        }

        // Status bar children get only the base handling above.
        if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// Tablets use two taps: enter or down on an object highlights it and shows the confirm
		// button, and pressing confirm performs MouseDown on that object.
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "enter" || eventString == "down") {
					if (m_iosClickObj) {
						MouseExit (m_iosClickObj);
					}
					m_iosClickObj = sender;
					MouseEnter (sender);

					ChangeiOSConfirmButton (true);
				}
			}
			if (sender == p_iOSConfirmButton && eventString == "down") {
				MouseDown (m_iosClickObj);
				m_iosClickObj = null;
				ChangeiOSConfirmButton (false);
			}
		} else {
			// With a pointer, hover toggles the highlight and a press picks directly.
			if (eventString == "enter") {
				MouseEnter (sender);
			}
			if (eventString == "exit") {
				MouseExit (sender);
			}
			if (eventString == "down") {
				MouseDown (sender);
			}
		}
    }

	/// <summary>
	/// Requires sender to have a child named "enter", the highlight shown on hover or tablet
	/// selection.
	/// </summary>
	void MouseEnter(GameObject sender) {
        sender.transform.Find ("enter").gameObject.SetActive (true);
    }

	void MouseExit(GameObject sender) {
        sender.transform.Find ("enter").gameObject.SetActive (false);
    }
    
	void MouseDown(GameObject sender) {

		m_duringAnimation = true;

		// The marker is parented to the picked tile so MoveRect1 can read the chosen tile's name
		// from its parent.
		m_MuBiao = Object.Instantiate(m_HongQiPrefab);
		m_MuBiao.transform.SetParent (sender.transform);
        m_MuBiao.transform.position = sender.transform.position;

		for (int i = 0; i < m_rect.Count; i++) {
			// Names below 90 and not divisible by 10 are exactly the clickable block: row 9 gives
			// names ending in 0 and column 9 gives 91–100. Removing their colliders stops further
			// picks in this test.
			if (int.Parse (m_rect [i].name) < 90 && int.Parse (m_rect [i].name) % 10 != 0) {
				Object.Destroy (m_rect [i].GetComponent<BoxCollider2D> ());
				Object.Destroy (m_rect [i].GetComponent<OnMouseAction> ());
			}
		}

		MoveRect ();
	}

	protected override void NewTest() {
        // Destroying m_parent removes every per-test object at once; the lists are cleared because
        // they still reference those objects, then the grid is rebuilt for m_currentTest.
        Object.Destroy (m_parent);

		m_rect.Clear ();
		m_Button.Clear ();
		m_path.Clear();
		m_clickButton.Clear ();

        BuildSectionUI ();

		// Cleared only after the rebuild, so input resumes on the new grid.
		m_duringAnimation = false;
    }

    void RedoCurrentTest() {

		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}

        // A redone round is recorded as failed when it finishes. The flag is set after
        // rebuilding, because BuildSectionUI resets it.
		NewTest ();
        m_currentTestIsCorrect = false;
    }

	new void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();	
    }

	void Finish() {

		p_player.SetActive(true);

		// Only a correct round advances m_currentTest; progress is tests done over m_maxTest, e.g.
		// after the third success 3/7 ≈ 0.43.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			
			float statusBarProgress = ((float)m_currentTest / (float)m_maxTest);

			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess (statusBarProgress);
			
		} else {
			// On failure m_currentTest is left unchanged.
			UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Outlines a route: for each tile after the start it turns on the L child of three of lineU,
	/// lineL, lineR and lineD, leaving off the side facing the previous tile. From the second step
	/// on, it turns off the previous tile's side facing the new one, so the outline stays open
	/// between consecutive tiles. E.g. step 1 (up) lights U, L and R on the new tile and clears U
	/// on the tile below. The start tile is never changed, and num needs at least path.Count − 1
	/// entries.
	/// </summary>
	void SetLine(int[] num, List<GameObject> path) {
        for (int i = 1; i < path.Count; i++) {
			if (num[i - 1] == 1) {
				path [i].transform.Find ("lineU").Find ("L").gameObject.SetActive (true);
				path [i].transform.Find ("lineL").Find ("L").gameObject.SetActive (true);
				path [i].transform.Find ("lineR").Find ("L").gameObject.SetActive (true);
			} else if (num[i - 1] == 2) {
				path [i].transform.Find ("lineU").Find ("L").gameObject.SetActive (true);
				path [i].transform.Find ("lineL").Find ("L").gameObject.SetActive (true);
				path [i].transform.Find ("lineD").Find ("L").gameObject.SetActive (true);
			} else if (num[i - 1] == 3) {
				path [i].transform.Find ("lineU").Find ("L").gameObject.SetActive (true);
				path [i].transform.Find ("lineR").Find ("L").gameObject.SetActive (true);
				path [i].transform.Find ("lineD").Find ("L").gameObject.SetActive (true);
			} else {
				path [i].transform.Find ("lineR").Find ("L").gameObject.SetActive (true);
				path [i].transform.Find ("lineL").Find ("L").gameObject.SetActive (true);
				path [i].transform.Find ("lineD").Find ("L").gameObject.SetActive (true);
			}
			if (i > 1) {
				if (num[i - 1] == 1) {
					path [i - 1].transform.Find ("lineU").Find ("L").gameObject.SetActive (false);
				} else if (num[i - 1] == 2) {
					path [i - 1].transform.Find ("lineL").Find ("L").gameObject.SetActive (false);
				} else if (num[i - 1] == 3) {
					path [i - 1].transform.Find ("lineR").Find ("L").gameObject.SetActive (false);
				} else {
					path [i - 1].transform.Find ("lineD").Find ("L").gameObject.SetActive (false);
				}
			}
		}
    }

	/// <summary>
	/// Same outlining as the two-argument overload, applied to m_path.
	/// </summary>
	void SetLine(int[] num) {
		for (int i = 1; i < m_path.Count; i++) {
			if (num[i - 1] == 1) {
				m_path [i].transform.Find ("lineU").Find ("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineL").Find ("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineR").Find ("L").gameObject.SetActive (true);
			} else if (num[i - 1] == 2) {
				m_path [i].transform.Find ("lineU").Find ("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineL").Find ("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineD").Find ("L").gameObject.SetActive (true);
			} else if (num[i - 1] == 3) {
				m_path [i].transform.Find ("lineU").Find ("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineR").Find ("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineD").Find ("L").gameObject.SetActive (true);
			} else {
				m_path [i].transform.Find ("lineR").Find ("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineL").Find ("L").gameObject.SetActive (true);
				m_path [i].transform.Find ("lineD").Find ("L").gameObject.SetActive (true);
			}
			if (i > 1) {
				if (num[i - 1] == 1) {
					m_path [i - 1].transform.Find ("lineU").Find ("L").gameObject.SetActive (false);
				} else if (num[i - 1] == 2) {
					m_path [i - 1].transform.Find ("lineL").Find ("L").gameObject.SetActive (false);
				} else if (num[i - 1] == 3) {
					m_path [i - 1].transform.Find ("lineR").Find ("L").gameObject.SetActive (false);
				} else {
					m_path [i - 1].transform.Find ("lineD").Find ("L").gameObject.SetActive (false);
				}
			}
		}
	}

    /// <summary>
    /// Resets the step counter and starts the button chain; Loop and MoveRect1 call each other
    /// until every button has moved.
    /// </summary>
    void MoveRect() {
		m_clickNum = 0;
		Loop ();
    }

	void Loop() {

		if (m_clickNum < m_clickButton.Count) {
			m_moveRect = m_clickButton [m_clickNum];
			StartCoroutine (MoveRect1 ());
		} else {
			// With no buttons the round ends at once as failed.
			m_currentTestIsCorrect = false;
			Finish ();
		}
	}

	/// <summary>
	/// Animates one step: the current button shrinks and slides over 1 s from its route tile to the
	/// neighbour its name gives, and the 1.1 s wait lets the tween finish before the next step.
	/// </summary>
	IEnumerator MoveRect1() {
		int name = int.Parse (m_path [m_clickNum].name);

		iTween.ScaleTo (m_moveRect, iTween.Hash ("x", 0.6f, "y", 0.6f, "easeType", "linear", "time", 1f));
		// U and D shift y by one tile spacing and L and R shift x, matching the ±1 and ±10 name
		// steps used to build the path.
		if (m_moveRect.name == "U") {
			name += 1;
			iTween.MoveTo (m_moveRect, iTween.Hash ("x", m_path [m_clickNum].transform.position.x, "y", m_path [m_clickNum].transform.position.y+m_rectSize, "easeType", "linear", "time", 1f));
		} else if (m_moveRect.name == "D") {
			name -= 1;
			iTween.MoveTo (m_moveRect, iTween.Hash ("x", m_path [m_clickNum].transform.position.x, "y", m_path [m_clickNum].transform.position.y-m_rectSize, "easeType", "linear", "time", 1f));
		} else if(m_moveRect.name == "L"){
			name -= 10;
			iTween.MoveTo (m_moveRect, iTween.Hash ("x", m_path [m_clickNum].transform.position.x-m_rectSize, "y", m_path [m_clickNum].transform.position.y, "easeType", "linear", "time", 1f));
		} else {
			name += 10;
			iTween.MoveTo (m_moveRect, iTween.Hash ("x", m_path [m_clickNum].transform.position.x+m_rectSize, "y", m_path [m_clickNum].transform.position.y, "easeType", "linear", "time", 1f));
		}

		yield return new WaitForSeconds (1.1f);

		m_clickNum++;

		if (m_clickNum == m_clickButton.Count) {
			
			// After the last button, m_play walks m_path tiles 1–6 at 0.25 s each, 1.5 s in all.
			for (int i = 1; i < m_path.Count; i++) {
				iTween.MoveTo (m_play, iTween.Hash ("x", m_path [i].transform.position.x, "y", m_path [i].transform.position.y, "easeType", "linear", "time", 0.25f));
				yield return new WaitForSeconds (0.25f);
			}

			// m_clickNum now equals the button count, 6, which is m_path's last index and so the
			// route's end tile; it is compared by name with the marker's parent tile.
			if (m_path [m_clickNum].name != m_MuBiao.transform.parent.name) {
				m_currentTestIsCorrect = false;
			}

			// The round fails if the end tile differs or the round was redone.
			if (!m_currentTestIsCorrect) {
				
				yield return new WaitForSeconds (0.5f);

				iTween.MoveTo (m_parent, iTween.Hash ("y", 1.75f, "easeType", "linear", "time", 0.5f));
				// m_play is detached so it can tween to its own y while m_parent slides up, then
				// reattached so the next Destroy of m_parent removes it.
				m_play.transform.parent = null;
				iTween.MoveTo (m_play, iTween.Hash ("y", -5.06f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				m_play.transform.SetParent (m_parent.transform);
				p_beaconMiddle.transform.position = new Vector3 (m_play.transform.position.x-0.1f, 0.0f);

				Finish ();
			} else {
				
				m_currentTestIsCorrect = true;

				iTween.MoveTo (m_parent, iTween.Hash ("y", 1.75f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);

				Finish ();
			}
		} else {
			// Not the last step: continue the chain with the next button.
			Loop ();
		}
	}
}
