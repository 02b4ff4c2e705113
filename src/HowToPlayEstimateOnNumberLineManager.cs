/*
 * Runs one drag-and-walk estimation round: the player drags a tree along a fixed line, then the
 * character walks to just past the last green piece and falls. A landing on the tree carries the
 * character off to the right as a pass. Otherwise it splashes down and sinks as a failure. Before
 * the first round, InitGameVariables fills m_listGreenCount with one piece count per test.
 * BuildSectionUI builds the scene for the entry at m_currentTest, mouse events arm the drag that
 * Update performs, and an iTween completion chain runs MovePlay through Pass or PassN1 into
 * Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HowToPlayEstimateOnNumberLineManager : SectionManager
{
    private GameObject m_back;
    private GameObject m_border;
    private GameObject m_water1;
    private GameObject m_tree;
    private GameObject m_sea;
    private GameObject m_green;
    private GameObject m_obj;

    // test variable
    private bool m_click = false;

    /// <summary>
    /// Index into m_listGreenCount; only Finish advances it, and only on a correct answer, so a
    /// failed round is rebuilt with the same piece count.
    /// </summary>
    private int m_currentTest;

    private bool m_currentTestIsCorrect;

    /// <summary>
    /// Set when the walk starts and cleared only in NewTest; while it is set, MouseActions ignores
    /// every event.
    /// </summary>
    private bool m_duringAnimation = false;

    // varibles for this test
    private int m_currentLevel;
    /// <summary>
    /// True while a tree is held, between a "down" and an "up" on it; Update only moves m_obj while
    /// this is set.
    /// </summary>
    private bool m_shield = false;
    private int m_maxTest = 6;

    // prefabs
    private GameObject m_backPrefabs;
    private GameObject m_borderPrefabs;
    private GameObject m_water1Prefabs;
    private GameObject m_treePrefabs;
    private GameObject m_seaPrefabs;
    private GameObject m_greenPrefabs;

    /// <summary>
    /// Instances for the current round only; DesstroyList empties this list before each rebuild so
    /// the positioning loop sees just the new pieces.
    /// </summary>
    List<GameObject> m_listGreen = new List<GameObject>();
    List<int> m_listGreenCount = new List<int>();

    /// <summary>
    /// m_bb holds the previously drawn count; its initial 100 lies outside 1 to 5, so the first
    /// draw is always accepted.
    /// </summary>
    int m_aa = 100;
    int m_bb = 100;
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    private void Update()
    {
        // Tracks the pointer horizontally only, keeping the object's height and a fixed depth of
        // -4.15.
        if (m_shield && !p_blocked)
        {
            if (m_obj == null)
            {
                return;
            }

            Vector3 screenPos = Camera.main.WorldToScreenPoint(m_obj.transform.position);

            // The z of 10 is the distance from the camera at which the screen point is turned into
            // a world point.
            Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
            Vector3 objectPosition = Camera.main.ScreenToWorldPoint(mousePosition);

            // Past an x bound the tree is pinned to that bound, and the frame ends. Above or below
            // the y limits, the tree is instead reset to the ground height of -4.15 without
            // following the pointer.
            if (objectPosition.x > 7.50f)
            {
                m_obj.transform.position = new Vector3(7.50f, m_obj.transform.position.y, -4.15f);
                return;
            }

            if (objectPosition.x < -7.31f)
            {
                m_obj.transform.position = new Vector3(-7.31f, m_obj.transform.position.y, -4.15f);
                return;
            }

            if (objectPosition.y > 4.50f)
            {
                m_obj.transform.position = new Vector3(m_obj.transform.position.x,-4.15f , -4.15f);
                return;
            }

            if (objectPosition.y < -5.70f)
            {
                m_obj.transform.position = new Vector3(m_obj.transform.position.x, -4.15f, -4.15f);
                return;
            }

            m_obj.transform.position = new Vector3(objectPosition.x,m_obj.transform.position.y,-4.15f);    
        }       
    }
    protected override void LoadAssetBundle()
    {
        m_backPrefabs = p_assetBundle.LoadAsset<GameObject>("back3");
        m_borderPrefabs = p_assetBundle.LoadAsset<GameObject>("border3");
        m_water1Prefabs = p_assetBundle.LoadAsset<GameObject>("water1");
        m_seaPrefabs = p_assetBundle.LoadAsset<GameObject>("sea");
        m_greenPrefabs = p_assetBundle.LoadAsset<GameObject>("green");
        m_treePrefabs = p_assetBundle.LoadAsset<GameObject>("tree");
    }
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        p_player.transform.position = new Vector2(-3.72f, 7.99f);
      

        // Integer Random.Range excludes its upper bound, so each count is 1 to 5, and the loop
        // redraws until it differs from the previous one; a draw of 3 cannot be followed by
        // another 3.
        for (int i = 0; i < m_maxTest; i++)
        {
            do
            {
                m_aa = UnityEngine.Random.Range(1, 6);

            } while (m_bb == m_aa);

            m_bb = m_aa;
            m_listGreenCount.Add(m_bb);
        }
    }

    protected override void BuildSectionUI()
    {    
             

        p_beaconLeft.transform.position = new Vector2(-12f, 0);
        p_player.transform.position = new Vector2(-3.72f, 7.99f);
        p_beaconRight.transform.position = new Vector2(20, 0);


        m_back = Instantiate(m_backPrefabs, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        m_sea = Instantiate(m_seaPrefabs, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        m_border = Instantiate(m_borderPrefabs, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        m_water1 = Instantiate(m_water1Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        // The tree starts at a random x between -6.85 and 6.84 on the ground line, inside the x
        // clamp that Update applies while dragging.
        m_tree = Instantiate(m_treePrefabs, new Vector2(UnityEngine.Random.Range(-6.85f, 6.84f), -4.15f), Quaternion.Euler(0, 0, 0));

        InItGraph(m_green, m_listGreenCount[m_currentTest], m_listGreen, m_greenPrefabs);

        for ( int j = 0; j < m_listGreen.Count; j++)
        {
            // Pieces are 2.8 apart from border.x - 6.05; for example j = 2 sits at border.x -
            // 0.45.
            m_listGreen[j].transform.position = new Vector2(m_border.transform.position.x -6.05f + 2.8f*j, m_border.transform.position.y   -1.23f);
        }
    }

    /// <summary>
    /// Instantiates a copies of the prefab into list and appends the index to each name. Assigning
    /// obj only changes the local parameter, not the caller's field.
    /// </summary>
    void InItGraph(GameObject obj, int a, List<GameObject> list, GameObject objPrefab)
    {
        for (int i = 0; i < a; i++)
        {
            obj = Instantiate(objPrefab);
            obj.name += i;
            list.Add(obj);
        }
    }
    private void RedoCurrentTest()
    {
       
        m_currentTestIsCorrect = false;
        NewTest();      
    }


    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Routing is by name prefix, so Substring(0, 4) needs the sender's name to have at least
        // four characters.
        string first4char = sender.name.Substring(0, 4);

        if (first4char == "tree")
        {
            if (eventString == "down")
            {
                m_shield = true;
                m_obj = sender;
            }
            if (eventString == "up")
            {
                m_shield = false;
                m_obj = null;

                // Disabling the collider stops the tree from being grabbed again once the walk has
                // begun.
                m_tree.GetComponent<BoxCollider2D>().enabled = false;
                MovePlay();
            }
            if (eventString == "exit")
            {

            }
            StartAnimation();
        }
    } 
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation) return;
        // The base handler runs first and can set p_blocked, which is checked right after.
        base.MouseActions(sender, eventString);

        if (p_blocked) return;

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }

        // Clicks on status bar children stop here, before the tree handling below.
        if (sender.transform.parent == p_statusBar.transform)
            return;  
     
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            // Same drag logic as iOSMouseActions, used when the device is not a tablet.
            string first4char = sender.name.Substring(0, 4);

            if (first4char == "tree")
            {
                if (eventString == "down")
                {
                    m_shield = true;
                    m_obj = sender;
                }
                if (eventString == "up")
                {
                    m_shield = false;
                    m_obj = null;

                    m_tree.GetComponent<BoxCollider2D>().enabled = false;
                    MovePlay();
                }
                if (eventString == "exit")
                {

                }
                StartAnimation();
            }
        }
       
    }

    void MovePlay()
    {
        m_duringAnimation = true;
        p_player.transform.position = new Vector2(m_border.transform.position.x -7.18f, m_border.transform.position.y + 0.49f);
        p_playerAnimator.SetInteger("walkstatus", 1);
        // The walk ends 1.8 units past the last green piece, so the answer is the piece count as a
        // distance along the line; this needs m_listGreen to be non-empty.
        iTween.MoveTo(p_player, iTween.Hash("x",m_listGreen[m_listGreen.Count-1].gameObject.transform.position.x + 1.8f, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "MovePlay1", "oncompletetarget", gameObject));
    }

    void MovePlay1()
    {
        p_playerAnimator.SetInteger("walkstatus", 2);
        // A landing counts only when the player's x is above tree.x - 0.8 and below tree.x + 1.25.
        // For a tree at x = 2, that is any x between 1.2 and 3.25.
        if (p_player.transform.position.x > m_tree.transform.position.x - 0.8f)
        {
            if (p_player.transform.position.x < m_tree.transform.position.x + 1.25f)
            {
                iTween.MoveTo(p_player, iTween.Hash("y", m_tree.transform.position.y + 2.11f, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "MovePlay3", "oncompletetarget", gameObject));
                return;
            }
        }
        iTween.MoveTo(p_player, iTween.Hash("y", m_tree.transform.position.y + 1f, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "MovePlay2", "oncompletetarget", gameObject));
    }
    void MovePlay2()
    {
        // The splash is shown under the player and destroyed after half a second; NewTest checks
        // m_water1 for null because of this.
        m_water1.transform.position = new Vector2(p_player.transform.position.x, p_player.transform.position.y -0.62f);
        Destroy(m_water1, 0.5f);
        // Changes the player's draw order among other sprites as it sinks.
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 2;
        iTween.MoveTo(p_player, iTween.Hash("y", -7f, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "PassN1", "oncompletetarget", gameObject));
    }

    void MovePlay3()
    {
        // Parenting the player to the tree makes it ride along as the tree slides to x = 10.
        p_player.transform.parent = m_tree.transform;
        iTween.MoveTo(m_tree, iTween.Hash("x", 10f, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "Pass", "oncompletetarget", gameObject));
    }

    
    void Pass()
    {
        m_duringAnimation = true;
        m_currentTestIsCorrect = true;
        // Each result moves a beacon to where the player stopped: the right beacon on a pass, the
        // left beacon on a failure.
        p_beaconRight.transform.position = p_player.transform.position;
        Finish();
    }

    void PassN1()
    {
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        p_beaconLeft.transform.position = p_player.transform.position;
        Finish();
    }

    private void InitAllfont()
    {      
    }
    /// <summary>
    /// Tears down every scene object and rebuilds the scene for the same m_currentTest; it is also
    /// used by the redo button.
    /// </summary>
    protected override void NewTest()
    { 
        Destroy(m_back);
        Destroy(m_border);
        Destroy(m_sea);
        if (m_water1 != null)
        {
            Destroy(m_water1);
        }
        m_shield = false;
        m_click = false;

        Destroy(m_tree);

        // Destroy is deferred to the end of the frame, so clearing the list is what keeps old
        // pieces out of BuildSectionUI.
        DesstroyList(m_listGreen);

        m_duringAnimation = false;

        BuildSectionUI();
        ChangeiOSConfirmButton(false);
    }

    void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }

    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    void StartAnimation()
    {
      
    }
    void Finish()
    {

        if (m_currentTestIsCorrect)
        {

            m_currentTest++;
            // Progress is the share of tests passed; for example, after the third pass it is 3 / 6
            // = 0.5.
            float x = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(x);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    /// <summary>
    /// Waits one second before signalling the end of the test.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.00f);

        OnTestFinished();
    }
}
