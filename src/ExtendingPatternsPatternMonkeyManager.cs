/*
 * Runs a colour-pattern exercise. A row of circles shows a repeating unit of two, three or four
 * colours, and the player completes the next unit by picking a swatch colour with a pen and
 * clicking the blank circles. InitGameVariables generates all tests in advance (the palette order
 * and the unit colours of each). BuildSectionUI builds the scene for m_currentTest, and
 * MouseActions alternates clickability between palette and circles through ForDown. When a whole
 * unit is filled, MyAnimation lowers the reference row onto the answer circles one group at a
 * time, compares colours and reports through Finish, while NewTest tears the scene down and
 * rebuilds it from the same shared fields.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Level 0 uses two-colour units, level 1 three and level 2 four. Level 3 switches by test index:
/// tests 0–1 use two colours, 2–3 use three, and 4 onward use four. Nearly every method below
/// repeats this three-way split.
/// </summary>
public class ExtendingPatternsPatternMonkeyManager : SectionManager
{

	private GameObject m_bgBorder;
	private GameObject m_pen;
	private GameObject m_circle;
	private GameObject m_parent;
	private GameObject m_ground;
	/// <summary>
	/// On tablets, holds the swatch or circle that received "down". A later "up" commits only while
	/// it is still set, and "exit" from that object clears it, so sliding off before release
	/// cancels the pick.
	/// </summary>
	private GameObject m_iosObj;


	private Sprite m_BGPrefab;
	private GameObject m_bgBorderPrefab;
	private GameObject m_penPrefab;
	private GameObject m_circlePrefab;
	private GameObject m_groundPrefab;

	/// <summary>
	/// Answer circles in creation order. Index i matches child "i" of the reference Circle row, and
	/// MyAnimation pairs them by that index.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_circleList = new System.Collections.Generic.List <GameObject> ();
	/// <summary>
	/// Answer circles whose colour differed from the reference during MyAnimation; any entry makes
	/// the test a failure.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_errorList = new System.Collections.Generic.List <GameObject> ();

	/// <summary>
	/// Scratch list refilled for each test in InitGameVariables and cleared in NewTest.
	/// </summary>
	private System.Collections.Generic.List<Color> m_colorList = new System.Collections.Generic.List <Color> ();

	private int m_currentTest;
	/// <summary>
	/// Number of pregenerated tests and the denominator of the completion fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;


	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Enables the pen following the pointer in Update; MyAnimation and NewTest clear it.
	/// </summary>
	private bool m_update;

	/// <summary>
	/// Count of answer circles committed in the current test, reset to 0 by NewTest.
	/// InitGameVariables and MyAnimation declare locals of the same name that shadow it.
	/// </summary>
	private int m_index ;

	/// <summary>
	/// World positions of the palette swatches, read from the prefab in child-name order.
	/// </summary>
	private System.Collections.Generic.List<Vector3> m_pos;
	/// <summary>
	/// Per test, a permutation of m_pos giving where each swatch is placed.
	/// </summary>
	private System.Collections.Generic.List<Vector3>[] m_randomPos;
	/// <summary>
	/// Set while a commit is in flight. It blocks the redo button and the return, info and gold
	/// buttons until ForDown finishes.
	/// </summary>
	private bool m_controlRedo;
	/// <summary>
	/// Per test, the unit colours (2 to 4 entries). Entries may repeat except in two-colour tests.
	/// </summary>
	private System.Collections.Generic.List<Color>[] m_randomColor0;
	/// <summary>
	/// Per test, a permutation of swatch indices from which the unit colours are drawn.
	/// </summary>
	private System.Collections.Generic.List<int>[] m_randomColor;

	/// <summary>
	/// The order matters. Prefabs must be loaded before InitGameVariables reads m_bgBorderPrefab,
	/// and BuildSectionUI indexes the generated data by m_currentTest, so it runs last.
	/// </summary>
	void Start()
	{
		BuildCommonUI ();
		LoadAssetBundle ();
		LoadFont ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	void Update()
	{
		if (!p_blocked)
		{
			if (m_update) {
				// Passing minus the camera's z as the depth maps the pointer onto the z = 0 plane
				// when the camera sits on the negative z side.
				Vector3 mousePosition = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
				// Only inside this box does the pen replace the system cursor. Outside it the
				// cursor reappears and the pen stays where it was last placed.
				if (mousePosition.x > -8f && mousePosition.x < 7f && mousePosition.y < 5.2f && mousePosition.y > -5f) {
					// Subtracting (-0.5, 0.5) puts the pen 0.5 right of and 0.5 below the pointer;
					// a pointer at (1, 2) places the pen at (1.5, 1.5).
					m_pen.transform.position = mousePosition - new Vector3 (-0.5f, 0.5f, 0f);
					Cursor.visible = false;
				} else {
					Cursor.visible = true;
				}
			}
		}
	}

	protected override void LoadAssetBundle()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("Bg_Section2");
		m_bgBorderPrefab = p_assetBundle.LoadAsset <GameObject>("Section1_BgBorder");
		m_penPrefab = p_assetBundle.LoadAsset <GameObject>("Section2_Pen");
		m_circlePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_Circle");
		m_groundPrefab = p_assetBundle.LoadAsset <GameObject>("Section1_Ground");
	}

	protected void LoadFont()
	{
		Font m_Font = ResourceManager.Instance.defaultChineseFont;
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_pos = new System.Collections.Generic.List <Vector3> ();
		m_randomPos = new System.Collections.Generic.List <Vector3>[m_maxTest];
		m_randomColor = new System.Collections.Generic.List <int>[m_maxTest];
		m_randomColor0 = new System.Collections.Generic.List <Color>[m_maxTest];

		// This local shadows the field, so generating tests leaves the click count untouched.
		int m_index = 0;
		int m_temp = 0;

		// For levels 0–2 the Circle row layout is applied to the loaded prefab itself, so every
		// BgBorder instantiated later inherits it. Level 3 leaves the prefab alone and adjusts
		// each instance in BuildSectionUI.
		if (m_currentLevel < 1) {
			m_temp = 2;
			for (int i = 8; i < 12; i++) {
				m_bgBorderPrefab.transform.Find ("Circle").Find (i.ToString ()).gameObject.SetActive (false);
			}
		} else if (m_currentLevel == 1) {
			m_temp = 3;
			m_bgBorderPrefab.transform.Find ("Circle").localPosition = new Vector3 (-5.04f, 0f, 0f);
			for (int i = 9; i < 12; i++) {
				m_bgBorderPrefab.transform.Find ("Circle").Find (i.ToString ()).gameObject.SetActive (false);
			}
		} else if (m_currentLevel == 2) {
			m_temp = 4;
			m_bgBorderPrefab.transform.Find ("Circle").localPosition = new Vector3 (-6.93f, 0f, 0f);
		}

		// Children are looked up by the names "0" to childCount-1, so every such name must exist
		// under Color.
		for (int i = 0; i < m_bgBorderPrefab.transform.Find ("Color").childCount; i++) {
			m_pos.Add (m_bgBorderPrefab.transform.Find ("Color").Find (i.ToString ()).position);
		}

		// Each iteration builds test j. At level 3, the unit length m_temp is chosen from j.
		for (int j = 0; j < m_maxTest; j++) {
			m_randomPos [j] = new System.Collections.Generic.List <Vector3> ();
			m_randomColor [j] = new System.Collections.Generic.List <int> ();
			m_randomColor0 [j] = new System.Collections.Generic.List <Color> ();
			if (m_currentLevel == 3 && j < 2) {
				m_temp = 2;
			} else if (m_currentLevel == 3 && j > 1 && j < 4) {
				m_temp = 3;
			} else if (m_currentLevel == 3 && j > 3) {
				m_temp = 4;
			}
			// Two rejection-sampling draws repeat until an unused value appears, producing a
			// random permutation of positions and one of swatch indices. Both finish because
			// exactly childCount distinct values exist and childCount picks are made.
			for (int i = 0; i < m_bgBorderPrefab.transform.Find ("Color").childCount; i++) {
				m_index = Random.Range (0, m_pos.Count);
				while (m_randomPos [j].Contains(m_pos[m_index])) {
					m_index = Random.Range (0, m_pos.Count);
				}
				m_randomPos [j].Add (m_pos [m_index]);

				m_index = Random.Range (0, m_bgBorderPrefab.transform.Find ("Color").childCount);
				while (m_randomColor [j].Contains (m_index)) {
					m_index = Random.Range (0, m_bgBorderPrefab.transform.Find ("Color").childCount);
				}
				m_randomColor [j].Add (m_index);
			}

			// m_colorList becomes the swatch colours in the shuffled order given by
			// m_randomColor[j].
			m_colorList.Clear ();

			for (int i = 0; i < m_randomPos [j].Count; i++) {
				m_colorList.Add (m_bgBorderPrefab.transform.Find ("Color").Find (m_randomColor [j] [i].ToString ()).GetComponent <SpriteRenderer> ().color);
			}
			// Draws m_temp unit colours. Two-colour tests redraw until the two differ; longer
			// units may repeat, e.g. [red, red, blue].
			for (int i = 0; i < m_temp; i++) {
				m_index = Random.Range (0, m_colorList.Count);
				if (m_currentLevel == 0 || (m_currentLevel == 3 && j < 2)) {
					while (m_randomColor0 [j].Contains (m_colorList [m_index])) {
						m_index = Random.Range (0, m_colorList.Count);
					}
				}
				m_randomColor0 [j].Add (m_colorList [m_index]);
			}
			// A three- or four-colour unit whose entries are all equal is rejected. j-- retries
			// the same test, and its lists are replaced with fresh ones at the top of the loop.
			if  ( ((m_currentLevel == 1 || (m_currentLevel == 3 && j > 1 && j < 4)) && (m_randomColor0 [j][0] == m_randomColor0 [j][1] && m_randomColor0 [j][1] == m_randomColor0 [j][2])) || 
				((m_currentLevel == 2 || (m_currentLevel == 3 && j > 3)) && (m_randomColor0 [j][0] == m_randomColor0 [j][1] && m_randomColor0 [j][1] == m_randomColor0 [j][2] && m_randomColor0 [j][2] == m_randomColor0 [j][3])) ){
				j--;
			}
		}
	}

	/// <summary>
	/// Builds the scene for m_currentTest from the pregenerated data; both Start and NewTest call
	/// it.
	/// </summary>
	protected override void BuildSectionUI()
	{
		GameObject.Find ("Background").transform.GetComponent <SpriteRenderer> ().sprite = m_BGPrefab;

		m_ground = Instantiate (m_groundPrefab);
		m_ground.name = "Ground";
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.38f, 0f);

		m_bgBorder = Instantiate (m_bgBorderPrefab);
		m_bgBorder.name = "BgBorder";
		// Four-colour tests widen the border and background by a factor of 1.17 in x.
		if (m_currentLevel == 2 || (m_currentLevel == 3 && m_currentTest > 3 )){
			m_bgBorder.transform.Find ("Border").localScale = new Vector3 (1.17f, 1f, 1f);
			m_bgBorder.transform.Find ("Bg").localScale = new Vector3 (1.17f, 1f, 1f);
		}
		// Swatches keep their own colours; only their positions are shuffled, so the palette order
		// differs per test.
		for (int i = 0; i < m_randomPos [m_currentTest].Count; i++) {
			m_bgBorder.transform.Find ("Color").Find (i.ToString ()).position = m_randomPos [m_currentTest] [i];
		}

		m_pen = Instantiate (m_penPrefab);
		m_pen.name = "Pen";
		m_update = true;

		// For level 3, applies to this instance the same Circle row layout that levels 0–2 applied
		// to the prefab. Because the prefab is unchanged at level 3, each rebuilt instance starts
		// from the full row.
		if (m_currentLevel == 3 && m_currentTest < 2) {
			for (int i = 8; i < 12; i++) {
				m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).gameObject.SetActive (false);
			}
		} else if (m_currentLevel == 3 && (m_currentTest > 1 && m_currentTest < 4) ) {
			m_bgBorder.transform.Find ("Circle").localPosition = new Vector3 (-5.04f, 0f, 0f);
			for (int i = 9; i < 12; i++) {
				m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).gameObject.SetActive (false);
			}
		} else if (m_currentLevel == 3 && m_currentTest > 3) {
			m_bgBorder.transform.Find ("Circle").localPosition = new Vector3 (-6.93f, 0f, 0f);
		}

		m_parent = new GameObject ("Parent");

		int m_temp = 0;

		// Number of answer circles: 8 (four two-colour units), 9 (three three-colour units) or 12
		// (three four-colour units).
		if (m_currentLevel == 0 || (m_currentLevel == 3 && m_currentTest < 2) ) {
			m_temp = 8;
		} else if (m_currentLevel == 1 || (m_currentLevel == 3 && (m_currentTest > 1 && m_currentTest < 4)) ) {
			m_temp = 9;
		} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_currentTest > 3) ){
			m_temp = 12;
		}

		for (int i = 0; i < m_temp; i++) {
			m_circle = Instantiate (m_circlePrefab);
			m_circle.name = i.ToString ();
			// Circles are spaced by their width plus 0.5 along x starting at 0. Their names "i"
			// match the reference row's children.
			m_circle.transform.position = new Vector3 ((m_circle.GetComponent <Renderer> ().bounds.size.x + 0.5f) * i, 0f, 0f);
			m_circle.transform.parent = m_parent.transform;
			m_circleList.Add (m_circle);
			// The first 6 (or 8) circles are prefilled with the unit repeated via i % k, with
			// question mark and border hidden. The remaining circles keep their question marks and
			// form exactly one unit for the player; for [A,B,C], circles 0–5 read A B C A B C and
			// 6–8 are blank.
			if (m_currentLevel == 0 || (m_currentLevel == 3 && m_currentTest < 2)) {
				if (i < 6) { 
					m_circle.GetComponent <SpriteRenderer>().color = m_randomColor0 [m_currentTest] [i % 2];
					m_circle.transform.Find ("QuestionMark").gameObject.SetActive (false);
					m_circle.transform.Find ("Border").gameObject.SetActive (false);
				}
			} else if (m_currentLevel == 1 || (m_currentLevel == 3 && (m_currentTest > 1 && m_currentTest < 4 ))) {
				if (i < 6) {
					m_circle.GetComponent <SpriteRenderer>().color = m_randomColor0 [m_currentTest] [i % 3];
					m_circle.transform.Find ("QuestionMark").gameObject.SetActive (false);
					m_circle.transform.Find ("Border").gameObject.SetActive (false);
				}
			} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_currentTest > 3) ){
				if (i < 8) {
					m_circle.GetComponent <SpriteRenderer>().color = m_randomColor0 [m_currentTest] [i % 4];
					m_circle.transform.Find ("QuestionMark").gameObject.SetActive (false);
					m_circle.transform.Find ("Border").gameObject.SetActive (false);
				}
			}
		}
		// The parent was created at the origin, so shifting it left by half the first-to-last span
		// centres the row on x = 0. With 8 circles and step s, the last sits at 7s and the parent
		// moves to -3.5s.
		m_parent.transform.position = new Vector3 (-(m_circleList [m_circleList.Count - 1].transform.position.x - m_circleList [0].transform.position.x) * 0.5f, -4.5f, 0f);
	}

	/// <summary>
	/// The order of checks matters. The animation lock comes first, then navigation buttons are
	/// ignored while a commit is pending (before the base class sees them), and the blocked check
	/// runs last.
	/// </summary>
	protected override void MouseActions (GameObject sender,string eventString)
	{
		if (m_duringAnimation){
			return;
		}
		
		if (m_controlRedo) {
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
				return;
			}
		}

        base.MouseActions(sender, eventString);

		if (p_blocked)
		{
			return;
		}

		if (sender == p_redo && eventString == "down" && !m_controlRedo) {
			RedoCurrentTest ();
		}

		// Palette swatch events. On desktop, hovering previews the colour on the pen's tip child
		// "0"; on tablet a press does this instead.
		if (sender.transform.parent == m_bgBorder.transform.Find ("Color")) {
			if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
				m_pen.transform.Find ("0").GetComponent <SpriteRenderer> ().color = sender.GetComponent <SpriteRenderer> ().color;
			}
			if (eventString == "exit") {
				m_pen.transform.Find ("0").GetComponent <SpriteRenderer> ().color = Color.white;
				if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
					m_iosObj = null;
				}
			}
			if (ResourceManager.Instance.isTablet && eventString == "down") {
				m_pen.transform.Find ("0").GetComponent <SpriteRenderer> ().color = sender.GetComponent <SpriteRenderer> ().color;
				m_iosObj = sender;
			}

			// && binds tighter than ||, so desktop commits on "down" and tablet on "up" only while
			// m_iosObj is still set. A commit locks input, and ForDown(true) moves clickability
			// from the palette to the blank circles.
			if (!ResourceManager.Instance.isTablet && eventString == "down" || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
				m_duringAnimation = true;
				m_controlRedo = true;
				StartCoroutine (ForDown (true));
			}
		}

		// Answer circle events. Hovering previews the pen colour, and "exit" restores white and
		// the question mark, so only committed circles keep a colour.
		if (sender.transform.parent == m_parent.transform) {
			if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
				sender.GetComponent <SpriteRenderer> ().color = m_pen.transform.Find ("0").GetComponent <SpriteRenderer> ().color;
				sender.transform.Find ("QuestionMark").gameObject.SetActive (false);
			} 
			if (eventString == "exit") {
				sender.GetComponent <SpriteRenderer> ().color = Color.white;
				sender.transform.Find ("QuestionMark").gameObject.SetActive (true);
				if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
					m_iosObj = null;
				}
			}
			if (eventString == "down" && ResourceManager.Instance.isTablet) {
				sender.GetComponent <SpriteRenderer> ().color = m_pen.transform.Find ("0").GetComponent <SpriteRenderer> ().color;
				sender.transform.Find ("QuestionMark").gameObject.SetActive (false);
				m_iosObj = sender;
			}

			// Each commit increments m_index. The unit is complete when m_index equals the pattern
			// length.
			if (!ResourceManager.Instance.isTablet && eventString == "down" || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
				m_index ++;
				m_duringAnimation = true;
				m_controlRedo = true;

				// First circle: the pen is cleared and ForDown(false) returns clickability to the
				// palette. This circle stays unclickable afterwards because ForDown(true)
				// re-enables only circles still showing a question mark.
				if (m_index == 1) {
					m_pen.transform.Find ("0").GetComponent <SpriteRenderer> ().color = Color.white;
					StartCoroutine (ForDown (false));
				} else if (m_index == 2) {
					sender.GetComponent <BoxCollider2D> ().enabled = false;
					sender.GetComponent <OnMouseAction> ().enabled = false;
					m_pen.transform.Find ("0").GetComponent <SpriteRenderer> ().color = Color.white;

					for (int i = 0; i < m_bgBorder.transform.Find ("Circle").childCount; i ++) {
						if (i % 2 == 0) {
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color = m_circleList [0].GetComponent <SpriteRenderer> ().color;
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <SpriteRenderer> ().color = Color.green;
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").GetComponent <SpriteRenderer> ().color = Color.green;
						} else {
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color = m_circleList [1].GetComponent <SpriteRenderer> ().color;
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <SpriteRenderer> ().color = Color.green;
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").GetComponent <SpriteRenderer> ().color = Color.green;
						}
					} 
					if (m_currentLevel < 1 || (m_currentLevel == 3 && m_currentTest < 2)) {
						StartCoroutine (MyAnimation ());
					} else {
						StartCoroutine (ForDown (false));
					}
				} 
				// Both halves test m_index == 3, so the third commit in three- and four-colour
				// tests paints the row with period 3. Only three-colour tests then animate;
				// four-colour tests return to the palette.
				if ( ((m_currentLevel == 1 || (m_currentLevel == 3 && (m_currentTest > 1 && m_currentTest < 4 ))) && m_index == 3) || ((m_currentLevel == 2 || (m_currentLevel == 3 && m_currentTest > 3) ) && m_index == 3)) {
					sender.GetComponent <BoxCollider2D> ().enabled = false;
					sender.GetComponent <OnMouseAction> ().enabled = false;
					m_pen.transform.Find ("0").GetComponent <SpriteRenderer> ().color = Color.white;

					for (int i = 0; i < m_bgBorder.transform.Find ("Circle").childCount; i ++) {
						if (i % 3 == 0) {
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color = m_circleList [0].GetComponent <SpriteRenderer> ().color;
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <SpriteRenderer> ().color = Color.green;
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").GetComponent <SpriteRenderer> ().color = Color.green;
						} else if (i % 3 == 1) {
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color = m_circleList [1].GetComponent <SpriteRenderer> ().color;
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <SpriteRenderer> ().color = Color.green;
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").GetComponent <SpriteRenderer> ().color = Color.green;
						} else if (i % 3 == 2) {
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color = m_circleList [2].GetComponent <SpriteRenderer> ().color;
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <SpriteRenderer> ().color = Color.green;
							m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").GetComponent <SpriteRenderer> ().color = Color.green;
						} 
					} 
					if (m_currentLevel == 1 || (m_currentLevel == 3 && (m_currentTest > 1 && m_currentTest < 4))) {
						StartCoroutine (MyAnimation ());
					} else {
						StartCoroutine (ForDown (false));
					}
				} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_currentTest > 3) ) {
					if (m_index == 4) {
						sender.GetComponent <BoxCollider2D> ().enabled = false;
						sender.GetComponent <OnMouseAction> ().enabled = false;
						m_pen.transform.Find ("0").GetComponent <SpriteRenderer> ().color = Color.white;

						for (int i = 0; i < m_bgBorder.transform.Find ("Circle").childCount; i ++) {
							if (i % 4 == 0) {
								m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color = m_circleList [0].GetComponent <SpriteRenderer> ().color;
								m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <SpriteRenderer> ().color = Color.green;
								m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").GetComponent <SpriteRenderer> ().color = Color.green;
							} else if (i % 4 == 1) {
								m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color = m_circleList [1].GetComponent <SpriteRenderer> ().color;
								m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <SpriteRenderer> ().color = Color.green;
								m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").GetComponent <SpriteRenderer> ().color = Color.green;
							} else if (i % 4 == 2) {
								m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color = m_circleList [2].GetComponent <SpriteRenderer> ().color;
								m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <SpriteRenderer> ().color = Color.green;
								m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").GetComponent <SpriteRenderer> ().color = Color.green;
							} else if (i % 4 == 3) {
								m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color = m_circleList [3].GetComponent <SpriteRenderer> ().color;
								m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <SpriteRenderer> ().color = Color.green;
								m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").GetComponent <SpriteRenderer> ().color = Color.green;
							} 
						} 
						StartCoroutine (MyAnimation ());
					}
				}
			} 
		}
	}

	/// <summary>
	/// m_bool true means a swatch was just picked. One side's colliders and OnMouseAction are
	/// turned off, then after 0.1 s the other side's are turned on and the locks taken in
	/// MouseActions are released.
	/// </summary>
	private IEnumerator ForDown (bool m_bool)
	{
		if (m_bool) {
			for (int i = 0; i < m_bgBorder.transform.Find ("Color").childCount; i++) {
				m_bgBorder.transform.Find ("Color").GetChild (i).GetComponent <BoxCollider2D> ().enabled = false;
				m_bgBorder.transform.Find ("Color").GetChild (i).GetComponent <OnMouseAction> ().enabled = false;
			} 
		} else {
			for (int i = 0; i < m_circleList.Count; i++) {
				m_circleList [i].GetComponent <BoxCollider2D> ().enabled = false;
				m_circleList [i].GetComponent <OnMouseAction> ().enabled = false;
			}
		}

		// For two-colour tests, activates the answer circle at index m_index, the count of circles
		// filled so far.
		if (m_currentLevel == 0 || (m_currentLevel == 3 && m_currentTest < 2)) {
			m_circleList [m_index].SetActive (true);
		}

		yield return new WaitForSeconds (0.1f);
		if (m_bool) {
			for (int i = 0; i < m_circleList.Count; i++) {
				// Only circles still showing a question mark become clickable, so committed
				// circles cannot be recoloured.
				if (m_circleList [i].transform.Find ("QuestionMark").gameObject.activeSelf) {
					m_circleList [i].GetComponent <BoxCollider2D> ().enabled = true;
					m_circleList [i].GetComponent <OnMouseAction> ().enabled = true;
				}
			}
		} else {
			for (int i = 0; i < m_bgBorder.transform.Find ("Color").childCount; i++) {
				m_bgBorder.transform.Find ("Color").GetChild (i).GetComponent <BoxCollider2D> ().enabled = true;
				m_bgBorder.transform.Find ("Color").GetChild (i).GetComponent <OnMouseAction> ().enabled = true;
			}
		}
		m_duringAnimation = false;
		m_controlRedo = false;
	}

	/// <summary>
	/// m_currentTest is unchanged, so the rebuild reuses the same pregenerated palette order and
	/// unit colours.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	/// <summary>
	/// Destroys the scene objects, resets per-test state and rebuilds for m_currentTest.
	/// m_duringAnimation is cleared only after the rebuild.
	/// </summary>
	protected override void NewTest()
	{
		Destroy (m_parent);
		Destroy (m_bgBorder);
		Destroy (m_ground);
		Destroy (m_pen);
		m_circleList.Clear ();
		m_errorList.Clear ();
		m_colorList.Clear ();
		m_index = 0;
		m_update = false;
		m_controlRedo = false;
		m_iosObj = null;
		BuildSectionUI ();
		m_duringAnimation = false;
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// On success, advances the test and reports the fraction done; after the third success that is
	/// 3/7 ≈ 0.43. On failure, m_currentTest stays unchanged.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;

			float percentComplete = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();

			UpdateStatusBarOnSuccess(percentComplete);
		}
		else
		{
			UpdatePlayerOnFailure();

			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}

	/// <summary>
	/// Hides the pen, shows the cursor, then checks the answer group by group and reports through
	/// Finish.
	/// </summary>
	private IEnumerator MyAnimation (){
		m_pen.SetActive (false);
		m_update = false;
		Cursor.visible = true;
		for (int i = 0; i < m_circleList.Count; i++) {
			m_circleList [i].transform.Find ("Border").gameObject.SetActive (false);
			// Halves the alpha of each answer circle and of its reference circle. Both are halved
			// so the later equality checks compare like with like, and the success branch doubles
			// the answer circles back.
			m_circleList [i].GetComponent <SpriteRenderer> ().color = new Vector4 (m_circleList [i].GetComponent <SpriteRenderer> ().color.r, m_circleList [i].GetComponent <SpriteRenderer> ().color.g, m_circleList [i].GetComponent <SpriteRenderer> ().color.b, m_circleList [i].GetComponent <SpriteRenderer> ().color.a * 0.5f);
			m_bgBorder.transform.Find ("Circle").Find (i.ToString()).GetComponent <SpriteRenderer> ().color = new Vector4 (m_bgBorder.transform.Find ("Circle").Find (i.ToString()).GetComponent <SpriteRenderer> ().color.r, m_bgBorder.transform.Find ("Circle").Find (i.ToString()).GetComponent <SpriteRenderer> ().color.g, m_bgBorder.transform.Find ("Circle").Find (i.ToString()).GetComponent <SpriteRenderer> ().color.b, m_bgBorder.transform.Find ("Circle").Find (i.ToString()).GetComponent <SpriteRenderer> ().color.a * 0.5f);
		}
		m_bgBorder.transform.Find ("Color").gameObject.SetActive (false);
		m_bgBorder.transform.Find ("Circle").gameObject.SetActive (true);


		int m_index = 0;
		int m_temp = 0;

		if (m_currentLevel < 1 || (m_currentLevel == 3 && m_currentTest < 2)){
			// m_temp is the number of reference circles compared and the local m_index is the unit
			// length. If the row has 12 children, m_temp matches the 8, 9 or 12 answer circles.
			m_temp = m_bgBorder.transform.Find ("Circle").childCount -4;
			m_index = 2;
		} else if (m_currentLevel == 1 || (m_currentLevel == 3 && (m_currentTest > 1 && m_currentTest < 4)) ){
			m_temp = m_bgBorder.transform.Find ("Circle").childCount -3;
			m_index = 3;
		} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_currentTest > 3) ){
			m_temp = m_bgBorder.transform.Find ("Circle").childCount;
			m_index = 4;
		}

		for (int i = 0; i < m_temp; i++) {
			// Border and Line take the reference colour at doubled alpha, which undoes the halving
			// above.
			m_bgBorder.transform.Find ("Circle").Find (i.ToString()).Find ("Border").GetComponent <SpriteRenderer> ().color = new Vector4 (m_bgBorder.transform.Find ("Circle").Find (i.ToString()).GetComponent <SpriteRenderer> ().color.r, m_bgBorder.transform.Find ("Circle").Find (i.ToString()).GetComponent <SpriteRenderer> ().color.g, m_bgBorder.transform.Find ("Circle").Find (i.ToString()).GetComponent <SpriteRenderer> ().color.b, m_bgBorder.transform.Find ("Circle").Find (i.ToString()).GetComponent <SpriteRenderer> ().color.a * 2f);
			m_bgBorder.transform.Find ("Circle").Find (i.ToString()).Find ("Line").GetComponent <SpriteRenderer> ().color =  new Vector4 (m_bgBorder.transform.Find ("Circle").Find (i.ToString()).GetComponent <SpriteRenderer> ().color.r, m_bgBorder.transform.Find ("Circle").Find (i.ToString()).GetComponent <SpriteRenderer> ().color.g, m_bgBorder.transform.Find ("Circle").Find (i.ToString()).GetComponent <SpriteRenderer> ().color.b, m_bgBorder.transform.Find ("Circle").Find (i.ToString()).GetComponent <SpriteRenderer> ().color.a * 2f);
		} 

		// Handles one unit at a time: j advances by the unit length, e.g. 0–2, 3–5 and 6–8 for
		// three colours.
		for (int j = 0; j < m_temp; j += m_index) {
			for (int i = j; i < m_index + j; i++) {
				// Over 1 s, moves each Border onto its answer circle and stretches the Line in y.
				// The scale is the vertical gap divided by the line's current height.
				iTween.MoveTo (m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").gameObject, iTween.Hash ("position", m_circleList [i].transform.position, "time", 1f, "EaseType", "linear"));
				iTween.ScaleTo (m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").gameObject, iTween.Hash ("y", (-m_circleList [i].transform.position.y + m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).position.y) / m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <Renderer> ().bounds.size.y, "time", 1f, "EaseType", "linear"));
			} 
			// 1.05 s is just longer than the 1 s tweens, so they have finished before the colours
			// are compared.
			yield return new WaitForSeconds (1.05f);
			for (int i = j; i < m_index + j; i++) {
				// On a match, the answer circle is parented under the Border so it rides back up
				// with it. On a mismatch, it is recorded as an error.
				if (m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color == m_circleList [i].GetComponent <SpriteRenderer> ().color) {
					m_circleList [i].transform.SetParent (m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border"));
				} else {
					m_errorList.Add (m_circleList [i]);
				}
			} 

			// Mismatched pairs blink red and then the answer's colour, alternating at 0.3 s per
			// step for five steps and ending red.
			if (m_errorList.Count > 0) {
				for (int i = j; i < m_index + j; i++) {
					if (m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color != m_circleList [i].GetComponent <SpriteRenderer> ().color) {
						m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").GetComponent <SpriteRenderer> ().color = Color.red;
						m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <SpriteRenderer> ().color = Color.red;
					}
				} 
				yield return new WaitForSeconds (0.3f);
				for (int i = j; i < m_index + j; i++) {
					if (m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color != m_circleList [i].GetComponent <SpriteRenderer> ().color) {
						m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").GetComponent <SpriteRenderer> ().color = m_circleList [i].GetComponent <SpriteRenderer> ().color;
						m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <SpriteRenderer> ().color = m_circleList [i].GetComponent <SpriteRenderer> ().color;
					}
				} 
				yield return new WaitForSeconds (0.3f);
				for (int i = j; i < m_index + j; i++) {
					if (m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color != m_circleList [i].GetComponent <SpriteRenderer> ().color) {
						m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").GetComponent <SpriteRenderer> ().color = Color.red;
						m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <SpriteRenderer> ().color = Color.red;
					}
				} 
				yield return new WaitForSeconds (0.3f);
				for (int i = j; i < m_index + j; i++) {
					if (m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color != m_circleList [i].GetComponent <SpriteRenderer> ().color) {
						m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").GetComponent <SpriteRenderer> ().color = m_circleList [i].GetComponent <SpriteRenderer> ().color;
						m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <SpriteRenderer> ().color = m_circleList [i].GetComponent <SpriteRenderer> ().color;
					}
				} 
				yield return new WaitForSeconds (0.3f);
				for (int i = j; i < m_index + j; i++) {
					if (m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).GetComponent <SpriteRenderer> ().color != m_circleList [i].GetComponent <SpriteRenderer> ().color) {
						m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").GetComponent <SpriteRenderer> ().color = Color.red;
						m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").GetComponent <SpriteRenderer> ().color = Color.red;
					}
				} 
				yield return new WaitForSeconds (0.3f);
			}
			// All borders return to the row and lines reset to scale 1. A group with errors ends
			// the loop, so later groups are never checked.
			for (int i = 0; i < m_temp; i ++) {
				iTween.MoveTo (m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").gameObject, iTween.Hash ("position", m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).position, "time", 1f, "EaseType", "linear"));
				iTween.ScaleTo (m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").gameObject, iTween.Hash ("y", 1, "time", 1f, "EaseType", "linear"));
			} 
			yield return new WaitForSeconds (1.05f);
			if (m_errorList.Count > 0) {
				break;
			}
		}
		// On success, circles go back under m_parent with their alpha doubled, and the lines and
		// borders are hidden.
		if (m_errorList.Count == 0) {
			for (int i = 0; i < m_circleList.Count; i ++) {
				m_circleList [i].transform.SetParent(m_parent.transform);
				m_circleList [i].GetComponent <SpriteRenderer> ().color = new Vector4 (m_circleList [i].GetComponent <SpriteRenderer> ().color.r, m_circleList [i].GetComponent <SpriteRenderer> ().color.g, m_circleList [i].GetComponent <SpriteRenderer> ().color.b, m_circleList [i].GetComponent <SpriteRenderer> ().color.a * 2f);
			} 
			for (int i = 0; i < m_temp; i ++) {
				m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Line").gameObject.SetActive (false);
				m_bgBorder.transform.Find ("Circle").Find (i.ToString ()).Find ("Border").gameObject.SetActive (false);
			} 
		}
		if (m_errorList.Count == 0) {
			m_currentTestIsCorrect = true;
			Finish();
		} else {
			m_currentTestIsCorrect = false;
			// The beacon is moved to the x of the first wrong circle.
			p_beaconMiddle.transform.position = new Vector3 (m_errorList [0].transform.position.x, 0f, 0f);
			Finish ();
		}
	}
}
