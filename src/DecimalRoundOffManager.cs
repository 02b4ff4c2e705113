/*
 * Runs a rounding exercise: it makes m_maxTest random decimals for the current level, shows one at
 * a time above a number line, and has the player pick the whole number it rounds to. A pick goes
 * through MouseActions, either directly on desktop or through a highlight-then-confirm step on
 * tablets, and ends in MouseDown, which scores it and starts a chain of iTween animations. Each
 * tween's "oncomplete" calls the next step by method name on this gameObject: ShowIndex, then
 * MoveCar or MoveErrorIndex → ToFinish → MoveCar, and finally Finish. m_duringAnimation blocks
 * input from the pick until NewTest rebuilds the per-test objects, and m_currentTest only advances
 * on a correct answer.
 */
using UnityEngine;

public class DecimalRoundOffManager: SectionManager {

	GameObject				m_walkingPath;
	GameObject				m_roundOffLine;
	GameObject				m_roundOffRect;
	GameObject				m_roundOffIndex;
	GameObject				m_labelNum;
	/// <summary>
	/// Index into m_Num of the number being asked; Finish raises it only after a correct answer.
	/// </summary>
	int						m_currentTest;
	bool         			m_currentTestIsCorrect;
	/// <summary>
	/// True from a pick until NewTest; MouseActions ignores every event while it is set.
	/// </summary>
	bool					m_duringAnimation;
	int						m_currentLevel;
	/// <summary>
	/// The m_maxTest numbers for this session, all generated once in InitGameVariables, so a redo
	/// shows the same number again.
	/// </summary>
	float[]					m_Num;
	int[]					m_Nums;
	/// <summary>
	/// Count of numbers per session and the denominator of the progress fraction in Finish.
	/// </summary>
	int						m_maxTest = 7;
	/// <summary>
	/// Span of the number line as text, "10" or "20"; it is parsed as the divisor when a number is
	/// mapped to an x position.
	/// </summary>
	string					m_state;

	GameObject				m_walkingPathPrefab;
	GameObject				m_roundOffLinePrefab;
	GameObject				m_roundOffRectPrefab;
	GameObject				m_roundOffIndexPrefab;
	GameObject				m_labelPrefab;
	GameObject 				m_iOSConfirmButton;
	/// <summary>
	/// Tick that was last highlighted on a tablet; the confirm button submits this one.
	/// </summary>
	GameObject 				m_confirmedResult;

