/*
 * Runs one section of a counting puzzle built from sprites and iTween animations. Each test shows
 * ten numbered buttons, a line of identical stacks of rects, and a box with faded slots sized from
 * the randomly generated test data in m_Num and m_hAv. Picking button n keeps the first n buttons
 * as carriers. Each carrier in turn carries the front stack into the next slot, and m_loop counts
 * these deliveries. When the carriers run out or an overflow occurs, the outcome is judged, any
 * wrong pieces flash red, and Finish is called. The animation steps chain through iTween
 * "oncomplete" callbacks that name methods by string, so renaming any of those methods breaks the
 * chain.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class HelicopterManager : SectionManager
{
    /// <summary>
    /// Root object for everything built for one test. NewTest destroys it to clear the whole test
    /// in one call.
    /// </summary>
    private GameObject m_parent;
    /// <summary>
    /// On tablets, holds the button that is highlighted and waiting for the confirm button.
    /// </summary>
    private GameObject m_clickObj;

    private GameObject m_hezi;

	/// <summary>
	/// Index into m_Num and m_hAv, which also counts the tests passed so far. It only advances on
	/// success.
	/// </summary>
	private int m_currentTest;
    /// <summary>
    /// Set to true by each build. A redo, an overflowing delivery or too few deliveries set it to
    /// false, and from then on MoveButtonToRectX stops delivering and reports failure.
    /// </summary>
    private bool m_currentTestIsCorrect;

    /// <summary>
    /// While true, MouseActions ignores all input, covering the slide-in and the whole delivery
    /// chain.
    /// </summary>
    private bool m_duringAnimation;
	
	private int m_currentLevel;

    /// <summary>
    /// One pair per test: [0] is the number of slots in the box and [1] is the number of pieces in
    /// each stack.
    /// </summary>
    private int[][] m_Num;
    private float m_rectSizeX, m_rectSizeY;
    /// <summary>
    /// Number of stacks delivered so far, which is also the index of the next slot in m_rectD.
    /// </summary>
    private int m_loop;

    /// <summary>
    /// "H" stacks a test's pieces vertically; "V" lays them side by side, so the box becomes one
    /// row that is [0]*[1] pieces long.
    /// </summary>
    private string[] m_hAv;

    /// <summary>
    /// After a pick, this holds only the carriers, and the last entry is the one currently moving.
    /// </summary>
    private List<GameObject> m_button = new List<GameObject>();
    /// <summary>
    /// The waiting stacks, with the front one at index 0. Each entry is a stack's root piece, and
    /// the other pieces are parented to it.
    /// </summary>
    private List<GameObject> m_rectR = new List<GameObject>();
    /// <summary>
    /// Root pieces of the faded slots inside the box, one per slot, in left-to-right order.
    /// </summary>
    private List<GameObject> m_rectD = new List<GameObject>();

    /// <summary>
    /// Pieces to flash red in Error(). A non-empty list also sends the end of the test through the
    /// flashing instead of the plain delay.
    /// </summary>
    private List<GameObject> m_error = new List<GameObject>();
    private List<GameObject> m_moveRect = new List<GameObject>();

    private GameObject m_BKPrefab;
    private GameObject m_BK1Prefab;
    private GameObject m_rectPrefab;
    private GameObject m_buttonPrefab;
    private GameObject m_heziPrefab;

    /// <summary>
    /// Number of tests per run, which also sizes m_hAv and m_Num.
    /// </summary>
    private int m_maxTest = 7;

	private void Start ()
	{
		BuildCommonUI ();
		// Must run before InitGameVariables, which reads m_rectPrefab and m_BKPrefab.
		LoadAssetBundle ();
		InitGameVariables ();

        // Reset before BuildSectionUI, which indexes m_Num with it.
        m_currentTest = 0;
        BuildSectionUI ();
	}

	private void Update ()
	{
	}

    protected override void LoadAssetBundle()
	{
        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_BG");
        m_BK1Prefab = p_assetBundle.LoadAsset<GameObject>("Section5_BG_1");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_rect");
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_button");
        m_heziPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_hezi");
	}

	protected override void InitGameVariables()
	{
        // The level chooses the ranges used below. Random.Range with ints excludes its maximum.
        m_currentLevel = GameController.Instance.currentLevel;

        m_duringAnimation = false;

        m_hAv = new string[m_maxTest];

        m_Num = new int[m_maxTest][];
        for (int i = 0; i < m_maxTest; i++ )
        {
            m_hAv[i] = "H";

            m_Num[i] = new int[2];
            // Level 0 uses 1 to 10 slots of single pieces. Level 1 uses 1 to 10 slots with 2 to 4
            // pieces each.
            m_Num[i][0] = UnityEngine.Random.Range(1, 11);
            if (m_currentLevel == 0)
            {
                m_Num[i][0] = UnityEngine.Random.Range(1, 11);
                m_Num[i][1] = 1;
            }
            else
            {
                if (m_currentLevel == 1)
                {
                    m_Num[i][0] = UnityEngine.Random.Range(1, 11);
                    m_Num[i][1] = UnityEngine.Random.Range(2, 5);
                }
                else
                {
                    // From level 2 on, only the first three tests can be "H" (a 50% chance each,
                    // keeping the 1 to 10 slot count from above). All other tests are "V" with 1
                    // to 7 slots, and both kinds have 2 or 3 pieces per stack.
                    if (UnityEngine.Random.Range(0, 10) < 5 && i < 3)
                        m_Num[i][1] = UnityEngine.Random.Range(2, 4);
                    else
                    {
                        m_hAv[i] = "V";
                        m_Num[i][0] = UnityEngine.Random.Range(1, 8);
                        m_Num[i][1] = UnityEngine.Random.Range(2, 4);
                    }
                }
            }
        }

        // Piece size is read from the prefab's renderer bounds, and all layout below is measured
        // in these units.
        m_rectSizeX = m_rectPrefab.GetComponent<Renderer>().bounds.size.x;
        m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite =
        m_BKPrefab.GetComponent<SpriteRenderer>().sprite;

        GameObject BK1 = Instantiate(m_BK1Prefab);
        BK1.transform.position = new Vector3(0f, 5.6f, 0f);
	}

    protected override void BuildSectionUI()
    {
        m_parent = new GameObject("Parent");
        m_duringAnimation = true;
        m_loop = 0;

        // Buttons are named "1" to "10" so that int.Parse of a name gives the count. They are
        // spread evenly from x = -7 to x = 7 (i = 9 gives -7 + 14).
        for (int i = 0; i < 10; i++ )
        {
            m_button.Add(Instantiate(m_buttonPrefab));
            m_button[i].name = (i + 1).ToString();
            m_button[i].transform.position = new Vector3(-7f + i * 14f / 9f, 5.05f, 0f);
            m_button[i].transform.SetParent(m_parent.transform);
            m_button[i].AddComponent<OnMouseAction>();
        }

        GameObject rect;
        // Twelve stacks are placed 3 units apart starting at x = 4. The root is the first piece
        // created (j equal to the stack size): in "H" it is the top piece, with the others below
        // it, and in "V" it is the leftmost piece, with the others to its right.
        for (int i = 0; i < 12; i++)
        {
            for (int j = m_Num[m_currentTest][1]; j > 0; j--)
            {
                rect = Instantiate(m_rectPrefab);
                if (m_hAv[m_currentTest] == "H")
                    rect.transform.position = new Vector3(4.0f + i * 3, -0.2f + (j - 1) * m_rectSizeY, 0.0f);
                else
                    rect.transform.position = new Vector3(4.0f + i * 3 + (m_Num[m_currentTest][1] - j) * m_rectSizeX, -0.2f, 0.0f);
                if (j == m_Num[m_currentTest][1])
                {
                    m_rectR.Add(rect);
                    m_rectR[i].name = i.ToString();
                    m_rectR[i].transform.SetParent(m_parent.transform);
                }
                else
                {
                    rect.transform.SetParent(m_rectR[i].transform);
                    rect.name = j.ToString();
                }
            }
        }

        m_hezi = Instantiate(m_heziPrefab);
        m_hezi.transform.SetParent(m_parent.transform);
        {
            float scaleX = 1;
            float scaleY = 1;
            int l, h;
            // The box's inner size in pieces. Example: a "V" test with 3 slots of 2 gives l = 6
            // and h = 1.
            if (m_hAv[m_currentTest] == "H")
            {
                l = m_Num[m_currentTest][0];
                h = m_Num[m_currentTest][1];
            }
            else
            {
                l = m_Num[m_currentTest][0] * m_Num[m_currentTest][1];
                h = 1;
            }
            rect = m_hezi.transform.Find("down").gameObject;
            // Stretches the bottom bar's middle so that its left end plus its middle span l
            // pieces, then puts the right end one middle-width past the middle's position.
            scaleX = (m_rectSizeX * l - rect.transform.Find("L").GetComponent<Renderer>().bounds.size.x) / rect.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
            rect.transform.Find("M").localScale = new Vector3(scaleX, 1, 1);
            rect.transform.Find("R").position = new Vector3(rect.transform.Find("M").position.x + rect.transform.Find("M").GetComponent<Renderer>().bounds.size.x, rect.transform.Find("R").transform.position.y, 0);

            // Scales the body to l by h pieces. Example: l = 4 with a piece width of 1, against a
            // body 2 wide, gives scaleX = 2.
            scaleX = m_rectSizeX * l / m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
            scaleY = m_rectSizeY * h / m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.y;
            m_hezi.transform.Find("M").localScale = new Vector3(scaleX, scaleY, 1);

            // dx is how much the body's width differs from the prefab's, so the right wall shifts
            // by it to stay against the body's right edge.
            float dx = m_heziPrefab.transform.Find("M").GetComponent<Renderer>().bounds.size.x - m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
            m_hezi.transform.Find("R").transform.position = new Vector3(m_hezi.transform.Find("R").position.x - dx+0.034f, m_hezi.transform.Find("R").position.y, 0);

            // Sets each wall's middle height so that the middle plus its cap equals h pieces, then
            // moves each cap onto the top of its middle.
            scaleY = (m_rectSizeY * h - m_hezi.transform.Find("R").Find("U").GetComponent<Renderer>().bounds.size.y) / m_hezi.transform.Find("R").Find("M").GetComponent<Renderer>().bounds.size.y;
            m_hezi.transform.Find("L").Find("M").localScale = new Vector3(1, scaleY);
            m_hezi.transform.Find("L").Find("U").position = new Vector3(m_hezi.transform.Find("L").Find("U").position.x, m_hezi.transform.Find("L").Find("M").position.y + m_hezi.transform.Find("L").Find("M").GetComponent<Renderer>().bounds.size.y);
            
            m_hezi.transform.Find("R").Find("M").localScale = new Vector3(1, scaleY);
            m_hezi.transform.Find("R").Find("U").position = new Vector3(m_hezi.transform.Find("R").Find("U").position.x, m_hezi.transform.Find("R").Find("M").position.y + m_hezi.transform.Find("R").Find("M").GetComponent<Renderer>().bounds.size.y);

            // Builds the faded slots. Their x starts half a piece inside the left edge of the
            // bottom bar's left end. In "V", slot i, piece j sits in column i*n + n - j; for n = 2
            // and slot 1 that gives columns 2 and 3.
            for (int i = 0; i < m_Num[m_currentTest][0]; i++)
            {
                for (int j = m_Num[m_currentTest][1]; j > 0; j--)
                {
                    rect = Instantiate(m_rectPrefab);
                    rect.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    rect.transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    rect.transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
                    if (m_hAv[m_currentTest] == "H")
                        rect.transform.position = new Vector3(m_hezi.transform.Find("down").Find("L").position.x - m_hezi.transform.Find("down").Find("L").GetComponent<Renderer>().bounds.size.x + m_rectSizeX / 2 + i * m_rectSizeX, -3.97f + (j - 1) * m_rectSizeY, 0.0f);
                    else
                        rect.transform.position = new Vector3(m_hezi.transform.Find("down").Find("L").position.x - m_hezi.transform.Find("down").Find("L").GetComponent<Renderer>().bounds.size.x + m_rectSizeX / 2 + (i*m_Num[m_currentTest][1] + m_Num[m_currentTest][1]- j) * m_rectSizeX, -3.97f, 0.0f);
                    // As with the waiting stacks, the first piece of each slot is the root that
                    // the others follow.
                    if (j == m_Num[m_currentTest][1])
                    {
                        m_rectD.Add(rect);
                        m_rectD[i].transform.SetParent(m_parent.transform);
                    }
                    else
                    {
                        rect.transform.SetParent(m_rectD[i].transform);
                    }
                }
            }
        }

        m_currentTestIsCorrect = true;
        ChangeiOSConfirmButton (false);
        p_player.SetActive (false);
        // Everything starts 16 units to the right and slides in over one second. ContinueClick
        // re-enables input when the slide ends.
        m_parent.transform.position = new Vector3(16f, 0f, 0f);
        if (m_currentLevel < 3)
            p_player.transform.position = new Vector3(-7.2f, -0.4f, 0f);
        else
            p_player.transform.position = new Vector3(-8.65f, 0.5999999f, 0f);
        iTween.MoveTo(m_parent, iTween.Hash("x", 0f, "easeType", "linear", "time", 1f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));

    }

    private void ContinueClick()
    {
        m_duringAnimation = false;
    }

    protected override void MouseActions (GameObject sender, string eventString)
	{
        if (m_duringAnimation)
            return;
		
		base.MouseActions (sender, eventString);
		
		if (p_blocked)
			return;
		
		if (sender == p_redo && eventString == "down") 
		{
			RedoCurrentTest ();
		}
		
		// Status-bar objects end here, so their names never reach the int.Parse calls in the
		// button handlers.
		if (sender.transform.parent == p_statusBar.transform)
			return;
		
		if (ResourceManager.Instance.isTablet) 
		{
			// if iPad style is being used, first check if a button was clicked, then highlight it and enable "OK" button
			// then when the "OK"  button is clicked, call the corresponding functions
			
			if (sender != p_iOSConfirmButton) 
			{
				if (eventString == "enter" || eventString == "down") 
				{
					if (m_clickObj)
						MouseExit (m_clickObj);
					m_clickObj = sender;
					MouseEnetr (sender);
					ChangeiOSConfirmButton (true);
				}
			}
			
			if (sender == p_iOSConfirmButton && eventString == "down")
			{
				MouseDown (m_clickObj);
				ChangeiOSConfirmButton (false);
				m_clickObj = null;
			}
		} 
		else {
			if (eventString == "enter") 
			{
				MouseEnetr (sender);
			}
			if (eventString == "exit") 
			{
				MouseExit (sender);
			}
			if (eventString == "down") 
			{
				MouseDown (sender);
			}
		}
	}

    private void MouseDown(GameObject sender)
    {
        m_duringAnimation = true;
        // The button's name gives how many carriers to use.
        int x = int.Parse(sender.name);
        {
            GameObject g;
            // The first x buttons are swapped for their "enter" child. It is reparented to
            // m_parent before its button is destroyed, so it survives now and is removed later by
            // NewTest. The rest are destroyed and removed, and i-- compensates for the shift.
            // Example: x = 3 leaves three carriers.
            for (int i = 0; i < m_button.Count; i++ )
            {
                if (i < x)
                {
                    g = m_button[i];
                    m_button[i] = g.transform.Find("enter").gameObject;
                    m_button[i].transform.SetParent(m_parent.transform);
                    Destroy(g);
                }
                else
                {
                    Destroy(m_button[i]);
                    m_button.Remove(m_button[i]);
                    i--;
                }
            }
        }
        MoveButtonToRectX();
    }

    private void MouseEnetr(GameObject sender)
    {
        int x = int.Parse(sender.name);
        // Highlights every button up to and including the hovered one, showing the count that
        // would be picked.
        for (int i = 0; i < x; i++ )
        {
            m_button[i].transform.Find("enter").gameObject.SetActive(true);
        }
    }

    private void MouseExit(GameObject sender)
    {
        for (int i = 0; i < m_button.Count; i++)
        {
            m_button[i].transform.Find("enter").gameObject.SetActive(false);
        }
    }

	protected override void NewTest () 
	{
		// remove all the old elements and create a new puzzle 
        Destroy(m_parent);
        m_button.Clear();
        m_rectR.Clear();
        m_rectD.Clear();
        m_error.Clear();
        m_moveRect.Clear();

        m_duringAnimation = false;

		BuildSectionUI ();
	}
	
	private void RedoCurrentTest () 
	{
        // A redo marks the test as wrong, so MoveButtonToRectX skips the deliveries and fails the
        // test. The flag is cleared after the rebuild, because BuildSectionUI sets it to true.
        NewTest();
        m_currentTestIsCorrect = false;
	}
	
	private void Finish ()
	{ 
		OnTestFinished ();
	}

    private void MoveButtonToRectX()
    {
        // Entry and re-entry point of the delivery chain. While carriers remain and nothing has
        // gone wrong, the last carrier moves above the front stack, and the chain continues
        // through MoveButtonToRectY, MoveButtonToRectDX, MoveButtonToRectDY, RemoveButton and
        // MoveButton, which calls this method again.
        if (m_button.Count > 0 && m_currentTestIsCorrect)
        {
            iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectR[0].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectY", "onCompleteTarget", gameObject));
        }
        else
        {
            if (!m_currentTestIsCorrect)
            {
                // On failure, m_rectR[0] is the stack that caused it: the one dropped past the box
                // after an overflow, or the front stack after a redo.
                m_error.Add(m_rectR[0]);
                foreach (Transform child in m_rectR[0].transform)
                {
                    // The root's own "R" and "U" children are skipped, because Error() colours
                    // each entry's "R" and "U" through that entry.
                    if (child.gameObject.name != "R" && child.gameObject.name != "U")
                    {
                        m_error.Add(child.gameObject);
                    }
                }

                UpdateStatusBarOnFailure();
            }
            else
            {
                // Carriers are used up. If fewer stacks were delivered than there are slots, every
                // slot from m_loop onward is flagged.
                if (m_loop != m_rectD.Count)
                {
                    for (int i = 0; i < m_rectD.Count; i++ )
                    {
                        if (i >= m_loop)
                        {
                            m_error.Add(m_rectD[i]);

                            foreach (Transform child in m_rectD[i].transform)
                            {
                                if (child.gameObject.name != "R" && child.gameObject.name != "U")
                                {
                                    m_error.Add(child.gameObject);
                                }
                            }
                        }
                    }

                    UpdateStatusBarOnFailure();

                    m_currentTestIsCorrect = false;
                }
                else
                {
                    // Exact fill. For example, passing the third test reports 3/7 as progress.
                    m_currentTest++;
                    float progress = (float)m_currentTest / (float)m_maxTest;

                    UpdateStatusBarOnSuccess(progress);
                }
            }

            if (m_error.Count > 0)
            {
                StartCoroutine(Error());
            }
            else
            {
                // A tween with only a time moves nothing and acts as a 1.5-second delay before
                // Finish.
                iTween.MoveTo(gameObject, iTween.Hash("time", 1.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
            }
        }
    }

    private IEnumerator Error()
    {
        // Flashes all flagged pieces white then red three times, 0.25 s per phase, leaves them
        // red, then waits 0.5 s and finishes.
        for (int i = 0; i < 3; i++ )
        {
            for (int j = 0; j < m_error.Count; j++)
            {
                m_error[j].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_error[j].transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_error[j].transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }

            yield return new WaitForSeconds(0.25f);

            for (int j = 0; j < m_error.Count; j++)
            {
                m_error[j].GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
                m_error[j].transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
                m_error[j].transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
            }

            yield return new WaitForSeconds(0.25f);
        }

        yield return new WaitForSeconds(0.5f);

        Finish();
    }

    private void MoveButtonToRectY()
    {
        // Distance from the line's position down to 1.48 above the front stack, divided by the
        // line's current height and multiplied by its current scale, gives the scale that makes
        // the line span that distance. Example: distance 3 and height 1.5 at scale 1 give scale 2.
        float scaleY = m_button[m_button.Count - 1].transform.Find("line").position.y - (m_rectR[0].transform.position.y + 1.48f);
        scaleY = scaleY /m_button[m_button.Count-1].transform.Find("line").GetComponent<Renderer>().bounds.size.y * m_button[m_button.Count - 1].transform.Find("line").localScale.y;
        iTween.ScaleTo(m_button[m_button.Count - 1].transform.Find("line").gameObject, iTween.Hash("y", scaleY, "easeType", "linear", "time", 0.5f));
        iTween.MoveTo(m_button[m_button.Count - 1].transform.Find("down").gameObject, iTween.Hash("y", m_rectR[0].transform.position.y + 1.48f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDX", "onCompleteTarget", gameObject));
    }

    private void MoveButtonToRectDX()
    {
        // Parenting the stack to the carrier makes the next horizontal move take the stack along.
        m_rectR[0].transform.SetParent(m_button[m_button.Count - 1].transform);
        // If every slot is already filled, this delivery overflows: the test is marked wrong and
        // the stack is carried two pieces past the box's right wall.
        if (m_loop < m_rectD.Count)
        {
            iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectD[m_loop].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", gameObject));
        }
        else
        {
            m_currentTestIsCorrect = false;
            iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_hezi.transform.Find("R").Find("D").position.x + m_rectSizeX * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", gameObject));
        }
    }

    private void MoveButtonToRectDY()
    {
        // Unparenting before the drop lets the stack fall alone while the carrier stays put.
        m_rectR[0].transform.SetParent(m_parent.transform);
        if (m_loop < m_rectD.Count)
        {
            iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_rectD[m_loop].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", gameObject));
        }
        else
        {
            // When the stack overflows, it drops to the height of the last slot, just outside the
            // box.
            iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_rectD[m_rectD.Count-1].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", gameObject));
        }        
    }

    private void RemoveButton()
    {
        // Only when the delivery was good is the stack dropped from the queue, and the others
        // slide left by their 3-unit spacing so that the next one sits where the front one was.
        // After an overflow the stack stays at index 0 so that MoveButtonToRectX can flag it.
        if (m_currentTestIsCorrect)
        {
            m_rectR.Remove(m_rectR[0]);
            for (int i = 0; i < m_rectR.Count; i++ )
            {
                iTween.MoveBy(m_rectR[i], iTween.Hash("x", -3f, "easeType", "linear", "time", 0.5f));
            }
        }
        iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", -10f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButton", "onCompleteTarget", gameObject));
    }

    private void MoveButton()
    {
        // Counts the delivery before the used carrier is destroyed and the next step is chosen.
        m_loop++;

        Destroy(m_button[m_button.Count - 1]);
        m_button.Remove(m_button[m_button.Count - 1]);

        MoveButtonToRectX();
    }
}
