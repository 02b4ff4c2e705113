/*
 * Runs a grid-folding puzzle on a 9 by 9 board of cells, found by the child path "row/column",
 * where each cell holds a coloured circle and a white target circle. A move in one of eight
 * directions mirrors every coloured circle across the line just past the shape's edge; it fails if
 * any mirrored circle misses a white target, and a queued sequence also fails if any original
 * target stays white. Start loads the prefabs, fills the puzzle tables and the shuffled play
 * order, then BuildSectionUI lays out the board. Input passes from MouseActions through
 * MouseEnter, MouseDown and MouseExit, which either start a single move or queue moves under
 * LeftGo behind a Start button. StartAnimation runs each move as JudgeAbleToRun, which refills the
 * shared cell lists, followed by MoveCircleOfTrue or MoveCircleOfFalse, which read those same
 * lists, so the two must stay paired per move. Finish reports the result, and NewTest tears the
 * board down and rebuilds it for m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LOSBigSeedManager : SectionManager {

	/// <summary>
	/// Colour names; each is the name of a child of ButtonPrefab and of its State template, and the
	/// suffix of a sprite holder in RightPrefab, so "Red" selects the child "SpriteRed".
	/// </summary>
	private string[] colorArr = new string[]{"Red","Green","Purple"};

	private GameObject LeftGo;
	private GameObject buttonGo;
	private GameObject rightGo;
	private GameObject barGo;
	private GameObject groundGo;
	/// <summary>
	/// Set by JudgeAbleToRun whenever a mirrored position falls outside rows or columns 1 to 9. It
	/// makes MoveCircleOfFalse shrink the board first and StartAnimation wait 4 s instead of 3.
	/// Only BuildSectionUI clears it.
	/// </summary>
	private bool isScale;

	private GameObject LeftPrefab;
	private GameObject RightPrefab;
	private GameObject ButtonPrefab;
	private GameObject BarBgPrefab;
	private GameObject GroundPrefab;

	/// <summary>
	/// Play order for levels 0 and 1: a permutation of puzzle indices 0 to 6, read at position
	/// m_currentTest.
	/// </summary>
	private int[] numArr;
	private int m_currentTest;  
	/// <summary>
	/// Board cells that currently hold an active coloured circle (above level 1, only those of the
	/// move's colour), in row-then-column scan order; each JudgeAbleToRun call rebuilds it.
	/// </summary>
	private List<GameObject> colorGoList1 = new List<GameObject>(); 
	/// <summary>
	/// Target cells of the last judged move that hold an active white circle; after a successful
	/// move it has one entry per colorGoList1 entry, in the same order.
	/// </summary>
	private List<GameObject> whitwGoList1 = new List<GameObject>(); 
	/// <summary>
	/// Queued moves, as instances placed under LeftGo and named after the direction, with
	/// "&amp;colour" added above level 1; capped at 9.
	/// </summary>
	private List<GameObject> buttonStateGoList = new List<GameObject>();
	/// <summary>
	/// The computed target cell for every entry of colorGoList1, valid or not, at the same index;
	/// MoveCircleOfFalse flies each clone to its entry here.
	/// </summary>
	private List<GameObject> falseCircleList = new List<GameObject>();
	/// <summary>
	/// Every cell that started the test with a white circle; after a sequence succeeds, any of them
	/// still showing its white circle makes the test incorrect.
	/// </summary>
	private List<GameObject> originalWhiteCircleList = new List<GameObject>();
	/// <summary>
	/// Coloured-circle layouts for levels 0 and 1 as (column, row) pairs; 14 tables, with level L
	/// using indices 7L to 7L+6.
	/// </summary>
	private List<Vector2[]> colorGoList = new List<Vector2[]>();
	/// <summary>
	/// White-target layouts as (column, row) pairs: indices 0 to 13 pair with colorGoList, and
	/// indices 14 to 21 belong to the eight tests above level 1.
	/// </summary>
	private List<Vector2[]> whiteGoList = new List<Vector2[]>();
	/// <summary>
	/// Red, green and purple layouts for levels above 1, indexed by test number; purple has a
	/// single table, used only on test 7.
	/// </summary>
	private List<Vector2[]> redGoList = new List<Vector2[]>();
	private List<Vector2[]> greenGoList = new List<Vector2[]>();
	private List<Vector2[]> purpleGoList = new List<Vector2[]>();
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Tests per level: 7 for levels 0 and 1, raised to 8 by InitGameVariables above level 1; the
	/// progress fraction divides by it.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Blocks all input from the moment StartAnimation begins until BuildSectionUI rebuilds the
	/// board.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;

	/// <summary>
	/// The order matters: LoadAssetBundle reads p_assetBundle to get the prefabs, and
	/// InitGameVariables fills the puzzle tables and numArr. Only after both can BuildSectionUI
	/// instantiate and index them, with m_currentTest reset to 0.
	/// </summary>
	void Start () {
		BuildCommonUI ();
		LoadAssetBundle ();
		InitAllfont ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Loads the five prefabs by name. RightPrefab serves both as the source of the "Right" board
	/// and as the holder of the per-colour circle sprites.
	/// </summary>
	protected override void LoadAssetBundle(){
		LeftPrefab = p_assetBundle.LoadAsset<GameObject> ("section4_LeftPrefab");
		RightPrefab = p_assetBundle.LoadAsset<GameObject> ("section4_RightPrefab1");
		ButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("section4_ButtonPrefab");
		BarBgPrefab = p_assetBundle.LoadAsset<GameObject> ("section4_BarBg");
		GroundPrefab = p_assetBundle.LoadAsset<GameObject> ("section4_Ground");
	}
	/// <summary>
	/// Reads the current level, fills every puzzle table, shuffles the play order for levels 0 and
	/// 1 and sets the test count. The order of the Add calls is what defines each table's index.
	/// </summary>
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		// Each Vector2 is (column, row); BuildSectionUI turns it into the child path "row/column",
		// so (3,4) names cell "4/3".
		Vector2[] v2_1 = new Vector2[]{ new Vector2 (3, 4), new Vector2 (4, 4), new Vector2 (4, 5), new Vector2 (4, 6), new Vector2 (4, 7),
		};
		colorGoList.Add (v2_1);
		Vector2[] v2_2 = new Vector2[]{ new Vector2 (5, 4), new Vector2 (5, 5), new Vector2 (5, 6), new Vector2 (5, 7), new Vector2 (6, 4),
		};
		whiteGoList.Add (v2_2);
		Vector2[] v2_3 = new Vector2[]{ new Vector2 (3, 5), new Vector2 (3, 6), new Vector2 (3, 7), new Vector2 (4, 5), new Vector2 (4, 6),
		};
		colorGoList.Add (v2_3);
		Vector2[] v2_4 = new Vector2[]{ new Vector2 (5, 3), new Vector2 (5, 4), new Vector2 (6, 3), new Vector2 (6, 4), new Vector2 (7, 3),
		};
		whiteGoList.Add (v2_4);
		Vector2[] v2_5 = new Vector2[]{ new Vector2 (3, 5), new Vector2 (4, 5), new Vector2 (5, 5), new Vector2 (6, 5), new Vector2 (7, 5),
			new Vector2 (4, 6), new Vector2 (6, 6), new Vector2 (5, 7),
		};
		colorGoList.Add (v2_5);
		Vector2[] v2_6 = new Vector2[]{ new Vector2 (3, 4), new Vector2 (4, 4), new Vector2 (5, 4), new Vector2 (6, 4), new Vector2 (7, 4),
			new Vector2 (4, 3), new Vector2 (6, 3), new Vector2 (5, 2),
		};
		whiteGoList.Add (v2_6);
		Vector2[] v2_7 = new Vector2[]{ new Vector2 (5, 3), new Vector2 (5, 4), new Vector2 (5, 5), new Vector2 (5, 6), new Vector2 (6, 7),
			new Vector2 (7, 8),
		};
		colorGoList.Add (v2_7);
		Vector2[] v2_8 = new Vector2[]{ new Vector2 (4, 3), new Vector2 (4, 4), new Vector2 (4, 5), new Vector2 (4, 6), new Vector2 (3, 7), 
			new Vector2 (2, 8),
		};
		whiteGoList.Add (v2_8);
		Vector2[] v2_9 = new Vector2[]{ new Vector2 (3, 2), new Vector2 (4, 2), new Vector2 (5, 2), new Vector2 (6, 2), new Vector2 (4, 3),
			new Vector2 (7, 3), new Vector2 (5, 4), new Vector2 (6, 4), new Vector2 (7, 4), new Vector2 (8, 4),
		};
		colorGoList.Add (v2_9);
		Vector2[] v2_10 = new Vector2[]{ new Vector2 (2, 3), new Vector2 (2, 4), new Vector2 (2, 5), new Vector2 (2, 6), new Vector2 (3, 4), 
			new Vector2 (3, 7), new Vector2 (4, 5), new Vector2 (4, 6), new Vector2 (4, 7), new Vector2 (4, 8),
		};
		whiteGoList.Add (v2_10);
		Vector2[] v2_11 = new Vector2[]{ new Vector2 (2, 3), new Vector2 (4, 3), new Vector2 (5, 3), new Vector2 (6, 3),
		};
		colorGoList.Add (v2_11);
		Vector2[] v2_12 = new Vector2[]{ new Vector2 (7, 8), new Vector2 (7, 4), new Vector2 (7, 5), new Vector2 (7, 6),
		};
		whiteGoList.Add (v2_12);
		Vector2[] v2_13 = new Vector2[]{ new Vector2 (5, 6), new Vector2 (5, 7),
		};
		colorGoList.Add (v2_13);
		Vector2[] v2_14 = new Vector2[]{ new Vector2 (3, 5), new Vector2 (4, 5), new Vector2 (6, 5), new Vector2 (7, 5), new Vector2 (5, 3),
			new Vector2 (5, 4),
		};
		whiteGoList.Add (v2_14);
		Vector2[] v2_15 = new Vector2[]{ new Vector2 (3, 6), new Vector2 (4, 5),
		};
		colorGoList.Add (v2_15);
		Vector2[] v2_16 = new Vector2[]{ new Vector2 (2, 5), new Vector2 (3, 4), new Vector2 (5, 5), new Vector2 (6, 4), new Vector2 (6, 6), new Vector2 (7, 5),
		};
		whiteGoList.Add (v2_16);
		Vector2[] v2_17 = new Vector2[]{ new Vector2 (7, 4), new Vector2 (8, 4),
		};
		colorGoList.Add (v2_17);
		Vector2[] v2_18 = new Vector2[]{ new Vector2 (4, 4), new Vector2 (3, 4), new Vector2 (5, 5), new Vector2 (5, 6), new Vector2 (6, 6), new Vector2 (6, 5),
		};
		whiteGoList.Add (v2_18);
		Vector2[] v2_19 = new Vector2[]{ new Vector2 (2, 7), new Vector2 (3, 7),
		};
		colorGoList.Add (v2_19);
		Vector2[] v2_20 = new Vector2[]{ new Vector2 (2, 2), new Vector2 (3, 2), new Vector2 (4, 3), new Vector2 (4, 4), new Vector2 (4, 5),
			new Vector2 (4, 6), new Vector2 (5, 3), new Vector2 (5, 4), new Vector2 (5, 5), new Vector2 (5, 6), new Vector2 (6, 2),
			new Vector2 (6, 7), new Vector2 (7, 2), new Vector2 (7, 7),
		};
		whiteGoList.Add (v2_20);
		Vector2[] v2_21 = new Vector2[]{ new Vector2 (3, 4), new Vector2 (4, 3), new Vector2 (4, 4),
		};
		colorGoList.Add (v2_21);
		Vector2[] v2_22 = new Vector2[]{ new Vector2 (3, 5), new Vector2 (4, 5), new Vector2 (4, 6), new Vector2 (5, 3), new Vector2 (5, 4),
			new Vector2 (5, 5), new Vector2 (5, 6), new Vector2 (6, 4), new Vector2 (6, 5),
		};
		whiteGoList.Add (v2_22);
		Vector2[] v2_23 = new Vector2[]{ new Vector2 (3, 4), new Vector2 (3, 3), new Vector2 (4, 5),
		};
		colorGoList.Add (v2_23);
		Vector2[] v2_24 = new Vector2[]{ new Vector2 (3, 7), new Vector2 (3, 8), new Vector2 (4, 6), new Vector2 (5, 5), new Vector2 (5, 6),
			new Vector2 (6, 3), new Vector2 (6, 4), new Vector2 (6, 7), new Vector2 (6, 8),
		};
		whiteGoList.Add (v2_24);
		Vector2[] v2_25 = new Vector2[]{ new Vector2 (3, 4), new Vector2 (4, 3),
		};
		colorGoList.Add (v2_25);
		Vector2[] v2_26 = new Vector2[]{ new Vector2 (2, 3), new Vector2 (2, 6), new Vector2 (3, 2), new Vector2 (3, 5), new Vector2 (3, 7),
			new Vector2 (4, 6), new Vector2 (5, 3), new Vector2 (5, 6), new Vector2 (6, 2), new Vector2 (6, 4), new Vector2 (6, 5),
			new Vector2 (6, 7), new Vector2 (7, 3), new Vector2 (7, 6),
		};
		whiteGoList.Add (v2_26);
		Vector2[] v2_27 = new Vector2[]{ new Vector2 (5, 6), new Vector2 (6, 5),
		};
		colorGoList.Add (v2_27);
		Vector2[] v2_28 = new Vector2[]{ new Vector2 (3, 1), new Vector2 (3, 4), new Vector2 (3, 5), new Vector2 (3, 8), new Vector2 (4, 2),
			new Vector2 (4, 3), new Vector2 (4, 6), new Vector2 (4, 7), new Vector2 (5, 2), new Vector2 (5, 3), new Vector2 (5, 7),
			new Vector2 (6, 1), new Vector2 (6, 4), new Vector2 (6, 8),
		};
		whiteGoList.Add (v2_28);

		// From here on, each test above level 1 adds one red, one green and one white table, so
		// all three lists share the test index.
		Vector2[] v2_29 = new Vector2[]{ new Vector2 (4, 3), new Vector2 (5, 4),
		};
		Vector2[] v2_30 = new Vector2[]{ new Vector2 (4, 5),
		};
		Vector2[] v2_31 = new Vector2[]{ new Vector2 (4, 4), new Vector2 (5, 6), new Vector2 (6, 5), new Vector2 (6, 6), new Vector2 (7, 6),
		};
		redGoList.Add (v2_29);
		greenGoList.Add (v2_30);
		whiteGoList.Add (v2_31);
		Vector2[] v2_32 = new Vector2[]{ new Vector2 (5, 4), new Vector2 (5, 5), new Vector2 (6, 5),
		};
		Vector2[] v2_33 = new Vector2[]{ new Vector2 (5, 6),
		};
		Vector2[] v2_34 = new Vector2[]{ new Vector2 (3, 5), new Vector2 (4, 4), new Vector2 (4, 5), new Vector2 (4, 6),
		};
		redGoList.Add (v2_32);
		greenGoList.Add (v2_33);
		whiteGoList.Add (v2_34);
		Vector2[] v2_35 = new Vector2[]{ new Vector2 (3, 4), new Vector2 (4, 5),
		};
		Vector2[] v2_36 = new Vector2[]{ new Vector2 (4, 4), new Vector2 (5, 4),
		};
		Vector2[] v2_37 = new Vector2[]{ new Vector2 (5, 5), new Vector2 (6, 4), new Vector2 (6, 5), new Vector2 (6, 6),
		};
		redGoList.Add (v2_35);
		greenGoList.Add (v2_36);
		whiteGoList.Add (v2_37);
		Vector2[] v2_38 = new Vector2[]{ new Vector2 (5, 4), new Vector2 (5, 5),
		};
		Vector2[] v2_39 = new Vector2[]{ new Vector2 (4, 6), new Vector2 (5, 6),
		};
		Vector2[] v2_40 = new Vector2[]{ new Vector2 (4, 7), new Vector2 (4, 4), new Vector2 (4, 5), new Vector2 (5, 7), new Vector2 (6, 6), new Vector2 (6, 7), 
			new Vector2 (7, 6), new Vector2 (7, 7),
		};
		redGoList.Add (v2_38);
		greenGoList.Add (v2_39);
		whiteGoList.Add (v2_40);
		Vector2[] v2_41 = new Vector2[]{ new Vector2 (5, 3), new Vector2 (5, 4),
		};
		Vector2[] v2_42 = new Vector2[]{ new Vector2 (6, 5),
		};
		Vector2[] v2_43 = new Vector2[]{ new Vector2 (3, 5), new Vector2 (4, 3), new Vector2 (4, 4), new Vector2 (4, 5), new Vector2 (5, 5),
		};
		redGoList.Add (v2_41);
		greenGoList.Add (v2_42);
		whiteGoList.Add (v2_43);
		Vector2[] v2_44 = new Vector2[]{ new Vector2 (5, 5), new Vector2 (5, 6),
		};
		Vector2[] v2_45 = new Vector2[]{ new Vector2 (5, 2), new Vector2 (5, 3), new Vector2 (5, 4), new Vector2 (6, 5), new Vector2 (7, 5),
			new Vector2 (8, 5),
		};
		Vector2[] v2_46 = new Vector2[]{ new Vector2 (1, 5), new Vector2 (2, 4), new Vector2 (2, 5), new Vector2 (3, 4), new Vector2 (3, 5),
			new Vector2 (4, 2), new Vector2 (4, 3), new Vector2 (4, 4), new Vector2 (4, 5), new Vector2 (4, 6), new Vector2 (6, 4),
			new Vector2 (7, 4),
		};
		redGoList.Add (v2_44);
		greenGoList.Add (v2_45);
		whiteGoList.Add (v2_46);
		Vector2[] v2_47 = new Vector2[]{ new Vector2 (4, 4),
		};
		Vector2[] v2_48 = new Vector2[]{ new Vector2 (5, 2), new Vector2 (5, 3), new Vector2 (5, 4), new Vector2 (6, 4), new Vector2 (7, 4),
		};
		Vector2[] v2_49 = new Vector2[]{ new Vector2 (2, 5), new Vector2 (3, 5), new Vector2 (4, 3), new Vector2 (4, 5), new Vector2 (4, 6),
			new Vector2 (4, 7), new Vector2 (5, 5), new Vector2 (6, 5),
		};
		redGoList.Add (v2_47);
		greenGoList.Add (v2_48);
		whiteGoList.Add (v2_49);
		Vector2[] v2_50 = new Vector2[]{ new Vector2 (5, 5), new Vector2 (5, 6),
		};
		Vector2[] v2_51 = new Vector2[]{ new Vector2 (7, 3), new Vector2 (7, 4), new Vector2 (7, 5), new Vector2 (7, 6), new Vector2 (7, 7),
		};
		Vector2[] v2_52 = new Vector2[]{ new Vector2 (4, 5),
		};
		Vector2[] v2_53 = new Vector2[]{ new Vector2 (2, 7), new Vector2 (3, 4), new Vector2 (3, 7), new Vector2 (4, 4), new Vector2 (4, 6),
			new Vector2 (6, 3), new Vector2 (6, 4), new Vector2 (6, 5), new Vector2 (6, 6), new Vector2 (6, 7),
		};
		redGoList.Add (v2_50);
		greenGoList.Add (v2_51);
		// The last test also gets a purple layout, the only purple table.
		purpleGoList.Add (v2_52);
		whiteGoList.Add (v2_53);


		// Sized while m_maxTest is still 7, so it always has 7 slots. Above level 1 it stays all
		// zeros and no puzzle is chosen from it.
		numArr = new int[m_maxTest];
		int[] numbSource = new int[]{ 0, 1, 2, 3, 4, 5, 6 };
		// Partial Fisher-Yates shuffle: each step draws from the still-unused front part of
		// numbSource and swaps the pick into the slot just past it, so numArr becomes a
		// permutation of 0 to 6 with no repeats.
		if (m_currentLevel == 0 || m_currentLevel == 1) {
			for (int i = 0; i < numbSource.Length; ++i) {
				// Example: at i = 0 with rnd = 2, numArr[0] becomes 2 and slots 2 and 6 swap,
				// giving 0,1,6,3,4,5,2; the next draw uses only indices 0 to 5.
				int rnd = UnityEngine.Random.Range (0, numbSource.Length - i);
				numArr [i] = numbSource [rnd];
				int temp = numbSource [numbSource.Length - i - 1];
				numbSource [numbSource.Length - i - 1] = numbSource [rnd];
				numbSource [rnd] = temp;
			}
		}
		// Tests above level 1 come from the eight red/green/white triples instead.
		if (m_currentLevel > 1) {
			m_maxTest = 8;
		}

	}
	private void InitAllfont(){
	}
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale){
	}
	/// <summary>
	/// Creates a fresh board for m_currentTest. It resets the animation and scale flags,
	/// instantiates the scene pieces, switches on the circles of the chosen layout and builds the
	/// colour buttons. It relies on NewTest having destroyed the previous pieces and cleared the
	/// per-test lists.
	/// </summary>
	protected override void BuildSectionUI(){
		p_player.transform.localPosition = new Vector3 (-9f, -0.12f, 0f);
		p_player.transform.GetComponent<SpriteRenderer> ().sortingOrder = 5;
		m_duringAnimation = false;
		isScale = false;
		groundGo = GameObject.Instantiate (GroundPrefab);
		LeftGo = GameObject.Instantiate (LeftPrefab);
		barGo = GameObject.Instantiate (BarBgPrefab);
		// Only the "Right" child is cloned; RightPrefab itself stays loaded as the store of circle
		// sprites read later.
		rightGo = GameObject.Instantiate (RightPrefab.transform.Find ("Right").gameObject);
		rightGo.transform.position = new Vector3 (0.3f, -0.35f, 0);
		if (m_currentLevel == 0 || m_currentLevel == 1) {
			// Example: level 1 with numArr[m_currentTest] = 3 gives index 10, with colours from
			// v2_21 and whites from v2_22.
			Vector2[] colorTemp = colorGoList [numArr [m_currentTest] + 7 * m_currentLevel];
			Vector2[] whiteTemp = whiteGoList [numArr [m_currentTest] + 7 * m_currentLevel];
			for (int i = 0; i < colorTemp.Length; i++) {
				// Vector2.y is the row and .x the column; a whole float such as 4f prints as "4",
				// which matches the child names.
				rightGo.transform.Find (colorTemp [i].y.ToString () + "/" + colorTemp [i].x.ToString () + "/ColorCircle").gameObject.SetActive (true);
			}
			for (int i = 0; i < whiteTemp.Length; i++) {
				rightGo.transform.Find (whiteTemp [i].y.ToString () + "/" + whiteTemp [i].x.ToString () + "/WhiteCircle").gameObject.SetActive (true);
				// The cell itself is stored, not its WhiteCircle, so later checks can look up both
				// of its circles.
				originalWhiteCircleList.Add (rightGo.transform.Find (whiteTemp [i].y.ToString () + "/" + whiteTemp [i].x.ToString ()).gameObject);
			}
			if (m_currentLevel == 0 || m_currentLevel == 1) {
				// One colour is picked at random for the whole test. The button clone is named
				// after it so MouseDown can find the matching "State/colour" template.
				int randomNum = UnityEngine.Random.Range (0, 3);
				buttonGo = GameObject.Instantiate (ButtonPrefab.transform.Find (colorArr [randomNum]).gameObject);
				buttonGo.transform.position = new Vector3 (buttonGo.transform.position.x, 0, 0);
				buttonGo.name = colorArr [randomNum];
				// Tints every cell's coloured circle with the chosen sprite, active or not, so
				// circles that a move switches on later already show that colour. The active ones
				// are gathered into colorGoList1, which JudgeAbleToRun rebuilds anyway before each
				// move.
				for (int i = 1; i < 10; i++) {
					for (int j = 1; j < 10; j++) {
						rightGo.transform.Find (i.ToString () + "/" + j.ToString () + "/ColorCircle").GetComponent<SpriteRenderer> ().sprite = 
							RightPrefab.transform.Find ("Sprite" + colorArr [randomNum]).GetComponent<SpriteRenderer> ().sprite;
						if (rightGo.transform.Find (i.ToString () + "/" + j.ToString () + "/ColorCircle").gameObject.activeSelf) {
							colorGoList1.Add (rightGo.transform.Find (i.ToString () + "/" + j.ToString ()).gameObject);
						}
					}
				}
			}
		} else {
			// Above level 1 the whole button prefab is used, with its State templates and purple
			// group hidden.
			buttonGo = GameObject.Instantiate (ButtonPrefab);
			buttonGo.transform.Find ("State").gameObject.SetActive (false);
			buttonGo.transform.Find ("Purple").gameObject.SetActive (false);
			Vector2[] redTemp = redGoList [m_currentTest];
			Vector2[] greenTemp = greenGoList [m_currentTest];
			// White tables for these levels start at index 14, after the 14 tables of levels 0 and
			// 1.
			Vector2[] whiteTemp = whiteGoList [14+m_currentTest];
			foreach(Vector2 item in redTemp){
				rightGo.transform.Find (item.y.ToString () + "/" + item.x.ToString () + "/ColorCircle").GetComponent<SpriteRenderer> ().sprite = 
					RightPrefab.transform.Find ("SpriteRed").GetComponent<SpriteRenderer> ().sprite;
				rightGo.transform.Find (item.y.ToString () + "/" + item.x.ToString () + "/ColorCircle").gameObject.SetActive (true);
			}
			foreach(Vector2 item in greenTemp){
				rightGo.transform.Find (item.y.ToString () + "/" + item.x.ToString () + "/ColorCircle").GetComponent<SpriteRenderer> ().sprite = 
					RightPrefab.transform.Find ("SpriteGreen").GetComponent<SpriteRenderer> ().sprite;
				rightGo.transform.Find (item.y.ToString () + "/" + item.x.ToString () + "/ColorCircle").gameObject.SetActive (true);
			}
			for (int i = 0; i < whiteTemp.Length; i++) {
				rightGo.transform.Find (whiteTemp [i].y.ToString () + "/" + whiteTemp [i].x.ToString () + "/WhiteCircle").gameObject.SetActive (true);
				originalWhiteCircleList.Add (rightGo.transform.Find (whiteTemp [i].y.ToString () + "/" + whiteTemp [i].x.ToString ()).gameObject);
			}
			// Test 7 is the eighth and last test here, since m_maxTest is 8, and it is the only
			// one that adds purple circles and shows the purple buttons.
			if (m_currentTest == 7) {
				buttonGo.transform.Find ("Purple").gameObject.SetActive (true);
				Vector2[] purpleTemp = purpleGoList [0];
				foreach(Vector2 item in purpleTemp){
					rightGo.transform.Find (item.y.ToString () + "/" + item.x.ToString () + "/ColorCircle").GetComponent<SpriteRenderer> ().sprite = 
						RightPrefab.transform.Find ("SpritePurple").GetComponent<SpriteRenderer> ().sprite;
					rightGo.transform.Find (item.y.ToString () + "/" + item.x.ToString () + "/ColorCircle").gameObject.SetActive (true);
				}
			}
		}
	}
	private GameObject m_obj;
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tablet input: a press highlights the sender and records it in m_obj, and only a release on
	/// that same object counts as a click. Example: press on Up, slide off, then release; the exit
	/// clears m_obj, so the release does nothing.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString){
		if (eventString == "down") {
			MouseEnter (sender);
		}
		if (eventString == "up" && m_obj == sender) {
			m_obj = null;
			MouseDown (sender);
		}
		if (eventString == "exit" && m_obj == sender) {
			MouseExit (sender);	
		}
	}
	/// <summary>
	/// Filters every pointer event. Nothing is handled while an animation runs or when p_blocked is
	/// set; the redo button restarts the test, and the rest goes to the tablet or desktop handlers.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked)
			return;
		// A press on p_redo rebuilds the current puzzle; the event still continues through the
		// checks below.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		// Clicks on status-bar children stop here, after the base class has received them.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {
			// Desktop input maps enter and down directly; every other event clears the highlight.
			if (eventString == "enter") {
				MouseEnter (sender);
			} else if (eventString == "down") {
				MouseDown (sender);
			} else {
				MouseExit (sender);
			}
		}
	}
	private bool m_isDown;
	/// <summary>
	/// Handles a click. A sender under LeftGo starts the animation, and a direction button directly
	/// under the level 0 or 1 button either runs at once or is queued. Any other sender is treated
	/// as a direction button inside a colour group and is queued with its colour. Every path ends
	/// by clearing the hover highlight.
	/// </summary>
	private void MouseDown(GameObject sender){
		if (sender.transform.parent == LeftGo.transform) {
			sender.transform.GetComponent<BoxCollider2D> ().enabled = false;
			// Above level 1, the green group's buttons stop taking clicks once a run starts.
			if (m_currentLevel > 1) {
				foreach (Transform item in buttonGo.transform.Find("Green")) {
					item.GetComponent<BoxCollider2D> ().enabled = false;
				}
			}
			StartCoroutine (StartAnimation (sender));
		} else if (sender.transform.parent == buttonGo.transform) {
			// Level 0 runs a single move immediately, except for the puzzle at index 6, which,
			// like level 1, needs a queued sequence.
			if (m_currentLevel == 0 && numArr [m_currentTest] != 6) {
				GameObject employeeGo;
				employeeGo = GameObject.Instantiate (ButtonPrefab.transform.Find ("State/" + (sender.transform.parent).name).gameObject);
				employeeGo.transform.position = new Vector3 (-4.4f, 4.4f, 0);
				employeeGo.transform.Find (sender.name).gameObject.SetActive (true);
				employeeGo.name = sender.name;
				employeeGo.transform.parent = LeftGo.transform;
				StartCoroutine (StartAnimation (sender));
			} else if (buttonStateGoList.Count < 9) {
				GameObject employeeGo;
				employeeGo = GameObject.Instantiate (ButtonPrefab.transform.Find ("State/" + (sender.transform.parent).name).gameObject);
				// Each entry sits 1.4 units below the last: the third one (Count 2) goes to y =
				// 4.4 - 2.8 = 1.6.
				employeeGo.transform.position = new Vector3 (-4.4f, 4.4f-buttonStateGoList.Count*1.4f, 0);
				employeeGo.transform.Find (sender.name).gameObject.SetActive (true);
				employeeGo.name = sender.name;
				employeeGo.transform.parent = LeftGo.transform;
				buttonStateGoList.Add (employeeGo);
				// The Start button appears only when the second move is queued.
				if (buttonStateGoList.Count == 2) {
					LeftGo.transform.Find ("Start").gameObject.SetActive (true);
				}
			}
		} else {
			// Reparents the sender's colour group under buttonGo, then queues the move like the
			// branch above.
			GameObject employeeGo;
			Transform tranTemp = buttonGo.transform;
			sender.transform.parent.parent = tranTemp;
			if (tranTemp && buttonStateGoList.Count < 9) {
				employeeGo = GameObject.Instantiate (ButtonPrefab.transform.Find ("State/" + (sender.transform.parent).name).gameObject);
				employeeGo.transform.position = new Vector3 (-4.4f, 4.4f-buttonStateGoList.Count*1.4f, 0);
				employeeGo.transform.Find (sender.name).gameObject.SetActive (true);
				// The name is "direction&colour", such as "Up&Red"; JudgeAbleToRun and the
				// animations split it on '&' so that only that colour folds.
				employeeGo.name = sender.name+"&"+(sender.transform.parent).name;
				employeeGo.transform.parent = LeftGo.transform;
				buttonStateGoList.Add (employeeGo);
				if (buttonStateGoList.Count == 2) {
					LeftGo.transform.Find ("Start").gameObject.SetActive (true);
				}
			}
		}
		MouseExit (sender);
	}
	/// <summary>
	/// Clears the hover state. Entries under LeftGo show hovering with an "Enter" child, and other
	/// buttons show it through their own SpriteRenderer.
	/// </summary>
	private void MouseExit(GameObject sender){
		m_isDown = false;
		m_obj = null;
		if (sender.transform.parent == LeftGo.transform) {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
		} else {
			sender.transform.GetComponent<SpriteRenderer> ().enabled = false;
		}
	}
	/// <summary>
	/// Counterpart of MouseExit; it also records the sender so that a tablet release can be matched
	/// to it.
	/// </summary>
	private void MouseEnter(GameObject sender){
		m_isDown = true;
		m_obj = sender;
		if (sender.transform.parent == LeftGo.transform) {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
		} else {
			sender.transform.GetComponent<SpriteRenderer> ().enabled = true;
		}
	}
	/// <summary>
	/// Plays the single or queued moves and decides the result. It sets m_duringAnimation and never
	/// clears it, so input stays blocked until BuildSectionUI runs again. Each move is judged by
	/// JudgeAbleToRun and animated with the lists it just filled.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender){
		m_duringAnimation = true;
		// Single-move mode: success rests only on the one move landing on white targets, with no
		// check for targets left white.
		if (m_currentLevel == 0 && numArr [m_currentTest] != 6) {
			m_currentTestIsCorrect = JudgeAbleToRun (sender.name);
			if (m_currentTestIsCorrect) {
				StartCoroutine (MoveCircleOfTrue (sender.name));
				yield return new WaitForSeconds (1);
				groundGo.transform.parent = rightGo.transform;
				// The ground is parented to the board first so that the 0.7-unit rise carries it
				// along.
				iTween.MoveTo (rightGo, iTween.Hash ("y", rightGo.transform.position.y + 0.7f, "easeType", "Linear", "time", 0.5f));
				p_player.transform.position = new Vector3 (-4.84f, -4.3f, 0);
				yield return new WaitForSeconds (0.5f);
				Finish ();
			} else {
				StartCoroutine (MoveCircleOfFalse (sender.name));
				// MoveCircleOfFalse takes 1.8 s before its final 1 s drop, plus 1 s of board
				// shrinking when isScale is set, so the 3 s or 4 s wait covers it: 2.8 < 3 and 3.8
				// < 4.
				if (isScale) {
					yield return new WaitForSeconds (4);
				} else {
					yield return new WaitForSeconds (3);
				}
				Finish ();
			}
		}else if (m_currentLevel < 2) {
			m_currentTestIsCorrect = true;
			bool _continue = true;
			for (int i = 0; i < buttonStateGoList.Count; i++) {
				_continue = JudgeAbleToRun (buttonStateGoList [i].name);
				if (!_continue) {
					StartCoroutine (MoveCircleOfFalse (buttonStateGoList [i].name));
					if (isScale) {
						yield return new WaitForSeconds (4);
					} else {
						yield return new WaitForSeconds (3);
					}
					break;
	
				} else {
					StartCoroutine (MoveCircleOfTrue (buttonStateGoList [i].name));
					// The 1.5 s outlasts the 1 s MoveCircleOfTrue, which keeps reading
					// colorGoList1 and whitwGoList1 and only colours the targets at its end.
					// Judging earlier would replace those lists mid-animation and miss the new
					// circles.
					yield return new WaitForSeconds (1.5f);
				}
			}

			if (_continue == false) {
				m_currentTestIsCorrect = false;
				Finish ();
			} else {
				// Every move landed, but the test still fails if any original target is still
				// white.
				foreach(GameObject item in originalWhiteCircleList){
					if (item.transform.Find ("WhiteCircle").gameObject.activeSelf) {
						m_currentTestIsCorrect = false;
					}
				}
			
				if (m_currentTestIsCorrect) {
					groundGo.transform.parent = rightGo.transform;
					iTween.MoveTo (rightGo, iTween.Hash ("y", rightGo.transform.position.y + 0.7f, "easeType", "Linear", "time", 0.5f));
					p_player.transform.position = new Vector3 (-4.84f, -4.3f, 0);
					yield return new WaitForSeconds (0.5f);
					Finish ();
				} else {
					// Flashes coloured circles over the unfilled targets twice, 0.2 s per phase,
					// to show what was missed.
					foreach(GameObject item in originalWhiteCircleList){
						if (item.transform.Find ("WhiteCircle").gameObject.activeSelf) {
							item.transform.Find ("ColorCircle").gameObject.SetActive(true);
						}
					}
					yield return new WaitForSeconds (0.2f);
					foreach(GameObject item in originalWhiteCircleList){
						if (item.transform.Find ("WhiteCircle").gameObject.activeSelf) {
							item.transform.Find ("ColorCircle").gameObject.SetActive(false);
							
						}
					}
					yield return new WaitForSeconds (0.2f);
					foreach(GameObject item in originalWhiteCircleList){
						if (item.transform.Find ("WhiteCircle").gameObject.activeSelf) {
							item.transform.Find ("ColorCircle").gameObject.SetActive(true);
							
						}
					}
					yield return new WaitForSeconds (0.2f);
					foreach(GameObject item in originalWhiteCircleList){
						if (item.transform.Find ("WhiteCircle").gameObject.activeSelf) {
							item.transform.Find ("ColorCircle").gameObject.SetActive(false);
							
						}
					}
					yield return new WaitForSeconds (0.2f);
					// The beacon sits 0.7 of the player's width to the right of the player; a
					// sprite 2 units wide puts it at x = -4.6.
					p_player.transform.position = new Vector3 (-6, -4.3f, 0);
					p_beaconMiddle.transform.position = new Vector3 (p_player.transform.position.x+p_player.GetComponent<Renderer>().bounds.size.x*0.7f,0,0);
					Finish();
				}
				
			}
		} else {
			m_currentTestIsCorrect = true;
			bool _continue = true;
			for (int i = 0; i < buttonStateGoList.Count; i++) {
				_continue = JudgeAbleToRun (buttonStateGoList [i].name);
				if (!_continue) {
					StartCoroutine (MoveCircleOfFalse (buttonStateGoList [i].name));
					if (isScale) {
						yield return new WaitForSeconds (4);
					} else {
						yield return new WaitForSeconds (3);
					}
					break;
	
				} else {
					StartCoroutine (MoveCircleOfTrue (buttonStateGoList [i].name));
					yield return new WaitForSeconds (1.5f);
				}
			}

			if (_continue == false) {
				m_currentTestIsCorrect = false;
				Finish ();
			} else {
				foreach(GameObject item in originalWhiteCircleList){
					if (item.transform.Find ("WhiteCircle").gameObject.activeSelf) {
						m_currentTestIsCorrect = false;
					}
				}
			
				if (m_currentTestIsCorrect) {
					groundGo.transform.parent = rightGo.transform;
					iTween.MoveTo (rightGo, iTween.Hash ("y", rightGo.transform.position.y + 0.7f, "easeType", "Linear", "time", 0.5f));
					p_player.transform.position = new Vector3 (-4.84f, -4.3f, 0);
					yield return new WaitForSeconds (0.5f);
					Finish ();
				} else {
					// Missed targets flash by tinting their white circle red and back, instead of
					// overlaying coloured circles.
					foreach(GameObject item in originalWhiteCircleList){
						if (item.transform.Find ("WhiteCircle").gameObject.activeSelf) {
							item.transform.Find ("WhiteCircle").GetComponent<SpriteRenderer>().color = new Vector4(1,0,0,1);
						}
					}
					yield return new WaitForSeconds (0.2f);
					foreach(GameObject item in originalWhiteCircleList){
						if (item.transform.Find ("WhiteCircle").gameObject.activeSelf) {
							item.transform.Find ("WhiteCircle").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
							
						}
					}
					yield return new WaitForSeconds (0.2f);
					foreach(GameObject item in originalWhiteCircleList){
						if (item.transform.Find ("WhiteCircle").gameObject.activeSelf) {
							item.transform.Find ("WhiteCircle").GetComponent<SpriteRenderer>().color = new Vector4(1,0,0,1);
							
						}
					}
					yield return new WaitForSeconds (0.2f);
					foreach(GameObject item in originalWhiteCircleList){
						if (item.transform.Find ("WhiteCircle").gameObject.activeSelf) {
							item.transform.Find ("WhiteCircle").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
							
						}
					}
					yield return new WaitForSeconds (0.2f);
					p_player.transform.position = new Vector3 (-6, -4.3f, 0);
					p_beaconMiddle.transform.position = new Vector3 (p_player.transform.position.x+p_player.GetComponent<Renderer>().bounds.size.x*0.7f,0,0);
					Finish();
				}
				
			}

		}
		// Final pause; every branch above has already called Finish by this point.
		yield return new WaitForSeconds (1);
	}
	/// <summary>
	/// Animates a successful move. Each source circle is cloned, flown for 1 s to its target, and
	/// squashed and restored along the fold axis so it appears to flip over. Then the clones are
	/// destroyed and the targets switch from white to coloured.
	/// </summary>
	private IEnumerator MoveCircleOfTrue(string senderName){
		string colorName = null;
		if (m_currentLevel > 1) {
			// Above level 1 the name carries the colour after '&', which is used at the end to
			// tint the new circles.
			string[] tempNames = senderName.Split ('&');
			senderName = tempNames [0];
			colorName = tempNames [1];
		}
		List<GameObject> tempGoList = new List<GameObject>();
		for (int i = 0; i < colorGoList1.Count; i++) {
			GameObject tempGo = GameObject.Instantiate (colorGoList1 [i]);
			tempGo.transform.position = colorGoList1 [i].transform.position;
			tempGoList.Add (tempGo);
			// Pairs source i with whitwGoList1[i]. This holds only because the move was judged
			// valid, which leaves both lists the same length and order.
			iTween.MoveTo (tempGo, iTween.Hash ("position", whitwGoList1[i].transform.position, "easeType", "Linear", "time", 1));
			// Vertical folds squash height and horizontal folds squash width; diagonal folds first
			// turn the clone 45 degrees one way or the other so that the squash lies across the
			// diagonal.
			if (senderName == "Up" || senderName == "Down") {
				iTween.ScaleTo (tempGo, iTween.Hash ("y",0.1f, "easeType", "Linear", "time", 0.5f));
			}else if (senderName == "Left" || senderName == "Right") {
				iTween.ScaleTo (tempGo, iTween.Hash ("x", 0.1f, "easeType", "Linear", "time", 0.5f));
			}else if (senderName == "Left_Up" || senderName == "Right_Down") {
				tempGo.transform.eulerAngles = new Vector3 (0, 0, 45);
				iTween.ScaleTo (tempGo, iTween.Hash ("y",0.1f, "easeType", "Linear", "time", 0.5f));
			}else if (senderName == "Right_Up" || senderName == "Left_Down") {
				tempGo.transform.eulerAngles = new Vector3 (0, 0, -45);
				iTween.ScaleTo (tempGo, iTween.Hash ("y",0.1f, "easeType", "Linear", "time", 0.5f));
			}
		}
		// Half of the 1 s flight squashes the clones, and the other half restores their scale to
		// 1.
		yield return new WaitForSeconds (0.5f);
		foreach(GameObject item in tempGoList){
			if (senderName == "Up" || senderName == "Down") {
				iTween.ScaleTo (item, iTween.Hash ("y", 1, "easeType", "Linear", "time", 0.5f));
			}else if (senderName == "Left" || senderName == "Right") {
				iTween.ScaleTo (item, iTween.Hash ("x", 1, "easeType", "Linear", "time", 0.5f));
			}else if (senderName == "Left_Up" || senderName == "Right_Down") {
				iTween.ScaleTo (item, iTween.Hash ("y", 1, "x",1, "easeType", "Linear", "time", 0.5f));
			}else if (senderName == "Right_Up" || senderName == "Left_Down") {
				iTween.ScaleTo (item, iTween.Hash ("y", 1, "x",1, "easeType", "Linear", "time", 0.5f));
			}
		}
		yield return new WaitForSeconds (0.5f);
		foreach(GameObject item in tempGoList){
			Destroy (item);
		}
		// Commits the move: the targets now count as coloured for the next JudgeAbleToRun and for
		// the final completeness check.
		foreach(GameObject item in whitwGoList1){
			item.transform.Find ("WhiteCircle").gameObject.SetActive (false);
			item.transform.Find ("ColorCircle").gameObject.SetActive (true);
			if (m_currentLevel > 1) {
				item.transform.Find ("ColorCircle").GetComponent<SpriteRenderer>().sprite = 
					RightPrefab.transform.Find ("Sprite" + colorName).GetComponent<SpriteRenderer> ().sprite;
			}
		}

	}
	/// <summary>
	/// Animates a failed move. Clones fly to every computed target, and those reaching a valid
	/// white target fill it. The rest blink and fall off the board, after which the board rises and
	/// the beacon marks the leftmost stray.
	/// </summary>
	private IEnumerator MoveCircleOfFalse(string senderName){
		if (m_currentLevel > 1) {
			string[] tempNames = senderName.Split ('&');
			senderName = tempNames [0];
		}
		List<GameObject> tempGoList = new List<GameObject>();
		List<GameObject> allfalseCircle = new List<GameObject>();
		List<GameObject> allRuningGo = new List<GameObject>();
		// When some target lies off the 1 to 9 grid, the board first shrinks to half size over 1
		// s.
		if (isScale) {
			iTween.ScaleTo (rightGo, iTween.Hash ("x",0.5f,"y",0.5f, "easeType", "Linear", "time", 1f));
			yield return new WaitForSeconds (1f);
		}
		for (int i = 0; i < colorGoList1.Count; i++) {
			GameObject tempGo = GameObject.Instantiate (colorGoList1 [i]);
			tempGo.transform.position = colorGoList1 [i].transform.position;
			// Clones are parented to the board and reset to local scale 1, so they match its
			// possibly halved size, and they draw at sorting order 4.
			tempGo.transform.parent = rightGo.transform;
			tempGo.transform.localScale = new Vector3 (1, 1, 1);
			tempGo.transform.Find ("ColorCircle").GetComponent<SpriteRenderer> ().sortingOrder = 4;
			tempGoList.Add (tempGo); 
			// Marks the clones whose target is one of the valid white targets, and those targets
			// too, so they can be treated as landed below.
			foreach(GameObject item in whitwGoList1){
				if (item == falseCircleList [i]) {
					allfalseCircle.Add (tempGo);
					allRuningGo.Add (item);
				}
			}
			// falseCircleList is index-aligned with colorGoList1, so clone i goes to the target
			// computed for source i.
			iTween.MoveTo (tempGo, iTween.Hash ("position", falseCircleList [i].transform.position, "easeType", "Linear", "time", 1));
			if (senderName == "Up" || senderName == "Down") {
				iTween.ScaleTo (tempGo, iTween.Hash ("y",0.1f, "easeType", "Linear", "time", 0.5f));
			}else if (senderName == "Left" || senderName == "Right") {
				iTween.ScaleTo (tempGo, iTween.Hash ("x", 0.1f, "easeType", "Linear", "time", 0.5f));
			}else if (senderName == "Left_Up" || senderName == "Right_Down") {
				tempGo.transform.eulerAngles = new Vector3 (0, 0, 45);
				iTween.ScaleTo (tempGo, iTween.Hash ("y",0.1f, "easeType", "Linear", "time", 0.5f));
			}else if (senderName == "Right_Up" || senderName == "Left_Down") {
				tempGo.transform.eulerAngles = new Vector3 (0, 0, -45);
				iTween.ScaleTo (tempGo, iTween.Hash ("y",0.1f, "easeType", "Linear", "time", 0.5f));
			}
		}
		yield return new WaitForSeconds (0.5f);
		foreach(GameObject item in tempGoList){
			if (senderName == "Up" || senderName == "Down") {
				iTween.ScaleTo (item, iTween.Hash ("y", 1, "easeType", "Linear", "time", 0.5f));
			}else if (senderName == "Left" || senderName == "Right") {
				iTween.ScaleTo (item, iTween.Hash ("x", 1, "easeType", "Linear", "time", 0.5f));
			}else if (senderName == "Left_Up" || senderName == "Right_Down") {
				iTween.ScaleTo (item, iTween.Hash ("y", 1, "x",1, "easeType", "Linear", "time", 0.5f));
			}else if (senderName == "Right_Up" || senderName == "Left_Down") {
				iTween.ScaleTo (item, iTween.Hash ("y", 1, "x",1, "easeType", "Linear", "time", 0.5f));
			}
		}
		yield return new WaitForSeconds (0.5f);
		// Valid targets lose their white circle, while the landed clones stay in place showing
		// their colour.
		foreach(GameObject item in allRuningGo){
			item.transform.Find ("WhiteCircle").gameObject.SetActive (false);
		}
		// Only the clones that missed remain in tempGoList for the blinking and the drop.
		foreach(GameObject item in allfalseCircle){
			tempGoList.Remove (item);
		}
		// Two blinks, fading alpha to 0.5 and back at 0.2 s per phase.
		foreach(GameObject item in tempGoList){
			iTween.ColorTo (item, iTween.Hash ("a", 0.5f, "easeType", "Linear", "time", 0.2f));
		}
		yield return new WaitForSeconds (0.2f);
		foreach(GameObject item in tempGoList){
			iTween.ColorTo (item, iTween.Hash ("a", 1f, "easeType", "Linear", "time", 0.2f));
		}
		yield return new WaitForSeconds (0.2f);
		foreach(GameObject item in tempGoList){
			iTween.ColorTo (item, iTween.Hash ("a", 0.5f, "easeType", "Linear", "time", 0.2f));
		}
		yield return new WaitForSeconds (0.2f);
		foreach(GameObject item in tempGoList){
			iTween.ColorTo (item, iTween.Hash ("a", 1f, "easeType", "Linear", "time", 0.2f));
		}
		yield return new WaitForSeconds (0.2f);
		// 100 is the starting value for finding the lowest x among the strays; with no strays, the
		// beacon lands at x = 100.
		float x_min = 100;
		foreach(GameObject item in tempGoList){
			if (item.transform.position.x < x_min) {
				x_min = item.transform.position.x;
			}
			item.transform.parent = LeftGo.transform;
			item.transform.Find ("ColorCircle").GetComponent<SpriteRenderer> ().sortingOrder = 5;
			// Strays move under LeftGo, draw at sorting order 5 and drop to y = -5.3 over 1 s.
			iTween.MoveTo (item, iTween.Hash ("y", -5.3f, "easeType", "Linear", "time", 1f));
		}
		// The board rises 0.7 with the ground attached, as on success, while the strays fall.
		groundGo.transform.parent = rightGo.transform;
		iTween.MoveTo (rightGo, iTween.Hash ("y", rightGo.transform.position.y + 0.7f, "easeType", "Linear", "time", 0.5f));
		p_player.transform.position = new Vector3 (-4.84f, -4.3f, 0);
		p_beaconMiddle.transform.position = new Vector3 (x_min,0,0);
	}
	/// <summary>
	/// Decides whether a move can be made and records its geometry in the shared lists.
	/// colorGoList1 gets the source cells, falseCircleList the computed target for each source, and
	/// whitwGoList1 the targets that hold a white circle. It returns false if any target is off the
	/// 1 to 9 grid, which also sets isScale, or lacks a white circle. A cell's parent name is its
	/// row and its own name is its column.
	/// </summary>
	private bool JudgeAbleToRun(string senderName){
		bool leable = true;
		whitwGoList1 = new List<GameObject> ();
		colorGoList1 = new List<GameObject> ();
		falseCircleList = new List<GameObject> ();
		string colorName = null;
		if (m_currentLevel > 1) {
			string[] tempNames = senderName.Split ('&');
			senderName = tempNames [0];
			colorName = tempNames [1];
		}
		// Scans rows 1 to 9, then columns 1 to 9, so the sources come out row by row. Above level
		// 1, only circles whose sprite is the move colour's sprite count.
		for (int i = 1; i < 10; i++) {
			for (int j = 1; j < 10; j++) {
				if (rightGo.transform.Find (i.ToString () + "/" + j.ToString () + "/ColorCircle").gameObject.activeSelf) {
					if (m_currentLevel < 2) {
						colorGoList1.Add (rightGo.transform.Find (i.ToString () + "/" + j.ToString ()).gameObject);
					} else if (rightGo.transform.Find (i.ToString () + "/" + j.ToString () + "/ColorCircle").GetComponent<SpriteRenderer> ().sprite ==
						    RightPrefab.transform.Find ("Sprite" + colorName).GetComponent<SpriteRenderer> ().sprite) {
						colorGoList1.Add (rightGo.transform.Find (i.ToString () + "/" + j.ToString ()).gameObject);
					}
				}

			}
		}
		// Up mirrors across the line just past the highest row number: y = top + 1 + (top - row).
		// Example: sources in rows 3 and 4 of column 5 give top 4, and they map to rows 6 and 5.
		if (senderName == "Up") {
			int _min = 0;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.parent.name) > _min) {
					_min = int.Parse (item.transform.parent.name);
				}
			}
			for (int i = 0; i < colorGoList1.Count; i++) {
				int y = _min + 1 + (_min - int.Parse (colorGoList1 [i].transform.parent.name));
				int x = int.Parse (colorGoList1 [i].transform.name);
				// Cells outside 1 to 9 count as a failure and request the shrink; in-range cells
				// without a white circle fail without it.
				if (y < 10 && y > 0 && x < 10 && x > 0) {
					if (rightGo.transform.Find (y.ToString () + "/" + x.ToString () + "/WhiteCircle").gameObject.activeSelf) {
						whitwGoList1.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
					} else {
						leable = false;
					}
				} else {
					leable = false;
					isScale = true;
				}
				// Added for every source, whatever the outcome, keeping the index alignment that
				// MoveCircleOfFalse relies on.
				falseCircleList.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
			}
		} else if (senderName == "Down") {
			int _max = 10;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.parent.name) < _max) {
					_max = int.Parse (item.transform.parent.name);
				}
			}
			for (int i = 0; i < colorGoList1.Count; i++) {
				int y = _max - 1 - (int.Parse (colorGoList1 [i].transform.parent.name) - _max);
				int x = int.Parse (colorGoList1 [i].transform.name);
				if (y < 10 && y > 0 && x < 10 && x > 0) {
					if (rightGo.transform.Find (y.ToString () + "/" + x.ToString () + "/WhiteCircle").gameObject.activeSelf) {
						whitwGoList1.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
					} else {
						leable = false;
					}
				} else {
					leable = false;
					isScale = true;
				}
				falseCircleList.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
			}
		} else if (senderName == "Left") {
			int _max = 10;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.name) < _max) {
					_max = int.Parse (item.transform.name);
				}
			}
			for (int i = 0; i < colorGoList1.Count; i++) {
				int y = int.Parse (colorGoList1 [i].transform.parent.name);
				int x = _max - 1 - (int.Parse (colorGoList1 [i].transform.name) - _max);
				if (y < 10 && y > 0 && x < 10 && x > 0) {
					if (rightGo.transform.Find (y.ToString () + "/" + x.ToString () + "/WhiteCircle").gameObject.activeSelf) {
						whitwGoList1.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
					} else {
						leable = false;
					}
				} else {
					leable = false;
					isScale = true;
				}
				falseCircleList.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
			}
		} else if (senderName == "Right") {
			int _min = 0;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.name) > _min) {
					_min = int.Parse (item.transform.name);
				}
			}
			for (int i = 0; i < colorGoList1.Count; i++) {
				int y = int.Parse (colorGoList1 [i].transform.parent.name);
				int x = _min + 1 + (_min - int.Parse (colorGoList1 [i].transform.name));
				if (y < 10 && y > 0 && x < 10 && x > 0) {
					if (rightGo.transform.Find (y.ToString () + "/" + x.ToString () + "/WhiteCircle").gameObject.activeSelf) {
						whitwGoList1.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
					} else {
						leable = false;
					}
				} else {
					leable = false;
					isScale = true;
				}
				falseCircleList.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
			}
		} else if (senderName == "Left_Up") {
			Vector2 _cloestCircle_Min = new Vector2 (0, 0);
			Vector2 _cloestCircle_Max = new Vector2 (0, 0);
			int _min = 10;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.name) < _min) {
					_min = int.Parse (item.transform.name);
					_cloestCircle_Min = new Vector2 (int.Parse (item.transform.name), int.Parse (item.transform.parent.name));
				}
			}
			_min = 0;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.parent.name) > _min) {
					_min = int.Parse (item.transform.parent.name);
					_cloestCircle_Max = new Vector2 (int.Parse (item.transform.name), int.Parse (item.transform.parent.name));
				}
			}
			// If a source sits at the corner made by that smallest column and largest row, the
			// corner becomes the pivot.
			bool doubleCircel = false;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.name) == _cloestCircle_Min.x && 
					int.Parse (item.transform.parent.name) == _cloestCircle_Max.y) {
					doubleCircel = true;
				}
			}
			Vector2 obliqueLine;
			if (doubleCircel) {
				obliqueLine = new Vector2 (_cloestCircle_Min.x, _cloestCircle_Max.y);
			} else {
				// Otherwise the pivot is one of the two extremes, chosen by comparing their column
				// gap with their row gap.
				if (_cloestCircle_Min.x - _cloestCircle_Max.x <= _cloestCircle_Max.y - _cloestCircle_Min.y) {
					obliqueLine = _cloestCircle_Max;
				} else {
					obliqueLine = _cloestCircle_Min;
				}
			}
			for (int i = 0; i < colorGoList1.Count; i++) {
				// Example: sources (4,5) and (5,5) give the pivot (4,5); (4,5) maps to (3,6) and
				// (5,5) maps to (3,7).
				int y = (int)obliqueLine.y + 1 + (int.Parse (colorGoList1 [i].transform.name) - (int)obliqueLine.x);
				int x = (int)obliqueLine.x - 1 + (int.Parse (colorGoList1 [i].transform.parent.name) - (int)obliqueLine.y);
				if (y < 10 && y > 0 && x < 10 && x > 0) {
					if (rightGo.transform.Find (y.ToString () + "/" + x.ToString () + "/WhiteCircle").gameObject.activeSelf) {
						whitwGoList1.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
					} else {
						leable = false;
					}
				} else {
					leable = false;
					isScale = true;
				}
				falseCircleList.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
			}

		} else if (senderName == "Left_Down") {
			Vector2 _cloestCircle_Min = new Vector2 (0, 0);
			Vector2 _cloestCircle_Max = new Vector2 (0, 0);
			int _min = 10;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.name) < _min) {
					_min = int.Parse (item.transform.name);
					_cloestCircle_Min = new Vector2 (int.Parse (item.transform.name), int.Parse (item.transform.parent.name));
				}
			}
			_min = 10;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.parent.name) < _min) {
					_min = int.Parse (item.transform.parent.name);
					_cloestCircle_Max = new Vector2 (int.Parse (item.transform.name), int.Parse (item.transform.parent.name));
				}
			}
			bool doubleCircel = false;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.name) == _cloestCircle_Min.x && 
					int.Parse (item.transform.parent.name) == _cloestCircle_Max.y) {
					doubleCircel = true;
				}
			}
			Vector2 obliqueLine;

			if (doubleCircel) {
				obliqueLine = new Vector2 (_cloestCircle_Min.x, _cloestCircle_Max.y);
			} else {
				if (_cloestCircle_Min.x - _cloestCircle_Max.x <= _cloestCircle_Max.y - _cloestCircle_Min.y) {
					obliqueLine = _cloestCircle_Max;
				} else {
					obliqueLine = _cloestCircle_Min;
				}
			}
			for (int i = 0; i < colorGoList1.Count; i++) {
				int y = (int)obliqueLine.y - 1 - (int.Parse (colorGoList1 [i].transform.name) - (int)obliqueLine.x);
				int x = (int)obliqueLine.x - 1 - (int.Parse (colorGoList1 [i].transform.parent.name) - (int)obliqueLine.y);
				if (y < 10 && y > 0 && x < 10 && x > 0) {
					if (rightGo.transform.Find (y.ToString () + "/" + x.ToString () + "/WhiteCircle").gameObject.activeSelf) {
						whitwGoList1.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
					} else {
						leable = false;
					}
				} else {
					leable = false;
					isScale = true;
				}
				falseCircleList.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
			}

		} else if (senderName == "Right_Up") {
			Vector2 _cloestCircle_Max = new Vector2 (0, 0);
			Vector2 _cloestCircle_Min = new Vector2 (0, 0);
			int _min = 0;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.name) > _min) {
					_min = int.Parse (item.transform.name);
					_cloestCircle_Max = new Vector2 (int.Parse (item.transform.name), int.Parse (item.transform.parent.name));
				}
			}
			_min = 0;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.parent.name) > _min) {
					_min = int.Parse (item.transform.parent.name);
					_cloestCircle_Min = new Vector2 (int.Parse (item.transform.name), int.Parse (item.transform.parent.name));
				}
			}
			bool doubleCircel = false;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.name) == _cloestCircle_Max.x && 
					int.Parse (item.transform.parent.name) == _cloestCircle_Min.y) {
					doubleCircel = true;
				}
			}
			Vector2 obliqueLine;

			if (doubleCircel) {
				obliqueLine = new Vector2 (_cloestCircle_Max.x, _cloestCircle_Min.y);
			} else {
				if (_cloestCircle_Max.x - _cloestCircle_Min.x <= _cloestCircle_Min.y - _cloestCircle_Max.y) {
					obliqueLine = _cloestCircle_Min;
				} else {
					obliqueLine = _cloestCircle_Max;
				}
			}
			for (int i = 0; i < colorGoList1.Count; i++) {
				int y = (int)obliqueLine.y + 1 - (int.Parse (colorGoList1 [i].transform.name) - (int)obliqueLine.x);
				int x = (int)obliqueLine.x + 1 - (int.Parse (colorGoList1 [i].transform.parent.name) - (int)obliqueLine.y);
				if (y < 10 && y > 0 && x < 10 && x > 0) {
					if (rightGo.transform.Find (y.ToString () + "/" + x.ToString () + "/WhiteCircle").gameObject.activeSelf) {
						whitwGoList1.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
					} else {
						leable = false;
					}
				} else {
					leable = false;
					isScale = true;
				}
				falseCircleList.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
			}

		} else if (senderName == "Right_Down") {
			Vector2 _cloestCircle_Max = new Vector2 (0, 0);
			Vector2 _cloestCircle_Min = new Vector2 (0, 0);
			int _min = 0;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.name) > _min) {
					_min = int.Parse (item.transform.name);
					_cloestCircle_Max = new Vector2 (int.Parse (item.transform.name), int.Parse (item.transform.parent.name));
				}
			}
			_min = 10;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.parent.name) < _min) {
					_min = int.Parse (item.transform.parent.name);
					_cloestCircle_Min = new Vector2 (int.Parse (item.transform.name), int.Parse (item.transform.parent.name));
				}
			}
			bool doubleCircel = false;
			foreach(GameObject item in colorGoList1){
				if (int.Parse (item.transform.name) == _cloestCircle_Max.x && 
					int.Parse (item.transform.parent.name) == _cloestCircle_Min.y) {
					doubleCircel = true;
				}
			}
			Vector2 obliqueLine;

			if (doubleCircel) {
				obliqueLine = new Vector2 (_cloestCircle_Max.x, _cloestCircle_Min.y);
			} else {
				if (_cloestCircle_Max.x - _cloestCircle_Min.x <= _cloestCircle_Min.y - _cloestCircle_Max.y) {
					obliqueLine = _cloestCircle_Min;
				} else {
					obliqueLine = _cloestCircle_Max;
				}
			}
			for (int i = 0; i < colorGoList1.Count; i++) {
				int y = (int)obliqueLine.y - 1 + (int.Parse (colorGoList1 [i].transform.name) - (int)obliqueLine.x);
				int x = (int)obliqueLine.x + 1 + (int.Parse (colorGoList1 [i].transform.parent.name) - (int)obliqueLine.y);
				if (y < 10 && y > 0 && x < 10 && x > 0) {
					if (rightGo.transform.Find (y.ToString () + "/" + x.ToString () + "/WhiteCircle").gameObject.activeSelf) {
						whitwGoList1.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
					} else {
						leable = false;
					}
				} else {
					leable = false;
					isScale = true;
				}
				falseCircleList.Add (rightGo.transform.Find (y.ToString () + "/" + x.ToString ()).gameObject);
			}

		}
		// A name that matches none of the eight directions, or a board with no source circles,
		// leaves the target lists empty and returns true.
		return leable;
	}
	/// <summary>
	/// On success it advances to the next test and passes the progress fraction to the base update.
	/// On failure m_currentTest is unchanged, so a later NewTest rebuilds the same puzzle.
	/// </summary>
	private void Finish(){
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Example: the third success of a 7-test level gives 3 / 7, about 0.43; above level 1
			// the divisor is 8.
			float statusBarValue = ((float)m_currentTest / (float)m_maxTest);
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess (statusBarValue);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}

	}
	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}
	/// <summary>
	/// Hides the base method of the same name and simply forwards to it.
	/// </summary>
	private void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// Destroys the current test's scene pieces and empties the per-test cell lists, leaving the
	/// puzzle tables, numArr and m_currentTest intact, then rebuilds the board. Without the
	/// clearing, originalWhiteCircleList would still hold cells from the destroyed board.
	/// </summary>
	protected override void NewTest(){
		Destroy (groundGo);
		Destroy (LeftGo);
		Destroy (buttonGo);
		Destroy (rightGo);
		Destroy (barGo);
		colorGoList1 = new List<GameObject> (); 
		whitwGoList1 = new List<GameObject> (); 
		buttonStateGoList = new List<GameObject>();
		falseCircleList = new List<GameObject>();
		originalWhiteCircleList = new List<GameObject>();
		BuildSectionUI (); 
	}

	/// <summary>
	/// Ignored while an animation runs; otherwise it marks the test incorrect and rebuilds the same
	/// puzzle without advancing m_currentTest.
	/// </summary>
	private void RedoCurrentTest(){
		if (m_duringAnimation) {
			return;
		}
		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	private void InitBarrier(){
	}
	private GameObject m_confirmedResult;

}
