/*
 * Runs one Unity practice section in which a three-digit number (100–999) is multiplied by a
 * one-digit number (2–9), over seven randomly generated tests. Start loads the prefabs and
 * generates every test's factors and button layout, then BuildSectionUI lays out ten floating
 * digit buttons and a vertical working frame whose answer cells each hold a hidden expected digit.
 * Each click flies a digit into the current cell through MouseDown and the ContinueClick
 * coroutine, which checks it, reveals a wrong row with a flashing "≠", or, once every cell is
 * filled, plays a written expansion of the product. NewScene then reports success or failure,
 * slides the scene out and calls Finish, and NewTest rebuilds the UI for the same or the next
 * test. m_struct, kept parallel to m_buttonNum and indexed by each button's name, drives the
 * wobble in Update and is switched on and off by the hover and respawn methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A SectionManager whose base supplies p_assetBundle, p_blocked, p_player, p_redo, p_statusBar and
/// the status-bar and test-finished hooks used below.
/// </summary>
public class ThreeDigitsMultipliedByOneDigitManager : SectionManager {

	/// <summary>
	/// Container for the frame and the expansion display; moved and destroyed as one unit.
	/// </summary>
	private GameObject m_parent;
	/// <summary>
	/// Container for the ten digit buttons, so they can slide out and be destroyed together.
	/// </summary>
	private GameObject m_buttonParent;
	private GameObject m_kuang;

	private GameObject m_moveText;
	private GameObject m_sizi;
	/// <summary>
	/// On tablets, the button currently highlighted by a "down" event, committed on "up".
	/// </summary>
	private GameObject m_iosClickObj;

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True while animations run; MouseActions ignores all input while it is set.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;

	/// <summary>
	/// The ten digit buttons; each button's index equals its name "0"–"9", which the hover and
	/// respawn methods parse to find its m_struct entry.
	/// </summary>
	private List<GameObject> m_buttonNum = new List<GameObject>();
	/// <summary>
	/// Answer cells still to be filled, in input order; m_clickNum indexes the one awaiting a
	/// digit.
	/// </summary>
	private List<GameObject> m_inputButton = new List<GameObject>();
	/// <summary>
	/// Digit copies flown into cells, cleared at the end of each correctly filled row except the
	/// last.
	/// </summary>
	private List<GameObject> m_moveTexts = new List<GameObject>();
	/// <summary>
	/// One-digit multiplier for each test.
	/// </summary>
	private int[] m_Num;
	/// <summary>
	/// Three-digit multiplicand for each test.
	/// </summary>
	private int[] m_Num1;
	private int m_maxTest = 7;
	/// <summary>
	/// For each test, ten button positions, one per digit.
	/// </summary>
	private Vector3[][] m_buttonPos;
	/// <summary>
	/// Wobble state per button, same order as m_buttonNum.
	/// </summary>
	private List<struc> m_struct = new List<struc>();
	/// <summary>
	/// Indices into m_inputButton of cells pre-filled at level 0, kept so a redo pre-fills the same
	/// cells.
	/// </summary>
	private int[] m_hide;

	/// <summary>
	/// Wobble state of one button; List indexers return copies of structs, so every change below
	/// replaces the whole value.
	/// </summary>
	private struct struc
	{
		/// <summary>
		/// Home position; the wobble swings around its x.
		/// </summary>
		public Vector3 _isPos;
		/// <summary>
		/// Position the button rises back to after each respawn.
		/// </summary>
		public Vector3 _endPos;
		/// <summary>
		/// True while moving left.
		/// </summary>
		public bool _dise;
		/// <summary>
		/// Whether Update moves the button.
		/// </summary>
		public bool _isMove;
		/// <summary>
		/// Horizontal speed in units per second.
		/// </summary>
		public float _speed;
		/// <summary>
		/// Half-width of the swing around _isPos.x.
		/// </summary>
		public float _isDis;
	}

	/// <summary>
	/// Index in m_inputButton of the cell that receives the next digit.
	/// </summary>
	private int m_clickNum;

	private GameObject m_BK;
	private GameObject m_BK_1;

	private GameObject m_numPrefab;
	private GameObject m_KuangPrefab;
	private GameObject m_siziPrefab;

	private System.Reflection.Assembly assembly;

	/// <summary>
	/// The order matters: prefabs must be loaded before InitGameVariables reads m_BK, and the
	/// positions generated there are needed by BuildSectionUI.
	/// </summary>
	private void Start() {

		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();

		m_currentTest = 0;
		BuildSectionUI ();
	}

	/// <summary>
	/// Wobbles each floating button left and right; skipped while blocked or while m_struct and
	/// m_buttonNum are out of step during a rebuild.
	/// </summary>
	private void Update () {
		if (!p_blocked && m_struct.Count == m_buttonNum.Count) {
			for (int i = 0; i < m_buttonNum.Count; i++) {
				if (m_struct [i]._isMove && m_buttonNum [i]) {
					if (m_struct [i]._dise) {
						m_buttonNum [i].transform.Translate (Vector3.left * Time.deltaTime * m_struct [i]._speed);
					} else {
						m_buttonNum [i].transform.Translate (Vector3.right * Time.deltaTime * m_struct [i]._speed);
					}
					// Past the left bound the direction flips; with _isPos.x = -3 and _isDis = 0.2
					// the button swings between -3.2 and -2.8.
					if (m_buttonNum [i].transform.position.x < m_struct [i]._isPos.x - m_struct [i]._isDis) {
						m_struct [i] = new struc {
							_dise = !m_struct [i]._dise, 
							_endPos = m_struct [i]._endPos, 
							_isDis = m_struct [i]._isDis, 
							_isMove = m_struct [i]._isMove, 
							_isPos = m_struct [i]._isPos, 
							_speed = m_struct [i]._speed
						};
					}
					if (m_buttonNum [i].transform.position.x > m_struct [i]._isPos.x + m_struct [i]._isDis) {
						m_struct [i] = new struc {
							_dise = !m_struct [i]._dise, 
							_endPos = m_struct [i]._endPos, 
							_isDis = m_struct [i]._isDis, 
							_isMove = m_struct [i]._isMove, 
							_isPos = m_struct [i]._isPos, 
							_speed = m_struct [i]._speed
						};
					}
				}


			}
		}

	}

	/// <summary>
	/// Loads the backgrounds and prefabs and sets the default Chinese font on the prefab text
	/// objects, so every instance made later uses that font.
	/// </summary>
	protected override void LoadAssetBundle () {

		Font defaultFont = ResourceManager.Instance.defaultChineseFont;

		m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_bg_0");
		m_BK_1 = p_assetBundle.LoadAsset<GameObject>("Section1_bg_1");
		m_numPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Num");
		m_numPrefab.transform.Find ("text").GetComponent<TextMesh> ().font = defaultFont;
		m_numPrefab.transform.Find ("text").GetComponent<MeshRenderer> ().material = defaultFont.material;

		m_KuangPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_Kuang1");
		SetFont (m_KuangPrefab.transform.Find ("X"), defaultFont);
		// Sets the font on text0–text3 and their "text" children, plus the digit slots text0_0,
		// text0_1, text1_0 and text1_1.
		for (int i = 0; i < 4; i++) {
			SetFont (m_KuangPrefab.transform.Find ("text" + i.ToString ()), defaultFont);
			SetFont (m_KuangPrefab.transform.Find ("text" + i.ToString ()).Find ("text"), defaultFont);
			if (i < 2) {
				SetFont (m_KuangPrefab.transform.Find ("text" + i.ToString () + "_0"), defaultFont);
				SetFont (m_KuangPrefab.transform.Find ("text" + i.ToString () + "_1"), defaultFont);
			}
		}
		SetFont (m_KuangPrefab.transform.Find ("text1_2"), defaultFont);

		m_siziPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_sizi");
	
	}

	/// <summary>
	/// A TextMesh renders with a font only when its MeshRenderer uses that font's material, so both
	/// are set; T must have both components.
	/// </summary>
	private void SetFont(Transform T, Font font){
		T.GetComponent<TextMesh>().font = font;
		T.GetComponent<MeshRenderer>().material = font.material;
	}

	/// <summary>
	/// Generates all tests up front: factors, button layouts, and the background.
	/// </summary>
	protected override void InitGameVariables () {

		m_currentLevel = GameController.Instance.currentLevel;

		m_Num = new int[m_maxTest];
		m_Num1 = new int[m_maxTest];
		m_buttonPos = new Vector3[m_maxTest][];
		for (int i = 0; i < m_maxTest; i++) {
			// Random.Range with ints excludes the upper bound, giving multipliers 2–9 and
			// multiplicands 100–999.
			m_Num [i] = Random.Range (2, 10);
			m_Num1 [i] = Random.Range (100, 1000);
			// Repeats the index when a test matches the one before it, so consecutive tests
			// differ.
			if (i > 0 && (m_Num [i] == m_Num [i - 1] && m_Num1 [i] == m_Num1 [i - 1])) {
				i--;
			}
		}

		for (int i = 0; i < m_maxTest; i++) {
			m_buttonPos [i] = new Vector3[10];
			for (int j = 0; j < 10; j++) {
				// x in [-7.2, -2.2] and y in [-4, 2], the left part of the screen.
				m_buttonPos [i] [j] = new Vector3 (-7.2f + Random.Range (0f, 5f), -4f + Random.Range (0f, 6f), 0);

				for (int k = 0; k < j; k++) {
					// A position closer than 1.5 to an earlier button makes the index repeat with
					// a fresh random position.
					if (Vector3.Distance (m_buttonPos [i] [j], m_buttonPos [i] [k]) < 1.5f) {
						j--;
					}
				}
			}
		}

		m_currentTestIsCorrect = true;

		// Swaps the scene's Background sprite and adds the second background strip near the top.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
		GameObject Bk1 = Instantiate (m_BK_1);
		Bk1.transform.position = new Vector3 (0, 5.6f);
	}

	/// <summary>
	/// Builds the UI for m_currentTest; m_currentTestIsCorrect on entry picks fresh pre-filled
	/// cells (true) or the stored m_hide (false).
	/// </summary>
	protected override void BuildSectionUI () {

		m_parent = new GameObject ("Parent");
		m_buttonParent = new GameObject ("button");

		m_sizi = Instantiate (m_siziPrefab);
		m_sizi.transform.position = new Vector3 (6.6f, 0.45f);
		m_sizi.transform.SetParent (m_parent.transform);

		// Ten digit buttons 0–9 at this test's positions.
		for (int i = 0; i < 10; i++) {
			m_buttonNum.Add (Instantiate (m_numPrefab));
			m_buttonNum [i].transform.position = m_buttonPos [m_currentTest] [i];
			m_buttonNum [i].transform.SetParent (m_buttonParent.transform);
			m_buttonNum [i].name = i.ToString ();
			m_buttonNum[i].transform.Find ("text").GetComponent<TextMesh> ().text = m_buttonNum[i].name;

			struc temp = new struc ();
			temp._isPos = m_buttonNum [i].transform.position;
			temp._endPos = m_buttonNum [i].transform.position;
			// Half the buttons start moving left, half right.
			if (Random.Range (0, 10) < 5) {
				temp._dise = false;
			} else {
				temp._dise = true;
			}
			temp._isMove = false;
			temp._speed = Random.Range (0.05f, 0.1f);
			temp._isDis = Random.Range (0.1f, 0.3f);

			// Starts below the screen; MoveDown then shrinks it and MoveUp raises it to _endPos,
			// after which IsMove starts the wobble.
			m_buttonNum [i].transform.position = new Vector3 (temp._isPos.x, -7f);
			m_struct.Add (temp);
			MoveDown (m_buttonNum [i]);

			// Adds a 2D collider and OnMouseAction so the button takes part in mouse handling.
			m_buttonNum [i].AddComponent<BoxCollider2D> ();
			m_buttonNum [i].AddComponent<OnMouseAction> ();
		}

		m_kuang = Instantiate (m_KuangPrefab);
		m_kuang.transform.position = new Vector3 (2.5f, -1f);
		m_kuang.transform.SetParent (m_parent.transform);
		// Shows the factors digit by digit; for 347 the slots text1_0, text1_1 and text1_2 get 7,
		// 4 and 3.
		m_kuang.transform.Find ("text0_0").GetComponent<TextMesh> ().text = (m_Num [m_currentTest] % 10).ToString ();
		// m_Num is at most 9, so with the shown ranges the tens slot is hidden.
		if (m_Num [m_currentTest] >= 10) {
			m_kuang.transform.Find ("text0_1").GetComponent<TextMesh> ().text = (m_Num [m_currentTest] / 10).ToString ();
		} else {
			m_kuang.transform.Find ("text0_1").gameObject.SetActive (false);
		}
		m_kuang.transform.Find ("text1_0").GetComponent<TextMesh> ().text = (m_Num1 [m_currentTest] % 10).ToString ();
		m_kuang.transform.Find ("text1_1").GetComponent<TextMesh> ().text = ((m_Num1 [m_currentTest] % 100) / 10).ToString ();
		m_kuang.transform.Find ("text1_2").GetComponent<TextMesh> ().text = (m_Num1 [m_currentTest] / 100).ToString ();

		GameObject m_num;

		// Number of answer rows: 4 at level 0 (three partial products plus the total), 1 at higher
		// levels (the product directly).
		int test = m_currentLevel < 1 ? 4 : 1;
		if (m_Num [m_currentTest] >= 10) {
			test = 2;
		}

		// Hides every unused row of cells; rows are named "row_column".
		for (int i = test; i < 5; i++) {
			for (int j = 0; j < 5; j++) {
				m_kuang.transform.Find (i.ToString () + "_" + j.ToString ()).gameObject.SetActive (false);
			}
		}

		// SizeX is the spacing between rows; SizeY is the gap from line2 down to row 4.
		float SizeX = m_kuang.transform.Find ("0_0").position.y - m_kuang.transform.Find ("1_0").position.y;
		float SizeY = m_kuang.transform.Find ("line2").position.y - m_kuang.transform.Find ("4_0").position.y;
		// Raises line2 one spacing per hidden row; at level 0 (test = 4) it rises one spacing, at
		// higher levels four.
		m_kuang.transform.Find ("line2").position = new Vector3 (m_kuang.transform.Find ("line2").position.x, m_kuang.transform.Find ("line2").position.y + SizeX * (5 - test));

		// Places the last used row just under the moved line2, keeping the original gap.
		for (int i = 0; i < 5; i++) {
			m_kuang.transform.Find ((test - 1).ToString () + "_" + i.ToString ()).position = new Vector3 (m_kuang.transform.Find ((test - 1).ToString () + "_" + i.ToString ()).position.x, m_kuang.transform.Find ("line2").position.y - SizeY);
		}
		m_kuang.transform.Find ("text3").gameObject.SetActive (false);
		m_kuang.transform.Find ("line2").transform.localScale = new Vector3 (3f, 1f, 1f);
		m_kuang.transform.Find ("line2").transform.localPosition = new Vector3 (-0.5f, m_kuang.transform.Find ("line2").localPosition.y);
		m_kuang.transform.Find ("line1").transform.localScale = new Vector3 (3f, 1f, 1f);
		m_kuang.transform.Find ("line1").transform.localPosition = new Vector3 (-0.5f, m_kuang.transform.Find ("line1").localPosition.y);
		if (m_currentLevel > 0) {
			m_kuang.transform.Find ("line2").gameObject.SetActive (false);
		}
		// For each row, temp becomes the expected digits; with 347 × 6 at level 0 the rows expect
		// 42 (7×6), 240 (40×6), 1800 (300×6) and 2082.
		for (int j = 0; j < test; j++) {
			string temp = string.Empty;
			if (j == 0) {
				if (m_currentLevel == 0) {
					temp = (m_Num [m_currentTest] % 10 * (m_Num1 [m_currentTest] % 10)).ToString ();
					m_kuang.transform.Find ("text0").GetComponent<TextMesh> ().text = (m_Num1 [m_currentTest] % 10).ToString () + '×' + (m_Num [m_currentTest] % 10).ToString ();
				} else {
					// Because m_Num is below 10, m_Num % 10 * m_Num1 is the whole product here.
					temp = (m_Num [m_currentTest] % 10 * m_Num1 [m_currentTest]).ToString ();
					m_kuang.transform.Find ("text0").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest].ToString () + '×' + (m_Num [m_currentTest] % 10).ToString ();
				}
				m_kuang.transform.Find ("text0").position = new Vector3 (m_kuang.transform.Find ("text0").position.x, m_kuang.transform.Find ("0_0").position.y);
				if (m_currentLevel > 0) {
					m_kuang.transform.Find ("text0").gameObject.SetActive (false);
					m_kuang.transform.Find ("text1").gameObject.SetActive (false);
					m_kuang.transform.Find ("text2").gameObject.SetActive (false);
				}
			}
			if (j == 1) {
				if (m_currentLevel == 0) {
					temp = (m_Num [m_currentTest] % 10 * ((m_Num1 [m_currentTest] % 100 / 10) * 10)).ToString ();
					m_kuang.transform.Find ("text1").GetComponent<TextMesh> ().text = ((m_Num1 [m_currentTest] % 100 / 10) * 10).ToString () + '×' + (m_Num [m_currentTest] % 10).ToString ();
				} else {
					temp = (m_Num [m_currentTest] * m_Num1 [m_currentTest]).ToString ();
					m_kuang.transform.Find ("text1").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest].ToString () + '×' + m_Num [m_currentTest].ToString ();
				}
				m_kuang.transform.Find ("text1").position = new Vector3 (m_kuang.transform.Find ("text1").position.x, m_kuang.transform.Find ("1_0").position.y);
				if (m_currentLevel > 0) {
					m_kuang.transform.Find ("text1").gameObject.SetActive (false);
					m_kuang.transform.Find ("text2").gameObject.SetActive (false);
				}
			}
			if (j == 2) {
				if (m_currentLevel == 0) {
					temp = (m_Num [m_currentTest] % 10 * ((m_Num1 [m_currentTest] / 100) * 100)).ToString ();
					m_kuang.transform.Find ("text2").GetComponent<TextMesh> ().text = ((m_Num1 [m_currentTest] / 100) * 100).ToString () + '×' + (m_Num [m_currentTest] % 10).ToString ();
				} else {
					temp = (m_Num [m_currentTest] * m_Num1 [m_currentTest]).ToString ();
				}
				m_kuang.transform.Find ("text2").position = new Vector3 (m_kuang.transform.Find ("text2").position.x, m_kuang.transform.Find ("2_0").position.y);
				if (m_currentLevel > 0) {
					m_kuang.transform.Find ("text2").gameObject.SetActive (false);
				}
			}
			if (j == 3) {
				temp = (m_Num [m_currentTest] * m_Num1 [m_currentTest]).ToString ();
				m_kuang.transform.Find ("text3").gameObject.SetActive (false);
			}
			if (j == 4) {
				temp = (m_Num [m_currentTest] * m_Num1 [m_currentTest]).ToString ();
			}
			// The total row and every row above level 0 get cells from the units column leftwards,
			// like written addition; level 0 partial rows, in the else branch, go from the highest
			// column down so they fill left to right.
			if (m_currentLevel > 0 || j > 2) {
				for (int k = 0; k < 5; k++) {

					// Each cell gets a hidden "text" child holding its expected digit, later
					// compared against the clicked digit.
					m_num = Instantiate (m_numPrefab.transform.Find ("text").gameObject);
					m_num.name = "text";
					GameObject Temp = m_kuang.transform.Find (j.ToString () + "_" + k.ToString ()).gameObject;
					m_num.transform.SetParent (Temp.transform);
					m_num.transform.position = Temp.transform.position;
					// k counts columns from the right: with temp "42", column 0 gets '2' and
					// column 1 gets '4'; columns beyond the length are hidden.
					if (k < temp.Length) {
						m_num.GetComponent<TextMesh> ().text = temp [temp.Length - 1 - k].ToString ();
					} else {
						Temp.SetActive (false);
					}
					m_num.SetActive (false);

					if (k < temp.Length) {
						m_inputButton.Add (Temp);
					}

				}
			} else {
				for (int k = 4; k >= 0; k--) {

					m_num = Instantiate (m_numPrefab.transform.Find ("text").gameObject);
					m_num.name = "text";
					GameObject Temp = m_kuang.transform.Find (j.ToString () + "_" + k.ToString ()).gameObject;
					m_num.transform.SetParent (Temp.transform);
					m_num.transform.position = Temp.transform.position;
					if (k < temp.Length) {
						m_num.GetComponent<TextMesh> ().text = temp [temp.Length - 1 - k].ToString ();
					} else {
						Temp.SetActive (false);
					}
					m_num.SetActive (false);

					if (k < temp.Length) {
						m_inputButton.Add (Temp);
					}

				}
			}
		}

		// At level 0 a fresh test pre-fills half the remaining cells (integer division), showing
		// their digit and removing them from the input list.
		if (m_currentTestIsCorrect && m_currentLevel < 1) {
			m_hide = new int[m_inputButton.Count / 2];
			for (int i = 0; i < m_hide.Length; i++) {
				m_hide [i] = Random.Range (0, m_inputButton.Count);
				m_inputButton [m_hide [i]].transform.Find ("text").gameObject.SetActive (true);
				m_inputButton [m_hide [i]].GetComponent<SpriteRenderer> ().enabled = false;
				m_inputButton [m_hide [i]].transform.Find ("enter").gameObject.SetActive (false);
				m_inputButton.Remove (m_inputButton [m_hide [i]]);
			}
		} else if (!m_currentTestIsCorrect && m_currentLevel < 1) {
			for (int i = 0; i < m_hide.Length; i++) {
				m_inputButton [m_hide [i]].transform.Find ("text").gameObject.SetActive (true);
				m_inputButton [m_hide [i]].GetComponent<SpriteRenderer> ().enabled = false;
				m_inputButton [m_hide [i]].transform.Find ("enter").gameObject.SetActive (false);
				m_inputButton.Remove (m_inputButton [m_hide [i]]);
			}
		}
		m_clickNum = 0;
		// Marks the first cell to fill.
		m_inputButton [0].transform.Find ("enter").gameObject.SetActive (true);
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}

		// Reset after use so the new attempt starts as correct.
		m_currentTestIsCorrect = true;

		p_player.SetActive (false);
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0f);
		p_player.transform.position = new Vector3 (-9f, -1.7f, 0f);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 100;
		// Input stays locked until the slide-in finishes and iTween calls Click.
		m_duringAnimation = true;

		// The frame starts off-screen on the right and slides to x = 0 in 1.5 s.
		m_parent.transform.position = new Vector3 (8.5f, 0f, 0f);
		iTween.MoveTo (m_parent, iTween.Hash ("x", 0, 
			"easeType", "linear",
			"time", 1.5f,
			"oncomplete", "Click",
			"onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// iTween completion callback for the slide-in; unlocks input.
	/// </summary>
	private void Click() {
		m_duringAnimation = false;
	}

	/// <summary>
	/// Routes mouse events to the digit buttons after the base handling, ignoring status-bar
	/// children and everything while animating or blocked.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString) {
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);

		if (p_blocked) {
			return;
		}

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// On tablets "down" only highlights, leaving the button clears the highlight, and "up"
		// commits the highlighted button.
		if (ResourceManager.Instance.isTablet) {
			if (eventString == "down") {
				if (m_iosClickObj) {
					MouseExit (m_iosClickObj);
				}
				m_iosClickObj = sender;  
				MouseEnter (sender);
			}
			if (eventString == "exit" && m_iosClickObj) {
				if (sender == m_iosClickObj) {
					MouseExit (m_iosClickObj);
					m_iosClickObj = null;
				}
			}
			if (eventString == "up" && m_iosClickObj) {
				MouseDown (m_iosClickObj);
				m_iosClickObj = null;
			}
		} else {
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
	/// Stops the hovered button's wobble and enlarges it; sender.name must parse as a button index.
	/// </summary>
	private void MouseEnter(GameObject sender){
		m_struct [int.Parse (sender.name)] = new struc {
			_dise = m_struct [int.Parse (sender.name)]._dise,
			_endPos = m_struct [int.Parse (sender.name)]._endPos,
			_isDis = m_struct [int.Parse (sender.name)]._isDis,
			_isMove = false,
			_isPos = m_struct [int.Parse (sender.name)]._isPos,
			_speed = m_struct [int.Parse (sender.name)]._speed
		};
		sender.transform.localScale = new Vector3 (1.1f, 1.1f, 1f);
	}
	/// <summary>
	/// Restores normal size and resumes the wobble.
	/// </summary>
	private void MouseExit(GameObject sender){
		m_struct [int.Parse (sender.name)] = new struc {
			_dise = m_struct [int.Parse (sender.name)]._dise,
			_endPos = m_struct [int.Parse (sender.name)]._endPos,
			_isDis = m_struct [int.Parse (sender.name)]._isDis,
			_isMove = true,
			_isPos = m_struct [int.Parse (sender.name)]._isPos,
			_speed = m_struct [int.Parse (sender.name)]._speed
		};
		sender.transform.localScale = new Vector3 (1f, 1f, 1f);
	}
	/// <summary>
	/// Locks input, sends a copy of the clicked digit toward the current cell, and respawns the
	/// button; ContinueClick checks the digit and unlocks.
	/// </summary>
	private void MouseDown(GameObject sender){
		m_duringAnimation = true;

		m_moveText = Instantiate (sender.transform.Find ("text").gameObject);
		m_moveTexts.Add (m_moveText);
		m_moveText.transform.localScale = new Vector3 (1f, 1f, 1f);
		m_moveText.transform.position = sender.transform.position;
		// Parenting to the cell lets the row-end and failure steps find the cell through the
		// copy's parent.
		m_moveText.transform.SetParent (m_inputButton [m_clickNum].transform);
		sender.transform.Find ("text").gameObject.SetActive (false);
		MoveDown (sender);
		StartCoroutine (ContinueClick ());
	}

	/// <summary>
	/// Tears down and rebuilds for m_currentTest; clearing m_struct makes Update skip until
	/// BuildSectionUI refills it.
	/// </summary>
	protected override void NewTest() {
	

		Destroy (m_parent);
		if (m_buttonParent) {
			Destroy (m_buttonParent);
		}
		m_buttonNum.Clear ();
		m_inputButton.Clear ();
		m_moveTexts.Clear ();
		m_struct.Clear ();
		m_duringAnimation = false;
		BuildSectionUI ();
	}

	/// <summary>
	/// The false flag makes BuildSectionUI reuse m_hide for the same test.
	/// </summary>
	private void RedoCurrentTest() {

		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}
		m_currentTestIsCorrect = false;
		NewTest();
		// Cleared again after the rebuild, because BuildSectionUI sets it to true.
		m_currentTestIsCorrect = false;
	}

	/// <summary>
	/// Moves the middle beacon before the base failure handling.
	/// </summary>
	private void UpdatePlayerOnFailure () {
		p_beaconMiddle.transform.position = new Vector3 (-1.1f, 0, 0);
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// Hands control back through OnTestFinished once NewScene's slide-out is done.
	/// </summary>
	private void Finish() {
		OnTestFinished ();
	}

	/// <summary>
	/// Flies the digit into the current cell, checks it, then continues to the next cell, reveals a
	/// wrong row, or plays the final expansion.
	/// </summary>
	private IEnumerator ContinueClick(){
		
		iTween.MoveTo (m_moveText, 
			iTween.Hash ("position", m_inputButton [m_clickNum].transform.position, 
				"easeType", "linear", 
				"time", 1f
		));
		// Waits slightly longer than the 1 s flight.
		yield return new WaitForSeconds (1.1f);
		m_inputButton [m_clickNum].transform.Find ("enter").gameObject.SetActive (false);
		m_inputButton [m_clickNum].GetComponent<SpriteRenderer> ().enabled = false;

		//产生差异
		if (m_moveText.GetComponent<TextMesh> ().text != m_inputButton [m_clickNum].transform.Find ("text").GetComponent<TextMesh> ().text) {
			// The flag stays false for the rest of the test.
			m_currentTestIsCorrect = false;
		}

		// A mistake is only revealed once the last cell of its row is filled, detected when the
		// next cell's row prefix differs; a mistake in the very last cell goes through the
		// completion path instead.
		if (!m_currentTestIsCorrect && m_clickNum < m_inputButton.Count - 1 && m_inputButton [m_clickNum].name.Split ('_') [0] != m_inputButton [m_clickNum + 1].name.Split ('_') [0]) {
			
			m_kuang.transform.Find ("text" + m_inputButton [m_clickNum].name.Split ('_') [0]).gameObject.SetActive (true);
			string temp = m_kuang.transform.Find ("text" + m_inputButton [m_clickNum].name.Split ('_') [0]).GetComponent<TextMesh> ().text;
			// Reads the row label "a×b" and multiplies its parts, so "7×6" becomes "7×6＝42".
			int test = int.Parse (temp.Split ('×') [0]) * int.Parse (temp.Split ('×') [1]);
			m_kuang.transform.Find ("text" + m_inputButton [m_clickNum].name.Split ('_') [0]).GetComponent<TextMesh> ().text = temp + '＝' + test.ToString ();
			m_kuang.transform.Find ("text" + m_inputButton [m_clickNum].name.Split ('_') [0]).Find ("text").GetComponent<TextMesh> ().text = "≠";
			Color color = m_kuang.transform.Find ("text" + m_inputButton [m_clickNum].name.Split ('_') [0]).Find ("text").GetComponent<TextMesh> ().color;
			// Flashes the "≠" red three times, 0.2 s per half-cycle.
			for (int i = 0; i < 3; i++) {
				m_kuang.transform.Find ("text" + m_inputButton [m_clickNum].name.Split ('_') [0]).Find ("text").GetComponent<TextMesh> ().color = Color.red;
				yield return new WaitForSeconds (0.2f);
				m_kuang.transform.Find ("text" + m_inputButton [m_clickNum].name.Split ('_') [0]).Find ("text").GetComponent<TextMesh> ().color = color;
				yield return new WaitForSeconds (0.2f);
			}
			m_kuang.transform.Find ("text" + m_inputButton [m_clickNum].name.Split ('_') [0]).Find ("text").GetComponent<TextMesh> ().text = "＝";

			// Shows each entered cell's expected digit and drops the entered copies downward in
			// red.
			for (int i = 0; i < m_moveTexts.Count; i++) {
				m_moveTexts [i].transform.parent.Find ("text").gameObject.SetActive (true);
				m_moveTexts [i].GetComponent<TextMesh> ().color = Color.red;
				iTween.MoveTo (m_moveTexts [i], 
					iTween.Hash ("y", -4.6f, 
						"easeType", "linear", 
						"time", 1f
					));
			}
			yield return new WaitForSeconds (1f);

			StartCoroutine (NewScene ());
		} else {
			// A correct digit reveals the cell's own expected digit; at a row's end the row's
			// digits are shown and the flown copies destroyed.
			if (m_currentTestIsCorrect) {

				m_inputButton [m_clickNum].transform.Find ("text").gameObject.SetActive (true);
				if (m_clickNum < m_inputButton.Count - 1 && m_inputButton [m_clickNum].name.Split ('_') [0] != m_inputButton [m_clickNum + 1].name.Split ('_') [0]) {

					for (int i = 0; i < m_moveTexts.Count; i++) {
						m_kuang.transform.Find (m_inputButton [m_clickNum].name.Split ('_') [0] + "_" + i.ToString ()).Find ("text").gameObject.SetActive (true);
						Destroy (m_moveTexts [i]);
					}
					m_moveTexts.Clear ();
				}
			}
			m_clickNum++;
			if (m_clickNum < m_inputButton.Count) {
				
				// At level 2, reaching row 2 or row 4 fills the row below with a computed product
				// and shifts the lower rows and line2 up by one row spacing.
				if (m_currentLevel == 2) {
					if (m_inputButton [m_clickNum].name == "2_0") {
						yield return new WaitForSeconds (0.5f);
						string temp = (m_Num1 [m_currentTest] * (m_Num [m_currentTest] % 10)).ToString ();
						float SizeY = m_kuang.transform.Find ("0_0").position.y - m_kuang.transform.Find ("1_0").position.y;
						for (int i = 0; i < 4; i++) {
							m_kuang.transform.Find ("0_" + i.ToString ()).gameObject.SetActive (false);
							if (temp.Length - i - 1 >= 0) {
								m_kuang.transform.Find ("1_" + i.ToString ()).gameObject.SetActive (true);
								m_kuang.transform.Find ("1_" + i.ToString ()).transform.Find("enter").gameObject.SetActive (false);
								m_kuang.transform.Find ("1_" + i.ToString ()).GetComponent<SpriteRenderer> ().enabled = false;
								m_kuang.transform.Find ("1_" + i.ToString ()).transform.Find ("text").gameObject.SetActive (true);
								m_kuang.transform.Find ("1_" + i.ToString ()).Find ("text").GetComponent<TextMesh> ().text = temp [temp.Length - i - 1].ToString ();
							}
							m_kuang.transform.Find ("1_" + i.ToString ()).position = new Vector3 (m_kuang.transform.Find ("1_" + i.ToString ()).position.x, m_kuang.transform.Find ("1_" + i.ToString ()).position.y + SizeY);
							m_kuang.transform.Find ("2_" + i.ToString ()).position = new Vector3 (m_kuang.transform.Find ("2_" + i.ToString ()).position.x, m_kuang.transform.Find ("2_" + i.ToString ()).position.y + SizeY);
							m_kuang.transform.Find ("3_" + i.ToString ()).position = new Vector3 (m_kuang.transform.Find ("3_" + i.ToString ()).position.x, m_kuang.transform.Find ("3_" + i.ToString ()).position.y + SizeY);
							m_kuang.transform.Find ("4_" + i.ToString ()).position = new Vector3 (m_kuang.transform.Find ("4_" + i.ToString ()).position.x, m_kuang.transform.Find ("4_" + i.ToString ()).position.y + SizeY);
						}
						m_kuang.transform.Find ("text2").position = new Vector3 (m_kuang.transform.Find ("text2").position.x, m_kuang.transform.Find ("2_0").position.y);
						m_kuang.transform.Find ("text3").position = new Vector3 (m_kuang.transform.Find ("text3").position.x, m_kuang.transform.Find ("3_0").position.y);
						m_kuang.transform.Find ("line2").position = new Vector3 (m_kuang.transform.Find ("line2").position.x, m_kuang.transform.Find ("line2").position.y + SizeY);

					} else if (m_inputButton [m_clickNum].name == "4_0") {
						yield return new WaitForSeconds (0.5f);
						string temp = (m_Num1 [m_currentTest] * ((m_Num [m_currentTest] / 10) * 10)).ToString ();
						float SizeY = m_kuang.transform.Find ("1_0").position.y - m_kuang.transform.Find ("2_0").position.y;
						for (int i = 0; i < 4; i++) {
							m_kuang.transform.Find ("2_" + i.ToString ()).gameObject.SetActive (false);
							if (temp.Length - i - 1 >= 0) {
								m_kuang.transform.Find ("3_" + i.ToString ()).gameObject.SetActive (true);
								m_kuang.transform.Find ("3_" + i.ToString ()).transform.Find("enter").gameObject.SetActive (false);
								m_kuang.transform.Find ("3_" + i.ToString ()).GetComponent<SpriteRenderer> ().enabled = false;
								m_kuang.transform.Find ("3_" + i.ToString ()).Find ("text").GetComponent<TextMesh> ().text = temp [temp.Length - i - 1].ToString ();
							}
							m_kuang.transform.Find ("3_" + i.ToString ()).position = new Vector3 (m_kuang.transform.Find ("3_" + i.ToString ()).position.x, m_kuang.transform.Find ("3_" + i.ToString ()).position.y + SizeY);
							m_kuang.transform.Find ("4_" + i.ToString ()).position = new Vector3 (m_kuang.transform.Find ("4_" + i.ToString ()).position.x, m_kuang.transform.Find ("4_" + i.ToString ()).position.y + SizeY);
						}
						m_kuang.transform.Find ("line2").position = new Vector3 (m_kuang.transform.Find ("line2").position.x, m_kuang.transform.Find ("line2").position.y + SizeY);
					}
				}
				// Marks the next cell and unlocks input.
				m_inputButton [m_clickNum].transform.Find ("enter").gameObject.SetActive (true);
				m_duringAnimation = false;
			} else {
				
				
				// All cells filled: the frame and buttons slide left and the buttons are
				// destroyed.
				yield return new WaitForSeconds (1f);

				iTween.MoveTo (m_parent, iTween.Hash ("x", -6.5f, 
					"easeType", "linear",
					"time", 1f
				));
				iTween.MoveTo (m_buttonParent, iTween.Hash ("x", -8f, 
					"easeType", "linear",
					"time", 1f
				));

				yield return new WaitForSeconds (1.1f);
				Destroy (m_buttonParent);

				List<GameObject> MoveText = new List<GameObject> ();
				// Copies the multiplier digits, the multiplicand digits from hundreds down, and
				// the "×" into MoveText, at indices 0–1, 2–4 and 5.
				for (int i = 1; i >= 0; i--) {
					MoveText.Add (Instantiate (m_kuang.transform.Find ("text0_" + i.ToString ()).gameObject));
					MoveText [MoveText.Count - 1].transform.position = m_kuang.transform.Find ("text0_" + i.ToString ()).position;
					MoveText [MoveText.Count - 1].transform.SetParent (m_parent.transform);
					MoveText [MoveText.Count - 1].name = "text0_" + i.ToString ();
				}
				for (int i = 2; i >= 0; i--) {
					MoveText.Add (Instantiate (m_kuang.transform.Find ("text1_" + i.ToString ()).gameObject));
					MoveText [MoveText.Count - 1].transform.position = m_kuang.transform.Find ("text1_" + i.ToString ()).position;
					MoveText [MoveText.Count - 1].transform.SetParent (m_parent.transform);
					MoveText [MoveText.Count - 1].name = "text1_" + i.ToString ();
				}
				MoveText.Add (Instantiate (m_kuang.transform.Find ("X").gameObject));
				MoveText [MoveText.Count - 1].transform.position = m_kuang.transform.Find ("X").position;
				MoveText [MoveText.Count - 1].transform.SetParent (m_parent.transform);
				MoveText [MoveText.Count - 1].name = "X";

				for (int i = 0; i < MoveText.Count; i++) {
					iTween.ScaleTo (MoveText [i],iTween.Hash("x", 0.72f,
						"y", 0.72f,
						"easeType", "linear",
						"time", 1f
					));
					// Each copy shrinks and flies to the child of m_sizi with the same name.
					iTween.MoveTo (MoveText[i], iTween.Hash ("position", m_sizi.transform.Find(MoveText[i].name).position, 
						"easeType", "linear",
						"time", 1f
					));
				}
				yield return new WaitForSeconds (1.1f);
				GameObject SiZi = Instantiate (m_kuang.transform.Find ("text0").gameObject); 
				SiZi.SetActive (true);
				SiZi.name = "text0";
				SiZi.transform.SetParent (m_parent.transform);
				SiZi.transform.position = m_sizi.transform.Find ("text0").position;
				SiZi.GetComponent<TextMesh> ().text = "";
				SiZi.GetComponent<TextMesh> ().color = Color.white;
				SiZi.transform.Find ("text").GetComponent<TextMesh> ().color = Color.white;

				string temp = string.Empty;
				// Types the expansion one character every 0.1 s; with 347 × 6 below level 3 it
				// reads "(300+40+7)×6".
				if (m_currentLevel < 3) {
					temp = "(" + (m_Num1 [m_currentTest] / 100 * 100).ToString () + "+" + (m_Num1 [m_currentTest] % 100 / 10 * 10).ToString () + "+" + (m_Num1 [m_currentTest] % 10).ToString () + ")";
					temp += "×" + m_Num [m_currentTest].ToString ();
				} else {
					temp = MoveText [2].GetComponent<TextMesh> ().text + MoveText [3].GetComponent<TextMesh> ().text;
					temp += "×(" + MoveText [1].GetComponent<TextMesh> ().text + "+" + MoveText [0].GetComponent<TextMesh> ().text + "0)";
				}
				for (int i = 0; i < temp.Length; i++) { 
					SiZi.GetComponent<TextMesh> ().text = SiZi.GetComponent<TextMesh> ().text + temp [i].ToString ();
					yield return new WaitForSeconds (0.1f);
				}
				GameObject SiZi1 = Instantiate (SiZi);
				SiZi1.transform.position = new Vector3 (SiZi.transform.position.x, SiZi.transform.position.y - 0.75f, 0);
				SiZi1.transform.SetParent (m_parent.transform);
				SiZi1.GetComponent<TextMesh> ().text = string.Empty;

				// The second line expands each part: "300×6+40×6+7×6".
				if (m_currentLevel < 3) {
					temp = (m_Num1 [m_currentTest] / 100 * 100).ToString () + "×" + m_Num [m_currentTest].ToString () + "+";
					temp += ((m_Num1 [m_currentTest] % 100 / 10) * 10).ToString () + "×" + m_Num [m_currentTest].ToString () + "+";
					temp += (m_Num1 [m_currentTest] % 10).ToString () + "×" + m_Num [m_currentTest].ToString ();
				} else {
					temp = MoveText [2].GetComponent<TextMesh> ().text + MoveText [3].GetComponent<TextMesh> ().text + "×" + MoveText [1].GetComponent<TextMesh> ().text + "+";
					temp += MoveText [2].GetComponent<TextMesh> ().text + MoveText [3].GetComponent<TextMesh> ().text + "×" + MoveText [0].GetComponent<TextMesh> ().text + "0";
				}


				for (int i = 0; i < temp.Length; i++) { 
					SiZi1.GetComponent<TextMesh> ().text = SiZi1.GetComponent<TextMesh> ().text + temp [i].ToString ();
					yield return new WaitForSeconds (0.1f);
				}
				GameObject SiZi2 = Instantiate (SiZi);
				SiZi2.transform.position = new Vector3 (SiZi1.transform.position.x, SiZi1.transform.position.y - 0.75f, 0);
				SiZi2.transform.SetParent (m_parent.transform);
				SiZi2.GetComponent<TextMesh> ().text = string.Empty;

				// temp2 is the total row's prefix; its copies are still in m_moveTexts because the
				// row-end clear runs only when another cell follows.
				string temp1 = (m_Num [m_currentTest] * m_Num1 [m_currentTest]).ToString ();
				string temp2 = m_moveTexts [0].transform.parent.gameObject.name.Split ('_') [0];
				GameObject[] T = new GameObject[temp1.Length];
				for (int i = 0; i < temp1.Length; i++) {
					T [i] = m_kuang.transform.Find (temp2 + "_" + i.ToString ()).Find ("text").gameObject;
					bool isTrue = false;
					for (int j = 0; j < m_moveTexts.Count; j++) {
						if (m_moveTexts [j].transform.parent == T [i].transform.parent) {
							isTrue = true;
						}
					}
					// A pre-filled cell has no copy, so one is added to be dropped or destroyed
					// with the others.
					if (!isTrue) {
						m_moveTexts.Add (Instantiate (T [i]));
						m_moveTexts [m_moveTexts.Count - 1].transform.position = T [i].transform.position;
						m_moveTexts [m_moveTexts.Count - 1].transform.SetParent (T [i].transform.parent);
					}
					GameObject Temp = Instantiate (T [i]);
					Temp.transform.position = T [i].transform.position;
					Temp.transform.SetParent (T [i].transform.parent);	
					Temp.name = i.ToString ();
					// Puts digit i, counted from the units, on the third line, right to left at
					// 0.275 spacing; with 4 digits the units sit at 0.14 + 3 × 0.275 right of
					// SiZi2.
					T [i].transform.position = new Vector3 (SiZi2.transform.position.x + 0.14f + (temp1.Length - 1) * 0.275f - i * 0.275f, SiZi2.transform.position.y);
					T [i].transform.localScale = new Vector3 (0.72f, 0.72f);
					T [i].gameObject.SetActive (true);
					// A gray copy stays on the third line above other sprites while the original
					// flies back.
					Temp = Instantiate (T [i]);
					Temp.transform.position = T [i].transform.position;
					Temp.transform.SetParent (SiZi2.transform);
					Temp.GetComponent<TextMesh> ().color = Color.gray;
					SetSortingOrder temp3 = Temp.AddComponent<SetSortingOrder> ();
					temp3.sortingOrder = 3;
				}

				yield return new WaitForSeconds (0.5f);
				// The digits grow back and return to their cells over 1 s.
				for (int i = 0; i < T.Length; i++) {
					iTween.ScaleTo (T [i], iTween.Hash ("x", 1f, 
						"y", 1f, 
						"easeType", "linear",
						"time", 1f
					));
					iTween.MoveTo (T [i], iTween.Hash ("x", m_kuang.transform.Find (temp2 + "_" + i.ToString ()).position.x, 
						"y", m_kuang.transform.Find (temp2 + "_" + i.ToString ()).position.y, 
						"easeType", "linear",
						"time", 1f
					));
				}
				yield return new WaitForSeconds (1.1f);
				// After a mistake in the last cell the entered copies drop away in red; otherwise
				// they are removed.
				if (!m_currentTestIsCorrect) {
					for (int i = 0; i < m_moveTexts.Count; i++) {
						m_moveTexts [i].GetComponent<TextMesh> ().color = Color.red;
						iTween.MoveTo (m_moveTexts [i], 
							iTween.Hash ("y", -4.6f, 
								"easeType", "linear", 
								"time", 1f
							));
					}	
				} else {
					for (int i = 0; i < m_moveTexts.Count; i++) {
						Destroy (m_moveTexts [i]);
					}
					m_moveTexts.Clear ();
				}

				StartCoroutine (NewScene ());
			}

		}
	}

	/// <summary>
	/// Reports the result, slides everything off the left edge and finishes; only a correct test
	/// advances m_currentTest.
	/// </summary>
	private IEnumerator NewScene() {

		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress fraction; after the third correct test it is 3/7 ≈ 0.43.
			float percentage = (float)m_currentTest / (float)m_maxTest;
			UpdateStatusBarOnSuccess (percentage);
		} else {
			UpdateStatusBarOnFailure ();
		}

		// Pause before the slide-out.
		yield return new WaitForSeconds (3f);
		iTween.MoveTo (m_parent, iTween.Hash ("x", -24f, 
			"easeType", "linear",
			"time", 1f
		));
		// The button container may already be destroyed by the completion path.
		if (m_buttonParent) {
			iTween.MoveTo (m_buttonParent, iTween.Hash ("x", -14f, 
				"easeType", "linear",
				"time", 1f
			));
		}
		yield return new WaitForSeconds (1.1f);

		Finish ();
	}

	/// <summary>
	/// Stops the button's wobble and shrinks it to zero in 0.5 s; iTween then calls MoveUp with the
	/// button as parameter.
	/// </summary>
	private void MoveDown(GameObject button){
		m_struct [int.Parse (button.name)] = new struc {
			_dise = m_struct [int.Parse (button.name)]._dise,
			_endPos = m_struct [int.Parse (button.name)]._endPos,
			_isDis = m_struct [int.Parse (button.name)]._isDis,
			_isMove = false,
			_isPos = m_struct [int.Parse (button.name)]._isPos,
			_speed = m_struct [int.Parse (button.name)]._speed
		};
		iTween.ScaleTo (button, iTween.Hash ("x", 0, 
			"y", 0, 
			"easeType", "linear",
			"time", 0.5,
			"oncomplete", "MoveUp",
			"onCompleteTarget", this.gameObject,
			"oncompleteparams", button
		));
	}

	/// <summary>
	/// Shows the digit again, which MouseDown hid, then grows the button and raises it from y = -7
	/// to _endPos over 1 s.
	/// </summary>
	private void MoveUp(GameObject button){
		button.transform.position = new Vector3 (m_struct [int.Parse (button.name)]._endPos.x, -7);
		button.transform.Find ("text").gameObject.SetActive (true);
		iTween.ScaleTo (button, iTween.Hash ("x", 1, 
			"y", 1, 
			"easeType", "linear",
			"time", 0.5
		));
		iTween.MoveTo (button, iTween.Hash ("x", m_struct [int.Parse (button.name)]._endPos.x, 
			"y", m_struct [int.Parse (button.name)]._endPos.y, 
			"easeType", "linear",
			"time", 1,
			"oncomplete", "IsMove",
			"onCompleteTarget", this.gameObject,
			"oncompleteparams", button
		));
	}

	/// <summary>
	/// Called when the rise ends; restarts the wobble.
	/// </summary>
	private void IsMove(GameObject button){
		m_struct [int.Parse (button.name)] = new struc {
			_dise = m_struct [int.Parse (button.name)]._dise,
			_endPos = m_struct [int.Parse (button.name)]._endPos,
			_isDis = m_struct [int.Parse (button.name)]._isDis,
			_isMove = true,
			_isPos = m_struct [int.Parse (button.name)]._isPos,
			_speed = m_struct [int.Parse (button.name)]._speed
		};
	}
}