	// Use this for initialization
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();		
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	protected override void LoadAssetBundle () {
		Font customFont = ResourceManager.Instance.defaultChineseFont;
		// The fonts below are set on the loaded prefab assets themselves, so every later
		// Instantiate of the line and the label gets the custom font.
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("section2_WalkingPath");
		m_roundOffIndexPrefab = p_assetBundle.LoadAsset<GameObject>("section2_RoundOffIndex");
		m_roundOffLinePrefab = p_assetBundle.LoadAsset<GameObject>("section2_RoundOffLine");
		// The line prefab has children named "0" to "10", each with a "text" child; their
		// colliders are shifted down 1.3 units.
		for (int i = 0; i <= 10; i++ ) {
			m_roundOffLinePrefab.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().font = customFont;
			m_roundOffLinePrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = customFont.material;
			m_roundOffLinePrefab.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().offset = new Vector2(0f, -1.3f);
		}
        m_roundOffRectPrefab = p_assetBundle.LoadAsset<GameObject>("section2_RoundOffRect");
        m_labelPrefab = p_assetBundle.LoadAsset<GameObject> ("section2_label");

		m_labelPrefab.GetComponent<TextMesh> ().font = customFont;
		m_labelPrefab.GetComponent<MeshRenderer> ().material = customFont.material;
		m_labelPrefab.transform.Find (("one")).GetComponent<TextMesh> ().font = customFont;
		m_labelPrefab.transform.Find (("one")).GetComponent <MeshRenderer> ().material = customFont.material;
		m_labelPrefab.transform.Find (("ten")).GetComponent<TextMesh> ().font = customFont;
		m_labelPrefab.transform.Find (("ten")).GetComponent<MeshRenderer> ().material = customFont.material;
		m_labelPrefab.transform.Find (("ten")).Find("one").GetComponent<TextMesh> ().font = customFont;
		m_labelPrefab.transform.Find (("ten")).Find("one").GetComponent <MeshRenderer> ().material = customFont.material;
		m_labelPrefab.transform.Find (("hundred")).GetComponent<TextMesh> ().font = customFont;
		m_labelPrefab.transform.Find (("hundred")).GetComponent<MeshRenderer> ().material = customFont.material;
		m_labelPrefab.transform.Find (("hundred")).Find ("ten").GetComponent<TextMesh> ().font = customFont;
		m_labelPrefab.transform.Find (("hundred")).Find ("ten").GetComponent <MeshRenderer> ().material = customFont.material;
		m_labelPrefab.transform.Find (("hundred")).Find ("one").GetComponent<TextMesh> ().font = customFont;
		m_labelPrefab.transform.Find (("hundred")).Find ("one").GetComponent <MeshRenderer> ().material = customFont.material;
		m_labelPrefab.transform.Find (("thousand")).GetComponent<TextMesh> ().font = customFont;
		m_labelPrefab.transform.Find (("thousand")).GetComponent<MeshRenderer> ().material = customFont.material;
		m_labelPrefab.transform.Find (("thousand")).Find ("hundred").GetComponent<TextMesh> ().font = customFont;
		m_labelPrefab.transform.Find (("thousand")).Find ("hundred").GetComponent<MeshRenderer> ().material = customFont.material;
		m_labelPrefab.transform.Find (("thousand")).Find ("ten").GetComponent<TextMesh> ().font = customFont;
		m_labelPrefab.transform.Find (("thousand")).Find ("ten").GetComponent<MeshRenderer> ().material = customFont.material;
		m_labelPrefab.transform.Find (("thousand")).Find ("one").GetComponent<TextMesh> ().font = customFont;
		m_labelPrefab.transform.Find (("thousand")).Find ("one").GetComponent <MeshRenderer> ().material = customFont.material;

	}

	protected override void InitGameVariables () {
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new float[m_maxTest];
		for (int i = 0; i < m_maxTest; i ++) {
			if (m_currentLevel == 0) {
				// Random.Range with ints excludes the maximum, so this gives 0–9 plus 0.1–0.9, for
				// example 6 + 4/10 = 6.4; the fraction is never zero, so no number is already
				// whole.
				m_Num[i] = UnityEngine.Random.Range (0, 10) + UnityEngine.Random.Range (1, 10) / 10f;
			}
			else if (m_currentLevel == 1) {
				m_Num[i] = UnityEngine.Random.Range (0, 20) + UnityEngine.Random.Range (1, 10) / 10f;
			}
			else if (m_currentLevel == 2) {
				// A 0 or 1 coin flip: either three decimals (101–999 thousandths, such as 0.347)
				// or two decimals (11–99 hundredths).
				int decimals = UnityEngine.Random.Range (0,2);
				if (decimals == 1)
					m_Num[i] = UnityEngine.Random.Range (0, 10) + UnityEngine.Random.Range (101, 1000) / 1000f;
				else
					m_Num[i] = UnityEngine.Random.Range (0, 10) + (UnityEngine.Random.Range (11, 100)) / 100f;
			}
			else {
				int decimals = UnityEngine.Random.Range (0,2);
				if (decimals == 1)
					m_Num[i] = UnityEngine.Random.Range (0, 20) + UnityEngine.Random.Range (101, 1000) / 1000f;
				else
					m_Num[i] = UnityEngine.Random.Range (0, 20) + (UnityEngine.Random.Range (11, 100)) / 100f;
			}
		}
		// Resets the result flag.
		m_currentTestIsCorrect = true;
	}

