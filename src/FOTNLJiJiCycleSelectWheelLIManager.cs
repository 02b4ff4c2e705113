/*
 * Runs one number-line exercise in which the player builds a fraction from unit pieces so a
 * character can walk to a ladder and climb down. Start loads prefabs, picks a denominator and
 * numerator for each of seven tests, and lays out a line, a starting platform, six choice borders
 * and hidden pieces. MouseActions turns a hover, tap or confirm on a choice border into a
 * selection; committing trims the borders and starts MoveNumCreateSquare. That coroutine drives
 * connecting lines through shared start/end lists that Update redraws each frame, lays the chosen
 * pieces on the line and calls Finish. NewTest destroys the built objects and rebuilds them for
 * the same or the next test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Exercise controller; the section-wide state it reads (p_player, p_blocked, p_redo, p_assetBundle
/// and the like) comes from SectionManager.
/// </summary>
public class FOTNLJiJiCycleSelectWheelLIManager : SectionManager {
	
	GameObject m_line;
	GameObject m_yellowSquare;
	GameObject m_choiceBorder;
	/// <summary>
	/// The six choice borders, named "0" to "5"; on commit the list is cut down to the first
	/// index+1 entries.
	/// </summary>
	List<GameObject> m_choiceborderList = new List<GameObject>();
	/// <summary>
	/// Hidden pieces built border by border: border i owns indices i*deno through i*deno+deno-1,
	/// and later loops index into it that way.
	/// </summary>
	List<GameObject> m_squareList = new List<GameObject>();
	GameObject m_parent;
	GameObject m_squareParent;
	GameObject m_ladder;
	/// <summary>
	/// Choice picked on a tablet but not yet confirmed; cleared once the confirm button commits it.
	/// </summary>
	GameObject m_clickObj;
	/// <summary>
	/// Number of tests in the section; it also sizes m_denoNum and m_numerNum and is the divisor of
	/// the status-bar progress.
	/// </summary>
	int m_maxTest = 7;
	Sprite m_BGPrefab;
	GameObject m_linePrefab;
	GameObject m_yellowSquarePrefab;
	GameObject m_choiceBorderPrefab;
	GameObject m_ladderPrefab;
	int m_currentTest = 0;
	bool m_currentTestIsCorrect = false;
	/// <summary>
	/// Set when a choice is committed and cleared only by NewTest, so input is ignored while the
	/// pieces animate.
	/// </summary>
	bool m_duringAnimation = false;
	int m_currentLevel;
	int[] m_denoNum;	//分母数字
	int[] m_numerNum;	//分子的数字
	/// <summary>
	/// Lines drawn in the last frame, destroyed and rebuilt on every drawBundleLines call.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Start and end objects paired by index for drawBundleLines; every end must have a start at
	/// the same index.
	/// </summary>
	List<GameObject> m_lineStartPos = new List<GameObject>();
	List<GameObject> m_lineEndPos = new List<GameObject>();
	bool m_isDrawLine = false;
	/// <summary>
	/// Extra y added to each line's end point: 0 for lines ending at a fraction bar, 0.18 for lines
	/// ending at a numerator.
	/// </summary>
	float m_yPos = 0f;
	private Vector2[] linePoints = new Vector2[] {Vector2.zero, Vector2.zero};
	VectorLine line;
	
	// Use this for initialization
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	/// <summary>
	/// While lines are flagged for drawing they are rebuilt every frame so they follow their moving
	/// start objects; otherwise any leftover VectorCanvas is destroyed.
	/// </summary>
	void Update () {
		if (!p_blocked) {
			if (m_isDrawLine) {
				drawBundleLines(m_lineStartPos, m_lineEndPos);
			}
			else if (GameObject.Find("VectorCanvas"))
			{
				Destroy(GameObject.Find("VectorCanvas"));
			}
		}
	}

	protected override void LoadAssetBundle()
	{
		m_BGPrefab = p_assetBundle.LoadAsset ("BG_section1_1") as Sprite;
		m_linePrefab = p_assetBundle.LoadAsset ("Section1_1_Line") as GameObject;
		m_yellowSquarePrefab = p_assetBundle.LoadAsset ("Section1_1_YellowSquare") as GameObject;
		m_choiceBorderPrefab = p_assetBundle.LoadAsset ("Section1_1_ChoiceBorder") as GameObject;
		m_ladderPrefab = p_assetBundle.LoadAsset ("Section1_1_Ladder") as GameObject;
	}

	/// <summary>
	/// Sets the font on the prefabs, not on instances, so everything instantiated later already
	/// carries it.
	/// </summary>
	protected void LoadFont()
	{
		Font newFont = ResourceManager.Instance.defaultChineseFont;

		for (int i = 0; i < 4; i++) {
			m_linePrefab.transform.Find ("Point" + i).Find ("Num").GetComponent<TextMesh> ().font = newFont;
			m_linePrefab.transform.Find ("Point" + i).Find ("Num").GetComponent<MeshRenderer> ().material = newFont.material;
		}

		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Numer").GetComponent<TextMesh> ().font = newFont;
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Numer").GetComponent<MeshRenderer> ().material = newFont.material;
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Sep").GetComponent<TextMesh> ().font = newFont;
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Sep").GetComponent<MeshRenderer> ().material = newFont.material;
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Deno").GetComponent<TextMesh> ().font = newFont;
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Deno").GetComponent<MeshRenderer> ().material = newFont.material;
	}

	/// <summary>
	/// Random.Range with ints excludes its upper bound, so level 0 gives numerators 1 to 4 over 1,
	/// level 1 gives 1 to 5 over 2, and levels 2 and 3 give 1 to 5 over 3 or 4. Any other level
	/// leaves both arrays at zero.
	/// </summary>
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		m_denoNum = new int[m_maxTest];
		m_numerNum = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0) {
				m_denoNum [i] = 1;
				m_numerNum [i] = Random.Range (1,5);
				// A repeat of the previous numerator is re-rolled only once, so two equal tests in
				// a row can still happen.
				if (i != 0 && m_numerNum [i] == m_numerNum [i - 1]) {
					m_numerNum [i] = Random.Range (1, 5);
				}
			} else if (m_currentLevel == 1) {
				m_denoNum [i] = 2;
				m_numerNum [i] = Random.Range (1,6);
				if(i!=0&&m_numerNum[i]==m_numerNum[i-1])
				{
					m_numerNum[i] = Random.Range(1,5);
				}
			}else if(m_currentLevel == 2 || m_currentLevel == 3){
			
				m_denoNum [i] = Random.Range (3,5);
				m_numerNum [i] = Random.Range (1,6);
				// At levels 2 and 3 both numbers are re-rolled, and only when the whole fraction
				// repeats.
				if (i != 0 && m_numerNum [i] == m_numerNum [i - 1] && m_denoNum [i] == m_denoNum [i - 1]) {
					m_denoNum [i] = Random.Range (3,5);
					m_numerNum [i] = Random.Range (1,6);
				}
			}
		}
	}

	/// <summary>
	/// Builds every object for test m_currentTest; NewTest calls it again after destroying the
	/// previous set.
	/// </summary>
	protected override void BuildSectionUI(){
		ChangeiOSConfirmButton (false);
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;

		m_line = Instantiate (m_linePrefab);
		m_line.name = "Line";
		m_line.transform.position = new Vector3 (0f, -1f, 0f);
		Destroy (m_line.GetComponent<BoxCollider2D> ());
		Destroy (m_line.GetComponent<OnMouseAction> ());
		// Above level 0 the fifth point is hidden and points 0 to 3 are spaced 3.2 apart at x =
		// -4.8, -1.6, 1.6, 4.8, so one unit is 3.2 wide.
		if (m_currentLevel != 0) {
			m_line.transform.Find ("Point4").gameObject.SetActive (false);
			for (int i = 0; i < 4; i++) {
				m_line.transform.Find ("Point" + i).position = new Vector3 (-4.8f + i * 3.2f, m_line.transform.Find ("Point" + i).position.y, 0f);
			}
		}

		m_yellowSquare = Instantiate (m_yellowSquarePrefab);
		m_yellowSquare.name = "YellowSquare";
		m_yellowSquare.transform.Find ("Bg").gameObject.SetActive (true);
		m_yellowSquare.GetComponent<SpriteRenderer> ().enabled = false;
		// Puts the platform at x = -8 and raises it by half its rendered height above the line's
		// y.
		m_yellowSquare.transform.position = new Vector3 (-8f, m_line.transform.position.y + m_yellowSquare.GetComponent<Renderer> ().bounds.size.y * 0.5f, 0f);
		if (m_currentLevel == 0) {
			// Scales x by the target width over the current rendered width, aiming for 2 units at
			// level 0 and 3.2 otherwise.
			m_yellowSquare.transform.localScale = new Vector3 (2f / m_yellowSquare.GetComponent<Renderer> ().bounds.size.x, 1f, 1f);
		} else {
			m_yellowSquare.transform.localScale = new Vector3 (3.2f / m_yellowSquare.GetComponent<Renderer> ().bounds.size.x, 1f, 1f);
		}
		// Parented to the line so that destroying m_line in NewTest also removes the platform.
		m_yellowSquare.transform.SetParent (m_line.transform);

		p_player.transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
		// Puts the player near the platform's right end, 0.3 in from its edge, standing on top of
		// it.
		p_player.transform.position = new Vector3 (-8f + m_yellowSquare.GetComponent<Renderer> ().bounds.size.x - 0.3f, m_yellowSquare.transform.position.y + m_yellowSquare.GetComponent<Renderer> ().bounds.size.y * 0.5f + p_player.GetComponent<Renderer> ().bounds.size.y * 0.5f - 0.05f, 0f);

		// Every choice border is parented here; MouseActions recognises a border by this parent.
		m_parent = new GameObject ("Parent");
		for (int i = 0; i < 6; i++) {
			m_choiceBorder = Instantiate (m_choiceBorderPrefab);
			m_choiceBorder.name = "" + i;
			if (m_currentLevel == 0) {
				m_choiceBorder.transform.localScale = new Vector3 (3f / m_choiceBorder.GetComponent<Renderer> ().bounds.size.x, 1f, 1f);
			} else {
				m_choiceBorder.transform.localScale = new Vector3 (3.2f / m_choiceBorder.GetComponent<Renderer> ().bounds.size.x, 1f, 1f);
			}
			if (m_currentLevel == 0) {
				// Lays out two rows of three: column i%3 and row i/3, with y = 4 on the top row
				// and 3 on the bottom. At level 0, i = 4 lands at Point1.x + 1.5, y = 3.
				m_choiceBorder.transform.position = new Vector3 (m_line.transform.Find ("Point" + i % 3).position.x + 1f + (i % 3) * 0.5f, 4f - i / 3 * 1f, 0f);
			} else {
				m_choiceBorder.transform.position = new Vector3 (m_line.transform.Find ("Point" + i % 3).position.x - 0.5f + (i % 3) * 0.5f, 4f - i / 3 * 1f, 0f);
			}
			m_choiceBorder.transform.SetParent (m_parent.transform);
			m_choiceBorder.AddComponent<BoxCollider2D> ();
			m_choiceBorder.AddComponent<OnMouseAction> ();
			// Each column gets its own hard-coded collider size and offset, with the offset's y
			// sign flipped between the top and bottom rows.
			if (i == 0) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (3.7f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.86f, -0.08f);
			} else if (i == 1) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (4.06f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.69f, -0.08f);
			} else if (i == 2) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (3.8f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.58f, -0.08f);
			} else if (i == 3) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (3.7f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.86f, 0.08f);
			} else if (i == 4) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (4.06f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.69f, 0.08f);
			} else if (i == 5) {
				m_choiceBorder.GetComponent<BoxCollider2D> ().size = new Vector2 (3.8f, 0.83f);
				m_choiceBorder.GetComponent<BoxCollider2D> ().offset = new Vector2 (1.58f, 0.08f);
			}
			m_choiceBorder.transform.Find ("Fraction").gameObject.SetActive (true);
			// Moves the fraction label right by half the border's rendered width and writes this
			// test's denominator into it.
			m_choiceBorder.transform.Find ("Fraction").position = new Vector3 (m_choiceBorder.transform.Find ("Fraction").position.x + m_choiceBorder.GetComponent<Renderer> ().bounds.size.x * 0.5f, m_choiceBorder.transform.Find ("Fraction").position.y, 0f);
			m_choiceBorder.transform.Find ("Fraction").Find ("Deno").GetComponent<TextMesh>().text = m_denoNum[m_currentTest]+"";
			m_choiceborderList.Add (m_choiceBorder);
		}

		m_squareParent = new GameObject ("SquareParent");
		// Each border gets deno pieces, each 1/deno of the border width. The rendered width minus
		// 0.01 is used for both scale and spacing, so neighbouring pieces overlap by about 0.01.
		for (int i = 0; i < m_choiceborderList.Count; i++) {
			for (int j = 0; j < m_denoNum [m_currentTest]; j++) {
				m_yellowSquare = Instantiate (m_yellowSquarePrefab);
				m_yellowSquare.name = "" + i;
				if (m_currentLevel == 0) {
					m_yellowSquare.transform.localScale = new Vector3 (3f / (m_yellowSquare.GetComponent<Renderer> ().bounds.size.x-0.01f) / m_denoNum [m_currentTest], 1f, 1f);
				} else {
					m_yellowSquare.transform.localScale = new Vector3 (3.2f / (m_yellowSquare.GetComponent<Renderer> ().bounds.size.x-0.01f) / m_denoNum [m_currentTest], 1f, 1f);
				}
				m_yellowSquare.transform.position = m_choiceborderList [i].transform.position + new Vector3 (j * (m_yellowSquare.GetComponent<Renderer> ().bounds.size.x-0.01f), 0f, 0f);
				m_yellowSquare.transform.SetParent (m_squareParent.transform);
				m_yellowSquare.SetActive (false);
				m_squareList.Add (m_yellowSquare);
			}
		}

		m_ladder = Instantiate (m_ladderPrefab);
		m_ladder.name = "Ladder";
		// Puts the ladder numer piece widths right of Point0. At level 1 with deno 2 and numer 3,
		// pieces are about 1.6 wide, so the ladder sits near -4.8 + 4.8 = 0, one and a half units
		// along.
		m_ladder.transform.position = new Vector3 (m_line.transform.Find ("Point0").position.x + m_squareList [0].GetComponent<Renderer> ().bounds.size.x * m_numerNum [m_currentTest], -0.35f, 0f);
		m_ladder.GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 1f, 1f, 0.5f);
	}

	/// <summary>
	/// The input order is: ignore everything during the animation, let the base class handle shared
	/// buttons, then stop if that left the section blocked.
	/// </summary>
	protected override void MouseActions( GameObject sender, string eventString ){
		if(m_duringAnimation)
			return;
		base.MouseActions (sender,eventString);
		if (p_blocked)
			return;

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		// A child of m_parent is a choice border, and its name gives its index 0 to 5.
		if (sender!=p_iOSConfirmButton&&sender.transform.parent == m_parent.transform) {
			int index = int.Parse( sender.name);
			if (eventString == "enter")
			{
				if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
				{
					if (m_clickObj != null)
					{
						for (int i = 0; i < m_choiceborderList.Count; i++)
						{
							m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(false);
						}
					}
					// Lights the borders from 0 up to the one hovered, so the highlight shows how
					// many pieces would be chosen.
					for (int i = 0; i <= index; i++) 
					{
						m_choiceborderList [i].transform.Find ("Bg").gameObject.SetActive (true);
					}
					// On a tablet a hover also holds the choice and shows the confirm button,
					// because a tablet commits through that button.
					if (ResourceManager.Instance.isTablet)
					{
						m_clickObj = sender;
						ChangeiOSConfirmButton(true);
					}
				}
			}
			if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
				for (int i = 0; i < m_choiceborderList.Count; i++)
				{
					m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(false);
				}
				if (ResourceManager.Instance.isTablet)
				{
					m_clickObj = sender;
					ChangeiOSConfirmButton(false);
				}
			}
			// On a tablet a tap only selects, as hover does; the commit waits for the confirm
			// button.
			if (eventString == "down" && ResourceManager.Instance.isTablet)
			{
				if (m_clickObj != null)
				{
					for (int i = 0; i < m_choiceborderList.Count; i++)
					{
						m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(false);
					}
				}
				for (int i = 0; i <= index; i++) 
				{
					m_choiceborderList [i].transform.Find ("Bg").gameObject.SetActive (true);
				}
				if (ResourceManager.Instance.isTablet)
				{
					m_clickObj = sender;
					ChangeiOSConfirmButton(true);
				}
			}
			// With a mouse a click commits at once: borders after index are destroyed, then the
			// list is cut to index+1 entries.
			if (eventString == "down" && !ResourceManager.Instance.isTablet) {
				m_duringAnimation = true;
				for (int i = index+1; i < m_choiceborderList.Count; i++) {
					Destroy (m_choiceborderList [i]);
				}
				// Removes the last entry count-(index+1) times; with 6 borders and index 2 that is
				// 3 removals, leaving borders 0 to 2.
				for (int i = m_choiceborderList.Count, j = index + 1; j < i; j++) {
					m_choiceborderList.Remove (m_choiceborderList [m_choiceborderList.Count-1]);
				}
				StartCoroutine (MoveNumCreateSquare ());
			}
		} else if (eventString == "down" && sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && m_clickObj)
		{
			m_duringAnimation = true;
			for (int i = int.Parse(m_clickObj.name)+1; i < m_choiceborderList.Count; i++) {
				Destroy (m_choiceborderList [i]);
			}
			for (int i = m_choiceborderList.Count, j = int.Parse(m_clickObj.name) + 1; j < i; j++) {
				m_choiceborderList.Remove (m_choiceborderList [m_choiceborderList.Count-1]);
			}
			StartCoroutine (MoveNumCreateSquare ());
			if (ResourceManager.Instance.isTablet)
			{
				sender = m_clickObj;
				m_clickObj = null;
				ChangeiOSConfirmButton(false);
			}
		}
	}

	/// <summary>
	/// Rebuilds the same test, since m_currentTest is unchanged, and hides the tablet confirm
	/// button.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
	}

	/// <summary>
	/// Destroying the four roots removes the line with its platform, the pieces, the ladder and the
	/// borders; the lists are cleared so BuildSectionUI can refill them.
	/// </summary>
	protected override void NewTest()
	{
		Destroy (m_squareParent);
		Destroy (m_ladder);
		Destroy (m_line);
		Destroy (m_parent);
		m_squareList.Clear ();
		m_choiceborderList.Clear ();

		BuildSectionUI ();
		m_duringAnimation = false;
	}

	void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// A correct answer advances m_currentTest before reporting progress, so after test 3 of 7 the
	/// status is 4/7 ≈ 0.57; a wrong answer leaves the index unchanged.
	/// </summary>
	void Finish ()
	{
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float status = m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (status);
		} else {
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second, then tells the base class the test is finished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		base.OnTestFinished();
	}

	/// <summary>
	/// Moves every piece in m_squareList onto the line one by one, then judges the result by
	/// comparing the list's size with the numerator.
	/// </summary>
	IEnumerator MyAnimation(){
		if (m_squareList.Count == m_numerNum [m_currentTest]) {
		} else {
			m_ladder.GetComponent<SpriteRenderer> ().sortingOrder = 5;
		}

		for (int i = 0; i < m_squareList.Count; i++) {
			iTween.MoveTo (m_squareList [i], iTween.Hash ("x", m_line.transform.Find ("Point0").position.x + (i) * m_squareList [0].GetComponent<Renderer> ().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList [0].GetComponent<Renderer> ().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
			// Each 0.85 s wait is just longer than the 0.8 s tween, so pieces move one after
			// another.
			yield return new WaitForSeconds (0.85f);
		}
		if (m_squareList.Count == m_numerNum [m_currentTest]) {
			m_ladder.GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 1f, 1f, 1f);
			p_playerAnimator.SetInteger ("walkstatus", 1);
			float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
			iTween.MoveBy (p_player, iTween.Hash ("x", m_distance, "speed", 3.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (m_distance / 3.5f);

			p_playerAnimator.SetInteger ("walkstatus", 3);
			m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer> ().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer> ().bounds.size.y * 0.5f);
			iTween.MoveBy (p_player, iTween.Hash ("y", -m_distance, "speed", 3.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (m_distance / 3.5f + 0.08f);

			p_playerAnimator.SetInteger ("walkstatus", 4);
			yield return new WaitForSeconds (0.15f);
			m_currentTestIsCorrect = true;
			Finish ();
		} else {
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (m_line.transform.Find ("Point0").position.x + m_squareList.Count * m_squareList [0].GetComponent<Renderer> ().bounds.size.x + 0.5f, 0f, 0f);
			Finish ();
		}
	}

	/// <summary>
	/// Plays the commit animation in stages: fraction labels drop, lines fan from each fraction bar
	/// to its pieces, pieces merge under lines from each numerator, and one piece per chosen border
	/// slides onto the number line.
	/// </summary>
	IEnumerator MoveNumCreateSquare()
	{
		// Drops every remaining fraction label by 1 unit over 0.8 s.
		for (int i = 0; i < m_choiceborderList.Count; i++) {
			iTween.MoveTo (m_choiceborderList [i].transform.Find ("Fraction").gameObject, iTween.Hash ("y", m_choiceborderList [i].transform.Find ("Fraction").position.y - 1f, "time", 0.8f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds (0.85f);
		// Adds one invisible start object per piece at its border's fraction bar. Border-major
		// order matches m_squareList, so start i belongs to piece i.
		for (int i = 0; i < m_choiceborderList.Count; i++) {
			for (int j = 0; j < m_denoNum [m_currentTest]; j++) {
				GameObject temp = new GameObject (""+j);
				temp.transform.position = m_choiceborderList[i].transform.Find("Fraction").Find("Sep").position;
				m_lineStartPos.Add (temp);
			}
		}
		// Each end is the fraction bar itself, so every line runs from a moving start back to the
		// bar.
		for (int i = 0; i < m_choiceborderList.Count; i++) {
			for (int j = 0; j < m_denoNum [m_currentTest]; j++) {
				m_lineEndPos.Add (m_choiceborderList[i].transform.Find("Fraction").Find("Sep").gameObject);
			}
		}
		m_yPos = 0f;
		m_isDrawLine = true;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			// Moves each start to its piece's y, offset by half the piece's width in x, while
			// Update redraws the lines.
			iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_squareList [i].transform.position.x + m_squareList [i].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_squareList [i].transform.position.y, "time", 0.8f, "EaseType", "linear"));
		}

		yield return new WaitForSeconds (0.8f);
		for (int i = 0; i < m_choiceborderList.Count; i++) {
			m_choiceborderList [i].GetComponent<SpriteRenderer> ().enabled = false;
			m_choiceborderList [i].transform.Find ("Fraction").Find ("Deno").GetComponent<TextMesh> ().color = Color.grey;
		}
		// Shows the pieces of the chosen borders; every piece after the first in a border shows
		// its Line child.
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			m_squareList[i].SetActive(true);
			if (i % m_denoNum [m_currentTest] != 0) {
				m_squareList [i].transform.Find ("Line").gameObject.SetActive (true);
			}
		}
		yield return new WaitForSeconds(0.3f);
		// Stops the redraw so Update removes the canvas. Only the temporary start objects are
		// destroyed; the end objects belong to the borders.
		m_isDrawLine = false;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		for (int i = 0; i < m_choiceborderList.Count; i++) {
			GameObject temp = new GameObject (""+i);
			// Starts sit 0.18 above each numerator; m_yPos gives the ends the same lift, so the
			// lines start as points.
			temp.transform.position = m_choiceborderList[i].transform.Find("Fraction").Find("Numer").position + new Vector3(0f,0.18f,0f);
			m_lineStartPos.Add (temp);
		}
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			m_choiceborderList[i].transform.Find ("Bg").gameObject.SetActive (false);
			m_lineEndPos.Add (m_choiceborderList[i].transform.Find("Fraction").Find("Numer").gameObject);
		}
		m_yPos = 0.18f;
		m_isDrawLine = true;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			// Each line heads to the first piece of its border, index i*deno.
			iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_squareList [i * m_denoNum [m_currentTest]].transform.position.x + m_squareList [i].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_squareList [i * m_denoNum [m_currentTest]].transform.position.y, "time", 0.5f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds (0.5f);
		// Hides all but the first piece of each border, and that one shows its Bg child instead of
		// its own sprite.
		for (int i = 0; i < m_squareList.Count; i++) {
			if (i % m_denoNum [m_currentTest] != 0) {
				m_squareList [i].SetActive (false);
			} else {
				m_squareList [i].GetComponent<SpriteRenderer> ().enabled = false;
				m_squareList [i].transform.Find ("Bg").gameObject.SetActive (true);
			}
		}
		for (int i = 0; i < m_squareList.Count; i++) {
			m_squareList [i].transform.Find ("Line").gameObject.SetActive (false);
		}
		yield return new WaitForSeconds(0.3f);
		m_isDrawLine = false;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		for (int i = 0; i < m_choiceborderList.Count; i++) {
			m_choiceborderList [i].SetActive (false);
		}	
		yield return new WaitForSeconds(0.5f);
		// When the count is wrong, the ladder gets sorting order 5 before the pieces move.
		if (m_choiceborderList.Count == m_numerNum [m_currentTest]) {
		} else {
			m_ladder.GetComponent<SpriteRenderer> ().sortingOrder = 5;
		}

		// Moves only the first piece of each border that is still active, one per chosen border. j
		// counts moved pieces, so they pack right from Point0, with 0.01 more removed for each
		// one.
		for (int i = 0,j = 0; i < m_squareList.Count; i++) {
			if (i % m_denoNum [m_currentTest] == 0 && m_squareList [i].activeSelf) {
				iTween.MoveTo (m_squareList [i], iTween.Hash ("x", m_line.transform.Find ("Point0").position.x + (j) * m_squareList [0].GetComponent<Renderer> ().bounds.size.x - (j + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList [0].GetComponent<Renderer> ().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.85f);
				j++;
			}
		}
		// The answer is right exactly when the number of chosen borders equals the numerator; that
		// many pieces end at the ladder's x.
		if (m_choiceborderList.Count == m_numerNum [m_currentTest]) {
			m_ladder.GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 1f, 1f, 1f);
			p_playerAnimator.SetInteger ("walkstatus", 1);
			float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
			iTween.MoveBy (p_player, iTween.Hash ("x", m_distance, "speed", 3.5f, "EaseType", "linear"));
			// The wait is the distance divided by the tween speed 3.5, so the climb starts when
			// the walk has ended.
			yield return new WaitForSeconds (m_distance / 3.5f);

			p_playerAnimator.SetInteger ("walkstatus", 3);
			// The drop runs from a quarter of the player's height above its position down to the
			// ladder's bottom edge.
			m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer> ().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer> ().bounds.size.y * 0.5f);
			iTween.MoveBy (p_player, iTween.Hash ("y", -m_distance, "speed", 3.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (m_distance / 3.5f + 0.08f);

			p_playerAnimator.SetInteger ("walkstatus", 4);
			yield return new WaitForSeconds (0.15f);

			m_currentTestIsCorrect = true;
			Finish ();
		} else {
			m_currentTestIsCorrect = false;
			// Puts the middle beacon 0.5 past the end of the placed pieces, at y = 0.
			p_beaconMiddle.transform.position = new Vector3 (m_line.transform.Find ("Point0").position.x + m_choiceborderList.Count*m_squareList [0].GetComponent<Renderer> ().bounds.size.x + 0.5f, 0f, 0f);
			Finish ();
		}
	}

	/// <summary>
	/// Rebuilds one line per start/end pair, from the start's position to the end's position raised
	/// by m_yPos.
	/// </summary>
	void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
	{
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		for (int i = 0; i < tempStart.Count; i++) {
			linePoints [0] = new Vector2 (tempStart [i].transform.position.x, tempStart [i].transform.position.y);
			linePoints [1] = new Vector2 (tempEnd [i].transform.position.x, tempEnd [i].transform.position.y + m_yPos);
			line = new VectorLine ("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor (Color.blue);
			line.Draw();
			ListLines.Add (line);
		}
		// The VectorCanvas is switched to world space with sorting order 15; the "< 15" check
		// means this happens only once per canvas.
		if (GameObject.Find ("VectorCanvas") && GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder < 15) {
			GameObject temp = GameObject.Find ("VectorCanvas");
			temp.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			temp.GetComponent<Canvas> ().sortingOrder = 15;
		}
	}
}
