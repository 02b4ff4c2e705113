/*
 * Runs a pattern-continuation exercise over seven tests with Unity sprites. In level 0 the player
 * picks the second color of an alternating two-color row from a palette; in level 1 the player
 * paints eight bottom circles with a pen loaded from a top palette. Start loads assets, picks two
 * distinct colors per test, then BuildSectionUI lays out the rows; MouseActions drives input,
 * using m_duringAnimation and m_controlRedo as locks and the ForDown coroutine to pass
 * clickability between the palette and the bottom row. MyAnimation then checks the rows column
 * pair by column pair and Finish reports the result to the base SectionManager, while NewTest
 * destroys and rebuilds everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PatternMonkeyManager : SectionManager 
{
	private GameObject m_ground;

	/// <summary>
	/// The eight bottom circles in slot order; MouseActions indexes it by m_index and MyAnimation
	/// pairs entry i with m_topList entry i.
	/// </summary>
	private List<GameObject> m_bottomList = new List<GameObject>();
	private GameObject m_bottomCircle;
	/// <summary>
	/// In level 0 it holds the eight top circles; in level 1 it first holds the palette circles and
	/// is then cleared and refilled with eight target circles once every slot is painted.
	/// </summary>
	private List<GameObject> m_topList = new List<GameObject>();
	private GameObject m_topCircle;
	private GameObject m_parent;

	/// <summary>
	/// Colors read from the children of the color prefab; the pool that m_randomColor draws from.
	/// </summary>
	private List<Color> m_colorList = new List<Color>();
	private GameObject m_color; 

	private GameObject m_topParent;

	private GameObject m_pen;

	private GameObject m_showColor;

	/// <summary>
	/// Top circles whose color differed from the bottom circle below them; MyAnimation stops after
	/// the first pair that adds any.
	/// </summary>
	private List<GameObject> m_errorList = new List<GameObject>();

	private Sprite m_BGPrefab;

	private GameObject m_groundPrefab; 
	private GameObject m_circlePrefab;
	private GameObject m_colorPrefab;
	private GameObject m_penPrefab;
	private GameObject m_showColorPrefab;

	/// <summary>
	/// Tests per section; sizes m_randomColor and is the denominator of the progress in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;

	/// <summary>
	/// While true, MouseActions drops every event; it is set on each commit and cleared by ForDown
	/// or NewTest.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	/// <summary>
	/// One two-color list per test, indexed by m_currentTest, so redoing a level 0 test shows the
	/// same colors.
	/// </summary>
	private List<Color>[] m_randomColor;
	/// <summary>
	/// When true, Update moves the pen with the pointer; only level 1 turns it on.
	/// </summary>
	private bool m_update;
	/// <summary>
	/// Number of bottom slots painted in level 1, which is also the index of the slot carrying the
	/// Mark.
	/// </summary>
	private int m_index;

	/// <summary>
	/// On tablets, the object pressed with "down"; an "up" commits only while this is non-null, and
	/// "exit" from that object clears it, so sliding off cancels the choice.
	/// </summary>
	private GameObject m_iosObj;

	/// <summary>
	/// While true, redo and the return, info and gold buttons are ignored.
	/// </summary>
	private bool m_controlRedo;

	private void Start()
	{
		BuildCommonUI ();

		LoadAssetBundle ();

		LoadFont(); 		

		// LoadAssetBundle must run first because this reads the color prefab's children, and
		// m_currentTest must be set before BuildSectionUI indexes m_randomColor with it.
		InitGameVariables ();

		m_currentTest = 0;
		
		BuildSectionUI ();
	}

	private void Update()
	{
		if (!p_blocked) {
			if (m_update) {
				// The z is the camera's distance to the z = 0 plane, so the pointer maps onto the
				// plane the sprites lie on.
				Vector3 position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z)); 
				// Inside this play rectangle the pen replaces the system cursor; outside it the
				// cursor shows again and the pen stays where it last was.
				if (position.x > -8f && position.x < 7f && position.y < 5.2f && position.y > -5f) {
					// Subtracting (-0.5, 0.5) puts the pen half a unit right of and below the
					// pointer, e.g. pointer (1, 2) gives pen (1.5, 1.5).
					m_pen.transform.position = position - new Vector3 (-0.5f, 0.5f, 0f);
					Cursor.visible = false;
				}  else {
					Cursor.visible = true;
				}
			}
		}
	}

	// LoadAssetBundle
	protected override void LoadAssetBundle()
	{
		m_BGPrefab = p_assetBundle.LoadAsset <Sprite> ("Bg_section1");
		
		m_groundPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Ground");
		m_circlePrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Circle");
		m_colorPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Color");
		m_penPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_Pen");
		m_showColorPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_ShowColor");
	}

	protected void LoadFont()
	{
		//Load font resource (can only load fonts from resource file)
		Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
	}

	// InitGameVariables
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomColor = new List<Color> [m_maxTest];
		int randomIndex = 0;

		// One color per child of the color prefab; the same children later serve as the level 0
		// choices and the level 1 palette.
		for (int i = 0; i < m_colorPrefab.transform.childCount; i++) {
			m_colorList.Add (m_colorPrefab.transform.GetChild (i).GetComponent<SpriteRenderer> ().color);
		}

		for (int i = 0; i < m_maxTest; i++){
			m_randomColor[i] = new List<Color> ();
			// Two colors per test; the retry loop keeps them distinct, so the prefab needs at
			// least two children with different colors for the loop to end.
			for (int j = 0; j < 2; j++) {
				randomIndex = Random.Range (0, m_colorList.Count);
				
				while (m_randomColor[i].Contains (m_colorList [randomIndex])) {
					randomIndex = Random.Range(0, m_colorList.Count);
				}
				m_randomColor[i].Add (m_colorList [randomIndex]);
			}
		} 
	}
	
	// BuildSectionUI
	protected override void BuildSectionUI()
	{
		//Background
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

		m_ground = Object.Instantiate (m_groundPrefab);
		m_ground.name = "Ground";
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.3f, 0);

		//Top block,only to match colors
		m_topParent = new GameObject ("TopParent");
		if (m_currentLevel == 1) {
			for (int i = 0; i < m_colorPrefab.transform.childCount; i++) {
				// Level 1 copies each color prefab child into a palette row at y 3, two units
				// apart.
				m_topCircle = Object.Instantiate (m_colorPrefab.transform.GetChild(i).gameObject);
				m_topCircle.name = "TopColor" + i.ToString ();
				m_topCircle.transform.localScale = new Vector3(1, 1, 1);
				m_topCircle.transform.position = new Vector3 (i * 2, 3, 0);
				m_topList.Add (m_topCircle); 
				m_topCircle.transform.SetParent (m_topParent.transform);
			}
			// Shifts the row left by half its span so it centers on x = 0; five colors at x 0..8
			// put the parent at x -4.
			m_topParent.transform.position = new Vector3 (-(m_topList [m_topList.Count - 1].transform.position.x - m_topList [0].transform.position.x) * 0.5f, 0, 0);

			m_pen = Object.Instantiate (m_penPrefab);
			m_pen.name = "Pen";

			// Starts the pen following the pointer in Update.
			m_update = true;
			m_showColor = Object.Instantiate (m_showColorPrefab);
			m_showColor.name = "ShowColor";
			m_showColor.transform.position = new Vector3 (0, 1.3f, 0);
			if (m_currentLevel == 1) {
				m_showColor.GetComponent<SpriteRenderer> ().color = new Vector4 (181f / 255f, 195f / 255f, 156f / 255f, 1);
			}
		}

		//Bottom block
		m_parent = new GameObject ("Parent");

		// Eight circles spaced by one circle width plus 0.5; each is named by its index.
		for (int i = 0; i < 8; i++) {
			m_bottomCircle = Object.Instantiate (m_circlePrefab);
			m_bottomCircle.name = i.ToString();
			m_bottomCircle.transform.position = new Vector3 (i * (m_bottomCircle.GetComponent<Renderer> ().bounds.size.x + 0.5f), -4.5f, 0);
			m_bottomCircle.transform.SetParent (m_parent.transform);
			m_bottomList.Add (m_bottomCircle);

			if (m_currentLevel == 0) {
				// i % 2 alternates the test's two colors, giving A B A B A B A B.
				m_bottomCircle.GetComponent<SpriteRenderer> ().color = m_randomColor [m_currentTest] [i % 2];
			} else if (m_currentLevel == 1) {
				// Level 1 bottom circles start bordered, and the Mark on slot 0 shows the slot
				// that can be painted next.
				m_bottomCircle.transform.Find ("Border").gameObject.SetActive (true);
				if (i == 0) {
					m_bottomCircle.transform.Find ("Mark").gameObject.SetActive (true);
				}
			}


			//Top match blocks
			if (m_currentLevel == 0) {
				m_topCircle = Object.Instantiate (m_circlePrefab);
				m_topCircle.name = i.ToString();
				m_topCircle.transform.position = new Vector3 (i * (m_topCircle.GetComponent<Renderer> ().bounds.size.x + 0.5f), 3, 0);
				m_topCircle.transform.SetParent (m_parent.transform);
				m_topList.Add (m_topCircle);
				// Only circles 0 and 1 are shown: 0 carries the first color and 1 is the marked
				// empty slot the player fills; MyAnimation reveals the rest.
				if (i > 1) {
					m_topCircle.SetActive (false);
				} else if (i == 1) {
					m_topCircle.transform.Find ("Mark").gameObject.SetActive (true);
					m_topCircle.transform.Find ("Border").gameObject.SetActive(true);
				} else {
					m_topCircle.GetComponent<SpriteRenderer> ().color = m_randomColor [m_currentTest] [i];
				}
			}
		}
		
		// Centers the row by minus half the first-to-last distance, e.g. width 1 gives step 1.5,
		// last x 10.5, parent x -5.25; both rows share this parent, so top and bottom circles stay
		// vertically aligned.
		m_parent.transform.position = new Vector3 ((m_bottomList [0].transform.position.x - m_bottomList [m_bottomList.Count - 1].transform.position.x) * 0.5f, 0, 0);
			
		if (m_currentLevel == 0) {	
			// In level 0 the color prefab's children are the clickable choices, which MouseActions
			// recognizes by their parent being m_color.
			m_color = Object.Instantiate (m_colorPrefab);
			m_color.name = "ChoiceBoder";
			m_color.transform.position = new Vector3 (-0.85f, 3, 0);
		}
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Checked before the base handler, so a running round swallows every event, including the
		// base buttons.
		if (m_duringAnimation) {
			return;
		}
		if (m_controlRedo) {
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
				return;
			}
		}
		base.MouseActions(sender, eventString);
		if (p_blocked) {
			return;
		}
		
		// Redo rebuilds the current test only when no commit is pending.
		if (sender == p_redo && eventString == "down") {
			if(!m_controlRedo)
			{
				RedoCurrentTest();
			}
			
		}

		if (m_currentLevel == 0) {
			if (sender.transform.parent == m_color.transform) {
				if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
					sender.transform.localScale = new Vector3 (1, 1, 1);
				}
				if (eventString == "exit") {
					sender.transform.localScale = new Vector3 (0.6f, 0.6f, 1);
					if (ResourceManager.Instance.isTablet) {
						if (sender == m_iosObj) {
							m_iosObj = null;
						}
					}
				}

				if (ResourceManager.Instance.isTablet && eventString == "down") {
					m_iosObj = sender;
					sender.transform.localScale = new Vector3 (1, 1, 1);
				}

				// && binds tighter than ||, so a desktop commits on "down" and a tablet on "up"
				// after a "down" that did not slide off.
				if (!ResourceManager.Instance.isTablet && eventString == "down" || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj != null)) {
					m_duringAnimation = true;
					m_controlRedo = true;
					m_iosObj = null;
					// Committing hides the slot marker and the palette, then copies the chosen
					// color into top circle 1, which MyAnimation repeats along the row.
					m_topList [1].transform.Find ("Mark").gameObject.SetActive (false);
					m_topList [1].transform.Find ("Border").gameObject.SetActive(false);
					m_color.SetActive (false);
					m_topList [1].GetComponent<SpriteRenderer> ().color = sender.GetComponent<SpriteRenderer> ().color;
					StartCoroutine (MyAnimation());
				}
			}
		}
		
		if (m_currentLevel > 0 ) {
			if (sender.transform.parent == m_topParent.transform) {
				if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
					// A desktop hover previews the color on the pen's Color child, and exit resets
					// it to white.
					m_pen.transform.Find ("Color").GetComponent<SpriteRenderer> ().color = sender.GetComponent<SpriteRenderer> ().color;
				}
				
				if (eventString == "exit") {
					m_pen.transform.Find ("Color").GetComponent<SpriteRenderer> ().color = Color.white;
					if (ResourceManager.Instance.isTablet) {
						if (sender == m_iosObj) {
							m_iosObj = null;
						}
					}
				}

				if (ResourceManager.Instance.isTablet && eventString == "down") {
					m_iosObj = sender;
					m_pen.transform.Find ("Color").GetComponent<SpriteRenderer> ().color = sender.GetComponent<SpriteRenderer> ().color;
				}
				
				if (!ResourceManager.Instance.isTablet && eventString == "down" || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj != null)) {
					m_duringAnimation = true;
					m_controlRedo = true;
					// ForDown(true) passes clicks from the palette to the marked bottom slot, so a
					// color must be picked before each slot is painted.
					StartCoroutine (ForDown(true));
					m_iosObj = null;
				}
			}
		}
		if (m_currentLevel > 0 ) {
			if (sender.transform.parent == m_parent.transform) {
				if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
					// A hover previews the pen color on the circle and hides its Mark; exit
					// restores white and the Mark, so only a committed click keeps the paint.
					sender.GetComponent <SpriteRenderer> ().color = m_pen.transform.Find ("Color").GetComponent<SpriteRenderer> ().color;
					sender.transform.Find("Mark").gameObject.SetActive(false);
				}
				
				if (eventString == "exit") {
					sender.GetComponent <SpriteRenderer> ().color = Color.white;
					sender.transform.Find("Mark").gameObject.SetActive(true);
					if (ResourceManager.Instance.isTablet) {
						if (sender == m_iosObj) {
							m_iosObj = null;
						}
					}
				}
				
				if (ResourceManager.Instance.isTablet && eventString == "down") {
					m_iosObj = sender;
					sender.GetComponent <SpriteRenderer> ().color = m_pen.transform.Find ("Color").GetComponent<SpriteRenderer> ().color;
					sender.transform.Find("Mark").gameObject.SetActive(false);
				}
				
				if (!ResourceManager.Instance.isTablet && eventString == "down" || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj != null)) {
					m_duringAnimation = true;
					m_controlRedo = true;
					m_index ++;
					m_pen.transform.Find ("Color").GetComponent<SpriteRenderer> ().color = Color.white;
					m_bottomList [m_index - 1].transform.Find ("Border").gameObject.SetActive (false);
					// Slots 0..7 are painted in order, and the round is checked after the eighth,
					// when m_index reaches 8.
					if (m_index < 8) {
						m_bottomList [m_index].transform.Find ("Mark").gameObject.SetActive (true);
						// ForDown(false) takes clicks from the bottom row and returns them to the
						// palette for the next color.
						StartCoroutine (ForDown(false));
					} else {
						m_pen.SetActive(false);
						m_update = false;
						Cursor.visible = true;
						m_showColor.SetActive(false);
						m_topParent.SetActive(false);
						// Replaces the palette entries with eight targets whose own sprite is
						// hidden and whose color is that of bottom circle i % 2, so the first two
						// painted colors define the pattern; e.g. painting A B A B A B A A leaves
						// slot 7 expecting B, so it fails.
						m_topList.Clear();
						for (int i = 0; i < 8; i++) {
							m_topCircle = Object.Instantiate (m_circlePrefab);
							m_topCircle.name = i.ToString();
							m_topCircle.GetComponent <SpriteRenderer>().enabled = false;
							m_topCircle.transform.Find("Border").gameObject.SetActive(true);
							m_topCircle.GetComponent<SpriteRenderer>().color = m_bottomList[i % 2].GetComponent <SpriteRenderer>().color;
							m_topCircle.transform.Find ("Border").GetComponent<SpriteRenderer>().color = m_bottomList[i % 2].GetComponent<SpriteRenderer>().color;
							m_topCircle.transform.SetParent (m_parent.transform);
							// Set as localPosition after parenting, so the x matches the bottom
							// circles' local x in the same centered parent.
							m_topCircle.transform.localPosition = new Vector3 (i * (m_topCircle.GetComponent<Renderer> ().bounds.size.x + 0.5f), 3, 0);
							m_topList.Add (m_topCircle); 

						}
						
						StartCoroutine (MyAnimation());
					}
				}
			}
		}		
	}

	/// <summary>
	/// With true it turns off the palette colliders and, after 0.1 s, adds a collider and
	/// OnMouseAction to bottom circles whose Mark is active; with false it destroys those
	/// components on the whole bottom row and, after 0.1 s, re-enables the palette; both locks
	/// clear at the end.
	/// </summary>
	private IEnumerator ForDown(bool m_bool)
	{
		if (m_bool) {
			for (int i = 0; i < m_topParent.transform.childCount; i++) {
				m_topParent.transform.GetChild (i).GetComponent<BoxCollider2D> ().enabled = false;
				m_topParent.transform.GetChild (i).GetComponent<OnMouseAction>().enabled = false;
			}
		} else {
			for (int i = 0; i < m_bottomList.Count; i++) {
				Destroy(m_bottomList [i].GetComponent<BoxCollider2D> ());
				Destroy(m_bottomList [i].GetComponent<OnMouseAction> ());
			}
		}

		yield return new WaitForSeconds (0.1f);

		if (m_bool) {
			for (int i = 0; i < m_bottomList.Count; i++) {
				// Only circles with an active Mark become clickable.
				if (m_bottomList [i].transform.Find ("Mark").gameObject.activeSelf) {
					m_bottomList [i].AddComponent<BoxCollider2D> ();
					m_bottomList [i].AddComponent <OnMouseAction>();
				}
			}
		} else {
			for (int i = 0; i < m_topParent.transform.childCount; i++) {
				m_topParent.transform.GetChild (i).GetComponent<BoxCollider2D> ().enabled = true;	
				m_topParent.transform.GetChild (i).GetComponent<OnMouseAction>().enabled = true;
			}
		}

		m_duringAnimation = false;
		m_controlRedo = false;
	}
	
	private void RedoCurrentTest()
	{
		// Rebuilds the same test without changing m_currentTest, so level 0 gets the same two
		// colors again.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	// NewTest
	protected override void NewTest()
	{
		// Destroy takes effect at the end of the frame, so the old objects linger briefly while
		// BuildSectionUI fills the freshly cleared lists.
		Destroy(m_ground);
		Destroy(m_parent);
		Destroy (m_color); Destroy (m_showColor); Destroy (m_pen); Destroy (m_topParent);
		m_bottomList.Clear ();
		m_topList.Clear ();
		m_errorList.Clear ();
		m_colorList.Clear ();
		// Level 1 painting restarts at slot 0, and the pen stops following until BuildSectionUI
		// turns it on again.
		m_index = 0;
		m_update = false;

		BuildSectionUI();
		
		m_duringAnimation = false;
		m_controlRedo = false;

	}
	
	// Update the player on failure
	private void UpdatePlayerOnFailure()
	{ 
		base.UpdatePlayerOnFailure();
	}

	// Finish and show score
	private void Finish() 
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			
			// The float cast avoids integer division, e.g. after the third correct test progress
			// is 3 / 7 ≈ 0.43 rather than 0.
			float progress = ((float)m_currentTest / m_maxTest);
			
			base.UpdatePlayerOnSuccess();
			
			base.UpdateStatusBarOnSuccess(progress);
		} else {
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator WaitOnFailure()
	{
		// After one second, hands control to the base OnTestFinished.
		yield return new WaitForSeconds (1f);

		base.OnTestFinished ();
	}

	/// <summary>
	/// Reveals the pattern, makes both rows half transparent, then for each pair of columns drops a
	/// colored Mesh and Line from the top circle to the bottom one, collects mismatches, blinks
	/// them red, lifts matching bottom circles up with the Mesh, and stops after the first pair
	/// with an error.
	/// </summary>
	private IEnumerator MyAnimation()
	{

		yield return new WaitForSeconds (0.5f);
		if (m_currentLevel == 0) {
			// Level 0 reveals circles 2..7 every 0.5 s, each taking the color of circle i % 2,
			// which continues the first color and the player's choice.
			for (int i = 2; i < m_topList.Count; i++) {
				m_topList [i].SetActive (true);
				m_topList [i].GetComponent<SpriteRenderer> ().color = m_topList [i % 2].GetComponent<SpriteRenderer> ().color;
				yield return new WaitForSeconds(0.5f);
			}
		}

		for (int i = 0; i < m_topList.Count; i++) {
			m_topList [i].transform.Find ("Mesh").gameObject.SetActive (true);
			m_topList [i].transform.Find ("Line").gameObject.SetActive (true);

			// Mesh and Line take the full-alpha color before the halving below.
			m_topList [i].transform.Find ("Mesh").GetComponent <SpriteRenderer> ().color = m_topList [i % 2].GetComponent <SpriteRenderer> ().color;
			m_topList [i].transform.Find ("Line").GetComponent <SpriteRenderer> ().color = m_topList [i % 2].GetComponent <SpriteRenderer> ().color;
		}
		for (int i = 0; i < m_topList.Count; i++) {
			// Alpha is halved on both rows alike, so equal colors stay equal and the later !=
			// checks still compare the pattern.
			m_topList [i].GetComponent<SpriteRenderer> ().color = new Vector4 (m_topList [i].GetComponent<SpriteRenderer> ().color.r, m_topList [i].GetComponent<SpriteRenderer> ().color.g, m_topList [i].GetComponent<SpriteRenderer> ().color.b, m_topList [i].GetComponent<SpriteRenderer> ().color.a * 0.5f);
		}
		for (int i = 0; i < m_bottomList.Count; i++) {
			m_bottomList[i].GetComponent<SpriteRenderer>().color = new Vector4(m_bottomList[i].GetComponent<SpriteRenderer>().color.r, m_bottomList[i].GetComponent<SpriteRenderer>().color.g, m_bottomList[i].GetComponent<SpriteRenderer>().color.b, m_bottomList[i].GetComponent<SpriteRenderer>().color.a * 0.5f);
		}		 

		// Steps in pairs j = 0, 2, 4, 6, which needs an even top count no larger than the bottom
		// count.
		for (int j = 0; j < m_topList.Count; j += 2) {
			for (int i = j; i < 2 + j; i++) {
				iTween.MoveTo (m_topList [i].transform.Find ("Mesh").gameObject, iTween.Hash("position", m_bottomList [i].transform.position, "time", 1.0f, "EaseType", "linear"));
				// The Line y scale becomes the vertical gap over the Line's current height, e.g. a
				// gap of 3 − (−4.5) = 7.5 with height 1.5 gives scale 5, reaching the bottom
				// circle.
				iTween.ScaleTo (m_topList [i].transform.Find ("Line").gameObject, iTween.Hash("y", (-m_bottomList [i].transform.position.y + m_topList [i].transform.position.y) / m_topList [i].transform.Find ("Line").GetComponent<Renderer> ().bounds.size.y, "time", 1.0f, "EaseType", "linear"));
			}
			for (int i = j; i < 2 + j; i++) {
				if (m_bottomList [i].GetComponent <SpriteRenderer>().color != m_topList [i].GetComponent <SpriteRenderer>().color) {
					m_errorList.Add (m_topList [i]);
				}
			}
			// The extra 0.05 s lets the 1 s tweens finish before the check.
			yield return new WaitForSeconds (1.05f);
			
			// The loop breaks on the first error, so a non-empty list here means this pair;
			// mismatches blink red, normal, red, normal, red at 0.3 s steps and end red.
			if (m_errorList.Count > 0) {
				for (int i = j; i < 2 + j; i++) {
					if (m_bottomList [i].GetComponent <SpriteRenderer>().color != m_topList [i].GetComponent <SpriteRenderer>().color) {
						m_topList [i].transform.Find ("Mesh").GetComponent <SpriteRenderer> ().color = Color.red;
						m_topList [i].transform.Find ("Line").GetComponent <SpriteRenderer> ().color = Color.red;
					}
				} 
				yield return new WaitForSeconds (0.3f);
				for (int i = j; i < 2 + j; i++) {
					if (m_bottomList [i].GetComponent <SpriteRenderer>().color != m_topList [i].GetComponent <SpriteRenderer>().color) {
						// Alpha * 2 undoes the earlier halving, e.g. 1 → 0.5 → 1, so the normal
						// phase shows the full top color.
						m_topList [i].transform.Find ("Mesh").GetComponent <SpriteRenderer> ().color = new Vector4 (m_topList[i].GetComponent <SpriteRenderer>().color.r, m_topList[i].GetComponent <SpriteRenderer>().color.g, m_topList [i].GetComponent <SpriteRenderer>().color.b, m_topList[i].GetComponent <SpriteRenderer>().color.a * 2);
						m_topList [i].transform.Find ("Line").GetComponent <SpriteRenderer> ().color = new Vector4 (m_topList[i].GetComponent <SpriteRenderer>().color.r, m_topList[i].GetComponent <SpriteRenderer>().color.g, m_topList [i].GetComponent <SpriteRenderer>().color.b, m_topList[i].GetComponent <SpriteRenderer>().color.a * 2);
					}
				}
				yield return new WaitForSeconds (0.3f);
				for (int i = j; i < 2 + j; i++) {
					if (m_bottomList [i].GetComponent <SpriteRenderer>().color != m_topList [i].GetComponent <SpriteRenderer>().color) {
						m_topList [i].transform.Find ("Mesh").GetComponent <SpriteRenderer> ().color = Color.red;
						m_topList [i].transform.Find ("Line").GetComponent <SpriteRenderer> ().color = Color.red;
					}
				}
				yield return new WaitForSeconds (0.3f);
				for (int i = j; i < 2 + j; i++) {
					if (m_bottomList [i].GetComponent <SpriteRenderer>().color != m_topList [i].GetComponent <SpriteRenderer>().color) {
						m_topList [i].transform.Find ("Mesh").GetComponent <SpriteRenderer> ().color = new Vector4 (m_topList[i].GetComponent <SpriteRenderer>().color.r, m_topList[i].GetComponent <SpriteRenderer>().color.g, m_topList [i].GetComponent <SpriteRenderer>().color.b, m_topList[i].GetComponent <SpriteRenderer>().color.a * 2);
						m_topList [i].transform.Find ("Line").GetComponent <SpriteRenderer> ().color = new Vector4 (m_topList[i].GetComponent <SpriteRenderer>().color.r, m_topList[i].GetComponent <SpriteRenderer>().color.g, m_topList [i].GetComponent <SpriteRenderer>().color.b, m_topList[i].GetComponent <SpriteRenderer>().color.a * 2);
					}
				}
				yield return new WaitForSeconds (0.3f);
				for (int i = j; i < 2 + j; i++) {
					if (m_bottomList [i].GetComponent <SpriteRenderer>().color != m_topList [i].GetComponent <SpriteRenderer>().color) {
						m_topList [i].transform.Find ("Mesh").GetComponent <SpriteRenderer> ().color = Color.red;
						m_topList [i].transform.Find ("Line").GetComponent <SpriteRenderer> ().color = Color.red;
					}
				}
				yield return new WaitForSeconds (0.3f);
			}
			for (int i = j; i < 2 + j; i++) {
				if (m_bottomList [i].GetComponent <SpriteRenderer>().color == m_topList [i].GetComponent <SpriteRenderer>().color) {
					// Matching bottom circles are parented to the Mesh so the return tween carries
					// them into the top row; mismatched ones stay in place.
					m_bottomList [i].transform.SetParent (m_topList [i].transform.Find ("Mesh"));
				}
				iTween.MoveTo (m_topList [i].transform.Find ("Mesh").gameObject, iTween.Hash("position", m_topList [i].transform.position, "time", 1.0f, "EaseType", "linear"));
				iTween.ScaleTo (m_topList [i].transform.Find ("Line").gameObject, iTween.Hash("y", 1, "time", 1.0f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds (1.05f);
			// Stops after the first failing pair, so later pairs are never checked.
			if (m_errorList.Count > 0) {
				break;
			}
		}


		if (m_errorList.Count == 0) {
			for (int i = 0; i < m_topList.Count; i++) {
				if (m_bottomList [i].GetComponent <SpriteRenderer>().color == m_topList [i].GetComponent <SpriteRenderer>().color) {
					// SetParent keeps the world position, so the lifted circles stay in the top
					// row but leave the Mesh before it is hidden.
					m_bottomList [i].transform.SetParent (m_parent.transform);
				}
				m_topList [i].transform.Find ("Mesh").gameObject.SetActive (false);
				m_topList [i].transform.Find ("Line").gameObject.SetActive (false);
			}
			m_currentTestIsCorrect = true;
			Finish ();
		} else {
			m_currentTestIsCorrect = false;
			// Moves the beacon to the x of the first mismatched column, at y 0.
			p_beaconMiddle.transform.position = new Vector3 (m_errorList [0].transform.position.x, 0, 0);
			Finish();
		}

	}
}
