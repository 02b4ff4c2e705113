/*
 * Runs a colour pattern exercise: at start it draws seven three-colour patterns. For the current
 * pattern it lays out nine bottom circles that repeat it, and a top row with the first two colours
 * plus an empty marked slot. Choosing a swatch fills that slot and starts MyAnimation, which
 * copies the top triple across all nine columns, checks the columns against the bottom row in
 * groups of three and calls Finish. Only success advances m_currentTest, and NewTest destroys the
 * built objects and rebuilds from m_currentTest. m_duringAnimation and m_controlRedo block input
 * while a choice plays out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdvancedPatternsPatternMonkeyManager : SectionManager {

	//Variables for the Unity components
	private GameObject m_ground,m_bottomCircle,m_topCircle,m_parent,m_color,m_pen;
	private Sprite m_BGPrefab;
	private GameObject m_groundPrefab,m_circlePrefab,m_colorPrefab,m_penPrefab;
	/// <summary>
	/// Index into m_randomColor; only a success in Finish increments it, so redo and rebuilds reuse
	/// the same triple.
	/// </summary>
	private int m_currentTest;

	//Game Logic
	private bool m_currentTestIsCorrect;
	private int m_maxTest = 7;
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// One colour triple per test, indexed by m_currentTest; every circle colour in BuildSectionUI
	/// comes from the triple at that index.
	/// </summary>
	private List<Color>[] m_randomColor;
	/// <summary>
	/// Per-test value in 0..9 whose parity picks the level 2 rule: even gives three distinct
	/// colours, odd gives exactly one repeated colour.
	/// </summary>
	private int[] m_randomNum;
	/// <summary>
	/// Column i of this list pairs with column i of m_topList; MyAnimation compares the two lists
	/// index by index.
	/// </summary>
	private List<GameObject> m_bottomList = new List<GameObject> ();
	private List<GameObject> m_topList = new List<GameObject> ();
	private List<Color> m_colorList = new List<Color>();
	/// <summary>
	/// Mismatched top circles of the group being checked; MyAnimation stops after the first group
	/// with an entry, so it holds at most three.
	/// </summary>
	private List<GameObject> m_errorList = new List<GameObject>();
	/// <summary>
	/// On tablets, the swatch pressed down; a release counts as a choice only while this is set,
	/// and leaving that swatch clears it.
	/// </summary>
	GameObject m_iosObj;
	/// <summary>
	/// Set once a colour is chosen and cleared by NewTest; while set, the redo, return, info and
	/// gold buttons are ignored.
	/// </summary>
	bool m_controlRedo = false;

	/*
	 * Unity Space.
	 */
	void Start () {

		//Build UI decoration      
		BuildCommonUI();

		//Load Asset bundle
		LoadAssetBundle();

		//Init game variables
		InitGameVariables();

		//Start test
		m_currentTest = 0;
		// BuildSectionUI reads m_randomColor[m_currentTest], so InitGameVariables and the index
		// reset must run first, and LoadAssetBundle before both because the palette comes from the
		// colour prefab.
		BuildSectionUI();
	}
	void Update () {

	}

	protected override void LoadAssetBundle() {

		//Load background 
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section1");

		//Load Prefabs
		m_groundPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Ground");
		m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Circle");
		// This prefab serves twice: its children's colours become the palette in
		// InitGameVariables, and an instance of it is the swatch chooser.
		m_colorPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Color");
		m_penPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_Pen");
	}

	protected override void InitGameVariables() {

		m_currentLevel = GameController.Instance.currentLevel;

		// Initialize pattern monkey variables
		m_randomColor = new List<Color>[m_maxTest];
		m_randomNum = new int[m_maxTest];

		int m_randomInt = 0;
		// Palette is the colour of each child SpriteRenderer, in child order.
		for (int i = 0; i < m_colorPrefab.transform.childCount; i++)
			m_colorList.Add (m_colorPrefab.transform.GetChild (i).GetComponent<SpriteRenderer> ().color);

		for (int j = 0; j < m_maxTest; j++) {
			m_randomColor [j] = new List<Color>();
			m_randomNum [j] = Random.Range (0, 10);

			for (int k = 0; k < 3; k++){
				m_randomInt = Random.Range(0,m_colorList.Count);
				// Level 0 always, and level 2 on even values, reroll until the colour is not
				// already in the triple, giving three distinct colours.
				if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomNum[j]%2 == 0)) {
					while (m_randomColor[j].Contains (m_colorList [m_randomInt]))
						m_randomInt = Random.Range (0, m_colorList.Count);
				}
				m_randomColor[j].Add (m_colorList [m_randomInt]);
			}
			if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomNum[j]%2 != 0)) {
				// Rejects triples that are all equal or all different; j-- makes the loop rebuild
				// this index with a new list and new m_randomNum, so the kept triple has exactly
				// one repeat, such as red, red, blue.
				if ((m_randomColor [j] [0] == m_randomColor [j] [1] && m_randomColor [j] [1] == m_randomColor [j] [2]) || (m_randomColor [j] [0] != m_randomColor [j] [1] && m_randomColor [j] [1] != m_randomColor [j] [2] && m_randomColor [j] [0] != m_randomColor [j] [2]))
					j--;
			}
			
		}
	}

	protected override void BuildSectionUI() {

		//Change background (before Ground instantiate, because we need it in Physic2D.
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;

		//Instantiate ground.
		m_ground = Instantiate (m_groundPrefab);
		m_ground.name = "Ground";
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.3f, 0);

		//Create a new grandfather. To make the game more easy to build.
		m_parent = new GameObject ("Parent");

		for (int i = 0; i < 9; i++) {

			//Instantiate Bottom Circle.
			m_bottomCircle = Instantiate (m_circlePrefab);
			// Top and bottom circles of a column share the column index as their name.
			m_bottomCircle.name = i.ToString();
			// With a circle width of 1, columns sit at x = 0, 1.5 … 12, and the parent is later
			// shifted by -6 so both rows are centred.
			m_bottomCircle.transform.position = new Vector3 (i * (m_bottomCircle.GetComponent<Renderer> ().bounds.size.x + 0.5f), -4.5f, 0f);
			m_bottomCircle.transform.SetParent (m_parent.transform);
			m_bottomList.Add (m_bottomCircle);
			// i % 3 repeats the triple, so columns 0-2, 3-5 and 6-8 get the same colours.
			m_bottomCircle.GetComponent<SpriteRenderer> ().color = m_randomColor [m_currentTest][i % 3];

			//Instantiate Top Circle.
			m_topCircle = Instantiate (m_circlePrefab);
			m_topCircle.name = i.ToString();
			m_topCircle.transform.position = new Vector3 (i * (m_topCircle.GetComponent<Renderer> ().bounds.size.x + 0.5f), 3f, 0f);
			m_topCircle.transform.SetParent (m_parent.transform);
			m_topList.Add (m_topCircle);
			// Columns 3..8 start hidden for MyAnimation to reveal; column 2 stays uncoloured with
			// Mark and Border shown as the slot to fill, so only columns 0 and 1 reach the colour
			// line.
			if (i > 2) {
				m_topCircle.SetActive (false);
				continue;
			} else if (i == 2) {
				m_topCircle.transform.Find ("Mark").gameObject.SetActive (true);
				m_topCircle.transform.Find ("Border").gameObject.SetActive (true);
				continue;
			}
			m_topCircle.GetComponent<SpriteRenderer> ().color = m_randomColor [m_currentTest][i];
		}

		//Adjust MainObject position, to make it in the middle and send it back along X.
		m_parent.transform.position = new Vector3 (-(m_bottomList [m_bottomList.Count - 1].transform.position.x - m_bottomList [0].transform.position.x) * 0.5f, 0, 0);

		//Instantiate color for touch objects.
		m_color = Instantiate (m_colorPrefab);
		m_color.name = "ChoiceBoder";
		// The chooser sits at the same height as the top row.
		m_color.transform.position = new Vector3 (0, 3, 0);
	}

	protected override void MouseActions(GameObject sender, string eventString) {

		// All input is ignored while a choice is animating.
		if (m_duringAnimation) 	return;
		if (m_controlRedo) {
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
				return;
		}
		
		base.MouseActions (sender, eventString);

		if (p_blocked)
			return;

		// Redo works only before a colour has been chosen.
		if (sender == p_redo && eventString == "down" && !m_controlRedo) {
			RedoCurrentTest ();
		}

		// Only swatches, the children of the chooser, react below.
		if (sender.transform.parent == m_color.transform) {
			// On desktop, hovering grows a swatch from 0.6 to full size.
			if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
				sender.transform.localScale = new Vector3(1,1,1);
			}
			if (eventString == "exit") {
				sender.transform.localScale = new Vector3(0.6f,0.6f,1);
				if (ResourceManager.Instance.isTablet && sender == m_iosObj)
					m_iosObj = null;
			}
			if (ResourceManager.Instance.isTablet && eventString == "down") {
				m_iosObj = sender;
				sender.transform.localScale = new Vector3(1,1,1);
			}
			// Desktop picks on press; tablet picks on release only if m_iosObj is still set, so
			// pressing then sliding off a swatch picks nothing.
			if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
				m_duringAnimation = true;
				m_controlRedo = true;
				m_iosObj = null;
				m_topList [2].transform.Find ("Mark").gameObject.SetActive (false);
				m_topList [2].transform.Find ("Border").gameObject.SetActive (false);
				m_color.SetActive (false);
				// The slot takes the swatch colour, and MyAnimation copies it to columns 5 and 8.
				m_topList [2].GetComponent<SpriteRenderer> ().color = sender.GetComponent<SpriteRenderer>().color;
				StartCoroutine (MyAnimation ());
			}
		}
	}

	private void RedoCurrentTest() {

		// m_currentTest is unchanged, so the rebuild shows the same triple.
		m_currentTestIsCorrect = false;

		//Start a new test
		NewTest();
	}

	/// <summary>
	/// With true, adds a collider and OnMouseAction to bottom circles whose Mark is active; with
	/// false, removes both from every bottom circle; either way clears m_duringAnimation after 0.1
	/// s.
	/// </summary>
	IEnumerator ForDown(bool m_bool){

		if (m_bool) {

			for (int i = 0; i < m_bottomList.Count; i++){
				if (m_bottomList [i].transform.Find ("Mark").gameObject.activeSelf) {
					m_bottomList [i].AddComponent<BoxCollider2D> ();
					m_bottomList [i].AddComponent<OnMouseAction> ();
				}
			}
			yield return new WaitForSeconds(0.1f);

			m_duringAnimation = false;
			yield break;

		} else {

			for (int i = 0; i < m_bottomList.Count; i++) {
				Destroy (m_bottomList [i].GetComponent<BoxCollider2D> ());
				Destroy (m_bottomList [i].GetComponent<OnMouseAction> ());
			}

			yield return new WaitForSeconds(0.1f);
			m_duringAnimation = false;
			yield break;
		}
	}

	protected override void NewTest() {

		//Destroy objects at the end
		Destroy (m_ground);
		// m_parent owns every circle, so this removes both rows.
		Destroy (m_parent);
		Destroy (m_color);
		Destroy (m_pen);

		//Called when the section is over and it's time to start a new one
		m_bottomList.Clear ();
		m_topList.Clear ();
		m_errorList.Clear ();
		m_colorList.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
		// Clearing both flags lets the rebuilt test accept a choice again.
		m_controlRedo = false;
	}

	/* 
	 * Events.
	 */

	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure ();
	}

	private void Finish() {
		//Change stats
		if (m_currentTestIsCorrect) {

			//Add one step the bar.
			m_currentTest ++;
			// Progress fraction, e.g. after the third success 3 / 7 ≈ 0.43, and 1 after the
			// seventh.
			float pct = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess(pct);

		}
		else {

			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure ();
		}
	}

	IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1f);
		// Waits one second before reporting the test as finished.
		OnTestFinished();
	}

	IEnumerator MyAnimation() {
		yield return new WaitForSeconds (0.5f);
		// Columns 3..8 appear one every 0.5 s, each coloured from column i % 3, so the top row
		// repeats the player's triple.
		for (int i = 3; i < m_topList.Count; i++) {
			m_topList [i].SetActive (true);
			m_topList [i].GetComponent<SpriteRenderer> ().color = m_topList [i % 3].GetComponent<SpriteRenderer> ().color;
			yield return new WaitForSeconds (0.5f);
		}
		for (int i = 0; i < m_topList.Count; i++) {
			m_topList [i].transform.Find ("Mesh").gameObject.SetActive(true);
			m_topList [i].transform.Find ("Line").gameObject.SetActive(true);

			// Mesh and Line of each column take that column's group colour from the first three
			// top circles.
			m_topList [i].transform.Find ("Mesh").GetComponent<SpriteRenderer> ().color = m_topList [i % 3].GetComponent<SpriteRenderer> ().color;
			m_topList [i].transform.Find ("Line").GetComponent<SpriteRenderer> ().color = m_topList [i % 3].GetComponent<SpriteRenderer> ().color;
		}
		for (int i = 0; i < m_topList.Count; i++) {
			// Both rows are dimmed by the same factor, so the later equality checks still match
			// circles whose base colours were equal.
			m_topList [i].GetComponent<SpriteRenderer> ().color = new Vector4 (m_topList [i].GetComponent<SpriteRenderer> ().color.r, m_topList [i].GetComponent<SpriteRenderer> ().color.g, m_topList [i].GetComponent<SpriteRenderer> ().color.b, m_topList [i].GetComponent<SpriteRenderer> ().color.a * 0.5f);
		}
		for (int i = 0; i < m_bottomList.Count; i++) {
			m_bottomList [i].GetComponent<SpriteRenderer> ().color = new Vector4 (m_bottomList [i].GetComponent<SpriteRenderer> ().color.r, m_bottomList [i].GetComponent<SpriteRenderer> ().color.g, m_bottomList [i].GetComponent<SpriteRenderer> ().color.b, m_bottomList [i].GetComponent<SpriteRenderer> ().color.a * 0.5f);
		}

		// j steps 0, 3, 6: each pass checks one group of three columns.
		for (int j = 0; j < m_topList.Count; j += 3) {

			for (int i = j; i < 3+j; i++) {
				iTween.MoveTo (m_topList [i].transform.Find ("Mesh").gameObject, iTween.Hash ("position", m_bottomList [i].transform.position, "time", 1f, "EaseType", "linear"));
				iTween.ScaleTo (m_topList [i].transform.Find ("Line").gameObject, iTween.Hash ("y", (-m_bottomList [i].transform.position.y + m_topList [i].transform.position.y)/(m_topList[i].transform.Find ("Line").GetComponent<Renderer>().bounds.size.y), "time", 1f, "EaseType", "linear"));
			}
			for (int i = j; i < 3+j; i++) {
				if (m_bottomList [i].GetComponent<SpriteRenderer> ().color != m_topList [i].GetComponent<SpriteRenderer> ().color)
					m_errorList.Add (m_topList [i]);
			}
			// Waits slightly longer than the one-second tween before flashing or lifting.
			yield return new WaitForSeconds (1.05f);

			if (m_errorList.Count > 0) {
				//FlashRed
				for (int i = j; i < 3+j; i++) {
					if (m_bottomList [i].GetComponent<SpriteRenderer> ().color != m_topList [i].GetComponent<SpriteRenderer> ().color) {
						// Mismatched columns alternate between red and the top colour with alpha
						// doubled, undoing the halving; three red phases 0.3 s apart.
						m_topList [i].transform.Find ("Mesh").GetComponent<SpriteRenderer> ().color = Color.red;
						m_topList [i].transform.Find ("Line").GetComponent<SpriteRenderer> ().color = Color.red;
					}
				}
				yield return new WaitForSeconds (0.30f);
				for (int i = j; i < 3+j; i++) {
					if (m_bottomList [i].GetComponent<SpriteRenderer> ().color != m_topList [i].GetComponent<SpriteRenderer> ().color) {
						m_topList [i].transform.Find ("Mesh").GetComponent<SpriteRenderer> ().color = new Vector4 (m_topList [i].GetComponent<SpriteRenderer> ().color.r, m_topList [i].GetComponent<SpriteRenderer> ().color.g, m_topList [i].GetComponent<SpriteRenderer> ().color.b, m_topList [i].GetComponent<SpriteRenderer> ().color.a * 2f);
						m_topList [i].transform.Find ("Line").GetComponent<SpriteRenderer> ().color = new Vector4 (m_topList [i].GetComponent<SpriteRenderer> ().color.r, m_topList [i].GetComponent<SpriteRenderer> ().color.g, m_topList [i].GetComponent<SpriteRenderer> ().color.b, m_topList [i].GetComponent<SpriteRenderer> ().color.a * 2f);
					}
				}
				yield return new WaitForSeconds (0.30f);
				for (int i = j; i < 3+j; i++) {
					if (m_bottomList [i].GetComponent<SpriteRenderer> ().color != m_topList [i].GetComponent<SpriteRenderer> ().color) {
						m_topList [i].transform.Find ("Mesh").GetComponent<SpriteRenderer> ().color = Color.red;
						m_topList [i].transform.Find ("Line").GetComponent<SpriteRenderer> ().color = Color.red;
					}
				}
				yield return new WaitForSeconds (0.30f);
				for (int i = j; i < 3+j; i++) {
					if (m_bottomList [i].GetComponent<SpriteRenderer> ().color != m_topList [i].GetComponent<SpriteRenderer> ().color) {
						m_topList [i].transform.Find ("Mesh").GetComponent<SpriteRenderer> ().color = new Vector4 (m_topList [i].GetComponent<SpriteRenderer> ().color.r, m_topList [i].GetComponent<SpriteRenderer> ().color.g, m_topList [i].GetComponent<SpriteRenderer> ().color.b, m_topList [i].GetComponent<SpriteRenderer> ().color.a * 2f);
						m_topList [i].transform.Find ("Line").GetComponent<SpriteRenderer> ().color = new Vector4 (m_topList [i].GetComponent<SpriteRenderer> ().color.r, m_topList [i].GetComponent<SpriteRenderer> ().color.g, m_topList [i].GetComponent<SpriteRenderer> ().color.b, m_topList [i].GetComponent<SpriteRenderer> ().color.a * 2f);
					}
				}
				yield return new WaitForSeconds (0.30f);
				for (int i = j; i < 3+j; i++) {
					if (m_bottomList [i].GetComponent<SpriteRenderer> ().color != m_topList [i].GetComponent<SpriteRenderer> ().color) {
						m_topList [i].transform.Find ("Mesh").GetComponent<SpriteRenderer> ().color = Color.red;
						m_topList [i].transform.Find ("Line").GetComponent<SpriteRenderer> ().color = Color.red;
					}
				}
				yield return new WaitForSeconds (0.30f);
			}
			for (int i = j; i < 3+j; i++) {
				if (m_bottomList [i].GetComponent<SpriteRenderer> ().color == m_topList [i].GetComponent<SpriteRenderer> ().color)
					m_bottomList [i].transform.SetParent (m_topList [i].transform.Find ("Mesh"));
				iTween.MoveTo (m_topList [i].transform.Find ("Mesh").gameObject, iTween.Hash ("position", m_topList [i].transform.position, "time", 1f, "EaseType", "linear"));
				iTween.ScaleTo (m_topList [i].transform.Find ("Line").gameObject, iTween.Hash ("y", 1, "time", 1f, "EaseType", "linear"));

			}
			yield return new WaitForSeconds (1.05f);

			// Stops after the first group with a mismatch; later groups are not checked.
			if (m_errorList.Count > 0)
				break;
		}

		if (m_errorList.Count == 0) {
			for (int i = 0; i < m_topList.Count; i++) {
				if (m_bottomList [i].GetComponent<SpriteRenderer> ().color == m_topList [i].GetComponent<SpriteRenderer> ().color)
					m_bottomList [i].transform.SetParent (m_parent.transform);
				m_topList [i].transform.Find ("Mesh").gameObject.SetActive (false);
				m_topList [i].transform.Find ("Line").gameObject.SetActive (false);
			}
			m_currentTestIsCorrect = true;
			Finish ();

		} else {
			m_currentTestIsCorrect = false;
			// The beacon moves to the x of the first mismatched top circle.
			p_beaconMiddle.transform.position = new Vector3 (m_errorList [0].transform.position.x, 0, 0);
			Finish ();
		}
	}
}
