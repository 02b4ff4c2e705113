/*
 * Runs one section of a Unity comparison mini-game. Two platforms each carry a randomly chosen
 * money sprite, a button swaps the two sprites, and an OK button starts a scripted iTween sequence
 * whose branch depends on numbers parsed from the sprites' names. Start loads prefabs from the
 * asset bundle and pre-draws three random indices for each of the six tests. It then builds the
 * scene, in which each platform and its money share an empty container. MouseActions routes press
 * events either to a tablet press-and-release handler or a desktop hover-and-click handler, and
 * both start the ChangeMoney or MoveFragment coroutines. The shared m_duringAnimation flag blocks
 * input while a coroutine runs, and Finish reports each result to the SectionManager base, where a
 * correct result advances m_currentTest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class GMMoneySwapperManager : SectionManager
{
    /// <summary>
    /// Scene copy of the background prefab; it is used only as a source for the sprite given to the
    /// "Background" object.
    /// </summary>
    private GameObject m_bj;
    private GameObject m_spike;
    private GameObject m_fragment;
    private GameObject m_ground;
    private GameObject m_change;
    private GameObject m_ok;
    /// <summary>
    /// Off-screen template whose children are the money sprites; InitMoney copies the child at a
    /// drawn index, so it needs at least 21 children.
    /// </summary>
    private GameObject m_money;

    //PREFAB
    private GameObject m_bjPrefabs;
    private GameObject m_spikePrefabs;
    private GameObject m_fragmentPrefabs;
    private GameObject m_groundPrefabs;
    private GameObject m_changePrefabs;
    private GameObject m_okPrefabs;
    private GameObject m_moneyPrefabs;

    /// <summary>
    /// Every money copy made by InitMoney is added here so NewTest can destroy it.
    /// </summary>
    private List<GameObject> m_listMoney1 = new List<GameObject>();
    private List<GameObject> m_listMoney2 = new List<GameObject>();
    private List<GameObject> m_listMoney3 = new List<GameObject>();

    /// <summary>
    /// The two platform copies, left at index 0 and right at index 1.
    /// </summary>
    private List<GameObject> m_listfragemnt = new List<GameObject>();
    private List<GameObject> m_listchange = new List<GameObject>();
    /// <summary>
    /// One empty container per platform, holding the platform as child 0 and its current money as
    /// child 1; ChangeMoney and MoveFragment rely on that child order.
    /// </summary>
    private List<GameObject> m_listempty = new List<GameObject>();

    /// <summary>
    /// Flat list of pre-drawn indices in groups of three per test; test n uses entries n*3 and
    /// n*3+1.
    /// </summary>
    private List<int> m_listmoneynumber = new List<int>();

    private GameObject m_gameobj;
    /// <summary>
    /// Width and height of the platform's first child sprite, used to put money just above a
    /// platform.
    /// </summary>
    private float m_fragW;
    private float m_fragH;

    private bool m_enter;
    private bool m_enter1;

    /// <summary>
    /// Object under the current press or hover; on tablet, a release or exit counts only if it
    /// matches this object.
    /// </summary>
    private GameObject m_obj;
    /// <summary>
    /// Object used by the desktop handler for the click action and for hiding the OK highlight on
    /// exit.
    /// </summary>
    private GameObject m_obj2;
    /// <summary>
    /// Number of tests in the section; it sets how many index triples are drawn and is the divisor
    /// of the progress fraction.
    /// </summary>
    private int m_maxTest = 6;

    private int m_currentTest;
    private bool m_currentTestIsCorrect = false;
    /// <summary>
    /// While true, MouseActions ignores all events; it is set when a swap or the OK sequence
    /// starts, and is cleared by ChangeMoney or NewTest.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;

    /// <summary>
    /// Order matters: prefabs must be loaded before BuildSectionUI instantiates them, and the index
    /// list must be filled before InitMoney reads it with m_currentTest at 0.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
        InitAllfont();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Fetches each prefab by name from the base's asset bundle; the results are templates only,
    /// and BuildSectionUI instantiates them.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section3_bj");
        m_spikePrefabs = p_assetBundle.LoadAsset<GameObject>("section3_spike");
        m_fragmentPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_fragment");
        m_groundPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_ground");
        m_changePrefabs = p_assetBundle.LoadAsset<GameObject>("section3_change");
        m_okPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_ok");
        m_moneyPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_money");
    }

    /// <summary>
    /// Draws all six tests' indices once, so a redo rebuilds the same test instead of drawing new
    /// money.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        for (int i = 0; i < m_maxTest; i++)
        {
            InitMoneyNumber();
        }
    }

    /// <summary>
    /// Appends three distinct random indices, redrawing all three until no two match.
    /// </summary>
    private void InitMoneyNumber()
    {
        int x = 0, y = 0, z = 0;
        do
        {
            // Integer Random.Range excludes the upper bound, so each value is 0 to 20.
            x = UnityEngine.Random.Range(0, 21);
            y = UnityEngine.Random.Range(0, 21);
            z = UnityEngine.Random.Range(0, 21);
        } while (x == y || x == z || y == z);
        m_listmoneynumber.Add(x);
        m_listmoneynumber.Add(y);
        m_listmoneynumber.Add(z);
    }
    /// <summary>
    /// Copies the platform template the given number of times; positions are set by the caller.
    /// </summary>
    private void InitFragment(int totalfragment)
    {
        for (int i = 0; i < totalfragment; i++)
        {
            GameObject obj = Instantiate(m_fragment);
            m_listfragemnt.Add(obj);
        }
    }
    /// <summary>
    /// Names each copy "CC" plus a 1-based number; the first two characters route input, and the
    /// third character selects the pair ChangeMoney swaps.
    /// </summary>
    private void InitChange(int totalchange)
    {
        for (int i = 0; i < totalchange; i++)
        {
            GameObject obj = Instantiate(m_change);
            obj.name = "CC" + (i + 1) + "";
            m_listchange.Add(obj);
        }
    }

    /// <summary>
    /// Places the current test's two money sprites, one per platform, and parents them after the
    /// platforms so each becomes child 1 of its container.
    /// </summary>
    private void InitMoney()
    {
        for (int i = 0; i < 2; i++)
        {
            // Example: at m_currentTest 2 this reads entries 6 and 7 and copies those children of
            // the money template.
            GameObject gameobj = Instantiate(m_money.transform.GetChild(m_listmoneynumber[m_currentTest * 3 + i]).gameObject);
            // x is shifted right by two platform widths, and y is the platform top plus half the
            // money height, so the money's bottom edge rests on the platform.
            gameobj.transform.position = new Vector2(m_listfragemnt[i].transform.position.x + m_fragW * 2, m_listfragemnt[i].transform.position.y + gameobj.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2 + m_fragH);
            gameobj.transform.parent = m_listempty[i].transform;
            m_listMoney1.Add(gameobj);
        }
    }

    /// <summary>
    /// Rebuilds the whole scene for the current test; NewTest calls it again after destroying the
    /// previous objects.
    /// </summary>
    protected override void BuildSectionUI ()
	{
        p_player.transform.position = new Vector2(-9f, -3.21f);

        // Templates are placed at (100,100), away from the play area, because only their copies or
        // sprites are shown.
        m_bj = Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.identity);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
        m_spike = Instantiate(m_spikePrefabs, new Vector2(-7.37f, -4.68f), Quaternion.identity);
        m_fragment = Instantiate(m_fragmentPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_ground = Instantiate(m_groundPrefabs, new Vector2(0, -5.15f), Quaternion.identity);
        m_ground.transform.GetChild(0).transform.position = new Vector2(-1.629f, -5.15f);
        m_ground.transform.GetChild(1).transform.position = new Vector2(1.61f, -5.15f);

        m_change = Instantiate(m_changePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_ok = Instantiate(m_okPrefabs, new Vector2(7.34f, -4.37f), Quaternion.identity);
        m_ok.name = "OK";
        m_money = Instantiate(m_moneyPrefabs, new Vector2(100, 100), Quaternion.identity);

        // Measured before InitFragment and InitMoney because money placement depends on these
        // sizes.
        m_fragW = m_fragment.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
        m_fragH = m_fragment.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y;

        // Two platforms and one change button, so the only button name built is "CC1".
        InitFragment(2);
        InitChange(1);

        for (int i = 0; i < m_listfragemnt.Count; i++)
        {
            // A container is created at the origin before its platform is parented, so index 0 is
            // the platform and index 1 is left free for the money.
            GameObject emptyobj= new GameObject();
            emptyobj.transform.position = Vector2.zero;
            m_listempty.Add(emptyobj);
            // Platforms sit at x = -5 and x = 1 (i = 0, 1), both at y = -2.
            m_listfragemnt[i].transform.position = new Vector2(-5 + i * 6, -2f);
            m_listfragemnt[i].transform.parent =emptyobj.transform; 
            
        }

        // Change button centred between the two platforms.
        m_listchange[0].transform.position = new Vector2(-0.41f, -2f);

        // Must run after the containers exist, since the money is parented into them.
        InitMoney();
    }

    /// <summary>
    /// Clears the result flag and rebuilds the scene without changing m_currentTest, so the same
    /// test is replayed.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }
    /// <summary>
    /// Tablet input uses a press model: "down" highlights and remembers the object, "up" on that
    /// same object performs the action, and "exit" cancels.
    /// </summary>
    private void iOSMouseActions(GameObject sender,string eventString)
    {
        // Every sender reaching here needs a name of at least two characters, or Substring throws.
        string s = sender.name.Substring(0, 2);
        if (s == "CC")
        {

            if (eventString == "down")
            {
                m_enter = true;
                m_obj = sender;
                m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled =true;
            }

            // The sender check makes a release over a different object do nothing.
            if (eventString == "up" && sender == m_obj)
            {
                m_gameobj = m_obj;
                m_duringAnimation = true;
                m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                StartCoroutine(ChangeMoney(m_obj));
            }
            // Leaving the pressed button hides all change-button highlights and forgets the press.
            if (eventString == "exit" && sender == m_obj)
            {
                m_enter = false;
                for (int i = 0; i < m_listchange.Count; i++)
                {
                    m_listchange[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                }
                m_obj = null;
            }
        }

        if (s == "OK")
        {
            if (eventString == "down")
            {
                m_enter1 = true;
                m_obj = sender;
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }

           // Confirming disables the OK collider and every change-button collider, so the answer
           // can be given only once per build.
           if (eventString == "up" && sender == m_obj)
            {
                m_gameobj = m_obj;
                m_duringAnimation = true;
                m_obj.GetComponent<BoxCollider2D>().enabled = false;
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                for (int i = 0; i < m_listchange.Count; i++)
                {
                    m_listchange[i].GetComponent<BoxCollider2D>().enabled = false;
                }
                StartCoroutine(MoveFragment(m_obj));
            }
            if (eventString == "exit" && sender == m_obj)
            {
                m_enter1 = false;
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_obj = null;
            }
        }
    }

    /// <summary>
    /// The animation check comes before the base handler, so even redo and status-bar events are
    /// ignored while a coroutine runs.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {

        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;

        // Redo is handled here, and the event still continues below.
        if (sender == p_redo && eventString == "down")
        {
             RedoCurrentTest();
             ChangeiOSConfirmButton(false);
        }

        // Status bar children are handled by the base only and skip the game routing.
        if (sender.transform.parent == p_statusBar.transform)
            return;

        // Tablets get the press-and-release handler; otherwise hover shows the highlight and a
        // press acts at once.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {


          // As on tablet, the sender's name must have at least two characters.
          string s = sender.name.Substring(0, 2);
        if (s =="CC")
        {
           
            if (eventString == "enter")
            {
                m_obj = sender;
                m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                m_obj2 = m_obj;
            }

            // A desktop press starts the swap at once and sets the animation flag, so further
            // clicks are dropped until the swap ends.
            if (eventString == "down")
            {
                m_duringAnimation = true;
                m_obj2 = sender;
                m_obj2.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                StartCoroutine(ChangeMoney(m_obj2));
            }
            if (eventString == "exit")
            {
                for (int i = 0; i < m_listchange.Count; i++)
                {
                    m_listchange[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }

        if(s=="OK")
        {
            if (eventString == "enter")
            {
                m_obj = sender;
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj2 = m_obj;
            }

            // Same confirm steps as the tablet "up" path: disable colliders and start the
            // comparison sequence.
            if (eventString == "down")
            {
                m_duringAnimation = true;
                    m_obj2 = sender;
                    m_obj2.GetComponent<BoxCollider2D>().enabled = false;
                    m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                for (int i = 0; i < m_listchange.Count; i++)
                {
                    m_listchange[i].GetComponent<BoxCollider2D>().enabled = false;
                }
                    StartCoroutine(MoveFragment(m_obj2));
            }
            if (eventString == "exit")
            {
                m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        }
    }

    /// <summary>
    /// Swaps the money on two containers by tweening their x positions crosswise, then moving each
    /// to the other container so child index 1 matches the platform it now stands on.
    /// </summary>
    IEnumerator ChangeMoney (GameObject gameobj)
    {
        yield return new WaitForSeconds(0.1f);
        // The third character of the button name picks the pair: "1" swaps containers 0 and 1, "2"
        // does the same for containers 1 and 2.
        string s = gameobj.name.Substring(2, 1);
        if (s =="1")
        {
            iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", m_listempty[1].transform.GetChild(1).transform.position.x, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_listempty[0].transform.GetChild(1).transform.position.x, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack));
            // Waits for the full 0.7 s tween before reparenting, so each money ends at the other's
            // old x before changing owner.
            yield return new WaitForSeconds(0.7f);
            // The moved money is appended to container 1 as child 2, so the next line's
            // GetChild(1) still finds container 1's original money.
            m_listempty[0].transform.GetChild(1).gameObject.transform.parent = m_listempty[1].transform;
            // Container 0 now holds only its platform, so the money moved here becomes its child 1
            // again.
            m_listempty[1].transform.GetChild(1).gameObject.transform.parent = m_listempty[0].transform;
            // Short pause before input is allowed again.
            yield return new WaitForSeconds(0.1f);
            m_duringAnimation = false;
        }
        // Same steps as the "1" branch, for containers 1 and 2.
        if(s=="2")
        {
            iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_listempty[2].transform.GetChild(1).transform.position.x, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_listempty[2].transform.GetChild(1).gameObject, iTween.Hash("x", m_listempty[1].transform.GetChild(1).transform.position.x, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.7f);
            m_listempty[1].transform.GetChild(1).gameObject.transform.parent = m_listempty[2].transform;
            m_listempty[2].transform.GetChild(1).gameObject.transform.parent = m_listempty[1].transform;
            yield return new WaitForSeconds(0.1f);
            m_duringAnimation = false;
        }

    }

    /// <summary>
    /// Compares the two money values and plays one of three scripted sequences; left less than or
    /// equal to right ends in PassTrouble, and left greater ends in Failing.
    /// </summary>
    IEnumerator MoveFragment (GameObject gameobj)
    {
        // Hides both sprites on each change button before the sequence.
        for(int i =0;i< m_listchange.Count; i++)
        {
            m_listchange[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_listchange[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }
        yield return new WaitForSeconds(0.1f);
        // The first four characters of each money object's name must parse as an integer, or
        // int.Parse throws; child 1 is the money after any swaps.
        int number1 = int.Parse(m_listempty[0].transform.GetChild(1).name.Substring(0, 4));
        int number2 = int.Parse(m_listempty[1].transform.GetChild(1).name.Substring(0, 4));
        // Example: left 5 and right 12 lowers the left platform to -4.09, raises the right to
        // -2.22, and later passes.
        if (number1 < number2)
        {
            iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y", -4.09f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            // Money target y is the platform target y plus platform height plus half the money
            // height, so it stays on its platform while moving.
            iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("y", -4.09f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y", -2.22f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("y", -2.22f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            // Each wait is slightly longer than the tween before it, so each step starts after the
            // previous one has ended.
            yield return new WaitForSeconds(0.55f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -5.53f, "time", 0.6f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.65f);
            iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -5.05f,"y",-3.36f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.35f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -4.73f,"y",-3.76f, "time", 0.2f, "easetype", iTween.EaseType.easeInOutBack));
            // Sends the left money to the spike's inner child, 0.2 below it, before shrinking it
            // to zero scale.
            iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y",m_spike.transform.GetChild(0).GetChild(0).position.y-0.2f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.35f);
            iTween.ScaleTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.55f);
            iTween.ScaleTo(m_spike, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.52f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -2.39f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.55f);
            // Speed-based tweens are not waited on, so the platform rises while the spike moves
            // on.
            iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y", 2.55f,"speed",4, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_spike, iTween.Hash("x", 0.98f,"y",-1.245f, "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            iTween.MoveTo(m_spike, iTween.Hash("x", 1.378f,"y",-1.905f, "time", 0.5f));
            yield return new WaitForSeconds(0.55f);
            iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.35f);
            iTween.ScaleTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.55f);
            iTween.ScaleTo(m_spike, iTween.Hash("x", 2.5f, "y", 2.5f, "z", 2.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.55f);
            iTween.MoveTo(m_spike, iTween.Hash("x", 5.71f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.55f);
            iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y", 2.55f,"speed",5, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_spike, iTween.Hash("y", -4.68f, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.75f);
            iTween.MoveTo(m_spike, iTween.Hash("x", 0, "time", 0.8f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.85f);
            iTween.MoveTo(m_spike, iTween.Hash("y", -9.14f, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.75f);
            // Swaps which sprite under the spike's second child is shown, enabling child 0 on this
            // path and child 1 on the failing path.
            m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            m_spike.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            yield return new WaitForSeconds(0.1f);
            PassTrouble();
        }
        // Example: left 12 and right 5 raises the left platform, lowers the right, and the
        // sequence ends in Failing.
        if (number1 > number2)
        {
            iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y", -2.22f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("y", -2.22f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y", -4.09f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("y", -4.09f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.55f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -5.53f, "time", 0.6f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.65f);
            iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -5.07f, "y", -4.32f, "time", 0.2f));
            yield return new WaitForSeconds(0.25f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -4.74f,"y",-4.69f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.35f);
            // Here the left platform carries its money upward with it instead of the spike taking
            // it.
            iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y", 2.55f, "speed", 4, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("y", 2.55f+m_fragH +m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y/2, "speed", 4, "easetype", iTween.EaseType.easeInOutBack));

            iTween.MoveTo(m_spike, iTween.Hash("x", -0.979f, "time", 0.8f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.85f);
            iTween.MoveTo(m_spike, iTween.Hash("y", -6.45f, "time", 0.8f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.85f);
            m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            m_spike.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            yield return new WaitForSeconds(0.1f);
            // After a failure the animation flag stays set, so input stays blocked until NewTest.
            Failing();
        }
        // Equal values put both platforms at the low height and follow the passing path, ending in
        // PassTrouble.
        if (number1 == number2)
        {
            iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y", -4.09f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("y", -4.09f + m_fragH + m_listempty[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y", -4.09f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("y", -4.09f + m_fragH + m_listempty[1].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y / 2, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.55f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -5.53f, "time", 0.6f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.65f);
            iTween.MoveTo(m_spike, iTween.Hash("y", m_spike.transform.position.y - 0.2f, "time", 0.2f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -5.05f,"y",-3.36f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.35f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -4.73f,"y",-3.76f, "time", 0.2f, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y - 0.2f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.35f);
            iTween.ScaleTo(m_listempty[0].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.55f);
            iTween.ScaleTo(m_spike, iTween.Hash("x", 1.5f, "y", 1.5f, "z", 1.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.52f);
            iTween.MoveTo(m_spike, iTween.Hash("x", -2.39f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.55f);
            iTween.MoveTo(m_listfragemnt[0].gameObject, iTween.Hash("y", 2.55f, "speed", 4, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_spike, iTween.Hash("x", -0.25f,"y",-2.23f, "time", 0.6f));
            yield return new WaitForSeconds(0.6f);
            iTween.MoveTo(m_spike, iTween.Hash("x", 1.378f,"y",-3.74f, "time", 0.6f));
            yield return new WaitForSeconds(0.65f);
            iTween.MoveTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", m_spike.transform.GetChild(0).GetChild(0).position.x, "y", m_spike.transform.GetChild(0).GetChild(0).position.y, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.35f);
            iTween.ScaleTo(m_listempty[1].transform.GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.55f);
            iTween.ScaleTo(m_spike, iTween.Hash("x", 2.5f, "y", 2.5f, "z", 2.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.55f);
            iTween.MoveTo(m_spike, iTween.Hash("x", 5.71f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.55f);
            iTween.MoveTo(m_listfragemnt[1].gameObject, iTween.Hash("y", 2.55f, "speed", 5, "easetype", iTween.EaseType.easeInOutBack));
            iTween.MoveTo(m_spike, iTween.Hash("y", -4.68f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.75f);
            iTween.MoveTo(m_spike, iTween.Hash("x", 0, "time", 0.8f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.85f);
            iTween.MoveTo(m_spike, iTween.Hash("y", -9.14f, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack));
            yield return new WaitForSeconds(0.75f);
            m_spike.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            m_spike.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            yield return new WaitForSeconds(0.1f);
            PassTrouble();

        }
    }
    /// <summary>
    /// Marks the test as correct and hands off to Finish; the animation flag stays set so no
    /// further input is taken.
    /// </summary>
    private void PassTrouble()
    {
        m_duringAnimation = true;
        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// Marks the test as wrong and hands off to Finish, with input still blocked.
    /// </summary>
    private void Failing()
    {
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        Finish();
    }

    private void InitAllfont()
    {

    }

    /// <summary>
    /// Destroys every list entry and scene copy, resets sizes and flags, then rebuilds the scene
    /// for the current m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
        DesstroyList(m_listMoney1);
        DesstroyList(m_listMoney2);
        DesstroyList(m_listMoney3);
        DesstroyList(m_listfragemnt);
        DesstroyList(m_listchange);
        DesstroyList(m_listempty);
        Destroy(m_bj);
        Destroy(m_spike);
        Destroy(m_fragment);
        Destroy(m_ground);
        Destroy(m_change);
        Destroy(m_ok);
        Destroy(m_money);
        // Reset before BuildSectionUI measures the new platform copy.
        m_fragW = 0;
        m_fragH = 0;
        m_enter = false;
        m_enter1 = false;
        m_duringAnimation = false;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
    }
    /// <summary>
    /// Destroys every object in the list and then empties it, so later Count loops see no stale
    /// entries.
    /// </summary>
    private void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
            Destroy(list[i]);
        list.Clear();
    }
    /// <summary>
    /// Only forwards to the base behaviour.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    private void StartAnimation()
    {

    }
    /// <summary>
    /// On success this increments the test count before computing progress; on failure the count is
    /// unchanged.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Example: after the first correct test, 1 / 6 gives about 0.167.
            float newPercentage = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(newPercentage);
        }
        else
        {
            
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then calls the base OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }
}
