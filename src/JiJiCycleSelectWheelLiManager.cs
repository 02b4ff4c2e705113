/*
 * Runs a fraction number-line exercise. Each of seven tests gets a denominator and numerator
 * chosen by level, a ladder placed that many piece-widths along the line, and six choice borders
 * that each stand for one piece of size 1/denominator. Start builds the common UI, loads prefabs
 * and fonts, rolls every test, then lays out the scene for m_currentTest. MouseActions highlights
 * the first N borders, and a committed click (or the tablet confirm button) trims the list to
 * those N and starts MoveNumCreateSquare. That coroutine splits the chosen fractions into squares,
 * drawing blue connectors that Update redraws while m_isDrawLine is set, lines the pieces up, then
 * walks the player to the ladder or marks a failure before calling Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class JiJiCycleSelectWheelLiManager : SectionManager
{
	/// <summary>
	/// Scene objects built by BuildSectionUI and destroyed by NewTest; m_clickObj holds the border
	/// picked on a tablet until the confirm button commits it.
	/// </summary>
	private GameObject m_line, m_yellowSquare, m_yellowSquare0, m_choiceBorder, m_parent, m_squareParent, m_ladder, m_clickObj;
	private Sprite m_BGPrefab;
	private GameObject m_linePrefab, m_yellowSquarePrefab, m_choiceBorderPrefab, m_ladderPrefab;
	/// <summary>
	/// m_maxTest is the number of tests per session and the length of the per-test arrays.
	/// </summary>
	private int m_currentTest, m_maxTest = 7;
	/// <summary>
	/// m_duringAnimation makes MouseActions ignore all input from a committed choice until NewTest
	/// rebuilds the scene.
	/// </summary>
	private bool m_currentTestIsCorrect, m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Per-test denominator and numerator, indexed by m_currentTest and filled once in
	/// InitGameVariables.
	/// </summary>
	private int[] m_denoNum, m_numerNum;
	private List<GameObject> m_choiceborderList = new List<GameObject>();
	/// <summary>
	/// Squares in border-major order: border i owns indices i*deno to i*deno+deno-1, so with deno
	/// 2, border 1 owns 2 and 3.
	/// </summary>
	private List<GameObject> m_squareList = new List<GameObject>();
	private bool m_isDrawLine;
	private float m_yPos;
    /// <summary>
    /// Parallel lists: the connector at index k runs from m_lineStartPos[k] to m_lineEndPos[k],
    /// raised by m_yPos at the end point.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();
	private VectorLine line;
	private List<VectorLine> ListLines= new List<VectorLine>();
	private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };

	private void Start ()
	{
		// Order matters: prefabs must be loaded before LoadFont edits them, and the test arrays
		// must exist before BuildSectionUI reads them.
		base.BuildCommonUI ();
		LoadAssetBundle ();
		LoadFont ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

    private void Update()
    {
		// While blocked, no lines are drawn and any existing VectorCanvas is kept.
		if (p_blocked) {return;}
        if (m_isDrawLine)
        {
			// Redrawn every frame so the connectors follow start points that iTween is moving.
			drawBundleLines(m_lineStartPos, m_lineEndPos);
        }
        // destory vectorcanvas if it exists
        else if (GameObject.Find("VectorCanvas")) {Destroy(GameObject.Find("VectorCanvas"));}
    }

	/// <summary>
	/// Fills the prefab and background fields from the section's asset bundle; LoadFont and
	/// BuildSectionUI use them afterwards.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("BG_section1_1");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_Line");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_YellowSquare");
		m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_ChoiceBorder");
		m_ladderPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_1_Ladder");
	}

	/// <summary>
	/// Edits the loaded prefabs themselves, so every later Instantiate copy already has the default
	/// Chinese font and its material on Point0 to Point3 and on the fraction texts.
	/// </summary>
	protected void LoadFont ()
	{
		Font tempFont = ResourceManager.Instance.defaultChineseFont;

		for (int i = 0; i < 4; i++) {
			m_linePrefab.transform.Find ("Point" + i).Find ("Num").GetComponent<TextMesh> ().font = tempFont;
			m_linePrefab.transform.Find ("Point" + i).Find ("Num").GetComponent<MeshRenderer> ().material = tempFont.material;
		}
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Numer").GetComponent<TextMesh> ().font = tempFont;
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Numer").GetComponent<MeshRenderer> ().material = tempFont.material;        
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Sep").GetComponent<TextMesh> ().font = tempFont;
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Sep").GetComponent<MeshRenderer> ().material = tempFont.material;        
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Deno").GetComponent<TextMesh> ().font = tempFont;
		m_choiceBorderPrefab.transform.Find ("Fraction").Find ("Deno").GetComponent<MeshRenderer> ().material = tempFont.material;
	}

	/// <summary>
	/// Random.Range on ints excludes its upper bound: level 0 gives 1/1 to 4/1, level 1 gives 1/2
	/// to 5/2, and level 2 gives denominators 3 or 4 with numerators 1 to 5.
	/// </summary>
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_denoNum = new int[m_maxTest];  // decide the denumerator(分母)
		m_numerNum = new int[m_maxTest]; // decide the numerator(整数)
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0) {
				m_denoNum [i] = 1;
				m_numerNum [i] = Random.Range (1, 5);
				// A value that matches the previous test is rerolled just once, so repeats are
				// less likely but still possible.
				if (i != 0) {
					if (m_numerNum [i] == m_numerNum [i - 1]) {
						m_numerNum [i] = Random.Range (1, 5);
					}
				}
			} else if (m_currentLevel == 1) {
				m_denoNum [i] = 2;
				m_numerNum [i] = Random.Range (1, 6);
				if (i != 0) {
					if (m_numerNum [i] == m_numerNum [i - 1]) {
						m_numerNum [i] = Random.Range (1, 5);
					}
				}
			} else if (m_currentLevel == 2) {
				m_denoNum [i] = Random.Range (3, 5);
				m_numerNum [i] = Random.Range (1, 6);
				if (i != 0) {
					// Level 2 rerolls only when both numerator and denominator match the previous
					// test.
					if (m_numerNum [i] == m_numerNum [i - 1] && m_denoNum [i] == m_denoNum [i - 1]) {
						m_denoNum [i] = Random.Range (3, 5);
						m_numerNum [i] = Random.Range (1, 6);
					}
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the whole scene for m_currentTest and is safe to call again only after NewTest has
	/// destroyed the previous objects and cleared both lists.
	/// </summary>
	protected override void BuildSectionUI ()
	{
        ChangeiOSConfirmButton(false);
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
		m_line = Instantiate (m_linePrefab);
		m_line.name = "Line";
		m_line.transform.position = new Vector3 (0, -1, 0);
		// The number line is display-only, so its collider and mouse handler are removed.
		Destroy (m_line.GetComponent<BoxCollider2D> ());
		Destroy (m_line.GetComponent<OnMouseAction> ());
		// On levels 1 and 2 only four points are used, spaced 3.2 apart at x = -4.8, -1.6, 1.6 and
		// 4.8, so one interval matches the 3.2-wide pieces.
		if (m_currentLevel != 0) {
			m_line.transform.Find ("Point4").gameObject.SetActive (false);
			for (int i = 0; i < 4; i++) {
				m_line.transform.Find ("Point" + i).position = new Vector3 (-4.8f + i * 3.2f, m_line.transform.Find ("Point" + i).position.y, 0);
			}
		}
		m_yellowSquare0 = Instantiate (m_yellowSquarePrefab);
		m_yellowSquare0.name = "YellowSquare";
        m_yellowSquare0.transform.Find("Bg").gameObject.SetActive(true);
		m_yellowSquare0.GetComponent<SpriteRenderer> ().enabled = false;
		// The starting block sits left of the line at x = -8 with its bottom resting on the line's
		// y.
		m_yellowSquare0.transform.position = new Vector3 (-8, m_line.transform.position.y + m_yellowSquare0.GetComponent<Renderer> ().bounds.size.y * 0.5f, 0);
		if (m_currentLevel == 0) {
			// Dividing the target width by the current rendered width gives the scale that yields
			// 2.0 units on level 0 and 3.2 otherwise.
			m_yellowSquare0.transform.localScale = new Vector3 (2.0f / (m_yellowSquare0.GetComponent<Renderer> ().bounds.size.x) , 1, 1);
		}
		else {
			m_yellowSquare0.transform.localScale = new Vector3 (3.2f / (m_yellowSquare0.GetComponent<Renderer> ().bounds.size.x) , 1, 1);
		}
		p_player.transform.localScale = new Vector3 (0.8f, 0.8f, 1);
		// Stands the player on top of the starting block, 0.3 in from its right edge.
		p_player.transform.position = new Vector3 (-8 + m_yellowSquare0.GetComponent<Renderer> ().bounds.size.x - 0.3f, m_yellowSquare0.transform.position.y + m_yellowSquare0.GetComponent<Renderer> ().bounds.size.y * 0.5f + p_player.GetComponent<Renderer> ().bounds.size.y * 0.5f - 0.05f, 0);
		m_parent = new GameObject ("Parent");
		// Six borders in two rows of three: column i%3 anchors to Point(i%3) and row i/3 sets y,
		// so i = 4 goes to column 1 at y = 3.
		for (int i = 0; i < 6; i++) {
			m_choiceBorder = Instantiate (m_choiceBorderPrefab);
			// The name is the border's index, which MouseActions parses back into the number of
			// borders to highlight.
			m_choiceBorder.name = i.ToString ();
			if (m_currentLevel == 0) {
				m_choiceBorder.transform.localScale = new Vector3 (3.0f / (m_choiceBorder.GetComponent<Renderer> ().bounds.size.x) , 1, 1);
			}
			else {
				m_choiceBorder.transform.localScale = new Vector3 (3.2f / (m_choiceBorder.GetComponent<Renderer> ().bounds.size.x) , 1, 1);
			}
			if (m_currentLevel == 0) {
				m_choiceBorder.transform.position = new Vector3 (m_line.transform.Find ("Point" + (i % 3)).position.x + 1 + (i % 3) * 0.5f, 4 - (i / 3) * 1, 0);
			}
			else {
				m_choiceBorder.transform.position = new Vector3 (m_line.transform.Find ("Point" + (i % 3)).position.x - 0.5f + (i % 3) * 0.5f, 4 - (i / 3) * 1, 0);
			}
			m_choiceBorder.transform.SetParent (m_parent.transform);
			// Borders get the collider and mouse handler that were removed from the line, so they
			// are the clickable choices.
			m_choiceBorder.AddComponent<BoxCollider2D> ();
			m_choiceBorder.AddComponent<OnMouseAction> ();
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
			// Moves the fraction text right by half the border width.
			m_choiceBorder.transform.Find ("Fraction").position = new Vector3 (m_choiceBorder.transform.Find ("Fraction").position.x + m_choiceBorder.GetComponent<Renderer> ().bounds.size.x * 0.5f, m_choiceBorder.transform.Find ("Fraction").position.y, 0);
			m_choiceBorder.transform.Find ("Fraction").Find ("Deno").GetComponent<TextMesh> ().text = m_denoNum [m_currentTest].ToString ();
			m_choiceborderList.Add (m_choiceBorder);
		}
		m_squareParent = new GameObject ("SquareParent");
		for (int i = 0; i < m_choiceborderList.Count; i++) {
			// Each border gets deno squares, each about 1/deno of the border width, laid side by
			// side from the border's position and hidden until the split animation.
			for (int j = 0; j < m_denoNum[m_currentTest]; j++) {
				m_yellowSquare = Instantiate (m_yellowSquarePrefab);
				m_yellowSquare.name = i.ToString ();
				if (m_currentLevel == 0) {
					m_yellowSquare.transform.localScale = new Vector3 (3.0f / (m_yellowSquare.GetComponent<Renderer> ().bounds.size.x - 0.01f) / m_denoNum[m_currentTest], 1, 1);
				}
				else {
					m_yellowSquare.transform.localScale = new Vector3 (3.2f / (m_yellowSquare.GetComponent<Renderer> ().bounds.size.x - 0.01f) / m_denoNum[m_currentTest], 1, 1);
				}
				m_yellowSquare.transform.position = m_choiceborderList [i].transform.position + new Vector3 (j * (m_yellowSquare.GetComponent<Renderer> ().bounds.size.x - 0.01f), 0, 0);
				m_yellowSquare.transform.SetParent (m_squareParent.transform);
				m_yellowSquare.SetActive (false);
				m_squareList.Add (m_yellowSquare);
			}
		}
		m_ladder = Instantiate (m_ladderPrefab);
		m_ladder.name = "Ladder";
		// Ladder x = Point0 + numerator × piece width; on level 1 with numerator 3 and pieces
		// about 1.6 wide, this is -4.8 + 4.8, about 0.
		m_ladder.transform.position = new Vector3 (m_line.transform.Find ("Point" + 0).position.x + m_squareList [0].GetComponent<Renderer> ().bounds.size.x * m_numerNum [m_currentTest], -0.35f, 0);
		// Half transparent until a correct answer makes it opaque.
		m_ladder.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.5f);
		}

	/// <summary>
	/// Handles hover, click and tablet confirm; a border with index sum stands for sum+1 pieces.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		if (m_duringAnimation) {
			return;
		}
		// The base handler runs first and may set p_blocked, which ends handling here.
		base.MouseActions (sender, eventString);
		if (p_blocked) {return;}
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		// on mouse anction on choiceborder
		if (sender != p_iOSConfirmButton && sender.transform.parent == m_parent.transform) {
				int sum = int.Parse (sender.name);
				if (eventString == "enter") {
                    if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
                    {
                        if (m_clickObj != null)
                        {
                            for (int j = 0; j < m_choiceborderList.Count; j++)
                            {
                                m_choiceborderList[j].transform.Find("Bg").gameObject.SetActive(false);
                            }
                        }
                        // Highlighting is cumulative: hovering border 2 lights borders 0, 1 and 2.
                        for (int i = 0; i <= sum; i++)
                        {
                            m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(true);
                        }
                        // A tablet has no hover-then-click, so the hover only stores a pending
                        // choice and shows the confirm button.
                        if(ResourceManager.Instance.isTablet) { 
                        m_clickObj = sender;
                            ChangeiOSConfirmButton(true);}

                    }
				}
				if (eventString == "exit") {
					// On tablets the highlight stays after exit so the pending choice remains
					// visible until confirmed.
					if (!ResourceManager.Instance.isTablet) {
						for (int i = 0; i < m_choiceborderList.Count; i++) {
							m_choiceborderList [i].transform.Find ("Bg").gameObject.SetActive (false);
						}
					}
				}

				if (eventString == "down") {
					if (ResourceManager.Instance.isTablet) {
						if (m_clickObj != null) {
							for (int i = 0; i < m_choiceborderList.Count; i++) {
								m_choiceborderList [i].transform.Find ("Bg").gameObject.SetActive (false);
							}
						}
						for (int i = 0; i <= sum; i++) {
							m_choiceborderList [i].transform.Find ("Bg").gameObject.SetActive (true);
						}
						if (ResourceManager.Instance.isTablet) {
							m_clickObj = sender;
							ChangeiOSConfirmButton (true);
						}

					}
					// On desktop a click commits at once, and this block must match the confirm
					// branch below.
					if (!ResourceManager.Instance.isTablet) {
						m_duringAnimation = true;
						// Destroy is deferred to the end of the frame, so the objects past sum are
						// marked here and removed from the list separately.
						for (int i = sum + 1; i < m_choiceborderList.Count; i++) {
							Destroy (m_choiceborderList [i]);
						}
						// Removes Count-(sum+1) entries from the end: with 6 borders and sum 2,
						// three are removed and borders 0 to 2 remain.
						for (int i = m_choiceborderList.Count, j = sum + 1; j < i; j++) {
							m_choiceborderList.Remove (m_choiceborderList [m_choiceborderList.Count - 1]);
						}
						StartCoroutine (MoveNumCreateSquare ());
					}
				}
		} else if (eventString == "down" && sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && m_clickObj) { // if the iOSConfirmButton is pushed
				m_duringAnimation = true;
				for (int i = int.Parse (m_clickObj.name) + 1; i < m_choiceborderList.Count; i++) {
					Destroy (m_choiceborderList [i]);
				}
				for (int i = m_choiceborderList.Count, j = int.Parse (m_clickObj.name) + 1; j < i; j++) {
					m_choiceborderList.Remove (m_choiceborderList [m_choiceborderList.Count - 1]);
				}
				StartCoroutine (MoveNumCreateSquare ());
                    m_clickObj = null;
            ChangeiOSConfirmButton(false);
		}
	}

	/// <summary>
	/// Restarts the same test: m_currentTest is unchanged, so the rebuilt scene uses the same
	/// denominator and numerator.
	/// </summary>
	private void RedoCurrentTest ()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	/// <summary>
	/// Tears down every object BuildSectionUI made and clears both lists before rebuilding, because
	/// BuildSectionUI only appends to them; re-enabling input comes last.
	/// </summary>
	protected override void NewTest ()
	{
		Destroy (m_squareParent);
		Destroy (m_ladder);
		Destroy (m_line);
		Destroy (m_parent);
		Destroy (m_yellowSquare0);
		m_squareList.Clear ();
		m_choiceborderList.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
	}

	private void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// On success advances m_currentTest and reports progress, so after the third correct test
	/// percentComplete is 3/7, about 0.43.
	/// </summary>
	private void Finish ()
	{
		if(m_currentTestIsCorrect) {
			m_currentTest += 1;
			float percentComplete = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (percentComplete);
		}else  {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Waits one second before handing control to the base class's OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure ()
	{
		yield return new WaitForSeconds (1f);
		base.OnTestFinished ();
	}

	/// <summary>
	/// Moves every square onto the line one at a time, then checks whether the square count equals
	/// the numerator.
	/// </summary>
	private IEnumerator MyAnimation ()
	{
		if (m_squareList.Count != m_numerNum [m_currentTest]) {
			// On a wrong answer the ladder's sorting order is raised to 5 before the squares move.
			m_ladder.GetComponent<SpriteRenderer> ().sortingOrder = 5;
		}
		for(int i = 0; i < m_squareList.Count; i++) {
			// Slot i starts at Point0 plus i piece widths, pulled back by (i+1)*0.01 so neighbours
			// overlap slightly; waits of 0.85 s give each 0.8 s tween time to finish.
			iTween.MoveTo (m_squareList[i], iTween.Hash ("x", m_line.transform.Find ("Point" + 0).position.x + i * m_squareList [0].GetComponent<Renderer> ().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList [0].GetComponent<Renderer> ().bounds.size.y * 0.5f, "time", 0.8f,"EaseType", "linear"));
			yield return new WaitForSeconds (0.85f);
		}
		if (m_squareList.Count == m_numerNum [m_currentTest]) {
			m_ladder.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 1);
			p_playerAnimator.SetInteger("walkstatus",1);
			float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
			iTween.MoveBy(p_player, iTween.Hash("x", m_distance,"speed", 3.5f,"EaseType", "linear"));
			// Speed is in units per second, so a 7-unit walk waits 7/3.5 = 2 s.
			yield return new WaitForSeconds(m_distance / 3.5f);
			p_playerAnimator.SetInteger ("walkstatus",3);
			// Climb distance runs from a quarter of the player's height above its centre down to
			// the ladder's bottom edge.
			m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);		
			iTween.MoveBy(p_player, iTween.Hash("y", -m_distance, "speed", 3.5f,"EaseType", "linear"));
			yield return new WaitForSeconds(m_distance / 3.5f + 0.08f);
			p_playerAnimator.SetInteger ("walkstatus",4);
			yield return new WaitForSeconds (0.15f);
			m_currentTestIsCorrect = true;
			Finish ();
		} else { // quit game if user chiose failed answer
			m_currentTestIsCorrect = false;
			// The failure marker goes 0.5 beyond the end of the placed pieces.
			p_beaconMiddle.transform.position = new Vector3 (m_line.transform.Find ("Point" + 0).position.x + m_squareList.Count * m_squareList [0].GetComponent<Renderer> ().bounds.size.x + 0.5f, 0, 0);
			Finish ();
		}
	}

	/// <summary>
	/// Runs the committed-choice animation in timed phases, relying on the trimmed
	/// m_choiceborderList holding only borders 0..N-1 so its indices line up with the first N*deno
	/// squares.
	/// </summary>
	private IEnumerator MoveNumCreateSquare ()
	{
		// Phase one slides each kept fraction down one unit.
		for (int i = 0; i < m_choiceborderList.Count; i++) {
			iTween.MoveTo (m_choiceborderList [i].transform.Find ("Fraction").gameObject, iTween.Hash ("y", m_choiceborderList [i].transform.Find ("Fraction").position.y - 1, "time", 0.8f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds (0.85f);
		for (int i = 0; i < m_choiceborderList.Count; i++) {
			for (int j = 0; j < m_denoNum [m_currentTest]; j++) {
				// One temporary start object per square is placed on the fraction's separator, and
				// the separator itself is the end, repeated deno times.
				GameObject temp = new GameObject (j.ToString ());
				temp.transform.position = m_choiceborderList [i].transform.Find ("Fraction").Find ("Sep").position;
				m_lineStartPos.Add (temp);
			}
		}
		for (int i = 0; i < m_choiceborderList.Count; i++) {
			for (int j = 0; j < m_denoNum[m_currentTest]; j++) {
				m_lineEndPos.Add (m_choiceborderList [i].transform.Find ("Fraction").Find ("Sep").gameObject);
			}
		}
		// With m_yPos 0, each connector ends exactly on the separator.
		m_yPos = 0;
		m_isDrawLine = true;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			// Each start point moves to the centre-top of its matching square, stretching a
			// connector from the fraction to that square.
			iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_squareList [i].transform.position.x + m_squareList [i].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_squareList [i].transform.position.y, "time", 0.8f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds (0.8f);
		for (int i = 0; i < m_choiceborderList.Count; i++) {
			m_choiceborderList [i].GetComponent<SpriteRenderer> ().enabled = false;
			m_choiceborderList [i].transform.Find ("Fraction").Find ("Deno").GetComponent<TextMesh> ().color = Color.grey;
		}
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			m_squareList [i].SetActive (true);
			// The Line child is shown on each square except the first of its group, which marks
			// the divisions inside one border.
			if (i % m_denoNum [m_currentTest] != 0) {
				m_squareList [i].transform.Find ("Line").gameObject.SetActive (true);
			}
		}
		yield return new WaitForSeconds (0.3f);
		// Clearing the flag lets Update destroy the VectorCanvas, removing the connectors, before
		// the temporary start points are destroyed.
		m_isDrawLine = false;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		for (int i = 0; i < m_choiceborderList.Count; i++) {
			GameObject temp = new GameObject (i.ToString ());
			// Phase two needs one connector per kept border, from 0.18 above its numerator; m_yPos
			// 0.18 lifts the end point by the same amount.
			temp.transform.position = m_choiceborderList [i].transform.Find ("Fraction").Find ("Numer").position + new Vector3 (0, 0.18f, 0);
			m_lineStartPos.Add (temp);
		}
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			m_choiceborderList [i].transform.Find ("Bg").gameObject.SetActive (false);
			m_lineEndPos.Add (m_choiceborderList [i].transform.Find ("Fraction").Find ("Numer").gameObject);
		}
		m_yPos = 0.18f;
		m_isDrawLine = true;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			// Targets the first square of border i's group at index i*deno, which shares its width
			// with every other square.
			iTween.MoveTo (m_lineStartPos [i], iTween.Hash ("x", m_squareList [i * m_denoNum [m_currentTest]].transform.position.x + m_squareList [i].GetComponent<Renderer> ().bounds.size.x * 0.5f, "y", m_squareList [i * m_denoNum [m_currentTest]].transform.position.y, "time", 0.5f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds (0.5f);
		// Merges each group to its first square: the rest are hidden, and the first shows its Bg
		// child in place of its own sprite.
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
		yield return new WaitForSeconds (0.3f);
		m_isDrawLine = false;
		for (int i = 0; i < m_lineStartPos.Count; i++) {
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		for(int i = 0; i < m_choiceborderList.Count; i++) {
			m_choiceborderList [i].SetActive (false);
		}
		yield return new WaitForSeconds (0.5f);
		if (m_choiceborderList.Count != m_numerNum [m_currentTest]) {
			m_ladder.GetComponent<SpriteRenderer> ().sortingOrder = 5;
		}
		// Only first squares of kept groups are still active; with deno 2 and three kept borders,
		// indices 0, 2 and 4 move to slots k = 0, 1 and 2.
		for (int i = 0, k = 0; i < m_squareList.Count; i++) {
			if (i % m_denoNum [m_currentTest] == 0 && m_squareList [i].activeSelf) {
				iTween.MoveTo (m_squareList [i], iTween.Hash ("x", m_line.transform.Find ("Point" + 0).position.x + k * m_squareList [0].GetComponent<Renderer> ().bounds.size.x - (k + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList [0].GetComponent<Renderer> ().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.85f);
				k++;
			}
		}
		// Correct when the number of chosen 1/deno pieces equals the numerator, which is also
		// where the ladder was placed.
		if (m_choiceborderList.Count == m_numerNum [m_currentTest]) {
			m_ladder.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 1);
			p_playerAnimator.SetInteger("walkstatus", 1);
			float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
			iTween.MoveBy(p_player, iTween.Hash("x", m_distance, "speed", 3.5f, "EaseType", "linear"));
			yield return new WaitForSeconds(m_distance / 3.5f);
			p_playerAnimator.SetInteger ("walkstatus",3);
			m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);		
			iTween.MoveBy(p_player, iTween.Hash("y", -m_distance, "speed", 3.5f, "EaseType", "linear"));
			yield return new WaitForSeconds(m_distance / 3.5f + 0.08f);
			p_playerAnimator.SetInteger ("walkstatus",4);
			yield return new WaitForSeconds (0.15f);
			m_currentTestIsCorrect = true;
			Finish ();
		} else { // quit game if user chiose failed answer
			m_currentTestIsCorrect = false;
			// Failure: the marker is placed 0.5 past the last placed piece; on level 1 with two
			// pieces about 1.6 wide, x is about -4.8 + 3.2 + 0.5 = -1.1.
			p_beaconMiddle.transform.position = new Vector3 (m_line.transform.Find ("Point" + 0).position.x + m_choiceborderList.Count * m_squareList [0].GetComponent<Renderer> ().bounds.size.x + 0.5f, 0, 0);
			Finish ();
		}

	}

	private void drawBundleLines (List<GameObject> tempStart, List<GameObject> tempEnd)
    {
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		for (int i = 0; i < tempStart.Count; i++)
        {
			linePoints [0] = new Vector2 (tempStart [i].transform.position.x, tempStart [i].transform.position.y);
			linePoints [1] = new Vector2 (tempEnd [i].transform.position.x, tempEnd [i].transform.position.y + m_yPos);
			line = new VectorLine ("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor (Color.blue);
			line.Draw();
			ListLines.Add (line);
		}
		//set the canvas of the lineRenderer
		if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15) { 
			GameObject VectorCanvas = GameObject.Find ("VectorCanvas");
			VectorCanvas.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent<Canvas> ().sortingOrder = 15;
		}
    }
}
