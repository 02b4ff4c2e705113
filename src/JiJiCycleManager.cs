/*
 * Runs a fraction game on a number line: for each of seven tests the player slides a ladder along
 * the segment from Point0 to Point1 so it sits where a yellow bar of numerator/denominator of that
 * segment will end. Start loads assets, sets fonts on the prefabs, draws the fractions and then
 * builds the scene. Update moves the ladder after the pointer while m_controlMousePos is set, and
 * MouseActions commits the choice, by release over the line on desktop or through the confirm
 * button on tablets. MyAnimation then lays the bar on the line, tests whether its end falls within
 * the ladder's width and calls Finish to report the result. NewTest tears the scene down and
 * rebuilds it for m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Members prefixed p_, such as p_player, p_blocked and p_assetBundle, are inherited from
/// SectionManager.
/// </summary>
public class JiJiCycleManager : SectionManager
{
	/// <summary>
	/// m_line is the live number line whose Point0 and Point1 bound the ladder; m_yellowSquare ends
	/// up holding the last square instantiated; m_parent and m_squareParent group the choice
	/// borders and bar squares so NewTest can destroy each group with one call.
	/// </summary>
	GameObject m_line, m_yellowSquare, m_choiceBorder, m_parent, m_squareParent, m_ladder, m_clickObj;
	Sprite m_BGPrefab;
	GameObject m_linePrefab, m_yellowSquarePrefab, m_choiceBorderPrefab, m_ladderPrefab;

	/// <summary>
	/// m_choiceborderList and m_squareList are index-matched, since BuildSectionUI makes one square
	/// per border; NewTest clears both after destroying their parents.
	/// </summary>
	List<GameObject> m_choiceborderList = new List<GameObject>(), m_squareList = new List<GameObject>(), m_lineStartPos = new List<GameObject>(), m_lineEndPos = new List<GameObject>();
	/// <summary>
	/// m_maxTest sizes the fraction arrays and divides progress; m_currentTest indexes those arrays
	/// and rises only on a correct answer, so it also counts correct tests.
	/// </summary>
	int m_maxTest = 7, m_currentTest;
	/// <summary>
	/// m_duringAnimation makes MouseActions drop all input from the moment a choice is committed
	/// until NewTest rebuilds the scene.
	/// </summary>
	bool m_currentTestIsCorrect, m_duringAnimation;
	int m_currentLevel;
	/// <summary>
	/// Per-test fraction parts, filled once by InitGameVariables and read at index m_currentTest.
	/// </summary>
	int[] m_denoNum, m_numerNum;
	bool m_isDrawLine;
	float m_yPos;
	/// <summary>
	/// While true, Update drags the ladder toward the pointer; set at build time on desktop, and
	/// only between down and up on the line on tablets.
	/// </summary>
	bool m_controlMousePos;
	/// <summary>
	/// A random 0–9 per test whose parity, together with level and numerator, picks the layout
	/// branch in MyAnimation.
	/// </summary>
	int[] m_randomNum;

	/// <summary>
	/// Order matters: LoadFont edits prefabs that LoadAssetBundle just loaded, and BuildSectionUI
	/// sizes the bar from m_numerNum and m_denoNum at m_currentTest, so the fractions must exist
	/// first.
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
		if (!p_blocked && m_controlMousePos)
		{
			// The z value is the camera's distance from z = 0, so the point lies on the plane
			// where the sprites sit when the camera faces along +z.
			Vector3 m_mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
			// Only the x part of this unit vector is used, so horizontal speed falls as the
			// pointer moves further above or below the ladder; nothing moves once the pointer is
			// within 0.1 units.
			Vector3 m_vector = (m_mousePos - m_ladder.transform.position).normalized;
			if (Vector3.Distance(m_mousePos, m_ladder.transform.position) > 0.1f)
			{
				// The ladder moves only while it is between Point0 and Point1; the clamps below
				// pull any overshoot back onto the nearer end, so it never leaves that range.
				if (m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x >= 0f)
				{
					if (m_line.transform.Find("Point1").position.x - m_ladder.transform.position.x >= 0f)
					{
						// The step is 10 × fixed timestep × x direction, e.g. 10 × 0.02 × 1 = 0.2
						// units per frame at the default timestep with the pointer level with the
						// ladder.
						m_ladder.transform.Translate(new Vector3(m_vector.x * 10f * Time.fixedDeltaTime, 0f, 0f));
						if (m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x < 0f)
						{
							m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x, m_ladder.transform.position.y, 0f);
						}
						if (m_line.transform.Find("Point1").position.x - m_ladder.transform.position.x < 0f)
						{
							m_ladder.transform.position = new Vector3(m_line.transform.Find("Point1").position.x, m_ladder.transform.position.y, 0f);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The line prefab is expected to hold children Point0 to Point4, and the choice border a
	/// Fraction child with Numer, Sep and Deno.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_1");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Line");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_YellowSquare");
		m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_ChoiceBorder");
		m_ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Ladder");
	}

	/// <summary>
	/// Fonts are set on the prefabs, not on instances, so every later Instantiate inherits them;
	/// each MeshRenderer also gets the font's material so the glyph texture matches the new font.
	/// </summary>
	protected void LoadFont()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		for (int i = 0; i < 4; i++)
		{
			m_linePrefab.transform.Find("Point" + i).Find("Num").GetComponent<TextMesh>().font = font;
			m_linePrefab.transform.Find("Point" + i).Find("Num").GetComponent<MeshRenderer>().material = font.material;
		}
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<TextMesh>().font = font;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<MeshRenderer>().material = font.material;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<TextMesh>().font = font;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<MeshRenderer>().material = font.material;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().font = font;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<MeshRenderer>().material = font.material;
	}

	/// <summary>
	/// Level 0 uses quarters with numerators 1–4; level 1 picks denominators 2–5 and a numerator
	/// below the denominator, so a proper fraction. Any other level leaves numerators and
	/// denominators at zero.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		// These prefab changes carry into every square built later: its own sprite is hidden and
		// its Bg child is shown.
		m_yellowSquarePrefab.GetComponent<SpriteRenderer>().enabled = false;
		m_yellowSquarePrefab.transform.Find("Bg").gameObject.SetActive(true);
		m_denoNum = new int[m_maxTest];
		m_numerNum = new int[m_maxTest];
		m_randomNum = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++)
		{
			m_randomNum[i] = Random.Range(0, 10);
			if (m_currentLevel == 0)
			{
				m_denoNum[i] = 4;
				m_numerNum[i] = Random.Range(1, 5);
				// Decrementing i makes the loop redraw the same slot, so no two consecutive tests
				// share a numerator; e.g. if slot 2 is 3/4 and slot 3 draws 3, slot 3 is drawn
				// again, m_randomNum included.
				if (i != 0)
				{
					if (m_numerNum[i] == m_numerNum[i - 1])
					{
						i--;
					}
				}
			}
			else if (m_currentLevel == 1)
			{
				m_denoNum[i] = Random.Range(2, 6);
				m_numerNum[i] = Random.Range(1, m_denoNum[i]);
				if (i != 0)
				{
					// Only numerators are compared, so in level 1 a 1/2 followed by 1/5 is also
					// redrawn.
					if (m_numerNum[i] == m_numerNum[i - 1])
					{
						i--;
					}
				}
			}
		}
	}

	/// <summary>
	/// Called by Start and again by NewTest after the previous objects are destroyed.
	/// </summary>
	protected override void BuildSectionUI()
	{
		ChangeiOSConfirmButton(false);
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		m_line = Instantiate(m_linePrefab);
		m_line.name = "Line";
		m_line.transform.position = new Vector3(0f, -1f, 0f);
		m_line.transform.Find("Point4").gameObject.SetActive(false);
		m_line.transform.Find("Point3").gameObject.SetActive(false);
		m_line.transform.Find("Point2").gameObject.SetActive(false);
		// Point0 goes to x = -4.8 and Point1 to -4.8 + 9.6 = 4.8, making the segment 9.6 units,
		// the same width given to the choice border and to a whole bar.
		for (int i = 0; i < 2; i++)
		{
			m_line.transform.Find("Point" + i).position = new Vector3(-4.8f + i * 3.2f * 3f, m_line.transform.Find("Point" + i).position.y, 0f);
		}
		// This trigger collider, wider than the segment, is the area over which m_line receives
		// the enter, down and up events handled in MouseActions.
		m_line.GetComponent<BoxCollider2D>().size = new Vector2(16f, 3.5f);
		m_line.GetComponent<BoxCollider2D>().offset = new Vector2(0f, -1.08f);
		m_line.GetComponent<BoxCollider2D>().isTrigger = true;
		// This first square is the platform the player starts on, stretched to 3.2 units wide and
		// resting on the line's y.
		m_yellowSquare = Instantiate(m_yellowSquarePrefab);
		m_yellowSquare.name = "YellowSquare";
		m_yellowSquare.transform.position = new Vector3(-8f, m_line.transform.position.y + m_yellowSquare.GetComponent<Renderer>().bounds.size.y * 0.5f, 0f);
		m_yellowSquare.transform.localScale = new Vector3(3.2f / m_yellowSquare.GetComponent<Renderer>().bounds.size.x, 1f, 1f);
		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		// The player stands 0.3 units in from the platform's right end, its base sunk 0.05 into
		// the platform's top.
		p_player.transform.position = new Vector3(-8f + m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.3f, m_yellowSquare.transform.position.y + m_yellowSquare.GetComponent<Renderer>().bounds.size.y * 0.5f + p_player.GetComponent<Renderer>().bounds.size.y * 0.5f - 0.05f, 0f);
		m_parent = new GameObject("Parent");
		// Only one choice border is built; with i = 0 the i % 3 and i / 3 terms reduce its
		// position to (Point0.x - 0.5, 4).
		for (int i = 0; i < 1; i++)
		{
			m_choiceBorder = Instantiate(m_choiceBorderPrefab);
			m_choiceBorder.name = i.ToString();
			m_choiceBorder.transform.localScale = new Vector3(9.6f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1f, 1f);
			m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + i % 3).position.x - 0.5f + i % 3 * 0.5f, 4f - i / 3 * 1f, 0f);
			m_choiceBorder.transform.SetParent(m_parent.transform);
			m_choiceborderList.Add(m_choiceBorder);
		}
		m_squareParent = new GameObject("SquareParent");
		for (int i = 0; i < m_choiceborderList.Count; i++)
		{
			m_yellowSquare = Instantiate(m_yellowSquarePrefab);
			m_yellowSquare.name = i.ToString();
			m_yellowSquare.transform.position = m_choiceborderList[i].transform.position;
			// Bar width is 9.6 × numerator / denominator, e.g. 3/4 gives about 7.2 units; dividing
			// by the measured width less 0.01 makes it marginally longer.
			m_yellowSquare.transform.localScale = new Vector3((9.6f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f)) * m_numerNum[m_currentTest] / m_denoNum[m_currentTest], 1f, 1f);
			m_yellowSquare.transform.SetParent(m_squareParent.transform);
			m_squareList.Add(m_yellowSquare);
		}
		m_ladder = Instantiate(m_ladderPrefab);
		m_ladder.name = "Ladder";
		// The ladder starts at the segment's left end.
		m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x, -0.35f, 0f);
		// On desktop the ladder follows the pointer at once; tablets wait for a press on the line.
		if (!ResourceManager.Instance.isTablet)
		{
			m_controlMousePos = true;
		}
	}

	/// <summary>
	/// Input is dropped during the commit animation before the base class even sees it.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
		{
			return;
		}
		// The base handler runs before the blocked check, so it still receives events while
		// p_blocked is set.
		base.MouseActions(sender, eventString);
		if (p_blocked)
		{
			return;
		}
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		// On tablets, entering the line shows the confirm button and holding down on it drives the
		// ladder; on desktop, pressing dims the ladder and releasing commits its position.
		if (sender == m_line && sender != p_iOSConfirmButton)
		{
			if (eventString == "enter")
			{
				if (ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(true);
				}
			}
			if (ResourceManager.Instance.isTablet && eventString == "down")
			{
				m_controlMousePos = true;
			}
			if (ResourceManager.Instance.isTablet && eventString == "up")
			{
				m_controlMousePos = false;
			}
			if (eventString == "down" && !ResourceManager.Instance.isTablet)
			{
				m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
			}
			if (eventString == "up" && !ResourceManager.Instance.isTablet)
			{
				m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
				// m_duringAnimation is set before the coroutine starts so every later event is
				// ignored.
				m_duringAnimation = true;
				m_controlMousePos = false;
				// Removing the collider and OnMouseAction stops the line sending further events,
				// so the answer cannot change mid-animation; BuildSectionUI later makes a fresh
				// line.
				Destroy(m_line.GetComponent<BoxCollider2D>());
				Destroy(m_line.GetComponent<OnMouseAction>());
				for (int i = 0; i < m_choiceborderList.Count; i++)
				{
					m_choiceborderList[i].SetActive(false);
				}
				StartCoroutine(MyAnimation());
			}
		}
		else if (sender == p_iOSConfirmButton && eventString == "down" && ResourceManager.Instance.isTablet)
		{
			// Tablet path: pressing the confirm button dims the ladder and releasing it commits,
			// repeating the desktop commit steps and hiding the button.
			m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
		}
		else if (sender == p_iOSConfirmButton && eventString == "up" && ResourceManager.Instance.isTablet)
		{
			if (ResourceManager.Instance.isTablet)
			{
				ChangeiOSConfirmButton(false);
			}
			m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
			m_duringAnimation = true;
			m_controlMousePos = false;
			Destroy(m_line.GetComponent<BoxCollider2D>());
			Destroy(m_line.GetComponent<OnMouseAction>());
			for (int i = 0; i < m_choiceborderList.Count; i++)
			{
				m_choiceborderList[i].SetActive(false);
			}
			StartCoroutine(MyAnimation());
		}
	}

	/// <summary>
	/// Rebuilds the same test without advancing m_currentTest.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Destroy takes effect at frame end, so the old objects briefly coexist with the new ones; the
	/// lists are cleared now so they hold only new objects, and resetting m_duringAnimation last
	/// re-enables input.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_squareParent);
		Destroy(m_parent);
		Destroy(m_ladder);
		Destroy(m_line);
		m_squareList.Clear();
		m_choiceborderList.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
	}

	/// <summary>
	/// Forwards to the base behaviour; Finish calls it on a wrong answer.
	/// </summary>
	void UpdatePlayerOnFailure()
	{ 
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// On success m_currentTest advances first, so progress is tests done over 7, e.g. the third
	/// correct test reports 3/7 ≈ 0.43; a failure leaves m_currentTest alone so any rebuild shows
	/// the same fraction.
	/// </summary>
	void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			float m_percentage = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(m_percentage);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second before reporting the test finished to the base class.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		base.OnTestFinished();
	}

	/// <summary>
	/// The ladder position is captured first; the bar's end point is then compared with the
	/// ladder's horizontal extent, and lying strictly inside counts as correct.
	/// </summary>
	IEnumerator MyAnimation()
	{
		Vector3 m_mousePos = m_ladder.transform.position;
		// This branch lays out a fraction above one as whole squares plus a remainder; it is taken
		// only above level 0, when the numerator exceeds the denominator and the test's random
		// value is even.
		if (m_currentLevel != 0 && m_numerNum[m_currentTest] > m_denoNum[m_currentTest] && m_randomNum[m_currentTest] % 2 == 0)
		{
			// Target x is Point0.x + (n % d) × width of square n / d + (n / d) × width of square
			// 0, with integer division; the empty block means a hit.
			if ((m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f) || (m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f))
			{
			}
			else
			{
				// A miss draws the ladder at sorting order 5, above sprites with a lower order,
				// while the bar slides in.
				m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
			}
			// Squares move one after another, each tween 0.8 s with 0.85 s between starts; those
			// before the remainder use the width of square n / d, the rest that of square 0, and
			// each is shifted 0.01 further left so neighbours overlap.
			for (int i = 0; i < m_squareList.Count; i++)
			{
				if (i < m_numerNum[m_currentTest] % m_denoNum[m_currentTest])
				{
					iTween.MoveTo(m_squareList[i], iTween.Hash(new object[] { "x", m_line.transform.Find("Point0").position.x + i * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear" }));
				}
				else
				{
					iTween.MoveTo(m_squareList[i], iTween.Hash(new object[] { "x", m_line.transform.Find("Point0").position.x + i * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear" })); 
				}
				yield return new WaitForSeconds(0.85f);
			}
			// The same hit test is repeated after the slide and decides the outcome.
			if ((m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f) || (m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0 && m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f))
			{
				m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
                p_playerAnimator.SetInteger("walkstatus", 1);
                // Walk time is distance over iTween's speed of 3.5, e.g. 7 units takes 2 s.
                float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
				iTween.MoveBy(p_player, iTween.Hash(new object[] { "x", m_distance, "speed", 3.5f, "EaseType", "linear" }));
				yield return new WaitForSeconds(m_distance / 3.5f);
                p_playerAnimator.SetInteger("walkstatus", 3);
                // Climb distance runs from a quarter of the player's height above its centre down
                // to the ladder's bottom edge; the extra 0.08 s covers the tween's end before the
                // last animation state.
                m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
				iTween.MoveBy(p_player, iTween.Hash(new object[] { "y", -m_distance, "speed", 3.5f, "EaseType", "linear" }));
				yield return new WaitForSeconds(m_distance / 3.5f + 0.08f);
                p_playerAnimator.SetInteger("walkstatus", 4);
                yield return new WaitForSeconds(0.15f);
				m_currentTestIsCorrect = true;
				Finish();
			}
			else
			{
				m_currentTestIsCorrect = false;
				// A miss places the beacon 0.5 units past where the bar ends.
				p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0f, 0f);
				Finish();
			}
		}
		else
		{
			// With the single square built, the bar's right end is Point0.x plus its width; e.g.
			// 3/4 gives -4.8 + 7.2 = 2.4, a hit only if that lies strictly within half the
			// ladder's width either side of its centre.
			if (m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f && m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
			{
			}
			else
			{
				m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
			}
			// With one square the loop runs once: a 0.8 s slide onto the line followed by a 0.85 s
			// pause.
			for (int i = 0; i < m_squareList.Count; i++)
			{
				iTween.MoveTo(m_squareList[i], iTween.Hash(new object[] { "x", m_line.transform.Find("Point0").position.x + i * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear" }));
				yield return new WaitForSeconds(0.85f);
			}
			// Rechecks the same target as above; both bounds must hold for success.
			if (m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
			{
				if (m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
				{
					m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
                    p_playerAnimator.SetInteger("walkstatus", 1);
                    float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
					iTween.MoveBy(p_player, iTween.Hash(new object[] { "x", m_distance, "speed", 3.5f, "EaseType", "linear" }));
					yield return new WaitForSeconds(m_distance / 3.5f);
                    p_playerAnimator.SetInteger("walkstatus", 3);
                    m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
					iTween.MoveBy(p_player, iTween.Hash(new object[] { "y", -m_distance, "speed", 3.5f, "EaseType", "linear" }));
					yield return new WaitForSeconds(m_distance / 3.5f + 0.08f);
                    p_playerAnimator.SetInteger("walkstatus", 4);
                    yield return new WaitForSeconds(0.15f);
					m_currentTestIsCorrect = true;
					Finish();
					// yield break skips the failure handling below.
					yield break;
				}
			}
			m_currentTestIsCorrect = false;
			// The beacon goes 0.5 units past the bar's end at y = 0, e.g. x = 2.9 for 3/4.
			p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0f, 0f);
			Finish();
		}
	}
}
