/*
 * Runs a pattern-completion exercise: a row of circles shows a repeating two- or three-colour
 * sequence with blank slots, the player picks a colour swatch and paints each blank circle, and a
 * coroutine then checks the row against a reference row, one group at a time. InitGameVariables
 * precomputes, for each of the m_maxTest tests, a shuffled swatch layout and the pattern colours.
 * BuildSectionUI instantiates the scene for m_currentTest. MouseActions turns enter/exit/down/up
 * events into previews and committed fills, and MyAnimation scores the result and calls Finish. On
 * desktop a "down" commits, while on tablets "down" previews and "up" commits, linked through
 * m_iosObj. NewTest tears down every built object and rebuilds, which also serves the redo button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PatternMonkeyIntroManager : SectionManager
{
	GameObject m_bgBorder;
	GameObject m_pen;
	GameObject m_circle;
	GameObject m_parent;
	GameObject m_ground;
	/// <summary>
	/// Row circles in left-to-right order; index i always pairs with the reference child named i,
	/// which the scoring loops rely on.
	/// </summary>
	List<GameObject> m_circleList = new List<GameObject>();
	/// <summary>
	/// Circles whose colour did not match the reference; an empty list at the end of MyAnimation
	/// means success.
	/// </summary>
	List<GameObject> m_errorList = new List<GameObject>();
	/// <summary>
	/// Scratch list of swatch colours in shuffled order, refilled for each test in
	/// InitGameVariables.
	/// </summary>
	List<Color> m_colorList = new List<Color>();
	/// <summary>
	/// On tablets, the swatch or circle pressed with "down" and not yet left; an "up" commits only
	/// while this is set, and an "exit" from the same object clears it.
	/// </summary>
	GameObject m_iosObj;

	Sprite m_BGPrefab;
	GameObject m_bgBorderPrefab;
	GameObject m_penPrefab;
	GameObject m_circlePrefab;
	GameObject m_groundPrefab;

	int m_currentTest;
	/// <summary>
	/// Number of tests per session; it sizes the per-test arrays and is the divisor of the progress
	/// value in Finish.
	/// </summary>
	int m_maxTest = 7;

	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores all input; it is set on each commit and cleared by ForDown
	/// or NewTest.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;
	/// <summary>
	/// Gates the pen-follow logic in Update; BuildSectionUI sets it, and MyAnimation and NewTest
	/// clear it.
	/// </summary>
	bool m_update;
	/// <summary>
	/// Number of circles committed in the current test; the second commit (the third on level 2)
	/// triggers scoring.
	/// </summary>
	int m_index;
	
	List<Vector3> m_pos;
	/// <summary>
	/// Per test, the swatch positions in shuffled order, applied to the Color children in
	/// BuildSectionUI.
	/// </summary>
	List<Vector3>[] m_randomPos;
	/// <summary>
	/// True from a commit until ForDown finishes; it blocks redo and the level, info and gold
	/// buttons meanwhile.
	/// </summary>
	bool m_controlRedo;
	/// <summary>
	/// Per test, the distinct pattern colours: two below level 2, three at level 2.
	/// </summary>
	List<Color>[] m_randomColor0;
	/// <summary>
	/// Per test, a shuffled order of swatch indices used to pick the pattern colours.
	/// </summary>
	List<int>[] m_randomColor;
	/// <summary>
	/// Original local position of the prefab's Circle row. It is static so it survives across
	/// loads, because InitGameVariables edits the shared prefab itself and needs this value to
	/// restore the row for levels 0 and 1.
	/// </summary>
	static Vector3? s_circleRowPos;
	
	/// <summary>
	/// Order matters: the prefabs must be loaded before InitGameVariables reads the BgBorder
	/// prefab, and m_currentTest must be 0 before BuildSectionUI indexes the per-test arrays.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();

		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}


	void Update()
	{
		if (p_blocked || !m_update)
			return;
		
		// The z value equals the camera's distance from the z=0 plane, so the point lands on the
		// plane where the sprites sit.
		Vector3 mouse = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
		// The pen follows the pointer only inside the play area (x -8..7, y -5..5.2), and
		// elsewhere the system cursor shows again. The offset places the pen half a unit right of
		// and below the pointer.
		if (mouse.x > - 8 && mouse.x < 7 && mouse.y < 5.2f && mouse.y > - 5)
		{
			m_pen.transform.position = mouse - new Vector3(-0.5f, 0.5f, 0);
			Cursor.visible = false;
		}
		else
		{
			Cursor.visible = true;
		}
	}

	// load bundles data
	protected override void LoadAssetBundle()
	{
		// Each name must exist in p_assetBundle. The loaded prefabs are only instantiated, except
		// the BgBorder prefab, which InitGameVariables also edits.
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_Section1");
		m_bgBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BgBorder");
		m_penPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Pen");
		m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Circle");
		m_groundPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Ground");
	}
	
	// load related font
	protected void LoadFont()
	{
        Font font = ResourceManager.Instance.defaultChineseFont;
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		m_pos = new List<Vector3>();
		m_randomPos = new List<Vector3>[m_maxTest];
		m_randomColor = new List<int>[m_maxTest];
		m_randomColor0 = new List<Color>[m_maxTest];
		int m_random = 0; int m_temp = 0;
		if(s_circleRowPos == null) s_circleRowPos = m_bgBorderPrefab.transform.Find("Circle").localPosition;

		// Levels 0 and 1 use a two-colour pattern, and level 2 or above a three-colour one; m_temp
		// holds that pattern length.
		if(m_currentLevel < 2) {
			m_temp = 2;
			// These edits change the prefab, so every later instantiation, including after a redo,
			// inherits them. Below level 2 the ninth reference circle is hidden and the row goes
			// back to its cached position; level 2 shows it and shifts the row to x -5.04.
			m_bgBorderPrefab.transform.Find("Circle").Find("8").gameObject.SetActive(false);
			m_bgBorderPrefab.transform.Find("Circle").localPosition = s_circleRowPos.Value;
		}
		else {
			m_temp = 3;
			m_bgBorderPrefab.transform.Find("Circle").Find("8").gameObject.SetActive(true);
			m_bgBorderPrefab.transform.Find("Circle").localPosition = new Vector3(-5.04f, 0, 0);
		}

		// These are world positions of the prefab's Color children, which must be named by
		// consecutive numbers from 0.
		for(int i = 0; i < m_bgBorderPrefab.transform.Find("Color").childCount; i ++) {
			m_pos.Add(m_bgBorderPrefab.transform.Find("Color").Find(i.ToString()).position);
		}

		for(int i = 0; i < m_maxTest; i ++) {
			m_randomPos[i] = new List<Vector3>();
			m_randomColor[i] = new List<int>();
			m_randomColor0[i] = new List<Color>();

			// Rejection sampling builds random permutations of the positions and of the swatch
			// indices. It needs every swatch position to be distinct, or the inner loop never
			// finds an unused one.
			for(int j = 0; j < m_bgBorderPrefab.transform.Find("Color").childCount; j ++) {			
				m_random = Random.Range(0, m_pos.Count);
				while (m_randomPos[i].Contains(m_pos[m_random]))
				{
					m_random = Random.Range(0, m_pos.Count);
				}
				m_randomPos[i].Add(m_pos[m_random]);
				
				m_random = Random.Range(0, m_bgBorderPrefab.transform.Find("Color").childCount);
				while (m_randomColor[i].Contains(m_random))
				{
					m_random = Random.Range(0, m_bgBorderPrefab.transform.Find("Color").childCount);
				}
				m_randomColor[i].Add(m_random);
			}

			m_colorList.Clear();
			
			for(int k = 0; k < m_randomPos[i].Count; k ++) {
				m_colorList.Add(m_bgBorderPrefab.transform.Find("Color").Find(m_randomColor[i][k].ToString()).GetComponent<SpriteRenderer>().color);
			}
			// Draws m_temp distinct colours, so the swatches must hold at least m_temp different
			// colours. With four swatches and m_temp 2, for example, two of the four colours
			// become the pattern.
			for(int j = 0; j < m_temp; j ++) {
				m_random = Random.Range(0, m_colorList.Count);
				while (m_randomColor0[i].Contains(m_colorList[m_random]))
				{
					m_random = Random.Range(0, m_colorList.Count);
				}
				m_randomColor0[i].Add(m_colorList[m_random]);	
			}		
		}
	}

	protected override void BuildSectionUI()
	{
		// Requires a scene object named Background that has a SpriteRenderer.
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

		m_ground = Instantiate(m_groundPrefab);
		m_ground.name = "Ground";

		p_player.transform.position = new Vector3(p_player.transform.position.x, -3.38f, 0);

		m_bgBorder = Instantiate(m_bgBorderPrefab);
		m_bgBorder.name = "BgBorder";
		// Moves swatch i to this test's shuffled position, so the same test shows the same layout
		// after a redo.
		for(int i = 0; i < m_randomPos[m_currentTest].Count; i ++) {
			m_bgBorder.transform.Find("Color").Find(i.ToString()).position = m_randomPos[m_currentTest][i];
		}

		m_pen = Instantiate(m_penPrefab);
		m_pen.name = "Pen";

		m_update = true;

		m_parent = new GameObject("Parent");

		// Row length is 2 circles on level 0, 8 on level 1 and 9 on level 2 or above.
		int a = 0;

		if(m_currentLevel == 0) a = 2;
		else if(m_currentLevel == 1) a = 8;
		else a = 9;

		for (int i = 0; i < a; i ++) {
			m_circle = Instantiate(m_circlePrefab);
			m_circle.name = i.ToString();
			// Circles are spaced by their own width plus 0.5; with a width of 1 they sit at x 0,
			// 1.5, 3 and so on. The parent is still at the origin, so world and local positions
			// coincide.
			m_circle.transform.position = new Vector3((m_circle.GetComponent<Renderer>().bounds.size.x + 0.5f) * i, 0, 0);
			m_circle.transform.parent = m_parent.transform;
			m_circleList.Add(m_circle);
			// Level 1 shows A B A B A B and leaves the last two circles blank, and level 2 shows A
			// B C A B C and leaves three blank. Level 0 leaves both circles blank, so the player
			// defines the pattern.
			if(m_currentLevel == 1) {
				if(i < 6) {
					m_circle.GetComponent<SpriteRenderer>().color = m_randomColor0[m_currentTest][i % 2];
					m_circle.transform.Find("QuestionMark").gameObject.SetActive(false);
					m_circle.transform.Find("Border").gameObject.SetActive(false);
				}
			}
			else if(m_currentLevel == 2) {
				if(i < 6) {
					m_circle.GetComponent<SpriteRenderer>().color = m_randomColor0[m_currentTest][i % 3];
					m_circle.transform.Find("QuestionMark").gameObject.SetActive(false);
					m_circle.transform.Find("Border").gameObject.SetActive(false);
				}
			}
		}

		// Centres the row on x 0: with spacing 1.5 and eight circles the last sits at 10.5, giving
		// a parent x of -5.25. Level 0 stays at y 0 until MyAnimation extends the row and lowers
		// it to y -4.5.
		if(m_currentLevel == 0) 
			m_parent.transform.position = new Vector3(-(m_circleList[m_circleList.Count - 1].transform.position.x - m_circleList[0].transform.position.x) * 0.5f, 0, 0);
		else
			m_parent.transform.position = new Vector3(-(m_circleList[m_circleList.Count - 1].transform.position.x - m_circleList[0].transform.position.x) * 0.5f, -4.5f, 0);
	}
	

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is ignored while a commit settles, and while m_controlRedo is set the navigation
		// buttons are dropped before the base class sees them.
		if (m_duringAnimation) 
			return;
			
		if(m_controlRedo) {
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
				return;
		}
		base.MouseActions(sender, eventString);
		if (p_blocked)
			return;
			
		if (sender == p_redo && eventString == "down" && !m_controlRedo)
		{
			RedoCurrentTest();
		}

        // Click the color of pen
		if (sender.transform.parent == m_bgBorder.transform.Find("Color")) {
			if(eventString == "enter" && !ResourceManager.Instance.isTablet) {
				m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color = sender.GetComponent<SpriteRenderer>().color;
			}

			if(eventString == "exit") {
				m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color = Color.white;
				if(ResourceManager.Instance.isTablet && sender == m_iosObj) m_iosObj = null;
			}
			if(ResourceManager.Instance.isTablet && eventString == "down") {
				m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color = sender.GetComponent<SpriteRenderer>().color;
				m_iosObj = sender;
			}
			// A commit locks the swatches and, after ForDown's delay, unlocks the circles that are
			// still blank.
			if((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj != null)) {
				m_duringAnimation = true;
				m_controlRedo = true;
				StartCoroutine(ForDown(true));
				m_iosObj = null;
			}
		}

        // Click the image
		if (sender.transform.parent == m_parent.transform) {
			if(eventString == "enter" && !ResourceManager.Instance.isTablet) {
				sender.GetComponent<SpriteRenderer>().color = m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color;
				sender.transform.Find("QuestionMark").gameObject.SetActive(false);
			}
			if(eventString == "exit") {
				sender.GetComponent<SpriteRenderer>().color = Color.white;
				sender.transform.Find("QuestionMark").gameObject.SetActive(true);
				if(ResourceManager.Instance.isTablet && sender == m_iosObj) m_iosObj = null;
			}
			if(eventString == "down" && ResourceManager.Instance.isTablet) {
				sender.GetComponent<SpriteRenderer>().color = m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color;
				sender.transform.Find("QuestionMark").gameObject.SetActive(false);
				m_iosObj = sender;			
			}
			if((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj != null)) {
				// After the first commit the pen is cleared, and ForDown locks the circles and
				// reopens the swatches for the next colour.
				m_index ++;
				m_duringAnimation = true;
				m_controlRedo = true;
				m_iosObj = null;
				if(m_index == 1) {
					m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color = Color.white;
					StartCoroutine(ForDown(false));
				}
				else if(m_index == 2) {
					// On the second commit the circle is locked directly, and the reference row is
					// coloured in a two-step cycle from circles 0 and 1 with green lines and
					// borders. Circles 0 and 1 are the player's fills on level 0 and the shown
					// pattern on level 1. Levels 0 and 1 go straight to scoring, while level 2
					// waits for one more fill and rewrites these colours then.
					sender.GetComponent<BoxCollider2D>().enabled = false;
					sender.GetComponent<OnMouseAction>().enabled = false;
					m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color = Color.white;

					for(int i = 0; i < m_bgBorder.transform.Find("Circle").childCount; i ++) {
						if(i % 2 == 0) {
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color = m_circleList[0].GetComponent<SpriteRenderer>().color;
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = Color.green;
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = Color.green;
						}
						else { 
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color = m_circleList[1].GetComponent<SpriteRenderer>().color;
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = Color.green;
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = Color.green;					
						}
					}


					if(m_currentLevel < 2) {
						StartCoroutine(MyAnimation());
					}
					else {
						StartCoroutine(ForDown(false));
					}
				}
				// On the third commit on level 2, the reference row is recoloured in a three-step
				// cycle from circles 0, 1 and 2, then scoring starts.
				if(m_currentLevel == 2 && m_index == 3) {
					sender.GetComponent<BoxCollider2D>().enabled = false;
					sender.GetComponent<OnMouseAction>().enabled = false;
					m_pen.transform.Find("Color").GetComponent<SpriteRenderer>().color = Color.white;
						for(int i = 0; i < m_bgBorder.transform.Find("Circle").childCount; i ++) {
						if(i % 3 == 0) {
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color = m_circleList[0].GetComponent<SpriteRenderer>().color;
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = Color.green;
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = Color.green;
						}
						else if(i % 3 == 1) { 
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color = m_circleList[1].GetComponent<SpriteRenderer>().color;
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = Color.green;
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = Color.green;					
						}
						else if(i % 3 == 2) {
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color = m_circleList[2].GetComponent<SpriteRenderer>().color;
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = Color.green;
							m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = Color.green;		
						}
					}
					StartCoroutine(MyAnimation());
				}
			}
		}
	}

	/// <summary>
	/// When m_bool is true a swatch was chosen: every swatch is locked, and after 0.1 s only
	/// circles still showing a question mark are unlocked, so filled circles stay locked. When it
	/// is false a circle was filled: every circle is locked, then the swatches reopen. Both paths
	/// end by clearing m_duringAnimation and m_controlRedo, which re-enables input.
	/// </summary>
	private IEnumerator ForDown(bool m_bool) {
		if(m_bool) {
			for(int i = 0; i < m_bgBorder.transform.Find("Color").childCount; i ++) {
				m_bgBorder.transform.Find("Color").GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
				m_bgBorder.transform.Find("Color").GetChild(i).GetComponent<OnMouseAction>().enabled = false;
			}
		}
		else {
			for(int i = 0; i < m_circleList.Count; i ++) {
				m_circleList[i].GetComponent<BoxCollider2D>().enabled = false;
				m_circleList[i].GetComponent<OnMouseAction>().enabled = false;
			}
		}

		if(m_currentLevel == 1) {
			m_circleList[m_index].SetActive(true);
		}

		yield return new WaitForSeconds(0.1f);

		if(m_bool) {
			for(int i = 0; i < m_circleList.Count; i ++) {
				if(m_circleList[i].transform.Find("QuestionMark").gameObject.activeSelf) {
					m_circleList[i].GetComponent<BoxCollider2D>().enabled = true;
					m_circleList[i].GetComponent<OnMouseAction>().enabled = true;
				}
			}
		}
		else {
			for(int i = 0; i < m_bgBorder.transform.Find("Color").childCount; i ++) {
				m_bgBorder.transform.Find("Color").GetChild(i).GetComponent<BoxCollider2D>().enabled = true;
				m_bgBorder.transform.Find("Color").GetChild(i).GetComponent<OnMouseAction>().enabled = true;
			}
		}

		
		m_duringAnimation = false;
		m_controlRedo = false;
	}


	/// <summary>
	/// Rebuilds with the same m_currentTest, so the layout and the pattern colours repeat.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Destroys every object BuildSectionUI made and resets the per-attempt state before
	/// rebuilding. m_currentTest must still be below m_maxTest here, since it indexes the per-test
	/// arrays.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_parent);
		Destroy(m_bgBorder);
		Destroy(m_ground);
		Destroy(m_pen);
		
		m_circleList.Clear();
		m_errorList.Clear();
		m_colorList.Clear();
		m_index = 0;
		m_update = false;

		m_controlRedo = false;

		m_iosObj = null;

		BuildSectionUI();

		m_duringAnimation = false;
	}


	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}


	/// <summary>
	/// On success m_currentTest advances first, so progress is tests done over m_maxTest; after the
	/// third of seven tests it is 3/7, about 0.43.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest ++;
			float currentProgress = (float)m_currentTest / (float)m_maxTest;
			
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(currentProgress);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}


	private IEnumerator MyAnimation()
	{
		// The pen is hidden and Update stops moving it while scoring runs.
		m_pen.SetActive(false);
		m_update = false;
		Cursor.visible = true;
		// Level 0 extends the two painted circles into a row of eight, adding circles named 2..7
		// in alternating colours 0.3 s apart. It then slides the row to the centred x and to y
		// -4.5, where the other levels start.
		if(m_currentLevel == 0) {
			int a = 6;
			for (int i = 0; i < a; i ++) {
				m_circle = Instantiate(m_circlePrefab);
				m_circle.name = (i + 2).ToString();
				m_circle.transform.Find("QuestionMark").gameObject.SetActive(false);
				m_circle.transform.SetParent(m_parent.transform);
				m_circle.transform.localPosition = Vector3.zero + new Vector3((m_circle.GetComponent<Renderer>().bounds.size.x + 0.5f) * (i + 2), 0, 0);
				if(i % 2 == 0) {
					m_circle.GetComponent<SpriteRenderer>().color = m_circleList[0].GetComponent<SpriteRenderer>().color;
				}
				else {
					m_circle.GetComponent<SpriteRenderer>().color = m_circleList[1].GetComponent<SpriteRenderer>().color;
				}
				m_circleList.Add(m_circle);
				yield return new WaitForSeconds(0.3f);
			}

            iTween.MoveTo(m_parent, iTween.Hash("x", - (m_circleList[m_circleList.Count - 1].transform.position.x - m_circleList[0].transform.position.x) * 0.5f, "y", - 4.5f, "time", 0.8f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.85f);
		}

		// Halves the alpha of each row circle and of the reference circle with the same index. The
		// reference row therefore needs at least as many children as the row: eight for levels 0
		// and 1, nine for level 2.
		for(int q = 0; q < m_circleList.Count; q ++) {
			m_circleList[q].transform.Find("Border").gameObject.SetActive(false);
			m_circleList[q].GetComponent<SpriteRenderer>().color = new Vector4(m_circleList[q].GetComponent<SpriteRenderer>().color.r, m_circleList[q].GetComponent<SpriteRenderer>().color.g, m_circleList[q].GetComponent<SpriteRenderer>().color.b, m_circleList[q].GetComponent<SpriteRenderer>().color.a * 0.5f);
			
			m_bgBorder.transform.Find("Circle").Find(q.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(m_bgBorder.transform.Find("Circle").Find(q.ToString()).GetComponent<SpriteRenderer>().color.r, m_bgBorder.transform.Find("Circle").Find(q.ToString()).GetComponent<SpriteRenderer>().color.g, m_bgBorder.transform.Find("Circle").Find(q.ToString()).GetComponent<SpriteRenderer>().color.b, m_bgBorder.transform.Find("Circle").Find(q.ToString()).GetComponent<SpriteRenderer>().color.a * 0.5f);
		}
		m_bgBorder.transform.Find("Color").gameObject.SetActive(false);
		m_bgBorder.transform.Find("Circle").gameObject.SetActive(true);

		// These locals shadow the fields: m_index is the pattern length, which is the group size,
		// and m_temp is the number of reference circles to check. childCount also counts the
		// inactive child 8, so one is subtracted below level 2.
		int m_index = 0, m_temp = 0;

		if(m_currentLevel < 2) {
			m_temp = m_bgBorder.transform.Find("Circle").childCount - 1;
			m_index = 2;
		}
		else {
			m_temp = m_bgBorder.transform.Find("Circle").childCount;
			m_index = 3;
		}

		for(int i = 0; i < m_temp; i ++) {
			// Border and line take the reference colour with doubled alpha, which undoes the
			// halving above, for example 1 → 0.5 → 1.
			m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = new Vector4(m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.r, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.g, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.b, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.a * 2);

			m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = new Vector4(m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.r, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.g, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.b, m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color.a * 2);
		}

		// Groups start at 0, 2, 4, 6 with pattern length 2 over eight circles, and at 0, 3, 6 with
		// length 3 over nine. Each border slides down to its row circle while its line stretches;
		// the y scale is the vertical gap divided by the line's current rendered height.
		for(int j = 0; j < m_temp; j += m_index) {
			for(int q = j; q < m_index + j; q ++) {
				iTween.MoveTo(m_bgBorder.transform.Find("Circle").Find(q.ToString()).Find("Border").gameObject, iTween.Hash("position", m_circleList[q].transform.position, "time", 1f, "EaseType", "linear"));
				iTween.ScaleTo(m_bgBorder.transform.Find("Circle").Find(q.ToString()).Find("Line").gameObject, iTween.Hash("y", (- m_circleList[q].transform.position.y + m_bgBorder.transform.Find("Circle").Find(q.ToString()).position.y)/ m_bgBorder.transform.Find("Circle").Find(q.ToString()).Find("Line").GetComponent<Renderer>().bounds.size.y, "time", 1f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(1.05f);

			for(int i = j; i < m_index + j; i ++) {
				// Both colours carry halved alpha, so this compares the painted colour with the
				// reference. A matching circle is parented to the border so it travels back with
				// it, and a mismatch is recorded.
				if(m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color == m_circleList[i].GetComponent<SpriteRenderer>().color) {
					m_circleList[i].transform.SetParent(m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border"));
				}
				else {
					m_errorList.Add(m_circleList[i]);
				}
			}

			// Any mismatch in this group blinks its border and line red three times in 0.3 s
			// steps, ending on red.
			if(m_errorList.Count > 0) {
				for(int i = j; i < m_index + j; i ++) {
					if(m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color != m_circleList[i].GetComponent<SpriteRenderer>().color) {
						m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = Color.red;
						m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = Color.red;
					}
				}

				yield return new WaitForSeconds(0.3f);

				for(int i = j; i < m_index + j; i ++) {
					if(m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color != m_circleList[i].GetComponent<SpriteRenderer>().color) {
						m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = m_circleList[i].GetComponent<SpriteRenderer>().color;
						m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = m_circleList[i].GetComponent<SpriteRenderer>().color;
					}
				}

				yield return new WaitForSeconds(0.3f);

				for(int i = j; i < m_index + j; i ++) {
					if(m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color != m_circleList[i].GetComponent<SpriteRenderer>().color) {
						m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = Color.red;
						m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = Color.red;
					}
				}

				yield return new WaitForSeconds(0.3f);

				for(int i = j; i < m_index + j; i ++) {
					if(m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color != m_circleList[i].GetComponent<SpriteRenderer>().color) {
						m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = m_circleList[i].GetComponent<SpriteRenderer>().color;
						m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = m_circleList[i].GetComponent<SpriteRenderer>().color;
					}
				}

				yield return new WaitForSeconds(0.3f);

				for(int i = j; i < m_index + j; i ++) {
					if(m_bgBorder.transform.Find("Circle").Find(i.ToString()).GetComponent<SpriteRenderer>().color != m_circleList[i].GetComponent<SpriteRenderer>().color) {
						m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").GetComponent<SpriteRenderer>().color = Color.red;
						m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").GetComponent<SpriteRenderer>().color = Color.red;
					}
				}

				yield return new WaitForSeconds(0.3f);
			}

			// All borders slide back and the lines reset to scale 1. Scoring stops after the first
			// group with an error, so later groups are never checked.
			for(int i = 0; i < m_temp; i ++) {
				iTween.MoveTo(m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").gameObject, iTween.Hash("position", m_bgBorder.transform.Find("Circle").Find(i.ToString()).position, "time", 1f, "EaseType", "linear"));
				iTween.ScaleTo(m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").gameObject, iTween.Hash("y", 1, "time", 1f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(1.05f);
			if(m_errorList.Count > 0)
				break;
		}

		// On success the circles are reparented to the row, keeping their world position, their
		// alpha is restored, and the reference lines and borders are hidden.
		if(m_errorList.Count == 0) {
			for(int i = 0; i < m_circleList.Count; i ++) {
				m_circleList[i].transform.SetParent(m_parent.transform);
				m_circleList[i].GetComponent<SpriteRenderer>().color = new Vector4(m_circleList[i].GetComponent<SpriteRenderer>().color.r, m_circleList[i].GetComponent<SpriteRenderer>().color.g, m_circleList[i].GetComponent<SpriteRenderer>().color.b, m_circleList[i].GetComponent<SpriteRenderer>().color.a * 2);
			}
			for(int i = 0; i < m_temp; i ++) {
				m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Line").gameObject.SetActive(false);
				m_bgBorder.transform.Find("Circle").Find(i.ToString()).Find("Border").gameObject.SetActive(false);
			}
		}

		if(m_errorList.Count == 0) {
			m_currentTestIsCorrect = true;
			Finish();
		}
		else {
            // The beacon is placed at the x of the first wrong circle.
            p_beaconMiddle.transform.position = new Vector3(m_errorList[0].transform.position.x, 0, 0);
			m_currentTestIsCorrect = false;
			Finish();
		}
	}
}
