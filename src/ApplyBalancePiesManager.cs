/*
 * Runs a seven-question balance exercise: the player moves whole, half and quarter pieces from
 * four tray columns onto the right pan until its weight equals a preset load on the left pan.
 * Start loads the prefabs, draws every question's left-pan counts for the current level, then
 * builds the first question. NewTest and redo destroy the scene objects and rebuild them from the
 * same count arrays, indexed by m_currentTest. Pointer events pass through MouseActions into
 * MouseEnter, MouseExit and MouseDown. Each piece move is tweened and ends in Jude, which weighs
 * both pans from the piece names, tilts the beam and stores whether they balance; the OK button
 * hands that stored result to Finish for grading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Uses inherited members throughout: p_assetBundle, p_player, p_beaconMiddle, p_statusBar, p_redo,
/// p_iOSConfirmButton and p_blocked, plus helpers such as BuildCommonUI and the success and failure
/// updates. This class adds the level-specific scene, its input handling and the balance check.
/// </summary>
public class ApplyBalancePiesManager : SectionManager {

    /// <summary>
    /// Number of questions per run. It sizes the three count arrays and is the denominator both for
    /// progress and for the first-half checks. Question indices 0 to 3 count as the first half,
    /// because 3 / 7 ≈ 0.43 is below 0.5 and 4 / 7 ≈ 0.57 is not.
    /// </summary>
    private int m_maxTest = 7;
	
    /************** Variables to reference in unity *************/
    GameObject m_parent;

    /// <summary>
    /// Created once and kept across questions, because NewTest never destroys it. Its y of 2.5
    /// anchors the tray buttons, and the tray pieces sit 0.58 above it.
    /// </summary>
    GameObject m_LvTiao;
    /// <summary>
    /// Beam object with children L and R. Pan pieces are parented under these so they tilt with the
    /// beam, and destroying the beam in NewTest also removes every pan piece.
    /// </summary>
    GameObject m_rotation;
    GameObject m_ok;
    /// <summary>
    /// On tablets, the object that has been pressed but not yet released. A later up event clicks
    /// it, and an exit over it cancels the press.
    /// </summary>
    GameObject m_iosClickObj;

	/************** Test Logic variables **************/
	private int m_currentTest;
	/// <summary>
	/// Whether the pans balanced after the last finished move. Jude writes it, BuildSectionUI and
	/// RedoCurrentTest clear it, and Finish reads it when OK is pressed.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by every MouseDown and cleared by Jude or NewTest. While it is set, MouseActions drops
	/// all input, even before the base class sees it, so a second move cannot start during a tween.
	/// </summary>
	private bool m_duringAnimation;
	
	/************** Game Logic Variables **************/
	private int m_currentLevel;
    /// <summary>
    /// Per-question count of the first kind of left-pan piece. These are whole pieces at levels 0,
    /// 2 and 3, and halves at level 1.
    /// </summary>
    private int[] m_Num;
    /// <summary>
    /// Per-question count of left-pan halves; only Scene3 and Scene4 read it.
    /// </summary>
    private int[] m_Num1;
    /// <summary>
    /// Per-question count of left-pan quarters; only Scene4 reads it.
    /// </summary>
    private int[] m_Num2;

    /// <summary>
    /// Tray columns sit at x 2, 3.4, 4.8 and 6.2. Index 0 of each list is the column's button, and
    /// indices 1 and up are the pieces waiting in that column. A button click always sends index 1,
    /// the oldest remaining piece, to the pan.
    /// </summary>
    List<GameObject> m_rUp1 = new List<GameObject>();
    List<GameObject> m_rUp2 = new List<GameObject>();
    List<GameObject> m_rUp3 = new List<GameObject>();
    List<GameObject> m_rUp4 = new List<GameObject>();

    /// <summary>
    /// Left-pan slots, each holding at most one preset piece. The Scene methods fill them from left
    /// to right, and MouseDown has no branch for them, so the player cannot move them.
    /// </summary>
    List<GameObject> m_lD1 = new List<GameObject>();
    List<GameObject> m_lD2 = new List<GameObject>();
    List<GameObject> m_lD3 = new List<GameObject>();
    List<GameObject> m_lD4 = new List<GameObject>();


    /// <summary>
    /// Right-pan stacks, one per tray column. A piece from m_rUpN lands in m_rDN and goes back to
    /// m_rUpN when clicked, so every piece stays within its own column's pair of lists.
    /// </summary>
    List<GameObject> m_rD1 = new List<GameObject>();
    List<GameObject> m_rD2 = new List<GameObject>();
    List<GameObject> m_rD3 = new List<GameObject>();
    List<GameObject> m_rD4 = new List<GameObject>();

	/************** Asset bundle variables *************/

    GameObject m_BK;
	GameObject m_BK_Up;
	GameObject m_LvTiaoPrefab;
    GameObject m_rotationPrefab;
    /// <summary>
    /// The three piece prefabs differ only in art here. Grading uses the weight written into each
    /// copy's name by the Scene methods, not anything stored on the prefab.
    /// </summary>
    GameObject m_quarterPrefab;
    GameObject m_halfPrefab;
    GameObject m_onePrefab;
	GameObject m_buttonPrefab;
    GameObject m_okPrefab;

	#region Unity Monobehaviour Functions
	
	/// <summary>
	/// Order matters here. The bundle must be loaded before InitGameVariables reads m_BK, and
	/// m_currentTest must be 0 before BuildSectionUI uses it to index the count arrays.
	/// </summary>
	void Start () {
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	/// <summary>
	/// No per-frame work: all changes come from input events, iTween completion callbacks and the
	/// Jude coroutine.
	/// </summary>
	void Update () {}
	
	#endregion
	
	#region Load AssetBundle and Init Game Variables
	
	/// <summary>
	/// Fetches every prefab by name from the inherited bundle. BuildSectionUI and the Scene methods
	/// instantiate these directly, so all of them must load before the first build.
	/// </summary>
	override protected void LoadAssetBundle ()
	{		
		m_BK 			= p_assetBundle.LoadAsset<GameObject>("Section5_BK_0");
		m_BK_Up 		= p_assetBundle.LoadAsset<GameObject>("Section5_BK_1");

		m_LvTiaoPrefab  = p_assetBundle.LoadAsset<GameObject>("Section5_lvtiao");
        m_rotationPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_rotation");
		m_buttonPrefab  = p_assetBundle.LoadAsset<GameObject>("Section5_button");
        m_okPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ok");
        m_quarterPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_25");
        m_halfPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_5");
        m_onePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_1");

    }
	
	/// <summary>
	/// Draws all seven questions up front, so a redo rebuilds exactly the same puzzle. A rejected
	/// draw decrements i, and the loop's own increment then repeats the same index until an
	/// acceptable draw appears.
	/// </summary>
	override protected void InitGameVariables ()
	{
		// The level decides both the draw rules below and which Scene method BuildSectionUI calls.
		m_currentLevel = GameController.Instance.currentLevel;
        m_Num = new int[m_maxTest];
        m_Num1 = new int[m_maxTest];
        m_Num2 = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                // The integer Random.Range excludes its upper bound, so this picks from 4 to 16.
                // Integer division then gives 1 for 4–7, 2 for 8–11 and 3 for 12–15, and 4 only
                // for 16. So a four-piece question comes up once in 13 draws on average.
                m_Num[i] = Random.Range(4, 16 + 1) / 4;
            }

            if (m_currentLevel == 1)
            {
                // Same draw as level 0, but Scene2 turns each count into halves, so the left load
                // runs from 0.5 to 2.
                m_Num[i] = Random.Range(4, 16 + 1) / 4;
            }

            if (m_currentLevel == 2)
            {
                // One or two wholes, and zero to two halves.
                m_Num[i] = Random.Range(1, 3);
                m_Num1[i] = Random.Range(0, 3);
                // Redraws any draw with two wholes and at least one half. The accepted pairs are
                // (1,0), (1,1), (1,2) and (2,0), giving left loads of 1, 1.5, 2 and 2, and at most
                // three of the four left slots in use.
                if(((float)i / (float)m_maxTest < 0.5f && m_Num[i] > 1 && m_Num1[i] > 1) || (m_Num[i] == 2 && m_Num1[i] > 0))
                {
                    i--;
                }
                else if(i > 0 && m_Num[i] == m_Num[i-1] && m_Num1[i] == m_Num1[i-1])
                {
                    // Also redraws when the pair repeats the previous question's pair, so
                    // consecutive level-2 questions differ.
                    i--;
                }
            }

            if (m_currentLevel == 3)
            {
                // Counts of wholes, halves and quarters, each from 0 to 2.
                m_Num[i] = Random.Range(0, 3);
                m_Num1[i] = Random.Range(0, 3);
                m_Num2[i] = Random.Range(0, 3);
                // The && binds tighter than the ||, so this rejects an empty left pan or more than
                // four pieces; four is the number of left slots. Example: (2,1,1) is kept and
                // weighs 2 + 0.5 + 0.25 = 2.75, while (2,2,1) has five pieces and is redrawn.
                if (m_Num[i] == 0 && m_Num1[i] == 0 && m_Num2[i] == 0|| m_Num[i] + m_Num1[i] + m_Num2[i] > 4)
                {
                    i--;
                }
            }

            // Levels 0 and 1 only: redraws when the count equals the previous question's, so
            // neighbouring questions differ. Level 3 has no such check.
            if (m_currentLevel < 2 && i > 0 && m_Num[i] == m_Num[i-1])
            {
                i--;
            }
        }
        

        m_currentTestIsCorrect = true;
        // Replaces the sprite on the scene object named Background with the bundle's sprite.
        // GameObject.Find needs that object active and present.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        // The upper background piece is created once, here and not in BuildSectionUI, so it
        // survives every NewTest.
        GameObject temp = Instantiate(m_BK_Up);
        temp.transform.position = new Vector3(0, 5.6f);
	}
	#endregion
	
	#region Main game functions
	
	/// <summary>
	/// Builds one question: tray buttons, the level's pieces, the beam's starting pose, the OK
	/// button, then player and beacon placement. Tray objects and the OK button all go under a
	/// fresh Parent object, so NewTest can remove them with one Destroy.
	/// </summary>
	override protected void BuildSectionUI ()
	{
		m_parent = new GameObject("Parent");
		// The null check keeps a single m_LvTiao across rebuilds, since NewTest leaves it in
		// place.
		if (!m_LvTiao) {
			m_LvTiao = Instantiate(m_LvTiaoPrefab);
			m_LvTiao.transform.position = new Vector3(4.1f, 2.5f);
		}
	
        m_rotation = Instantiate(m_rotationPrefab);
        m_rotation.transform.position = new Vector3(0, 1);
        // The beam stays level while the Scene method runs, so the world positions given to the
        // left pieces are the intended ones before the tilt below carries them along.
        m_rotation.transform.eulerAngles = new Vector3(0, 0, 0);

        // Buttons take index 0 of each tray list before the Scene method appends pieces, which is
        // what MouseDown's index-0 and index-1 logic relies on.
        m_rUp1.Add( Instantiate(m_buttonPrefab));
        m_rUp1[0].transform.SetParent(m_parent.transform);
        m_rUp1[0].transform.position = new Vector3(2, m_LvTiao.transform.position.y);

        m_rUp2.Add( Instantiate(m_buttonPrefab));
        m_rUp2[0].transform.SetParent(m_parent.transform);
        m_rUp2[0].transform.position = new Vector3(3.4f, m_LvTiao.transform.position.y);

        m_rUp3.Add( Instantiate(m_buttonPrefab));
        m_rUp3[0].transform.SetParent(m_parent.transform);
        m_rUp3[0].transform.position = new Vector3(4.8f, m_LvTiao.transform.position.y);

        m_rUp4.Add(Instantiate(m_buttonPrefab));
        m_rUp4[0].transform.SetParent(m_parent.transform);
        m_rUp4[0].transform.position = new Vector3(6.2f, m_LvTiao.transform.position.y);
        // Any level other than 0, 1 or 2 builds Scene4.
        if (m_currentLevel == 0)
        {
            Scene1();
        }
        else if (m_currentLevel == 1)
        {
            Scene2();
        }
        else if (m_currentLevel == 2)
        {
            Scene3();
        }
        else
        {
            Scene4();
        }

        // Starts tilted +15 degrees, the same pose Jude gives a heavier left side, since the right
        // pan begins empty. L and R are then set back to zero world rotation so the pans
        // themselves stay level.
        m_rotation.transform.eulerAngles = new Vector3(0, 0, 15);
        m_rotation.transform.Find("L").eulerAngles = new Vector3(0, 0, 0);
        m_rotation.transform.Find("R").eulerAngles = new Vector3(0, 0, 0);

        // The OK button sits at the beam's position and under Parent, so NewTest removes it
        // together with the tray.
        m_ok = Instantiate(m_okPrefab);
        m_ok.transform.position = m_rotation.transform.position;
        m_ok.transform.SetParent(m_parent.transform);

        // Overrides the true set in InitGameVariables, so pressing OK before making any move
        // grades as a failure.
        m_currentTestIsCorrect = false;
        // The beacon starts at the left-heavy spot to match the initial tilt; Jude moves it as the
        // balance changes.
        p_beaconMiddle.transform.position = new Vector3(-6.3f, 0, 0);

        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
        p_player.transform.position = new Vector3(-9f,-4.75f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
       
	}
	#endregion
	
	#region Mouse actions
	
	/// <summary>
	/// Filters events, then turns them into hover and click calls. The animation lock is checked
	/// before the base call, so nothing sees events during a move; p_blocked is checked only after
	/// the base has handled the event.
	/// </summary>
	override protected void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
			return;
		
		base.MouseActions(sender,eventString);
		
		if (p_blocked)
			return;
		
		
		// Rebuilds the current question with the same counts. Processing continues afterwards, so
		// the same event still goes through the checks below.
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

        // Other status-bar children stop here and never reach the hover and click handling below.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // On tablets a press only highlights an object, and the release performs the click. The
        // confirm button is skipped entirely in this branch.
        if (ResourceManager.Instance.isTablet)
        {
            //if no new click nor a current click, simply ignore
            if(sender == p_iOSConfirmButton)
            {
            }
            else
            {
                //if no current iOS click
                if (eventString == "down")
                {
                    ////////////////////////////simulate OnDown function
                    if(m_iosClickObj)
                    {
                        // Only one object is highlighted at a time: pressing a new one first
                        // unhighlights the one pressed before.
                        MouseExit(m_iosClickObj);
                    }
                    // The later up check does not compare the sender, so releasing anywhere clicks
                    // the stored object. Only an exit event on that same object cancels the press
                    // first.
                    MouseEnter(sender);
                    ////////////////////////////////
                    m_iosClickObj = sender;
                }
                //if drag exit, simulate on mouse exit
                if (eventString == "exit" && m_iosClickObj == sender)
                {
                    ////////////////////////////simulate OnExit function
                    MouseExit(m_iosClickObj);
                    ////////////////////////////
                    m_iosClickObj = null;
                }
                //if finger up, simulte mouse down
                if (eventString == "up" && m_iosClickObj)
                {
                    ////////////////////////////simulate OnMouseDown function
                    MouseDown(m_iosClickObj);
                    ////////////////////////////
                     
                    m_iosClickObj = null;
                }
            }
        }
        else
        {
            // Desktop events map one to one; up events are ignored on this path.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            if (eventString == "exit")
            {
                MouseExit(sender);
            }
            if (eventString == "down")
            {
                MouseDown(sender);
            }
        }

	}

    /// <summary>
    /// Shows the sender's child named enter as a highlight. Every object routed here needs that
    /// child, because Transform.Find returns null otherwise and the chained call throws.
    /// </summary>
    void MouseEnter(GameObject sender)
    {

        sender.transform.Find("enter").gameObject.SetActive(true);
    }
    void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }

    /// <summary>
    /// Performs one click: grading for OK, a tray-to-pan move for a button, or a pan-to-tray move
    /// for a right-pan piece. The lock is set before any branch; moves clear it through Jude when
    /// their tween ends, but the OK path starts no tween, so it stays set until NewTest.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
        m_duringAnimation = true;

        if(sender == m_ok)
        {
            // Grades with whatever the last Jude call stored, then shows enter and line on every
            // pan piece and hides line1 on each.
            Finish();
            for(int i = 0; i < m_rD4.Count; i++)
            {
                m_rD4[i].transform.Find("enter").gameObject.SetActive(true);
                m_rD4[i].transform.Find("line").gameObject.SetActive(true);
                m_rD4[i].transform.Find("line1").gameObject.SetActive(false);
            }
            for (int i = 0; i < m_rD3.Count; i++)
            {
                m_rD3[i].transform.Find("enter").gameObject.SetActive(true);
                m_rD3[i].transform.Find("line").gameObject.SetActive(true);
                m_rD3[i].transform.Find("line1").gameObject.SetActive(false);
            }
            for (int i = 0; i < m_rD2.Count; i++)
            {
                m_rD2[i].transform.Find("enter").gameObject.SetActive(true);
                m_rD2[i].transform.Find("line").gameObject.SetActive(true);
                m_rD2[i].transform.Find("line1").gameObject.SetActive(false);
            }
            for (int i = 0; i < m_rD1.Count; i++)
            {
                m_rD1[i].transform.Find("enter").gameObject.SetActive(true);
                m_rD1[i].transform.Find("line").gameObject.SetActive(true);
                m_rD1[i].transform.Find("line1").gameObject.SetActive(false);
            }
            for (int i = 0; i < m_lD4.Count; i++)
            {
                m_lD4[i].transform.Find("enter").gameObject.SetActive(true);
                m_lD4[i].transform.Find("line").gameObject.SetActive(true);
                m_lD4[i].transform.Find("line1").gameObject.SetActive(false);
            }
            for (int i = 0; i < m_lD3.Count; i++)
            {
                m_lD3[i].transform.Find("enter").gameObject.SetActive(true);
                m_lD3[i].transform.Find("line").gameObject.SetActive(true);
                m_lD3[i].transform.Find("line1").gameObject.SetActive(false);
            }
            for (int i = 0; i < m_lD2.Count; i++)
            {
                m_lD2[i].transform.Find("enter").gameObject.SetActive(true);
                m_lD2[i].transform.Find("line").gameObject.SetActive(true);
                m_lD2[i].transform.Find("line1").gameObject.SetActive(false);
            }
            for (int i = 0; i < m_lD1.Count; i++)
            {
                m_lD1[i].transform.Find("enter").gameObject.SetActive(true);
                m_lD1[i].transform.Find("line").gameObject.SetActive(true);
                m_lD1[i].transform.Find("line1").gameObject.SetActive(false);
            }
        }

        // Button click: the column's piece at index 1 moves to the matching right stack. When only
        // the button is left, it is deactivated, so it cannot be clicked on an empty column.
        if (sender == m_rUp1[0])
        {
            m_rD1.Add(m_rUp1[1]);
            m_rUp1.Remove(m_rUp1[1]);
            if(m_rUp1.Count < 2)
            {
                m_rUp1[0].SetActive(false);
            }
            // The piece is made clickable on the pan so it can be sent back, and is parented to R
            // so it follows the beam's tilt.
            m_rD1[m_rD1.Count - 1].GetComponent<PolygonCollider2D>().enabled = true;
            m_rD1[m_rD1.Count - 1].GetComponent<OnMouseAction>().enabled = true;
            m_rD1[m_rD1.Count - 1].transform.SetParent(m_rotation.transform.Find("R"));
            // The target is offset from R's Rect child: x −2.1 plus 1.4 per column (0, 1.4, 2.8,
            // 4.2), y −1.05. Pieces from one column therefore land on the same spot. iTween calls
            // Jude on this object when the half-second move ends.
            iTween.MoveTo(m_rD1[m_rD1.Count - 1], iTween.Hash("x", m_rotation.transform.Find("R").Find("Rect").position.x - 2.1f, "y", m_rotation.transform.Find("R").Find("Rect").position.y - 1.05f, "easeType", "linear", "time", 0.5f, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
        }

        if (sender == m_rUp2[0])
        {
            m_rD2.Add(m_rUp2[1]);
            m_rUp2.Remove(m_rUp2[1]);
            if (m_rUp2.Count < 2)
            {
                m_rUp2[0].SetActive(false);
            }
            m_rD2[m_rD2.Count - 1].GetComponent<PolygonCollider2D>().enabled = true;
            m_rD2[m_rD2.Count - 1].GetComponent<OnMouseAction>().enabled = true;
            m_rD2[m_rD2.Count - 1].transform.SetParent(m_rotation.transform.Find("R"));
            iTween.MoveTo(m_rD2[m_rD2.Count - 1], iTween.Hash("x", (m_rotation.transform.Find("R").Find("Rect").position.x - 2.1f) + 1.4f, "y", m_rotation.transform.Find("R").Find("Rect").position.y - 1.05f, "easeType", "linear", "time", 0.5f, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
        }

        if (sender == m_rUp3[0])
        {
            m_rD3.Add(m_rUp3[1]);
            m_rUp3.Remove(m_rUp3[1]);
            if (m_rUp3.Count < 2)
            {
                m_rUp3[0].SetActive(false);
            }
            m_rD3[m_rD3.Count - 1].GetComponent<PolygonCollider2D>().enabled = true;
            m_rD3[m_rD3.Count - 1].GetComponent<OnMouseAction>().enabled = true;
            m_rD3[m_rD3.Count - 1].transform.SetParent(m_rotation.transform.Find("R"));
            iTween.MoveTo(m_rD3[m_rD3.Count - 1], iTween.Hash("x", (m_rotation.transform.Find("R").Find("Rect").position.x - 2.1f) + 2.8f, "y", m_rotation.transform.Find("R").Find("Rect").position.y - 1.05f, "easeType", "linear", "time", 0.5f, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
        }

        if (sender == m_rUp4[0])
        {
            m_rD4.Add(m_rUp4[1]);
            m_rUp4.Remove(m_rUp4[1]);
            if (m_rUp4.Count < 2)
            {
                m_rUp4[0].SetActive(false);
            }
            m_rD4[m_rD4.Count - 1].GetComponent<PolygonCollider2D>().enabled = true;
            m_rD4[m_rD4.Count - 1].GetComponent<OnMouseAction>().enabled = true;
            m_rD4[m_rD4.Count - 1].transform.SetParent(m_rotation.transform.Find("R"));
            iTween.MoveTo(m_rD4[m_rD4.Count - 1], iTween.Hash("x", (m_rotation.transform.Find("R").Find("Rect").position.x - 2.1f) + 4.2f, "y", m_rotation.transform.Find("R").Find("Rect").position.y - 1.05f, "easeType", "linear", "time", 0.5f, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
        }

        // Clicking a right-pan piece sends it back to the end of its tray list, so it is the last
        // of that column to be picked again. The button is reactivated because the column has a
        // piece once more.
        for (int i = 0; i < m_rD1.Count; i++)
        {
            if (sender == m_rD1[i])
            {
                m_rUp1.Add(m_rD1[i]);
                // Removing inside the loop shifts later items down by one, but the sender appears
                // only once, so no match is missed.
                m_rD1.Remove(m_rD1[i]);
                m_rUp1[0].SetActive(true);
                // In the tray, collider and OnMouseAction are switched off so only the button
                // takes clicks there. Moving the piece from the beam to Parent stops it tilting.
                m_rUp1[m_rUp1.Count - 1].GetComponent<PolygonCollider2D>().enabled = false;
                m_rUp1[m_rUp1.Count - 1].GetComponent<OnMouseAction>().enabled = false;
                m_rUp1[m_rUp1.Count - 1].transform.SetParent(m_parent.transform);
                // The return target matches where the Scene methods place tray pieces: the
                // column's x, 0.58 above m_LvTiao.
                iTween.MoveTo(m_rUp1[m_rUp1.Count - 1], iTween.Hash("x", 2, "y", m_LvTiao.transform.position.y + 0.58f, "easeType", "linear", "time", 0.5f, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
            }
        }
        for (int i = 0; i < m_rD2.Count; i++)
        {
            if (sender == m_rD2[i])
            {
                m_rUp2.Add(m_rD2[i]);
                m_rD2.Remove(m_rD2[i]);
                m_rUp2[0].SetActive(true);
                m_rUp2[m_rUp2.Count - 1].GetComponent<PolygonCollider2D>().enabled = false;
                m_rUp2[m_rUp2.Count - 1].GetComponent<OnMouseAction>().enabled = false;
                m_rUp2[m_rUp2.Count - 1].transform.SetParent(m_parent.transform);
                iTween.MoveTo(m_rUp2[m_rUp2.Count - 1], iTween.Hash("x", 3.4f, "y", m_LvTiao.transform.position.y + 0.58f, "easeType", "linear", "time", 0.5f, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
            }
        }
        for (int i = 0; i < m_rD3.Count; i++)
        {
            if (sender == m_rD3[i])
            {
                m_rUp3.Add(m_rD3[i]);
                m_rD3.Remove(m_rD3[i]);
                m_rUp3[0].SetActive(true);
                m_rUp3[m_rUp3.Count - 1].GetComponent<PolygonCollider2D>().enabled = false;
                m_rUp3[m_rUp3.Count - 1].GetComponent<OnMouseAction>().enabled = false;
                m_rUp3[m_rUp3.Count - 1].transform.SetParent(m_parent.transform);
                iTween.MoveTo(m_rUp3[m_rUp3.Count - 1], iTween.Hash("x", 4.8f, "y", m_LvTiao.transform.position.y + 0.58f, "easeType", "linear", "time", 0.5f, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
            }
        }
        for (int i = 0; i < m_rD4.Count; i++)
        {
            if (sender == m_rD4[i])
            {
                m_rUp4.Add(m_rD4[i]);
                m_rD4.Remove(m_rD4[i]);
                m_rUp4[0].SetActive(true);
                m_rUp4[m_rUp4.Count - 1].GetComponent<PolygonCollider2D>().enabled = false;
                m_rUp4[m_rUp4.Count - 1].GetComponent<OnMouseAction>().enabled = false;
                m_rUp4[m_rUp4.Count - 1].transform.SetParent(m_parent.transform);
                iTween.MoveTo(m_rUp4[m_rUp4.Count - 1], iTween.Hash("x", 6.2f, "y", m_LvTiao.transform.position.y + 0.58f, "easeType", "linear", "time", 0.5f, "oncomplete", "Jude", "onCompleteTarget", this.gameObject));
            }
        }
    }

	/// <summary>
	/// Tears down and rebuilds the question at m_currentTest. Destroying Parent and the beam
	/// removes the buttons, tray pieces, OK button and all pan pieces. The lists are cleared so
	/// BuildSectionUI refills them from index 0.
	/// </summary>
	override protected void NewTest () 
	{
        Destroy(m_parent);
        Destroy(m_rotation);
        m_rUp1.Clear();
        m_rUp2.Clear();
        m_rUp3.Clear();
        m_rUp4.Clear();
        m_rD1.Clear();
        m_rD2.Clear();
        m_rD3.Clear();
        m_rD4.Clear();
        m_lD1.Clear();
        m_lD2.Clear();
        m_lD3.Clear();
        m_lD4.Clear();
        // Unity's Destroy takes effect at the end of the frame, but BuildSectionUI creates new
        // instances and stores new references, so the old objects vanishing later does not disturb
        // the rebuilt ones.
        BuildSectionUI ();
		// Releases the lock that the OK path of MouseDown left set.
		m_duringAnimation = false;
	}

	/// <summary>
	/// m_currentTest is not advanced, so the rebuild reads the same counts and produces the same
	/// puzzle.
	/// </summary>
	private void RedoCurrentTest () 
	{
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}

		m_currentTestIsCorrect = false;
		NewTest ();
	}
	#endregion
	
	#region Section-specific functions
	
	/** Add any section-specific functions here **/

    private void Finish()
    {

		p_player.SetActive(true);

		// The verdict reflects the pans after the most recent finished move, because Jude rewrites
		// the flag after every tween.
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress is the share of questions passed: after the third success it is 3 / 7 ≈
			// 0.43. The float cast stops the division from truncating to 0.
			float progress = m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		
		else
		{
			// Failure leaves m_currentTest unchanged, so the next build repeats the same
			// question's counts.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}

    }

    /// <summary>
    /// Runs after every piece tween. It totals both pans, tilts the beam toward the heavier side
    /// and stores whether they balance. After the tilt it refreshes which piece in each stack shows
    /// line1, then reopens input.
    /// </summary>
    IEnumerator Jude()
    {
        float L = 0;
        float R = 0;
        // Each of the four passes adds every piece again, so L and R end at four times the pan
        // totals. Both scale alike, so the comparison is the same as for a single pass. Example:
        // left 1 and 0.5, right three halves gives L = 6 and R = 6, which balance.
        for(int idx = 0; idx < 4; idx++)
        {
            for (int i = 0; i < m_lD1.Count; i++)
            {
                // Weights come from the GameObject names the Scene methods set: 1, 0.5 or 0.25.
                // Multiples of 0.25 are exact in binary floating point, so these sums compare
                // exactly in the equality test below.
                L += float.Parse(m_lD1[i].name);
            }
            for (int i = 0; i < m_lD2.Count; i++)
            {
                L += float.Parse(m_lD2[i].name);
            }
            for (int i = 0; i < m_lD3.Count; i++)
            {
                L += float.Parse(m_lD3[i].name);
            }
            for (int i = 0; i < m_lD4.Count; i++)
            {
                L += float.Parse(m_lD4[i].name);
            }
            for (int i = 0; i < m_rD1.Count; i++)
            {
                R += float.Parse(m_rD1[i].name);
            }
            for (int i = 0; i < m_rD2.Count; i++)
            {
                R += float.Parse(m_rD2[i].name);
            }
            for (int i = 0; i < m_rD3.Count; i++)
            {
                R += float.Parse(m_rD3[i].name);
            }
            for (int i = 0; i < m_rD4.Count; i++)
            {
                R += float.Parse(m_rD4[i].name);
            }
        }
        // Left heavier: the beam turns to +15 degrees and the beacon goes to the left spot. L and
        // R are turned to zero so the pans stay level while the beam tilts.
        if (L > R)
        {
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(-6.3f, 0, 0);
            iTween.RotateTo(m_rotation, iTween.Hash("z", 15f, "easeType", "linear", "time", 0.5f));
            iTween.RotateTo(m_rotation.transform.Find("L").gameObject, iTween.Hash("z", 0f, "easeType", "linear", "time", 0.5f));
            iTween.RotateTo(m_rotation.transform.Find("R").gameObject, iTween.Hash("z", 0f, "easeType", "linear", "time", 0.5f));
        }
        else if (L < R)
        {
            // Right heavier: the mirrored −15-degree tilt, with the beacon moved to the right
            // spot.
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(1.6f, 0, 0);
            iTween.RotateTo(m_rotation, iTween.Hash("z", -15f, "easeType", "linear", "time", 0.5f));
            iTween.RotateTo(m_rotation.transform.Find("L").gameObject, iTween.Hash("z", 0f, "easeType", "linear", "time", 0.5f));
            iTween.RotateTo(m_rotation.transform.Find("R").gameObject, iTween.Hash("z", 0f, "easeType", "linear", "time", 0.5f));
        }
        else if(L == R)
        {
            // Only an exact match counts as correct. The beam levels and the beacon stays where it
            // was.
            m_currentTestIsCorrect = true;
            iTween.RotateTo(m_rotation, iTween.Hash("z", 0, "easeType", "linear", "time", 0.5f));
            iTween.RotateTo(m_rotation.transform.Find("L").gameObject, iTween.Hash("z", 0f, "easeType", "linear", "time", 0.5f));
            iTween.RotateTo(m_rotation.transform.Find("R").gameObject, iTween.Hash("z", 0f, "easeType", "linear", "time", 0.5f));
        }
        // Waits a little longer than the 0.5 s rotations so they have ended before the pans are
        // reset below.
        yield return new WaitForSeconds(0.55f);

        // On each right stack only the last list entry shows line1, so the marker follows
        // whichever piece was added or remains last.
        for (int i = 0; i < m_rD1.Count; i++)
        {
            if (i == m_rD1.Count - 1)
            {
                m_rD1[i].transform.Find("line1").gameObject.SetActive(true);
            }
            else
            {
                m_rD1[i].transform.Find("line1").gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < m_rD2.Count; i++)
        {
            if (i == m_rD2.Count - 1)
            {
                m_rD2[i].transform.Find("line1").gameObject.SetActive(true);
            }
            else
            {
                m_rD2[i].transform.Find("line1").gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < m_rD3.Count; i++)
        {
            if (i == m_rD3.Count - 1)
            {
                m_rD3[i].transform.Find("line1").gameObject.SetActive(true);
            }
            else
            {
                m_rD3[i].transform.Find("line1").gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < m_rD4.Count; i++)
        {
            if (i == m_rD4.Count - 1)
            {
                m_rD4[i].transform.Find("line1").gameObject.SetActive(true);
            }
            else
            {
                m_rD4[i].transform.Find("line1").gameObject.SetActive(false);
            }
        }

        // Tray lists skip index 0 because it is the button; otherwise the same rule applies, with
        // line1 only on the last piece.
        for (int i = 0; i < m_rUp1.Count; i++)
        {
            if (i > 0)
            {
                if (i == m_rUp1.Count - 1)
                {
                    m_rUp1[i].transform.Find("line1").gameObject.SetActive(true);
                }
                else
                {
                    m_rUp1[i].transform.Find("line1").gameObject.SetActive(false);
                }
            }
        }

        for (int i = 0; i < m_rUp2.Count; i++)
        {
            if (i > 0)
            {
                if (i == m_rUp2.Count - 1)
                {
                    m_rUp2[i].transform.Find("line1").gameObject.SetActive(true);
                }
                else
                {
                    m_rUp2[i].transform.Find("line1").gameObject.SetActive(false);
                }
            }
        }

        for (int i = 0; i < m_rUp3.Count; i++)
        {
            if (i > 0)
            {
                if (i == m_rUp3.Count - 1)
                {
                    m_rUp3[i].transform.Find("line1").gameObject.SetActive(true);
                }
                else
                {
                    m_rUp3[i].transform.Find("line1").gameObject.SetActive(false);
                }
            }
        }
        
        for (int i = 0; i < m_rUp4.Count; i++)
        {
            if (i > 0)
            {
                if (i == m_rUp4.Count - 1)
                {
                    m_rUp4[i].transform.Find("line1").gameObject.SetActive(true);
                }
                else
                {
                    m_rUp4[i].transform.Find("line1").gameObject.SetActive(false);
                }
            }
        }

        // Sets both pans exactly level once the tweens are over, then clears the lock so the next
        // move can start.
        m_rotation.transform.Find("L").eulerAngles = Vector3.zero;
        m_rotation.transform.Find("R").eulerAngles = Vector3.zero;

		m_duringAnimation = false;
    }

    /// <summary>
    /// Level 0: each tray column holds one whole piece, so the right pan can reach at most 4. The
    /// left pan gets m_Num whole pieces, one per slot from the left.
    /// </summary>
    void Scene1()
    {
        m_rUp1.Add(Instantiate(m_onePrefab));
        // The name doubles as the weight Jude parses, so it must match the piece's size.
        m_rUp1[1].name = "1";
        m_rUp1[1].transform.SetParent(m_parent.transform);
        m_rUp1[1].transform.position = new Vector3(2, m_LvTiao.transform.position.y + 0.58f);

        m_rUp2.Add(Instantiate(m_onePrefab));
        m_rUp2[1].name = "1";
        m_rUp2[1].transform.SetParent(m_parent.transform);
        m_rUp2[1].transform.position = new Vector3(3.4f, m_LvTiao.transform.position.y + 0.58f);

        m_rUp3.Add( Instantiate(m_onePrefab));
        m_rUp3[1].name = "1";
        m_rUp3[1].transform.SetParent(m_parent.transform);
        m_rUp3[1].transform.position = new Vector3(4.8f, m_LvTiao.transform.position.y + 0.58f);

        m_rUp4.Add(Instantiate(m_onePrefab));
        m_rUp4[1].name = "1";
        m_rUp4[1].transform.SetParent(m_parent.transform);
        m_rUp4[1].transform.position = new Vector3(6.2f, m_LvTiao.transform.position.y + 0.58f);
        // Slot i sits at x = −6.2 + 1.4·i, that is −6.2, −4.8, −3.4 and −2.0. y is the negated
        // tray-piece height: −(2.5 + 0.58) = −3.08, since m_LvTiao stays at y 2.5.
        for(int i = 0; i < m_Num[m_currentTest]; i++)
        {
            if(i == 0)
            {
                m_lD1.Add(Instantiate(m_onePrefab));
                m_lD1[0].name = "1";
                // Left pieces show their enter highlight from the start and are placed under L, so
                // they tilt with the beam.
                m_lD1[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD1[0].transform.SetParent(m_rotation.transform.Find("L"));
                // m_rUp1[1] exists here because every Scene method adds the column-1 tray piece
                // before filling the left pan.
                m_lD1[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
            if (i == 1)
            {
                m_lD2.Add(Instantiate(m_onePrefab));
                m_lD2[0].name = "1";
                m_lD2[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD2[0].transform.SetParent(m_rotation.transform.Find("L"));
                m_lD2[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
            if (i == 2)
            {
                m_lD3.Add( Instantiate(m_onePrefab));
                m_lD3[0].name = "1";
                m_lD3[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD3[0].transform.SetParent(m_rotation.transform.Find("L"));
                m_lD3[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
            if (i == 3)
            {
                m_lD4.Add( Instantiate(m_onePrefab));
                m_lD4[0].name = "1";
                m_lD4[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD4[0].transform.SetParent(m_rotation.transform.Find("L"));
                m_lD4[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
        }
    }

    /// <summary>
    /// Level 1 works in halves, with m_Num halves on the left (0.5 to 2). In questions 0–3 every
    /// column offers two halves, a tray total of 4. Later, column 1 keeps one half and the rest
    /// offer one whole each, a total of 3.5.
    /// </summary>
    void Scene2()
    {

        m_rUp1.Add(Instantiate(m_halfPrefab));
        m_rUp1[1].name = "0.5";
        m_rUp1[1].transform.SetParent(m_parent.transform);
        m_rUp1[1].transform.position = new Vector3(2, m_LvTiao.transform.position.y + 0.58f);

        // Question 0–3 test: 3 / 7 ≈ 0.43 passes, while 4 / 7 ≈ 0.57 does not.
        if ((float)m_currentTest/(float)m_maxTest < 0.5f)
        {
            m_rUp1.Add(Instantiate(m_halfPrefab));
            m_rUp1[2].name = "0.5";
            m_rUp1[2].transform.Find("line1").gameObject.SetActive(true);
            // The second half is turned 180 degrees on the same spot and shows line1, the marker
            // Jude keeps on the last piece of each stack.
            m_rUp1[2].transform.eulerAngles = new Vector3(0, 0, 180);
            m_rUp1[2].transform.SetParent(m_parent.transform);
            m_rUp1[2].transform.position = new Vector3(2, m_LvTiao.transform.position.y + 0.58f);
        }

        if ((float)m_currentTest/(float)m_maxTest < 0.5f)
        {
            m_rUp2.Add(Instantiate(m_halfPrefab));
            m_rUp2[1].name = "0.5";
            m_rUp2[1].transform.SetParent(m_parent.transform);
            m_rUp2[1].transform.position = new Vector3(3.4f, m_LvTiao.transform.position.y + 0.58f);

            m_rUp2.Add(Instantiate(m_halfPrefab));
            m_rUp2[2].name = "0.5";
            m_rUp2[2].transform.Find("line1").gameObject.SetActive(true);
            m_rUp2[2].transform.eulerAngles = new Vector3(0, 0, 180);
            m_rUp2[2].transform.SetParent(m_parent.transform);
            m_rUp2[2].transform.position = new Vector3(3.4f, m_LvTiao.transform.position.y + 0.58f);
        }
        else
        {
            // Later questions mix sizes. A left load of three halves (1.5) is matched by column
            // 1's half plus one whole.
            m_rUp2.Add(Instantiate(m_onePrefab));
            m_rUp2[1].name = "1";
            m_rUp2[1].transform.SetParent(m_parent.transform);
            m_rUp2[1].transform.position = new Vector3(3.4f, m_LvTiao.transform.position.y + 0.58f);
        }

        if ((float)m_currentTest/(float)m_maxTest < 0.5f)
        {
            m_rUp3.Add(Instantiate(m_halfPrefab));
            m_rUp3[1].name = "0.5";
            m_rUp3[1].transform.SetParent(m_parent.transform);
            m_rUp3[1].transform.position = new Vector3(4.8f, m_LvTiao.transform.position.y + 0.58f);

            m_rUp3.Add(Instantiate(m_halfPrefab));
            m_rUp3[2].name = "0.5";
            m_rUp3[2].transform.Find("line1").gameObject.SetActive(true);
            m_rUp3[2].transform.eulerAngles = new Vector3(0, 0, 180);
            m_rUp3[2].transform.SetParent(m_parent.transform);
            m_rUp3[2].transform.position = new Vector3(4.8f, m_LvTiao.transform.position.y + 0.58f);
        }
        else
        {
            m_rUp3.Add(Instantiate(m_onePrefab));
            m_rUp3[1].name = "1";
            m_rUp3[1].transform.SetParent(m_parent.transform);
            m_rUp3[1].transform.position = new Vector3(4.8f, m_LvTiao.transform.position.y + 0.58f);
        }

        if ((float)m_currentTest/(float)m_maxTest < 0.5f)
        {
            m_rUp4.Add(Instantiate(m_halfPrefab));
            m_rUp4[1].name = "0.5";
            m_rUp4[1].transform.SetParent(m_parent.transform);
            m_rUp4[1].transform.position = new Vector3(6.2f, m_LvTiao.transform.position.y + 0.58f);

            m_rUp4.Add(Instantiate(m_halfPrefab));
            m_rUp4[2].name = "0.5";
            m_rUp4[2].transform.Find("line1").gameObject.SetActive(true);
            m_rUp4[2].transform.eulerAngles = new Vector3(0, 0, 180);
            m_rUp4[2].transform.SetParent(m_parent.transform);
            m_rUp4[2].transform.position = new Vector3(6.2f, m_LvTiao.transform.position.y + 0.58f);
        }
        else
        {
            m_rUp4.Add(Instantiate(m_onePrefab));
            m_rUp4[1].name = "1";
            m_rUp4[1].transform.SetParent(m_parent.transform);
            m_rUp4[1].transform.position = new Vector3(6.2f, m_LvTiao.transform.position.y + 0.58f);
        }

        for (int i = 0; i < m_Num[m_currentTest]; i++)
        {
            if (i == 0)
            {
                m_lD1.Add(Instantiate(m_halfPrefab));
                m_lD1[0].name = "0.5";
                // Left halves show line1 and their enter highlight from the start.
                m_lD1[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD1[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD1[0].transform.SetParent(m_rotation.transform.Find("L"));
                m_lD1[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
            if (i == 1)
            {
                m_lD2.Add(Instantiate(m_halfPrefab));
                m_lD2[0].name = "0.5";
                m_lD2[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD2[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD2[0].transform.SetParent(m_rotation.transform.Find("L"));
                m_lD2[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
            if (i == 2)
            {
                m_lD3.Add(Instantiate(m_halfPrefab));
                m_lD3[0].name = "0.5";
                m_lD3[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD3[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD3[0].transform.SetParent(m_rotation.transform.Find("L"));
                m_lD3[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
            if (i == 3)
            {
                m_lD4.Add(Instantiate(m_halfPrefab));
                m_lD4[0].name = "0.5";
                m_lD4[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD4[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD4[0].transform.SetParent(m_rotation.transform.Find("L"));
                m_lD4[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
        }
    }

    /// <summary>
    /// Level 2: the left pan gets m_Num wholes, then m_Num1 halves in the next empty slots,
    /// weighing 1, 1.5 or 2. Column 1 always offers a half. The others offer a half each in
    /// questions 0–3 (tray total 2) and a whole each afterwards (3.5).
    /// </summary>
    void Scene3()
    {

        m_rUp1.Add(Instantiate(m_halfPrefab));
        m_rUp1[1].name = "0.5";
        m_rUp1[1].transform.SetParent(m_parent.transform);
        m_rUp1[1].transform.position = new Vector3(2, m_LvTiao.transform.position.y + 0.58f);

        if ((float)m_currentTest/(float)m_maxTest < 0.5f)
        {
            m_rUp2.Add(Instantiate(m_halfPrefab));
            m_rUp2[1].name = "0.5";
            m_rUp2[1].transform.SetParent(m_parent.transform);
            m_rUp2[1].transform.position = new Vector3(3.4f, m_LvTiao.transform.position.y + 0.58f);
        }
        else
        {
            m_rUp2.Add(Instantiate(m_onePrefab));
            m_rUp2[1].name = "1";
            m_rUp2[1].transform.SetParent(m_parent.transform);
            m_rUp2[1].transform.position = new Vector3(3.4f, m_LvTiao.transform.position.y + 0.58f);
        }

        if ((float)m_currentTest/(float)m_maxTest < 0.5f)
        {
            m_rUp3.Add(Instantiate(m_halfPrefab));
            m_rUp3[1].name = "0.5";
            m_rUp3[1].transform.SetParent(m_parent.transform);
            m_rUp3[1].transform.position = new Vector3(4.8f, m_LvTiao.transform.position.y + 0.58f);
        }
        else
        {
            m_rUp3.Add(Instantiate(m_onePrefab));
            m_rUp3[1].name = "1";
            m_rUp3[1].transform.SetParent(m_parent.transform);
            m_rUp3[1].transform.position = new Vector3(4.8f, m_LvTiao.transform.position.y + 0.58f);
        }

        if ((float)m_currentTest/(float)m_maxTest < 0.5f)
        {
            m_rUp4.Add(Instantiate(m_halfPrefab));
            m_rUp4[1].name = "0.5";
            m_rUp4[1].transform.SetParent(m_parent.transform);
            m_rUp4[1].transform.position = new Vector3(6.2f, m_LvTiao.transform.position.y + 0.58f);
        }
        else
        {
            m_rUp4.Add(Instantiate(m_onePrefab));
            m_rUp4[1].name = "1";
            m_rUp4[1].transform.SetParent(m_parent.transform);
            m_rUp4[1].transform.position = new Vector3(6.2f, m_LvTiao.transform.position.y + 0.58f);
        }

        // Wholes take slots from the left first, so the halves loop below starts after them.
        for (int i = 0; i < m_Num[m_currentTest]; i++)
        {
            if (i == 0)
            {
                m_lD1.Add(Instantiate(m_onePrefab));
                m_lD1[0].name = "1";
                m_lD1[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD1[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD1[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD1[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
            if (i == 1)
            {
                m_lD2.Add(Instantiate(m_onePrefab));
                m_lD2[0].name = "1";
                m_lD2[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD2[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD2[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD2[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
            if (i == 2)
            {
                m_lD3.Add(Instantiate(m_onePrefab));
                m_lD3[0].name = "1";
                m_lD3[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD3[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD3[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD3[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
            if (i == 3)
            {
                m_lD4.Add(Instantiate(m_onePrefab));
                m_lD4[0].name = "1";
                m_lD4[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD4[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD4[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD4[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
        }

        // Each half takes the first empty slot. With counts (1,2), the whole fills slot 1 and the
        // halves fill slots 2 and 3. A half finding all four slots full would not be placed, a
        // case the draw rules exclude.
        for (int i = 0; i < m_Num1[m_currentTest]; i++)
        {
            if (m_lD1.Count < 1)
            {
                m_lD1.Add(Instantiate(m_halfPrefab));
                m_lD1[0].name = "0.5";
                m_lD1[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD1[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD1[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD1[0].transform.position = new Vector3(-6.2f, -m_rUp1[1].transform.position.y);
            }
            else if (m_lD2.Count < 1)
            {
                m_lD2.Add(Instantiate(m_halfPrefab));
                m_lD2[0].name = "0.5";
                m_lD2[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD2[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD2[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD2[0].transform.position = new Vector3(-6.2f + 1.4f, -m_rUp1[1].transform.position.y);
            }
            else if (m_lD3.Count < 1)
            {
                m_lD3.Add(Instantiate(m_halfPrefab));
                m_lD3[0].name = "0.5";
                m_lD3[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD3[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD3[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD3[0].transform.position = new Vector3(-6.2f + 1.4f * 2, -m_rUp1[1].transform.position.y);
            }
            else if (m_lD4.Count < 1)
            {
                m_lD4.Add(Instantiate(m_halfPrefab));
                m_lD4[0].name = "0.5";
                m_lD4[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD4[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD4[0].transform.SetParent(m_rotation.transform.Find("L"));

                // An x of −2 is the fourth slot, equal to −6.2 + 3 × 1.4, the same spot Scene1
                // uses.
                m_lD4[0].transform.position = new Vector3(-2f, -m_rUp1[1].transform.position.y);
            }
        }
    }

    /// <summary>
    /// Level 3 fills the left pan with wholes, then halves, then quarters, each in the next empty
    /// slot. InitGameVariables caps the total at four pieces, so every piece gets a slot.
    /// </summary>
    void Scene4()
    {

        // Questions 0–3: each column holds four quarters, 1 per column and 4 in all. Each quarter
        // is turned a further −90 degrees, so the four share one spot in different orientations.
        // Only the last quarter gets line1, set after the loop.
        if ((float)m_currentTest/(float)m_maxTest < 0.5f)
        {
            for (int i = 0; i < 4; i++)
            {
                m_rUp1.Add(Instantiate(m_quarterPrefab));
                m_rUp1[m_rUp1.Count - 1].name = "0.25";
                m_rUp1[m_rUp1.Count - 1].transform.eulerAngles = new Vector3(0, 0, i * -90);
                m_rUp1[m_rUp1.Count - 1].transform.Find("line1").gameObject.SetActive(false);
                m_rUp1[m_rUp1.Count - 1].transform.SetParent(m_parent.transform);
                m_rUp1[m_rUp1.Count - 1].transform.position = new Vector3(2, m_LvTiao.transform.position.y + 0.58f);

                m_rUp2.Add(Instantiate(m_quarterPrefab));
                m_rUp2[m_rUp2.Count - 1].name = "0.25";
                m_rUp2[m_rUp2.Count - 1].transform.Find("line1").gameObject.SetActive(false);
                m_rUp2[m_rUp2.Count - 1].transform.eulerAngles = new Vector3(0, 0, i * -90);
                m_rUp2[m_rUp2.Count - 1].transform.SetParent(m_parent.transform);
                m_rUp2[m_rUp2.Count - 1].transform.position = new Vector3(3.4f, m_LvTiao.transform.position.y + 0.58f);

                m_rUp3.Add(Instantiate(m_quarterPrefab));
                m_rUp3[m_rUp3.Count - 1].name = "0.25";
                m_rUp3[m_rUp3.Count - 1].transform.Find("line1").gameObject.SetActive(false);
                m_rUp3[m_rUp3.Count - 1].transform.eulerAngles = new Vector3(0, 0, i * -90);
                m_rUp3[m_rUp3.Count - 1].transform.SetParent(m_parent.transform);
                m_rUp3[m_rUp3.Count - 1].transform.position = new Vector3(4.8f, m_LvTiao.transform.position.y + 0.58f);

                m_rUp4.Add(Instantiate(m_quarterPrefab));
                m_rUp4[m_rUp4.Count - 1].name = "0.25";
                m_rUp4[m_rUp4.Count - 1].transform.Find("line1").gameObject.SetActive(false);
                m_rUp4[m_rUp4.Count - 1].transform.eulerAngles = new Vector3(0, 0, i * -90);
                m_rUp4[m_rUp4.Count - 1].transform.SetParent(m_parent.transform);
                m_rUp4[m_rUp4.Count - 1].transform.position = new Vector3(6.2f, m_LvTiao.transform.position.y + 0.58f);
            }
            m_rUp4[m_rUp4.Count - 1].transform.Find("line1").gameObject.SetActive(true);
            m_rUp3[m_rUp3.Count - 1].transform.Find("line1").gameObject.SetActive(true);
            m_rUp2[m_rUp2.Count - 1].transform.Find("line1").gameObject.SetActive(true);
            m_rUp1[m_rUp1.Count - 1].transform.Find("line1").gameObject.SetActive(true);
        }
        else
        {
            // Later questions: column 1 has three quarters (0.75) and the others a whole each,
            // 3.75 in all. A left load of 1 + 0.5 + 0.25 = 1.75 is matched by one whole plus all
            // three quarters.
            for (int i = 0; i < 3; i++)
            {
                m_rUp1.Add(Instantiate(m_quarterPrefab));
                m_rUp1[m_rUp1.Count - 1].name = "0.25";
                m_rUp1[m_rUp1.Count - 1].transform.eulerAngles = new Vector3(0, 0, i * -90);
                m_rUp1[m_rUp1.Count - 1].transform.SetParent(m_parent.transform);
                m_rUp1[m_rUp1.Count - 1].transform.position = new Vector3(2, m_LvTiao.transform.position.y + 0.58f);
            }
            m_rUp1[m_rUp1.Count - 1].transform.Find("line1").gameObject.SetActive(true);

            m_rUp2.Add(Instantiate(m_onePrefab));
            m_rUp2[1].name = "1";
            m_rUp2[1].transform.SetParent(m_parent.transform);
            m_rUp2[1].transform.position = new Vector3(3.4f, m_LvTiao.transform.position.y + 0.58f);

            m_rUp3.Add(Instantiate(m_onePrefab));
            m_rUp3[1].name = "1";
            m_rUp3[1].transform.SetParent(m_parent.transform);
            m_rUp3[1].transform.position = new Vector3(4.8f, m_LvTiao.transform.position.y + 0.58f);

            m_rUp4.Add(Instantiate(m_onePrefab));
            m_rUp4[1].name = "1";
            m_rUp4[1].transform.SetParent(m_parent.transform);
            m_rUp4[1].transform.position = new Vector3(6.2f, m_LvTiao.transform.position.y + 0.58f);
        }
        // m_Num can be 0 at this level; then the halves or quarters below start at slot 1.
        for(int i = 0; i < m_Num[m_currentTest]; i++)
        {
            if (i == 0)
            {
                m_lD1.Add(Instantiate(m_onePrefab));
                m_lD1[0].name = "1";
                m_lD1[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD1[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD1[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD1[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
            if (i == 1)
            {
                m_lD2.Add(Instantiate(m_onePrefab));
                m_lD2[0].name = "1";
                m_lD2[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD2[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD2[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD2[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
            if (i == 2)
            {
                m_lD3.Add(Instantiate(m_onePrefab));
                m_lD3[0].name = "1";
                m_lD3[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD3[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD3[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD3[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
            if (i == 3)
            {
                m_lD4.Add(Instantiate(m_onePrefab));
                m_lD4[0].name = "1";
                m_lD4[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD4[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD4[0].transform.SetParent(m_rotation.transform.Find("L"));


                m_lD4[0].transform.position = new Vector3(-6.2f + i * 1.4f, -m_rUp1[1].transform.position.y);
            }
        }

        // Halves fill the slots left after the wholes.
        for (int i = 0; i < m_Num1[m_currentTest]; i++)
        {
            if (m_lD1.Count < 1)
            {
                m_lD1.Add(Instantiate(m_halfPrefab));
                m_lD1[0].name = "0.5";
                m_lD1[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD1[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD1[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD1[0].transform.position = new Vector3(-6.2f, -m_rUp1[1].transform.position.y);
            }
            else if (m_lD2.Count < 1)
            {
                m_lD2.Add(Instantiate(m_halfPrefab));
                m_lD2[0].name = "0.5";
                m_lD2[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD2[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD2[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD2[0].transform.position = new Vector3(-6.2f + 1.4f, -m_rUp1[1].transform.position.y);
            }
            else if (m_lD3.Count < 1)
            {
                m_lD3.Add(Instantiate(m_halfPrefab));
                m_lD3[0].name = "0.5";
                m_lD3[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD3[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD3[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD3[0].transform.position = new Vector3(-6.2f + 1.4f * 2, -m_rUp1[1].transform.position.y);
            }
            else if (m_lD4.Count < 1)
            {
                m_lD4.Add(Instantiate(m_halfPrefab));
                m_lD4[0].name = "0.5";
                m_lD4[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD4[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD4[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD4[0].transform.position = new Vector3(-2f, -m_rUp1[1].transform.position.y);
            }
        }

        // Quarters fill last. With counts (1,1,2), the whole is in slot 1, the half in slot 2 and
        // the quarters in slots 3 and 4, for a total of 2.
        for (int i = 0; i < m_Num2[m_currentTest]; i++)
        {
            if (m_lD1.Count < 1)
            {
                m_lD1.Add(Instantiate(m_quarterPrefab));
                m_lD1[0].name = "0.25";
                m_lD1[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD1[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD1[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD1[0].transform.position = new Vector3(-6.2f, -m_rUp1[1].transform.position.y);
            }
            else if (m_lD2.Count < 1)
            {
                m_lD2.Add(Instantiate(m_quarterPrefab));
                m_lD2[0].name = "0.25";
                m_lD2[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD2[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD2[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD2[0].transform.position = new Vector3(-6.2f + 1.4f, -m_rUp1[1].transform.position.y);
            }
            else if (m_lD3.Count < 1)
            {
                m_lD3.Add(Instantiate(m_quarterPrefab));
                m_lD3[0].name = "0.25";
                m_lD3[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD3[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD3[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD3[0].transform.position = new Vector3(-6.2f + 1.4f * 2, -m_rUp1[1].transform.position.y);
            }
            else if (m_lD4.Count < 1)
            {
                m_lD4.Add(Instantiate(m_quarterPrefab));
                m_lD4[0].name = "0.25";
                m_lD4[0].transform.Find("line1").gameObject.SetActive(true);
                m_lD4[0].transform.Find("enter").gameObject.SetActive(true);
                m_lD4[0].transform.SetParent(m_rotation.transform.Find("L"));

                m_lD4[0].transform.position = new Vector3(-2f, -m_rUp1[1].transform.position.y);
            }
        }
    }

	#endregion
}