	protected override void BuildSectionUI () {
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("BG_section2");
		ChangeiOSConfirmButton (false);

		// The walking path is built only on the first call; NewTest does not destroy it, so later
		// tests reuse it.
		if (!m_walkingPath) {
			m_walkingPath = Instantiate (m_walkingPathPrefab);
			m_walkingPath.transform.Find ("walking").gameObject.SetActive(false);
			m_walkingPath.transform.localScale = new Vector3( 1f, 1f, 1f);
			m_walkingPath.transform.position = new Vector3( 0f, -5.4f, 0f);
		}
		// Stands the player at the left with its feet on the path: path y plus half the player's
		// height. The player stays hidden until Finish.
		p_player.transform.position = new Vector3 (-9f, m_walkingPath.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y / 2, 0f);
		p_player.SetActive (false);
	
		m_labelNum = Instantiate (m_labelPrefab);
		m_labelNum.transform.localPosition = new Vector3 (0f, 4f, 0f);
		m_labelNum.transform.GetComponent<TextMesh> ().text = m_Num [m_currentTest].ToString ();
		m_labelNum.GetComponent<TextMesh> ().color = Color.black;

		m_roundOffLine = Instantiate (m_roundOffLinePrefab);
		m_roundOffLine.transform.position = new Vector3 (0f, -1f, 0f);
        // Levels 0 and 2 use the eleven ticks as 0 to 10.
        if (m_currentLevel == 0 || m_currentLevel == 2) // 0~10
        {
            for (int i = 0; i < 11; i++)
            {
                m_roundOffLine.transform.Find(i.ToString() + "/text").GetComponent<TextMesh>().text = i.ToString();
            }
        }
        else  // 0~20
        {
            // For 0–20, each tick i is relabelled 2i and a copy named 2i−1 is placed between it
            // and tick i−1. The loop runs downward because at step i the names already given (2i+1
            // and up) are all larger than i and i−1. An upward loop would rename tick 1 to "2",
            // and the next Find("2") would return it.
            for (int i = 10; i >= 0; i--)
            {
                m_roundOffLine.transform.Find(i.ToString() + "/text").GetComponent<TextMesh>().text = (i*2).ToString();
                m_roundOffLine.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().size = new Vector2(0.65f, 6f);

                // Tick 0 has no left neighbour, so no odd tick is made for it.
                if (i != 0)
                {
                    // The clone keeps the tick's "text" child and collider; its name is the value
                    // MouseDown parses.
                    GameObject insertCell = Instantiate(m_roundOffLine.transform.Find(i.ToString()).gameObject);
                    insertCell.name = (i * 2 - 1).ToString();
                    insertCell.transform.Find("text").GetComponent<TextMesh>().text = insertCell.name;
                    insertCell.transform.parent = m_roundOffLine.transform.Find(i.ToString()).parent;                    
                    insertCell.transform.localScale = m_roundOffLine.transform.Find(i.ToString()).localScale;
                    // The x is the midpoint of ticks i and i−1; the y is the tick's own y.
                    insertCell.transform.position = new Vector3((m_roundOffLine.transform.Find(i.ToString()).position.x
                        + m_roundOffLine.transform.Find((i - 1).ToString()).position.x) / 2, m_roundOffLine.transform.Find(i.ToString()).position.y, 0f);
                    insertCell.transform.GetComponent<BoxCollider2D>().size = new Vector2(0.65f, 6f);
                }
                // Renamed only after cloning, since the Find calls above still need the old name.
                m_roundOffLine.transform.Find(i.ToString()).name = (i*2).ToString();
            }
        }
       

        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            m_state = "10";
        }
        else
        {
            m_state = "20";
        }

        m_roundOffRect = Instantiate(m_roundOffRectPrefab);
        m_roundOffRect.transform.position = new Vector3(0f, -5.07f, 0f);

