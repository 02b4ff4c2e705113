/*
 * Runs a seven-question exercise on a figure's sides. At level 0 the player picks the value for
 * the figure's bottom side; at levels 1 and 2 the player picks the perimeter of a rectangle or a
 * square. Start loads the prefabs, sets their fonts and precomputes every test's figure, answer
 * list and shuffled choice positions; BuildSectionUI then builds the scene for the test at
 * m_currentTest. MouseActions turns a click or a tap into a choice, locks input through
 * m_duringAnimation and m_controlRedo, and starts a coroutine for the current level. That
 * coroutine animates the answer into place, compares text and calls Finish. NewTest tears the
 * instances down and rebuilds them from the same precomputed arrays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TakeTheOppositeSideManager : SectionManager {
	// Game Object
	private GameObject m_square;
	private GameObject m_choice;
	private GameObject m_description;
	/// <summary>
	/// Description and expression are only instantiated at levels 1 and 2, so they stay null at
	/// level 0.
	/// </summary>
	private GameObject m_expression;
	/// <summary>
	/// On a tablet, holds the choice that received "down", so that a later "up" commits it; it is
	/// cleared when the finger leaves that choice.
	/// </summary>
	private GameObject m_iosObj;

	// Reference asset
	private Sprite m_BGPrefab;
	private GameObject m_squarePrefab;
	private GameObject m_choicePrefab;
	private GameObject m_descriptionPrefab;
	private GameObject m_expressionPrefab;
	private GameObject m_expression0Prefab;

	// Utility variable
	private int m_maxTest = 7;
	/// <summary>
	/// Index of the current test into the per-test arrays; it is only advanced by Finish on a
	/// correct answer.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set while a selection animation runs; MouseActions ignores every event while it is true.
	/// </summary>
	private bool m_duringAnimation;
	private int	m_currentLevel; 
	/// <summary>
	/// Set once a choice is committed and cleared by NewTest; while it is set, redo and the return,
	/// info and gold buttons are ignored.
	/// </summary>
	private bool m_controlRedo;

	/// <summary>
	/// Per test, the index of the square prefab child (named "0", "1", ...) that is shown as the
	/// figure.
	/// </summary>
	private int[] m_randomSquareNum;
	/// <summary>
	/// Per test, four values in the order correct, -1, -2, +1; choice child i always shows entry i,
	/// and only the positions are shuffled.
	/// </summary>
	private List<float>[] m_choiceNum;
	/// <summary>
	/// Per test, a random permutation of the choice children's world positions, used so the correct
	/// value is not always in the same place.
	/// </summary>
	private List<Vector3>[] m_pos;
	/// <summary>
	/// Live choice instances, indexed like m_choiceNum; cleared in NewTest before BuildSectionUI
	/// refills it.
	/// </summary>
	private List <GameObject> m_choiceList = new List <GameObject>();

	#region Unity Function

	// Use this for initialization
	private void Start () {
		BuildCommonUI();

		// LoadAssetBundle must run before LoadFont and InitGameVariables, because both read the
		// prefab fields it fills. InitGameVariables must run before BuildSectionUI, which indexes
		// the per-test arrays.
		LoadAssetBundle();
		LoadFont();

		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	private void Update () {
	}
	
	#endregion

	#region Abstract Method Declaration

	protected override void LoadAssetBundle () {
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section4");
		m_squarePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Square");
		m_choicePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Choice");
		m_descriptionPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Description");
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Expression");
		m_expression0Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Expression0");
	}

	/// <summary>
	/// Assigns the default Chinese font, and that font's material, to every TextMesh in the loaded
	/// prefabs. These are the prefab assets themselves, so every later Instantiate inherits the
	/// font. A TextMesh needs its MeshRenderer to use the font's material to draw that font's
	/// glyphs.
	/// </summary>
	protected void LoadFont () {

		Font numberFont = ResourceManager.Instance.defaultChineseFont;

		// Each figure child is expected to have at least three children (such as Top and Left),
		// each with Num and Unit text.
		for (int i = 0; i < m_squarePrefab.transform.childCount; i++) {
			for (int j=0; j<3; j++) {
				m_squarePrefab.transform.Find (i.ToString ()).GetChild (j).Find ("Num").GetComponent <TextMesh>().font = numberFont;
				m_squarePrefab.transform.Find (i.ToString ()).GetChild (j).Find ("Num").GetComponent <MeshRenderer>().material = numberFont.material;
				m_squarePrefab.transform.Find (i.ToString ()).GetChild (j).Find ("Unit").GetComponent <TextMesh>().font = numberFont;
				m_squarePrefab.transform.Find (i.ToString ()).GetChild (j).Find ("Unit").GetComponent <MeshRenderer>().material = numberFont.material;
			}
		}

		for (int i = 0; i < m_choicePrefab.transform.childCount; i++) {
			m_choicePrefab.transform.Find (i.ToString ()+"/Num").GetComponent <TextMesh>().font = numberFont;
			m_choicePrefab.transform.Find (i.ToString ()+"/Num").GetComponent <MeshRenderer>().material = numberFont.material;
			m_choicePrefab.transform.Find (i.ToString ()+"/Unit").GetComponent <TextMesh>().font = numberFont;
			m_choicePrefab.transform.Find (i.ToString ()+"/Unit").GetComponent <MeshRenderer>().material = numberFont.material;
		}

		m_descriptionPrefab.GetComponent<TextMesh>().font = numberFont;
		m_descriptionPrefab.GetComponent<MeshRenderer> ().material = numberFont.material;
		for (int i=0; i<3; i++) {
			m_descriptionPrefab.transform.GetChild (i).GetComponent < TextMesh >().font = numberFont;
			m_descriptionPrefab.transform.GetChild (i).GetComponent < MeshRenderer >().material = numberFont.material;
		}

		// Both expression prefabs are grids: rows named "0", "1", ... whose cells are named "0",
		// "1", ...; the loop walks every cell.
		for (int i = 0; i < m_expressionPrefab.transform.childCount; i++) {
			for (int j = 0; j < m_expressionPrefab.transform.Find (i.ToString ()).childCount; j++) {
				m_expressionPrefab.transform.Find (i.ToString ()+"/"+j.ToString ()).GetComponent <TextMesh>().font = numberFont;
				m_expressionPrefab.transform.Find (i.ToString ()+"/"+j.ToString ()).GetComponent <MeshRenderer>().material = numberFont.material;
			}
		}

		for (int i = 0; i < m_expression0Prefab.transform.childCount; i++) {
			for (int j = 0; j < m_expression0Prefab.transform.Find (i.ToString ()).childCount; j++) {
				m_expression0Prefab.transform.Find (i.ToString ()+"/"+j.ToString ()).GetComponent <TextMesh>().font = numberFont;
				m_expression0Prefab.transform.Find (i.ToString ()+"/"+j.ToString ()).GetComponent <MeshRenderer>().material = numberFont.material;
			}
		}
	}

	/// <summary>
	/// Precomputes all m_maxTest tests in one pass, so a redo shows the same figure and choice
	/// layout again.
	/// </summary>
	protected override void InitGameVariables () {
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomSquareNum = new int[m_maxTest];
		m_pos = new List < Vector3>[m_maxTest];
		m_choiceNum = new List <float>[m_maxTest];
		float m_posX = 0;
		float m_num = 0;
		for (int i = 0; i < m_maxTest; i++) {
			m_pos [i] = new List <Vector3> ();
			m_choiceNum [i] = new List <float>();
			// Random.Range with int bounds excludes the upper bound, so the index is always a
			// valid child.
			m_randomSquareNum [i] = Random.Range (0, m_squarePrefab.transform.childCount);
			if (m_currentLevel == 0) {
				// At level 0 the candidate value is the Top side's number, parsed as an int.
				m_num = int.Parse (m_squarePrefab.transform.Find (m_randomSquareNum [i].ToString () + "/Top/Num").GetComponent <TextMesh>().text);
			} else if (m_currentLevel == 1 || m_currentLevel == 2) {
				float m_width = float.Parse (m_squarePrefab.transform.Find (m_randomSquareNum [i].ToString () + "/Top/Num").GetComponent <TextMesh>().text);
				float m_height = float.Parse (m_squarePrefab.transform.Find (m_randomSquareNum [i].ToString () + "/Left/Num").GetComponent <TextMesh>().text);
				if (m_currentLevel == 1) {
					// Level 1 rerolls until width differs from height, so it needs at least one
					// non-square child; with none the loop does not end.
					while (m_width == m_height) {
						m_randomSquareNum [i] = Random.Range (0, m_squarePrefab.transform.childCount);
						m_width = float.Parse (m_squarePrefab.transform.Find (m_randomSquareNum [i].ToString () + "/Top/Num").GetComponent <TextMesh>().text);
						m_height = float.Parse (m_squarePrefab.transform.Find (m_randomSquareNum [i].ToString () + "/Left/Num").GetComponent <TextMesh>().text);
					}
				} else if (m_currentLevel == 2) {
					// Level 2 rerolls until width equals height, so at least one square child must
					// exist.
					while (m_width != m_height) {
						m_randomSquareNum [i] = Random.Range (0, m_squarePrefab.transform.childCount);
						m_width = float.Parse (m_squarePrefab.transform.Find (m_randomSquareNum [i].ToString () + "/Top/Num").GetComponent <TextMesh>().text);
						m_height = float.Parse (m_squarePrefab.transform.Find (m_randomSquareNum [i].ToString () + "/Left/Num").GetComponent <TextMesh>().text);
					}
				}
				// Perimeter, e.g. width 3 and height 5 give (3+5)*2 = 16.
				m_num = (m_width + m_height)*2;
			}
			// With 16 the list becomes 16, 15, 14, 17; entry 0 is always the computed value.
			m_choiceNum [i].Add (m_num);
			m_choiceNum [i].Add (m_num-1);
			m_choiceNum [i].Add (m_num-2);
			m_choiceNum [i].Add (m_num+1);
			// Rejection sampling: it redraws a child index until its position is not yet in the
			// list, giving each test a shuffled order of all choice positions.
			for (int j=0; j< m_choicePrefab.transform.childCount; j++) {
				m_posX = Random.Range (0, m_choicePrefab.transform.childCount);
				while (m_pos [i].Contains (m_choicePrefab.transform.Find (m_posX.ToString ()).position)) {
					m_posX = Random.Range (0, m_choicePrefab.transform.childCount);
				}
				m_pos [i].Add (m_choicePrefab.transform.Find (m_posX.ToString ()).position);
			}	
		}
	}

	/// <summary>
	/// Builds the scene for m_currentTest from the precomputed arrays. NewTest calls it again after
	/// destroying the previous instances.
	/// </summary>
	protected override void BuildSectionUI () {
		// set BG
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.68f, 0f);

		// Square
		m_square = Instantiate (m_squarePrefab);
		m_square.name = "Square";
		// Activates the figure chosen for this test inside the fresh square instance.
		m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString ()).gameObject.SetActive (true);

		// Choice 
		m_choice = Instantiate (m_choicePrefab);
		m_choice.name = "Choice";
		// Child i gets value i and the i-th shuffled position, so the correct value sits at index
		// 0 wherever it appears on screen.
		for (int i = 0; i < m_choiceNum[m_currentTest].Count; i++) {
			m_choice.transform.Find (i.ToString () + "/Num").GetComponent <TextMesh> ().text = m_choiceNum [m_currentTest] [i].ToString ();
			m_choice.transform.Find (i.ToString ()).position = m_pos [m_currentTest][i];
			m_choiceList.Add (m_choice.transform.Find (i.ToString ()).gameObject);
		}

		if (m_currentLevel == 1 || m_currentLevel == 2) {
			// Square
			m_square.transform.position = new Vector3 (m_square.transform.position.x, -2.0f, 0.0f);
			// The perimeter levels hide the bottom label and show the left one, so width and
			// height are both visible.
			m_square.transform.Find (m_randomSquareNum[m_currentTest].ToString() + "/Bottom").gameObject.SetActive (false);
			m_square.transform.Find (m_randomSquareNum[m_currentTest].ToString() + "/Left").gameObject.SetActive (true);

			// Choice 
			m_choice.transform.position = new Vector3 (m_choice.transform.position.x, 1.5f, 0.0f);

			// Description
			m_description = Instantiate (m_descriptionPrefab);
			m_description.name = "Description";

			// Expression
			string m_width = m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Top/Num").GetComponent <TextMesh>().text;
			string m_height = m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Left/Num").GetComponent <TextMesh>().text;
			// Compares the label texts as strings, the same way InitGameVariables chose the
			// figure; equal sides select the square expression layout.
			if (m_width == m_height) {
				m_description.GetComponent <TextMesh>().text = "正方形";
				m_expression = Instantiate (m_expression0Prefab);
			} else {
				m_expression = Instantiate (m_expressionPrefab);
			}
			m_expression.name = "Expression";
			// Each row's first cell is made fully transparent and the other cells are hidden, so
			// CalcCicumference can fade and reveal them in order.
			for (int i = 0; i < m_expression.transform.childCount; i++) {
				for (int j = 0; j < m_expression.transform.Find (i.ToString ()).childCount; j++) {
					if (j == 0) {
						m_expression.transform.Find (i.ToString ()+"/"+j.ToString ()).GetComponent<MeshRenderer> ().material.color = new Color32 (255, 255, 255, 0);
					} else {
						m_expression.transform.Find (i.ToString ()+"/"+j.ToString ()).gameObject.SetActive (false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Routes pointer events. Base handling runs only after the animation and redo locks have been
	/// checked, and a blocked base stops all further handling.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation) {
			return;
		}

		if (m_controlRedo) {
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
				return;
			}
		}
		base.MouseActions (sender, eventString);
		if (p_blocked)
			return;
		
		// Redo acts only before a choice is committed; afterwards m_controlRedo keeps it from
		// interrupting the animation.
		if (sender == p_redo) {
			if (eventString == "down") {
				if (!m_controlRedo) {
					RedoCurrentTest ();
				}
			}
		}
		for (int i = 0; i < m_choiceList.Count; i++) {
			if (sender == m_choiceList [i]) {
				// Hover highlighting applies only on non-tablet devices; "exit" hides the
				// highlight on both.
				if (eventString == "enter") {
					if (!ResourceManager.Instance.isTablet) {
						m_choiceList [i].transform.Find  ("Enter").gameObject.SetActive (true);
					}
				}
				if (eventString == "exit") {
					m_choiceList [i].transform.Find  ("Enter").gameObject.SetActive (false);
					if (ResourceManager.Instance.isTablet) {
						if (sender == m_iosObj) {
							m_iosObj = null;
						}
					}
				}
				// On a tablet, "down" highlights the choice and remembers it, because the commit
				// waits for the matching "up".
				if (ResourceManager.Instance.isTablet) {
					if (eventString == "down") {
						m_choiceList [i].transform.Find  ("Enter").gameObject.SetActive (true);
						m_iosObj = sender;
					}
				}
				// Commit happens on "down" on desktop, or on "up" on a tablet while a pressed
				// choice is still remembered. Dragging off a choice clears m_iosObj, so a release
				// there does not select.
				if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
					m_duringAnimation = true;
					m_controlRedo = true;

					if (ResourceManager.Instance.isTablet) {
						m_iosObj = null;
					}
					// Only the picked choice stays visible, and the coroutine animates it.
					for (int j = 0; j < m_choiceList.Count; j++) {
						if (j != i) {
							m_choiceList [j].SetActive (false);
						}
					}
					if (m_currentLevel == 0) {
						StartCoroutine (MyAnimation (i));
					} else if (m_currentLevel == 1 || m_currentLevel == 2) {
						StartCoroutine (CalcCicumference (i));
					}
				}
			}
		}
	}

	/// <summary>
	/// Redo counts as a wrong attempt for the flag, then rebuilds the same test, since
	/// m_currentTest is unchanged.
	/// </summary>
	private void RedoCurrentTest () {
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Clears m_choiceList before rebuilding so indices match the new instances, then releases both
	/// input locks.
	/// </summary>
	protected override void NewTest () {
		Destroy (m_choice);
		Destroy (m_square);
		Destroy (m_description);
		Destroy (m_expression);
		m_choiceList.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
		m_controlRedo = false;
	}

	private void UpdatePlayerOnFailure () {
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// On success the progress fraction uses the already incremented count, e.g. the third correct
	/// answer gives 3/7 ≈ 0.43. On failure m_currentTest stays, so the same test is shown again.
	/// </summary>
	private void Finish () {
		if (m_currentTestIsCorrect) {
			m_currentTest += 1;
			float m_progress = (float)m_currentTest / (float)m_maxTest;
			// hook to update player animation on success
			UpdatePlayerOnSuccess();

			// hook to update status bar on success
			UpdateStatusBarOnSuccess( m_progress );

		} else {
			// hook to update player animation on failure
			UpdatePlayerOnFailure();

			// hook to update status bar on failure
			UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator WaitOnFailure () {
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}

	#endregion

	#region Animation 

	/// <summary>
	/// Perimeter animation. It moves the picked value into the description, writes and reveals the
	/// formula, computes the expected text, then compares it with the picked value.
	/// </summary>
	private IEnumerator CalcCicumference (int m_para) {
		yield return new WaitForSeconds (0.5f);
		m_choiceList [m_para].GetComponent <SpriteRenderer> ().enabled = false;
		m_choiceList [m_para].transform.Find ("Enter").gameObject.SetActive (false);
		iTween.MoveTo (m_choiceList [m_para].transform.Find ("Num").gameObject, iTween.Hash ("position", m_description.transform.Find("Num").position, "time", 0.8f, "EaseType", "linear"));
		iTween.MoveTo (m_choiceList [m_para].transform.Find ("Unit").gameObject, iTween.Hash ("position", m_description.transform.Find("Unit").position, "time", 0.8f, "EaseType", "linear"));
		// Each wait is slightly longer than the 0.8 s tween, so the move has finished before the
		// next step.
		yield return new WaitForSeconds (0.81f);

		iTween.MoveTo (m_square, iTween.Hash ("x", m_square.transform.position.x - 2.5f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.5f);
		// For a square the result is side*4, e.g. side 2.5 gives "10", which is the text produced
		// by (2.5+2.5)*2 in InitGameVariables.
		if (m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Top/Num").GetComponent <TextMesh>().text == m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Left/Num").GetComponent <TextMesh>().text) {
			m_expression.transform.Find ("2/1").GetComponent <TextMesh>().text = m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Top/Num").GetComponent <TextMesh>().text;
			m_expression.transform.Find ("3/1").GetComponent <TextMesh>().text = (float.Parse (m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Top/Num").GetComponent <TextMesh>().text) * 4).ToString ();
			m_expression.transform.Find ("3/1/Move").GetComponent <TextMesh>().text = m_expression.transform.Find ("3/1").GetComponent <TextMesh>().text;
		} else {
			m_expression.transform.Find ("2/2").GetComponent <TextMesh>().text = m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Top/Num").GetComponent <TextMesh>().text;
			m_expression.transform.Find ("2/4").GetComponent <TextMesh>().text = m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Left/Num").GetComponent <TextMesh>().text;
			// For a rectangle the result is copied from choice 0, which always carries the correct
			// perimeter.
			m_expression.transform.Find ("3/1").GetComponent <TextMesh>().text = m_choiceList [0].transform.Find ("Num").GetComponent <TextMesh>().text;
			m_expression.transform.Find ("3/1/Move").GetComponent <TextMesh>().text = m_choiceList [0].transform.Find ("Num").GetComponent <TextMesh>().text;
		}
		// Reveals the formula row by row: each row's first cell fades in over 0.3 s, then each
		// further cell appears 0.2 s apart.
		for (int i = 0; i < m_expression.transform.childCount; i++) { 
			for (int j = 0; j < m_expression.transform.Find (i.ToString ()).childCount; j++) {
				if (j == 0) {
					iTween.ColorTo (m_expression.transform.Find (i.ToString () + "/" + j.ToString ()).gameObject, iTween.Hash ("a", 1, "time", 0.3f));
					yield return new WaitForSeconds (0.3f);
				} else {
					m_expression.transform.Find (i.ToString () + "/" + j.ToString ()).gameObject.SetActive (true);
					yield return new WaitForSeconds (0.2f);
				}
			}
		}
		// The result moves to just below the description's slot and stops there, before the
		// comparison decides where it goes next.
		iTween.MoveTo (m_expression.transform.Find ("3/1/Move").gameObject, iTween.Hash ("position", m_description.transform.Find("Num").position-new Vector3(0,0.5f,0), "time", 0.8f, "EaseType", "linear"));
		iTween.MoveTo (m_expression.transform.Find ("3/2/Move").gameObject, iTween.Hash ("position", m_description.transform.Find("Unit").position-new Vector3(0,0.5f,0), "time", 0.8f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.81f);

		// Compares as strings; a match snaps the result into the slot and reports success.
		string m_str0 = m_expression.transform.Find ("3/1/Move").GetComponent <TextMesh>().text;
		string m_str1 = m_choiceList [m_para].transform.Find ("Num").GetComponent <TextMesh>().text;
		if (m_str0 == m_str1) {
			iTween.MoveTo (m_expression.transform.Find ("3/1/Move").gameObject, iTween.Hash ("position", m_description.transform.Find("Num").position, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_expression.transform.Find ("3/2/Move").gameObject, iTween.Hash ("position", m_description.transform.Find("Unit").position, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.5f);
			m_currentTestIsCorrect = true;
			Finish ();
		} else {
			// On a mismatch the result stops closer to the slot, turns red and drops to y -5.2.
			iTween.MoveTo (m_expression.transform.Find ("3/1/Move").gameObject, iTween.Hash ("position", m_description.transform.Find("Num").position-new Vector3(0,0.25f,0), "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_expression.transform.Find ("3/2/Move").gameObject, iTween.Hash ("position", m_description.transform.Find("Unit").position-new Vector3(0,0.25f,0), "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.5f);

			m_expression.transform.Find ("3/1/Move").GetComponent <TextMesh>().color = Color.red;
			m_expression.transform.Find ("3/2/Move").GetComponent <TextMesh>().color = Color.red;
			iTween.MoveTo (m_expression.transform.Find ("3/1/Move").gameObject, iTween.Hash ("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
			iTween.MoveTo (m_expression.transform.Find ("3/2/Move").gameObject, iTween.Hash ("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.8f);

			m_currentTestIsCorrect = false;
			// The middle beacon is placed 0.25 to the right of where the dropped number ends,
			// using only its x coordinate.
			p_beaconMiddle.transform.position = new Vector3 (m_expression.transform.Find ("3/1/Move").position.x + 0.25f, 0f, 0f);
			Finish ();
		}
	}

	/// <summary>
	/// Level 0 animation. A line is swept from the top of the figure to the bottom, the bottom
	/// label is revealed, and the picked value flies onto it and is compared by text.
	/// </summary>
	private IEnumerator MyAnimation (int m_para) {		
		// Taken before any waits, this is the figure's rendered height, which is the distance the
		// line travels.
		float m_height = m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString ()).GetComponent <Renderer> ().bounds.size.y;
		yield return new WaitForSeconds (0.5f);
		iTween.ScaleTo (m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Line").gameObject, iTween.Hash ("y", 0.8f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.51f);
		// The line is moved down by exactly the figure's height, so it ends at the opposite side.
		iTween.MoveTo (m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Line").gameObject, iTween.Hash ("y", m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Line").position.y - m_height, "time", 0.8f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.81f);
		// Swaps the bottom placeholder for the actual bottom number and unit, which the picked
		// value is then compared against.
		m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Bottom/X").gameObject.SetActive (false);
		m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Bottom/Num").gameObject.SetActive (true);
		m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Bottom/Unit").gameObject.SetActive (true);
		yield return new WaitForSeconds (0.5f);

		m_choiceList [m_para].GetComponent <SpriteRenderer> ().enabled = false;
		m_choiceList [m_para].transform.Find ("Enter").gameObject.SetActive (false);
		// The picked Num and Unit move to 0.3 below the bottom label and scale to the lossy scale
		// of its Num, so both match the label's size.
		iTween.MoveTo (m_choiceList [m_para].transform.Find ("Num").gameObject, iTween.Hash ("position", m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Bottom/Num").position-new Vector3(0,0.3f,0), "time", 0.8f, "EaseType", "linear"));
		iTween.MoveTo (m_choiceList [m_para].transform.Find ("Unit").gameObject, iTween.Hash ("position", m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Bottom/Unit").position-new Vector3(0,0.3f,0), "time", 0.8f, "EaseType", "linear"));
		iTween.ScaleTo (m_choiceList [m_para].transform.Find ("Num").gameObject, iTween.Hash ("x", m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Bottom/Num").lossyScale.x, "y", m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Bottom/Num").lossyScale.y, "time", 0.8f, "EaseType", "linear"));
		iTween.ScaleTo (m_choiceList [m_para].transform.Find ("Unit").gameObject, iTween.Hash ("x", m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Bottom/Num").lossyScale.x, "y", m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Bottom/Num").lossyScale.y, "time", 0.8f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.81f);

		// Correct only when the picked text equals the bottom label's text exactly.
		string m_str0 = m_choiceList [m_para].transform.Find ("Num").GetComponent <TextMesh>().text;
		string m_str1 = m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Bottom/Num").GetComponent <TextMesh>().text;
		if (m_str0 == m_str1) {
			iTween.MoveTo (m_choiceList [m_para].transform.Find ("Num").gameObject, iTween.Hash ("position", m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Bottom/Num").position, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_choiceList [m_para].transform.Find ("Unit").gameObject, iTween.Hash ("position", m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Bottom/Unit").position, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.5f);
			m_currentTestIsCorrect = true;
			Finish ();
		} else {
			// On a mismatch the value stops 0.2 below the label, turns red and falls to y -5.2
			// before Finish reports failure.
			iTween.MoveTo (m_choiceList [m_para].transform.Find ("Num").gameObject, iTween.Hash ("position", m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Bottom/Num").position-new Vector3(0,0.2f,0), "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo (m_choiceList [m_para].transform.Find ("Unit").gameObject, iTween.Hash ("position", m_square.transform.Find (m_randomSquareNum [m_currentTest].ToString () + "/Bottom/Unit").position-new Vector3(0,0.2f,0), "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.5f);

			m_choiceList [m_para].transform.Find ("Num").GetComponent <TextMesh>().color = Color.red;
			m_choiceList [m_para].transform.Find ("Unit").GetComponent <TextMesh>().color = Color.red;
			iTween.MoveTo (m_choiceList [m_para].transform.Find ("Num").gameObject, iTween.Hash ("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
			iTween.MoveTo (m_choiceList [m_para].transform.Find ("Unit").gameObject, iTween.Hash ("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.8f);

			m_currentTestIsCorrect = false;
			// Positions the middle beacon 0.25 to the right of where the picked number fell.
			p_beaconMiddle.transform.position = new Vector3 (m_choiceList [m_para].transform.Find ("Num").position.x + 0.25f, 0f, 0f);
			Finish ();
		}
	}

	#endregion
}