        float locationX = 0f;
        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            // Maps the number linearly along the line. For example, with "0" at x = −8 and "10" at
            // x = 8, 3.7 gives −8 + 16/10 × 3.7 = −2.08.
            locationX = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / float.Parse(m_state) * m_Num[m_currentTest];
        }
        else
        {
            locationX = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("20").position.x - m_roundOffLine.transform.Find("0").position.x) / float.Parse(m_state) * m_Num[m_currentTest];
        }
		

		m_roundOffIndex = Instantiate (m_roundOffIndexPrefab);
		// The pointer is offset by half its width minus 0.045 and set on the line's y. It stays
		// hidden until ShowIndex.
		m_roundOffIndex.transform.position = new Vector3 (locationX + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f, 
            m_roundOffLine.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, 0f);
		m_roundOffIndex.SetActive (false);
	}

	protected override void MouseActions(GameObject sender, string eventString) {
        // Checked before the base handler, so nothing, not even redo, responds during the
        // animation.
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked) {
			return; 
		}

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
        // Status-bar buttons are handled above and must not be treated as ticks.
        if (sender.transform.parent == p_statusBar.transform)
            return;

        if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else {
			if (eventString == "enter")	{
				MouseEnter(sender);
			}
			if (eventString == "exit") {
				MouseExit(sender);
			}
			if (eventString == "down") {
				MouseDown(sender);
			}
		}
	}

	void iOSMouseActions(GameObject sender, string eventString) {
		// On tablets, "enter" only highlights a tick, remembers it and shows the confirm button;
		// any earlier highlight is cleared first.
		if (sender != p_iOSConfirmButton) {
			if (eventString == "enter") {
				if (m_confirmedResult) {
					MouseExit(m_confirmedResult);
				}
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			
			// A "down" on a tick changes the remembered choice without submitting it.
			if (eventString == "down"){
				if (m_confirmedResult) {
					MouseExit(m_confirmedResult);
				}
				m_confirmedResult = sender;
			}
		}

		// Submits the remembered tick, locks input and hides the button again.
		if (sender == p_iOSConfirmButton && eventString == "down") {
			m_duringAnimation = true;
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false);
		}
	}

	void MouseDown (GameObject sender) {
		// Moves the car under the chosen tick.
		m_roundOffRect.transform.position = new Vector3(sender.transform.position.x, m_roundOffRect.transform.position.y, 0f);     //picked item place
        sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
        m_duringAnimation = true;
		// Turns off every tick's collider, inserted odd ticks included, so no second pick can
		// happen; the rebuilt line in NewTest has fresh colliders.
		foreach (Transform item in m_roundOffLine.transform) {
			item.transform.GetComponent<BoxCollider2D>().enabled = false;
		}

		float locationX = 0f;

		// The tick name is its value. A pick is right if it is one above the integer part and the
		// fraction is ≥ 0.5, or equal to the integer part and the fraction is < 0.5. So 3.7 is
		// right only on "4" (3 == 4−1, 0.7 ≥ 0.5), and 3.2 only on "3".
		if ((int)m_Num[m_currentTest] == int.Parse(sender.name) - 1
            && m_Num[m_currentTest] - (int)m_Num[m_currentTest] >= 0.5f)
        {
			m_currentTestIsCorrect = true;
        }
        else if ((int)m_Num[m_currentTest] == int.Parse(sender.name) && m_Num[m_currentTest] - (int)m_Num[m_currentTest] < 0.5f)
        {
            m_currentTestIsCorrect = true;
        }
        else
        {
            m_currentTestIsCorrect = false;
        }

        if (m_currentLevel == 0 || m_currentLevel == 2)
        {
            locationX = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / float.Parse(m_state) * m_Num[m_currentTest];
        }
        else
        {
            locationX = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("20").position.x - m_roundOffLine.transform.Find("0").position.x) / float.Parse(m_state) * m_Num[m_currentTest];
        }
        // Realigns the pointer's x with the number's position and keeps its y.
        m_roundOffIndex.transform.position = new Vector3(locationX + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f, m_roundOffIndex.transform.position.y, 0f);
        
        // Shrinks the label to 0.6 and moves it above the pointer in 0.5 s; when the move ends,
        // ShowIndex is called by name.
        iTween.ScaleTo (m_labelNum, iTween.Hash ("x", 0.6f, "y", 0.6f, "easeType", "linear", "time", 0.5));
		iTween.MoveTo (m_labelNum, iTween.Hash ("x", locationX + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f, 
			"y", m_roundOffIndex.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 + 0.3f, "easeType", "linear", "time", 0.5, "oncomplete", "ShowIndex", "onCompleteTarget", gameObject));
	}

	void MouseEnter (GameObject sender) {
		m_roundOffRect.transform.position = new Vector3(sender.transform.position.x, m_roundOffRect.transform.position.y, 0f);     //picked item place
		sender.transform.Find ("text").GetComponent<TextMesh> ().fontStyle = FontStyle.Bold;
	}
	
	void MouseExit (GameObject sender) {
        sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Normal;
	}

	protected override void NewTest () {
		// Destroys the per-test objects, including their children (the label ends up under the
		// pointer), but keeps the walking path. BuildSectionUI then rebuilds them for
		// m_Num[m_currentTest].
		Destroy (m_roundOffIndex);
		Destroy (m_roundOffLine);
        Destroy(m_roundOffRect);

		if(m_labelNum)
			Destroy (m_labelNum);

		BuildSectionUI();
		// Input opens again only after the new line exists.
		m_duringAnimation = false;
	}

	void InitiOSConfirmButton (Vector3 pos, Vector3 scale) {
	}

	void RedoCurrentTest () {
		// Counts as a miss and rebuilds the same number, because m_currentTest is not changed.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	void UpdatePlayerOnFailure () {
        // Moves the beacon to the pointer's x before the base failure handling.
        p_beaconMiddle.transform.position = new Vector3(m_roundOffIndex.transform.position.x, 0f, 0f);
        base.UpdatePlayerOnFailure();
	}

	void Finish () {
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// For example, after the third correct answer the progress is 3/7 ≈ 0.43.
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	void ShowIndex () {
		m_roundOffIndex.SetActive (true);
		// The label is parented to the pointer so that both move together from now on.
		m_labelNum.transform.SetParent (m_roundOffIndex.transform);
		if (m_currentTestIsCorrect) {
			// On a correct pick the pointer becomes a child of the car and drops onto its top, so
			// MoveCar carries it away.
			m_roundOffIndex.transform.parent = m_roundOffRect.transform;
            // 移动指针
            iTween.MoveTo (m_roundOffIndex, iTween.Hash("y", m_roundOffRect.transform.position.y + m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2
                + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));
		}
		else {
			// On a wrong pick the pointer is checked against the car. If it is right of the car's
			// centre and its left edge is inside the car's right edge, it would land on the car,
			// so it drops there and is then pushed off by MoveErrorIndex.
			if (m_roundOffIndex.transform.position.x > m_roundOffRect.transform.position.x) {
				if (m_roundOffRect.transform.position.x + m_roundOffRect.GetComponent<Renderer>().bounds.size.x / 2 > m_roundOffIndex.transform.position.x - m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2) {
					iTween.MoveTo (m_roundOffIndex, iTween.Hash("y", m_roundOffRect.transform.position.y + m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2
						+ m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveErrorIndex", "onCompleteTarget", gameObject));
				}
				else {
					// Otherwise it falls straight to the path height and the car leaves without
					// it.
					iTween.MoveTo (m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + (m_roundOffIndex.GetComponent<Renderer>().bounds.size.y) / 2, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));
				}
			}
			else {
				iTween.MoveTo (m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + (m_roundOffIndex.GetComponent<Renderer>().bounds.size.y) / 2, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));
			}
		}
	}

	void MoveErrorIndex () {
        // Puts the pointer just past the car's right edge, down at the car's bottom, then ToFinish
        // continues.
        iTween.MoveTo (m_roundOffIndex, iTween.Hash("x", m_roundOffRect.transform.position.x + m_roundOffRect.GetComponent<Renderer>().bounds.size.x / 2
			+ m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2, "y", m_roundOffRect.transform.position.y - m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2
			+ m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2, "easeType", "linear", "time", 0.5, "oncomplete", "ToFinish", "onCompleteTarget", gameObject));
	}

	void MoveCar () {
        // Drives the car off to the right, to x = 8 plus its width, over 1 s, then calls Finish.
        iTween.MoveTo (m_roundOffRect, iTween.Hash("x", (8f + m_roundOffRect.transform.GetComponent<Renderer>().bounds.size.x), "easeType", "linear", "time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}

	void ToFinish () {
		// Lowers the pointer to stand on the path over 1 s, then sends the car away.
		iTween.MoveTo (m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2
			, "easeType", "linear", "time", 1, "oncomplete", "MoveCar", "onCompleteTarget", gameObject));
	}
}
